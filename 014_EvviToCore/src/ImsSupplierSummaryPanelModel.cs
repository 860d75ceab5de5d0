/*
 * Holds the figures for a supplier summary panel, namely headings, a view mode, supplier and
 * record counts, tax totals, a flag and four status counts, and raises change notification so that
 * bound views refresh. Apart from the four counts, every value is kept as text, so callers parse
 * and format the amounts themselves before they assign them. Each setter compares the new value
 * with its field, returns if nothing changed, and otherwise stores it and then raises
 * PropertyChanged by name. The properties are independent, and nothing derives one value from
 * another.
 */
using System;
using System.ComponentModel;
using EvviTo.API;

namespace EvviTo.Core
{
    public class ImsSupplierSummaryPanelModel : INotifyPropertyChanged
    {
        private string _sectionTitle;
        private string _heading;
        private string _viewMode;
        /// <summary>
        /// Counts and amounts are stored as strings, so the model applies no numeric range or sign
        /// rules. Any text, an empty string or null is accepted as given.
        /// </summary>
        private string _noOfSupplier;
        private string _noOfRecords;      
        private string _totalInvoiceNoteVoucherValue;
        private string _totalTaxableValue;
        private string _totalIGST;
        private string _totalCGST;
        private string _totalSGST;
        private string _totalCess;
        private string _totalTax;
        private string _Flag;
        private int _NoActionCount;
        private int _RejectedCount;
        private int _PendingCount;
        private int _AcceptedCount;
     
        public string SectionTitle
        {
            get { return _sectionTitle; }
            set
            {
                // An ordinal compare treats null and null as equal, so no event is raised. It also
                // makes case matter, so "Title" and "title" differ and raise an event.
                if (string.Equals(_sectionTitle, value, StringComparison.Ordinal))
                    return;

                // The field is assigned before notifying, so handlers that read the property back
                // get the updated text.
                _sectionTitle = value;
                OnPropertyChanged(nameof(SectionTitle));
            }
        }
        public string Heading
        {
            get { return _heading; }
            set
            {
                if (string.Equals(_heading, value, StringComparison.Ordinal))
                    return;

                _heading = value;
                OnPropertyChanged(nameof(Heading));
            }
        }
        public string ViewMode
        {
            get { return _viewMode; }
            set
            {
                if (string.Equals(_viewMode, value, StringComparison.Ordinal))
                    return;

                _viewMode = value;
                OnPropertyChanged(nameof(ViewMode));
            }
        }
        public string NoOfSupplier
        {
            get { return _noOfSupplier; }
            set
            {
                if (string.Equals(_noOfSupplier, value, StringComparison.Ordinal))
                    return;

                _noOfSupplier = value;
                OnPropertyChanged(nameof(NoOfSupplier));
            }
        }
        public string NoOfRecords
        {
            get { return _noOfRecords; }
            set
            {
                if (string.Equals(_noOfRecords, value, StringComparison.Ordinal))
                    return;

                _noOfRecords = value;
                OnPropertyChanged(nameof(NoOfRecords));
            }
        }
        
        public string TotalInvoiceNoteVoucherValue
        {
            get { return _totalInvoiceNoteVoucherValue; }
            set
            {
                // Amounts are compared as text, not as numbers, so "1500" and "1500.00" are
                // treated as different and raise an event even though the numeric value is the
                // same. Keeping one format for each value avoids needless refreshes.
                if (string.Equals(_totalInvoiceNoteVoucherValue, value, StringComparison.Ordinal))
                    return;

                _totalInvoiceNoteVoucherValue = value;
                OnPropertyChanged(nameof(TotalInvoiceNoteVoucherValue));
            }
        }
        public string TotalTaxableValue
        {
            get { return _totalTaxableValue; }
            set
            {
                if (string.Equals(_totalTaxableValue, value, StringComparison.Ordinal))
                    return;

                _totalTaxableValue = value;
                OnPropertyChanged(nameof(TotalTaxableValue));
            }
        }
        public string TotalIGST
        {
            get { return _totalIGST; }
            set
            {
                // Each tax head is stored separately, and TotalTax is not derived from IGST, CGST,
                // SGST and Cess, so the caller must keep them consistent.
                if (string.Equals(_totalIGST, value, StringComparison.Ordinal))
                    return;

                _totalIGST = value;
                OnPropertyChanged(nameof(TotalIGST));
            }
        }
        public string TotalCGST
        {
            get { return _totalCGST; }
            set
            {
                if (string.Equals(_totalCGST, value, StringComparison.Ordinal))
                    return;

                _totalCGST = value;
                OnPropertyChanged(nameof(TotalCGST));
            }
        }
        public string TotalSGST
        {
            get { return _totalSGST; }
            set
            {
                if (string.Equals(_totalSGST, value, StringComparison.Ordinal))
                    return;

                _totalSGST = value;
                OnPropertyChanged(nameof(TotalSGST));
            }
        }
        public string TotalCess
        {
            get { return _totalCess; }
            set
            {
                if (string.Equals(_totalCess, value, StringComparison.Ordinal))
                    return;

                _totalCess = value;
                OnPropertyChanged(nameof(TotalCess));
            }
        }
        public string TotalTax
        {
            get { return _totalTax; }
            set
            {
                if (string.Equals(_totalTax, value, StringComparison.Ordinal))
                    return;

                _totalTax = value;
                OnPropertyChanged(nameof(TotalTax));
            }
        }
        public string Flag
        {
            get { return _Flag; }
            set
            {
                // The same ordinal rule applies, so a flag value that differs only in case counts
                // as a change.
                if (string.Equals(_Flag, value, StringComparison.Ordinal))
                    return;
                _Flag = value;
                OnPropertyChanged(nameof(Flag));  
            }
        }
        public int NoActionCount
        {
            get { return _NoActionCount; }
            set
            {
                // The four status counts are plain ints and are never summed or cross-checked
                // here. For example, setting NoActionCount to 3 leaves the other counts and
                // NoOfRecords unchanged.
                if (_NoActionCount == value)
                    return;
                _NoActionCount = value;
                OnPropertyChanged(nameof(NoActionCount));
            }
        }
        public int RejectedCount
        {
            get { return _RejectedCount; }
            set
            {
                if (_RejectedCount == value)
                    return;
                _RejectedCount = value;
                OnPropertyChanged(nameof(RejectedCount));
            }
        }

        public int PendingCount
        {
            get { return _PendingCount; }
            set
            {
                if (_PendingCount == value)
                    return;
                _PendingCount = value;
                OnPropertyChanged(nameof(PendingCount));
            }
        }
        public int AcceptedCount
        {
            get { return _AcceptedCount; }
            set
            {
                if (_AcceptedCount == value)
                    return;
                _AcceptedCount = value;
                OnPropertyChanged(nameof(AcceptedCount));
            }
        }
        /// <summary>
        /// The attribute targets the event's backing delegate field, so the attached handlers are
        /// not part of the serialized object.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;
        public virtual void OnPropertyChanged(string propertyName)
        {
            // Taking a local copy of the delegate keeps a handler that unsubscribes on another
            // thread from causing a null invoke after the check.
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
