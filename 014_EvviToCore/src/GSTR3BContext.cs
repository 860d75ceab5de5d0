#region namespace list

using System.Data.Entity;

#endregion namespace list

namespace EvviTo.Core
{
    /// <summary>
    ///     Represents ORM model which serve as connectivity between Gstr3B Entities and database
    /// </summary>
    public class GSTR3BContext : DbContext
    {
        /// <summary>
        ///     Represents GSTR-3B
        /// </summary>
        public DbSet<GSTR3B> dbGstr3B { get; set; }

        /// <summary>
        /// Represents database connection object of <see cref="GSTR3B.InterUnregisteredDetail"/> entity   
        /// </summary>
        public DbSet<GSTR3B.InterUnregisteredDetail> dbGstr3BInterUnregisteredDetail { get; set; }

        /// <summary>
        /// Represents database connection object of <see cref="GSTR3B.Form3BOffsetLiabilityPanelModel"/> entity
        /// </summary>
        public DbSet<GSTR3B.Form3BOffsetLiabilityPanelModel> dbGstr3BOffsetLiabilityDetails { get; set; }

        /// <summary>
        /// Represents database connection object of <see cref="GSTR3B.ITCCashBalanceDetails"/> entity
        /// </summary>
        public DbSet<GSTR3B.ITCCashBalanceDetails> dbGstr3BITCCashBalanceDetails { get; set; }

        /// <summary>
        /// Represents database connection object of <see cref="GSTR3B.EstimateTaxCalculation"/> entity
        /// </summary>
        public DbSet<GSTR3B.EstimateTaxCalculation> dbEstimateTaxCalculation { get; set; }

        #region Form3B automation Properties

        /// <summary>
        /// Represents database connection object of <see cref="GSTR3B.Gstr3BAutoPopulationDtls"/> entity 
        /// </summary>
        public DbSet<GSTR3B.Gstr3BAutoPopulationDtls> dbGstr3BAutoPopulationDtls { get; set; }

        /// <summary>
        /// Represents database connection object of <see cref="GSTR3B.Gstr3BAutoPopulationDtls.Gstr3BAutoOutSupplyAndInSupplyLiableToRevCharge"/> entity
        /// </summary>
        public DbSet<GSTR3B.Gstr3BAutoPopulationDtls.Gstr3BAutoOutSupplyAndInSupplyLiableToRevCharge> dbGstr3BAutoOutwardAndInwardSupplyLiableToRevercharge { get; set; }

        /// <summary>
        /// Represents database connection object of <see cref="GSTR3B.Gstr3BAutoPopulationDtls.Gstr3BAutoInterStateSupplyUnReg"/> entity
        /// </summary>
        public DbSet<GSTR3B.Gstr3BAutoPopulationDtls.Gstr3BAutoInterStateSupplyUnReg> dbGstr3BAutoInterStateSupplyToUnRegisteredPerson { get; set; }

        /// <summary>
        /// Represents database connection object of <see cref="GSTR3B.Gstr3BAutoPopulationDtls.Gstr3BAutoInterStateSupplyComposition"/>entity
        /// </summary>
        public DbSet<GSTR3B.Gstr3BAutoPopulationDtls.Gstr3BAutoInterStateSupplyComposition> dbGstr3BAutoInterStateSupplyToComposition { get; set; }

        /// <summary>
        /// Represents database connection object of <see cref="GSTR3B.Gstr3BAutoPopulationDtls.Gstr3BAutoInterStateSupplyUIN"/> entity
        /// </summary>
        public DbSet<GSTR3B.Gstr3BAutoPopulationDtls.Gstr3BAutoInterStateSupplyUIN> dbGstr3BAutoInterStateSupplyToUinHolder { get; set; }

        /// <summary>
        /// Represents database connection object of <see cref="GSTR3B.Gstr3BAutoPopulationDtls.Gstr3BAutoEligibleITC"/> entity
        /// </summary>
        public DbSet<GSTR3B.Gstr3BAutoPopulationDtls.Gstr3BAutoEligibleITC> dbGstr3BAutoEligibleItcDetails { get; set; }

