/*
 * Holds one reconciliation record for a note as a bindable object. Most compared values (note and
 * invoice dates, reason, regime, invoice number, amounts, rate, ITC eligibility and four ITC
 * totals) sit beside a byte property of the same name ending in MismatchFlag. Every setter
 * compares the incoming value with its private backing field and returns early when they are
 * equal. Otherwise it stores the value, then calls RaisePropertyChanged with the property's name,
 * so listeners get one event per real change. Nothing in the class links a flag to its value, so
 * each must be set on its own.
 */
namespace EvviTo.Controls.GSTR
{
    #region USING Directives
    using System;
    using System.ComponentModel;

    #endregion
    /// <summary>
    /// Implements INotifyPropertyChanged so bound views can refresh one field at a time. There is
    /// no constructor, so a new instance starts with Id 0, every flag 0, and every string, date and
    /// amount null.
    /// </summary>
    public class GSTR2CDNReconcile : INotifyPropertyChanged
    {
        /// <summary>
        /// Id of Record
        /// </summary>
        public int Id
        {
            get { return iId; }
            // Writing the value already held is a no-op, so assigning 0 to the Id of a new
            // instance raises nothing.
            set
            {
                if (iId == value) return;
                // The field is assigned before the event is raised, so a handler that reads Id
                // inside PropertyChanged already sees the new value; swapping these two lines
                // would show listeners the old one.
                iId = value;
                // The literal must match the property name exactly, because listeners match on
                // this text; renaming the property without updating the string leaves bound views
                // stale.
                RaisePropertyChanged("Id");
            }
        }
        /// <summary>
        /// Checksum
        /// </summary>
        public string CheckSum
        { get { return sCheckSum; } set { if (!String.Equals(sCheckSum, value, StringComparison.Ordinal)) { sCheckSum = value; RaisePropertyChanged("CheckSum"); } } }

        /// <summary>
        /// Reconcilation Status
        /// </summary>
        public string ReconcilationStatus
        { get { return sReconcilationStatus; } set { if (!String.Equals(sReconcilationStatus, value, StringComparison.Ordinal)) { sReconcilationStatus = value; RaisePropertyChanged("ReconcilationStatus"); } } }

        /// <summary>
        /// Action Flag
        /// </summary>
        public string ActionFlag
        { get { return sActionFlag; } set { if (!String.Equals(sActionFlag, value, StringComparison.Ordinal)) { sActionFlag = value; RaisePropertyChanged("ActionFlag"); } } }

        /// <summary>
        /// Note Date
        /// </summary>
        public DateTime? NoteDate { get { return tNoteDate; } set { if (tNoteDate == value ) return; tNoteDate = value; RaisePropertyChanged("NoteDate"); } }
        /// <summary>
        /// Note Date Mismatch Flag
        /// </summary>
        public byte NoteDateMismatchFlag
        {
            get
            { return bNoteDateMismatchFlag; }
            // Any byte from 0 to 255 is accepted; the setter neither limits the flag to particular
            // values nor checks it against NoteDate.
            set
            {
                // Plain byte equality: setting 1 twice raises one event, while setting 1 and then
                // 0 raises two.
                if (bNoteDateMismatchFlag == value) return;
                bNoteDateMismatchFlag = value;
                RaisePropertyChanged("NoteDateMismatchFlag");
            }
        }

        /// <summary>
        /// Reason
        /// </summary>
        public string Reason
        { get { return sReason; } set { if (!String.Equals(sReason, value, StringComparison.Ordinal)) { sReason = value; RaisePropertyChanged("Reason"); } } }
        /// <summary>
        /// Reason Mismatch Flag
        /// </summary>
        public byte ReasonMismatchFlag
        {
            get
            { return bReasonMismatchFlag; }
            set
            {
                // This flag is independent of Reason; changing Reason neither clears nor
                // recomputes it.
                if (bReasonMismatchFlag == value) return;
                bReasonMismatchFlag = value;
                RaisePropertyChanged("ReasonMismatchFlag");
            }
        }

