using System.Data.Entity;

namespace EvviTo.Core
{
    /// <summary>
    ///     Represents EF DB Context object for <see cref="GSTR4A" /> Entity.
    /// </summary>
    public class GSTR4AContext : DbContext
    {
        /// <summary>
        ///     Represents GSTR-4A
        /// </summary>
        public DbSet<GSTR4A> dbGstr4A { set; get; }

        /// <summary>
        ///     Represents GSTR-4A B2B
        /// </summary>
        public DbSet<GSTR4A.B2b> dbB2B { set; get; }

        /// <summary>
        ///     Represents GSTR-4A B2BA
        /// </summary>
        public DbSet<GSTR4A.B2ba> dbB2BA { set; get; }

        /// <summary>
        ///     Represents GSTR-4A CDNR
        /// </summary>
        public DbSet<GSTR4A.Cdnr> dbCDNR { set; get; }

        /// <summary>
        ///     Represents GSTR-4A CDNRA
        /// </summary>
        public DbSet<GSTR4A.Cdnra> dbCDNRA { set; get; }

        /// <summary>
        ///     Represents GSTR-4A TDS
        /// </summary>
        public DbSet<GSTR4A.Tds> dbTDS { set; get; }

        /// <summary>
        ///     Represents EF DB Context object for <see cref="GSTR4A" /> Entity.
        /// </summary>
        public GSTR4AContext(string CnStr) : base(CnStr)
        { 
            // Passing null turns off schema creation and model checks for this context type, so
            // the listed tables must already exist and match the entity mappings.
            Database.SetInitializer<GSTR4AContext>(null);
        }
    }
}
