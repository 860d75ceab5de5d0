/*
 * Backs a single-period GSTR2B workspace for one taxpayer. The constructor fills in a default
 * month, derives FilingPeriod from the month and year, sets the header and the license flag, and
 * opens a TPSession for the taxpayer. It then starts LoadData without waiting for it. LoadData and
 * FYChanged both build a GSTR2BContext from FormInfo.SelYear and run GSTR2BDBChanges.UpdateGSTR2B
 * for that year, so FormInfo.SelYear is the only source of the year.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using EvviTo.Core;
using static EvviTo.Core.SharedModel;
using EvviTo.Controls;
using EvviTo.Controls.Common;

namespace EvviTo
{
    class GSTR2BViewModel : Workspace, INotifyPropertyChanged
    {
        static NLogLogger Logger = new NLogLogger(typeof(GSTR2BViewModel));

        /// <summary>
        /// Return filing period, computed once in the constructor from FormInfo.SelMonth and
        /// SelYear; FYChanged does not recompute it.
        /// </summary>
        private string _FilingPeriod;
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

        private GSTR2BContext _DatabaseContext;
        public GSTR2BContext DatabaseContext
        {
            get { return _DatabaseContext; }
            set
            {
                if (Equals(_DatabaseContext, value))
                {
                    return;
                }

                _DatabaseContext = value;
                RaisePropertyChanged("DatabaseContext");
            }
        }

        /// <summary>
        /// Session for the taxpayer named by FormInfo.TaxPayerID, created once in the constructor.
        /// </summary>
        private TPSession _tpSession;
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

        public GSTR2BViewModel(TPFormInfo tpfInfo)
        {
            try
            {
                Logger.Debug("Entered GSTR2BViewModel");

                FormInfo = tpfInfo;
                // An empty month defaults to the previous calendar month as two digits: on 15
                // March this gives "02", and on 10 January it gives "12" while SelYear stays
                // unchanged.
                if (string.IsNullOrEmpty(FormInfo.SelMonth))
                {
                    FormInfo.SelMonth = DateTime.Today.AddMonths(-1).ToString("MM");
                }
                // Runs after the default month is filled in, so GetReturnFilingPeriod always
                // receives a non-empty month.
                FilingPeriod = Shared.GetReturnFilingPeriod(FormInfo.SelMonth, FormInfo.SelYear);
                if (FormInfo.TaxPayerName.Length > 20)
                {
                    Header = "GSTR2B - " + FormInfo.TaxPayerName.Substring(0, 20) + "..";
                }
                else
                {
                    Header = "GSTR2B - " + FormInfo.TaxPayerName;
                }

                if (App.LicenseVersion != App.LicenseTypes.DemoExpired)
                {
                    LicenseVersion = true;
                }
                else
                {
                    LicenseVersion = false;
                }

                // The session is created before LoadData starts; LoadData is not awaited, so the
                // constructor returns before DatabaseContext is set.
                tpSession = new TPSession(FormInfo.TaxPayerID);
                LoadData();
                Logger.Debug("Exited GSTR2BViewModel");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Because this method is async void, callers cannot await it; any exception inside is
        /// handled by its own catch, not by the constructor's.
        /// </summary>
        public async void LoadData()
        {
            try
            {
                Logger.Debug("Entered LoadData");
                // Yields before any database work, so the calling constructor finishes first and
                // the rest of this method runs as a continuation.
                await Task.Delay(10);
                DatabaseContext = new GSTR2BContext(Shared.GetCnStrFor(FormInfo.SelYear));
                // Awaited here, unlike in FYChanged, so the exit log is written only after the
                // update completes.
                await GSTR2BDBChanges.UpdateGSTR2B(Shared.GetCnStrFor(FormInfo.SelYear), Shared.GetDBName(FormInfo.SelYear));
                Logger.Debug("Exited LoadData");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Reads the year from FormInfo.SelYear rather than from the event, so it relies on that
        /// field already holding the new selection; the update is started without waiting for it.
        /// </summary>
        public void FYChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                Logger.Debug("Entered FYChanged");
                DatabaseContext = new GSTR2BContext(Shared.GetCnStrFor(FormInfo.SelYear));
                GSTR2BDBChanges.UpdateGSTR2B(Shared.GetCnStrFor(FormInfo.SelYear), Shared.GetDBName(FormInfo.SelYear));
                Logger.Debug("Exited FYChanged");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Hands the event data to the shared toolbox before calling ToolBoxClick, so the click
        /// runs with this event's data and this workspace's FormInfo.
        /// </summary>
        public void SendWhatsApp(object sender, CiEntitySendWhatsAppMsgEventArgs e)
        {
            try
            {
                Logger.Debug("Entered SendWhatsApp");
                var toolBoxItem = new Syncfusion.Windows.Tools.Controls.GroupViewItem();
                toolBoxItem.Text = "Send WAPro Msg With DataSource";
                ToolboxViewModel.DataSource = e;
                ToolboxViewModel.ToolBoxClick(toolBoxItem, FormInfo);
                Logger.Debug("Exited SendWhatsApp");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
    }
}
