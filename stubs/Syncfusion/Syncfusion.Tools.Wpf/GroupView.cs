// Stand-in for the Syncfusion GroupView item: an item with a text, which the code also builds by hand
// to name the tool it starts.
using System.Windows;
using System.Windows.Controls;

namespace Syncfusion.Windows.Tools.Controls
{
    public class GroupViewItem : ContentControl
    {
        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text", typeof(string), typeof(GroupViewItem), new PropertyMetadata(null, (d, e) => ((GroupViewItem)d).Content = e.NewValue));

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }
    }
}
