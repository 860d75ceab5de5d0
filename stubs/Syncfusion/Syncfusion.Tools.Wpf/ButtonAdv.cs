// Stand-in for Syncfusion.Windows.Tools.Controls.ButtonAdv: a WPF Button whose Label is its text.
using System.Windows;
using System.Windows.Controls;

namespace Syncfusion.Windows.Tools.Controls
{
    public enum SizeMode
    {
        Normal,
        Small,
        Large
    }

    public class ButtonAdv : Button
    {
        public static readonly DependencyProperty LabelProperty =
            DependencyProperty.Register("Label", typeof(string), typeof(ButtonAdv),
                new PropertyMetadata(null, (d, e) => ((ButtonAdv)d).Content = e.NewValue));

        public static readonly DependencyProperty SizeModeProperty =
            DependencyProperty.Register("SizeMode", typeof(SizeMode), typeof(ButtonAdv), new PropertyMetadata(SizeMode.Normal));

        public string Label
        {
            get { return (string)GetValue(LabelProperty); }
            set { SetValue(LabelProperty, value); }
        }

        /// <summary>
        /// SizeMode changes nothing here, unlike Syncfusion, where it picks the small or large
        /// layout of the button.
        /// </summary>
        public SizeMode SizeMode
        {
            get { return (SizeMode)GetValue(SizeModeProperty); }
            set { SetValue(SizeModeProperty, value); }
        }
    }
}
