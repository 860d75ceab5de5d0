/*
 * Looks up every GSTIN found in the loaded return data, copies the returned display name onto the
 * row, and inserts or updates a verified entry in the GSTIN master table for the current taxpayer.
 * The handler first checks the license and asks for a Yes/No confirmation. It then configures one
 * SearchTaxpayer object with the shared database context and GST session and reuses it for every
 * lookup, changing only SearchGSTIN before each awaited call. The sections run in a fixed order
 * over the DataSource collections; the e-commerce ones run only when both the corporate-version
 * and e-commerce-schedule flags are set. Each successful lookup is saved at once, so rows handled
 * before an exception stay saved; the exception is logged and InProgress is cleared.
 */
using EvviTo.Controls.Common;
using EvviTo.Core;
using static EvviTo.Core.SharedModel;
using Syncfusion.UI.Xaml.Grid;
using System;
using System.Data;
using System.Data.OleDb;
using System.Windows;
using System.Windows.Controls;
using EvviTo.API;
using System.Threading.Tasks;
using GenerateUDIN;
using Syncfusion.Windows.Shared;
using System.ComponentModel;
using System.Linq;
using Newtonsoft.Json;
using System.Data.Entity;
using Syncfusion.Data;
using Syncfusion.Data.Extensions;
using System.Linq.Expressions;
using Syncfusion.Windows.Tools.Controls;
using System.Windows.Markup;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR1AUpload.xaml
    /// </summary>
    public partial class GSTR1AUpload : ApiUCBase
    {
        #region GSTR1 Upload

        /// <summary>
        /// Because this is an async void event handler, it starts on the UI thread and resumes
        /// there after each await, so it can change grid row properties and progress text directly.
        /// Everything after the license check is inside the try block. A lookup or database
        /// exception therefore goes to the logger instead of leaving the handler, and it ends every
        /// remaining section.
        /// </summary>
        private async void btnGetNameFromGSTIN_Click(object sender, RoutedEventArgs e)
        {
            // The value returned by Shared.CheckFYLicenseAvailable replaces the LicenseVersion
            // flag. The test on the next line therefore uses the fresh result for LicenseYear and
            // FY, not the flag's earlier value.
            LicenseVersion = Shared.CheckFYLicenseAvailable(LicenseYear, FY, LicenseVersion);
            // There are three separate reasons to refuse: no license was confirmed, LicenseYear is
            // null or empty, or LicenseYear contains "Demo". Contains is case-sensitive, so "Demo"
            // blocks but "demo" does not. A LicenseYear containing "Demo" is refused even when
            // LicenseVersion came back true.
            if (!LicenseVersion || string.IsNullOrEmpty(LicenseYear) || LicenseYear.Contains("Demo"))
            {
                // The refusal happens before InProgress is set, so the progress panel never turns
                // on and nothing has to be reset on this path.
                MessageBox.Show("This facility available only in License Version");
                return;
            }
            // InProgress is raised here. It is lowered at the end of the handler, after the catch,
            // or directly before the early return when the user answers No.
            InProgress = true;
            // The first progress text shows while the confirmation dialog is open. Each section
            // later replaces it with its own label.
            ProgressPanel.progressText = "Validating GSTIN...";
            try
            {
                // The confirmation runs inside the try block. Answering No ends the handler before
                // any lookup, database write or row change, so rows keep whatever names and
                // messages they had.
                if (MessageBox.Show("Get Name from GSTIN function will try to Get Name from SearchTaxPayer Cache in your local database. If not found in local DB cache, it will search TaxPayer GSTIN using Public API." + Environment.NewLine + "It will also Add / Update in GSTIN Master for verified GSTIN" + Environment.NewLine + "Proceed with online validation using API ?", "Get Name from GSTIN using Search TaxPayer API", 
                    MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No)
                {
                    // This return exits from inside the try block and never reaches the reset
                    // after the catch. InProgress must therefore be cleared here, or the progress
                    // state would stay on after the user cancels.
                    InProgress = false;
                    return;
                }
                // One lookup object serves every section. Its context and session are set once,
                // and only SearchGSTIN changes between calls, so the order is always: set
                // SearchGSTIN, then await SearchTaxPayer.
                Common.SearchTaxpayer TPSearch = new EvviTo.Controls.Common.SearchTaxpayer();
                // The lookup object receives the same SearchTaxPayerDBContext that this handler
                // later queries and saves through. Both therefore work through one context
                // instance, and its change tracker collects entities from both.
                TPSearch.DatabaseContext = SearchTaxPayerDBContext;
                TPSearch.GstSession = this.GstSession;
                // ret starts as a new empty result and is overwritten by every awaited lookup. The
                // null-conditional reads below turn a missing RespObj or missing name into an
                // empty string rather than an exception.
                TxnRespWithObj<SearchTaxPayer> ret = new TxnRespWithObj<SearchTaxPayer>();
                // This label names the first collection handled: the B2BInvs rows.
                ProgressPanel.progressText = "Validating B2B GSTIN...";
                // Awaiting the short delay hands control back to the UI dispatcher for 200 ms, so
                // the new progress text can be drawn before the first lookup starts.
                await Task.Delay(200);
                // The null-conditional chain yields null when DataSource or B2BInvs is null, and
                // null > 0 is false. A missing collection is therefore skipped in the same way as
                // an empty one.
                if (DataSource?.B2BInvs?.Count > 0)
                {
                    // A row qualifies when either CheckSum or CTIN is non-empty. Rows with neither
                    // are left untouched, including any ErrorMessage from an earlier run.
                    foreach (var item in DataSource?.B2BInvs.Where(x => !string.IsNullOrEmpty(x.CheckSum) || !string.IsNullOrEmpty(x.CTIN)))
                    {
                        // Any message from a previous run is cleared first, so after this pass the
                        // row shows only outcomes from the current lookups.
                        item.ErrorMessage = "";
                        // The search value is trimmed and then upper-cased, so a CTIN typed as "
                        // ab12 " is searched as "AB12".
                        TPSearch.SearchGSTIN = item.CTIN.Trim().ToUpper();
                        // Lookups are awaited one at a time in row order. A collection of n
                        // qualifying rows with operator GSTINs makes up to 2n sequential calls in
                        // this section.
                        ret = await TPSearch.SearchTaxPayer(); 
                        // On success, the row gets a display name and the master table gets an
                        // upsert. On failure, only ErrorMessage changes and the master table is
                        // not touched for this GSTIN.
                        if (ret.IsSuccess)
                        {
                            // The display name is TradeName when it is non-empty, otherwise
                            // BusinessLegalName, otherwise an empty string. For example, TradeName
                            // "" with BusinessLegalName "L" gives "L", while TradeName "T" gives
                            // "T" whatever the legal name is. TraderName in the master row uses
                            // the same rule.
                            if (!string.IsNullOrEmpty(ret?.RespObj?.TradeName ?? "")) { item.CTINTradeName = ret?.RespObj?.TradeName ?? ""; } else { item.CTINTradeName = ret?.RespObj?.BusinessLegalName ?? ""; }
                            // An existing master row is matched by taxpayer (TPClientId equals
                            // TaxPayerID) and by GSTIN, with both sides upper-cased and trimmed. A
                            // stored "ab12 " therefore matches a CTIN of "AB12". If several rows
                            // match, FirstOrDefault picks one of them.
                            GSTINMasterList CustExist = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == item.CTIN.ToUpper().Trim());
                            // No match leads to an insert. A match leads to an update of the
                            // verification flag and the two names.
                            if (CustExist == null)
                            {
                                // A new master row in this section is tagged "Customer". Category
                                // is set only on insert, so an existing row keeps the category it
                                // already has.
                                GSTINMasterList cust = new GSTINMasterList();
                                cust.TPClientId = TaxPayerID;
                                // The GSTIN is stored exactly as it appears on the row, without
                                // the trimming and upper-casing applied to the search value. The
                                // case-insensitive, trimmed match above still finds it on a later
                                // run.
                                cust.GSTIN = item.CTIN;
                                cust.IsVerified = "Y";
                                cust.Category = "Customer";
                                // LegalName always takes BusinessLegalName, or "" when the
                                // response has none. TraderName follows the trade-name fallback on
                                // the next line.
                                cust.LegalName = ret?.RespObj?.BusinessLegalName ?? "";
                                if (!string.IsNullOrEmpty(ret?.RespObj?.TradeName ?? "")) { cust.TraderName = ret?.RespObj?.TradeName ?? ""; } else { cust.TraderName = ret?.RespObj?.BusinessLegalName ?? ""; }
                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(cust);
                                // SaveChanges runs once per GSTIN, so each upsert is committed
                                // before the next lookup. If a later call throws, the rows already
                                // saved stay in the database and the rest are not processed.
                                SearchTaxPayerDBContext.SaveChanges();
                            }
                            else
                            {
                                // The update path overwrites IsVerified, LegalName and TraderName.
                                // TPClientId, GSTIN and Category stay as stored.
                                CustExist.IsVerified = "Y";
                                CustExist.LegalName = ret?.RespObj?.BusinessLegalName ?? "";
                                if (!string.IsNullOrEmpty(ret?.RespObj?.TradeName ?? "")) { CustExist.TraderName = ret?.RespObj?.TradeName ?? ""; } else { CustExist.TraderName = ret?.RespObj?.BusinessLegalName ?? ""; }
                                // Setting the entry state to Modified makes EF6 treat every mapped
                                // property as changed. The UPDATE therefore writes the whole row,
                                // not only the three fields assigned above.
                                SearchTaxPayerDBContext.Entry(CustExist).State = EntityState.Modified;
                                SearchTaxPayerDBContext.SaveChanges();
                            }
                        }
                        else { item.ErrorMessage = ret.TxnOutcome; }
                        // The e-commerce operator GSTIN is looked up regardless of the CTIN
                        // result, so it runs even when the CTIN lookup failed.
                        if (!string.IsNullOrEmpty(item.EcomCTIN))
                        {
                            // If this lookup fails, its outcome is appended after a comma. A CTIN
                            // failure "A" followed by an operator failure "B" gives "A,B"; a
                            // successful CTIN followed by a failed operator gives ",B".
                            TPSearch.SearchGSTIN = item.EcomCTIN.Trim().ToUpper();
                            // ret is overwritten here, so the CTIN response is no longer available
                            // after this call.
                            ret = await TPSearch.SearchTaxPayer();
                            if (ret.IsSuccess)
                            {
                                // The operator's name goes into EcomCTINTradeName, a separate
                                // field from CTINTradeName, so both names can be shown on the same
                                // row.
                                if (!string.IsNullOrEmpty(ret?.RespObj?.TradeName ?? "")) { item.EcomCTINTradeName = ret?.RespObj?.TradeName ?? ""; } else { item.EcomCTINTradeName = ret?.RespObj?.BusinessLegalName ?? ""; }
                                // The operator GSTIN is matched exactly as the CTIN is, so an
                                // operator already in the master table for this taxpayer is
                                // updated rather than added again.
                                GSTINMasterList CustExist = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == item.EcomCTIN.ToUpper().Trim());
                                if (CustExist == null)
                                {
                                    GSTINMasterList cust = new GSTINMasterList();
                                    cust.TPClientId = TaxPayerID;
                                    cust.GSTIN = item.EcomCTIN;
                                    cust.IsVerified = "Y";
                                    // The operator entry is also stored under "Customer" in this
                                    // section, the same category used for the CTIN.
                                    cust.Category = "Customer";
                                    cust.LegalName = ret?.RespObj?.BusinessLegalName ?? "";
                                    if (!string.IsNullOrEmpty(ret?.RespObj?.TradeName ?? "")) { cust.TraderName = ret?.RespObj?.TradeName ?? ""; } else { cust.TraderName = ret?.RespObj?.BusinessLegalName ?? ""; }
                                    SearchTaxPayerDBContext.dbGSTINMasterList.Add(cust);
                                    // The operator upsert is committed on its own, separately from
                                    // the CTIN upsert made for the same row above.
                                    SearchTaxPayerDBContext.SaveChanges();
                                }
                                else
                                {
                                    CustExist.IsVerified = "Y";
                                    CustExist.LegalName = ret?.RespObj?.BusinessLegalName ?? "";
                                    if (!string.IsNullOrEmpty(ret?.RespObj?.TradeName ?? "")) { CustExist.TraderName = ret?.RespObj?.TradeName ?? ""; } else { CustExist.TraderName = ret?.RespObj?.BusinessLegalName ?? ""; }
                                    // The same whole-row update as for the CTIN applies, now to
                                    // the operator's master row.
                                    SearchTaxPayerDBContext.Entry(CustExist).State = EntityState.Modified;
                                    SearchTaxPayerDBContext.SaveChanges();
                                }
                            }
                            else { item.ErrorMessage = item.ErrorMessage + "," + ret.TxnOutcome; }
                        }
                    }
                }

                // The B2BAInvs pass repeats the B2BInvs pass field for field. It shows the same
                // progress text as the B2BInvs pass.
                ProgressPanel.progressText = "Validating B2B GSTIN...";
                // This second yield refreshes the panel before the B2BAInvs lookups, although the
                // text is unchanged.
                await Task.Delay(200);
                // A null or empty B2BAInvs collection skips straight to the B2CL section.
                if (DataSource?.B2BAInvs?.Count > 0)
                {
                    // The filter is the same as in the B2BInvs pass: CheckSum or CTIN must be
                    // non-empty.
                    foreach (var item in DataSource?.B2BAInvs.Where(x => !string.IsNullOrEmpty(x.CheckSum) || !string.IsNullOrEmpty(x.CTIN)))
                    {
                        item.ErrorMessage = "";
                        // The CTIN is normalised to trimmed upper case for the search, as in the
                        // B2BInvs pass.
                        TPSearch.SearchGSTIN = item.CTIN.Trim().ToUpper();
                        ret = await TPSearch.SearchTaxPayer();
                        if (ret.IsSuccess)
                        {
                            // CTINTradeName follows the trade-name-then-legal-name rule.
                            if (!string.IsNullOrEmpty(ret?.RespObj?.TradeName ?? "")) { item.CTINTradeName = ret?.RespObj?.TradeName ?? ""; } else { item.CTINTradeName = ret?.RespObj?.BusinessLegalName ?? ""; }
                            // The lookup is scoped to TaxPayerID, so the same GSTIN can have
                            // separate master rows under different taxpayers.
                            GSTINMasterList CustExist = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == item.CTIN.ToUpper().Trim());
                            if (CustExist == null)
                            {
                                GSTINMasterList cust = new GSTINMasterList();
                                cust.TPClientId = TaxPayerID;
                                // The raw CTIN is stored, untrimmed and in its original case.
                                cust.GSTIN = item.CTIN;
                                cust.IsVerified = "Y";
                                // Rows added from this collection are tagged "Customer".
                                cust.Category = "Customer";
                                cust.LegalName = ret?.RespObj?.BusinessLegalName ?? "";
                                if (!string.IsNullOrEmpty(ret?.RespObj?.TradeName ?? "")) { cust.TraderName = ret?.RespObj?.TradeName ?? ""; } else { cust.TraderName = ret?.RespObj?.BusinessLegalName ?? ""; }
                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(cust);
                                // Each insert is committed immediately, one row at a time.
                                SearchTaxPayerDBContext.SaveChanges();
                            }
                            else
                            {
                                CustExist.IsVerified = "Y";
                                CustExist.LegalName = ret?.RespObj?.BusinessLegalName ?? "";
                                if (!string.IsNullOrEmpty(ret?.RespObj?.TradeName ?? "")) { CustExist.TraderName = ret?.RespObj?.TradeName ?? ""; } else { CustExist.TraderName = ret?.RespObj?.BusinessLegalName ?? ""; }
                                // The existing entry is marked Modified so that SaveChanges issues
                                // an update for the whole row.
                                SearchTaxPayerDBContext.Entry(CustExist).State = EntityState.Modified;
                                SearchTaxPayerDBContext.SaveChanges();
                            }
                        }
                        else { item.ErrorMessage = ret.TxnOutcome; }
                        // A failed operator lookup in this pass sets ErrorMessage to its own
                        // outcome. Any CTIN message from just above is replaced rather than
                        // extended with a comma.
                        if (!string.IsNullOrEmpty(item.EcomCTIN))
                        {
                            TPSearch.SearchGSTIN = item.EcomCTIN.Trim().ToUpper();
                            // The lookup object is reused; only its SearchGSTIN has changed since
                            // the CTIN call.
                            ret = await TPSearch.SearchTaxPayer();
                            if (ret.IsSuccess)
                            {
                                // The operator name is written to EcomCTINTradeName, separate from
                                // CTINTradeName.
                                if (!string.IsNullOrEmpty(ret?.RespObj?.TradeName ?? "")) { item.EcomCTINTradeName = ret?.RespObj?.TradeName ?? ""; } else { item.EcomCTINTradeName = ret?.RespObj?.BusinessLegalName ?? ""; }
                                // The operator GSTIN uses the same case-insensitive, trimmed,
                                // per-taxpayer match.
                                GSTINMasterList CustExist = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == item.EcomCTIN.ToUpper().Trim());
                                if (CustExist == null)
                                {
                                    GSTINMasterList cust = new GSTINMasterList();
                                    cust.TPClientId = TaxPayerID;
                                    cust.GSTIN = item.EcomCTIN;
                                    cust.IsVerified = "Y";
                                    // The operator is tagged "Customer" here as well.
                                    cust.Category = "Customer";
                                    cust.LegalName = ret?.RespObj?.BusinessLegalName ?? "";
                                    if (!string.IsNullOrEmpty(ret?.RespObj?.TradeName ?? "")) { cust.TraderName = ret?.RespObj?.TradeName ?? ""; } else { cust.TraderName = ret?.RespObj?.BusinessLegalName ?? ""; }
                                    SearchTaxPayerDBContext.dbGSTINMasterList.Add(cust);
                                    SearchTaxPayerDBContext.SaveChanges();
                                }
                                else
                                {
                                    // The update sets the flag to "Y" and refreshes both names
                                    // from the latest response.
                                    CustExist.IsVerified = "Y";
                                    CustExist.LegalName = ret?.RespObj?.BusinessLegalName ?? "";
                                    if (!string.IsNullOrEmpty(ret?.RespObj?.TradeName ?? "")) { CustExist.TraderName = ret?.RespObj?.TradeName ?? ""; } else { CustExist.TraderName = ret?.RespObj?.BusinessLegalName ?? ""; }
                                    SearchTaxPayerDBContext.Entry(CustExist).State = EntityState.Modified;
                                    SearchTaxPayerDBContext.SaveChanges();
                                }
                            }
                            else { item.ErrorMessage = ret.TxnOutcome; }
                        }
                    }
                }
                
                
                // In the B2CLInvs pass only EcomCTIN is looked up. The result fills
                // EcomCTINTradeName and upserts the operator under "Customer".
                ProgressPanel.progressText = "Validating B2CL GSTIN...";
                // This yield lets the B2CL label render before the first operator lookup.
                await Task.Delay(200);
                if (DataSource?.B2CLInvs?.Count > 0)
                {
                    // The filter admits rows with a CheckSum even when EcomCTIN is empty. The
                    // continue statement below then skips those rows without calling the lookup.
                    foreach (var item in DataSource?.B2CLInvs.Where(x => !string.IsNullOrEmpty(x.CheckSum) || !string.IsNullOrEmpty(x.EcomCTIN)))
                    {
                        // The message is cleared before the skip check. A row with only a CheckSum
                        // therefore loses its old message even though no lookup is made for it.
                        item.ErrorMessage = "";
                        // Without this skip, a row admitted for its CheckSum alone would reach
                        // Trim on an empty or null EcomCTIN.
                        if (string.IsNullOrEmpty(item.EcomCTIN)) { continue; }
                        TPSearch.SearchGSTIN = item.EcomCTIN.Trim().ToUpper();
                        // One awaited call per row that has an operator GSTIN.
                        ret = await TPSearch.SearchTaxPayer();
                        if (ret.IsSuccess)
                        {
                            // The chosen name goes to EcomCTINTradeName.
                            if (!string.IsNullOrEmpty(ret?.RespObj?.TradeName ?? "")) { item.EcomCTINTradeName = ret?.RespObj?.TradeName ?? ""; } else { item.EcomCTINTradeName = ret?.RespObj?.BusinessLegalName ?? ""; }
                            // The match is trimmed, case-insensitive and limited to this
                            // taxpayer's rows.
                            GSTINMasterList CustExist = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == item.EcomCTIN.ToUpper().Trim());
                            if (CustExist == null)
                            {
                                GSTINMasterList cust = new GSTINMasterList();
                                cust.TPClientId = TaxPayerID;
                                // The operator GSTIN is stored as written on the row, not in the
                                // normalised form used for the search.
                                cust.GSTIN = item.EcomCTIN;
                                cust.IsVerified = "Y";
                                cust.Category = "Customer";
                                cust.LegalName = ret?.RespObj?.BusinessLegalName ?? "";
                                if (!string.IsNullOrEmpty(ret?.RespObj?.TradeName ?? "")) { cust.TraderName = ret?.RespObj?.TradeName ?? ""; } else { cust.TraderName = ret?.RespObj?.BusinessLegalName ?? ""; }
                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(cust);
                                // This commit happens before the next row is processed.
                                SearchTaxPayerDBContext.SaveChanges();
                            }
                            else
                            {
                                CustExist.IsVerified = "Y";
                                CustExist.LegalName = ret?.RespObj?.BusinessLegalName ?? "";
                                if (!string.IsNullOrEmpty(ret?.RespObj?.TradeName ?? "")) { CustExist.TraderName = ret?.RespObj?.TradeName ?? ""; } else { CustExist.TraderName = ret?.RespObj?.BusinessLegalName ?? ""; }
                                // Marking the entity Modified makes the save write every column of
                                // the existing master row.
                                SearchTaxPayerDBContext.Entry(CustExist).State = EntityState.Modified;
                                SearchTaxPayerDBContext.SaveChanges();
                            }
                        }
                        else { item.ErrorMessage = ret.TxnOutcome; }
                    }
                }

                // The B2CLAInvs pass behaves exactly like the B2CLInvs pass, including the skip
                // for rows without EcomCTIN.
                ProgressPanel.progressText = "Validating B2CLA GSTIN...";
                await Task.Delay(200);
                if (DataSource?.B2CLAInvs?.Count > 0)
                {
                    // The filter again admits CheckSum-only rows, which the check two lines down
                    // skips.
                    foreach (var item in DataSource?.B2CLAInvs.Where(x => !string.IsNullOrEmpty(x.CheckSum) || !string.IsNullOrEmpty(x.EcomCTIN)))
                    {
                        item.ErrorMessage = "";
                        // This skip happens after the message reset above.
                        if (string.IsNullOrEmpty(item.EcomCTIN)) { continue; }
                        TPSearch.SearchGSTIN = item.EcomCTIN.Trim().ToUpper();
                        // Any failure message replaces the cleared message, so the row shows one
                        // outcome at most.
                        ret = await TPSearch.SearchTaxPayer();
                        if (ret.IsSuccess)
                        {
                            if (!string.IsNullOrEmpty(ret?.RespObj?.TradeName ?? "")) { item.EcomCTINTradeName = ret?.RespObj?.TradeName ?? ""; } else { item.EcomCTINTradeName = ret?.RespObj?.BusinessLegalName ?? ""; }
                            GSTINMasterList CustExist = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == item.EcomCTIN.ToUpper().Trim());
                            if (CustExist == null)
                            {
                                GSTINMasterList cust = new GSTINMasterList();
                                cust.TPClientId = TaxPayerID;
                                // EcomCTIN is stored as typed.
                                cust.GSTIN = item.EcomCTIN;
                                cust.IsVerified = "Y";
                                cust.Category = "Customer";
                                // The legal name defaults to "" when the response has none.
                                cust.LegalName = ret?.RespObj?.BusinessLegalName ?? "";
                                if (!string.IsNullOrEmpty(ret?.RespObj?.TradeName ?? "")) { cust.TraderName = ret?.RespObj?.TradeName ?? ""; } else { cust.TraderName = ret?.RespObj?.BusinessLegalName ?? ""; }
                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(cust);
                                SearchTaxPayerDBContext.SaveChanges();
                            }
                            else
                            {
                                CustExist.IsVerified = "Y";
                                CustExist.LegalName = ret?.RespObj?.BusinessLegalName ?? "";
                                if (!string.IsNullOrEmpty(ret?.RespObj?.TradeName ?? "")) { CustExist.TraderName = ret?.RespObj?.TradeName ?? ""; } else { CustExist.TraderName = ret?.RespObj?.BusinessLegalName ?? ""; }
                                SearchTaxPayerDBContext.Entry(CustExist).State = EntityState.Modified;
                                SearchTaxPayerDBContext.SaveChanges();
                            }
                        }
                        else { item.ErrorMessage = ret.TxnOutcome; }
                    }
                }
                
                
                // Rows of CreditDebitsRegDealer carry their party GSTIN in CGSTIN. The result
                // fills CGSTINTradeName and upserts under "Customer".
                ProgressPanel.progressText = "Validating CDNR GSTIN...";
                // This yield shows the CDNR label before the lookups start.
                await Task.Delay(200);
                if (DataSource?.CreditDebitsRegDealer?.Count > 0)
                {
                    // A row qualifies on a non-empty CheckSum or a non-empty CGSTIN.
                    foreach (var item in DataSource?.CreditDebitsRegDealer.Where(x => !string.IsNullOrEmpty(x.CheckSum) || !string.IsNullOrEmpty(x.CGSTIN)))
                    {
                        item.ErrorMessage = "";
                        // CGSTIN is normalised the same way as CTIN.
                        TPSearch.SearchGSTIN = item.CGSTIN.Trim().ToUpper();
                        ret = await TPSearch.SearchTaxPayer();
                        if (ret.IsSuccess)
                        {
                            // The display name goes to CGSTINTradeName.
                            if (!string.IsNullOrEmpty(ret?.RespObj?.TradeName ?? "")) { item.CGSTINTradeName = ret?.RespObj?.TradeName ?? ""; } else { item.CGSTINTradeName = ret?.RespObj?.BusinessLegalName ?? ""; }
                            // The match on the master table is case-insensitive and trimmed, as in
                            // earlier sections.
                            GSTINMasterList CustExist = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == item.CGSTIN.ToUpper().Trim());
                            if (CustExist == null)
                            {
                                GSTINMasterList cust = new GSTINMasterList();
                                cust.TPClientId = TaxPayerID;
                                // In this section the stored GSTIN is trimmed and upper-cased,
                                // unlike the B2B and B2CL sections, so " ab12" is saved as "AB12".
                                cust.GSTIN = item.CGSTIN.Trim().ToUpper();
                                cust.IsVerified = "Y";
                                // Credit and debit note parties are tagged "Customer" on insert.
                                cust.Category = "Customer";
                                cust.LegalName = ret?.RespObj?.BusinessLegalName ?? "";
                                if (!string.IsNullOrEmpty(ret?.RespObj?.TradeName ?? "")) { cust.TraderName = ret?.RespObj?.TradeName ?? ""; } else { cust.TraderName = ret?.RespObj?.BusinessLegalName ?? ""; }
                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(cust);
                                // Each CDNR party is saved before the next row's lookup.
                                SearchTaxPayerDBContext.SaveChanges();
                            }
                            else
                            {
                                CustExist.IsVerified = "Y";
                                CustExist.LegalName = ret?.RespObj?.BusinessLegalName ?? "";
                                if (!string.IsNullOrEmpty(ret?.RespObj?.TradeName ?? "")) { CustExist.TraderName = ret?.RespObj?.TradeName ?? ""; } else { CustExist.TraderName = ret?.RespObj?.BusinessLegalName ?? ""; }
                                // The whole existing row is marked for update.
                                SearchTaxPayerDBContext.Entry(CustExist).State = EntityState.Modified;
                                SearchTaxPayerDBContext.SaveChanges();
                            }
                        }
                        else { item.ErrorMessage = ret.TxnOutcome; }
                    }
                }


                // The CreditDebitsRegDealerAmedment collection follows the CDNR pass exactly,
                // including storing CGSTIN in trimmed upper case.
                ProgressPanel.progressText = "Validating CDNRA GSTIN...";
                await Task.Delay(200);
                // A null or empty collection leads straight to the e-commerce gate.
                if (DataSource?.CreditDebitsRegDealerAmedment?.Count > 0)
                {
                    // The same CheckSum-or-CGSTIN filter as the CDNR pass.
                    foreach (var item in DataSource?.CreditDebitsRegDealerAmedment.Where(x => !string.IsNullOrEmpty(x.CheckSum) || !string.IsNullOrEmpty(x.CGSTIN)))
                    {
                        item.ErrorMessage = "";
                        TPSearch.SearchGSTIN = item.CGSTIN.Trim().ToUpper();
                        // One sequential awaited lookup per qualifying row.
                        ret = await TPSearch.SearchTaxPayer();
                        if (ret.IsSuccess)
                        {
                            // CGSTINTradeName takes the trade name when present, otherwise the
                            // legal name.
                            if (!string.IsNullOrEmpty(ret?.RespObj?.TradeName ?? "")) { item.CGSTINTradeName = ret?.RespObj?.TradeName ?? ""; } else { item.CGSTINTradeName = ret?.RespObj?.BusinessLegalName ?? ""; }
                            GSTINMasterList CustExist = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == item.CGSTIN.ToUpper().Trim());
                            if (CustExist == null)
                            {
                                GSTINMasterList cust = new GSTINMasterList();
                                cust.TPClientId = TaxPayerID;
                                // The normalised GSTIN is stored, so later matches and displays
                                // use upper case.
                                cust.GSTIN = item.CGSTIN.Trim().ToUpper();
                                cust.IsVerified = "Y";
                                cust.Category = "Customer";
                                cust.LegalName = ret?.RespObj?.BusinessLegalName ?? "";
                                if (!string.IsNullOrEmpty(ret?.RespObj?.TradeName ?? "")) { cust.TraderName = ret?.RespObj?.TradeName ?? ""; } else { cust.TraderName = ret?.RespObj?.BusinessLegalName ?? ""; }
                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(cust);
                                // The insert is committed immediately.
                                SearchTaxPayerDBContext.SaveChanges();
                            }
                            else
                            {
                                CustExist.IsVerified = "Y";
                                CustExist.LegalName = ret?.RespObj?.BusinessLegalName ?? "";
                                if (!string.IsNullOrEmpty(ret?.RespObj?.TradeName ?? "")) { CustExist.TraderName = ret?.RespObj?.TradeName ?? ""; } else { CustExist.TraderName = ret?.RespObj?.BusinessLegalName ?? ""; }
                                // The existing master entry is flagged Modified, then saved.
                                SearchTaxPayerDBContext.Entry(CustExist).State = EntityState.Modified;
                                SearchTaxPayerDBContext.SaveChanges();
                            }
                        }
                        else { item.ErrorMessage = ret.TxnOutcome; }
                    }
                }
                

                // The remaining sections run only when both flags are true. Otherwise the handler
                // goes straight to clearing InProgress after the sections already processed.
                if (IsCorporateVersion && IsEcomScheduleVisible)
                {

                    // SupEcoSec52Detail rows carry one GSTIN, ETIN. New master rows from here
                    // onward are tagged "Vendor" rather than "Customer".
                    ProgressPanel.progressText = "Validating SupEcoSec52Detail GSTIN...";
                    // This yield draws the label before the ETIN lookups.
                    await Task.Delay(200);
                    if (DataSource?.SupEcoSec52Detail?.Count > 0)
                    {
                        // Only rows with a non-empty ETIN qualify; there is no CheckSum condition.
                        // Skipped rows keep their old ErrorMessage.
                        foreach (var item in DataSource?.SupEcoSec52Detail.Where(x => !string.IsNullOrEmpty(x.ETIN)))
                        {
                            item.ErrorMessage = "";
                            // ETIN is trimmed and upper-cased for the search.
                            TPSearch.SearchGSTIN = item.ETIN.Trim().ToUpper();
                            ret = await TPSearch.SearchTaxPayer();
                            if (ret.IsSuccess)
                            {
                                // The name is written to ETINTradeName using the trade-name
                                // fallback.
                                if (!string.IsNullOrEmpty(ret?.RespObj?.TradeName ?? "")) { item.ETINTradeName = ret?.RespObj?.TradeName ?? ""; } else { item.ETINTradeName = ret?.RespObj?.BusinessLegalName ?? ""; }
                                // The ETIN is matched against this taxpayer's master rows without
                                // regard to case or surrounding spaces.
                                GSTINMasterList CustExist = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == item.ETIN.ToUpper().Trim());
                                if (CustExist == null)
                                {
                                    GSTINMasterList cust = new GSTINMasterList();
                                    cust.TPClientId = TaxPayerID;
                                    cust.GSTIN = item.ETIN;
                                    cust.IsVerified = "Y";
                                    // "Vendor" applies only to new rows. An ETIN already stored as
                                    // "Customer" by an earlier section keeps that category.
                                    cust.Category = "Vendor";
                                    cust.LegalName = ret?.RespObj?.BusinessLegalName ?? "";
                                    if (!string.IsNullOrEmpty(ret?.RespObj?.TradeName ?? "")) { cust.TraderName = ret?.RespObj?.TradeName ?? ""; } else { cust.TraderName = ret?.RespObj?.BusinessLegalName ?? ""; }
                                    SearchTaxPayerDBContext.dbGSTINMasterList.Add(cust);
                                    // Each ETIN insert is committed at once.
                                    SearchTaxPayerDBContext.SaveChanges();
                                }
                                else
                                {
                                    CustExist.IsVerified = "Y";
                                    CustExist.LegalName = ret?.RespObj?.BusinessLegalName ?? "";
                                    if (!string.IsNullOrEmpty(ret?.RespObj?.TradeName ?? "")) { CustExist.TraderName = ret?.RespObj?.TradeName ?? ""; } else { CustExist.TraderName = ret?.RespObj?.BusinessLegalName ?? ""; }
                                    // The state change makes the save rewrite all columns of the
                                    // matched row.
                                    SearchTaxPayerDBContext.Entry(CustExist).State = EntityState.Modified;
                                    SearchTaxPayerDBContext.SaveChanges();
                                }
                            }
                            else { item.ErrorMessage = ret.TxnOutcome; }
                        }
                    }


                    // SupEcoSec9Of5Detail is handled the same way as SupEcoSec52Detail: ETIN only,
                    // "Vendor" on insert.
                    ProgressPanel.progressText = "Validating SupEcoSec9Of5Detail GSTIN...";
                    await Task.Delay(200);
                    if (DataSource?.SupEcoSec9Of5Detail?.Count > 0)
                    {
                        // Rows without an ETIN are skipped and keep their existing message.
                        foreach (var item in DataSource?.SupEcoSec9Of5Detail.Where(x => !string.IsNullOrEmpty(x.ETIN)))
                        {
                            item.ErrorMessage = "";
                            TPSearch.SearchGSTIN = item.ETIN.Trim().ToUpper();
                            // The shared lookup object is reused with the new ETIN.
                            ret = await TPSearch.SearchTaxPayer();
                            if (ret.IsSuccess)
                            {
                                // ETINTradeName receives the chosen name.
                                if (!string.IsNullOrEmpty(ret?.RespObj?.TradeName ?? "")) { item.ETINTradeName = ret?.RespObj?.TradeName ?? ""; } else { item.ETINTradeName = ret?.RespObj?.BusinessLegalName ?? ""; }
                                GSTINMasterList CustExist = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == item.ETIN.ToUpper().Trim());
                                if (CustExist == null)
                                {
                                    GSTINMasterList cust = new GSTINMasterList();
                                    cust.TPClientId = TaxPayerID;
                                    // The ETIN is stored as it appears on the row.
                                    cust.GSTIN = item.ETIN;
                                    cust.IsVerified = "Y";
                                    // New entries from this collection are vendors.
                                    cust.Category = "Vendor";
                                    cust.LegalName = ret?.RespObj?.BusinessLegalName ?? "";
                                    if (!string.IsNullOrEmpty(ret?.RespObj?.TradeName ?? "")) { cust.TraderName = ret?.RespObj?.TradeName ?? ""; } else { cust.TraderName = ret?.RespObj?.BusinessLegalName ?? ""; }
                                    SearchTaxPayerDBContext.dbGSTINMasterList.Add(cust);
                                    // Saved before moving to the next row.
                                    SearchTaxPayerDBContext.SaveChanges();
                                }
                                else
                                {
                                    CustExist.IsVerified = "Y";
                                    CustExist.LegalName = ret?.RespObj?.BusinessLegalName ?? "";
                                    if (!string.IsNullOrEmpty(ret?.RespObj?.TradeName ?? "")) { CustExist.TraderName = ret?.RespObj?.TradeName ?? ""; } else { CustExist.TraderName = ret?.RespObj?.BusinessLegalName ?? ""; }
                                    SearchTaxPayerDBContext.Entry(CustExist).State = EntityState.Modified;
                                    SearchTaxPayerDBContext.SaveChanges();
                                }
                            }
                            else { item.ErrorMessage = ret.TxnOutcome; }
                        }
                    }



                    // SupEcoASec52Detail rows can carry two GSTINs, ETIN and OrginalEtin. Each is
                    // looked up and upserted separately as "Vendor".
                    ProgressPanel.progressText = "Validating SupEcoASec52Detail GSTIN...";
                    await Task.Delay(200);
                    if (DataSource?.SupEcoASec52Detail?.Count > 0)
                    {
                        // A row qualifies when either GSTIN is present. The two inner checks
                        // decide which lookups actually run.
                        foreach (var item in DataSource?.SupEcoASec52Detail.Where(x => !string.IsNullOrEmpty(x.ETIN) || !string.IsNullOrEmpty(x.OrginalEtin)))
                        {
                            // This guard lets a row with only OrginalEtin skip the ETIN lookup.
                            if (!string.IsNullOrEmpty(item.ETIN))
                            {
                                // The message is reset only when an ETIN lookup is about to run.
                                item.ErrorMessage = "";
                                TPSearch.SearchGSTIN = item.ETIN.Trim().ToUpper();
                                ret = await TPSearch.SearchTaxPayer();
                                if (ret.IsSuccess)
                                {
                                    // The ETIN's name goes to ETINTradeName.
                                    if (!string.IsNullOrEmpty(ret?.RespObj?.TradeName ?? "")) { item.ETINTradeName = ret?.RespObj?.TradeName ?? ""; } else { item.ETINTradeName = ret?.RespObj?.BusinessLegalName ?? ""; }
                                    // The ETIN uses the usual trimmed, case-insensitive,
                                    // per-taxpayer match.
                                    GSTINMasterList CustExist = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == item.ETIN.ToUpper().Trim());
                                    if (CustExist == null)
                                    {
                                        GSTINMasterList cust = new GSTINMasterList();
                                        cust.TPClientId = TaxPayerID;
                                        cust.GSTIN = item.ETIN;
                                        cust.IsVerified = "Y";
                                        // The ETIN is stored as a vendor.
                                        cust.Category = "Vendor";
                                        cust.LegalName = ret?.RespObj?.BusinessLegalName ?? "";
                                        if (!string.IsNullOrEmpty(ret?.RespObj?.TradeName ?? "")) { cust.TraderName = ret?.RespObj?.TradeName ?? ""; } else { cust.TraderName = ret?.RespObj?.BusinessLegalName ?? ""; }
                                        SearchTaxPayerDBContext.dbGSTINMasterList.Add(cust);
                                        // The ETIN upsert is committed before the OrginalEtin
                                        // lookup starts.
                                        SearchTaxPayerDBContext.SaveChanges();
                                    }
                                    else
                                    {
                                        CustExist.IsVerified = "Y";
                                        CustExist.LegalName = ret?.RespObj?.BusinessLegalName ?? "";
                                        if (!string.IsNullOrEmpty(ret?.RespObj?.TradeName ?? "")) { CustExist.TraderName = ret?.RespObj?.TradeName ?? ""; } else { CustExist.TraderName = ret?.RespObj?.BusinessLegalName ?? ""; }
                                        SearchTaxPayerDBContext.Entry(CustExist).State = EntityState.Modified;
                                        SearchTaxPayerDBContext.SaveChanges();
                                    }
                                }
                                else { item.ErrorMessage = item.ErrorMessage + " , " + ret.TxnOutcome; }
                            }
                            // The original ETIN is looked up even when the ETIN lookup failed.
                            if (!string.IsNullOrEmpty(item.OrginalEtin))
                            {
                                // The message is cleared again here, so when OrginalEtin is
                                // present the row ends up holding only this lookup's outcome. A
                                // failure then reads " , " followed by the outcome text.
                                item.ErrorMessage = "";

                                TPSearch.SearchGSTIN = item.OrginalEtin.Trim().ToUpper();
                                // ret now holds the original-ETIN response.
                                ret = await TPSearch.SearchTaxPayer();
                                if (ret.IsSuccess)
                                {
                                    // The original ETIN's name goes to its own field,
                                    // OrginalEtinTradeName.
                                    if (!string.IsNullOrEmpty(ret?.RespObj?.TradeName ?? "")) { item.OrginalEtinTradeName = ret?.RespObj?.TradeName ?? ""; } else { item.OrginalEtinTradeName = ret?.RespObj?.BusinessLegalName ?? ""; }
                                    // A separate variable holds the original ETIN's master row,
                                    // which is looked up with the same matching rules.
                                    GSTINMasterList CustExistOrginalEtin = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == item.OrginalEtin.ToUpper().Trim());
                                    if (CustExistOrginalEtin == null)
                                    {
                                        GSTINMasterList cust = new GSTINMasterList();
                                        cust.TPClientId = TaxPayerID;
                                        cust.GSTIN = item.OrginalEtin;
                                        cust.IsVerified = "Y";
                                        // The original ETIN is added as a vendor when not yet in
                                        // the master table.
                                        cust.Category = "Vendor";
                                        cust.LegalName = ret?.RespObj?.BusinessLegalName ?? "";
                                        if (!string.IsNullOrEmpty(ret?.RespObj?.TradeName ?? "")) { cust.TraderName = ret?.RespObj?.TradeName ?? ""; } else { cust.TraderName = ret?.RespObj?.BusinessLegalName ?? ""; }
                                        SearchTaxPayerDBContext.dbGSTINMasterList.Add(cust);
                                        // The save happens separately from the ETIN save above.
                                        SearchTaxPayerDBContext.SaveChanges();
                                    }
                                    else
                                    {
                                        CustExistOrginalEtin.IsVerified = "Y";
                                        CustExistOrginalEtin.LegalName = ret?.RespObj?.BusinessLegalName ?? "";
                                        if (!string.IsNullOrEmpty(ret?.RespObj?.TradeName ?? "")) { CustExistOrginalEtin.TraderName = ret?.RespObj?.TradeName ?? ""; } else { CustExistOrginalEtin.TraderName = ret?.RespObj?.BusinessLegalName ?? ""; }
                                        // The whole row is marked for update.
                                        SearchTaxPayerDBContext.Entry(CustExistOrginalEtin).State = EntityState.Modified;
                                        SearchTaxPayerDBContext.SaveChanges();
                                    }
                                }
                                else { item.ErrorMessage = item.ErrorMessage + " , " + ret.TxnOutcome; }
                            }
                        }
                    }


                    // SupEcoASec9Of5Detail mirrors SupEcoASec52Detail, with one difference: a
                    // failed ETIN lookup sets the message to the outcome instead of appending it.
                    ProgressPanel.progressText = "Validating SupEcoASec9Of5Detail GSTIN...";
                    await Task.Delay(200);
                    if (DataSource?.SupEcoASec9Of5Detail?.Count > 0)
                    {
                        // Either ETIN or OrginalEtin admits the row.
                        foreach (var item in DataSource?.SupEcoASec9Of5Detail.Where(x => !string.IsNullOrEmpty(x.ETIN) || !string.IsNullOrEmpty(x.OrginalEtin)))
                        {
                            // This guard means the ETIN lookup runs only when an ETIN is present.
                            if (!string.IsNullOrEmpty(item.ETIN))
                            {
                                item.ErrorMessage = "";
                                TPSearch.SearchGSTIN = item.ETIN.Trim().ToUpper();
                                // The awaited ETIN lookup comes first.
                                ret = await TPSearch.SearchTaxPayer();
                                if (ret.IsSuccess)
                                {
                                    // ETINTradeName is set from the response.
                                    if (!string.IsNullOrEmpty(ret?.RespObj?.TradeName ?? "")) { item.ETINTradeName = ret?.RespObj?.TradeName ?? ""; } else { item.ETINTradeName = ret?.RespObj?.BusinessLegalName ?? ""; }
                                    GSTINMasterList CustExist = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == item.ETIN.ToUpper().Trim());
                                    if (CustExist == null)
                                    {
                                        GSTINMasterList cust = new GSTINMasterList();
                                        cust.TPClientId = TaxPayerID;
                                        cust.GSTIN = item.ETIN;
                                        cust.IsVerified = "Y";
                                        // The ETIN is inserted as a vendor.
                                        cust.Category = "Vendor";
                                        cust.LegalName = ret?.RespObj?.BusinessLegalName ?? "";
                                        if (!string.IsNullOrEmpty(ret?.RespObj?.TradeName ?? "")) { cust.TraderName = ret?.RespObj?.TradeName ?? ""; } else { cust.TraderName = ret?.RespObj?.BusinessLegalName ?? ""; }
                                        SearchTaxPayerDBContext.dbGSTINMasterList.Add(cust);
                                        SearchTaxPayerDBContext.SaveChanges();
                                    }
                                    else
                                    {
                                        CustExist.IsVerified = "Y";
                                        CustExist.LegalName = ret?.RespObj?.BusinessLegalName ?? "";
                                        if (!string.IsNullOrEmpty(ret?.RespObj?.TradeName ?? "")) { CustExist.TraderName = ret?.RespObj?.TradeName ?? ""; } else { CustExist.TraderName = ret?.RespObj?.BusinessLegalName ?? ""; }
                                        SearchTaxPayerDBContext.Entry(CustExist).State = EntityState.Modified;
                                        SearchTaxPayerDBContext.SaveChanges();
                                    }
                                }
                                else { item.ErrorMessage = ret.TxnOutcome; }
                            }
                            // The original-ETIN lookup follows regardless of the ETIN outcome.
                            if (!string.IsNullOrEmpty(item.OrginalEtin))
                            {
                                // This reset discards whatever the ETIN step wrote to the message.
                                item.ErrorMessage = "";

                                TPSearch.SearchGSTIN = item.OrginalEtin.Trim().ToUpper();
                                ret = await TPSearch.SearchTaxPayer();
                                if (ret.IsSuccess)
                                {
                                    // OrginalEtinTradeName receives the name.
                                    if (!string.IsNullOrEmpty(ret?.RespObj?.TradeName ?? "")) { item.OrginalEtinTradeName = ret?.RespObj?.TradeName ?? ""; } else { item.OrginalEtinTradeName = ret?.RespObj?.BusinessLegalName ?? ""; }
                                    GSTINMasterList CustExistOrginalEtin = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == item.OrginalEtin.ToUpper().Trim());
                                    if (CustExistOrginalEtin == null)
                                    {
                                        GSTINMasterList cust = new GSTINMasterList();
                                        cust.TPClientId = TaxPayerID;
                                        cust.GSTIN = item.OrginalEtin;
                                        cust.IsVerified = "Y";
                                        // The original ETIN is tagged "Vendor" when newly added.
                                        cust.Category = "Vendor";
                                        cust.LegalName = ret?.RespObj?.BusinessLegalName ?? "";
                                        if (!string.IsNullOrEmpty(ret?.RespObj?.TradeName ?? "")) { cust.TraderName = ret?.RespObj?.TradeName ?? ""; } else { cust.TraderName = ret?.RespObj?.BusinessLegalName ?? ""; }
                                        SearchTaxPayerDBContext.dbGSTINMasterList.Add(cust);
                                        SearchTaxPayerDBContext.SaveChanges();
                                    }
                                    else
                                    {
                                        CustExistOrginalEtin.IsVerified = "Y";
                                        CustExistOrginalEtin.LegalName = ret?.RespObj?.BusinessLegalName ?? "";
                                        if (!string.IsNullOrEmpty(ret?.RespObj?.TradeName ?? "")) { CustExistOrginalEtin.TraderName = ret?.RespObj?.TradeName ?? ""; } else { CustExistOrginalEtin.TraderName = ret?.RespObj?.BusinessLegalName ?? ""; }
                                        // Marked Modified, then saved immediately.
                                        SearchTaxPayerDBContext.Entry(CustExistOrginalEtin).State = EntityState.Modified;
                                        SearchTaxPayerDBContext.SaveChanges();
                                    }
                                }
                                else { item.ErrorMessage = item.ErrorMessage + " , " + ret.TxnOutcome; }
                            }
                        }
                    }

                    // EcomB2bDetail rows carry two GSTINs, RTIN and STIN. Each gets its own
                    // display-name field and master upsert under "Vendor".
                    ProgressPanel.progressText = "Validating EcomB2bDetail GSTIN...";
                    await Task.Delay(200);
                    if (DataSource?.EcomB2bDetail?.Count > 0)
                    {
                        // A row qualifies when either RTIN or STIN is non-empty.
                        foreach (var item in DataSource?.EcomB2bDetail.Where(x => !string.IsNullOrEmpty(x.RTIN) || !string.IsNullOrEmpty(x.STIN)))
                        {
                            // The RTIN lookup runs only when RTIN is set.
                            if (!string.IsNullOrEmpty(item.RTIN))
                            {
                                // The message is cleared before the RTIN lookup.
                                item.ErrorMessage = "";
                                TPSearch.SearchGSTIN = item.RTIN.Trim().ToUpper();
                                ret = await TPSearch.SearchTaxPayer();
                                if (ret.IsSuccess)
                                {
                                    // RTINTradeName receives the trade name, or the legal name as
                                    // fallback.
                                    if (!string.IsNullOrEmpty(ret?.RespObj?.TradeName ?? "")) { item.RTINTradeName = ret?.RespObj?.TradeName ?? ""; } else { item.RTINTradeName = ret?.RespObj?.BusinessLegalName ?? ""; }
                                    // RTIN is matched case-insensitively within this taxpayer's
                                    // master rows.
                                    GSTINMasterList CustExist = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == item.RTIN.ToUpper().Trim());
                                    if (CustExist == null)
                                    {
                                        GSTINMasterList cust = new GSTINMasterList();
                                        cust.TPClientId = TaxPayerID;
                                        cust.GSTIN = item.RTIN;
                                        cust.IsVerified = "Y";
                                        // RTIN entries are tagged "Vendor" on insert.
                                        cust.Category = "Vendor";
                                        cust.LegalName = ret?.RespObj?.BusinessLegalName ?? "";
                                        if (!string.IsNullOrEmpty(ret?.RespObj?.TradeName ?? "")) { cust.TraderName = ret?.RespObj?.TradeName ?? ""; } else { cust.TraderName = ret?.RespObj?.BusinessLegalName ?? ""; }
                                        SearchTaxPayerDBContext.dbGSTINMasterList.Add(cust);
                                        // The RTIN insert is committed immediately.
                                        SearchTaxPayerDBContext.SaveChanges();
                                    }
                                    else
                                    {
                                        CustExist.IsVerified = "Y";
                                        CustExist.LegalName = ret?.RespObj?.BusinessLegalName ?? "";
                                        if (!string.IsNullOrEmpty(ret?.RespObj?.TradeName ?? "")) { CustExist.TraderName = ret?.RespObj?.TradeName ?? ""; } else { CustExist.TraderName = ret?.RespObj?.BusinessLegalName ?? ""; }
                                        SearchTaxPayerDBContext.Entry(CustExist).State = EntityState.Modified;
                                        SearchTaxPayerDBContext.SaveChanges();
                                    }
                                }
                                else { item.ErrorMessage = item.ErrorMessage + " , " + ret.TxnOutcome; }
                            }
                            // The STIN lookup is independent of the RTIN result.
                            if (!string.IsNullOrEmpty(item.STIN))
                            {
                                // When STIN is present, this reset leaves only the STIN outcome in
                                // the message.
                                item.ErrorMessage = "";

                                TPSearch.SearchGSTIN = item.STIN.Trim().ToUpper();
                                ret = await TPSearch.SearchTaxPayer();
                                if (ret.IsSuccess)
                                {
                                    // STINTradeName gets the STIN's name.
                                    if (!string.IsNullOrEmpty(ret?.RespObj?.TradeName ?? "")) { item.STINTradeName = ret?.RespObj?.TradeName ?? ""; } else { item.STINTradeName = ret?.RespObj?.BusinessLegalName ?? ""; }
                                    // The STIN's master row is held in its own variable.
                                    GSTINMasterList CustExistSTIN = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == item.STIN.ToUpper().Trim());
                                    if (CustExistSTIN == null)
                                    {
                                        GSTINMasterList cust = new GSTINMasterList();
                                        cust.TPClientId = TaxPayerID;
                                        cust.GSTIN = item.STIN;
                                        cust.IsVerified = "Y";
                                        // STIN entries are also inserted as vendors.
                                        cust.Category = "Vendor";
                                        cust.LegalName = ret?.RespObj?.BusinessLegalName ?? "";
                                        if (!string.IsNullOrEmpty(ret?.RespObj?.TradeName ?? "")) { cust.TraderName = ret?.RespObj?.TradeName ?? ""; } else { cust.TraderName = ret?.RespObj?.BusinessLegalName ?? ""; }
                                        SearchTaxPayerDBContext.dbGSTINMasterList.Add(cust);
                                        SearchTaxPayerDBContext.SaveChanges();
                                    }
                                    else
                                    {
                                        CustExistSTIN.IsVerified = "Y";
                                        CustExistSTIN.LegalName = ret?.RespObj?.BusinessLegalName ?? "";
                                        if (!string.IsNullOrEmpty(ret?.RespObj?.TradeName ?? "")) { CustExistSTIN.TraderName = ret?.RespObj?.TradeName ?? ""; } else { CustExistSTIN.TraderName = ret?.RespObj?.BusinessLegalName ?? ""; }
                                        // The existing STIN row is fully rewritten on save.
                                        SearchTaxPayerDBContext.Entry(CustExistSTIN).State = EntityState.Modified;
                                        SearchTaxPayerDBContext.SaveChanges();
                                    }
                                }
                                else { item.ErrorMessage = item.ErrorMessage + " , " + ret.TxnOutcome; }
                            }
                        }
                    }





                    // EcomB2cDetail rows carry only STIN. The filter and the inner check both
                    // require STIN to be non-empty.
                    ProgressPanel.progressText = "Validating EcomB2cDetail GSTIN...";
                    await Task.Delay(200);
                    if (DataSource?.EcomB2cDetail?.Count > 0)
                    {
                        // Rows without a STIN are left alone.
                        foreach (var item in DataSource?.EcomB2cDetail.Where(x => !string.IsNullOrEmpty(x.STIN)))
                        {
                            if (!string.IsNullOrEmpty(item.STIN))
                            {
                                item.ErrorMessage = "";
                                // STIN is normalised for the search.
                                TPSearch.SearchGSTIN = item.STIN.Trim().ToUpper();
                                ret = await TPSearch.SearchTaxPayer();
                                if (ret.IsSuccess)
                                {
                                    // STINTradeName is filled from the response.
                                    if (!string.IsNullOrEmpty(ret?.RespObj?.TradeName ?? "")) { item.STINTradeName = ret?.RespObj?.TradeName ?? ""; } else { item.STINTradeName = ret?.RespObj?.BusinessLegalName ?? ""; }
                                    // The usual per-taxpayer, trimmed, case-insensitive match.
                                    GSTINMasterList CustExist = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == item.STIN.ToUpper().Trim());
                                    if (CustExist == null)
                                    {
                                        GSTINMasterList cust = new GSTINMasterList();
                                        cust.TPClientId = TaxPayerID;
                                        cust.GSTIN = item.STIN;
                                        cust.IsVerified = "Y";
                                        // New STIN rows are vendors.
                                        cust.Category = "Vendor";
                                        cust.LegalName = ret?.RespObj?.BusinessLegalName ?? "";
                                        if (!string.IsNullOrEmpty(ret?.RespObj?.TradeName ?? "")) { cust.TraderName = ret?.RespObj?.TradeName ?? ""; } else { cust.TraderName = ret?.RespObj?.BusinessLegalName ?? ""; }
                                        SearchTaxPayerDBContext.dbGSTINMasterList.Add(cust);
                                        // Committed one at a time.
                                        SearchTaxPayerDBContext.SaveChanges();
                                    }
                                    else
                                    {
                                        CustExist.IsVerified = "Y";
                                        CustExist.LegalName = ret?.RespObj?.BusinessLegalName ?? "";
                                        if (!string.IsNullOrEmpty(ret?.RespObj?.TradeName ?? "")) { CustExist.TraderName = ret?.RespObj?.TradeName ?? ""; } else { CustExist.TraderName = ret?.RespObj?.BusinessLegalName ?? ""; }
                                        SearchTaxPayerDBContext.Entry(CustExist).State = EntityState.Modified;
                                        SearchTaxPayerDBContext.SaveChanges();
                                    }
                                }
                                else { item.ErrorMessage = item.ErrorMessage + " , " + ret.TxnOutcome; }
                            }
                        }
                    }

                    // EcomUrpToBDetail rows carry only RTIN, handled like the RTIN half of
                    // EcomB2bDetail.
                    ProgressPanel.progressText = "Validating EcomUrpToBDetail GSTIN...";
                    await Task.Delay(200);
                    if (DataSource?.EcomUrpToBDetail?.Count > 0)
                    {
                        // Only rows with an RTIN qualify.
                        foreach (var item in DataSource?.EcomUrpToBDetail.Where(x => !string.IsNullOrEmpty(x.RTIN)))
                        {
                            if (!string.IsNullOrEmpty(item.RTIN))
                            {
                                item.ErrorMessage = "";
                                // RTIN is trimmed and upper-cased for the search.
                                TPSearch.SearchGSTIN = item.RTIN.Trim().ToUpper();
                                ret = await TPSearch.SearchTaxPayer();
                                if (ret.IsSuccess)
                                {
                                    // RTINTradeName receives the name.
                                    if (!string.IsNullOrEmpty(ret?.RespObj?.TradeName ?? "")) { item.RTINTradeName = ret?.RespObj?.TradeName ?? ""; } else { item.RTINTradeName = ret?.RespObj?.BusinessLegalName ?? ""; }
                                    GSTINMasterList CustExist = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == item.RTIN.ToUpper().Trim());
                                    if (CustExist == null)
                                    {
                                        GSTINMasterList cust = new GSTINMasterList();
                                        cust.TPClientId = TaxPayerID;
                                        cust.GSTIN = item.RTIN;
                                        cust.IsVerified = "Y";
                                        // Inserted with category "Vendor".
                                        cust.Category = "Vendor";
                                        cust.LegalName = ret?.RespObj?.BusinessLegalName ?? "";
                                        if (!string.IsNullOrEmpty(ret?.RespObj?.TradeName ?? "")) { cust.TraderName = ret?.RespObj?.TradeName ?? ""; } else { cust.TraderName = ret?.RespObj?.BusinessLegalName ?? ""; }
                                        SearchTaxPayerDBContext.dbGSTINMasterList.Add(cust);
                                        // Saved before the next row's lookup.
                                        SearchTaxPayerDBContext.SaveChanges();
                                    }
                                    else
                                    {
                                        CustExist.IsVerified = "Y";
                                        CustExist.LegalName = ret?.RespObj?.BusinessLegalName ?? "";
                                        if (!string.IsNullOrEmpty(ret?.RespObj?.TradeName ?? "")) { CustExist.TraderName = ret?.RespObj?.TradeName ?? ""; } else { CustExist.TraderName = ret?.RespObj?.BusinessLegalName ?? ""; }
                                        SearchTaxPayerDBContext.Entry(CustExist).State = EntityState.Modified;
                                        SearchTaxPayerDBContext.SaveChanges();
                                    }
                                }
                                else { item.ErrorMessage = item.ErrorMessage + " , " + ret.TxnOutcome; }
                            }
                        }
                    }


                    // EcomB2baDetail is handled exactly like EcomB2bDetail, with an RTIN lookup
                    // followed by a STIN lookup on the same row.
                    ProgressPanel.progressText = "Validating EcomB2baDetail GSTIN...";
                    await Task.Delay(200);
                    if (DataSource?.EcomB2baDetail?.Count > 0)
                    {
                        // Either RTIN or STIN admits the row.
                        foreach (var item in DataSource?.EcomB2baDetail.Where(x => !string.IsNullOrEmpty(x.RTIN) || !string.IsNullOrEmpty(x.STIN)))
                        {
                            if (!string.IsNullOrEmpty(item.RTIN))
                            {
                                item.ErrorMessage = "";
                                // RTIN is looked up first.
                                TPSearch.SearchGSTIN = item.RTIN.Trim().ToUpper();
                                ret = await TPSearch.SearchTaxPayer();
                                if (ret.IsSuccess)
                                {
                                    // The RTIN name goes to RTINTradeName.
                                    if (!string.IsNullOrEmpty(ret?.RespObj?.TradeName ?? "")) { item.RTINTradeName = ret?.RespObj?.TradeName ?? ""; } else { item.RTINTradeName = ret?.RespObj?.BusinessLegalName ?? ""; }
                                    GSTINMasterList CustExist = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == item.RTIN.ToUpper().Trim());
                                    if (CustExist == null)
                                    {
                                        GSTINMasterList cust = new GSTINMasterList();
                                        cust.TPClientId = TaxPayerID;
                                        cust.GSTIN = item.RTIN;
                                        cust.IsVerified = "Y";
                                        // The RTIN is inserted as a vendor.
                                        cust.Category = "Vendor";
                                        cust.LegalName = ret?.RespObj?.BusinessLegalName ?? "";
                                        if (!string.IsNullOrEmpty(ret?.RespObj?.TradeName ?? "")) { cust.TraderName = ret?.RespObj?.TradeName ?? ""; } else { cust.TraderName = ret?.RespObj?.BusinessLegalName ?? ""; }
                                        SearchTaxPayerDBContext.dbGSTINMasterList.Add(cust);
                                        SearchTaxPayerDBContext.SaveChanges();
                                    }
                                    else
                                    {
                                        CustExist.IsVerified = "Y";
                                        CustExist.LegalName = ret?.RespObj?.BusinessLegalName ?? "";
                                        if (!string.IsNullOrEmpty(ret?.RespObj?.TradeName ?? "")) { CustExist.TraderName = ret?.RespObj?.TradeName ?? ""; } else { CustExist.TraderName = ret?.RespObj?.BusinessLegalName ?? ""; }
                                        SearchTaxPayerDBContext.Entry(CustExist).State = EntityState.Modified;
                                        SearchTaxPayerDBContext.SaveChanges();
                                    }
                                }
                                else { item.ErrorMessage = item.ErrorMessage + " , " + ret.TxnOutcome; }
                            }
                            // The STIN step runs whatever the RTIN result was.
                            if (!string.IsNullOrEmpty(item.STIN))
                            {
                                // When STIN is present, the message is reset before the STIN
                                // lookup.
                                item.ErrorMessage = "";

                                TPSearch.SearchGSTIN = item.STIN.Trim().ToUpper();
                                ret = await TPSearch.SearchTaxPayer();
                                if (ret.IsSuccess)
                                {
                                    // STINTradeName receives the STIN's name.
                                    if (!string.IsNullOrEmpty(ret?.RespObj?.TradeName ?? "")) { item.STINTradeName = ret?.RespObj?.TradeName ?? ""; } else { item.STINTradeName = ret?.RespObj?.BusinessLegalName ?? ""; }
                                    GSTINMasterList CustExistSTIN = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == item.STIN.ToUpper().Trim());
                                    if (CustExistSTIN == null)
                                    {
                                        GSTINMasterList cust = new GSTINMasterList();
                                        cust.TPClientId = TaxPayerID;
                                        cust.GSTIN = item.STIN;
                                        cust.IsVerified = "Y";
                                        // The STIN is inserted as a vendor.
                                        cust.Category = "Vendor";
                                        cust.LegalName = ret?.RespObj?.BusinessLegalName ?? "";
                                        if (!string.IsNullOrEmpty(ret?.RespObj?.TradeName ?? "")) { cust.TraderName = ret?.RespObj?.TradeName ?? ""; } else { cust.TraderName = ret?.RespObj?.BusinessLegalName ?? ""; }
                                        SearchTaxPayerDBContext.dbGSTINMasterList.Add(cust);
                                        SearchTaxPayerDBContext.SaveChanges();
                                    }
                                    else
                                    {
                                        CustExistSTIN.IsVerified = "Y";
                                        CustExistSTIN.LegalName = ret?.RespObj?.BusinessLegalName ?? "";
                                        if (!string.IsNullOrEmpty(ret?.RespObj?.TradeName ?? "")) { CustExistSTIN.TraderName = ret?.RespObj?.TradeName ?? ""; } else { CustExistSTIN.TraderName = ret?.RespObj?.BusinessLegalName ?? ""; }
                                        // The whole existing row is marked for update before
                                        // saving.
                                        SearchTaxPayerDBContext.Entry(CustExistSTIN).State = EntityState.Modified;
                                        SearchTaxPayerDBContext.SaveChanges();
                                    }
                                }
                                else { item.ErrorMessage = item.ErrorMessage + " , " + ret.TxnOutcome; }
                            }
                        }
                    }

                    // EcomB2caDetail rows pair STIN with OriginalSTIN. Each is looked up and
                    // upserted as "Vendor".
                    ProgressPanel.progressText = "Validating EcomB2caDetail GSTIN...";
                    await Task.Delay(200);
                    if (DataSource?.EcomB2caDetail?.Count > 0)
                    {
                        // A row qualifies when STIN or OriginalSTIN is non-empty.
                        foreach (var item in DataSource?.EcomB2caDetail.Where(x => !string.IsNullOrEmpty(x.STIN) || !string.IsNullOrEmpty(x.OriginalSTIN)))
                        {
                            // The STIN lookup is skipped for rows that carry only OriginalSTIN.
                            if (!string.IsNullOrEmpty(item.STIN))
                            {
                                item.ErrorMessage = "";
                                TPSearch.SearchGSTIN = item.STIN.Trim().ToUpper();
                                ret = await TPSearch.SearchTaxPayer();
                                if (ret.IsSuccess)
                                {
                                    // STINTradeName is set from the STIN response.
                                    if (!string.IsNullOrEmpty(ret?.RespObj?.TradeName ?? "")) { item.STINTradeName = ret?.RespObj?.TradeName ?? ""; } else { item.STINTradeName = ret?.RespObj?.BusinessLegalName ?? ""; }
                                    GSTINMasterList CustExist = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == item.STIN.ToUpper().Trim());
                                    if (CustExist == null)
                                    {
                                        GSTINMasterList cust = new GSTINMasterList();
                                        cust.TPClientId = TaxPayerID;
                                        cust.GSTIN = item.STIN;
                                        cust.IsVerified = "Y";
                                        // The STIN is inserted as a vendor.
                                        cust.Category = "Vendor";
                                        cust.LegalName = ret?.RespObj?.BusinessLegalName ?? "";
                                        if (!string.IsNullOrEmpty(ret?.RespObj?.TradeName ?? "")) { cust.TraderName = ret?.RespObj?.TradeName ?? ""; } else { cust.TraderName = ret?.RespObj?.BusinessLegalName ?? ""; }
                                        SearchTaxPayerDBContext.dbGSTINMasterList.Add(cust);
                                        SearchTaxPayerDBContext.SaveChanges();
                                    }
                                    else
                                    {
                                        CustExist.IsVerified = "Y";
                                        CustExist.LegalName = ret?.RespObj?.BusinessLegalName ?? "";
                                        if (!string.IsNullOrEmpty(ret?.RespObj?.TradeName ?? "")) { CustExist.TraderName = ret?.RespObj?.TradeName ?? ""; } else { CustExist.TraderName = ret?.RespObj?.BusinessLegalName ?? ""; }
                                        SearchTaxPayerDBContext.Entry(CustExist).State = EntityState.Modified;
                                        SearchTaxPayerDBContext.SaveChanges();
                                    }
                                }
                                else { item.ErrorMessage = item.ErrorMessage + " , " + ret.TxnOutcome; }
                            }
                            // The OriginalSTIN lookup runs independently of the STIN outcome.
                            if (!string.IsNullOrEmpty(item.OriginalSTIN))
                            {
                                // This reset leaves only the OriginalSTIN outcome in the message
                                // when OriginalSTIN is present.
                                item.ErrorMessage = "";

                                TPSearch.SearchGSTIN = item.OriginalSTIN.Trim().ToUpper();
                                ret = await TPSearch.SearchTaxPayer();
                                if (ret.IsSuccess)
                                {
                                    // The name goes to OriginalSTINTradeName.
                                    if (!string.IsNullOrEmpty(ret?.RespObj?.TradeName ?? "")) { item.OriginalSTINTradeName = ret?.RespObj?.TradeName ?? ""; } else { item.OriginalSTINTradeName = ret?.RespObj?.BusinessLegalName ?? ""; }
                                    // The OriginalSTIN's master row is matched with the same
                                    // trimmed, case-insensitive, per-taxpayer rule.
                                    GSTINMasterList CustExistOrginalSTIN = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == item.OriginalSTIN.ToUpper().Trim());
                                    if (CustExistOrginalSTIN == null)
                                    {
                                        GSTINMasterList cust = new GSTINMasterList();
                                        cust.TPClientId = TaxPayerID;
                                        cust.GSTIN = item.OriginalSTIN;
                                        cust.IsVerified = "Y";
                                        // Inserted as a vendor when absent.
                                        cust.Category = "Vendor";
                                        cust.LegalName = ret?.RespObj?.BusinessLegalName ?? "";
                                        if (!string.IsNullOrEmpty(ret?.RespObj?.TradeName ?? "")) { cust.TraderName = ret?.RespObj?.TradeName ?? ""; } else { cust.TraderName = ret?.RespObj?.BusinessLegalName ?? ""; }
                                        SearchTaxPayerDBContext.dbGSTINMasterList.Add(cust);
                                        SearchTaxPayerDBContext.SaveChanges();
                                    }
                                    else
                                    {
                                        CustExistOrginalSTIN.IsVerified = "Y";
                                        CustExistOrginalSTIN.LegalName = ret?.RespObj?.BusinessLegalName ?? "";
                                        if (!string.IsNullOrEmpty(ret?.RespObj?.TradeName ?? "")) { CustExistOrginalSTIN.TraderName = ret?.RespObj?.TradeName ?? ""; } else { CustExistOrginalSTIN.TraderName = ret?.RespObj?.BusinessLegalName ?? ""; }
                                        SearchTaxPayerDBContext.Entry(CustExistOrginalSTIN).State = EntityState.Modified;
                                        // Committed immediately after the update is marked.
                                        SearchTaxPayerDBContext.SaveChanges();
                                    }
                                }
                                else { item.ErrorMessage = item.ErrorMessage + " , " + ret.TxnOutcome; }
                            }
                        }
                    }


                    // EcomUrpToBaDetail rows pair RTIN with OriginalRTIN, handled in the same
                    // two-step way as EcomB2caDetail.
                    ProgressPanel.progressText = "Validating EcomUrpToBaDetail GSTIN...";
                    await Task.Delay(200);
                    if (DataSource?.EcomUrpToBaDetail?.Count > 0)
                    {
                        // Either RTIN or OriginalRTIN admits the row.
                        foreach (var item in DataSource?.EcomUrpToBaDetail.Where(x => !string.IsNullOrEmpty(x.RTIN) || !string.IsNullOrEmpty(x.OriginalRTIN)))
                        {
                            // The RTIN step is guarded separately from the OriginalRTIN step.
                            if (!string.IsNullOrEmpty(item.RTIN))
                            {
                                item.ErrorMessage = "";
                                TPSearch.SearchGSTIN = item.RTIN.Trim().ToUpper();
                                ret = await TPSearch.SearchTaxPayer();
                                if (ret.IsSuccess)
                                {
                                    // RTINTradeName is filled from the RTIN response.
                                    if (!string.IsNullOrEmpty(ret?.RespObj?.TradeName ?? "")) { item.RTINTradeName = ret?.RespObj?.TradeName ?? ""; } else { item.RTINTradeName = ret?.RespObj?.BusinessLegalName ?? ""; }
                                    GSTINMasterList CustExist = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == item.RTIN.ToUpper().Trim());
                                    if (CustExist == null)
                                    {
                                        GSTINMasterList cust = new GSTINMasterList();
                                        cust.TPClientId = TaxPayerID;
                                        cust.GSTIN = item.RTIN;
                                        cust.IsVerified = "Y";
                                        // The RTIN is inserted as a vendor.
                                        cust.Category = "Vendor";
                                        cust.LegalName = ret?.RespObj?.BusinessLegalName ?? "";
                                        if (!string.IsNullOrEmpty(ret?.RespObj?.TradeName ?? "")) { cust.TraderName = ret?.RespObj?.TradeName ?? ""; } else { cust.TraderName = ret?.RespObj?.BusinessLegalName ?? ""; }
                                        SearchTaxPayerDBContext.dbGSTINMasterList.Add(cust);
                                        SearchTaxPayerDBContext.SaveChanges();
                                    }
                                    else
                                    {
                                        CustExist.IsVerified = "Y";
                                        CustExist.LegalName = ret?.RespObj?.BusinessLegalName ?? "";
                                        if (!string.IsNullOrEmpty(ret?.RespObj?.TradeName ?? "")) { CustExist.TraderName = ret?.RespObj?.TradeName ?? ""; } else { CustExist.TraderName = ret?.RespObj?.BusinessLegalName ?? ""; }
                                        SearchTaxPayerDBContext.Entry(CustExist).State = EntityState.Modified;
                                        SearchTaxPayerDBContext.SaveChanges();
                                    }
                                }
                                else { item.ErrorMessage = item.ErrorMessage + " , " + ret.TxnOutcome; }
                            }
                            // The OriginalRTIN lookup is the last lookup the handler makes.
                            if (!string.IsNullOrEmpty(item.OriginalRTIN))
                            {
                                // After this reset the message reflects only the OriginalRTIN
                                // result.
                                item.ErrorMessage = "";

                                TPSearch.SearchGSTIN = item.OriginalRTIN.Trim().ToUpper();
                                ret = await TPSearch.SearchTaxPayer();
                                if (ret.IsSuccess)
                                {
                                    // OriginalRTINTradeName receives the name.
                                    if (!string.IsNullOrEmpty(ret?.RespObj?.TradeName ?? "")) { item.OriginalRTINTradeName = ret?.RespObj?.TradeName ?? ""; } else { item.OriginalRTINTradeName = ret?.RespObj?.BusinessLegalName ?? ""; }
                                    GSTINMasterList CustExistOrginalRTIN = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == item.OriginalRTIN.ToUpper().Trim());
                                    if (CustExistOrginalRTIN == null)
                                    {
                                        GSTINMasterList cust = new GSTINMasterList();
                                        cust.TPClientId = TaxPayerID;
                                        // The OriginalRTIN is stored as written on the row.
                                        cust.GSTIN = item.OriginalRTIN;
                                        cust.IsVerified = "Y";
                                        // Tagged "Vendor" on insert.
                                        cust.Category = "Vendor";
                                        cust.LegalName = ret?.RespObj?.BusinessLegalName ?? "";
                                        if (!string.IsNullOrEmpty(ret?.RespObj?.TradeName ?? "")) { cust.TraderName = ret?.RespObj?.TradeName ?? ""; } else { cust.TraderName = ret?.RespObj?.BusinessLegalName ?? ""; }
                                        SearchTaxPayerDBContext.dbGSTINMasterList.Add(cust);
                                        SearchTaxPayerDBContext.SaveChanges();
                                    }
                                    else
                                    {
                                        CustExistOrginalRTIN.IsVerified = "Y";
                                        CustExistOrginalRTIN.LegalName = ret?.RespObj?.BusinessLegalName ?? "";
                                        if (!string.IsNullOrEmpty(ret?.RespObj?.TradeName ?? "")) { CustExistOrginalRTIN.TraderName = ret?.RespObj?.TradeName ?? ""; } else { CustExistOrginalRTIN.TraderName = ret?.RespObj?.BusinessLegalName ?? ""; }
                                        // The existing row is marked Modified, then saved as the
                                        // final write of the handler.
                                        SearchTaxPayerDBContext.Entry(CustExistOrginalRTIN).State = EntityState.Modified;
                                        SearchTaxPayerDBContext.SaveChanges();
                                    }
                                }
                                else { item.ErrorMessage = item.ErrorMessage + " , " + ret.TxnOutcome; }
                            }
                        }
                    }


                }
            }
            catch (Exception ex)
            {
                // An exception from any lookup, query or SaveChanges is handed to Logger.DBError
                // together with the progress panel. All rows and sections after the failing one
                // are not processed, while rows already saved stay in the database.
                Logger.DBError(ex, ProgressPanel);
            }
            // This reset runs after normal completion and after a logged exception. The "No"
            // answer path is the only one that clears InProgress on its own before returning.
            InProgress = false;
        }
        #endregion GSTR1 Upload
    }
}
