/*
 * A WPF user control that loads and saves TRAN1 stock data for a filing period. FY and Month
 * together set FilingPeriod. When FilingPeriod changes, any pending edits are saved first and then
 * the data is reloaded. Each save and each load is wrapped in its own Begin and Completed events.
 * Assigning DatabaseContext reloads the data without saving. The grid handlers create empty child
 * collections for new rows, add a row when the Down key reaches the end of the list, block edits
 * to read-only columns in the add-new row, and clear the current cell when Delete is pressed.
 */
#region Using Directives

using Syncfusion.Data;
using Syncfusion.Data.Extensions;
using Syncfusion.DocIO.DLS;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.Windows.Tools.Controls;
using System;
using System.Collections.ObjectModel;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using EvviTo.API;
using EvviTo.Controls.Common;
using EvviTo.Core;

#endregion Using Directives

namespace EvviTo.Controls.GSTR
{
    public partial class TRAN1Stock : ApiUCBase
    {
        #region Public Variables
        public WordDocument document;
        private int Tran1ID;
        #endregion Public Variables

        #region Constructor
        #endregion Constructor

        #region Public Properties

        private Style GroupAreaBackground
        {
            get { return (Style)GetValue(GroupAreaBackgroundProperty); }
            set { SetValue(GroupAreaBackgroundProperty, value); }
        }
        public string FY
        {
            get { return (string)GetValue(FYProperty); }
            set { SetValue(FYProperty, value); }
        }
        /// <summary>
        /// WPF runs a property-changed callback only when the effective value actually changes. If
        /// the new FY still maps to the same period string, setting FilingPeriod raises nothing, so
        /// this method has to save the pending edits itself.
        /// </summary>
        private static void FYCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var TRAN1 = (TRAN1Stock)d;

           // Setting FilingPeriod triggers its own callback, which saves pending edits and
           // reloads, so the save below runs only when the period is unchanged.
           string oldPeriod = TRAN1.FilingPeriod;
           TRAN1.FilingPeriod = Shared.GetReturnFilingPeriod(TRAN1.Month, TRAN1.FY);
            if (TRAN1.IsFormDataChanged && TRAN1.FilingPeriod == oldPeriod)
            {
                TRAN1.SaveDataBegin?.Invoke(TRAN1, null);
                TRAN1.SaveTran1Data();
                TRAN1.SaveDataCompleted?.Invoke(TRAN1, null);
            }


        }

        public string Month
        {
            get { return (string)GetValue(MonthProperty); }
            set { SetValue(MonthProperty, value); }
        }
        /// <summary>
        /// This only recomputes the period. Any saving and reloading happen in the FilingPeriod
        /// callback, and only if the computed string differs from the current one.
        /// </summary>
        private static void MonthCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var TRAN1 = (TRAN1Stock)d;