        /// <summary>
        /// Pre GST Regime
        /// </summary>
        public string PreGSTRegime
        { get { return sPreGSTRegime; } set { if (!String.Equals(sPreGSTRegime, value, StringComparison.Ordinal)) { sPreGSTRegime = value; RaisePropertyChanged("PreGSTRegime"); } } }
        /// <summary>
        /// PreGST Regime Mismatch Flag
        /// </summary>
        public byte PreGSTRegimeMismatchFlag
        {
            get
            { return bPreGSTRegimeMismatchFlag; }
            set
            {
                // Setting PreGSTRegime leaves this flag as it was, so code refreshing a row must
                // write both the value and its flag.
                if (bPreGSTRegimeMismatchFlag == value) return;
                bPreGSTRegimeMismatchFlag = value;
                RaisePropertyChanged("PreGSTRegimeMismatchFlag");
            }
        }
        /// <summary>
        /// Invoice Num
        /// </summary>
        public string InvoiceNum
        { get { return sInvoiceNum; } set { if (!String.Equals(sInvoiceNum, value, StringComparison.Ordinal)) { sInvoiceNum = value; RaisePropertyChanged("InvoiceNum"); } } }
        /// <summary>
        /// Invoice Num Mismatch Flag
        /// </summary>
        public byte InvoiceNumMismatchFlag
        {
            get
            { return bInvoiceNumMismatchFlag; }
            set
            {
                // The flag raises its own event name, so a view bound to both InvoiceNum and this
                // flag is told only about the one that actually changed.
                if (bInvoiceNumMismatchFlag == value) return;
                bInvoiceNumMismatchFlag = value;
                RaisePropertyChanged("InvoiceNumMismatchFlag");
            }
        }

        /// <summary>
        /// Invoice Date
        /// </summary>
        public DateTime? InvoiceDate { get { return tInvoiceDate; } set { if (tInvoiceDate == value ) return; tInvoiceDate = value; RaisePropertyChanged("InvoiceDate"); } }
        /// <summary>
        /// Invoice Date Mismatch Flag
        /// </summary>
        public byte InvoiceDateMismatchFlag
        {
            get
            { return bInvoiceDateMismatchFlag; }
            set
            {
                // Only the stored byte is compared here; setting InvoiceDate to null does not
                // reset this flag.
                if (bInvoiceDateMismatchFlag == value) return;
                bInvoiceDateMismatchFlag = value;
                RaisePropertyChanged("InvoiceDateMismatchFlag");
            }
        }

        /// <summary>
        /// NoteValue
        /// </summary>
        [DefaultValue(0)]
        public double? NoteValue { get { return dNoteValue; } set { if (Nullable.Equals(dNoteValue, value)) return; dNoteValue = value; RaisePropertyChanged("NoteValue"); } }
        /// <summary>
        /// Note Value Mismatch Flag
        /// </summary>
        public byte NoteValueMismatchFlag
        {
            get
            { return bNoteValueMismatchFlag; }
            set
            {
                // Flags are bytes, not bools, so a value such as 2 is stored and reported like any
                // other, and any meaning given to particular numbers lies with the callers.
                if (bNoteValueMismatchFlag == value) return;
                bNoteValueMismatchFlag = value;
                RaisePropertyChanged("NoteValueMismatchFlag");
            }
        }

        /// <summary>
        /// Rate
        /// </summary>
        [DefaultValue(0)]
        public double? Rate { get { return dRate; } set { if (Nullable.Equals(dRate, value)) return; dRate = value; RaisePropertyChanged("Rate"); } }
        /// <summary>
        /// Rate Mismatch Flag
        /// </summary>
        public byte RateMismatchFlag
        {
            get
            { return bRateMismatchFlag; }
            set
            {
                // Rate and this flag notify separately; a change to Rate raises only "Rate".
                if (bRateMismatchFlag == value) return;
                bRateMismatchFlag = value;
                RaisePropertyChanged("RateMismatchFlag");
            }
        }

