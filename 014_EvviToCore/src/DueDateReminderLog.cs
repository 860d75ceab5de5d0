/*
 * Holds one log entry for a reminder, using the same pattern as the reminder details model: each
 * setter ignores a value equal to the current one, and otherwise stores it and raises
 * PropertyChanged through OnPropertyChanged. The entry maps to the DueDateReminderLog table with
 * Id as its key. ReminderId is a plain int with no navigation property linking it to a reminder
 * object, and ClientName has no column.
 */
namespace EvviTo.Core
{
    using System;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    /// <summary>
    /// Model for the due date reminder log.
    /// </summary>
    [Table("DueDateReminderLog")]
    public class DueDateReminderLog : INotifyPropertyChanged
    {
        /// <summary>
        /// These private fields are written only by the setters below, so every stored change
        /// reaches listeners through the event.
        /// </summary>
        private int id;
        private int reminderId;
        private string category;
        private DateTime? logDate;
        private int clientId;
        private string clientName;
        private string message;

        /// <summary>
        /// Gets or sets current Id.
        /// </summary>
        [Key]
        public int Id
        {
            get
            {
                return this.id;
            }

            set
            {
                // The field starts at 0, so setting Id to 0 on a new entry returns here and raises
                // nothing.
                if (this.id == value)
                {
                    return;
                }
                this.id = value;
                this.OnPropertyChanged("Id");
            }
        }

        /// <summary>
        /// Gets or sets ReminderId.
        /// </summary>
        [Required]
        public int ReminderId
        {
            get
            {
                return this.reminderId;
            }

            set
            {
                // ReminderId is a non-nullable int, so Required never sees null and 0 still passes
                // validation.
                if (this.reminderId == value)
                {
                    return;
                }
                this.reminderId = value;
                this.OnPropertyChanged("ReminderId");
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
        /// Gets or sets LogDate.
        /// </summary>
        public DateTime? LogDate
        {
            get
            {
                return this.logDate;
            }

            set
            {
                // Nullable.Equals makes null to null a no-op, while null to a date, or one date to
                // a different one, stores the value and raises the event.
                if (Nullable.Equals(this.logDate, value))
                {
                    return;
                }
                this.logDate = value;
                this.OnPropertyChanged("LogDate");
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

        /// <summary>
        /// NotMapped leaves ClientName out of the table, so it is never saved and is null on a
        /// loaded entry until other code sets it.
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
                if (string.Equals(this.clientName, value, StringComparison.Ordinal))
                {
                    return;
                }
                this.clientName = value;
                this.OnPropertyChanged("ClientName");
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
                // Ordinal comparison counts a change of case as a change, and two nulls compare
                // equal.
                if (string.Equals(this.message, value, StringComparison.Ordinal))
                {
                    return;
                }
                this.message = value;
                this.OnPropertyChanged("Message");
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
            // Without subscribers the event field is null, and this check skips the call instead
            // of throwing.
            if (this.PropertyChanged != null)
            {
                // Handlers run synchronously after the field has been updated, and an exception
                // from a handler propagates out of the setter that called here.
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
