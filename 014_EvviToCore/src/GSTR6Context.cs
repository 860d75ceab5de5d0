using System.Data.Entity;

namespace EvviTo.Core
{
    /// <summary>
    ///     Represents ORM model which serve as connectivity between Gstr6 Entities and database
    /// </summary>
    public class GSTR6Context : DbContext
    {
        /// <summary>
        ///     Represents GSTR-6
        /// </summary>
        public DbSet<Gstr6> dbGstr6 { get; set; }
         
        /// <summary>
        /// Represents database connection object of <see cref="Gstr6.B2BInv"/> entity
        /// </summary>
        public DbSet<Gstr6.B2BInv> dbGstr6B2BInv { get; set; }

        /// <summary>
        /// Represents database connection object of <see cref="Gstr6.CDN"/> entity
        /// </summary>
        public DbSet<Gstr6.CDN> dbGstr6CDN { get; set; }

        /// <summary>
        /// Represents database connection object of <see cref="Gstr6.ISD"/> entity
        /// </summary>
        public DbSet<Gstr6.ISD> dbGstr6ISD { get; set; }

        /// <summary>
        /// Represents database connection object of <see cref="Gstr6.B2BAInv"/> entity
        /// </summary>
        public DbSet<Gstr6.B2BAInv> dbGstr6B2BAInv { get; set; }

        /// <summary>
        /// Represents database connection object of <see cref="Gstr6.CDNA"/> entity
        /// </summary>
        public DbSet<Gstr6.CDNA> dbGstr6CDNA { get; set; }

        /// <summary>
        /// Represents database connection object of <see cref="Gstr6.ISDA"/> entity
        /// </summary>
        public DbSet<Gstr6.ISDA> dbGstr6ISDA { get; set; }

        /// <summary>
        /// Represents database connection object of <see cref="Gstr6.CashBalanceDetails"/>  entity
        /// </summary>
        public DbSet<Gstr6.CashBalanceDetails> dbGstr6CashBalanceDetails { get; set; }

        /// <summary>
        ///     Represents database connection object of <see cref="Gstr6Return" /> entity
        /// </summary>
        public DbSet<Gstr6Return> dbGstr6Return { get; set; }

        /// <summary>
        /// Represents database connection object of <see cref="Gstr6Return.Gstr6Summary"/> entity
        /// </summary>
        public DbSet<Gstr6Return.Gstr6Summary> dbGstr6RetSummary { get; set; }

        /// <summary>
        /// Represents database connection object of <see cref="Gstr6Return.Gstr6Summary.SectionSummary"/>  entity
        /// </summary>
        public DbSet<Gstr6Return.Gstr6Summary.SectionSummary> dbGstr6RetSecSummary { get; set; }

        /// <summary>
        /// Represents database connection object of <see cref="Gstr6Return.Gstr6Summary.SectionSummary.CounterPartySummary"/>  entity
        /// </summary>
        public DbSet<Gstr6Return.Gstr6Summary.SectionSummary.CounterPartySummary> dbGstr6RetCPSummary { get; set; }

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="CnStr">connection string</param>
        public GSTR6Context(string CnStr) : base(CnStr)
        {
            // Passing null means Entity Framework neither creates nor validates the schema for
            // this context type, so the return, summary and balance tables must already exist and
            // match the entity mappings. The setting is global for the type and must apply before
            // first use, which calling it in the constructor ensures.
            Database.SetInitializer<GSTR6Context>(null);
        }
    }
}
