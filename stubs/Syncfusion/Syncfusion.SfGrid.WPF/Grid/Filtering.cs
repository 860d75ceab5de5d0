// Stand-in for the Syncfusion grid's column filters: each column's filter predicates (a value and how
// to compare it), ClearFilters, and the view's RefreshFilter, applied as the WPF view's row filter (a
// row shows when, for every filtered column, one of its predicates holds).
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows.Controls;
using Syncfusion.Data;

namespace Syncfusion.Data
{
    public enum FilterType
    {
        Equals,
        BeginsWith
    }

    public interface IPredicate
    {
    }

    public class FilterPredicate : IPredicate
    {
        public FilterType FilterType { get; set; }

        public object FilterValue { get; set; }

        internal bool Holds(object value)
        {
            string text = Convert.ToString(value, CultureInfo.CurrentCulture) ?? string.Empty;
            string wanted = Convert.ToString(FilterValue, CultureInfo.CurrentCulture) ?? string.Empty;
            if (FilterType == FilterType.BeginsWith)
                return text.StartsWith(wanted, StringComparison.OrdinalIgnoreCase);
            return string.Equals(text, wanted, StringComparison.OrdinalIgnoreCase);
        }
    }
}

namespace Syncfusion.UI.Xaml.Grid
{
    public abstract partial class GridColumn
    {
        private ObservableCollection<FilterPredicate> filterPredicates;

        /// <summary>The column's filter conditions; the grid applies them on RefreshFilter.</summary>
        public ObservableCollection<FilterPredicate> FilterPredicates => filterPredicates ?? (filterPredicates = new ObservableCollection<FilterPredicate>());
    }

    public partial class SfDataGrid
    {
        /// <summary>Removes every column's filter and shows all rows.</summary>
        public void ClearFilters()
        {
            foreach (var column in Columns)
                column.FilterPredicates.Clear();
            ApplyColumnFilters();
        }

        internal void ApplyColumnFilters()
        {
            var filtered = Columns.Where(c => c.FilterPredicates.Count > 0 && c.MappingName != null).ToList();
            if (filtered.Count == 0)
            {
                Items.Filter = null;
                return;
            }
            Items.Filter = item => filtered.All(c =>
            {
                object value = Converter.GridExcelExportExtensions.ReadValue(item, c.MappingName);
                return c.FilterPredicates.Any(p => p.Holds(value));
            });
        }
    }
}
