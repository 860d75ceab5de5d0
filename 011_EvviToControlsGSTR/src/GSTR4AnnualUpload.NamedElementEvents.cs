/*
 * Wires the upload control's named elements to their handler methods, and every subscription is
 * made in ConnectNamedElementEvents. Combo boxes, buttons, dropdown buttons, the main tab and the
 * data grids each get one or more handlers. Schedule grids share one set of handlers through
 * ConnectScheduleGrid, and each can add its own end-edit handler. Summary grids only get row
 * validation. Every subscription uses +=, so a second call would make each handler run twice per
 * event.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using EvviTo.API;
using EvviTo.Controls.Common;
using EvviTo.Core;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.Windows.Shared;
using Syncfusion.Windows.Tools.Controls;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR4AnnualUpload : ApiUCBase
    {
        #region Layout Elements

        #endregion

        #region Private Void

        private void ConnectNamedElementEvents()
        {
            Loaded += ApiUCBase_Loaded;

            cboYear.SelectionChanged += FYSelectionChanged;
            cboViewMode.SelectionChanged += ViewModeSelectionChanged;
            btnImportJson.Click += btnImportJson_Click;
            btnImportExcel.Click += btnImportExcel_Click;
            btnFillFromGSTR4A.Click += btnFillFromGSTR4A_Click;
            btnFillFromCMP08.Click += btnFillFromCMP08_Click;
            btnSave.Click += btnSave_Click;
            btnPrint.Click += btnPrint_Click;
            btnExportGstr4ToWord.Click += btnExportGstr4ToWord_Click;
            btnDownloadTemplate.Click += btnDownloadTemplate_Click;
            btnImportErrorFile.Click += btnImportError_Click;
            btnValidate.Click += btnValidate_Click;
            btnValidateGSTIN.Click += btnValidateGSTIN_Click;
            cboSignName.SelectionChanged += PANFromName_SelectionChanged;
            btnGetEVCOTP.Click += btnGetEVCOTP_Click;
            btnAutoFillGstr4Annual.DropDownClosed += btnAutoFillGstr4Annual_DropDownClosed;
            btnUpload.DropDownClosed += btnUploadGSTR4Annual_DropDownClosed;
            btnDownloadSummary.Click += btnDownloadSummary_Click;
            btnProceedToFile.Click += btnProceedToFile_Click;
            // This button reuses btnDownloadSummary_Click, so both buttons run the same handler,
            // which can tell them apart only through its sender argument.
            btnDownloadSummaryWithLiability.Click += btnDownloadSummary_Click;
            btnFileGstr4.Click += btnFileGstr4_Click;
            btnSendWhatsApp.Click += btnSendWhatsApp_Click;
            MainTab.SelectionChanged += MainTab_SelectionChanged;
            btnRefreshSummary.Click += btnRefreshSummary_Click;
            sfSummary.QueryCoveredRange += sfSummary_QueryCoveredRange;
            btnCheckReturnStatus.Click += btnCheckReturnStatus_Click;
            // The return-status grid gets row validation and begin-edit only, without the paste,
            // new-row, key-down, activation or items-source handlers that ConnectScheduleGrid
            // adds.
            sfReturnStatus.RowValidated += Schedule_RowValidated;
            sfReturnStatus.CurrentCellBeginEdit += CurrentCellBeginEditEvent;

            btnB2BORErrorRecord.Click += btnB2BORErrorRecord_Click;
            btnB2BORAllRecord.Click += btnB2BORAllRecord_Click;
            ConnectScheduleGrid(sfB2bor, CurrentCellEndEditB2BOREvent);

            btnB2BRErrorRecord.Click += btnB2BRErrorRecord_Click;
            btnB2BRAllRecord.Click += btnB2BRAllRecord_Click;
            ConnectScheduleGrid(sfB2br, CurrentCellEndEditB2BREvent);

            btnB2BURErrorRecord.Click += btnB2BURErrorRecord_Click;
            btnB2BURAllRecord.Click += btnB2BURAllRecord_Click;
            ConnectScheduleGrid(sfB2bur, CurrentCellEndEditB2BUREvent);

            btnIMPSErrorRecord.Click += btnIMPSErrorRecord_Click;
            btnIMPSAllRecord.Click += btnIMPSAllRecord_Click;
            ConnectScheduleGrid(sfImps, CurrentCellEndEditIMPSEvent);

            btnOutwardSupplyErrorRecord.Click += btnOutwardSupplyErrorRecord_Click;
            btnOutwardSupplyAllRecord.Click += btnOutwardSupplyAllRecord_Click;
            ConnectScheduleGrid(sfOutwardSupply, CurrentCellEndEditOutwardSupplyEvent);

            // Passing null gives these two grids every shared schedule handler except a
            // CurrentCellEndEdit handler.
            ConnectScheduleGrid(sfInwardSupply, null);
            ConnectScheduleGrid(sfTdsTcs, null);

            btnAutoSetOffWithAPI.Click += btnAutoSetOffWithAPI_Click;
            btnPreviewSummary.Click += btnPreviewSummary_Click;

            // These grids only receive Schedule_RowValidated, with no paste, edit or keyboard
            // handlers, unlike the schedule grids above.
            SfDataGrid[] summaryGrids =
            {
                sfDownloadedSummary, sfImpSupSummary, sfCmpSummary, sfInwardOutwardSupplySummary,
                sfTdsTcsSummary, sfTaxPaymentSummary, sfCmpPaymentSummary, sfNegativeLiabilitySummary,
                sfBalancePayableSummary, sfBalancePaidSummary
            };
            foreach (SfDataGrid summaryGrid in summaryGrids)
            {
                summaryGrid.RowValidated += Schedule_RowValidated;
            }

            sfError.CellDoubleTapped += sfError_CellDoubleTapped;
        }

        /// <summary>
        /// Attaches the handlers common to every schedule grid, and the end-edit handler is
        /// optional: a null endEditHandler skips only that subscription.
        /// </summary>
        private void ConnectScheduleGrid(SfDataGrid grid, EventHandler<CurrentCellEndEditEventArgs> endEditHandler)
        {
            grid.RowValidated += Schedule_RowValidated;
            grid.GridPasteContent += SfGrid_GridPasteContent;
            grid.CurrentCellBeginEdit += CurrentCellBeginEditEvent;
            if (endEditHandler != null)
            {
                grid.CurrentCellEndEdit += endEditHandler;
            }
            grid.AddNewRowInitiating += AddNewRowInChildGrid;
            // KeyDown is added as a routed event with the two-argument AddHandler, so
            // GridKeyDownEvent does not run for key presses already marked handled by the grid or
            // its inner elements.
            grid.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(GridKeyDownEvent));
            // AddRowOnKeyDown is tied to CurrentCellActivated here, not to a keyboard event.
            grid.CurrentCellActivated += AddRowOnKeyDown;
            // Grid_ItemsSourceChanged runs each time the grid's ItemsSource is replaced, so it
            // covers each new data source and not only the first.
            grid.ItemsSourceChanged += Grid_ItemsSourceChanged;
        }

        #endregion
    }
}
