// Stand-in for Syncfusion.UI.Xaml.Grid.SfDataGrid's add-new row placement (AddNewRowPosition:
// the WPF DataGrid holds its new-item row at the bottom, so any position other than None lets
// the user add rows there) and the context menu of its records (RecordContextMenu, shown as the
// grid's context menu, whose commands get a GridRecordContextMenuInfo naming the grid), the
// selection controller's selected rows (the selected records, read afresh on each access), and
// GridColumnBase, the column members callers reach through the base type (AllowEditing,
// MappingName), implemented by GridColumn.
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

        public GridSelectionController SelectionController
        {
            get { return new GridSelectionController(this); }
        }
    }

    public class GridRecordContextMenuInfo
    {
        public SfDataGrid DataGrid { get; set; }
        public object Record { get; set; }
    }

    public class GridRowInfo
    {
        public GridRowInfo(object rowData)
        {
            RowData = rowData;
        }

        public object RowData { get; }
    }

    public class GridSelectionController
    {
        private readonly SfDataGrid grid;

        public GridSelectionController(SfDataGrid grid)
        {
            this.grid = grid;
        }

        public System.Collections.Generic.List<GridRowInfo> SelectedRows
        {
            get
            {
                var rows = new System.Collections.Generic.List<GridRowInfo>();
                foreach (var item in ((System.Windows.Controls.DataGrid)grid).SelectedItems)
                    rows.Add(new GridRowInfo(item));
                return rows;
            }
        }
    }

    public interface GridColumnBase
    {
        bool AllowEditing { get; set; }
        string MappingName { get; set; }
    }

    public abstract partial class GridColumn : GridColumnBase
    {
    }
}
