// Stand-in for Syncfusion.XlsIO: formulas, merging, columns and their width, number format, fill and font colour, font,
// alignment, wrapping and borders of a range, the sheet's name and columns, a cell's value by row and
// column, a DataTable written onto a sheet, a worksheet by name, the worksheets in turn, and closing a
// workbook with or without saving, handing on to ClosedXML.
using System.Data;
using System.Linq;
using ClosedXML.Excel;

namespace Syncfusion.XlsIO
{
    public enum ExcelVAlign
    {
        VAlignTop,
        VAlignCenter,
        VAlignBottom
    }

    public enum ExcelBordersIndex
    {
        EdgeLeft,
        EdgeTop,
        EdgeBottom,
        EdgeRight
    }

    public enum ExcelLineStyle
    {
        None,
        Thin,
        Medium,
        Thick
    }

    public interface IBorder
    {
        ExcelLineStyle LineStyle { get; set; }
    }

    public interface IBorders
    {
        IBorder this[ExcelBordersIndex index] { get; }
    }

    public partial interface IRange
    {
        /// <summary>Writes a formula such as "=SUM(B7:M7)" into every cell of the range.</summary>
        string Formula { get; set; }

        string NumberFormat { get; set; }

        /// <summary>Values written later keep their text as it is (the range is formatted as text).</summary>
        bool IsStringsPreserved { get; set; }

        ExcelVAlign VerticalAlignment { get; set; }

        /// <summary>Width of the range's columns, in characters.</summary>
        double ColumnWidth { get; set; }

        /// <summary>The range's columns, each a range of its own.</summary>
        IRange[] Columns { get; }

        void Merge();

        void AutofitColumns();
    }

    public partial interface IStyle
    {
        /// <summary>Fill colour.</summary>
        System.Drawing.Color Color { get; set; }

        ExcelHAlign HorizontalAlignment { get; set; }

        ExcelVAlign VerticalAlignment { get; set; }

        bool WrapText { get; set; }

        IBorders Borders { get; }
    }

    public partial interface IFont
    {
        bool Bold { get; set; }

        double Size { get; set; }

        System.Drawing.Color RGBColor { get; set; }

        string FontName { get; set; }
    }

    internal partial class Range : IBorders
    {
        /// <summary>
        /// The getter returns the first cell's formula as ClosedXML keeps it, with no leading '=',
        /// whereas XlsIO returns it with the '='. The setter strips any leading '=' before writing.
        /// </summary>
        public string Formula
        {
            get { return XLRange.FirstCell().FormulaA1; }
            set { XLRange.FormulaA1 = (value ?? "").TrimStart('='); }
        }

        public string NumberFormat
        {
            get { return XLRange.Style.NumberFormat.Format; }
            set { XLRange.Style.NumberFormat.Format = value; }
        }

        public bool IsStringsPreserved
        {
            get { return XLRange.Style.NumberFormat.Format == "@"; }
            set { if (value) XLRange.Style.NumberFormat.Format = "@"; }
        }

        public ExcelVAlign VerticalAlignment
        {
            get
            {
                switch (XLRange.Style.Alignment.Vertical)
                {
                    case XLAlignmentVerticalValues.Top: return ExcelVAlign.VAlignTop;
                    case XLAlignmentVerticalValues.Center: return ExcelVAlign.VAlignCenter;
                    default: return ExcelVAlign.VAlignBottom;
                }
            }
            set
            {
                XLRange.Style.Alignment.Vertical = value == ExcelVAlign.VAlignTop ? XLAlignmentVerticalValues.Top
                    : value == ExcelVAlign.VAlignCenter ? XLAlignmentVerticalValues.Center : XLAlignmentVerticalValues.Bottom;
            }
        }

        public double ColumnWidth
        {
            get { return XLRange.FirstColumn().WorksheetColumn().Width; }
            set
            {
                foreach (var column in XLRange.Columns())
                    column.WorksheetColumn().Width = value;
            }
        }

        public IRange[] Columns
        {
            get { return XLRange.Columns().Select(c => (IRange)new Range(sheet, c.AsRange())).ToArray(); }
        }

        public void Merge()
        {
            XLRange.Merge();
        }

        public void AutofitColumns()
        {
            XLRange.Worksheet.Columns(XLRange.RangeAddress.FirstAddress.ColumnNumber, XLRange.RangeAddress.LastAddress.ColumnNumber).AdjustToContents();
        }

        System.Drawing.Color IStyle.Color
        {
            get { return XLRange.Style.Fill.BackgroundColor.Color; }
            set { XLRange.Style.Fill.BackgroundColor = XLColor.FromColor(value); }
        }

        public bool WrapText
        {
            get { return XLRange.Style.Alignment.WrapText; }
            set { XLRange.Style.Alignment.WrapText = value; }
        }

        public IBorders Borders
        {
            get { return this; }
        }

        public IBorder this[ExcelBordersIndex index]
        {
            get { return new Border(XLRange, index); }
        }

