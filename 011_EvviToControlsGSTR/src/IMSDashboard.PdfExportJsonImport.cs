/*
 * Gives the IMS dashboard three actions: previewing and exporting to PDF the grid a context menu
 * was opened on, and importing an IMS JSON file. The import builds a new model from the file's
 * sections and keeps the current dashboard's summary counts. It then replaces the stored record
 * for this client and saves it, raising the save events around the write. Each handler catches its
 * own exceptions and logs them, so failures never reach the caller.
 */
using Syncfusion.Pdf.Grid;
using Syncfusion.UI.Xaml.Grid.Converter;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.Entity;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using EvviTo.API;
using EvviTo.Controls.GSTR.Tools;
using EvviTo.Core;
using EvviTo.JsonModels;
using Json = Newtonsoft.Json.JsonConvert;

namespace EvviTo.Controls.GSTR
{
  public partial class IMSDashboard : ApiUCBase
  {
    private async void OnPreviewSheetClick(object sender, RoutedEventArgs e)
    {
      try
      {
        // Yields for about 10 ms before the rest of the handler runs; the code after it resumes on
        // the same context.
        await Task.Delay(10);
        // Finds the grid by walking MenuItem to ContextMenu to PlacementTarget; if the menu sits
        // on anything other than an SfDataGrid the cast throws and the catch below logs it.
        Syncfusion.UI.Xaml.Grid.SfDataGrid grid = (Syncfusion.UI.Xaml.Grid.SfDataGrid) ((ContextMenu) ((MenuItem) sender).Parent).PlacementTarget;
        // The heading takes the grid's Tag, so a Tag of "B2B" gives "IMS - B2B", and a null Tag
        // gives "IMS - ".
        SharedMethod.OnPreviewSheetClick(sender, new ReportHeaderDetailsEventArgs()
        {
          ReportHeading = string.Format("IMS - {0}", grid?.Tag ?? ""),
          GSTIN = GSTIN,
          TaxpayerName = TaxPayerName,
          TradeName = TradeName
        });
      }
      catch (Exception ex)
      {
        Logger.Error(ex);
      }
    }

    private void OnExportToPDFClick(object sender, RoutedEventArgs e)
    {
      try
      {
        // Uses the same menu-to-grid lookup as the preview handler, so the same cast rules apply.
        ContextMenu parent = (ContextMenu) ((MenuItem) sender).Parent;
        Syncfusion.UI.Xaml.Grid.SfDataGrid placementTarget = (Syncfusion.UI.Xaml.Grid.SfDataGrid) parent.PlacementTarget;
        // Expands every details view on the on-screen grid, which stays expanded after the export
        // finishes.
        placementTarget.ExpandAllDetailsView();
        placementTarget.AllowResizingColumns = true;
        PdfExportingOptions exportingOptions = new PdfExportingOptions();
        exportingOptions.AutoColumnWidth = true;
        exportingOptions.ExportDetailsView = true;
        exportingOptions.ExportAllDetails = true;
        exportingOptions.AutoRowHeight = true;
        exportingOptions.RepeatHeaders = true;
        exportingOptions.FitAllColumnsInOnePage = true;
        exportingOptions.ExportAllPages = true;
        exportingOptions.ExportStackedHeaders = true;
        // The document and its first landscape page are created before the dialog opens; on Cancel
        // they are dropped without being saved.
        Syncfusion.Pdf.PdfDocument document1 = new Syncfusion.Pdf.PdfDocument();
        document1.PageSettings.Orientation = Syncfusion.Pdf.PdfPageOrientation.Landscape;
        Syncfusion.Pdf.PdfPage page = document1.Pages.Add();
        System.Windows.Forms.SaveFileDialog saveFileDialog = new System.Windows.Forms.SaveFileDialog();
        saveFileDialog.Filter = "PDF Files (*.pdf)|*.pdf";
        if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
          return;
        // Builds the PDF grid from the grid's current View using the options set above.
        PdfGrid pdfGrid = placementTarget.ExportToPdfGrid(placementTarget.View, exportingOptions);
        PdfGridLayoutFormat gridLayoutFormat = new PdfGridLayoutFormat();
        // Paginate with FitPage lets the grid flow onto new pages when it is too long for the
        // first page.
        gridLayoutFormat.Layout = Syncfusion.Pdf.Graphics.PdfLayoutType.Paginate;
        gridLayoutFormat.Break = Syncfusion.Pdf.Graphics.PdfLayoutBreakType.FitPage;
        PdfGridLayoutFormat format = gridLayoutFormat;
        pdfGrid.Draw(page, new System.Drawing.PointF(), format);
        document1.Save(saveFileDialog.FileName);
        System.Windows.MessageBox.Show("Export to PDF Successful");
      }
      catch (Exception ex)
      {
        // Failures are only logged, so the user gets no message when the export fails.
        Logger.Error(ex);
      }
    }

