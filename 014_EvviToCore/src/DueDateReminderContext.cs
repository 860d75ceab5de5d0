/*
 * Entity Framework context for due-date reminder headers, details and log entries; with no
 * argument it opens on "Master", and it never initializes the database schema.
 */
using System.Data.Entity;

namespace EvviTo.Core
{


    #region ComplaincesReminders
    public class DueDateReminderContext : DbContext
    {

        public DbSet<DueDateReminderMain> dbDueDateReminderMain { get; set; }
        public DbSet<DueDateReminderDetails> dbDueDateReminderDetails { get; set; }
        public DbSet<DueDateReminderLog> dbDueDateReminderLog { get; set; }

        public DueDateReminderContext(string CnStr = "Master") : base(CnStr)
        {
            System.Data.Entity.Database.SetInitializer<DueDateReminderContext>(null);
        }
    }

    #endregion
}
