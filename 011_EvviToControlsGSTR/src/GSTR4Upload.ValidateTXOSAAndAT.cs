/*
 * Checks three kinds of GSTR-4 rows held in DataSource before upload: the tax-on-outward-supply
 * amendments and the reverse-charge advance-tax rows, both originals and amendments. Each method
 * waits briefly, then walks the rows not marked "U", clears their per-field flags, message and
 * upload flag, and applies its rules. A failing rule sets the row's ctlUploadFlag to "V", sets the
 * matching field flag to 2, appends text to ErrorMessage and passes the message to
 * AddErrorToValidationErrorList. If any row fails, the method turns its own tab red and groups its
 * own grid by ctlUploadFlag; otherwise it paints the tab black and drops the grouping.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using EvviTo.Core;
using System.Windows.Threading;
using Syncfusion.Data;
using Syncfusion.XlsIO;
using System.Windows.Forms;
using Syncfusion.Windows.Tools.Controls;
using System.Security.Cryptography;
using System.Threading.Tasks;
using Syncfusion.UI.Xaml.Grid;
using static EvviTo.Core.Gstr4;
using static EvviTo.Core.Gstr2;
using System.Text.RegularExpressions;
using System.Data;
using System.IO.Compression;
using Newtonsoft.Json;
using GenerateUDIN;
using static EvviTo.Core.Gstr9;
using Syncfusion.Windows.Shared;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR4Upload.xaml
    /// </summary>
    public partial class GSTR4Upload : ApiUCBase
    {
        /// <summary>
        /// Called as async void, so a caller cannot await it and gets control back at the first
        /// await; any exception raised later is caught and logged below rather than reaching the
        /// caller.
        /// </summary>
        public async void ValidateTXOSA()
        {
            try
            {
                // The short delay returns control to the caller first. When this is called from
                // the UI thread, the rest of the method resumes there after about 100 ms, which
                // the tab and grid changes below rely on.
                await Task.Delay(100);
                bool Validation = true;
                TabTXOSA.Foreground = Brushes.Black;
                if ((DataSource?.TaxOnOutwardSupplyAmedment?.Count ?? 0) > 0)
                {
                    // Rows already flagged "U" are skipped and keep their previous flags and
                    // messages. Every other row is reset first, so a row fixed since the last run
                    // loses its old "V" mark unless a rule fails again.
                    foreach (Gstr4.TXOSA AT in DataSource?.TaxOnOutwardSupplyAmedment.Where(x => x.ctlUploadFlag != "U"))
                    {
                        string errormsg = "";
                        AT.ErrorMessage = "";
                        AT.OriginalRateValidationFlag = 0;
                        AT.OriginalReturnPeriodValidationFlag = 0;
                        AT.ActionFlagValidationFlag = 0;
                        AT.CGSTAmtValidationFlag = 0;
                        AT.RateValidationFlag = 0;
                        AT.SGSTAmtValidationFlag = 0;
                        AT.ctlUploadFlag = string.Empty;
                        // In a view mode whose name contains "Save", each checked row's ActionFlag
                        // is blanked before the checks run.
                        if (DataSource.ViewMode.Contains("Save")) AT.ActionFlag = string.Empty;
                        // Both state amounts are rounded to whole units before any comparison.
                        // Math.Round with no mode uses banker's rounding, so 2.5 becomes 2 and 3.5
                        // becomes 4.
                        var sgstamt = Math.Round(AT?.SGSTAmt ?? 0, 0);
                        var cgstamt = Math.Round(AT?.CGSTAmt ?? 0, 0);
                        // The rate error is raised only when the rate's text is empty and at least
                        // one rounded state amount is above zero; an empty rate with zero amounts
                        // passes.
                        if (string.IsNullOrEmpty(AT.Rate.ToString()))
                        {
                            if (sgstamt > 0 || cgstamt > 0)
                            {
                                Validation = false;
                                AT.ctlUploadFlag = "V";
                                AT.RateValidationFlag = 2;
                                errormsg = "Rate is not given.";
                                AT.ErrorMessage = AT.ErrorMessage + errormsg;
                                AddErrorToValidationErrorList("TXOS", "", "", "", errormsg);
                            }
                        }
                        // The expected SGST and CGST are each half the tax at the given rate,
                        // rounded to a whole unit. For example, a turnover of 10000 at rate 5
                        // gives 10000 × 0.05 × 0.5 = 250. An empty rate counts as 0, so the
                        // expected amount is 0 and any positive entered amount also fails the two
                        // checks below.
                        var calsgstamt = Math.Round((AT?.Turnover ?? 0) * ((AT?.Rate ?? 0) / 100) * 0.5, 0);
                        // A difference of exactly 1 is tolerated, so with an expected 250 an
                        // entered 249 or 251 passes and 248 or 252 fails. Both state amounts are
                        // compared against the same expected value.
                        if ((sgstamt - calsgstamt) > 1 || (calsgstamt - sgstamt) > 1)
                        {
                            Validation = false;
                            AT.ctlUploadFlag = "V";
                            AT.SGSTAmtValidationFlag = 2;
                            errormsg = "Invalid SGST Amount as per Rate.";
                            AT.ErrorMessage = AT.ErrorMessage + errormsg;
                            AddErrorToValidationErrorList("TXOS", "", "", "", errormsg);
                        }
                        if ((cgstamt - calsgstamt) > 1 || (calsgstamt - cgstamt) > 1)
                        {
                            Validation = false;
                            AT.ctlUploadFlag = "V";
                            AT.CGSTAmtValidationFlag = 2;
                            errormsg = "Invalid CGST Amount as per Rate.";
                            AT.ErrorMessage = AT.ErrorMessage + errormsg;
                            AddErrorToValidationErrorList("TXOS", "", "", "", errormsg);
                        }
                    }
                    // Validation covers only this pass over the list. If the list is empty, this
                    // block is skipped: the tab stays black from the reset above and the grid
                    // keeps any grouping it already had.
                    if (!Validation)
                    {
                        TabTXOSA.Foreground = Brushes.Red;
                        sftxosa.ShowGroupDropArea = true;
                        sftxosa.AutoExpandGroups = false;
                        // Grouping by ctlUploadFlag puts the failed "V" rows apart from the rest.
                        // Because a row failed, there is at least one group, so the last index
                        // below is valid.
                        sftxosa.GroupColumnDescriptions.Clear();
                        sftxosa.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                        // Only the last group in the view's list is expanded; with
                        // AutoExpandGroups off, the others stay collapsed.
                        var group = sftxosa.View.Groups[sftxosa.View.Groups.Count - 1] as Syncfusion.Data.Group;
                        sftxosa.ExpandGroup(group);
                    }
                    else
                    {
                        TabTXOSA.Foreground = Brushes.Black;
                        sftxosa.GroupColumnDescriptions.Clear();
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, including one raised by the grid calls, stops the pass. Rows not
                // yet reached keep their reset state, and the exception is logged through the
                // progress panel.
                Logger.DBError(ex, ProgressPanel);
            }
        }
        /// <summary>
        /// Validates the advance-tax rows for reverse charge. Unlike ValidateTXOSA, it does not
        /// reset the tab colour before the checks, so an empty list leaves TabAT and sfAT as they
        /// were.
        /// </summary>
        public async void ValidateAT()
        {
            try
            {
                await Task.Delay(100);
                bool Validation = true;
                if ((DataSource?.AdvTaxPaidForReverseCharge?.Count ?? 0) > 0)
                {
                    foreach (Gstr4.AdvTaxPaid AT in DataSource.AdvTaxPaidForReverseCharge.Where(x => x.ctlUploadFlag != "U"))
                    {
                        string errormsg = "";
                        AT.ErrorMessage = "";
                        AT.ActionFlagValidationFlag = 0;
                        AT.CGSTAmtValidationFlag = 0;
                        AT.IGSTAmtValidationFlag = 0;
                        AT.InvCessAmtValidationFlag = 0;
                        AT.POSValidationFlag = 0;
                        AT.RateValidationFlag = 0;
                        AT.SGSTAmtValidationFlag = 0;
                        AT.SupplyTypeValidationFlag = 0;
                        AT.ctlUploadFlag = string.Empty;
                        if (DataSource.ViewMode.Contains("Save")) AT.ActionFlag = string.Empty;
                        // The duplicate count runs over the whole list, including "U" rows that
                        // the loop skips. Because the row itself is one of the matches, a count
                        // above 1 means another row has the same POS, SupplyType and Rate. If the
                        // list is null, the lifted comparison is false.
                        if (DataSource?.AdvTaxPaidForReverseCharge?.Where(x => x.POS == AT.POS && x.SupplyType == AT.SupplyType && x.Rate == AT.Rate).Count() > 1)
                        {
                            Validation = false;
                            AT.ctlUploadFlag = "V";
                            AT.POSValidationFlag = 2;
                            AT.SupplyTypeValidationFlag = 2;
                            errormsg = "Duplicate POS and SupplyType Entry. Do the POS wise distinct entry for each rate. ";
                            AT.ErrorMessage = AT.ErrorMessage + errormsg;
                            AddErrorToValidationErrorList("AT", "", "", AT.POS, errormsg);
                        }
                        if (string.IsNullOrEmpty(AT.SupplyType))
                        {
                            Validation = false;
                            AT.ctlUploadFlag = "V";
                            AT.SupplyTypeValidationFlag = 2;
                            errormsg = "SupplyType is not given. ";
                            AT.ErrorMessage = AT.ErrorMessage + errormsg;
                            AddErrorToValidationErrorList("AT", "", "", AT.POS, errormsg);
                        }
                        // This uses the same condition as the duplicate test above. A duplicated
                        // row therefore gets both messages, two entries in the error list, and its
                        // RateValidationFlag set as well.
                        if (DataSource?.AdvTaxPaidForReverseCharge?.Where(x => x.POS == AT.POS && x.SupplyType == AT.SupplyType && x.Rate == AT.Rate).Count() > 1)
                        {
                            Validation = false;
                            AT.ctlUploadFlag = "V";
                            AT.RateValidationFlag = 2;
                            AT.POSValidationFlag = 2;
                            errormsg = "Do the Rate wise consolidate entry for same POS. ";
                            AT.ErrorMessage = AT.ErrorMessage + errormsg;
                            AddErrorToValidationErrorList("AT", "", "", AT.POS, errormsg);
                        }
                        // An empty POS and an unknown POS are exclusive, so a row gets at most one
                        // place-of-supply message. A POS is known when some entry in
                        // SharedLists.StateCodeList has that Code.
                        if (string.IsNullOrEmpty(AT.POS))
                        {
                            Validation = false;
                            AT.ctlUploadFlag = "V";
                            AT.POSValidationFlag = 2;
                            errormsg = "Place of supply is not given. ";
                            AT.ErrorMessage = AT.ErrorMessage + errormsg;
                            AddErrorToValidationErrorList("AT", "", "", AT.POS, errormsg);
                        }
                        else if (!(SharedLists.StateCodeList.Where(x => x.Code == AT.POS).Count() > 0))
                        {
                            AT.ctlUploadFlag = "V";
                            Validation = false;
                            AT.POSValidationFlag = 2;
                            errormsg = "Invalid Place of supply Or not given. ";
                            AT.ErrorMessage = AT.ErrorMessage + errormsg;
                            AddErrorToValidationErrorList("AT", "", "", AT.POS, errormsg);
                        }
                        // A row counts as intra-state when its POS equals the first two characters
                        // of GSTIN or its SupplyType is "INTRA". GSTIN must have at least two
                        // characters; otherwise Substring throws, the catch logs it, and the
                        // remaining rows go unchecked. Rows with an empty POS skip both tax-split
                        // checks.
                        if (!string.IsNullOrEmpty(AT.POS) && (AT.POS == GSTIN.Substring(0, 2) || (AT?.SupplyType ?? "") == "INTRA"))
                        {
                            if ((AT?.IGSTAmt ?? 0) > 0)
                            {
                                Validation = false;
                                AT.ctlUploadFlag = "V";
                                AT.IGSTAmtValidationFlag = 2;
                                errormsg = "Invalid IGST Amount expected CGST and SGST Amount. ";
                                AT.ErrorMessage = AT.ErrorMessage + errormsg;
                                AddErrorToValidationErrorList("AT", "", "", AT.POS, errormsg);
                            }
                        }
                        // The two conditions can overlap. A row whose POS matches the GSTIN prefix
                        // but whose SupplyType is "INTER" falls under both blocks, so it can fail
                        // here on CGST and SGST as well as above on IGST.
                        if (!string.IsNullOrEmpty(AT.POS) && (AT.POS != GSTIN.Substring(0, 2) || (AT?.SupplyType ?? "") == "INTER"))
                        {
                            // Only a row with both CGST and SGST above zero fails; a row with just
                            // one of them positive passes this check.
                            if ((AT?.CGSTAmt ?? 0) > 0 && (AT?.SGSTAmt ?? 0) > 0)
                            {
                                Validation = false;
                                AT.ctlUploadFlag = "V";
                                AT.CGSTAmtValidationFlag = 2;
                                AT.SGSTAmtValidationFlag = 2;
                                errormsg = "Invalid CGST and SGST Amount expected IGST Amount. ";
                                AT.ErrorMessage = AT.ErrorMessage + errormsg;
                                AddErrorToValidationErrorList("AT", "", "", AT.POS, errormsg);
                            }
                        }
                    }
                    // The outcome is applied only to TabAT and sfAT, from the rows checked in this
                    // pass.
                    if (!Validation)
                    {
                        TabAT.Foreground = Brushes.Red;
                        sfAT.ShowGroupDropArea = true;
                        sfAT.AutoExpandGroups = false;
                        sfAT.GroupColumnDescriptions.Clear();
                        sfAT.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                        // At least one row is "V" here, so the group list is not empty when its
                        // last entry is taken.
                        var group = sfAT.View.Groups[sfAT.View.Groups.Count - 1] as Syncfusion.Data.Group;
                        sfAT.ExpandGroup(group);
                    }
                    else
                    {
                        TabAT.Foreground = Brushes.Black;
                        sfAT.GroupColumnDescriptions.Clear();
                    }
                }
            }
            catch (Exception ex)
            {
                // Logged like the other methods; rows after the one that threw keep their reset
                // state.
                Logger.DBError(ex, ProgressPanel);
            }
        }
        /// <summary>
        /// Applies the advance-tax rules to the amendment rows. Results are shown on the amendment
        /// tab and grid, TabATA and sfATA.
        /// </summary>
        public async void ValidateATA()
        {
            try
            {
                // The same short yield as in the other two methods, so this also returns to its
                // caller before any row is touched.
                await Task.Delay(100);
                bool Validation = true;
                if ((DataSource?.AdvTaxPaidForReverseChargeAmedment?.Count ?? 0) > 0)
                {
                    // Each amendment row is reset in the same way as in ValidateAT, and
                    // OriginalMonthValidationFlag is cleared too. That flag is not set again by
                    // any rule below.
                    foreach (Gstr4.AdvTaxPaidAmedment AT in DataSource.AdvTaxPaidForReverseChargeAmedment.Where(x => x.ctlUploadFlag != "U"))
                    {
                        string errormsg = "";
                        AT.ErrorMessage = "";
                        AT.OriginalMonthValidationFlag = 0;
                        AT.ActionFlagValidationFlag = 0;
                        AT.CGSTAmtValidationFlag = 0;
                        AT.IGSTAmtValidationFlag = 0;
                        AT.InvCessAmtValidationFlag = 0;
                        AT.POSValidationFlag = 0;
                        AT.RateValidationFlag = 0;
                        AT.SGSTAmtValidationFlag = 0;
                        AT.SupplyTypeValidationFlag = 0;
                        AT.ctlUploadFlag = string.Empty;
                        if (DataSource.ViewMode.Contains("Save")) AT.ActionFlag = string.Empty;
                        // This duplicate count runs against the amendment list. An amendment row
                        // is flagged only when more than one amendment row matches its place,
                        // supply type and rate.
                        if (DataSource?.AdvTaxPaidForReverseChargeAmedment?.Where(x => x.POS == AT.POS && x.SupplyType == AT.SupplyType && x.Rate == AT.Rate).Count() > 1)
                        {
                            Validation = false;
                            AT.ctlUploadFlag = "V";
                            AT.POSValidationFlag = 2;
                            AT.SupplyTypeValidationFlag = 2;
                            errormsg = "Duplicate POS and SupplyType Entry. Do the POS wise distinct entry for each rate. ";
                            AT.ErrorMessage = AT.ErrorMessage + errormsg;
                            AddErrorToValidationErrorList("AT", "", "", AT.POS, errormsg);
                        }
                        if (string.IsNullOrEmpty(AT.SupplyType))
                        {
                            Validation = false;
                            AT.ctlUploadFlag = "V";
                            AT.SupplyTypeValidationFlag = 2;
                            errormsg = "SupplyType is not given. ";
                            AT.ErrorMessage = AT.ErrorMessage + errormsg;
                            AddErrorToValidationErrorList("AT", "", "", AT.POS, errormsg);
                        }
                        // Same condition as the amendment duplicate test above, so a duplicated
                        // amendment row gets both messages and RateValidationFlag as well.
                        if (DataSource?.AdvTaxPaidForReverseChargeAmedment?.Where(x => x.POS == AT.POS && x.SupplyType == AT.SupplyType && x.Rate == AT.Rate).Count() > 1)
                        {
                            Validation = false;
                            AT.ctlUploadFlag = "V";
                            AT.RateValidationFlag = 2;
                            AT.POSValidationFlag = 2;
                            errormsg = "Do the Rate wise consolidate entry for same POS. ";
                            AT.ErrorMessage = AT.ErrorMessage + errormsg;
                            AddErrorToValidationErrorList("AT", "", "", AT.POS, errormsg);
                        }
                        // Errors from amendment rows go into the error list under the same "AT"
                        // code and POS key that ValidateAT uses.
                        if (string.IsNullOrEmpty(AT.POS))
                        {
                            Validation = false;
                            AT.ctlUploadFlag = "V";
                            AT.POSValidationFlag = 2;
                            errormsg = "Place of supply is not given. ";
                            AT.ErrorMessage = AT.ErrorMessage + errormsg;
                            AddErrorToValidationErrorList("AT", "", "", AT.POS, errormsg);
                        }
                        else if (!(SharedLists.StateCodeList.Where(x => x.Code == AT.POS).Count() > 0))
                        {
                            AT.ctlUploadFlag = "V";
                            Validation = false;
                            AT.POSValidationFlag = 2;
                            errormsg = "Invalid Place of supply Or not given. ";
                            AT.ErrorMessage = AT.ErrorMessage + errormsg;
                            AddErrorToValidationErrorList("AT", "", "", AT.POS, errormsg);
                        }
                        // The intra-state and inter-state tests follow the same rules as in
                        // ValidateAT and compare against the same GSTIN prefix.
                        if (!string.IsNullOrEmpty(AT.POS) && (AT.POS == GSTIN.Substring(0, 2) || (AT?.SupplyType ?? "") == "INTRA"))
                        {
                            if ((AT?.IGSTAmt ?? 0) > 0)
                            {
                                Validation = false;
                                AT.ctlUploadFlag = "V";
                                AT.IGSTAmtValidationFlag = 2;
                                errormsg = "Invalid IGST Amount expected CGST and SGST Amount. ";
                                AT.ErrorMessage = AT.ErrorMessage + errormsg;
                                AddErrorToValidationErrorList("AT", "", "", AT.POS, errormsg);
                            }
                        }
                        // As in ValidateAT, a row can fall under both this block and the one
                        // above, and it fails here only when CGST and SGST are both positive.
                        if (!string.IsNullOrEmpty(AT.POS) && (AT.POS != GSTIN.Substring(0, 2) || (AT?.SupplyType ?? "") == "INTER"))
                        {
                            if ((AT?.CGSTAmt ?? 0) > 0 && (AT?.SGSTAmt ?? 0) > 0)
                            {
                                Validation = false;
                                AT.ctlUploadFlag = "V";
                                AT.CGSTAmtValidationFlag = 2;
                                AT.SGSTAmtValidationFlag = 2;
                                errormsg = "Invalid CGST and SGST Amount expected IGST Amount. ";
                                AT.ErrorMessage = AT.ErrorMessage + errormsg;
                                AddErrorToValidationErrorList("AT", "", "", AT.POS, errormsg);
                            }
                        }
                    }
                    // The tab colour and grouping reflect only the rows checked in this pass. They
                    // are set on TabATA and sfATA and leave what ValidateAT set on TabAT and sfAT.
                    if (!Validation)
                    {
                        TabATA.Foreground = Brushes.Red;
                        sfATA.ShowGroupDropArea = true;
                        sfATA.AutoExpandGroups = false;
                        sfATA.GroupColumnDescriptions.Clear();
                        sfATA.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                        // A row failed in this pass, so sfATA's view has at least one group and
                        // this index is valid.
                        var group = sfATA.View.Groups[sfATA.View.Groups.Count - 1] as Syncfusion.Data.Group;
                        sfATA.ExpandGroup(group);
                    }
                    else
                    {
                        TabATA.Foreground = Brushes.Black;
                        sfATA.GroupColumnDescriptions.Clear();
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, including a too-short GSTIN, ends the pass here and is logged
                // through the progress panel.
                Logger.DBError(ex, ProgressPanel);
            }
        }
    }
}
