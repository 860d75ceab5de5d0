/*
 * Checks every B2B invoice row of the GSTR-1A upload grid that is not marked "U" before upload,
 * and marks the failures both on the row and in a shared error list. ValidateB2B first clears each
 * row's per-field flags, then runs checks on the receiver GSTIN, e-commerce GSTIN, duplicate
 * invoices, dates against FilingPeriod and RegistrationDate, invoice number format, POS, reverse
 * charge, type, values, rate grouping and the IGST versus CGST/SGST split. A failed check sets the
 * field flag to 2, sets ctlUploadFlag to "V", appends text to ErrorMessage and calls
 * AddErrorToValidationErrorList. Once the loop ends, a failed run turns the tabs red and groups
 * the sfb2binv grid by ctlUploadFlag; a clean run clears the grouping.
 */
#pragma warning disable 105
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Media;
using Syncfusion.Data;
using EvviTo.API;
using EvviTo.Controls.Common;
using EvviTo.Core;
using Application = System.Windows.Forms.Application;
using Brushes = System.Windows.Media.Brushes;
using Color = System.Windows.Media.Color;
using ComboBoxItem = System.Windows.Controls.ComboBoxItem;
using DataTable = System.Data.DataTable;
using Path = System.IO.Path;
using Point = System.Drawing.Point;
using UserControl = System.Windows.Controls.UserControl;
#pragma warning restore 105