        /// <summary>
        /// Taxable Value
        /// </summary>
        [DefaultValue(0)]
        public double? TaxableValue { get { return dTaxableValue; } set { if (Nullable.Equals(dTaxableValue, value)) return; dTaxableValue = value; RaisePropertyChanged("TaxableValue"); } }
        /// <summary>
        /// Taxable Value Mismatch Flag
        /// </summary>
        public byte TaxableValueMismatchFlag
        {
            get
            { return bTaxableValueMismatchFlag; }
            set
            {
                if (bTaxableValueMismatchFlag == value) return;
                bTaxableValueMismatchFlag = value;
                RaisePropertyChanged("TaxableValueMismatchFlag");
            }
        }

        /// <summary>
        /// IGST Amount
        /// </summary>
        [DefaultValue(0)]
        public double? IGSTAmt { get { return dIGSTAmt; } set { if (Nullable.Equals(dIGSTAmt, value)) return; dIGSTAmt = value; RaisePropertyChanged("IGSTAmt"); } }
        /// <summary>
        /// IGST Amount Mismatch Flag
        /// </summary>
        public byte IGSTAmtMismatchFlag
        {
            get
            { return bIGSTAmtMismatchFlag; }
            set
            {
                // As with the other amount pairs, IGSTAmt and this flag each raise only their own
                // name.
                if (bIGSTAmtMismatchFlag == value) return;
                bIGSTAmtMismatchFlag = value;
                RaisePropertyChanged("IGSTAmtMismatchFlag");
            }
        }

        /// <summary>
        /// CGST Amount
        /// </summary>
        [DefaultValue(0)]
        public double? CGSTAmt { get { return dCGSTAmt; } set { if (Nullable.Equals(dCGSTAmt, value)) return; dCGSTAmt = value; RaisePropertyChanged("CGSTAmt"); } }
        /// <summary>
        /// CGST Amount Mismatch Flag
        /// </summary>
        public byte CGSTAmtMismatchFlag
        {
            get
            { return bCGSTAmtMismatchFlag; }
            set
            {
                if (bCGSTAmtMismatchFlag == value) return;
                bCGSTAmtMismatchFlag = value;
                RaisePropertyChanged("CGSTAmtMismatchFlag");
            }
        }

        /// <summary>
        /// SGST Amount
        /// </summary>
        [DefaultValue(0)]
        public double? SGSTAmt { get { return dSGSTAmt; } set { if (Nullable.Equals(dSGSTAmt, value)) return; dSGSTAmt = value; RaisePropertyChanged("SGSTAmt"); } }
        /// <summary>
        /// SGST Amount Mismatch Flag
        /// </summary>
        public byte SGSTAmtMismatchFlag
        {
            get
            { return bSGSTAmtMismatchFlag; }
            set
            {
                if (bSGSTAmtMismatchFlag == value) return;
                bSGSTAmtMismatchFlag = value;
                RaisePropertyChanged("SGSTAmtMismatchFlag");
            }
        }

        /// <summary>
        /// Cess Amount
        /// </summary>
        [DefaultValue(0)]
        public double? InvCessAmt { get { return dCessAmt; } set { if (Nullable.Equals(dCessAmt, value)) return; dCessAmt = value; RaisePropertyChanged("InvCessAmt"); } }
        /// <summary>
        /// Cess Amount Mismatch Flag
        /// </summary>
        public byte InvCessAmtMismatchFlag
        {
            get
            { return bInvCessAmtMismatchFlag; }
            set
            {
                // The event name here is "InvCessAmtMismatchFlag", which matches the property name
                // rather than the field name.
                if (bInvCessAmtMismatchFlag == value) return;
                bInvCessAmtMismatchFlag = value;
                RaisePropertyChanged("InvCessAmtMismatchFlag");
            }
        }

