/*
 * Code-behind for the taxpayer search view. The constructor only runs InitializeComponent to build
 * the XAML-defined controls, and this class contains no search or grid logic.
 */
using System.Windows;
using System.Windows.Controls;
using Caliburn.Micro;
using EvviTo.Controls.Common;
using EvviTo.Core;
using System.Windows.Forms;
using Syncfusion.XlsIO;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.UI.Xaml.Grid.Converter;
using System.ComponentModel.Composition;

namespace EvviTo
{
    /// <summary>
    /// Interaction logic for SearchTaxPayerView.xaml
    /// </summary>
    
    public partial class SearchTaxPayerView : System.Windows.Controls.UserControl
    {

        public SearchTaxPayerView()
        {
            
            InitializeComponent();
        }
    }
}
