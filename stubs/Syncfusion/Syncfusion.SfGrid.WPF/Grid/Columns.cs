// Stand-in for the Syncfusion grid columns (GridColumn, GridTextColumn, GridNumericColumn,
// GridTemplateColumn, their base GridColumnBase and the Columns collection): DataGrid columns bound by MappingName.
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Syncfusion.UI.Xaml.Grid
{
    public class Columns : ObservableCollection<GridColumn>
    {
        /// <summary>The column with the mapping name, or null.</summary>
        public GridColumn this[string mappingName]
        {
            get { return this.FirstOrDefault(c => c.MappingName == mappingName); }
        }
    }

    /// <summary>The base of the grid's columns: each shows one property of the row item.</summary>
    public abstract partial class GridColumnBase : DataGridBoundColumn
    {
        public abstract string MappingName { get; set; }
    }

    public abstract partial class GridColumn : GridColumnBase
    {
        private string mappingName;

        /// <summary>The property of the row item the column shows.</summary>
        public override string MappingName
        {
            get { return mappingName; }
            set
            {
                mappingName = value;
                Binding = new Binding(value);
                SortMemberPath = value;
                if (Header == null)
                    Header = value;
            }
        }

        /// <summary>The kind of cell the column shows, as the Syncfusion grid names it ("TextBox", "Numeric", "Template").</summary>
        public string CellType { get; protected set; }

        public string HeaderText
        {
            get { return Header as string; }
            set { Header = value; }
        }

        protected override FrameworkElement GenerateEditingElement(DataGridCell cell, object dataItem)
        {
            return GenerateElement(cell, dataItem);
        }
    }

    public class GridTextColumn : GridColumn
    {
        public GridTextColumn()
        {
            CellType = "TextBox";
        }

        public TextAlignment TextAlignment { get; set; }

        protected override FrameworkElement GenerateElement(DataGridCell cell, object dataItem)
        {
            var text = new TextBlock { TextAlignment = TextAlignment, Margin = new Thickness(2, 0, 2, 0) };
            if (Binding != null)
                BindingOperations.SetBinding(text, TextBlock.TextProperty, Binding);
            return text;
        }

        protected override FrameworkElement GenerateEditingElement(DataGridCell cell, object dataItem)
        {
            var box = new TextBox { TextAlignment = TextAlignment };
            if (Binding != null)
                BindingOperations.SetBinding(box, TextBox.TextProperty, Binding);
            return box;
        }
    }

    public class GridNumericColumn : GridTextColumn
    {
        public GridNumericColumn()
        {
            TextAlignment = TextAlignment.Right;
            CellType = "Numeric";
        }
    }

    public class GridTemplateColumn : GridColumn
    {
        public GridTemplateColumn()
        {
            CellType = "Template";
        }

        public DataTemplate CellTemplate { get; set; }

        protected override FrameworkElement GenerateElement(DataGridCell cell, object dataItem)
        {
            // The template binds against the row item, as in the Syncfusion grid.
            return new ContentPresenter { Content = dataItem, ContentTemplate = CellTemplate };
        }
    }
}
