/*
 * Defines table-mapped row types nested in the partial Gstr2 class, each holding an int Id key, an
 * int Gstr2Id, flag and checksum strings, and nullable dates, rates and amounts. Every property in
 * ImportGoods, B2BUr and ImpgDetail follows one pattern: the getter returns a private backing
 * field, and the setter compares the new value with the stored one, returns early when they are
 * equal, and otherwise stores it and calls OnPropertyChanged with the property's name. That call
 * raises PropertyChanged, so listeners hear once per real change and never about a repeat
 * assignment. ImportGoods carries only IGST and cess amounts, while B2BUr adds CGST and SGST
 * amounts and credit totals alongside its invoice number, date and value. B2BAInv here only
 * supplies the change event and its raiser.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using EvviTo.API;

namespace EvviTo.Core
{
    public partial class Gstr2
    {

        /// <summary>
        /// Table sets the mapped table name separately from the class name, so renaming the class
        /// leaves the table name unchanged, while editing this string changes it.
        /// </summary>
        [Table("FormGstr2ImportGoods")]
        public class ImportGoods : INotifyPropertyChanged
        {
            /// <summary>
            /// Starting the event with an empty delegate keeps the invocation list from ever being
            /// null, because outside code can only add or remove handlers and cannot remove this
            /// anonymous one; OnPropertyChanged can therefore invoke it without a null check even
            /// when nobody has subscribed.
            /// </summary>
            public event PropertyChangedEventHandler PropertyChanged = delegate { };
            /// <summary>
            /// Virtual so a derived class can add its own behaviour on each change; every setter
            /// calls this only after storing the new value, so a handler that reads the property
            /// sees the updated value.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                // Handlers run synchronously on the thread that called the setter, and an
                // exception thrown by a handler propagates out of the setter after the field has
                // already been changed.
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }

            private int id;

            /// <summary>
            /// Key marks Id as the primary key; a new instance holds the int default of 0, and
            /// assigning 0 again raises no event.
            /// </summary>
            [Key]
            public int Id
            {
                get => id;
                set
                {
                    // Returning early on an equal value suppresses redundant notifications, for
                    // example when a binding writes back the value it just read.
                    if (id == value) return;
                    id = value;
                    // The literal must match the property name exactly, because listeners match on
                    // this string; renaming the property without editing it leaves them waiting
                    // for a name that is never raised.
                    OnPropertyChanged("Id");
                }
            }

            private int gstr2Id;

            public int Gstr2Id
            {
                get => gstr2Id;
                set
                {
                    if (gstr2Id == value) return;
                    gstr2Id = value;
                    OnPropertyChanged("Gstr2Id");
                }
            }

            /// <summary>
            /// Like every string property here, the setter accepts any value, including null and
            /// empty, with no validation or trimming, so " X" and "X" are stored and reported as
            /// different values.
            /// </summary>
            private string actionFlag;

            public string ActionFlag
            {
                get => actionFlag;
                set
                {
                    // Static string.Equals compares ordinally and case-sensitively and treats two
                    // nulls as equal: with "A" stored, assigning "A" returns early, assigning "a"
                    // stores it and notifies, null over null does nothing, and null over "A"
                    // notifies.
                    if (string.Equals(actionFlag, value)) return;
                    actionFlag = value;
                    OnPropertyChanged("ActionFlag");
                }
            }

            private string checkSum;

            public string CheckSum
            {
                get => checkSum;
                set
                {
                    if (string.Equals(checkSum, value)) return;
                    checkSum = value;
                    OnPropertyChanged("CheckSum");
                }
            }

            private string uploadFlag;

            /// <summary>
            /// The public name ctlUploadFlag differs from its backing field uploadFlag; the
            /// notification below carries the property name, which is what listeners see.
            /// </summary>
            public string ctlUploadFlag
            {
                get => uploadFlag;
                set
                {
                    if (string.Equals(uploadFlag, value)) return;
                    uploadFlag = value;
                    OnPropertyChanged("ctlUploadFlag");
                }
            }

            private string isSez;

            public string IsSez
            {
                get => isSez;
                set
                {
                    if (string.Equals(isSez, value)) return;
                    isSez = value;
                    OnPropertyChanged("IsSez");
                }
            }

            private string stin;

            public string Stin
            {
                get => stin;
                set
                {
                    if (string.Equals(stin, value)) return;
                    stin = value;
                    OnPropertyChanged("Stin");
                }
            }

            private string entryBillNum;

            public string EntryBillNum
            {
                get => entryBillNum;
                set
                {
                    if (string.Equals(entryBillNum, value)) return;
                    entryBillNum = value;
                    OnPropertyChanged("EntryBillNum");
                }
            }

            private DateTime? entryBillDate;

            public DateTime? EntryBillDate
            {
                get => entryBillDate;
                set
                {
                    // Nullable.Equals treats two nulls as equal and otherwise uses DateTime
                    // equality, which compares ticks only, so assigning the same instant with a
                    // different DateTimeKind returns early and the stored Kind stays as it was.
                    if (Nullable.Equals(entryBillDate, value)) return;
                    entryBillDate = value;
                    OnPropertyChanged("EntryBillDate");
                }
            }

            private double? entryBillValue;

            /// <summary>
            /// DefaultValue(0) is metadata for tools that read it and does not initialize the
            /// field, so a new instance holds null here, not 0.
            /// </summary>
            [DefaultValue(0)]
            public double? EntryBillValue
            {
                get => entryBillValue;
                set
                {
                    // For double? values Nullable.Equals uses double.Equals, under which NaN
                    // equals NaN, so assigning NaN twice notifies once; 0.1 + 0.2 and 0.3 differ
                    // in binary, so replacing one with the other counts as a change.
                    if (Nullable.Equals(entryBillValue, value)) return;
                    entryBillValue = value;
                    OnPropertyChanged("EntryBillValue");
                }
            }

            private string portCode;

            public string PortCode
            {
                get => portCode;
                set
                {
                    if (string.Equals(portCode, value)) return;
                    portCode = value;
                    OnPropertyChanged("PortCode");
                }
            }

            private int lineNo;

            /// <summary>
            /// Unlike the amounts, LineNo is a non-nullable int, so its field already starts at 0,
            /// matching DefaultValue(0), and it cannot hold a missing value.
            /// </summary>
            [DefaultValue(0)]
            public int LineNo
            {
                get => lineNo;
                set
                {
                    if (lineNo == value) return;
                    lineNo = value;
                    OnPropertyChanged("LineNo");
                }
            }

            private double? taxableValue;

            [DefaultValue(0)]
            public double? TaxableValue
            {
                get => taxableValue;
                set
                {
                    if (Nullable.Equals(taxableValue, value)) return;
                    taxableValue = value;
                    OnPropertyChanged("TaxableValue");
                }
            }

            private double? rate;

            [DefaultValue(0)]
            public double? Rate
            {
                get => rate;
                set
                {
                    if (Nullable.Equals(rate, value)) return;
                    rate = value;
                    OnPropertyChanged("Rate");
                }
            }

            /// <summary>
            /// ImportGoods keeps only IGST and cess amounts and credit totals; it has no CGST or
            /// SGST fields, unlike B2BUr.
            /// </summary>
            private double? iGSTAmt;

            [DefaultValue(0)]
            public double? IGSTAmt
            {
                get => iGSTAmt;
                set
                {
                    if (Nullable.Equals(iGSTAmt, value)) return;
                    iGSTAmt = value;
                    OnPropertyChanged("IGSTAmt");
                }
            }

            private double? invCessAmt;

            [DefaultValue(0)]
            public double? InvCessAmt
            {
                get => invCessAmt;
                set
                {
                    if (Nullable.Equals(invCessAmt, value)) return;
                    invCessAmt = value;
                    OnPropertyChanged("InvCessAmt");
                }
            }

            private string iTCEligibilityType;

            public string ITCEligibilityType
            {
                get => iTCEligibilityType;
                set
                {
                    if (string.Equals(iTCEligibilityType, value)) return;
                    iTCEligibilityType = value;
                    OnPropertyChanged("ITCEligibilityType");
                }
            }

            private double? totalITCAvailableIGST;

            [DefaultValue(0)]
            public double? TotalITCAvailableIGST
            {
                get => totalITCAvailableIGST;
                set
                {
                    if (Nullable.Equals(totalITCAvailableIGST, value)) return;
                    totalITCAvailableIGST = value;
                    OnPropertyChanged("TotalITCAvailableIGST");
                }
            }

            private double? totalITCAvailableCess;

            [DefaultValue(0)]
            public double? TotalITCAvailableCess
            {
                get => totalITCAvailableCess;
                set
                {
                    if (Nullable.Equals(totalITCAvailableCess, value)) return;
                    totalITCAvailableCess = value;
                    OnPropertyChanged("TotalITCAvailableCess");
                }
            }

            /// <summary>
            /// No amount here is computed from another: TaxableValue, Rate, IGSTAmt and TotalAmount
            /// are each stored exactly as assigned, so setting Rate does not update IGSTAmt or
            /// TotalAmount.
            /// </summary>
            private double? totalAmount;

            [DefaultValue(0)]
            public double? TotalAmount
            {
                get => totalAmount;
                set
                {
                    if (Nullable.Equals(totalAmount, value)) return;
                    totalAmount = value;
                    OnPropertyChanged("TotalAmount");
                }
            }

            /// <summary>
            /// ErrorMessage and ErrorCode are separate fields with separate notifications; setting
            /// one neither clears nor changes the other.
            /// </summary>
            private string errorMessage;

            public string ErrorMessage
            {
                get => errorMessage;
                set
                {
                    if (string.Equals(errorMessage, value)) return;
                    errorMessage = value;
                    OnPropertyChanged("ErrorMessage");
                }
            }

            private string errorCode;

            public string ErrorCode
            {
                get => errorCode;
                set
                {
                    if (string.Equals(errorCode, value)) return;
                    errorCode = value;
                    OnPropertyChanged("ErrorCode");
                }
            }

        }
        /// <summary>
        /// B2BUr repeats the ImportGoods pattern with its own event and raiser, since the two
        /// classes share no base type; a change to the notification logic has to be made in each
        /// class.
        /// </summary>
        [Table("FormGstr2B2BUR")]
        public class B2BUr : INotifyPropertyChanged
        {
            public event PropertyChangedEventHandler PropertyChanged = delegate { };
            public virtual void OnPropertyChanged(string propertyName)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }

            private int id;

            [Key]
            public int Id
            {
                get => id;
                set
                {
                    if (id == value) return;
                    id = value;
                    OnPropertyChanged("Id");
                }
            }

            private int gstr2Id;

            public int Gstr2Id
            {
                get => gstr2Id;
                set
                {
                    if (gstr2Id == value) return;
                    gstr2Id = value;
                    OnPropertyChanged("Gstr2Id");
                }
            }

            private string uploadFlag;

            public string ctlUploadFlag
            {
                get => uploadFlag;
                set
                {
                    if (string.Equals(uploadFlag, value)) return;
                    uploadFlag = value;
                    OnPropertyChanged("ctlUploadFlag");
                }
            }

            private string actionFlag;

            public string ActionFlag
            {
                get => actionFlag;
                set
                {
                    if (string.Equals(actionFlag, value)) return;
                    actionFlag = value;
                    OnPropertyChanged("ActionFlag");
                }
            }

            private string checkSum;

            public string CheckSum
            {
                get => checkSum;
                set
                {
                    if (string.Equals(checkSum, value)) return;
                    checkSum = value;
                    OnPropertyChanged("CheckSum");
                }
            }

            /// <summary>
            /// Invoice numbers compare ordinally, so "INV1" and "inv1" count as distinct and each
            /// switch between them notifies.
            /// </summary>
            private string invoiceNum;

            public string InvoiceNum
            {
                get => invoiceNum;
                set
                {
                    if (string.Equals(invoiceNum, value)) return;
                    invoiceNum = value;
                    OnPropertyChanged("InvoiceNum");
                }
            }

            private DateTime? invoiceDate;

            public DateTime? InvoiceDate
            {
                get => invoiceDate;
                set
                {
                    if (Nullable.Equals(invoiceDate, value)) return;
                    invoiceDate = value;
                    OnPropertyChanged("InvoiceDate");
                }
            }

            /// <summary>
            /// Unlike the other amounts in B2BUr, InvoiceValue carries no DefaultValue attribute,
            /// so tools reading that metadata see no default; the field starts null either way.
            /// </summary>
            private double? invoiceValue;

            public double? InvoiceValue
            {
                get => invoiceValue;
                set
                {
                    if (Nullable.Equals(invoiceValue, value)) return;
                    invoiceValue = value;
                    OnPropertyChanged("InvoiceValue");
                }
            }

            private string pOS;

            public string POS
            {
                get => pOS;
                set
                {
                    if (string.Equals(pOS, value)) return;
                    pOS = value;
                    OnPropertyChanged("POS");
                }
            }

            private string supplyType;

            public string SupplyType
            {
                get => supplyType;
                set
                {
                    if (string.Equals(supplyType, value)) return;
                    supplyType = value;
                    OnPropertyChanged("SupplyType");
                }
            }

            private int lineNo;

            [DefaultValue(0)]
            public int LineNo
            {
                get => lineNo;
                set
                {
                    if (lineNo == value) return;
                    lineNo = value;
                    OnPropertyChanged("LineNo");
                }
            }

            private double? taxableValue;

            [DefaultValue(0)]
            public double? TaxableValue
            {
                get => taxableValue;
                set
                {
                    if (Nullable.Equals(taxableValue, value)) return;
                    taxableValue = value;
                    OnPropertyChanged("TaxableValue");
                }
            }

            private double? rate;

            [DefaultValue(0)]
            public double? Rate
            {
                get => rate;
                set
                {
                    if (Nullable.Equals(rate, value)) return;
                    rate = value;
                    OnPropertyChanged("Rate");
                }
            }

            private double? iGSTAmt;

            [DefaultValue(0)]
            public double? IGSTAmt
            {
                get => iGSTAmt;
                set
                {
                    if (Nullable.Equals(iGSTAmt, value)) return;
                    iGSTAmt = value;
                    OnPropertyChanged("IGSTAmt");
                }
            }

            /// <summary>
            /// CGSTAmt and SGSTAmt are stored independently of IGSTAmt, and nothing in the class
            /// stops all three from holding values at once.
            /// </summary>
            private double? cGSTAmt;

            [DefaultValue(0)]
            public double? CGSTAmt
            {
                get => cGSTAmt;
                set
                {
                    if (Nullable.Equals(cGSTAmt, value)) return;
                    cGSTAmt = value;
                    OnPropertyChanged("CGSTAmt");
                }
            }

            private double? sGSTAmt;

            [DefaultValue(0)]
            public double? SGSTAmt
            {
                get => sGSTAmt;
                set
                {
                    if (Nullable.Equals(sGSTAmt, value)) return;
                    sGSTAmt = value;
                    OnPropertyChanged("SGSTAmt");
                }
            }

            private double? invCessAmt;

            [DefaultValue(0)]
            public double? InvCessAmt
            {
                get => invCessAmt;
                set
                {
                    if (Nullable.Equals(invCessAmt, value)) return;
                    invCessAmt = value;
                    OnPropertyChanged("InvCessAmt");
                }
            }

            private string iTCEligibilityType;

            public string ITCEligibilityType
            {
                get => iTCEligibilityType;
                set
                {
                    if (string.Equals(iTCEligibilityType, value)) return;
                    iTCEligibilityType = value;
                    OnPropertyChanged("ITCEligibilityType");
                }
            }

            private double? totalITCAvailableIGST;

            [DefaultValue(0)]
            public double? TotalITCAvailableIGST
            {
                get => totalITCAvailableIGST;
                set
                {
                    if (Nullable.Equals(totalITCAvailableIGST, value)) return;
                    totalITCAvailableIGST = value;
                    OnPropertyChanged("TotalITCAvailableIGST");
                }
            }

            /// <summary>
            /// Each credit total has its own field and notification, so updating the IGST, CGST,
            /// SGST and cess totals together raises up to four separate events, one per value that
            /// actually changed.
            /// </summary>
            private double? totalITCAvailableCGST;

            [DefaultValue(0)]
            public double? TotalITCAvailableCGST
            {
                get => totalITCAvailableCGST;
                set
                {
                    if (Nullable.Equals(totalITCAvailableCGST, value)) return;
                    totalITCAvailableCGST = value;
                    OnPropertyChanged("TotalITCAvailableCGST");
                }
            }

            private double? totalITCAvailableSGST;

            [DefaultValue(0)]
            public double? TotalITCAvailableSGST
            {
                get => totalITCAvailableSGST;
                set
                {
                    if (Nullable.Equals(totalITCAvailableSGST, value)) return;
                    totalITCAvailableSGST = value;
                    OnPropertyChanged("TotalITCAvailableSGST");
                }
            }

            private double? totalITCAvailableCess;

            [DefaultValue(0)]
            public double? TotalITCAvailableCess
            {
                get => totalITCAvailableCess;
                set
                {
                    if (Nullable.Equals(totalITCAvailableCess, value)) return;
                    totalITCAvailableCess = value;
                    OnPropertyChanged("TotalITCAvailableCess");
                }
            }

            private double? totalAmount;

            [DefaultValue(0)]
            public double? TotalAmount
            {
                get => totalAmount;
                set
                {
                    if (Nullable.Equals(totalAmount, value)) return;
                    totalAmount = value;
                    OnPropertyChanged("TotalAmount");
                }
            }

            private string errorMessage;

            public string ErrorMessage
            {
                get => errorMessage;
                set
                {
                    if (string.Equals(errorMessage, value)) return;
                    errorMessage = value;
                    OnPropertyChanged("ErrorMessage");
                }
            }

            private string errorCode;

            public string ErrorCode
            {
                get => errorCode;
                set
                {
                    if (string.Equals(errorCode, value)) return;
                    errorCode = value;
                    OnPropertyChanged("ErrorCode");
                }
            }


        }
        public partial class B2BAInv : INotifyPropertyChanged
        {
            /// <summary>
            /// Initializing B2BAInv's event with an empty delegate lets calls to OnPropertyChanged
            /// go ahead without a null check when no handler is attached.
            /// </summary>
            public event PropertyChangedEventHandler PropertyChanged = delegate { };
            public virtual void OnPropertyChanged(string propertyName)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        [Table("FormGstr2Impg")]
        public partial class ImpgDetail : INotifyPropertyChanged
        {
            /// <summary>
            /// ImpgDetail maps to its own table and uses the same guard-then-notify setters as the
            /// classes above, with Id as the key starting at 0.
            /// </summary>
            private int id;

            [Key]
            public int Id
            {
                get => id;
                set
                {
                    if (id == value) return;
                    id = value;
                    OnPropertyChanged("Id");
                }
            }
            private int gstr2Id;

            public int Gstr2Id
            {
                get => gstr2Id;
                set
                {
                    if (gstr2Id == value) return;
                    gstr2Id = value;
                    OnPropertyChanged("Gstr2Id");
                }
            }
            private string actionFlag;

            public string ActionFlag
            {
                get => actionFlag;
                set
                {
                    if (string.Equals(actionFlag, value)) return;
                    actionFlag = value;
                    OnPropertyChanged("ActionFlag");
                }
            }
            /// <summary>
            /// CheckSum is stored text only; no code in this type computes or verifies it, so
            /// changing other fields leaves it as it was.
            /// </summary>
            private string checkSum;

            public string CheckSum
            {
                get => checkSum;
                set
                {
                    if (string.Equals(checkSum, value)) return;
                    checkSum = value;
                    OnPropertyChanged("CheckSum");
                }
            }
        }
    }
}
