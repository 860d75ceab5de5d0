/*
 * Turns a click on a toolbox item into an open document pane for a taxpayer, and keeps
 * per-operator form locks in the database. ToolBoxClick first builds or takes a TPFormInfo and
 * runs the GSTIN, license and confirmation checks. It then reuses or replaces a pane already
 * docked under the same name, picks a view model by the item's text, and for items tagged "Lock"
 * asks IsFormAlreadyLocked for a lock before docking the new pane. IsFormAlreadyLocked writes a
 * lock row with a twelve-hour expiry, and UnlockForm deletes one when a WAPro pane is replaced.
 * Static fields carry state set elsewhere into the chosen view models; instances only expose
 * change-notifying visibility flags for binding.
 */
using DockingAdapterMVVM;
using Syncfusion.Windows.Tools.Controls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Entity;
using System.Diagnostics;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;

namespace EvviTo
{
    /// <summary>
    /// View model behind the toolbox. Instances hold bindable visibility flags, while click
    /// handling and locking are static and reach the docking host only through the static
    /// _dockingAdapterViewModel.
    /// </summary>
    public class ToolboxViewModel : Workspace, INotifyPropertyChanged
    {
        /// <summary>
        /// One logger shared by every call. ToolBoxClick logs its entry, its exit and any exception
        /// it catches.
        /// </summary>
        private static EvviTo.Controls.NLogLogger Logger = new EvviTo.Controls.NLogLogger(typeof(ToolboxViewModel));
        /// <summary>
        /// Docking host whose DockingAdapter collection receives every new pane. It must be
        /// assigned before ToolBoxClick runs, because it is dereferenced without a null check; an
        /// unassigned value ends the click in the outer catch with only a log entry.
        /// </summary>
        public static DockingAdapterViewModel _dockingAdapterViewModel { get; set; }
        /// <summary>
        /// Dynamic data handed unchanged to the EnableApiOnBrowserViewModel login variants that
        /// take it and to the WAPro pane opened with a data source. Whatever sets this field
        /// decides what those panes receive.
        /// </summary>
        public static dynamic DataSource;
        /// <summary>
        /// Mobile numbers passed as-is to the SMS and WhatsApp panes at the moment they are opened,
        /// so they must be set before the click.
        /// </summary>
        public static string SMSMobileNos;
        /// <summary>
        /// Read only by the three reconciliation cases in ToolBoxClick. Together with
        /// AutoFillMonth, it presets the period those panes open on.
        /// </summary>
        public static string AutoFillFY { get; set; } = "";
        public static string AutoFillMonth { get; set; } = "";
        public static bool NewReturnVisibility { get; set; } = false;
        /// <summary>
        /// Backing fields for the bindable flags below. In this class only IsGSPLogVisible is ever
        /// written, from the constructor.
        /// </summary>
        private bool _IsGSPLogVisible;
        private bool _OldGstr4Visibility;
        private bool _Gstr2BVisibility;
        private bool _Gstr4XVisibility;
        private bool _Gstr9AVisibility;

