/*
 * Holds one row of the FormGSTR2XTDSA table: the same invoice-level values as TdsCreditReceived
 * plus OriginalReturnMonth, linked to its Gstr2x parent by Gstr2xId. Each setter checks the
 * incoming value against its backing field. Only when they differ does it store the value and
 * raise PropertyChanged through OnPropertyChanged with the property's own name. Strings compare
 * ordinally, ints with != and nullable dates and amounts with Object.Equals. TradeName and
 * PayLoadGeneratedFlag are marked NotMapped and are kept out of the table.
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
        /// Mapped to FormGSTR2XTDSA. No setter derives one value from another or validates it.
        /// </summary>
        [Table("FormGSTR2XTDSA")]
        public class TdsaCreditReceived : System.ComponentModel.INotifyPropertyChanged
        {
            /// <summary>
            /// Backing field for the primary key; 0 until set.
            /// </summary>
            private int id;
            private int gstr2xId;
            private string uploadFlag;
            private string errorMessage;
            private string errorCode;
            private string actionFlag;
            private string checksum;
            /// <summary>
            /// returnMonth and originalReturnMonth are unrelated strings as far as this class goes;
            /// no check ties them together.
            /// </summary>
            private string returnMonth;
            private string originalReturnMonth;
            private string ctin;
            private string tradeName;
            private string invoiceNum;
            /// <summary>
            /// Null stands for no date, not DateTime.MinValue.
            /// </summary>
            private DateTime? invoiceDate;
            private double? invoiceValue;
            /// <summary>
            /// Spelled amountDeductedByDeductor here, while TdsCreditReceived uses
            /// amountDedctedByDeductor.
            /// </summary>
            private double? amountDeductedByDeductor;
            private double? igstAmount;
            private double? cgstAmount;
            private double? sgstAmount;
            private int payLoadGeneratedFlag;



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
                // Does nothing without subscribers. Otherwise each handler runs synchronously with
                // this object as sender.
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
                }
            }
            /// <summary>
            /// Primary key; assigning the stored number again raises nothing.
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
            /// As an int, it always satisfies Required; a missing parent link appears as 0.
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
            /// Notifies under the literal "ctlUploadFlag", which must match the property name for
            /// bindings to refresh.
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
            /// Changing it notifies only "OriginalReturnMonth" and leaves ReturnMonth as it is. The
            /// comparison is ordinal, so letter case matters.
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
            /// The DefaultValue(0) here is int metadata on a string property and does not
            /// initialize ctin.
            /// </summary>
            [System.ComponentModel.DefaultValue(0)]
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
            /// NotMapped keeps TradeName out of the table.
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
            /// No format check is made. Null and empty are both accepted and differ from each
            /// other, so switching between them notifies.
            /// </summary>
            public string InvoiceNum
            {
                get { return invoiceNum; }
                set
                {

                    if (!string.Equals(invoiceNum, value, StringComparison.Ordinal))
                    {
                        invoiceNum = value;

                        OnPropertyChanged("InvoiceNum");
                    }
                }
            }

            /// <summary>
            /// The dd-MM-yyyy pattern is display metadata only. Equality goes through
            /// DateTime.Equals, which compares ticks and ignores Kind, so reassigning the same
            /// ticks as Utc over Local raises nothing.
            /// </summary>
            [DisplayFormat(DataFormatString = "dd-MM-yyyy")]
            public DateTime? InvoiceDate
            {
                get { return invoiceDate; }
                set
                {

                    if (Object.Equals(invoiceDate, value))
                    {
                        return;
                    }

                    invoiceDate = value;

                    OnPropertyChanged("InvoiceDate");
                }
            }

            /// <summary>
            /// Has no DefaultValue attribute and starts as null.
            /// </summary>
            public double? InvoiceValue
            {
                get { return invoiceValue; }
                set
                {

                    if (Object.Equals(invoiceValue, value))
                    {
                        return;
                    }

                    invoiceValue = value;

                    OnPropertyChanged("InvoiceValue");
                }
            }
            /// <summary>
            /// Lacks the DefaultValue(0) that TdsCreditReceived puts on its counterpart; either way
            /// the field starts as null.
            /// </summary>
            public double? AmountDeductedByDeductor
            {
                get { return amountDeductedByDeductor; }
                set
                {

                    if (Object.Equals(amountDeductedByDeductor, value))
                    {
                        return;
                    }

                    amountDeductedByDeductor = value;

                    OnPropertyChanged("AmountDeductedByDeductor");
                }
            }
            /// <summary>
            /// Double.Equals makes 0.0 and -0.0 equal and NaN equal to NaN, so neither reassignment
            /// notifies.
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
            /// Not mapped and starts at 0; 0 to 1 notifies, 1 to 1 does not.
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
            /// default constructor
            /// </summary>
            public TdsaCreditReceived()
            {
            }
        }

    }
}
