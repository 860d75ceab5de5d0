/*
 * Backs the IMS supplier view tab for one taxpayer. The constructor fills in a default month,
 * derives FilingPeriod, reads licence flags from App and sets a header. It then creates the data
 * contexts and the taxpayer session. The IMSSUP and return-status contexts use the connection
 * string of FormInfo.SelYear, while the master context stays on MASTER. FYChanged rebuilds the two
 * year-bound contexts and repeats the IMSOutDBChanges update for whatever year FormInfo holds at
 * that moment. Each method logs its entry and exit and catches its own exceptions.
 */
using Caliburn.Micro;
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Serialization;
using System.Runtime.CompilerServices;
using Syncfusion.Windows.Tools.Controls;
using EvviTo.Controls.Properties;
using EvviTo.API;
using EvviTo.Core;
using static EvviTo.Core.SharedModel;
using EvviTo.Controls;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;

namespace EvviTo
{
    class IMSSupplierDashboardViewModel : Workspace
    {
        //return context changes
        private ReturnStatusContext _DatabaseReturnStatusContext = null;
        /// <summary>
        /// Return-status context for the selected year. LoadReturnStatusData, LoadIMSData and
        /// FYChanged each assign a new instance to it.
        /// </summary>
        public ReturnStatusContext DatabaseReturnStatusContext
        {
            get { return _DatabaseReturnStatusContext; }
            set
            {
                if (object.Equals(_DatabaseReturnStatusContext, value))
                {
                    return;
                }
                _DatabaseReturnStatusContext = value;

                RaisePropertyChanged("DatabaseReturnStatusContext");
            }
        }

        /// <summary>
        /// One logger for the type, shared by all instances.
        /// </summary>
        static NLogLogger Logger = new NLogLogger(typeof(IMSSupplierDashboardViewModel));


        #region Properties
        private IMSSUPContext _DatabaseContext = null;
        /// <summary>
        /// IMSSUP context on the connection string of FormInfo.SelYear, replaced by a new instance
        /// whenever FYChanged runs.
        /// </summary>
        public IMSSUPContext DatabaseContext
        {
            get { return _DatabaseContext; }
            set
            {
                if (object.Equals(_DatabaseContext, value))
                {
                    return;
                }
                _DatabaseContext = value;

                RaisePropertyChanged("DatabaseContext");
            }
        }


        private MasterContext _SearchTaxPayerDBContext = null;
        /// <summary>
        /// Context on the MASTER connection string; created once in LoadIMSData and not rebuilt
        /// when the year changes.
        /// </summary>
        public MasterContext SearchTaxPayerDBContext
        {
            get { return _SearchTaxPayerDBContext; }
            set
            {
                if (object.Equals(_SearchTaxPayerDBContext, value))
                {
                    return;
                }
                _SearchTaxPayerDBContext = value;

                RaisePropertyChanged("SearchTaxPayerDBContext");
            }
        }


        private TPSession _tpSession;

        /// <summary>
        /// Session for FormInfo.TaxPayerID, created last in the constructor, so it stays null if an
        /// earlier step throws.
        /// </summary>
        public TPSession tpSession
        {
            get { return _tpSession; }
            set
            {
                if (object.Equals(_tpSession, value))
                {
                    return;
                }
                _tpSession = value;

                RaisePropertyChanged("tpSession");
            }
        }

        private bool _LicenseVersion;

        /// <summary>
        /// True unless App reports the licence as DemoExpired.
        /// </summary>
        public bool LicenseVersion
        {
            get { return _LicenseVersion; }
            set
            {
                if (_LicenseVersion == value)
                {
                    return;
                }
                _LicenseVersion = value;

                RaisePropertyChanged("LicenseVersion");
            }
        }

        private bool _IsCorporateVersion;

        public bool IsCorporateVersion
        {
            get { return _IsCorporateVersion; }
            set
            {
                if (_IsCorporateVersion == value)
                {
                    return;
                }
                _IsCorporateVersion = value;

                RaisePropertyChanged("IsCorporateVersion");
            }
        }

        private int _NumberOfTransactionsSupported;

        /// <summary>
        /// Copied from App once in the constructor.
        /// </summary>
        public int NumberOfTransactionsSupported
        {
            get { return _NumberOfTransactionsSupported; }
            set
            {
                if (_NumberOfTransactionsSupported == value)
                {
                    return;
                }
                _NumberOfTransactionsSupported = value;

                RaisePropertyChanged("NumberOfTransactionsSupported");
            }
        }

        private string _FilingPeriod;

        /// <summary>
        /// Computed once in the constructor from the month and year in FormInfo; neither
        /// MonthChanged nor FYChanged recomputes it.
        /// </summary>
        public string FilingPeriod
        {
            get { return _FilingPeriod; }
            set
            {
                if (string.Equals(_FilingPeriod, value, StringComparison.Ordinal))
                {
                    return;
                }
                _FilingPeriod = value;

                RaisePropertyChanged("FilingPeriod");
            }
        }

        #endregion

