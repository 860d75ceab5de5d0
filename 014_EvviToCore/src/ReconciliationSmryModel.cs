/*
 * Holds one reconciliation summary row as bindable values: twelve string, int and double
 * properties, plus nullable count and decimal sums for the purchase register summary. Every public
 * setter first compares the new value with the stored one and returns if they are equal. Otherwise
 * it stores the value and calls OnPropertyChanged with the property's own name. Bound views learn
 * of changes only through that PropertyChanged event. Nothing in the class derives one value from
 * another, so each property holds exactly what its caller last assigned.
 */
using System;
using System.ComponentModel;

namespace EvviTo.Core
{
    public class ReconciliationSmryModel : INotifyPropertyChanged
    {
        /// <summary>
        /// These private auto-properties are the backing storage for the public properties below.
        /// Code in this class that assigns them directly, such as recType = x, changes the value
        /// without raising PropertyChanged.
        /// </summary>
        string recType { get; set; }
        string flag { get; set; }
        string viewMode { get; set; }
        string noteType { get; set; }
        int recCount { get; set; }
        double invoiceValue { get; set; }
        double taxableValue { get; set; }
        double igst {get;set;}
        double cgst {get;set;}
        double sgst {get;set;}
        double cess {get;set;}
        double totalTax {get;set;}
        /// <summary>
        /// The static string.Equals used by these string setters is ordinal, case-sensitive and
        /// accepts null. Going from null to null raises nothing, while changing "A" to "a" counts
        /// as a change and raises the event.
        /// </summary>
        public string RecType
        {
            get 
            {
                return recType;
            }
            set
            {
                if (string.Equals(recType,value))
                {
                    return;
                }
                else
                {
                    recType = value;
                }
                // The event is raised only after the field is assigned, so a handler that reads
                // RecType sees the new value.
                OnPropertyChanged("RecType");
            }
        }
        public string Flag
        {
            get 
            {
                return flag;
            }
            set
            {
                if (string.Equals(flag,value))
                {
                    return;
                }
                else
                {
                    flag = value;
                }
                OnPropertyChanged("Flag");
            }
        }
        public string ViewMode
        {
            get 
            {
                return viewMode;
            }
            set
            {
                if (string.Equals(viewMode,value))
                {
                    return;
                }
                else
                {
                    viewMode = value;
                }
                OnPropertyChanged("ViewMode");
            }
        }
        public string NoteType
        {
            get 
            {
                return noteType;
            }
            set
            {
                if (string.Equals(noteType,value))
                {
                    return;
                }
                else
                {
                    noteType = value;
                }
                OnPropertyChanged("NoteType");
            }
        }
        public int RecCount
        {
            get 
            {
                return recCount;
            }
            set
            {
                if (recCount == value) 
                { 
                    return;
                }
                else
                {
                    recCount = value;
                }
                OnPropertyChanged("RecCount");
            }
        }
        /// <summary>
        /// Doubles are compared with ==, so the change test is exact equality. Replacing 0.1 + 0.2
        /// with 0.3 raises the event because the two differ in binary. NaN never equals itself, so
        /// assigning NaN raises the event on every set, even when NaN is already stored.
        /// </summary>
        public double InvoiceValue
        {
            get 
            {
                return invoiceValue;
            }
            set
            {
                if (invoiceValue == value) 
                { 
                    return;
                }
                else
                {
                    invoiceValue = value;
                }
                OnPropertyChanged("InvoiceValue");
            }
        }
        public double TaxableValue
        {
            get 
            {
                return taxableValue;
            }
            set
            {
                if (taxableValue == value) 
                { 
                    return;
                }
                else
                {
                    taxableValue = value;
                }
                OnPropertyChanged("TaxableValue");
            }
        }
        public double Igst
        {
            get 
            {
                return igst;
            }
            set
            {
                if (igst == value) 
                { 
                    return;
                }
                else
                {
                    igst = value;
                }
                OnPropertyChanged("Igst");
            }
        }
        public double Cgst
        {
            get 
            {
                return cgst;
            }
            set
            {
                if (cgst == value) 
                { 
                    return;
                }
                else
                {
                    cgst = value;
                }
                OnPropertyChanged("Cgst");
            }
        }
        public double Sgst
        {
            get 
            {
                return sgst;
            }
            set
            {
                if (sgst == value) 
                { 
                    return;
                }
                else
                {
                    sgst = value;
                }
                OnPropertyChanged("Sgst");
            }
        }
        public double Cess
        {
            get 
            {
                return cess;
            }
            set
            {
                if (cess == value) 
                { 
                    return;
                }
                else
                {
                    cess = value;
                }
                OnPropertyChanged("Cess");
            }
        }
        /// <summary>
        /// TotalTax is stored as given. Setting Igst, Cgst, Sgst or Cess does not recompute it, so
        /// whoever fills this row must keep the total consistent with the parts.
        /// </summary>
        public double TotalTax
        {
            get 
            {
                return totalTax;
            }
            set
            {
                if (totalTax == value) 
                { 
                    return;
                }
                else
                {
                    totalTax = value;
                }
                OnPropertyChanged("TotalTax");
            }
        }

