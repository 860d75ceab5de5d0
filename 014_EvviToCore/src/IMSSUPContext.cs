/*
 * Maps IMSSUPModel for Entity Framework in one context, along with its Sup-prefixed invoice,
 * amended invoice, note and e-commerce types (B2B and URP2B, original and amended).
 */
using System.Data.Entity;
using EvviTo.Core;
using System.Data.SqlClient;

namespace EvviTo.Core
{
    public class IMSSUPContext : DbContext
    {
        /// <summary>
        /// Both this context and IMSContext name their root set dbImsMain, but they map different
        /// model types; unlike IMSContext, this one has no default connection.
        /// </summary>
        public DbSet<IMSSUPModel> dbImsMain { get; set; }

        public DbSet<IMSSUPModel.SupB2BInv> dbSupB2BInv { get; set; }

        public DbSet<IMSSUPModel.SupB2BAInv> dbSupB2BAInv { get; set; }

        public DbSet<IMSSUPModel.SupCDNRDetail> dbSupCDNRDetail { get; set; }

        public DbSet<IMSSUPModel.SupCDNRADetail> dbSupCDNRADetail { get; set; }

        public DbSet<IMSSUPModel.SupEcomB2BInv> dbSupEcomB2BInv { get; set; }

        public DbSet<IMSSUPModel.SupEcomURP2BInv> dbSupEcomURP2BInv { get; set; }

        public DbSet<IMSSUPModel.SupEcomaB2BAInv> dbSupEcomaB2BAInv { get; set; }

        public DbSet<IMSSUPModel.SupEcomaURP2BAInv> dbSupEcomaURP2BAInv { get; set; }

        public IMSSUPContext(string CnStr) : base(CnStr) { Database.SetInitializer<IMSSUPContext>(null); }
    }
}
