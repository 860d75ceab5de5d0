/*
 * Holds one reminder record as an object that announces its own changes. Each property setter
 * compares the new value with its backing field and returns early when they match; otherwise it
 * stores the value and calls OnPropertyChanged with the property's name, which raises
 * PropertyChanged for any subscribers. The Table, Key, Required and NotMapped attributes tell
 * Entity Framework which table the class maps to, which property is the key and which properties
 * have no column. No property reads another, so setters may be called in any order.
 */
namespace EvviTo.Core
{
    using System;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    /// <summary>
    /// Model for the due date reminder details.
    /// </summary>
    [Table("DueDateReminderDetails")]
    public class DueDateReminderDetails : INotifyPropertyChanged
    {
        /// <summary>
        /// These private fields are written only by the property setters below, so each stored
        /// change goes through the equality check and the change event.
        /// </summary>
        private int reminderId;
        private int notificationId;
        private int clientId;
        private bool isEnable;
        private string clientName;
        private string title;
        private string category;
        private string description;
        private string aYFY;
        private string returnFrequency;
        private string returnPeriod;
        private string dueMonth;
        private int dueDate;
        private string message;
        private string sampleMessage;
        private int reminderStartBeforeNoOfDays;
        private DateTime? reminderDate;

        /// <summary>
        /// Gets or sets ReminderId.
        /// </summary>
        [Key]
        public int ReminderId
        {
            get
            {
                return this.reminderId;
            }

            set
            {
                // The early return keeps an unchanged value from raising PropertyChanged, so
                // listeners hear only real changes; for example, setting ReminderId to 5 twice
                // stores it and raises the event once.
                if (this.reminderId == value)
                {
                    return;
                }
                this.reminderId = value;
                // The string must match the property name exactly, because listeners receive only
                // this text; renaming the property without updating it leaves listeners waiting
                // for a name that is never raised.
                this.OnPropertyChanged("ReminderId");
            }
        }

        /// <summary>
        /// Gets or sets NotificationId for each notification.
        /// </summary>
        [Required]
        public int NotificationId
        {
            get
            {
                return this.notificationId;
            }

            set
            {
                // NotificationId is a non-nullable int, so the Required attribute never sees null
                // and a value of 0 still passes validation.
                if (this.notificationId == value)
                {
                    return;
                }
                this.notificationId = value;
                this.OnPropertyChanged("NotificationId");
            }
        }

        public int ClientId
        {
            get
            {
                return this.clientId;
            }

            set
            {
                if (this.clientId == value)
                {
                    return;
                }
                this.clientId = value;
                this.OnPropertyChanged("ClientId");
            }
        }

        public bool IsEnable
        {
            get
            {
                return this.isEnable;
            }

            set
            {
                if (this.isEnable == value)
                {
                    return;
                }
                this.isEnable = value;
                this.OnPropertyChanged("IsEnable");
            }
        }

        /// <summary>
        /// NotMapped gives ClientName no column, so Entity Framework neither loads nor saves it; it
        /// stays null on a loaded entity until other code sets it.
        /// </summary>
        [NotMapped]
        public string ClientName
        {
            get
            {
                return this.clientName;
            }

            set
            {
                // Ordinal comparison counts a change of case as a change, so going from "Abc" to
                // "abc" stores the value and raises the event; two nulls compare equal, while null
                // against any string counts as a change.
                if (string.Equals(this.clientName, value, StringComparison.Ordinal))
                {
                    return;
                }
                this.clientName = value;
                this.OnPropertyChanged("ClientName");
            }
        }

        public string Title
        {
            get
            {
                return this.title;
            }

            set
            {
                if (string.Equals(this.title, value, StringComparison.Ordinal))
                {
                    return;
                }
                this.title = value;
                this.OnPropertyChanged("Title");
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
                if (string.Equals(this.category, value, StringComparison.Ordinal))
                {
                    return;
                }
                this.category = value;
                this.OnPropertyChanged("Category");
            }
        }

        /// <summary>
        /// Gets or sets Description.
        /// </summary>
        public string Description
        {
            get
            {
                return this.description;
            }

            set
            {
                if (string.Equals(this.description, value, StringComparison.Ordinal))
                {
                    return;
                }
                this.description = value;
                this.OnPropertyChanged("Description");
            }
        }

