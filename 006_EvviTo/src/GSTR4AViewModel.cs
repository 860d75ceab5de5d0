/*
 * Backs a GSTR4A screen for one taxpayer and filing period. The constructor fills in defaults on
 * the supplied TPFormInfo, derives the filing period, header and license flag, creates a
 * TPSession, and then calls LoadData to open two database contexts: a master one and one chosen by
 * the selected year. The FY, month and view-mode selection handlers rebuild those contexts from
 * whatever FormInfo holds when they run. SendWhatsApp passes a send request to the toolbox. Every
 * public method catches and logs its own exceptions, so failures never reach the UI caller.
 */
using System;
using System.ComponentModel;
using System.Data.Entity;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.TextFormatting;
using static EvviTo.Core.SharedModel;
using EvviTo.Core;
using EvviTo.Controls;
using Syncfusion.Data.Extensions;
using Syncfusion.Windows.Tools.Controls;
using Syncfusion.SfSkinManager;
using System.Windows.Threading;
using System.Security.Cryptography;
using Microsoft.Win32;
using Syncfusion.UI.Xaml.Grid;
using Newtonsoft.Json;
using System.Windows.Interop;
using Notifications;
using System.Windows.Threading;
using static EvviTo.Controls.SharedLists;
using EvviTo.API;
using System.Net.Sockets;
using System.Security.Authentication;
using SHDocVw;
using Microsoft.Win32;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.ServiceModel.Security;
using System.Runtime.Serialization.Formatters.Soap;

namespace EvviTo
{
    class GSTR4AViewModel : Workspace, INotifyPropertyChanged
    {
        private string _ViewMode;
        private string _FilingPeriod;
        private GSTR4AContext _DatabaseContext;
        private TPSession _tpSession;
        private bool _LicenseVersion;
        private MasterContext _SearchTaxPayerDBContext;

