/*
 * Connects this partial user control's buttons, combo boxes and schedule grids to their event
 * handlers in one method. Buttons get click handlers and combo boxes get selection-changed
 * handlers. Most schedule grids share the same row-validation, paste, key-down, cell-activation
 * and items-source handlers, while several tables have their own end-of-edit handler. A change to
 * any shared handler therefore affects every grid wired to it.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls.Primitives;

using EvviTo.API;
using EvviTo.Controls.Common;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR9CUploadNew : ApiUCBase
    {
        /// <summary>
        /// Every line subscribes with +=, so this method must run only once per instance. A second
        /// call would make each handler fire twice per event.
        /// </summary>
        private void ConnectLayoutEvents()
        {
            // WPF raises Loaded each time the control enters a loaded visual tree, so
            // ApiUCBase_Loaded can run more than once over the control's life.
            Loaded += ApiUCBase_Loaded;

            // The GSTR-9 auto-fill from the database (the other one, written against another program's data layer,
            // stays out of the build).
            btnAutoFillFromGstr9.Click += Autofill_button_Click;
            btnSave.Click += btnSave_Click;
            btnImportJson.Click += btnImportJson_Click;
            cboYear.SelectionChanged += FYSelectionChanged;
            btnPrint.Click += btnPrint_Click;
            btnExportToWord9C.Click += btnExportToWord9C_Click;
            cboViewMode.SelectionChanged += ViewModeSelectionChanged;
            cboSignName.SelectionChanged += PANFromName_SelectionChanged;
            btnGetEVCOTP.Click += btnGetEVCOTP_Click;
            btnSendWhatsApp.Click += btnSendWhatsApp_Click;
            btnAutoFillGSTR9C.Click += btnAutoFillGSTR9C_Click;
            btnUpload.Click += btnUpLoad_Click;
            btnDownLoad.Click += btnDownLoad_Click;
            btnFreezeGSTR9C.Click += btnFreezeGSTR9C_Click;
            // The liability button reuses the download handler, so both buttons run
            // btnDownLoad_Click and any change to it changes both.
            btnGetLiability.Click += btnDownLoad_Click;
            btnFileGSTR9C.Click += btnGSTR9CReturn_Click;
            btnCheckReturnStatus.Click += btnCheckReturnStatus_Click;
            btnAutoSetOffWithAPI.Click += btnAutoSetOffWithAPI_Click;

            // The return-status grid gets only row validation, with no paste, key, cell-activation
            // or items-source wiring.
            sfReturnStatus.RowValidated += Schedule_RowValidated;

            // Only Table 6 subscribes to AddNewRowInitiating, so whatever AddNewRowInChildGrid
            // sets on a new row applies to this grid alone.
            sfTable6.AddNewRowInitiating += AddNewRowInChildGrid;
            sfTable6.RowValidated += Schedule_RowValidated;
            sfTable6.CurrentCellEndEdit += CurrentCellEndEditTable6Event;
            sfTable6.GridPasteContent += SfGrid_GridPasteContent;
            // AddHandler without the handledEventsToo flag acts like an ordinary KeyDown
            // subscription, so GridKeyDownEvent never sees key presses the grid has already marked
            // handled.
            sfTable6.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(GridKeyDownEvent));
            sfTable6.CurrentCellActivated += AddRowOnKeyDown;
            sfTable6.ItemsSourceChanged += Grid_ItemsSourceChanged;

            sfTable8.RowValidated += Schedule_RowValidated;
            sfTable8.CurrentCellEndEdit += CurrentCellEndEditTable8Event;
            sfTable8.GridPasteContent += SfGrid_GridPasteContent;
            sfTable8.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(GridKeyDownEvent));
            sfTable8.CurrentCellActivated += AddRowOnKeyDown;
            sfTable8.ItemsSourceChanged += Grid_ItemsSourceChanged;

            sfTable10.RowValidated += Schedule_RowValidated;
            sfTable10.CurrentCellEndEdit += CurrentCellEndEditTable10Event;
            sfTable10.GridPasteContent += SfGrid_GridPasteContent;
            sfTable10.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(GridKeyDownEvent));
            sfTable10.CurrentCellActivated += AddRowOnKeyDown;
            sfTable10.ItemsSourceChanged += Grid_ItemsSourceChanged;

            sfTable13.RowValidated += Schedule_RowValidated;
            sfTable13.GridPasteContent += SfGrid_GridPasteContent;
            sfTable13.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(GridKeyDownEvent));
            sfTable13.CurrentCellActivated += AddRowOnKeyDown;
            sfTable13.ItemsSourceChanged += Grid_ItemsSourceChanged;

            sfTable15.RowValidated += Schedule_RowValidated;
            sfTable15.CurrentCellEndEdit += CurrentCellEndEditTable15Event;
            sfTable15.GridPasteContent += SfGrid_GridPasteContent;
            sfTable15.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(GridKeyDownEvent));
            sfTable15.CurrentCellActivated += AddRowOnKeyDown;
            sfTable15.ItemsSourceChanged += Grid_ItemsSourceChanged;

            sfDocumentUpload.RowValidated += Schedule_RowValidated;
            sfDocumentUpload.CurrentCellEndEdit += CurrentCellEndEditTable13Event;
            sfDocumentUpload.GridPasteContent += SfGrid_GridPasteContent;
            sfDocumentUpload.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(GridKeyDownEvent));
            sfDocumentUpload.CurrentCellActivated += AddRowOnKeyDown;
            sfDocumentUpload.ItemsSourceChanged += Grid_ItemsSourceChanged;

            // The tax-payable and offset-summary grids get no ItemsSourceChanged or
            // CurrentCellEndEdit handlers, so Grid_ItemsSourceChanged does not run when their data
            // source is replaced.
            sfTaxPayable.RowValidated += Schedule_RowValidated;
            sfTaxPayable.GridPasteContent += SfGrid_GridPasteContent;
            sfTaxPayable.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(GridKeyDownEvent));
            sfTaxPayable.CurrentCellActivated += AddRowOnKeyDown;

            sfOffsetSummary.RowValidated += Schedule_RowValidated;
            sfOffsetSummary.GridPasteContent += SfGrid_GridPasteContent;
            sfOffsetSummary.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(GridKeyDownEvent));
            sfOffsetSummary.CurrentCellActivated += AddRowOnKeyDown;
        }
    }
}
