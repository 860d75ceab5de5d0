/*
 * Checks each row of DataSource.B2BAInvs that is not marked "U" against field rules and rules that
 * compare rows with each other, then shows the result on the B2BA tab and its grid. For each row
 * it clears the per-field flags and the message, then runs the checks in a fixed order. On each
 * failure it sets that field's flag to 2, marks the row "V", appends the text to ErrorMessage and
 * reports it through AddErrorToValidationErrorList. The cross-row rules compare a row with the
 * whole list, including rows the loop skips. After the loop, one shared result decides whether the
 * tab turns red and the grid is grouped by ctlUploadFlag.
 */
namespace EvviTo.Controls.GSTR
{
    #region NameSpaces
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using Syncfusion.UI.Xaml.Grid;
    using EvviTo.Core;
    #endregion

    public partial class GSTR6Upload : ApiUCBase
    {
        #region private Variables
        #endregion

        #region B2BA
        /// <summary>
        /// Validates the b2ba invoices.
        /// </summary>
        /// <returns></returns>
        public async System.Threading.Tasks.Task ValidateB2BA()
        {
            // Any exception below ends the run at the current row and skips the tab and grid
            // update; the catch only logs it. Examples are Convert.ToInt16 on a non-numeric
            // FilingPeriod, or Substring on a GSTIN or trimmed CTIN shorter than two characters.
            try
            {
                // The method waits 100 ms before it reads any data, so a caller awaiting it always
                // resumes asynchronously.
                await System.Threading.Tasks.Task.Delay(100);
                // Starts true on each call and covers every row checked in this run; any single
                // failure sets it to false and nothing sets it back.
                var valid = true;
                // With a null or empty list nothing else happens, so the tab colour and grid
                // grouping keep whatever state they had.
                if (DataSource?.B2BAInvs?.Count > 0)
                {
                    // Rows marked "U" are skipped and keep their earlier flags and messages. The
                    // filter is evaluated lazily, one row at a time, and each row is tested once,
                    // so clearing ctlUploadFlag inside the loop does not change which rows are
                    // visited.
                    foreach (var item in DataSource.B2BAInvs.Where(x => x.ctlUploadFlag != "U"))
                    {
                        // Holds the text of the latest failure; each rule overwrites it before
                        // appending and reporting it.
                        string error = "";
                        // Flags go back to 0 so a row shows only the failures found in this run; 2
                        // marks a failed field below. CtinValidationFlag is not reset here because
                        // every branch of the GSTIN check assigns it.
                        item.CGSTAmtValidationFlag = 0;
                        item.IGSTAmtValidationFlag = 0;
                        item.InvCessAmtValidationFlag = 0;
                        item.OriginalInvoiceNumValidationFlag = 0;
                        item.OriginalInvoiceDateValidationFlag = 0;
                        item.InvoiceDateValidationFlag = 0;
                        item.InvoiceNumValidationFlag = 0;

                        item.InvoiceValueValidationFlag = 0;
                        item.POSValidationFlag = 0;
                        item.RateValidationFlag = 0;

                        item.SGSTAmtValidationFlag = 0;
                        item.TaxableValueValidationFlag = 0;
                        item.ErrorMessage = "";
                        // Cleared so that "V" on the row afterwards means some rule failed during
                        // this run.
                        item.ctlUploadFlag = "";
                        // Only in a view mode whose name contains "Save" is ActionFlag cleared; in
                        // other modes it keeps its value.
                        if (DataSource.ViewMode.Contains("Save"))
                            item.ActionFlag = "";
                        //Customer GSTIN
                        if (!string.IsNullOrEmpty(item.CTIN))
                        {
                            // A receiver GSTIN equal to the return's own GSTIN fails. The format
                            // check below still runs afterwards: if it fails, its message replaces
                            // this one; if it passes, CtinValidationFlag becomes 1 while
                            // ctlUploadFlag stays "V".
                            if (item.CTIN == GSTIN)
                            {
                                item.CtinValidationFlag = 2;
                                item.ctlUploadFlag = "V";
                                error = "Receiver GSTIN can not be same as Supplier GSTIN. ";
                            }
                            // validGstinWithCheckDigit decides on the trimmed CTIN; a pass sets
                            // flag 1, a failure sets flag 2 and the row to "V".
                            if (GSTINValidator.validGstinWithCheckDigit(item.CTIN.ToString().Trim()))
                            {
                                item.CtinValidationFlag = 1;
                            }
                            else
                            {
                                item.ctlUploadFlag = "V";
                                item.CtinValidationFlag = 2;
                                error = "Invalid GSTIN. ";
                            }
                        }
                        else
                        {
                            // A null or empty CTIN is handled the same way as a CTIN that fails
                            // the format check.
                            item.ctlUploadFlag = "V";
                            item.CtinValidationFlag = 2;
                            error = "Invalid GSTIN. ";
                        }

                        // ctlUploadFlag was cleared at the start of the row, so "V" here can only
                        // come from the GSTIN checks. Only the last message they set is appended,
                        // and it is reported once.
                        if (item.ctlUploadFlag == "V")
                        {
                            item.ErrorMessage = item.ErrorMessage + error;
                            valid = false;
                            AddErrorToValidationErrorList("B2BA", item.CTIN, item.InvoiceNum, item.POS, error, "", "");
                        }

                        //Original Invoice No
                        if (item.OriginalInvoiceNum == null)
                        {
                            // Only null fails here; any other value, including an empty string,
                            // goes on to the pattern check.
                            valid = false;
                            item.ctlUploadFlag = "V";
                            item.OriginalInvoiceNumValidationFlag = 2;
                            error = "Original Invoice Number Not Given";
                            item.ErrorMessage = item.ErrorMessage + error;
                            AddErrorToValidationErrorList("B2BA", item.CTIN, item.InvoiceNum, item.POS, error, "", "");
                        }
                        else if (!Controls.Shared.checkPattern(item.OriginalInvoiceNum, @"^[a-zA-Z0-9-/]+$") || item.OriginalInvoiceNum.Length > 16)
                        {
                            // The pattern accepts letters, digits, '-' and '/', as the message
                            // states, and anything over 16 characters fails regardless of its
                            // content.
                            valid = false;
                            item.ctlUploadFlag = "V";
                            item.OriginalInvoiceNumValidationFlag = 2;
                            error = "Invalid Original Invoice No. No Special character allowed except - and /. Don't give space. Max length 16. ";
                            item.ErrorMessage = item.ErrorMessage + error;
                            AddErrorToValidationErrorList("B2BA", item.CTIN, item.InvoiceNum, item.POS, error, "", "");
                        }
                        //Original Invoice Date

                        if (item.OriginalInvoiceDate == null)
                        {
                            valid = false;
                            item.ctlUploadFlag = "V";
                            item.OriginalInvoiceDateValidationFlag = 2;
                            error = "Original Invoice Date Not Given. ";
                            item.ErrorMessage = item.ErrorMessage + error;
                            AddErrorToValidationErrorList("B2BA", item.CTIN, item.InvoiceNum, item.POS, error, "", "");
                        }
                        else
                        {
                            // FilingPeriod is read as MMYYYY. Characters 0-1 are the month and 2-5
                            // are the year. The upper bound is the last day of that month. For
                            // example, "032024" gives 31/03/2024.
                            // An original invoice dated on that last day still passes.
                            if (item.OriginalInvoiceDate > new DateTime(Convert.ToInt16(FilingPeriod.Substring(2, 4)), Convert.ToInt16(FilingPeriod.Substring(0, 2)), DateTime.DaysInMonth(Convert.ToInt16(FilingPeriod.Substring(2, 4)), Convert.ToInt16(FilingPeriod.Substring(0, 2)))))
                            {
                                // Checked before the lower bound, so a date can fail at most one
                                // of the two date rules.
                                valid = false;
                                item.ctlUploadFlag = "V";
                                item.OriginalInvoiceDateValidationFlag = 2;
                                error = "Original Invoice Date should not greater than return period. ";
                                item.ErrorMessage = item.ErrorMessage + error;
                                AddErrorToValidationErrorList("B2BA", item.CTIN, item.InvoiceNum, item.POS, error, "", "");
                            }
                            else if (item.OriginalInvoiceDate < new DateTime(Convert.ToInt16(FilingPeriod.Substring(2, 4)), Convert.ToInt16(FilingPeriod.Substring(0, 2)), 1).AddMonths(-18))
                            {
                                // The lower bound is the first day of the filing month moved back
                                // 18 months. For "032024" that is 01/03/2024 minus 18 months,
                                // 01/09/2022, so 31/08/2022 fails and 01/09/2022 passes.
                                valid = false;
                                item.ctlUploadFlag = "V";
                                item.OriginalInvoiceDateValidationFlag = 2;
                                error = "Original Invoice Date should not be 18 months older. ";
                                item.ErrorMessage = item.ErrorMessage + error;
                                AddErrorToValidationErrorList("B2BA", item.CTIN, item.InvoiceNum, item.POS, error, "", "");
                            }
                        }


                        // Counts rows across the whole list that share CTIN, OriginalInvoiceNum,
                        // Rate and InvoiceValue, including "U" rows and the current row itself.
                        // Every non-"U" member of such a group fails when visited. For example,
                        // two rows with the same CTIN and original number at rate 18 and value
                        // 1180 both fail, while a different rate or value leaves each with a count
                        // of 1.
                        if ((DataSource?.B2BAInvs?.Where(x => x.CTIN == item.CTIN && x.OriginalInvoiceNum == item.OriginalInvoiceNum && x.Rate == item.Rate && x.InvoiceValue == item.InvoiceValue)?.Count()).GetValueOrDefault() > 1)
                        {
                            valid = false;
                            item.ctlUploadFlag = "V";
                            item.OriginalInvoiceNumValidationFlag = 2;
                            error = "Duplicate Original Invoice No. ";
                            item.ErrorMessage = item.ErrorMessage + error;
                            AddErrorToValidationErrorList("B2BA", item.CTIN, item.InvoiceNum, item.POS, error, "", "");
                        }


                        //Invoice Date
                        if (item.InvoiceDate == null)
                        {
                            valid = false;
                            item.ctlUploadFlag = "V";
                            item.InvoiceDateValidationFlag = 2;
                            error = "Invoice Date Not Given. ";
                            item.ErrorMessage = item.ErrorMessage + error;
                            AddErrorToValidationErrorList("B2BA", item.CTIN, item.InvoiceNum, item.POS, error, "", "");
                        }
                        else
                        {
                            // The current invoice date uses the same window as the original date:
                            // no later than the last day of the filing month and no earlier than
                            // 18 months before its first day.
                            if (item.InvoiceDate > new DateTime(Convert.ToInt16(FilingPeriod.Substring(2, 4)), Convert.ToInt16(FilingPeriod.Substring(0, 2)), DateTime.DaysInMonth(Convert.ToInt16(FilingPeriod.Substring(2, 4)), Convert.ToInt16(FilingPeriod.Substring(0, 2)))))
                            {
                                valid = false;
                                item.ctlUploadFlag = "V";
                                item.InvoiceDateValidationFlag = 2;
                                error = "Invoice Date should not greater than return period. ";
                                item.ErrorMessage = item.ErrorMessage + error;
                                AddErrorToValidationErrorList("B2BA", item.CTIN, item.InvoiceNum, item.POS, error, "", "");
                            }
                            else if (item.InvoiceDate < new DateTime(Convert.ToInt16(FilingPeriod.Substring(2, 4)), Convert.ToInt16(FilingPeriod.Substring(0, 2)), 1).AddMonths(-18))
                            {
                                valid = false;
                                item.ctlUploadFlag = "V";
                                item.InvoiceDateValidationFlag = 2;
                                error = "Invoice Date should not be 18 months older. ";
                                item.ErrorMessage = item.ErrorMessage + error;
                                AddErrorToValidationErrorList("B2BA", item.CTIN, item.InvoiceNum, item.POS, error, "", "");
                            }
                        }
                        //Invoice No
                        if (string.IsNullOrEmpty(item.InvoiceNum))
                        {
                            // Unlike the original number, an empty string fails here as well as
                            // null.
                            valid = false;
                            item.ctlUploadFlag = "V";
                            item.InvoiceNumValidationFlag = 2;
                            error = "Invoice No. Not Given. ";
                            item.ErrorMessage = item.ErrorMessage + error;
                            AddErrorToValidationErrorList("B2BA", item.CTIN, item.InvoiceNum, item.POS, error, "", "");
                        }
                        else if (!Controls.Shared.checkPattern(item.InvoiceNum, @"^[a-zA-Z0-9-/]+$") || item.InvoiceNum.Length > 16)
                        {
                            // Same character pattern and 16-character limit as the original
                            // invoice number.
                            valid = false;
                            item.ctlUploadFlag = "V";
                            item.InvoiceNumValidationFlag = 2;
                            error = "Invalid Invoice No. No Special character allowed except - and /. Don't give space. Max length 16. ";
                            item.ErrorMessage = item.ErrorMessage + error;
                            AddErrorToValidationErrorList("B2BA", item.CTIN, item.InvoiceNum, item.POS, error, "", "");
                        }

                        //Invoice Value
                        if ((item.InvoiceValue == item.TaxableValue) && item?.Rate > 0)
                        {
                            // With a positive Rate, the invoice value must differ from the taxable
                            // value. A Rate of zero, or one that makes the comparison false, skips
                            // this rule.
                            valid = false;
                            item.ctlUploadFlag = "V";
                            item.InvoiceValueValidationFlag = 2;
                            error = "Invoice Value and Taxable value can not be same as Rate > 0. ";
                            item.ErrorMessage = item.ErrorMessage + error;
                            AddErrorToValidationErrorList("B2BA", item.CTIN, item.InvoiceNum, item.POS, error, "", "");
                        }

                        // All rows sharing a CTIN and invoice number, skipped rows included, must
                        // carry one invoice value. Rows of the same invoice at 1180 and 1200 give
                        // two distinct values, so every checked row of that invoice fails.
                        if ((DataSource?.B2BAInvs?.Where(x => x.CTIN == item.CTIN && x.InvoiceNum == item.InvoiceNum).Select(x => x.InvoiceValue)?.Distinct()?.Count()).GetValueOrDefault() > 1)
                        {
                            valid = false;
                            item.ctlUploadFlag = "V";
                            item.InvoiceValueValidationFlag = 2;
                            error = "Invoice Value should not be different for same Invoice No. ";
                            item.ErrorMessage = item.ErrorMessage + error;
                            AddErrorToValidationErrorList("B2BA", item.CTIN, item.InvoiceNum, item.POS, error, "", "");
                        }

                        //Rate
                        if ((DataSource?.B2BAInvs?.Where(x => x.CTIN == item.CTIN && x.InvoiceNum == item.InvoiceNum && x.Rate == item.Rate)?.Count()).GetValueOrDefault() > 1)
                        {
                            // Each rate may appear at most once per CTIN and invoice number, so
                            // lines at one rate must be merged into a single row. Rows at 5 and 18
                            // pass, while two rows at 18 both fail.
                            valid = false;
                            item.ctlUploadFlag = "V";
                            item.RateValidationFlag = 2;
                            error = "Do the Rate wise consolidate entry for same Invoice No. ";
                            item.ErrorMessage = item.ErrorMessage + error;
                            AddErrorToValidationErrorList("B2BA", item.CTIN, item.InvoiceNum, item.POS, error, "", "");
                        }

                        //IGST 
                        if (!((item?.CTIN?.Trim().Length).GetValueOrDefault() > 0))
                        {
                            // The first two characters of GSTIN are used as the supplier's state
                            // prefix. Without a CTIN, including a whitespace-only one, a POS equal
                            // to that prefix means any IGST above 0 fails.
                            if (!string.IsNullOrEmpty(item.POS) && (item.POS == GSTIN.Substring(0, 2)))
                            {
                                if ((item?.IGSTAmt).GetValueOrDefault() > 0)
                                {
                                    valid = false;
                                    item.ctlUploadFlag = "V";
                                    item.IGSTAmtValidationFlag = 2;
                                    error = "Invalid IGST Amount expected CGST and SGST Amount. ";
                                    item.ErrorMessage = item.ErrorMessage + error;
                                    AddErrorToValidationErrorList("B2BA", item.CTIN, item.InvoiceNum, item.POS, error, "", "");
                                }
                            }
                        }
                        else
                        {
                            // With a CTIN, this rule runs only when POS is empty, and the CTIN's
                            // first two characters are compared instead of POS. When POS is given
                            // together with a CTIN, IGST is not checked.
                            if (string.IsNullOrEmpty(item.POS))
                            {
                                if ((GSTIN.Trim().Substring(0, 2) == item?.CTIN?.Trim().Substring(0, 2)))
                                {
                                    if (item?.IGSTAmt > 0)
                                    {
                                        valid = false;
                                        item.ctlUploadFlag = "V";
                                        item.IGSTAmtValidationFlag = 2;
                                        error = "Invalid IGST Amount expected CGST and SGST Amount. ";
                                        item.ErrorMessage = item.ErrorMessage + error;
                                        AddErrorToValidationErrorList("B2BA", item.CTIN, item.InvoiceNum, item.POS, error, "", "");
                                    }
                                }
                            }
                        }
                        //CGST and SGST
                        if (!((item?.CTIN?.Trim().Length).GetValueOrDefault() > 0))
                        {
                            // Mirror of the IGST rule: a POS different from the supplier's prefix
                            // fails only when CGST and SGST are both above 0. Either one alone
                            // passes.
                            if (!string.IsNullOrEmpty(item.POS) && (item.POS != GSTIN.Substring(0, 2)))
                            {
                                if ((item?.CGSTAmt).GetValueOrDefault() > 0 && (item?.SGSTAmt).GetValueOrDefault() > 0)
                                {
                                    valid = false;
                                    item.ctlUploadFlag = "V";
                                    item.SGSTAmtValidationFlag = 2;
                                    item.CGSTAmtValidationFlag = 2;
                                    error = "Invalid CGST and SGST Amount expected IGST Amount. ";
                                    item.ErrorMessage = item.ErrorMessage + error;
                                    AddErrorToValidationErrorList("B2BA", item.CTIN, item.InvoiceNum, item.POS, error, "", "");
                                }
                            }
                        }
                        else
                        {
                            // As with IGST, a row with a CTIN is checked only when POS is empty,
                            // comparing the CTIN prefix with the supplier's.
                            if (string.IsNullOrEmpty(item.POS))
                            {
                                if ((GSTIN.Trim().Substring(0, 2) != item?.CTIN?.Trim().Substring(0, 2)))
                                {
                                    if (item?.CGSTAmt > 0 && item?.SGSTAmt > 0)
                                    {
                                        valid = false;
                                        item.ctlUploadFlag = "V";
                                        item.SGSTAmtValidationFlag = 2;
                                        item.CGSTAmtValidationFlag = 2;
                                        error = "Invalid CGST and SGST Amount expected IGST Amount. ";
                                        item.ErrorMessage = item.ErrorMessage + error;
                                        AddErrorToValidationErrorList("B2BA", item.CTIN, item.InvoiceNum, item.POS, error, "", "");
                                    }
                                }
                            }
                        }

                        //Taxable Value
                        if (item?.TaxableValue < 0)
                        {
                            // Only a negative value reaches this branch; zero passes.
                            valid = false;
                            item.ctlUploadFlag = "V";
                            item.TaxableValueValidationFlag = 2;
                            error = "Invalid Taxable Value. It must be greater than 0. ";
                            item.ErrorMessage = item.ErrorMessage + error;
                            AddErrorToValidationErrorList("B2BA", item.CTIN, item.InvoiceNum, item.POS, error, "", "");
                        }

                        // Nulls count as 0 on both sides. A taxable value of 1000 with no invoice
                        // value fails, while two nulls pass.
                        if ((item?.TaxableValue).GetValueOrDefault() > (item?.InvoiceValue).GetValueOrDefault())
                        {
                            valid = false;
                            item.ctlUploadFlag = "V";
                            item.TaxableValueValidationFlag = 2;
                            error = "Taxable Value can not be greater than Invoice Value. ";
                            item.ErrorMessage = item.ErrorMessage + error;
                            AddErrorToValidationErrorList("B2BA", item.CTIN, item.InvoiceNum, item.POS, error, "", "");
                        }
                    }
                    // One failing row anywhere in this run is enough to turn the tab red and
                    // switch the grid to grouping.
                    if (!valid)
                    {
                        TabB2BA.Foreground = Brushes.Red;
                        sfb2bainv.ShowGroupDropArea = true;
                        sfb2bainv.AutoExpandGroups = false;
                        // Grouping is rebuilt from scratch on ctlUploadFlag, so rows fall into
                        // groups by their flag value, such as "V", blank or "U".
                        sfb2bainv.GroupColumnDescriptions.Clear();
                        sfb2bainv.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                        Syncfusion.Data.Group group4 = null;
                        // Only the last group in the view's list is expanded; with
                        // AutoExpandGroups off, the other groups stay collapsed. Which flag value
                        // that group holds depends on the view's group order.
                        group4 = sfb2bainv.View.Groups[sfb2bainv.View.Groups.Count - 1] as Syncfusion.Data.Group;
                        sfb2bainv.ExpandGroup(group4);
                    }
                    else
                    {
                        // With no failure the tab goes back to black and grouping is removed,
                        // while ShowGroupDropArea and AutoExpandGroups keep any values an earlier
                        // failing run set.
                        TabB2BA.Foreground = Brushes.Black;
                        sfb2bainv.GroupColumnDescriptions.Clear();
                    }
                }
            }
            catch (System.Exception ex)
            {
                // The exception is logged with the progress panel and not rethrown, so the awaited
                // task completes normally and the caller gets no failure signal.
                Logger.DBError(ex, this.ProgressPanel);
            }
        }
        #endregion
    }
}
