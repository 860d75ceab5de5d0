/*
 * Backs a GSTR2A reconciliation workspace with two data sources side by side: an auto-fill side
 * and a saved-data side. Each side has its own financial year and its own GSTR2Context. The
 * constructor takes the starting year for both sides from AutoFillFY, or from FormInfo.SelYear
 * when that is empty, then opens the master context and one GSTR2Context per side and seeds the
 * month ranges. Each combo handler later rebuilds only its own side's context when that year
 * selection changes, so the two sides can point at different years. Every property setter raises
 * change notification for binding, and the constructor and each handler log and swallow any
 * exception.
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
    class GSTR2AnnualReconciliationViewModel : Workspace, INotifyPropertyChanged
    {
        /// <summary>
        /// One logger shared by all instances and tagged with this type, so the entry and exit
        /// traces and caught exceptions are attributed to it.
        /// </summary>
        static NLogLogger Logger = new NLogLogger(typeof(GSTR2AnnualReconciliationViewModel));

        /// <summary>
        /// Financial-year key for the auto-fill side; the constructor passes it to
        /// Shared.GetCnStrFor to choose the connection string for that side's GSTR2Context.
        /// </summary>
        private string _FYAutoFill;
        public string FYAutoFill
        {
            get { return _FYAutoFill; }
            set
            {
                // Ordinal comparison skips the notification when the same text is assigned again,
                // so bound controls are not refreshed when nothing changed.
                if (string.Equals(_FYAutoFill, value, StringComparison.Ordinal)) return;
                _FYAutoFill = value;
                RaisePropertyChanged("FYAutoFill");
            }
        }

        /// <summary>
        /// Financial-year key for the saved-data side; it starts equal to FYAutoFill, and after
        /// that the two sides are rebuilt by separate handlers.
        /// </summary>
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
        /// Start and end month codes of the auto-fill range; the constructor gives both the same
        /// value, so a month passed in selects a single-month range.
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
        /// Month range of the saved-data side, which the constructor always starts at "00" whatever
        /// month was passed in.
        /// </summary>
        private string _FromMonthSavedData;
        public string FromMonthSavedData
        {
            get { return _FromMonthSavedData; }
            set
            {
                if (string.Equals(_FromMonthSavedData, value, StringComparison.Ordinal)) return;
                _FromMonthSavedData = value;
                RaisePropertyChanged("FromMonthSavedData");
            }
        }

        private string _ToMonthSavedData;
        public string ToMonthSavedData
        {
            get { return _ToMonthSavedData; }
            set
            {
                if (string.Equals(_ToMonthSavedData, value, StringComparison.Ordinal)) return;
                _ToMonthSavedData = value;
                RaisePropertyChanged("ToMonthSavedData");
            }
        }

        /// <summary>
        /// Context the auto-fill side reads from; a year change replaces it with a new instance
        /// rather than altering it, and the notification lets bindings pick up the new source.
        /// </summary>
        private GSTR2Context _DatabaseContextAutoFill;
        public GSTR2Context DatabaseContextAutoFill
        {
            get { return _DatabaseContextAutoFill; }
            set
            {
                // Skips the notification when the assigned context equals the current one.
                if (Equals(_DatabaseContextAutoFill, value))
                {
                    return;
                }

                _DatabaseContextAutoFill = value;
                RaisePropertyChanged("DatabaseContextAutoFill");
            }
        }

        private GSTR2Context _DatabaseContextSavedData;
        public GSTR2Context DatabaseContextSavedData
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

        /// <summary>
        /// Context on the "MASTER" connection rather than on a year-specific one; it is created
        /// once in the constructor.
        /// </summary>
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

        /// <summary>
        /// True for every license type except DemoExpired; the constructor sets it once for
        /// bindings to read.
        /// </summary>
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
        /// Both optional arguments default to empty, and an empty value means fall back: the year
        /// to FormInfo.SelYear, the month to "00".
        /// </summary>
        public GSTR2AnnualReconciliationViewModel(TPFormInfo tpfInfo, string AutoFillFY = "", string AutoFillMonth = "")
        {
            try
            {
                Logger.Debug("Entered GSTR2AnnualReconciliationViewModel");

                // FormInfo must be assigned before the header and the year fallback read it; a
                // null TaxPayerName makes Length throw, the catch logs it, and the rest of setup
                // is skipped.
                FormInfo = tpfInfo;
                // Names longer than 20 characters are cut to their first 20 plus "..": a
                // 25-character name shows 20 characters followed by "..".
                if (FormInfo.TaxPayerName.Length > 20)
                {
                    Header = "GSTR2A Reconcilation - " + FormInfo.TaxPayerName.Substring(0, 20) + "..";
                }
                else
                {
                    Header = "GSTR2A Reconcilation - " + FormInfo.TaxPayerName;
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
                // Contexts are created only after the years are set, because each connection
                // string is looked up by the year value just assigned.
                SearchTaxPayerDBContext = new MasterContext(Shared.GetCnStrFor("MASTER"));
                DatabaseContextAutoFill = new GSTR2Context(Shared.GetCnStrFor(FYAutoFill));
                DatabaseContextSavedData = new GSTR2Context(Shared.GetCnStrFor(FYSavedData));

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
                // The saved-data months are set to "00" even when AutoFillMonth was given; only
                // the auto-fill side takes the passed month.
                FromMonthSavedData = "00";
                ToMonthSavedData = "00";

                if (App.LicenseVersion != App.LicenseTypes.DemoExpired)
                {
                    LicenseVersion = true;
                }
                else
                {
                    LicenseVersion = false;
                }
                Logger.Debug("Exited GSTR2AnnualReconciliationViewModel");
            }
            catch (Exception ex)
            {
                // Construction still completes after a logged failure, so properties after the
                // failing step keep their defaults: null strings and contexts, LicenseVersion
                // false.
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Handles a year selection on the auto-fill side by rebuilding only
        /// DatabaseContextAutoFill for the chosen year; FYAutoFill is not assigned here and the
        /// saved-data side is untouched.
        /// </summary>
        public void FYAutoFillChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // The year comes from the combo that raised the event; if Source is not a ComboBox
                // or nothing is selected, the dereference below throws, the catch logs it and the
                // current context stays.
                var combo = e.Source as ComboBox;
                // A blank selected value is ignored, so no context is built for an empty year.
                if (!string.IsNullOrEmpty(combo.SelectedValue.ToString()))
                {
                    Logger.Debug("Entered FYAutoFillChanged");
                    DatabaseContextAutoFill = new GSTR2Context(Shared.GetCnStrFor(combo.SelectedValue.ToString()));
                    Logger.Debug("Exited FYAutoFillChanged");
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Same pattern as FYAutoFillChanged, but rebuilds only DatabaseContextSavedData, which
        /// lets the saved-data side point at a different year from the auto-fill side.
        /// </summary>
        public void FYSavedDataChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                var combo = e.Source as ComboBox;
                if (!string.IsNullOrEmpty(combo.SelectedValue.ToString()))
                {
                    Logger.Debug("Entered FYAutoFillChanged");
                    DatabaseContextSavedData = new GSTR2Context(Shared.GetCnStrFor(combo.SelectedValue.ToString()));
                    Logger.Debug("Exited FYAutoFillChanged");
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Forwards a send-message request to the shared toolbox by calling ToolBoxClick with a
        /// toolbox item built here, whose text names the action.
        /// </summary>
        public void SendWhatsApp(object sender, CiEntitySendWhatsAppMsgEventArgs e)
        {
            try
            {
                Logger.Debug("Entered SendWhatsApp");
                var toolBoxItem = new Syncfusion.Windows.Tools.Controls.GroupViewItem();
                toolBoxItem.Text = "Send WAPro Msg With DataSource";
                // DataSource is assigned before ToolBoxClick, so the click is handled with this
                // event's arguments already in place, together with this workspace's FormInfo.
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
