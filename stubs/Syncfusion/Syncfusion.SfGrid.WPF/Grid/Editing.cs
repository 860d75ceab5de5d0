// Stand-in for the Syncfusion grid's editing switches and cell events (AllowEditing, the current-cell
// begin/end edit and activated events, cell double-click, items source changed, row validated, add-new-row initiating, paste, covered ranges,
// the group drop area) and the row/column index the events carry. Each event is raised from the WPF
// DataGrid event that does the same job.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Syncfusion.UI.Xaml.ScrollAxis;

namespace Syncfusion.UI.Xaml.ScrollAxis
{
    /// <summary>A cell's place in the grid: row index and column index.</summary>
    public struct RowColumnIndex
    {
        public RowColumnIndex(int rowIndex, int columnIndex)
        {
            RowIndex = rowIndex;
            ColumnIndex = columnIndex;
        }

        public int RowIndex { get; set; }
        public int ColumnIndex { get; set; }
    }

}

namespace Syncfusion.UI.Xaml.Grid
{
    /// <summary>A block of cells merged into one.</summary>
    public class CoveredCellInfo
    {
        public CoveredCellInfo(int left, int right, int top, int bottom)
        {
            Left = left;
            Right = right;
            Top = top;
            Bottom = bottom;
        }

        public int Left { get; }
        public int Right { get; }
        public int Top { get; }
        public int Bottom { get; }
    }

    public class GridEventArgs : EventArgs
    {
        public GridEventArgs(object originalSender)
        {
            OriginalSender = originalSender;
        }

        /// <summary>The grid that raised the event.</summary>
        public object OriginalSender { get; }
    }

    public class GridCancelEventArgs : CancelEventArgs
    {
        public GridCancelEventArgs(object originalSender)
        {
            OriginalSender = originalSender;
        }

        public object OriginalSender { get; }
    }

    public class CurrentCellBeginEditEventArgs : GridCancelEventArgs
    {
        public CurrentCellBeginEditEventArgs(object originalSender, RowColumnIndex rowColumnIndex, GridColumn column)
            : base(originalSender)
        {
            RowColumnIndex = rowColumnIndex;
            Column = column;
        }

        public RowColumnIndex RowColumnIndex { get; }
        public GridColumn Column { get; }
    }

    public class CurrentCellEndEditEventArgs : GridEventArgs
    {
        public CurrentCellEndEditEventArgs(object originalSender, RowColumnIndex rowColumnIndex)
            : base(originalSender)
        {
            RowColumnIndex = rowColumnIndex;
        }

        public RowColumnIndex RowColumnIndex { get; }
    }

    /// <summary>
    /// These args carry no cell indexes here, unlike Syncfusion's, which give the current and
    /// previous cell and what moved the current cell.
    /// </summary>
    public class CurrentCellActivatedEventArgs : GridEventArgs
    {
        public CurrentCellActivatedEventArgs(object originalSender)
            : base(originalSender)
        {
        }
    }

    public class RowValidatedEventArgs : GridEventArgs
    {
        public RowValidatedEventArgs(object originalSender, object rowData)
            : base(originalSender)
        {
            RowData = rowData;
        }

        /// <summary>The item of the row that was committed.</summary>
        public object RowData { get; }
    }

    public class AddNewRowInitiatingEventArgs : GridEventArgs
    {
        public AddNewRowInitiatingEventArgs(object originalSender, object newObject)
            : base(originalSender)
        {
            NewObject = newObject;
        }

        /// <summary>The item the new row was made with; handlers fill it in.</summary>
        public object NewObject { get; set; }
    }

    public class GridCopyPasteEventArgs : GridCancelEventArgs
    {
        public GridCopyPasteEventArgs(object originalSender)
            : base(originalSender)
        {
        }

        public bool Handled { get => Cancel; set => Cancel = value; }
    }

    public class GridQueryCoveredRangeEventArgs : GridEventArgs
    {
        public GridQueryCoveredRangeEventArgs(object originalSender, RowColumnIndex rowColumnIndex, GridColumn column, object record)
            : base(originalSender)
        {
            RowColumnIndex = rowColumnIndex;
            GridColumn = column;
            Record = record;
        }

