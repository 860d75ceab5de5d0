// Stand-in for the Syncfusion grid's cell selection (GetSelectedCells, GridCellInfo), its current
// column as a grid column, and grouping by column (GroupColumnDescriptions, group drop area, expanded
// groups), mapped onto the WPF DataGrid's selected cells and the view's group descriptions.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Syncfusion.UI.Xaml.Grid
{
    /// <summary>One selected cell: its record and column.</summary>
    public class GridCellInfo
    {
        public GridCellInfo(GridColumn column, object rowData)
        {
            Column = column;
            RowData = rowData;
        }

        public GridColumn Column { get; }
        public object RowData { get; }
    }

    public class GroupColumnDescription
    {
        /// <summary>The mapping name of the column the rows are grouped by.</summary>
        public string ColumnName { get; set; }
    }

    public class GroupColumnDescriptions : ObservableCollection<GroupColumnDescription>
    {
    }

    public partial class SfDataGrid
    {
        private GroupColumnDescriptions groupColumnDescriptions;

        /// <summary>The current cell's column.</summary>
        public new GridColumn CurrentColumn
        {
            get { return base.CurrentColumn as GridColumn; }
            set { base.CurrentColumn = value; }
        }

        public List<GridCellInfo> GetSelectedCells()
        {
            return SelectedCells.Select(c => new GridCellInfo(c.Column as GridColumn, c.Item)).ToList();
        }

        public bool IsGroupDropAreaExpanded { get; set; }

        public bool AutoExpandGroups { get; set; }

        /// <summary>The columns the rows are grouped by, in order; kept in the view's group descriptions.</summary>
        public GroupColumnDescriptions GroupColumnDescriptions
        {
            get
            {
                if (groupColumnDescriptions == null)
                {
                    groupColumnDescriptions = new GroupColumnDescriptions();
                    groupColumnDescriptions.CollectionChanged += (s, e) =>
                    {
                        Items.GroupDescriptions.Clear();
                        foreach (var group in groupColumnDescriptions)
                            Items.GroupDescriptions.Add(new PropertyGroupDescription(group.ColumnName));
                    };
                }
                return groupColumnDescriptions;
            }
        }
    }
}
