using System.Data.Entity;

namespace EvviTo.Core
{
    /// <summary>
    ///     Represents EF DB Context object for <see cref="GSTR6A" /> Entity.
    /// </summary>
    public class GSTR6AContext : DbContext
    {
        /// <summary>
        ///     Represents GSTR-6A
        /// </summary>
        public DbSet<GSTR6A> dbGstr6A { set; get; }

        /// <summary>
        ///     Represents GSTR-6A B2B
        /// </summary>
        public DbSet<GSTR6A.B2bInvoices> dbB2B { set; get; }

        /// <summary>
        ///     Represents GSTR-6A B2BA
        /// </summary>
        public DbSet<GSTR6A.B2baInvoices> dbB2BA { set; get; }

        /// <summary>
        ///     Represents GSTR-6A CDN
        /// </summary>
        public DbSet<GSTR6A.CDNInvoices> dbCDN { set; get; }

        /// <summary>
        ///     Represents GSTR-6A CDNA
        /// </summary>
        public DbSet<GSTR6A.CDNAInvoices> dbCDNA { set; get; }

        /// <summary>
        ///     Represents EF DB Context object for <see cref="GSTR6A" /> Entity.
        /// </summary>
        public GSTR6AContext(string CnStr) : base(CnStr)
        { 
            // Passing null turns off schema creation and model checks for this context type, so
            // the invoice and note tables must already exist and match the mappings.
            Database.SetInitializer<GSTR6AContext>(null);
        }
    }
}
