// Stand-in for Syncfusion.Data.Group: one group of a grouped grid view (its key, its records and
// whether it is shown expanded).
using System.Collections;
using System.Windows.Data;

namespace Syncfusion.Data
{
    public class Group
    {
        private readonly CollectionViewGroup inner;

        internal Group(CollectionViewGroup inner)
        {
            this.inner = inner;
        }

        public object Key => inner.Name;

        public IEnumerable Records => inner.Items;

        public int ItemsCount => inner.ItemCount;

        public bool IsExpanded { get; set; }
    }
}
