/*
 * Groups shared records for Entity Framework: taxpayer search results with additional business
 * places, document uploads, auditors, the GSTIN master list, and DRC01B records with their
 * reference, mismatch and ARN detail levels.
 */
using System.Collections.Generic;
using System.Data.Entity;
using EvviTo.Core;
using System.Data.SqlClient;

namespace EvviTo.Core
{
    public class MasterContext : DbContext
    {
        //Search Taxpayer
        public DbSet<SearchTaxPayer> dbSearchTaxPayer { get; set; }
        public DbSet<SearchTaxPayer.AdditionalBusinessPlace> dbAdditionalBusinessPlace { get; set; }

        //Document Upload
        public DbSet<SharedModel.DocumentUpload> dbDocumentUploadMaster { get; set; }

        //Auditor Details
        public DbSet<SharedModel.AuditorDetails> dbAuditorMaster { get; set; }

        //GSTIN Master List
        public DbSet<SharedModel.GSTINMasterList> dbGSTINMasterList { get; set; }

        //DRC 01 B
        public DbSet<DRC01BModel> dbDRC01B { get; set; }
        /// <summary>
        /// These three levels nest: mismatch and ARN details are types inside DbReferenceIdDetail,
        /// which in turn sits inside DRC01BModel.
        /// </summary>
        public DbSet<DRC01BModel.DbReferenceIdDetail> dbDrc01BReferenceIDDetails { get; set; }
        public DbSet<DRC01BModel.DbReferenceIdDetail.DbMismatchDetail> dbDrc01BMismatchDetails { get; set; }
        public DbSet<DRC01BModel.DbReferenceIdDetail.DbARNDetail> dbDrc01BARNDetail { get; set; }

        /// <summary>
        /// Defaults to "Master" like IMSContext; initialization is off, so the tables must already
        /// exist.
        /// </summary>
        public MasterContext(string CnStr = "Master") : base(CnStr) { Database.SetInitializer<MasterContext>(null); }
    }
}
