#region namespace list

using System.Data.Entity;

#endregion namespace list

namespace EvviTo.Core
{
    /// <summary>
    /// Represents ORM model which serve as connectivity between Gstr2B Entities and database
    /// </summary>
    public class GSTR2BContext : DbContext
    {
        /// <summary>
        /// Represents gstr2B
        /// </summary>
        public DbSet<Gstr2B> dbGstr2B { get; set; }

        /// <summary>
        /// Represents Itc Available summary
        /// </summary>
        public DbSet<Gstr2B.ItcAvailableSumry> dbItcAvailableSummary { get; set; }

        /// <summary>
        /// Represents Itc Unavailable summary
        /// </summary>
        public DbSet<Gstr2B.ItcNotAvailableSumry> dbItcUnAvailableSummary { get; set; }

        /// <summary>
        /// Represents B2B summary
        /// </summary>
        public DbSet<Gstr2B.CpB2bSummy> dbCpB2bSummary { get; set; }

        /// <summary>
        /// Represents B2BA summary
        /// </summary>
        public DbSet<Gstr2B.CpB2baSummy> dbCpB2baSummary { get; set; }

        /// <summary>
        /// Represents CDNR summary
        /// </summary>
        public DbSet<Gstr2B.CpCdnrSummy> dbCpCdnrSummary { get; set; }

        /// <summary>
        /// Represents CDNRA summary
        /// </summary>
        public DbSet<Gstr2B.CpCdnraSummy> dbCpCdnraSummary { get; set; }

        /// <summary>
        /// Represents ISD summary
        /// </summary>
        public DbSet<Gstr2B.CpIsdSummy> dbCpIsdSummary { get; set; }

        /// <summary>
        /// Represents ISDA summary
        /// </summary>
        public DbSet<Gstr2B.CpIsdaSummy> dbCpIsdaSummary { get; set; }

        /// <summary>
        /// Represents IMPG/IMPGSEZ summary
        /// </summary>
        public DbSet<Gstr2B.CpImpgSezSummy> dbCpImpgSezSummary { get; set; }

        /// <summary>
        /// Represents ECOM summary
        /// </summary>
        public DbSet<Gstr2B.CpEcomSummy> dbCpEcomSummary { get; set; }

        /// <summary>
        /// Represents ECOMA summary
        /// </summary>
        public DbSet<Gstr2B.CpEcomaSummy> dbCpEcomaSummary { get; set; }

        /// <summary>
        /// Represents B2B data
        /// </summary>
        public DbSet<Gstr2B.DocB2bData> dbDocB2b { get; set; }

        /// <summary>
        /// Represents B2BA data
        /// </summary>
        public DbSet<Gstr2B.DocB2baData> dbDocB2ba { get; set; }

        /// <summary>
        /// Represents CDNR data
        /// </summary>
        public DbSet<Gstr2B.DocCdnrData> dbDocCdnr { get; set; }

        /// <summary>
        /// Represents CDNRA data
        /// </summary>
        public DbSet<Gstr2B.DocCdnraData> dbDocCdnra { get; set; }

        /// <summary>
        /// Represents ISD data
        /// </summary>
        public DbSet<Gstr2B.DocIsdData> dbDocIsd { get; set; }

        /// <summary>
        /// Represents ISDA data
        /// </summary>
        public DbSet<Gstr2B.DocIsdaData> dbDocIsda { get; set; }

        /// <summary>
        /// Represents IMPG data
        /// </summary>
        public DbSet<Gstr2B.DocImpgData> dbDocImpg { get; set; }

        /// <summary>
        /// Represents IMPGSEZ data
        /// </summary>
        public DbSet<Gstr2B.DocImpgSezData> dbDocImpgSez { get; set; }

        /// <summary>
        /// Represents ECOM data
        /// </summary>
        public DbSet<Gstr2B.DocEcomData> dbDocEcom { get; set; }

        /// <summary>
        /// Represents ECOMA data
        /// </summary>
        public DbSet<Gstr2B.DocEcomaData> dbDocEcoma { get; set; }

        #region ITC Available Reversal Section properties

        /// <summary>
        /// Represents Itc Reverse summary
        /// </summary>
        public DbSet<Gstr2B.ItcReverseSumry> dbItcReverseSumry { get; set; }

        /// <summary>
        /// Represents Itc Rejected summary
        /// </summary>
        public DbSet<Gstr2B.ItcRejectedSumry> dbItcRejectedSumry { get; set; }


        /// <summary>
        /// Represents Counter Party Summary of section ITC-Reversal for B2b
        /// </summary>
        public DbSet<Gstr2B.CpItcReversalB2bSummy> dbCpItcReversalB2bSummary { get; set; }

