// Stand-in for Syncfusion.Data.ICollectionViewAdv.Records and RecordsList: the view's rows in
// display order (sorted, filtered), each as a RecordEntry holding the bound item.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Syncfusion.Data
{
    public partial interface ICollectionViewAdv
    {
        /// <summary>The view's rows in display order.</summary>
        RecordsList Records { get; }
    }

    internal partial class CollectionViewAdv
    {
        public RecordsList Records => new RecordsList(this);
    }

    /// <summary>The rows of a view, read at the time of the call.</summary>
    public class RecordsList : IEnumerable<RecordEntry>
    {
        private readonly List<RecordEntry> entries;

        internal RecordsList(IEnumerable view)
        {
            entries = view.Cast<object>().Select(o => new RecordEntry(o)).ToList();
        }

        public RecordEntry this[int index] => entries[index];

        public int Count => entries.Count;

        public IEnumerator<RecordEntry> GetEnumerator() => entries.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => entries.GetEnumerator();
    }
}
