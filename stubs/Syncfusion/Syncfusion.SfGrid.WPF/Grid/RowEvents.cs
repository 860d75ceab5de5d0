// Stand-in for the Syncfusion grid's row validating, cell value changed and record deleted events.
// Each is raised from the WPF DataGrid event that does the same job: row edit commit (before the row
// is committed), cell edit commit, and rows removed with the Delete key.
// Its validation helper marks the current row for a RowValidating when the current cell leaves it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using Syncfusion.UI.Xaml.ScrollAxis;

namespace Syncfusion.UI.Xaml.Grid
{
    public class RowValidatingEventArgs : GridEventArgs
    {
        public RowValidatingEventArgs(object originalSender, object rowData, RowColumnIndex rowColumnIndex)
            : base(originalSender)
        {
            RowData = rowData;
            RowColumnIndex = rowColumnIndex;
        }

        /// <summary>The item of the row being committed.</summary>
        public object RowData { get; }

        public RowColumnIndex RowColumnIndex { get; }
    }

    public class CurrentCellValueChangedEventArgs : GridEventArgs
    {
        public CurrentCellValueChangedEventArgs(object originalSender, RowColumnIndex rowColumnIndex)
            : base(originalSender)
        {
            RowColumnIndex = rowColumnIndex;
        }

        public RowColumnIndex RowColumnIndex { get; }

        /// <summary>The item of the row whose cell changed.</summary>
        public object Record { get; internal set; }
    }

    public class RecordDeletedEventArgs : GridEventArgs
    {
        public RecordDeletedEventArgs(object originalSender, IList items)
            : base(originalSender)
        {
            Items = items;
        }

        /// <summary>The items of the deleted rows.</summary>
        public IList Items { get; }
    }

    /// <summary>Stand-in for the grid's validation helper: marks the current row as needing validation.</summary>
    public class ValidationHelper
    {
        private readonly SfDataGrid grid;

        internal ValidationHelper(SfDataGrid grid)
        {
            this.grid = grid;
        }

        /// <summary>With false, RowValidating is raised for the current row when the current cell leaves it.</summary>
        public void SetCurrentRowValidated(bool validated)
        {
            grid.SetCurrentRowValidated(validated);
        }
    }

    public partial class SfDataGrid
    {
        public ValidationHelper GetValidationHelper()
        {
            return new ValidationHelper(this);
        }

        internal void SetCurrentRowValidated(bool validated)
        {
            WireRowEvents();
            unvalidatedRow = validated ? null : CurrentItem;
        }

        private bool rowEventsWired;
        private EventHandler<RowValidatingEventArgs> rowValidating;
        private EventHandler<CurrentCellValueChangedEventArgs> currentCellValueChanged;
        private EventHandler<RecordDeletedEventArgs> recordDeleted;
        private object unvalidatedRow;

        public event EventHandler<RowValidatingEventArgs> RowValidating { add { WireRowEvents(); rowValidating += value; } remove { rowValidating -= value; } }
        public event EventHandler<CurrentCellValueChangedEventArgs> CurrentCellValueChanged { add { WireRowEvents(); currentCellValueChanged += value; } remove { currentCellValueChanged -= value; } }
        public event EventHandler<RecordDeletedEventArgs> RecordDeleted { add { WireRowEvents(); recordDeleted += value; } remove { recordDeleted -= value; } }

        private void WireRowEvents()
        {
            if (rowEventsWired)
                return;
            rowEventsWired = true;
            RowEditEnding += (s, e) =>
            {
                if (e.EditAction == DataGridEditAction.Commit)
                {
                    if (e.Row.Item == unvalidatedRow)
                        unvalidatedRow = null;
                    rowValidating?.Invoke(this, new RowValidatingEventArgs(this, e.Row.Item, IndexOf(e.Row.Item, CurrentColumn)));
                }
            };
            CurrentCellChanged += (s, e) =>
            {
                // A row marked not validated is validated when the current cell leaves it.
                object row = unvalidatedRow;
                if (row == null || row == CurrentItem)
                    return;
                unvalidatedRow = null;
                rowValidating?.Invoke(this, new RowValidatingEventArgs(this, row, IndexOf(row, CurrentColumn)));
            };
            CellEditEnding += (s, e) =>
            {
                if (e.EditAction == DataGridEditAction.Commit)
                    Dispatcher.BeginInvoke(new Action(() => currentCellValueChanged?.Invoke(this, new CurrentCellValueChangedEventArgs(this, IndexOf(e.Row.Item, e.Column)) { Record = e.Row.Item })));
            };
            PreviewKeyDown += (s, e) =>
            {
                if (e.Key != Key.Delete || !CanUserDeleteRows || IsReadOnly)
                    return;
                List<object> deleted = SelectedItems.Cast<object>().ToList();
                if (deleted.Count > 0)
                    Dispatcher.BeginInvoke(new Action(() => recordDeleted?.Invoke(this, new RecordDeletedEventArgs(this, deleted))));
            };
        }
    }
}
