/*
 * Turns an SfDataGrid row index into row-number text for a multi-binding. It takes the grid and
 * the raw index from the bound values, then subtracts the grid's header-area rows.
 */
using Syncfusion.UI.Xaml.Grid;
using System;
using System.Dynamic;
using System.Linq;
using System.Windows.Data;
using System.Windows.Markup;

namespace EvviTo.Controls
{
    /// <summary>
    /// RowToIndexConverter
    /// </summary>
    public class RowToIndexConverter : MarkupExtension, IMultiValueConverter
    {
        /// <summary>
        /// The converter
        /// </summary>
        private static RowToIndexConverter _converter;

        /// <summary>
        /// Every markup use gets the same lazily created instance, which holds no per-call state.
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            if (_converter == null)
                _converter = new RowToIndexConverter();

            return _converter;
        }

        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Single throws unless exactly one value is an SfDataGrid and exactly one is an int,
            // so the order of the bound values does not matter.
            Syncfusion.UI.Xaml.Grid.SfDataGrid sfGrid = values.Single(v => v is SfDataGrid) as SfDataGrid;
            int rowIndex = (int)values.Single(v => v is int);

            // Example: with two stacked header rows and a filter row at the top, raw index 5
            // becomes 5 - 3 = 2; without the filter row it becomes 5 - 2 = 3.
            if (sfGrid.AllowFiltering && sfGrid.FilterRowPosition == FilterRowPosition.Top)
            {
                // the additional row for filter row and subtract 1
                rowIndex -= sfGrid.StackedHeaderRows.Count + 1;
            }
            else
                rowIndex -= sfGrid.StackedHeaderRows.Count;
            
            // A result of 0 returns UnsetValue, so the target shows its fallback or default
            // instead of "0".
            if (rowIndex == 0)
                return System.Windows.DependencyProperty.UnsetValue;

            return rowIndex.ToString();
        }

        /// <summary>
        /// Works one way only: writing a value back through this converter throws.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
