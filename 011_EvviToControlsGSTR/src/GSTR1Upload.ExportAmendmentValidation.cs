/*
 * Checks every amendment export row in DataSource.ExportAmedment that is not flagged "U" against
 * field, date-window and duplicate rules, then shows the outcome in the UI. Each failing check
 * sets the row's ctlUploadFlag to "V", sets that field's validation flag to 2, appends a message
 * to the row's ErrorMessage, and adds an "EXPORT_A" entry through AddErrorToValidationErrorList.
 * Both date windows come from FilingPeriod read as MMYYYY. After the loop, one combined result
 * colours the tabs and groups the sfexpainv grid so failed rows can be found.
 */
using System;
using System.Linq;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.Windows.Tools.Controls;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR1Upload : ApiUCBase
    {
        /// <summary>
        /// Callers never see an exception, because any failure is caught and passed to
        /// Logger.DBError with ProgressPanel. A throw partway through leaves the rows checked so
        /// far with their new flags, and the later rows untouched.
        /// </summary>
        public async System.Threading.Tasks.Task ValidateExportAmedment()
        {
            try
            {
                // Awaiting the delay hands control back to the caller, so the checks run about 100
                // ms later.
                await System.Threading.Tasks.Task.Delay(100);
                // Shared by all rows, so a single failing field in any row turns the whole result
                // red.
                bool valid = true;
                // Resetting to black first means a clean run clears red left from an earlier run.
                TabExport_A.Foreground = System.Windows.Media.Brushes.Black;
                // With a null or empty collection, no row is checked and the tab stays black.
                if (DataSource?.ExportAmedment?.Count > 0)
                {
                    // Rows whose ctlUploadFlag is "U" are skipped, so their flags and messages are
                    // kept as they are.
                    foreach (var item in DataSource?.ExportAmedment.Where(x => x.ctlUploadFlag != "U"))
                    {
                        // Desc holds only the latest message, while ErrorMessage gathers every
                        // message in check order, for example "Export Type Not Given. Invoice Date
                        // Not Given. ".
                        var Desc = "";
                        // Clearing the message and setting all field flags back to 0 stops results
                        // from a previous run from carrying over to this one.
                        item.ErrorMessage = "";
                        item.ActionFlagValidationFlag = 0;
                        item.ExportTypeValidationFlag = 0;
                        item.IGSTAmtValidationFlag = 0;
                        item.OriginalInvoiceNoValidationFlag = 0;
                        item.OriginalInvoiceDateValidationFlag = 0;
                        item.InvoiceDateValidationFlag = 0;
                        item.InvoiceNoValidationFlag = 0;
                        item.InvoiceValueValidationFlag = 0;
                        item.RateValidationFlag = 0;
                        item.ShippingBillDateValidationFlag = 0;
                        item.ShippingBillNoValidationFlag = 0;
                        item.ShippingBillPortCodeValidationFlag = 0;
                        item.TaxableValueValidationFlag = 0;

                        // In a view mode containing "Save", the row's ActionFlag is blanked before
                        // the checks run.
                        if (DataSource.ViewMode.Contains("Save")) { item.ActionFlag = ""; }

                        if (string.IsNullOrEmpty(item.ExportType)) { valid = false; item.ctlUploadFlag = "V"; item.ExportTypeValidationFlag = 2; Desc = "Export Type Not Given. "; item.ErrorMessage = item.ErrorMessage + Desc; AddErrorToValidationErrorList("EXPORT_A", "", item.InvoiceNo, "", Desc, "", "", 0); }

                        // Only null counts as missing here. Any other value must match the pattern
                        // of letters, digits, hyphen and slash and be at most 16 characters long,
                        // so "EX/24-001" passes and "EX 001" fails on the space.
                        if (item.OriginalInvoiceNo == null) { valid = false; item.ctlUploadFlag = "V"; item.OriginalInvoiceNoValidationFlag = 2; Desc = "Original Invoice Number Not Given"; item.ErrorMessage = item.ErrorMessage + Desc; AddErrorToValidationErrorList("EXPORT_A", "", item.InvoiceNo, "", Desc, "", "", 0); }
                        else if (!Shared.checkPattern(item.OriginalInvoiceNo, "^[a-zA-Z0-9-/]+$") || item?.OriginalInvoiceNo?.Length > 16)
                        { valid = false; item.ctlUploadFlag = "V"; item.OriginalInvoiceNoValidationFlag = 2; Desc = "Invalid Original Invoice No. No Special character allowed except - and /. Don't give space. Max length 16. "; item.ErrorMessage = item.ErrorMessage + Desc; AddErrorToValidationErrorList("EXPORT_A", "", item.InvoiceNo, "", Desc, "", "", 0); }

                        // The upper bound is the last day of the filing month, built from
                        // FilingPeriod as MMYYYY; for "022024" that is 29/02/2024.
                        if (item.OriginalInvoiceDate == null) { valid = false; item.ctlUploadFlag = "V"; item.OriginalInvoiceDateValidationFlag = 2; Desc = "Original Invoice Date Not Given. "; item.ErrorMessage = item.ErrorMessage + Desc; AddErrorToValidationErrorList("EXPORT_A", "", item.InvoiceNo, "", Desc, "", "", 0); }
                        else if (item.OriginalInvoiceDate > new DateTime(Convert.ToInt16(FilingPeriod.Substring(2, 4)), Convert.ToInt16(FilingPeriod.Substring(0, 2)), DateTime.DaysInMonth(Convert.ToInt16(FilingPeriod.Substring(2, 4)), Convert.ToInt16(FilingPeriod.Substring(0, 2))))) { valid = false; item.ctlUploadFlag = "V"; item.OriginalInvoiceDateValidationFlag = 2; Desc = "Invoice Date should not greater than return period. "; item.ErrorMessage = item.ErrorMessage + Desc; AddErrorToValidationErrorList("EXPORT_A", "", item.InvoiceNo, "", Desc, "", "", 0); }

                        // This lower bound is read from OriginalInvoiceDate. For period "052024"
                        // the limit is 01/05/2024 minus 18 months, 01/11/2022.
                        if (item.OriginalInvoiceDate < new DateTime(Convert.ToInt16(FilingPeriod.Substring(2, 4)), Convert.ToInt16(FilingPeriod.Substring(0, 2)), 1).AddMonths(-18)) { valid = false; item.ctlUploadFlag = "V"; item.OriginalInvoiceDateValidationFlag = 2; Desc = "Invoice Date should not be 18 months older. "; item.ErrorMessage = item.ErrorMessage + Desc; AddErrorToValidationErrorList("EXPORT_A", "", item.InvoiceNo, "", Desc, "", "", 0); }

                        // The count includes the row itself, so more than 1 means another row
                        // shares its original invoice number, rate and value. Skipped "U" rows
                        // still take part in this count.
                        if (DataSource?.ExportAmedment?.Where(x => x.OriginalInvoiceNo == item.OriginalInvoiceNo && x.Rate == item.Rate && x.InvoiceValue == item.InvoiceValue)?.Count() > 1) { valid = false; item.ctlUploadFlag = "V"; item.OriginalInvoiceNoValidationFlag = 2; Desc = "Duplicate Original Invoice No. "; item.ErrorMessage = item.ErrorMessage + Desc; AddErrorToValidationErrorList("EXPORT_A", "", item.InvoiceNo, "", Desc, "", "", 0); }
                        // Same rule keyed on the new invoice number. Two rows "E1" at rate 18 and
                        // value 1000 are both flagged, while the same number at a different rate
                        // passes.
                        if (DataSource?.ExportAmedment?.Where(x => x.InvoiceNo == item.InvoiceNo && x.Rate == item.Rate && x.InvoiceValue == item.InvoiceValue)?.Count() > 1) { valid = false; item.ctlUploadFlag = "V"; item.InvoiceNoValidationFlag = 2; Desc = "Duplicate Invoice No. "; item.ErrorMessage = item.ErrorMessage + Desc; AddErrorToValidationErrorList("EXPORT_A", "", item.InvoiceNo, "", Desc, "", "", 0); }

                        // A date is checked against the window only when it is present. For period
                        // "122023" it must fall between 01/06/2022 and 31/12/2023 inclusive.
                        if (item.InvoiceDate == null) { valid = false; item.ctlUploadFlag = "V"; item.InvoiceDateValidationFlag = 2; Desc = "Invoice Date Not Given. "; item.ErrorMessage = item.ErrorMessage + Desc; AddErrorToValidationErrorList("EXPORT_A", "", item.InvoiceNo, "", Desc, "", "", 0); }
                        else
                        {
                            // FilingPeriod must be at least six characters, or Substring throws
                            // and the outer catch ends the run.
                            if (item.InvoiceDate > new DateTime(Convert.ToInt16(FilingPeriod.Substring(2, 4)), Convert.ToInt16(FilingPeriod.Substring(0, 2)), DateTime.DaysInMonth(Convert.ToInt16(FilingPeriod.Substring(2, 4)), Convert.ToInt16(FilingPeriod.Substring(0, 2))))) { valid = false; item.ctlUploadFlag = "V"; item.InvoiceDateValidationFlag = 2; Desc = "Invoice Date should not greater than return period. "; item.ErrorMessage = item.ErrorMessage + Desc; AddErrorToValidationErrorList("EXPORT_A", "", item.InvoiceNo, "", Desc, "", "", 0); }
                            // Lower bound for the new invoice date: the first day of the filing
                            // month moved back 18 months.
                            if (item.InvoiceDate < new DateTime(Convert.ToInt16(FilingPeriod.Substring(2, 4)), Convert.ToInt16(FilingPeriod.Substring(0, 2)), 1).AddMonths(-18)) { valid = false; item.ctlUploadFlag = "V"; item.InvoiceDateValidationFlag = 2; Desc = "Invoice Date should not be 18 months older. "; item.ErrorMessage = item.ErrorMessage + Desc; AddErrorToValidationErrorList("EXPORT_A", "", item.InvoiceNo, "", Desc, "", "", 0); }
                        }

                        // Unlike the original number, an empty string is also reported as missing
                        // here. The same pattern and 16-character limit then apply.
                        if (string.IsNullOrEmpty(item.InvoiceNo)) { valid = false; item.ctlUploadFlag = "V"; item.InvoiceNoValidationFlag = 2; Desc = "Invoice No. Not Given. "; item.ErrorMessage = item.ErrorMessage + Desc; AddErrorToValidationErrorList("EXPORT_A", "", item.InvoiceNo, "", Desc, "", "", 0); }
                        else if (!Shared.checkPattern(item.InvoiceNo, "^[a-zA-Z0-9-/]+$") || item?.InvoiceNo?.Length > 16)
                        { valid = false; item.ctlUploadFlag = "V"; item.InvoiceNoValidationFlag = 2; Desc = "Invalid Invoice No. No Special character allowed except - and /. Don't give space. Max length 16. "; item.ErrorMessage = item.ErrorMessage + Desc; AddErrorToValidationErrorList("EXPORT_A", "", item.InvoiceNo, "", Desc, "", "", 0); }

                        // Looks up rows of DataSource.Export with this InvoiceNo. If their
                        // InvoiceValue values differ, for example 500 and 600, the row is flagged.
                        if (DataSource?.Export?.Where(x => x.InvoiceNo == item.InvoiceNo)?.Select(x => x.InvoiceValue)?.Distinct()?.Count() > 1) { valid = false; item.ctlUploadFlag = "V"; item.InvoiceValueValidationFlag = 2; Desc = "Invoice Value should not be different for same Invoice No. "; item.ErrorMessage = item.ErrorMessage + Desc; AddErrorToValidationErrorList("EXPORT_A", "", item.InvoiceNo, "", Desc, "", "", 0); }
                        // More than one DataSource.Export row with the same InvoiceNo and Rate
                        // asks for the entries to be merged into one per rate.
                        if (DataSource?.Export?.Where(x => x.InvoiceNo == item.InvoiceNo && x.Rate == item.Rate)?.Count() > 1) { valid = false; item.ctlUploadFlag = "V"; item.RateValidationFlag = 2; Desc = "Do the Rate wise consolidate entry for same Invoice No. "; item.ErrorMessage = item.ErrorMessage + Desc; AddErrorToValidationErrorList("EXPORT_A", "", item.InvoiceNo, "", Desc, "", "", 0); }

                        // A null or 0 IGST amount with a positive rate is allowed only when
                        // ExportType is "WOPAY". With rate 0, any IGST amount passes.
                        if ((item.IGSTAmt == null || item.IGSTAmt == 0) && item?.Rate > 0) { if ((item?.ExportType?.ToString() ?? "") != "WOPAY") { valid = false; item.ctlUploadFlag = "V"; item.IGSTAmtValidationFlag = 2; Desc = "IGST Amount can't be 0 as Rate > 0. "; item.ErrorMessage = item.ErrorMessage + Desc; AddErrorToValidationErrorList("EXPORT_A", "", item.InvoiceNo, "", Desc, "", "", 0); } }

                        // The port code is optional; only a code longer than 6 characters, such as
                        // "INMAA12", is rejected.
                        if (!string.IsNullOrEmpty(item.ShippingBillPortCode)) { if (item?.ShippingBillPortCode?.Length > 6) { valid = false; item.ctlUploadFlag = "V"; item.ShippingBillPortCodeValidationFlag = 2; Desc = "Invalid Shipping Bill Port Code max length is 6. "; item.ErrorMessage = item.ErrorMessage + Desc; AddErrorToValidationErrorList("EXPORT_A", "", item.InvoiceNo, "", Desc, "", "", 0); } }
                        if (item?.TaxableValue < 0) { valid = false; item.ctlUploadFlag = "V"; item.TaxableValueValidationFlag = 2; Desc = "Invalid Taxable Value. It must be greater than 0. "; item.ErrorMessage = item.ErrorMessage + Desc; AddErrorToValidationErrorList("EXPORT_A", "", item.InvoiceNo, "", Desc, "", "", 0); }
                        // Both dates must be present. A shipping bill on the invoice date passes,
                        // and one a day earlier is flagged.
                        if (item.ShippingBillDate != null && item.InvoiceDate != null && item.ShippingBillDate < item.InvoiceDate){ valid = false; item.ctlUploadFlag = "V"; item.ShippingBillDateValidationFlag = 2; Desc = "Invalid Shipping Bill Date it must be greater or equal to Invoice Date. "; item.ErrorMessage = item.ErrorMessage + Desc; AddErrorToValidationErrorList("EXPORT_A", "", item.InvoiceNo, "", Desc, "", "", 0); }
                    }
                    // On failure, both tabs turn red and the grid is regrouped by ctlUploadFlag
                    // with all groups collapsed. Then only the last group in the view is expanded.
                    // The else branch removes the grouping but does not reset TabExportOrExport_A.
                    if (!valid) { TabExport_A.Foreground = System.Windows.Media.Brushes.Red; TabExportOrExport_A.Foreground = System.Windows.Media.Brushes.Red; sfexpainv.ShowGroupDropArea = true; sfexpainv.AutoExpandGroups = false; sfexpainv.GroupColumnDescriptions.Clear(); sfexpainv.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" }); Syncfusion.Data.Group group = null; group = sfexpainv.View.Groups[sfexpainv.View.Groups.Count - 1] as Syncfusion.Data.Group; sfexpainv.ExpandGroup(group); }
                    else { TabExport_A.Foreground = System.Windows.Media.Brushes.Black; sfexpainv.GroupColumnDescriptions.Clear(); }
                }
            }
            catch (Exception Ex) { Logger.DBError(Ex, ProgressPanel); }
        }
    }
}
