/*
 * A WPF user control for editing an annual purchase register in a Syncfusion grid, bound to itself
 * as data context. Changes to FY, LicenseYear or DatabaseContext re-check the license flag and
 * reload the register; an FY change first saves any pending edits. Grid edit handlers keep each
 * row's tax and amount totals current and look up supplier trade names in the GSTIN master list
 * for the current TaxPayerID. Saving from the button is wrapped in SaveDataBegin and
 * SaveDataCompleted, then recomputes totals on stored rows and appends blank rows for further
 * entry.
 */
using Syncfusion.Licensing;
using Syncfusion.UI.Xaml.Grid;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using EvviTo.Controls.GSTR.Tools;
using EvviTo.Core;
using static EvviTo.Core.SharedModel;


namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for AnnualPurchaseReg.xaml
    /// </summary>
    public partial class AnnualPurchaseReg : ApiUCBase
    {

        AnnualPurchaseReg _DataSource { get; set; }

        public AnnualPurchaseReg()
        {
            InitializeComponent();
            // License registration failures are ignored, so the control still builds when the key
            // cannot be registered.
            try
            {
                SyncfusionLicenseProvider.RegisterLicense(SFLicense.SFLicenseKey);
            }
            catch { }
            ProgressPanel = new ProgressControlModel();
            // Bindings in the layout root resolve against this control's own properties, such as
            // DataSource and IsFormDataChanged.
            AnnualPurchaseRegLayoutRoot.DataContext = this;
        }


        #region User Control Dependency Property

        public string FY
        {
            get { return (string)GetValue(FYProperty); }
            set { SetValue(FYProperty, value); }
        }

        private static async void FYCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var AnnualPReg = (AnnualPurchaseReg)d;
            // LicenseVersion is recalculated from the license year and the new FY, with the old
            // flag passed in.
            AnnualPReg.LicenseVersion = Shared.CheckFYLicenseAvailable(AnnualPReg.LicenseYear, AnnualPReg.FY, AnnualPReg.LicenseVersion);
            // IsFormDataChanged is set by Schedule_RowValidated. Pending edits are saved before
            // the register is loaded again, so they are written before the grid is refilled. The
            // begin and completed events get a null EventArgs here.
            if (AnnualPReg.IsFormDataChanged)
            {
                AnnualPReg.SaveDataBegin?.Invoke(AnnualPReg, null);
                await AnnualPReg.SaveAnnualPurchaseRegData();
                AnnualPReg.SaveDataCompleted?.Invoke(AnnualPReg, null);
            }
            // The register is reloaded whether or not a save happened.
            AnnualPReg.LoadAnnualPurchaseRegister();
        }

        public string LicenseYear
        {
            get { return (string)GetValue(LicenseYearProperty); }
            set { SetValue(LicenseYearProperty, value); }
        }

        private static void LicenseYearCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var annualPurchaseReg = (AnnualPurchaseReg)d;
            // Runs the same license check as the FY callback but does not save or reload any data.
            annualPurchaseReg.LicenseVersion = Shared.CheckFYLicenseAvailable(annualPurchaseReg.LicenseYear, annualPurchaseReg.FY, annualPurchaseReg.LicenseVersion);
        }

        public AnnualPurchaseRegContext DatabaseContext
        {
            get { return (AnnualPurchaseRegContext)GetValue(DatabaseContextProperty); }
            set { SetValue(DatabaseContextProperty, value); }
        }

        private static async void DatabaseContextCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var annualPurchaseReg = (AnnualPurchaseReg)d;
            // The load is bracketed by LoadDataBegin and LoadDataCompleted so listeners can show
            // and hide progress around it.
            annualPurchaseReg.LoadDataBegin?.Invoke(annualPurchaseReg, new EventArgs());
            annualPurchaseReg.LoadAnnualPurchaseRegister();
            annualPurchaseReg.LoadDataCompleted?.Invoke(annualPurchaseReg, new EventArgs());
        }


        /// <summary>
        /// Source of the GSTIN master list used to fill TradeName. Lookups match both the GSTIN and
        /// this control's TaxPayerID.
        /// </summary>
        public MasterContext SearchTaxPayerDBContext
        {
            get { return (MasterContext)GetValue(SearchTaxPayerDBContextProperty); }
            set { SetValue(SearchTaxPayerDBContextProperty, value); }
        }



        public AnnualPurchaseRegisterModel DataSource
        {
            get { return (AnnualPurchaseRegisterModel)GetValue(DataSourceProperty); }
            set { SetValue(DataSourceProperty, value); }
        }



        /// <summary>
        /// Set to true whenever a grid row passes validation and checked when FY changes to decide
        /// whether to save first.
        /// </summary>
        public bool IsFormDataChanged
        {
            get { return (bool)GetValue(IsFormDataChangedProperty); }
            set { SetValue(IsFormDataChangedProperty, value); }
        }

        public bool IsCorporateVersion
        {
            get { return (bool)GetValue(IsCorporateVersionProperty); }
            set { SetValue(IsCorporateVersionProperty, value); }
        }

        public bool LicenseVersion
        {
            get { return (bool)GetValue(LicenseVersionProperty); }
            set { SetValue(LicenseVersionProperty, value); }
        }


        public string BranchName
        {
            get { return (string)GetValue(BranchNameProperty); }
            set { SetValue(BranchNameProperty, value); }
        }


        public System.Collections.ObjectModel.ObservableCollection<ReconciliationSmryModel> TotalSummary { get { return (System.Collections.ObjectModel.ObservableCollection<ReconciliationSmryModel>)GetValue(TotalSummaryProperty); } set { SetValue(TotalSummaryProperty, value); } }


        #endregion

        #region Event Handler Methods
        private async void btnSave_Click(object sender, RoutedEventArgs e)
        {

            try
            {
                // If the save throws, the catch logs it and neither SaveDataCompleted nor the
                // total and blank row steps run.
                SaveDataBegin?.Invoke(sender, e);
                await SaveAnnualPurchaseRegData();
                SaveDataCompleted?.Invoke(sender, e);
                // Totals and trade names are refreshed after saving because LoadTotal only touches
                // rows with a positive Id, that is, rows that have been stored.
                LoadTotal(this);
                // Adds an empty entry row, or ten if the register holds none.
                AddBlankRows(this);
            }
            catch (Exception exp)
            {

                Logger.Error(exp);
            }

        }
        private void ApiUCBase_Loaded(object sender, RoutedEventArgs e)
        {

        }
        #endregion
        #region User control methods

        /// <summary>
        /// For every saved row, sets the financial year from the document date, recalculates the total tax
        /// and the total amount, and looks up the supplier's trade name from the GSTIN master list.
        /// </summary>
        static void LoadTotal(AnnualPurchaseReg annualPurReg)
        {
            try
            {
                MasterContext masDBContext = null;
                if (annualPurReg.SearchTaxPayerDBContext != null)
                {
                    masDBContext = annualPurReg.SearchTaxPayerDBContext;
                }
                if (annualPurReg.DataSource.AnnualPurchaseRegisterDetails != null)
                {
                    foreach (AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo item in annualPurReg.DataSource.AnnualPurchaseRegisterDetails)
                    {
                        // Rows with Id 0 or less, such as blank entry rows, are left unchanged.
                        if (item.Id > 0)
                        {
                            item.FYAsPerDocumentDate = EvviTo.Controls.GSTR.Tools.SharedMethod.GetFYFromDocDate(item.DocumentDate);
                            // Missing components count as zero. For example, CGST 9, SGST 9, IGST
                            // null and Cess null give TotalTax 18, and with TaxableValue 100
                            // TotalAmount is 118. Unlike the edit handlers, no rounding is applied
                            // here.
                            item.TotalTax = ((item?.Igst ?? 0) + (item?.Sgst ?? 0) + (item?.Cgst ?? 0) + (item?.Cess ?? 0));
                            item.TotalAmount = ((item?.TaxableValue ?? 0) + (item?.Igst ?? 0) + (item?.Sgst ?? 0) + (item?.Cgst ?? 0) + (item?.Cess ?? 0));

                            if ((masDBContext != null) && (!string.IsNullOrEmpty(item.SupplierGstin)))
                            {
                                // When no master entry matches this taxpayer and GSTIN, TradeName
                                // becomes an empty string rather than null.
                                item.TradeName = ((masDBContext.dbGSTINMasterList.FirstOrDefault(x => (x.TPClientId == annualPurReg.TaxPayerID) && (x.GSTIN == item.SupplierGstin)))?.TraderName) ?? "";
                            }
                        }
                    }
                }
            }
            catch (Exception exp)
            {

                Logger.Error(exp);
            }
        }

        /// <summary>
        /// Adds ten blank rows when the register is empty, otherwise one blank row.
        /// </summary>
        static void AddBlankRows(AnnualPurchaseReg annualPurReg)
        {
            try
            {
                int i;
                // A null collection is created first so the loop below has somewhere to add rows.
                if (annualPurReg.DataSource.AnnualPurchaseRegisterDetails == null)
                {
                    annualPurReg.DataSource.AnnualPurchaseRegisterDetails = new System.Collections.ObjectModel.ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>();
                    i = 10;
                }
                else
                {
                    // An existing but empty collection also gets ten rows. A non-empty one gets a
                    // single trailing blank row.
                    i = annualPurReg.DataSource.AnnualPurchaseRegisterDetails.Count > 0 ? 1 : 10;
                }
                for (int j = 0; j < i; j++)
                {
                    AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo insert = new AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo();
                    // Each blank row carries the register's PurchaseRegisterId so that it belongs
                    // to the current register once filled in.
                    insert.PurchaseRegisterId = annualPurReg.DataSource.PurchaseRegisterId;
                    annualPurReg.DataSource.AnnualPurchaseRegisterDetails.Add(insert);
                }
            }
            catch (Exception)
            {
            }
        }

        private void Schedule_RowValidated(object sender, RowValidatedEventArgs e)
        {
            IsFormDataChanged = true;
        }

        /// <summary>
        /// Prevents editing IGST when CGST or SGST is present and vice versa, then recalculates the row's totals.
        /// </summary>
        public void CurrentCellBeginEditEvent(object sender, CurrentCellBeginEditEventArgs args)
        {
            //Set Read Only
            var dataGrid = args.OriginalSender as SfDataGrid;
            // On the grid's add-new row, editing is refused for any column that does not allow
            // editing.
            if (GridIndexResolver.IsAddNewIndex(dataGrid, args.RowColumnIndex.RowIndex))
            {
                args.Cancel = !args.Column.AllowEditing;
            }
            AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo record = dataGrid.CurrentItem as AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo;
            if (record == null)
            {
                return;
            }
            else if (dataGrid.CurrentColumn.MappingName == "Igst")
            {
                // IGST and CGST/SGST are kept mutually exclusive: if CGST or SGST is above zero,
                // editing IGST is cancelled. For example, a row with CGST 9 cannot have IGST
                // entered until CGST and SGST are zero.
                if ((record?.Cgst ?? 0) > 0 || (record?.Sgst ?? 0) > 0) { args.Cancel = true; }
            }
            else if (dataGrid.CurrentColumn.MappingName == "Cgst" || dataGrid.CurrentColumn.MappingName == "Sgst")
            {
                // The reverse rule: a positive IGST blocks editing CGST and SGST.
                if ((record?.Igst ?? 0) > 0) { args.Cancel = true; }
            }

            // Totals are recalculated from the values as they stand when editing starts, with each
            // component rounded to two decimals before summing. For example, IGST 10.456
            // contributes 10.46.
            record.TotalTax = Math.Round(record?.Igst ?? 0, 2) + Math.Round(record?.Cgst ?? 0, 2)
                + Math.Round(record?.Sgst ?? 0, 2) + Math.Round(record?.Cess ?? 0, 2);

            record.TotalAmount = Math.Round(record?.TaxableValue ?? 0, 2) + Math.Round(record?.Igst ?? 0, 2) + Math.Round(record.Cgst ?? 0, 2)
                + Math.Round(record?.Sgst ?? 0, 2) + Math.Round(record?.Cess ?? 0, 2);
        }

        private void CurrentCellEndEditEvent(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                var dataGrid = sender as SfDataGrid;
                // The edited row is taken from the first selected cell in cell selection mode,
                // otherwise from the first selected item.
                AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo record = (dataGrid.SelectionUnit == GridSelectionUnit.Cell ? dataGrid.GetSelectedCells()[0].RowData : dataGrid.SelectedItems[0]) as AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo;
                if (record == null) { return; }
                string CTIN = record?.SupplierGstin ?? "";
                MasterContext ctx = SearchTaxPayerDBContext;
                // Only an edit in the SupplierGstin column triggers a trade name lookup. An
                // unmatched GSTIN gives an empty TradeName.
                if (dataGrid.CurrentColumn.MappingName == "SupplierGstin")
                { record.TradeName = ((ctx.dbGSTINMasterList.FirstOrDefault(x => (x.TPClientId == TaxPayerID) && (x.GSTIN == CTIN)))?.TraderName) ?? ""; }
                // TotalAmount is recomputed from the committed values with the same two-decimal
                // rounding per component as at edit start.
                record.TotalAmount = Math.Round(record?.TaxableValue ?? 0, 2) + Math.Round(record?.Igst ?? 0, 2) + Math.Round(record.Cgst ?? 0, 2)
                    + Math.Round(record?.Sgst ?? 0, 2) + Math.Round(record?.Cess ?? 0, 2);
            }
            catch (Exception exp)
            { Logger.Error(exp); }
        }
        #endregion
        #region Events
        /// <summary>
        /// Raised before and after each save, both from the Save button and from an FY change with
        /// pending edits.
        /// </summary>
        public event EventHandler SaveDataBegin;
        public event EventHandler SaveDataCompleted;

        /// <summary>
        /// Raised around the register load that follows a DatabaseContext change.
        /// </summary>
        public event EventHandler LoadDataBegin;
        public event EventHandler LoadDataCompleted;

        public event EventHandler FYChanged;
        #endregion

    }
}