        /// <summary>
        /// Represents Counter Party Summary of section ITC-Reversal for B2ba
        /// </summary>
        public DbSet<Gstr2B.CpItcReversalB2baSummy> dbCpItcReversalB2baSummary { get; set; }

        /// <summary>
        /// Represents Counter Party Summary of section ITC-Reversal for Cdnr
        /// </summary>
        public DbSet<Gstr2B.CpItcReversalCdnrSummy> dbCpItcReversalCdnrSummary { get; set; }

        /// <summary>
        /// Represents Counter Party Summary of section ITC-Reversal for Cdnra
        /// </summary>
        public DbSet<Gstr2B.CpItcReversalCdnraSummy> dbCpItcReversalCdnraSummary { get; set; }

        #endregion

        #region ITC unvailable rejection section properties

        /// <summary>
        /// Represents Counter Party Summary of ITC-Unavailable for B2b
        /// </summary>
        public DbSet<Gstr2B.CpB2bRejSummy> dbCpB2bRejSummary { get; set; }

        /// <summary>
        /// Represents Counter Party Summary of ITC-Unavailable for B2ba
        /// </summary>
        public DbSet<Gstr2B.CpB2baRejSummy> dbCpB2baRejSummary { get; set; }

        /// <summary>
        /// Represents Counter Party Summary of ITC-Unavailable for Cdnr
        /// </summary>
        public DbSet<Gstr2B.CpCdnrRejSummy> dbCpCdnrRejSummary { get; set; }

        /// <summary>
        /// Represents Counter Party Summary of ITC-Unavailable for Cdnra
        /// </summary> 
        public DbSet<Gstr2B.CpCdnraRejSummy> dbCpCdnraRejSummary { get; set; }

        /// <summary>
        /// Represents Counter Party Summary of ITC-Unavailable for ISD
        /// </summary> 
        public DbSet<Gstr2B.CpIsdRejSummy> dbCpIsdRejSummary { get; set; }

        /// <summary>
        /// Represents Counter Party Summary of ITC-Unavailable for ISDA
        /// </summary> 
        public DbSet<Gstr2B.CpIsdaRejSummy> dbCpIsdaRejSummary { get; set; }

        /// <summary>
        /// Represents Counter Party Summary of ITC-Unavailable for IMPG\/IMPGSEZ
        /// </summary>
        public DbSet<Gstr2B.CpImpgSezRejSummy> dbCpImpgSezRejSummary { get; set; }

        /// <summary>
        /// Represents Counter Party Summary of ITC-Unavailable for Ecom
        /// </summary>
        public DbSet<Gstr2B.CpEcomRejSummy> dbCpEcomRejSummary { get; set; }

        /// <summary>
        /// Represents Counter Party Summary of ITC-Unavailable for Ecoma
        /// </summary>
        public DbSet<Gstr2B.CpEcomaRejSummy> dbCpEcomaRejSummary { get; set; }

        #endregion

        #region ITC Unavailable Rejection Amendment Properties

        /// <summary>
        /// Represents Counter Party Summary of ITC-Unavailable->Amendment for B2b
        /// </summary>
        public DbSet<Gstr2B.CpItcReversalB2bRejSummy> dbCpItcReversalB2bRejSummary { get; set; }

        /// <summary>
        /// Represents Counter Party Summary of ITC-Unavailable->Amendment for B2ba
        /// </summary>
        public DbSet<Gstr2B.CpItcReversalB2baRejSummy> dbCpItcReversalB2baRejSummary { get; set; }

        /// <summary>
        /// Represents Counter Party Summary of ITC-Unavailable->Amendment for Cdnr
        /// </summary>
        public DbSet<Gstr2B.CpItcReversalCdnrRejSummy> dbCpItcReversalCdnrRejSummary { get; set; }

        /// <summary>
        /// Represents Counter Party Summary of ITC-Unavailable->Amendment for Cdnra
        /// </summary>
        public DbSet<Gstr2B.CpItcReversalCdnraRejSummy> dbCpItcReversalCdnraRejSummary { get; set; }

        #endregion

        #region ITC Available Reversal Data Properties

        /// <summary>
        /// Represents B2b data of section ITC-Reversal
        /// </summary>
        public DbSet<Gstr2B.DocItcReversalB2bData> dbDocItcReversalB2bData { get; set; }

        /// <summary>
        /// Represents B2ba data of section ITC-Reversal
        /// </summary>
        public DbSet<Gstr2B.DocItcReversalB2baData> dbDocItcReversalB2baData { get; set; }

