/*
 * Sets up a per-taxpayer notice management workspace. The constructor records the form info,
 * derives license flags from static App state, builds a tab header from the taxpayer name, starts
 * loading the notice database context and opens a taxpayer session. Loading runs as an async void
 * method, so the constructor continues as soon as the schema update call awaits, and the session
 * is created before that update has finished. Outgoing message requests are passed on to the
 * shared toolbox through static state, and every step logs and swallows its exceptions.
 */
namespace EvviTo
{
    using Caliburn.Micro;
    using System;
    using EvviTo.Controls;
    using EvviTo.Core;
    using Controls.Common;
    using Syncfusion.Windows.Tools.Controls;
    using GenerateUDIN;
    using System.Windows;
    using TaxPro.Update;
    using System.Web;
    using System.Diagnostics;
    using NLog;
    using MySql.Data.MySqlClient;

    class NoticeManagementViewModel : Workspace
    {
        #region " fields "

        #region NoticeManagement

        /// <summary>
        /// The Logger.
        /// </summary>
        private static NLogLogger Logger = new NLogLogger(typeof(NoticeManagementViewModel));

        /// <summary>
        /// The  Database Context
        /// </summary>
        private EvviTo.Core.NoticeManagementContext _DatabaseContext;
        /// <summary>
        /// The value for  Database Context
        /// </summary>
        public EvviTo.Core.NoticeManagementContext DatabaseContext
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

        /// <summary>
        /// The TPSession.
        /// </summary>
        private TPSession _tpSession;
        /// <summary>
        /// The value for TPSession .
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

        /// <summary>
        /// This is property check License Version
        /// </summary>
        private bool _LicenseVersion;
        /// <summary>
        /// False only for an expired demo license; every other license type sets it to true.
        /// </summary>
        public bool LicenseVersion
        {
            get { return _LicenseVersion; }
            set
            {
                if (this._LicenseVersion == value)
                    return;
                this._LicenseVersion = value;
                this.RaisePropertyChanged("LicenseVersion");
            }
        }

        /// <summary>
        /// This is property check corporate Version
        /// </summary>
        private bool _IsCorporateVersion;
        public bool IsCorporateVersion
        {
            get { return _IsCorporateVersion; }
            set
            {
                if (this._IsCorporateVersion == value)
                    return;
                this._IsCorporateVersion = value;
                this.RaisePropertyChanged("IsCorporateVersion");
            }
        }


        public NoticeManagementViewModel(EvviTo.Core.SharedModel.TPFormInfo tpfInfo)
        {
            // Any failure below is logged and stops the rest of the constructor. For example, a
            // null taxpayer name leaves the header unset and no session created.
            try
            {
                Logger.Debug("Entered Constructor");
                FormInfo = tpfInfo;
                if (App.LicenseVersion != App.LicenseTypes.DemoExpired)
                {
                    LicenseVersion = true;
                }
                else
                {
                    LicenseVersion = false;
                }

                IsCorporateVersion = App.IsCorporateVersion;

                // Long names are cut to keep the tab header short. A 25-character name keeps its
                // first 20 characters followed by "..", while a 20-character name is shown whole.
                if (FormInfo.TaxPayerName.Length > 20)
                {
                    Header = "Notice Management" + " - " + FormInfo.TaxPayerName.Substring(0, 20) + "..";
                }
                else
                {
                    Header = "Notice Management" + " - " + FormInfo.TaxPayerName;
                }
                // This call is not awaited, since the method is async void. Exceptions inside it
                // are caught there and never reach this try block.
                LoadNoticeData();
                tpSession = new TPSession(FormInfo.TaxPayerID);
                Logger.Debug("Exited Constructor");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Creates the notice database context on the master connection string, then applies the
        /// notice schema changes to the master database. The context is assigned before the await,
        /// so it is already set while the update runs.
        /// </summary>
        public async void LoadNoticeData()
        {
            try
            {
                Logger.Debug("Entered LoadIMSData");

                DatabaseContext = new EvviTo.Core.NoticeManagementContext(Shared.GetCnStrFor(Shared.SQLDatabaseType.MASTER));
                await NoticeDBChanges.AddOrUpdateNoticeDBChanges(Shared.GetCnStrFor(Shared.SQLDatabaseType.MASTER), Shared.GetDBName(Shared.SQLDatabaseType.MASTER));
                Logger.Debug("Exited LoadIMSData");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }


        /// <summary>
        /// Send WAPro Msg
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void SendWhatsApp(object sender, EvviTo.Core.CiEntitySendWhatsAppMsgEventArgs e)
        {
            try
            {
                Logger.Debug("Entered SendWhatsApp");

                // A toolbox item is built in code with this text and passed to ToolBoxClick as if
                // it had been chosen. The event args are placed on the static
                // ToolboxViewModel.DataSource beforehand, which is the only way they are handed
                // over here.
                GroupViewItem groupViewItem = new GroupViewItem();
                groupViewItem.Text = "Send WAPro Msg With DataSource";
                ToolboxViewModel.DataSource = e;

                ToolboxViewModel.ToolBoxClick(groupViewItem, FormInfo);
                Logger.Debug("Exited SendWhatsApp");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        #endregion

        #endregion
    }
}
