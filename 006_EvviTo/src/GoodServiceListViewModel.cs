/*
 * Drives an HSN and SAC code lookup screen with several tabs: free-text search of goods and
 * service descriptions, browsing by goods chapter and service group, and a separate lookup through
 * HSNTools. The constructor starts three async void loads without awaiting them, so the lists
 * arrive after construction returns. Most queries create a new MainContext and store it in the
 * shared db field. The grid selection handlers then query through whichever context was stored
 * last. View events (radio buttons, key presses, grid and tab changes) copy input into bound
 * properties and call the matching search or load method, and most database errors are swallowed.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Windows.Input;
using EvviTo.Controls;
using EvviTo.Core;
using static EvviTo.Core.SharedModel;
using System.Collections.ObjectModel;
using Syncfusion.UI.Xaml.Grid;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using EvviTo.API;

namespace EvviTo
{
    class GoodServiceListViewModel : Workspace
    {
        /// <summary>
        /// Replaced by every load and search method. The chapter and group selection handlers do
        /// not create their own context, so they use the one most recently assigned here.
        /// </summary>
        public MainContext db;

        /// <summary>
        /// Hold the chapter and group taken from the last grid selection; the following code-list
        /// queries filter on them.
        /// </summary>
        string ChapterNo, GroupNo;

        ObservableCollection<SACCodeDesc> _SACCodeDescription;
        public ObservableCollection<SACCodeDesc> SACCodeDescription
        {
            get => _SACCodeDescription;
            set
            {
                if (Equals(_SACCodeDescription, value))
                { return; }

                _SACCodeDescription = value;
                RaisePropertyChanged("SACCodeDescription");
            }
        }
        ObservableCollection<HSNCodeDesc> _HSNCodeDescription;

        public ObservableCollection<HSNCodeDesc> HSNCodeDescription
        {
            get => _HSNCodeDescription;
            set
            {
                if (Equals(_HSNCodeDescription, value))
                { return; }

                _HSNCodeDescription = value;
                RaisePropertyChanged("HSNCodeDescription");
            }
        }

        GoodsChapterList _GoodsChapterList;
        public GoodsChapterList GoodsChapterList
        {
            get => _GoodsChapterList;
            set
            {
                if (Equals(_GoodsChapterList, value))
                { return; }
                _GoodsChapterList = value;
                RaisePropertyChanged("GoodsChapterList");
            }
        }
        ServiceGroupList _ServiceGroupList;
        public ServiceGroupList ServiceGroupList
        {
            get
            {
                return _ServiceGroupList;
            }
            set
            {
                if (Equals(_ServiceGroupList, value))
                {
                    return;
                }

                _ServiceGroupList = value;
                RaisePropertyChanged("ServiceGroupList");
            }
        }
        /// <summary>
        /// Chooses which HSNTools lookup NewSearch calls. SearchOption sets it from the radio
        /// button that was clicked.
        /// </summary>
        public enum HsnSearchOption
        {
            FromHsnSacNo,
            FromChapterNo,
            FromDescription,
        }
        HsnSearchOption _SelectedHsnSearchOption;
        public HsnSearchOption SelectedHsnSearchOption
        {
            get => _SelectedHsnSearchOption;
            set
            {
                // Compared by value because it is an enum; an unchanged choice raises no
                // notification.
                if (_SelectedHsnSearchOption == value)
                    return;
                _SelectedHsnSearchOption = value;
                RaisePropertyChanged("SelectedHsnSearchOption");
            }
        }
        /// <summary>
        /// Code lists shown in the grids. They are filled with all rows by LoadList, then narrowed
        /// by Search or by a chapter or group selection.
        /// </summary>
        ObservableCollection<SACCodeDesc> _dsSACCode;
        public ObservableCollection<SACCodeDesc> dsSACCode
        {
            get => _dsSACCode;
            set
            {
                if (Equals(_dsSACCode, value))
                { return; }

                _dsSACCode = value;
                RaisePropertyChanged("dsSACCode");
            }
        }
        ObservableCollection<HSNCodeDesc> _dsHSNCode;
        public ObservableCollection<HSNCodeDesc> dsHSNCode
        {
            get => _dsHSNCode;
            set
            {
                if (Equals(_dsHSNCode, value))
                {
                    return;
                }

                _dsHSNCode = value;
                RaisePropertyChanged("dsHSNCode");
            }
        }


        /// <summary>
        /// Results of the HSNTools lookup in NewSearch, kept apart from the database-backed lists
        /// above.
        /// </summary>
        private ObservableCollection<HSNMaster> _dsHSNList;
        public ObservableCollection<HSNMaster> dsHSNList
        {
            get => _dsHSNList;
            set
            {
                if (Equals(_dsHSNList, value))
                { return; }

                _dsHSNList = value;
                RaisePropertyChanged("dsHSNList");
            }
        }


        List<GoodsChapterList> _dsGoodsChapterList;
        public List<GoodsChapterList> dsGoodsChapterList
        {
            get => _dsGoodsChapterList;
            set
            {
                if (Equals(_dsGoodsChapterList, value))
                { return; }

                _dsGoodsChapterList = value;
                RaisePropertyChanged("dsGoodsChapterList");
            }
        }

        List<ServiceGroupList> _dsServiceGroupList;
        public List<ServiceGroupList> dsServiceGroupList
        {
            get => _dsServiceGroupList;
            set
            {
                if (Equals(_dsServiceGroupList, value))
                { return; }

                _dsServiceGroupList = value;
                RaisePropertyChanged("dsServiceGroupList");
            }
        }

        /// <summary>
        /// Outcome text of the last NewSearch, set whether or not the lookup succeeded.
        /// </summary>
        private string _Response;
        public string Response
        {
            get => _Response;
            set
            {
                if (string.Equals(_Response, value))
                { return; }

                _Response = value;
                RaisePropertyChanged("Response");
            }
        }


        /// <summary>
        /// Text filter for Search; the goods and service modes share it, and both mode switches
        /// clear it.
        /// </summary>
        string _ServiceDescription;
        public string ServiceDescription
        {
            get => _ServiceDescription;
            set
            {
                if (string.Equals(_ServiceDescription, value))
                { return; }

                _ServiceDescription = value;
                RaisePropertyChanged("ServiceDescription");
            }
        }

        string _NewSearchDescription;
        public string NewSearchDescription
        {
            get => _NewSearchDescription;
            set
            {
                if (string.Equals(_NewSearchDescription, value))
                { return; }

                _NewSearchDescription = value;
                RaisePropertyChanged("NewSearchDescription");
            }
        }

        string _ProductName;
        public string ProductName
        {
            get => _ProductName;
            set
            {
                if (string.Equals(_ProductName, value))
                { return; }

                _ProductName = value;
                RaisePropertyChanged("ProductName");
            }
        }

        string _ServiceNameDesc;
        public string ServiceNameDesc
        {
            get => _ServiceNameDesc;
            set
            {
                if (string.Equals(_ServiceNameDesc, value))
                { return; }

                _ServiceNameDesc = value;
                RaisePropertyChanged("ServiceNameDesc");
            }
        }

        /// <summary>
        /// Label text that GoodsName and ServiceName swap between "Good Name" and "Service Name".
        /// </summary>
        string _lblGoodorService;
        public string lblGoodorService
        {
            get => _lblGoodorService;
            set
            {
                if (string.Equals(_lblGoodorService, value))
                { return; }

                _lblGoodorService = value;
                RaisePropertyChanged("lblGoodorService");
            }
        }
        bool _GoodsVisible;
        public bool GoodsVisible
        {
            get { return _GoodsVisible; }
            set
            {
                if (_GoodsVisible == value)
                {
                    return;
                }

                _GoodsVisible = value;
                RaisePropertyChanged("GoodsVisible");
            }
        }
        bool _ServiceVisible;
        public bool ServiceVisible
        {
            get { return _ServiceVisible; }
            set
            {
                if (_ServiceVisible == value)
                {
                    return;
                }

                _ServiceVisible = value;
                RaisePropertyChanged("ServiceVisible");
            }
        }


        /// <summary>
        /// Selected rows of the chapter and group grids. The search methods set them to -1 and then
        /// to 0 so that a change is always raised.
        /// </summary>
        int _ProductSelectedIndex;
        int _ServiceSelectedIndex;
        public int ProductSelectedIndex
        {
            get
            { return _ProductSelectedIndex; }
            set
            {
                if (_ProductSelectedIndex == value)
                {
                    return;
                }
                _ProductSelectedIndex = value;
                RaisePropertyChanged("ProductSelectedIndex");
            }
        }
        public int ServiceSelectedIndex
        {
            get
            { return _ServiceSelectedIndex; }
            set
            {
                if (_ServiceSelectedIndex == value)
                {
                    return;
                }
                _ServiceSelectedIndex = value;
                RaisePropertyChanged("ServiceSelectedIndex");
            }
        }

        public GoodServiceListViewModel()
        {
            // The three loads are async void and are not awaited, so they run concurrently and
            // each one replaces db in turn.
            Header = "HSN and SAC Code Searching";
            LoadList();
            LoadGoodChapterList();
            LoadServiceGroupList();
        }

        #region Events
        /// <summary>
        /// Switches Search to goods mode: only the HSN query runs while GoodsVisible is true, and
        /// the old filter text is cleared.
        /// </summary>
        public void GoodsName()
        {
            lblGoodorService = "Good Name";
            GoodsVisible = true;
            ServiceVisible = false;
            ServiceDescription = "";
        }

        public void SearchOption(object sender, RoutedEventArgs e)
        {
            // Maps the clicked radio button's name to a search option. Any other name falls back
            // to searching by HSN/SAC number.
            switch ((sender as RadioButton).Name)
            {
                case "radFromHSN":
                    SelectedHsnSearchOption = HsnSearchOption.FromHsnSacNo;
                    break;
                case "radFromChapterNo":
                    SelectedHsnSearchOption = HsnSearchOption.FromChapterNo;
                    break;
                case "radFromDescription":
                    SelectedHsnSearchOption = HsnSearchOption.FromDescription;
                    break;
                default:
                    SelectedHsnSearchOption = HsnSearchOption.FromHsnSacNo;
                    break;
            }
        }

        /// <summary>
        /// Switches Search to service mode, mirroring GoodsName, so that only the SAC query runs.
        /// </summary>
        public void ServiceName()
        {
            lblGoodorService = "Service Name";
            ServiceVisible = true;
            GoodsVisible = false;
            ServiceDescription = "";
        }

        /// <summary>
        /// Filters code descriptions with a substring match on ServiceDescription. Only the list
        /// for the visible mode is replaced.
        /// </summary>
        public async void Search()
        {
            try
            {
                db = new MainContext();
                db.Configuration.LazyLoadingEnabled = true;
                if (GoodsVisible)
                {
                    ObservableCollection<HSNCodeDesc> dshsn =
                                new ObservableCollection<HSNCodeDesc>(await db.dbHSNCodeDesc.Where(s => s.GoodsDesc.Contains(ServiceDescription)).ToListAsync());
                    if (dshsn != null)
                        dsHSNCode = dshsn;
                }

                if (ServiceVisible)
                {
                    ObservableCollection<SACCodeDesc> dssac =
                                new ObservableCollection<SACCodeDesc>(await db.dbSACCodeDesc.Where(s => s.ServiceDesc.Contains(ServiceDescription)).ToListAsync());
                    if (dssac != null)
                        dsSACCode = dssac;
                }
            }
            catch
            {
            }
        }

        public void NewSearch()
        {
            try
            {
                // Assigning null and then an empty collection raises two notifications, so any
                // bound grid is emptied before the lookup runs.
                dsHSNList = null;
                dsHSNList = new ObservableCollection<HSNMaster>();
                TxnHsnToolResp hsnInfo = new TxnHsnToolResp();
                // Each option passes the same input text to a different HSNTools lookup. The
                // default branch repeats the HSN/SAC number lookup.
                switch (SelectedHsnSearchOption)
                {
                    case HsnSearchOption.FromHsnSacNo:
                        hsnInfo = HSNTools.GetHsnSacDetailFromHsnSacNumber(NewSearchDescription, false);
                        break;
                    case HsnSearchOption.FromChapterNo:
                        hsnInfo = HSNTools.GetHsnSacDetailFromChapterNumber(NewSearchDescription);
                        break;
                    case HsnSearchOption.FromDescription:
                        hsnInfo = HSNTools.GetHsnSacDetailFromDescription(NewSearchDescription);
                        break;
                    default:
                        hsnInfo = HSNTools.GetHsnSacDetailFromHsnSacNumber(NewSearchDescription, false);
                        break;
                }
                // Results replace the list only on success. On failure the list stays empty and
                // only the outcome text explains why.
                if (hsnInfo.IsSuccess)
                {
                    dsHSNList = new ObservableCollection<HSNMaster>(hsnInfo.HsnSacCollection.ToList());
                }
                Response = hsnInfo.TxnOutcome;
            }
            catch (Exception ex)
            {
                // Errors are shown to the user in a Windows Forms message box instead of being
                // logged.
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Finds goods chapters whose product text contains ProductName. When there are matches,
        /// the first row is selected; when there are none, both the chapter list and the HSN code
        /// list are emptied.
        /// </summary>
        public async void ProductSearch()
        {
            try
            {
                // Reset to -1 first, so that the later assignment of 0 is a real change and raises
                // a notification even when the index was already 0.
                ProductSelectedIndex = -1;
                db = new MainContext();
                db.Configuration.LazyLoadingEnabled = true;
                List<GoodsChapterList> sales =
                            await db.dbGoodsChapterList.Where(s => s.Product.Contains(ProductName)).ToListAsync();
                if (sales != null && sales.Count > 0)
                {
                    dsGoodsChapterList = sales;
                    ProductSelectedIndex = 0;
                }
                else
                {
                    dsGoodsChapterList = new List<GoodsChapterList>();
                    dsHSNCode = new ObservableCollection<HSNCodeDesc>();
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Same flow as ProductSearch, but for service groups: it matches ServiceDesc against
        /// ServiceNameDesc and empties the SAC list when nothing matches.
        /// </summary>
        public async void ServiceSearch()
        {
            try
            {
                ServiceSelectedIndex = -1;
                db = new MainContext();
                db.Configuration.LazyLoadingEnabled = true;
                List<ServiceGroupList> sales =
                            await db.dbServiceGroupList.Where(s => s.ServiceDesc.Contains(ServiceNameDesc)).ToListAsync();
                if (sales != null && sales.Count > 0)
                {
                    dsServiceGroupList = sales;
                    ServiceSelectedIndex = 0;
                }
                else
                {
                    dsServiceGroupList = new List<ServiceGroupList>();
                    dsSACCode = new ObservableCollection<SACCodeDesc>();
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Fills both full code lists. Each list gets its own fresh context, and db is left holding
        /// the second one.
        /// </summary>
        public async void LoadList()
        {
            try
            {
                db = new MainContext();
                db.Configuration.LazyLoadingEnabled = true;
                ObservableCollection<HSNCodeDesc> dshsn =
                            new ObservableCollection<HSNCodeDesc>(await db.dbHSNCodeDesc.ToListAsync());
                if (dshsn != null)
                    dsHSNCode = dshsn;

                db = new MainContext();
                db.Configuration.LazyLoadingEnabled = true;
                ObservableCollection<SACCodeDesc> dssac =
                            new ObservableCollection<SACCodeDesc>(await db.dbSACCodeDesc.ToListAsync());
                if (dssac != null)
                    dsSACCode = dssac;
            }
            catch
            {
            }

        }

        /// <summary>
        /// Loads every goods chapter row into the chapter grid. MainTabSelectionChanged does not
        /// call it; LoadAllChapter does.
        /// </summary>
        public async void LoadGoodChapterList()
        {
            try
            {
                db = new MainContext();
                db.Configuration.LazyLoadingEnabled = true;
                List<GoodsChapterList> dsgoodsch =
                            await db.dbGoodsChapterList.ToListAsync();
                if (dsgoodsch != null)
                    dsGoodsChapterList = dsgoodsch;
            }
            catch
            {
            }

        }

        /// <summary>
        /// Loads every service group row into the group grid; this is the service counterpart of
        /// LoadGoodChapterList.
        /// </summary>
        public async void LoadServiceGroupList()
        {
            try
            {
                db = new MainContext();
                db.Configuration.LazyLoadingEnabled = true;
                List<ServiceGroupList> dssergroup =
                            await db.dbServiceGroupList.ToListAsync();
                if (dssergroup != null)
                    dsServiceGroupList = dssergroup;
            }
            catch
            {
            }

        }

        /// <summary>
        /// Uses the first newly selected grid row. If nothing was added, the index error is caught
        /// and ignored, and the code list stays as it was.
        /// </summary>
        public async void GoodChapterSelectionChangedEvent(GridSelectionChangedEventArgs e)
        {
            try
            {
                GoodsChapterList = (e.AddedItems[0] as GridRowInfo).RowData as GoodsChapterList;
                ChapterNo = GoodsChapterList.Chapter;
                RaisePropertyChanged("AuthPersonInfo");
                // Matches HSN rows whose Chapter equals the selected chapter exactly. This differs
                // from the service handler below.
                ObservableCollection<HSNCodeDesc> dshsn =
                            new ObservableCollection<HSNCodeDesc>(await db.dbHSNCodeDesc.Where(s => s.Chapter == ChapterNo).ToListAsync());
                if (dshsn != null)
                    dsHSNCode = dshsn;
            }
            catch
            {
            }
        }
        public async void ServiceGroupSelectionChangedEvent(GridSelectionChangedEventArgs e)
        {
            try
            {

                // Takes the first added row as the selected group; an empty selection is ignored
                // through the catch below.
                ServiceGroupList = (e.AddedItems[0] as GridRowInfo).RowData as ServiceGroupList;
                GroupNo = ServiceGroupList.Group;
                // Raises a notification even when the setter returned early because the same group
                // was picked again.
                RaisePropertyChanged("ServiceGroupList");

                // SAC codes are matched by substring. A group value of "9954" selects every SAC
                // code containing "9954" anywhere, not only those starting with it.
                ObservableCollection<SACCodeDesc> dshsn =
                            new ObservableCollection<SACCodeDesc>(await db.dbSACCodeDesc.Where(s => s.SACCode.Contains(GroupNo)).ToListAsync());
                if (dshsn != null)
                    dsSACCode = dshsn;
            }
            catch
            {
            }
        }

        /// <summary>
        /// The 10 ms await makes this handler return to its caller at once; the reload and the
        /// clearing of the filter run afterwards.
        /// </summary>
        public async void MainTabSelectionChanged()
        {
            await Task.Delay(10);
            LoadList();
            ServiceDescription = "";
        }

        /// <summary>
        /// Reloads the full chapter list after a 10 ms yield, discarding any product filter applied
        /// by ProductSearch.
        /// </summary>
        public async void LoadAllChapter()
        {
            await Task.Delay(10);
            LoadGoodChapterList();
        }
        /// <summary>
        /// Reloads the full service group list after the same short yield, discarding any
        /// ServiceSearch filter.
        /// </summary>
        public async void LoadAllGroup()
        {
            await Task.Delay(10);
            LoadServiceGroupList();
        }

        /// <summary>
        /// The text is read after a 10 ms yield, not at key-down time, so it can include input the
        /// TextBox processed after the key event. Only Return starts a search; other keys just
        /// update the filter text.
        /// </summary>
        public async void TabPage1KeyDown(object sender, KeyEventArgs e)
        {
            await Task.Delay(10);
            var textBox = (sender as TextBox);
            ServiceDescription = textBox.Text;
            if (e.Key == Key.Return)
            {
                Search();
            }
        }

        /// <summary>
        /// Same pattern as TabPage1KeyDown, but it feeds ProductName and runs ProductSearch on
        /// Return.
        /// </summary>
        public async void TabPage2KeyDown(object sender, KeyEventArgs e)
        {
            await Task.Delay(10);
            var textBox = (sender as TextBox);
            ProductName = textBox.Text;
            if (e.Key == Key.Return)
            {
                ProductSearch();
            }
        }

        /// <summary>
        /// Same pattern again, but it feeds ServiceNameDesc and runs ServiceSearch on Return.
        /// </summary>
        public async void TabPage3KeyDown(object sender, KeyEventArgs e)
        {
            await Task.Delay(10);
            var textBox = (sender as TextBox);
            ServiceNameDesc = textBox.Text;
            if (e.Key == Key.Return)
            {
                ServiceSearch();
            }
        }
        #endregion
    }
}
