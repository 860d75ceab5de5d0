/*
 * Holds one panel's worth of summary values, counts and tax totals split into an available and a
 * not-available group, so that a bound view can show them and refresh as they change. Every
 * property setter follows the same order: compare the new value with its backing field, return if
 * they match, otherwise store it and then call OnPropertyChanged with the property's name. The
 * PropertyChanged event is the only state that subscribers share. No property depends on another,
 * and nothing here computes a total, so callers must set each value themselves.
 */
using System;
using System.ComponentModel;

namespace EvviTo.Core
{
    public class Gstr9_8ASummaryPanelModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Backing fields start as null for strings and 0 for numbers, and they stay that way until
        /// a caller sets them, so a view bound before the first assignment shows empty or zero
        /// values.
        /// </summary>
        private string _sectionTitle;
        private string _gstr2BFY;
        private int _NoOfItcAvblCount;
        private string _Flag;
        private double _totalItcAvblTaxableValue;
        private double _totalItcAvblIGST;
        private double _totalItcAvblCGST;
        private double _totalItcAvblSGST;
        private double _totalItcAvblCess;
        private double _noOfItcNotAvblCount;
        private double _totalItcNotAvblTaxableValue;
        private double _totalItcNotAvblIGST;
        private double _totalItcNotAvblCGST;
        private double _totalItcNotAvblSGST;
        private double _totalItcNotAvblCess;

        public string SectionTitle
        {
            get { return _sectionTitle; }
            set
            {
                // Ordinal comparison is case-sensitive, so "a" and "A" differ and raise an event.
                // Two nulls count as equal, so setting null on an unset title raises nothing.
                if (string.Equals(_sectionTitle, value, StringComparison.Ordinal))
                    return;

                // The field is stored before the event is raised, so a handler that reads
                // SectionTitle sees the new value.
                _sectionTitle = value;
                OnPropertyChanged(nameof(SectionTitle));
            }
        }
        public string GSTR2BFY
        {
            get { return _gstr2BFY; }
            set
            {
                if (string.Equals(_gstr2BFY, value, StringComparison.Ordinal))
                    return;

                _gstr2BFY = value;
                OnPropertyChanged(nameof(GSTR2BFY));
            }
        }
        public int NoOfItcAvblCount
        {
            get { return _NoOfItcAvblCount; }
            set
            {
                // Skipping equal values stops a two-way binding that writes back the same number
                // from raising repeated events.
                if (_NoOfItcAvblCount == value)
                    return;

                _NoOfItcAvblCount = value;
                OnPropertyChanged(nameof(NoOfItcAvblCount));
            }
        }
        public string Flag
        {
            get { return _Flag; }
            set
            {
                if (string.Equals(_Flag, value, StringComparison.Ordinal))
                    return;

                _Flag = value;
                OnPropertyChanged(nameof(Flag));
            }
        }
        public double TotalItcAvblTaxableValue
        {
            get { return _totalItcAvblTaxableValue; }
            set
            {
                // The check uses exact double equality, so 0.1 + 0.2 is not equal to 0.3 and
                // raises an event even though the two look the same when rounded. NaN never equals
                // itself, so assigning NaN raises an event every time.
                if (_totalItcAvblTaxableValue == value)
                    return;
                _totalItcAvblTaxableValue = value;
                OnPropertyChanged(nameof(TotalItcAvblTaxableValue)); 
            }
        }
        public double TotalItcAvblIGST
        {
            get { return _totalItcAvblIGST; }
            set
            {
                if (_totalItcAvblIGST == value)
                    return;
                _totalItcAvblIGST = value;
                OnPropertyChanged(nameof(TotalItcAvblIGST));  
            }
        }

        public double TotalItcAvblCGST
        {
            get { return _totalItcAvblCGST; }
            set
            {
                if (_totalItcAvblCGST == value)
                    return;
                _totalItcAvblCGST = value;
                OnPropertyChanged(nameof(TotalItcAvblCGST));  
            }
        }

        public double TotalItcAvblSGST
        {
            get { return _totalItcAvblSGST; }
            set
            {
                if (_totalItcAvblSGST == value)
                    return;
                _totalItcAvblSGST = value;
                OnPropertyChanged(nameof(TotalItcAvblSGST));  
            }
        }
        public double TotalItcAvblCess
        {
            get { return _totalItcAvblCess; }
            set
            {
                if (_totalItcAvblCess == value)
                    return;
                _totalItcAvblCess = value;
                OnPropertyChanged(nameof(TotalItcAvblCess));  
            }
        }
        /// <summary>
        /// Unlike NoOfItcAvblCount, this count is a double, so it accepts fractional values and
        /// follows the exact-equality rule above. Code that treats the two counts alike has to
        /// convert between them.
        /// </summary>
        public double NoOfItcNotAvblCount
        {
            get { return _noOfItcNotAvblCount; }
            set
            {
                if (_noOfItcNotAvblCount == value)
                    return;
                _noOfItcNotAvblCount = value;
                OnPropertyChanged(nameof(NoOfItcNotAvblCount));
            }
        }
        public double TotalItcNotAvblTaxableValue
        {
            get { return _totalItcNotAvblTaxableValue; }
            set
            {
                if (_totalItcNotAvblTaxableValue == value)
                    return;
                _totalItcNotAvblTaxableValue = value;
                OnPropertyChanged(nameof(TotalItcNotAvblTaxableValue));
            }
        }
        public double TotalItcNotAvblIGST
        {
            get { return _totalItcNotAvblIGST; }
            set
            {
                if (_totalItcNotAvblIGST == value)
                    return;
                _totalItcNotAvblIGST = value;
                OnPropertyChanged(nameof(TotalItcNotAvblIGST));
            }
        }

        public double TotalItcNotAvblCGST
        {
            get { return _totalItcNotAvblCGST; }
            set
            {
                if (_totalItcNotAvblCGST == value)
                    return;
                _totalItcNotAvblCGST = value;
                OnPropertyChanged(nameof(TotalItcNotAvblCGST));
            }
        }

        public double TotalItcNotAvblSGST
        {
            get { return _totalItcNotAvblSGST; }
            set
            {
                if (_totalItcNotAvblSGST == value)
                    return;
                _totalItcNotAvblSGST = value;
                OnPropertyChanged(nameof(TotalItcNotAvblSGST));
            }
        }
        public double TotalItcNotAvblCess
        {
            get { return _totalItcNotAvblCess; }
            set
            {
                if (_totalItcNotAvblCess == value)
                    return;
                _totalItcNotAvblCess = value;
                OnPropertyChanged(nameof(TotalItcNotAvblCess));
            }
        }
        /// <summary>
        /// The field: target puts the attribute on the event's compiler-generated delegate field,
        /// which keeps subscribers out of the serialized state.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The method is virtual, so a derived class can change how notification happens. It passes
        /// any string through unchecked, so a misspelled name silently fails to refresh the
        /// binding.
        /// </summary>
        public virtual void OnPropertyChanged(string propertyName)
        {
            // The handler is copied to a local first, so if the last subscriber detaches between
            // the null check and the call, the invoke does not hit a null delegate.
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
