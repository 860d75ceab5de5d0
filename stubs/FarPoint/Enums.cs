// Stand-in for FarPoint Spread (Windows Forms): the enums and small option classes the callers set.
namespace FarPoint.Win
{
    public enum VisualStyles { Auto, On, Off }
    public enum ButtonAlign { Left, Right }
}

namespace FarPoint.Win.Spread
{
    public enum ClipboardOptions { AllHeaders, NoHeaders, ColumnHeadersOnly, RowHeadersOnly }
    public enum ScrollBarPolicy { AsNeeded, Always, Never }
    public enum SelectionBlockOptions { None, Cells, Rows, Columns, Sheet }
    public enum CellHorizontalAlignment { General, Left, Center, Right }
    public enum CellVerticalAlignment { General, Top, Center, Bottom }

    /// <summary>Look of the text tips; kept only as set.</summary>
    public class TipAppearance
    {
        public System.Drawing.Color BackColor { get; set; }
        public System.Drawing.Color ForeColor { get; set; }
        public System.Drawing.Font Font { get; set; }
    }
}

namespace FarPoint.Win.Spread.Model
{
    public enum ReferenceStyle { A1, R1C1 }
}

namespace FarPoint.Excel
{
    [System.Flags]
    public enum ExcelOpenFlags { NoFlagsSet = 0, DataOnly = 1, ColumnHeaders = 2, RowHeaders = 4, TruncateEmptyRowsAndColumns = 8 }
}
