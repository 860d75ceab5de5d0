/*
 * Rebuilds the annual return's B2BOR, B2BR and TDS/TCS summary schedules from auto-filled GSTR-4A
 * statements stored for the same client and financial year. A single click handler checks the
 * GSTR-4A context and license state, then loads the matching quarterly statements. After the user
 * confirms, it deletes the existing schedule rows from the database and from DataSource. It reads
 * each statement into interim rows keyed by counterparty GSTIN and rate, split by the counterparty
 * filing flag ("N" to B2BOR, "Y" to B2BR), plus raw TDS rows, then merges them into DataSource and
 * saves. ProgressPanel's text and inProgress flag are UI state the handler updates throughout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Syncfusion.Windows.Shared;
using EvviTo.Core;
using static EvviTo.Core.GSTR4A;
using static EvviTo.Core.GSTR4Annual;
using System.Windows.Threading;
using System.Windows.Media.Animation;
using System.Security.Cryptography.X509Certificates;
using Syncfusion.UI.Xaml.Grid;
using System.Xml.Serialization;

using System.Data.Entity;
using System.Dynamic;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR4AnnualUpload.xaml
    /// </summary>
    public partial class GSTR4AnnualUpload : ApiUCBase
    {       


        /// <summary>
        /// Async void handler, so nothing awaits it; exceptions raised inside the try are caught
        /// and logged below instead of reaching the caller. Each await resumes on the UI thread,
        /// which the MessageBox and ProgressPanel calls rely on.
        /// </summary>
        private async void btnFillFromGSTR4A_Click(object sender, RoutedEventArgs e)
        {
            // Without the GSTR-4A context there is nothing to read, so the handler leaves before
            // switching the progress panel on.
            if (DatabaseContextGstr4A == null)
                return;

            // Only a user already marked as licensed whose LicenseVersion is false is stopped
            // here. A null GstSession makes the comparison false, so the handler carries on.
            if (GstSession?.AlreadyLicenseUser == true && LicenseVersion == false)
            {
                MessageBox.Show($"Your Renewal is due for F.Y.{FY}. Contact Example Software Support - 000-0000000");
                return;
            }

            try
            {
                // The progress flag is set before the query runs. The short delay yields to the
                // dispatcher so the panel and its text can render before the synchronous query
                // below holds the thread.
                ProgressPanel.inProgress = true;
                ProgressPanel.progressText = "Fetching GSTR-4A Data...";
                await Task.Delay(20);
                // Periods are month code plus year. The 06, 09 and 12 periods take FY's first four
                // characters, and the 03 period takes characters five to eight. For an FY shaped
                // "AAAA-BBBB" this matches "06AAAA", "09AAAA", "12AAAA" and "03BBBB". An FY
                // shorter than nine characters makes Substring throw, which the catch below logs.
                // ToList runs the query at once.
                var gstr4AList = DatabaseContextGstr4A.dbGstr4A.Where(x => x.ClientId == TaxPayerID && x.ViewMode == "Auto Filled Data" && (x.FilingPeriod == "06" + FY.Substring(0, 4) || x.FilingPeriod == "09" + FY.Substring(0, 4)
                || x.FilingPeriod == "12" + FY.Substring(0, 4) || x.FilingPeriod == "03" + FY.Substring(5, 4))).ToList();
                // When no statement matches, the prompt, the deletion and the rebuild are all
                // skipped, but MarkSchedulesWithData still runs after this block.
                if (gstr4AList != null && gstr4AList.Count > 0)
                {
                    // Choosing No returns inside the try block, so inProgress is reset here
                    // before that return skips the reset below.
                    if (MessageBox.Show("This will delete data from B2BOR, B2BR and TDS/TCS Summary and Fill it from GSTR-4A. Do you want to Continue?", "Fill From GSTR-4A", MessageBoxButton.YesNo, MessageBoxImage.Question)
                        == MessageBoxResult.No)
                    {
                        ProgressPanel.inProgress = false;
                        return;
                    }
                    else
                    {
                        // Removal is queued only for collections that currently hold rows.
                        // RemoveRange marks those entities as deleted in the context, and nothing
                        // is written until the save below.
                        if (DataSource?.B2BR?.Count > 0)
                        {
                            DatabaseContext.dbB2BR.RemoveRange(DataSource.B2BR);
                        }
                        if (DataSource?.B2BOR?.Count > 0)
                        {
                            DatabaseContext.dbB2BOR.RemoveRange(DataSource.B2BOR);
                        }
                        if (DataSource?.TdsTcsSummaryData?.Count > 0)
                        {
                            DatabaseContext.dbTdsTcsSummaryData.RemoveRange(DataSource.TdsTcsSummaryData);
                        }
                        // The deletions are committed before any new row is built. If a later step
                        // throws, the database keeps the emptied schedules and the catch only logs
                        // the error.
                        await DatabaseContext.SaveChangesAsync();

                        // The in-memory collections are emptied after the save, so the merged rows
                        // added further down are the only rows they will hold.
                        DataSource.B2BR?.Clear();
                        DataSource.B2BOR?.Clear();                        
                        DataSource.TdsTcsSummaryData?.Clear();

                        // The lists below collect per-quarter rows from all matched statements.
                        // They are merged by Ctin and rate once every quarter has been read.
                        List<B2borInvoices> lstB2bOr = new List<B2borInvoices>();
                        List<B2brInvoices> lstB2br = new List<B2brInvoices>();
                        List<TDSTCSSummary> lstTdsTcs = new List<TDSTCSSummary>();
                        // Each statement is one filing period. Its interim rows are appended to
                        // the shared lists, so the same Ctin and rate can appear once per
                        // statement and source (B2B and B2BA) before the merge.
                        foreach (var data in gstr4AList)
                        {
                            // The progress text is reset for every statement, and each short delay
                            // lets the panel repaint between stages.
                            ProgressPanel.progressText = "Populating B2BOR...";
                            await Task.Delay(20);
                            if (data?.B2B != null)
                            {
                                // Only B2B rows whose flag is exactly "N" pick the keys here.
                                // Distinct compares the anonymous type by value over Ctin, trade
                                // name and rate together, and the keys are ordered by Ctin.
                                foreach (var b2b in data?.B2B?.Where(x => x.CounterPartyFilingStatus == "N")?.Select(x => new
                                {
                                    Ctin = x.Ctin,
                                    CtinTradeName = string.IsNullOrEmpty(x.CtinTradeName?.Trim() ?? "") ? "x.CtinName" : x.CtinTradeName,
                                    Rate = x.Rate,
                                })?.Distinct()?.OrderBy(x => x.Ctin))
                                {
                                    // One row is added per distinct Ctin, trade name and rate
                                    // within a single quarter. The amounts on it are summed over
                                    // that Ctin's rows at that rate; these rows are interim and are
                                    // merged again after the loop.
                                    var finalB2bOr = new B2borInvoices()
                                    {
                                        Ctin = b2b?.Ctin ?? "",
                                        PlaceOfSupply = GSTIN.Substring(0, 2),
                                        Checksum = "",
                                        Rate = b2b?.Rate ?? 0,
                                        Gstr4AnnualId = Gstr4AnnualId,
                                        TradeName = b2b?.CtinTradeName ?? "",
                                        CessAmount = (data?.B2B?.Where(x => x.Ctin == b2b.Ctin && x.Rate == b2b.Rate)?.Sum(x => x.CessAmount) ?? 0) +
                            (data?.CDNR?.Where(x => x.Ctin == b2b.Ctin && x.Rate == b2b.Rate && x.CounterPartyFilingStatus == "N")?.Sum(x => x.CessAmount) ?? 0) - (data?.CDNR?.Where(x => x.Ctin == b2b.Ctin && x.Rate == b2b.Rate && x.CounterPartyFilingStatus == "N")?.Sum(x => x.DtlCess)?? 0) +
                            (data?.CDNRA?.Where(x => x.Ctin == b2b.Ctin && x.Rate == b2b.Rate && x.CounterPartyFilingStatus == "N")?.Sum(x => x.DtlCess)?? 0) -
                            (data?.CDNRA?.Where(x => x.Ctin == b2b.Ctin && x.Rate == b2b.Rate && x.CounterPartyFilingStatus == "N")?.Sum(x => x.CessAmount) ?? 0),
                                        CgstAmount = (data?.B2B?.Where(x => x.Ctin == b2b.Ctin && x.Rate == b2b.Rate)?.Sum(x => x.CgstAmount) ?? 0) +
                            (data?.CDNR?.Where(x => x.Ctin == b2b.Ctin && x.Rate == b2b.Rate && x.CounterPartyFilingStatus == "N")?.Sum(x => x.CgstAmount) ?? 0) - (data?.CDNR?.Where(x => x.Ctin == b2b.Ctin && x.Rate == b2b.Rate && x.CounterPartyFilingStatus == "N")?.Sum(x => x.DtlCgst) ?? 0) +
                            (data?.CDNRA?.Where(x => x.Ctin == b2b.Ctin && x.Rate == b2b.Rate && x.CounterPartyFilingStatus == "N")?.Sum(x => x.DtlCgst) ?? 0) -
                            (data?.CDNRA?.Where(x => x.Ctin == b2b.Ctin && x.Rate == b2b.Rate && x.CounterPartyFilingStatus == "N")?.Sum(x => x.CgstAmount) ?? 0),
                                        IgstAmount = (data?.B2B?.Where(x => x.Ctin == b2b.Ctin && x.Rate == b2b.Rate)?.Sum(x => x.IgstAmount) ?? 0) +
                            (data?.CDNR?.Where(x => x.Ctin == b2b.Ctin && x.Rate == b2b.Rate && x.CounterPartyFilingStatus == "N")?.Sum(x => x.IgstAmount) ?? 0) - (data?.CDNR?.Where(x => x.Ctin == b2b.Ctin && x.Rate == b2b.Rate && x.CounterPartyFilingStatus == "N")?.Sum(x => x.DtlIgst) ?? 0) +
                            (data?.CDNRA?.Where(x => x.Ctin == b2b.Ctin && x.Rate == b2b.Rate && x.CounterPartyFilingStatus == "N")?.Sum(x => x.DtlIgst) ?? 0) -
                            (data?.CDNRA?.Where(x => x.Ctin == b2b.Ctin && x.Rate == b2b.Rate && x.CounterPartyFilingStatus == "N")?.Sum(x => x.IgstAmount) ?? 0),
                                        SgstAmount = (data?.B2B?.Where(x => x.Ctin == b2b.Ctin && x.Rate == b2b.Rate)?.Sum(x => x.SgstAmount) ?? 0) +
                            (data?.CDNR?.Where(x => x.Ctin == b2b.Ctin && x.Rate == b2b.Rate && x.CounterPartyFilingStatus == "N")?.Sum(x => x.SgstAmount) ?? 0) - (data?.CDNR?.Where(x => x.Ctin == b2b.Ctin && x.Rate == b2b.Rate && x.CounterPartyFilingStatus == "N")?.Sum(x => x.DtlSgst) ?? 0) +
                            (data?.CDNRA?.Where(x => x.Ctin == b2b.Ctin && x.Rate == b2b.Rate && x.CounterPartyFilingStatus == "N")?.Sum(x => x.DtlSgst) ?? 0) -
                            (data?.CDNRA?.Where(x => x.Ctin == b2b.Ctin && x.Rate == b2b.Rate && x.CounterPartyFilingStatus == "N")?.Sum(x => x.SgstAmount) ?? 0),
                                        TaxableValue = (data?.B2B?.Where(x => x.Ctin == b2b.Ctin && x.Rate == b2b.Rate && x.CounterPartyFilingStatus == "N")?.Sum(x => x.TaxableValue) ?? 0) +
                            (data?.CDNR?.Where(x => x.Ctin == b2b.Ctin && x.Rate == b2b.Rate && x.CounterPartyFilingStatus == "N")?.Sum(x => x.TaxableValue) ?? 0) - (data?.CDNR?.Where(x => x.Ctin == b2b.Ctin && x.Rate == b2b.Rate && x.CounterPartyFilingStatus == "N")?.Sum(x => x.DtlTaxableValue) ?? 0) +
                            (data?.CDNRA?.Where(x => x.Ctin == b2b.Ctin && x.Rate == b2b.Rate && x.CounterPartyFilingStatus == "N")?.Sum(x => x.DtlTaxableValue) ?? 0) -
                            (data?.CDNRA?.Where(x => x.Ctin == b2b.Ctin && x.Rate == b2b.Rate && x.CounterPartyFilingStatus == "N")?.Sum(x => x.TaxableValue) ?? 0)
                                    };

                                    // Each tax head on the row is the B2B sum, plus CDNR amounts,
                                    // minus CDNR Dtl values, plus CDNRA Dtl values, minus CDNRA
                                    // amounts. For CGST, with B2B 100, CDNR 10 and Dtl 4, and
                                    // CDNRA Dtl 3 and amount 5, this gives 100 + 10 - 4 + 3 - 5 =
                                    // 104. Only note rows flagged "N" for the same Ctin and rate
                                    // count.
                                    lstB2bOr.Add(finalB2bOr);
                                }
                            }
                            // A statement without amendment rows skips this block. Its B2B rows
                            // above are still kept.
                            if (data?.B2BA != null)
                            {
                                // Here the flag is upper-cased before comparing, so "n" and "N"
                                // both match. A null flag yields null through ?.ToUpper() and is
                                // left out.
                                foreach (var b2b in data?.B2BA?.Where(x => x.CounterPartyFilingStatus?.ToUpper() == "N").Select(x => new
                                {
                                    Ctin = x.Ctin,
                                    CtinTradeName = string.IsNullOrEmpty(x.CtinTradeName?.Trim() ?? "") ? "x.CtinName" : x.CtinTradeName,
                                    Rate = x.Rate,
                                })?.Distinct()?.OrderBy(x => x.Ctin))
                                {
                                    // Amended invoices are added as their own rows, without
                                    // netting against notes. They are combined with the other rows
                                    // for the same Ctin and rate in the final merge.
                                    var finalB2bOr = new B2borInvoices()
                                    {
                                        Ctin = b2b?.Ctin ?? "",
                                        PlaceOfSupply = GSTIN.Substring(0, 2),
                                        Checksum = "",
                                        Rate = b2b?.Rate ?? 0,
                                        Gstr4AnnualId = Gstr4AnnualId,
                                        TradeName = b2b?.CtinTradeName ?? "",
                                        CessAmount = (data?.B2BA?.Where(x => x.Ctin == b2b.Ctin && x.Rate == b2b.Rate).Sum(x => x.CessAmount) ?? 0),
                                        CgstAmount = (data?.B2BA?.Where(x => x.Ctin == b2b.Ctin && x.Rate == b2b.Rate).Sum(x => x.CgstAmount) ?? 0),
                                        IgstAmount = (data?.B2BA?.Where(x => x.Ctin == b2b.Ctin && x.Rate == b2b.Rate).Sum(x => x.IgstAmount) ?? 0),
                                        SgstAmount = (data?.B2BA?.Where(x => x.Ctin == b2b.Ctin && x.Rate == b2b.Rate).Sum(x => x.SgstAmount) ?? 0),
                                        TaxableValue = (data?.B2BA?.Where(x => x.Ctin == b2b.Ctin && x.Rate == b2b.Rate).Sum(x => x.TaxableValue) ?? 0)
                                    };

                                    // The amended totals go in as a separate interim row, even
                                    // when a B2B row above already has the same Ctin and rate. The
                                    // two are summed in the merge after the loop.
                                    lstB2bOr.Add(finalB2bOr);
                                }
                            }
                            // B2BR is built the same way as B2BOR but from rows flagged "Y". Rows
                            // of each flag end up in exactly one of the two schedules.
                            ProgressPanel.progressText = "Populating B2BR...";
                            await Task.Delay(20);
                            // The check for B2B rows is repeated because this block is independent
                            // of the B2BOR block above.
                            if (data?.B2B != null)
                            {
                                // The B2B flag is again compared exactly, here to "Y". Keys are
                                // Ctin, trade name and rate, made distinct by value and ordered by
                                // Ctin.
                                foreach (var b2b in data?.B2B?.Where(x => x.CounterPartyFilingStatus == "Y").Select(x => new
                                {
                                    Ctin = x.Ctin,
                                    CtinTradeName = string.IsNullOrEmpty(x.CtinTradeName?.Trim() ?? "") ? "x.CtinName" : x.CtinTradeName,
                                    Rate = x.Rate,
                                })?.Distinct()?.OrderBy(x => x.Ctin))
                                {
                                    // Same netting as for B2BOR, with CDNR and CDNRA rows
                                    // restricted to flag "Y". For example, B2B IGST 50, CDNR IGST
                                    // 6 and Dtl 2, and no CDNRA rows give 50 + 6 - 2 = 54.
                                    var finalB2bRe = new B2brInvoices()
                                    {
                                        Ctin = b2b?.Ctin ?? "",
                                        PlaceOfSupply = GSTIN.Substring(0, 2),
                                        Checksum = "",
                                        Rate = b2b?.Rate ?? 0,
                                        Gstr4AnnualId = Gstr4AnnualId,
                                        TradeName = b2b?.CtinTradeName ?? "",
                                        CessAmount = (data?.B2B?.Where(x => x.Ctin == b2b.Ctin && x.Rate == b2b.Rate)?.Sum(x => x.CessAmount) ?? 0) +
                            (data?.CDNR?.Where(x => x.Ctin == b2b.Ctin && x.Rate == b2b.Rate && x.CounterPartyFilingStatus == "Y")?.Sum(x => x.CessAmount) ?? 0) - (data?.CDNR?.Where(x => x.Ctin == b2b.Ctin && x.Rate == b2b.Rate && x.CounterPartyFilingStatus == "Y")?.Sum(x => x.DtlCess) ?? 0) +
                            (data?.CDNRA?.Where(x => x.Ctin == b2b.Ctin && x.Rate == b2b.Rate && x.CounterPartyFilingStatus == "Y")?.Sum(x => x.DtlCess) ?? 0) -
                            (data?.CDNRA?.Where(x => x.Ctin == b2b.Ctin && x.Rate == b2b.Rate && x.CounterPartyFilingStatus == "Y")?.Sum(x => x.CessAmount) ?? 0),
                                        CgstAmount = (data?.B2B?.Where(x => x.Ctin == b2b.Ctin && x.Rate == b2b.Rate)?.Sum(x => x.CgstAmount) ?? 0) +
                            (data?.CDNR?.Where(x => x.Ctin == b2b.Ctin && x.Rate == b2b.Rate && x.CounterPartyFilingStatus == "Y")?.Sum(x => x.CgstAmount) ?? 0) - (data?.CDNR?.Where(x => x.Ctin == b2b.Ctin && x.Rate == b2b.Rate && x.CounterPartyFilingStatus == "Y")?.Sum(x => x.DtlCgst) ?? 0) +
                            (data?.CDNRA?.Where(x => x.Ctin == b2b.Ctin && x.Rate == b2b.Rate && x.CounterPartyFilingStatus == "Y")?.Sum(x => x.DtlCgst) ?? 0) -
                            (data?.CDNRA?.Where(x => x.Ctin == b2b.Ctin && x.Rate == b2b.Rate && x.CounterPartyFilingStatus == "Y")?.Sum(x => x.CgstAmount) ?? 0),
                                        IgstAmount = (data?.B2B?.Where(x => x.Ctin == b2b.Ctin && x.Rate == b2b.Rate)?.Sum(x => x.IgstAmount) ?? 0) +
                            (data?.CDNR?.Where(x => x.Ctin == b2b.Ctin && x.Rate == b2b.Rate && x.CounterPartyFilingStatus == "Y")?.Sum(x => x.IgstAmount) ?? 0) - (data?.CDNR?.Where(x => x.Ctin == b2b.Ctin && x.Rate == b2b.Rate && x.CounterPartyFilingStatus == "Y")?.Sum(x => x.DtlIgst) ?? 0) +
                            (data?.CDNRA?.Where(x => x.Ctin == b2b.Ctin && x.Rate == b2b.Rate && x.CounterPartyFilingStatus == "Y")?.Sum(x => x.DtlIgst) ?? 0) -
                            (data?.CDNRA?.Where(x => x.Ctin == b2b.Ctin && x.Rate == b2b.Rate && x.CounterPartyFilingStatus == "Y")?.Sum(x => x.IgstAmount) ?? 0),
                                        SgstAmount = (data?.B2B?.Where(x => x.Ctin == b2b.Ctin && x.Rate == b2b.Rate)?.Sum(x => x.SgstAmount) ?? 0) +
                            (data?.CDNR?.Where(x => x.Ctin == b2b.Ctin && x.Rate == b2b.Rate && x.CounterPartyFilingStatus == "Y")?.Sum(x => x.SgstAmount) ?? 0) - (data?.CDNR?.Where(x => x.Ctin == b2b.Ctin && x.Rate == b2b.Rate && x.CounterPartyFilingStatus == "Y")?.Sum(x => x.DtlSgst) ?? 0) +
                            (data?.CDNRA?.Where(x => x.Ctin == b2b.Ctin && x.Rate == b2b.Rate && x.CounterPartyFilingStatus == "Y")?.Sum(x => x.DtlSgst) ?? 0) -
                            (data?.CDNRA?.Where(x => x.Ctin == b2b.Ctin && x.Rate == b2b.Rate && x.CounterPartyFilingStatus == "Y")?.Sum(x => x.SgstAmount) ?? 0),
                                        TaxableValue = (data?.B2B?.Where(x => x.Ctin == b2b.Ctin && x.Rate == b2b.Rate && x.CounterPartyFilingStatus == "Y")?.Sum(x => x.TaxableValue) ?? 0) +
                            (data?.CDNR?.Where(x => x.Ctin == b2b.Ctin && x.Rate == b2b.Rate && x.CounterPartyFilingStatus == "Y")?.Sum(x => x.TaxableValue) ?? 0) - (data?.CDNR?.Where(x => x.Ctin == b2b.Ctin && x.Rate == b2b.Rate && x.CounterPartyFilingStatus == "Y")?.Sum(x => x.DtlTaxableValue) ?? 0) +
                            (data?.CDNRA?.Where(x => x.Ctin == b2b.Ctin && x.Rate == b2b.Rate && x.CounterPartyFilingStatus == "Y")?.Sum(x => x.DtlTaxableValue) ?? 0) -
                            (data?.CDNRA?.Where(x => x.Ctin == b2b.Ctin && x.Rate == b2b.Rate && x.CounterPartyFilingStatus == "Y")?.Sum(x => x.TaxableValue) ?? 0)
                                    };

                                    // This is an interim row only. It is summed with the rows from
                                    // other statements and from B2BA during the final B2BR merge.
                                    lstB2br.Add(finalB2bRe);
                                }
                            }
                            // Amended invoices flagged "Y" (in any case) are handled here, with no
                            // note netting, mirroring the B2BOR amendment block.
                            if (data?.B2BA != null)
                            {
                                foreach (var b2b in data?.B2BA?.Where(x => x.CounterPartyFilingStatus?.ToUpper() == "Y").Select(x => new
                                {
                                    Ctin = x.Ctin,
                                    CtinTradeName = string.IsNullOrEmpty(x.CtinTradeName?.Trim() ?? "") ? "x.CtinName" : x.CtinTradeName,
                                    Rate = x.Rate,
                                })?.Distinct()?.OrderBy(x => x.Ctin))
                                {
                                    // Each amount is the plain sum of this statement's B2BA rows
                                    // for the Ctin and rate. For example, taxable values 200 and
                                    // 300 give 500.
                                    var finalB2bRe = new B2brInvoices()
                                    {
                                        Ctin = b2b?.Ctin ?? "",
                                        PlaceOfSupply = GSTIN.Substring(0, 2),
                                        Checksum = "",
                                        Rate = b2b?.Rate ?? 0,
                                        Gstr4AnnualId = Gstr4AnnualId,
                                        TradeName = b2b?.CtinTradeName ?? "",
                                        CessAmount = (data?.B2BA?.Where(x => x.Ctin == b2b.Ctin && x.Rate == b2b.Rate).Sum(x => x.CessAmount) ?? 0),
                                        CgstAmount = (data?.B2BA?.Where(x => x.Ctin == b2b.Ctin && x.Rate == b2b.Rate).Sum(x => x.CgstAmount) ?? 0),
                                        IgstAmount = (data?.B2BA?.Where(x => x.Ctin == b2b.Ctin && x.Rate == b2b.Rate).Sum(x => x.IgstAmount) ?? 0),
                                        SgstAmount = (data?.B2BA?.Where(x => x.Ctin == b2b.Ctin && x.Rate == b2b.Rate).Sum(x => x.SgstAmount) ?? 0),
                                        TaxableValue = (data?.B2BA?.Where(x => x.Ctin == b2b.Ctin && x.Rate == b2b.Rate).Sum(x => x.TaxableValue) ?? 0)
                                    };

                                    // Added as its own interim row. Rows with the same Ctin and
                                    // rate are combined after the loop.
                                    lstB2br.Add(finalB2bRe);
                                }
                            }
                            // TDS/TCS entries are read last for each statement and are not split
                            // by any filing flag.
                            ProgressPanel.progressText = "Populating TDS/TCS...";
                            await Task.Delay(20);
                            // The ToList snapshot is null when the statement has no TDS
                            // collection, and the block is then skipped.
                            var getTDS4A = data?.TDS?.ToList();
                            if (getTDS4A != null)
                            {
                                foreach (var tds4A in getTDS4A)
                                {
                                    // One row per TDS entry, with no grouping yet. The deductor's
                                    // Gstin is stored as Ctin so the merge can group by it, and
                                    // AmountDeducted is carried as GrossValue.
                                    var finalTds = new TDSTCSSummary()
                                    {
                                        Gstr4AnnualId = Gstr4AnnualId,
                                        CgstAmount = tds4A?.CgstAmount ?? 0,
                                        GrossValue = tds4A?.AmountDeducted ?? 0,
                                        SgstAmount = tds4A?.SgstAmount ?? 0,
                                        Ctin = tds4A?.Gstin ?? ""
                                    };
                                    lstTdsTcs.Add(finalTds);
                                }
                            }
                            // These lines run at the end of every statement. The success text is
                            // therefore already shown while the merge and final save below are
                            // still pending.
                            ProgressPanel.progressText = "";
                            ProgressPanel.dbLastAction = "Fill Data from GSTR-4A Successful.";
                            await Task.Delay(20);

                        }

                        if (lstB2bOr.Count > 0)
                        {
                            // In the final merge, one row is created per distinct Ctin and rate
                            // across all four quarters. Each amount is the sum of every interim
                            // row for that Ctin and rate, and tax heads are rounded to two places. For
                            // example, quarterly CGST of 10.005 and 20.001 gives
                            // Math.Round(30.006, 2) = 30.01.
                            foreach (var b2b in lstB2bOr?.Select(x => new
                            {
                                Ctin = x.Ctin,
                                Rate = x.Rate,
                            })?.Distinct()?.OrderBy(x => x.Ctin))
                            {
                                // Merged rows carry no TradeName because the merge key holds only
                                // Ctin and rate. Place of supply is still the first two characters
                                // of the taxpayer's GSTIN.
                                var finalB2bOr = new B2borInvoices()
                                {
                                    Ctin = b2b?.Ctin ?? "",
                                    PlaceOfSupply = GSTIN.Substring(0, 2),
                                    Checksum = "",
                                    Rate = b2b?.Rate ?? 0,
                                    Gstr4AnnualId = Gstr4AnnualId,
                                    CessAmount = Math.Round(lstB2bOr.Where(x => x.Ctin == b2b.Ctin && x.Rate == b2b.Rate).Sum(x => x.CessAmount) ?? 0, 2),
                                    CgstAmount = Math.Round(lstB2bOr.Where(x => x.Ctin == b2b.Ctin && x.Rate == b2b.Rate).Sum(x => x.CgstAmount) ?? 0, 2),
                                    IgstAmount = Math.Round(lstB2bOr.Where(x => x.Ctin == b2b.Ctin && x.Rate == b2b.Rate).Sum(x => x.IgstAmount) ?? 0, 2),
                                    SgstAmount = Math.Round(lstB2bOr.Where(x => x.Ctin == b2b.Ctin && x.Rate == b2b.Rate).Sum(x => x.SgstAmount) ?? 0, 2),
                                    TaxableValue = lstB2bOr.Where(x => x.Ctin == b2b.Ctin && x.Rate == b2b.Rate).Sum(x => x.TaxableValue) ?? 0
                                };

                                // Rows go into DataSource's collection. The only save after this
                                // merge is the SaveChangesAsync call further down.
                                DataSource.B2BOR.Add(finalB2bOr);
                            }

                        }
                        // The B2BR merge groups by Ctin and rate in the same way as B2BOR. Here
                        // TaxableValue is rounded to two places along with the tax heads.
                        if (lstB2br.Count > 0)
                        {
                            foreach (var b2b in lstB2br?.Select(x => new
                            {
                                Ctin = x.Ctin,
                                Rate = x.Rate,
                            })?.Distinct()?.OrderBy(x => x.Ctin))
                            {
                                // Math.Round with two digits uses round-half-to-even by default.
                                // Taxable values of 0.105 and 0.02 sum to 0.125 and round to 0.12,
                                // not 0.13.
                                var finalB2bRe = new B2brInvoices()
                                {
                                    Ctin = b2b?.Ctin ?? "",
                                    PlaceOfSupply = GSTIN.Substring(0, 2),
                                    Checksum = "",
                                    Rate = b2b?.Rate ?? 0,
                                    Gstr4AnnualId = Gstr4AnnualId,
                                    CessAmount = Math.Round(lstB2br.Where(x => x.Ctin == b2b.Ctin && x.Rate == b2b.Rate).Sum(x => x.CessAmount) ?? 0, 2),
                                    CgstAmount = Math.Round(lstB2br.Where(x => x.Ctin == b2b.Ctin && x.Rate == b2b.Rate).Sum(x => x.CgstAmount) ?? 0, 2),
                                    IgstAmount = Math.Round(lstB2br.Where(x => x.Ctin == b2b.Ctin && x.Rate == b2b.Rate).Sum(x => x.IgstAmount) ?? 0, 2),
                                    SgstAmount = Math.Round(lstB2br.Where(x => x.Ctin == b2b.Ctin && x.Rate == b2b.Rate).Sum(x => x.SgstAmount) ?? 0, 2),
                                    TaxableValue = Math.Round(lstB2br.Where(x => x.Ctin == b2b.Ctin && x.Rate == b2b.Rate).Sum(x => x.TaxableValue) ?? 0, 2)
                                };

                                // Each merged row is appended to the bound B2BR collection once
                                // per distinct Ctin and rate across all statements.
                                DataSource.B2BR.Add(finalB2bRe);
                            }

                        }
                        // TDS rows are merged by Ctin alone, because they were never split by
                        // rate.
                        if (lstTdsTcs.Count > 0)
                        {
                            // Deductions from the same Gstin in different quarters become one row.
                            // For example, gross values 1000.004 and 500.003 give
                            // Math.Round(1500.007, 2) = 1500.01.
                            foreach (var tdsTcs in lstTdsTcs.Select(x => new { Ctin = x.Ctin })?.Distinct()?.OrderBy(x => x.Ctin))
                            {
                                var finalTdsTcs = new TDSTCSSummary()
                                {
                                    Gstr4AnnualId = Gstr4AnnualId,
                                    CgstAmount = Math.Round(lstTdsTcs.Where(x => x.Ctin == tdsTcs.Ctin).Sum(x => x.CgstAmount) ?? 0, 2),
                                    GrossValue = Math.Round(lstTdsTcs.Where(x => x.Ctin == tdsTcs.Ctin).Sum(x => x.GrossValue) ?? 0, 2),
                                    SgstAmount = Math.Round(lstTdsTcs.Where(x => x.Ctin == tdsTcs.Ctin).Sum(x => x.SgstAmount) ?? 0, 2),
                                    Ctin = tdsTcs?.Ctin ?? ""
                                };
                                // The merged summary row carries only the CGST, SGST and gross
                                // value fields filled above, plus Ctin and the annual id.
                                DataSource.TdsTcsSummaryData.Add(finalTdsTcs);
                            }

                        }
                        // One save commits every row added by the three merges. It runs only on
                        // the confirmed path, after the earlier save has committed the deletions.
                        await DatabaseContext.SaveChangesAsync();

                    }
                }

                // Runs after a completed fill, and also when no statement matched. An exception
                // thrown earlier skips it, and declining the prompt returns before it.
                MarkSchedulesWithData(DataSource);
            }

            catch (Exception ex)
            {
                // The exception is logged through the progress panel and not rethrown. An async
                // void handler would otherwise pass it to the dispatcher, which can end the
                // application.
                Logger.DBError(ex, ProgressPanel);

            }
            // Reached after success or a logged error; the early return when the user declines
            // resets it itself.
            ProgressPanel.inProgress = false;
        }





    }
}
