/*
 * Maps the TRAN1 record and fifteen nested credit, stock, duty and goods types for Entity
 * Framework, each reachable as its own set so rows of any type can be queried or saved through one
 * instance.
 */
using System.Data.Entity;
using EvviTo.Core;
using System.Data.SqlClient;

namespace EvviTo.Core
{
    public class TRAN1Context : DbContext
    {
        public DbSet<TRAN1> dbTran1 { get; set; }
        /// <summary>
        /// Property names here drop the TRAN1 prefix, e.g. dbCenvatCredit, so a set such as
        /// dbJobWorker belongs to TRAN1 and not to ITC04Context.
        /// </summary>
        public DbSet<TRAN1.CenvatCredit> dbCenvatCredit { get; set; }
        public DbSet<TRAN1.StatutoryDetail> dbStatutoryDetail { get; set; }
        public DbSet<TRAN1.TaxCredit> dbTaxCredit { get; set; }
        public DbSet<TRAN1.CapitalGood> dbCapitalGood { get; set; }
        public DbSet<TRAN1.UnavailedInputTaxCredit> dbUnavailedInputTaxCredit { get; set; }
        public DbSet<TRAN1.DutiesAndTaxes> dbDutiesAndTaxes { get; set; }
        public DbSet<TRAN1.EligibleDutiesandTaxes> dbEligibleDutiesandTaxes { get; set; }
        public DbSet<TRAN1.VATTaxPaid> dbVATTaxPaid { get; set; }
        public DbSet<TRAN1.GoodStock> dbGoodStock { get; set; }
        public DbSet<TRAN1.CenvatCreditTransfer> dbCenvatCreditTransfer { get; set; }
        public DbSet<TRAN1.JobWorker> dbJobWorker { get; set; }
        public DbSet<TRAN1.GoodHeldAsAgent> dbGoodHeldAsAgent { get; set; }
        public DbSet<TRAN1.GoodHeldByAgent> dbGoodHeldByAgent { get; set; }
        public DbSet<TRAN1.CreditAvailed> dbCreditAvailed { get; set; }
        public DbSet<TRAN1.ApprovalGoodSent> dbApprovalGoodSent { get; set; }
        /// <summary>
        /// A connection string is required, and the null initializer stops Entity Framework from
        /// creating or migrating the database.
        /// </summary>
        public TRAN1Context(string CnStr) : base(CnStr) { Database.SetInitializer<TRAN1Context>(null); }
    }
}