        /// <summary>
        /// ITC Eligibility
        /// </summary>
        public string ITCEligibilityType { get { return sITCEligibilityType; } set { if (!String.Equals(sITCEligibilityType, value, StringComparison.Ordinal)) { sITCEligibilityType = value; RaisePropertyChanged("ITCEligibilityType"); } } }
        /// <summary>
        /// ITC Eligibility Mismatch Flag
        /// </summary>
        public byte ITCEligibilityTypeMismatchFlag
        {
            get
            { return bITCEligibilityTypeMismatchFlag; }
            set
            {
                // ITCEligibilityType is compared ordinally in its own setter, while this flag uses
                // plain byte equality like every other flag.
                if (bITCEligibilityTypeMismatchFlag == value) return;
                bITCEligibilityTypeMismatchFlag = value;
                RaisePropertyChanged("ITCEligibilityTypeMismatchFlag");
            }
        }

        /// <summary>
        /// Total ITC Available IGST
        /// </summary>
        [DefaultValue(0)]
        public double? TotalITCAvailableIGST { get { return dTotalITCAvalIGST; } set { if (Nullable.Equals(dTotalITCAvalIGST, value)) return; dTotalITCAvalIGST  = value; RaisePropertyChanged("TotalITCAvailableIGST"); } }
        /// <summary>
        /// Total ITC Available IGST Mismatch Flag
        /// </summary>
        public byte TotalITCAvailableIGSTMismatchFlag
        {
            get
            { return bTotalITCAvailableIGSTMismatchFlag; }
            set
            {
                // The four TotalITCAvailable flags follow the same early-return pattern, one per
                // value property.
                if (bTotalITCAvailableIGSTMismatchFlag == value) return;
                bTotalITCAvailableIGSTMismatchFlag = value;
                RaisePropertyChanged("TotalITCAvailableIGSTMismatchFlag");
            }
        }

        /// <summary>
        /// Total ITC Available CGST
        /// </summary>
        [DefaultValue(0)]
        public double? TotalITCAvailableCGST { get { return dTotalITCAvalCGST; } set { if (Nullable.Equals(dTotalITCAvalCGST, value)) return; dTotalITCAvalCGST  = value; RaisePropertyChanged("TotalITCAvailableCGST"); } }
        /// <summary>
        /// Total ITC Available CGST Mismatch Flag
        /// </summary>
        public byte TotalITCAvailableCGSTMismatchFlag
        {
            get
            { return bTotalITCAvailableCGSTMismatchFlag; }
            set
            {
                if (bTotalITCAvailableCGSTMismatchFlag == value) return;
                bTotalITCAvailableCGSTMismatchFlag = value;
                RaisePropertyChanged("TotalITCAvailableCGSTMismatchFlag");
            }
        }

        /// <summary>
        /// Total ITC Available SGST
        /// </summary>
        [DefaultValue(0)]
        public double? TotalITCAvailableSGST { get { return dTotalITCAvalSGST; } set { if (Nullable.Equals(dTotalITCAvalSGST, value)) return; dTotalITCAvalSGST  = value; RaisePropertyChanged("TotalITCAvailableSGST"); } }
        /// <summary>
        /// Total ITC Available SGST Mismatch Flag
        /// </summary>
        public byte TotalITCAvailableSGSTMismatchFlag
        {
            get
            { return bTotalITCAvailableSGSTMismatchFlag; }
            set
            {
                if (bTotalITCAvailableSGSTMismatchFlag == value) return;
                bTotalITCAvailableSGSTMismatchFlag = value;
                RaisePropertyChanged("TotalITCAvailableSGSTMismatchFlag");
            }
        }

        /// <summary>
        /// Total ITC Available Cess
        /// </summary>
        [DefaultValue(0)]
        public double? TotalITCAvailableCess { get { return dTotalITCAvalCess; } set { if (Nullable.Equals(dTotalITCAvalCess, value)) return; dTotalITCAvalCess  = value; RaisePropertyChanged("TotalITCAvailableCess"); } }
        /// <summary>
        /// Total ITC Available Cess Mismatch Flag
        /// </summary>
        public byte TotalITCAvailableCessMismatchFlag
        {
            get
            { return bTotalITCAvailableCessMismatchFlag; }
            set
            {
                // Last of the flag setters; like the rest, it stores the value before raising the
                // event.
                if (bTotalITCAvailableCessMismatchFlag == value) return;
                bTotalITCAvailableCessMismatchFlag = value;
                RaisePropertyChanged("TotalITCAvailableCessMismatchFlag");
            }
        }

