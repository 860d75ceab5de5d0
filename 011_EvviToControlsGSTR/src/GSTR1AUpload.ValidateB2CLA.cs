/*
 * Checks each amended B2CLA invoice row in DataSource that is not marked "U" and records every
 * rule it breaks. For each row, the code resets the per-field validation flags, then runs field
 * checks and checks across rows. Each failure marks the row "V", sets that field's flag to 2,
 * appends text to ErrorMessage and adds an entry through AddErrorToValidationErrorList. After the
 * loop, any failure turns the tabs red and groups the sfb2clainv grid by ctlUploadFlag. The date
 * rules read FilingPeriod as a two-digit month followed by a four-digit year.
 */
using Syncfusion.UI.Xaml.Grid;
using System;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using EvviTo.Controls.Common;
using EvviTo.Core;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR1AUpload : ApiUCBase
    {
        public async System.Threading.Tasks.Task ValidateB2CLA()
        {
            try
            {
                // Awaiting the delay returns control to the caller before any row is touched; the
                // rest of the method resumes roughly 100 ms later.
                await System.Threading.Tasks.Task.Delay(100);
                // Shared by all rows: one failing row anywhere sets it false, and nothing in the
                // loop sets it back to true.
                bool valid = true;

                // Reset first so the tab loses a red colour left by an earlier run; it stays black
                // when the list is empty.
                TabB2CLA.Foreground = System.Windows.Media.Brushes.Black;

                // A null list makes the lifted comparison false, so the whole block, including the
                // grid and tab styling, is skipped.
                if (DataSource?.B2CLAInvs?.Count > 0)
                {
                    // Rows flagged "U" are skipped and keep their old flags and messages, but the
                    // checks across rows further down still count them.
                    foreach (Gstr1.B2CLAInv item in DataSource?.B2CLAInvs?.Where(x => x.ctlUploadFlag != "U"))
                    {
                        string msg = "";
                        // Cleared so that messages from an earlier run do not pile up when the
                        // same row is validated again.
                        item.ErrorMessage = "";

                        // A value of 1 survives the reset, and the ETIN pattern check below is
                        // skipped for such rows; any other value starts again at 0.
                        if (item.EcomCTINValidationFlag != 1)
                        {
                            item.EcomCTINValidationFlag = 0;
                        }
                        item.IGSTAmtValidationFlag = 0;
                        item.InvCessAmtValidationFlag = 0;
                        item.OriginalInvoiceNumValidationFlag = 0;
                        item.OriginalInvoiceDateValidationFlag = 0;
                        item.InvoiceDateValidationFlag = 0;
                        item.InvoiceNumValidationFlag = 0;
                        item.InvoiceValueValidationFlag = 0;
                        item.POSValidationFlag = 0;
                        item.RateValidationFlag = 0;
                        item.TaxableValueValidationFlag = 0;

                        if (DataSource.ViewMode.Contains("Save"))
                        {
                            item.ActionFlag = "";
                        }

                        if (!string.IsNullOrEmpty(item.EcomCTIN))
                        {
                            if (item.EcomCTINValidationFlag != 1)
                            {
                                // The pattern spells out 15 characters: 2 digits, 5 letters, 4
                                // digits, a letter, a non-zero alphanumeric, a literal C and one
                                // alphanumeric. The separate length test rejects anything longer
                                // than 15.
                                if (!Shared.checkPattern(item.EcomCTIN, "[0-9]{2}[a-zA-Z]{5}[0-9]{4}[a-zA-Z]{1}[1-9A-Za-z]{1}[C]{1}[0-9a-zA-Z]{1}") || item.EcomCTIN.Length > 15)
                                {
                                    valid = false;
                                    item.ctlUploadFlag = "V";
                                    item.EcomCTINValidationFlag = 2;
                                    // msg is overwritten by each check while ErrorMessage collects
                                    // them all, so a row with three faults shows three messages
                                    // joined together.
                                    msg = "Invalid ETIN. ";
                                    item.ErrorMessage += msg;
                                    // The section name, invoice number and POS are what identify
                                    // the row in the validation error list.
                                    AddErrorToValidationErrorList("B2CLA", "", item.InvoiceNum, item.POS, msg, "", "", 0);
                                }
                            }
                        }

                        if (string.IsNullOrEmpty(item.POS))
                        {
                            valid = false;
                            item.ctlUploadFlag = "V";
                            item.POSValidationFlag = 2;
                            msg = "POS Not Given. ";
                            item.ErrorMessage += msg;
                            AddErrorToValidationErrorList("B2CLA", "", item.InvoiceNum, item.POS, msg, "", "", 0);
                        }

                        // The format check in the else branch runs only when a number is present.
                        // Letters, digits, hyphen and slash are allowed, up to 16 characters.
                        if (string.IsNullOrEmpty(item.OriginalInvoiceNum))
                        {
                            valid = false;
                            item.ctlUploadFlag = "V";
                            item.OriginalInvoiceNumValidationFlag = 2;
                            msg = "Original Invoice Number Not Given";
                            item.ErrorMessage += msg;
                            AddErrorToValidationErrorList("B2CLA", "", item.InvoiceNum, item.POS, msg, "", "", 0);
                        }
                        else if (!Shared.checkPattern(item.OriginalInvoiceNum, "^[a-zA-Z0-9-/]+$") || item?.OriginalInvoiceNum?.Length > 16)
                        {
                            valid = false;
                            item.ctlUploadFlag = "V";
                            item.OriginalInvoiceNumValidationFlag = 2;
                            msg = "Invalid Original Invoice No. No Special character allowed except - and /. Don't give space. Max length 16. ";
                            item.ErrorMessage += msg;
                            AddErrorToValidationErrorList("B2CLA", "", item.InvoiceNum, item.POS, msg, "", "", 0);
                        }

                        // In the else branch, the upper bound is midnight at the start of the last
                        // day of the filing month. For FilingPeriod "032024" that is 2024-03-31.
                        if (!item.OriginalInvoiceDate.HasValue)
                        {
                            valid = false;
                            item.ctlUploadFlag = "V";
                            item.OriginalInvoiceDateValidationFlag = 2;
                            msg = "Original Invoice Date Not Given. ";
                            item.ErrorMessage += msg;
                            AddErrorToValidationErrorList("B2CLA", "", item.InvoiceNum, item.POS, msg, "", "", 0);
                        }
                        else if (item.OriginalInvoiceDate > new DateTime(Convert.ToInt16(FilingPeriod.Substring(2, 4)), Convert.ToInt16(FilingPeriod.Substring(0, 2)), DateTime.DaysInMonth(Convert.ToInt16(FilingPeriod.Substring(2, 4)), Convert.ToInt16(FilingPeriod.Substring(0, 2)))))
                        {
                            valid = false;
                            item.ctlUploadFlag = "V";
                            item.OriginalInvoiceDateValidationFlag = 2;
                            msg = "Original Invoice Date should not greater than return period. ";
                            item.ErrorMessage += msg;
                            AddErrorToValidationErrorList("B2CLA", "", item.InvoiceNum, item.POS, msg, "", "", 0);
                        }

                        // The lower bound is the first day of the filing month moved back 18
                        // months: "032024" gives 2022-09-01. With no date, the lifted comparison
                        // is false, so only the "Not Given" message appears.
                        if (item.OriginalInvoiceDate < new DateTime(Convert.ToInt16(FilingPeriod.Substring(2, 4)), Convert.ToInt16(FilingPeriod.Substring(0, 2)), 1).AddMonths(-18))
                        {
                            valid = false;
                            item.ctlUploadFlag = "V";
                            item.OriginalInvoiceDateValidationFlag = 2;
                            msg = "Original Invoice Date should not be 18 months older. ";
                            item.ErrorMessage += msg;
                            AddErrorToValidationErrorList("B2CLA", "", item.InvoiceNum, item.POS, msg, "", "", 0);
                        }

                        // The row always matches itself, so a count above 1 means another row
                        // shares its POS, invoice number, rate and invoice value. Any row caught
                        // here is also caught by the rate check below, because that check uses a
                        // subset of these fields.
                        if (DataSource?.B2CLAInvs?.Where(x => x.POS == item.POS && x.InvoiceNum == item.InvoiceNum && x.Rate == item.Rate && x.InvoiceValue == item.InvoiceValue)?.Count() > 1)
                        {
                            valid = false;
                            item.ctlUploadFlag = "V";
                            item.InvoiceNumValidationFlag = 2;
                            msg = "Duplicate Invoice No. ";
                            item.ErrorMessage += msg;
                            AddErrorToValidationErrorList("B2CLA", "", item.InvoiceNum, item.POS, msg, "", "", 0);
                        }

                        // Unlike the original date, the 18-month lower bound for the invoice date
                        // is tested only when the date does not pass the end of the period.
                        if (!item.InvoiceDate.HasValue)
                        {
                            valid = false;
                            item.ctlUploadFlag = "V";
                            item.InvoiceDateValidationFlag = 2;
                            msg = "Invoice Date Not Given. ";
                            item.ErrorMessage += msg;
                            AddErrorToValidationErrorList("B2CLA", "", item.InvoiceNum, item.POS, msg, "", "", 0);
                        }
                        else if (item.InvoiceDate > new DateTime(Convert.ToInt16(FilingPeriod.Substring(2, 4)), Convert.ToInt16(FilingPeriod.Substring(0, 2)), DateTime.DaysInMonth(Convert.ToInt16(FilingPeriod.Substring(2, 4)), Convert.ToInt16(FilingPeriod.Substring(0, 2)))))
                        {
                            valid = false;
                            item.ctlUploadFlag = "V";
                            item.InvoiceDateValidationFlag = 2;
                            msg = "Invoice Date should not greater than return period. ";
                            item.ErrorMessage += msg;
                            AddErrorToValidationErrorList("B2CLA", "", item.InvoiceNum, item.POS, msg, "", "", 0);
                        }
                        else
                        {
                            if (item.InvoiceDate < new DateTime(Convert.ToInt16(FilingPeriod.Substring(2, 4)), Convert.ToInt16(FilingPeriod.Substring(0, 2)), 1).AddMonths(-18))
                            {
                                valid = false;
                                item.ctlUploadFlag = "V";
                                item.InvoiceDateValidationFlag = 2;
                                msg = "Invoice Date should not be 18 months older. ";
                                item.ErrorMessage += msg;
                                AddErrorToValidationErrorList("B2CLA", "", item.InvoiceNum, item.POS, msg, "", "", 0);
                            }
                        }

                        // The duplicate and consistency checks around this one compare InvoiceNum
                        // as it stands. Rows with an empty number and the same POS are therefore
                        // grouped together there as well.
                        if (string.IsNullOrEmpty(item.InvoiceNum))
                        {
                            valid = false;
                            item.ctlUploadFlag = "V";
                            item.InvoiceNumValidationFlag = 2;
                            msg = "Invoice No. Not Given. ";
                            item.ErrorMessage += msg;
                            AddErrorToValidationErrorList("B2CLA", "", item.InvoiceNum, item.POS, msg, "", "", 0);
                        }
                        else if (!Shared.checkPattern(item.InvoiceNum, "^[a-zA-Z0-9-/]+$") || item?.InvoiceNum?.Length > 16)
                        {
                            valid = false;
                            item.ctlUploadFlag = "V";
                            item.InvoiceNumValidationFlag = 2;
                            msg = "Invalid Invoice No. No Special character allowed except - and /. Don't give space. Max length 16. ";
                            item.ErrorMessage += msg;
                            AddErrorToValidationErrorList("B2CLA", "", item.InvoiceNum, item.POS, msg, "", "", 0);
                        }

                        // This check looks for rows with the same POS and invoice number that
                        // carry different invoice values. For example, values 1000 and 1200 under
                        // invoice "A1" for the same POS give two distinct values, so each of those
                        // rows is flagged when it is validated.
                        if (DataSource?.B2CLAInvs?.Where(x => x.POS == item.POS && x.InvoiceNum == item.InvoiceNum)?.Select(x => x.InvoiceValue)?.Distinct()?.Count() > 1)
                        {
                            valid = false;
                            item.ctlUploadFlag = "V";
                            item.InvoiceValueValidationFlag = 2;
                            msg = "Invoice Value should not be different for same Invoice No. ";
                            item.ErrorMessage += msg;
                            AddErrorToValidationErrorList("B2CLA", "", item.InvoiceNum, item.POS, msg, "", "", 0);
                        }

                        // Two rows with the same POS, invoice number and rate fail here whatever
                        // their amounts, so each rate may appear once per invoice.
                        if (DataSource?.B2CLAInvs?.Where(x => x.POS == item.POS && x.InvoiceNum == item.InvoiceNum && x.Rate == item.Rate)?.Count() > 1)
                        {
                            valid = false;
                            item.ctlUploadFlag = "V";
                            item.RateValidationFlag = 2;
                            msg = "Do the Rate wise consolidate entry for same Invoice No. ";
                            item.ErrorMessage += msg;
                            AddErrorToValidationErrorList("B2CLA", "", item.InvoiceNum, item.POS, msg, "", "", 0);
                        }

                        // When Rate is null, the lifted comparison is false, so a missing IGST
                        // amount is flagged only when a positive rate is given.
                        if ((item.IGSTAmt == null || item.IGSTAmt == 0) && item?.Rate > 0)
                        {
                            valid = false;
                            item.ctlUploadFlag = "V";
                            item.IGSTAmtValidationFlag = 2;
                            msg = "IGST Amount can't be 0 as Rate > 0. ";
                            item.ErrorMessage += msg;
                            AddErrorToValidationErrorList("B2CLA", "", item.InvoiceNum, item.POS, msg, "", "", 0);
                        }

                        // Only a negative value fails this comparison, and a null value never
                        // fails it.
                        if (item?.TaxableValue < 0)
                        {
                            valid = false;
                            item.ctlUploadFlag = "V";
                            item.TaxableValueValidationFlag = 2;
                            msg = "Invalid Taxable Value. It must be greater than 0. ";
                            item.ErrorMessage += msg;
                            AddErrorToValidationErrorList("B2CLA", "", item.InvoiceNum, item.POS, msg, "", "", 0);
                        }
                    }

                    // Runs once after every row has been checked, so the grid is regrouped a
                    // single time.
                    if (!valid)
                    {
                        TabB2CLA.Foreground = System.Windows.Media.Brushes.Red;
                        // Only this branch sets the parent tab's colour; the else branch resets
                        // TabB2CLA alone.
                        TabB2CLOrB2CLA.Foreground = System.Windows.Media.Brushes.Red;
                        sfb2clainv.ShowGroupDropArea = true;
                        sfb2clainv.AutoExpandGroups = false;
                        sfb2clainv.GroupColumnDescriptions.Clear();
                        // Grouping by ctlUploadFlag sorts rows into groups by flag value, and
                        // AutoExpandGroups is off, so every group starts collapsed.
                        sfb2clainv.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                        Syncfusion.Data.Group group
                            = null;
                        // Groups is not empty here because at least one row failed, and the last
                        // entry in the view's group list is the one expanded.
                        group
                            = ((System.ComponentModel.ICollectionView)sfb2clainv.View).Groups[((System.ComponentModel.ICollectionView)sfb2clainv.View).Groups.Count - 1] as Syncfusion.Data.Group;
                        sfb2clainv.ExpandGroup(group);
                    }
                    else
                    {
                        TabB2CLA.Foreground = System.Windows.Media.Brushes.Black;
                        sfb2clainv.GroupColumnDescriptions.Clear();
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors such as a FilingPeriod shorter than six characters or non-numeric, or a
                // null ViewMode, end validation at that point. They are logged to the progress
                // panel, and rows already processed keep their new flags.
                Logger.DBError(ex, ProgressPanel);
            }
        }
    }
}
