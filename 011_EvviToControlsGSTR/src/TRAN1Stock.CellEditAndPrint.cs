/*
 * Supports the TRAN1 stock screen in three ways: clearing blank rows, recalculating derived grid
 * columns, and printing. RemoveBlankRows scans each DataSource collection for records whose key
 * fields are all null and removes them through the matching DatabaseContext set. Three
 * cell-end-edit handlers recompute a total column on the grid's current item whenever one of its
 * input columns is edited. btnPrint_Click loads a Word template into the shared document field,
 * which PopulateDetail and the PopulateTab methods then fill through bookmarks, before the result
 * is converted to PDF, saved and opened.
 */
using Newtonsoft.Json;
using Syncfusion.Data.Extensions;
using Syncfusion.DocIO.DLS;
using Syncfusion.DocToPDFConverter;
using Syncfusion.Pdf;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.XlsIO;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using EvviTo.API;
using EvviTo.Core;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for TRAN1Stock.xaml
    /// </summary>
    public partial class TRAN1Stock : ApiUCBase
    {
        /// <summary>
        /// A row counts as blank only when every field named in its filter is null. For example, a
        /// CenvatCredit with a RegistrationNo but no TaxPeriod or FilingDate is kept. Rows are
        /// removed through the DatabaseContext sets, and nothing is saved here.
        /// </summary>
        private async Task RemoveBlankRows() 
        {
            try
            {
                // The short delay yields to the dispatcher first, so pending grid edits can settle
                // before the collections are scanned. Callers await this before saving, and any
                // failure is swallowed by the empty catch.
                await Task.Delay(10);
                List<TRAN1.CenvatCredit> delCenCristList = new List<TRAN1.CenvatCredit>();
                // ToList evaluates the filter once, so the matching rows are fixed before
                // RemoveRange runs against the context set.
                delCenCristList = new List<TRAN1.CenvatCredit>(DataSource.CenvatCredits.Where(x => x.RegistrationNo == null && x.TaxPeriod == null && x.FilingDate == null).ToList());
                // The count check skips RemoveRange entirely when a section has no blank rows.
                if (delCenCristList.Count > 0)
                    DatabaseContext.dbCenvatCredit.RemoveRange(delCenCristList);

                List<TRAN1.StatutoryDetail> delCenStaDetList = new List<TRAN1.StatutoryDetail>();
                delCenStaDetList = new List<TRAN1.StatutoryDetail>(DataSource.StatutoryDetails.Where(x => x.CSTFormType == null && x.TIN == null).ToList());
                if (delCenStaDetList.Count > 0)
                    DatabaseContext.dbStatutoryDetail.RemoveRange(delCenStaDetList);

                List<TRAN1.TaxCredit> delTaxCreditList = new List<TRAN1.TaxCredit>();
                // Only RegistrationNo is tested here, so a tax-credit row that has amounts but no
                // registration number is also removed.
                delTaxCreditList = new List<TRAN1.TaxCredit>(DataSource.TaxCredits.Where(x => x.RegistrationNo == null).ToList());

                if (delTaxCreditList.Count > 0)
                    DatabaseContext.dbTaxCredit.RemoveRange(delTaxCreditList);

                List<TRAN1.CapitalGood> delCapitalGoodList = new List<TRAN1.CapitalGood>();
                delCapitalGoodList = new List<TRAN1.CapitalGood>(DataSource.CapitalGoods.Where(x => x.InvoiceNo == null && x.InvoiceDate == null).ToList());

                if (delCapitalGoodList.Count > 0)
                    DatabaseContext.dbCapitalGood.RemoveRange(delCapitalGoodList);

                List<TRAN1.UnavailedInputTaxCredit> delUnavailInputList = new List<TRAN1.UnavailedInputTaxCredit>();
                delUnavailInputList = new List<TRAN1.UnavailedInputTaxCredit>(DataSource.UnavailedInputTaxCredits.Where(x => x.InvoiceNo == null && x.InvoiceDate == null).ToList());

                if (delUnavailInputList.Count > 0)
                    DatabaseContext.dbUnavailedInputTaxCredit.RemoveRange(delUnavailInputList);


                List<TRAN1.DutiesAndTaxes> delDutyAndTaxList = new List<TRAN1.DutiesAndTaxes>();
                delDutyAndTaxList = new List<TRAN1.DutiesAndTaxes>(DataSource.DutyAndTax.Where(x => x.DutyType == null && x.InputType == null).ToList());

                if (delDutyAndTaxList.Count > 0)
                    DatabaseContext.dbDutiesAndTaxes.RemoveRange(delDutyAndTaxList);


                List<TRAN1.EligibleDutiesandTaxes> delElgDutyAndTaxList = new List<TRAN1.EligibleDutiesandTaxes>();
                delElgDutyAndTaxList = new List<TRAN1.EligibleDutiesandTaxes>(DataSource.EligibleDutyandTax.Where(x => x.SupplierName == null && x.InvoiceNo == null && x.InvoiceDate == null).ToList());

                if (delElgDutyAndTaxList.Count > 0)
                    DatabaseContext.dbEligibleDutiesandTaxes.RemoveRange(delElgDutyAndTaxList);


                List<TRAN1.VATTaxPaid> delVatTaxPaidList = new List<TRAN1.VATTaxPaid>();
                delVatTaxPaidList = new List<TRAN1.VATTaxPaid>(DataSource.VATTaxPaids.Where(x => x.InputType == null).ToList());

                if (delVatTaxPaidList.Count > 0)
                    DatabaseContext.dbVATTaxPaid.RemoveRange(delVatTaxPaidList);


                List<TRAN1.GoodStock> delGoodStockList = new List<TRAN1.GoodStock>();
                // A goods-stock row is removed only when all five fields are null, so a row
                // holding just a quantity or value survives.
                delGoodStockList = new List<TRAN1.GoodStock>(DataSource.GoodStocks.Where(x => x.Description == null && x.Unit == null && x.Quantity == null && x.Value == null && x.TaxPaid == null).ToList());

                if (delGoodStockList.Count > 0)
                    DatabaseContext.dbGoodStock.RemoveRange(delGoodStockList);


                List<TRAN1.CenvatCreditTransfer> delCenvatCreditTrfList = new List<TRAN1.CenvatCreditTransfer>();
                delCenvatCreditTrfList = new List<TRAN1.CenvatCreditTransfer>(DataSource.CenvatCreditTransfers.Where(x => x.RegistrationNo == null && x.TaxPeriod == null && x.FilingDate == null).ToList());

                if (delCenvatCreditTrfList.Count > 0)
                    DatabaseContext.dbCenvatCreditTransfer.RemoveRange(delCenvatCreditTrfList);


                List<TRAN1.JobWorker> delJobWorkerList = new List<TRAN1.JobWorker>();
                delJobWorkerList = new List<TRAN1.JobWorker>(DataSource.JobWorkers.Where(x => x.JobWorkerType == null && x.GSTIN == null && x.ChallanNo == null && x.ChallanDate == null).ToList());

                if (delJobWorkerList.Count > 0)
                    DatabaseContext.dbJobWorker.RemoveRange(delJobWorkerList);


                List<TRAN1.GoodHeldAsAgent> delGoodHeldAsAgentList = new List<TRAN1.GoodHeldAsAgent>();
                // Agent-held goods are judged blank by GSTIN alone, and the same test is applied
                // to GoodHeldByAgents below.
                delGoodHeldAsAgentList = new List<TRAN1.GoodHeldAsAgent>(DataSource.GoodHeldAsAgents.Where(x => x.GSTIN == null).ToList());

                if (delGoodHeldAsAgentList.Count > 0)
                    DatabaseContext.dbGoodHeldAsAgent.RemoveRange(delGoodHeldAsAgentList);

                List<TRAN1.GoodHeldByAgent> delGoodHeldByAgentList = new List<TRAN1.GoodHeldByAgent>();
                delGoodHeldByAgentList = new List<TRAN1.GoodHeldByAgent>(DataSource.GoodHeldByAgents.Where(x => x.GSTIN == null).ToList());

                if (delGoodHeldByAgentList.Count > 0)
                    DatabaseContext.dbGoodHeldByAgent.RemoveRange(delGoodHeldByAgentList);


                List<TRAN1.CreditAvailed> delCreditAvailList = new List<TRAN1.CreditAvailed>();
                delCreditAvailList = new List<TRAN1.CreditAvailed>(DataSource.CreditAvail.Where(x => x.VATRegistrationNo == null && x.STRegistrationNo == null && x.InvoiceNo == null && x.InvoiceDate == null).ToList());

                if (delCreditAvailList.Count > 0)
                    DatabaseContext.dbCreditAvailed.RemoveRange(delCreditAvailList);


                List<TRAN1.ApprovalGoodSent> delApproveGoodSendList = new List<TRAN1.ApprovalGoodSent>();
                delApproveGoodSendList = new List<TRAN1.ApprovalGoodSent>(DataSource.ApprovalGoodSents.Where(x => x.DocumentNo == null && x.DocumentDate == null && x.RecipientName == null).ToList());

                if (delApproveGoodSendList.Count > 0)
                    DatabaseContext.dbApprovalGoodSent.RemoveRange(delApproveGoodSendList);

                
            }
            catch { }
        }


        /// <summary>
        /// Keeps ITCTransition equal to CFormDifference + FFormTaxPayable - ITCReversal +
        /// HFormTaxPayable, and any missing value counts as 0. For example, 100 + 50 - 30 + 20
        /// gives 140. Any exception is swallowed, so a failed recalculation leaves the old value in
        /// place.
        /// </summary>
        private void CurrentCellEndEditTaxCreditEvent(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                SfDataGrid sfDataGrid = sender as SfDataGrid;
                // The row is the grid's current item (the new item in the add-new row), so
                // grouping, filtering and selection do not change which record is used.
                var record = sfDataGrid.CurrentItem;
                TRAN1.TaxCredit taxCredit = record as TRAN1.TaxCredit;

                // Only edits to the four input columns trigger the recalculation. Edits to other
                // columns, including ITCTransition itself, leave the total untouched.
                if (sfDataGrid.CurrentColumn.MappingName == "CFormDifference" || sfDataGrid.CurrentColumn.MappingName == "FFormTaxPayable" || sfDataGrid.CurrentColumn.MappingName == "ITCReversal" || sfDataGrid.CurrentColumn.MappingName == "HFormTaxPayable")
                {
                    double _cFrmDiff = taxCredit?.CFormDifference ?? 0;
                    double _fFrmDiff = taxCredit?.FFormTaxPayable ?? 0;
                    double _itcReversal = taxCredit?.ITCReversal ?? 0;
                    double _hFrmDiff = taxCredit?.HFormTaxPayable ?? 0;
                    // The result is written by property name through the view's item-property
                    // accessor rather than by assigning the field directly.
                    sfDataGrid.View.GetItemProperties().SetValue(taxCredit, _cFrmDiff + _fFrmDiff - _itcReversal + _hFrmDiff, "ITCTransition");
                }

            }
            catch { }
        }

        /// <summary>
        /// Keeps TotUnavailedCenvatCredit equal to eligible minus availed credit. For example, 500
        /// - 200 gives 300, and when availed exceeds eligible the result goes negative, as in 100 -
        /// 150 = -50.
        /// </summary>
        private void CurrentCellEndEditCapGoodEvent(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                SfDataGrid sfDataGrid = sender as SfDataGrid;
                var record = sfDataGrid.CurrentItem;
                TRAN1.CapitalGood capGood = record as TRAN1.CapitalGood;

                // The recalculation runs only when one of the two input columns was the cell just
                // edited.
                if (sfDataGrid.CurrentColumn.MappingName == "TotEligibleCenvatCredit" || sfDataGrid.CurrentColumn.MappingName == "TotAvailedCenvatCredit")
                {
                    double _elgCenCredit = capGood?.TotEligibleCenvatCredit ?? 0;
                    double _avlCenCredit = capGood?.TotAvailedCenvatCredit ?? 0;
                    
                    sfDataGrid.View.GetItemProperties().SetValue(capGood, _elgCenCredit - _avlCenCredit, "TotUnavailedCenvatCredit");
                }

            }
            catch { }
        }

        /// <summary>
        /// Applies the same eligible-minus-availed rule to the unavailed VAT grid. For example,
        /// TotEligibleVAT 800 and TotAvailedVAT 300 give TotUnavailedVAT 500, and a missing value
        /// counts as 0.
        /// </summary>
        private void CurrentCellEndEditUnavailITCEvent(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                SfDataGrid sfDataGrid = sender as SfDataGrid;
                var record = sfDataGrid.CurrentItem;
                TRAN1.UnavailedInputTaxCredit capGood = record as TRAN1.UnavailedInputTaxCredit;

                if (sfDataGrid.CurrentColumn.MappingName == "TotEligibleVAT" || sfDataGrid.CurrentColumn.MappingName == "TotAvailedVAT")
                {
                    double _elgCenCredit = capGood?.TotEligibleVAT ?? 0;
                    double _avlCenCredit = capGood?.TotAvailedVAT ?? 0;

                    sfDataGrid.View.GetItemProperties().SetValue(capGood, _elgCenCredit - _avlCenCredit, "TotUnavailedVAT");
                }

            }
            catch { }
        }

        private void btnUploadOnPortal_Click(object sender, RoutedEventArgs e)
        {
            // Passes the current DataSource to whoever handles the upload. The null-conditional
            // call does nothing if no handler is attached.
            UploadTran1OnPortal?.Invoke(this, new EntityWithDataSourceEventArgs() { DataSource = DataSource });
        }

        private void btnPrint_Click(object sender, RoutedEventArgs e)
        {
            try
            {

                // The template path is relative, so it is resolved against the process's working
                // directory. The loaded document is stored in the shared field that every Populate
                // method reads, so it must be assigned before they run.
                document = new Syncfusion.DocIO.DLS.WordDocument(@"Templates\TRAN1-17.docx", Syncfusion.DocIO.FormatType.Word2013);

                // The header details are filled first, then tabs 5 through 12 in order, each
                // writing into bookmarks of the same document. PopulateDetail logs its own errors,
                // so a failure there does not stop the later steps.
                this.PopulateDetail();
                this.PopulateTab5();
                this.PopulateTab6();
                this.PopulateTab7();
                this.PopulateTab8();
                this.PopulateTab9();
                this.PopulateTab10();
                this.PopulateTab11();
                this.PopulateTab12();

                //Creation of DocToPDFConverter instance
                DocToPDFConverter converter = new DocToPDFConverter();
                //Converts Word document into PDF document
                PdfDocument pdfDocument = converter.ConvertToPDF(document);

                //Saves the PDF file
                pdfDocument.Save("TRAN1-17.pdf");
                // The PDF is written under the same fixed name in the working directory on every
                // print and is closed once saved.
                pdfDocument.Close();

                // The saved file name is handed to Process.Start so the system opens the new PDF.
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("TRAN1-17.pdf"));

            }
            catch (Exception ex)
            {
                // Failures in loading the template, converting, saving or opening the file are
                // logged through Logger.DBError with the progress panel.
                Logger.DBError(ex, ProgressPanel);
            }
        }

        private void PopulateDetail()
        {
            try
            {
                // Looks up the TRAN1 header for the current TaxPayerID and FY. If none matches,
                // tran1 is null, the GSTIN access throws, and the catch logs it, leaving every
                // bookmark in this method unfilled.
                var tran1 = DatabaseContext.dbTran1.FirstOrDefault(s => s.ClientId == TaxPayerID && s.FinancialYear == FY);
                // Each MoveToBookmark/InsertText pair places text at a named bookmark, so these
                // names must exist in the template.
                var bookmarkNavigator = new BookmarksNavigator(document);
                bookmarkNavigator.MoveToBookmark("GSTIN");
                bookmarkNavigator.InsertText(tran1.GSTIN);
                bookmarkNavigator.MoveToBookmark("LegalName");
                // Legal and trade names are taken from the on-screen text boxes, not from the
                // stored record.
                bookmarkNavigator.InsertText(txtLegalName.Text);
                bookmarkNavigator.MoveToBookmark("TradeName");
                bookmarkNavigator.InsertText(txtTradeName.Text);
                bookmarkNavigator.MoveToBookmark("cboReturn");
                // An empty string is inserted when no return is selected, so the bookmark still
                // receives text.
                bookmarkNavigator.InsertText(cboReturn?.SelectedItem?.ToString() ?? "");

            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }
    }
}
