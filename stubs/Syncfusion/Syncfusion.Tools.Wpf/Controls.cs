// Stand-in for the Syncfusion.Windows.Tools.Controls selectors the XAML declares: each is the WPF
// control it extends (ComboBoxAdv a ComboBox, TabControlExt and TabNavigationControl a TabControl,
// CheckListBox a ListBox, ...); TabControlExt reports the change of its selected index.
using System.Windows;
using System.Windows.Controls;

namespace Syncfusion.Windows.Tools.Controls
{
    public class ComboBoxAdv : ComboBox
    {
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
