/*
 * A WPF view model for a GSTR4A reconciliation workspace that tracks two financial-year
 * selections, each backed by its own database context, plus a master context used for taxpayer
 * search. The constructor builds the tab header from the taxpayer name and seeds both years from
 * an argument or the form's selected year. It then opens one context per year from a connection
 * string looked up by that year, and sets the month range and the license flag. The two
 * selection-changed handlers rebuild the matching context when a combo box picks a new year, and
 * the WhatsApp handler passes its event data on to the toolbox.
 */
using System;
using EvviTo.Core;
using static EvviTo.Core.SharedModel;
using EvviTo.Controls;
using System.Xml.Serialization;
using System.Data.OleDb;
using System.Windows.Controls;
using Syncfusion.Windows.Tools;
using Syncfusion.Windows.Tools.Controls;
namespace EvviTo
{
    class GSTR4AAnnualReconciliationViewModel : Workspace, System.ComponentModel.INotifyPropertyChanged
    {
        #region Properties

        #region Logger
        /// <summary>
        /// One logger shared by every instance; each method writes entry and exit debug messages
        /// and any caught exception here.
        /// </summary>
        private static NLogLogger Logger = new NLogLogger(typeof(GSTR4AAnnualReconciliationViewModel));
        #endregion



        #region Property FY AutoFill
        /// <summary>
        /// Financial year for the auto-fill side; the constructor uses it to choose the connection
        /// string for the GSTR4AContext.
        /// </summary>
        private string _FYAutoFill;
        public string FYAutoFill
        {
            get { return _FYAutoFill; }
            set
            {
                // Ordinal comparison treats "2019" and "2019 " as different values, while two
                // nulls count as equal, so setting null twice raises no notification.
                if (string.Equals(_FYAutoFill, value, StringComparison.Ordinal))
                {
                    // We compare by value , not by reference
                    return;
                }

                _FYAutoFill = value;
                RaisePropertyChanged("FYAutoFill");
            }
        }
        #endregion

        #region Property FY Saved Data
        /// <summary>
        /// Financial year for the saved-data side; it starts equal to FYAutoFill and picks the
        /// connection for the AnnualPurchaseRegContext.
        /// </summary>
        private string _FYSavedData;
        public string FYSavedData
        {
            get { return _FYSavedData; }
            set
            {
                if (string.Equals(_FYSavedData, value, StringComparison.Ordinal))
                {
                    // We compare by value , not by reference
                    return;
                }

                _FYSavedData = value;
                RaisePropertyChanged("FYSavedData");
            }
        }
        #endregion

        #region Property FromMonth AutoFill
        /// <summary>
        /// Holds the passed month, or "00" when none is given; the constructor always sets From and
        /// To to the same value.
        /// </summary>
        private string _FromMonthAutoFill;
        public string FromMonthAutoFill
        {
            get { return _FromMonthAutoFill; }
            set
            {
                if (string.Equals(_FromMonthAutoFill, value, StringComparison.Ordinal))
                {
                    // We compare by value , not by reference
                    return;
                }

                _FromMonthAutoFill = value;
                RaisePropertyChanged("FromMonthAutoFill");
            }
        }
        #endregion

        #region Property ToMonth AutoFill
        private string _ToMonthAutoFill;
        public string ToMonthAutoFill
        {
            get { return _ToMonthAutoFill; }
            set
            {
                if (string.Equals(_ToMonthAutoFill, value, StringComparison.Ordinal))
                {
                    // We compare by value , not by reference
                    return;
                }

                _ToMonthAutoFill = value;
                RaisePropertyChanged("ToMonthAutoFill");
            }
        }
        #endregion

        #region Database Context AutoFill
        private GSTR4AContext _DatabaseContextAutoFill;
        public GSTR4AContext DatabaseContextAutoFill
        {
            get { return _DatabaseContextAutoFill; }
            set
            {
                // object.Equals falls back to reference equality unless the context type overrides
                // Equals, so a newly constructed context normally counts as a change and raises a
                // notification.
                if (object.Equals(_DatabaseContextAutoFill, value))
                {
                    // Value hasn't changed so no need to update or notify
                    return;
                }

                _DatabaseContextAutoFill = value;
                RaisePropertyChanged("DatabaseContextAutoFill");
            }
        }
        #endregion

        #region Database Context SavedData
        private AnnualPurchaseRegContext _DatabaseContextSavedData;
        public AnnualPurchaseRegContext DatabaseContextSavedData
        {
            get { return _DatabaseContextSavedData; }
            set
            {
                if (object.Equals(_DatabaseContextSavedData, value))
                {
                    // Value hasn't changed so no need to update or notify
                    return;
                }

                _DatabaseContextSavedData = value;
                RaisePropertyChanged("DatabaseContextSavedData");
            }
        }
        #endregion

