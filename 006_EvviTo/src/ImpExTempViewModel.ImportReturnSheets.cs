/*
 * Runs the import of workbook sheets for one return type at a time. Each Import…Sheets method
 * walks lstImportSheetItems. For every item with IncludeSheet set, it picks a per-sheet routine by
 * exact sheet name, runs it and writes "Success" or "Failure" into the item's ImportOutcome. Six
 * methods find their routine by name through reflection and unbox its bool result, while the
 * GSTR4, ITC-04, GSTR7 and GSTR8 methods call fixed routines directly. Every method except
 * ImportANX1Sheets moves a pair of static tax-period and taxpayer-name JSON strings into locals,
 * nulls the statics, and nulls one or two such pairs again after the try/catch. ReadSheets
 * rebuilds the list from the workbook's OLE DB table schema, so an import sees only the sheets
 * found by the latest read.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Windows.Controls;
using static EvviTo.Core.SharedModel;
using EvviTo.Controls;
using System.Data;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Caliburn.Micro;
using System.Threading.Tasks;
using MySql.Data.MySqlClient;
using System.Linq;
using System.Reflection;
using System.Collections.ObjectModel;
using System.Windows;
using System.Linq.Expressions;
using Microsoft.Win32;

namespace EvviTo
{
    // The screen as another program writes it: its sheet imports hand the rows to that program's
    // invoice store and GST web wrapper (UI.IBBB.SaveInvoice, WebWraper, ConnectionModule, Annexure /
    // Amendment JSON data) through Import... methods that exist nowhere here, and it lists the sheets
    // through an OLE DB schema read. This program imports through FetchImport... / ImportExcelSheets...
    // and reads the workbook in OpenAndImportExcelTemplateAsync; this piece stays out of the build.
    public partial class ImpExTempViewModel : Workspace, INotifyPropertyChanged
    {
        /// <summary>
        /// A function to Import other sheet in case Non-B2B Selected.
        /// </summary>
        public async void ImportANX1Sheets()
        {
            // Every item in lstImportSheetItems is visited and its outcome blanked, and each
            // ticked item is dispatched on its exact sheet name to one of nine routines looked up
            // by reflection. The try wraps the whole loop, so an exception from a lookup, a cast
            // or a routine stops the loop at that sheet. The sheets after it are not visited and
            // keep whatever outcome they showed from an earlier run, while the catch logs and
            // reports the error.
            try
            {
                EvviTo.UI.IBBB.SaveInvoice objIbbb = new EvviTo.UI.IBBB.SaveInvoice(FormInfo.TaxPayerID);
                List<ANX1_DataModel> lstInv = new List<ANX1_DataModel>();
                string TaxperiodDetailJson = "";
                string TaxerNameDetailJson = "";

                foreach (SheetNameItem itemInLst in lstImportSheetItems)
                {
                    // Blanking first means an unticked sheet shows an empty outcome rather than
                    // the result of a previous import.
                    itemInLst.ImportOutcome = "";
                    if (itemInLst.IncludeSheet == true)
                    {
                        bool IsSheetImpSuccess = false;
                        MethodInfo impMethod = null;
                        // Matching is exact and case-sensitive. A ticked sheet whose name fits
                        // none of the cases, say "Summary", runs nothing, leaves IsSheetImpSuccess
                        // false and is therefore marked "Failure".
                        switch (itemInLst.SheetName)
                        {
                            case "Sales Register":
                                prgBar.progressText = "Import Sales Register";
                                // These flags let GetMethod find the routine on the runtime type
                                // whatever its visibility and whether it is static or instance. If
                                // two methods share the name, GetMethod throws
                                // AmbiguousMatchException. Invoke with a null argument array needs
                                // a routine that takes no parameters, and the this argument is
                                // ignored for a static one.
                                impMethod = GetType().GetMethod("ImportSalesRegister", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public | BindingFlags.Instance);
                                // The unboxing cast demands a bool. If the lookup found nothing,
                                // the null-conditional yields null and the cast throws, as it also
                                // does for a routine returning another type, so control passes to
                                // the catch below.
                                IsSheetImpSuccess = (bool)impMethod?.Invoke(this, null);
                                break;
                            case "DebitCredit Note":
                                prgBar.progressText = "Import Debit/Credit Note";
                                impMethod = GetType().GetMethod("ImportDebitCreditNoteRegister", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public | BindingFlags.Instance);
                                IsSheetImpSuccess = (bool)impMethod?.Invoke(this, null);
                                break;
                            case "Advance Received Or Adjusted":
                                prgBar.progressText = "Import Advance Received Or Adjusted";
                                impMethod = GetType().GetMethod("ImportAdvanceReceivedOrAdjusted", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public | BindingFlags.Instance);
                                IsSheetImpSuccess = (bool)impMethod?.Invoke(this, null);
                                break;
                            case "HSN Summary":
                                prgBar.progressText = "Import HSN Summary";
                                impMethod = GetType().GetMethod("ImportHsnSummary", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public | BindingFlags.Instance);
                                IsSheetImpSuccess = (bool)impMethod?.Invoke(this, null);
                                break;
                            case "Docs Required":
                                prgBar.progressText = "Import Docs Required";
                                impMethod = GetType().GetMethod("ImportDocsRequired", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public | BindingFlags.Instance);
                                IsSheetImpSuccess = (bool)impMethod?.Invoke(this, null);
                                break;
                            case "Purchase Register":
                                prgBar.progressText = "Import Purchase Register";
                                impMethod = GetType().GetMethod("ImportPurchaseRegister", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public | BindingFlags.Instance);
                                IsSheetImpSuccess = (bool)impMethod?.Invoke(this, null);
                                break;
                            case "Import of Goods-Service":
                                prgBar.progressText = "Import Import of Goods-Service";
                                impMethod = GetType().GetMethod("ImportImportOfGoodsOrService", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public | BindingFlags.Instance);
                                IsSheetImpSuccess = (bool)impMethod?.Invoke(this, null);
                                break;
                            case "DebitCredit Note R-UR":
                                prgBar.progressText = "Import DebitCredit Note R-UR";
                                impMethod = GetType().GetMethod("ImportDebitCreditNoteR_UR", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public | BindingFlags.Instance);
                                IsSheetImpSuccess = (bool)impMethod?.Invoke(this, null);
                                break;
                            case "ITC Reversal":
                                prgBar.progressText = "Import ITC Reversal";
                                impMethod = GetType().GetMethod("ImportITCReversal", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public | BindingFlags.Instance);
                                IsSheetImpSuccess = (bool)impMethod?.Invoke(this, null);
                                break;
                        }
                        // The flag becomes the visible outcome; it is still false for unmatched
                        // names, so those read "Failure".
                        if (IsSheetImpSuccess) { itemInLst.ImportOutcome = "Success"; } else { itemInLst.ImportOutcome = "Failure"; }
                    }
                }
            }
            catch (Exception ex)
            {
                // The full exception goes to the log and to dbLastAction, while prgBar only gets a
                // generic line that points the user to the log.
                Logger.Error(ex);
                dbLastAction = "Import Error : " + ex.ToString();
                prgBar.dbLastAction = "Import Error : Error occured. Please check error log.";
            }
            // These two lines sit after the try/catch, so the progress text and the in-progress
            // flag are cleared whether the loop finished or broke off.
            prgBar.progressText = "";
            prgBar.inProgress = false;
        }

        /// <summary>
        /// Funtion to Import GSTR1 B2B and some other Sheets, if checked by User.
        /// </summary>
        public async void ImportGSTR1Sheets()
        {
            // Same walk as the other importers, with two additions. The B2B sheet is imported in
            // its own step before the switch, and a successful sheet may be followed by saving
            // collected HSN rows through SaveHSNB2BInvoice, whose result then decides the outcome.
            // Because that save is awaited inside an async void method, the caller regains control
            // at the first such await and has no task to wait on for the end of the import; errors
            // are handled only by the catch here.
            try
            {
                EvviTo.UI.IBBB.SaveInvoice objIbbb = new EvviTo.UI.IBBB.SaveInvoice(FormInfo.TaxPayerID);
                List<GSTR1_DataModel> lstInv = new List<GSTR1_DataModel>();
                List<GSTR1_HSNSummary> lstHsnInv = new List<GSTR1_HSNSummary>();
                string TaxperiodDetailJson = "";
                string TaxerNameDetailJson = "";
                // The GSTR1 wrapper is built from the connection values held on ConnectionModule;
                // in this method its only use is the RemoveHSNSummary call made before an HSN(B2B)
                // import.
                var webWraper = new WebWraper.Returns.Forms.RP_GSTR1.GSTR1(EvviTo.ConnectionModule.AuthToken, EvviTo.ConnectionModule.Client_ID, EvviTo.ConnectionModule.Client_Secret, EvviTo.ConnectionModule.G2BaseUrl, EvviTo.ConnectionModule.G2UAT);
                string HsnTableName = "hsn";
                string HsnTableCol = "HSN_Desc";
                // Exact string comparison on the selected year: "2017-18" switches the names to
                // "sac" and "SAC_Desc", while any other value, such as "2018-19", keeps "hsn" and
                // "HSN_Desc".
                if (EvviTo.ConnectionModule.SelYear == "2017-18")
                {
                    HsnTableName = "sac";
                    HsnTableCol = "SAC_Desc";
                }

                // Any non-B2B sheet need to Import	
                if (!string.IsNullOrEmpty(EvviTo.Annexure.GSTR1_JSONData.TaxperiodDetails) && !string.IsNullOrEmpty(EvviTo.Annexure.GSTR1_JSONData.TaxerNameDetails))
                {
                    // Both statics must be non-empty for the move to happen; if either is empty,
                    // neither is touched here. Otherwise the values are taken into locals and the
                    // statics set to null at once, so code reading them later in the run finds
                    // them cleared.
                    TaxperiodDetailJson = EvviTo.Annexure.GSTR1_JSONData.TaxperiodDetails;
                    TaxerNameDetailJson = EvviTo.Annexure.GSTR1_JSONData.TaxerNameDetails;
                    EvviTo.Annexure.GSTR1_JSONData.TaxperiodDetails = null;
                    EvviTo.Annexure.GSTR1_JSONData.TaxerNameDetails = null;
                }

                // Items are visited in list order, which is the order ReadSheets added them, so
                // that order also decides which HSN sheet is handled first.
                foreach (SheetNameItem itemInLst in lstImportSheetItems)
                {
                    // As in every importer, the outcome is blanked first so unticked sheets show
                    // nothing.
                    itemInLst.ImportOutcome = "";
                    if (itemInLst.IncludeSheet == true)
                    {
                        MethodInfo impMethod = null;
                        // Both are declared per item, so no routine or success flag carries over
                        // from the previous sheet.
                        bool IsSheetImpSuccess = false;

                        // B2B Sheet
                        if (string.Equals(itemInLst.SheetName, "B2B", StringComparison.Ordinal))
                        {
                            // B2B runs before the switch. On failure, the outcome is written and
                            // continue skips both the switch and the HSN save. On success, the
                            // item falls through to the switch, which has no "B2B" case, so
                            // IsSheetImpSuccess stays true and the outcome is set to "Success" a
                            // second time.
                            impMethod = GetType().GetMethod("ImportB2Binv", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public | BindingFlags.Instance);
                            IsSheetImpSuccess = (bool)impMethod?.Invoke(this, null);
                            itemInLst.ImportOutcome = IsSheetImpSuccess ? "Success" : "Failure";
                            if (!IsSheetImpSuccess)
                            {
                                continue;
                            }
                        }

                        switch (itemInLst.SheetName)
                        {
                            // A ticked "SEZ" or "DE" sheet runs nothing and leaves the flag false,
                            // so it is reported as "Failure" below.
                            case "SEZ":
                                break;
                            case "DE":
                                break;
                            case "B2C":
                                prgBar.progressText = "Import B2C Data";
                                impMethod = GetType().GetMethod("ImportB2Cinv", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public | BindingFlags.Instance);
                                IsSheetImpSuccess = (bool)impMethod?.Invoke(this, null);
                                break;
                            case "EXP":
                                prgBar.progressText = "Import EXP Data";
                                impMethod = GetType().GetMethod("ImportExpinv", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public | BindingFlags.Instance);
                                IsSheetImpSuccess = (bool)impMethod?.Invoke(this, null);
                                break;
                            case "AT":
                                prgBar.progressText = "Import AT Data";
                                impMethod = GetType().GetMethod("ImportATinv", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public | BindingFlags.Instance);
                                IsSheetImpSuccess = (bool)impMethod?.Invoke(this, null);
                                break;
                            case "TXPA":
                                prgBar.progressText = "Import TXPA Data";
                                impMethod = GetType().GetMethod("ImportTXPAinv", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public | BindingFlags.Instance);
                                IsSheetImpSuccess = (bool)impMethod?.Invoke(this, null);
                                break;
                            case "ATADJ":
                                prgBar.progressText = "Import ATADJ Data";
                                impMethod = GetType().GetMethod("ImportATADJinv", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public | BindingFlags.Instance);
                                IsSheetImpSuccess = (bool)impMethod?.Invoke(this, null);
                                break;
                            case "TXPADJ":
                                prgBar.progressText = "Import TXPAdj Data";
                                impMethod = GetType().GetMethod("ImportTXPAdjinv", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public | BindingFlags.Instance);
                                IsSheetImpSuccess = (bool)impMethod?.Invoke(this, null);
                                break;
                            case "CDNR":
                                prgBar.progressText = "Import CDNR Data";
                                impMethod = GetType().GetMethod("ImportCDNRinv", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public | BindingFlags.Instance);
                                IsSheetImpSuccess = (bool)impMethod?.Invoke(this, null);
                                break;
                            case "CDNUR":
                                prgBar.progressText = "Import CDNUR Data";
                                impMethod = GetType().GetMethod("ImportCDNURinv", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public | BindingFlags.Instance);
                                IsSheetImpSuccess = (bool)impMethod?.Invoke(this, null);
                                break;
                            case "NIL":
                                prgBar.progressText = "Import NIL Data";
                                impMethod = GetType().GetMethod("ImportNILData", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public | BindingFlags.Instance);
                                IsSheetImpSuccess = (bool)impMethod?.Invoke(this, null);
                                break;
                            case "HSN(B2B)":
                                // Before HSN(B2B) is imported, both HSN tables are emptied and the
                                // summary is removed through the web wrapper, so the routine
                                // starts from empty state. The HSN(B2C) case does not clear them,
                                // so it works with whatever an earlier HSN(B2B) import in the same
                                // loop left in Hsnb2bTable.
                                Hsnb2bTable.Clear();
                                HsnDisticntTable.Clear();
                                webWraper.RemoveHSNSummary();
                                prgBar.progressText = "Import HSN(B2B)";
                                impMethod = GetType().GetMethod("ImportHSNb2b", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public | BindingFlags.Instance);
                                IsSheetImpSuccess = (bool)impMethod?.Invoke(this, null);
                                break;
                            case "HSN(B2C)":
                                prgBar.progressText = "Import HSN(B2C)";
                                impMethod = GetType().GetMethod("ImportHSNb2c", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public | BindingFlags.Instance);
                                IsSheetImpSuccess = (bool)impMethod?.Invoke(this, null);
                                break;
                            case "DOCS":
                                prgBar.progressText = "Import DOCS Data";
                                impMethod = GetType().GetMethod("ImportDOCYinv", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public | BindingFlags.Instance);
                                IsSheetImpSuccess = (bool)impMethod?.Invoke(this, null);
                                break;
                            case "B2BUR":
                                prgBar.progressText = "Import B2BUR Data";
                                impMethod = GetType().GetMethod("ImportB2BURinv", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public | BindingFlags.Instance);
                                IsSheetImpSuccess = (bool)impMethod?.Invoke(this, null);
                                break;
                            case "IMPS":
                                prgBar.progressText = "Import IMPS Data";
                                impMethod = GetType().GetMethod("ImportIMPSinv", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public | BindingFlags.Instance);
                                IsSheetImpSuccess = (bool)impMethod?.Invoke(this, null);
                                break;
                            case "IMPG":
                                prgBar.progressText = "Import IMPG Data";
                                impMethod = GetType().GetMethod("ImportIMPGinv", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public | BindingFlags.Instance);
                                IsSheetImpSuccess = (bool)impMethod?.Invoke(this, null);
                                break;
                        }
                        // The routine's flag sets the outcome first; the HSN step below can then
                        // overwrite it with the save result.
                        if (IsSheetImpSuccess) { itemInLst.ImportOutcome = "Success"; } else { itemInLst.ImportOutcome = "Failure"; }
                        if (IsSheetImpSuccess)
                        {
                            // The save only runs after a successful sheet and only while lstHsnInv
                            // holds rows; with an empty list, the routine's own outcome stands.
                            if (lstHsnInv.Count > 0)
                            {
                                // For HSN(B2C), the save is called with true as its sixth argument
                                // and the list is cleared after it. For any other sheet, false is
                                // passed and the rows stay in the list.
                                if (itemInLst.SheetName == "HSN(B2C)")
                                {
                                    // Only the exact result "S" counts as success; any other
                                    // string turns a successful sheet into "Failure". The
                                    // blnMessage passed here is whatever value that member last
                                    // held, since this branch does not set it.
                                    var Hsnresult1 = await objIbbb.SaveHSNB2BInvoice(FormInfo.TaxPayerID, lstHsnInv, FormInfo.FormMonth, FormInfo.FormYear, blnMessage, true, Hsnb2bTable);
                                    if (Hsnresult1 == "S")
                                    {
                                        itemInLst.ImportOutcome = "Success";
                                    }
                                    else
                                    {
                                        itemInLst.ImportOutcome = "Failure";
                                    }
                                    lstHsnInv.Clear();
                                }
                                else
                                {
                                    // blnMessage is not a local, so the value set here outlives
                                    // this sheet: true for every sheet except one named exactly
                                    // "B2C", which sets it false.
                                    blnMessage = true;
                                    if (itemInLst.SheetName == "B2C")
                                    {
                                        blnMessage = false;
                                    }
                                    // Same save as above with false as the sixth argument and
                                    // Hsnb2bTable passed along. The list is not cleared, so the
                                    // same rows are sent again after each later successful sheet
                                    // until an HSN(B2C) save clears it.
                                    var Hsnresult1 = await objIbbb.SaveHSNB2BInvoice(FormInfo.TaxPayerID, lstHsnInv, FormInfo.FormMonth, FormInfo.FormYear, blnMessage, false, Hsnb2bTable);
                                    if (Hsnresult1 == "S")
                                    {
                                        itemInLst.ImportOutcome = "Success";
                                    }
                                    else
                                    {
                                        itemInLst.ImportOutcome = "Failure";
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Unlike the ANX1 importer, only the generic message is shown here; the exception
                // text itself goes only to the log.
                Logger.Error(ex);
                prgBar.dbLastAction = "Import Error : Error occured. Please check error log.";
            }
            prgBar.progressText = "";
            prgBar.inProgress = false;
            // Both the GSTR1 and GSTR10 detail pairs are nulled after every run, error or not, so
            // no values from this run remain for the next import of either kind.
            EvviTo.Annexure.GSTR1_JSONData.TaxperiodDetails = null;
            EvviTo.Annexure.GSTR1_JSONData.TaxerNameDetails = null;
            EvviTo.Annexure.GSTR10_JSONData.G10TaxperiodDetails = null;
            EvviTo.Annexure.GSTR10_JSONData.G10TaxerNameDetails = null;
        }

        /// <summary>
        /// Funtion to Import GSTR1 Amended B2BA and some other Sheets, if checked by User.
        /// </summary>
        public async void ImportGSTR1ASheets()
        {
            // Mirrors the GSTR1 importer for amended data: the same B2B pre-step, a switch over
            // amendment routines and the same conditional HSN save. The detail strings are taken
            // from and cleared on the static GSTR1A_JSONData members.
            try
            {
                EvviTo.UI.IBBB.SaveInvoice objIbbb = new EvviTo.UI.IBBB.SaveInvoice(FormInfo.TaxPayerID);
                List<GSTR1_DataModel> lstInv = new List<GSTR1_DataModel>();
                List<GSTR1_HSNSummary> lstHsnInv = new List<GSTR1_HSNSummary>();
                string TaxperiodDetailJson = "";
                string TaxerNameDetailJson = "";
                EvviTo.Amendment.GSTR1A_JSONData gstr1aJsonData = new EvviTo.Amendment.GSTR1A_JSONData();
                // As in the GSTR1 importer, the wrapper is only used for RemoveHSNSummary ahead of
                // an HSN(B2B) import.
                var webWraper = new WebWraper.Returns.Forms.RP_GSTR1.GSTR1(EvviTo.ConnectionModule.AuthToken, EvviTo.ConnectionModule.Client_ID, EvviTo.ConnectionModule.Client_Secret, EvviTo.ConnectionModule.G2BaseUrl, EvviTo.ConnectionModule.G2UAT);
                string HsnTableName = "hsn";
                string HsnTableCol = "HSN_Desc";
                // Same year rule: "2017-18" gives "sac" and "SAC_Desc", any other value gives
                // "hsn" and "HSN_Desc".
                if (EvviTo.ConnectionModule.SelYear == "2017-18")
                {
                    HsnTableName = "sac";
                    HsnTableCol = "SAC_Desc";
                }

                // Any non-B2B sheet need to Import	
                if (!string.IsNullOrEmpty(EvviTo.Amendment.GSTR1A_JSONData.TaxperiodDetails) && !string.IsNullOrEmpty(EvviTo.Amendment.GSTR1A_JSONData.TaxerNameDetails))
                {
                    // Read through the type name, so these are the static members, not the
                    // instance created above. Both must be non-empty before they are moved to
                    // locals and nulled.
                    TaxperiodDetailJson = EvviTo.Amendment.GSTR1A_JSONData.TaxperiodDetails;
                    TaxerNameDetailJson = EvviTo.Amendment.GSTR1A_JSONData.TaxerNameDetails;
                    EvviTo.Amendment.GSTR1A_JSONData.TaxperiodDetails = null;
                    EvviTo.Amendment.GSTR1A_JSONData.TaxerNameDetails = null;
                }

                foreach (SheetNameItem itemInLst in lstImportSheetItems)
                {
                    itemInLst.ImportOutcome = "";
                    if (itemInLst.IncludeSheet == true)
                    {
                        MethodInfo impMethod = null;
                        bool IsSheetImpSuccess = false;

                        // B2ba Sheet
                        if (itemInLst.SheetName == "B2B")
                        {
                            // Both outcomes of this B2B import end in continue, so a ticked B2B
                            // sheet never goes on to the switch or the HSN save; its outcome is
                            // the routine's own bool.
                            impMethod = GetType().GetMethod("ImportB2BinvAmendment", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public | BindingFlags.Instance);
                            IsSheetImpSuccess = (bool)impMethod?.Invoke(this, null);
                            itemInLst.ImportOutcome = IsSheetImpSuccess ? "Success" : "Failure";
                            if (!IsSheetImpSuccess)
                            {
                                continue; // Move on to Importing next sheet if user selected Sales Registers without B2B data, and B2B invoice tab is present in the Excel Sheet.
                            }
                            continue;
                        }
                        // The names here differ from the GSTR1 set. B2C sales arrive as "B2Cs",
                        // and there are no "SEZ", "DE" or "IMPG" cases, so a ticked sheet with one
                        // of those names is marked "Failure".
                        switch (itemInLst.SheetName)
                        {
                            case "B2B":
                                prgBar.progressText = "Import B2B Data";
                                impMethod = GetType().GetMethod("ImportB2BinvAmendment", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public | BindingFlags.Instance);
                                IsSheetImpSuccess = (bool)impMethod?.Invoke(this, null);
                                break;
                            case "B2Cs":
                                prgBar.progressText = "Import B2Cs Data";
                                impMethod = GetType().GetMethod("ImportB2CSAinv", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public | BindingFlags.Instance);
                                IsSheetImpSuccess = (bool)impMethod?.Invoke(this, null);
                                break;
                            case "EXP":
                                prgBar.progressText = "Import EXP Data";
                                impMethod = GetType().GetMethod("ImportExpinvAmd", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public | BindingFlags.Instance);
                                IsSheetImpSuccess = (bool)impMethod?.Invoke(this, null);
                                break;
                            case "AT":
                                prgBar.progressText = "Import AT Data";
                                impMethod = GetType().GetMethod("ImportATAAinv", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public | BindingFlags.Instance);
                                IsSheetImpSuccess = (bool)impMethod?.Invoke(this, null);
                                break;
                            case "TXPA":
                                prgBar.progressText = "Import TXPA Data";
                                impMethod = GetType().GetMethod("ImportTXPAAAinv", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public | BindingFlags.Instance);
                                IsSheetImpSuccess = (bool)impMethod?.Invoke(this, null);
                                break;
                            case "ATADJ":
                                prgBar.progressText = "Import ATADJ Data";
                                impMethod = GetType().GetMethod("ImportATADJAinv", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public | BindingFlags.Instance);
                                IsSheetImpSuccess = (bool)impMethod?.Invoke(this, null);
                                break;
                            case "TXPADJ":
                                prgBar.progressText = "Import TXPAdj Data";
                                impMethod = GetType().GetMethod("ImportTXPADJAAinv", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public | BindingFlags.Instance);
                                IsSheetImpSuccess = (bool)impMethod?.Invoke(this, null);
                                break;
                            case "CDNR":
                                prgBar.progressText = "Import CDNR Data";
                                impMethod = GetType().GetMethod("ImportCDNRAAinv", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public | BindingFlags.Instance);
                                IsSheetImpSuccess = (bool)impMethod?.Invoke(this, null);
                                break;
                            case "CDNUR":
                                prgBar.progressText = "Import CDNUR Data";
                                impMethod = GetType().GetMethod("ImportCDNURAAinv", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public | BindingFlags.Instance);
                                IsSheetImpSuccess = (bool)impMethod?.Invoke(this, null);
                                break;
                            case "NIL":
                                prgBar.progressText = "Import NIL Data";
                                impMethod = GetType().GetMethod("ImportNILAData", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public | BindingFlags.Instance);
                                IsSheetImpSuccess = (bool)impMethod?.Invoke(this, null);
                                break;
                            case "HSN(B2B)":
                                // Same reset as in the GSTR1 importer: tables emptied and the
                                // summary removed before ImportHSNb2bAA runs.
                                Hsnb2bTable.Clear();
                                HsnDisticntTable.Clear();
                                webWraper.RemoveHSNSummary();
                                prgBar.progressText = "Import HSN(B2B)";
                                impMethod = GetType().GetMethod("ImportHSNb2bAA", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public | BindingFlags.Instance);
                                IsSheetImpSuccess = (bool)impMethod?.Invoke(this, null);
                                break;
                            case "HSN(B2C)":
                                prgBar.progressText = "Import HSN(B2C)";
                                impMethod = GetType().GetMethod("ImportHSNb2cAA", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public | BindingFlags.Instance);
                                IsSheetImpSuccess = (bool)impMethod?.Invoke(this, null);
                                break;
                            case "DOCS":
                                prgBar.progressText = "Import DOCS Data";
                                impMethod = GetType().GetMethod("ImportDOCYAAinv", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public | BindingFlags.Instance);
                                IsSheetImpSuccess = (bool)impMethod?.Invoke(this, null);
                                break;
                            case "B2BUR":
                                prgBar.progressText = "Import B2BUR Data";
                                impMethod = GetType().GetMethod("ImportB2BURAinv", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public | BindingFlags.Instance);
                                IsSheetImpSuccess = (bool)impMethod?.Invoke(this, null);
                                break;
                            case "IMPS":
                                prgBar.progressText = "Import IMPS Data";
                                impMethod = GetType().GetMethod("ImportIMPSAinv", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public | BindingFlags.Instance);
                                IsSheetImpSuccess = (bool)impMethod?.Invoke(this, null);
                                break;
                        }
                        if (IsSheetImpSuccess) { itemInLst.ImportOutcome = "Success"; } else { itemInLst.ImportOutcome = "Failure"; }
                        if (IsSheetImpSuccess)
                        {
                            if (lstHsnInv.Count > 0)
                            {
                                // The HSN save behaves as in the GSTR1 importer: true and a list
                                // clear for HSN(B2C), false otherwise, and only the result "S"
                                // keeps the outcome at "Success".
                                if (itemInLst.SheetName == "HSN(B2C)")
                                {
                                    var Hsnresult1 = await objIbbb.SaveHSNB2BInvoice(FormInfo.TaxPayerID, lstHsnInv, FormInfo.FormMonth, FormInfo.FormYear, blnMessage, true, Hsnb2bTable);
                                    if (Hsnresult1 == "S")
                                    {
                                        itemInLst.ImportOutcome = "Success";
                                    }
                                    else
                                    {
                                        itemInLst.ImportOutcome = "Failure";
                                    }
                                    lstHsnInv.Clear();
                                }
                                else
                                {
                                    // Set per sheet here; only a sheet named exactly "B2C" turns
                                    // it off.
                                    blnMessage = true;
                                    if (itemInLst.SheetName == "B2C")
                                    {
                                        blnMessage = false;
                                    }
                                    var Hsnresult1 = await objIbbb.SaveHSNB2BInvoice(FormInfo.TaxPayerID, lstHsnInv, FormInfo.FormMonth, FormInfo.FormYear, blnMessage, false, Hsnb2bTable);
                                    if (Hsnresult1 == "S")
                                    {
                                        itemInLst.ImportOutcome = "Success";
                                    }
                                    else
                                    {
                                        itemInLst.ImportOutcome = "Failure";
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the generic message reaches prgBar; the exception details are in the log.
                Logger.Error(ex);
                prgBar.dbLastAction = "Import Error : Error occured. Please check error log.";
            }
            prgBar.progressText = "";
            prgBar.inProgress = false;
            // Only the GSTR1A pair is reset here, after success or error alike.
            EvviTo.Amendment.GSTR1A_JSONData.TaxperiodDetails = null;
            EvviTo.Amendment.GSTR1A_JSONData.TaxerNameDetails = null;
        }

        /// <summary>
        /// Funtion to Import GSTR2 B2B and some other Sheets, if checked by User.
        /// </summary>
        private async void ImportGSTR2Sheets()
        {
            // Private, unlike the other importers, and simpler: B2B is just one more switch case,
            // so a failed B2B sheet does not stop anything, and no HSN save follows. The EXP, AT,
            // TXPA, ATADJ, TXPADJ, DOCS and NIL cases look up the same routine names as the GSTR1
            // importer, so a change to one of those routines affects both returns.
            try
            {
                EvviTo.UI.IBBB.SaveInvoice objIbbb = new EvviTo.UI.IBBB.SaveInvoice(FormInfo.TaxPayerID);

                List<GSTR2_DataModel> lstInv = new List<GSTR2_DataModel>();
                string TaxperiodDetailJson = "";
                string TaxerNameDetailJson = "";

                // Any non-B2B sheet need to Import	
                if (!string.IsNullOrEmpty(EvviTo.Annexure.GSTR1_JSONData.TaxperiodDetails) && !string.IsNullOrEmpty(EvviTo.Annexure.GSTR1_JSONData.TaxerNameDetails))
                {
                    // The details are taken from the GSTR1_JSONData statics, which are nulled here
                    // once both are non-empty.
                    TaxperiodDetailJson = EvviTo.Annexure.GSTR1_JSONData.TaxperiodDetails;
                    TaxerNameDetailJson = EvviTo.Annexure.GSTR1_JSONData.TaxerNameDetails;
                    EvviTo.Annexure.GSTR1_JSONData.TaxperiodDetails = null;
                    EvviTo.Annexure.GSTR1_JSONData.TaxerNameDetails = null;
                }

                foreach (SheetNameItem itemInLst in lstImportSheetItems)
                {
                    itemInLst.ImportOutcome = "";
                    if (itemInLst.IncludeSheet == true)
                    {
                        MethodInfo impMethod = null;
                        bool IsSheetImpSuccess = false;

                        // Exact names only; a ticked sheet outside this list, for example "SEZ",
                        // ends up as "Failure".
                        switch (itemInLst.SheetName)
                        {
                            case "B2B":
                                prgBar.progressText = "Import B2B Data";
                                impMethod = GetType().GetMethod("ImportB2BinvG2", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public | BindingFlags.Instance);
                                // As elsewhere, a missing routine or a non-bool result makes the
                                // cast throw, and the loop ends in the catch.
                                IsSheetImpSuccess = (bool)impMethod?.Invoke(this, null);
                                break;
                            case "B2BUR":
                                prgBar.progressText = "Import B2BUR Data";
                                impMethod = GetType().GetMethod("ImportG2B2BURExcel", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public | BindingFlags.Instance);
                                IsSheetImpSuccess = (bool)impMethod?.Invoke(this, null);
                                break;
                            case "IMPG":
                                prgBar.progressText = "Import IMPG Data";
                                impMethod = GetType().GetMethod("ImportG2IMPGExcel", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public | BindingFlags.Instance);
                                IsSheetImpSuccess = (bool)impMethod?.Invoke(this, null);
                                break;
                            case "IMPS":
                                prgBar.progressText = "Import IMPS Data";
                                impMethod = GetType().GetMethod("ImportG2IMPSExcel", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public | BindingFlags.Instance);
                                IsSheetImpSuccess = (bool)impMethod?.Invoke(this, null);
                                break;
                            case "CDNR":
                                prgBar.progressText = "Import CDNR Data";
                                impMethod = GetType().GetMethod("ImportG2CDNR", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public | BindingFlags.Instance);
                                IsSheetImpSuccess = (bool)impMethod?.Invoke(this, null);
                                break;
                            case "CDNUR":
                                prgBar.progressText = "Import CDNUR Data";
                                impMethod = GetType().GetMethod("ImportG2CDNUR", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public | BindingFlags.Instance);
                                IsSheetImpSuccess = (bool)impMethod?.Invoke(this, null);
                                break;
                            case "ITCR":
                                prgBar.progressText = "Import ITCR Data";
                                impMethod = GetType().GetMethod("ImportG2ITCR", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public | BindingFlags.Instance);
                                IsSheetImpSuccess = (bool)impMethod?.Invoke(this, null);
                                break;
                            case "HSNSUM":
                                prgBar.progressText = "Import HSNSUM Data";
                                impMethod = GetType().GetMethod("ImportG2HSNSUM", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public | BindingFlags.Instance);
                                IsSheetImpSuccess = (bool)impMethod?.Invoke(this, null);
                                break;

                            case "EXP":
                                prgBar.progressText = "Import EXP Data";
                                impMethod = GetType().GetMethod("ImportExpinv", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public | BindingFlags.Instance);
                                IsSheetImpSuccess = (bool)impMethod?.Invoke(this, null);
                                break;
                            case "AT":
                                prgBar.progressText = "Import AT Data";
                                impMethod = GetType().GetMethod("ImportATinv", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public | BindingFlags.Instance);
                                IsSheetImpSuccess = (bool)impMethod?.Invoke(this, null);
                                break;
                            case "TXPA":
                                prgBar.progressText = "Import TXPA Data";
                                impMethod = GetType().GetMethod("ImportTXPAinv", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public | BindingFlags.Instance);
                                IsSheetImpSuccess = (bool)impMethod?.Invoke(this, null);
                                break;
                            case "ATADJ":
                                prgBar.progressText = "Import ATADJ Data";
                                impMethod = GetType().GetMethod("ImportATADJinv", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public | BindingFlags.Instance);
                                IsSheetImpSuccess = (bool)impMethod?.Invoke(this, null);
                                break;
                            case "TXPADJ":
                                prgBar.progressText = "Import TXPAdj Data";
                                impMethod = GetType().GetMethod("ImportTXPAdjinv", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public | BindingFlags.Instance);
                                IsSheetImpSuccess = (bool)impMethod?.Invoke(this, null);
                                break;

                            case "DOCS":
                                prgBar.progressText = "Import DOCS Data";
                                impMethod = GetType().GetMethod("ImportDOCYinv", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public | BindingFlags.Instance);
                                IsSheetImpSuccess = (bool)impMethod?.Invoke(this, null);
                                break;
                            case "NIL":
                                prgBar.progressText = "Import NIL Data";
                                impMethod = GetType().GetMethod("ImportNILData", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public | BindingFlags.Instance);
                                IsSheetImpSuccess = (bool)impMethod?.Invoke(this, null);
                                break;
                        }
                        if (IsSheetImpSuccess) { itemInLst.ImportOutcome = "Success"; } else { itemInLst.ImportOutcome = "Failure"; }
                    }
                }
            }
            catch (Exception ex)
            {
                // Both the full exception text for dbLastAction and the short notice for prgBar
                // are set, as in the ANX1 importer.
                Logger.Error(ex);
                dbLastAction = "Import Error : " + ex.ToString();
                prgBar.dbLastAction = "Import Error : Error occured. Please check error log.";
            }
            prgBar.progressText = "";
            prgBar.inProgress = false;
            // The GSTR2_JSONData pair is the one cleared at the end of this method.
            EvviTo.Annexure.GSTR2_JSONData.TaxperiodDetails = null;
            EvviTo.Annexure.GSTR2_JSONData.TaxerNameDetails = null;
        }
                  
        /// <summary>
        /// Funtion to Import GSTR4. 
        /// </summary>
        public async void ImportGSTR4Sheets()
        {
            // Dispatches with an if/else chain of direct calls, so each routine is bound at
            // compile time and renaming one is caught by the build rather than at run time. The
            // method contains no await, so despite being async it runs the whole loop on the
            // caller's thread before returning. A ticked sheet whose name matches no branch keeps
            // the empty outcome set at the start of its iteration; in the switch-based importers,
            // such a sheet reads "Failure".
            try
            {
                string TaxperiodDetailJson = "";
                string TaxerNameDetailJson = "";

                // Any non-B2B sheet need to Import	
                if (!string.IsNullOrEmpty(EvviTo.Annexure.GSTR1_JSONData.TaxperiodDetails) && !string.IsNullOrEmpty(EvviTo.Annexure.GSTR1_JSONData.TaxerNameDetails))
                {
                    // Same guarded move of the GSTR1_JSONData details into locals, clearing the
                    // statics.
                    TaxperiodDetailJson = EvviTo.Annexure.GSTR1_JSONData.TaxperiodDetails;
                    TaxerNameDetailJson = EvviTo.Annexure.GSTR1_JSONData.TaxerNameDetails;
                    EvviTo.Annexure.GSTR1_JSONData.TaxperiodDetails = null;
                    EvviTo.Annexure.GSTR1_JSONData.TaxerNameDetails = null;
                }

                foreach (SheetNameItem itemInLst in lstImportSheetItems)
                {
                    itemInLst.ImportOutcome = "";
                    if (itemInLst.IncludeSheet == true)
                    {
                        // The == comparison is ordinal and case-sensitive, and the first matching
                        // branch wins. Names must agree with the workbook character for character,
                        // including the space after "Inv_" in "Inv_ Not_Avail (with GSTIN)" and
                        // its absence in "Inv_Not_Avail (Without GSTIN)".
                        if (itemInLst.SheetName == "Suppliers Master")
                        {
                            prgBar.progressText = "Import Suppliers Master";
                            // Each routine returns a bool that maps straight to the outcome. An
                            // exception from any of them leaves the loop for the catch, so later
                            // sheets are not visited.
                            if (ImportGSTR4SuppliersMaster())
                            {
                                itemInLst.ImportOutcome = "Success";
                            }
                            else
                            {
                                itemInLst.ImportOutcome = "Failure";
                            }
                        }
                        else
                        if (itemInLst.SheetName == "Invoice_Available")
                        {
                            prgBar.progressText = "Import Invoice_Available";
                            if (ImportGSTR4InvoiceAvailable())
                            {
                                itemInLst.ImportOutcome = "Success";
                            }
                            else
                            {
                                itemInLst.ImportOutcome = "Failure";
                            }
                        }
                        else
                        if (itemInLst.SheetName == "Inv_ Not_Avail (with GSTIN)")
                        {
                            prgBar.progressText = "Import Inv_ Not_Avail (with GSTIN)";
                            if (ImportGSTR4InvNotAvailableWithGSTIN())
                            {
                                itemInLst.ImportOutcome = "Success";
                            }
                            else
                            {
                                itemInLst.ImportOutcome = "Failure";
                            }
                        }
                        else
                        if (itemInLst.SheetName == "Inv_Not_Avail (Without GSTIN)")
                        {
                            prgBar.progressText = "Import Inv_Not_Avail (Without GSTIN)";
                            if (ImportGSTR4InvNotAvailableWithOutGSTIN())
                            {
                                itemInLst.ImportOutcome = "Success";
                            }
                            else
                            {
                                itemInLst.ImportOutcome = "Failure";
                            }
                        }
                        else
                        if (itemInLst.SheetName == "3A")
                        {
                            // Table sheets are matched by differing short names: "3A" and "3B"
                            // without a prefix, then "Table 4" and "Table 5A" to "Table 5C" with
                            // the word Table.
                            prgBar.progressText = "Import Table 3A";
                            if (ImportGSTR4Table3A())
                            {
                                itemInLst.ImportOutcome = "Success";
                            }
                            else
                            {
                                itemInLst.ImportOutcome = "Failure";
                            }
                        }
                        else
                        if (itemInLst.SheetName == "3B")
                        {
                            prgBar.progressText = "Import Table 3B";
                            if (ImportGSTR4Table3B())
                            {
                                itemInLst.ImportOutcome = "Success";
                            }
                            else
                            {
                                itemInLst.ImportOutcome = "Failure";
                            }
                        }
                        else
                        if (itemInLst.SheetName == "Table 4")
                        {
                            prgBar.progressText = "Import Table 4";
                            if (ImportGSTR4Table4())
                            {
                                itemInLst.ImportOutcome = "Success";
                            }
                            else
                            {
                                itemInLst.ImportOutcome = "Failure";
                            }
                        }
                        else
                        if (itemInLst.SheetName == "Table 5A")
                        {
                            prgBar.progressText = "Import Table 5A";
                            if (ImportGSTR4Table5A())
                            {
                                itemInLst.ImportOutcome = "Success";
                            }
                            else
                            {
                                itemInLst.ImportOutcome = "Failure";
                            }
                        }
                        else
                        if (itemInLst.SheetName == "Table 5B")
                        {
                            prgBar.progressText = "Import Table 5B";
                            if (ImportGSTR4Table5B())
                            {
                                itemInLst.ImportOutcome = "Success";
                            }
                            else
                            {
                                itemInLst.ImportOutcome = "Failure";
                            }
                        }
                        else
                        if (itemInLst.SheetName == "Table 5C")
                        {
                            prgBar.progressText = "Import Table 5C";
                            if (ImportGSTR4Table5C())
                            {
                                itemInLst.ImportOutcome = "Success";
                            }
                            else
                            {
                                itemInLst.ImportOutcome = "Failure";
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Full exception text goes to dbLastAction, and a short notice goes to prgBar.
                Logger.Error(ex);
                dbLastAction = "Import Error : " + ex.ToString();
                prgBar.dbLastAction = "Import Error : Error occured. Please check error log.";
            }
            prgBar.progressText = "";
            prgBar.inProgress = false;
            // Nulls the GSTR1_JSONData pair after the run, whether or not it failed.
            EvviTo.Annexure.GSTR1_JSONData.TaxperiodDetails = null;
            EvviTo.Annexure.GSTR1_JSONData.TaxerNameDetails = null;
        }

        /// <summary>
        /// Funtion to Import ITC-04. 
        /// </summary>
        public async void ImportITC04Sheets()
        {
            // Same direct-call pattern as the GSTR4 importer, for the manufacturer and job-worker
            // sheets and the numbered TDS and TCS tables. Like it, it has no await and runs
            // synchronously, and unmatched ticked sheets keep an empty outcome.
            try
            {
                string TaxperiodDetailJson = "";
                string TaxerNameDetailJson = "";

                // Any non-B2B sheet need to Import	
                if (!string.IsNullOrEmpty(EvviTo.ITC04.ITC04_JSONData.TaxperiodDetails) && !string.IsNullOrEmpty(EvviTo.ITC04.ITC04_JSONData.TaxerNameDetails))
                {
                    // Here the ITC04_JSONData statics are the ones moved into locals and nulled
                    // when both are set.
                    TaxperiodDetailJson = EvviTo.ITC04.ITC04_JSONData.TaxperiodDetails;
                    TaxerNameDetailJson = EvviTo.ITC04.ITC04_JSONData.TaxerNameDetails;
                    EvviTo.ITC04.ITC04_JSONData.TaxperiodDetails = null;
                    EvviTo.ITC04.ITC04_JSONData.TaxerNameDetails = null;
                }

                foreach (SheetNameItem itemInLst in lstImportSheetItems)
                {
                    itemInLst.ImportOutcome = "";
                    if (itemInLst.IncludeSheet == true)
                    {
                        // First chain: the two job-work sheets, matched exactly.
                        if (itemInLst.SheetName == "Mfg_to_JW")
                        {
                            prgBar.progressText = "Import Manufacture to Job Worker Details";
                            if (ImportITC04MfgToJwDetails())
                            {
                                itemInLst.ImportOutcome = "Success";
                            }
                            else
                            {
                                itemInLst.ImportOutcome = "Failure";
                            }
                        }
                        else
                        if (itemInLst.SheetName == "JW_to_Mfg")
                        {
                            prgBar.progressText = "Import Job Worker to Manufacture Details";
                            if (ImportITC04JwToMfgDetails())
                            {
                                itemInLst.ImportOutcome = "Success";
                            }
                            else
                            {
                                itemInLst.ImportOutcome = "Failure";
                            }
                        }
                        // A second chain begins here and is tested for every ticked sheet,
                        // including one already handled above. All names in the two chains differ,
                        // so any single sheet still runs at most one routine.
                        if (itemInLst.SheetName == "3 TDS")
                        {
                            prgBar.progressText = "Import Table 3 of TDS";
                            if (ImportITC04Table3TDS())
                            {
                                itemInLst.ImportOutcome = "Success";
                            }
                            else
                            {
                                itemInLst.ImportOutcome = "Failure";
                            }
                        }
                        else
                        if (itemInLst.SheetName == "4 Amend")
                        {
                            prgBar.progressText = "Import Amendment of  Table 3 of TDS";
                            if (ImportITC04Table3TDSAmendment())
                            {
                                itemInLst.ImportOutcome = "Success";
                            }
                            else
                            {
                                itemInLst.ImportOutcome = "Failure";
                            }
                        }
                        else
                        if (itemInLst.SheetName == "5 TCS")
                        {
                            prgBar.progressText = "Import Table 5 of TCS";
                            // The "5 TCS" sheet is routed to ImportITC04Table3TCS and "6 Amend" to
                            // ImportITC04Table3TCSAmendment; keep these pairings in step when
                            // renaming either side.
                            if (ImportITC04Table3TCS())
                            {
                                itemInLst.ImportOutcome = "Success";
                            }
                            else
                            {
                                itemInLst.ImportOutcome = "Failure";
                            }
                        }
                        else
                        if (itemInLst.SheetName == "6 Amend")
                        {
                            prgBar.progressText = "Import Amendment of Table 5 of TCS";
                            if (ImportITC04Table3TCSAmendment())
                            {
                                itemInLst.ImportOutcome = "Success";
                            }
                            else
                            {
                                itemInLst.ImportOutcome = "Failure";
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Same error reporting as the other direct-call importers: the log, dbLastAction
                // with full text, and a generic notice on prgBar.
                Logger.Error(ex);
                dbLastAction = "Import Error : " + ex.ToString();
                prgBar.dbLastAction = "Import Error : Error occured. Please check error log.";
            }
            prgBar.progressText = "";
            prgBar.inProgress = false;
            // The cleanup nulls the GSTR1_JSONData pair.
            EvviTo.Annexure.GSTR1_JSONData.TaxperiodDetails = null;
            EvviTo.Annexure.GSTR1_JSONData.TaxerNameDetails = null;
        }

        /// <summary>
        /// Funtion to Import GSTR7
        /// </summary>
        public async void ImportGSTR7Sheets()
        {
            // Direct-call dispatch for four sheets: TDS with and without GSTIN, and their
            // amendment tables "3 Amend" and "5 Amend". No await occurs, so it runs synchronously,
            // and names outside the chain leave the outcome empty.
            try
            {
                string TaxperiodDetailJson = "";
                string TaxerNameDetailJson = "";

                // Any non-B2B sheet need to Import	
                if (!string.IsNullOrEmpty(EvviTo.GSTR7.GSTR7_JSONData.TaxperiodDetails) && !string.IsNullOrEmpty(EvviTo.GSTR7.GSTR7_JSONData.TaxerNameDetails))
                {
                    // The GSTR7_JSONData pair is moved and nulled when both are non-empty.
                    TaxperiodDetailJson = EvviTo.GSTR7.GSTR7_JSONData.TaxperiodDetails;
                    TaxerNameDetailJson = EvviTo.GSTR7.GSTR7_JSONData.TaxerNameDetails;
                    EvviTo.GSTR7.GSTR7_JSONData.TaxperiodDetails = null;
                    EvviTo.GSTR7.GSTR7_JSONData.TaxerNameDetails = null;
                }
                foreach (SheetNameItem itemInLst in lstImportSheetItems)
                {
                    itemInLst.ImportOutcome = "";
                    if (itemInLst.IncludeSheet == true)
                    {
                        // Exact, case-sensitive names; the first match in the chain is the only
                        // routine run for a sheet.
                        if (itemInLst.SheetName == "TDS_GSTIN")
                        {
                            prgBar.progressText = "Import TDS_GSTIN";
                            if (ImportGSTR7TDSGSTIN())
                            {
                                itemInLst.ImportOutcome = "Success";
                            }
                            else
                            {
                                itemInLst.ImportOutcome = "Failure";
                            }
                        }

                        else
                        if (itemInLst.SheetName == "3 Amend")
                        {
                            prgBar.progressText = "Import Table amendment of TDS GSTIN";
                            if (ImportGSTR7TDSamendGSTIN())
                            {
                                itemInLst.ImportOutcome = "Success";
                            }
                            else
                            {
                                itemInLst.ImportOutcome = "Failure";
                            }
                        }
                        else
                        if (itemInLst.SheetName == "TDS_No_GSTIN")
                        {
                            prgBar.progressText = "Import TDS without GSTIN";
                            if (ImportGSTR7TDSwoGSTIN())
                            {
                                itemInLst.ImportOutcome = "Success";
                            }
                            else
                            {
                                itemInLst.ImportOutcome = "Failure";
                            }
                        }
                        else
                        if (itemInLst.SheetName == "5 Amend")
                        {
                            prgBar.progressText = "Import Table amendment of TDS without GSTIN";
                            if (ImportGSTR7TDSamendWoGSTIN())
                            {
                                itemInLst.ImportOutcome = "Success";
                            }
                            else
                            {
                                itemInLst.ImportOutcome = "Failure";
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and reported the same way as in the other direct-call
                // importers.
                Logger.Error(ex);
                dbLastAction = "Import Error : " + ex.ToString();
                prgBar.dbLastAction = "Import Error : Error occured. Please check error log.";
            }
            prgBar.progressText = "";
            prgBar.inProgress = false;
            // The cleanup at the end nulls the GSTR1_JSONData pair.
            EvviTo.Annexure.GSTR1_JSONData.TaxperiodDetails = null;
            EvviTo.Annexure.GSTR1_JSONData.TaxerNameDetails = null;
        }

        /// <summary>
        /// Funtion to Import GSTR8
        /// </summary>
        public async void ImportGSTR8Sheets()
        {
            // Handles only two sheets, "TCS" and its amendment "4 Amend", by direct calls. Other
            // ticked names keep an empty outcome, and there is no await.
            try
            {
                string TaxperiodDetailJson = "";
                string TaxerNameDetailJson = "";

                // Any non-B2B sheet need to Import	
                if (!string.IsNullOrEmpty(EvviTo.GSTR8.GSTR8_JSONData.TaxperiodDetails) && !string.IsNullOrEmpty(EvviTo.GSTR8.GSTR8_JSONData.TaxerNameDetails))
                {
                    // The GSTR8_JSONData pair is moved and nulled when both are non-empty.
                    TaxperiodDetailJson = EvviTo.GSTR8.GSTR8_JSONData.TaxperiodDetails;
                    TaxerNameDetailJson = EvviTo.GSTR8.GSTR8_JSONData.TaxerNameDetails;
                    EvviTo.GSTR8.GSTR8_JSONData.TaxperiodDetails = null;
                    EvviTo.GSTR8.GSTR8_JSONData.TaxerNameDetails = null;
                }
                foreach (SheetNameItem itemInLst in lstImportSheetItems)
                {
                    itemInLst.ImportOutcome = "";
                    if (itemInLst.IncludeSheet == true)
                    {
                        if (itemInLst.SheetName == "TCS")
                        {
                            prgBar.progressText = "Import TCS";
                            if (ImportGSTR8TCS())
                            {
                                itemInLst.ImportOutcome = "Success";
                            }
                            else
                            {
                                itemInLst.ImportOutcome = "Failure";
                            }
                        }
                        else
                        if (itemInLst.SheetName == "4 Amend")
                        {
                            // The name "4 Amend" is also matched by the ITC-04 importer, where it
                            // runs the TDS amendment routine. Which routine such a sheet reaches
                            // depends only on which Import…Sheets method is running.
                            prgBar.progressText = "Import Amendment of Table 4 of TCS";
                            if (ImportGSTR8TCSamend())
                            {
                                itemInLst.ImportOutcome = "Success";
                            }
                            else
                            {
                                itemInLst.ImportOutcome = "Failure";
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and reported on dbLastAction and prgBar.
                Logger.Error(ex);
                dbLastAction = "Import Error : " + ex.ToString();
                prgBar.dbLastAction = "Import Error : Error occured. Please check error log.";
            }
            prgBar.progressText = "";
            prgBar.inProgress = false;
            // The cleanup nulls the GSTR1_JSONData pair.
            EvviTo.Annexure.GSTR1_JSONData.TaxperiodDetails = null;
            EvviTo.Annexure.GSTR1_JSONData.TaxerNameDetails = null;
        }

        /// <summary>
        /// Funtion to Import GSTR10
        /// </summary>
        public async void ImportGSTR10Sheets()
        {
            // Only one sheet is handled: an exact "B2C" match runs ImportB2CforGSTR10 through
            // reflection. Every other ticked sheet keeps the empty outcome. There is no await, so
            // this runs synchronously.
            try
            {
                string TaxperiodDetailJson = "";
                string TaxerNameDetailJson = "";

                // Any non-B2B sheet need to Import	
                if (!string.IsNullOrEmpty(EvviTo.Annexure.GSTR10_JSONData.G10TaxperiodDetails) && !string.IsNullOrEmpty(EvviTo.Annexure.GSTR10_JSONData.G10TaxerNameDetails))
                {
                    // The GSTR10 details use the G10-prefixed statics, moved to locals and nulled
                    // when both are set.
                    TaxperiodDetailJson = EvviTo.Annexure.GSTR10_JSONData.G10TaxperiodDetails;
                    TaxerNameDetailJson = EvviTo.Annexure.GSTR10_JSONData.G10TaxerNameDetails;
                    EvviTo.Annexure.GSTR10_JSONData.G10TaxperiodDetails = null;
                    EvviTo.Annexure.GSTR10_JSONData.G10TaxerNameDetails = null;
                }
                foreach (SheetNameItem itemInLst in lstImportSheetItems)
                {
                    itemInLst.ImportOutcome = "";
                    if (itemInLst.IncludeSheet == true)
                    {
                        MethodInfo impMethod = null;
                        bool IsSheetImpSuccess = false;

                        // B2C Sheet
                        if (string.Equals(itemInLst.SheetName, "B2C", StringComparison.Ordinal))
                        {
                            // Lookup and cast work as in the other reflection-based importers; a
                            // routine that cannot be found makes the cast throw, and the catch
                            // ends the run.
                            impMethod = GetType().GetMethod("ImportB2CforGSTR10", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public | BindingFlags.Instance);
                            IsSheetImpSuccess = (bool)impMethod?.Invoke(this, null);
                            itemInLst.ImportOutcome = IsSheetImpSuccess ? "Success" : "Failure";
                            if (!IsSheetImpSuccess)
                            {
                                continue;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the generic notice is shown; the details go to the log.
                Logger.Error(ex);
                prgBar.dbLastAction = "Import Error : Error occured. Please check error log.";
            }
            prgBar.progressText = "";
            prgBar.inProgress = false;
            // Both the GSTR1 and GSTR10 pairs are nulled after the run.
            EvviTo.Annexure.GSTR1_JSONData.TaxperiodDetails = null;
            EvviTo.Annexure.GSTR1_JSONData.TaxerNameDetails = null;
            EvviTo.Annexure.GSTR10_JSONData.G10TaxperiodDetails = null;
            EvviTo.Annexure.GSTR10_JSONData.G10TaxerNameDetails = null;
        }

        /// <summary>
        /// Funtion to Import GSTR11
        /// </summary>
        public async void ImportGSTR11Sheets()
        {
            // Imports a single "Product Details" sheet by reflection, matched ordinally and
            // case-sensitively; other ticked sheets keep an empty outcome. The detail pair it
            // moves and later clears lives on ANX1_JSONData.
            try
            {
                string TaxperiodDetailJson = "";
                string TaxerNameDetailJson = "";

                // Any non-B2B sheet need to Import	
                if (!string.IsNullOrEmpty(EvviTo.Annexure.ANX1_JSONData.TaxperiodDetails) && !string.IsNullOrEmpty(EvviTo.Annexure.ANX1_JSONData.TaxerNameDetails))
                {
                    // Moved to locals and the statics nulled, only when both are non-empty.
                    TaxperiodDetailJson = EvviTo.Annexure.ANX1_JSONData.TaxperiodDetails;
                    TaxerNameDetailJson = EvviTo.Annexure.ANX1_JSONData.TaxerNameDetails;
                    EvviTo.Annexure.ANX1_JSONData.TaxperiodDetails = null;
                    EvviTo.Annexure.ANX1_JSONData.TaxerNameDetails = null;
                }
                foreach (SheetNameItem itemInLst in lstImportSheetItems)
                {
                    itemInLst.ImportOutcome = "";
                    if (itemInLst.IncludeSheet == true)
                    {
                        MethodInfo impMethod = null;
                        bool IsSheetImpSuccess = false;

                        if (string.Equals(itemInLst.SheetName, "Product Details", StringComparison.Ordinal))
                        {
                            impMethod = GetType().GetMethod("ImportProductDetails", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public | BindingFlags.Instance);
                            IsSheetImpSuccess = (bool)impMethod?.Invoke(this, null);
                            // The routine's bool is the final outcome; no save step follows.
                            itemInLst.ImportOutcome = IsSheetImpSuccess ? "Success" : "Failure";
                        }
                            
                    }
                }
            }
            catch (Exception ex)
            {
                // Full exception text goes to dbLastAction and the log, and a short notice goes to
                // prgBar.
                Logger.Error(ex);
                dbLastAction = "Import Error : " + ex.ToString();
                prgBar.dbLastAction = "Import Error : Error occured. Please check error log.";
            }
            prgBar.progressText = "";
            prgBar.inProgress = false;
            // The ANX1_JSONData pair is nulled after success or error.
            EvviTo.Annexure.ANX1_JSONData.TaxperiodDetails = null;
            EvviTo.Annexure.ANX1_JSONData.TaxerNameDetails = null;
        }

        /// <summary>
        /// Lists the workbook's sheets into lstImportSheetItems on a thread-pool thread and reports
        /// through its bool result whether the read succeeded. The list is cleared before the
        /// connection is opened, so after a failure it may be empty or hold only the sheets added
        /// before the error.
        /// </summary>
        private async Task<bool> ReadSheets()
        {
            // Task.Run moves the OLE DB work off the calling thread; the lambda's true or false
            // becomes the awaited result.
            return await Task.Run(() =>
            {
                try
                {
                    // The connection string is built for the file in ImportFilePath by
                    // Shared.GetCnStrForExcel.
                    var strConnection = Shared.GetCnStrForExcel(ImportFilePath);
                    // Clearing here discards the previous read's items together with their ticks
                    // and outcomes.
                    lstImportSheetItems.Clear();
                    using (OleDbConnection odConnection = new OleDbConnection(strConnection))
                    {
                        odConnection.Open();

                        // The Tables schema rowset gives one row per table the provider exposes,
                        // and its TABLE_NAME column carries the sheet name in provider form.
                        DataTable dbSchema = odConnection.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, null);
                        // Rows are taken in schema order, which becomes the order the importers
                        // later walk.
                        for (int x = 0; x < dbSchema.Rows.Count; x++)
                        {
                            // Quotes and dollar signs are stripped everywhere in the name: "'Sales
                            // Register$'" becomes "Sales Register" and "B2B$" becomes "B2B", the
                            // form the import methods compare against.
                            string sheetname = dbSchema.Rows[x]["TABLE_NAME"].ToString().Replace("'", "").Replace("$", "");

                            // Contains is case-sensitive and matches anywhere in the name. "Help",
                            // "ReadMe", "Instruction" or "Meta" inside a longer name, say "HSN
                            // Meta", also skips the sheet, while "help" in lower case does not.
                            if (sheetname.Contains("Help") || sheetname.Contains("ReadMe") || sheetname.Contains("Instruction") || sheetname.Contains("Meta"))
                            {
                                continue;
                            }

                            // After stripping, two schema rows can give the same name, such as
                            // "'B2B$'" and "B2B$"; only the first is kept, so each name appears
                            // once in the list.
                            if (lstImportSheetItems.Any(s => s.SheetName == sheetname))
                            {
                                continue;
                            }
                            // New items are built with false, the name and an empty string, and
                            // appended one per kept name.
                            SheetNameItem itemSheet = new SheetNameItem(false, sheetname, "");
                            lstImportSheetItems.Add(itemSheet);
                        }
                        // Explicit close before the using block disposes the connection; disposal
                        // would close it as well.
                        odConnection.Close();
                    }                    
                    return true;
                }
                catch (Exception ex)
                {
                    // Any exception, from building the connection string to the schema loop, is
                    // logged and turned into a false result rather than thrown to the awaiting
                    // caller.
                    Logger.Error(ex);
                }
                return false;
            });
        }
    }
}
