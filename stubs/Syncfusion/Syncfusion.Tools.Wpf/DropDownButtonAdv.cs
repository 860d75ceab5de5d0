// Stand-in for Syncfusion.Windows.Tools.Controls.DropDownButtonAdv: a button showing its Label that
// opens its Content (e.g. a CheckListBox) in a drop-down; DropDownClosed is raised when it closes.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;

namespace Syncfusion.Windows.Tools.Controls
{
    public class DropDownButtonAdv : ContentControl
    {
        public static readonly DependencyProperty LabelProperty =
            DependencyProperty.Register("Label", typeof(string), typeof(DropDownButtonAdv), new PropertyMetadata(null));

        private Popup popup;

        public DropDownButtonAdv()
        {
            var toggle = new FrameworkElementFactory(typeof(ToggleButton), "PART_Toggle");
            toggle.SetBinding(ContentControl.ContentProperty, new Binding("Label") { RelativeSource = RelativeSource.TemplatedParent });
            var presenter = new FrameworkElementFactory(typeof(ContentPresenter));
            var border = new FrameworkElementFactory(typeof(Border));
            border.SetValue(Border.BackgroundProperty, SystemColors.WindowBrush);
            border.SetValue(Border.BorderBrushProperty, SystemColors.ActiveBorderBrush);
            border.SetValue(Border.BorderThicknessProperty, new Thickness(1));
            border.AppendChild(presenter);
            var drop = new FrameworkElementFactory(typeof(Popup), "PART_Popup");
            drop.SetValue(Popup.StaysOpenProperty, false);
            drop.SetValue(Popup.PlacementProperty, PlacementMode.Bottom);
            drop.SetBinding(Popup.IsOpenProperty, new Binding("IsChecked") { ElementName = "PART_Toggle", Mode = BindingMode.TwoWay });
            drop.AppendChild(border);
            var root = new FrameworkElementFactory(typeof(Grid));
            root.AppendChild(toggle);
            root.AppendChild(drop);
            // The template is set here as a local value, so a Template set in a style is ignored
            // in this stub, unlike Syncfusion's control, which takes its look from its default
            // style and can be restyled.
            Template = new ControlTemplate(typeof(DropDownButtonAdv)) { VisualTree = root };
        }

        public string Label
        {
            get { return (string)GetValue(LabelProperty); }
            set { SetValue(LabelProperty, value); }
        }

        public event RoutedEventHandler DropDownClosed;

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            if (popup != null)
                popup.Closed -= OnPopupClosed;
            popup = GetTemplateChild("PART_Popup") as Popup;
            if (popup != null)
                popup.Closed += OnPopupClosed;
        }

        private void OnPopupClosed(object sender, System.EventArgs e)
        {
            DropDownClosed?.Invoke(this, new RoutedEventArgs());
        }
    }
}
