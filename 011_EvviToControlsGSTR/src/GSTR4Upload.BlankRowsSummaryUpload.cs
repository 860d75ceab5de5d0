/*
 * Pads the GSTR-4 upload control's schedule collections with empty rows, rebuilds the Summary list
 * that pairs saved with downloaded data, and runs the upload picked from the schedule drop-down.
 * AddBlankRows touches only the seventeen collections of DataSource and stamps each new row with
 * its Gstr4Id. LoadSummary reads one saved and one downloaded dbGstr4 record for the client and
 * filing period and passes each to a GSTR4Tools builder per schedule. The drop-down handler checks
 * ReturnStatus, keeps the ticked schedules in lstUploadSchedules, then saves, uploads, flags those
 * schedules, logs the transaction and saves again, with InProgress set from the upload call
 * onward.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Entity;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using EvviTo.API;
using EvviTo.Core;
using Syncfusion.Windows.Tools.Controls;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR4Upload.xaml
    /// </summary>
    public partial class GSTR4Upload : ApiUCBase
    {
        /// <summary>
        /// Adds blank rows to each of the seventeen schedule collections of the given control's
        /// DataSource, in a fixed order from B2BInvs to TDSDetails. A null collection is created
        /// and gets 10 rows, an empty one also gets 10, and one that already holds rows gets a
        /// single extra row, so a list of 3 ends with 4. Every call therefore grows each collection
        /// by at least one row, and two calls on a fresh control leave 11 rows per schedule. It is
        /// static and receives the control as a parameter.
        /// </summary>
        private static void AddBlankRows(GSTR4Upload gstr4upload)
        {
            // Any exception, for example from a null DataSource, ends the method at that point
            // with nothing reported; collections handled before the failure keep the rows already
            // added, and later ones get none.
            try
            {
                // Reused by every block below; each block assigns it on both branches before its
                // loop, so a new schedule block must do the same or it would run with the previous
                // block's value.
                int count;
                // A null collection is created here and given 10 rows, the same number an existing
                // empty one gets.
                if (gstr4upload.DataSource.B2BInvs == null)
                {
                    gstr4upload.DataSource.B2BInvs = new ObservableCollection<Gstr4.B2BInv>();
                    count = 10;
                }
                else
                {
                    // An empty list gets 10 rows to start, while a list that already has rows,
                    // whatever they are, gets just one more.
                    count = gstr4upload.DataSource.B2BInvs.Count > 0 ? 1 : 10;
                }

                // Rows go through Add one at a time, so anything observing the
                // ObservableCollection receives one change notification per row, 10 for a fresh
                // list.
                for (int i = 0; i < count; i++)
                {
                    var invoice = new Gstr4.B2BInv();
                    // Each row carries the Gstr4Id of the DataSource it joins, read at the time of
                    // the call, so it belongs to the same return as the existing rows.
                    invoice.Gstr4Id = gstr4upload.DataSource.Gstr4Id;
                    invoice.ctlUploadFlag = "";
                    gstr4upload.DataSource.B2BInvs.Add(invoice);
                }
                // From here the same null, empty or non-empty rule and the same Gstr4Id stamping
                // repeat for each remaining schedule; only the collection and the row type change.
                if (gstr4upload.DataSource.B2BAInvs == null)
                {
                    gstr4upload.DataSource.B2BAInvs = new ObservableCollection<Gstr4.B2BAInv>();
                    count = 10;
                }
                else
                {
                    count = gstr4upload.DataSource.B2BAInvs.Count > 0 ? 1 : 10;
                }

                for (int i = 0; i < count; i++)
                {
                    var b2ba = new Gstr4.B2BAInv();
                    b2ba.Gstr4Id = gstr4upload.DataSource.Gstr4Id;
                    b2ba.ctlUploadFlag = "";
                    gstr4upload.DataSource.B2BAInvs.Add(b2ba);
                }
                if (gstr4upload.DataSource.B2burs == null)
                {
                    gstr4upload.DataSource.B2burs = new ObservableCollection<Gstr4.B2BUr>();
                    count = 10;
                }
                else
                {
                    count = gstr4upload.DataSource.B2burs.Count > 0 ? 1 : 10;
                }

                for (int i = 0; i < count; i++)
                {
                    var b2bur = new Gstr4.B2BUr();
                    b2bur.Gstr4Id = gstr4upload.DataSource.Gstr4Id;
                    b2bur.ctlUploadFlag = "";
                    gstr4upload.DataSource.B2burs.Add(b2bur);
                }
                if (gstr4upload.DataSource.B2burAs == null)
                {
                    gstr4upload.DataSource.B2burAs = new ObservableCollection<Gstr4.B2BUrA>();
                    count = 10;
                }
                else
                {
                    count = gstr4upload.DataSource.B2burAs.Count > 0 ? 1 : 10;
                }

                for (int i = 0; i < count; i++)
                {
                    var b2burA = new Gstr4.B2BUrA();
                    b2burA.Gstr4Id = gstr4upload.DataSource.Gstr4Id;
                    b2burA.ctlUploadFlag = "";
                    gstr4upload.DataSource.B2burAs.Add(b2burA);
                }
                //import of service
                if (gstr4upload.DataSource.ImportServices == null)
                {
                    // Import of services and its amendments follow the same rule; the loops reuse
                    // a variable name, but each iteration still creates a new row object.
                    gstr4upload.DataSource.ImportServices = new ObservableCollection<Gstr4.ImportService>();
                    count = 10;
                }
                else
                {
                    count = gstr4upload.DataSource.ImportServices.Count > 0 ? 1 : 10;
                }

                for (int i = 0; i < count; i++)
                {
                    var isbest = new Gstr4.ImportService();
                    isbest.Gstr4Id = gstr4upload.DataSource.Gstr4Id;
                    isbest.ctlUploadFlag = "";
                    gstr4upload.DataSource.ImportServices.Add(isbest);
                }
                //import of service amedments
                if (gstr4upload.DataSource.ImportServiceAmedments == null)
                {
                    gstr4upload.DataSource.ImportServiceAmedments = new ObservableCollection<Gstr4.ImportServiceAmedment>();
                    count = 10;
                }
                else
                {
                    count = gstr4upload.DataSource.ImportServiceAmedments.Count > 0 ? 1 : 10;
                }

                for (int i = 0; i < count; i++)
                {
                    var isbest = new Gstr4.ImportServiceAmedment();
                    isbest.Gstr4Id = gstr4upload.DataSource.Gstr4Id;
                    isbest.ctlUploadFlag = "";
                    gstr4upload.DataSource.ImportServiceAmedments.Add(isbest);
                }
                //credit debit notes(register)
                if (gstr4upload.DataSource.CreditDebits == null)
                {
                    gstr4upload.DataSource.CreditDebits = new ObservableCollection<Gstr4.CreditDebit>();
                    count = 10;
                }
                else
                {
                    count = gstr4upload.DataSource.CreditDebits.Count > 0 ? 1 : 10;
                }

                for (int i = 0; i < count; i++)
                {
                    var cdnr = new Gstr4.CreditDebit();
                    cdnr.Gstr4Id = gstr4upload.DataSource.Gstr4Id;
                    cdnr.ctlUploadFlag = "";
                    gstr4upload.DataSource.CreditDebits.Add(cdnr);
                }
                //credit debit notes amedments(register)
                if (gstr4upload.DataSource.CreditDebitAmedments == null)
                {
                    gstr4upload.DataSource.CreditDebitAmedments = new ObservableCollection<Gstr4.CreditDebitAmedment>();
                    count = 10;
                }
                else
                {
                    count = gstr4upload.DataSource.CreditDebitAmedments.Count > 0 ? 1 : 10;
                }

                for (int i = 0; i < count; i++)
                {
                    var cdnr = new Gstr4.CreditDebitAmedment();
                    cdnr.Gstr4Id = gstr4upload.DataSource.Gstr4Id;
                    cdnr.ctlUploadFlag = "";
                    gstr4upload.DataSource.CreditDebitAmedments.Add(cdnr);
                }
                //credit debit unregister
                if (gstr4upload.DataSource.CreditDebitsUnregister == null)
                {
                    // The unregistered credit/debit notes live in CreditDebitsUnregister and their
                    // amendments in CDNURA; both are DataSource properties filled by the same
                    // rule.
                    gstr4upload.DataSource.CreditDebitsUnregister = new ObservableCollection<Gstr4.CDNur>();
                    count = 10;
                }
                else
                {
                    count = gstr4upload.DataSource.CreditDebitsUnregister.Count > 0 ? 1 : 10;
                }

                for (int i = 0; i < count; i++)
                {
                    var cdnr = new Gstr4.CDNur();
                    cdnr.Gstr4Id = gstr4upload.DataSource.Gstr4Id;
                    cdnr.ctlUploadFlag = "";
                    gstr4upload.DataSource.CreditDebitsUnregister.Add(cdnr);
                }
                //credit debit unregister amedment CDNURA
                if (gstr4upload.DataSource.CDNURA == null)
                {
                    gstr4upload.DataSource.CDNURA = new ObservableCollection<Gstr4.CDNurA>();
                    count = 10;
                }
                else
                {
                    count = gstr4upload.DataSource.CDNURA.Count > 0 ? 1 : 10;
                }

                for (int i = 0; i < count; i++)
                {
                    var cdnra = new Gstr4.CDNurA();
                    cdnra.Gstr4Id = gstr4upload.DataSource.Gstr4Id;
                    cdnra.ctlUploadFlag = "";
                    gstr4upload.DataSource.CDNURA.Add(cdnra);
                }
                //tax on outward supply
                if (gstr4upload.DataSource.TaxOnOutwardSupply == null)
                {
                    gstr4upload.DataSource.TaxOnOutwardSupply = new ObservableCollection<Gstr4.TXOS>();
                    count = 10;
                }
                else
                {
                    count = gstr4upload.DataSource.TaxOnOutwardSupply.Count > 0 ? 1 : 10;
                }

                for (int i = 0; i < count; i++)
                {
                    var txos = new Gstr4.TXOS();
                    txos.Gstr4Id = gstr4upload.DataSource.Gstr4Id;
                    txos.ctlUploadFlag = "";
                    gstr4upload.DataSource.TaxOnOutwardSupply.Add(txos);
                }
                //tax on outward supply amendment
                if (gstr4upload.DataSource.TaxOnOutwardSupplyAmedment == null)
                {
                    gstr4upload.DataSource.TaxOnOutwardSupplyAmedment = new ObservableCollection<Gstr4.TXOSA>();
                    count = 10;
                }
                else
                {
                    count = gstr4upload.DataSource.TaxOnOutwardSupplyAmedment.Count > 0 ? 1 : 10;
                }

                for (int i = 0; i < count; i++)
                {
                    var txosA = new Gstr4.TXOSA();
                    txosA.Gstr4Id = gstr4upload.DataSource.Gstr4Id;
                    txosA.ctlUploadFlag = "";
                    gstr4upload.DataSource.TaxOnOutwardSupplyAmedment.Add(txosA);
                }
                //AdvPaid
                if (gstr4upload.DataSource.AdvTaxPaidForReverseCharge == null)
                {
                    gstr4upload.DataSource.AdvTaxPaidForReverseCharge = new ObservableCollection<Gstr4.AdvTaxPaid>();
                    count = 10;
                }
                else
                {
                    count = gstr4upload.DataSource.AdvTaxPaidForReverseCharge.Count > 0 ? 1 : 10;
                }

                for (int i = 0; i < count; i++)
                {
                    var atps = new Gstr4.AdvTaxPaid();
                    atps.Gstr4Id = gstr4upload.DataSource.Gstr4Id;
                    atps.ctlUploadFlag = "";
                    gstr4upload.DataSource.AdvTaxPaidForReverseCharge.Add(atps);
                }
                //AdvPaid amendment
                if (gstr4upload.DataSource.AdvTaxPaidForReverseChargeAmedment == null)
                {
                    gstr4upload.DataSource.AdvTaxPaidForReverseChargeAmedment = new ObservableCollection<Gstr4.AdvTaxPaidAmedment>();
                    count = 10;
                }
                else
                {
                    count = gstr4upload.DataSource.AdvTaxPaidForReverseChargeAmedment.Count > 0 ? 1 : 10;
                }

                for (int i = 0; i < count; i++)
                {
                    var cdn = new Gstr4.AdvTaxPaidAmedment();
                    cdn.Gstr4Id = gstr4upload.DataSource.Gstr4Id;
                    cdn.ctlUploadFlag = "";
                    gstr4upload.DataSource.AdvTaxPaidForReverseChargeAmedment.Add(cdn);
                }
                //adv adjusted
                if (gstr4upload.DataSource.AdvanceAdjusted == null)
                {
                    gstr4upload.DataSource.AdvanceAdjusted = new ObservableCollection<Gstr4.AdvTaxAdj>();
                    count = 10;
                }
                else
                {
                    count = gstr4upload.DataSource.AdvanceAdjusted.Count > 0 ? 1 : 10;
                }

                for (int i = 0; i < count; i++)
                {
                    var atas = new Gstr4.AdvTaxAdj();
                    atas.Gstr4Id = gstr4upload.DataSource.Gstr4Id;
                    atas.ctlUploadFlag = "";
                    gstr4upload.DataSource.AdvanceAdjusted.Add(atas);
                }
                //adv adjusted amendment
                if (gstr4upload.DataSource.AdvanceAdjustedAmedment == null)
                {
                    gstr4upload.DataSource.AdvanceAdjustedAmedment = new ObservableCollection<Gstr4.AdvTaxAdjAmedment>();
                    count = 10;
                }
                else
                {
                    count = gstr4upload.DataSource.AdvanceAdjustedAmedment.Count > 0 ? 1 : 10;
                }

                for (int i = 0; i < count; i++)
                {
                    var cdn = new Gstr4.AdvTaxAdjAmedment();
                    cdn.Gstr4Id = gstr4upload.DataSource.Gstr4Id;
                    cdn.ctlUploadFlag = "";
                    gstr4upload.DataSource.AdvanceAdjustedAmedment.Add(cdn);
                }

                //tds details
                if (gstr4upload.DataSource.TDSDetails == null)
                {
                    // TDSDetails is the last block, so an exception in any earlier block means it
                    // is never reached.
                    gstr4upload.DataSource.TDSDetails = new ObservableCollection<Gstr4.TDS>();
                    count = 10;
                }
                else
                {
                    count = gstr4upload.DataSource.TDSDetails.Count > 0 ? 1 : 10;
                }

                for (int i = 0; i < count; i++)
                {
                    var atas = new Gstr4.TDS();
                    atas.Gstr4Id = gstr4upload.DataSource.Gstr4Id;
                    atas.ctlUploadFlag = "";
                    gstr4upload.DataSource.TDSDetails.Add(atas);
                }
            }
            catch (Exception) { }
        }
        /// <summary>
        /// Rebuilds Summary from the database for the current TaxPayerID and FilingPeriod. It is
        /// async void, so callers cannot await it: control returns to them at the first database
        /// await with Summary already cleared, and the entries appear later as the method resumes.
        /// Any exception is swallowed by the empty catch, leaving Summary with whatever had been
        /// added up to that point.
        /// </summary>
        internal async void LoadSummary()
        {
            try
            {
                // Without a context there is nothing to query, so the method returns before
                // touching Summary or DownloadDataPresent, leaving both as they were.
                if (DatabaseContext == null)
                {
                    return;
                }
                // Summary is created only when missing; an existing collection is reused and
                // cleared, so anything bound to it keeps the same instance and shows an empty list
                // while the queries run.
                if (Summary == null)
                {
                    Summary = new ObservableCollection<GSTRSummaryPanelModel>();
                }
                Summary.Clear();
                // Reset before the queries so a previous period's downloaded data cannot leave the
                // flag set; it becomes true again only when a downloaded record is found.
                DownloadDataPresent = false;
                // Each query takes the first record matching the client, the filing period and a
                // view-mode text, "Saved Data" here and "Download Data" below; either result is
                // null when no row matches.
                var saveInv = await DatabaseContext.dbGstr4.Where(x => x.ClientId == TaxPayerID && x.ViewMode == "Saved Data" &&x.FilingPeriod== FilingPeriod).FirstOrDefaultAsync();
                // The second query starts only after the first completes; Entity Framework does
                // not support two concurrent async operations on one context.
                var downloadInv = await DatabaseContext.dbGstr4.Where(x => x.ClientId == TaxPayerID && x.ViewMode == "Download Data" && x.FilingPeriod == FilingPeriod).FirstOrDefaultAsync();

                var gstr4SavedData = saveInv;
                var gstr4DownloadData = downloadInv;

                // Entries are added in pairs per schedule: the saved-data entry with Flag "0"
                // first, then, when a downloaded record exists, the downloaded entry with Flag
                // "1". With both records the list ends with 34 entries for the 17 schedules, with
                // no download 17. The saved builder is called with whatever the saved query
                // returned, including null.
                GSTRSummaryPanelModel gstr = EvviTo.Core.GSTR4Tools.GetB2bSummary(gstr4SavedData);
                gstr.Flag = "0";
                this.Summary.Add(gstr);
                // DownloadDataPresent is set here, on the first schedule, so it is already true by
                // the time the later pairs are added.
                if (gstr4DownloadData != null)
                {
                    DownloadDataPresent = true;
                    GSTRSummaryPanelModel gstrData = EvviTo.Core.GSTR4Tools.GetB2bSummary(gstr4DownloadData);
                    gstrData.Flag = "1";
                    this.Summary.Add(gstrData);
                }
                // B2BA follows the same pattern: saved entry first, then the downloaded one,
                // keeping the order the Flag values mark.
                GSTRSummaryPanelModel gstrb2ba = EvviTo.Core.GSTR4Tools.GetB2baSummary(gstr4SavedData);
                gstrb2ba.Flag = "0";
                this.Summary.Add(gstrb2ba);
                if (gstr4DownloadData != null)
                {
                    DownloadDataPresent = true;
                    GSTRSummaryPanelModel gstrData = EvviTo.Core.GSTR4Tools.GetB2baSummary(gstr4DownloadData);
                    gstrData.Flag = "1";
                    this.Summary.Add(gstrData);
                }
                GSTRSummaryPanelModel gstrb2bur = EvviTo.Core.GSTR4Tools.GetB2BUrSummary(gstr4SavedData);
                gstrb2bur.Flag = "0";
                this.Summary.Add(gstrb2bur);
                if (gstr4DownloadData != null)
                {
                    GSTRSummaryPanelModel gstrData = EvviTo.Core.GSTR4Tools.GetB2BUrSummary(gstr4DownloadData);
                    gstrData.Flag = "1";
                    this.Summary.Add(gstrData);
                }
                GSTRSummaryPanelModel gstrb2burA = EvviTo.Core.GSTR4Tools.GetB2BUrASummary(gstr4SavedData);
                gstrb2burA.Flag = "0";
                this.Summary.Add(gstrb2burA);
                if (gstr4DownloadData != null)
                {
                    GSTRSummaryPanelModel gstrData = EvviTo.Core.GSTR4Tools.GetB2BUrASummary(gstr4DownloadData);
                    gstrData.Flag = "1";
                    this.Summary.Add(gstrData);
                }
                // Import-of-services summaries use the IMPS builders and its amendments the IMPSA
                // builders, both in the same saved-then-downloaded order.
                GSTRSummaryPanelModel gstrImps = EvviTo.Core.GSTR4Tools.GetIMPSSummary(gstr4SavedData);
                gstrImps.Flag = "0";
                this.Summary.Add(gstrImps);
                if (gstr4DownloadData != null)
                {
                    GSTRSummaryPanelModel gstrData = EvviTo.Core.GSTR4Tools.GetIMPSSummary(gstr4DownloadData);
                    gstrData.Flag = "1";
                    this.Summary.Add(gstrData);
                }
                GSTRSummaryPanelModel gstrImpsA = EvviTo.Core.GSTR4Tools.GetIMPSASummary(gstr4SavedData);
                gstrImpsA.Flag = "0";
                this.Summary.Add(gstrImpsA);
                if (gstr4DownloadData != null)
                {
                    GSTRSummaryPanelModel gstrData = EvviTo.Core.GSTR4Tools.GetIMPSASummary(gstr4DownloadData);
                    gstrData.Flag = "1";
                    this.Summary.Add(gstrData);
                }
                GSTRSummaryPanelModel gstrcdnr = EvviTo.Core.GSTR4Tools.GetCdnrSummary(gstr4SavedData);
                gstrcdnr.Flag = "0";
                this.Summary.Add(gstrcdnr);
                if (gstr4DownloadData != null)
                {
                    GSTRSummaryPanelModel gstrData = EvviTo.Core.GSTR4Tools.GetCdnrSummary(gstr4DownloadData);
                    gstrData.Flag = "1";
                    this.Summary.Add(gstrData);
                }
                GSTRSummaryPanelModel gstrcdnrA = EvviTo.Core.GSTR4Tools.GetCdnrASummary(gstr4SavedData);
                gstrcdnrA.Flag = "0";
                this.Summary.Add(gstrcdnrA);
                if (gstr4DownloadData != null)
                {
                    GSTRSummaryPanelModel gstrData = EvviTo.Core.GSTR4Tools.GetCdnrASummary(gstr4DownloadData);
                    gstrData.Flag = "1";
                    this.Summary.Add(gstrData);
                }
                GSTRSummaryPanelModel gstrcdnur = EvviTo.Core.GSTR4Tools.GetCdnurSummary(gstr4SavedData);
                gstrcdnur.Flag = "0";
                this.Summary.Add(gstrcdnur);
                if (gstr4DownloadData != null)
                {
                    GSTRSummaryPanelModel gstrData = EvviTo.Core.GSTR4Tools.GetCdnurSummary(gstr4DownloadData);
                    gstrData.Flag = "1";
                    this.Summary.Add(gstrData);
                }
                GSTRSummaryPanelModel gstrcdnurA = EvviTo.Core.GSTR4Tools.GetCdnurASummary(gstr4SavedData);
                gstrcdnurA.Flag = "0";
                this.Summary.Add(gstrcdnurA);
                if (gstr4DownloadData != null)
                {
                    GSTRSummaryPanelModel gstrData = EvviTo.Core.GSTR4Tools.GetCdnurASummary(gstr4DownloadData);
                    gstrData.Flag = "1";
                    this.Summary.Add(gstrData);
                }
                // Positions in Summary depend on whether download data exists: TXOS is the
                // eleventh schedule, so its saved entry sits at index 20 when every schedule has a
                // downloaded partner and at index 10 when none does.
                GSTRSummaryPanelModel gstrTXOS = EvviTo.Core.GSTR4Tools.GetTxOSSummary(gstr4SavedData);
                gstrTXOS.Flag = "0";
                this.Summary.Add(gstrTXOS);
                if (gstr4DownloadData != null)
                {
                    GSTRSummaryPanelModel gstrData = EvviTo.Core.GSTR4Tools.GetTxOSSummary(gstr4DownloadData);
                    gstrData.Flag = "1";
                    this.Summary.Add(gstrData);
                }
                GSTRSummaryPanelModel gstrTXOSA = EvviTo.Core.GSTR4Tools.GetTxOSASummary(gstr4SavedData);
                gstrTXOSA.Flag = "0";
                this.Summary.Add(gstrTXOSA);
                if (gstr4DownloadData != null)
                {
                    GSTRSummaryPanelModel gstrData = EvviTo.Core.GSTR4Tools.GetTxOSASummary(gstr4DownloadData);
                    gstrData.Flag = "1";
                    this.Summary.Add(gstrData);
                }
                GSTRSummaryPanelModel gstrAdvPaid = EvviTo.Core.GSTR4Tools.GetAdvPaidSummary(gstr4SavedData);
                gstrAdvPaid.Flag = "0";
                this.Summary.Add(gstrAdvPaid);
                if (gstr4DownloadData != null)
                {
                    GSTRSummaryPanelModel gstrData = EvviTo.Core.GSTR4Tools.GetAdvPaidSummary(gstr4DownloadData);
                    gstrData.Flag = "1";
                    this.Summary.Add(gstrData);
                }
                GSTRSummaryPanelModel gstrAdvPaidA = EvviTo.Core.GSTR4Tools.GetAdvPaidAmedmentSummary(gstr4SavedData);
                gstrAdvPaidA.Flag = "0";
                this.Summary.Add(gstrAdvPaidA);
                if (gstr4DownloadData != null)
                {
                    GSTRSummaryPanelModel gstrData = EvviTo.Core.GSTR4Tools.GetAdvPaidAmedmentSummary(gstr4DownloadData);
                    gstrData.Flag = "1";
                    this.Summary.Add(gstrData);
                }
                GSTRSummaryPanelModel gstrAdvAdj = EvviTo.Core.GSTR4Tools.GetAdvAdjustedSummary(gstr4SavedData);
                gstrAdvAdj.Flag = "0";
                this.Summary.Add(gstrAdvAdj);
                if (gstr4DownloadData != null)
                {
                    GSTRSummaryPanelModel gstrData = EvviTo.Core.GSTR4Tools.GetAdvAdjustedSummary(gstr4DownloadData);
                    gstrData.Flag = "1";
                    this.Summary.Add(gstrData);
                }
                GSTRSummaryPanelModel gstrAdvAdjA = EvviTo.Core.GSTR4Tools.GetAdvAdjustedAmedmentSummary(gstr4SavedData);
                gstrAdvAdjA.Flag = "0";
                this.Summary.Add(gstrAdvAdjA);
                if (gstr4DownloadData != null)
                {
                    GSTRSummaryPanelModel gstrData = EvviTo.Core.GSTR4Tools.GetAdvAdjustedAmedmentSummary(gstr4DownloadData);
                    gstrData.Flag = "1";
                    this.Summary.Add(gstrData);
                }
                // TDS is the last pair added, so it is the first to be missing if any earlier
                // builder throws.
                GSTRSummaryPanelModel gstrTDS = EvviTo.Core.GSTR4Tools.GetTDSSummary(gstr4SavedData);
                gstrTDS.Flag = "0";
                this.Summary.Add(gstrTDS);
                if (gstr4DownloadData != null)
                {
                    GSTRSummaryPanelModel gstrData = EvviTo.Core.GSTR4Tools.GetTDSSummary(gstr4DownloadData);
                    gstrData.Flag = "1";
                    this.Summary.Add(gstrData);
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Runs when the schedule drop-down closes: it blocks filed or submitted returns, collects
        /// the ticked schedules, asks for confirmation, saves locally, uploads, and on success
        /// flags the schedules, logs the transaction, checks the return status and saves both the
        /// status data and the GSTR-4 data again.
        /// </summary>
        private async void btnUploadGSTR4_DropDownClosed(object sender, RoutedEventArgs e)
        {
            // A null ReturnStatus counts as neither filed nor submitted, so the upload goes ahead;
            // a status containing either phrase anywhere in its text blocks it before any data is
            // touched.
            if ((ReturnStatus?.Contains("Return Filed") ?? false)|| (ReturnStatus?.Contains("Submitted") ?? false))
            {
                MessageBox.Show("You can not upload data now because your Return Status is "+ReturnStatus??"");
                return;
            }
            try
            {
                // This assumes the sender is a DropDownButtonAdv whose content is a CheckListBox.
                // Any other sender throws inside the try and the error is reported.
                var dropDownButton = sender as DropDownButtonAdv;
                var checkList = dropDownButton.Content as CheckListBox;
                if (checkList.SelectedItems.Count == 0)
                {
                    MessageBox.Show("You have not selected any option for uploading Invoice Data");
                    return;
                }
                // A new list replaces the previous one on each upload, so only the items ticked
                // this time are flagged after success.
                lstUploadSchedules = new List<string>();
                foreach (CheckListBoxItem chb in checkList.SelectedItems)
                {
                    // The item's Content text is what gets stored, so the schedule names later
                    // passed to SetUploadFlag are the drop-down labels, in SelectedItems order.
                    lstUploadSchedules.Add(chb.Content.ToString());
                }
                var res = MessageBox.Show("Do you want to upload the data?", "Upload Data", MessageBoxButton.YesNo, MessageBoxImage.Question);
                // Choosing No ends the handler without saving or uploading.
                if (res == MessageBoxResult.Yes)
                {
                    // The local save is awaited before the upload, so the upload runs after the
                    // data has been written; the Begin and Completed events bracket it for
                    // listeners.
                    SaveDataBegin?.Invoke(sender, e);
                    await SaveGSTR4Data();
                    SaveDataCompleted?.Invoke(sender, e);

                    // Cleared before the call so the progress panel does not show an earlier
                    // action's outcome during this upload; it is then set to TxnOutcome whether
                    // the upload succeeded or not.
                    ProgressPanel.apiLastAction = "";
                    InProgress = true;
                    TxnRespWithTransAndRefID txnResp = await UplaodDataAsync(GstSession, FilingPeriod, false);
                    ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                    // On failure nothing in this block runs: no status change, no flags, no log
                    // entry and no second save, and the panel shows only the outcome text.
                    if (txnResp.IsSuccess)
                    {
                        // Listeners receive the full response, with its transaction and reference
                        // IDs, before the local status changes.
                        UploadDataCompleted?.Invoke(this, txnResp);
                        // The new status contains neither blocking phrase, so the check at the top
                        // still allows another upload afterwards.
                        ReturnStatus = "Data Uploaded";

                        // Awaited before the log entry and the second save, so anything it changes
                        // in the control's data is included when SaveGSTR4Data runs again below.
                        await SetUploadFlag(lstUploadSchedules);

                        // The log record ties the client, GSTIN, filing period, form name and the
                        // returned ReferenceID together for the return-status list.
                        ReturnStatusModel modelTransactionLog = new ReturnStatusModel();
                        modelTransactionLog.ClientId = TaxPayerID;
                        modelTransactionLog.GSTIN = GSTIN;
                        modelTransactionLog.TransID = txnResp.TransactionID;
                        modelTransactionLog.FilingPeriod = FilingPeriod;
                        modelTransactionLog.FormName = "GSTR4";
                        modelTransactionLog.RefID = txnResp.ReferenceID;
                        modelTransactionLog.TransID = GstSession.TxnID;

                        // When DataSourceReturnStatus is null the record is not added anywhere,
                        // but the status check and both saves below still run.
                        DataSourceReturnStatus?.Add(modelTransactionLog);
                        // The status-check handler is called directly with this handler's sender
                        // and arguments rather than through a click.
                        btnCheckReturnStatus_Click(sender, e);

                        selectedTabIndex = 2;

                        // These events are raised with null arguments, unlike the data-save
                        // events, which pass the drop-down's sender and arguments.
                        SaveReturnStatusDataBegin?.Invoke(this, null);
                        await SaveReturnStatusData();
                        SaveReturnStatusDataCompleted?.Invoke(this, null);

                        // The GSTR-4 data is saved a second time after the upload bookkeeping, so
                        // the stored copy reflects the state after SetUploadFlag.
                        SaveDataBegin?.Invoke(sender, e);
                        await SaveGSTR4Data();
                        SaveDataCompleted?.Invoke(sender, e);
                    }

                }
            }
            catch (Exception ex)
            {
                // Errors from the casts, the saves or the upload are logged through Logger.DBError
                // with the progress panel; no message box is shown for them here.
                Logger.DBError(ex, ProgressPanel);
            }
            // This sits outside the try, so the busy indicator is cleared after success, failure
            // or a caught exception. It is not reached on the early returns, but InProgress is
            // only set once the upload starts.
            this.InProgress = false;
        }
    }
}
