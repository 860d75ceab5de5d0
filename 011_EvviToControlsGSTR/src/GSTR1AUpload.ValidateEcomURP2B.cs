/*
 * Checks each row of the e-commerce unregistered-person-to-business detail list whose
 * ctlUploadFlag is not "U", and writes the outcome back onto the row. It resets each row's
 * per-field flags, then runs field checks and cross-row duplicate checks over the whole
 * collection. Every failure sets ctlUploadFlag to "V", sets the matching field flag to 2, appends
 * text to ErrorMessage and calls AddErrorToValidationErrorList. When any row fails, the tabs turn
 * red and the grid is grouped by ctlUploadFlag. Any exception stops the pass and is logged, and
 * rows already visited keep the flags they were given.
 */
using GenerateUDIN;
using Syncfusion.Data;
using Syncfusion.UI.Xaml.Grid;
using System;
using System.Data;
using System.IO.Compression;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using EvviTo.API;
using EvviTo.Controls.Common;
using EvviTo.Core;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR1AUpload : ApiUCBase
    {
        #region Tab wise Validation
        public async Task ValidateEcomURP2B()
        {
            try
            {
                // Yields once before the loop starts, so the awaiting caller gets control back
                // before the synchronous checks run.
                await Task.Delay(100);
                bool blnValid = true;
                // This count includes rows flagged "U" too, so it only serves as the empty-or-null
                // guard below.
                int ds = DataSource?.EcomUrpToBDetail?.Count ?? 0;
                int CurrentRecord = 0;
                tabEcomUrp2b.Foreground = Brushes.Black;

                // Grouping left over from an earlier run is removed first, because the grouping is
                // rebuilt after the loop from the new flags.
                if (sfEcomUrp2binv.GroupColumnDescriptions != null && sfEcomUrp2binv.GroupColumnDescriptions.Count > 0)
                {
                    sfEcomUrp2binv.GroupColumnDescriptions.Clear();
                }

                if (ds > 0)
                {
                    // The ds > 0 guard means the collection is non-null here. Rows already marked
                    // "U" are skipped, but the duplicate queries below still look at every row,
                    // including those.
                    foreach (var item in DataSource?.EcomUrpToBDetail?.Where(x => x.ctlUploadFlag != "U"))
                    {
                        // errText holds the latest message only. Each check overwrites it, and
                        // then appends it to ErrorMessage, so a row with several faults gets all
                        // the messages joined in order.
                        string errText = "";
                        ++CurrentRecord;

                        //Intialize all falgs with 0
                        if (item.RTINValidationFlag != 1)
                            item.RTINValidationFlag = 0;

                        item.ErrorMessage = "";
                        // Clearing ctlUploadFlag here lets a row that failed on a previous run
                        // lose its "V" if it now passes every check.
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

                        // In a view mode containing "Save", any ActionFlag on the row is cleared
                        // before validation.
                        if (DataSource.ViewMode.Contains("Save"))
                        {
                            item.ActionFlag = "";
                        }

                        //Validate Supplier GSTIN
                        if (!string.IsNullOrEmpty(item.RTIN))
                        {
                            // When the flag is already 1, errText stays empty and ctlUploadFlag
                            // stays "", so the block at 92 adds nothing for the GSTIN.
                            if (item.RTINValidationFlag != 1)
                            {
                                if (GSTINValidator.validGstinWithCheckDigit(item.RTIN.ToString().Trim()))
                                {
                                    item.RTINValidationFlag = 1;
                                }
                                else
                                {
                                    item.ctlUploadFlag = "V";
                                    item.RTINValidationFlag = 2;
                                    errText = "Invalid GSTIN. ";
                                }
                            }
                        }
                        else
                        {
                            // A null or empty GSTIN is treated the same as one that fails the
                            // check-digit test.
                            item.ctlUploadFlag = "V";
                            item.RTINValidationFlag = 2;
                            errText = "Invalid GSTIN. ";
                        }

                        if (item.ctlUploadFlag == "V")
                        {
                            item.ErrorMessage += errText;
                            blnValid = false;
                            AddErrorToValidationErrorList("EcomURP2B", item.RTIN, item.InvNo, item.POS, errText);
                        }

                        // The count includes the row itself, so a result above 1 means a second
                        // row has the same GSTIN, invoice number, rate and invoice value. Rows
                        // with an empty GSTIN or invoice number never match here.
                        if (DataSource?.EcomUrpToBDetail?.Where(x =>
                        !string.IsNullOrEmpty(x.RTIN) && x.RTIN == item.RTIN && !string.IsNullOrEmpty(x.InvNo) &&
                        x.InvNo == item.InvNo && x.Rate == item.Rate && x.SupplierInvoiceVal == item.SupplierInvoiceVal).Count() > 1)
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.InvNoValidationFlag = 2;
                            errText = "Duplicate Invoice No. ";
                            item.ErrorMessage += errText;
                            AddErrorToValidationErrorList("EcomURP2B", item.RTIN, item.InvNo, item.POS, errText);
                        }
                        else if (DataSource?.EcomUrpToBDetail?.Where(x =>
                             x.InvNo == item.InvNo).Select(x => new { x.RTIN, x.InvNo }).Distinct().Count() > 1)
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.InvNoValidationFlag = 2;
                            errText = "Duplicate Invoice No. ";
                            item.ErrorMessage += errText;
                            AddErrorToValidationErrorList("EcomURP2B", item.RTIN, item.InvNo, item.POS, errText);
                        }
                        else
                        {
                            // This branch runs only when every row with this invoice number shares
                            // one GSTIN. So more than one distinct triple here means the place of
                            // supply differs between those rows.
                            if (DataSource?.EcomUrpToBDetail?.Where(x =>
                                        x.InvNo == item.InvNo).Select(x => new { x.RTIN, x.InvNo, x.POS }).Distinct().Count() > 1)
                            {
                                blnValid = false;
                                item.ctlUploadFlag = "V";
                                item.InvNoValidationFlag = 2;
                                errText = "Duplicate Invoice No. POS / Place of supply must be same for same invoice number.";
                                item.ErrorMessage += errText;
                                AddErrorToValidationErrorList("EcomURP2B", item.RTIN, item.InvNo, item.POS, errText);
                            }
                        }

                        //Validate Invoice Date
                        if (item.InvoiceDate == null)
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.InvoiceDateValidationFlag = 2;
                            errText = "Invoice Date Not Given. ";
                            item.ErrorMessage += errText;
                            AddErrorToValidationErrorList("EcomURP2B", item.RTIN, item.InvNo, item.POS, errText);
                        }
                        else
                        {
                            // FilingPeriod is read as MMYYYY, and the limit is the last day of
                            // that month. Example: "032024" gives 31/03/2024, whatever the current
                            // culture.
                            if (item.InvoiceDate > new DateTime(Convert.ToInt16(FilingPeriod.Substring(2, 4)), Convert.ToInt16(FilingPeriod.Substring(0, 2)), DateTime.DaysInMonth(Convert.ToInt16(FilingPeriod.Substring(2, 4)), Convert.ToInt16(FilingPeriod.Substring(0, 2)))))
                            {
                                blnValid = false;
                                item.ctlUploadFlag = "V";
                                item.InvoiceDateValidationFlag = 2;
                                errText = "Invoice Date should not greater than return period. ";
                                item.ErrorMessage += errText;
                                AddErrorToValidationErrorList("EcomURP2B", item.RTIN, item.InvNo, item.POS, errText);
                            }

                            // The lower limit is the first day of the filing month less 18 months.
                            // Example: "032024" gives 01/03/2024, and then 01/09/2022, so an
                            // invoice dated 31/08/2022 fails.
                            if (item.InvoiceDate < new DateTime(Convert.ToInt16(FilingPeriod.Substring(2, 4)), Convert.ToInt16(FilingPeriod.Substring(0, 2)), 1).AddMonths(-18))
                            {
                                blnValid = false;
                                item.ctlUploadFlag = "V";
                                item.InvoiceDateValidationFlag = 2;
                                errText = "Invoice Date should not be 18 months older. ";
                                item.ErrorMessage += errText;
                                AddErrorToValidationErrorList("EcomURP2B", item.RTIN, item.InvNo, item.POS, errText);
                            }

                            //Validate Invoice Date
                            if (Shared.CheckDate(RegistrationDate) && item.InvoiceDate < DateTime.Parse(RegistrationDate))
                            {
                                blnValid = false;
                                item.ctlUploadFlag = "V";
                                item.InvoiceDateValidationFlag = 2;
                                errText = "Invoice date must be after Registration Date of Supplier GSTIN. ";
                                item.ErrorMessage += errText;
                                AddErrorToValidationErrorList("EcomURP2B", item.RTIN, item.InvNo, item.POS, errText);
                            }
                        }

                        // An empty invoice number skips the pattern test. It can still match other
                        // empty-numbered rows in the later grouping queries.
                        if (string.IsNullOrEmpty(item.InvNo))
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.InvNoValidationFlag = 2;
                            errText = "Invoice No. Not Given. ";
                            item.ErrorMessage += errText;
                            AddErrorToValidationErrorList("EcomURP2B", item.RTIN, item.InvNo, item.POS, errText);
                        }
                        else
                        {
                            // Both the pattern and a length over 16 lead to the same message.
                            // Example: "INV/2024-001" has 12 characters and uses only the listed
                            // symbols.
                            if (!Shared.checkPattern(item.InvNo, "^[a-zA-Z0-9-/]+$") || item.InvNo.Length > 16)
                            {
                                blnValid = false;
                                item.ctlUploadFlag = "V";
                                item.InvNoValidationFlag = 2;
                                errText = "Invalid Invoice No. No Special character allowed except - and /. Don't give space. Max length 16. ";
                                item.ErrorMessage += errText;
                                AddErrorToValidationErrorList("EcomURP2B", item.RTIN, item.InvNo, item.POS, errText);
                            }
                        }

                        if (string.IsNullOrEmpty(item.POS))
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.POSValidationFlag = 2;
                            errText = "POS Not Given. ";
                            item.ErrorMessage += errText;
                            AddErrorToValidationErrorList("EcomURP2B", item.RTIN, item.InvNo, item.POS, errText);
                        }
                        else
                        {
                            // POS must equal the Code of an entry in SharedLists.StateCodeList. An
                            // empty POS is reported by the branch above, so it never reaches this
                            // lookup.
                            if (SharedLists.StateCodeList.Where(x => x.Code == item.POS).Count() == 0)
                            {
                                blnValid = false;
                                item.ctlUploadFlag = "V";
                                item.POSValidationFlag = 2;
                                errText = "POS Not Given or Invalid. ";
                                item.ErrorMessage += errText;
                                AddErrorToValidationErrorList("EcomURP2B", item.RTIN, item.InvNo, item.POS, errText);
                            }
                        }

                        if (string.IsNullOrEmpty(item.InvoiceType))
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.InvoiceTypeValidationFlag = 2;
                            errText = "Invoice Type Not given. ";
                            item.ErrorMessage += errText;
                            AddErrorToValidationErrorList("EcomURP2B", item.RTIN, item.InvNo, item.POS, errText);
                        }

                        // Rows that share a GSTIN and an invoice number must all carry the same
                        // invoice value. Two values, such as 1000 and 1200, give a distinct count
                        // of 2, and every such row is flagged.
                        if (DataSource?.EcomUrpToBDetail?.Where(x => x.RTIN == item.RTIN && x.InvNo == item.InvNo).Select(x => new { x.SupplierInvoiceVal })?.Distinct()?.Count() > 1)
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.SupplierInvoiceValValidationFlag = 2;
                            errText = "Invoice Value should not be different for same Invoice No. ";
                            item.ErrorMessage += errText;
                            AddErrorToValidationErrorList("EcomURP2B", item.RTIN, item.InvNo, item.POS, errText);
                        }

                        // A null invoice value is counted as 0 and passes. Only a negative value
                        // is flagged.
                        if ((item?.SupplierInvoiceVal ?? 0) < 0)
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.SupplierInvoiceValValidationFlag = 2;
                            errText = "Invalid Invoice Value. Invoice Value must be greater than 0. ";
                            item.ErrorMessage += errText;
                            AddErrorToValidationErrorList("EcomURP2B", item.RTIN, item.InvNo, item.POS, errText);
                        }

                        // As above, a null taxable value counts as 0, and only a negative value is
                        // flagged.
                        if ((item?.TaxableValue ?? 0) < 0)
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.TaxableValueValidationFlag = 2;
                            errText = "Invalid Taxable Value. It must be greater than 0. ";
                            item.ErrorMessage += errText;
                            AddErrorToValidationErrorList("EcomURP2B", item.RTIN, item.InvNo, item.POS, errText);
                        }

                        // Nulls on either side count as 0. Example: taxable 1000 against invoice
                        // value 900 fails. A taxable value above 0 with a null invoice value fails
                        // too.
                        if ((item?.TaxableValue ?? 0) > (item?.SupplierInvoiceVal ?? 0))
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.TaxableValueValidationFlag = 2;
                            errText = "Taxable Value can not be greater than Invoice Value. ";
                            item.ErrorMessage += errText;
                            AddErrorToValidationErrorList("EcomURP2B", item.RTIN, item.InvNo, item.POS, errText);
                        }

                        // Rows with the same GSTIN, invoice number and rate are flagged whatever
                        // their values. A row caught by the exact-duplicate check at 99 also gets
                        // this message, because this check does not sit in that if/else chain.
                        if (DataSource?.EcomUrpToBDetail?.Where(x =>
                        x.RTIN == item.RTIN && x.InvNo == item.InvNo && x.Rate == item.Rate).Count() > 1)
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.RateValidationFlag = 2;
                            errText = "Do the Rate wise consolidate entry for same Invoice No. ";
                            item.ErrorMessage += errText;
                            AddErrorToValidationErrorList("EcomURP2B", item.RTIN, item.InvNo, item.POS, errText);
                        }

                        // CurrentRecord counts only the rows visited, so after 200 of them the
                        // text reads "Validating EcomURP2B... 200 Done.". The short delay yields
                        // so the progress text can be shown.
                        if (CurrentRecord % 100 == 0)
                        {
                            ProgressPanel.progressText = "Validating EcomURP2B... " + CurrentRecord.ToString() + " Done.";
                            await Task.Delay(50);
                        }
                    }

                    // A single failing row is enough to mark the tab, its parent Ecom tabs and the
                    // grid as failed.
                    if (!blnValid)
                    {
                        tabEcomUrp2b.Foreground = Brushes.Red;
                        TabEcomOrEcomA.Foreground = Brushes.Red;
                        TabEcom.Foreground = Brushes.Red;
                        sfEcomUrp2binv.ShowGroupDropArea = true;
                        // With automatic expansion off, only the group expanded below is opened
                        // once the grid is regrouped on ctlUploadFlag.
                        sfEcomUrp2binv.AutoExpandGroups = false;
                        sfEcomUrp2binv.GroupColumnDescriptions.Clear();
                        sfEcomUrp2binv.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                        // Whichever group sits last in the view's group list is expanded. The
                        // others stay collapsed.
                        Group bottomgroup = sfEcomUrp2binv.View.Groups[sfEcomUrp2binv.View.Groups.Count - 1] as Group;
                        sfEcomUrp2binv.ExpandGroup(bottomgroup);
                    }
                    else
                    {
                        // When every row passes, the grid is left without grouping. The parent
                        // tabs' colours are not changed in this path.
                        tabEcomUrp2b.Foreground = Brushes.Black;
                        sfEcomUrp2binv.GroupColumnDescriptions.Clear();
                    }
                }
            }
            catch (Exception ex)
            {
                // An error from FilingPeriod parsing, DateTime.Parse or the grid lands here. It is
                // logged through the progress panel, and the tab colours stay as they were at the
                // time of the error.
                Logger.DBError(ex, ProgressPanel);
            }
        }
        #endregion
    }
}
