// Stand-in for Syncfusion.Data.RecordEntry and the view's records list: the grid's entry for one data
// row, holding the bound item.
namespace Syncfusion.Data
{
    public class RecordEntry
    {
        public RecordEntry(object data)
        {
            Data = data;
        }

        public object Data { get; }
    }

    /// <summary>The view's rows as record entries; Clear empties the list the view shows.</summary>
    public class RecordsList : System.Collections.Generic.IEnumerable<RecordEntry>
    {
        private readonly System.ComponentModel.ICollectionView view;

        internal RecordsList(System.ComponentModel.ICollectionView view)
        {
            this.view = view;
        }

        private System.Collections.Generic.List<object> Items =>
            System.Linq.Enumerable.ToList(System.Linq.Enumerable.Where(System.Linq.Enumerable.Cast<object>(view),
                item => item != System.Windows.Data.CollectionView.NewItemPlaceholder));

        public RecordEntry this[int index] => new RecordEntry(Items[index]);

        public int Count => Items.Count;

        public void Clear()
        {
            if (view.SourceCollection is System.Collections.IList list && !list.IsReadOnly && !list.IsFixedSize)
                list.Clear();
        }

        public System.Collections.Generic.IEnumerator<RecordEntry> GetEnumerator() =>
            System.Linq.Enumerable.Select(Items, item => new RecordEntry(item)).GetEnumerator();

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
