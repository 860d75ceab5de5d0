// Stand-in for the Syncfusion DockingManager: windows (ContentControls, each named) either docked at a
// side of the area or shown as closable tabs of the document area that fills the rest. The tab close
// button raises CloseButtonClick with the window; the handler removes it. ActiveWindow is the window
// last activated or selected. SaveDockState / LoadDockState keep the docked windows' widths by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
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
        public static readonly DependencyProperty HeaderProperty =
            DependencyProperty.RegisterAttached("Header", typeof(object), typeof(DockingManager), new PropertyMetadata(null));

        public static object GetHeader(DependencyObject window) => window.GetValue(HeaderProperty);

        public static void SetHeader(DependencyObject window, object value) => window.SetValue(HeaderProperty, value);

        private readonly DockPanel area = new DockPanel { LastChildFill = true };
        private readonly TabControl documents = new TabControl();
        private readonly List<ContentControl> windows = new List<ContentControl>();
        private readonly DocumentContainer docContainer = new DocumentContainer();

        public DockingManager()
        {
            area.Children.Add(documents);
            Content = area;
            documents.SelectionChanged += (s, e) =>
            {
                if (e.OriginalSource == documents && documents.SelectedItem is TabItem tab)
                    ActiveWindow = tab.Content as FrameworkElement;
            };
        }

        public object DocContainer => docContainer;

        public FrameworkElement ActiveWindow { get; private set; }

        public event CloseButtonEventHandler CloseButtonClick;

        /// <summary>Adds a window docked at the given side.</summary>
        public void AddDockedWindow(ContentControl window, Dock side, double width, double height)
        {
            var host = new GroupBox();
            host.SetBinding(HeaderedContentControl.HeaderProperty, new Binding { Source = window, Path = new PropertyPath(HeaderProperty) });
            if (!double.IsNaN(width))
                host.Width = width;
            if (!double.IsNaN(height))
                host.Height = height;
            DockPanel.SetDock(host, side);
            host.Content = window;
            area.Children.Insert(area.Children.Count - 1, host);
            windows.Add(window);
        }

        /// <summary>Adds a window as a tab of the document area and selects it.</summary>
        public void AddDocument(ContentControl window, bool canClose)
        {
            var title = new TextBlock();
            title.SetBinding(TextBlock.TextProperty, new Binding { Source = window, Path = new PropertyPath(HeaderProperty) });
            var header = new StackPanel { Orientation = Orientation.Horizontal };
            header.Children.Add(title);
            if (canClose)
            {
                var close = new Button { Content = "x", Margin = new Thickness(6, 0, 0, 0), Padding = new Thickness(3, 0, 3, 0) };
                close.Click += (s, e) => CloseButtonClick?.Invoke(this, new CloseButtonEventArgs(window));
                header.Children.Add(close);
            }
            var tab = new TabItem { Header = header, Content = window };
            if (docContainer.AddTabDocumentAtLast)
                documents.Items.Add(tab);
            else
                documents.Items.Insert(0, tab);
            windows.Add(window);
            tab.IsSelected = true;
            ActiveWindow = window;
        }

        public void RemoveWindow(ContentControl window)
        {
            windows.Remove(window);
            var tab = documents.Items.OfType<TabItem>().FirstOrDefault(t => t.Content == window);
            if (tab != null)
            {
                documents.Items.Remove(tab);
                tab.Content = null;
            }
            else if (window.Parent is GroupBox host)
            {
                area.Children.Remove(host);
                host.Content = null;
            }
            if (ActiveWindow == window)
                ActiveWindow = (documents.SelectedItem as TabItem)?.Content as FrameworkElement;
        }

        /// <summary>Brings the window of that name to the front and makes it the active one.</summary>
        public void ActivateWindow(string name)
        {
            var window = windows.FirstOrDefault(w => w.Name == name);
            if (window == null)
                return;
            var tab = documents.Items.OfType<TabItem>().FirstOrDefault(t => t.Content == window);
            if (tab != null)
                tab.IsSelected = true;
            window.Focus();
            ActiveWindow = window;
        }

        /// <summary>Writes the widths of the docked windows, by name.</summary>
        public bool SaveDockState(IFormatter formatter, StorageFormat format, string path)
        {
            var state = new Hashtable();
            foreach (var window in windows)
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
            foreach (var window in windows)
                if (window.Parent is GroupBox host && state[window.Name] is double width && !double.IsNaN(width))
                    host.Width = width;
            return true;
        }
    }
}
