/*
 * Backs the IMS dashboard tab for one taxpayer. The constructor copies the form info, builds the
 * list of offered return periods when no month is chosen, reads licence flags from App and sets a
 * header. It then calls LoadIMSData and creates the taxpayer session. LoadIMSData opens two Entity
 * Framework contexts on the MASTER connection string and awaits
 * IMSInwardDBChanges.UpdateIMSInwardDBChanges on that database. Because LoadIMSData is async void,
 * the constructor does not wait for it: both contexts are assigned before its first await, but the
 * update may still be running when tpSession is set.
 */
using Caliburn.Micro;
using System;
using System.Collections.Generic;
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
    /// <summary>
    /// FormInfo, Header and RaisePropertyChanged are not declared here, so they come from the
    /// Workspace base chain.
    /// </summary>
    class IMSDashboardViewModel : Workspace
    {
        /// <summary>
        /// One logger for the type, shared by all instances; every method logs its entry, its exit
        /// and any exception it catches through it.
        /// </summary>
        static NLogLogger Logger = new NLogLogger(typeof(IMSDashboardViewModel));


        #region Properties
        private IMSContext _DatabaseContext = null;
        /// <summary>
        /// IMS context created by LoadIMSData on the MASTER connection string, and null until that
        /// runs. Assigning the same instance again raises no change notification.
        /// </summary>
        public IMSContext DatabaseContext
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
        /// A second context on the same MASTER connection string, held as its own instance apart
        /// from DatabaseContext.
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
        /// Session for FormInfo.TaxPayerID, created as the last step of the constructor, so it
        /// stays null if any earlier step throws.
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
        /// True unless App reports the licence as DemoExpired; set once in the constructor.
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

        private List<string> _Gstr2BRetPeriodList;

        /// <summary>
        /// Lists compare by reference here, so only assigning a new list raises the notification;
        /// calling Add on the current list does not.
        /// </summary>
        public List<string> Gstr2BRetPeriodList
        {
            get { return _Gstr2BRetPeriodList; }
            set
            {
                if (object.Equals(_Gstr2BRetPeriodList, value))
                {
                    return;
                }
                _Gstr2BRetPeriodList = value;

                RaisePropertyChanged("Gstr2BRetPeriodList");
            }
        }

        private string _Gstr2BRetPeriod;

        /// <summary>
        /// Compared ordinally, so a value that differs only in letter case still counts as a
        /// change. Nothing in this class assigns it.
        /// </summary>
        public string Gstr2BRetPeriod
        {
            get { return _Gstr2BRetPeriod; }
            set
            {
                if (string.Equals(_Gstr2BRetPeriod, value, StringComparison.Ordinal))
                {
                    return;
                }
                _Gstr2BRetPeriod = value;

                RaisePropertyChanged("Gstr2BRetPeriod");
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
        #endregion

        /// <summary>
        /// Any exception is logged and swallowed, so a failure part way leaves the later steps
        /// undone. For example, a null TaxPayerName throws at the length check: LoadIMSData is then
        /// never called and tpSession stays null.
        /// </summary>
        public IMSDashboardViewModel(TPFormInfo tpfInfo)
        {
            try
            {
                Logger.Debug("Entered Constructor");

                this.FormInfo = tpfInfo;

                // The period list is built only when no month is chosen; otherwise
                // Gstr2BRetPeriodList stays null.
                if (string.IsNullOrEmpty(this.FormInfo.SelMonth))
                {
                    string tempfiledPeriod;
                    DateTime today = DateTime.Today;
                    // The first entry is whatever GetReturnFilingPeriod returns for the current
                    // month number and the selected year.
                    tempfiledPeriod = Shared.GetReturnFilingPeriod(today.ToString("MM"), this.FormInfo.SelYear);

                    Gstr2BRetPeriodList = new List<string>();
                    Gstr2BRetPeriodList.Add(tempfiledPeriod);
                    // Twelve more entries step back one month at a time from today in MMyyyy form,
                    // making thirteen in all. The year part follows the calendar: in month 01,
                    // AddMonths(-1) gives month 12 of the previous year, and AddMonths(-12) gives
                    // month 01 of the previous year.
                    Gstr2BRetPeriodList.Add(DateTime.Today.AddMonths(-1).ToString("MMyyyy"));
                    Gstr2BRetPeriodList.Add(DateTime.Today.AddMonths(-2).ToString("MMyyyy"));
                    Gstr2BRetPeriodList.Add(DateTime.Today.AddMonths(-3).ToString("MMyyyy"));
                    Gstr2BRetPeriodList.Add(DateTime.Today.AddMonths(-4).ToString("MMyyyy"));
                    Gstr2BRetPeriodList.Add(DateTime.Today.AddMonths(-5).ToString("MMyyyy"));
                    Gstr2BRetPeriodList.Add(DateTime.Today.AddMonths(-6).ToString("MMyyyy"));
                    Gstr2BRetPeriodList.Add(DateTime.Today.AddMonths(-7).ToString("MMyyyy"));
                    Gstr2BRetPeriodList.Add(DateTime.Today.AddMonths(-8).ToString("MMyyyy"));
                    Gstr2BRetPeriodList.Add(DateTime.Today.AddMonths(-9).ToString("MMyyyy"));
                    Gstr2BRetPeriodList.Add(DateTime.Today.AddMonths(-10).ToString("MMyyyy"));
                    Gstr2BRetPeriodList.Add(DateTime.Today.AddMonths(-11).ToString("MMyyyy"));
                    Gstr2BRetPeriodList.Add(DateTime.Today.AddMonths(-12).ToString("MMyyyy"));
                }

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
                // Names over 20 characters are cut to their first 20 plus "..", so a 25-character
                // name shows 22 characters after the prefix. A name of exactly 20 characters is
                // kept whole.
                if (this.FormInfo.TaxPayerName.Length > 20)
                {
                    this.Header = "IMS - " + this.FormInfo.TaxPayerName.Substring(0, 20) + "..";
                }
                else
                {
                    this.Header = "IMS - " + this.FormInfo.TaxPayerName;
                }

                // Both contexts are assigned during this call, but the database update it starts
                // may finish after the constructor has returned.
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
        /// The work runs inside its own try, so failures here, including those after the await, are
        /// logged by this method and never reach the constructor's handler.
        /// </summary>
        public async void LoadIMSData()
        {
            try
            {
                Logger.Debug("Entered LoadIMSData");

                //the EF context. shared across the entire VM
                string MasterConnectionString = Shared.GetCnStrFor("MASTER");

                // The connection string is looked up once and reused for both contexts and for the
                // update below, so all three point at the same database.
                SearchTaxPayerDBContext = new MasterContext(MasterConnectionString);

                //the EF context. shared across the entire VM
                DatabaseContext = new IMSContext(MasterConnectionString);

                // Awaited, so "Exited LoadIMSData" is logged only after the update completes.
                await IMSInwardDBChanges.UpdateIMSInwardDBChanges(MasterConnectionString, Shared.GetDBName("MASTER"));

                Logger.Debug("Exited LoadIMSData");


            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Hands a message request raised by a control to the toolbox, as if the item with this
        /// text had been clicked.
        /// </summary>
        public void SendWhatsApp(Object sender, CiEntitySendWhatsAppMsgEventArgs e)
        {
            try
            {
                Logger.Debug("Entered SendWhatsApp");

                GroupViewItem obj = new GroupViewItem();
                obj.Text = "Send WAPro Msg With DataSource";

                // The event arguments go into the static ToolboxViewModel.DataSource before
                // ToolBoxClick runs. ToolBoxClick itself receives only the item and FormInfo, so
                // this static property is the only path by which e reaches it here.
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
        /// Writes entry and exit to the log; any exception is logged rather than thrown.
        /// </summary>
        public async void LoadReturnStatusData()
        {
            try
            {
                Logger.Debug("Entered LoadReturnStatusData");

                Logger.Debug("Exited LoadReturnStatusData");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        #region Download
        /// <summary>
        /// Receives a download result typed on IMSModel and logs entry and exit.
        /// </summary>
        public void DownloadDataCompleted(object sender, TxnRespWithObj<IMSModel> txnResp)
        {
            try
            {
                Logger.Debug("Entered DownloadDataCompleted");
                Logger.Debug("Exited DownloadDataCompleted");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        #endregion


        #region Upload
        public async void UploadDataCompleted(object sender, TxnRespWithTransAndRefID e)
        {
            // This check sits outside the try, so a null result returns without writing anything
            // to the log.
            if (e == null)
                return;

            try
            {

                Logger.Debug("Entered UploadDataCompleted");
                Logger.Debug("Exited UploadDataCompleted");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        #endregion // Upload
    }
}