        // Purchase register summary: counts and tax sums of the invoice (Total*), credit note (C*)
        // and ISD (ISD*) rows, filled by the annual purchase register screen.
        int? totalInvoices;
        /// <summary>
        /// The lifted == on int? treats null as equal only to null. Setting null over null raises
        /// nothing, but setting 0 over null, or null over 0, raises the event.
        /// </summary>
        public int? TotalInvoices
        {
            get { return totalInvoices; }
            set { if (totalInvoices == value) { return; } totalInvoices = value; OnPropertyChanged("TotalInvoices"); }
        }
        int? totalCDNInvoices;
        public int? TotalCDNInvoices
        {
            get { return totalCDNInvoices; }
            set { if (totalCDNInvoices == value) { return; } totalCDNInvoices = value; OnPropertyChanged("TotalCDNInvoices"); }
        }
        int? totalISDInvoices;
        public int? TotalISDInvoices
        {
            get { return totalISDInvoices; }
            set { if (totalISDInvoices == value) { return; } totalISDInvoices = value; OnPropertyChanged("TotalISDInvoices"); }
        }
        /// <summary>
        /// decimal? equality compares numeric value, not scale. Setting 1.00m over a stored 1.0m
        /// counts as no change, so the field keeps 1.0m and any display that formats the stored
        /// decimal keeps showing the old scale.
        /// </summary>
        decimal? reverseCharge;
        public decimal? ReverseCharge
        {
            get { return reverseCharge; }
            set { if (reverseCharge == value) { return; } reverseCharge = value; OnPropertyChanged("ReverseCharge"); }
        }
        decimal? totalInv;
        public decimal? TotalInv
        {
            get { return totalInv; }
            set { if (totalInv == value) { return; } totalInv = value; OnPropertyChanged("TotalInv"); }
        }
        decimal? totalIGST;
        public decimal? TotalIGST
        {
            get { return totalIGST; }
            set { if (totalIGST == value) { return; } totalIGST = value; OnPropertyChanged("TotalIGST"); }
        }
        decimal? totalCGST;
        public decimal? TotalCGST
        {
            get { return totalCGST; }
            set { if (totalCGST == value) { return; } totalCGST = value; OnPropertyChanged("TotalCGST"); }
        }
        decimal? totalSGST;
        public decimal? TotalSGST
        {
            get { return totalSGST; }
            set { if (totalSGST == value) { return; } totalSGST = value; OnPropertyChanged("TotalSGST"); }
        }
        decimal? cTotalInv;
        public decimal? CTotalInv
        {
            get { return cTotalInv; }
            set { if (cTotalInv == value) { return; } cTotalInv = value; OnPropertyChanged("CTotalInv"); }
        }
        decimal? cIGST;
        public decimal? CIGST
        {
            get { return cIGST; }
            set { if (cIGST == value) { return; } cIGST = value; OnPropertyChanged("CIGST"); }
        }
        decimal? cCGST;
        public decimal? CCGST
        {
            get { return cCGST; }
            set { if (cCGST == value) { return; } cCGST = value; OnPropertyChanged("CCGST"); }
        }
        decimal? cSGST;
        public decimal? CSGST
        {
            get { return cSGST; }
            set { if (cSGST == value) { return; } cSGST = value; OnPropertyChanged("CSGST"); }
        }
        decimal? isdTotalInv;
        public decimal? ISDTotalInv
        {
            get { return isdTotalInv; }
            set { if (isdTotalInv == value) { return; } isdTotalInv = value; OnPropertyChanged("ISDTotalInv"); }
        }
        decimal? isdIGST;
        public decimal? ISDIGST
        {
            get { return isdIGST; }
            set { if (isdIGST == value) { return; } isdIGST = value; OnPropertyChanged("ISDIGST"); }
        }
        decimal? isdCGST;
        public decimal? ISDCGST
        {
            get { return isdCGST; }
            set { if (isdCGST == value) { return; } isdCGST = value; OnPropertyChanged("ISDCGST"); }
        }
        decimal? isdSGST;
        public decimal? ISDSGST
        {
            get { return isdSGST; }
            set { if (isdSGST == value) { return; } isdSGST = value; OnPropertyChanged("ISDSGST"); }
        }

        /// <summary>
        /// The field: target puts NonSerialized on the event's backing delegate field. A serializer
        /// that honours that attribute then skips the subscriber list rather than trying to
        /// serialize the handlers attached to this object.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The method is public and virtual, so outside code can raise a notification for any name
        /// and a subclass can override how notifications go out. The delegate is copied into a
        /// local before the null check. If the last handler unsubscribes between the check and the
        /// call, the local copy still holds the old list and the invoke does not throw.
        /// </summary>
        public virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                // The sender is this row. The name passed must match the public property name
                // exactly, since bindings match on that string, and a misspelt name refreshes
                // nothing.
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
