#region namespace list

using System.Data.Entity;

#endregion namespace list

namespace EvviTo.Core
{
    /// <summary>
    ///     Represents ORM model which serve as connectivity between Gstr2 Entities and database
    /// </summary>
    public class GSTR2Context : DbContext
    {
        /// <summary>
        ///     Represents Gstr2 entity
        /// </summary>
        public DbSet<Gstr2> dbGstr2 { get; set; }

        /// <summary>
        ///     Represents database connection object of <see cref="Gstr2.B2BInv" /> entity
        /// </summary>
        public DbSet<Gstr2.B2BInv> dbGstr2B2BInv { get; set; }

        /// <summary>
        /// Represents database connection object of <see cref="Gstr2.B2BAInv"/> 
        /// </summary>
        public DbSet<Gstr2.B2BAInv> dbGstr2B2BAInv { get; set; }

        /// <summary>
        ///     Represents database connection object of <see cref="Gstr2.B2BUr" /> entity
        /// </summary>
        public DbSet<Gstr2.B2BUr> dbGstr2B2BUr { get; set; }

        /// <summary>
        /// Represents database connection object of <see cref="Gstr2.ImportGoods"/>
        /// </summary>
        public DbSet<Gstr2.ImportGoods> dbGstr2ImportGoods { get; set; }

        /// <summary>
        /// Represents database connection object of <see cref="Gstr2.ImpgDetail"/>
        /// </summary>
        public DbSet<Gstr2.ImpgDetail> dbGstr2Impg { get; set; }

        /// <summary>
        /// Represents database connection object of <see cref="Gstr2.ImpgSezDetail"/>
        /// </summary>
        public DbSet<Gstr2.ImpgSezDetail> dbGstr2ImpgSez { get; set; }

        /// <summary>
        /// Represents database connection object of <see cref="Gstr2.ImportService"/> 
        /// </summary>
        public DbSet<Gstr2.ImportService> dbGstr2ImportService { get; set; }

        /// <summary>
        /// Represents database connection object of <see cref="Gstr2.CreditDebit"/> 
        /// </summary>
        public DbSet<Gstr2.CreditDebit> dbGstr2CDN { get; set; }

        /// <summary>
        /// Represents database connection object of <see cref="Gstr2.CreditDebitAmendment"/> 
        /// </summary>
        public DbSet<Gstr2.CreditDebitAmendment> dbGstr2CDNA { get; set; }

        /// <summary>
        /// Represents database connection object of <see cref="Gstr2.CDNur"/> 
        /// </summary>
        public DbSet<Gstr2.CDNur> dbGstr2CDNUr { get; set; }

        /// <summary>
        /// Represents database connection object of <see cref="Gstr2.NilData"/> 
        /// </summary>
        public DbSet<Gstr2.NilData> dbGstr2NilData { get; set; }

        /// <summary>
        /// Represents database connection object of <see cref="Gstr2.Txi"/>  
        /// </summary>
        public DbSet<Gstr2.Txi> dbGstr2TxiAdvTaxPaidForReverseCharge { get; set; }

        /// <summary>
        /// Represents database connection object of <see cref="Gstr2.TaxPaid"/>  
        /// </summary>
        public DbSet<Gstr2.TaxPaid> dbGstr2TaxPaidAdvTaxAdjusted { get; set; }

        /// <summary>
        /// Represents database connection object of <see cref="Gstr2.ITCReversal"/>   
        /// </summary>
        public DbSet<Gstr2.ITCReversal> dbGstr2ITCReversal { get; set; }

        /// <summary>
        /// Represents database connection object of <see cref="Gstr2.HsnSum"/> 
        /// </summary>
        public DbSet<Gstr2.HsnSum> dbGstr2HsnSum { get; set; }

        /// <summary>
        /// Represents database connection object of <see cref="Gstr2.IsdDtls"/> 
        /// </summary>
        public DbSet<Gstr2.IsdDtls> dbGstr2Isd { get; set; }

        /// <summary>
        ///     Represents database connection object of <see cref="Gstr2Return" /> entity
        /// </summary>
        public DbSet<Gstr2Return> dbGstr2Return { get; set; }

        /// <summary>
        /// Represents database connection object of <see cref="Gstr2Return.Gstr2Summary"/> entity
        /// </summary>
        public DbSet<Gstr2Return.Gstr2Summary> dbGstr2RetSummary { get; set; }

        /// <summary>
        /// Represents database connection object of <see cref="Gstr2Return.Gstr2Summary.SectionSummary"/>  entity
        /// </summary>
        public DbSet<Gstr2Return.Gstr2Summary.SectionSummary> dbGstr2RetSecSummary { get; set; }

        /// <summary>
        /// Represents database connection object of <see cref="Gstr2Return.Gstr2Summary.SectionSummary.CounterPartySummary"/> entity
        /// </summary>
        public DbSet<Gstr2Return.Gstr2Summary.SectionSummary.CounterPartySummary> dbGstr2RetCPSummary { get; set; }

        /// <summary>
        /// Represents database connection object of <see cref="Gstr2Return.Gstr2Summary.NilSecSummary"/> entity
        /// </summary>
        public DbSet<Gstr2Return.Gstr2Summary.NilSecSummary> dbGstr2RetNilSecSummary { get; set; }

        /// <summary>
        ///  Represents database connection object of <see cref="Gstr2.EcomDetails"/> entity
        /// </summary>
        public DbSet<Gstr2.EcomDetails> dbGstr2EcomInv { get; set; }

        /// <summary>
        ///  Represents database connection object of <see cref="Gstr2.EcomaDetails"/> entity
        /// </summary>
        public DbSet<Gstr2.EcomaDetails> dbGstr2EcomaInv { get; set; }

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="CnStr">connection string</param>
        public GSTR2Context(string CnStr) : base(CnStr)
        {
            // Passing null stops Entity Framework from creating or checking the schema for this
            // context type, so the tables for the return, its sections and its summaries must
            // already exist and match the mappings. The setting is per type and global, and
            // repeating it on each construction only sets the same value again. It must run before
            // the first query, because the initializer is applied when a context is first used.
            Database.SetInitializer<GSTR2Context>(null);
        }
    }
}
