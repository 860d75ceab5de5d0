// Stand-in for the Syncfusion grid's cell selection (GetSelectedCells, GridCellInfo), its current
// column as a grid column, the selected records, hidden columns, and grouping by column
// (GroupColumnDescriptions, group drop area, expanded groups), the current cell, the record menu and
// the add-new row, mapped onto the WPF DataGrid's selection, context menu and the view's group descriptions.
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

namespace Syncfusion.UI.Xaml.Grid
{
    public partial class SfDataGrid
    {
        private ObservableCollection<object> selectedItems;
        private bool syncingSelection;

        /// <summary>The selected records; kept in step with the DataGrid's selection both ways.</summary>
        public new ObservableCollection<object> SelectedItems
        {
            get
            {
                if (selectedItems == null)
                {
                    selectedItems = new ObservableCollection<object>(base.SelectedItems.Cast<object>());
                    base.SelectionChanged += (s, e) =>
                    {
                        if (syncingSelection) return;
                        syncingSelection = true;
                        foreach (var item in e.RemovedItems) selectedItems.Remove(item);
                        foreach (var item in e.AddedItems) if (!selectedItems.Contains(item)) selectedItems.Add(item);
                        syncingSelection = false;
                    };
                    selectedItems.CollectionChanged += (s, e) =>
                    {
                        if (syncingSelection) return;
                        syncingSelection = true;
                        if (e.Action == NotifyCollectionChangedAction.Reset)
                            base.SelectedItems.Clear();
                        if (e.OldItems != null) foreach (var item in e.OldItems) base.SelectedItems.Remove(item);
                        if (e.NewItems != null) foreach (var item in e.NewItems) base.SelectedItems.Add(item);
                        syncingSelection = false;
                    };
                }
                return selectedItems;
            }
        }

        /// <summary>Shows the group's records expanded.</summary>
        public void ExpandGroup(Syncfusion.Data.Group group)
        {
            if (group != null)
                group.IsExpanded = true;
        }
    }

    public abstract partial class GridColumn
    {
        /// <summary>Whether the column is hidden.</summary>
        public bool IsHidden
        {
            get { return Visibility != Visibility.Visible; }
            set { Visibility = value ? Visibility.Collapsed : Visibility.Visible; }
        }
    }
}

namespace Syncfusion.UI.Xaml.Grid
{
    /// <summary>Where the row for entering a new record is shown.</summary>
    public enum AddNewRowPosition
    {
        None,
        Bottom
    }

    public partial class SfDataGrid
    {
        private AddNewRowPosition addNewRowPosition;

        /// <summary>The current cell: its column and record.</summary>
        public GridCellInfo CurrentCellInfo => new GridCellInfo(CurrentColumn, CurrentItem);

        /// <summary>The menu shown for the record rows.</summary>
        public ContextMenu RecordContextMenu
        {
            get { return ContextMenu; }
            set { ContextMenu = value; }
        }

        /// <summary>Whether (and where) the grid shows a row to enter a new record; the WPF grid shows it at the bottom.</summary>
        public AddNewRowPosition AddNewRowPosition
        {
            get { return addNewRowPosition; }
            set
            {
                addNewRowPosition = value;
                CanUserAddRows = value != AddNewRowPosition.None;
            }
        }
    }
}
