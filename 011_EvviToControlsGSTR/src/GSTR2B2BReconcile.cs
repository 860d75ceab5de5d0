/*
 * Holds one reconciliation row for data binding: invoice date, value, place of supply, reverse
 * charge, rate, taxable value, tax and cess amounts, an eligibility type and four available-credit
 * totals, each paired with a Byte mismatch flag. Every public property stores into a private field
 * and raises PropertyChanged with its own name, but only when the new value differs from the
 * stored one. The class does not compare values or compute anything itself: flags and totals
 * change only when a caller sets them. A binding layer subscribes to PropertyChanged and re-reads
 * the named property after each setter call.
 */
using System.Linq.Expressions;
using System;
using System.ComponentModel;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Each public property is backed by a private field with the same name plus a "1" suffix. All
    /// setters follow one pattern: compare, assign, then notify.
    /// </summary>
    public class GSTR2B2BReconcile : INotifyPropertyChanged
    {
        /// <summary>
        /// Starts at 0, so setting Id to 0 on a new object raises no event.
        /// </summary>
        int Id1;
        public Int32 Id
        {
            get { return Id1; }
            set
            {
                // Skipping equal values means that re-setting the current value sends no
                // notification. This also ends loops where a handler writes the same value back.
                if (Id1 != value)
                {
                    Id1 = value;
                    // The literal must match the property name exactly, because listeners look
                    // properties up by this string. After a rename without updating it, bound
                    // views stop refreshing and no error is raised.
                    OnPropertyChanged("Id");
                }
            }
        }

        string CheckSum1;
        public String CheckSum
        {
            get { return CheckSum1; }
            set
            {
                // String != compares contents by ordinal value, not by reference. Setting "A" over
                // "A" raises nothing, while null to "" counts as a change and raises the event.
                if (CheckSum1 != value)
                {
                    CheckSum1 = value;
                    OnPropertyChanged("CheckSum");
                }
            }
        }

        string ActionFlag1;
        public String ActionFlag
        {
            get { return ActionFlag1; }
            set
            {
                if (ActionFlag1 != value)
                {
                    ActionFlag1 = value;
                    OnPropertyChanged("ActionFlag");
                }
            }
        }

        /// <summary>
        /// Starts null. A row with no date reads null, not DateTime.MinValue.
        /// </summary>
        DateTime? InvoiceDate1;
        public DateTime? InvoiceDate
        {
            get { return InvoiceDate1; }
            set
            {
                // The lifted != treats null to null as equal and null to any date as a change. Two
                // dates with the same ticks but a different DateTimeKind compare equal, so that
                // change is stored nowhere and no event is raised.
                if (InvoiceDate1 != value)
                {
                    InvoiceDate1 = value;
                    OnPropertyChanged("InvoiceDate");
                }
            }
        }

        /// <summary>
        /// Mismatch flags default to 0 and hold whatever byte a caller assigns. Nothing here ties a
        /// flag to its paired value, so setting InvoiceDate leaves InvoiceDateMismatchFlag
        /// unchanged.
        /// </summary>
        Byte InvoiceDateMismatchFlag1;
        public Byte InvoiceDateMismatchFlag
        {
            get { return InvoiceDateMismatchFlag1; }
            set
            {
                if (InvoiceDateMismatchFlag1 != value)
                {
                    InvoiceDateMismatchFlag1 = value;
                    OnPropertyChanged("InvoiceDateMismatchFlag");
                }
            }
        }

        Double? InvoiceValue1;
        /// <summary>
        /// DefaultValueAttribute is metadata for designers and serializers that read it; it does
        /// not initialise the field. InvoiceValue therefore reads null until assigned, not 0.
        /// </summary>
        [DefaultValue(0)]
        public Double? InvoiceValue
        {
            get { return InvoiceValue1; }
            set
            {
                // Nullable.Equals counts two nulls as equal and null versus 0 as different, so the
                // first assignment of 0 raises the event. With both values present it uses
                // Double.Equals: NaN over NaN raises nothing (a plain != would differ), and -0.0
                // over 0.0 also raises nothing.
                if (!Nullable.Equals(InvoiceValue1, value))
                {
                    InvoiceValue1 = value;
                    OnPropertyChanged("InvoiceValue");
                }
            }
        }

        Byte InvoiceValueMismatchFlag1;
        public Byte InvoiceValueMismatchFlag
        {
            get { return InvoiceValueMismatchFlag1; }
            set
            {
                if (InvoiceValueMismatchFlag1 != value)
                {
                    InvoiceValueMismatchFlag1 = value;
                    OnPropertyChanged("InvoiceValueMismatchFlag");
                }
            }
        }

        /// <summary>
        /// String comparison here works as for CheckSum: contents, case-sensitive, with null
        /// distinct from empty.
        /// </summary>
        String POS1;
        public String POS
        {
            get { return POS1; }
            set
            {
                if (POS1 != value)
                {
                    POS1 = value;
                    OnPropertyChanged("POS");
                }
            }
        }

        /// <summary>
        /// Like every flag, this byte changes only through its setter. Clearing it means explicitly
        /// assigning 0.
        /// </summary>
        Byte POSMismatchFlag1;
        public Byte POSMismatchFlag
        {
            get { return POSMismatchFlag1; }
            set
            {
                if (POSMismatchFlag1 != value)
                {
                    POSMismatchFlag1 = value;
                    OnPropertyChanged("POSMismatchFlag");
                }
            }
        }

        String ReverseCharge1;
        public String ReverseCharge
        {
            get { return ReverseCharge1; }
            set
            {
                if (ReverseCharge1 != value)
                {
                    ReverseCharge1 = value;
                    OnPropertyChanged("ReverseCharge");
                }
            }
        }

        Byte ReverseChargeMismatchFlag1;
        public Byte ReverseChargeMismatchFlag
        {
            get { return ReverseChargeMismatchFlag1; }
            set
            {
                if (ReverseChargeMismatchFlag1 != value)
                {
                    ReverseChargeMismatchFlag1 = value;
                    OnPropertyChanged("ReverseChargeMismatchFlag");
                }
            }
        }

        Double? Rate1;
        /// <summary>
        /// As with InvoiceValue, the attribute leaves Rate null on a new object. Code reading it
        /// must handle null, not assume 0.
        /// </summary>
        [DefaultValue(0)]
        public Double? Rate
        {
            get { return Rate1; }
            set
            {
                if (!Nullable.Equals(Rate1, value))
                {
                    Rate1 = value;
                    OnPropertyChanged("Rate");
                }
            }
        }

        Byte RateMismatchFlag1;
        public Byte RateMismatchFlag
        {
            get { return RateMismatchFlag1; }
            set
            {
                if (RateMismatchFlag1 != value)
                {
                    RateMismatchFlag1 = value;
                    OnPropertyChanged("RateMismatchFlag");
                }
            }
        }

        /// <summary>
        /// Taxable value and the tax amounts below are stored independently. Changing TaxableValue
        /// or Rate does not update IGSTAmt, CGSTAmt or SGSTAmt.
        /// </summary>
        Double? TaxableValue1;
        [DefaultValue(0)]
        public Double? TaxableValue
        {
            get { return TaxableValue1; }
            set
            {
                if (!Nullable.Equals(TaxableValue1, value))
                {
                    TaxableValue1 = value;
                    OnPropertyChanged("TaxableValue");
                }
            }
        }

        Byte TaxableValueMismatchFlag1;
        public Byte TaxableValueMismatchFlag
        {
            get { return TaxableValueMismatchFlag1; }
            set
            {
                if (TaxableValueMismatchFlag1 != value)
                {
                    TaxableValueMismatchFlag1 = value;
                    OnPropertyChanged("TaxableValueMismatchFlag");
                }
            }
        }

        /// <summary>
        /// A null amount and a 0 amount are distinct states here: moving between them raises
        /// PropertyChanged.
        /// </summary>
        Double? IGSTAmt1;
        [DefaultValue(0)]
        public Double? IGSTAmt
        {
            get { return IGSTAmt1; }
            set
            {
                if (!Nullable.Equals(IGSTAmt1, value))
                {
                    IGSTAmt1 = value;
                    OnPropertyChanged("IGSTAmt");
                }
            }
        }

        Byte IGSTAmtMismatchFlag1;
        public Byte IGSTAmtMismatchFlag
        {
            get { return IGSTAmtMismatchFlag1; }
            set
            {
                if (IGSTAmtMismatchFlag1 != value)
                {
                    IGSTAmtMismatchFlag1 = value;
                    OnPropertyChanged("IGSTAmtMismatchFlag");
                }
            }
        }

        Double? CGSTAmt1;
        [DefaultValue(0)]
        public Double? CGSTAmt
        {
            get { return CGSTAmt1; }
            set
            {
                if (!Nullable.Equals(CGSTAmt1, value))
                {
                    CGSTAmt1 = value;
                    OnPropertyChanged("CGSTAmt");
                }
            }
        }

        Byte CGSTAmtMismatchFlag1;
        public Byte CGSTAmtMismatchFlag
        {
            get { return CGSTAmtMismatchFlag1; }
            set
            {
                if (CGSTAmtMismatchFlag1 != value)
                {
                    CGSTAmtMismatchFlag1 = value;
                    OnPropertyChanged("CGSTAmtMismatchFlag");
                }
            }
        }

        Double? SGSTAmt1;
        [DefaultValue(0)]
        public Double? SGSTAmt
        {
            get { return SGSTAmt1; }
            set
            {
                if (!Nullable.Equals(SGSTAmt1, value))
                {
                    SGSTAmt1 = value;
                    OnPropertyChanged("SGSTAmt");
                }
            }
        }

        Byte SGSTAmtMismatchFlag1;
        public Byte SGSTAmtMismatchFlag
        {
            get { return SGSTAmtMismatchFlag1; }
            set
            {
                if (SGSTAmtMismatchFlag1 != value)
                {
                    SGSTAmtMismatchFlag1 = value;
                    OnPropertyChanged("SGSTAmtMismatchFlag");
                }
            }
        }

        /// <summary>
        /// Cess is compared with Nullable.Equals like the other amounts, so writing an identical
        /// double raises no event.
        /// </summary>
        Double? InvCessAmt1;
        [DefaultValue(0)]
        public Double? InvCessAmt
        {
            get { return InvCessAmt1; }
            set
            {
                if (!Nullable.Equals(InvCessAmt1, value))
                {
                    InvCessAmt1 = value;
                    OnPropertyChanged("InvCessAmt");
                }
            }
        }

        Byte InvCessAmtMismatchFlag1;
        public Byte InvCessAmtMismatchFlag
        {
            get { return InvCessAmtMismatchFlag1; }
            set
            {
                if (InvCessAmtMismatchFlag1 != value)
                {
                    InvCessAmtMismatchFlag1 = value;
                    OnPropertyChanged("InvCessAmtMismatchFlag");
                }
            }
        }

        /// <summary>
        /// Holds free text; the class accepts any string, including null and empty, without
        /// validation.
        /// </summary>
        String ITCEligibilityType1;
        public String ITCEligibilityType
        {
            get { return ITCEligibilityType1; }
            set
            {
                if (ITCEligibilityType1 != value)
                {
                    ITCEligibilityType1 = value;
                    OnPropertyChanged("ITCEligibilityType");
                }
            }
        }

        Byte ITCEligibilityTypeMismatchFlag1;
        public Byte ITCEligibilityTypeMismatchFlag
        {
            get { return ITCEligibilityTypeMismatchFlag1; }
            set
            {
                if (ITCEligibilityTypeMismatchFlag1 != value)
                {
                    ITCEligibilityTypeMismatchFlag1 = value;
                    OnPropertyChanged("ITCEligibilityTypeMismatchFlag");
                }
            }
        }

        /// <summary>
        /// The four TotalITCAvailable values are plain stored numbers, not sums of the invoice
        /// amounts above. Whatever fills the row must set them itself.
        /// </summary>
        Double? TotalITCAvailableIGST1;
        [DefaultValue(0)]
        public Double? TotalITCAvailableIGST
        {
            get { return TotalITCAvailableIGST1; }
            set
            {
                if (!Nullable.Equals(TotalITCAvailableIGST1, value))
                {
                    TotalITCAvailableIGST1 = value;
                    OnPropertyChanged("TotalITCAvailableIGST");
                }
            }
        }

        /// <summary>
        /// Each TotalITCAvailable value has its own flag, so all four must be set separately to
        /// mark a row fully.
        /// </summary>
        Byte TotalITCAvailableIGSTMismatchFlag1;
        public Byte TotalITCAvailableIGSTMismatchFlag
        {
            get { return TotalITCAvailableIGSTMismatchFlag1; }
            set
            {
                if (TotalITCAvailableIGSTMismatchFlag1 != value)
                {
                    TotalITCAvailableIGSTMismatchFlag1 = value;
                    OnPropertyChanged("TotalITCAvailableIGSTMismatchFlag");
                }
            }
        }

        Double? TotalITCAvailableCGST1;
        [DefaultValue(0)]
        public Double? TotalITCAvailableCGST
        {
            get { return TotalITCAvailableCGST1; }
            set
            {
                if (!Nullable.Equals(TotalITCAvailableCGST1, value))
                {
                    TotalITCAvailableCGST1 = value;
                    OnPropertyChanged("TotalITCAvailableCGST");
                }
            }
        }

        Byte TotalITCAvailableCGSTMismatchFlag1;
        public Byte TotalITCAvailableCGSTMismatchFlag
        {
            get { return TotalITCAvailableCGSTMismatchFlag1; }
            set
            {
                if (TotalITCAvailableCGSTMismatchFlag1 != value)
                {
                    TotalITCAvailableCGSTMismatchFlag1 = value;
                    OnPropertyChanged("TotalITCAvailableCGSTMismatchFlag");
                }
            }
        }

        Double? TotalITCAvailableSGST1;
        [DefaultValue(0)]
        public Double? TotalITCAvailableSGST
        {
            get { return TotalITCAvailableSGST1; }
            set
            {
                if (!Nullable.Equals(TotalITCAvailableSGST1, value))
                {
                    TotalITCAvailableSGST1 = value;
                    OnPropertyChanged("TotalITCAvailableSGST");
                }
            }
        }

        Byte TotalITCAvailableSGSTMismatchFlag1;
        public Byte TotalITCAvailableSGSTMismatchFlag
        {
            get { return TotalITCAvailableSGSTMismatchFlag1; }
            set
            {
                if (TotalITCAvailableSGSTMismatchFlag1 != value)
                {
                    TotalITCAvailableSGSTMismatchFlag1 = value;
                    OnPropertyChanged("TotalITCAvailableSGSTMismatchFlag");
                }
            }
        }

        Double? TotalITCAvailableCess1;
        [DefaultValue(0)]
        public Double? TotalITCAvailableCess
        {
            get { return TotalITCAvailableCess1; }
            set
            {
                if (!Nullable.Equals(TotalITCAvailableCess1, value))
                {
                    TotalITCAvailableCess1 = value;
                    OnPropertyChanged("TotalITCAvailableCess");
                }
            }
        }

        Byte TotalITCAvailableCessMismatchFlag1;
        public Byte TotalITCAvailableCessMismatchFlag
        {
            get { return TotalITCAvailableCessMismatchFlag1; }
            set
            {
                if (TotalITCAvailableCessMismatchFlag1 != value)
                {
                    TotalITCAvailableCessMismatchFlag1 = value;
                    OnPropertyChanged("TotalITCAvailableCessMismatchFlag");
                }
            }
        }

        /// <summary>
        /// Applying NonSerialized to the compiler-generated delegate field keeps subscribers, such
        /// as bound views, out of the data when formatters that honour this attribute serialise the
        /// row.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Public and virtual, so a derived class can override it to intercept every notification.
        /// Outside code can also raise a change for any name, including one that is not a property.
        /// </summary>
        public virtual void OnPropertyChanged(string propertyName)
        {
            // Copying the delegate into a local first means a subscriber removed on another thread
            // between the null check and the call cannot cause a null invocation.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                // Every notification carries this row as the sender, so one handler can serve many
                // rows.
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
