/*
 * Registers the Gstr9C return and its nested types with Entity Framework: reconciliation tables
 * and their reasons tables, the auditor recommendation, certificate data with part B1 and B2 text
 * and qualifications, generated certificate text, document uploads, and cash-balance and offset
 * records. Each set is a separate query root, so one instance can read or stage changes to any mix
 * of them for a single SaveChanges call.
 */
using System.Data.Entity;
using System.Data.SqlClient;

namespace EvviTo.Core
{
    public class GSTR9CContext : DbContext
    {
        public DbSet<Gstr9C> dbGstr9c { get; set; }
        /// <summary>
        /// Tables 5 to 15 mostly alternate a reconciliation set with a reasons set (6, 8, 10, 13
        /// and 15), while tables 11 and 16 hold amounts payable rather than reasons.
        /// </summary>
        public DbSet<Gstr9C.Table5ReconciliationOfGrossTurnover> dbGstr9cTable5ReconciliationOfGrossTurnover { get; set; }
        public DbSet<Gstr9C.Table6ReasonsForReconcile> dbGstr9cTable6ReasonsForReconcile { get; set; }
        public DbSet<Gstr9C.Table7ReconciliationOfTaxableTurnover> dbGstr9cTable7ReconciliationOfTaxableTurnover { get; set; }
        public DbSet<Gstr9C.Table8ReasonsForReconcile> dbGstr9cTable8ReasonsForReconcile { get; set; }
        public DbSet<Gstr9C.Table9ReconciliationOfRateWiseLiabilityAndAmtPayable> dbGstr9cTable9ReconciliationOfRateWiseLiabilityAndAmtPayable { get; set; }
        public DbSet<Gstr9C.Table10ReasonsForReconcile> dbGstr9cTable10ReasonsForReconcile { get; set; }
        public DbSet<Gstr9C.Table11AdditionalAmtPayableButNotPaid> dbGstr9cTable11AdditionalAmtPayableButNotPaid { get; set; }
        public DbSet<Gstr9C.Table12ReconciliationOfNetItc> dbGstr9cTable12ReconciliationOfNetItc { get; set; }
        public DbSet<Gstr9C.Table13ReasonsForReconcile> dbGstr9cTable13ReasonsForReconcile { get; set; }
        public DbSet<Gstr9C.Table14ReconciliationOfItcDeclInGstr9WithItcAvail> dbGstr9cTable14ReconciliationOfItcDeclInGstr9WithItcAvail { get; set; }

        public DbSet<Gstr9C.Table15ReasonsForReconcile> dbGstr9cTable15ReasonsForReconcile { get; set; }
        public DbSet<Gstr9C.Table16TaxPayableOnUnReconciledDifferenceInItc> dbGstr9cTable16TaxPayableOnUnReconciledDifferenceInItc { get; set; }
        public DbSet<Gstr9C.AuditorRecommendationOnAdditionalLiability> dbGstr9cAuditorRecommendationOnAdditionalLiability { get; set; }
        /// <summary>
        /// Certificate sets come in two parallel parts, B1 and B2, each with a text set and a
        /// qualification set, followed by generated versions of both; property names differ from
        /// type names, e.g. dbGstr9cCertificateDetails holds CertData.
        /// </summary>
        public DbSet<Gstr9C.CertData> dbGstr9cCertificateDetails { get; set; }
        public DbSet<Gstr9C.CertTextPartB1> dbGstr9cCertTextPartB1 { get; set; }
        public DbSet<Gstr9C.QualificationPartB1> dbGstr9cQualificationPartB1 { get; set; }
        public DbSet<Gstr9C.CertTextPartB2> dbGstr9cCertTextPartB2 { get; set; }
        public DbSet<Gstr9C.QualificationPartB2> dbGstr9cQualificationPartB2 { get; set; }
        public DbSet<Gstr9C.DocumentUpload> dbGstr9cDocumentUploadDetails { get; set; }
        public DbSet<Gstr9C.GeneratedCertTextPartB1> dbGstr9cGeneratedCertTextPartB1 { get; set; }
        public DbSet<Gstr9C.GeneratedCertTextPartB1Qualification> dbGstr9cGeneratedCertTextPartB1Qualification { get; set; }
        public DbSet<Gstr9C.GeneratedCertTextPartB2> dbGstr9cGeneratedCertTextPartB2 { get; set; }
        public DbSet<Gstr9C.GeneratedCertTextPartB2Qualification> dbGstr9cGeneratedCertTextPartB2Qualification { get; set; }
        public DbSet<Gstr9C.ItcCashBalanceDetails> dbGstr9CITCCashBalanceDetails { get; set; }
        public DbSet<Gstr9C.TaxPayableAndOffsetLiability> dbGstr9CTaxPayableAndOffsetLiability { get; set; }
        public DbSet<Gstr9C.TaxPaidOffsetSummary> dbGstr9CTaxPaidOffsetSummary { get; set; }

        /// <summary>
        /// Null initializer: Entity Framework neither creates nor checks the schema, so these
        /// tables must already exist.
        /// </summary>
        public GSTR9CContext(string CnStr) : base(CnStr) { Database.SetInitializer<GSTR9CContext>(null); }
    }
}
