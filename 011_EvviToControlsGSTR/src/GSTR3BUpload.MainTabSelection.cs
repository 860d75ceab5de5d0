/*
 * Reloads the summary when the main tab control's first tab is selected and records the newly
 * selected index, logging any failure instead of letting it leave the handler.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using Syncfusion.XlsIO;
using EvviTo.API;
using EvviTo.Controls.Common;
using EvviTo.Core;
using Newtonsoft.Json;

namespace EvviTo.Controls.GSTR
{
	/// <summary>
	/// Interaction logic for GSTR3BUpload.xaml
	/// </summary>
	public partial class GSTR3BUpload : ApiUCBase
	{
        /// <summary>
        /// Assigned only after LoadSummary returns without throwing, so a failed reload leaves the
        /// earlier index in place.
        /// </summary>
        private int PreviousSelectedTabIndex;

        private void IGST_TextChanged(object sender, TextChangedEventArgs e)
        {

        }

        private void txtTranIGST_TextChanged(object sender, TextChangedEventArgs e)
        {

        }

        private void txtTranSGST_TextChanged(object sender, TextChangedEventArgs e)
        {

        }

        private void txtTranCess_TextChanged(object sender, TextChangedEventArgs e)
        {

        }

        private void CGST_TextChanged(object sender, TextChangedEventArgs e)
        {

        }

        private void SGST_TextChanged(object sender, TextChangedEventArgs e)
        {

        }

        private void Cess_TextChanged(object sender, TextChangedEventArgs e)
        {

        }

        private void txtTranCGST_TextChanged(object sender, TextChangedEventArgs e)
        {

        }

        private void MainTab_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // Any sender other than a TabControl throws InvalidCastException here, which the
                // catch below logs.
                var SelectedTab = (TabControl)sender;

                // Moving from tab 2 to tab 0 calls LoadSummary, while moving to tab 1 only records
                // 1.
                if (SelectedTab.SelectedIndex == 0)
                {
                    LoadSummary();
                }
                PreviousSelectedTabIndex = SelectedTab.SelectedIndex;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
    }
}
