#region namespace list

using System.Data.Entity;

#endregion namespace list

namespace EvviTo.Core
{
    /// <summary>
    ///     Represents ORM model which serve as connectivity between Gstr2x Entities and database
    /// </summary>
    public class GSTR2XContext : DbContext
    {
        /// <summary>
        ///     Represents gstr2x
        /// </summary>
        public DbSet<Gstr2x> dbGstr2x { get; set; }

        /// <summary>
        ///     Represents tds
        /// </summary>
        public DbSet<Gstr2x.TdsCreditReceived> dbTds { get; set; }

        /// <summary>
        ///     Represents tdsa
        /// </summary>
        public DbSet<Gstr2x.TdsaCreditReceived> dbTdsa { get; set; }

        /// <summary>
        ///     Represents tcs
        /// </summary>
        public DbSet<Gstr2x.TcsCreditReceived> dbTcs { get; set; }

        /// <summary>
        ///     Represents tcsa
        /// </summary>
        public DbSet<Gstr2x.TcsaCreditReceived> dbTcsa { get; set; }

        /// <summary>
        ///     Represents GSTR2XSummary
        /// </summary>
        public DbSet<GSTR2XSummary> dbGstr2xSummary { get; set; }

        /// <summary>
        ///     Represents TdsCreditReceivedSummary
        /// </summary>
        public DbSet<GSTR2XSummary.TdsCreditReceivedSummary> dbTdsCreditReceivedSummary { get; set; }

        /// <summary>
        ///     Represents TdsaCreditReceivedSummary
        /// </summary>
        public DbSet<GSTR2XSummary.TdsaCreditReceivedSummary> dbTdsaCreditReceivedSummary { get; set; }

        /// <summary>
        ///     Represents TcsCreditReceivedSummary
        /// </summary>
        public DbSet<GSTR2XSummary.TcsCreditReceivedSummary> dbTcsCreditReceivedSummary { get; set; }

        /// <summary>
        ///     Represents TcsaCreditReceivedSummary
        /// </summary>
        public DbSet<GSTR2XSummary.TcsaCreditReceivedSummary> dbTcsaCreditReceivedSummary { get; set; }

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="CnStr">connection string</param>
        public GSTR2XContext(string CnStr) : base(CnStr)
        {
            // Passing null disables schema creation and model checks for this context type, so the
            // credit and summary tables must already exist and match the mappings; any mismatch
            // fails at query or save time.
            Database.SetInitializer<GSTR2XContext>(null);
        }
    }
}