        public string ViewMode
        {
            get { return _ViewMode; }
            set
            {
                // The comparison is ordinal, so assigning an identical string raises no
                // notification, while a value that differs only in case does: "auto filled data"
                // replaces "Auto Filled Data".
                if (string.Equals(_ViewMode, value, StringComparison.Ordinal)) return;
                _ViewMode = value;
                RaisePropertyChanged("ViewMode");
            }
        }
        public string FilingPeriod
        {
            get { return _FilingPeriod; }
            set
            {
                if (string.Equals(_FilingPeriod, value, StringComparison.Ordinal)) return;
                _FilingPeriod = value;
                RaisePropertyChanged("FilingPeriod");
            }
        }
        public GSTR4AContext DatabaseContext
        {
            get { return _DatabaseContext; }
            set
            {
                // object.Equals also treats two nulls as equal, so clearing an already-null
                // context raises nothing.
                if (object.Equals(_DatabaseContext, value)) return;
                _DatabaseContext = value;
                RaisePropertyChanged("DatabaseContext");
            }
        }
        public TPSession tpSession 
        {
            get { return _tpSession; }
            set 
            {
                if (object.Equals(_tpSession, value)) return;
                
                _tpSession = value;
                RaisePropertyChanged("tpSession");
            }
        }
        public bool LicenseVersion 
        {
            get { return _LicenseVersion; }
            set
            {
                if (_LicenseVersion == value) return; 
                _LicenseVersion = value; 
                RaisePropertyChanged("LicenseVersion");
            }
        }
        public MasterContext SearchTaxPayerDBContext
        {
            get { return _SearchTaxPayerDBContext; }
            set
            {
                if (object.Equals(_SearchTaxPayerDBContext, value)) return;
                _SearchTaxPayerDBContext = value;
                RaisePropertyChanged("SearchTaxPayerDBContext");
            }
        }
        public GSTR4AViewModel(TPFormInfo tpfInfo)
        {
            try
            {
                Logger.Debug("Entered GSTR4AViewModel");
                FormInfo = tpfInfo;
                // An empty or null month is replaced with "06" before the filing period is
                // derived. The replacement is written into the caller's TPFormInfo, not into a
                // copy.
                if (string.IsNullOrEmpty(FormInfo.SelMonth))
                {
                    FormInfo.SelMonth = "06";
                }                

                FilingPeriod = Shared.GetReturnFilingPeriod(FormInfo.SelMonth, FormInfo.SelYear);

                // The header is capped at 20 name characters. A 25-character name shows its first
                // 20 characters followed by "..", and a name of exactly 20 characters is shown
                // whole.
                if (FormInfo.TaxPayerName.Length > 20)
                {
                    Header = "GSTR4A - " + FormInfo.TaxPayerName.Substring(0, 20) + "..";
                }
                else
                {
                    Header = "GSTR4A - " + FormInfo.TaxPayerName;
                }
                // The flag is true for every license type except Multiuser.
                if (App.LicenseVersion != App.LicenseTypes.Multiuser)
                {
                    LicenseVersion = true;
                }
                else
                {
                    LicenseVersion = false;
                }
                ViewMode = "Auto Filled Data";
                // A null TaxPayerName throws on the Length check above before this line runs. The
                // catch below then logs the error, and tpSession and both contexts stay unset.
                tpSession = new TPSession(FormInfo.TaxPayerID);
                LoadData();
                Logger.Debug("Exited GSTR4AViewModel");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        /// <summary>
        /// The method is async void and its try/catch is its only error handling. Both contexts are
        /// assigned before the first await, so they already exist by the time the constructor's
        /// call returns.
        /// </summary>
        public async void LoadData()
        {
            try
            {
                Logger.Debug("Entered LoadData");
                SearchTaxPayerDBContext = new MasterContext(Shared.GetCnStrFor("MASTER"));
                // The year-specific context takes its connection string from FormInfo.SelYear,
                // while the master context uses the fixed "MASTER" key.
                DatabaseContext = new GSTR4AContext(Shared.GetCnStrFor(FormInfo.SelYear));
                await Task.Delay(10);
                Logger.Debug("Exited LoadData");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        public void FYChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                Logger.Debug("Entered FYChanged");
                // SelYear is read when the handler runs, so the new year must already be stored in
                // FormInfo when the selection event fires. Both contexts are replaced.
                SearchTaxPayerDBContext = new MasterContext(Shared.GetCnStrFor("MASTER"));
                DatabaseContext = new GSTR4AContext(Shared.GetCnStrFor(FormInfo.SelYear));
                Logger.Debug("Exited FYChanged");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        public void MonthChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                Logger.Debug("Entered MonthChanged");
                // Only the master context is rebuilt here. FilingPeriod is not recomputed from the
                // new month.
                SearchTaxPayerDBContext = new MasterContext(Shared.GetCnStrFor("MASTER"));
                Logger.Debug("Exited MonthChanged");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        public void ViewModeChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                Logger.Debug("Entered ViewModeChanged");
                // As in MonthChanged, only the master context is replaced.
                SearchTaxPayerDBContext = new MasterContext(Shared.GetCnStrFor("MASTER"));
                Logger.Debug("Exited ViewModeChanged");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        public void SendWhatsApp(object sender, CiEntitySendWhatsAppMsgEventArgs e)
        {
            try
            {
                Logger.Debug("Entered SendWhatsApp");
                GroupViewItem item = new GroupViewItem();
                // The event args go to the toolbox through ToolboxViewModel.DataSource rather than
                // as a call argument. For that reason they are assigned before ToolBoxClick is
                // invoked with this item and FormInfo.
                item.Text = "Send WAPro Msg With DataSource";
                ToolboxViewModel.DataSource = e;
                ToolboxViewModel.ToolBoxClick(item, FormInfo);
                Logger.Debug("Exited SendWhatsApp");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        private static NLogLogger Logger = new NLogLogger(typeof(GSTR4AViewModel));
    }
}
