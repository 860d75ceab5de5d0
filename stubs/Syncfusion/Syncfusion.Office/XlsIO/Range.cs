// Stand-in for Syncfusion.XlsIO cell ranges and their style (IRange, IStyle, IFont), handing on to
// ClosedXML ranges.
using System;
using ClosedXML.Excel;

namespace Syncfusion.XlsIO
{
    public partial interface IRange
    {
        /// <summary>The range at an address such as "B2" or "A1:C4", on the same sheet.</summary>
        IRange this[string address] { get; }

        /// <summary>The cell at a 1-based row and column.</summary>
        IRange this[int row, int column] { get; }

        /// <summary>Writes the text as a string value; reads the first cell's shown text.</summary>
        string Text { get; set; }

        /// <summary>Writes the value as it is (number, date, text, bool).</summary>
        object Value2 { get; set; }

        ExcelHAlign HorizontalAlignment { get; set; }

        IStyle CellStyle { get; }
    }

    public partial interface IStyle
    {
        /// <summary>Fill colour.</summary>
        ExcelKnownColors ColorIndex { get; set; }

        IFont Font { get; }
    }

    public partial interface IFont
    {
        ExcelKnownColors Color { get; set; }
    }

    internal partial class Range : IRange, IStyle, IFont
    {
        private readonly IXLWorksheet sheet;
        private readonly IXLRange range;
        /// <summary>
        /// Fill and font colour are kept in these fields and not read back from the sheet, so a new
        /// Range for a cell coloured earlier still reports White and Black, whereas XlsIO reads the
        /// cell's own style.
        /// </summary>
        private ExcelKnownColors fill = ExcelKnownColors.White;
        private ExcelKnownColors fontColor = ExcelKnownColors.Black;

        /// <param name="range">null stands for the whole sheet.</param>
        internal Range(IXLWorksheet sheet, IXLRange range)
        {
            this.sheet = sheet;
            this.range = range;
        }

        internal IXLRange XLRange
        {
            get { return range ?? sheet.RangeUsed() ?? sheet.Range("A1"); }
        }

        public IRange this[string address]
        {
            get { return new Range(sheet, sheet.Range(address)); }
        }

        public IRange this[int row, int column]
        {
            get { return new Range(sheet, sheet.Cell(row, column).AsRange()); }
        }

        public string Text
        {
            get { return XLRange.FirstCell().GetFormattedString(); }
            set { XLRange.Value = value ?? string.Empty; }
        }

        public object Value2
        {
            get
            {
                var value = XLRange.FirstCell().Value;
                switch (value.Type)
                {
                    case XLDataType.Blank: return null;
                    case XLDataType.Boolean: return value.GetBoolean();
                    case XLDataType.Number: return value.GetNumber();
                    case XLDataType.DateTime: return value.GetDateTime();
                    case XLDataType.TimeSpan: return value.GetTimeSpan();
                    default: return value.ToString();
                }
            }
            set { XLRange.Value = XLCellValue.FromObject(value); }
        }

        public ExcelHAlign HorizontalAlignment
        {
            get
            {
                switch (XLRange.Style.Alignment.Horizontal)
                {
                    case XLAlignmentHorizontalValues.Left: return ExcelHAlign.HAlignLeft;
                    case XLAlignmentHorizontalValues.Center: return ExcelHAlign.HAlignCenter;
                    case XLAlignmentHorizontalValues.Right: return ExcelHAlign.HAlignRight;
                    default: return ExcelHAlign.HAlignGeneral;
                }
            }
            set
            {
                XLAlignmentHorizontalValues align;
                switch (value)
                {
                    case ExcelHAlign.HAlignLeft: align = XLAlignmentHorizontalValues.Left; break;
                    case ExcelHAlign.HAlignCenter: align = XLAlignmentHorizontalValues.Center; break;
                    case ExcelHAlign.HAlignRight: align = XLAlignmentHorizontalValues.Right; break;
                    // Justify, fill and any other alignment become General here, whereas XlsIO
                    // keeps them.
                    default: align = XLAlignmentHorizontalValues.General; break;
                }
                XLRange.Style.Alignment.Horizontal = align;
            }
        }

        public IStyle CellStyle
        {
            get { return this; }
        }

        public ExcelKnownColors ColorIndex
        {
            get { return fill; }
            set
            {
                fill = value;
                XLRange.Style.Fill.BackgroundColor = XLColor.FromIndex((int)value);
            }
        }

        public IFont Font
        {
            get { return this; }
        }

        public ExcelKnownColors Color
        {
            get { return fontColor; }
            set
            {
                fontColor = value;
                XLRange.Style.Font.FontColor = XLColor.FromIndex((int)value);
            }
        }
    }
}
