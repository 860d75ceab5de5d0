// Stand-in for Syncfusion.UI.Xaml.Grid: the selection controller's selected rows of SfDataGrid (the
// selected records, read afresh on each access), the GridRecordContextMenuInfo a record menu's
// command gets (naming the grid), and AllowEditing reached through a column's base type
// GridColumnBase (the column's cells are editable when it is not read-only; GridColumn keeps
// its own AllowEditing in step with IsReadOnly).
namespace Syncfusion.UI.Xaml.Grid
{
    public partial class SfDataGrid
    {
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

    public abstract partial class GridColumnBase
    {
        public bool AllowEditing
        {
            get { return !IsReadOnly; }
            set { IsReadOnly = !value; }
        }
    }
}
