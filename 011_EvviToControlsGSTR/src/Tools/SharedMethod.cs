/*
 * Static handlers for Syncfusion SfDataGrid context menus and grid events. They export a grid to
 * Excel or PDF, open a landscape print preview (optionally with a report header built from XAML
 * text), and add blank rows when pasting, when pressing Down near the end, or when a new row needs
 * empty collections. The context-menu handlers find their grid by going from the clicked MenuItem
 * to its parent ContextMenu and then its PlacementTarget, so they only work on a MenuItem directly
 * inside a ContextMenu placed on an SfDataGrid. The row-adding methods treat ItemsSource as
 * dynamic and create items by reflection from an existing item's type, which needs a parameterless
 * constructor.
 */
using Syncfusion.Pdf;
using Syncfusion.Pdf.Grid;
using Syncfusion.XlsIO;
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using EvviTo.Controls.Common;
using System.Windows.Markup;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.UI.Xaml.Grid.Converter;
using SaveFileDialog = System.Windows.Forms.SaveFileDialog;

namespace EvviTo.Controls.GSTR.Tools
{
    public static class SharedMethod
    {
        #region PublicMethods

        public static void ExportToExcel(object sender, RoutedEventArgs e)
        {
            SfDataGrid grid = ((SfDataGrid)((ContextMenu)((MenuItem)sender).Parent).PlacementTarget);
            // Expands every details view before exporting; the grid stays expanded afterwards,
            // including when the dialog is cancelled.
            grid.ExpandAllDetailsView();

            ExcelExportingOptions excelOptions = new ExcelExportingOptions();
            excelOptions.ExcelVersion = ExcelVersion.Excel2013;
            // Value mode writes the underlying cell values rather than their formatted display
            // text.
            excelOptions.ExportMode = Syncfusion.UI.Xaml.Grid.Converter.ExportMode.Value;
            excelOptions.ExportStackedHeaders = true;
            excelOptions.ExportMergedCells = true;
            excelOptions.ExportAllPages = true;
            excelOptions.AllowOutlining = true;

            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Filter = "Excel Files (*.xlsx)|*.xlsx";

            // Cancelling returns before anything is written; any other dialog result goes on to
            // save.
            if (sfd.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
                return;
            // The export yields an Excel engine, and only its first workbook is saved to the
            // chosen path; the success message follows only if SaveAs does not throw.
            grid.ExportToExcel(grid.View, excelOptions).Excel.Workbooks[0].SaveAs(sfd.FileName);

            MessageBox.Show("Export to Excel Successful");
        }

        public static void ExportToPDF(object sender, RoutedEventArgs e)
        {
            SfDataGrid grid = ((SfDataGrid)((ContextMenu)((MenuItem)sender).Parent).PlacementTarget);
            grid.ExpandAllDetailsView();
            // This flag is left set on the grid after the export.
            grid.AllowResizingColumns = true;

            PdfExportingOptions options = new PdfExportingOptions();
            options.AutoColumnWidth = true;
            options.ExportDetailsView = true;
            options.ExportAllDetails = true;
            options.AutoRowHeight = true;
            options.RepeatHeaders = true;
            options.FitAllColumnsInOnePage = true;
            options.ExportAllPages = true;
            options.ExportStackedHeaders = true;

            PdfDocument document = new PdfDocument();
            // Orientation is set before the page is added so that the page is created in
            // landscape.
            document.PageSettings.Orientation = Syncfusion.Pdf.PdfPageOrientation.Landscape;
            // The page exists before the dialog opens; on cancel the document is simply never
            // saved.
            PdfPage page1 = document.Pages.Add();

            //Initialize  a SaveFileDialog
            SaveFileDialog sfd = new SaveFileDialog();

            sfd.Filter = "PDF Files (*.pdf)|*.pdf";
            if (sfd.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
                return;

            PdfGrid pdfGrid = grid.ExportToPdfGrid(grid.View, options);
            PdfGridLayoutFormat param = new PdfGridLayoutFormat
            {
                Layout = Syncfusion.Pdf.Graphics.PdfLayoutType.Paginate,
                Break = Syncfusion.Pdf.Graphics.PdfLayoutBreakType.FitPage
            };
            // Drawing starts at the top-left corner. With Paginate, rows that do not fit continue
            // on further pages added to the same document.
            pdfGrid.Draw(page1, new System.Drawing.PointF(0, 0), param);
            document.Save(sfd.FileName);

            MessageBox.Show("Export to PDF Successful");
        }

        /// <summary>
        /// Fills each collection-typed property of a newly created row with a new empty
        /// ObservableCollection of the same element type, so the new row starts with a non-null
        /// child collection.
        /// </summary>
        public static void AddNewRowInChildGrid(object sender, AddNewRowInitiatingEventArgs e)
        {
            //Getting Properties of selected Object
            PropertyInfo[] properties = e.NewObject.GetType().GetProperties();
            //Iterating thru properties to check for Observable Collection
            foreach (PropertyInfo item in properties)
            {
                // Matches on PropertyInfo.ToString(), which gives the type and name, e.g.
                // "System.Collections.ObjectModel.ObservableCollection`1[Item] Lines", so the test
                // is textual, not a type check.
                if (item.ToString().Contains("ObservableCollection"))
                {
                    PropertyInfo ppt = e.NewObject.GetType().GetProperty(item.Name);
                    Type eice = typeof(System.Collections.ObjectModel.ObservableCollection<>);
                    Type[] typeArguments = ppt.PropertyType.GetGenericArguments();
                    // Builds the closed generic type from the property's own type arguments, e.g.
                    // ObservableCollection<Item> for the example above.
                    dynamic dd = Activator.CreateInstance(eice.MakeGenericType(typeArguments));
                    ppt.SetValue(e.NewObject, dd);
                }
            }
        }
        public static void SfGrid_GridPasteContent(object sender, GridCopyPasteEventArgs e)
        {
            // Counts newline characters in the clipboard text: "a\tb\nc\td\n" splits into 3 parts,
            // giving 2 rows. An empty clipboard gives 0, and text with no trailing newline counts
            // one line fewer.
            Int32 rowsCount = Regex.Split(Clipboard.GetText(), "\n").Count() - 1;
            SfDataGrid Grid = (SfDataGrid)sender;
            dynamic obj = Grid.ItemsSource;
            // The current item supplies the row type, so a current item must exist.
            Type type = Grid.CurrentItem.GetType();
            for (Int32 i = 0; i < rowsCount; i++)
            {
                // One blank item per counted line is appended to the end of the collection,
                // wherever the current row is.
                dynamic Summery = Activator.CreateInstance(type);
                obj.Add(Summery);
            }
        }
        public async static void OnPreviewSheetClick(object sender, RoutedEventArgs e)
        {
            // The short await lets the click handler return first; the rest then runs back on the
            // UI context.
            await Task.Delay(10);
            SfDataGrid grid = (SfDataGrid)((ContextMenu)((MenuItem)sender).Parent).PlacementTarget;
            grid.PrintSettings.AllowColumnWidthFitToPrintPage = true;
            grid.PrintSettings.AllowPrintByDrawing = true;
            grid.PrintSettings.AllowPrintStyles = true;
            grid.PrintSettings.CanPrintStackedHeaders = true;
            grid.PrintSettings.PrintPageOrientation = PrintOrientation.Landscape;
            grid.PrintSettings.PrintScaleOption = Syncfusion.UI.Xaml.Grid.PrintScaleOptions.FitAllColumnsInOnePage;
            grid.PrintSettings.PrintPageFooterHeight = 0.5;
            grid.PrintSettings.PrintPageMargin = new Thickness(0.25);
            grid.PrintSettings.PrintPageHeaderHeight = 30;
            grid.ShowPrintPreview();
        }

        /// <summary>
        /// Same preview setup, plus a four-line report header (heading, GSTIN, legal name, trade
        /// name) when header details are supplied. When e is null, no header template is assigned
        /// and the header height is left as it was.
        /// </summary>
        public async static void OnPreviewSheetClick(object sender, ReportHeaderDetailsEventArgs e)
        {
            await Task.Delay(10);
            SfDataGrid gstrB2BGrid = (SfDataGrid)((ContextMenu)((MenuItem)sender).Parent).PlacementTarget;
            gstrB2BGrid.PrintSettings.AllowColumnWidthFitToPrintPage = true;
            gstrB2BGrid.PrintSettings.AllowPrintByDrawing = true;
            gstrB2BGrid.PrintSettings.AllowPrintStyles = true;
            gstrB2BGrid.PrintSettings.CanPrintStackedHeaders = true;
            gstrB2BGrid.PrintSettings.PrintPageOrientation = PrintOrientation.Landscape;
            gstrB2BGrid.PrintSettings.PrintScaleOption = PrintScaleOptions.FitAllColumnsInOnePage;
            gstrB2BGrid.PrintSettings.PrintPageFooterHeight = 0.5;
            gstrB2BGrid.PrintSettings.PrintPageMargin = new Thickness(0.25);
            if (e != null)
            {
                gstrB2BGrid.PrintSettings.PrintPageHeaderHeight = 100;

                ParserContext context = null;
                string xaml = string.Empty;
                // Each value is escaped before being placed into {0} to {3}, so characters like <
                // or & or a leading brace cannot break the markup.
                xaml = string.Format(@"<DataTemplate><Grid><Grid.ColumnDefinitions><ColumnDefinition Width=""100""/><ColumnDefinition Width=""Auto""/></Grid.ColumnDefinitions><Grid.RowDefinitions><RowDefinition Height=""Auto""/> <RowDefinition Height=""Auto""/><RowDefinition Height=""Auto""/><RowDefinition Height=""Auto""/></Grid.RowDefinitions><TextBlock Grid.Row=""0"" Grid.Column=""0"" Grid.ColumnSpan=""2"" Text=""{0}""  FontSize=""18""  FontWeight=""Bold""   HorizontalAlignment=""Center""/><TextBlock Grid.Row=""1"" Grid.Column=""0"" Text=""GSTIN: "" FontSize=""14""  FontWeight=""Bold""  HorizontalAlignment=""Left""></TextBlock><TextBlock Grid.Row=""1"" Grid.Column=""1"" Text=""{1}"" FontSize=""14""  FontWeight=""Bold""  HorizontalAlignment=""Left""></TextBlock><TextBlock Grid.Row=""2"" Grid.Column=""0"" Text=""Legal Name :"" FontSize=""14""  FontWeight=""Bold""  HorizontalAlignment=""Left""></TextBlock><TextBlock Grid.Row=""2"" Grid.Column=""1"" Text=""{2}"" FontSize=""14""  FontWeight=""Bold""  HorizontalAlignment=""Left""></TextBlock><TextBlock Grid.Row=""3"" Grid.Column=""0"" Text=""Trade Name""  FontSize=""14""  FontWeight=""Bold""  HorizontalAlignment=""Left""></TextBlock><TextBlock Grid.Row=""3"" Grid.Column=""1"" Text=""{3}"" FontSize=""14""  FontWeight=""Bold""  HorizontalAlignment=""Left""></TextBlock></Grid></DataTemplate>", EscapeXamlText(e.ReportHeading), EscapeXamlText(e.GSTIN), EscapeXamlText(e.TaxpayerName), EscapeXamlText(e.TradeName));
                // ASCII encoding turns any non-ASCII character in the header values into '?'.
                MemoryStream xamlInMemory = new MemoryStream(Encoding.ASCII.GetBytes(xaml));
                context = new ParserContext();
                // The XAML string declares no namespaces, so the default and x prefixes are mapped
                // here for the parser.
                context.XmlnsDictionary.Add("", "http://schemas.microsoft.com/winfx/2006/xaml/presentation");
                context.XmlnsDictionary.Add("x", "http://schemas.microsoft.com/winfx/2006/xaml");
                DataTemplate dataTemplate = (DataTemplate)XamlReader.Load(xamlInMemory, context);
                gstrB2BGrid.PrintSettings.PrintPageHeaderTemplate = dataTemplate;
            }
            gstrB2BGrid.ShowPrintPreview();
        }

        /// <summary>
        /// Runs when a cell becomes current and adds a blank row only if the Down key is held at
        /// that moment.
        /// </summary>
        public static void AddRowOnKeyDown(object sender, CurrentCellActivatedEventArgs args)
        {
            // Checking for Down Key.
            if (Keyboard.IsKeyDown(Key.Down))
            {
                SfDataGrid Grid = (SfDataGrid)sender;
                dynamic item = Grid.ItemsSource;
                // Condition to check whether is last row or empty row.
                if ((Grid.SelectedIndex >= item.Count - 2))
                {
                    dynamic obj1 = Activator.CreateInstance(Grid.SelectedItem.GetType());
                    // Add the new instance to the underlying collection.
                    item.Add(obj1);
                }
            }
        }
        #endregion
        #region Gstr2a
        /// <summary>
        /// Returns a financial-year label for a year starting in April. For example, 10 May 2023
        /// gives "2023-2024" and 1 Feb 2024 gives "2023-2024". A null date fails both month tests
        /// and yields "-".
        /// </summary>
        public static string GetFYFromDocDate(DateTime? docDate)
        {
            return ((docDate?.Month >= 4) && (docDate?.Month <= 12)) ? (docDate?.Year.ToString() + "-" + (docDate?.Year + 1).ToString()) : ((docDate?.Year - 1).ToString() + "-" + docDate?.Year.ToString());
        }
        #endregion

        /// <summary>
        /// Prepares a value for use as literal XAML attribute text. A null value becomes an empty
        /// string and is returned unchanged.
        /// </summary>
        private static string EscapeXamlText(object value)
        {
            string text = Convert.ToString(value);
            if (string.IsNullOrEmpty(text))
                return text;
            // Replaces <, >, &, " and ' with XML entities.
            text = SecurityElement.Escape(text);
            // A leading "{" would be read as a markup extension, so "{}" is prefixed: "{x}"
            // becomes "{}{x}".
            return text.StartsWith("{") ? "{}" + text : text;
        }
    }
}