        /// <summary>
        /// Exceptions are logged and swallowed, so a failure such as a null TaxPayerName at the
        /// header step skips the loads and the session.
        /// </summary>
        public IMSSupplierDashboardViewModel(TPFormInfo tpfInfo)
        {
            try
            {
                Logger.Debug("Entered Constructor");

                this.FormInfo = tpfInfo;

                if (string.IsNullOrEmpty(this.FormInfo.SelMonth))
                {
                    // The default is written back into the shared FormInfo, so other holders of
                    // that object see it too. Only the month is set: in month 01 this gives "12",
                    // and SelYear keeps the value it was passed with.
                    this.FormInfo.SelMonth = DateTime.Today.AddMonths(-1).ToString("MM");
                }

                // Runs after the default, so SelMonth is never empty at this point.
                FilingPeriod = Shared.GetReturnFilingPeriod(this.FormInfo.SelMonth, this.FormInfo.SelYear);

                if (App.LicenseVersion != App.LicenseTypes.DemoExpired)
                {
                    LicenseVersion = true;
                }
                else
                {
                    LicenseVersion = false;
                }
                this.IsCorporateVersion = App.IsCorporateVersion;
                this.NumberOfTransactionsSupported = App.NumberOfTransactionsSupported;
                // Names over 20 characters keep their first 20 plus "..", so a 30-character name
                // shows 22 characters after the prefix.
                if (this.FormInfo.TaxPayerName.Length > 20)
                {
                    this.Header = "IMS Supplier View - " + this.FormInfo.TaxPayerName.Substring(0, 20) + "..";
                }
                else
                {
                    this.Header = "IMS Supplier View - " + this.FormInfo.TaxPayerName;
                }

                // LoadReturnStatusData creates a ReturnStatusContext first; LoadIMSData then
                // assigns a fresh one for the same year, together with the other two contexts.
                LoadReturnStatusData();
                LoadIMSData();
                tpSession = new TPSession(this.FormInfo.TaxPayerID);
                Logger.Debug("Exited Constructor");

            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Builds the master context, then the year-bound IMSSUP context, runs the outward IMS
        /// update and ends with a return-status context, all in one try.
        /// </summary>
        public async void LoadIMSData()
        {
            try
            {
                Logger.Debug("Entered LoadIMSData");

                //the EF context. shared across the entire VM
                SearchTaxPayerDBContext = new MasterContext(Shared.GetCnStrFor("MASTER"));

                //the EF context. shared across the entire VM
                DatabaseContext = new IMSSUPContext(Shared.GetCnStrFor(FormInfo.SelYear));

                // The connection string and the database name are both taken for FormInfo.SelYear,
                // so the update targets the same database the IMSSUP context was just opened on.
                IMSOutDBChanges.UpdateIMSDBChanges(Shared.GetCnStrFor(FormInfo.SelYear), Shared.GetDBName(FormInfo.SelYear));

                //the EF context. shared across the entire VM
                DatabaseReturnStatusContext = new ReturnStatusContext(Shared.GetCnStrFor(FormInfo.SelYear));

                Logger.Debug("Exited LoadIMSData");

            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Routes a message request from a control to the toolbox, as if the item with this text
        /// had been clicked.
        /// </summary>
        public void SendWhatsApp(Object sender, CiEntitySendWhatsAppMsgEventArgs e)
        {
            try
            {
                Logger.Debug("Entered SendWhatsApp");

                GroupViewItem obj = new GroupViewItem();
                obj.Text = "Send WAPro Msg With DataSource";

                // Set before ToolBoxClick, which is given only the item and FormInfo, so the
                // static DataSource is how e reaches it.
                ToolboxViewModel.DataSource = e;
                //call the toolbox viewmodel
                ToolboxViewModel.ToolBoxClick(obj, FormInfo);

                Logger.Debug("Exited SendWhatsApp");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Builds only the return-status context for FormInfo.SelYear. A failure is logged here,
        /// and the constructor still goes on to LoadIMSData.
        /// </summary>
        public async void LoadReturnStatusData()
        {
            try
            {
                Logger.Debug("Entered LoadReturnStatusData");

                //the EF context. shared across the entire VM
                DatabaseReturnStatusContext = new ReturnStatusContext(Shared.GetCnStrFor(FormInfo.SelYear));

                Logger.Debug("Exited LoadReturnStatusData");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }


        /// <summary>
        /// Reads FormInfo.SelYear at the moment the event fires, so that value must already hold
        /// the new year. The master context is left as is, since its connection string does not
        /// depend on the year.
        /// </summary>
        public void FYChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            try
            {
                Logger.Debug("Entered FYChanged");

                //the EF context. shared across the entire VM
                DatabaseContext = new IMSSUPContext(Shared.GetCnStrFor(FormInfo.SelYear));
                IMSOutDBChanges.UpdateIMSDBChanges(Shared.GetCnStrFor(FormInfo.SelYear), Shared.GetDBName(FormInfo.SelYear));
                //the EF context. shared across the entire VM
                DatabaseReturnStatusContext = new ReturnStatusContext(Shared.GetCnStrFor(FormInfo.SelYear));

                Logger.Debug("Exited FYChanged");

            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Logs entry and exit only; FilingPeriod and the contexts are left untouched when the
        /// month changes.
        /// </summary>
        public void MonthChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            try
            {
                Logger.Debug("Entered MonthChanged");

                Logger.Debug("Exited MonthChanged");

            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

    }
}
