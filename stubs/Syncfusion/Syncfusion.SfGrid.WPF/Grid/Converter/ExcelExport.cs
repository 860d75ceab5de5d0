// Stand-in for Syncfusion.UI.Xaml.Grid.Converter's Excel export of SfDataGrid: writes the header row
// and the rows of the grid's view into a new XlsIO workbook (ClosedXML underneath), and lets handlers
// restyle header and data cells as they are written.
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using ClosedXML.Excel;
using Syncfusion.Data;
using Syncfusion.XlsIO;

namespace Syncfusion.UI.Xaml.Grid.Converter
{
    public enum ExportCellType
    {
        HeaderCell,
        StackedHeaderCell
    }

    /// <summary>Value writes each cell's value as it is (numbers as numbers).</summary>
    public enum ExportMode
    {
        Value,
        /// <summary>As Value.</summary>
        Default = Value
    }

    public delegate void GridExcelExportingEventHandler(object sender, GridExcelExportingEventArgs e);

    public delegate void GridCellExcelExportingEventHandler(object sender, GridCellExcelExportingEventArgs e);

    public class ExcelExportingOptions
    {
        public ExcelExportingOptions()
        {
            ExcelVersion = ExcelVersion.Excel2007;
        }

        public ExcelVersion ExcelVersion { get; set; }
        public ExportMode ExportMode { get; set; }
        public bool ExportAllPages { get; set; }
        public bool ExportStackedHeaders { get; set; }
        public bool ExportMergedCells { get; set; }
        public bool AllowOutlining { get; set; }

        /// <summary>Called for each header cell before it is styled.</summary>
        public GridExcelExportingEventHandler ExportingEventHandler { get; set; }

        /// <summary>Called for each cell after it is written.</summary>
        public GridCellExcelExportingEventHandler CellsExportingEventHandler { get; set; }
    }

    /// <summary>Brushes a handler picks for an exported cell.</summary>
    public class ExportCellStyle
    {
        public Brush BackGroundBrush { get; set; }
        public Brush ForeGroundBrush { get; set; }
    }

    public class GridExcelExportingEventArgs : System.EventArgs
    {
        internal GridExcelExportingEventArgs(ExportCellType cellType)
        {
            CellType = cellType;
            CellStyle = new ExportCellStyle();
        }

        public ExportCellType CellType { get; }

        public ExportCellStyle CellStyle { get; }

        /// <summary>Set by the handler so that CellStyle replaces the default header style.</summary>
        public bool Handled { get; set; }
    }

    public class GridCellExcelExportingEventArgs : System.EventArgs
    {
        internal GridCellExcelExportingEventArgs(object nodeEntry, IRange range)
        {
            NodeEntry = nodeEntry;
            Range = range;
        }

        /// <summary>The RecordEntry of the row being written.</summary>
        public object NodeEntry { get; }

        /// <summary>The cell written.</summary>
        public IRange Range { get; }
    }

    public static class GridExcelExportExtensions
    {
        /// <summary>
        /// Exports the visible columns (in display order) and the rows of the view to the first
        /// sheet of a new workbook: one header row, then one row per record.
        /// </summary>
        public static ExcelEngine ExportToExcel(this SfDataGrid grid, ICollectionViewAdv view, ExcelExportingOptions options)
        {
            var engine = new ExcelEngine();
            IWorkbook workbook = engine.Excel.Workbooks.Create(1);
            workbook.Version = options.ExcelVersion;
            IWorksheet sheet = workbook.Worksheets[0];

            var columns = ((DataGrid)grid).Columns
                .Where(c => c.Visibility == Visibility.Visible)
                .OrderBy(c => c.DisplayIndex)
                .ToList();

            for (int col = 0; col < columns.Count; col++)
            {
                IRange cell = sheet.Range[1, col + 1];
                cell.Text = HeaderText(columns[col]);
                var args = new GridExcelExportingEventArgs(ExportCellType.HeaderCell);
                options.ExportingEventHandler?.Invoke(grid, args);
                var xl = ((Range)cell).XLRange;
                if (args.Handled)
                {
                    if (args.CellStyle.BackGroundBrush is SolidColorBrush back)
                        xl.Style.Fill.BackgroundColor = XLColor.FromArgb(back.Color.A, back.Color.R, back.Color.G, back.Color.B);
                    if (args.CellStyle.ForeGroundBrush is SolidColorBrush fore)
                        xl.Style.Font.FontColor = XLColor.FromArgb(fore.Color.A, fore.Color.R, fore.Color.G, fore.Color.B);
                }
                else
                {
                    xl.Style.Font.Bold = true;
                }
            }

            int row = 2;
            foreach (object item in view)
            {
                if (item == CollectionView.NewItemPlaceholder)
                    continue;
                var entry = new RecordEntry(item);
                for (int col = 0; col < columns.Count; col++)
                {
                    IRange cell = sheet.Range[row, col + 1];
                    object value = ReadValue(item, ValuePath(columns[col]));
                    if (value != null)
                        cell.Value2 = value;
                    options.CellsExportingEventHandler?.Invoke(grid, new GridCellExcelExportingEventArgs(entry, cell));
                }
                row++;
            }
            return engine;
        }

        internal static string HeaderText(DataGridColumn column)
        {
            return column.Header?.ToString() ?? ValuePath(column) ?? string.Empty;
        }

        internal static string ValuePath(DataGridColumn column)
        {
            if (column is GridColumn gridColumn && gridColumn.MappingName != null)
                return gridColumn.MappingName;
            if (column is DataGridBoundColumn bound && bound.Binding is Binding binding && binding.Path != null)
                return binding.Path.Path;
            return column.SortMemberPath;
        }

        /// <summary>Follows a dotted property path; works for plain objects and DataRowView rows.</summary>
        internal static object ReadValue(object item, string path)
        {
            if (string.IsNullOrEmpty(path))
                return null;
            object value = item;
            foreach (string name in path.Split('.'))
            {
                if (value == null)
                    return null;
                PropertyDescriptor property = TypeDescriptor.GetProperties(value)[name];
                if (property == null)
                    return null;
                value = property.GetValue(value);
            }
            return value;
        }
    }
}
