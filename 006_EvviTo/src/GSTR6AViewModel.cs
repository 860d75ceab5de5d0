/*
 * Holds the state behind a GSTR6A view for one taxpayer: the selected filing period, the licence
 * flag, a taxpayer session and two database contexts, one for the master data and one for the
 * selected year. The constructor fills in form details and then calls LoadData, which opens both
 * contexts. The selection-changed handlers rebuild contexts when the year, month or view mode
 * changes. SendWhatsApp passes event data to the toolbox. Every public method catches and logs its
 * own exceptions instead of passing them to the caller.
 */
using System;
using EvviTo.Core;
using Syncfusion.UI.Xaml.Grid;
using Newtonsoft.Json;
using System.Windows;
using EvviTo.Controls;
using System.Windows.Controls;
using System.Threading.Tasks;
using Syncfusion.Windows.Tools.Controls;
using Microsoft.Win32;
using System.Dynamic;

namespace EvviTo
{
    class GSTR6AViewModel : Workspace
    {
        #region Logger
        /// <summary>
        /// Static, so every instance of this view model writes through the same logger.
        /// </summary>
        private static NLogLogger Logger = new NLogLogger(typeof(GSTR6AViewModel));
        #endregion

        #region fields
        private GSTR6AContext _DatabaseContext;
        private MasterContext _SearchTaxPayerDBContext;

        private TPSession _tpSession;
        #endregion

        #region Public properties
       
        private string _ViewMode { get; set; }
        public string ViewMode {
            get { return this._ViewMode; }

            set
            {
                // An unchanged value returns early, so bound views get no redundant
                // PropertyChanged notification; the other setters use the same guard.
                if (string.Equals(this._ViewMode, value)) return;
                this._ViewMode = value;
                RaisePropertyChanged(nameof(ViewMode));
            }
        }
        private string _FilingPeriod { get; set; }
        public string FilingPeriod
        {
            get { return this._FilingPeriod; }

            set
            {
                if (string.Equals(this._FilingPeriod, value)) return;
                this._FilingPeriod = value;
                RaisePropertyChanged(nameof(FilingPeriod));
            }
        }
        public GSTR6AContext DatabaseContext
        {
            get
            {
                return this._DatabaseContext;
            }

            set
            {
                if (object.Equals(this._DatabaseContext, value)) return;
                this._DatabaseContext = value;
                RaisePropertyChanged(nameof(DatabaseContext));
            }
        }
        public TPSession tpSession
        {
            get
            {
                return this._tpSession;
            }

            set
            {
                if (object.Equals(this._tpSession, value)) return;
                this._tpSession = value;
                RaisePropertyChanged(nameof(tpSession));
            }
        }
        private bool _LicenseVersion { get; set; }
        public bool LicenseVersion
        {
            get
            {
                return this._LicenseVersion; 
            }

            set
            {
                if (this._LicenseVersion == value) return;
                this._LicenseVersion = value;
                RaisePropertyChanged(nameof(LicenseVersion));
            }

        }

