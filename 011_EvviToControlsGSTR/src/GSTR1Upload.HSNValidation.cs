/*
 * Checks the HSN summary rows held in DataSource, marks each bad row and adds every failure to the
 * shared validation error list. One async method runs up to three passes in a fixed order: the
 * plain HSN list, then the B2B and B2C HSN summaries. The last two run only when a period test or
 * a sandbox setting turns on the split summaries. Each pass resets a row's flags, then sets
 * per-field flags, a "V" row flag and appended error text. One result flag runs across all passes
 * and decides the tab colours and whether each grid is grouped by the row flag.
 */
using Microsoft.Win32;
using Syncfusion.Data;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.UI.Xaml.Grid.Converter;
using Syncfusion.XlsIO;
using System;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using EvviTo.API;
using EvviTo.Core;
using EvviTo.Controls.Common;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR1Upload: ApiUCBase
    {
        /// <summary>
        /// Reads FY, Month, FilingPeriod, CurrentPeriodReturnFrequency and DataSource from the
        /// control, so these must be loaded before the call. FY must begin with a four-digit year,
        /// as in "2022-2023", because the year is parsed again and again with Convert.ToInt16.
        /// Nothing is returned: callers read the outcome from the rows' flags, the tab colours, the
        /// grid grouping and the entries added through AddErrorToValidationErrorList.
        /// </summary>
        public async Task ValidateHSN()
        {
            // Any exception below stops all remaining checks and goes to Logger.DBError with
            // ProgressPanel, and the method does not rethrow. Examples are an FY shorter than four
            // characters, a non-numeric year or a null DataSource.ViewMode.
            try
            {

                // Defers the checks by 100 ms.
                await Task.Delay(100); //wait for disclaimer to be possible

                // Starts true and is only ever set to false. It is not reset between passes, so a
                // failure found in the mandatory check or the plain HSN rows also turns the B2B
                // and B2C tabs red and groups their grids whenever those summaries have rows.
                bool DispDisclaimerResult = true;

                // All three tab headers start black on every run, so red left by an earlier run
                // does not stay once the data passes.
                TabHSN.Foreground = Brushes.Black;
                TabHSNB2B.Foreground = Brushes.Black;
                TabHSNB2C.Foreground = Brushes.Black;

                // Switches on the split-summary checks. Example: FY "2025-2026" with FilingPeriod
                // "052025" and the production switch on passes the first part. If
                // ApiSetting.ASPName contains "SANDBOX" in any letter case, the test passes for FY
                // "2023-2024" in any Month except "04", "05" and "06", and for any FY from 2024
                // on. The same test is repeated before the B2B and B2C passes further down, so
                // both copies must change together.
                if (
                (
                Convert.ToInt16(FY.Substring(0, 4)) > 2024 &&
                FilingPeriod != "042025" && IsHSNBifurcationInR1andR1AImplementedInProduction
                )
                || ((GstSession?.ApiSetting?.ASPName?.ToUpper()?.Contains("SANDBOX") ?? false) // to handle test scenario
                    && ((FY == "2023-2024" && Month != "04" && Month != "05" && Month != "06")
                    || Convert.ToInt16(FY.Substring(0, 4)) > 2023)))
                {
                        // Skips the mandatory-summary rule for a "Q" return frequency in Months
                        // 04, 05, 07, 08, 10, 11, 01 and 02. The rule runs in every month for any
                        // other frequency, and for "Q" only in Months 03, 06, 09 and 12. Example:
                        // "Q" with Month "05" skips it, and "Q" with Month "06" runs it.
                        if (
                            (CurrentPeriodReturnFrequency == "Q" &&
                            (Month == "04" || Month == "05" || Month == "07" || Month == "08" || Month == "10"
                            || Month == "11" || Month == "01" || Month == "02")) == false
                        )
                        {
                            // To Validate Records of HSN, HSN-B2B and HSN B2C
                            int b2binvalue = 0;
                            int b2csvalue = 0;
                            int hsnb2bvalue = 0;
                            int hsnb2cvalue = 0;
                            // Each count has its own try, so a source that throws leaves its count
                            // at 0 and the other counts are still taken. A count of 0 means the
                            // matching mandatory rule below cannot fire.
                            try
                            {
                                // Counts only B2B invoices whose InvoiceNum is non-empty, so rows
                                // without an invoice number do not count as supplies.
                                b2binvalue = DataSource?.B2BInvs?.Where(x => !string.IsNullOrEmpty(x.InvoiceNum)).Count() ?? 0;
                            }
                            catch { }
                            try
                            {
                                // A B2CS row counts as a supply only when its POS is non-empty.
                                b2csvalue = DataSource?.B2CS?.Where(x => !string.IsNullOrEmpty(x.POS)).Count() ?? 0;
                            }
                            catch { }
                            try
                            {
                                // A summary row counts if any one of the five fields is non-null.
                                // Only null is tested, so an empty string still counts. Both
                                // summary counts share one try, so an exception in the B2B count
                                // also leaves the B2C count at 0.
                                hsnb2bvalue = DataSource?.HsnB2BSummary?.Where(x =>
                                    x.TotalValue != null || x.Quantity != null || x.HsnSac != null || x.Description != null || x.TaxableValue != null)
                                    .Count() ?? 0;
                                hsnb2cvalue = DataSource?.HsnB2CSummary?.Where(x =>
                                    x.TotalValue != null || x.Quantity != null || x.HsnSac != null || x.Description != null || x.TaxableValue != null)
                                    .Count() ?? 0;
                            }
                            catch { }

                            // HSN will not be mandatory. It should only come when B2B and B2C are given.
                            if (b2binvalue > 0 && hsnb2bvalue == 0) // Validate HSN-B2B Summary
                            {
                                // The error is filed under "HSNB2B" with no HSN, description or
                                // rate, because no summary row exists to mark. Clearing the flag
                                // turns a tab red only if one of the row passes below has rows to
                                // run over.
                                DispDisclaimerResult = false;
                                AddErrorToValidationErrorList("HSNB2B", "", "", "", "HSN-B2B Summary is mandatory if B2B Supplies are provided.", "", "", 0);
                            }
                            if (b2csvalue > 0 && hsnb2cvalue == 0) // Validate HSN-B2C Summary
                            {
                                // Same rule for B2C: any B2CS row with a POS needs at least one
                                // HSN-B2C summary row with some field filled.
                                DispDisclaimerResult = false;
                                AddErrorToValidationErrorList("HSNB2C", "", "", "", "HSN-B2C Summary is mandatory if B2C Supplies are provided.", "", "", 0);
                            }
                        }
                }

                // if Quantity Qty is 0 of HSN(HSN summary column defination is Quantity, if we take other reg as a service provider then it might confuse for the field Quantity.
                // So guided user that if th HSN start with "99" then they need to enter as a 0 only)

                if (DataSource?.HsnSac?.Count > 0)
                {
                    // Rows whose ctlUploadFlag is "U" are skipped and keep their earlier flags and
                    // messages. Every other row is reset and judged again. The duplicate checks
                    // below still count over the whole list, "U" rows included.
                    foreach (var item in DataSource.HsnSac.Where(x=>x.ctlUploadFlag != "U"))
                    {
                        string Message = "";

                        // Clearing every field flag first means a row fixed since the last run
                        // shows no stale marks. Messages are then appended, so one row can carry
                        // several messages from the same run.
                        item.ErrorMessage = "";
                        item.ActionFlagValidationFlag = 0;
                        item.DescriptionValidationFlag = 0;
                        item.RateValidationFlag = 0;
                        item.HsnSacValidationFlag = 0;
                        item.QuantityValidationFlag = 0;
                        item.SNoValidationFlag = 0;
                        item.TaxableValueValidationFlag = 0;
                        item.TotalValueValidationFlag = 0;
                        item.UnitOfMeasureValidationFlag = 0;
                        // An empty ctlUploadFlag marks a row that passed. Any failure below sets
                        // it to "V", and that is the column the grid is grouped on after the loop.
                        item.ctlUploadFlag = "";

                        // Whenever ViewMode contains "Save", the row's ActionFlag is blanked on
                        // each run. A null ViewMode throws here and ends the whole method through
                        // the outer catch.
                        if ((DataSource.ViewMode.Contains("Save"))) { item.ActionFlag = ""; }

                        // A serial number of 0 counts as not given.
                        if (item.SNo == 0)
                        {
                            DispDisclaimerResult = false; item.ctlUploadFlag = "V"; item.SNoValidationFlag = ValidateFlag.Invalid;
                            Message = "Serial No. Not provided. "; item.ErrorMessage += Message;
                            AddErrorToValidationErrorList("HSN", "", "", "", Message, item.HsnSac, item.Description, item?.Rate ?? 0);
                        }
                        // The count includes the row itself, so a count above 1 means another row
                        // shares its SNo, and each such row reached by the loop is flagged.
                        // Example: SNo values 1, 2, 2 flag only the two rows numbered 2. Two rows
                        // left at SNo 0 each get both the missing and the duplicate message.
                        if (DataSource.HsnSac.Where(x => x.SNo == item.SNo).Count() > 1)
                        {
                            DispDisclaimerResult = false; item.ctlUploadFlag = "V"; item.SNoValidationFlag = ValidateFlag.Invalid;
                            Message = "Duplicate Serial No. given. "; item.ErrorMessage += Message;
                            AddErrorToValidationErrorList("HSN", "", "", "", Message, item.HsnSac, item.Description, item?.Rate ?? 0);
                        }

                        //to implement new logic in the Effective Date as per GSTN portal logic //gstncomm-68
                        if ((FY == "2021-2022" && Month != "04") || Convert.ToInt16(FY.Substring(0, 4)) > 2021)
                        {
                            // The period test above picks the duplicate rule. FY "2021-2022" in
                            // any Month but "04", or any FY starting after 2021, uses HSN plus
                            // Rate plus unit. Older periods, including April of FY "2021-2022",
                            // use HSN plus Description plus unit. Rows with a blank HSN skip both
                            // rules.
                            if (!string.IsNullOrEmpty(item.HsnSac))
                            {  //~HSN of same Rate but Multiple UQC not allowed in GSTN
                                // HSN is compared after trimming, while Rate and unit must match
                                // exactly. Example: "9983 " and "9983" with the same rate and unit
                                // count as 2, so both rows are flagged and asked to be
                                // consolidated.
                                if (DataSource.HsnSac.Where(x => !string.IsNullOrEmpty(x.HsnSac) && x.HsnSac.Trim() == item.HsnSac.Trim() && x.Rate == item.Rate && x.UnitOfMeasure == item.UnitOfMeasure).Count() > 1)
                                {
                                    DispDisclaimerResult = false; item.ctlUploadFlag = "V"; item.HsnSacValidationFlag = ValidateFlag.Invalid;
                                    item.RateValidationFlag = ValidateFlag.Invalid; item.UnitOfMeasureValidationFlag = ValidateFlag.Invalid;
                                    Message = "Duplicate Entry for HSN, Rate and Unit of Measurement. Do the Consolidate Entry. "; item.ErrorMessage += Message;
                                    AddErrorToValidationErrorList("HSN", "", "", "", Message, item.HsnSac, item.Description, item?.Rate ?? 0);
                                }
                            }
                        }
                        else
                        {//to implement old logic in the Order Date as per GSTN portal logic //gstncomm-68 k
                            if (!string.IsNullOrEmpty(item.HsnSac))
                            {
                                // Under the older rule HSN is compared untrimmed, so "9983 " and
                                // "9983" differ here. Rows must also share the exact Description
                                // and unit to clash, and Rate is ignored.
                                if (DataSource.HsnSac.Where(x => !string.IsNullOrEmpty(x.HsnSac) && x.HsnSac == item.HsnSac && x.Description == item.Description && x.UnitOfMeasure == item.UnitOfMeasure).Count() > 1)
                                {
                                    DispDisclaimerResult = false; item.ctlUploadFlag = "V"; item.HsnSacValidationFlag = ValidateFlag.Invalid;
                                    item.DescriptionValidationFlag = ValidateFlag.Invalid; item.UnitOfMeasureValidationFlag = ValidateFlag.Invalid;
                                    Message = "Duplicate Entry for HSN, Description and Unit of Measurement. Do the Consolidate Entry. "; item.ErrorMessage += Message;
                                    AddErrorToValidationErrorList("HSN", "", "", "", Message, item.HsnSac, item.Description, item?.Rate ?? 0);
                                }
                            }
                        }

                        // Together the two tests pick exactly the periods the newer-rule test
                        // rejects, so the 30-character limit applies only to older periods.
                        // Example: FY "2020-2021" and FY "2021-2022" Month "04" both check length.
                        // FY "2021-2022" Month "05" and FY "2022-2023" do not.
                        if (!(FY == "2021-2022" && Month != "04"))
                        {
                            if (Convert.ToInt16(FY.Substring(0, 4)) <= 2021)
                            {
                                // A null Description skips the check, because the lifted
                                // comparison is false, while a 31-character text fails. This error
                                // passes 0 as the rate to the error list instead of the row's
                                // rate.
                                if (item?.Description?.Length > 30)
                                {
                                    DispDisclaimerResult = false; item.ctlUploadFlag = "V"; item.DescriptionValidationFlag = ValidateFlag.Invalid;
                                    Message = "HSN Description can not be more than 30 character. "; item.ErrorMessage += Message;
                                    AddErrorToValidationErrorList("HSN", "", "", "", Message, item.HsnSac, item.Description, 0);
                                }
                            }
                        }

                        // A blank HSN is reported here even though the duplicate checks above
                        // skipped the row. The digit pattern is tried only on a non-empty value,
                        // so a row gets at most one of these two HSN messages.
                        if (string.IsNullOrEmpty(item.HsnSac))
                        {
                            DispDisclaimerResult = false; item.ctlUploadFlag = "V"; item.HsnSacValidationFlag = ValidateFlag.Invalid;
                            Message = "HSN Code Not given. HSN Code is mandatory as per schema. "; item.ErrorMessage += Message;
                            AddErrorToValidationErrorList("HSN", "", "", "", Message, item.HsnSac, item.Description, item?.Rate ?? 0);
                        }
                        else
                        {
                            // The pattern allows 2 to 8 digits and nothing else: "12" and
                            // "12345678" pass, while "1", "123456789" and "9983.1" fail. The value
                            // is not trimmed first, so "9983 " fails here even though the newer
                            // duplicate rule trims it.
                            if (!Shared.checkPattern(item.HsnSac, "^[0-9]{2,8}$")) //gstncomm-68
                            {
                                DispDisclaimerResult = false; item.ctlUploadFlag = "V"; item.HsnSacValidationFlag = ValidateFlag.Invalid;
                                Message = "Invalid HSN. Give only numeric digit (minimum 2 maximum 8 digit). Remove any special character given. "; item.ErrorMessage += Message;
                                AddErrorToValidationErrorList("HSN", "", "", "", Message, item.HsnSac, item.Description, item?.Rate ?? 0);
                            }
                        }

                        // Unit errors pass 0 as the rate to the error list. An empty unit skips
                        // the list lookup and the services rules for this row.
                        if (string.IsNullOrEmpty(item.UnitOfMeasure))
                        {  //UQC: UNQ or UQC
                            DispDisclaimerResult = false;
                            item.ctlUploadFlag = "V";
                            item.UnitOfMeasureValidationFlag = ValidateFlag.Invalid;
                            Message = "Unit of Measurement Not Given. "; item.ErrorMessage += Message;
                            AddErrorToValidationErrorList("HSN", "", "", "", Message, item.HsnSac, item.Description, 0);
                        }
                        else
                        {
                            // The unit must equal a Code in SharedLists.UQCList exactly, letter
                            // case included. The services rules below run only after this lookup
                            // finds a match.
                            var count = SharedLists.UQCList.Where(x => x.Code == item.UnitOfMeasure).Count();

                            if (count == 0)
                            {//UQC: UNQ or UQC logic
                                DispDisclaimerResult = false; item.ctlUploadFlag = "V"; item.UnitOfMeasureValidationFlag = ValidateFlag.Invalid;
                                Message = "Invalid Unit of Measurement. "; item.ErrorMessage += Message;
                                AddErrorToValidationErrorList("HSN", "", "", "", Message, item.HsnSac, item.Description, 0);
                            }
                            else
                            {//gstrcomm-680

                                // The services rules apply only in the newer periods. They test
                                // the "99" prefix on the raw HSN, so they can fire next to an
                                // invalid-HSN message, for example for "99AB".
                                if ((FY == "2021-2022" && Month != "04") || Convert.ToInt16(FY.Substring(0, 4)) > 2021)
                                {
                                    // An HSN starting with "99" must use the unit "NA". This error
                                    // and the quantity error below can both be added to the same
                                    // row.
                                    if (!string.IsNullOrEmpty(item.HsnSac) && item.HsnSac.StartsWith("99") && item.UnitOfMeasure != "NA")
                                    {//UQC: UNQ or UQC logic
                                        DispDisclaimerResult = false; item.ctlUploadFlag = "V"; item.UnitOfMeasureValidationFlag = ValidateFlag.Invalid;
                                        Message = "Invalid Unit of Measurement. For Services i.e. HSN starts with 99 Unit of Measurement should be NA."; item.ErrorMessage += Message;
                                        AddErrorToValidationErrorList("HSN", "", "", "", Message, item.HsnSac, item.Description, item?.Rate ?? 0);
                                    }
                                    if (!string.IsNullOrEmpty(item.HsnSac) && item.HsnSac.StartsWith("99"))
                                    {
                                        // A null Quantity counts as 0 and passes. Only a value
                                        // above 0 is reported.
                                        if ((item.Quantity ?? 0) > 0)
                                        {
                                            DispDisclaimerResult = false; item.ctlUploadFlag = "V"; item.QuantityValidationFlag = ValidateFlag.Invalid;
                                            Message = "The Quantity entered is not valid. For Services i.e. HSN starts with 99 Quantity should be 0."; item.ErrorMessage += Message;
                                            AddErrorToValidationErrorList("HSN", "", "", "", Message, item.HsnSac, item.Description, item?.Rate ?? 0);
                                        }
                                    }
                                }
                            }


                        }

                        // AT – Rate of Tax
                        // Allowed rate values are 0, 0.1, 0.25, 1, 1.5, 3, 5, 7.5, 12, 18, 28, 40
                        if ((FY == "2021-2022" && Month != "04") || Convert.ToInt16(FY.Substring(0, 4)) > 2021)
                        {
                            // Rate is compared by exact equality against the twelve allowed
                            // values, so 18 passes and a computed 17.999 fails. The check runs
                            // only in the newer periods, so older periods accept any rate here.
                            if (!((item.Rate == 0) || (item.Rate == 0.1) || (item.Rate == 0.25) || (item.Rate == 1) || (item.Rate == 1.5)
                                || (item.Rate == 3) || (item.Rate == 5) || (item.Rate == 7.5) || (item.Rate == 12) || (item.Rate == 18)
                                || (item.Rate == 28) || (item.Rate == 40)))
                            {
                                DispDisclaimerResult = false; item.ctlUploadFlag = "V"; item.RateValidationFlag = ValidateFlag.Invalid;
                                Message = "Invalid Rate provided. Allowed rate values are 0, 0.1, 0.25, 1, 1.5, 3, 5, 7.5, 12, 18, 28, 40 "; item.ErrorMessage += Message;
                                AddErrorToValidationErrorList("HSN", "", "", "", Message, item.HsnSac, item.Description, item?.Rate ?? 0);
                            }
                        }

                    }

                    // After the loop, a failure anywhere so far, the mandatory check included,
                    // turns the HSN tab red and groups the grid for the current period by
                    // ctlUploadFlag. This keeps flagged rows apart from rows that passed.
                    if (DispDisclaimerResult == false)
                    {
                        TabHSN.Foreground = Brushes.Red;
                        // The same period test picks the grid: sfHSNSummaryNew for the newer
                        // periods and sfHSNSummary for older ones. Both branches must stay in step
                        // with the rule choice made inside the loop.
                        if ((FY == "2021-2022" && Month != "04") || Convert.ToInt16(FY.Substring(0, 4)) > 2021)
                        {
                            sfHSNSummaryNew.ShowGroupDropArea = true;
                            // With auto-expand off, every group stays collapsed except the one
                            // opened below.
                            sfHSNSummaryNew.AutoExpandGroups = false;
                            sfHSNSummaryNew.GroupColumnDescriptions.Clear();
                            sfHSNSummaryNew.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                            Group HSNGroup;
                            // Takes the group the view lists last and expands it. Clearing the
                            // column descriptions before adding one rebuilds the grouping each
                            // run, so repeated runs do not stack grouping columns.
                            HSNGroup = sfHSNSummaryNew.View.Groups[sfHSNSummaryNew.View.Groups.Count - 1] as Group;
                            sfHSNSummaryNew.ExpandGroup(HSNGroup);
                        }
                        else
                        {
                            // Older-period grid gets the same grouping as the branch above.
                            sfHSNSummary.ShowGroupDropArea = true;
                            sfHSNSummary.AutoExpandGroups = false;
                            sfHSNSummary.GroupColumnDescriptions.Clear();
                            sfHSNSummary.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                            Group HSNGroup;
                            HSNGroup = sfHSNSummary.View.Groups[sfHSNSummary.View.Groups.Count - 1] as Group;
                            sfHSNSummary.ExpandGroup(HSNGroup);
                        }
                    }
                    // When nothing has failed so far, the tab turns black again and the grouping
                    // is removed, so the grid shows a flat list.
                    if (DispDisclaimerResult == true)
                    {
                        TabHSN.Foreground = Brushes.Black;
                        if ((FY == "2021-2022" && Month != "04") || Convert.ToInt16(FY.Substring(0, 4)) > 2021)
                            sfHSNSummaryNew.GroupColumnDescriptions.Clear();
                        else
                            sfHSNSummary.GroupColumnDescriptions.Clear();
                    }
                }

                // Second copy of the split-summary test at the top. When it holds, the B2B and B2C
                // summaries are checked row by row with the same rules as the plain HSN list,
                // except the 30-character description limit, which these passes do not apply.
                if (
                (
                Convert.ToInt16(FY.Substring(0, 4)) > 2024 &&
                FilingPeriod != "042025" && IsHSNBifurcationInR1andR1AImplementedInProduction
                )
                || ((GstSession?.ApiSetting?.ASPName?.ToUpper()?.Contains("SANDBOX") ?? false) // to handle test scenario
                    && ((FY == "2023-2024" && Month != "04" && Month != "05" && Month != "06")
                    || Convert.ToInt16(FY.Substring(0, 4)) > 2023)))
                {
                        // Runs only when the B2B summary holds at least one row. An empty summary
                        // was covered by the mandatory rule above.
                        if (DataSource?.HsnB2BSummary?.Count > 0)
                        {
                            // Same reset-then-check loop as the plain HSN pass, with every error
                            // filed under "HSNB2B". Duplicates are searched only within the B2B
                            // summary, so a row equal to one in the B2C summary is not a clash.
                            foreach (var item in DataSource.HsnB2BSummary.Where(x => x.ctlUploadFlag != "U"))
                            {
                                string Message = "";

                                item.ErrorMessage = "";
                                item.ActionFlagValidationFlag = 0;
                                item.DescriptionValidationFlag = 0;
                                item.RateValidationFlag = 0;
                                item.HsnSacValidationFlag = 0;
                                item.QuantityValidationFlag = 0;
                                item.SNoValidationFlag = 0;
                                item.TaxableValueValidationFlag = 0;
                                item.TotalValueValidationFlag = 0;
                                item.UnitOfMeasureValidationFlag = 0;
                                item.ctlUploadFlag = "";


                                // In save mode the B2B row's ActionFlag is blanked, as in the HSN
                                // pass.
                                if ((DataSource.ViewMode.Contains("Save"))) { item.ActionFlag = ""; }

                                if (item.SNo == 0)
                                {
                                    DispDisclaimerResult = false; item.ctlUploadFlag = "V"; item.SNoValidationFlag = ValidateFlag.Invalid;
                                    Message = "Serial No. Not provided. "; item.ErrorMessage += Message;
                                    AddErrorToValidationErrorList("HSNB2B", "", "", "", Message, item.HsnSac, item.Description, item?.Rate ?? 0);
                                }
                                // Serial numbers must be unique only within this summary. The
                                // count again includes the row itself.
                                if (DataSource.HsnB2BSummary.Where(x => x.SNo == item.SNo).Count() > 1)
                                {
                                    DispDisclaimerResult = false; item.ctlUploadFlag = "V"; item.SNoValidationFlag = ValidateFlag.Invalid;
                                    Message = "Duplicate Serial No. given. "; item.ErrorMessage += Message;
                                    AddErrorToValidationErrorList("HSNB2B", "", "", "", Message, item.HsnSac, item.Description, item?.Rate ?? 0);
                                }

                                // The period test chooses between the Rate-based and the
                                // Description-based duplicate rule, as in the HSN pass.
                                if ((FY == "2021-2022" && Month != "04") || Convert.ToInt16(FY.Substring(0, 4)) > 2021)
                                {
                                    if (!string.IsNullOrEmpty(item.HsnSac))
                                    {  //~HSN of same Rate but Multiple UQC not allowed in GSTN
                                        if (DataSource.HsnB2BSummary.Where(x => !string.IsNullOrEmpty(x.HsnSac) && x.HsnSac.Trim() == item.HsnSac.Trim() && x.Rate == item.Rate && x.UnitOfMeasure == item.UnitOfMeasure).Count() > 1)
                                        {
                                            DispDisclaimerResult = false; item.ctlUploadFlag = "V"; item.HsnSacValidationFlag = ValidateFlag.Invalid;
                                            item.RateValidationFlag = ValidateFlag.Invalid; item.UnitOfMeasureValidationFlag = ValidateFlag.Invalid;
                                            Message = "Duplicate Entry for HSN, Rate and Unit of Measurement. Do the Consolidate Entry. "; item.ErrorMessage += Message;
                                            AddErrorToValidationErrorList("HSNB2B", "", "", "", Message, item.HsnSac, item.Description, item?.Rate ?? 0);
                                        }
                                    }
                                }
                                else
                                {
                                    if (!string.IsNullOrEmpty(item.HsnSac))
                                    {
                                        if (DataSource.HsnB2BSummary.Where(x => !string.IsNullOrEmpty(x.HsnSac) && x.HsnSac == item.HsnSac && x.Description == item.Description && x.UnitOfMeasure == item.UnitOfMeasure).Count() > 1)
                                        {
                                            DispDisclaimerResult = false; item.ctlUploadFlag = "V"; item.HsnSacValidationFlag = ValidateFlag.Invalid;
                                            item.DescriptionValidationFlag = ValidateFlag.Invalid; item.UnitOfMeasureValidationFlag = ValidateFlag.Invalid;
                                            Message = "Duplicate Entry for HSN, Description and Unit of Measurement. Do the Consolidate Entry. "; item.ErrorMessage += Message;
                                            AddErrorToValidationErrorList("HSNB2B", "", "", "", Message, item.HsnSac, item.Description, item?.Rate ?? 0);
                                        }
                                    }
                                }

                                // A blank HSN is an error on its own and skips the digit pattern.
                                // A non-blank HSN must still be 2 to 8 digits with nothing else.
                                if (string.IsNullOrEmpty(item.HsnSac))
                                {
                                    DispDisclaimerResult = false; item.ctlUploadFlag = "V"; item.HsnSacValidationFlag = ValidateFlag.Invalid;
                                    Message = "HSN Code Not given. HSN Code is mandatory as per schema. "; item.ErrorMessage += Message;
                                    AddErrorToValidationErrorList("HSNB2B", "", "", "", Message, item.HsnSac, item.Description, item?.Rate ?? 0);
                                }
                                else
                                {
                                    if (!Shared.checkPattern(item.HsnSac, "^[0-9]{2,8}$")) //gstncomm-68
                                    {
                                        DispDisclaimerResult = false; item.ctlUploadFlag = "V"; item.HsnSacValidationFlag = ValidateFlag.Invalid;
                                        Message = "Invalid HSN. Give only numeric digit (minimum 2 maximum 8 digit). Remove any special character given. "; item.ErrorMessage += Message;
                                        AddErrorToValidationErrorList("HSNB2B", "", "", "", Message, item.HsnSac, item.Description, item?.Rate ?? 0);
                                    }
                                }

                                if (string.IsNullOrEmpty(item.UnitOfMeasure))
                                {  //UQC: UNQ or UQC
                                    DispDisclaimerResult = false;
                                    item.ctlUploadFlag = "V";
                                    item.UnitOfMeasureValidationFlag = ValidateFlag.Invalid;
                                    Message = "Unit of Measurement Not Given. "; item.ErrorMessage += Message;
                                    AddErrorToValidationErrorList("HSNB2B", "", "", "", Message, item.HsnSac, item.Description, 0);
                                }
                                else
                                {
                                    // The unit must match a SharedLists.UQCList code before the
                                    // services rules for a "99" HSN are tried.
                                    var count = SharedLists.UQCList.Where(x => x.Code == item.UnitOfMeasure).Count();

                                    if (count == 0)
                                    {//UQC: UNQ or UQC logic
                                        DispDisclaimerResult = false; item.ctlUploadFlag = "V"; item.UnitOfMeasureValidationFlag = ValidateFlag.Invalid;
                                        Message = "Invalid Unit of Measurement. "; item.ErrorMessage += Message;
                                        AddErrorToValidationErrorList("HSNB2B", "", "", "", Message, item.HsnSac, item.Description, 0);
                                    }
                                    else
                                    {
                                        //gstrcomm-680

                                        if ((FY == "2021-2022" && Month != "04") || Convert.ToInt16(FY.Substring(0, 4)) > 2021)
                                        {
                                            // For a B2B services HSN starting with "99", the unit
                                            // must be "NA" and Quantity must not be above 0. Both
                                            // errors can land on one row.
                                            if (!string.IsNullOrEmpty(item.HsnSac) && item.HsnSac.StartsWith("99") && item.UnitOfMeasure != "NA")
                                            {//UQC: UNQ or UQC logic
                                                DispDisclaimerResult = false; item.ctlUploadFlag = "V"; item.UnitOfMeasureValidationFlag = ValidateFlag.Invalid;
                                                Message = "Invalid Unit of Measurement. For Services i.e. HSN starts with 99 Unit of Measurement should be NA."; item.ErrorMessage += Message;
                                                AddErrorToValidationErrorList("HSNB2B", "", "", "", Message, item.HsnSac, item.Description, item?.Rate ?? 0);
                                            }
                                            if (!string.IsNullOrEmpty(item.HsnSac) && item.HsnSac.StartsWith("99"))
                                            {
                                                if ((item.Quantity ?? 0) > 0)
                                                {
                                                    DispDisclaimerResult = false; item.ctlUploadFlag = "V"; item.QuantityValidationFlag = ValidateFlag.Invalid;
                                                    Message = "The Quantity entered is not valid. For Services i.e. HSN starts with 99 Quantity should be 0."; item.ErrorMessage += Message;
                                                    AddErrorToValidationErrorList("HSNB2B", "", "", "", Message, item.HsnSac, item.Description, item?.Rate ?? 0);
                                                }
                                            }
                                        }
                                    }


                                }

                                // AT – Rate of Tax
                                // Allowed rate values are 0, 0.1, 0.25, 1, 1.5, 3, 5, 7.5, 12, 18, 28, 40
                                if ((FY == "2021-2022" && Month != "04") || Convert.ToInt16(FY.Substring(0, 4)) > 2021)
                                {
                                    // The same twelve allowed values, matched exactly, and applied
                                    // only in the newer periods.
                                    if (!((item.Rate == 0) || (item.Rate == 0.1) || (item.Rate == 0.25) || (item.Rate == 1) || (item.Rate == 1.5)
                                   || (item.Rate == 3) || (item.Rate == 5) || (item.Rate == 7.5) || (item.Rate == 12) || (item.Rate == 18)
                                   || (item.Rate == 28) || (item.Rate == 40)))
                                    {
                                        DispDisclaimerResult = false; item.ctlUploadFlag = "V"; item.RateValidationFlag = ValidateFlag.Invalid;
                                        Message = "Invalid Rate provided. Allowed rate values are 0, 0.1, 0.25, 1, 1.5, 3, 5, 7.5, 12, 18, 28 ,40"; item.ErrorMessage += Message;
                                        AddErrorToValidationErrorList("HSNB2B", "", "", "", Message, item.HsnSac, item.Description, item?.Rate ?? 0);
                                    }
                                }

                            }
                            // DispDisclaimerResult still carries failures from the mandatory check
                            // and the HSN pass. This turns both the HSN and HSN-B2B tabs red and
                            // groups the B2B grid whenever any check so far failed, not only a B2B
                            // one.
                            if (DispDisclaimerResult == false)
                            {
                                TabHSN.Foreground = Brushes.Red;
                                TabHSNB2B.Foreground = Brushes.Red;
                                sfHSNB2BSummaryNew.ShowGroupDropArea = true;
                                sfHSNB2BSummaryNew.AutoExpandGroups = false;
                                sfHSNB2BSummaryNew.GroupColumnDescriptions.Clear();
                                sfHSNB2BSummaryNew.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                                Group HSNB2BGroup;
                                HSNB2BGroup = sfHSNB2BSummaryNew.View.Groups[sfHSNB2BSummaryNew.View.Groups.Count - 1] as Group;
                                sfHSNB2BSummaryNew.ExpandGroup(HSNB2BGroup);
                            }
                            // Reached only when no check in any step so far has failed, so turning
                            // the HSN tab black here cannot hide an earlier failure.
                            if (DispDisclaimerResult == true)
                            {
                                TabHSN.Foreground = Brushes.Black;
                                TabHSNB2B.Foreground = Brushes.Black;
                                // Only the B2B grid is ungrouped here, and no older-period variant
                                // of this grid is involved.
                                sfHSNB2BSummaryNew.GroupColumnDescriptions.Clear();
                            }
                        }

                        // The B2C pass mirrors the B2B pass: errors are filed under "HSNB2C", and
                        // duplicates are searched only within the B2C summary.
                        if (DataSource?.HsnB2CSummary?.Count > 0)
                        {
                            foreach (var item in DataSource.HsnB2CSummary.Where(x => x.ctlUploadFlag != "U"))
                            {
                                string Message = "";

                                item.ErrorMessage = "";
                                item.ActionFlagValidationFlag = 0;
                                item.DescriptionValidationFlag = 0;
                                item.RateValidationFlag = 0;
                                item.HsnSacValidationFlag = 0;
                                item.QuantityValidationFlag = 0;
                                item.SNoValidationFlag = 0;
                                item.TaxableValueValidationFlag = 0;
                                item.TotalValueValidationFlag = 0;
                                item.UnitOfMeasureValidationFlag = 0;
                                item.ctlUploadFlag = "";

                                if ((DataSource.ViewMode.Contains("Save"))) { item.ActionFlag = ""; }

                                if (item.SNo == 0)
                                {
                                    DispDisclaimerResult = false; item.ctlUploadFlag = "V"; item.SNoValidationFlag = ValidateFlag.Invalid;
                                    Message = "Serial No. Not provided. "; item.ErrorMessage += Message;
                                    AddErrorToValidationErrorList("HSNB2C", "", "", "", Message, item.HsnSac, item.Description, item?.Rate ?? 0);
                                }
                                // Serial numbers are checked per summary, so the same SNo can
                                // appear once in B2B and once in B2C without an error.
                                if (DataSource.HsnB2CSummary.Where(x => x.SNo == item.SNo).Count() > 1)
                                {
                                    DispDisclaimerResult = false; item.ctlUploadFlag = "V"; item.SNoValidationFlag = ValidateFlag.Invalid;
                                    Message = "Duplicate Serial No. given. "; item.ErrorMessage += Message;
                                    AddErrorToValidationErrorList("HSNB2C", "", "", "", Message, item.HsnSac, item.Description, item?.Rate ?? 0);
                                }


                                // The duplicate rule is chosen by period exactly as in the other
                                // two passes, and only rows of the B2C summary are compared.
                                if ((FY == "2021-2022" && Month != "04") || Convert.ToInt16(FY.Substring(0, 4)) > 2021)
                                {
                                    if (!string.IsNullOrEmpty(item.HsnSac))
                                    {  //~HSN of same Rate but Multiple UQC not allowed in GSTN
                                        if (DataSource.HsnB2CSummary.Where(x => !string.IsNullOrEmpty(x.HsnSac) && x.HsnSac.Trim() == item.HsnSac.Trim() && x.Rate == item.Rate && x.UnitOfMeasure == item.UnitOfMeasure).Count() > 1)
                                        {
                                            DispDisclaimerResult = false; item.ctlUploadFlag = "V"; item.HsnSacValidationFlag = ValidateFlag.Invalid;
                                            item.RateValidationFlag = ValidateFlag.Invalid; item.UnitOfMeasureValidationFlag = ValidateFlag.Invalid;
                                            Message = "Duplicate Entry for HSN, Rate and Unit of Measurement. Do the Consolidate Entry. "; item.ErrorMessage += Message;
                                            AddErrorToValidationErrorList("HSNB2C", "", "", "", Message, item.HsnSac, item.Description, item?.Rate ?? 0);
                                        }
                                    }
                                }
                                else
                                {
                                    if (!string.IsNullOrEmpty(item.HsnSac))
                                    {
                                        if (DataSource.HsnB2CSummary.Where(x => !string.IsNullOrEmpty(x.HsnSac) && x.HsnSac == item.HsnSac && x.Description == item.Description && x.UnitOfMeasure == item.UnitOfMeasure).Count() > 1)
                                        {
                                            DispDisclaimerResult = false; item.ctlUploadFlag = "V"; item.HsnSacValidationFlag = ValidateFlag.Invalid;
                                            item.DescriptionValidationFlag = ValidateFlag.Invalid; item.UnitOfMeasureValidationFlag = ValidateFlag.Invalid;
                                            Message = "Duplicate Entry for HSN, Description and Unit of Measurement. Do the Consolidate Entry. "; item.ErrorMessage += Message;
                                            AddErrorToValidationErrorList("HSNB2C", "", "", "", Message, item.HsnSac, item.Description, item?.Rate ?? 0);
                                        }
                                    }
                                }

                                if (string.IsNullOrEmpty(item.HsnSac))
                                {
                                    DispDisclaimerResult = false; item.ctlUploadFlag = "V"; item.HsnSacValidationFlag = ValidateFlag.Invalid;
                                    Message = "HSN Code Not given. HSN Code is mandatory as per schema. "; item.ErrorMessage += Message;
                                    AddErrorToValidationErrorList("HSNB2C", "", "", "", Message, item.HsnSac, item.Description, item?.Rate ?? 0);
                                }
                                else
                                {
                                    if (!Shared.checkPattern(item.HsnSac, "^[0-9]{2,8}$")) //gstncomm-68
                                    {
                                        DispDisclaimerResult = false; item.ctlUploadFlag = "V"; item.HsnSacValidationFlag = ValidateFlag.Invalid;
                                        Message = "Invalid HSN. Give only numeric digit (minimum 2 maximum 8 digit). Remove any special character given. "; item.ErrorMessage += Message;
                                        AddErrorToValidationErrorList("HSNB2C", "", "", "", Message, item.HsnSac, item.Description, item?.Rate ?? 0);
                                    }
                                }

                                if (string.IsNullOrEmpty(item.UnitOfMeasure))
                                {  //UQC: UNQ or UQC
                                    DispDisclaimerResult = false;
                                    item.ctlUploadFlag = "V";
                                    item.UnitOfMeasureValidationFlag = ValidateFlag.Invalid;
                                    Message = "Unit of Measurement Not Given. "; item.ErrorMessage += Message;
                                    AddErrorToValidationErrorList("HSNB2C", "", "", "", Message, item.HsnSac, item.Description, 0);
                                }
                                else
                                {
                                    // The unit must appear in SharedLists.UQCList. The services
                                    // rules for an HSN beginning with "99" run only after that
                                    // lookup succeeds.
                                    var count = SharedLists.UQCList.Where(x => x.Code == item.UnitOfMeasure).Count();

                                    if (count == 0)
                                    {//UQC: UNQ or UQC logic
                                        DispDisclaimerResult = false; item.ctlUploadFlag = "V"; item.UnitOfMeasureValidationFlag = ValidateFlag.Invalid;
                                        Message = "Invalid Unit of Measurement. "; item.ErrorMessage += Message;
                                        AddErrorToValidationErrorList("HSNB2C", "", "", "", Message, item.HsnSac, item.Description, 0);
                                    }
                                    else
                                    {
                                        //gstrcomm-680

                                        if ((FY == "2021-2022" && Month != "04") || Convert.ToInt16(FY.Substring(0, 4)) > 2021)
                                        {
                                            if (!string.IsNullOrEmpty(item.HsnSac) && item.HsnSac.StartsWith("99") && item.UnitOfMeasure != "NA")
                                            {//UQC: UNQ or UQC logic
                                                DispDisclaimerResult = false; item.ctlUploadFlag = "V"; item.UnitOfMeasureValidationFlag = ValidateFlag.Invalid;
                                                Message = "Invalid Unit of Measurement. For Services i.e. HSN starts with 99 Unit of Measurement should be NA."; item.ErrorMessage += Message;
                                                AddErrorToValidationErrorList("HSNB2C", "", "", "", Message, item.HsnSac, item.Description, item?.Rate ?? 0);
                                            }
                                            if (!string.IsNullOrEmpty(item.HsnSac) && item.HsnSac.StartsWith("99"))
                                            {
                                                if ((item.Quantity ?? 0) > 0)
                                                {
                                                    DispDisclaimerResult = false; item.ctlUploadFlag = "V"; item.QuantityValidationFlag = ValidateFlag.Invalid;
                                                    Message = "The Quantity entered is not valid. For Services i.e. HSN starts with 99 Quantity should be 0."; item.ErrorMessage += Message;
                                                    AddErrorToValidationErrorList("HSNB2C", "", "", "", Message, item.HsnSac, item.Description, item?.Rate ?? 0);
                                                }
                                            }
                                        }
                                    }
                                }

                                // AT – Rate of Tax
                                // Allowed rate values are 0, 0.1, 0.25, 1, 1.5, 3, 5, 7.5, 12, 18, 28, 40
                                if ((FY == "2021-2022" && Month != "04") || Convert.ToInt16(FY.Substring(0, 4)) > 2021)
                                {
                                    // Rate must match one of the twelve allowed values exactly,
                                    // and only in the newer periods.
                                    if (!((item.Rate == 0) || (item.Rate == 0.1) || (item.Rate == 0.25) || (item.Rate == 1) || (item.Rate == 1.5)
                                   || (item.Rate == 3) || (item.Rate == 5) || (item.Rate == 7.5) || (item.Rate == 12) || (item.Rate == 18)
                                   || (item.Rate == 28) || (item.Rate == 40)))
                                    {
                                        DispDisclaimerResult = false; item.ctlUploadFlag = "V"; item.RateValidationFlag = ValidateFlag.Invalid;
                                        Message = "Invalid Rate provided. Allowed rate values are 0, 0.1, 0.25, 1, 1.5, 3, 5, 7.5, 12, 18, 28, 40 "; item.ErrorMessage += Message;
                                        AddErrorToValidationErrorList("HSNB2C", "", "", "", Message, item.HsnSac, item.Description, item?.Rate ?? 0);
                                    }
                                }
                            }
                            // By now the flag reflects the mandatory check and all earlier passes,
                            // so any failure in them also turns the HSN-B2C tab red and groups
                            // this grid.
                            if (DispDisclaimerResult == false)
                            {
                                TabHSN.Foreground = Brushes.Red;
                                TabHSNB2C.Foreground = Brushes.Red;
                                sfHSNB2CSummaryNew.ShowGroupDropArea = true;
                                sfHSNB2CSummaryNew.AutoExpandGroups = false;
                                sfHSNB2CSummaryNew.GroupColumnDescriptions.Clear();
                                sfHSNB2CSummaryNew.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                                Group HSNB2CGroup;
                                HSNB2CGroup = sfHSNB2CSummaryNew.View.Groups[sfHSNB2CSummaryNew.View.Groups.Count - 1] as Group;
                                sfHSNB2CSummaryNew.ExpandGroup(HSNB2CGroup);
                            }
                            // Reached only when nothing failed in any step, which leaves all three
                            // tabs black.
                            if (DispDisclaimerResult == true)
                            {
                                TabHSN.Foreground = Brushes.Black;
                                TabHSNB2C.Foreground = Brushes.Black;
                                sfHSNB2CSummaryNew.GroupColumnDescriptions.Clear();
                            }
                        }
                }
            }
            catch (Exception Ex) { Logger.DBError(Ex, ProgressPanel); }
        }
    }
}
