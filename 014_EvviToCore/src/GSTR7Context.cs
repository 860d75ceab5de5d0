/*
 * Exposes the GSTR7 records to Entity Framework as one unit of work, along with their nested TDS,
 * TDSA, cash-balance, return-summary and offset-liability types, so queries and SaveChanges over
 * these sets share one connection and one change tracker.
 */
using System.Data.Entity;
using EvviTo.Core;
using System.Data.SqlClient;

namespace EvviTo.Core
{
    public class GSTR7Context : DbContext
    {
        public DbSet<GSTR7> dbGSTR7 { get; set; }

        public DbSet<GSTR7.TDS> dbGSTR7TDS { get; set; }

        public DbSet<GSTR7.TDSA> dbGSTR7TDSA { get; set; }

        public DbSet<GSTR7.ITCCashBalanceDetails> dbGstr7ITCCashBalanceDetails { get; set; }

        public DbSet<GSTR7Return> dbGstr7Return { get; set; }

        public DbSet<GSTR7Return.Gstr7Summary> dbGstr7RetSummary { get; set; }

        public DbSet<GSTR7Return.Gstr7Summary.TDSReturn> dbGstr7RetTDSSummary { get; set; }

        public DbSet<GSTR7Return.Gstr7Summary.TDSAReturn> dbGstr7RetTDSASummary { get; set; }

        public DbSet<GSTR7Return.Gstr7Summary.TaxPayable> dbGstr7RetTaxPayableSummary { get; set; }

        public DbSet<GSTR7Return.Gstr7Summary.TaxPaid> dbGstr4RetTaxPaidSummary { get; set; }

        public DbSet<GSTR7Return.OffsetLiability> dbGstr7RetOffsetLiability { get; set; }

        /// <summary>
        /// Passing null as the initializer stops Entity Framework from creating, migrating or
        /// checking the database, so every mapped table must already exist with matching columns.
        /// </summary>
        public GSTR7Context(string CnStr) : base(CnStr) { Database.SetInitializer<GSTR7Context>(null); }
    }
}