        public RowColumnIndex RowColumnIndex { get; }
        public GridColumn GridColumn { get; }
        public object Record { get; }
        public CoveredCellInfo Range { get; set; }
        public bool Handled { get; set; }
    }

    public class GridItemsSourceChangedEventArgs : GridEventArgs
    {
        public GridItemsSourceChangedEventArgs(object originalSender)
            : base(originalSender)
        {
        }
    }

    public class CellDoubleTappedEventArgs : GridEventArgs
    {
        public CellDoubleTappedEventArgs(object originalSender, RowColumnIndex rowColumnIndex, GridColumn column, object record)
            : base(originalSender)
        {
            RowColumnIndex = rowColumnIndex;
            Column = column;
            Record = record;
        }

        public RowColumnIndex RowColumnIndex { get; }
        public GridColumn Column { get; }

        /// <summary>The item of the row that was double-clicked.</summary>
        public object Record { get; }
    }

    public class GridCellDoubleTappedEventArgs : CellDoubleTappedEventArgs
    {
        public GridCellDoubleTappedEventArgs(object originalSender, RowColumnIndex rowColumnIndex, GridColumn column, object record)
            : base(originalSender, rowColumnIndex, column, record)
        {
        }
    }


    public abstract partial class GridColumn
    {
        private bool allowEditing = true;

        /// <summary>Whether the column's cells may be edited.</summary>
        public bool AllowEditing
        {
            get { return allowEditing; }
            set
            {
                allowEditing = value;
                IsReadOnly = !value;
            }
        }
    }

    public partial class SfDataGrid
    {
        public static readonly DependencyProperty AllowEditingProperty =
            DependencyProperty.Register("AllowEditing", typeof(bool), typeof(SfDataGrid),
                new PropertyMetadata(false, (d, e) => ((DataGrid)d).IsReadOnly = !(bool)e.NewValue));

        /// <summary>
        /// ShowGroupDropArea and GroupDropAreaStyle are only stored here and no drop area is ever
        /// shown, unlike Syncfusion, which shows a grouping area above the grid when
        /// ShowGroupDropArea is true.
        /// </summary>
        public static readonly DependencyProperty ShowGroupDropAreaProperty =
            DependencyProperty.Register("ShowGroupDropArea", typeof(bool), typeof(SfDataGrid), new PropertyMetadata(false));

        public static readonly DependencyProperty GroupDropAreaStyleProperty =
            DependencyProperty.Register("GroupDropAreaStyle", typeof(Style), typeof(SfDataGrid), new PropertyMetadata(null));

        private bool editingWired;

        /// <summary>Whether the grid's cells may be edited (the Syncfusion grid is read-only by default).</summary>
        public bool AllowEditing
        {
            get { return (bool)GetValue(AllowEditingProperty); }
            set { SetValue(AllowEditingProperty, value); }
        }

        public bool ShowGroupDropArea
        {
            get { return (bool)GetValue(ShowGroupDropAreaProperty); }
            set { SetValue(ShowGroupDropAreaProperty, value); }
        }

        public Style GroupDropAreaStyle
        {
            get { return (Style)GetValue(GroupDropAreaStyleProperty); }
            set { SetValue(GroupDropAreaStyleProperty, value); }
        }

        public bool AllowResizingColumns
        {
            get { return CanUserResizeColumns; }
            set { CanUserResizeColumns = value; }
        }

        public event EventHandler<CurrentCellBeginEditEventArgs> CurrentCellBeginEdit { add { WireEditing(); currentCellBeginEdit += value; } remove { currentCellBeginEdit -= value; } }
        public event EventHandler<CurrentCellEndEditEventArgs> CurrentCellEndEdit { add { WireEditing(); currentCellEndEdit += value; } remove { currentCellEndEdit -= value; } }
        public event EventHandler<CurrentCellActivatedEventArgs> CurrentCellActivated { add { WireEditing(); currentCellActivated += value; } remove { currentCellActivated -= value; } }
        public event EventHandler<RowValidatedEventArgs> RowValidated { add { WireEditing(); rowValidated += value; } remove { rowValidated -= value; } }
        public event EventHandler<AddNewRowInitiatingEventArgs> AddNewRowInitiating { add { WireEditing(); addNewRowInitiating += value; } remove { addNewRowInitiating -= value; } }
        public event EventHandler<GridCopyPasteEventArgs> GridPasteContent { add { WireEditing(); gridPasteContent += value; } remove { gridPasteContent -= value; } }

