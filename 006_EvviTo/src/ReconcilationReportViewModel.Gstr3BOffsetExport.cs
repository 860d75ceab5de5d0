/*
 * Builds an Excel summary of one taxpayer's stored GSTR-3B "Download Data" records for a chosen
 * span of months in a single financial year, then saves it where the user picks. The method first
 * turns Month, ToMonth and SelectedFY into an ordered list of MMyyyy period codes. It then lays
 * out a fixed sheet with three April-to-March tables: outward supply with its offset, inward
 * supply with reverse charge, and ITC, each ending in a Grand Total row of SUM formulas. For each
 * period it reads at most one record through the Gstr3bContext member it sets up, and writes
 * rounded amounts into that month's row in all three tables. ProgressControlPanel is marked busy
 * at the start and reset when the method ends.
 */
using GenerateUDIN;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.Windows.Controls.Notification;
using Syncfusion.Windows.Tools.Controls;
using Syncfusion.XlsIO;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Entity.Migrations;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security.RightsManagement;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Xml.Linq;
using TaxPro;
using EvviTo.Core;

namespace EvviTo
{
    public partial class ReconcilationReportViewModel : Workspace, INotifyPropertyChanged
    {
        /// <summary>
        /// Declared async void, so callers cannot await it or observe its exceptions; every failure
        /// inside the try goes to Logger.DBError instead. The only await is the short delay just
        /// before saving. Everything else runs synchronously on the calling thread, including the
        /// database reads and both modal dialogs.
        /// </summary>
        public async void AnnualGSTR3BOffsetDataExportToExcel()
        {
            // Raises the busy flag and clears the three status texts so the panel shows nothing
            // left over from an earlier action. Every exit path lowers inProgress again: the
            // reversed-range return does it itself, and all other paths reach the reset at the
            // end.
            ProgressControlPanel.inProgress = true;
            ProgressControlPanel.dbLastAction = "";
            ProgressControlPanel.progressText = "";
            ProgressControlPanel.apiLastAction = "";
            try
            {
                // The start and end log lines bracket the export. The end line is written after a
                // save and after a cancel, but not when an exception jumps to the catch block.
                Logger.Info($"Start AnnualGSTR3BOffsetDataExportToExcel");
                // The Syncfusion engine and its application object are created before the user is
                // asked for a file name, so they exist even if the dialog is cancelled; the
                // workbook itself is created only after OK.
                var excelEngine = new Syncfusion.XlsIO.ExcelEngine();
                var app = excelEngine.Excel;
                // Replaces the shared Gstr3bContext member with a context opened on the connection
                // string for SelectedFY. Every read below comes from that year's store, and any
                // other code using the member afterwards sees this context.
                Gstr3bContext = new GSTR3BContext(Shared.GetCnStrFor(SelectedFY));

                IWorksheet sheet;

                // Holds MMyyyy period codes in calendar order. The loop further down looks up one
                // record per entry, so this list alone decides which month rows receive data.
                List<string> strFilingPeriodList = null;

                // A value of "00" in either month box exports the whole financial year, whatever
                // the other box holds.
                if(Month == "00" || ToMonth == "00")
                {
                    // For 2017-2018 the list starts at July and has nine periods; the April to
                    // June rows are later shaded grey for this year only. SelectedFY is expected
                    // as yyyy-yyyy, where Substring(0,4) is the first year and Substring(5,4) the
                    // second. So "2017-2018" gives "072017" through "122017", then "012018"
                    // through "032018".
                    if (SelectedFY == "2017-2018")
                    {
                        strFilingPeriodList = new List<string>
                        {
                            $"07{SelectedFY.Substring(0,4)}",
                            $"08{SelectedFY.Substring(0,4)}",
                            $"09{SelectedFY.Substring(0,4)}",
                            $"10{SelectedFY.Substring(0,4)}",
                            $"11{SelectedFY.Substring(0,4)}",
                            $"12{SelectedFY.Substring(0,4)}",
                            $"01{SelectedFY.Substring(5,4)}",
                            $"02{SelectedFY.Substring(5,4)}",
                            $"03{SelectedFY.Substring(5,4)}",
                        };
                    }
                    else
                    {
                        // Any other year gives twelve periods from April of the first year to
                        // March of the second. For example, "2023-2024" yields "042023" through
                        // "122023", then "012024", "022024" and "032024".
                        strFilingPeriodList = new List<string>
                        {
                            $"04{SelectedFY.Substring(0,4)}",
                            $"05{SelectedFY.Substring(0,4)}",
                            $"06{SelectedFY.Substring(0,4)}",
                            $"07{SelectedFY.Substring(0,4)}",
                            $"08{SelectedFY.Substring(0,4)}",
                            $"09{SelectedFY.Substring(0,4)}",
                            $"10{SelectedFY.Substring(0,4)}",
                            $"11{SelectedFY.Substring(0,4)}",
                            $"12{SelectedFY.Substring(0,4)}",
                            $"01{SelectedFY.Substring(5,4)}",
                            $"02{SelectedFY.Substring(5,4)}",
                            $"03{SelectedFY.Substring(5,4)}",
                        };
                    }
                }
                else
                {
                    // Shared.GetReturnFilingPeriod maps each selected month to a period code. The
                    // ParseExact calls below prefix "01" and parse with ddMMyyyy, so they succeed
                    // only when that code has the MMyyyy shape. Any other shape throws
                    // FormatException, which ends in the catch block.
                    var fromPeriod = Shared.GetReturnFilingPeriod(Month, SelectedFY);
                    var toPeriod = Shared.GetReturnFilingPeriod(ToMonth, SelectedFY);

                    // Both dates are built on day 01 with a fixed en-US culture, so the comparison
                    // depends only on month and year and not on the machine's regional settings.
                    var fromPeriodDate = DateTime.ParseExact($"01{fromPeriod}", "ddMMyyyy", new CultureInfo("en-US"));
                    var toPeriodDate = DateTime.ParseExact($"01{toPeriod}", "ddMMyyyy", new CultureInfo("en-US"));

                    // A reversed range is rejected before any dialog or workbook appears. The
                    // return also skips the reset after the catch block, so inProgress is cleared
                    // here by hand.
                    if (fromPeriodDate > toPeriodDate)
                    {
                        MessageBox.Show("From period must be before To Period");
                        ProgressControlPanel.inProgress = false;
                        return;
                    }

                    // strItem walks forward one month at a time from fromPeriod. The start is
                    // added first, so equal from and to dates give a one-entry list without
                    // entering the loop.
                    var strItem = fromPeriod;
                    strFilingPeriodList = new List<string>();
                    strFilingPeriodList.Add(strItem);

                    // The do-while stops only when the generated code equals toPeriod as text. The
                    // stepping below must therefore produce exactly the same string that
                    // GetReturnFilingPeriod produced for the end month.
                    if (fromPeriodDate != toPeriodDate)
                    {
                        do
                        {
                            // December rolls over to January of the second year of SelectedFY,
                            // which is the text after the hyphen.
                            if (strItem.Substring(0, 2) == "12")
                            {
                                strItem = $"01{SelectedFY.Substring(5)}";

                            }
                            else if (strItem.Substring(0, 2) == "01" || strItem.Substring(0, 2) == "02" || strItem.Substring(0, 2) == "03")
                            {
                                // January to March stay in the second year. The two-digit month is
                                // parsed, incremented and re-padded with D2, so "01" becomes "02"
                                // and "02" becomes "03".
                                strItem = $"{(Convert.ToInt16(strItem.Substring(0, 2)) + 1).ToString("D2")}{SelectedFY.Substring(5)}";
                            }
                            else
                            {
                                // April to November stay in the first year. Trace for SelectedFY
                                // "2023-2024" from "112023" to "022024": this branch turns
                                // "112023" into "122023". The December branch then gives "012024",
                                // and the January-to-March branch gives "022024", which matches
                                // toPeriod and ends the loop with four entries.
                                strItem = $"{(Convert.ToInt16(strItem.Substring(0, 2)) + 1).ToString("D2")}{SelectedFY.Substring(0, 4)}";
                            }

                            strFilingPeriodList.Add(strItem);
                        } while (strItem != toPeriod);
                    }
                }

                // The WinForms save dialog limits the choice to .xlsx files. The suggested name
                // joins FormInfo.GSTIN, the financial year and today's date in dd-MM-yyyy form.
                System.Windows.Forms.SaveFileDialog SaveDialog = new System.Windows.Forms.SaveFileDialog();
                SaveDialog.Filter = "Excel Files (*.xlsx)|*.xlsx";
                SaveDialog.FileName = $"{FormInfo.GSTIN}-{SelectedFY}- GSTR3B Offset Summary Annual Data {DateTime.Now.ToString("dd-MM-yyyy")}";

                // On Cancel no workbook is built or written, and control drops straight to the
                // progress reset and the end log line.
                if (SaveDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // Create(2) makes a workbook with two worksheets; only the first one, renamed
                    // OffsetSummary, is written to.
                    var xlWorkBook = app.Workbooks.Create(2);
                    sheet = xlWorkBook.Worksheets[0];
                    sheet.Name = "OffsetSummary";
                    // Rows 1 to 3 hold the GSTIN, legal name and trade name, each value merged
                    // across B to D. If FormInfo or its TradeName is null, the trade name cell
                    // gets an empty string.
                    sheet.Range["A1"].Text = "GSTIN";
                    sheet.Range["B1"].Text = GSTIN;
                    sheet.Range["B1:D1"].Merge();
                    sheet.Range["A2"].Text = "LegalName";
                    sheet.Range["B2"].Text = DealerName;
                    sheet.Range["B2:D2"].Merge();
                    sheet.Range["A3"].Text = "TradeName";
                    sheet.Range["B3"].Text = FormInfo?.TradeName ?? "";
                    sheet.Range["B3:D3"].Merge();
                    // The title area is merged row by row across E to AH and then as one block
                    // E1:AH3, so the title placed in E1 spans three rows. AI:AJ and AK:AL get the
                    // same treatment for the "Financial Year:" label and the year value.
                    sheet.Range["E1:AH1"].Merge();
                    sheet.Range["E2:AH2"].Merge();
                    sheet.Range["E3:AH3"].Merge();
                    sheet.Range["E1:AH3"].Merge();
                    sheet.Range["AH1:AH3"].Merge();
                    // The title text embeds the export date in dd/MM/yyyy form. It is plain text
                    // rather than a formula, so it stays fixed when the file is reopened later.
                    sheet.Range["E1"].Text = $"Consolidated 3B Offset Summary [Report is based on after Offset Data in Download Data]  Report Date : {DateTime.Now.ToString("dd/MM/yyyy")}";
                    sheet.Range["AI1:AJ1"].Merge();
                    sheet.Range["AI2:AJ2"].Merge();
                    sheet.Range["AI3:AJ3"].Merge();
                    sheet.Range["AJ1:AJ3"].Merge();
                    sheet.Range["AI1"].Text = $"Financial Year:";
                    sheet.Range["AK1:AL1"].Merge();
                    sheet.Range["AK2:AL2"].Merge();
                    sheet.Range["AK3:AL3"].Merge();
                    sheet.Range["AL1:AL3"].Merge();
                    sheet.Range["AK1"].Text = $"{SelectedFY}";
                    // Row 4 becomes one merged blank strip across A to AL, separating the header
                    // block from the first table.
                    sheet.Range["A4:AL4"].Merge();
                    // Gives the first 37 entries of sheet.Columns, columns A through AK, the same
                    // width of 11.14.
                    sheet.Columns[0].ColumnWidth = 11.14;
                    sheet.Columns[1].ColumnWidth = 11.14;
                    sheet.Columns[2].ColumnWidth = 11.14;
                    sheet.Columns[3].ColumnWidth = 11.14;
                    sheet.Columns[4].ColumnWidth = 11.14;
                    sheet.Columns[5].ColumnWidth = 11.14;
                    sheet.Columns[6].ColumnWidth = 11.14;
                    sheet.Columns[7].ColumnWidth = 11.14;
                    sheet.Columns[8].ColumnWidth = 11.14;
                    sheet.Columns[9].ColumnWidth = 11.14;
                    sheet.Columns[10].ColumnWidth = 11.14;
                    sheet.Columns[11].ColumnWidth = 11.14;
                    sheet.Columns[12].ColumnWidth = 11.14;
                    sheet.Columns[13].ColumnWidth = 11.14;
                    sheet.Columns[14].ColumnWidth = 11.14;
                    sheet.Columns[15].ColumnWidth = 11.14;
                    sheet.Columns[16].ColumnWidth = 11.14;
                    sheet.Columns[17].ColumnWidth = 11.14;
                    sheet.Columns[18].ColumnWidth = 11.14;
                    sheet.Columns[19].ColumnWidth = 11.14;
                    sheet.Columns[20].ColumnWidth = 11.14;
                    sheet.Columns[21].ColumnWidth = 11.14;
                    sheet.Columns[22].ColumnWidth = 11.14;
                    sheet.Columns[23].ColumnWidth = 11.14;
                    sheet.Columns[24].ColumnWidth = 11.14;
                    sheet.Columns[25].ColumnWidth = 11.14;
                    sheet.Columns[26].ColumnWidth = 11.14;
                    sheet.Columns[27].ColumnWidth = 11.14;
                    sheet.Columns[28].ColumnWidth = 11.14;
                    sheet.Columns[29].ColumnWidth = 11.14;
                    sheet.Columns[30].ColumnWidth = 11.14;
                    sheet.Columns[31].ColumnWidth = 11.14;
                    sheet.Columns[32].ColumnWidth = 11.14;
                    sheet.Columns[33].ColumnWidth = 11.14;
                    sheet.Columns[34].ColumnWidth = 11.14;
                    sheet.Columns[35].ColumnWidth = 11.14;
                    sheet.Columns[36].ColumnWidth = 11.14;


                    // First table, rows 5 to 19: row 5 holds merged group captions and row 6 the
                    // subheadings. Rows 7 to 18 are April to March and row 19 is the Grand Total.
                    // A5:A6 is merged so "Month" spans both heading rows.
                    sheet.Range["B5:F5"].Merge();
                    sheet.Range["B5"].Text = "Outward Supply (Other than Reverse Charge) ";
                    sheet.Range["B5:F5"].CellStyle.Color = Color.FromArgb(47, 117, 181);
                    sheet.Range["A5"].Merge();
                    sheet.Range["A6"].Merge();
                    sheet.Range["A5:A6"].Merge();
                    sheet.Range["A5"].Text = "Month";

                    // Applies the heading fill (47,117,181) to the month caption. This statement
                    // and the next three also pre-colour subheading row 6, row 23 of the second
                    // table and row 40 of the third table.
                    sheet.Range["A5:A6"].CellStyle.Color = Color.FromArgb(47, 117, 181);
                    sheet.Range["A6:AL6"].CellStyle.Color = Color.FromArgb(47, 117, 181);
                    sheet.Range["B23:AC23"].CellStyle.Color = Color.FromArgb(47, 117, 181);
                    sheet.Range["B40:U40"].CellStyle.Color = Color.FromArgb(47, 117, 181);
                    sheet.Range["B6"].Text = "Outward Taxable";
                    sheet.Range["B6"].CellStyle.WrapText = true;
                    sheet.Range["C6"].Text = "Zero Rated";
                    sheet.Range["C6"].CellStyle.WrapText = true;
                    sheet.Range["D6"].Text = "Nil Exempt";
                    sheet.Range["D6"].CellStyle.WrapText = true;
                    sheet.Range["E6"].Text = "Non-GST";
                    sheet.Range["E6"].CellStyle.WrapText = true;
                    sheet.Range["F6"].Text = "Total";

                    // Columns G to J hold the total tax settled per head for outward supplies.
                    // Each value is summed from every way that tax was paid in the offset rows.
                    sheet.Range["G5:J5"].Merge();
                    sheet.Range["G5"].Text = "Tax Payable on other than Reverse Charge)";
                    sheet.Range["G5:J5"].CellStyle.Color = Color.FromArgb(47, 117, 181);

                    sheet.Range["G6"].Text = "IGST";
                    sheet.Range["H6"].Text = "CGST";
                    sheet.Range["I6"].Text = "SGST";
                    sheet.Range["J6"].Text = "CESS";

                    // K to R split the credit-paid part by which credit settled which tax, eight
                    // combinations in all. IGST is paid by IGST, CGST or SGST credit; CGST by IGST
                    // or CGST credit; SGST by IGST or SGST credit; and cess by cess credit.
                    sheet.Range["K5:R5"].Merge();
                    sheet.Range["K5"].Text = " Tax Paid by Credit";
                    sheet.Range["K5:N5"].CellStyle.Color = Color.FromArgb(47, 117, 181);
                    sheet.Range["K6"].Text = "IGST paid by IGST Credit";
                    sheet.Range["K6"].CellStyle.WrapText = true;
                    sheet.Range["L6"].Text = "IGST paid by CGST Credit";
                    sheet.Range["L6"].CellStyle.WrapText = true;
                    sheet.Range["M6"].Text = "IGST paid by SGST Credit";
                    sheet.Range["M6"].CellStyle.WrapText = true;
                    sheet.Range["N6"].Text = "CGST paid by IGST Credit";
                    sheet.Range["N6"].CellStyle.WrapText = true;
                    sheet.Range["O6"].Text = "CGST paid by CGST Credit";
                    sheet.Range["O6"].CellStyle.WrapText = true;
                    sheet.Range["P6"].Text = "SGST paid by IGST Credit";
                    sheet.Range["P6"].CellStyle.WrapText = true;
                    sheet.Range["Q6"].Text = "SGST paid by SGST Credit";
                    sheet.Range["Q6"].CellStyle.WrapText = true;
                    sheet.Range["R6"].Text = "CESS paid by CESS Credit";
                    sheet.Range["R6"].CellStyle.WrapText = true;

                    // S to V show the cash-paid part per head. Together with K to R they make up
                    // the totals in G to J for the same row.
                    sheet.Range["S5:V5"].Merge();
                    sheet.Range["S5"].Text = " Tax Paid by Cash";
                    sheet.Range["S5:V5"].CellStyle.Color = Color.FromArgb(47, 117, 181);
                    sheet.Range["S6"].Text = "IGST";
                    sheet.Range["T6"].Text = "CGST";
                    sheet.Range["U6"].Text = "SGST";
                    sheet.Range["V6"].Text = "CESS";

                    // W to AL follow in four-column IGST, CGST, SGST, CESS groups: interest
                    // payable, interest paid by cash, late fees payable, then late fees paid by
                    // cash.
                    sheet.Range["W5:Z5"].Merge();
                    sheet.Range["W5"].Text = "Interest Payable";
                    sheet.Range["W5:Z5"].CellStyle.Color = Color.FromArgb(47, 117, 181);
                    sheet.Range["W6"].Text = "IGST";
                    sheet.Range["X6"].Text = "CGST";
                    sheet.Range["Y6"].Text = "SGST";
                    sheet.Range["Z6"].Text = "CESS";

                    sheet.Range["AA5:AD5"].Merge();
                    sheet.Range["AA5"].Text = "Interest Paid by Cash";
                    sheet.Range["AA5:AD5"].CellStyle.Color = Color.FromArgb(47, 117, 181);
                    sheet.Range["AA6"].Text = "IGST";
                    sheet.Range["AB6"].Text = "CGST";
                    sheet.Range["AC6"].Text = "SGST";
                    sheet.Range["AD6"].Text = "CESS";

                    sheet.Range["AE5:AH5"].Merge();
                    sheet.Range["AE5"].Text = "Late Fees Payable";
                    sheet.Range["AE5:AH5"].CellStyle.Color = Color.FromArgb(47, 117, 181);
                    sheet.Range["AE6"].Text = "IGST";
                    sheet.Range["AF6"].Text = "CGST";
                    sheet.Range["AG6"].Text = "SGST";
                    sheet.Range["AH6"].Text = "CESS";

                    sheet.Range["AI5:AL5"].Merge();
                    sheet.Range["AI5"].Text = "Late FeesPaid by Cash";
                    sheet.Range["AI5:AL5"].CellStyle.Color = Color.FromArgb(47, 117, 181);
                    sheet.Range["AI6"].Text = "IGST";
                    sheet.Range["AJ6"].Text = "CGST";
                    sheet.Range["AK6"].Text = "SGST";
                    sheet.Range["AL6"].Text = "CESS";

                    // The month labels are fixed in April-to-March order, whichever periods were
                    // chosen. Rows with no matching record stay empty apart from their formulas.
                    sheet.Range["A7"].Text = "April";
                    sheet.Range["A8"].Text = "May";
                    sheet.Range["A9"].Text = "June";
                    sheet.Range["A10"].Text = "July";
                    sheet.Range["A11"].Text = "August";
                    sheet.Range["A12"].Text = "September";
                    sheet.Range["A13"].Text = "October";
                    sheet.Range["A14"].Text = "November";
                    sheet.Range["A15"].Text = "December";
                    sheet.Range["A16"].Text = "January";
                    sheet.Range["A17"].Text = "February";
                    sheet.Range["A18"].Text = "March";
                    sheet.Range["A19"].Text = "Grand Total";

                    // For 2017-2018 the April, May and June rows are shaded grey across the whole
                    // first table. This matches the nine-period list for that year, which starts
                    // in July.
                    if (SelectedFY == "2017-2018")
                    {
                        sheet.Range["A7:AL7"].CellStyle.Color = Color.FromArgb(217, 217, 217);
                        sheet.Range["A8:AL8"].CellStyle.Color = Color.FromArgb(217, 217, 217);
                        sheet.Range["A9:AL9"].CellStyle.Color = Color.FromArgb(217, 217, 217);
                    }

                    // F7 to F18 total the four supply values B to E of their own row. For example,
                    // F10 = SUM(B10:E10) gives the July total.
                    sheet.Range["F7"].Formula = "=SUM(B7:E7)";
                    sheet.Range["F8"].Formula = "=SUM(B8:E8)";
                    sheet.Range["F9"].Formula = "=SUM(B9:E9)";
                    sheet.Range["F10"].Formula = "=SUM(B10:E10)";
                    sheet.Range["F11"].Formula = "=SUM(B11:E11)";
                    sheet.Range["F12"].Formula = "=SUM(B12:E12)";
                    sheet.Range["F13"].Formula = "=SUM(B13:E13)";
                    sheet.Range["F14"].Formula = "=SUM(B14:E14)";
                    sheet.Range["F15"].Formula = "=SUM(B15:E15)";
                    sheet.Range["F16"].Formula = "=SUM(B16:E16)";
                    sheet.Range["F17"].Formula = "=SUM(B17:E17)";
                    sheet.Range["F18"].Formula = "=SUM(B18:E18)";

                    // Row 19 sums rows 7 to 18 for every column B to AL, including the row totals
                    // in F, so F19 equals B19+C19+D19+E19.
                    sheet.Range["B19"].Formula = "=SUM(B7:B18)";
                    sheet.Range["C19"].Formula = "=SUM(C7:C18)";
                    sheet.Range["D19"].Formula = "=SUM(D7:D18)";
                    sheet.Range["E19"].Formula = "=SUM(E7:E18)";
                    sheet.Range["F19"].Formula = "=SUM(F7:F18)";
                    sheet.Range["G19"].Formula = "=SUM(G7:G18)";
                    sheet.Range["H19"].Formula = "=SUM(H7:H18)";
                    sheet.Range["I19"].Formula = "=SUM(I7:I18)";
                    sheet.Range["J19"].Formula = "=SUM(J7:J18)";
                    sheet.Range["K19"].Formula = "=SUM(K7:K18)";
                    sheet.Range["L19"].Formula = "=SUM(L7:L18)";
                    sheet.Range["M19"].Formula = "=SUM(M7:M18)";
                    sheet.Range["N19"].Formula = "=SUM(N7:N18)";
                    sheet.Range["O19"].Formula = "=SUM(O7:O18)";
                    sheet.Range["P19"].Formula = "=SUM(P7:P18)";
                    sheet.Range["Q19"].Formula = "=SUM(Q7:Q18)";
                    sheet.Range["R19"].Formula = "=SUM(R7:R18)";
                    sheet.Range["S19"].Formula = "=SUM(S7:S18)";
                    sheet.Range["T19"].Formula = "=SUM(T7:T18)";
                    sheet.Range["U19"].Formula = "=SUM(U7:U18)";
                    sheet.Range["V19"].Formula = "=SUM(V7:V18)";
                    sheet.Range["W19"].Formula = "=SUM(W7:W18)";
                    sheet.Range["X19"].Formula = "=SUM(X7:X18)";
                    sheet.Range["Y19"].Formula = "=SUM(Y7:Y18)";
                    sheet.Range["Z19"].Formula = "=SUM(Z7:Z18)";
                    sheet.Range["AA19"].Formula = "=SUM(AA7:AA18)";
                    sheet.Range["AB19"].Formula = "=SUM(AB7:AB18)";
                    sheet.Range["AC19"].Formula = "=SUM(AC7:AC18)";
                    sheet.Range["AD19"].Formula = "=SUM(AD7:AD18)";
                    sheet.Range["AE19"].Formula = "=SUM(AE7:AE18)";
                    sheet.Range["AF19"].Formula = "=SUM(AF7:AF18)";
                    sheet.Range["AG19"].Formula = "=SUM(AG7:AG18)";
                    sheet.Range["AH19"].Formula = "=SUM(AH7:AH18)";
                    sheet.Range["AI19"].Formula = "=SUM(AI7:AI18)";
                    sheet.Range["AJ19"].Formula = "=SUM(AJ7:AJ18)";
                    sheet.Range["AK19"].Formula = "=SUM(AK7:AK18)";
                    sheet.Range["AL19"].Formula = "=SUM(AL7:AL18)";


                    // Second table, rows 22 to 36 across A to AC: the inward supply values sit in
                    // B to E. Rows 24 to 35 are April to March and row 36 is the Grand Total.
                    sheet.Range["B22:E22"].Merge();
                    sheet.Range["B22"].Text = "Inward Supply Value";
                    sheet.Range["B22:E22"].CellStyle.Color = Color.FromArgb(47, 117, 181);
                    sheet.Range["A22"].Merge();
                    sheet.Range["A23"].Merge();
                    sheet.Range["A22:A23"].Merge();
                    sheet.Range["A22"].Text = "Month";
                    sheet.Range["A22:A23"].CellStyle.Color = Color.FromArgb(47, 117, 181);
                    // Row 23 subheadings for B to E are inward taxable, exempt and nil, non-GST,
                    // and a row total filled by formula.
                    sheet.Range["B23"].Text = "Inward Taxable";
                    sheet.Range["C23"].Text = "Exempt & Nil";
                    sheet.Range["D23"].Text = "Non-GST";
                    sheet.Range["E23"].Text = "Total";

                    // F to AC repeat the IGST, CGST, SGST, CESS pattern in six groups: tax
                    // payable, tax paid by cash, interest payable, interest paid by cash, late
                    // fees payable and late fees paid by cash. This is the first table's order
                    // without its credit columns.
                    sheet.Range["F22:I22"].Merge();
                    sheet.Range["F22"].Text = "Tax Payable(Reverse Charge)";
                    sheet.Range["F22:I22"].CellStyle.Color = Color.FromArgb(47, 117, 181);
                    sheet.Range["F23"].Text = "IGST";
                    sheet.Range["G23"].Text = "CGST";
                    sheet.Range["H23"].Text = "SGST";
                    sheet.Range["I23"].Text = "CESS";

                    sheet.Range["J22:M22"].Merge();
                    sheet.Range["J22"].Text = "Tax Paid by Cash";
                    sheet.Range["J22:M22"].CellStyle.Color = Color.FromArgb(47, 117, 181);
                    sheet.Range["J23"].Text = "IGST";
                    sheet.Range["K23"].Text = "CGST";
                    sheet.Range["L23"].Text = "SGST";
                    sheet.Range["M23"].Text = "CESS";

                    sheet.Range["N22:Q22"].Merge();
                    sheet.Range["N22"].Text = "Interest Payable";
                    sheet.Range["N22:Q22"].CellStyle.Color = Color.FromArgb(47, 117, 181);
                    sheet.Range["N23"].Text = "IGST";
                    sheet.Range["O23"].Text = "CGST";
                    sheet.Range["P23"].Text = "SGST";
                    sheet.Range["Q23"].Text = "CESS";

                    sheet.Range["R22:U22"].Merge();
                    sheet.Range["R22"].Text = "Interest Paid by Cash";
                    sheet.Range["R22:U22"].CellStyle.Color = Color.FromArgb(47, 117, 181);
                    sheet.Range["R23"].Text = "IGST";
                    sheet.Range["S23"].Text = "CGST";
                    sheet.Range["T23"].Text = "SGST";
                    sheet.Range["U23"].Text = "CESS";

                    sheet.Range["V22:Y22"].Merge();
                    sheet.Range["V22"].Text = "Late Fees Payable";
                    sheet.Range["V22:Y22"].CellStyle.Color = Color.FromArgb(47, 117, 181);
                    sheet.Range["V23"].Text = "IGST";
                    sheet.Range["W23"].Text = "CGST";
                    sheet.Range["X23"].Text = "SGST";
                    sheet.Range["Y23"].Text = "CESS";

                    sheet.Range["Z22:AC22"].Merge();
                    sheet.Range["Z22"].Text = "Late Fees Paid by Cash";
                    sheet.Range["Z22:AC22"].CellStyle.Color = Color.FromArgb(47, 117, 181);
                    sheet.Range["Z23"].Text = "IGST";
                    sheet.Range["AA23"].Text = "CGST";
                    sheet.Range["AB23"].Text = "SGST";
                    sheet.Range["AC23"].Text = "CESS";

                    // Applies the same 2017-2018 shading as the first table to the April to June
                    // rows 24 to 26, up to column AC.
                    if (SelectedFY == "2017-2018")
                    {
                        sheet.Range["A24:AC24"].CellStyle.Color = Color.FromArgb(217, 217, 217);
                        sheet.Range["A25:AC25"].CellStyle.Color = Color.FromArgb(217, 217, 217);
                        sheet.Range["A26:AC26"].CellStyle.Color = Color.FromArgb(217, 217, 217);
                    }

                    // Rows 20 and 21 become one merged white gap between the first and second
                    // tables.
                    sheet.Range["A20:AL21"].Merge();
                    sheet.Range["A20:AL21"].CellStyle.Color = Color.FromArgb(255, 255, 255);
                    sheet.Range["A24"].Text = "April";
                    sheet.Range["A25"].Text = "May";
                    sheet.Range["A26"].Text = "June";
                    sheet.Range["A27"].Text = "July";
                    sheet.Range["A28"].Text = "August";
                    sheet.Range["A29"].Text = "September";
                    sheet.Range["A30"].Text = "October";
                    sheet.Range["A31"].Text = "November";
                    sheet.Range["A32"].Text = "December";
                    sheet.Range["A33"].Text = "January";
                    sheet.Range["A34"].Text = "February";
                    sheet.Range["A35"].Text = "March";
                    sheet.Range["A36"].Text = "Grand Total";

                    // E24 to E35 total only B to D, the three inward value columns of the row. For
                    // example, E30 = SUM(B30:D30) gives the October total.
                    sheet.Range["E24"].Formula = "=SUM(B24:D24)";
                    sheet.Range["E25"].Formula = "=SUM(B25:D25)";
                    sheet.Range["E26"].Formula = "=SUM(B26:D26)";
                    sheet.Range["E27"].Formula = "=SUM(B27:D27)";
                    sheet.Range["E28"].Formula = "=SUM(B28:D28)";
                    sheet.Range["E29"].Formula = "=SUM(B29:D29)";
                    sheet.Range["E30"].Formula = "=SUM(B30:D30)";
                    sheet.Range["E31"].Formula = "=SUM(B31:D31)";
                    sheet.Range["E32"].Formula = "=SUM(B32:D32)";
                    sheet.Range["E33"].Formula = "=SUM(B33:D33)";
                    sheet.Range["E34"].Formula = "=SUM(B34:D34)";
                    sheet.Range["E35"].Formula = "=SUM(B35:D35)";

                    // Row 36 sums rows 24 to 35 for each column B to AC.
                    sheet.Range["B36"].Formula = "=SUM(B24:B35)";
                    sheet.Range["C36"].Formula = "=SUM(C24:C35)";
                    sheet.Range["D36"].Formula = "=SUM(D24:D35)";
                    sheet.Range["E36"].Formula = "=SUM(E24:E35)";
                    sheet.Range["F36"].Formula = "=SUM(F24:F35)";
                    sheet.Range["G36"].Formula = "=SUM(G24:G35)";
                    sheet.Range["H36"].Formula = "=SUM(H24:H35)";
                    sheet.Range["I36"].Formula = "=SUM(I24:I35)";
                    sheet.Range["J36"].Formula = "=SUM(J24:J35)";
                    sheet.Range["K36"].Formula = "=SUM(K24:K35)";
                    sheet.Range["L36"].Formula = "=SUM(L24:L35)";
                    sheet.Range["M36"].Formula = "=SUM(M24:M35)";
                    sheet.Range["N36"].Formula = "=SUM(N24:N35)";
                    sheet.Range["O36"].Formula = "=SUM(O24:O35)";
                    sheet.Range["P36"].Formula = "=SUM(P24:P35)";
                    sheet.Range["Q36"].Formula = "=SUM(Q24:Q35)";
                    sheet.Range["R36"].Formula = "=SUM(R24:R35)";
                    sheet.Range["S36"].Formula = "=SUM(S24:S35)";
                    sheet.Range["T36"].Formula = "=SUM(T24:T35)";
                    sheet.Range["U36"].Formula = "=SUM(U24:U35)";
                    sheet.Range["V36"].Formula = "=SUM(V24:V35)";
                    sheet.Range["W36"].Formula = "=SUM(W24:W35)";
                    sheet.Range["X36"].Formula = "=SUM(X24:X35)";
                    sheet.Range["Y36"].Formula = "=SUM(Y24:Y35)";
                    sheet.Range["Z36"].Formula = "=SUM(Z24:Z35)";
                    sheet.Range["AA36"].Formula = "=SUM(AA24:AA35)";
                    sheet.Range["AB36"].Formula = "=SUM(AB24:AB35)";
                    sheet.Range["AC36"].Formula = "=SUM(AC24:AC35)";

                    // Third table, rows 39 to 53 across A to U, has five four-column groups: ITC
                    // eligible other than reverse charge, eligible on reverse charge, net
                    // available, reversed and ineligible. It has no per-row total column, only the
                    // Grand Total in row 53.
                    sheet.Range["B39:E39"].Merge();
                    sheet.Range["B39"].Text = "ITC Eligible Other than Reverse Charge";
                    sheet.Range["B39:E39"].CellStyle.Color = Color.FromArgb(47, 117, 181);
                    sheet.Range["A39"].Merge();
                    sheet.Range["A40"].Merge();
                    sheet.Range["A39:A40"].Merge();
                    sheet.Range["A39"].Text = "Month";
                    sheet.Range["A39:A40"].CellStyle.Color = Color.FromArgb(47, 117, 181);
                    sheet.Range["B40"].Text = "IGST";
                    sheet.Range["C40"].Text = "CGST";
                    sheet.Range["D40"].Text = "SGST";
                    sheet.Range["E40"].Text = "CESS";

                    sheet.Range["F39:I39"].Merge();
                    sheet.Range["F39"].Text = "ITC Eligible on Reverse Charge";
                    sheet.Range["F39:I39"].CellStyle.Color = Color.FromArgb(47, 117, 181);
                    sheet.Range["F40"].Text = "IGST";
                    sheet.Range["G40"].Text = "CGST";
                    sheet.Range["H40"].Text = "SGST";
                    sheet.Range["I40"].Text = "CESS";

                    sheet.Range["J39:M39"].Merge();
                    sheet.Range["J39"].Text = " Net ITC Available";
                    sheet.Range["J39:M39"].CellStyle.Color = Color.FromArgb(47, 117, 181);
                    sheet.Range["J40"].Text = "IGST";
                    sheet.Range["K40"].Text = "CGST";
                    sheet.Range["L40"].Text = "SGST";
                    sheet.Range["M40"].Text = "CESS";

                    sheet.Range["N39:Q39"].Merge();
                    sheet.Range["N39"].Text = "ITC Reversed";
                    sheet.Range["N39:Q39"].CellStyle.Color = Color.FromArgb(47, 117, 181);
                    sheet.Range["N40"].Text = "IGST";
                    sheet.Range["O40"].Text = "CGST";
                    sheet.Range["P40"].Text = "SGST";
                    sheet.Range["Q40"].Text = "CESS";

                    sheet.Range["R39:U39"].Merge();
                    sheet.Range["R39"].Text = "ITC Ineligible";
                    sheet.Range["R39:U39"].CellStyle.Color = Color.FromArgb(47, 117, 181);
                    sheet.Range["R40"].Text = "IGST";
                    sheet.Range["S40"].Text = "CGST";
                    sheet.Range["T40"].Text = "SGST";
                    sheet.Range["U40"].Text = "CESS";


                    // Fills the whole caption row 39 from A to U, including the cells already
                    // coloured group by group above.
                    sheet.Range["A39:U39"].CellStyle.Color = Color.FromArgb(47, 117, 181);
                    // Rows 37 and 38 become one merged white gap before the third table.
                    sheet.Range["A37:AL38"].Merge();
                    sheet.Range["A37:AL38"].CellStyle.Color = Color.FromArgb(255, 255, 255);
                    sheet.Range["A41"].Text = "April";
                    sheet.Range["A42"].Text = "May";
                    sheet.Range["A43"].Text = "June";
                    sheet.Range["A44"].Text = "July";
                    sheet.Range["A45"].Text = "August";
                    sheet.Range["A46"].Text = "September";
                    sheet.Range["A47"].Text = "October";
                    sheet.Range["A48"].Text = "November";
                    sheet.Range["A49"].Text = "December";
                    sheet.Range["A50"].Text = "January";
                    sheet.Range["A51"].Text = "February";
                    sheet.Range["A52"].Text = "March";
                    sheet.Range["A53"].Text = "Grand Total";
                    // Shades April to June, rows 41 to 43, for 2017-2018, as in the other two
                    // tables.
                    if (SelectedFY == "2017-2018")
                    {
                        sheet.Range["A41:U41"].CellStyle.Color = Color.FromArgb(217, 217, 217);
                        sheet.Range["A42:U42"].CellStyle.Color = Color.FromArgb(217, 217, 217);
                        sheet.Range["A43:U43"].CellStyle.Color = Color.FromArgb(217, 217, 217);
                    }

                    // Row 53 sums rows 41 to 52 for each column B to U.
                    sheet.Range["B53"].Formula = "=SUM(B41:B52)";
                    sheet.Range["C53"].Formula = "=SUM(C41:C52)";
                    sheet.Range["D53"].Formula = "=SUM(D41:D52)";
                    sheet.Range["E53"].Formula = "=SUM(E41:E52)";
                    sheet.Range["F53"].Formula = "=SUM(F41:F52)";
                    sheet.Range["G53"].Formula = "=SUM(G41:G52)";
                    sheet.Range["H53"].Formula = "=SUM(H41:H52)";
                    sheet.Range["I53"].Formula = "=SUM(I41:I52)";
                    sheet.Range["J53"].Formula = "=SUM(J41:J52)";
                    sheet.Range["K53"].Formula = "=SUM(K41:K52)";
                    sheet.Range["L53"].Formula = "=SUM(L41:L52)";
                    sheet.Range["M53"].Formula = "=SUM(M41:M52)";
                    sheet.Range["N53"].Formula = "=SUM(N41:N52)";
                    sheet.Range["O53"].Formula = "=SUM(O41:O52)";
                    sheet.Range["P53"].Formula = "=SUM(P41:P52)";
                    sheet.Range["Q53"].Formula = "=SUM(Q41:Q52)";
                    sheet.Range["R53"].Formula = "=SUM(R41:R52)";
                    sheet.Range["S53"].Formula = "=SUM(S41:S52)";
                    sheet.Range["T53"].Formula = "=SUM(T41:T52)";
                    sheet.Range["U53"].Formula = "=SUM(U41:U52)";

                    // Index 5 of the zero-based Rows array is sheet row 6, the subheading row with
                    // wrapped text. Setting its height to 30 gives the wrapped captions room.
                    sheet.Rows[5].RowHeight = 30;

                    // These are the target rows for the current period in the three tables. They
                    // are declared outside the loop, set by the switch for each period, and keep
                    // their values between iterations.
                    string row3B = "";
                    string row3BOffset = "";
                    string row3BITC = "";

                    // Each period is handled on its own. Periods with no stored record are
                    // skipped, and their rows stay blank, which SUM ignores.
                    foreach (var strFilingPeriod in strFilingPeriodList)
                    {
                        // Looks up the record matching the taxpayer, the period and ViewMode
                        // "Download Data". FirstOrDefault takes the first match without any
                        // ordering and returns null when there is none.
                        var gstr3bData = Gstr3bContext.dbGstr3B.FirstOrDefault(x => x.ClientId == FormInfo.TaxPayerID && x.FilingPeriod == strFilingPeriod && x.ViewMode == "Download Data");

                        if (gstr3bData != null)
                        {
                            // The first two characters of the MMyyyy code choose the rows.
                            // Matching month rows in the three tables are 17 apart: April is 7, 24
                            // and 41, and each later month adds one, so "03" (March) maps to 18,
                            // 35 and 52.
                            var strMonth = strFilingPeriod.Substring(0, 2);

                            switch (strMonth)
                            {
                                case "04":
                                    {
                                        row3B = "7";
                                        row3BOffset = "24";
                                        row3BITC = "41";
                                        break;
                                    }
                                case "05":
                                    {
                                        row3B = "8";
                                        row3BOffset = "25";
                                        row3BITC = "42";
                                        break;
                                    }
                                case "06":
                                    {
                                        row3B = "9";
                                        row3BOffset = "26";
                                        row3BITC = "43";
                                        break;
                                    }
                                case "07":
                                    {
                                        row3B = "10";
                                        row3BOffset = "27";
                                        row3BITC = "44";
                                        break;
                                    }
                                case "08":
                                    {
                                        row3B = "11";
                                        row3BOffset = "28";
                                        row3BITC = "45";
                                        break;
                                    }
                                case "09":
                                    {
                                        row3B = "12";
                                        row3BOffset = "29";
                                        row3BITC = "46";
                                        break;
                                    }
                                case "10":
                                    {
                                        row3B = "13";
                                        row3BOffset = "30";
                                        row3BITC = "47";
                                        break;
                                    }
                                case "11":
                                    {
                                        row3B = "14";
                                        row3BOffset = "31";
                                        row3BITC = "48";
                                        break;
                                    }
                                case "12":
                                    {
                                        row3B = "15";
                                        row3BOffset = "32";
                                        row3BITC = "49";
                                        break;
                                    }
                                case "01":
                                    {
                                        row3B = "16";
                                        row3BOffset = "33";
                                        row3BITC = "50";
                                        break;
                                    }
                                case "02":
                                    {
                                        row3B = "17";
                                        row3BOffset = "34";
                                        row3BITC = "51";
                                        break;
                                    }
                                case "03":
                                    {
                                        row3B = "18";
                                        row3BOffset = "35";
                                        row3BITC = "52";
                                        break;
                                    }

                            }

                            // Outward values B to E come straight from the record. `?? 0` turns a
                            // null amount into zero, and the value is converted to double, rounded
                            // to two places and written as text in the current culture's format.
                            // Math.Round uses banker's rounding by default, so 10.125 becomes
                            // 10.12, not 10.13.
                            sheet.Range[$"B{row3B}"].Value2 = Math.Round(Convert.ToDouble(gstr3bData?.OutTaxableValue ?? 0), 2).ToString();
                            sheet.Range[$"C{row3B}"].Value2 = Math.Round(Convert.ToDouble(gstr3bData?.ZeroTaxableValue ?? 0), 2).ToString();
                            sheet.Range[$"D{row3B}"].Value2 = Math.Round(Convert.ToDouble(gstr3bData?.NilTaxableValue ?? 0), 2).ToString();
                            sheet.Range[$"E{row3B}"].Value2 = Math.Round(Convert.ToDouble(gstr3bData?.NonGstOutTaxableValue ?? 0), 2).ToString();

                            // Offset rows are read only when the list exists and has entries.
                            // Otherwise G to AL of this month receive no value.
                            if (gstr3bData.OffsetLiability != null && gstr3bData.OffsetLiability.Count > 0)
                            {
                                // Selects offset rows by exact Description text, so rows with
                                // other wording, casing or spacing are left out. An empty
                                // selection still writes zeros into every column below, because
                                // each Sum over no rows is 0.
                                var form3bOffsetLiabilityOtherThanReverseCharge = gstr3bData.OffsetLiability.Where(x => x.Description == "OTHER THAN REVERSE CHARGE [Already Paid Details]").ToList();

                                if (form3bOffsetLiabilityOtherThanReverseCharge != null)
                                {
                                    // G totals every IGST settlement field: ITC IGST, ITC CGST,
                                    // ITC SGST and cash. Example: 1000, 200, 0 and 300 give G =
                                    // 1500, and below K = 1000, L = 200, M = 0 and S = 300. So G
                                    // equals K+L+M+S for the same row.
                                    sheet.Range[$"G{row3B}"].Value2 = Math.Round(Convert.ToDouble(form3bOffsetLiabilityOtherThanReverseCharge.Sum(x => x.IgstUtilizeItcIgst ?? 0) + form3bOffsetLiabilityOtherThanReverseCharge.Sum(x => x.IgstUtilizeItcCgst ?? 0) + form3bOffsetLiabilityOtherThanReverseCharge.Sum(x => x.IgstUtilizeItcSgst ?? 0) + form3bOffsetLiabilityOtherThanReverseCharge.Sum(x => x.IgstUtilizeCashIgst ?? 0)), 2).ToString();
                                    sheet.Range[$"H{row3B}"].Value2 = Math.Round(Convert.ToDouble(form3bOffsetLiabilityOtherThanReverseCharge.Sum(x => x.CgstUtilizeItcIgst ?? 0) + form3bOffsetLiabilityOtherThanReverseCharge.Sum(x => x.CgstUtilizeItcCgst ?? 0) + form3bOffsetLiabilityOtherThanReverseCharge.Sum(x => x.CgstUtilizeCashCgst ?? 0)), 2).ToString();
                                    sheet.Range[$"I{row3B}"].Value2 = Math.Round(Convert.ToDouble(form3bOffsetLiabilityOtherThanReverseCharge.Sum(x => x.SgstUtilizeItcIgst ?? 0) + form3bOffsetLiabilityOtherThanReverseCharge.Sum(x => x.SgstUtilizeItcSgst ?? 0) + form3bOffsetLiabilityOtherThanReverseCharge.Sum(x => x.SgstUtilizeCashSgst ?? 0)), 2).ToString();
                                    sheet.Range[$"J{row3B}"].Value2 = Math.Round(Convert.ToDouble(form3bOffsetLiabilityOtherThanReverseCharge.Sum(x => x.CessUtilizeItcCess ?? 0) + form3bOffsetLiabilityOtherThanReverseCharge.Sum(x => x.CessUtilizeCashCess ?? 0)), 2).ToString();
                                    sheet.Range[$"K{row3B}"].Value2 = Math.Round(Convert.ToDouble(form3bOffsetLiabilityOtherThanReverseCharge.Sum(x => x.IgstUtilizeItcIgst ?? 0)), 2).ToString();
                                    sheet.Range[$"L{row3B}"].Value2 = Math.Round(Convert.ToDouble(form3bOffsetLiabilityOtherThanReverseCharge.Sum(x => x.IgstUtilizeItcCgst ?? 0)), 2).ToString();
                                    sheet.Range[$"M{row3B}"].Value2 = Math.Round(Convert.ToDouble(form3bOffsetLiabilityOtherThanReverseCharge.Sum(x => x.IgstUtilizeItcSgst ?? 0)), 2).ToString();
                                    sheet.Range[$"N{row3B}"].Value2 = Math.Round(Convert.ToDouble(form3bOffsetLiabilityOtherThanReverseCharge.Sum(x => x.CgstUtilizeItcIgst ?? 0)), 2).ToString();
                                    sheet.Range[$"O{row3B}"].Value2 = Math.Round(Convert.ToDouble(form3bOffsetLiabilityOtherThanReverseCharge.Sum(x => x.CgstUtilizeItcCgst ?? 0)), 2).ToString();
                                    sheet.Range[$"P{row3B}"].Value2 = Math.Round(Convert.ToDouble(form3bOffsetLiabilityOtherThanReverseCharge.Sum(x => x.SgstUtilizeItcIgst ?? 0)), 2).ToString();
                                    sheet.Range[$"Q{row3B}"].Value2 = Math.Round(Convert.ToDouble(form3bOffsetLiabilityOtherThanReverseCharge.Sum(x => x.SgstUtilizeItcSgst ?? 0)), 2).ToString();
                                    sheet.Range[$"R{row3B}"].Value2 = Math.Round(Convert.ToDouble(form3bOffsetLiabilityOtherThanReverseCharge.Sum(x => x.CessUtilizeItcCess ?? 0)), 2).ToString();
                                    sheet.Range[$"S{row3B}"].Value2 = Math.Round(Convert.ToDouble(form3bOffsetLiabilityOtherThanReverseCharge.Sum(x => x.IgstUtilizeCashIgst ?? 0)), 2).ToString();
                                    sheet.Range[$"T{row3B}"].Value2 = Math.Round(Convert.ToDouble(form3bOffsetLiabilityOtherThanReverseCharge.Sum(x => x.CgstUtilizeCashCgst ?? 0)), 2).ToString();
                                    sheet.Range[$"U{row3B}"].Value2 = Math.Round(Convert.ToDouble(form3bOffsetLiabilityOtherThanReverseCharge.Sum(x => x.SgstUtilizeCashSgst ?? 0)), 2).ToString();
                                    sheet.Range[$"V{row3B}"].Value2 = Math.Round(Convert.ToDouble(form3bOffsetLiabilityOtherThanReverseCharge.Sum(x => x.CessUtilizeCashCess ?? 0)), 2).ToString();
                                    // W to Z and AA to AD are both filled from the
                                    // *UtilizeCashInterest sums, so the interest payable and
                                    // interest paid groups show the same figure for each head.
                                    sheet.Range[$"W{row3B}"].Value2 = Math.Round(Convert.ToDouble(form3bOffsetLiabilityOtherThanReverseCharge.Sum(x => x.IgstUtilizeCashInterest ?? 0)), 2).ToString();
                                    sheet.Range[$"X{row3B}"].Value2 = Math.Round(Convert.ToDouble(form3bOffsetLiabilityOtherThanReverseCharge.Sum(x => x.CgstUtilizeCashInterest ?? 0)), 2).ToString();
                                    sheet.Range[$"Y{row3B}"].Value2 = Math.Round(Convert.ToDouble(form3bOffsetLiabilityOtherThanReverseCharge.Sum(x => x.SgstUtilizeCashInterest ?? 0)), 2).ToString();
                                    sheet.Range[$"Z{row3B}"].Value2 = Math.Round(Convert.ToDouble(form3bOffsetLiabilityOtherThanReverseCharge.Sum(x => x.CessUtilizeCashInterest ?? 0)), 2).ToString();
                                    sheet.Range[$"AA{row3B}"].Value2 = Math.Round(Convert.ToDouble(form3bOffsetLiabilityOtherThanReverseCharge.Sum(x => x.IgstUtilizeCashInterest ?? 0)), 2).ToString();
                                    sheet.Range[$"AB{row3B}"].Value2 = Math.Round(Convert.ToDouble(form3bOffsetLiabilityOtherThanReverseCharge.Sum(x => x.CgstUtilizeCashInterest ?? 0)), 2).ToString();
                                    sheet.Range[$"AC{row3B}"].Value2 = Math.Round(Convert.ToDouble(form3bOffsetLiabilityOtherThanReverseCharge.Sum(x => x.SgstUtilizeCashInterest ?? 0)), 2).ToString();
                                    sheet.Range[$"AD{row3B}"].Value2 = Math.Round(Convert.ToDouble(form3bOffsetLiabilityOtherThanReverseCharge.Sum(x => x.CessUtilizeCashInterest ?? 0)), 2).ToString();
                                    // AE to AH and AI to AL both come from the *UtilizeCashFee
                                    // sums, so late fees payable and late fees paid by cash match
                                    // for each head.
                                    sheet.Range[$"AE{row3B}"].Value2 = Math.Round(Convert.ToDouble(form3bOffsetLiabilityOtherThanReverseCharge.Sum(X => X.IgstUtilizeCashFee ?? 0)), 2).ToString();
                                    sheet.Range[$"AF{row3B}"].Value2 = Math.Round(Convert.ToDouble(form3bOffsetLiabilityOtherThanReverseCharge.Sum(X => X.CgstUtilizeCashFee ?? 0)), 2).ToString();
                                    sheet.Range[$"AG{row3B}"].Value2 = Math.Round(Convert.ToDouble(form3bOffsetLiabilityOtherThanReverseCharge.Sum(X => X.SgstUtilizeCashFee ?? 0)), 2).ToString();
                                    sheet.Range[$"AH{row3B}"].Value2 = Math.Round(Convert.ToDouble(form3bOffsetLiabilityOtherThanReverseCharge.Sum(X => X.CessUtilizeCashFee ?? 0)), 2).ToString();
                                    sheet.Range[$"AI{row3B}"].Value2 = Math.Round(Convert.ToDouble(form3bOffsetLiabilityOtherThanReverseCharge.Sum(X => X.IgstUtilizeCashFee ?? 0)), 2).ToString();
                                    sheet.Range[$"AJ{row3B}"].Value2 = Math.Round(Convert.ToDouble(form3bOffsetLiabilityOtherThanReverseCharge.Sum(X => X.CgstUtilizeCashFee ?? 0)), 2).ToString();
                                    sheet.Range[$"AK{row3B}"].Value2 = Math.Round(Convert.ToDouble(form3bOffsetLiabilityOtherThanReverseCharge.Sum(X => X.SgstUtilizeCashFee ?? 0)), 2).ToString();
                                    sheet.Range[$"AL{row3B}"].Value2 = Math.Round(Convert.ToDouble(form3bOffsetLiabilityOtherThanReverseCharge.Sum(X => X.CessUtilizeCashFee ?? 0)), 2).ToString();
                                }
                            }

                            // Second table values: B is InTaxableValue. C, under "Exempt & Nil",
                            // adds GSTInter and GSTIntra, so 500 and 250 give 750. D adds
                            // NonGSTInter and NonGSTIntra, and E is left to its row formula.
                            sheet.Range[$"B{row3BOffset}"].Value2 = Math.Round(Convert.ToDouble(gstr3bData?.InTaxableValue ?? 0), 2).ToString();
                            sheet.Range[$"C{row3BOffset}"].Value2 = Math.Round(Convert.ToDouble((gstr3bData?.GSTInter ?? 0) + (gstr3bData?.GSTIntra ?? 0)), 2).ToString();
                            sheet.Range[$"D{row3BOffset}"].Value2 = Math.Round(Convert.ToDouble((gstr3bData?.NonGSTInter ?? 0) + (gstr3bData?.NonGSTIntra ?? 0)), 2).ToString();

                            if (gstr3bData.OffsetLiability != null && gstr3bData.OffsetLiability.Count > 0)
                            {
                                // Reverse-charge offset rows match either of two exact Description
                                // texts. Records with either wording are summed together into the
                                // same cells.
                                var form3bOffsetLiabilityReverseCharge = gstr3bData.OffsetLiability.Where(x => x.Description == "REVERSE CHARGE [Already Paid Details]" || x.Description == "REVERSE CHARGE and Supplies made u/s 9(5)[Already Paid Details]").ToList();

                                if (form3bOffsetLiabilityReverseCharge != null)
                                {
                                    // F to I (tax payable) and J to M (paid by cash) both take the
                                    // cash-utilisation sums for each head. In this table,
                                    // therefore, the reverse-charge tax payable equals the cash
                                    // paid.
                                    sheet.Range[$"F{row3BOffset}"].Value2 = Math.Round(Convert.ToDouble(form3bOffsetLiabilityReverseCharge.Sum(x => x.IgstUtilizeCashIgst ?? 0)), 2).ToString();
                                    sheet.Range[$"G{row3BOffset}"].Value2 = Math.Round(Convert.ToDouble(form3bOffsetLiabilityReverseCharge.Sum(x => x.CgstUtilizeCashCgst ?? 0)), 2).ToString();
                                    sheet.Range[$"H{row3BOffset}"].Value2 = Math.Round(Convert.ToDouble(form3bOffsetLiabilityReverseCharge.Sum(x => x.SgstUtilizeCashSgst ?? 0)), 2).ToString();
                                    sheet.Range[$"I{row3BOffset}"].Value2 = Math.Round(Convert.ToDouble(form3bOffsetLiabilityReverseCharge.Sum(x => x.CessUtilizeCashCess ?? 0)), 2).ToString();

                                    sheet.Range[$"J{row3BOffset}"].Value2 = Math.Round(Convert.ToDouble(form3bOffsetLiabilityReverseCharge.Sum(x => x.IgstUtilizeCashIgst ?? 0)), 2).ToString();
                                    sheet.Range[$"K{row3BOffset}"].Value2 = Math.Round(Convert.ToDouble(form3bOffsetLiabilityReverseCharge.Sum(x => x.CgstUtilizeCashCgst ?? 0)), 2).ToString();
                                    sheet.Range[$"L{row3BOffset}"].Value2 = Math.Round(Convert.ToDouble(form3bOffsetLiabilityReverseCharge.Sum(x => x.SgstUtilizeCashSgst ?? 0)), 2).ToString();
                                    sheet.Range[$"M{row3BOffset}"].Value2 = Math.Round(Convert.ToDouble(form3bOffsetLiabilityReverseCharge.Sum(x => x.CessUtilizeCashCess ?? 0)), 2).ToString();
                                    // N to Q and R to U both take the cash interest sums, and V to
                                    // Y and Z to AC both take the cash fee sums. This mirrors the
                                    // paired groups in the first table.
                                    sheet.Range[$"N{row3BOffset}"].Value2 = Math.Round(Convert.ToDouble(form3bOffsetLiabilityReverseCharge.Sum(x => x.IgstUtilizeCashInterest ?? 0)), 2).ToString();
                                    sheet.Range[$"O{row3BOffset}"].Value2 = Math.Round(Convert.ToDouble(form3bOffsetLiabilityReverseCharge.Sum(x => x.CgstUtilizeCashInterest ?? 0)), 2).ToString();
                                    sheet.Range[$"P{row3BOffset}"].Value2 = Math.Round(Convert.ToDouble(form3bOffsetLiabilityReverseCharge.Sum(x => x.SgstUtilizeCashInterest ?? 0)), 2).ToString();
                                    sheet.Range[$"Q{row3BOffset}"].Value2 = Math.Round(Convert.ToDouble(form3bOffsetLiabilityReverseCharge.Sum(x => x.CessUtilizeCashInterest ?? 0)), 2).ToString();
                                    sheet.Range[$"R{row3BOffset}"].Value2 = Math.Round(Convert.ToDouble(form3bOffsetLiabilityReverseCharge.Sum(x => x.IgstUtilizeCashInterest ?? 0)), 2).ToString();
                                    sheet.Range[$"S{row3BOffset}"].Value2 = Math.Round(Convert.ToDouble(form3bOffsetLiabilityReverseCharge.Sum(x => x.CgstUtilizeCashInterest ?? 0)), 2).ToString();
                                    sheet.Range[$"T{row3BOffset}"].Value2 = Math.Round(Convert.ToDouble(form3bOffsetLiabilityReverseCharge.Sum(x => x.SgstUtilizeCashInterest ?? 0)), 2).ToString();
                                    sheet.Range[$"U{row3BOffset}"].Value2 = Math.Round(Convert.ToDouble(form3bOffsetLiabilityReverseCharge.Sum(x => x.CessUtilizeCashInterest ?? 0)), 2).ToString();
                                    sheet.Range[$"V{row3BOffset}"].Value2 = Math.Round(Convert.ToDouble(form3bOffsetLiabilityReverseCharge.Sum(X => X.IgstUtilizeCashFee ?? 0)), 2).ToString();
                                    sheet.Range[$"W{row3BOffset}"].Value2 = Math.Round(Convert.ToDouble(form3bOffsetLiabilityReverseCharge.Sum(X => X.CgstUtilizeCashFee ?? 0)), 2).ToString();
                                    sheet.Range[$"X{row3BOffset}"].Value2 = Math.Round(Convert.ToDouble(form3bOffsetLiabilityReverseCharge.Sum(X => X.SgstUtilizeCashFee ?? 0)), 2).ToString();
                                    sheet.Range[$"Y{row3BOffset}"].Value2 = Math.Round(Convert.ToDouble(form3bOffsetLiabilityReverseCharge.Sum(X => X.CessUtilizeCashFee ?? 0)), 2).ToString();
                                    sheet.Range[$"Z{row3BOffset}"].Value2 = Math.Round(Convert.ToDouble(form3bOffsetLiabilityReverseCharge.Sum(X => X.IgstUtilizeCashFee ?? 0)), 2).ToString();
                                    sheet.Range[$"AA{row3BOffset}"].Value2 = Math.Round(Convert.ToDouble(form3bOffsetLiabilityReverseCharge.Sum(X => X.CgstUtilizeCashFee ?? 0)), 2).ToString();
                                    sheet.Range[$"AB{row3BOffset}"].Value2 = Math.Round(Convert.ToDouble(form3bOffsetLiabilityReverseCharge.Sum(X => X.SgstUtilizeCashFee ?? 0)), 2).ToString();
                                    sheet.Range[$"AC{row3BOffset}"].Value2 = Math.Round(Convert.ToDouble(form3bOffsetLiabilityReverseCharge.Sum(X => X.CessUtilizeCashFee ?? 0)), 2).ToString();

                                }
                            }

                            // Third table: B adds IMPGIGSTAmt, IMPSIGSTAmt, ISDIGSTAmt and
                            // OtherIGSTAmt, so 100, 50, 0 and 850 give 1000. C and D add only the
                            // ISD and Other amounts for CGST and SGST. E adds the four cess
                            // amounts.
                            sheet.Range[$"B{row3BITC}"].Value2 = Math.Round(Convert.ToDouble((gstr3bData?.IMPGIGSTAmt ?? 0) + (gstr3bData?.IMPSIGSTAmt ?? 0) + (gstr3bData?.ISDIGSTAmt ?? 0) + (gstr3bData?.OtherIGSTAmt ?? 0)), 2).ToString();
                            sheet.Range[$"C{row3BITC}"].Value2 = Math.Round(Convert.ToDouble((gstr3bData?.ISDCGSTAmt ?? 0) + (gstr3bData?.OtherCGSTAmt ?? 0)), 2).ToString();
                            sheet.Range[$"D{row3BITC}"].Value2 = Math.Round(Convert.ToDouble((gstr3bData?.ISDSGSTAmt ?? 0) + (gstr3bData?.OtherSGSTAmt ?? 0)), 2).ToString();
                            sheet.Range[$"E{row3BITC}"].Value2 = Math.Round(Convert.ToDouble((gstr3bData?.IMPGInvCessAmt ?? 0) + (gstr3bData?.IMPSInvCessAmt ?? 0) + (gstr3bData?.ISDInvCessAmt ?? 0) + (gstr3bData?.OtherInvCessAmt ?? 0)), 2).ToString();
                            sheet.Range[$"F{row3BITC}"].Value2 = Math.Round(Convert.ToDouble((gstr3bData?.ISRCIGSTAmt ?? 0)), 2).ToString();
                            sheet.Range[$"G{row3BITC}"].Value2 = Math.Round(Convert.ToDouble((gstr3bData?.ISRCCGSTAmt ?? 0)), 2).ToString();
                            sheet.Range[$"H{row3BITC}"].Value2 = Math.Round(Convert.ToDouble((gstr3bData?.ISRCSGSTAmt ?? 0)), 2).ToString();
                            sheet.Range[$"I{row3BITC}"].Value2 = Math.Round(Convert.ToDouble((gstr3bData?.ISRCInvCessAmt ?? 0)), 2).ToString();
                            // J to M copy the stored Net amounts as they are; they are not
                            // recomputed from the columns before them.
                            sheet.Range[$"J{row3BITC}"].Value2 = Math.Round(Convert.ToDouble((gstr3bData?.NetIGSTAmt ?? 0)), 2).ToString();
                            sheet.Range[$"K{row3BITC}"].Value2 = Math.Round(Convert.ToDouble((gstr3bData?.NetCGSTAmt ?? 0)), 2).ToString();
                            sheet.Range[$"L{row3BITC}"].Value2 = Math.Round(Convert.ToDouble((gstr3bData?.NetSGSTAmt ?? 0)), 2).ToString();
                            sheet.Range[$"M{row3BITC}"].Value2 = Math.Round(Convert.ToDouble((gstr3bData?.NetInvCessAmt ?? 0)), 2).ToString();
                            // N to Q add the Rule and OtherRev amounts per head, so RuleCGSTAmt 40
                            // and OtherRevCGSTAmt 10 give O = 50. R to U add the Inelgibile and
                            // InelgOth amounts in the same way.
                            sheet.Range[$"N{row3BITC}"].Value2 = Math.Round(Convert.ToDouble((gstr3bData?.RuleIGSTAmt ?? 0) + (gstr3bData?.OtherRevIGSTAmt ?? 0)), 2).ToString();
                            sheet.Range[$"O{row3BITC}"].Value2 = Math.Round(Convert.ToDouble((gstr3bData?.RuleCGSTAmt ?? 0) + (gstr3bData?.OtherRevCGSTAmt ?? 0)), 2).ToString();
                            sheet.Range[$"P{row3BITC}"].Value2 = Math.Round(Convert.ToDouble((gstr3bData?.RuleSGSTAmt ?? 0) + (gstr3bData?.OtherRevSGSTAmt ?? 0)), 2).ToString();
                            sheet.Range[$"Q{row3BITC}"].Value2 = Math.Round(Convert.ToDouble((gstr3bData?.RuleInvCessAmt ?? 0) + (gstr3bData?.OtherRevInvCessAmt ?? 0)), 2).ToString();
                            sheet.Range[$"R{row3BITC}"].Value2 = Math.Round(Convert.ToDouble((gstr3bData?.InelgibileIGSTAmt ?? 0) + (gstr3bData?.InelgOthIGSTAmt ?? 0)), 2).ToString();
                            sheet.Range[$"S{row3BITC}"].Value2 = Math.Round(Convert.ToDouble((gstr3bData?.InelgibileCGSTAmt ?? 0) + (gstr3bData?.InelgOthCGSTAmt ?? 0)), 2).ToString();
                            sheet.Range[$"T{row3BITC}"].Value2 = Math.Round(Convert.ToDouble((gstr3bData?.InelgibileSGSTAmt ?? 0) + (gstr3bData?.InelgOthSGSTAmt ?? 0)), 2).ToString();
                            sheet.Range[$"U{row3BITC}"].Value2 = Math.Round(Convert.ToDouble((gstr3bData?.InelgibileInvCessAmt ?? 0) + (gstr3bData?.InelgOthInvCessAmt ?? 0)), 2).ToString();
                        }

                    }

                    // Styling runs after the data is written, so UsedRange includes every written
                    // cell. Font and thin edge borders are set on each cell's style in that area,
                    // and specific cells are overridden afterwards.
                    sheet.UsedRange.CellStyle.Font.FontName = "Calibri";
                    sheet.UsedRange.CellStyle.Font.Size = 9;
                    sheet.UsedRange.CellStyle.Borders[ExcelBordersIndex.EdgeLeft].LineStyle = ExcelLineStyle.Thin;
                    sheet.UsedRange.CellStyle.Borders[ExcelBordersIndex.EdgeRight].LineStyle = ExcelLineStyle.Thin;
                    sheet.UsedRange.CellStyle.Borders[ExcelBordersIndex.EdgeTop].LineStyle = ExcelLineStyle.Thin;
                    sheet.UsedRange.CellStyle.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Thin;
                    // E1 gets 14-point text for the title after the 9-point base is applied;
                    // running these in the other order would shrink the title back to 9 points.
                    sheet.Range["E1"].CellStyle.Font.Size = 14;
                    // Bold goes on header rows 1 to 6 and on the caption rows of the second and
                    // third tables. It then goes on the whole of column A from row 1 to 53, so
                    // every month name and Grand Total label is bold.
                    sheet.Range["A1:AL1"].CellStyle.Font.Bold = true;
                    sheet.Range["A2:AL2"].CellStyle.Font.Bold = true;
                    sheet.Range["A3:AL3"].CellStyle.Font.Bold = true;
                    sheet.Range["A4:AL4"].CellStyle.Font.Bold = true;
                    sheet.Range["A5:AL5"].CellStyle.Font.Bold = true;
                    sheet.Range["B5:AL5"].CellStyle.Font.Bold = true;
                    sheet.Range["A6:AL6"].CellStyle.Font.Bold = true;
                    sheet.Range["B22:AC22"].CellStyle.Font.Bold = true;
                    sheet.Range["A23:AC23"].CellStyle.Font.Bold = true;
                    sheet.Range["B39:U39"].CellStyle.Font.Bold = true;
                    sheet.Range["A40:U40"].CellStyle.Font.Bold = true;

                    sheet.Range["A1:A53"].CellStyle.Font.Bold = true;


                    // The title block is left-aligned and vertically centred, and the
                    // financial-year label and value in AI:AL are centred both ways.
                    sheet.Range["E1:AH1"].CellStyle.HorizontalAlignment = ExcelHAlign.HAlignLeft;
                    sheet.Range["E1:AH1"].CellStyle.VerticalAlignment = ExcelVAlign.VAlignCenter;
                    // Re-applies thin borders on all four edges of each cell in row 1, from A to
                    // AL, after the UsedRange pass.
                    sheet.Range["A1:AL1"].CellStyle.Borders[ExcelBordersIndex.EdgeLeft].LineStyle = ExcelLineStyle.Thin;
                    sheet.Range["A1:AL1"].CellStyle.Borders[ExcelBordersIndex.EdgeRight].LineStyle = ExcelLineStyle.Thin;
                    sheet.Range["A1:AL1"].CellStyle.Borders[ExcelBordersIndex.EdgeTop].LineStyle = ExcelLineStyle.Thin;
                    sheet.Range["A1:AL1"].CellStyle.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Thin;
                    sheet.Range["AI1:AL1"].CellStyle.HorizontalAlignment = ExcelHAlign.HAlignCenter;
                    sheet.Range["AI1:AL1"].CellStyle.VerticalAlignment = ExcelVAlign.VAlignCenter;
                    // Group captions in rows 5, 22 and 39 and the merged "Month" cells are centred
                    // both ways across their merged spans.
                    sheet.Range["A7:A8"].CellStyle.HorizontalAlignment = ExcelHAlign.HAlignCenter;
                    sheet.Range["A7:A8"].CellStyle.VerticalAlignment = ExcelVAlign.VAlignCenter;
                    sheet.Range["A5:A6"].CellStyle.HorizontalAlignment = ExcelHAlign.HAlignCenter;
                    sheet.Range["A5:A6"].CellStyle.VerticalAlignment = ExcelVAlign.VAlignCenter;
                    sheet.Range["B5:F5"].CellStyle.HorizontalAlignment = ExcelHAlign.HAlignCenter;
                    sheet.Range["B5:F5"].CellStyle.VerticalAlignment = ExcelVAlign.VAlignCenter;
                    sheet.Range["G5:J5"].CellStyle.HorizontalAlignment = ExcelHAlign.HAlignCenter;
                    sheet.Range["G5:J5"].CellStyle.VerticalAlignment = ExcelVAlign.VAlignCenter;
                    sheet.Range["K5:R5"].CellStyle.HorizontalAlignment = ExcelHAlign.HAlignCenter;
                    sheet.Range["K5:R5"].CellStyle.VerticalAlignment = ExcelVAlign.VAlignCenter;
                    sheet.Range["S5:V5"].CellStyle.HorizontalAlignment = ExcelHAlign.HAlignCenter;
                    sheet.Range["S5:V5"].CellStyle.VerticalAlignment = ExcelVAlign.VAlignCenter;
                    sheet.Range["W5:Z5"].CellStyle.HorizontalAlignment = ExcelHAlign.HAlignCenter;
                    sheet.Range["W5:Z5"].CellStyle.VerticalAlignment = ExcelVAlign.VAlignCenter;
                    sheet.Range["AA5:AD5"].CellStyle.HorizontalAlignment = ExcelHAlign.HAlignCenter;
                    sheet.Range["AA5:AD5"].CellStyle.VerticalAlignment = ExcelVAlign.VAlignCenter;
                    sheet.Range["AE5:AH5"].CellStyle.HorizontalAlignment = ExcelHAlign.HAlignCenter;
                    sheet.Range["AE5:AH5"].CellStyle.VerticalAlignment = ExcelVAlign.VAlignCenter;
                    sheet.Range["AI5:AL5"].CellStyle.HorizontalAlignment = ExcelHAlign.HAlignCenter;
                    sheet.Range["AI5:AL5"].CellStyle.VerticalAlignment = ExcelVAlign.VAlignCenter;
                    sheet.Range["A22:A23"].CellStyle.HorizontalAlignment = ExcelHAlign.HAlignCenter;
                    sheet.Range["A22:A23"].CellStyle.VerticalAlignment = ExcelVAlign.VAlignCenter;
                    sheet.Range["B22:E22"].CellStyle.HorizontalAlignment = ExcelHAlign.HAlignCenter;
                    sheet.Range["B22:E22"].CellStyle.VerticalAlignment = ExcelVAlign.VAlignCenter;
                    sheet.Range["F22:I22"].CellStyle.HorizontalAlignment = ExcelHAlign.HAlignCenter;
                    sheet.Range["F22:I22"].CellStyle.VerticalAlignment = ExcelVAlign.VAlignCenter;
                    sheet.Range["J22:M22"].CellStyle.HorizontalAlignment = ExcelHAlign.HAlignCenter;
                    sheet.Range["J22:M22"].CellStyle.VerticalAlignment = ExcelVAlign.VAlignCenter;
                    sheet.Range["N22:Q22"].CellStyle.HorizontalAlignment = ExcelHAlign.HAlignCenter;
                    sheet.Range["N22:Q22"].CellStyle.VerticalAlignment = ExcelVAlign.VAlignCenter;
                    sheet.Range["R22:U22"].CellStyle.HorizontalAlignment = ExcelHAlign.HAlignCenter;
                    sheet.Range["R22:U22"].CellStyle.VerticalAlignment = ExcelVAlign.VAlignCenter;
                    sheet.Range["V22:Y22"].CellStyle.HorizontalAlignment = ExcelHAlign.HAlignCenter;
                    sheet.Range["V22:Y22"].CellStyle.VerticalAlignment = ExcelVAlign.VAlignCenter;
                    sheet.Range["Z22:AC22"].CellStyle.HorizontalAlignment = ExcelHAlign.HAlignCenter;
                    sheet.Range["Z22:AC22"].CellStyle.VerticalAlignment = ExcelVAlign.VAlignCenter;

                    sheet.Range["A39:A40"].CellStyle.HorizontalAlignment = ExcelHAlign.HAlignCenter;
                    sheet.Range["A39:A40"].CellStyle.VerticalAlignment = ExcelVAlign.VAlignCenter;
                    sheet.Range["B39:E39"].CellStyle.HorizontalAlignment = ExcelHAlign.HAlignCenter;
                    sheet.Range["B39:E39"].CellStyle.VerticalAlignment = ExcelVAlign.VAlignCenter;
                    sheet.Range["F39:I39"].CellStyle.HorizontalAlignment = ExcelHAlign.HAlignCenter;
                    sheet.Range["F39:I39"].CellStyle.VerticalAlignment = ExcelVAlign.VAlignCenter;
                    sheet.Range["J39:M39"].CellStyle.HorizontalAlignment = ExcelHAlign.HAlignCenter;
                    sheet.Range["J39:M39"].CellStyle.VerticalAlignment = ExcelVAlign.VAlignCenter;
                    sheet.Range["N39:Q39"].CellStyle.HorizontalAlignment = ExcelHAlign.HAlignCenter;
                    sheet.Range["N39:Q39"].CellStyle.VerticalAlignment = ExcelVAlign.VAlignCenter;
                    sheet.Range["R39:U39"].CellStyle.HorizontalAlignment = ExcelHAlign.HAlignCenter;
                    sheet.Range["R39:U39"].CellStyle.VerticalAlignment = ExcelVAlign.VAlignCenter;
                    // Month labels in column A of all three tables are left-aligned. The data
                    // cells of the first month row in each table (rows 7, 24 and 41) are
                    // right-aligned.
                    sheet.Range["A7:A19"].CellStyle.HorizontalAlignment = ExcelHAlign.HAlignLeft;
                    sheet.Range["A24:A36"].CellStyle.HorizontalAlignment = ExcelHAlign.HAlignLeft;
                    sheet.Range["A41:A53"].CellStyle.HorizontalAlignment = ExcelHAlign.HAlignLeft;
                    sheet.Range["B7:AL7"].CellStyle.HorizontalAlignment = ExcelHAlign.HAlignRight;
                    sheet.Range["B24:AC24"].CellStyle.HorizontalAlignment = ExcelHAlign.HAlignRight;
                    sheet.Range["B41:U41"].CellStyle.HorizontalAlignment = ExcelHAlign.HAlignRight;
                    // Sets the progress text, then awaits a 10 ms delay. This yields to the UI
                    // thread so it can process pending updates, such as this text, before the
                    // synchronous SaveAs blocks it.
                    ProgressControlPanel.progressText = $"Saving GSTR-3B Offset Annual Data Excel...";
                    await Task.Delay(10);
                    // SaveAs writes to the path chosen in the dialog. An I/O failure here, such as
                    // the file being held open elsewhere, goes to the catch block, and no success
                    // message is shown.
                    xlWorkBook.SaveAs(SaveDialog.FileName);
                    xlWorkBook.Close();
                    MessageBox.Show("Export to Excel Successful");
                }
                // Reached after either a save or a cancel; both clear the progress text and write
                // the end log line.
                ProgressControlPanel.progressText = "";
                Logger.Info($"End AnnualGSTR3BOffsetDataExportToExcel");
            }
            catch (Exception ex)
            {
                // Any exception from parsing, the database, building the workbook or writing the
                // file lands here. It is passed to Logger.DBError together with the progress
                // panel, and this method shows no message box of its own.
                Logger.DBError(ex, ProgressControlPanel);
            }
            // Runs after success, cancel and caught errors alike, so the busy flag and text are
            // reset. Only the reversed-range return bypasses it, and that path resets inProgress
            // itself.
            ProgressControlPanel.inProgress = false;
            ProgressControlPanel.progressText = "";
        }
    }
}
