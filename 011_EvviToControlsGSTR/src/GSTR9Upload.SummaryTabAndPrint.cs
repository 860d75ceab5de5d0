/*
 * Wires the summary tab and print buttons to shared routines: recalculating, or selecting the
 * first tab, rebuilds the summary through LoadSummary, while the Word export and print buttons
 * both call PreviewPrintForm and differ only in the flag they pass.
 */
using GenerateUDIN;
using Microsoft.Win32;
using Newtonsoft.Json;
using System;
using System.Data.Entity;
using System.IO.Compression;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using EvviTo.API;
using EvviTo.Controls.Common;
using EvviTo.Core;

namespace EvviTo.Controls.GSTR
{
	public partial class GSTR9Upload : ApiUCBase
	{
		#region "Button Events"

		#region "btnRecalculateSummary_Click"
		private void btnRecalculateSummary_Click(object sender, RoutedEventArgs e)
		{
			LoadSummary();
		}
		#endregion

		#region "MainTab_SelectionChanged"
		private void MainTab_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			try
			{
				TabControl tabControl = ((TabControl)sender);
				// Only a switch to the first tab (index 0) refreshes the summary; other tab
				// changes do nothing.
				if (tabControl.SelectedIndex == 0)
				{
					LoadSummary();
				}
			}
			catch (Exception ex)
			{
				// Errors from the cast or from LoadSummary are logged and swallowed, so the tab
				// change still completes.
				Logger.Error(ex);
			}
		}
		#endregion

		#region "btnExportToWord_Click"
		private void btnExportToWord_Click(object sender, RoutedEventArgs e)
		{
			// Passing true here and false in btnPrint_Click is the only difference between the two
			// buttons.
			PreviewPrintForm(true);
		}
		#endregion

		#region "btnPrint_Click"
		private void btnPrint_Click(object sender, RoutedEventArgs e)
		{
			PreviewPrintForm(false);
		}
		#endregion
		#endregion
	}
}
