/*
 * Checks every e-commerce B2B row not marked "U" against field, date and cross-row rules, and
 * marks each failure on the row. A failure sets the row's ctlUploadFlag to "V" and the failed
 * field's flag to 2, appends text to the row's ErrorMessage and passes the same text, keyed by
 * STIN, InvNo and POS, to AddErrorToValidationErrorList. Date limits come from the FilingPeriod
 * and RegistrationDate members, and one value test also reads the B2BInvs list. When the pass
 * ends, the tabs and the sfEcomB2binv grid show the outcome: red tabs and rows grouped by
 * ctlUploadFlag if any row failed, black and ungrouped otherwise.
 */
using System;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using Syncfusion.Windows.Controls;
using Syncfusion.Windows.Tools.Controls;
using Newtonsoft.Json;
using EvviTo.Core;
using EvviTo.API;
using System.Windows.Forms;
using System.Security.Cryptography.X509Certificates;
using System.Text.RegularExpressions;
using Syncfusion.Windows.Shared;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.Data.Extensions;
using Syncfusion.Licensing;
using System.Runtime.CompilerServices;
using System.Windows.Media.TextFormatting;
using EvviTo.Controls.Common;
using System.Resources;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR1Upload : ApiUCBase
    {
        /// <summary>
        /// Runs one full pass and updates the grid and tabs before returning. Exceptions are
        /// logged, not thrown, so the returned task completes normally even when the pass stopped
        /// part way.
        /// </summary>
        public async Task ValidateEcomB2B()
        {
            try
            {
                // The short await yields before any work starts. When called on the UI thread, the
                // continuation resumes there, so the control updates below still run on that
                // thread.
                await Task.Delay(100);
                // Stays true only if no row checked in this pass breaks any rule; it alone decides
                // the tab colours and the grouping at the end.
                bool blnValid = true;
                // The row count comes from EcomB2bDetail, so the loop is skipped only when there
                // are no e-commerce rows.
                int ds = DataSource?.EcomB2bDetail?.Count ?? 0;
                // Counts rows visited, used only to report progress every 100 rows.
                int CurrentRecord = 0;

                // Reset first so a red colour left by an earlier pass does not linger; it turns
                // red again only if this pass finds an error.
                tabEcomB2b.Foreground = Brushes.Black;

                // Grouping left by an earlier failed pass is removed so the grid shows plain rows
                // while this pass runs.
                if (sfEcomB2binv.GroupColumnDescriptions != null && sfEcomB2binv.GroupColumnDescriptions.Count > 0)
                {
                    sfEcomB2binv.GroupColumnDescriptions.Clear();
                }

                if (ds > 0)
                {
                    // Rows flagged "U" are skipped and keep their flags and messages. Every other
                    // row, including one marked "V" by an earlier pass, is checked again from
                    // scratch.
                    foreach (var item in DataSource?.EcomB2bDetail?.Where(x => x.ctlUploadFlag != "U"))
                    {
                        string strErrMsg = "";
                        CurrentRecord++;
                        strErrMsg = "";
                        
                        // A GSTIN flag of 1 survives from an earlier pass and skips the
                        // check-digit call below. Any other value, an earlier 2 included, goes
                        // back to 0 so the GSTIN is checked again.
                        if (item.RTINValidationFlag != 1) 
                            item.RTINValidationFlag = 0;
                        if (item.STINValidationFlag != 1)
                            item.STINValidationFlag = 0;

                        // All other field flags, the message and the row flag are cleared each run;
                        // 2 marks a failed field and 0 a field not in error.
                        item.ErrorMessage = "";
                        item.ctlUploadFlag = "";
                        item.CGSTAmtValidationFlag = 0;
                        item.IGSTAmtValidationFlag = 0;
                        item.InvCessAmtValidationFlag = 0;
                        item.InvNoValidationFlag = 0;
                        item.InvoiceDateValidationFlag = 0;
                        item.InvoiceTypeValidationFlag = 0;
                        item.POSValidationFlag = 0;
                        item.RateValidationFlag = 0;
                        item.SGSTAmtValidationFlag = 0;
                        item.SupplierInvoiceValValidationFlag = 0;
                        item.SupplyTypeValidationFlag = 0;
                        item.TaxableValueValidationFlag = 0;

                        // In a view whose mode contains "Save", the row's ActionFlag is cleared as
                        // well.
                        if (DataSource.ViewMode.Contains("Save"))
                        {
                            item.ActionFlag = "";
                        }

                        #region VALIDATIONS ON SAVING / SUBMISSION OF DATA / DOWNLOAD OF DATA

                        // An empty or null STIN fails at once without calling the validator; a
                        // non-empty one is trimmed before the check-digit test.
                        if (!String.IsNullOrEmpty(item.STIN))
                        {
                            if (item.STINValidationFlag != 1)
                            {
                                if (GSTINValidator.validGstinWithCheckDigit($"{item.STIN.ToString().Trim()}"))
                                {
                                    item.STINValidationFlag = 1;
                                }
                                else
                                {
                                    item.ctlUploadFlag = "V";
                                    item.STINValidationFlag = 2;
                                    strErrMsg = "Invalid GSTIN. ";
                                }
                            }
                        }
                        else
                        {
                            item.ctlUploadFlag = "V";
                            item.STINValidationFlag = 2;
                            strErrMsg = "Invalid GSTIN. ";
                        }

                        // The row flag was cleared above, so "V" here means the STIN check failed.
                        if (item.ctlUploadFlag == "V")
                        {
                            item.ErrorMessage += strErrMsg;
                            blnValid = false;
                            AddErrorToValidationErrorList("EcomB2B", item.STIN, item.InvNo, item.POS, strErrMsg);
                        }

                        strErrMsg = "";
                        // The RTIN gets the same treatment as the STIN, with its own flag: an
                        // empty RTIN fails, and one that passed before is not checked again.
                        if (!string.IsNullOrEmpty(item.RTIN))
                        {
                            if (item.RTINValidationFlag != 1)
                            {
                                if (GSTINValidator.validGstinWithCheckDigit($"{item.RTIN.ToString().Trim()}"))
                                {
                                    item.RTINValidationFlag = 1;
                                }
                                else
                                {
                                    item.ctlUploadFlag = "V";
                                    item.RTINValidationFlag = 2;
                                    strErrMsg = "Invalid GSTIN. ";
                                }
                            }
                        }
                        else
                        {
                            item.ctlUploadFlag = "V";
                            item.RTINValidationFlag = 2;
                            strErrMsg = "Invalid GSTIN. ";
                        }

                        // strErrMsg is cleared before the RTIN block, so a message is appended and
                        // logged here only when that block found an error.
                        if (strErrMsg != "")
                        {
                            item.ErrorMessage += strErrMsg;
                            blnValid = false;
                            AddErrorToValidationErrorList("EcomB2B", item.STIN, item.InvNo, item.POS, strErrMsg);
                        }
                        // Three duplicate tests run in order, and at most one of them fires. This
                        // first one counts rows, the current row included, that match on non-empty
                        // RTIN and InvNo, on STIN, Rate and SupplierInvoiceVal; two such rows flag
                        // each other. These scans cover the whole EcomB2bDetail list, "U" rows
                        // included, so each row costs a full pass over the list.
                        if ((DataSource?.EcomB2bDetail?.Where(x => !String.IsNullOrEmpty(x.RTIN) && x.RTIN == item.RTIN && x.STIN == item.STIN
                                && !string.IsNullOrEmpty(x.InvNo) && x.InvNo == item.InvNo && x.Rate==item.Rate && x.SupplierInvoiceVal==item.SupplierInvoiceVal).Count() ?? 0) > 1)
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.InvNoValidationFlag = 2;
                            strErrMsg = "Duplicate Invoice No. ";
                            item.ErrorMessage += strErrMsg;
                            AddErrorToValidationErrorList("EcomB2B", item.STIN, item.InvNo, item.POS, strErrMsg);
                        }
                        else if ((DataSource?.EcomB2bDetail?.Where(x => x.InvNo == item.InvNo).Select(x => new {x.RTIN, x.STIN, x.InvNo }).Distinct().Count() ?? 0) > 1)
                        {
                                blnValid = false;
                                item.ctlUploadFlag = "V";
                                item.InvNoValidationFlag = 2;
                                strErrMsg = "Duplicate Invoice No. ";
                                item.ErrorMessage += strErrMsg;
                                AddErrorToValidationErrorList("EcomB2B", item.STIN, item.InvNo, item.POS, strErrMsg);
                        }
                        else if ((DataSource?.EcomB2bDetail?.Where(x => x.InvNo == item.InvNo).Select(x => new { x.RTIN, x.STIN, x.InvNo,x.POS }).Distinct().Count() ?? 0) > 1)
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.InvNoValidationFlag = 2;
                            strErrMsg = "Duplicate Invoice No. POS / Place of supply must be same for same invoice number.";
                            item.ErrorMessage += strErrMsg;
                            AddErrorToValidationErrorList("EcomB2B", item.STIN, item.InvNo, item.POS, strErrMsg);
                        }
                        // The date rules below can all fire for one row, and each appends its own
                        // message. A FilingPeriod too short or not numeric throws here and ends
                        // the pass through the catch.
                        if (item.InvoiceDate == null)
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.InvoiceDateValidationFlag = 2;
                            strErrMsg = "Invoice Date Not Given. ";
                            item.ErrorMessage += strErrMsg;
                            AddErrorToValidationErrorList("EcomB2B", item.STIN, item.InvNo, item.POS, strErrMsg);
                        }
                        else
                        {
                            // FilingPeriod is read as MMYYYY; the upper bound is the last day of
                            // that month, built from year, month and day whatever the current
                            // culture. For "032024" it is 31/03/2024. A date on the last day that
                            // carries a time of day compares as later.
                            if (item.InvoiceDate > new DateTime(Convert.ToInt16(FilingPeriod.Substring(2, 4)), Convert.ToInt16(FilingPeriod.Substring(0, 2)), DateTime.DaysInMonth(Convert.ToInt16(FilingPeriod.Substring(2, 4)), Convert.ToInt16(FilingPeriod.Substring(0, 2)))))
                            {
                                blnValid = false;
                                item.ctlUploadFlag = "V";
                                item.InvoiceDateValidationFlag = 2;
                                strErrMsg = "Invoice Date should not greater than return period. ";
                                item.ErrorMessage += strErrMsg;
                                AddErrorToValidationErrorList("EcomB2B", item.STIN, item.InvNo, item.POS, strErrMsg);
                            }
                            // The lower bound is the first day of the filing month moved back 18
                            // months. For "032024" that is 01/09/2022, so an invoice dated
                            // 31/08/2022 fails.
                            if (item.InvoiceDate < new DateTime(Convert.ToInt16(FilingPeriod.Substring(2, 4)), Convert.ToInt16(FilingPeriod.Substring(0, 2)), 1).AddMonths(-18))
                            {
                                blnValid = false;
                                item.ctlUploadFlag = "V";
                                item.InvoiceDateValidationFlag = 2;
                                strErrMsg = "Invoice Date should not be 18 months older. ";
                                item.ErrorMessage += strErrMsg;
                                AddErrorToValidationErrorList("EcomB2B", item.STIN, item.InvNo, item.POS, strErrMsg);
                            }
                            // Compared only when Shared.CheckDate accepts RegistrationDate.
                            // DateTime.Parse then reads the text in the current culture's date
                            // format.
                            if (Shared.CheckDate(RegistrationDate) && item.InvoiceDate < DateTime.Parse(RegistrationDate))
                            {
                                blnValid = false;
                                item.ctlUploadFlag = "V";
                                item.InvoiceDateValidationFlag = 2;
                                strErrMsg = "Invoice date must be after Registration Date of Supplier GSTIN. ";
                                item.ErrorMessage += strErrMsg;
                                AddErrorToValidationErrorList("EcomB2B", item.STIN, item.InvNo, item.POS, strErrMsg);
                            }
                        }
                        // An empty InvNo is reported here even if a duplicate test above already
                        // flagged the row, so either block can set InvNoValidationFlag.
                        if (string.IsNullOrEmpty(item.InvNo))
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.InvNoValidationFlag = 2;
                            strErrMsg = "Invoice No. Not Given. ";
                            item.ErrorMessage += strErrMsg;
                            AddErrorToValidationErrorList("EcomB2B", item.STIN, item.InvNo, item.POS, strErrMsg);
                        }
                        else if (!Shared.checkPattern(item.InvNo, @"^[a-zA-Z0-9-/]+$") || item.InvNo.Length > 16)
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.InvNoValidationFlag = 2;
                            strErrMsg = "Invalid Invoice No. No Special character allowed except - and /. Don't give space. Max length 16. ";
                            item.ErrorMessage += strErrMsg;
                            AddErrorToValidationErrorList("EcomB2B", item.STIN, item.InvNo, item.POS, strErrMsg);
                        }
                        if (string.IsNullOrEmpty(item.POS))
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.POSValidationFlag = 2;
                            strErrMsg = "POS Not Given. ";
                            item.ErrorMessage += strErrMsg;
                            AddErrorToValidationErrorList("EcomB2B", item.STIN, item.InvNo, item.POS, strErrMsg);
                        }
                        else if ((SharedLists.StateCodeList.Where(x => x.Code == item.POS)?.Count() ?? 0) == 0)
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.POSValidationFlag = 2;
                            strErrMsg = "POS Not Given or Invalid. ";
                            item.ErrorMessage += strErrMsg;
                            AddErrorToValidationErrorList("EcomB2B", item.STIN, item.InvNo, item.POS, strErrMsg);
                        }

                        // The invoice type is checked for presence only; any non-empty value
                        // passes.
                        if (string.IsNullOrEmpty(item.InvoiceType))
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.InvoiceTypeValidationFlag = 2;
                            strErrMsg = "Invoice Type Not given. ";
                            item.ErrorMessage += strErrMsg;
                            AddErrorToValidationErrorList("EcomB2B", item.STIN, item.InvNo, item.POS, strErrMsg);
                        }


                        // Rows sharing RTIN, STIN and InvNo must carry one invoice value. With
                        // values 1000 and 1200, the distinct count is 2 and every row of that
                        // invoice is flagged.
                        if ((DataSource?.EcomB2bDetail?.Where(x => x.RTIN == item.RTIN && x.STIN == item.STIN
                                && x.InvNo == item.InvNo).Select(x => x.SupplierInvoiceVal).Distinct().Count() ?? 0) > 1)
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.SupplierInvoiceValValidationFlag = 2;
                            strErrMsg = "Invoice Value should not be different for same Invoice No. ";
                            item.ErrorMessage += strErrMsg;
                            AddErrorToValidationErrorList("EcomB2B", item.STIN, item.InvNo, item.POS, strErrMsg);
                        }
                        else if ((DataSource?.B2BInvs?.Where(x=>x.InvoiceNum == item.InvNo).Select(x=>x.InvoiceValue)?.Distinct().Count() ?? 0) > 1)
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.InvNoValidationFlag = 2;
                            strErrMsg = "Invoice Value should not be different for same Invoice No. Also Check Duplicate Invoice Entry not done ";
                            item.ErrorMessage += strErrMsg;
                            AddErrorToValidationErrorList("EcomB2B", item.STIN, item.InvNo, item.POS, strErrMsg);
                        }
                        // A missing value counts as 0, so missing and zero values pass; only a
                        // negative value is flagged here.
                        if ((item?.SupplierInvoiceVal ?? 0) < 0)
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.SupplierInvoiceValValidationFlag = 2;
                            strErrMsg = "Invalid Invoice Value. Invoice Value must be greater than 0. ";
                            item.ErrorMessage += strErrMsg;
                            AddErrorToValidationErrorList("EcomB2B", item.RTIN, item.InvNo, item.POS, strErrMsg);
                        }

                        if ((item?.TaxableValue ?? 0) < 0)
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.TaxableValueValidationFlag = 2;
                            strErrMsg = "Invalid Taxable Value. It must be greater than 0. ";
                            item.ErrorMessage += strErrMsg;
                            AddErrorToValidationErrorList("EcomB2B", item.STIN, item.InvNo, item.POS, strErrMsg);
                        }
                        // Missing values count as 0 on both sides. A taxable value of 1000 with no
                        // invoice value compares 1000 > 0 and fails; equal values pass.
                        if ((item?.TaxableValue ?? 0) > (item?.SupplierInvoiceVal ?? 0))
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.TaxableValueValidationFlag = 2;
                            strErrMsg = "Taxable Value can not be greater than Invoice Value. ";
                            item.ErrorMessage += strErrMsg;
                            AddErrorToValidationErrorList("EcomB2B", item.STIN, item.InvNo, item.POS, strErrMsg);
                        }
                        // Each Rate may appear once per RTIN, STIN and InvNo, so two rows at the
                        // same rate under one invoice both fail. Unlike the first duplicate test,
                        // this one ignores invoice value and emptiness, so rows caught there are
                        // caught here too.
                        if ((DataSource?.EcomB2bDetail?.Where(x => x.RTIN == item.RTIN && x.STIN == item.STIN
                                && x.InvNo == item.InvNo && x.Rate == item.Rate).Count() ?? 0) > 1)
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.RateValidationFlag = 2;
                            strErrMsg = "Do the Rate wise consolidate entry for same Invoice No. ";
                            item.ErrorMessage += strErrMsg;
                            AddErrorToValidationErrorList("EcomB2B", item.STIN, item.InvNo, item.POS, strErrMsg);
                        }
                        #endregion

                        // On every 100th row, the progress text is updated and a 50 ms await lets
                        // the UI render it. With 250 rows, this happens only after rows 100 and
                        // 200.
                        if (CurrentRecord % 100 == 0)
                        {
                            ProgressPanel.progressText = "Validating EcomB2B... " + CurrentRecord.ToString() + " Done.";
                            await Task.Delay(50);
                        }
                    }
                    // Any failure also turns both parent tabs red. The grid is then grouped by
                    // ctlUploadFlag so rows marked "V" gather in one group; groups start
                    // collapsed.
                    if (!blnValid)
                    {
                        tabEcomB2b.Foreground = Brushes.Red;
                        TabEcomOrEcomA.Foreground = Brushes.Red;
                        TabEcom.Foreground = Brushes.Red;

                        sfEcomB2binv.ShowGroupDropArea = true;
                        sfEcomB2binv.AutoExpandGroups = false;
                        sfEcomB2binv.GroupColumnDescriptions.Clear();
                        sfEcomB2binv.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                        Syncfusion.Data.Group group = null;

                        // Only the last group in the view's group list is expanded; the others
                        // stay collapsed.
                        group = sfEcomB2binv.View.Groups[sfEcomB2binv.View.Groups.Count - 1] as Syncfusion.Data.Group;
                        sfEcomB2binv.ExpandGroup(group);
                    }
                    else
                    {
                        // Only this tab is reset here; TabEcomOrEcomA and TabEcom keep whatever
                        // colour they already had.
                        tabEcomB2b.Foreground = Brushes.Black;
                        sfEcomB2binv.GroupColumnDescriptions.Clear();
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception is logged with the progress panel and swallowed. Rows already
                // visited keep their new flags, while the tab colours and grouping are not updated
                // for the pass.
                Logger.DBError(ex, this.ProgressPanel);
            }
        }
    }
}