            TRAN1.FilingPeriod = Shared.GetReturnFilingPeriod(TRAN1.Month, TRAN1.FY);
        }
        public string FilingPeriod
        {
            get { return (string)GetValue(FilingPeriodProperty); }
            set { SetValue(FilingPeriodProperty, value); }
        }

        /// <summary>
        /// The save must run before the load. Otherwise LoadTran1Data would run first and the old
        /// period's unsaved edits would never reach SaveTran1Data.
        /// </summary>
        private static void FilingPeriodCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var TRAN1 = (TRAN1Stock)d;

            if (TRAN1.IsFormDataChanged)
            {
                // Save events here pass the control and null arguments. The button path passes the
                // button and its routed arguments instead.
                TRAN1.SaveDataBegin?.Invoke(TRAN1, null);
                TRAN1.SaveTran1Data();
                TRAN1.SaveDataCompleted?.Invoke(TRAN1, null);
            }
            TRAN1.LoadDataBegin?.Invoke(TRAN1, new EventArgs());
            TRAN1.LoadTran1Data();
            TRAN1.LoadDataCompleted?.Invoke(TRAN1, new EventArgs());
        }

        public TRAN1Context DatabaseContext
        {
            get { return (TRAN1Context)GetValue(DatabaseContextProperty); }
            set { SetValue(DatabaseContextProperty, value); }
        }

        /// <summary>
        /// The context is swapped without checking IsFormDataChanged, so no save runs before the
        /// reload.
        /// </summary>
        private static void DatabaseContextCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var TRAN1 = (TRAN1Stock)d;

            TRAN1.LoadDataBegin?.Invoke(TRAN1, new EventArgs());
            TRAN1.LoadTran1Data();
            TRAN1.LoadDataCompleted?.Invoke(TRAN1, new EventArgs());

        }
        public TRAN1 DataSource
        {
            get { return (TRAN1)GetValue(DataSourceProperty); }
            set { SetValue(DataSourceProperty, value); }
        }

        private static void DataSourceCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var TRAN1 = (TRAN1Stock)d;

        }
        /// <summary>
        /// The FY and FilingPeriod callbacks read this flag to decide whether to save before the
        /// period moves.
        /// </summary>
        public bool IsFormDataChanged
        {
            get { return (bool)GetValue(IsFormDataChangedProperty); }
            set { SetValue(IsFormDataChangedProperty, value); }
        }

        #endregion

        #region Events
        public event EventHandler SaveDataBegin;
        public event EventHandler SaveDataCompleted;
        public event EventHandler LoadDataBegin;
        public event EventHandler LoadDataCompleted;
        public event EventHandler FYChanged;

        public event EventHandler UploadTran1OnPortal;

        #endregion Events
        #region Event Handling
        /// <summary>
        /// Everything after a failing step is skipped, and the exception is only logged. If
        /// SaveTran1Data throws, neither SaveDataCompleted nor AddBlankRows runs.
        /// </summary>
        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                SaveDataBegin?.Invoke(sender, e);
                SaveTran1Data();
                SaveDataCompleted?.Invoke(sender, e);
                AddBlankRows(this);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }


        }

        /// <summary>
        /// The session's return period is synced only if a session exists when the control loads.
        /// </summary>
        private void ApiUCBase_Loaded(object sender, RoutedEventArgs e)
        {
            if (GstSession != null)
                GstSession.ReturnPeriod = FilingPeriod;
        }
        #endregion Event Handling

        // Chaild Grid New Item Added ....
        private void AddNewRowInChildGrid(object sender, AddNewRowInitiatingEventArgs e)
        {
            try
            {
                // Reflection finds every collection-typed property on the new row object, so child
                // grids bind to an empty collection rather than null.
                foreach (PropertyInfo PropInfo in e.NewObject.GetType().GetProperties())
                {
                    // Childgrid binding  properties  get  ObservableCollection datatype..
                    if (PropInfo.ToString().Contains("ObservableCollection"))
                    {
                        // For example, a property of type ObservableCollection<X> gets a new,
                        // empty ObservableCollection<X>, built from the property's own generic
                        // arguments. The match above relies on the property's text form, which
                        // includes its type name.
                        PropertyInfo PropertyName = e.NewObject.GetType().GetProperty(PropInfo.Name);
                        Type ListConstructionType = typeof(ObservableCollection<>);
                        Type[] GenriceTypes = PropertyName.PropertyType.GetGenericArguments();
                        object temp = Activator.CreateInstance(ListConstructionType.MakeGenericType(GenriceTypes));
                        PropertyName.SetValue(e.NewObject, temp);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }


        // on Down Key Press near the Last Grid record  "Autometically New Row Added 
        private void AddRowOnKeyDown(object sender, CurrentCellActivatedEventArgs args)
        {
            try
            {
                // Activation by mouse or by any other key never adds rows. Only the Down key held
                // at that moment counts.
                if (Keyboard.IsKeyDown(Key.Down))
                {
                    SfDataGrid dataGrid = (SfDataGrid)sender;
                    dynamic x = dataGrid.ItemsSource;
                    // dynamic lets Count and Add be called on any items source. With 10 items the
                    // threshold is 8, so selecting index 8 or 9 appends a new instance of the
                    // selected item's type. A null SelectedItem throws here, and the exception is
                    // logged.
                    if (dataGrid.SelectedIndex >= x.Count - 2)
                    {
                        dynamic y = Activator.CreateInstance(dataGrid.SelectedItem.GetType());
                        x.Add(y);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }

        }

        // on Cell Begin Edit Event .... when cell can't  editable 
        public void CurrentCellBeginEditEvent(object sender, CurrentCellBeginEditEventArgs args)
        {
            try
            {
                // The check applies only to the add-new row, where editing is cancelled for
                // columns whose AllowEditing is false. Any exception is swallowed without logging.
                if (GridIndexResolver.IsAddNewIndex(sender as SfDataGrid, args.RowColumnIndex.RowIndex))
                {
                    args.Cancel = !args.Column.AllowEditing;
                }
            }
            catch
            {

            }
        }

        // delete cell value on delete key press ...
        private void GridKeyDownEvent(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Delete)
                {

                    var dataGrid = (SfDataGrid)sender;
                    // The row is the grid's current item, the row of the current cell, so
                    // grouping, filtering and selection do not change which record is cleared.
                    object data = dataGrid.CurrentItem;
                    // The cell is cleared only if it currently holds a value. Setting it through
                    // the view's item properties writes null into that record's bound property.
                    if (dataGrid.View.GetPropertyAccessProvider().GetValue(data, dataGrid.CurrentColumn.MappingName) != null)
                    {
                        string mappingName = dataGrid.CurrentColumn.MappingName;
                        dataGrid.View.GetItemProperties().SetValue(data, null, mappingName);
                    }

                }
            }
            catch
            {

            }
        }
    }
}
