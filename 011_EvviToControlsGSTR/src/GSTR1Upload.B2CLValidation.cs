/*
 * Checks the B2CL invoice rows held in DataSource before upload and marks each failing row so it
 * can be picked out in the grid. For every row not flagged "U", the per-field validation flags are
 * first reset and then set to 2 on the fields that fail. A failing row gets ctlUploadFlag "V", the
 * failure text appended to ErrorMessage and an entry added through AddErrorToValidationErrorList.
 * One tab-level flag collects failures across all rows; when any row fails, the tab headers turn
 * red and the sfb2clinv grid is grouped by ctlUploadFlag. Exceptions are logged through
 * Logger.DBError with ProgressPanel.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using EvviTo.API;
using EvviTo.Controls.Common;
using EvviTo.Core;
using Syncfusion.UI.Xaml.Grid;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR1Upload.xaml
    /// </summary>
    public partial class GSTR1Upload : ApiUCBase
    {
        public async Task ValidateB2CL()
        {
            try
            {
                // After this pause the method continues on the captured context, which is the WPF
                // dispatcher when it is called from the UI thread. That is where the brush and
                // grid changes below must run.
                await Task.Delay(100);
                // Any failing check on any row sets this to false, and nothing sets it back. It
                // decides the tab colour and the grid grouping after the loop.
                bool TabB2CLFlag = true;
                TabB2CL.Foreground = Brushes.Black;
                // When the list is null or empty, nothing below runs: the tab stays black and the
                // grid grouping is left as it was.
                if (DataSource?.B2CLInvs?.Count > 0)
                {
                    // The filter is evaluated lazily as each row is reached. Clearing
                    // ctlUploadFlag below on the current row therefore does not change which rows
                    // are visited.
                    foreach (var item in DataSource?.B2CLInvs.Where(x => x.ctlUploadFlag != "U"))
                    {
                        string str = "";
                        item.ErrorMessage = "";
                        item.ActionFlagValidationFlag = 0;
                        // A value of 1 is kept across runs, and the ETIN check below is skipped
                        // for such rows; any other value is reset to 0.
                        if (item.EcomCTINValidationFlag != 1)
                            item.EcomCTINValidationFlag = 0;
                        item.IGSTAmtValidationFlag = 0;
                        item.InvCessAmtValidationFlag = 0;
                        item.InvoiceDateValidationFlag = 0;
                        item.InvoiceNumValidationFlag = 0;
                        item.InvoiceValueValidationFlag = 0;
                        item.POSValidationFlag = 0;
                        item.RateValidationFlag = 0;
                        item.TaxableValueValidationFlag = 0;
                        // Cleared so that a row ends with "V" only if a check in this run fails.
                        // Rows that pass end with "" and fall in a different group from "V" rows
                        // when the grid is grouped.
                        item.ctlUploadFlag = "";
                        if (DataSource.ViewMode.Contains("Save"))
                            item.ActionFlag = "";

                        #region "Validate ETIN Code" 
                        if (!string.IsNullOrEmpty(item.EcomCTIN) && item.EcomCTINValidationFlag != 1)
                        {
                            // The pattern describes 15 characters: 2 digits, 5 letters, 4 digits,
                            // a letter, a digit 1-9 or a letter, a literal C, then one
                            // alphanumeric. The length test rejects anything longer than 15.
                            if (!Shared.checkPattern(item.EcomCTIN, "[0-9]{2}[a-zA-Z]{5}[0-9]{4}[a-zA-Z]{1}[1-9A-Za-z]{1}[C]{1}[0-9a-zA-Z]{1}") || item.EcomCTIN.Length > 15)
                            {
                                TabB2CLFlag = false;
                                item.ctlUploadFlag = "V";
                                item.EcomCTINValidationFlag = 2;
                                str = "Invalid ETIN. ";
                                // The same text goes to the row and to the error list.
                                // ErrorMessage accumulates, so a row failing several checks shows
                                // every message in check order.
                                item.ErrorMessage = item.ErrorMessage + str;
                                AddErrorToValidationErrorList("B2CL", "", item.InvoiceNum, item.POS, str, "", "", 0);
                            }
                        }
                        #endregion
                        #region "Validate POS"
                        if (string.IsNullOrEmpty(item.POS))
                        {
                            TabB2CLFlag = false;
                            item.ctlUploadFlag = "V";
                            item.POSValidationFlag = 2;
                            str = "POS Not Given. ";
                            item.ErrorMessage = item.ErrorMessage + str;
                            AddErrorToValidationErrorList("B2CL", "", item.InvoiceNum, item.POS, str, "", "", 0);
                        }
                        else
                        {
                            // The POS must equal a Code in SharedLists.StateCodeList by exact
                            // string comparison; a null list result counts as no match.
                            if ((SharedLists.StateCodeList.Where(x => x.Code == item.POS)?.Count() ?? 0) == 0)
                            {
                                TabB2CLFlag = false;
                                item.ctlUploadFlag = "V";
                                item.POSValidationFlag = 2;
                                str = "Invalid POS or Not Given. ";
                                item.ErrorMessage = item.ErrorMessage + str;
                                AddErrorToValidationErrorList("B2CL", "", item.InvoiceNum, item.POS, str, "", "", 0);
                            }
                            else if (GSTIN.Substring(0, 2) == item.POS)
                            {
                                // This runs only for a known POS, which is compared with the first
                                // two characters of GSTIN. With a GSTIN starting "27", a POS of
                                // "27" fails because B2CL requires an inter-state supply.
                                TabB2CLFlag = false;
                                item.ctlUploadFlag = "V";
                                item.POSValidationFlag = 2;
                                str = "Invalid POS. Supplier POS and Receiver POS can not be same in case of B2CL Invoice as it must be inter state. ";
                                item.ErrorMessage = item.ErrorMessage + str;
                                AddErrorToValidationErrorList("B2CL", "", item.InvoiceNum, item.POS, str, "", "", 0);
                            }
                        }
                        //Duplicate validation
                        if ((DataSource?.B2CLInvs?.Where(x => x.POS == item.POS && x.InvoiceNum == item.InvoiceNum && x.Rate == item.Rate && x.InvoiceValue == item.InvoiceValue)?.Count() ?? 0) > 1)
                        {
                            // The count includes the row itself, so more than one means another
                            // row shares its POS, InvoiceNum, Rate and InvoiceValue. Every row of
                            // such a set is marked. The count covers all B2CL rows, including
                            // those flagged "U".
                            TabB2CLFlag = false;
                            item.ctlUploadFlag = "V";
                            item.InvoiceNumValidationFlag = 2;
                            str = "Duplicate Invoice No. ";
                            item.ErrorMessage = item.ErrorMessage + str;
                            AddErrorToValidationErrorList("B2CL", "", item.InvoiceNum, item.POS, str, "", "", 0);
                        }
                        // A null date skips both range checks below.
                        if (item.InvoiceDate == null)
                        {
                            TabB2CLFlag = false;
                            item.ctlUploadFlag = "V";
                            item.InvoiceDateValidationFlag = 2;
                            str = "Invoice Date Not Given. ";
                            item.ErrorMessage = item.ErrorMessage + str;
                            AddErrorToValidationErrorList("B2CL", "", item.InvoiceNum, item.POS, str, "", "", 0);
                        }
                        else
                        {
                            // FilingPeriod is read as MMYYYY. For "022024" the limit is
                            // 29/02/2024, because DaysInMonth gives 29, whatever the current
                            // culture.
                            if (item.InvoiceDate > new DateTime(Convert.ToInt16(FilingPeriod.Substring(2, 4)), Convert.ToInt16(FilingPeriod.Substring(0, 2)), DateTime.DaysInMonth(Convert.ToInt16(FilingPeriod.Substring(2, 4)), Convert.ToInt16(FilingPeriod.Substring(0, 2)))))
                            {
                                // The limit is midnight at the start of the period's last day, so
                                // an InvoiceDate on that day carrying a time of day counts as
                                // later. A FilingPeriod that is short or non-numeric throws here,
                                // which ends the whole run in the catch block and leaves later
                                // rows unchecked.
                                TabB2CLFlag = false;
                                item.ctlUploadFlag = "V";
                                item.InvoiceDateValidationFlag = 2;
                                str = "Invoice Date should not greater than return period. ";
                                item.ErrorMessage = item.ErrorMessage + str;
                                AddErrorToValidationErrorList("B2CL", "", item.InvoiceNum, item.POS, str, "", "", 0);
                            }
                            // The lower bound is the first day of the period month minus 18
                            // months. For "022024" that is 01/08/2022.
                            if (item.InvoiceDate < new DateTime(Convert.ToInt16(FilingPeriod.Substring(2, 4)), Convert.ToInt16(FilingPeriod.Substring(0, 2)), 1).AddMonths(-18))
                            {
                                TabB2CLFlag = false;
                                item.ctlUploadFlag = "V";
                                item.InvoiceDateValidationFlag = 2;
                                str = "Invoice Date should not be 18 months older. ";
                                item.ErrorMessage = item.ErrorMessage + str;
                                AddErrorToValidationErrorList("B2CL", "", item.InvoiceNum, item.POS, str, "", "", 0);
                            }
                        }

                        if (string.IsNullOrEmpty(item.InvoiceNum))
                        {
                            TabB2CLFlag = false;
                            item.ctlUploadFlag = "V";
                            item.InvoiceNumValidationFlag = 2;
                            str = "Invoice No. Not Given. ";
                            item.ErrorMessage = item.ErrorMessage + str;
                            AddErrorToValidationErrorList("B2CL", "", item.InvoiceNum, item.POS, str, "", "", 0);
                        }
                        else
                        {
                            // The anchored pattern allows only letters, digits, '-' and '/', with
                            // at least one character. "AB/12-3" passes, while "AB 12" fails on the
                            // space, and anything over 16 characters fails.
                            if (!Shared.checkPattern(item.InvoiceNum, @"^[a-zA-Z0-9-/]+$") || item?.InvoiceNum?.Length > 16)
                            {
                                TabB2CLFlag = false;
                                item.ctlUploadFlag = "V";
                                item.InvoiceNumValidationFlag = 2;
                                str = "Invalid Invoice No. No Special character allowed except - and /. Don't give space. Max length 16. ";
                                item.ErrorMessage = item.ErrorMessage + str;
                                AddErrorToValidationErrorList("B2CL", "", item.InvoiceNum, item.POS, str, "", "", 0);
                            }
                        }

                        // Rows with the same POS and InvoiceNum must all carry one InvoiceValue.
                        // For example, two such rows with 1000 and 1200 give two distinct values,
                        // so both are marked.
                        if ((DataSource?.B2CLInvs?.Where(x => x.POS == item.POS && x.InvoiceNum == item.InvoiceNum)?.Select(x => x.InvoiceValue)?.Distinct()?.Count() ?? 0) > 1)
                        {
                            TabB2CLFlag = false;
                            item.ctlUploadFlag = "V";
                            item.InvoiceValueValidationFlag = 2;
                            str = "Invoice Value should not be different for same Invoice No. ";
                            item.ErrorMessage = item.ErrorMessage + str;
                            AddErrorToValidationErrorList("B2CL", "", item.InvoiceNum, item.POS, str, "", "", 0);
                        }

                        // Only negative values fail; zero passes, and a null TaxableValue makes
                        // the comparison false.
                        if (item?.TaxableValue < 0)
                        {
                            TabB2CLFlag = false;
                            item.ctlUploadFlag = "V";
                            item.TaxableValueValidationFlag = 2;
                            str = "Invalid Taxable Value. It must be greater than 0. ";
                            item.ErrorMessage = item.ErrorMessage + str;
                            AddErrorToValidationErrorList("B2CL", "", item.InvoiceNum, item.POS, str, "", "", 0);
                        }

                        // This differs from the duplicate check above by ignoring InvoiceValue.
                        // Two rows with the same InvoiceNum and POS, both at Rate 18, are marked
                        // even if their values differ, because each rate must appear once per
                        // invoice.
                        if ((DataSource?.B2CLInvs?.Where(x => x.POS == item.POS && x.InvoiceNum == item.InvoiceNum && x.Rate == item.Rate)?.Count() ?? 0) > 1)
                        {
                            TabB2CLFlag = false;
                            item.ctlUploadFlag = "V";
                            item.RateValidationFlag = 2;
                            str = "Do the Rate wise consolidate entry for same Invoice No. ";
                            item.ErrorMessage = item.ErrorMessage + str;
                            AddErrorToValidationErrorList("B2CL", "", item.InvoiceNum, item.POS, str, "", "", 0);
                        }

                        //IGST amount should not be blank or 0 if the invoice is interstate and rate is gt 0
                        if ((item.IGSTAmt == null || item.IGSTAmt == 0) && (item?.Rate ?? 0) > 0)
                        {
                            // A null Rate counts as 0 and needs no IGST. Rate 18 with IGSTAmt null
                            // or 0 fails.
                            TabB2CLFlag = false;
                            item.ctlUploadFlag = "V";
                            item.IGSTAmtValidationFlag = 2;
                            str = "IGST Amount can't be 0 as Rate > 0. ";
                            item.ErrorMessage = item.ErrorMessage + str;
                            AddErrorToValidationErrorList("B2CL", "", item.InvoiceNum, item.POS, str, "", "", 0);
                        }
                        #endregion
                    }

                    // Evaluated once, after every row has been checked.
                    if (!TabB2CLFlag)
                    {
                        TabB2CL.Foreground = Brushes.Red;
                        TabB2CLOrB2CLA.Foreground = Brushes.Red;

                        #region "To show error record only"
                        // Groups start collapsed, so only the group expanded below shows its rows.
                        // Any earlier grouping is replaced by ctlUploadFlag alone.
                        sfb2clinv.ShowGroupDropArea = true;
                        sfb2clinv.AutoExpandGroups = false;
                        sfb2clinv.GroupColumnDescriptions.Clear();
                        sfb2clinv.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                        Syncfusion.Data.Group gr = null;
                        // The last group in the view is taken. When groups are sorted ascending by
                        // ctlUploadFlag, that group holds the "V" rows, because "V" sorts after ""
                        // and "U".
                        gr = sfb2clinv.View.Groups[sfb2clinv.View.Groups.Count - 1] as Syncfusion.Data.Group;
                        sfb2clinv.ExpandGroup(gr);
                        #endregion
                    }
                    else
                    {
                        // Grouping is removed so all rows show again. TabB2CLOrB2CLA keeps
                        // whatever colour it already had.
                        TabB2CL.Foreground = Brushes.Black;
                        sfb2clinv.GroupColumnDescriptions.Clear();
                    }
                }
            }
            catch (Exception ex)
            {
                // Flags, messages and error-list entries already set for earlier rows remain after
                // a failure part-way through.
                Logger.DBError(ex, ProgressPanel);
            }
        }
    }
}
