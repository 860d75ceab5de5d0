/*
 * Handlers in this part of the GSTR-1A upload control switch three supplier grids between error
 * rows and all rows, open two advisory pages, and fetch, confirm and print the GSTR-1A
 * declaration. The declaration is kept as the first item of DataSource.Gstr1ADeclaration. The get
 * handler creates or repairs that item and fills it from the API, and the preview method reads it
 * back into a Word template that is converted to PDF. Confirmation downloads the declaration
 * again, submits that raw payload, then records a return status and saves the return data.
 * Handlers that call the API set a busy flag around their work and report outcomes through
 * ProgressPanel.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.ObjectModel;
using System.IO;
using Syncfusion.Data;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.XlsIO;
using EvviTo.API;
using EvviTo.Core;
using EvviTo.Controls.Common;
using GenerateUDIN;
using System.Diagnostics;
using Syncfusion.DocIO;
using Syncfusion.DocIO.DLS;
using Syncfusion.DocToPDFConverter;
using Syncfusion.Pdf;

namespace EvviTo.Controls.GSTR
{
	/// <summary>
	/// Interaction logic for GSTR1AUpload.xaml
	/// </summary>
	public partial class GSTR1AUpload : ApiUCBase
	{
		#region Data Entry Methods
		/// <summary>
		/// Shows only the rows of sfSupEcoSec9Of5 whose ctlUploadFlag equals "V". Grouping and
		/// existing filters are cleared first, so the new Equals predicate is the only filter in
		/// force. The validation warning is informational: the filter is applied whether or not
		/// blnDataValidationCompleted is set.
		/// </summary>
		private async void btnSupEcoSec9Of5ErrorRecord_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				if (!blnDataValidationCompleted)
				{
					MessageBox.Show("First Validated the data using Validate Data button then use this button to view all errors.");
				}
				sfSupEcoSec9Of5.GroupColumnDescriptions.Clear();
				sfSupEcoSec9Of5.ClearFilters();
				sfSupEcoSec9Of5.Columns["ctlUploadFlag"].FilterPredicates.Add(new FilterPredicate()
				{
					FilterType = Syncfusion.Data.FilterType.Equals,
					FilterValue = "V"
				});
				sfSupEcoSec9Of5.View.RefreshFilter();

				// The short delay yields after the refresh. Because the handler is async void,
				// this try/catch is the only place its exceptions are handled, and they go to
				// Logger.DBError with the progress panel.
				await System.Threading.Tasks.Task.Delay(100);

			}
			catch (Exception ex)
			{
				Logger.DBError(ex, ProgressPanel);
			}
		}

		/// <summary>
		/// Clearing grouping and all column filters and then refreshing the view brings back every
		/// row of sfSupEcoSec9Of5.
		/// </summary>
		private async void btnSupEcoSec9Of5AllRecord_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				sfSupEcoSec9Of5.GroupColumnDescriptions.Clear();
				sfSupEcoSec9Of5.ClearFilters();
				sfSupEcoSec9Of5.View.RefreshFilter();
				await System.Threading.Tasks.Task.Delay(100);

			}
			catch (Exception ex)
			{
				Logger.DBError(ex, ProgressPanel);
			}
		}

		/// <summary>
		/// Applies the same error-row filter as the 9(5) handler to sfSupEcoASec52: grouping and
		/// filters are cleared, then one Equals predicate for "V" on ctlUploadFlag is added and the
		/// view is refreshed.
		/// </summary>
		private async void btnSupEcoASec52ErrorRecord_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				if (!blnDataValidationCompleted)
				{
					MessageBox.Show("First Validated the data using Validate Data button then use this button to view all errors.");
				}
				sfSupEcoASec52.GroupColumnDescriptions.Clear();
				sfSupEcoASec52.ClearFilters();
				sfSupEcoASec52.Columns["ctlUploadFlag"].FilterPredicates.Add(new FilterPredicate()
				{
					FilterType = Syncfusion.Data.FilterType.Equals,
					FilterValue = "V"
				});
				sfSupEcoASec52.View.RefreshFilter();

				await System.Threading.Tasks.Task.Delay(100);

			}
			catch (Exception ex)
			{
				Logger.DBError(ex, ProgressPanel);
			}
		}

		/// <summary>
		/// Restores all rows of sfSupEcoASec52 by clearing grouping and filters before the refresh.
		/// </summary>
		private async void btnSupEcoASec52AllRecord_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				sfSupEcoASec52.GroupColumnDescriptions.Clear();
				sfSupEcoASec52.ClearFilters();
				sfSupEcoASec52.View.RefreshFilter();
				await System.Threading.Tasks.Task.Delay(100);

			}
			catch (Exception ex)
			{
				Logger.DBError(ex, ProgressPanel);
			}
		}

		/// <summary>
		/// Applies the error-row filter to sfSupEcoASec9Of5. As in the other two grids, a column
		/// named ctlUploadFlag must exist, or the lookup fails and the catch logs the exception.
		/// </summary>
		private async void btnSupEcoASec9Of5ErrorRecord_Click(object sender, RoutedEventArgs e)
		{
			try
			{

				if (!blnDataValidationCompleted)
				{
					MessageBox.Show("First Validated the data using Validate Data button then use this button to view all errors.");
				}

				sfSupEcoASec9Of5.GroupColumnDescriptions.Clear();
				sfSupEcoASec9Of5.ClearFilters();
				sfSupEcoASec9Of5.Columns["ctlUploadFlag"].FilterPredicates.Add(new FilterPredicate()
				{
					FilterType = Syncfusion.Data.FilterType.Equals,
					FilterValue = "V"
				});
				sfSupEcoASec9Of5.View.RefreshFilter();

				await System.Threading.Tasks.Task.Delay(100);

			}
			catch (Exception ex)
			{
				Logger.DBError(ex, ProgressPanel);
			}
		}

		/// <summary>
		/// Clears grouping and filters on sfSupEcoASec9Of5 so that all its rows show again.
		/// </summary>
		private async void btnSupEcoASec9Of5AllRecord_Click(object sender, RoutedEventArgs e)
		{
			try
			{

				sfSupEcoASec9Of5.GroupColumnDescriptions.Clear();
				sfSupEcoASec9Of5.ClearFilters();
				sfSupEcoASec9Of5.View.RefreshFilter();
				await System.Threading.Tasks.Task.Delay(100);

			}
			catch (Exception ex)
			{
				Logger.DBError(ex, ProgressPanel);
			}
		}

		#endregion

		#region Data Retrieval Events

		/// <summary>
		/// Opens a fixed advisory page by passing its address to explorer.exe. Any failure, such as
		/// the process not starting, is only logged through Logger.Error, and nothing is shown to
		/// the user.
		/// </summary>
		private void btnAdvisoryNotes_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				Logger.Debug("Entered PrivacyPolicy");
				System.Diagnostics.Process.Start("explorer.exe", @"https://tutorial.gst.gov.in/downloads/news/updated_advisory_new_table1415_cr23892_sj_10.01.2024.pdf");
				Logger.Debug("Exited PrivacyPolicy");
			}
			catch (Exception ex)
			{

				Logger.Error(ex);
			}
		}

		/// <summary>
		/// Follows the same pattern as btnAdvisoryNotes_Click with a different fixed address. The
		/// Debug lines bracket the Process.Start call, so a log that has the entry line but not the
		/// exit line shows where it failed.
		/// </summary>
		private void btnGstr1aAdvisoryNotes_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				Logger.Debug("Entered PrivacyPolicy");
				System.Diagnostics.Process.Start("explorer.exe", @"https://services.gst.gov.in/services/advisoryandreleases/read/506");
				Logger.Debug("Exited PrivacyPolicy");
			}
			catch (Exception ex)
			{

				Logger.Error(ex);
			}
		}

		/// <summary>
		/// Downloads the GSTR-1A declaration for FilingPeriod into the first item of
		/// DataSource.Gstr1ADeclaration. The month check returns before InProgress is set, so no
		/// busy state is left behind. After that point, InProgress is cleared once below the catch,
		/// on success and on error alike.
		/// </summary>
		private async void btnGetDeclaration_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				if (Month == "00")
				{
					MessageBox.Show("Select Return Filing Month other than All.");
					return;
				}
				InProgress = true;
				ProgressPanel.progressText = "Requesting GSTR-1A Declaration...";
				ProgressPanel.apiLastAction = "";
				ProgressPanel.dbLastAction = "";

				Gstr1.GSTR1ADeclarationDetails declaration = new Gstr1.GSTR1ADeclarationDetails();
				// When no declaration is stored, a new one is created with both detail
				// collections, tied to this return by Gstr1Id and GSTIN, and added before the API
				// call, so the extractor always gets a target object. Otherwise the first stored
				// declaration is reused, and any null detail collection is replaced with an empty
				// one.
				if (DataSource.Gstr1ADeclaration == null || DataSource.Gstr1ADeclaration.Count() == 0)
				{
					DataSource.Gstr1ADeclaration = new ObservableCollection<Gstr1.GSTR1ADeclarationDetails>();
                    declaration.Gstr1Id = DataSource.Gstr1Id;
					declaration.GSTIN = DataSource.GSTIN;
					declaration.LiabilityDetails = new ObservableCollection<Gstr1.GSTR1ADeclarationDetails.Gstr1ADeclarationLiability>();
					declaration.BalanceDetails = new ObservableCollection<Gstr1.GSTR1ADeclarationDetails.Gstr1ADeclarationBalance>();
					DataSource.Gstr1ADeclaration.Add(declaration);
				}
				else
				{
					declaration = DataSource.Gstr1ADeclaration.FirstOrDefault();
					if (declaration.LiabilityDetails == null)
					{
						declaration.LiabilityDetails = new ObservableCollection<Gstr1.GSTR1ADeclarationDetails.Gstr1ADeclarationLiability>();
					}
					if (declaration.BalanceDetails == null)
					{
						declaration.BalanceDetails = new ObservableCollection<Gstr1.GSTR1ADeclarationDetails.Gstr1ADeclarationBalance>();
					}
                }
				ProgressPanel.progressText = "Converting Response....";
				// The extractor fills the declaration only when the call succeeds and returns an
				// object, and SaveChangesAsync then persists it. On failure the declaration keeps
				// its earlier contents and only the outcome text changes.
				var txnResp = await GSTR1AAPI.GetDeclarationDetailAsync(GstSession, GSTIN, FilingPeriod, LogUploadDownloadJson, "");
				if (txnResp.IsSuccess && txnResp.RespObj != null)
				{
					
					GSTR1ATools.ExtractGSTR1ADeclarationFromJSon(txnResp.RespObj, declaration);
					// now that we received data from GSTN we can save it to DB
					await DatabaseContext.SaveChangesAsync();
				}
				// selectedTabIndex is positional, so this value must follow the order of tabs in
				// the view. It is set whether or not the download succeeded.
				selectedTabIndex = 19;
				ProgressPanel.apiLastAction = txnResp.TxnOutcome;
			}
			catch (Exception ex)
			{
				// An exception puts its message in dbLastAction and is logged; apiLastAction is
				// left as cleared above.
				ProgressPanel.dbLastAction = ex.Message;
				Logger.Error(ex);
			}
			InProgress = false;
		}

		/// <summary>
		/// Submits the GSTR-1A declaration. The guards run in this order: a month must be chosen,
		/// the return must not already be filed, and the user must answer Yes. A null ReturnStatus
		/// counts as not filed because of the ?? false.
		/// </summary>
		private async void btnConfirmDeclaration_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				if (Month == "00")
				{
					MessageBox.Show("Select Return Filing Month other than All.");
					return;
				}
				if (ReturnStatus?.Contains("Return Filed") ?? false)
				{
					MessageBox.Show("Return is already Filed for the selected period.");
					return;
				}
				if (MessageBox.Show("Do you want to confirm all details in GSTR-1A Declaration are proper and you have viewed carefully?", "GSTR-1A Declaration Confirmation", System.Windows.MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No)
				{
					return;
				}
				InProgress = true;
				ProgressPanel.progressText = "Confirming GSTR-1A Declaration...";
				ProgressPanel.apiLastAction = "";
				ProgressPanel.dbLastAction = "";

				TxnRespWithTransAndRefID txnResp = new TxnRespWithTransAndRefID();

				string payload = "";

                ProgressPanel.progressText = "Converting Response....";
				// The declaration is fetched again, and its raw ResponsePayload is sent unchanged
				// as the confirmation payload. An empty payload is handled as a failed fetch.
				var txnResp1 = await GSTR1AAPI.GetDeclarationDetailAsync(GstSession, GSTIN, FilingPeriod, LogUploadDownloadJson);
				if (txnResp1.IsSuccess && !String.IsNullOrEmpty(txnResp1.ResponsePayload))
				{
					payload = txnResp1.ResponsePayload;
					
					ProgressPanel.progressText = "Communicating with server...";

					ProgressPanel.progressText = "Converting Response....";
					txnResp = await GSTR1AAPI.ConfirmDeclarationDetailsAsync(GstSession, FilingPeriod, payload);
				}
				else
				{
					// On a failed fetch, its success flag and outcome are copied into txnResp, so
					// the reporting and the IsSuccess branch below treat both kinds of failure the
					// same way.
					txnResp.IsSuccess = txnResp1.IsSuccess;
					txnResp.TxnOutcome = txnResp1.TxnOutcome;
				}
				
				ProgressPanel.apiLastAction = txnResp.TxnOutcome;
				if (txnResp.IsSuccess)
				{
					// A return status row records the submission. TransID ends up holding
					// GstSession.TxnID, because that assignment comes last.
					ReturnStatusModel returnStatus = new ReturnStatusModel();
					returnStatus.ClientId = TaxPayerID;
					returnStatus.GSTIN = GSTIN;
					returnStatus.TransID = txnResp.TransactionID;
					returnStatus.FilingPeriod = FilingPeriod;
					returnStatus.FormName = "GSTR1A";
					returnStatus.RefID = txnResp.ReferenceID;
					returnStatus.TransID = GstSession.TxnID;

					// for online api if there is only one return to File then
					// the status will also be returned, default to P to avoid check return status function
					if (!string.IsNullOrEmpty(txnResp.isSync) && txnResp.isSync == "Y")
					{
						returnStatus.CheckedFlag = 1;
						returnStatus.StatusCode = "P";
						DataSourceReturnStatus?.Add(returnStatus);
					}
					else
					{
						// When the response is not synchronous, the row is added unchecked and the
						// return status check handler is called directly with the same sender and
						// arguments. The tab at index 1 is then selected.
						DataSourceReturnStatus?.Add(returnStatus);
						btnCheckReturnStatus_Click(sender, e);
						selectedTabIndex = 1;
					}


					// The return status is saved before the GSTR-1A data, and each save is wrapped
					// by its Begin and Completed events. A Begin event with no matching Completed
					// event means that save threw.
					SaveReturnStatusDataBegin?.Invoke(this, null);
					await SaveReturnStatusData();
					SaveReturnStatusDataCompleted?.Invoke(this, null);

					SaveDataBegin?.Invoke(sender, e);
					await SaveGSTR1AData();
					SaveDataCompleted?.Invoke(sender, e);

					ProgressPanel.apiLastAction = txnResp.TxnOutcome;
				}
			}
			catch (Exception ex)
			{
				ProgressPanel.dbLastAction = ex.Message;
				Logger.Error(ex);
			}
			InProgress = false;
		}
		
		/// <summary>
		/// Opens the declaration preview. The busy flag is set through ProgressPanel.inProgress and
		/// cleared after the catch. A missing or empty declaration collection puts a notice in
		/// dbLastAction.
		/// </summary>
		private async void btnViewGSTR1ADeclaration_Click(object sender, RoutedEventArgs e)
		{
            try
            {
                ProgressPanel.inProgress = true;
                ProgressPanel.progressText = "";
                ProgressPanel.dbLastAction = "";
                ProgressPanel.apiLastAction = "";

                if (DataSource == null || DataSource.Gstr1ADeclaration == null|| DataSource.Gstr1ADeclaration.Count()==0)
                {
                    ProgressPanel.dbLastAction = "GSTR-1A Declaration not available or not downloaded.";
                    ProgressPanel.inProgress = false;
                }
                await PreviewGSTR1ADeclaration();

            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
            ProgressPanel.inProgress = false;
        }

		/// <summary>
		/// Builds the declaration PDF from the Word template and opens it. It returns without
		/// output when Month is "00" or when no declaration is stored. The template path is
		/// relative, so it resolves against the process's current directory, while the PDF is saved
		/// under the application base directory.
		/// </summary>
		public async Task PreviewGSTR1ADeclaration()
		{
			try
			{
				
				if (Month == "00")
				{
					MessageBox.Show("Select the Return Month other than All");
					return;
				}
				var declaration = DataSource.Gstr1ADeclaration.FirstOrDefault();
				if (declaration is null)
				{
					return;
				}
				var appDomain = AppDomain.CurrentDomain;
				WordDocument template = new Syncfusion.DocIO.DLS.WordDocument("Templates\\GSTR1A Declaration.docx", FormatType.Docx);
				BookmarksNavigator documentNavigator = new BookmarksNavigator(template);

				// The header bookmarks are always filled. The optional ones below are filled only
				// when their value is non-empty; otherwise the template's own text stays in place.
				documentNavigator.MoveToBookmark("FY");
				documentNavigator.InsertText(FY);

				documentNavigator.MoveToBookmark("TaxPeriod");
				documentNavigator.InsertText(SharedLists.MonthListWithAll.FirstOrDefault(x => x.Code == this.Month).Name);

				documentNavigator.MoveToBookmark("GSTIN");
				documentNavigator.InsertText(this.GSTIN);

				documentNavigator.MoveToBookmark("LegalName");
				documentNavigator.InsertText(this.TaxPayerName);

				documentNavigator.MoveToBookmark("TradeName");
				documentNavigator.InsertText(this.TradeName);

				if (!string.IsNullOrEmpty(declaration.Gstr2BStaleStatus))
				{
					documentNavigator.MoveToBookmark("Gstr2BStaleStatus");
					documentNavigator.InsertText(declaration.Gstr2BStaleStatus);
				}

				if (!string.IsNullOrEmpty(declaration.DeclTimeStamp))
				{
					documentNavigator.MoveToBookmark("DeclTimeStamp");
					documentNavigator.InsertText(declaration.DeclTimeStamp);
				}

				// When ReturnDate is empty, the verification date falls back to today's date in
				// dd-MM-yyyy form. A non-empty ReturnDate is inserted as stored.
				documentNavigator.MoveToBookmark("VerificationDate");
				if (string.IsNullOrEmpty(ReturnDate))
				{
					documentNavigator.InsertText(DateTime.Now.ToString("dd-MM-yyyy"));
				}
				else
				{
					documentNavigator.InsertText(ReturnDate);
				}

				if (!string.IsNullOrEmpty(AuthName))
				{
					documentNavigator.MoveToBookmark("VerificationName");
					documentNavigator.InsertText(this.AuthName);
				}

				if (!string.IsNullOrEmpty(AuthDesignation))
				{
					documentNavigator.MoveToBookmark("VerificationDesignation");
					documentNavigator.InsertText(this.AuthDesignation);
				}


				// Liability Details
				var table4 = template.Sections[0].Tables[2];
				// Rows are written by index into the third table of the first section, starting at
				// row 1 so that row 0 is kept. No rows are added, so the template must already
				// hold a row for each liability item. Null amounts print as 0 and are
				// right-aligned; for example, a null TotalIgst gives "0".
				int rowCount4 = 1;
				foreach (var item in declaration.LiabilityDetails)
				{
					table4[rowCount4, 0].AddParagraph().AppendText(item?.LiabilityType ?? "");
					table4[rowCount4, 1].AddParagraph().AppendText(item?.ReturnPeriod ?? "");
					table4[rowCount4, 2].AddParagraph().AppendText(item?.SecName ?? "");
					table4[rowCount4, 3].AddParagraph().AppendText((item.TotalTaxableIncome ?? 0).ToString()).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
					table4[rowCount4, 4].AddParagraph().AppendText((item.TotalIgst ?? 0).ToString()).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
					table4[rowCount4, 5].AddParagraph().AppendText((item.TotalCgst ?? 0).ToString()).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
					table4[rowCount4, 6].AddParagraph().AppendText((item.TotalSgst ?? 0).ToString()).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
					table4[rowCount4, 7].AddParagraph().AppendText((item.TotalCess ?? 0).ToString()).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
					table4[rowCount4, 8].AddParagraph().AppendText((item.TotalValue ?? 0).ToString()).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;

					rowCount4++;
				}

				// Balance Details
				var table5 = template.Sections[0].Tables[3];

				// The fourth table takes the balance rows the same way, with six columns per item
				// from row 1 down.
				int rowCount5 = 1;
				foreach (var item in declaration.BalanceDetails)
				{
					table5[rowCount5, 0].AddParagraph().AppendText(item?.BalanceType ?? "");
					table5[rowCount5, 1].AddParagraph().AppendText((item.IgstBalance ?? 0).ToString()).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
					table5[rowCount5, 2].AddParagraph().AppendText((item.CgstBalance ?? 0).ToString()).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
					table5[rowCount5, 3].AddParagraph().AppendText((item.SgstBalance ?? 0).ToString()).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
					table5[rowCount5, 4].AddParagraph().AppendText((item.CessBalance ?? 0).ToString()).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
					table5[rowCount5, 5].AddParagraph().AppendText((item.TotalBalance ?? 0).ToString()).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;

					rowCount5++;
				}
				try
				{
					// Conversion, saving and sending sit in their own try block, so a failure
					// here, such as a locked file from an already open copy, shows a message
					// instead of only being logged. The PDF Files folder is created under the base
					// directory when it is absent.
					DocToPDFConverter converter = new DocToPDFConverter();
					//Convert Word Template to PDF
					PdfDocument pdfDocument = converter.ConvertToPDF(template);

					if (!Directory.Exists(appDomain.BaseDirectory.ToString() + "\\PDF Files"))
					{
						Directory.CreateDirectory(appDomain.BaseDirectory.ToString() + "\\PDF Files");
					}
					// The file name is built from GSTIN and FilingPeriod, so a second preview for
					// the same return and period overwrites the earlier file.
					string fileName = $"{appDomain.BaseDirectory.ToString()}\\PDF Files\\{this.GSTIN}-{this.FilingPeriod}-GSTR1A-Declaration.pdf";
					pdfDocument.Save(fileName);

					//Close the document.
					pdfDocument.Close();
					// The saved file is opened, and the method then waits five seconds before the
					// optional send prompt.
					System.Diagnostics.Process.Start(new ProcessStartInfo(fileName));
					await System.Threading.Tasks.Task.Delay(5000);

					
					// The send prompt appears only when IsWhatsAppEnabled is set. The whole file
					// is read back and base64-encoded, and SendWhatsApp is raised with a null
					// sender, the message text and the bare file name. The month name comes from
					// the same list as the TaxPeriod bookmark, and Substring(2) drops the first
					// two characters of FilingPeriod.
					if (IsWhatsAppEnabled && MessageBox.Show("Do you want to WhatsApp this PDF to TaxPayer", "Send WhatsApp With DataSource", System.Windows.MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
					{
						string MonthName = SharedLists.MonthListWithAll.FirstOrDefault(x => x.Code == Month).Name;
						string msgText = $"Dear {TaxPayerName} ({GSTIN}) , Your GSTR-1A Declaration for {MonthName}-{FilingPeriod.Substring(2)} is as attach";
                        string base64data = System.Convert.ToBase64String(System.IO.File.ReadAllBytes(fileName));
						string FileName = System.IO.Path.GetFileName(fileName);
						SendWhatsApp?.Invoke(null, new CiEntitySendWhatsAppMsgEventArgs { base64data = base64data, WhatsAppMsgText = msgText, FileName = FileName });
					}

				}
				catch (Exception ex)
				{
					Logger.Error(ex);
					MessageBox.Show("Check PDF File of Form GSTR-1A Deckaration is already open in Browser. If open then close it first.");
				}
				
            }
			catch (Exception ex)
			{
				// Errors before the PDF step, such as a missing template file, are only logged,
				// and nothing is shown to the user.
				Logger.Error(ex);
			}
		}
		#endregion
	}
}
