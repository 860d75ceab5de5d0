#region namespace list

using System.Data.Entity;

#endregion namespace list

namespace EvviTo.Core
{
    /// <summary>
    ///     Represents ORM model which serve as connectivity between Gstr4 Entities and database
    /// </summary>
    public class GSTR4Context : DbContext
    {
        /// <summary>
        ///     Represents Gstr4 entity
        /// </summary>
        public DbSet<Gstr4> dbGstr4 { get; set; }

        /// <summary>
        ///     Represents database connection object of <see cref="Gstr4.B2BInv" /> entity
        /// </summary>
        public DbSet<Gstr4.B2BInv> dbGstr4B2BInv { get; set; }

        /// <summary>
        /// Represents database connection object of <see cref="Gstr4.B2BAInv"/>
        /// </summary>
        public DbSet<Gstr4.B2BAInv> dbGstr4B2BAInv { get; set; }

        /// <summary>
        ///     Represents database connection object of <see cref="Gstr4.B2BUr" /> entity
        /// </summary>
        public DbSet<Gstr4.B2BUr> dbGstr4B2BUr { get; set; }

        /// <summary>
        /// Represents database connection object of <see cref="Gstr4.B2BUrA"/>  
        /// </summary>
        public DbSet<Gstr4.B2BUrA> dbGstr4B2BUrA { get; set; }

        /// <summary>
        ///  Represents database connection object of <see cref="Gstr4.ImportService"/> entity
        /// </summary>
        public DbSet<Gstr4.ImportService> dbGstr4ImportService { get; set; }

        /// <summary>
        ///  Represents database connection object of <see cref="Gstr4.ImportServiceAmedment"/> entity
        /// </summary>
        public DbSet<Gstr4.ImportServiceAmedment> dbGstr4ImportServiceAmedment { get; set; }

        /// <summary>
        /// Represnts database connection object of <see cref="Gstr4.CreditDebit"/> entity
        /// </summary>
        public DbSet<Gstr4.CreditDebit> dbGstr4CDN { get; set; }

        /// <summary>
        /// Represnts database connection object of <see cref="Gstr4.CreditDebitAmedment"/> entity
        /// </summary>
        public DbSet<Gstr4.CreditDebitAmedment> dbGstr4CDNAmedment { get; set; }

        /// <summary>
        ///  Represents database connection object of <see cref="Gstr4.CDNur"/> entity
        /// </summary>
        public DbSet<Gstr4.CDNur> dbGstr4CDNUr { get; set; }

        /// <summary>
        ///  Represents database connection object of <see cref="Gstr4.CDNurA"/> entity
        /// </summary>
        public DbSet<Gstr4.CDNurA> dbGstr4CDNUrA { get; set; }

        /// <summary>
        ///  Represents database connection object of <see cref="Gstr4.TXOS"/> entity
        /// </summary>
        public DbSet<Gstr4.TXOS> dbGstr4TaxOnOutSupply { get; set; }

        /// <summary>
        ///  Represents database connection object of <see cref="Gstr4.TXOSA"/> entity
        /// </summary>
        public DbSet<Gstr4.TXOSA> dbGstr4TaxOnOutSupplyAmedment { get; set; }

        /// <summary>
        /// Represents database connection object of <see cref="Gstr4.AdvTaxPaid"/> entity
        /// </summary>
        public DbSet<Gstr4.AdvTaxPaid> dbGstr4AdvTaxPaidForReverseCharge { get; set; }

        /// <summary>
        /// Represents database connection object of <see cref="Gstr4.AdvTaxPaidAmedment"/> entity
        /// </summary>
        public DbSet<Gstr4.AdvTaxPaidAmedment> dbGstr4AdvTaxPaidForReverseChargeAmedment { get; set; }

        /// <summary>
        /// Represents database connection object of <see cref="Gstr4.AdvTaxAdj"/>entity
        /// </summary>
        public DbSet<Gstr4.AdvTaxAdj> dbGstr4AdvTaxAdjusted { get; set; }

        /// <summary>
        /// Represents database connection object of <see cref="Gstr4.AdvTaxAdjAmedment"/>
        /// </summary>
        public DbSet<Gstr4.AdvTaxAdjAmedment> dbGstr4AdvTaxAdjustedAmedment { get; set; }

        /// <summary>
        ///  Represents database connection object of <see cref="Gstr4.TDS"/> entity
        /// </summary>
        public DbSet<Gstr4.TDS> dbGstr4TDSDetails { get; set; }

        /// <summary>
        ///     Represents database connection object of <see cref="Gstr4.ITCCashBalanceDetails"/> entity
        /// </summary>
        public DbSet<Gstr4.ITCCashBalanceDetails> dbGstr4ITCCashBalanceDetails { get; set; }

        /// <summary>
        ///     Represents database connection object of <see cref="Gstr4Return" /> entity
        /// </summary>
        public DbSet<Gstr4Return> dbGstr4Return { get; set; }

        /// <summary>
        /// Represents database connection object of <see cref="Gstr4Return.Gstr4Summary"/> entity
        /// </summary>
        public DbSet<Gstr4Return.Gstr4Summary> dbGstr4RetSummary { get; set; }

        /// <summary>
        /// Represents database connection object of <see cref="Gstr4Return.Gstr4Summary.SectionSummary"/> entity
        /// </summary>
        public DbSet<Gstr4Return.Gstr4Summary.SectionSummary> dbGstr4RetSecSummary { get; set; }

        /// <summary>
        /// Represents database connection object of <see cref="Gstr4Return.Gstr4Summary.SectionSummary.CounterPartySummary"/>  entity
        /// </summary>
        public DbSet<Gstr4Return.Gstr4Summary.SectionSummary.CounterPartySummary> dbGstr4RetCPSummary { get; set; }

        /// <summary>
        /// Represents database connection object of <see cref="Gstr4Return.Gstr4Summary.SectionSummary.PlaceOfSupplySummary"/> entity
        /// </summary>
        public DbSet<Gstr4Return.Gstr4Summary.SectionSummary.PlaceOfSupplySummary> dbGstr4RetSCSummary { get; set; }

        /// <summary>
        /// Represents database connection object of <see cref="Gstr4Return.Gstr4Summary.TaxPayableSummary"/> entity
        /// </summary>
        public DbSet<Gstr4Return.Gstr4Summary.TaxPayableSummary> dbGstr4RetTaxPayableSummary { get; set; }

        /// <summary>
        /// Represents database connection object of <see cref="Gstr4Return.Gstr4Summary.TaxPaidEntrieSummary "/> entity
        /// </summary>
        public DbSet<Gstr4Return.Gstr4Summary.TaxPaidEntrieSummary> dbGstr4RetTaxPaidSummary { get; set; }

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="CnStr">connection string</param>
        public GSTR4Context(string CnStr) : base(CnStr)
        {
            // Passing null disables database initialization for this context type, so Entity
            // Framework never builds or checks the schema. The invoice, amendment, summary and tax
            // tables must already exist and match the mappings; a mismatch is reported only when a
            // query or save runs. The setting is static per type and must apply before the first
            // query, hence its place in the constructor. Without it, the default initializer could
            // create a schema from the model on a database that lacks one.
            Database.SetInitializer<GSTR4Context>(null);
        }
    }
}
