/*
 * Builds one of two GSTR-2B Excel reports from the stored GSTR-2B data through a chain of dialogs,
 * where cancelling any step ends the method without writing a file. The user first picks the
 * report type. The method then checks that any GSTR-2B filing periods exist, asks for confirmation
 * and a filing period, and for the reconciliation report walks eight summary sections to settle on
 * one GSTR-2B id. Afterwards it closes the database context, asks where to save, writes the
 * Syncfusion XlsIO workbook to an .xls path and opens it. It shares state with the rest of the
 * class through fields such as TransactionMonth, filingPeriod, processGstr2BId, txtGSTStateCode
 * and customerRootFolder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows.Controls;
using System.Data;
using System.ComponentModel;
using Syncfusion.XlsIO;
using EvviTo.Core;
using MySql.Data.MySqlClient;
using System.Text;
using Syncfusion.UI.Xaml.Grid;
using EvviTo.Controls;

namespace EvviTo
{
    public partial class ReconcilationReportViewModel : Workspace, System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Runs as async void, so the catch block below turns any exception into a log entry and an
        /// error message. That covers exceptions from the database, the dialogs and the file save,
        /// which would otherwise escape to the synchronization context.
        /// </summary>
        private async void GenerateReconcilationReport()
        {
            try
            {
                // Code 2 chooses the reconciliation report and code 3 the ITC comparison. The
                // later branches test only for 2, so any other code takes the ITC path.
                ObservableCollection<ListCodeIntItem> items = new ObservableCollection<ListCodeIntItem>();
                items.Add(new ListCodeIntItem() { Code = 2, Text = "Gstr2B_ReconciliationReport" });
                items.Add(new ListCodeIntItem() { Code = 3, Text = "Gstr2B_ITCComparisonReport" });
                DialogListModel dlgModel = new DialogListModel(Language.GetStringFormated("Select_From_List", "GSTR-2B Report"),
                    items, Language.GetString("Select")) { CheckBoxVisibility = Visibility.Hidden };

                // Handle's result is compared with true, so both false and a null result count as
                // a cancel. A confirmed dialog with nothing selected also ends here, which keeps
                // dlgModel.Selection non-null for every later use.
                if (new DialogListViewModel().Handle(dlgModel) != true || dlgModel.Selection == null)
                    return;

                // The context stays open across the dialogs below because the section queries read
                // from it. It is disposed on the empty-data path and again after the last section
                // query.
                GSTR2BContext gstr2BContext = new GSTR2BContext();

                // Collects every distinct FilingPeriod across all stored GSTR-2B rows, not just
                // those of TransactionMonth. This list feeds the period dialog further down.
                List<String> FilingPeriodList = gstr2BContext.Gstr2Bs.Select(s => s.FilingPeriod).Distinct().ToList();

                if (FilingPeriodList.Count <= 0)
                {
                    // This path returns before the later Dispose call, so the context is released
                    // here before the message is awaited.
                    gstr2BContext.Dispose();
                    await CaliburnUtility.ShowMessageAsync(Language.GetString("GSTR2B_Not_Found"),
                            Language.GetString("Title_Error"), MessageType.ERROR);
                    return;
                }

                // The message and title keys follow the report chosen in the first dialog, and
                // anything but a confirmed answer ends the method.
                if (await CaliburnUtility.ShowConfirmationAsync(
                    Language.GetString(dlgModel.Selection.Code == 2 ? "Confirm_Generate_GSTR2BReconcilationReport" : "Confirm_Generate_ITCComparisonReport"),
                    Language.GetString(dlgModel.Selection.Code == 2 ? "Confirm_ReportGenerate_Title" : "Confirm_ITCReportGenerate_Title")) != true)
                    return;

                var gstr2blist = from gstr2b in gstr2BContext.Gstr2Bs where (gstr2b.FilingPeriod == TransactionMonth) orderby gstr2b.Gstr2BId descending select gstr2b;

                // Each distinct period appears once as a string entry, so the chosen entry's Text
                // is the period itself.
                DialogListModel dlgListModel = new DialogListModel(Language.GetString("Select_From_List", "Select_GSTR2B_FilingPeriod"),
                    ListHelper.CastEnumerableToDialogListOfString(FilingPeriodList, null), Language.GetString("Select"));

                if (new DialogListViewModel().Handle(dlgListModel) != true)
                    return;

                // The chosen period is kept in the filingPeriod field, while the section queries
                // below filter on TransactionMonth.
                filingPeriod = dlgListModel.Selection.Text;

                IApplication excelApp;
                IWorkbook workbook;

                // Only the engine's application object is kept. The workbook created from it is
                // the one saved once the user picks a path.
                excelApp = new Syncfusion.XlsIO.ExcelEngine().Excel;
                workbook = excelApp.Workbooks.Create();

                List<ListCodeIntItem> Gstr2BIdItemList;

                // Code 2 runs the section walk that sets processGstr2BId; the ITC branch below
                // does not assign it.
                if (dlgModel.Selection.Code == 2)
                {
                    // The B2B step is the only section query without an id filter, so it decides
                    // which GSTR-2B id the later sections use.
                    var gstr2B_B2BSummary = from b2bsummary in gstr2BContext.CpB2bSummys
                                            where (b2bsummary.Gstr2B.FilingPeriod == TransactionMonth)
                                            select b2bsummary;

                    // One item is made per summary row, not per distinct id, so two rows with the
                    // same id give a count of 2 and still open the dialog. For example, rows with
                    // ids 5 and 7 give two items labelled with the id and its filing period.
                    Gstr2BIdItemList = gstr2B_B2BSummary
                        .Select(s => new ListCodeIntItem() { Code = s.Gstr2BId, Text = (s.Gstr2BId + "  (" + s.Gstr2B.FilingPeriod + ")") }).ToList();

                    if (Gstr2BIdItemList.Count > 1)
                    {
                        DialogListModel dlgListModelGstr2b = new DialogListModel(Language.GetString("Select_From_List", "Select_GSTR2B_Filing_Id"),
                        ListHelper.CastEnumerableToDialogCodeListOfInt(Gstr2BIdItemList, null), Language.GetString("Select"));

                        if (new DialogListViewModel().Handle(dlgListModelGstr2b) != true)
                            return;

                        // The lookup returns the picked code itself, or 0 if no item matches it.
                        // Picking 7 from items 5 and 7 sets processGstr2BId to 7.
                        processGstr2BId = Gstr2BIdItemList.Where(x => x.Code == dlgListModelGstr2b.Selection.Code).Select(x => x.Code).FirstOrDefault();
                    }
                    else
                    {
                        // With one row its id is taken directly; with none the id is 0, so no id
                        // from an earlier run is carried into the section queries.
                        processGstr2BId = Gstr2BIdItemList.Select(x => x.Code).FirstOrDefault();
                    }

                    // Each section query filters on the processGstr2BId left by the step before
                    // it, so these steps must stay in this order. A section with no rows leaves
                    // the id as it is.
                    var gstr2B_B2BAScetion = from b2bsummary in gstr2BContext.CpB2baSummys
                                             where (b2bsummary.Gstr2B.FilingPeriod == TransactionMonth) && (b2bsummary.Gstr2BId == processGstr2BId)
                                             select b2bsummary;

                    // This query already filters on processGstr2BId, so every row it returns
                    // carries that same id and the assignments below keep the value the B2B step
                    // chose. The same holds for every section that follows.
                    Gstr2BIdItemList = gstr2B_B2BAScetion
                        .Select(s => new ListCodeIntItem() { Code = s.Gstr2BId, Text = (s.Gstr2BId + "  (" + s.Gstr2B.FilingPeriod + ")") }).ToList();

                    // With more than one row, the dialog lists the current id once per row, and
                    // cancelling it ends the whole report. Up to eight such id dialogs can appear,
                    // one per section.
                    if (Gstr2BIdItemList.Count > 1)
                    {
                        DialogListModel dlgListModelGstr2b = new DialogListModel(Language.GetString("Select_From_List", "Select_GSTR2B_Filing_Id"),
                        ListHelper.CastEnumerableToDialogCodeListOfInt(Gstr2BIdItemList, null), Language.GetString("Select"));

                        if (new DialogListViewModel().Handle(dlgListModelGstr2b) != true)
                            return;

                        processGstr2BId = Gstr2BIdItemList.Where(x => x.Code == dlgListModelGstr2b.Selection.Code).Select(x => x.Code).FirstOrDefault();
                    }
                    else if (Gstr2BIdItemList.Count == 1)
                    {
                        // A single row sets the id to the value the filter already required, so in
                        // the example above 7 stays 7.
                        processGstr2BId = Gstr2BIdItemList[0].Code;
                    }

                    // This step and the CDNRA, ISD, ISDA and two import steps below repeat the
                    // B2BA pattern. Each reads a summary set from the context under the
                    // TransactionMonth and current-id filter.
                    var gstr2B_CDNRScetion = from b2bsummary in gstr2BContext.CpCdnrSummys
                                             where (b2bsummary.Gstr2B.FilingPeriod == TransactionMonth) && (b2bsummary.Gstr2BId == processGstr2BId)
                                             select b2bsummary;

                    Gstr2BIdItemList = gstr2B_CDNRScetion
                        .Select(s => new ListCodeIntItem() { Code = s.Gstr2BId, Text = (s.Gstr2BId + "  (" + s.Gstr2B.FilingPeriod + ")") }).ToList();

                    if (Gstr2BIdItemList.Count > 1)
                    {
                        DialogListModel dlgListModelGstr2b = new DialogListModel(Language.GetString("Select_From_List", "Select_GSTR2B_Filing_Id"),
                        ListHelper.CastEnumerableToDialogCodeListOfInt(Gstr2BIdItemList, null), Language.GetString("Select"));

                        if (new DialogListViewModel().Handle(dlgListModelGstr2b) != true)
                            return;

                        processGstr2BId = Gstr2BIdItemList.Where(x => x.Code == dlgListModelGstr2b.Selection.Code).Select(x => x.Code).FirstOrDefault();
                    }
                    else if (Gstr2BIdItemList.Count == 1)
                    {
                        processGstr2BId = Gstr2BIdItemList[0].Code;
                    }

                    var gstr2B_CDNRAScetion = from b2bsummary in gstr2BContext.CpCdnraSummys
                                              where (b2bsummary.Gstr2B.FilingPeriod == TransactionMonth) && (b2bsummary.Gstr2BId == processGstr2BId)
                                              select b2bsummary;

                    Gstr2BIdItemList = gstr2B_CDNRAScetion
                        .Select(s => new ListCodeIntItem() { Code = s.Gstr2BId, Text = (s.Gstr2BId + "  (" + s.Gstr2B.FilingPeriod + ")") }).ToList();

                    if (Gstr2BIdItemList.Count > 1)
                    {
                        DialogListModel dlgListModelGstr2b = new DialogListModel(Language.GetString("Select_From_List", "Select_GSTR2B_Filing_Id"),
                        ListHelper.CastEnumerableToDialogCodeListOfInt(Gstr2BIdItemList, null), Language.GetString("Select"));

                        if (new DialogListViewModel().Handle(dlgListModelGstr2b) != true)
                            return;

                        processGstr2BId = Gstr2BIdItemList.Where(x => x.Code == dlgListModelGstr2b.Selection.Code).Select(x => x.Code).FirstOrDefault();
                    }
                    else if (Gstr2BIdItemList.Count == 1)
                    {
                        processGstr2BId = Gstr2BIdItemList[0].Code;
                    }

                    var gstr2B_ISDScetion = from b2bsummary in gstr2BContext.CpIsdSummys
                                            where (b2bsummary.Gstr2B.FilingPeriod == TransactionMonth) && (b2bsummary.Gstr2BId == processGstr2BId)
                                            select b2bsummary;

                    Gstr2BIdItemList = gstr2B_ISDScetion
                        .Select(s => new ListCodeIntItem() { Code = s.Gstr2BId, Text = (s.Gstr2BId + "  (" + s.Gstr2B.FilingPeriod + ")") }).ToList();

                    if (Gstr2BIdItemList.Count > 1)
                    {
                        DialogListModel dlgListModelGstr2b = new DialogListModel(Language.GetString("Select_From_List", "Select_GSTR2B_Filing_Id"),
                        ListHelper.CastEnumerableToDialogCodeListOfInt(Gstr2BIdItemList, null), Language.GetString("Select"));

                        if (new DialogListViewModel().Handle(dlgListModelGstr2b) != true)
                            return;

                        processGstr2BId = Gstr2BIdItemList.Where(x => x.Code == dlgListModelGstr2b.Selection.Code).Select(x => x.Code).FirstOrDefault();
                    }
                    else if (Gstr2BIdItemList.Count == 1)
                    {
                        processGstr2BId = Gstr2BIdItemList[0].Code;
                    }

                    var gstr2B_ISDAScetion = from b2bsummary in gstr2BContext.CpIsdaSummys
                                             where (b2bsummary.Gstr2B.FilingPeriod == TransactionMonth) && (b2bsummary.Gstr2BId == processGstr2BId)
                                             select b2bsummary;

                    Gstr2BIdItemList = gstr2B_ISDAScetion
                        .Select(s => new ListCodeIntItem() { Code = s.Gstr2BId, Text = (s.Gstr2BId + "  (" + s.Gstr2B.FilingPeriod + ")") }).ToList();

                    if (Gstr2BIdItemList.Count > 1)
                    {
                        DialogListModel dlgListModelGstr2b = new DialogListModel(Language.GetString("Select_From_List", "Select_GSTR2B_Filing_Id"),
                        ListHelper.CastEnumerableToDialogCodeListOfInt(Gstr2BIdItemList, null), Language.GetString("Select"));

                        if (new DialogListViewModel().Handle(dlgListModelGstr2b) != true)
                            return;

                        processGstr2BId = Gstr2BIdItemList.Where(x => x.Code == dlgListModelGstr2b.Selection.Code).Select(x => x.Code).FirstOrDefault();
                    }
                    else if (Gstr2BIdItemList.Count == 1)
                    {
                        processGstr2BId = Gstr2BIdItemList[0].Code;
                    }

                    var gstr2B_IMPGScetion = from b2bsummary in gstr2BContext.CpImpgSezSummys
                                             where (b2bsummary.Gstr2B.FilingPeriod == TransactionMonth) && (b2bsummary.Gstr2BId == processGstr2BId)
                                             select b2bsummary;

                    Gstr2BIdItemList = gstr2B_IMPGScetion
                        .Select(s => new ListCodeIntItem() { Code = s.Gstr2BId, Text = (s.Gstr2BId + "  (" + s.Gstr2B.FilingPeriod + ")") }).ToList();

                    if (Gstr2BIdItemList.Count > 1)
                    {
                        DialogListModel dlgListModelGstr2b = new DialogListModel(Language.GetString("Select_From_List", "Select_GSTR2B_Filing_Id"),
                        ListHelper.CastEnumerableToDialogCodeListOfInt(Gstr2BIdItemList, null), Language.GetString("Select"));

                        if (new DialogListViewModel().Handle(dlgListModelGstr2b) != true)
                            return;

                        processGstr2BId = Gstr2BIdItemList.Where(x => x.Code == dlgListModelGstr2b.Selection.Code).Select(x => x.Code).FirstOrDefault();
                    }
                    else if (Gstr2BIdItemList.Count == 1)
                    {
                        processGstr2BId = Gstr2BIdItemList[0].Code;
                    }


                    var gstr2B_IMPGSEZScetion = from b2bsummary in gstr2BContext.CpImpgSezSummys
                                                where (b2bsummary.Gstr2B.FilingPeriod == TransactionMonth) && (b2bsummary.Gstr2BId == processGstr2BId)
                                                select b2bsummary;

                    Gstr2BIdItemList = gstr2B_IMPGSEZScetion
                        .Select(s => new ListCodeIntItem() { Code = s.Gstr2BId, Text = (s.Gstr2BId + "  (" + s.Gstr2B.FilingPeriod + ")") }).ToList();

                    if (Gstr2BIdItemList.Count > 1)
                    {
                        DialogListModel dlgListModelGstr2b = new DialogListModel(Language.GetString("Select_From_List", "Select_GSTR2B_Filing_Id"),
                        ListHelper.CastEnumerableToDialogCodeListOfInt(Gstr2BIdItemList, null), Language.GetString("Select"));

                        if (new DialogListViewModel().Handle(dlgListModelGstr2b) != true)
                            return;

                        processGstr2BId = Gstr2BIdItemList.Where(x => x.Code == dlgListModelGstr2b.Selection.Code).Select(x => x.Code).FirstOrDefault();
                    }
                    else if (Gstr2BIdItemList.Count == 1)
                    {
                        processGstr2BId = Gstr2BIdItemList[0].Code;
                    }
                }
                else
                {
                    var gstr2B_ITCAvailableType_Section = from itcsummary in gstr2BContext.Gstr2BItcAvailables
                                                          where (itcsummary.Gstr2B.FilingPeriod == TransactionMonth)
                                                          select itcsummary;

                    var gstr2B_ITCNonAvailableType_Section = from itcsummary in gstr2BContext.Gstr2BItcNotAvailables
                                                             where (itcsummary.Gstr2B.FilingPeriod == TransactionMonth)
                                                             select itcsummary;
                }

                // Every section list was materialized with ToList above, and nothing later reads
                // from the context, so it can be released before the save dialog.
                gstr2BContext.Dispose();

                string fileName;

                // Both names combine the state name for txtGSTStateCode, TransactionMonth,
                // processGstr2BId and the current time. The time is written as two-digit
                // day-month-year and hour-minute joined by hyphens, which keeps colons and
                // slashes, both forbidden in Windows file names, out of the name.
                if (dlgModel.Selection.Code == 2)
                    fileName = $"{GstCommon.StatecodeToName(txtGSTStateCode)}_GSTR2B_B2B_Section_{TransactionMonth}_{processGstr2BId}_{DateTime.Now.ToString("dd-MM-yy HH-mm")}";
                else
                    fileName = $"{GstCommon.StatecodeToName(txtGSTStateCode)}_GSTR2B_ITC_Available_{TransactionMonth}_{processGstr2BId}_{DateTime.Now.ToString("dd-MM-yy HH-mm")}";

                // The Windows Forms dialog opens in customerRootFolder with the generated name
                // filled in and offers only the .xls filter.
                System.Windows.Forms.SaveFileDialog saveFileDialog1 = new System.Windows.Forms.SaveFileDialog
                {
                    InitialDirectory = this.customerRootFolder,
                    FileName = fileName,
                    Filter = "Xls files (*.xls)|*.xls"
                };
                System.Windows.Forms.DialogResult result = saveFileDialog1.ShowDialog();

                // Only Cancel stops here; any other result goes on to save at the path the dialog
                // returned.
                if (result == System.Windows.Forms.DialogResult.Cancel)
                {
                    return;
                }

                workbook.SaveAs(saveFileDialog1.FileName);

                // The workbook is closed before Process.Start is handed the saved path to open the
                // file.
                workbook.Close();
                System.Diagnostics.Process.Start(saveFileDialog1.FileName);
            }
            catch (Exception e)
            {
                // The log entry carries e.ToString(), which includes the exception type and stack
                // trace. The message shown to the user only appends e.Message to the localized
                // error text.
                Logger.LogError($"Failed to generate GSTR2B (ITC and Reconcilaition) report" +
                    "\r\n" + e.ToString(), std.Development.confIsSendEmail);
                await CaliburnUtility.ShowMessageAsync(Language.GetString("File_GSTR2B_Reconcilation_Report_Error") + e.Message, Language.GetString("Title_Error"), MessageType.ERROR);
            }
        }
    }
}
