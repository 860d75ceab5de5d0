/*
 * Code-behind for the TRAN1 stock view; the constructor only loads the XAML-defined layout.
 */
using System.Windows.Controls;
using Caliburn.Micro;
using EvviTo.Controls.Common;
using System.ComponentModel.Composition;

namespace EvviTo
{
    /// <summary>
    /// Interaction logic for TRAN1StockView.xaml
    /// </summary>
    
   public partial class TRAN1StockView : UserControl
    {
        public TRAN1StockView()
        {
            InitializeComponent();
        }
    }
}