        /// <summary>
        /// The setter returns early on an unchanged value, so bindings are notified only on a real
        /// change. The four visibility flags below follow the same pattern.
        /// </summary>
        public bool IsGSPLogVisible
        {
            get { return this._IsGSPLogVisible; }
            set
            {
                if (this._IsGSPLogVisible == value)
                    return;

                this._IsGSPLogVisible = value;
                this.RaisePropertyChanged("IsGSPLogVisible");
            }
        }
        public bool OldGstr4Visibility
        {
            get { return this._OldGstr4Visibility; }
            set
            {
                if (this._OldGstr4Visibility == value)
                    return;

                this._OldGstr4Visibility = value;
                this.RaisePropertyChanged("OldGstr4Visibility");
            }
        }
        public bool Gstr2BVisibility
        {
            get { return this._Gstr2BVisibility; }
            set
            {
                if (this._Gstr2BVisibility == value)
                    return;

                this._Gstr2BVisibility = value;
                this.RaisePropertyChanged("Gstr2BVisibility");
            }
        }
        public bool Gstr4XVisibility
        {
            get { return this._Gstr4XVisibility; }
            set
            {
                if (this._Gstr4XVisibility == value)
                    return;

                this._Gstr4XVisibility = value;
                this.RaisePropertyChanged("Gstr4XVisibility");
            }
        }
        public bool Gstr9AVisibility
        {
            get { return this._Gstr9AVisibility; }
            set
            {
                if (this._Gstr9AVisibility == value)
                    return;

                this._Gstr9AVisibility = value;
                this.RaisePropertyChanged("Gstr9AVisibility");
            }
        }
        /// <summary>
        /// GSP log visibility is switched on only when both the license user id and the license
        /// location equal one fixed pair. Every other license sets false through the property;
        /// because the field already defaults to false, no notification is raised in that case.
        /// </summary>
        public ToolboxViewModel()
        {
            if (App.LicenseUserId == "sales@vendor.example" && App.LicenseLocation == "demolocation")
            {
                IsGSPLogVisible = true;
            }
            else
            {
                IsGSPLogVisible = false;
            }
        }
        /// <summary>
        /// Handles a toolbox item click. e.Text selects the pane and forms part of its name. An
        /// e.Tag of "Lock" marks forms that need a GSTIN and a database lock. A null inTPFInfo is
        /// filled from the selected taxpayer. Every early exit is a plain return after a message
        /// box, and any exception is logged and swallowed, so callers never see a failure.
        /// </summary>
        public static void ToolBoxClick(GroupViewItem e, EvviTo.Core.SharedModel.TPFormInfo inTPFInfo)
        {
            try
            {
                Logger.Debug("Entered ToolBoxClick");
                string cFY = EvviTo.Controls.Shared.GetCurrFY();
                // pFY lists the current FY and the one before it. If GetCurrFY returns text whose
                // first four characters are the year N, pFY is that text, then " , ", then
                // "(N-1)-N". The license checks below test LicenseFY against pFY by substring.
                // GetCurrFY must start with four digits, or Convert.ToInt32 throws into the outer
                // catch.
                string pFY = string.Format("{0} , {1}-{2}", cFY, (Convert.ToInt32(cFY.Substring(0, 4)) - 1).ToString(), cFY.Substring(0, 4));
                // A caller-supplied TPFormInfo is enough on its own. A selected taxpayer is
                // required only when none is passed.
                if (inTPFInfo == null && DockingAdapterViewModel.TPviewmodel.TPInfo == null)
                {
                    MessageBox.Show("No TaxPayer Selected. Please select one...", "Select TaxPayer");
                    return;
                }
                // Fallback: copy the selected taxpayer's details, using 0 or empty text for
                // missing values. FormName is taken from the item text, and UnlockForm later
                // matches lock rows on that name. SelYear stays null when no FY is selected.
                if (inTPFInfo == null)
                {
                    inTPFInfo = new EvviTo.Core.SharedModel.TPFormInfo();
                    inTPFInfo.TaxPayerID = DockingAdapterViewModel.TPviewmodel?.TPInfo?.TPClientId ?? 0;
                    inTPFInfo.TaxPayerName = DockingAdapterViewModel.TPviewmodel?.TPInfo?.ClientName ?? "";
                    inTPFInfo.TradeName = DockingAdapterViewModel.TPviewmodel.TPInfo?.TradeName ?? "";
                    inTPFInfo.GSTIN = DockingAdapterViewModel.TPviewmodel?.TPInfo?.GSTIN ?? "";
                    inTPFInfo.MobileNo = DockingAdapterViewModel.TPviewmodel?.TPInfo?.MobileNo ?? "";
                    inTPFInfo.SelYear = DockingAdapterViewModel.TPviewmodel?.SelectedFY?.ToString();
                    inTPFInfo.FormName = e.Text;
                    inTPFInfo.LicenseYear = App.LicenseFY;
                    inTPFInfo.Rule86BNotApplicable = DockingAdapterViewModel.TPviewmodel?.TPInfo?.Rule86BNotApplicable ?? false;
                }
                // A missing GSTIN blocks only items tagged "Lock". Untagged items, and the HSN
                // finder whatever its tag, open without one.
                if (string.IsNullOrEmpty(inTPFInfo.GSTIN) && e.Text != "Find HSN or SAC")
                {
                    if ((e.Tag?.ToString() ?? "") == "Lock")
                    {
                        MessageBox.Show("GSTIN of TaxPayer not given. Please provide GSTIN to open any Return...", "Provide GSTIN of TaxPayer");
                        return;
                    }
                }
                // The Yes/No question appears only when the taxpayer is already flagged as
                // API-enabled. No cancels the click; Yes continues down the normal Activate API
                // path, license checks included.
                if (DockingAdapterViewModel.TPviewmodel?.TPInfo?.IsAPIEnabledOnGSTPortal == true && e.Text == "Activate API")
                {
                    if (System.Windows.MessageBox.Show("API access is already enabled on GST portal for selected TaxPayer. Do you want to continue?", "Activate API Access on GST Portal", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No)
                    {
                        return;
                    }
                }
                EvviTo.Controls.UIHelper.SetBusyState();

                // The pane name is the item text plus the taxpayer id, with spaces and hyphens
                // removed. For example, "GSTR-1" for taxpayer 12 becomes "GSTR112", and "Send
                // WAPro Msg" for taxpayer 5 becomes "SendWAProMsg5".
                string strWsItemInstanceName = e.Text + inTPFInfo?.TaxPayerID;
                strWsItemInstanceName = strWsItemInstanceName.Replace(" ", "").Replace("-", "");
                // A pane already docked under this name is normally brought to the front instead
                // of opening a second copy. WAPro panes are handled differently: the first match
                // is unlocked and removed if its CanClose is true, so that a fresh pane is built
                // below.
                if (_dockingAdapterViewModel.DockingAdapter.Where(x => x.Name == strWsItemInstanceName).Count() > 0)
                {
                    if (strWsItemInstanceName.StartsWith("SendWAPro"))
                    {
                        var WorkItem = _dockingAdapterViewModel.DockingAdapter.Where(x => x.Name == strWsItemInstanceName).FirstOrDefault();
                        if (WorkItem.CanClose == true)
                        {
                            UnlockForm(WorkItem.FormInfo);
                            _dockingAdapterViewModel.DockingAdapter.Remove(WorkItem);
                        }
                        
                    }
                    else
                    {
                        DockingAdapterViewModel.AdapterDockingManager.ActivateWindow(strWsItemInstanceName);
                        return;
                    }
                }
                // Stays null for any item text that the switch does not list; in that case nothing
                // is docked.
                Workspace objWorkspace = null;
               
                // The clicked item is bolded before the switch, so it stays bold even when a later
                // check returns without opening anything.
                e.FontWeight = FontWeights.Bold;
                switch (e.Text)
                {
                    case "Deletion Logs":
                        objWorkspace = new TaxPayerDeletionLogViewModel();
                        break;

                    case "Login with DS":
                        // The second argument is a comma-separated list of steps given to the
                        // browser view model. These two login variants also pass DataSource, and
                        // the challan variant passes false as a fourth argument.
                        objWorkspace = new EnableApiOnBrowserViewModel(inTPFInfo, "Login,UploadGSTR3B", DataSource);
                        break;
                    case "Login with GSTR3BPayChallan":
                        objWorkspace = new EnableApiOnBrowserViewModel(inTPFInfo, "Login,GSTR3BPayChallan", DataSource, false);
                        break;
                    case "Login GST Portal":
                        // Check shared by the four portal actions. An expired demo is refused
                        // outright. A SingleUser or Multiuser license is refused when its FY is
                        // set, is not found in pFY, and starts no later than the current FY. For
                        // example, with the current FY starting in year N, a license FY starting
                        // in N-2 is refused, while one starting in N-1 or N+1 passes. Other
                        // license types skip the second check.
                        if (App.LicenseVersion == App.LicenseTypes.DemoExpired)
                        {
                            MessageBox.Show("Your Trial Version Expired.");
                            return;
                        }
                        if (!string.IsNullOrEmpty(App.LicenseFY) && !((pFY).Contains(App.LicenseFY)) && (Convert.ToInt32(App.LicenseFY.Substring(0, 4)) <= Convert.ToInt32(EvviTo.Controls.Shared.GetCurrFY().Substring(0, 4))))
                        {
                            if (App.LicenseVersion == App.LicenseTypes.SingleUser || App.LicenseVersion == App.LicenseTypes.Multiuser)
                            {
                                MessageBox.Show("This feature available only in License Version of Current or Previous Financial Year.");
                                return;
                            }
                        }
                        objWorkspace = new EnableApiOnBrowserViewModel(inTPFInfo, "Login");
                        break;

                    case "Login with DataSource":
                        // Same license check as Login GST Portal; this variant also passes
                        // DataSource and asks for the pay-challan step after login.
                        if (App.LicenseVersion == App.LicenseTypes.DemoExpired)
                        {
                            MessageBox.Show("Your Trial Version Expired.");
                            return;
                        }
                        if (!string.IsNullOrEmpty(App.LicenseFY) && !((pFY).Contains(App.LicenseFY)) && (Convert.ToInt32(App.LicenseFY.Substring(0, 4)) <= Convert.ToInt32(EvviTo.Controls.Shared.GetCurrFY().Substring(0, 4))))
                        {
                            if (App.LicenseVersion == App.LicenseTypes.SingleUser || App.LicenseVersion == App.LicenseTypes.Multiuser)
                            {
                                MessageBox.Show("This feature available only in License Version of Current or Previous Financial Year.");
                                return;
                            }
                        }
                        objWorkspace = new EnableApiOnBrowserViewModel(inTPFInfo, "Login,PayChallan", DataSource);
                        break;
                    case "Autofill From GST Portal":
                        // Same license check; the steps requested are login followed by extracting
                        // taxpayer information.
                        if (App.LicenseVersion == App.LicenseTypes.DemoExpired)
                        {
                            MessageBox.Show("Your Trial Version Expired.");
                            return;
                        }
                        if (!string.IsNullOrEmpty(App.LicenseFY) && !((pFY).Contains(App.LicenseFY)) && (Convert.ToInt32(App.LicenseFY.Substring(0, 4)) <= Convert.ToInt32(EvviTo.Controls.Shared.GetCurrFY().Substring(0, 4))))
                        {
                            if (App.LicenseVersion == App.LicenseTypes.SingleUser || App.LicenseVersion == App.LicenseTypes.Multiuser)
                            {
                                MessageBox.Show("This feature available only in License Version of Current or Previous Financial Year.");
                                return;
                            }
                        }
                            objWorkspace = new EnableApiOnBrowserViewModel(inTPFInfo, "Login,ExtractTPInfo");
                        break;

                    case "Activate API":
                        // Same license check. A Yes on the API-enabled question above still has to
                        // pass it.
                        if (App.LicenseVersion == App.LicenseTypes.DemoExpired)
                        {
                            MessageBox.Show("Your Trial Version Expired.");
                            return;
                        }
                        if (!string.IsNullOrEmpty(App.LicenseFY) && !((pFY).Contains(App.LicenseFY)) && (Convert.ToInt32(App.LicenseFY.Substring(0, 4)) <= Convert.ToInt32(EvviTo.Controls.Shared.GetCurrFY().Substring(0, 4))))
                        {
                            if (App.LicenseVersion == App.LicenseTypes.SingleUser || App.LicenseVersion == App.LicenseTypes.Multiuser)
                            {
                                MessageBox.Show("This feature available only in License Version of Current or Previous Financial Year.");
                                return;
                            }
                        }
                        objWorkspace = new EnableApiOnBrowserViewModel(inTPFInfo, "Login,EnableApi");
                        break;

                    case "Import Excel":
                        objWorkspace = new ImpExTempViewModel(inTPFInfo);
                        break;

                    case "Import Excel Advance":
                        objWorkspace = new ImpExcelTemplateWithoutOfficeViewModel(inTPFInfo);
                        break;

                    case "Find HSN or SAC":
                        objWorkspace = new GoodServiceListViewModel();
                        break;

                    case "GSTR-1":
                        // A GSTIN is rejected only when it is present with a length other than 15.
                        // An empty one passes here, because the earlier check blocks an empty
                        // GSTIN only for locked items. GSTR-2X, GSTR-3B, GSTR-6, GSTR-7, GSTR-9,
                        // GSTR-9C and GSTR-4 Annual repeat this rule.
                        if (inTPFInfo != null && !string.IsNullOrEmpty(inTPFInfo.GSTIN) && inTPFInfo.GSTIN.Length != 15)
                        {
                            MessageBox.Show(String.Format("Invalid GSTIN :'{0}'of TaxPayer. Length of GSTIN is {1}", inTPFInfo.GSTIN, inTPFInfo.GSTIN.Length), "Provide Valid GSTIN of TaxPayer");
                            return;
                        }
                        objWorkspace = new GSTR1ViewModel(inTPFInfo);
                        break;
                    case "GSTR-1A":
                        objWorkspace = new GSTR1AViewModel(inTPFInfo);
                        break;
                    // Sent by the GSTR-1 / GSTR-1A screens' "Return" buttons: GSTR-1's return is
                    // summarised and filed on the GSTR-1 screen itself, GSTR-1A's on its own screen.
                    case "GSTR-1 Return":
                        objWorkspace = new GSTR1ViewModel(inTPFInfo);
                        break;
                    case "GSTR-1A Return":
                        objWorkspace = new GSTR1AReturnViewModel(inTPFInfo);
                        break;
                    case "IMS-Supplier View":
                        // Paid licenses open IMS panes without a limit. Other licenses are metered
                        // by successful IMS rows in the API transaction log. The supplier view
                        // counts only SUPVIEW actions and opens while that count is 20 or less:
                        // with 20 logged it still opens, and with 21 it is refused. Any failure
                        // while querying is treated as not licensed.
                        if (App.LicenseVersion == App.LicenseTypes.SingleUser || App.LicenseVersion == App.LicenseTypes.Multiuser)
                        {
                            objWorkspace = new IMSSupplierDashboardViewModel(inTPFInfo);
                        }
                        else
                        {
                            try
                            {

                                using (var ctx = new MainContext())
                                {
                                    if (!(ctx.dbApiTxnLog.Where(x => x.FormNo == "IMS" && x.ApiAction == "SUPVIEW" && x.IsSuccess == true).Count() > 20))
                                    {

                                        objWorkspace = new IMSSupplierDashboardViewModel(inTPFInfo);
                                    }

                                    else
                                    {
                                        MessageBox.Show("IMS - Invoice Management System available only in License Version of s/w. Your Free 20 API Instance of IMS completed. ", "GalreRen GST");
                                        return;

                                    }

                                }
                            }
                            catch
                            {
                                MessageBox.Show("IMS - Invoice Management System available only in License Version of s/w.", "GalreRen GST");
                                return;
                            }
                        }
                        break;
                    case "IMS-Inward":
                        if (App.LicenseVersion == App.LicenseTypes.SingleUser || App.LicenseVersion == App.LicenseTypes.Multiuser)
                        {
                            objWorkspace = new IMSDashboardViewModel(inTPFInfo);
                        }
                        else
                        {
                            try
                            {
                                using (var ctx = new MainContext())
                                {
                                    // Unlike the supplier view, every successful IMS action counts
                                    // here, against a limit of 50. With 50 logged successes the
                                    // pane still opens; with 51 it is refused.
                                    if (!(ctx.dbApiTxnLog.Where(x => x.FormNo == "IMS" && x.IsSuccess == true).Count() > 50))
                                    {

                                        objWorkspace = new IMSDashboardViewModel(inTPFInfo);
                                    }

                                    else
                                    {
                                        MessageBox.Show("IMS - Invoice Management System available only in License Version of s/w. Your Free 50 API Instance of IMS completed. ", "GalreRen GST");
                                        return;

                                    }

                                }
                            }
                            catch
                            {
                                MessageBox.Show("IMS - Invoice Management System available only in License Version of s/w.", "GalreRen GST");
                                return;
                            }
                        }
                        break;

                    case "Notice Dashboard":
                        objWorkspace = new NoticeManagementViewModel(inTPFInfo);
                        break;

                    case "GSTR-2A":
                        objWorkspace = new GSTR2ViewModel(inTPFInfo);
                        break;
                    case "GSTR-2B":
                        objWorkspace = new GSTR2BViewModel(inTPFInfo);
                        break;
                    case "GSTR-2X":
                        if (inTPFInfo != null && !string.IsNullOrEmpty(inTPFInfo.GSTIN) && inTPFInfo.GSTIN.Length != 15)
                        {
                            MessageBox.Show(String.Format("Invalid GSTIN :'{0}'of TaxPayer. Length of GSTIN is {1}", inTPFInfo.GSTIN, inTPFInfo.GSTIN.Length), "Provide Valid GSTIN of TaxPayer");
                            return;
                        }
                        objWorkspace = new GSTR2XViewModel(inTPFInfo);
                        break;
                    case "GSTR-2A Reconciliation":
                        // Only an expired demo is refused; the reconciliation panes have no
                        // license-FY check.
                        if (App.LicenseVersion == App.LicenseTypes.DemoExpired)
                        {
                            MessageBox.Show("Your Trial Version Expired.");
                            return;
                        }
                        // The preset FY and month are used only when the FY is non-empty.
                        // Otherwise both are passed as empty strings, so a month set on its own
                        // never reaches the pane.
                        if (!string.IsNullOrEmpty(AutoFillFY))
                        {
                            objWorkspace = new GSTR2AnnualReconciliationViewModel(inTPFInfo, AutoFillFY, AutoFillMonth);
                        }
                        else
                        {
                            objWorkspace = new GSTR2AnnualReconciliationViewModel(inTPFInfo, "", "");
                        }
                        break;
                    case "GSTR-2B Reconciliation":
                        if (App.LicenseVersion == App.LicenseTypes.DemoExpired)
                        {
                            MessageBox.Show("Your Trial Version Expired.");
                            return;
                        }
                        if (!string.IsNullOrEmpty(AutoFillFY))
                        {
                            objWorkspace = new GSTR2BAnnualReconciliationViewModel(inTPFInfo, AutoFillFY, AutoFillMonth);
                        }
                        else
                        {
                            objWorkspace = new GSTR2BAnnualReconciliationViewModel(inTPFInfo, "", "");
                        }
                        break;
                    case "GSTR-4A Reconciliation":
                        if (App.LicenseVersion == App.LicenseTypes.DemoExpired)
                        {
                            MessageBox.Show("Your Trial Version Expired.");
                            return;
                        }
                        if (!string.IsNullOrEmpty(AutoFillFY))
                        {
                            objWorkspace = new GSTR4AAnnualReconciliationViewModel(inTPFInfo, AutoFillFY, AutoFillMonth);
                        }
                        else
                        {
                            objWorkspace = new GSTR4AAnnualReconciliationViewModel(inTPFInfo, "", "");
                        }
                        break;
                    case "GSTR-3B":
                        if (inTPFInfo != null && !string.IsNullOrEmpty(inTPFInfo.GSTIN) && inTPFInfo.GSTIN.Length != 15)
                        {
                            MessageBox.Show(String.Format("Invalid GSTIN :'{0}'of TaxPayer. Length of GSTIN is {1}", inTPFInfo.GSTIN, inTPFInfo.GSTIN.Length), "Provide Valid GSTIN of TaxPayer");
                            return;
                        }
                        objWorkspace = new GSTR3BViewModel(inTPFInfo);
                        break;
                    case "GSTR-4":
                        objWorkspace = new GSTR4ViewModel(inTPFInfo);
                        break;
                    case "GSTR-4A":
                        objWorkspace = new GSTR4AViewModel(inTPFInfo);
                        break;
                    case "CMP-08":
                        objWorkspace = new CMP08ViewModel(inTPFInfo);
                        break;
                    case "GSTR-6":
                        if (inTPFInfo != null && !string.IsNullOrEmpty(inTPFInfo.GSTIN) && inTPFInfo.GSTIN.Length != 15)
                        {
                            MessageBox.Show(String.Format("Invalid GSTIN :'{0}'of TaxPayer. Length of GSTIN is {1}", inTPFInfo.GSTIN, inTPFInfo.GSTIN.Length), "Provide Valid GSTIN of TaxPayer");
                            return;
                        }
                        objWorkspace = new GSTR6ViewModel(inTPFInfo);
                        break;
                    case "GSTR-6A":
                        objWorkspace = new GSTR6AViewModel(inTPFInfo);
                        break;
                    // GSTR-7 and GSTR-7 Return share one body. Both open the same view model, but
                    // under different pane names, so one of each can be docked for a taxpayer.
                    case "GSTR-7":
                    // Sent by the GSTR-7 screen's "GSTR7 Return" button.
                    case "GSTR-7 Return":
                        if (inTPFInfo != null && !string.IsNullOrEmpty(inTPFInfo.GSTIN) && inTPFInfo.GSTIN.Length != 15)
                        {
                            MessageBox.Show(String.Format("Invalid GSTIN :'{0}'of TaxPayer. Length of GSTIN is {1}", inTPFInfo.GSTIN, inTPFInfo.GSTIN.Length), "Provide Valid GSTIN of TaxPayer");
                            return;
                        }
                        objWorkspace = new GSTR7ViewModel(inTPFInfo);
                        break;
                    case "GSTR-9":
                        if (inTPFInfo != null && !string.IsNullOrEmpty(inTPFInfo.GSTIN) && inTPFInfo.GSTIN.Length != 15)
                        {
                            MessageBox.Show(String.Format("Invalid GSTIN :'{0}'of TaxPayer. Length of GSTIN is {1}", inTPFInfo.GSTIN, inTPFInfo.GSTIN.Length), "Provide Valid GSTIN of TaxPayer");
                            return;
                        }
                        objWorkspace = new GSTR9ViewModel(inTPFInfo);
                        break;
                    case "GSTR-9A":
                        objWorkspace = new GSTR9AViewModel(inTPFInfo);
                        break;
                    case "GSTR-9C":
                        if (inTPFInfo != null && !string.IsNullOrEmpty(inTPFInfo.GSTIN) && inTPFInfo.GSTIN.Length != 15)
                        {
                            MessageBox.Show(String.Format("Invalid GSTIN :'{0}'of TaxPayer. Length of GSTIN is {1}", inTPFInfo.GSTIN, inTPFInfo.GSTIN.Length), "Provide Valid GSTIN of TaxPayer");
                            return;
                        }
                        // SelYear picks the view model. The three listed years use
                        // GSTR9CViewModel; any other value, including a null SelYear, uses
                        // GSTR9CNewViewModel. inTPFInfo is always non-null by this point, because
                        // it was filled at the start.
                        if (inTPFInfo.SelYear == "2017-2018" || inTPFInfo.SelYear == "2018-2019" || inTPFInfo.SelYear == "2019-2020")
                            objWorkspace = new GSTR9CViewModel(inTPFInfo);
                        else
                            objWorkspace = new GSTR9CNewViewModel(inTPFInfo);
                        break;
                    case "GSTR-4 Annual":
                        if (inTPFInfo != null && !string.IsNullOrEmpty(inTPFInfo.GSTIN) && inTPFInfo.GSTIN.Length != 15)
                        {
                            MessageBox.Show(String.Format("Invalid GSTIN :'{0}'of TaxPayer. Length of GSTIN is {1}", inTPFInfo.GSTIN, inTPFInfo.GSTIN.Length), "Provide Valid GSTIN of TaxPayer");
                            return;
                        }
                        objWorkspace = new GSTR4AnnualViewModel(inTPFInfo);
                        break;
                    case "ITC-04":
                        objWorkspace = new ITC04ViewModel(inTPFInfo);
                        break;
                    case "TRAN-1":
                        objWorkspace = new TRAN1StockViewModel(inTPFInfo);
                        break;
                    case "Challan PMT-06":
                        objWorkspace = new ChallanPMT06ViewModel(inTPFInfo);
                        break;
                    case "GSP API Txn Logs":
                        objWorkspace = new GSPTxnLogViewModel();
                        break;
                    case "Json Validator":
                        objWorkspace = new JsonValidatorViewModel();
                        break;
                    case "Search TaxPayer":
                        objWorkspace = new SearchTaxPayerViewModel(inTPFInfo);
                        break;

                    case "Send SMS":
                        objWorkspace = new SendSMSViewModel(inTPFInfo, ToolboxViewModel.SMSMobileNos);
                        break;
                    case "Send WAPro Msg":
                        // CheckWAProServiceInstalled is called before IsWhatsAppEnabled is read,
                        // on every click. If the flag is false, Yes starts the installer from a
                        // relative path, which depends on the process's current directory, and
                        // opens nothing. No still opens the messaging pane.
                        App.CheckWAProServiceInstalled();
                        if (!App.IsWhatsAppEnabled)
                        {
                            if (MessageBox.Show("WAPro-API not install on your machine." + Environment.NewLine + "WAPro-API is chargeable service used for sending WhatsApp Personal Message from GalreRen GST" + Environment.NewLine + "Do you want to Install WAPro-API Service on your computer?", "WAPro-API - For Personal Messageing", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                            {
                                Process.Start(@"WAProApiInstaller.exe");
                                return;
                            }
                            else
                            {
                                objWorkspace = new SendWhatsAppViewModel(inTPFInfo, ToolboxViewModel.SMSMobileNos);
                            }
                        }
                        else
                        {
                            objWorkspace = new SendWhatsAppViewModel(inTPFInfo, ToolboxViewModel.SMSMobileNos);
                        }
                        break;

                    case "Send WAPro Msg With DataSource":
                        {
                            // Same flow as the case above, with DataSource also passed. Its pane
                            // name also starts with "SendWAPro", so the replace logic near the top
                            // covers it as well.
                            App.CheckWAProServiceInstalled();
                            if (!App.IsWhatsAppEnabled)
                            {
                                if (MessageBox.Show("WAPro-API not install on your machine." + Environment.NewLine + "WAPro-API is chargeable service used for sending WhatsApp Personal Message from GalreRen GST" + Environment.NewLine + "Do you want to Install WAPro-API Service on your computer?", "WAPro-API - For Personal Messageing", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                                {
                                    Process.Start(@"WAProApiInstaller.exe");
                                    return;
                                }
                                else
                                {
                                    objWorkspace = new SendWhatsAppViewModel(inTPFInfo, ToolboxViewModel.SMSMobileNos, DataSource);
                                }
                            }
                            else
                            {
                                objWorkspace = new SendWhatsAppViewModel(inTPFInfo, ToolboxViewModel.SMSMobileNos, DataSource);
                            }
                        }
                        break;

                    case "All Ledgers":
                        objWorkspace = new LedgerViewModel(inTPFInfo);
                        break;
                    case "Ret Status-TaxPayer":
                        objWorkspace = new ReturnFileReportViewModel(inTPFInfo);
                        break;
                    case "Reconciliation Report":
                        if (App.LicenseVersion == App.LicenseTypes.DemoExpired)
                        {
                            MessageBox.Show("Your Trial Version Expired.");
                            return;
                        }
                        objWorkspace = new ReconcilationReportViewModel(inTPFInfo);
                        break;
                    case "Auditor Master":
                        objWorkspace = new AuditorMasterViewModel();
                        break;
                    case "GSTIN Master":
                        objWorkspace = new GSTINMasterViewModel(inTPFInfo);
                        break;
                    case "Due Date Reminder Setting":
                        objWorkspace = new DueDateNotificationSettingViewModel();
                        break;
                    case "Annual Purchase Register":
                        objWorkspace = new AnnualPurchaseRegisterViewModel(inTPFInfo);
                        break;
                    case "DRC-01B":
                        objWorkspace = new DRC01BViewModel(inTPFInfo);
                        break;
                }

                // Locking happens after the view model is built. If IsFormAlreadyLocked reports a
                // lock, the new view model is dropped without being docked. When it returns false,
                // it has already written this operator's lock row, so the pane docked next is
                // covered by that row.
                if ((e.Tag?.ToString() ?? "") == "Lock")
                {
                    // The lock is keyed on the raw item text, not the stripped pane name, together
                    // with the taxpayer id and SelYear.
                    if (IsFormAlreadyLocked(e.Text, inTPFInfo.TaxPayerID, inTPFInfo.SelYear))
                    {
                        return;
                    }
                }
                if (objWorkspace != null)
                {
                    // The pane name equals the one searched for at the top, so the next click on
                    // the same item for the same taxpayer activates this pane instead of building
                    // another.
                    objWorkspace.Name = strWsItemInstanceName.Replace(" ", "").Replace("-", "");
                    objWorkspace.State = DockingAdapterMVVM.DockState.Document;
                    objWorkspace.DockToFill = true;
                    _dockingAdapterViewModel.DockingAdapter.Add(objWorkspace);
                }
                Logger.Debug("Exited ToolBoxClick");
            }
            catch (Exception ex)
            {
                // Every exception is only logged here, including database, number-conversion and
                // constructor failures, and the user gets no message.
                Logger.Error(ex);
            }
        }
        /// <summary>
        /// Deletes one lock row held by the current operator for this form name and taxpayer.
        /// Unlike IsFormAlreadyLocked, the match ignores FY, so when rows exist for several years
        /// only one of them is removed. A missing row is not an error, and exceptions are logged
        /// rather than thrown.
        /// </summary>
        public static void UnlockForm(EvviTo.Core.SharedModel.TPFormInfo FormInfo)
        {
            try
            {
                using (MainContext ctx = new MainContext())
                {
                    UserFormLocking objUserFormLocking = ctx.dbUserFormLocking.Where(x => x.FormName == FormInfo.FormName && x.TPClientID == FormInfo.TaxPayerID && x.UserName == App.strOperatorID).FirstOrDefault();
                    if (objUserFormLocking != null)
                    {
                        ctx.dbUserFormLocking.Remove(objUserFormLocking);
                        ctx.Entry(objUserFormLocking).State = EntityState.Deleted;
                        // The save completes before this method returns, so the delete is stored
                        // or its error is logged.
                        ctx.SaveChanges();
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        /// <summary>
        /// Returns true when the caller must not open the form, and false once the current operator
        /// holds a fresh lock. Rows are matched on form name, client id, operator id and FY.
        /// Because the operator id is part of the match, a row from another machine means the same
        /// operator is logged in elsewhere. Database exceptions are not caught here and reach the
        /// caller's catch.
        /// </summary>
        public static bool IsFormAlreadyLocked(string FormName, int ClientID, string FY)
        {
            using (MainContext ctx = new MainContext())
            {
                UserFormLocking objFormLocking = ctx.dbUserFormLocking.Where(x => x.FormName == FormName && x.TPClientID == ClientID && x.UserName == App.strOperatorID && x.FY == FY).FirstOrDefault();
                if (objFormLocking != null)
                {
                    // An unexpired lock already held by this machine means the form is already
                    // open here, so opening is refused and no second row is written. An expired
                    // one from this machine is removed and replaced.
                    if (objFormLocking.ComputerName == Environment.MachineName && objFormLocking.ExpiryTime > DateTime.Now)
                    {
                        return true;
                    }
                    else if (objFormLocking.ComputerName == Environment.MachineName || MessageBox.Show("This Form is already open on Computer:" + objFormLocking.ComputerName + " by User: " + objFormLocking.UserName + " For the selected TaxPayer. Click Yes to remove lock. Click No to avoid data loss and close the Form from the said computer.", "Form Already Open", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                    {

                        // Reached for this machine's expired lock, or after the user answered Yes
                        // for another machine's lock. In the second case the old lock's expiry is
                        // never checked, so even an unexpired lock is taken over.
                        ctx.dbUserFormLocking.Remove(objFormLocking);
                        ctx.Entry(objFormLocking).State = EntityState.Deleted;
                        ctx.SaveChanges();
                    }
                    else
                    {
                        // Answering No keeps the other machine's lock and refuses to open the
                        // form; no row is written.
                        return true;
                    }
                }
                // Every path that reaches this point writes a new lock row, valid for 12 hours of
                // local time. For example, a lock taken at 09:00 counts as expired for this
                // machine after 21:00.
                UserFormLocking objUserFormLocking = new UserFormLocking();
                objUserFormLocking.ComputerName = Environment.MachineName;
                objUserFormLocking.ExpiryTime = DateTime.Now.AddHours(12);
                objUserFormLocking.FormName = FormName;
                objUserFormLocking.FY = FY;
                objUserFormLocking.TPClientID = ClientID;
                objUserFormLocking.UserName = App.strOperatorID;
                ctx.dbUserFormLocking.Add(objUserFormLocking);
                ctx.Entry(objUserFormLocking).State = EntityState.Added;
                // The row is saved before false is returned, so the lock exists before the caller
                // docks the pane.
                ctx.SaveChanges();
                return false;
            }
        }
    }
}
