/*
 * Handles the summary tab and the print actions of the GSTR-9 upload control. The recalculate
 * button and switching the main tab to index 0 both rebuild the summary through LoadSummary. The
 * Word-export and print buttons share PreviewPrintForm and differ only by its boolean argument.
 */
using Microsoft.Win32;
using Syncfusion.Licensing;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.XlsIO;
using System;
using System.IO.Compression;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using EvviTo.API;
using EvviTo.API.GSTR9;
using EvviTo.Common;
using EvviTo.Common.GSTR9;
using EvviTo.Common.GSTR9.Tables;
using EvviTo.CommonService;
using EvviTo.Controls.Common;
using EvviTo.Utility;
using Button = System.Windows.Controls.Button;
using MessageBox = System.Windows.MessageBox;
using MessageBoxOptions = System.Windows.MessageBoxOptions;
using TabControl = System.Windows.Controls.TabControl;
using UserControl = System.Windows.Controls.UserControl;


namespace EvviTo.Controls.GSTR
{
    public partial class GSTR9NewUpload : ApiUCBase
    {
        private static NLogLogger Logger = new NLogLogger(typeof(GSTR9NewUpload));

        private void btnRecalculateSummary_Click(object sender, RoutedEventArgs e)
        {
            LoadSummary();
        }

        private void MainTab_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // SelectionChanged bubbles, so selection changes in controls inside the tabs also
                // reach here and reload the summary whenever index 0 is current.
                TabControl tab = (TabControl)sender;
                if (tab.SelectedIndex == 0) // summary
                {
                    LoadSummary();
                }
            }
            catch (Exception ex)
            {
                // Errors are only logged, so a failed reload never interrupts tab switching.
                Logger.Error(ex);
            }
        }

        private void btnExportToWord_Click(object sender, RoutedEventArgs e)
        {
            // True selects Word export; the print button passes false.
            PreviewPrintForm(true);
        }

        private void btnPrint_Click(object sender, RoutedEventArgs e)
        {
            PreviewPrintForm(false);
        }
    }
}
