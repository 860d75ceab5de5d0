/*
 * Two click handlers of the GSTR-4 annual upload control. The first builds a filing-confirmation
 * text from the return's ARN and details and raises the SendWhatsApp event with it. The second
 * opens a workbook laid out like the offline utility and checks its GSTIN and FY against the
 * current return. It then reads the supplier, reverse-charge, unregistered-purchase,
 * import-of-services and outward-supply sheets in turn, replacing the matching DataSource
 * collections section by section. Progress and the running result are reported through
 * ProgressPanel, and the shared ImportStatus string records which sections finished.
 */
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using EvviTo.Core;
using Syncfusion.XlsIO;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR4AnnualUpload.xaml
    /// </summary>
    public partial class GSTR4AnnualUpload : ApiUCBase
    {
        /// <summary>
        /// Raises SendWhatsApp only for a filed return, with the message built from TaxPayerName,
        /// GSTIN, FY, ReturnDate and ReturnAckNo. Any exception is logged and not shown to the
        /// user.
        /// </summary>
        private void btnSendWhatsApp_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // An empty ARN is treated as not filed, so the user sees a message box and no
                // event is raised.
                if (string.IsNullOrEmpty(ReturnAckNo))
                {
                    MessageBox.Show("Return Not Filed");
                    return;
                }
                string message = $"Dear {TaxPayerName} ({GSTIN}) , Your GSTR-4 for F.Y. {FY} has been filed on {ReturnDate} with ARN {ReturnAckNo} ";
                // base64data is set to an empty string, so subscribers receive only the text.
                CiEntitySendWhatsAppMsgEventArgs arg = new CiEntitySendWhatsAppMsgEventArgs() { WhatsAppMsgText = message, base64data = "" };
                // The null-conditional invoke makes the click do nothing when no handler is
                // attached.
                SendWhatsApp?.Invoke(sender, arg);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// async void event handler that runs on the UI thread; its awaits are only short delays,
        /// so the workbook parsing itself runs synchronously between them.
        /// </summary>
        private async void btnImportExcel_Click(object sender, RoutedEventArgs e)
        {
            // Collects one phrase per section that finished, for example "Import Status : B2BOR -
            // Success, ", so the final message and the catch block can report how far the import
            // got.
            string ImportStatus = "";
            try
            {
                // The panel is switched off again on cancel, on a GSTIN or FY mismatch, and after
                // the try/catch.
                ProgressPanel.inProgress = true;

                System.Windows.Forms.OpenFileDialog dlgOpenDialog = new System.Windows.Forms.OpenFileDialog();
                // Filter entries are description|pattern pairs, so the dialog offers .xls and
                // .xlsx as two choices.
                dlgOpenDialog.Filter = "Excel File(*.xls) | *.xls| (*.xlsx) | *.xlsx";
                dlgOpenDialog.Title = "Select Excel File GSTR-4 Annual as per GSTN offline utility.";


                // Cancelling returns before the workbook is opened or any DataSource collection or
                // database row is touched.
                if (dlgOpenDialog.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
                {
                    ProgressPanel.inProgress = false;
                    return;
                }
                else
                    ProgressPanel.progressText = "Importing Excel File...";
                // The short delay yields to the dispatcher so the new progress text can render
                // before the synchronous Excel work starts; each later Task.Delay(20) does the
                // same for its section.
                await Task.Delay(20);
                ProgressPanel.dbLastAction = "";
                ProgressPanel.apiLastAction = "";


                var excelEngine = new ExcelEngine();
                var application = excelEngine.Excel;
                // The workbook is opened read-only, so the chosen file is never modified.
                Syncfusion.XlsIO.IWorkbook wb = application.Workbooks.OpenReadOnly((dlgOpenDialog.FileName));
                // Sheets are read by fixed position: 1 for the header data, then 2, 3, 4, 5 and 7
                // for the sections, so reordering sheets in the template breaks the import.
                Syncfusion.XlsIO.IWorksheet wsHOME = wb.Worksheets[1];

                // ExportDataTable with ColumnNames turns the used range into a DataTable; every
                // later filter addresses the columns by the names Column1, Column2 and so on.
                DataTable HomeData = wsHOME.ExportDataTable(wsHOME.UsedRange, ExcelExportDataTableOptions.ColumnNames);
                ProgressPanel.progressText = "Importing Excel File...";
                await Task.Delay(20);

                // The identity check runs only when the header sheet has more than one row;
                // otherwise the import goes ahead without comparing GSTIN or FY.
                if(HomeData!=null && HomeData.Rows.Count> 1)
                {
                    // Row index 5 holds the GSTIN in Column2 and the FY in Column3, and a mismatch
                    // aborts before any stored data is deleted.
                    if(HomeData.Rows[5]["Column2"].ToString().Trim() != GSTIN)
                    {
                        ProgressPanel.apiLastAction = "Error : TaxPayer's GSTIN in Excel Not Match with TaxPayer's GSTIN for which you are importing.";
                        ProgressPanel.inProgress = false;
                        return;
                    }
                    else if(HomeData.Rows[5]["Column3"].ToString().Trim() != FY.Replace("-20","-"))
                    {
                        ProgressPanel.apiLastAction = "Error : FY in Excel Not Match with Selected FY for which you are importing.";
                        ProgressPanel.inProgress = false;
                        return;
                    }
                }

                ProgressPanel.progressText = "Fetching B2BOR Data from Sheet 4A. B2B Inward Supplies Other than Reverse Charge...";
                await Task.Delay(20);
                Syncfusion.XlsIO.IWorksheet wsHolder = wb.Worksheets[2];
                DataTable dtTemp = wsHolder.ExportDataTable(wsHolder.UsedRange, ExcelExportDataTableOptions.ColumnNames);
                DataTable b2borTable = new DataTable();
                // Keeps rows that have a Column2 value and drops the two heading rows, the one
                // with the displayed caption and the one with the field name "ctin".
                DataRow[] dTemp = dtTemp.Select("Column2 is Not NULL And Column2 <> '' AND Column1 <> 'GSTIN of supplier/eco *' AND Column1 <> 'ctin' ");
                // CopyToDataTable throws on an empty sequence, so it is only called when rows
                // matched; otherwise the table stays empty and the section is skipped.
                if (dTemp != null && dTemp.Count() > 0)
                {
                    b2borTable = dTemp.CopyToDataTable();
                }

                if (b2borTable.Rows.Count > 0)
                {
                    // Existing B2BOR rows are removed from the database and saved before the
                    // rebuild, so an import replaces the section instead of merging into it; a
                    // sheet without data rows leaves the stored section untouched.
                    if (DataSource.B2BOR.Count() > 0)
                    {
                        DatabaseContext.dbB2BOR.RemoveRange(DataSource.B2BOR);
                        DatabaseContext.SaveChanges();
                    }
                    // The rebuilt collection is only held in DataSource here; the new rows are not
                    // saved by this method.
                    DataSource.B2BOR = new System.Collections.ObjectModel.ObservableCollection<GSTR4Annual.B2borInvoices>();

                    // Each distinct combination of Column1, Column2, Column3 and Column5 becomes
                    // one record, e.g. two rows for the same supplier, place and rate with taxable
                    // values 100 and 50 become one record with TaxableValue 150.
                    DataTable gridT = b2borTable.DefaultView.ToTable(true, "Column1", "Column2", "Column3", "Column5");
                    b2borTable.DefaultView.Sort = "Column1 Asc,Column2 Asc, Column5 Asc";
                    foreach (DataRow dr in gridT.Rows)
                    {
                        // Isnull(Column5,'') lets a blank rate cell match the empty-string key
                        // that ToString gives for it.
                        var exp = "Column1= '" + dr[0] + "' AND Column2= '" + (dr[1]) + "' AND Column3= '" + (dr[2]) + "' AND Isnull(Column5,'') = '" + dr[3].ToString() + "'";
                        DataRow[] tempR = b2borTable.Select(exp);

                        // Clone copies only the schema, and the amount columns are retyped to
                        // Double before any row is imported, because a column's DataType cannot
                        // change once it holds data and Sum needs numeric columns.
                        DataTable tempTable = b2borTable.Clone();

                        tempTable.Columns["Column4"].DataType = typeof(Double);
                        tempTable.Columns["Column6"].DataType = typeof(Double);
                        tempTable.Columns["Column7"].DataType = typeof(Double);
                        tempTable.Columns["Column8"].DataType = typeof(Double);
                        tempTable.Columns["Column9"].DataType = typeof(Double);

                        foreach (DataRow tr in tempR)
                        {
                            tempTable.ImportRow(tr);
                        }

                        // Each amount is a Sum over the grouped rows, restricted again to the
                        // group's rate in Column5; Ctin is the trimmed Column1 text and Rate is
                        // null when the rate cell is blank.
                        GSTR4Annual.B2borInvoices row = new GSTR4Annual.B2borInvoices()
                        {
                            ActionFlag = "",
                            CessAmount = (Double)tempTable.Compute("Sum(Column9)", "Column5=" + dr[3].ToString()),
                            CgstAmount = (Double)tempTable.Compute("Sum(Column7)", "Column5=" + dr[3].ToString()),
                            Checksum = "",
                            Ctin = dr[0]?.ToString()?.Trim() ?? "",
                            Gstr4AnnualId = DataSource.Gstr4AnnualId,
                            IgstAmount = (Double)tempTable.Compute("Sum(Column6)", "Column5=" + dr[3].ToString()),
                            PlaceOfSupply = (!string.IsNullOrEmpty(dr[1].ToString()) && dr[1].ToString().Length > 2) ? (dr[1]?.ToString()?.Trim())?.Substring(0, 2) : "",
                            Rate = !string.IsNullOrEmpty(dr[3].ToString()) ? Convert.ToDouble(dr[3]) : null,
                            SgstAmount = (Double)tempTable.Compute("Sum(Column8)", "Column5=" + dr[3].ToString()),
                            TaxableValue = (Double)tempTable.Compute("Sum(Column4)", "Column5=" + dr[3].ToString()),
                        };
                        // Total adds taxable value, IGST, CGST, SGST and cess, e.g. 150 + 0 + 13.5
                        // + 13.5 + 0 = 177; null parts count as zero.
                        row.TotalAmount = (row?.TaxableValue ?? 0) + (row?.IgstAmount ?? 0) + (row?.CgstAmount ?? 0) + (row?.SgstAmount ?? 0) + (row?.CessAmount ?? 0);
                        DataSource.B2BOR.Add(row);
                    }
                    // The first finished section starts the status text and later ones are
                    // appended to it.
                    if (string.IsNullOrEmpty(ImportStatus))
                        ImportStatus = "Import Status : B2BOR - Success, ";
                    else
                        ImportStatus = $"{ImportStatus}For B2BOR - Success, ";
                }

                // The reverse-charge section repeats the B2BOR steps on sheet 3, with its own
                // caption row excluded and the B2BR collection and table replaced.
                ProgressPanel.progressText = "Fetching B2BR Data from Sheet 4B. B2BRC Inward Supplies attracting Reverse Charge...";
                await Task.Delay(20);
                wsHolder = wb.Worksheets[3];
                dtTemp = wsHolder.ExportDataTable(wsHolder.UsedRange, ExcelExportDataTableOptions.ColumnNames);
                DataTable b2brTable = new DataTable();
                // Drops blank rows, the caption row and the "ctin" field-name row, as for B2BOR.
                dTemp = dtTemp.Select("Column2 is Not NULL And Column2 <> '' AND Column1 <> 'GSTIN of supplier *' AND Column1 <> 'ctin' ");
                if (dTemp != null && dTemp.Count() > 0)
                {
                    b2brTable = dTemp.CopyToDataTable();
                }

                if (b2brTable.Rows.Count > 0)
                {
                    if (DataSource.B2BR.Count() > 0)
                    {
                        // Stored B2BR rows are deleted and saved before the collection is rebuilt,
                        // and only when the sheet has data rows.
                        DatabaseContext.dbB2BR.RemoveRange(DataSource.B2BR);
                        DatabaseContext.SaveChanges();
                    }
                    DataSource.B2BR = new System.Collections.ObjectModel.ObservableCollection<GSTR4Annual.B2brInvoices>();

                    // Groups on supplier, Column2, Column3 and rate, giving one record per
                    // combination with summed amounts.
                    DataTable gridT = b2brTable.DefaultView.ToTable(true, "Column1", "Column2", "Column3", "Column5");
                    b2brTable.DefaultView.Sort = "Column1 Asc,Column2 Asc, Column5 Asc";
                    foreach (DataRow dr in gridT.Rows)
                    {
                        var exp = "Column1= '" + dr[0] + "' AND Column2= '" + (dr[1]) + "' AND Column3= '" + (dr[2]) + "' AND Isnull(Column5,'') = '" + dr[3].ToString() + "'";
                        DataRow[] tempR = b2brTable.Select(exp);

                        DataTable tempTable = b2brTable.Clone();

                        // Amount columns become Double while the clone is still empty so ImportRow
                        // converts the text and Compute sums numbers.
                        tempTable.Columns["Column4"].DataType = typeof(Double);
                        tempTable.Columns["Column6"].DataType = typeof(Double);
                        tempTable.Columns["Column7"].DataType = typeof(Double);
                        tempTable.Columns["Column8"].DataType = typeof(Double);
                        tempTable.Columns["Column9"].DataType = typeof(Double);
                        foreach (DataRow tr in tempR)
                        {
                            tempTable.ImportRow(tr);
                        }

                        // PlaceOfSupply keeps the first two characters of the trimmed cell when it
                        // is longer than two, e.g. "27-Name" gives "27"; shorter text gives an
                        // empty string.
                        GSTR4Annual.B2brInvoices row = new GSTR4Annual.B2brInvoices()
                        {
                            ActionFlag = "",
                            CessAmount = (Double)tempTable.Compute("Sum(Column9)", "Column5=" + dr[3].ToString()),
                            CgstAmount = (Double)tempTable.Compute("Sum(Column7)", "Column5=" + dr[3].ToString()),
                            Checksum = "",
                            Ctin = dr[0]?.ToString()?.Trim() ?? "",
                            Gstr4AnnualId = DataSource.Gstr4AnnualId,
                            IgstAmount = (Double)tempTable.Compute("Sum(Column6)", "Column5=" + dr[3].ToString()),
                            PlaceOfSupply = (!string.IsNullOrEmpty(dr[1].ToString()) && dr[1].ToString().Length > 2) ? (dr[1]?.ToString()?.Trim())?.Substring(0, 2) : "",
                            Rate = !string.IsNullOrEmpty(dr[3].ToString()) ? Convert.ToDouble(dr[3]) : null,
                            SgstAmount = (Double)tempTable.Compute("Sum(Column8)", "Column5=" + dr[3].ToString()),
                            TaxableValue = (Double)tempTable.Compute("Sum(Column4)", "Column5=" + dr[3].ToString()),
                        };
                        // Total is the same five-part sum used for B2BOR.
                        row.TotalAmount = (row?.TaxableValue ?? 0) + (row?.IgstAmount ?? 0) + (row?.CgstAmount ?? 0) + (row?.SgstAmount ?? 0) + (row?.CessAmount ?? 0);
                        DataSource.B2BR.Add(row);
                    }
                    if (string.IsNullOrEmpty(ImportStatus))
                        ImportStatus = "Import Status : B2BR - Success, ";
                    else
                        ImportStatus = $"{ImportStatus}, For B2BR - Success, ";
                }

                // The unregistered-supplier sheet uses a different layout: Column1 is the
                // counterparty PAN, Column2 reverse charge, Column3 place of supply, Column4
                // supply type and Column6 the rate.
                ProgressPanel.progressText = "Fetching B2UR Data from Sheet 4C. URP Inward Supplies received from Unregistered Person...";
                await Task.Delay(20);
                wsHolder = wb.Worksheets[4];
                dtTemp = wsHolder.ExportDataTable(wsHolder.UsedRange, ExcelExportDataTableOptions.ColumnNames);
                DataTable b2burTable = new DataTable();
                // Requires both Column2 and Column3, and excludes the caption row and the
                // "rchrg"/"pos" field-name row.
                dTemp = dtTemp.Select("Column2 is Not NULL And Column2 <> '' And Column3 is Not NULL And Column3 <> '' AND Column2 <> 'Reverse charge*' AND Column2 <> 'rchrg' AND Column3 <> 'Place of supply *' AND Column2 <> 'pos' ");
                if (dTemp != null && dTemp.Count() > 0)
                {
                    b2burTable = dTemp.CopyToDataTable();
                }

                if (b2burTable.Rows.Count > 0)
                {
                    if (DataSource.B2BUR.Count() > 0)
                    {
                        DatabaseContext.dbB2BUR.RemoveRange(DataSource.B2BUR);
                        DatabaseContext.SaveChanges();
                    }
                    DataSource.B2BUR = new System.Collections.ObjectModel.ObservableCollection<GSTR4Annual.B2burInvoices>();

                    // Groups on five columns, the rate in Column6 among them, so rows differing
                    // only in amounts merge into one record.
                    DataTable gridT = b2burTable.DefaultView.ToTable(true, "Column1", "Column2", "Column3", "Column4", "Column6");
                    b2burTable.DefaultView.Sort = "Column3 Asc,Column4 Asc, Column2 Asc";
                    foreach (DataRow dr in gridT.Rows)
                    {
                        // Both Column4 and Column6 go through Isnull so blank supply-type or rate
                        // cells still match their empty-string keys.
                        var exp = "Column1= '" + dr[0] + "' AND Column2= '" + (dr[1]) + "' AND Column3= '" + (dr[2]) + "' AND Isnull(Column4,'') = '" + dr[3].ToString() + "' And Isnull(Column6,'') = '" + dr[4].ToString() + "'";
                        DataRow[] tempR = b2burTable.Select(exp);

                        DataTable tempTable = b2burTable.Clone();

                        // Amounts here sit in Column5 and Column7 to Column10, so these are the
                        // columns retyped to Double before importing.
                        tempTable.Columns["Column5"].DataType = typeof(Double);
                        tempTable.Columns["Column7"].DataType = typeof(Double);
                        tempTable.Columns["Column8"].DataType = typeof(Double);
                        tempTable.Columns["Column9"].DataType = typeof(Double);
                        tempTable.Columns["Column10"].DataType = typeof(Double);

                        foreach (DataRow tr in tempR)
                        {
                            tempTable.ImportRow(tr);
                        }

                        // ReverseCharge keeps only the first character when the text is longer
                        // than one, e.g. "Yes" becomes "Y"; a single-character cell gives an empty
                        // string.
                        GSTR4Annual.B2burInvoices row = new GSTR4Annual.B2burInvoices()
                        {
                            ActionFlag = "",
                            CessAmount = (Double)tempTable.Compute("Sum(Column10)", "Column6=" + dr[4].ToString()),
                            CgstAmount = (Double)tempTable.Compute("Sum(Column8)", "Column6=" + dr[4].ToString()),
                            Checksum = "",
                            CounterpartyPAN = dr[0]?.ToString()?.Trim() ?? "",
                            ReverseCharge = (!string.IsNullOrEmpty(dr[1].ToString()) && dr[1].ToString().Length > 1) ? dr[1].ToString().Substring(0, 1) : "",
                            PlaceOfSupply = (!string.IsNullOrEmpty(dr[2].ToString()) && dr[2].ToString().Length > 2) ? (dr[2]?.ToString()?.Trim())?.Substring(0, 2) : "",
                            Gstr4AnnualId = DataSource.Gstr4AnnualId,
                            IgstAmount = (Double)tempTable.Compute("Sum(Column7)", "Column6=" + dr[4].ToString()),
                            Rate = !string.IsNullOrEmpty(dr[4].ToString()) ? Convert.ToDouble(dr[4]) : null,
                            SgstAmount = (Double)tempTable.Compute("Sum(Column9)", "Column6=" + dr[4].ToString()),
                            TaxableValue = (Double)tempTable.Compute("Sum(Column5)", "Column6=" + dr[4].ToString()),
                        };
                        // SupplyType is set only for text longer than five characters, taking the
                        // first five in upper case, e.g. "Inter State" becomes "INTER"; otherwise
                        // it keeps its default.
                        if (!string.IsNullOrEmpty(dr[3].ToString()) && dr[3].ToString().Length > 5)
                        {
                            row.SupplyType = dr[3].ToString().Substring(0, 5).ToUpper();
                        }
                        // Total uses the same five-part sum, here drawn from Column5 and Column7
                        // to Column10.
                        row.TotalAmount = (row?.TaxableValue ?? 0) + (row?.IgstAmount ?? 0) + (row?.CgstAmount ?? 0) + (row?.SgstAmount ?? 0) + (row?.CessAmount ?? 0);
                        DataSource.B2BUR.Add(row);
                    }
                    if (string.IsNullOrEmpty(ImportStatus))
                        ImportStatus = "Import Status : B2BUR - Success, ";
                    else
                        ImportStatus = $"{ImportStatus}, For B2BUR - Success, ";
                }

                // The import-of-services sheet carries place of supply in Column2, taxable value
                // in Column3, rate in Column4, IGST in Column5 and cess in Column6.
                ProgressPanel.progressText = "Fetching IMPS Data from Sheet 4D. IMPS Import of Services...";
                await Task.Delay(20);
                wsHolder = wb.Worksheets[5];
                dtTemp = wsHolder.ExportDataTable(wsHolder.UsedRange, ExcelExportDataTableOptions.ColumnNames);
                DataTable impsTable = new DataTable();
                // Requires a place of supply and a rate and drops the caption and "pos" rows, so
                // rows without a rate are not imported.
                dTemp = dtTemp.Select("Column2 is Not NULL And Column2 <> '' And Column2 <> 'Place of supply *' AND Column2 <> 'pos' AND Column4 is Not NULL And Column4 <> '' ");
                if (dTemp != null && dTemp.Count() > 0)
                {
                    impsTable = dTemp.CopyToDataTable();
                }

                if (impsTable.Rows.Count > 0)
                {
                    if (DataSource.Imps.Count() > 0)
                    {
                        DatabaseContext.dbImps.RemoveRange(DataSource.Imps);
                        DatabaseContext.SaveChanges();
                    }
                    DataSource.Imps = new System.Collections.ObjectModel.ObservableCollection<GSTR4Annual.ImpsInvoices>();

                    // One record is produced per distinct place of supply and rate pair.
                    DataTable gridT = impsTable.DefaultView.ToTable(true, "Column2", "Column4");
                    impsTable.DefaultView.Sort = "Column2 Asc";
                    foreach (DataRow dr in gridT.Rows)
                    {
                        var exp = "Column2= '" + dr[0] + "' And Isnull(Column4,'') = '" + dr[1].ToString() + "'";
                        DataRow[] tempR = impsTable.Select(exp);

                        // Only Column3, Column5 and Column6 hold summed amounts here, so only
                        // those are retyped.
                        DataTable tempTable = impsTable.Clone();
                        tempTable.Columns["Column3"].DataType = typeof(Double);
                        tempTable.Columns["Column5"].DataType = typeof(Double);
                        tempTable.Columns["Column6"].DataType = typeof(Double);

                        foreach (DataRow tr in tempR)
                        {
                            tempTable.ImportRow(tr);
                        }

                        // No CGST or SGST values are set on this record; PlaceOfSupply is the
                        // first two characters of the trimmed text and Rate is null when blank.
                        GSTR4Annual.ImpsInvoices row = new GSTR4Annual.ImpsInvoices()
                        {
                            ActionFlag = "",
                            CessAmount = (Double)tempTable.Compute("Sum(Column6)", "Column4=" + dr[1].ToString()),
                            IgstAmount = (Double)tempTable.Compute("Sum(Column5)", "Column4=" + dr[1].ToString()),
                            CheckSum = "",
                            PlaceOfSupply = (!string.IsNullOrEmpty(dr[0].ToString()) && dr[0].ToString().Length > 2) ? dr[0].ToString().Trim().Substring(0, 2) : "",
                            Gstr4AnnualId = DataSource.Gstr4AnnualId,
                            Rate = !string.IsNullOrEmpty(dr[1].ToString()) ? Convert.ToDouble(dr[1]) : null,
                            TaxableValue = (Double)tempTable.Compute("Sum(Column3)", "Column4=" + dr[1].ToString()),
                        };
                        // Total is taxable value plus IGST plus cess, e.g. 1000 + 180 + 0 = 1180.
                        row.TotalAmount = (row?.TaxableValue ?? 0) + (row?.IgstAmount ?? 0) + (row?.CessAmount ?? 0);
                        DataSource.Imps.Add(row);
                    }
                    if (string.IsNullOrEmpty(ImportStatus))
                        ImportStatus = "Import Status : IMPS - Success, ";
                    else
                        ImportStatus = $"{ImportStatus}, For IMPS - Success, ";
                }

                // The outward-supply sheet is read at index 7 and is not grouped: each matching
                // row becomes one record.
                ProgressPanel.progressText = "Fetching Outward Supplies Rate wise from Sheet 6. Inward outward supplies...";
                await Task.Delay(20);
                wsHolder = wb.Worksheets[7];
                dtTemp = wsHolder.ExportDataTable(wsHolder.UsedRange, ExcelExportDataTableOptions.ColumnNames);
                DataTable uipTable = new DataTable();
                // Only rows whose Column2 is exactly "Outward supplies" are taken, which also
                // excludes headings and blank rows.
                dTemp = dtTemp.Select("Column2 = 'Outward supplies' ");
                if (dTemp != null && dTemp.Count() > 0)
                {
                    uipTable = dTemp.CopyToDataTable();
                }

                if (uipTable.Rows.Count > 0)
                {
                    if (DataSource.OutSupply.Count() > 0)
                    {
                        // Stored outward-supply rows are deleted and saved before the collection
                        // is rebuilt, and only when matching rows exist.
                        DatabaseContext.dbOutSupply.RemoveRange(DataSource.OutSupply);
                        DatabaseContext.SaveChanges();
                    }
                    DataSource.OutSupply = new System.Collections.ObjectModel.ObservableCollection<GSTR4Annual.OutwardSupply>();

                    // Cells are read by position, so dr[2] to dr[7] must stay rate, taxable value,
                    // IGST, CGST, SGST and cess in that order.
                    foreach (DataRow dr in uipTable.Rows)
                    {
                        GSTR4Annual.OutwardSupply inv = new GSTR4Annual.OutwardSupply();
                        if (!String.IsNullOrEmpty(dr[2].ToString()))
                        {
                            // The percent sign is stripped, e.g. "18%" becomes 18; a blank rate
                            // leaves Rate unset rather than zero.
                            inv.Rate = Convert.ToDouble(dr[2].ToString().Replace("%", ""));
                        }

                        if (!String.IsNullOrEmpty(dr[3].ToString()))
                        {
                            // Thousands separators are removed before conversion, e.g. "1,250.50"
                            // becomes 1250.5, and each blank amount cell becomes 0.
                            inv.TaxableValue = Convert.ToDouble(dr[3].ToString().Replace(",", ""));
                        }
                        else
                        {
                            inv.TaxableValue = 0;
                        }
                        if (!String.IsNullOrEmpty(dr[4].ToString()))
                        {
                            inv.IgstAmount = Convert.ToDouble(dr[4].ToString().Replace(",", ""));
                        }
                        else
                        {
                            inv.IgstAmount = 0;
                        }

                        if (!String.IsNullOrEmpty(dr[5].ToString()))
                        {
                            inv.CgstAmount = Convert.ToDouble(dr[5].ToString().Replace(",", ""));
                        }
                        else
                        {
                            inv.CgstAmount = 0;
                        }

                        if (!String.IsNullOrEmpty(dr[6].ToString()))
                        {
                            inv.SgstAmount = Convert.ToDouble(dr[6].ToString().Replace(",", ""));
                        }
                        else
                        {
                            inv.SgstAmount = 0;
                        }

                        if (!String.IsNullOrEmpty(dr[7].ToString()))
                        {
                            inv.CessAmount = Convert.ToDouble(dr[7].ToString().Replace(",", ""));
                        }
                        else
                        {
                            inv.CessAmount = 0;
                        }

                        inv.Gstr4AnnualId = DataSource.Gstr4AnnualId;
                        // Total is the same five-part sum used by the other sections.
                        inv.TotalAmount = (inv?.TaxableValue ?? 0) + (inv?.IgstAmount ?? 0) + (inv?.CgstAmount ?? 0) + (inv?.SgstAmount ?? 0) + (inv?.CessAmount ?? 0);

                        DataSource.OutSupply.Add(inv);
                    }
                    if (string.IsNullOrEmpty(ImportStatus))
                        ImportStatus = "Import Status : OutwardSupplies - Success, ";
                    else
                        ImportStatus = $"{ImportStatus}, For OutwardSupplies - Success, ";
                }

                // Runs once, after every section has been processed, with the rebuilt DataSource.
                MarkSchedulesWithData(DataSource);
                // The message lists only the sections that had data rows; skipped sections leave
                // their earlier data in place.
                ProgressPanel.apiLastAction = $"{ImportStatus} and File Imported Successfully.";
                ProgressPanel.inProgress = false;
            }
            catch (Exception ex)
            {
                // Sections processed before the failure keep their replaced collections and their
                // already-saved database deletions, so the message names them ahead of the error
                // text.
                if (string.IsNullOrEmpty(ImportStatus))
                    ProgressPanel.apiLastAction = ex.Message;
                else
                    ProgressPanel.apiLastAction = $"{ImportStatus} And Error - {ex.Message}, ";
                Logger.Error(ex);
            }
            // Runs after both the normal path and the catch block, so the panel never stays in
            // progress after a failure.
            ProgressPanel.inProgress = false;


        }
    }
}
