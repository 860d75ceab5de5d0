/*
 * Loads API transaction log records for a chosen date range from the database and exposes them as
 * a bindable list for a docked panel. The from/to dates and three filter toggles (all, success,
 * failed) are bindable properties. FilterButtonClick and ActivityGotFocus adjust the toggles and
 * then call LoadActivityItems. That method queries MainContext, replaces ActivityItems with a new
 * collection and numbers its rows. GridLoaded copies the visual style of the shell's docking
 * manager so the grid can match it.
 */
using DockingAdapterMVVM;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Diagnostics;
using System.Data.SqlClient;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Data.Entity;
using RestSharp;
using System.Data;
using DateTimeConverter = Newtonsoft.Json.Converters.IsoDateTimeConverter;
using System.Threading.Tasks;
using Syncfusion.Windows.Shared;
using Syncfusion.Windows.Tools.Controls;
using EvviTo.Controls;
using System.Linq;
using System.Runtime.Serialization.Formatters.Soap;
using static EvviTo.Core.SharedModel;

namespace EvviTo
{
    public class ActivityListViewModel : Workspace
    {
        private static NLogLogger Logger = new NLogLogger(typeof(ActivityListViewModel));
        /// <summary>
        /// Stays "Metro" until GridLoaded reads the docking manager's skin.
        /// </summary>
        string visualstyle = "Metro";
        private DateTime _FromDate;
        private DateTime _ToDate;
        /// <summary>
        /// The three flags back the filter toggles. LoadActivityItems tests All first, then
        /// Success, and otherwise uses the failed-only query, so All wins whenever it is set.
        /// </summary>
        bool blnAllChecked = false;
        bool blnSuccessChecked = false;
        bool blnFailedChecked = false;

        public DateTime LogFromDate
        {
            get
            {
                return _FromDate;
            }
            set
            {
                // An unchanged value returns early, so no PropertyChanged event is raised for it.
                if (EqualityComparer<DateTime>.Default.Equals(_FromDate, value))
                {
                    return;
                }
                _FromDate = value;
                RaisePropertyChanged("LogFromDate");
            }
        }

        public DateTime LogToDate
        {
            get
            {
                return _ToDate;
            }
            set
            {
                if (EqualityComparer<DateTime>.Default.Equals(_ToDate, value))
                {
                    return;
                }
                _ToDate = value;
                RaisePropertyChanged("LogToDate");
            }
        }

        private ObservableCollection<Core.SharedModel.APITxnItem> _ActivityItems;
        public ObservableCollection<Core.SharedModel.APITxnItem> ActivityItems
        {
            get
            {
                return _ActivityItems;
            }
            set
            {
                if (object.Equals(_ActivityItems, value))
                {
                    return;
                }

                _ActivityItems = value;
                RaisePropertyChanged("ActivityItems");
            }
        }

        public string VisualStyle
        {
            get
            {
                return visualstyle;
            }
            set
            {
                if (string.Equals(visualstyle, value, System.StringComparison.Ordinal))
                {
                    return;
                }
                visualstyle = value;
                RaisePropertyChanged("VisualStyle");
            }
        }

        public bool btnAllChecked
        {
            get { return blnAllChecked; }
            set
            {
                if (blnAllChecked == value) { return; }

                blnAllChecked = value;
                RaisePropertyChanged("btnAllChecked");
            }
        }

        public bool btnSuccessChecked
        {
            get { return blnSuccessChecked ; }
            set
            {
                if (blnSuccessChecked == value) { return; }

                blnSuccessChecked = value;
                RaisePropertyChanged("btnSuccessChecked");
            }
        }

        public bool btnFailedChecked
        {
            get { return blnFailedChecked ; }
            set
            {
                if (blnFailedChecked  == value) { return; }

                blnFailedChecked  = value;
                RaisePropertyChanged("btnFailedChecked");
            }
        }

