/*
 * Holds the Gstr9C nested record types that raise change notifications: DocumentUpload,
 * GeneratedCertTextPartB1, GeneratedCertTextPartB1Qualification and GeneratedCertTextPartB2, plus
 * two error properties on QualificationPartB2. Table attributes map the record classes to named
 * tables, [Key] marks each identity property, and every such class carries a [Required] Gstr9CId.
 * Each setter here compares the incoming value with the stored one and returns silently when they
 * match; otherwise it stores the value and raises PropertyChanged with the property's name. A
 * change therefore produces exactly one notification, and a repeated assignment produces none.
 * Event storage is kept out of serialization, and each raise reads the handler field once, so
 * concurrent subscribe or unsubscribe calls cannot null it between check and call.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Threading;

namespace EvviTo.Core
{
    public partial class Gstr9C : INotifyPropertyChanged
    {
        public partial class QualificationPartB2 : INotifyPropertyChanged
        {
            /// <summary>
            /// Combined delegate of all PropertyChanged subscribers, or null when there are none.
            /// It is replaced only through the CompareExchange loops in the event accessors below,
            /// and NonSerialized keeps subscribers out of binary serialization, so a deserialized
            /// instance starts with no listeners.
            /// </summary>
            [NonSerialized] private PropertyChangedEventHandler _propertyChangedHandlers;
            /// <summary>
            /// String values compare by content, with null equal to null. Assigning "E1" twice
            /// raises one notification, and assigning null while the value is already null raises
            /// none.
            /// </summary>
            public string ErrorMessage
            {
                get { return _errorMessage; }
                set
                {
                    if (_errorMessage == value)
                        return;
                    _errorMessage = value;
                    OnPropertyChanged(nameof(ErrorMessage));
                }
            }

            public string ErrorCode
            {
                get { return _errorCode; }
                set
                {
                    if (_errorCode == value)
                        return;
                    _errorCode = value;
                    OnPropertyChanged(nameof(ErrorCode));
                }
            }

            /// <summary>
            /// The explicit add and remove accessors update the handler field without a lock. Each
            /// one builds a new delegate from a snapshot and publishes it only if no other thread
            /// has replaced the field in the meantime. Delegates are immutable, so a snapshot taken
            /// by OnPropertyChanged stays valid while this runs.
            /// </summary>
            public event PropertyChangedEventHandler PropertyChanged
            {
                add
                {
                    // Start from the current field value. Each retry below refreshes it from the
                    // value returned by CompareExchange rather than re-reading the field.
                    PropertyChangedEventHandler current = _propertyChangedHandlers;
                    PropertyChangedEventHandler previous;
                    do
                    {
                        previous = current;
                        // Delegate.Combine returns a new delegate and never mutates previous. With
                        // a null previous it returns value itself, and with a null value it
                        // returns previous, so the exchange still succeeds and the loop ends.
                        var combined = (PropertyChangedEventHandler)Delegate.Combine(previous, value);
                        // The combined delegate is written only if the field still holds previous.
                        // The call returns what was actually there; if another thread changed the
                        // field in between, current differs from previous and the loop retries
                        // with that newer value, so no concurrent subscription is lost.
                        current = Interlocked.CompareExchange(ref _propertyChangedHandlers, combined, previous);
                    } while (!ReferenceEquals(current, previous));
                }
                remove
                {
                    PropertyChangedEventHandler current = _propertyChangedHandlers;
                    PropertyChangedEventHandler previous;
                    do
                    {
                        previous = current;
                        // Delegate.Remove takes out the last occurrence of value's invocation
                        // list. If value is not subscribed it returns previous unchanged, and
                        // removing the only subscriber yields null, which OnPropertyChanged treats
                        // as no listeners.
                        var reduced = (PropertyChangedEventHandler)Delegate.Remove(previous, value);
                        // Same publish-or-retry step as in add. For example, if another thread
                        // subscribes between the snapshot and this call, current comes back with
                        // that extra handler and the removal is redone on top of it.
                        current = Interlocked.CompareExchange(ref _propertyChangedHandlers, reduced, previous);
                    } while (!ReferenceEquals(current, previous));
                }
            }

            /// <summary>
            /// Virtual so a derived class can observe or alter each notification. Callers may also
            /// pass any name, including one that matches no property.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                // Copying the field to a local first means a concurrent unsubscribe that sets the
                // field to null cannot take effect between the null check and the call. Handlers
                // run synchronously on the calling thread in subscription order, and an exception
                // from one stops the rest and reaches the setter's caller.
                var handler = _propertyChangedHandlers;
                handler?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Row type for the table named in the attribute. It holds one uploaded document's
        /// numbering, naming, status and error fields, plus its raw bytes. Its PropertyChanged is a
        /// field-like event, unlike the explicit accessors on QualificationPartB2.
        /// </summary>
        [Table("FormGstr9CDocumentUpload")]
        public class DocumentUpload : INotifyPropertyChanged
        {
            /// <summary>
            /// Backing fields start at 0 or null. Because setters skip equal values, assigning 0 to
            /// a fresh instance's Id raises nothing.
            /// </summary>
            private int id;
            private int gstr9CId;
            private int docNo;
            private string documentType;
            private string documentName;
            private string documentId;
            private string docStatus;
            private string errorMessage;
            private string errorCode;
            private byte[] uploadedDocument;

            /// <summary>
            /// [Key] marks Id as the primary key of the table.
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
                    OnPropertyChanged(nameof(Id));
                }
            }

            /// <summary>
            /// [Required] on this int comes from DataAnnotations. It sits on the same Gstr9CId
            /// property that each record type in this file declares.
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
                    OnPropertyChanged(nameof(Gstr9CId));
                }
            }

            public int DocNo
            {
                get { return docNo; }
                set
                {
                    if (docNo == value)
                        return;
                    docNo = value;
                    OnPropertyChanged(nameof(DocNo));
                }
            }

            public string DocumentType
            {
                get { return documentType; }
                set
                {
                    if (documentType == value)
                        return;
                    documentType = value;
                    OnPropertyChanged(nameof(DocumentType));
                }
            }

            public string DocumentName
            {
                get { return documentName; }
                set
                {
                    if (documentName == value)
                        return;
                    documentName = value;
                    OnPropertyChanged(nameof(DocumentName));
                }
            }

            /// <summary>
            /// The property is spelled DocumentID, while the field is documentId. Notifications
            /// carry "DocumentID", so bindings must use that exact casing.
            /// </summary>
            public string DocumentID
            {
                get { return documentId; }
                set
                {
                    if (documentId == value)
                        return;
                    documentId = value;
                    OnPropertyChanged(nameof(DocumentID));
                }
            }

            /// <summary>
            /// DocStatus is a free string; nothing here restricts which values it may take.
            /// </summary>
            public string DocStatus
            {
                get { return docStatus; }
                set
                {
                    if (docStatus == value)
                        return;
                    docStatus = value;
                    OnPropertyChanged(nameof(DocStatus));
                }
            }

            public string ErrorMessage
            {
                get { return errorMessage; }
                set
                {
                    if (errorMessage == value)
                        return;
                    errorMessage = value;
                    OnPropertyChanged(nameof(ErrorMessage));
                }
            }

            public string ErrorCode
            {
                get { return errorCode; }
                set
                {
                    if (errorCode == value)
                        return;
                    errorCode = value;
                    OnPropertyChanged(nameof(ErrorCode));
                }
            }

            /// <summary>
            /// The stored array is the caller's instance, not a copy. Writing into it afterwards
            /// changes this record without any notification.
            /// </summary>
            public byte[] UploadedDocument
            {
                get { return uploadedDocument; }
                set
                {
                    // object.Equals on arrays compares references, not contents. A new array with
                    // identical bytes still raises a notification, while reassigning the same
                    // instance after changing it in place raises none. Both null compare equal.
                    if (Equals(uploadedDocument, value))
                        return;
                    uploadedDocument = value;
                    OnPropertyChanged(nameof(UploadedDocument));
                }
            }

            /// <summary>
            /// The field: target applies NonSerialized to the compiler-generated delegate field
            /// behind the event, since the attribute cannot go on the event itself.
            /// </summary>
            [field: NonSerialized]
            public event PropertyChangedEventHandler PropertyChanged;

            /// <summary>
            /// Raises PropertyChanged for the given name. Every setter above calls it after storing
            /// its value, so handlers already see the new value when they read the property.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                // CompareExchange with null for both the replacement and the comparand never
                // changes the field: it swaps null for null only when the field is already null.
                // It serves as an atomic, fenced read of the current handler into a local, so the
                // null check and the call use the same delegate.
                var handler = Interlocked.CompareExchange(ref PropertyChanged, null, null);
                handler?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        /// <summary>
        /// Row type for the table named in the attribute. It stores text as numbered string lines
        /// grouped by section: four lines for section 1, two for section 2, one for 3a, four for
        /// 3b, and one each for 4 and 5. Signature, place, signatory, membership number, date and
        /// address fields follow.
        /// </summary>
        [Table("FormGstr9CGeneratedCertTextPartB1")]
        public class GeneratedCertTextPartB1 : INotifyPropertyChanged
        {
            /// <summary>
            /// Fields default to 0 and null, and a null line stays distinct from an empty one.
            /// </summary>
            private int certTextPartB1Id;
            private int gstr9CId;
            private string section1Line0;
            private string section1Line1;
            private string section1Line2;
            private string section1Line3;
            private string section2Line0;
            private string section2Line1;
            private string section3aLine0;
            private string section3bLine0;
            private string section3bLine1;
            private string section3bLine2;
            private string section3bLine3;
            private string section4Line0;
            private string section5Line0;
            private string signatureLine0;
            private string signaturePlace;
            private string signatureNameOfSignatory;
            private string membershipNo;
            private string signDate;
            private string fullAddress;

            /// <summary>
            /// The identity property is CertTextPartB1Id rather than Id, and [Key] names it
            /// explicitly as the primary key.
            /// </summary>
            [Key]
            public int CertTextPartB1Id
            {
                get { return certTextPartB1Id; }
                set
                {
                    if (certTextPartB1Id == value)
                        return;
                    certTextPartB1Id = value;
                    OnPropertyChanged(nameof(CertTextPartB1Id));
                }
            }

            [Required]
            public int Gstr9CId
            {
                get { return gstr9CId; }
                set
                {
                    if (gstr9CId == value)
                        return;
                    gstr9CId = value;
                    OnPropertyChanged(nameof(Gstr9CId));
                }
            }

            /// <summary>
            /// The Section lines all follow one pattern. A change from null to "" counts as a
            /// change and notifies, because null and the empty string compare unequal.
            /// </summary>
            public string Section1Line0
            {
                get { return section1Line0; }
                set
                {
                    if (section1Line0 == value)
                        return;
                    section1Line0 = value;
                    OnPropertyChanged(nameof(Section1Line0));
                }
            }

            public string Section1Line1
            {
                get { return section1Line1; }
                set
                {
                    if (section1Line1 == value)
                        return;
                    section1Line1 = value;
                    OnPropertyChanged(nameof(Section1Line1));
                }
            }

            public string Section1Line2
            {
                get { return section1Line2; }
                set
                {
                    if (section1Line2 == value)
                        return;
                    section1Line2 = value;
                    OnPropertyChanged(nameof(Section1Line2));
                }
            }

            public string Section1Line3
            {
                get { return section1Line3; }
                set
                {
                    if (section1Line3 == value)
                        return;
                    section1Line3 = value;
                    OnPropertyChanged(nameof(Section1Line3));
                }
            }

            public string Section2Line0
            {
                get { return section2Line0; }
                set
                {
                    if (section2Line0 == value)
                        return;
                    section2Line0 = value;
                    OnPropertyChanged(nameof(Section2Line0));
                }
            }

            public string Section2Line1
            {
                get { return section2Line1; }
                set
                {
                    if (section2Line1 == value)
                        return;
                    section2Line1 = value;
                    OnPropertyChanged(nameof(Section2Line1));
                }
            }

            /// <summary>
            /// Section 3 is split into 3a, with one line, and 3b, with four lines; there is no
            /// plain Section3 property in this class.
            /// </summary>
            public string Section3aLine0
            {
                get { return section3aLine0; }
                set
                {
                    if (section3aLine0 == value)
                        return;
                    section3aLine0 = value;
                    OnPropertyChanged(nameof(Section3aLine0));
                }
            }

            public string Section3bLine0
            {
                get { return section3bLine0; }
                set
                {
                    if (section3bLine0 == value)
                        return;
                    section3bLine0 = value;
                    OnPropertyChanged(nameof(Section3bLine0));
                }
            }

            public string Section3bLine1
            {
                get { return section3bLine1; }
                set
                {
                    if (section3bLine1 == value)
                        return;
                    section3bLine1 = value;
                    OnPropertyChanged(nameof(Section3bLine1));
                }
            }

            public string Section3bLine2
            {
                get { return section3bLine2; }
                set
                {
                    if (section3bLine2 == value)
                        return;
                    section3bLine2 = value;
                    OnPropertyChanged(nameof(Section3bLine2));
                }
            }

            public string Section3bLine3
            {
                get { return section3bLine3; }
                set
                {
                    if (section3bLine3 == value)
                        return;
                    section3bLine3 = value;
                    OnPropertyChanged(nameof(Section3bLine3));
                }
            }

            public string Section4Line0
            {
                get { return section4Line0; }
                set
                {
                    if (section4Line0 == value)
                        return;
                    section4Line0 = value;
                    OnPropertyChanged(nameof(Section4Line0));
                }
            }

            public string Section5Line0
            {
                get { return section5Line0; }
                set
                {
                    if (section5Line0 == value)
                        return;
                    section5Line0 = value;
                    OnPropertyChanged(nameof(Section5Line0));
                }
            }

            /// <summary>
            /// The signature-block strings are stored as given; nothing here trims, formats or
            /// validates them.
            /// </summary>
            public string SignatureLine0
            {
                get { return signatureLine0; }
                set
                {
                    if (signatureLine0 == value)
                        return;
                    signatureLine0 = value;
                    OnPropertyChanged(nameof(SignatureLine0));
                }
            }

            public string SignaturePlace
            {
                get { return signaturePlace; }
                set
                {
                    if (signaturePlace == value)
                        return;
                    signaturePlace = value;
                    OnPropertyChanged(nameof(SignaturePlace));
                }
            }

            public string SignatureNameOfSignatory
            {
                get { return signatureNameOfSignatory; }
                set
                {
                    if (signatureNameOfSignatory == value)
                        return;
                    signatureNameOfSignatory = value;
                    OnPropertyChanged(nameof(SignatureNameOfSignatory));
                }
            }

            public string MembershipNo
            {
                get { return membershipNo; }
                set
                {
                    if (membershipNo == value)
                        return;
                    membershipNo = value;
                    OnPropertyChanged(nameof(MembershipNo));
                }
            }

            /// <summary>
            /// SignDate is a string, not a DateTime, so no date parsing or range check happens in
            /// this setter. "01-02-2020" and "2020-02-01" are different values and each raises a
            /// notification.
            /// </summary>
            public string SignDate
            {
                get { return signDate; }
                set
                {
                    if (signDate == value)
                        return;
                    signDate = value;
                    OnPropertyChanged(nameof(SignDate));
                }
            }

            /// <summary>
            /// FullAddress is one string; address parts are not split into separate fields here.
            /// </summary>
            public string FullAddress
            {
                get { return fullAddress; }
                set
                {
                    if (fullAddress == value)
                        return;
                    fullAddress = value;
                    OnPropertyChanged(nameof(FullAddress));
                }
            }

            [field: NonSerialized]
            public event PropertyChangedEventHandler PropertyChanged;

            /// <summary>
            /// Same raise pattern as DocumentUpload: an atomic read into a local, then a
            /// null-conditional call, so a row with no subscribers raises nothing and throws
            /// nothing.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                var handler = Interlocked.CompareExchange(ref PropertyChanged, null, null);
                handler?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        /// <summary>
        /// Row type for the table named in the attribute. It pairs a QualificationType string with
        /// a QualificationValue string and carries its own ErrorMessage and ErrorCode fields.
        /// </summary>
        [Table("FormGstr9CGeneratedCertTextPartB1Qualification")]
        public class GeneratedCertTextPartB1Qualification : INotifyPropertyChanged
        {
            /// <summary>
            /// Fields default to 0 and null until a setter assigns them.
            /// </summary>
            private int id;
            private int gstr9CId;
            private string qualificationType;
            private string qualificationValue;
            private string errorMessage;
            private string errorCode;

            [Key]
            public int Id
            {
                get { return id; }
                set
                {
                    if (id == value)
                        return;
                    id = value;
                    OnPropertyChanged(nameof(Id));
                }
            }

            [Required]
            public int Gstr9CId
            {
                get { return gstr9CId; }
                set
                {
                    if (gstr9CId == value)
                        return;
                    gstr9CId = value;
                    OnPropertyChanged(nameof(Gstr9CId));
                }
            }

            /// <summary>
            /// Type and value are independent strings. Setting one never clears or notifies for the
            /// other, so a caller that changes both gets two separate notifications.
            /// </summary>
            public string QualificationType
            {
                get { return qualificationType; }
                set
                {
                    if (qualificationType == value)
                        return;
                    qualificationType = value;
                    OnPropertyChanged(nameof(QualificationType));
                }
            }

            public string QualificationValue
            {
                get { return qualificationValue; }
                set
                {
                    if (qualificationValue == value)
                        return;
                    qualificationValue = value;
                    OnPropertyChanged(nameof(QualificationValue));
                }
            }

            /// <summary>
            /// ErrorMessage and ErrorCode are set separately, each with its own notification. A
            /// handler that reacts to the first may see the other still holding its old value.
            /// </summary>
            public string ErrorMessage
            {
                get { return errorMessage; }
                set
                {
                    if (errorMessage == value)
                        return;
                    errorMessage = value;
                    OnPropertyChanged(nameof(ErrorMessage));
                }
            }

            public string ErrorCode
            {
                get { return errorCode; }
                set
                {
                    if (errorCode == value)
                        return;
                    errorCode = value;
                    OnPropertyChanged(nameof(ErrorCode));
                }
            }

            [field: NonSerialized]
            public event PropertyChangedEventHandler PropertyChanged;

            /// <summary>
            /// Raises one notification per setter call that changed a value. It takes the same
            /// atomic snapshot of the event field as the other record types.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                var handler = Interlocked.CompareExchange(ref PropertyChanged, null, null);
                handler?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        [Table("FormGstr9CGeneratedCertTextPartB2")]
        public partial class GeneratedCertTextPartB2 : INotifyPropertyChanged
        {
            /// <summary>
            /// Unlike GeneratedCertTextPartB1, section 1 here has five lines (Line0 to Line4) and
            /// section 3 is a single Section3Line0 with no a/b split. The signature-block fields
            /// mirror those of part B1.
            /// </summary>
            private int certTextPartB2Id;
            private int gstr9CId;
            private string section1Line0;
            private string section1Line1;
            private string section1Line2;
            private string section1Line3;
            private string section1Line4;
            private string section2Line0;
            private string section2Line1;
            private string section3Line0;
            private string section4Line0;
            private string signatureLine0;
            private string signaturePlace;
            private string signatureNameOfSignatory;
            private string membershipNo;
            private string signDate;
            private string fullAddress;
            /// <summary>
            /// This PropertyChangedEventHandler field is marked NonSerialized, so any delegate it
            /// holds is dropped by binary serialization and is null after deserialization.
            /// </summary>
            [NonSerialized]
            private PropertyChangedEventHandler propertyChanged;

            /// <summary>
            /// [Key] marks CertTextPartB2Id as the primary key.
            /// </summary>
            [Key]
            public int CertTextPartB2Id
            {
                get { return certTextPartB2Id; }
                set
                {
                    if (certTextPartB2Id == value)
                        return;
                    certTextPartB2Id = value;
                    OnPropertyChanged(nameof(CertTextPartB2Id));
                }
            }

            /// <summary>
            /// Same [Required] Gstr9CId property as the other record types in this file.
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
                    OnPropertyChanged(nameof(Gstr9CId));
                }
            }

            public string Section1Line0
            {
                get { return section1Line0; }
                set
                {
                    if (section1Line0 == value)
                        return;
                    section1Line0 = value;
                    OnPropertyChanged(nameof(Section1Line0));
                }
            }

            public string Section1Line1
            {
                get { return section1Line1; }
                set
                {
                    if (section1Line1 == value)
                        return;
                    section1Line1 = value;
                    OnPropertyChanged(nameof(Section1Line1));
                }
            }

            public string Section1Line2
            {
                get { return section1Line2; }
                set
                {
                    if (section1Line2 == value)
                        return;
                    section1Line2 = value;
                    OnPropertyChanged(nameof(Section1Line2));
                }
            }

            public string Section1Line3
            {
                get { return section1Line3; }
                set
                {
                    if (section1Line3 == value)
                        return;
                    section1Line3 = value;
                    OnPropertyChanged(nameof(Section1Line3));
                }
            }

            /// <summary>
            /// Section1Line4 has no counterpart in part B1, so text copied between the two classes
            /// cannot map section 1 line for line.
            /// </summary>
            public string Section1Line4
            {
                get { return section1Line4; }
                set
                {
                    if (section1Line4 == value)
                        return;
                    section1Line4 = value;
                    OnPropertyChanged(nameof(Section1Line4));
                }
            }

            public string Section2Line0
            {
                get { return section2Line0; }
                set
                {
                    if (section2Line0 == value)
                        return;
                    section2Line0 = value;
                    OnPropertyChanged(nameof(Section2Line0));
                }
            }

            public string Section2Line1
            {
                get { return section2Line1; }
                set
                {
                    if (section2Line1 == value)
                        return;
                    section2Line1 = value;
                    OnPropertyChanged(nameof(Section2Line1));
                }
            }

            /// <summary>
            /// Section3Line0 takes the place of B1's Section3aLine0 and Section3bLine0 to
            /// Section3bLine3. Code that reads both classes must handle the different shape.
            /// </summary>
            public string Section3Line0
            {
                get { return section3Line0; }
                set
                {
                    if (section3Line0 == value)
                        return;
                    section3Line0 = value;
                    OnPropertyChanged(nameof(Section3Line0));
                }
            }

            public string Section4Line0
            {
                get { return section4Line0; }
                set
                {
                    if (section4Line0 == value)
                        return;
                    section4Line0 = value;
                    OnPropertyChanged(nameof(Section4Line0));
                }
            }

            /// <summary>
            /// Like the other setters, this one raises a notification only when the new string
            /// differs from the stored one by ordinal content.
            /// </summary>
            public string SignatureLine0
            {
                get { return signatureLine0; }
                set
                {
                    if (signatureLine0 == value)
                        return;
                    signatureLine0 = value;
                    OnPropertyChanged(nameof(SignatureLine0));
                }
            }
        }
    }
}
