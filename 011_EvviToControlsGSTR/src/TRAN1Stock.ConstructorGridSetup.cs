/*
 * Builds the TRAN1Stock control. The constructor loads the view, wires the save, print and
 * portal-upload buttons, and gives fifteen schedule grids one shared record context menu plus a
 * common set of edit, paste, validation, new-row and key handlers. The tax-credit, capital-goods
 * and unavailed-input-tax-credit grids also get their own end-edit handlers on top of the common
 * ones. The control's dependency properties are registered here, most with change callbacks.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Syncfusion.UI.Xaml.Grid;
using EvviTo.Controls.Common;
using EvviTo.Core;


namespace EvviTo.Controls.GSTR
{
    public partial class TRAN1Stock : ApiUCBase
    {
        #region Variable Declaration
        /// <summary>
        /// One static logger is shared by every instance of the control.
        /// </summary>
        private static NLogLogger Logger = new NLogLogger(typeof(TRAN1Stock));

        #endregion

        #region Constructor
        public TRAN1Stock()
        {
            // Must run first, because the named grids and buttons used below stay null until it
            // assigns them.
            InitializeComponent();
            ProgressPanel = new ProgressControlModel();

            Loaded += ApiUCBase_Loaded;
            btnSave.Click += btnSave_Click;
            btnPrint.Click += btnPrint_Click;
            btnUploadOnGSTPortal.Click += btnUploadOnPortal_Click;

            // A single menu instance is created and assigned to all fifteen grids.
            ContextMenu recordMenu = CreateRecordContextMenu();
            SfDataGrid[] scheduleGrids =
            {
                sfCenvat, sfStatutory, sfTaxCredit, sfCapitalGood, sfUnavailedInputTaxCredit,
                sfDuty, sfEligible, sfVAT, sfGoods, sfCenvatTransfer, sfJobworker,
                sfGoodHeldAsAgent, sfGoodHeldByAgent, sfCreditAvail, sfApprovalGoodSent
            };
            // A grid added to or left out of this array gains or misses all of the shared handlers
            // together.
            foreach (SfDataGrid grid in scheduleGrids)
            {
                AttachScheduleGridEvents(grid, recordMenu);
            }

            // These handlers add to the shared end-edit behaviour and do not replace the handlers
            // attached in the loop.
            sfTaxCredit.CurrentCellEndEdit += CurrentCellEndEditTaxCreditEvent;
            sfCapitalGood.CurrentCellEndEdit += CurrentCellEndEditCapGoodEvent;
            sfUnavailedInputTaxCredit.CurrentCellEndEdit += CurrentCellEndEditUnavailITCEvent;
        }
        #endregion

        #region Layout
        /// <summary>
        /// Items appear in the order they are added: Delete, Preview Sheet, Export To PDF, Export
        /// To Excel.
        /// </summary>
        private ContextMenu CreateRecordContextMenu()
        {
            var menu = new ContextMenu();

            var deleteItem = new MenuItem { Header = "Delete" };
            deleteItem.Click += OnDeleteClick;
            menu.Items.Add(deleteItem);

            var previewItem = new MenuItem { Header = "Preview Sheet" };
            previewItem.Click += OnPreviewSheetClick;
            menu.Items.Add(previewItem);

            var pdfItem = new MenuItem { Header = "Export To PDF" };
            pdfItem.Click += OnExportToPDFClick;
            menu.Items.Add(pdfItem);

            var excelItem = new MenuItem { Header = "Export To Excel" };
            excelItem.Click += OnExportToExcelClick;
            menu.Items.Add(excelItem);

            return menu;
        }

        private void AttachScheduleGridEvents(SfDataGrid grid, ContextMenu recordMenu)
        {
            grid.RecordContextMenu = recordMenu;
            grid.RowValidated += Schedule_RowValidated;
            grid.GridPasteContent += SfGrid_GridPasteContent;
            grid.CurrentCellBeginEdit += CurrentCellBeginEditEvent;
            grid.AddNewRowInitiating += AddNewRowInChildGrid;
            // With this two-argument AddHandler overload, key presses already marked handled by
            // inner elements are not delivered.
            grid.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(GridKeyDownEvent));
            grid.CurrentCellActivated += AddRowOnKeyDown;
        }
        #endregion


        #region Dependency Property
        /// <summary>
        /// The default value is looked up once, when the type is first initialised, so the style
        /// resource must already exist in the running application at that point.
        /// </summary>
        private static readonly DependencyProperty GroupAreaBackgroundProperty = DependencyProperty.Register
          ("GroupAreaBackground", typeof(Style), typeof(TRAN1Stock),
          new PropertyMetadata(Application.Current.FindResource("GroupDropAreaStyleDefault") as Style));
        public static readonly DependencyProperty FYProperty = DependencyProperty.Register
           ("FY", typeof(string), typeof(TRAN1Stock), new PropertyMetadata(string.Empty, FYCallBack));
        private static readonly DependencyProperty MonthProperty = DependencyProperty.Register
           ("Month", typeof(string), typeof(TRAN1Stock), new PropertyMetadata(string.Empty, MonthCallBack));
        public static readonly DependencyProperty FilingPeriodProperty = DependencyProperty.Register
          ("FilingPeriod", typeof(string), typeof(TRAN1Stock), new PropertyMetadata(string.Empty, FilingPeriodCallBack));
        public static readonly DependencyProperty DatabaseContextProperty = DependencyProperty.Register
          ("DatabaseContext", typeof(TRAN1Context), typeof(TRAN1Stock), new PropertyMetadata(null, DatabaseContextCallBack));
        public static readonly DependencyProperty DataSourceProperty = DependencyProperty.Register
          ("DataSource", typeof(TRAN1), typeof(TRAN1Stock), new PropertyMetadata(null, DataSourceCallBack));    
        /// <summary>
        /// Unlike the properties above, it has no change callback and defaults to false.
        /// </summary>
        public static readonly DependencyProperty IsFormDataChangedProperty = DependencyProperty.Register
         ("IsFormDataChanged", typeof(bool), typeof(TRAN1Stock), new PropertyMetadata(false));
        #endregion

    }
}
