/*
 * Backs a DRC01B screen for one taxpayer, built from a TPFormInfo. The constructor fills the
 * header, filing period and license flags. It then opens a short-lived MainContext to load the
 * taxpayer's authorised signatories, the default signer's name, PAN and Aadhaar, and the branch
 * name. Finally it creates a MasterContext that stays on the view model, and a TPSession for the
 * taxpayer. SendWhatsApp hands an incoming message request to the static ToolboxViewModel. Every
 * setter raises a change notification only when the value really changes.
 */
using System;
using System.Linq;
using System.Collections.ObjectModel;
using EvviTo.Controls;
using EvviTo.Core;
using static EvviTo.Core.SharedModel;

namespace EvviTo
{
    class DRC01BViewModel : Workspace
    {
        /// <summary>
        /// One logger shared by all instances of this view model.
        /// </summary>
        private static readonly NLogLogger Logger = new NLogLogger(typeof(DRC01BViewModel));

        #region "Private Variables"

        private string _signType;
        private ObservableCollection<ListAuthPersonItem> _authSignatory;
        private string _AuthPersonAadhaar;
        private string _BranchName;
        private string _AuthPersonPAN;
        private string _AuthPersonName;
        private TPSession _tpSession;
        private bool _LicenseVersion;
        private bool _IsCorporateVersion;
        private string _FilingPeriod;
        private EvviTo.Core.MasterContext _DatabaseContext;

        #endregion

        #region "Public Properties"
        /// <summary>
        /// Strings are compared ordinally, so a value that differs only in case still counts as a
        /// change and raises a notification.
        /// </summary>
        public string signType
        {
            get { return _signType; }
            set
            {
                if (string.Equals(_signType, value, StringComparison.Ordinal))
                {
                    return;
                }
                _signType = value;
                RaisePropertyChanged("signType");
            }
        }
        public ObservableCollection<ListAuthPersonItem> AuthSignatory
        {
            get { return _authSignatory; }
            set
            {
                // ObservableCollection does not override Equals, so this is a reference check: a
                // new collection with the same items still raises a notification.
                if (object.Equals(_authSignatory, value))
                {
                    return;
                }
                _authSignatory = value;
                RaisePropertyChanged("AuthSignatory");
            }
        }
        public string AuthPersonAadhaar
        {
            get { return _AuthPersonAadhaar; }
            set
            {
                if (string.Equals(_AuthPersonAadhaar, value, StringComparison.Ordinal))
                {
                    return;
                }
                _AuthPersonAadhaar = value;
                RaisePropertyChanged("AuthPersonAadhaar");
            }
        }
        public string BranchName
        {
            get { return _BranchName; }
            set
            {
                if (string.Equals(_BranchName, value, StringComparison.Ordinal))
                {
                    return;
                }
                _BranchName = value;
                RaisePropertyChanged("BranchName");
            }
        }
        public string AuthPersonPAN
        {
            get { return _AuthPersonPAN; }
            set
            {
                if (string.Equals(_AuthPersonPAN, value, StringComparison.Ordinal))
                {
                    return;
                }
                _AuthPersonPAN = value;
                RaisePropertyChanged("AuthPersonPAN");
            }
        }
        public string AuthPersonName
        {
            get { return _AuthPersonName; }
            set
            {
                if (string.Equals(_AuthPersonName, value, StringComparison.Ordinal))
                {
                    return;
                }
                _AuthPersonName = value;
                RaisePropertyChanged("AuthPersonName");
            }
        }
        public TPSession tpSession
        {
            get { return _tpSession; }
            set
            {
                // TPSession and MasterContext are compared with Equals as well, so reassigning the
                // same instance raises nothing.
                if (Equals(_tpSession, value))
                {
                    return;
                }

                _tpSession = value;
                RaisePropertyChanged("tpSession");
            }
        }

        public bool LicenseVersion
        {
            get { return _LicenseVersion; }
            set
            {
                if (_LicenseVersion == value)
                {
                    return;
                }
                _LicenseVersion = value;
                RaisePropertyChanged("LicenseVersion");
            }
        }
        public bool IsCorporateVersion
        {
            get { return _IsCorporateVersion; }
            set
            {
                if (_IsCorporateVersion == value)
                {
                    return;
                }
                _IsCorporateVersion = value;
                RaisePropertyChanged("IsCorporateVersion");
            }
        }
        public string FilingPeriod
        {
            get { return _FilingPeriod; }
            set
            {
                if (string.Equals(_FilingPeriod, value, StringComparison.Ordinal))
                {
                    return;
                }
                _FilingPeriod = value;
                RaisePropertyChanged("FilingPeriod");
            }
        }
        public MasterContext DatabaseContext
        {
            get { return _DatabaseContext; }
            set
            {
                if (Equals(_DatabaseContext, value))
                {
                    return;
                }
                _DatabaseContext = value;
                RaisePropertyChanged("DatabaseContext");
            }
        }
        #endregion