        /// <summary>Raised when a cell of a record row is double-clicked.</summary>
        /// <summary>Raised when the grid is bound to another list.</summary>
        public event EventHandler<GridItemsSourceChangedEventArgs> ItemsSourceChanged;

        protected override void OnItemsSourceChanged(System.Collections.IEnumerable oldValue, System.Collections.IEnumerable newValue)
        {
            base.OnItemsSourceChanged(oldValue, newValue);
            ItemsSourceChanged?.Invoke(this, new GridItemsSourceChangedEventArgs(this));
        }

        public event EventHandler<GridCellDoubleTappedEventArgs> CellDoubleTapped { add { WireEditing(); cellDoubleTapped += value; } remove { cellDoubleTapped -= value; } }

        /// <summary>Asked for each cell whether it is part of a merged block; the WPF grid draws no merged cells.</summary>
        public event EventHandler<GridQueryCoveredRangeEventArgs> QueryCoveredRange;

        private EventHandler<CurrentCellBeginEditEventArgs> currentCellBeginEdit;
        private EventHandler<CurrentCellEndEditEventArgs> currentCellEndEdit;
        private EventHandler<CurrentCellActivatedEventArgs> currentCellActivated;
        private EventHandler<RowValidatedEventArgs> rowValidated;
        private EventHandler<AddNewRowInitiatingEventArgs> addNewRowInitiating;
        private EventHandler<GridCopyPasteEventArgs> gridPasteContent;
        private EventHandler<GridCellDoubleTappedEventArgs> cellDoubleTapped;

        /// <summary>The row and column of a cell as the Syncfusion grid counts them (row 0 is the header row).</summary>
        internal RowColumnIndex IndexOf(object item, DataGridColumn column)
        {
            int row = item == null ? -1 : Items.IndexOf(item);
            return new RowColumnIndex(row < 0 ? row : row + 1, column == null ? -1 : column.DisplayIndex);
        }

        private void WireEditing()
        {
            if (editingWired)
                return;
            editingWired = true;
            BeginningEdit += (s, e) =>
            {
                var args = new CurrentCellBeginEditEventArgs(this, IndexOf(e.Row.Item, e.Column), e.Column as GridColumn);
                currentCellBeginEdit?.Invoke(this, args);
                e.Cancel = args.Cancel;
            };
            CellEditEnding += (s, e) =>
            {
                if (e.EditAction == DataGridEditAction.Commit)
                    currentCellEndEdit?.Invoke(this, new CurrentCellEndEditEventArgs(this, IndexOf(e.Row.Item, e.Column)));
            };
            CurrentCellChanged += (s, e) =>
                currentCellActivated?.Invoke(this, new CurrentCellActivatedEventArgs(this));
            RowEditEnding += (s, e) =>
            {
                if (e.EditAction == DataGridEditAction.Commit)
                    Dispatcher.BeginInvoke(new Action(() => rowValidated?.Invoke(this, new RowValidatedEventArgs(this, e.Row.Item))));
            };
            // A NewObject that a handler replaces is dropped here, because WPF has already made
            // the new item, unlike Syncfusion, where the object set in the handler becomes the
            // added row.
            InitializingNewItem += (s, e) =>
            {
                var args = new AddNewRowInitiatingEventArgs(this, e.NewItem);
                addNewRowInitiating?.Invoke(this, args);
            };
            MouseDoubleClick += (s, e) =>
            {
                var row = ItemsControl.ContainerFromElement(this, e.OriginalSource as DependencyObject) as DataGridRow;
                var item = row?.Item;
                if (item == null || item == CollectionView.NewItemPlaceholder)
                    return;
                var column = CurrentCell.Column;
                cellDoubleTapped?.Invoke(this, new GridCellDoubleTappedEventArgs(this, IndexOf(item, column), column as GridColumn, item));
            };
            CommandManager.AddPreviewExecutedHandler(this, (s, e) =>
            {
                if (e.Command != ApplicationCommands.Paste)
                    return;
                var args = new GridCopyPasteEventArgs(this);
                gridPasteContent?.Invoke(this, args);
                e.Handled = args.Handled;
            });
        }
    }
}
