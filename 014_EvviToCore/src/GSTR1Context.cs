/*
 * Entity Framework context that maps the Gstr1 model, the Gstr1Return summary tree and the GSTR1A
 * declaration types onto separate sets, one set per entity type. Most sets hold types nested
 * inside Gstr1, grouped by return section. Several sections pair a type with a counterpart whose
 * name carries an A or Amedment suffix. The constructor passes a connection string or name to
 * DbContext and clears the initializer, so the schema must already exist.
 */
using System.Data.Entity;

namespace EvviTo.Core
{
    public class GSTR1Context : DbContext
    {
        /// <summary>
        /// Root Gstr1 entity; every set from here down to the Gstr1Return region uses a type nested
        /// inside Gstr1.
        /// </summary>
        public DbSet<Gstr1> dbGstr1 { get; set; }
        #region  B2B
        public DbSet<Gstr1.B2BInv> dbGstr1B2BInv { get; set; }
        public DbSet<Gstr1.B2BAInv> dbGstr1B2BAInv { get; set; }
        #endregion

        #region  B2CL
        public DbSet<Gstr1.B2CLInv> dbGstr1B2CLInv { get; set; }
        public DbSet<Gstr1.B2CLAInv> dbGstr1B2CLAInv { get; set; }
        #endregion

        #region DBSupEco 9/5
        /// <summary>
        /// Each SupEco and Ecom variant, including the A-named ones, has its own entity type and
        /// therefore its own set.
        /// </summary>
        public DbSet<Gstr1.DBSupEcoSec9Of5Detail> dbGstr1SupEcoSec9Of5Detail { get; set; }
        public DbSet<Gstr1.DBSupEcoSec52Detail> dbGstr1SupEcoSec52Detail { get; set; }
        #endregion

        #region DBSupEco 9/5 Amend
        public DbSet<Gstr1.DBSupEcoASec9Of5Detail> dbGstr1SupEcoASec9Of5Detail { get; set; }
        public DbSet<Gstr1.DBSupEcoASec52Detail> dbGstr1SupEcoASec52Detail { get; set; }
        #endregion


        #region DBB2bEco
        public DbSet<Gstr1.DBEcomB2bDetail> dbGstr1EcomB2bDetail { get; set; }
        #endregion

        #region DBB2cEco
        public DbSet<Gstr1.DBEcomB2cDetail> dbGstr1EcomB2cDetail { get; set; }
        #endregion

        #region DBUrpToBEco
        public DbSet<Gstr1.DBEcomUrpToBDetail> dbGstr1EcomUrpToBDetail { get; set; }
        #endregion

        #region DBUrpToCEco
        public DbSet<Gstr1.DBEcomUrpToCDetail> dbGstr1EcomUrpToCDetail { get; set; }
        #endregion

        #region DBEcomB2baDetail
        public DbSet<Gstr1.DBEcomB2baDetail> dbGstr1EcomB2baDetail { get; set; }
        #endregion

        #region DBEcomB2caDetail
        public DbSet<Gstr1.DBEcomB2caDetail> dbGstr1EcomB2caDetail { get; set; }
        #endregion

        #region DBEcomUrpToBaDetail
        public DbSet<Gstr1.DBEcomUrpToBaDetail> dbGstr1EcomUrpToBaDetail { get; set; }
        #endregion

        #region DBEcomUrpToCaDetail
        public DbSet<Gstr1.DBEcomUrpToCaDetail> dbGstr1EcomUrpToCaDetail { get; set; }
        #endregion

        #region  B2CS       
        /// <summary>
        /// These property names drop the Inv suffix of their types, so dbGstr1B2CS holds B2CSInv
        /// rows and dbGstr1B2CSA holds B2CSAInv rows.
        /// </summary>
        public DbSet<Gstr1.B2CSInv> dbGstr1B2CS { get; set; }
        public DbSet<Gstr1.B2CSAInv> dbGstr1B2CSA { get; set; }
        #endregion

        #region Nil
        public DbSet<Gstr1.NilSupply> dbGstr1Nil { get; set; }
        #endregion

        #region Exports      
        public DbSet<Gstr1.ExportInv> dbGstr1ExpInv { get; set; }
        public DbSet<Gstr1.ExportInvAmedment> dbGstr1ExpInvAmd { get; set; }
        #endregion

        #region HSN      
        /// <summary>
        /// HSN data is split into a summary type and separate B2B and B2C summary detail types,
        /// each reached through its own set.
        /// </summary>
        public DbSet<Gstr1.HsnSummary> dbGstr1HsnSum { get; set; }
        public DbSet<Gstr1.HsnB2BSummaryDetail> dbGstr1HsnB2BSum { get; set; }
        public DbSet<Gstr1.HsnB2CSummaryDetail> dbGstr1HsnB2CSum { get; set; }
        #endregion