        /// <summary>
        /// Handlers receive this instance as sender and the changed property's name. No event is
        /// raised during construction or when a setter receives the value it already holds.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The null-conditional invoke reads the delegate once, so an instance with no subscribers
        /// skips the call, and a handler removed on another thread cannot cause a
        /// NullReferenceException between the check and the call. Handlers run synchronously inside
        /// the setter. An exception thrown by a handler therefore escapes the property assignment
        /// after the field has already changed.
        /// </summary>
        private void RaisePropertyChanged(String propertyName) { PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName)); }

        /// <summary>
        /// Each compared value field is followed by its byte flag field, in the same order as the
        /// properties above. Only Id, CheckSum, ReconcilationStatus and ActionFlag have no flag.
        /// </summary>
        private int iId;
        /// <summary>
        /// String setters compare ordinally, so values that differ only in case, such as "ab" and
        /// "AB", count as a change and raise an event. Assigning null over null raises nothing,
        /// while null against any string counts as a change.
        /// </summary>
        private String sCheckSum;
        private String sReconcilationStatus;
        private String sActionFlag;
        /// <summary>
        /// DateTime? setters use lifted ==. Null against null is equal and raises nothing, and null
        /// against any date is unequal and raises. Two dates compare by ticks, so the same moment
        /// with a different Kind counts as equal and raises nothing.
        /// </summary>
        private Nullable<DateTime> tNoteDate;
        private byte bNoteDateMismatchFlag;
        private String sReason;
        private byte bReasonMismatchFlag;
        private String sPreGSTRegime;
        private byte bPreGSTRegimeMismatchFlag;
        private String sInvoiceNum;
        private byte bInvoiceNumMismatchFlag;
        private Nullable<DateTime> tInvoiceDate;
        private byte bInvoiceDateMismatchFlag;
        /// <summary>
        /// Double? setters use Nullable.Equals, which defers to Double.Equals, so storing NaN over
        /// NaN counts as no change and raises nothing. With == instead, NaN would never equal
        /// itself and would raise on every assignment.
        /// </summary>
        private Nullable<double> dNoteValue;
        private byte bNoteValueMismatchFlag;
        /// <summary>
        /// The [DefaultValue(0)] on the amount properties only describes a default for designers
        /// and serializers. It does not initialise this field, which starts null.
        /// </summary>
        private Nullable<double> dRate;
        private byte bRateMismatchFlag;
        private Nullable<double> dTaxableValue;
        private byte bTaxableValueMismatchFlag;
        private Nullable<double> dIGSTAmt;
        private byte bIGSTAmtMismatchFlag;
        private Nullable<double> dCGSTAmt;
        private byte bCGSTAmtMismatchFlag;
        private Nullable<double> dSGSTAmt;
        private byte bSGSTAmtMismatchFlag;
        /// <summary>
        /// Backs InvCessAmt; the property name and this field name differ, but the event raised
        /// uses the property name.
        /// </summary>
        private Nullable<double> dCessAmt;
        private byte bInvCessAmtMismatchFlag;
        private String sITCEligibilityType;
        private byte bITCEligibilityTypeMismatchFlag;
        /// <summary>
        /// Backs TotalITCAvailableIGST; the CGST, SGST and Cess totals below are backed the same
        /// way, each value field followed by its flag field.
        /// </summary>
        private Nullable<double> dTotalITCAvalIGST;
        private byte bTotalITCAvailableIGSTMismatchFlag;
        private Nullable<double> dTotalITCAvalCGST;
        private byte bTotalITCAvailableCGSTMismatchFlag;
        private Nullable<double> dTotalITCAvalSGST;
        private byte bTotalITCAvailableSGSTMismatchFlag;
        private Nullable<double> dTotalITCAvalCess;
        /// <summary>
        /// The class keeps no other state beyond these fields and the PropertyChanged delegate.
        /// </summary>
        private byte bTotalITCAvailableCessMismatchFlag;
    }
}
