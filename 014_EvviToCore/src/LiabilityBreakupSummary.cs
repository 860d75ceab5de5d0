/*
 * Holds one row of tax amounts, Igst, Cgst, Sgst, Cess and TotalTax, each paired with a byte flag,
 * plus a text description, and reports changes for data binding. Each setter compares the new
 * value with its backing field and, only when they differ, stores it and raises PropertyChanged
 * with the property name filled in by CallerMemberName.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.CompilerServices;

namespace EvviTo.Core
{
    public class LiabilityBreakupSummary : INotifyPropertyChanged
    {
        public string Description {
        get { return _description; }
        set
        {
            // Ordinal, case-sensitive comparison; two nulls count as equal, so no event is raised.
            if (string.Equals(_description, value))
                return;
            _description = value;
            OnPropertyChanged();
        }
    }

        public double Igst {
        get { return _igst; }
        set
        {
            // Double equality: NaN never equals itself, so assigning double.NaN raises
            // PropertyChanged on every call, while switching between 0.0 and -0.0 raises nothing
            // because they compare equal.
            if (_igst == value)
                return;
            _igst = value;
            OnPropertyChanged();
        }
    }

        /// <summary>
        /// Accepts any byte from 0 to 255 with no range check; only a change of value raises the
        /// event.
        /// </summary>
        public byte IgstMismatchFlag {
        get { return _igstMismatchFlag; }
        set
        {
            if (_igstMismatchFlag == value)
                return;
            _igstMismatchFlag = value;
            OnPropertyChanged();
        }
    }

        public double Cgst {
        get { return _cgst; }
        set
        {
            if (_cgst == value)
                return;
            _cgst = value;
            OnPropertyChanged();
        }
    }

        public byte CgstMismatchFlag {
        get { return _cgstMismatchFlag; }
        set
        {
            if (_cgstMismatchFlag == value)
                return;
            _cgstMismatchFlag = value;
            OnPropertyChanged();
        }
    }

        public double Sgst {
        get { return _sgst; }
        set
        {
            if (_sgst == value)
                return;
            _sgst = value;
            OnPropertyChanged();
        }
    }

        public byte SgstMismatchFlag {
        get { return _sgstMismatchFlag; }
        set
        {
            if (_sgstMismatchFlag == value)
                return;
            _sgstMismatchFlag = value;
            OnPropertyChanged();
        }
    }

        public double Cess {
        get { return _cess; }
        set
        {
            if (_cess == value)
                return;
            _cess = value;
            OnPropertyChanged();
        }
    }

        public byte CessMismatchFlag {
        get { return _cessMismatchFlag; }
        set
        {
            if (_cessMismatchFlag == value)
                return;
            _cessMismatchFlag = value;
            OnPropertyChanged();
        }
    }

        /// <summary>
        /// Stored, not computed: setting Igst, Cgst, Sgst or Cess leaves TotalTax and its event
        /// untouched.
        /// </summary>
        public double TotalTax {
        get { return _totalTax; }
        set
        {
            if (_totalTax == value)
                return;
            _totalTax = value;
            OnPropertyChanged();
        }
    }

        public byte TotalTaxMismatchFlag {
        get { return _totalTaxMismatchFlag; }
        set
        {
            if (_totalTaxMismatchFlag == value)
                return;
            _totalTaxMismatchFlag = value;
            OnPropertyChanged();
        }
    }

        #region Public Event

        [field: NonSerialized()]
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion
        #region Public Methods
        /// <summary>
        /// Copies the handler to a local before testing it, so an unsubscribe on another thread
        /// between check and call cannot cause a null invocation.
        /// </summary>
        public virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            var propertyChanged = PropertyChanged;
            if (propertyChanged != null)
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

        #region Private Members

        /// <summary>
        /// Fields start at 0 and the description at null, so a new row reads all zero amounts and
        /// flags.
        /// </summary>
        private string _description;
        private double _igst;
        private byte _igstMismatchFlag;
        private double _cgst;
        private byte _cgstMismatchFlag;
        private double _sgst;
        private byte _sgstMismatchFlag;
        private double _cess;
        private byte _cessMismatchFlag;
        private double _totalTax;
        private byte _totalTaxMismatchFlag;
        #endregion
    }
    
}
