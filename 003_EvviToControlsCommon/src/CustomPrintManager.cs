using Syncfusion.UI.Xaml.Grid;

namespace EvviTo.Controls.Common
{
    /// <summary>
    /// The print manager the ITC ledger preview hands its grid to; it prints the grid with the
    /// grid's own print settings (header template, orientation, margins).
    /// </summary>
    public class CustomPrintManager : GridPrintManager
    {
        public CustomPrintManager(SfDataGrid grid) : base(grid)
        {
        }
    }
}
