/*
 * Builds the control's whole visual tree in code and wires each control to its event handlers and
 * to property paths on the DataContext. InitializeComponent first registers one shared record
 * context menu in Resources. It then adds a toolbar row, a year and month picker row, and a main
 * tab control that fills the rest. The main tab control nests further tab controls, each holding
 * data grids made by CreateScheduleGrid. The small static helpers only build and return elements,
 * so the order in which InitializeComponent adds them to their parents sets both the on-screen
 * order and every tab index.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;
using System.Xml.Serialization;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.Windows.Shared;
using Syncfusion.Windows.Tools;
using Syncfusion.Windows.Tools.Controls;
using EvviTo.Core;
using Newtonsoft.Json;
using Syncfusion.XlsIO;
using Syncfusion.Data;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR2BUpload : ApiUCBase
    {
        /// <summary>
        /// Resource key for the one record context menu that every schedule grid shares.
        /// InitializeComponent must register the menu under this key before the first
        /// CreateScheduleGrid call, because each grid reads it from Resources when it is created.
        /// </summary>
        private const string GridContextMenuKey = "GridContextMenu";

        /// <summary>
        /// Root layout with three rows: the toolbar and the period picker size to their content,
        /// and the tab control takes the remaining height.
        /// </summary>
        internal System.Windows.Controls.Grid GSTR2BLayoutRoot;
        /// <summary>
        /// The five ButtonAdv toolbar buttons appear left to right in this order, because
        /// InitializeComponent adds them to the toolbar StackPanel in the same sequence, followed
        /// by the advisory notes button.
        /// </summary>
        internal ButtonAdv btnDownLoad;
        internal ButtonAdv btnSave;
        internal ButtonAdv btnImportJson;
        internal ButtonAdv btnExportToExcel;
        internal ButtonAdv btnGenerateJson;
        /// <summary>
        /// A plain WPF Button rather than a ButtonAdv, so it is built inline with Content instead
        /// of going through CreateToolBarButton, which sets Label.
        /// </summary>
        internal System.Windows.Controls.Button btnAdvisoryNotes;
        /// <summary>
        /// SelectedValue binds to FY on the DataContext. YearList items have no display or value
        /// path, so the selected item itself is the value written to FY.
        /// </summary>
        internal System.Windows.Controls.ComboBox cboYear;
        /// <summary>
        /// Shows each month's Name but takes SelectedValuePath from Code, so the bound Month
        /// property holds the code and never the display name.
        /// </summary>
        internal System.Windows.Controls.ComboBox cboMonth;
        /// <summary>
        /// Its DataContext is bound to the ProgressPanel property of the inherited DataContext, so
        /// any bindings inside the progress control resolve against that object.
        /// </summary>
        internal ProgressControl prgBar;
        /// <summary>
        /// SelectedIndex binds to selectedTabIndex, so the view model can switch the top-level tab.
        /// Indexes follow the order of addition: Basic Details is 0, the three summaries are 1 to
        /// 3, and Download Log is 8.
        /// </summary>
        internal TabControlExt MainTab;
        internal TabItemExt TabBasicDetails;
        /// <summary>
        /// The three detail boxes are read-only and bound OneWay, so nothing typed here ever flows
        /// back to GSTIN, LegalName or TradeName.
        /// </summary>
        internal System.Windows.Controls.TextBox txtGSTIN;
        internal System.Windows.Controls.TextBox txtLegalName;
        internal System.Windows.Controls.TextBox txtTradeName;
        internal TabItemExt TabItcAvailable;
        /// <summary>
        /// Only the ITC Available and ITC Reversal summary grids get Schedule_RowValidated. ITC Not
        /// Available gets only its covered-range handler.
        /// </summary>
        internal SfDataGrid sfITCAvailableSummary;
        internal TabItemExt TabItcNotAvailable;
        internal SfDataGrid sfITCNotAvailableSummary;
        internal TabItemExt TabItcReversal;
        internal SfDataGrid sfITCReversalSummary;

        /// <summary>
        /// Each grid below sits in its own tab. A tab's index is the order in which
        /// InitializeComponent adds it, so inserting or reordering tabs shifts the index seen by
        /// the SelectedIndexChanged handlers.
        /// </summary>
        internal TabItemExt TabSupplierWise;
        /// <summary>
        /// Its SelectedIndexChanged handler sees the inner tab index. B2B is 0, IMPG SEZ is 6, and
        /// CDNRA ITC Reversal is 12, giving 13 tabs in all.
        /// </summary>
        internal TabControlExt tabSupplierWiseMainTab;
        internal TabItemExt TabSupplierWiseB2b;
        /// <summary>
        /// InitializeComponent binds no ItemsSource for the supplier-wise and document-wise grids,
        /// so they stay empty until a source is set on them directly.
        /// </summary>
        internal SfDataGrid sfSupplierWiseB2b;
        internal TabItemExt TabSupplierWiseB2ba;
        internal SfDataGrid sfSupplierWiseB2ba;
        internal TabItemExt TabSupplierWiseCdnr;
        internal SfDataGrid sfSupplierWiseCdnr;
        internal TabItemExt TabSupplierWiseCdnra;
        internal SfDataGrid sfSupplierWiseCdnra;
        internal TabItemExt TabSupplierWiseIsd;
        internal SfDataGrid sfSupplierWiseIsd;
        internal TabItemExt TabSupplierWiseIsda;
        internal SfDataGrid sfSupplierWiseIsda;
        internal TabItemExt TabSupplierWiseImpgSez;
        internal SfDataGrid sfSupplierWiseImpgSez;
        internal TabItemExt TabSupplierWiseEcom;
        internal SfDataGrid sfSupplierWiseEcom;
        internal TabItemExt TabSupplierWiseEcoma;
        internal SfDataGrid sfSupplierWiseEcoma;
        internal TabItemExt TabSupplierWiseB2bItcRev;
        internal SfDataGrid sfSupplierWiseB2bItcRev;
        internal TabItemExt TabSupplierWiseB2baItcRev;
        internal SfDataGrid sfSupplierWiseB2baItcRev;
        internal TabItemExt TabSupplierWiseCdnrItcRev;
        internal SfDataGrid sfSupplierWiseCdnrIitcRev;
        internal TabItemExt TabSupplierWiseCdnraItcRev;
        internal SfDataGrid sfSupplierWiseCdnraItcRev;

        /// <summary>
        /// Its content is a DockPanel rather than a tab control, so the reset button and the
        /// document tabs share this one tab.
        /// </summary>
        internal TabItemExt TabDocumentWise;
        /// <summary>
        /// Docked to the top of the Document Wise panel, so the document tab control fills the
        /// space beneath it.
        /// </summary>
        internal ButtonAdv btnResetReconciliationFlag;
        /// <summary>
        /// Unlike the supplier-wise list, this list has a separate IMPG tab at index 6, so every
        /// later tab sits one index higher. For example, IMPG SEZ is 7 here but 6 under Supplier
        /// Wise, and CDNRA ITC Reversal is 13.
        /// </summary>
        internal TabControlExt tabDocumentWiseMainTab;
        internal TabItemExt TabB2B;
        internal SfDataGrid sfB2b;
        internal TabItemExt TabB2BA;
        internal SfDataGrid sfB2ba;
        internal TabItemExt TabCDNR;
        internal SfDataGrid sfCdnr;
        internal TabItemExt TabCDNRA;
        internal SfDataGrid sfCdnra;
        internal TabItemExt TabISD;
        internal SfDataGrid sfIsd;
        internal TabItemExt TabISDA;
        internal SfDataGrid sfIsda;
        internal TabItemExt TabIMPG;
        internal SfDataGrid sfImpg;
        internal TabItemExt TabIMPGSEZ;
        internal SfDataGrid sfImpgSez;
        internal TabItemExt TabEcom;
        internal SfDataGrid sfEcom;
        internal TabItemExt TabEcoma;
        internal SfDataGrid sfEcoma;
        internal TabItemExt TabB2BItcRev;
        internal SfDataGrid sfB2bItcRev;
        internal TabItemExt TabB2BAItcRev;
        internal SfDataGrid sfB2baItcRev;
        internal TabItemExt TabCDNRItcRev;
        internal SfDataGrid sfCdnrItcRev;
        internal TabItemExt TabCDNRAItcRev;
        internal SfDataGrid sfCdnraItcRrev;

        /// <summary>
        /// The rejected-ITC sections repeat the supplier-wise and document-wise tab lists, each
        /// with its own grids, so the two sets can hold different rows.
        /// </summary>
        internal TabItemExt TabSupplierWiseItcRej;
        /// <summary>
        /// Has its own SelectedIndexChanged handler but follows the supplier-wise tab order, so its
        /// indexes run 0 to 12 just as they do there.
        /// </summary>
        internal TabControlExt tabSupplierWiseItcRejMainTab;
        internal TabItemExt TabSupplierWiseB2bItcRej;
        internal SfDataGrid sfSupplierWiseB2bRej;
        internal TabItemExt TabSupplierWiseB2baItcRej;
        internal SfDataGrid sfSupplierWiseB2baRej;
        internal TabItemExt TabSupplierWiseCdnrItcRej;
        internal SfDataGrid sfSupplierWiseCdnrRej;
        internal TabItemExt TabSupplierWiseCdnraItcRej;
        internal SfDataGrid sfSupplierWiseCdnraRej;
        internal TabItemExt TabSupplierWiseIsdItcRej;
        internal SfDataGrid sfSupplierWiseIsdRej;
        internal TabItemExt TabSupplierWiseIsdaItcRej;
        internal SfDataGrid sfSupplierWiseIsdaRej;
        internal TabItemExt TabSupplierWiseImpgSezItcRej;
        internal SfDataGrid sfSupplierWiseImpgSezRej;
        internal TabItemExt TabSupplierWiseEcomItcRej;
        internal SfDataGrid sfSupplierWiseEcomRej;
        internal TabItemExt TabSupplierWiseEcomaItcRej;
        internal SfDataGrid sfSupplierWiseEcomaRej;
        internal TabItemExt TabSupplierWiseB2bItcRevRej;
        internal SfDataGrid sfSupplierWiseB2bItcRevRej;
        internal TabItemExt TabSupplierWiseB2baItcRevRej;
        internal SfDataGrid sfSupplierWiseB2baItcRevRej;
        internal TabItemExt TabSupplierWiseCdnrItcRevRej;
        internal SfDataGrid sfSupplierWiseCdnrIitcRevRej;
        internal TabItemExt TabSupplierWiseCdnraItcRevRej;
        internal SfDataGrid sfSupplierWiseCdnraItcRevRej;

        /// <summary>
        /// The two rejected sections are MainTab indexes 6 and 7. The Download Log tab after them
        /// is created inline and kept in no field, so it can be reached only through MainTab.Items.
        /// </summary>
        internal TabItemExt TabDocumentWiseItcRej;
        /// <summary>
        /// Its handler is tabDocumentWiseItcRrejMainTab_SelectedIndexChanged. The tab order matches
        /// the document-wise list, with 14 tabs indexed 0 to 13 and IMPG at 6.
        /// </summary>
        internal TabControlExt tabDocumentWiseItcRejMainTab;
        internal TabItemExt TabB2BRej;
        internal SfDataGrid sfB2bRej;
        internal TabItemExt TabB2BARej;
        internal SfDataGrid sfB2baRej;
        internal TabItemExt TabCDNRRej;
        internal SfDataGrid sfCdnrRej;
        internal TabItemExt TabCDNRARej;
        internal SfDataGrid sfCdnraRej;
        internal TabItemExt TabISDRej;
        internal SfDataGrid sfIsdRej;
        internal TabItemExt TabISDARej;
        internal SfDataGrid sfIsdaRej;
        internal TabItemExt TabIMPGRej;
        internal SfDataGrid sfImpgRej;
        internal TabItemExt TabIMPGSEZRej;
        internal SfDataGrid sfImpgSezRej;
        internal TabItemExt TabEcomRej;
        internal SfDataGrid sfEcomRej;
        internal TabItemExt TabEcomaRej;
        internal SfDataGrid sfEcomaRej;
        internal TabItemExt TabB2BItcRevRej;
        internal SfDataGrid sfB2bItcRevRej;
        internal TabItemExt TabB2BAItcRevRej;
        internal SfDataGrid sfB2baItcRevRej;
        internal TabItemExt TabCDNRItcRevRej;
        internal SfDataGrid sfCdnrItcRevRej;
        internal TabItemExt TabCDNRAItcRevRej;
        internal SfDataGrid sfCdnraItcRevRej;

        /// <summary>
        /// Created directly rather than through CreateScheduleGrid, so the log has no record
        /// context menu or paste handler, and editing is off.
        /// </summary>
        internal SfDataGrid sfDownloadLog;

        /// <summary>
        /// Builds the whole layout in code. The context menu is added to Resources first because
        /// CreateScheduleGrid looks it up by key. Moving that step later would leave grids created
        /// earlier without the menu.
        /// </summary>
        private void InitializeComponent()
        {
            Loaded += ApiUCBase_Loaded;

            var gridContextMenu = new System.Windows.Controls.ContextMenu();
            gridContextMenu.Items.Add(CreateMenuItem("Delete", OnDeleteClick));
            gridContextMenu.Items.Add(CreateMenuItem("Delete All Rows", OnDeleteAllRowsClick));
            gridContextMenu.Items.Add(CreateMenuItem("Preview Sheet", OnPreviewSheetClick));
            gridContextMenu.Items.Add(CreateMenuItem("Export To PDF", OnExportToPDFClick));
            gridContextMenu.Items.Add(CreateMenuItem("Export To Excel", OnExportToExcelClick));
            Resources.Add(GridContextMenuKey, gridContextMenu);

            GSTR2BLayoutRoot = new System.Windows.Controls.Grid();
            GSTR2BLayoutRoot.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            GSTR2BLayoutRoot.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            GSTR2BLayoutRoot.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });

            // Tool bar
            var toolBar = new StackPanel { Orientation = System.Windows.Controls.Orientation.Horizontal, Margin = new Thickness(5) };
            btnDownLoad = CreateToolBarButton("Download", DownloadDataButtonClick);
            btnSave = CreateToolBarButton("Save", btnSave_Click);
            btnImportJson = CreateToolBarButton("Import Json", btnImportJson_Click);
            btnExportToExcel = CreateToolBarButton("Export To Excel", btnExportToExcel_Click);
            btnGenerateJson = CreateToolBarButton("Generate Json", btnGenerateJson_Click);
            btnAdvisoryNotes = new System.Windows.Controls.Button { Content = "Advisory Notes", Margin = new Thickness(2) };
            btnAdvisoryNotes.Click += btnAdvisoryNotes_Click;
            toolBar.Children.Add(btnDownLoad);
            toolBar.Children.Add(btnSave);
            toolBar.Children.Add(btnImportJson);
            toolBar.Children.Add(btnExportToExcel);
            toolBar.Children.Add(btnGenerateJson);
            toolBar.Children.Add(btnAdvisoryNotes);
            System.Windows.Controls.Grid.SetRow(toolBar, 0);
            GSTR2BLayoutRoot.Children.Add(toolBar);

            // Period selection
            var periodPanel = new StackPanel { Orientation = System.Windows.Controls.Orientation.Horizontal, Margin = new Thickness(5) };
            cboYear = new System.Windows.Controls.ComboBox { Width = 120, Margin = new Thickness(2), ItemsSource = SharedLists.YearList };
            cboYear.SetBinding(System.Windows.Controls.Primitives.Selector.SelectedValueProperty, "FY");
            cboYear.SelectionChanged += FYSelectionChanged;
            cboMonth = new System.Windows.Controls.ComboBox { Width = 120, Margin = new Thickness(2), ItemsSource = SharedLists.MonthList, DisplayMemberPath = "Name", SelectedValuePath = "Code" };
            cboMonth.SetBinding(System.Windows.Controls.Primitives.Selector.SelectedValueProperty, "Month");
            cboMonth.SelectionChanged += MonthSelectionChanged;
            prgBar = new ProgressControl();
            prgBar.SetBinding(DataContextProperty, "ProgressPanel");
            periodPanel.Children.Add(new TextBlock { Text = "Financial Year", VerticalAlignment = VerticalAlignment.Center, Margin = new Thickness(2) });
            periodPanel.Children.Add(cboYear);
            periodPanel.Children.Add(new TextBlock { Text = "Month", VerticalAlignment = VerticalAlignment.Center, Margin = new Thickness(2) });
            periodPanel.Children.Add(cboMonth);
            periodPanel.Children.Add(prgBar);
            System.Windows.Controls.Grid.SetRow(periodPanel, 1);
            GSTR2BLayoutRoot.Children.Add(periodPanel);

            MainTab = new TabControlExt();
            MainTab.SetBinding(System.Windows.Controls.Primitives.Selector.SelectedIndexProperty, "selectedTabIndex");

            // Basic details
            var basicDetails = new System.Windows.Controls.Grid { Margin = new Thickness(5) };
            basicDetails.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            basicDetails.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            txtGSTIN = new System.Windows.Controls.TextBox { IsReadOnly = true, Margin = new Thickness(2) };
            txtGSTIN.SetBinding(System.Windows.Controls.TextBox.TextProperty, new System.Windows.Data.Binding("GSTIN") { Mode = System.Windows.Data.BindingMode.OneWay });
            txtLegalName = new System.Windows.Controls.TextBox { IsReadOnly = true, Margin = new Thickness(2) };
            txtLegalName.SetBinding(System.Windows.Controls.TextBox.TextProperty, new System.Windows.Data.Binding("LegalName") { Mode = System.Windows.Data.BindingMode.OneWay });
            txtTradeName = new System.Windows.Controls.TextBox { IsReadOnly = true, Margin = new Thickness(2) };
            txtTradeName.SetBinding(System.Windows.Controls.TextBox.TextProperty, new System.Windows.Data.Binding("TradeName") { Mode = System.Windows.Data.BindingMode.OneWay });
            AddDetailRow(basicDetails, 0, "GSTIN", txtGSTIN);
            AddDetailRow(basicDetails, 1, "Legal Name", txtLegalName);
            AddDetailRow(basicDetails, 2, "Trade Name", txtTradeName);
            TabBasicDetails = CreateTab("Basic Details", basicDetails);
            MainTab.Items.Add(TabBasicDetails);

            // Summary
            sfITCAvailableSummary = CreateScheduleGrid();
            sfITCAvailableSummary.SetBinding(SfDataGrid.ItemsSourceProperty, "DataSource.ItcAvailableSummary");
            sfITCAvailableSummary.RowValidated += Schedule_RowValidated;
            sfITCAvailableSummary.QueryCoveredRange += sfITCAvailableSummary_QueryCoveredRange;
            TabItcAvailable = CreateTab("ITC Available", sfITCAvailableSummary);
            MainTab.Items.Add(TabItcAvailable);

            sfITCNotAvailableSummary = CreateScheduleGrid();
            sfITCNotAvailableSummary.SetBinding(SfDataGrid.ItemsSourceProperty, "DataSource.ItcUnAvailableSummary");
            sfITCNotAvailableSummary.QueryCoveredRange += sfITCNotAvailableSummary_QueryCoveredRange;
            TabItcNotAvailable = CreateTab("ITC Not Available", sfITCNotAvailableSummary);
            MainTab.Items.Add(TabItcNotAvailable);

            sfITCReversalSummary = CreateScheduleGrid();
            sfITCReversalSummary.SetBinding(SfDataGrid.ItemsSourceProperty, "DataSource.ItcReverseSummary");
            sfITCReversalSummary.RowValidated += Schedule_RowValidated;
            sfITCReversalSummary.QueryCoveredRange += sfITCReversalSummary_QueryCoveredRange;
            TabItcReversal = CreateTab("ITC Reversal", sfITCReversalSummary);
            MainTab.Items.Add(TabItcReversal);

            // Supplier wise
            tabSupplierWiseMainTab = new TabControlExt();
            tabSupplierWiseMainTab.SelectedIndexChanged += tabSupplierWiseMainTab_SelectedIndexChanged;
            sfSupplierWiseB2b = CreateScheduleGrid();
            TabSupplierWiseB2b = CreateTab("B2B", sfSupplierWiseB2b);
            tabSupplierWiseMainTab.Items.Add(TabSupplierWiseB2b);
            sfSupplierWiseB2ba = CreateScheduleGrid();
            TabSupplierWiseB2ba = CreateTab("B2BA", sfSupplierWiseB2ba);
            tabSupplierWiseMainTab.Items.Add(TabSupplierWiseB2ba);
            sfSupplierWiseCdnr = CreateScheduleGrid();
            TabSupplierWiseCdnr = CreateTab("CDNR", sfSupplierWiseCdnr);
            tabSupplierWiseMainTab.Items.Add(TabSupplierWiseCdnr);
            sfSupplierWiseCdnra = CreateScheduleGrid();
            TabSupplierWiseCdnra = CreateTab("CDNRA", sfSupplierWiseCdnra);
            tabSupplierWiseMainTab.Items.Add(TabSupplierWiseCdnra);
            sfSupplierWiseIsd = CreateScheduleGrid();
            TabSupplierWiseIsd = CreateTab("ISD", sfSupplierWiseIsd);
            tabSupplierWiseMainTab.Items.Add(TabSupplierWiseIsd);
            sfSupplierWiseIsda = CreateScheduleGrid();
            TabSupplierWiseIsda = CreateTab("ISDA", sfSupplierWiseIsda);
            tabSupplierWiseMainTab.Items.Add(TabSupplierWiseIsda);
            sfSupplierWiseImpgSez = CreateScheduleGrid();
            TabSupplierWiseImpgSez = CreateTab("IMPG SEZ", sfSupplierWiseImpgSez);
            tabSupplierWiseMainTab.Items.Add(TabSupplierWiseImpgSez);
            sfSupplierWiseEcom = CreateScheduleGrid();
            TabSupplierWiseEcom = CreateTab("ECOM", sfSupplierWiseEcom);
            tabSupplierWiseMainTab.Items.Add(TabSupplierWiseEcom);
            sfSupplierWiseEcoma = CreateScheduleGrid();
            TabSupplierWiseEcoma = CreateTab("ECOMA", sfSupplierWiseEcoma);
            tabSupplierWiseMainTab.Items.Add(TabSupplierWiseEcoma);
            sfSupplierWiseB2bItcRev = CreateScheduleGrid();
            TabSupplierWiseB2bItcRev = CreateTab("B2B ITC Reversal", sfSupplierWiseB2bItcRev);
            tabSupplierWiseMainTab.Items.Add(TabSupplierWiseB2bItcRev);
            sfSupplierWiseB2baItcRev = CreateScheduleGrid();
            TabSupplierWiseB2baItcRev = CreateTab("B2BA ITC Reversal", sfSupplierWiseB2baItcRev);
            tabSupplierWiseMainTab.Items.Add(TabSupplierWiseB2baItcRev);
            sfSupplierWiseCdnrIitcRev = CreateScheduleGrid();
            TabSupplierWiseCdnrItcRev = CreateTab("CDNR ITC Reversal", sfSupplierWiseCdnrIitcRev);
            tabSupplierWiseMainTab.Items.Add(TabSupplierWiseCdnrItcRev);
            sfSupplierWiseCdnraItcRev = CreateScheduleGrid();
            TabSupplierWiseCdnraItcRev = CreateTab("CDNRA ITC Reversal", sfSupplierWiseCdnraItcRev);
            tabSupplierWiseMainTab.Items.Add(TabSupplierWiseCdnraItcRev);
            TabSupplierWise = CreateTab("Supplier Wise", tabSupplierWiseMainTab);
            MainTab.Items.Add(TabSupplierWise);

            // Document wise
            var documentWisePanel = new DockPanel();
            btnResetReconciliationFlag = CreateToolBarButton("Reset Reconciliation Flag", btnResetReconciliationFlag_Click);
            btnResetReconciliationFlag.HorizontalAlignment = HorizontalAlignment.Left;
            DockPanel.SetDock(btnResetReconciliationFlag, Dock.Top);
            documentWisePanel.Children.Add(btnResetReconciliationFlag);
            tabDocumentWiseMainTab = new TabControlExt();
            tabDocumentWiseMainTab.SelectedIndexChanged += tabDocumentWiseMainTab_SelectedIndexChanged;
            sfB2b = CreateScheduleGrid();
            TabB2B = CreateTab("B2B", sfB2b);
            tabDocumentWiseMainTab.Items.Add(TabB2B);
            sfB2ba = CreateScheduleGrid();
            TabB2BA = CreateTab("B2BA", sfB2ba);
            tabDocumentWiseMainTab.Items.Add(TabB2BA);
            sfCdnr = CreateScheduleGrid();
            TabCDNR = CreateTab("CDNR", sfCdnr);
            tabDocumentWiseMainTab.Items.Add(TabCDNR);
            sfCdnra = CreateScheduleGrid();
            TabCDNRA = CreateTab("CDNRA", sfCdnra);
            tabDocumentWiseMainTab.Items.Add(TabCDNRA);
            sfIsd = CreateScheduleGrid();
            TabISD = CreateTab("ISD", sfIsd);
            tabDocumentWiseMainTab.Items.Add(TabISD);
            sfIsda = CreateScheduleGrid();
            TabISDA = CreateTab("ISDA", sfIsda);
            tabDocumentWiseMainTab.Items.Add(TabISDA);
            sfImpg = CreateScheduleGrid();
            TabIMPG = CreateTab("IMPG", sfImpg);
            tabDocumentWiseMainTab.Items.Add(TabIMPG);
            sfImpgSez = CreateScheduleGrid();
            TabIMPGSEZ = CreateTab("IMPG SEZ", sfImpgSez);
            tabDocumentWiseMainTab.Items.Add(TabIMPGSEZ);
            sfEcom = CreateScheduleGrid();
            TabEcom = CreateTab("ECOM", sfEcom);
            tabDocumentWiseMainTab.Items.Add(TabEcom);
            sfEcoma = CreateScheduleGrid();
            TabEcoma = CreateTab("ECOMA", sfEcoma);
            tabDocumentWiseMainTab.Items.Add(TabEcoma);
            sfB2bItcRev = CreateScheduleGrid();
            TabB2BItcRev = CreateTab("B2B ITC Reversal", sfB2bItcRev);
            tabDocumentWiseMainTab.Items.Add(TabB2BItcRev);
            sfB2baItcRev = CreateScheduleGrid();
            TabB2BAItcRev = CreateTab("B2BA ITC Reversal", sfB2baItcRev);
            tabDocumentWiseMainTab.Items.Add(TabB2BAItcRev);
            sfCdnrItcRev = CreateScheduleGrid();
            TabCDNRItcRev = CreateTab("CDNR ITC Reversal", sfCdnrItcRev);
            tabDocumentWiseMainTab.Items.Add(TabCDNRItcRev);
            sfCdnraItcRrev = CreateScheduleGrid();
            TabCDNRAItcRev = CreateTab("CDNRA ITC Reversal", sfCdnraItcRrev);
            tabDocumentWiseMainTab.Items.Add(TabCDNRAItcRev);
            documentWisePanel.Children.Add(tabDocumentWiseMainTab);
            TabDocumentWise = CreateTab("Document Wise", documentWisePanel);
            MainTab.Items.Add(TabDocumentWise);

            // Supplier wise, ITC rejected
            tabSupplierWiseItcRejMainTab = new TabControlExt();
            tabSupplierWiseItcRejMainTab.SelectedIndexChanged += tabSupplierWiseItcRejMainTab_SelectedIndexChanged;
            sfSupplierWiseB2bRej = CreateScheduleGrid();
            TabSupplierWiseB2bItcRej = CreateTab("B2B", sfSupplierWiseB2bRej);
            tabSupplierWiseItcRejMainTab.Items.Add(TabSupplierWiseB2bItcRej);
            sfSupplierWiseB2baRej = CreateScheduleGrid();
            TabSupplierWiseB2baItcRej = CreateTab("B2BA", sfSupplierWiseB2baRej);
            tabSupplierWiseItcRejMainTab.Items.Add(TabSupplierWiseB2baItcRej);
            sfSupplierWiseCdnrRej = CreateScheduleGrid();
            TabSupplierWiseCdnrItcRej = CreateTab("CDNR", sfSupplierWiseCdnrRej);
            tabSupplierWiseItcRejMainTab.Items.Add(TabSupplierWiseCdnrItcRej);
            sfSupplierWiseCdnraRej = CreateScheduleGrid();
            TabSupplierWiseCdnraItcRej = CreateTab("CDNRA", sfSupplierWiseCdnraRej);
            tabSupplierWiseItcRejMainTab.Items.Add(TabSupplierWiseCdnraItcRej);
            sfSupplierWiseIsdRej = CreateScheduleGrid();
            TabSupplierWiseIsdItcRej = CreateTab("ISD", sfSupplierWiseIsdRej);
            tabSupplierWiseItcRejMainTab.Items.Add(TabSupplierWiseIsdItcRej);
            sfSupplierWiseIsdaRej = CreateScheduleGrid();
            TabSupplierWiseIsdaItcRej = CreateTab("ISDA", sfSupplierWiseIsdaRej);
            tabSupplierWiseItcRejMainTab.Items.Add(TabSupplierWiseIsdaItcRej);
            sfSupplierWiseImpgSezRej = CreateScheduleGrid();
            TabSupplierWiseImpgSezItcRej = CreateTab("IMPG SEZ", sfSupplierWiseImpgSezRej);
            tabSupplierWiseItcRejMainTab.Items.Add(TabSupplierWiseImpgSezItcRej);
            sfSupplierWiseEcomRej = CreateScheduleGrid();
            TabSupplierWiseEcomItcRej = CreateTab("ECOM", sfSupplierWiseEcomRej);
            tabSupplierWiseItcRejMainTab.Items.Add(TabSupplierWiseEcomItcRej);
            sfSupplierWiseEcomaRej = CreateScheduleGrid();
            TabSupplierWiseEcomaItcRej = CreateTab("ECOMA", sfSupplierWiseEcomaRej);
            tabSupplierWiseItcRejMainTab.Items.Add(TabSupplierWiseEcomaItcRej);
            sfSupplierWiseB2bItcRevRej = CreateScheduleGrid();
            TabSupplierWiseB2bItcRevRej = CreateTab("B2B ITC Reversal", sfSupplierWiseB2bItcRevRej);
            tabSupplierWiseItcRejMainTab.Items.Add(TabSupplierWiseB2bItcRevRej);
            sfSupplierWiseB2baItcRevRej = CreateScheduleGrid();
            TabSupplierWiseB2baItcRevRej = CreateTab("B2BA ITC Reversal", sfSupplierWiseB2baItcRevRej);
            tabSupplierWiseItcRejMainTab.Items.Add(TabSupplierWiseB2baItcRevRej);
            sfSupplierWiseCdnrIitcRevRej = CreateScheduleGrid();
            TabSupplierWiseCdnrItcRevRej = CreateTab("CDNR ITC Reversal", sfSupplierWiseCdnrIitcRevRej);
            tabSupplierWiseItcRejMainTab.Items.Add(TabSupplierWiseCdnrItcRevRej);
            sfSupplierWiseCdnraItcRevRej = CreateScheduleGrid();
            TabSupplierWiseCdnraItcRevRej = CreateTab("CDNRA ITC Reversal", sfSupplierWiseCdnraItcRevRej);
            tabSupplierWiseItcRejMainTab.Items.Add(TabSupplierWiseCdnraItcRevRej);
            TabSupplierWiseItcRej = CreateTab("Supplier Wise ITC Rejected", tabSupplierWiseItcRejMainTab);
            MainTab.Items.Add(TabSupplierWiseItcRej);

            // Document wise, ITC rejected
            tabDocumentWiseItcRejMainTab = new TabControlExt();
            tabDocumentWiseItcRejMainTab.SelectedIndexChanged += tabDocumentWiseItcRrejMainTab_SelectedIndexChanged;
            sfB2bRej = CreateScheduleGrid();
            TabB2BRej = CreateTab("B2B", sfB2bRej);
            tabDocumentWiseItcRejMainTab.Items.Add(TabB2BRej);
            sfB2baRej = CreateScheduleGrid();
            TabB2BARej = CreateTab("B2BA", sfB2baRej);
            tabDocumentWiseItcRejMainTab.Items.Add(TabB2BARej);
            sfCdnrRej = CreateScheduleGrid();
            TabCDNRRej = CreateTab("CDNR", sfCdnrRej);
            tabDocumentWiseItcRejMainTab.Items.Add(TabCDNRRej);
            sfCdnraRej = CreateScheduleGrid();
            TabCDNRARej = CreateTab("CDNRA", sfCdnraRej);
            tabDocumentWiseItcRejMainTab.Items.Add(TabCDNRARej);
            sfIsdRej = CreateScheduleGrid();
            TabISDRej = CreateTab("ISD", sfIsdRej);
            tabDocumentWiseItcRejMainTab.Items.Add(TabISDRej);
            sfIsdaRej = CreateScheduleGrid();
            TabISDARej = CreateTab("ISDA", sfIsdaRej);
            tabDocumentWiseItcRejMainTab.Items.Add(TabISDARej);
            sfImpgRej = CreateScheduleGrid();
            TabIMPGRej = CreateTab("IMPG", sfImpgRej);
            tabDocumentWiseItcRejMainTab.Items.Add(TabIMPGRej);
            sfImpgSezRej = CreateScheduleGrid();
            TabIMPGSEZRej = CreateTab("IMPG SEZ", sfImpgSezRej);
            tabDocumentWiseItcRejMainTab.Items.Add(TabIMPGSEZRej);
            sfEcomRej = CreateScheduleGrid();
            TabEcomRej = CreateTab("ECOM", sfEcomRej);
            tabDocumentWiseItcRejMainTab.Items.Add(TabEcomRej);
            sfEcomaRej = CreateScheduleGrid();
            TabEcomaRej = CreateTab("ECOMA", sfEcomaRej);
            tabDocumentWiseItcRejMainTab.Items.Add(TabEcomaRej);
            sfB2bItcRevRej = CreateScheduleGrid();
            TabB2BItcRevRej = CreateTab("B2B ITC Reversal", sfB2bItcRevRej);
            tabDocumentWiseItcRejMainTab.Items.Add(TabB2BItcRevRej);
            sfB2baItcRevRej = CreateScheduleGrid();
            TabB2BAItcRevRej = CreateTab("B2BA ITC Reversal", sfB2baItcRevRej);
            tabDocumentWiseItcRejMainTab.Items.Add(TabB2BAItcRevRej);
            sfCdnrItcRevRej = CreateScheduleGrid();
            TabCDNRItcRevRej = CreateTab("CDNR ITC Reversal", sfCdnrItcRevRej);
            tabDocumentWiseItcRejMainTab.Items.Add(TabCDNRItcRevRej);
            sfCdnraItcRevRej = CreateScheduleGrid();
            TabCDNRAItcRevRej = CreateTab("CDNRA ITC Reversal", sfCdnraItcRevRej);
            tabDocumentWiseItcRejMainTab.Items.Add(TabCDNRAItcRevRej);
            TabDocumentWiseItcRej = CreateTab("Document Wise ITC Rejected", tabDocumentWiseItcRejMainTab);
            MainTab.Items.Add(TabDocumentWiseItcRej);

            // Download log
            sfDownloadLog = new SfDataGrid { AllowEditing = false };
            sfDownloadLog.SetBinding(SfDataGrid.ItemsSourceProperty, "DsAPICallingLog");
            MainTab.Items.Add(CreateTab("Download Log", sfDownloadLog));

            System.Windows.Controls.Grid.SetRow(MainTab, 2);
            GSTR2BLayoutRoot.Children.Add(MainTab);

            Content = GSTR2BLayoutRoot;
        }

        /// <summary>
        /// Wires the click handler before returning, so callers only add the item to a menu.
        /// </summary>
        private static System.Windows.Controls.MenuItem CreateMenuItem(string header, RoutedEventHandler onClick)
        {
            var menuItem = new System.Windows.Controls.MenuItem { Header = header };
            // The handler is subscribed once, on the one menu instance shared by all grids, so a
            // click runs it once whichever grid opened the menu.
            menuItem.Click += onClick;
            return menuItem;
        }

        /// <summary>
        /// Used for both the toolbar and the Reset Reconciliation Flag button. Every button gets
        /// the same 2-pixel margin.
        /// </summary>
        private static ButtonAdv CreateToolBarButton(string label, RoutedEventHandler onClick)
        {
            var button = new ButtonAdv { Label = label, Margin = new Thickness(2) };
            button.Click += onClick;
            return button;
        }

        /// <summary>
        /// Accepts any UIElement as content: a data grid, a nested tab control or a dock panel. The
        /// header string is the text shown on the tab.
        /// </summary>
        private static TabItemExt CreateTab(string header, UIElement content)
        {
            return new TabItemExt { Header = header, Content = content };
        }

        /// <summary>
        /// Adds one auto-height row per call and places the caption in column 0 and the box in
        /// column 1. Calls must pass rows 0, 1, 2 in order. A skipped or repeated index puts the
        /// pair on a row that does not match its definition, for example row 3 after only two
        /// calls.
        /// </summary>
        private static void AddDetailRow(System.Windows.Controls.Grid grid, int row, string caption, System.Windows.Controls.TextBox box)
        {
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            // The caption uses the same 2-pixel margin and vertical centring as the period labels,
            // so it lines up with the box beside it.
            var label = new TextBlock { Text = caption, VerticalAlignment = VerticalAlignment.Center, Margin = new Thickness(2) };
            System.Windows.Controls.Grid.SetRow(label, row);
            System.Windows.Controls.Grid.SetColumn(label, 0);
            System.Windows.Controls.Grid.SetRow(box, row);
            System.Windows.Controls.Grid.SetColumn(box, 1);
            grid.Children.Add(label);
            grid.Children.Add(box);
        }

        /// <summary>
        /// All grids share the same ContextMenu instance from Resources, so a change to that menu
        /// shows on every schedule grid. Each grid also routes paste through
        /// SfGrid_GridPasteContent.
        /// </summary>
        private SfDataGrid CreateScheduleGrid()
        {
            // If the resource entry is not a ContextMenu, the as cast yields null instead of
            // throwing and the grid is created with no record menu.
            var grid = new SfDataGrid
            {
                RecordContextMenu = Resources[GridContextMenuKey] as System.Windows.Controls.ContextMenu
            };
            // The same paste handler serves every schedule grid, so it must use its sender to tell
            // which grid received the paste.
            grid.GridPasteContent += SfGrid_GridPasteContent;
            return grid;
        }
    }
}
