/*
 * Keeps GST PMT-06 payment challans for one taxpayer and financial year in a WPF control. It loads
 * them from an Entity Framework context into a bound list, creates, saves and deletes them, and
 * recomputes head and grand totals as amounts are typed. It stores the challan and acknowledgement
 * PDFs as byte arrays and can either drive an Internet Explorer window to prefill the portal's
 * challan form or pass the current challan to a subscriber. DataSource is the challan being
 * edited, and choosing an item in the challan combo box swaps it. Setting DatabaseContext reloads
 * the list, and changing FY re-runs the license check. DatabaseContext and FY must both be set
 * before any loading happens.
 */
using System;
using System.Collections.ObjectModel;
using System.Data.Entity;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Microsoft.VisualBasic;
using SHDocVw;
using Syncfusion.Licensing;
using Syncfusion.UI.Xaml.Grid;
using Application = System.Windows.Application;
using FontWeights = System.Windows.FontWeights;
using IFormatProvider = System.IFormatProvider;
using EvviTo.Core;
using MessageBox = System.Windows.MessageBox;
using Binding = System.Windows.Data.Binding;
using IContainer = System.ComponentModel.IContainer;
using System.IO;
using Microsoft.Win32;
using System.Diagnostics;
using Syncfusion.XlsIO;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using EvviTo.API;
using System.Threading.Tasks;
using System.Windows.Forms;
using Newtonsoft.Json.Serialization;
using Newtonsoft.Json;
using System.Web;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for ChallanPMT06.xaml
    /// </summary>
    public partial class ChallanPMT06 : ApiUCBase
    {
        /// <summary>
        /// Internet Explorer automation object that each GenerateChallan call creates anew; only
        /// the latest window is kept here.
        /// </summary>
        private SHDocVw.InternetExplorer wb { get; set; }

        #region Logging
        /// <summary>
        /// Static, so all instances of the control share one logger.
        /// </summary>
        private static NLogLogger Logger = new NLogLogger(typeof(ChallanPMT06));
        #endregion

        #region Dependency Property

        /// <summary>
        /// Button caption that also picks the button's mode. "Save PDF" means no challan PDF is
        /// attached, and a click opens a file picker. "Open PDF" means a click writes the stored
        /// bytes to a temp file and opens it. btnSaveOpenChallanPDF_Click compares this exact
        /// string, so the caption and the logic must change together.
        /// </summary>
        private static readonly DependencyProperty ChallanFileTextProperty = DependencyProperty.Register("ChallanFileText", typeof(string), typeof(ChallanPMT06), new PropertyMetadata(string.Empty));
        private string ChallanFileText
        {
            get
            {
                return (string)GetValue(ChallanFileTextProperty);
            }
            set
            {
                
                SetValue(ChallanFileTextProperty, value);
            }
        }
        /// <summary>
        /// Caption and mode switch for the acknowledgement PDF button. It follows the same "Save
        /// PDF" / "Open PDF" rule that btnSaveOpenChallanAckPDF_Click tests.
        /// </summary>
        private static readonly DependencyProperty ChallanAckFileTextProperty = DependencyProperty.Register("ChallanAckFileText", typeof(string), typeof(ChallanPMT06), new PropertyMetadata(string.Empty));
        private string ChallanAckFileText
        {
            get
            {
                return (string)GetValue(ChallanAckFileTextProperty);
            }
            set
            {
                SetValue(ChallanAckFileTextProperty, value);
            }
        }

        /// <summary>
        /// Passed with FY to Shared.CheckFYLicenseAvailable each time FY changes. Changing this
        /// value alone does not re-run that check.
        /// </summary>
        public static readonly DependencyProperty LicenseYearProperty = DependencyProperty.Register("LicenseYear", typeof(string), typeof(ChallanPMT06), new PropertyMetadata(null));

        public string LicenseYear
        {
            get
            {
                return (string)GetValue(LicenseYearProperty);
            }
            set
            {
                SetValue(LicenseYearProperty, value);
            }
        }
        /// <summary>
        /// Holds the result of the license check. Its previous value is also passed back into the
        /// check as the third argument.
        /// </summary>
        public static readonly DependencyProperty LicenseVersionProperty = DependencyProperty.Register("LicenseVersion", typeof(bool), typeof(ChallanPMT06), new PropertyMetadata(false));

        public bool LicenseVersion
        {
            get
            {
                return (bool)GetValue(LicenseVersionProperty);
            }
            set
            {
                SetValue(LicenseVersionProperty, value);
            }
        }


        /// <summary>
        /// Defaults to -1, the usual value for no selected item.
        /// </summary>
        public static readonly DependencyProperty SelectedChallanIndexProperty = DependencyProperty.Register("SelectedChallanIndex", typeof(int), typeof(ChallanPMT06), new PropertyMetadata(-1));

        public int SelectedChallanIndex
        {
            get
            {
                return (int)GetValue(SelectedChallanIndexProperty);
            }
            set
            {
                SetValue(SelectedChallanIndexProperty, value);
            }
        }

        /// <summary>
        /// A change fires FYCallBack, which only re-checks the license. The challan list picks up a
        /// new FY only on the next LoadSavedChallanList call, which reads FY at call time.
        /// </summary>
        public static readonly DependencyProperty FYProperty = DependencyProperty.Register("FY", typeof(string), typeof(ChallanPMT06), new PropertyMetadata(string.Empty, FYCallBack));

        public string FY
        {
            get
            {
                return (string)GetValue(FYProperty);
            }
            set
            {
                SetValue(FYProperty, value);
            }
        }

        /// <summary>
        /// Raised by FYSelectionChanged so the host can react to a financial-year pick made in this
        /// control.
        /// </summary>
        public event EventHandler FYChanged;

        private static void FYCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ChallanPMT06 T = (ChallanPMT06)d;
            // Stores the license check result for the new FY back into LicenseVersion, feeding in
            // the current LicenseYear and the old LicenseVersion.
            T.LicenseVersion = Shared.CheckFYLicenseAvailable(T.LicenseYear, T.FY, T.LicenseVersion);
        }

        /// <summary>
        /// GST portal user ID typed into the login page by GenerateChallan. If it is empty, that
        /// method stops with a message.
        /// </summary>
        public static readonly DependencyProperty GstUserIdProperty =
            DependencyProperty.Register("GstUserId", typeof(string), typeof(ChallanPMT06), new PropertyMetadata(string.Empty));
        public string GstUserId
        {
            get
            {
                return (string)GetValue(GstUserIdProperty);
            }
            set
            {
                SetValue(GstUserIdProperty, value);
            }
        }
        /// <summary>
        /// GST portal password typed into the login page by GenerateChallan. If it is empty, that
        /// method stops with a message.
        /// </summary>
        public static readonly DependencyProperty GstPasswordProperty =
            DependencyProperty.Register("GstPassword", typeof(string), typeof(ChallanPMT06), new PropertyMetadata(string.Empty));
        public string GstPassword
        {
            get
            {
                return (string)GetValue(GstPasswordProperty);
            }
            set
            {
                SetValue(GstPasswordProperty, value);
            }
        }
        /// <summary>----------------------Property Description-----------------------------------------</summary>
        /// <Description>Gets or sets existing value of DatabaseContextProperty.<br></br></Description>        
        /// <value>Pass valid datacontext having valid database information.</value>
        public static readonly DependencyProperty DatabaseContextProperty =
            DependencyProperty.Register("DatabaseContext", typeof(GSTContext), typeof(ChallanPMT06), new PropertyMetadata(null, DatabaseContextCallBack));
        /// <summary>
        /// The Entity Framework context used by every load, save and delete. Setting it reloads the
        /// challan list through DatabaseContextCallBack.
        /// </summary>
        public GSTContext DatabaseContext
        {
            get
            {
                return (GSTContext)GetValue(DatabaseContextProperty);
            }
            set
            {
                SetValue(DatabaseContextProperty, value);
            }
        }
        private static void DatabaseContextCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ChallanPMT06 T = (ChallanPMT06)d;
            // This is where the list first gets filled, because the constructor's own
            // LoadSavedChallanList call returns early while the context is still null.
            T.LoadSavedChallanList();

        }

        /// <summary>----------------------Property Description-----------------------------------------</summary>
        /// <Description>Gets or sets existing value of DataSourceProperty.<br></br></Description>        
        /// <value>Pass valid model created from database class.</value>
        public static readonly DependencyProperty DataSourceProperty =
            DependencyProperty.Register("DataSource", typeof(ChallanPMT06Model), typeof(ChallanPMT06), new PropertyMetadata(null, DataSourceCallBack));
        /// <summary>
        /// The challan shown in the editor. NewChallan, ChallanSelectionChanged and the unsaved
        /// branch of btnDelete_Click replace it, and the total handlers write into it.
        /// </summary>
        public ChallanPMT06Model DataSource
        {
            get
            {
                return (ChallanPMT06Model)GetValue(DataSourceProperty);
            }
            set
            {
                SetValue(DataSourceProperty, value);
            }
        }
        private static void DataSourceCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Only casts the target, so assigning DataSource by itself triggers no reload,
            // recalculation or save.
            ChallanPMT06 T = (ChallanPMT06)d;
        }

        /// <summary>----------------------Property Description-----------------------------------------</summary>
        /// <Description>Gets or sets existing value of DataSourceChallanListProperty.<br></br></Description>        
        /// <value>Pass valid model created from database class.</value>
        public static readonly DependencyProperty DataSourceChallanListProperty =
            DependencyProperty.Register("DataSourceChallanList", typeof(ObservableCollection<ChallanPMT06Model>), typeof(ChallanPMT06), new PropertyMetadata(null, DataSourceChallanListCallBack));
        /// <summary>
        /// Collection behind the challan combo box. LoadSavedChallanList replaces it as a whole
        /// rather than editing it, so any reference to the old collection held elsewhere stops
        /// tracking changes.
        /// </summary>
        public ObservableCollection<ChallanPMT06Model> DataSourceChallanList
        {
            get
            {
                return (ObservableCollection<ChallanPMT06Model>)GetValue(DataSourceChallanListProperty);
            }
            set
            {
                SetValue(DataSourceChallanListProperty, value);
            }
        }
        private static void DataSourceChallanListCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ChallanPMT06 T = (ChallanPMT06)d;
        }
        #endregion
        public ChallanPMT06()
        {
            // Setting the layout root's DataContext to the control lets the XAML bind straight to
            // these dependency properties. The later load and new-challan calls do nothing until
            // DatabaseContext is assigned.
            InitializeComponent();
            try
            {
                // Any failure during license registration is ignored, and construction carries on.
                SyncfusionLicenseProvider.RegisterLicense(SFLicense.SFLicenseKey);
            }
            catch (Exception)
            {

            }
            // The progress model must exist before LoadSavedChallanList or NewChallan writes
            // progress text to it.
            ProgressPanel = new ProgressControlModel();
            ChallanLayoutRoot.DataContext = this;
            LoadSavedChallanList();
            NewChallan();
            ChallanFileText = "Save PDF";
            ChallanAckFileText = "Save PDF";

        }

        /// <summary>
        /// Any exception thrown by the base initialization is swallowed, so the control still gets
        /// created.
        /// </summary>
        protected override void OnInitialized(EventArgs e)
        {
            try
            {
                base.OnInitialized(e);
                
            }
            catch (Exception) { }

        }
        public void btnSave_Click(object sender, RoutedEventArgs e)
        {
            SaveChallan();
        }
        public event EventHandler ChallanThroughChrome;
        #region SaveChallan
        /// <summary>
        /// Saves the current challan. If DataSource is null, it is first loaded as the first stored
        /// challan for this taxpayer and FY. An Id of 0 marks the challan as new and anything else
        /// as an update. After the save the list is reloaded, and errors go to the progress panel.
        /// InProgress is reset whether the save succeeds or fails.
        /// </summary>
        private async void SaveChallan()
        {
            try
            {
                Logger.Debug("Entered SaveChallan");
                ProgressPanel.progressText = "Saving...";
                InProgress = true;
                if (DataSource == null)
                {
                    DataSource = DatabaseContext.dbChallanPMT06.Where(x => x.ClientId == TaxPayerID
                                      && x.FY == FY).FirstOrDefault();
                }
                // An Id of 0 is treated as a challan that has never been stored, which is the case
                // for every model made by NewChallan.
                if (DataSource.Id == 0)
                {
                    DatabaseContext.Entry(DataSource).State = EntityState.Added;
                }
                else
                {
                    DatabaseContext.Entry(DataSource).State = EntityState.Modified;
                }
                await DatabaseContext.SaveChangesAsync();
                // Rebuilds the list from the database, so unsaved challans created earlier with
                // NewChallan drop out of the combo box.
                LoadSavedChallanList();
                ProgressPanel.dbLastAction = "Local: Challan Saved to Database.";
                ProgressPanel.progressText = "";

                Logger.Debug("Exited SaveChallan");
            }
            catch (Exception E)
            {
                Logger.DBError(E, ProgressPanel);
            }
            InProgress = false;
        }
        #endregion
        public void btnNew_Click(object sender, RoutedEventArgs e)
        {
            NewChallan();
        }
        #region NewChallan
        /// <summary>
        /// Starts a blank challan that exists only in memory until it is saved. The method returns
        /// at once if there is no context. It fills in the taxpayer, GSTIN and FY, appends the
        /// challan to the list, and selects it. That selection fires ChallanSelectionChanged, which
        /// points DataSource at the new item and resets both PDF captions.
        /// </summary>
        private void NewChallan()
        {
            try
            {
                if (DatabaseContext == null)
                {
                    return;
                }
                Logger.Debug("Entered NewChallan");
                ProgressPanel.progressText = "Creating New Challan...";
                InProgress = true;
                // Clears the combo box selection before DataSource is replaced.
                cboChallanList.SelectedIndex = -1;
                DataSource = new ChallanPMT06Model();
                DataSource.ChallanTotalAmt = 0.00;
                DataSource.ClientId = TaxPayerID;
                DataSource.GSTIN = GSTIN;
                DataSource.FY = FY;
                // The date is stored as a day-month-four-digit-year string. The same text later
                // becomes part of the temp PDF file names.
                DataSource.ChallanDate = DateTime.Today.ToString("dd-MM-yyyy");
                // The list is created here only when missing, so the new challan can join the
                // stored challans of this taxpayer and FY.
                if (DataSourceChallanList == null)
                {
                    DataSourceChallanList = new ObservableCollection<ChallanPMT06Model>(DatabaseContext.dbChallanPMT06.Where(x => x.ClientId == TaxPayerID && x.FY == FY).ToList());

                }
                DataSourceChallanList.Add(DataSource);
                // The new challan was just appended, so the last combo box index selects it.
                cboChallanList.SelectedIndex = cboChallanList.Items.Count - 1;
                ChallanFileText = "Save PDF";
                ChallanAckFileText = "Save PDF";
                ProgressPanel.progressText = "";
            }
            catch (Exception E)
            {
                Logger.DBError(E, ProgressPanel);
            }
            InProgress = false;
        }


        /// <summary>
        /// TextChanged handler for the CGST amount boxes. It sums the five CGST amounts, counting
        /// any null as 0, then refreshes the government subtotals, then the grand total. Example:
        /// tax 100, interest 10, fee 0, penalty 5 and others 0 give a CgstTotal of 115. If IGST,
        /// Cess and SGST totals are 0, ChallanTotalAmt is then 115. Any exception, such as a
        /// missing DataSource, is ignored.
        /// </summary>
        private void CalculateCGSTAndGovtTotal(object sender, TextChangedEventArgs e)
        {
            try
            {
                DataSource.CgstTotal = (DataSource?.CgstTax ?? 0.00) + (DataSource?.CgstInterest ?? 0.00) + (DataSource?.CgstFee ?? 0.00) + (DataSource?.CgstPenalty ?? 0.00) + (DataSource?.CgstOthers ?? 0.00);
                RecalculateGovtSubTotal();
                DataSource.ChallanTotalAmt = (DataSource?.CgstTotal ?? 0.00) + (DataSource?.IgstTotal ?? 0.00) + (DataSource?.CessTotal ?? 0.00) + (DataSource?.SgstTotal ?? 0.00);
            }
            catch (Exception E)
            {
            }
        }
        /// <summary>
        /// Works like the CGST handler but for the five IGST amounts. It updates IgstTotal, the
        /// government subtotals and the grand total, in that order.
        /// </summary>
        private void CalculateIGSTAndGovtTotal(object sender, TextChangedEventArgs e)
        {
            try
            {
                DataSource.IgstTotal = (DataSource?.IgstTax ?? 0.00) + (DataSource?.IgstInterest ?? 0.00) + (DataSource?.IgstFee ?? 0.00) + (DataSource?.IgstPenalty ?? 0.00) + (DataSource?.IgstOthers ?? 0.00);
                RecalculateGovtSubTotal();
                DataSource.ChallanTotalAmt = (DataSource?.CgstTotal ?? 0.00) + (DataSource?.IgstTotal ?? 0.00) + (DataSource?.CessTotal ?? 0.00) + (DataSource?.SgstTotal ?? 0.00);
            }
            catch (Exception E)
            {
            }
        }
        /// <summary>
        /// Works like the CGST handler but for the five Cess amounts. It updates CessTotal, the
        /// government subtotals and the grand total, in that order.
        /// </summary>
        private void CalculateCessAndGovtTotal(object sender, TextChangedEventArgs e)
        {
            try
            {
                DataSource.CessTotal = (DataSource?.CessTax ?? 0.00) + (DataSource?.CessInterest ?? 0.00) + (DataSource?.CessFee ?? 0.00) + (DataSource?.CessPenalty ?? 0.00) + (DataSource?.CessOthers ?? 0.00);
                RecalculateGovtSubTotal();
                DataSource.ChallanTotalAmt = (DataSource?.CgstTotal ?? 0.00) + (DataSource?.IgstTotal ?? 0.00) + (DataSource?.CessTotal ?? 0.00) + (DataSource?.SgstTotal ?? 0.00);
            }
            catch (Exception E)
            {
            }
        }
        /// <summary>
        /// Fills the government subtotal row with column sums over CGST, IGST and Cess only; SGST
        /// is left out. Example: CgstTax 100, IgstTax 200 and CessTax 50 give a GovtSubTotalTax of
        /// 350. GovtSubTotalTotal adds the head totals, so the calling handler must update its own
        /// head total before calling this.
        /// </summary>
        private void RecalculateGovtSubTotal()
        {
            DataSource.GovtSubTotalTax = (DataSource?.CgstTax ?? 0.00) + (DataSource?.IgstTax ?? 0.00) + (DataSource?.CessTax ?? 0.00);
            DataSource.GovtSubTotalInterest = (DataSource?.CgstInterest ?? 0.00) + (DataSource?.IgstInterest ?? 0.00) + (DataSource?.CessInterest ?? 0.00);
            DataSource.GovtSubTotalFee = (DataSource?.CgstFee ?? 0.00) + (DataSource?.IgstFee ?? 0.00) + (DataSource?.CessFee ?? 0.00);
            DataSource.GovtSubTotalOthers = (DataSource?.CgstOthers ?? 0.00) + (DataSource?.IgstOthers ?? 0.00) + (DataSource?.CessOthers ?? 0.00);
            DataSource.GovtSubTotalPenalty = (DataSource?.CgstPenalty ?? 0.00) + (DataSource?.IgstPenalty ?? 0.00) + (DataSource?.CessPenalty ?? 0.00);
            DataSource.GovtSubTotalTotal = (DataSource?.CgstTotal ?? 0.00) + (DataSource?.IgstTotal ?? 0.00) + (DataSource?.CessTotal ?? 0.00);
        }
        /// <summary>
        /// The SGST handler skips RecalculateGovtSubTotal, since no government subtotal includes
        /// SGST. It updates only SgstTotal and the grand total.
        /// </summary>
        private void CalculateSgstAndGovtTotal(object sender, TextChangedEventArgs e)
        {
            try
            {
                DataSource.SgstTotal = (DataSource?.SgstTax ?? 0.00) + (DataSource?.SgstInterest ?? 0.00) + (DataSource?.SgstFee ?? 0.00) + (DataSource?.SgstPenalty ?? 0.00) + (DataSource?.SgstOthers ?? 0.00);
                DataSource.ChallanTotalAmt = (DataSource?.CgstTotal ?? 0.00) + (DataSource?.IgstTotal ?? 0.00) + (DataSource?.CessTotal ?? 0.00) + (DataSource?.SgstTotal ?? 0.00);
            }
            catch (Exception E)
            {
            }
        }



        /// <summary>
        /// Makes the newly selected challan the DataSource. Each PDF caption is set to "Open PDF"
        /// when that challan has stored bytes and to "Save PDF" when it has none. When the
        /// selection is cleared, the added-items list is empty, so indexing it throws. The empty
        /// catch absorbs this, and DataSource keeps its previous value.
        /// </summary>
        private void ChallanSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {

                if (e.AddedItems!=null)
                {
                    DataSource = e.AddedItems[0] as ChallanPMT06Model;
                    if (DataSource.ChallanFile==null)
                    {
                        ChallanFileText = "Save PDF";
                    }
                    else
                    {
                        ChallanFileText = "Open PDF";
                    }
                    if (DataSource.AckFile==null)
                    {
                        ChallanAckFileText = "Save PDF";
                    }
                    else
                    {
                        ChallanAckFileText = "Open PDF";
                    }
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Fills in the portal challan form through Internet Explorer. It needs the stored user ID
        /// and password, opens the login page and types in both credentials. It then waits for the
        /// user to solve the captcha and sign in. After that it clicks Create Challan, waits for
        /// the payment page and writes every amount from DataSource into the matching input. Each
        /// step has its own empty catch, so a failed step does not stop the steps after it.
        /// </summary>
        private async void GenerateChallan(object sender, RoutedEventArgs e)
        {
            try
            {
                if (string.IsNullOrEmpty(GstUserId))
                {
                    MessageBox.Show("GST Portal User ID Not given in TaxPayer Index. First give it then try.");
                    return;

                }
                if (string.IsNullOrEmpty(GstPassword))
                {
                    MessageBox.Show("GST Portal Password Not given in TaxPayer Index. First give it then try.");
                    return;

                }
                // A new window is opened on each call. It is sized to the primary screen's working
                // area and set to Silent mode.
                wb = new SHDocVw.InternetExplorer();

                wb.Left = 0;
                wb.Top = 0;
                wb.Width = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width;
                wb.Height = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Height;
                wb.Silent = true;
                wb.Navigate("https://services.gst.gov.in/services/login");
                // Loops with no time limit until the page reports complete. DoEvents keeps the WPF
                // window processing messages while the loop runs.
                while (wb.ReadyState != tagREADYSTATE.READYSTATE_COMPLETE)
                {
                    System.Windows.Forms.Application.DoEvents();
                }
                wb.Visible = true;
                // The document reference is captured after loading and read again after each later
                // navigation, because a new page replaces it.
                mshtml.HTMLDocument myDoc = new mshtml.HTMLDocument();
                myDoc = (mshtml.HTMLDocument)wb.Document;
                try
                {
                    wb.Document.GetElementById("username").Focus();
                }
                catch
                {
                }
                // Each pause of about one second gives the page time to react before the next
                // step.
                await System.Threading.Tasks.Task.Delay(1000);
                try
                {
                    wb.Document.GetElementById("username").InnerText = GstUserId;

                }
                catch
                {
                }
                await System.Threading.Tasks.Task.Delay(1000);
                try
                {
                    // A backspace followed by retyping the last character sends real key events.
                    // For example, a user ID ending in "3" loses the "3" and then has it typed
                    // back. The field text ends up unchanged, but the page sees keyboard input.
                    // SendKeys goes to whatever window is in front, so the browser must still have
                    // focus.
                    SendKeys.SendWait("{BS}");
                }
                catch
                {
                }
                await System.Threading.Tasks.Task.Delay(1000);
                try
                {
                    SendKeys.SendWait("{" + GstUserId.Substring(GstUserId.Length - 1, 1) + "}");
                }
                catch
                {
                }
                await System.Threading.Tasks.Task.Delay(1000);
                try
                {
                    wb.Document.GetElementById("user_pass").Focus();
                }
                catch
                {
                }
                try
                {
                    // The password is filled the same way as the user ID: inner text is set first,
                    // then the last character is deleted and typed again below.
                    wb.Document.GetElementById("user_pass").InnerText = GstPassword;
                }
                catch
                {
                }
                try
                {
                    SendKeys.SendWait("{BS}");
                }
                catch
                {
                }
                await System.Threading.Tasks.Task.Delay(1000);
                try
                {
                    SendKeys.SendWait("{" + GstPassword.Substring(GstPassword.Length - 1, 1) + "}");
                }
                catch
                {
                }
                await System.Threading.Tasks.Task.Delay(1000);
                mshtml.IHTMLElementCollection wbRefColl;

                try
                {
                    // As a further step, every input named user_name or user_pass has its value
                    // attribute set directly.
                    wbRefColl = myDoc.getElementsByTagName("input");
                    await System.Threading.Tasks.Task.Delay(300);
                    foreach (mshtml.IHTMLElement item in wbRefColl)
                    {
                        if (item.getAttribute("name", 0) == "user_name")
                        {
                            item.setAttribute("value", GstUserId, 1);
                        }
                        if (item.getAttribute("name", 0) == "user_pass")
                        {
                            item.setAttribute("value", GstPassword, 1);
                        }
                    }
                }
                catch
                {
                }
                try
                {
                    // Focus is moved to the captcha box and left there, so the user enters the
                    // captcha and signs in by hand.
                    wb.Document.GetElementById("captcha").Focus();
                }
                catch
                {
                }
                try
                {
                    // Busy-waits, pumping messages, until the browser reaches the portal dashboard
                    // address. This happens only after the manual sign-in.
                    while (!wb.LocationURL.ToString().Equals("https://services.gst.gov.in/services/auth/dashboard"))
                    {
                        System.Windows.Forms.Application.DoEvents();
                    }
                }
                catch
                {
                }
                await System.Threading.Tasks.Task.Delay(1000);
                myDoc = (mshtml.HTMLDocument)wb.Document;

                try
                {

                    wbRefColl = myDoc.getElementsByTagName("button");
                    await System.Threading.Tasks.Task.Delay(1000);
                    foreach (mshtml.IHTMLElement item in wbRefColl)
                    {
                        // Clicks every button whose text contains "Create Challan". A null element
                        // or null text is skipped.
                        if (item != null && item.innerText?.Contains("Create Challan") == true)
                        {
                            item.click();
                        }
                    }
                }
                catch
                {
                }
                try
                {
                    // Busy-waits until the browser's address is the payment page. The
                    // document-complete wait below then makes sure that page has finished loading.
                    while (!wb.LocationURL.ToString().Equals("https://payment.gst.gov.in/payment/auth/"))
                    {
                        System.Windows.Forms.Application.DoEvents();
                    }
                }
                catch
                {
                }
                await System.Threading.Tasks.Task.Delay(1000);
                while (wb.ReadyState != tagREADYSTATE.READYSTATE_COMPLETE)
                {
                    System.Windows.Forms.Application.DoEvents();
                }
                myDoc = (mshtml.HTMLDocument)wb.Document;
                try
                {
                    wbRefColl = myDoc.getElementsByTagName("input");
                    await System.Threading.Tasks.Task.Delay(1000);
                    foreach (mshtml.IHTMLElement item in wbRefColl)
                    {
                        await System.Threading.Tasks.Task.Delay(200);
                        // Each input is matched by its trimmed name attribute. A null element or
                        // missing name becomes an empty string and falls to the default case. Each
                        // of the twenty cases copies one DataSource amount, formatted with the
                        // current culture, into the value attribute. For example, 1500.5 becomes
                        // "1500.5". The code pauses 200 ms before each input.
                        switch (((string)(item?.getAttribute("name", 0) ?? "")).Trim())
                        {
                            case "cgst_tax_amt":
                                item.setAttribute("value", DataSource.CgstTax.ToString(), 1);
                                break;
                            case "cgst_int_amt":
                                item.setAttribute("value", DataSource.CgstInterest.ToString(), 1);
                                break;
                            case "cgst_pen_amt":
                                item.setAttribute("value", DataSource.CgstPenalty.ToString(), 1);
                                break;
                            case "cgst_fee_amt":
                                item.setAttribute("value", DataSource.CgstFee.ToString(), 1);
                                break;
                            case "cgst_oth_amt":
                                item.setAttribute("value", DataSource.CgstOthers.ToString(), 1);
                                break;
                            case "igst_tax_amt":
                                item.setAttribute("value", DataSource.IgstTax.ToString(), 1);
                                break;
                            case "igst_int_amt":
                                item.setAttribute("value", DataSource.IgstInterest.ToString(), 1);
                                break;
                            case "igst_pen_amt":
                                item.setAttribute("value", DataSource.IgstPenalty.ToString(), 1);
                                break;
                            case "igst_fee_amt":
                                item.setAttribute("value", DataSource.IgstFee.ToString(), 1);
                                break;
                            case "igst_oth_amt":
                                item.setAttribute("value", DataSource.IgstOthers.ToString(),1);
                                break;
                            case "cess_tax_amt":
                                item.setAttribute("value", DataSource.CessTax.ToString(), 1);
                                break;
                            case "cess_int_amt":
                                item.setAttribute("value", DataSource.CessInterest.ToString(), 1);
                                break;
                            case "cess_pen_amt":
                                item.setAttribute("value", DataSource.CessPenalty.ToString(), 1);
                                break;
                            case "cess_fee_amt":
                                item.setAttribute("value", DataSource.CessFee.ToString(), 1);
                                break;
                            case "cess_oth_amt":
                                item.setAttribute("value", DataSource.CessOthers.ToString(), 1);
                                break;
                            case "sgst_tax_amt":
                                item.setAttribute("value", DataSource.SgstTax.ToString(), 1);
                                break;
                            case "sgst_int_amt":
                                item.setAttribute("value", DataSource.SgstInterest.ToString(), 1);
                                break;
                            case "sgst_pen_amt":
                                item.setAttribute("value", DataSource.SgstPenalty.ToString(), 1);
                                break;
                            case "sgst_fee_amt":
                                item.setAttribute("value", DataSource.SgstFee.ToString(), 1);
                                break;
                            case "sgst_oth_amt":
                                item.setAttribute("value", DataSource.SgstOthers.ToString(), 1);
                                break;
                            default:
                                break;
                        }


                    }

                }
                catch
                {
                }
                try
                {
                    // Focus ends on the SGST "others" field of the challanTab form, the last of
                    // the fields filled. Submitting the form is left to the user.
                    wb.Document.Forms("challanTab").elements("sgst_oth_amt").focus();
                }
                catch
                {
                }
            }
            catch (Exception E)
            {
            }
        }

        /// <summary>
        /// Passes the current DataSource to whatever subscribes to ChallanThroughChrome, wrapped in
        /// CiEntityChallanDataSourceEventArgs. With no subscriber, nothing happens. Errors are
        /// logged.
        /// </summary>
        private void GenerateChallanChrome(object sender, RoutedEventArgs e)
        {
            try
            {
                if (ChallanThroughChrome!=null)
                {
                    ChallanThroughChrome(sender, new CiEntityChallanDataSourceEventArgs() { EntityChallanDataSource = DataSource });
                }
            }
            catch (Exception E)
            {
                Logger.Error(E);
            }
        }
        #endregion

        /// <summary>
        /// In "Open PDF" mode, writes the stored challan bytes into a Temp folder under the
        /// application base directory and opens the file with the system's default handler. The
        /// file name is "Challan", then the CIN, the date string and the total, so a challan with a
        /// total of 1150 gives a name ending in "-1150.pdf". Reopening the same challan overwrites
        /// that file. In "Save PDF" mode, the chosen file is only read into the model and reaches
        /// the database on the next SaveChallan.
        /// </summary>
        private void btnSaveOpenChallanPDF_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (ChallanFileText == "Open PDF")
                {
                    if (DataSource.ChallanFile != null)
                    {
                        byte[] bytes = DataSource.ChallanFile;
                        // The Temp folder is created on first use, since the file write needs it
                        // to exist.
                        if (!Directory.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Temp")))
                        {
                            Directory.CreateDirectory(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Temp"));
                        }
                        var FilePath = AppDomain.CurrentDomain.BaseDirectory + @"Temp\Challan " + DataSource.CIN + " - " + DataSource.ChallanDate + "-" + DataSource.ChallanTotalAmt.ToString() + ".pdf";
                        File.WriteAllBytes(FilePath, bytes);
                        System.Threading.Tasks.Task.Delay(100);
                        Process.Start(FilePath);
                    }
                }
                else
                {

                    var openFileDialog = new System.Windows.Forms.OpenFileDialog();
                    openFileDialog.Filter = "Challan PDF File (*.pdf) | *.pdf";
                    openFileDialog.Title = "Select Challan PDF File";
                    // If the picker is cancelled, both ChallanFile and the caption stay as they
                    // were.
                    if (openFileDialog.ShowDialog() == DialogResult.Cancel)
                        return;
                    DataSource.ChallanFile = File.ReadAllBytes(openFileDialog.FileName);
                    ChallanFileText = "Open PDF";
                }
            }
            catch (Exception E)
            {
            }
        }

        /// <summary>
        /// Works like the challan PDF button but uses AckFile, ChallanAckFileText and a "Challan
        /// Ack" file name prefix.
        /// </summary>
        private void btnSaveOpenChallanAckPDF_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (ChallanAckFileText == "Open PDF")
                {
                    if (DataSource.AckFile != null)
                    {
                        byte[] bytes = DataSource.AckFile;
                        if (!Directory.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Temp")))
                        {
                            Directory.CreateDirectory(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Temp"));
                        }
                        var FilePath = AppDomain.CurrentDomain.BaseDirectory + @"Temp\Challan Ack " + DataSource.CIN + " - " + DataSource.ChallanDate + "-" + DataSource.ChallanTotalAmt.ToString() + ".pdf";
                        File.WriteAllBytes(FilePath, bytes);
                        System.Threading.Tasks.Task.Delay(100);
                        Process.Start(FilePath);
                    }
                }
                else
                {

                    var openFileDialog = new System.Windows.Forms.OpenFileDialog();
                    openFileDialog.Filter = "Challan Ack. PDF File (*.pdf) | *.pdf";
                    openFileDialog.Title = "Select Challan Ack. PDF File";
                    if (openFileDialog.ShowDialog() == DialogResult.Cancel)
                        return;
                    DataSource.AckFile = File.ReadAllBytes(openFileDialog.FileName);
                    ChallanAckFileText = "Open PDF";
                }
            }
            catch (Exception E)
            {
            }
        }

        #region DeleteChallan
        /// <summary>
        /// A challan with a positive Id is deleted from the database and then removed from the
        /// list; in that branch DataSource is not replaced. An unsaved challan is only removed from
        /// the list. It is then replaced by a fresh blank model for the same taxpayer, GSTIN and
        /// FY, which is not added to the list. Nothing happens when DataSource is null.
        /// </summary>
        public async void btnDelete_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (DataSource != null)
                {
                    Logger.Debug("Entered DeleteChallan");
                    ProgressPanel.progressText = "Deleting Challan...";
                    
                    InProgress = true;
                    // A positive Id marks a stored row. A zero Id is a challan from NewChallan
                    // that has never been saved.
                    if (DataSource.Id > 0)
                    {
                        DatabaseContext.Entry(DataSource).State = EntityState.Deleted;
                        await DatabaseContext.SaveChangesAsync();
                        DataSourceChallanList.Remove(DataSource);
                    }
                    else
                    {
                        DataSourceChallanList.Remove(DataSource);
                        DataSource = new ChallanPMT06Model();
                        DataSource.ClientId = TaxPayerID;
                        DataSource.GSTIN = GSTIN;
                        DataSource.FY = FY;
                        DataSource.ChallanDate = DateTime.Today.ToString("dd-MM-yyyy");
                    }
                    ProgressPanel.dbLastAction = "Local: Challan Deleted from Database.";
                    ProgressPanel.progressText = "";
                    Logger.Debug("Exited DeleteChallan");
                }
            }
            catch (Exception E)
            {
                Logger.DBError(E, ProgressPanel);
            }
            InProgress = false;
        }
        #endregion
        #region GetSavedChallanList
        /// <summary>
        /// Replaces the whole challan list with the stored challans matching TaxPayerID and FY. It
        /// returns without changing anything if the context is missing or FY is empty. It is called
        /// by the constructor, DatabaseContextCallBack and SaveChallan.
        /// </summary>
        public void LoadSavedChallanList()
        {
            try
            {
                if (DatabaseContext == null || string.IsNullOrEmpty(FY))
                {
                    return;
                }
                Logger.Debug("Entered LoadSavedChallanList");
                ProgressPanel.progressText = "Loading Challan List...";
                InProgress = true;
                DataSourceChallanList = new ObservableCollection<ChallanPMT06Model>(DatabaseContext.dbChallanPMT06.Where(x => x.ClientId == TaxPayerID && x.FY == FY).ToList());
                ProgressPanel.dbLastAction = "Local: Challan List Loaded.";
                ProgressPanel.progressText = "";
                Logger.Debug("Exited LoadSavedChallanList");
            }
            catch (Exception E)
            {
                Logger.DBError(E, ProgressPanel);
            }
            InProgress = false;
        }
        #endregion

        /// <summary>
        /// Forwards the year selection to the host, passing on the original sender and arguments.
        /// The control itself does not reload its list here.
        /// </summary>
        private void FYSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            FYChanged?.Invoke(sender, e);
        }

        #region Challan Helper Class


        /// <summary>
        /// A plain auto-property rather than a dependency property, so bindings are not notified
        /// when it changes. The acknowledgement button's caption comes from ChallanAckFileText.
        /// </summary>
        private string AckFileText { get; set; }
        #endregion

    }
}
