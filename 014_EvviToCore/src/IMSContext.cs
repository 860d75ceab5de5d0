/*
 * Maps IMSModel for Entity Framework, together with its nested invoice, note, e-commerce,
 * return-status, download-token and summary types, so one instance can query or save any of them
 * together.
 */
using System.Data.Entity;
using EvviTo.Core;
using System.Data.SqlClient;

namespace EvviTo.Core
{
    public class IMSContext : DbContext
    {
        public DbSet<IMSModel> dbImsMain { get; set; }

        public DbSet<IMSModel.B2BInv> dbImsB2bInv { get; set; }

        public DbSet<IMSModel.B2BAInv> dbImsB2baInv { get; set; }

        public DbSet<IMSModel.B2BCreditDebit> dbImsB2BCDNR { get; set; }

        public DbSet<IMSModel.B2BCreditDebitAmendment> dbImsB2BCDNRA { get; set; }

        public DbSet<IMSModel.EcomDetails> dbImsEcom { get; set; }

        public DbSet<IMSModel.EcomaDetails> dbImsEcoma { get; set; }

        public DbSet<IMSModel.IMSReturnStatus> dbImsReturnStatus { get; set; }

        public DbSet<IMSModel.IMSDownloadTokenDetail> dbDownloadTokenDetail { get; set; }

        public DbSet<IMSModel.AllOtherItcSummaryDetail> dbAllOtherItcSummaryDetail { get; set; }

        public DbSet<IMSModel.InwardSuppIsdSummaryDetail> dbInwardSuppIsdSummaryDetail { get; set; }

        public DbSet<IMSModel.ImpgSummaryDetail> dbImpgSummaryDetail { get; set; }

        /// <summary>
        /// With no argument the context uses "Master", which Entity Framework resolves as a
        /// configured connection name, or failing that by convention as a database name; the null
        /// initializer means no schema is created.
        /// </summary>
        public IMSContext(string CnStr = "Master") : base(CnStr) { Database.SetInitializer<IMSContext>(null); }
    }
}
