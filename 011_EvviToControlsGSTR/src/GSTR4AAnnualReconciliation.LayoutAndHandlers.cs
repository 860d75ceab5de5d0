/*
 * Builds the GSTR-4A annual reconciliation screen entirely in code and handles its top-level
 * actions: filling the month and year pickers, clearing grids on year changes, resetting saved
 * reconcile flags, and copying "Not In PR Data" rows into the saved GSTR-4A tables. The
 * constructor creates every control and grid field, so the handlers here assume those fields are
 * never null; data arrives only after Loaded fires. Both year combos raise selection handlers that
 * first wipe every grid through ClearOutAllGridData, and only the saved-data combo then reloads
 * rows. The four add-record handlers share one sequence: insert each selected row, reload saved
 * data for the auto-fill year, reconcile again, then refresh and clear the match grids of that
 * category.
 */
using Syncfusion.Data.Extensions;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.Windows.Controls;
using Syncfusion.Windows.Tools.Controls;
using SY = Syncfusion.UI.Xaml.Grid;

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using System.Xaml;
using System.Xml.Linq;

using EvviTo.API.Services;
using EvviTo.Label;
using EvviTo.API.Services.Response.GetLedgerDetails;
using EvviTo.API.Services.Response.GetPurchaseRegisterDetails;
using EvviTo.API.Services.Response.SupportingFragment;
using EvviTo.Core.Utilities;
using EvviTo.Controls.Common.Setting;
using EvviTo.Core;
using EvviTo.Core.Model;
using EvviTo.Core.Model.DadoModel.Purchase;
using EvviTo.Core.Model.DtoModel;
using EvviTo.Imports.Generic;
using EvviTo.Imports.GST;
using EvviTo.Updatedips;
using EvviTo.API.Services.Response.GetGstr2Services;
using static EvviTo.API.Services.Response.GetGstr2Services.GetGstr2TransactionResponse;
using static EvviTo.API.Services.Response.GetGstr2Services.GetGstr2TransactionResponse.B2b.Inv;
using System.Security.Cryptography;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR4AAnnualReconciliation.xaml
    /// </summary>
    public partial class GSTR4AAnnualReconciliation : ApiUCBase
    {

        #region Class :: GSTR4AAnnualReconciliation :: Class Variables

        DataTable dtPurchaseRegisterData;
        DataTable dtExistingSavedData;

        DataTable dtB2bPartialMatchwithCriticalField;
        DataTable dtB2bPartialMatchwithNonCriticalField;

        DataTable dtB2baPartialMatchwithCriticalField;
        DataTable dtB2baPartialMatchwithNonCriticalField;

        DataTable dtCdnrPartialMatchwithCriticalField;
        DataTable dtCdnrPartialMatchwithNonCriticalField;

        DataTable dtCdnraPartialMatchwithCriticalField;
        DataTable dtCdnraPartialMatchwithNonCriticalField;

        bool isSummaryExpandedB2b = false;
        bool isSummaryExpandedB2ba = false;
        bool isSummaryExpandedCdnr = false;
        bool isSummaryExpandedCdnra = false;

        #endregion

        #region Class :: GSTR4AAnnualReconciliation :: Layout Controls

        /// <summary>
        /// Assigned in InitializeComponent and set as the control's Content; like every layout
        /// field below, it is null until the constructor has run that method.
        /// </summary>
        System.Windows.Controls.Grid GSTR4AAnnualReconciliationLayoutRoot;
        DockPanel docTopPanel;
        Button btnSaveData;
        Button btnExportToExcel;
        ComboBox cboAutoFillYear;
        ComboBox cboAutoFillFromMonth;
        ComboBox cboAutoFillToMonth;
        ComboBox cboSavedDataYear;
        CheckBox chkMatchWithRounding;
        TextBox txtAmountDifference;
        Button btnViewExistingReconcileData;
        Button btnReconcileData;
        Button btnResetReconciliationFlag;
        TabControlExt tabMainTab;

        SfDataGrid sfB2bSummary;
        SfDataGrid sfB2baSummary;
        SfDataGrid sfCdnSummary;
        SfDataGrid sfCdnaSummary;

        TabControlExt tabB2bReconcilationMainTab;
        TabItemExt TabB2bExactMatchRecord;
        SfDataGrid sfB2bExactMatchInv;
        TabItemExt TabB2bPartialMatchRecord;
        Button btnReplaceAllPurchaseRegisterDataWithAutoFillDataForPartialMatchB2b;
        SfDataGrid sfB2bPartialMatchInv;
        TabItemExt TabB2bProbableMatchRecord;
        Button btnReplaceAllPurchaseRegisterDataWithAutoFillDataForProbableMatchB2b;
        SfDataGrid sfB2bProbableMatchInv;
        TabItemExt TabB2bMismatchRecord;
        Button btnReplaceAllPurchaseRegisterDataWithAutoFillDataForMismatchB2b;
        SfDataGrid sfB2bMismatchInv;
        TabItemExt TabB2bNotInPRData;
        Button btnAddRecordToSavedDataForB2b;
        SfDataGrid sfB2bNotInPRDataInv;
        TabItemExt TabB2bNotInGSTR4A;
        SfDataGrid sfB2bNotInGSTR4AInv;

        /// <summary>
        /// The B2BA and CDNRA tab sets have five tabs and no "Not In GSTR-4A" grid, so
        /// ClearOutAllGridData clears five grids for each of them and six for B2B and CDNR.
        /// </summary>
        TabControlExt tabB2baReconcilationMainTab;
        TabItemExt TabB2baExactMatchRecord;
        SfDataGrid sfB2baExactMatchInv;
        TabItemExt TabB2baPartialMatchRecord;
        Button btnReplaceAllPurchaseRegisterDataWithAutoFillDataForPartialMatchB2ba;
        SfDataGrid sfB2baPartialMatchInv;
        TabItemExt TabB2baProbableMatchRecord;
        Button btnReplaceAllPurchaseRegisterDataWithAutoFillDataForProbableMatchB2ba;
        SfDataGrid sfB2baProbableMatchInv;
        TabItemExt TabB2baMismatchRecord;
        Button btnReplaceAllPurchaseRegisterDataWithAutoFillDataForMismatchB2ba;
        SfDataGrid sfB2baMismatchInv;
        TabItemExt TabB2baNotInPRData;
        Button btnAddRecordToSavedDataForB2ba;
        SfDataGrid sfB2baNotInPRDataInv;

        TabControlExt tabCdnrReconcilationMainTab;
        TabItemExt TabCdnrExactMatchRecord;
        SfDataGrid sfCdnrExactMatchInv;
        TabItemExt TabCdnrPartialMatchRecord;
        Button btnReplaceAllPurchaseRegisterDataWithAutoFillDataForPartialMatchCdnr;
        SfDataGrid sfCdnrPartialMatchInv;
        TabItemExt TabCdnrProbableMatchRecord;
        Button btnReplaceAllPurchaseRegisterDataWithAutoFillDataForProbableMatchCdnr;
        SfDataGrid sfCdnrProbableMatchInv;
        TabItemExt TabCdnrMismatchRecord;
        Button btnReplaceAllPurchaseRegisterDataWithAutoFillDataForMismatchCdnr;
        SfDataGrid sfCdnrMismatchInv;
        TabItemExt TabCdnrNotInPRData;
        Button btnAddRecordToSavedDataForCdnr;
        SfDataGrid sfCdnrNotInPRDataInv;
        TabItemExt TabCdnrNotInGSTR4A;
        SfDataGrid sfCdnrNotInGSTR4AInv;

        TabControlExt tabCdnraReconcilationMainTab;
        TabItemExt TabCdnraExactMatchRecord;
        SfDataGrid sfCdnraExactMatchInv;
        TabItemExt TabCdnraPartialMatchRecord;
        Button btnReplaceAllPurchaseRegisterDataWithAutoFillDataForPartialMatchCdnra;
        SfDataGrid sfCdnraPartialMatchInv;
        TabItemExt TabCdnraProbableMatchRecord;
        Button btnReplaceAllPurchaseRegisterDataWithAutoFillDataForProbableMatchCdnra;
        SfDataGrid sfCdnraProbableMatchInv;
        TabItemExt TabCdnraMismatchRecord;
        Button btnReplaceAllPurchaseRegisterDataWithAutoFillDataForMismatchCdnra;
        SfDataGrid sfCdnraMismatchInv;
        TabItemExt TabCdnraNotInPRData;
        Button btnAddRecordToSavedDataForCdnra;
        SfDataGrid sfCdnraNotInPRDataInv;

        /// <summary>
        /// Shared captions: ReplaceAllText appears on every Partial, Probable and Mismatch tab, and
        /// AddRecordText on every "Not In PR Data" tab, in all four categories.
        /// </summary>
        const string ReplaceAllText = "Replace All Purchase Register Data With Auto Fill Data";
        const string AddRecordText = "Add Record To Saved Data";

        #endregion

        #region Class :: GSTR4AAnnualReconciliation :: Constructor

        public GSTR4AAnnualReconciliation()
        {
            // All controls exist once this returns, but the combos stay empty until the Loaded
            // event fills them.
            InitializeComponent();
        }

        #endregion

        #region Class :: GSTR4AAnnualReconciliation :: Layout

        /// <summary>
        /// Builds the whole visual tree in code: a top toolbar over a main tab control holding a
        /// summary tab and one reconciliation tab set for each of B2B, B2BA, CDNR and CDNRA.
        /// </summary>
        private void InitializeComponent()
        {
            this.Loaded += ApiUCBase_Loaded;

            // Record context menus
            ContextMenu matchContextMenu = CreateExportContextMenu();
            matchContextMenu.Items.Add(CreateMenuItem("Overwrite Saved Data For Selected Row", OnOverwriteSavedDataForMismatchForSelectedRowClick));
            matchContextMenu.Items.Add(CreateMenuItem("Delete", OnDeleteClick));
            matchContextMenu.Items.Add(CreateMenuItem("Delete All Rows", OnDeleteAllRowsClick));

            ContextMenu notInPRDataContextMenu = CreateExportContextMenu();
            notInPRDataContextMenu.Items.Add(CreateMenuItem("Add Selected Record To Purchase Register", AddSelectedRecordToPurchaseRegister));

            ContextMenu notInGSTR4AContextMenu = CreateExportContextMenu();
            notInGSTR4AContextMenu.Items.Add(CreateMenuItem("Delete", OnDeleteClick));
            notInGSTR4AContextMenu.Items.Add(CreateMenuItem("Delete All Rows", OnDeleteAllRowsClick));

            ContextMenu summaryContextMenu = CreateExportContextMenu();

            // Top panel
            btnSaveData = CreateButton("Save Data", btnSaveData_Click);
            btnExportToExcel = CreateButton("Export To Excel", btnExportToExcel_Click);

            cboAutoFillYear = new ComboBox { MinWidth = 100 };
            cboAutoFillYear.SelectionChanged += FYAutoFillSelectionChanged;
            cboAutoFillFromMonth = new ComboBox { MinWidth = 100 };
            cboAutoFillToMonth = new ComboBox { MinWidth = 100 };
            cboSavedDataYear = new ComboBox { MinWidth = 100 };
            cboSavedDataYear.SelectionChanged += FYSavedDataSelectionChanged;

            chkMatchWithRounding = new CheckBox { Content = "Match With Rounding", VerticalAlignment = VerticalAlignment.Center };
            txtAmountDifference = new TextBox { MinWidth = 60 };

            btnViewExistingReconcileData = CreateButton("View Existing Reconcile Data", btnViewExistingReconcileData_Click);
            btnReconcileData = CreateButton("Reconcile Data", btnReconcileData_Click);
            btnResetReconciliationFlag = CreateButton("Reset Reconciliation Flag", btnResetReconciliationFlag_Click);

            docTopPanel = new DockPanel { LastChildFill = false };
            foreach (FrameworkElement element in new FrameworkElement[] { btnSaveData, btnExportToExcel, cboAutoFillYear, cboAutoFillFromMonth, cboAutoFillToMonth,
                cboSavedDataYear, chkMatchWithRounding, txtAmountDifference, btnViewExistingReconcileData, btnReconcileData, btnResetReconciliationFlag })
            {
                DockPanel.SetDock(element, Dock.Left);
                element.Margin = new Thickness(2);
                docTopPanel.Children.Add(element);
            }

            // Summary
            Button btnRefreshSummary = CreateButton("Refresh Summary", btnRefreshSummary_Click);
            btnRefreshSummary.HorizontalAlignment = HorizontalAlignment.Left;

            sfB2bSummary = CreateSummaryGrid(summaryContextMenu);
            sfB2baSummary = CreateSummaryGrid(summaryContextMenu);
            sfCdnSummary = CreateSummaryGrid(summaryContextMenu);
            sfCdnaSummary = CreateSummaryGrid(summaryContextMenu);

            StackPanel summaryPanel = new StackPanel();
            summaryPanel.Children.Add(btnRefreshSummary);
            summaryPanel.Children.Add(sfB2bSummary);
            summaryPanel.Children.Add(sfB2baSummary);
            summaryPanel.Children.Add(sfCdnSummary);
            summaryPanel.Children.Add(sfCdnaSummary);

            // B2b
            tabB2bReconcilationMainTab = new TabControlExt();
            tabB2bReconcilationMainTab.SelectedIndexChanged += tabB2bReconcilationMainTab_SelectedIndexChanged;

            sfB2bExactMatchInv = CreateReconcileGrid(GridKeyDownMatchEvent, CurrentCellEndEditB2bExactMatchInvEvent, matchContextMenu);
            TabB2bExactMatchRecord = CreateTabItem("Exact Match", sfB2bExactMatchInv, null);

            btnReplaceAllPurchaseRegisterDataWithAutoFillDataForPartialMatchB2b = CreateButton(ReplaceAllText, btnReplaceAllPurchaseRegisterDataWithAutoFillDataForPartialMatchB2b_Click);
            sfB2bPartialMatchInv = CreateReconcileGrid(GridKeyDownPartialMatchEvent, CurrentCellEndEditB2bPartialMatchInvEvent, matchContextMenu);
            TabB2bPartialMatchRecord = CreateTabItem("Partial Match", sfB2bPartialMatchInv, btnReplaceAllPurchaseRegisterDataWithAutoFillDataForPartialMatchB2b);

            btnReplaceAllPurchaseRegisterDataWithAutoFillDataForProbableMatchB2b = CreateButton(ReplaceAllText, btnReplaceAllPurchaseRegisterDataWithAutoFillDataForProbableMatchB2b_Click);
            sfB2bProbableMatchInv = CreateReconcileGrid(GridKeyDownProbableMatchEvent, CurrentCellEndEditB2bProbableMatchInvEvent, matchContextMenu);
            TabB2bProbableMatchRecord = CreateTabItem("Probable Match", sfB2bProbableMatchInv, btnReplaceAllPurchaseRegisterDataWithAutoFillDataForProbableMatchB2b);

            btnReplaceAllPurchaseRegisterDataWithAutoFillDataForMismatchB2b = CreateButton(ReplaceAllText, btnReplaceAllPurchaseRegisterDataWithAutoFillDataForMismatchB2b_Click);
            sfB2bMismatchInv = CreateReconcileGrid(GridKeyDownMisMatchEvent, CurrentCellEndEditB2bMismatchInvEvent, matchContextMenu);
            TabB2bMismatchRecord = CreateTabItem("Mismatch", sfB2bMismatchInv, btnReplaceAllPurchaseRegisterDataWithAutoFillDataForMismatchB2b);

            btnAddRecordToSavedDataForB2b = CreateButton(AddRecordText, btnAddRecordToPurchaseRegisterDataForB2b_Click);
            sfB2bNotInPRDataInv = CreateReconcileGrid(GridKeyDownNotInPRDataEvent, CurrentCellEndEditB2bNotInPRDataInvEvent, notInPRDataContextMenu);
            TabB2bNotInPRData = CreateTabItem("Not In PR Data", sfB2bNotInPRDataInv, btnAddRecordToSavedDataForB2b);

            sfB2bNotInGSTR4AInv = CreateReconcileGrid(GridKeyDownNotInGSTR4AEvent, CurrentCellEndEditB2bNotInGSTR4AInvEvent, notInGSTR4AContextMenu);
            TabB2bNotInGSTR4A = CreateTabItem("Not In GSTR-4A", sfB2bNotInGSTR4AInv, null);

            tabB2bReconcilationMainTab.Items.Add(TabB2bExactMatchRecord);
            tabB2bReconcilationMainTab.Items.Add(TabB2bPartialMatchRecord);
            tabB2bReconcilationMainTab.Items.Add(TabB2bProbableMatchRecord);
            tabB2bReconcilationMainTab.Items.Add(TabB2bMismatchRecord);
            tabB2bReconcilationMainTab.Items.Add(TabB2bNotInPRData);
            tabB2bReconcilationMainTab.Items.Add(TabB2bNotInGSTR4A);

            // B2ba
            tabB2baReconcilationMainTab = new TabControlExt();
            tabB2baReconcilationMainTab.SelectedIndexChanged += tabB2baReconcilationMainTab_SelectedIndexChanged;

            sfB2baExactMatchInv = CreateReconcileGrid(GridKeyDownMatchEvent, CurrentCellEndEditB2baExactMatchInvEvent, matchContextMenu);
            TabB2baExactMatchRecord = CreateTabItem("Exact Match", sfB2baExactMatchInv, null);

            btnReplaceAllPurchaseRegisterDataWithAutoFillDataForPartialMatchB2ba = CreateButton(ReplaceAllText, btnReplaceAllPurchaseRegisterDataWithAutoFillDataForPartialMatchB2ba_Click);
            sfB2baPartialMatchInv = CreateReconcileGrid(GridKeyDownPartialMatchEvent, CurrentCellEndEditB2baPartialMatchInvEvent, matchContextMenu);
            TabB2baPartialMatchRecord = CreateTabItem("Partial Match", sfB2baPartialMatchInv, btnReplaceAllPurchaseRegisterDataWithAutoFillDataForPartialMatchB2ba);

            btnReplaceAllPurchaseRegisterDataWithAutoFillDataForProbableMatchB2ba = CreateButton(ReplaceAllText, btnReplaceAllPurchaseRegisterDataWithAutoFillDataForProbableMatchB2ba_Click);
            sfB2baProbableMatchInv = CreateReconcileGrid(GridKeyDownProbableMatchEvent, CurrentCellEndEditB2baProbableMatchInvEvent, matchContextMenu);
            TabB2baProbableMatchRecord = CreateTabItem("Probable Match", sfB2baProbableMatchInv, btnReplaceAllPurchaseRegisterDataWithAutoFillDataForProbableMatchB2ba);

            btnReplaceAllPurchaseRegisterDataWithAutoFillDataForMismatchB2ba = CreateButton(ReplaceAllText, btnReplaceAllPurchaseRegisterDataWithAutoFillDataForMismatchB2ba_Click);
            sfB2baMismatchInv = CreateReconcileGrid(GridKeyDownMisMatchEvent, CurrentCellEndEditB2baMismatchInvEvent, matchContextMenu);
            TabB2baMismatchRecord = CreateTabItem("Mismatch", sfB2baMismatchInv, btnReplaceAllPurchaseRegisterDataWithAutoFillDataForMismatchB2ba);

            btnAddRecordToSavedDataForB2ba = CreateButton(AddRecordText, btnAddRecordToPurchaseRegisterDataForB2ba_Click);
            sfB2baNotInPRDataInv = CreateReconcileGrid(GridKeyDownNotInPRDataEvent, CurrentCellEndEditB2baNotInPRDataInvEvent, notInPRDataContextMenu);
            TabB2baNotInPRData = CreateTabItem("Not In PR Data", sfB2baNotInPRDataInv, btnAddRecordToSavedDataForB2ba);

            tabB2baReconcilationMainTab.Items.Add(TabB2baExactMatchRecord);
            tabB2baReconcilationMainTab.Items.Add(TabB2baPartialMatchRecord);
            tabB2baReconcilationMainTab.Items.Add(TabB2baProbableMatchRecord);
            tabB2baReconcilationMainTab.Items.Add(TabB2baMismatchRecord);
            tabB2baReconcilationMainTab.Items.Add(TabB2baNotInPRData);

            // Cdnr
            tabCdnrReconcilationMainTab = new TabControlExt();
            tabCdnrReconcilationMainTab.SelectedIndexChanged += tabCdnrReconcilationMainTab_SelectedIndexChanged;

            sfCdnrExactMatchInv = CreateReconcileGrid(GridKeyDownMatchEvent, CurrentCellEndEditCdnrExactMatchInvEvent, matchContextMenu);
            TabCdnrExactMatchRecord = CreateTabItem("Exact Match", sfCdnrExactMatchInv, null);

            btnReplaceAllPurchaseRegisterDataWithAutoFillDataForPartialMatchCdnr = CreateButton(ReplaceAllText, btnReplaceAllPurchaseRegisterDataWithAutoFillDataForPartialMatchCdnr_Click);
            sfCdnrPartialMatchInv = CreateReconcileGrid(GridKeyDownPartialMatchEvent, CurrentCellEndEditCdnrPartialMatchInvEvent, matchContextMenu);
            TabCdnrPartialMatchRecord = CreateTabItem("Partial Match", sfCdnrPartialMatchInv, btnReplaceAllPurchaseRegisterDataWithAutoFillDataForPartialMatchCdnr);

            btnReplaceAllPurchaseRegisterDataWithAutoFillDataForProbableMatchCdnr = CreateButton(ReplaceAllText, btnReplaceAllPurchaseRegisterDataWithAutoFillDataForProbableMatchCdnr_Click);
            sfCdnrProbableMatchInv = CreateReconcileGrid(GridKeyDownProbableMatchEvent, CurrentCellEndEditCdnrProbableMatchInvEvent, matchContextMenu);
            TabCdnrProbableMatchRecord = CreateTabItem("Probable Match", sfCdnrProbableMatchInv, btnReplaceAllPurchaseRegisterDataWithAutoFillDataForProbableMatchCdnr);

            btnReplaceAllPurchaseRegisterDataWithAutoFillDataForMismatchCdnr = CreateButton(ReplaceAllText, btnReplaceAllPurchaseRegisterDataWithAutoFillDataForMismatchCdnr_Click);
            sfCdnrMismatchInv = CreateReconcileGrid(GridKeyDownMisMatchEvent, CurrentCellEndEditCdnrMismatchInvEvent, matchContextMenu);
            TabCdnrMismatchRecord = CreateTabItem("Mismatch", sfCdnrMismatchInv, btnReplaceAllPurchaseRegisterDataWithAutoFillDataForMismatchCdnr);

            btnAddRecordToSavedDataForCdnr = CreateButton(AddRecordText, btnAddRecordToPurchaseRegisterDataForCdnr_Click);
            sfCdnrNotInPRDataInv = CreateReconcileGrid(GridKeyDownNotInPRDataEvent, CurrentCellEndEditCdnrNotInPRDataInvEvent, notInPRDataContextMenu);
            TabCdnrNotInPRData = CreateTabItem("Not In PR Data", sfCdnrNotInPRDataInv, btnAddRecordToSavedDataForCdnr);

            sfCdnrNotInGSTR4AInv = CreateReconcileGrid(GridKeyDownNotInGSTR4AEvent, CurrentCellEndEditCdnrNotInGSTR4AInvEvent, notInGSTR4AContextMenu);
            TabCdnrNotInGSTR4A = CreateTabItem("Not In GSTR-4A", sfCdnrNotInGSTR4AInv, null);

            tabCdnrReconcilationMainTab.Items.Add(TabCdnrExactMatchRecord);
            tabCdnrReconcilationMainTab.Items.Add(TabCdnrPartialMatchRecord);
            tabCdnrReconcilationMainTab.Items.Add(TabCdnrProbableMatchRecord);
            tabCdnrReconcilationMainTab.Items.Add(TabCdnrMismatchRecord);
            tabCdnrReconcilationMainTab.Items.Add(TabCdnrNotInPRData);
            tabCdnrReconcilationMainTab.Items.Add(TabCdnrNotInGSTR4A);

            // Cdnra
            tabCdnraReconcilationMainTab = new TabControlExt();
            tabCdnraReconcilationMainTab.SelectedIndexChanged += tabCdnraReconcilationMainTab_SelectedIndexChanged;

            sfCdnraExactMatchInv = CreateReconcileGrid(GridKeyDownMatchEvent, CurrentCellEndEditCdnraExactMatchInvEvent, matchContextMenu);
            TabCdnraExactMatchRecord = CreateTabItem("Exact Match", sfCdnraExactMatchInv, null);

            btnReplaceAllPurchaseRegisterDataWithAutoFillDataForPartialMatchCdnra = CreateButton(ReplaceAllText, btnReplaceAllPurchaseRegisterDataWithAutoFillDataForPartialMatchCdnra_Click);
            sfCdnraPartialMatchInv = CreateReconcileGrid(GridKeyDownPartialMatchEvent, CurrentCellEndEditCdnraPartialMatchInvEvent, matchContextMenu);
            TabCdnraPartialMatchRecord = CreateTabItem("Partial Match", sfCdnraPartialMatchInv, btnReplaceAllPurchaseRegisterDataWithAutoFillDataForPartialMatchCdnra);

            btnReplaceAllPurchaseRegisterDataWithAutoFillDataForProbableMatchCdnra = CreateButton(ReplaceAllText, btnReplaceAllPurchaseRegisterDataWithAutoFillDataForProbableMatchCdnra_Click);
            sfCdnraProbableMatchInv = CreateReconcileGrid(GridKeyDownProbableMatchEvent, CurrentCellEndEditCdnraProbableMatchInvEvent, matchContextMenu);
            TabCdnraProbableMatchRecord = CreateTabItem("Probable Match", sfCdnraProbableMatchInv, btnReplaceAllPurchaseRegisterDataWithAutoFillDataForProbableMatchCdnra);

            btnReplaceAllPurchaseRegisterDataWithAutoFillDataForMismatchCdnra = CreateButton(ReplaceAllText, btnReplaceAllPurchaseRegisterDataWithAutoFillDataForMismatchCdnra_Click);
            sfCdnraMismatchInv = CreateReconcileGrid(GridKeyDownMisMatchEvent, CurrentCellEndEditCdnraMismatchInvEvent, matchContextMenu);
            TabCdnraMismatchRecord = CreateTabItem("Mismatch", sfCdnraMismatchInv, btnReplaceAllPurchaseRegisterDataWithAutoFillDataForMismatchCdnra);

            btnAddRecordToSavedDataForCdnra = CreateButton(AddRecordText, btnAddRecordToPurchaseRegisterDataForCdnra_Click);
            sfCdnraNotInPRDataInv = CreateReconcileGrid(GridKeyDownNotInPRDataEvent, CurrentCellEndEditCdnraNotInPRDataInvEvent, notInPRDataContextMenu);
            TabCdnraNotInPRData = CreateTabItem("Not In PR Data", sfCdnraNotInPRDataInv, btnAddRecordToSavedDataForCdnra);

            tabCdnraReconcilationMainTab.Items.Add(TabCdnraExactMatchRecord);
            tabCdnraReconcilationMainTab.Items.Add(TabCdnraPartialMatchRecord);
            tabCdnraReconcilationMainTab.Items.Add(TabCdnraProbableMatchRecord);
            tabCdnraReconcilationMainTab.Items.Add(TabCdnraMismatchRecord);
            tabCdnraReconcilationMainTab.Items.Add(TabCdnraNotInPRData);

            // Main tab
            tabMainTab = new TabControlExt();
            tabMainTab.Items.Add(new TabItemExt { Header = "Summary", Content = new ScrollViewer { Content = summaryPanel } });
            tabMainTab.Items.Add(new TabItemExt { Header = "B2B", Content = tabB2bReconcilationMainTab });
            tabMainTab.Items.Add(new TabItemExt { Header = "B2BA", Content = tabB2baReconcilationMainTab });
            tabMainTab.Items.Add(new TabItemExt { Header = "CDNR", Content = tabCdnrReconcilationMainTab });
            tabMainTab.Items.Add(new TabItemExt { Header = "CDNRA", Content = tabCdnraReconcilationMainTab });

            // Layout root
            GSTR4AAnnualReconciliationLayoutRoot = new System.Windows.Controls.Grid();
            GSTR4AAnnualReconciliationLayoutRoot.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            GSTR4AAnnualReconciliationLayoutRoot.RowDefinitions.Add(new RowDefinition());
            System.Windows.Controls.Grid.SetRow(docTopPanel, 0);
            System.Windows.Controls.Grid.SetRow(tabMainTab, 1);
            GSTR4AAnnualReconciliationLayoutRoot.Children.Add(docTopPanel);
            GSTR4AAnnualReconciliationLayoutRoot.Children.Add(tabMainTab);

            this.Content = GSTR4AAnnualReconciliationLayoutRoot;
        }

        /// <summary>
        /// Helper that sets the shared margin and wires the click handler in one place, so every
        /// toolbar and tab button looks the same.
        /// </summary>
        private Button CreateButton(string content, RoutedEventHandler click)
        {
            // The toolbar loop in InitializeComponent sets the same two-unit margin again, so
            // toolbar buttons keep it either way.
            Button button = new Button { Content = content, Margin = new Thickness(2) };
            button.Click += click;
            return button;
        }

        /// <summary>
        /// One handler can be attached to items in several menus; OnDeleteClick and
        /// OnDeleteAllRowsClick are used in both the match menu and the "Not In GSTR-4A" menu.
        /// </summary>
        private MenuItem CreateMenuItem(string header, RoutedEventHandler click)
        {
            MenuItem menuItem = new MenuItem { Header = header };
            menuItem.Click += click;
            return menuItem;
        }

        /// <summary>
        /// Every context menu starts with Preview, Export To PDF and Export To Excel, and callers
        /// append their own items after these three.
        /// </summary>
        private ContextMenu CreateExportContextMenu()
        {
            // Each call returns a new menu, so items appended by one caller never appear in
            // another menu; the match menu built from one call is then shared by all sixteen
            // Exact, Partial, Probable and Mismatch grids.
            ContextMenu contextMenu = new ContextMenu();
            contextMenu.Items.Add(CreateMenuItem("Preview", OnPreviewSheetClick));
            contextMenu.Items.Add(CreateMenuItem("Export To PDF", OnExportToPDFClick));
            contextMenu.Items.Add(CreateMenuItem("Export To Excel", OnExportToExcelClick));
            return contextMenu;
        }

        /// <summary>
        /// Summary grids merge cells through QueryCoveredRange and take no edit, paste or key
        /// handlers, so they are read-only views.
        /// </summary>
        private SfDataGrid CreateSummaryGrid(ContextMenu contextMenu)
        {
            // All four summary grids receive the same ContextMenu instance, so a change to its
            // items shows in every summary grid.
            SfDataGrid grid = new SfDataGrid { RecordContextMenu = contextMenu };
            grid.QueryCoveredRange += sfSummary_QueryCoveredRange;
            return grid;
        }

        /// <summary>
        /// Reconcile grids share the paste and begin-edit handlers, while key-down and end-edit
        /// come from the caller to suit each category.
        /// </summary>
        private SfDataGrid CreateReconcileGrid(KeyEventHandler keyDownHandler, EventHandler<CurrentCellEndEditEventArgs> endEditHandler, ContextMenu contextMenu)
        {
            SfDataGrid grid = new SfDataGrid { RecordContextMenu = contextMenu };
            // Every reconcile grid sends paste through the one SfGrid_GridPasteContent handler,
            // whatever its category or tab.
            grid.GridPasteContent += SfGrid_GridPasteContent;
            // AddHandler without handledEventsToo receives a key only when the grid itself has not
            // already marked it handled.
            grid.AddHandler(Keyboard.KeyDownEvent, keyDownHandler);
            // Begin-edit is shared, while each grid gets its own end-edit handler so an edit can
            // be handled for its category and tab.
            grid.CurrentCellBeginEdit += CurrentCellBeginEditEvent;
            grid.CurrentCellEndEdit += endEditHandler;
            return grid;
        }

        /// <summary>
        /// The optional action button is docked at the top and added before the grid; the
        /// DockPanel's last child fills the rest, so the grid must be added last.
        /// </summary>
        private TabItemExt CreateTabItem(string header, UIElement content, Button actionButton)
        {
            DockPanel panel = new DockPanel();
            if (actionButton != null)
            {
                // Left alignment keeps the button at its own width instead of stretching across
                // the docked top strip.
                actionButton.HorizontalAlignment = HorizontalAlignment.Left;
                DockPanel.SetDock(actionButton, Dock.Top);
                panel.Children.Add(actionButton);
            }
            panel.Children.Add(content);
            // The header string is the only text that tells tabs apart; the same headers repeat in
            // each category's tab control.
            return new TabItemExt { Header = header, Content = panel };
        }

        #endregion


        #region Class :: GSTR4AAnnualReconciliation :: Functions

        /// <summary>
        /// Printing and exporting through the base-class hooks return an empty result; exports on
        /// this screen go through the context menus and toolbar button.
        /// </summary>
        public override UCResult Print(bool grid = false, bool pageBreak = false, bool ShowPrintDialog = true, PrintOrientation printOrientation = PrintOrientation.Portrait, string ExportFileType = ".pdf")
        {
            return new UCResult();
        }

        /// <summary>
        /// Like Print, this returns an empty UCResult and writes nothing to filePath.
        /// </summary>
        public override UCResult Export(string filePath, string ExportFileType, ExportItems export = ExportItems.TotalSummary, PrintOrientation printOrientation = PrintOrientation.Portrait)
        {
            return new UCResult();
        }

        void Loader(bool IsLoading, int loadingPercentage)
        {
            // Only the busy flag changes per call; the text is the same fixed wait message every
            // time.
            dpLoader.IsBusy = IsLoading;
            dpLoader.BusyContent = $"Please Wait ...";
        }

        #endregion            

        #region Event :: GSTR4AAnnualReconciliation :: UC loaded, ESC button click

        /// <summary>
        /// The month lists are filled before their indices are set, because index 11 exists only
        /// once twelve names are present.
        /// </summary>
        private void ApiUCBase_Loaded(object sender, RoutedEventArgs e)
        {
            FillMonthList();
            cboAutoFillFromMonth.SelectedIndex = 0;
            // Indices 0 and 11 select the first and last month of the list, so the full range is
            // chosen by default.
            cboAutoFillToMonth.SelectedIndex = 11;

            // Starts the amount-difference field at "0" so it holds a number before the user types
            // one.
            txtAmountDifference.Text = "0";


            // Filling the years sets SelectedIndex on both year combos, which raises their
            // SelectionChanged handlers; the saved-data handler then clears the grids and loads
            // that year's saved data.
            fillFinancialYear();
            // Runs after fillFinancialYear returns, so by then both year combos have already
            // raised their selection handlers when a year was found.
            GetReconcileAllDataWithCombinedTableFromDB();
        }


        private void btnDocClose_Click(object sender, RoutedEventArgs e)
        {
            // Closes this record through the base class's CloseUCRecord.
            this.CloseUCRecord();
        }

        #endregion


        #region Class :: GSTR4AAnnualReconciliation :: Event Functions


        #region Class :: GSTR4AAnnualReconciliation :: Filter Date month and year

        /// <summary>
        /// DateTimeFormatInfo.MonthNames has thirteen entries with an empty last one; skipping
        /// empty names leaves exactly twelve months, indices 0 to 11.
        /// </summary>
        public void FillMonthList()
        {
            // A DateTimeFormatInfo built with the parameterless constructor is
            // culture-independent, so the month names are the invariant English names whatever the
            // user's culture is.
            System.Globalization.DateTimeFormatInfo dateTimeFormatInfo = new System.Globalization.DateTimeFormatInfo();

            // WPF can raise Loaded more than once; clearing both lists first keeps a repeat call
            // from listing every month twice.
            cboAutoFillFromMonth.Items.Clear();
            cboAutoFillToMonth.Items.Clear();
            foreach (string month in dateTimeFormatInfo.MonthNames)
            {
                if (month != string.Empty)
                {
                    cboAutoFillFromMonth.Items.Add(month);
                    cboAutoFillToMonth.Items.Add(month);
                }
            }
        }

        /// <summary>
        /// Builds the financial-year list from the distinct purchase register dates, newest first,
        /// and binds both year combos to the same view.
        /// </summary>
        public void fillFinancialYear()
        {
            // Starts as an empty set, so the table checks below fail and nothing is bound when the
            // query fails.
            DataSet dsFY = new DataSet();

            // The label joins the four-digit year of trnrDate with the last two digits of the
            // following year. For example, "2023-05-10" gives "2023" and 2024, so the label is
            // "2023-24".
            string queryFY = "SELECT DISTINCT substr(trnrDate,1,4) || '-' || substr(substr(trnrDate,1,4)+1,3,4) as FY FROM PurchaseRegister ORDER BY substr(trnrDate,1,4) DESC;";
            var connAPI = General.CreateConnectionDB_API();
            {
                // With no API connection the combos keep their previous items and nothing is
                // selected here.
                if (General.CheckNetConnection_API())
                {
                    // Reading Result blocks the UI thread until the query finishes.
                    var getOutput = connAPI.ExecuteReaderJsonAsync(queryFY, null);
                    // Result is read twice, but the task is awaited only once; a failed query
                    // leaves dsFY with no tables.
                    if (getOutput.Result.isSuccess)
                    {
                        // The query returns one column named FY, which the two combos use as both
                        // display and value path.
                        dsFY = EvviTo.API.Utility.JsonHelperAPI.ToDataSet(getOutput.Result.resultDec);
                    }

                    // An empty result leaves both combos unbound, so callers that read
                    // SelectedValue need a year to exist.
                    if (dsFY != null && dsFY.Tables.Count > 0 && dsFY.Tables[0].Rows.Count > 0)
                    {
                        cboAutoFillYear.ItemsSource = dsFY.Tables[0].DefaultView;
                        cboAutoFillYear.DisplayMemberPath = "FY";
                        cboAutoFillYear.SelectedValuePath = "FY";
                        // Index 0 is the newest year because the query sorts descending; setting
                        // it raises FYAutoFillSelectionChanged, which clears the grids.
                        cboAutoFillYear.SelectedIndex = 0;


                        cboSavedDataYear.ItemsSource = dsFY.Tables[0].DefaultView;
                        cboSavedDataYear.DisplayMemberPath = "FY";
                        cboSavedDataYear.SelectedValuePath = "FY";
                        // This second assignment raises FYSavedDataSelectionChanged, which clears
                        // the grids again and loads saved data for the newest year.
                        cboSavedDataYear.SelectedIndex = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Changing the auto-fill year only clears the grids; reconciliation runs only when the
        /// user asks for it.
        /// </summary>
        private void FYAutoFillSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The clear runs before the null check, so the grids are emptied even when the
            // selection becomes null.
            ClearOutAllGridData();

            var combo = sender as ComboBox;

            string strSelectedFYForAutoFill = "";
            if (combo != null && combo.SelectedItem != null)
            {
                strSelectedFYForAutoFill = combo.SelectedValue.ToString();
            }
        }

        /// <summary>
        /// Changing the saved-data year clears the grids and then reloads the saved data for the
        /// new year; a null selection leaves the grids empty.
        /// </summary>
        private void FYSavedDataSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Clears before loading, so rows of the old year never sit beside rows of the new one.
            ClearOutAllGridData();

            var combo = sender as ComboBox;

            string strSelectedFYForAutoFill = "";
            if (combo != null && combo.SelectedItem != null)
            {
                strSelectedFYForAutoFill = combo.SelectedValue.ToString();
                // The label such as "2023-24" is passed unchanged, while the add-record handlers
                // pass the auto-fill year with "^" appended.
                LoadGSTR4ASavedDataIntoGrid(strSelectedFYForAutoFill);
            }
        }

        #endregion



        #region Class :: GSTR4AAnnualReconciliation :: Event Call From UI ( Other Class)

        #region Clear Out All Grid Data
        /// <summary>
        /// Empties every category grid and all four summaries so rows from one year are never shown
        /// beside another year's.
        /// </summary>
        private void ClearOutAllGridData()
        {
            // View is null until a grid has a data source, so the null-conditional skips grids
            // that have never been filled.
            sfB2bExactMatchInv.View?.Records.Clear();
            sfB2bPartialMatchInv.View?.Records.Clear();
            sfB2bProbableMatchInv.View?.Records.Clear();
            sfB2bMismatchInv.View?.Records.Clear();
            sfB2bNotInPRDataInv.View?.Records.Clear();
            sfB2bNotInGSTR4AInv.View?.Records.Clear();
            sfB2baExactMatchInv.View?.Records.Clear();
            sfB2baPartialMatchInv.View?.Records.Clear();
            sfB2baProbableMatchInv.View?.Records.Clear();
            sfB2baMismatchInv.View?.Records.Clear();
            sfB2baNotInPRDataInv.View?.Records.Clear();
            sfCdnrExactMatchInv.View?.Records.Clear();
            sfCdnrPartialMatchInv.View?.Records.Clear();
            sfCdnrProbableMatchInv.View?.Records.Clear();
            sfCdnrMismatchInv.View?.Records.Clear();
            sfCdnrNotInPRDataInv.View?.Records.Clear();
            sfCdnrNotInGSTR4AInv.View?.Records.Clear();
            sfCdnraExactMatchInv.View?.Records.Clear();
            sfCdnraPartialMatchInv.View?.Records.Clear();
            sfCdnraProbableMatchInv.View?.Records.Clear();
            sfCdnraMismatchInv.View?.Records.Clear();
            sfCdnraNotInPRDataInv.View?.Records.Clear();

            // Summary grids are cleared too, so a year change also leaves the Summary tab empty
            // until it is refreshed.
            sfB2bSummary.View?.Records.Clear();
            sfB2baSummary.View?.Records.Clear();
            sfCdnSummary.View?.Records.Clear();
            sfCdnaSummary.View?.Records.Clear();
        }
        #endregion


        #region Class :: GSTR4AAnnualReconciliation :: sfSummary QueryCoveredRange
        /// <summary>
        /// The DOC_YEAR and DOC_TYPE columns are merged vertically across rows 0 and 1, so each
        /// header value appears once for the pair of summary rows.
        /// </summary>
        private void sfSummary_QueryCoveredRange(object sender, GridQueryCoveredRangeEventArgs e)
        {
            // Any other column leaves Range unset and Handled false, so only these two columns are
            // merged.
            if (e.PropertyName == "DOC_YEAR")
            {
                // Rows 0 and 1 are fixed whatever row raised the query, so only the top two rows
                // merge; for column 2 the range spans (0, 2) to (1, 2).
                e.Range = CoveredCellRange.Create(0, e.RowColumnIndex.ColumnIndex, 1, e.RowColumnIndex.ColumnIndex);
                e.Handled = true;
            }
            else if (e.PropertyName == "DOC_TYPE")
            {
                e.Range = CoveredCellRange.Create(0, e.RowColumnIndex.ColumnIndex, 1, e.RowColumnIndex.ColumnIndex);
                e.Handled = true;
            }
        }
        #endregion

        #region Class :: GSTR4AAnnualReconciliation :: btnReconcileData Click
        private void btnReconcileData_Click(object sender, RoutedEventArgs e)
        {
            // Reconciliation runs from this button and after the add-record handlers; changing the
            // auto-fill year alone never starts it.
            Reconcile_GSTR4A_Data_With_Purchase_Register();
        }
        #endregion

        #region Class :: GSTR4AAnnualReconciliation :: btnViewExistingReconcileData Click
        private void btnViewExistingReconcileData_Click(object sender, RoutedEventArgs e)
        {
            // Uses the saved-data year label as shown, the same value the saved-data combo handler
            // passes, so a year must be selected first.
            LoadGSTR4ASavedDataIntoGrid(cboSavedDataYear.SelectedValue.ToString());
        }
        #endregion

        #region Class :: GSTR4AAnnualReconciliation :: btnResetReconciliationFlag Click
        /// <summary>
        /// Clears ReconcileFlag on the saved reconciled rows whose DOC_DATE year equals the
        /// four-digit year at the start of the value selected in the saved-data combo.
        /// </summary>
        private void btnResetReconciliationFlag_Click(object sender, RoutedEventArgs e)
        {
            // When ValidateData returns false the method ends before any prompt or database call.
            if (!ValidateData())
                return;

            var connAPI = General.CreateConnectionDB_API();

            EvviTo.Label.MessageBox msg = new Label.MessageBox(LabTools.GetMessage((int)EvviTo.Label.Message.WantToResetReconciliationFlagsForThisFY), MessageBoxType.YesNo);
            // The update and the follow-up steps run only when ShowDialog returns false for this
            // YesNo box; any other result leaves the flags as they were.
            if (msg.ShowDialog() == false)
            {
                int result;

                if (General.CheckNetConnection_API())
                {
                    // strftime('%Y', DOC_DATE) yields the four-digit year as text; a DOC_DATE that
                    // SQLite cannot read as a date yields NULL and never matches.
                    string strUpdateStatement = "Update GSTR4A_Reconciled SET ReconcileFlag = '0' where strftime('%Y', DOC_DATE) = ? ;";
                    // For the label "2023-24" the parameter is "2023", so only rows whose DOC_DATE
                    // falls in calendar year 2023 have ReconcileFlag set to '0'.
                    result = connAPI.ExecuteNonQueryAsync(strUpdateStatement, new string[] { cboSavedDataYear.SelectedValue.ToString().Substring(0, 4) }).Result;

                    // Re-applies the amount-difference handling after the flags change, then the
                    // grids are cleared so no stale flag state stays visible.
                    txtAmountDifference_LostFocus(null, null);

                    // The message shows the whole financial-year label, such as "2023-24", after
                    // the fixed message text.
                    GSTR_Message.MsgOk(LabTools.GetMessage((int)EvviTo.Label.Message.ReconciliationFlagsReset) + cboSavedDataYear.SelectedValue.ToString());
                    // The grids are cleared after the message, so they stay empty until the user
                    // loads or reconciles again.
                    ClearOutAllGridData();
                }
            }
        }
        #endregion

        #region Class :: GSTR4AAnnualReconciliation :: Add Record To Purchase Register Data for B2b, B2ba, Cdnr, Cdnra
        /// <summary>
        /// Inserts the selected "Not In PR Data" rows into the saved B2B table as manual entries,
        /// then reloads and reconciles again so they move to their new category.
        /// </summary>
        private void btnAddRecordToPurchaseRegisterDataForB2b_Click(object sender, RoutedEventArgs e)
        {
            // Works on the view's current selection, so rows hidden by a filter but still selected
            // are included.
            var viewRecords = this.sfB2bNotInPRDataInv.View.SelectedItems;
            if (viewRecords.Count == 0)
            {
                // With no selection nothing is written and no reload or reconcile runs.
                General.ShowText("Please select the row from 'Not In PR Data' tab to add records to 'PR data' tab. You can also select multiple rows by pressing Ctrl key and then select");
                return;
            }

            // A selected row that is also selected in a match grid is removed from this tab with a
            // notice; only the first such row is handled, because the loop breaks after it.
            foreach (GSTR4A_ReconcileInv item in viewRecords)
            {
                if (sfB2bExactMatchInv.View.SelectedItems.Contains(item) || sfB2bPartialMatchInv.View.SelectedItems.Contains(item)
                    || sfB2bProbableMatchInv.View.SelectedItems.Contains(item) || sfB2bMismatchInv.View.SelectedItems.Contains(item))
                {
                    EvviTo.Label.MessageBox msgAlreadyAdded = new Label.MessageBox(LabTools.GetMessage((int)EvviTo.Label.Message.RecordAlreadyAdded), MessageBoxType.Ok);
                    msgAlreadyAdded.ShowDialog();

                    // Removal touches only the grid's view records; no row is deleted from the
                    // database here.
                    this.sfB2bNotInPRDataInv.View.Records.Remove(item);

                    this.sfB2bNotInPRDataInv.View.Refresh();
                    this.sfB2bNotInPRDataInv.SelectionController.ClearSelections();
                    // Filters on this grid and on the Mismatch grid are cleared so the refreshed
                    // views show every remaining row.
                    this.sfB2bNotInPRDataInv.View.Filter = null;
                    this.sfB2bMismatchInv.View.Filter = null;
                    this.sfB2bNotInPRDataInv.SelectionController.ClearSelections();
                    this.sfB2bNotInPRDataInv.View.Refresh();
                    this.sfB2bNotInPRDataInv.Refresh();
                    this.sfB2bNotInPRDataInv.UpdateLayout();

                    sfB2bMismatchInv.View.Refresh();
                    this.sfB2bExactMatchInv.View.Refresh();

                    break;
                }
            }

            // Each insert runs only when both the API connection check and the internet check
            // pass; if either fails the row is skipped with no message.
            try
            {
                foreach (GSTR4A_ReconcileInv item in viewRecords)
                {
                    prevList.Clear();
                    prevList1.Clear();
                    Check = 0;

                    if (General.CheckNetConnection_API())
                    {
                        if (Download.NetConn.InternetAvailable())
                        {
                            // A new API connection is created for each row inserted.
                            var connApiDtB = General.CreateConnectionDB_API();

                            int iResult;

                            // cfs is written as 'N', dof as today's date in dd-MM-yyyy, and gen_by
                            // as 'Manual', which marks rows added from this screen.
                            string querySavedb2b = "INSERT INTO GSTR4AAnnual_B2b (ctin,cfs,dof,gen_by,tab_inum,B2b_Inv_Date,B2b_Inv_TaxableValue,B2b_Inv_IGSTAmount,B2b_Inv_CGSTAmount,B2b_Inv_SGSTAmount,B2b_Inv_CessAmount,cb_ctin) " +
                            "values(?,'N','" + DateTime.Now.ToString("dd-MM-yyyy") + "','Manual',?,?,?,?,?,?,?,?);";


                            // The nine values follow the placeholder order; ctin is passed twice,
                            // once for ctin and once for cb_ctin.
                            iResult = connApiDtB.ExecuteNonQueryAsync(querySavedb2b, new string[] { item.ctin, item.doc_No, item.doc_Date, item.doc_TaxableValue, item.doc_IGSTAmount, item.doc_CGSTAmount, item.doc_SGSTAmount, item.doc_CessAmount, item.ctin }).Result;
                        }
                    }
                }

                // The year comes from the auto-fill combo, so the reload and reconciliation use
                // that year even when the saved-data combo shows another.
                string FY = cboAutoFillYear.SelectedValue.ToString() + "^";

                LoadGSTR4ASavedDataIntoGrid(FY);
                // Reconciliation runs after the reload so the new rows are sorted into categories
                // with the saved data that now includes them.
                Reconcile_GSTR4A_Data_With_Purchase_Register();

                // The filter is cleared after reconciliation, so the "Not In PR Data" grid shows
                // all of its rebuilt rows.
                this.sfB2bNotInPRDataInv.View.Filter = null;

                // View.Refresh re-evaluates each view's records, grid Refresh redraws the grid,
                // and UpdateLayout forces a layout pass before selections are cleared.
                this.sfB2bExactMatchInv.View.Refresh();
                this.sfB2bPartialMatchInv.View.Refresh();
                this.sfB2bProbableMatchInv.View.Refresh();
                this.sfB2bMismatchInv.View.Refresh();

                this.sfB2bExactMatchInv.Refresh();
                this.sfB2bPartialMatchInv.Refresh();
                this.sfB2bProbableMatchInv.Refresh();
                this.sfB2bMismatchInv.Refresh();

                this.sfB2bExactMatchInv.UpdateLayout();
                this.sfB2bPartialMatchInv.UpdateLayout();
                this.sfB2bProbableMatchInv.UpdateLayout();
                this.sfB2bMismatchInv.UpdateLayout();

                // Selections are cleared after the refresh so old row references do not stay
                // selected once the rows are rebuilt.
                this.sfB2bExactMatchInv.SelectionController.ClearSelections();
                this.sfB2bPartialMatchInv.SelectionController.ClearSelections();
                this.sfB2bProbableMatchInv.SelectionController.ClearSelections();
                this.sfB2bMismatchInv.SelectionController.ClearSelections();
            }

            catch (Exception ex)
            {
                // Reading Result on a failed task throws AggregateException, so the shown message
                // may be the general aggregate text; rows inserted before the failure stay in the
                // table.
                General.ShowErrorInfo(ex.Message);
            }

        }


        /// <summary>
        /// Same flow as the B2B handler, writing to the GSTR4AAnnual_B2ba table.
        /// </summary>
        private void btnAddRecordToPurchaseRegisterDataForB2ba_Click(object sender, RoutedEventArgs e)
        {
            // Only the selection in the B2BA "Not In PR Data" grid is used; B2B grids are not
            // touched.
            var viewRecords = this.sfB2baNotInPRDataInv.View.SelectedItems;
            if (viewRecords.Count == 0)
            {
                General.ShowText("Please select the row from 'Not In PR Data' tab to add records to 'PR data' tab. You can also select multiple rows by pressing Ctrl key and then select");
                return;
            }

            foreach (GSTR4A_ReconcileInv item in viewRecords)
            {
                if (sfB2baExactMatchInv.View.SelectedItems.Contains(item) || sfB2baPartialMatchInv.View.SelectedItems.Contains(item)
                    || sfB2baProbableMatchInv.View.SelectedItems.Contains(item) || sfB2baMismatchInv.View.SelectedItems.Contains(item))
                {
                    EvviTo.Label.MessageBox msgAlreadyAdded = new Label.MessageBox(LabTools.GetMessage((int)EvviTo.Label.Message.RecordAlreadyAdded), MessageBoxType.Ok);
                    msgAlreadyAdded.ShowDialog();

                    // As in B2B, only the first row also selected in a B2BA match grid is removed
                    // from the view before the loop breaks.
                    this.sfB2baNotInPRDataInv.View.Records.Remove(item);

                    this.sfB2baNotInPRDataInv.View.Refresh();
                    this.sfB2baNotInPRDataInv.SelectionController.ClearSelections();
                    this.sfB2baNotInPRDataInv.View.Filter = null;
                    this.sfB2baMismatchInv.View.Filter = null;
                    this.sfB2baNotInPRDataInv.SelectionController.ClearSelections();
                    this.sfB2baNotInPRDataInv.View.Refresh();
                    this.sfB2baNotInPRDataInv.Refresh();
                    this.sfB2baNotInPRDataInv.UpdateLayout();

                    sfB2baMismatchInv.View.Refresh();
                    this.sfB2baExactMatchInv.View.Refresh();

                    break;
                }
            }

            try
            {
                foreach (GSTR4A_ReconcileInv item in viewRecords)
                {
                    prevList.Clear();
                    prevList1.Clear();
                    Check = 0;

                    if (General.CheckNetConnection_API())
                    {
                        if (Download.NetConn.InternetAvailable())
                        {
                            // As in B2B, each selected row gets its own connection and insert; a
                            // failed network check skips the row without notice.
                            var connApiDtB = General.CreateConnectionDB_API();

                            int iResult;

                            // The B2BA table takes the same B2b_Inv_* column names and the same
                            // fixed 'N', today's date and 'Manual' values as the B2B table.
                            string querySavedb2b = "INSERT INTO GSTR4AAnnual_B2ba (ctin,cfs,dof,gen_by,tab_inum,B2b_Inv_Date,B2b_Inv_TaxableValue,B2b_Inv_IGSTAmount,B2b_Inv_CGSTAmount,B2b_Inv_SGSTAmount,B2b_Inv_CessAmount,cb_ctin) " +
                            "values(?,'N','" + DateTime.Now.ToString("dd-MM-yyyy") + "','Manual',?,?,?,?,?,?,?,?);";

                            // Nine values fill the nine placeholders in order, with ctin both
                            // first and last for ctin and cb_ctin.
                            iResult = connApiDtB.ExecuteNonQueryAsync(querySavedb2b, new string[] { item.ctin, item.doc_No, item.doc_Date, item.doc_TaxableValue, item.doc_IGSTAmount, item.doc_CGSTAmount, item.doc_SGSTAmount, item.doc_CessAmount, item.ctin }).Result;
                        }
                    }
                }

                // The auto-fill year, with "^" appended, drives the reload even when the
                // saved-data combo shows another year.
                string FY = cboAutoFillYear.SelectedValue.ToString() + "^";

                LoadGSTR4ASavedDataIntoGrid(FY);
                // Reconciling after the reload lets the newly inserted B2BA rows be sorted into
                // their categories.
                Reconcile_GSTR4A_Data_With_Purchase_Register();

                this.sfB2baNotInPRDataInv.View.Filter = null;

                this.sfB2baExactMatchInv.View.Refresh();
                this.sfB2baPartialMatchInv.View.Refresh();
                this.sfB2baProbableMatchInv.View.Refresh();
                this.sfB2baMismatchInv.View.Refresh();

                this.sfB2baExactMatchInv.Refresh();
                this.sfB2baPartialMatchInv.Refresh();
                this.sfB2baProbableMatchInv.Refresh();
                this.sfB2baMismatchInv.Refresh();

                this.sfB2baExactMatchInv.UpdateLayout();
                this.sfB2baPartialMatchInv.UpdateLayout();
                this.sfB2baProbableMatchInv.UpdateLayout();
                this.sfB2baMismatchInv.UpdateLayout();

                this.sfB2baExactMatchInv.SelectionController.ClearSelections();
                this.sfB2baPartialMatchInv.SelectionController.ClearSelections();
                this.sfB2baProbableMatchInv.SelectionController.ClearSelections();
                this.sfB2baMismatchInv.SelectionController.ClearSelections();
            }

            catch (Exception ex)
            {
                // Any exception from an insert, reload or reconcile ends the handler here and
                // skips the refresh and selection clearing above.
                General.ShowErrorInfo(ex.Message);
            }

        }


        /// <summary>
        /// Same flow as the B2B handler, but the rows are written to the credit/debit note table
        /// with a different column layout.
        /// </summary>
        private void btnAddRecordToPurchaseRegisterDataForCdnr_Click(object sender, RoutedEventArgs e)
        {
            // Only the CDNR "Not In PR Data" selection is read; an empty selection shows the hint
            // and ends the handler.
            var viewRecords = this.sfCdnrNotInPRDataInv.View.SelectedItems;
            if (viewRecords.Count == 0)
            {
                General.ShowText("Please select the row from 'Not In PR Data' tab to add records to 'PR data' tab. You can also select multiple rows by pressing Ctrl key and then select");
                return;
            }

            foreach (GSTR4A_ReconcileInv item in viewRecords)
            {
                if (sfCdnrExactMatchInv.View.SelectedItems.Contains(item) || sfCdnrPartialMatchInv.View.SelectedItems.Contains(item)
                    || sfCdnrProbableMatchInv.View.SelectedItems.Contains(item) || sfCdnrMismatchInv.View.SelectedItems.Contains(item))
                {
                    EvviTo.Label.MessageBox msgAlreadyAdded = new Label.MessageBox(LabTools.GetMessage((int)EvviTo.Label.Message.RecordAlreadyAdded), MessageBoxType.Ok);
                    msgAlreadyAdded.ShowDialog();

                    // The duplicate check removes the row only from this grid's view and stops at
                    // the first such row.
                    this.sfCdnrNotInPRDataInv.View.Records.Remove(item);

                    this.sfCdnrNotInPRDataInv.View.Refresh();
                    this.sfCdnrNotInPRDataInv.SelectionController.ClearSelections();
                    this.sfCdnrNotInPRDataInv.View.Filter = null;
                    this.sfCdnrMismatchInv.View.Filter = null;
                    this.sfCdnrNotInPRDataInv.SelectionController.ClearSelections();
                    this.sfCdnrNotInPRDataInv.View.Refresh();
                    this.sfCdnrNotInPRDataInv.Refresh();
                    this.sfCdnrNotInPRDataInv.UpdateLayout();

                    sfCdnrMismatchInv.View.Refresh();
                    this.sfCdnrExactMatchInv.View.Refresh();

                    break;
                }
            }

            try
            {
                foreach (GSTR4A_ReconcileInv item in viewRecords)
                {
                    prevList.Clear();
                    prevList1.Clear();
                    Check = 0;

                    if (General.CheckNetConnection_API())
                    {
                        if (Download.NetConn.InternetAvailable())
                        {
                            // Each CDNR row gets its own connection, and the insert is skipped
                            // without a message when either network check fails.
                            var connApiDtB = General.CreateConnectionDB_API();

                            int iResult;

                            // The placeholder order matters: doc_No fills tab_inum, nt_num and
                            // inum, and doc_Date fills nt_dt and idt. ntty is fixed at 'C', p_gst
                            // at 'Y' and rsn at 'Added'.
                            string querySavedb2b = "INSERT INTO GSTR4AAnnual_Cdnr (ctin,tab_inum,cfs,dof,gen_by,nt_num,nt_dt,ntty,inum,idt,p_gst,rsn,val,IGSTAmount,CGSTAmount,SGSTAmount,CessAmount,cb_ctin) " +
                            "values(?,?,'N','" + DateTime.Now.ToString("dd-MM-yyyy") + "','Manual',?,?,'C',?,?,'Y','Added',?,?,?,?,?,?);";

                            // Twelve values match the twelve placeholders, with ctin repeated at
                            // the end for cb_ctin.
                            iResult = connApiDtB.ExecuteNonQueryAsync(querySavedb2b, new string[] { item.ctin, item.doc_No, item.doc_No, item.doc_Date, item.doc_No, item.doc_Date, item.doc_TaxableValue, item.doc_IGSTAmount, item.doc_CGSTAmount, item.doc_SGSTAmount, item.doc_CessAmount, item.ctin }).Result;
                        }
                    }
                }

                // The CDNR reload also uses the auto-fill year with "^" appended, not the
                // saved-data combo.
                string FY = cboAutoFillYear.SelectedValue.ToString() + "^";

                LoadGSTR4ASavedDataIntoGrid(FY);
                Reconcile_GSTR4A_Data_With_Purchase_Register();

                // Clearing the filter after reconcile lets the rebuilt CDNR "Not In PR Data" rows
                // all show.
                this.sfCdnrNotInPRDataInv.View.Filter = null;

                this.sfCdnrExactMatchInv.View.Refresh();
                this.sfCdnrPartialMatchInv.View.Refresh();
                this.sfCdnrProbableMatchInv.View.Refresh();
                this.sfCdnrMismatchInv.View.Refresh();

                this.sfCdnrExactMatchInv.Refresh();
                this.sfCdnrPartialMatchInv.Refresh();
                this.sfCdnrProbableMatchInv.Refresh();
                this.sfCdnrMismatchInv.Refresh();

                this.sfCdnrExactMatchInv.UpdateLayout();
                this.sfCdnrPartialMatchInv.UpdateLayout();
                this.sfCdnrProbableMatchInv.UpdateLayout();
                this.sfCdnrMismatchInv.UpdateLayout();

                // Selections are cleared on the four CDNR match grids only; the "Not In PR Data"
                // selection is left as it is.
                this.sfCdnrExactMatchInv.SelectionController.ClearSelections();
                this.sfCdnrPartialMatchInv.SelectionController.ClearSelections();
                this.sfCdnrProbableMatchInv.SelectionController.ClearSelections();
                this.sfCdnrMismatchInv.SelectionController.ClearSelections();
            }

            catch (Exception ex)
            {
                // An exception shows only its message; CDNR rows inserted before it stay saved.
                General.ShowErrorInfo(ex.Message);
            }
        }


        /// <summary>
        /// Same flow as the CDNR handler, writing to the GSTR4AAnnual_Cdnra table with the same
        /// fixed values and placeholder order.
        /// </summary>
        private void btnAddRecordToPurchaseRegisterDataForCdnra_Click(object sender, RoutedEventArgs e)
        {
            // Reads the CDNRA "Not In PR Data" selection; with none selected the hint is shown and
            // nothing is written.
            var viewRecords = this.sfCdnraNotInPRDataInv.View.SelectedItems;
            if (viewRecords.Count == 0)
            {
                General.ShowText("Please select the row from 'Not In PR Data' tab to add records to 'PR data' tab. You can also select multiple rows by pressing Ctrl key and then select");
                return;
            }

            foreach (GSTR4A_ReconcileInv item in viewRecords)
            {
                if (sfCdnraExactMatchInv.View.SelectedItems.Contains(item) || sfCdnraPartialMatchInv.View.SelectedItems.Contains(item)
                    || sfCdnraProbableMatchInv.View.SelectedItems.Contains(item) || sfCdnraMismatchInv.View.SelectedItems.Contains(item))
                {
                    EvviTo.Label.MessageBox msgAlreadyAdded = new Label.MessageBox(LabTools.GetMessage((int)EvviTo.Label.Message.RecordAlreadyAdded), MessageBoxType.Ok);
                    msgAlreadyAdded.ShowDialog();

                    // Only the first row also selected in a CDNRA match grid is removed from the
                    // view, and only from the view.
                    this.sfCdnraNotInPRDataInv.View.Records.Remove(item);

                    this.sfCdnraNotInPRDataInv.View.Refresh();
                    this.sfCdnraNotInPRDataInv.SelectionController.ClearSelections();
                    this.sfCdnraNotInPRDataInv.View.Filter = null;
                    this.sfCdnraMismatchInv.View.Filter = null;
                    this.sfCdnraNotInPRDataInv.SelectionController.ClearSelections();
                    this.sfCdnraNotInPRDataInv.View.Refresh();
                    this.sfCdnraNotInPRDataInv.Refresh();
                    this.sfCdnraNotInPRDataInv.UpdateLayout();

                    sfCdnraMismatchInv.View.Refresh();
                    this.sfCdnraExactMatchInv.View.Refresh();

                    break;
                }
            }

            try
            {
                // Each selected CDNRA row is inserted in its own call once both network checks
                // pass.
                foreach (GSTR4A_ReconcileInv item in viewRecords)
                {
                    prevList.Clear();
                    prevList1.Clear();
                    Check = 0;

                    if (General.CheckNetConnection_API())
                    {
                        if (Download.NetConn.InternetAvailable())
                        {
                            var connApiDtB = General.CreateConnectionDB_API();

                            int iResult;

                            // Column order differs from B2B: tab_inum comes second, and doc_No is
                            // later reused for nt_num and inum while doc_Date fills nt_dt and idt.
                            string querySavedb2b = "INSERT INTO GSTR4AAnnual_Cdnra (ctin,tab_inum,cfs,dof,gen_by,nt_num,nt_dt,ntty,inum,idt,p_gst,rsn,val,IGSTAmount,CGSTAmount,SGSTAmount,CessAmount,cb_ctin) " +
                            "values(?,?,'N','" + DateTime.Now.ToString("dd-MM-yyyy") + "','Manual',?,?,'C',?,?,'Y','Added',?,?,?,?,?,?);";


                            // Twelve values fill the twelve placeholders; ctin is first for ctin
                            // and last for cb_ctin.
                            iResult = connApiDtB.ExecuteNonQueryAsync(querySavedb2b, new string[] { item.ctin, item.doc_No, item.doc_No, item.doc_Date, item.doc_No, item.doc_Date, item.doc_TaxableValue, item.doc_IGSTAmount, item.doc_CGSTAmount, item.doc_SGSTAmount, item.doc_CessAmount, item.ctin }).Result;

                        }
                    }
                }

                // The auto-fill year plus "^" is passed on, so the reload matches the other
                // add-record handlers.
                string FY = cboAutoFillYear.SelectedValue.ToString() + "^";

                LoadGSTR4ASavedDataIntoGrid(FY);
                // Reconciliation runs after the reload, so the new CDNRA rows move out of "Not In
                // PR Data" when they now match.
                Reconcile_GSTR4A_Data_With_Purchase_Register();

                this.sfCdnraNotInPRDataInv.View.Filter = null;

                this.sfCdnraExactMatchInv.View.Refresh();
                this.sfCdnraPartialMatchInv.View.Refresh();
                this.sfCdnraProbableMatchInv.View.Refresh();
                this.sfCdnraMismatchInv.View.Refresh();

                this.sfCdnraExactMatchInv.Refresh();
                this.sfCdnraPartialMatchInv.Refresh();
                this.sfCdnraProbableMatchInv.Refresh();
                this.sfCdnraMismatchInv.Refresh();

                this.sfCdnraExactMatchInv.UpdateLayout();
                this.sfCdnraPartialMatchInv.UpdateLayout();
                this.sfCdnraProbableMatchInv.UpdateLayout();
                this.sfCdnraMismatchInv.UpdateLayout();

                // Clearing the four CDNRA match selections stops rows from the old load staying
                // selected after the rebuild.
                this.sfCdnraExactMatchInv.SelectionController.ClearSelections();
                this.sfCdnraPartialMatchInv.SelectionController.ClearSelections();
                this.sfCdnraProbableMatchInv.SelectionController.ClearSelections();
                this.sfCdnraMismatchInv.SelectionController.ClearSelections();
            }

            catch (Exception ex)
            {
                // Errors from any step show only their message; inserts done before the error are
                // not undone.
                General.ShowErrorInfo(ex.Message);
            }
        }
        #endregion


        #endregion

        #endregion

       
    }
}
