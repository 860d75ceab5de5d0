/*
 * Shows the GSTR-2 reconciliation grids in place of PanelReconcil and hides them again. Opening
 * fetches the client's reconciliation rows, formats their ITC amounts, and binds them to one of
 * two grids. A paid licence with status tab 1 shows every row in grdNotRequiredReconcile;
 * otherwise grdReconcile shows only the rows with FilingStatus 1. Closing brings PanelReconcil
 * back and collapses both grids.
 */
using System;
using System.Threading.Tasks;
using System.Runtime.CompilerServices;
using Microsoft.Win32;
using System.Collections.Generic;
using System.Data;
using Newtonsoft.Json;
using System.Windows.Documents;
using static EvviTo.Core.Gstr2;
using System.Windows.Media.Animation;
using System.Linq;
using System.Windows;
using System.Media;
using EvviTo.API;
namespace EvviTo.Controls.GSTR
{
    public partial class GSTR2Upload : ApiUCBase
    {
        private async void btnReconcilationView_Click(object sender, RoutedEventArgs e)
        {
            // Columns are added only while grdReconcile has none, so repeated clicks do not
            // duplicate them; ReconcileClosing is bound only until a grid gets its list below.
            if (grdReconcile.Columns.Count <= 0)
            {
                grdReconcile.ItemsSource = ReconcileClosing;
                grdNotRequiredReconcile.ItemsSource = ReconcileClosing;
                grdReconcile.Columns.Add(rdcmplID);
                grdReconcile.Columns.Add(rdLastUpload);
                grdReconcile.Columns.Add(rdReconcilationflag);
                grdReconcile.Columns.Add(rdcmpCR);
                grdReconcile.Columns.Add(rdcmpDR);
                grdReconcile.Columns.Add(rdcmpITC);
                grdReconcile.Columns.Add(rdAcceptedFromJioFile);
                grdReconcile.Columns.Add(rdRejectedFromJioFile);
                grdReconcile.Columns.Add(rdBalanceInJioFile);

                grdNotRequiredReconcile.Columns.Add(rdcmplID1);
                grdNotRequiredReconcile.Columns.Add(rdLastPRUpload);
                grdNotRequiredReconcile.Columns.Add(rdReconcilationflag1);
                grdNotRequiredReconcile.Columns.Add(rdcmpCR1);
                grdNotRequiredReconcile.Columns.Add(rdcmpDR1);
                grdNotRequiredReconcile.Columns.Add(rdcmpITC1);
                grdNotRequiredReconcile.Columns.Add(rdAcceptedFromJioFile1);
                grdNotRequiredReconcile.Columns.Add(rdRejectedFromJioFile1);
                grdNotRequiredReconcile.Columns.Add(rdBalanceInJioFile1);
            }
            // The panel is collapsed before the awaits, so it is already hidden while the data
            // loads.
            PanelReconcil.Visibility = Visibility.Collapsed;
            var allreconilations = await Gstr2Client.GetReconilation(ClientId);

            dynamic value = await EvviTo.Common.OptionPreference.GetPreferenceByName(ClientId, "Gstr2bReconcileDays");
            // A null or empty preference falls back to 90; a stored "30" gives 30, and a
            // non-numeric value makes Convert.ToInt32 throw.
            string days = value == null ? "90" : value.ToString() == "" ? "90" : value.ToString();
            int fromday = Convert.ToInt32(days);
            var datedifference = Convert.ToInt32(System.DateTime.Now.Day) - fromday;

            var s = new List<EvviTo.Core.Gstr2>();
            if (allreconilations?.Count > 0)
            {
                foreach (var item in allreconilations)
                {
                    // Rows are collected before their amounts are formatted, but every row is
                    // formatted, filed or not.
                    if (item.FilingStatus == 1)
                    {
                        s.Add(item);
                    }
                    // Null amounts stay null; any other value is parsed as a decimal and rewritten
                    // with CurrencyFormat, so a non-numeric string throws FormatException.
                    item.TotalITCAvailableIGST = item.TotalITCAvailableIGST == null ? item.TotalITCAvailableIGST : decimal.Parse(item.TotalITCAvailableIGST).ToString(CurrencyFormat);
                    item.TotalITCAvailableCess = item.TotalITCAvailableCess == null ? item.TotalITCAvailableCess : decimal.Parse(item.TotalITCAvailableCess).ToString(CurrencyFormat);
                    item.TotalITCAvailableCGST = item.TotalITCAvailableCGST == null ? item.TotalITCAvailableCGST : decimal.Parse(item.TotalITCAvailableCGST).ToString(CurrencyFormat);
                    item.TotalITCAvailableSGST = item.TotalITCAvailableSGST == null ? item.TotalITCAvailableSGST : decimal.Parse(item.TotalITCAvailableSGST).ToString(CurrencyFormat);
                }
            }
            // Runs only while grdReconcile is hidden; if it is already showing, the grids and the
            // button text are left unchanged.
            if (grdReconcile.Visibility != Visibility.Visible)
            {
                // Both conditions are needed for the full list; e.g. a FREE_TRIAL licence on tab 1
                // still gets the filtered grid.
                if (Global.EvviToLicense.LicenseType != "FREE_TRIAL" && grdStatus.SelectedIndex == 1)
                {
                    grdNotRequiredReconcile.Visibility = Visibility.Visible;
                    grdReconcile.Visibility = Visibility.Collapsed;
                    grdNotRequiredReconcile.ItemsSource = allreconilations;
                    btnReconcilationView.Text = "Close Reconcilation View";
                }
                else
                {
                    grdNotRequiredReconcile.Visibility = Visibility.Collapsed;
                    grdReconcile.Visibility = Visibility.Visible;
                    grdReconcile.ItemsSource = s;
                    btnReconcilationView.Text = "Close Reconcilation View";
                }
            }

        }
        /// <summary>
        /// The button text set on opening is not reset here.
        /// </summary>
        private async void CloseReconcilationView_Click(object sender, RoutedEventArgs e)
        {
            PanelReconcil.Visibility = Visibility.Visible;
            grdReconcile.Visibility = Visibility.Collapsed;
            grdNotRequiredReconcile.Visibility = Visibility.Collapsed;
        }
    }
}