    private async void btnImportJson_Click(object sender, RoutedEventArgs e)
    {
      try
      {
        System.Windows.Forms.OpenFileDialog openFileDialog = new System.Windows.Forms.OpenFileDialog();
        openFileDialog.Filter = "Json File(*.json) | *.json";
        openFileDialog.Title = "Select IMS Json File For Import";
        if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
          return;
        // Reads and deserializes the whole file at once; a null result or a missing rtin falls
        // through the ?? into the GSTIN comparison below.
        IMSJson dsGetImsJson = Json.DeserializeObject<IMSJson>(File.ReadAllText(openFileDialog.FileName), APITools.jsonSettings);
        // The comparison is exact and case-sensitive, so a GSTIN that differs only in letter case
        // is rejected.
        if ((dsGetImsJson?.rtin ?? "") != GSTIN)
        {
          System.Windows.MessageBox.Show("GSTIN present in Json file not match with TaxPayer GSTIN.");
        }
        else
        {
          MessageBoxResult num2 = System.Windows.MessageBox.Show("This will delete the current data and import the data from json file that you want to import. Do you want to continue?", "Import Json File", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No);
          // Only an explicit No stops the import; No is also the dialog's default button.
          if (num2 == MessageBoxResult.No)
            return;
          // The new model uses IMSType "IN" and TaxPayerID, the same values the lookup for the old
          // record filters on further down.
          IMSModel dsGetIms = new IMSModel();
          dsGetIms.FilingPeriod = "";
          dsGetIms.GSTIN = GSTIN;
          dsGetIms.IMSType = "IN";
          dsGetIms.ClientId = TaxPayerID;
          // When deserialization returns null, nothing is imported and no message is shown.
          if (dsGetImsJson != null)
          {
            // Each extractor reads one section of the JSON and fills the matching part of the new
            // model; all of them receive the same pair of objects.
            IMSTool.ExtractB2BFromJSon(dsGetImsJson, dsGetIms);
            IMSTool.ExtractB2BAFromJSon(dsGetImsJson, dsGetIms);
            IMSTool.ExtractB2BCNFromJSon(dsGetImsJson, dsGetIms);
            IMSTool.ExtractB2BCNAFromJSon(dsGetImsJson, dsGetIms);
            IMSTool.ExtractB2BDNFromJSon(dsGetImsJson, dsGetIms);
            IMSTool.ExtractB2BDNAFromJSon(dsGetImsJson, dsGetIms);
            IMSTool.ExtractEcomFromJSon(dsGetImsJson, dsGetIms);
            IMSTool.ExtractEcomaFromJSon(dsGetImsJson, dsGetIms);
            IMSTool.ExtractIMPGFromJSon(dsGetImsJson, dsGetIms);
            IMSTool.ExtractIMPGAFromJSon(dsGetImsJson, dsGetIms);
            IMSTool.ExtractIMPGSezFromJSon(dsGetImsJson, dsGetIms);
            IMSTool.ExtractIMPGSezaFromJSon(dsGetImsJson, dsGetIms);
            // The counts and summary rows below come from the current DataSource, not from the
            // file, so DataSource must not be null here. Each row is copied into a new detail
            // object, so the new model does not share rows with the old one.
            dsGetIms.AllOtherItcCount = DataSource.AllOtherItcCount;
            dsGetIms.AllOtherItcSummary = new ObservableCollection<IMSModel.AllOtherItcSummaryDetail>();
            if (DataSource.AllOtherItcSummary != null)
            {
              foreach (IMSModel.AllOtherItcSummaryDetail otherItcSummary in DataSource.AllOtherItcSummary)
                dsGetIms.AllOtherItcSummary.Add(new IMSModel.AllOtherItcSummaryDetail()
                {
                  AcceptedCount = otherItcSummary.AcceptedCount,
                  Heading = otherItcSummary.Heading,
                  NoActionCount = otherItcSummary.NoActionCount,
                  PendingCount = otherItcSummary.PendingCount,
                  RejectedCount = otherItcSummary.RejectedCount,
                  SecName = otherItcSummary.SecName
                });
            }
            dsGetIms.InwardSuppFromIsdCount = DataSource.InwardSuppFromIsdCount;
            dsGetIms.InwardSuppIsdSummary = new ObservableCollection<IMSModel.InwardSuppIsdSummaryDetail>();
            if (DataSource.InwardSuppIsdSummary != null)
            {
              foreach (IMSModel.InwardSuppIsdSummaryDetail isdSummaryDetail in DataSource.InwardSuppIsdSummary)
                dsGetIms.InwardSuppIsdSummary.Add(new IMSModel.InwardSuppIsdSummaryDetail()
                {
                  AcceptedCount = isdSummaryDetail.AcceptedCount,
                  Heading = isdSummaryDetail.Heading,
                  NoActionCount = isdSummaryDetail.NoActionCount,
                  PendingCount = isdSummaryDetail.PendingCount,
                  RejectedCount = isdSummaryDetail.RejectedCount,
                  SecName = isdSummaryDetail.SecName
                });
            }
            dsGetIms.ImpgCount = DataSource.ImpgCount;
            dsGetIms.ImpgSummary = new ObservableCollection<IMSModel.ImpgSummaryDetail>();
            if (DataSource.ImpgSummary != null)
            {
              foreach (IMSModel.ImpgSummaryDetail impgSummaryDetail in DataSource.ImpgSummary)
                dsGetIms.ImpgSummary.Add(new IMSModel.ImpgSummaryDetail()
                {
                  AcceptedCount = impgSummaryDetail.AcceptedCount,
                  Heading = impgSummaryDetail.Heading,
                  NoActionCount = impgSummaryDetail.NoActionCount,
                  PendingCount = impgSummaryDetail.PendingCount,
                  RejectedCount = impgSummaryDetail.RejectedCount,
                  SecName = impgSummaryDetail.SecName
                });
            }
            // Only the first stored record for this client with type "IN" is looked up and marked
            // for removal in the context.
            IMSModel iMSModel = await DatabaseContext.dbImsMain.Where(s => s.ClientId == TaxPayerID && s.IMSType == "IN").FirstOrDefaultAsync();
            if (iMSModel != null)
              DatabaseContext.dbImsMain.Remove(iMSModel);
            // DataSource is replaced before it is attached as Added, so the save writes the
            // imported model.
            DataSource = dsGetIms;
            DatabaseContext.Entry(DataSource).State = EntityState.Added;
            // Both events are raised with null arguments; if SaveIMSData throws, SaveDataCompleted
            // is not raised and the success message is skipped.
            SaveDataBegin?.Invoke(this, null);
            await SaveIMSData();
            SaveDataCompleted?.Invoke(this, null);
            // Schedules are marked from the new model only after the save has completed.
            MarkSchedulesWithData(DataSource);
            System.Windows.MessageBox.Show("Imported Successfully");
          }
        }
      }
      catch (Exception ex)
      {
        // Database and other failures are logged through DBError, which also receives the
        // ProgressPanel.
        Logger.DBError(ex, ProgressPanel);
      }
    }
  }
}
