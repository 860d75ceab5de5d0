/*
 * Checks the GSTINs in the loaded dashboard data against a taxpayer search and records the
 * verified names. One click handler first requires a licence check and a Yes/No prompt. It then
 * walks eight row collections of DataSource in a fixed order, sending each row's GSTIN through a
 * single reused SearchTaxpayer and awaiting the result. A successful lookup writes the returned
 * trade or legal name back onto the row and inserts or updates the taxpayer's GSTIN master entry
 * through SearchTaxPayerDBContext, saving after every row; a failed one puts the outcome text into
 * the row's ErrorMessage. InProgress brackets the run, and the ProgressPanel text names the
 * section being worked on.
 */
using System;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using EvviTo.API;
using EvviTo.Controls.Common;
using static EvviTo.Core.IMSModel;
using static EvviTo.Core.SharedModel;

namespace EvviTo.Controls.GSTR
{
    public partial class IMSDashboard : ApiUCBase
    {
        /// <summary>
        /// Runs as an async void event handler on the UI thread, so each await resumes there and
        /// row properties and progress text can be set directly; exceptions raised inside the try
        /// block are caught and logged at the end instead of escaping to the caller.
        /// </summary>
        private async void btnGetNameFromGSTIN_Click(object sender, RoutedEventArgs e)
        {
            // The helper's result overwrites LicenseVersion, so from here on the flag reflects the
            // licence for the current LicenseYear and FY, even when this handler returns early.
            LicenseVersion = EvviTo.Controls.Shared.CheckFYLicenseAvailable(LicenseYear, FY, LicenseVersion);
            // Three separate conditions block the run: no valid licence, a null or empty
            // LicenseYear, or a LicenseYear containing the text Demo. In each blocked case nothing
            // is searched or saved and InProgress is never raised.
            if (!LicenseVersion || string.IsNullOrEmpty(LicenseYear) || LicenseYear.Contains("Demo"))
            {
                MessageBox.Show("This facility available only in License Version");
                return;
            }
            // InProgress is raised before the prompt, so the busy state shows while the user
            // answers; each exit after this point lowers it again, either on the No path or after
            // the try/catch.
            InProgress = true;
            ProgressPanel.progressText = "Validating GSTIN...";
            try
            {
                // Only an explicit No aborts; Yes, the only other button this dialog offers,
                // continues into the searches.
                if (MessageBox.Show("Get Name from GSTIN function will try to Get Name from SearchTaxPayer Cache in your local database. If not found in local DB cache, it will search TaxPayer GSTIN using Public API." +
                    Environment.NewLine + "It will also Add / Update in GSTIN Master for verified GSTIN" + Environment.NewLine + "Proceed with online validation using API ?", "Get Name from GSTIN using Search TaxPayer API", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No)
                {
                    // Must be cleared here because this return skips the reset at the end of the
                    // handler.
                    InProgress = false;
                    return;
                }
                // One SearchTaxpayer serves all eight sections and only SearchGSTIN changes
                // between calls, so the context and session assigned next stay in force for every
                // lookup.
                EvviTo.Controls.Common.SearchTaxpayer TPSearch = new EvviTo.Controls.Common.SearchTaxpayer();
                // The search gets the same context instance that later receives the GSTIN master
                // inserts and updates, so each SaveChanges below also persists any other pending
                // changes tracked on that context.
                TPSearch.DatabaseContext = SearchTaxPayerDBContext;
                TPSearch.GstSession = GstSession;
                // res is reassigned by every search call, and its initial value is overwritten
                // before it is first read.
                EvviTo.API.TxnRespWithObj<EvviTo.Core.SearchTaxPayer> res = new EvviTo.API.TxnRespWithObj<EvviTo.Core.SearchTaxPayer>();

                // Each section first sets the progress text and then awaits a 200 ms delay;
                // because the handler gives up the UI thread during that delay, the new text can
                // be drawn before the section's lookups begin. With eight sections in sequence, a
                // run spends at least 8 × 200 = 1600 ms in these delays on top of the searches.
                ProgressPanel.progressText = "Validating B2B GSTIN...";
                await Task.Delay(200);
                // The null-conditional chain turns a missing DataSource or collection into null >
                // 0, which is false, so the section is skipped instead of throwing.
                if (DataSource?.B2BInvs?.Count > 0)
                {
                    // A row passes when either CheckSum or STIN is non-empty, so a row with a
                    // CheckSum but a blank STIN is still searched, with SearchGSTIN set to null or
                    // an empty string. Rows with neither are left as they are, including any
                    // ErrorMessage from an earlier click.
                    foreach (B2BInv item in DataSource?.B2BInvs.Where(x => (!string.IsNullOrEmpty(x.CheckSum) || !string.IsNullOrEmpty(x.STIN))))
                    {
                        // Clearing first means a row that now succeeds loses the error from a
                        // previous click; a failure sets it again from TxnOutcome below.
                        item.ErrorMessage = "";
                        // The GSTIN is trimmed and upper-cased before the search, so a value such
                        // as " ab12 " is looked up as AB12.
                        TPSearch.SearchGSTIN = item.STIN?.Trim().ToUpper();
                        // Rows are searched one at a time: each await finishes before the next row
                        // starts, so lookups never overlap on the shared SearchTaxpayer.
                        res = await TPSearch.SearchTaxPayer();
                        // Only IsSuccess decides the branch; on success the row's ErrorMessage
                        // stays empty from the clearing above.
                        if (res.IsSuccess)
                        {
                            // A non-empty trade name wins, otherwise the legal name, otherwise an
                            // empty string. A result with an empty TradeName and a
                            // BusinessLegalName of "X Ltd" gives "X Ltd", and one with neither
                            // gives "". The same rule fills TraderName in the master entry below.
                            if (!string.IsNullOrEmpty(res?.RespObj?.TradeName ?? ""))
                            {
                                item.STINTradeName = res?.RespObj?.TradeName ?? "";
                            }
                            else item.STINTradeName = res?.RespObj?.BusinessLegalName ?? "";
                            // Looks for this taxpayer's master entry whose GSTIN equals the row's
                            // STIN after both sides are trimmed and upper-cased, so stored values
                            // in another case or with stray spaces still match. FirstOrDefault
                            // queries the database, and each insert below is saved at once, so a
                            // GSTIN repeated later in the same run finds the new entry and takes
                            // the update path instead of adding a second one.
                            GSTINMasterList GSTINObj = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID &&
                            x.GSTIN.ToUpper().Trim() == item.STIN.ToUpper().Trim());
                            // No entry exists for this taxpayer and GSTIN, so a new one is
                            // created.
                            if (GSTINObj == null)
                            {
                                // New entries in every section get the Vendor category and the
                                // verified flag "Y". In this section the GSTIN is stored exactly
                                // as it appears on the row, without trimming or upper-casing, and
                                // the normalised lookup above still matches it.
                                GSTINMasterList GSTINObjNew = new GSTINMasterList();
                                GSTINObjNew.TPClientId = TaxPayerID;
                                GSTINObjNew.GSTIN = item.STIN;
                                GSTINObjNew.IsVerified = "Y";
                                GSTINObjNew.Category = "Vendor";
                                GSTINObjNew.LegalName = res?.RespObj?.BusinessLegalName ?? "";
                                if (!string.IsNullOrEmpty(res?.RespObj?.TradeName ?? ""))
                                {
                                    GSTINObjNew.TraderName = res?.RespObj?.TradeName ?? "";
                                }
                                else GSTINObjNew.TraderName = res?.RespObj?.BusinessLegalName ?? "";
                                // Saving right after each Add commits entries one at a time, so if
                                // a later row throws, the entries already saved stay in the
                                // database.
                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(GSTINObjNew);
                                SearchTaxPayerDBContext.SaveChanges();
                            }
                            else
                            {
                                // An existing entry keeps its TPClientId, GSTIN and Category; only
                                // the verified flag and both names are refreshed from the search
                                // result, and an empty legal name from the result overwrites the
                                // stored one with "".
                                GSTINObj.IsVerified = "Y";
                                GSTINObj.LegalName = res?.RespObj?.BusinessLegalName ?? "";
                                if (!string.IsNullOrEmpty(res?.RespObj?.TradeName ?? ""))
                                {
                                    GSTINObj.TraderName = res?.RespObj?.TradeName ?? "";
                                }
                                else GSTINObj.TraderName = res?.RespObj?.BusinessLegalName ?? "";
                                // Setting the entry state to Modified marks every property as
                                // changed, so SaveChanges writes the whole row and not only the
                                // three fields assigned above.
                                SearchTaxPayerDBContext.Entry(GSTINObj).State = EntityState.Modified;
                                SearchTaxPayerDBContext.SaveChanges();
                            }
                        }
                        else
                        {
                            // A failed search leaves the master list and the row's trade name
                            // untouched and shows the search's outcome text in the row's
                            // ErrorMessage.
                            item.ErrorMessage = res.TxnOutcome;
                        }
                    }
                }
                // B2BA rows go through the same steps as the B2B section: filter, search, name
                // choice, master insert or update, and a save per row.
                ProgressPanel.progressText = "Validating B2BA GSTIN...";
                await Task.Delay(200);
                if (DataSource?.B2BAInvs?.Count > 0)
                {
                    // The filter is the same as in the B2B section, so a B2BA row with only a
                    // CheckSum is also searched with an empty GSTIN.
                    foreach (B2BAInv item in DataSource?.B2BAInvs.Where(x => (!string.IsNullOrEmpty(x.CheckSum) || !string.IsNullOrEmpty(x.STIN))))
                    {
                        item.ErrorMessage = "";
                        TPSearch.SearchGSTIN = item.STIN?.Trim().ToUpper();
                        res = await TPSearch.SearchTaxPayer();
                        if (res.IsSuccess)
                        {
                            if (!string.IsNullOrEmpty(res?.RespObj?.TradeName ?? ""))
                            {
                                item.STINTradeName = res?.RespObj?.TradeName ?? "";
                            }
                            else item.STINTradeName = res?.RespObj?.BusinessLegalName ?? "";
                            GSTINMasterList GSTINObj = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID &&
                            x.GSTIN.ToUpper().Trim() == item.STIN.ToUpper().Trim());
                            if (GSTINObj == null)
                            {
                                GSTINMasterList GSTINObjNew = new GSTINMasterList();
                                GSTINObjNew.TPClientId = TaxPayerID;
                                GSTINObjNew.GSTIN = item.STIN;
                                GSTINObjNew.IsVerified = "Y";
                                GSTINObjNew.Category = "Vendor";
                                GSTINObjNew.LegalName = res?.RespObj?.BusinessLegalName ?? "";
                                if (!string.IsNullOrEmpty(res?.RespObj?.TradeName ?? ""))
                                {
                                    GSTINObjNew.TraderName = res?.RespObj?.TradeName ?? "";
                                }
                                else GSTINObjNew.TraderName = res?.RespObj?.BusinessLegalName ?? "";
                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(GSTINObjNew);
                                SearchTaxPayerDBContext.SaveChanges();
                            }
                            else
                            {
                                GSTINObj.IsVerified = "Y";
                                GSTINObj.LegalName = res?.RespObj?.BusinessLegalName ?? "";
                                if (!string.IsNullOrEmpty(res?.RespObj?.TradeName ?? ""))
                                {
                                    GSTINObj.TraderName = res?.RespObj?.TradeName ?? "";
                                }
                                else GSTINObj.TraderName = res?.RespObj?.BusinessLegalName ?? "";
                                SearchTaxPayerDBContext.Entry(GSTINObj).State = EntityState.Modified;
                                SearchTaxPayerDBContext.SaveChanges();
                            }
                        }
                        else
                        {
                            item.ErrorMessage = res.TxnOutcome;
                        }
                    }
                }
                // B2B-CDNR rows repeat the same flow keyed on STIN, with the GSTIN stored as
                // entered when a new master entry is added.
                ProgressPanel.progressText = "Validating B2B-CDNR GSTIN...";
                await Task.Delay(200);
                if (DataSource?.B2BCDNR?.Count > 0)
                {
                    // Same CheckSum-or-STIN filter as the earlier sections.
                    foreach (B2BCreditDebit item in DataSource?.B2BCDNR.Where(x => (!string.IsNullOrEmpty(x.CheckSum) || !string.IsNullOrEmpty(x.STIN))))
                    {
                        item.ErrorMessage = "";
                        TPSearch.SearchGSTIN = item.STIN?.Trim().ToUpper();
                        res = await TPSearch.SearchTaxPayer();
                        if (res.IsSuccess)
                        {
                            if (!string.IsNullOrEmpty(res?.RespObj?.TradeName ?? ""))
                            {
                                item.STINTradeName = res?.RespObj?.TradeName ?? "";
                            }
                            else item.STINTradeName = res?.RespObj?.BusinessLegalName ?? "";
                            GSTINMasterList GSTINObj = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID &&
                            x.GSTIN.ToUpper().Trim() == item.STIN.ToUpper().Trim());
                            if (GSTINObj == null)
                            {
                                GSTINMasterList GSTINObjNew = new GSTINMasterList();
                                GSTINObjNew.TPClientId = TaxPayerID;
                                GSTINObjNew.GSTIN = item.STIN;
                                GSTINObjNew.IsVerified = "Y";
                                GSTINObjNew.Category = "Vendor";
                                GSTINObjNew.LegalName = res?.RespObj?.BusinessLegalName ?? "";
                                if (!string.IsNullOrEmpty(res?.RespObj?.TradeName ?? ""))
                                {
                                    GSTINObjNew.TraderName = res?.RespObj?.TradeName ?? "";
                                }
                                else GSTINObjNew.TraderName = res?.RespObj?.BusinessLegalName ?? "";
                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(GSTINObjNew);
                                SearchTaxPayerDBContext.SaveChanges();
                            }
                            else
                            {
                                GSTINObj.IsVerified = "Y";
                                GSTINObj.LegalName = res?.RespObj?.BusinessLegalName ?? "";
                                if (!string.IsNullOrEmpty(res?.RespObj?.TradeName ?? ""))
                                {
                                    GSTINObj.TraderName = res?.RespObj?.TradeName ?? "";
                                }
                                else GSTINObj.TraderName = res?.RespObj?.BusinessLegalName ?? "";
                                SearchTaxPayerDBContext.Entry(GSTINObj).State = EntityState.Modified;
                                SearchTaxPayerDBContext.SaveChanges();
                            }
                        }
                        else
                        {
                            item.ErrorMessage = res.TxnOutcome;
                        }
                    }
                }
                // B2B-CDNRA rows repeat the same flow without change.
                ProgressPanel.progressText = "Validating B2B-CDNRA GSTIN...";
                await Task.Delay(200);
                if (DataSource?.B2BCDNRA?.Count > 0)
                {
                    foreach (B2BCreditDebitAmendment item in DataSource?.B2BCDNRA.Where(x => (!string.IsNullOrEmpty(x.CheckSum) || !string.IsNullOrEmpty(x.STIN))))
                    {
                        item.ErrorMessage = "";
                        TPSearch.SearchGSTIN = item.STIN?.Trim().ToUpper();
                        res = await TPSearch.SearchTaxPayer();
                        if (res.IsSuccess)
                        {
                            if (!string.IsNullOrEmpty(res?.RespObj?.TradeName ?? ""))
                            {
                                item.STINTradeName = res?.RespObj?.TradeName ?? "";
                            }
                            else item.STINTradeName = res?.RespObj?.BusinessLegalName ?? "";
                            GSTINMasterList GSTINObj = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID &&
                            x.GSTIN.ToUpper().Trim() == item.STIN.ToUpper().Trim());
                            if (GSTINObj == null)
                            {
                                GSTINMasterList GSTINObjNew = new GSTINMasterList();
                                GSTINObjNew.TPClientId = TaxPayerID;
                                GSTINObjNew.GSTIN = item.STIN;
                                GSTINObjNew.IsVerified = "Y";
                                GSTINObjNew.Category = "Vendor";
                                GSTINObjNew.LegalName = res?.RespObj?.BusinessLegalName ?? "";
                                if (!string.IsNullOrEmpty(res?.RespObj?.TradeName ?? ""))
                                {
                                    GSTINObjNew.TraderName = res?.RespObj?.TradeName ?? "";
                                }
                                else GSTINObjNew.TraderName = res?.RespObj?.BusinessLegalName ?? "";
                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(GSTINObjNew);
                                SearchTaxPayerDBContext.SaveChanges();
                            }
                            else
                            {
                                GSTINObj.IsVerified = "Y";
                                GSTINObj.LegalName = res?.RespObj?.BusinessLegalName ?? "";
                                if (!string.IsNullOrEmpty(res?.RespObj?.TradeName ?? ""))
                                {
                                    GSTINObj.TraderName = res?.RespObj?.TradeName ?? "";
                                }
                                else GSTINObj.TraderName = res?.RespObj?.BusinessLegalName ?? "";
                                SearchTaxPayerDBContext.Entry(GSTINObj).State = EntityState.Modified;
                                SearchTaxPayerDBContext.SaveChanges();
                            }
                        }
                        else
                        {
                            item.ErrorMessage = res.TxnOutcome;
                        }
                    }
                }

