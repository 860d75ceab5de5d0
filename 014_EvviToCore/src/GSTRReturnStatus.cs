/*
 * Holds a collection of ReturnStatusModel entries and raises PropertyChanged when the collection
 * reference is replaced.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace EvviTo.Core
{
    /// <summary>
    /// This Class Contain Property for the GSTR Return Status Get API Data 
    /// => GSTR Return Status GET Implementation
    /// </summary>
    public class GSTRReturnStatus : INotifyPropertyChanged
    {
        private ObservableCollection<ReturnStatusModel> returnStatusDetails;
        public virtual ObservableCollection<ReturnStatusModel> ReturnStatusDetails
        {
            get { return returnStatusDetails; }
            set
            {
                // object.Equals compares references here, so assigning the same instance raises
                // nothing. Items added to or removed from the collection never raise this class's
                // event.
                if (object.Equals(returnStatusDetails, value))
                {
                    return;
                }

                returnStatusDetails = value;
                OnPropertyChanged("ReturnStatusDetails");
            }
        }
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;
        public virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
