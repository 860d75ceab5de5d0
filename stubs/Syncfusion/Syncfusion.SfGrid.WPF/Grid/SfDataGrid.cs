// Stand-in for Syncfusion.UI.Xaml.Grid.SfDataGrid: a WPF DataGrid with the Syncfusion grid's columns,
// filtering and sorting switches, stacked header rows, selection event, row view and printing.
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using Syncfusion.Data;

namespace Syncfusion.UI.Xaml.Grid
{
    public enum FilterRowPosition
    {
        None,
        Top
    }

    public enum GridSelectionUnit
    {
        Row,
        Cell,
        Any
    }

    /// <summary>How the grid sizes its columns.</summary>
    public enum GridLengthUnitType
    {
        None,
        Auto
    }

    public delegate void GridSelectionChangedEventHandler(object sender, GridSelectionChangedEventArgs e);

    public class GridSelectionChangedEventArgs : System.EventArgs
    {
        /// <summary>The rows selected by the change, each with its item as RowData.</summary>
        public System.Collections.Generic.IList<object> AddedItems { get; set; } = new System.Collections.Generic.List<object>();
    }

    /// <summary>A row of headers spanning several columns, above the column headers.</summary>
    public class StackedHeaderRow
    {
    }

    public class StackedHeaderRows : ObservableCollection<StackedHeaderRow>
    {
    }

    public partial class SfDataGrid : SfGridBase
    {
        public static readonly DependencyProperty AllowFilteringProperty =
            DependencyProperty.Register("AllowFiltering", typeof(bool), typeof(SfDataGrid), new PropertyMetadata(false));

        public static readonly DependencyProperty AllowSortingProperty =
            DependencyProperty.Register("AllowSorting", typeof(bool), typeof(SfDataGrid),
                new PropertyMetadata(true, (d, e) => ((DataGrid)d).CanUserSortColumns = (bool)e.NewValue));

        public static readonly DependencyProperty ColumnSizerProperty =
            DependencyProperty.Register("ColumnSizer", typeof(GridLengthUnitType), typeof(SfDataGrid),
                new PropertyMetadata(GridLengthUnitType.None, OnColumnSizerChanged));

        private readonly Columns columns = new Columns();
        private ICollectionViewAdv view;

        public SfDataGrid()
        {
            columns.CollectionChanged += (s, e) =>
            {
                // The DataGrid shows the Syncfusion columns in the same order.
                base.Columns.Clear();
                foreach (var column in columns)
                    base.Columns.Add(column);
            };
            StackedHeaderRows = new StackedHeaderRows();
            PrintSettings = new PrintSettings();
        }

        public bool AllowFiltering
        {
            get { return (bool)GetValue(AllowFilteringProperty); }
            set { SetValue(AllowFilteringProperty, value); }
        }

        public bool AllowSorting
        {
            get { return (bool)GetValue(AllowSortingProperty); }
            set { SetValue(AllowSortingProperty, value); }
        }

        public GridLengthUnitType ColumnSizer
        {
            get { return (GridLengthUnitType)GetValue(ColumnSizerProperty); }
            set { SetValue(ColumnSizerProperty, value); }
        }

        public FilterRowPosition FilterRowPosition { get; set; }

        /// <summary>Whether whole rows or single cells are selected.</summary>
        public new GridSelectionUnit SelectionUnit
        {
            get
            {
                switch (base.SelectionUnit)
                {
                    case DataGridSelectionUnit.Cell: return GridSelectionUnit.Cell;
                    case DataGridSelectionUnit.CellOrRowHeader: return GridSelectionUnit.Any;
                    default: return GridSelectionUnit.Row;
                }
            }
            set
            {
                base.SelectionUnit = value == GridSelectionUnit.Cell ? DataGridSelectionUnit.Cell
                    : value == GridSelectionUnit.Any ? DataGridSelectionUnit.CellOrRowHeader
                    : DataGridSelectionUnit.FullRow;
            }
        }

        /// <summary>The grid's columns as declared in XAML; also shown in the DataGrid.</summary>
        public new Columns Columns
        {
            get { return columns; }
        }

        public StackedHeaderRows StackedHeaderRows { get; set; }

        public PrintSettings PrintSettings { get; set; }

        /// <summary>The rows as the grid shows them (sorted and filtered).</summary>
        public ICollectionViewAdv View
        {
            get { return view ?? (view = new CollectionViewAdv(Items) { Owner = this }); }
        }

        public new event GridSelectionChangedEventHandler SelectionChanged;

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            SelectionChanged?.Invoke(this, new GridSelectionChangedEventArgs
            {
                AddedItems = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Select(System.Linq.Enumerable.Cast<object>(e.AddedItems), item => (object)new GridRowInfo(item)))
            });
        }

        /// <summary>Shows the details of every row.</summary>
        public void ExpandAllDetailsView()
        {
            RowDetailsVisibilityMode = DataGridRowDetailsVisibilityMode.Visible;
        }

        /// <summary>Prints the grid with the print settings; the user picks the printer.</summary>
        public void ShowPrintPreview()
        {
            (PrintSettings.PrintManagerBase ?? new GridPrintManager(this)).Print();
        }

        private static void OnColumnSizerChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var grid = (DataGrid)d;
            if ((GridLengthUnitType)e.NewValue == GridLengthUnitType.Auto)
                grid.ColumnWidth = DataGridLength.Auto;
        }
    }
}
