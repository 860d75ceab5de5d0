// Stand-in for Syncfusion.UI.Xaml.Grid.SfGridBase: the base of SfDataGrid that the code casts a grid to
// for its selected index and item (here those of the WPF DataGrid beneath).
using System.Windows.Controls;

namespace Syncfusion.UI.Xaml.Grid
{
    public class SfGridBase : DataGrid
    {
    }
}
