/*
 * Validates the amended B2B invoice rows of a quarterly return upload and marks each failing row
 * and field so the grid can show them. ValidateB2BA walks the rows of DataSource.B2BAInvs not
 * already marked "U", clears their per-field flags and message, then runs a fixed sequence of
 * checks: supplier GSTIN, original and current invoice numbers and dates against the filing
 * quarter, duplicates across the whole list, required fields, and tax-amount rules that depend on
 * whether the supply stays within one state. Each failure sets ctlUploadFlag to "V", sets a field
 * flag to 2, appends its text to ErrorMessage and records an entry through
 * AddErrorToValidationErrorList. After the loop one shared result decides whether the B2BA tab
 * turns red and the grid is grouped by ctlUploadFlag, or the tab goes back to black with grouping
 * removed.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using Microsoft.Win32;
using Syncfusion.XlsIO;
using EvviTo.Core;
using Syncfusion.Windows.Tools.Controls;

using GenerateUDIN;
using System.Data.OleDb;
using System.Data;
using Syncfusion.Data;
using Syncfusion.UI.Xaml.Grid;
using EvviTo.Controls.Common;
using Syncfusion.SfSkinManager;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR4Upload.xaml
    /// </summary>
    public partial class GSTR4Upload : ApiUCBase
    {
        #region B2B Invoices        

        //B2BA

        public async void ValidateB2BA()
        {
            // The method is async void, so callers cannot await it or see its exceptions; anything
            // thrown inside, even partway through the loop, lands in the catch below, and rows
            // already processed keep their new flags.
            try
            {
                // Wait 0.1 seconds               
                await Task.Delay(100);
                // stage stays true only if no row fails any check; a single failure in any row
                // makes the whole tab show as failed.
                bool stage = true;
                // With a null DataSource, a null list or no rows, nothing is validated and the tab
                // colour and grouping stay as they were.
                if (DataSource?.B2BAInvs?.Count > 0)
                {

                    // Rows marked "U" are skipped and keep their flags and messages; every other
                    // row is revalidated from scratch. The duplicate and consistency queries
                    // further down still search the full list, so "U" rows can make other rows
                    // count as duplicates.
                    foreach (Gstr4.B2BAInv item in DataSource?.B2BAInvs?.Where(x => x.ctlUploadFlag != "U"))
                    {
                        // Errmsg holds only the message of the latest failing check; the running
                        // text for the row builds up in item.ErrorMessage.
                        string Errmsg = "";
                        // Field flags are reset to 0 here; a failing check sets its flag to 2, and
                        // the GSTIN check-digit test sets 1 on success.
                        item.OriginalInvoiceNumValidationFlag = 0;
                        item.OriginalInvoiceDateValidationFlag = 0;
                        item.ActionFlagValidationFlag = "";

                        item.CTINValidationFlag = 0;
                        item.InvoiceNumValidationFlag = 0;
                        item.InvoiceDateValidationFlag = 0;
                        item.InvoiceTypeValidationFlag = 0;

                        item.POSValidationFlag = 0;
                        item.ReverseChargeValidationFlag = 0;
                        item.TaxableValueValidationFlag = 0;
                        item.IGSTAmtValidationFlag = 0;
                        item.CGSTAmtValidationFlag = 0;

                        item.SGSTAmtValidationFlag = 0;
                        item.InvCessAmtValidationFlag = 0;
                        item.RateValidationFlag = 0;
                        // Clearing ctlUploadFlag here is what lets a row that now passes every
                        // check leave the "V" group.
                        item.ErrorMessage = Errmsg; item.ctlUploadFlag = "";
                        // In a save view the action flag is cleared on each revalidated row.
                        if (DataSource.ViewMode.Contains("Save"))
                        {
                            item.ActionFlag = "";
                        }


                        if (!string.IsNullOrEmpty(item.CTIN))
                        {
                            // When the supplier GSTIN equals the receiver's own GSTIN the row is
                            // marked, and the check-digit test below then sets CTINValidationFlag
                            // to 1 or 2 on its own result and, on failure, replaces Errmsg.
                            if(item.CTIN==GSTIN)
                            {
                                item.CTINValidationFlag = 2;
                                item.ctlUploadFlag = "V";
                                Errmsg = "GSTIN of Supplier can not be same as Receiver GSTIN. ";
                            }                            
                            // The check-digit test receives the trimmed value, while the equality
                            // test above compares the CTIN as stored.
                            if (GSTINValidator.validGstinWithCheckDigit(item.CTIN.ToString().Trim()))
                            {
                                item.CTINValidationFlag = 1;
                            }
                            else
                            {
                                item.ctlUploadFlag = "V";
                                item.CTINValidationFlag = 2;
                                Errmsg = "Invalid GSTIN. ";
                            }
                        }
                        else
                        {
                            // A null or empty supplier GSTIN is reported with the same message and
                            // flag as one that fails the check digit.
                            item.ctlUploadFlag = "V";
                            item.CTINValidationFlag = 2;
                            Errmsg = "Invalid GSTIN. ";
                        }



                        // The supplier GSTIN result is recorded once here, after both of its
                        // checks, so at most one GSTIN message reaches ErrorMessage and the error
                        // list.
                        if (item.ctlUploadFlag == "V")
                        {
                            item.ErrorMessage = item.ErrorMessage + Errmsg;
                            stage = false;
                            AddErrorToValidationErrorList("B2B", item.CTIN, item.InvoiceNum, item.POS, Errmsg);
                        }

                        // Only null counts as not given here. The pattern admits letters, digits,
                        // hyphen and slash, and the length must not exceed 16; for example
                        // "INV/24-001" passes while "INV 001" fails on the space.
                        if (item.OriginalInvoiceNum == null)
                        {
                            stage = false;
                            item.ctlUploadFlag = "V";
                            item.OriginalInvoiceNumValidationFlag = 2;
                            Errmsg = "Original Invoice Number Not Given";
                            item.ErrorMessage = item.ErrorMessage + Errmsg;
                            AddErrorToValidationErrorList("B2BA", item.CTIN, item.InvoiceNum, item.POS, Errmsg);
                        }
                        else if (!Shared.checkPattern(item.OriginalInvoiceNum, @"^[a-zA-Z0-9-/]+$") || item.OriginalInvoiceNum.Length > 16)
                        {
                            stage = false;
                            item.ctlUploadFlag = "V";
                            item.OriginalInvoiceNumValidationFlag = 2;
                            // Messages end with a space so that several failures read as separate
                            // sentences once concatenated into ErrorMessage.
                            Errmsg = "Invalid Original Invoice No. No Special character allowed except - and /. Don't give space. Max length 16. ";
                            item.ErrorMessage = item.ErrorMessage + Errmsg;
                            AddErrorToValidationErrorList("B2BA", item.CTIN, item.InvoiceNum, item.POS, Errmsg);
                        }
                        // Original date bounds are checked only when a date is given; both bounds
                        // come from FilingPeriod.
                        if (item.OriginalInvoiceDate == null)
                        {
                            stage = false;
                            item.ctlUploadFlag = "V";
                            item.OriginalInvoiceDateValidationFlag = 2;
                            Errmsg = "Original Invoice Date Not Given. ";
                            item.ErrorMessage = item.ErrorMessage + Errmsg;
                            AddErrorToValidationErrorList("B2BA", item.CTIN, item.InvoiceNum, item.POS, Errmsg);
                        }
                        else
                        {
                            // FilingPeriod is read as a two-digit quarter code followed by a
                            // four-digit year, for example "132024".
                            string QFMonth = "";
                            // The year is taken as written for every quarter, so code 16 uses the
                            // same year as codes 13 to 15: "162024" yields January to March 2024.
                            string QFYear = FilingPeriod.Substring(2, 4);
                            string QTMonth = "";

                            // Codes 13 to 16 map to April–June, July–September, October–December
                            // and January–March. Any other code leaves both months empty, and the
                            // Int16 conversions below then throw a FormatException that ends the
                            // whole run in the catch block.
                            switch (FilingPeriod.Substring(0, 2))
                            {
                                case "13":
                                    QFMonth = "04";
                                    QTMonth = "06";
                                    break;
                                case "14":
                                    QFMonth = "07";
                                    QTMonth = "09";
                                    break;
                                case "15":
                                    QFMonth = "10";
                                    QTMonth = "12";
                                    break;
                                case "16":
                                    QFMonth = "01";
                                    QTMonth = "03";
                                    break;
                                default:
                                    break;
                            }

                            // The upper bound is the last day of the quarter's final month, built
                            // from the year and month numbers. For
                            // "142024", DaysInMonth(2024, 9) is 30, which gives 30 September 2024.
                            if (item.OriginalInvoiceDate > new DateTime(Convert.ToInt16(QFYear), Convert.ToInt16(QTMonth), DateTime.DaysInMonth(Convert.ToInt16(QFYear), Convert.ToInt16(QTMonth))))
                            {
                                stage = false;
                                item.ctlUploadFlag = "V";
                                item.OriginalInvoiceDateValidationFlag = 2;
                                Errmsg = "Original Invoice Date should not greater than return period. ";
                                item.ErrorMessage = item.ErrorMessage + Errmsg;
                                AddErrorToValidationErrorList("B2BA", item.CTIN, item.InvoiceNum, item.POS, Errmsg);
                            }

                            // The lower bound is the first day of the quarter minus 18 months. For
                            // "142024" that is 1 July 2024 less 18 months, 1 January 2023; a date
                            // on that day passes and one a day earlier fails.
                            if (item.OriginalInvoiceDate < new DateTime(Convert.ToInt16(QFYear), Convert.ToInt16(QFMonth), 1).AddMonths(-18))
                            {
                                stage = false;
                                item.ctlUploadFlag = "V";
                                item.OriginalInvoiceDateValidationFlag = 2;
                                Errmsg = "Original Invoice Date should not be 18 months older. ";
                                item.ErrorMessage = item.ErrorMessage + Errmsg;
                                AddErrorToValidationErrorList("B2BA", item.CTIN, item.InvoiceNum, item.POS, Errmsg);
                            }
                        }

                        // Duplicate key for original invoices: same CTIN, original number, rate
                        // and invoice value. The count includes the row itself, so both rows of a
                        // duplicate pair are flagged. Comparisons use ==, so two null original
                        // numbers match each other.
                        if (DataSource?.B2BAInvs?.Where(x => x.CTIN == item.CTIN
                        && x.OriginalInvoiceNum == item.OriginalInvoiceNum && x.Rate == item.Rate
                        && x.InvoiceValue == item.InvoiceValue
                        )?.Count() > 1)
                        {
                            stage = false;
                            item.ctlUploadFlag = "V";
                            item.OriginalInvoiceNumValidationFlag = 2;
                            Errmsg = "Duplicate Original Invoice No. ";
                            item.ErrorMessage = item.ErrorMessage + Errmsg;
                            AddErrorToValidationErrorList("B2BA", item.CTIN, item.InvoiceNum, item.POS, Errmsg);
                        }
                        // This duplicate test looks in the amended list, using the same key of
                        // CTIN, number, rate and value.
                        if (DataSource?.B2BAInvs?.Where(x => x.CTIN == item.CTIN
                        && x.InvoiceNum == item.InvoiceNum && x.Rate == item.Rate
                        && x.InvoiceValue == item.InvoiceValue
                        )?.Count() > 1)
                        {
                            stage = false;
                            item.ctlUploadFlag = "V";
                            item.InvoiceNumValidationFlag = 2;
                            Errmsg = "Duplicate Invoice No. ";
                            item.ErrorMessage = item.ErrorMessage + Errmsg;
                            // This failure and the current-invoice checks that follow are reported
                            // under "B2B" in the error list, while the original-invoice checks
                            // above use "B2BA".
                            AddErrorToValidationErrorList("B2B", item.CTIN, item.InvoiceNum, item.POS, Errmsg);
                        }
                        // The current invoice date goes through the same quarter bounds as the
                        // original date, with the months recomputed here from FilingPeriod.
                        if (item.InvoiceDate == null)
                        {
                            stage = false;
                            item.ctlUploadFlag = "V";
                            item.InvoiceDateValidationFlag = 2;
                            Errmsg = "Invoice Date Not Given. ";
                            item.ErrorMessage = item.ErrorMessage + Errmsg;
                            AddErrorToValidationErrorList("B2B", item.CTIN, item.InvoiceNum, item.POS, Errmsg);
                        }
                        else
                        {

                            string QFMonth = "";
                            string QFYear = FilingPeriod.Substring(2, 4);
                            string QTMonth = "";

                            switch (FilingPeriod.Substring(0, 2))
                            {
                                case "13":
                                    QFMonth = "04";
                                    QTMonth = "06";
                                    break;
                                case "14":
                                    QFMonth = "07";
                                    QTMonth = "09";
                                    break;
                                case "15":
                                    QFMonth = "10";
                                    QTMonth = "12";
                                    break;
                                case "16":
                                    QFMonth = "01";
                                    QTMonth = "03";
                                    break;
                                default:
                                    break;
                            }

                            // Upper bound example: "132024" gives 30 June 2024, so an invoice
                            // dated 1 July 2024 fails.
                            if (item.InvoiceDate > new DateTime(Convert.ToInt16(QFYear), Convert.ToInt16(QTMonth), DateTime.DaysInMonth(Convert.ToInt16(QFYear), Convert.ToInt16(QTMonth))))
                            {
                                stage = false;
                                item.ctlUploadFlag = "V";
                                item.InvoiceDateValidationFlag = 2;
                                Errmsg = "Invoice Date should not greater than return period. ";
                                item.ErrorMessage = item.ErrorMessage + Errmsg;
                                AddErrorToValidationErrorList("B2B", item.CTIN, item.InvoiceNum, item.POS, Errmsg);
                            }

                            // For "152024" the lower bound is 1 October 2024 less 18 months, which
                            // is 1 April 2023.
                            if (item.InvoiceDate < new DateTime(Convert.ToInt16(QFYear), Convert.ToInt16(QFMonth), 1).AddMonths(-18))
                            {
                                stage = false;
                                item.ctlUploadFlag = "V";
                                item.InvoiceDateValidationFlag = 2;
                                Errmsg = "Invoice Date should not be 18 months older. ";
                                item.ErrorMessage = item.ErrorMessage + Errmsg;
                                AddErrorToValidationErrorList("B2B", item.CTIN, item.InvoiceNum, item.POS, Errmsg);
                            }
                        }

                        // Unlike the original number, the current number is treated as not given
                        // when empty as well as when null.
                        if (string.IsNullOrEmpty(item.InvoiceNum))
                        {
                            stage = false;
                            item.ctlUploadFlag = "V";
                            item.InvoiceNumValidationFlag = 2;
                            Errmsg = "Invoice No. Not Given. ";
                            item.ErrorMessage = item.ErrorMessage + Errmsg;
                            AddErrorToValidationErrorList("B2B", item.CTIN, item.InvoiceNum, item.POS, Errmsg);
                        }
                        else if (!Shared.checkPattern(item.InvoiceNum, @"^[a-zA-Z0-9-/]+$") || item.InvoiceNum.Length > 16)
                        {
                            stage = false;
                            item.ctlUploadFlag = "V";
                            item.InvoiceNumValidationFlag = 2;
                            Errmsg = "Invalid Invoice No. No Special character allowed except - and /. Don't give space. Max length 16. ";
                            item.ErrorMessage = item.ErrorMessage + Errmsg;
                            AddErrorToValidationErrorList("B2B", item.CTIN, item.InvoiceNum, item.POS, Errmsg);
                        }
                        // Only presence is checked for ReverseCharge and InvoiceType; their values
                        // are not compared against a list here.
                        if (string.IsNullOrEmpty(item.ReverseCharge))
                        {
                            stage = false;
                            item.ctlUploadFlag = "V";
                            item.ReverseChargeValidationFlag = 2;
                            Errmsg = "Reverse Charge applicable Yes/No not selected. ";
                            item.ErrorMessage = item.ErrorMessage + Errmsg;
                            AddErrorToValidationErrorList("B2B", item.CTIN, item.InvoiceNum, item.POS, Errmsg);
                        }
                        if (string.IsNullOrEmpty(item.InvoiceType))
                        {
                            stage = false;
                            item.ctlUploadFlag = "V";
                            item.InvoiceTypeValidationFlag = 2;
                            Errmsg = "Invoice Type Not given. ";
                            item.ErrorMessage = item.ErrorMessage + Errmsg;
                            AddErrorToValidationErrorList("B2B", item.CTIN, item.InvoiceNum, item.POS, Errmsg);
                        }
                        // With a positive rate the invoice value must differ from the taxable
                        // value; with rate 0 or null the equality is accepted. For example invoice
                        // value 1000, taxable 1000 and rate 18 fail, while the same values at rate
                        // 0 pass.
                        if (item.InvoiceValue == item.TaxableValue)
                        {
                            if (item?.Rate > 0)
                            {
                                stage = false;
                                item.ctlUploadFlag = "V";
                                item.InvoiceValueValidationFlag = 2;
                                Errmsg = "Invoice Value and Taxable value can not be same as Rate > 0. ";
                                item.ErrorMessage = item.ErrorMessage + Errmsg;
                                AddErrorToValidationErrorList("B2B", item.CTIN, item.InvoiceNum, item.POS, Errmsg);
                            }
                        }

                        // The same supplier and invoice number in B2BAInvs must always carry one
                        // invoice value. Two distinct values flag the row.
                        if (DataSource?.B2BAInvs?.Where(x => x.CTIN == item.CTIN
                         && x.InvoiceNum == item.InvoiceNum
                         )?.Select(x => x.InvoiceValue)?.Distinct()?.Count() > 1)
                        {
                            stage = false;
                            item.ctlUploadFlag = "V";
                            item.InvoiceValueValidationFlag = 2;
                            Errmsg = "Invoice Value should not be different for same Invoice No. ";
                            item.ErrorMessage = item.ErrorMessage + Errmsg;
                            AddErrorToValidationErrorList("B2B", item.CTIN, item.InvoiceNum, item.POS, Errmsg);
                        }

                        // Each rate may appear only once per supplier and invoice number in
                        // B2BAInvs, so lines at the same rate must be merged into one entry.
                        if (DataSource?.B2BAInvs?.Where(x => x.CTIN == item.CTIN
                           && x.InvoiceNum == item.InvoiceNum && x.Rate == item.Rate
                           )?.Count() > 1)
                        {
                            // For example two rows for one supplier and invoice both at rate 18
                            // fail together, while rates 12 and 18 on that invoice pass.
                            stage = false;
                            item.ctlUploadFlag = "V";
                            item.RateValidationFlag = 2;
                            Errmsg = "Do the Rate wise consolidate entry for same Invoice No. ";
                            item.ErrorMessage = item.ErrorMessage + Errmsg;
                            AddErrorToValidationErrorList("B2B", item.CTIN, item.InvoiceNum, item.POS, Errmsg);
                        }

                        if (!string.IsNullOrEmpty(item.POS))
                        {
                            // The first two characters of POS and of the supplier GSTIN are
                            // compared as state codes. A POS or CTIN shorter than two characters
                            // skips the check. If CTIN is null, the comparison is false and the
                            // check is skipped.
                            if (item.POS.Trim().Length >= 2 && item?.CTIN?.Trim().Length >= 2 && item.POS.Trim().Substring(0, 2) == item?.CTIN?.Trim().Substring(0, 2))
                            {
                                // An intra-state row fails on any positive IGST; CGST and SGST
                                // amounts are not checked in this branch.
                                if (item?.IGSTAmt > 0)
                                {
                                    stage = false;
                                    item.ctlUploadFlag = "V";
                                    item.IGSTAmtValidationFlag = 2;
                                    Errmsg = "Invalid IGST Amount expected CGST and SGST Amount in case of INTRA State Supply. ";
                                    item.ErrorMessage = item.ErrorMessage + Errmsg;
                                    AddErrorToValidationErrorList("B2B", item.CTIN, item.InvoiceNum, "", Errmsg);
                                }
                            }
                        }
                        else
                        {
                            // With no POS, the receiver's own GSTIN supplies the state code
                            // compared with the supplier's, so two GSTINs beginning with the same
                            // two characters make the supply intra-state. GSTIN needs at least two
                            // characters here, or Substring throws into the catch block.
                            if (item?.CTIN?.Trim().Length >= 2 && GSTIN.Trim().Substring(0, 2) == item?.CTIN?.Trim().Substring(0, 2))
                            {
                                if (item?.IGSTAmt > 0)
                                {
                                    stage = false;
                                    item.ctlUploadFlag = "V";
                                    item.IGSTAmtValidationFlag = 2;
                                    Errmsg = "Invalid IGST Amount expected CGST and SGST Amount. ";
                                    item.ErrorMessage = item.ErrorMessage + Errmsg;
                                    AddErrorToValidationErrorList("B2B", item.CTIN, item.InvoiceNum, "", Errmsg);
                                }
                            }
                        }

                        if (!string.IsNullOrEmpty(item.POS))
                        {
                            // This inter-state test mirrors the one above with !=. Because !(null
                            // < 2) is true in C#, a null CTIN passes the length guard, its state
                            // code compares unequal, and the row is treated as inter-state.
                            if (item.POS.Trim().Length >= 2 && !(item?.CTIN?.Trim().Length < 2) && item.POS.Trim().Substring(0, 2) != item?.CTIN?.Trim().Substring(0, 2))
                            {
                                // The row fails only when both CGST and SGST are positive; a row
                                // with just one of them positive passes.
                                if (item?.CGSTAmt > 0)
                                {
                                    if (item?.SGSTAmt > 0)
                                    {
                                        stage = false;
                                        item.ctlUploadFlag = "V";
                                        item.CGSTAmtValidationFlag = 2;
                                        item.SGSTAmtValidationFlag = 2;
                                        Errmsg = "Invalid CGST and SGST Amount expected IGST Amount in case of INTER State Supply. ";
                                        item.ErrorMessage = item.ErrorMessage + Errmsg;
                                        AddErrorToValidationErrorList("B2B", item.CTIN, item.InvoiceNum, "", Errmsg);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Without POS, the receiver GSTIN again supplies the state code, and a
                            // null CTIN passes the guard the same way as above.
                            if (!(item?.CTIN?.Trim().Length < 2) && GSTIN.Trim().Substring(0, 2) != item?.CTIN?.Trim().Substring(0, 2))
                            {
                                if (item?.CGSTAmt > 0)
                                {
                                    if (item?.SGSTAmt > 0)
                                    {
                                        stage = false;
                                        item.ctlUploadFlag = "V";
                                        item.CGSTAmtValidationFlag = 2;
                                        item.SGSTAmtValidationFlag = 2;
                                        Errmsg = "Invalid CGST and SGST Amount expected IGST Amount. ";
                                        item.ErrorMessage = item.ErrorMessage + Errmsg;
                                        AddErrorToValidationErrorList("B2B", item.CTIN, item.InvoiceNum, "", Errmsg);
                                    }
                                }
                            }
                        }
                    }
                    // Grouping by ctlUploadFlag splits the grid by that flag's value, and with
                    // AutoExpandGroups off every group starts collapsed except the one expanded
                    // below.
                    if (stage == false)
                    {
                        TabB2BA.Foreground = Brushes.Red;
                        sfb2bainv.ShowGroupDropArea = true;
                        sfb2bainv.AutoExpandGroups = false;
                        sfb2bainv.GroupColumnDescriptions.Clear();
                        sfb2bainv.GroupColumnDescriptions.Add(new GroupColumnDescription()
                        {
                            ColumnName = "ctlUploadFlag"
                        });

                        // Expand the last group
                        Group group = null;
                        // Only the last group of the view is expanded; the others stay collapsed.
                        group = sfb2bainv.View.Groups[sfb2bainv.View.Groups.Count - 1] as Group;
                        sfb2bainv.ExpandGroup(group);
                    }
                    else
                    {
                        // A run with no failures restores the black colour and removes the
                        // grouping left by an earlier failing run.
                        TabB2BA.Foreground = Brushes.Black;
                        sfb2bainv.GroupColumnDescriptions.Clear();
                    }
                }
            }
            catch (Exception ex)
            {
                // Logger.DBError receives the exception and ProgressPanel; nothing is rethrown, so
                // the caller sees no failure.
                Logger.DBError(ex, ProgressPanel);
            }
        }
        #endregion
    }
}
