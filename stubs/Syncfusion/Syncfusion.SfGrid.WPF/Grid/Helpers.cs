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
    }
}
