// Stand-in for Syncfusion.Data.ICollectionViewAdv: the view of the grid's rows (sorted, filtered)
// that SfDataGrid.View returns and the Excel export reads.
using System;
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace Syncfusion.Data
{
    public interface ICollectionViewAdv : ICollectionView
    {
        /// <summary>Reads and writes the view's records' properties by name.</summary>
        IPropertyAccessProvider GetPropertyAccessProvider();

        /// <summary>The properties of the view's records.</summary>
        ItemPropertiesCollection GetItemProperties();

        /// <summary>Applies the grid columns' filter predicates to the rows again.</summary>
        /// <summary>The rows of the view as record entries, in view order.</summary>
        RecordsList Records { get; }

        void RefreshFilter();

        void RefreshFilter(bool resetSelection);

        /// <summary>The top-level groups (Syncfusion.Data.Group), empty when the rows are not grouped.</summary>
        new System.Collections.ObjectModel.ReadOnlyObservableCollection<object> Groups { get; }
    }

    /// <summary>An ICollectionViewAdv over a WPF collection view.</summary>
    internal class CollectionViewAdv : ICollectionViewAdv
    {
        private readonly ICollectionView inner;

        internal CollectionViewAdv(ICollectionView inner)
        {
            this.inner = inner;
        }

        public bool CanFilter => inner.CanFilter;
        public bool CanGroup => inner.CanGroup;
        public bool CanSort => inner.CanSort;
        public CultureInfo Culture { get => inner.Culture; set => inner.Culture = value; }
        public object CurrentItem => inner.CurrentItem;
        public int CurrentPosition => inner.CurrentPosition;
        public Predicate<object> Filter { get => inner.Filter; set => inner.Filter = value; }
        public System.Collections.ObjectModel.ObservableCollection<GroupDescription> GroupDescriptions => inner.GroupDescriptions;
        public System.Collections.ObjectModel.ReadOnlyObservableCollection<object> Groups =>
            new System.Collections.ObjectModel.ReadOnlyObservableCollection<object>(new System.Collections.ObjectModel.ObservableCollection<object>(
                (inner.Groups ?? (System.Collections.Generic.IEnumerable<object>)new object[0]).OfType<CollectionViewGroup>().Select(g => (object)new Group(g))));
        public bool IsCurrentAfterLast => inner.IsCurrentAfterLast;
        public bool IsCurrentBeforeFirst => inner.IsCurrentBeforeFirst;
        public bool IsEmpty => inner.IsEmpty;
        public SortDescriptionCollection SortDescriptions => inner.SortDescriptions;
        public IEnumerable SourceCollection => inner.SourceCollection;

        public event EventHandler CurrentChanged { add { inner.CurrentChanged += value; } remove { inner.CurrentChanged -= value; } }
        public event CurrentChangingEventHandler CurrentChanging { add { inner.CurrentChanging += value; } remove { inner.CurrentChanging -= value; } }
        public event NotifyCollectionChangedEventHandler CollectionChanged { add { inner.CollectionChanged += value; } remove { inner.CollectionChanged -= value; } }

        public bool Contains(object item) => inner.Contains(item);
        public IDisposable DeferRefresh() => inner.DeferRefresh();
        public IEnumerator GetEnumerator() => inner.GetEnumerator();
        public bool MoveCurrentTo(object item) => inner.MoveCurrentTo(item);
        public bool MoveCurrentToFirst() => inner.MoveCurrentToFirst();
        public bool MoveCurrentToLast() => inner.MoveCurrentToLast();
        public bool MoveCurrentToNext() => inner.MoveCurrentToNext();
        public bool MoveCurrentToPosition(int position) => inner.MoveCurrentToPosition(position);
        public bool MoveCurrentToPrevious() => inner.MoveCurrentToPrevious();
        public void Refresh() => inner.Refresh();
        /// <summary>The grid the view belongs to.</summary>
        internal Syncfusion.UI.Xaml.Grid.SfDataGrid Owner { get; set; }

        public RecordsList Records => new RecordsList(inner);
        public void RefreshFilter() => Owner?.ApplyColumnFilters();
        public void RefreshFilter(bool resetSelection) => Owner?.ApplyColumnFilters();
        public IPropertyAccessProvider GetPropertyAccessProvider() => new PropertyAccessProvider();
        public ItemPropertiesCollection GetItemProperties() => ItemProperties.Of(inner.SourceCollection);
    }
}