        #region "Constructor & Methods"
        public DRC01BViewModel(TPFormInfo tpfInfo)
        {
            try
            {
                Logger.Debug("Entered Constructor");
                this.FormInfo = tpfInfo;

                // When no month is chosen, the previous calendar month is used as two digits; for
                // example, run in March it becomes "02".
                if (String.IsNullOrEmpty(this.FormInfo.SelMonth))
                {
                    this.FormInfo.SelMonth = DateTime.Today.AddMonths(-1).ToString("MM");
                }


                // The filing period is worked out only after the month default above is in place.
                FilingPeriod = Shared.GetReturnFilingPeriod(this.FormInfo.SelMonth, this.FormInfo.SelYear);


                // Every license state except an expired demo counts as licensed.
                if (App.LicenseVersion != App.LicenseTypes.DemoExpired)
                {
                    LicenseVersion = true;
                }
                else
                {
                    LicenseVersion = false;
                }

                IsCorporateVersion = App.IsCorporateVersion;


                // Names longer than 20 characters are cut for the tab header. A 25-character name
                // shows its first 20 characters followed by "..", and a name of exactly 20 is
                // shown whole. A null name throws here; the catch below logs it, and every later
                // step is skipped.
                if (this.FormInfo.TaxPayerName.Length > 20)
                {
                    this.Header = "DRC01B - " + this.FormInfo.TaxPayerName.Substring(0, 20) + "..";
                }
                else
                {
                    this.Header = "DRC01B - " + this.FormInfo.TaxPayerName;
                }

                // MainContext is disposed at the end of this block, so everything read from it is
                // copied into plain properties first.
                using (MainContext db = new MainContext())
                {

                    // Signing type starts as DSC.
                    this.signType = "DSC";

                    //Load Authorised Persons
                    this.AuthSignatory = new ObservableCollection<ListAuthPersonItem>();

                    // ToList runs the query before the loop, so the name is built in memory. A
                    // null MiddleName then gives two spaces between the first and last names.
                    foreach (AuthorizedPersonDetails APD in db.dbAuthorizedPersons
                        .Where(x => x.TPClientId == this.FormInfo.TaxPayerID && x.AuthSignatoryFlag == true).Distinct().ToList())
                    {
                        ListAuthPersonItem APerson = new ListAuthPersonItem();
                        APerson.Name = APD.FirstName + " " + APD.MiddleName + " " + APD.LastName;
                        APerson.PAN = APD.PAN;
                        APerson.Designation = APD.Designation;
                        APerson.CityDistrict = APD.District;
                        this.AuthSignatory.Add(APerson);
                    }

                    // The default signer is read with three separate queries, none ordered. If no
                    // row is marked as default, the name, PAN and Aadhaar all stay null.
                    this.AuthPersonName = db.dbAuthorizedPersons.Where(x => x.TPClientId == this.FormInfo.TaxPayerID && x.SetAsDefault == true)
                                          .Select(x => x.FirstName + " " + x.MiddleName + " " + x.LastName).FirstOrDefault();
                    this.AuthPersonPAN = db.dbAuthorizedPersons.Where(x => x.TPClientId == this.FormInfo.TaxPayerID && x.SetAsDefault == true).Select(x => x.PAN).FirstOrDefault();
                    this.AuthPersonAadhaar = db.dbAuthorizedPersons.Where(x => x.TPClientId == this.FormInfo.TaxPayerID && x.SetAsDefault == true).Select(x => x.AadhaarNo).FirstOrDefault();

                    // The leading space is always added; with no matching taxpayer row, BranchName
                    // is a single space.
                    this.BranchName = " " + db.dbTaxPayerInfo.Where(x => x.TPClientId == this.FormInfo.TaxPayerID).Select(x => x.BranchName).FirstOrDefault();

                }

                // The method has no await, so it runs to the end before the session below is
                // created.
                LoadDRC01BData();

                this.tpSession = new TPSession(this.FormInfo.TaxPayerID);


                Logger.Debug("Exited Constructor");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        /// <summary>
        /// Creates the MasterContext on the master connection string and keeps it in
        /// DatabaseContext, where it outlives the constructor. Exceptions are logged and swallowed,
        /// leaving DatabaseContext unset.
        /// </summary>
        public async void LoadDRC01BData()
        {
            try
            {
                Logger.Debug("Entered LoadDRC01BData");

                DatabaseContext = new MasterContext(Shared.GetCnStrFor("MASTER"));

                Logger.Debug("Exited LoadDRC01BData");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }


        /// <summary>
        /// The event args go into the static ToolboxViewModel.DataSource before ToolBoxClick is
        /// called. The item passed along carries only its text, and this screen's FormInfo goes
        /// with it.
        /// </summary>
        public void SendWhatsApp(object sender, CiEntitySendWhatsAppMsgEventArgs e)
        {
            try
            {
                Logger.Debug("Entered SendWhatsApp");

                Syncfusion.Windows.Tools.Controls.GroupViewItem item = new Syncfusion.Windows.Tools.Controls.GroupViewItem();
                item.Text = "Send WAPro Msg With DataSource";
                ToolboxViewModel.DataSource = e;
                ToolboxViewModel.ToolBoxClick(item, this.FormInfo);

                Logger.Debug("Exited SendWhatsApp");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        #endregion
    }
}
