using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Turns query results into the observable collections the grids are bound to.
    /// </summary>
    public static class ObservableCollectionExtensions
    {
        public static ObservableCollection<T> ToObservableCollection<T>(this IEnumerable<T> source)
        {
            return new ObservableCollection<T>(source);
        }
    }
}
