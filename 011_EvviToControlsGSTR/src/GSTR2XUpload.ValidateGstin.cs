/*
 * Checks the Ctin of every row in the TDS, TDSA, TCS and TCSA lists through one SearchTaxpayer
 * lookup, after a license check and a Yes/No confirmation. When a lookup succeeds, the row's
 * TradeName is filled in and the matching GSTINMasterList record for the current TaxPayerID is
 * inserted or updated and saved at once. When a lookup fails, the row is flagged "V" and gets the
 * lookup outcome as its ErrorMessage. The four lists are handled one after another, each on its
 * own tab; a list with failures gets a red tab and its grid grouped by ctlUploadFlag. InProgress
 * and the ProgressPanel text follow the run, and exceptions are logged rather than rethrown.
 */
using System;
using System.Linq;
using Syncfusion.UI.Xaml.Grid;
using System.Windows;
using System.Windows.Controls;
using Syncfusion.Windows.Tools.Controls;
using Syncfusion.XlsIO;
using System.Data;
using System.ComponentModel;
using Syncfusion.Data;
using EvviTo.Core;
using static EvviTo.Core.SharedModel;
using EvviTo.Controls.Common;
using Syncfusion.Data.Extensions;
using Newtonsoft.Json;
using Microsoft.Win32;
using System.Windows.Media;
using System.Threading.Tasks;

