// Stand-in for DockingAdapterMVVM: DockingAdapter, the control that shows a collection of Workspaces (its
// ItemsSource) as panes of a Syncfusion DockingManager. Panes in State Dock sit at their SideInDockMode with
// their desired width; all others are tabs of the document area that fills the rest. Each pane is a
// ContentControl named after the Workspace whose Content is the Workspace, shown through its view, found by
// name (Some.NameViewModel -> Some.NameView). The adapter's Content is a Grid holding the DockingManager as
// its first child.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Syncfusion.Windows.Tools.Controls;

namespace DockingAdapterMVVM
{
    public class DockingAdapter : ContentControl
    {
        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register("ItemsSource", typeof(IEnumerable), typeof(DockingAdapter), new PropertyMetadata(null, OnItemsSourceChanged));

        private readonly DockingManager manager = new DockingManager();
        private readonly Dictionary<Workspace, ContentControl> hosts = new Dictionary<Workspace, ContentControl>();

        public DockingAdapter()
        {
            var grid = new Grid();
            grid.Children.Add(manager);
            Content = grid;
        }

        /// <summary>The Workspaces to show.</summary>
        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        private static void OnItemsSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var adapter = (DockingAdapter)d;
            if (e.OldValue is INotifyCollectionChanged oldCollection)
                oldCollection.CollectionChanged -= adapter.OnCollectionChanged;
            adapter.Reset();
            if (e.NewValue is INotifyCollectionChanged newCollection)
                newCollection.CollectionChanged += adapter.OnCollectionChanged;
        }

        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                Reset();
                return;
            }
            if (e.OldItems != null)
                foreach (var item in e.OldItems.OfType<Workspace>())
                    RemovePane(item);
            if (e.NewItems != null)
                foreach (var item in e.NewItems.OfType<Workspace>())
                    AddPane(item);
        }

        private void Reset()
        {
            foreach (var workspace in hosts.Keys.ToList())
                RemovePane(workspace);
            if (ItemsSource != null)
                foreach (var workspace in ItemsSource.OfType<Workspace>())
                    AddPane(workspace);
        }

        private void AddPane(Workspace workspace)
        {
            if (hosts.ContainsKey(workspace))
                return;
            var host = new ContentControl { Name = workspace.Name ?? "" };
            host.SetBinding(DockingManager.HeaderProperty, new Binding(nameof(Workspace.Header)) { Source = workspace });
            host.ContentTemplate = ViewTemplate(workspace.GetType());
            host.Content = workspace;
            hosts[workspace] = host;
            if (workspace.State == DockState.Dock)
                manager.AddDockedWindow(host, workspace.SideInDockMode == DockSide.Right ? Dock.Right : Dock.Left,
                    workspace.DesiredWidthInDockedMode, workspace.DesiredHeightInDockedMode);
            else
                manager.AddDocument(host, workspace.CanClose);
        }

        private void RemovePane(Workspace workspace)
        {
            if (!hosts.TryGetValue(workspace, out var host))
                return;
            hosts.Remove(workspace);
            manager.RemoveWindow(host);
            host.Content = null;
        }

        /// <summary>A template creating the view named after the Workspace type, or null when there is none.</summary>
        private static DataTemplate ViewTemplate(Type workspaceType)
        {
            var name = workspaceType.FullName;
            if (!name.EndsWith("ViewModel", StringComparison.Ordinal))
                return null;
            var viewType = workspaceType.Assembly.GetType(name.Substring(0, name.Length - "Model".Length), false);
            if (viewType == null || !typeof(FrameworkElement).IsAssignableFrom(viewType))
                return null;
            return new DataTemplate(workspaceType) { VisualTree = new FrameworkElementFactory(viewType) };
        }
    }
}
