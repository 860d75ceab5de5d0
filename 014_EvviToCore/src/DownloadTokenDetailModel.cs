/*
 * Holds one row of the DownloadTokenDetail table as a bindable entity. Each property keeps a
 * private backing field, and its setter writes the field and raises PropertyChanged only when the
 * new value differs from the stored one. The data annotations tell the database mapper which table
 * and key to use, and tell formatting-aware display code how to show the token date.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using EvviTo.API;

namespace EvviTo.Core
{
    /// <summary>
    /// Maps the class to the DownloadTokenDetail table by name, so renaming the class does not
    /// change the table it reads from or writes to.
    /// </summary>
    [Table("DownloadTokenDetail")]
    public class DownloadTokenDetailModel : INotifyPropertyChanged
    {
        private int _id;
        private int _clientId;
        private DateTime? _tokenDate;
        private string _gstin;
        private string _formName;
        private string _filingPeriod;
        private string _tokenNo;
        private string _estimatedTime;

        /// <summary>
        /// Primary key of the mapped table; compared as a plain int, so assigning the same number
        /// again raises no event.
        /// </summary>
        [Key]
        public int Id
        {
            get
            {
                return _id;
            }

            set
            {
                // Returning early on an equal value avoids redundant PropertyChanged events, so
                // bound views do not refresh for assignments that change nothing.
                if (_id == value)
                {
                    return;
                }
                _id = value;
                OnPropertyChanged("Id");
            }
        }
        public int ClientId
        {
            get
            {
                return _clientId;
            }

            set
            {
                if (_clientId == value)
                {
                    return;
                }
                _clientId = value;
                OnPropertyChanged("ClientId");
            }
        }

        /// <summary>
        /// Only display code that reads DisplayFormatAttribute applies this pattern: two-digit day,
        /// two-digit month, four-digit year, joined by dashes. ApplyFormatInEditMode is not set, so
        /// edit fields ignore it, and the stored DateTime keeps any time part.
        /// </summary>
        [DisplayFormat(DataFormatString = "dd-MM-yyyy")]
        public DateTime? TokenDate
        {
            get
            {
                return _tokenDate;
            }

            set
            {
                // Lifted nullable comparison: null against null returns early, while null against
                // any date, or two different dates, counts as a change and raises TokenDate.
                if (_tokenDate == value)
                {
                    return;
                }
                _tokenDate = value;
                OnPropertyChanged("TokenDate");
            }
        }
        public string GSTIN
        {
            get
            {
                return _gstin;
            }

            set
            {
                // Ordinal comparison matches exact characters, so a change in letter case alone
                // still raises GSTIN; null against null is equal and returns early.
                if (String.Equals(_gstin, value, StringComparison.Ordinal))
                {
                    return;
                }
                _gstin = value;
                OnPropertyChanged("GSTIN");
            }
        }
        public string FormName
        {
            get
            {
                return _formName;
            }

            set
            {
                if (String.Equals(_formName, value, StringComparison.Ordinal))
                {
                    return;
                }
                _formName = value;
                OnPropertyChanged("FormName");
            }
        }
        public string FilingPeriod
        {
            get
            {
                return _filingPeriod;
            }

            set
            {
                if (String.Equals(_filingPeriod, value, StringComparison.Ordinal))
                {
                    return;
                }
                _filingPeriod = value;
                OnPropertyChanged("FilingPeriod");
            }
        }
        public string TokenNo
        {
            get
            {
                return _tokenNo;
            }

            set
            {
                if (String.Equals(_tokenNo, value, StringComparison.Ordinal))
                {
                    return;
                }
                _tokenNo = value;
                OnPropertyChanged("TokenNo");
            }
        } 
        public string EstimatedTime
        {
            get
            {
                return _estimatedTime;
            }

            set
            {
                if (String.Equals(_estimatedTime, value, StringComparison.Ordinal))
                {
                    return;
                }
                _estimatedTime = value;
                OnPropertyChanged("EstimatedTime");
            }
        }
        #region Event        
        /// <summary>
        /// The field: target puts NonSerialized on the compiler-generated delegate field behind the
        /// event, so a formatter that honours it skips the subscribers instead of serializing the
        /// listening objects.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        public virtual void OnPropertyChanged(string propertyName)
        {
            // Copying the delegate to a local first means an unsubscribe on another thread between
            // the null check and the call cannot turn the call into a NullReferenceException.
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion Event
    }
}
