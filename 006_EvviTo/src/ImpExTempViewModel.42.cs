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
            get { return ctc; }
            set
            {
                if (System.String.Equals(ctc, value, System.StringComparison.Ordinal))
                { return; }

                ctc = value;
                RaisePropertyChanged("ImportFilePath");
            }
        }

        /// <summary>
        /// return Form Selected by user.
        /// </summary>
        public string SelectedForm
        {
            get { return ctd; }
            set
            {
                if (System.String.Equals(ctd, value, System.StringComparison.Ordinal))
                { return; }

                ctd = value;
                RaisePropertyChanged("SelectedForm");
            }
        }

        /// <summary>
        /// return Financial Year Selected by user.
        /// </summary>
        public string SelectedFormFY
        {
            get { return cte; }
            set
            {
                if (System.String.Equals(cte, value, System.StringComparison.Ordinal))
                { return; }

                cte = value;
                RaisePropertyChanged("SelectedFormFY");
            }
        }

        string[] lstFormsStr = { "GSTR1", "GSTR2", "ITC-04", "GSTR7", "GSTR1A" };
        /// <summary>
        /// List of Forms.
        /// </summary>
        public string[] lstForms
        {
            get { return lstFormsStr; }
            set
            {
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
            get { return ctf; }
            set
            {
                if (System.String.Equals(ctf, value, System.StringComparison.Ordinal))
                { return; }

                ctf = value;
                RaisePropertyChanged("filingPeriod");
            }
        }

        /// <summary>
        /// New invoice tab appended or overwrite existing.
        /// </summary>
        public bool AppendON
        {
            get { return cti; }
            set
            {
                if (cti != value)
                { cti = value; RaisePropertyChanged("AppendON"); }
            }
        }

        /// <summary>
        /// Check GSTN with File Name
        /// </summary>
        public bool CheckGSTINWithFileName
        {
            get { return ctj; }
            set
            {
                if (ctj != value)
                { ctj = value; RaisePropertyChanged("CheckGSTINWithFileName"); }
            }
        }

        /// <summary>
        /// Other version of excel.
        /// </summary>
        public bool OtherVersionOfExcel
        {
            get { return ctk; }
            set
            {
                if (ctk != value)
                { ctk = value; RaisePropertyChanged("OtherVersionOfExcel"); }
            }
        }

        private static NLogLogger Logger = new NLogLogger(typeof(ImpExTempViewModel));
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

        public ProgressControlModel prgBar
        {
            get { return ctg; }
            set
            {
                if (Object.Equals(ctg, value)) { return; }

                ctg = value;
                RaisePropertyChanged("prgBar");
            }
        }

        /// <summary>
        /// A list containing all Sheet Names of Import Excel File.
        /// </summary>
        public ObservableCollection<SheetNameItem> lstImportSheetItems
        {
            get { return ctl; }
            set
            {
                if (Object.Equals(ctl, value)) { return; }

                ctl = value;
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
                IncludeSheet = SelSheet;
                SheetName = sheetname;
                ImportOutcome = status;
            }

            public event PropertyChangedEventHandler PropertyChanged;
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
                if (String.IsNullOrEmpty(FormInfo.SelMonth))
                {
                    FormInfo.SelMonth = DateTime.Today.AddMonths(-1).ToString("MM");
                    
                }
                filingPeriod = Shared.GetReturnFilingPeriod(FormInfo.SelMonth, FormInfo.SelYear);
                lstImportSheetItems = new ObservableCollection<SheetNameItem>();
                TPClientID = FormInfo.TaxPayerID;
                gstin = FormInfo.GSTIN;
                if (FormInfo.TaxPayerName.Length > 20)
                {
                    Header = "Import Excel Template -" + FormInfo.TaxPayerName.Substring(0, 20) + "..";
                }
                else
                {
                    Header = "Import Excel Template -" + FormInfo.TaxPayerName;
                }
                cnGST = new MySqlConnection(Shared.GetCnStrFor(FormInfo.SelYear));
                // To clear Sheet List on top of form.
                SelectIndex = -1;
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
            cnGST = new MySqlConnection(Shared.GetCnStrFor(FormInfo.SelYear));
        }

        public void MonthSelectionChanged(ListCodeItem retMonth, object objMon)
        {
            try
            {
                // To clear Sheet List on top of form.
                SelectIndex = -1;
                lstImportSheetItems.Clear();
                SelectedFormFY = (objMon?.ToString()) ?? "";
                int month = Convert.ToInt16(retMonth.Code);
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
                if (!ImportFilePath.Contains(gstin))
                {
                    prgBar.dbLastAction = "Import Error : GSTIN of TaxPayer not present in Name of the File you are Importing.";
                    return;
                }
            }

            switch (SelectedForm)
            {
                
                case "GSTR1":
                    if (blnDeptTaxProTemplate)
                    {
                        try
                        {
                            // validate that return already filed for selected perdiod in GSTR-1 then don't allow to import excel.
                            MainContext _db = new MainContext();
                            string retMonth = SharedLists.MonthList.FirstOrDefault(x => x.Code == filingPeriod.Substring(0, 2))?.Name ?? "";
                            List<RetFileStatus> lstAck = _db.dbRetFileStatus.Where(x => x.TPClientId == FormInfo.TaxPayerID && x.FY == SelectedFormFY && x.FormNo == "GSTR-1" && !String.IsNullOrEmpty(x.AckNo)).ToList();
                            if (lstAck.Any(x => x.RetPeriod == retMonth))
                            {
                                prgBar.dbLastAction = "Import Error : You can't Import Excel for GSTR-1 for Selected Period as Return already filed for selected period. Select proper return period for which return not filed.";
                                return;
                            }
                        }
                        catch { 
                        }
                        ImportGSTR1Sheets();
                        blnMessage = false;
                    }
                    break;
                case "GSTR2":
                    if (blnDeptTaxProTemplate)
                    {
                        ImportGSTR2Sheets();
                        blnMessage = false;
                    }
                    break;               
                case "GSTR4":
                    ImportGSTR4Sheets();
                    blnMessage = false;
                    break;
                case "ITC-04":
                    ImportITC04Sheets();
                    blnMessage = false;
                    break;
                case "GSTR7":
                    ImportGSTR7Sheets();
                    blnMessage = false;
                    break;
                case "GSTR8":
                    ImportGSTR8Sheets();
                    blnMessage = false;
                    break;
                case "GSTR10":
                    try
                    {
                        ImportGSTR10Sheets();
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
                        ImportGSTR11Sheets();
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
                        ImportANX1Sheets();
                        blnMessage = false;
                    }
                    catch (Exception ex)
                    {
                        Logger.DBError(ex, prgBar);
                    }
                    break;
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
                    ImportGSTR1ASheets();
                    blnMessage = false;
                    break;
            }
        }

        public void chUnSelectAll_Checked(System.Object sender, System.Windows.RoutedEventArgs e)
        {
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

        /// <summary>
        /// A function to Import other sheet in case Non-B2B Selected.
        /// </summary>
        public async void ImportANX1Sheets()
        {
            try
            {
                EvviTo.UI.IBBB.SaveInvoice objIbbb = new EvviTo.UI.IBBB.SaveInvoice(FormInfo.TaxPayerID);
                List<ANX1_DataModel> lstInv = new List<ANX1_DataModel>();
                string TaxperiodDetailJson = "";
                string TaxerNameDetailJson = "";

                foreach (SheetNameItem itemInLst in lstImportSheetItems)
                {
                    itemInLst.ImportOutcome = "";
                    if (itemInLst.IncludeSheet == true)
                    {
                        bool IsSheetImpSuccess = false;
                        MethodInfo impMethod = null;
                        switch (itemInLst.SheetName)
                        {
                            case "Sales Register":
                                prgBar.progressText = "Import Sales Register";
                                impMethod = GetType().GetMethod("ImportSalesRegister", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public | BindingFlags.Instance);
                                IsSheetImpSuccess = (bool)impMethod?.Invoke(this, null);
                                break;
                            case "DebitCredit Note":
                                prgBar.progressText = "Import Debit/Credit Note";
                                impMethod = GetType().GetMethod("ImportDebitCreditNoteRegister", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public | BindingFlags.Instance);
                                IsSheetImpSuccess = (bool)impMethod?.Invoke(this, null);
                                break;
                            case "Advance Received Or Adjusted":
                                prgBar.progressText = "Import Advance Received Or Adjusted";
                                impMethod = GetType().GetMethod("ImportAdvanceReceivedOrAdjusted", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public | BindingFlags.Instance);
                                IsSheetImpSuccess = (bool)impMethod?.Invoke(this, null);
                                break;
                            case "HSN Summary":
                                prgBar.progressText = "Import HSN Summary";
                                impMethod = GetType().GetMethod("ImportHsnSummary", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public | BindingFlags.Instance);
                                IsSheetImpSuccess = (bool)impMethod?.Invoke(this, null);
                                break;
                            case "Docs Required":
                                prgBar.progressText = "Import Docs Required";
                                impMethod = GetType().GetMethod("ImportDocsRequired", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public | BindingFlags.Instance);
                                IsSheetImpSuccess = (bool)impMethod?.Invoke(this, null);
                                break;
                            case "Purchase Register":
                                prgBar.progressText = "Import Purchase Register";
                                impMethod = GetType().GetMethod("ImportPurchaseRegister", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public | BindingFlags.Instance);
                                IsSheetImpSuccess = (bool)impMethod?.Invoke(this, null);
                                break;
                            case "Import of Goods-Service":
                                prgBar.progressText = "Import Import of Goods-Service";
                                impMethod = GetType().GetMethod("ImportImportOfGoodsOrService", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public | BindingFlags.Instance);
                                IsSheetImpSuccess = (bool)impMethod?.Invoke(this, null);
                                break;
                            case "DebitCredit Note R-UR":
                                prgBar.progressText = "Import DebitCredit Note R-UR";
                                impMethod = GetType().GetMethod("ImportDebitCreditNoteR_UR", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public | BindingFlags.Instance);
                                IsSheetImpSuccess = (bool)impMethod?.Invoke(this, null);
                                break;
                            case "ITC Reversal":
                                prgBar.progressText = "Import ITC Reversal";
                                impMethod = GetType().GetMethod("ImportITCReversal", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public | BindingFlags.Instance);
                                IsSheetImpSuccess = (bool)impMethod?.Invoke(this, null);
                                break;
                        }
                        if (IsSheetImpSuccess) { itemInLst.ImportOutcome = "Success"; } else { itemInLst.ImportOutcome = "Failure"; }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                dbLastAction = "Import Error : " + ex.ToString();
                prgBar.dbLastAction = "Import Error : Error occured. Please check error log.";
            }
            prgBar.progressText = "";
            prgBar.inProgress = false;
        }

        /// <summary>
        /// Funtion to Import GSTR1 B2B and some other Sheets, if checked by User.
        /// </summary>
        public async void ImportGSTR1Sheets()
        {
            try
            {
                EvviTo.UI.IBBB.SaveInvoice objIbbb = new EvviTo.UI.IBBB.SaveInvoice(FormInfo.TaxPayerID);
                List<GSTR1_DataModel> lstInv = new List<GSTR1_DataModel>();
                List<GSTR1_HSNSummary> lstHsnInv = new List<GSTR1_HSNSummary>();
                string TaxperiodDetailJson = "";
                string TaxerNameDetailJson = "";
                var webWraper = new WebWraper.Returns.Forms.RP_GSTR1.GSTR1(EvviTo.ConnectionModule.AuthToken, EvviTo.ConnectionModule.Client_ID, EvviTo.ConnectionModule.Client_Secret, EvviTo.ConnectionModule.G2BaseUrl, EvviTo.ConnectionModule.G2UAT);
                string HsnTableName = "hsn";
                string HsnTableCol = "HSN_Desc";
                if (EvviTo.ConnectionModule.SelYear == "2017-18")
                {
                    HsnTableName = "sac";
                    HsnTableCol = "SAC_Desc";
                }

                // Any non-B2B sheet need to Import	
                if (!string.IsNullOrEmpty(EvviTo.Annexure.GSTR1_JSONData.TaxperiodDetails) && !string.IsNullOrEmpty(EvviTo.Annexure.GSTR1_JSONData.TaxerNameDetails))
                {
                    TaxperiodDetailJson = EvviTo.Annexure.GSTR1_JSONData.TaxperiodDetails;
                    TaxerNameDetailJson = EvviTo.Annexure.GSTR1_JSONData.TaxerNameDetails;
                    EvviTo.Annexure.GSTR1_JSONData.TaxperiodDetails = null;
                    EvviTo.Annexure.GSTR1_JSONData.TaxerNameDetails = null;
                }

                foreach (SheetNameItem itemInLst in lstImportSheetItems)
                {
                    itemInLst.ImportOutcome = "";
                    if (itemInLst.IncludeSheet == true)
                    {
                        MethodInfo impMethod = null;
                        bool IsSheetImpSuccess = false;

                        // B2B Sheet
                        if (string.Equals(itemInLst.SheetName, "B2B", StringComparison.Ordinal))
                        {
                            impMethod = GetType().GetMethod("ImportB2Binv", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public | BindingFlags.Instance);
                            IsSheetImpSuccess = (bool)impMethod?.Invoke(this, null);
                            itemInLst.ImportOutcome = IsSheetImpSuccess ? "Success" : "Failure";
                            if (!IsSheetImpSuccess)
                            {
                                continue;
                            }
                        }

                        switch (itemInLst.SheetName)
                        {
                            case "SEZ":
                                break;
                            case "DE":
                                break;
                            case "B2C":
                                prgBar.progressText = "Import B2C Data";
                                impMethod = GetType().GetMethod("ImportB2Cinv", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public | BindingFlags.Instance);
                                IsSheetImpSuccess = (bool)impMethod?.Invoke(this, null);
                                break;
                            case "EXP":
                                prgBar.progressText = "Import EXP Data";
                                impMethod = GetType().GetMethod("ImportExpinv", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public | BindingFlags.Instance);
                                IsSheetImpSuccess = (bool)impMethod?.Invoke(this, null);
                                break;
                            case "AT":
                                prgBar.progressText = "Import AT Data";
                                impMethod = GetType().GetMethod("ImportATinv", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public | BindingFlags.Instance);
                                IsSheetImpSuccess = (bool)impMethod?.Invoke(this, null);
                                break;
                            case "TXPA":
                                prgBar.progressText = "Import TXPA Data";
                                impMethod = GetType().GetMethod("ImportTXPAinv", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public | BindingFlags.Instance);
                                IsSheetImpSuccess = (bool)impMethod?.Invoke(this, null);
                                break;
                            case "ATADJ":
                                prgBar.progressText = "Import ATADJ Data";
                                impMethod = GetType().GetMethod("ImportATADJinv", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public | BindingFlags.Instance);
                                IsSheetImpSuccess = (bool)impMethod?.Invoke(this, null);
                                break;
                            case "TXPADJ":
                                prgBar.progressText = "Import TXPAdj Data";
                                impMethod = GetType().GetMethod("ImportTXPAdjinv", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public | BindingFlags.Instance);
                                IsSheetImpSuccess = (bool)impMethod?.Invoke(this, null);
                                break;
                            case "CDNR":
                                prgBar.progressText = "Import CDNR Data";
                                impMethod = GetType().GetMethod("ImportCDNRinv", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public | BindingFlags.Instance);
                                IsSheetImpSuccess = (bool)impMethod?.Invoke(this, null);
                                break;
                            case "CDNUR":
                                prgBar.progressText = "Import CDNUR Data";
                                impMethod = GetType().GetMethod("ImportCDNURinv", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public | BindingFlags.Instance);
                                IsSheetImpSuccess = (bool)impMethod?.Invoke(this, null);
                                break;
                            case "NIL":
                                prgBar.progressText = "Import NIL Data";
                                impMethod = GetType().GetMethod("ImportNILData", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public | BindingFlags.Instance);
                                IsSheetImpSuccess = (bool)impMethod?.Invoke(this, null);
                                break;
                            case "HSN(B2B)":
                                Hsnb2bTable.Clear();
                                HsnDisticntTable.Clear();
                                webWraper.RemoveHSNSummary();
                                prgBar.progressText = "Import HSN(B2B)";
                                impMethod = GetType().GetMethod("ImportHSNb2b", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public | BindingFlags.Instance);
                                IsSheetImpSuccess = (bool)impMethod?.Invoke(this, null);
                                break;
                            case "HSN(B2C)":
                                prgBar.progressText = "Import HSN(B2C)";
                                impMethod = GetType().GetMethod("ImportHSNb2c", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public | BindingFlags.Instance);
                                IsSheetImpSuccess = (bool)impMethod?.Invoke(this, null);
                                break;
                            case "DOCS":
                                prgBar.progressText = "Import DOCS Data";
                                impMethod = GetType().GetMethod("ImportDOCYinv", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public | BindingFlags.Instance);
                                IsSheetImpSuccess = (bool)impMethod?.Invoke(this, null);
                                break;
                            case "B2BUR":
                                prgBar.progressText = "Import B2BUR Data";
                                impMethod = GetType().GetMethod("ImportB2BURinv", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public | BindingFlags.Instance);
                                IsSheetImpSuccess = (bool)impMethod?.Invoke(this, null);
                                break;
                            case "IMPS":
                                prgBar.progressText = "Import IMPS Data";
                                impMethod = GetType().GetMethod("ImportIMPSinv", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public | BindingFlags.Instance);
                                IsSheetImpSuccess = (bool)impMethod?.Invoke(this, null);
                                break;
                            case "IMPG":
                                prgBar.progressText = "Import IMPG Data";
                                impMethod = GetType().GetMethod("ImportIMPGinv", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public | BindingFlags.Instance);
                                IsSheetImpSuccess = (bool)impMethod?.Invoke(this, null);
                                break;
                        }
                        if (IsSheetImpSuccess)
                        {
                            if (lstHsnInv.Count > 0)
                            {
                                if (itemInLst.SheetName == "HSN(B2C)")
                                {
                                    var Hsnresult1 = await objIbbb.SaveHSNB2BInvoice(FormInfo.TaxPayerID, lstHsnInv, FormInfo.FormMonth, FormInfo.FormYear, blnMessage, true, Hsnb2bTable);
                                    if (Hsnresult1 == "S")
                                    {
                                        itemInLst.ImportOutcome = "Success";
                                    }
                                    else
                                    {
                                        itemInLst.ImportOutcome = "Failure";
                                    }
                                    lstHsnInv.Clear();
                                }
                                else
                                {
                                    blnMessage = true;
                                    if (itemInLst.SheetName == "B2C")
                                    {
                                        blnMessage = false;
                                    }
                                    var Hsnresult1 = await objIbbb.SaveHSNB2BInvoice(FormInfo.TaxPayerID, lstHsnInv, FormInfo.FormMonth, FormInfo.FormYear, blnMessage, false, Hsnb2bTable);
                                    if (Hsnresult1 == "S")
                                    {
                                        itemInLst.ImportOutcome = "Success";
                                    }
                                    else
                                    {
                                        itemInLst.ImportOutcome = "Failure";
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                prgBar.dbLastAction = "Import Error : Error occured. Please check error log.";
            }
            prgBar.progressText = "";
            prgBar.inProgress = false;
            EvviTo.Annexure.GSTR1_JSONData.TaxperiodDetails = null;
            EvviTo.Annexure.GSTR1_JSONData.TaxerNameDetails = null;
            EvviTo.Annexure.GSTR10_JSONData.G10TaxperiodDetails = null;
            EvviTo.Annexure.GSTR10_JSONData.G10TaxerNameDetails = null;
        }

        /// <summary>
        /// Funtion to Import GSTR1 Amended B2BA and some other Sheets, if checked by User.
        /// </summary>
        public async void ImportGSTR1ASheets()
        {
            try
            {
                EvviTo.UI.IBBB.SaveInvoice objIbbb = new EvviTo.UI.IBBB.SaveInvoice(FormInfo.TaxPayerID);
                List<GSTR1_DataModel> lstInv = new List<GSTR1_DataModel>();
                List<GSTR1_HSNSummary> lstHsnInv = new List<GSTR1_HSNSummary>();
                string TaxperiodDetailJson = "";
                string TaxerNameDetailJson = "";
                EvviTo.Amendment.GSTR1A_JSONData gstr1aJsonData = new EvviTo.Amendment.GSTR1A_JSONData();
                var webWraper = new WebWraper.Returns.Forms.RP_GSTR1.GSTR1(EvviTo.ConnectionModule.AuthToken, EvviTo.ConnectionModule.Client_ID, EvviTo.ConnectionModule.Client_Secret, EvviTo.ConnectionModule.G2BaseUrl, EvviTo.ConnectionModule.G2UAT);
                string HsnTableName = "hsn";
                string HsnTableCol = "HSN_Desc";
                if (EvviTo.ConnectionModule.SelYear == "2017-18")
                {
                    HsnTableName = "sac";
                    HsnTableCol = "SAC_Desc";
                }

                // Any non-B2B sheet need to Import	
                if (!string.IsNullOrEmpty(EvviTo.Amendment.GSTR1A_JSONData.TaxperiodDetails) && !string.IsNullOrEmpty(EvviTo.Amendment.GSTR1A_JSONData.TaxerNameDetails))
                {
                    TaxperiodDetailJson = EvviTo.Amendment.GSTR1A_JSONData.TaxperiodDetails;
                    TaxerNameDetailJson = EvviTo.Amendment.GSTR1A_JSONData.TaxerNameDetails;
                    EvviTo.Amendment.GSTR1A_JSONData.TaxperiodDetails = null;
                    EvviTo.Amendment.GSTR1A_JSONData.TaxerNameDetails = null;
                }

                foreach (SheetNameItem itemInLst in lstImportSheetItems)
                {
                    itemInLst.ImportOutcome = "";
                    if (itemInLst.IncludeSheet == true)
                    {
                        MethodInfo impMethod = null;
                        bool IsSheetImpSuccess = false;

                        // B2ba Sheet
                        if (itemInLst.SheetName == "B2B")
                        {
                            impMethod = GetType().GetMethod("ImportB2BinvAmendment", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public | BindingFlags.Instance);
                            IsSheetImpSuccess = (bool)impMethod?.Invoke(this, null);
                            itemInLst.ImportOutcome = IsSheetImpSuccess ? "Success" : "Failure";
                            if (!IsSheetImpSuccess)
                            {
                                continue; // Move on to Importing next sheet if user selected Sales Registers without B2B data, and B2B invoice tab is present in the Excel Sheet.
                            }
                        }
                        switch (itemInLst.SheetName)
                        {
                            case "B2B":
                                prgBar.progressText = "Import B2B Data";
                                impMethod = GetType().GetMethod("ImportB2BinvAmendment", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public | BindingFlags.Instance);
                                IsSheetImpSuccess = (bool)impMethod?.Invoke(this, null);
                                break;
                            case "B2Cs":
                                prgBar.progressText = "Import B2Cs Data";
                                impMethod = GetType().GetMethod("ImportB2CSAinv", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public | BindingFlags.Instance);
                                IsSheetImpSuccess = (bool)impMethod?.Invoke(this, null);
                                break;
                            case "EXP":
                                prgBar.progressText = "Import EXP Data";
                                impMethod = GetType().GetMethod("ImportExpinvAmd", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public | BindingFlags.Instance);
                                IsSheetImpSuccess = (bool)impMethod?.Invoke(this, null);
                                break;
                            case "AT":
                                prgBar.progressText = "Import AT Data";
                                impMethod = GetType().GetMethod("ImportATAAinv", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public | BindingFlags.Instance);
                                IsSheetImpSuccess = (bool)impMethod?.Invoke(this, null);
                                break;
                            case "TXPA":
                                prgBar.progressText = "Import TXPA Data";
                                impMethod = GetType().GetMethod("ImportTXPAAAinv", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public | BindingFlags.Instance);
                                IsSheetImpSuccess = (bool)impMethod?.Invoke(this, null);
                                break;
                            case "ATADJ":
                                prgBar.progressText = "Import ATADJ Data";
                                impMethod = GetType().GetMethod("ImportATADJAinv", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public | BindingFlags.Instance);
                                IsSheetImpSuccess = (bool)impMethod?.Invoke(this, null);
                                break;
                            case "TXPADJ":
                                prgBar.progressText = "Import TXPAdj Data";
                                impMethod = GetType().GetMethod("ImportTXPADJAAinv", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public | BindingFlags.Instance);
                                IsSheetImpSuccess = (bool)impMethod?.Invoke(this, null);
                                break;
                            case "CDNR":
                                prgBar.progressText = "Import CDNR Data";
                                impMethod = GetType().GetMethod("ImportCDNRAAinv", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public | BindingFlags.Instance);
                                IsSheetImpSuccess = (bool)impMethod?.Invoke(this, null);
                                break;
                            case "CDNUR":
                                prgBar.progressText = "Import CDNUR Data";
                                impMethod = GetType().GetMethod("ImportCDNURAAinv", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public | BindingFlags.Instance);
                                IsSheetImpSuccess = (bool)impMethod?.Invoke(this, null);
                                break;
                            case "NIL":
                                prgBar.progressText = "Import NIL Data";
                                impMethod = GetType().GetMethod("ImportNILAData", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public | BindingFlags.Instance);
                                IsSheetImpSuccess = (bool)impMethod?.Invoke(this, null);
                                break;
                            case "HSN(B2B)":
                                Hsnb2bTable.Clear();
                                HsnDisticntTable.Clear();
                                webWraper.RemoveHSNSummary();
                                prgBar.progressText = "Import HSN(B2B)";
                                impMethod = GetType().GetMethod("ImportHSNb2bAA", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public | BindingFlags.Instance);
                                IsSheetImpSuccess = (bool)impMethod?.Invoke(this, null);
                                break;
                            case "HSN(B2C)":
                                prgBar.progressText = "Import HSN(B2C)";
                                impMethod = GetType().GetMethod("ImportHSNb2cAA", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public | BindingFlags.Instance);
                                IsSheetImpSuccess = (bool)impMethod?.Invoke(this, null);
                                break;
                            case "DOCS":
                                prgBar.progressText = "Import DOCS Data";
                                impMethod = GetType().GetMethod("ImportDOCYAAinv", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public | BindingFlags.Instance);
                                IsSheetImpSuccess = (bool)impMethod?.Invoke(this, null);
                                break;
                            case "B2BUR":
                                prgBar.progressText = "Import B2BUR Data";
                                impMethod = GetType().GetMethod("ImportB2BURAinv", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public | BindingFlags.Instance);
                                IsSheetImpSuccess = (bool)impMethod?.Invoke(this, null);
                                break;
                            case "IMPS":
                                prgBar.progressText = "Import IMPS Data";
                                impMethod = GetType().GetMethod("ImportIMPSAinv", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public | BindingFlags.Instance);
                                IsSheetImpSuccess = (bool)impMethod?.Invoke(this, null);
                                break;
                        }
                        if (IsSheetImpSuccess) { itemInLst.ImportOutcome = "Success"; } else { itemInLst.ImportOutcome = "Failure"; }
                        if (IsSheetImpSuccess)
                        {
                            if (lstHsnInv.Count > 0)
                            {
                                if (itemInLst.SheetName == "HSN(B2C)")
                                {
                                    var Hsnresult1 = await objIbbb.SaveHSNB2BInvoice(FormInfo.TaxPayerID, lstHsnInv, FormInfo.FormMonth, FormInfo.FormYear, blnMessage, true, Hsnb2bTable);
                                    if (Hsnresult1 == "S")
                                    {
                                        itemInLst.ImportOutcome = "Success";
                                    }
                                    else
                                    {
                                        itemInLst.ImportOutcome = "Failure";
                                    }
                                    lstHsnInv.Clear();
                                }
                                else
                                {
                                    blnMessage = true;
                                    if (itemInLst.SheetName == "B2C")
                                    {
                                        blnMessage = false;
                                    }
                                    var Hsnresult1 = await objIbbb.SaveHSNB2BInvoice(FormInfo.TaxPayerID, lstHsnInv, FormInfo.FormMonth, FormInfo.FormYear, blnMessage, false, Hsnb2bTable);
                                    if (Hsnresult1 == "S")
                                    {
                                        itemInLst.ImportOutcome = "Success";
                                    }
                                    else
                                    {
                                        itemInLst.ImportOutcome = "Failure";
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                prgBar.dbLastAction = "Import Error : Error occured. Please check error log.";
            }
            prgBar.progressText = "";
            prgBar.inProgress = false;
            EvviTo.Amendment.GSTR1A_JSONData.TaxperiodDetails = null;
            EvviTo.Amendment.GSTR1A_JSONData.TaxerNameDetails = null;
        }

        /// <summary>
        /// Funtion to Import GSTR2 B2B and some other Sheets, if checked by User.
        /// </summary>
        private async void ImportGSTR2Sheets()
        {
            try
            {
                EvviTo.UI.IBBB.SaveInvoice objIbbb = new EvviTo.UI.IBBB.SaveInvoice(FormInfo.TaxPayerID);

                List<GSTR2_DataModel> lstInv = new List<GSTR2_DataModel>();
                string TaxperiodDetailJson = "";
                string TaxerNameDetailJson = "";

                // Any non-B2B sheet need to Import	
                if (!string.IsNullOrEmpty(EvviTo.Annexure.GSTR1_JSONData.TaxperiodDetails) && !string.IsNullOrEmpty(EvviTo.Annexure.GSTR1_JSONData.TaxerNameDetails))
                {
                    TaxperiodDetailJson = EvviTo.Annexure.GSTR1_JSONData.TaxperiodDetails;
                    TaxerNameDetailJson = EvviTo.Annexure.GSTR1_JSONData.TaxerNameDetails;
                    EvviTo.Annexure.GSTR1_JSONData.TaxperiodDetails = null;
                    EvviTo.Annexure.GSTR1_JSONData.TaxerNameDetails = null;
                }

                foreach (SheetNameItem itemInLst in lstImportSheetItems)
                {
                    itemInLst.ImportOutcome = "";
                    if (itemInLst.IncludeSheet == true)
                    {
                        MethodInfo impMethod = null;
                        bool IsSheetImpSuccess = false;

                        switch (itemInLst.SheetName)
                        {
                            case "B2B":
                                prgBar.progressText = "Import B2B Data";
                                impMethod = GetType().GetMethod("ImportB2BinvG2", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public | BindingFlags.Instance);
                                IsSheetImpSuccess = (bool)impMethod?.Invoke(this, null);
                                break;
                            case "B2BUR":
                                prgBar.progressText = "Import B2BUR Data";
                                impMethod = GetType().GetMethod("ImportG2B2BURExcel", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public | BindingFlags.Instance);
                                IsSheetImpSuccess = (bool)impMethod?.Invoke(this, null);
                                break;
                            case "IMPG":
                                prgBar.progressText = "Import IMPG Data";
                                impMethod = GetType().GetMethod("ImportG2IMPGExcel", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public | BindingFlags.Instance);
                                IsSheetImpSuccess = (bool)impMethod?.Invoke(this, null);
                                break;
                            case "IMPS":
                                prgBar.progressText = "Import IMPS Data";
                                impMethod = GetType().GetMethod("ImportG2IMPSExcel", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public | BindingFlags.Instance);
                                IsSheetImpSuccess = (bool)impMethod?.Invoke(this, null);
                                break;
                            case "CDNR":
                                prgBar.progressText = "Import CDNR Data";
                                impMethod = GetType().GetMethod("ImportG2CDNR", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public | BindingFlags.Instance);
                                IsSheetImpSuccess = (bool)impMethod?.Invoke(this, null);
                                break;
                            case "CDNUR":
                                prgBar.progressText = "Import CDNUR Data";
                                impMethod = GetType().GetMethod("ImportG2CDNUR", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public | BindingFlags.Instance);
                                IsSheetImpSuccess = (bool)impMethod?.Invoke(this, null);
                                break;
                            case "ITCR":
                                prgBar.progressText = "Import ITCR Data";
                                impMethod = GetType().GetMethod("ImportG2ITCR", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public | BindingFlags.Instance);
                                IsSheetImpSuccess = (bool)impMethod?.Invoke(this, null);
                                break;
                            case "HSNSUM":
                                prgBar.progressText = "Import HSNSUM Data";
                                impMethod = GetType().GetMethod("ImportG2HSNSUM", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public | BindingFlags.Instance);
                                IsSheetImpSuccess = (bool)impMethod?.Invoke(this, null);
                                break;

                            case "EXP":
                                prgBar.progressText = "Import EXP Data";
                                impMethod = GetType().GetMethod("ImportExpinv", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public | BindingFlags.Instance);
                                IsSheetImpSuccess = (bool)impMethod?.Invoke(this, null);
                                break;
                            case "AT":
                                prgBar.progressText = "Import AT Data";
                                impMethod = GetType().GetMethod("ImportATinv", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public | BindingFlags.Instance);
                                IsSheetImpSuccess = (bool)impMethod?.Invoke(this, null);
                                break;
                            case "TXPA":
                                prgBar.progressText = "Import TXPA Data";
                                impMethod = GetType().GetMethod("ImportTXPAinv", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public | BindingFlags.Instance);
                                IsSheetImpSuccess = (bool)impMethod?.Invoke(this, null);
                                break;
                            case "ATADJ":
                                prgBar.progressText = "Import ATADJ Data";
                                impMethod = GetType().GetMethod("ImportATADJinv", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public | BindingFlags.Instance);
                                IsSheetImpSuccess = (bool)impMethod?.Invoke(this, null);
                                break;
                            case "TXPADJ":
                                prgBar.progressText = "Import TXPAdj Data";
                                impMethod = GetType().GetMethod("ImportTXPAdjinv", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public | BindingFlags.Instance);
                                IsSheetImpSuccess = (bool)impMethod?.Invoke(this, null);
                                break;

                            case "DOCS":
                                prgBar.progressText = "Import DOCS Data";
                                impMethod = GetType().GetMethod("ImportDOCYinv", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public | BindingFlags.Instance);
                                IsSheetImpSuccess = (bool)impMethod?.Invoke(this, null);
                                break;
                            case "NIL":
                                prgBar.progressText = "Import NIL Data";
                                impMethod = GetType().GetMethod("ImportNILData", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public | BindingFlags.Instance);
                                IsSheetImpSuccess = (bool)impMethod?.Invoke(this, null);
                                break;
                        }
                        if (IsSheetImpSuccess) { itemInLst.ImportOutcome = "Success"; } else { itemInLst.ImportOutcome = "Failure"; }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                dbLastAction = "Import Error : " + ex.ToString();
                prgBar.dbLastAction = "Import Error : Error occured. Please check error log.";
            }
            prgBar.progressText = "";
            prgBar.inProgress = false;
            EvviTo.Annexure.GSTR2_JSONData.TaxperiodDetails = null;
            EvviTo.Annexure.GSTR2_JSONData.TaxerNameDetails = null;
        }
                  
        /// <summary>
        /// Funtion to Import GSTR4. 
        /// </summary>
        public async void ImportGSTR4Sheets()
        {
            try
            {
                string TaxperiodDetailJson = "";
                string TaxerNameDetailJson = "";

                // Any non-B2B sheet need to Import	
                if (!string.IsNullOrEmpty(EvviTo.Annexure.GSTR1_JSONData.TaxperiodDetails) && !string.IsNullOrEmpty(EvviTo.Annexure.GSTR1_JSONData.TaxerNameDetails))
                {
                    TaxperiodDetailJson = EvviTo.Annexure.GSTR1_JSONData.TaxperiodDetails;
                    TaxerNameDetailJson = EvviTo.Annexure.GSTR1_JSONData.TaxerNameDetails;
                    EvviTo.Annexure.GSTR1_JSONData.TaxperiodDetails = null;
                    EvviTo.Annexure.GSTR1_JSONData.TaxerNameDetails = null;
                }

                foreach (SheetNameItem itemInLst in lstImportSheetItems)
                {
                    itemInLst.ImportOutcome = "";
                    if (itemInLst.IncludeSheet == true)
                    {
                        if (itemInLst.SheetName == "Suppliers Master")
                        {
                            prgBar.progressText = "Import Suppliers Master";
                            if (ImportGSTR4SuppliersMaster())
                            {
                                itemInLst.ImportOutcome = "Success";
                            }
                            else
                            {
                                itemInLst.ImportOutcome = "Failure";
                            }
                        }
                        else
                        if (itemInLst.SheetName == "Invoice_Available")
                        {
                            prgBar.progressText = "Import Invoice_Available";
                            if (ImportGSTR4InvoiceAvailable())
                            {
                                itemInLst.ImportOutcome = "Success";
                            }
                            else
                            {
                                itemInLst.ImportOutcome = "Failure";
                            }
                        }
                        else
                        if (itemInLst.SheetName == "Inv_ Not_Avail (with GSTIN)")
                        {
                            prgBar.progressText = "Import Inv_ Not_Avail (with GSTIN)";
                            if (ImportGSTR4InvNotAvailableWithGSTIN())
                            {
                                itemInLst.ImportOutcome = "Success";
                            }
                            else
                            {
                                itemInLst.ImportOutcome = "Failure";
                            }
                        }
                        else
                        if (itemInLst.SheetName == "Inv_Not_Avail (Without GSTIN)")
                        {
                            prgBar.progressText = "Import Inv_Not_Avail (Without GSTIN)";
                            if (ImportGSTR4InvNotAvailableWithOutGSTIN())
                            {
                                itemInLst.ImportOutcome = "Success";
                            }
                            else
                            {
                                itemInLst.ImportOutcome = "Failure";
                            }
                        }
                        else
                        if (itemInLst.SheetName == "3A")
                        {
                            prgBar.progressText = "Import Table 3A";
                            if (ImportGSTR4Table3A())
                            {
                                itemInLst.ImportOutcome = "Success";
                            }
                            else
                            {
                                itemInLst.ImportOutcome = "Failure";
                            }
                        }
                        else
                        if (itemInLst.SheetName == "3B")
                        {
                            prgBar.progressText = "Import Table 3B";
                            if (ImportGSTR4Table3B())
                            {
                                itemInLst.ImportOutcome = "Success";
                            }
                            else
                            {
                                itemInLst.ImportOutcome = "Failure";
                            }
                        }
                        else
                        if (itemInLst.SheetName == "Table 4")
                        {
                            prgBar.progressText = "Import Table 4";
                            if (ImportGSTR4Table4())
                            {
                                itemInLst.ImportOutcome = "Success";
                            }
                            else
                            {
                                itemInLst.ImportOutcome = "Failure";
                            }
                        }
                        else
                        if (itemInLst.SheetName == "Table 5A")
                        {
                            prgBar.progressText = "Import Table 5A";
                            if (ImportGSTR4Table5A())
                            {
                                itemInLst.ImportOutcome = "Success";
                            }
                            else
                            {
                                itemInLst.ImportOutcome = "Failure";
                            }
                        }
                        else
                        if (itemInLst.SheetName == "Table 5B")
                        {
                            prgBar.progressText = "Import Table 5B";
                            if (ImportGSTR4Table5B())
                            {
                                itemInLst.ImportOutcome = "Success";
                            }
                            else
                            {
                                itemInLst.ImportOutcome = "Failure";
                            }
                        }
                        else
                        if (itemInLst.SheetName == "Table 5C")
                        {
                            prgBar.progressText = "Import Table 5C";
                            if (ImportGSTR4Table5C())
                            {
                                itemInLst.ImportOutcome = "Success";
                            }
                            else
                            {
                                itemInLst.ImportOutcome = "Failure";
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                dbLastAction = "Import Error : " + ex.ToString();
                prgBar.dbLastAction = "Import Error : Error occured. Please check error log.";
            }
            prgBar.progressText = "";
            prgBar.inProgress = false;
            EvviTo.Annexure.GSTR1_JSONData.TaxperiodDetails = null;
            EvviTo.Annexure.GSTR1_JSONData.TaxerNameDetails = null;
        }

        /// <summary>
        /// Funtion to Import ITC-04. 
        /// </summary>
        public async void ImportITC04Sheets()
        {
            try
            {
                string TaxperiodDetailJson = "";
                string TaxerNameDetailJson = "";

                // Any non-B2B sheet need to Import	
                if (!string.IsNullOrEmpty(EvviTo.ITC04.ITC04_JSONData.TaxperiodDetails) && !string.IsNullOrEmpty(EvviTo.ITC04.ITC04_JSONData.TaxerNameDetails))
                {
                    TaxperiodDetailJson = EvviTo.ITC04.ITC04_JSONData.TaxperiodDetails;
                    TaxerNameDetailJson = EvviTo.ITC04.ITC04_JSONData.TaxerNameDetails;
                    EvviTo.ITC04.ITC04_JSONData.TaxperiodDetails = null;
                    EvviTo.ITC04.ITC04_JSONData.TaxerNameDetails = null;
                }

                foreach (SheetNameItem itemInLst in lstImportSheetItems)
                {
                    itemInLst.ImportOutcome = "";
                    if (itemInLst.IncludeSheet == true)
                    {
                        if (itemInLst.SheetName == "Mfg_to_JW")
                        {
                            prgBar.progressText = "Import Manufacture to Job Worker Details";
                            if (ImportITC04MfgToJwDetails())
                            {
                                itemInLst.ImportOutcome = "Success";
                            }
                            else
                            {
                                itemInLst.ImportOutcome = "Failure";
                            }
                        }
                        else
                        if (itemInLst.SheetName == "JW_to_Mfg")
                        {
                            prgBar.progressText = "Import Job Worker to Manufacture Details";
                            if (ImportITC04JwToMfgDetails())
                            {
                                itemInLst.ImportOutcome = "Success";
                            }
                            else
                            {
                                itemInLst.ImportOutcome = "Failure";
                            }
                        }
                        if (itemInLst.SheetName == "3 TDS")
                        {
                            prgBar.progressText = "Import Table 3 of TDS";
                            if (ImportITC04Table3TDS())
                            {
                                itemInLst.ImportOutcome = "Success";
                            }
                            else
                            {
                                itemInLst.ImportOutcome = "Failure";
                            }
                        }
                        else
                        if (itemInLst.SheetName == "4 Amend")
                        {
                            prgBar.progressText = "Import Amendment of  Table 3 of TDS";
                            if (ImportITC04Table3TDSAmendment())
                            {
                                itemInLst.ImportOutcome = "Success";
                            }
                            else
                            {
                                itemInLst.ImportOutcome = "Failure";
                            }
                        }
                        else
                        if (itemInLst.SheetName == "5 TCS")
                        {
                            prgBar.progressText = "Import Table 5 of TCS";
                            if (ImportITC04Table3TCS())
                            {
                                itemInLst.ImportOutcome = "Success";
                            }
                            else
                            {
                                itemInLst.ImportOutcome = "Failure";
                            }
                        }
                        else
                        if (itemInLst.SheetName == "6 Amend")
                        {
                            prgBar.progressText = "Import Amendment of Table 5 of TCS";
                            if (ImportITC04Table3TCSAmendment())
                            {
                                itemInLst.ImportOutcome = "Success";
                            }
                            else
                            {
                                itemInLst.ImportOutcome = "Failure";
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                dbLastAction = "Import Error : " + ex.ToString();
                prgBar.dbLastAction = "Import Error : Error occured. Please check error log.";
            }
            prgBar.progressText = "";
            prgBar.inProgress = false;
            EvviTo.Annexure.GSTR1_JSONData.TaxperiodDetails = null;
            EvviTo.Annexure.GSTR1_JSONData.TaxerNameDetails = null;
        }

        /// <summary>
        /// Funtion to Import GSTR7
        /// </summary>
        public async void ImportGSTR7Sheets()
        {
            try
            {
                string TaxperiodDetailJson = "";
                string TaxerNameDetailJson = "";

                // Any non-B2B sheet need to Import	
                if (!string.IsNullOrEmpty(EvviTo.GSTR7.GSTR7_JSONData.TaxperiodDetails) && !string.IsNullOrEmpty(EvviTo.GSTR7.GSTR7_JSONData.TaxerNameDetails))
                {
                    TaxperiodDetailJson = EvviTo.GSTR7.GSTR7_JSONData.TaxperiodDetails;
                    TaxerNameDetailJson = EvviTo.GSTR7.GSTR7_JSONData.TaxerNameDetails;
                    EvviTo.GSTR7.GSTR7_JSONData.TaxperiodDetails = null;
                    EvviTo.GSTR7.GSTR7_JSONData.TaxerNameDetails = null;
                }
                foreach (SheetNameItem itemInLst in lstImportSheetItems)
                {
                    itemInLst.ImportOutcome = "";
                    if (itemInLst.IncludeSheet == true)
                    {
                        if (itemInLst.SheetName == "TDS_GSTIN")
                        {
                            prgBar.progressText = "Import TDS_GSTIN";
                            if (ImportGSTR7TDSGSTIN())
                            {
                                itemInLst.ImportOutcome = "Success";
                            }
                            else
                            {
                                itemInLst.ImportOutcome = "Failure";
                            }
                        }

                        else
                        if (itemInLst.SheetName == "3 Amend")
                        {
                            prgBar.progressText = "Import Table amendment of TDS GSTIN";
                            if (ImportGSTR7TDSamendGSTIN())
                            {
                                itemInLst.ImportOutcome = "Success";
                            }
                            else
                            {
                                itemInLst.ImportOutcome = "Failure";
                            }
                        }
                        else
                        if (itemInLst.SheetName == "TDS_No_GSTIN")
                        {
                            prgBar.progressText = "Import TDS without GSTIN";
                            if (ImportGSTR7TDSwoGSTIN())
                            {
                                itemInLst.ImportOutcome = "Success";
                            }
                            else
                            {
                                itemInLst.ImportOutcome = "Failure";
                            }
                        }
                        else
                        if (itemInLst.SheetName == "5 Amend")
                        {
                            prgBar.progressText = "Import Table amendment of TDS without GSTIN";
                            if (ImportGSTR7TDSamendWoGSTIN())
                            {
                                itemInLst.ImportOutcome = "Success";
                            }
                            else
                            {
                                itemInLst.ImportOutcome = "Failure";
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                dbLastAction = "Import Error : " + ex.ToString();
                prgBar.dbLastAction = "Import Error : Error occured. Please check error log.";
            }
            prgBar.progressText = "";
            prgBar.inProgress = false;
            EvviTo.Annexure.GSTR1_JSONData.TaxperiodDetails = null;
            EvviTo.Annexure.GSTR1_JSONData.TaxerNameDetails = null;
        }

        /// <summary>
        /// Funtion to Import GSTR8
        /// </summary>
        public async void ImportGSTR8Sheets()
        {
            try
            {
                string TaxperiodDetailJson = "";
                string TaxerNameDetailJson = "";

                // Any non-B2B sheet need to Import	
                if (!string.IsNullOrEmpty(EvviTo.GSTR8.GSTR8_JSONData.TaxperiodDetails) && !string.IsNullOrEmpty(EvviTo.GSTR8.GSTR8_JSONData.TaxerNameDetails))
                {
                    TaxperiodDetailJson = EvviTo.GSTR8.GSTR8_JSONData.TaxperiodDetails;
                    TaxerNameDetailJson = EvviTo.GSTR8.GSTR8_JSONData.TaxerNameDetails;
                    EvviTo.GSTR8.GSTR8_JSONData.TaxperiodDetails = null;
                    EvviTo.GSTR8.GSTR8_JSONData.TaxerNameDetails = null;
                }
                foreach (SheetNameItem itemInLst in lstImportSheetItems)
                {
                    itemInLst.ImportOutcome = "";
                    if (itemInLst.IncludeSheet == true)
                    {
                        if (itemInLst.SheetName == "TCS")
                        {
                            prgBar.progressText = "Import TCS";
                            if (ImportGSTR8TCS())
                            {
                                itemInLst.ImportOutcome = "Success";
                            }
                            else
                            {
                                itemInLst.ImportOutcome = "Failure";
                            }
                        }
                        else
                        if (itemInLst.SheetName == "4 Amend")
                        {
                            prgBar.progressText = "Import Amendment of Table 4 of TCS";
                            if (ImportGSTR8TCSamend())
                            {
                                itemInLst.ImportOutcome = "Success";
                            }
                            else
                            {
                                itemInLst.ImportOutcome = "Failure";
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                dbLastAction = "Import Error : " + ex.ToString();
                prgBar.dbLastAction = "Import Error : Error occured. Please check error log.";
            }
            prgBar.progressText = "";
            prgBar.inProgress = false;
            EvviTo.Annexure.GSTR1_JSONData.TaxperiodDetails = null;
            EvviTo.Annexure.GSTR1_JSONData.TaxerNameDetails = null;
        }

        /// <summary>
        /// Funtion to Import GSTR10
        /// </summary>
        public async void ImportGSTR10Sheets()
        {
            try
            {
                string TaxperiodDetailJson = "";
                string TaxerNameDetailJson = "";

                // Any non-B2B sheet need to Import	
                if (!string.IsNullOrEmpty(EvviTo.Annexure.GSTR10_JSONData.G10TaxperiodDetails) && !string.IsNullOrEmpty(EvviTo.Annexure.GSTR10_JSONData.G10TaxerNameDetails))
                {
                    TaxperiodDetailJson = EvviTo.Annexure.GSTR10_JSONData.G10TaxperiodDetails;
                    TaxerNameDetailJson = EvviTo.Annexure.GSTR10_JSONData.G10TaxerNameDetails;
                    EvviTo.Annexure.GSTR10_JSONData.G10TaxperiodDetails = null;
                    EvviTo.Annexure.GSTR10_JSONData.G10TaxerNameDetails = null;
                }
                foreach (SheetNameItem itemInLst in lstImportSheetItems)
                {
                    itemInLst.ImportOutcome = "";
                    if (itemInLst.IncludeSheet == true)
                    {
                        MethodInfo impMethod = null;
                        bool IsSheetImpSuccess = false;

                        // B2C Sheet
                        if (string.Equals(itemInLst.SheetName, "B2C", StringComparison.Ordinal))
                        {
                            impMethod = GetType().GetMethod("ImportB2CforGSTR10", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public | BindingFlags.Instance);
                            IsSheetImpSuccess = (bool)impMethod?.Invoke(this, null);
                            itemInLst.ImportOutcome = IsSheetImpSuccess ? "Success" : "Failure";
                            if (!IsSheetImpSuccess)
                            {
                                continue;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                prgBar.dbLastAction = "Import Error : Error occured. Please check error log.";
            }
            prgBar.progressText = "";
            prgBar.inProgress = false;
            EvviTo.Annexure.GSTR1_JSONData.TaxperiodDetails = null;
            EvviTo.Annexure.GSTR1_JSONData.TaxerNameDetails = null;
            EvviTo.Annexure.GSTR10_JSONData.G10TaxperiodDetails = null;
            EvviTo.Annexure.GSTR10_JSONData.G10TaxerNameDetails = null;
        }

        /// <summary>
        /// Funtion to Import GSTR11
        /// </summary>
        public async void ImportGSTR11Sheets()
        {
            try
            {
                string TaxperiodDetailJson = "";
                string TaxerNameDetailJson = "";

                // Any non-B2B sheet need to Import	
                if (!string.IsNullOrEmpty(EvviTo.Annexure.ANX1_JSONData.TaxperiodDetails) && !string.IsNullOrEmpty(EvviTo.Annexure.ANX1_JSONData.TaxerNameDetails))
                {
                    TaxperiodDetailJson = EvviTo.Annexure.ANX1_JSONData.TaxperiodDetails;
                    TaxerNameDetailJson = EvviTo.Annexure.ANX1_JSONData.TaxerNameDetails;
                    EvviTo.Annexure.ANX1_JSONData.TaxperiodDetails = null;
                    EvviTo.Annexure.ANX1_JSONData.TaxerNameDetails = null;
                }
                foreach (SheetNameItem itemInLst in lstImportSheetItems)
                {
                    itemInLst.ImportOutcome = "";
                    if (itemInLst.IncludeSheet == true)
                    {
                        MethodInfo impMethod = null;
                        bool IsSheetImpSuccess = false;

                        if (string.Equals(itemInLst.SheetName, "Product Details", StringComparison.Ordinal))
                        {
                            impMethod = GetType().GetMethod("ImportProductDetails", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public | BindingFlags.Instance);
                            IsSheetImpSuccess = (bool)impMethod?.Invoke(this, null);
                            itemInLst.ImportOutcome = IsSheetImpSuccess ? "Success" : "Failure";
                        }
                            
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                dbLastAction = "Import Error : " + ex.ToString();
                prgBar.dbLastAction = "Import Error : Error occured. Please check error log.";
            }
            prgBar.progressText = "";
            prgBar.inProgress = false;
            EvviTo.Annexure.ANX1_JSONData.TaxperiodDetails = null;
            EvviTo.Annexure.ANX1_JSONData.TaxerNameDetails = null;
        }

        private void ReadCheckGSTINWithFileNameFromRegistry()
        {
            try
            {
                RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Software\Northwind Labs\EvviTo");
                if (key != null)
                {
                    var rtStatus = key.GetValue("CheckGSTINWithFileName");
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
                int month = Convert.ToInt16(retMonth.Code);
                strFormMonth = retMonth.Name;
                if (SelectedForm == "GSTR4" || SelectedForm == "ITC-04")
                {
                    if ((month != 13) && (month != 14) && (month != 15) && (month != 16))
                    {
                        MessageBox.Show("Please Select Proper Quarter for GSTR4.");
                        return;
                    }
                }

                if (SelectedForm == "GSTR1" || SelectedForm == "GSTR1A" || SelectedForm == "GSTR2" || SelectedForm == "ANX1")
                {
                    if ((month == 13) || (month == 14) || (month == 15) || (month == 16))
                    {
                        MessageBox.Show("Please Select Proper Month for " + SelectedForm);
                        return;
                    }
                }
                prgBar.inProgress = true;
                prgBar.progressText = "Fetching...";
                bool result = await ReadSheets();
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
            prgBar.progressText = "";
            prgBar.inProgress = false;
        }
        private async Task<bool> ReadSheets()
        {
            return await Task.Run(() =>
            {
                try
                {
                    var strConnection = Shared.GetCnStrForExcel(ImportFilePath);
                    lstImportSheetItems.Clear();
                    using (OleDbConnection odConnection = new OleDbConnection(strConnection))
                    {
                        odConnection.Open();

                        DataTable dbSchema = odConnection.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, null);
                        for (int x = 0; x < dbSchema.Rows.Count; x++)
                        {
                            string sheetname = dbSchema.Rows[x]["TABLE_NAME"].ToString().Replace("'", "").Replace('$', ' ');

                            if (sheetname.Contains("Help") || sheetname.Contains("ReadMe") || sheetname.Contains("Instruction") || sheetname.Contains("Meta"))
                            {
                                continue;
                            }

                            if (lstImportSheetItems.Any(s => s.SheetName == sheetname))
                            {
                                continue;
                            }
                            SheetNameItem itemSheet = new SheetNameItem(false, sheetname, "");
                            lstImportSheetItems.Add(itemSheet);
                        }
                        odConnection.Close();
                    }                    
                    return true;
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                }
                return false;
            });
        }
        // To clear Sheet List on top of form when browse file button is clicked .
        public void BrowseClick()
        {
            SelectIndex = -1;
            lstImportSheetItems.Clear();
        }

        public void DepartmentLink()
        {
            try
            {
                Logger.Debug("Entered DepartmentLink");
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
