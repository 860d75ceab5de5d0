// Stand-in for the Syncfusion DockingManager: windows (ContentControls, each named) either docked at a
// side of the area (its Content, a DockPanel: each in a GroupBox) or shown as tabs of the document area
// (the TabControl that fills the rest). A button in a tab's header is its close button: it raises
// CloseButtonClick with the window; the handler removes it. ActiveWindow is the window last activated
// or selected. SaveDockState / LoadDockState keep the docked windows' widths by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Syncfusion.Windows.Shared;

namespace Syncfusion.Windows.Tools.Controls
{
    public delegate void CloseButtonEventHandler(object sender, CloseButtonEventArgs e);

    public class CloseButtonEventArgs : EventArgs
    {
        public CloseButtonEventArgs(FrameworkElement targetItem)
        {
            TargetItem = targetItem;
        }

        /// <summary>The window whose close button was pressed.</summary>
        public FrameworkElement TargetItem { get; }
    }

    /// <summary>The document (tab) area of a DockingManager.</summary>
    public class DocumentContainer
    {
        /// <summary>New tabs go after the existing ones rather than first.</summary>
        public bool AddTabDocumentAtLast { get; set; }
    }

    public class DockingManager : ContentControl
    {
        private readonly DockPanel area = new DockPanel { LastChildFill = true };
        private readonly TabControl documents = new TabControl();
        private readonly DocumentContainer docContainer = new DocumentContainer();
        private FrameworkElement activeWindow;

        public DockingManager()
        {
            area.Children.Add(documents);
            Content = area;
            documents.SelectionChanged += (s, e) =>
            {
                if (e.OriginalSource == documents && documents.SelectedItem is TabItem tab)
                    activeWindow = tab.Content as FrameworkElement;
            };
            AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(OnButtonClick));
        }

        public object DocContainer => docContainer;

        /// <summary>The window last activated or selected while it is still there, else the selected tab's.</summary>
        public FrameworkElement ActiveWindow => Windows.Any(w => w == activeWindow) ? activeWindow : (documents.SelectedItem as TabItem)?.Content as FrameworkElement;

        public event CloseButtonEventHandler CloseButtonClick;

        /// <summary>
        /// The windows: each docked one is the content of a GroupBox docked in the area (a DockPanel,
        /// the Content), each document the content of a tab of the TabControl that fills the rest.
        /// </summary>
        private IEnumerable<ContentControl> Windows =>
            area.Children.OfType<GroupBox>().Select(g => g.Content).Concat(documents.Items.OfType<TabItem>().Select(t => t.Content)).OfType<ContentControl>();

        /// <summary>A button in a document tab's header is its close button.</summary>
        private void OnButtonClick(object sender, RoutedEventArgs e)
        {
            var child = e.OriginalSource as DependencyObject;
            var parent = child == null ? null : LogicalTreeHelper.GetParent(child);
            while (parent != null && !(parent is TabItem))
            {
                child = parent;
                parent = LogicalTreeHelper.GetParent(parent);
            }
            if (parent is TabItem tab && tab.Header == child && documents.Items.Contains(tab) && tab.Content is FrameworkElement window)
                CloseButtonClick?.Invoke(this, new CloseButtonEventArgs(window));
        }

        /// <summary>Brings the window of that name to the front and makes it the active one.</summary>
        public void ActivateWindow(string name)
        {
            var window = Windows.FirstOrDefault(w => w.Name == name);
            if (window == null)
                return;
            var tab = documents.Items.OfType<TabItem>().FirstOrDefault(t => t.Content == window);
            if (tab != null)
                tab.IsSelected = true;
            window.Focus();
            activeWindow = window;
        }

        /// <summary>Writes the widths of the docked windows, by name.</summary>
        public bool SaveDockState(IFormatter formatter, StorageFormat format, string path)
        {
            var state = new Hashtable();
            foreach (var window in Windows)
                if (window.Parent is GroupBox host && !string.IsNullOrEmpty(window.Name))
                    state[window.Name] = host.ActualWidth > 0 ? host.ActualWidth : host.Width;
            string folder = Path.GetDirectoryName(Path.GetFullPath(path));
            Directory.CreateDirectory(folder);
            using (var stream = File.Create(path))
                formatter.Serialize(stream, state);
            return true;
        }

        /// <summary>Gives the docked windows the widths saved for their names.</summary>
        public bool LoadDockState(IFormatter formatter, StorageFormat format, string path)
        {
            Hashtable state;
            using (var stream = File.OpenRead(path))
                state = formatter.Deserialize(stream) as Hashtable;
            if (state == null)
                return false;
            foreach (var window in Windows)
                if (window.Parent is GroupBox host && state[window.Name] is double width && !double.IsNaN(width))
                    host.Width = width;
            return true;
        }
    }
}