        #region Credit Debit Note
        /// <summary>
        /// The property names shorten the type names: CDNR and CDNRA hold the
        /// CreditDebitRegistredDealer types, and CDNUR and CDNURA hold the
        /// CreditDebitUnRegistredDealer types.
        /// </summary>
        public DbSet<Gstr1.CreditDebitRegistredDealer> dbGstr1CDNR { get; set; }
        public DbSet<Gstr1.CreditDebitRegistredDealerAmendment> dbGstr1CDNRA { get; set; }
        public DbSet<Gstr1.CreditDebitUnRegistredDealer> dbGstr1CDNUR { get; set; }
        public DbSet<Gstr1.CreditDebitUnRegistredDealerAmedment> dbGstr1CDNURA { get; set; }
        #endregion


        #region Tax Liability(Advance Receipt)     
        public DbSet<Gstr1.TaxLiability> dbGstr1TaxLiability { get; set; }
        public DbSet<Gstr1.TaxLiabilityAmedment> dbGstr1TaxLiabilityAmedment { get; set; }
        #endregion

        #region Tax Paid(Advance Adjusted)  
        public DbSet<Gstr1.TaxPaid> dbGstr1TaxPaid { get; set; }
        public DbSet<Gstr1.TaxPaidAmedment> dbGstr1TaxPaidAmedment { get; set; }
        #endregion

        #region Doc Issued    
        public DbSet<Gstr1.DocumentIssued> dbGstr1DocIssued { get; set; }
        #endregion

        #region Gstr1Return  
        /// <summary>
        /// Gstr1Return is a separate root whose summary types nest up to three levels deep:
        /// Gstr1Summary, then SectionSummary, then counter-party, state-code, sub-section and type
        /// summaries. Every level still gets its own set.
        /// </summary>
        public DbSet<Gstr1Return> dbGstr1Return { get; set; }
        public DbSet<Gstr1Return.Gstr1Summary> dbGstr1RetSummary { get; set; }
        public DbSet<Gstr1Return.Gstr1Summary.SectionSummary> dbGstr1RetSecSummary { get; set; }
        public DbSet<Gstr1Return.Gstr1Summary.SectionSummary.CounterPartySummary> dbGstr1RetCPSummary { get; set; }
        public DbSet<Gstr1Return.Gstr1Summary.SectionSummary.StateCodeSummary> dbGstr1RetSCSummary { get; set; }
        public DbSet<Gstr1Return.Gstr1Summary.NilSecSummary> dbGstr1RetNilSecSummary { get; set; }
        public DbSet<Gstr1Return.Gstr1Summary.DocIssueSecSummary> dbGstr1RetDocIssueSecSummary { get; set; }
        public DbSet<Gstr1Return.Gstr1Summary.SectionSummary.SubSectionSummary> dbGstr1RetSubSectionSummary { get; set; }
        public DbSet<Gstr1Return.Gstr1Summary.SectionSummary.SubSectionCounterPartySummary> dbGstr1RetSubSectionCounterPartySummary { get; set; }
        public DbSet<Gstr1Return.Gstr1Summary.SectionSummary.TypeSummary> dbGstr1RetTypeSummary { get; set; }
        public DbSet<Gstr1Return.Gstr1Summary.SectionSummary.SubSectionStateCodeSummary> dbGstr1RetSubSectionStateCodeSummary { get; set; }

        #endregion

        #region  GSTR1ADeclarationDetails       
        /// <summary>
        /// The declaration details type sits under Gstr1, with its liability and balance types
        /// nested one level further inside GSTR1ADeclarationDetails.
        /// </summary>
        public DbSet<Gstr1.GSTR1ADeclarationDetails> dbGSTR1ADeclarationDetails { get; set; }
        public DbSet<Gstr1.GSTR1ADeclarationDetails.Gstr1ADeclarationLiability> dbGstr1ADeclarationLiability { get; set; }
        public DbSet<Gstr1.GSTR1ADeclarationDetails.Gstr1ADeclarationBalance> dbGstr1ADeclarationBalance { get; set; }
        #endregion


        public GSTR1Context(string CnStr) : base(CnStr)
        {
            // Clearing the initializer applies to the context type as a whole, so no instance
            // creates or migrates the schema; it must already match these sets.
            System.Data.Entity.Database.SetInitializer<GSTR1Context>(null);
        }
    }
}
