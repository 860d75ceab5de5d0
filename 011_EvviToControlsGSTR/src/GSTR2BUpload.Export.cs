/*
 * Writes the loaded credit statement to an .xlsx workbook, one worksheet for each schedule that
 * holds rows. The two entry points differ only in the flag they pass to GetExportSections. That
 * method builds an ordered list of sheet names paired with row sequences read from DataSource.
 * ExportGstr2BToExcel then drops the empty sections, asks for a path, writes the sheets in list
 * order and opens the saved file. Sheet order in the workbook is always the order of that list. A
 * failure at any step is logged and not rethrown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Syncfusion.XlsIO;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR2BUpload : ApiUCBase
    {
        /// <summary>
        /// Export of the statement as the tabs show it, for financial years up to 2023-2024: the
        /// ITC summaries, then the supplier-wise and document-wise sections, one sheet each.
        /// </summary>
        private void ExportToExcelUptoFY20232024()
        {
            // Passing false yields only the 30 base sections, so a workbook from this path has at
            // most 30 sheets.
            ExportGstr2BToExcel(GetExportSections(false));
        }

        /// <summary>
        /// Export for financial years from 2024-2025: the same sheets followed by the supplier-wise
        /// and document-wise sections of the rejected (IMS) documents.
        /// </summary>
        private void ExportToExcelFromFY20242025()
        {
            // Passing true appends 28 rejected sections after the 30 base ones, for up to 58
            // sheets, and the base sheets always come first.
            ExportGstr2BToExcel(GetExportSections(true));
        }

        /// <summary>
        /// Builds the (sheet name, rows) pairs in the order the sheets will appear. Each key
        /// becomes a worksheet name, so keys must stay unique and within Excel's 31-character
        /// sheet-name limit. The rejected keys shorten "Reversal" to "Rev", and the longest key,
        /// "SW CDNRA ITC Reversal", has 21 characters. Values are taken from DataSource as they
        /// stand at call time and may be null; the caller decides which are empty.
        /// </summary>
        private List<KeyValuePair<string, IEnumerable>> GetExportSections(bool withRejected)
        {
            var sections = new List<KeyValuePair<string, IEnumerable>>
            {
                new KeyValuePair<string, IEnumerable>("ITC Available", DataSource.ItcAvailableSummary),
                new KeyValuePair<string, IEnumerable>("ITC Not Available", DataSource.ItcUnAvailableSummary),
                new KeyValuePair<string, IEnumerable>("ITC Reversal", DataSource.ItcReverseSummary),
                new KeyValuePair<string, IEnumerable>("SW B2B", DataSource.CpB2bSummary),
                new KeyValuePair<string, IEnumerable>("SW B2BA", DataSource.CpB2baSummary),
                new KeyValuePair<string, IEnumerable>("SW CDNR", DataSource.CpCdnrSummary),
                new KeyValuePair<string, IEnumerable>("SW CDNRA", DataSource.CpCdnraSummary),
                new KeyValuePair<string, IEnumerable>("SW ISD", DataSource.CpIsdSummary),
                new KeyValuePair<string, IEnumerable>("SW ISDA", DataSource.CpIsdaSummary),
                new KeyValuePair<string, IEnumerable>("SW IMPG SEZ", DataSource.CpImpgSezSummary),
                new KeyValuePair<string, IEnumerable>("SW ECOM", DataSource.CpEcomSummary),
                new KeyValuePair<string, IEnumerable>("SW ECOMA", DataSource.CpEcomaSummary),
                new KeyValuePair<string, IEnumerable>("SW B2B ITC Reversal", DataSource.CpItcReversalB2bSummary),
                new KeyValuePair<string, IEnumerable>("SW B2BA ITC Reversal", DataSource.CpItcReversalB2baSummary),
                new KeyValuePair<string, IEnumerable>("SW CDNR ITC Reversal", DataSource.CpItcReversalCdnrSummary),
                new KeyValuePair<string, IEnumerable>("SW CDNRA ITC Reversal", DataSource.CpItcReversalCdnraSummary),
                new KeyValuePair<string, IEnumerable>("B2B", DataSource.DocB2b),
                new KeyValuePair<string, IEnumerable>("B2BA", DataSource.DocB2ba),
                new KeyValuePair<string, IEnumerable>("CDNR", DataSource.DocCdnr),
                new KeyValuePair<string, IEnumerable>("CDNRA", DataSource.DocCdnra),
                new KeyValuePair<string, IEnumerable>("ISD", DataSource.DocIsd),
                new KeyValuePair<string, IEnumerable>("ISDA", DataSource.DocIsda),
                new KeyValuePair<string, IEnumerable>("IMPG", DataSource.DocImpg),
                new KeyValuePair<string, IEnumerable>("IMPG SEZ", DataSource.DocImpgSez),
                new KeyValuePair<string, IEnumerable>("ECOM", DataSource.DocEcom),
                new KeyValuePair<string, IEnumerable>("ECOMA", DataSource.DocEcoma),
                new KeyValuePair<string, IEnumerable>("B2B ITC Reversal", DataSource.DocItcReversalB2b),
                new KeyValuePair<string, IEnumerable>("B2BA ITC Reversal", DataSource.DocItcReversalB2ba),
                new KeyValuePair<string, IEnumerable>("CDNR ITC Reversal", DataSource.DocItcReversalCdnr),
                new KeyValuePair<string, IEnumerable>("CDNRA ITC Reversal", DataSource.DocItcReversalCdnra)
            };
            // AddRange appends, so every rejected sheet follows all the base sheets; for example,
            // "ITC Rejected" always lands after "CDNRA ITC Reversal".
            if (withRejected)
            {
                sections.AddRange(new[]
                {
                    new KeyValuePair<string, IEnumerable>("ITC Rejected", DataSource.ItcRejectedSummary),
                    new KeyValuePair<string, IEnumerable>("Rej SW B2B", DataSource.CpB2bRejectedSummary),
                    new KeyValuePair<string, IEnumerable>("Rej SW B2BA", DataSource.CpB2baRejectedSummary),
                    new KeyValuePair<string, IEnumerable>("Rej SW CDNR", DataSource.CpCdnrRejectedSummary),
                    new KeyValuePair<string, IEnumerable>("Rej SW CDNRA", DataSource.CpCdnraRejectedSummary),
                    new KeyValuePair<string, IEnumerable>("Rej SW ISD", DataSource.CpIsdRejectedSummary),
                    new KeyValuePair<string, IEnumerable>("Rej SW ISDA", DataSource.CpIsdaRejectedSummary),
                    new KeyValuePair<string, IEnumerable>("Rej SW IMPG SEZ", DataSource.CpImpgSezRejectedSummary),
                    new KeyValuePair<string, IEnumerable>("Rej SW ECOM", DataSource.CpEcomRejectedSummary),
                    new KeyValuePair<string, IEnumerable>("Rej SW ECOMA", DataSource.CpEcomaRejectedSummary),
                    new KeyValuePair<string, IEnumerable>("Rej SW B2B ITC Rev", DataSource.CpItcReversalB2bRejectedSummary),
                    new KeyValuePair<string, IEnumerable>("Rej SW B2BA ITC Rev", DataSource.CpItcReversalB2baRejectedSummary),
                    new KeyValuePair<string, IEnumerable>("Rej SW CDNR ITC Rev", DataSource.CpItcReversalCdnrRejectedSummary),
                    new KeyValuePair<string, IEnumerable>("Rej SW CDNRA ITC Rev", DataSource.CpItcReversalCdnraRejectedSummary),
                    new KeyValuePair<string, IEnumerable>("Rej B2B", DataSource.DocB2bRejected),
                    new KeyValuePair<string, IEnumerable>("Rej B2BA", DataSource.DocB2baRejected),
                    new KeyValuePair<string, IEnumerable>("Rej CDNR", DataSource.DocCdnrRejected),
                    new KeyValuePair<string, IEnumerable>("Rej CDNRA", DataSource.DocCdnraRejected),
                    new KeyValuePair<string, IEnumerable>("Rej ISD", DataSource.DocIsdRejected),
                    new KeyValuePair<string, IEnumerable>("Rej ISDA", DataSource.DocIsdaRejected),
                    new KeyValuePair<string, IEnumerable>("Rej IMPG", DataSource.DocImpgRejected),
                    new KeyValuePair<string, IEnumerable>("Rej IMPG SEZ", DataSource.DocImpgSezRejected),
                    new KeyValuePair<string, IEnumerable>("Rej ECOM", DataSource.DocEcomRejected),
                    new KeyValuePair<string, IEnumerable>("Rej ECOMA", DataSource.DocEcomaRejected),
                    new KeyValuePair<string, IEnumerable>("Rej B2B ITC Rev", DataSource.DocItcReversalB2bRejected),
                    new KeyValuePair<string, IEnumerable>("Rej B2BA ITC Rev", DataSource.DocItcReversalB2baRejected),
                    new KeyValuePair<string, IEnumerable>("Rej CDNR ITC Rev", DataSource.DocItcReversalCdnrRejected),
                    new KeyValuePair<string, IEnumerable>("Rej CDNRA ITC Rev", DataSource.DocItcReversalCdnraRejected)
                });
            }
            return sections;
        }

        /// <summary>
        /// Asks for the file name, writes each section that holds rows on its own sheet and opens
        /// the saved file. Nothing is written when no section holds rows.
        /// </summary>
        private void ExportGstr2BToExcel(List<KeyValuePair<string, IEnumerable>> sections)
        {
            // This try covers every step: enumerating the sections, the dialog, the import, the
            // save and opening the file. Any exception therefore ends the export with only a log
            // entry.
            try
            {
                // Cast<object>().Any() works on the non-generic IEnumerable and stops at the first
                // element. The null test runs first, so a null section never reaches it, and Where
                // keeps list order. For example, if only "ITC Available" and "B2B" hold rows,
                // filled has two entries and the workbook gets those two sheets in that order.
                var filled = sections.Where(s => s.Value != null && s.Value.Cast<object>().Any()).ToList();
                // This check runs before the dialog, so when there is nothing to write the user is
                // never asked for a file name and gets the apiLastAction message instead.
                if (filled.Count == 0)
                {
                    ProgressPanel.apiLastAction = "No GSTR-2B data to export.";
                    return;
                }
                var sd = new System.Windows.Forms.SaveFileDialog();
                sd.Filter = "GSTR2B (.xlsx)|*.xlsx";
                // The suggested name joins GSTIN and FilingPeriod with underscores, giving
                // GSTR2B_<GSTIN>_<FilingPeriod>.xlsx.
                sd.FileName = $"GSTR2B_{GSTIN}_{FilingPeriod}.xlsx";
                // Any result other than OK, such as a cancel, returns before a workbook exists, so
                // no file is written.
                if (sd.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                    return;
                using (var excelEngine = new ExcelEngine())
                {
                    // Create(0) makes a workbook with no worksheets, so the file holds only the
                    // section sheets and no blank default sheet.
                    IWorkbook workbook = excelEngine.Excel.Workbooks.Create(0);
                    foreach (var section in filled)
                        workbook.Worksheets.Create(section.Key).ImportData(section.Value, 1, 1, true);
                    workbook.SaveAs(sd.FileName);
                }
                // The file is opened only after the using block has disposed the engine, and only
                // when SaveAs returned without an exception. Process.Start receives the saved path
                // itself.
                System.Diagnostics.Process.Start(sd.FileName);
            }
            catch (Exception ex)
            {
                // Errors are only logged and apiLastAction is not updated here, so the no-data
                // message is the only status this method sets.
                Logger.Error(ex);
            }
        }
    }
}