        /// <summary>
        /// Represents database connection object of <see cref="GSTR3B.Gstr3BAutoPopulationDtls.Gstr3BAutoDetailsOfOutSupplyOtherThanZeroNilExempt"/> entity
        /// </summary>
        public DbSet<GSTR3B.Gstr3BAutoPopulationDtls.Gstr3BAutoDetailsOfOutSupplyOtherThanZeroNilExempt> dbGstr3BAutoDetailsOfOutSupplyOtherThanZeroNilExempt { get; set; }

        /// <summary>
        /// Represents database connection object of <see cref="GSTR3B.Gstr3BAutoPopulationDtls.Gstr3BAutoDetailsOfZeroRated"/> entity
        /// </summary>
        public DbSet<GSTR3B.Gstr3BAutoPopulationDtls.Gstr3BAutoDetailsOfZeroRated> dbGstr3BAutoDetailsOfZeroRated { get; set; }

        /// <summary>
        /// Represents database connection object of <see cref="GSTR3B.Gstr3BAutoPopulationDtls.Gstr3BAutoDetailsOfNilRatedExempted"/> entity
        /// </summary>
        public DbSet<GSTR3B.Gstr3BAutoPopulationDtls.Gstr3BAutoDetailsOfNilRatedExempted> dbGstr3BAutoDetailsOfNilRatedExempted { get; set; }

        /// <summary>
        /// Represents database connection object of <see cref="GSTR3B.Gstr3BAutoPopulationDtls.Gstr3BAutoDetailsOfInwardSupplyLiableToRevCharge"/> entity
        /// </summary>
        public DbSet<GSTR3B.Gstr3BAutoPopulationDtls.Gstr3BAutoDetailsOfInwardSupplyLiableToRevCharge> dbGstr3BAutoDetailsOfInwardSupplyLiableToRevCharge { get; set; }

        /// <summary>
        /// Represents database connection object of <see cref="GSTR3B.Gstr3BAutoPopulationDtls.Gstr3BAutoDetailsOfNonGstOutSupply"/> entity
        /// </summary>
        public DbSet<GSTR3B.Gstr3BAutoPopulationDtls.Gstr3BAutoDetailsOfNonGstOutSupply> dbGstr3BAutoDetailsOfNonGstOutSupply { get; set; }

        /// <summary>
        /// Represents database connection object of <see cref="GSTR3B.Gstr3BAutoPopulationDtls.Gstr3BAutoDetailsOfInterStateSupplyUnReg"/> entity
        /// </summary>
        public DbSet<GSTR3B.Gstr3BAutoPopulationDtls.Gstr3BAutoDetailsOfInterStateSupplyUnReg> dbGstr3BAutoDetailsOfInterStateSupplyToUnRegisteredPerson { get; set; }

        /// <summary>
        /// Represents database connection object of <see cref="GSTR3B.Gstr3BAutoPopulationDtls.Gstr3BAutoDetailsOfInterStateSupplyComposition"/> entity
        /// </summary>
        public DbSet<GSTR3B.Gstr3BAutoPopulationDtls.Gstr3BAutoDetailsOfInterStateSupplyComposition> dbGstr3BAutoDetailsOfInterStateSupplyToComposition { get; set; }

        /// <summary>
        /// Represents database connection object of <see cref="GSTR3B.Gstr3BAutoPopulationDtls.Gstr3BAutoDetailsOfInterStateSupplyUIN"/> entity
        /// </summary>
        public DbSet<GSTR3B.Gstr3BAutoPopulationDtls.Gstr3BAutoDetailsOfInterStateSupplyUIN> dbGstr3BAutoDetailsOfInterStateSupplyToUinHolder { get; set; }

        /// <summary>
        /// Represents database connection object of <see cref="GSTR3B.Gstr3BAutoPopulationDtls.Gstr3BAutoDetailsEligibleItcImportOfGoods"/> entity
        /// </summary>
        public DbSet<GSTR3B.Gstr3BAutoPopulationDtls.Gstr3BAutoDetailsEligibleItcImportOfGoods> dbGstr3BAutoDetailsEligibleItcImportOfGoods { get; set; }

