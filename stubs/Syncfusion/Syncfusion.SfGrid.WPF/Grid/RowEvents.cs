// Stand-in for the Syncfusion grid's row validating, cell value changed and record deleted events.
// Each is raised from the WPF DataGrid event that does the same job: row edit commit (before the row
// is committed), cell edit commit, and rows removed with the Delete key.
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

    public partial class SfDataGrid
    {
        private bool rowEventsWired;
        private EventHandler<RowValidatingEventArgs> rowValidating;
        private EventHandler<CurrentCellValueChangedEventArgs> currentCellValueChanged;
        private EventHandler<RecordDeletedEventArgs> recordDeleted;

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
                    rowValidating?.Invoke(this, new RowValidatingEventArgs(this, e.Row.Item, IndexOf(e.Row.Item, CurrentColumn)));
            };
            CellEditEnding += (s, e) =>
            {
                if (e.EditAction == DataGridEditAction.Commit)
                    Dispatcher.BeginInvoke(new Action(() => currentCellValueChanged?.Invoke(this, new CurrentCellValueChangedEventArgs(this, IndexOf(e.Row.Item, e.Column)))));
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
