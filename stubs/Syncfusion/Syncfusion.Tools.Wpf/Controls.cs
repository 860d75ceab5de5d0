// Stand-in for the Syncfusion.Windows.Tools.Controls selectors the XAML declares: each is the WPF
// control it extends (ComboBoxAdv a ComboBox, TabControlExt and TabNavigationControl a TabControl,
// CheckListBox a ListBox, ...).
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
