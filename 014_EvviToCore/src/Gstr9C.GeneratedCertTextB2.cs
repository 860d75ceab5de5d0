/*
 * Two nested data holders inside Gstr9C raise change notifications whenever a property really
 * changes. GeneratedCertTextPartB2 holds signatory details as plain strings.
 * GeneratedCertTextPartB2Qualification is a table-mapped row of a qualification type, value and
 * error fields, tied to Gstr9CId. Every setter follows the same path: compare the old and new
 * values, return early if they are equal, otherwise store the new value and call OnPropertyChanged
 * with the property's name.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.CompilerServices;
using System.Data.Entity.Spatial;

namespace EvviTo.Core
{
    public partial class Gstr9C : INotifyPropertyChanged
    {
        public partial class GeneratedCertTextPartB2 : INotifyPropertyChanged
        {
            /// <summary>
            /// Backing field for NameOfSignatory; the other properties here read fields that this
            /// file does not declare.
            /// </summary>
            private string _nameOfSignatory;
            /// <summary>
            /// NonSerialized keeps subscribed handlers out of binary serialization, so listeners
            /// such as UI bindings are not written out with the data.
            /// </summary>
            [NonSerialized] private PropertyChangedEventHandler _propertyChanged;
            public string SignaturePlace
            {
                get { return signaturePlace; }
                set
                {
                    // Ordinal comparison is case-sensitive, so "Pune" to "pune" counts as a change
                    // and raises the event. Null to null is equal and raises nothing, while null
                    // to "" is a change.
                    if (string.Equals(signaturePlace, value, StringComparison.Ordinal))
                        return;
                    signaturePlace = value;
                    OnPropertyChanged("SignaturePlace");
                }
            }

            public string NameOfSignatory
            {
                get { return _nameOfSignatory; }
                set
                {
                    if (string.Equals(_nameOfSignatory, value, StringComparison.Ordinal))
                        return;
                    _nameOfSignatory = value;
                    OnPropertyChanged("NameOfSignatory");
                }
            }

            public string MembershipNo
            {
                get { return membershipNo; }
                set
                {
                    if (string.Equals(membershipNo, value, StringComparison.Ordinal))
                        return;
                    membershipNo = value;
                    OnPropertyChanged("MembershipNo");
                }
            }

            /// <summary>
            /// The date is kept as text with no parsing here, so whatever string is assigned is
            /// stored and reported as given.
            /// </summary>
            public string SignDate
            {
                get { return signDate; }
                set
                {
                    if (string.Equals(signDate, value, StringComparison.Ordinal))
                        return;
                    signDate = value;
                    OnPropertyChanged("SignDate");
                }
            }

            public string FullAddress
            {
                get { return fullAddress; }
                set
                {
                    if (string.Equals(fullAddress, value, StringComparison.Ordinal))
                        return;
                    fullAddress = value;
                    OnPropertyChanged("FullAddress");
                }
            }

            public event PropertyChangedEventHandler PropertyChanged
            {
                // The event is backed by the delegate field _propertyChanged, so OnPropertyChanged reads that
                // field rather than the event itself.
                add { _propertyChanged += value; }
                remove { _propertyChanged -= value; }
            }

            /// <summary>
            /// Copying the delegate into a local first means a handler removed on another thread
            /// between the null check and the call cannot lead to invoking null. The name passed in
            /// must match the property name exactly, or bound listeners will not refresh that
            /// property.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                PropertyChangedEventHandler propertyChanged = _propertyChanged;
                if (propertyChanged != null)
                    propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Entity Framework maps this class to the named table instead of one derived from the
        /// class name.
        /// </summary>
        [Table("FormGstr9CGeneratedCertTextPartB2Qualification")]
        public class GeneratedCertTextPartB2Qualification : INotifyPropertyChanged
        {
            private int id;
            private int gstr9CId;
            private string qualificationType;
            private string qualificationValue;
            private string errorMessage;
            private string errorCode;

            /// <summary>
            /// Marks Id as the primary key; reassigning the same number raises no event.
            /// </summary>
            [Key]
            public int Id
            {
                get { return id; }
                set
                {
                    if (id == value)
                        return;
                    id = value;
                    OnPropertyChanged("Id");
                }
            }

            /// <summary>
            /// Required cannot reject a missing value on a non-nullable int, because the property
            /// always has a value, 0 by default.
            /// </summary>
            [Required]
            public int Gstr9CId
            {
                get { return gstr9CId; }
                set
                {
                    if (gstr9CId == value)
                        return;
                    gstr9CId = value;
                    OnPropertyChanged("Gstr9CId");
                }
            }

            public string QualificationType
            {
                get { return qualificationType; }
                set
                {
                    // Ordinal equality applies here too, so only a real text change, including a
                    // change of case, notifies listeners.
                    if (string.Equals(qualificationType, value, StringComparison.Ordinal))
                        return;
                    qualificationType = value;
                    OnPropertyChanged("QualificationType");
                }
            }

            public string QualificationValue
            {
                get { return qualificationValue; }
                set
                {
                    if (string.Equals(qualificationValue, value, StringComparison.Ordinal))
                        return;
                    qualificationValue = value;
                    OnPropertyChanged("QualificationValue");
                }
            }

            public string ErrorMessage
            {
                get { return errorMessage; }
                set
                {
                    if (string.Equals(errorMessage, value, StringComparison.Ordinal))
                        return;
                    errorMessage = value;
                    OnPropertyChanged("ErrorMessage");
                }
            }

            public string ErrorCode
            {
                get { return errorCode; }
                set
                {
                    if (string.Equals(errorCode, value, StringComparison.Ordinal))
                        return;
                    errorCode = value;
                    OnPropertyChanged("ErrorCode");
                }
            }

            /// <summary>
            /// The field: target places NonSerialized on the compiler-generated delegate field
            /// behind this event, because the attribute applies to fields and not to the event
            /// itself.
            /// </summary>
            [field: NonSerialized]
            public event PropertyChangedEventHandler PropertyChanged;

            public virtual void OnPropertyChanged(string propertyName)
            {
                // A local copy is taken for the same reason as in the other class, so a concurrent
                // unsubscribe cannot null the delegate mid-call.
                PropertyChangedEventHandler propertyChanged = PropertyChanged;
                if (propertyChanged != null)
                    propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