        /// <summary>
        /// Represents database connection object of <see cref="GSTR3B.Gstr3BAutoPopulationDtls.Gstr3BAutoDetailsEligibleItcInSupplyLiableToRevCharge"/> entity
        /// </summary>
        public DbSet<GSTR3B.Gstr3BAutoPopulationDtls.Gstr3BAutoDetailsEligibleItcInSupplyLiableToRevCharge> dbGstr3BAutoDetailsEligibleItcInSupplyLiableToRevCharge { get; set; }

        /// <summary>
        /// Represents database connection object of <see cref="GSTR3B.Gstr3BAutoPopulationDtls.Gstr3BAutoDetailsEligibleItcInSupplyISD"/> entity
        /// </summary>
        public DbSet<GSTR3B.Gstr3BAutoPopulationDtls.Gstr3BAutoDetailsEligibleItcInSupplyISD> dbGstr3BAutoDetailsEligibleItcInSupplyISD { get; set; }

        /// <summary>
        /// Represents database connection object of <see cref="GSTR3B.Gstr3BAutoPopulationDtls.Gstr3BAutoDetailsEligibleItcAllOtherItc"/> entity
        /// </summary>
        public DbSet<GSTR3B.Gstr3BAutoPopulationDtls.Gstr3BAutoDetailsEligibleItcAllOtherItc> dbGstr3BAutoDetailsEligibleItcAllOtherItc { get; set; }

        /// <summary>
        /// Represents database connection object of <see cref="GSTR3B.Gstr3BAutoPopulationDtls.Gstr3BAutoDetailsEligibleItcReversedOther"/> entity
        /// </summary>
        public DbSet<GSTR3B.Gstr3BAutoPopulationDtls.Gstr3BAutoDetailsEligibleItcReversedOther> dbGstr3BAutoDetailsEligibleItcReversedOther { get; set; }

        #endregion

        /// <summary>
        ///     Represents database connection object of <see cref="GSTR3B.B2BARejInv" /> entity. Rejection amendment to B2B Invoice
        /// </summary>
        public DbSet<GSTR3B.B2BARejInv> dbSupB2BARejectedInvs { get; set; }

        /// <summary>
        /// Represents database connection object of <see cref="GSTR3B.CDNRRejDetail"/>  entity. Rejection of Credit/Debit notes for registered persons
        /// </summary>
        public DbSet<GSTR3B.CDNRRejDetail> dbSupCDNRRejected { get; set; }

        /// <summary>
        /// Represents database connection object of <see cref="GSTR3B.CDNRARejDetail"/> entity. Rejection amendment to Credit/Debit notes for registered persons
        /// </summary>
        public DbSet<GSTR3B.CDNRARejDetail> dbSupCDNRARejected { get; set; }

        /// <summary>
        /// Represents database connection object of <see cref="GSTR3B.EcomaRejInv"/> entity. Ecom B2C Export(Rejection Amend)
        /// </summary>
        public DbSet<GSTR3B.EcomaRejInv> dbSupEcomaRejectedInvs { get; set; }

        /// <summary>
        /// Represents database connection object of <see cref="GSTR3B.Gstr3BPastLiabilityBreakup"/>  entity
        /// </summary>
        public DbSet<GSTR3B.Gstr3BPastLiabilityBreakup> dbGstr3BPastLiabilityBreakupDetails { get; set; }

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="CnStr">connection string</param>
        public GSTR3BContext(string CnStr) : base(CnStr)
        {
            // Passing null means Entity Framework neither creates nor validates the schema for
            // this context type, so every table here, including the auto-population and
            // past-liability tables, must already exist with matching columns. The setting is
            // static and keyed by the exact generic type, so a derived context would need its own
            // call. It has to take effect before the first use of the context, which is why it
            // sits in the constructor. Without it, the default initializer could try to create the
            // database from the model.
            Database.SetInitializer<GSTR3BContext>(null);
        }
    }
}
