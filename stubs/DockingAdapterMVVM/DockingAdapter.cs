// Stand-in for DockingAdapterMVVM: DockingAdapter, the control that shows a collection of Workspaces (its
// ItemsSource) as panes of a Syncfusion DockingManager. Panes in State Dock sit at their SideInDockMode with
// their desired width; all others are tabs of the document area that fills the rest. Each pane is a
// ContentControl named after the Workspace whose Content is the Workspace, shown through a ContentControl whose
// Caliburn View.Model is the Workspace: Caliburn finds its view by name and binds it through the binder's
// conventions, as its WindowManager does for windows. The adapter's Content is a Grid holding the DockingManager as
// its first child. Panes are laid out in the manager's own WPF content: a docked pane in a GroupBox docked in
// its DockPanel, a document as a TabItem of its TabControl (a button in the tab header is its close button).
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Caliburn.Micro;
using Syncfusion.Windows.Tools.Controls;

namespace DockingAdapterMVVM
{
    public class DockingAdapter : ContentControl
    {
        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register("ItemsSource", typeof(IEnumerable), typeof(DockingAdapter), new PropertyMetadata(null, OnItemsSourceChanged));

        /// <summary>A pane's content: a ContentControl handing the Workspace to Caliburn (View.Model).</summary>
        private static readonly DataTemplate PaneTemplate = CreatePaneTemplate();

        private readonly DockingManager manager = new DockingManager();
        private readonly Dictionary<Workspace, ContentControl> hosts = new Dictionary<Workspace, ContentControl>();

        public DockingAdapter()
        {
            var grid = new Grid();
            grid.Children.Add(manager);
            Content = grid;
        }

        /// <summary>The Workspaces to show.</summary>
        internal IEnumerable ItemsSource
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

        /// <summary>The manager's area: a DockPanel whose last child, the document TabControl, fills the rest.</summary>
        private DockPanel Area => (DockPanel)manager.Content;

        private TabControl Documents => (TabControl)Area.Children[Area.Children.Count - 1];

        private void AddPane(Workspace workspace)
        {
            if (hosts.ContainsKey(workspace))
                return;
            var host = new ContentControl { Name = workspace.Name ?? "" };
            host.ContentTemplate = PaneTemplate;
            host.Content = workspace;
            hosts[workspace] = host;
            var title = new Binding(nameof(Workspace.Header)) { Source = workspace };
            if (workspace.State == DockState.Dock)
            {
                var box = new GroupBox { Content = host };
                box.SetBinding(HeaderedContentControl.HeaderProperty, title);
                if (!double.IsNaN(workspace.DesiredWidthInDockedMode))
                    box.Width = workspace.DesiredWidthInDockedMode;
                if (!double.IsNaN(workspace.DesiredHeightInDockedMode))
                    box.Height = workspace.DesiredHeightInDockedMode;
                DockPanel.SetDock(box, workspace.SideInDockMode == DockSide.Right ? Dock.Right : Dock.Left);
                Area.Children.Insert(Area.Children.Count - 1, box);
                return;
            }
            var text = new TextBlock();
            text.SetBinding(TextBlock.TextProperty, title);
            var header = new StackPanel { Orientation = Orientation.Horizontal };
            header.Children.Add(text);
            if (workspace.CanClose)
                header.Children.Add(new Button { Content = "x", Margin = new Thickness(6, 0, 0, 0), Padding = new Thickness(3, 0, 3, 0) });
            var tab = new TabItem { Header = header, Content = host };
            if (((DocumentContainer)manager.DocContainer).AddTabDocumentAtLast)
                Documents.Items.Add(tab);
            else
                Documents.Items.Insert(0, tab);
            tab.IsSelected = true;
        }

        private void RemovePane(Workspace workspace)
        {
            if (!hosts.TryGetValue(workspace, out var host))
                return;
            hosts.Remove(workspace);
            var tab = Documents.Items.OfType<TabItem>().FirstOrDefault(t => t.Content == host);
            if (tab != null)
            {
                Documents.Items.Remove(tab);
                tab.Content = null;
            }
            else if (host.Parent is GroupBox box)
            {
                Area.Children.Remove(box);
                box.Content = null;
            }
            host.Content = null;
        }

        private static DataTemplate CreatePaneTemplate()
        {
            var view = new FrameworkElementFactory(typeof(ContentControl));
            view.SetBinding(View.ModelProperty, new Binding());
            return new DataTemplate { VisualTree = view };
        }
    }
}
