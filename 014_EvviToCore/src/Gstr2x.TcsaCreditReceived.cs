/*
 * Holds one row of the FormGSTR2XTCSA table, nested in Gstr2x and linked to it by Gstr2xId. It
 * carries the same kinds of values as TcsCreditReceived, adds OriginalReturnMonth next to
 * ReturnMonth, and spells several amount properties differently. Every setter stores a value only
 * when it differs from the current one, then calls OnPropertyChanged with the property's name.
 * Strings compare ordinally, ints with != and nullable amounts with Object.Equals. TradeName and
 * PayLoadGeneratedFlag are marked NotMapped and stay in memory only.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using EvviTo.Core;

namespace EvviTo.Core
{
    public partial class Gstr2x
    {
        /// <summary>
        /// Mapped to FormGSTR2XTCSA. All values are plain stored data: no setter derives, validates
        /// or clears any other property.
        /// </summary>
        [Table("FormGSTR2XTCSA")]
        public class TcsaCreditReceived : System.ComponentModel.INotifyPropertyChanged
        {
            /// <summary>
            /// Backing field for the primary key; 0 on a new instance.
            /// </summary>
            private int id;
            /// <summary>
            /// Holds the key of the owning Gstr2x row.
            /// </summary>
            private int gstr2xId;
            /// <summary>
            /// Backs the property ctlUploadFlag rather than a property named after the field.
            /// </summary>
            private string uploadFlag;
            private string errorMessage;
            private string errorCode;
            private string actionFlag;
            private string checksum;
            /// <summary>
            /// returnMonth and originalReturnMonth are independent strings; nothing ties one to the
            /// other or checks their order.
            /// </summary>
            private string returnMonth;
            private string originalReturnMonth;
            private string ctin;
            private string tradeName;
            private string pOS;
            /// <summary>
            /// The amount fields start as null; the DefaultValue(0) on each property does not
            /// initialize them.
            /// </summary>
            private double? grossValueOfSuppliesMade;
            private double? grossValueSuppliesReturn;
            private double? grossValueOfSuppliesMadeToUnRegisterReceiver;
            private double? grossValueOfSuppliesReturnedFromUnRegisterReceiver;
            private double? netAmountLiableForTCS;
            private double? igstAmount;
            private double? cgstAmount;
            private double? sgstAmount;
            /// <summary>
            /// Not mapped; an int that starts at 0.
            /// </summary>
            private int payLoadGeneratedFlag;
            private string remark;
            private string comment;



            /// <summary>
            /// invoke when property changes
            /// </summary>
            [field: NonSerialized]
            public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

            // invokes the handler with a new PropertyChangedEventArgs instance when the value of a property changes 
            /// <summary>
            /// invoke property changed... 
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                // Raises nothing when no handler is attached. Otherwise each handler is called
                // synchronously, on the setter's thread, before the setter returns.
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
                }
            }
            /// <summary>
            /// Primary key. Assigning the same number again, say 12 over 12, skips the
            /// notification.
            /// </summary>
            [Key]

            public int Id
            {
                get { return id; }
                set
                {

                    if (id != value)
                    {
                        id = value;

                        OnPropertyChanged("Id");
                    }
                }
            }

            /// <summary>
            /// An int can never be null, so Required is always met here; an unset parent link shows
            /// up as 0, not as a validation failure.
            /// </summary>
            [Required]

            public int Gstr2xId
            {
                get { return gstr2xId; }
                set
                {

                    if (gstr2xId != value)
                    {
                        gstr2xId = value;

                        OnPropertyChanged("Gstr2xId");
                    }
                }
            }

            /// <summary>
            /// Both the property name and the notification literal are "ctlUploadFlag". If one is
            /// renamed without the other, bound listeners stop refreshing.
            /// </summary>
            public string ctlUploadFlag
            {
                get { return uploadFlag; }
                set
                {

                    if (!string.Equals(uploadFlag, value, StringComparison.Ordinal))
                    {
                        uploadFlag = value;

                        OnPropertyChanged("ctlUploadFlag");
                    }
                }
            }

            /// <summary>
            /// Stored as given, null included; the class does not pair it with ErrorCode or clear
            /// it when ErrorCode changes.
            /// </summary>
            public string ErrorMessage
            {
                get { return errorMessage; }
                set
                {

                    if (!string.Equals(errorMessage, value, StringComparison.Ordinal))
                    {
                        errorMessage = value;

                        OnPropertyChanged("ErrorMessage");
                    }
                }
            }

            public string ErrorCode
            {
                get { return errorCode; }
                set
                {

                    if (!string.Equals(errorCode, value, StringComparison.Ordinal))
                    {
                        errorCode = value;

                        OnPropertyChanged("ErrorCode");
                    }
                }
            }

            public string ActionFlag
            {
                get { return actionFlag; }
                set
                {

                    if (!string.Equals(actionFlag, value, StringComparison.Ordinal))
                    {
                        actionFlag = value;

                        OnPropertyChanged("ActionFlag");
                    }
                }
            }

            public string Checksum
            {
                get { return checksum; }
                set
                {

                    if (!string.Equals(checksum, value, StringComparison.Ordinal))
                    {
                        checksum = value;

                        OnPropertyChanged("Checksum");
                    }
                }
            }

            /// <summary>
            /// Free-text month value; no parsing or format check happens on assignment.
            /// </summary>
            public string ReturnMonth
            {
                get { return returnMonth; }
                set
                {

                    if (!string.Equals(returnMonth, value, StringComparison.Ordinal))
                    {
                        returnMonth = value;

                        OnPropertyChanged("ReturnMonth");
                    }
                }
            }

            /// <summary>
            /// Separate from ReturnMonth; setting it raises PropertyChanged only for
            /// "OriginalReturnMonth". The comparison is case-sensitive, so a value differing from
            /// the stored one only in letter case still notifies.
            /// </summary>
            public string OriginalReturnMonth
            {
                get { return originalReturnMonth; }
                set
                {

                    if (!string.Equals(originalReturnMonth, value, StringComparison.Ordinal))
                    {
                        originalReturnMonth = value;

                        OnPropertyChanged("OriginalReturnMonth");
                    }
                }
            }

            /// <summary>
            /// No format check is made; any string, including null or empty, is stored.
            /// </summary>
            public string Ctin
            {
                get { return ctin; }
                set
                {

                    if (!string.Equals(ctin, value, StringComparison.Ordinal))
                    {
                        ctin = value;

                        OnPropertyChanged("Ctin");
                    }
                }
            }
            /// <summary>
            /// NotMapped: held on the object but not written to the table.
            /// </summary>
            [NotMappedAttribute()]
            public string TradeName
            {
                get { return tradeName; }
                set
                {

                    if (!string.Equals(tradeName, value, StringComparison.Ordinal))
                    {
                        tradeName = value;

                        OnPropertyChanged("TradeName");
                    }
                }
            }

            /// <summary>
            /// Stored as text; nothing here checks it against a list of values.
            /// </summary>
            public string POS
            {
                get { return pOS; }
                set
                {

                    if (!string.Equals(pOS, value, StringComparison.Ordinal))
                    {
                        pOS = value;

                        OnPropertyChanged("POS");
                    }
                }
            }

            /// <summary>
            /// Object.Equals compares two boxed nullable doubles. Null over null, or 250.0 over
            /// 250.0, returns early, while 250.0 over null stores the value and notifies.
            /// </summary>
            [DefaultValue(0)]
            public double? GrossValueOfSuppliesMade
            {
                get { return grossValueOfSuppliesMade; }
                set
                {

                    if (Object.Equals(grossValueOfSuppliesMade, value))
                    {
                        return;
                    }

                    grossValueOfSuppliesMade = value;

                    OnPropertyChanged("GrossValueOfSuppliesMade");
                }
            }
            /// <summary>
            /// TcsCreditReceived spells this property GrossValueOfSuppliesReturn, so name-based
            /// copying between the two classes does not match them.
            /// </summary>
            [DefaultValue(0)]
            public double? GrossValueSuppliesReturn
            {
                get { return grossValueSuppliesReturn; }
                set
                {

                    if (Object.Equals(grossValueSuppliesReturn, value))
                    {
                        return;
                    }

                    grossValueSuppliesReturn = value;

                    OnPropertyChanged("GrossValueSuppliesReturn");
                }
            }
            /// <summary>
            /// Spelled with a capital "Of" here, unlike the lower-case "of" in the equivalent
            /// property of TcsCreditReceived.
            /// </summary>
            [DefaultValue(0)]
            public double? GrossValueOfSuppliesMadeToUnRegisterReceiver
            {
                get { return grossValueOfSuppliesMadeToUnRegisterReceiver; }
                set
                {

                    if (Object.Equals(grossValueOfSuppliesMadeToUnRegisterReceiver, value))
                    {
                        return;
                    }

                    grossValueOfSuppliesMadeToUnRegisterReceiver = value;

                    OnPropertyChanged("GrossValueOfSuppliesMadeToUnRegisterReceiver");
                }
            }
            /// <summary>
            /// Uses "ReturnedFrom" where TcsCreditReceived uses "ReturnedBy"; bindings must use the
            /// exact name shown.
            /// </summary>
            [DefaultValue(0)]
            public double? GrossValueOfSuppliesReturnedFromUnRegisterReceiver
            {
                get { return grossValueOfSuppliesReturnedFromUnRegisterReceiver; }
                set
                {

                    if (Object.Equals(grossValueOfSuppliesReturnedFromUnRegisterReceiver, value))
                    {
                        return;
                    }

                    grossValueOfSuppliesReturnedFromUnRegisterReceiver = value;

                    OnPropertyChanged("GrossValueOfSuppliesReturnedFromUnRegisterReceiver");
                }
            }
            /// <summary>
            /// Stored as assigned; it is not recomputed when the gross values change.
            /// </summary>
            [DefaultValue(0)]
            public double? NetAmountLiableForTCS
            {
                get { return netAmountLiableForTCS; }
                set
                {

                    if (Object.Equals(netAmountLiableForTCS, value))
                    {
                        return;
                    }

                    netAmountLiableForTCS = value;

                    OnPropertyChanged("NetAmountLiableForTCS");
                }
            }
            /// <summary>
            /// Double.Equals treats -0.0 as equal to 0.0 and NaN as equal to NaN, so those
            /// reassignments raise nothing.
            /// </summary>
            [DefaultValue(0)]
            public double? IgstAmount
            {
                get { return igstAmount; }
                set
                {

                    if (Object.Equals(igstAmount, value))
                    {
                        return;
                    }

                    igstAmount = value;

                    OnPropertyChanged("IgstAmount");
                }
            }
            [DefaultValue(0)]
            public double? CgstAmount
            {
                get { return cgstAmount; }
                set
                {

                    if (Object.Equals(cgstAmount, value))
                    {
                        return;
                    }

                    cgstAmount = value;

                    OnPropertyChanged("CgstAmount");
                }
            }
            [DefaultValue(0)]
            public double? SgstAmount
            {
                get { return sgstAmount; }
                set
                {

                    if (Object.Equals(sgstAmount, value))
                    {
                        return;
                    }

                    sgstAmount = value;

                    OnPropertyChanged("SgstAmount");
                }
            }
            /// <summary>
            /// Not mapped. Unlike the nullable amounts it cannot hold null: a new object reports 0,
            /// and changes notify only when the number differs.
            /// </summary>
            [NotMappedAttribute()]
            public int PayLoadGeneratedFlag
            {
                get { return payLoadGeneratedFlag; }
                set
                {

                    if (payLoadGeneratedFlag != value)
                    {
                        payLoadGeneratedFlag = value;

                        OnPropertyChanged("PayLoadGeneratedFlag");
                    }
                }
            }

            /// <summary>
            /// A mapped string independent of Comment.
            /// </summary>
            public string Remark
            {
                get { return remark; }
                set
                {

                    if (!string.Equals(remark, value, StringComparison.Ordinal))
                    {
                        remark = value;

                        OnPropertyChanged("Remark");
                    }
                }
            }

            /// <summary>
            /// Stored and notified the same way as Remark, with ordinal comparison.
            /// </summary>
            public string Comment
            {
                get { return comment; }
                set
                {

                    if (!string.Equals(comment, value, StringComparison.Ordinal))
                    {
                        comment = value;

                        OnPropertyChanged("Comment");
                    }
                }
            }

            /// <summary>
            /// default constructor
            /// </summary>
            public TcsaCreditReceived()
            {
            }
        }
    }
}
