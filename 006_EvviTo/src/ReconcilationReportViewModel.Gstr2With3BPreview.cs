/*
 * Builds a GSTR-2 versus GSTR-3B reconciliation preview. It loads a Word template, fills its
 * bookmarks from this view model's fields, converts the result to PDF, saves it and opens it. It
 * also offers an annual GSTR-2A Excel export that asks the user which report layout to produce.
 * The preview entry point stores the loaded template in the shared `document` field before it
 * calls the populate step, because that step reads only the field. Progress text on
 * `ProgressControlPanel` is updated between stages so the user sees which step is running.
 */
using Syncfusion.DocIO;
using Syncfusion.DocIO.DLS;
using Syncfusion.DocToPDFConverter;
using MySql.Data.MySqlClient;
using Notifications.Wpf;
using Syncfusion.Pdf;
using Syncfusion.XlsIO;
using System;
using System.ComponentModel;
using System.Globalization;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using EvviTo.Controls;
using Visibility = System.Windows.Visibility;

namespace EvviTo
{
	public partial class ReconcilationReportViewModel : Workspace, INotifyPropertyChanged
	{
        #region Gstr2 Reconcile Gstr 3B With PDF Gernarated

        /// <summary>
        /// Runs as async void, so no caller can await it or see its errors; every failure is caught
        /// and logged inside the method instead. The stages run in a fixed order: load the
        /// template, populate it, convert it, save it, then open it.
        /// </summary>
        public async void PreviewGstr2ReconcilationWithGstr3B()
		{
			// Puts the progress panel into its busy state and clears any text left over from an
			// earlier action before work starts.
			ProgressControlPanel.inProgress = true;
			ProgressControlPanel.dbLastAction = "";
			ProgressControlPanel.progressText = "";
			ProgressControlPanel.apiLastAction = "";
			try
			{
				Logger.Info("Start PreviewGstr2ReconcilationWithGstr3B");
				#region Data Pupulate Document
				// The template path is relative, so it resolves against the process's current
				// working directory, not the executable's folder.
				WordDocument wordDocument = new WordDocument(@"Templates\ReconcileGSTR2.docx", FormatType.Docx);
				// Must be assigned before GSTR2PopulateDetail runs, because that method binds its
				// bookmark navigator to this shared field.
				document = wordDocument;
				ProgressControlPanel.progressText = "Populating Data to Template for Preview...";
				// Awaiting a short delay yields control so the new progress text can be drawn
				// before the synchronous population work blocks the thread.
				await Task.Delay(10);
				// Population errors are logged inside GSTR2PopulateDetail and rethrown, so a
				// partly filled template is not converted.
				GSTR2PopulateDetail();
				#endregion

				DocToPDFConverter converter = new DocToPDFConverter();
				ProgressControlPanel.progressText = "Converting Document to PDF for Preview...";
				await Task.Delay(10);
				// Converts the already populated `document`, so any text inserted at bookmarks
				// appears in the PDF.
				PdfDocument pdfDocument = converter.ConvertToPDF(document);
				ProgressControlPanel.progressText = "Saving PDF for Preview...";
				await Task.Delay(10);
				// Saved under a relative file name, so the PDF lands in the current working
				// directory next to where the template is looked up.
				pdfDocument.Save("ReconcileGSTR2.pdf");
				// Closing the PDF document after saving releases it; the saved file on disk is
				// what gets opened next.
				pdfDocument.Close();

				// Starts a process from the saved file's name so the preview opens outside the
				// application.
				System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("ReconcileGSTR2.pdf"));

				Logger.Info("End PreviewGstr2ReconcilationWithGstr3B");
				ProgressControlPanel.progressText = "";
			}
			catch (Exception ex)
			{
				// Receives any failure from template loading, population, conversion, saving or
				// launching; nothing is rethrown, so the method ends normally after logging.
				Logger.DBError(ex, ProgressControlPanel);
			}
			// Runs after both success and a logged failure, so the panel always leaves its busy
			// state once the method finishes.
			ProgressControlPanel.progressText = "";
			ProgressControlPanel.inProgress = false;
		}

