/*
 * One part of the Excel import screen's view model. It holds the bound properties for file, form,
 * year, filing period and options, the sheet list with per-sheet include flags, the constructor,
 * and the handlers for month changes, template choice and the Start button. Start_DataImport
 * routes by SelectedForm to the import method for that form, after an optional GSTIN-in-file-name
 * check and, for GSTR1 and GSTR1A, an already-filed check. AddSheetList checks the month code
 * against the form and then loads the workbook's sheet names into lstImportSheetItems. Most
 * setters compare before raising PropertyChanged, so repeated assignments don't refresh the view.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Windows.Controls;
using static EvviTo.Core.SharedModel;
using EvviTo.Controls;
using System.Data;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Caliburn.Micro;
using System.Threading.Tasks;
using MySql.Data.MySqlClient;
using System.Linq;
using System.Reflection;
using System.Collections.ObjectModel;
using System.Windows;
using System.Linq.Expressions;
using Microsoft.Win32;

namespace EvviTo
{
    public partial class ImpExTempViewModel : Workspace, INotifyPropertyChanged
    {
        OleDbDataAdapter da = new OleDbDataAdapter();        
        DataSet dbset = new DataSet();
        DataTable Hsnb2bTable = new DataTable();
        DataTable HsnDisticntTable = new DataTable();

        /// <summary>
        /// A var containing the Excel File Path and Name
        /// </summary>
        public string ImportFilePath
        {
            get { return _importFilePath; }
            set
            {
                // Ordinal comparison: only an exact text change raises ImportFilePath, so a change
                // in letter case still counts.
                if (System.String.Equals(_importFilePath, value, System.StringComparison.Ordinal))
                { return; }

                _importFilePath = value;
                RaisePropertyChanged("ImportFilePath");
            }
        }

        /// <summary>
        /// return Form Selected by user.
        /// </summary>
        public string SelectedForm
        {
            get { return _selectedForm; }
            set
            {
                if (System.String.Equals(_selectedForm, value, System.StringComparison.Ordinal))
                { return; }

                _selectedForm = value;
                RaisePropertyChanged("SelectedForm");
            }
        }

        /// <summary>
        /// return Financial Year Selected by user.
        /// </summary>
        public string SelectedFormFY
        {
            get { return _selectedFormFY; }
            set
            {
                if (System.String.Equals(_selectedFormFY, value, System.StringComparison.Ordinal))
                { return; }

                _selectedFormFY = value;
                RaisePropertyChanged("SelectedFormFY");
            }
        }

        /// <summary>
        /// The choices offered for SelectedForm. Start_DataImport also has cases for GSTR4, GSTR8,
        /// GSTR10, GSTR11 and ANX1, which this list does not offer.
        /// </summary>
        string[] lstFormsStr = { "GSTR1", "GSTR2", "ITC-04", "GSTR7", "GSTR1A" };
        /// <summary>
        /// List of Forms.
        /// </summary>
        public string[] lstForms
        {
            get { return lstFormsStr; }
            set
            {
                // Arrays are compared by reference. A new array with the same items still raises
                // the change.
                if (System.Object.Equals(lstFormsStr, value)) { return; }

                lstFormsStr = value;
                RaisePropertyChanged("lstForms");
            }
        }

        /// <summary>
        /// return filing period
        /// </summary>
        public string filingPeriod
        {
            get { return _filingPeriod; }
            set
            {
                if (System.String.Equals(_filingPeriod, value, System.StringComparison.Ordinal))
                { return; }

                _filingPeriod = value;
                RaisePropertyChanged("filingPeriod");
            }
        }

        /// <summary>
        /// New invoice tab appended or overwrite existing.
        /// </summary>
        public bool AppendON
        {
            get { return _appendON; }
            set
            {
                if (_appendON != value)
                { _appendON = value; RaisePropertyChanged("AppendON"); }
            }
        }

        /// <summary>
        /// Check GSTN with File Name
        /// </summary>
        public bool CheckGSTINWithFileName
        {
            get { return _checkGSTINWithFileName; }
            set
            {
                if (_checkGSTINWithFileName != value)
                { _checkGSTINWithFileName = value; RaisePropertyChanged("CheckGSTINWithFileName"); }
            }
        }

        /// <summary>
        /// Other version of excel.
        /// </summary>
        public bool OtherVersionOfExcel
        {
            get { return _otherVersionOfExcel; }
            set
            {
                if (_otherVersionOfExcel != value)
                { _otherVersionOfExcel = value; RaisePropertyChanged("OtherVersionOfExcel"); }
            }
        }

        private static NLogLogger Logger = new NLogLogger(typeof(ImpExTempViewModel));
        /// <summary>
        /// A fixed list of template sheet names published through SheetNameList. It mixes short
        /// section codes such as b2b and cdnr with descriptive titles such as Sales Register and
        /// table labels such as 4C(B2BUR).
        /// </summary>
        List<string> wateveLstStr = new List<string> { "b2b,sez,de", "b2b", "b2ba", "b2cl", "b2cla", "b2cs", "b2csa", "cdnr", "cdnra", "cdnur", "cdnura", "exp", "expa", "at", "ata", "atadj", "atadja", "exemp", "hsn", "docs", "Sales Register", "DebitCredit Note", "Advance Received Or Adjusted", "HSN Summary","Docs Required", "Purchase Register", "Import of Goods-Service", "DebitCredit Note R-UR", "Nil Supplies", "Advance Tax Paid-Adjusted", "ITC Reversal", "b2bur", "imps", "impg","itcr","hsnsum","4-A&B(B2B)","5A(B2BA)","4C(B2BUR)","5A(B2BURA)","4D(IMPS)","5A(IMPSA)","5B(CDNR)","5B(CDNUR)","5C(CDNRA)","5C(CDNURA)","6(TXOS)","7(TXOSA)","8A(AT)","8A-II(ATA)","8B(ATADJ)","8B-II(ATADJA)",
                "Mfg_to_JW","JW_to_Mfg","3 TDS","4 Amend","3 TCS","4 Amend","Suppliers Master","Invoice_Available","Inv_ Not_Avail (with GSTIN)","Inv_Not_Avail (Without GSTIN)","3A","3B","Table 4","Table 5A","Table 5B","Table 5C","B2C","B2B","EXP","SEZ","DE","REV","IMPS","IMPG","IMPGSEZ","ECOM","hsn(b2b)","hsn(b2c)"};
        public List<string> SheetNameList
        {
            get { return wateveLstStr; }
            set
            {
                if (System.Object.Equals(wateveLstStr, value)) { return; }

                wateveLstStr = value;
                RaisePropertyChanged("SheetNameList");
            }
        }

        /// <summary>
        /// prgBar carries the busy flag, progress text and last-action message that the handlers
        /// here set. The view model's own inProgress, progressText and dbLastAction are separate
        /// properties and are not updated by those handlers.
        /// </summary>
        public ProgressControlModel prgBar
        {
            get { return _prgBar; }
            set
            {
                if (Object.Equals(_prgBar, value)) { return; }

                _prgBar = value;
                RaisePropertyChanged("prgBar");
            }
        }

        /// <summary>
        /// A list containing all Sheet Names of Import Excel File.
        /// </summary>
        public ObservableCollection<SheetNameItem> lstImportSheetItems
        {
            get { return _lstImportSheetItems; }
            set
            {
                if (Object.Equals(_lstImportSheetItems, value)) { return; }

                _lstImportSheetItems = value;
                RaisePropertyChanged("lstImportSheetItems");
            }
        }

        /// <summary>
        /// A var having the index of slected Row in ImportSheet List.
        /// </summary>
        public int SelectIndex
        {
            get { return _SelectIndex; }
            set
            {
                // Comparing first means assigning -1 twice raises only one change.
                if (_SelectIndex == value)
                { return; }
                _SelectIndex = value;
                RaisePropertyChanged("SelectIndex");
            }
        }

        /// <summary>
        /// A var which displays the Progress bar while Background Thread is in Processing.
        /// </summary>
        public bool inProgress
        {
            get { return _inProgress; }
            set
            {
                if (_inProgress == value)
                { return; }
                _inProgress = value;
                RaisePropertyChanged("inProgress");
            }
        }

        /// <summary>
        /// A var containing the Text to be displayed while Backgrounnd Thread is in Progress.
        /// </summary>
        public string progressText
        {
            get { return _progressText; }
            set
            {
                if (System.String.Equals(_progressText, value, System.StringComparison.Ordinal))
                { return; }

                _progressText = value;
                RaisePropertyChanged("progressText");
            }
        }

        /// <summary>
        /// A var containing Progress Detail for DB.
        /// </summary>
        public string dbLastAction
        {
            get { return _dbLastAction; }
            set
            {
                if (System.String.Equals(_dbLastAction, value, System.StringComparison.Ordinal))
                { return; }

                _dbLastAction = value;
                RaisePropertyChanged("dbLastAction");
            }
        }

        // Class which holds a Sheet Name with Import Status and a check to Include this for Import
        public class SheetNameItem : INotifyPropertyChanged
        {
            private bool _IncludeSheet;
            /// <summary>
            /// A var if true, this Sheet will the included for Import Process
            /// </summary>
            public bool IncludeSheet
            {
                get { return _IncludeSheet; }
                set
                {
                    if (_IncludeSheet == value)
                    { return; }

                    _IncludeSheet = value;
                    RaisePropertyChanged("IncludeSheet");
                }
            }

            private string _SheetName;
            /// <summary>
            /// Sheet Name on which a check Box will be displayed.
            /// </summary>
            public string SheetName
            {
                get { return _SheetName; }
                set
                {
                    if (System.String.Equals(_SheetName, value, System.StringComparison.Ordinal))
                    { return; }

                    _SheetName = value;
                    RaisePropertyChanged("SheetName");
                }
            }

            private string _ImportOutcome;
            /// <summary>
            /// Import is Success/Fail for Sheet
            /// </summary>
            public string ImportOutcome
            {
                get { return _ImportOutcome; }
                set
                {
                    if (System.String.Equals(_ImportOutcome, value, System.StringComparison.Ordinal))
                    { return; }

                    _ImportOutcome = value;
                    RaisePropertyChanged("ImportOutcome");
                }
            }

            /// <summary>
            /// Constructor to initiate values.
            /// </summary>
            /// <param name="SelSheet"></param>
            /// <param name="sheetname"></param>
            /// <param name="status"></param>
            public SheetNameItem(bool SelSheet, string sheetname, string status)
            {
                // Assigned through the properties, but nothing can be subscribed to
                // PropertyChanged during construction, so no events fire here.
                IncludeSheet = SelSheet;
                SheetName = sheetname;
                ImportOutcome = status;
            }

            public event PropertyChangedEventHandler PropertyChanged;
            /// <summary>
            /// Raised per item, so toggling one sheet's check box refreshes only that row.
            /// </summary>
            void RaisePropertyChanged(string propertyName)
            {
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Constructor to initiate values.
        /// </summary>
        /// <param name="tpfInfo"></param>
        public ImpExTempViewModel(TPFormInfo tpfInfo)
        {
            try
            {
                prgBar = new ProgressControlModel();
                FormInfo = tpfInfo;
                // With no month chosen, defaults to the previous calendar month as two digits. Run
                // in March this gives "02"; run in January it gives "12", because AddMonths rolls
                // back into the previous year.
                if (String.IsNullOrEmpty(FormInfo.SelMonth))
                {
                    FormInfo.SelMonth = DateTime.Today.AddMonths(-1).ToString("MM");
                    
                }
                filingPeriod = Shared.GetReturnFilingPeriod(FormInfo.SelMonth, FormInfo.SelYear);
                lstImportSheetItems = new ObservableCollection<SheetNameItem>();
                TPClientID = FormInfo.TaxPayerID;
                gstin = FormInfo.GSTIN;
                // Names over 20 characters are cut to 20 plus ".." in the tab header. A null name
                // throws here, and the outer catch logs it.
                if (FormInfo.TaxPayerName.Length > 20)
                {
                    Header = "Import Excel Template -" + FormInfo.TaxPayerName.Substring(0, 20) + "..";
                }
                else
                {
                    Header = "Import Excel Template -" + FormInfo.TaxPayerName;
                }
                // Only creates the connection object, for the year of the passed form info. It is
                // replaced when the year or month changes.
                cnGST = new MySqlConnection(Shared.GetCnStrFor(FormInfo.SelYear));
                // To clear Sheet List on top of form.
                SelectIndex = -1;
                // Reading the registry option and updating the year database's GSTR-1 tables are
                // best-effort; any error is swallowed so the screen still opens.
                try
                {
                    ReadCheckGSTINWithFileNameFromRegistry();
                    GSTR1DBChanges.UpdateGstr1DBChanges(Shared.GetCnStrFor(SelectedFormFY), Shared.GetDBName(SelectedFormFY));
                }
                catch { }

            }
            catch (Exception ex)
            {
                Logger.DBError(ex, prgBar);
            }
        }

        /// <summary>
        /// A function which fires when financial year value is changed.
        /// </summary>
        /// <param name="objFY"></param>
        public void FYSelectionChanged(object objFY)
        {
            // The objFY argument is not used: the connection always follows FormInfo.SelYear.
            cnGST = new MySqlConnection(Shared.GetCnStrFor(FormInfo.SelYear));
        }

        public void MonthSelectionChanged(ListCodeItem retMonth, object objMon)
        {
            try
            {
                // To clear Sheet List on top of form.
                SelectIndex = -1;
                lstImportSheetItems.Clear();
                // The selected year text becomes SelectedFormFY, which the filed-return checks
                // filter on. A null selection gives empty text.
                SelectedFormFY = (objMon?.ToString()) ?? "";
                int month = Convert.ToInt16(retMonth.Code);
                // Months 1, 2, 3 and code 16 take the year from index 5 of the year text; every
                // other code takes its first four characters. For a year text such as 2023-2024,
                // month 2 gives "022024" and month 5 gives "052023".
                if (month == 1 || month == 2 || month == 3 || month == 16)
                {
                    filingPeriod = month.ToString("00") + objMon.ToString().Substring(5);
                }
                else
                {
                    filingPeriod = month.ToString("00") + objMon.ToString().Substring(0, 4);

                }
                cnGST = new MySqlConnection(Shared.GetCnStrFor(FormInfo.SelYear));
                RaisePropertyChanged("ReturnMonth");
                RaisePropertyChanged("filingPeriod");

            }
            catch (Exception ex)
            {
                Logger.DBError(ex, prgBar);
            }
        }

        public async void TaxProChecked()
        {
            // Setting one choice clears the other, so the two template types stay mutually
            // exclusive.
            TaxProTemplateChecked = true;
            DeptTemplateChecked = false;
        }

        public async void DepartmentChecked()
        {
            DeptTemplateChecked = true;
            TaxProTemplateChecked = false;
        }

        public void Start_DataImport()
        {
            if (CheckGSTINWithFileName)
            {
                // The whole path is searched, so a GSTIN that appears only in a folder name also
                // passes. When the check fails, nothing is imported.
                if (!ImportFilePath.Contains(gstin))
                {
                    prgBar.dbLastAction = "Import Error : GSTIN of TaxPayer not present in Name of the File you are Importing.";
                    return;
                }
            }

            switch (SelectedForm)
            {
                
                case "GSTR1":
                    // GSTR1 and GSTR2 import only when blnDeptTaxProTemplate is set; otherwise
                    // Start does nothing for them.
                    if (blnDeptTaxProTemplate)
                    {
                        try
                        {
                            // validate that return already filed for selected perdiod in GSTR-1 then don't allow to import excel.
                            MainContext _db = new MainContext();
                            // Maps the two-digit month at the start of filingPeriod to its month
                            // name, which is the form RetPeriod is stored in. For example,
                            // "052023" looks up code "05".
                            string retMonth = SharedLists.MonthList.FirstOrDefault(x => x.Code == filingPeriod.Substring(0, 2))?.Name ?? "";
                            // A return counts as filed when a status row for this taxpayer, year
                            // and form carries a non-empty acknowledgement number.
                            List<RetFileStatus> lstAck = _db.dbRetFileStatus.Where(x => x.TPClientId == FormInfo.TaxPayerID && x.FY == SelectedFormFY && x.FormNo == "GSTR-1" && !String.IsNullOrEmpty(x.AckNo)).ToList();
                            if (lstAck.Any(x => x.RetPeriod == retMonth))
                            {
                                prgBar.dbLastAction = "Import Error : You can't Import Excel for GSTR-1 for Selected Period as Return already filed for selected period. Select proper return period for which return not filed.";
                                return;
                            }
                        }
                        catch { 
                        }
                        FetchImportGSTR();
                        blnMessage = false;
                    }
                    break;
                case "GSTR2":
                    if (blnDeptTaxProTemplate)
                    {
                        FetchImportGSTR2();
                        blnMessage = false;
                    }
                    break;               
                // This case and the ones after it have no template-type condition and import
                // directly.
                case "GSTR4":
                    ImportExcelSheetsGSTR4();
                    blnMessage = false;
                    break;
                case "ITC-04":
                    ImportExcelSheetsITC04();
                    blnMessage = false;
                    break;
                case "GSTR7":
                    ImportExcelSheetsGSTR7();
                    blnMessage = false;
                    break;
                case "GSTR8":
                    ImportExcelSheetsGSTR8();
                    blnMessage = false;
                    break;
                case "GSTR10":
                    // Errors from these imports are caught here and shown through DBError on the
                    // progress bar's last-action text.
                    try
                    {
                        ImportExcelSheetsGSTR10();
                        blnMessage = false;
                    }
                    catch (Exception ex)
                    {
                        Logger.DBError(ex, prgBar);
                    }
                    break;
                case "GSTR11":
                    try
                    {
                        btnImport_Click();
                        blnMessage = false;
                    }
                    catch (Exception ex)
                    {
                        Logger.DBError(ex, prgBar);
                    }
                    break;
                case "ANX1":
                    try
                    {
                        FetchImportANX1();
                        blnMessage = false;
                    }
                    catch (Exception ex)
                    {
                        Logger.DBError(ex, prgBar);
                    }
                    break;
                // The same filed-return check as GSTR1 but against GSTR-1A rows. It has no
                // template-type condition.
                case "GSTR1A":
                    try
                    {
                        // validate that return already filed for selected perdiod in GSTR-1A then don't allow to import excel.
                        MainContext _db = new MainContext();
                        string retMonth = SharedLists.MonthList.FirstOrDefault(x => x.Code == filingPeriod.Substring(0, 2))?.Name ?? "";
                        List<RetFileStatus> lstAck = _db.dbRetFileStatus.Where(x => x.TPClientId == FormInfo.TaxPayerID && x.FY == SelectedFormFY && x.FormNo == "GSTR-1A" && !String.IsNullOrEmpty(x.AckNo)).ToList();
                        if (lstAck.Any(x => x.RetPeriod == retMonth))
                        {
                            prgBar.dbLastAction = "Import Error : You can't Import Excel for GSTR-1A for Selected Period as Return already filed for selected period. Select proper return period for which return not filed.";
                            return;
                        }
                    }
                    catch
                    {
                    }
                    FetchImportGSTR1A();
                    blnMessage = false;
                    break;
            }
        }

        public void chUnSelectAll_Checked(System.Object sender, System.Windows.RoutedEventArgs e)
        {
            // The box works as an "unselect all" toggle: checked clears every IncludeSheet,
            // unchecked sets them all again.
            if ((sender as CheckBox).IsChecked == true)
            {
                foreach (SheetNameItem itemInLst in lstImportSheetItems)
                    itemInLst.IncludeSheet = false;
            }
            else
            {
                foreach (SheetNameItem itemInLst in lstImportSheetItems)
                    itemInLst.IncludeSheet = true;
            }
        }

        private void ReadCheckGSTINWithFileNameFromRegistry()
        {
            try
            {
                // Opened read-only under the current user. A missing key or value leaves the
                // option unchanged.
                RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Software\Northwind Labs\EvviTo");
                if (key != null)
                {
                    var rtStatus = key.GetValue("CheckGSTINWithFileName");
                    // Only the stored string "1" turns the option on. Any other value, such as
                    // "0", leaves the property as it already was.
                    if (rtStatus != null && rtStatus.ToString()== "1")
                    {
                        CheckGSTINWithFileName = true;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        public void SetCheckGSTINWithFileNameInRegistry()
        {
            try
            {
                // Opened writable. If the key does not exist nothing is saved, because the key is
                // not created here.
                RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Software\Northwind Labs\EvviTo", true);
                if (key != null)
                {
                    if (CheckGSTINWithFileName)
                    {
                        key.SetValue("CheckGSTINWithFileName", "1");
                    }
                    else
                    {
                        key.SetValue("CheckGSTINWithFileName", "0");
                    }                    
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        public async void AddSheetList(ListCodeItem retMonth)
        {
            try
            {
                UIHelper.SetBusyState();
                // Convert.ToInt16 throws on a non-numeric code; the catch logs it and the busy
                // state is still reset below.
                int month = Convert.ToInt16(retMonth.Code);
                strFormMonth = retMonth.Name;
                if (SelectedForm == "GSTR4" || SelectedForm == "ITC-04")
                {
                    // GSTR4 and ITC-04 accept only codes 13 to 16. For example, code 05 shows the
                    // quarter message and stops before any busy state is set.
                    if ((month != 13) && (month != 14) && (month != 15) && (month != 16))
                    {
                        MessageBox.Show("Please Select Proper Quarter for GSTR4.");
                        return;
                    }
                }

                if (SelectedForm == "GSTR1" || SelectedForm == "GSTR1A" || SelectedForm == "GSTR2" || SelectedForm == "ANX1")
                {
                    // The monthly forms reject exactly the codes the quarterly forms require.
                    if ((month == 13) || (month == 14) || (month == 15) || (month == 16))
                    {
                        MessageBox.Show("Please Select Proper Month for " + SelectedForm);
                        return;
                    }
                }
                prgBar.inProgress = true;
                prgBar.progressText = "Fetching...";
                // Opens the chosen workbook and fills the sheet list. The returned flag only
                // selects which last-action message is shown.
                bool result = await OpenAndImportExcelTemplateAsync();
                if (result == true)
                {
                    prgBar.dbLastAction = "List of Sheets Loaded.";
                }
                else
                {
                    prgBar.dbLastAction = "Failed to Loaded List of Sheets.";
                }
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, prgBar);
            }
            // Placed after the catch, so the busy state resets whether loading succeeded, failed
            // or threw. The early validation returns leave this method before the busy state was
            // ever set.
            prgBar.progressText = "";
            prgBar.inProgress = false;
        }
        // To clear Sheet List on top of form when browse file button is clicked .
        public void BrowseClick()
        {
            SelectIndex = -1;
            // Clears the sheet list so names from an earlier workbook are not offered with a newly
            // browsed file.
            lstImportSheetItems.Clear();
        }

        public void DepartmentLink()
        {
            try
            {
                Logger.Debug("Entered DepartmentLink");
                // Hands the address to explorer.exe, which opens it with the system's default
                // handler. A failure to start the process is only logged.
                System.Diagnostics.Process.Start("explorer.exe", ("https://www.gst.gov.in/download/returns"));
                Logger.Debug("Exited DepartmentLink");
            }
            catch (Exception exx)
            {

                Logger.Error(exx);
            }
        }

        public void DownloadGSTR1Template2_0()
        {
            try
            {
                Logger.Debug("Entered DepartmentLink");
                // Opens the download for the version 2.0 GSTR-1 workbook template the same way;
                // the next method does so for version 2.1.
                System.Diagnostics.Process.Start("explorer.exe", ("https://products.vendor.example/temp/GSTR1/GSTR1_Excel_Workbook_Template_V2.0.xlsx"));
                Logger.Debug("Exited DepartmentLink");
            }
            catch (Exception exx)
            {

                Logger.Error(exx);
            }
        }
        public void DownloadGSTR1Template2_1()
        {
            try
            {
                Logger.Debug("Entered DepartmentLink");
                System.Diagnostics.Process.Start("explorer.exe", ("https://products.vendor.example/temp/GSTR1/GSTR1_Excel_Workbook_Template_V2.1.xlsx"));
                Logger.Debug("Exited DepartmentLink");
            }
            catch (Exception exx)
            {

                Logger.Error(exx);
            }
        }

        public void TaxProLink()
        {
            try
            {
                Logger.Debug("Entered TaxProLink");                
                // The TaxPro templates come as a single archive download.
                System.Diagnostics.Process.Start("explorer.exe", ("http://products.vendor.example/temp/GSTTemplates.rar"));
                Logger.Debug("Exited TaxProLink");
            }
            catch (Exception exx)
            {

                Logger.Error(exx);
            }
        }

        public void GSTR4Link()
        {
            try
            {
                Logger.Debug("Entered GSTR4Link");
                // Opens the download for the GSTR-4 offline utility package.
                System.Diagnostics.Process.Start("explorer.exe", ("https://tutorial.gst.gov.in/offlineutilities/returns/GSTR_4_Offline_Utility.zip"));
                Logger.Debug("Exited GSTR4Link");
            }
            catch (Exception exx)
            {

                Logger.Error(exx);
            }
        }

        public void Anx1TemplateLink()
        {
            try
            {
                Logger.Debug("Entered Anx1TemplateLink");
                // Opens the download for the ANX-1 workbook template used by the ANX1 import.
                System.Diagnostics.Process.Start("explorer.exe", ("https://products.vendor.example/Updates/GSTTemplate/ANX1_Excel_Workbook_Template.xlsx"));
                Logger.Debug("Exited Anx1TemplateLink");
            }
            catch (Exception exx)
            {

                Logger.Error(exx);
            }
        }
    }
}