namespace EvviTo.Controls.GSTR {
    public partial class GSTR1AUpload : ApiUCBase {
		/// <summary>
		/// Exceptions are caught and sent to Logger.DBError instead of being thrown, so a failure
		/// part way through (for example a FilingPeriod that does not parse) leaves earlier rows
		/// flagged and later rows untouched, and no grouping is applied.
		/// </summary>
		public async Task ValidateB2B() {
			  try {
                // Awaiting a short delay returns control to the UI thread's dispatcher before the
                // long loop starts, so pending screen updates can be drawn first.
                await Task.Delay(100);
                // Becomes false on the first failed check of any row and decides, after the loop,
                // whether the grid is grouped and the tabs turned red.
                bool blnValid = true;
                // The total count includes rows marked "U", so a list of only uploaded rows still
                // enters the loop, which then processes nothing and ends with blnValid still true.
                int ds = DataSource?.B2BInvs?.Count ?? 0;
                int CurrentRecord = 0;
                TabB2B.Foreground = Brushes.Black;
                // Any grouping left over from an earlier run is removed before row flags change,
                // so the grid does not regroup while rows are edited.
                if (sfb2binv.GroupColumnDescriptions != null && sfb2binv.GroupColumnDescriptions.Count > 0)
                {
                    sfb2binv.GroupColumnDescriptions.Clear();
                }
                if (ds > 0) {
                    // Rows with ctlUploadFlag "U" are skipped, but the duplicate and consistency
                    // queries below still count them, because they search the whole B2BInvs list.
                    foreach (var item in DataSource?.B2BInvs?.Where(x => x.ctlUploadFlag != "U")) {
                        string ErrMsg = "";
                        CurrentRecord++;
                        // A CTIN flag of 1 means an earlier check passed, and it is kept so the
                        // check-digit test below is not repeated. Any other value is reset to 0.
                        if (item.CtinValidationFlag != 1) {
                            item.CtinValidationFlag = 0;
                        }
                        item.CGSTAmtValidationFlag = 0;
                        // The ETIN flag follows the same rule: 1 is kept and skips the pattern
                        // test, anything else starts again at 0.
                        if (item.EcomCTINValidationFlag != 1) {
                            item.EcomCTINValidationFlag = 0;
                        }
                        item.IGSTAmtValidationFlag = 0;
                        item.InvCessAmtValidationFlag = 0;
                        item.InvoiceDateValidationFlag = 0;
                        item.InvoiceNumValidationFlag = 0;
                        item.InvoiceTypeValidationFlag = 0;
                        item.InvoiceValueValidationFlag = 0;
                        item.POSValidationFlag = 0;
                        item.RateValidationFlag = 0;
                        item.ReverseChargeValidationFlag = 0;
                        item.SGSTAmtValidationFlag = 0;
                        item.TaxableValueValidationFlag = 0;
                        item.ErrorMessage = "";
                        // Clearing the flag to "" means a row that passes every check ends with an
                        // empty ctlUploadFlag, while each failure below sets it to "V".
                        item.ctlUploadFlag = "";
						// ActionFlag is cleared only when the view mode text contains "Save"; in
						// other modes it is left as it is.
						if(DataSource.ViewMode.Contains("Save")) {
						    item.ActionFlag = "";
						}
                        if (!string.IsNullOrEmpty(item.CTIN)) {
                            // A receiver GSTIN equal to the supplier's own GSTIN is rejected even
                            // if its check digit is valid.
                            if (item.CTIN == GSTIN) {
                                item.CtinValidationFlag = 2;
                                item.ctlUploadFlag = "V";
                                ErrMsg = "Receiver GSTIN can not be same as Supplier GSTIN. ";
                            }
                            if (item.CtinValidationFlag != 1) {
                                // GSTINValidator.validGstinWithCheckDigit decides validity. On
                                // success the flag becomes 1, so later runs skip this test for the
                                // row.
                                if (GSTINValidator.validGstinWithCheckDigit(item.CTIN.ToString().Trim())) {
                                    item.CtinValidationFlag = 1;
                                }
                                else {
                                    item.ctlUploadFlag = "V";
                                    item.CtinValidationFlag = 2;
                                    ErrMsg = "Invalid GSTIN. ";
                                }
                            }
                        }
                        else {
                            item.ctlUploadFlag = "V";
                            item.CtinValidationFlag = 2;
                            ErrMsg = "Invalid GSTIN. ";
                        }
                        // The GSTIN message is written and logged only once, after both GSTIN
                        // checks, and ErrMsg holds whichever of their messages was set last.
                        if (item.ctlUploadFlag == "V") {
                            item.ErrorMessage = item.ErrorMessage + ErrMsg;
                            blnValid = false;
                            AddErrorToValidationErrorList("B2B", item.CTIN, item.InvoiceNum, item.POS, ErrMsg);
                        }

                        if (!string.IsNullOrEmpty(item.EcomCTIN)) {
                            if (item.EcomCTINValidationFlag != 1) {
                                // The ETIN must contain 2 digits, 5 letters, 4 digits, a letter,
                                // one character from 1-9 or A-Z, the letter C and one more
                                // alphanumeric. The pattern has no ^ or $ anchors, so the separate
                                // Length > 15 test bounds the whole value.
                                if (!Shared.checkPattern(item.EcomCTIN, "[0-9]{2}[a-zA-Z]{5}[0-9]{4}[a-zA-Z]{1}[1-9A-Za-z]{1}[C]{1}[0-9a-zA-Z]{1}") || item.EcomCTIN.Length > 15) {
                                    blnValid = false;
                                    item.ctlUploadFlag = "V";
                                    item.EcomCTINValidationFlag = 2;
                                    ErrMsg = "Invalid ETIN. ";
                                    item.ErrorMessage = item.ErrorMessage + ErrMsg;
									AddErrorToValidationErrorList("B2B", item.CTIN, item.InvoiceNum, item.POS, ErrMsg);
                                }
                            }
                        }

                        // First duplicate test: a row is flagged when more than one row shares its
                        // CTIN, invoice number, Rate and InvoiceValue. Rows with an empty CTIN or
                        // invoice number never match here.
                        int? i = DataSource?.B2BInvs?.Where(x => !string.IsNullOrEmpty(x.CTIN) && x.CTIN == item.CTIN && !string.IsNullOrEmpty(x.InvoiceNum) && x.InvoiceNum == item.InvoiceNum && x.Rate == item.Rate && x.InvoiceValue == item.InvoiceValue)?.Count();
                        if ((i.HasValue ? i.GetValueOrDefault() : 0) > 1) {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.InvoiceNumValidationFlag = 2;
                            ErrMsg = "Duplicate Invoice No. ";
                            item.ErrorMessage = item.ErrorMessage + ErrMsg;
							AddErrorToValidationErrorList("B2B", item.CTIN, item.InvoiceNum, item.POS, ErrMsg);
                        }
                        else {
                            // Reached only when the first test passes. It counts distinct (CTIN,
                            // InvoiceNum) pairs among rows with this invoice number, so the same
                            // number used for two different receivers gives 2 and is flagged.
                            i = DataSource?.B2BInvs?.Where(x => x.InvoiceNum == item.InvoiceNum).Select(x => new { x.CTIN, x.InvoiceNum }).Distinct()?.Count();
                            if ((i.HasValue ? i.GetValueOrDefault() : 0) > 1) {
                                blnValid = false;
                                item.ctlUploadFlag = "V";
                                item.InvoiceNumValidationFlag = 2;
                                ErrMsg = "Duplicate Invoice No. ";
                                item.ErrorMessage = item.ErrorMessage + ErrMsg;
								AddErrorToValidationErrorList("B2B", item.CTIN, item.InvoiceNum, item.POS, ErrMsg);
                            }
                            else {
                                // Adding POS to the distinct key catches one invoice number with
                                // one receiver but two places of supply, e.g. rows (R1, INV1, 27)
                                // and (R1, INV1, 29) give 2 distinct keys.
                                i = DataSource?.B2BInvs?.Where(x => x.InvoiceNum == item.InvoiceNum).Select(x => new { x.CTIN,x.InvoiceNum,x.POS }).Distinct()?.Count();
                                        if ((i.HasValue ? i.GetValueOrDefault() : 0) > 1) {
                                    blnValid = false;
                                    item.ctlUploadFlag = "V";
                                    item.InvoiceNumValidationFlag = 2;
                                            ErrMsg = "Duplicate Invoice No. POS / Place of supply must be same for same invoice number.";
                                    item.ErrorMessage = item.ErrorMessage + ErrMsg;
									AddErrorToValidationErrorList("B2B", item.CTIN, item.InvoiceNum, item.POS, ErrMsg);
                                }
                            }
                        }


                        if (item.InvoiceDate == null) {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.InvoiceDateValidationFlag = 2;
                            ErrMsg = "Invoice Date Not Given. ";
                            item.ErrorMessage = item.ErrorMessage + ErrMsg;
							AddErrorToValidationErrorList("B2B", item.CTIN, item.InvoiceNum, item.POS, ErrMsg);
                        }
                        else {
                            // FilingPeriod is read as MMYYYY: characters 0–1 give the month and
                            // 2–5 the year. For "032024" the limit is 31 March 2024, the last day
                            // from DaysInMonth, and any later invoice date fails.
                            if(item.InvoiceDate > new DateTime(Convert.ToInt16(FilingPeriod.Substring(2, 4)), Convert.ToInt16(FilingPeriod.Substring(0, 2)), DateTime.DaysInMonth(Convert.ToInt16(FilingPeriod.Substring(2, 4)), Convert.ToInt16(FilingPeriod.Substring(0, 2))))) {
                                blnValid = false;
                                item.ctlUploadFlag = "V";
                                item.InvoiceDateValidationFlag = 2;
                                ErrMsg = "Invoice Date should not greater than return period. ";
                                item.ErrorMessage = item.ErrorMessage + ErrMsg;
								AddErrorToValidationErrorList("B2B", item.CTIN, item.InvoiceNum, item.POS, ErrMsg);
                            }
                            // The lower limit is the first day of the filing month less 18 months.
                            // For "032024" that is 1 September 2022, and earlier dates fail.
                            if (item.InvoiceDate < new DateTime(Convert.ToInt16(FilingPeriod.Substring(2, 4)), Convert.ToInt16(FilingPeriod.Substring(0, 2)), 1).AddMonths(-18)) {
                                blnValid = false;
                                item.ctlUploadFlag = "V";
                                item.InvoiceDateValidationFlag = 2;
                                ErrMsg = "Invoice Date should not be 18 months older. ";
                                item.ErrorMessage = item.ErrorMessage + ErrMsg;
                                AddErrorToValidationErrorList("B2B", item.CTIN, item.InvoiceNum, item.POS, ErrMsg);
                            }
                            // The registration date check runs only when Shared.CheckDate accepts
                            // RegistrationDate, so a missing or unparsable date skips it instead
                            // of throwing in DateTime.Parse.
                            if (Shared.CheckDate(RegistrationDate)) {
                                if (item.InvoiceDate < DateTime.Parse(RegistrationDate)) {
                                    blnValid = false;
                                    item.ctlUploadFlag = "V";
                                    item.InvoiceDateValidationFlag = 2;
                                    ErrMsg = "Invoice date must be after Registration Date of Supplier GSTIN. ";
                                    item.ErrorMessage = item.ErrorMessage + ErrMsg;
									AddErrorToValidationErrorList("B2B", item.CTIN, item.InvoiceNum, item.POS, ErrMsg);
                                }
                            }
                        }
                        

                        if (string.IsNullOrEmpty(item.InvoiceNum)) {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.InvoiceNumValidationFlag = 2;
                            ErrMsg = "Invoice No. Not Given. ";
                            item.ErrorMessage = item.ErrorMessage + ErrMsg;
							AddErrorToValidationErrorList("B2B", item.CTIN, item.InvoiceNum, item.POS, ErrMsg);
                        }
                        else {
                            // Only letters, digits, '-' and '/' are allowed, at least one
                            // character and at most 16. "INV/24-001" passes, while "INV 001" fails
                            // because of the space.
                            if (!Shared.checkPattern(item.InvoiceNum, "^[a-zA-Z0-9-/]+$") || item.InvoiceNum.Length > 16) {
                                blnValid = false;
                                item.ctlUploadFlag = "V";
                                item.InvoiceNumValidationFlag = 2;
                                ErrMsg = "Invalid Invoice No. No Special character allowed except - and /. Don't give space. Max length 16. ";
                                item.ErrorMessage = item.ErrorMessage + ErrMsg;
								AddErrorToValidationErrorList("B2B", item.CTIN, item.InvoiceNum, item.POS, ErrMsg);
                            }
                        }
                        if (string.IsNullOrEmpty(item.POS)) {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.POSValidationFlag = 2;
                            ErrMsg = "POS Not Given. ";
                            item.ErrorMessage = item.ErrorMessage + ErrMsg;
							AddErrorToValidationErrorList("B2B", item.CTIN, item.InvoiceNum, item.POS, ErrMsg);
                        }
                        else {
                            // POS must equal the Code of some entry in SharedLists.StateCodeList;
                            // a value not in that list is treated like a missing one.
                            if ((SharedLists.StateCodeList.Where(x => x.Code == item.POS)?.Count() ?? 0) == 0) {
                                blnValid = false;
                                item.ctlUploadFlag = "V";
                                item.POSValidationFlag = 2;
                                ErrMsg = "POS Not Given or Invalid. ";
                                item.ErrorMessage = item.ErrorMessage + ErrMsg;
								AddErrorToValidationErrorList("B2B", item.CTIN, item.InvoiceNum, item.POS, ErrMsg);
                            }
                        }
                        // Only emptiness is tested for ReverseCharge and InvoiceType; their actual
                        // values are not checked here.
                        if (string.IsNullOrEmpty(item.ReverseCharge)) {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.ReverseChargeValidationFlag = 2;
                            ErrMsg = "Reverse Charge applicable Yes/No not selected. ";
                            item.ErrorMessage = item.ErrorMessage + ErrMsg;
							AddErrorToValidationErrorList("B2B", item.CTIN, item.InvoiceNum, item.POS, ErrMsg);
                        }
                        if (string.IsNullOrEmpty(item.InvoiceType)) {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.InvoiceTypeValidationFlag = 2;
                            ErrMsg = "Invoice Type Not given. ";
                            item.ErrorMessage = item.ErrorMessage + ErrMsg;
							AddErrorToValidationErrorList("B2B", item.CTIN, item.InvoiceNum, item.POS, ErrMsg);
                        }

                        // All rows of one receiver and invoice number must carry one InvoiceValue.
                        // Two rows of INV1 for the same CTIN with values 1180 and 1200 give 2
                        // distinct values and are flagged.
                        i = DataSource?.B2BInvs?.Where(x => x.CTIN == item.CTIN && x.InvoiceNum == item.InvoiceNum)?.Select(x => x.InvoiceValue).Distinct()?.Count();
                        if ((i.HasValue ? i.GetValueOrDefault() : 0) > 1) {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.InvoiceValueValidationFlag = 2;
                            ErrMsg = "Invoice Value should not be different for same Invoice No. ";
                            item.ErrorMessage = item.ErrorMessage + ErrMsg;
							AddErrorToValidationErrorList("B2B", item.CTIN, item.InvoiceNum, item.POS, ErrMsg);
                        }
                        else {
                            // Checked only when the per-receiver test passes. It drops CTIN from
                            // the key, so differing values under one invoice number across
                            // receivers are still caught.
                            i = DataSource?.B2BInvs?.Where(x => x.InvoiceNum == item.InvoiceNum)?.Select(x => x.InvoiceValue).Distinct()?.Count();
                            if ((i.HasValue ? i.GetValueOrDefault() : 0) > 1) {
                                blnValid = false;
                                item.ctlUploadFlag = "V";
                                item.InvoiceValueValidationFlag = 2;
                                ErrMsg = "Invoice Value should not be different for same Invoice No. Also Check Duplicate Invoice Entry not done ";
                                item.ErrorMessage = item.ErrorMessage + ErrMsg;
								AddErrorToValidationErrorList("B2B", item.CTIN, item.InvoiceNum, item.POS, ErrMsg);
                            }
                        }

                        // A null value counts as 0 through ?? and passes. Only values below zero
                        // are rejected, so 0 itself is accepted.
                        if ((item?.InvoiceValue ?? 0) < 0) {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.InvoiceValueValidationFlag = 2;
                            ErrMsg = "Invalid Invoice Value. Invoice Value must be greater than 0. ";
                            item.ErrorMessage = item.ErrorMessage + ErrMsg;
							AddErrorToValidationErrorList("B2B", item.CTIN, item.InvoiceNum, item.POS, ErrMsg);
                        }
                        if ((item?.TaxableValue ?? 0) < 0) {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.TaxableValueValidationFlag = 2;
                            ErrMsg = "Invalid Taxable Value. It must be greater than 0. ";
                            item.ErrorMessage = item.ErrorMessage + ErrMsg;
							AddErrorToValidationErrorList("B2B", item.CTIN, item.InvoiceNum, item.POS, ErrMsg);
                        }
                        // Rows are expected to be one per receiver, invoice number and tax rate.
                        // Two rows of the same invoice at the same Rate give a count of 2, and
                        // each is flagged to be merged.
                        i = DataSource?.B2BInvs?.Where(x => x.CTIN == item.CTIN && x.InvoiceNum == item.InvoiceNum && x.Rate == item.Rate)?.Count();
                        if ((i.HasValue ? i.GetValueOrDefault() : 0) > 1) {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.RateValidationFlag = 2;
                            ErrMsg = "Do the Rate wise consolidate entry for same Invoice No. ";
                            item.ErrorMessage = item.ErrorMessage + ErrMsg;
							AddErrorToValidationErrorList("B2B", item.CTIN, item.InvoiceNum, item.POS, ErrMsg);
                        }

                        // Intra-state supply: when POS is empty, the state comes from the first
                        // two characters of CTIN compared with the supplier GSTIN. When POS is
                        // given, POS is compared instead. In either case IGST is rejected, except
                        // for SEWP and SEWOP invoice types, which may carry IGST.
                        if ((item?.CTIN?.Trim().Length??0) > 0 && string.IsNullOrEmpty(item.POS)) {
                            if (string.IsNullOrEmpty(item.POS)) {
                                // The state is the first two characters of each GSTIN. E.g.
                                // supplier "27…" and receiver "27…" make the supply intra-state,
                                // so a positive IGSTAmt is flagged.
                                if (GSTIN.Trim().Substring(0, 2) == item?.CTIN?.Trim().Substring(0, 2)) {
                                    if ((item?.IGSTAmt ?? 0) > 0 && item.InvoiceType != "SEWP" && item.InvoiceType != "SEWOP") {
                                        blnValid = false;
                                        item.ctlUploadFlag = "V";
                                        item.IGSTAmtValidationFlag = 2;
                                        ErrMsg = "Invalid IGST Amount expected CGST and SGST Amount. ";
                                        item.ErrorMessage = item.ErrorMessage + ErrMsg;
										AddErrorToValidationErrorList("B2B", item.CTIN, item.InvoiceNum, item.POS, ErrMsg);
                                    }
                                }
                            }
                        }
                        else {
                            // With POS given, POS itself is compared with the supplier's two-digit
                            // state code.
                            if (!string.IsNullOrEmpty(item.POS) && item.POS == GSTIN.Substring(0, 2)) {
                                if ((item?.IGSTAmt ?? 0) > 0 && item.InvoiceType != "SEWP" && item.InvoiceType != "SEWOP") {
                                    blnValid = false;
                                    item.ctlUploadFlag = "V";
                                    item.IGSTAmtValidationFlag = 2;
                                    ErrMsg = "Invalid IGST Amount expected CGST and SGST Amount. ";
                                    item.ErrorMessage = item.ErrorMessage + ErrMsg;
									AddErrorToValidationErrorList("B2B", item.CTIN, item.InvoiceNum, item.POS, ErrMsg);
                                }
                            }
                        }
                        // The inter-state case mirrors the block above: when the receiver's state
                        // (or POS) differs from the supplier's, the row is flagged only when both
                        // CGSTAmt and SGSTAmt are above zero. A row with just one of them positive
                        // passes this check.
                        if ((item?.CTIN?.Trim().Length?? 0) > 0 && string.IsNullOrEmpty(item.POS)) {
                            if (string.IsNullOrEmpty(item.POS)) {
                                if (GSTIN.Trim().Substring(0, 2) != item?.CTIN?.Trim().Substring(0, 2)) {
                                    if ((item?.CGSTAmt ?? 0) > 0) {
                                        if ((item?.SGSTAmt ?? 0) > 0) {
                                            blnValid = false;
                                            item.ctlUploadFlag = "V";
                                            item.SGSTAmtValidationFlag = 2;
                                            item.CGSTAmtValidationFlag = 2;
                                            ErrMsg = "Invalid CGST and SGST Amount expected IGST Amount. ";
                                            item.ErrorMessage = item.ErrorMessage + ErrMsg;
											AddErrorToValidationErrorList("B2B", item.CTIN, item.InvoiceNum, item.POS, ErrMsg);
                                        }
                                    }
                                }
                            }
                        }
                        else {
                            if (!string.IsNullOrEmpty(item.POS) && item.POS != GSTIN.Substring(0, 2)) {
                                if ((item?.CGSTAmt ?? 0) > 0) {
                                    if ((item?.SGSTAmt ?? 0) > 0) {
                                        blnValid = false;
                                        item.ctlUploadFlag = "V";
                                        item.SGSTAmtValidationFlag = 2;
                                        item.CGSTAmtValidationFlag = 2;
                                        ErrMsg = "Invalid CGST and SGST Amount expected IGST Amount. ";
                                        item.ErrorMessage = item.ErrorMessage + ErrMsg;
										AddErrorToValidationErrorList("B2B", item.CTIN, item.InvoiceNum, item.POS, ErrMsg);
                                    }
                                }
                            }
                        }
                        // Every 100 processed rows the progress text is updated, and a short
                        // awaited delay gives the UI thread time to draw it. E.g. the 200th row
                        // shows "Validating B2B... 200 Done."
                        if (CurrentRecord % 100 == 0) {
                            ProgressPanel.progressText = "Validating B2B... " + CurrentRecord + " Done.";
                            await Task.Delay(50);
                        }
                    }



                    // Grouping is applied only when some row failed. Grouping by ctlUploadFlag
                    // separates rows flagged "V" from rows left "", along with any skipped "U"
                    // rows.
                    if (!blnValid) {
                        TabB2B.Foreground = Brushes.Red;
						TabB2BOrB2BA.Foreground = Brushes.Red;
                        sfb2binv.ShowGroupDropArea = true;
                        sfb2binv.AutoExpandGroups = false;
                        sfb2binv.GroupColumnDescriptions.Clear();
                        // Adding the group description rebuilds View.Groups at once, which the
                        // next lines need, since they read the groups by index.
                        sfb2binv.GroupColumnDescriptions.Add(new Syncfusion.UI.Xaml.Grid.GroupColumnDescription() { ColumnName = "ctlUploadFlag" });

                        Syncfusion.Data.Group lastgroup = null;
                        // Only the last group in the view's order is expanded, and
                        // AutoExpandGroups being false keeps the others collapsed.
                        lastgroup = sfb2binv.View.Groups[sfb2binv.View.Groups.Count - 1] as Syncfusion.Data.Group;
                        sfb2binv.ExpandGroup(lastgroup);
                        // Returning here leaves the tabs red and the grouping in place until the
                        // next validation run clears them at the top.
                        return;
                    }
                    // A clean run restores TabB2B to black and removes any grouping, so the grid
                    // shows an ungrouped list again.
                    TabB2B.Foreground = Brushes.Black;
                    sfb2binv.GroupColumnDescriptions.Clear();
                }
            }
            catch (Exception ex) {
                // Logger.DBError receives the ProgressPanel as well as the exception; the method
                // then ends normally without telling the caller that it failed.
                Logger.DBError(ex, ProgressPanel);
            }
        }
    }
}
