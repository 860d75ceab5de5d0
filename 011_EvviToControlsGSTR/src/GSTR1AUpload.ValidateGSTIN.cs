/*
 * Checks each counterparty GSTIN in the upload grids against the taxpayer search service, one
 * section at a time: B2B, B2BA, B2CL, B2CLA, B2CS, B2CSA, CDNR and CDNRA, then the
 * supplier-through-e-commerce and e-commerce tables when the corporate version shows the
 * e-commerce schedule. Each section switches the UI to its tab, yields for a moment, then walks
 * the rows whose ctlUploadFlag is not "U" and awaits one lookup per non-empty GSTIN column, in
 * sequence. A successful lookup stores a display name on the row and inserts or refreshes a
 * verified row in dbGSTINMasterList for the current TaxPayerID. A failed lookup, or a status
 * containing INACTIVE or CANCEL, sets the column's flag to 2, marks the row "V", appends the text
 * to ErrorMessage and adds an entry through AddErrorToValidationErrorList. After each section, a
 * failure turns its tabs red and groups its grid by ctlUploadFlag, while InProgress brackets the
 * whole run.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Linq;
using System.IO.Compression;
using EvviTo.Controls.Common;
using EvviTo.Core;
using System.Threading.Tasks;
using Syncfusion.Data;
using System.Data;
using System.Data.OleDb;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR1AUpload : ApiUCBase
    {
        /// <summary>
        /// Runs every section in a fixed order and returns nothing; its results are the row flags,
        /// display names and ErrorMessage text, the entries added to the validation error list, the
        /// tab colours and the grid grouping. Each await resumes on the context that started the
        /// method, and the method touches WPF controls between lookups, so it has to be started
        /// from the UI thread. Exceptions are caught and logged inside the method, so a caller
        /// awaiting the task cannot tell from the task alone whether every section ran.
        /// </summary>
        private async Task ValidateGSTIN()
        {
            // InProgress stays true for the whole run. It is cleared only after the try/catch, so
            // a logged exception still releases it.
            InProgress = true;
            // This text is visible only briefly, because the first section replaces it with its
            // own label before any lookup is made.
            ProgressPanel.progressText = "Validating GSTIN...";
            try
            {
                // One search object serves every lookup in the run. Each use assigns SearchGSTIN
                // and then awaits SearchTaxPayer(), so the property has to be set immediately
                // before each call. The calls also have to stay one after another, never
                // overlapped, because they share this instance.
                var TPSearch = new SearchTaxpayer();
                // The search object gets the same database context that the master-list inserts
                // and updates below write to.
                TPSearch.DatabaseContext = this.SearchTaxPayerDBContext;
                TPSearch.GstSession = this.GstSession;
                // Holds only the most recent lookup's response. Every read below comes after an
                // assignment in the same block, so no check ever reads the response for a
                // different GSTIN.
                var objResponse = new EvviTo.API.TxnRespWithObj<SearchTaxPayer>();
                // Shared by all sections and rows. Each path that sets a validation flag to 2
                // assigns this variable in the same step, so whenever a flag is 2, the text
                // appended and logged belongs to that lookup and never to an earlier row.
                string ErrorDescription = "";

                // B2B
                TabB2BOrB2BA.Foreground = System.Windows.Media.Brushes.Black;
                // The parent tab is reset to black just above, once for B2B and B2BA together.
                // B2BA does not reset it, so a red left by a failing B2B survives B2BA, and the
                // parent ends red if either child failed.
                ProgressPanel.progressText = "Validating B2B GSTIN...";
                // Both tab selections are set before the delay, so the switch to this section is
                // requested before its rows change. B2B uses sub-tab 0, and B2BA later uses
                // sub-tab 1 of the same control with the same selectedTabIndex value.
                selectedTabIndex = 3;
                TabB2BOrB2BAMain.SelectedIndex = 0;
                // Awaiting the delay gives up the UI thread for 200 ms, so pending UI work such as
                // the tab switch and the new progress text can run before the first lookup. Every
                // section repeats this, so it adds at least 200 ms per section even when the
                // section has no rows.
                await Task.Delay(200);
                // blnValid belongs to the current section only: it is set back to true at the
                // start of each section and cleared by any failing GSTIN. For example, with three
                // rows where only the second fails it reads true, false, false, so the section
                // ends red even though the third row passed.
                bool blnValid = true;
                // The section's own tab is made black before the row check, so a section with no
                // rows also ends black.
                TabB2B.Foreground = System.Windows.Media.Brushes.Black;
                // The null-conditional chain gives null when DataSource or B2BInvs is null, and
                // null > 0 is false, so a missing or empty collection skips the whole block. This
                // guard is also why DataSource?.B2BInvs in the foreach below never yields null.
                if (this.DataSource?.B2BInvs?.Count > 0)
                {
                    // Removes grouping left from an earlier run before any row's flags change. The
                    // grouping is rebuilt after the loop only if the section fails.
                    if (sfb2binv.GroupColumnDescriptions != null && sfb2binv.GroupColumnDescriptions.Count > 0)
                        sfb2binv.GroupColumnDescriptions.Clear();

                    // Rows flagged "U" are skipped completely: no lookup is made and their flags
                    // and ErrorMessage stay untouched. A row that fails here becomes "V", which
                    // the filter does not exclude, so a later run looks it up again.
                    foreach (var item in this.DataSource?.B2BInvs.Where(x => x.ctlUploadFlag != "U"))
                    {
                        // ErrorMessage is cleared once per row, before both the CTIN and the
                        // EcomCTIN checks. A row that fails both ends with the two texts joined
                        // directly, for example the CTIN outcome followed by "EcomCTIN -" and the
                        // second outcome.
                        item.ErrorMessage = "";

                        // A null or empty CTIN is not looked up and leaves CtinValidationFlag as
                        // it was, so no error is recorded for that column.
                        if (!string.IsNullOrEmpty(item.CTIN))
                        {
                            // Trimming and upper-casing means " abc12 " and "ABC12" query the same
                            // value; the row's own CTIN keeps the text as it was entered.
                            TPSearch.SearchGSTIN = item.CTIN.Trim().ToUpper();
                            // Each await here is one service call made in sequence. Nothing in
                            // this method remembers earlier answers, so a GSTIN that appears on
                            // ten rows is looked up ten times, and the run takes one call per
                            // non-empty GSTIN field.
                            objResponse = await TPSearch.SearchTaxPayer();
                            // IsSuccess only means the lookup returned a record. The status test
                            // further down can still turn a successful lookup into a failure.
                            if (objResponse.IsSuccess)
                            {
                                // Flag 1 is set first and is replaced by 2 below if the returned
                                // status is inactive or cancelled. The test after the branches
                                // reads whichever value is left.
                                item.CtinValidationFlag = 1;
                                // The row's display name prefers TradeName and falls back to
                                // BusinessLegalName. Every read uses ?? "", so a missing response
                                // object or field gives an empty name instead of null. For
                                // example, an empty TradeName with a legal name of "X Ltd" stores
                                // "X Ltd".
                                if (!string.IsNullOrEmpty(objResponse?.RespObj?.TradeName ?? ""))
                                    item.CTINTradeName = objResponse?.RespObj?.TradeName ?? "";
                                else
                                    item.CTINTradeName = objResponse?.RespObj?.BusinessLegalName ?? "";

                                // Finds the master row for the current TaxPayerID whose GSTIN
                                // matches after both sides are trimmed and upper-cased, so a
                                // stored " abc12" matches the row value "ABC12 ". FirstOrDefault
                                // returns null when there is no match, and the first match when
                                // there are several.
                                var dbGSTIN = this.SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == item.CTIN.ToUpper().Trim());
                                // No master row exists yet, so a new one is built from the
                                // response and saved at once.
                                if (dbGSTIN == null)
                                {
                                    var dbGSTINNew = new EvviTo.Core.SharedModel.GSTINMasterList();
                                    // The new row is tied to the current TaxPayerID. Its GSTIN is
                                    // stored trimmed and upper-cased, so later lookups by any
                                    // casing of the same value find it.
                                    dbGSTINNew.TPClientId = this.TaxPayerID;
                                    dbGSTINNew.GSTIN = item.CTIN.Trim().ToUpper();
                                    // Every inserted row gets IsVerified "Y" and Category
                                    // "Customer", whichever GSTIN column of the row it came from.
                                    dbGSTINNew.IsVerified = "Y";
                                    dbGSTINNew.Category = "Customer";
                                    // LegalName always takes BusinessLegalName, while TraderName
                                    // uses the same TradeName-first rule as the row's display
                                    // name.
                                    dbGSTINNew.LegalName = objResponse?.RespObj?.BusinessLegalName ?? "";
                                    if (!string.IsNullOrEmpty(objResponse?.RespObj?.TradeName ?? ""))
                                        dbGSTINNew.TraderName = objResponse?.RespObj?.TradeName ?? "";
                                    else
                                        dbGSTINNew.TraderName = objResponse?.RespObj?.BusinessLegalName ?? "";
                                    // Add followed by SaveChanges commits each new GSTIN on its
                                    // own. Rows saved for earlier items stay in the database even
                                    // if a later lookup or save throws and the catch ends the run.
                                    this.SearchTaxPayerDBContext.dbGSTINMasterList.Add(dbGSTINNew);
                                    this.SearchTaxPayerDBContext.SaveChanges();
                                }
                                else
                                {
                                    // An existing row keeps its GSTIN and Category. Only
                                    // IsVerified and the two names are refreshed, and they are
                                    // overwritten even when the response leaves a name empty.
                                    dbGSTIN.IsVerified = "Y";
                                    dbGSTIN.LegalName = objResponse?.RespObj?.BusinessLegalName ?? "";
                                    if (!string.IsNullOrEmpty(objResponse?.RespObj?.TradeName ?? ""))
                                        dbGSTIN.TraderName = objResponse?.RespObj?.TradeName ?? "";
                                    else
                                        dbGSTIN.TraderName = objResponse?.RespObj?.BusinessLegalName ?? "";
                                    // Setting the entry's state to Modified makes Entity Framework
                                    // write every mapped column of the row on SaveChanges, not
                                    // only the three just assigned.
                                    this.SearchTaxPayerDBContext.Entry(dbGSTIN).State = System.Data.Entity.EntityState.Modified;
                                    this.SearchTaxPayerDBContext.SaveChanges();
                                }
                                // The status test runs after the master row is saved, so a GSTIN
                                // returned as inactive or cancelled is still stored with
                                // IsVerified "Y". The test matches substrings regardless of case:
                                // "Cancelled" becomes "CANCELLED" and matches "CANCEL", "Inactive"
                                // matches "INACTIVE", "Active" becomes "ACTIVE" and matches
                                // neither, and a null status becomes "" and passes.
                                if ((objResponse?.RespObj?.GSTNStatus ?? "").ToUpper().Contains("INACTIVE") || (objResponse?.RespObj?.GSTNStatus ?? "").ToUpper().Contains("CANCEL"))
                                {
                                    // Replaces the flag of 1 set above and marks the row "V". The
                                    // shared description gets the raw status, for example "GSTIN
                                    // Status is Cancelled".
                                    item.CtinValidationFlag = 2;
                                    item.ctlUploadFlag = "V";
                                    ErrorDescription = $"GSTIN Status is {objResponse?.RespObj?.GSTNStatus ?? ""}";
                                }
                            }
                            else
                            {
                                // A failed lookup sets the flag to 2 and uses the service's
                                // TxnOutcome as the message. The master list is not touched on
                                // this path.
                                item.CtinValidationFlag = 2;
                                item.ctlUploadFlag = "V";
                                ErrorDescription = objResponse.TxnOutcome;
                            }


                            // Both failure routes for the CTIN end here, so the text is appended
                            // to ErrorMessage and logged once per failing CTIN. A CTIN that
                            // resolved to an active status keeps flag 1 and skips this block.
                            if (item.CtinValidationFlag == 2)
                            {
                                item.ErrorMessage = item.ErrorMessage + ErrorDescription;
                                blnValid = false;
                                // The entry carries the label "B2B", the CTIN as entered, the
                                // invoice number and the place of supply. The last two arguments
                                // are empty strings in every call this method makes.
                                this.AddErrorToValidationErrorList("B2B", item.CTIN, item.InvoiceNum, item.POS, ErrorDescription, "", "");
                            }
                        }

                        // The e-commerce GSTIN on the same row is checked independently of the
                        // CTIN, with the same lookup, insert-or-update and status steps, so a row
                        // can fail on either column, on both or on neither.
                        if (!string.IsNullOrEmpty(item.EcomCTIN))
                        {
                            // The value is trimmed and upper-cased before the lookup, as for the
                            // CTIN above.
                            TPSearch.SearchGSTIN = item.EcomCTIN.Trim().ToUpper();
                            objResponse = await TPSearch.SearchTaxPayer();
                            if (objResponse.IsSuccess)
                            {
                                // EcomCTINValidationFlag is separate from CtinValidationFlag, and
                                // each one reflects only its own GSTIN.
                                item.EcomCTINValidationFlag = 1;
                                if (!string.IsNullOrEmpty(objResponse?.RespObj?.TradeName ?? ""))
                                    item.EcomCTINTradeName = objResponse?.RespObj?.TradeName ?? "";
                                else
                                    item.EcomCTINTradeName = objResponse?.RespObj?.BusinessLegalName ?? "";

                                // Because every insert is saved at once, an e-commerce GSTIN that
                                // was already inserted while checking another column or row is
                                // found here and updated, not inserted a second time.
                                var dbGSTIN = this.SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == item.EcomCTIN.ToUpper().Trim());
                                if (dbGSTIN == null)
                                {
                                    var dbGSTINNew = new EvviTo.Core.SharedModel.GSTINMasterList();
                                    dbGSTINNew.TPClientId = this.TaxPayerID;
                                    dbGSTINNew.GSTIN = item.EcomCTIN.Trim().ToUpper();
                                    dbGSTINNew.IsVerified = "Y";
                                    dbGSTINNew.Category = "Customer";
                                    dbGSTINNew.LegalName = objResponse?.RespObj?.BusinessLegalName ?? "";
                                    if (!string.IsNullOrEmpty(objResponse?.RespObj?.TradeName ?? ""))
                                        dbGSTINNew.TraderName = objResponse?.RespObj?.TradeName ?? "";
                                    else
                                        dbGSTINNew.TraderName = objResponse?.RespObj?.BusinessLegalName ?? "";
                                    this.SearchTaxPayerDBContext.dbGSTINMasterList.Add(dbGSTINNew);
                                    this.SearchTaxPayerDBContext.SaveChanges();
                                }
                                else
                                {
                                    dbGSTIN.IsVerified = "Y";
                                    dbGSTIN.LegalName = objResponse?.RespObj?.BusinessLegalName ?? "";
                                    if (!string.IsNullOrEmpty(objResponse?.RespObj?.TradeName ?? ""))
                                        dbGSTIN.TraderName = objResponse?.RespObj?.TradeName ?? "";
                                    else
                                        dbGSTIN.TraderName = objResponse?.RespObj?.BusinessLegalName ?? "";
                                    this.SearchTaxPayerDBContext.Entry(dbGSTIN).State = System.Data.Entity.EntityState.Modified;
                                    this.SearchTaxPayerDBContext.SaveChanges();
                                }
                                // The same case-insensitive INACTIVE or CANCEL substring test
                                // decides whether this successful lookup counts as a failure for
                                // the e-commerce column.
                                if ((objResponse?.RespObj?.GSTNStatus ?? "").ToUpper().Contains("INACTIVE") || (objResponse?.RespObj?.GSTNStatus ?? "").ToUpper().Contains("CANCEL"))
                                {
                                    item.EcomCTINValidationFlag = 2;
                                    item.ctlUploadFlag = "V";
                                    ErrorDescription = $"GSTIN Status is {objResponse?.RespObj?.GSTNStatus ?? ""}";
                                }
                            }
                            else
                            {
                                // A failed lookup of the e-commerce GSTIN marks the row "V" just
                                // as a CTIN failure does.
                                item.EcomCTINValidationFlag = 2;
                                item.ctlUploadFlag = "V";
                                // The "EcomCTIN -" prefix is added only on this lookup-failure
                                // path; the status path above uses the plain "GSTIN Status is"
                                // text.
                                ErrorDescription = "EcomCTIN -" + objResponse.TxnOutcome;
                            }


                            // This test reads only EcomCTINValidationFlag, so a CTIN failure
                            // earlier on the same row does not make the e-commerce error be
                            // recorded a second time.
                            if (item.EcomCTINValidationFlag == 2)
                            {
                                item.ErrorMessage = item.ErrorMessage + ErrorDescription;

                                blnValid = false;
                                // The entry is logged with the row's CTIN and the same "B2B" label
                                // as the CTIN check. For a row that fails both, the two entries
                                // share GSTIN, invoice number and place of supply and differ only
                                // in their description.
                                this.AddErrorToValidationErrorList("B2B", item.CTIN, item.InvoiceNum, item.POS, ErrorDescription, "", "");
                            }
                        }
                    }

                    // Runs once after all rows. A failing section turns both its own tab and the
                    // shared parent tab red and regroups its grid so that rows are split by
                    // ctlUploadFlag.
                    if (!blnValid)
                    {
                        TabB2B.Foreground = System.Windows.Media.Brushes.Red;
                        TabB2BOrB2BA.Foreground = System.Windows.Media.Brushes.Red;

                        // The drop area is shown and automatic expansion is turned off before the
                        // grouping is added, so the new groups start collapsed and only the one
                        // expanded below opens.
                        sfb2binv.ShowGroupDropArea = true; sfb2binv.AutoExpandGroups = false;
                        // Cleared again, even though it was cleared before the loop, so that
                        // ctlUploadFlag is the only grouping column in place.
                        sfb2binv.GroupColumnDescriptions.Clear();
                        sfb2binv.GroupColumnDescriptions.Add(new Syncfusion.UI.Xaml.Grid.GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                        Group addGroup = null;
                        // Takes the group at index Count - 1, the last one in the view's order,
                        // and expands only that group.
                        addGroup = sfb2binv.View.Groups[sfb2binv.View.Groups.Count - 1] as Group;
                        sfb2binv.ExpandGroup(addGroup);
                    }
                    else
                    {
                        // A passing section turns only its own tab black and removes the grouping;
                        // the parent tab keeps the colour set by earlier sections.
                        TabB2B.Foreground = System.Windows.Media.Brushes.Black;
                        sfb2binv.GroupColumnDescriptions.Clear();
                    }
                }
                // B2B End

                // B2BA
                ProgressPanel.progressText = "Validating B2BA GSTIN...";
                // B2BA keeps the same selectedTabIndex as B2B and moves to sub-tab 1 of the same
                // control. The parent tab colour is deliberately not reset here.
                selectedTabIndex = 3;
                TabB2BOrB2BAMain.SelectedIndex = 1;
                await Task.Delay(200);
                // A fresh result for B2BA, so a failure in B2B does not turn the B2BA tab red.
                blnValid = true;
                // The B2BA tab starts black and stays black if its collection is null or empty.
                TabB2BA.Foreground = System.Windows.Media.Brushes.Black;
                // The same null-safe guard as in B2B: a null DataSource or an empty B2BAInvs goes
                // straight on to B2CL.
                if (this.DataSource?.B2BAInvs?.Count > 0)
                {

                    // Clears any grouping from an earlier run before the rows are checked.
                    if (sfb2bainv.GroupColumnDescriptions != null && sfb2bainv.GroupColumnDescriptions.Count > 0)
                        sfb2bainv.GroupColumnDescriptions.Clear();

                    // Iterates B2BAInvs with the same "U" filter. In this section, each failing
                    // branch appends its text, clears blnValid and logs its entry itself, instead
                    // of meeting at one flag test after the branches.
                    foreach (var item in this.DataSource?.B2BAInvs.Where(x => x.ctlUploadFlag != "U"))
                    {
                        // A row with no CTIN is not looked up and keeps its previous
                        // CtinValidationFlag.
                        if (!string.IsNullOrEmpty(item.CTIN))
                        {
                            TPSearch.SearchGSTIN = item.CTIN.Trim().ToUpper();
                            objResponse = await TPSearch.SearchTaxPayer();
                            if (objResponse.IsSuccess)
                            {
                                // Flag 1 is set before the display name and the master-list
                                // update; the status test below can still change it to 2.
                                item.CtinValidationFlag = 1;
                                if (!string.IsNullOrEmpty(objResponse?.RespObj?.TradeName ?? ""))
                                    item.CTINTradeName = objResponse?.RespObj?.TradeName ?? "";
                                else
                                    item.CTINTradeName = objResponse?.RespObj?.BusinessLegalName ?? "";

                                // Master-list matching follows the same rule as B2B: same
                                // TaxPayerID, and GSTINs equal after trimming and upper-casing
                                // both sides. A GSTIN already saved while checking B2B is
                                // therefore updated here, not inserted again.
                                var dbGSTIN = this.SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == item.CTIN.ToUpper().Trim());
                                if (dbGSTIN == null)
                                {
                                    var dbGSTINNew = new EvviTo.Core.SharedModel.GSTINMasterList();
                                    dbGSTINNew.TPClientId = this.TaxPayerID;
                                    dbGSTINNew.GSTIN = item.CTIN.Trim().ToUpper();
                                    dbGSTINNew.IsVerified = "Y";
                                    dbGSTINNew.Category = "Customer";
                                    dbGSTINNew.LegalName = objResponse?.RespObj?.BusinessLegalName ?? "";
                                    if (!string.IsNullOrEmpty(objResponse?.RespObj?.TradeName ?? ""))
                                        dbGSTINNew.TraderName = objResponse?.RespObj?.TradeName ?? "";
                                    else
                                        dbGSTINNew.TraderName = objResponse?.RespObj?.BusinessLegalName ?? "";
                                    this.SearchTaxPayerDBContext.dbGSTINMasterList.Add(dbGSTINNew);
                                    // Saved at once, so the next row using the same GSTIN finds
                                    // this record.
                                    this.SearchTaxPayerDBContext.SaveChanges();
                                }
                                else
                                {
                                    dbGSTIN.IsVerified = "Y";
                                    dbGSTIN.LegalName = objResponse?.RespObj?.BusinessLegalName ?? "";
                                    if (!string.IsNullOrEmpty(objResponse?.RespObj?.TradeName ?? ""))
                                        dbGSTIN.TraderName = objResponse?.RespObj?.TradeName ?? "";
                                    else
                                        dbGSTIN.TraderName = objResponse?.RespObj?.BusinessLegalName ?? "";
                                    // The whole entity is marked Modified before saving, as in the
                                    // other sections.
                                    this.SearchTaxPayerDBContext.Entry(dbGSTIN).State = System.Data.Entity.EntityState.Modified;
                                    this.SearchTaxPayerDBContext.SaveChanges();
                                }
                                // For B2BA, an inactive or cancelled status records its error
                                // right in this branch: the text is appended to ErrorMessage,
                                // blnValid is cleared and the entry is logged with the label
                                // "B2BA".
                                if ((objResponse?.RespObj?.GSTNStatus ?? "").ToUpper().Contains("INACTIVE") || (objResponse?.RespObj?.GSTNStatus ?? "").ToUpper().Contains("CANCEL"))
                                {
                                    item.CtinValidationFlag = 2;
                                    item.ctlUploadFlag = "V";
                                    ErrorDescription = $"GSTIN Status is {objResponse?.RespObj?.GSTNStatus ?? ""}";
                                    item.ErrorMessage = item.ErrorMessage + ErrorDescription;
                                    blnValid = false;
                                    // The entry carries the CTIN, the invoice number and the place
                                    // of supply, the same fields as in B2B.
                                    this.AddErrorToValidationErrorList("B2BA", item.CTIN, item.InvoiceNum, item.POS, ErrorDescription, "", "");
                                }
                            }
                            else
                            {
                                // The lookup-failure branch performs the same recording steps,
                                // using TxnOutcome as the text. Because both branches log
                                // directly, this section has no flag test after them.
                                item.CtinValidationFlag = 2;
                                item.ctlUploadFlag = "V";
                                ErrorDescription = objResponse.TxnOutcome;
                                item.ErrorMessage = item.ErrorMessage + ErrorDescription;
                                blnValid = false;
                                this.AddErrorToValidationErrorList("B2BA", item.CTIN, item.InvoiceNum, item.POS, ErrorDescription, "", "");
                            }
                        }

                        // The e-commerce GSTIN on an amended row is checked after the CTIN and
                        // independently of its result.
                        if (!string.IsNullOrEmpty(item.EcomCTIN))
                        {
                            TPSearch.SearchGSTIN = item.EcomCTIN;
                            objResponse = await TPSearch.SearchTaxPayer();
                            if (objResponse.IsSuccess)
                            {
                                if (!string.IsNullOrEmpty(objResponse?.RespObj?.TradeName ?? ""))
                                    item.EcomCTINTradeName = objResponse?.RespObj?.TradeName ?? "";
                                else
                                    item.EcomCTINTradeName = objResponse?.RespObj?.BusinessLegalName ?? "";

                                // The flag is set to 1 after the display name is stored. The order
                                // makes no difference here, since both come from the same
                                // response.
                                item.EcomCTINValidationFlag = 1;
                                // Finds the master row whose GSTIN equals the trimmed, upper-cased
                                // e-commerce GSTIN for the current TaxPayerID.
                                var dbGSTIN = this.SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == item.EcomCTIN.ToUpper().Trim());
                                if (dbGSTIN == null)
                                {
                                    var dbGSTINNew = new EvviTo.Core.SharedModel.GSTINMasterList();
                                    dbGSTINNew.TPClientId = this.TaxPayerID;
                                    dbGSTINNew.GSTIN = item.EcomCTIN.Trim().ToUpper();
                                    dbGSTINNew.IsVerified = "Y";
                                    dbGSTINNew.Category = "Customer";
                                    dbGSTINNew.LegalName = objResponse?.RespObj?.BusinessLegalName ?? "";
                                    if (!string.IsNullOrEmpty(objResponse?.RespObj?.TradeName ?? ""))
                                        dbGSTINNew.TraderName = objResponse?.RespObj?.TradeName ?? "";
                                    else
                                        dbGSTINNew.TraderName = objResponse?.RespObj?.BusinessLegalName ?? "";
                                    this.SearchTaxPayerDBContext.dbGSTINMasterList.Add(dbGSTINNew);
                                    this.SearchTaxPayerDBContext.SaveChanges();
                                }
                                else
                                {
                                    dbGSTIN.IsVerified = "Y";
                                    dbGSTIN.LegalName = objResponse?.RespObj?.BusinessLegalName ?? "";
                                    if (!string.IsNullOrEmpty(objResponse?.RespObj?.TradeName ?? ""))
                                        dbGSTIN.TraderName = objResponse?.RespObj?.TradeName ?? "";
                                    else
                                        dbGSTIN.TraderName = objResponse?.RespObj?.BusinessLegalName ?? "";
                                    this.SearchTaxPayerDBContext.Entry(dbGSTIN).State = System.Data.Entity.EntityState.Modified;
                                    this.SearchTaxPayerDBContext.SaveChanges();
                                }
                                // A status failure on the e-commerce GSTIN is logged under the
                                // "B2BA" label with the row's CTIN, not its EcomCTIN, as the GSTIN
                                // argument.
                                if ((objResponse?.RespObj?.GSTNStatus ?? "").ToUpper().Contains("INACTIVE") || (objResponse?.RespObj?.GSTNStatus ?? "").ToUpper().Contains("CANCEL"))
                                {
                                    item.EcomCTINValidationFlag = 2;
                                    item.ctlUploadFlag = "V";
                                    ErrorDescription = $"GSTIN Status is {objResponse?.RespObj?.GSTNStatus ?? ""}";
                                    item.ErrorMessage = item.ErrorMessage + ErrorDescription;
                                    blnValid = false;
                                    this.AddErrorToValidationErrorList("B2BA", item.CTIN, item.InvoiceNum, item.POS, ErrorDescription, "", "");
                                }
                            }
                            else
                            {
                                // Among these steps, only the assignment of ErrorDescription has
                                // to come before the two statements that read it. The rest can be
                                // in any order, since nothing reads blnValid or the flags until
                                // after the loop.
                                blnValid = false;
                                item.EcomCTINValidationFlag = 2;
                                item.ctlUploadFlag = "V";
                                // The "EcomCTIN -" prefix separates this failure from a CTIN
                                // failure on the same row, because both are logged with the CTIN.
                                ErrorDescription = "EcomCTIN -" + objResponse.TxnOutcome;
                                item.ErrorMessage = item.ErrorMessage + ErrorDescription;
                                this.AddErrorToValidationErrorList("B2BA", item.CTIN, item.InvoiceNum, item.POS, ErrorDescription, "", "");
                            }

                        }
                    }

                    // If any amended row failed, the B2BA tab and the shared parent tab turn red
                    // and the grid is grouped by upload flag.
                    if (!blnValid)
                    {
                        TabB2BA.Foreground = System.Windows.Media.Brushes.Red;
                        TabB2BOrB2BA.Foreground = System.Windows.Media.Brushes.Red;

                        sfb2bainv.ShowGroupDropArea = true; sfb2bainv.AutoExpandGroups = false;
                        sfb2bainv.GroupColumnDescriptions.Clear();
                        // Grouping by ctlUploadFlag puts rows marked "V" in a group of their own,
                        // apart from rows with other flag values.
                        sfb2bainv.GroupColumnDescriptions.Add(new Syncfusion.UI.Xaml.Grid.GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                        Group addGroup = null;
                        // Only the last group in the view's order is expanded; the others stay
                        // collapsed because AutoExpandGroups is off.
                        addGroup = sfb2bainv.View.Groups[sfb2bainv.View.Groups.Count - 1] as Group;
                        sfb2bainv.ExpandGroup(addGroup);
                    }
                    else
                    {
                        // The parent tab is not set black on success here, so a red left by B2B
                        // stays visible.
                        TabB2BA.Foreground = System.Windows.Media.Brushes.Black;
                        sfb2bainv.GroupColumnDescriptions.Clear();
                    }
                }
                //B2BA End

                // B2CL
                TabB2CLOrB2CLA.Foreground = System.Windows.Media.Brushes.Black;
                // The B2CL/B2CLA parent tab was reset to black just above, once for both sections,
                // following the same pattern as B2B and B2BA.
                ProgressPanel.progressText = "Validating B2CL GSTIN...";
                // B2CL and B2CLA share one selectedTabIndex value and use sub-tabs 0 and 1 of
                // their own control.
                selectedTabIndex = 4;
                TabB2CLOrB2CLAMain.SelectedIndex = 0;
                await Task.Delay(200);
                // The section result starts true and becomes false only if an e-commerce GSTIN
                // fails.
                blnValid = true;
                TabB2CL.Foreground = System.Windows.Media.Brushes.Black;
                // Skips the section when DataSource or B2CLInvs is null or the collection is
                // empty.
                if (this.DataSource?.B2CLInvs?.Count > 0)
                {
                    // Clears grouping left from a previous run before any flags change.
                    if (sfb2clinv.GroupColumnDescriptions != null && sfb2clinv.GroupColumnDescriptions.Count > 0)
                        sfb2clinv.GroupColumnDescriptions.Clear();

                    // Only the e-commerce GSTIN is looked up for these rows; there is no CTIN
                    // check in this section.
                    foreach (var item in this.DataSource?.B2CLInvs.Where(x => x.ctlUploadFlag != "U"))
                    {
                        // Cleared for every row the loop visits, including rows with no e-commerce
                        // GSTIN, so a row without one ends with an empty ErrorMessage.
                        item.ErrorMessage = "";
                        // A null or empty EcomCTIN means no lookup and an unchanged
                        // EcomCTINValidationFlag.
                        if (!string.IsNullOrEmpty(item.EcomCTIN))
                        {
                            // The GSTIN is trimmed and upper-cased before the lookup.
                            TPSearch.SearchGSTIN = item.EcomCTIN.Trim().ToUpper();
                            objResponse = await TPSearch.SearchTaxPayer();
                            if (objResponse.IsSuccess)
                            {
                                // Success sets flag 1, which the status test below may change to
                                // 2.
                                item.EcomCTINValidationFlag = 1;
                                if (!string.IsNullOrEmpty(objResponse?.RespObj?.TradeName ?? ""))
                                    item.EcomCTINTradeName = objResponse?.RespObj?.TradeName ?? "";
                                else
                                    item.EcomCTINTradeName = objResponse?.RespObj?.BusinessLegalName ?? "";

                                // Finds this taxpayer's master row for the e-commerce GSTIN,
                                // compared after trimming and upper-casing.
                                var dbGSTIN = this.SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == item.EcomCTIN.ToUpper().Trim());
                                if (dbGSTIN == null)
                                {
                                    // A new master row gets IsVerified "Y" and Category
                                    // "Customer", like every insert in this method.
                                    var dbGSTINNew = new EvviTo.Core.SharedModel.GSTINMasterList();
                                    dbGSTINNew.TPClientId = this.TaxPayerID;
                                    dbGSTINNew.GSTIN = item.EcomCTIN.Trim().ToUpper();
                                    dbGSTINNew.IsVerified = "Y";
                                    dbGSTINNew.Category = "Customer";
                                    dbGSTINNew.LegalName = objResponse?.RespObj?.BusinessLegalName ?? "";
                                    if (!string.IsNullOrEmpty(objResponse?.RespObj?.TradeName ?? ""))
                                        dbGSTINNew.TraderName = objResponse?.RespObj?.TradeName ?? "";
                                    else
                                        dbGSTINNew.TraderName = objResponse?.RespObj?.BusinessLegalName ?? "";
                                    this.SearchTaxPayerDBContext.dbGSTINMasterList.Add(dbGSTINNew);
                                    // Committed at once, so the record is visible to the rest of
                                    // the run.
                                    this.SearchTaxPayerDBContext.SaveChanges();
                                }
                                else
                                {
                                    dbGSTIN.IsVerified = "Y";
                                    dbGSTIN.LegalName = objResponse?.RespObj?.BusinessLegalName ?? "";
                                    if (!string.IsNullOrEmpty(objResponse?.RespObj?.TradeName ?? ""))
                                        dbGSTIN.TraderName = objResponse?.RespObj?.TradeName ?? "";
                                    else
                                        dbGSTIN.TraderName = objResponse?.RespObj?.BusinessLegalName ?? "";
                                    // Marks the whole entity as changed so that SaveChanges writes
                                    // it.
                                    this.SearchTaxPayerDBContext.Entry(dbGSTIN).State = System.Data.Entity.EntityState.Modified;
                                    this.SearchTaxPayerDBContext.SaveChanges();
                                }
                                // The status test, INACTIVE or CANCEL in any case, runs after the
                                // master row has been saved.
                                if ((objResponse?.RespObj?.GSTNStatus ?? "").ToUpper().Contains("INACTIVE") || (objResponse?.RespObj?.GSTNStatus ?? "").ToUpper().Contains("CANCEL"))
                                {
                                    item.EcomCTINValidationFlag = 2;
                                    item.ctlUploadFlag = "V";
                                    ErrorDescription = $"GSTIN Status is {objResponse?.RespObj?.GSTNStatus ?? ""}";
                                    item.ErrorMessage = item.ErrorMessage + ErrorDescription;
                                    blnValid = false;
                                    // Entries for this section pass an empty string where other
                                    // sections pass a GSTIN, and then the invoice number and place
                                    // of supply.
                                    this.AddErrorToValidationErrorList("B2CL", "", item.InvoiceNum, item.POS, ErrorDescription, "", "");
                                }
                            }
                            else
                            {
                                // A failed lookup records TxnOutcome with no prefix, because there
                                // is only one GSTIN column in this section.
                                item.EcomCTINValidationFlag = 2;
                                item.ctlUploadFlag = "V";
                                ErrorDescription = objResponse.TxnOutcome;
                                item.ErrorMessage = item.ErrorMessage + ErrorDescription;
                                blnValid = false;
                                // Logged with the "B2CL" label, the invoice number and the place
                                // of supply.
                                this.AddErrorToValidationErrorList("B2CL", "", item.InvoiceNum, item.POS, ErrorDescription, "", "");
                            }

                        }
                    }

                    // A failing B2CL turns its own tab and the shared parent tab red.
                    if (!blnValid)
                    {
                        TabB2CL.Foreground = System.Windows.Media.Brushes.Red;
                        TabB2CLOrB2CLA.Foreground = System.Windows.Media.Brushes.Red;

                        // Regroups the grid by upload flag with every group collapsed except the
                        // one expanded below.
                        sfb2clinv.ShowGroupDropArea = true; sfb2clinv.AutoExpandGroups = false;
                        sfb2clinv.GroupColumnDescriptions.Clear();
                        sfb2clinv.GroupColumnDescriptions.Add(new Syncfusion.UI.Xaml.Grid.GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                        Group addGroup = null;
                        // The last group in the view's order is the one expanded.
                        addGroup = sfb2clinv.View.Groups[sfb2clinv.View.Groups.Count - 1] as Group;
                        sfb2clinv.ExpandGroup(addGroup);
                    }
                    else
                    {
                        // Success clears the grouping and sets only the B2CL tab black.
                        TabB2CL.Foreground = System.Windows.Media.Brushes.Black;
                        sfb2clinv.GroupColumnDescriptions.Clear();
                    }
                }
                // B2CL  End

                //B2CLA Begin
                ProgressPanel.progressText = "Validating B2CLA GSTIN...";
                // B2CLA moves to sub-tab 1 of the same control and keeps whatever parent colour
                // B2CL left.
                selectedTabIndex = 4;
                TabB2CLOrB2CLAMain.SelectedIndex = 1;
                await Task.Delay(200);
                // A fresh section result, so the outcome of B2CL does not colour the B2CLA tab.
                blnValid = true;
                TabB2CLA.Foreground = System.Windows.Media.Brushes.Black;
                // Skips the section when there is no data source or B2CLAInvs is empty.
                if (this.DataSource?.B2CLAInvs?.Count > 0)
                {
                    if (sfb2clainv.GroupColumnDescriptions != null && sfb2clainv.GroupColumnDescriptions.Count > 0)
                        sfb2clainv.GroupColumnDescriptions.Clear();
                    // Visits the amended rows not flagged "U".
                    foreach (var item in this.DataSource?.B2CLAInvs.Where(x => x.ctlUploadFlag != "U"))
                    {
                        // ErrorMessage is reset per row before the e-commerce check, so text from
                        // earlier runs does not build up.
                        item.ErrorMessage = "";
                        // Only EcomCTIN is checked for amended B2CL rows.
                        if (!string.IsNullOrEmpty(item.EcomCTIN))
                        {
                            TPSearch.SearchGSTIN = item.EcomCTIN.Trim().ToUpper();
                            // A sequential lookup of the trimmed, upper-cased e-commerce GSTIN.
                            objResponse = await TPSearch.SearchTaxPayer();
                            if (objResponse.IsSuccess)
                            {
                                item.EcomCTINValidationFlag = 1;
                                if (!string.IsNullOrEmpty(objResponse?.RespObj?.TradeName ?? ""))
                                    item.EcomCTINTradeName = objResponse?.RespObj?.TradeName ?? "";
                                else
                                    item.EcomCTINTradeName = objResponse?.RespObj?.BusinessLegalName ?? "";

                                // The same master-list match as elsewhere: same TaxPayerID, GSTIN
                                // equal after trimming and upper-casing.
                                var dbGSTIN = this.SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == item.EcomCTIN.ToUpper().Trim());
                                if (dbGSTIN == null)
                                {
                                    var dbGSTINNew = new EvviTo.Core.SharedModel.GSTINMasterList();
                                    dbGSTINNew.TPClientId = this.TaxPayerID;
                                    dbGSTINNew.GSTIN = item.EcomCTIN.Trim().ToUpper();
                                    dbGSTINNew.IsVerified = "Y";
                                    dbGSTINNew.Category = "Customer";
                                    dbGSTINNew.LegalName = objResponse?.RespObj?.BusinessLegalName ?? "";
                                    if (!string.IsNullOrEmpty(objResponse?.RespObj?.TradeName ?? ""))
                                        dbGSTINNew.TraderName = objResponse?.RespObj?.TradeName ?? "";
                                    else
                                        dbGSTINNew.TraderName = objResponse?.RespObj?.BusinessLegalName ?? "";
                                    this.SearchTaxPayerDBContext.dbGSTINMasterList.Add(dbGSTINNew);
                                    // Saved immediately after the insert.
                                    this.SearchTaxPayerDBContext.SaveChanges();
                                }
                                else
                                {
                                    dbGSTIN.IsVerified = "Y";
                                    dbGSTIN.LegalName = objResponse?.RespObj?.BusinessLegalName ?? "";
                                    if (!string.IsNullOrEmpty(objResponse?.RespObj?.TradeName ?? ""))
                                        dbGSTIN.TraderName = objResponse?.RespObj?.TradeName ?? "";
                                    else
                                        dbGSTIN.TraderName = objResponse?.RespObj?.BusinessLegalName ?? "";
                                    this.SearchTaxPayerDBContext.Entry(dbGSTIN).State = System.Data.Entity.EntityState.Modified;
                                    // Saved immediately after the update.
                                    this.SearchTaxPayerDBContext.SaveChanges();
                                }
                                // An inactive or cancelled status fails the row even though the
                                // lookup itself succeeded.
                                if ((objResponse?.RespObj?.GSTNStatus ?? "").ToUpper().Contains("INACTIVE") || (objResponse?.RespObj?.GSTNStatus ?? "").ToUpper().Contains("CANCEL"))
                                {
                                    item.EcomCTINValidationFlag = 2;
                                    item.ctlUploadFlag = "V";
                                    ErrorDescription = $"GSTIN Status is {objResponse?.RespObj?.GSTNStatus ?? ""}";
                                    item.ErrorMessage = item.ErrorMessage + ErrorDescription;
                                    blnValid = false;
                                    // Logged with the label "B2CLA", an empty GSTIN argument, the
                                    // invoice number and the place of supply.
                                    this.AddErrorToValidationErrorList("B2CLA", "", item.InvoiceNum, item.POS, ErrorDescription, "", "");
                                }
                            }
                            else
                            {
                                // A lookup failure is recorded with the service's TxnOutcome text.
                                item.EcomCTINValidationFlag = 2;
                                item.ctlUploadFlag = "V";
                                ErrorDescription = objResponse.TxnOutcome;
                                item.ErrorMessage = item.ErrorMessage + ErrorDescription;
                                blnValid = false;
                                this.AddErrorToValidationErrorList("B2CLA", "", item.InvoiceNum, item.POS, ErrorDescription, "", "");
                            }
                        }
                    }

                    // Any failure turns the B2CLA tab and the shared parent tab red.
                    if (!blnValid)
                    {
                        TabB2CLA.Foreground = System.Windows.Media.Brushes.Red;
                        TabB2CLOrB2CLA.Foreground = System.Windows.Media.Brushes.Red;

                        // Shows the group drop area and turns off automatic expansion before
                        // regrouping by upload flag.
                        sfb2clainv.ShowGroupDropArea = true; sfb2clainv.AutoExpandGroups = false;
                        sfb2clainv.GroupColumnDescriptions.Clear();
                        sfb2clainv.GroupColumnDescriptions.Add(new Syncfusion.UI.Xaml.Grid.GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                        Group addGroup = null;
                        // Expands only the last group in the view's order.
                        addGroup = sfb2clainv.View.Groups[sfb2clainv.View.Groups.Count - 1] as Group;
                        sfb2clainv.ExpandGroup(addGroup);
                    }
                    else
                    {
                        // On success only the B2CLA tab is set black, and the grouping is removed.
                        TabB2CLA.Foreground = System.Windows.Media.Brushes.Black;
                        sfb2clainv.GroupColumnDescriptions.Clear();
                    }
                }
                //B2CLA End

                // B2CS
                TabB2CSOrB2CSA.Foreground = System.Windows.Media.Brushes.Black;
                // The B2CS/B2CSA parent tab was reset to black just above, for both child
                // sections.
                ProgressPanel.progressText = "Validating B2CS GSTIN...";
                // B2CS and B2CSA share a selectedTabIndex value and use sub-tabs 0 and 1 of their
                // own control.
                selectedTabIndex = 6;
                TabB2CSOrB2CSAMain.SelectedIndex = 0;
                await Task.Delay(200);
                // The B2CS result starts true and is cleared by any failing e-commerce GSTIN.
                blnValid = true;
                TabB2CS.Foreground = System.Windows.Media.Brushes.Black;
                // Reads the collection named B2CS; a null DataSource or an empty collection skips
                // the section.
                if (this.DataSource?.B2CS?.Count > 0)
                {
                    // Clears grouping left from a previous run.
                    if (sfb2csinv.GroupColumnDescriptions != null && sfb2csinv.GroupColumnDescriptions.Count > 0)
                        sfb2csinv.GroupColumnDescriptions.Clear();

                    // Only rows not flagged "U" are checked.
                    foreach (var item in this.DataSource?.B2CS.Where(x => x.ctlUploadFlag != "U"))
                    {
                        // Each visited row starts with an empty ErrorMessage.
                        item.ErrorMessage = "";
                        // The e-commerce GSTIN is the only column looked up for these rows.
                        if (!string.IsNullOrEmpty(item.EcomCTIN))
                        {
                            // Trimmed and upper-cased before being sent to the search service.
                            TPSearch.SearchGSTIN = item.EcomCTIN.Trim().ToUpper();
                            objResponse = await TPSearch.SearchTaxPayer();
                            if (objResponse.IsSuccess)
                            {
                                // Success sets flag 1; the status test may still change it to 2.
                                item.EcomCTINValidationFlag = 1;
                                if (!string.IsNullOrEmpty(objResponse?.RespObj?.TradeName ?? ""))
                                    item.EcomCTINTradeName = objResponse?.RespObj?.TradeName ?? "";
                                else
                                    item.EcomCTINTradeName = objResponse?.RespObj?.BusinessLegalName ?? "";

                                // Finds this taxpayer's master row for the e-commerce GSTIN,
                                // compared after trimming and upper-casing.
                                var dbGSTIN = this.SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == item.EcomCTIN.ToUpper().Trim());
                                if (dbGSTIN == null)
                                {
                                    var dbGSTINNew = new EvviTo.Core.SharedModel.GSTINMasterList();
                                    dbGSTINNew.TPClientId = this.TaxPayerID;
                                    dbGSTINNew.GSTIN = item.EcomCTIN;
                                    dbGSTINNew.IsVerified = "Y";
                                    dbGSTINNew.Category = "Customer";
                                    dbGSTINNew.LegalName = objResponse?.RespObj?.BusinessLegalName ?? "";
                                    if (!string.IsNullOrEmpty(objResponse?.RespObj?.TradeName ?? ""))
                                        dbGSTINNew.TraderName = objResponse?.RespObj?.TradeName ?? "";
                                    else
                                        dbGSTINNew.TraderName = objResponse?.RespObj?.BusinessLegalName ?? "";
                                    this.SearchTaxPayerDBContext.dbGSTINMasterList.Add(dbGSTINNew);
                                    // The insert is committed at once.
                                    this.SearchTaxPayerDBContext.SaveChanges();
                                }
                                else
                                {
                                    dbGSTIN.IsVerified = "Y";
                                    dbGSTIN.LegalName = objResponse?.RespObj?.BusinessLegalName ?? "";
                                    if (!string.IsNullOrEmpty(objResponse?.RespObj?.TradeName ?? ""))
                                        dbGSTIN.TraderName = objResponse?.RespObj?.TradeName ?? "";
                                    else
                                        dbGSTIN.TraderName = objResponse?.RespObj?.BusinessLegalName ?? "";
                                    this.SearchTaxPayerDBContext.Entry(dbGSTIN).State = System.Data.Entity.EntityState.Modified;
                                    // The update is committed at once.
                                    this.SearchTaxPayerDBContext.SaveChanges();
                                }
                                // An inactive or cancelled status marks the row "V" after the
                                // master row has already been saved as verified.
                                if ((objResponse?.RespObj?.GSTNStatus ?? "").ToUpper().Contains("INACTIVE") || (objResponse?.RespObj?.GSTNStatus ?? "").ToUpper().Contains("CANCEL"))
                                {
                                    item.EcomCTINValidationFlag = 2;
                                    item.ctlUploadFlag = "V";
                                    ErrorDescription = $"GSTIN Status is {objResponse?.RespObj?.GSTNStatus ?? ""}";
                                    item.ErrorMessage = item.ErrorMessage + ErrorDescription;
                                    blnValid = false;
                                    // Entries for this section pass empty strings for both the
                                    // GSTIN and the document number, so only the place of supply
                                    // and the description identify the row.
                                    this.AddErrorToValidationErrorList("B2CS", "", "", item.POS, ErrorDescription, "", "");
                                }
                            }
                            else
                            {
                                // A failed lookup sets the row to "V" and uses TxnOutcome as the
                                // message.
                                item.EcomCTINValidationFlag = 2;
                                item.ctlUploadFlag = "V";
                                ErrorDescription = objResponse.TxnOutcome;
                                item.ErrorMessage = item.ErrorMessage + ErrorDescription;
                                blnValid = false;
                                // Logged with the same label and fields as the status failure
                                // above.
                                this.AddErrorToValidationErrorList("B2CS", "", "", item.POS, ErrorDescription, "", "");
                            }
                        }
                    }

                    // A failing B2CS turns its own tab and the shared parent tab red.
                    if (!blnValid)
                    {
                        TabB2CS.Foreground = System.Windows.Media.Brushes.Red;
                        TabB2CSOrB2CSA.Foreground = System.Windows.Media.Brushes.Red;

                        // Regrouping shows the drop area and leaves groups collapsed except the
                        // one expanded below.
                        sfb2csinv.ShowGroupDropArea = true; sfb2csinv.AutoExpandGroups = false;
                        sfb2csinv.GroupColumnDescriptions.Clear();
                        sfb2csinv.GroupColumnDescriptions.Add(new Syncfusion.UI.Xaml.Grid.GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                        Group addGroup = null;
                        // Expands the group at index Count - 1, the last one in the view's order.
                        addGroup = sfb2csinv.View.Groups[sfb2csinv.View.Groups.Count - 1] as Group;
                        sfb2csinv.ExpandGroup(addGroup);
                    }
                    else
                    {
                        // Success sets only the B2CS tab black and removes the grouping.
                        TabB2CS.Foreground = System.Windows.Media.Brushes.Black;
                        sfb2csinv.GroupColumnDescriptions.Clear();
                    }
                }
                //B2CS End

                // B2CSA Start
                ProgressPanel.progressText = "Validating B2CSA GSTIN...";
                // B2CSA moves to sub-tab 1 and leaves the parent colour set by B2CS in place.
                selectedTabIndex = 6;
                TabB2CSOrB2CSAMain.SelectedIndex = 1;
                await Task.Delay(200);
                // A fresh result for B2CSA.
                blnValid = true;
                TabB2CSA.Foreground = System.Windows.Media.Brushes.Black;
                // Skips the section when DataSource is null or B2CSA is null or empty.
                if (this.DataSource?.B2CSA?.Count > 0)
                {
                    // Clears earlier grouping before any flags change.
                    if (sfb2csainv.GroupColumnDescriptions != null && sfb2csainv.GroupColumnDescriptions.Count > 0)
                        sfb2csainv.GroupColumnDescriptions.Clear();

                    // Visits the amended rows not flagged "U".
                    foreach (var item in this.DataSource?.B2CSA.Where(x => x.ctlUploadFlag != "U"))
                    {
                        // ErrorMessage is reset for each visited row.
                        item.ErrorMessage = "";
                        if (!string.IsNullOrEmpty(item.EcomCTIN))
                        {
                            // The trimmed, upper-cased e-commerce GSTIN is looked up.
                            TPSearch.SearchGSTIN = item.EcomCTIN.Trim().ToUpper();
                            objResponse = await TPSearch.SearchTaxPayer();
                            if (objResponse.IsSuccess)
                            {
                                item.EcomCTINValidationFlag = 1;
                                if (!string.IsNullOrEmpty(objResponse?.RespObj?.TradeName ?? ""))
                                    item.EcomCTINTradeName = objResponse?.RespObj?.TradeName ?? "";
                                else
                                    item.EcomCTINTradeName = objResponse?.RespObj?.BusinessLegalName ?? "";

                                // The master-list lookup uses the same TaxPayerID and normalised
                                // GSTIN rule as every other section.
                                var dbGSTIN = this.SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == item.EcomCTIN.ToUpper().Trim());
                                if (dbGSTIN == null)
                                {
                                    var dbGSTINNew = new EvviTo.Core.SharedModel.GSTINMasterList();
                                    dbGSTINNew.TPClientId = this.TaxPayerID;
                                    // New master rows store the GSTIN trimmed and upper-cased.
                                    dbGSTINNew.GSTIN = item.EcomCTIN.Trim().ToUpper();
                                    dbGSTINNew.IsVerified = "Y";
                                    dbGSTINNew.Category = "Customer";
                                    dbGSTINNew.LegalName = objResponse?.RespObj?.BusinessLegalName ?? "";
                                    if (!string.IsNullOrEmpty(objResponse?.RespObj?.TradeName ?? ""))
                                        dbGSTINNew.TraderName = objResponse?.RespObj?.TradeName ?? "";
                                    else
                                        dbGSTINNew.TraderName = objResponse?.RespObj?.BusinessLegalName ?? "";
                                    this.SearchTaxPayerDBContext.dbGSTINMasterList.Add(dbGSTINNew);
                                    this.SearchTaxPayerDBContext.SaveChanges();
                                }
                                else
                                {
                                    dbGSTIN.IsVerified = "Y";
                                    dbGSTIN.LegalName = objResponse?.RespObj?.BusinessLegalName ?? "";
                                    if (!string.IsNullOrEmpty(objResponse?.RespObj?.TradeName ?? ""))
                                        dbGSTIN.TraderName = objResponse?.RespObj?.TradeName ?? "";
                                    else
                                        dbGSTIN.TraderName = objResponse?.RespObj?.BusinessLegalName ?? "";
                                    this.SearchTaxPayerDBContext.Entry(dbGSTIN).State = System.Data.Entity.EntityState.Modified;
                                    this.SearchTaxPayerDBContext.SaveChanges();
                                }
                                // An INACTIVE or CANCEL status in any case fails the row.
                                if ((objResponse?.RespObj?.GSTNStatus ?? "").ToUpper().Contains("INACTIVE") || (objResponse?.RespObj?.GSTNStatus ?? "").ToUpper().Contains("CANCEL"))
                                {
                                    item.EcomCTINValidationFlag = 2;
                                    item.ctlUploadFlag = "V";
                                    ErrorDescription = $"GSTIN Status is {objResponse?.RespObj?.GSTNStatus ?? ""}";
                                    item.ErrorMessage = item.ErrorMessage + ErrorDescription;
                                    blnValid = false;
                                    // Logged with the label "B2CSA", empty GSTIN and document
                                    // number, and the place of supply.
                                    this.AddErrorToValidationErrorList("B2CSA", "", "", item.POS, ErrorDescription, "", "");
                                }
                            }
                            else
                            {
                                // A failed lookup marks the row "V" and uses TxnOutcome as the
                                // message.
                                item.EcomCTINValidationFlag = 2;
                                item.ctlUploadFlag = "V";
                                ErrorDescription = objResponse.TxnOutcome;
                                item.ErrorMessage = item.ErrorMessage + ErrorDescription;
                                blnValid = false;
                                this.AddErrorToValidationErrorList("B2CSA", "", "", item.POS, ErrorDescription, "", "");
                            }
                        }
                    }

                    // Any failure turns the B2CSA tab and the shared parent tab red.
                    if (!blnValid)
                    {
                        TabB2CSA.Foreground = System.Windows.Media.Brushes.Red;
                        TabB2CSOrB2CSA.Foreground = System.Windows.Media.Brushes.Red;

                        // Shows the drop area and turns off automatic expansion before grouping by
                        // upload flag.
                        sfb2csainv.ShowGroupDropArea = true; sfb2csainv.AutoExpandGroups = false;
                        sfb2csainv.GroupColumnDescriptions.Clear();
                        sfb2csainv.GroupColumnDescriptions.Add(new Syncfusion.UI.Xaml.Grid.GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                        Group addGroup = null;
                        // Only the last group in the view's order is expanded.
                        addGroup = sfb2csainv.View.Groups[sfb2csainv.View.Groups.Count - 1] as Group;
                        sfb2csainv.ExpandGroup(addGroup);
                    }
                    else
                    {
                        // Success sets only the B2CSA tab black and removes the grouping.
                        TabB2CSA.Foreground = System.Windows.Media.Brushes.Black;
                        sfb2csainv.GroupColumnDescriptions.Clear();
                    }

                }
                //B2CSA End

                //CDNR
                TabCDNROrCDNRA.Foreground = System.Windows.Media.Brushes.Black;
                // The CDNR/CDNRA parent tab was reset to black just above, once for both sections.
                ProgressPanel.progressText = "Validating CDNR GSTIN...";
                // CDNR and CDNRA share a selectedTabIndex value and use sub-tabs 0 and 1 of their
                // own control.
                selectedTabIndex = 8;
                TabCDNROrCDNRAMain.SelectedIndex = 0;
                await Task.Delay(200);
                // The CDNR result starts true and is cleared by any failing CGSTIN.
                blnValid = true;
                TabCDNR.Foreground = System.Windows.Media.Brushes.Black;
                // Reads CreditDebitsRegDealer; a null DataSource or an empty collection skips the
                // section.
                if (this.DataSource?.CreditDebitsRegDealer?.Count > 0)
                {
                    // Clears grouping from an earlier run before the rows change.
                    if (sfcdninv.GroupColumnDescriptions != null && sfcdninv.GroupColumnDescriptions.Count > 0)
                        sfcdninv.GroupColumnDescriptions.Clear();

                    // Visits the note rows not flagged "U".
                    foreach (var item in this.DataSource?.CreditDebitsRegDealer.Where(x => x.ctlUploadFlag != "U"))
                    {
                        // ErrorMessage is reset before the row's single GSTIN check.
                        item.ErrorMessage = "";
                        // CGSTIN is the only GSTIN column checked here; when it is empty, the row
                        // is left unchecked with its previous flag.
                        if (!string.IsNullOrEmpty(item.CGSTIN))
                        {
                            // Trimmed and upper-cased before the lookup.
                            TPSearch.SearchGSTIN = item.CGSTIN.Trim().ToUpper();
                            objResponse = await TPSearch.SearchTaxPayer();
                            if (objResponse.IsSuccess)
                            {
                                // Flag 1 on success, which the status test below may replace with
                                // 2.
                                item.CGSTINValidationFlag = 1;
                                // The display name prefers TradeName and falls back to the legal
                                // name, with empty strings in place of nulls.
                                if (!string.IsNullOrEmpty(objResponse?.RespObj?.TradeName ?? ""))
                                    item.CGSTINTradeName = objResponse?.RespObj?.TradeName ?? "";
                                else
                                    item.CGSTINTradeName = objResponse?.RespObj?.BusinessLegalName ?? "";

                                // Finds this taxpayer's master row for the CGSTIN, compared after
                                // trimming and upper-casing.
                                var dbGSTIN = this.SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == item.CGSTIN.ToUpper().Trim());
                                if (dbGSTIN == null)
                                {
                                    var dbGSTINNew = new EvviTo.Core.SharedModel.GSTINMasterList();
                                    dbGSTINNew.TPClientId = this.TaxPayerID;
                                    dbGSTINNew.GSTIN = item.CGSTIN.Trim().ToUpper();
                                    dbGSTINNew.IsVerified = "Y";
                                    dbGSTINNew.Category = "Customer";
                                    dbGSTINNew.LegalName = objResponse?.RespObj?.BusinessLegalName ?? "";
                                    if (!string.IsNullOrEmpty(objResponse?.RespObj?.TradeName ?? ""))
                                        dbGSTINNew.TraderName = objResponse?.RespObj?.TradeName ?? "";
                                    else
                                        dbGSTINNew.TraderName = objResponse?.RespObj?.BusinessLegalName ?? "";
                                    this.SearchTaxPayerDBContext.dbGSTINMasterList.Add(dbGSTINNew);
                                    // Committed at once, so later rows with the same CGSTIN find
                                    // this record.
                                    this.SearchTaxPayerDBContext.SaveChanges();
                                }
                                else
                                {
                                    dbGSTIN.IsVerified = "Y";
                                    dbGSTIN.LegalName = objResponse?.RespObj?.BusinessLegalName ?? "";
                                    if (!string.IsNullOrEmpty(objResponse?.RespObj?.TradeName ?? ""))
                                        dbGSTIN.TraderName = objResponse?.RespObj?.TradeName ?? "";
                                    else
                                        dbGSTIN.TraderName = objResponse?.RespObj?.BusinessLegalName ?? "";
                                    this.SearchTaxPayerDBContext.Entry(dbGSTIN).State = System.Data.Entity.EntityState.Modified;
                                    // The update is written with every column marked modified.
                                    this.SearchTaxPayerDBContext.SaveChanges();
                                }
                                // A status containing INACTIVE or CANCEL in any case fails the row
                                // after the master row has been saved.
                                if ((objResponse?.RespObj?.GSTNStatus ?? "").ToUpper().Contains("INACTIVE") || (objResponse?.RespObj?.GSTNStatus ?? "").ToUpper().Contains("CANCEL"))
                                {
                                    item.CGSTINValidationFlag = 2;
                                    item.ctlUploadFlag = "V";
                                    ErrorDescription = $"GSTIN Status is {objResponse?.RespObj?.GSTNStatus ?? ""}";
                                }
                            }
                            else
                            {
                                // Two statements on one line: a failed lookup sets the flag to 2
                                // and marks the row "V".
                                item.CGSTINValidationFlag = 2; item.ctlUploadFlag = "V";
                                ErrorDescription = objResponse.TxnOutcome;
                            }

                            // Both failure paths above set the column flag to 2; this records the
                            // error for either.
                            if (item.CGSTINValidationFlag == 2)
                            {
                                // ErrorMessage was cleared for this row, so it now holds just this
                                // one description.
                                item.ErrorMessage = item.ErrorMessage + ErrorDescription;

                                blnValid = false;
                                // Notes are logged with the label "CDNR", the CGSTIN and NoteNum;
                                // the place-of-supply argument is empty.
                                this.AddErrorToValidationErrorList("CDNR", item.CGSTIN, item.NoteNum, "", ErrorDescription, "", "");
                            }
                        }

                    }
                    // A failing CDNR turns its own tab and the shared parent tab red.
                    if (!blnValid)
                    {
                        TabCDNR.Foreground = System.Windows.Media.Brushes.Red;
                        TabCDNROrCDNRA.Foreground = System.Windows.Media.Brushes.Red;

                        // Regrouping by upload flag starts with every group collapsed.
                        sfcdninv.ShowGroupDropArea = true; sfcdninv.AutoExpandGroups = false;
                        sfcdninv.GroupColumnDescriptions.Clear();
                        sfcdninv.GroupColumnDescriptions.Add(new Syncfusion.UI.Xaml.Grid.GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                        Group addGroup = null;
                        // Expands only the last group in the view's order.
                        addGroup = sfcdninv.View.Groups[sfcdninv.View.Groups.Count - 1] as Group;
                        sfcdninv.ExpandGroup(addGroup);
                    }
                    else
                    {
                        // Success sets only the CDNR tab black and removes the grouping.
                        TabCDNR.Foreground = System.Windows.Media.Brushes.Black;
                        sfcdninv.GroupColumnDescriptions.Clear();
                    }
                }
                //CDNR End

                // Start CDNRA
                ProgressPanel.progressText = "Validating CDNRA GSTIN...";
                // CDNRA moves to sub-tab 1 of the same control and keeps the parent colour left by
                // CDNR.
                selectedTabIndex = 8;
                TabCDNROrCDNRAMain.SelectedIndex = 1;
                await Task.Delay(200);
                // A fresh result for CDNRA.
                blnValid = true;
                TabCDNRA.Foreground = System.Windows.Media.Brushes.Black;
                // Reads CreditDebitsRegDealerAmedment, spelled as declared; null or empty skips
                // the section.
                if (this.DataSource?.CreditDebitsRegDealerAmedment?.Count > 0)
                {

                    // Clears earlier grouping before the rows change.
                    if (sfcdnainv.GroupColumnDescriptions != null && sfcdnainv.GroupColumnDescriptions.Count > 0)
                        sfcdnainv.GroupColumnDescriptions.Clear();

                    // Visits the amended note rows not flagged "U".
                    foreach (var item in this.DataSource?.CreditDebitsRegDealerAmedment.Where(x => x.ctlUploadFlag != "U"))
                    {
                        // Each visited row starts with an empty ErrorMessage.
                        item.ErrorMessage = "";
                        if (!string.IsNullOrEmpty(item.CGSTIN))
                        {
                            // The CGSTIN is trimmed and upper-cased and then looked up.
                            TPSearch.SearchGSTIN = item.CGSTIN.Trim().ToUpper();
                            objResponse = await TPSearch.SearchTaxPayer();
                            if (objResponse.IsSuccess)
                            {
                                item.CGSTINValidationFlag = 1;
                                if (!string.IsNullOrEmpty(objResponse?.RespObj?.TradeName ?? ""))
                                    item.CGSTINTradeName = objResponse?.RespObj?.TradeName ?? "";
                                else
                                    item.CGSTINTradeName = objResponse?.RespObj?.BusinessLegalName ?? "";

                                // The same master-list match as in CDNR, so a GSTIN saved during
                                // CDNR is updated here rather than inserted again.
                                var dbGSTIN = this.SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == item.CGSTIN.ToUpper().Trim());
                                if (dbGSTIN == null)
                                {
                                    var dbGSTINNew = new EvviTo.Core.SharedModel.GSTINMasterList();
                                    dbGSTINNew.TPClientId = this.TaxPayerID;
                                    dbGSTINNew.GSTIN = item.CGSTIN.Trim().ToUpper();
                                    dbGSTINNew.IsVerified = "Y";
                                    dbGSTINNew.Category = "Customer";
                                    dbGSTINNew.LegalName = objResponse?.RespObj?.BusinessLegalName ?? "";
                                    if (!string.IsNullOrEmpty(objResponse?.RespObj?.TradeName ?? ""))
                                        dbGSTINNew.TraderName = objResponse?.RespObj?.TradeName ?? "";
                                    else
                                        dbGSTINNew.TraderName = objResponse?.RespObj?.BusinessLegalName ?? "";
                                    this.SearchTaxPayerDBContext.dbGSTINMasterList.Add(dbGSTINNew);
                                    this.SearchTaxPayerDBContext.SaveChanges();
                                }
                                else
                                {
                                    dbGSTIN.IsVerified = "Y";
                                    dbGSTIN.LegalName = objResponse?.RespObj?.BusinessLegalName ?? "";
                                    if (!string.IsNullOrEmpty(objResponse?.RespObj?.TradeName ?? ""))
                                        dbGSTIN.TraderName = objResponse?.RespObj?.TradeName ?? "";
                                    else
                                        dbGSTIN.TraderName = objResponse?.RespObj?.BusinessLegalName ?? "";
                                    this.SearchTaxPayerDBContext.Entry(dbGSTIN).State = System.Data.Entity.EntityState.Modified;
                                    this.SearchTaxPayerDBContext.SaveChanges();
                                }
                                // An inactive or cancelled status fails the amended note as well.
                                if ((objResponse?.RespObj?.GSTNStatus ?? "").ToUpper().Contains("INACTIVE") || (objResponse?.RespObj?.GSTNStatus ?? "").ToUpper().Contains("CANCEL"))
                                {
                                    item.CGSTINValidationFlag = 2;
                                    item.ctlUploadFlag = "V";
                                    ErrorDescription = $"GSTIN Status is {objResponse?.RespObj?.GSTNStatus ?? ""}";
                                }
                            }
                            else
                            {
                                // A failed lookup sets the flag to 2 and marks the row "V" on one
                                // line.
                                item.CGSTINValidationFlag = 2; item.ctlUploadFlag = "V";
                                ErrorDescription = objResponse.TxnOutcome;
                            }

                            // A CGSTIN that resolved with an active status keeps flag 1 and skips
                            // this block.
                            if (item.CGSTINValidationFlag == 2)
                            {
                                item.ErrorMessage = item.ErrorMessage + ErrorDescription;

                                blnValid = false;
                                // Logged with the label "CDNRA", the CGSTIN and NoteNum, with an
                                // empty place-of-supply argument.
                                this.AddErrorToValidationErrorList("CDNRA", item.CGSTIN, item.NoteNum, "", ErrorDescription, "", "");
                            }
                        }

                    }

                    // Any failure turns the CDNRA tab and the shared parent tab red.
                    if (!blnValid)
                    {
                        TabCDNRA.Foreground = System.Windows.Media.Brushes.Red;
                        TabCDNROrCDNRA.Foreground = System.Windows.Media.Brushes.Red;

                        // Shows the drop area and turns off automatic expansion before regrouping.
                        sfcdnainv.ShowGroupDropArea = true; sfcdnainv.AutoExpandGroups = false;
                        sfcdnainv.GroupColumnDescriptions.Clear();
                        sfcdnainv.GroupColumnDescriptions.Add(new Syncfusion.UI.Xaml.Grid.GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                        Group addGroup = null;
                        // Expands only the last group.
                        addGroup = sfcdnainv.View.Groups[sfcdnainv.View.Groups.Count - 1] as Group;
                        sfcdnainv.ExpandGroup(addGroup);
                    }
                    else
                    {
                        // Success sets only the CDNRA tab black and removes the grouping.
                        TabCDNRA.Foreground = System.Windows.Media.Brushes.Black;
                        sfcdnainv.GroupColumnDescriptions.Clear();
                    }
                }
                //CDNRA End

                if (this.IsCorporateVersion && this.IsEcomScheduleVisible)
                {
                    // Reached only when IsCorporateVersion and IsEcomScheduleVisible are both
                    // true; otherwise the run goes straight to the final selectedTabIndex
                    // assignment. All six parent and middle tabs of both e-commerce groups are
                    // reset together here, once, so a red set by any section below stays through
                    // the later sections that share those tabs.
                    TabSUPECOorSUBECOA.Foreground = System.Windows.Media.Brushes.Black;
                    TabSUPECO.Foreground = System.Windows.Media.Brushes.Black;
                    TabSUPECOA.Foreground = System.Windows.Media.Brushes.Black;
                    TabEcomOrEcomA.Foreground = System.Windows.Media.Brushes.Black;
                    TabEcom.Foreground = System.Windows.Media.Brushes.Black;
                    TabEcomA.Foreground = System.Windows.Media.Brushes.Black;

                    //  SupEcoSec52Detail
                    ProgressPanel.progressText = "Validating SupEcoSec52Detail GSTIN...";
                    // The four supplier sections share this selectedTabIndex value and use two
                    // levels of tabs: an outer control for original versus amended, and an inner
                    // control for the two tables.
                    selectedTabIndex = 14;
                    TabSUPECOorSUBECOAMain.SelectedIndex = 0;
                    // This first section is outer index 0 and inner index 0.
                    TabSubSUPECO.SelectedIndex = 0;
                    // Yields for 200 ms so the two tab switches and the new progress text can be
                    // processed.
                    await Task.Delay(200);
                    // A fresh result for SupEcoSec52Detail.
                    blnValid = true;
                    // Only this section's own inner tab is reset here; the parent tabs were reset
                    // together before the first e-commerce section.
                    tabSupecoCollectTaxSec52.Foreground = System.Windows.Media.Brushes.Black;
                    // Skips the section when there is no data source or no SupEcoSec52Detail rows.
                    if (this.DataSource?.SupEcoSec52Detail?.Count > 0)
                    {
                        // Clears earlier grouping before any flags change.
                        if (sfSupEcoSec52.GroupColumnDescriptions != null && sfSupEcoSec52.GroupColumnDescriptions.Count > 0)
                            sfSupEcoSec52.GroupColumnDescriptions.Clear();

                        // Visits the rows not flagged "U".
                        foreach (var item in this.DataSource?.SupEcoSec52Detail.Where(x => x.ctlUploadFlag != "U"))
                        {
                            // ErrorMessage is reset for each visited row.
                            item.ErrorMessage = "";
                            // ETIN is the only GSTIN checked for these rows; when it is empty,
                            // nothing is recorded.
                            if (!string.IsNullOrEmpty(item.ETIN))
                            {
                                // Trimmed and upper-cased before the lookup.
                                TPSearch.SearchGSTIN = item.ETIN.Trim().ToUpper();
                                objResponse = await TPSearch.SearchTaxPayer();
                                if (objResponse.IsSuccess)
                                {
                                    // Flag 1 on success; the status test below may change it to 2.
                                    item.ETINValidationFlag = 1;
                                    if (!string.IsNullOrEmpty(objResponse?.RespObj?.TradeName ?? ""))
                                        item.ETINTradeName = objResponse?.RespObj?.TradeName ?? "";
                                    else
                                        item.ETINTradeName = objResponse?.RespObj?.BusinessLegalName ?? "";

                                    // Finds this taxpayer's master row for the ETIN, compared
                                    // after trimming and upper-casing.
                                    var dbGSTIN = this.SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == item.ETIN.ToUpper().Trim());
                                    if (dbGSTIN == null)
                                    {
                                        var dbGSTINNew = new EvviTo.Core.SharedModel.GSTINMasterList();
                                        dbGSTINNew.TPClientId = this.TaxPayerID;
                                        dbGSTINNew.GSTIN = item.ETIN.Trim().ToUpper();
                                        dbGSTINNew.IsVerified = "Y";
                                        // An ETIN inserted here gets Category "Customer", the same
                                        // as every other insert in this method.
                                        dbGSTINNew.Category = "Customer";
                                        dbGSTINNew.LegalName = objResponse?.RespObj?.BusinessLegalName ?? "";
                                        if (!string.IsNullOrEmpty(objResponse?.RespObj?.TradeName ?? ""))
                                            dbGSTINNew.TraderName = objResponse?.RespObj?.TradeName ?? "";
                                        else
                                            dbGSTINNew.TraderName = objResponse?.RespObj?.BusinessLegalName ?? "";
                                        this.SearchTaxPayerDBContext.dbGSTINMasterList.Add(dbGSTINNew);
                                        // Committed at once.
                                        this.SearchTaxPayerDBContext.SaveChanges();
                                    }
                                    else
                                    {
                                        dbGSTIN.IsVerified = "Y";
                                        dbGSTIN.LegalName = objResponse?.RespObj?.BusinessLegalName ?? "";
                                        if (!string.IsNullOrEmpty(objResponse?.RespObj?.TradeName ?? ""))
                                            dbGSTIN.TraderName = objResponse?.RespObj?.TradeName ?? "";
                                        else
                                            dbGSTIN.TraderName = objResponse?.RespObj?.BusinessLegalName ?? "";
                                        this.SearchTaxPayerDBContext.Entry(dbGSTIN).State = System.Data.Entity.EntityState.Modified;
                                        // Written with every column marked modified.
                                        this.SearchTaxPayerDBContext.SaveChanges();
                                    }
                                    // A status containing INACTIVE or CANCEL in any case fails the
                                    // row after the master row has been saved.
                                    if ((objResponse?.RespObj?.GSTNStatus ?? "").ToUpper().Contains("INACTIVE") || (objResponse?.RespObj?.GSTNStatus ?? "").ToUpper().Contains("CANCEL"))
                                    {
                                        item.ETINValidationFlag = 2;
                                        item.ctlUploadFlag = "V";
                                        ErrorDescription = $"GSTIN Status is {objResponse?.RespObj?.GSTNStatus ?? ""}";
                                    }
                                }
                                else
                                {
                                    // A failed lookup sets the flag to 2 and marks the row "V".
                                    item.ETINValidationFlag = 2; item.ctlUploadFlag = "V";
                                    ErrorDescription = objResponse.TxnOutcome;
                                }

                                // Both failure routes meet here, and the error is recorded once.
                                if (item.ETINValidationFlag == 2)
                                {
                                    item.ErrorMessage = item.ErrorMessage + ErrorDescription;

                                    blnValid = false;
                                    // Logged with the ETIN and with empty document-number and
                                    // place-of-supply arguments.
                                    this.AddErrorToValidationErrorList("SupEcoSec52Detail", item.ETIN, "", "", ErrorDescription, "", "");
                                }
                            }

                        }
                        // A failure colours three levels red: the outer supplier tab, the middle
                        // original-tables tab and this section's own tab.
                        if (!blnValid)
                        {
                            TabSUPECOorSUBECOA.Foreground = System.Windows.Media.Brushes.Red;
                            TabSUPECO.Foreground = System.Windows.Media.Brushes.Red;
                            tabSupecoCollectTaxSec52.Foreground = System.Windows.Media.Brushes.Red;

                            // Regroups by upload flag with every group collapsed.
                            sfSupEcoSec52.ShowGroupDropArea = true; sfSupEcoSec52.AutoExpandGroups = false;
                            sfSupEcoSec52.GroupColumnDescriptions.Clear();
                            sfSupEcoSec52.GroupColumnDescriptions.Add(new Syncfusion.UI.Xaml.Grid.GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                            Group addGroup = null;
                            // Expands only the last group in the view's order.
                            addGroup = sfSupEcoSec52.View.Groups[sfSupEcoSec52.View.Groups.Count - 1] as Group;
                            sfSupEcoSec52.ExpandGroup(addGroup);
                        }
                        else
                        {
                            // Success sets only the inner tab black; the middle and outer tabs
                            // keep any red from the sections before.
                            tabSupecoCollectTaxSec52.Foreground = System.Windows.Media.Brushes.Black;
                            sfSupEcoSec52.GroupColumnDescriptions.Clear();
                        }
                    }
                    //  SupEcoSec52Detail End

                    //  SupEcoSec9Of5Detail
                    ProgressPanel.progressText = "Validating SupEcoSec9Of5Detail GSTIN...";
                    // The same outer index as the section before, now with inner index 1.
                    selectedTabIndex = 14;
                    TabSUPECOorSUBECOAMain.SelectedIndex = 0;
                    TabSubSUPECO.SelectedIndex = 1;
                    await Task.Delay(200);
                    // A fresh result for SupEcoSec9Of5Detail.
                    blnValid = true;
                    // This section's inner tab starts black.
                    tabSupecoPayTaxSec9Of5.Foreground = System.Windows.Media.Brushes.Black;
                    // Skips the section when SupEcoSec9Of5Detail is null or empty.
                    if (this.DataSource?.SupEcoSec9Of5Detail?.Count > 0)
                    {
                        // Clears earlier grouping.
                        if (sfSupEcoSec9Of5.GroupColumnDescriptions != null && sfSupEcoSec9Of5.GroupColumnDescriptions.Count > 0)
                            sfSupEcoSec9Of5.GroupColumnDescriptions.Clear();

                        // Visits the rows not flagged "U".
                        foreach (var item in this.DataSource?.SupEcoSec9Of5Detail.Where(x => x.ctlUploadFlag != "U"))
                        {
                            // Each visited row starts with an empty ErrorMessage.
                            item.ErrorMessage = "";
                            // Only the ETIN is checked for these rows.
                            if (!string.IsNullOrEmpty(item.ETIN))
                            {
                                // Trimmed and upper-cased before the lookup.
                                TPSearch.SearchGSTIN = item.ETIN.Trim().ToUpper();
                                objResponse = await TPSearch.SearchTaxPayer();
                                if (objResponse.IsSuccess)
                                {
                                    // Flag 1 on success, which the status test may replace with 2.
                                    item.ETINValidationFlag = 1;
                                    if (!string.IsNullOrEmpty(objResponse?.RespObj?.TradeName ?? ""))
                                        item.ETINTradeName = objResponse?.RespObj?.TradeName ?? "";
                                    else
                                        item.ETINTradeName = objResponse?.RespObj?.BusinessLegalName ?? "";

                                    // The same master-list match rule, so an ETIN already saved by
                                    // the section before is updated rather than inserted again.
                                    var dbGSTIN = this.SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == item.ETIN.ToUpper().Trim());
                                    if (dbGSTIN == null)
                                    {
                                        var dbGSTINNew = new EvviTo.Core.SharedModel.GSTINMasterList();
                                        dbGSTINNew.TPClientId = this.TaxPayerID;
                                        dbGSTINNew.GSTIN = item.ETIN.Trim().ToUpper();
                                        dbGSTINNew.IsVerified = "Y";
                                        dbGSTINNew.Category = "Customer";
                                        dbGSTINNew.LegalName = objResponse?.RespObj?.BusinessLegalName ?? "";
                                        if (!string.IsNullOrEmpty(objResponse?.RespObj?.TradeName ?? ""))
                                            dbGSTINNew.TraderName = objResponse?.RespObj?.TradeName ?? "";
                                        else
                                            dbGSTINNew.TraderName = objResponse?.RespObj?.BusinessLegalName ?? "";
                                        this.SearchTaxPayerDBContext.dbGSTINMasterList.Add(dbGSTINNew);
                                        // Committed immediately after the insert.
                                        this.SearchTaxPayerDBContext.SaveChanges();
                                    }
                                    else
                                    {
                                        dbGSTIN.IsVerified = "Y";
                                        dbGSTIN.LegalName = objResponse?.RespObj?.BusinessLegalName ?? "";
                                        if (!string.IsNullOrEmpty(objResponse?.RespObj?.TradeName ?? ""))
                                            dbGSTIN.TraderName = objResponse?.RespObj?.TradeName ?? "";
                                        else
                                            dbGSTIN.TraderName = objResponse?.RespObj?.BusinessLegalName ?? "";
                                        this.SearchTaxPayerDBContext.Entry(dbGSTIN).State = System.Data.Entity.EntityState.Modified;
                                        // Committed immediately after the update.
                                        this.SearchTaxPayerDBContext.SaveChanges();
                                    }
                                    // An inactive or cancelled status fails the row.
                                    if ((objResponse?.RespObj?.GSTNStatus ?? "").ToUpper().Contains("INACTIVE") || (objResponse?.RespObj?.GSTNStatus ?? "").ToUpper().Contains("CANCEL"))
                                    {
                                        item.ETINValidationFlag = 2;
                                        item.ctlUploadFlag = "V";
                                        ErrorDescription = $"GSTIN Status is {objResponse?.RespObj?.GSTNStatus ?? ""}";
                                    }
                                }
                                else
                                {
                                    // A lookup failure is recorded with TxnOutcome.
                                    item.ETINValidationFlag = 2; item.ctlUploadFlag = "V";
                                    ErrorDescription = objResponse.TxnOutcome;
                                }


                                // Records the error once for either failure route.
                                if (item.ETINValidationFlag == 2)
                                {
                                    item.ErrorMessage = item.ErrorMessage + ErrorDescription;

                                    blnValid = false;
                                    // Logged with the label "SupEcoSec9Of5Detail", the ETIN and
                                    // empty document and place-of-supply arguments.
                                    this.AddErrorToValidationErrorList("SupEcoSec9Of5Detail", item.ETIN, "", "", ErrorDescription, "", "");
                                }
                            }

                        }
                        // A failure reddens the outer tab, the middle original-tables tab and this
                        // section's tab.
                        if (!blnValid)
                        {
                            TabSUPECOorSUBECOA.Foreground = System.Windows.Media.Brushes.Red;
                            TabSUPECO.Foreground = System.Windows.Media.Brushes.Red;
                            tabSupecoPayTaxSec9Of5.Foreground = System.Windows.Media.Brushes.Red;

                            // Regroups by upload flag with automatic expansion off.
                            sfSupEcoSec9Of5.ShowGroupDropArea = true; sfSupEcoSec9Of5.AutoExpandGroups = false;
                            sfSupEcoSec9Of5.GroupColumnDescriptions.Clear();
                            sfSupEcoSec9Of5.GroupColumnDescriptions.Add(new Syncfusion.UI.Xaml.Grid.GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                            Group addGroup = null;
                            // Expands the last group only.
                            addGroup = sfSupEcoSec9Of5.View.Groups[sfSupEcoSec9Of5.View.Groups.Count - 1] as Group;
                            sfSupEcoSec9Of5.ExpandGroup(addGroup);
                        }
                        else
                        {
                            // Success sets only this section's tab black and removes the grouping.
                            tabSupecoPayTaxSec9Of5.Foreground = System.Windows.Media.Brushes.Black;
                            sfSupEcoSec9Of5.GroupColumnDescriptions.Clear();
                        }
                    }
                    //  SupEcoSec9Of5Detail End

                    //  SupEcoASec52Detail
                    ProgressPanel.progressText = "Validating SupEcoASec52Detail GSTIN...";
                    // Outer index 1 switches to the amended tables, which have their own inner
                    // control, TabSubSUPECOA.
                    selectedTabIndex = 14;
                    TabSUPECOorSUBECOAMain.SelectedIndex = 1;
                    // Inner index 0 of the amended-tables control.
                    TabSubSUPECOA.SelectedIndex = 0;
                    await Task.Delay(200);
                    // A fresh result for SupEcoASec52Detail.
                    blnValid = true;
                    // The section's own tab starts black, and stays black on success because the
                    // pass branch below only removes the grouping.
                    tabSupecoaCollectTaxSec52.Foreground = System.Windows.Media.Brushes.Black;
                    // Skips the section when SupEcoASec52Detail is null or empty.
                    if (this.DataSource?.SupEcoASec52Detail?.Count > 0)
                    {
                        // Clears earlier grouping.
                        if (sfSupEcoASec52.GroupColumnDescriptions != null && sfSupEcoASec52.GroupColumnDescriptions.Count > 0)
                            sfSupEcoASec52.GroupColumnDescriptions.Clear();

                        // Visits the amended rows not flagged "U".
                        foreach (var item in this.DataSource?.SupEcoASec52Detail.Where(x => x.ctlUploadFlag != "U"))
                        {
                            // Cleared once per row, before both the ETIN and the OrginalEtin
                            // checks, so a row that fails both holds the two texts joined in that
                            // order.
                            item.ErrorMessage = "";
                            // The current ETIN is checked first.
                            if (!string.IsNullOrEmpty(item.ETIN))
                            {
                                // Trimmed and upper-cased before the lookup.
                                TPSearch.SearchGSTIN = item.ETIN.Trim().ToUpper();
                                objResponse = await TPSearch.SearchTaxPayer();
                                if (objResponse.IsSuccess)
                                {
                                    // Flag 1 on success; the status test below may replace it with
                                    // 2.
                                    item.ETINValidationFlag = 1;
                                    if (!string.IsNullOrEmpty(objResponse?.RespObj?.TradeName ?? ""))
                                        item.ETINTradeName = objResponse?.RespObj?.TradeName ?? "";
                                    else
                                        item.ETINTradeName = objResponse?.RespObj?.BusinessLegalName ?? "";

                                    // Finds this taxpayer's master row for the ETIN.
                                    var dbGSTIN = this.SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == item.ETIN.ToUpper().Trim());
                                    if (dbGSTIN == null)
                                    {
                                        var dbGSTINNew = new EvviTo.Core.SharedModel.GSTINMasterList();
                                        dbGSTINNew.TPClientId = this.TaxPayerID;
                                        dbGSTINNew.GSTIN = item.ETIN.Trim().ToUpper();
                                        dbGSTINNew.IsVerified = "Y";
                                        dbGSTINNew.Category = "Customer";
                                        dbGSTINNew.LegalName = objResponse?.RespObj?.BusinessLegalName ?? "";
                                        if (!string.IsNullOrEmpty(objResponse?.RespObj?.TradeName ?? ""))
                                            dbGSTINNew.TraderName = objResponse?.RespObj?.TradeName ?? "";
                                        else
                                            dbGSTINNew.TraderName = objResponse?.RespObj?.BusinessLegalName ?? "";
                                        this.SearchTaxPayerDBContext.dbGSTINMasterList.Add(dbGSTINNew);
                                        // Committed at once.
                                        this.SearchTaxPayerDBContext.SaveChanges();
                                    }
                                    else
                                    {
                                        dbGSTIN.IsVerified = "Y";
                                        dbGSTIN.LegalName = objResponse?.RespObj?.BusinessLegalName ?? "";
                                        if (!string.IsNullOrEmpty(objResponse?.RespObj?.TradeName ?? ""))
                                            dbGSTIN.TraderName = objResponse?.RespObj?.TradeName ?? "";
                                        else
                                            dbGSTIN.TraderName = objResponse?.RespObj?.BusinessLegalName ?? "";
                                        this.SearchTaxPayerDBContext.Entry(dbGSTIN).State = System.Data.Entity.EntityState.Modified;
                                        // The update is written with every column marked modified.
                                        this.SearchTaxPayerDBContext.SaveChanges();
                                    }
                                    // An inactive or cancelled status fails the ETIN.
                                    if ((objResponse?.RespObj?.GSTNStatus ?? "").ToUpper().Contains("INACTIVE") || (objResponse?.RespObj?.GSTNStatus ?? "").ToUpper().Contains("CANCEL"))
                                    {
                                        item.ETINValidationFlag = 2;
                                        item.ctlUploadFlag = "V";
                                        ErrorDescription = $"GSTIN Status is {objResponse?.RespObj?.GSTNStatus ?? ""}";
                                    }
                                }
                                else
                                {
                                    // A failed lookup sets the ETIN flag to 2 and marks the row
                                    // "V".
                                    item.ETINValidationFlag = 2; item.ctlUploadFlag = "V";
                                    ErrorDescription = objResponse.TxnOutcome;
                                }


                                // Reads only the ETIN flag.
                                if (item.ETINValidationFlag == 2)
                                {
                                    item.ErrorMessage = item.ErrorMessage + ErrorDescription;

                                    blnValid = false;
                                    // Logged with the label "SupEcoASec52Detail" and the ETIN.
                                    this.AddErrorToValidationErrorList("SupEcoASec52Detail", item.ETIN, "", "", ErrorDescription, "", "");
                                }
                            }

                            // OrginalEtin, spelled as declared, is checked after the ETIN and
                            // keeps its own flag and display name; either failure alone marks the
                            // row "V".
                            if (!string.IsNullOrEmpty(item.OrginalEtin))
                            {
                                // Trimmed and upper-cased before the lookup.
                                TPSearch.SearchGSTIN = item.OrginalEtin.Trim().ToUpper();
                                objResponse = await TPSearch.SearchTaxPayer();
                                if (objResponse.IsSuccess)
                                {
                                    // This flag reflects only OrginalEtin, never the ETIN result
                                    // above.
                                    item.OrginalEtinValidationFlag = 1;
                                    if (!string.IsNullOrEmpty(objResponse?.RespObj?.TradeName ?? ""))
                                        item.OrginalEtinTradeName = objResponse?.RespObj?.TradeName ?? "";
                                    else
                                        item.OrginalEtinTradeName = objResponse?.RespObj?.BusinessLegalName ?? "";

                                    // Finds the master row for OrginalEtin; if it equals the ETIN,
                                    // the record saved moments ago is found and updated.
                                    var dbGSTIN = this.SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == item.OrginalEtin.ToUpper().Trim());
                                    if (dbGSTIN == null)
                                    {
                                        var dbGSTINNew = new EvviTo.Core.SharedModel.GSTINMasterList();
                                        dbGSTINNew.TPClientId = this.TaxPayerID;
                                        dbGSTINNew.GSTIN = item.OrginalEtin.Trim().ToUpper();
                                        dbGSTINNew.IsVerified = "Y";
                                        dbGSTINNew.Category = "Customer";
                                        dbGSTINNew.LegalName = objResponse?.RespObj?.BusinessLegalName ?? "";
                                        if (!string.IsNullOrEmpty(objResponse?.RespObj?.TradeName ?? ""))
                                            dbGSTINNew.TraderName = objResponse?.RespObj?.TradeName ?? "";
                                        else
                                            dbGSTINNew.TraderName = objResponse?.RespObj?.BusinessLegalName ?? "";
                                        this.SearchTaxPayerDBContext.dbGSTINMasterList.Add(dbGSTINNew);
                                        // Committed at once.
                                        this.SearchTaxPayerDBContext.SaveChanges();
                                    }
                                    else
                                    {
                                        dbGSTIN.IsVerified = "Y";
                                        dbGSTIN.LegalName = objResponse?.RespObj?.BusinessLegalName ?? "";
                                        if (!string.IsNullOrEmpty(objResponse?.RespObj?.TradeName ?? ""))
                                            dbGSTIN.TraderName = objResponse?.RespObj?.TradeName ?? "";
                                        else
                                            dbGSTIN.TraderName = objResponse?.RespObj?.BusinessLegalName ?? "";
                                        this.SearchTaxPayerDBContext.Entry(dbGSTIN).State = System.Data.Entity.EntityState.Modified;
                                        // Written with every column marked modified.
                                        this.SearchTaxPayerDBContext.SaveChanges();
                                    }
                                    // The same INACTIVE or CANCEL test, applied to OrginalEtin's
                                    // status.
                                    if ((objResponse?.RespObj?.GSTNStatus ?? "").ToUpper().Contains("INACTIVE") || (objResponse?.RespObj?.GSTNStatus ?? "").ToUpper().Contains("CANCEL"))
                                    {
                                        item.OrginalEtinValidationFlag = 2;
                                        item.ctlUploadFlag = "V";
                                        ErrorDescription = $"GSTIN Status is {objResponse?.RespObj?.GSTNStatus ?? ""}";
                                    }
                                }
                                else
                                {
                                    // A failed lookup sets the OrginalEtin flag to 2 and marks the
                                    // row "V".
                                    item.OrginalEtinValidationFlag = 2; item.ctlUploadFlag = "V";
                                    ErrorDescription = objResponse.TxnOutcome;
                                }


                                // Reads only the OrginalEtin flag, so an ETIN failure above is not
                                // recorded a second time.
                                if (item.OrginalEtinValidationFlag == 2)
                                {
                                    item.ErrorMessage = item.ErrorMessage + ErrorDescription;

                                    blnValid = false;
                                    // This entry carries the row's ETIN as its GSTIN argument, so
                                    // the description is what tells it apart from an ETIN failure
                                    // on the same row.
                                    this.AddErrorToValidationErrorList("SupEcoASec52Detail", item.ETIN, "", "", ErrorDescription, "", "");
                                }
                            }
                        }
                        // A failure colours the outer tab, the middle amended-tables tab and this
                        // section's own tab red.
                        if (!blnValid)
                        {
                            TabSUPECOorSUBECOA.Foreground = System.Windows.Media.Brushes.Red;
                            TabSUPECOA.Foreground = System.Windows.Media.Brushes.Red;
                            tabSupecoaCollectTaxSec52.Foreground = System.Windows.Media.Brushes.Red;

                            // Regroups by upload flag with automatic expansion off.
                            sfSupEcoASec52.ShowGroupDropArea = true; sfSupEcoASec52.AutoExpandGroups = false;
                            sfSupEcoASec52.GroupColumnDescriptions.Clear();
                            sfSupEcoASec52.GroupColumnDescriptions.Add(new Syncfusion.UI.Xaml.Grid.GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                            Group addGroup = null;
                            // Expands only the last group in the view's order.
                            addGroup = sfSupEcoASec52.View.Groups[sfSupEcoASec52.View.Groups.Count - 1] as Group;
                            sfSupEcoASec52.ExpandGroup(addGroup);
                        }
                        else
                        {
                            // Success only removes the grouping; the tab keeps the black it was
                            // given before the loop.
                            sfSupEcoASec52.GroupColumnDescriptions.Clear();
                        }
                    }
                    //  SupEcoASec52Detail End

                    //  SupEcoASec9Of5Detail
                    ProgressPanel.progressText = "Validating SupEcoASec9Of5Detail GSTIN...";
                    // The same outer index as the section before, now with inner index 1 of the
                    // amended-tables control.
                    selectedTabIndex = 14;
                    TabSUPECOorSUBECOAMain.SelectedIndex = 1;
                    TabSubSUPECOA.SelectedIndex = 1;
                    await Task.Delay(200);
                    // A fresh result for SupEcoASec9Of5Detail.
                    blnValid = true;
                    // This section's tab starts black.
                    tabSupecoAPayTaxSec9Of5.Foreground = System.Windows.Media.Brushes.Black;
                    // Skips the section when SupEcoASec9Of5Detail is null or empty.
                    if (this.DataSource?.SupEcoASec9Of5Detail?.Count > 0)
                    {
                        // Clears earlier grouping.
                        if (sfSupEcoASec9Of5.GroupColumnDescriptions != null && sfSupEcoASec9Of5.GroupColumnDescriptions.Count > 0)
                            sfSupEcoASec9Of5.GroupColumnDescriptions.Clear();

                        // Visits the amended rows not flagged "U".
                        foreach (var item in this.DataSource?.SupEcoASec9Of5Detail.Where(x => x.ctlUploadFlag != "U"))
                        {
                            // Reset once per row, before the ETIN and OrginalEtin checks.
                            item.ErrorMessage = "";
                            // The current ETIN is checked first.
                            if (!string.IsNullOrEmpty(item.ETIN))
                            {
                                // Trimmed and upper-cased before the lookup.
                                TPSearch.SearchGSTIN = item.ETIN.Trim().ToUpper();
                                objResponse = await TPSearch.SearchTaxPayer();
                                if (objResponse.IsSuccess)
                                {
                                    // Flag 1 on success, which the status test may change to 2.
                                    item.ETINValidationFlag = 1;
                                    if (!string.IsNullOrEmpty(objResponse?.RespObj?.TradeName ?? ""))
                                        item.ETINTradeName = objResponse?.RespObj?.TradeName ?? "";
                                    else
                                        item.ETINTradeName = objResponse?.RespObj?.BusinessLegalName ?? "";

                                    // Finds this taxpayer's master row for the ETIN.
                                    var dbGSTIN = this.SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == item.ETIN.ToUpper().Trim());
                                    if (dbGSTIN == null)
                                    {
                                        var dbGSTINNew = new EvviTo.Core.SharedModel.GSTINMasterList();
                                        dbGSTINNew.TPClientId = this.TaxPayerID;
                                        dbGSTINNew.GSTIN = item.ETIN.Trim().ToUpper();
                                        dbGSTINNew.IsVerified = "Y";
                                        dbGSTINNew.Category = "Customer";
                                        dbGSTINNew.LegalName = objResponse?.RespObj?.BusinessLegalName ?? "";
                                        if (!string.IsNullOrEmpty(objResponse?.RespObj?.TradeName ?? ""))
                                            dbGSTINNew.TraderName = objResponse?.RespObj?.TradeName ?? "";
                                        else
                                            dbGSTINNew.TraderName = objResponse?.RespObj?.BusinessLegalName ?? "";
                                        this.SearchTaxPayerDBContext.dbGSTINMasterList.Add(dbGSTINNew);
                                        this.SearchTaxPayerDBContext.SaveChanges();
                                    }
                                    else
                                    {
                                        dbGSTIN.IsVerified = "Y";
                                        dbGSTIN.LegalName = objResponse?.RespObj?.BusinessLegalName ?? "";
                                        if (!string.IsNullOrEmpty(objResponse?.RespObj?.TradeName ?? ""))
                                            dbGSTIN.TraderName = objResponse?.RespObj?.TradeName ?? "";
                                        else
                                            dbGSTIN.TraderName = objResponse?.RespObj?.BusinessLegalName ?? "";
                                        this.SearchTaxPayerDBContext.Entry(dbGSTIN).State = System.Data.Entity.EntityState.Modified;
                                        this.SearchTaxPayerDBContext.SaveChanges();
                                    }
                                    // An inactive or cancelled status fails the ETIN.
                                    if ((objResponse?.RespObj?.GSTNStatus ?? "").ToUpper().Contains("INACTIVE") || (objResponse?.RespObj?.GSTNStatus ?? "").ToUpper().Contains("CANCEL"))
                                    {
                                        item.ETINValidationFlag = 2;
                                        item.ctlUploadFlag = "V";
                                        ErrorDescription = $"GSTIN Status is {objResponse?.RespObj?.GSTNStatus ?? ""}";
                                    }
                                }
                                else
                                {
                                    // A failed lookup marks the row "V".
                                    item.ETINValidationFlag = 2; item.ctlUploadFlag = "V";
                                    ErrorDescription = objResponse.TxnOutcome;
                                }


                                // Records the ETIN error once for either failure route.
                                if (item.ETINValidationFlag == 2)
                                {
                                    item.ErrorMessage = item.ErrorMessage + ErrorDescription;

                                    blnValid = false;
                                    this.AddErrorToValidationErrorList("SupEcoSec9Of5Detail", item.ETIN, "", "", ErrorDescription, "", "");
                                }
                            }

                            // OrginalEtin is checked second, with its own flag and display name.
                            if (!string.IsNullOrEmpty(item.OrginalEtin))
                            {
                                // Trimmed and upper-cased before the lookup.
                                TPSearch.SearchGSTIN = item.OrginalEtin.Trim().ToUpper();
                                objResponse = await TPSearch.SearchTaxPayer();
                                if (objResponse.IsSuccess)
                                {
                                    // Flag 1 on success; replaced by 2 below on an inactive or
                                    // cancelled status.
                                    item.OrginalEtinValidationFlag = 1;
                                    if (!string.IsNullOrEmpty(objResponse?.RespObj?.TradeName ?? ""))
                                        item.OrginalEtinTradeName = objResponse?.RespObj?.TradeName ?? "";
                                    else
                                        item.OrginalEtinTradeName = objResponse?.RespObj?.BusinessLegalName ?? "";

                                    // Finds the master row for OrginalEtin for the current
                                    // TaxPayerID.
                                    var dbGSTIN = this.SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == item.OrginalEtin.ToUpper().Trim());
                                    if (dbGSTIN == null)
                                    {
                                        var dbGSTINNew = new EvviTo.Core.SharedModel.GSTINMasterList();
                                        dbGSTINNew.TPClientId = this.TaxPayerID;
                                        dbGSTINNew.GSTIN = item.OrginalEtin.Trim().ToUpper();
                                        dbGSTINNew.IsVerified = "Y";
                                        dbGSTINNew.Category = "Customer";
                                        dbGSTINNew.LegalName = objResponse?.RespObj?.BusinessLegalName ?? "";
                                        if (!string.IsNullOrEmpty(objResponse?.RespObj?.TradeName ?? ""))
                                            dbGSTINNew.TraderName = objResponse?.RespObj?.TradeName ?? "";
                                        else
                                            dbGSTINNew.TraderName = objResponse?.RespObj?.BusinessLegalName ?? "";
                                        this.SearchTaxPayerDBContext.dbGSTINMasterList.Add(dbGSTINNew);
                                        this.SearchTaxPayerDBContext.SaveChanges();
                                    }
                                    else
                                    {
                                        dbGSTIN.IsVerified = "Y";
                                        dbGSTIN.LegalName = objResponse?.RespObj?.BusinessLegalName ?? "";
                                        if (!string.IsNullOrEmpty(objResponse?.RespObj?.TradeName ?? ""))
                                            dbGSTIN.TraderName = objResponse?.RespObj?.TradeName ?? "";
                                        else
                                            dbGSTIN.TraderName = objResponse?.RespObj?.BusinessLegalName ?? "";
                                        this.SearchTaxPayerDBContext.Entry(dbGSTIN).State = System.Data.Entity.EntityState.Modified;
                                        this.SearchTaxPayerDBContext.SaveChanges();
                                    }
                                    // The same status test, applied to OrginalEtin.
                                    if ((objResponse?.RespObj?.GSTNStatus ?? "").ToUpper().Contains("INACTIVE") || (objResponse?.RespObj?.GSTNStatus ?? "").ToUpper().Contains("CANCEL"))
                                    {
                                        item.OrginalEtinValidationFlag = 2;
                                        item.ctlUploadFlag = "V";
                                        ErrorDescription = $"GSTIN Status is {objResponse?.RespObj?.GSTNStatus ?? ""}";
                                    }
                                }
                                else
                                {
                                    // A failed lookup sets the OrginalEtin flag to 2 and marks the
                                    // row "V".
                                    item.OrginalEtinValidationFlag = 2; item.ctlUploadFlag = "V";
                                    ErrorDescription = objResponse.TxnOutcome;
                                }

                                // Reads only the OrginalEtin flag.
                                if (item.OrginalEtinValidationFlag == 2)
                                {
                                    item.ErrorMessage = item.ErrorMessage + ErrorDescription;

                                    blnValid = false;
                                    // This entry passes OrginalEtin itself as the GSTIN argument.
                                    this.AddErrorToValidationErrorList("SupEcoASec9Of5Detail", item.OrginalEtin, "", "", ErrorDescription, "", "");
                                }
                            }
                        }
                        // A failure reddens the outer tab, the middle amended-tables tab and this
                        // section's own tab.
                        if (!blnValid)
                        {
                            TabSUPECOorSUBECOA.Foreground = System.Windows.Media.Brushes.Red;
                            TabSUPECOA.Foreground = System.Windows.Media.Brushes.Red;
                            tabSupecoAPayTaxSec9Of5.Foreground = System.Windows.Media.Brushes.Red;

                            // Regroups by upload flag with automatic expansion off.
                            sfSupEcoASec9Of5.ShowGroupDropArea = true; sfSupEcoASec9Of5.AutoExpandGroups = false;
                            sfSupEcoASec9Of5.GroupColumnDescriptions.Clear();
                            sfSupEcoASec9Of5.GroupColumnDescriptions.Add(new Syncfusion.UI.Xaml.Grid.GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                            Group addGroup = null;
                            // Expands only the last group.
                            addGroup = sfSupEcoASec9Of5.View.Groups[sfSupEcoASec9Of5.View.Groups.Count - 1] as Group;
                            sfSupEcoASec9Of5.ExpandGroup(addGroup);
                        }
                        else
                        {
                            // Success sets only this section's tab black and removes the grouping.
                            tabSupecoAPayTaxSec9Of5.Foreground = System.Windows.Media.Brushes.Black;
                            sfSupEcoASec9Of5.GroupColumnDescriptions.Clear();
                        }
                    }
                    //  SupEcoASec9Of5Detail End

                    //B2B
                    ProgressPanel.progressText = "Validating EcomB2bDetail GSTIN...";
                    // The six e-commerce tables share this selectedTabIndex value. The outer
                    // control picks original (0) or amended (1), and TabSubECOM or TabSubECOMA
                    // picks the table; this one is 0 and 0.
                    selectedTabIndex = 15;
                    TabEcomOrEcomAMain.SelectedIndex = 0;
                    TabSubECOM.SelectedIndex = 0;
                    await Task.Delay(200);
                    // A fresh result for EcomB2bDetail.
                    blnValid = true;
                    // Only this inner tab is reset here; its parents were reset before the first
                    // e-commerce section.
                    tabEcomB2b.Foreground = System.Windows.Media.Brushes.Black;
                    // Skips the section when EcomB2bDetail is null or empty.
                    if (this.DataSource?.EcomB2bDetail?.Count > 0)
                    {
                        // Clears earlier grouping before any flags change.
                        if (sfEcomB2binv.GroupColumnDescriptions != null && sfEcomB2binv.GroupColumnDescriptions.Count > 0)
                            sfEcomB2binv.GroupColumnDescriptions.Clear();
                        // Visits the rows not flagged "U".
                        foreach (var item in this.DataSource?.EcomB2bDetail.Where(x => x.ctlUploadFlag != "U"))
                        {
                            // Cleared once per row, before the RTIN and STIN checks, so a row
                            // failing both holds the RTIN text followed by the STIN text.
                            item.ErrorMessage = "";
                            // Rows here carry two GSTIN columns, RTIN and STIN; each is checked
                            // when present, RTIN first.
                            if (!string.IsNullOrEmpty(item.RTIN))
                            {
                                // Trimmed and upper-cased before the lookup.
                                TPSearch.SearchGSTIN = item.RTIN.Trim().ToUpper();
                                objResponse = await TPSearch.SearchTaxPayer();
                                if (objResponse.IsSuccess)
                                {
                                    // Flag 1 on success; the status test below may replace it with
                                    // 2.
                                    item.RTINValidationFlag = 1;
                                    if (!string.IsNullOrEmpty(objResponse?.RespObj?.TradeName ?? ""))
                                        item.RTINTradeName = objResponse?.RespObj?.TradeName ?? "";
                                    else
                                        item.RTINTradeName = objResponse?.RespObj?.BusinessLegalName ?? "";

                                    // Finds this taxpayer's master row for the RTIN, compared
                                    // after trimming and upper-casing.
                                    var dbGSTIN = this.SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == item.RTIN.ToUpper().Trim());
                                    if (dbGSTIN == null)
                                    {
                                        var dbGSTINNew = new EvviTo.Core.SharedModel.GSTINMasterList();
                                        dbGSTINNew.TPClientId = this.TaxPayerID;
                                        dbGSTINNew.GSTIN = item.RTIN.Trim().ToUpper();
                                        dbGSTINNew.IsVerified = "Y";
                                        dbGSTINNew.Category = "Customer";
                                        dbGSTINNew.LegalName = objResponse?.RespObj?.BusinessLegalName ?? "";
                                        if (!string.IsNullOrEmpty(objResponse?.RespObj?.TradeName ?? ""))
                                            dbGSTINNew.TraderName = objResponse?.RespObj?.TradeName ?? "";
                                        else
                                            dbGSTINNew.TraderName = objResponse?.RespObj?.BusinessLegalName ?? "";
                                        this.SearchTaxPayerDBContext.dbGSTINMasterList.Add(dbGSTINNew);
                                        // Committed at once.
                                        this.SearchTaxPayerDBContext.SaveChanges();
                                    }
                                    else
                                    {
                                        dbGSTIN.IsVerified = "Y";
                                        dbGSTIN.LegalName = objResponse?.RespObj?.BusinessLegalName ?? "";
                                        if (!string.IsNullOrEmpty(objResponse?.RespObj?.TradeName ?? ""))
                                            dbGSTIN.TraderName = objResponse?.RespObj?.TradeName ?? "";
                                        else
                                            dbGSTIN.TraderName = objResponse?.RespObj?.BusinessLegalName ?? "";
                                        this.SearchTaxPayerDBContext.Entry(dbGSTIN).State = System.Data.Entity.EntityState.Modified;
                                        // Written with every column marked modified.
                                        this.SearchTaxPayerDBContext.SaveChanges();
                                    }
                                    // An inactive or cancelled status fails the RTIN after the
                                    // master row has been saved.
                                    if ((objResponse?.RespObj?.GSTNStatus ?? "").ToUpper().Contains("INACTIVE") || (objResponse?.RespObj?.GSTNStatus ?? "").ToUpper().Contains("CANCEL"))
                                    {
                                        item.RTINValidationFlag = 2;
                                        item.ctlUploadFlag = "V";
                                        ErrorDescription = $"GSTIN Status is {objResponse?.RespObj?.GSTNStatus ?? ""}";
                                    }
                                }
                                else
                                {
                                    // A failed lookup sets the RTIN flag to 2 and marks the row
                                    // "V".
                                    item.RTINValidationFlag = 2; item.ctlUploadFlag = "V";
                                    ErrorDescription = objResponse.TxnOutcome;
                                }

                                // Reads only the RTIN flag.
                                if (item.RTINValidationFlag == 2)
                                {
                                    item.ErrorMessage = item.ErrorMessage + ErrorDescription;

                                    blnValid = false;
                                    // Logged with the RTIN, an empty document number and the row's
                                    // place of supply.
                                    this.AddErrorToValidationErrorList("EcomB2bDetail", item.RTIN, "", item.POS, ErrorDescription, "", "");
                                }
                            }

                            // The STIN is checked independently, whatever the RTIN result.
                            if (!string.IsNullOrEmpty(item.STIN))
                            {
                                // Trimmed and upper-cased before the lookup.
                                TPSearch.SearchGSTIN = item.STIN.Trim().ToUpper();
                                objResponse = await TPSearch.SearchTaxPayer();
                                if (objResponse.IsSuccess)
                                {
                                    // The STIN flag is separate from the RTIN flag.
                                    item.STINValidationFlag = 1;
                                    if (!string.IsNullOrEmpty(objResponse?.RespObj?.TradeName ?? ""))
                                        item.STINTradeName = objResponse?.RespObj?.TradeName ?? "";
                                    else
                                        item.STINTradeName = objResponse?.RespObj?.BusinessLegalName ?? "";

                                    // Finds the master row for the STIN; the same value saved
                                    // moments ago as an RTIN would be found and updated here.
                                    var dbGSTIN = this.SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == item.STIN.ToUpper().Trim());
                                    if (dbGSTIN == null)
                                    {
                                        var dbGSTINNew = new EvviTo.Core.SharedModel.GSTINMasterList();
                                        dbGSTINNew.TPClientId = this.TaxPayerID;
                                        dbGSTINNew.GSTIN = item.STIN.Trim().ToUpper();
                                        dbGSTINNew.IsVerified = "Y";
                                        dbGSTINNew.Category = "Customer";
                                        dbGSTINNew.LegalName = objResponse?.RespObj?.BusinessLegalName ?? "";
                                        if (!string.IsNullOrEmpty(objResponse?.RespObj?.TradeName ?? ""))
                                            dbGSTINNew.TraderName = objResponse?.RespObj?.TradeName ?? "";
                                        else
                                            dbGSTINNew.TraderName = objResponse?.RespObj?.BusinessLegalName ?? "";
                                        this.SearchTaxPayerDBContext.dbGSTINMasterList.Add(dbGSTINNew);
                                        this.SearchTaxPayerDBContext.SaveChanges();
                                    }
                                    else
                                    {
                                        dbGSTIN.IsVerified = "Y";
                                        dbGSTIN.LegalName = objResponse?.RespObj?.BusinessLegalName ?? "";
                                        if (!string.IsNullOrEmpty(objResponse?.RespObj?.TradeName ?? ""))
                                            dbGSTIN.TraderName = objResponse?.RespObj?.TradeName ?? "";
                                        else
                                            dbGSTIN.TraderName = objResponse?.RespObj?.BusinessLegalName ?? "";
                                        this.SearchTaxPayerDBContext.Entry(dbGSTIN).State = System.Data.Entity.EntityState.Modified;
                                        this.SearchTaxPayerDBContext.SaveChanges();
                                    }
                                    // The same status test, applied to the STIN.
                                    if ((objResponse?.RespObj?.GSTNStatus ?? "").ToUpper().Contains("INACTIVE") || (objResponse?.RespObj?.GSTNStatus ?? "").ToUpper().Contains("CANCEL"))
                                    {
                                        item.STINValidationFlag = 2;
                                        item.ctlUploadFlag = "V";
                                        ErrorDescription = $"GSTIN Status is {objResponse?.RespObj?.GSTNStatus ?? ""}";
                                    }
                                }
                                else
                                {
                                    // A failed lookup sets the STIN flag to 2 and marks the row
                                    // "V".
                                    item.STINValidationFlag = 2; item.ctlUploadFlag = "V";
                                    ErrorDescription = objResponse.TxnOutcome;
                                }
                                // Reads only the STIN flag, so an RTIN failure is not recorded
                                // again.
                                if (item.STINValidationFlag == 2)
                                {
                                    item.ErrorMessage = item.ErrorMessage + ErrorDescription;

                                    blnValid = false;
                                    // Logged with the same label as the RTIN entry but with the
                                    // STIN as the GSTIN argument.
                                    this.AddErrorToValidationErrorList("EcomB2bDetail", item.STIN, "", item.POS, ErrorDescription, "", "");
                                }
                            }

                        }
                        // A failure reddens the outer e-commerce tab, the original-tables tab and
                        // this section's tab.
                        if (!blnValid)
                        {
                            TabEcomOrEcomA.Foreground = System.Windows.Media.Brushes.Red;
                            TabEcom.Foreground = System.Windows.Media.Brushes.Red;
                            tabEcomB2b.Foreground = System.Windows.Media.Brushes.Red;

                            // Regroups by upload flag with automatic expansion off.
                            sfEcomB2binv.ShowGroupDropArea = true; sfEcomB2binv.AutoExpandGroups = false;
                            sfEcomB2binv.GroupColumnDescriptions.Clear();
                            sfEcomB2binv.GroupColumnDescriptions.Add(new Syncfusion.UI.Xaml.Grid.GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                            Group addGroup = null;
                            // Expands only the last group in the view's order.
                            addGroup = sfEcomB2binv.View.Groups[sfEcomB2binv.View.Groups.Count - 1] as Group;
                            sfEcomB2binv.ExpandGroup(addGroup);
                        }
                        else
                        {
                            // Success sets only the inner tab black and removes the grouping.
                            tabEcomB2b.Foreground = System.Windows.Media.Brushes.Black;
                            sfEcomB2binv.GroupColumnDescriptions.Clear();
                        }
                    }
                    //B2B END

                    //B2C
                    ProgressPanel.progressText = "Validating EcomB2cDetail GSTIN...";
                    // The same outer index as the section before, now inner index 1 of TabSubECOM.
                    selectedTabIndex = 15;
                    TabEcomOrEcomAMain.SelectedIndex = 0;
                    TabSubECOM.SelectedIndex = 1;
                    await Task.Delay(200);
                    // A fresh result for EcomB2cDetail.
                    blnValid = true;
                    tabEcomB2c.Foreground = System.Windows.Media.Brushes.Black;
                    // Skips the section when EcomB2cDetail is null or empty.
                    if (this.DataSource?.EcomB2cDetail?.Count > 0)
                    {
                        // Clears earlier grouping.
                        if (sfEcomB2cinv.GroupColumnDescriptions != null && sfEcomB2cinv.GroupColumnDescriptions.Count > 0)
                            sfEcomB2cinv.GroupColumnDescriptions.Clear();
                        // Visits the rows not flagged "U".
                        foreach (var item in this.DataSource?.EcomB2cDetail.Where(x => x.ctlUploadFlag != "U"))
                        {
                            // Each visited row starts with an empty ErrorMessage.
                            item.ErrorMessage = "";
                            // Only the STIN is checked for these rows.
                            if (!string.IsNullOrEmpty(item.STIN))
                            {
                                // Trimmed and upper-cased before the lookup.
                                TPSearch.SearchGSTIN = item.STIN.Trim().ToUpper();
                                objResponse = await TPSearch.SearchTaxPayer();
                                if (objResponse.IsSuccess)
                                {
                                    // Flag 1 on success, which the status test may change to 2.
                                    item.STINValidationFlag = 1;
                                    if (!string.IsNullOrEmpty(objResponse?.RespObj?.TradeName ?? ""))
                                        item.STINTradeName = objResponse?.RespObj?.TradeName ?? "";
                                    else
                                        item.STINTradeName = objResponse?.RespObj?.BusinessLegalName ?? "";

                                    // Finds this taxpayer's master row for the STIN.
                                    var dbGSTIN = this.SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == item.STIN.ToUpper().Trim());
                                    if (dbGSTIN == null)
                                    {
                                        var dbGSTINNew = new EvviTo.Core.SharedModel.GSTINMasterList();
                                        dbGSTINNew.TPClientId = this.TaxPayerID;
                                        dbGSTINNew.GSTIN = item.STIN.Trim().ToUpper();
                                        dbGSTINNew.IsVerified = "Y";
                                        dbGSTINNew.Category = "Customer";
                                        dbGSTINNew.LegalName = objResponse?.RespObj?.BusinessLegalName ?? "";
                                        if (!string.IsNullOrEmpty(objResponse?.RespObj?.TradeName ?? ""))
                                            dbGSTINNew.TraderName = objResponse?.RespObj?.TradeName ?? "";
                                        else
                                            dbGSTINNew.TraderName = objResponse?.RespObj?.BusinessLegalName ?? "";
                                        this.SearchTaxPayerDBContext.dbGSTINMasterList.Add(dbGSTINNew);
                                        this.SearchTaxPayerDBContext.SaveChanges();
                                    }
                                    else
                                    {
                                        dbGSTIN.IsVerified = "Y";
                                        dbGSTIN.LegalName = objResponse?.RespObj?.BusinessLegalName ?? "";
                                        if (!string.IsNullOrEmpty(objResponse?.RespObj?.TradeName ?? ""))
                                            dbGSTIN.TraderName = objResponse?.RespObj?.TradeName ?? "";
                                        else
                                            dbGSTIN.TraderName = objResponse?.RespObj?.BusinessLegalName ?? "";
                                        this.SearchTaxPayerDBContext.Entry(dbGSTIN).State = System.Data.Entity.EntityState.Modified;
                                        this.SearchTaxPayerDBContext.SaveChanges();
                                    }
                                    // An inactive or cancelled status fails the STIN.
                                    if ((objResponse?.RespObj?.GSTNStatus ?? "").ToUpper().Contains("INACTIVE") || (objResponse?.RespObj?.GSTNStatus ?? "").ToUpper().Contains("CANCEL"))
                                    {
                                        item.STINValidationFlag = 2;
                                        item.ctlUploadFlag = "V";
                                        ErrorDescription = $"GSTIN Status is {objResponse?.RespObj?.GSTNStatus ?? ""}";
                                    }
                                }
                                else
                                {
                                    // A failed lookup marks the row "V" and uses TxnOutcome.
                                    item.STINValidationFlag = 2; item.ctlUploadFlag = "V";
                                    ErrorDescription = objResponse.TxnOutcome;
                                }

                                // Both failure routes are recorded here, once.
                                if (item.STINValidationFlag == 2)
                                {
                                    item.ErrorMessage = item.ErrorMessage + ErrorDescription;

                                    blnValid = false;
                                    // Logged with the STIN, an empty document number and the place
                                    // of supply.
                                    this.AddErrorToValidationErrorList("EcomB2cDetail", item.STIN, "", item.POS, ErrorDescription, "", "");
                                }
                            }

                        }
                        // A failure reddens the outer tab, the original-tables tab and this
                        // section's tab.
                        if (!blnValid)
                        {
                            TabEcomOrEcomA.Foreground = System.Windows.Media.Brushes.Red;
                            TabEcom.Foreground = System.Windows.Media.Brushes.Red;
                            tabEcomB2c.Foreground = System.Windows.Media.Brushes.Red;

                            // Regroups by upload flag with automatic expansion off.
                            sfEcomB2cinv.ShowGroupDropArea = true; sfEcomB2cinv.AutoExpandGroups = false;
                            sfEcomB2cinv.GroupColumnDescriptions.Clear();
                            sfEcomB2cinv.GroupColumnDescriptions.Add(new Syncfusion.UI.Xaml.Grid.GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                            Group addGroup = null;
                            // Expands only the last group.
                            addGroup = sfEcomB2cinv.View.Groups[sfEcomB2cinv.View.Groups.Count - 1] as Group;
                            sfEcomB2cinv.ExpandGroup(addGroup);
                        }
                        else
                        {
                            // Success sets only this inner tab black and removes the grouping.
                            tabEcomB2c.Foreground = System.Windows.Media.Brushes.Black;
                            sfEcomB2cinv.GroupColumnDescriptions.Clear();
                        }
                    }
                    //B2C END

                    //RuralUrpToB
                    ProgressPanel.progressText = "Validating EcomUrpToBDetail GSTIN...";
                    // The same outer index as before, now inner index 2 of TabSubECOM.
                    selectedTabIndex = 15;
                    TabEcomOrEcomAMain.SelectedIndex = 0;
                    TabSubECOM.SelectedIndex = 2;
                    await Task.Delay(200);
                    // A fresh result for EcomUrpToBDetail.
                    blnValid = true;
                    tabEcomUrp2b.Foreground = System.Windows.Media.Brushes.Black;
                    // Skips the section when EcomUrpToBDetail is null or empty.
                    if (this.DataSource?.EcomUrpToBDetail?.Count > 0)
                    {
                        // Clears earlier grouping.
                        if (sfEcomUrp2binv.GroupColumnDescriptions != null && sfEcomUrp2binv.GroupColumnDescriptions.Count > 0)
                            sfEcomUrp2binv.GroupColumnDescriptions.Clear();

                        // Visits the rows not flagged "U".
                        foreach (var item in this.DataSource?.EcomUrpToBDetail.Where(x => x.ctlUploadFlag != "U"))
                        {
                            // Each visited row starts with an empty ErrorMessage.
                            item.ErrorMessage = "";
                            // Only the RTIN is checked for these rows.
                            if (!string.IsNullOrEmpty(item.RTIN))
                            {
                                // Trimmed and upper-cased before the lookup.
                                TPSearch.SearchGSTIN = item.RTIN.Trim().ToUpper();
                                objResponse = await TPSearch.SearchTaxPayer();
                                if (objResponse.IsSuccess)
                                {
                                    // Flag 1 on success; may be replaced with 2 below.
                                    item.RTINValidationFlag = 1;
                                    if (!string.IsNullOrEmpty(objResponse?.RespObj?.TradeName ?? ""))
                                        item.RTINTradeName = objResponse?.RespObj?.TradeName ?? "";
                                    else
                                        item.RTINTradeName = objResponse?.RespObj?.BusinessLegalName ?? "";

                                    // Finds this taxpayer's master row for the RTIN.
                                    var dbGSTIN = this.SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == item.RTIN.ToUpper().Trim());
                                    if (dbGSTIN == null)
                                    {
                                        var dbGSTINNew = new EvviTo.Core.SharedModel.GSTINMasterList();
                                        dbGSTINNew.TPClientId = this.TaxPayerID;
                                        dbGSTINNew.GSTIN = item.RTIN.Trim().ToUpper();
                                        dbGSTINNew.IsVerified = "Y";
                                        dbGSTINNew.Category = "Customer";
                                        dbGSTINNew.LegalName = objResponse?.RespObj?.BusinessLegalName ?? "";
                                        if (!string.IsNullOrEmpty(objResponse?.RespObj?.TradeName ?? ""))
                                            dbGSTINNew.TraderName = objResponse?.RespObj?.TradeName ?? "";
                                        else
                                            dbGSTINNew.TraderName = objResponse?.RespObj?.BusinessLegalName ?? "";
                                        this.SearchTaxPayerDBContext.dbGSTINMasterList.Add(dbGSTINNew);
                                        this.SearchTaxPayerDBContext.SaveChanges();
                                    }
                                    else
                                    {
                                        dbGSTIN.IsVerified = "Y";
                                        dbGSTIN.LegalName = objResponse?.RespObj?.BusinessLegalName ?? "";
                                        if (!string.IsNullOrEmpty(objResponse?.RespObj?.TradeName ?? ""))
                                            dbGSTIN.TraderName = objResponse?.RespObj?.TradeName ?? "";
                                        else
                                            dbGSTIN.TraderName = objResponse?.RespObj?.BusinessLegalName ?? "";
                                        this.SearchTaxPayerDBContext.Entry(dbGSTIN).State = System.Data.Entity.EntityState.Modified;
                                        this.SearchTaxPayerDBContext.SaveChanges();
                                    }
                                    // An inactive or cancelled status fails the RTIN.
                                    if ((objResponse?.RespObj?.GSTNStatus ?? "").ToUpper().Contains("INACTIVE") || (objResponse?.RespObj?.GSTNStatus ?? "").ToUpper().Contains("CANCEL"))
                                    {
                                        item.RTINValidationFlag = 2;
                                        item.ctlUploadFlag = "V";
                                        ErrorDescription = $"GSTIN Status is {objResponse?.RespObj?.GSTNStatus ?? ""}";
                                    }
                                }
                                else
                                {
                                    // A failed lookup sets the flag to 2 and marks the row "V".
                                    item.RTINValidationFlag = 2; item.ctlUploadFlag = "V";
                                    ErrorDescription = objResponse.TxnOutcome;
                                }

                                // Records the error once for either failure route.
                                if (item.RTINValidationFlag == 2)
                                {
                                    item.ErrorMessage = item.ErrorMessage + ErrorDescription;

                                    blnValid = false;
                                    // Logged with the label "EcomUrpToBDetail", the RTIN and the
                                    // place of supply.
                                    this.AddErrorToValidationErrorList("EcomUrpToBDetail", item.RTIN, "", item.POS, ErrorDescription, "", "");
                                }
                            }
                        }
                        // A failure reddens the outer tab, the original-tables tab and this
                        // section's tab.
                        if (!blnValid)
                        {
                            TabEcomOrEcomA.Foreground = System.Windows.Media.Brushes.Red;
                            TabEcom.Foreground = System.Windows.Media.Brushes.Red;
                            tabEcomUrp2b.Foreground = System.Windows.Media.Brushes.Red;

                            // Regroups by upload flag with automatic expansion off.
                            sfEcomUrp2binv.ShowGroupDropArea = true; sfEcomUrp2binv.AutoExpandGroups = false;
                            sfEcomUrp2binv.GroupColumnDescriptions.Clear();
                            sfEcomUrp2binv.GroupColumnDescriptions.Add(new Syncfusion.UI.Xaml.Grid.GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                            Group addGroup = null;
                            // Expands only the last group.
                            addGroup = sfEcomUrp2binv.View.Groups[sfEcomUrp2binv.View.Groups.Count - 1] as Group;
                            sfEcomUrp2binv.ExpandGroup(addGroup);
                        }
                        else
                        {
                            // Success sets only this inner tab black and removes the grouping.
                            tabEcomUrp2b.Foreground = System.Windows.Media.Brushes.Black;
                            sfEcomUrp2binv.GroupColumnDescriptions.Clear();
                        }
                    }
                    //RuralUrpToB END

                    //B2B Amendment
                    ProgressPanel.progressText = "Validating EcomB2bDetail GSTIN...";
                    // The amended e-commerce tables use outer index 1 and the TabSubECOMA control;
                    // this one is inner index 0.
                    selectedTabIndex = 15;
                    TabEcomOrEcomAMain.SelectedIndex = 1;
                    TabSubECOMA.SelectedIndex = 0;
                    await Task.Delay(200);
                    // A fresh result for EcomB2baDetail.
                    blnValid = true;
                    // Only this section's inner tab is reset; the amended-tables tab keeps any red
                    // from earlier sections.
                    tabEcomB2ba.Foreground = System.Windows.Media.Brushes.Black;
                    // Skips the section when EcomB2baDetail is null or empty.
                    if (this.DataSource?.EcomB2baDetail?.Count > 0)
                    {
                        // Clears earlier grouping.
                        if (sfEcomB2bainv.GroupColumnDescriptions != null && sfEcomB2bainv.GroupColumnDescriptions.Count > 0)
                            sfEcomB2bainv.GroupColumnDescriptions.Clear();
                        // Visits the amended rows not flagged "U".
                        foreach (var item in this.DataSource?.EcomB2baDetail.Where(x => x.ctlUploadFlag != "U"))
                        {
                            // Cleared once per row, before the RTIN and STIN checks.
                            item.ErrorMessage = "";
                            // The RTIN is checked first, and the STIN after it.
                            if (!string.IsNullOrEmpty(item.RTIN))
                            {
                                // Trimmed and upper-cased before the lookup.
                                TPSearch.SearchGSTIN = item.RTIN.Trim().ToUpper();
                                objResponse = await TPSearch.SearchTaxPayer();
                                if (objResponse.IsSuccess)
                                {
                                    // Flag 1 on success; the status test may change it to 2.
                                    item.RTINValidationFlag = 1;
                                    if (!string.IsNullOrEmpty(objResponse?.RespObj?.TradeName ?? ""))
                                        item.RTINTradeName = objResponse?.RespObj?.TradeName ?? "";
                                    else
                                        item.RTINTradeName = objResponse?.RespObj?.BusinessLegalName ?? "";

                                    // Finds this taxpayer's master row for the RTIN.
                                    var dbGSTIN = this.SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == item.RTIN.ToUpper().Trim());
                                    if (dbGSTIN == null)
                                    {
                                        var dbGSTINNew = new EvviTo.Core.SharedModel.GSTINMasterList();
                                        dbGSTINNew.TPClientId = this.TaxPayerID;
                                        dbGSTINNew.GSTIN = item.RTIN.Trim().ToUpper();
                                        dbGSTINNew.IsVerified = "Y";
                                        dbGSTINNew.Category = "Customer";
                                        dbGSTINNew.LegalName = objResponse?.RespObj?.BusinessLegalName ?? "";
                                        if (!string.IsNullOrEmpty(objResponse?.RespObj?.TradeName ?? ""))
                                            dbGSTINNew.TraderName = objResponse?.RespObj?.TradeName ?? "";
                                        else
                                            dbGSTINNew.TraderName = objResponse?.RespObj?.BusinessLegalName ?? "";
                                        this.SearchTaxPayerDBContext.dbGSTINMasterList.Add(dbGSTINNew);
                                        this.SearchTaxPayerDBContext.SaveChanges();
                                    }
                                    else
                                    {
                                        dbGSTIN.IsVerified = "Y";
                                        dbGSTIN.LegalName = objResponse?.RespObj?.BusinessLegalName ?? "";
                                        if (!string.IsNullOrEmpty(objResponse?.RespObj?.TradeName ?? ""))
                                            dbGSTIN.TraderName = objResponse?.RespObj?.TradeName ?? "";
                                        else
                                            dbGSTIN.TraderName = objResponse?.RespObj?.BusinessLegalName ?? "";
                                        this.SearchTaxPayerDBContext.Entry(dbGSTIN).State = System.Data.Entity.EntityState.Modified;
                                        this.SearchTaxPayerDBContext.SaveChanges();
                                    }
                                    // An inactive or cancelled status fails the RTIN.
                                    if ((objResponse?.RespObj?.GSTNStatus ?? "").ToUpper().Contains("INACTIVE") || (objResponse?.RespObj?.GSTNStatus ?? "").ToUpper().Contains("CANCEL"))
                                    {
                                        item.RTINValidationFlag = 2;
                                        item.ctlUploadFlag = "V";
                                        ErrorDescription = $"GSTIN Status is {objResponse?.RespObj?.GSTNStatus ?? ""}";
                                    }
                                }
                                else
                                {
                                    // A failed lookup sets the RTIN flag to 2 and marks the row
                                    // "V".
                                    item.RTINValidationFlag = 2; item.ctlUploadFlag = "V";
                                    ErrorDescription = objResponse.TxnOutcome;
                                }

                                // Reads only the RTIN flag.
                                if (item.RTINValidationFlag == 2)
                                {
                                    item.ErrorMessage = item.ErrorMessage + ErrorDescription;

                                    blnValid = false;
                                    this.AddErrorToValidationErrorList("EcomB2bDetail", item.RTIN, "", item.POS, ErrorDescription, "", "");
                                }
                            }

                            // The STIN is checked whatever the RTIN result.
                            if (!string.IsNullOrEmpty(item.STIN))
                            {
                                // Trimmed and upper-cased before the lookup.
                                TPSearch.SearchGSTIN = item.STIN.Trim().ToUpper();
                                objResponse = await TPSearch.SearchTaxPayer();
                                if (objResponse.IsSuccess)
                                {
                                    // The STIN flag is kept apart from the RTIN flag.
                                    item.STINValidationFlag = 1;
                                    if (!string.IsNullOrEmpty(objResponse?.RespObj?.TradeName ?? ""))
                                        item.STINTradeName = objResponse?.RespObj?.TradeName ?? "";
                                    else
                                        item.STINTradeName = objResponse?.RespObj?.BusinessLegalName ?? "";

                                    // Finds this taxpayer's master row for the STIN.
                                    var dbGSTIN = this.SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == item.STIN.ToUpper().Trim());
                                    if (dbGSTIN == null)
                                    {
                                        var dbGSTINNew = new EvviTo.Core.SharedModel.GSTINMasterList();
                                        dbGSTINNew.TPClientId = this.TaxPayerID;
                                        dbGSTINNew.GSTIN = item.STIN.Trim().ToUpper();
                                        dbGSTINNew.IsVerified = "Y";
                                        dbGSTINNew.Category = "Customer";
                                        dbGSTINNew.LegalName = objResponse?.RespObj?.BusinessLegalName ?? "";
                                        if (!string.IsNullOrEmpty(objResponse?.RespObj?.TradeName ?? ""))
                                            dbGSTINNew.TraderName = objResponse?.RespObj?.TradeName ?? "";
                                        else
                                            dbGSTINNew.TraderName = objResponse?.RespObj?.BusinessLegalName ?? "";
                                        this.SearchTaxPayerDBContext.dbGSTINMasterList.Add(dbGSTINNew);
                                        this.SearchTaxPayerDBContext.SaveChanges();
                                    }
                                    else
                                    {
                                        dbGSTIN.IsVerified = "Y";
                                        dbGSTIN.LegalName = objResponse?.RespObj?.BusinessLegalName ?? "";
                                        if (!string.IsNullOrEmpty(objResponse?.RespObj?.TradeName ?? ""))
                                            dbGSTIN.TraderName = objResponse?.RespObj?.TradeName ?? "";
                                        else
                                            dbGSTIN.TraderName = objResponse?.RespObj?.BusinessLegalName ?? "";
                                        this.SearchTaxPayerDBContext.Entry(dbGSTIN).State = System.Data.Entity.EntityState.Modified;
                                        this.SearchTaxPayerDBContext.SaveChanges();
                                    }
                                    // The same status test, applied to the STIN.
                                    if ((objResponse?.RespObj?.GSTNStatus ?? "").ToUpper().Contains("INACTIVE") || (objResponse?.RespObj?.GSTNStatus ?? "").ToUpper().Contains("CANCEL"))
                                    {
                                        item.STINValidationFlag = 2;
                                        item.ctlUploadFlag = "V";
                                        ErrorDescription = $"GSTIN Status is {objResponse?.RespObj?.GSTNStatus ?? ""}";
                                    }
                                }
                                else
                                {
                                    // A failed lookup sets the STIN flag to 2 and marks the row
                                    // "V".
                                    item.STINValidationFlag = 2; item.ctlUploadFlag = "V";
                                    ErrorDescription = objResponse.TxnOutcome;
                                }

                                // Reads only the STIN flag.
                                if (item.STINValidationFlag == 2)
                                {
                                    item.ErrorMessage = item.ErrorMessage + ErrorDescription;

                                    blnValid = false;
                                    // Logged with the label "EcomB2baDetail", the STIN and the
                                    // place of supply.
                                    this.AddErrorToValidationErrorList("EcomB2baDetail", item.STIN, "", item.POS, ErrorDescription, "", "");
                                }
                            }

                        }
                        // Amended sections redden TabEcomA instead of TabEcom, together with the
                        // shared outer tab and their own tab.
                        if (!blnValid)
                        {
                            TabEcomOrEcomA.Foreground = System.Windows.Media.Brushes.Red;
                            TabEcomA.Foreground = System.Windows.Media.Brushes.Red;
                            tabEcomB2ba.Foreground = System.Windows.Media.Brushes.Red;

                            // Regroups by upload flag with automatic expansion off.
                            sfEcomB2bainv.ShowGroupDropArea = true; sfEcomB2bainv.AutoExpandGroups = false;
                            sfEcomB2bainv.GroupColumnDescriptions.Clear();
                            sfEcomB2bainv.GroupColumnDescriptions.Add(new Syncfusion.UI.Xaml.Grid.GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                            Group addGroup = null;
                            // Expands only the last group.
                            addGroup = sfEcomB2bainv.View.Groups[sfEcomB2bainv.View.Groups.Count - 1] as Group;
                            sfEcomB2bainv.ExpandGroup(addGroup);
                        }
                        else
                        {
                            // Success sets only this inner tab black and removes the grouping.
                            tabEcomB2ba.Foreground = System.Windows.Media.Brushes.Black;
                            sfEcomB2bainv.GroupColumnDescriptions.Clear();
                        }
                    }
                    //B2Ba END

                    //B2C Amendment
                    ProgressPanel.progressText = "Validating EcomB2caDetail GSTIN...";
                    // Inner index 2 of TabSubECOMA; the next section uses index 1, so these two
                    // run in the opposite order to their inner tabs.
                    selectedTabIndex = 15;
                    TabEcomOrEcomAMain.SelectedIndex = 1;
                    TabSubECOMA.SelectedIndex = 2;
                    await Task.Delay(200);
                    // A fresh result for EcomB2caDetail.
                    blnValid = true;
                    tabEcomB2ca.Foreground = System.Windows.Media.Brushes.Black;
                    // Skips the section when EcomB2caDetail is null or empty.
                    if (this.DataSource?.EcomB2caDetail?.Count > 0)
                    {
                        // Clears earlier grouping.
                        if (sfEcomB2cainv.GroupColumnDescriptions != null && sfEcomB2cainv.GroupColumnDescriptions.Count > 0)
                            sfEcomB2cainv.GroupColumnDescriptions.Clear();

                        // Visits the amended rows not flagged "U".
                        foreach (var item in this.DataSource?.EcomB2caDetail.Where(x => x.ctlUploadFlag != "U"))
                        {
                            // Each visited row starts with an empty ErrorMessage.
                            item.ErrorMessage = "";
                            // Only the STIN is checked for these rows.
                            if (!string.IsNullOrEmpty(item.STIN))
                            {
                                // Trimmed and upper-cased before the lookup.
                                TPSearch.SearchGSTIN = item.STIN.Trim().ToUpper();
                                objResponse = await TPSearch.SearchTaxPayer();
                                if (objResponse.IsSuccess)
                                {
                                    // Flag 1 on success; the status test may replace it.
                                    item.STINValidationFlag = 1;
                                    if (!string.IsNullOrEmpty(objResponse?.RespObj?.TradeName ?? ""))
                                        item.STINTradeName = objResponse?.RespObj?.TradeName ?? "";
                                    else
                                        item.STINTradeName = objResponse?.RespObj?.BusinessLegalName ?? "";

                                    // Finds this taxpayer's master row for the STIN.
                                    var dbGSTIN = this.SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == item.STIN.ToUpper().Trim());
                                    if (dbGSTIN == null)
                                    {
                                        var dbGSTINNew = new EvviTo.Core.SharedModel.GSTINMasterList();
                                        dbGSTINNew.TPClientId = this.TaxPayerID;
                                        dbGSTINNew.GSTIN = item.STIN.Trim().ToUpper();
                                        dbGSTINNew.IsVerified = "Y";
                                        dbGSTINNew.Category = "Customer";
                                        dbGSTINNew.LegalName = objResponse?.RespObj?.BusinessLegalName ?? "";
                                        if (!string.IsNullOrEmpty(objResponse?.RespObj?.TradeName ?? ""))
                                            dbGSTINNew.TraderName = objResponse?.RespObj?.TradeName ?? "";
                                        else
                                            dbGSTINNew.TraderName = objResponse?.RespObj?.BusinessLegalName ?? "";
                                        this.SearchTaxPayerDBContext.dbGSTINMasterList.Add(dbGSTINNew);
                                        this.SearchTaxPayerDBContext.SaveChanges();
                                    }
                                    else
                                    {
                                        dbGSTIN.IsVerified = "Y";
                                        dbGSTIN.LegalName = objResponse?.RespObj?.BusinessLegalName ?? "";
                                        if (!string.IsNullOrEmpty(objResponse?.RespObj?.TradeName ?? ""))
                                            dbGSTIN.TraderName = objResponse?.RespObj?.TradeName ?? "";
                                        else
                                            dbGSTIN.TraderName = objResponse?.RespObj?.BusinessLegalName ?? "";
                                        this.SearchTaxPayerDBContext.Entry(dbGSTIN).State = System.Data.Entity.EntityState.Modified;
                                        this.SearchTaxPayerDBContext.SaveChanges();
                                    }
                                    // An inactive or cancelled status fails the STIN.
                                    if ((objResponse?.RespObj?.GSTNStatus ?? "").ToUpper().Contains("INACTIVE") || (objResponse?.RespObj?.GSTNStatus ?? "").ToUpper().Contains("CANCEL"))
                                    {
                                        item.STINValidationFlag = 2;
                                        item.ctlUploadFlag = "V";
                                        ErrorDescription = $"GSTIN Status is {objResponse?.RespObj?.GSTNStatus ?? ""}";
                                    }
                                }
                                else
                                {
                                    // A failed lookup marks the row "V" and uses TxnOutcome.
                                    item.STINValidationFlag = 2; item.ctlUploadFlag = "V";
                                    ErrorDescription = objResponse.TxnOutcome;
                                }

                                // Records the error once for either failure route.
                                if (item.STINValidationFlag == 2)
                                {
                                    item.ErrorMessage = item.ErrorMessage + ErrorDescription;

                                    blnValid = false;
                                    // Logged with the label "EcomB2caDetail", the STIN and the
                                    // place of supply.
                                    this.AddErrorToValidationErrorList("EcomB2caDetail", item.STIN, "", item.POS, ErrorDescription, "", "");
                                }
                            }
                        }
                        // A failure reddens the outer tab, the amended-tables tab and this
                        // section's tab.
                        if (!blnValid)
                        {
                            TabEcomOrEcomA.Foreground = System.Windows.Media.Brushes.Red;
                            TabEcomA.Foreground = System.Windows.Media.Brushes.Red;
                            tabEcomB2ca.Foreground = System.Windows.Media.Brushes.Red;

                            // Regroups by upload flag with automatic expansion off.
                            sfEcomB2cainv.ShowGroupDropArea = true; sfEcomB2cainv.AutoExpandGroups = false;
                            sfEcomB2cainv.GroupColumnDescriptions.Clear();
                            sfEcomB2cainv.GroupColumnDescriptions.Add(new Syncfusion.UI.Xaml.Grid.GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                            Group addGroup = null;
                            // Expands only the last group.
                            addGroup = sfEcomB2cainv.View.Groups[sfEcomB2cainv.View.Groups.Count - 1] as Group;
                            sfEcomB2cainv.ExpandGroup(addGroup);
                        }
                        else
                        {
                            // Success sets only this inner tab black and removes the grouping.
                            tabEcomB2ca.Foreground = System.Windows.Media.Brushes.Black;
                            sfEcomB2cainv.GroupColumnDescriptions.Clear();
                        }
                    }
                    //B2Ca END

                    //RuralUrpToB Amendment
                    ProgressPanel.progressText = "Validating EcomUrpToBaDetail GSTIN...";
                    // The last e-commerce section: outer index 1, inner index 1 of TabSubECOMA.
                    selectedTabIndex = 15;
                    TabEcomOrEcomAMain.SelectedIndex = 1;
                    TabSubECOMA.SelectedIndex = 1;
                    await Task.Delay(200);
                    // A fresh result for EcomUrpToBaDetail.
                    blnValid = true;
                    tabEcomUrp2ba.Foreground = System.Windows.Media.Brushes.Black;
                    // Skips the section when EcomUrpToBaDetail is null or empty.
                    if (this.DataSource?.EcomUrpToBaDetail?.Count > 0)
                    {
                        // Clears earlier grouping.
                        if (sfEcomUrp2bainv.GroupColumnDescriptions != null && sfEcomUrp2bainv.GroupColumnDescriptions.Count > 0)
                            sfEcomUrp2bainv.GroupColumnDescriptions.Clear();

                        // Visits the amended rows not flagged "U".
                        foreach (var item in this.DataSource?.EcomUrpToBaDetail.Where(x => x.ctlUploadFlag != "U"))
                        {
                            // Each visited row starts with an empty ErrorMessage.
                            item.ErrorMessage = "";
                            // Only the RTIN is checked for these rows.
                            if (!string.IsNullOrEmpty(item.RTIN))
                            {
                                // Trimmed and upper-cased before the lookup.
                                TPSearch.SearchGSTIN = item.RTIN.Trim().ToUpper();
                                objResponse = await TPSearch.SearchTaxPayer();
                                if (objResponse.IsSuccess)
                                {
                                    // Flag 1 on success; may become 2 below.
                                    item.RTINValidationFlag = 1;
                                    if (!string.IsNullOrEmpty(objResponse?.RespObj?.TradeName ?? ""))
                                        item.RTINTradeName = objResponse?.RespObj?.TradeName ?? "";
                                    else
                                        item.RTINTradeName = objResponse?.RespObj?.BusinessLegalName ?? "";

                                    // Finds this taxpayer's master row for the RTIN.
                                    var dbGSTIN = this.SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == item.RTIN.ToUpper().Trim());
                                    if (dbGSTIN == null)
                                    {
                                        var dbGSTINNew = new EvviTo.Core.SharedModel.GSTINMasterList();
                                        dbGSTINNew.TPClientId = this.TaxPayerID;
                                        dbGSTINNew.GSTIN = item.RTIN.Trim().ToUpper();
                                        dbGSTINNew.IsVerified = "Y";
                                        dbGSTINNew.Category = "Customer";
                                        dbGSTINNew.LegalName = objResponse?.RespObj?.BusinessLegalName ?? "";
                                        if (!string.IsNullOrEmpty(objResponse?.RespObj?.TradeName ?? ""))
                                            dbGSTINNew.TraderName = objResponse?.RespObj?.TradeName ?? "";
                                        else
                                            dbGSTINNew.TraderName = objResponse?.RespObj?.BusinessLegalName ?? "";
                                        this.SearchTaxPayerDBContext.dbGSTINMasterList.Add(dbGSTINNew);
                                        this.SearchTaxPayerDBContext.SaveChanges();
                                    }
                                    else
                                    {
                                        dbGSTIN.IsVerified = "Y";
                                        dbGSTIN.LegalName = objResponse?.RespObj?.BusinessLegalName ?? "";
                                        if (!string.IsNullOrEmpty(objResponse?.RespObj?.TradeName ?? ""))
                                            dbGSTIN.TraderName = objResponse?.RespObj?.TradeName ?? "";
                                        else
                                            dbGSTIN.TraderName = objResponse?.RespObj?.BusinessLegalName ?? "";
                                        this.SearchTaxPayerDBContext.Entry(dbGSTIN).State = System.Data.Entity.EntityState.Modified;
                                        this.SearchTaxPayerDBContext.SaveChanges();
                                    }
                                    // An inactive or cancelled status fails the RTIN.
                                    if ((objResponse?.RespObj?.GSTNStatus ?? "").ToUpper().Contains("INACTIVE") || (objResponse?.RespObj?.GSTNStatus ?? "").ToUpper().Contains("CANCEL"))
                                    {
                                        item.RTINValidationFlag = 2;
                                        item.ctlUploadFlag = "V";
                                        ErrorDescription = $"GSTIN Status is {objResponse?.RespObj?.GSTNStatus ?? ""}";
                                    }
                                }
                                else
                                {
                                    // A failed lookup sets the flag to 2 and marks the row "V".
                                    item.RTINValidationFlag = 2; item.ctlUploadFlag = "V";
                                    ErrorDescription = objResponse.TxnOutcome;
                                }

                                // Records the error once for either failure route.
                                if (item.RTINValidationFlag == 2)
                                {
                                    item.ErrorMessage = item.ErrorMessage + ErrorDescription;

                                    blnValid = false;
                                    // Logged with the label "EcomUrpToBaDetail", the RTIN and the
                                    // place of supply.
                                    this.AddErrorToValidationErrorList("EcomUrpToBaDetail", item.RTIN, "", item.POS, ErrorDescription, "", "");
                                }
                            }
                        }
                        // A failure reddens the outer tab, the amended-tables tab and this
                        // section's tab.
                        if (!blnValid)
                        {
                            TabEcomOrEcomA.Foreground = System.Windows.Media.Brushes.Red;
                            TabEcomA.Foreground = System.Windows.Media.Brushes.Red;
                            tabEcomUrp2ba.Foreground = System.Windows.Media.Brushes.Red;

                            // Regroups by upload flag with automatic expansion off.
                            sfEcomUrp2bainv.ShowGroupDropArea = true; sfEcomUrp2bainv.AutoExpandGroups = false;
                            sfEcomUrp2bainv.GroupColumnDescriptions.Clear();
                            sfEcomUrp2bainv.GroupColumnDescriptions.Add(new Syncfusion.UI.Xaml.Grid.GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                            Group addGroup = null;
                            // Expands only the last group.
                            addGroup = sfEcomUrp2bainv.View.Groups[sfEcomUrp2bainv.View.Groups.Count - 1] as Group;
                            sfEcomUrp2bainv.ExpandGroup(addGroup);
                        }
                        else
                        {
                            // Success sets only this inner tab black and removes the grouping.
                            tabEcomUrp2ba.Foreground = System.Windows.Media.Brushes.Black;
                            sfEcomUrp2bainv.GroupColumnDescriptions.Clear();
                        }
                    }
                    //RuralUrpToB Amendment END
                }
                // Set only when every section in the try block has finished. After an exception,
                // selectedTabIndex keeps the value of the section that was running, and the
                // sections after it are not checked.
                selectedTabIndex = 17;
            }

            catch (Exception ex) { Logger.DBError(ex, ProgressPanel); }
            // The catch swallows the exception after logging it, so this runs both after a normal
            // finish and after a logged failure.
            InProgress = false;
        }
    }
}