        /// <summary>
        /// Represents Cdnr data of section ITC-Reversal
        /// </summary>
        public DbSet<Gstr2B.DocItcReversalCdnrData> dbDocItcReversalCdnrData { get; set; }

        /// <summary>
        /// Represents Cdnra data of section ITC-Reversal
        /// </summary>
        public DbSet<Gstr2B.DocItcReversalCdnraData> dbDocItcReversalCdnraData { get; set; }

        #endregion

        #region ITC Unavailable Rejection Data Properties

        /// <summary>
        /// Represents B2b data of section ITC-Unavailable
        /// </summary>
        public DbSet<Gstr2B.DocB2bRejData> dbDocB2bRejData { get; set; }

        /// <summary>
        /// Represents B2ba data of section ITC-Unavailable
        /// </summary>
        public DbSet<Gstr2B.DocB2baRejData> dbDocB2baRejData { get; set; }

        /// <summary>
        /// Represents Cdnr data of section ITC-Unavailable
        /// </summary>
        public DbSet<Gstr2B.DocCdnrRejData> dbDocCdnrRejData { get; set; }

        /// <summary>
        /// Represents Cdnra data of section ITC-Unavailable
        /// </summary>
        public DbSet<Gstr2B.DocCdnraRejData> dbDocCdnraRejData { get; set; }

        /// <summary>
        /// Represents Isd data of section ITC-Unavailable
        /// </summary>
        public DbSet<Gstr2B.DocIsdRejData> dbDocIsdRejData { get; set; }

        /// <summary>
        /// Represents Isda data of section ITC-Unavailable
        /// </summary>
        public DbSet<Gstr2B.DocIsdaRejData> dbDocIsdaRejData { get; set; }

        /// <summary>
        /// Represents Impg data of section ITC-Unavailable
        /// </summary>
        public DbSet<Gstr2B.DocImpgRejData> dbDocImpgRejData { get; set; }

        /// <summary>
        /// Represents ImpgSez data of section ITC-Unavailable
        /// </summary>
        public DbSet<Gstr2B.DocImpgSezRejData> dbDocImpgSezRejData { get; set; }

        /// <summary>
        /// Represents Ecom data of section ITC-Unavailable
        /// </summary>
        public DbSet<Gstr2B.DocEcomRejData> dbDocEcomRejData { get; set; }

        /// <summary>
        /// Represents Ecoma data of section ITC-Unavailable
        /// </summary>
        public DbSet<Gstr2B.DocEcomaRejData> dbDocEcomaRejData { get; set; }

        #endregion

        #region ITC Unavailable Rejection Amendment Data Properties

        /// <summary>
        /// Represents B2b data of section ITC-Unavailable->Amendment specifies ItcReversalB2b
        /// </summary>
        public DbSet<Gstr2B.DocItcReversalB2bRejData> dbDocItcReversalB2bRejData { get; set; }

        /// <summary>
        /// Represents B2ba data of section ITC-Unavailable->Amendment specifies ItcReversalB2ba
        /// </summary>
        public DbSet<Gstr2B.DocItcReversalB2baRejData> dbDocItcReversalB2baRejData { get; set; }

        /// <summary>
        /// Represents Cdnr data of section ITC-Unavailable->Amendment specifies ItcReversalCdnr
        /// </summary>
        public DbSet<Gstr2B.DocItcReversalCdnrRejData> dbDocItcReversalCdnrRejData { get; set; }

        /// <summary>
        /// Represents Cdnra data of section ITC-Unavailable->Amendment specifies ItcReversalCdnra
        /// </summary>
        public DbSet<Gstr2B.DocItcReversalCdnraRejData> dbDocItcReversalCdnraRejData { get; set; }

        #endregion

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="CnStr">connection string</param>
        public GSTR2BContext(string CnStr) : base(CnStr)
        {
            // Passing null turns off database initialization for this context type, so Entity
            // Framework never creates, drops or migrates the database and never checks the model
            // against a stored model hash. Every table behind the many DbSet properties above,
            // including the ITC reversal and rejection sections, must already exist with columns
            // that match the entity mappings; a missing table or column shows up only as an error
            // when a query or SaveChanges runs. The setting is static and keyed by the exact
            // generic type, so it applies to all instances of this context, and a subclass would
            // need its own call. Calling it in the constructor keeps it ahead of the first query,
            // because initialization runs on first use of a context. Removing the line would bring
            // back the default create-if-missing behaviour, which could build a schema from the
            // model on an empty database.
            Database.SetInitializer<GSTR2BContext>(null);
        }
    }
}