        public ActivityListViewModel()
        {
            try
            {
                Logger.Debug("Entered Constructor");             
                // Both dates start at today, so the first load covers today only. No toggle is set
                // yet, so that first load takes the failed-only branch.
                LogFromDate = DateTime.Today.Date;
                LogToDate = DateTime.Today.Date;
                LoadActivityItems();
                Logger.Debug("Exited Constructor");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        public async void FilterButtonClick(Object sender)
        {
            try
            {
                // The short await lets the caller return before the rest runs; on the UI thread
                // the continuation resumes there, so bound properties can still be set.
                await Task.Delay(10);
                Logger.Debug("Entered FilterButtonClick");               
                // The sender must be a ToggleButton; any other type throws here, and the exception
                // is logged below.
                ToggleButton objBtn = (ToggleButton)sender;
                // Each flag except the clicked button's own is cleared, matched by the names
                // btnAll, btnSuccess and btnFailed. The clicked button's flag is left at whatever
                // its binding set.
                if (objBtn.Name!="btnAll")
                {
                    btnAllChecked = false;
                }
                if (objBtn.Name!="btnSuccess")
                {
                    btnSuccessChecked = false;
                }
                if (objBtn.Name!="btnFailed")
                {
                    btnFailedChecked = false;
                }
                LoadActivityItems();
                Logger.Debug("Exited FilterButtonClick");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        public async void LoadActivityItems()
        {
            try
            {
                await Task.Delay(10);
                Logger.Debug("Entered LoadActivityItems");
                using (MainContext mdb = new MainContext())
                {
                    // The upper bound is midnight after LogToDate, so records from the whole of
                    // that day match. For example, with both dates on day D, the range runs from D
                    // 00:00 to D+1 00:00, both ends inclusive.
                    DateTime ToDate = LogToDate.AddDays(1);
                    if (btnAllChecked)
                    { 
                   
                        // ToList runs the query while the context is still open; the results
                        // arrive in ascending TxnDateTime order.
                        ActivityItems = new ObservableCollection<APITxnItem>(mdb.dbApiTxnLog.OrderBy(a => a.TxnDateTime).Where(a => a.TxnDateTime >= LogFromDate && a.TxnDateTime <= ToDate).ToList());
                    }
                   else if(btnSuccessChecked)
                    {
                        ActivityItems = new ObservableCollection<APITxnItem>(mdb.dbApiTxnLog.OrderBy(a => a.TxnDateTime).Where(a => a.TxnDateTime >= LogFromDate && a.TxnDateTime <= ToDate && a.IsSuccess == true).ToList());

                    }
                    else
                    {
                        // Reached when btnFailedChecked is set and also when no toggle is set.
                        ActivityItems = new ObservableCollection<APITxnItem>(mdb.dbApiTxnLog.OrderBy(a => a.TxnDateTime).Where(a => a.TxnDateTime >= LogFromDate && a.TxnDateTime <= ToDate && a.IsSuccess == false).ToList());

                    }
                    

                    // Every load builds a new collection, so SN restarts at 1 and follows time
                    // order: the earliest record gets 1, the next gets 2, and so on.
                    int _sno = 1;
                    foreach (Core.SharedModel.APITxnItem _log in ActivityItems)
                    {
                        _log.SN = _sno++;
                    }
                }

                Logger.Debug("Exited LoadActivityItems");
            }
            catch (Exception ex)
            {
                
                Logger.Error(ex);
            }            
        }

        /// <summary>
        /// Only btnAll is set here and the other flags are left alone; because LoadActivityItems
        /// checks All first, the full list loads anyway.
        /// </summary>
        public void ActivityGotFocus()
        {
            try
            {
                btnAllChecked = true;
                LoadActivityItems();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        public void GridLoaded(ActivityListViewModel model)
        {            
            try
            {
                Logger.Debug("Entered GridLoaded");
                // Walks from the main window to the docking manager: ShellView, the Docking
                // content as DockingAdapterView, its Grid, then that grid's first child. If the
                // child is not a DockingManager, the 'as' yields null and the style falls back to
                // "Default".
                DockingManager manager = ((((((((ShellView)Application.Current.MainWindow).Docking.Content as DockingAdapterView).DockingAdapter.Content as Grid).Children[0])) as DockingManager));
                VisualStyle = (manager != null) ? SkinStorage.GetVisualStyle(manager) : "Default";
                Logger.Debug("Exited GridLoaded");
            }
            catch (Exception ex)
            {
                
                Logger.Error(ex);
            }
            
        }
    }
}
