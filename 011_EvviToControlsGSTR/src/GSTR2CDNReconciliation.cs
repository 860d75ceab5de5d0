/*
 * A bindable credit/debit-note reconciliation row. It holds a status, an action flag, a CTIN,
 * supplier name, note type and number, and a collection of GSTR2CDNReconcile entries. Each setter
 * returns early when the new value equals the stored one. Otherwise it stores the value and calls
 * OnPropertyChanged with the matching property name.
 */
using Syncfusion.Licensing;
using Syncfusion.UI.Xaml.Grid;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using EvviTo.Controls.Common;

namespace EvviTo.Controls.GSTR
{
    public class GSTR2CDNReconciliation : INotifyPropertyChanged
    {
        private string _ReconcilationStatus;
        private string _ActionFlag;
        private string _CTIN;

        private string _SupplierName;
        private string _NoteType;
        private string _NoteNum;

        /// <summary>
        /// The field is null until a collection is assigned through cdnReconsile.
        /// </summary>
        private ObservableCollection<GSTR2CDNReconcile> _cdnReconsile;

        public string ReconcilationStatus
        {
            get
            {
                return _ReconcilationStatus;
            }

            set
            {
                // Ordinal comparison means only an exact character change raises
                // ReconcilationStatus. Setting null when it is already null raises nothing.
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

        public string NoteType
        {
            get
            {
                return _NoteType;
            }

            set
            {
                if (string.Equals(_NoteType, value, StringComparison.Ordinal))
                    return;
                _NoteType = value;
                OnPropertyChanged("NoteType");
            }
        }

        public string NoteNum
        {
            get
            {
                return _NoteNum;
            }

            set
            {
                if (string.Equals(_NoteNum, value, StringComparison.Ordinal))
                    return;
                _NoteNum = value;
                OnPropertyChanged("NoteNum");
            }
        }
        
        /// <summary>
        /// This property is virtual like its counterpart in the B2B class. Overrides must still
        /// raise cdnReconsile for bound views to pick up a new collection.
        /// </summary>
        public virtual ObservableCollection<GSTR2CDNReconcile> cdnReconsile
        {
            get
            {
                return _cdnReconsile;
            }
            set
            {
                // Assigning the same collection instance again returns here. Item changes inside
                // it come only through its own CollectionChanged.
                if (object.Equals(_cdnReconsile, value))
                {
                    return;
                }
                _cdnReconsile = value;
                OnPropertyChanged("cdnReconsile");
            }
        }

        #region "INotifyPropertyChanged Implementation"

        [field: NonSerializedAttribute()]
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        public virtual void OnPropertyChanged(string propertyName)
        {
            // The handler is captured in a local before the null check, so a concurrent
            // unsubscribe cannot turn the call into a null invocation.
            System.ComponentModel.PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}
