/*
 * Holds three jobs for the taxpayer index screen: launching a bundled updater executable if it
 * exists, showing due-date reminders, and opening deletion logs through the toolbox handler.
 * ShowNotifications reads reminder settings and enabled reminder rows from the MASTER database.
 * For each row it turns period, month and year codes into text relative to today and asks
 * WhetherToShowAlert whether today falls inside that row's reminder window. It then fills the
 * row's message template and shows the result as a message box or a timed toast. Reminder and
 * deletion-log errors are logged, and updater launch errors are discarded.
 */
using Caliburn.Micro;
using PrideTor;
using Notifications.Wpf;
using Syncfusion.Windows.Tools.Controls;
using System;
using System.Data;
using System.Data.Entity;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using TaxPro;
using TaxPro.Update;
using EvviTo.API;
using EvviTo.Controls;
using EvviTo.Controls.Common;
using EvviTo.Core;

namespace EvviTo
{
    public partial class TaxPayerIndexViewModel : Workspace, System.ComponentModel.INotifyPropertyChanged
    {
        async void StartChromeDriverUpdater()
        {
            // Nothing runs if the executable is missing from the application base directory.
            if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + @"AutoUpdateChromeDriver.exe"))
            {
                try
                {
                    Process process = new Process
                    {
                        StartInfo = new ProcessStartInfo
                        {
                            FileName = AppDomain.CurrentDomain.BaseDirectory + @"AutoUpdateChromeDriver.exe",
                            WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory,
                            Arguments = "",
                            WindowStyle = ProcessWindowStyle.Hidden

                        }

                    };
                    // The process is started hidden and not awaited, so the app carries on without
                    // waiting for it; a failure to start is swallowed.
                    process.Start();
                }
                catch (Exception)
                {  }
            }
        }
        async Task ShowNotifications()
        {
            try
            {
                // Ensures the reminder tables exist in MASTER before the context queries them.
                await DueDateReminderDBChanges.AddOrUpdateDueDateReminderTables(Shared.GetCnStrFor("MASTER"), Shared.GetDBName("MASTER"));
                DueDateReminderContext ddrc = new DueDateReminderContext(Shared.GetCnStrFor("MASTER"));
                if (ddrc != null)
                {
                    bool ShowNotificationInMsgBox = false;
                    var dsMain = await ddrc.dbDueDateReminderMain.FirstOrDefaultAsync();
                    // Only the first settings row is read, and reminders run only when that row
                    // enables alerts on software open; otherwise the method ends without showing
                    // anything.
                    if (dsMain != null && dsMain.CheckAlertOnSoftwareOpen)
                    {
                        // Chosen once for all rows: when true, each alert is a modal MessageBox
                        // that blocks the loop until OK is pressed, and otherwise each alert is a
                        // 60-second toast.
                        ShowNotificationInMsgBox = dsMain?.ShowNotificationInMsgBox == true;
                        var drDetails = await ddrc.dbDueDateReminderDetails.Where(x => x.IsEnable && x.NotificationId == dsMain.NotificationId).ToListAsync();
                        if (drDetails != null)
                        {
                            string strReturnPeriod = "", strAYFY = "", strDueMonth = "", strYYYY = "";

                            foreach (EvviTo.Core.DueDateReminderDetails DueDateRem in drDetails)
                            {
                                // Resets the per-row strings so an unmatched code never carries
                                // over a value from the previous row.
                                strReturnPeriod = ""; strDueMonth = ""; strAYFY = ""; strYYYY = "";

                                string strFY = Shared.GetFYFromdate();
                                // The codes are relative to today: "M" gives the current month
                                // abbreviation, "M-1" the previous month, "NA" an empty string,
                                // and any other value is used as literal text.
                                switch (DueDateRem.ReturnPeriod)
                                {
                                    case "M":
                                        strReturnPeriod = DateTime.Today.ToString("MMM");
                                        break;
                                    case "M-1":
                                        strReturnPeriod = DateTime.Today.AddMonths(-1).ToString("MMM");
                                        break;
                                    case "NA":
                                        strReturnPeriod = "";
                                        break;
                                    default:
                                        strReturnPeriod = DueDateRem.ReturnPeriod;
                                        break;
                                }
                                switch (DueDateRem.DueMonth)
                                {
                                    case "M":
                                        strDueMonth = DateTime.Today.ToString("MMM");
                                        break;
                                    case "M+1":
                                        strDueMonth = DateTime.Today.AddMonths(1).ToString("MMM");
                                        break;
                                    default:
                                        strDueMonth = DueDateRem.DueMonth;
                                        break;
                                }

                                // Treats Jan–Mar as belonging to the part of the financial-year
                                // string after index 5 and every other month to its first four
                                // characters, so the year comes from the FY string and not from
                                // today's calendar year.
                                if (strDueMonth.ToUpper() == "JAN" || strDueMonth.ToUpper() == "FEB" || strDueMonth.ToUpper() == "MAR")
                                {
                                    strYYYY = strFY.Substring(5);
                                }
                                else
                                {
                                    strYYYY = strFY.Substring(0, 4);
                                }

                                // FY-n and FY+n shift both numeric parts of the FY string by n and
                                // join them with a hyphen; a code not listed here leaves {AYFY}
                                // replaced with an empty string.
                                switch (DueDateRem.AYFY)
                                {
                                    case "FY":
                                        strAYFY = Shared.GetFYFromdate();
                                        break;
                                    case "FY-1":
                                        strAYFY = $"{Convert.ToInt32(strFY.Substring(0, 4)) - 1}-{Convert.ToInt32(strFY.Substring(5)) - 1}";
                                        break;
                                    case "FY-2":
                                        strAYFY = $"{Convert.ToInt32(strFY.Substring(0, 4)) - 2}-{Convert.ToInt32(strFY.Substring(5)) - 2}";
                                        break;
                                    case "FY+1":
                                        strAYFY = $"{Convert.ToInt32(strFY.Substring(0, 4)) + 1}-{Convert.ToInt32(strFY.Substring(5)) + 1}";
                                        break;
                                }

                                // Each row is checked on its own, so several rows can raise alerts
                                // in one run, and an exception in any row stops all the rows after
                                // it.
                                if (await WhetherToShowAlert(DueDateRem, strDueMonth, strYYYY))
                                {
                                    string strDispMsg = DueDateRem.Message;
                                    strDispMsg = strDispMsg.Replace("{DESC}", DueDateRem.Description);
                                    strDispMsg = strDispMsg.Replace("{AYFY}", strAYFY);
                                    strDispMsg = strDispMsg.Replace("{RF}", DueDateRem.ReturnFrequency);
                                    strDispMsg = strDispMsg.Replace("{RP}", strReturnPeriod);
                                    strDispMsg = strDispMsg.Replace("{DM}", strDueMonth);
                                    // DueDate is padded to two digits, so 5 becomes "05".
                                    strDispMsg = strDispMsg.Replace("{DD}", DueDateRem.DueDate.ToString("D2"));
                                    strDispMsg = strDispMsg.Replace("{yyyy}", strYYYY);
                                    // If ReminderDate is null, the replacement value is null, and
                                    // String.Replace then removes {RD} instead of substituting
                                    // text.
                                    strDispMsg = strDispMsg.Replace("{RD}", DueDateRem?.ReminderDate?.ToString("dd-MMM-yyyy"));

                                    if (ShowNotificationInMsgBox)
                                    {
                                        MessageBox.Show(strDispMsg, "EvviTo : " + DueDateRem.Title, MessageBoxButton.OK, MessageBoxImage.Information);
                                    }
                                    else
                                    {
                                        _notificationManager.Show(new NotificationContent
                                        {
                                            Title = "EvviTo : " + DueDateRem.Title,
                                            Message = strDispMsg,
                                            Type = NotificationType.Information
                                        }, "", new TimeSpan(0, 0, 60));
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch(Exception Ex)
            {
                Logger.Error(Ex);
            }
        }

        public async void DeletionLogs()
        {
            try
            {
                Logger.Debug($"Entered DeletionLogs");
                GroupViewItem fwindow = new GroupViewItem
                {
                    Text = "Deletion Logs",
                };
                // Goes through the same handler as a toolbox click and passes an item whose Text
                // names the entry, plus the current FormInfo.
                ToolboxViewModel.ToolBoxClick(fwindow,FormInfo);
                Logger.Debug($"Exited DeletionLogs");
            }
            catch (Exception Ex)
            {
                Logger.Error(Ex);
            }
        }
        /// <summary>
        /// Returns true when today falls in the window of ReminderStartBeforeNoOfDays days ending
        /// on the target date, both ends inclusive. For example, with 5 days and a due day of 20,
        /// alerts show from day 15 through day 20.
        /// </summary>
        private async Task<bool> WhetherToShowAlert(DueDateReminderDetails DueDateRem, string strDueMonth, string strYYYY)
        {
            bool IsAlertToShow = false;
            try
            {
                await Task.Delay(20);
                // An explicit ReminderDate takes priority; only when it is unset or outside its
                // window is the due date built from day, month and year.
                if (DueDateRem.ReminderDate != null && DueDateRem.ReminderDate != DateTime.MinValue)
                {
                    if (DateTime.Today >= DueDateRem.ReminderDate?.AddDays(-DueDateRem.ReminderStartBeforeNoOfDays) && DateTime.Today <= DueDateRem?.ReminderDate)
                    {
                        IsAlertToShow = true;
                        return IsAlertToShow;
                    }
                }
                // Parsing uses the current culture, which matches month abbreviations produced by
                // ToString("MMM"); a literal DueMonth or a year string that does not fit
                // "dd-MMM-yyyy" throws, gets logged, and the method returns false.
                DateTime dtDueDateTime = DateTime.ParseExact($"{DueDateRem.DueDate.ToString("D2")}-{strDueMonth}-{strYYYY}", "dd-MMM-yyyy", System.Globalization.CultureInfo.CurrentCulture);
                if (dtDueDateTime != DateTime.MinValue && (DateTime.Today >= dtDueDateTime.AddDays(-DueDateRem.ReminderStartBeforeNoOfDays) && DateTime.Today <= dtDueDateTime))
                {
                    IsAlertToShow = true;
                    return IsAlertToShow;
                }
            }
            catch(Exception Ex)
            {
                Logger.Error(Ex);
            }
            return IsAlertToShow;
        }
    }
}
