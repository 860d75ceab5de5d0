using System.Data.Entity;

namespace EvviTo.Core
{
   /// <summary>
   /// Entity Framework context over an existing GSTR-1A database. Each DbSet maps an entity type,
   /// including the nested return, note and summary types, so changing a type or its nesting
   /// changes the mapping this context expects.
   /// </summary>
   public class GSTR1AContext : DbContext
    {
        /// <summary>
        /// CnStr goes straight to the DbContext base, which accepts either a full connection string
        /// or a connection string name. The database behind it must already exist with a matching
        /// schema, because the initializer is switched off.
        /// </summary>
        public GSTR1AContext(string CnStr)
            : base(CnStr)
        {
            // Disable initializer, so that EF won't try to create the database.
            Database.SetInitializer<GSTR1AContext>(null);
        }

        /// <summary>
        /// Db Set for Gstr1A
        /// </summary>
        public DbSet<Gstr1A> dbGstr1A { get; set; }
        /// <summary>
        /// Db Set for B2B Invoice
        /// </summary>
        public DbSet<Gstr1A.B2BInv> dbGstr1AB2BInv { get; set; }
        /// <summary>
        /// Db SetFor Amended B2B Invoice(B2BInv_A
        /// </summary>
        public DbSet<Gstr1A.B2BInv_A> dbGstr1AB2BAInv { get; set; }
        /// <summary>
        /// DB Set for Debit/Credit notes
        /// </summary>
        public DbSet<Gstr1A.CreditDebit> dbGstr1ACDNR { get; set; }
        /// <summary>
        /// DB Set for Amended Debit/Credit notes.
        /// </summary>
        public DbSet<Gstr1A.CredirDebit_A> dbGstr1ACDNRA { get; set; }
        /// <summary>
        /// DB Set for GstrA Return
        /// </summary>
        public DbSet<Gstr1AReturn> dbGstr1AReturn { get; set; }
        /// <summary>
        /// DB Set for Gstr1A Summary
        /// </summary>
        public DbSet<Gstr1AReturn.Gstr1ASummary> dbGstr1ARetSummary { get; set; }
        /// <summary>
        /// DB set for Gstr1ASummary SectionSummary
        /// </summary>
        public DbSet<Gstr1AReturn.Gstr1ASummary.SectionSummary> dbGstr1ARetSecSummary { get; set; }
        /// <summary>
        /// DB Set for SectionSummary counter party summary
        /// </summary>
        public DbSet<Gstr1AReturn.Gstr1ASummary.SectionSummary.CounterPartySummary> dbGstr1ARetCPSummary { get; set; }
    }
}
