// Stand-in for FarPoint Spread (Windows Forms): the enums and small option classes the callers set.
namespace FarPoint.Win
{
    public enum VisualStyles { On, Off }
    public enum ButtonAlign { Right }
}

namespace FarPoint.Win.Spread
{
    public enum ClipboardOptions { AllHeaders, NoHeaders }
    public enum ScrollBarPolicy { AsNeeded }
    public enum SelectionBlockOptions { Rows }
    public enum CellHorizontalAlignment { Left, Center }
    public enum CellVerticalAlignment { Center }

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
    public enum ExcelOpenFlags { DataOnly = 1 }
}
