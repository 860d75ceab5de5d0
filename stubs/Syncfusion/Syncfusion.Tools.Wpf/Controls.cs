// Stand-in for the Syncfusion.Windows.Tools.Controls selectors the XAML declares: each is the WPF
// control it extends (ComboBoxAdv a ComboBox, TabControlExt and TabNavigationControl a TabControl,
// CheckListBox a ListBox, ...); TabControlExt reports the change of its selected index.
using System.Collections;
using System.Windows;
using System.Windows.Controls;

namespace Syncfusion.Windows.Tools.Controls
{
    public class ComboBoxAdv : ComboBox
    {
        public static readonly DependencyProperty AllowMultiSelectProperty =
            DependencyProperty.Register("AllowMultiSelect", typeof(bool), typeof(ComboBoxAdv), new PropertyMetadata(false));

        public bool AllowMultiSelect
        {
            get { return (bool)GetValue(AllowMultiSelectProperty); }
            set { SetValue(AllowMultiSelectProperty, value); }
        }

        public static readonly DependencyProperty SelectedItemsProperty =
            DependencyProperty.Register("SelectedItems", typeof(IEnumerable), typeof(ComboBoxAdv), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>The chosen items; without multiple selection, the selected item alone.</summary>
        public IEnumerable SelectedItems
        {
            get { return (IEnumerable)GetValue(SelectedItemsProperty) ?? (SelectedItem != null ? new[] { SelectedItem } : new object[0]); }
            set { SetValue(SelectedItemsProperty, value); }
        }
    }

    public class ComboBoxItemAdv : ComboBoxItem
    {
    }

    public class TabControlExt : TabControl
    {
        private int lastIndex = -1;

        /// <summary>Raised when the selected tab changes, with the old and new index.</summary>
        public event PropertyChangedCallback SelectedIndexChanged;

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            if (SelectedIndex == lastIndex)
                return;
            var args = new DependencyPropertyChangedEventArgs(SelectedIndexProperty, lastIndex, SelectedIndex);
            lastIndex = SelectedIndex;
            SelectedIndexChanged?.Invoke(this, args);
        }
    }

    public class TabItemExt : TabItem
    {
    }

    /// <summary>Tabs that switch between sets of views.</summary>
    public class TabNavigationControl : TabControl
    {
    }

    public class CheckListBox : ListBox
    {
        public CheckListBox()
        {
            SelectionMode = SelectionMode.Multiple;
        }
    }

    public class CheckListBoxItem : ListBoxItem
    {
    }
}
