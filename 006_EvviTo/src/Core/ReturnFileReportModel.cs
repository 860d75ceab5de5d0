/*
 * Data-holder classes for return-filing reports. Each ReturnFileReportModel holds one filing row
 * for a client: GSTIN, return period, form, filing status, date, acknowledgement number and mode.
 * ConsolidateReturnFileReportModel packs a whole year into one row, with four fields per month. No
 * logic runs here. Every value except ClientId is a string, so whoever fills them decides the date
 * and status formats, and readers must parse them.
 */
using Newtonsoft.Json;
using RestSharp;
using EvviTo.API;
using System.ComponentModel.DataAnnotations;

namespace EvviTo.Core
{
    /// <summary>
    /// The filing fields describe the return named by ReturnPeriod and Form; nothing here checks
    /// that they are set or that they agree with each other.
    /// </summary>
    public class ReturnFileReportModel
    {
        /// <summary>
        /// [Key] marks ClientId as the primary key for consumers that honour DataAnnotations, such
        /// as Entity Framework; as an int it is 0 when never assigned.
        /// </summary>
        [Key]
        public int ClientId { get; set; }
        public string GSTIN { get; set; }
        public string DateOfRegistration { get; set; }
        public string LegalName { get; set; }
        public string ReturnPeriod { get; set; }
        public string Form { get; set; }
        public string FilingStatus { get; set; }
        /// <summary>
        /// FilingDate is plain text, so sorting on it orders by characters rather than by calendar
        /// date, unless the stored format happens to sort that way.
        /// </summary>
        public string FilingDate { get; set; }
        public string AckNo { get; set; }
        public string FilingMode { get; set; }
        public string FilingPeriod { get; set; }
        public string RowColor { get; set; }
        public string AssesseeGroup { get; set; }
    }

    /// <summary>
    /// Wide layout with one row per client. Months run April to March in declaration order, each
    /// with the same four fields (status, date, acknowledgement number, mode), so adding a
    /// per-month column means adding it to all twelve months.
    /// </summary>
    public class ConsolidateReturnFileReportModel
    {
        [Key]
        public int ClientId { get; set; }
        public string GSTIN { get; set; }
        public string Branch { get; set; }
        public string DateOfRegistration { get; set; }
        public string LegalName { get; set; }
        public string TradeName { get; set; }
        public string Form { get; set; }
        /// <summary>
        /// A month's property name is "Ret" plus the month abbreviation plus the field name, e.g.
        /// May's date is RetMayFilingDate; any code that builds these names from a month string
        /// depends on this exact pattern.
        /// </summary>
        public string RetAprFilingStatus { get; set; }
        public string RetAprFilingDate { get; set; }
        public string RetAprAckNo { get; set; }
        public string RetAprFilingMode { get; set; }
        public string RetMayFilingStatus { get; set; }
        public string RetMayFilingDate { get; set; }
        public string RetMayAckNo { get; set; }
        public string RetMayFilingMode { get; set; }
        public string RetJunFilingStatus { get; set; }
        public string RetJunFilingDate { get; set; }
        public string RetJunAckNo { get; set; }
        public string RetJunFilingMode { get; set; }
        public string RetJulFilingStatus { get; set; }
        public string RetJulFilingDate { get; set; }
        public string RetJulAckNo { get; set; }
        public string RetJulFilingMode { get; set; }
        public string RetAugFilingStatus { get; set; }
        public string RetAugFilingDate { get; set; }
        public string RetAugAckNo { get; set; }
        public string RetAugFilingMode { get; set; }
        public string RetSepFilingStatus { get; set; }
        public string RetSepFilingDate { get; set; }
        public string RetSepAckNo { get; set; }
        public string RetSepFilingMode { get; set; }
        public string RetOctFilingStatus { get; set; }
        public string RetOctFilingDate { get; set; }
        public string RetOctAckNo { get; set; }
        public string RetOctFilingMode { get; set; }
        public string RetNovFilingStatus { get; set; }
        public string RetNovFilingDate { get; set; }
        public string RetNovAckNo { get; set; }
        public string RetNovFilingMode { get; set; }
        public string RetDecFilingStatus { get; set; }
        public string RetDecFilingDate { get; set; }
        public string RetDecAckNo { get; set; }
        public string RetDecFilingMode { get; set; }
        /// <summary>
        /// January to March follow December, so the April-start year stays together in one row.
        /// </summary>
        public string RetJanFilingStatus { get; set; }
        public string RetJanFilingDate { get; set; }
        public string RetJanAckNo { get; set; }
        public string RetJanFilingMode { get; set; }
        public string RetFebFilingStatus { get; set; }
        public string RetFebFilingDate { get; set; }
        public string RetFebAckNo { get; set; }
        public string RetFebFilingMode { get; set; }
        public string RetMarFilingStatus { get; set; }
        public string RetMarFilingDate { get; set; }
        public string RetMarAckNo { get; set; }
        public string RetMarFilingMode { get; set; }
        public string RowColor { get; set; }
        public string AssesseeGroup { get; set; }
    }
}
