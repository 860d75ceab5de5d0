/*
 * Registers the Gstr9 annual return with Entity Framework: its numbered table types, HSN
 * summaries, cash-balance and offset records, and the Get8ADetails record with its invoice and
 * note collections. A single instance tracks changes across all these sets, so rows for several
 * tables can be written by one SaveChanges call.
 */
using System.Data.Entity;
using EvviTo.Core;
using System.Data.SqlClient;

namespace EvviTo.Core
{
    public class GSTR9Context : DbContext
    {
        public DbSet<Gstr9> dbGstr9 { get; set; }
        /// <summary>
        /// Table numbers in the property names follow the nested type names; table 7 has two sets,
        /// the main reversal table and Table7OtherReversal.
        /// </summary>
        public DbSet<Gstr9.Table4DetailsOfAdvInOutDuringFyTaxPayable> dbGstr9Table4 { get; set; }
        public DbSet<Gstr9.Table5DetailsOfOutSupplyDuringFyNoTaxPayable> dbGstr9Table5 { get; set; }
        public DbSet<Gstr9.Table6DetailsOfItcAvailedDuringFY> dbGstr9Table6 { get; set; }
        public DbSet<Gstr9.Table7DetailsOfItcReversedAndIneligibleItc> dbGstr9Table7 { get; set; }
        public DbSet<Gstr9.Table7OtherReversal> dbGstr9Table7OtherReversal { get; set; }
        public DbSet<Gstr9.Table8OtherItcRelatedInfo> dbGstr9Table8 { get; set; }
        public DbSet<Gstr9.Table9DetailsOfTaxPaid> dbGstr9Table9 { get; set; }
        public DbSet<Gstr9.Table10PrevYearTranDeclaredInCurrentFY> dbGstr9Table10 { get; set; }
        public DbSet<Gstr9.Table14DifferentialTaxPaid> dbGstr9Table14 { get; set; }
        public DbSet<Gstr9.Table15OtherInfoDemandsAndRefunds> dbGstr9Table15 { get; set; }
        public DbSet<Gstr9.Table16SuppRecFromCompositionTaxPayerDeemedSupplyEtc> dbGstr9Table16 { get; set; }
        public DbSet<Gstr9.Table17HsnOutSupplySummary> dbGstr9Table17 { get; set; }
        public DbSet<Gstr9.Table18HsnInSupplySummary> dbGstr9Table18 { get; set; }
        public DbSet<Gstr9.ItcCashBalanceDetails> dbGstr9ITCCashBalanceDetails { get; set; }
        public DbSet<Gstr9.TaxPayableAndOffsetLiability> dbGstr9TaxPayableAndOffsetLiability { get; set; }
        public DbSet<Gstr9.TaxPaidOffsetSummary> dbGstr9TaxPaidOffsetSummary { get; set; }

        /// <summary>
        /// Get8ADetails forms a separate group: one parent set and six child sets for B2B, B2BA,
        /// credit and debit notes, their amendments, ECOM and ECOMA entries.
        /// </summary>
        public DbSet<Gstr9.Get8ADetails> dbGstr9Get8ADetails { get; set; }
        public DbSet<Gstr9.Get8ADetails.B2BInvoices> dbGstr9Get8AB2BDetails { get; set; }
        public DbSet<Gstr9.Get8ADetails.B2BAInvoices> dbGstr9Get8AB2BADetails { get; set; }
        public DbSet<Gstr9.Get8ADetails.CreditDebitNotes> dbGstr9Get8ACDNDetails { get; set; }
        public DbSet<Gstr9.Get8ADetails.CreditDebitNotesAmended> dbGstr9Get8ACDNADetails { get; set; }
        public DbSet<Gstr9.Get8ADetails.ECOMInvoices> dbGstr9Get8AECOMDetails { get; set; }
        public DbSet<Gstr9.Get8ADetails.ECOMAInvoices> dbGstr9Get8AECOMADetails { get; set; }


        /// <summary>
        /// With the initializer set to null, no database is created or migrated, so the schema must
        /// match these types beforehand.
        /// </summary>
        public GSTR9Context(string CnStr) : base(CnStr) { Database.SetInitializer<GSTR9Context>(null); }
    }
}
