// Stand-in for Syncfusion.UI.Xaml.Grid.SfDataGrid's add-new row placement (AddNewRowPosition:
// the WPF DataGrid holds its new-item row at the bottom, so any position other than None lets
// the user add rows there) and the context menu of its records (RecordContextMenu, shown as the
// grid's context menu).
namespace Syncfusion.UI.Xaml.Grid
{
    public enum AddNewRowPosition
    {
        None,
        FixedTop,
        Top,
        Bottom
    }

    public partial class SfDataGrid
    {
        public AddNewRowPosition AddNewRowPosition
        {
            get { return CanUserAddRows ? AddNewRowPosition.Bottom : AddNewRowPosition.None; }
            set { CanUserAddRows = value != AddNewRowPosition.None; }
        }

        public System.Windows.Controls.ContextMenu RecordContextMenu
        {
            get { return ContextMenu; }
            set { ContextMenu = value; }
        }
    }
}
