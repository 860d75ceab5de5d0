// Stand-in for Syncfusion's GridIndexResolver: index resolution between the grid's rows and its records.
namespace Syncfusion.UI.Xaml.Grid
{
    public static class GridIndexResolver
    {
        /// <summary>Whether the row index is the grid's add-new row (the placeholder row after the records).</summary>
        public static bool IsAddNewIndex(this SfDataGrid grid, int rowIndex)
        {
            return grid.CanUserAddRows && rowIndex == grid.Items.Count;
        }

        /// <summary>The index in grid.Columns of the column shown at the column index (the grid's display index), or -1.</summary>
        public static int ResolveToGridVisibleColumnIndex(this SfDataGrid grid, int columnIndex)
        {
            for (int i = 0; i < grid.Columns.Count; i++)
            {
                if (grid.Columns[i].DisplayIndex == columnIndex)
                    return i;
            }
            return -1;
        }
    }
}
