/*
 * Holds one row of the FormGSTR2XTDS table: an invoice-level record with a number, date, value,
 * deducted amount and three tax amounts, linked to its Gstr2x parent through Gstr2xId. Gstr2x.TDS
 * holds a collection of these and names Gstr2xId as the foreign key. Each setter writes its
 * backing field and raises PropertyChanged only when the new value differs. Strings compare
 * ordinally, ints with != and nullable values with Object.Equals. TradeName and
 * PayLoadGeneratedFlag are NotMapped and never stored.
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
        /// Mapped to FormGSTR2XTDS. Unlike the TCS classes, it has no Remark or Comment properties.
        /// </summary>
        [Table("FormGSTR2XTDS")]
        public class TdsCreditReceived : System.ComponentModel.INotifyPropertyChanged
        {
            /// <summary>
            /// Backing field for the primary key; 0 until assigned.
            /// </summary>
            private int id;
            /// <summary>
            /// The foreign key named by the ForeignKey("Gstr2xId") attribute on Gstr2x.TDS.
            /// </summary>
            private int gstr2xId;
            private string uploadFlag;
            private string errorMessage;
            private string errorCode;
            private string actionFlag;
            private string checksum;
            private string ctin;
            private string tradeName;
            private string returnMonth;
            private string invoiceNum;
            /// <summary>
            /// Nullable, so an invoice without a date is held as null rather than
            /// DateTime.MinValue.
            /// </summary>
            private DateTime? invoiceDate;
            private double? invoiceValue;
            /// <summary>
            /// The field and its property both use the spelling AmountDedctedByDeductor.
            /// </summary>
            private double? amountDedctedByDeductor;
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
                // Null means no listener is attached and nothing happens. Otherwise the handlers
                // run synchronously before the setter returns.
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
                }
            }
            /// <summary>
            /// Primary key; an unchanged assignment raises no PropertyChanged.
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
            /// Required cannot fail for an int, so an unassigned parent link simply stays 0.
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
            /// The notification literal must stay identical to the property name ctlUploadFlag for
            /// bindings to pick up changes.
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

            /// <summary>
            /// DefaultValue(0) supplies an int as metadata on a string property. It does not set
            /// the field, which starts as null.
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
            /// NotMapped: kept on the object only.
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
            /// Compares ordinally, so "inv1" over "INV1" counts as a change and notifies.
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
            /// DisplayFormat only affects code that reads it when rendering: a two-digit day and
            /// month and a four-digit year, separated by hyphens. The stored DateTime? is
            /// untouched. The setter compares through Object.Equals, which uses DateTime.Equals and
            /// so compares ticks only; the same ticks with a different Kind count as unchanged and
            /// raise nothing.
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
            /// Unlike the other amounts, it has no DefaultValue attribute; like them, it starts as
            /// null.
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
            /// Spelled AmountDedctedByDeductor here but AmountDeductedByDeductor in
            /// TdsaCreditReceived, so the two cannot be paired by name.
            /// </summary>
            [DefaultValue(0)]
            public double? AmountDedctedByDeductor
            {
                get { return amountDedctedByDeductor; }
                set
                {

                    if (Object.Equals(amountDedctedByDeductor, value))
                    {
                        return;
                    }

                    amountDedctedByDeductor = value;

                    OnPropertyChanged("AmountDedctedByDeductor");
                }
            }
            /// <summary>
            /// Object.Equals boxes both nullables: null over null and 18.0 over 18.0 skip the
            /// notification, while 0 over null raises it.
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
            /// Carries both NotMapped and DefaultValue(0). The first keeps it out of the table; the
            /// second is metadata that matches the int's natural starting value of 0.
            /// </summary>
            [NotMappedAttribute()]
            [DefaultValue(0)]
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
            public TdsCreditReceived()
            {
            }

        }
    }
}
