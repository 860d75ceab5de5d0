/*
 * Opens the workbook at ImportFilePath in Excel, prepares an OLE DB connection string for the same
 * file, and reads the GSTIN and return month from its header sheet. Worksheets are scanned in
 * order: a "GSTR1/GSTR2 Master Information" or qualifying "Home" sheet supplies the GSTIN and
 * month and sets blnMessage, and sheets named in SheetNameList are queued in lstImportSheetItems.
 * Any exception is logged and reported as a false result.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Xml.XPath;
using Caliburn.Micro;
using Microsoft.Office.Interop.Excel;
using TaxPro.Update;
using EvviTo.Controls;
using EvviTo.Core;
using Notifications.Wpf;
using EvviTo.Controls.Common;
using Application = Microsoft.Office.Interop.Excel.Application;
using DataTable = System.Data.DataTable;

namespace EvviTo
{
    public partial class ImpExTempViewModel : Workspace, INotifyPropertyChanged
    {

        /// <summary>
        ///     Function to Open and Import the excel Template
        /// </summary>

        #region Review Experiment

        private async Task<bool> OpenAndImportExcelTemplateAsync()
        {
            // Any exception, including a header cell with no value, ends the scan, is logged and
            // makes the method return false.
            try
            {
                // Resetting first means a file with no header sheet leaves the GSTIN and month
                // empty and blnMessage false.
                strExcelGSTIN = "";
                strExcelMonth = "";
                blnMessage = false;

                // Open Excel File
                excel = new Application();
                wb = excel.Workbooks.Open(ImportFilePath);
                wb.Activate();

                // HDR=NO reads the first row as data rather than column names, and IMEX=1 reads
                // mixed-type columns as text.
                string providerString = $@"provider=Microsoft.Jet.OLEDB.4.0;Data Source='{ImportFilePath}';Extended Properties=""Excel 8.0;HDR=NO;IMEX=1;""";
                // OtherVersionOfExcel switches to the ACE 12.0 provider.
                if (OtherVersionOfExcel)
                {
                    providerString = $@"provider=Microsoft.ACE.OLEDB.12.0;Data Source='{ImportFilePath}';Extended Properties=""Excel 12.0;HDR=No;IMEX=1;""";
                }

                // The connection is only created here and is not opened.
                con = new System.Data.OleDb.OleDbConnection(providerString);

                // Fetch GST Number
                blnDeptTaxProTemplate = true;
                if (blnDeptTaxProTemplate)
                {
                    // If several header sheets match, the last one scanned sets the GSTIN and
                    // month.
                    foreach (Worksheet worksheet in wb.Worksheets)
                    {
                        if (worksheet.Name == "GSTR1 Master Information" || worksheet.Name == "GSTR2 Master Information")
                        {
                            // The GSTIN is read from row 4, column 5 (E4).
                            strExcelGSTIN = worksheet.Cells[4, 5].Value.ToString();
                            // Checks rows 12 to 18; if none holds the label, strExcelMonth
                            // stays empty.
                            for (int i = 12; i < 19; i++)
                            {
                                // Convert.ToString turns an empty cell into an empty string, so
                                // Contains does not throw.
                                if (Convert.ToString(worksheet.Cells[i, 2].Value).Contains("For the Month of"))
                                {
                                    // The month comes from column 5 of the row that holds the
                                    // label.
                                    strExcelMonth = worksheet.Cells[i, 5].Value.ToString();
                                    break;
                                }
                            }
                            blnMessage = true;
                        }
                        else if (worksheet.Name == "Home")
                        {
                            string V = worksheet.Cells[1, 2].Value.ToString();
                            // Home sheets from these four tools are skipped for GSTIN and month.
                            if (!(V.Contains("Goods and Services Tax - GST ITC-04 Offline Tool")
                                || V.Contains("Goods and Services Tax - GSTR7 Offline Tool")
                                || V.Contains("Goods and Services Tax - GSTR8 Offline Tool")
                                || V.Contains("Goods and Services Tax - GSTR10 Offline Tool")))
                            {
                                // For other Home sheets, the GSTIN is read from B7 and the month
                                // from E7.
                                strExcelGSTIN = worksheet.Cells[7, 2].Value.ToString();
                                strExcelMonth = worksheet.Cells[7, 5].Value.ToString();
                                blnMessage = true;
                            }
                        }
                        else if (SheetNameList.Contains(worksheet.Name))
                        {
                            // Each recognised sheet is listed unselected with the status
                            // "Pending".
                            lstImportSheetItems.Add(new SheetNameItem(false, worksheet.Name, "Pending"));
                        }
                    }
                }
                // This returns true even when no header sheet was found, so check blnMessage.
                return true;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);

                return false;
            }
        }


        #endregion
    }



}
