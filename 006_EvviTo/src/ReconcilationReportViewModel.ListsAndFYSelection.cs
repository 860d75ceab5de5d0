/*
 * Supplies static choice lists for a reconciliation report screen and keeps its financial-year
 * selection within license limits. MonthList and ViewModeList are static, so every instance shares
 * them. FYSelectionChanged compares SelectedFY with the previous FY for restricted licenses and
 * resets it to the current FY when it is older.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using Newtonsoft.Json;
using Syncfusion.UI.Xaml.Grid;
using EvviTo.Controls;

namespace EvviTo
{
	public partial class ReconcilationReportViewModel : Workspace, INotifyPropertyChanged
	{
        /// <summary>
        /// Months run from Apr to Mar, so the list order follows a year that begins in April, not
        /// the calendar year; "All" carries code "00", which no month uses.
        /// </summary>
        public static IList<ListCodeItem> MonthList { get; set; } = new List<ListCodeItem>
        {
            new ListCodeItem
            {
                Name = "All" ,
                Code = "00"
            } ,
            new ListCodeItem
            {
                Name = "Apr" ,
                Code = "04"
            } ,
            new ListCodeItem
            {
                Name = "May" ,
                Code = "05"
            } ,
            new ListCodeItem
            {
                Name = "Jun" ,
                Code = "06"
            } ,
            new ListCodeItem
            {
                Name = "Jul" ,
                Code = "07"
            } ,
            new ListCodeItem
            {
                Name = "Aug" ,
                Code = "08"
            } ,
            new ListCodeItem
            {
                Name = "Sep" ,
                Code = "09"
            } ,
            new ListCodeItem
            {
                Name = "Oct" ,
                Code = "10"
            } ,
            new ListCodeItem
            {
                Name = "Nov" ,
                Code = "11"
            } ,
            new ListCodeItem
            {
                Name = "Dec" ,
                Code = "12"
            } ,
            new ListCodeItem
            {
                Name = "Jan" ,
                Code = "01"
            } ,
            new ListCodeItem
            {
                Name = "Feb" ,
                Code = "02"
            } ,
            new ListCodeItem
            {
                Name = "Mar" ,
                Code = "03"
            }
        };

        private static NLogLogger Logger = new NLogLogger(typeof(ReconcilationReportViewModel));

        /// <summary>
        /// Being async void, this returns to the caller at the await, so the caller cannot wait for
        /// the export or catch its exceptions; the export itself starts after a 20 ms delay.
        /// </summary>
        public async void AnnualGSTR4AExportToExcel()
        {
            await Task.Delay(20);
			AnnualGSTR4ADataGSTNWiseExportToExcel();
        }

        public static List<string> ViewModeList { get; set; } = new List<string>() { "Saved Data", "Download Data", "Auto Filled Data" };
        public void FYSelectionChanged()
        {
            // If SelectedFY is shorter than four characters or does not start with digits,
            // Substring or Convert throws, and the empty catch leaves the selection unchanged.
            try
            {
                // Only licenses other than SingleUser and Multiuser are limited; the first four
                // characters of each FY string are compared as years, so with a previous FY
                // starting "2023", choosing "2022-23" gives 2022 < 2023 and resets the selection.
                if (!string.IsNullOrEmpty(SelectedFY) && App.LicenseVersion != App.LicenseTypes.SingleUser && App.LicenseVersion != App.LicenseTypes.Multiuser && !string.IsNullOrEmpty(SelectedFY) && Convert.ToInt32(SelectedFY.Substring(0, 4)) < Convert.ToInt32(Controls.Shared.GetPrevFY().Substring(0, 4)))
                {
                    MessageBox.Show("In Demo / Free Version, you can work for Current and Previous FY only. For Other FY support purchase License Version. Contact Example Software Services, Sampletown at 000-0000000");
                    SelectedFY = Controls.Shared.GetCurrFY();
                }
            }
            catch
            {
            }
        }
	}
}