        public bool Bold
        {
            get { return XLRange.Style.Font.Bold; }
            set { XLRange.Style.Font.Bold = value; }
        }

        public double Size
        {
            get { return XLRange.Style.Font.FontSize; }
            set { XLRange.Style.Font.FontSize = value; }
        }

        public System.Drawing.Color RGBColor
        {
            get { return XLRange.Style.Font.FontColor.Color; }
            set { XLRange.Style.Font.FontColor = XLColor.FromColor(value); }
        }

        public string FontName
        {
            get { return XLRange.Style.Font.FontName; }
            set { XLRange.Style.Font.FontName = value; }
        }

        /// <summary>One edge of every cell of a range.</summary>
        private class Border : IBorder
        {
            private readonly IXLRange range;
            private readonly ExcelBordersIndex index;

            internal Border(IXLRange range, ExcelBordersIndex index)
            {
                this.range = range;
                this.index = index;
            }

            public ExcelLineStyle LineStyle
            {
                get
                {
                    var style = Get(range.FirstCell().Style.Border);
                    return style == XLBorderStyleValues.Thin ? ExcelLineStyle.Thin : style == XLBorderStyleValues.Medium ? ExcelLineStyle.Medium
                        : style == XLBorderStyleValues.Thick ? ExcelLineStyle.Thick : ExcelLineStyle.None;
                }
                set
                {
                    var style = value == ExcelLineStyle.Thin ? XLBorderStyleValues.Thin : value == ExcelLineStyle.Medium ? XLBorderStyleValues.Medium
                        : value == ExcelLineStyle.Thick ? XLBorderStyleValues.Thick : XLBorderStyleValues.None;
                    foreach (var cell in range.Cells())
                    {
                        var border = cell.Style.Border;
                        switch (index)
                        {
                            case ExcelBordersIndex.EdgeLeft: border.LeftBorder = style; break;
                            case ExcelBordersIndex.EdgeTop: border.TopBorder = style; break;
                            case ExcelBordersIndex.EdgeBottom: border.BottomBorder = style; break;
                            default: border.RightBorder = style; break;
                        }
                    }
                }
            }

            private XLBorderStyleValues Get(IXLBorder border)
            {
                switch (index)
                {
                    case ExcelBordersIndex.EdgeLeft: return border.LeftBorder;
                    case ExcelBordersIndex.EdgeTop: return border.TopBorder;
                    case ExcelBordersIndex.EdgeBottom: return border.BottomBorder;
                    default: return border.RightBorder;
                }
            }
        }
    }

    public partial interface IWorkbook
    {
        /// <summary>Closes the workbook; with saveChanges true it is first saved to the file it was opened from.</summary>
        void Close(bool saveChanges);
    }

    public partial interface IWorksheets : System.Collections.IEnumerable
    {
        /// <summary>The worksheet of that name; fails when the workbook has none.</summary>
        IWorksheet this[string name] { get; }
    }

    internal partial class Workbook
    {
        public IWorksheet this[string name]
        {
            get { return new Worksheet(xl.Worksheet(name)); }
        }

        public System.Collections.IEnumerator GetEnumerator()
        {
            return xl.Worksheets.Select(s => (IWorksheet)new Worksheet(s)).ToList().GetEnumerator();
        }

        public void Close(bool saveChanges)
        {
            if (saveChanges && xl != null)
                xl.Save();
            Close();
        }
    }

    public partial interface IWorksheet
    {
        string Name { get; set; }

        /// <summary>The sheet's used columns, each a range of its own.</summary>
        IRange[] Columns { get; }

        /// <summary>The value of the cell at a 1-based row and column.</summary>
        object GetValueRowCol(int row, int column);

        /// <summary>Writes the table's rows from the given 1-based cell on, with a header row of the
        /// column names when asked; returns the rows written.</summary>
        int ImportDataTable(DataTable dataTable, bool isFieldNameShown, int firstRow, int firstColumn);
    }

    internal partial class Worksheet
    {
        public string Name
        {
            get { return sheet.Name; }
            set { sheet.Name = value; }
        }

        public IRange[] Columns
        {
            get { return UsedRange.Columns; }
        }

        public object GetValueRowCol(int row, int column)
        {
            return Range[row, column].Value2;
        }

        public int ImportDataTable(DataTable dataTable, bool isFieldNameShown, int firstRow, int firstColumn)
        {
            int row = firstRow;
            if (isFieldNameShown)
            {
                for (int c = 0; c < dataTable.Columns.Count; c++)
                    sheet.Cell(row, firstColumn + c).Value = dataTable.Columns[c].ColumnName;
                row++;
            }
            foreach (DataRow dataRow in dataTable.Rows)
            {
                for (int c = 0; c < dataTable.Columns.Count; c++)
                {
                    var value = dataRow[c];
                    if (value != null && value != System.DBNull.Value)
                        sheet.Cell(row, firstColumn + c).Value = XLCellValue.FromObject(value);
                }
                row++;
            }
            return row - firstRow;
        }
    }
}