                // ECOM rows use STIN like the earlier sections, but a new master entry here stores
                // the GSTIN trimmed and upper-cased.
                ProgressPanel.progressText = "Validating ECOM GSTIN...";
                await Task.Delay(200);
                if (DataSource?.EcomInvs?.Count > 0)
                {
                    foreach (EcomDetails item in DataSource?.EcomInvs.Where(x => (!string.IsNullOrEmpty(x.CheckSum) || !string.IsNullOrEmpty(x.STIN))))
                    {
                        item.ErrorMessage = "";
                        TPSearch.SearchGSTIN = item.STIN?.Trim().ToUpper();
                        res = await TPSearch.SearchTaxPayer();
                        if (res.IsSuccess)
                        {
                            if (!string.IsNullOrEmpty(res?.RespObj?.TradeName ?? ""))
                            {
                                item.STINTradeName = res?.RespObj?.TradeName ?? "";
                            }
                            else item.STINTradeName = res?.RespObj?.BusinessLegalName ?? "";
                            GSTINMasterList GSTINObj = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID &&
                            x.GSTIN.ToUpper().Trim() == item.STIN.ToUpper().Trim());
                            if (GSTINObj == null)
                            {
                                GSTINMasterList GSTINObjNew = new GSTINMasterList();
                                GSTINObjNew.TPClientId = TaxPayerID;
                                // Unlike the B2B sections, the stored GSTIN is normalised, so "
                                // ab12 " is saved as AB12 and matches the form used for the
                                // search.
                                GSTINObjNew.GSTIN = item.STIN.Trim().ToUpper();
                                GSTINObjNew.IsVerified = "Y";
                                GSTINObjNew.Category = "Vendor";
                                GSTINObjNew.LegalName = res?.RespObj?.BusinessLegalName ?? "";
                                if (!string.IsNullOrEmpty(res?.RespObj?.TradeName ?? ""))
                                {
                                    GSTINObjNew.TraderName = res?.RespObj?.TradeName ?? "";
                                }
                                else GSTINObjNew.TraderName = res?.RespObj?.BusinessLegalName ?? "";
                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(GSTINObjNew);
                                SearchTaxPayerDBContext.SaveChanges();
                            }
                            else
                            {
                                GSTINObj.IsVerified = "Y";
                                GSTINObj.LegalName = res?.RespObj?.BusinessLegalName ?? "";
                                if (!string.IsNullOrEmpty(res?.RespObj?.TradeName ?? ""))
                                {
                                    GSTINObj.TraderName = res?.RespObj?.TradeName ?? "";
                                }
                                else GSTINObj.TraderName = res?.RespObj?.BusinessLegalName ?? "";
                                SearchTaxPayerDBContext.Entry(GSTINObj).State = EntityState.Modified;
                                SearchTaxPayerDBContext.SaveChanges();
                            }
                        }
                        else
                        {
                            item.ErrorMessage = res.TxnOutcome;
                        }
                    }
                }

                // ECOMA rows repeat the ECOM flow, including the normalised GSTIN on insert.
                ProgressPanel.progressText = "Validating ECOMA GSTIN...";
                await Task.Delay(200);
                if (DataSource?.EcomaInvs?.Count > 0)
                {
                    foreach (EcomaDetails item in DataSource?.EcomaInvs.Where(x => (!string.IsNullOrEmpty(x.CheckSum) || !string.IsNullOrEmpty(x.STIN))))
                    {
                        item.ErrorMessage = "";
                        TPSearch.SearchGSTIN = item.STIN?.Trim().ToUpper();
                        res = await TPSearch.SearchTaxPayer();
                        if (res.IsSuccess)
                        {
                            if (!string.IsNullOrEmpty(res?.RespObj?.TradeName ?? ""))
                            {
                                item.STINTradeName = res?.RespObj?.TradeName ?? "";
                            }
                            else item.STINTradeName = res?.RespObj?.BusinessLegalName ?? "";
                            GSTINMasterList GSTINObj = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID &&
                            x.GSTIN.ToUpper().Trim() == item.STIN.ToUpper().Trim());
                            if (GSTINObj == null)
                            {
                                GSTINMasterList GSTINObjNew = new GSTINMasterList();
                                GSTINObjNew.TPClientId = TaxPayerID;
                                // Stored trimmed and upper-cased, as in the ECOM section.
                                GSTINObjNew.GSTIN = item.STIN.Trim().ToUpper();
                                GSTINObjNew.IsVerified = "Y";
                                GSTINObjNew.Category = "Vendor";
                                GSTINObjNew.LegalName = res?.RespObj?.BusinessLegalName ?? "";
                                if (!string.IsNullOrEmpty(res?.RespObj?.TradeName ?? ""))
                                {
                                    GSTINObjNew.TraderName = res?.RespObj?.TradeName ?? "";
                                }
                                else GSTINObjNew.TraderName = res?.RespObj?.BusinessLegalName ?? "";
                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(GSTINObjNew);
                                SearchTaxPayerDBContext.SaveChanges();
                            }
                            else
                            {
                                GSTINObj.IsVerified = "Y";
                                GSTINObj.LegalName = res?.RespObj?.BusinessLegalName ?? "";
                                if (!string.IsNullOrEmpty(res?.RespObj?.TradeName ?? ""))
                                {
                                    GSTINObj.TraderName = res?.RespObj?.TradeName ?? "";
                                }
                                else GSTINObj.TraderName = res?.RespObj?.BusinessLegalName ?? "";
                                SearchTaxPayerDBContext.Entry(GSTINObj).State = EntityState.Modified;
                                SearchTaxPayerDBContext.SaveChanges();
                            }
                        }
                        else
                        {
                            item.ErrorMessage = res.TxnOutcome;
                        }
                    }
                }
                // IMPG rows identify the counterparty by RTIN instead of STIN: the filter, the
                // search key, the name written back and the master lookup all use it.
                ProgressPanel.progressText = "Validating IMPG GSTIN...";
                await Task.Delay(200);
                if (DataSource?.ImpgInvs?.Count > 0)
                {
                    // A row passes on a non-empty CheckSum or RTIN; STIN plays no part in this
                    // section.
                    foreach (IMPGDetail item in DataSource?.ImpgInvs.Where(x => (!string.IsNullOrEmpty(x.CheckSum) || !string.IsNullOrEmpty(x.RTIN))))
                    {
                        item.ErrorMessage = "";
                        // The search key comes from RTIN, normalised the same way as STIN in the
                        // other sections.
                        TPSearch.SearchGSTIN = item.RTIN?.Trim().ToUpper();
                        res = await TPSearch.SearchTaxPayer();
                        if (res.IsSuccess)
                        {
                            if (!string.IsNullOrEmpty(res?.RespObj?.TradeName ?? ""))
                            {
                                // The chosen name goes to RTINTradeName, following the same
                                // trade-name-first rule.
                                item.RTINTradeName = res?.RespObj?.TradeName ?? "";
                            }
                            else item.RTINTradeName = res?.RespObj?.BusinessLegalName ?? "";
                            // Same normalised lookup against the master list, comparing against
                            // RTIN.
                            GSTINMasterList GSTINObj = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID &&
                            x.GSTIN.ToUpper().Trim() == item.RTIN.ToUpper().Trim());
                            if (GSTINObj == null)
                            {
                                GSTINMasterList GSTINObjNew = new GSTINMasterList();
                                GSTINObjNew.TPClientId = TaxPayerID;
                                // The RTIN is stored as entered, as in the B2B sections, while the
                                // lookup still compares trimmed upper-case values.
                                GSTINObjNew.GSTIN = item.RTIN;
                                GSTINObjNew.IsVerified = "Y";
                                GSTINObjNew.Category = "Vendor";
                                GSTINObjNew.LegalName = res?.RespObj?.BusinessLegalName ?? "";
                                if (!string.IsNullOrEmpty(res?.RespObj?.TradeName ?? ""))
                                {
                                    GSTINObjNew.TraderName = res?.RespObj?.TradeName ?? "";
                                }
                                else GSTINObjNew.TraderName = res?.RespObj?.BusinessLegalName ?? "";
                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(GSTINObjNew);
                                SearchTaxPayerDBContext.SaveChanges();
                            }
                            else
                            {
                                GSTINObj.IsVerified = "Y";
                                GSTINObj.LegalName = res?.RespObj?.BusinessLegalName ?? "";
                                if (!string.IsNullOrEmpty(res?.RespObj?.TradeName ?? ""))
                                {
                                    GSTINObj.TraderName = res?.RespObj?.TradeName ?? "";
                                }
                                else GSTINObj.TraderName = res?.RespObj?.BusinessLegalName ?? "";
                                SearchTaxPayerDBContext.Entry(GSTINObj).State = EntityState.Modified;
                                SearchTaxPayerDBContext.SaveChanges();
                            }
                        }
                        else
                        {
                            item.ErrorMessage = res.TxnOutcome;
                        }
                    }
                }
                // IMPGA rows repeat the IMPG flow on RTIN, including the name written back to
                // RTINTradeName.
                ProgressPanel.progressText = "Validating IMPGA GSTIN...";
                await Task.Delay(200);
                if (DataSource?.ImpgaInvs?.Count > 0)
                {
                    // Same CheckSum-or-RTIN filter as the IMPG section.
                    foreach (IMPGADetail item in DataSource?.ImpgaInvs.Where(x => (!string.IsNullOrEmpty(x.CheckSum) || !string.IsNullOrEmpty(x.RTIN))))
                    {
                        item.ErrorMessage = "";
                        TPSearch.SearchGSTIN = item.RTIN?.Trim().ToUpper();
                        res = await TPSearch.SearchTaxPayer();
                        if (res.IsSuccess)
                        {
                            if (!string.IsNullOrEmpty(res?.RespObj?.TradeName ?? ""))
                            {
                                item.RTINTradeName = res?.RespObj?.TradeName ?? "";
                            }
                            else item.RTINTradeName = res?.RespObj?.BusinessLegalName ?? "";
                            GSTINMasterList GSTINObj = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID &&
                            x.GSTIN.ToUpper().Trim() == item.RTIN.ToUpper().Trim());
                            if (GSTINObj == null)
                            {
                                GSTINMasterList GSTINObjNew = new GSTINMasterList();
                                GSTINObjNew.TPClientId = TaxPayerID;
                                GSTINObjNew.GSTIN = item.RTIN;
                                GSTINObjNew.IsVerified = "Y";
                                GSTINObjNew.Category = "Vendor";
                                GSTINObjNew.LegalName = res?.RespObj?.BusinessLegalName ?? "";
                                if (!string.IsNullOrEmpty(res?.RespObj?.TradeName ?? ""))
                                {
                                    GSTINObjNew.TraderName = res?.RespObj?.TradeName ?? "";
                                }
                                else GSTINObjNew.TraderName = res?.RespObj?.BusinessLegalName ?? "";
                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(GSTINObjNew);
                                SearchTaxPayerDBContext.SaveChanges();
                            }
                            else
                            {
                                GSTINObj.IsVerified = "Y";
                                GSTINObj.LegalName = res?.RespObj?.BusinessLegalName ?? "";
                                if (!string.IsNullOrEmpty(res?.RespObj?.TradeName ?? ""))
                                {
                                    GSTINObj.TraderName = res?.RespObj?.TradeName ?? "";
                                }
                                else GSTINObj.TraderName = res?.RespObj?.BusinessLegalName ?? "";
                                SearchTaxPayerDBContext.Entry(GSTINObj).State = EntityState.Modified;
                                SearchTaxPayerDBContext.SaveChanges();
                            }
                        }
                        else
                        {
                            item.ErrorMessage = res.TxnOutcome;
                        }
                    }
                }
            }
            catch (Exception ex) { Logger.DBError(ex, ProgressPanel); }
            // Reached after a normal finish and also after the catch logs an exception through
            // Logger.DBError, so the busy state is released whether the searches complete or
            // throw. An exception stops the remaining rows and sections, but rows already handled
            // keep their names and their saved master entries.
            InProgress = false;
        }
    }
}