        #region  Search Taxpayer DB Context
        /// <summary>
        /// Opened once in the constructor on the "MASTER" connection; neither year handler replaces
        /// it.
        /// </summary>
        private MasterContext _SearchTaxPayerDBContext;
        public MasterContext SearchTaxPayerDBContext
        {
            get { return _SearchTaxPayerDBContext; }
            set
            {
                if (object.Equals(_SearchTaxPayerDBContext, value))
                {
                    // Value hasn't changed so no need to update or notify
                    return;
                }

                _SearchTaxPayerDBContext = value;
                RaisePropertyChanged("SearchTaxPayerDBContext");
            }
        }
        #endregion

        #region LicenseVersion
        /// <summary>
        /// True for every license state except DemoExpired.
        /// </summary>
        private bool _licenseVersion;

        public bool LicenseVersion
        {
            get { return _licenseVersion; }
            set
            {
                // Assigns and notifies only on a real change, which avoids redundant binding
                // updates.
                if (this._licenseVersion != value)
                {
                    _licenseVersion = value;
                    RaisePropertyChanged("LicenseVersion");
                }

            }
        }
        #endregion

        #endregion

        #region Constructor

        /// <summary>
        /// An empty AutoFillFY or AutoFillMonth means "not supplied", so the form's year or the
        /// "00" month is used instead.
        /// </summary>
        public GSTR4AAnnualReconciliationViewModel(TPFormInfo tpfInfo, string AutoFillFY = "", string AutoFillMonth = "")
        {
            try
            {
                Logger.Debug("Entered GSTR4AAnnualReconciliationViewModel");
                FormInfo = tpfInfo;
                // Long names are cut for the header: a 25-character name keeps its first 20
                // characters plus "..", while a name of exactly 20 characters is kept whole. A
                // null TaxPayerName throws here, and the catch below then leaves every later
                // property unset.
                if (FormInfo.TaxPayerName.Length > 20)
                {
                    Header = "GSTR4A Reconciliation- " + FormInfo.TaxPayerName.Substring(0, 20) + "..";
                }
                else
                {
                    Header = "GSTR4A Reconciliation- " + FormInfo.TaxPayerName;
                }
                // Both years come from the same source, so the two panels start on the same
                // financial year.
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
                //Assign Database Contexts
                SearchTaxPayerDBContext = new MasterContext(Shared.GetCnStrFor("MASTER"));
                // The contexts are created only after the years are assigned, because each
                // connection string is looked up from its year.
                DatabaseContextAutoFill = new GSTR4AContext(Shared.GetCnStrFor(FYAutoFill));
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
                
                // Only an expired demo license sets the flag to false.
                if (App.LicenseVersion != App.LicenseTypes.DemoExpired)
                {
                    LicenseVersion = true;
                }
                else
                {
                    LicenseVersion = false;
                }
                Logger.Debug("Exited GSTR4AAnnualReconciliationViewModel");
            }
            catch (Exception ex)
            {
                // The exception is logged and swallowed, so the view model is still created, with
                // whatever properties were set before the failure.
                Logger.Error(ex);
            }
        }
        #endregion

        #region Events

        #region FYAutoFillChanged
        public void FYAutoFillChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // The `as` cast gives null when the source is not a ComboBox, and the next line
                // then throws; a null SelectedValue throws too. Both cases end in the catch and
                // leave the current context unchanged.
                ComboBox CoBox = e.Source as ComboBox;
                if (!string.IsNullOrEmpty(CoBox.SelectedValue.ToString()))
                {
                    Logger.Debug("Entered FYAutoFillChanged");
                    // The new context comes from the combo box's selected value, not from the
                    // FYAutoFill property.
                    DatabaseContextAutoFill = new GSTR4AContext(Shared.GetCnStrFor(CoBox.SelectedValue.ToString()));
                    Logger.Debug("Exited FYAutoFillChanged");
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        #endregion
        #region FYSavedDtaChanged
        public void FYSavedDataChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                ComboBox CoBox = e.Source as ComboBox;
                if (!string.IsNullOrEmpty(CoBox.SelectedValue.ToString()))
                {
                    Logger.Debug("Entered FYAutoFillChanged");
                    // Same pattern as the auto-fill handler, applied to the saved-data context.
                    DatabaseContextSavedData = new AnnualPurchaseRegContext(Shared.GetCnStrFor(CoBox.SelectedValue.ToString()));
                    Logger.Debug("Exited FYAutoFillChanged");
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        #endregion

        #region SendWhatsApp
        public void SendWhatsApp(object sender, CiEntitySendWhatsAppMsgEventArgs e)
        {
            try
            {
                Logger.Debug("Entered SendWhatsApp");
                GroupViewItem item = new GroupViewItem();
                // ToolBoxClick receives this text together with the form info.
                item.Text = "Send WAPro Msg With DataSource";
                // DataSource is assigned before ToolBoxClick is called; the call itself passes
                // only the item and the form info, so the event data reaches it only through
                // DataSource.
                ToolboxViewModel.DataSource = e;
                ToolboxViewModel.ToolBoxClick(item, this.FormInfo);
                Logger.Debug("Exited SendWhatsApp");
            }
            catch (Exception ex)
            {
                // Failures are logged and not rethrown, so a failed send leaves the workspace
                // open.
                Logger.Error(ex);
            }

        }
        #endregion
        #endregion
    }
}
