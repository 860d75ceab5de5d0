#region NameSpaces

using System.Windows;
using System.Windows.Controls;

#endregion

namespace SampleLayout.WPF
{
    /// <summary>
    /// This class is used to change set of available views based on their sections.
    /// </summary>
    public partial class TabNavigationView : Syncfusion.Windows.Tools.Controls.TabNavigationControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TabNavigationView"/> class.
        /// </summary>
        public TabNavigationView()
        {
            // Loads the XAML markup, which declares no tabs of its own, so the tabs come from
            // whoever fills this control.
            this.InitializeComponent();
        }
    }
}
