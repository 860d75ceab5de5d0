/*
 * Builds and saves the STP reconciliation Excel report when a button is clicked, working through
 * one filing period at a time. For each period it reads the newest GSTR3B and 8A return-file
 * statuses. It pairs the period's stored GSTR2 rows with return-file RefIds to get the GSTR2 and
 * GSTR2B statuses, then compares the latest document dates held in the GSTR2 and GSTR2B data. If
 * both statuses allow a report but the dates or the GSTR2B status disagree, one of three status
 * dialogs opens and processing stops. Otherwise it awaits CreateReportWithPxlateAsync and writes
 * the workbook into the data directory, with the statuses and dates kept on view-model members and
 * passed to the dialogs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using Microsoft.Win32;
using System.Data;
using System.Data.Entity;
using System.Data.Entity.Validation;
using System.Xml.Serialization;
using Syncfusion.Windows.Tools;
using Syncfusion.Windows.Tools.Controls;
using Microsoft.Win32.TaskScheduler;
using Caliburn.Micro;
using System.ServiceProcess;
using EvviTo.Controls;
using EvviTo.Controls.Common;
using EvviTo.Controls.Web;
using static EvviTo.Core.SharedModel;
using EvviTo.Controls.Service;
using GoodsServicesTax.GSTR2B;
using EvviTo.Core;
using Table = System.Data.Entity.Core.Mapping.Table;
using System.CodeDom;
using EvviTo.Controls.DataViewer;
using Syncfusion.XlsIO;
using System.Windows.Forms;
using Newtonsoft.Json;
using Application = System.Windows.Application;
using MessageBox = System.Windows.MessageBox;
using SaveFileDialog = System.Windows.Forms.SaveFileDialog;



namespace EvviTo
{
    public partial class ReconcilationReportViewModel : Workspace, INotifyPropertyChanged
    {
       
        /// <summary>
        /// The handler is async void, but the await below sits inside the try, so an exception from
        /// the awaited report task still reaches the catch at the end instead of escaping to the
        /// dispatcher.
        /// </summary>
        private async void btnListExcelExport_Click(object sender, RoutedEventArgs e)
        {
            try
            {
               
                // The loop body runs once for each entry in this list, so with its single entry
                // one period is checked and at most one workbook is saved.
                List<string> FilingPeriodList = new List<string> { "042021" };


                foreach (string ReturnMonth in FilingPeriodList)
                {
                    {
                        IWorkbook workbook = null;
                        #region 
                        // The GSTR2B context lives only for one period, so the gstr2blist query
                        // built from it must be counted and read inside this block; the GSTR2 and
                        // GSTR3B data come from dbContext instead.
                        using (var gstr2b_dbContext = new GSTR2BContext())
                        {
                            List<RetFileStatus> Ret3bfilestatus = (List<RetFileStatus>)EvviTo.Core.TaxproUtility.Gstr2BFile.GetRetFileStatus(ReturnPeriod: ReturnMonth, GstnReturnType: EvviTo.GSTR2B.GstnApiReturnTypeConstants.Ret3b);

                            // With no GSTR3B status for the period nothing below runs, workbook
                            // stays null and the period writes no file.
                            if (Ret3bfilestatus.Count > 0)
                            {
                                // RefIds are converted to decimal so the order is numeric, not
                                // textual; the highest RefId for the period wins, and
                                // FirstOrDefault gives null when no entry has this RetPeriod,
                                // which the check before the join catches.
                                RetFileStatus RetFile3BStatus1 = Ret3bfilestatus.Where(x => x.RetPeriod == ReturnMonth)
                                                               .OrderByDescending(x => Convert.ToDecimal(x.Ret3bfilestatus.RefId)).FirstOrDefault();


                                string Combined_Gstr2b_FileStatus = string.Empty;
                                List<RetFileStatus> RetFiles8A = (List<RetFileStatus>)EvviTo.Core.TaxproUtility.Gstr2BFile.GetRetFileStatus(ReturnPeriod: ReturnMonth, GstnReturnType: EvviTo.GSTR2B.GstnApiReturnTypeConstants.Ret8A);
                                // Picks the 8A status entry for the period with the highest RefId
                                // in the same numeric way, or null when none matches.
                                RetFileStatus ret8Afile = RetFiles8A.Where(x => x.RetPeriod == ReturnMonth)
                                                            .OrderByDescending(x => Convert.ToDecimal(x.Ret8Afilestatus.RefId)).FirstOrDefault();

                                List<EvviTo.GSTR2B.GSTR2BResponse.ResponseDoc> Ret2BResponseDoc = new List<EvviTo.GSTR2B.GSTR2BResponse.ResponseDoc>();
                                if (ret8Afile != null)
                                {
                                    Ret2BResponseDoc = ret8Afile.Ret9responsedoc.Where(x => Convert.ToDecimal(x.RefId) == Convert.ToDecimal(ret8Afile.Ret8Afilestatus.RefId)).ToList();
                                }

                                IQueryable<Gstr2B> gstr2blist = null;
                                {
                                    // This is a deferred query, so each later Count() or Max() on
                                    // it sends its own query to the database.
                                    gstr2blist = gstr2b_dbContext.Gstr2B.Where(x => x.ReturnMonth == ReturnMonth);
                                }

                                // Without a return type the call returns status entries of every
                                // type, projected to the 8A RefId and the entry's Status, highest
                                // RefId first; the join below looks up GSTR2 rows against this
                                // list.
                                var gstr2b_response_DocRefid_List = (from u in EvviTo.Core.TaxproUtility.Gstr2BFile.GetRetFileStatus(ReturnPeriod: ReturnMonth).OrderByDescending(x => Convert.ToDecimal(x.Ret8Afilestatus.RefId)) select new { RefId = u.Ret8Afilestatus.RefId, Gstr2bFileStatus = u.Status }).ToList();
                                string str2AViewMode = string.Empty;
                                IQueryable<Gstr2> gstr2list = null;

                                {
                                    gstr2list = dbContext.GSTR2.Where(x => x.ReturnMonth == ReturnMonth);
                                }
                                // The report path needs both at least one stored GSTR2 row for the
                                // period and a GSTR3B status entry from the filter above.
                                if (gstr2list.Count() > 0 && RetFile3BStatus1 != null)
                                {
                                    // AsEnumerable loads the period's GSTR2 rows so the join with
                                    // the in-memory list runs locally. Join keeps the GSTR2 row
                                    // order, so FirstOrDefault takes the first GSTR2 row whose
                                    // refid matches a RefId in the list, or null if none does.
                                    var gstr2Filestatus = gstr2list.AsEnumerable().Join(gstr2b_response_DocRefid_List,
                                                                TD => TD.refid,
                                                               R6 => R6.RefId,
                                                               (TD, R6) => new { Gstr2FileStatus = TD.FileStatus.Description, Gstr2ViewMode = TD.ViewMode, gstr2refid = R6.RefId, gstr2bRefid = R6.Gstr2bFileStatus }).FirstOrDefault();

                                    if (gstr2Filestatus != null)
                                    {

                                        // The member named gstr2bRefid holds the Status from the
                                        // list at the top, not a RefId, so this sets the GSTR2B
                                        // file status.
                                        Gstr2BFileStatus = gstr2Filestatus.gstr2bRefid;
                                        Gstr2FileStatus = gstr2Filestatus.Gstr2FileStatus;
                                        str2AViewMode = gstr2Filestatus.Gstr2ViewMode;
                                        if (string.IsNullOrWhiteSpace(str2AViewMode) == false)
                                        {
                                            // Strips the leading label from the view mode, so
                                            // "VIEW - Online" becomes "- Online"; only the text
                                            // sent to the dialogs changes.
                                            str2AViewMode = str2AViewMode.Replace("Summary -", "-").Replace("VIEW -", "-").Replace("Detail -", "-");
                                        }

                                        int intGstr2Id = 0, intGstr2bId = 0;

                                        if (gstr2list.Count() > 0)
                                        {
                                            // The Max here is over this period's GSTR2 rows, so
                                            // the Id used for the date and the detail lists is
                                            // the newest record of the period.
                                            intGstr2Id = gstr2list.Max(a => a.Id);
                                            // Takes the greatest Itc_doc_date among the summary
                                            // rows of that one GSTR2 record; it is compared
                                            // against the GSTR2B value below.
                                            MaxGstr2InvDate = intGstr2Id > 0 ? dbContext.GSTR2.Where(x => x.Id == intGstr2Id).Select(u => u.ItcavailablesummaryList.Max(a => a.Itc_doc_date)).FirstOrDefault() : "";
                                        }

                                        if (gstr2blist.Count() > 0)
                                        {
                                            // As with GSTR2, this takes the highest Gstr2B Id
                                            // of the selected period.
                                            intGstr2bId = gstr2blist.Max(a => a.Id);
                                            // When the period has no GSTR2B row this block is
                                            // skipped, and MaxGstr2BInvDate keeps whatever value
                                            // the member held before.
                                            MaxGstr2BInvDate = intGstr2bId > 0 ? gstr2b_dbContext.Gstr2B.Where(x => x.Id == intGstr2bId).Select(u => u.ItcavailablesummaryList.Max(a => a.Itc_doc_date)).FirstOrDefault() : "";

                                        }

                                        // A period with no GSTR3B row gives 0, so the check
                                        // for > 0 skips it.
                                        int intGstr3bId = dbContext.GSTR3B.Where(x => x.ReturnMonth == ReturnMonth).Select(a => (int?)a.Id).Max() ?? 0;
                                        if (intGstr3bId > 0)
                                        {
                                            GSTR3B gstr3blist = dbContext.GSTR3B.Where(x => x.Id == intGstr3bId).FirstOrDefault();
                                            // The GSTR3B row stores the full response as JSON;
                                            // only section4's FILED_ON is read, and only the
                                            // second dialog receives it.
                                            var Res3B = JsonConvert.DeserializeObject<EvviTo.GSTR2B.GSTR3BResponse.ResponseData>(gstr3blist.JsonFileString);
                                            Itc_date = Res3B.section4.FILED_ON;
                                        }
                                        // The status comes from the highest-RefId GSTR3B entry
                                        // chosen near the top, not from the GSTR3B row read just
                                        // above.
                                        GSTR3BFileStatus = RetFile3BStatus1.Status;
                                        // A report or dialog only follows when GSTR2 is Generated,
                                        // Saved, Filed or "FILED-BY-NIL" and GSTR3B is Generated,
                                        // Saved or Filed; any other pair falls through with
                                        // workbook null, so nothing is saved.
                                        if ((Gstr2FileStatus == Constants.Generated || Gstr2FileStatus == Constants.Saved || Gstr2FileStatus == Constants.Filed || Gstr2FileStatus == "FILED-BY-NIL") && (RetFile3BStatus1.Status == Constants.Generated || RetFile3BStatus1.Status == Constants.Saved || RetFile3BStatus1.Status == Constants.Filed))
                                        {
                                            // The three branches split on two tests: whether the
                                            // latest GSTR2 and GSTR2B document dates differ, and
                                            // whether GSTR2B is NotRetrieved. For example,
                                            // differing dates with NotRetrieved or an empty status
                                            // open the first dialog, while matching dates with a
                                            // retrieved status reach the report.
                                            if ((MaxGstr2InvDate != MaxGstr2BInvDate) && (Gstr2BFileStatus == Constants.NotRetrieved || Gstr2BFileStatus == ""))
                                            {
                                                #region 
                                                WindowsUtility.ShowModalDialog(new GstinGstr2AndGstr2BSatusWindow(), Application.Current.MainWindow, GSTIN, str2AViewMode,
                                                                                    Gstr2FileStatus,
                                                                                    Gstr2BFileStatus,
                                                                                    MaxGstr2InvDate,
                                                                                    MaxGstr2BInvDate,
                                                                                    ReturnMonth);
                                                // Each break leaves the foreach, not just the if, so
                                                // no workbook is saved and any periods after this
                                                // one are skipped.
                                                break;
                                                #endregion
                                            }
                                            else if ((MaxGstr2InvDate != MaxGstr2BInvDate) && (Gstr2BFileStatus != Constants.NotRetrieved))
                                            {
                                                // An empty GSTR2B status was already taken by the
                                                // first branch, so this one handles differing dates
                                                // with a retrieved status and also passes the GSTR3B
                                                // filing date.
                                                WindowsUtility.ShowModalDialog(new GSTR2AndGST2B_DownloadedHasDifferenceHSNCount(), Application.Current.MainWindow, GSTIN, str2AViewMode,
                                                                                    Gstr2FileStatus,
                                                                                    Gstr2BFileStatus,
                                                                                    MaxGstr2InvDate,
                                                                                    MaxGstr2BInvDate,
                                                                                    Itc_date,
                                                                                    ReturnMonth);
                                                break;
                                            }
                                            else if ((MaxGstr2InvDate == MaxGstr2BInvDate) && (Gstr2BFileStatus == Constants.NotRetrieved))
                                            {
                                                // Matching dates with a NotRetrieved GSTR2B status
                                                // open the download prompt and, as above, end the
                                                // loop.
                                                WindowsUtility.ShowModalDialog(new GSTR2AndGST2B_DownloadedPopUp(), Application.Current.MainWindow, GSTIN, str2AViewMode,
                                                                                   Gstr2FileStatus,
                                                                                   Gstr2BFileStatus,
                                                                                   MaxGstr2InvDate,
                                                                                   MaxGstr2BInvDate,
                                                                                   ReturnMonth);
                                                break;
                                            }

                                            {

                                                IQueryable<Gstr2.ImpgDetail> ImpgDetaillist = null;
                                                IQueryable<Gstr2.ImpgSezDetail> ImpgSezDetaillist = null;
                                                IQueryable<Gstr2.ImportService> ImportService2list = null;
                                                IQueryable<Gstr2.B2BInv> B2BInvlist = null;
                                                IQueryable<Gstr2.B2BAInv> B2BAInvlist = null;
                                                IQueryable<Gstr2.IsdDtls> Isddtlslist = null;
                                                IQueryable<Gstr2.EcomDetails> EcomDetailslist = null;
                                                IQueryable<Gstr2.CreditDebit> CreditDebitlist = null;
                                                IQueryable<Gstr2.CreditDebitAmendment> CreditDebitAmendmentlist = null;
                                                IQueryable<Gstr2B.ItcAvailableSumry> ItcAvailableSummarylist = null;

                                                {
                                                    ItcAvailableSummarylist = gstr2b_dbContext.ItcAvailableSumry.Where(x => x.Gstr2b.ReturnMonth == ReturnMonth);

                                                    var data = gstr2blist.SelectMany(x => x.ItcavailablesummaryList).ToList();
                                                }

                                                {
                                                    ImpgDetaillist = dbContext.GSTR2.Where(x => x.Id == intGstr2Id).SelectMany(a => a.ImpgDetailList);
                                                    ImpgSezDetaillist = dbContext.GSTR2.Where(x => x.Id == intGstr2Id).SelectMany(a => a.ImpgSezDetailList);
                                                    ImportService2list = dbContext.GSTR2.Where(x => x.Id == intGstr2Id).SelectMany(a => a.ImportServiceList);
                                                    B2BInvlist = dbContext.GSTR2.Where(x => x.Id == intGstr2Id).SelectMany(a => a.B2BInvList);
                                                    B2BAInvlist = dbContext.GSTR2.Where(x => x.Id == intGstr2Id).SelectMany(a => a.B2BAInvList);
                                                    Isddtlslist = dbContext.GSTR2.Where(x => x.Id == intGstr2Id).SelectMany(a => a.IsdDtlsList);
                                                    EcomDetailslist = dbContext.GSTR2.Where(x => x.Id == intGstr2Id).SelectMany(a => a.EcomDetailsList);
                                                    CreditDebitlist = dbContext.GSTR2.Where(x => x.Id == intGstr2Id).SelectMany(a => a.CDNRList.SelectMany(u => u.CreditDebitList));
                                                    CreditDebitAmendmentlist = dbContext.GSTR2.Where(x => x.Id == intGstr2Id).SelectMany(a => a.CDNURList.SelectMany(u => u.CreditDebitAmendmentList));
                                                }


                                                // Only this path assigns workbook, so it is the only
                                                // way a period reaches the save step below.
                                                workbook = await CreateReportWithPxlateAsync();
                                            }

                                        }

                                    }
                                }
                                #endregion
                            }
                        }

                        // Only a report built by the checks above is saved; a period that
                        // built none writes no file.
                        if (workbook == null)
                            continue;

                        SaveFileDialog saveFileDialog1 = new SaveFileDialog();


                        saveFileDialog1.FileName = "STP Reconciliation Report_" + ReturnMonth + "";

                        saveFileDialog1.DefaultExt = ".xlsx";
                        saveFileDialog1.Filter = "Excel 97 to 2007 Files(*.xlsx)|*.xlsx|Excel 2007 to 365(*.xlsm)|*.xlsm";
                        {
                            // FileMode.Create makes the file or cuts an existing one to zero
                            // length. The stream is closed before SaveAs, so the file is not held
                            // open when the workbook writes to it.
                            using (FileStream stream = new FileStream(Path.Combine(EvviTo.Core.FilesPathHelper.DataDirectory, "STP Reconciliation Report.xlsx"), FileMode.Create, FileAccess.ReadWrite))
                            {
                                string extension = Path.GetExtension(Path.Combine(EvviTo.Core.FilesPathHelper.DataDirectory, "STP Reconciliation Report.xlsx"));
                                stream.Flush();
                                stream.Close();
                            }
                        }

                        // The target name is fixed and does not include the period, so each saved
                        // period replaces the previous report in the data directory.
                        workbook.SaveAs(Path.Combine(EvviTo.Core.FilesPathHelper.DataDirectory, "STP Reconciliation Report.xlsx"));
                    }



                }
            }
            catch (Exception ex)
            {
                // Any exception from any period ends the whole loop, and its full text is shown.
                // The Yes/No result is not read, so either button only closes the box.
                MessageBox.Show(ex.ToString(), "Export", MessageBoxButton.YesNo, MessageBoxImage.Question);
            }

        }


    }
}
