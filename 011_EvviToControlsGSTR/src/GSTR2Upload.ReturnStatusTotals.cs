/*
 * Holds the bindable settings, events and save logic of a GSTR-2 entry control whose grids show
 * one return section each. When ReturnStatus changes, every section grid is made read-only or
 * editable in one step, depending on whether the status text marks the return as filed or
 * submitted. The save button runs a fixed sequence: it saves the return status, then the form
 * data, then recomputes row totals with LoadTotal, and then adds blank rows unless the view shows
 * auto-filled data. Each save step is wrapped in a Begin/Completed event pair so the host can
 * react around it. LoadTotal walks every section collection of DataSource, sets TotalAmount on
 * saved rows and fills in counterparty names from the GSTIN master list.
 */
using Microsoft.Win32;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Syncfusion.Data.Extensions;
using Syncfusion.UI.Xaml.Grid;
using System;
using System.IO.Compression;
using System.Linq;
using System.Runtime.Remoting.Lifetime;
using System.Threading.Tasks;
using System.Web;
using System.Web.UI;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using EvviTo.API;
using EvviTo.Core;
using static EvviTo.Core.SharedModel;
using Syncfusion.XlsIO;
using static EvviTo.Core.Gstr2;
using Key = System.Windows.Input.Key;
using MessageBox = System.Windows.MessageBox;
using EvviTo.Controls.Common;
using System.Windows.Threading;
using System.Windows.Markup;
using System.Windows.Interop;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR2Upload.xaml
    /// </summary>
    public partial class GSTR2Upload : ApiUCBase
    {

        #region Dependency Properties

        //property defination of return status
        public static readonly DependencyProperty ReturnStatusProperty =
            DependencyProperty.Register("ReturnStatus", typeof(string), typeof(GSTR2Upload), new PropertyMetadata(null, ReturnStatusCallBack));
        /// <summary>
        /// CLR wrapper for the status text; the value passes through the dependency property
        /// system, so ReturnStatusCallBack runs whenever it actually changes.
        /// </summary>
        public string ReturnStatus
        {
            get { return (string)GetValue(ReturnStatusProperty); }
            set { SetValue(ReturnStatusProperty, value);  }
        }
        /// <summary>
        /// Locks or unlocks all ten section grids together, so no single grid can stay editable
        /// after the return is filed.
        /// </summary>
        private static void ReturnStatusCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
           GSTR2Upload gstr2Upload = (GSTR2Upload)d;

            // Contains is case-sensitive. A null status makes the ?. chain yield null, which is
            // not true, so control goes to the unlocking branch. For example, "Return Filed" or
            // "Submitted" locks the grids, while null or "Not Filed" leaves them editable.
            if (gstr2Upload?.ReturnStatus?.Contains("Return Filed") == true ||
                gstr2Upload?.ReturnStatus?.Contains("Submitted") == true)
            {
                // The return exits the method here; the block that follows is not an else branch,
                // so it runs only when neither marker text was found.
                gstr2Upload.sfb2binv.AllowEditing = false;
                gstr2Upload.sfb2burinv.AllowEditing = false;
                gstr2Upload.sfimpg.AllowEditing = false;
                gstr2Upload.sfimps.AllowEditing = false;
                gstr2Upload.sfcdn.AllowEditing = false;
                gstr2Upload.sfcdnur.AllowEditing = false;
                gstr2Upload.sfnil.AllowEditing = false;
                gstr2Upload.sftxi.AllowEditing = false;
                gstr2Upload.sftaxpaid.AllowEditing = false;
                gstr2Upload.sfhsn.AllowEditing = false;
                return;
            }
            {
                // Re-enables editing on the same ten grids, so a status that changes back from
                // submitted unlocks the control again.
                gstr2Upload.sfb2binv.AllowEditing = true;
                gstr2Upload.sfb2burinv.AllowEditing = true;
                gstr2Upload.sfimpg.AllowEditing = true;
                gstr2Upload.sfimps.AllowEditing = true;
                gstr2Upload.sfcdn.AllowEditing = true;
                gstr2Upload.sfcdnur.AllowEditing = true;
                gstr2Upload.sfnil.AllowEditing = true;
                gstr2Upload.sftxi.AllowEditing = true;
                gstr2Upload.sftaxpaid.AllowEditing = true;
                gstr2Upload.sfhsn.AllowEditing = true;
            }
        }

        //property defination of Gstr2Return
        public static readonly DependencyProperty GStr2ReturnDataSourceProperty =
           DependencyProperty.Register("GStr2ReturnDataSource", typeof(Gstr2Return), typeof(GSTR2Upload));
        /// <summary>
        /// Holds the return object for this control; no change callback is registered, so setting
        /// it triggers no work here.
        /// </summary>
        public Gstr2Return GStr2ReturnDataSource
        {
            get { return (Gstr2Return)(GetValue(GStr2ReturnDataSourceProperty)); }
            set { SetValue(GStr2ReturnDataSourceProperty, value); }
        }


        //property defination of IsFormDataChanged
        public static readonly DependencyProperty IsFormDataChangedProperty =
           DependencyProperty.Register("IsFormDataChanged", typeof(bool), typeof(GSTR2Upload));
        /// <summary>
        /// A bool registered without metadata defaults to false, and nothing in this part of the
        /// class reads or writes it.
        /// </summary>
        public bool IsFormDataChanged
        {
            get { return (bool)(GetValue(IsFormDataChangedProperty)); }
            set { SetValue(IsFormDataChangedProperty, value); }
        }


        //property defination of IsCorporateVersion
        public static readonly DependencyProperty IsCorporateVersionProperty =
           DependencyProperty.Register("IsCorporateVersion", typeof(bool), typeof(GSTR2Upload));
        /// <summary>
        /// Defaults to false; stored only, with no callback attached in this part.
        /// </summary>
        public bool IsCorporateVersion
        {
            get { return (bool)(GetValue(IsCorporateVersionProperty)); }
            set { SetValue(IsCorporateVersionProperty, value); }
        }

        //property defination of LogUploadDownloadJson
        public static readonly DependencyProperty LogUploadDownloadJsonProperty =
           DependencyProperty.Register("LogUploadDownloadJson", typeof(bool), typeof(GSTR2Upload));
        /// <summary>
        /// Defaults to false; read by whichever upload or download code decides whether to log the
        /// JSON it sends or receives.
        /// </summary>
        public bool LogUploadDownloadJson
        {
            get { return (bool)(GetValue(LogUploadDownloadJsonProperty)); }
            set { SetValue(LogUploadDownloadJsonProperty, value); }
        }

        //property defination of LoadEventOnlyOnButtonClick
        public static readonly DependencyProperty LoadEventOnlyOnButtonClickProperty =
           DependencyProperty.Register("LoadEventOnlyOnButtonClick", typeof(bool), typeof(GSTR2Upload));
        /// <summary>
        /// Defaults to false; no callback here, so changing it has no immediate effect in this
        /// part.
        /// </summary>
        public bool LoadEventOnlyOnButtonClick
        {
            get { return (bool)(GetValue(LoadEventOnlyOnButtonClickProperty)); }
            set { SetValue(LoadEventOnlyOnButtonClickProperty, value); }
        }
        /// <summary>
        /// The wrapper reads and writes HideTaxPayerActionProperty directly through GetValue and
        /// SetValue, with no extra logic.
        /// </summary>
        public bool HideTaxPayerAction
        {
            get { return (bool)(GetValue(HideTaxPayerActionProperty)); }
            set { SetValue(HideTaxPayerActionProperty, value); }
        }
        //property defination of LicenseVersion
        public static readonly DependencyProperty LicenseVersionProperty =
           DependencyProperty.Register("LicenseVersion", typeof(bool), typeof(GSTR2Upload));
        /// <summary>
        /// Recomputed by LicenseYearCallBack from LicenseYear and FY, and can also be set directly
        /// by a binding.
        /// </summary>
        public bool LicenseVersion
        {
            get { return (bool)(GetValue(LicenseVersionProperty)); }
            set { SetValue(LicenseVersionProperty, value); }
        }
        /// <summary>
        /// Wrapper for LicenseYearProperty; LicenseYearCallBack reacts to changes of this value.
        /// </summary>
        public string LicenseYear
        {
            get { return (string)GetValue(LicenseYearProperty); }
            set { SetValue(LicenseYearProperty, value); }
        }
        /// <summary>
        /// Passes the licence year, the financial year and the current LicenseVersion to
        /// Shared.CheckFYLicenseAvailable and stores the result back in LicenseVersion.
        /// </summary>
        private static void LicenseYearCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var gstr2UserControl = (GSTR2Upload)d;
            // FY is read when the callback fires, so the result depends on FY already holding the
            // right year at that moment.
            gstr2UserControl.LicenseVersion = Shared.CheckFYLicenseAvailable(gstr2UserControl.LicenseYear, gstr2UserControl.FY, gstr2UserControl.LicenseVersion);
        }
        #endregion

        /// <summary>
        /// Events for the host. In this part, only the SaveReturnStatusData and SaveData pairs,
        /// MonthChanged and ViewModeChanged are raised.
        /// </summary>
        public event EventHandler SaveDataBegin;
        public event EventHandler SaveDataCompleted;
        public event EventHandler SaveReturnStatusDataBegin;
        public event EventHandler SaveReturnStatusDataCompleted;
        public event EventHandler LoadReturnStatusDataBegin;
        public event EventHandler LoadReturnStatusDataCompleted;
        public event EventHandler LoadDataBegin;
        public event EventHandler LoadDataCompleted;
        public event EventHandler<TxnRespWithObj<Gstr2>> AutoFillCompleted;
        public event EventHandler FYChanged;
        public event EventHandler StartingReconciliation;
        public event EventHandler ReconciliationCompleted;
        public event EventHandler AcceptReconciliationCompleted;
        public event EventHandler CheckReturnStatusCompleted;
        public event EventHandler<TxnRespWithTransAndRefID> UploadDataCompleted;
        public event EventHandler<TxnResp> DownloadDataCompleted;
        public event EventHandler<TxnRespWithRefAck> FileGstr2DataCompleted;
        public event EventHandler SubmitGSTR2Completed;
        public event EventHandler LoadGSTR2AckNo;
        public event EventHandler MonthChanged;
        public event EventHandler ViewModeChanged;
        public event EventHandler OpenAdvanceReconciliation;
        /// <summary>
        /// Forwards the month selector's change with the original sender and arguments, so the host
        /// can reload data for the new period.
        /// </summary>
        void MonthSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            MonthChanged?.Invoke(sender, e);
        }
        /// <summary>
        /// Forwards the view-mode selector's change unchanged; the save path later checks
        /// DataSource.ViewMode to decide on blank rows.
        /// </summary>
        void ViewModeSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ViewModeChanged?.Invoke(sender, e);
        }


        /// <summary>
        /// async void handler, so every failure must be caught here. An exception in any step is
        /// logged, the remaining steps are skipped and the matching Completed event is not raised.
        /// </summary>
        private async void btnSave_Click(object sender, RoutedEventArgs e)
        {            
            // Clears the last API and database action texts, so the progress panel shows only
            // messages from this save.
            ProgressPanel.apiLastAction = "";
            ProgressPanel.dbLastAction = "";
            try
            {
                {
                    // The return status is saved and its Completed event raised before the form
                    // data is saved, so listeners see the two saves as separate, ordered phases.
                    SaveReturnStatusDataBegin?.Invoke(sender, e);
                    await SaveReturnStatusData();
                    SaveReturnStatusDataCompleted?.Invoke(sender, e);
                    SaveDataBegin?.Invoke(sender, e);
                    await SaveGSTR2Data();
                    SaveDataCompleted?.Invoke(sender, e);
                    // Totals and trade names are recomputed only after both saves complete, so
                    // saved rows (Id > 0) get their TotalAmount filled.
                    await LoadTotal(this);

                    //GI update's reconciliaiton 'missing data' records so need to all rows in b2b/burs invoices if available i.e. blank row added.
                    if (DataSource.ViewMode != "Auto Filled Data")
                        await AddBlankRows(this);
                }
            }
            catch (Exception ex)
            {
                // Logs the error and swallows it, so the user sees no exception dialog from this
                // handler.
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Pushes the control's filing period and financial year into the shared session when it
        /// loads, so later API calls use this period.
        /// </summary>
        private void ApiUCBase_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Without a session nothing is copied, and the session keeps whatever period it
                // already had.
                if (GstSession != null)
                {
                    GstSession.ReturnPeriod = FilingPeriod;
                    GstSession.ReturnFilingFY = FY;
                }
            }
            catch (Exception ex)
            {
                // A failure while copying is only logged, so loading the control continues.
                Logger.Error(ex);
            }
        }
        /// <summary>
        /// Static so it can be awaited from any caller holding the control. It updates the row
        /// objects in place and does not return a value.
        /// </summary>
        private static async Task LoadTotal(GSTR2Upload gstr2upload)
        {
            try
            {
                // The short await lets the caller's synchronous part finish before the collections
                // are walked.
                await Task.Delay(10);

                // GSTIN MISSING TRADE NAME, WE WIL FETCH LEGAL NAME AND GSTIN TRADE NAME FROM DB
                // B2B 
                MasterContext searchTaxPayerDBContext = null;
                // The master context is optional; when it is null, totals are still computed but
                // trade names are left as they were.
                if (gstr2upload.SearchTaxPayerDBContext != null)
                {
                    searchTaxPayerDBContext = gstr2upload.SearchTaxPayerDBContext;
                }

                // Each section is checked for null before it is walked, so a section that was
                // never loaded is skipped rather than failing.
                if (gstr2upload.DataSource.B2BInvs != null)
                {
                    foreach (var item in gstr2upload.DataSource.B2BInvs)
                    {
                        // Rows with Id zero or less, such as unsaved blank rows, get neither a
                        // total nor a name.
                        if (item.Id > 0)
                        {
                            // Total is taxable value plus the four tax amounts, with nulls counted
                            // as zero. For example, 1000 taxable with CGST 90 and SGST 90 gives
                            // 1180.
                            item.TotalAmount = (item?.TaxableValue ?? 0) + (item?.IGSTAmt ?? 0) +
                                (item?.SGSTAmt ?? 0) + (item?.CGSTAmt ?? 0) + (item?.InvCessAmt ?? 0);

                            if (searchTaxPayerDBContext != null && !string.IsNullOrEmpty(item.CTIN))
                            {
                                // Takes the first master entry for this taxpayer whose GSTIN
                                // equals the row's CTIN; if none matches, CTINTradeName keeps its
                                // current value.
                                var gstinItem = searchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x =>
                                    x.TPClientId == gstr2upload.TaxPayerID && x.GSTIN == item.CTIN);

                                if (gstinItem != null)
                                {
                                    // The trader name is preferred when it is non-empty. Otherwise
                                    // the legal name is used, and an empty string if both are
                                    // missing.
                                    if (!string.IsNullOrEmpty(gstinItem?.TraderName ?? ""))
                                    {
                                        item.CTINTradeName = gstinItem?.TraderName ?? "";
                                    }
                                    else
                                    {
                                        item.CTINTradeName = gstinItem?.LegalName ?? "";
                                    }
                                }
                            }
                        }
                    }
                }

                // Amended B2B rows use the same total formula and the same name lookup as B2B
                // rows.
                if (gstr2upload.DataSource.B2BAInvs != null)
                {
                    foreach (var item in gstr2upload.DataSource.B2BAInvs)
                    {
                        if (item.Id > 0)
                        {
                            item.TotalAmount = (item?.TaxableValue ?? 0) + (item?.IGSTAmt ?? 0) +
                                (item?.SGSTAmt ?? 0) + (item?.CGSTAmt ?? 0) + (item?.InvCessAmt ?? 0);

                            if (searchTaxPayerDBContext != null && !string.IsNullOrEmpty(item.CTIN))
                            {
                                var gstinItem = searchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x =>
                                    x.TPClientId == gstr2upload.TaxPayerID && x.GSTIN == item.CTIN);

                                if (gstinItem != null)
                                {
                                    if (!string.IsNullOrEmpty(gstinItem?.TraderName ?? ""))
                                    {
                                        item.CTINTradeName = gstinItem?.TraderName ?? "";
                                    }
                                    else
                                    {
                                        item.CTINTradeName = gstinItem?.LegalName ?? "";
                                    }
                                }
                            }
                        }
                    }
                }

                // B2BUr
                if (gstr2upload.DataSource.B2burs != null)
                {
                    // Unregistered-supplier rows get a total only, because the name lookup is not
                    // run for this section.
                    foreach (var item in gstr2upload.DataSource.B2burs)
                    {
                        if (item.Id > 0)
                        {
                            item.TotalAmount = (item?.TaxableValue ?? 0) + (item?.IGSTAmt ?? 0) +
                                (item?.SGSTAmt ?? 0) + (item?.CGSTAmt ?? 0) + (item?.InvCessAmt ?? 0);
                        }
                    }
                }

                // Import Goods
                if (gstr2upload.DataSource.importGoods != null)
                {
                    // Import-of-goods rows add only IGST and cess to the taxable value.
                    foreach (var item in gstr2upload.DataSource.importGoods)
                    {
                        if (item.Id > 0)
                        {
                            // CGST and SGST are left out of the sum. For example, 5000 taxable,
                            // 900 IGST and 50 cess gives 5950.
                            item.TotalAmount = (item?.TaxableValue ?? 0) + (item?.InvCessAmt ?? 0) + (item?.IGSTAmt ?? 0);
                        }
                    }
                }

                // Import Services
                if (gstr2upload.DataSource.ImportServices != null)
                {
                    // Import-of-services rows use the same three-part formula as imported goods.
                    foreach (var item in gstr2upload.DataSource.ImportServices)
                    {
                        if (item.Id > 0)
                        {
                            item.TotalAmount = (item?.TaxableValue ?? 0) + (item?.InvCessAmt ?? 0) + (item?.IGSTAmt ?? 0);
                        }
                    }
                }


                // CDN
                if (gstr2upload.DataSource.CreditDebits != null)
                {
                    // Credit and debit note rows use the full five-part total and get their
                    // counterparty name filled the same way as B2B rows.
                    foreach (var item in gstr2upload.DataSource.CreditDebits)
                    {
                        if (item.Id > 0)
                        {
                            item.TotalAmount = (item?.TaxableValue ?? 0) + (item?.IGSTAmt ?? 0) +
                                (item?.SGSTAmt ?? 0) + (item?.CGSTAmt ?? 0) + (item?.InvCessAmt ?? 0);

                            if (searchTaxPayerDBContext != null && !string.IsNullOrEmpty(item.CTIN))
                            {
                                var gstinItem = searchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x =>
                                    x.TPClientId == gstr2upload.TaxPayerID && x.GSTIN == item.CTIN);

                                if (gstinItem != null)
                                {
                                    if (!string.IsNullOrEmpty(gstinItem?.TraderName ?? ""))
                                    {
                                        item.CTINTradeName = gstinItem?.TraderName ?? "";
                                    }
                                    else
                                    {
                                        item.CTINTradeName = gstinItem?.LegalName ?? "";
                                    }
                                }
                            }
                        }
                    }
                }


                // CDN Amendment
                if (gstr2upload.DataSource.CreditDebitsAmendment != null)
                {
                    // Amended credit and debit notes are handled exactly like the CDN section,
                    // including the name lookup.
                    foreach (var item in gstr2upload.DataSource.CreditDebitsAmendment)
                    {
                        if (item.Id > 0)
                        {
                            item.TotalAmount = (item?.TaxableValue ?? 0) + (item?.IGSTAmt ?? 0) +
                                (item?.SGSTAmt ?? 0) + (item?.CGSTAmt ?? 0) + (item?.InvCessAmt ?? 0);

                            if (searchTaxPayerDBContext != null && !string.IsNullOrEmpty(item.CTIN))
                            {
                                var gstinItem = searchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x =>
                                    x.TPClientId == gstr2upload.TaxPayerID && x.GSTIN == item.CTIN);

                                if (gstinItem != null)
                                {
                                    if (!string.IsNullOrEmpty(gstinItem?.TraderName ?? ""))
                                    {
                                        item.CTINTradeName = gstinItem?.TraderName ?? "";
                                    }
                                    else
                                    {
                                        item.CTINTradeName = gstinItem?.LegalName ?? "";
                                    }
                                }
                            }
                        }
                    }
                }


                // CDNUr Unregisterd
                if (gstr2upload.DataSource.CreditDebitsUnregister != null)
                {
                    // Credit and debit notes for unregistered parties get a total but no name,
                    // because they have no lookup step here.
                    foreach (var item in gstr2upload.DataSource.CreditDebitsUnregister)
                    {
                        if (item.Id > 0)
                        {
                            item.TotalAmount = (item?.TaxableValue ?? 0) + (item?.IGSTAmt ?? 0) +
                                (item?.SGSTAmt ?? 0) + (item?.CGSTAmt ?? 0) + (item?.InvCessAmt ?? 0);
                        }
                    }
                }

                // TXI
                if (gstr2upload.DataSource.AdvTaxPaidForReverseCharge != null)
                {
                    // For these advance rows, AdvanceReceivedAmt takes the place of taxable value
                    // as the base of the total.
                    foreach (var item in gstr2upload.DataSource.AdvTaxPaidForReverseCharge)
                    {
                        if (item.Id > 0)
                        {
                            // For example, an advance of 2000 with IGST 360 and no cess gives a
                            // total of 2360.
                            item.TotalAmount = (item?.AdvanceReceivedAmt ?? 0) + (item?.IGSTAmt ?? 0) +
                                (item?.SGSTAmt ?? 0) + (item?.CGSTAmt ?? 0) + (item?.InvCessAmt ?? 0);
                        }
                    }
                }


                // TXP
                if (gstr2upload.DataSource.AdvanceAdjustedForReverseCharge != null)
                {
                    // Advance-adjusted rows use the same advance-based formula as the section
                    // above.
                    foreach (var item in gstr2upload.DataSource.AdvanceAdjustedForReverseCharge)
                    {
                        if (item.Id > 0)
                        {
                            item.TotalAmount = (item?.AdvanceReceivedAmt ?? 0) + (item?.IGSTAmt ?? 0) +
                                (item?.SGSTAmt ?? 0) + (item?.CGSTAmt ?? 0) + (item?.InvCessAmt ?? 0);
                        }
                    }
                }


                // HSN
                if (gstr2upload.DataSource.HsnSummary != null)
                {
                    // HSN summary rows are totalled with the taxable-value formula and get no name
                    // lookup.
                    foreach (var item in gstr2upload.DataSource.HsnSummary)
                    {
                        if (item.Id > 0)
                        {
                            item.TotalAmount = (item?.TaxableValue ?? 0) + (item?.IGSTAmt ?? 0) +
                                (item?.SGSTAmt ?? 0) + (item?.CGSTAmt ?? 0) + (item?.InvCessAmt ?? 0);
                        }
                    }
                }


                // ECOM
                if (gstr2upload.DataSource.EcomInvs != null)
                {
                    // E-commerce rows get both the five-part total and the CTIN name lookup.
                    foreach (var item in gstr2upload.DataSource.EcomInvs)
                    {
                        if (item.Id > 0)
                        {
                            item.TotalAmount = (item?.TaxableValue ?? 0) + (item?.IGSTAmt ?? 0) +
                                (item?.SGSTAmt ?? 0) + (item?.CGSTAmt ?? 0) + (item?.InvCessAmt ?? 0);

                            if (searchTaxPayerDBContext != null && !string.IsNullOrEmpty(item.CTIN))
                            {
                                var gstinItem = searchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x =>
                                    x.TPClientId == gstr2upload.TaxPayerID && x.GSTIN == item.CTIN);

                                if (gstinItem != null)
                                {
                                    if (!string.IsNullOrEmpty(gstinItem?.TraderName ?? ""))
                                    {
                                        item.CTINTradeName = gstinItem?.TraderName ?? "";
                                    }
                                    else
                                    {
                                        item.CTINTradeName = gstinItem?.LegalName ?? "";
                                    }
                                }
                            }
                        }
                    }
                }

                // ECOMa
                if (gstr2upload.DataSource.EcomaInvs != null)
                {
                    // Amended e-commerce rows repeat the e-commerce handling unchanged.
                    foreach (var item in gstr2upload.DataSource.EcomaInvs)
                    {
                        if (item.Id > 0)
                        {
                            item.TotalAmount = (item?.TaxableValue ?? 0) + (item?.IGSTAmt ?? 0) +
                                (item?.SGSTAmt ?? 0) + (item?.CGSTAmt ?? 0) + (item?.InvCessAmt ?? 0);

                            if (searchTaxPayerDBContext != null && !string.IsNullOrEmpty(item.CTIN))
                            {
                                var gstinItem = searchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x =>
                                    x.TPClientId == gstr2upload.TaxPayerID && x.GSTIN == item.CTIN);

                                if (gstinItem != null)
                                {
                                    if (!string.IsNullOrEmpty(gstinItem?.TraderName ?? ""))
                                    {
                                        item.CTINTradeName = gstinItem?.TraderName ?? "";
                                    }
                                    else
                                    {
                                        item.CTINTradeName = gstinItem?.LegalName ?? "";
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure stops the remaining sections but is only logged. Rows already updated
                // keep their new totals, and the caller is not told.
                Logger.Error(ex);
            }
        }
    }
}