		/// <summary>
		/// Writes header fields and three groups of amounts into bookmarks of the shared
		/// `document`. Each write moves the navigator to a named bookmark and inserts text there,
		/// so bookmark names must match the template exactly. Each amount is written with its
		/// parameterless ToString(), so no number format or rounding is applied here.
		/// </summary>
		private void GSTR2PopulateDetail()
		{
			try
			{
				// Bound to the document loaded by the preview method; called on its own before
				// that assignment, it would work on whatever `document` held last.
				BookmarksNavigator bkmnavigator = new BookmarksNavigator(document);

				bkmnavigator.MoveToBookmark("GSTIN");
				bkmnavigator.InsertText(FormInfo.GSTIN);

				bkmnavigator.MoveToBookmark("TaxPayerName");
				bkmnavigator.InsertText(FormInfo.TaxPayerName);

				bkmnavigator.MoveToBookmark("TradeName");
				bkmnavigator.InsertText(FormInfo.TradeName);
				bkmnavigator.MoveToBookmark("FY");
				bkmnavigator.InsertText(SelectedFY.ToString());

				// Start and end periods come from the same helper with the selected financial
				// year, differing only in the month passed in.
				string p2Start = Shared.GetReturnFilingPeriod(Month, SelectedFY);
				string p2End = Shared.GetReturnFilingPeriod(ToMonth, SelectedFY);

				// A Month of "00" starts the range in April: every "00" in the start period string
				// is replaced with "04".
				if (Month == "00") {
					p2Start = p2Start.Replace("00", "04");
				}
				if (ToMonth == "00")
				{
					// When ToMonth is "00" the end period is March of the selected financial year,
					// taken from the same period helper so the year follows the financial year.
					p2End = Shared.GetReturnFilingPeriod("03", SelectedFY);
				}
				// The period strings are MMyyyy; prefixing "01" gives a full ddMMyyyy date, e.g.
				// "042024" becomes "01042024" → 1 Apr 2024, shown as "Apr-2024". A string not of
				// exactly six digits throws FormatException, which the catch below logs and
				// rethrows.
				DateTime dtpStart = DateTime.ParseExact("01" + p2Start, "ddMMyyyy",
						new CultureInfo("en-US"));
				// Parsed the same way as the start date, so a "03" ToMonth with a given year gives
				// 1 Mar of that year, displayed as "Mar-yyyy".
				DateTime dtpEnd = DateTime.ParseExact("01" + p2End, "ddMMyyyy",
								  new CultureInfo("en-US"));
				// Only month and year are shown; the day "01" added for parsing never reaches the
				// document.
				bkmnavigator.MoveToBookmark("PeriodFrom");
				bkmnavigator.InsertText(dtpStart.ToString("MMM-yyyy"));

				bkmnavigator.MoveToBookmark("PeriodTo");
				bkmnavigator.InsertText(dtpEnd.ToString("MMM-yyyy"));

				// First amount group, prefixed GSTR2. Its rows are IMPG, IMPS, Rev, ISD, Other,
				// ItcReversed and Total. IMPG and IMPS rows carry only IGST and cess; the other
				// rows carry IGST, CGST, SGST and cess.
				bkmnavigator.MoveToBookmark("GSTR2IMPGIGSTAmt");
				bkmnavigator.InsertText(GSTR2IMPGIGSTAmt.ToString());
				bkmnavigator.MoveToBookmark("GSTR2IMPGCessAmt");
				bkmnavigator.InsertText(GSTR2IMPGCessAmt.ToString());
				bkmnavigator.MoveToBookmark("GSTR2IMPSIGSTAmt");
				bkmnavigator.InsertText(GSTR2IMPSIGSTAmt.ToString());
				bkmnavigator.MoveToBookmark("GSTR2IMPSCessAmt");
				bkmnavigator.InsertText(GSTR2IMPSCessAmt.ToString());

				// The Rev bookmarks and fields end in "AMT" rather than "Amt"; names here must
				// match the template's spelling exactly.
				bkmnavigator.MoveToBookmark("GSTR2RevIGSTAMT");
				bkmnavigator.InsertText(GSTR2RevIGSTAMT.ToString());
				bkmnavigator.MoveToBookmark("GSTR2RevCGSTAMT");
				bkmnavigator.InsertText(GSTR2RevCGSTAMT.ToString());
				bkmnavigator.MoveToBookmark("GSTR2RevSGSTAMT");
				bkmnavigator.InsertText(GSTR2RevSGSTAMT.ToString());
				bkmnavigator.MoveToBookmark("GSTR2RevCessAMT");
				bkmnavigator.InsertText(GSTR2RevCessAMT.ToString());

				bkmnavigator.MoveToBookmark("GSTR2ISDIGSTAmt");
				bkmnavigator.InsertText(GSTR2ISDIGSTAmt.ToString());
				bkmnavigator.MoveToBookmark("GSTR2ISDCGSTAmt");
				bkmnavigator.InsertText(GSTR2ISDCGSTAmt.ToString());
				bkmnavigator.MoveToBookmark("GSTR2ISDSGSTAmt");
				bkmnavigator.InsertText(GSTR2ISDSGSTAmt.ToString());
				bkmnavigator.MoveToBookmark("GSTR2ISDCessAmt");
				bkmnavigator.InsertText(GSTR2ISDCessAmt.ToString());

				bkmnavigator.MoveToBookmark("GSTR2OtherIGSTAmt");
				bkmnavigator.InsertText(GSTR2OtherIGSTAmt.ToString());
				bkmnavigator.MoveToBookmark("GSTR2OtherCGSTAmt");
				bkmnavigator.InsertText(GSTR2OtherCGSTAmt.ToString());
				bkmnavigator.MoveToBookmark("GSTR2OtherSGSTAmt");
				bkmnavigator.InsertText(GSTR2OtherSGSTAmt.ToString());
				bkmnavigator.MoveToBookmark("GSTR2OtherCessAmt");
				bkmnavigator.InsertText(GSTR2OtherCessAmt.ToString());

				bkmnavigator.MoveToBookmark("GSTR2ItcReversedIGSTAmt");
				bkmnavigator.InsertText(GSTR2ItcReversedIGSTAmt.ToString());
				bkmnavigator.MoveToBookmark("GSTR2ItcReversedCGSTAmt");
				bkmnavigator.InsertText(GSTR2ItcReversedCGSTAmt.ToString());
				bkmnavigator.MoveToBookmark("GSTR2ItcReversedSGSTAmt");
				bkmnavigator.InsertText(GSTR2ItcReversedSGSTAmt.ToString());
				bkmnavigator.MoveToBookmark("GSTR2ItcReversedCessAmt");
				bkmnavigator.InsertText(GSTR2ItcReversedCessAmt.ToString());

				bkmnavigator.MoveToBookmark("GSTR2TotalIGSTAmt");
				bkmnavigator.InsertText(GSTR2TotalIGSTAmt.ToString());
				bkmnavigator.MoveToBookmark("GSTR2TotalCGSTAmt");
				bkmnavigator.InsertText(GSTR2TotalCGSTAmt.ToString());
				bkmnavigator.MoveToBookmark("GSTR2TotalSGSTAmt");
				bkmnavigator.InsertText(GSTR2TotalSGSTAmt.ToString());
				bkmnavigator.MoveToBookmark("GSTR2TotalCessAmt");
				bkmnavigator.InsertText(GSTR2TotalCessAmt.ToString());




				// Second group, prefixed GSTR3B, with the same row and tax-head layout as the
				// first so the template can show the two side by side.
				bkmnavigator.MoveToBookmark("GSTR3BIMPGIGSTAmt");
				bkmnavigator.InsertText(GSTR3BIMPGIGSTAmt.ToString());
				bkmnavigator.MoveToBookmark("GSTR3BIMPGCessAmt");
				bkmnavigator.InsertText(GSTR3BIMPGCessAmt.ToString());
				bkmnavigator.MoveToBookmark("GSTR3BIMPSIGSTAmt");
				bkmnavigator.InsertText(GSTR3BIMPSIGSTAmt.ToString());
				bkmnavigator.MoveToBookmark("GSTR3BIMPSCessAmt");
				bkmnavigator.InsertText(GSTR3BIMPSCessAmt.ToString());

				bkmnavigator.MoveToBookmark("GSTR3BRevIGSTAMT");
				bkmnavigator.InsertText(GSTR3BRevIGSTAMT.ToString());
				bkmnavigator.MoveToBookmark("GSTR3BRevCGSTAMT");
				bkmnavigator.InsertText(GSTR3BRevCGSTAMT.ToString());
				bkmnavigator.MoveToBookmark("GSTR3BRevSGSTAMT");
				bkmnavigator.InsertText(GSTR3BRevSGSTAMT.ToString());
				bkmnavigator.MoveToBookmark("GSTR3BRevCessAMT");
				bkmnavigator.InsertText(GSTR3BRevCessAMT.ToString());

				bkmnavigator.MoveToBookmark("GSTR3BISDIGSTAmt");
				bkmnavigator.InsertText(GSTR3BISDIGSTAmt.ToString());
				bkmnavigator.MoveToBookmark("GSTR3BISDCGSTAmt");
				bkmnavigator.InsertText(GSTR3BISDCGSTAmt.ToString());
				bkmnavigator.MoveToBookmark("GSTR3BISDSGSTAmt");
				bkmnavigator.InsertText(GSTR3BISDSGSTAmt.ToString());
				bkmnavigator.MoveToBookmark("GSTR3BISDCessAmt");
				bkmnavigator.InsertText(GSTR3BISDCessAmt.ToString());

				bkmnavigator.MoveToBookmark("GSTR3BOtherIGSTAmt");
				bkmnavigator.InsertText(GSTR3BOtherIGSTAmt.ToString());
				bkmnavigator.MoveToBookmark("GSTR3BOtherCGSTAmt");
				bkmnavigator.InsertText(GSTR3BOtherCGSTAmt.ToString());
				bkmnavigator.MoveToBookmark("GSTR3BOtherSGSTAmt");
				bkmnavigator.InsertText(GSTR3BOtherSGSTAmt.ToString());
				bkmnavigator.MoveToBookmark("GSTR3BOtherCessAmt");
				bkmnavigator.InsertText(GSTR3BOtherCessAmt.ToString());

				bkmnavigator.MoveToBookmark("GSTR3BItcReversedIGSTAmt");
				bkmnavigator.InsertText(GSTR3BItcReversedIGSTAmt.ToString());
				bkmnavigator.MoveToBookmark("GSTR3BItcReversedCGSTAmt");
				bkmnavigator.InsertText(GSTR3BItcReversedCGSTAmt.ToString());
				bkmnavigator.MoveToBookmark("GSTR3BItcReversedSGSTAmt");
				bkmnavigator.InsertText(GSTR3BItcReversedSGSTAmt.ToString());
				bkmnavigator.MoveToBookmark("GSTR3BItcReversedCessAmt");
				bkmnavigator.InsertText(GSTR3BItcReversedCessAmt.ToString());

				bkmnavigator.MoveToBookmark("GSTR3BTotalIGSTAmt");
				bkmnavigator.InsertText(GSTR3BTotalIGSTAmt.ToString());
				bkmnavigator.MoveToBookmark("GSTR3BTotalCGSTAmt");
				bkmnavigator.InsertText(GSTR3BTotalCGSTAmt.ToString());
				bkmnavigator.MoveToBookmark("GSTR3BTotalSGSTAmt");
				bkmnavigator.InsertText(GSTR3BTotalSGSTAmt.ToString());
				bkmnavigator.MoveToBookmark("GSTR3BTotalCessAmt");
				bkmnavigator.InsertText(GSTR3BTotalCessAmt.ToString());



				// Third group, prefixed GSTR2B, again with the same layout as the two groups above
				// it.
				bkmnavigator.MoveToBookmark("GSTR2BIMPGIGSTAmt");
				bkmnavigator.InsertText(GSTR2BIMPGIGSTAmt.ToString());
				bkmnavigator.MoveToBookmark("GSTR2BIMPGCessAmt");
				bkmnavigator.InsertText(GSTR2BIMPGCessAmt.ToString());
				bkmnavigator.MoveToBookmark("GSTR2BIMPSIGSTAmt");
				bkmnavigator.InsertText(GSTR2BIMPSIGSTAmt.ToString());
				bkmnavigator.MoveToBookmark("GSTR2BIMPSCessAmt");
				bkmnavigator.InsertText(GSTR2BIMPSCessAmt.ToString());

				bkmnavigator.MoveToBookmark("GSTR2BRevIGSTAMT");
				bkmnavigator.InsertText(GSTR2BRevIGSTAMT.ToString());
				bkmnavigator.MoveToBookmark("GSTR2BRevCGSTAMT");
				bkmnavigator.InsertText(GSTR2BRevCGSTAMT.ToString());
				bkmnavigator.MoveToBookmark("GSTR2BRevSGSTAMT");
				bkmnavigator.InsertText(GSTR2BRevSGSTAMT.ToString());
				bkmnavigator.MoveToBookmark("GSTR2BRevCessAMT");
				bkmnavigator.InsertText(GSTR2BRevCessAMT.ToString());

				bkmnavigator.MoveToBookmark("GSTR2BISDIGSTAmt");
				bkmnavigator.InsertText(GSTR2BISDIGSTAmt.ToString());
				bkmnavigator.MoveToBookmark("GSTR2BISDCGSTAmt");
				bkmnavigator.InsertText(GSTR2BISDCGSTAmt.ToString());
				bkmnavigator.MoveToBookmark("GSTR2BISDSGSTAmt");
				bkmnavigator.InsertText(GSTR2BISDSGSTAmt.ToString());
				bkmnavigator.MoveToBookmark("GSTR2BISDCessAmt");
				bkmnavigator.InsertText(GSTR2BISDCessAmt.ToString());

				bkmnavigator.MoveToBookmark("GSTR2BOtherIGSTAmt");
				bkmnavigator.InsertText(GSTR2BOtherIGSTAmt.ToString());
				bkmnavigator.MoveToBookmark("GSTR2BOtherCGSTAmt");
				bkmnavigator.InsertText(GSTR2BOtherCGSTAmt.ToString());
				bkmnavigator.MoveToBookmark("GSTR2BOtherSGSTAmt");
				bkmnavigator.InsertText(GSTR2BOtherSGSTAmt.ToString());
				bkmnavigator.MoveToBookmark("GSTR2BOtherCessAmt");
				bkmnavigator.InsertText(GSTR2BOtherCessAmt.ToString());

				bkmnavigator.MoveToBookmark("GSTR2BItcReversedIGSTAmt");
				bkmnavigator.InsertText(GSTR2BItcReversedIGSTAmt.ToString());
				bkmnavigator.MoveToBookmark("GSTR2BItcReversedCGSTAmt");
				bkmnavigator.InsertText(GSTR2BItcReversedCGSTAmt.ToString());
				bkmnavigator.MoveToBookmark("GSTR2BItcReversedSGSTAmt");
				bkmnavigator.InsertText(GSTR2BItcReversedSGSTAmt.ToString());
				bkmnavigator.MoveToBookmark("GSTR2BItcReversedCessAmt");
				bkmnavigator.InsertText(GSTR2BItcReversedCessAmt.ToString());

				bkmnavigator.MoveToBookmark("GSTR2BTotalIGSTAmt");
				bkmnavigator.InsertText(GSTR2BTotalIGSTAmt.ToString());
				bkmnavigator.MoveToBookmark("GSTR2BTotalCGSTAmt");
				bkmnavigator.InsertText(GSTR2BTotalCGSTAmt.ToString());
				bkmnavigator.MoveToBookmark("GSTR2BTotalSGSTAmt");
				bkmnavigator.InsertText(GSTR2BTotalSGSTAmt.ToString());
				bkmnavigator.MoveToBookmark("GSTR2BTotalCessAmt");
				bkmnavigator.InsertText(GSTR2BTotalCessAmt.ToString());
			}

			catch (Exception e)
			{
				// Logging here and then rethrowing means one failure is recorded twice: once here
				// and once by the caller's DBError handler.
				Logger.Error(e);
				// Bare `throw` keeps the original stack trace, and stops the preview before a
				// partly filled document is converted.
				throw;
			}
		}

        #endregion

        #region Annual Gstr2A Summary Excel Creation by SP

        /// <summary>
        /// Asks the user which annual GSTR-2A export to run and calls exactly one of two export
        /// methods. A Yes answer calls the GSTNWise high-volume method; any other result calls the
        /// second method.
        /// </summary>
        public async void AnnualGSTR2AExportToExcel()
        {
			// Awaiting before the modal box yields once to the dispatcher, so the command that
			// started this export finishes its current work before the dialog blocks.
			await Task.Delay(20);
			if (System.Windows.MessageBox.Show("For GSTR-2A Annual Report with GSTIN as a column press yes and For GSTIN wise (Party wise) separate report press No", "GSTR-2A Report Option", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
			{
				AnnualGSTR2ADataGSTNWiseExportToExcelHighVolume();
			}
			else
			{
				AnnualGSTR2ADataExportToExcel();
			}

		}

        #endregion
	}
}
