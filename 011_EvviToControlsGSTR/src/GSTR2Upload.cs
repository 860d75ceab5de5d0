/*
 * Prepares the data behind a GSTR-2 upload control. One routine pads each of sixteen section
 * collections on DataSource with blank rows that carry the parent Gstr2Id: a null collection is
 * created and gets ten rows, an empty one gets ten, and a non-empty one gets one. Another rebuilds
 * Summary from up to three stored GSTR-2 records for the current TaxPayerID and FilingPeriod, one
 * per view mode. It adds per-section entries flagged "0", "1" or "2" by source and sets
 * DownloadDataPresent and AutoFilledDataPresent. Both rely on state held by the control:
 * DataSource, DatabaseContext, FY and Summary.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using EvviTo.Core;
using EvviTo.Controls;
using System.Collections.ObjectModel;
using Newtonsoft.Json;
using EvviTo.API;
using Newtonsoft.Json.Linq;
using System.Threading.Tasks;
using System.Data.Entity;
using System.Windows.Markup;
using EvviTo.Controls.Common;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR2Upload : ApiUCBase
    {
        /// <summary>
        /// Static, so it takes the control explicitly and works only through that instance's
        /// DataSource, which must be non-null or the first access throws. The sixteen sections are
        /// handled one after another in a fixed order by the same three-way rule. An exception in
        /// one section therefore leaves the earlier sections padded and the later ones untouched,
        /// and the empty catch below means the caller never sees the failure.
        /// </summary>
        static async Task AddBlankRows(GSTR2Upload gstr2upload)
        {
            try
            {
                // Awaiting the delay hands control back to the caller before any collection is
                // touched, and the padding runs as a continuation roughly ten milliseconds later.
                // Code that runs right after an unawaited call still sees the unpadded
                // collections.
                await Task.Delay(10);

                // Shared by every section, and each section assigns it in both branches before its
                // loop, so a value never carries over from one section into the next; a new
                // section must keep that pattern.
                int count;
                // A null collection is replaced with a fresh ObservableCollection and ten rows.
                // Worked example: null gives 10 rows, an empty collection also ends with 10, and a
                // collection holding 3 invoices ends with 4, the extra one being a spare blank row
                // for entry.
                if (gstr2upload.DataSource.B2BInvs == null)
                {
                    gstr2upload.DataSource.B2BInvs = new ObservableCollection<Gstr2.B2BInv>();
                    count = 10;
                }
                else
                {
                    if (gstr2upload.DataSource.B2BInvs.Count > 0)
                        count = 1;
                    else
                        count = 10;
                }
                // Rows are appended after any existing ones, so rows already present keep their
                // positions in the collection.
                for (int I = 0; I < count; I++)
                {
                    var obj = new Gstr2.B2BInv();
                    // Each blank row is stamped with the parent's Gstr2Id so that it belongs to
                    // the same GSTR-2 record as the rows that were already loaded.
                    obj.Gstr2Id = gstr2upload.DataSource.Gstr2Id;
                    gstr2upload.DataSource.B2BInvs.Add(obj);
                }
                // Amended B2B invoices follow the same rule. Blank rows count toward Count, so
                // calling the method twice on a section adds one more blank row each time rather
                // than noticing a blank one already exists.
                if (gstr2upload.DataSource.B2BAInvs == null)
                {
                    gstr2upload.DataSource.B2BAInvs = new ObservableCollection<Gstr2.B2BAInv>();
                    count = 10;
                }
                else
                {
                    if (gstr2upload.DataSource.B2BAInvs.Count > 0)
                        count = 1;
                    else
                        count = 10;
                }
                for (int I = 0; I < count; I++)
                {
                    var obj = new Gstr2.B2BAInv();
                    obj.Gstr2Id = gstr2upload.DataSource.Gstr2Id;
                    gstr2upload.DataSource.B2BAInvs.Add(obj);
                }
                // Unregistered-supplier rows: a freshly created collection and an existing empty
                // one both end with exactly ten rows.
                if (gstr2upload.DataSource.B2burs == null)
                {
                    gstr2upload.DataSource.B2burs = new ObservableCollection<Gstr2.B2BUr>();
                    count = 10;
                }
                else
                {
                    if (gstr2upload.DataSource.B2burs.Count > 0)
                        count = 1;
                    else
                        count = 10;
                }
                for (int I = 0; I < count; I++)
                {
                    var obj = new Gstr2.B2BUr();
                    obj.Gstr2Id = gstr2upload.DataSource.Gstr2Id;
                    gstr2upload.DataSource.B2burs.Add(obj);
                }
                // The three import sections (Impg, ImpgSez, ImportServices) repeat the pattern;
                // only the collection property and the row type differ from block to block.
                if (gstr2upload.DataSource.Impg == null)
                {
                    gstr2upload.DataSource.Impg = new ObservableCollection<Gstr2.ImpgDetail>();
                    count = 10;
                }
                else
                {
                    if (gstr2upload.DataSource.Impg.Count > 0)
                        count = 1;
                    else
                        count = 10;
                }
                for (int I = 0; I < count; I++)
                {
                    var obj = new Gstr2.ImpgDetail();
                    obj.Gstr2Id = gstr2upload.DataSource.Gstr2Id;
                    gstr2upload.DataSource.Impg.Add(obj);
                }
                if (gstr2upload.DataSource.ImpgSez == null)
                {
                    gstr2upload.DataSource.ImpgSez = new ObservableCollection<Gstr2.ImpgSezDetail>();
                    count = 10;
                }
                else
                {
                    if (gstr2upload.DataSource.ImpgSez.Count > 0)
                        count = 1;
                    else
                        count = 10;
                }
                for (int I = 0; I < count; I++)
                {
                    var obj = new Gstr2.ImpgSezDetail();
                    obj.Gstr2Id = gstr2upload.DataSource.Gstr2Id;
                    gstr2upload.DataSource.ImpgSez.Add(obj);
                }
                if (gstr2upload.DataSource.ImportServices == null)
                {
                    gstr2upload.DataSource.ImportServices = new ObservableCollection<Gstr2.ImportService>();
                    count = 10;
                }
                else
                {
                    if (gstr2upload.DataSource.ImportServices.Count > 0)
                        count = 1;
                    else
                        count = 10;
                }
                for (int I = 0; I < count; I++)
                {
                    var obj = new Gstr2.ImportService();
                    obj.Gstr2Id = gstr2upload.DataSource.Gstr2Id;
                    gstr2upload.DataSource.ImportServices.Add(obj);
                }
                // The credit/debit sections follow. The collection created here is assigned back
                // to the DataSource property, so later reads of that property return this new
                // instance with its blank rows.
                if (gstr2upload.DataSource.CreditDebits == null)
                {
                    gstr2upload.DataSource.CreditDebits = new ObservableCollection<Gstr2.CreditDebit>();
                    count = 10;
                }
                else
                {
                    if (gstr2upload.DataSource.CreditDebits.Count > 0)
                        count = 1;
                    else
                        count = 10;
                }
                for (int I = 0; I < count; I++)
                {
                    var obj = new Gstr2.CreditDebit();
                    obj.Gstr2Id = gstr2upload.DataSource.Gstr2Id;
                    gstr2upload.DataSource.CreditDebits.Add(obj);
                }
                if (gstr2upload.DataSource.CreditDebitsAmendment == null)
                {
                    gstr2upload.DataSource.CreditDebitsAmendment = new ObservableCollection<Gstr2.CreditDebitAmendment>();
                    count = 10;
                }
                else
                {
                    if (gstr2upload.DataSource.CreditDebitsAmendment.Count > 0)
                        count = 1;
                    else
                        count = 10;
                }
                for (int I = 0; I < count; I++)
                {
                    var obj = new Gstr2.CreditDebitAmendment();
                    obj.Gstr2Id = gstr2upload.DataSource.Gstr2Id;
                    gstr2upload.DataSource.CreditDebitsAmendment.Add(obj);
                }
                if (gstr2upload.DataSource.CreditDebitsUnregister == null)
                {
                    gstr2upload.DataSource.CreditDebitsUnregister = new ObservableCollection<Gstr2.CDNur>();
                    count = 10;
                }
                else
                {
                    if (gstr2upload.DataSource.CreditDebitsUnregister.Count > 0)
                        count = 1;
                    else
                        count = 10;
                }
                for (int I = 0; I < count; I++)
                {
                    var obj = new Gstr2.CDNur();
                    obj.Gstr2Id = gstr2upload.DataSource.Gstr2Id;
                    gstr2upload.DataSource.CreditDebitsUnregister.Add(obj);
                }
                if (gstr2upload.DataSource.nilData == null)
                {
                    gstr2upload.DataSource.nilData = new ObservableCollection<Gstr2.NilData>();
                    count = 10;
                }
                else
                {
                    if (gstr2upload.DataSource.nilData.Count > 0)
                        count = 1;
                    else
                        count = 10;
                }
                for (int I = 0; I < count; I++)
                {
                    var obj = new Gstr2.NilData();
                    obj.Gstr2Id = gstr2upload.DataSource.Gstr2Id;
                    gstr2upload.DataSource.nilData.Add(obj);
                }
                // The two advance-tax sections use row types Txi and TaxPaid, whose names differ
                // from their property names. Adding or changing a section means keeping the row
                // type consistent in all three places: the collection creation, the object created
                // in the loop and the Add target.
                if (gstr2upload.DataSource.AdvTaxPaidForReverseCharge == null)
                {
                    gstr2upload.DataSource.AdvTaxPaidForReverseCharge = new ObservableCollection<Gstr2.Txi>();
                    count = 10;
                }
                else
                {
                    if (gstr2upload.DataSource.AdvTaxPaidForReverseCharge.Count > 0)
                        count = 1;
                    else
                        count = 10;
                }
                for (int I = 0; I < count; I++)
                {
                    var obj = new Gstr2.Txi();
                    obj.Gstr2Id = gstr2upload.DataSource.Gstr2Id;
                    gstr2upload.DataSource.AdvTaxPaidForReverseCharge.Add(obj);
                }
                if (gstr2upload.DataSource.AdvanceAdjustedForReverseCharge == null)
                {
                    gstr2upload.DataSource.AdvanceAdjustedForReverseCharge = new ObservableCollection<Gstr2.TaxPaid>();
                    count = 10;
                }
                else
                {
                    if (gstr2upload.DataSource.AdvanceAdjustedForReverseCharge.Count > 0)
                        count = 1;
                    else
                        count = 10;
                }
                for (int I = 0; I < count; I++)
                {
                    var obj = new Gstr2.TaxPaid();
                    obj.Gstr2Id = gstr2upload.DataSource.Gstr2Id;
                    gstr2upload.DataSource.AdvanceAdjustedForReverseCharge.Add(obj);
                }
                if (gstr2upload.DataSource.HsnSummary == null)
                {
                    gstr2upload.DataSource.HsnSummary = new ObservableCollection<Gstr2.HsnSum>();
                    count = 10;
                }
                else
                {
                    if (gstr2upload.DataSource.HsnSummary.Count > 0)
                        count = 1;
                    else
                        count = 10;
                }
                for (int I = 0; I < count; I++)
                {
                    var obj = new Gstr2.HsnSum();
                    obj.Gstr2Id = gstr2upload.DataSource.Gstr2Id;
                    gstr2upload.DataSource.HsnSummary.Add(obj);
                }
                if (gstr2upload.DataSource.ItcReversal == null)
                {
                    gstr2upload.DataSource.ItcReversal = new ObservableCollection<Gstr2.ITCReversal>();
                    count = 10;
                }
                else
                {
                    if (gstr2upload.DataSource.ItcReversal.Count > 0)
                        count = 1;
                    else
                        count = 10;
                }
                for (int I = 0; I < count; I++)
                {
                    var obj = new Gstr2.ITCReversal();
                    obj.Gstr2Id = gstr2upload.DataSource.Gstr2Id;
                    gstr2upload.DataSource.ItcReversal.Add(obj);
                }
                // The e-commerce sections come last. Unless an exception stopped the method
                // earlier, it returns with all sixteen collections non-null and each holding at
                // least one row.
                if (gstr2upload.DataSource.EcomInvs == null)
                {
                    gstr2upload.DataSource.EcomInvs = new ObservableCollection<Gstr2.EcomDetails>();
                    count = 10;
                }
                else
                {
                    if (gstr2upload.DataSource.EcomInvs.Count > 0)
                        count = 1;
                    else
                        count = 10;
                }
                for (int I = 0; I < count; I++)
                {
                    var obj = new Gstr2.EcomDetails();
                    obj.Gstr2Id = gstr2upload.DataSource.Gstr2Id;
                    gstr2upload.DataSource.EcomInvs.Add(obj);
                }
                if (gstr2upload.DataSource.EcomaInvs == null)
                {
                    gstr2upload.DataSource.EcomaInvs = new ObservableCollection<Gstr2.EcomaDetails>();
                    count = 10;
                }
                else
                {
                    if (gstr2upload.DataSource.EcomaInvs.Count > 0)
                        count = 1;
                    else
                        count = 10;
                }
                for (int I = 0; I < count; I++)
                {
                    var obj = new Gstr2.EcomaDetails();
                    obj.Gstr2Id = gstr2upload.DataSource.Gstr2Id;
                    gstr2upload.DataSource.EcomaInvs.Add(obj);
                }
            }
            catch (Exception)
            {

            }

        }

        /// <summary>
        /// Rebuilds Summary for the current TaxPayerID, FilingPeriod and FY from the stored GSTR-2
        /// records. Entries are grouped by section and, within a section, ordered saved, then
        /// download, then auto-filled.
        /// </summary>
        internal async Task LoadSummary()
        {
            try
            {
                // Without a database context nothing changes: Summary and the two presence flags
                // keep whatever values they had before the call.
                if (DatabaseContext == null)
                    return;
                // Summary is created on first use and then cleared on every call, so a reload
                // replaces the previous entries instead of appending to them.
                if (Summary == null)
                    Summary = new ObservableCollection<GSTRSummaryPanelModel>();

                Summary.Clear();
                // Both flags start false and are set only when the matching record is found below.
                // Switching to a period that has no downloaded record therefore turns
                // DownloadDataPresent off.
                DownloadDataPresent = false;
                AutoFilledDataPresent = false;

                // Each query returns the first record for this client, period and view mode, or
                // null if there is none. The three view-mode strings must match the stored
                // ViewMode values exactly. The saved record is passed on without a null check, so
                // what a section shows when it is missing depends on the GSTR2Tools summary
                // methods.
                var gstr2SavedData = await DatabaseContext.dbGstr2.Where(x => x.ClientId == TaxPayerID && x.ViewMode == "Saved Data" && x.FilingPeriod == FilingPeriod).FirstOrDefaultAsync();
                var gstr2DownloadData = await DatabaseContext.dbGstr2.Where(x => x.ClientId == TaxPayerID && x.ViewMode == "Download Data" && x.FilingPeriod == FilingPeriod).FirstOrDefaultAsync();
                var gstr2AutoFilledData = await DatabaseContext.dbGstr2.Where(x => x.ClientId == TaxPayerID && x.ViewMode == "Auto Filled Data" && x.FilingPeriod == FilingPeriod).FirstOrDefaultAsync();

                // Each section adds its saved-data entry unconditionally with Flag "0". Download
                // and auto-filled entries, with Flags "1" and "2", are added only when those
                // records exist. Worked example: with all three records present this B2B block
                // adds 3 entries, and with only the saved record it adds 1.
                GSTRSummaryPanelModel obj = GSTR2Tools.GetB2bSummary(gstr2SavedData);
                obj.Flag = "0";
                Summary.Add(obj);

                if (gstr2DownloadData != null)
                {
                    DownloadDataPresent = true;
                    GSTRSummaryPanelModel obj1 = GSTR2Tools.GetB2bSummary(gstr2DownloadData);
                    obj1.Flag = "1";
                    Summary.Add(obj1);
                }
                if (gstr2AutoFilledData != null)
                {
                    AutoFilledDataPresent = true;
                    GSTRSummaryPanelModel obj2 = GSTR2Tools.GetB2bSummary(gstr2AutoFilledData);
                    obj2.Flag = "2";
                    Summary.Add(obj2);
                }
                GSTRSummaryPanelModel obj6 = GSTR2Tools.GetB2baSummary(gstr2SavedData);
                obj6.Flag = "0";
                Summary.Add(obj6);
                if (gstr2DownloadData != null)
                {
                    DownloadDataPresent = true;
                    GSTRSummaryPanelModel obj7 = GSTR2Tools.GetB2baSummary(gstr2DownloadData);
                    obj7.Flag = "1";
                    Summary.Add(obj7);
                }
                if (gstr2AutoFilledData != null)
                {
                    AutoFilledDataPresent = true;
                    GSTRSummaryPanelModel obj8 = GSTR2Tools.GetB2baSummary(gstr2AutoFilledData);
                    obj8.Flag = "2";
                    Summary.Add(obj8);
                }
                // The CDN and CDNA blocks add entries without touching the presence flags, because
                // the B2B block has already set them from the same two records.
                GSTRSummaryPanelModel obj9 = GSTR2Tools.GetCdnSummary(gstr2SavedData);
                obj9.Flag = "0";
                Summary.Add(obj9);
                if (gstr2DownloadData != null)
                {
                    GSTRSummaryPanelModel obj10 = GSTR2Tools.GetCdnSummary(gstr2DownloadData);
                    obj10.Flag = "1";
                    Summary.Add(obj10);
                }
                if (gstr2AutoFilledData != null)
                {
                    GSTRSummaryPanelModel objItem11 = GSTR2Tools.GetCdnSummary(gstr2AutoFilledData);
                    objItem11.Flag = "2";
                    Summary.Add(objItem11);
                }
                GSTRSummaryPanelModel obj3 = GSTR2Tools.GetCdnaSummary(gstr2SavedData);
                obj3.Flag = "0";
                Summary.Add(obj3);
                if (gstr2DownloadData != null)
                {
                    GSTRSummaryPanelModel obj4 = GSTR2Tools.GetCdnaSummary(gstr2DownloadData);
                    obj4.Flag = "1";
                    Summary.Add(obj4);
                }
                if (gstr2AutoFilledData != null)
                {
                    GSTRSummaryPanelModel obj5 = GSTR2Tools.GetCdnaSummary(gstr2AutoFilledData);
                    obj5.Flag = "2";
                    Summary.Add(obj5);
                }
                // The ImpgNew and ImpgSez summaries are built for every financial year.
                // GetImpgSummary, by contrast, is used only inside the year-restricted block
                // below.
                GSTRSummaryPanelModel objItem17 = GSTR2Tools.GetImpgNewSummary(gstr2SavedData);
                objItem17.Flag = "0";
                Summary.Add(objItem17);
                if (gstr2DownloadData != null)
                {
                    GSTRSummaryPanelModel objItem18 = GSTR2Tools.GetImpgNewSummary(gstr2DownloadData);
                    objItem18.Flag = "1";
                    Summary.Add(objItem18);
                }
                if (gstr2AutoFilledData != null)
                {
                    GSTRSummaryPanelModel objItem19 = GSTR2Tools.GetImpgNewSummary(gstr2AutoFilledData);
                    objItem19.Flag = "2";
                    Summary.Add(objItem19);
                }
                GSTRSummaryPanelModel objItem20 = GSTR2Tools.GetImpgSezSummary(gstr2SavedData);
                objItem20.Flag = "0";
                Summary.Add(objItem20);
                if (gstr2DownloadData != null)
                {
                    GSTRSummaryPanelModel objItem21 = GSTR2Tools.GetImpgSezSummary(gstr2DownloadData);
                    objItem21.Flag = "1";
                    Summary.Add(objItem21);
                }
                if (gstr2AutoFilledData != null)
                {
                    GSTRSummaryPanelModel objItem22 = GSTR2Tools.GetImpgSezSummary(gstr2AutoFilledData);
                    objItem22.Flag = "2";
                    Summary.Add(objItem22);
                }
                // Ten further sections are summarized only when FY is exactly "2017-2018" or
                // "2018-2019"; any other string, including a differently formatted year, skips
                // them. Worked example: with all three records present, those years give 18
                // sections × 3 = 54 entries, while other years give 8 × 3 = 24.
                if (FY == "2017-2018" || FY == "2018-2019")
                {
                    GSTRSummaryPanelModel objItem23 = GSTR2Tools.GetB2BURSummary(gstr2SavedData);
                    objItem23.Flag = "0";
                    Summary.Add(objItem23);
                    if (gstr2DownloadData != null)
                    {
                        GSTRSummaryPanelModel objItem24 = GSTR2Tools.GetB2BURSummary(gstr2DownloadData);
                        objItem24.Flag = "1";
                        Summary.Add(objItem24);
                    }
                    if (gstr2AutoFilledData != null)
                    {
                        GSTRSummaryPanelModel objItem25 = GSTR2Tools.GetB2BURSummary(gstr2AutoFilledData);
                        objItem25.Flag = "2";
                        Summary.Add(objItem25);
                    }
                    GSTRSummaryPanelModel objItem26 = GSTR2Tools.GetImpgSummary(gstr2SavedData);
                    objItem26.Flag = "0";
                    Summary.Add(objItem26);
                    if (gstr2DownloadData != null)
                    {
                        GSTRSummaryPanelModel objItem27 = GSTR2Tools.GetImpgSummary(gstr2DownloadData);
                        objItem27.Flag = "1";
                        Summary.Add(objItem27);
                    }
                    if (gstr2AutoFilledData != null)
                    {
                        GSTRSummaryPanelModel objItem28 = GSTR2Tools.GetImpgSummary(gstr2AutoFilledData);
                        objItem28.Flag = "2";
                        Summary.Add(objItem28);
                    }
                    // Inside this block each section keeps the same saved, download, auto-filled
                    // order. An entry's position in Summary therefore depends on FY as well as on
                    // which records exist.
                    GSTRSummaryPanelModel objItem29 = GSTR2Tools.GetImpsSummary(gstr2SavedData);
                    objItem29.Flag = "0";
                    Summary.Add(objItem29);
                    if (gstr2DownloadData != null)
                    {
                        GSTRSummaryPanelModel objItem30 = GSTR2Tools.GetImpsSummary(gstr2DownloadData);
                        objItem30.Flag = "1";
                        Summary.Add(objItem30);
                    }
                    if (gstr2AutoFilledData != null)
                    {
                        GSTRSummaryPanelModel objItem31 = GSTR2Tools.GetImpsSummary(gstr2AutoFilledData);
                        objItem31.Flag = "2";
                        Summary.Add(objItem31);
                    }
                    GSTRSummaryPanelModel objItem32 = GSTR2Tools.GetCdnURSummary(gstr2SavedData);
                    objItem32.Flag = "0";
                    Summary.Add(objItem32);
                    if (gstr2DownloadData != null)
                    {
                        GSTRSummaryPanelModel objItem33 = GSTR2Tools.GetCdnURSummary(gstr2DownloadData);
                        objItem33.Flag = "1";
                        Summary.Add(objItem33);
                    }
                    if (gstr2AutoFilledData != null)
                    {
                        GSTRSummaryPanelModel objItem34 = GSTR2Tools.GetCdnURSummary(gstr2AutoFilledData);
                        objItem34.Flag = "2";
                        Summary.Add(objItem34);
                    }
                    GSTRSummaryPanelModel objItem35 = GSTR2Tools.GetNilSummary(gstr2SavedData);
                    objItem35.Flag = "0";
                    Summary.Add(objItem35);
                    if (gstr2DownloadData != null)
                    {
                        GSTRSummaryPanelModel objItem36 = GSTR2Tools.GetNilSummary(gstr2DownloadData);
                        objItem36.Flag = "1";
                        Summary.Add(objItem36);
                    }
                    if (gstr2AutoFilledData != null)
                    {
                        GSTRSummaryPanelModel objItem37 = GSTR2Tools.GetNilSummary(gstr2AutoFilledData);
                        objItem37.Flag = "2";
                        Summary.Add(objItem37);
                    }
                    GSTRSummaryPanelModel objItem38 = GSTR2Tools.GetAdvTaxPaidSummary(gstr2SavedData);
                    objItem38.Flag = "0";
                    Summary.Add(objItem38);
                    if (gstr2DownloadData != null)
                    {
                        GSTRSummaryPanelModel objItem39 = GSTR2Tools.GetAdvTaxPaidSummary(gstr2DownloadData);
                        objItem39.Flag = "1";
                        Summary.Add(objItem39);
                    }
                    if (gstr2AutoFilledData != null)
                    {
                        GSTRSummaryPanelModel objItem40 = GSTR2Tools.GetAdvTaxPaidSummary(gstr2AutoFilledData);
                        objItem40.Flag = "2";
                        Summary.Add(objItem40);
                    }
                    GSTRSummaryPanelModel objItem41 = GSTR2Tools.GetAdvTaxAdjustedSummary(gstr2SavedData);
                    objItem41.Flag = "0";
                    Summary.Add(objItem41);
                    if (gstr2DownloadData != null)
                    {
                        GSTRSummaryPanelModel objItem42 = GSTR2Tools.GetAdvTaxAdjustedSummary(gstr2DownloadData);
                        objItem42.Flag = "1";
                        Summary.Add(objItem42);
                    }
                    if (gstr2AutoFilledData != null)
                    {
                        GSTRSummaryPanelModel objItem43 = GSTR2Tools.GetAdvTaxAdjustedSummary(gstr2AutoFilledData);
                        objItem43.Flag = "2";
                        Summary.Add(objItem43);
                    }
                    // The Sec14 ITC reversal and Sec15 HSN summaries appear only for the two
                    // listed years. Outside them, Summary has no entries for these sections.
                    GSTRSummaryPanelModel objItem44 = GSTR2Tools.GetItcReversalSummarySec14(gstr2SavedData);
                    objItem44.Flag = "0";
                    Summary.Add(objItem44);
                    if (gstr2DownloadData != null)
                    {
                        GSTRSummaryPanelModel objItem45 = GSTR2Tools.GetItcReversalSummarySec14(gstr2DownloadData);
                        objItem45.Flag = "1";
                        Summary.Add(objItem45);
                    }
                    if (gstr2AutoFilledData != null)
                    {
                        GSTRSummaryPanelModel objItem46 = GSTR2Tools.GetItcReversalSummarySec14(gstr2AutoFilledData);
                        objItem46.Flag = "2";
                        Summary.Add(objItem46);
                    }
                    GSTRSummaryPanelModel objItem47 = GSTR2Tools.GetHsnSummarySec15(gstr2SavedData);
                    objItem47.Flag = "0";
                    Summary.Add(objItem47);
                    if (gstr2DownloadData != null)
                    {
                        GSTRSummaryPanelModel objItem48 = GSTR2Tools.GetHsnSummarySec15(gstr2DownloadData);
                        objItem48.Flag = "1";
                        Summary.Add(objItem48);
                    }
                    if (gstr2AutoFilledData != null)
                    {
                        GSTRSummaryPanelModel objItem49 = GSTR2Tools.GetHsnSummarySec15(gstr2AutoFilledData);
                        objItem49.Flag = "2";
                        Summary.Add(objItem49);
                    }
                    // ISD is the last year-restricted section; after it, the e-commerce sections
                    // are appended for every year.
                    GSTRSummaryPanelModel objItem50 = GSTR2Tools.GetIsdSummary(gstr2SavedData);
                    objItem50.Flag = "0";
                    Summary.Add(objItem50);
                    if (gstr2DownloadData != null)
                    {
                        GSTRSummaryPanelModel objItem51 = GSTR2Tools.GetIsdSummary(gstr2DownloadData);
                        objItem51.Flag = "1";
                        Summary.Add(objItem51);
                    }
                    if (gstr2AutoFilledData != null)
                    {
                        GSTRSummaryPanelModel objItem52 = GSTR2Tools.GetIsdSummary(gstr2AutoFilledData);
                        objItem52.Flag = "2";
                        Summary.Add(objItem52);
                    }
                }
                // The e-commerce entries come after all other sections. For a year outside the
                // restricted pair they directly follow the ImpgSez entries.
                GSTRSummaryPanelModel obj12 = GSTR2Tools.GetEcomSummary(gstr2SavedData);
                obj12.Flag = "0";
                Summary.Add(obj12);
                if (gstr2DownloadData != null)
                {
                    DownloadDataPresent = true;
                    GSTRSummaryPanelModel obj13 = GSTR2Tools.GetEcomSummary(gstr2DownloadData);
                    obj13.Flag = "1";
                    Summary.Add(obj13);
                }
                if (gstr2AutoFilledData != null)
                {
                    AutoFilledDataPresent = true;
                    GSTRSummaryPanelModel obj14 = GSTR2Tools.GetEcomSummary(gstr2AutoFilledData);
                    obj14.Flag = "2";
                    Summary.Add(obj14);
                }
                // The amended e-commerce summary closes the list. With only saved data and a year
                // outside the pair, Summary ends with 8 entries, all flagged "0".
                GSTRSummaryPanelModel obj15 = GSTR2Tools.GetEcomaSummary(gstr2SavedData);
                obj15.Flag = "0";
                Summary.Add(obj15);

                if (gstr2DownloadData != null)
                {
                    DownloadDataPresent = true;
                    GSTRSummaryPanelModel obj16 = GSTR2Tools.GetEcomaSummary(gstr2DownloadData);
                    obj16.Flag = "1";
                    Summary.Add(obj16);
                }

                if (gstr2AutoFilledData != null)
                {
                    AutoFilledDataPresent = true;
                    GSTRSummaryPanelModel obj17 = GSTR2Tools.GetEcomaSummary(gstr2AutoFilledData);
                    obj17.Flag = "2";
                    Summary.Add(obj17);
                }
            }
            catch (Exception ex)
            {
                // Any failure is logged and the method returns normally. Summary then holds
                // whatever entries were added before the exception, and the flags keep the values
                // set so far.
                Logger.Error(ex);
            }
        }
    }
}
