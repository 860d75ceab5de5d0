/*
 * Code-behind for the WhatsApp sending view; the constructor only loads its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;
using Caliburn.Micro;
using EvviTo.Controls.Common;
using EvviTo.Core;

namespace EvviTo
{    
    public partial class SendWhatsAppView : System.Windows.Controls.UserControl
    {

        public SendWhatsAppView()
        {
            InitializeComponent();
        }
    }
}