        public MasterContext SearchTaxPayerDBContext
        {
            get
            {
                return this._SearchTaxPayerDBContext;
            }

            set
            {
                if (object.Equals(this._SearchTaxPayerDBContext, value)) return;
                this._SearchTaxPayerDBContext = value;
                RaisePropertyChanged(nameof(SearchTaxPayerDBContext));
            }
        }
        #endregion End of Public properties
        #region Constructor
        /// <summary>
        /// If any step throws, the catch only logs it, and the object is still built with whatever
        /// was set before the failure. For example, a null TaxPayerName throws at the Length check,
        /// leaving Header, ViewMode, tpSession and both contexts unset.
        /// </summary>
        public GSTR6AViewModel(EvviTo.Core.SharedModel.TPFormInfo tpfInfo)
        {
            try
            {
                Logger.Debug("Entered GSTR6AViewModel");
                this.FormInfo = tpfInfo;
                if (string.IsNullOrEmpty(this.FormInfo.SelMonth))
                {
                    // The missing month defaults to last month as a two-digit string, so a run in
                    // March gives "02" and a run in January gives "12". SelYear is not changed
                    // here.
                    this.FormInfo.SelMonth = DateTime.Today.AddMonths(-1).ToString("MM");
                }
                this.FilingPeriod = Shared.GetReturnFilingPeriod(this.FormInfo.SelMonth, this.FormInfo.SelYear);

                // Only DemoExpired turns the flag off; every other licence type sets it to true.
                if (App.LicenseVersion != App.LicenseTypes.DemoExpired)
                {
                    this.LicenseVersion = true;
                }
                else
                {
                    this.LicenseVersion = false;
                }

                // Long names are cut to their first 20 characters plus "..". A 25-character name
                // shows 20 of them, while a name of exactly 20 is shown in full.
                if (this.FormInfo.TaxPayerName.Length > 20) Header = "GSTR6A - " + this.FormInfo.TaxPayerName.Substring(0, 20) + "..";
                else Header = "GSTR6A - " + this.FormInfo.TaxPayerName;
                this.ViewMode = "Auto Filled Data";
                this.tpSession = new TPSession(this.FormInfo.TaxPayerID);

                // LoadData is async void and is not awaited. It runs synchronously up to its first
                // await, so both contexts are already assigned when the constructor goes on.
                LoadData();

                Logger.Debug("Exited GSTR6AViewModel");
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }
        }
        /// <summary>
        /// Builds the master context from the "MASTER" connection string and the return context
        /// from the connection string for FormInfo.SelYear.
        /// </summary>
        public async void LoadData()
        {
            try
            {
                Logger.Debug("Entered LoadData");

                SearchTaxPayerDBContext = new MasterContext(Shared.GetCnStrFor("MASTER"));
                DatabaseContext = new GSTR6AContext(Shared.GetCnStrFor(this.FormInfo.SelYear));
               
                // This is the only await. Everything after it runs later, and callers cannot
                // observe when it finishes.
                await Task.Delay(10);

                Logger.Debug("Exited LoadData");
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }
        }
        #endregion

        public void SendWhatsApp(object sender , EvviTo.Core.CiEntitySendWhatsAppMsgEventArgs e) {
            try
            {
                Logger.Debug("Entered SendWhatsApp");
                GroupViewItem groupViewItem = new GroupViewItem();
                groupViewItem.Text = "Send WAPro Msg With DataSource";
                // The event arguments are stored in ToolboxViewModel.DataSource before
                // ToolBoxClick is called with an item whose Text names the action.
                ToolboxViewModel.DataSource = e;
                ToolboxViewModel.ToolBoxClick(groupViewItem,this.FormInfo);
                Logger.Debug("Exited SendWhatsApp");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        public void FYChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            try
            {
                Logger.Debug("Entered FYChanged");

                SearchTaxPayerDBContext = new MasterContext(Shared.GetCnStrFor("MASTER"));
                // The year context is rebuilt from whatever FormInfo.SelYear holds when this event
                // fires, replacing the previous context.
                DatabaseContext = new GSTR6AContext(Shared.GetCnStrFor(this.FormInfo.SelYear));

                Logger.Debug("Exited FYChanged");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Only the master context is replaced; DatabaseContext and FilingPeriod keep their current
        /// values.
        /// </summary>
        public void MonthChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            try
            {
                Logger.Debug("Entered MonthChanged");

                SearchTaxPayerDBContext = new MasterContext(Shared.GetCnStrFor("MASTER"));

                Logger.Debug("Exited MonthChanged");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        /// <summary>
        /// Like MonthChanged, this replaces only the master context; ViewMode itself is not read or
        /// changed here.
        /// </summary>
        public void ViewModeChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            try
            {
                Logger.Debug("Entered ViewModeChanged");

                SearchTaxPayerDBContext = new MasterContext(Shared.GetCnStrFor("MASTER"));

                Logger.Debug("Exited ViewModeChanged");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
    }
}
