/*
 * Validates the B2CL invoice rows of the GSTR1A upload screen and marks the failures on the rows
 * and in the grid. Each row not flagged "U" gets its validation flags and error text reset, then
 * passes through checks on the e-commerce GSTIN, place of supply, duplicates, invoice date against
 * FilingPeriod, invoice number, invoice value, taxable value, rate and IGST amount. Each failure
 * sets that field's flag to 2, marks the row "V", appends to its ErrorMessage and reports the
 * message through AddErrorToValidationErrorList. After the loop, any failure turns the tabs red
 * and groups the grid by ctlUploadFlag.
 */
using System;
using System.Windows;
using System.Windows.Media;
using EvviTo.Core;
using System.Data.Entity.Core.Objects;
using System.Data;
using System.Windows.Controls;

using Microsoft.Win32;

using System.Windows.Documents;

using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Syncfusion.UI.Xaml.Grid;

using Newtonsoft.Json;

using Syncfusion.Data;
using Syncfusion.Windows.Tools.Controls;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR1AUpload.xaml
    /// </summary>
    /// 
    public partial class GSTR1AUpload : ApiUCBase
    {
        /// <summary>
        /// Returns no result to the caller; the outcome is held only in the row flags and messages,
        /// the error list and the tab colours. Any exception is logged and swallowed, so an
        /// awaiting caller always sees the task finish normally.
        /// </summary>
        public async Task ValidateB2CL()
        {
            try
            {
                // Awaiting this delay hands control back to the caller for about 100 ms before any
                // row or control is touched.
                await Task.Delay(100);

                // Starts true and is only ever set to false, so a single failing check on any row
                // makes the final block show the error state.
                bool IsValid;
                IsValid = true;

                TabB2CL.Foreground = Brushes.Black;

                // If DataSource or B2CLInvs is null, the lifted comparison is false and the whole
                // block is skipped, which also leaves any existing grid grouping as it was.
                if (DataSource?.B2CLInvs?.Count > 0)
                {
                    // The duplicate and group checks below query the full B2CLInvs list, so rows
                    // flagged "U" are skipped here but still count as matches for other rows.
                    foreach (var item in DataSource?.B2CLInvs.Where(x => x.ctlUploadFlag != "U"))
                    {
                        string strValidationMessage = "";

                        // Clearing the message and flags first keeps results from an earlier run
                        // from piling up on the same row.
                        item.ErrorMessage = "";
                        item.ActionFlagValidationFlag = 0;
                        // A value of 1 is kept as it is, and the ETIN check below is then skipped
                        // for that row; any other value starts again at 0.
                        if (item.EcomCTINValidationFlag != 1)
                        { item.EcomCTINValidationFlag = 0; }
                        item.IGSTAmtValidationFlag = 0;
                        item.InvCessAmtValidationFlag = 0;
                        item.InvoiceDateValidationFlag = 0;
                        item.InvoiceNumValidationFlag = 0;
                        item.InvoiceValueValidationFlag = 0;

                        item.POSValidationFlag = 0;
                        item.RateValidationFlag = 0;
                        item.TaxableValueValidationFlag = 0;

                        // Stays "" if every check passes and becomes "V" on the first failure; the
                        // grid is grouped on this column when errors are found.
                        item.ctlUploadFlag = "";
                        if (DataSource.ViewMode.Contains("Save"))
                        {
                            item.ActionFlag = "";
                        }

                        //Validation for E-commerce GSTIN
                        if (!string.IsNullOrEmpty(item.EcomCTIN) && item.EcomCTINValidationFlag != 1)
                        {
                            // The ETIN must match the pattern through Shared.checkPattern and must
                            // also be no longer than 15 characters; if either condition fails, the
                            // row is flagged.
                            if (!(Shared.checkPattern(item.EcomCTIN, "[0-9]{2}[a-zA-Z]{5}[0-9]{4}[a-zA-Z]{1}[1-9A-Za-z]{1}[C]{1}[0-9a-zA-Z]{1}") && item.EcomCTIN.Length <= 15))
                            {
                                IsValid = false;
                                item.ctlUploadFlag = "V";
                                item.EcomCTINValidationFlag = 2;
                                strValidationMessage = "Invalid ETIN. ";
                                item.ErrorMessage = item.ErrorMessage + strValidationMessage;

                                // Every failure is reported the same way, under section "B2CL"
                                // with the row's invoice number and POS, so one row can add
                                // several entries.
                                AddErrorToValidationErrorList("B2CL", "", item.InvoiceNum, item.POS, strValidationMessage, "", "", 0);
                            }
                        }


                        if (string.IsNullOrEmpty(item.POS))
                        {
                            IsValid = false;
                            item.ctlUploadFlag = "V";
                            item.POSValidationFlag = 2;
                            strValidationMessage = "POS Not Given. ";
                            item.ErrorMessage = item.ErrorMessage + strValidationMessage;

                            AddErrorToValidationErrorList("B2CL", "", item.InvoiceNum, item.POS, strValidationMessage, "", "", 0);
                        }
                        else
                        {
                            //Validation for POS is Empty or not from State Code List

                            var otStateCode = SharedLists.StateCodeList.Where(x => x.Code == item.POS);
                            // An empty match means the POS code is not in
                            // SharedLists.StateCodeList.
                            if (otStateCode?.Count() == 0)
                            {
                                IsValid = false;
                                item.ctlUploadFlag = "V";
                                item.POSValidationFlag = 2;
                                strValidationMessage = "Invalid POS or Not Given. ";
                                item.ErrorMessage = item.ErrorMessage + strValidationMessage;

                                AddErrorToValidationErrorList("B2CL", "", item.InvoiceNum, item.POS, strValidationMessage, "", "", 0);
                            }
                            else
                            {
                                //Validation for POS same as State Code

                                if (GSTIN.Substring(0, 2) == item.POS)
                                {
                                    IsValid = false;
                                    item.ctlUploadFlag = "V";
                                    item.POSValidationFlag = 2;
                                    strValidationMessage = "Invalid POS. Supplier POS and Receiver POS can not be same in case of B2CL Invoice as it must be inter state. ";
                                    item.ErrorMessage = item.ErrorMessage + strValidationMessage;

                                    AddErrorToValidationErrorList("B2CL", "", item.InvoiceNum, item.POS, strValidationMessage, "", "", 0);
                                }
                            }
                        }


                        //Duplication of rows as per same invoice same Pos

                        if ((DataSource?.B2CLInvs?.Where(x => x.POS == item.POS && x.InvoiceNum == item.InvoiceNum && x.Rate == item.Rate && x.InvoiceValue == item.InvoiceValue)?.Count() ?? 0) > 1)
                        {
                            // The count includes the current row itself, so more than 1 means
                            // another row has the same POS, invoice number, rate and invoice
                            // value; every such row is flagged in turn.
                            IsValid = false;
                            item.ctlUploadFlag = "V";
                            item.InvoiceNumValidationFlag = 2;
                            strValidationMessage = "Duplicate Invoice No. ";
                            item.ErrorMessage = item.ErrorMessage + strValidationMessage;

                            AddErrorToValidationErrorList("B2CL", "", item.InvoiceNum, item.POS, strValidationMessage, "", "", 0);
                        }


                        //Validation for Invoice Date
                        if (item.InvoiceDate == null)
                        {
                            // A row with no date skips both range checks below.
                            IsValid = false;
                            item.ctlUploadFlag = "V";
                            item.InvoiceDateValidationFlag = 2;
                            strValidationMessage = "Invoice Date Not Given. ";
                            item.ErrorMessage = item.ErrorMessage + strValidationMessage;

                            AddErrorToValidationErrorList("B2CL", "", item.InvoiceNum, item.POS, strValidationMessage, "", "", 0);
                        }
                        else
                        {
                            // FilingPeriod is read as MMYYYY, so characters 0-1 give the month and
                            // 2-5 the year. For "032024" the upper bound is 31/03/2024. The date
                            // is built from year, month and day values, so the current culture
                            // does not affect it.
                            if (item.InvoiceDate > new DateTime(Convert.ToInt16(FilingPeriod.Substring(2, 4)), Convert.ToInt16(FilingPeriod.Substring(0, 2)), DateTime.DaysInMonth(Convert.ToInt16(FilingPeriod.Substring(2, 4)), Convert.ToInt16(FilingPeriod.Substring(0, 2)))))
                            {
                                // A malformed FilingPeriod makes Convert.ToInt16 throw; the catch
                                // block then logs the error, and validation of the remaining rows
                                // stops.
                                IsValid = false;
                                item.ctlUploadFlag = "V";
                                item.InvoiceDateValidationFlag = 2;
                                strValidationMessage = "Invoice Date should not greater than return period. ";
                                item.ErrorMessage = item.ErrorMessage + strValidationMessage;

                                AddErrorToValidationErrorList("B2CL", "", item.InvoiceNum, item.POS, strValidationMessage, "", "", 0);
                            }

                            DateTime dtReturnFilingStartDate = new DateTime(Convert.ToInt16(FilingPeriod.Substring(2, 4)), Convert.ToInt16(FilingPeriod.Substring(0, 2)), 1);
                            // The lower bound is the first day of the filing month minus 18
                            // months; for "032024" that is 01/09/2022, so an invoice dated
                            // 31/08/2022 fails.
                            if (item.InvoiceDate < dtReturnFilingStartDate.AddMonths(-18))
                            {
                                IsValid = false;
                                item.ctlUploadFlag = "V";
                                item.InvoiceDateValidationFlag = 2;
                                strValidationMessage = "Invoice Date should not be 18 months older. ";
                                item.ErrorMessage = item.ErrorMessage + strValidationMessage;

                                AddErrorToValidationErrorList("B2CL", "", item.InvoiceNum, item.POS, strValidationMessage, "", "", 0);
                            }
                        }

                        //Validation for Invoice No

                        
                        if (string.IsNullOrEmpty(item.InvoiceNum))
                        {
                            // An empty invoice number skips the format check.
                            IsValid = false;
                            item.ctlUploadFlag = "V";
                            item.InvoiceNumValidationFlag = 2;
                            strValidationMessage = "Invoice No. Not Given. ";
                            item.ErrorMessage = item.ErrorMessage + strValidationMessage;
                            AddErrorToValidationErrorList("B2CL", "", item.InvoiceNum, item.POS, strValidationMessage, "", "", 0);
                        }
                        else
                        {
                            // The length limit is checked separately from the pattern, so a
                            // well-formed 17-character number still fails.
                            if (!(Shared.checkPattern(item.InvoiceNum, @"^[a-zA-Z0-9-/]+$")) || item?.InvoiceNum?.Length > 16)
                            {
                                IsValid = false;
                                item.ctlUploadFlag = "V";
                                item.InvoiceNumValidationFlag = 2;
                                strValidationMessage = @"Invalid Invoice No. No Special character allowed except - and /. Don't give space. Max length 16. ";
                                item.ErrorMessage = item.ErrorMessage + strValidationMessage;

                                AddErrorToValidationErrorList("B2CL", "", item.InvoiceNum, item.POS, strValidationMessage, "", "", 0);
                            }
                        }

                        //Validation for Invoice Value

                        if ((DataSource?.B2CLInvs?.Where(x => x.POS == item.POS && x.InvoiceNum == item.InvoiceNum)?.Select(x => x.InvoiceValue)?.Distinct()?.Count() ?? 0) > 1)
                        {
                            // This check looks at how many different invoice values occur under
                            // the same POS and invoice number; for example, rows with 100000 and
                            // 120000 give 2 and both rows fail, while two rows with 100000 give 1
                            // and pass.
                            IsValid = false;
                            item.ctlUploadFlag = "V";
                            item.InvoiceValueValidationFlag = 2;
                            strValidationMessage = "Invoice Value should not be different for same Invoice No. ";
                            item.ErrorMessage = item.ErrorMessage + strValidationMessage;

                            AddErrorToValidationErrorList("B2CL", "", item.InvoiceNum, item.POS, strValidationMessage, "", "", 0);
                        }

                        //Validation for Taxable Value

                        if ((item?.TaxableValue ?? 0) < 0)
                        {
                            // A null taxable value is treated as 0 and passes; only negative
                            // amounts are flagged.
                            IsValid = false;
                            item.ctlUploadFlag = "V";
                            item.TaxableValueValidationFlag = 2;
                            strValidationMessage = "Invalid Taxable Value. It must be greater than 0. ";
                            item.ErrorMessage = item.ErrorMessage + strValidationMessage;

                            AddErrorToValidationErrorList("B2CL", "", item.InvoiceNum, item.POS, strValidationMessage, "", "", 0);
                        }

                        //Validation for Rate, Rate should not be duplicate in same invoice no, Invoice must be as much as in rows

                        if ((DataSource?.B2CLInvs?.Where(x => x.POS == item.POS && x.InvoiceNum == item.InvoiceNum && x.Rate == item.Rate)?.Count() ?? 0) > 1)
                        {
                            // This check is looser than the duplicate check above because
                            // InvoiceValue is ignored, so a row that matched there also collects
                            // this message.
                            IsValid = false;
                            item.ctlUploadFlag = "V";
                            item.RateValidationFlag = 2;
                            strValidationMessage = "Do the Rate wise consolidate entry for same Invoice No. ";
                            item.ErrorMessage = item.ErrorMessage + strValidationMessage;

                            AddErrorToValidationErrorList("B2CL", "", item.InvoiceNum, item.POS, strValidationMessage, "", "", 0);
                        }


                        //Validation for IGST
                        if (item.IGSTAmt != null)
                        {
                            // A non-null, non-zero IGST amount skips the rate check with continue;
                            // since this is the last check, no other validation is lost.
                            if (item.IGSTAmt != 0)
                                continue;
                        }

                        // Reached when IGSTAmt is null or 0. For example, Rate 18 fails here,
                        // while a null Rate makes the lifted comparison false and passes.
                        if (item?.Rate > 0)
                        {
                            IsValid = false;
                            item.ctlUploadFlag = "V";
                            item.IGSTAmtValidationFlag = 2;
                            strValidationMessage = "IGST Amount can't be 0 as Rate > 0. ";
                            item.ErrorMessage = item.ErrorMessage + strValidationMessage;

                            AddErrorToValidationErrorList("B2CL", "", item.InvoiceNum, item.POS, strValidationMessage, "", "", 0);
                        }
                    }

                    // Decided once, after every row has been checked, from the shared IsValid
                    // flag.
                    if (!IsValid)
                    {
                        TabB2CL.Foreground = Brushes.Red;
                        TabB2CLOrB2CLA.Foreground = Brushes.Red;

                        // Rebuilding the grouping on ctlUploadFlag separates the failed "V" rows
                        // from the others; with AutoExpandGroups false, every group starts
                        // collapsed.
                        sfb2clinv.ShowGroupDropArea = true;
                        sfb2clinv.AutoExpandGroups = false;
                        sfb2clinv?.GroupColumnDescriptions?.Clear();
                        sfb2clinv.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                        Group activeGroup = null;
                        // Only the last group in the view's group list is expanded; its key
                        // depends on the group order the grid produces.
                        activeGroup = sfb2clinv?.View?.Groups[sfb2clinv.View.Groups.Count - 1] as Group;
                        sfb2clinv.ExpandGroup(activeGroup);
                    }
                    else
                    {
                        // Removing the grouping returns the grid to a flat list after a run where
                        // every row passes.
                        TabB2CL.Foreground = Brushes.Black;
                        sfb2clinv?.GroupColumnDescriptions?.Clear();
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception goes to Logger.DBError together with ProgressPanel, and it is not
                // rethrown.
                Logger.DBError(ex, ProgressPanel);
            }
        }

    }
}
