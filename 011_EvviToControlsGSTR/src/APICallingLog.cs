/*
 * Holds one logged result of an API call as eight bindable values: return period, REST status
 * code, response category, schedule name, success flag, error code, raw response and required
 * action. Each setter compares the new value with the stored one and returns early when they
 * match. Otherwise it stores the value and calls OnPropertyChanged with the property's own name,
 * so bound views refresh only on real changes. No property depends on another, so they can be set
 * in any order.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace EvviTo.Controls.GSTR
{
    public class APICallingLog : INotifyPropertyChanged
    {
        private string _retPeriod;
        private string _restResponseStatusCode;
        private string _responseCategory;
        private string _scheduleName;
        /// <summary>
        /// Stored as a byte, not a bool, so it can hold any value from 0 to 255; it stays 0 until
        /// the setter is given another value.
        /// </summary>
        private byte _isSuccess;
        private string _errorCode;
        private string _response;
        private string _actionRequired;
        public string RetPeriod
        {
            get
            {
                return _retPeriod;
            }

            set
            {
                // Ordinal comparison matches exact characters with no culture or case folding. Two
                // nulls count as equal, so assigning null to an unset property raises nothing.
                // Null and "" differ, so setting "" on an unset property raises the event once.
                // "ab" and "AB" also differ.
                if (string.Equals(_retPeriod, value, StringComparison.Ordinal))
                    return;
                _retPeriod = value;
                OnPropertyChanged("RetPeriod");
            }
        }

        public string RestResponseStatusCode
        {
            get
            {
                return _restResponseStatusCode;
            }

            set
            {
                if (string.Equals(_restResponseStatusCode, value, StringComparison.Ordinal))
                    return;
                _restResponseStatusCode = value;
                OnPropertyChanged("RestResponseStatusCode");
            }
        }

        public string ResponseCategory
        {
            get
            {
                return _responseCategory;
            }

            set
            {
                if (string.Equals(_responseCategory, value, StringComparison.Ordinal))
                    return;
                _responseCategory = value;
                OnPropertyChanged("ResponseCategory");
            }
        }

        public string ScheduleName
        {
            get
            {
                return _scheduleName;
            }

            set
            {
                if (string.Equals(_scheduleName, value, StringComparison.Ordinal))
                    return;
                _scheduleName = value;
                OnPropertyChanged("ScheduleName");
            }
        }

        public byte IsSuccess
        {
            get
            {
                return _isSuccess;
            }

            set
            {
                // Byte equality decides this, so assigning 1 twice raises IsSuccess only the first
                // time.
                if (_isSuccess == value)
                    return;
                _isSuccess = value;
                OnPropertyChanged("IsSuccess");
            }
        }

        public string ErrorCode
        {
            get
            {
                return _errorCode;
            }

            set
            {
                if (string.Equals(_errorCode, value, StringComparison.Ordinal))
                    return;
                _errorCode = value;
                OnPropertyChanged("ErrorCode");
            }
        }

        public string Response
        {
            get
            {
                return _response;
            }

            set
            {
                if (string.Equals(_response, value, StringComparison.Ordinal))
                    return;
                _response = value;
                OnPropertyChanged("Response");
            }
        }

        public string ActionRequired
        {
            get
            {
                return _actionRequired;
            }

            set
            {
                if (string.Equals(_actionRequired, value, StringComparison.Ordinal))
                    return;
                _actionRequired = value;
                OnPropertyChanged("ActionRequired");
            }
        }

        #region "INotifyPropertyChanged Implementation"

        /// <summary>
        /// The field: target puts NonSerialized on the event's hidden delegate field. Binary
        /// serializers that honour the attribute then skip subscribers instead of trying to
        /// serialize them.
        /// </summary>
        [field: NonSerializedAttribute()]
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        public virtual void OnPropertyChanged(string propertyName)
        {
            // The handler is copied to a local first, so an unsubscribe on another thread between
            // the null check and the call cannot leave a null delegate to invoke.
            System.ComponentModel.PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}
