namespace EvviTo.Core
{
    using System;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    /// <summary>
    /// Model for the due date reminder settings of a category.
    /// </summary>
    [Table("DueDateReminderMain")]
    public class DueDateReminderMain : INotifyPropertyChanged
    {
        /// <summary>
        /// Backing fields are written only through the setters below, so each real change raises
        /// exactly one PropertyChanged notification.
        /// </summary>
        private int notificationId;
        private string category;
        private bool checkAlertOnSoftwareOpen;
        private bool showNotificationInMsgBox;

        /// <summary>
        /// Gets or sets NotificationId for each notification.
        /// </summary>
        [Key]
        public int NotificationId
        {
            get
            {
                return this.notificationId;
            }

            set
            {
                // Assigning the same id again returns early, so bound views see no notification
                // when nothing changed.
                if (this.notificationId == value)
                {
                    return;
                }
                // The field is updated before the event is raised, so handlers that read
                // NotificationId get the new value.
                this.notificationId = value;
                this.OnPropertyChanged("NotificationId");
            }
        }

        /// <summary>
        /// Gets or sets category.
        /// </summary>
        public string Category
        {
            get
            {
                return this.category;
            }

            set
            {
                // The comparison is ordinal, so a change only in letter case still counts as a
                // change and raises the event. Two nulls compare equal and raise nothing.
                if (string.Equals(this.category, value, StringComparison.Ordinal))
                {
                    return;
                }
                this.category = value;
                this.OnPropertyChanged("Category");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating wheather the category should
        /// ask alert box on software startup.
        /// </summary>
        public bool CheckAlertOnSoftwareOpen
        {
            get
            {
                return this.checkAlertOnSoftwareOpen;
            }

            set
            {
                // This early return keeps repeated assignments of the same flag from raising the
                // event again.
                if (this.checkAlertOnSoftwareOpen == value)
                {
                    return;
                }
                this.checkAlertOnSoftwareOpen = value;
                this.OnPropertyChanged("CheckAlertOnSoftwareOpen");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating wheather the category should
        /// show a message box on software startup.
        /// </summary>
        public bool ShowNotificationInMsgBox
        {
            get
            {
                return this.showNotificationInMsgBox;
            }

            set
            {
                if (this.showNotificationInMsgBox == value)
                {
                    return;
                }
                this.showNotificationInMsgBox = value;
                this.OnPropertyChanged("ShowNotificationInMsgBox");
            }
        }

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the <see cref="PropertyChanged"/> event.
        /// </summary>
        /// <param name="propertyName">Name of the property that changed.</param>
        public virtual void OnPropertyChanged(string propertyName)
        {
            // With no subscribers the event is null, and invoking it would throw, so this check is
            // needed.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