namespace EvviTo.Controls.GSTR
{
    #region SAVE
    public partial class GSTR2XUpload : ApiUCBase
    {
        /// <summary>
        /// Runs on the caller's context and awaits one lookup at a time, so rows are checked in
        /// order and never in parallel. It ends early without touching any row if the license check
        /// fails or the user answers No.
        /// </summary>
        async Task ValidateGSTIN()
        {
            // The result replaces LicenseVersion, so the flag tested on the next line is this
            // fresh check for LicenseYear and FY and not a value left from earlier.
            LicenseVersion = Shared.CheckFYLicenseAvailable(LicenseYear, FY, LicenseVersion);
            // Any one of the three conditions blocks the feature: no license, an empty
            // LicenseYear, or a LicenseYear that contains "Demo".
            if (!LicenseVersion || string.IsNullOrEmpty(LicenseYear) || (LicenseYear.Contains("Demo")))
            {
                MessageBox.Show("This facility available only in License Version");
                return;
            }

            // InProgress is set only after the license gate, so that refusal leaves it untouched.
            // From here every exit resets it: the No answer below, and the end of the method after
            // either normal completion or a caught exception.
            InProgress = true;

            // This text is visible while the confirmation dialog is open; each list section
            // replaces it with its own text.
            ProgressPanel.progressText = "Validating GSTIN...";
            try
            {
                // The question is asked inside the try. There is no finally block, so the No
                // branch has to clear InProgress itself before it returns.
                if (MessageBox.Show("Validate GSTIN function will try to validate GSTIN from SearchTaxPayer cache in your local database. If not found in local DB cache. Proceed with online validation using API?", "GSTIN Validation with API", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No)
                {
                    InProgress = false;
                    return;
                }
                // A single SearchTaxpayer instance is given both the database context and the GST
                // session. It is reused for every row of all four lists, and only SearchGSTIN
                // changes between calls.
                SearchTaxpayer TPSearch = new SearchTaxpayer();
                TPSearch.DatabaseContext = SearchTaxPayerDBContext;
                TPSearch.GstSession = GstSession;

                // This initial value is always replaced by the first awaited lookup. tp then
                // carries the latest row's result through the success, failure and error-text
                // checks.
                API.TxnRespWithObj<SearchTaxPayer> tp = new API.TxnRespWithObj<SearchTaxPayer>();
                // Holds the TxnOutcome of the most recent failed lookup. It is read only right
                // after it is set for the same row, so a value from an earlier row is never
                // appended.
                string ErrorDescription = "";

                ProgressPanel.progressText = "Validating TDS GSTIN...";
                // Tab 2 is shown while TDS rows are checked; the later sections use tabs 3, 4 and
                // 5 in the same way.
                selectedTabIndex = 2;
                // The short await lets the tab switch and progress text reach the screen before
                // the first lookup starts.
                await Task.Delay(200);

                // Stays true unless a row of this list fails its lookup; it decides the tab colour
                // and grouping after the loop.
                bool blnValid = true;

                // A null DataSource or a null TDS list counts as zero rows, so the whole section
                // is skipped and the foreach below never sees a null list.
                int tdsCount = DataSource?.TDS?.Count ?? 0;
                // The tab colour is reset first, so a tab turned red by an earlier run goes back
                // to black even when the list is now empty.
                TabTDS.Foreground = Brushes.Black;

                if (tdsCount > 0)
                {
                    // Any grouping from an earlier run is removed before the rows are revisited.
                    // After the loop, grouping is either rebuilt around the failures or cleared
                    // again.
                    if ((sfTds.GroupColumnDescriptions != null) && (sfTds.GroupColumnDescriptions.Count > 0))
                    {
                        sfTds.GroupColumnDescriptions.Clear();
                    }
                    foreach (Gstr2x.TdsCreditReceived item in DataSource?.TDS)
                    {
                        // The error and an earlier "V" flag are cleared first so repeated runs do
                        // not pile up old messages on a row or keep a now valid row flagged.
                        item.ErrorMessage = "";
                        // Only a "V" flag is reset; any other ctlUploadFlag value on the row is
                        // left as it was.
                        if (item.ctlUploadFlag == "V") item.ctlUploadFlag = "";
                        TPSearch.SearchGSTIN = item.Ctin;

                        // Each await finishes before the next row starts. If a lookup or a save
                        // throws, the remaining rows and lists are skipped, while earlier rows
                        // keep their changes and their saved records.
                        tp = await TPSearch.SearchTaxPayer();

                        if (tp.IsSuccess)
                        {
                            // TradeName falls back to the legal name when the lookup has no trade
                            // name, and ends up "" when neither is present.
                            item.TradeName = tp?.RespObj?.TradeName ?? "";
                            if (string.IsNullOrEmpty(item.TradeName))
                            {
                                item.TradeName = tp?.RespObj?.BusinessLegalName ?? "";
                            }

                            // The match ignores case and surrounding spaces on both sides; for
                            // example a stored "27abc " matches a row Ctin of "27ABC". It is
                            // limited to records of the current TaxPayerID, and FirstOrDefault
                            // picks the first one if several exist.
                            GSTINMasterList eg = SearchTaxPayerDBContext.dbGSTINMasterList
                                                .Where(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == item.Ctin.ToUpper().Trim()).FirstOrDefault();
                            // No existing record means a new one is created. Otherwise the found
                            // record is updated in place, so each run does an insert or an update
                            // per successful row.
                            if (eg == null)
                            {
                                GSTINMasterList al = new GSTINMasterList();
                                al.TPClientId = TaxPayerID;
                                // The GSTIN is stored exactly as it appears on the row, without
                                // the upper-casing or trimming used in the lookup.
                                al.GSTIN = item.Ctin;
                                al.IsVerified = "Y";
                                al.Category = "Deductor";
                                al.LegalName = tp?.RespObj?.BusinessLegalName ?? "";
                                // TraderName uses the same fallback as the row's TradeName: the
                                // trade name if present, otherwise the legal name.
                                if (!string.IsNullOrEmpty(tp?.RespObj?.TradeName ?? ""))
                                {
                                    al.TraderName = tp?.RespObj?.TradeName ?? "";
                                }
                                else
                                {
                                    al.TraderName = tp?.RespObj?.BusinessLegalName ?? "";
                                }
                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(al);
                                // Saving after each insert commits the record before the next row.
                                // The query above reads the database, so a later row with the same
                                // GSTIN finds this record and updates it instead of adding a
                                // second one.
                                SearchTaxPayerDBContext.SaveChanges();
                            }
                            else
                            {
                                // An existing record keeps its TPClientId, GSTIN and Category;
                                // only the verification mark and the two names are overwritten.
                                eg.IsVerified = "Y";
                                eg.LegalName = tp?.RespObj?.BusinessLegalName ?? "";
                                if (!string.IsNullOrEmpty(tp?.RespObj?.TradeName ?? ""))
                                {
                                    eg.TraderName = tp?.RespObj?.TradeName ?? "";
                                }
                                else
                                {
                                    eg.TraderName = tp?.RespObj?.BusinessLegalName ?? "";
                                }
                                // Marking the entity Modified makes the save write all of its
                                // properties, not only the ones whose values actually changed.
                                SearchTaxPayerDBContext.Entry(eg).State = System.Data.Entity.EntityState.Modified;
                                SearchTaxPayerDBContext.SaveChanges();
                            }
                        }
                        else
                        {
                            // The "V" flag is the value the grid groups on after the loop, which
                            // is how failed rows get gathered together.
                            item.ctlUploadFlag = "V";
                            ErrorDescription = tp.TxnOutcome;
                        }

                        // This checks the lookup result, so only a row whose lookup failed in
                        // this run counts as invalid and has that failure's text appended.
                        if (!tp.IsSuccess)
                        {
                            // ErrorMessage was emptied at the start of this row, so after this
                            // line it holds exactly this run's failure text.
                            item.ErrorMessage = item.ErrorMessage + ErrorDescription;
                            blnValid = false;
                        }
                    }

                    // A single failed row anywhere in the list is enough to turn its tab red and
                    // regroup its grid.
                    if (!blnValid)
                    {
                        TabTDS.Foreground = Brushes.Red;
                        //Enable group drop area and group by the upload flag
                        this.sfTds.ShowGroupDropArea = true;
                        // With auto-expansion off, every group starts collapsed except the one
                        // expanded explicitly below.
                        this.sfTds.AutoExpandGroups = false;
                        this.sfTds.GroupColumnDescriptions.Clear();
                        // Grouping on ctlUploadFlag separates rows by flag value, which puts rows
                        // flagged "V" by a failed lookup in their own group.
                        this.sfTds.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                        Group rowGroup = null;
                        // Only the last group in the view's group order is expanded. The code does
                        // not search for a group by its key.
                        rowGroup = this.sfTds.View.Groups[this.sfTds.View.Groups.Count - 1] as Group;
                        this.sfTds.ExpandGroup(rowGroup);
                    }
                    else
                    {
                        // When every row passes, the grid goes back to a flat list.
                        // ShowGroupDropArea keeps whatever value an earlier failed run gave it.
                        TabTDS.Foreground = Brushes.Black;
                        this.sfTds.GroupColumnDescriptions.Clear();
                    }
                }

                // The TDSA list is processed with the same steps on tab 3. Sections do not depend
                // on each other, so failures in TDS do not stop this one.
                ProgressPanel.progressText = "Validating TDSA GSTIN...";
                selectedTabIndex = 3;
                await Task.Delay(200);

                // Resetting the flag here means each tab's colour reflects only its own rows and
                // not failures from the previous list.
                blnValid = true;

                int tdsaCount = DataSource?.TDSA?.Count ?? 0;
                TabTDSA.Foreground = Brushes.Black;

                if (tdsaCount > 0)
                {
                    if ((sfTdsa.GroupColumnDescriptions != null) && (sfTdsa.GroupColumnDescriptions.Count > 0))
                    {
                        sfTdsa.GroupColumnDescriptions.Clear();
                    }
                    // The earlier tdsaCount guard ensures the list is non-null whenever this loop
                    // runs.
                    foreach (Gstr2x.TdsaCreditReceived item in DataSource?.TDSA)
                    {
                        item.ErrorMessage = "";
                        if (item.ctlUploadFlag == "V") item.ctlUploadFlag = "";
                        TPSearch.SearchGSTIN = item.Ctin;

                        tp = await TPSearch.SearchTaxPayer();

                        if (tp.IsSuccess)
                        {
                            item.TradeName = tp?.RespObj?.TradeName ?? "";
                            if (string.IsNullOrEmpty(item.TradeName))
                            {
                                item.TradeName = tp?.RespObj?.BusinessLegalName ?? "";
                            }

                            GSTINMasterList eg = SearchTaxPayerDBContext.dbGSTINMasterList
                                                .Where(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == item.Ctin.ToUpper().Trim()).FirstOrDefault();
                            if (eg == null)
                            {
                                GSTINMasterList al = new GSTINMasterList();
                                al.TPClientId = TaxPayerID;
                                al.GSTIN = item.Ctin;
                                al.IsVerified = "Y";
                                al.Category = "Deductor";
                                al.LegalName = tp?.RespObj?.BusinessLegalName ?? "";
                                if (!string.IsNullOrEmpty(tp?.RespObj?.TradeName ?? ""))
                                {
                                    al.TraderName = tp?.RespObj?.TradeName ?? "";
                                }
                                else
                                {
                                    al.TraderName = tp?.RespObj?.BusinessLegalName ?? "";
                                }
                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(al);
                                SearchTaxPayerDBContext.SaveChanges();
                            }
                            else
                            {
                                eg.IsVerified = "Y";
                                eg.LegalName = tp?.RespObj?.BusinessLegalName ?? "";
                                if (!string.IsNullOrEmpty(tp?.RespObj?.TradeName ?? ""))
                                {
                                    eg.TraderName = tp?.RespObj?.TradeName ?? "";
                                }
                                else
                                {
                                    eg.TraderName = tp?.RespObj?.BusinessLegalName ?? "";
                                }
                                SearchTaxPayerDBContext.Entry(eg).State = System.Data.Entity.EntityState.Modified;
                                SearchTaxPayerDBContext.SaveChanges();
                            }
                        }
                        else
                        {
                            item.ctlUploadFlag = "V";
                            ErrorDescription = tp.TxnOutcome;
                        }

                        if (!tp.IsSuccess)
                        {
                            item.ErrorMessage = item.ErrorMessage + ErrorDescription;
                            blnValid = false;
                        }
                    }

                    if (!blnValid)
                    {
                        TabTDSA.Foreground = Brushes.Red;
                        //Enable group drop area and group by the upload flag
                        this.sfTdsa.ShowGroupDropArea = true;
                        this.sfTdsa.AutoExpandGroups = false;
                        this.sfTdsa.GroupColumnDescriptions.Clear();
                        this.sfTdsa.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                        Group rowGroup = null;
                        rowGroup = this.sfTdsa.View.Groups[this.sfTdsa.View.Groups.Count - 1] as Group;
                        this.sfTdsa.ExpandGroup(rowGroup);
                    }
                    else
                    {
                        TabTDSA.Foreground = Brushes.Black;
                        this.sfTdsa.GroupColumnDescriptions.Clear();
                    }
                }

                // The TCS list follows on tab 4, repeating the same per-row lookup, save and
                // grouping steps.
                ProgressPanel.progressText = "Validating TCS GSTIN...";
                selectedTabIndex = 4;
                await Task.Delay(200);

                blnValid = true;

                int tcsCount = DataSource?.TCS?.Count ?? 0;
                TabTCS.Foreground = Brushes.Black;

                if (tcsCount > 0)
                {
                    if ((sfTcs.GroupColumnDescriptions != null) && (sfTcs.GroupColumnDescriptions.Count > 0))
                    {
                        sfTcs.GroupColumnDescriptions.Clear();
                    }
                    // Successful TCS rows are saved to GSTINMasterList with the same category
                    // value that the TDS sections use.
                    foreach (Gstr2x.TcsCreditReceived item in DataSource?.TCS)
                    {
                        item.ErrorMessage = "";
                        if (item.ctlUploadFlag == "V") item.ctlUploadFlag = "";
                        TPSearch.SearchGSTIN = item.Ctin;

                        tp = await TPSearch.SearchTaxPayer();

                        if (tp.IsSuccess)
                        {
                            item.TradeName = tp?.RespObj?.TradeName ?? "";
                            if (string.IsNullOrEmpty(item.TradeName))
                            {
                                item.TradeName = tp?.RespObj?.BusinessLegalName ?? "";
                            }

                            GSTINMasterList eg = SearchTaxPayerDBContext.dbGSTINMasterList
                                                .Where(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == item.Ctin.ToUpper().Trim()).FirstOrDefault();
                            if (eg == null)
                            {
                                GSTINMasterList al = new GSTINMasterList();
                                al.TPClientId = TaxPayerID;
                                al.GSTIN = item.Ctin;
                                al.IsVerified = "Y";
                                al.Category = "Deductor";
                                al.LegalName = tp?.RespObj?.BusinessLegalName ?? "";
                                if (!string.IsNullOrEmpty(tp?.RespObj?.TradeName ?? ""))
                                {
                                    al.TraderName = tp?.RespObj?.TradeName ?? "";
                                }
                                else
                                {
                                    al.TraderName = tp?.RespObj?.BusinessLegalName ?? "";
                                }
                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(al);
                                SearchTaxPayerDBContext.SaveChanges();
                            }
                            else
                            {
                                eg.IsVerified = "Y";
                                eg.LegalName = tp?.RespObj?.BusinessLegalName ?? "";
                                if (!string.IsNullOrEmpty(tp?.RespObj?.TradeName ?? ""))
                                {
                                    eg.TraderName = tp?.RespObj?.TradeName ?? "";
                                }
                                else
                                {
                                    eg.TraderName = tp?.RespObj?.BusinessLegalName ?? "";
                                }
                                SearchTaxPayerDBContext.Entry(eg).State = System.Data.Entity.EntityState.Modified;
                                SearchTaxPayerDBContext.SaveChanges();
                            }
                        }
                        else
                        {
                            item.ctlUploadFlag = "V";
                            ErrorDescription = tp.TxnOutcome;
                        }

                        if (!tp.IsSuccess)
                        {
                            item.ErrorMessage = item.ErrorMessage + ErrorDescription;
                            blnValid = false;
                        }
                    }

                    if (!blnValid)
                    {
                        TabTCS.Foreground = Brushes.Red;
                        //Enable group drop area and group by the upload flag
                        this.sfTcs.ShowGroupDropArea = true;
                        this.sfTcs.AutoExpandGroups = false;
                        this.sfTcs.GroupColumnDescriptions.Clear();
                        this.sfTcs.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                        Group rowGroup = null;
                        rowGroup = this.sfTcs.View.Groups[this.sfTcs.View.Groups.Count - 1] as Group;
                        this.sfTcs.ExpandGroup(rowGroup);
                    }
                    else
                    {
                        TabTCS.Foreground = Brushes.Black;
                        this.sfTcs.GroupColumnDescriptions.Clear();
                    }
                }

                // The TCSA list is the last section and uses tab 5; it runs even when earlier
                // lists had failures.
                ProgressPanel.progressText = "Validating TCSA GSTIN...";
                selectedTabIndex = 5;
                await Task.Delay(200);

                blnValid = true;

                int tcsaCount = DataSource?.TCSA?.Count ?? 0;
                TabTCSA.Foreground = Brushes.Black;

                if (tcsaCount > 0)
                {
                    if ((sfTcsa.GroupColumnDescriptions != null) && (sfTcsa.GroupColumnDescriptions.Count > 0))
                    {
                        sfTcsa.GroupColumnDescriptions.Clear();
                    }
                    // As in the other sections, a row is counted invalid only when its own lookup
                    // failed during this run.
                    foreach (Gstr2x.TcsaCreditReceived item in DataSource?.TCSA)
                    {
                        item.ErrorMessage = "";
                        if (item.ctlUploadFlag == "V") item.ctlUploadFlag = "";
                        TPSearch.SearchGSTIN = item.Ctin;

                        tp = await TPSearch.SearchTaxPayer();

                        if (tp.IsSuccess)
                        {
                            item.TradeName = tp?.RespObj?.TradeName ?? "";
                            if (string.IsNullOrEmpty(item.TradeName))
                            {
                                item.TradeName = tp?.RespObj?.BusinessLegalName ?? "";
                            }

                            GSTINMasterList eg = SearchTaxPayerDBContext.dbGSTINMasterList
                                                .Where(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == item.Ctin.ToUpper().Trim()).FirstOrDefault();
                            if (eg == null)
                            {
                                GSTINMasterList al = new GSTINMasterList();
                                al.TPClientId = TaxPayerID;
                                al.GSTIN = item.Ctin;
                                al.IsVerified = "Y";
                                al.Category = "Deductor";
                                al.LegalName = tp?.RespObj?.BusinessLegalName ?? "";
                                if (!string.IsNullOrEmpty(tp?.RespObj?.TradeName ?? ""))
                                {
                                    al.TraderName = tp?.RespObj?.TradeName ?? "";
                                }
                                else
                                {
                                    al.TraderName = tp?.RespObj?.BusinessLegalName ?? "";
                                }
                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(al);
                                SearchTaxPayerDBContext.SaveChanges();
                            }
                            else
                            {
                                eg.IsVerified = "Y";
                                eg.LegalName = tp?.RespObj?.BusinessLegalName ?? "";
                                if (!string.IsNullOrEmpty(tp?.RespObj?.TradeName ?? ""))
                                {
                                    eg.TraderName = tp?.RespObj?.TradeName ?? "";
                                }
                                else
                                {
                                    eg.TraderName = tp?.RespObj?.BusinessLegalName ?? "";
                                }
                                SearchTaxPayerDBContext.Entry(eg).State = System.Data.Entity.EntityState.Modified;
                                SearchTaxPayerDBContext.SaveChanges();
                            }
                        }
                        else
                        {
                            item.ctlUploadFlag = "V";
                            ErrorDescription = tp.TxnOutcome;
                        }

                        if (!tp.IsSuccess)
                        {
                            item.ErrorMessage = item.ErrorMessage + ErrorDescription;
                            blnValid = false;
                        }
                    }

                    if (!blnValid)
                    {
                        TabTCSA.Foreground = Brushes.Red;
                        //Enable group drop area and group by the upload flag
                        this.sfTcsa.ShowGroupDropArea = true;
                        this.sfTcsa.AutoExpandGroups = false;
                        this.sfTcsa.GroupColumnDescriptions.Clear();
                        this.sfTcsa.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                        Group rowGroup = null;
                        rowGroup = this.sfTcsa.View.Groups[this.sfTcsa.View.Groups.Count - 1] as Group;
                        this.sfTcsa.ExpandGroup(rowGroup);
                    }
                    else
                    {
                        TabTCSA.Foreground = Brushes.Black;
                        this.sfTcsa.GroupColumnDescriptions.Clear();
                    }
                }
                
                // After all four lists, the view moves to tab 7 whatever the results were. This
                // line is not reached if an exception occurred.
                selectedTabIndex = 7;
            }
            catch (Exception ex)
            {
                // The exception is logged and not rethrown. The selected tab stays on the section
                // that was running, and rows and records already changed stay as they are.
                Logger.DBError(ex, ProgressPanel);
            }
            // This line runs after both normal completion and a caught exception, so the progress
            // state is always cleared once validation has started.
            InProgress = false;
        }


    }



    #endregion
}
