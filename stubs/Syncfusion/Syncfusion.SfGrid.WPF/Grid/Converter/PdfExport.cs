// Stand-in for the Syncfusion grid's PDF export (PdfExportingOptions, ExportToPdfGrid): the visible
// columns in display order become the header row, each record of the view one row of text.
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Syncfusion.Data;
using Syncfusion.Pdf.Grid;

namespace Syncfusion.UI.Xaml.Grid.Converter
{
    public class PdfExportingOptions
    {
        public bool AutoColumnWidth { get; set; }
        public bool AutoRowHeight { get; set; }
        public bool ExportDetailsView { get; set; }
        public bool ExportAllDetails { get; set; }
        public bool RepeatHeaders { get; set; }
        public bool FitAllColumnsInOnePage { get; set; }
        public bool ExportAllPages { get; set; }
        public bool ExportStackedHeaders { get; set; }
    }

    /// <summary>
    /// The options argument is never read here, unlike Syncfusion, which uses it to size columns
    /// and rows, repeat headers and page the rows.
    /// </summary>
    public static class GridPdfExportExtensions
    {
        public static PdfGrid ExportToPdfGrid(this SfDataGrid grid, ICollectionViewAdv view, PdfExportingOptions options)
        {
            var columns = ((DataGrid)grid).Columns
                .Where(c => c.Visibility == Visibility.Visible)
                .OrderBy(c => c.DisplayIndex)
                .ToList();
            var pdfGrid = new PdfGrid();
            pdfGrid.HeaderRows.Add(columns.Select(GridExcelExportExtensions.HeaderText).ToList());
            foreach (object item in view)
            {
                if (item == CollectionView.NewItemPlaceholder)
                    continue;
                pdfGrid.Rows.Add(columns
                    .Select(c => GridExcelExportExtensions.ReadValue(item, GridExcelExportExtensions.ValuePath(c))?.ToString() ?? string.Empty)
                    .ToList());
            }
            return pdfGrid;
        }
    }
}
