/*
 * A user control with no code behavior of its own; its content comes entirely from its XAML.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Threading;

namespace SampleLayout.WPF
{
    /// <summary>
    /// Interaction logic for Progress.xaml
    /// </summary>
    public partial class Progress : UserControl
    {
        public Progress()
        {
            // Builds the control tree defined in the XAML markup.
            InitializeComponent();
        }
    }
}
