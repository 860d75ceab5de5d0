/*
 * Edits due-date reminder settings: one main settings row and a grid of reminder detail rows,
 * stored through an Entity Framework context passed in as DatabaseContext. Setting that property,
 * or the Loaded event, runs LoadData, which reads or creates the main row, loads its details,
 * seeds default GST rows when none exist, fills each row's preview text and pads the grid with
 * blank rows. Grid handlers add rows on paste or the Down arrow, clear cells and delete rows,
 * saving deletions at once. AddITAlert and AddTdsAlert append preset rows in memory, and
 * SaveDueDateReminderData writes edits and new rows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Collections.ObjectModel;
using System.Text.RegularExpressions;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.Data.Extensions;
using EvviTo.Core;
using Syncfusion.Licensing;
using EvviTo.Controls.GSTR.Tools;
using System.Diagnostics;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for DueDateNotificationSetting.xaml
    /// </summary>
    public partial class DueDateNotificationSetting : ApiUCBase
    {
        /// <summary>
        /// One logger shared by every instance. Handlers below catch their own exceptions and
        /// record them here instead of rethrowing, so a failure does not escape the event handler;
        /// where DBError is used, the error is also handed to ProgressPanel.
        /// </summary>
        private static readonly NLogLogger Logger = new NLogLogger(typeof(DueDateNotificationSetting));
        /// <summary>
        /// Key of the main settings row. LoadData sets it from the row it reads or creates, then
        /// uses it to pick that row's detail records; rows created later take their id from
        /// DataSource.NotificationId instead.
        /// </summary>
        private int NotificationId;

        public DueDateNotificationSetting()
        {
            InitializeComponent();

            try
            {
                // Registration runs on every construction, and any exception it throws is
                // swallowed so construction continues.
                SyncfusionLicenseProvider.RegisterLicense(SFLicense.SFLicenseKey);
            }
            catch { }
            
            // ProgressPanel has to exist before LoadData or SaveDueDateReminderData run, because
            // both write progressText and dbLastAction on it without a null check.
            ProgressPanel = new ProgressControlModel();
            // Pointing the root's DataContext at the control itself lets the XAML bind straight to
            // the dependency properties declared here, such as DataSource and DataSourceReminder.
            DueDateNotificationRoot.DataContext = this;
        }

        /// <summary>
        /// The context that every load, save and delete in this control goes through. Nothing in
        /// this control creates or disposes it; it only uses what the host sets.
        /// </summary>
        public DueDateReminderContext DatabaseContext
        {
            get { return (DueDateReminderContext)GetValue(DatabaseContextProperty); }
            set { SetValue(DatabaseContextProperty, value); }
        }

        /// <summary>
        /// The change callback fires on each new value, including a change back to null, and starts
        /// a reload through LoadData.
        /// </summary>
        public static readonly DependencyProperty DatabaseContextProperty =
            DependencyProperty.Register("DatabaseContext", typeof(DueDateReminderContext),
            typeof(DueDateNotificationSetting), new PropertyMetadata(null, new PropertyChangedCallback(DatabaseContextCallBack)));
        
        /// <summary>
        /// Starts LoadData without awaiting it, so the callback returns while the load goes on.
        /// LoadData catches its own errors, and it returns at once when the new context is null.
        /// </summary>
        private static async void DatabaseContextCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var root = d as DueDateNotificationSetting;
            root.LoadData();
        }

        /// <summary>
        /// The main settings row. Its NotificationId is stamped on each detail row created in this
        /// control, and when DataSource is null those rows get 0.
        /// </summary>
        public DueDateReminderMain DataSource
        {
            get { return (DueDateReminderMain)GetValue(DataSourceProperty); }
            set { SetValue(DataSourceProperty, value); }
        }

        public static readonly DependencyProperty DataSourceProperty =
            DependencyProperty.Register("DataSource", typeof(DueDateReminderMain),
            typeof(DueDateNotificationSetting), new PropertyMetadata(null));
        
        /// <summary>
        /// Rows shown in the reminder grid. LoadData replaces the whole collection, while
        /// AddBlankRows and the alert handlers add to it in place.
        /// </summary>
        public ObservableCollection<DueDateReminderDetails> DataSourceReminder
        {
            get { return (ObservableCollection<DueDateReminderDetails>)GetValue(DataSourceReminderProperty); }
            set { SetValue(DataSourceReminderProperty, value); }
        }

        public static readonly DependencyProperty DataSourceReminderProperty =
            DependencyProperty.Register("DataSourceReminder", typeof(ObservableCollection<DueDateReminderDetails>),
            typeof(DueDateNotificationSetting), new PropertyMetadata(null));
        
        public ObservableCollection<DueDateReminderLog> DataSourceReminderLogs
        {
            get { return (ObservableCollection<DueDateReminderLog>)GetValue(DataSourceReminderLogsProperty); }
            set { SetValue(DataSourceReminderLogsProperty, value); }
        }

        public static readonly DependencyProperty DataSourceReminderLogsProperty =
            DependencyProperty.Register("DataSourceReminderLogs", typeof(ObservableCollection<DueDateReminderLog>),
            typeof(DueDateNotificationSetting), new PropertyMetadata(null));

        /// <summary>
        /// Only Schedule_RowValidated assigns this in the control, always to true; nothing here
        /// sets it back to false.
        /// </summary>
        public bool IsFormDataChanged
        {
            get { return (bool)GetValue(IsFormDataChangedProperty); }
            set { SetValue(IsFormDataChangedProperty, value); }
        }

        public static readonly DependencyProperty IsFormDataChangedProperty =
            DependencyProperty.Register("IsFormDataChanged", typeof(bool), typeof(DueDateNotificationSetting), new PropertyMetadata(false));

        public bool LicenseVersion
        {
            get { return (bool)GetValue(LicenseVersionProperty); }
            set { SetValue(LicenseVersionProperty, value); }
        }
        public static readonly System.Windows.DependencyProperty LicenseVersionProperty =
            System.Windows.DependencyProperty.Register("LicenseVersion", typeof(bool), typeof(DueDateNotificationSetting), new System.Windows.PropertyMetadata(false));

        /// <summary>
        /// Save button handler: it saves first and then pads the grid. SaveDueDateReminderData
        /// catches its own errors, so AddBlankRows still runs after a failed save; with rows
        /// present it adds one blank row.
        /// </summary>
        private async void SaveSetting(object sender, RoutedEventArgs e)
        {
            try
            {
                await SaveDueDateReminderData();
                AddBlankRows(this);
            }
            catch (Exception ex)
            { Logger.Error(ex); }
        }

        /// <summary>
        /// Pads the reminder grid with empty rows for new input. It is static and works on the
        /// instance passed in, so LoadData and SaveSetting both call it with this. Any exception is
        /// swallowed without being logged.
        /// </summary>
        private static void AddBlankRows(DueDateNotificationSetting DueDateReminderDetail)
        {
            try
            {
                int BlankRows;
                // A missing collection is created and gets ten blank rows, the same count as an
                // empty one.
                if (DueDateReminderDetail.DataSourceReminder == null)
                {
                    DueDateReminderDetail.DataSourceReminder = new ObservableCollection<DueDateReminderDetails>();
                    BlankRows = 10;
                }
                else
                {
                    // A grid that already has rows gets a single extra row, for example 26 seeded
                    // GST rows plus one blank. An empty grid gets 10.
                    BlankRows = DueDateReminderDetail.DataSourceReminder.Count > 0 ? 1 : 10;
                }

                for (int i = 0; i < BlankRows; i++)
                {
                    // Blank rows carry the main row's NotificationId so that, once filled in, they
                    // save under it. With no DataSource they get 0.
                    DueDateReminderDetails Row = new DueDateReminderDetails
                    {

                        NotificationId = DueDateReminderDetail?.DataSource?.NotificationId ?? 0,
                    };
                    DueDateReminderDetail.DataSourceReminder.Add(Row);
                }
            }
            catch (Exception ex)

            { }

        }
        #region Schedule GRID Events
        /// <summary>
        /// Fires after a grid row passes validation and marks the form as edited.
        /// </summary>
        private void Schedule_RowValidated(object sender, RowValidatedEventArgs e)
        {
            IsFormDataChanged = true;
        }

        private void CurrentCellBeginEditEvent(object sender, CurrentCellBeginEditEventArgs e)
        {
            var DataGrid = e.OriginalSender as SfDataGrid;
            // On the grid's add-new row, editing is allowed only in columns whose AllowEditing is
            // true. Cells in other rows are not checked here.
            if (GridIndexResolver.IsAddNewIndex(DataGrid, e.RowColumnIndex.RowIndex))
            {
                e.Cancel = !e.Column.AllowEditing;
            }
        }

        private void CurrentCellEndEditEvent(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                SfDataGrid DataGrid = sender as SfDataGrid;
                var SelectedRow = (Equals(DataGrid.SelectionUnit, GridSelectionUnit.Cell) ? DataGrid.GetSelectedCells()[0].RowData : DataGrid.SelectedItems[0]) as DueDateReminderDetails;
            }
            catch (Exception ex)
            { Logger.Error(ex); }
        }
        #endregion

        /// <summary>
        /// The preview, Excel and PDF handlers pass the clicked sender and its args unchanged to
        /// SharedMethod, which works out what to show or export. Failures are only logged.
        /// </summary>
        private void OnPreviewSheetClick(object sender, RoutedEventArgs e)
        {
            try
            {
                SharedMethod.OnPreviewSheetClick(sender, e);
            }
            catch (Exception ex)
            { Logger.Error(ex); }
        }
        private void OnExportToExcelClick(object sender, RoutedEventArgs e)
        {
            try
            {
                SharedMethod.ExportToExcel(sender, e);

            }
            catch (Exception ex)
            { Logger.Error(ex); }
        }

        private void OnExportToPDFClick(object sender, RoutedEventArgs e)
        {
            try
            {
                SharedMethod.ExportToPDF(sender, e);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        //OnAddRow In Child Grid
        private void AddNewRowInChildGrid(object sender, AddNewRowInitiatingEventArgs e)
        {
            // Child-grid row creation is delegated to SharedMethod, and errors are logged.
            try { SharedMethod.AddNewRowInChildGrid(sender, e); }
            catch (Exception ex)
            { Logger.Error(ex); }
        }
        //Ctrl + V To Add Rows
        private void SfGrid_GridPasteContent(object sender, Syncfusion.UI.Xaml.Grid.GridCopyPasteEventArgs e)
        {
            // Adds one new record to the grid's ItemsSource for each newline in the clipboard
            // text. The count is the number of pieces from splitting on \n, minus one: "a\nb\n"
            // splits into three pieces and adds two rows, while "a\nb" without a trailing newline
            // adds one.
            try
            {
                //Splitting the Clip board based on rows
                var RowSplitter = Regex.Split(Clipboard.GetText(), "\n").Count() - 1;
                SfDataGrid sfDataGrid = (SfDataGrid)sender;
                var itmSource = sfDataGrid.ItemsSource;

                // New records copy the type of the grid's current item and are built through its
                // parameterless constructor. With no current item, GetType throws and the error
                // goes to DBError.
                Type sourceItemType = sfDataGrid.CurrentItem.GetType();
                for (int i = 0; i < RowSplitter; i++)
                {
                    dynamic newRecord = Activator.CreateInstance(sourceItemType);
                    // Each pasted record takes DataSource's NotificationId so it belongs to the
                    // loaded main row. ItemsSource is reached through dynamic, so the call binds
                    // to whatever Add method the source has at run time.
                    newRecord.NotificationId = DataSource.NotificationId;
                    (itmSource as dynamic).Add(newRecord);
                }
            }
            catch (Exception ex)
            {
                // Paste failures go through DBError, which also receives ProgressPanel, whereas
                // most handlers here use Error.
                Logger.DBError(ex, ProgressPanel);
            }
        }
        //Clear Cell Value Using Delete Key
        private void GridKeyDownEvent(object sender, KeyEventArgs e)
        {
            try
            {
                // Only the Delete key is handled; other keys pass through untouched.
                if (e.Key == System.Windows.Input.Key.Delete)
                {
                    SfDataGrid sfDataGrid = (SfDataGrid)sender;
                    // Only one row is cleared: the first selected cell's row in cell mode,
                    // otherwise the first selected item. With nothing selected, the index access
                    // throws and the error is logged.
                    var SelRow = sfDataGrid.SelectionUnit == GridSelectionUnit.Cell ? sfDataGrid.GetSelectedCells()[0].RowData : sfDataGrid.SelectedItems[0];
                    // The current column's MappingName names the property. Its value is read
                    // through the view's accessor and set to null only when it is not already
                    // null.
                    if (sfDataGrid.View.GetPropertyAccessProvider().GetValue(SelRow, sfDataGrid.CurrentColumn.MappingName) != null)
                    {
                        var y = sfDataGrid.CurrentColumn.MappingName;
                        sfDataGrid.View.GetItemProperties().SetValue(SelRow, null, y);
                    }
                    CurrentCellEndEditEvent(sender, null);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }


        }
        //AddRow On KeyDown
        private void AddRowOnKeyDown(object sender, CurrentCellActivatedEventArgs e)
        {
            try
            {
                // Runs when a cell becomes current, but acts only while the Down arrow is held, so
                // moving by click without that key adds nothing.
                if (Keyboard.IsKeyDown(Key.Down))
                {
                    SfDataGrid sfDataGrid = (SfDataGrid)sender;
                    var itmSource = sfDataGrid.ItemsSource;
                    // A row is appended when the selected index is within the last two positions.
                    // With 12 rows, count minus two is 10, so indices 10 and 11 add a row and
                    // index 9 does not.
                    var totalRefRecord = (itmSource as dynamic).Count;
                    //If last record then add new row
                    if (sfDataGrid.SelectedIndex >= (totalRefRecord - 2))
                    {
                        // The new record copies the selected item's type and gets DataSource's
                        // NotificationId, the same way pasted rows do.
                        dynamic newRecord = Activator.CreateInstance(sfDataGrid.SelectedItem.GetType());
                        newRecord.NotificationId = DataSource.NotificationId;
                        (itmSource as dynamic).Add(newRecord);

                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        //Save Function
        public async Task SaveDueDateReminderData()
        {
            // Persists the grid. Blank rows go to RemoveBlankRows, each row with a positive
            // ReminderId is marked Modified, new rows are marked Added when complete, and one
            // SaveChangesAsync writes them all. InProgress is cleared after the try, so it resets
            // whether or not the save failed.
            try
            {
                Logger.Debug("Entered SaveDueDateReminderData");
                InProgress = true;
                ProgressPanel.progressText = "Saving...";
                // The short delay yields to the dispatcher so the Saving... text can be drawn
                // before the database work starts.
                await Task.Delay(100);
                RemoveBlankRows();
                foreach (DueDateReminderDetails detail in DataSourceReminder)
                {
                    // A positive ReminderId marks a row as already stored. Setting the state to
                    // Modified marks all of its properties changed, so every column is written
                    // whether or not the user edited it.
                    if (detail.ReminderId > 0)
                    {
                        DatabaseContext.Entry(detail).State = EntityState.Modified;
                    }
                    else
                    {//Add new record ONLY if the required fields are NOT blank
                        // A new row is added only when Title, Description, ReturnFrequency and
                        // Message are all non-empty. A row with only a Title typed stays in the
                        // grid but is not tracked, so it is not written.
                        if ((!string.IsNullOrEmpty(detail.Title) && !string.IsNullOrEmpty(detail.Description) && !string.IsNullOrEmpty(detail.ReturnFrequency) && !string.IsNullOrEmpty(detail.Message)))
                        {
                            DatabaseContext.Entry(detail).State = EntityState.Added;
                        }
                        // Dont add anything if its a blank line
                    }
                }
                // One call writes the Modified and Added rows together with whatever
                // RemoveBlankRows queued for removal.
                await DatabaseContext.SaveChangesAsync();
                ProgressPanel.dbLastAction = "Local: Due Date Notification Setting Saved to Database.";
                ProgressPanel.progressText = "";
                Logger.Debug("Exited SaveDueDateReminderData");

            }

            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
            InProgress = false;
        }

        /// <summary>
        /// Finds rows whose Title, Description, ReturnFrequency and Message are all null or empty
        /// and passes them to the context's detail set for removal; a row with any one of them
        /// filled is kept. The rows stay in DataSourceReminder, and errors are logged so the save
        /// goes on.
        /// </summary>
        private void RemoveBlankRows()
        {
            try
            {
                if (DataSourceReminder != null)
                {
                    List<DueDateReminderDetails> DelRows = new List<DueDateReminderDetails>();
                    DelRows = DataSourceReminder.Where(x => string.IsNullOrEmpty(x.Title) && string.IsNullOrEmpty(x.Description) && string.IsNullOrEmpty(x.ReturnFrequency)
                                                     && string.IsNullOrEmpty(x.Message)).ToList();
                    if (DelRows != null && DelRows.Count > 0)
                    {
                        // RemoveRange only queues the removal; nothing is written until
                        // SaveDueDateReminderData calls SaveChangesAsync.
                        DatabaseContext.dbDueDateReminderDetails.RemoveRange(DelRows);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        //Load Function
        public async Task LoadData()
        {
            // Builds the whole screen state from the context: the main row, its detail rows,
            // default GST rows when none exist, each row's SampleMessage and trailing blank rows.
            // It is started both by the DatabaseContext callback and by the Loaded event, and each
            // run replaces DataSourceReminder.
            try
            {
                // Without a context there is nothing to read, so the call returns before touching
                // InProgress or ProgressPanel.
                if (null == DatabaseContext) { return; }
                Logger.Debug("Entered LoadData");
                InProgress = true;
                ProgressPanel.progressText = "Loading...";
                // Yields briefly so Loading... can be drawn first, as in the save path.
                await Task.Delay(100);

                // Only the first main row is used; any further main rows in the store are ignored.
                DueDateReminderMain item = await DatabaseContext.dbDueDateReminderMain.FirstOrDefaultAsync();

                if (item != null)
                {
                    NotificationId = item.NotificationId;
                    ProgressPanel.dbLastAction = "Notification Setting Loaded ";
                }
                else
                {
                    // When there is no main row yet, a new one is created with Category "ALL" and
                    // the open-alert flag on. It is saved at once so the NotificationId set on
                    // save can be read back before the details are queried.
                    item = DatabaseContext.dbDueDateReminderMain.Create();
                    item.Category = "ALL";
                    item.CheckAlertOnSoftwareOpen = true;
                    DatabaseContext.dbDueDateReminderMain.Add(item);
                    await DatabaseContext.SaveChangesAsync();
                    NotificationId = item.NotificationId;
                    ProgressPanel.dbLastAction = "Notification Setting Loaded ";
                }
                // DataSource is set only after the id is known, so rows stamped from
                // DataSource.NotificationId below get the saved key.
                DataSource = item;
                // Details are filtered by NotificationId, so rows that belong to other main rows
                // are not shown.
                List<DueDateReminderDetails> itmDetails = await DatabaseContext.dbDueDateReminderDetails.Where(x => x.NotificationId == NotificationId).ToListAsync();
                // ToListAsync returns a list even when no rows match, so the collection is
                // replaced on every load. The null check after it only covers DataSourceReminder
                // still being null.
                if (itmDetails != null) { DataSourceReminder = new ObservableCollection<DueDateReminderDetails>(itmDetails); }
                if (DataSourceReminder == null)
                {
                    DataSourceReminder = new ObservableCollection<DueDateReminderDetails>();
                }
                // The 26 GST defaults are seeded only when no row has Category "GST", so a store
                // holding even one GST row gets none. Seeded rows are not saved here; they reach
                // the store only through SaveDueDateReminderData.
                if (DataSourceReminder.Where(x => x.Category == "GST").Count() == 0)
                {
                    // Preview for this row in August, FY 2024-2025, English culture: {RF} is
                    // Monthly, {DESC} is GSTR-1, {RP} is the previous month Jul, {DD} is 11, {DM}
                    // is the current month Aug and {yyyy} is 2024, giving "Monthly GSTR-1 is due
                    // for Jul of FY 2024-2025. Due Date is 11-Aug-2024."
                    DataSourceReminder.Add(new DueDateReminderDetails
                    {
                        NotificationId = DataSource?.NotificationId ?? 0,
                        IsEnable = true, Title = "GSTR-1 Monthly Due Date", Category = "GST",
                        Description = "GSTR-1", AYFY = "FY", ReturnFrequency = "Monthly",
                        ReturnPeriod = "M-1", DueMonth = "M", DueDate = 11,
                        Message = "{RF} {DESC} is due for {RP} of FY {AYFY}. Due Date is {DD}-{DM}-{yyyy}.",ReminderStartBeforeNoOfDays = 2
                    });

                    // Quarterly rows keep their period and month as written, so Q1 and Jul appear
                    // as they are. {yyyy} takes the first year of the current FY because Jul is
                    // not Jan to Mar.
                    DataSourceReminder.Add(new DueDateReminderDetails
                    {
                        NotificationId = DataSource?.NotificationId ?? 0,
                        IsEnable = true, Title = "GSTR-1 Quarterly Due Date", Category = "GST",
                        Description = "GSTR-1", AYFY = "FY", ReturnFrequency = "Quarterly",
                        ReturnPeriod = "Q1", DueMonth = "Jul", DueDate = 13,
                        Message = "{RF} {DESC} is due for {RP} of FY {AYFY}. Due Date is {DD}-{DM}-{yyyy}.",ReminderStartBeforeNoOfDays = 2
                    });

                    DataSourceReminder.Add(new DueDateReminderDetails
                    {
                        NotificationId = DataSource?.NotificationId ?? 0,
                        IsEnable = true, Title = "GSTR-1 Quarterly Due Date", Category = "GST",
                        Description = "GSTR-1", AYFY = "FY", ReturnFrequency = "Quarterly",
                        ReturnPeriod = "Q2", DueMonth = "Oct", DueDate = 13,
                        Message = "{RF} {DESC} is due for {RP} of FY {AYFY}. Due Date is {DD}-{DM}-{yyyy}.",ReminderStartBeforeNoOfDays = 2
                    });

                    // Q3 falls due in Jan, so {yyyy} takes the later year of the FY string, for
                    // example 2025 for 2024-2025.
                    DataSourceReminder.Add(new DueDateReminderDetails
                    {
                        NotificationId = DataSource?.NotificationId ?? 0,
                        IsEnable = true, Title = "GSTR-1 Quarterly Due Date", Category = "GST",
                        Description = "GSTR-1", AYFY = "FY", ReturnFrequency = "Quarterly",
                        ReturnPeriod = "Q3", DueMonth = "Jan", DueDate = 13,
                        Message = "{RF} {DESC} is due for {RP} of FY {AYFY}. Due Date is {DD}-{DM}-{yyyy}.",ReminderStartBeforeNoOfDays = 2
                    });

                    // Q4 is due in Apr, which is outside Jan to Mar, so its {yyyy} is the FY's
                    // first year, for example 2024 within 2024-2025.
                    DataSourceReminder.Add(new DueDateReminderDetails
                    {
                        NotificationId = DataSource?.NotificationId ?? 0,
                        IsEnable = true, Title = "GSTR-1 Quarterly Due Date", Category = "GST",
                        Description = "GSTR-1", AYFY = "FY", ReturnFrequency = "Quarterly",
                        ReturnPeriod = "Q4", DueMonth = "Apr", DueDate = 13,
                        Message = "{RF} {DESC} is due for {RP} of FY {AYFY}. Due Date is {DD}-{DM}-{yyyy}.",ReminderStartBeforeNoOfDays = 2
                    });

                    DataSourceReminder.Add(new DueDateReminderDetails
                    {
                        NotificationId = DataSource?.NotificationId ?? 0,
                        IsEnable = true, Title = "IFF Monthly [Optional] Due Date", Category = "GST",
                        Description = "IFF", AYFY = "FY", ReturnFrequency = "Monthly",
                        ReturnPeriod = "M-1", DueMonth = "M", DueDate = 13,
                        Message = "{RF} {DESC} is due for {RP} of FY {AYFY}. Due Date is {DD}-{DM}-{yyyy}.",ReminderStartBeforeNoOfDays = 2
                    });

                    DataSourceReminder.Add(new DueDateReminderDetails
                    {
                        NotificationId = DataSource?.NotificationId ?? 0,
                        IsEnable = true, Title = "GSTR-3B Monthly Due Date", Category = "GST",
                        Description = "GSTR-3B", AYFY = "FY", ReturnFrequency = "Monthly",
                        ReturnPeriod = "M-1", DueMonth = "M", DueDate = 20,
                        Message = "{RF} {DESC} is due for {RP} of FY {AYFY}. Due Date is {DD}-{DM}-{yyyy}.",ReminderStartBeforeNoOfDays = 2
                    });

                    // GSTR-3B quarterly periods are seeded as pairs with the same period and month
                    // but due days 22 and 24, so each quarter yields two rows.
                    DataSourceReminder.Add(new DueDateReminderDetails
                    {
                        NotificationId = DataSource?.NotificationId ?? 0,
                        IsEnable = true, Title = "GSTR-3B Quarterly Due Date", Category = "GST",
                        Description = "GSTR-3B", AYFY = "FY", ReturnFrequency = "Quarterly",
                        ReturnPeriod = "Q1", DueMonth = "Jul", DueDate = 22,
                        Message = "{RF} {DESC} is due for {RP} of FY {AYFY}. Due date is {DD}-{DM}-{yyyy}.",ReminderStartBeforeNoOfDays = 2
                    });

                    DataSourceReminder.Add(new DueDateReminderDetails
                    {
                        NotificationId = DataSource?.NotificationId ?? 0,
                        IsEnable = true,
                        Title = "GSTR-3B Quarterly Due Date", Category = "GST",
                        Description = "GSTR-3B", AYFY = "FY", ReturnFrequency = "Quarterly",
                        ReturnPeriod = "Q1", DueMonth = "Jul", DueDate = 24,
                        Message = "{RF} {DESC} is due for {RP} of FY {AYFY}. Due date is {DD}-{DM}-{yyyy}.",ReminderStartBeforeNoOfDays = 2
                    });

                    // The CMP-08 row for each quarter shares that quarter's due month, with day
                    // 18.
                    DataSourceReminder.Add(new DueDateReminderDetails
                    {
                        NotificationId = DataSource?.NotificationId ?? 0,
                        IsEnable = true,
                        Title = "CMP-08 Quarterly Due Date", Category = "GST",
                        Description = "CMP-08", AYFY = "FY", ReturnFrequency = "Quarterly",
                        ReturnPeriod = "Q1", DueMonth = "Jul", DueDate = 18,
                        Message = "{RF} {DESC} is due for {RP} of FY {AYFY}. Due date is {DD}-{DM}-{yyyy}.",ReminderStartBeforeNoOfDays = 2
                    });

                    DataSourceReminder.Add(new DueDateReminderDetails
                    {
                        NotificationId = DataSource?.NotificationId ?? 0,
                        IsEnable = true,
                        Title = "GSTR-3B Quarterly Due Date", Category = "GST",
                        Description = "GSTR-3B", AYFY = "FY", ReturnFrequency = "Quarterly",
                        ReturnPeriod = "Q2", DueMonth = "Oct", DueDate = 22,
                        Message = "{RF} {DESC} is due for {RP} of FY {AYFY}. Due date is {DD}-{DM}-{yyyy}.",ReminderStartBeforeNoOfDays = 2
                    });

                    DataSourceReminder.Add(new DueDateReminderDetails
                    {
                        NotificationId = DataSource?.NotificationId ?? 0,
                        IsEnable = true,
                        Title = "GSTR-3B Quarterly Due Date", Category = "GST",
                        Description = "GSTR-3B", AYFY = "FY", ReturnFrequency = "Quarterly",
                        ReturnPeriod = "Q2", DueMonth = "Oct", DueDate = 24,
                        Message = "{RF} {DESC} is due for {RP} of FY {AYFY}. Due date is {DD}-{DM}-{yyyy}.",ReminderStartBeforeNoOfDays = 2
                    });

                    DataSourceReminder.Add(new DueDateReminderDetails
                    {
                        NotificationId = DataSource?.NotificationId ?? 0,
                        IsEnable = true,
                        Title = "CMP-08 Quarterly Due Date", Category = "GST",
                        Description = "CMP-08", AYFY = "FY", ReturnFrequency = "Quarterly",
                        ReturnPeriod = "Q2", DueMonth = "Oct", DueDate = 18,
                        Message = "{RF} {DESC} is due for {RP} of FY {AYFY}. Due date is {DD}-{DM}-{yyyy}.",ReminderStartBeforeNoOfDays = 2
                    });

                    DataSourceReminder.Add(new DueDateReminderDetails
                    {
                        NotificationId = DataSource?.NotificationId ?? 0,
                        IsEnable = true,
                        Title = "GSTR-3B Quarterly Due Date", Category = "GST",
                        Description = "GSTR-3B", AYFY = "FY", ReturnFrequency = "Quarterly",
                        ReturnPeriod = "Q3", DueMonth = "Jan", DueDate = 22,
                        Message = "{RF} {DESC} is due for {RP} of FY {AYFY}. Due date is {DD}-{DM}-{yyyy}.",ReminderStartBeforeNoOfDays = 2
                    });

                    DataSourceReminder.Add(new DueDateReminderDetails
                    {
                        NotificationId = DataSource?.NotificationId ?? 0,
                        IsEnable = true,
                        Title = "GSTR-3B Quarterly Due Date", Category = "GST",
                        Description = "GSTR-3B", AYFY = "FY", ReturnFrequency = "Quarterly",
                        ReturnPeriod = "Q3", DueMonth = "Jan", DueDate = 24,
                        Message = "{RF} {DESC} is due for {RP} of FY {AYFY}. Due date is {DD}-{DM}-{yyyy}.",ReminderStartBeforeNoOfDays = 2
                    });
                    DataSourceReminder.Add(new DueDateReminderDetails
                    {
                        NotificationId = DataSource?.NotificationId ?? 0,
                        IsEnable = true,
                        Title = "CMP-08 Quarterly Due Date", Category = "GST",
                        Description = "CMP-08", AYFY = "FY", ReturnFrequency = "Quarterly",
                        ReturnPeriod = "Q3", DueMonth = "Jan", DueDate = 18,
                        Message = "{RF} {DESC} is due for {RP} of FY {AYFY}. Due date is {DD}-{DM}-{yyyy}.",ReminderStartBeforeNoOfDays = 2
                    });

                    DataSourceReminder.Add(new DueDateReminderDetails
                    {
                        NotificationId = DataSource?.NotificationId ?? 0,
                        IsEnable = true,
                        Title = "GSTR-3B Quarterly Due Date", Category = "GST",
                        Description = "GSTR-3B", AYFY = "FY", ReturnFrequency = "Quarterly",
                        ReturnPeriod = "Q4", DueMonth = "Apr", DueDate = 22,
                        Message = "{RF} {DESC} is due for {RP} of FY {AYFY}. Due date is {DD}-{DM}-{yyyy}.",ReminderStartBeforeNoOfDays = 2
                    });
                    DataSourceReminder.Add(new DueDateReminderDetails
                    {
                        NotificationId = DataSource?.NotificationId ?? 0,
                        IsEnable = true,
                        Title = "GSTR-3B Quarterly Due Date", Category = "GST",
                        Description = "GSTR-3B", AYFY = "FY", ReturnFrequency = "Quarterly",
                        ReturnPeriod = "Q4", DueMonth = "Apr", DueDate = 24,
                        Message = "{RF} {DESC} is due for {RP} of FY {AYFY}. Due date is {DD}-{DM}-{yyyy}.",ReminderStartBeforeNoOfDays = 2
                    });

                    DataSourceReminder.Add(new DueDateReminderDetails
                    {
                        NotificationId = DataSource?.NotificationId ?? 0,
                        IsEnable = true,
                        Title = "CMP-08 Quarterly Due Date", Category = "GST",
                        Description = "CMP-08", AYFY = "FY", ReturnFrequency = "Quarterly",
                        ReturnPeriod = "Q4", DueMonth = "Apr", DueDate = 18,
                        Message = "{RF} {DESC} is due for {RP} of FY {AYFY}. Due date is {DD}-{DM}-{yyyy}.",ReminderStartBeforeNoOfDays = 2
                    });

                    // The monthly returns from here on use the M-1 period and M due month, each
                    // with its own due day.
                    DataSourceReminder.Add(new DueDateReminderDetails
                    {
                        NotificationId = DataSource?.NotificationId ?? 0,
                        IsEnable = true,
                        Title = "GSTR-5 Due Date", Category = "GST",
                        Description = "GSTR-5", AYFY = "FY", ReturnFrequency = "Monthly",
                        ReturnPeriod = "M-1", DueMonth = "M", DueDate = 13,
                        Message = "{RF} {DESC} is due for {RP} of FY {AYFY}. Due date is {DD}-{DM}-{yyyy}.",ReminderStartBeforeNoOfDays = 2
                    });

                    DataSourceReminder.Add(new DueDateReminderDetails
                    {
                        NotificationId = DataSource?.NotificationId ?? 0,
                        IsEnable = true,
                        Title = "GSTR-6 Due Date", Category = "GST",
                        Description = "GSTR-6", AYFY = "FY", ReturnFrequency = "Monthly",
                        ReturnPeriod = "M-1", DueMonth = "M", DueDate = 13,
                        Message = "{RF} {DESC} is due for {RP} of FY {AYFY}. Due date is {DD}-{DM}-{yyyy}.",ReminderStartBeforeNoOfDays=2
                    });

                    DataSourceReminder.Add(new DueDateReminderDetails
                    {
                        NotificationId = DataSource?.NotificationId ?? 0,
                        IsEnable = true,
                        Title = "GSTR-7 Due Date", Category = "GST",
                        Description = "GSTR-7", AYFY = "FY", ReturnFrequency = "Monthly",
                        ReturnPeriod = "M-1", DueMonth = "M", DueDate = 10,
                        Message = "{RF} {DESC} is due for {RP} of FY {AYFY}. Due date is {DD}-{DM}-{yyyy}.",ReminderStartBeforeNoOfDays = 2
                    });

                    DataSourceReminder.Add(new DueDateReminderDetails
                    {
                        NotificationId = DataSource?.NotificationId ?? 0,
                        IsEnable = true,
                        Title = "GSTR-8 Due Date", Category = "GST",
                        Description = "GSTR-8", AYFY = "FY", ReturnFrequency = "Monthly",
                        ReturnPeriod = "M-1", DueMonth = "M",
                        DueDate = 10,
                        Message = "{RF} {DESC} is due for {RP} of FY {AYFY}. Due date is {DD}-{DM}-{yyyy}.",ReminderStartBeforeNoOfDays = 2
                    });

                    // Annual rows use AYFY "FY-1": with the current FY 2024-2025, both years drop
                    // by one to give 2023-2024. Their message has no {RP}, so the NA period does
                    // not affect the text. The reminder starts 5 days before.
                    DataSourceReminder.Add(new DueDateReminderDetails
                    {
                        NotificationId = DataSource?.NotificationId ?? 0,
                        IsEnable = true,
                        Title = "GSTR-9 Annual Due Date", Category = "GST",
                        Description = "GSTR-9", AYFY = "FY-1", ReturnFrequency = "Yearly",
                        ReturnPeriod = "NA", DueMonth = "Dec",

                        DueDate = 31,
                        Message = "{RF} {DESC} is due for FY {AYFY}. Due date is {DD}-{DM}-{yyyy}.",ReminderStartBeforeNoOfDays = 5
                    });

                    DataSourceReminder.Add(new DueDateReminderDetails
                    {
                        NotificationId = DataSource?.NotificationId ?? 0,
                        IsEnable = true,
                        Title = "GSTR-9C Annual Due Date", Category = "GST",
                        Description = "GSTR-9C", AYFY = "FY-1", ReturnFrequency = "Yearly",
                        ReturnPeriod = "NA", DueMonth = "Dec",

                        DueDate = 31,
                        Message = "{RF} {DESC} is due for FY {AYFY}. Due date is {DD}-{DM}-{yyyy}.",ReminderStartBeforeNoOfDays = 5
                    });

                    // GSTR-4X is due in Apr of the current FY's first year, while FY-1 names the
                    // previous FY in its text.
                    DataSourceReminder.Add(new DueDateReminderDetails
                    {
                        NotificationId = DataSource?.NotificationId ?? 0,
                        IsEnable = true,
                        Title = "GSTR-4X Annual Return", Category = "GST",
                        Description = "GSTR-4X", AYFY = "FY-1", ReturnFrequency = "Yearly",
                        ReturnPeriod = "NA", DueMonth = "Apr",
                        DueDate = 30,
                        Message = "{RF} {DESC} is due for FY {AYFY}. Due date is {DD}-{DM}-{yyyy}.",ReminderStartBeforeNoOfDays = 5
                    });
                }
                // Preview text is computed for every row now in the collection, loaded or seeded.
                // Blank rows added after this loop and rows added later by the alert handlers do
                // not get one here.
                foreach (DueDateReminderDetails item1 in DataSourceReminder)
                {
                    item1.SampleMessage = GetSampleMessage(item1);
                }

                // InProgress is set again before the grid work; the assignment after the outer try
                // turns it off whether or not anything failed.
                InProgress = true;
                // Any grouping on sfDueDateReminder is removed, so the reloaded rows show
                // ungrouped.
                sfDueDateReminder.GroupColumnDescriptions.Clear();

                try
                {
                    // Adds the trailing blank rows. With loaded or seeded rows present this is one
                    // row; any error here is swallowed so the load still finishes.
                    AddBlankRows(this);
                }
                catch (Exception ex) { }
            }
            catch (Exception ex)
            { Logger.DBError(ex, ProgressPanel); }
            InProgress = false;
        }
        #region ErrorCheck
        /// <summary>
        /// Context-menu delete of the selected rows. It asks for confirmation, marks and removes
        /// stored rows, and writes the deletions with one SaveChangesAsync per run.
        /// </summary>
        private async void OnDeleteClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // The grid is reached through the menu: from the MenuItem to its parent
                // ContextMenu to the element the menu was opened on. If the menu is not nested
                // that way, the casts throw and the error is logged.
                var item = (MenuItem)sender;
                ContextMenu parent = (ContextMenu)item.Parent;
                SfDataGrid sfDataGrid = (SfDataGrid)parent.PlacementTarget;

                var itmSource = sfDataGrid.ItemsSource;

                // Nothing is changed unless the user answers Yes.
                if (MessageBox.Show("Do you want to Delete Selected Rows?", "GalreRen GST - Delete Row", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {

                    // In cell selection mode, the rows are gathered from the selected cells.
                    if (sfDataGrid.SelectionUnit == GridSelectionUnit.Cell)
                    {
                        List<GridCellInfo> y = sfDataGrid.GetSelectedCells();
                        List<object> ReferenceRecords = new List<object>();
                        foreach (GridCellInfo item2 in y)
                        {
                            ReferenceRecords.Add(item2.RowData);
                        }
                        // Distinct drops repeats, since a row with three selected cells appears
                        // three times; six cells across two rows leave two records.
                        List<object> DeleteItem = ReferenceRecords.Distinct().ToList();
                        foreach (dynamic x in DeleteItem)
                        {
                            bool SetEntityState = false;
                            // Rows with a positive ReminderId are treated as stored: they are
                            // marked Deleted and removed from ItemsSource. Other selected rows are
                            // skipped by this branch.
                            if (x.ReminderId > 0)
                            {
                                SetEntityState = true;
                            }

                            if (SetEntityState) { DatabaseContext.Entry(x).State = EntityState.Deleted; }
                            if (x.ReminderId > 0)
                            {
                                (itmSource as dynamic).Remove(x);
                            }
                            // The 10 ms wait after each row yields to the dispatcher so the grid
                            // can redraw between removals.
                            await Task.Delay(10);
                        }
                        // Deletions are written once, after the loop, in a single
                        // SaveChangesAsync.
                        await DatabaseContext.SaveChangesAsync();
                    }
                    else
                    {
                        var refRecords = sfDataGrid.GetSelectedCells();
                        List<object> ReferenceRecord = new List<object>();
                        //Add records in the new list based on actual items selected
                        for (int counter = 0; counter < sfDataGrid.SelectedItems.Count; counter++)
                        {
                            ReferenceRecord.Add(sfDataGrid.SelectedItems[counter]);
                        }
                        // The selected items are copied into ReferenceRecord before this loop,
                        // because removing a row from ItemsSource can change SelectedItems while
                        // it is being walked.
                        foreach (dynamic x in ReferenceRecord)
                        {
                            bool SetEntityState = false;
                            if (x.ReminderId > 0)
                            {
                                SetEntityState = true;
                            }

                            if (SetEntityState)
                            {
                                // The entity state is set on x, the row being processed in
                                // this pass of the loop.
                                dynamic SelItem = x;
                                DatabaseContext.Entry(SelItem).State = EntityState.Deleted;
                            }

                            if (x.ReminderId > 0)
                            {
                                (itmSource as dynamic).Remove(x);
                            }
                            await Task.Delay(10);
                        }
                        await DatabaseContext.SaveChangesAsync();
                    }
                }
            }
            catch (Exception ex)
            { Logger.Error(ex); }
        }

        /// <summary>
        /// Clears the grid after confirmation. Stored rows (ReminderId above 0) are marked Deleted,
        /// every row, stored or not, is removed from ItemsSource, and one SaveChangesAsync writes
        /// the deletions before the success message.
        /// </summary>
        private async void OnDeleteAllRowsClick(object sender, RoutedEventArgs e)
        {
            try
            {
                var item = (MenuItem)sender;
                ContextMenu parent = (ContextMenu)item.Parent;
                SfDataGrid sfDataGrid = (SfDataGrid)parent.PlacementTarget;

                var itmSource = sfDataGrid.ItemsSource;

                if (MessageBox.Show("Do you want to delete All Rows (Records) for selected schedule?", "GalreRen GST - Delete Rows", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    List<object> itemsToDelete = new List<object>();
                    // The rows are copied into itemsToDelete first, because removing from a
                    // collection while enumerating it throws. Removal goes through the grid's
                    // ItemsSource, so this relies on the grid being bound to DataSourceReminder.
                    for (int counter = 0; counter < DataSourceReminder.Count(); counter++)
                    { itemsToDelete.Add(DataSourceReminder[counter]); }

                    foreach (dynamic x in itemsToDelete)
                    {
                        bool SetEntityState = false;
                        if (x.ReminderId > 0)
                        {
                            SetEntityState = true;
                        }
                        if (SetEntityState)
                        {
                            DatabaseContext.Entry(x).State = EntityState.Deleted;
                        }
                        (itmSource as dynamic).Remove(x);
                        await Task.Delay(10);
                    }
                    await DatabaseContext.SaveChangesAsync();
                    MessageBox.Show("All Rows Deleted Successfully.");
                }
            }
            catch (Exception ex)
            { Logger.Error(ex); }
        }

        /// <summary>
        /// Appends a fixed set of 10 Income Tax reminder rows when none with Category "Income Tax"
        /// exist; otherwise it reports that in dbLastAction. The rows stay in memory until
        /// SaveDueDateReminderData adds them, and their SampleMessage is not filled here but on the
        /// next LoadData.
        /// </summary>
        private async void AddITAlert(object sender, RoutedEventArgs e)
        {
            try
            {
                ProgressPanel.dbLastAction = "";
                InProgress = true;
                ProgressPanel.progressText = "Adding IT Alert...";
                await Task.Delay(20);
                // A missing collection is created so the check and the adds below have something
                // to work on.
                if (DataSourceReminder == null) { DataSourceReminder = new ObservableCollection<DueDateReminderDetails>(); }
                if ((DataSourceReminder?.Where(x => x.Category == "Income Tax").Count() ?? 0) == 0)
                {
                    // These messages write the year as plain yyyy without braces, so
                    // GetSampleMessage leaves it as typed and replaces only {DESC}, {AYFY}, {DD}
                    // and {DM}.
                    DataSourceReminder.Add(new DueDateReminderDetails
                    { NotificationId = DataSource?.NotificationId ?? 0, IsEnable = true, Title = "Income Tax Non Audited Return Due Date", 
                        Category = "Income Tax", Description = "Individual / HUF/ AOP/ BOI  (books of accounts not required to be audited)", 
                        AYFY = "FY", ReturnFrequency = "Yearly", 
                        ReturnPeriod = "NA", DueMonth = "Jul", DueDate = 31,
                        Message = "ITR for {DESC} is due for AY {AYFY}. Due date is {DD}/{DM}/yyyy.",ReminderStartBeforeNoOfDays = 5
                    });
                    DataSourceReminder.Add(new DueDateReminderDetails
                    {
                        NotificationId = DataSource?.NotificationId ?? 0, IsEnable = true,
                        Title = "Income Tax Audited Return Due Date", Category = "Income Tax",
                        Description = "Businesses (Requiring Audit)", AYFY = "FY",
                        ReturnFrequency = "Yearly", ReturnPeriod = "NA",
                        DueMonth = "Oct", DueDate = 31,
                        Message = "ITR for {DESC} is due for AY {AYFY}. Due date is {DD}/{DM}/yyyy.",ReminderStartBeforeNoOfDays = 5
                    });

                    DataSourceReminder.Add(new DueDateReminderDetails
                    {
                        NotificationId = DataSource?.NotificationId ?? 0, IsEnable = true,
                        Title = "Income Tax Return (requre to submit report u/s 92E) Due Date",
                        Category = "Income Tax", Description = "An assessee who is required to furnish a report referred to in section 92E",
                        AYFY = "FY", ReturnFrequency = "Yearly",
                        ReturnPeriod = "NA", DueMonth = "Nov", DueDate = 30,
                        Message = "ITR for {DESC} is due for AY {AYFY}. Due date is {DD}/{DM}/yyyy.",ReminderStartBeforeNoOfDays = 5
                    });

                    DataSourceReminder.Add(new DueDateReminderDetails
                    {
                        NotificationId = DataSource?.NotificationId ?? 0, IsEnable = true,
                        Title = "Income Tax Audit Report Due Date", Category = "Income Tax",
                        Description = "Audit Report", AYFY = "FY", ReturnFrequency = "Yearly",
                        ReturnPeriod = "NA", DueMonth = "Sep", DueDate = 30,
                        Message = "{DESC} is due for AY {AYFY}. Due date is {DD}/{DM}/yyyy.",ReminderStartBeforeNoOfDays = 5
                    });
                    DataSourceReminder.Add(new DueDateReminderDetails
                    {
                        NotificationId = DataSource?.NotificationId ?? 0, IsEnable = true,
                        Title = "Income Tax Revised Return / Belated Return",
                        Category = "Income Tax", Description = "Revised Return / Belated / Late Return",
                        AYFY = "FY", ReturnFrequency = "Yearly",
                        ReturnPeriod = "NA", DueMonth = "Dec", DueDate = 31,
                        Message = "{DESC} is due for AY {AYFY}. Due date is {DD}/{DM}/yyyy.",ReminderStartBeforeNoOfDays = 5
                    });
                    // Advance tax rows use AYFY "FY+1", so with the current FY 2024-2025 the
                    // preview shows 2025-2026. They remind 3 days ahead.
                    DataSourceReminder.Add(new DueDateReminderDetails
                    {
                        NotificationId = DataSource?.NotificationId ?? 0,
                        IsEnable = true,
                        Title = "Advance Tax 1st Installment",
                        Category = "Income Tax",
                        Description = "Advance Tax 1st Installment",
                        AYFY = "FY+1",
                        ReturnFrequency = "Yearly",
                        ReturnPeriod = "NA",
                        DueMonth = "Jun",
                        DueDate = 15,
                        Message = "{DESC} is due for AY {AYFY}. Due date is {DD}/{DM}/yyyy.",ReminderStartBeforeNoOfDays = 3
                    });
                    DataSourceReminder.Add(new DueDateReminderDetails
                    {
                        NotificationId = DataSource?.NotificationId ?? 0,
                        IsEnable = true,
                        Title = "Advance Tax 2nd Installment",
                        Category = "Income Tax",
                        Description = "Advance Tax 2nd Installment",
                        AYFY = "FY+1",
                        ReturnFrequency = "Yearly",
                        ReturnPeriod = "NA",
                        DueMonth = "Sep",
                        DueDate = 15,
                        Message = "{DESC} is due for AY {AYFY}. Due date is {DD}/{DM}/yyyy.",ReminderStartBeforeNoOfDays = 3
                    });
                    DataSourceReminder.Add(new DueDateReminderDetails
                    {
                        NotificationId = DataSource?.NotificationId ?? 0,
                        IsEnable = true,
                        Title = "Advance Tax 3rd Installment",
                        Category = "Income Tax",
                        Description = "Advance Tax 3rd Installment",
                        AYFY = "FY+1",
                        ReturnFrequency = "Yearly",
                        ReturnPeriod = "NA",
                        DueMonth = "Dec",
                        DueDate = 15,
                        Message = "{DESC} is due for AY {AYFY}. Due date is {DD}/{DM}/yyyy.",ReminderStartBeforeNoOfDays = 3
                    });
                    DataSourceReminder.Add(new DueDateReminderDetails
                    {
                        NotificationId = DataSource?.NotificationId ?? 0,
                        IsEnable = true,
                        Title = "Advance Tax 4th Installment",
                        Category = "Income Tax",
                        Description = "Advance Tax 4th Installment",
                        AYFY = "FY+1",
                        ReturnFrequency = "Yearly",
                        ReturnPeriod = "NA",
                        DueMonth = "Mar",
                        DueDate = 15,
                        Message = "{DESC} is due for AY {AYFY}. Due date is {DD}/{DM}/yyyy.",ReminderStartBeforeNoOfDays = 3
                    });
                    // ITR-U uses "FY-2", so 2024-2025 becomes 2022-2023.
                    DataSourceReminder.Add(new DueDateReminderDetails
                    {
                        NotificationId = DataSource?.NotificationId ?? 0,
                        IsEnable = true,
                        Title = "Updated Return (ITR-U)",
                        Category = "Income Tax",
                        Description = "Updated Return (ITR-U)",
                        AYFY = "FY-2",
                        ReturnFrequency = "Yearly",
                        ReturnPeriod = "NA",
                        DueMonth = "Mar",
                        DueDate = 31,
                        Message = "{DESC} is due for AY {AYFY}. Due date is {DD}/{DM}/yyyy.",ReminderStartBeforeNoOfDays = 5
                    });
                }
                else
                { ProgressPanel.dbLastAction = "Already one or more entry present for Income Tax Alert."; }
            }
            catch (Exception ex)
            { Logger.DBError(ex, ProgressPanel); }
            InProgress = false;
        }

        /// <summary>
        /// Appends 31 TDS and TCS reminder rows when none have Category "TDS". If any exist,
        /// nothing is added and, unlike AddITAlert, no message is set. As with AddITAlert, the rows
        /// stay in memory until saved.
        /// </summary>
        private async void AddTdsAlert(object sender, RoutedEventArgs e)
        {
            try
            {
                ProgressPanel.dbLastAction = "";
                InProgress = true;
                ProgressPanel.progressText = "Adding TDS Alert...";
                await Task.Delay(20);
                if (DataSourceReminder == null) { DataSourceReminder = new ObservableCollection<DueDateReminderDetails>(); }
                if ((DataSourceReminder?.Where(x => x.Category == "TDS").Count() ?? 0) == 0)
                {
                    #region Q1
                    // Each quarter seeds Forms 24Q, 26Q and 27Q due on day 31 and Form 27EQ due on
                    // day 15 of that quarter's due month.
                    DataSourceReminder.Add(new DueDateReminderDetails
                    {
                        NotificationId = DataSource?.NotificationId ?? 0, IsEnable = true, Title = "Q1-TDS Return 24Q Due Date as per Rule 31A",
                        Category = "TDS", Description = "Form 24Q", AYFY = "FY", 
                        ReturnFrequency = "Quarterly", 
                        ReturnPeriod = "Q1", DueMonth = "Jul", DueDate = 31,
                        Message = "{RF} TDS Return {DESC} as per rule 31A is due for {RP} of FY {AYFY}. Due date is {DD}/{DM}/yyyy.",ReminderStartBeforeNoOfDays = 3
                    });

                    DataSourceReminder.Add(new DueDateReminderDetails
                    {
                        NotificationId = DataSource?.NotificationId ?? 0,IsEnable = true, Title = "Q1-TDS Return 26Q Due Date as per Rule 31A",
                        Category = "TDS", Description = "Form 26Q", AYFY = "FY",
                        ReturnFrequency = "Quarterly",
                        ReturnPeriod = "Q1", DueMonth = "Jul", DueDate = 31,
                        Message = "{RF} TDS Return {DESC} as per rule 31A is due for {RP} of FY {AYFY}. Due date is {DD}/{DM}/yyyy.",ReminderStartBeforeNoOfDays = 3
                    });
                    DataSourceReminder.Add(new DueDateReminderDetails
                    {
                        NotificationId = DataSource?.NotificationId ?? 0, IsEnable = true, Title = "Q1-TDS Return 27Q Due Date as per Rule 31A",
                        Category = "TDS", Description = "Form 27Q", AYFY = "FY",
                        ReturnFrequency = "Quarterly",
                        ReturnPeriod = "Q1", DueMonth = "Jul", DueDate = 31,
                        Message = "{RF} TDS Return {DESC} as per rule 31A is due for {RP} of FY {AYFY}. Due date is {DD}/{DM}/yyyy.",ReminderStartBeforeNoOfDays = 3
                    });
                    DataSourceReminder.Add(new DueDateReminderDetails
                    {
                        NotificationId = DataSource?.NotificationId ?? 0, IsEnable = true, Title = "Q1-TCS Return Form 27EQ Due Date as per Rule 31AA",
                        Category = "TDS", Description = "Form 27EQ", AYFY = "FY",
                        ReturnFrequency = "Quarterly",
                        ReturnPeriod = "Q1", DueMonth = "Jul", DueDate = 15,
                        Message = "{RF} TCS Return {DESC} as per Rule 31AA is due for {RP} of FY {AYFY}. Due date is {DD}/{DM}/yyyy.",ReminderStartBeforeNoOfDays = 3
                    });
                    #endregion

                    #region Q2
                    DataSourceReminder.Add(new DueDateReminderDetails
                    {
                        NotificationId = DataSource?.NotificationId ?? 0, IsEnable = true, Title = "Q2-TDS Return 24Q Due Date as per Rule 31A",
                        Category = "TDS", Description = "Form 24Q", AYFY = "FY",
                        ReturnFrequency = "Quarterly",
                        ReturnPeriod = "Q2", DueMonth = "Oct", DueDate = 31,
                        Message = "{RF} TDS Return {DESC} as per rule 31A is due for {RP} of FY {AYFY}. Due date is {DD}/{DM}/yyyy.",ReminderStartBeforeNoOfDays = 3
                    });
                    DataSourceReminder.Add(new DueDateReminderDetails
                    {
                        NotificationId = DataSource?.NotificationId ?? 0, IsEnable = true, Title = "Q2-TDS Return 26Q Due Date as per Rule 31A",
                        Category = "TDS", Description = "Form 26Q", AYFY = "FY",
                        ReturnFrequency = "Quarterly",
                        ReturnPeriod = "Q2", DueMonth = "Oct", DueDate = 31,
                        Message = "{RF} TDS Return {DESC} as per rule 31A is due for {RP} of FY {AYFY}. Due date is {DD}/{DM}/yyyy.",ReminderStartBeforeNoOfDays = 3
                    });
                    DataSourceReminder.Add(new DueDateReminderDetails
                    {
                        NotificationId = DataSource?.NotificationId ?? 0, IsEnable = true, Title = "Q2-TDS Return 27Q Due Date as per Rule 31A",
                        Category = "TDS", Description = "Form 27Q", AYFY = "FY",
                        ReturnFrequency = "Quarterly",
                        ReturnPeriod = "Q2", DueMonth = "Oct", DueDate = 31,
                        Message = "{RF} TDS Return {DESC} as per rule 31A is due for {RP} of FY {AYFY}. Due date is {DD}/{DM}/yyyy.",ReminderStartBeforeNoOfDays = 3
                    });
                    DataSourceReminder.Add(new DueDateReminderDetails
                    {
                        NotificationId = DataSource?.NotificationId ?? 0, IsEnable = true, Title = "Q2-TCS Return Form 27EQ Due Date as per Rule 31AA",
                        Category = "TDS", Description = "Form 27EQ", AYFY = "FY",
                        ReturnFrequency = "Quarterly",
                        ReturnPeriod = "Q2", DueMonth = "Oct", DueDate = 15,
                        Message = "{RF} TCS Return {DESC} as per Rule 31AA is due for {RP} of FY {AYFY}. Due date is {DD}/{DM}/yyyy.",ReminderStartBeforeNoOfDays = 3
                    });
                    #endregion

                    #region Q3
                    DataSourceReminder.Add(new DueDateReminderDetails
                    {
                        NotificationId = DataSource?.NotificationId ?? 0, IsEnable = true, Title = "Q3-TDS Return 24Q Due Date as per Rule 31A",
                        Category = "TDS", Description = "Form 24Q", AYFY = "FY",
                        ReturnFrequency = "Quarterly",
                        ReturnPeriod = "Q3", DueMonth = "Jan", DueDate = 31,
                        Message = "{RF} TDS Return {DESC} as per rule 31A is due for {RP} of FY {AYFY}. Due date is {DD}/{DM}/yyyy.",ReminderStartBeforeNoOfDays = 3
                    });
                    DataSourceReminder.Add(new DueDateReminderDetails
                    {
                        NotificationId = DataSource?.NotificationId ?? 0, IsEnable = true, Title = "Q3-TDS Return 26Q Due Date as per Rule 31A",
                        Category = "TDS", Description = "Form 26Q", AYFY = "FY",
                        ReturnFrequency = "Quarterly",
                        ReturnPeriod = "Q3", DueMonth = "Jan", DueDate = 31,
                        Message = "{RF} TDS Return {DESC} as per rule 31A is due for {RP} of FY {AYFY}. Due date is {DD}/{DM}/yyyy.",ReminderStartBeforeNoOfDays = 3
                    });
                    DataSourceReminder.Add(new DueDateReminderDetails
                    {
                        NotificationId = DataSource?.NotificationId ?? 0, IsEnable = true, Title = "Q3-TDS Return 27Q Due Date as per Rule 31A",
                        Category = "TDS", Description = "Form 27Q", AYFY = "FY",
                        ReturnFrequency = "Quarterly",
                        ReturnPeriod = "Q3", DueMonth = "Jan", DueDate = 31,
                        Message = "{RF} TDS Return {DESC} as per rule 31A is due for {RP} of FY {AYFY}. Due date is {DD}/{DM}/yyyy.",ReminderStartBeforeNoOfDays = 3
                    });
                    DataSourceReminder.Add(new DueDateReminderDetails
                    {
                        NotificationId = DataSource?.NotificationId ?? 0, IsEnable = true, Title = "Q3-TCS Return Form 27EQ Due Date as per Rule 31AA",
                        Category = "TDS", Description = "Form 27EQ", AYFY = "FY",
                        ReturnFrequency = "Quarterly",
                        ReturnPeriod = "Q3", DueMonth = "Jan", DueDate = 15,
                        Message = "{RF} TCS Return {DESC} as per Rule 31AA is due for {RP} of FY {AYFY}. Due date is {DD}/{DM}/yyyy.",ReminderStartBeforeNoOfDays = 3
                    });
                    #endregion

                    #region Q4
                    // Q4 returns use DueMonth May. Since May is not Jan to Mar, the preview year
                    // is the first year of the FY string.
                    DataSourceReminder.Add(new DueDateReminderDetails
                    {
                        NotificationId = DataSource?.NotificationId ?? 0, IsEnable = true, Title = "Q4-TDS Return 24Q Due Date as per Rule 31A",
                        Category = "TDS", Description = "Form 24Q", AYFY = "FY",
                        ReturnFrequency = "Quarterly",
                        ReturnPeriod = "Q4", DueMonth = "May", DueDate = 31,
                        Message = "{RF} TDS Return {DESC} as per rule 31A is due for {RP} of FY {AYFY}. Due date is {DD}/{DM}/yyyy.",ReminderStartBeforeNoOfDays = 3
                    });
                    DataSourceReminder.Add(new DueDateReminderDetails
                    {
                        NotificationId = DataSource?.NotificationId ?? 0, IsEnable = true, Title = "Q4-TDS Return 26Q Due Date as per Rule 31A",
                        Category = "TDS", Description = "Form 26Q", AYFY = "FY",
                        ReturnFrequency = "Quarterly",
                        ReturnPeriod = "Q4", DueMonth = "May", DueDate = 31,
                        Message = "{RF} TDS Return {DESC} as per rule 31A is due for {RP} of FY {AYFY}. Due date is {DD}/{DM}/yyyy.",ReminderStartBeforeNoOfDays = 3
                    });
                    DataSourceReminder.Add(new DueDateReminderDetails
                    {
                        NotificationId = DataSource?.NotificationId ?? 0, IsEnable = true, Title = "Q4-TDS Return 27Q Due Date as per Rule 31A",
                        Category = "TDS", Description = "Form 27Q", AYFY = "FY",
                        ReturnFrequency = "Quarterly",
                        ReturnPeriod = "Q4", DueMonth = "May", DueDate = 31,
                        Message = "{RF} TDS Return {DESC} as per rule 31A is due for {RP} of FY {AYFY}. Due date is {DD}/{DM}/yyyy.",ReminderStartBeforeNoOfDays = 3
                    });
                    DataSourceReminder.Add(new DueDateReminderDetails
                    {
                        NotificationId = DataSource?.NotificationId ?? 0, IsEnable = true, Title = "Q4-TCS Return Form 27EQ Due Date as per Rule 31AA",
                        Category = "TDS", Description = "Form 27EQ", AYFY = "FY",
                        ReturnFrequency = "Quarterly",
                        ReturnPeriod = "Q4", DueMonth = "May", DueDate = 15,
                        Message = "{RF} TCS Return {DESC} as per Rule 31AA is due for {RP} of FY {AYFY}. Due date is {DD}/{DM}/yyyy.",ReminderStartBeforeNoOfDays = 3
                    });
                    #endregion

                    // Monthly challan row: ReturnPeriod M-1 shows last month and DueMonth M shows
                    // this month, with day 7.
                    DataSourceReminder.Add(new DueDateReminderDetails
                    {
                        NotificationId = DataSource?.NotificationId ?? 0, IsEnable = true, Title = "TDS Challan 281 Payment Due Date As per Rule 30",
                        Category = "TDS", Description = "Challan 281", AYFY = "FY",
                        ReturnFrequency = "Monthly", ReturnPeriod = "M-1",
                        DueMonth = "M", DueDate = 7,
                        Message = "TDS/TCS {DESC} is due for {RP} of FY {AYFY}. Due date is {DD}/{DM}/yyyy.",ReminderStartBeforeNoOfDays = 3
                    });
                    // ReturnPeriod "Mar" matches no case in GetSampleMessage, so it is shown as
                    // Mar, with the due month fixed at Apr and day 30.
                    DataSourceReminder.Add(new DueDateReminderDetails
                    {
                        NotificationId = DataSource?.NotificationId ?? 0, IsEnable = true, Title = "TDS Challan 281 Payment Due Date As per Rule 30",
                        Category = "TDS", Description = "Challan 281", AYFY = "FY",
                        ReturnFrequency = "Monthly", ReturnPeriod = "Mar",
                        DueMonth = "Apr", DueDate = 30,
                        Message = "TDS/TCS {DESC} is due for {RP} of FY {AYFY}. Due date is {DD}/{DM}/yyyy.",ReminderStartBeforeNoOfDays = 3
                    });
                    // Forms 15G and 15H are seeded as a pair for each quarter, due on day 15 in
                    // Jul, Oct and Jan and on day 30 in Apr.
                    DataSourceReminder.Add(new DueDateReminderDetails
                    {
                        NotificationId = DataSource?.NotificationId ?? 0, IsEnable = true, Title = "Form 15G Due Date",
                        Category = "TDS", Description = "Form 15G", AYFY = "FY",
                        ReturnFrequency = "Quarterly", ReturnPeriod = "Q1", 
                        DueMonth = "Jul", DueDate = 15,
                        Message = "{DESC} is due for {RP} of FY {AYFY}. Due date is {DD}/{DM}/yyyy",ReminderStartBeforeNoOfDays = 3
                    });
                    DataSourceReminder.Add(new DueDateReminderDetails
                    {
                        NotificationId = DataSource?.NotificationId ?? 0, IsEnable = true, Title = "Form 15H Due Date",
                        Category = "TDS", Description = "Form 15H", AYFY = "FY",
                        ReturnFrequency = "Quarterly", ReturnPeriod = "Q1",
                        DueMonth = "Jul", DueDate = 15,
                        Message = "{DESC} is due for {RP} of FY {AYFY}. Due date is {DD}/{DM}/yyyy",ReminderStartBeforeNoOfDays = 3
                    });
                    DataSourceReminder.Add(new DueDateReminderDetails
                    {
                        NotificationId = DataSource?.NotificationId ?? 0, IsEnable = true, Title = "Form 15G Due Date",
                        Category = "TDS", Description = "Form 15G", AYFY = "FY",
                        ReturnFrequency = "Quarterly", ReturnPeriod = "Q2", DueMonth = "Oct", DueDate = 15,
                        Message = "{DESC} is due for {RP} of FY {AYFY}. Due date is {DD}/{DM}/yyyy",ReminderStartBeforeNoOfDays = 3
                    });
                    DataSourceReminder.Add(new DueDateReminderDetails
                    {
                        NotificationId = DataSource?.NotificationId ?? 0, IsEnable = true, Title = "Form 15H Due Date",
                        Category = "TDS", Description = "Form 15H", AYFY = "FY",
                        ReturnFrequency = "Quarterly", ReturnPeriod = "Q2",
                        DueMonth = "Oct", DueDate = 15,
                        Message = "{DESC} is due for {RP} of FY {AYFY}. Due date is {DD}/{DM}/yyyy",ReminderStartBeforeNoOfDays = 3
                    });
                    DataSourceReminder.Add(new DueDateReminderDetails
                    {
                        NotificationId = DataSource?.NotificationId ?? 0, IsEnable = true, Title = "Form 15G Due Date",
                        Category = "TDS", Description = "Form 15G", AYFY = "FY",
                        ReturnFrequency = "Quarterly", ReturnPeriod = "Q3",
                        DueMonth = "Jan", DueDate = 15,
                        Message = "{DESC} is due for {RP} of FY {AYFY}. Due date is {DD}/{DM}/yyyy",ReminderStartBeforeNoOfDays = 3
                    });
                    DataSourceReminder.Add(new DueDateReminderDetails
                    {
                        NotificationId = DataSource?.NotificationId ?? 0, IsEnable = true, Title = "Form 15H Due Date",
                        Category = "TDS", Description = "Form 15H", AYFY = "FY",
                        ReturnFrequency = "Quarterly", ReturnPeriod = "Q3",
                        DueMonth = "Jan", DueDate = 15,
                        Message = "{DESC} is due for {RP} of FY {AYFY}. Due date is {DD}/{DM}/yyyy",ReminderStartBeforeNoOfDays = 3
                    });
                    DataSourceReminder.Add(new DueDateReminderDetails
                    {
                        NotificationId = DataSource?.NotificationId ?? 0, IsEnable = true, Title = "Form 15G Due Date",
                        Category = "TDS", Description = "Form 15G", AYFY = "FY",
                        ReturnFrequency = "Quarterly", ReturnPeriod = "Q4", DueMonth = "Apr", DueDate = 30,
                        Message = "{DESC} is due for {RP} of FY {AYFY}. Due date is {DD}/{DM}/yyyy",ReminderStartBeforeNoOfDays = 3
                    });
                    DataSourceReminder.Add(new DueDateReminderDetails
                    {
                        NotificationId = DataSource?.NotificationId ?? 0, IsEnable = true, Title = "Form 15H Due Date",
                        Category = "TDS", Description = "Form 15H", AYFY = "FY",
                        ReturnFrequency = "Quarterly", ReturnPeriod = "Q4",
                        DueMonth = "Apr", DueDate = 30,
                        Message = "{DESC} is due for {RP} of FY {AYFY}. Due date is {DD}/{DM}/yyyy",ReminderStartBeforeNoOfDays = 3
                    });
                    DataSourceReminder.Add(new DueDateReminderDetails
                    {
                        NotificationId = DataSource?.NotificationId ?? 0, IsEnable = true, Title = "Form 24G Due Date",
                        Category = "TDS", Description = "Form 24G", AYFY = "FY",
                        ReturnFrequency = "Monthly", ReturnPeriod = "M-1",
                        DueMonth = "M", DueDate = 15,
                        Message = "{DESC} is due for {RP} of FY {AYFY}. Due date is {DD}/{DM}/yyyy",ReminderStartBeforeNoOfDays = 3
                    });

                    // 26QB, 26QC and 26QD share the monthly pattern with day 30 and differ only in
                    // the form and section named in the message.
                    DataSourceReminder.Add(new DueDateReminderDetails
                    {
                        NotificationId = DataSource?.NotificationId ?? 0, IsEnable = true, Title = "Form 26QB Due Date",
                        Category = "TDS", Description = "Form 26QB", AYFY = "FY",
                        ReturnFrequency = "Monthly", ReturnPeriod = "M-1",
                        DueMonth = "M", DueDate = 30,
                        Message = "{DESC} - Due date for furnishing of challan-cum-statement in respect of tax deducted under section 194-IA in the month of {RP} of FY {AYFY}. Due date is {DD}/{DM}/yyyy",ReminderStartBeforeNoOfDays = 3
                    });
                    DataSourceReminder.Add(new DueDateReminderDetails
                    {
                        NotificationId = DataSource?.NotificationId ?? 0, IsEnable = true, Title = "Form 26QC Due Date",
                        Category = "TDS", Description = "Form 26QC", AYFY = "FY",
                        ReturnFrequency = "Monthly", ReturnPeriod = "M-1",
                        DueMonth = "M", DueDate = 30,
                        Message = "{DESC} - Due date for furnishing of challan-cum-statement in respect of tax deducted under section 194-IB in the month of {RP} of FY {AYFY}. Due date is {DD}/{DM}/yyyy",ReminderStartBeforeNoOfDays = 3
                    });
                    DataSourceReminder.Add(new DueDateReminderDetails
                    {
                        NotificationId = DataSource?.NotificationId ?? 0, IsEnable = true, Title = "Form 26QD Due Date",
                        Category = "TDS", Description = "Form 26QD", AYFY = "FY",
                        ReturnFrequency = "Monthly", ReturnPeriod = "M-1", DueMonth = "M", DueDate = 30,
                        Message = "{DESC} - Due date for furnishing of challan cum statement in respect of tax deducted under section 194M in the month of {RP} of FY {AYFY}. Due date is {DD}/{DM}/yyyy",ReminderStartBeforeNoOfDays = 3
                    });
                    // Form 61A names the previous FY through FY-1 and is due in May on day 31, 3
                    // days after the reminder starts.
                    DataSourceReminder.Add(new DueDateReminderDetails
                    {
                        NotificationId = DataSource?.NotificationId ?? 0, IsEnable = true, Title = "Form 61A (SFT Return) Due Date",
                        Category = "TDS", Description = "Form 61A", AYFY = "FY-1",
                        ReturnFrequency = "Yearly",
                        ReturnPeriod = "NA", DueMonth = "May", DueDate = 31,
                        Message = "{DESC} - Due date for furnishing of statement of financial transaction (in Form No. 61A) as required to be furnished under subsection (1) of section 285BA of the Act respect of a Financial Year {AYFY}. Due date is {DD}/{DM}/yyyy",ReminderStartBeforeNoOfDays = 3
                    });
                }
            }
            catch (Exception ex)
            { Logger.DBError(ex, ProgressPanel); }
            InProgress = false;
        }

        #endregion

        /// <summary>
        /// Loads whenever the control is loaded into the visual tree, in addition to loads started
        /// by a DatabaseContext change. LoadData returns at once while no context is set.
        /// </summary>
        private async void ApiUCBase_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                await LoadData();
            }
            catch (Exception ex)
            { Logger.Error(ex); }
        }

        private void ViewModeSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }

        /// <summary>
        /// Turns a row's Message template into preview text by replacing placeholders with values
        /// from the row and today's date. Any exception, such as from a null Message or DueMonth,
        /// is swallowed and the result is an empty string.
        /// </summary>
        private string GetSampleMessage(DueDateReminderDetails item)
        {
            string SampleMessage = "";
            try
            {
                string ReturnPeriod = "";
                string DueMonth = "";
                string Year = "";
                string AYFY = "";
                // CurrFY has the form "YYYY-YYYY" from GetFYFromdate. Its first four characters
                // are the starting year, and Substring(5) is the ending year.
                string CurrFY = GetFYFromdate();
                // ReturnPeriod codes: "M" is this month's abbreviated name, "M-1" is last month's,
                // "NA" is empty, and anything else, such as "Q1" or "Mar", is used as written. In
                // August, M-1 gives Jul in an English culture; in January it gives Dec.
                switch (item.ReturnPeriod)
                {
                    case "M":
                        ReturnPeriod = System.DateTime.Today.ToString("MMM");
                        break;
                    case "M-1":
                        ReturnPeriod = System.DateTime.Today.AddMonths(-1).ToString("MMM");
                        break;
                    case "NA":
                        ReturnPeriod = "";
                        break;                   
                    default:
                        ReturnPeriod = item.ReturnPeriod;
                        break;
                }

                // DueMonth codes: "M" is this month and "M+1" is next month; anything else is used
                // as written. A null DueMonth falls to the default and then fails at ToUpper,
                // which leaves the preview empty.
                switch (item.DueMonth)
                {
                    case "M":
                        DueMonth = System.DateTime.Today.ToString("MMM");
                        break;
                    case "M+1":
                        DueMonth = System.DateTime.Today.AddMonths(1).ToString("MMM");
                        break;
                    default:
                        DueMonth = item.DueMonth;
                        break;
                }

                // Months Jan to Mar belong to the later calendar year of an FY: with CurrFY
                // 2024-2025, DueMonth Jan gives 2025 and Jul gives 2024. The test compares month
                // text, so any name other than these three English abbreviations takes the first
                // year.
                if (DueMonth.ToUpper() == "JAN" || DueMonth.ToUpper() == "FEB" || DueMonth.ToUpper() == "MAR")
                {
                    Year = CurrFY.Substring(5);
                }
                else
                {
                    Year = CurrFY.Substring(0, 4);
                }

                // AYFY shifts both years of the current FY: FY keeps 2024-2025, FY-1 gives
                // 2023-2024, FY-2 gives 2022-2023 and FY+1 gives 2025-2026. Any other code leaves
                // {AYFY} replaced by an empty string.
                switch (item.AYFY)
                {
                    case "FY":
                        AYFY = GetFYFromdate();
                        break;
                    case "FY-1":
                        AYFY = string.Format("{0}-{1}", (Convert.ToInt32(CurrFY.Substring(0, 4)) - 1),
                            (Convert.ToInt32(CurrFY.Substring(5)) - 1));
                        break;
                    case "FY-2":
                        AYFY = string.Format("{0}-{1}", (Convert.ToInt32(CurrFY.Substring(0, 4)) - 2),
                            (Convert.ToInt32(CurrFY.Substring(5)) - 2));
                        break;
                    case "FY+1":
                        AYFY = string.Format("{0}-{1}", (Convert.ToInt32(CurrFY.Substring(0, 4)) + 1),
                            (Convert.ToInt32(CurrFY.Substring(5)) + 1));
                        break;
                    default:
                        break;
                }

                // {DD} is padded to two digits, so day 7 becomes 07. A null ReminderDate makes
                // {RD} disappear, since Replace with a null new value removes each match.
                SampleMessage = item.Message
                .Replace("{DESC}", item.Description)
                .Replace("{AYFY}", AYFY)
                .Replace("{RF}", item.ReturnFrequency)
                .Replace("{RP}", ReturnPeriod)
                .Replace("{DM}", DueMonth)
                .Replace("{DD}", item.DueDate.ToString("D2"))
                .Replace("{yyyy}", Year)
                .Replace("{RD}", item.ReminderDate?.ToString("dd-MMM-yyyy"));

            }
            catch { }

            return SampleMessage;
        }

        // Function To Get Financial Year from date
        public static string GetFYFromdate()
        {
            // Returns the April-to-March financial year that contains today, as "start-end". In
            // months 4 to 12 of 2024 it is 2024-2025, and in months 1 to 3 of 2025 it is also
            // 2024-2025.
            string CurrFY = "";
            if (System.DateTime.Today.Month >= 4 && System.DateTime.Today.Month <= 12)
            {
                CurrFY = System.DateTime.Today.Year.ToString() + "-" + (System.DateTime.Today.Year + 1).ToString();
            }
            else
            {
                CurrFY = (System.DateTime.Today.Year - 1).ToString() + "-" + System.DateTime.Today.Year.ToString();
            }

            return CurrFY;
        }
    }
}
