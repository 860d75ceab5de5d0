/*
 * Backs a GSTR2B reconciliation workspace that sets GSTR2B data on the auto-fill side
 * (GSTR2BContext) against the annual purchase register on the saved-data side
 * (AnnualPurchaseRegContext). Both sides start on the same financial year, taken from AutoFillFY
 * or else FormInfo.SelYear, and each combo handler later rebuilds one side's context for a newly
 * chosen year. Whenever a GSTR2B context is built for a year, GSTR2BDBChanges.UpdateGSTR2B is
 * called with that year's connection string and database name. The purchase-register update is
 * called only when the saved-data year changes. The constructor and each handler log and swallow
 * any exception.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using EvviTo.Core;
using static EvviTo.Core.SharedModel;
using EvviTo.Controls;
using EvviTo.Controls.Common;

namespace EvviTo
{
    class GSTR2BAnnualReconciliationViewModel : Workspace, INotifyPropertyChanged
    {
        static NLogLogger Logger = new NLogLogger(typeof(GSTR2BAnnualReconciliationViewModel));

        private string _FYAutoFill;
        public string FYAutoFill
        {
            get { return _FYAutoFill; }
            set
            {
                if (string.Equals(_FYAutoFill, value, StringComparison.Ordinal)) return;
                _FYAutoFill = value;
                RaisePropertyChanged("FYAutoFill");
            }
        }

        private string _FYSavedData;
        public string FYSavedData
        {
            get { return _FYSavedData; }
            set
            {
                if (string.Equals(_FYSavedData, value, StringComparison.Ordinal)) return;
                _FYSavedData = value;
                RaisePropertyChanged("FYSavedData");
            }
        }

        /// <summary>
        /// Month range for the auto-fill side only; this model keeps no month range for the
        /// purchase-register side.
        /// </summary>
        private string _FromMonthAutoFill;
        public string FromMonthAutoFill
        {
            get { return _FromMonthAutoFill; }
            set
            {
                if (string.Equals(_FromMonthAutoFill, value, StringComparison.Ordinal)) return;
                _FromMonthAutoFill = value;
                RaisePropertyChanged("FromMonthAutoFill");
            }
        }

        private string _ToMonthAutoFill;
        public string ToMonthAutoFill
        {
            get { return _ToMonthAutoFill; }
            set
            {
                if (string.Equals(_ToMonthAutoFill, value, StringComparison.Ordinal)) return;
                _ToMonthAutoFill = value;
                RaisePropertyChanged("ToMonthAutoFill");
            }
        }

        /// <summary>
        /// GSTR2B source for the auto-fill year; each year change replaces it, and UpdateGSTR2B
        /// then runs for the same year.
        /// </summary>
        private GSTR2BContext _DatabaseContextAutoFill;
        public GSTR2BContext DatabaseContextAutoFill
        {
            get { return _DatabaseContextAutoFill; }
            set
            {
                if (Equals(_DatabaseContextAutoFill, value))
                {
                    return;
                }

                _DatabaseContextAutoFill = value;
                RaisePropertyChanged("DatabaseContextAutoFill");
            }
        }

        /// <summary>
        /// Purchase-register source; its context type differs from the auto-fill side's, so the two
        /// sides read different data even when their years match.
        /// </summary>
        private AnnualPurchaseRegContext _DatabaseContextSavedData;
        public AnnualPurchaseRegContext DatabaseContextSavedData
        {
            get { return _DatabaseContextSavedData; }
            set
            {
                if (Equals(_DatabaseContextSavedData, value))
                {
                    return;
                }

                _DatabaseContextSavedData = value;
                RaisePropertyChanged("DatabaseContextSavedData");
            }
        }

        private MasterContext _SearchTaxPayerDBContext;
        public MasterContext SearchTaxPayerDBContext
        {
            get { return _SearchTaxPayerDBContext; }
            set
            {
                if (Equals(_SearchTaxPayerDBContext, value))
                {
                    return;
                }

                _SearchTaxPayerDBContext = value;
                RaisePropertyChanged("SearchTaxPayerDBContext");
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

        /// <summary>
        /// An empty AutoFillFY falls back to FormInfo.SelYear, and an empty AutoFillMonth sets both
        /// auto-fill months to "00".
        /// </summary>
        public GSTR2BAnnualReconciliationViewModel(TPFormInfo tpfInfo, string AutoFillFY = "", string AutoFillMonth = "")
        {
            try
            {
                Logger.Debug("Entered GSTR2BAnnualReconciliationViewModel");

                FormInfo = tpfInfo;
                // Long taxpayer names are cut to 20 characters plus "..", the same way as in the
                // other reconciliation workspace.
                if (FormInfo.TaxPayerName.Length > 20)
                {
                    Header = "GSTR2B Reconciliation- " + FormInfo.TaxPayerName.Substring(0, 20) + "..";
                }
                else
                {
                    Header = "GSTR2B Reconciliation- " + FormInfo.TaxPayerName;
                }
                if (!string.IsNullOrEmpty(AutoFillFY))
                {
                    FYAutoFill = AutoFillFY;
                    FYSavedData = AutoFillFY;
                }
                else
                {
                    FYAutoFill = FormInfo.SelYear;
                    FYSavedData = FormInfo.SelYear;
                }
                SearchTaxPayerDBContext = new MasterContext(Shared.GetCnStrFor("MASTER"));
                // The context and the update call both use FYAutoFill, so the connection string
                // and the database name always refer to one year.
                DatabaseContextAutoFill = new GSTR2BContext(Shared.GetCnStrFor(FYAutoFill));
                // The returned task is not awaited here, so construction continues while the
                // update may still be running, and an exception inside that task does not reach
                // this catch.
                GSTR2BDBChanges.UpdateGSTR2B(Shared.GetCnStrFor(FYAutoFill), Shared.GetDBName(FYAutoFill));
                // On the saved-data side only the context is created here;
                // UpdateAnnualPurchaseRegisterInfo runs only in FYSavedDataChanged.
                DatabaseContextSavedData = new AnnualPurchaseRegContext(Shared.GetCnStrFor(FYSavedData));

                if (!string.IsNullOrEmpty(AutoFillMonth))
                {
                    FromMonthAutoFill = AutoFillMonth;
                    ToMonthAutoFill = AutoFillMonth;
                }
                else
                {
                    FromMonthAutoFill = "00";
                    ToMonthAutoFill = "00";
                }

                if (App.LicenseVersion != App.LicenseTypes.DemoExpired)
                {
                    LicenseVersion = true;
                }
                else
                {
                    LicenseVersion = false;
                }
                Logger.Debug("Exited GSTR2BAnnualReconciliationViewModel");
            }
            catch (Exception ex)
            {
                // Failures are logged and construction completes, leaving any later properties at
                // their defaults.
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Rebuilds the GSTR2B context for the year chosen in the combo, then runs UpdateGSTR2B for
        /// that year; FYAutoFill itself is not assigned here.
        /// </summary>
        public void FYAutoFillChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                var combo = e.Source as ComboBox;
                // A blank selection is ignored; a null SelectedValue or a source that is not a
                // ComboBox throws on this line, and the exception is only logged.
                if (!string.IsNullOrEmpty(combo.SelectedValue.ToString()))
                {
                    Logger.Debug("Entered FYAutoFillChanged");
                    DatabaseContextAutoFill = new GSTR2BContext(Shared.GetCnStrFor(combo.SelectedValue.ToString()));
                    // Not awaited, like the call in the constructor, so the handler returns before
                    // the update finishes.
                    GSTR2BDBChanges.UpdateGSTR2B(Shared.GetCnStrFor(combo.SelectedValue.ToString()), Shared.GetDBName(combo.SelectedValue.ToString()));
                    Logger.Debug("Exited FYAutoFillChanged");
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Saved-data counterpart: swaps in an AnnualPurchaseRegContext for the chosen year, then
        /// runs the purchase-register update with that year's connection string and database name.
        /// </summary>
        public void FYSavedDataChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                var combo = e.Source as ComboBox;
                if (!string.IsNullOrEmpty(combo.SelectedValue.ToString()))
                {
                    Logger.Debug("Entered FYAutoFillChanged");
                    DatabaseContextSavedData = new AnnualPurchaseRegContext(Shared.GetCnStrFor(combo.SelectedValue.ToString()));
                    AnnualPurchaseRegisterDBChanges.UpdateAnnualPurchaseRegisterInfo(Shared.GetCnStrFor(combo.SelectedValue.ToString()), Shared.GetDBName(combo.SelectedValue.ToString()));
                    Logger.Debug("Exited FYAutoFillChanged");
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Passes the send-message event to the shared toolbox; DataSource is assigned before
        /// ToolBoxClick, so the click sees this event's data and this workspace's FormInfo.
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
