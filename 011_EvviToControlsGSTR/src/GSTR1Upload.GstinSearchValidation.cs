/*
 * Checks the tax IDs on the loaded return rows through a taxpayer search, and writes each result
 * back onto the rows, into a per-client GSTIN master table, into a validation error list and onto
 * the grid and tab display. ValidateGSTIN runs the schedules in a fixed order: B2B, B2BA, B2CL,
 * B2CLA, B2CS, B2CSA, CDNR and CDNRA, then ten e-commerce schedules when two control flags allow
 * them. Each schedule block follows one pattern: select its tab, pause, reset colours, search each
 * eligible ID in turn, save the master row, and group the grid when a row failed. One search
 * object, one database context, one message variable and the InProgress flag are shared by the
 * whole pass. Lookups run one at a time, so a row's fields are written before the next ID is
 * searched.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Controls;
using Syncfusion.Data;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.XlsIO;
using System.Windows;
using System.Windows.Media;
using EvviTo.API;
using EvviTo.Controls.Common;
using EvviTo.Core;
using static EvviTo.Core.SharedModel;
using System.Linq;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR1Upload : ApiUCBase
    {

        #region ValidateGSTIN
        /// <summary>
        /// Checks each tax ID field on every return table against the taxpayer search, one schedule
        /// after another. A row is checked unless it is flagged U, and only its non-empty IDs are
        /// searched. When the search succeeds, the display name is stored on the row and the
        /// client's master row is inserted or refreshed. When the search fails, or a found ID has
        /// an inactive or cancelled status, four things happen: the field's flag is set to
        /// 2, the row's ctlUploadFlag to V, a message is appended and an entry goes to the
        /// validation error list. Any schedule with a failing row is grouped by ctlUploadFlag and
        /// its tabs turn red. The awaits resume on the captured UI context, and the code sets
        /// control properties after each one, so continuations must stay on that thread.
        /// </summary>
        private async Task ValidateGSTIN()
        {
            // Set before the try and cleared after the catch, so both a normal finish and a logged
            // exception leave it false.
            InProgress = true;
            // The text is set before the try, so a failure while the search object is being built
            // still leaves this generic text on the panel when the catch logs the error. Once B2B
            // starts, each schedule block sets its own text.
            this.ProgressPanel.progressText = "Validating GSTIN...";
            // One try covers the search setup and every schedule block, with no inner try around a
            // single row. A failing SaveChanges or grid call on one row is not skipped past; it
            // ends the pass at the catch.
            try
            {
                // One search object serves every lookup in the method. Each search is awaited
                // before SearchGSTIN is set again, so only one request is in flight at a time and
                // a response always belongs to the ID just set.
                SearchTaxpayer TPSearch = new SearchTaxpayer();
                // The search object gets the same SearchTaxPayerDBContext instance that the
                // master-row lookups and SaveChanges calls below use. This method creates no
                // second context for the pass.
                TPSearch.DatabaseContext = SearchTaxPayerDBContext;
                // The search object keeps this session reference for the whole pass. If the
                // control's GstSession is replaced while a lookup is awaited, later searches in
                // this pass still use the one assigned here.
                TPSearch.GstSession = GstSession;
                // This variable holds the latest response and is replaced by each awaited search.
                // The trade name, status and outcome reads that follow a search always take their
                // values from it.
                TxnRespWithObj<SearchTaxPayer> TaxPayerResp = new TxnRespWithObj<SearchTaxPayer>();

                // Declared once and shared by all schedules. Every path that sets a row flag to V
                // in this method also assigns it, and the message and error list entry read it
                // after that.
                string ErrorDescription = "";
                // The parent tab of a pair, here B2B and B2BA, is set black once before either
                // child is checked, and each child only ever turns it red. It therefore ends red
                // when either child has a failure. A child's else branch resets only the child
                // tab.
                TabB2BOrB2BA.Foreground = System.Windows.Media.Brushes.Black;

                #region B2B Validation
                // Each block sets its progress text first, then switches the tab and pauses. The
                // panel therefore names the schedule whose lookups are running.
                this.ProgressPanel.progressText = "Validating B2B GSTIN...";
                // B2B and B2BA both use top tab 3. The inner TabB2BOrB2BAMain index then picks
                // which sheet of the pair is shown.
                selectedTabIndex = 3;
                // Index 0 shows the B2B sheet while its rows are checked. The B2BA block moves the
                // same control to index 1.
                TabB2BOrB2BAMain.SelectedIndex = 0;
                // Awaiting the delay hands the UI thread back to the dispatcher for about 200 ms,
                // so the tab switch and progress text can render before the lookups start. Every
                // schedule pays this delay, even one with no rows.
                await Task.Delay(200);
                // Per-schedule result: true until any row in this schedule is reported as failing.
                // It is reset at the start of each schedule and drives only that schedule's grid
                // grouping and tab colour.
                bool blnValid = true;

                // A red B2B tab from an earlier pass is turned back to black here, before any row
                // is checked. It turns red again only if this pass finds a failing row.
                TabB2B.Foreground = System.Windows.Media.Brushes.Black;
                // With a null DataSource or a null list the test is null > 0, which is false, so
                // the schedule is skipped; an empty list is skipped too. In both cases the child
                // tab stays black from the line above and the grid's grouping is left as it was.
                if (DataSource?.B2BInvs?.Count > 0)
                {
                    // Grouping left from an earlier run is removed before rows are rechecked, so
                    // the grid is flat while flags change in the loop. It is set again below only
                    // if a row fails.
                    if (sfb2binv.GroupColumnDescriptions != null && sfb2binv.GroupColumnDescriptions.Count > 0)
                    {
                        // Clear removes every grouping column, not just ctlUploadFlag. Grouping
                        // the user added by hand through the drop area is therefore dropped as
                        // well.
                        sfb2binv.GroupColumnDescriptions.Clear();

                    }

                    // Rows flagged U are not checked. Every other row is, including unflagged rows
                    // and rows still flagged V from an earlier run.
                    foreach (var item in DataSource?.B2BInvs.Where(x => x.ctlUploadFlag != "U"))
                    {
                        // Cleared per row so the message holds only this pass. The buyer check and
                        // the e-commerce check below both append to it.
                        item.ErrorMessage = "";
                        // Null or empty skips the search and leaves this field's flag and trade
                        // name as they were. A value of only spaces passes this test and is
                        // searched as an empty string after Trim.
                        if (!string.IsNullOrEmpty(item.CTIN))
                        {
                            // Trimmed and upper-cased before the search. The master query below
                            // applies the same trim and upper-casing to both sides, so " ab12 "
                            // and "AB12" reach one master row.
                            TPSearch.SearchGSTIN = item.CTIN.Trim().ToUpper();
                            // The await hands the thread back to the dispatcher while the lookup
                            // runs. The loop then resumes on the UI thread and writes the row's
                            // flag, name and message, so the grid can show them before the next
                            // search starts.
                            TaxPayerResp = await TPSearch.SearchTaxPayer();

                            // IsSuccess means the search returned the ID. A found ID can still
                            // fail on its status below.
                            if (TaxPayerResp.IsSuccess)
                            {
                                // Flag 1 means found. Only the status test below overwrites it
                                // with 2.
                                item.CtinValidationFlag = 1;
                                // Display name rule used throughout: TradeName when non-empty,
                                // otherwise BusinessLegalName, otherwise an empty string. A null
                                // RespObj gives an empty string, not an exception.
                                if (!string.IsNullOrEmpty(TaxPayerResp?.RespObj?.TradeName ?? ""))
                                {
                                    // Worked example: TradeName "T" gives "T". A null or empty
                                    // TradeName with BusinessLegalName "L" gives "L". If both are
                                    // null, the result is "". The ?. chain also covers a success
                                    // response whose RespObj is null.
                                    item.CTINTradeName = TaxPayerResp?.RespObj?.TradeName ?? "";
                                }
                                else
                                {
                                    // An empty legal name here leaves CTINTradeName empty even
                                    // though the search succeeded and the flag reads 1.
                                    item.CTINTradeName = TaxPayerResp?.RespObj?.BusinessLegalName ?? "";
                                }


                                // Master rows are kept per client (TPClientId). The GSTIN match
                                // ignores case and surrounding spaces on both the stored value and
                                // the row value. If two master rows match, FirstOrDefault means
                                // only the first is updated. This is one database query per tax
                                // ID, with nothing cached between rows.
                                GSTINMasterList DBGstinMasterList = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == item.CTIN.ToUpper().Trim());
                                // A null result means this client has no master row for the ID
                                // yet. The match is scoped by TaxPayerID, so the same GSTIN stored
                                // under another client is not found and a separate row is created
                                // for this one.
                                if (DBGstinMasterList == null)
                                {
                                    // Every new master row is filed under Category "Customer",
                                    // whichever schedule or field the ID came from.
                                    GSTINMasterList gSTINMasterList = new GSTINMasterList();
                                    // TaxPayerID is the same client key the lookup above filters
                                    // on. That is what lets a later lookup for this GSTIN find the
                                    // row again.
                                    gSTINMasterList.TPClientId = TaxPayerID;
                                    // Example: " ab12 " is stored as "AB12". The lookup normalises
                                    // both sides anyway, and this keeps the stored values uniform
                                    // in case and spacing.
                                    gSTINMasterList.GSTIN = item.CTIN.Trim().ToUpper();
                                    // IsVerified is set to Y on both the insert and the update,
                                    // before the status test runs. A found ID whose status then
                                    // fails is still recorded as Y in the master.
                                    gSTINMasterList.IsVerified = "Y";
                                    gSTINMasterList.Category = "Customer";
                                    // LegalName always takes BusinessLegalName, while TraderName
                                    // follows the display name rule. An ID with no trade name
                                    // therefore gets the legal name in both fields.
                                    gSTINMasterList.LegalName = TaxPayerResp?.RespObj?.BusinessLegalName ?? "";
                                    // This test mirrors the row's trade name choice above. The
                                    // name shown on the row and the master TraderName therefore
                                    // come from the same field of one response.
                                    if (!string.IsNullOrEmpty(TaxPayerResp?.RespObj?.TradeName ?? ""))
                                    {
                                        gSTINMasterList.TraderName = TaxPayerResp?.RespObj?.TradeName ?? "";
                                    }
                                    else
                                    {
                                        // Reached when the response has no trade name. TraderName
                                        // and LegalName then hold the same text, which can be
                                        // empty if the legal name is missing too.
                                        gSTINMasterList.TraderName = TaxPayerResp?.RespObj?.BusinessLegalName ?? "";
                                    }
                                    // Add only stages the insert; nothing reaches the database
                                    // until SaveChanges.
                                    SearchTaxPayerDBContext.dbGSTINMasterList.Add(gSTINMasterList);
                                    // Saved at once for each tax ID, not once at the end. A later
                                    // row in this schedule or a later one with the same ID then
                                    // finds this row in the query above and takes the update
                                    // branch, so each client ends with one master row per ID. Rows
                                    // saved before an exception later in the pass stay saved.
                                    SearchTaxPayerDBContext.SaveChanges();
                                }
                                else
                                {
                                    // Update branch. It refreshes IsVerified and both names from
                                    // the latest search and leaves TPClientId, GSTIN and Category
                                    // as stored.
                                    DBGstinMasterList.IsVerified = "Y";
                                    // LegalName is overwritten on every successful search. A
                                    // response with no legal name writes "" here, so a name stored
                                    // earlier can be replaced by an empty string.
                                    DBGstinMasterList.LegalName = TaxPayerResp?.RespObj?.BusinessLegalName ?? "";
                                    if (!string.IsNullOrEmpty(TaxPayerResp?.RespObj?.TradeName ?? ""))
                                    {
                                        // The update refreshes TraderName with the current display
                                        // name choice, so the master follows the latest search
                                        // rather than the first one.
                                        DBGstinMasterList.TraderName = TaxPayerResp?.RespObj?.TradeName ?? "";
                                    }
                                    else
                                    {
                                        DBGstinMasterList.TraderName = TaxPayerResp?.RespObj?.BusinessLegalName ?? "";
                                    }
                                    // Setting the state to Modified marks every mapped property as
                                    // changed, so SaveChanges writes the whole row, not just the
                                    // three fields set above.
                                    SearchTaxPayerDBContext.Entry(DBGstinMasterList).State = System.Data.Entity.EntityState.Modified;
                                    // Saved per ID, as on the insert branch, so a repeat of this
                                    // ID in a later row reads the refreshed names.
                                    SearchTaxPayerDBContext.SaveChanges();

                                }
                                // The status test runs after either branch has saved the
                                // master row as verified, so an ID already in the master is
                                // tested as well as a newly inserted one.
                                var GSTNStatus = TaxPayerResp?.RespObj?.GSTNStatus ?? "";
                                // Upper-cased substring match. "Cancelled" becomes "CANCELLED"
                                // and matches CANCEL, and "Inactive" matches INACTIVE.
                                // "Active" becomes "ACTIVE", which contains neither. A null
                                // status was turned into an empty string above and never
                                // matches.
                                if (GSTNStatus.ToUpper().Contains("INACTIVE") || GSTNStatus.ToUpper().Contains("CANCEL"))
                                {
                                    // This overwrites the 1 set above. The field now reads as
                                    // failed, even though its trade name and master row were
                                    // already written from the same response.
                                    item.CtinValidationFlag = 2;
                                    // Setting V does not drop the row from the loop's Where
                                    // filter. That filter excludes only U and is evaluated element
                                    // by element, so this row still goes on to its EcomCTIN check.
                                    item.ctlUploadFlag = "V";
                                    // Example: a status of "Cancelled" gives "GSTIN Status is
                                    // Cancelled". The message uses the status as returned, not the
                                    // upper-cased copy used in the test.
                                    ErrorDescription = string.Format("GSTIN Status is {0}", TaxPayerResp?.RespObj?.GSTNStatus ?? "");
                                }
                                //If it was not verified in AppServer then it should shows server error
                            }
                            else
                            {
                                // Failed search. The field flag and the row flag are both set, and
                                // the service's TxnOutcome text becomes the message shown on the
                                // row and in the error list.
                                item.CtinValidationFlag = 2;
                                // Only this field's flag and the row flag change. CTINTradeName
                                // and the master table are left alone, so a name from an earlier
                                // successful search stays on the row.
                                item.ctlUploadFlag = "V";
                                // The service's TxnOutcome is used unchanged. Unlike the EcomCTIN
                                // branch below, no prefix names the field.
                                ErrorDescription = TaxPayerResp.TxnOutcome;
                            }

                            // One reporting step covers both ways the buyer ID can fail above: a
                            // failed search, or a found ID with an inactive or cancelled status.
                            if (item.CtinValidationFlag == 2)
                            {
                                // Appended, not assigned. A row that fails both checks carries
                                // both texts with no separator, for example "X" followed by
                                // "EcomCTIN -Y" gives "XEcomCTIN -Y".
                                item.ErrorMessage = item.ErrorMessage + ErrorDescription;
                                // One failing field in one row is enough to turn this schedule's
                                // tabs red and regroup its grid once the loop ends.
                                blnValid = false;
                                // The entry names the schedule, buyer ID, invoice number and place
                                // of supply. Every GSTIN check in this method passes the three
                                // trailing arguments as empty or zero.
                                AddErrorToValidationErrorList("B2B", item.CTIN, item.InvoiceNum, item.POS, ErrorDescription, "", "", 0.0);
                            }
                        }

                        // The e-commerce operator ID on the same row is checked on its own, after
                        // the buyer ID, whether or not the buyer ID passed. It reuses the shared
                        // search object and response variable.
                        if (!string.IsNullOrEmpty(item.EcomCTIN))
                        {
                            // Normalised the same way as the buyer ID before the search.
                            TPSearch.SearchGSTIN = item.EcomCTIN.Trim().ToUpper();
                            // This lookup starts only after the buyer ID lookup has finished and
                            // been written to the row. A row with both IDs costs two round trips,
                            // one after the other.
                            TaxPayerResp = await TPSearch.SearchTaxPayer();

                            // The same success and status rules apply as for the buyer ID. Only
                            // the row fields written differ: the EcomCTIN flag and trade name.
                            if (TaxPayerResp.IsSuccess)
                            {
                                // EcomCTIN has its own flag and trade name, so one row can show
                                // the buyer ID as found (1) and the e-commerce ID as failed (2).
                                item.EcomCTINValidationFlag = 1;
                                // The same display name rule as the buyer ID: TradeName first,
                                // then BusinessLegalName, then "".
                                if (!string.IsNullOrEmpty(TaxPayerResp?.RespObj?.TradeName ?? ""))
                                {
                                    item.EcomCTINTradeName = TaxPayerResp?.RespObj?.TradeName ?? "";
                                }
                                else
                                {
                                    item.EcomCTINTradeName = TaxPayerResp?.RespObj?.BusinessLegalName ?? "";
                                }

                                // The master lookup goes by GSTIN and client only, not by field or
                                // schedule. An e-commerce ID that also appears as a buyer ID
                                // therefore shares one master row with it.
                                GSTINMasterList DBGstinMasterList = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == item.EcomCTIN.ToUpper().Trim());
                                if (DBGstinMasterList == null)
                                {
                                    GSTINMasterList gSTINMasterList = new GSTINMasterList();
                                    gSTINMasterList.TPClientId = TaxPayerID;
                                    // Stored trimmed and upper-cased, matching how the lookup
                                    // compares both sides.
                                    gSTINMasterList.GSTIN = item.EcomCTIN.Trim().ToUpper();
                                    gSTINMasterList.IsVerified = "Y";
                                    gSTINMasterList.Category = "Customer";
                                    gSTINMasterList.LegalName = TaxPayerResp?.RespObj?.BusinessLegalName ?? "";
                                    if (!string.IsNullOrEmpty(TaxPayerResp?.RespObj?.TradeName ?? ""))
                                    {
                                        gSTINMasterList.TraderName = TaxPayerResp?.RespObj?.TradeName ?? "";
                                    }
                                    else
                                    {
                                        gSTINMasterList.TraderName = TaxPayerResp?.RespObj?.BusinessLegalName ?? "";
                                    }
                                    SearchTaxPayerDBContext.dbGSTINMasterList.Add(gSTINMasterList);
                                    // The insert is saved before the status test below. An
                                    // e-commerce ID that then fails on status still has a master
                                    // row marked Y.
                                    SearchTaxPayerDBContext.SaveChanges();
                                }
                                else
                                {

                                    DBGstinMasterList.IsVerified = "Y";
                                    // As on the buyer-ID update, a missing legal name in the
                                    // response blanks the stored LegalName.
                                    DBGstinMasterList.LegalName = TaxPayerResp?.RespObj?.BusinessLegalName ?? "";
                                    if (!string.IsNullOrEmpty(TaxPayerResp?.RespObj?.TradeName ?? ""))
                                    {
                                        DBGstinMasterList.TraderName = TaxPayerResp?.RespObj?.TradeName ?? "";
                                    }
                                    else
                                    {
                                        DBGstinMasterList.TraderName = TaxPayerResp?.RespObj?.BusinessLegalName ?? "";
                                    }
                                    // Each repeat of this ID during the pass triggers another
                                    // full-row update. Nothing checks whether the names actually
                                    // changed.
                                    SearchTaxPayerDBContext.Entry(DBGstinMasterList).State = System.Data.Entity.EntityState.Modified;
                                    SearchTaxPayerDBContext.SaveChanges();
                                }
                                // A null RespObj or a null status both become "", which contains
                                // neither keyword, so such a found ID keeps flag 1.
                                var GSTNStatus = TaxPayerResp?.RespObj?.GSTNStatus ?? "";
                                // Example: "Inactive" upper-cases to "INACTIVE" and fails.
                                // "Suspended" contains neither INACTIVE nor CANCEL and passes with
                                // flag 1.
                                if (GSTNStatus.ToUpper().Contains("INACTIVE") || GSTNStatus.ToUpper().Contains("CANCEL"))
                                {
                                    // Only the e-commerce field's flag changes. CtinValidationFlag
                                    // keeps whatever the buyer check left on this row.
                                    item.EcomCTINValidationFlag = 2;
                                    // Either check can set the shared row flag to V. Nothing
                                    // in this method sets it back, so a row stays V for the
                                    // rest of the pass once one check fails.
                                    item.ctlUploadFlag = "V";
                                    // This overwrites the shared ErrorDescription left by the
                                    // buyer check. The buyer text was already appended to
                                    // ErrorMessage, so the row keeps both.
                                    ErrorDescription = string.Format("GSTIN Status is {0}", TaxPayerResp?.RespObj?.GSTNStatus ?? "");
                                }
                                //If it was not verified in AppServer then it should shows server error
                            }
                            else
                            {
                                // A failed e-commerce search leaves EcomCTINTradeName and the
                                // master table untouched, as the buyer branch does.
                                item.EcomCTINValidationFlag = 2;
                                item.ctlUploadFlag = "V";
                                // Only a failed search gets the "EcomCTIN -" prefix. A status
                                // failure on this field gives the same unprefixed "GSTIN Status is
                                // ..." text as the buyer ID.
                                ErrorDescription =  "EcomCTIN -"+TaxPayerResp.TxnOutcome;
                            }

                            // Only the e-commerce flag is tested, so a buyer-ID failure earlier in
                            // the row is not reported a second time here.
                            if (item.EcomCTINValidationFlag == 2)
                            {
                                // Example: the buyer check fails with "A" and the e-commerce
                                // search fails with outcome "B". ErrorMessage ends as "AEcomCTIN
                                // -B".
                                item.ErrorMessage = item.ErrorMessage + ErrorDescription;
                                // Within a schedule blnValid only moves from true to false. A
                                // later passing row cannot undo an earlier failure.
                                blnValid = false;
                                // Logged under the buyer CTIN and invoice, not the e-commerce ID,
                                // so both checks of one row share the same key in the error list.
                                AddErrorToValidationErrorList("B2B", item.CTIN, item.InvoiceNum, item.POS, ErrorDescription, "", "", 0.0);
                            }
                        }
                    }
                    // Grid and tab state is decided once per schedule, after every row has been
                    // checked.
                    if (!blnValid)
                    {
                        // The child and parent tabs turn red together. The parent is not reset
                        // again until the next pass, so a clean B2BA run below leaves it red.
                        TabB2B.Foreground = System.Windows.Media.Brushes.Red;
                        TabB2BOrB2BA.Foreground = System.Windows.Media.Brushes.Red;
                        // ShowGroupDropArea shows the grouping bar so the user can regroup the
                        // grid by hand.
                        sfb2binv.ShowGroupDropArea = true;
                        // AutoExpandGroups is switched off before grouping is added, so the new
                        // groups start collapsed and only the group expanded below opens.
                        sfb2binv.AutoExpandGroups = false;
                        // Grouping was already cleared before the loop. Clearing again here makes
                        // ctlUploadFlag the only grouping column whatever happened in between.
                        sfb2binv.GroupColumnDescriptions.Clear();
                        // Grouping by ctlUploadFlag puts the V rows in their own group, apart from
                        // U rows and unflagged rows.
                        sfb2binv.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                        Group g = null;
                        // Only the last group in View.Groups is expanded; the rest stay collapsed
                        // because AutoExpandGroups is off. At least one row failed, so there is at
                        // least one group and the index is never negative.
                        g = sfb2binv.View.Groups[sfb2binv.View.Groups.Count - 1] as Group;
                        // One group is expanded per failing schedule, and no other group is opened
                        // by this method.
                        sfb2binv.ExpandGroup(g);
                    }
                    else
                    {
                        // Only the child tab is reset. The parent keeps the colour set at the
                        // start or by the other child of the pair.
                        TabB2B.Foreground = System.Windows.Media.Brushes.Black;
                        // Grouping was already cleared before the loop. Clearing again keeps the
                        // grid flat when every checked row passed.
                        sfb2binv.GroupColumnDescriptions.Clear();
                    }

                }
                #endregion

                #region B2BA Validation
                // B2BA uses the same top tab (3) as B2B and its second inner tab. The parent tab
                // is not reset here, so a B2B failure keeps it red.
                this.ProgressPanel.progressText = "Validating B2BA GSTIN...";
                // B2BA uses the same top tab as B2B, so only the inner index changes between these
                // two blocks.
                selectedTabIndex = 3;
                TabB2BOrB2BAMain.SelectedIndex = 1;
                // This second pause lets the switch to the B2BA sheet render before its first
                // lookup. The pause happens even if B2BAInvs is empty.
                await Task.Delay(200);
                // Resetting blnValid keeps a B2B failure from colouring the B2BA tab or grouping
                // its grid.
                blnValid = true;

                // The B2BA child tab starts black. An empty or null B2BAInvs list skips the rest,
                // so it stays black and its grid grouping is left as it was.
                TabB2BA.Foreground = System.Windows.Media.Brushes.Black;
                if (DataSource?.B2BAInvs?.Count > 0)
                {
                    if (sfb2bainv.GroupColumnDescriptions != null && sfb2bainv.GroupColumnDescriptions.Count > 0)
                    {
                        // As in B2B, any grouping on this grid, including grouping the user set by
                        // hand, is removed before the rows are rechecked.
                        sfb2bainv.GroupColumnDescriptions.Clear();

                    }
                    // Rows are visited in list order. A row flagged U is skipped entirely, so its
                    // ErrorMessage and flags keep the values they had before this pass.
                    foreach (var item in DataSource?.B2BAInvs.Where(x => x.ctlUploadFlag != "U"))
                    {
                        // The message is cleared even when the row has no IDs to check. A row with
                        // empty CTIN and EcomCTIN therefore ends the pass with an empty message.
                        item.ErrorMessage = "";
                        if (!string.IsNullOrEmpty(item.CTIN))
                        {
                            // Normalised as in B2B, so the same ID seen on a B2B row reaches the
                            // same search key and master row here.
                            TPSearch.SearchGSTIN = item.CTIN.Trim().ToUpper();
                            TaxPayerResp = await TPSearch.SearchTaxPayer();

                            if (TaxPayerResp.IsSuccess)
                            {
                                // Flag 1 marks the buyer ID as found. The status test below may
                                // still turn it into 2.
                                item.CtinValidationFlag = 1;
                                if (!string.IsNullOrEmpty(TaxPayerResp?.RespObj?.TradeName ?? ""))
                                {
                                    item.CTINTradeName = TaxPayerResp?.RespObj?.TradeName ?? "";
                                }
                                else
                                {
                                    item.CTINTradeName = TaxPayerResp?.RespObj?.BusinessLegalName ?? "";
                                }

                                // This is the same client-scoped lookup as in B2B. An ID saved
                                // from a B2B row earlier in the pass is found here and takes the
                                // update branch.
                                GSTINMasterList DBGstinMasterList = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == item.CTIN.ToUpper().Trim());
                                if (DBGstinMasterList == null)
                                {
                                    GSTINMasterList gSTINMasterList = new GSTINMasterList();
                                    gSTINMasterList.TPClientId = TaxPayerID;
                                    // Stored trimmed and upper-cased, the same form B2B stores. A
                                    // repeat ID therefore never creates a second master row for
                                    // this client.
                                    gSTINMasterList.GSTIN = item.CTIN.Trim().ToUpper();
                                    gSTINMasterList.IsVerified = "Y";
                                    gSTINMasterList.Category = "Customer";
                                    gSTINMasterList.LegalName = TaxPayerResp?.RespObj?.BusinessLegalName ?? "";
                                    if (!string.IsNullOrEmpty(TaxPayerResp?.RespObj?.TradeName ?? ""))
                                    {
                                        gSTINMasterList.TraderName = TaxPayerResp?.RespObj?.TradeName ?? "";
                                    }
                                    else
                                    {
                                        gSTINMasterList.TraderName = TaxPayerResp?.RespObj?.BusinessLegalName ?? "";
                                    }
                                    SearchTaxPayerDBContext.dbGSTINMasterList.Add(gSTINMasterList);
                                    // Saved immediately, so the next row in B2BA with the same ID
                                    // finds this row.
                                    SearchTaxPayerDBContext.SaveChanges();
                                }
                                else
                                {
                                    DBGstinMasterList.IsVerified = "Y";
                                    // The legal name is refreshed from this response and replaced
                                    // by "" if the response has none.
                                    DBGstinMasterList.LegalName = TaxPayerResp?.RespObj?.BusinessLegalName ?? "";
                                    if (!string.IsNullOrEmpty(TaxPayerResp?.RespObj?.TradeName ?? ""))
                                    {
                                        DBGstinMasterList.TraderName = TaxPayerResp?.RespObj?.TradeName ?? "";
                                    }
                                    else
                                    {
                                        DBGstinMasterList.TraderName = TaxPayerResp?.RespObj?.BusinessLegalName ?? "";
                                    }
                                    SearchTaxPayerDBContext.Entry(DBGstinMasterList).State = System.Data.Entity.EntityState.Modified;
                                    // A full-row update for an ID already in the master, written
                                    // before the status test.
                                    SearchTaxPayerDBContext.SaveChanges();

                                }
                                // The status rule is the same as in B2B. In this block, though,
                                // the report follows inline in each branch rather than through one
                                // flag check after them.
                                var GSTNStatus = TaxPayerResp?.RespObj?.GSTNStatus ?? "";
                                if (GSTNStatus.ToUpper().Contains("INACTIVE") || GSTNStatus.ToUpper().Contains("CANCEL"))
                                {
                                    // This overwrites the 1 set above. The trade name and master
                                    // row written from this response remain.
                                    item.CtinValidationFlag = 2;
                                    item.ctlUploadFlag = "V";
                                    ErrorDescription = string.Format("GSTIN Status is {0}", TaxPayerResp?.RespObj?.GSTNStatus ?? "");
                                    // CTIN is the first check on a B2BA row and ErrorMessage was
                                    // cleared above, so after this line it holds only this status
                                    // text.
                                    item.ErrorMessage = item.ErrorMessage + ErrorDescription;
                                    blnValid = false;
                                    // A status failure in B2BA is logged with the same fields as a
                                    // failed search: buyer CTIN, invoice number and place of
                                    // supply.
                                    AddErrorToValidationErrorList("B2BA", item.CTIN, item.InvoiceNum, item.POS, ErrorDescription, "", "", 0.0);
                                }
                                //If it was not verified in AppServer then it should shows server error
                            }
                            else
                            {
                                // Here the row message, blnValid and the error list are updated
                                // inside the failed-search branch itself, not by a shared check
                                // after it.
                                item.CtinValidationFlag = 2;
                                // A failed search changes only the flags and message.
                                // CTINTradeName and the master table are left as they were.
                                item.ctlUploadFlag = "V";
                                ErrorDescription = TaxPayerResp.TxnOutcome;
                                // As in the status branch, this is the row's first message, so
                                // ErrorMessage equals TxnOutcome after this line.
                                item.ErrorMessage = item.ErrorMessage + ErrorDescription;
                                blnValid = false;
                                // B2BA entries carry the same fields as B2B: buyer CTIN, invoice
                                // number and place of supply.
                                AddErrorToValidationErrorList("B2BA", item.CTIN, item.InvoiceNum, item.POS, ErrorDescription, "", "", 0.0);
                            }
                        }

                        // The e-commerce ID is checked whether or not the buyer ID failed, as in
                        // B2B.
                        if (!string.IsNullOrEmpty(item.EcomCTIN))
                        {
                            TPSearch.SearchGSTIN = item.EcomCTIN;
                            TaxPayerResp = await TPSearch.SearchTaxPayer();

                            if (TaxPayerResp.IsSuccess)
                            {
                                // The trade name is written before the found flag here. Both are
                                // set before the next await, so the grid never sees one without
                                // the other.
                                if (!string.IsNullOrEmpty(TaxPayerResp?.RespObj?.TradeName ?? ""))
                                {
                                    item.EcomCTINTradeName = TaxPayerResp?.RespObj?.TradeName ?? "";
                                }
                                else
                                {
                                    item.EcomCTINTradeName = TaxPayerResp?.RespObj?.BusinessLegalName ?? "";
                                }
                                item.EcomCTINValidationFlag = 1;
                                // The comparison trims and upper-cases both sides, so spacing or
                                // case in the row's EcomCTIN does not lead to a second master row.
                                GSTINMasterList DBGstinMasterList = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == item.EcomCTIN.ToUpper().Trim());
                                if (DBGstinMasterList == null)
                                {
                                    GSTINMasterList gSTINMasterList = new GSTINMasterList();
                                    gSTINMasterList.TPClientId = TaxPayerID;
                                    // Stored trimmed and upper-cased, the form the lookup compares
                                    // against.
                                    gSTINMasterList.GSTIN = item.EcomCTIN.Trim().ToUpper();
                                    gSTINMasterList.IsVerified = "Y";
                                    gSTINMasterList.Category = "Customer";
                                    gSTINMasterList.LegalName = TaxPayerResp?.RespObj?.BusinessLegalName ?? "";
                                    if (!string.IsNullOrEmpty(TaxPayerResp?.RespObj?.TradeName ?? ""))
                                    {
                                        gSTINMasterList.TraderName = TaxPayerResp?.RespObj?.TradeName ?? "";
                                    }
                                    else
                                    {
                                        gSTINMasterList.TraderName = TaxPayerResp?.RespObj?.BusinessLegalName ?? "";
                                    }
                                    SearchTaxPayerDBContext.dbGSTINMasterList.Add(gSTINMasterList);
                                    // Saved right away, so a later row with this e-commerce ID
                                    // takes the update branch.
                                    SearchTaxPayerDBContext.SaveChanges();
                                }
                                else
                                {
                                    DBGstinMasterList.IsVerified = "Y";
                                    DBGstinMasterList.LegalName = TaxPayerResp?.RespObj?.BusinessLegalName ?? "";
                                    if (!string.IsNullOrEmpty(TaxPayerResp?.RespObj?.TradeName ?? ""))
                                    {
                                        DBGstinMasterList.TraderName = TaxPayerResp?.RespObj?.TradeName ?? "";
                                    }
                                    else
                                    {
                                        DBGstinMasterList.TraderName = TaxPayerResp?.RespObj?.BusinessLegalName ?? "";
                                    }
                                    SearchTaxPayerDBContext.Entry(DBGstinMasterList).State = System.Data.Entity.EntityState.Modified;
                                    // A full-row update, written before the status test in this
                                    // branch.
                                    SearchTaxPayerDBContext.SaveChanges();
                                }
                                var GSTNStatus = TaxPayerResp?.RespObj?.GSTNStatus ?? "";
                                if (GSTNStatus.ToUpper().Contains("INACTIVE") || GSTNStatus.ToUpper().Contains("CANCEL"))
                                {
                                    // Only the e-commerce field's flag changes. CtinValidationFlag
                                    // keeps the buyer check's result.
                                    item.EcomCTINValidationFlag = 2;
                                    item.ctlUploadFlag = "V";
                                    ErrorDescription = string.Format("GSTIN Status is {0}", TaxPayerResp?.RespObj?.GSTNStatus ?? "");
                                    // If the buyer ID already failed, ErrorMessage holds its text,
                                    // and this status text is appended straight after it with no
                                    // separator.
                                    item.ErrorMessage = item.ErrorMessage + ErrorDescription;
                                    blnValid = false;
                                    // CTIN, not EcomCTIN, is passed, so a row with an empty CTIN
                                    // produces an entry with an empty tax ID.
                                    AddErrorToValidationErrorList("B2BA", item.CTIN, item.InvoiceNum, item.POS, ErrorDescription, "", "", 0.0);
                                }
                                //If it was not verified in AppServer then it should shows server error
                            }
                            else
                            {
                                // Here blnValid is cleared before the flags. The order does not
                                // matter, because nothing reads blnValid until the loop ends.
                                blnValid = false;
                                item.EcomCTINValidationFlag = 2;
                                item.ctlUploadFlag = "V";
                                // The prefix separates this failure from a buyer-ID failure in the
                                // same message. Example: outcome "E" becomes "EcomCTIN -E".
                                ErrorDescription = "EcomCTIN -" + TaxPayerResp.TxnOutcome;
                                item.ErrorMessage = item.ErrorMessage + ErrorDescription;
                                // Logged under the buyer CTIN and invoice, so a row's e-commerce
                                // failure sits with its buyer failure in the error list.
                                AddErrorToValidationErrorList("B2BA", item.CTIN, item.InvoiceNum, item.POS, ErrorDescription, "", "", 0.0);
                            }

                        }
                    }
                    
                    // Grouping and colouring run once after the loop. If B2B already failed, the
                    // parent is red and only the B2BA child changes colour here.
                    if (!blnValid)
                    {
                        TabB2BA.Foreground = System.Windows.Media.Brushes.Red;
                        TabB2BOrB2BA.Foreground = System.Windows.Media.Brushes.Red;
                        // The drop area is shown only for a failing schedule. A clean run leaves
                        // whatever ShowGroupDropArea value the grid already had.
                        sfb2bainv.ShowGroupDropArea = true;
                        sfb2bainv.AutoExpandGroups = false;
                        sfb2bainv.GroupColumnDescriptions.Clear();
                        sfb2bainv.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                        Group g = null;
                        // Count - 1 picks the last group in the view. With two groups that is
                        // index 1.
                        g = sfb2bainv.View.Groups[sfb2bainv.View.Groups.Count - 1] as Group;
                        sfb2bainv.ExpandGroup(g);
                    }
                    else
                    {
                        // Only the B2BA child is reset. TabB2BOrB2BA stays red if B2B failed.
                        TabB2BA.Foreground = System.Windows.Media.Brushes.Black;
                        sfb2bainv.GroupColumnDescriptions.Clear();
                    }
                }
                #endregion
              

                #region B2CL Validation
                // Only the e-commerce ID is checked on B2CL rows. The B2CL/B2CLA parent tab is
                // reset here, before either child.
                TabB2CLOrB2CLA.Foreground = System.Windows.Media.Brushes.Black;
                this.ProgressPanel.progressText = "Validating B2CL GSTIN...";
                // B2CL is the first inner tab of top tab 4; B2CLA is the second.
                selectedTabIndex = 4;
                // Index 0 shows the B2CL sheet while its rows are checked. The B2CLA block moves
                // to index 1.
                TabB2CLOrB2CLAMain.SelectedIndex = 0;
                // Each block pauses whether or not its list has rows. The eight blocks before the
                // e-commerce section add about 1.6 s to every pass, and with the ten e-commerce
                // blocks the eighteen pauses add about 3.6 s.
                await Task.Delay(200);
                // A fresh flag for B2CL, so failures from B2B or B2BA do not colour this schedule.
                blnValid = true;

                // A red B2CL tab from an earlier pass is cleared here. It turns red again only on
                // a new failure.
                TabB2CL.Foreground = System.Windows.Media.Brushes.Black;
                // A null or empty B2CLInvs skips the whole block, and the grid's grouping is left
                // as it was.
                if (DataSource?.B2CLInvs?.Count > 0)
                {
                    if (sfb2clinv.GroupColumnDescriptions != null && sfb2clinv.GroupColumnDescriptions.Count > 0)
                    {
                        // Any earlier grouping, including grouping set by hand, is removed before
                        // the B2CL rows are rechecked.
                        sfb2clinv.GroupColumnDescriptions.Clear();

                    }
                    // B2CL rows have no buyer ID check. A row without EcomCTIN only has its
                    // message cleared and is otherwise left as it was.
                    foreach (var item in DataSource?.B2CLInvs.Where(x => x.ctlUploadFlag != "U"))
                    {
                        // With only one check on the row, ErrorMessage ends holding either nothing
                        // or one failure text.
                        item.ErrorMessage = "";

                        // Null or empty skips the search. The row's EcomCTIN flag and trade name
                        // keep the values they had before this pass.
                        if (!string.IsNullOrEmpty(item.EcomCTIN))
                        {
                            // Normalised before searching, so the same operator ID seen on a B2B
                            // row uses the same search key.
                            TPSearch.SearchGSTIN = item.EcomCTIN.Trim().ToUpper();
                            TaxPayerResp = await TPSearch.SearchTaxPayer();

                            if (TaxPayerResp.IsSuccess)
                            {
                                // Flag 1 records a found e-commerce ID. A status failure on the
                                // same response replaces it with 2 below.
                                item.EcomCTINValidationFlag = 1;
                                if (!string.IsNullOrEmpty(TaxPayerResp?.RespObj?.TradeName ?? ""))
                                {
                                    item.EcomCTINTradeName = TaxPayerResp?.RespObj?.TradeName ?? "";
                                }
                                else
                                {
                                    item.EcomCTINTradeName = TaxPayerResp?.RespObj?.BusinessLegalName ?? "";
                                }
                                // Looked up by client like every other ID. An operator that also
                                // appeared as an e-commerce ID in B2B already has a saved master
                                // row, so this takes the update branch.
                                GSTINMasterList DBGstinMasterList = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == item.EcomCTIN.ToUpper().Trim());
                                if (DBGstinMasterList == null)
                                {
                                    GSTINMasterList gSTINMasterList = new GSTINMasterList();
                                    gSTINMasterList.TPClientId = TaxPayerID;
                                    // Stored trimmed and upper-cased, like the IDs from B2B.
                                    gSTINMasterList.GSTIN = item.EcomCTIN.Trim().ToUpper();
                                    gSTINMasterList.IsVerified = "Y";
                                    gSTINMasterList.Category = "Customer";
                                    gSTINMasterList.LegalName = TaxPayerResp?.RespObj?.BusinessLegalName ?? "";
                                    if (!string.IsNullOrEmpty(TaxPayerResp?.RespObj?.TradeName ?? ""))
                                    {
                                        gSTINMasterList.TraderName = TaxPayerResp?.RespObj?.TradeName ?? "";
                                    }
                                    else
                                    {
                                        gSTINMasterList.TraderName = TaxPayerResp?.RespObj?.BusinessLegalName ?? "";
                                    }
                                    SearchTaxPayerDBContext.dbGSTINMasterList.Add(gSTINMasterList);
                                    // Saved per ID, so a repeat later in the pass finds this row.
                                    SearchTaxPayerDBContext.SaveChanges();
                                }
                                else
                                {
                                    DBGstinMasterList.IsVerified = "Y";
                                    // The refreshed LegalName comes from this response and is ""
                                    // when the response has none.
                                    DBGstinMasterList.LegalName = TaxPayerResp?.RespObj?.BusinessLegalName ?? "";
                                    if (!string.IsNullOrEmpty(TaxPayerResp?.RespObj?.TradeName ?? ""))
                                    {
                                        DBGstinMasterList.TraderName = TaxPayerResp?.RespObj?.TradeName ?? "";
                                    }
                                    else
                                    {
                                        DBGstinMasterList.TraderName = TaxPayerResp?.RespObj?.BusinessLegalName ?? "";
                                    }
                                    SearchTaxPayerDBContext.Entry(DBGstinMasterList).State = System.Data.Entity.EntityState.Modified;
                                    // A full-row update written before the status test, so a
                                    // failing status still leaves the master marked Y.
                                    SearchTaxPayerDBContext.SaveChanges();

                                }
                                // A null status becomes "" and never matches, so such an ID stays
                                // at flag 1.
                                var GSTNStatus = TaxPayerResp?.RespObj?.GSTNStatus ?? "";
                                if (GSTNStatus.ToUpper().Contains("INACTIVE") || GSTNStatus.ToUpper().Contains("CANCEL"))
                                {
                                    // The flag moves from 1 to 2. The trade name and master row
                                    // written from this response remain.
                                    item.EcomCTINValidationFlag = 2;
                                    item.ctlUploadFlag = "V";
                                    ErrorDescription = string.Format("GSTIN Status is {0}", TaxPayerResp?.RespObj?.GSTNStatus ?? "");
                                    // This is the only check on a B2CL row, so ErrorMessage now
                                    // holds just this status text.
                                    item.ErrorMessage = item.ErrorMessage + ErrorDescription;
                                    blnValid = false;
                                    // A B2CL status failure passes an empty tax ID as well, so the
                                    // entry is identified by invoice number and place of supply.
                                    AddErrorToValidationErrorList("B2CL", "", item.InvoiceNum,item.POS, ErrorDescription, "", "", 0.0);
                                }
                                //If it was not verified in AppServer then it should shows server error
                            }
                            else
                            {
                                // As in B2BA, reporting happens inside this failed-search branch.
                                item.EcomCTINValidationFlag = 2;
                                // A failed search leaves EcomCTINTradeName and the master table
                                // unchanged.
                                item.ctlUploadFlag = "V";
                                // No "EcomCTIN -" prefix is added in B2CL, because the e-commerce
                                // ID is the only field checked on these rows.
                                ErrorDescription = TaxPayerResp.TxnOutcome;
                                item.ErrorMessage = item.ErrorMessage + ErrorDescription;
                                blnValid = false;
                                // No tax ID is passed for B2CL; the entry is identified by invoice
                                // number and place of supply.
                                AddErrorToValidationErrorList("B2CL", "", item.InvoiceNum,item.POS, ErrorDescription, "", "", 0.0);
                            }
                        }
                    }
                    // Tabs and grouping are decided once, after every B2CL row has been checked.
                    if (!blnValid)
                    {
                        TabB2CL.Foreground = System.Windows.Media.Brushes.Red;
                        // The B2CL/B2CLA parent turns red with the child. B2CLA below does not
                        // reset it.
                        TabB2CLOrB2CLA.Foreground = System.Windows.Media.Brushes.Red;
                        sfb2clinv.ShowGroupDropArea = true;
                        sfb2clinv.AutoExpandGroups = false;
                        sfb2clinv.GroupColumnDescriptions.Clear();
                        // Grouping by ctlUploadFlag gathers the V rows of B2CL into one group.
                        sfb2clinv.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                        Group g = null;
                        // The last group in the view is picked. A failure occurred, so at least
                        // one group exists.
                        g = sfb2clinv.View.Groups[sfb2clinv.View.Groups.Count - 1] as Group;
                        sfb2clinv.ExpandGroup(g);
                    }
                    else
                    {
                        // Only the child tab is reset. The parent keeps its colour for B2CLA to
                        // build on.
                        TabB2CL.Foreground = System.Windows.Media.Brushes.Black;
                        sfb2clinv.GroupColumnDescriptions.Clear();
                    }

                }
                #endregion

                #region B2CLA Validation
                // The same top tab 4 as B2CL, so only the progress text and inner index change.
                this.ProgressPanel.progressText = "Validating B2CLA GSTIN...";
                selectedTabIndex = 4;
                // Index 1 shows the B2CLA sheet while its rows are checked.
                TabB2CLOrB2CLAMain.SelectedIndex = 1;
                // Pauses so the switch to B2CLA renders, even if B2CLAInvs is empty.
                await Task.Delay(200);
                // Reset so a B2CL failure does not colour B2CLA.
                blnValid = true;

                // A red B2CLA tab from an earlier pass is cleared before its rows are rechecked.
                TabB2CLA.Foreground = System.Windows.Media.Brushes.Black;
                // A null or empty B2CLAInvs skips this block, and its grid grouping is left as it
                // was.
                if (DataSource?.B2CLAInvs?.Count > 0)
                {
                    if (sfb2clainv.GroupColumnDescriptions != null && sfb2clainv.GroupColumnDescriptions.Count > 0)
                    {
                        // Earlier grouping on the B2CLA grid is removed before the rows are
                        // checked.
                        sfb2clainv.GroupColumnDescriptions.Clear();

                    }

                    // B2CLA follows the B2CL rule: only EcomCTIN is checked, and U rows are
                    // skipped.
                    foreach (var item in DataSource?.B2CLAInvs.Where(x => x.ctlUploadFlag != "U"))
                    {
                        // Cleared per row, so the message reflects this pass only, even for rows
                        // with no EcomCTIN.
                        item.ErrorMessage = "";
                        if (!string.IsNullOrEmpty(item.EcomCTIN))
                        {
                            // Normalised before the search, like every other e-commerce ID in the
                            // pass.
                            TPSearch.SearchGSTIN = item.EcomCTIN.Trim().ToUpper();
                            TaxPayerResp = await TPSearch.SearchTaxPayer();

                            if (TaxPayerResp.IsSuccess)
                            {
                                // A found ID gets flag 1 unless the status test below replaces it.
                                item.EcomCTINValidationFlag = 1;
                                if (!string.IsNullOrEmpty(TaxPayerResp?.RespObj?.TradeName ?? ""))
                                {
                                    item.EcomCTINTradeName = TaxPayerResp?.RespObj?.TradeName ?? "";
                                }
                                else
                                {
                                    item.EcomCTINTradeName = TaxPayerResp?.RespObj?.BusinessLegalName ?? "";
                                }

                                // An ID already saved earlier in the pass, from any schedule or
                                // field, is found here and updated rather than inserted again.
                                GSTINMasterList DBGstinMasterList = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == item.EcomCTIN.ToUpper().Trim());
                                if (DBGstinMasterList == null)
                                {
                                    GSTINMasterList gSTINMasterList = new GSTINMasterList();
                                    gSTINMasterList.TPClientId = TaxPayerID;
                                    // Stored trimmed and upper-cased, the same form the lookup
                                    // compares.
                                    gSTINMasterList.GSTIN = item.EcomCTIN.Trim().ToUpper();
                                    gSTINMasterList.IsVerified = "Y";
                                    gSTINMasterList.Category = "Customer";
                                    gSTINMasterList.LegalName = TaxPayerResp?.RespObj?.BusinessLegalName ?? "";
                                    if (!string.IsNullOrEmpty(TaxPayerResp?.RespObj?.TradeName ?? ""))
                                    {
                                        gSTINMasterList.TraderName = TaxPayerResp?.RespObj?.TradeName ?? "";
                                    }
                                    else
                                    {
                                        gSTINMasterList.TraderName = TaxPayerResp?.RespObj?.BusinessLegalName ?? "";
                                    }
                                    SearchTaxPayerDBContext.dbGSTINMasterList.Add(gSTINMasterList);
                                    // Saved per ID, so a repeat on a later B2CLA row updates this
                                    // row.
                                    SearchTaxPayerDBContext.SaveChanges();
                                }
                                else
                                {
                                    DBGstinMasterList.IsVerified = "Y";
                                    DBGstinMasterList.LegalName = TaxPayerResp?.RespObj?.BusinessLegalName ?? "";
                                    if (!string.IsNullOrEmpty(TaxPayerResp?.RespObj?.TradeName ?? ""))
                                    {
                                        DBGstinMasterList.TraderName = TaxPayerResp?.RespObj?.TradeName ?? "";
                                    }
                                    else
                                    {
                                        DBGstinMasterList.TraderName = TaxPayerResp?.RespObj?.BusinessLegalName ?? "";
                                    }
                                    SearchTaxPayerDBContext.Entry(DBGstinMasterList).State = System.Data.Entity.EntityState.Modified;
                                    // A full-row update of the existing master row, done before
                                    // the status test.
                                    SearchTaxPayerDBContext.SaveChanges();

                                }
                                // A null or missing status becomes "" and passes the test.
                                var GSTNStatus = TaxPayerResp?.RespObj?.GSTNStatus ?? "";
                                if (GSTNStatus.ToUpper().Contains("INACTIVE") || GSTNStatus.ToUpper().Contains("CANCEL"))
                                {
                                    // The flag moves to 2 after the name and master row were
                                    // already written from this response.
                                    item.EcomCTINValidationFlag = 2;
                                    item.ctlUploadFlag = "V";
                                    ErrorDescription = string.Format("GSTIN Status is {0}", TaxPayerResp?.RespObj?.GSTNStatus ?? "");
                                    // The only check on the row, so ErrorMessage holds just this
                                    // text.
                                    item.ErrorMessage = item.ErrorMessage + ErrorDescription;
                                    blnValid = false;
                                    // Like B2CL, no tax ID is passed. Two B2CLA rows with the same
                                    // invoice number and place of supply give entries that differ
                                    // only in their message.
                                    AddErrorToValidationErrorList("B2CLA", "", item.InvoiceNum, item.POS, ErrorDescription, "", "", 0.0);
                                }
                                //If it was not verified in AppServer then it should shows server error
                            }
                            else
                            {
                                // A failed search leaves the trade name and master untouched.
                                item.EcomCTINValidationFlag = 2;
                                item.ctlUploadFlag = "V";
                                // As in B2CL, the outcome text is used without a field prefix.
                                ErrorDescription = TaxPayerResp.TxnOutcome;
                                item.ErrorMessage = item.ErrorMessage + ErrorDescription;
                                blnValid = false;
                                // Same fields as B2CL: no tax ID, only invoice number and place of
                                // supply.
                                AddErrorToValidationErrorList("B2CLA", "", item.InvoiceNum, item.POS, ErrorDescription, "", "", 0.0);
                                
                            }

                        }
                    }
                    // Decided once for the whole B2CLA list after the loop.
                    if (!blnValid)
                    {
                        TabB2CLA.Foreground = System.Windows.Media.Brushes.Red;
                        // The parent turns red if either B2CL or B2CLA failed. No later block
                        // resets it during this pass.
                        TabB2CLOrB2CLA.Foreground = System.Windows.Media.Brushes.Red;
                        sfb2clainv.ShowGroupDropArea = true;
                        sfb2clainv.AutoExpandGroups = false;
                        sfb2clainv.GroupColumnDescriptions.Clear();
                        // V rows of B2CLA are grouped apart from unflagged rows.
                        sfb2clainv.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                        Group g = null;
                        // The last group in the view is expanded and the rest stay collapsed.
                        g = sfb2clainv.View.Groups[sfb2clainv.View.Groups.Count - 1] as Group;
                        sfb2clainv.ExpandGroup(g);
                    }
                    else
                    {
                        // Only the B2CLA child is reset. The parent keeps the colour B2CL gave it.
                        TabB2CLA.Foreground = System.Windows.Media.Brushes.Black;
                        sfb2clainv.GroupColumnDescriptions.Clear();
                    }


                }
                #endregion

                #region B2CS Validation
                // The B2CS pair's parent is reset once here. B2CSA below does not reset it, so
                // either child can leave it red.
                TabB2CSOrB2CSA.Foreground = System.Windows.Media.Brushes.Black;
                // Progress text for B2CS, shown during its tab switch, pause and lookups.
                this.ProgressPanel.progressText = "Validating B2CS GSTIN...";
                // B2CS and B2CSA share top tab 6; the pair's parent tab is reset just above.
                selectedTabIndex = 6;
                // Index 0 shows the B2CS sheet within top tab 6.
                TabB2CSOrB2CSAMain.SelectedIndex = 0;
                // This pause happens even if B2CS has no rows.
                await Task.Delay(200);
                // Reset so failures from earlier schedules do not colour B2CS.
                blnValid = true;

                // A red B2CS tab from an earlier pass is cleared here.
                TabB2CS.Foreground = System.Windows.Media.Brushes.Black;
                // A null or empty B2CS list skips this block and leaves its grouping unchanged.
                if (DataSource?.B2CS?.Count > 0)
                {
                    if (sfb2csinv.GroupColumnDescriptions != null && sfb2csinv.GroupColumnDescriptions.Count > 0)
                    {
                        // Earlier grouping on the B2CS grid, whether set by code or by hand, is
                        // removed before rechecking.
                        sfb2csinv.GroupColumnDescriptions.Clear();

                    }
                    // B2CS rows carry only the e-commerce ID check, like B2CL.
                    foreach (var item in DataSource?.B2CS.Where(x => x.ctlUploadFlag != "U"))
                    {
                        // Cleared for every checked row, including rows with no EcomCTIN.
                        item.ErrorMessage = "";
                        if (!string.IsNullOrEmpty(item.EcomCTIN))
                        {
                            // Normalised before the search, so the key matches the same ID from
                            // other schedules.
                            TPSearch.SearchGSTIN = item.EcomCTIN.Trim().ToUpper();
                            TaxPayerResp = await TPSearch.SearchTaxPayer();

                            if (TaxPayerResp.IsSuccess)
                            {
                                // Flag 1 records a found ID. The status test may still change it.
                                item.EcomCTINValidationFlag = 1;
                                if (!string.IsNullOrEmpty(TaxPayerResp?.RespObj?.TradeName ?? ""))
                                {
                                    item.EcomCTINTradeName = TaxPayerResp?.RespObj?.TradeName ?? "";
                                }
                                else
                                {
                                    item.EcomCTINTradeName = TaxPayerResp?.RespObj?.BusinessLegalName ?? "";
                                }
                                // The lookup normalises both sides, so the row's spacing or case
                                // does not matter for finding an existing master row.
                                GSTINMasterList DBGstinMasterList = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == item.EcomCTIN.ToUpper().Trim());
                                if (DBGstinMasterList == null)
                                {
                                    GSTINMasterList gSTINMasterList = new GSTINMasterList();
                                    gSTINMasterList.TPClientId = TaxPayerID;
                                    gSTINMasterList.GSTIN = item.EcomCTIN;
                                    gSTINMasterList.IsVerified = "Y";
                                    gSTINMasterList.Category = "Customer";
                                    gSTINMasterList.LegalName = TaxPayerResp?.RespObj?.BusinessLegalName ?? "";
                                    if (!string.IsNullOrEmpty(TaxPayerResp?.RespObj?.TradeName ?? ""))
                                    {
                                        gSTINMasterList.TraderName = TaxPayerResp?.RespObj?.TradeName ?? "";
                                    }
                                    else
                                    {
                                        gSTINMasterList.TraderName = TaxPayerResp?.RespObj?.BusinessLegalName ?? "";
                                    }
                                    SearchTaxPayerDBContext.dbGSTINMasterList.Add(gSTINMasterList);
                                    // Saved immediately, so a repeat of this ID later in the pass
                                    // takes the update branch.
                                    SearchTaxPayerDBContext.SaveChanges();
                                }
                                else
                                {
                                    DBGstinMasterList.IsVerified = "Y";
                                    // LegalName is refreshed from this response, or blanked when
                                    // the response has none.
                                    DBGstinMasterList.LegalName = TaxPayerResp?.RespObj?.BusinessLegalName ?? "";
                                    if (!string.IsNullOrEmpty(TaxPayerResp?.RespObj?.TradeName ?? ""))
                                    {
                                        DBGstinMasterList.TraderName = TaxPayerResp?.RespObj?.TradeName ?? "";
                                    }
                                    else
                                    {
                                        DBGstinMasterList.TraderName = TaxPayerResp?.RespObj?.BusinessLegalName ?? "";
                                    }
                                    SearchTaxPayerDBContext.Entry(DBGstinMasterList).State = System.Data.Entity.EntityState.Modified;
                                    // A full-row update written before the status test.
                                    SearchTaxPayerDBContext.SaveChanges();
                                }
                                // A null status becomes "" and is never treated as inactive or
                                // cancelled.
                                var GSTNStatus = TaxPayerResp?.RespObj?.GSTNStatus ?? "";
                                if (GSTNStatus.ToUpper().Contains("INACTIVE") || GSTNStatus.ToUpper().Contains("CANCEL"))
                                {
                                    // Flag 2 replaces the 1 set above. The name and master row
                                    // written from this response stay.
                                    item.EcomCTINValidationFlag = 2;
                                    item.ctlUploadFlag = "V";
                                    ErrorDescription = string.Format("GSTIN Status is {0}", TaxPayerResp?.RespObj?.GSTNStatus ?? "");
                                    // The only check on a B2CS row, so ErrorMessage holds just
                                    // this status text.
                                    item.ErrorMessage = item.ErrorMessage + ErrorDescription;
                                    blnValid = false;
                                    // A status failure in B2CS passes neither a tax ID nor an
                                    // invoice number. Only place of supply and the message
                                    // identify the entry.
                                    AddErrorToValidationErrorList("B2CS", "", "", item.POS, ErrorDescription, "", "", 0.0);
                                }
                                //If it was not verified in AppServer then it should shows server error
                            }
                            else
                            {
                                // A failed search leaves EcomCTINTradeName and the master
                                // unchanged.
                                item.EcomCTINValidationFlag = 2;
                                item.ctlUploadFlag = "V";
                                // The outcome text is used as is, with no field prefix.
                                ErrorDescription = TaxPayerResp.TxnOutcome;
                                item.ErrorMessage = item.ErrorMessage + ErrorDescription;
                                blnValid = false;
                                // B2CS entries carry neither a tax ID nor an invoice number. Only
                                // the schedule name, place of supply and message identify them.
                                AddErrorToValidationErrorList("B2CS", "", "", item.POS, ErrorDescription, "", "", 0.0);
                            }
                        }
                    }
                    // Tab colour and grouping for B2CS are decided after all its rows are checked.
                    if (!blnValid)
                    {
                        TabB2CS.Foreground = System.Windows.Media.Brushes.Red;
                        // The B2CS/B2CSA parent turns red with the child and stays red through
                        // B2CSA.
                        TabB2CSOrB2CSA.Foreground = System.Windows.Media.Brushes.Red;
                        sfb2csinv.ShowGroupDropArea = true;
                        sfb2csinv.AutoExpandGroups = false;
                        sfb2csinv.GroupColumnDescriptions.Clear();
                        // The V rows of B2CS are grouped apart from the others.
                        sfb2csinv.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                        Group g = null;
                        // The last group in the view is the one opened.
                        g = sfb2csinv.View.Groups[sfb2csinv.View.Groups.Count - 1] as Group;
                        sfb2csinv.ExpandGroup(g);
                    }
                    else
                    {
                        // Only the child is reset. The parent keeps its colour for B2CSA.
                        TabB2CS.Foreground = System.Windows.Media.Brushes.Black;
                        sfb2csinv.GroupColumnDescriptions.Clear();
                    }


                }
                #endregion

                #region B2CSA Validation
                this.ProgressPanel.progressText = "Validating B2CSA GSTIN...";
                // The same top tab 6 as B2CS. Only the inner index moves, to 1.
                selectedTabIndex = 6;
                // Index 1 shows the B2CSA sheet while its rows are checked.
                TabB2CSOrB2CSAMain.SelectedIndex = 1;
                // This pause happens even if B2CSA is empty.
                await Task.Delay(200);
                // Reset so a B2CS failure does not colour B2CSA.
                blnValid = true;

                // A red B2CSA tab from an earlier pass is cleared here.
                TabB2CSA.Foreground = System.Windows.Media.Brushes.Black;
                // A null or empty B2CSA list skips this block and leaves its grouping as it was.
                if (DataSource?.B2CSA?.Count > 0)
                {
                    if (sfb2csainv.GroupColumnDescriptions != null && sfb2csainv.GroupColumnDescriptions.Count > 0)
                    {
                        // Existing grouping on the B2CSA grid is removed before the rows are
                        // rechecked.
                        sfb2csainv.GroupColumnDescriptions.Clear();

                    }

                    // B2CSA rows get the same single EcomCTIN check as B2CS.
                    foreach (var item in DataSource?.B2CSA.Where(x => x.ctlUploadFlag != "U"))
                    {
                        // Cleared for every checked row, so a row with no EcomCTIN ends with an
                        // empty message.
                        item.ErrorMessage = "";
                        if (!string.IsNullOrEmpty(item.EcomCTIN))
                        {
                            // Normalised before the search, as for B2CS.
                            TPSearch.SearchGSTIN = item.EcomCTIN.Trim().ToUpper();
                            TaxPayerResp = await TPSearch.SearchTaxPayer();

                            if (TaxPayerResp.IsSuccess)
                            {
                                // A found ID gets flag 1, which the status test may turn into 2.
                                item.EcomCTINValidationFlag = 1;
                                if (!string.IsNullOrEmpty(TaxPayerResp?.RespObj?.TradeName ?? ""))
                                {
                                    item.EcomCTINTradeName = TaxPayerResp?.RespObj?.TradeName ?? "";
                                }
                                else
                                {
                                    item.EcomCTINTradeName = TaxPayerResp?.RespObj?.BusinessLegalName ?? "";
                                }
                                // Client-scoped lookup. An ID saved from any earlier schedule in
                                // this pass is found and updated here.
                                GSTINMasterList DBGstinMasterList = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == item.EcomCTIN.ToUpper().Trim());
                                if (DBGstinMasterList == null)
                                {
                                    GSTINMasterList gSTINMasterList = new GSTINMasterList();
                                    gSTINMasterList.TPClientId = TaxPayerID;
                                    // Stored trimmed and upper-cased.
                                    gSTINMasterList.GSTIN = item.EcomCTIN.Trim().ToUpper();
                                    gSTINMasterList.IsVerified = "Y";
                                    gSTINMasterList.Category = "Customer";
                                    gSTINMasterList.LegalName = TaxPayerResp?.RespObj?.BusinessLegalName ?? "";
                                    if (!string.IsNullOrEmpty(TaxPayerResp?.RespObj?.TradeName ?? ""))
                                    {
                                        gSTINMasterList.TraderName = TaxPayerResp?.RespObj?.TradeName ?? "";
                                    }
                                    else
                                    {
                                        gSTINMasterList.TraderName = TaxPayerResp?.RespObj?.BusinessLegalName ?? "";
                                    }
                                    SearchTaxPayerDBContext.dbGSTINMasterList.Add(gSTINMasterList);
                                    // Saved per ID, so later rows see it.
                                    SearchTaxPayerDBContext.SaveChanges();
                                }
                                else
                                {
                                    DBGstinMasterList.IsVerified = "Y";
                                    DBGstinMasterList.LegalName = TaxPayerResp?.RespObj?.BusinessLegalName ?? "";
                                    if (!string.IsNullOrEmpty(TaxPayerResp?.RespObj?.TradeName ?? ""))
                                    {
                                        DBGstinMasterList.TraderName = TaxPayerResp?.RespObj?.TradeName ?? "";
                                    }
                                    else
                                    {
                                        DBGstinMasterList.TraderName = TaxPayerResp?.RespObj?.BusinessLegalName ?? "";
                                    }
                                    SearchTaxPayerDBContext.Entry(DBGstinMasterList).State = System.Data.Entity.EntityState.Modified;
                                    // A full-row update of the existing master row.
                                    SearchTaxPayerDBContext.SaveChanges();
                                }
                                // A null status becomes "" and passes.
                                var GSTNStatus = TaxPayerResp?.RespObj?.GSTNStatus ?? "";
                                if (GSTNStatus.ToUpper().Contains("INACTIVE") || GSTNStatus.ToUpper().Contains("CANCEL"))
                                {
                                    // Flag 2 overwrites the 1 set above after the name and master
                                    // row were already written.
                                    item.EcomCTINValidationFlag = 2;
                                    item.ctlUploadFlag = "V";
                                    ErrorDescription = string.Format("GSTIN Status is {0}", TaxPayerResp?.RespObj?.GSTNStatus ?? "");
                                    // The only check on the row, so ErrorMessage holds only this
                                    // text.
                                    item.ErrorMessage = item.ErrorMessage + ErrorDescription;
                                    blnValid = false;
                                    // Like B2CS, the entry carries no tax ID or invoice number,
                                    // only place of supply and the message.
                                    AddErrorToValidationErrorList("B2CSA", "", "", item.POS, ErrorDescription, "", "", 0.0);
                                }
                                //If it was not verified in AppServer then it should shows server error
                            }
                            else
                            {
                                // A failed search leaves the trade name and master untouched.
                                item.EcomCTINValidationFlag = 2;
                                item.ctlUploadFlag = "V";
                                ErrorDescription = TaxPayerResp.TxnOutcome;
                                item.ErrorMessage = item.ErrorMessage + ErrorDescription;
                                blnValid = false;
                                // Identified by place of supply only, as for B2CS.
                                AddErrorToValidationErrorList("B2CSA", "", "", item.POS, ErrorDescription, "", "", 0.0);

                            }
                        }
                    }
                    // Decided once after the B2CSA loop.
                    if (!blnValid)
                    {
                        TabB2CSA.Foreground = System.Windows.Media.Brushes.Red;
                        // The parent turns red if either B2CS or B2CSA failed in this pass.
                        TabB2CSOrB2CSA.Foreground = System.Windows.Media.Brushes.Red;
                        sfb2csainv.ShowGroupDropArea = true;
                        sfb2csainv.AutoExpandGroups = false;
                        sfb2csainv.GroupColumnDescriptions.Clear();
                        // V rows of B2CSA are grouped apart from the others.
                        sfb2csainv.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                        Group g = null;
                        // The last group in the view is expanded.
                        g = sfb2csainv.View.Groups[sfb2csainv.View.Groups.Count - 1] as Group;
                        sfb2csainv.ExpandGroup(g);
                    }
                    else
                    {
                        // Only the child tab is reset. The parent keeps the colour B2CS gave it.
                        TabB2CSA.Foreground = System.Windows.Media.Brushes.Black;
                        sfb2csainv.GroupColumnDescriptions.Clear();
                    }

                }
                #endregion

                #region CDNR Validation
                // CDNR checks each note's counterparty CGSTIN, on top tab 8. The CDNR/CDNRA parent
                // tab is reset first.
                TabCDNROrCDNRA.Foreground = System.Windows.Media.Brushes.Black;
                // Progress text for CDNR, shown through its tab switch, pause and lookups.
                this.ProgressPanel.progressText = "Validating CDNR GSTIN...";
                selectedTabIndex = 8;
                // Index 0 of the pair shows the CDNR sheet, whose grid sfcdninv this block
                // regroups.
                TabCDNROrCDNRAMain.SelectedIndex = 0;
                // This pause happens whether or not there are notes to check.
                await Task.Delay(200);
                // Reset so invoice-schedule failures do not colour CDNR.
                blnValid = true;

                // A red CDNR tab from an earlier pass is cleared here.
                TabCDNR.Foreground = System.Windows.Media.Brushes.Black;
                // CreditDebitsRegDealer feeds this block. A null or empty list skips it and leaves
                // its grouping unchanged.
                if (DataSource?.CreditDebitsRegDealer?.Count > 0)
                {
                    if (sfcdninv.GroupColumnDescriptions != null && sfcdninv.GroupColumnDescriptions.Count > 0)
                    {
                        // Any earlier grouping on the notes grid is removed before rechecking.
                        sfcdninv.GroupColumnDescriptions.Clear();

                    }
                    // Note rows have one checked ID, CGSTIN. U rows are skipped as in every
                    // schedule.
                    foreach (var item in DataSource?.CreditDebitsRegDealer.Where(x => x.ctlUploadFlag != "U"))
                    {
                        // Cleared for every checked note, including notes with no CGSTIN.
                        item.ErrorMessage = "";

                        // Null or empty skips the search and keeps the note's CGSTIN flag and name
                        // as they were.
                        if (!string.IsNullOrEmpty(item.CGSTIN))
                        {
                            // Normalised like the invoice IDs, so a counterparty already seen as a
                            // buyer uses the same search key.
                            TPSearch.SearchGSTIN = item.CGSTIN.Trim().ToUpper();
                            TaxPayerResp = await TPSearch.SearchTaxPayer();

                            if (TaxPayerResp.IsSuccess)
                            {
                                // CGSTIN has its own flag and trade name. Results here do not
                                // touch the flag fields used by the invoice schedules.
                                item.CGSTINValidationFlag = 1;
                                if (!string.IsNullOrEmpty(TaxPayerResp?.RespObj?.TradeName ?? ""))
                                {
                                    item.CGSTINTradeName = TaxPayerResp?.RespObj?.TradeName ?? "";
                                }
                                else
                                {
                                    item.CGSTINTradeName = TaxPayerResp?.RespObj?.BusinessLegalName ?? "";
                                }
                                // A counterparty already saved from an invoice schedule earlier in
                                // this pass is found here and updated.
                                GSTINMasterList DBGstinMasterList = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == item.CGSTIN.ToUpper().Trim());
                                if (DBGstinMasterList == null)
                                {
                                    GSTINMasterList gSTINMasterList = new GSTINMasterList();
                                    gSTINMasterList.TPClientId = TaxPayerID;
                                    // Stored trimmed and upper-cased, like the IDs from the
                                    // invoice schedules.
                                    gSTINMasterList.GSTIN = item.CGSTIN.Trim().ToUpper();
                                    gSTINMasterList.IsVerified = "Y";
                                    gSTINMasterList.Category = "Customer";
                                    gSTINMasterList.LegalName = TaxPayerResp?.RespObj?.BusinessLegalName ?? "";
                                    if (!string.IsNullOrEmpty(TaxPayerResp?.RespObj?.TradeName ?? ""))
                                    {
                                        gSTINMasterList.TraderName = TaxPayerResp?.RespObj?.TradeName ?? "";
                                    }
                                    else
                                    {
                                        gSTINMasterList.TraderName = TaxPayerResp?.RespObj?.BusinessLegalName ?? "";
                                    }
                                    SearchTaxPayerDBContext.dbGSTINMasterList.Add(gSTINMasterList);
                                    // Saved per ID, so repeats in later notes take the update
                                    // branch.
                                    SearchTaxPayerDBContext.SaveChanges();
                                }
                                else
                                {
                                    DBGstinMasterList.IsVerified = "Y";
                                    // LegalName is refreshed from this response, or blanked when
                                    // the response has none.
                                    DBGstinMasterList.LegalName = TaxPayerResp?.RespObj?.BusinessLegalName ?? "";
                                    if (!string.IsNullOrEmpty(TaxPayerResp?.RespObj?.TradeName ?? ""))
                                    {
                                        DBGstinMasterList.TraderName = TaxPayerResp?.RespObj?.TradeName ?? "";
                                    }
                                    else
                                    {
                                        DBGstinMasterList.TraderName = TaxPayerResp?.RespObj?.BusinessLegalName ?? "";
                                    }
                                    SearchTaxPayerDBContext.Entry(DBGstinMasterList).State = System.Data.Entity.EntityState.Modified;
                                    // A full-row update written before the status test.
                                    SearchTaxPayerDBContext.SaveChanges();

                                }
                                // Same status rule as the invoice schedules. A failure is reported
                                // by the flag check after the branches, as in B2B.
                                var GSTNStatus = TaxPayerResp?.RespObj?.GSTNStatus ?? "";
                                if (GSTNStatus.ToUpper().Contains("INACTIVE") || GSTNStatus.ToUpper().Contains("CANCEL"))
                                {
                                    // Flag 2 replaces the 1 set above.
                                    item.CGSTINValidationFlag = 2;
                                    item.ctlUploadFlag = "V";
                                    // Example: status "Inactive" gives "GSTIN Status is Inactive".
                                    ErrorDescription = string.Format("GSTIN Status is {0}", TaxPayerResp?.RespObj?.GSTNStatus ?? "");
                                }
                                //If it was not verified in AppServer then it should shows server error
                            }
                            else
                            {
                                // A failed search leaves CGSTINTradeName and the master untouched.
                                item.CGSTINValidationFlag = 2;
                                item.ctlUploadFlag = "V";
                                // The outcome text is used with no field prefix.
                                ErrorDescription = TaxPayerResp.TxnOutcome;
                            }

                            // Reached after either a status failure or a failed search. A found,
                            // active ID keeps flag 1 and is not reported.
                            if (item.CGSTINValidationFlag == 2)
                            {
                                // CGSTIN is the only check on the note, so ErrorMessage was empty
                                // and now holds only this text.
                                item.ErrorMessage = item.ErrorMessage + ErrorDescription;
                                blnValid = false;
                                // Notes are reported by CGSTIN and note number; no place of supply
                                // is passed.
                                AddErrorToValidationErrorList("CDNR", item.CGSTIN, item.NoteNum, "", ErrorDescription, "", "", 0.0);
                            }
                        }
                    }
                    // Tab colour and grouping are decided once after all notes are checked.
                    if (!blnValid)
                    {
                        TabCDNR.Foreground = System.Windows.Media.Brushes.Red;
                        // The CDNR/CDNRA parent turns red with the child and stays red through
                        // CDNRA.
                        TabCDNROrCDNRA.Foreground = System.Windows.Media.Brushes.Red;
                        sfcdninv.ShowGroupDropArea = true;
                        sfcdninv.AutoExpandGroups = false;
                        sfcdninv.GroupColumnDescriptions.Clear();
                        // V notes are grouped apart from the others.
                        sfcdninv.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                        Group g = null;
                        // The last group in the view is opened.
                        g = sfcdninv.View.Groups[sfcdninv.View.Groups.Count - 1] as Group;
                        sfcdninv.ExpandGroup(g);
                    }
                    else
                    {
                        // Only the child is reset. The parent keeps its colour for CDNRA.
                        TabCDNR.Foreground = System.Windows.Media.Brushes.Black;
                        sfcdninv.GroupColumnDescriptions.Clear();
                    }


                }
                #endregion

                #region CDNRA Validation
                // Progress text for the amended notes.
                this.ProgressPanel.progressText = "Validating CDNRA GSTIN...";
                // The same top tab 8 as CDNR. Only the inner index changes.
                selectedTabIndex = 8;
                // Index 1 shows the CDNRA sheet.
                TabCDNROrCDNRAMain.SelectedIndex = 1;
                // This pause happens even if there are no amended notes.
                await Task.Delay(200);
                // Reset so a CDNR failure does not colour CDNRA.
                blnValid = true;

                // A red CDNRA tab from an earlier pass is cleared here.
                TabCDNRA.Foreground = System.Windows.Media.Brushes.Black;
                // CDNRA reads CreditDebitsRegDealerAmedment. A null or empty list leaves the CDNRA
                // tab black and its grouping as it was.
                if (DataSource?.CreditDebitsRegDealerAmedment?.Count > 0)
                {
                    if (sfcdnainv.GroupColumnDescriptions != null && sfcdnainv.GroupColumnDescriptions.Count > 0)
                    {
                        // Earlier grouping on the amended notes grid is removed before rechecking.
                        sfcdnainv.GroupColumnDescriptions.Clear();

                    }

                    // Amended notes follow the CDNR rule: only CGSTIN is checked, and U rows are
                    // skipped.
                    foreach (var item in DataSource?.CreditDebitsRegDealerAmedment.Where(x => x.ctlUploadFlag != "U"))
                    {
                        // Cleared for every checked note, so a note with no CGSTIN ends with an
                        // empty message.
                        item.ErrorMessage = "";
                        if (!string.IsNullOrEmpty(item.CGSTIN))
                        {
                            // Normalised before the search.
                            TPSearch.SearchGSTIN = item.CGSTIN.Trim().ToUpper();
                            TaxPayerResp = await TPSearch.SearchTaxPayer();

                            if (TaxPayerResp.IsSuccess)
                            {
                                // A found ID gets flag 1, which the status test may change.
                                item.CGSTINValidationFlag = 1;
                                if (!string.IsNullOrEmpty(TaxPayerResp?.RespObj?.TradeName ?? ""))
                                {
                                    item.CGSTINTradeName = TaxPayerResp?.RespObj?.TradeName ?? "";
                                }
                                else
                                {
                                    item.CGSTINTradeName = TaxPayerResp?.RespObj?.BusinessLegalName ?? "";
                                }
                                // An ID saved earlier in the pass is updated here rather than
                                // inserted again.
                                GSTINMasterList DBGstinMasterList = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == item.CGSTIN.ToUpper().Trim());
                                if (DBGstinMasterList == null)
                                {
                                    GSTINMasterList gSTINMasterList = new GSTINMasterList();
                                    gSTINMasterList.TPClientId = TaxPayerID;
                                    // Stored trimmed and upper-cased.
                                    gSTINMasterList.GSTIN = item.CGSTIN.Trim().ToUpper();
                                    gSTINMasterList.IsVerified = "Y";
                                    gSTINMasterList.Category = "Customer";
                                    gSTINMasterList.LegalName = TaxPayerResp?.RespObj?.BusinessLegalName ?? "";
                                    if (!string.IsNullOrEmpty(TaxPayerResp?.RespObj?.TradeName ?? ""))
                                    {
                                        gSTINMasterList.TraderName = TaxPayerResp?.RespObj?.TradeName ?? "";
                                    }
                                    else
                                    {
                                        gSTINMasterList.TraderName = TaxPayerResp?.RespObj?.BusinessLegalName ?? "";
                                    }
                                    SearchTaxPayerDBContext.dbGSTINMasterList.Add(gSTINMasterList);
                                    // Saved per ID, so later notes see it.
                                    SearchTaxPayerDBContext.SaveChanges();
                                }
                                else
                                {
                                    DBGstinMasterList.IsVerified = "Y";
                                    DBGstinMasterList.LegalName = TaxPayerResp?.RespObj?.BusinessLegalName ?? "";
                                    if (!string.IsNullOrEmpty(TaxPayerResp?.RespObj?.TradeName ?? ""))
                                    {
                                        DBGstinMasterList.TraderName = TaxPayerResp?.RespObj?.TradeName ?? "";
                                    }
                                    else
                                    {
                                        DBGstinMasterList.TraderName = TaxPayerResp?.RespObj?.BusinessLegalName ?? "";
                                    }
                                    SearchTaxPayerDBContext.Entry(DBGstinMasterList).State = System.Data.Entity.EntityState.Modified;
                                    // A full-row update of the existing master row.
                                    SearchTaxPayerDBContext.SaveChanges();

                                }
                                // A null status becomes "" and passes.
                                var GSTNStatus = TaxPayerResp?.RespObj?.GSTNStatus ?? "";
                                if (GSTNStatus.ToUpper().Contains("INACTIVE") || GSTNStatus.ToUpper().Contains("CANCEL"))
                                {
                                    // Flag 2 overwrites the 1 set above.
                                    item.CGSTINValidationFlag = 2;
                                    item.ctlUploadFlag = "V";
                                    // The message quotes the status as returned, not the
                                    // upper-cased copy used in the test.
                                    ErrorDescription = string.Format("GSTIN Status is {0}", TaxPayerResp?.RespObj?.GSTNStatus ?? "");
                                }
                                //If it was not verified in AppServer then it should shows server error
                            }
                            else
                            {
                                // A failed search leaves the trade name and master untouched.
                                item.CGSTINValidationFlag = 2;
                                item.ctlUploadFlag = "V";
                                // The outcome text is used with no field prefix.
                                ErrorDescription = TaxPayerResp.TxnOutcome;
                            }

                            // A failed search and a failing status are both reported here.
                            if (item.CGSTINValidationFlag == 2)
                            {
                                // The only check on the note, so ErrorMessage holds only this
                                // text.
                                item.ErrorMessage = item.ErrorMessage + ErrorDescription;
                                blnValid = false;
                                // Same fields as CDNR: CGSTIN and note number.
                                AddErrorToValidationErrorList("CDNRA", item.CGSTIN, item.NoteNum, "", ErrorDescription, "", "", 0.0);

                            }
                        }
                    }
                    // Decided once after the CDNRA loop.
                    if (!blnValid)
                    {
                        TabCDNRA.Foreground = System.Windows.Media.Brushes.Red;
                        // The parent turns red if either CDNR or CDNRA failed.
                        TabCDNROrCDNRA.Foreground = System.Windows.Media.Brushes.Red;
                        sfcdnainv.ShowGroupDropArea = true;
                        sfcdnainv.AutoExpandGroups = false;
                        sfcdnainv.GroupColumnDescriptions.Clear();
                        // V notes are grouped apart from the others.
                        sfcdnainv.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                        Group g = null;
                        // The last group in the view is expanded.
                        g = sfcdnainv.View.Groups[sfcdnainv.View.Groups.Count - 1] as Group;
                        sfcdnainv.ExpandGroup(g);
                    }
                    else
                    {
                        // Only the child is reset. The parent keeps the colour CDNR gave it.
                        TabCDNRA.Foreground = System.Windows.Media.Brushes.Black;
                        sfcdnainv.GroupColumnDescriptions.Clear();
                    }


                }
                #endregion

                #region SupEcoSec52Detail Validation
                // The e-commerce schedules are checked only when both flags are set. Otherwise
                // none of their tabs are touched, so colours from an earlier run stay, and the
                // method goes straight to the final tab selection.
                if (IsCorporateVersion && IsEcomScheduleVisible)
                {
                    // All six e-commerce parent and section tabs are reset here, before any of
                    // their schedules. From this point each one can only turn red.
                    this.TabSUPECOorSUBECOA.Foreground = System.Windows.Media.Brushes.Black;
                    // The original supplier section tab starts black and can only turn red in the
                    // two blocks that follow.
                    this.TabSUPECO.Foreground = System.Windows.Media.Brushes.Black;
                    this.TabSUPECOA.Foreground = System.Windows.Media.Brushes.Black;
                    // The operator parent tab is reset here, well before the operator blocks run,
                    // so a supplier-block exception leaves it black.
                    this.TabEcomOrEcomA.Foreground = System.Windows.Media.Brushes.Black;
                    this.TabEcom.Foreground = System.Windows.Media.Brushes.Black;
                    this.TabEcomA.Foreground = System.Windows.Media.Brushes.Black;
                    // Progress text for the first supplier e-commerce schedule.
                    this.ProgressPanel.progressText = "Validating SupEcoSec52Detail GSTIN...";
                    // Supplier e-commerce schedules use top tab 14 with two nested levels: the
                    // section (original or amended), then the sheet within it.
                    selectedTabIndex = 14;
                    // Outer index 0 selects the original supplier section. The amended blocks set
                    // 1.
                    this.TabSUPECOorSUBECOAMain.SelectedIndex = 0;
                    // Inner index 0 shows the Sec52 sheet. The Sec9Of5 block switches to 1.
                    this.TabSubSUPECO.SelectedIndex = 0;
                    // This pause happens whether or not the schedule has rows.
                    await Task.Delay(200);
                    // Reset so failures from the invoice and note schedules do not colour this
                    // sheet.
                    blnValid = true;
                    // The sheet tab starts black and turns red only if a row fails below.
                    this.tabSupecoCollectTaxSec52.Foreground = System.Windows.Media.Brushes.Black;
                    // A null or empty list skips the block and leaves the grid's grouping as it
                    // was.
                    if (DataSource?.SupEcoSec52Detail?.Count > 0)
                    {
                        if (this.sfSupEcoSec52.GroupColumnDescriptions != null && this.sfSupEcoSec52.GroupColumnDescriptions.Count > 0)
                        {
                            // Earlier grouping on this grid is removed before rechecking.
                            this.sfSupEcoSec52.GroupColumnDescriptions.Clear();

                        }
                        // U rows are skipped. All other rows are checked, including rows marked V
                        // in an earlier pass.
                        foreach (var item in DataSource?.SupEcoSec52Detail.Where(x => x.ctlUploadFlag != "U"))
                        {
                            // Cleared for every checked row, so a row without ETIN ends with an
                            // empty message.
                            item.ErrorMessage = "";
                            // Only ETIN is checked on these rows.
                            if (!string.IsNullOrEmpty(item.ETIN))
                            {
                                // Normalised before the search, like every other ID.
                                TPSearch.SearchGSTIN = item.ETIN.Trim().ToUpper();
                                TaxPayerResp = await TPSearch.SearchTaxPayer();

                                if (TaxPayerResp.IsSuccess)
                                {
                                    // A found ETIN gets flag 1, which the status test may replace.
                                    item.ETINValidationFlag = 1;
                                    if (!string.IsNullOrEmpty(TaxPayerResp?.RespObj?.TradeName ?? ""))
                                    {
                                        item.ETINTradeName = TaxPayerResp?.RespObj?.TradeName ?? "";
                                    }
                                    else
                                    {
                                        item.ETINTradeName = TaxPayerResp?.RespObj?.BusinessLegalName ?? "";
                                    }
                                    // An ETIN already saved as a buyer, e-commerce or note ID
                                    // earlier in the pass is found here and updated, not inserted
                                    // again.
                                    GSTINMasterList DBGstinMasterList = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == item.ETIN.ToUpper().Trim());
                                    if (DBGstinMasterList == null)
                                    {
                                        GSTINMasterList gSTINMasterList = new GSTINMasterList();
                                        gSTINMasterList.TPClientId = TaxPayerID;
                                        // Stored trimmed and upper-cased.
                                        gSTINMasterList.GSTIN = item.ETIN.Trim().ToUpper();
                                        gSTINMasterList.IsVerified = "Y";
                                        gSTINMasterList.Category = "Customer";
                                        gSTINMasterList.LegalName = TaxPayerResp?.RespObj?.BusinessLegalName ?? "";
                                        if (!string.IsNullOrEmpty(TaxPayerResp?.RespObj?.TradeName ?? ""))
                                        {
                                            gSTINMasterList.TraderName = TaxPayerResp?.RespObj?.TradeName ?? "";
                                        }
                                        else
                                        {
                                            gSTINMasterList.TraderName = TaxPayerResp?.RespObj?.BusinessLegalName ?? "";
                                        }
                                        SearchTaxPayerDBContext.dbGSTINMasterList.Add(gSTINMasterList);
                                        // Saved per ID, so later rows see it.
                                        SearchTaxPayerDBContext.SaveChanges();
                                    }
                                    else
                                    {
                                        DBGstinMasterList.IsVerified = "Y";
                                        DBGstinMasterList.LegalName = TaxPayerResp?.RespObj?.BusinessLegalName ?? "";
                                        if (!string.IsNullOrEmpty(TaxPayerResp?.RespObj?.TradeName ?? ""))
                                        {
                                            DBGstinMasterList.TraderName = TaxPayerResp?.RespObj?.TradeName ?? "";
                                        }
                                        else
                                        {
                                            DBGstinMasterList.TraderName = TaxPayerResp?.RespObj?.BusinessLegalName ?? "";
                                        }
                                        SearchTaxPayerDBContext.Entry(DBGstinMasterList).State = System.Data.Entity.EntityState.Modified;
                                        // A full-row update written before the status test.
                                        SearchTaxPayerDBContext.SaveChanges();

                                    }
                                    // Same status rule as earlier. Reporting follows through the
                                    // ETIN flag check below.
                                    var GSTNStatus = TaxPayerResp?.RespObj?.GSTNStatus ?? "";
                                    if (GSTNStatus.ToUpper().Contains("INACTIVE") || GSTNStatus.ToUpper().Contains("CANCEL"))
                                    {
                                        // Flag 2 replaces the 1 set above.
                                        item.ETINValidationFlag = 2;
                                        item.ctlUploadFlag = "V";
                                        ErrorDescription = string.Format("GSTIN Status is {0}", TaxPayerResp?.RespObj?.GSTNStatus ?? "");
                                    }
                                    //If it was not verified in AppServer then it should shows server error
                                }
                                else
                                {
                                    // A failed search leaves ETINTradeName and the master
                                    // untouched.
                                    item.ETINValidationFlag = 2;
                                    item.ctlUploadFlag = "V";
                                    // The outcome text is used with no field prefix.
                                    ErrorDescription = TaxPayerResp.TxnOutcome;
                                }

                                // Both a failed search and a failing status reach this report.
                                if (item.ETINValidationFlag == 2)
                                {
                                    // ETIN is the only check on these rows, so ErrorMessage holds
                                    // only this text.
                                    item.ErrorMessage = item.ErrorMessage + ErrorDescription;
                                    blnValid = false;
                                    // Reported by ETIN only, with no invoice number or place of
                                    // supply.
                                    AddErrorToValidationErrorList("SupEcoSec52Detail", item.ETIN, "", "", ErrorDescription, "", "", 0.0);
                                }
                            }
                        }

                        if (!blnValid)
                        {
                            // Three levels turn red: the shared parent, the section and the sheet.
                            this.TabSUPECOorSUBECOA.Foreground = System.Windows.Media.Brushes.Red;
                            this.TabSUPECO.Foreground = System.Windows.Media.Brushes.Red;
                            this.tabSupecoCollectTaxSec52.Foreground = System.Windows.Media.Brushes.Red;
                            // The drop area is shown so the user can regroup this grid by hand.
                            this.sfSupEcoSec52.ShowGroupDropArea = true;
                            this.sfSupEcoSec52.AutoExpandGroups = false;
                            this.sfSupEcoSec52.GroupColumnDescriptions.Clear();
                            // V rows are grouped apart from the others.
                            this.sfSupEcoSec52.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                            Group g = null;
                            // The last group in the view is expanded.
                            g = this.sfSupEcoSec52.View.Groups[this.sfSupEcoSec52.View.Groups.Count - 1] as Group;
                            this.sfSupEcoSec52.ExpandGroup(g);
                        }
                        else
                        {
                            // Only the sheet tab is reset. The parent and section keep any red
                            // from other supplier blocks.
                            this.tabSupecoCollectTaxSec52.Foreground = System.Windows.Media.Brushes.Black;
                            this.sfSupEcoSec52.GroupColumnDescriptions.Clear();
                        }


                    }
                    #endregion

                    #region SupEcoSec9Of5Detail Validation
                    // Progress text for the second sheet of the original supplier section.
                    this.ProgressPanel.progressText = "Validating SupEcoSec9Of5Detail GSTIN...";
                    // The same top tab 14. Only the inner sheet index changes.
                    selectedTabIndex = 14;
                    this.TabSUPECOorSUBECOAMain.SelectedIndex = 0;
                    // Inner index 1 shows the Sec9Of5 sheet.
                    this.TabSubSUPECO.SelectedIndex = 1;
                    // This pause happens even if the list is empty.
                    await Task.Delay(200);
                    // Reset so a Sec52 failure does not colour this sheet.
                    blnValid = true;
                    // The sheet tab starts black and turns red only on a failing row.
                    this.tabSupecoPayTaxSec9Of5.Foreground = System.Windows.Media.Brushes.Black;
                    // A null or empty list skips the block and leaves its grouping unchanged.
                    if (DataSource?.SupEcoSec9Of5Detail?.Count > 0)
                    {
                        if (this.sfSupEcoSec9Of5.GroupColumnDescriptions != null && this.sfSupEcoSec9Of5.GroupColumnDescriptions.Count > 0)
                        {
                            // Earlier grouping on this grid is removed before rechecking.
                            this.sfSupEcoSec9Of5.GroupColumnDescriptions.Clear();

                        }
                        // U rows are skipped. Rows marked V earlier are rechecked.
                        foreach (var item in DataSource?.SupEcoSec9Of5Detail.Where(x => x.ctlUploadFlag != "U"))
                        {
                            // Cleared for every checked row.
                            item.ErrorMessage = "";

                            if (!string.IsNullOrEmpty(item.ETIN))
                            {
                                // Normalised before the search.
                                TPSearch.SearchGSTIN = item.ETIN.Trim().ToUpper();
                                TaxPayerResp = await TPSearch.SearchTaxPayer();

                                if (TaxPayerResp.IsSuccess)
                                {
                                    // A found ETIN gets flag 1 unless the status test changes it.
                                    item.ETINValidationFlag = 1;
                                    if (!string.IsNullOrEmpty(TaxPayerResp?.RespObj?.TradeName ?? ""))
                                    {
                                        item.ETINTradeName = TaxPayerResp?.RespObj?.TradeName ?? "";
                                    }
                                    else
                                    {
                                        item.ETINTradeName = TaxPayerResp?.RespObj?.BusinessLegalName ?? "";
                                    }
                                    // An ETIN saved from the Sec52 sheet earlier in this pass is
                                    // found here and updated.
                                    GSTINMasterList DBGstinMasterList = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == item.ETIN.ToUpper().Trim());
                                    if (DBGstinMasterList == null)
                                    {
                                        GSTINMasterList gSTINMasterList = new GSTINMasterList();
                                        gSTINMasterList.TPClientId = TaxPayerID;
                                        // Stored trimmed and upper-cased.
                                        gSTINMasterList.GSTIN = item.ETIN.Trim().ToUpper();
                                        gSTINMasterList.IsVerified = "Y";
                                        gSTINMasterList.Category = "Customer";
                                        gSTINMasterList.LegalName = TaxPayerResp?.RespObj?.BusinessLegalName ?? "";
                                        if (!string.IsNullOrEmpty(TaxPayerResp?.RespObj?.TradeName ?? ""))
                                        {
                                            gSTINMasterList.TraderName = TaxPayerResp?.RespObj?.TradeName ?? "";
                                        }
                                        else
                                        {
                                            gSTINMasterList.TraderName = TaxPayerResp?.RespObj?.BusinessLegalName ?? "";
                                        }
                                        SearchTaxPayerDBContext.dbGSTINMasterList.Add(gSTINMasterList);
                                        // Saved per ID.
                                        SearchTaxPayerDBContext.SaveChanges();
                                    }
                                    else
                                    {
                                        DBGstinMasterList.IsVerified = "Y";
                                        DBGstinMasterList.LegalName = TaxPayerResp?.RespObj?.BusinessLegalName ?? "";
                                        if (!string.IsNullOrEmpty(TaxPayerResp?.RespObj?.TradeName ?? ""))
                                        {
                                            DBGstinMasterList.TraderName = TaxPayerResp?.RespObj?.TradeName ?? "";
                                        }
                                        else
                                        {
                                            DBGstinMasterList.TraderName = TaxPayerResp?.RespObj?.BusinessLegalName ?? "";
                                        }
                                        SearchTaxPayerDBContext.Entry(DBGstinMasterList).State = System.Data.Entity.EntityState.Modified;
                                        // A full-row update written before the status test.
                                        SearchTaxPayerDBContext.SaveChanges();

                                    }
                                    // A null status becomes "" and passes.
                                    var GSTNStatus = TaxPayerResp?.RespObj?.GSTNStatus ?? "";
                                    if (GSTNStatus.ToUpper().Contains("INACTIVE") || GSTNStatus.ToUpper().Contains("CANCEL"))
                                    {
                                        // Flag 2 replaces the 1 set above.
                                        item.ETINValidationFlag = 2;
                                        item.ctlUploadFlag = "V";
                                        ErrorDescription = string.Format("GSTIN Status is {0}", TaxPayerResp?.RespObj?.GSTNStatus ?? "");
                                    }
                                    //If it was not verified in AppServer then it should shows server error
                                }
                                else
                                {
                                    // A failed search leaves the trade name and master untouched.
                                    item.ETINValidationFlag = 2;
                                    item.ctlUploadFlag = "V";
                                    // The outcome text is used with no field prefix.
                                    ErrorDescription = TaxPayerResp.TxnOutcome;
                                }

                                // Both failure paths for ETIN are reported here.
                                if (item.ETINValidationFlag == 2)
                                {
                                    // The only check on the row, so ErrorMessage holds just this
                                    // text.
                                    item.ErrorMessage = item.ErrorMessage + ErrorDescription;
                                    blnValid = false;
                                    // Keyed by ETIN with no invoice number or place of supply,
                                    // like the Sec52 block.
                                    AddErrorToValidationErrorList("SupEcoSec9Of5Detail", item.ETIN, "", "", ErrorDescription, "", "", 0.0);
                                }
                            }
                        }

                        // Decided once after the loop.
                        if (!blnValid)
                        {
                            this.TabSUPECOorSUBECOA.Foreground = System.Windows.Media.Brushes.Red;
                            // TabSUPECO is the original section's tab. The amended blocks colour
                            // TabSUPECOA instead.
                            this.TabSUPECO.Foreground = System.Windows.Media.Brushes.Red;
                            this.tabSupecoPayTaxSec9Of5.Foreground = System.Windows.Media.Brushes.Red;
                            this.sfSupEcoSec9Of5.ShowGroupDropArea = true;
                            this.sfSupEcoSec9Of5.AutoExpandGroups = false;
                            this.sfSupEcoSec9Of5.GroupColumnDescriptions.Clear();
                            // V rows are grouped apart from the others.
                            this.sfSupEcoSec9Of5.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                            Group g = null;
                            // The last group in the view is expanded.
                            g = this.sfSupEcoSec9Of5.View.Groups[this.sfSupEcoSec9Of5.View.Groups.Count - 1] as Group;
                            this.sfSupEcoSec9Of5.ExpandGroup(g);
                        }
                        else
                        {
                            // Only the sheet tab is reset. The parent and section may stay red
                            // from Sec52.
                            this.tabSupecoPayTaxSec9Of5.Foreground = System.Windows.Media.Brushes.Black;
                            this.sfSupEcoSec9Of5.GroupColumnDescriptions.Clear();
                        }


                    }
                    #endregion

                    #region SupEcoASec52Detail Validation
                    // Progress text for the first amended supplier sheet.
                    this.ProgressPanel.progressText = "Validating SupEcoASec52Detail GSTIN...";
                    // The same top tab 14 as the original supplier sheets.
                    selectedTabIndex = 14;
                    // Outer index 1 selects the amended supplier section.
                    this.TabSUPECOorSUBECOAMain.SelectedIndex = 1;
                    // Inner index 0 of the amended section shows its Sec52 sheet.
                    this.TabSubSUPECOA.SelectedIndex = 0;
                    // This pause happens even if the list is empty.
                    await Task.Delay(200);
                    // Reset so the original supplier sheets do not colour this one.
                    blnValid = true;
                    // The sheet tab is set black here, before any row is checked.
                    this.tabSupecoaCollectTaxSec52.Foreground = System.Windows.Media.Brushes.Black;
                    // A null or empty list skips the block and leaves its grouping unchanged.
                    if (DataSource?.SupEcoASec52Detail?.Count > 0)
                    {
                        if (this.sfSupEcoASec52.GroupColumnDescriptions != null && this.sfSupEcoASec52.GroupColumnDescriptions.Count > 0)
                        {
                            // Earlier grouping on this grid is removed before rechecking.
                            this.sfSupEcoASec52.GroupColumnDescriptions.Clear();

                        }

                        // Amended supplier rows are checked for two IDs, ETIN and then
                        // OrginalEtin, each with its own flag and trade name.
                        foreach (var item in DataSource?.SupEcoASec52Detail.Where(x => x.ctlUploadFlag != "U"))
                        {
                            // Cleared once per row, before both ID checks, so the message collects
                            // only this pass's failures.
                            item.ErrorMessage = "";

                            if (!string.IsNullOrEmpty(item.ETIN))
                            {
                                // Normalised before the search.
                                TPSearch.SearchGSTIN = item.ETIN.Trim().ToUpper();
                                TaxPayerResp = await TPSearch.SearchTaxPayer();

                                if (TaxPayerResp.IsSuccess)
                                {
                                    // A found ETIN gets flag 1 unless the status test changes it.
                                    item.ETINValidationFlag = 1;
                                    if (!string.IsNullOrEmpty(TaxPayerResp?.RespObj?.TradeName ?? ""))
                                    {
                                        item.ETINTradeName = TaxPayerResp?.RespObj?.TradeName ?? "";
                                    }
                                    else
                                    {
                                        item.ETINTradeName = TaxPayerResp?.RespObj?.BusinessLegalName ?? "";
                                    }
                                    // An ETIN already in the master from any earlier schedule in
                                    // this pass is updated here.
                                    GSTINMasterList DBGstinMasterList = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == item.ETIN.ToUpper().Trim());
                                    if (DBGstinMasterList == null)
                                    {
                                        GSTINMasterList gSTINMasterList = new GSTINMasterList();
                                        gSTINMasterList.TPClientId = TaxPayerID;
                                        // Stored trimmed and upper-cased.
                                        gSTINMasterList.GSTIN = item.ETIN.Trim().ToUpper();
                                        gSTINMasterList.IsVerified = "Y";
                                        gSTINMasterList.Category = "Customer";
                                        gSTINMasterList.LegalName = TaxPayerResp?.RespObj?.BusinessLegalName ?? "";
                                        if (!string.IsNullOrEmpty(TaxPayerResp?.RespObj?.TradeName ?? ""))
                                        {
                                            gSTINMasterList.TraderName = TaxPayerResp?.RespObj?.TradeName ?? "";
                                        }
                                        else
                                        {
                                            gSTINMasterList.TraderName = TaxPayerResp?.RespObj?.BusinessLegalName ?? "";
                                        }
                                        SearchTaxPayerDBContext.dbGSTINMasterList.Add(gSTINMasterList);
                                        // Saved per ID, so the OrginalEtin check below finds this
                                        // row if both IDs are equal.
                                        SearchTaxPayerDBContext.SaveChanges();
                                    }
                                    else
                                    {
                                        DBGstinMasterList.IsVerified = "Y";
                                        DBGstinMasterList.LegalName = TaxPayerResp?.RespObj?.BusinessLegalName ?? "";
                                        if (!string.IsNullOrEmpty(TaxPayerResp?.RespObj?.TradeName ?? ""))
                                        {
                                            DBGstinMasterList.TraderName = TaxPayerResp?.RespObj?.TradeName ?? "";
                                        }
                                        else
                                        {
                                            DBGstinMasterList.TraderName = TaxPayerResp?.RespObj?.BusinessLegalName ?? "";
                                        }
                                        SearchTaxPayerDBContext.Entry(DBGstinMasterList).State = System.Data.Entity.EntityState.Modified;
                                        // A full-row update written before the status test.
                                        SearchTaxPayerDBContext.SaveChanges();

                                    }
                                    // A null status becomes "" and passes.
                                    var GSTNStatus = TaxPayerResp?.RespObj?.GSTNStatus ?? "";
                                    if (GSTNStatus.ToUpper().Contains("INACTIVE") || GSTNStatus.ToUpper().Contains("CANCEL"))
                                    {
                                        // Flag 2 replaces the 1 set above.
                                        item.ETINValidationFlag = 2;
                                        item.ctlUploadFlag = "V";
                                        ErrorDescription = string.Format("GSTIN Status is {0}", TaxPayerResp?.RespObj?.GSTNStatus ?? "");
                                    }
                                    //If it was not verified in AppServer then it should shows server error
                                }
                                else
                                {
                                    // A failed search leaves ETINTradeName and the master
                                    // untouched.
                                    item.ETINValidationFlag = 2;
                                    item.ctlUploadFlag = "V";
                                    // The outcome text is used with no field prefix.
                                    ErrorDescription = TaxPayerResp.TxnOutcome;
                                }

                                // Both failure paths for ETIN are reported here.
                                if (item.ETINValidationFlag == 2)
                                {
                                    // This text comes first in the row's message. Any OrginalEtin
                                    // failure is appended after it.
                                    item.ErrorMessage = item.ErrorMessage + ErrorDescription;
                                    blnValid = false;
                                    // Logged under the current ETIN.
                                    AddErrorToValidationErrorList("SupEcoASec52Detail", item.ETIN, "", "", ErrorDescription, "", "", 0.0);
                                }
                            }

                            // Amended rows also carry an original ETIN. It is checked after the
                            // current ETIN, with its own flag and trade name.
                            if (!string.IsNullOrEmpty(item.OrginalEtin))
                            {
                                // The original ETIN is searched even if the current ETIN failed.
                                // Both results end up in the same ErrorMessage.
                                TPSearch.SearchGSTIN = item.OrginalEtin.Trim().ToUpper();
                                // This second lookup waits for the ETIN lookup and its master save
                                // to finish first.
                                TaxPayerResp = await TPSearch.SearchTaxPayer();

                                if (TaxPayerResp.IsSuccess)
                                {
                                    // OrginalEtinValidationFlag is independent of
                                    // ETINValidationFlag, so the report below looks only at the
                                    // original ID's result.
                                    item.OrginalEtinValidationFlag = 1;
                                    if (!string.IsNullOrEmpty(TaxPayerResp?.RespObj?.TradeName ?? ""))
                                    {
                                        item.OrginalEtinTradeName = TaxPayerResp?.RespObj?.TradeName ?? "";
                                    }
                                    else
                                    {
                                        item.OrginalEtinTradeName = TaxPayerResp?.RespObj?.BusinessLegalName ?? "";
                                    }
                                    // If OrginalEtin equals ETIN, the save above already created
                                    // or refreshed this master row, so the update branch is taken.
                                    GSTINMasterList DBGstinMasterList = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == item.OrginalEtin.ToUpper().Trim());
                                    if (DBGstinMasterList == null)
                                    {
                                        GSTINMasterList gSTINMasterList = new GSTINMasterList();
                                        gSTINMasterList.TPClientId = TaxPayerID;
                                        // Stored trimmed and upper-cased.
                                        gSTINMasterList.GSTIN = item.OrginalEtin.Trim().ToUpper();
                                        gSTINMasterList.IsVerified = "Y";
                                        gSTINMasterList.Category = "Customer";
                                        gSTINMasterList.LegalName = TaxPayerResp?.RespObj?.BusinessLegalName ?? "";
                                        if (!string.IsNullOrEmpty(TaxPayerResp?.RespObj?.TradeName ?? ""))
                                        {
                                            gSTINMasterList.TraderName = TaxPayerResp?.RespObj?.TradeName ?? "";
                                        }
                                        else
                                        {
                                            gSTINMasterList.TraderName = TaxPayerResp?.RespObj?.BusinessLegalName ?? "";
                                        }
                                        SearchTaxPayerDBContext.dbGSTINMasterList.Add(gSTINMasterList);
                                        // Saved per ID.
                                        SearchTaxPayerDBContext.SaveChanges();
                                    }
                                    else
                                    {
                                        DBGstinMasterList.IsVerified = "Y";
                                        DBGstinMasterList.LegalName = TaxPayerResp?.RespObj?.BusinessLegalName ?? "";
                                        if (!string.IsNullOrEmpty(TaxPayerResp?.RespObj?.TradeName ?? ""))
                                        {
                                            DBGstinMasterList.TraderName = TaxPayerResp?.RespObj?.TradeName ?? "";
                                        }
                                        else
                                        {
                                            DBGstinMasterList.TraderName = TaxPayerResp?.RespObj?.BusinessLegalName ?? "";
                                        }
                                        SearchTaxPayerDBContext.Entry(DBGstinMasterList).State = System.Data.Entity.EntityState.Modified;
                                        // A full-row update written before the status test.
                                        SearchTaxPayerDBContext.SaveChanges();

                                    }
                                    // A null status becomes "" and passes.
                                    var GSTNStatus = TaxPayerResp?.RespObj?.GSTNStatus ?? "";
                                    if (GSTNStatus.ToUpper().Contains("INACTIVE") || GSTNStatus.ToUpper().Contains("CANCEL"))
                                    {
                                        // Only the original ID's flag changes. ETINValidationFlag
                                        // keeps its own result.
                                        item.OrginalEtinValidationFlag = 2;
                                        item.ctlUploadFlag = "V";
                                        // This overwrites the shared ErrorDescription. The ETIN
                                        // text was already appended to ErrorMessage, so the row
                                        // keeps both.
                                        ErrorDescription = string.Format("GSTIN Status is {0}", TaxPayerResp?.RespObj?.GSTNStatus ?? "");
                                    }
                                    //If it was not verified in AppServer then it should shows server error
                                }
                                else
                                {
                                    // A failed search leaves OrginalEtinTradeName and the master
                                    // untouched.
                                    item.OrginalEtinValidationFlag = 2;
                                    item.ctlUploadFlag = "V";
                                    // Unlike the EcomCTIN checks in B2B, no prefix marks this text
                                    // as the original ID.
                                    ErrorDescription = TaxPayerResp.TxnOutcome;
                                }

                                // Reached after a failed search or a failing status for the
                                // original ID.
                                if (item.OrginalEtinValidationFlag == 2)
                                {
                                    // Example: ETIN fails with "A" and OrginalEtin with "B".
                                    // ErrorMessage becomes "AB".
                                    item.ErrorMessage = item.ErrorMessage + ErrorDescription;
                                    blnValid = false;
                                    // Logged under the current ETIN, so a failure of either ID on
                                    // one row appears under the same key.
                                    AddErrorToValidationErrorList("SupEcoASec52Detail", item.ETIN, "", "", ErrorDescription, "", "", 0.0);
                                }
                            }
                        }

                        // Decided once after both ID checks on every row.
                        if (!blnValid)
                        {
                            this.TabSUPECOorSUBECOA.Foreground = System.Windows.Media.Brushes.Red;
                            // TabSUPECOA is the amended section's tab. It turns red here instead
                            // of TabSUPECO.
                            this.TabSUPECOA.Foreground = System.Windows.Media.Brushes.Red;
                            this.tabSupecoaCollectTaxSec52.Foreground = System.Windows.Media.Brushes.Red;
                            this.sfSupEcoASec52.ShowGroupDropArea = true;
                            this.sfSupEcoASec52.AutoExpandGroups = false;
                            this.sfSupEcoASec52.GroupColumnDescriptions.Clear();
                            // V rows are grouped apart from the others.
                            this.sfSupEcoASec52.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                            Group g = null;
                            // The last group in the view is expanded.
                            g = this.sfSupEcoASec52.View.Groups[this.sfSupEcoASec52.View.Groups.Count - 1] as Group;
                            this.sfSupEcoASec52.ExpandGroup(g);
                        }
                        else
                        {
                            // The sheet tab was set black at the start of this block, and nothing
                            // turns it red on this path, so only the grouping is cleared.
                            this.sfSupEcoASec52.GroupColumnDescriptions.Clear();
                        }


                    }
                    #endregion

                    #region SupEcoASec9Of5Detail Validation
                    // Progress text for the second amended supplier sheet.
                    this.ProgressPanel.progressText = "Validating SupEcoASec9Of5Detail GSTIN...";
                    // The same top tab 14.
                    selectedTabIndex = 14;
                    // Outer index 1 keeps the amended section selected.
                    this.TabSUPECOorSUBECOAMain.SelectedIndex = 1;
                    // Inner index 1 shows the amended Sec9Of5 sheet.
                    this.TabSubSUPECOA.SelectedIndex = 1;
                    // This pause happens even if the list is empty.
                    await Task.Delay(200);
                    // Reset so the amended Sec52 sheet does not colour this one.
                    blnValid = true;
                    // The sheet tab starts black and turns red only on a failing row.
                    this.tabSupecoAPayTaxSec9Of5.Foreground = System.Windows.Media.Brushes.Black;
                    // A null or empty list skips the block and leaves its grouping unchanged.
                    if (DataSource?.SupEcoASec9Of5Detail?.Count > 0)
                    {
                        if (this.sfSupEcoASec9Of5.GroupColumnDescriptions != null && this.sfSupEcoASec9Of5.GroupColumnDescriptions.Count > 0)
                        {
                            // Earlier grouping on this grid is removed before rechecking.
                            this.sfSupEcoASec9Of5.GroupColumnDescriptions.Clear();

                        }


                        // Rows are checked for ETIN and then OrginalEtin, as in the amended Sec52
                        // block.
                        foreach (var item in DataSource?.SupEcoASec9Of5Detail.Where(x => x.ctlUploadFlag != "U"))
                        {
                            // Cleared once per row, before both checks.
                            item.ErrorMessage = "";
                            if (!string.IsNullOrEmpty(item.ETIN))
                            {
                                // Normalised before the search.
                                TPSearch.SearchGSTIN = item.ETIN.Trim().ToUpper();
                                TaxPayerResp = await TPSearch.SearchTaxPayer();

                                if (TaxPayerResp.IsSuccess)
                                {
                                    // A found ETIN gets flag 1 unless the status test changes it.
                                    item.ETINValidationFlag = 1;
                                    if (!string.IsNullOrEmpty(TaxPayerResp?.RespObj?.TradeName ?? ""))
                                    {
                                        item.ETINTradeName = TaxPayerResp?.RespObj?.TradeName ?? "";
                                    }
                                    else
                                    {
                                        item.ETINTradeName = TaxPayerResp?.RespObj?.BusinessLegalName ?? "";
                                    }
                                    // An ETIN already in the master from earlier in the pass is
                                    // updated here.
                                    GSTINMasterList DBGstinMasterList = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == item.ETIN.ToUpper().Trim());
                                    if (DBGstinMasterList == null)
                                    {
                                        GSTINMasterList gSTINMasterList = new GSTINMasterList();
                                        gSTINMasterList.TPClientId = TaxPayerID;
                                        // Stored trimmed and upper-cased.
                                        gSTINMasterList.GSTIN = item.ETIN.Trim().ToUpper();
                                        gSTINMasterList.IsVerified = "Y";
                                        gSTINMasterList.Category = "Customer";
                                        gSTINMasterList.LegalName = TaxPayerResp?.RespObj?.BusinessLegalName ?? "";
                                        if (!string.IsNullOrEmpty(TaxPayerResp?.RespObj?.TradeName ?? ""))
                                        {
                                            gSTINMasterList.TraderName = TaxPayerResp?.RespObj?.TradeName ?? "";
                                        }
                                        else
                                        {
                                            gSTINMasterList.TraderName = TaxPayerResp?.RespObj?.BusinessLegalName ?? "";
                                        }
                                        SearchTaxPayerDBContext.dbGSTINMasterList.Add(gSTINMasterList);
                                        // Saved per ID.
                                        SearchTaxPayerDBContext.SaveChanges();
                                    }
                                    else
                                    {
                                        DBGstinMasterList.IsVerified = "Y";
                                        DBGstinMasterList.LegalName = TaxPayerResp?.RespObj?.BusinessLegalName ?? "";
                                        if (!string.IsNullOrEmpty(TaxPayerResp?.RespObj?.TradeName ?? ""))
                                        {
                                            DBGstinMasterList.TraderName = TaxPayerResp?.RespObj?.TradeName ?? "";
                                        }
                                        else
                                        {
                                            DBGstinMasterList.TraderName = TaxPayerResp?.RespObj?.BusinessLegalName ?? "";
                                        }
                                        SearchTaxPayerDBContext.Entry(DBGstinMasterList).State = System.Data.Entity.EntityState.Modified;
                                        // A full-row update written before the status test.
                                        SearchTaxPayerDBContext.SaveChanges();
                                    }
                                    // A null status becomes "" and passes.
                                    var GSTNStatus = TaxPayerResp?.RespObj?.GSTNStatus ?? "";
                                    if (GSTNStatus.ToUpper().Contains("INACTIVE") || GSTNStatus.ToUpper().Contains("CANCEL"))
                                    {
                                        // Flag 2 replaces the 1 set above.
                                        item.ETINValidationFlag = 2;
                                        item.ctlUploadFlag = "V";
                                        ErrorDescription = string.Format("GSTIN Status is {0}", TaxPayerResp?.RespObj?.GSTNStatus ?? "");
                                    }
                                    //If it was not verified in AppServer then it should shows server error
                                }
                                else
                                {
                                    // A failed search leaves the trade name and master untouched.
                                    item.ETINValidationFlag = 2;
                                    item.ctlUploadFlag = "V";
                                    ErrorDescription = TaxPayerResp.TxnOutcome;
                                }

                                // Both failure paths for ETIN are reported here.
                                if (item.ETINValidationFlag == 2)
                                {
                                    // The first failure text on the row. An OrginalEtin failure is
                                    // appended after it.
                                    item.ErrorMessage = item.ErrorMessage + ErrorDescription;
                                    blnValid = false;
                                    AddErrorToValidationErrorList("SupEcoSec9Of5Detail", item.ETIN, "", "", ErrorDescription, "", "", 0.0);
                                }
                            }
                            // The original ETIN check runs after the current ETIN check, whatever
                            // that check found.
                            if (!string.IsNullOrEmpty(item.OrginalEtin))
                            {
                                // Normalised before the search.
                                TPSearch.SearchGSTIN = item.OrginalEtin.Trim().ToUpper();
                                TaxPayerResp = await TPSearch.SearchTaxPayer();

                                if (TaxPayerResp.IsSuccess)
                                {
                                    // The original ID's own flag. A found ID gets 1 unless its
                                    // status fails.
                                    item.OrginalEtinValidationFlag = 1;
                                    if (!string.IsNullOrEmpty(TaxPayerResp?.RespObj?.TradeName ?? ""))
                                    {
                                        item.OrginalEtinTradeName = TaxPayerResp?.RespObj?.TradeName ?? "";
                                    }
                                    else
                                    {
                                        item.OrginalEtinTradeName = TaxPayerResp?.RespObj?.BusinessLegalName ?? "";
                                    }
                                    // If the original and current ETIN are the same, the current
                                    // ETIN's save above makes this lookup take the update branch.
                                    GSTINMasterList DBGstinMasterList = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == item.OrginalEtin.ToUpper().Trim());
                                    if (DBGstinMasterList == null)
                                    {
                                        GSTINMasterList gSTINMasterList = new GSTINMasterList();
                                        gSTINMasterList.TPClientId = TaxPayerID;
                                        // Stored trimmed and upper-cased.
                                        gSTINMasterList.GSTIN = item.OrginalEtin.Trim().ToUpper();
                                        gSTINMasterList.IsVerified = "Y";
                                        gSTINMasterList.Category = "Customer";
                                        gSTINMasterList.LegalName = TaxPayerResp?.RespObj?.BusinessLegalName ?? "";
                                        if (!string.IsNullOrEmpty(TaxPayerResp?.RespObj?.TradeName ?? ""))
                                        {
                                            gSTINMasterList.TraderName = TaxPayerResp?.RespObj?.TradeName ?? "";
                                        }
                                        else
                                        {
                                            gSTINMasterList.TraderName = TaxPayerResp?.RespObj?.BusinessLegalName ?? "";
                                        }
                                        SearchTaxPayerDBContext.dbGSTINMasterList.Add(gSTINMasterList);
                                        // Saved per ID.
                                        SearchTaxPayerDBContext.SaveChanges();
                                    }
                                    else
                                    {
                                        DBGstinMasterList.IsVerified = "Y";
                                        DBGstinMasterList.LegalName = TaxPayerResp?.RespObj?.BusinessLegalName ?? "";
                                        if (!string.IsNullOrEmpty(TaxPayerResp?.RespObj?.TradeName ?? ""))
                                        {
                                            DBGstinMasterList.TraderName = TaxPayerResp?.RespObj?.TradeName ?? "";
                                        }
                                        else
                                        {
                                            DBGstinMasterList.TraderName = TaxPayerResp?.RespObj?.BusinessLegalName ?? "";
                                        }
                                        SearchTaxPayerDBContext.Entry(DBGstinMasterList).State = System.Data.Entity.EntityState.Modified;
                                        // A full-row update written before the status test.
                                        SearchTaxPayerDBContext.SaveChanges();

                                    }
                                    // A null status becomes "" and passes.
                                    var GSTNStatus = TaxPayerResp?.RespObj?.GSTNStatus ?? "";
                                    if (GSTNStatus.ToUpper().Contains("INACTIVE") || GSTNStatus.ToUpper().Contains("CANCEL"))
                                    {
                                        // Only the original ID's flag changes.
                                        item.OrginalEtinValidationFlag = 2;
                                        item.ctlUploadFlag = "V";
                                        ErrorDescription = string.Format("GSTIN Status is {0}", TaxPayerResp?.RespObj?.GSTNStatus ?? "");
                                    }
                                    //If it was not verified in AppServer then it should shows server error
                                }
                                else
                                {
                                    // A failed search leaves the original ID's trade name and the
                                    // master untouched.
                                    item.OrginalEtinValidationFlag = 2;
                                    item.ctlUploadFlag = "V";
                                    ErrorDescription = TaxPayerResp.TxnOutcome;
                                }

                                // Reached after a failed search or a failing status for the
                                // original ID.
                                if (item.OrginalEtinValidationFlag == 2)
                                {
                                    // Appended after any ETIN failure text on the row, with no
                                    // separator.
                                    item.ErrorMessage = item.ErrorMessage + ErrorDescription;
                                    blnValid = false;
                                    // This entry carries the original ETIN rather than the current
                                    // one.
                                    AddErrorToValidationErrorList("SupEcoASec9Of5Detail", item.OrginalEtin, "", "", ErrorDescription, "", "", 0.0);
                                }
                            }
                        }

                        // Decided once after both checks on every row.
                        if (!blnValid)
                        {
                            this.TabSUPECOorSUBECOA.Foreground = System.Windows.Media.Brushes.Red;
                            // The amended section's tab turns red, together with the parent and
                            // this sheet.
                            this.TabSUPECOA.Foreground = System.Windows.Media.Brushes.Red;
                            this.tabSupecoAPayTaxSec9Of5.Foreground = System.Windows.Media.Brushes.Red;
                            this.sfSupEcoASec9Of5.ShowGroupDropArea = true;
                            this.sfSupEcoASec9Of5.AutoExpandGroups = false;
                            this.sfSupEcoASec9Of5.GroupColumnDescriptions.Clear();
                            // V rows are grouped apart from the others.
                            this.sfSupEcoASec9Of5.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                            Group g = null;
                            // The last group in the view is expanded.
                            g = this.sfSupEcoASec9Of5.View.Groups[this.sfSupEcoASec9Of5.View.Groups.Count - 1] as Group;
                            this.sfSupEcoASec9Of5.ExpandGroup(g);
                        }
                        else
                        {
                            // Only the sheet tab is reset. The parent and section may stay red
                            // from the amended Sec52 sheet.
                            this.tabSupecoAPayTaxSec9Of5.Foreground = System.Windows.Media.Brushes.Black;
                            this.sfSupEcoASec9Of5.GroupColumnDescriptions.Clear();
                        }


                    }
                    #endregion

                    #region EcomB2bDetail Validation
                    // Progress text for the first operator e-commerce sheet.
                    this.ProgressPanel.progressText = "Validating EcomB2bDetail GSTIN...";
                    // Operator e-commerce schedules use top tab 15; the original section is inner
                    // index 0.
                    selectedTabIndex = 15;
                    // Outer index 0 selects the original operator section. The amended blocks set
                    // 1.
                    this.TabEcomOrEcomAMain.SelectedIndex = 0;
                    // Inner index 0 shows the B2b sheet of the original operator section.
                    this.TabSubECOM.SelectedIndex = 0;
                    // This pause happens even if the list is empty.
                    await Task.Delay(200);
                    // Reset so supplier failures do not colour this sheet.
                    blnValid = true;
                    // The sheet tab starts black and turns red only on a failing row.
                    this.tabEcomB2b.Foreground = System.Windows.Media.Brushes.Black;
                    // A null or empty list skips the block and leaves its grouping unchanged.
                    if (DataSource?.EcomB2bDetail?.Count > 0)
                    {
                        if (this.sfEcomB2binv.GroupColumnDescriptions != null && this.sfEcomB2binv.GroupColumnDescriptions.Count > 0)
                        {
                            // Earlier grouping on this grid is removed before rechecking.
                            this.sfEcomB2binv.GroupColumnDescriptions.Clear();

                        }

                        // U rows are skipped. Rows with neither RTIN nor STIN only have their
                        // message cleared.
                        foreach (var item in DataSource?.EcomB2bDetail.Where(x => x.ctlUploadFlag != "U"))
                        {
                            // Cleared once per row, before the RTIN and STIN checks.
                            item.ErrorMessage = "";

                            // EcomB2b rows carry two IDs, RTIN and STIN. Each is searched, stored
                            // and reported on its own.
                            if (!string.IsNullOrEmpty(item.RTIN))
                            {
                                // Normalised before the search.
                                TPSearch.SearchGSTIN = item.RTIN.Trim().ToUpper();
                                TaxPayerResp = await TPSearch.SearchTaxPayer();

                                if (TaxPayerResp.IsSuccess)
                                {
                                    // A found RTIN gets flag 1 unless its status fails.
                                    item.RTINValidationFlag = 1;
                                    if (!string.IsNullOrEmpty(TaxPayerResp?.RespObj?.TradeName ?? ""))
                                    {
                                        item.RTINTradeName = TaxPayerResp?.RespObj?.TradeName ?? "";
                                    }
                                    else
                                    {
                                        item.RTINTradeName = TaxPayerResp?.RespObj?.BusinessLegalName ?? "";
                                    }
                                    // An RTIN already saved from any earlier schedule in this pass
                                    // is updated here.
                                    GSTINMasterList DBGstinMasterList = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == item.RTIN.ToUpper().Trim());
                                    if (DBGstinMasterList == null)
                                    {
                                        GSTINMasterList gSTINMasterList = new GSTINMasterList();
                                        gSTINMasterList.TPClientId = TaxPayerID;
                                        // Stored trimmed and upper-cased.
                                        gSTINMasterList.GSTIN = item.RTIN.Trim().ToUpper();
                                        gSTINMasterList.IsVerified = "Y";
                                        gSTINMasterList.Category = "Customer";
                                        gSTINMasterList.LegalName = TaxPayerResp?.RespObj?.BusinessLegalName ?? "";
                                        if (!string.IsNullOrEmpty(TaxPayerResp?.RespObj?.TradeName ?? ""))
                                        {
                                            gSTINMasterList.TraderName = TaxPayerResp?.RespObj?.TradeName ?? "";
                                        }
                                        else
                                        {
                                            gSTINMasterList.TraderName = TaxPayerResp?.RespObj?.BusinessLegalName ?? "";
                                        }
                                        SearchTaxPayerDBContext.dbGSTINMasterList.Add(gSTINMasterList);
                                        // Saved per ID, so the STIN check below finds this row if
                                        // both IDs are equal.
                                        SearchTaxPayerDBContext.SaveChanges();
                                    }
                                    else
                                    {
                                        DBGstinMasterList.IsVerified = "Y";
                                        DBGstinMasterList.LegalName = TaxPayerResp?.RespObj?.BusinessLegalName ?? "";
                                        if (!string.IsNullOrEmpty(TaxPayerResp?.RespObj?.TradeName ?? ""))
                                        {
                                            DBGstinMasterList.TraderName = TaxPayerResp?.RespObj?.TradeName ?? "";
                                        }
                                        else
                                        {
                                            DBGstinMasterList.TraderName = TaxPayerResp?.RespObj?.BusinessLegalName ?? "";
                                        }
                                        SearchTaxPayerDBContext.Entry(DBGstinMasterList).State = System.Data.Entity.EntityState.Modified;
                                        // A full-row update written before the status test.
                                        SearchTaxPayerDBContext.SaveChanges();

                                    }
                                    // A null status becomes "" and passes.
                                    var GSTNStatus = TaxPayerResp?.RespObj?.GSTNStatus ?? "";
                                    if (GSTNStatus.ToUpper().Contains("INACTIVE") || GSTNStatus.ToUpper().Contains("CANCEL"))
                                    {
                                        // Flag 2 replaces the 1 set above.
                                        item.RTINValidationFlag = 2;
                                        item.ctlUploadFlag = "V";
                                        ErrorDescription = string.Format("GSTIN Status is {0}", TaxPayerResp?.RespObj?.GSTNStatus ?? "");
                                    }
                                    //If it was not verified in AppServer then it should shows server error
                                }
                                else
                                {
                                    // A failed search leaves RTINTradeName and the master
                                    // untouched.
                                    item.RTINValidationFlag = 2;
                                    item.ctlUploadFlag = "V";
                                    // The outcome text is used with no field prefix.
                                    ErrorDescription = TaxPayerResp.TxnOutcome;
                                }

                                // Both failure paths for RTIN are reported here.
                                if (item.RTINValidationFlag == 2)
                                {
                                    // The first failure text on the row. A STIN failure is
                                    // appended after it.
                                    item.ErrorMessage = item.ErrorMessage + ErrorDescription;
                                    // One failing ID is enough to mark the whole sheet as failing.
                                    blnValid = false;
                                    // Reported under the ID that failed, with place of supply.
                                    AddErrorToValidationErrorList("EcomB2bDetail", item.RTIN, "", item.POS, ErrorDescription, "", "", 0.0);
                                }
                            }

                            // STIN is checked after RTIN whatever RTIN's result. The two searches
                            // run one after the other.
                            if (!string.IsNullOrEmpty(item.STIN))
                            {
                                // Normalised before the search.
                                TPSearch.SearchGSTIN = item.STIN.Trim().ToUpper();
                                TaxPayerResp = await TPSearch.SearchTaxPayer();

                                if (TaxPayerResp.IsSuccess)
                                {
                                    // STIN's own flag. It is independent of RTINValidationFlag.
                                    item.STINValidationFlag = 1;
                                    if (!string.IsNullOrEmpty(TaxPayerResp?.RespObj?.TradeName ?? ""))
                                    {
                                        item.STINTradeName = TaxPayerResp?.RespObj?.TradeName ?? "";
                                    }
                                    else
                                    {
                                        item.STINTradeName = TaxPayerResp?.RespObj?.BusinessLegalName ?? "";
                                    }
                                    // If RTIN and STIN are the same ID, the RTIN step above
                                    // already saved its master row, so this takes the update
                                    // branch.
                                    GSTINMasterList DBGstinMasterList = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == item.STIN.ToUpper().Trim());
                                    if (DBGstinMasterList == null)
                                    {
                                        GSTINMasterList gSTINMasterList = new GSTINMasterList();
                                        gSTINMasterList.TPClientId = TaxPayerID;
                                        // Stored trimmed and upper-cased.
                                        gSTINMasterList.GSTIN = item.STIN.Trim().ToUpper();
                                        gSTINMasterList.IsVerified = "Y";
                                        gSTINMasterList.Category = "Customer";
                                        gSTINMasterList.LegalName = TaxPayerResp?.RespObj?.BusinessLegalName ?? "";
                                        if (!string.IsNullOrEmpty(TaxPayerResp?.RespObj?.TradeName ?? ""))
                                        {
                                            gSTINMasterList.TraderName = TaxPayerResp?.RespObj?.TradeName ?? "";
                                        }
                                        else
                                        {
                                            gSTINMasterList.TraderName = TaxPayerResp?.RespObj?.BusinessLegalName ?? "";
                                        }
                                        SearchTaxPayerDBContext.dbGSTINMasterList.Add(gSTINMasterList);
                                        // Saved per ID.
                                        SearchTaxPayerDBContext.SaveChanges();
                                    }
                                    else
                                    {
                                        DBGstinMasterList.IsVerified = "Y";
                                        DBGstinMasterList.LegalName = TaxPayerResp?.RespObj?.BusinessLegalName ?? "";
                                        if (!string.IsNullOrEmpty(TaxPayerResp?.RespObj?.TradeName ?? ""))
                                        {
                                            DBGstinMasterList.TraderName = TaxPayerResp?.RespObj?.TradeName ?? "";
                                        }
                                        else
                                        {
                                            DBGstinMasterList.TraderName = TaxPayerResp?.RespObj?.BusinessLegalName ?? "";
                                        }
                                        SearchTaxPayerDBContext.Entry(DBGstinMasterList).State = System.Data.Entity.EntityState.Modified;
                                        // A full-row update written before the status test.
                                        SearchTaxPayerDBContext.SaveChanges();

                                    }
                                    // A null status becomes "" and passes.
                                    var GSTNStatus = TaxPayerResp?.RespObj?.GSTNStatus ?? "";
                                    if (GSTNStatus.ToUpper().Contains("INACTIVE") || GSTNStatus.ToUpper().Contains("CANCEL"))
                                    {
                                        // Only STIN's flag changes. RTIN's result stays as it was.
                                        item.STINValidationFlag = 2;
                                        item.ctlUploadFlag = "V";
                                        ErrorDescription = string.Format("GSTIN Status is {0}", TaxPayerResp?.RespObj?.GSTNStatus ?? "");
                                    }
                                    //If it was not verified in AppServer then it should shows server error
                                }
                                else
                                {
                                    // A failed search leaves STINTradeName and the master
                                    // untouched.
                                    item.STINValidationFlag = 2;
                                    item.ctlUploadFlag = "V";
                                    ErrorDescription = TaxPayerResp.TxnOutcome;
                                }

                                // Both failure paths for STIN are reported here.
                                if (item.STINValidationFlag == 2)
                                {
                                    // Example: RTIN fails with "A" and STIN with "B". ErrorMessage
                                    // becomes "AB", and the error list gets two entries, one under
                                    // each ID.
                                    item.ErrorMessage = item.ErrorMessage + ErrorDescription;
                                    blnValid = false;
                                    // Keyed by the failing STIN with place of supply, unlike the
                                    // B2B schedule, which keys both checks by the buyer ID.
                                    AddErrorToValidationErrorList("EcomB2bDetail", item.STIN, "", item.POS, ErrorDescription, "", "", 0.0);
                                }
                            }
                        }

                        // Decided once after both checks on every row.
                        if (!blnValid)
                        {
                            this.TabEcomOrEcomA.Foreground = System.Windows.Media.Brushes.Red;
                            // TabEcom is the original operator section's tab. The amended blocks
                            // colour TabEcomA.
                            this.TabEcom.Foreground = System.Windows.Media.Brushes.Red;
                            this.tabEcomB2b.Foreground = System.Windows.Media.Brushes.Red;
                            this.sfEcomB2binv.ShowGroupDropArea = true;
                            this.sfEcomB2binv.AutoExpandGroups = false;
                            this.sfEcomB2binv.GroupColumnDescriptions.Clear();
                            // V rows are grouped apart from the others.
                            this.sfEcomB2binv.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                            Group g = null;
                            // The last group in the view is expanded.
                            g = this.sfEcomB2binv.View.Groups[this.sfEcomB2binv.View.Groups.Count - 1] as Group;
                            this.sfEcomB2binv.ExpandGroup(g);
                        }
                        else
                        {
                            // Only the sheet tab is reset. The parent and section may stay red
                            // from other operator sheets.
                            this.tabEcomB2b.Foreground = System.Windows.Media.Brushes.Black;
                            this.sfEcomB2binv.GroupColumnDescriptions.Clear();
                        }


                    }
                    #endregion

                    #region EcomB2cDetail Validation
                    // Progress text for the second original operator sheet.
                    this.ProgressPanel.progressText = "Validating EcomB2cDetail GSTIN...";
                    // The same top tab 15.
                    selectedTabIndex = 15;
                    this.TabEcomOrEcomAMain.SelectedIndex = 0;
                    // Inner index 1 shows the B2c sheet of the original operator section.
                    this.TabSubECOM.SelectedIndex = 1;
                    // This pause happens even if the list is empty.
                    await Task.Delay(200);
                    // Reset so the B2b sheet does not colour this one.
                    blnValid = true;
                    // The sheet tab starts black and turns red only on a failing row.
                    this.tabEcomB2c.Foreground = System.Windows.Media.Brushes.Black;
                    // A null or empty list skips the block and leaves its grouping unchanged.
                    if (DataSource?.EcomB2cDetail?.Count > 0)
                    {
                        if (this.sfEcomB2cinv.GroupColumnDescriptions != null && this.sfEcomB2cinv.GroupColumnDescriptions.Count > 0)
                        {
                            // Earlier grouping on this grid is removed before rechecking.
                            this.sfEcomB2cinv.GroupColumnDescriptions.Clear();

                        }

                        // U rows are skipped. A row with no STIN only has its message cleared.
                        foreach (var item in DataSource?.EcomB2cDetail.Where(x => x.ctlUploadFlag != "U"))
                        {
                            // Cleared for every checked row.
                            item.ErrorMessage = "";

                            // Only STIN is checked on EcomB2c rows.
                            if (!string.IsNullOrEmpty(item.STIN))
                            {
                                // Normalised before the search.
                                TPSearch.SearchGSTIN = item.STIN.Trim().ToUpper();
                                TaxPayerResp = await TPSearch.SearchTaxPayer();

                                if (TaxPayerResp.IsSuccess)
                                {
                                    // A found STIN gets flag 1 unless its status fails.
                                    item.STINValidationFlag = 1;
                                    if (!string.IsNullOrEmpty(TaxPayerResp?.RespObj?.TradeName ?? ""))
                                    {
                                        item.STINTradeName = TaxPayerResp?.RespObj?.TradeName ?? "";
                                    }
                                    else
                                    {
                                        item.STINTradeName = TaxPayerResp?.RespObj?.BusinessLegalName ?? "";
                                    }
                                    // An STIN already saved earlier in the pass, for example from
                                    // the B2b sheet, is updated here.
                                    GSTINMasterList DBGstinMasterList = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == item.STIN.ToUpper().Trim());
                                    if (DBGstinMasterList == null)
                                    {
                                        GSTINMasterList gSTINMasterList = new GSTINMasterList();
                                        gSTINMasterList.TPClientId = TaxPayerID;
                                        // Stored trimmed and upper-cased.
                                        gSTINMasterList.GSTIN = item.STIN.Trim().ToUpper();
                                        gSTINMasterList.IsVerified = "Y";
                                        gSTINMasterList.Category = "Customer";
                                        gSTINMasterList.LegalName = TaxPayerResp?.RespObj?.BusinessLegalName ?? "";
                                        if (!string.IsNullOrEmpty(TaxPayerResp?.RespObj?.TradeName ?? ""))
                                        {
                                            gSTINMasterList.TraderName = TaxPayerResp?.RespObj?.TradeName ?? "";
                                        }
                                        else
                                        {
                                            gSTINMasterList.TraderName = TaxPayerResp?.RespObj?.BusinessLegalName ?? "";
                                        }
                                        SearchTaxPayerDBContext.dbGSTINMasterList.Add(gSTINMasterList);
                                        // Saved per ID.
                                        SearchTaxPayerDBContext.SaveChanges();
                                    }
                                    else
                                    {
                                        DBGstinMasterList.IsVerified = "Y";
                                        DBGstinMasterList.LegalName = TaxPayerResp?.RespObj?.BusinessLegalName ?? "";
                                        if (!string.IsNullOrEmpty(TaxPayerResp?.RespObj?.TradeName ?? ""))
                                        {
                                            DBGstinMasterList.TraderName = TaxPayerResp?.RespObj?.TradeName ?? "";
                                        }
                                        else
                                        {
                                            DBGstinMasterList.TraderName = TaxPayerResp?.RespObj?.BusinessLegalName ?? "";
                                        }
                                        SearchTaxPayerDBContext.Entry(DBGstinMasterList).State = System.Data.Entity.EntityState.Modified;
                                        // A full-row update written before the status test.
                                        SearchTaxPayerDBContext.SaveChanges();

                                    }
                                    // A null status becomes "" and passes.
                                    var GSTNStatus = TaxPayerResp?.RespObj?.GSTNStatus ?? "";
                                    if (GSTNStatus.ToUpper().Contains("INACTIVE") || GSTNStatus.ToUpper().Contains("CANCEL"))
                                    {
                                        // Flag 2 replaces the 1 set above.
                                        item.STINValidationFlag = 2;
                                        item.ctlUploadFlag = "V";
                                        ErrorDescription = string.Format("GSTIN Status is {0}", TaxPayerResp?.RespObj?.GSTNStatus ?? "");
                                    }
                                    //If it was not verified in AppServer then it should shows server error
                                }
                                else
                                {
                                    // A failed search leaves the trade name and master untouched.
                                    item.STINValidationFlag = 2;
                                    item.ctlUploadFlag = "V";
                                    ErrorDescription = TaxPayerResp.TxnOutcome;
                                }

                                // Both failure paths for STIN are reported here.
                                if (item.STINValidationFlag == 2)
                                {
                                    // The only check on the row, so ErrorMessage holds just this
                                    // text.
                                    item.ErrorMessage = item.ErrorMessage + ErrorDescription;
                                    blnValid = false;
                                    // Keyed by STIN with place of supply, like the STIN entry in
                                    // the EcomB2b block.
                                    AddErrorToValidationErrorList("EcomB2cDetail", item.STIN, "", item.POS, ErrorDescription, "", "", 0.0);
                                }
                            }
                        }

                        // Decided once after the loop.
                        if (!blnValid)
                        {
                            this.TabEcomOrEcomA.Foreground = System.Windows.Media.Brushes.Red;
                            // The original operator section tab turns red with the parent and the
                            // sheet.
                            this.TabEcom.Foreground = System.Windows.Media.Brushes.Red;
                            this.tabEcomB2c.Foreground = System.Windows.Media.Brushes.Red;
                            this.sfEcomB2cinv.ShowGroupDropArea = true;
                            this.sfEcomB2cinv.AutoExpandGroups = false;
                            this.sfEcomB2cinv.GroupColumnDescriptions.Clear();
                            // V rows are grouped apart from the others.
                            this.sfEcomB2cinv.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                            Group g = null;
                            // The last group in the view is expanded.
                            g = this.sfEcomB2cinv.View.Groups[this.sfEcomB2cinv.View.Groups.Count - 1] as Group;
                            this.sfEcomB2cinv.ExpandGroup(g);
                        }
                        else
                        {
                            // Only the sheet tab is reset.
                            this.tabEcomB2c.Foreground = System.Windows.Media.Brushes.Black;
                            this.sfEcomB2cinv.GroupColumnDescriptions.Clear();
                        }


                    }
                    #endregion

                    #region EcomUrpToBDetail Validation
                    // Progress text for the third original operator sheet.
                    this.ProgressPanel.progressText = "Validating EcomUrpToBDetail GSTIN...";
                    // The same top tab 15.
                    selectedTabIndex = 15;
                    this.TabEcomOrEcomAMain.SelectedIndex = 0;
                    // Inner index 2 shows the third sheet of the original operator section.
                    this.TabSubECOM.SelectedIndex = 2;
                    // This pause happens even if the list is empty.
                    await Task.Delay(200);
                    // Reset so earlier operator sheets do not colour this one.
                    blnValid = true;
                    // The sheet tab starts black and turns red only on a failing row.
                    this.tabEcomUrp2b.Foreground = System.Windows.Media.Brushes.Black;
                    // A null or empty list skips the block and leaves its grouping unchanged.
                    if (DataSource?.EcomUrpToBDetail?.Count > 0)
                    {
                        if (this.sfEcomUrp2binv.GroupColumnDescriptions != null && this.sfEcomUrp2binv.GroupColumnDescriptions.Count > 0)
                        {
                            // Earlier grouping on this grid is removed before rechecking.
                            this.sfEcomUrp2binv.GroupColumnDescriptions.Clear();

                        }

                        // U rows are skipped. A row with no RTIN only has its message cleared.
                        foreach (var item in DataSource?.EcomUrpToBDetail.Where(x => x.ctlUploadFlag != "U"))
                        {
                            // Cleared for every checked row.
                            item.ErrorMessage = "";
                            // Only RTIN is checked on EcomUrpToB rows.
                            if (!string.IsNullOrEmpty(item.RTIN))
                            {
                                // Normalised before the search.
                                TPSearch.SearchGSTIN = item.RTIN.Trim().ToUpper();
                                TaxPayerResp = await TPSearch.SearchTaxPayer();

                                if (TaxPayerResp.IsSuccess)
                                {
                                    // A found RTIN gets flag 1 unless its status fails.
                                    item.RTINValidationFlag = 1;
                                    if (!string.IsNullOrEmpty(TaxPayerResp?.RespObj?.TradeName ?? ""))
                                    {
                                        item.RTINTradeName = TaxPayerResp?.RespObj?.TradeName ?? "";
                                    }
                                    else
                                    {
                                        item.RTINTradeName = TaxPayerResp?.RespObj?.BusinessLegalName ?? "";
                                    }
                                    // An RTIN already saved earlier in the pass is updated here,
                                    // not inserted again.
                                    GSTINMasterList DBGstinMasterList = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == item.RTIN.ToUpper().Trim());
                                    if (DBGstinMasterList == null)
                                    {
                                        GSTINMasterList gSTINMasterList = new GSTINMasterList();
                                        gSTINMasterList.TPClientId = TaxPayerID;
                                        // Stored trimmed and upper-cased.
                                        gSTINMasterList.GSTIN = item.RTIN.Trim().ToUpper();
                                        gSTINMasterList.IsVerified = "Y";
                                        gSTINMasterList.Category = "Customer";
                                        gSTINMasterList.LegalName = TaxPayerResp?.RespObj?.BusinessLegalName ?? "";
                                        if (!string.IsNullOrEmpty(TaxPayerResp?.RespObj?.TradeName ?? ""))
                                        {
                                            gSTINMasterList.TraderName = TaxPayerResp?.RespObj?.TradeName ?? "";
                                        }
                                        else
                                        {
                                            gSTINMasterList.TraderName = TaxPayerResp?.RespObj?.BusinessLegalName ?? "";
                                        }
                                        SearchTaxPayerDBContext.dbGSTINMasterList.Add(gSTINMasterList);
                                        // Saved per ID.
                                        SearchTaxPayerDBContext.SaveChanges();
                                    }
                                    else
                                    {
                                        DBGstinMasterList.IsVerified = "Y";
                                        DBGstinMasterList.LegalName = TaxPayerResp?.RespObj?.BusinessLegalName ?? "";
                                        if (!string.IsNullOrEmpty(TaxPayerResp?.RespObj?.TradeName ?? ""))
                                        {
                                            DBGstinMasterList.TraderName = TaxPayerResp?.RespObj?.TradeName ?? "";
                                        }
                                        else
                                        {
                                            DBGstinMasterList.TraderName = TaxPayerResp?.RespObj?.BusinessLegalName ?? "";
                                        }
                                        SearchTaxPayerDBContext.Entry(DBGstinMasterList).State = System.Data.Entity.EntityState.Modified;
                                        // A full-row update written before the status test.
                                        SearchTaxPayerDBContext.SaveChanges();
                                    }
                                    // A null status becomes "" and passes.
                                    var GSTNStatus = TaxPayerResp?.RespObj?.GSTNStatus ?? "";
                                    if (GSTNStatus.ToUpper().Contains("INACTIVE") || GSTNStatus.ToUpper().Contains("CANCEL"))
                                    {
                                        // Flag 2 replaces the 1 set above.
                                        item.RTINValidationFlag = 2;
                                        item.ctlUploadFlag = "V";
                                        ErrorDescription = string.Format("GSTIN Status is {0}", TaxPayerResp?.RespObj?.GSTNStatus ?? "");
                                    }
                                    //If it was not verified in AppServer then it should shows server error
                                }
                                else
                                {
                                    // A failed search leaves RTINTradeName and the master
                                    // untouched.
                                    item.RTINValidationFlag = 2;
                                    item.ctlUploadFlag = "V";
                                    ErrorDescription = TaxPayerResp.TxnOutcome;
                                }

                                // Both failure paths for RTIN are reported here.
                                if (item.RTINValidationFlag == 2)
                                {
                                    // The only check on the row, so ErrorMessage holds just this
                                    // text.
                                    item.ErrorMessage = item.ErrorMessage + ErrorDescription;
                                    blnValid = false;
                                    // Keyed by RTIN with place of supply.
                                    AddErrorToValidationErrorList("EcomUrpToBDetail", item.RTIN, "", item.POS, ErrorDescription, "", "", 0.0);
                                }
                            }
                        }

                        // Decided once after the loop.
                        if (!blnValid)
                        {
                            this.TabEcomOrEcomA.Foreground = System.Windows.Media.Brushes.Red;
                            // The original operator section tab turns red with the parent and this
                            // sheet.
                            this.TabEcom.Foreground = System.Windows.Media.Brushes.Red;
                            this.tabEcomUrp2b.Foreground = System.Windows.Media.Brushes.Red;
                            this.sfEcomUrp2binv.ShowGroupDropArea = true;
                            this.sfEcomUrp2binv.AutoExpandGroups = false;
                            this.sfEcomUrp2binv.GroupColumnDescriptions.Clear();
                            // V rows are grouped apart from the others.
                            this.sfEcomUrp2binv.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                            Group g = null;
                            // The last group in the view is expanded.
                            g = this.sfEcomUrp2binv.View.Groups[this.sfEcomUrp2binv.View.Groups.Count - 1] as Group;
                            this.sfEcomUrp2binv.ExpandGroup(g);
                        }
                        else
                        {
                            // Only the sheet tab is reset.
                            this.tabEcomUrp2b.Foreground = System.Windows.Media.Brushes.Black;
                            this.sfEcomUrp2binv.GroupColumnDescriptions.Clear();
                        }


                    }
                    #endregion

                   
                    #region EcomB2baDetail Validation
                    this.ProgressPanel.progressText = "Validating EcomB2bDetail GSTIN...";
                    // The same top tab 15. The amended section is chosen next.
                    selectedTabIndex = 15;
                    // The amended section is inner index 1 under top tab 15.
                    this.TabEcomOrEcomAMain.SelectedIndex = 1;
                    // Index 0 of the amended operator section shows its B2ba sheet.
                    this.TabSubECOMA.SelectedIndex = 0;
                    // This pause happens even if the list is empty.
                    await Task.Delay(200);
                    // Reset so the original operator sheets do not colour this one.
                    blnValid = true;
                    // The sheet tab starts black and turns red only on a failing row.
                    this.tabEcomB2ba.Foreground = System.Windows.Media.Brushes.Black;
                    // A null or empty list skips the block and leaves its grouping unchanged.
                    if (DataSource?.EcomB2baDetail?.Count > 0)
                    {
                        if (this.sfEcomB2bainv.GroupColumnDescriptions != null && this.sfEcomB2bainv.GroupColumnDescriptions.Count > 0)
                        {
                            // Earlier grouping on this grid is removed before rechecking.
                            this.sfEcomB2bainv.GroupColumnDescriptions.Clear();

                        }

                        // Amended operator B2B rows check RTIN and then STIN, like the original
                        // EcomB2b block.
                        foreach (var item in DataSource?.EcomB2baDetail.Where(x => x.ctlUploadFlag != "U"))
                        {
                            // Cleared once per row, before both checks.
                            item.ErrorMessage = "";

                            if (!string.IsNullOrEmpty(item.RTIN))
                            {
                                // Normalised before the search.
                                TPSearch.SearchGSTIN = item.RTIN.Trim().ToUpper();
                                TaxPayerResp = await TPSearch.SearchTaxPayer();

                                if (TaxPayerResp.IsSuccess)
                                {
                                    // A found RTIN gets flag 1 unless its status fails.
                                    item.RTINValidationFlag = 1;
                                    if (!string.IsNullOrEmpty(TaxPayerResp?.RespObj?.TradeName ?? ""))
                                    {
                                        item.RTINTradeName = TaxPayerResp?.RespObj?.TradeName ?? "";
                                    }
                                    else
                                    {
                                        item.RTINTradeName = TaxPayerResp?.RespObj?.BusinessLegalName ?? "";
                                    }
                                    // An RTIN already saved earlier in the pass is updated here.
                                    GSTINMasterList DBGstinMasterList = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == item.RTIN.ToUpper().Trim());
                                    if (DBGstinMasterList == null)
                                    {
                                        GSTINMasterList gSTINMasterList = new GSTINMasterList();
                                        gSTINMasterList.TPClientId = TaxPayerID;
                                        // Stored trimmed and upper-cased.
                                        gSTINMasterList.GSTIN = item.RTIN.Trim().ToUpper();
                                        gSTINMasterList.IsVerified = "Y";
                                        gSTINMasterList.Category = "Customer";
                                        gSTINMasterList.LegalName = TaxPayerResp?.RespObj?.BusinessLegalName ?? "";
                                        if (!string.IsNullOrEmpty(TaxPayerResp?.RespObj?.TradeName ?? ""))
                                        {
                                            gSTINMasterList.TraderName = TaxPayerResp?.RespObj?.TradeName ?? "";
                                        }
                                        else
                                        {
                                            gSTINMasterList.TraderName = TaxPayerResp?.RespObj?.BusinessLegalName ?? "";
                                        }
                                        SearchTaxPayerDBContext.dbGSTINMasterList.Add(gSTINMasterList);
                                        // Saved per ID, so the STIN check below finds this row if
                                        // both IDs are equal.
                                        SearchTaxPayerDBContext.SaveChanges();
                                    }
                                    else
                                    {
                                        DBGstinMasterList.IsVerified = "Y";
                                        DBGstinMasterList.LegalName = TaxPayerResp?.RespObj?.BusinessLegalName ?? "";
                                        if (!string.IsNullOrEmpty(TaxPayerResp?.RespObj?.TradeName ?? ""))
                                        {
                                            DBGstinMasterList.TraderName = TaxPayerResp?.RespObj?.TradeName ?? "";
                                        }
                                        else
                                        {
                                            DBGstinMasterList.TraderName = TaxPayerResp?.RespObj?.BusinessLegalName ?? "";
                                        }
                                        SearchTaxPayerDBContext.Entry(DBGstinMasterList).State = System.Data.Entity.EntityState.Modified;
                                        // A full-row update written before the status test.
                                        SearchTaxPayerDBContext.SaveChanges();

                                    }
                                    // A null status becomes "" and passes.
                                    var GSTNStatus = TaxPayerResp?.RespObj?.GSTNStatus ?? "";
                                    if (GSTNStatus.ToUpper().Contains("INACTIVE") || GSTNStatus.ToUpper().Contains("CANCEL"))
                                    {
                                        // Flag 2 replaces the 1 set above.
                                        item.RTINValidationFlag = 2;
                                        item.ctlUploadFlag = "V";
                                        ErrorDescription = string.Format("GSTIN Status is {0}", TaxPayerResp?.RespObj?.GSTNStatus ?? "");
                                    }
                                    //If it was not verified in AppServer then it should shows server error
                                }
                                else
                                {
                                    // A failed search leaves the trade name and master untouched.
                                    item.RTINValidationFlag = 2;
                                    item.ctlUploadFlag = "V";
                                    ErrorDescription = TaxPayerResp.TxnOutcome;
                                }

                                // Both failure paths for RTIN are reported here.
                                if (item.RTINValidationFlag == 2)
                                {
                                    // The first failure text on the row. A STIN failure is
                                    // appended after it.
                                    item.ErrorMessage = item.ErrorMessage + ErrorDescription;
                                    blnValid = false;
                                    AddErrorToValidationErrorList("EcomB2bDetail", item.RTIN, "", item.POS, ErrorDescription, "", "", 0.0);
                                }
                            }

                            // STIN is checked after RTIN whatever RTIN's result.
                            if (!string.IsNullOrEmpty(item.STIN))
                            {
                                // Normalised before the search.
                                TPSearch.SearchGSTIN = item.STIN.Trim().ToUpper();
                                TaxPayerResp = await TPSearch.SearchTaxPayer();

                                if (TaxPayerResp.IsSuccess)
                                {
                                    // STIN's own flag, independent of RTIN's.
                                    item.STINValidationFlag = 1;
                                    if (!string.IsNullOrEmpty(TaxPayerResp?.RespObj?.TradeName ?? ""))
                                    {
                                        item.STINTradeName = TaxPayerResp?.RespObj?.TradeName ?? "";
                                    }
                                    else
                                    {
                                        item.STINTradeName = TaxPayerResp?.RespObj?.BusinessLegalName ?? "";
                                    }
                                    // If STIN equals RTIN on this row, the save above makes this
                                    // lookup take the update branch.
                                    GSTINMasterList DBGstinMasterList = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == item.STIN.ToUpper().Trim());
                                    if (DBGstinMasterList == null)
                                    {
                                        GSTINMasterList gSTINMasterList = new GSTINMasterList();
                                        gSTINMasterList.TPClientId = TaxPayerID;
                                        // Stored trimmed and upper-cased.
                                        gSTINMasterList.GSTIN = item.STIN.Trim().ToUpper();
                                        gSTINMasterList.IsVerified = "Y";
                                        gSTINMasterList.Category = "Customer";
                                        gSTINMasterList.LegalName = TaxPayerResp?.RespObj?.BusinessLegalName ?? "";
                                        if (!string.IsNullOrEmpty(TaxPayerResp?.RespObj?.TradeName ?? ""))
                                        {
                                            gSTINMasterList.TraderName = TaxPayerResp?.RespObj?.TradeName ?? "";
                                        }
                                        else
                                        {
                                            gSTINMasterList.TraderName = TaxPayerResp?.RespObj?.BusinessLegalName ?? "";
                                        }
                                        SearchTaxPayerDBContext.dbGSTINMasterList.Add(gSTINMasterList);
                                        // Saved per ID.
                                        SearchTaxPayerDBContext.SaveChanges();
                                    }
                                    else
                                    {
                                        DBGstinMasterList.IsVerified = "Y";
                                        DBGstinMasterList.LegalName = TaxPayerResp?.RespObj?.BusinessLegalName ?? "";
                                        if (!string.IsNullOrEmpty(TaxPayerResp?.RespObj?.TradeName ?? ""))
                                        {
                                            DBGstinMasterList.TraderName = TaxPayerResp?.RespObj?.TradeName ?? "";
                                        }
                                        else
                                        {
                                            DBGstinMasterList.TraderName = TaxPayerResp?.RespObj?.BusinessLegalName ?? "";
                                        }
                                        SearchTaxPayerDBContext.Entry(DBGstinMasterList).State = System.Data.Entity.EntityState.Modified;
                                        // A full-row update written before the status test.
                                        SearchTaxPayerDBContext.SaveChanges();

                                    }
                                    // A null status becomes "" and passes.
                                    var GSTNStatus = TaxPayerResp?.RespObj?.GSTNStatus ?? "";
                                    if (GSTNStatus.ToUpper().Contains("INACTIVE") || GSTNStatus.ToUpper().Contains("CANCEL"))
                                    {
                                        // Only STIN's flag changes.
                                        item.STINValidationFlag = 2;
                                        item.ctlUploadFlag = "V";
                                        ErrorDescription = string.Format("GSTIN Status is {0}", TaxPayerResp?.RespObj?.GSTNStatus ?? "");
                                    }
                                    //If it was not verified in AppServer then it should shows server error
                                }
                                else
                                {
                                    // A failed search leaves STINTradeName and the master
                                    // untouched.
                                    item.STINValidationFlag = 2;
                                    item.ctlUploadFlag = "V";
                                    ErrorDescription = TaxPayerResp.TxnOutcome;
                                }

                                // Both failure paths for STIN are reported here.
                                if (item.STINValidationFlag == 2)
                                {
                                    // Appended after any RTIN failure text, with no separator.
                                    item.ErrorMessage = item.ErrorMessage + ErrorDescription;
                                    blnValid = false;
                                    // Keyed by the failing STIN with place of supply.
                                    AddErrorToValidationErrorList("EcomB2baDetail", item.STIN, "", item.POS, ErrorDescription, "", "", 0.0);
                                }
                            }
                        }

                        // Decided once after both checks on every row.
                        if (!blnValid)
                        {
                            this.TabEcomOrEcomA.Foreground = System.Windows.Media.Brushes.Red;
                            // TabEcomA, the amended section's tab, turns red here rather than
                            // TabEcom.
                            this.TabEcomA.Foreground = System.Windows.Media.Brushes.Red;
                            this.tabEcomB2ba.Foreground = System.Windows.Media.Brushes.Red;
                            this.sfEcomB2bainv.ShowGroupDropArea = true;
                            this.sfEcomB2bainv.AutoExpandGroups = false;
                            this.sfEcomB2bainv.GroupColumnDescriptions.Clear();
                            // V rows are grouped apart from the others.
                            this.sfEcomB2bainv.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                            Group g = null;
                            // The last group in the view is expanded.
                            g = this.sfEcomB2bainv.View.Groups[this.sfEcomB2bainv.View.Groups.Count - 1] as Group;
                            this.sfEcomB2bainv.ExpandGroup(g);
                        }
                        else
                        {
                            // Only the sheet tab is reset.
                            this.tabEcomB2ba.Foreground = System.Windows.Media.Brushes.Black;
                            this.sfEcomB2bainv.GroupColumnDescriptions.Clear();
                        }


                    }
                    #endregion

                    #region EcomB2caDetail Validation
                    // Progress text for the amended B2ca sheet.
                    this.ProgressPanel.progressText = "Validating EcomB2caDetail GSTIN...";
                    // The same top tab 15.
                    selectedTabIndex = 15;
                    // Outer index 1 keeps the amended operator section selected.
                    this.TabEcomOrEcomAMain.SelectedIndex = 1;
                    // B2CA is the third sheet (index 2) of the amended section, yet it is checked
                    // before the URP-to-B amended sheet, which is the second (index 1).
                    this.TabSubECOMA.SelectedIndex = 2;
                    // This pause happens even if the list is empty.
                    await Task.Delay(200);
                    // Reset so the amended B2ba sheet does not colour this one.
                    blnValid = true;
                    // The sheet tab starts black and turns red only on a failing row.
                    this.tabEcomB2ca.Foreground = System.Windows.Media.Brushes.Black;
                    // A null or empty list skips the block and leaves its grouping unchanged.
                    if (DataSource?.EcomB2caDetail?.Count > 0)
                    {
                        if (this.sfEcomB2cainv.GroupColumnDescriptions != null && this.sfEcomB2cainv.GroupColumnDescriptions.Count > 0)
                        {
                            // Earlier grouping on this grid is removed before rechecking.
                            this.sfEcomB2cainv.GroupColumnDescriptions.Clear();

                        }

                        // U rows are skipped. A row with no STIN only has its message cleared.
                        foreach (var item in DataSource?.EcomB2caDetail.Where(x => x.ctlUploadFlag != "U"))
                        {
                            // Cleared for every checked row.
                            item.ErrorMessage = "";

                            if (!string.IsNullOrEmpty(item.STIN))
                            {
                                // Normalised before the search.
                                TPSearch.SearchGSTIN = item.STIN.Trim().ToUpper();
                                TaxPayerResp = await TPSearch.SearchTaxPayer();

                                if (TaxPayerResp.IsSuccess)
                                {
                                    // A found STIN gets flag 1 unless its status fails.
                                    item.STINValidationFlag = 1;
                                    if (!string.IsNullOrEmpty(TaxPayerResp?.RespObj?.TradeName ?? ""))
                                    {
                                        item.STINTradeName = TaxPayerResp?.RespObj?.TradeName ?? "";
                                    }
                                    else
                                    {
                                        item.STINTradeName = TaxPayerResp?.RespObj?.BusinessLegalName ?? "";
                                    }
                                    // An STIN already saved earlier in the pass is updated here.
                                    GSTINMasterList DBGstinMasterList = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == item.STIN.ToUpper().Trim());
                                    if (DBGstinMasterList == null)
                                    {
                                        GSTINMasterList gSTINMasterList = new GSTINMasterList();
                                        gSTINMasterList.TPClientId = TaxPayerID;
                                        // Stored trimmed and upper-cased.
                                        gSTINMasterList.GSTIN = item.STIN.Trim().ToUpper();
                                        gSTINMasterList.IsVerified = "Y";
                                        gSTINMasterList.Category = "Customer";
                                        gSTINMasterList.LegalName = TaxPayerResp?.RespObj?.BusinessLegalName ?? "";
                                        if (!string.IsNullOrEmpty(TaxPayerResp?.RespObj?.TradeName ?? ""))
                                        {
                                            gSTINMasterList.TraderName = TaxPayerResp?.RespObj?.TradeName ?? "";
                                        }
                                        else
                                        {
                                            gSTINMasterList.TraderName = TaxPayerResp?.RespObj?.BusinessLegalName ?? "";
                                        }
                                        SearchTaxPayerDBContext.dbGSTINMasterList.Add(gSTINMasterList);
                                        // Saved per ID.
                                        SearchTaxPayerDBContext.SaveChanges();
                                    }
                                    else
                                    {
                                        DBGstinMasterList.IsVerified = "Y";
                                        DBGstinMasterList.LegalName = TaxPayerResp?.RespObj?.BusinessLegalName ?? "";
                                        if (!string.IsNullOrEmpty(TaxPayerResp?.RespObj?.TradeName ?? ""))
                                        {
                                            DBGstinMasterList.TraderName = TaxPayerResp?.RespObj?.TradeName ?? "";
                                        }
                                        else
                                        {
                                            DBGstinMasterList.TraderName = TaxPayerResp?.RespObj?.BusinessLegalName ?? "";
                                        }
                                        SearchTaxPayerDBContext.Entry(DBGstinMasterList).State = System.Data.Entity.EntityState.Modified;
                                        // A full-row update written before the status test.
                                        SearchTaxPayerDBContext.SaveChanges();

                                    }
                                    // A null status becomes "" and passes.
                                    var GSTNStatus = TaxPayerResp?.RespObj?.GSTNStatus ?? "";
                                    if (GSTNStatus.ToUpper().Contains("INACTIVE") || GSTNStatus.ToUpper().Contains("CANCEL"))
                                    {
                                        // Flag 2 replaces the 1 set above.
                                        item.STINValidationFlag = 2;
                                        item.ctlUploadFlag = "V";
                                        ErrorDescription = string.Format("GSTIN Status is {0}", TaxPayerResp?.RespObj?.GSTNStatus ?? "");
                                    }
                                    //If it was not verified in AppServer then it should shows server error
                                }
                                else
                                {
                                    // A failed search leaves the trade name and master untouched.
                                    item.STINValidationFlag = 2;
                                    item.ctlUploadFlag = "V";
                                    ErrorDescription = TaxPayerResp.TxnOutcome;
                                }

                                // Both failure paths for STIN are reported here.
                                if (item.STINValidationFlag == 2)
                                {
                                    // The only check on the row, so ErrorMessage holds just this
                                    // text.
                                    item.ErrorMessage = item.ErrorMessage + ErrorDescription;
                                    blnValid = false;
                                    // Keyed by STIN with place of supply.
                                    AddErrorToValidationErrorList("EcomB2caDetail", item.STIN, "", item.POS, ErrorDescription, "", "", 0.0);
                                }
                            }
                        }

                        // Decided once after the loop.
                        if (!blnValid)
                        {
                            this.TabEcomOrEcomA.Foreground = System.Windows.Media.Brushes.Red;
                            // The amended operator section tab turns red with the parent and this
                            // sheet.
                            this.TabEcomA.Foreground = System.Windows.Media.Brushes.Red;
                            this.tabEcomB2ca.Foreground = System.Windows.Media.Brushes.Red;
                            this.sfEcomB2cainv.ShowGroupDropArea = true;
                            this.sfEcomB2cainv.AutoExpandGroups = false;
                            this.sfEcomB2cainv.GroupColumnDescriptions.Clear();
                            // V rows are grouped apart from the others.
                            this.sfEcomB2cainv.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                            Group g = null;
                            // The last group in the view is expanded.
                            g = this.sfEcomB2cainv.View.Groups[this.sfEcomB2cainv.View.Groups.Count - 1] as Group;
                            this.sfEcomB2cainv.ExpandGroup(g);
                        }
                        else
                        {
                            // Only the sheet tab is reset.
                            this.tabEcomB2ca.Foreground = System.Windows.Media.Brushes.Black;
                            this.sfEcomB2cainv.GroupColumnDescriptions.Clear();
                        }


                    }
                    #endregion

                    #region EcomUrpToBaDetail Validation
                    // Progress text for the last schedule of the pass.
                    this.ProgressPanel.progressText = "Validating EcomUrpToBaDetail GSTIN...";
                    // The same top tab 15.
                    selectedTabIndex = 15;
                    // Outer index 1 keeps the amended operator section selected.
                    this.TabEcomOrEcomAMain.SelectedIndex = 1;
                    // Inner index 1 shows the amended URP-to-B sheet, which is checked last.
                    this.TabSubECOMA.SelectedIndex = 1;
                    // This pause happens even if the list is empty.
                    await Task.Delay(200);
                    // Reset so earlier amended sheets do not colour this one.
                    blnValid = true;
                    // The sheet tab starts black and turns red only on a failing row.
                    this.tabEcomUrp2ba.Foreground = System.Windows.Media.Brushes.Black;
                    // A null or empty list skips the block and leaves its grouping unchanged.
                    if (DataSource?.EcomUrpToBaDetail?.Count > 0)
                    {
                        if (this.sfEcomUrp2bainv.GroupColumnDescriptions != null && this.sfEcomUrp2bainv.GroupColumnDescriptions.Count > 0)
                        {
                            // Earlier grouping on this grid is removed before rechecking.
                            this.sfEcomUrp2bainv.GroupColumnDescriptions.Clear();

                        }

                        // U rows are skipped. A row with no RTIN only has its message cleared.
                        foreach (var item in DataSource?.EcomUrpToBaDetail.Where(x => x.ctlUploadFlag != "U"))
                        {
                            // Cleared for every checked row.
                            item.ErrorMessage = "";
                            if (!string.IsNullOrEmpty(item.RTIN))
                            {
                                // Normalised before the search.
                                TPSearch.SearchGSTIN = item.RTIN.Trim().ToUpper();
                                TaxPayerResp = await TPSearch.SearchTaxPayer();

                                if (TaxPayerResp.IsSuccess)
                                {
                                    // A found RTIN gets flag 1 unless its status fails.
                                    item.RTINValidationFlag = 1;
                                    if (!string.IsNullOrEmpty(TaxPayerResp?.RespObj?.TradeName ?? ""))
                                    {
                                        item.RTINTradeName = TaxPayerResp?.RespObj?.TradeName ?? "";
                                    }
                                    else
                                    {
                                        item.RTINTradeName = TaxPayerResp?.RespObj?.BusinessLegalName ?? "";
                                    }
                                    // An RTIN already saved earlier in the pass, for example from
                                    // the original URP-to-B sheet, is updated here.
                                    GSTINMasterList DBGstinMasterList = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == item.RTIN.ToUpper().Trim());
                                    if (DBGstinMasterList == null)
                                    {
                                        GSTINMasterList gSTINMasterList = new GSTINMasterList();
                                        gSTINMasterList.TPClientId = TaxPayerID;
                                        // Stored trimmed and upper-cased.
                                        gSTINMasterList.GSTIN = item.RTIN.Trim().ToUpper();
                                        gSTINMasterList.IsVerified = "Y";
                                        gSTINMasterList.Category = "Customer";
                                        gSTINMasterList.LegalName = TaxPayerResp?.RespObj?.BusinessLegalName ?? "";
                                        if (!string.IsNullOrEmpty(TaxPayerResp?.RespObj?.TradeName ?? ""))
                                        {
                                            gSTINMasterList.TraderName = TaxPayerResp?.RespObj?.TradeName ?? "";
                                        }
                                        else
                                        {
                                            gSTINMasterList.TraderName = TaxPayerResp?.RespObj?.BusinessLegalName ?? "";
                                        }
                                        SearchTaxPayerDBContext.dbGSTINMasterList.Add(gSTINMasterList);
                                        // Saved per ID.
                                        SearchTaxPayerDBContext.SaveChanges();
                                    }
                                    else
                                    {
                                        DBGstinMasterList.IsVerified = "Y";
                                        DBGstinMasterList.LegalName = TaxPayerResp?.RespObj?.BusinessLegalName ?? "";
                                        if (!string.IsNullOrEmpty(TaxPayerResp?.RespObj?.TradeName ?? ""))
                                        {
                                            DBGstinMasterList.TraderName = TaxPayerResp?.RespObj?.TradeName ?? "";
                                        }
                                        else
                                        {
                                            DBGstinMasterList.TraderName = TaxPayerResp?.RespObj?.BusinessLegalName ?? "";
                                        }
                                        SearchTaxPayerDBContext.Entry(DBGstinMasterList).State = System.Data.Entity.EntityState.Modified;
                                        // A full-row update written before the status test.
                                        SearchTaxPayerDBContext.SaveChanges();
                                    }
                                    // A null status becomes "" and passes.
                                    var GSTNStatus = TaxPayerResp?.RespObj?.GSTNStatus ?? "";
                                    if (GSTNStatus.ToUpper().Contains("INACTIVE") || GSTNStatus.ToUpper().Contains("CANCEL"))
                                    {
                                        // Flag 2 replaces the 1 set above.
                                        item.RTINValidationFlag = 2;
                                        item.ctlUploadFlag = "V";
                                        ErrorDescription = string.Format("GSTIN Status is {0}", TaxPayerResp?.RespObj?.GSTNStatus ?? "");
                                    }
                                    //If it was not verified in AppServer then it should shows server error
                                }
                                else
                                {
                                    // A failed search leaves RTINTradeName and the master
                                    // untouched.
                                    item.RTINValidationFlag = 2;
                                    item.ctlUploadFlag = "V";
                                    ErrorDescription = TaxPayerResp.TxnOutcome;
                                }

                                // Both failure paths for RTIN are reported here.
                                if (item.RTINValidationFlag == 2)
                                {
                                    // The only check on the row, so ErrorMessage holds just this
                                    // text.
                                    item.ErrorMessage = item.ErrorMessage + ErrorDescription;
                                    blnValid = false;
                                    // Keyed by RTIN with place of supply.
                                    AddErrorToValidationErrorList("EcomUrpToBaDetail", item.RTIN, "", item.POS, ErrorDescription, "", "", 0.0);
                                }
                            }
                        }

                        // Decided once after the loop. This is the last grouping decision of the
                        // pass.
                        if (!blnValid)
                        {
                            this.TabEcomOrEcomA.Foreground = System.Windows.Media.Brushes.Red;
                            // The amended operator section tab turns red with the parent and this
                            // sheet.
                            this.TabEcomA.Foreground = System.Windows.Media.Brushes.Red;
                            this.tabEcomUrp2ba.Foreground = System.Windows.Media.Brushes.Red;
                            this.sfEcomUrp2bainv.ShowGroupDropArea = true;
                            this.sfEcomUrp2bainv.AutoExpandGroups = false;
                            this.sfEcomUrp2bainv.GroupColumnDescriptions.Clear();
                            // V rows are grouped apart from the others.
                            this.sfEcomUrp2bainv.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                            Group g = null;
                            // The last group in the view is expanded.
                            g = this.sfEcomUrp2bainv.View.Groups[this.sfEcomUrp2bainv.View.Groups.Count - 1] as Group;
                            this.sfEcomUrp2bainv.ExpandGroup(g);
                        }
                        else
                        {
                            // This is the last block of the pass. After it, control leaves the
                            // e-commerce branch and sets the final tab index.
                            this.tabEcomUrp2ba.Foreground = System.Windows.Media.Brushes.Black;
                            this.sfEcomUrp2bainv.GroupColumnDescriptions.Clear();
                        }


                    }
                    #endregion
                }

                // Set only when every schedule finished without an exception.
                selectedTabIndex = 17;

            }
            catch (Exception ex)
            {
                // An exception ends the whole pass. Remaining rows and schedules are left
                // unchecked, rows already handled keep their flags and messages, and master rows
                // already saved stay in the database because each was saved on its own.
                // selectedTabIndex stays on the schedule that was being checked.
                Logger.DBError(ex, this.ProgressPanel);
            }
            // Reached after the catch too, because the catch does not rethrow.
            InProgress = false;
        }
        #endregion
    }
}
