/*
 * Maps return-status records with their nested error details, plus download-token details, in one
 * Entity Framework context whose schema must already exist.
 */
using System.Data.Entity;
using EvviTo.Core;
using System.Data.SqlClient;

namespace EvviTo.Core
{
    public class ReturnStatusContext : DbContext
    {
        public DbSet<ReturnStatusModel> dbReturnStatusDetail { get; set; }

        public DbSet<ReturnStatusModel.ReturnStatusErrorDetail> dbReturnStatusErrorDetails { get; set; }

        public DbSet<DownloadTokenDetailModel> dbDownloadTokenDetail { get; set; }

        public ReturnStatusContext(string CnStr) : base(CnStr) { Database.SetInitializer<ReturnStatusContext>(null); }
    }
}
