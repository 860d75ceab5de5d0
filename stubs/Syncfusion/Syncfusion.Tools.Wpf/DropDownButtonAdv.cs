// Stand-in for Syncfusion.Windows.Tools.Controls.DropDownButtonAdv and DropDownMenuItem: a button
// whose Label is its text and whose click opens its items as a menu; DropDownClosed is raised when
// the menu closes.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;

namespace Syncfusion.Windows.Tools.Controls
{
    [ContentProperty("Items")]
    public class DropDownButtonAdv : Button
    {
        private readonly ContextMenu menu = new ContextMenu();

        public static readonly DependencyProperty LabelProperty =
            DependencyProperty.Register("Label", typeof(string), typeof(DropDownButtonAdv),
                new PropertyMetadata(null, (d, e) => ((DropDownButtonAdv)d).Content = e.NewValue));

        public DropDownButtonAdv()
        {
            menu.PlacementTarget = this;
            menu.Placement = PlacementMode.Bottom;
            menu.Closed += (s, e) => DropDownClosed?.Invoke(this, EventArgs.Empty);
        }

        public string Label
        {
            get { return (string)GetValue(LabelProperty); }
            set { SetValue(LabelProperty, value); }
        }

        /// <summary>The menu entries shown below the button.</summary>
        public ItemCollection Items => menu.Items;

        public event EventHandler DropDownClosed;

        protected override void OnClick()
        {
            base.OnClick();
            menu.IsOpen = true;
        }
    }

    public class DropDownMenuItem : MenuItem
    {
    }
}
