/*
 * A change-notifying view model whose lowercase property names match the bindings ProgressControl
 * sets on itself. Each setter returns early when the value is unchanged, so PropertyChanged fires
 * only on real changes. As a result, the control re-stamps a last-action time only when the text
 * differs.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace EvviTo.Controls
{
    public class ProgressControlModel : INotifyPropertyChanged
    {
        private bool _inProgress;
        private string _progressText;
        private string _apiLastAction;
        private string _dbLastAction;

        public bool inProgress
        {
            get
            {
                // Returns the stored flag.
                return _inProgress as bool? ?? default(bool);
            }
            set
            {
                if (_inProgress == value)
                    return;
                _inProgress = value;
                OnPropertyChanged("inProgress");
            }
        }

        /// <summary>
        /// The busy flag under the name other screens use; it is inProgress.
        /// </summary>
        public bool IsBusy
        {
            // Both accessors go through inProgress, so a change raises PropertyChanged only with
            // the name "inProgress", never "IsBusy".
            get { return inProgress; }
            set { inProgress = value; }
        }

        public string progressText
        {
            get
            {
                return _progressText;
            }
            set
            {
                // Ordinal comparison, so a change in letter case alone counts as new text and
                // raises a notification.
                if (string.Equals(_progressText, value, System.StringComparison.Ordinal))
                    return;
                _progressText = value;
                OnPropertyChanged("progressText");
            }
        }

        public string apiLastAction
        {
            get
            {
                return _apiLastAction;
            }
            set
            {
                if (string.Equals(_apiLastAction, value, System.StringComparison.Ordinal))
                    return;
                _apiLastAction = value;
                OnPropertyChanged("apiLastAction");
            }
        }

        public string dbLastAction
        {
            get
            {
                return _dbLastAction;
            }
            set
            {
                if (string.Equals(_dbLastAction, value, System.StringComparison.Ordinal))
                    return;
                _dbLastAction = value;
                OnPropertyChanged("dbLastAction");
            }
        }

        /// <summary>
        /// The two action texts start as "" rather than null, so the control's coercion keeps them
        /// empty and their panels collapsed. progressText stays null. The inProgress assignment
        /// matches the field's default, so it returns early without an event.
        /// </summary>
        public ProgressControlModel()
        {
            inProgress = false;
            apiLastAction = "";
            dbLastAction = "";
        }

        #region NotifyPropertyChanged
        /// <summary>
        /// Keeps subscribers out of the model's serialized state.
        /// </summary>
        [field: System.NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Copying the delegate to a local first means a subscriber that unsubscribes between the
        /// null check and the call cannot cause a null invoke.
        /// </summary>
        public virtual void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (null != handler)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion NotifyPropertyChanged
    }
}
