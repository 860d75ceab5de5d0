/*
 * Bindable item types for reconciliation lists. ReconcilationListItem carries three strings: a
 * CTIN, an invoice-or-note number and its type. GSTR2B2BReconciliation carries a status, an action
 * flag, supplier identity, invoice number and type, plus a collection of GSTR2B2BReconcile
 * entries. In both classes each setter compares the new value with the stored one and, on a
 * change, stores it and calls OnPropertyChanged with the property name. Bound grids therefore
 * refresh only for real changes.
 */
using Syncfusion.Licensing;
using Syncfusion.UI.Xaml.Grid;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using EvviTo.Controls.Common;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Each instance raises its own PropertyChanged, so a view must subscribe per item to see
    /// changes.
    /// </summary>
    public class ReconcilationListItem : INotifyPropertyChanged
    {
        private string _CTIN;
        private string _InvOrNoteNo;
        private string _InvOrNoteType;

        public string CTIN
        {
            get
            {
                return _CTIN;
            }

            set
            {
                // The comparison is ordinal, so the CTIN values "abc" and "ABC" count as
                // different. Null and "" also count as different, so each such change raises the
                // event.
                if (string.Equals(_CTIN, value, StringComparison.Ordinal))
                    return;
                _CTIN = value;
                OnPropertyChanged("CTIN");
            }
        }

        public string InvOrNoteNo
        {
            get
            {
                return _InvOrNoteNo;
            }

            set
            {
                if (string.Equals(_InvOrNoteNo, value, StringComparison.Ordinal))
                    return;
                _InvOrNoteNo = value;
                OnPropertyChanged("InvOrNoteNo");
            }
        }

        public string InvOrNoteType
        {
            get
            {
                return _InvOrNoteType;
            }

            set
            {
                if (string.Equals(_InvOrNoteType, value, StringComparison.Ordinal))
                    return;
                _InvOrNoteType = value;
                OnPropertyChanged("InvOrNoteType");
            }
        }
        #region "INotifyPropertyChanged Implementation"

        /// <summary>
        /// This keeps the compiler-generated delegate field out of serializers that honour
        /// NonSerialized, so the subscribers are not serialized with the item.
        /// </summary>
        [field: NonSerializedAttribute()]
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        public virtual void OnPropertyChanged(string propertyName)
        {
            // The event is read into a local once, so the null check and the call see the same
            // delegate even if another thread unsubscribes in between.
            System.ComponentModel.PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }

    /// <summary>
    /// One reconciliation row with a status, an action flag, supplier and invoice details, and the
    /// row's list of GSTR2B2BReconcile entries.
    /// </summary>
    public class GSTR2B2BReconciliation : INotifyPropertyChanged
    {
        private string _ReconcilationStatus;
        private string _ActionFlag;
        private string _CTIN;
        private string _SupplierName;
        private string _InvoiceNum;
        private string _InvoiceType;

        /// <summary>
        /// The field stays null until the b2bReconsile setter assigns a collection, so readers must
        /// handle null.
        /// </summary>
        private ObservableCollection<GSTR2B2BReconcile> _b2bReconsile;

        public string ReconcilationStatus
        {
            get
            {
                return _ReconcilationStatus;
            }

            set
            {
                if (string.Equals(_ReconcilationStatus, value, StringComparison.Ordinal))
                    return;
                _ReconcilationStatus = value;
                OnPropertyChanged("ReconcilationStatus");
            }
        }

        public string ActionFlag
        {
            get
            {
                return _ActionFlag;
            }

            set
            {
                if (string.Equals(_ActionFlag, value, StringComparison.Ordinal))
                    return;
                _ActionFlag = value;
                OnPropertyChanged("ActionFlag");
            }
        }

        public string CTIN
        {
            get
            {
                return _CTIN;
            }

            set
            {
                if (string.Equals(_CTIN, value, StringComparison.Ordinal))
                    return;
                _CTIN = value;
                OnPropertyChanged("CTIN");
            }
        }

        public string SupplierName
        {
            get
            {
                return _SupplierName;
            }

            set
            {
                if (string.Equals(_SupplierName, value, StringComparison.Ordinal))
                    return;
                _SupplierName = value;
                OnPropertyChanged("SupplierName");
            }
        }

        public string InvoiceNum
        {
            get
            {
                return _InvoiceNum;
            }

            set
            {
                if (string.Equals(_InvoiceNum, value, StringComparison.Ordinal))
                    return;
                _InvoiceNum = value;
                OnPropertyChanged("InvoiceNum");
            }
        }

        public string InvoiceType
        {
            get
            {
                return _InvoiceType;
            }

            set
            {
                if (string.Equals(_InvoiceType, value, StringComparison.Ordinal))
                    return;
                _InvoiceType = value;
                OnPropertyChanged("InvoiceType");
            }
        }
        /// <summary>
        /// The property is virtual, so a derived class may replace the accessors. An override that
        /// skips OnPropertyChanged stops views from noticing a swapped collection.
        /// </summary>
        public virtual ObservableCollection<GSTR2B2BReconcile> b2bReconsile
        {
            get
            {
                return _b2bReconsile;
            }
            set
            {
                // object.Equals treats the same instance, or two nulls, as equal, so reassigning
                // the current collection raises nothing. Adding or removing items is reported by
                // the collection's own CollectionChanged, not by this class.
                if (object.Equals(_b2bReconsile, value))
                {
                    return;
                }
                _b2bReconsile = value;
                OnPropertyChanged("b2bReconsile");
            }
        }

        #region "INotifyPropertyChanged Implementation"

        [field: NonSerializedAttribute()]
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        public virtual void OnPropertyChanged(string propertyName)
        {
            System.ComponentModel.PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}
