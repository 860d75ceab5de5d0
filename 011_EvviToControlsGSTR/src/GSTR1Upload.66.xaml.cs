using GenerateUDIN;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using EvviTo.Controls.Common;
using Newtonsoft.Json;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.Windows.Controls;
using Syncfusion.Windows.Tools.Controls;
using Syncfusion.XlsIO;
using Syncfusion.Data.Extensions;
using Syncfusion.UI.Xaml.Grid.Helpers;
using Syncfusion.Windows.Shared;

namespace EvviTo.Controls.GSTR {
    public partial class GSTR1Upload : ApiUCBase, System.Windows.Markup.IComponentConnector {
        [System.Diagnostics.DebuggerNonUserCode()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            case 1:
            this.Loaded += new System.Windows.RoutedEventHandler(this.ApiUCBase_Loaded);
            return;
            case 2:
            ((System.Windows.Controls.MenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.OnPreviewSheetClick);
            return;
            case 3:
            ((System.Windows.Controls.MenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.OnExportToPDFClick);
            return;
            case 4:
            ((System.Windows.Controls.MenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.OnExportToExcelClick);
            return;
            case 5:
            ((System.Windows.Controls.MenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.OnOverwriteSavedDataForMismatchForSelectedRowClick);
            return;
            case 6:
            ((System.Windows.Controls.MenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.OnPreviewSheetClick);
            return;
            case 7:
            ((System.Windows.Controls.MenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.OnExportToPDFClick);
            return;
            case 8:
            ((System.Windows.Controls.MenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.OnExportToExcelClick);
            return;
            case 9:
            ((System.Windows.Controls.MenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.AddSelectedRecordToSavedData);
            return;
            case 10:
            ((System.Windows.Controls.MenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.OnPreviewSheetClick);
            return;
            case 11:
            ((System.Windows.Controls.MenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.OnExportToPDFClick);
            return;
            case 12:
            ((System.Windows.Controls.MenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.OnExportToExcelClick);
            return;
            case 13:
            ((System.Windows.Controls.MenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.OnDeleteClick);
            return;
            case 14:
            ((System.Windows.Controls.MenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.OnDeleteAllRowsClick);
            return;
            case 15:
            ((System.Windows.Controls.MenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.OnPreviewSheetClick);
            return;
            case 16:
            ((System.Windows.Controls.MenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.OnExportToPDFClick);
            return;
            case 17:
            ((System.Windows.Controls.MenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.OnExportToExcelClick);
            return;
            case 18:
            ((System.Windows.Controls.MenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.GetNameFromGSTINForSelectedRow);
            return;
            case 19:
            ((System.Windows.Controls.MenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.OnDeleteClick);
            return;
            case 20:
            ((System.Windows.Controls.MenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.MarkAsDeleted);
            return;
            case 21:
            ((System.Windows.Controls.MenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.OnDeleteAllRowsClick);
            return;
            case 22:
            ((System.Windows.Controls.MenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.OnPreviewSheetClick);
            return;
            case 23:
            ((System.Windows.Controls.MenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.OnExportToPDFClick);
            return;
            case 24:
            ((System.Windows.Controls.MenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.OnExportToExcelClick);
            return;
            case 25:
            ((System.Windows.Controls.MenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.OnMarkRecordUploadedClick);
            return;
            case 26:
            ((System.Windows.Controls.MenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.OnUnmarkRecordUploadedClick);
            return;
            case 27:
            this.GSTR1LayoutRoot = ((System.Windows.Controls.Grid)(target));
            return;
            case 28:
            this.docTopPanel = ((System.Windows.Controls.DockPanel)(target));
            return;
            case 29:
            this.cboYear = ((System.Windows.Controls.ComboBox)(target));
            
            #line 131 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.cboYear.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.FYSelectionChanged);
            
            #line default
            #line hidden
            return;
            case 30:
            
            #line 147 "..\..\..\GSTR\GSTR1Upload.xaml"
            ((Syncfusion.Windows.Tools.Controls.ButtonAdv)(target)).Click += new System.Windows.RoutedEventHandler(this.btnRefreshData_Click);
            
            #line default
            #line hidden
            return;
            case 31:
            this.cboMonth = ((System.Windows.Controls.ComboBox)(target));
            
            #line 153 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.cboMonth.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.MonthSelectionChanged);
            
            #line default
            #line hidden
            return;
            case 32:
            this.cboViewMode = ((Syncfusion.Windows.Tools.Controls.ComboBoxAdv)(target));
            
            #line 158 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.cboViewMode.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.ViewModeSelectionChanged);
            
            #line default
            #line hidden
            return;
            case 33:
            this.cboSignName = ((System.Windows.Controls.ComboBox)(target));
            
            #line 168 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.cboSignName.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.PANFromName_SelectionChanged);
            
            #line default
            #line hidden
            return;
            case 34:
            this.txtSignID = ((System.Windows.Controls.TextBox)(target));
            return;
            case 35:
            this.btnReset = ((Syncfusion.Windows.Tools.Controls.ButtonAdv)(target));
            
            #line 183 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.btnReset.Click += new System.Windows.RoutedEventHandler(this.btnReset_Click);
            
            #line default
            #line hidden
            return;
            case 36:
            this.btnGetEVCOTP = ((Syncfusion.Windows.Tools.Controls.ButtonAdv)(target));
            
            #line 186 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.btnGetEVCOTP.Click += new System.Windows.RoutedEventHandler(this.btnGetEVCOTP_Click);
            
            #line default
            #line hidden
            return;
            case 37:
            this.txtEVCOTP = ((System.Windows.Controls.TextBox)(target));
            return;
            case 38:
            this.txtAckNo = ((System.Windows.Controls.TextBox)(target));
            return;
            case 39:
            
            #line 193 "..\..\..\GSTR\GSTR1Upload.xaml"
            ((Syncfusion.Windows.Tools.Controls.ButtonAdv)(target)).Click += new System.Windows.RoutedEventHandler(this.btnLoad_Click);
            
            #line default
            #line hidden
            return;
            case 40:
            this.btnSave = ((Syncfusion.Windows.Tools.Controls.ButtonAdv)(target));
            
            #line 196 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.btnSave.Click += new System.Windows.RoutedEventHandler(this.btnSave_Click);
            
            #line default
            #line hidden
            return;
            case 41:
            
            #line 199 "..\..\..\GSTR\GSTR1Upload.xaml"
            ((Syncfusion.Windows.Tools.Controls.DropDownButtonAdv)(target)).DropDownClosed += new System.Windows.RoutedEventHandler(this.btnGenerateGSTR1JSon_DropDownClosed);
            
            #line default
            #line hidden
            return;
            case 42:
            
            #line 211 "..\..\..\GSTR\GSTR1Upload.xaml"
            ((Syncfusion.Windows.Tools.Controls.CheckListBoxItem)(target)).Selected += new System.Windows.RoutedEventHandler(this.CheckListBoxItem_Selected);
            
            #line default
            #line hidden
            
            #line 211 "..\..\..\GSTR\GSTR1Upload.xaml"
            ((Syncfusion.Windows.Tools.Controls.CheckListBoxItem)(target)).Unselected += new System.Windows.RoutedEventHandler(this.CheckListBoxItem_Unselected);
            
            #line default
            #line hidden
            return;
            case 43:
            this.btnImportJson = ((Syncfusion.Windows.Tools.Controls.ButtonAdv)(target));
            
            #line 214 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.btnImportJson.Click += new System.Windows.RoutedEventHandler(this.btnImportJson_Click);
            
            #line default
            #line hidden
            return;
            case 44:
            this.btnReconcile = ((Syncfusion.Windows.Tools.Controls.ButtonAdv)(target));
            
            #line 232 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.btnReconcile.Click += new System.Windows.RoutedEventHandler(this.btnReconcile_Click);
            
            #line default
            #line hidden
            return;
            case 45:
            
            #line 235 "..\..\..\GSTR\GSTR1Upload.xaml"
            ((Syncfusion.Windows.Tools.Controls.DropDownButtonAdv)(target)).DropDownClosed += new System.Windows.RoutedEventHandler(this.btnMarkAsUploaded_DropDownClosed);
            
            #line default
            #line hidden
            return;
            case 46:
            
            #line 241 "..\..\..\GSTR\GSTR1Upload.xaml"
            ((Syncfusion.Windows.Tools.Controls.CheckListBoxItem)(target)).Selected += new System.Windows.RoutedEventHandler(this.CheckListBoxItem_Selected);
            
            #line default
            #line hidden
            
            #line 241 "..\..\..\GSTR\GSTR1Upload.xaml"
            ((Syncfusion.Windows.Tools.Controls.CheckListBoxItem)(target)).Unselected += new System.Windows.RoutedEventHandler(this.CheckListBoxItem_Unselected);
            
            #line default
            #line hidden
            return;
            case 47:
            
            #line 244 "..\..\..\GSTR\GSTR1Upload.xaml"
            ((Syncfusion.Windows.Tools.Controls.DropDownButtonAdv)(target)).DropDownClosed += new System.Windows.RoutedEventHandler(this.btnUnmarkAsUploaded_DropDownClosed);
            
            #line default
            #line hidden
            return;
            case 48:
            
            #line 250 "..\..\..\GSTR\GSTR1Upload.xaml"
            ((Syncfusion.Windows.Tools.Controls.CheckListBoxItem)(target)).Selected += new System.Windows.RoutedEventHandler(this.CheckListBoxItem_Selected);
            
            #line default
            #line hidden
            
            #line 250 "..\..\..\GSTR\GSTR1Upload.xaml"
            ((Syncfusion.Windows.Tools.Controls.CheckListBoxItem)(target)).Unselected += new System.Windows.RoutedEventHandler(this.CheckListBoxItem_Unselected);
            
            #line default
            #line hidden
            return;
            case 49:
            this.btnGetNameFromGSTIN = ((Syncfusion.Windows.Tools.Controls.ButtonAdv)(target));
            
            #line 263 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.btnGetNameFromGSTIN.Click += new System.Windows.RoutedEventHandler(this.btnGetNameFromGSTIN_Click);
            
            #line default
            #line hidden
            return;
            case 50:
            this.btnImportErrorFile = ((Syncfusion.Windows.Tools.Controls.ButtonAdv)(target));
            
            #line 269 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.btnImportErrorFile.Click += new System.Windows.RoutedEventHandler(this.btnImportError_Click);
            
            #line default
            #line hidden
            return;
            case 51:
            this.btnValidate = ((Syncfusion.Windows.Tools.Controls.ButtonAdv)(target));
            
            #line 282 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.btnValidate.Click += new System.Windows.RoutedEventHandler(this.btnValidate_Click);
            
            #line default
            #line hidden
            return;
            case 52:
            this.btnValidateGSTIN = ((Syncfusion.Windows.Tools.Controls.ButtonAdv)(target));
            
            #line 285 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.btnValidateGSTIN.Click += new System.Windows.RoutedEventHandler(this.btnValidateGSTIN_Click);
            
            #line default
            #line hidden
            return;
            case 53:
            this.btnUpload = ((Syncfusion.Windows.Tools.Controls.DropDownButtonAdv)(target));
            
            #line 305 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.btnUpload.DropDownClosed += new System.Windows.RoutedEventHandler(this.btnUploadGSTR1_DropDownClosed);
            
            #line default
            #line hidden
            return;
            case 54:
            
            #line 311 "..\..\..\GSTR\GSTR1Upload.xaml"
            ((Syncfusion.Windows.Tools.Controls.CheckListBoxItem)(target)).Selected += new System.Windows.RoutedEventHandler(this.CheckListBoxItem_Selected);
            
            #line default
            #line hidden
            
            #line 311 "..\..\..\GSTR\GSTR1Upload.xaml"
            ((Syncfusion.Windows.Tools.Controls.CheckListBoxItem)(target)).Unselected += new System.Windows.RoutedEventHandler(this.CheckListBoxItem_Unselected);
            
            #line default
            #line hidden
            return;
            case 55:
            
            #line 314 "..\..\..\GSTR\GSTR1Upload.xaml"
            ((Syncfusion.Windows.Tools.Controls.DropDownButtonAdv)(target)).DropDownClosed += new System.Windows.RoutedEventHandler(this.DownloadData_DropDownClosed);
            
            #line default
            #line hidden
            return;
            case 56:
            this.chkIsNil = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 57:
            this.btnProceedToFile = ((Syncfusion.Windows.Tools.Controls.ButtonAdv)(target));
            
            #line 342 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.btnProceedToFile.Click += new System.Windows.RoutedEventHandler(this.btnProceedToFile_Click);
            
            #line default
            #line hidden
            return;
            case 58:
            this.imgValidateHSNSummary = ((System.Windows.Controls.Image)(target));
            return;
            case 59:
            this.btnGetGSTR1FileSummary = ((Syncfusion.Windows.Tools.Controls.ButtonAdv)(target));
            
            #line 363 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.btnGetGSTR1FileSummary.Click += new System.Windows.RoutedEventHandler(this.btnDownloadData_Click);
            
            #line default
            #line hidden
            return;
            case 60:
            this.btnViewGSTNSummaryPDF = ((Syncfusion.Windows.Tools.Controls.ButtonAdv)(target));
            
            #line 367 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.btnViewGSTNSummaryPDF.Click += new System.Windows.RoutedEventHandler(this.btnViewGSTNSummaryPDF_Click);
            
            #line default
            #line hidden
            return;
            case 61:
            this.cboSignType = ((System.Windows.Controls.ComboBox)(target));
            return;
            case 62:
            this.btnFileGSTR1 = ((Syncfusion.Windows.Tools.Controls.ButtonAdv)(target));
            
            #line 380 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.btnFileGSTR1.Click += new System.Windows.RoutedEventHandler(this.btnGSTR1Return_Click);
            
            #line default
            #line hidden
            return;
            case 63:
            this.btnSendWhatsApp = ((System.Windows.Controls.Button)(target));
            
            #line 383 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.btnSendWhatsApp.Click += new System.Windows.RoutedEventHandler(this.btnSendWhatsApp_Click);
            
            #line default
            #line hidden
            return;
            case 64:
            this.txtNote = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 65:
            this.prgBar = ((ProgressControl)(target));
            return;
            case 66:
            this.MainTab = ((Syncfusion.Windows.Tools.Controls.TabControlExt)(target));
            
            #line 396 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.MainTab.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.MainTab_SelectionChanged);
            
            #line default
            #line hidden
            return;
            case 67:
            this.tabSummary = ((Syncfusion.Windows.Tools.Controls.TabItemExt)(target));
            return;
            case 68:
            this.chkIncludeRCMRecord = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 69:
            this.chkDataScheduleOnly = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 70:
            this.chkIncludeRejectPending = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 71:
            this.btnRefreshSummary = ((System.Windows.Controls.Button)(target));
            
            #line 416 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.btnRefreshSummary.Click += new System.Windows.RoutedEventHandler(this.btnRefreshSummary_Click);
            
            #line default
            #line hidden
            return;
            case 72:
            this.sfSummary = ((Syncfusion.UI.Xaml.Grid.SfDataGrid)(target));
            
            #line 456 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfSummary.QueryCoveredRange += new System.EventHandler<Syncfusion.UI.Xaml.Grid.GridQueryCoveredRangeEventArgs>(this.sfSummary_QueryCoveredRange);
            
            #line default
            #line hidden
            return;
            case 73:
            this.sfTokenDetail = ((Syncfusion.UI.Xaml.Grid.SfDataGrid)(target));
            
            #line 466 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfTokenDetail.RowValidated += new System.EventHandler<Syncfusion.UI.Xaml.Grid.RowValidatedEventArgs>(this.Schedule_RowValidated);
            
            #line default
            #line hidden
            
            #line 466 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfTokenDetail.CurrentCellBeginEdit += new System.EventHandler<Syncfusion.UI.Xaml.Grid.CurrentCellBeginEditEventArgs>(this.CurrentCellBeginEditEvent);
            
            #line default
            #line hidden
            return;
            case 75:
            this.btnCheckReturnStatus = ((Syncfusion.Windows.Tools.Controls.ButtonAdv)(target));
            
            #line 473 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.btnCheckReturnStatus.Click += new System.Windows.RoutedEventHandler(this.btnCheckReturnStatus_Click);
            
            #line default
            #line hidden
            return;
            case 76:
            this.sfReturnStatus = ((Syncfusion.UI.Xaml.Grid.SfDataGrid)(target));
            
            #line 520 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfReturnStatus.RowValidated += new System.EventHandler<Syncfusion.UI.Xaml.Grid.RowValidatedEventArgs>(this.Schedule_RowValidated);
            
            #line default
            #line hidden
            
            #line 520 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfReturnStatus.CurrentCellBeginEdit += new System.EventHandler<Syncfusion.UI.Xaml.Grid.CurrentCellBeginEditEventArgs>(this.CurrentCellBeginEditEvent);
            
            #line default
            #line hidden
            return;
            case 77:
            this.txtGSTIN = ((System.Windows.Controls.TextBox)(target));
            return;
            case 78:
            this.txtLegalName = ((System.Windows.Controls.TextBox)(target));
            return;
            case 79:
            this.txtTradeName = ((System.Windows.Controls.TextBox)(target));
            return;
            case 80:
            this.txtAgrTurnover = ((Syncfusion.Windows.Shared.CurrencyTextBox)(target));
            return;
            case 81:
            this.txtCurrAgrTurnover = ((Syncfusion.Windows.Shared.CurrencyTextBox)(target));
            return;
            case 82:
            this.chkShowSezTransactionInZeroRated = ((System.Windows.Controls.CheckBox)(target));
            
            #line 678 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.chkShowSezTransactionInZeroRated.Click += new System.Windows.RoutedEventHandler(this.chkShowSezTransactionInZeroRated_Click);
            
            #line default
            #line hidden
            return;
            case 83:
            this.txtGSTR1OutTaxableValue = ((System.Windows.Controls.TextBox)(target));
            return;
            case 84:
            this.txtGSTR1OutIGSTAmt = ((System.Windows.Controls.TextBox)(target));
            return;
            case 85:
            this.txtGSTR1OutCGSTAmt = ((System.Windows.Controls.TextBox)(target));
            return;
            case 86:
            this.txtGSTR1OutSGSTAmt = ((System.Windows.Controls.TextBox)(target));
            return;
            case 87:
            this.txtGSTR1OutInvCessAmt = ((System.Windows.Controls.TextBox)(target));
            return;
            case 88:
            this.txtGSTR1ZeroTaxableValue = ((System.Windows.Controls.TextBox)(target));
            return;
            case 89:
            this.txtGSTR1ZeroIGSTAmt = ((System.Windows.Controls.TextBox)(target));
            return;
            case 90:
            this.txtGSTR1ZeroInvCessAmt = ((System.Windows.Controls.TextBox)(target));
            return;
            case 91:
            this.txtGSTR1NilTaxableValue = ((System.Windows.Controls.TextBox)(target));
            return;
            case 92:
            this.txtGSTR1NonGSTTaxableValue = ((System.Windows.Controls.TextBox)(target));
            return;
            case 93:
            this.txtGSTR3BOutTaxableValue = ((System.Windows.Controls.TextBox)(target));
            return;
            case 94:
            this.txtGSTR3BOutIGSTAmt = ((System.Windows.Controls.TextBox)(target));
            return;
            case 95:
            this.txtGSTR3BOutCGSTAmt = ((System.Windows.Controls.TextBox)(target));
            return;
            case 96:
            this.txtGSTR3BOutSGSTAmt = ((System.Windows.Controls.TextBox)(target));
            return;
            case 97:
            this.txtGSTR3BOutInvCessAmt = ((System.Windows.Controls.TextBox)(target));
            return;
            case 98:
            this.txtGSTR3BZeroTaxableValue = ((System.Windows.Controls.TextBox)(target));
            return;
            case 99:
            this.txtGSTR3BZeroIGSTAmt = ((System.Windows.Controls.TextBox)(target));
            return;
            case 100:
            this.txtGSTR3BZeroInvCessAmt = ((System.Windows.Controls.TextBox)(target));
            return;
            case 101:
            this.txtGSTR3BNilTaxableValue = ((System.Windows.Controls.TextBox)(target));
            return;
            case 102:
            this.txtGSTR3BNonGSTTaxableValue = ((System.Windows.Controls.TextBox)(target));
            return;
            case 103:
            this.TabB2BOrB2BA = ((Syncfusion.Windows.Tools.Controls.TabItemExt)(target));
            return;
            case 104:
            this.TabB2BOrB2BAMain = ((Syncfusion.Windows.Tools.Controls.TabControlExt)(target));
            return;
            case 105:
            this.TabB2B = ((Syncfusion.Windows.Tools.Controls.TabItemExt)(target));
            return;
            case 106:
            this.btnB2BErrorRecord = ((System.Windows.Controls.Button)(target));
            
            #line 948 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.btnB2BErrorRecord.Click += new System.Windows.RoutedEventHandler(this.btnB2BErrorRecord_Click);
            
            #line default
            #line hidden
            return;
            case 107:
            this.btnB2BAllRecord = ((System.Windows.Controls.Button)(target));
            
            #line 951 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.btnB2BAllRecord.Click += new System.Windows.RoutedEventHandler(this.btnB2BAllRecord_Click);
            
            #line default
            #line hidden
            return;
            case 108:
            this.sfb2binv = ((Syncfusion.UI.Xaml.Grid.SfDataGrid)(target));
            
            #line 1026 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfb2binv.RowValidated += new System.EventHandler<Syncfusion.UI.Xaml.Grid.RowValidatedEventArgs>(this.Schedule_RowValidated);
            
            #line default
            #line hidden
            
            #line 1026 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfb2binv.GridPasteContent += new System.EventHandler<Syncfusion.UI.Xaml.Grid.GridCopyPasteEventArgs>(this.SfGrid_GridPasteContent);
            
            #line default
            #line hidden
            
            #line 1026 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfb2binv.CurrentCellBeginEdit += new System.EventHandler<Syncfusion.UI.Xaml.Grid.CurrentCellBeginEditEventArgs>(this.CurrentCellBeginEditEvent);
            
            #line default
            #line hidden
            
            #line 1026 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfb2binv.CurrentCellEndEdit += new System.EventHandler<Syncfusion.UI.Xaml.Grid.CurrentCellEndEditEventArgs>(this.CurrentCellEndEditB2BEvent);
            
            #line default
            #line hidden
            
            #line 1026 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfb2binv.AddNewRowInitiating += new System.EventHandler<Syncfusion.UI.Xaml.Grid.AddNewRowInitiatingEventArgs>(this.AddNewRowInChildGrid);
            
            #line default
            #line hidden
            
            #line 1026 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfb2binv.AddHandler(System.Windows.Input.Keyboard.KeyDownEvent, new System.Windows.Input.KeyEventHandler(this.GridKeyDownEvent));
            
            #line default
            #line hidden
            
            #line 1026 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfb2binv.CurrentCellActivated += new System.EventHandler<Syncfusion.UI.Xaml.Grid.CurrentCellActivatedEventArgs>(this.AddRowOnKeyDown);
            
            #line default
            #line hidden
            
            #line 1026 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfb2binv.ItemsSourceChanged += new System.EventHandler<Syncfusion.UI.Xaml.Grid.GridItemsSourceChangedEventArgs>(this.Grid_ItemsSourceChanged);
            
            #line default
            #line hidden
            return;
            case 109:
            this.TabB2BA = ((Syncfusion.Windows.Tools.Controls.TabItemExt)(target));
            return;
            case 110:
            this.btnB2BAErrorRecord = ((System.Windows.Controls.Button)(target));
            
            #line 1087 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.btnB2BAErrorRecord.Click += new System.Windows.RoutedEventHandler(this.btnB2BErrorRecord_Click);
            
            #line default
            #line hidden
            return;
            case 111:
            this.btnB2BAAllRecord = ((System.Windows.Controls.Button)(target));
            
            #line 1090 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.btnB2BAAllRecord.Click += new System.Windows.RoutedEventHandler(this.btnB2BAllRecord_Click);
            
            #line default
            #line hidden
            return;
            case 112:
            this.sfb2bainv = ((Syncfusion.UI.Xaml.Grid.SfDataGrid)(target));
            
            #line 1168 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfb2bainv.RowValidated += new System.EventHandler<Syncfusion.UI.Xaml.Grid.RowValidatedEventArgs>(this.Schedule_RowValidated);
            
            #line default
            #line hidden
            
            #line 1168 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfb2bainv.GridPasteContent += new System.EventHandler<Syncfusion.UI.Xaml.Grid.GridCopyPasteEventArgs>(this.SfGrid_GridPasteContent);
            
            #line default
            #line hidden
            
            #line 1168 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfb2bainv.CurrentCellBeginEdit += new System.EventHandler<Syncfusion.UI.Xaml.Grid.CurrentCellBeginEditEventArgs>(this.CurrentCellBeginEditEvent);
            
            #line default
            #line hidden
            
            #line 1168 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfb2bainv.CurrentCellEndEdit += new System.EventHandler<Syncfusion.UI.Xaml.Grid.CurrentCellEndEditEventArgs>(this.CurrentCellEndEditB2BAEvent);
            
            #line default
            #line hidden
            
            #line 1168 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfb2bainv.AddNewRowInitiating += new System.EventHandler<Syncfusion.UI.Xaml.Grid.AddNewRowInitiatingEventArgs>(this.AddNewRowInChildGrid);
            
            #line default
            #line hidden
            
            #line 1168 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfb2bainv.AddHandler(System.Windows.Input.Keyboard.KeyDownEvent, new System.Windows.Input.KeyEventHandler(this.GridKeyDownEvent));
            
            #line default
            #line hidden
            
            #line 1168 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfb2bainv.CurrentCellActivated += new System.EventHandler<Syncfusion.UI.Xaml.Grid.CurrentCellActivatedEventArgs>(this.AddRowOnKeyDown);
            
            #line default
            #line hidden
            
            #line 1168 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfb2bainv.ItemsSourceChanged += new System.EventHandler<Syncfusion.UI.Xaml.Grid.GridItemsSourceChangedEventArgs>(this.Grid_ItemsSourceChanged);
            
            #line default
            #line hidden
            return;
            case 113:
            this.TabB2CLOrB2CLA = ((Syncfusion.Windows.Tools.Controls.TabItemExt)(target));
            return;
            case 114:
            this.TabB2CLOrB2CLAMain = ((Syncfusion.Windows.Tools.Controls.TabControlExt)(target));
            return;
            case 115:
            this.TabB2CL = ((Syncfusion.Windows.Tools.Controls.TabItemExt)(target));
            return;
            case 116:
            this.btnB2CLErrorRecord = ((System.Windows.Controls.Button)(target));
            
            #line 1238 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.btnB2CLErrorRecord.Click += new System.Windows.RoutedEventHandler(this.btnB2CLErrorRecord_Click);
            
            #line default
            #line hidden
            return;
            case 117:
            this.btnB2CLAllRecord = ((System.Windows.Controls.Button)(target));
            
            #line 1241 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.btnB2CLAllRecord.Click += new System.Windows.RoutedEventHandler(this.btnB2CLAllRecord_Click);
            
            #line default
            #line hidden
            return;
            case 118:
            this.sfb2clinv = ((Syncfusion.UI.Xaml.Grid.SfDataGrid)(target));
            
            #line 1319 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfb2clinv.RowValidated += new System.EventHandler<Syncfusion.UI.Xaml.Grid.RowValidatedEventArgs>(this.Schedule_RowValidated);
            
            #line default
            #line hidden
            
            #line 1319 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfb2clinv.CurrentCellBeginEdit += new System.EventHandler<Syncfusion.UI.Xaml.Grid.CurrentCellBeginEditEventArgs>(this.CurrentCellBeginEditEvent);
            
            #line default
            #line hidden
            
            #line 1319 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfb2clinv.AddNewRowInitiating += new System.EventHandler<Syncfusion.UI.Xaml.Grid.AddNewRowInitiatingEventArgs>(this.AddNewRowInChildGrid);
            
            #line default
            #line hidden
            
            #line 1319 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfb2clinv.GridPasteContent += new System.EventHandler<Syncfusion.UI.Xaml.Grid.GridCopyPasteEventArgs>(this.SfGrid_GridPasteContent);
            
            #line default
            #line hidden
            
            #line 1319 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfb2clinv.AddHandler(System.Windows.Input.Keyboard.KeyDownEvent, new System.Windows.Input.KeyEventHandler(this.GridKeyDownEvent));
            
            #line default
            #line hidden
            
            #line 1319 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfb2clinv.CurrentCellActivated += new System.EventHandler<Syncfusion.UI.Xaml.Grid.CurrentCellActivatedEventArgs>(this.AddRowOnKeyDown);
            
            #line default
            #line hidden
            
            #line 1319 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfb2clinv.CurrentCellEndEdit += new System.EventHandler<Syncfusion.UI.Xaml.Grid.CurrentCellEndEditEventArgs>(this.CurrentCellEndEditB2CLEvent);
            
            #line default
            #line hidden
            
            #line 1319 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfb2clinv.ItemsSourceChanged += new System.EventHandler<Syncfusion.UI.Xaml.Grid.GridItemsSourceChangedEventArgs>(this.Grid_ItemsSourceChanged);
            
            #line default
            #line hidden
            return;
            case 119:
            this.TabB2CLA = ((Syncfusion.Windows.Tools.Controls.TabItemExt)(target));
            return;
            case 120:
            this.btnB2CLAErrorRecord = ((System.Windows.Controls.Button)(target));
            
            #line 1378 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.btnB2CLAErrorRecord.Click += new System.Windows.RoutedEventHandler(this.btnB2CLErrorRecord_Click);
            
            #line default
            #line hidden
            return;
            case 121:
            this.btnB2CLAAllRecord = ((System.Windows.Controls.Button)(target));
            
            #line 1381 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.btnB2CLAAllRecord.Click += new System.Windows.RoutedEventHandler(this.btnB2CLAllRecord_Click);
            
            #line default
            #line hidden
            return;
            case 122:
            this.sfb2clainv = ((Syncfusion.UI.Xaml.Grid.SfDataGrid)(target));
            
            #line 1459 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfb2clainv.RowValidated += new System.EventHandler<Syncfusion.UI.Xaml.Grid.RowValidatedEventArgs>(this.Schedule_RowValidated);
            
            #line default
            #line hidden
            
            #line 1459 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfb2clainv.CurrentCellBeginEdit += new System.EventHandler<Syncfusion.UI.Xaml.Grid.CurrentCellBeginEditEventArgs>(this.CurrentCellBeginEditEvent);
            
            #line default
            #line hidden
            
            #line 1459 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfb2clainv.AddNewRowInitiating += new System.EventHandler<Syncfusion.UI.Xaml.Grid.AddNewRowInitiatingEventArgs>(this.AddNewRowInChildGrid);
            
            #line default
            #line hidden
            
            #line 1459 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfb2clainv.GridPasteContent += new System.EventHandler<Syncfusion.UI.Xaml.Grid.GridCopyPasteEventArgs>(this.SfGrid_GridPasteContent);
            
            #line default
            #line hidden
            
            #line 1459 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfb2clainv.AddHandler(System.Windows.Input.Keyboard.KeyDownEvent, new System.Windows.Input.KeyEventHandler(this.GridKeyDownEvent));
            
            #line default
            #line hidden
            
            #line 1459 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfb2clainv.CurrentCellActivated += new System.EventHandler<Syncfusion.UI.Xaml.Grid.CurrentCellActivatedEventArgs>(this.AddRowOnKeyDown);
            
            #line default
            #line hidden
            
            #line 1459 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfb2clainv.CurrentCellEndEdit += new System.EventHandler<Syncfusion.UI.Xaml.Grid.CurrentCellEndEditEventArgs>(this.CurrentCellEndEditB2CLAEvent);
            
            #line default
            #line hidden
            
            #line 1459 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfb2clainv.ItemsSourceChanged += new System.EventHandler<Syncfusion.UI.Xaml.Grid.GridItemsSourceChangedEventArgs>(this.Grid_ItemsSourceChanged);
            
            #line default
            #line hidden
            return;
            case 123:
            this.TabExportOrExport_A = ((Syncfusion.Windows.Tools.Controls.TabItemExt)(target));
            return;
            case 124:
            this.TabExportOrExport_AMain = ((Syncfusion.Windows.Tools.Controls.TabControlExt)(target));
            return;
            case 125:
            this.TabExport = ((Syncfusion.Windows.Tools.Controls.TabItemExt)(target));
            return;
            case 126:
            this.btnExportErrorRecord = ((System.Windows.Controls.Button)(target));
            
            #line 1516 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.btnExportErrorRecord.Click += new System.Windows.RoutedEventHandler(this.btnExportErrorRecord_Click);
            
            #line default
            #line hidden
            return;
            case 127:
            this.btnExportAllRecord = ((System.Windows.Controls.Button)(target));
            
            #line 1519 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.btnExportAllRecord.Click += new System.Windows.RoutedEventHandler(this.btnExportAllRecord_Click);
            
            #line default
            #line hidden
            return;
            case 128:
            this.sfexpinv = ((Syncfusion.UI.Xaml.Grid.SfDataGrid)(target));
            
            #line 1598 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfexpinv.RowValidated += new System.EventHandler<Syncfusion.UI.Xaml.Grid.RowValidatedEventArgs>(this.Schedule_RowValidated);
            
            #line default
            #line hidden
            
            #line 1598 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfexpinv.CurrentCellBeginEdit += new System.EventHandler<Syncfusion.UI.Xaml.Grid.CurrentCellBeginEditEventArgs>(this.CurrentCellBeginEditEvent);
            
            #line default
            #line hidden
            
            #line 1598 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfexpinv.AddNewRowInitiating += new System.EventHandler<Syncfusion.UI.Xaml.Grid.AddNewRowInitiatingEventArgs>(this.AddNewRowInChildGrid);
            
            #line default
            #line hidden
            
            #line 1598 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfexpinv.GridPasteContent += new System.EventHandler<Syncfusion.UI.Xaml.Grid.GridCopyPasteEventArgs>(this.SfGrid_GridPasteContent);
            
            #line default
            #line hidden
            
            #line 1598 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfexpinv.AddHandler(System.Windows.Input.Keyboard.KeyDownEvent, new System.Windows.Input.KeyEventHandler(this.GridKeyDownEvent));
            
            #line default
            #line hidden
            
            #line 1598 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfexpinv.CurrentCellActivated += new System.EventHandler<Syncfusion.UI.Xaml.Grid.CurrentCellActivatedEventArgs>(this.AddRowOnKeyDown);
            
            #line default
            #line hidden
            
            #line 1598 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfexpinv.CurrentCellEndEdit += new System.EventHandler<Syncfusion.UI.Xaml.Grid.CurrentCellEndEditEventArgs>(this.CurrentCellEndEditExportEvent);
            
            #line default
            #line hidden
            
            #line 1598 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfexpinv.ItemsSourceChanged += new System.EventHandler<Syncfusion.UI.Xaml.Grid.GridItemsSourceChangedEventArgs>(this.Grid_ItemsSourceChanged);
            
            #line default
            #line hidden
            return;
            case 129:
            this.TabExport_A = ((Syncfusion.Windows.Tools.Controls.TabItemExt)(target));
            return;
            case 130:
            this.btnExportAErrorRecord = ((System.Windows.Controls.Button)(target));
            
            #line 1656 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.btnExportAErrorRecord.Click += new System.Windows.RoutedEventHandler(this.btnExportErrorRecord_Click);
            
            #line default
            #line hidden
            return;
            case 131:
            this.btnExportAAllRecord = ((System.Windows.Controls.Button)(target));
            
            #line 1659 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.btnExportAAllRecord.Click += new System.Windows.RoutedEventHandler(this.btnExportAllRecord_Click);
            
            #line default
            #line hidden
            return;
            case 132:
            this.sfexpainv = ((Syncfusion.UI.Xaml.Grid.SfDataGrid)(target));
            
            #line 1737 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfexpainv.RowValidated += new System.EventHandler<Syncfusion.UI.Xaml.Grid.RowValidatedEventArgs>(this.Schedule_RowValidated);
            
            #line default
            #line hidden
            
            #line 1737 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfexpainv.CurrentCellBeginEdit += new System.EventHandler<Syncfusion.UI.Xaml.Grid.CurrentCellBeginEditEventArgs>(this.CurrentCellBeginEditEvent);
            
            #line default
            #line hidden
            
            #line 1737 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfexpainv.AddNewRowInitiating += new System.EventHandler<Syncfusion.UI.Xaml.Grid.AddNewRowInitiatingEventArgs>(this.AddNewRowInChildGrid);
            
            #line default
            #line hidden
            
            #line 1737 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfexpainv.GridPasteContent += new System.EventHandler<Syncfusion.UI.Xaml.Grid.GridCopyPasteEventArgs>(this.SfGrid_GridPasteContent);
            
            #line default
            #line hidden
            
            #line 1737 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfexpainv.AddHandler(System.Windows.Input.Keyboard.KeyDownEvent, new System.Windows.Input.KeyEventHandler(this.GridKeyDownEvent));
            
            #line default
            #line hidden
            
            #line 1737 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfexpainv.CurrentCellActivated += new System.EventHandler<Syncfusion.UI.Xaml.Grid.CurrentCellActivatedEventArgs>(this.AddRowOnKeyDown);
            
            #line default
            #line hidden
            
            #line 1737 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfexpainv.CurrentCellEndEdit += new System.EventHandler<Syncfusion.UI.Xaml.Grid.CurrentCellEndEditEventArgs>(this.CurrentCellEndEditExportAEvent);
            
            #line default
            #line hidden
            
            #line 1737 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfexpainv.ItemsSourceChanged += new System.EventHandler<Syncfusion.UI.Xaml.Grid.GridItemsSourceChangedEventArgs>(this.Grid_ItemsSourceChanged);
            
            #line default
            #line hidden
            return;
            case 133:
            this.TabB2CSOrB2CSA = ((Syncfusion.Windows.Tools.Controls.TabItemExt)(target));
            return;
            case 134:
            this.TabB2CSOrB2CSAMain = ((Syncfusion.Windows.Tools.Controls.TabControlExt)(target));
            return;
            case 135:
            this.TabB2CS = ((Syncfusion.Windows.Tools.Controls.TabItemExt)(target));
            return;
            case 136:
            this.btnB2CSErrorRecord = ((System.Windows.Controls.Button)(target));
            
            #line 1796 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.btnB2CSErrorRecord.Click += new System.Windows.RoutedEventHandler(this.btnB2CSErrorRecord_Click);
            
            #line default
            #line hidden
            return;
            case 137:
            this.btnB2CSAllRecord = ((System.Windows.Controls.Button)(target));
            
            #line 1799 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.btnB2CSAllRecord.Click += new System.Windows.RoutedEventHandler(this.btnB2CSExportAllRecord_Click);
            
            #line default
            #line hidden
            return;
            case 138:
            this.sfb2csinv = ((Syncfusion.UI.Xaml.Grid.SfDataGrid)(target));
            
            #line 1872 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfb2csinv.RowValidated += new System.EventHandler<Syncfusion.UI.Xaml.Grid.RowValidatedEventArgs>(this.Schedule_RowValidated);
            
            #line default
            #line hidden
            
            #line 1872 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfb2csinv.CurrentCellBeginEdit += new System.EventHandler<Syncfusion.UI.Xaml.Grid.CurrentCellBeginEditEventArgs>(this.CurrentCellBeginEditEvent);
            
            #line default
            #line hidden
            
            #line 1872 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfb2csinv.GridPasteContent += new System.EventHandler<Syncfusion.UI.Xaml.Grid.GridCopyPasteEventArgs>(this.SfGrid_GridPasteContent);
            
            #line default
            #line hidden
            
            #line 1872 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfb2csinv.AddHandler(System.Windows.Input.Keyboard.KeyDownEvent, new System.Windows.Input.KeyEventHandler(this.GridKeyDownEvent));
            
            #line default
            #line hidden
            
            #line 1872 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfb2csinv.CurrentCellActivated += new System.EventHandler<Syncfusion.UI.Xaml.Grid.CurrentCellActivatedEventArgs>(this.AddRowOnKeyDown);
            
            #line default
            #line hidden
            
            #line 1872 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfb2csinv.CurrentCellEndEdit += new System.EventHandler<Syncfusion.UI.Xaml.Grid.CurrentCellEndEditEventArgs>(this.CurrentCellEndEditB2CSEvent);
            
            #line default
            #line hidden
            
            #line 1872 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfb2csinv.ItemsSourceChanged += new System.EventHandler<Syncfusion.UI.Xaml.Grid.GridItemsSourceChangedEventArgs>(this.Grid_ItemsSourceChanged);
            
            #line default
            #line hidden
            return;
            case 139:
            this.TabB2CSA = ((Syncfusion.Windows.Tools.Controls.TabItemExt)(target));
            return;
            case 140:
            this.btnB2CSAErrorRecord = ((System.Windows.Controls.Button)(target));
            
            #line 1931 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.btnB2CSAErrorRecord.Click += new System.Windows.RoutedEventHandler(this.btnB2CSErrorRecord_Click);
            
            #line default
            #line hidden
            return;
            case 141:
            this.btnB2CSAAllRecord = ((System.Windows.Controls.Button)(target));
            
            #line 1934 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.btnB2CSAAllRecord.Click += new System.Windows.RoutedEventHandler(this.btnB2CSExportAllRecord_Click);
            
            #line default
            #line hidden
            return;
            case 142:
            this.sfb2csainv = ((Syncfusion.UI.Xaml.Grid.SfDataGrid)(target));
            
            #line 2012 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfb2csainv.RowValidated += new System.EventHandler<Syncfusion.UI.Xaml.Grid.RowValidatedEventArgs>(this.Schedule_RowValidated);
            
            #line default
            #line hidden
            
            #line 2012 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfb2csainv.CurrentCellBeginEdit += new System.EventHandler<Syncfusion.UI.Xaml.Grid.CurrentCellBeginEditEventArgs>(this.CurrentCellBeginEditEvent);
            
            #line default
            #line hidden
            
            #line 2012 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfb2csainv.GridPasteContent += new System.EventHandler<Syncfusion.UI.Xaml.Grid.GridCopyPasteEventArgs>(this.SfGrid_GridPasteContent);
            
            #line default
            #line hidden
            
            #line 2012 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfb2csainv.AddHandler(System.Windows.Input.Keyboard.KeyDownEvent, new System.Windows.Input.KeyEventHandler(this.GridKeyDownEvent));
            
            #line default
            #line hidden
            
            #line 2012 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfb2csainv.CurrentCellActivated += new System.EventHandler<Syncfusion.UI.Xaml.Grid.CurrentCellActivatedEventArgs>(this.AddRowOnKeyDown);
            
            #line default
            #line hidden
            
            #line 2012 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfb2csainv.CurrentCellEndEdit += new System.EventHandler<Syncfusion.UI.Xaml.Grid.CurrentCellEndEditEventArgs>(this.CurrentCellEndEditB2CSAEvent);
            
            #line default
            #line hidden
            
            #line 2012 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfb2csainv.ItemsSourceChanged += new System.EventHandler<Syncfusion.UI.Xaml.Grid.GridItemsSourceChangedEventArgs>(this.Grid_ItemsSourceChanged);
            
            #line default
            #line hidden
            return;
            case 143:
            this.TabNIL = ((Syncfusion.Windows.Tools.Controls.TabItemExt)(target));
            return;
            case 144:
            this.sfnil = ((Syncfusion.UI.Xaml.Grid.SfDataGrid)(target));
            
            #line 2071 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfnil.RowValidated += new System.EventHandler<Syncfusion.UI.Xaml.Grid.RowValidatedEventArgs>(this.Schedule_RowValidated);
            
            #line default
            #line hidden
            
            #line 2071 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfnil.CurrentCellEndEdit += new System.EventHandler<Syncfusion.UI.Xaml.Grid.CurrentCellEndEditEventArgs>(this.CurrentCellEndEditNilEvent);
            
            #line default
            #line hidden
            
            #line 2071 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfnil.GridPasteContent += new System.EventHandler<Syncfusion.UI.Xaml.Grid.GridCopyPasteEventArgs>(this.SfGrid_GridPasteContent);
            
            #line default
            #line hidden
            
            #line 2071 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfnil.AddHandler(System.Windows.Input.Keyboard.KeyDownEvent, new System.Windows.Input.KeyEventHandler(this.GridKeyDownEvent));
            
            #line default
            #line hidden
            
            #line 2071 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfnil.CurrentCellActivated += new System.EventHandler<Syncfusion.UI.Xaml.Grid.CurrentCellActivatedEventArgs>(this.AddRowOnKeyDown);
            
            #line default
            #line hidden
            
            #line 2071 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfnil.ItemsSourceChanged += new System.EventHandler<Syncfusion.UI.Xaml.Grid.GridItemsSourceChangedEventArgs>(this.Grid_ItemsSourceChanged);
            
            #line default
            #line hidden
            return;
            case 145:
            this.TabCDNROrCDNRA = ((Syncfusion.Windows.Tools.Controls.TabItemExt)(target));
            return;
            case 146:
            this.TabCDNROrCDNRAMain = ((Syncfusion.Windows.Tools.Controls.TabControlExt)(target));
            return;
            case 147:
            this.TabCDNR = ((Syncfusion.Windows.Tools.Controls.TabItemExt)(target));
            return;
            case 148:
            this.btnCDNRErrorRecord = ((System.Windows.Controls.Button)(target));
            
            #line 2155 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.btnCDNRErrorRecord.Click += new System.Windows.RoutedEventHandler(this.btnCDNRErrorRecord_Click);
            
            #line default
            #line hidden
            return;
            case 149:
            this.btnCDNRAllRecord = ((System.Windows.Controls.Button)(target));
            
            #line 2158 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.btnCDNRAllRecord.Click += new System.Windows.RoutedEventHandler(this.btnCDNRAllRecord_Click);
            
            #line default
            #line hidden
            return;
            case 150:
            this.sfcdninv = ((Syncfusion.UI.Xaml.Grid.SfDataGrid)(target));
            
            #line 2235 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfcdninv.RowValidated += new System.EventHandler<Syncfusion.UI.Xaml.Grid.RowValidatedEventArgs>(this.Schedule_RowValidated);
            
            #line default
            #line hidden
            
            #line 2235 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfcdninv.CurrentCellBeginEdit += new System.EventHandler<Syncfusion.UI.Xaml.Grid.CurrentCellBeginEditEventArgs>(this.CurrentCellBeginEditEvent);
            
            #line default
            #line hidden
            
            #line 2235 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfcdninv.GridPasteContent += new System.EventHandler<Syncfusion.UI.Xaml.Grid.GridCopyPasteEventArgs>(this.SfGrid_GridPasteContent);
            
            #line default
            #line hidden
            
            #line 2235 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfcdninv.AddHandler(System.Windows.Input.Keyboard.KeyDownEvent, new System.Windows.Input.KeyEventHandler(this.GridKeyDownEvent));
            
            #line default
            #line hidden
            
            #line 2235 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfcdninv.CurrentCellActivated += new System.EventHandler<Syncfusion.UI.Xaml.Grid.CurrentCellActivatedEventArgs>(this.AddRowOnKeyDown);
            
            #line default
            #line hidden
            
            #line 2235 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfcdninv.CurrentCellEndEdit += new System.EventHandler<Syncfusion.UI.Xaml.Grid.CurrentCellEndEditEventArgs>(this.CurrentCellEndEdiCDNREvent);
            
            #line default
            #line hidden
            
            #line 2235 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfcdninv.ItemsSourceChanged += new System.EventHandler<Syncfusion.UI.Xaml.Grid.GridItemsSourceChangedEventArgs>(this.Grid_ItemsSourceChanged);
            
            #line default
            #line hidden
            return;
            case 151:
            this.TabCDNRA = ((Syncfusion.Windows.Tools.Controls.TabItemExt)(target));
            return;
            case 152:
            this.btnCDNRAErrorRecord = ((System.Windows.Controls.Button)(target));
            
            #line 2294 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.btnCDNRAErrorRecord.Click += new System.Windows.RoutedEventHandler(this.btnCDNRErrorRecord_Click);
            
            #line default
            #line hidden
            return;
            case 153:
            this.btnCDNRAAllRecord = ((System.Windows.Controls.Button)(target));
            
            #line 2297 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.btnCDNRAAllRecord.Click += new System.Windows.RoutedEventHandler(this.btnCDNRAllRecord_Click);
            
            #line default
            #line hidden
            return;
            case 154:
            this.sfcdnainv = ((Syncfusion.UI.Xaml.Grid.SfDataGrid)(target));
            
            #line 2377 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfcdnainv.RowValidated += new System.EventHandler<Syncfusion.UI.Xaml.Grid.RowValidatedEventArgs>(this.Schedule_RowValidated);
            
            #line default
            #line hidden
            
            #line 2377 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfcdnainv.CurrentCellBeginEdit += new System.EventHandler<Syncfusion.UI.Xaml.Grid.CurrentCellBeginEditEventArgs>(this.CurrentCellBeginEditEvent);
            
            #line default
            #line hidden
            
            #line 2377 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfcdnainv.GridPasteContent += new System.EventHandler<Syncfusion.UI.Xaml.Grid.GridCopyPasteEventArgs>(this.SfGrid_GridPasteContent);
            
            #line default
            #line hidden
            
            #line 2377 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfcdnainv.AddHandler(System.Windows.Input.Keyboard.KeyDownEvent, new System.Windows.Input.KeyEventHandler(this.GridKeyDownEvent));
            
            #line default
            #line hidden
            
            #line 2377 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfcdnainv.CurrentCellActivated += new System.EventHandler<Syncfusion.UI.Xaml.Grid.CurrentCellActivatedEventArgs>(this.AddRowOnKeyDown);
            
            #line default
            #line hidden
            
            #line 2377 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfcdnainv.CurrentCellEndEdit += new System.EventHandler<Syncfusion.UI.Xaml.Grid.CurrentCellEndEditEventArgs>(this.CurrentCellEndEdiCDNRAEvent);
            
            #line default
            #line hidden
            
            #line 2377 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfcdnainv.ItemsSourceChanged += new System.EventHandler<Syncfusion.UI.Xaml.Grid.GridItemsSourceChangedEventArgs>(this.Grid_ItemsSourceChanged);
            
            #line default
            #line hidden
            return;
            case 155:
            this.TabCDNUROrCDNURA = ((Syncfusion.Windows.Tools.Controls.TabItemExt)(target));
            return;
            case 156:
            this.TabCDNUROrCDNURAMain = ((Syncfusion.Windows.Tools.Controls.TabControlExt)(target));
            return;
            case 157:
            this.TabCDNUR = ((Syncfusion.Windows.Tools.Controls.TabItemExt)(target));
            return;
            case 158:
            this.btnCDNURErrorRecord = ((System.Windows.Controls.Button)(target));
            
            #line 2440 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.btnCDNURErrorRecord.Click += new System.Windows.RoutedEventHandler(this.btnCDNURErrorRecord_Click);
            
            #line default
            #line hidden
            return;
            case 159:
            this.btnCDNURAllRecord = ((System.Windows.Controls.Button)(target));
            
            #line 2443 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.btnCDNURAllRecord.Click += new System.Windows.RoutedEventHandler(this.btnCDNURAllRecord_Click);
            
            #line default
            #line hidden
            return;
            case 160:
            this.sfcdnurinv = ((Syncfusion.UI.Xaml.Grid.SfDataGrid)(target));
            
            #line 2520 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfcdnurinv.RowValidated += new System.EventHandler<Syncfusion.UI.Xaml.Grid.RowValidatedEventArgs>(this.Schedule_RowValidated);
            
            #line default
            #line hidden
            
            #line 2520 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfcdnurinv.CurrentCellBeginEdit += new System.EventHandler<Syncfusion.UI.Xaml.Grid.CurrentCellBeginEditEventArgs>(this.CurrentCellBeginEditEvent);
            
            #line default
            #line hidden
            
            #line 2520 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfcdnurinv.GridPasteContent += new System.EventHandler<Syncfusion.UI.Xaml.Grid.GridCopyPasteEventArgs>(this.SfGrid_GridPasteContent);
            
            #line default
            #line hidden
            
            #line 2520 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfcdnurinv.AddHandler(System.Windows.Input.Keyboard.KeyDownEvent, new System.Windows.Input.KeyEventHandler(this.GridKeyDownEvent));
            
            #line default
            #line hidden
            
            #line 2520 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfcdnurinv.CurrentCellActivated += new System.EventHandler<Syncfusion.UI.Xaml.Grid.CurrentCellActivatedEventArgs>(this.AddRowOnKeyDown);
            
            #line default
            #line hidden
            
            #line 2520 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfcdnurinv.CurrentCellEndEdit += new System.EventHandler<Syncfusion.UI.Xaml.Grid.CurrentCellEndEditEventArgs>(this.CurrentCellEndEditCDNUREvent);
            
            #line default
            #line hidden
            
            #line 2520 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfcdnurinv.ItemsSourceChanged += new System.EventHandler<Syncfusion.UI.Xaml.Grid.GridItemsSourceChangedEventArgs>(this.Grid_ItemsSourceChanged);
            
            #line default
            #line hidden
            return;
            case 161:
            this.TabCDNURA = ((Syncfusion.Windows.Tools.Controls.TabItemExt)(target));
            return;
            case 162:
            this.btnCDNURAErrorRecord = ((System.Windows.Controls.Button)(target));
            
            #line 2579 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.btnCDNURAErrorRecord.Click += new System.Windows.RoutedEventHandler(this.btnCDNURErrorRecord_Click);
            
            #line default
            #line hidden
            return;
            case 163:
            this.btnCDNURAAllRecord = ((System.Windows.Controls.Button)(target));
            
            #line 2582 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.btnCDNURAAllRecord.Click += new System.Windows.RoutedEventHandler(this.btnCDNURAllRecord_Click);
            
            #line default
            #line hidden
            return;
            case 164:
            this.sfcdnurainv = ((Syncfusion.UI.Xaml.Grid.SfDataGrid)(target));
            
            #line 2662 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfcdnurainv.RowValidated += new System.EventHandler<Syncfusion.UI.Xaml.Grid.RowValidatedEventArgs>(this.Schedule_RowValidated);
            
            #line default
            #line hidden
            
            #line 2662 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfcdnurainv.CurrentCellBeginEdit += new System.EventHandler<Syncfusion.UI.Xaml.Grid.CurrentCellBeginEditEventArgs>(this.CurrentCellBeginEditEvent);
            
            #line default
            #line hidden
            
            #line 2662 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfcdnurainv.GridPasteContent += new System.EventHandler<Syncfusion.UI.Xaml.Grid.GridCopyPasteEventArgs>(this.SfGrid_GridPasteContent);
            
            #line default
            #line hidden
            
            #line 2662 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfcdnurainv.AddHandler(System.Windows.Input.Keyboard.KeyDownEvent, new System.Windows.Input.KeyEventHandler(this.GridKeyDownEvent));
            
            #line default
            #line hidden
            
            #line 2662 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfcdnurainv.CurrentCellActivated += new System.EventHandler<Syncfusion.UI.Xaml.Grid.CurrentCellActivatedEventArgs>(this.AddRowOnKeyDown);
            
            #line default
            #line hidden
            
            #line 2662 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfcdnurainv.CurrentCellEndEdit += new System.EventHandler<Syncfusion.UI.Xaml.Grid.CurrentCellEndEditEventArgs>(this.CurrentCellEndEditCDNURAEvent);
            
            #line default
            #line hidden
            
            #line 2662 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfcdnurainv.ItemsSourceChanged += new System.EventHandler<Syncfusion.UI.Xaml.Grid.GridItemsSourceChangedEventArgs>(this.Grid_ItemsSourceChanged);
            
            #line default
            #line hidden
            return;
            case 165:
            this.TabATorATA = ((Syncfusion.Windows.Tools.Controls.TabItemExt)(target));
            return;
            case 166:
            this.TabATorATAMain = ((Syncfusion.Windows.Tools.Controls.TabControlExt)(target));
            return;
            case 167:
            this.TabAT = ((Syncfusion.Windows.Tools.Controls.TabItemExt)(target));
            return;
            case 168:
            this.btnATErrorRecord = ((System.Windows.Controls.Button)(target));
            
            #line 2725 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.btnATErrorRecord.Click += new System.Windows.RoutedEventHandler(this.btnATErrorRecord_Click);
            
            #line default
            #line hidden
            return;
            case 169:
            this.btnATAllRecord = ((System.Windows.Controls.Button)(target));
            
            #line 2728 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.btnATAllRecord.Click += new System.Windows.RoutedEventHandler(this.btnATAllRecord_Click);
            
            #line default
            #line hidden
            return;
            case 170:
            this.sfAT = ((Syncfusion.UI.Xaml.Grid.SfDataGrid)(target));
            
            #line 2805 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfAT.RowValidated += new System.EventHandler<Syncfusion.UI.Xaml.Grid.RowValidatedEventArgs>(this.Schedule_RowValidated);
            
            #line default
            #line hidden
            
            #line 2805 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfAT.CurrentCellBeginEdit += new System.EventHandler<Syncfusion.UI.Xaml.Grid.CurrentCellBeginEditEventArgs>(this.CurrentCellBeginEditEvent);
            
            #line default
            #line hidden
            
            #line 2805 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfAT.AddNewRowInitiating += new System.EventHandler<Syncfusion.UI.Xaml.Grid.AddNewRowInitiatingEventArgs>(this.AddNewRowInChildGrid);
            
            #line default
            #line hidden
            
            #line 2805 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfAT.GridPasteContent += new System.EventHandler<Syncfusion.UI.Xaml.Grid.GridCopyPasteEventArgs>(this.SfGrid_GridPasteContent);
            
            #line default
            #line hidden
            
            #line 2805 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfAT.AddHandler(System.Windows.Input.Keyboard.KeyDownEvent, new System.Windows.Input.KeyEventHandler(this.GridKeyDownEvent));
            
            #line default
            #line hidden
            
            #line 2805 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfAT.CurrentCellActivated += new System.EventHandler<Syncfusion.UI.Xaml.Grid.CurrentCellActivatedEventArgs>(this.AddRowOnKeyDown);
            
            #line default
            #line hidden
            
            #line 2805 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfAT.CurrentCellEndEdit += new System.EventHandler<Syncfusion.UI.Xaml.Grid.CurrentCellEndEditEventArgs>(this.CurrentCellEndEditAdvTaxEvent);
            
            #line default
            #line hidden
            
            #line 2805 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfAT.ItemsSourceChanged += new System.EventHandler<Syncfusion.UI.Xaml.Grid.GridItemsSourceChangedEventArgs>(this.Grid_ItemsSourceChanged);
            
            #line default
            #line hidden
            return;
            case 171:
            this.TabATA = ((Syncfusion.Windows.Tools.Controls.TabItemExt)(target));
            return;
            case 172:
            this.btnATAErrorRecord = ((System.Windows.Controls.Button)(target));
            
            #line 2866 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.btnATAErrorRecord.Click += new System.Windows.RoutedEventHandler(this.btnATErrorRecord_Click);
            
            #line default
            #line hidden
            return;
            case 173:
            this.btnATAAllRecord = ((System.Windows.Controls.Button)(target));
            
            #line 2869 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.btnATAAllRecord.Click += new System.Windows.RoutedEventHandler(this.btnATAllRecord_Click);
            
            #line default
            #line hidden
            return;
            case 174:
            this.sfATA = ((Syncfusion.UI.Xaml.Grid.SfDataGrid)(target));
            
            #line 2946 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfATA.RowValidated += new System.EventHandler<Syncfusion.UI.Xaml.Grid.RowValidatedEventArgs>(this.Schedule_RowValidated);
            
            #line default
            #line hidden
            
            #line 2946 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfATA.CurrentCellBeginEdit += new System.EventHandler<Syncfusion.UI.Xaml.Grid.CurrentCellBeginEditEventArgs>(this.CurrentCellBeginEditEvent);
            
            #line default
            #line hidden
            
            #line 2946 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfATA.AddNewRowInitiating += new System.EventHandler<Syncfusion.UI.Xaml.Grid.AddNewRowInitiatingEventArgs>(this.AddNewRowInChildGrid);
            
            #line default
            #line hidden
            
            #line 2946 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfATA.GridPasteContent += new System.EventHandler<Syncfusion.UI.Xaml.Grid.GridCopyPasteEventArgs>(this.SfGrid_GridPasteContent);
            
            #line default
            #line hidden
            
            #line 2946 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfATA.AddHandler(System.Windows.Input.Keyboard.KeyDownEvent, new System.Windows.Input.KeyEventHandler(this.GridKeyDownEvent));
            
            #line default
            #line hidden
            
            #line 2946 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfATA.CurrentCellActivated += new System.EventHandler<Syncfusion.UI.Xaml.Grid.CurrentCellActivatedEventArgs>(this.AddRowOnKeyDown);
            
            #line default
            #line hidden
            
            #line 2946 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfATA.CurrentCellEndEdit += new System.EventHandler<Syncfusion.UI.Xaml.Grid.CurrentCellEndEditEventArgs>(this.CurrentCellEndEditAdvTaxAmedmentEvent);
            
            #line default
            #line hidden
            
            #line 2946 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfATA.ItemsSourceChanged += new System.EventHandler<Syncfusion.UI.Xaml.Grid.GridItemsSourceChangedEventArgs>(this.Grid_ItemsSourceChanged);
            
            #line default
            #line hidden
            return;
            case 175:
            this.TabTxpdOrTxpda = ((Syncfusion.Windows.Tools.Controls.TabItemExt)(target));
            return;
            case 176:
            this.TabTxpdOrTxpdaMain = ((Syncfusion.Windows.Tools.Controls.TabControlExt)(target));
            return;
            case 177:
            this.TabTxpd = ((Syncfusion.Windows.Tools.Controls.TabItemExt)(target));
            return;
            case 178:
            this.btnTxPdErrorRecord = ((System.Windows.Controls.Button)(target));
            
            #line 3007 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.btnTxPdErrorRecord.Click += new System.Windows.RoutedEventHandler(this.btnTxPdErrorRecord_Click);
            
            #line default
            #line hidden
            return;
            case 179:
            this.btnTxPdAllRecord = ((System.Windows.Controls.Button)(target));
            
            #line 3010 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.btnTxPdAllRecord.Click += new System.Windows.RoutedEventHandler(this.btnTxPdAllRecord_Click);
            
            #line default
            #line hidden
            return;
            case 180:
            this.sfTxpd = ((Syncfusion.UI.Xaml.Grid.SfDataGrid)(target));
            
            #line 3087 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfTxpd.RowValidated += new System.EventHandler<Syncfusion.UI.Xaml.Grid.RowValidatedEventArgs>(this.Schedule_RowValidated);
            
            #line default
            #line hidden
            
            #line 3087 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfTxpd.CurrentCellBeginEdit += new System.EventHandler<Syncfusion.UI.Xaml.Grid.CurrentCellBeginEditEventArgs>(this.CurrentCellBeginEditEvent);
            
            #line default
            #line hidden
            
            #line 3087 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfTxpd.AddNewRowInitiating += new System.EventHandler<Syncfusion.UI.Xaml.Grid.AddNewRowInitiatingEventArgs>(this.AddNewRowInChildGrid);
            
            #line default
            #line hidden
            
            #line 3087 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfTxpd.GridPasteContent += new System.EventHandler<Syncfusion.UI.Xaml.Grid.GridCopyPasteEventArgs>(this.SfGrid_GridPasteContent);
            
            #line default
            #line hidden
            
            #line 3087 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfTxpd.AddHandler(System.Windows.Input.Keyboard.KeyDownEvent, new System.Windows.Input.KeyEventHandler(this.GridKeyDownEvent));
            
            #line default
            #line hidden
            
            #line 3087 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfTxpd.CurrentCellActivated += new System.EventHandler<Syncfusion.UI.Xaml.Grid.CurrentCellActivatedEventArgs>(this.AddRowOnKeyDown);
            
            #line default
            #line hidden
            
            #line 3087 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfTxpd.CurrentCellEndEdit += new System.EventHandler<Syncfusion.UI.Xaml.Grid.CurrentCellEndEditEventArgs>(this.CurrentCellEndEditTaxPaidEvent);
            
            #line default
            #line hidden
            
            #line 3087 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfTxpd.ItemsSourceChanged += new System.EventHandler<Syncfusion.UI.Xaml.Grid.GridItemsSourceChangedEventArgs>(this.Grid_ItemsSourceChanged);
            
            #line default
            #line hidden
            return;
            case 181:
            this.TabTxpdA = ((Syncfusion.Windows.Tools.Controls.TabItemExt)(target));
            return;
            case 182:
            this.btnTxPdAErrorRecord = ((System.Windows.Controls.Button)(target));
            
            #line 3148 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.btnTxPdAErrorRecord.Click += new System.Windows.RoutedEventHandler(this.btnTxPdErrorRecord_Click);
            
            #line default
            #line hidden
            return;
            case 183:
            this.btnTxPdAAllRecord = ((System.Windows.Controls.Button)(target));
            
            #line 3151 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.btnTxPdAAllRecord.Click += new System.Windows.RoutedEventHandler(this.btnTxPdAllRecord_Click);
            
            #line default
            #line hidden
            return;
            case 184:
            this.sfTxpda = ((Syncfusion.UI.Xaml.Grid.SfDataGrid)(target));
            
            #line 3228 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfTxpda.RowValidated += new System.EventHandler<Syncfusion.UI.Xaml.Grid.RowValidatedEventArgs>(this.Schedule_RowValidated);
            
            #line default
            #line hidden
            
            #line 3228 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfTxpda.CurrentCellBeginEdit += new System.EventHandler<Syncfusion.UI.Xaml.Grid.CurrentCellBeginEditEventArgs>(this.CurrentCellBeginEditEvent);
            
            #line default
            #line hidden
            
            #line 3228 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfTxpda.AddNewRowInitiating += new System.EventHandler<Syncfusion.UI.Xaml.Grid.AddNewRowInitiatingEventArgs>(this.AddNewRowInChildGrid);
            
            #line default
            #line hidden
            
            #line 3228 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfTxpda.GridPasteContent += new System.EventHandler<Syncfusion.UI.Xaml.Grid.GridCopyPasteEventArgs>(this.SfGrid_GridPasteContent);
            
            #line default
            #line hidden
            
            #line 3228 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfTxpda.AddHandler(System.Windows.Input.Keyboard.KeyDownEvent, new System.Windows.Input.KeyEventHandler(this.GridKeyDownEvent));
            
            #line default
            #line hidden
            
            #line 3228 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfTxpda.CurrentCellActivated += new System.EventHandler<Syncfusion.UI.Xaml.Grid.CurrentCellActivatedEventArgs>(this.AddRowOnKeyDown);
            
            #line default
            #line hidden
            
            #line 3228 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfTxpda.CurrentCellEndEdit += new System.EventHandler<Syncfusion.UI.Xaml.Grid.CurrentCellEndEditEventArgs>(this.CurrentCellEndEditTaxPaidAEvent);
            
            #line default
            #line hidden
            
            #line 3228 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfTxpda.ItemsSourceChanged += new System.EventHandler<Syncfusion.UI.Xaml.Grid.GridItemsSourceChangedEventArgs>(this.Grid_ItemsSourceChanged);
            
            #line default
            #line hidden
            return;
            case 185:
            this.TabHSN = ((Syncfusion.Windows.Tools.Controls.TabItemExt)(target));
            return;
            case 186:
            this.HSNDetailsOld = ((System.Windows.Controls.Border)(target));
            return;
            case 187:
            this.btnSearchHSN = ((System.Windows.Controls.Button)(target));
            
            #line 3313 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.btnSearchHSN.Click += new System.Windows.RoutedEventHandler(this.btnSearchHSN_Click);
            
            #line default
            #line hidden
            return;
            case 188:
            this.btnHSNErrorRecord = ((System.Windows.Controls.Button)(target));
            
            #line 3316 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.btnHSNErrorRecord.Click += new System.Windows.RoutedEventHandler(this.btnHSNErrorRecord_Click);
            
            #line default
            #line hidden
            return;
            case 189:
            this.btnHSNAllRecord = ((System.Windows.Controls.Button)(target));
            
            #line 3319 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.btnHSNAllRecord.Click += new System.Windows.RoutedEventHandler(this.btnHSNAllRecord_Click);
            
            #line default
            #line hidden
            return;
            case 190:
            this.sfHSNSummary = ((Syncfusion.UI.Xaml.Grid.SfDataGrid)(target));
            
            #line 3397 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfHSNSummary.RowValidated += new System.EventHandler<Syncfusion.UI.Xaml.Grid.RowValidatedEventArgs>(this.Schedule_RowValidated);
            
            #line default
            #line hidden
            
            #line 3397 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfHSNSummary.CurrentCellBeginEdit += new System.EventHandler<Syncfusion.UI.Xaml.Grid.CurrentCellBeginEditEventArgs>(this.CurrentCellBeginEditEvent);
            
            #line default
            #line hidden
            
            #line 3397 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfHSNSummary.AddNewRowInitiating += new System.EventHandler<Syncfusion.UI.Xaml.Grid.AddNewRowInitiatingEventArgs>(this.AddNewRowInChildGrid);
            
            #line default
            #line hidden
            
            #line 3397 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfHSNSummary.CurrentCellEndEdit += new System.EventHandler<Syncfusion.UI.Xaml.Grid.CurrentCellEndEditEventArgs>(this.CurrentCellEndEditHSNEvent);
            
            #line default
            #line hidden
            
            #line 3397 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfHSNSummary.GridPasteContent += new System.EventHandler<Syncfusion.UI.Xaml.Grid.GridCopyPasteEventArgs>(this.SfGrid_GridPasteContent);
            
            #line default
            #line hidden
            
            #line 3397 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfHSNSummary.AddHandler(System.Windows.Input.Keyboard.KeyDownEvent, new System.Windows.Input.KeyEventHandler(this.GridKeyDownEvent));
            
            #line default
            #line hidden
            
            #line 3397 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfHSNSummary.CurrentCellActivated += new System.EventHandler<Syncfusion.UI.Xaml.Grid.CurrentCellActivatedEventArgs>(this.AddRowOnKeyDown);
            
            #line default
            #line hidden
            
            #line 3397 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfHSNSummary.ItemsSourceChanged += new System.EventHandler<Syncfusion.UI.Xaml.Grid.GridItemsSourceChangedEventArgs>(this.Grid_ItemsSourceChanged);
            
            #line default
            #line hidden
            
            #line 3397 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfHSNSummary.PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.GridPreviewTextInput);
            
            #line default
            #line hidden
            return;
            case 191:
            this.HSNDetailsNew = ((System.Windows.Controls.Border)(target));
            return;
            case 192:
            this.btnSearchHSN2 = ((System.Windows.Controls.Button)(target));
            
            #line 3434 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.btnSearchHSN2.Click += new System.Windows.RoutedEventHandler(this.btnSearchHSN_Click);
            
            #line default
            #line hidden
            return;
            case 193:
            this.btnHSNErrorRecordNew = ((System.Windows.Controls.Button)(target));
            
            #line 3437 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.btnHSNErrorRecordNew.Click += new System.Windows.RoutedEventHandler(this.btnHSNErrorRecord_Click);
            
            #line default
            #line hidden
            return;
            case 194:
            this.btnHSNAllRecordNew = ((System.Windows.Controls.Button)(target));
            
            #line 3440 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.btnHSNAllRecordNew.Click += new System.Windows.RoutedEventHandler(this.btnHSNAllRecord_Click);
            
            #line default
            #line hidden
            return;
            case 195:
            this.sfHSNSummaryNew = ((Syncfusion.UI.Xaml.Grid.SfDataGrid)(target));
            
            #line 3518 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfHSNSummaryNew.RowValidated += new System.EventHandler<Syncfusion.UI.Xaml.Grid.RowValidatedEventArgs>(this.Schedule_RowValidated);
            
            #line default
            #line hidden
            
            #line 3518 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfHSNSummaryNew.CurrentCellBeginEdit += new System.EventHandler<Syncfusion.UI.Xaml.Grid.CurrentCellBeginEditEventArgs>(this.CurrentCellBeginEditEvent);
            
            #line default
            #line hidden
            
            #line 3518 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfHSNSummaryNew.AddNewRowInitiating += new System.EventHandler<Syncfusion.UI.Xaml.Grid.AddNewRowInitiatingEventArgs>(this.AddNewRowInChildGrid);
            
            #line default
            #line hidden
            
            #line 3518 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfHSNSummaryNew.CurrentCellEndEdit += new System.EventHandler<Syncfusion.UI.Xaml.Grid.CurrentCellEndEditEventArgs>(this.CurrentCellEndEditHSNEvent);
            
            #line default
            #line hidden
            
            #line 3518 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfHSNSummaryNew.GridPasteContent += new System.EventHandler<Syncfusion.UI.Xaml.Grid.GridCopyPasteEventArgs>(this.SfGrid_GridPasteContent);
            
            #line default
            #line hidden
            
            #line 3518 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfHSNSummaryNew.AddHandler(System.Windows.Input.Keyboard.KeyDownEvent, new System.Windows.Input.KeyEventHandler(this.GridKeyDownEvent));
            
            #line default
            #line hidden
            
            #line 3518 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfHSNSummaryNew.CurrentCellActivated += new System.EventHandler<Syncfusion.UI.Xaml.Grid.CurrentCellActivatedEventArgs>(this.AddRowOnKeyDown);
            
            #line default
            #line hidden
            
            #line 3518 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfHSNSummaryNew.ItemsSourceChanged += new System.EventHandler<Syncfusion.UI.Xaml.Grid.GridItemsSourceChangedEventArgs>(this.Grid_ItemsSourceChanged);
            
            #line default
            #line hidden
            
            #line 3518 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfHSNSummaryNew.PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.GridPreviewTextInput);
            
            #line default
            #line hidden
            return;
            case 196:
            this.HSNDetailsFromFeb2025 = ((System.Windows.Controls.Border)(target));
            return;
            case 197:
            this.TabHSNB2BOrHSNB2CMain = ((Syncfusion.Windows.Tools.Controls.TabControlExt)(target));
            return;
            case 198:
            this.TabHSNB2B = ((Syncfusion.Windows.Tools.Controls.TabItemExt)(target));
            return;
            case 199:
            this.btnSearchHSN3 = ((System.Windows.Controls.Button)(target));
            
            #line 3557 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.btnSearchHSN3.Click += new System.Windows.RoutedEventHandler(this.btnSearchHSN_Click);
            
            #line default
            #line hidden
            return;
            case 200:
            this.btnHSNB2BErrorRecordNew = ((System.Windows.Controls.Button)(target));
            
            #line 3560 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.btnHSNB2BErrorRecordNew.Click += new System.Windows.RoutedEventHandler(this.btnHSNB2BErrorRecordNew_Click);
            
            #line default
            #line hidden
            return;
            case 201:
            this.btnHSNB2BAllRecordNew = ((System.Windows.Controls.Button)(target));
            
            #line 3563 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.btnHSNB2BAllRecordNew.Click += new System.Windows.RoutedEventHandler(this.btnHSNB2BAllRecordNew_Click);
            
            #line default
            #line hidden
            return;
            case 202:
            this.btnAutofillEInvHSNSummary = ((System.Windows.Controls.Button)(target));
            
            #line 3576 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.btnAutofillEInvHSNSummary.Click += new System.Windows.RoutedEventHandler(this.btnAutofillEInvHSNSummary_Click);
            
            #line default
            #line hidden
            return;
            case 203:
            this.sfHSNB2BSummaryNew = ((Syncfusion.UI.Xaml.Grid.SfDataGrid)(target));
            
            #line 3652 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfHSNB2BSummaryNew.RowValidated += new System.EventHandler<Syncfusion.UI.Xaml.Grid.RowValidatedEventArgs>(this.Schedule_RowValidated);
            
            #line default
            #line hidden
            
            #line 3652 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfHSNB2BSummaryNew.CurrentCellBeginEdit += new System.EventHandler<Syncfusion.UI.Xaml.Grid.CurrentCellBeginEditEventArgs>(this.CurrentCellBeginEditEvent);
            
            #line default
            #line hidden
            
            #line 3652 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfHSNB2BSummaryNew.AddNewRowInitiating += new System.EventHandler<Syncfusion.UI.Xaml.Grid.AddNewRowInitiatingEventArgs>(this.AddNewRowInChildGrid);
            
            #line default
            #line hidden
            
            #line 3652 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfHSNB2BSummaryNew.CurrentCellEndEdit += new System.EventHandler<Syncfusion.UI.Xaml.Grid.CurrentCellEndEditEventArgs>(this.CurrentCellEndEditHSNB2BEvent);
            
            #line default
            #line hidden
            
            #line 3652 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfHSNB2BSummaryNew.GridPasteContent += new System.EventHandler<Syncfusion.UI.Xaml.Grid.GridCopyPasteEventArgs>(this.SfGrid_GridPasteContent);
            
            #line default
            #line hidden
            
            #line 3652 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfHSNB2BSummaryNew.AddHandler(System.Windows.Input.Keyboard.KeyDownEvent, new System.Windows.Input.KeyEventHandler(this.GridKeyDownEvent));
            
            #line default
            #line hidden
            
            #line 3652 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfHSNB2BSummaryNew.CurrentCellActivated += new System.EventHandler<Syncfusion.UI.Xaml.Grid.CurrentCellActivatedEventArgs>(this.AddRowOnKeyDown);
            
            #line default
            #line hidden
            
            #line 3652 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfHSNB2BSummaryNew.ItemsSourceChanged += new System.EventHandler<Syncfusion.UI.Xaml.Grid.GridItemsSourceChangedEventArgs>(this.Grid_ItemsSourceChanged);
            
            #line default
            #line hidden
            
            #line 3652 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfHSNB2BSummaryNew.PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.GridPreviewTextInput);
            
            #line default
            #line hidden
            return;
            case 204:
            this.TabHSNB2C = ((Syncfusion.Windows.Tools.Controls.TabItemExt)(target));
            return;
            case 205:
            this.btnSearchHSN4 = ((System.Windows.Controls.Button)(target));
            
            #line 3692 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.btnSearchHSN4.Click += new System.Windows.RoutedEventHandler(this.btnSearchHSN_Click);
            
            #line default
            #line hidden
            return;
            case 206:
            this.btnHSNB2CErrorRecordNew = ((System.Windows.Controls.Button)(target));
            
            #line 3695 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.btnHSNB2CErrorRecordNew.Click += new System.Windows.RoutedEventHandler(this.btnHSNB2CErrorRecordNew_Click);
            
            #line default
            #line hidden
            return;
            case 207:
            this.btnHSNB2CAllRecordNew = ((System.Windows.Controls.Button)(target));
            
            #line 3698 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.btnHSNB2CAllRecordNew.Click += new System.Windows.RoutedEventHandler(this.btnHSNB2CAllRecordNew_Click);
            
            #line default
            #line hidden
            return;
            case 208:
            this.btnAutofillEInvHSNSummaryB2C = ((System.Windows.Controls.Button)(target));
            
            #line 3711 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.btnAutofillEInvHSNSummaryB2C.Click += new System.Windows.RoutedEventHandler(this.btnAutofillEInvHSNSummaryB2C_Click);
            
            #line default
            #line hidden
            return;
            case 209:
            this.sfHSNB2CSummaryNew = ((Syncfusion.UI.Xaml.Grid.SfDataGrid)(target));
            
            #line 3787 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfHSNB2CSummaryNew.RowValidated += new System.EventHandler<Syncfusion.UI.Xaml.Grid.RowValidatedEventArgs>(this.Schedule_RowValidated);
            
            #line default
            #line hidden
            
            #line 3787 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfHSNB2CSummaryNew.CurrentCellBeginEdit += new System.EventHandler<Syncfusion.UI.Xaml.Grid.CurrentCellBeginEditEventArgs>(this.CurrentCellBeginEditEvent);
            
            #line default
            #line hidden
            
            #line 3787 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfHSNB2CSummaryNew.AddNewRowInitiating += new System.EventHandler<Syncfusion.UI.Xaml.Grid.AddNewRowInitiatingEventArgs>(this.AddNewRowInChildGrid);
            
            #line default
            #line hidden
            
            #line 3787 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfHSNB2CSummaryNew.CurrentCellEndEdit += new System.EventHandler<Syncfusion.UI.Xaml.Grid.CurrentCellEndEditEventArgs>(this.CurrentCellEndEditHSNB2CEvent);
            
            #line default
            #line hidden
            
            #line 3787 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfHSNB2CSummaryNew.GridPasteContent += new System.EventHandler<Syncfusion.UI.Xaml.Grid.GridCopyPasteEventArgs>(this.SfGrid_GridPasteContent);
            
            #line default
            #line hidden
            
            #line 3787 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfHSNB2CSummaryNew.AddHandler(System.Windows.Input.Keyboard.KeyDownEvent, new System.Windows.Input.KeyEventHandler(this.GridKeyDownEvent));
            
            #line default
            #line hidden
            
            #line 3787 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfHSNB2CSummaryNew.CurrentCellActivated += new System.EventHandler<Syncfusion.UI.Xaml.Grid.CurrentCellActivatedEventArgs>(this.AddRowOnKeyDown);
            
            #line default
            #line hidden
            
            #line 3787 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfHSNB2CSummaryNew.ItemsSourceChanged += new System.EventHandler<Syncfusion.UI.Xaml.Grid.GridItemsSourceChangedEventArgs>(this.Grid_ItemsSourceChanged);
            
            #line default
            #line hidden
            
            #line 3787 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfHSNB2CSummaryNew.PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.GridPreviewTextInput);
            
            #line default
            #line hidden
            return;
            case 210:
            this.TabDoc = ((Syncfusion.Windows.Tools.Controls.TabItemExt)(target));
            return;
            case 211:
            this.btnDocErrorRecord = ((System.Windows.Controls.Button)(target));
            
            #line 3813 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.btnDocErrorRecord.Click += new System.Windows.RoutedEventHandler(this.btnDocErrorRecord_Click);
            
            #line default
            #line hidden
            return;
            case 212:
            this.btnDocAllRecord = ((System.Windows.Controls.Button)(target));
            
            #line 3816 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.btnDocAllRecord.Click += new System.Windows.RoutedEventHandler(this.btnDocAllRecord_Click);
            
            #line default
            #line hidden
            return;
            case 213:
            this.sfDocIssue = ((Syncfusion.UI.Xaml.Grid.SfDataGrid)(target));
            
            #line 3894 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfDocIssue.RowValidated += new System.EventHandler<Syncfusion.UI.Xaml.Grid.RowValidatedEventArgs>(this.Schedule_RowValidated);
            
            #line default
            #line hidden
            
            #line 3894 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfDocIssue.CurrentCellBeginEdit += new System.EventHandler<Syncfusion.UI.Xaml.Grid.CurrentCellBeginEditEventArgs>(this.CurrentCellBeginEditEvent);
            
            #line default
            #line hidden
            
            #line 3894 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfDocIssue.AddNewRowInitiating += new System.EventHandler<Syncfusion.UI.Xaml.Grid.AddNewRowInitiatingEventArgs>(this.AddNewRowInChildGrid);
            
            #line default
            #line hidden
            
            #line 3894 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfDocIssue.CurrentCellEndEdit += new System.EventHandler<Syncfusion.UI.Xaml.Grid.CurrentCellEndEditEventArgs>(this.CurrentCellEndEditDocIssueEvent);
            
            #line default
            #line hidden
            
            #line 3894 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfDocIssue.GridPasteContent += new System.EventHandler<Syncfusion.UI.Xaml.Grid.GridCopyPasteEventArgs>(this.SfGrid_GridPasteContent);
            
            #line default
            #line hidden
            
            #line 3894 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfDocIssue.AddHandler(System.Windows.Input.Keyboard.KeyDownEvent, new System.Windows.Input.KeyEventHandler(this.GridKeyDownEvent));
            
            #line default
            #line hidden
            
            #line 3894 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfDocIssue.CurrentCellActivated += new System.EventHandler<Syncfusion.UI.Xaml.Grid.CurrentCellActivatedEventArgs>(this.AddRowOnKeyDown);
            
            #line default
            #line hidden
            
            #line 3894 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfDocIssue.ItemsSourceChanged += new System.EventHandler<Syncfusion.UI.Xaml.Grid.GridItemsSourceChangedEventArgs>(this.Grid_ItemsSourceChanged);
            
            #line default
            #line hidden
            return;
            case 214:
            this.TabSUPECOorSUBECOA = ((Syncfusion.Windows.Tools.Controls.TabItemExt)(target));
            return;
            case 215:
            this.TabSUPECOorSUBECOAMain = ((Syncfusion.Windows.Tools.Controls.TabControlExt)(target));
            return;
            case 216:
            this.TabSUPECO = ((Syncfusion.Windows.Tools.Controls.TabItemExt)(target));
            return;
            case 217:
            this.LicNoteTable14 = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 218:
            this.btnAdvisoryNotes = ((System.Windows.Controls.Button)(target));
            
            #line 3916 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.btnAdvisoryNotes.Click += new System.Windows.RoutedEventHandler(this.btnAdvisoryNotes_Click);
            
            #line default
            #line hidden
            return;
            case 219:
            this.TabSubSUPECO = ((Syncfusion.Windows.Tools.Controls.TabControlExt)(target));
            return;
            case 220:
            this.tabSupecoCollectTaxSec52 = ((Syncfusion.Windows.Tools.Controls.TabItemExt)(target));
            return;
            case 221:
            this.btnSupEcoSec52ErrorRecord = ((System.Windows.Controls.Button)(target));
            
            #line 3962 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.btnSupEcoSec52ErrorRecord.Click += new System.Windows.RoutedEventHandler(this.btnSupEcoSec52ErrorRecord_Click);
            
            #line default
            #line hidden
            return;
            case 222:
            this.btnSupEcoSec52AllRecord = ((System.Windows.Controls.Button)(target));
            
            #line 3965 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.btnSupEcoSec52AllRecord.Click += new System.Windows.RoutedEventHandler(this.btnSupEcoSec52AllRecord_Click);
            
            #line default
            #line hidden
            return;
            case 223:
            this.sfSupEcoSec52 = ((Syncfusion.UI.Xaml.Grid.SfDataGrid)(target));
            
            #line 4043 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfSupEcoSec52.RowValidated += new System.EventHandler<Syncfusion.UI.Xaml.Grid.RowValidatedEventArgs>(this.Schedule_RowValidated);
            
            #line default
            #line hidden
            
            #line 4043 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfSupEcoSec52.GridPasteContent += new System.EventHandler<Syncfusion.UI.Xaml.Grid.GridCopyPasteEventArgs>(this.SfGrid_GridPasteContent);
            
            #line default
            #line hidden
            
            #line 4043 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfSupEcoSec52.CurrentCellBeginEdit += new System.EventHandler<Syncfusion.UI.Xaml.Grid.CurrentCellBeginEditEventArgs>(this.CurrentCellBeginEditEvent);
            
            #line default
            #line hidden
            
            #line 4043 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfSupEcoSec52.CurrentCellEndEdit += new System.EventHandler<Syncfusion.UI.Xaml.Grid.CurrentCellEndEditEventArgs>(this.CurrentCellEndEditSupEcoSec52DetailEvent);
            
            #line default
            #line hidden
            
            #line 4043 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfSupEcoSec52.AddNewRowInitiating += new System.EventHandler<Syncfusion.UI.Xaml.Grid.AddNewRowInitiatingEventArgs>(this.AddNewRowInChildGrid);
            
            #line default
            #line hidden
            
            #line 4043 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfSupEcoSec52.AddHandler(System.Windows.Input.Keyboard.KeyDownEvent, new System.Windows.Input.KeyEventHandler(this.GridKeyDownEvent));
            
            #line default
            #line hidden
            
            #line 4043 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfSupEcoSec52.CurrentCellActivated += new System.EventHandler<Syncfusion.UI.Xaml.Grid.CurrentCellActivatedEventArgs>(this.AddRowOnKeyDown);
            
            #line default
            #line hidden
            
            #line 4043 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfSupEcoSec52.ItemsSourceChanged += new System.EventHandler<Syncfusion.UI.Xaml.Grid.GridItemsSourceChangedEventArgs>(this.Grid_ItemsSourceChanged);
            
            #line default
            #line hidden
            return;
            case 224:
            this.tabSupecoPayTaxSec9Of5 = ((Syncfusion.Windows.Tools.Controls.TabItemExt)(target));
            return;
            case 225:
            this.btnSupEcoSec9Of5ErrorRecord = ((System.Windows.Controls.Button)(target));
            
            #line 4086 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.btnSupEcoSec9Of5ErrorRecord.Click += new System.Windows.RoutedEventHandler(this.btnSupEcoSec9Of5ErrorRecord_Click);
            
            #line default
            #line hidden
            return;
            case 226:
            this.btnSupEcoSec9Of5AllRecord = ((System.Windows.Controls.Button)(target));
            
            #line 4089 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.btnSupEcoSec9Of5AllRecord.Click += new System.Windows.RoutedEventHandler(this.btnSupEcoSec9Of5AllRecord_Click);
            
            #line default
            #line hidden
            return;
            case 227:
            this.sfSupEcoSec9Of5 = ((Syncfusion.UI.Xaml.Grid.SfDataGrid)(target));
            
            #line 4167 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfSupEcoSec9Of5.RowValidated += new System.EventHandler<Syncfusion.UI.Xaml.Grid.RowValidatedEventArgs>(this.Schedule_RowValidated);
            
            #line default
            #line hidden
            
            #line 4167 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfSupEcoSec9Of5.GridPasteContent += new System.EventHandler<Syncfusion.UI.Xaml.Grid.GridCopyPasteEventArgs>(this.SfGrid_GridPasteContent);
            
            #line default
            #line hidden
            
            #line 4167 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfSupEcoSec9Of5.CurrentCellBeginEdit += new System.EventHandler<Syncfusion.UI.Xaml.Grid.CurrentCellBeginEditEventArgs>(this.CurrentCellBeginEditEvent);
            
            #line default
            #line hidden
            
            #line 4167 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfSupEcoSec9Of5.CurrentCellEndEdit += new System.EventHandler<Syncfusion.UI.Xaml.Grid.CurrentCellEndEditEventArgs>(this.CurrentCellEndEditSupEcoSec9Of5DetailEvent);
            
            #line default
            #line hidden
            
            #line 4167 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfSupEcoSec9Of5.AddNewRowInitiating += new System.EventHandler<Syncfusion.UI.Xaml.Grid.AddNewRowInitiatingEventArgs>(this.AddNewRowInChildGrid);
            
            #line default
            #line hidden
            
            #line 4167 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfSupEcoSec9Of5.AddHandler(System.Windows.Input.Keyboard.KeyDownEvent, new System.Windows.Input.KeyEventHandler(this.GridKeyDownEvent));
            
            #line default
            #line hidden
            
            #line 4167 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfSupEcoSec9Of5.CurrentCellActivated += new System.EventHandler<Syncfusion.UI.Xaml.Grid.CurrentCellActivatedEventArgs>(this.AddRowOnKeyDown);
            
            #line default
            #line hidden
            
            #line 4167 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfSupEcoSec9Of5.ItemsSourceChanged += new System.EventHandler<Syncfusion.UI.Xaml.Grid.GridItemsSourceChangedEventArgs>(this.Grid_ItemsSourceChanged);
            
            #line default
            #line hidden
            return;
            case 228:
            this.TabSUPECOA = ((Syncfusion.Windows.Tools.Controls.TabItemExt)(target));
            return;
            case 229:
            this.LicNoteTable14A = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 230:
            this.TabSubSUPECOA = ((Syncfusion.Windows.Tools.Controls.TabControlExt)(target));
            return;
            case 231:
            this.tabSupecoaCollectTaxSec52 = ((Syncfusion.Windows.Tools.Controls.TabItemExt)(target));
            return;
            case 232:
            this.btnSupEcoASec52ErrorRecord = ((System.Windows.Controls.Button)(target));
            
            #line 4239 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.btnSupEcoASec52ErrorRecord.Click += new System.Windows.RoutedEventHandler(this.btnSupEcoASec52ErrorRecord_Click);
            
            #line default
            #line hidden
            return;
            case 233:
            this.btnSupEcoASec52AllRecord = ((System.Windows.Controls.Button)(target));
            
            #line 4242 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.btnSupEcoASec52AllRecord.Click += new System.Windows.RoutedEventHandler(this.btnSupEcoASec52AllRecord_Click);
            
            #line default
            #line hidden
            return;
            case 234:
            this.sfSupEcoASec52 = ((Syncfusion.UI.Xaml.Grid.SfDataGrid)(target));
            
            #line 4320 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfSupEcoASec52.RowValidated += new System.EventHandler<Syncfusion.UI.Xaml.Grid.RowValidatedEventArgs>(this.Schedule_RowValidated);
            
            #line default
            #line hidden
            
            #line 4320 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfSupEcoASec52.GridPasteContent += new System.EventHandler<Syncfusion.UI.Xaml.Grid.GridCopyPasteEventArgs>(this.SfGrid_GridPasteContent);
            
            #line default
            #line hidden
            
            #line 4320 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfSupEcoASec52.CurrentCellBeginEdit += new System.EventHandler<Syncfusion.UI.Xaml.Grid.CurrentCellBeginEditEventArgs>(this.CurrentCellBeginEditEvent);
            
            #line default
            #line hidden
            
            #line 4320 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfSupEcoASec52.CurrentCellEndEdit += new System.EventHandler<Syncfusion.UI.Xaml.Grid.CurrentCellEndEditEventArgs>(this.CurrentCellEndEditSupEcoASec52DetailEvent);
            
            #line default
            #line hidden
            
            #line 4320 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfSupEcoASec52.AddNewRowInitiating += new System.EventHandler<Syncfusion.UI.Xaml.Grid.AddNewRowInitiatingEventArgs>(this.AddNewRowInChildGrid);
            
            #line default
            #line hidden
            
            #line 4320 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfSupEcoASec52.AddHandler(System.Windows.Input.Keyboard.KeyDownEvent, new System.Windows.Input.KeyEventHandler(this.GridKeyDownEvent));
            
            #line default
            #line hidden
            
            #line 4320 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfSupEcoASec52.CurrentCellActivated += new System.EventHandler<Syncfusion.UI.Xaml.Grid.CurrentCellActivatedEventArgs>(this.AddRowOnKeyDown);
            
            #line default
            #line hidden
            
            #line 4320 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfSupEcoASec52.ItemsSourceChanged += new System.EventHandler<Syncfusion.UI.Xaml.Grid.GridItemsSourceChangedEventArgs>(this.Grid_ItemsSourceChanged);
            
            #line default
            #line hidden
            return;
            case 235:
            this.tabSupecoAPayTaxSec9Of5 = ((Syncfusion.Windows.Tools.Controls.TabItemExt)(target));
            return;
            case 236:
            this.btnSupEcoASec9Of5ErrorRecord = ((System.Windows.Controls.Button)(target));
            
            #line 4363 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.btnSupEcoASec9Of5ErrorRecord.Click += new System.Windows.RoutedEventHandler(this.btnSupEcoASec9Of5ErrorRecord_Click);
            
            #line default
            #line hidden
            return;
            case 237:
            this.btnSupEcoASec9Of5AllRecord = ((System.Windows.Controls.Button)(target));
            
            #line 4366 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.btnSupEcoASec9Of5AllRecord.Click += new System.Windows.RoutedEventHandler(this.btnSupEcoASec9Of5AllRecord_Click);
            
            #line default
            #line hidden
            return;
            case 238:
            this.sfSupEcoASec9Of5 = ((Syncfusion.UI.Xaml.Grid.SfDataGrid)(target));
            
            #line 4444 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfSupEcoASec9Of5.RowValidated += new System.EventHandler<Syncfusion.UI.Xaml.Grid.RowValidatedEventArgs>(this.Schedule_RowValidated);
            
            #line default
            #line hidden
            
            #line 4444 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfSupEcoASec9Of5.GridPasteContent += new System.EventHandler<Syncfusion.UI.Xaml.Grid.GridCopyPasteEventArgs>(this.SfGrid_GridPasteContent);
            
            #line default
            #line hidden
            
            #line 4444 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfSupEcoASec9Of5.CurrentCellBeginEdit += new System.EventHandler<Syncfusion.UI.Xaml.Grid.CurrentCellBeginEditEventArgs>(this.CurrentCellBeginEditEvent);
            
            #line default
            #line hidden
            
            #line 4444 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfSupEcoASec9Of5.CurrentCellEndEdit += new System.EventHandler<Syncfusion.UI.Xaml.Grid.CurrentCellEndEditEventArgs>(this.CurrentCellEndEditSupEcoASec9Of5DetailEvent);
            
            #line default
            #line hidden
            
            #line 4444 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfSupEcoASec9Of5.AddNewRowInitiating += new System.EventHandler<Syncfusion.UI.Xaml.Grid.AddNewRowInitiatingEventArgs>(this.AddNewRowInChildGrid);
            
            #line default
            #line hidden
            
            #line 4444 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfSupEcoASec9Of5.AddHandler(System.Windows.Input.Keyboard.KeyDownEvent, new System.Windows.Input.KeyEventHandler(this.GridKeyDownEvent));
            
            #line default
            #line hidden
            
            #line 4444 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfSupEcoASec9Of5.CurrentCellActivated += new System.EventHandler<Syncfusion.UI.Xaml.Grid.CurrentCellActivatedEventArgs>(this.AddRowOnKeyDown);
            
            #line default
            #line hidden
            
            #line 4444 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfSupEcoASec9Of5.ItemsSourceChanged += new System.EventHandler<Syncfusion.UI.Xaml.Grid.GridItemsSourceChangedEventArgs>(this.Grid_ItemsSourceChanged);
            
            #line default
            #line hidden
            return;
            case 239:
            this.TabEcomOrEcomA = ((Syncfusion.Windows.Tools.Controls.TabItemExt)(target));
            return;
            case 240:
            this.TabEcomOrEcomAMain = ((Syncfusion.Windows.Tools.Controls.TabControlExt)(target));
            return;
            case 241:
            this.TabEcom = ((Syncfusion.Windows.Tools.Controls.TabItemExt)(target));
            return;
            case 242:
            this.LicNoteTable15 = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 243:
            this.btnAdvisoryNotes1 = ((System.Windows.Controls.Button)(target));
            
            #line 4466 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.btnAdvisoryNotes1.Click += new System.Windows.RoutedEventHandler(this.btnAdvisoryNotes_Click);
            
            #line default
            #line hidden
            return;
            case 244:
            this.TabSubECOM = ((Syncfusion.Windows.Tools.Controls.TabControlExt)(target));
            return;
            case 245:
            this.tabEcomB2b = ((Syncfusion.Windows.Tools.Controls.TabItemExt)(target));
            return;
            case 246:
            this.btnEcomB2bErrorRecord = ((System.Windows.Controls.Button)(target));
            
            #line 4512 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.btnEcomB2bErrorRecord.Click += new System.Windows.RoutedEventHandler(this.btnEcomB2bErrorRecord_Click);
            
            #line default
            #line hidden
            return;
            case 247:
            this.btnEcomB2bAllRecord = ((System.Windows.Controls.Button)(target));
            
            #line 4515 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.btnEcomB2bAllRecord.Click += new System.Windows.RoutedEventHandler(this.btnEcomB2bAllRecord_Click);
            
            #line default
            #line hidden
            return;
            case 248:
            this.sfEcomB2binv = ((Syncfusion.UI.Xaml.Grid.SfDataGrid)(target));
            
            #line 4593 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfEcomB2binv.RowValidated += new System.EventHandler<Syncfusion.UI.Xaml.Grid.RowValidatedEventArgs>(this.Schedule_RowValidated);
            
            #line default
            #line hidden
            
            #line 4593 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfEcomB2binv.GridPasteContent += new System.EventHandler<Syncfusion.UI.Xaml.Grid.GridCopyPasteEventArgs>(this.SfGrid_GridPasteContent);
            
            #line default
            #line hidden
            
            #line 4593 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfEcomB2binv.CurrentCellBeginEdit += new System.EventHandler<Syncfusion.UI.Xaml.Grid.CurrentCellBeginEditEventArgs>(this.CurrentCellBeginEditEvent);
            
            #line default
            #line hidden
            
            #line 4593 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfEcomB2binv.CurrentCellEndEdit += new System.EventHandler<Syncfusion.UI.Xaml.Grid.CurrentCellEndEditEventArgs>(this.CurrentCellEndEditEcomB2BEvent);
            
            #line default
            #line hidden
            
            #line 4593 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfEcomB2binv.AddNewRowInitiating += new System.EventHandler<Syncfusion.UI.Xaml.Grid.AddNewRowInitiatingEventArgs>(this.AddNewRowInChildGrid);
            
            #line default
            #line hidden
            
            #line 4593 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfEcomB2binv.AddHandler(System.Windows.Input.Keyboard.KeyDownEvent, new System.Windows.Input.KeyEventHandler(this.GridKeyDownEvent));
            
            #line default
            #line hidden
            
            #line 4593 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfEcomB2binv.CurrentCellActivated += new System.EventHandler<Syncfusion.UI.Xaml.Grid.CurrentCellActivatedEventArgs>(this.AddRowOnKeyDown);
            
            #line default
            #line hidden
            
            #line 4593 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfEcomB2binv.ItemsSourceChanged += new System.EventHandler<Syncfusion.UI.Xaml.Grid.GridItemsSourceChangedEventArgs>(this.Grid_ItemsSourceChanged);
            
            #line default
            #line hidden
            return;
            case 249:
            this.tabEcomB2c = ((Syncfusion.Windows.Tools.Controls.TabItemExt)(target));
            return;
            case 250:
            this.btnEcomB2cErrorRecord = ((System.Windows.Controls.Button)(target));
            
            #line 4654 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.btnEcomB2cErrorRecord.Click += new System.Windows.RoutedEventHandler(this.btnEcomB2cErrorRecord_Click);
            
            #line default
            #line hidden
            return;
            case 251:
            this.btnEcomB2cAllRecord = ((System.Windows.Controls.Button)(target));
            
            #line 4657 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.btnEcomB2cAllRecord.Click += new System.Windows.RoutedEventHandler(this.btnEcomB2cAllRecord_Click);
            
            #line default
            #line hidden
            return;
            case 252:
            this.sfEcomB2cinv = ((Syncfusion.UI.Xaml.Grid.SfDataGrid)(target));
            
            #line 4735 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfEcomB2cinv.RowValidated += new System.EventHandler<Syncfusion.UI.Xaml.Grid.RowValidatedEventArgs>(this.Schedule_RowValidated);
            
            #line default
            #line hidden
            
            #line 4735 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfEcomB2cinv.GridPasteContent += new System.EventHandler<Syncfusion.UI.Xaml.Grid.GridCopyPasteEventArgs>(this.SfGrid_GridPasteContent);
            
            #line default
            #line hidden
            
            #line 4735 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfEcomB2cinv.CurrentCellBeginEdit += new System.EventHandler<Syncfusion.UI.Xaml.Grid.CurrentCellBeginEditEventArgs>(this.CurrentCellBeginEditEvent);
            
            #line default
            #line hidden
            
            #line 4735 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfEcomB2cinv.CurrentCellEndEdit += new System.EventHandler<Syncfusion.UI.Xaml.Grid.CurrentCellEndEditEventArgs>(this.CurrentCellEndEditEcomB2CEvent);
            
            #line default
            #line hidden
            
            #line 4735 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfEcomB2cinv.AddNewRowInitiating += new System.EventHandler<Syncfusion.UI.Xaml.Grid.AddNewRowInitiatingEventArgs>(this.AddNewRowInChildGrid);
            
            #line default
            #line hidden
            
            #line 4735 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfEcomB2cinv.AddHandler(System.Windows.Input.Keyboard.KeyDownEvent, new System.Windows.Input.KeyEventHandler(this.GridKeyDownEvent));
            
            #line default
            #line hidden
            
            #line 4735 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfEcomB2cinv.CurrentCellActivated += new System.EventHandler<Syncfusion.UI.Xaml.Grid.CurrentCellActivatedEventArgs>(this.AddRowOnKeyDown);
            
            #line default
            #line hidden
            
            #line 4735 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfEcomB2cinv.ItemsSourceChanged += new System.EventHandler<Syncfusion.UI.Xaml.Grid.GridItemsSourceChangedEventArgs>(this.Grid_ItemsSourceChanged);
            
            #line default
            #line hidden
            return;
            case 253:
            this.tabEcomUrp2b = ((Syncfusion.Windows.Tools.Controls.TabItemExt)(target));
            return;
            case 254:
            this.btnEcomUrp2bErrorRecord = ((System.Windows.Controls.Button)(target));
            
            #line 4795 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.btnEcomUrp2bErrorRecord.Click += new System.Windows.RoutedEventHandler(this.btnEcomUrp2bErrorRecord_Click);
            
            #line default
            #line hidden
            return;
            case 255:
            this.btnEcomUrp2bAllRecord = ((System.Windows.Controls.Button)(target));
            
            #line 4798 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.btnEcomUrp2bAllRecord.Click += new System.Windows.RoutedEventHandler(this.btnEcomUrp2bAllRecord_Click);
            
            #line default
            #line hidden
            return;
            case 256:
            this.sfEcomUrp2binv = ((Syncfusion.UI.Xaml.Grid.SfDataGrid)(target));
            
            #line 4876 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfEcomUrp2binv.RowValidated += new System.EventHandler<Syncfusion.UI.Xaml.Grid.RowValidatedEventArgs>(this.Schedule_RowValidated);
            
            #line default
            #line hidden
            
            #line 4876 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfEcomUrp2binv.GridPasteContent += new System.EventHandler<Syncfusion.UI.Xaml.Grid.GridCopyPasteEventArgs>(this.SfGrid_GridPasteContent);
            
            #line default
            #line hidden
            
            #line 4876 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfEcomUrp2binv.CurrentCellBeginEdit += new System.EventHandler<Syncfusion.UI.Xaml.Grid.CurrentCellBeginEditEventArgs>(this.CurrentCellBeginEditEvent);
            
            #line default
            #line hidden
            
            #line 4876 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfEcomUrp2binv.CurrentCellEndEdit += new System.EventHandler<Syncfusion.UI.Xaml.Grid.CurrentCellEndEditEventArgs>(this.CurrentCellEndEditEcomURP2BEvent);
            
            #line default
            #line hidden
            
            #line 4876 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfEcomUrp2binv.AddNewRowInitiating += new System.EventHandler<Syncfusion.UI.Xaml.Grid.AddNewRowInitiatingEventArgs>(this.AddNewRowInChildGrid);
            
            #line default
            #line hidden
            
            #line 4876 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfEcomUrp2binv.AddHandler(System.Windows.Input.Keyboard.KeyDownEvent, new System.Windows.Input.KeyEventHandler(this.GridKeyDownEvent));
            
            #line default
            #line hidden
            
            #line 4876 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfEcomUrp2binv.CurrentCellActivated += new System.EventHandler<Syncfusion.UI.Xaml.Grid.CurrentCellActivatedEventArgs>(this.AddRowOnKeyDown);
            
            #line default
            #line hidden
            
            #line 4876 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfEcomUrp2binv.ItemsSourceChanged += new System.EventHandler<Syncfusion.UI.Xaml.Grid.GridItemsSourceChangedEventArgs>(this.Grid_ItemsSourceChanged);
            
            #line default
            #line hidden
            return;
            case 257:
            this.tabEcomUrp2c = ((Syncfusion.Windows.Tools.Controls.TabItemExt)(target));
            return;
            case 258:
            this.btnEcomUrp2cErrorRecord = ((System.Windows.Controls.Button)(target));
            
            #line 4936 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.btnEcomUrp2cErrorRecord.Click += new System.Windows.RoutedEventHandler(this.btnEcomUrp2cErrorRecord_Click);
            
            #line default
            #line hidden
            return;
            case 259:
            this.btnEcomUrp2cAllRecord = ((System.Windows.Controls.Button)(target));
            
            #line 4939 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.btnEcomUrp2cAllRecord.Click += new System.Windows.RoutedEventHandler(this.btnEcomUrp2cAllRecord_Click);
            
            #line default
            #line hidden
            return;
            case 260:
            this.sfEcomUrp2cinv = ((Syncfusion.UI.Xaml.Grid.SfDataGrid)(target));
            
            #line 5017 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfEcomUrp2cinv.RowValidated += new System.EventHandler<Syncfusion.UI.Xaml.Grid.RowValidatedEventArgs>(this.Schedule_RowValidated);
            
            #line default
            #line hidden
            
            #line 5017 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfEcomUrp2cinv.GridPasteContent += new System.EventHandler<Syncfusion.UI.Xaml.Grid.GridCopyPasteEventArgs>(this.SfGrid_GridPasteContent);
            
            #line default
            #line hidden
            
            #line 5017 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfEcomUrp2cinv.CurrentCellBeginEdit += new System.EventHandler<Syncfusion.UI.Xaml.Grid.CurrentCellBeginEditEventArgs>(this.CurrentCellBeginEditEvent);
            
            #line default
            #line hidden
            
            #line 5017 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfEcomUrp2cinv.CurrentCellEndEdit += new System.EventHandler<Syncfusion.UI.Xaml.Grid.CurrentCellEndEditEventArgs>(this.CurrentCellEndEditEcomURP2CEvent);
            
            #line default
            #line hidden
            
            #line 5017 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfEcomUrp2cinv.AddNewRowInitiating += new System.EventHandler<Syncfusion.UI.Xaml.Grid.AddNewRowInitiatingEventArgs>(this.AddNewRowInChildGrid);
            
            #line default
            #line hidden
            
            #line 5017 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfEcomUrp2cinv.AddHandler(System.Windows.Input.Keyboard.KeyDownEvent, new System.Windows.Input.KeyEventHandler(this.GridKeyDownEvent));
            
            #line default
            #line hidden
            
            #line 5017 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfEcomUrp2cinv.CurrentCellActivated += new System.EventHandler<Syncfusion.UI.Xaml.Grid.CurrentCellActivatedEventArgs>(this.AddRowOnKeyDown);
            
            #line default
            #line hidden
            
            #line 5017 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfEcomUrp2cinv.ItemsSourceChanged += new System.EventHandler<Syncfusion.UI.Xaml.Grid.GridItemsSourceChangedEventArgs>(this.Grid_ItemsSourceChanged);
            
            #line default
            #line hidden
            return;
            case 261:
            this.TabEcomA = ((Syncfusion.Windows.Tools.Controls.TabItemExt)(target));
            return;
            case 262:
            this.LicNoteTable15A = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 263:
            this.TabSubECOMA = ((Syncfusion.Windows.Tools.Controls.TabControlExt)(target));
            return;
            case 264:
            this.tabEcomB2ba = ((Syncfusion.Windows.Tools.Controls.TabItemExt)(target));
            return;
            case 265:
            this.btnEcomB2baErrorRecord = ((System.Windows.Controls.Button)(target));
            
            #line 5063 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.btnEcomB2baErrorRecord.Click += new System.Windows.RoutedEventHandler(this.btnEcomB2baErrorRecord_Click);
            
            #line default
            #line hidden
            return;
            case 266:
            this.btnEcomB2baAllRecord = ((System.Windows.Controls.Button)(target));
            
            #line 5066 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.btnEcomB2baAllRecord.Click += new System.Windows.RoutedEventHandler(this.btnEcomB2baAllRecord_Click);
            
            #line default
            #line hidden
            return;
            case 267:
            this.sfEcomB2bainv = ((Syncfusion.UI.Xaml.Grid.SfDataGrid)(target));
            
            #line 5144 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfEcomB2bainv.RowValidated += new System.EventHandler<Syncfusion.UI.Xaml.Grid.RowValidatedEventArgs>(this.Schedule_RowValidated);
            
            #line default
            #line hidden
            
            #line 5144 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfEcomB2bainv.GridPasteContent += new System.EventHandler<Syncfusion.UI.Xaml.Grid.GridCopyPasteEventArgs>(this.SfGrid_GridPasteContent);
            
            #line default
            #line hidden
            
            #line 5144 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfEcomB2bainv.CurrentCellBeginEdit += new System.EventHandler<Syncfusion.UI.Xaml.Grid.CurrentCellBeginEditEventArgs>(this.CurrentCellBeginEditEvent);
            
            #line default
            #line hidden
            
            #line 5144 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfEcomB2bainv.CurrentCellEndEdit += new System.EventHandler<Syncfusion.UI.Xaml.Grid.CurrentCellEndEditEventArgs>(this.CurrentCellEndEditEcomB2BAEvent);
            
            #line default
            #line hidden
            
            #line 5144 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfEcomB2bainv.AddNewRowInitiating += new System.EventHandler<Syncfusion.UI.Xaml.Grid.AddNewRowInitiatingEventArgs>(this.AddNewRowInChildGrid);
            
            #line default
            #line hidden
            
            #line 5144 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfEcomB2bainv.AddHandler(System.Windows.Input.Keyboard.KeyDownEvent, new System.Windows.Input.KeyEventHandler(this.GridKeyDownEvent));
            
            #line default
            #line hidden
            
            #line 5144 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfEcomB2bainv.CurrentCellActivated += new System.EventHandler<Syncfusion.UI.Xaml.Grid.CurrentCellActivatedEventArgs>(this.AddRowOnKeyDown);
            
            #line default
            #line hidden
            
            #line 5144 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfEcomB2bainv.ItemsSourceChanged += new System.EventHandler<Syncfusion.UI.Xaml.Grid.GridItemsSourceChangedEventArgs>(this.Grid_ItemsSourceChanged);
            
            #line default
            #line hidden
            return;
            case 268:
            this.tabEcomUrp2ba = ((Syncfusion.Windows.Tools.Controls.TabItemExt)(target));
            return;
            case 269:
            this.btnEcomUrp2baErrorRecord = ((System.Windows.Controls.Button)(target));
            
            #line 5205 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.btnEcomUrp2baErrorRecord.Click += new System.Windows.RoutedEventHandler(this.btnEcomUrp2baErrorRecord_Click);
            
            #line default
            #line hidden
            return;
            case 270:
            this.btnEcomUrp2baAllRecord = ((System.Windows.Controls.Button)(target));
            
            #line 5208 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.btnEcomUrp2baAllRecord.Click += new System.Windows.RoutedEventHandler(this.btnEcomUrp2baAllRecord_Click);
            
            #line default
            #line hidden
            return;
            case 271:
            this.sfEcomUrp2bainv = ((Syncfusion.UI.Xaml.Grid.SfDataGrid)(target));
            
            #line 5286 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfEcomUrp2bainv.RowValidated += new System.EventHandler<Syncfusion.UI.Xaml.Grid.RowValidatedEventArgs>(this.Schedule_RowValidated);
            
            #line default
            #line hidden
            
            #line 5286 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfEcomUrp2bainv.GridPasteContent += new System.EventHandler<Syncfusion.UI.Xaml.Grid.GridCopyPasteEventArgs>(this.SfGrid_GridPasteContent);
            
            #line default
            #line hidden
            
            #line 5286 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfEcomUrp2bainv.CurrentCellBeginEdit += new System.EventHandler<Syncfusion.UI.Xaml.Grid.CurrentCellBeginEditEventArgs>(this.CurrentCellBeginEditEvent);
            
            #line default
            #line hidden
            
            #line 5286 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfEcomUrp2bainv.CurrentCellEndEdit += new System.EventHandler<Syncfusion.UI.Xaml.Grid.CurrentCellEndEditEventArgs>(this.CurrentCellEndEditEcomURP2BAEvent);
            
            #line default
            #line hidden
            
            #line 5286 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfEcomUrp2bainv.AddNewRowInitiating += new System.EventHandler<Syncfusion.UI.Xaml.Grid.AddNewRowInitiatingEventArgs>(this.AddNewRowInChildGrid);
            
            #line default
            #line hidden
            
            #line 5286 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfEcomUrp2bainv.AddHandler(System.Windows.Input.Keyboard.KeyDownEvent, new System.Windows.Input.KeyEventHandler(this.GridKeyDownEvent));
            
            #line default
            #line hidden
            
            #line 5286 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfEcomUrp2bainv.CurrentCellActivated += new System.EventHandler<Syncfusion.UI.Xaml.Grid.CurrentCellActivatedEventArgs>(this.AddRowOnKeyDown);
            
            #line default
            #line hidden
            
            #line 5286 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfEcomUrp2bainv.ItemsSourceChanged += new System.EventHandler<Syncfusion.UI.Xaml.Grid.GridItemsSourceChangedEventArgs>(this.Grid_ItemsSourceChanged);
            
            #line default
            #line hidden
            return;
            case 272:
            this.tabEcomB2ca = ((Syncfusion.Windows.Tools.Controls.TabItemExt)(target));
            return;
            case 273:
            this.btnEcomB2caErrorRecord = ((System.Windows.Controls.Button)(target));
            
            #line 5347 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.btnEcomB2caErrorRecord.Click += new System.Windows.RoutedEventHandler(this.btnEcomB2caErrorRecord_Click);
            
            #line default
            #line hidden
            return;
            case 274:
            this.btnEcomB2caAllRecord = ((System.Windows.Controls.Button)(target));
            
            #line 5350 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.btnEcomB2caAllRecord.Click += new System.Windows.RoutedEventHandler(this.btnEcomB2caAllRecord_Click);
            
            #line default
            #line hidden
            return;
            case 275:
            this.sfEcomB2cainv = ((Syncfusion.UI.Xaml.Grid.SfDataGrid)(target));
            
            #line 5428 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfEcomB2cainv.RowValidated += new System.EventHandler<Syncfusion.UI.Xaml.Grid.RowValidatedEventArgs>(this.Schedule_RowValidated);
            
            #line default
            #line hidden
            
            #line 5428 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfEcomB2cainv.GridPasteContent += new System.EventHandler<Syncfusion.UI.Xaml.Grid.GridCopyPasteEventArgs>(this.SfGrid_GridPasteContent);
            
            #line default
            #line hidden
            
            #line 5428 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfEcomB2cainv.CurrentCellBeginEdit += new System.EventHandler<Syncfusion.UI.Xaml.Grid.CurrentCellBeginEditEventArgs>(this.CurrentCellBeginEditEvent);
            
            #line default
            #line hidden
            
            #line 5428 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfEcomB2cainv.CurrentCellEndEdit += new System.EventHandler<Syncfusion.UI.Xaml.Grid.CurrentCellEndEditEventArgs>(this.CurrentCellEndEditEcomB2CAEvent);
            
            #line default
            #line hidden
            
            #line 5428 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfEcomB2cainv.AddNewRowInitiating += new System.EventHandler<Syncfusion.UI.Xaml.Grid.AddNewRowInitiatingEventArgs>(this.AddNewRowInChildGrid);
            
            #line default
            #line hidden
            
            #line 5428 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfEcomB2cainv.AddHandler(System.Windows.Input.Keyboard.KeyDownEvent, new System.Windows.Input.KeyEventHandler(this.GridKeyDownEvent));
            
            #line default
            #line hidden
            
            #line 5428 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfEcomB2cainv.CurrentCellActivated += new System.EventHandler<Syncfusion.UI.Xaml.Grid.CurrentCellActivatedEventArgs>(this.AddRowOnKeyDown);
            
            #line default
            #line hidden
            
            #line 5428 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfEcomB2cainv.ItemsSourceChanged += new System.EventHandler<Syncfusion.UI.Xaml.Grid.GridItemsSourceChangedEventArgs>(this.Grid_ItemsSourceChanged);
            
            #line default
            #line hidden
            return;
            case 276:
            this.tabEcomUrp2ca = ((Syncfusion.Windows.Tools.Controls.TabItemExt)(target));
            return;
            case 277:
            this.btnEcomUrp2caErrorRecord = ((System.Windows.Controls.Button)(target));
            
            #line 5488 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.btnEcomUrp2caErrorRecord.Click += new System.Windows.RoutedEventHandler(this.btnEcomUrp2caErrorRecord_Click);
            
            #line default
            #line hidden
            return;
            case 278:
            this.btnEcomUrp2caAllRecord = ((System.Windows.Controls.Button)(target));
            
            #line 5491 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.btnEcomUrp2caAllRecord.Click += new System.Windows.RoutedEventHandler(this.btnEcomUrp2caAllRecord_Click);
            
            #line default
            #line hidden
            return;
            case 279:
            this.sfEcomUrp2cainv = ((Syncfusion.UI.Xaml.Grid.SfDataGrid)(target));
            
            #line 5569 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfEcomUrp2cainv.RowValidated += new System.EventHandler<Syncfusion.UI.Xaml.Grid.RowValidatedEventArgs>(this.Schedule_RowValidated);
            
            #line default
            #line hidden
            
            #line 5569 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfEcomUrp2cainv.GridPasteContent += new System.EventHandler<Syncfusion.UI.Xaml.Grid.GridCopyPasteEventArgs>(this.SfGrid_GridPasteContent);
            
            #line default
            #line hidden
            
            #line 5569 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfEcomUrp2cainv.CurrentCellBeginEdit += new System.EventHandler<Syncfusion.UI.Xaml.Grid.CurrentCellBeginEditEventArgs>(this.CurrentCellBeginEditEvent);
            
            #line default
            #line hidden
            
            #line 5569 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfEcomUrp2cainv.CurrentCellEndEdit += new System.EventHandler<Syncfusion.UI.Xaml.Grid.CurrentCellEndEditEventArgs>(this.CurrentCellEndEditEcomURP2CAEvent);
            
            #line default
            #line hidden
            
            #line 5569 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfEcomUrp2cainv.AddNewRowInitiating += new System.EventHandler<Syncfusion.UI.Xaml.Grid.AddNewRowInitiatingEventArgs>(this.AddNewRowInChildGrid);
            
            #line default
            #line hidden
            
            #line 5569 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfEcomUrp2cainv.AddHandler(System.Windows.Input.Keyboard.KeyDownEvent, new System.Windows.Input.KeyEventHandler(this.GridKeyDownEvent));
            
            #line default
            #line hidden
            
            #line 5569 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfEcomUrp2cainv.CurrentCellActivated += new System.EventHandler<Syncfusion.UI.Xaml.Grid.CurrentCellActivatedEventArgs>(this.AddRowOnKeyDown);
            
            #line default
            #line hidden
            
            #line 5569 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfEcomUrp2cainv.ItemsSourceChanged += new System.EventHandler<Syncfusion.UI.Xaml.Grid.GridItemsSourceChangedEventArgs>(this.Grid_ItemsSourceChanged);
            
            #line default
            #line hidden
            return;
            case 280:
            this.sfDownloadedSummary = ((Syncfusion.UI.Xaml.Grid.SfDataGrid)(target));
            
            #line 5635 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfDownloadedSummary.RowValidated += new System.EventHandler<Syncfusion.UI.Xaml.Grid.RowValidatedEventArgs>(this.Schedule_RowValidated);
            
            #line default
            #line hidden
            return;
            case 281:
            this.sfDownloadedSecSummary = ((Syncfusion.UI.Xaml.Grid.SfDataGrid)(target));
            
            #line 5823 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfDownloadedSecSummary.RowValidated += new System.EventHandler<Syncfusion.UI.Xaml.Grid.RowValidatedEventArgs>(this.Schedule_RowValidated);
            
            #line default
            #line hidden
            return;
            case 282:
            this.sfSubSectionSummaries = ((Syncfusion.UI.Xaml.Grid.SfDataGrid)(target));
            
            #line 5839 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfSubSectionSummaries.RowValidated += new System.EventHandler<Syncfusion.UI.Xaml.Grid.RowValidatedEventArgs>(this.Schedule_RowValidated);
            
            #line default
            #line hidden
            return;
            case 283:
            this.sfSubSectionCPSummary = ((Syncfusion.UI.Xaml.Grid.SfDataGrid)(target));
            
            #line 5853 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfSubSectionCPSummary.RowValidated += new System.EventHandler<Syncfusion.UI.Xaml.Grid.RowValidatedEventArgs>(this.Schedule_RowValidated);
            
            #line default
            #line hidden
            return;
            case 284:
            this.sfSubSectionStateCodeSummary = ((Syncfusion.UI.Xaml.Grid.SfDataGrid)(target));
            
            #line 5867 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfSubSectionStateCodeSummary.RowValidated += new System.EventHandler<Syncfusion.UI.Xaml.Grid.RowValidatedEventArgs>(this.Schedule_RowValidated);
            
            #line default
            #line hidden
            return;
            case 285:
            this.sfDownloadedCPSummary = ((Syncfusion.UI.Xaml.Grid.SfDataGrid)(target));
            
            #line 5898 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfDownloadedCPSummary.RowValidated += new System.EventHandler<Syncfusion.UI.Xaml.Grid.RowValidatedEventArgs>(this.Schedule_RowValidated);
            
            #line default
            #line hidden
            return;
            case 286:
            this.sfDownloadedSCSummary = ((Syncfusion.UI.Xaml.Grid.SfDataGrid)(target));
            
            #line 5930 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfDownloadedSCSummary.RowValidated += new System.EventHandler<Syncfusion.UI.Xaml.Grid.RowValidatedEventArgs>(this.Schedule_RowValidated);
            
            #line default
            #line hidden
            return;
            case 287:
            this.sfTypeSummary = ((Syncfusion.UI.Xaml.Grid.SfDataGrid)(target));
            
            #line 5959 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfTypeSummary.RowValidated += new System.EventHandler<Syncfusion.UI.Xaml.Grid.RowValidatedEventArgs>(this.Schedule_RowValidated);
            
            #line default
            #line hidden
            return;
            case 288:
            this.sfNilSecSummary = ((Syncfusion.UI.Xaml.Grid.SfDataGrid)(target));
            
            #line 5974 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfNilSecSummary.RowValidated += new System.EventHandler<Syncfusion.UI.Xaml.Grid.RowValidatedEventArgs>(this.Schedule_RowValidated);
            
            #line default
            #line hidden
            return;
            case 289:
            this.sfDocIssueSummary = ((Syncfusion.UI.Xaml.Grid.SfDataGrid)(target));
            
            #line 5995 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfDocIssueSummary.RowValidated += new System.EventHandler<Syncfusion.UI.Xaml.Grid.RowValidatedEventArgs>(this.Schedule_RowValidated);
            
            #line default
            #line hidden
            return;
            case 290:
            this.docSchemaValidationError = ((System.Windows.Controls.DockPanel)(target));
            return;
            case 291:
            this.ErrorList = ((System.Windows.Controls.ListBox)(target));
            return;
            case 292:
            this.docSoftwareValidationError = ((System.Windows.Controls.DockPanel)(target));
            return;
            case 293:
            this.sfError = ((Syncfusion.UI.Xaml.Grid.SfDataGrid)(target));
            
            #line 6057 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfError.CellDoubleTapped += new System.EventHandler<Syncfusion.UI.Xaml.Grid.GridCellDoubleTappedEventArgs>(this.sfError_CellDoubleTapped);
            
            #line default
            #line hidden
            return;
            case 294:
            this.btnReconcileData = ((System.Windows.Controls.Button)(target));
            
            #line 6150 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.btnReconcileData.Click += new System.Windows.RoutedEventHandler(this.btnReconcileData_Click);
            
            #line default
            #line hidden
            return;
            case 295:
            this.btnExportReconciliationResultToExcel = ((System.Windows.Controls.Button)(target));
            
            #line 6157 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.btnExportReconciliationResultToExcel.Click += new System.Windows.RoutedEventHandler(this.btnExportReconciliationResultToExcel_Click);
            
            #line default
            #line hidden
            return;
            case 296:
            this.btnUnmarkMissingData = ((System.Windows.Controls.Button)(target));
            
            #line 6163 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.btnUnmarkMissingData.Click += new System.Windows.RoutedEventHandler(this.btnUnmarkMissingData_Click);
            
            #line default
            #line hidden
            return;
            case 297:
            this.chkMatchWithRounding = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 298:
            this.txtAmountDifference = ((System.Windows.Controls.TextBox)(target));
            return;
            case 299:
            this.chkMatchWithoutInvNo = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 300:
            this.tabMainTab = ((Syncfusion.Windows.Tools.Controls.TabControlExt)(target));
            return;
            case 301:
            this.tabB2bReconcilationMainTab = ((Syncfusion.Windows.Tools.Controls.TabControlExt)(target));
            
            #line 6234 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.tabB2bReconcilationMainTab.SelectedIndexChanged += new System.Windows.PropertyChangedCallback(this.tabB2bReconcilationMainTab_SelectedIndexChanged);
            
            #line default
            #line hidden
            return;
            case 302:
            this.TabB2bMatchRecord = ((Syncfusion.Windows.Tools.Controls.TabItemExt)(target));
            return;
            case 303:
            this.sfB2bMatchInv = ((Syncfusion.UI.Xaml.Grid.SfDataGrid)(target));
            
            #line 6278 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfB2bMatchInv.GridPasteContent += new System.EventHandler<Syncfusion.UI.Xaml.Grid.GridCopyPasteEventArgs>(this.SfGrid_GridPasteContent);
            
            #line default
            #line hidden
            
            #line 6279 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfB2bMatchInv.AddHandler(System.Windows.Input.Keyboard.KeyDownEvent, new System.Windows.Input.KeyEventHandler(this.GridKeyDownMatchEvent));
            
            #line default
            #line hidden
            
            #line 6280 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfB2bMatchInv.CurrentCellBeginEdit += new System.EventHandler<Syncfusion.UI.Xaml.Grid.CurrentCellBeginEditEventArgs>(this.CurrentCellBeginEditEvent);
            
            #line default
            #line hidden
            
            #line 6281 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfB2bMatchInv.CurrentCellEndEdit += new System.EventHandler<Syncfusion.UI.Xaml.Grid.CurrentCellEndEditEventArgs>(this.CurrentCellEndEditB2bMatchInvEvent);
            
            #line default
            #line hidden
            return;
            case 304:
            this.TabB2bMismatchRecord = ((Syncfusion.Windows.Tools.Controls.TabItemExt)(target));
            return;
            case 305:
            this.btnReplaceAllSavedDataWithDownloadDataForMismatchB2b = ((System.Windows.Controls.Button)(target));
            
            #line 6305 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.btnReplaceAllSavedDataWithDownloadDataForMismatchB2b.Click += new System.Windows.RoutedEventHandler(this.btnReplaceAllSavedDataWithDownloadDataForMismatchB2b_Click);
            
            #line default
            #line hidden
            return;
            case 306:
            this.sfB2bMisMatchInv = ((Syncfusion.UI.Xaml.Grid.SfDataGrid)(target));
            
            #line 6311 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfB2bMisMatchInv.GridPasteContent += new System.EventHandler<Syncfusion.UI.Xaml.Grid.GridCopyPasteEventArgs>(this.SfGrid_GridPasteContent);
            
            #line default
            #line hidden
            
            #line 6312 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfB2bMisMatchInv.AddHandler(System.Windows.Input.Keyboard.KeyDownEvent, new System.Windows.Input.KeyEventHandler(this.GridKeyDownMisMatchEvent));
            
            #line default
            #line hidden
            
            #line 6313 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfB2bMisMatchInv.CurrentCellBeginEdit += new System.EventHandler<Syncfusion.UI.Xaml.Grid.CurrentCellBeginEditEventArgs>(this.CurrentCellBeginEditEvent);
            
            #line default
            #line hidden
            
            #line 6314 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfB2bMisMatchInv.CurrentCellEndEdit += new System.EventHandler<Syncfusion.UI.Xaml.Grid.CurrentCellEndEditEventArgs>(this.CurrentCellEndEditB2bMisMatchInvEvent);
            
            #line default
            #line hidden
            return;
            case 307:
            this.TabB2bNotInSavedData = ((Syncfusion.Windows.Tools.Controls.TabItemExt)(target));
            return;
            case 308:
            this.btnAddRecordToSavedDataForB2b = ((System.Windows.Controls.Button)(target));
            
            #line 6338 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.btnAddRecordToSavedDataForB2b.Click += new System.Windows.RoutedEventHandler(this.btnAddRecordToSavedDataForB2b_Click);
            
            #line default
            #line hidden
            return;
            case 309:
            this.sfB2bNotInSavedDataInv = ((Syncfusion.UI.Xaml.Grid.SfDataGrid)(target));
            
            #line 6344 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfB2bNotInSavedDataInv.GridPasteContent += new System.EventHandler<Syncfusion.UI.Xaml.Grid.GridCopyPasteEventArgs>(this.SfGrid_GridPasteContent);
            
            #line default
            #line hidden
            
            #line 6345 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfB2bNotInSavedDataInv.AddHandler(System.Windows.Input.Keyboard.KeyDownEvent, new System.Windows.Input.KeyEventHandler(this.GridKeyDownNotInSavedDataEvent));
            
            #line default
            #line hidden
            
            #line 6346 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfB2bNotInSavedDataInv.CurrentCellBeginEdit += new System.EventHandler<Syncfusion.UI.Xaml.Grid.CurrentCellBeginEditEventArgs>(this.CurrentCellBeginEditEvent);
            
            #line default
            #line hidden
            
            #line 6347 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfB2bNotInSavedDataInv.CurrentCellEndEdit += new System.EventHandler<Syncfusion.UI.Xaml.Grid.CurrentCellEndEditEventArgs>(this.CurrentCellEndEditB2bNotInSavedDataInvEvent);
            
            #line default
            #line hidden
            return;
            case 310:
            this.TabB2bNotDownloadData = ((Syncfusion.Windows.Tools.Controls.TabItemExt)(target));
            return;
            case 311:
            this.sfB2bNotInDownloadData = ((Syncfusion.UI.Xaml.Grid.SfDataGrid)(target));
            
            #line 6373 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfB2bNotInDownloadData.GridPasteContent += new System.EventHandler<Syncfusion.UI.Xaml.Grid.GridCopyPasteEventArgs>(this.SfGrid_GridPasteContent);
            
            #line default
            #line hidden
            
            #line 6374 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfB2bNotInDownloadData.AddHandler(System.Windows.Input.Keyboard.KeyDownEvent, new System.Windows.Input.KeyEventHandler(this.GridKeyDownNotInDownloadDataEvent));
            
            #line default
            #line hidden
            
            #line 6375 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfB2bNotInDownloadData.CurrentCellBeginEdit += new System.EventHandler<Syncfusion.UI.Xaml.Grid.CurrentCellBeginEditEventArgs>(this.CurrentCellBeginEditEvent);
            
            #line default
            #line hidden
            
            #line 6376 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfB2bNotInDownloadData.CurrentCellEndEdit += new System.EventHandler<Syncfusion.UI.Xaml.Grid.CurrentCellEndEditEventArgs>(this.CurrentCellEndEditB2bNotInDownloadDataEvent);
            
            #line default
            #line hidden
            return;
            case 312:
            this.tabCdnReconcilationMainTab = ((Syncfusion.Windows.Tools.Controls.TabControlExt)(target));
            
            #line 6411 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.tabCdnReconcilationMainTab.SelectedIndexChanged += new System.Windows.PropertyChangedCallback(this.tabCdnReconcilationMainTab_SelectedIndexChanged);
            
            #line default
            #line hidden
            return;
            case 313:
            this.TabCdnMatchRecord = ((Syncfusion.Windows.Tools.Controls.TabItemExt)(target));
            return;
            case 314:
            this.sfCdnMatchRecord = ((Syncfusion.UI.Xaml.Grid.SfDataGrid)(target));
            
            #line 6428 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfCdnMatchRecord.GridPasteContent += new System.EventHandler<Syncfusion.UI.Xaml.Grid.GridCopyPasteEventArgs>(this.SfGrid_GridPasteContent);
            
            #line default
            #line hidden
            
            #line 6429 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfCdnMatchRecord.CurrentCellBeginEdit += new System.EventHandler<Syncfusion.UI.Xaml.Grid.CurrentCellBeginEditEventArgs>(this.CurrentCellBeginEditEvent);
            
            #line default
            #line hidden
            
            #line 6430 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfCdnMatchRecord.CurrentCellEndEdit += new System.EventHandler<Syncfusion.UI.Xaml.Grid.CurrentCellEndEditEventArgs>(this.CurrentCellEndEditCDNMatchEvent);
            
            #line default
            #line hidden
            
            #line 6431 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfCdnMatchRecord.AddHandler(System.Windows.Input.Keyboard.KeyDownEvent, new System.Windows.Input.KeyEventHandler(this.GridKeyDownMatchEvent));
            
            #line default
            #line hidden
            return;
            case 315:
            this.TaCdnMismatchRecord = ((Syncfusion.Windows.Tools.Controls.TabItemExt)(target));
            return;
            case 316:
            this.btnReplaceAllSavedDataWithDownloadDataForMismatchCDN = ((System.Windows.Controls.Button)(target));
            
            #line 6451 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.btnReplaceAllSavedDataWithDownloadDataForMismatchCDN.Click += new System.Windows.RoutedEventHandler(this.btnReplaceAllSavedDataWithDownloadDataForMismatchCDN_Click);
            
            #line default
            #line hidden
            return;
            case 317:
            this.sfCdnMismatchRecord = ((Syncfusion.UI.Xaml.Grid.SfDataGrid)(target));
            
            #line 6457 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfCdnMismatchRecord.GridPasteContent += new System.EventHandler<Syncfusion.UI.Xaml.Grid.GridCopyPasteEventArgs>(this.SfGrid_GridPasteContent);
            
            #line default
            #line hidden
            
            #line 6458 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfCdnMismatchRecord.CurrentCellBeginEdit += new System.EventHandler<Syncfusion.UI.Xaml.Grid.CurrentCellBeginEditEventArgs>(this.CurrentCellBeginEditEvent);
            
            #line default
            #line hidden
            
            #line 6459 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfCdnMismatchRecord.CurrentCellEndEdit += new System.EventHandler<Syncfusion.UI.Xaml.Grid.CurrentCellEndEditEventArgs>(this.CurrentCellEndEditCDNMismatchEvent);
            
            #line default
            #line hidden
            
            #line 6460 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfCdnMismatchRecord.AddHandler(System.Windows.Input.Keyboard.KeyDownEvent, new System.Windows.Input.KeyEventHandler(this.GridKeyDownMisMatchEvent));
            
            #line default
            #line hidden
            return;
            case 318:
            this.TabCdnNotInSavedData = ((Syncfusion.Windows.Tools.Controls.TabItemExt)(target));
            return;
            case 319:
            this.btnAddRecordToSavedDataForCDN = ((System.Windows.Controls.Button)(target));
            
            #line 6485 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.btnAddRecordToSavedDataForCDN.Click += new System.Windows.RoutedEventHandler(this.btnAddRecordToSavedDataForCDN_Click);
            
            #line default
            #line hidden
            return;
            case 320:
            this.sfCdnNotInSavedDataRecord = ((Syncfusion.UI.Xaml.Grid.SfDataGrid)(target));
            
            #line 6491 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfCdnNotInSavedDataRecord.GridPasteContent += new System.EventHandler<Syncfusion.UI.Xaml.Grid.GridCopyPasteEventArgs>(this.SfGrid_GridPasteContent);
            
            #line default
            #line hidden
            
            #line 6492 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfCdnNotInSavedDataRecord.CurrentCellBeginEdit += new System.EventHandler<Syncfusion.UI.Xaml.Grid.CurrentCellBeginEditEventArgs>(this.CurrentCellBeginEditEvent);
            
            #line default
            #line hidden
            
            #line 6493 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfCdnNotInSavedDataRecord.CurrentCellEndEdit += new System.EventHandler<Syncfusion.UI.Xaml.Grid.CurrentCellEndEditEventArgs>(this.CurrentCellEndEditCDNNotInSavedDataEvent);
            
            #line default
            #line hidden
            
            #line 6494 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfCdnNotInSavedDataRecord.AddHandler(System.Windows.Input.Keyboard.KeyDownEvent, new System.Windows.Input.KeyEventHandler(this.GridKeyDownNotInSavedDataEvent));
            
            #line default
            #line hidden
            return;
            case 321:
            this.TabCdnNotInDownloadData = ((Syncfusion.Windows.Tools.Controls.TabItemExt)(target));
            return;
            case 322:
            this.sfCdnNotInDownloadDataRecord = ((Syncfusion.UI.Xaml.Grid.SfDataGrid)(target));
            
            #line 6512 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfCdnNotInDownloadDataRecord.GridPasteContent += new System.EventHandler<Syncfusion.UI.Xaml.Grid.GridCopyPasteEventArgs>(this.SfGrid_GridPasteContent);
            
            #line default
            #line hidden
            
            #line 6513 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfCdnNotInDownloadDataRecord.CurrentCellBeginEdit += new System.EventHandler<Syncfusion.UI.Xaml.Grid.CurrentCellBeginEditEventArgs>(this.CurrentCellBeginEditEvent);
            
            #line default
            #line hidden
            
            #line 6514 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfCdnNotInDownloadDataRecord.CurrentCellEndEdit += new System.EventHandler<Syncfusion.UI.Xaml.Grid.CurrentCellEndEditEventArgs>(this.CurrentCellEndEditCDNNotInDownloadDataEvent);
            
            #line default
            #line hidden
            
            #line 6515 "..\..\..\GSTR\GSTR1Upload.xaml"
            this.sfCdnNotInDownloadDataRecord.AddHandler(System.Windows.Input.Keyboard.KeyDownEvent, new System.Windows.Input.KeyEventHandler(this.GridKeyDownNotInDownloadDataEvent));
            
            #line default
            #line hidden
            return;
            case 323:
            this.sfDownloadLog = ((Syncfusion.UI.Xaml.Grid.SfDataGrid)(target));
            return;
            }
            this._contentLoaded = true;
        }
    }
}
