/*
 * Code-behind for the GSTR2B view; the constructor only loads the view's XAML, and this class
 * holds no other logic.
 */
using System.Windows.Controls;
using Caliburn.Micro;
using EvviTo.Controls.Common;
using System.ComponentModel.Composition;


namespace EvviTo
{
    /// <summary>
    /// Interaction logic for GSTR2BView.xaml
    /// </summary>
    
    public partial class GSTR2BView : System.Windows.Controls.UserControl
    {
        public GSTR2BView()
        {
            InitializeComponent();
        }
    }
}
