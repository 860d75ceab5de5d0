/*
 * Context-menu handlers for the Syncfusion data grids in the return file report view. Each handler
 * finds its grid the same way: the sender is a menu item, its parent is the ContextMenu, and that
 * menu's PlacementTarget is the grid it opened on. Because of this, one shared menu can serve any
 * number of grids. The handlers let the user print-preview a grid under a title taken from its
 * Tag, export it to an .xlsx file, hide the current column and show all columns again.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Data;
using System.IO;
using System.ServiceModel;
using Caliburn.Micro;
using Syncfusion.XlsIO;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.UI.Xaml.Grid.Converter;
using System.Windows.Controls.Primitives;
using EvviTo.Controls;
using EvviTo.Controls.Common;
using System.ComponentModel.Composition;
using System.Text;


namespace EvviTo
{
    /// <summary>
    /// Interaction logic for ReturnFileReportView.xaml
    /// </summary>
 
    public partial class ReturnFileReportView : System.Windows.Controls.UserControl
    {
        public ReturnFileReportView()
        {
            InitializeComponent();
        }


        public void OnPreviewSheetClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // Every cast here throws if the menu is not attached to an SfDataGrid, so the
                // handler returns from the catch before any settings are touched.
                SfDataGrid dataGrid = (SfDataGrid)((ContextMenu)((MenuItem)sender).Parent).PlacementTarget;
                if (dataGrid == null)
                {
                    return;
                }

                // Each preview is given a new PrintSettings object, so values from an earlier
                // preview of the same grid do not carry over.
                dataGrid.PrintSettings = new Syncfusion.UI.Xaml.Grid.PrintSettings();
                dataGrid.PrintSettings.PrintScaleOption = PrintScaleOptions.FitAllColumnsonOnePage;
                dataGrid.PrintSettings.AllowPrintStyles = true;
                dataGrid.PrintSettings.PrintPageOrientation = PrintOrientation.Landscape;
                dataGrid.PrintSettings.PrintPageFooterHeight = 0.5;
                dataGrid.PrintSettings.CanPrintStackedHeaders = true;
                dataGrid.PrintSettings.PrintPageMargin = new Thickness(0.25);
                // The 60-unit header height leaves room for the 18-point title template that is
                // built below.
                dataGrid.PrintSettings.PrintPageHeaderHeight = 60;

                ParserContext parserContext = null;
                string dataTemplate = string.Empty;

                // The grid's Tag becomes the title text through string.Format. For example, a Tag
                // of "GSTR-3B" gives a bold centred heading "GSTR-3B", and a null Tag gives an
                // empty heading.
                dataTemplate = string.Format(@"<DataTemplate>
                                            <TextBlock Grid.Row=""0"" Grid.Column=""0"" Grid.ColumnSpan=""2""
                                                        Text=""{0}""  FontSize=""18""  FontWeight=""Bold""   HorizontalAlignment=""Center""/>
                                            </DataTemplate>", dataGrid.Tag);

                var px = new System.IO.MemoryStream(Encoding.ASCII.GetBytes(dataTemplate));
                parserContext = new System.Windows.Markup.ParserContext();
                // The template string declares no xmlns, so the default WPF namespace and the x
                // prefix are registered here. This lets XamlReader resolve DataTemplate and
                // TextBlock.
                parserContext.XmlnsDictionary.Add("", "http://schemas.microsoft.com/winfx/2006/xaml/presentation");
                parserContext.XmlnsDictionary.Add("x", "http://schemas.microsoft.com/winfx/2006/xaml");
                var datatemplate = (DataTemplate)XamlReader.Load(px, parserContext);

                dataGrid.PrintSettings.PrintPageHeaderTemplate =datatemplate;
                // The preview opens only after the header template is assigned, so the title shows
                // on every printed page.
                dataGrid.ShowPrintPreview();


            }
            catch
            {

            }
        }

        private void OnExportToExcelClick(object sender, RoutedEventArgs e)
        {
            try
            {
                SfDataGrid dataGrid = (SfDataGrid)((ContextMenu)((MenuItem)sender).Parent).PlacementTarget;
                // Detail views are expanded before export so their rows are in the grid when
                // ExportToExcel runs; AllowOutlining groups them in the sheet.
                dataGrid.ExpandAllDetailsView();
                ExcelExportingOptions exportingOptions = new ExcelExportingOptions();
                exportingOptions.ExcelVersion = ExcelVersion.Excel2007;
                exportingOptions.ExportMode = ExportMode.Value;
                exportingOptions.ExportStackedHeaders = true;
                exportingOptions.ExportMergedCells = true;
                exportingOptions.ExportAllPages = true;
                exportingOptions.AllowOutlining = true;
                System.Windows.Forms.SaveFileDialog sfd = new System.Windows.Forms.SaveFileDialog();
                sfd.Filter = "Excel Files (*.xlsx)|*.xlsx";
                // A cancelled dialog returns before any export work starts, so no workbook is
                // built.
                if (sfd.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
                {
                    return;
                }
                var excelEngine = dataGrid.ExportToExcel(dataGrid.View, exportingOptions);

                var workBooks = excelEngine.Excel.Workbooks;
                // The workbook built by the export is written to the path the user chose, and the
                // result or the exception message is reported in a message box.
                workBooks[0].SaveAs(sfd.FileName);
                System.Windows.MessageBox.Show("Export to Excel Successful");


            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show("Export to Excel failed: " + ex.Message);
            }
        }

        void OnHideColumnClick(object sender, RoutedEventArgs e)
        {
            try
            {
                SfDataGrid dataGrid = (SfDataGrid)((ContextMenu)((MenuItem)sender).Parent).PlacementTarget;
                // This hides the column that holds the grid's current cell.
                dataGrid.CurrentColumn.IsHidden = true;

            }
            catch
            {

            }
        }

        void OnUnhideColumnClick(object sender, RoutedEventArgs e)
        {
            try
            {
                SfDataGrid dataGrid = (SfDataGrid)((ContextMenu)((MenuItem)sender).Parent).PlacementTarget;
                // Every column is made visible, including columns hidden by any means and not only
                // those hidden through the menu.
                foreach (GridColumn col in dataGrid.Columns)
                {
                    col.IsHidden = false;
                }
            }

            catch (Exception ex)
            {

            }
        }
    }
}
