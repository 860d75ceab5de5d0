/*
 * Code-behind for the SMS sending view. Its constructor only loads the XAML through
 * InitializeComponent, and it adds no other behaviour.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using Caliburn.Micro;
using EvviTo.Controls.Common;
using EvviTo.Core;

namespace EvviTo
{
    /// <summary>
    /// Interaction logic for SendSMSView.xaml
    /// </summary>
    
    public partial class SendSMSView : System.Windows.Controls.UserControl
    {

        public SendSMSView()
        {
            InitializeComponent();
        }
    }
}
