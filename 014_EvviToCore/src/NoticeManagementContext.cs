/*
 * Maps a four-level notice hierarchy for Entity Framework: NoticeMasterMain, NoticeMasterDB,
 * NoticeDetailDB, and the main and supporting document types under each detail.
 */
using System.Data.Entity;
using EvviTo.Core;
using System.Data.SqlClient;

namespace EvviTo.Core
{
    public class NoticeManagementContext : DbContext
    {
        public DbSet<NoticeMasterMain> dbNoticeMasterMain { get; set; }

        public DbSet<NoticeMasterMain.NoticeMasterDB> dbNoticeMasterDB { get; set; }

        public DbSet<NoticeMasterMain.NoticeMasterDB.NoticeDetailDB> dbNoticeDetailDB { get; set; }

        public DbSet<NoticeMasterMain.NoticeMasterDB.NoticeDetailDB.NoticeMainDocDB> dbNoticeMainDocDB { get; set; }

        public DbSet<NoticeMasterMain.NoticeMasterDB.NoticeDetailDB.NoticeSuppDocDB> dbNoticeSuppDocDB { get; set; }

        /// <summary>
        /// Defaults to the "Master" connection; no schema is created or checked.
        /// </summary>
        public NoticeManagementContext(string CnStr = "Master") : base(CnStr) { Database.SetInitializer<NoticeManagementContext>(null); }
    }
}
