/*
 * Holds one challan record: client and registration identifiers, dates, amounts broken down by tax
 * head and by kind of charge, payment-mode flags, bank details and two stored files. Every public
 * property wraps a private field, and its setter writes the field and raises PropertyChanged only
 * when the incoming value differs from the stored one, so bound views or change trackers see one
 * notification per real change. Equality differs by type: ints and bytes use !=, strings use
 * ordinal comparison, nullable doubles use Nullable.Equals, and byte arrays use reference
 * equality. No property is computed from another, so totals change only when assigned.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace EvviTo.Core
{
    /// <summary>
    /// The Table attribute binds instances to the ChallanPMT06 table, whatever the class is named.
    /// </summary>
    [Table("ChallanPMT06")]
    public class ChallanPMT06Model : INotifyPropertyChanged
    {
        /// <summary>
        /// Backing fields keep their type defaults after the empty constructor: 0 for ints and
        /// bytes, null for strings, nullable doubles and byte arrays.
        /// </summary>
        private int _Id;
        private int _ClientId;
        private string _GSTIN;
        private string _FY;
        private string _CPIN;
        /// <summary>
        /// Both dates are plain strings with no parsing or format check, and ordinal comparison
        /// treats "01/04" and "1/04" as different values.
        /// </summary>
        private string _ChallanDate;
        private string _ExpiryDate;
        /// <summary>
        /// Amounts are nullable, so "not supplied" (null) stays distinct from an explicit 0 both in
        /// memory and in change detection.
        /// </summary>
        private double? _CgstTax;
        private double? _CgstInterest;
        private double? _CgstPenalty;
        private double? _CgstFee;
        private double? _CgstOthers;
        /// <summary>
        /// CgstTotal is stored as given; nothing here adds the Cgst tax, interest, penalty, fee and
        /// others fields into it, so a caller changing a component must set the total as well.
        /// </summary>
        private double? _CgstTotal;
        private double? _IgstTax;
        private double? _IgstInterest;
        private double? _IgstPenalty;
        private double? _IgstFee;
        private double? _IgstOthers;
        private double? _IgstTotal;
        private double? _CessTax;
        private double? _CessInterest;
        private double? _CessPenalty;
        private double? _CessFee;
        private double? _CessOthers;
        private double? _CessTotal;
        /// <summary>
        /// The GovtSubTotal fields are separate stored values as well, not sums kept in step with
        /// the head-wise fields.
        /// </summary>
        private double? _GovtSubTotalTax;
        private double? _GovtSubTotalInterest;
        private double? _GovtSubTotalPenalty;
        private double? _GovtSubTotalFee;
        private double? _GovtSubTotalOthers;
        private double? _GovtSubTotalTotal;
        private double? _SgstTax;
        private double? _SgstInterest;
        private double? _SgstPenalty;
        private double? _SgstFee;
        private double? _SgstOthers;
        private double? _SgstTotal;
        /// <summary>
        /// ChallanTotalAmt is likewise only stored, never derived from the other amounts in this
        /// class.
        /// </summary>
        private double? _ChallanTotalAmt;
        /// <summary>
        /// Payment-mode flags are bytes, so any value from 0 to 255 is accepted, and nothing here
        /// stops several flags from being set at once.
        /// </summary>
        private byte _EpaymentFlag;
        private byte _OTCFlag;
        private byte _NeftFlag;
        private byte _CashFlag;
        private byte _ChequeFlag;
        private byte _DDFlag;
        private string _BankName;
        private string _BankRefNo;
        private string _CIN;
        private string _PaymentDate;
        private string _BankAckNo;
        /// <summary>
        /// The file contents are held as array references; the class neither copies them nor checks
        /// their length.
        /// </summary>
        private byte[] _ChallanFile;
        private byte[] _AckFile;

        /// <summary>
        /// Key marks Id as the primary key of the mapped table.
        /// </summary>
        [Key]
        public int Id
        {
            get { return this._Id; }
            set
            {
                // Assigning the same Id again raises no event; only a differing value stores and
                // notifies.
                if (this._Id != value)
                {
                    this._Id = value;
                    // Property names are passed as literal strings, so renaming a property without
                    // updating its string leaves listeners watching a name that never fires.
                    this.OnPropertyChanged("Id");
                }
            }
        }

        public int ClientId
        {
            get { return this._ClientId; }
            set
            {
                if (this._ClientId != value)
                {
                    this._ClientId = value;
                    this.OnPropertyChanged("ClientId");
                }
            }
        }

        public string GSTIN
        {
            get { return this._GSTIN; }
            set
            {
                // Ordinal comparison is case-sensitive and culture-free: "ab" to "AB" raises an
                // event, null to null does not, and null to "" does, because null and an empty
                // string are unequal here.
                if (!String.Equals(this._GSTIN, value, StringComparison.Ordinal))
                {
                    // The field is written before the event is raised, so a handler that reads
                    // GSTIN already sees the new value.
                    this._GSTIN = value;
                    this.OnPropertyChanged("GSTIN");
                }
            }
        }

        public string FY
        {
            get { return this._FY; }
            set
            {
                if (!String.Equals(this._FY, value, StringComparison.Ordinal))
                {
                    this._FY = value;
                    this.OnPropertyChanged("FY");
                }
            }
        }

        public string CPIN
        {
            get { return this._CPIN; }
            set
            {
                if (!String.Equals(this._CPIN, value, StringComparison.Ordinal))
                {
                    this._CPIN = value;
                    this.OnPropertyChanged("CPIN");
                }
            }
        }

        public string ChallanDate
        {
            get { return this._ChallanDate; }
            set
            {
                if (!String.Equals(this._ChallanDate, value, StringComparison.Ordinal))
                {
                    this._ChallanDate = value;
                    this.OnPropertyChanged("ChallanDate");
                }
            }
        }

        public string ExpiryDate
        {
            get { return this._ExpiryDate; }
            set
            {
                if (!String.Equals(this._ExpiryDate, value, StringComparison.Ordinal))
                {
                    this._ExpiryDate = value;
                    this.OnPropertyChanged("ExpiryDate");
                }
            }
        }

        public double? CgstTax
        {
            get { return this._CgstTax; }
            set
            {
                // Nullable.Equals counts two nulls as equal and null against a value as unequal,
                // so going from null to 0 raises CgstTax while 0 to 0 does not.
                if (!Nullable.Equals(this._CgstTax, value))
                {
                    this._CgstTax = value;
                    this.OnPropertyChanged("CgstTax");
                }
            }
        }


        public double? CgstInterest
        {
            get { return this._CgstInterest; }
            set
            {
                if (!Nullable.Equals(this._CgstInterest, value))
                {
                    this._CgstInterest = value;
                    this.OnPropertyChanged("CgstInterest");
                }
            }
        }


        public double? CgstPenalty
        {
            get { return this._CgstPenalty; }
            set
            {
                if (!Nullable.Equals(this._CgstPenalty, value))
                {
                    this._CgstPenalty = value;
                    this.OnPropertyChanged("CgstPenalty");
                }
            }
        }


        public double? CgstFee
        {
            get { return this._CgstFee; }
            set
            {
                if (!Nullable.Equals(this._CgstFee, value))
                {
                    this._CgstFee = value;
                    this.OnPropertyChanged("CgstFee");
                }
            }
        }


        public double? CgstOthers
        {
            get { return this._CgstOthers; }
            set
            {
                if (!Nullable.Equals(this._CgstOthers, value))
                {
                    this._CgstOthers = value;
                    this.OnPropertyChanged("CgstOthers");
                }
            }
        }


        /// <summary>
        /// Example: after setting CgstTax to 100 and CgstInterest to 5, CgstTotal keeps its old
        /// value (null on a new instance) until it is assigned, for instance to 105.
        /// </summary>
        public double? CgstTotal
        {
            get { return this._CgstTotal; }
            set
            {
                if (!Nullable.Equals(this._CgstTotal, value))
                {
                    this._CgstTotal = value;
                    this.OnPropertyChanged("CgstTotal");
                }
            }
        }


        public double? IgstTax
        {
            get { return this._IgstTax; }
            set
            {
                if (!Nullable.Equals(this._IgstTax, value))
                {
                    this._IgstTax = value;
                    this.OnPropertyChanged("IgstTax");
                }
            }
        }


        public double? IgstInterest
        {
            get { return this._IgstInterest; }
            set
            {
                if (!Nullable.Equals(this._IgstInterest, value))
                {
                    this._IgstInterest = value;
                    this.OnPropertyChanged("IgstInterest");
                }
            }
        }

        public double? IgstPenalty
        {
            get { return this._IgstPenalty; }
            set
            {
                if (!Nullable.Equals(this._IgstPenalty, value))
                {
                    this._IgstPenalty = value;
                    this.OnPropertyChanged("IgstPenalty");
                }
            }
        }


        public double? IgstFee
        {
            get { return this._IgstFee; }
            set
            {
                if (!Nullable.Equals(this._IgstFee, value))
                {
                    this._IgstFee = value;
                    this.OnPropertyChanged("IgstFee");
                }
            }
        }

        public double? IgstOthers
        {
            get { return this._IgstOthers; }
            set
            {
                if (!Nullable.Equals(this._IgstOthers, value))
                {
                    this._IgstOthers = value;
                    this.OnPropertyChanged("IgstOthers");
                }
            }
        }


        public double? IgstTotal
        {
            get { return this._IgstTotal; }
            set
            {
                if (!Nullable.Equals(this._IgstTotal, value))
                {
                    this._IgstTotal = value;
                    this.OnPropertyChanged("IgstTotal");
                }
            }
        }


        public double? CessTax
        {
            get { return this._CessTax; }
            set
            {
                if (!Nullable.Equals(this._CessTax, value))
                {
                    this._CessTax = value;
                    this.OnPropertyChanged("CessTax");
                }
            }
        }


        public double? CessInterest
        {
            get { return this._CessInterest; }
            set
            {
                if (!Nullable.Equals(this._CessInterest, value))
                {
                    this._CessInterest = value;
                    this.OnPropertyChanged("CessInterest");
                }
            }
        }


        public double? CessPenalty
        {
            get { return this._CessPenalty; }
            set
            {
                if (!Nullable.Equals(this._CessPenalty, value))
                {
                    this._CessPenalty = value;
                    this.OnPropertyChanged("CessPenalty");
                }
            }
        }


        public double? CessFee
        {
            get { return this._CessFee; }
            set
            {
                if (!Nullable.Equals(this._CessFee, value))
                {
                    this._CessFee = value;
                    this.OnPropertyChanged("CessFee");
                }
            }
        }


        public double? CessOthers
        {
            get { return this._CessOthers; }
            set
            {
                if (!Nullable.Equals(this._CessOthers, value))
                {
                    this._CessOthers = value;
                    this.OnPropertyChanged("CessOthers");
                }
            }
        }

        public double? CessTotal
        {
            get { return this._CessTotal; }
            set
            {
                if (!Nullable.Equals(this._CessTotal, value))
                {
                    this._CessTotal = value;
                    this.OnPropertyChanged("CessTotal");
                }
            }
        }

        /// <summary>
        /// A change to any Cgst, Igst or Cess amount does not update this subtotal; it changes only
        /// when this setter runs with a different value.
        /// </summary>
        public double? GovtSubTotalTax
        {
            get { return this._GovtSubTotalTax; }
            set
            {
                if (!Nullable.Equals(this._GovtSubTotalTax, value))
                {
                    this._GovtSubTotalTax = value;
                    this.OnPropertyChanged("GovtSubTotalTax");
                }
            }
        }


        public double? GovtSubTotalInterest
        {
            get { return this._GovtSubTotalInterest; }
            set
            {
                if (!Nullable.Equals(this._GovtSubTotalInterest, value))
                {
                    this._GovtSubTotalInterest = value;
                    this.OnPropertyChanged("GovtSubTotalInterest");
                }
            }
        }

        public double? GovtSubTotalPenalty
        {
            get { return this._GovtSubTotalPenalty; }
            set
            {
                if (!Nullable.Equals(this._GovtSubTotalPenalty, value))
                {
                    this._GovtSubTotalPenalty = value;
                    this.OnPropertyChanged("GovtSubTotalPenalty");
                }
            }
        }

        public double? GovtSubTotalFee
        {
            get { return this._GovtSubTotalFee; }
            set
            {
                if (!Nullable.Equals(this._GovtSubTotalFee, value))
                {
                    this._GovtSubTotalFee = value;
                    this.OnPropertyChanged("GovtSubTotalFee");
                }
            }
        }

        public double? GovtSubTotalOthers
        {
            get { return this._GovtSubTotalOthers; }
            set
            {
                if (!Nullable.Equals(this._GovtSubTotalOthers, value))
                {
                    this._GovtSubTotalOthers = value;
                    this.OnPropertyChanged("GovtSubTotalOthers");
                }
            }
        }

        public double? GovtSubTotalTotal
        {
            get { return this._GovtSubTotalTotal; }
            set
            {
                if (!Nullable.Equals(this._GovtSubTotalTotal, value))
                {
                    this._GovtSubTotalTotal = value;
                    this.OnPropertyChanged("GovtSubTotalTotal");
                }
            }
        }

        public double? SgstTax
        {
            get { return this._SgstTax; }
            set
            {
                if (!Nullable.Equals(this._SgstTax, value))
                {
                    this._SgstTax = value;
                    this.OnPropertyChanged("SgstTax");
                }
            }
        }

        public double? SgstInterest
        {
            get { return this._SgstInterest; }
            set
            {
                if (!Nullable.Equals(this._SgstInterest, value))
                {
                    this._SgstInterest = value;
                    this.OnPropertyChanged("SgstInterest");
                }
            }
        }

        public double? SgstPenalty
        {
            get { return this._SgstPenalty; }
            set
            {
                if (!Nullable.Equals(this._SgstPenalty, value))
                {
                    this._SgstPenalty = value;
                    this.OnPropertyChanged("SgstPenalty");
                }
            }
        }

        public double? SgstFee
        {
            get { return this._SgstFee; }
            set
            {
                if (!Nullable.Equals(this._SgstFee, value))
                {
                    this._SgstFee = value;
                    this.OnPropertyChanged("SgstFee");
                }
            }
        }

        public double? SgstOthers
        {
            get { return this._SgstOthers; }
            set
            {
                if (!Nullable.Equals(this._SgstOthers, value))
                {
                    this._SgstOthers = value;
                    this.OnPropertyChanged("SgstOthers");
                }
            }
        }

        public double? SgstTotal
        {
            get { return this._SgstTotal; }
            set
            {
                if (!Nullable.Equals(this._SgstTotal, value))
                {
                    this._SgstTotal = value;
                    this.OnPropertyChanged("SgstTotal");
                }
            }
        }

        /// <summary>
        /// Setting ChallanTotalAmt raises only its own notification; listeners on other amounts are
        /// not told.
        /// </summary>
        public double? ChallanTotalAmt
        {
            get { return this._ChallanTotalAmt; }
            set
            {
                if (!Nullable.Equals(this._ChallanTotalAmt, value))
                {
                    this._ChallanTotalAmt = value;
                    this.OnPropertyChanged("ChallanTotalAmt");
                }
            }
        }

        /// <summary>
        /// Byte comparison with != means rewriting the same flag value is silent, while any
        /// different byte, including a non-zero value other than 1, notifies.
        /// </summary>
        public byte EpaymentFlag
        {
            get { return this._EpaymentFlag; }
            set
            {
                if (this._EpaymentFlag != value)
                {
                    this._EpaymentFlag = value;
                    this.OnPropertyChanged("EpaymentFlag");
                }
            }
        }

        public byte OTCFlag
        {
            get { return this._OTCFlag; }
            set
            {
                if (this._OTCFlag != value)
                {
                    this._OTCFlag = value;
                    this.OnPropertyChanged("OTCFlag");
                }
            }
        }

        public byte NeftFlag
        {
            get { return this._NeftFlag; }
            set
            {
                if (this._NeftFlag != value)
                {
                    this._NeftFlag = value;
                    this.OnPropertyChanged("NeftFlag");
                }
            }
        }

        public byte CashFlag
        {
            get { return this._CashFlag; }
            set
            {
                if (this._CashFlag != value)
                {
                    this._CashFlag = value;
                    this.OnPropertyChanged("CashFlag");
                }
            }
        }

        public byte ChequeFlag
        {
            get { return this._ChequeFlag; }
            set
            {
                if (this._ChequeFlag != value)
                {
                    this._ChequeFlag = value;
                    this.OnPropertyChanged("ChequeFlag");
                }
            }
        }


        public byte DDFlag
        {
            get { return this._DDFlag; }
            set
            {
                if (this._DDFlag != value)
                {
                    this._DDFlag = value;
                    this.OnPropertyChanged("DDFlag");
                }
            }
        }

        /// <summary>
        /// The bank name, reference numbers and payment date are free strings compared ordinally,
        /// with the same null and case rules as GSTIN.
        /// </summary>
        public string BankName
        {
            get { return this._BankName; }
            set
            {
                if (!String.Equals(this._BankName, value, StringComparison.Ordinal))
                {
                    this._BankName = value;
                    this.OnPropertyChanged("BankName");
                }
            }
        }

        public string BankRefNo
        {
            get { return this._BankRefNo; }
            set
            {
                if (!String.Equals(this._BankRefNo, value, StringComparison.Ordinal))
                {
                    this._BankRefNo = value;
                    this.OnPropertyChanged("BankRefNo");
                }
            }
        }
        public string CIN
        {
            get { return this._CIN; }
            set
            {
                if (!String.Equals(this._CIN, value, StringComparison.Ordinal))
                {
                    this._CIN = value;
                    this.OnPropertyChanged("CIN");
                }
            }
        }

        public string PaymentDate
        {
            get { return this._PaymentDate; }
            set
            {
                if (!String.Equals(this._PaymentDate, value, StringComparison.Ordinal))
                {
                    this._PaymentDate = value;
                    this.OnPropertyChanged("PaymentDate");
                }
            }
        }

        public string BankAckNo
        {
            get { return this._BankAckNo; }
            set
            {
                if (!String.Equals(this._BankAckNo, value, StringComparison.Ordinal))
                {
                    this._BankAckNo = value;
                    this.OnPropertyChanged("BankAckNo");
                }
            }
        }

        public byte[] ChallanFile
        {
            get { return this._ChallanFile; }
            set
            {
                // object.Equals on arrays compares references: assigning a new array with
                // identical bytes still raises ChallanFile, while changing bytes inside the stored
                // array raises nothing because the setter never runs.
                if (!Equals(this._ChallanFile, value))
                {
                    this._ChallanFile = value;
                    this.OnPropertyChanged("ChallanFile");
                }
            }
        }

        public byte[] AckFile
        {
            get { return this._AckFile; }
            set
            {
                // AckFile follows the same reference rule, so callers who edit the array in place
                // must raise OnPropertyChanged("AckFile") themselves if listeners need to know.
                if (!Equals(this._AckFile, value))
                {
                    this._AckFile = value;
                    this.OnPropertyChanged("AckFile");
                }
            }
        }

        /// <summary>
        /// The parameterless constructor sets nothing, so a new instance has every property at its
        /// type default and has raised no events.
        /// </summary>
        public ChallanPMT06Model()
        {
        }


        /// <summary>
        /// The field-targeted NonSerialized attribute keeps the compiler-generated delegate field
        /// out of serialized state, so subscribed handlers are not carried with a serialized copy.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Public and virtual, so outside code can raise a notification for an in-place change, and
        /// a subclass can override to add behaviour; an override that skips the base call stops
        /// every setter's event.
        /// </summary>
        public virtual void OnPropertyChanged(string propertyName)
        {
            // Copying the delegate to a local first means a handler removed between the null check
            // and the call cannot turn the call into a null dereference.
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                // The sender is this instance and the event args carry only the property name,
                // never the old or new value, so a handler must read the property to learn what
                // changed.
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
