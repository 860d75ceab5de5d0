/*
 * Maps the Gstr9A root record for Entity Framework, together with its nested table, cash-balance,
 * offset-liability and paid-summary types, so callers can load or save a whole return's rows
 * through one context and one change tracker.
 */
using System.Data.Entity;
using System.Data.SqlClient;

namespace EvviTo.Core
{
    public class GSTR9AContext : DbContext
    {
        /// <summary>
        /// The root set comes first; the remaining sets hold the nested per-table types, and each
        /// can be queried directly as its own set.
        /// </summary>
        public DbSet<Gstr9A> dbGstr9a { get; set; }
        public DbSet<Gstr9A.Table6DetailsOfTaxableOutwordSupplies> dbGstr9aTable6DetailsOfTaxableOutwordSupplies { get; set; }
        public DbSet<Gstr9A.Table7DetailsOfInwardSuppliesTaxWithReverseCharge> dbdbGstr9aTable7DetailsOfInwardSuppliesTaxWithReverseCharge { get; set; }
        public DbSet<Gstr9A.Table8DetailsOfInwardSuppliesTax> dbGstr9aTable8DetailsOfInwardSuppliesTax { get; set; }
        public DbSet<Gstr9A.Table9DetailsOfTaxesPaid> dbGstr9aTable9DetailsOfTaxesPaid { get; set; }
        public DbSet<Gstr9A.Table10PrevYearTranDeclaredInCurrentFY> dbGstr9aTable10PrevYearTranDeclaredInCurrentFY { get; set; }
        public DbSet<Gstr9A.Table14DifferentialTaxPaid> dbGstr9aTable14DifferentialTaxPaid { get; set; }
        public DbSet<Gstr9A.Table15OtherInfoDemandsAndRefunds> dbGstr9aTable15OtherInfoDemandsAndRefunds { get; set; }
        public DbSet<Gstr9A.Table16DetailsOfCreditReversedOrAvailed> dbGstr9aTable16DetailsOfCreditReversedOrAvailed { get; set; }
        public DbSet<Gstr9A.ItcCashBalanceDetails> dbGstr9aITCCashBalanceDetails { get; set; }
        public DbSet<Gstr9A.TaxPayableAndOffsetLiability> dbGstr9aTaxPayableAndOffsetLiability { get; set; }
        public DbSet<Gstr9A.TaxPaidOffsetSummary> dbGstr9aTaxPaidOffsetSummary { get; set; }

        /// <summary>
        /// The string is handed straight to DbContext as a connection string or name; with a null
        /// initializer no schema is created or compared to the model, so column changes must be
        /// made in the database itself.
        /// </summary>
        public GSTR9AContext(string CnStr) : base(CnStr) { Database.SetInitializer<GSTR9AContext>(null); }
    }
}
