// Stand-in for Syncfusion.XlsIO workbooks and worksheets (IWorkbook, IWorksheets, IWorksheet,
// IAutoFilters, the export of a range as a DataTable), handing on to a ClosedXML workbook.
using System.IO;
using System.Linq;
using ClosedXML.Excel;

namespace Syncfusion.XlsIO
{
    public partial interface IWorkbook
    {
        IWorksheets Worksheets { get; }

        /// <summary>The version the workbook is saved as. ClosedXML writes only the xlsx format,
        /// so a workbook set to Excel97to2003 is still written as xlsx content.</summary>
        ExcelVersion Version { get; set; }

        void SaveAs(Stream stream);

        void SaveAs(string fileName);

        void Close();
    }

    public partial interface IWorksheets
    {
        IWorksheet this[int index] { get; }
    }

    public partial interface IWorksheet
    {
        /// <summary>The whole sheet; index it by address, e.g. Range["B2"].</summary>
        IRange Range { get; }

        /// <summary>The block from the first to the last used cell.</summary>
        IRange UsedRange { get; }

        IAutoFilters AutoFilters { get; }

        /// <summary>The range's cells as a table: with ColumnNames its first row names the columns.</summary>
        System.Data.DataTable ExportDataTable(IRange range, ExcelExportDataTableOptions options);
    }

    [System.Flags]
    public enum ExcelExportDataTableOptions
    {
        None = 0,
        ColumnNames = 1,
        ComputedFormulaValues = 2
    }

    public interface IAutoFilters
    {
        /// <summary>Setting it turns on the filter buttons over the range.</summary>
        IRange FilterRange { get; set; }
    }

    internal partial class Workbook : IWorkbook, IWorksheets
    {
        private XLWorkbook xl;

        internal Workbook(XLWorkbook xl, ExcelVersion version)
        {
            this.xl = xl;
            Version = version;
        }

        public IWorksheets Worksheets
        {
            get { return this; }
        }

        public IWorksheet this[int index]
        {
            get { return new Worksheet(xl.Worksheet(index + 1)); }
        }

        public ExcelVersion Version { get; set; }

        public void SaveAs(Stream stream)
        {
            xl.SaveAs(stream);
        }

        public void SaveAs(string fileName)
        {
            // Through a stream, so the file name's extension (.xls too) is kept as given.
            using (var stream = File.Create(fileName))
                xl.SaveAs(stream);
        }

        public void Close()
        {
            if (xl != null)
                xl.Dispose();
            xl = null;
        }
    }

    internal partial class Worksheet : IWorksheet, IAutoFilters
    {
        private readonly IXLWorksheet sheet;

        internal Worksheet(IXLWorksheet sheet)
        {
            this.sheet = sheet;
        }

        public IRange Range
        {
            get { return new Range(sheet, null); }
        }

        public IRange UsedRange
        {
            get { return new Range(sheet, sheet.RangeUsed() ?? sheet.Range("A1")); }
        }

        public IAutoFilters AutoFilters
        {
            get { return this; }
        }

        public System.Data.DataTable ExportDataTable(IRange range, ExcelExportDataTableOptions options)
        {
            var table = new System.Data.DataTable(sheet.Name);
            var xl = ((Range)range).XLRange ?? sheet.RangeUsed();
            if (xl == null)
                return table;
            var rows = xl.Rows().ToList();
            int first = 0;
            int columns = xl.ColumnCount();
            for (int c = 1; c <= columns; c++)
            {
                string name = (options & ExcelExportDataTableOptions.ColumnNames) != 0 && rows.Count > 0
                    ? rows[0].Cell(c).GetString() : "Column" + c;
                if (string.IsNullOrEmpty(name) || table.Columns.Contains(name))
                    name = "Column" + c;
                table.Columns.Add(name, typeof(object));
            }
            if ((options & ExcelExportDataTableOptions.ColumnNames) != 0)
                first = 1;
            for (int r = first; r < rows.Count; r++)
            {
                var values = new object[columns];
                for (int c = 1; c <= columns; c++)
                {
                    var cell = rows[r].Cell(c);
                    // A formula cell gives its computed value; an empty cell gives DBNull.
                    var value = cell.Value;
                    values[c - 1] = cell.IsEmpty() ? System.DBNull.Value
                        : value.IsNumber ? value.GetNumber()
                        : value.IsBoolean ? value.GetBoolean()
                        : value.IsDateTime ? value.GetDateTime()
                        : (object)value.ToString();
                }
                table.Rows.Add(values);
            }
            return table;
        }

        public IRange FilterRange
        {
            get
            {
                var filter = sheet.AutoFilter;
                return filter != null && filter.IsEnabled ? new Range(sheet, filter.Range) : null;
            }
            set
            {
                if (value == null)
                    sheet.AutoFilter.Clear();
                else
                    ((Range)value).XLRange.SetAutoFilter();
            }
        }
    }
}