        /// <summary>
        /// Gets or sets AYFY.
        /// </summary>
        public string AYFY
        {
            get
            {
                return this.aYFY;
            }

            set
            {
                if (string.Equals(this.aYFY, value, StringComparison.Ordinal))
                {
                    return;
                }
                this.aYFY = value;
                this.OnPropertyChanged("AYFY");
            }
        }

        /// <summary>
        /// Gets or sets ReturnFrequency.
        /// </summary>
        public string ReturnFrequency
        {
            get
            {
                return this.returnFrequency;
            }

            set
            {
                if (string.Equals(this.returnFrequency, value, StringComparison.Ordinal))
                {
                    return;
                }
                this.returnFrequency = value;
                this.OnPropertyChanged("ReturnFrequency");
            }
        }

        /// <summary>
        /// Gets or sets ReturnPeriod.
        /// </summary>
        public string ReturnPeriod
        {
            get
            {
                return this.returnPeriod;
            }

            set
            {
                if (string.Equals(this.returnPeriod, value, StringComparison.Ordinal))
                {
                    return;
                }
                this.returnPeriod = value;
                this.OnPropertyChanged("ReturnPeriod");
            }
        }

        /// <summary>
        /// Gets or sets DueMonth.
        /// </summary>
        public string DueMonth
        {
            get
            {
                return this.dueMonth;
            }

            set
            {
                if (string.Equals(this.dueMonth, value, StringComparison.Ordinal))
                {
                    return;
                }
                this.dueMonth = value;
                this.OnPropertyChanged("DueMonth");
            }
        }

        /// <summary>
        /// Gets or sets DueDate.
        /// </summary>
        public int DueDate
        {
            get
            {
                return this.dueDate;
            }

            set
            {
                // No range check is made, so any int, including 0 or a negative number, is stored
                // and announced as given.
                if (this.dueDate == value)
                {
                    return;
                }
                this.dueDate = value;
                this.OnPropertyChanged("DueDate");
            }
        }

        /// <summary>
        /// Gets or sets Message.
        /// </summary>
        public string Message
        {
            get
            {
                return this.message;
            }

            set
            {
                if (string.Equals(this.message, value, StringComparison.Ordinal))
                {
                    return;
                }
                this.message = value;
                this.OnPropertyChanged("Message");
            }
        }

        /// <summary>
        /// Gets or sets SampleMessage.
        /// </summary>
        [NotMapped]
        public string SampleMessage
        {
            get
            {
                return this.sampleMessage;
            }

            set
            {
                // Like ClientName, SampleMessage is NotMapped and lives only in memory, while
                // Message beside it has a column and is saved.
                if (string.Equals(this.sampleMessage, value, StringComparison.Ordinal))
                {
                    return;
                }
                this.sampleMessage = value;
                this.OnPropertyChanged("SampleMessage");
            }
        }

        /// <summary>
        /// Gets or sets ReminderStartBeforeNoOfDays.
        /// </summary>
        public int ReminderStartBeforeNoOfDays
        {
            get
            {
                return this.reminderStartBeforeNoOfDays;
            }

            set
            {
                // As with DueDate, the setter accepts any int, including negatives, without a
                // range check.
                if (this.reminderStartBeforeNoOfDays == value)
                {
                    return;
                }
                this.reminderStartBeforeNoOfDays = value;
                this.OnPropertyChanged("ReminderStartBeforeNoOfDays");
            }
        }

        /// <summary>
        /// Gets or sets ReminderDate.
        /// </summary>
        public DateTime? ReminderDate
        {
            get
            {
                return this.reminderDate;
            }

            set
            {
                // Nullable.Equals treats two nulls as equal and compares the dates only when both
                // have a value, so null to null raises nothing and null to a date raises the
                // event; DateTime equality ignores Kind, so a value with the same ticks but a
                // different Kind counts as unchanged.
                if (Nullable.Equals(this.reminderDate, value))
                {
                    return;
                }
                this.reminderDate = value;
                this.OnPropertyChanged("ReminderDate");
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
            // With no subscribers the event field is null, so this check turns the call into a
            // no-op instead of a NullReferenceException; the method is virtual, so an override
            // affects every property, because each setter routes its notice through here.
            if (this.PropertyChanged != null)
            {
                // Handlers run at once on the setter's thread after the field has been updated, so
                // a handler reading the property sees the new value, and an exception thrown by a
                // handler propagates out of the setter.
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
