// Stand-in for Syncfusion.XlsIO: the rows of a worksheet (IWorksheet.Rows, the rows of the used
// range, index 0 being the sheet's first row) and a row's height (IRange.RowHeight), handing on to
// the ClosedXML worksheet.
using System.Linq;
using ClosedXML.Excel;

namespace Syncfusion.XlsIO
{
    public partial interface IWorksheet
    {
        /// <summary>The sheet's rows up to the last used one, each a range of its own.</summary>
        IRange[] Rows { get; }
    }

    public partial interface IRange
    {
        /// <summary>Height in points of the range's rows.</summary>
        double RowHeight { get; set; }
    }

    internal partial class Worksheet
    {
        public IRange[] Rows
        {
            get
            {
                int last = sheet.LastRowUsed()?.RowNumber() ?? 0;
                return Enumerable.Range(1, last).Select(r => (IRange)new Range(sheet, sheet.Row(r).AsRange())).ToArray();
            }
        }
    }

    internal partial class Range
    {
        public double RowHeight
        {
            get { return XLRange.FirstRow().WorksheetRow().Height; }
            set
            {
                foreach (var row in XLRange.Rows())
                    row.WorksheetRow().Height = value;
            }
        }
    }
}
