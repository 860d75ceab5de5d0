/*
 * Builds a two-sheet Excel workbook of month-by-month GSTR-3B figures for the current taxpayer,
 * financial year and view mode, and saves it to a file the user picks. The month selection is
 * first turned into a list of MMyyyy filing-period codes. That list filters a query over the
 * GSTR-3B table, which is opened with the selected year's connection string. The first sheet holds
 * outward, zero-rated, nil, reverse-charge, non-GST and exempt inward rows. The second holds ITC
 * available, reversed, net and ineligible rows. Both use columns B to M for April to March and a
 * SUM total in column N. ProgressControlPanel text and its busy flag are set around each stage and
 * cleared on the error, cancel and success paths.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Forms;
using Syncfusion.XlsIO;
using EvviTo.Core;    
using System.Drawing;
using System.Data;

namespace EvviTo
{
    public partial class ReconcilationReportViewModel
    {        

        /// <summary>
        /// Because this is async void, callers cannot await it or observe its exceptions, so the
        /// body runs inside a try whose catch logs the error. The awaits are only short delays. The
        /// database reads and workbook writes all run on the calling thread. Inputs come from view
        /// model members set elsewhere: Month, ToMonth, SelectedFY, SelectedViewMode, FormInfo,
        /// GSTIN and DealerName.
        /// </summary>
        public async void AnnualGSTR3BDataExportToExcel()
        {

            // Clears the panel's last-action and progress strings so text from an earlier
            // operation is not shown while this export runs. inProgress is set back to false at
            // the end of the method and on the early return for a reversed range.
            ProgressControlPanel.inProgress = true;
            ProgressControlPanel.dbLastAction = "";
            ProgressControlPanel.progressText = "";
            ProgressControlPanel.apiLastAction = "";
            try
            {
                // The Start and End log lines bracket the export. The End line is not written when
                // an exception jumps to the catch.
                Logger.Info("Start AnnualGSTR3BDataExportToExcel");

                //Instantiate the Excel application object.
                ExcelEngine excelEngine = new ExcelEngine();
                // The engine and application are created before the file dialog. The workbook
                // itself is only created once the user confirms a file name.
                IApplication application = excelEngine.Excel;

                // Stores a new context, opened with the connection string for the selected
                // financial year, in the shared Gstr3bContext field. This replaces whatever
                // context an earlier call left there. The query built below reads through this
                // instance.
                Gstr3bContext = new GSTR3BContext(Shared.GetCnStrFor(SelectedFY));

                List<String> FilingPeriodList = null;
                // A Month or ToMonth of "00" means the whole financial year, and the list is built
                // from fixed month codes without GetReturnFilingPeriod. SelectedFY is read as
                // "yyyy-yyyy": Substring(0, 4) is the first calendar year and Substring(5, 4) the
                // second. For example, "2023-2024" gives "042023" through "122023" and then
                // "012024" through "032024".
                if (Month == "00" || ToMonth == "00")
                {
                    // For 2017-2018 the list starts at July and holds nine codes, "072017" to
                    // "032018". No rows for April to June pass the filter, so those columns on
                    // both sheets are written as 0.
                    if (SelectedFY == "2017-2018")
                    {
                        FilingPeriodList = new List<string>() { ("07" + SelectedFY.Substring(0, 4) ?? ""), ("08" + SelectedFY.Substring(0, 4) ?? ""), ("09" + SelectedFY.Substring(0, 4) ?? ""), ("10" + SelectedFY.Substring(0, 4) ?? ""), ("11" + SelectedFY.Substring(0, 4) ?? ""), ("12" + SelectedFY.Substring(0, 4) ?? ""), ("01" + SelectedFY.Substring(5, 4) ?? ""), ("02" + SelectedFY.Substring(5, 4) ?? ""), ("03" + SelectedFY.Substring(5, 4) ?? "") };
                    }
                    else
                    {
                        // Every other year gets all twelve codes, from April of the first year to
                        // March of the second.
                        FilingPeriodList = new List<string>() { ("04" + SelectedFY.Substring(0, 4) ?? ""), ("05" + SelectedFY.Substring(0, 4) ?? ""), ("06" + SelectedFY.Substring(0, 4) ?? ""), ("07" + SelectedFY.Substring(0, 4) ?? ""), ("08" + SelectedFY.Substring(0, 4) ?? ""), ("09" + SelectedFY.Substring(0, 4) ?? ""), ("10" + SelectedFY.Substring(0, 4) ?? ""), ("11" + SelectedFY.Substring(0, 4) ?? ""), ("12" + SelectedFY.Substring(0, 4) ?? ""), ("01" + SelectedFY.Substring(5, 4) ?? ""), ("02" + SelectedFY.Substring(5, 4) ?? ""), ("03" + SelectedFY.Substring(5, 4) ?? "") };
                    }
                }
                else
                {
                    // For an explicit range, each month is converted to a filing-period code by
                    // GetReturnFilingPeriod. "01" is prepended and parsed with "ddMMyyyy", so
                    // ParseExact only accepts a six-digit MMyyyy code. Any other shape throws
                    // FormatException, which is handled by the catch block.
                    string strFrmPeriod = Shared.GetReturnFilingPeriod(Month, SelectedFY);
                    string strToPeriod = Shared.GetReturnFilingPeriod(ToMonth, SelectedFY);
                    DateTime dFrmPeriod = DateTime.ParseExact("01" + strFrmPeriod, "ddMMyyyy", new System.Globalization.CultureInfo("en-US"));
                    DateTime dToPeriod = DateTime.ParseExact("01" + strToPeriod, "ddMMyyyy", new System.Globalization.CultureInfo("en-US"));
                    // Real dates are compared because MMyyyy codes do not order by time as plain
                    // text. January 2024 ("012024") must count as after April 2023 ("042023"). A
                    // From period after the To period shows a message and returns before the
                    // query, the dialog or any workbook work, clearing the busy flag on the way
                    // out.
                    if (dFrmPeriod > dToPeriod)
                    {
                        System.Windows.MessageBox.Show("From period must be before To Period");
                        ProgressControlPanel.inProgress = false;
                        return;
                    }
                    // The list always starts with the From period. When both ends are the same
                    // month, it holds only that one code.
                    string currentMPeriod = strFrmPeriod;
                    FilingPeriodList = new List<string>();
                    FilingPeriodList.Add(currentMPeriod);
                    if (dFrmPeriod != dToPeriod)
                    {
                        // Steps one month at a time and appends each code until the To period is
                        // reached, so both ends are included. The loop only stops on an exact
                        // match with strToPeriod, so the To period must be one this stepping
                        // reaches inside SelectedFY.
                        do
                        {
                            // December rolls over to January of the second year of SelectedFY. For
                            // example, with "2023-2024" from "112023" to "022024", the loop
                            // appends "122023", "012024" and "022024", then stops with four codes
                            // in the list.
                            if (currentMPeriod.Substring(0, 2) == "12")
                            {
                                currentMPeriod = "01" + SelectedFY.Substring(5);
                            }
                            else if (currentMPeriod.Substring(0, 2) == "01" || currentMPeriod.Substring(0, 2) == "02" || currentMPeriod.Substring(0, 2) == "03")
                            {
                                // January to March stay in the second calendar year: "012024"
                                // becomes "022024". The month is incremented as a number and
                                // padded back to two digits with "D2".
                                currentMPeriod = (Convert.ToInt16(currentMPeriod.Substring(0, 2)) + 1).ToString("D2") + SelectedFY.Substring(5);
                            }
                            else
                            {
                                // April to November stay in the first calendar year: "092023"
                                // becomes "102023".
                                currentMPeriod = (Convert.ToInt16(currentMPeriod.Substring(0, 2)) + 1).ToString("D2") + SelectedFY.Substring(0, 4);
                            }
                            FilingPeriodList.Add(currentMPeriod);
                        } while (currentMPeriod != strToPeriod);
                    }
                }
                             
                ProgressControlPanel.progressText = "Fetching GSTR-3B Annual Data from DB...";
                // The short delay yields back to the UI, which gives it a chance to show the new
                // progress text before the synchronous work that follows.
                await Task.Delay(10);

                // Keeps only rows for this taxpayer, in the chosen filing periods and for the
                // selected view mode. The query is only composed here. It is executed each time
                // ToList is called in the fill loops below, and each of those calls then filters
                // one period and sums in memory.
                var query = Gstr3bContext.dbGstr3B.Where(a => a.ClientId == FormInfo.TaxPayerID && FilingPeriodList.Contains(a.FilingPeriod) && a.ViewMode == SelectedViewMode);

                // The dialog appears after the query is composed but before any row is read, so
                // cancelling skips every database read. The suggested name is the GSTIN, the
                // financial year, a fixed label and today's date in dd-MM-yyyy, joined with
                // dashes.
                SaveFileDialog SaveDialog = new SaveFileDialog();
                SaveDialog.Filter = "Excel Files (*.xlsx)|*.xlsx";
                SaveDialog.FileName = $"{FormInfo.GSTIN}-{SelectedFY}- GSTR3B Annual Data {DateTime.Now.ToString("dd-MM-yyyy")}";
                
                // Only an OK result builds and saves the workbook. Any other result drops straight
                // to clearing the progress text, with no file written and no message shown.
                if (SaveDialog.ShowDialog() == DialogResult.OK)
                {
                    //Creates new Excel document.
                    IWorkbook xlWorkBook = application.Workbooks.Create(2);
                    // xlWorkSheet is reused for both sheets. The workbook is created with two
                    // worksheets: index 0 becomes the taxable-supplies sheet and index 1 the ITC
                    // sheet.
                    IWorksheet xlWorkSheet;


                    //3.1 Details of Outward Supplies and inward supplies liable to reverse charge

                    xlWorkSheet = xlWorkBook.Worksheets[0];
                    // Rows 1 and 2 form a header block. GSTIN and legal name sit on the left in
                    // merged B:D cells, the report title at E1 and the financial year at K1 and
                    // M1.
                    xlWorkSheet.Name = "TaxableSupplies";

                    xlWorkSheet.Range["B1:D1"].Merge();
                    xlWorkSheet.Range["A1"].Text = "GSTIN:";
                    // This cell uses the view model's GSTIN member, while the suggested file name
                    // uses FormInfo.GSTIN.
                    xlWorkSheet.Range["B1"].Text = GSTIN;

                    xlWorkSheet.Range["B2:D2"].Merge();
                    xlWorkSheet.Range["A2"].Text = "Legal Name:";
                    xlWorkSheet.Range["B2"].Text = DealerName;

                    // Cells E1 to J2 form the title block and K1 to N2 the year block. The title
                    // carries today's date in dd/MM/yyyy.
                    xlWorkSheet.Range["E1:J1"].Merge();
                    xlWorkSheet.Range["E2:J2"].Merge();
                    xlWorkSheet.Range["E1:E2"].Merge();
                    xlWorkSheet.Range["E1"].Text = $"Annual GSTR-3B Summary    Report Date : {DateTime.Now.ToString("dd/MM/yyyy")}";

                    xlWorkSheet.Range["K1:L1"].Merge();
                    xlWorkSheet.Range["K2:L2"].Merge();
                    xlWorkSheet.Range["K1:K2"].Merge();
                    xlWorkSheet.Range["K1"].Text = "Financial Year:";


                    xlWorkSheet.Range["M1:N1"].Merge();
                    xlWorkSheet.Range["M2:N2"].Merge();
                    xlWorkSheet.Range["M1:N2"].Merge();
                    xlWorkSheet.Range["M1"].Text = SelectedFY;

                    // The first column entry is given a wider width for the row labels. The twelve
                    // entries after it share one narrower width.
                    xlWorkSheet.Columns[0].ColumnWidth = 20.89;
                    xlWorkSheet.Columns[1].ColumnWidth = 14.89;
                    xlWorkSheet.Columns[2].ColumnWidth = 14.89;
                    xlWorkSheet.Columns[3].ColumnWidth = 14.89;
                    xlWorkSheet.Columns[4].ColumnWidth = 14.89;
                    xlWorkSheet.Columns[5].ColumnWidth = 14.89;
                    xlWorkSheet.Columns[6].ColumnWidth = 14.89;
                    xlWorkSheet.Columns[7].ColumnWidth = 14.89;
                    xlWorkSheet.Columns[8].ColumnWidth = 14.89;
                    xlWorkSheet.Columns[9].ColumnWidth = 14.89;
                    xlWorkSheet.Columns[10].ColumnWidth = 14.89;
                    xlWorkSheet.Columns[11].ColumnWidth = 14.89;
                    xlWorkSheet.Columns[12].ColumnWidth = 14.89;

                    // Row 3 is the section title bar, merged across A to N. Row 4 holds the month
                    // headers, which fix the column order used everywhere below: B is April, M is
                    // March and N is the year total.
                    xlWorkSheet.Range["A3:N3"].Merge();
                    xlWorkSheet.Range["A3"].Text = "3.1 Details of Outward Supplies and inward supplies liable to reverse charge";
                    xlWorkSheet.Range["A3:N3"].CellStyle.Color = Color.FromArgb(47, 117, 181);

                    xlWorkSheet.Range["A4"].Text = "Particulars";
                    xlWorkSheet.Range["B4"].Text = "April";
                    xlWorkSheet.Range["C4"].Text = "May";
                    xlWorkSheet.Range["D4"].Text = "June";
                    xlWorkSheet.Range["E4"].Text = "July";
                    xlWorkSheet.Range["F4"].Text = "August";
                    xlWorkSheet.Range["G4"].Text = "September";
                    xlWorkSheet.Range["H4"].Text = "October";
                    xlWorkSheet.Range["I4"].Text = "November";
                    xlWorkSheet.Range["J4"].Text = "December";
                    xlWorkSheet.Range["K4"].Text = "January";
                    xlWorkSheet.Range["L4"].Text = "February";
                    xlWorkSheet.Range["M4"].Text = "March";
                    xlWorkSheet.Range["N4"].Text = "Total";
                    xlWorkSheet.Range["A4:N4"].CellStyle.Color = Color.FromArgb(217, 217, 217);

                    // Each lettered sub-section has a merged light-blue heading row, its value
                    // rows, and one blank spacer row before the next heading. The value rows are
                    // (a) 6 to 11, (b) 14 to 17, (c) 20, (d) 23 to 28 and (e) 31.
                    xlWorkSheet.Range["A5:N5"].Merge();
                    xlWorkSheet.Range["A5"].Text = "(a) Outward taxable supplies (other than zero rated, nil rated and exempted)";
                    xlWorkSheet.Range["A5:N5"].CellStyle.Color = Color.FromArgb(155, 194, 230);

                    xlWorkSheet.Range["A6"].Text = "Total Taxable Value";
                    xlWorkSheet.Range["A7"].Text = "IGST Amount";
                    xlWorkSheet.Range["A8"].Text = "CGST Amount";
                    xlWorkSheet.Range["A9"].Text = "SGST Amount";
                    xlWorkSheet.Range["A10"].Text = "Cess Amount";
                    xlWorkSheet.Range["A11"].Text = "Total Tax";

                    xlWorkSheet.Range["A13:N13"].Merge();
                    xlWorkSheet.Range["A13"].Text = "(b) Outward taxable supplies (zero rated) (Exports)";
                    xlWorkSheet.Range["A13:N13"].CellStyle.Color = Color.FromArgb(155, 194, 230);

                    xlWorkSheet.Range["A14"].Text = "Total Taxable Value";
                    xlWorkSheet.Range["A15"].Text = "IGST Amount";
                    xlWorkSheet.Range["A16"].Text = "Cess Amount";
                    xlWorkSheet.Range["A17"].Text = "Total Tax";

                    xlWorkSheet.Range["A19:N19"].Merge();
                    xlWorkSheet.Range["A19"].Text = "(c) Other outward supplies (Nil rated, exempted)";
                    xlWorkSheet.Range["A19:N19"].CellStyle.Color = Color.FromArgb(155, 194, 230);

                    xlWorkSheet.Range["A20"].Text = "Total Taxable Value";

                    xlWorkSheet.Range["A22:N22"].Merge();
                    xlWorkSheet.Range["A22"].Text = "(d) Inward supplies (liable to reverse charge)";
                    xlWorkSheet.Range["A22:N22"].CellStyle.Color = Color.FromArgb(155, 194, 230);

                    xlWorkSheet.Range["A23"].Text = "Total Taxable Value";
                    xlWorkSheet.Range["A24"].Text = "IGST Amount";
                    xlWorkSheet.Range["A25"].Text = "CGST Amount";
                    xlWorkSheet.Range["A26"].Text = "SGST Amount";
                    xlWorkSheet.Range["A27"].Text = "Cess Amount";
                    xlWorkSheet.Range["A28"].Text = "Total Tax";

                    xlWorkSheet.Range["A30:N30"].Merge();
                    xlWorkSheet.Range["A30"].Text = "(e) Non GST outward supplies";
                    xlWorkSheet.Range["A30:N30"].CellStyle.Color = Color.FromArgb(155, 194, 230);

                    xlWorkSheet.Range["A31"].Text = "Total Taxable Value";

                    // The section (5) heading at row 32 is coloured but not merged, unlike the
                    // lettered headings. Its rows 33 to 36 follow directly, with no spacer row.
                    xlWorkSheet.Range["A32"].Text = "(5) Value of Exempt, Nil-Rated and Non-GST Inward Supplies";
                    xlWorkSheet.Range["A32:N32"].CellStyle.Color = Color.FromArgb(155, 194, 230);

                    // Wrapping keeps these long labels inside the label column instead of spilling
                    // across the month columns.
                    xlWorkSheet.Range["A33"].Text = "Inter State Supplies From Supplier Under Composition Scheme, Exempt and Nil Rated Supply";
                    xlWorkSheet.Range["A33"].CellStyle.WrapText = true;
                    xlWorkSheet.Range["A34"].Text = "Intra State Supplies From Supplier Under Composition Scheme, Exempt and Nil Rated Supply";
                    xlWorkSheet.Range["A34"].CellStyle.WrapText = true;
                    xlWorkSheet.Range["A35"].Text = "Inter State Non-GST Supply";
                    xlWorkSheet.Range["A35"].CellStyle.WrapText = true;
                    xlWorkSheet.Range["A36"].Text = "Intra State Non-GST Supply";
                    xlWorkSheet.Range["A36"].CellStyle.WrapText = true;

                    // Column N of each value row holds a live SUM over B:M, so Excel computes the
                    // yearly totals when the file is opened, not this code. Heading and spacer
                    // rows get no formula. A value row added to a section also needs its N formula
                    // added here.
                    xlWorkSheet.Range["N6"].Formula = "=SUM(B6:M6)";
                    xlWorkSheet.Range["N7"].Formula = "=SUM(B7:M7)";
                    xlWorkSheet.Range["N8"].Formula = "=SUM(B8:M8)";
                    xlWorkSheet.Range["N9"].Formula = "=SUM(B9:M9)";
                    xlWorkSheet.Range["N10"].Formula = "=SUM(B10:M10)";
                    xlWorkSheet.Range["N11"].Formula = "=SUM(B11:M11)";

                    xlWorkSheet.Range["N14"].Formula = "=SUM(B14:M14)";
                    xlWorkSheet.Range["N15"].Formula = "=SUM(B15:M15)";
                    xlWorkSheet.Range["N16"].Formula = "=SUM(B16:M16)";
                    xlWorkSheet.Range["N17"].Formula = "=SUM(B17:M17)";

                    xlWorkSheet.Range["N20"].Formula = "=SUM(B20:M20)";

                    xlWorkSheet.Range["N23"].Formula = "=SUM(B23:M23)";
                    xlWorkSheet.Range["N24"].Formula = "=SUM(B24:M24)";
                    xlWorkSheet.Range["N25"].Formula = "=SUM(B25:M25)";
                    xlWorkSheet.Range["N26"].Formula = "=SUM(B26:M26)";
                    xlWorkSheet.Range["N27"].Formula = "=SUM(B27:M27)";
                    xlWorkSheet.Range["N28"].Formula = "=SUM(B28:M28)";

                    xlWorkSheet.Range["N31"].Formula = "=SUM(B31:M31)";

                    xlWorkSheet.Range["N33"].Formula = "=SUM(B33:M33)";
                    xlWorkSheet.Range["N34"].Formula = "=SUM(B34:M34)";
                    xlWorkSheet.Range["N35"].Formula = "=SUM(B35:M35)";
                    xlWorkSheet.Range["N36"].Formula = "=SUM(B36:M36)";

                    // FY and excelSheetColoumn carry the current month's period code and column
                    // letter from the switch into the cell writes of the same pass.
                    string FY="";
                    string excelSheetColoumn="";
                    // i is the calendar month, 1 to 12. Every cell in the loop is filled the same
                    // way: query.ToList() runs the query, Where keeps rows whose FilingPeriod
                    // equals this month's code, Sum adds one field with null counted as 0.0, and
                    // the result goes into Value2 as a string. All twelve columns are filled
                    // whatever range was chosen. A month outside FilingPeriodList has no rows, so
                    // Sum over an empty sequence writes 0.
                    for ( int i=1; i <=12; i++)
                    {
                        // Maps the calendar month to its period code and column. April to December
                        // use the first year and columns B to J, and January to March use the
                        // second year and columns K to M. For "2023-2024", i = 4 gives "042023" in
                        // column B and i = 1 gives "012024" in column K.
                        switch (i)
                        {
                            case 4:
                                FY = ("04" + SelectedFY.Substring(0, 4) ?? "");
                                excelSheetColoumn = "B";
                                break;
                            case 5:
                                FY = ("05" + SelectedFY.Substring(0, 4) ?? "");
                                excelSheetColoumn = "C";
                                break;
                            case 6:
                                FY = ("06" + SelectedFY.Substring(0, 4) ?? "");
                                excelSheetColoumn = "D";
                                break;
                            case 7:
                                FY = ("07" + SelectedFY.Substring(0, 4) ?? "");
                                excelSheetColoumn = "E";
                                break;
                            case 8:
                                FY = ("08" + SelectedFY.Substring(0, 4) ?? "");
                                excelSheetColoumn = "F";
                                break;
                            case 9:
                                FY = ("09" + SelectedFY.Substring(0, 4) ?? "");
                                excelSheetColoumn = "G";
                                break;
                            case 10:
                                FY = ("10" + SelectedFY.Substring(0, 4) ?? "");
                                excelSheetColoumn = "H";
                                break;
                            case 11:
                                FY = ("11" + SelectedFY.Substring(0, 4) ?? "");
                                excelSheetColoumn = "I";
                                break;
                            case 12:
                                FY = ("12" + SelectedFY.Substring(0, 4) ?? "");
                                excelSheetColoumn = "J";
                                break;
                            // January to March take the year after the dash, so their codes match
                            // the second-year codes in FilingPeriodList.
                            case 1:
                                FY = ("01" + SelectedFY.Substring(5, 4) ?? "");
                                excelSheetColoumn = "k";
                                break;
                            case 2:
                                FY = ("02" + SelectedFY.Substring(5, 4) ?? "");
                                excelSheetColoumn = "L";
                                break;
                            case 3:
                                FY = ("03" + SelectedFY.Substring(5, 4) ?? "");
                                excelSheetColoumn = "M";
                                break;
                        }
                        //Total Taxable Value
                        xlWorkSheet.Range[$"{excelSheetColoumn}6"].Value2 =Convert.ToDouble(query?.ToList()?.Where(x=>x.FilingPeriod==FY)?.Sum(x=>x.OutTaxableValue ?? 0.0)).ToString();

                        //IGST Amount
                        xlWorkSheet.Range[$"{excelSheetColoumn}7"].Value2 = Convert.ToDouble(query?.ToList()?.Where(x => x.FilingPeriod == FY)?.Sum(x => x.OutIGSTAmt ?? 0.0)).ToString();

                        //CGST Amount
                        xlWorkSheet.Range[$"{excelSheetColoumn}8"].Value2 = Convert.ToDouble(query?.ToList()?.Where(x => x.FilingPeriod == FY)?.Sum(x => x.OutCGSTAmt ?? 0.0)).ToString();

                        //SGST Amount
                        xlWorkSheet.Range[$"{excelSheetColoumn}9"].Value2 = Convert.ToDouble(query?.ToList()?.Where(x => x.FilingPeriod == FY)?.Sum(x => x.OutSGSTAmt ?? 0.0)).ToString();

                        //Cess Amount
                        xlWorkSheet.Range[$"{excelSheetColoumn}10"].Value2 = Convert.ToDouble(query?.ToList()?.Where(x => x.FilingPeriod == FY)?.Sum(x => x.OutInvCessAmt ?? 0.0)).ToString();

                        //Total Tax    
                        xlWorkSheet.Range[$"{excelSheetColoumn}11"].Value2 = Convert.ToDouble(query?.ToList()?.Where(x => x.FilingPeriod == FY)?.Sum(x => (x.OutIGSTAmt ?? 0.0) + (x.OutCGSTAmt ?? 0.0) + (x.OutSGSTAmt ?? 0.0) + (x.OutInvCessAmt ?? 0.0))).ToString();

                        //b)
                        xlWorkSheet.Range[$"{excelSheetColoumn}14"].Value2 = Convert.ToDouble(query?.ToList()?.Where(x => x.FilingPeriod == FY)?.Sum(x => x.ZeroTaxableValue ?? 0.0)).ToString();
                        // Rows 14 to 17 are the zero-rated section: taxable value, IGST and cess,
                        // then the sum of IGST and cess on row 17.
                        xlWorkSheet.Range[$"{excelSheetColoumn}15"].Value2 = Convert.ToDouble(query?.ToList()?.Where(x => x.FilingPeriod == FY)?.Sum(x => x.ZeroIGSTAmt ?? 0.0)).ToString();
                        xlWorkSheet.Range[$"{excelSheetColoumn}16"].Value2 = Convert.ToDouble(query?.ToList()?.Where(x => x.FilingPeriod == FY)?.Sum(x => x.ZeroInvCessAmt ?? 0.0)).ToString();
                        // Example: a month has two rows, one with IGST 100 and cess null and one
                        // with IGST 50 and cess 5. The per-row sums are 100 and 55, so this cell
                        // gets 155.
                        xlWorkSheet.Range[$"{excelSheetColoumn}17"].Value2 = Convert.ToDouble(query?.ToList()?.Where(x => x.FilingPeriod == FY)?.Sum(x => (x.ZeroIGSTAmt ?? 0.0) + (x.ZeroInvCessAmt ?? 0.0))).ToString();
                        //c)
                        xlWorkSheet.Range[$"{excelSheetColoumn}20"].Value2 = Convert.ToDouble(query?.ToList()?.Where(x => x.FilingPeriod == FY)?.Sum(x => x.NilTaxableValue ?? 0.0)).ToString();

                        //d)
                        xlWorkSheet.Range[$"{excelSheetColoumn}23"].Value2 = Convert.ToDouble(query?.ToList()?.Where(x => x.FilingPeriod == FY)?.Sum(x => x.InTaxableValue ?? 0.0)).ToString();
                        // Rows 23 to 28 are the reverse-charge inward section. Row 28 adds the
                        // four tax fields.
                        xlWorkSheet.Range[$"{excelSheetColoumn}24"].Value2 = Convert.ToDouble(query?.ToList()?.Where(x => x.FilingPeriod == FY)?.Sum(x => x.InIGSTAmt ?? 0.0)).ToString();
                        xlWorkSheet.Range[$"{excelSheetColoumn}25"].Value2 = Convert.ToDouble(query?.ToList()?.Where(x => x.FilingPeriod == FY)?.Sum(x => x.InCGSTAmt ?? 0.0)).ToString();
                        xlWorkSheet.Range[$"{excelSheetColoumn}26"].Value2 = Convert.ToDouble(query?.ToList()?.Where(x => x.FilingPeriod == FY)?.Sum(x => x.InSGSTAmt ?? 0.0)).ToString();
                        xlWorkSheet.Range[$"{excelSheetColoumn}27"].Value2 = Convert.ToDouble(query?.ToList()?.Where(x => x.FilingPeriod == FY)?.Sum(x => x.InInvCessAmt ?? 0.0)).ToString();
                        // Each field is coalesced to 0.0 on its own before adding. Adding nullable
                        // doubles gives null if any operand is null, so a row with only IGST 18
                        // filled would otherwise drop out instead of contributing 18.
                        xlWorkSheet.Range[$"{excelSheetColoumn}28"].Value2 = Convert.ToDouble(query?.ToList()?.Where(x => x.FilingPeriod == FY)?.Sum(x => (x.InIGSTAmt ?? 0.0) + (x.InCGSTAmt ?? 0.0) + (x.InSGSTAmt ?? 0.0) + (x.InInvCessAmt ?? 0.0))).ToString();

                        //e)
                        xlWorkSheet.Range[$"{excelSheetColoumn}31"].Value2 = Convert.ToDouble(query?.ToList()?.Where(x => x.FilingPeriod == FY)?.Sum(x => x.NonGstOutTaxableValue ?? 0.0)).ToString();

                        // Rows 33 to 36 take the four fields in the same order as the labels set
                        // above: inter-state and intra-state for the composition, exempt and nil
                        // group, then inter-state and intra-state non-GST.
                        xlWorkSheet.Range[$"{excelSheetColoumn}33"].Value2 = Convert.ToDouble(query?.ToList()?.Where(x => x.FilingPeriod == FY)?.Sum(x => x.GSTInter ?? 0.0)).ToString();
                        xlWorkSheet.Range[$"{excelSheetColoumn}34"].Value2 = Convert.ToDouble(query?.ToList()?.Where(x => x.FilingPeriod == FY)?.Sum(x => x.GSTIntra ?? 0.0)).ToString();
                        xlWorkSheet.Range[$"{excelSheetColoumn}35"].Value2 = Convert.ToDouble(query?.ToList()?.Where(x => x.FilingPeriod == FY)?.Sum(x => x.NonGSTInter ?? 0.0)).ToString();
                        xlWorkSheet.Range[$"{excelSheetColoumn}36"].Value2 = Convert.ToDouble(query?.ToList()?.Where(x => x.FilingPeriod == FY)?.Sum(x => x.NonGSTIntra ?? 0.0)).ToString();

                        // This styling runs on each of the twelve month passes over whatever the
                        // used range covers at that point. After the last pass, the font and thin
                        // edges apply to every written cell.
                        xlWorkSheet.UsedRange.CellStyle.Font.FontName = "Calibri";
                        xlWorkSheet.UsedRange.CellStyle.Font.Size = 11;
                        xlWorkSheet.UsedRange.CellStyle.Borders[ExcelBordersIndex.EdgeRight].LineStyle = ExcelLineStyle.Thin;
                        xlWorkSheet.UsedRange.CellStyle.Borders[ExcelBordersIndex.EdgeLeft].LineStyle = ExcelLineStyle.Thin;
                        xlWorkSheet.UsedRange.CellStyle.Borders[ExcelBordersIndex.EdgeTop].LineStyle = ExcelLineStyle.Thin;
                        xlWorkSheet.UsedRange.CellStyle.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Thin;

                        // The header emphasis comes after the font reset above, because setting
                        // the used range to size 11 would overwrite the 14-point title and the
                        // 13-point section bar.
                        xlWorkSheet.Range["E1"].CellStyle.Font.Size = 14;
                        xlWorkSheet.Range["A1:N1"].CellStyle.Font.Bold = true;
                        xlWorkSheet.Range["A2:N2"].CellStyle.Font.Bold = true;
                        xlWorkSheet.Range["A3:N3"].CellStyle.Font.RGBColor = Color.FromArgb(255, 255, 255);
                        xlWorkSheet.Range["A3:N3"].CellStyle.Font.Size = 13;
                        xlWorkSheet.Range["A3:N3"].CellStyle.Font.RGBColor = Color.FromArgb(255, 255, 255);
                        xlWorkSheet.Range["E1:J1"].CellStyle.HorizontalAlignment = ExcelHAlign.HAlignCenter;
                        xlWorkSheet.Range["E1:J1"].CellStyle.VerticalAlignment = ExcelVAlign.VAlignCenter;
                        xlWorkSheet.Range["K1:N1"].CellStyle.HorizontalAlignment = ExcelHAlign.HAlignCenter;
                        xlWorkSheet.Range["K1:N1"].CellStyle.VerticalAlignment = ExcelVAlign.VAlignCenter;
                        xlWorkSheet.Range["B1:D1"].CellStyle.HorizontalAlignment = ExcelHAlign.HAlignCenter;
                        xlWorkSheet.Range["B2:D2"].CellStyle.HorizontalAlignment = ExcelHAlign.HAlignCenter;
                        xlWorkSheet.Range["A4:N4"].CellStyle.HorizontalAlignment = ExcelHAlign.HAlignCenter;
                    }

                    // The ITC sheet uses the same layout pattern without the GSTIN header. The
                    // title bar is in row 1 and the month headers in row 2, so its first values
                    // are on row 5.
                    xlWorkSheet = xlWorkBook.Worksheets[1];
                    xlWorkSheet.Name = "EligibleITC";
                    xlWorkSheet.Range["A1:N1"].Merge();
                    xlWorkSheet.Range["A1"].Text = "4) Eligible ITC";
                    xlWorkSheet.Range["A1:N1"].CellStyle.Color = Color.FromArgb(47, 117, 181);
                    xlWorkSheet.Range["A1:N1"].CellStyle.Font.RGBColor = Color.FromArgb(255, 255, 255);

                    // The label column is slightly wider here than on the first sheet.
                    xlWorkSheet.Columns[0].ColumnWidth = 21.89;
                    xlWorkSheet.Columns[1].ColumnWidth = 14.89;
                    xlWorkSheet.Columns[2].ColumnWidth = 14.89;
                    xlWorkSheet.Columns[3].ColumnWidth = 14.89;
                    xlWorkSheet.Columns[4].ColumnWidth = 14.89;
                    xlWorkSheet.Columns[5].ColumnWidth = 14.89;
                    xlWorkSheet.Columns[6].ColumnWidth = 14.89;
                    xlWorkSheet.Columns[7].ColumnWidth = 14.89;
                    xlWorkSheet.Columns[8].ColumnWidth = 14.89;
                    xlWorkSheet.Columns[9].ColumnWidth = 14.89;
                    xlWorkSheet.Columns[10].ColumnWidth = 14.89;
                    xlWorkSheet.Columns[11].ColumnWidth = 14.89;
                    xlWorkSheet.Columns[12].ColumnWidth = 14.89;

                    xlWorkSheet.Range["A2"].Text = "Particulars";
                    xlWorkSheet.Range["B2"].Text = "April";
                    xlWorkSheet.Range["C2"].Text = "May";
                    xlWorkSheet.Range["D2"].Text = "June";
                    xlWorkSheet.Range["E2"].Text = "July";
                    xlWorkSheet.Range["F2"].Text = "August";
                    xlWorkSheet.Range["G2"].Text = "September";
                    xlWorkSheet.Range["H2"].Text = "October";
                    xlWorkSheet.Range["I2"].Text = "November";
                    xlWorkSheet.Range["J2"].Text = "December";
                    xlWorkSheet.Range["K2"].Text = "January";
                    xlWorkSheet.Range["L2"].Text = "February";
                    xlWorkSheet.Range["M2"].Text = "March";
                    xlWorkSheet.Range["N2"].Text = "Total";
                    xlWorkSheet.Range["A2:N2"].CellStyle.Color = Color.FromArgb(217, 217, 217);

                    // Rows 3 and 35 open parts 4(A) and 4(B). Each sub-section below has a merged
                    // light-blue heading, then IGST, CGST, SGST, cess and Total ITC rows. The two
                    // import sections have only IGST, cess and total rows.
                    xlWorkSheet.Range["A3:N3"].Merge();
                    xlWorkSheet.Range["A3"].Text = "4(A) ITC Available (whether in full or part)";
                    xlWorkSheet.Range["A3:N3"].CellStyle.Color = Color.FromArgb(155, 194, 230);

                    xlWorkSheet.Range["A4:N4"].Merge();
                    xlWorkSheet.Range["A4:N4"].CellStyle.Color = Color.FromArgb(155, 194, 230);
                    xlWorkSheet.Range["A4"].Text = "(1) Import of goods";
                    xlWorkSheet.Range["A5"].Text = "IGST Amount";
                    xlWorkSheet.Range["A6"].Text = "Cess Amount";
                    xlWorkSheet.Range["A7"].Text = "Total ITC";

                    xlWorkSheet.Range["A9:N9"].Merge();
                    xlWorkSheet.Range["A9:N9"].CellStyle.Color = Color.FromArgb(155, 194, 230);
                    xlWorkSheet.Range["A9"].Text = "(2) Import of services";
                    xlWorkSheet.Range["A10"].Text = "IGST Amount";
                    xlWorkSheet.Range["A11"].Text = "Cess Amount";
                    xlWorkSheet.Range["A12"].Text = "Total ITC";

                    xlWorkSheet.Range["A14:N14"].Merge();
                    xlWorkSheet.Range["A14:N14"].CellStyle.Color = Color.FromArgb(155, 194, 230);
                    xlWorkSheet.Range["A14"].Text = "(3) Inward supplies liable to reverse charge (other than 1 &amp; 2 above)";
                    xlWorkSheet.Range["A15"].Text = "IGST Amount";
                    xlWorkSheet.Range["A16"].Text = "CGST Amount";
                    xlWorkSheet.Range["A17"].Text = "SGST ITC";
                    xlWorkSheet.Range["A18"].Text = "Cess Amount";
                    xlWorkSheet.Range["A19"].Text = "Total ITC";

                    xlWorkSheet.Range["A21:N21"].Merge();
                    xlWorkSheet.Range["A21:N21"].CellStyle.Color = Color.FromArgb(155, 194, 230);
                    xlWorkSheet.Range["A21"].Text = "(4) Inward supplies from ISD";
                    xlWorkSheet.Range["A22"].Text = "IGST Amount";
                    xlWorkSheet.Range["A23"].Text = "CGST Amount";
                    xlWorkSheet.Range["A24"].Text = "SGST ITC";
                    xlWorkSheet.Range["A25"].Text = "Cess Amount";
                    xlWorkSheet.Range["A26"].Text = "Total ITC";

                    xlWorkSheet.Range["A28:N28"].Merge();
                    xlWorkSheet.Range["A28:N28"].CellStyle.Color = Color.FromArgb(155, 194, 230);
                    xlWorkSheet.Range["A28"].Text = "(5) All other ITC";
                    xlWorkSheet.Range["A29"].Text = "IGST Amount";
                    xlWorkSheet.Range["A30"].Text = "CGST Amount";
                    xlWorkSheet.Range["A31"].Text = "SGST ITC";
                    xlWorkSheet.Range["A32"].Text = "Cess Amount";
                    xlWorkSheet.Range["A33"].Text = "Total ITC";

                    // Row 35 is merged but not filled, unlike the other headings on this sheet.
                    xlWorkSheet.Range["A35:N35"].Merge();
                    xlWorkSheet.Range["A35"].Text = "4(B) ITC Reversed";

                    xlWorkSheet.Range["A36:N36"].Merge();
                    xlWorkSheet.Range["A36:N36"].CellStyle.Color = Color.FromArgb(155, 194, 230);
                    // The year is parsed from the first four characters of SelectedFY, so
                    // "2022-2023" passes this test and "2021-2022" does not. Passing years get a
                    // two-line label joined by Environment.NewLine, with the wording from August
                    // 2022 onward and the earlier wording. Only the label changes: rows 37 to 41
                    // are filled from the same fields either way.
                    if (Convert.ToInt32(SelectedFY.Substring(0, 4)) >= 2022)
                    {
                        xlWorkSheet.Range["A36"].Text = "From Aug-2022 - (1) As per rules 38, 42 and 43 of CGST Rules and Section 17(5)" + System.Environment.NewLine + "Upto Jul-2022 : (1) As per rules 42 &amp; 43 of CGST Rules";
                    }
                    else
                    {
                        xlWorkSheet.Range["A36"].Text = "(1) As per rules 42 &amp; 43 of CGST Rules";
                    }
                    xlWorkSheet.Range["A37"].Text = "IGST Amount";
                    xlWorkSheet.Range["A38"].Text = "CGST Amount";
                    xlWorkSheet.Range["A39"].Text = "SGST ITC";
                    xlWorkSheet.Range["A40"].Text = "Cess Amount";
                    xlWorkSheet.Range["A41"].Text = "Total ITC";

                    xlWorkSheet.Range["A43:N43"].Merge();
                    xlWorkSheet.Range["A43:N43"].CellStyle.Color = Color.FromArgb(155, 194, 230);
                    xlWorkSheet.Range["A43"].Text = "(2) Others";
                    xlWorkSheet.Range["A44"].Text = "IGST Amount";
                    xlWorkSheet.Range["A45"].Text = "CGST Amount";
                    xlWorkSheet.Range["A46"].Text = "SGST ITC";
                    xlWorkSheet.Range["A47"].Text = "Cess Amount";
                    xlWorkSheet.Range["A48"].Text = "Total ITC";

                    xlWorkSheet.Range["A50:N50"].Merge();
                    xlWorkSheet.Range["A50:N50"].CellStyle.Color = Color.FromArgb(155, 194, 230);
                    xlWorkSheet.Range["A50"].Text = "(C) Net ITC Available (A) – (B)";
                    xlWorkSheet.Range["A51"].Text = "IGST Amount";
                    xlWorkSheet.Range["A52"].Text = "CGST Amount";
                    xlWorkSheet.Range["A53"].Text = "SGST ITC";
                    xlWorkSheet.Range["A54"].Text = "Cess Amount";
                    xlWorkSheet.Range["A55"].Text = "Total ITC";

                    xlWorkSheet.Range["A57:N57"].Merge();
                    xlWorkSheet.Range["A57:N57"].CellStyle.Color = Color.FromArgb(155, 194, 230);
                    // The same year test is repeated for the headings on rows 57, 58 and 65. Each
                    // choice affects only the label text, never which fields fill the rows.
                    if (Convert.ToInt32(SelectedFY.Substring(0, 4)) >= 2022)
                    {
                        xlWorkSheet.Range["A57"].Text = "From Aug-2022 : (D) Other Details" + System.Environment.NewLine + "Up to Jul-2022 : (D) Ineligible ITC";
                    }
                    else
                    {
                        xlWorkSheet.Range["A57"].Text = "(D) Ineligible ITC";
                    }

                    xlWorkSheet.Range["A58:N58"].Merge();
                    xlWorkSheet.Range["A58:N58"].CellStyle.Color = Color.FromArgb(155, 194, 230);
                    if (Convert.ToInt32(SelectedFY.Substring(0, 4)) >= 2022)
                    {
                        xlWorkSheet.Range["A58"].Text = "From Aug-2022 : 1) ITC reclaimed which was reversed under Table 4(B)(2) in earlier tax period" + System.Environment.NewLine + "Up to Jul-2022 : (1) As per section 17(5)";
                    }
                    else
                    {
                        xlWorkSheet.Range["A58"].Text = "(1) As per section 17(5)";
                    }
                    xlWorkSheet.Range["A59"].Text = "IGST Amount";
                    xlWorkSheet.Range["A60"].Text = "CGST Amount";
                    xlWorkSheet.Range["A61"].Text = "SGST ITC";
                    xlWorkSheet.Range["A62"].Text = "Cess Amount";
                    xlWorkSheet.Range["A63"].Text = "Total ITC";

                    xlWorkSheet.Range["A65:N65"].Merge();
                    xlWorkSheet.Range["A65:N65"].CellStyle.Color = Color.FromArgb(155, 194, 230);
                    if (Convert.ToInt32(SelectedFY.Substring(0, 4)) >= 2022)
                    {
                        xlWorkSheet.Range["A65"].Text = "From Aug-2022 : (2) Ineligible ITC under section 16(4) and ITC restricted due to PoS provisions" + System.Environment.NewLine + "Up to Jul-2022 : (2) Others";
                    }
                    else
                    {
                        xlWorkSheet.Range["A65"].Text = "(2) Others";
                    }
                    xlWorkSheet.Range["A66"].Text = "IGST Amount";
                    xlWorkSheet.Range["A67"].Text = "CGST Amount";
                    xlWorkSheet.Range["A68"].Text = "SGST ITC";
                    xlWorkSheet.Range["A69"].Text = "Cess Amount";
                    xlWorkSheet.Range["A70"].Text = "Total ITC";
                    
                    // Column N again holds SUM over B:M for every value row of this sheet,
                    // including the Total ITC rows. Since each monthly total is the sum of its
                    // components, the total row's N cell equals the sum of the component N cells
                    // above it.
                    xlWorkSheet.Range["N5"].Formula = "=SUM(B5:M5)";
                    xlWorkSheet.Range["N6"].Formula = "=SUM(B6:M6)";
                    xlWorkSheet.Range["N7"].Formula = "=SUM(B7:M7)";

                    xlWorkSheet.Range["N10"].Formula = "=SUM(B10:M10)";
                    xlWorkSheet.Range["N11"].Formula = "=SUM(B11:M11)";
                    xlWorkSheet.Range["N12"].Formula = "=SUM(B12:M12)";

                    xlWorkSheet.Range["N15"].Formula = "=SUM(B15:M15)";
                    xlWorkSheet.Range["N16"].Formula = "=SUM(B16:M16)";
                    xlWorkSheet.Range["N17"].Formula = "=SUM(B17:M17)";
                    xlWorkSheet.Range["N18"].Formula = "=SUM(B18:M18)";
                    xlWorkSheet.Range["N19"].Formula = "=SUM(B19:M19)";

                    xlWorkSheet.Range["N22"].Formula = "=SUM(B22:M22)";
                    xlWorkSheet.Range["N23"].Formula = "=SUM(B23:M23)";
                    xlWorkSheet.Range["N24"].Formula = "=SUM(B24:M24)";
                    xlWorkSheet.Range["N25"].Formula = "=SUM(B25:M25)";
                    xlWorkSheet.Range["N26"].Formula = "=SUM(B26:M26)";

                    xlWorkSheet.Range["N29"].Formula = "=SUM(B29:M29)";
                    xlWorkSheet.Range["N30"].Formula = "=SUM(B30:M30)";
                    xlWorkSheet.Range["N31"].Formula = "=SUM(B31:M31)";
                    xlWorkSheet.Range["N32"].Formula = "=SUM(B32:M32)";
                    xlWorkSheet.Range["N33"].Formula = "=SUM(B33:M33)";

                    xlWorkSheet.Range["N37"].Formula = "=SUM(B37:M37)";
                    xlWorkSheet.Range["N38"].Formula = "=SUM(B38:M38)";
                    xlWorkSheet.Range["N39"].Formula = "=SUM(B39:M39)";
                    xlWorkSheet.Range["N40"].Formula = "=SUM(B40:M40)";
                    xlWorkSheet.Range["N41"].Formula = "=SUM(B41:M41)";

                    xlWorkSheet.Range["N44"].Formula = "=SUM(B44:M44)";
                    xlWorkSheet.Range["N45"].Formula = "=SUM(B45:M45)";
                    xlWorkSheet.Range["N46"].Formula = "=SUM(B46:M46)";
                    xlWorkSheet.Range["N47"].Formula = "=SUM(B47:M47)";
                    xlWorkSheet.Range["N48"].Formula = "=SUM(B48:M48)";

                    xlWorkSheet.Range["N51"].Formula = "=SUM(B51:M51)";
                    xlWorkSheet.Range["N52"].Formula = "=SUM(B52:M52)";
                    xlWorkSheet.Range["N53"].Formula = "=SUM(B53:M53)";
                    xlWorkSheet.Range["N54"].Formula = "=SUM(B54:M54)";
                    xlWorkSheet.Range["N55"].Formula = "=SUM(B55:M55)";

                    xlWorkSheet.Range["N59"].Formula = "=SUM(B59:M59)";
                    xlWorkSheet.Range["N60"].Formula = "=SUM(B60:M60)";
                    xlWorkSheet.Range["N61"].Formula = "=SUM(B61:M61)";
                    xlWorkSheet.Range["N62"].Formula = "=SUM(B62:M62)";
                    xlWorkSheet.Range["N63"].Formula = "=SUM(B63:M63)";

                    xlWorkSheet.Range["N66"].Formula = "=SUM(B66:M66)";
                    xlWorkSheet.Range["N67"].Formula = "=SUM(B67:M67)";
                    xlWorkSheet.Range["N68"].Formula = "=SUM(B68:M68)";
                    xlWorkSheet.Range["N69"].Formula = "=SUM(B69:M69)";
                    xlWorkSheet.Range["N70"].Formula = "=SUM(B70:M70)";

                    FY = "";
                    excelSheetColoumn = "";
                    // Uses the same month-to-column mapping as the first sheet. The two switches
                    // must stay in step with each other and with the header row, or figures will
                    // appear under the wrong month.
                    for (int i = 1; i <= 12; i++)
                    {
                        switch (i)
                        {
                            case 4:
                                FY = ("04" + SelectedFY.Substring(0, 4) ?? "");
                                excelSheetColoumn = "B";
                                break;
                            case 5:
                                FY = ("05" + SelectedFY.Substring(0, 4) ?? "");
                                excelSheetColoumn = "C";
                                break;
                            case 6:
                                FY = ("06" + SelectedFY.Substring(0, 4) ?? "");
                                excelSheetColoumn = "D";
                                break;
                            case 7:
                                FY = ("07" + SelectedFY.Substring(0, 4) ?? "");
                                excelSheetColoumn = "E";
                                break;
                            case 8:
                                FY = ("08" + SelectedFY.Substring(0, 4) ?? "");
                                excelSheetColoumn = "F";
                                break;
                            case 9:
                                FY = ("09" + SelectedFY.Substring(0, 4) ?? "");
                                excelSheetColoumn = "G";
                                break;
                            case 10:
                                FY = ("10" + SelectedFY.Substring(0, 4) ?? "");
                                excelSheetColoumn = "H";
                                break;
                            case 11:
                                FY = ("11" + SelectedFY.Substring(0, 4) ?? "");
                                excelSheetColoumn = "I";
                                break;
                            case 12:
                                FY = ("12" + SelectedFY.Substring(0, 4) ?? "");
                                excelSheetColoumn = "J";
                                break;
                            case 1:
                                FY = ("01" + SelectedFY.Substring(5, 4) ?? "");
                                excelSheetColoumn = "k";
                                break;
                            case 2:
                                FY = ("02" + SelectedFY.Substring(5, 4) ?? "");
                                excelSheetColoumn = "L";
                                break;
                            case 3:
                                FY = ("03" + SelectedFY.Substring(5, 4) ?? "");
                                excelSheetColoumn = "M";
                                break;
                        }

                        //4(A) 
                        //(1) Import of goods
                        xlWorkSheet.Range[$"{excelSheetColoumn}5"].Value2 = Convert.ToDouble(query?.ToList()?.Where(x => x.FilingPeriod == FY)?.Sum(x => x.IMPGIGSTAmt ?? 0.0)).ToString();
                        xlWorkSheet.Range[$"{excelSheetColoumn}6"].Value2 = Convert.ToDouble(query?.ToList()?.Where(x => x.FilingPeriod == FY)?.Sum(x => x.IMPGInvCessAmt ?? 0.0)).ToString();
                        // Total ITC for imported goods is IGST plus cess per row, each null
                        // counted as zero. This section has no CGST or SGST rows.
                        xlWorkSheet.Range[$"{excelSheetColoumn}7"].Value2 = Convert.ToDouble(query?.ToList()?.Where(x => x.FilingPeriod == FY)?.Sum(x => (x.IMPGInvCessAmt ?? 0.0) + (x.IMPGIGSTAmt ?? 0.0))).ToString();

                        //(2) Import of services
                        xlWorkSheet.Range[$"{excelSheetColoumn}10"].Value2 = Convert.ToDouble(query?.ToList()?.Where(x => x.FilingPeriod == FY)?.Sum(x => x.IMPSIGSTAmt ?? 0.0)).ToString();
                        xlWorkSheet.Range[$"{excelSheetColoumn}11"].Value2 = Convert.ToDouble(query?.ToList()?.Where(x => x.FilingPeriod == FY)?.Sum(x => x.IMPSInvCessAmt ?? 0.0)).ToString();
                        xlWorkSheet.Range[$"{excelSheetColoumn}12"].Value2 = Convert.ToDouble(query?.ToList()?.Where(x => x.FilingPeriod == FY)?.Sum(x => (x.IMPSIGSTAmt ?? 0.0) + (x.IMPSInvCessAmt ?? 0.0))).ToString();

                        //(3) Inward supplies liable to reverse charge (other than 1 & 2 above)
                        xlWorkSheet.Range[$"{excelSheetColoumn}15"].Value2 = Convert.ToDouble(query?.ToList()?.Where(x => x.FilingPeriod == FY)?.Sum(x => x.ISRCIGSTAmt ?? 0.0)).ToString();
                        xlWorkSheet.Range[$"{excelSheetColoumn}16"].Value2 = Convert.ToDouble(query?.ToList()?.Where(x => x.FilingPeriod == FY)?.Sum(x => x.ISRCCGSTAmt ?? 0.0)).ToString();
                        xlWorkSheet.Range[$"{excelSheetColoumn}17"].Value2 = Convert.ToDouble(query?.ToList()?.Where(x => x.FilingPeriod == FY)?.Sum(x => x.ISRCSGSTAmt ?? 0.0)).ToString();
                        xlWorkSheet.Range[$"{excelSheetColoumn}18"].Value2 = Convert.ToDouble(query?.ToList()?.Where(x => x.FilingPeriod == FY)?.Sum(x => x.ISRCInvCessAmt ?? 0.0)).ToString();
                        xlWorkSheet.Range[$"{excelSheetColoumn}19"].Value2 = Convert.ToDouble(query?.ToList()?.Where(x => x.FilingPeriod == FY)?.Sum(x => (x.ISRCIGSTAmt ?? 0.0) + (x.ISRCCGSTAmt ?? 0.0) + (x.ISRCSGSTAmt ?? 0.0) + (x.ISRCInvCessAmt ?? 0.0))).ToString();

                        //(4) Inward supplies from ISD
                        xlWorkSheet.Range[$"{excelSheetColoumn}22"].Value2 = Convert.ToDouble(query?.ToList()?.Where(x => x.FilingPeriod == FY)?.Sum(x => x.ISDIGSTAmt ?? 0.0)).ToString();
                        xlWorkSheet.Range[$"{excelSheetColoumn}23"].Value2 = Convert.ToDouble(query?.ToList()?.Where(x => x.FilingPeriod == FY)?.Sum(x => x.ISDCGSTAmt ?? 0.0)).ToString();
                        xlWorkSheet.Range[$"{excelSheetColoumn}24"].Value2 = Convert.ToDouble(query?.ToList()?.Where(x => x.FilingPeriod == FY)?.Sum(x => x.ISDSGSTAmt ?? 0.0)).ToString();
                        xlWorkSheet.Range[$"{excelSheetColoumn}25"].Value2 = Convert.ToDouble(query?.ToList()?.Where(x => x.FilingPeriod == FY)?.Sum(x => x.ISDInvCessAmt ?? 0.0)).ToString();
                        xlWorkSheet.Range[$"{excelSheetColoumn}26"].Value2 = Convert.ToDouble(query?.ToList()?.Where(x => x.FilingPeriod == FY)?.Sum(x => (x.ISDIGSTAmt ?? 0.0) + (x.ISDCGSTAmt ?? 0.0) + (x.ISDSGSTAmt ?? 0.0) + (x.ISDInvCessAmt ?? 0.0))).ToString();

                        //(5) All other ITC
                        xlWorkSheet.Range[$"{excelSheetColoumn}29"].Value2 = Convert.ToDouble(query?.ToList()?.Where(x => x.FilingPeriod == FY)?.Sum(x => x.OtherIGSTAmt ?? 0.0)).ToString();
                        xlWorkSheet.Range[$"{excelSheetColoumn}30"].Value2 = Convert.ToDouble(query?.ToList()?.Where(x => x.FilingPeriod == FY)?.Sum(x => x.OtherCGSTAmt ?? 0.0)).ToString();
                        xlWorkSheet.Range[$"{excelSheetColoumn}31"].Value2 = Convert.ToDouble(query?.ToList()?.Where(x => x.FilingPeriod == FY)?.Sum(x => x.OtherSGSTAmt ?? 0.0)).ToString();
                        xlWorkSheet.Range[$"{excelSheetColoumn}32"].Value2 = Convert.ToDouble(query?.ToList()?.Where(x => x.FilingPeriod == FY)?.Sum(x => x.OtherInvCessAmt ?? 0.0)).ToString();
                        xlWorkSheet.Range[$"{excelSheetColoumn}33"].Value2 = Convert.ToDouble(query?.ToList()?.Where(x => x.FilingPeriod == FY)?.Sum(x => (x.OtherIGSTAmt ?? 0.0) + (x.OtherCGSTAmt ?? 0.0) + (x.OtherSGSTAmt ?? 0.0) + (x.OtherInvCessAmt ?? 0.0))).ToString();

                        //4(B) ITC Reversed
                        //(1) As per rules 42 & 43 of CGST Rules

                        xlWorkSheet.Range[$"{excelSheetColoumn}37"].Value2 = Convert.ToDouble(query?.ToList()?.Where(x => x.FilingPeriod == FY)?.Sum(x => x.RuleIGSTAmt ?? 0.0)).ToString();
                        xlWorkSheet.Range[$"{excelSheetColoumn}38"].Value2 = Convert.ToDouble(query?.ToList()?.Where(x => x.FilingPeriod == FY)?.Sum(x => x.RuleCGSTAmt ?? 0.0)).ToString();
                        xlWorkSheet.Range[$"{excelSheetColoumn}39"].Value2 = Convert.ToDouble(query?.ToList()?.Where(x => x.FilingPeriod == FY)?.Sum(x => x.RuleSGSTAmt ?? 0.0)).ToString();
                        xlWorkSheet.Range[$"{excelSheetColoumn}40"].Value2 = Convert.ToDouble(query?.ToList()?.Where(x => x.FilingPeriod == FY)?.Sum(x => x.RuleInvCessAmt ?? 0.0)).ToString();
                        // Rows 37 to 41 come from the Rule fields whichever wording the year test
                        // put on row 36. The total is the four coalesced fields added per row.
                        xlWorkSheet.Range[$"{excelSheetColoumn}41"].Value2 = Convert.ToDouble(query?.ToList()?.Where(x => x.FilingPeriod == FY)?.Sum(x => (x.RuleIGSTAmt ?? 0.0) + (x.RuleCGSTAmt ?? 0.0) + (x.RuleSGSTAmt ?? 0.0) + (x.RuleInvCessAmt ?? 0.0))).ToString();

                        //(2) Others
                        xlWorkSheet.Range[$"{excelSheetColoumn}44"].Value2 = Convert.ToDouble(query?.ToList()?.Where(x => x.FilingPeriod == FY)?.Sum(x => x.OtherRevIGSTAmt ?? 0.0)).ToString();
                        xlWorkSheet.Range[$"{excelSheetColoumn}45"].Value2 = Convert.ToDouble(query?.ToList()?.Where(x => x.FilingPeriod == FY)?.Sum(x => x.OtherRevCGSTAmt ?? 0.0)).ToString();
                        xlWorkSheet.Range[$"{excelSheetColoumn}46"].Value2 = Convert.ToDouble(query?.ToList()?.Where(x => x.FilingPeriod == FY)?.Sum(x => x.OtherRevSGSTAmt ?? 0.0)).ToString();
                        xlWorkSheet.Range[$"{excelSheetColoumn}47"].Value2 = Convert.ToDouble(query?.ToList()?.Where(x => x.FilingPeriod == FY)?.Sum(x => x.OtherRevInvCessAmt ?? 0.0)).ToString();
                        xlWorkSheet.Range[$"{excelSheetColoumn}48"].Value2 = Convert.ToDouble(query?.ToList()?.Where(x => x.FilingPeriod == FY)?.Sum(x => (x.OtherRevIGSTAmt ?? 0.0) + (x.OtherRevCGSTAmt ?? 0.0) + (x.OtherRevSGSTAmt ?? 0.0) + (x.OtherRevInvCessAmt ?? 0.0))).ToString();

                        //(C) Net ITC Available (A) – (B)
                        xlWorkSheet.Range[$"{excelSheetColoumn}51"].Value2 = Convert.ToDouble(query?.ToList()?.Where(x => x.FilingPeriod == FY)?.Sum(x => x.NetIGSTAmt ?? 0.0)).ToString();
                        // Net ITC is read from the stored Net fields, not computed here as 4(A)
                        // minus 4(B). The sheet therefore shows whatever net values the table
                        // holds.
                        xlWorkSheet.Range[$"{excelSheetColoumn}52"].Value2 = Convert.ToDouble(query?.ToList()?.Where(x => x.FilingPeriod == FY)?.Sum(x => x.NetCGSTAmt ?? 0.0)).ToString();
                        xlWorkSheet.Range[$"{excelSheetColoumn}53"].Value2 = Convert.ToDouble(query?.ToList()?.Where(x => x.FilingPeriod == FY)?.Sum(x => x.NetSGSTAmt ?? 0.0)).ToString();
                        xlWorkSheet.Range[$"{excelSheetColoumn}54"].Value2 = Convert.ToDouble(query?.ToList()?.Where(x => x.FilingPeriod == FY)?.Sum(x => x.NetInvCessAmt ?? 0.0)).ToString();
                        xlWorkSheet.Range[$"{excelSheetColoumn}55"].Value2 = Convert.ToDouble(query?.ToList()?.Where(x => x.FilingPeriod == FY)?.Sum(x => (x.NetIGSTAmt ?? 0.0) + (x.NetCGSTAmt ?? 0.0) + (x.NetSGSTAmt ?? 0.0) + (x.NetInvCessAmt ?? 0.0))).ToString();

                        //(D) Ineligible ITC 
                        //(1) As per section 17(5)
                        xlWorkSheet.Range[$"{excelSheetColoumn}59"].Value2 = Convert.ToDouble(query?.ToList()?.Where(x => x.FilingPeriod == FY)?.Sum(x => x.InelgibileIGSTAmt ?? 0.0)).ToString();
                        // Whichever label row 58 got, rows 59 to 63 come from the Inelgibile
                        // fields. Rows 66 to 70 come from the InelgOth fields.
                        xlWorkSheet.Range[$"{excelSheetColoumn}60"].Value2 = Convert.ToDouble(query?.ToList()?.Where(x => x.FilingPeriod == FY)?.Sum(x => x.InelgibileCGSTAmt ?? 0.0)).ToString();
                        xlWorkSheet.Range[$"{excelSheetColoumn}61"].Value2 = Convert.ToDouble(query?.ToList()?.Where(x => x.FilingPeriod == FY)?.Sum(x => x.InelgibileSGSTAmt ?? 0.0)).ToString();
                        xlWorkSheet.Range[$"{excelSheetColoumn}62"].Value2 = Convert.ToDouble(query?.ToList()?.Where(x => x.FilingPeriod == FY)?.Sum(x => x.InelgibileInvCessAmt ?? 0.0)).ToString();
                        xlWorkSheet.Range[$"{excelSheetColoumn}63"].Value2 = Convert.ToDouble(query?.ToList()?.Where(x => x.FilingPeriod == FY)?.Sum(x => (x.InelgibileIGSTAmt ?? 0.0) + (x.InelgibileCGSTAmt ?? 0.0) + (x.InelgibileSGSTAmt ?? 0.0) + (x.InelgibileInvCessAmt ?? 0.0))).ToString();

                        //(2) Others                        
                        xlWorkSheet.Range[$"{excelSheetColoumn}66"].Value2 = Convert.ToDouble(query?.ToList()?.Where(x => x.FilingPeriod == FY)?.Sum(x => x.InelgOthIGSTAmt ?? 0.0)).ToString();
                        xlWorkSheet.Range[$"{excelSheetColoumn}67"].Value2 = Convert.ToDouble(query?.ToList()?.Where(x => x.FilingPeriod == FY)?.Sum(x => x.InelgOthCGSTAmt ?? 0.0)).ToString();
                        xlWorkSheet.Range[$"{excelSheetColoumn}68"].Value2 = Convert.ToDouble(query?.ToList()?.Where(x => x.FilingPeriod == FY)?.Sum(x => x.InelgOthSGSTAmt ?? 0.0)).ToString();
                        xlWorkSheet.Range[$"{excelSheetColoumn}69"].Value2 = Convert.ToDouble(query?.ToList()?.Where(x => x.FilingPeriod == FY)?.Sum(x => x.InelgOthInvCessAmt ?? 0.0)).ToString();
                        xlWorkSheet.Range[$"{excelSheetColoumn}70"].Value2 = Convert.ToDouble(query?.ToList()?.Where(x => x.FilingPeriod == FY)?.Sum(x => (x.InelgOthIGSTAmt ?? 0.0) + (x.InelgOthCGSTAmt ?? 0.0) + (x.InelgOthSGSTAmt ?? 0.0) + (x.InelgOthInvCessAmt ?? 0.0))).ToString();

                    }
                    // On this sheet the styling runs once, after the loop, so it covers all
                    // written cells in one pass.
                    xlWorkSheet.UsedRange.CellStyle.Font.FontName = "Calibri";
                    xlWorkSheet.UsedRange.CellStyle.Font.Size = 11;
                    xlWorkSheet.UsedRange.CellStyle.Borders[ExcelBordersIndex.EdgeRight].LineStyle = ExcelLineStyle.Thin;
                    xlWorkSheet.UsedRange.CellStyle.Borders[ExcelBordersIndex.EdgeLeft].LineStyle = ExcelLineStyle.Thin;
                    xlWorkSheet.UsedRange.CellStyle.Borders[ExcelBordersIndex.EdgeTop].LineStyle = ExcelLineStyle.Thin;
                    xlWorkSheet.UsedRange.CellStyle.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Thin;

                    // Only the month header row is centred on this sheet.
                    xlWorkSheet.Range["A2:N2"].CellStyle.HorizontalAlignment = ExcelHAlign.HAlignCenter;

                    ProgressControlPanel.progressText = "Saving GSTR-3B Annual Data Excel...";
                    // Another short yield, so the saving message can appear before the write.
                    await Task.Delay(10);

                    // Writes to the path chosen in the dialog. The dialog's xlsx filter supplies
                    // the extension when the user types none. The success message appears only
                    // after SaveAs and Close both return. A failure in either jumps to the catch
                    // and no success message is shown.
                    xlWorkBook.SaveAs(SaveDialog.FileName);
                    xlWorkBook.Close();
                    System.Windows.MessageBox.Show("Export to Excel Successful");
                }
                // Reached on both the saved and the cancelled paths.
                ProgressControlPanel.progressText = "";
                Logger.Info("End AnnualGSTR3BDataExportToExcel");
            }
            catch (Exception ex)
            {
                // Failures from any stage, including period parsing, the year test, the database
                // reads and the save, are passed to Logger.DBError together with the progress
                // panel.
                Logger.DBError(ex, ProgressControlPanel);
            }
            // Runs after both the normal path and the catch, so the panel leaves its busy state
            // however the try ends. The reversed-range return above clears the flag itself,
            // because it leaves before reaching this line.
            ProgressControlPanel.inProgress = false;
            ProgressControlPanel.progressText = "";
        }
    }
}
