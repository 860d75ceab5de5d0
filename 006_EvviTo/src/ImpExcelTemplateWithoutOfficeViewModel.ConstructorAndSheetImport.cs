/*
 * Imports sheets from a GST Excel template into the database for one taxpayer and filing period,
 * without needing Office, by reading workbooks through Syncfusion XlsIO. The constructor sets the
 * period, connection and header from the shared form info. Picking a period or browsing clears the
 * sheet list. AddSheetList then calls ReadSheets, which opens the workbook, reads the GSTIN and
 * month from a master or Home sheet, and lists the known sheets. Start_DataImport reopens the
 * workbook and sends each ticked sheet, by reflection, to a per-sheet import method. The shared
 * strError, prgBar and blnMessage fields carry status between these steps.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using MySql.Data.MySqlClient;
using Syncfusion.XlsIO;
using EvviTo.Controls;
using static EvviTo.Shared;

namespace EvviTo
{
    public partial class ImpExcelTemplateWithoutOfficeViewModel : Workspace
    {
        #region Defining of variables

        DataSet dbset = new DataSet();

        DataTable Hsnb2bTable = new DataTable();
        DataTable HsnDisticntTable = new DataTable();

        /// <summary>
        /// Bindable row for one worksheet: whether the user ticked it, its name, and its status
        /// text, which goes from "Pending" to "Completed", "Failed" or an "NA- use sheet" note.
        /// </summary>
        public class SheetNameItem : INotifyPropertyChanged
        {
            private string _ImportOutcome;

            private bool _IncludeSheet;

            public bool IncludeSheet
            {
                get { return _IncludeSheet; }
                // Returns early on an unchanged value, so bound views see PropertyChanged only on
                // real changes.
                set
                {
                    if (_IncludeSheet == value) return;
                    _IncludeSheet = value;
                    RaisePropertyChanged("IncludeSheet");
                }
            }

            private string _SheetName;

            public string SheetName
            {
                get { return _SheetName; }
                set
                {
                    // Ordinal comparison makes the match case-sensitive, so a change in letter
                    // case still raises PropertyChanged.
                    if (string.Equals(_SheetName, value, StringComparison.Ordinal)) return;
                    _SheetName = value;
                    RaisePropertyChanged("SheetName");
                }
            }

            public string ImportOutcome
            {
                get { return _ImportOutcome; }
                set
                {
                    if (string.Equals(_ImportOutcome, value, StringComparison.Ordinal)) return;
                    _ImportOutcome = value;
                    RaisePropertyChanged("ImportOutcome");
                }
            }

            /// <summary>
            /// Goes through the property setters, but nothing can have subscribed yet, so no change
            /// events fire during construction.
            /// </summary>
            public SheetNameItem(bool SelSheet, string sheetname, string status)
            {
                this.IncludeSheet = SelSheet;
                this.SheetName = sheetname;
                this.ImportOutcome = status;
            }

            public event PropertyChangedEventHandler PropertyChanged;

            private void RaisePropertyChanged(string propertyName)
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Holds the same five form codes, spelled the same way, as the case labels of the switch
        /// in Start_DataImport.
        /// </summary>
        string[] dbm = new string[] { "GSTR1", "GSTR2", "ITC-04", "GSTR7", "GSTR1A" };

        /// <summary>
        /// Sheet names as they appear in the templates; elsewhere in this file, sheet names are
        /// matched exactly and case-sensitively against switch labels and method names.
        /// </summary>
        List<string> dbr = new List<string> {"b2b,sez,de", "b2b", "b2ba", "b2cl", "b2cla", "b2cs", "b2csa", "cdnr", "cdnra",
                                                 "cdnur", "cdnura", "exp", "expa", "at", "ata", "atadj", "atadja", "exemp", "hsn", "docs", "Sales Register",
                                                 "DebitCredit Note", "Advance Received Or Adjusted", "HSN Summary", "Docs Required", "Purchase Register",
                                                 "Import of Goods-Service", "DebitCredit Note R-UR", "Nil Supplies", "Advance Tax Paid-Adjusted","ITC Reversal",
                                                 "b2bur","imps","impg","itcr","hsnsum","4-A&B(B2B)","5A(B2BA)","4C(B2BUR)","5A(B2BURA)","4D(IMPS)","5A(IMPSA)",
                                                 "5B(CDNR)","5B(CDNUR)","5C(CDNRA)","5C(CDNURA)","6(TXOS)","7(TXOSA)","8A(AT)","8A-II(ATA)","8B(ATADJ)","8B-II(ATADJA)",
                                                 "Mfg_to_JW","JW_to_Mfg","3 TDS","4 Amend","3 TCS","4 Amend","Suppliers Master","Invoice_Available","Inv_ Not_Avail (with GSTIN)",
                                                 "Inv_Not_Avail (Without GSTIN)","3A","3B", "Table 4", "Table 5A", "Table 5B", "Table 5C","B2C",
                                                 "B2B", "EXP", "SEZ", "DE", "REV", "IMPS", "IMPG", "IMPGSEZ","ECOM",
                                                 "eco","ecoa","ecob2b","ecob2c","ecourp2b","ecourp2c","ecoab2b","ecoab2c","ecoaurp2b","ecoaurp2c", "hsn(b2b)", "hsn(b2c)" };

        #endregion

        #region Initialization

        /// <summary>
        /// Set-up failures are logged through Logger.DBError with the progress bar, so the view
        /// model still exists but may be half initialised.
        /// </summary>
        public ImpExcelTemplateWithoutOfficeViewModel(Core.SharedModel.TPFormInfo tpfInfo)
        {
            try
            {
                // Created first so the catch below can report through prgBar even if a later step
                // fails.
                prgBar = new ProgressControlModel();

                // Later changes to SelMonth made here are visible to every other holder of this
                // TPFormInfo.
                FormInfo = tpfInfo; // Receiving a reference to the same object

                // Defaults to the previous calendar month as two digits; run in January,
                // AddMonths(-1) gives December and the string "12".
                if (string.IsNullOrEmpty(FormInfo.SelMonth))
                    FormInfo.SelMonth = DateTime.Today.AddMonths(-1).ToString("MM");

                filingPeriod = GetReturnFilingPeriod(FormInfo.SelMonth, FormInfo.SelYear);

                lstImportSheetItems = new ObservableCollection<SheetNameItem>();

                TPClientID = FormInfo.TaxPayerID;
                gstin = FormInfo.GSTIN;

                // Keeps the tab header short: a name longer than 20 characters is cut to its first
                // 20 and followed by "..".
                if (FormInfo.TaxPayerName.Length > 20)
                {
                    Header = "Import Excel Template -" + FormInfo.TaxPayerName.Substring(0, 20) + "..";
                }
                else
                {
                    Header = "Import Excel Template -" + FormInfo.TaxPayerName;
                }

                cnGST = new MySqlConnection(GetCnStrFor(FormInfo.SelYear));
                SelectedFormFY = FormInfo.SelYear;

                // -1 leaves nothing selected, so no stale choice is shown when the screen opens.
                this.SelectIndex = -1;

                // The inner catch swallows registry and schema-update errors, so the constructor
                // still finishes with a usable connection and header.
                try
                {
                    ReadCheckGSTINWithFileNameFromRegistry();
                    // Runs against the database for the selected financial year, using the same
                    // year that built cnGST above.
                    GSTR1DBChanges.UpdateGstr1DBChanges(GetCnStrFor(this.SelectedFormFY), GetDBName(this.SelectedFormFY));
                }
                catch { }
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, prgBar);
            }
        }

        #endregion

        #region FY Combo
        /// <summary>
        /// Rebuilds the connection from FormInfo.SelYear; the objFY argument is not read.
        /// </summary>
        public void FYSelectionChanged(object objFY)
        {
            cnGST = new MySqlConnection(GetCnStrFor(FormInfo.SelYear));
        }

        #endregion

        #region Read CheckGSTINWithFileName flag from registry
        /// <summary>
        /// Only the exact string "1" turns the flag on; a missing key, missing value or any other
        /// value leaves CheckGSTINWithFileName as it was.
        /// </summary>
        private void ReadCheckGSTINWithFileNameFromRegistry()
        {
            try
            {
                var keyCiPl = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software\\Contoso Infotech\\EvviTo");
                if (keyCiPl != null)
                {
                    Object o = keyCiPl.GetValue("CheckGSTINWithFileName");
                    if (o != null && o.ToString() == "1")
                    {
                        this.CheckGSTINWithFileName = true;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        #endregion

        #region Set CheckGSTINWithFileName flag in registry
        /// <summary>
        /// Opens the key writable and stores "1" or "0"; if the key does not exist, nothing is
        /// written and no error is raised.
        /// </summary>
        public void SetCheckGSTINWithFileNameInRegistry()
        {
            try
            {
                var keyCiPl = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software\\Contoso Infotech\\EvviTo", true);
                if (keyCiPl != null)
                {
                    if (this.CheckGSTINWithFileName)
                    {
                        keyCiPl.SetValue("CheckGSTINWithFileName", "1");
                    }
                    else
                    {
                        keyCiPl.SetValue("CheckGSTINWithFileName", "0");
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        #endregion

        #region Read Period Selection
        /// <summary>
        /// A new period makes any sheet list read earlier stale, so the selection and the list are
        /// cleared and AddSheetList must run again before importing.
        /// </summary>
        public void MonthSelectionChanged(ListCodeItem retMonth, object objMon)
        {
            try
            {
                this.SelectIndex = -1;
                this.lstImportSheetItems.Clear();

                // Convert.ToInt16 throws on a non-numeric code, which lands in the catch and is
                // logged.
                int iMonth = Convert.ToInt16(retMonth.Code);

                this.SelectedFormFY = objMon?.ToString() ?? "";

                // Month codes 1, 2, 3 and 16 take the year after the fifth character of the
                // financial-year string, others its first four characters. For a value like
                // "2024-2025", code 4 gives "042024" and code 2 gives "022025".
                if (iMonth == 1 || iMonth == 2 || iMonth == 3 || iMonth == 16)
                {
                    filingPeriod = iMonth.ToString("00") + objMon.ToString().Substring(5);
                }
                else
                {
                    filingPeriod = iMonth.ToString("00") + objMon.ToString().Substring(0, 4);
                }

                this.cnGST = new MySqlConnection(GetCnStrFor(FormInfo.SelYear));

                // Raises change notices so bound controls reread ReturnMonth and filingPeriod.
                RaisePropertyChanged("ReturnMonth");
                RaisePropertyChanged("filingPeriod");

            }
            catch (Exception ex)
            {
                Logger.DBError(ex, prgBar);
            }
        }

        #endregion

        #region Start data import

        /// <summary>
        /// Needs ReadSheets to have run first, because it creates the excel engine used to reopen
        /// the workbook and fills lstImportSheetItems. Being async void, it cannot be awaited;
        /// every error is caught and logged here.
        /// </summary>
        public async void Start_DataImport()
        {
            try
            {
                string ReturnMonth = "";
                // With the file-name check on, the path must contain the taxpayer's GSTIN as a
                // substring, or the import stops before the workbook is opened.
                if (CheckGSTINWithFileName && !ImportFilePath.Contains(gstin))
                {
                    prgBar.dbLastAction = "Import Error : GSTIN of TaxPayer not present in Name of the File you are Importing.";
                    return;
                }

                // The workbook is opened again here and closed without saving once the chosen
                // form's import returns.
                wb = excel.Workbooks.Open(ImportFilePath);

                switch (SelectedForm)
                {
                    case "GSTR1":
                        try
                        {
                            // Blocks the import when a filed return, one with a non-empty
                            // acknowledgement number, already exists for this form, taxpayer, year
                            // and month. The first two characters of filingPeriod give the month
                            // code; for "052024" it is "05", whose MonthList name is matched
                            // against RetPeriod.
                            var db = new MainContext();
                            var lstRFS = db.dbRetFileStatus.Where(x => x.TPClientId == FormInfo.TaxPayerID && x.FY == SelectedFormFY && x.FormNo == "GSTR-1" && !String.IsNullOrEmpty(x.AckNo)).ToList();
                            ReturnMonth = EvviTo.Controls.SharedLists.MonthList.FirstOrDefault(x => x.Code == filingPeriod.Substring(0,2))?.Name ?? "";
                            if (lstRFS.Any(x=> x.RetPeriod == ReturnMonth))
                            {
                                prgBar.dbLastAction = "Import Error : You can't Import Excel for GSTR-1 for Selected Period as Return already filed for selected period. Select proper return period for which return not filed.";
                                return;
                            }
                        }
                        catch { }
                        await ImportGSTR1Sheets();
                        // Resetting blnMessage means the GSTIN and month check runs only once per
                        // ReadSheets, until the sheet list is loaded again.
                        blnMessage = false;
                        break;
                    case "GSTR2":
                        await ImportGSTR2Sheets();
                        // Reset so the next ReadSheets starts from its own setting of this flag.
                        blnDeptTaxProTemplate = false;
                        blnMessage = false;
                        break;

                    case "ITC-04":
                        await ImportITC04Sheets();
                        blnMessage = false;
                        break;

                    case "GSTR7":
                        await ImportGSTR7Sheets();
                        blnMessage = false;
                        break;

                    case "GSTR1A":
                        try
                        {
                            var db = new MainContext();
                            // Same filed-return guard as for GSTR1, but matched on form number
                            // "GSTR-1A".
                            var lstRFS = db.dbRetFileStatus.Where(x => x.TPClientId == FormInfo.TaxPayerID && x.FY == SelectedFormFY && x.FormNo == "GSTR-1A" && !String.IsNullOrEmpty(x.AckNo)).ToList();
                            ReturnMonth = EvviTo.Controls.SharedLists.MonthList.FirstOrDefault(x => x.Code == filingPeriod.Substring(0,2))?.Name ?? "";
                            if (lstRFS.Any(x=> x.RetPeriod == ReturnMonth))
                            {
                                prgBar.dbLastAction = "Import Error : You can't Import Excel for GSTR-1A for Selected Period as Return already filed for selected period. Select proper return period for which return not filed.";
                                return;
                            }
                        }
                        catch { }
                        await ImportGSTR1ASheets();
                        blnMessage = false;
                        break;
                }

                wb.Close(false);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                // Closes the workbook if it was opened; a failure while closing is ignored.
                try
                {
                    wb.Close(false);
                    return;
                }
                catch { return; }
            }
        }
        #endregion

        #region Import GSTR1 Sheets

        /// <summary>
        /// When a master or Home sheet was found, this first checks that its GSTIN matches the
        /// taxpayer and that the first three characters of its month equal strFormMonth. It then
        /// imports each ticked sheet in list order and puts one final message on prgBar.
        /// </summary>
        public async Task ImportGSTR1Sheets()
        {
            try
            {
                if (blnMessage == true)
                {
                    if (strExcelGSTIN != gstin)
                    {
                        MessageBox.Show("Select the correct Taxpayer whose excel file want to import. Also check the Taxpayer GSTIN given in excel template.");
                        return;
                    }
                    else if (strExcelMonth.Substring(0, 3) != strFormMonth)
                    {
                        MessageBox.Show("Month selceted in Form and month in excel tempalte should be same.");
                        return;
                    }
                }

                // Import methods are found by name on the runtime type; GetMethod(string) sees
                // public methods only. Invoke passes no arguments, so each target must take none
                // and return bool.
                Type type = this.GetType();
                this.prgBar.inProgress = true;
                string strImpErr = "";
                // strImpErr keeps only the latest failure: a later failing sheet overwrites an
                // earlier message, and a later success does not clear it.
                foreach (SheetNameItem snmitem in this.lstImportSheetItems)
                {
                    if (snmitem.IncludeSheet)
                    {
                        // Cleared before each sheet so a message left by the previous sheet is not
                        // counted against this one.
                        this.strError = "";
                        this.prgBar.progressText = "Importing " + snmitem.SheetName + "...";
                        // The short delay yields to the UI thread so the new progress text is
                        // drawn before the sheet work starts.
                        await Task.Delay(10);
                        bool IsSheetImpSuccess = false;
                        MethodInfo impMethod = type.GetMethod("");
                        // Names are turned into method names; for example "Sales Register" becomes
                        // "ImpGSTR1SalesRegister" by dropping spaces. The special cases cover
                        // names with commas or brackets, such as "b2b,sez,de", which maps to
                        // "ImpGSTR1b2b".
                        switch (snmitem.SheetName)
                        {
                            case "b2b,sez,de":
                                impMethod = type.GetMethod("ImpGSTR1b2b");
                                break;
                            case "hsn(b2b)":
                                impMethod = type.GetMethod("ImpGSTR1hsnb2b");
                                break;
                            case "hsn(b2c)":
                                impMethod = type.GetMethod("ImpGSTR1hsnb2c");
                                break;
                            default:
                                impMethod = type.GetMethod("ImpGSTR1" + snmitem.SheetName.Replace(" ", ""));
                                break;
                        }

                        // The HSN sheets depend on period. For a year starting after 2024, "hsn"
                        // is refused unless the period is "042025". For example, year "2025-2026"
                        // with period "052025" marks "hsn" NA and imports "hsn(b2b)", while period
                        // "042025" does the reverse.
                        if (snmitem.SheetName == "hsn" && Convert.ToInt16(this.SelectedFormFY.Substring(0, 4)) > 2024 && this.filingPeriod != "042025")
                        {
                            snmitem.ImportOutcome = "NA- use sheet hsn(b2b) or hsn(b2c)";
                            IsSheetImpSuccess = false;
                        }
                        else if (snmitem.SheetName == "hsn(b2b)" || snmitem.SheetName == "hsn(b2c)")
                        {
                            if (Convert.ToInt16(this.SelectedFormFY.Substring(0, 4)) <= 2024 || this.filingPeriod == "042025")
                            {
                                snmitem.ImportOutcome = "NA- use sheet hsn";
                                IsSheetImpSuccess = false;
                            }
                            else
                            {
                                // Task.Run keeps the sheet import off the UI thread; the await
                                // comes back on the UI context, where ImportOutcome and prgBar are
                                // updated.
                                IsSheetImpSuccess = await Task.Run(() => (bool)impMethod?.Invoke(this, null));
                            }
                        }
                        else
                        {
                            IsSheetImpSuccess = await Task.Run(() => (bool)impMethod?.Invoke(this, null));
                        }

                        // The method's return value and strError together decide the status: true
                        // with an empty strError is "Completed", true with a message is "Failed",
                        // and false is "Failed".
                        if (IsSheetImpSuccess)
                        {
                            if (string.IsNullOrEmpty(this.strError))
                                snmitem.ImportOutcome = "Completed";
                            else
                            {
                                snmitem.ImportOutcome = "Failed";

                                // blnB2CSError chooses a fixed place-of-supply message over the
                                // text in strError.
                                if (blnB2CSError)
                                    strImpErr = "Faied in B2CS .Please provide Place of supply.";
                                else
                                    //if error occurs in any tables then the final status of error will get set
                                    strImpErr = "Failed - " + this.strError;
                            }
                        }
                        else
                        {
                            // An "NA- use sheet" note set above is kept as the sheet's status, but
                            // the final message still reports an import error.
                            if (!string.IsNullOrEmpty(snmitem.ImportOutcome) && snmitem.ImportOutcome.StartsWith("NA- use sheet"))
                            {
                                snmitem.ImportOutcome = snmitem.ImportOutcome;
                            }
                            else
                            {
                                snmitem.ImportOutcome = "Failed";
                            }
                            
                            strImpErr = "Error in Importing the excel File";
                        }
                    }
                }

                if (string.IsNullOrEmpty(strImpErr))
                    this.prgBar.dbLastAction = "Data Imported Successfully";
                else
                    this.prgBar.dbLastAction = strImpErr;

                this.prgBar.progressText = "";
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, prgBar);
            }
            // Outside the try, so the progress state is reset even when an exception ends the loop
            // early.
            this.prgBar.inProgress = false;
        }


        /// <summary>
        /// Same flow as ImportGSTR1Sheets with the "ImpGSTR1A" method prefix. The month check is
        /// not made here; only the GSTIN is compared.
        /// </summary>
        public async Task ImportGSTR1ASheets()
        {
            try
            {
                if (blnMessage == true)
                {
                    if (strExcelGSTIN != gstin)
                    {
                        MessageBox.Show("Select the correct Taxpayer whose excel file want to import. Also check the Taxpayer GSTIN given in excel template.");
                        return;
                    }
                }

                Type type = this.GetType();
                this.prgBar.inProgress = true;
                string strImpErr = "";
                foreach (SheetNameItem snmitem in this.lstImportSheetItems)
                {
                    if (snmitem.IncludeSheet)
                    {
                        this.strError = "";
                        this.prgBar.progressText = "Importing " + snmitem.SheetName + "...";
                        await Task.Delay(10);
                        bool IsSheetImpSuccess = false;
                        MethodInfo impMethod = type.GetMethod("");
                        // Method lookup is case-sensitive, so these two names need explicit cases:
                        // "b2bur" maps to "ImpGSTR1AB2bur" and "imps" to "ImpGSTR1AImpS", which
                        // the default prefix rule would not produce.
                        switch (snmitem.SheetName)
                        {
                            case "b2bur":
                                impMethod = type.GetMethod("ImpGSTR1AB2bur");
                                break;
                            case "imps":
                                impMethod = type.GetMethod("ImpGSTR1AImpS");
                                break;
                            default:
                                impMethod = type.GetMethod("ImpGSTR1A" + snmitem.SheetName.Replace(" ", ""));
                                break;
                        }

                        IsSheetImpSuccess = await Task.Run(() => (bool)impMethod?.Invoke(this, null));

                        if (IsSheetImpSuccess)
                        {
                            if (string.IsNullOrEmpty(this.strError))
                                snmitem.ImportOutcome = "Completed";
                            else
                            {
                                snmitem.ImportOutcome = "Failed";

                                if (blnB2CSError)
                                    strImpErr = "Faied in B2CS .Please provide Place of supply.";
                                else
                                    //if error occurs in any tables then the final status of error will get set
                                    strImpErr = "Failed - " + this.strError;
                            }
                        }
                        else
                        {
                            snmitem.ImportOutcome = "Failed";
                            strImpErr = "Error in Importing the excel File";
                        }
                    }
                }

                if (string.IsNullOrEmpty(strImpErr))
                    this.prgBar.dbLastAction = "Data Imported Successfully";
                else
                    this.prgBar.dbLastAction = strImpErr;

                this.prgBar.progressText = "";
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, prgBar);
            }
            this.prgBar.inProgress = false;
        }
        #endregion

        #region Import GSTR2 Sheets
        /// <summary>
        /// Same per-sheet loop as GSTR1 with the "ImpGSTR2" prefix; a month error raised by a sheet
        /// import replaces the failure text with "No Data Imported. Invalid Month.".
        /// </summary>
        async Task ImportGSTR2Sheets()
        {
            try
            {
                if (blnMessage == true)
                {
                    if (strExcelGSTIN != gstin)
                    {
                        MessageBox.Show("Select the correct Taxpayer whose excel file want to import. Also check the Taxpayer GSTIN given in excel template.");
                        return;
                    }
                    else if (strExcelMonth.Substring(0, 3) != strFormMonth)
                    {
                        MessageBox.Show("Month selected in Form and month in excel template should be same.");
                        return;
                    }
                }

                Type type = this.GetType();
                this.prgBar.inProgress = true;

                string strImpErr = "";
                foreach (SheetNameItem snmitem in this.lstImportSheetItems)
                {
                    if (snmitem.IncludeSheet)
                    {
                        this.strError = "";
                        this.prgBar.progressText = "Importing " + snmitem.SheetName + "...";
                        await Task.Delay(100);

                        bool IsSheetImpSuccess = false;
                        MethodInfo impMethod = type.GetMethod("");
                        // The explicit Table cases give the same names the default rule would, for
                        // example "Table 5A" to "ImpGSTR2Table5A".
                        switch (snmitem.SheetName)
                        {
                            case "Table 4":
                                impMethod = type.GetMethod("ImpGSTR2Table4");
                                break;
                            case "Table 5A":
                                impMethod = type.GetMethod("ImpGSTR2Table5A");
                                break;
                            case "Table 5B":
                                impMethod = type.GetMethod("ImpGSTR2Table5B");
                                break;
                            case "Table 5C":
                                impMethod = type.GetMethod("ImpGSTR2Table5C");
                                break;
                            default:
                                impMethod = type.GetMethod("ImpGSTR2" + snmitem.SheetName.Replace(" ", ""));
                                break;
                        }

                        IsSheetImpSuccess = await Task.Run(() => (bool)impMethod?.Invoke(this, null));

                        if (IsSheetImpSuccess)
                        {
                            if (string.IsNullOrEmpty(this.strError))
                                snmitem.ImportOutcome = "Completed";
                            else
                            {
                                snmitem.ImportOutcome = "Failed";
                                if (blnB2BMonthError)
                                    strImpErr = "No Data Imported. Invalid Month.";
                                else
                                    strImpErr = "Failed - " + this.strError;
                            }
                        }
                        else
                        {
                            snmitem.ImportOutcome = "Failed";
                            strImpErr = "Error in Importing the excel File";
                        }

                    }


                }

                if (string.IsNullOrEmpty(strImpErr))
                    this.prgBar.dbLastAction = "Data Imported Successfully";
                else
                    this.prgBar.dbLastAction = strImpErr;

                this.prgBar.progressText = "";
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, prgBar);
            }
            this.prgBar.inProgress = false;
        }
        #endregion

        #region Import ITC-04 Sheets
        /// <summary>
        /// Runs with no try block of its own, so an exception goes up to the catch in
        /// Start_DataImport. The progress flag is set on here but not set off in this method.
        /// </summary>
        public async Task ImportITC04Sheets()
        {
            Type type = this.GetType();
            this.prgBar.inProgress = true;
            string strImpErr = "";
            foreach (SheetNameItem snmitem in this.lstImportSheetItems)
            {
                if (snmitem.IncludeSheet)
                {
                    this.strError = "";
                    this.prgBar.progressText = "Importing " + snmitem.SheetName + "...";
                    await Task.Delay(10);
                    bool IsSheetImpSuccess = false;
                    MethodInfo impMethod = type.GetMethod("");
                    // Sheet names here do not follow a prefix rule, so each handled name has its
                    // own case; any other name keeps the result of GetMethod("").
                    switch (snmitem.SheetName)
                    {
                        case "Mfg_to_JW":
                            impMethod = type.GetMethod("ImpITC04Mfg_to_JW");
                            break;
                        case "JW_to_Mfg":
                            impMethod = type.GetMethod("ImpITC04JW_to_Mfg");
                            break;
                        case "3 TDS":
                            impMethod = type.GetMethod("ImpITC04DelChalTDS");
                            break;
                        // "4 Amend" always resolves to the amended TDS delivery-challan import.
                        case "4 Amend":
                            impMethod = type.GetMethod("ImpITC04AmendDelChalTDS");
                            break;
                        case "3 TCS":
                            impMethod = type.GetMethod("ImpITC04DelChalTCS");
                            break;
                        case "Suppliers Master":
                            impMethod = type.GetMethod("ImpITC04Supp_Mstr");
                            break;
                    }

                    IsSheetImpSuccess = await Task.Run(() => (bool)impMethod?.Invoke(this, null));

                    if (IsSheetImpSuccess)
                    {
                        if (string.IsNullOrEmpty(this.strError))
                            snmitem.ImportOutcome = "Completed";
                        else
                        {
                            snmitem.ImportOutcome = "Failed";

                            if (blnB2CSError)
                                strImpErr = "Faied in B2CS .Please provide Place of supply.";
                            else
                                //if error occurs in any tables then the final status of error will get set
                                strImpErr = "Failed - " + this.strError;
                        }
                    }
                    else
                    {
                        snmitem.ImportOutcome = "Failed";
                        strImpErr = "Error in Importing the excel File";
                    }

                }
            }

            if (string.IsNullOrEmpty(strImpErr))
            {
                this.prgBar.dbLastAction = "Data Imported Successfully";
            }
            else
                this.prgBar.dbLastAction = strImpErr;

            this.prgBar.progressText = "";
        }
        #endregion

        #region Import GSTR7 Sheets
        /// <summary>
        /// Same pattern as the ITC-04 loop, covering only the "3A" and "3B" table sheets, with no
        /// try block of its own.
        /// </summary>
        public async Task ImportGSTR7Sheets()
        {
            Type type = this.GetType();
            this.prgBar.inProgress = true;
            string strImpErr = "";
            foreach (SheetNameItem snmitem in this.lstImportSheetItems)
            {
                if (snmitem.IncludeSheet)
                {
                    this.strError = "";
                    this.prgBar.progressText = "Importing " + snmitem.SheetName + "...";
                    await Task.Delay(10);
                    bool IsSheetImpSuccess = false;
                    MethodInfo impMethod = type.GetMethod("");
                    switch (snmitem.SheetName)
                    {
                        case "3A":
                            impMethod = type.GetMethod("ImpGSTR7_Table3A");
                            break;
                        case "3B":
                            impMethod = type.GetMethod("ImpGSTR7_Table3B");
                            break;

                    }

                    IsSheetImpSuccess = await Task.Run(() => (bool)impMethod?.Invoke(this, null));

                    if (IsSheetImpSuccess)
                    {
                        if (string.IsNullOrEmpty(strError))
                            snmitem.ImportOutcome = "Completed";
                        else
                        {
                            snmitem.ImportOutcome = "Failed";

                            if (blnB2CSError)
                                strImpErr = "Faied in B2CS .Please provide Place of supply.";
                            else
                                //if error occurs in any tables then the final status of error will get set
                                strImpErr = "Failed - " + strError;
                        }
                    }
                    else
                    {
                        snmitem.ImportOutcome = "Failed";
                        strImpErr = "Error in Importing the excel File";
                    }

                }
            }

            if (string.IsNullOrEmpty(strImpErr))
            {
                this.prgBar.dbLastAction = "Data Imported Successfully";
            }
            else
                this.prgBar.dbLastAction = strImpErr;

            this.prgBar.progressText = "";
        }
        #endregion

        #region Others
        /// <summary>
        /// A checked box clears IncludeSheet on every row and an unchecked box sets it on every
        /// row.
        /// </summary>
        public void chUnSelectAll_Checked(object sender, RoutedEventArgs e)
        {
            if ((sender as CheckBox).IsChecked == true)
            {
                foreach (var sht in this.lstImportSheetItems)
                {
                    sht.IncludeSheet = false;
                }
            }
            else
            {
                foreach (var sht in this.lstImportSheetItems)
                {
                    sht.IncludeSheet = true;
                }
            }
        }

        /// <summary>
        /// Loads the sheet list for the chosen month. The workbook and sheet list must be read here
        /// before Start_DataImport can run.
        /// </summary>
        public async void AddSheetList(ListCodeItem retMonth)
        {
            try
            {
                UIHelper.SetBusyState();
                int iMonth = Convert.ToInt16(retMonth.Code);

                // Kept for the later template-month check in the GSTR1 and GSTR2 imports.
                strFormMonth = retMonth.Name;


                if (SelectedForm == "GSTR1" || SelectedForm == "GSTR1A" || SelectedForm == "GSTR2")
                {
                    // Month codes 13 to 16 are refused for GSTR1, GSTR1A and GSTR2; the return
                    // skips the progress reset at the end of this method.
                    if (iMonth == 13 || iMonth == 14 || iMonth == 15 || iMonth == 16)
                    {
                        MessageBox.Show("Please Select Proper Month for " + SelectedForm);
                        return;
                    }
                }

                prgBar.inProgress = true;
                prgBar.progressText = "Fetching...";

                if (await ReadSheets())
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


        /// <summary>
        /// Opens the workbook with a new ExcelEngine and reads its sheets. It fills strExcelGSTIN
        /// and strExcelMonth and sets blnMessage when a master or Home sheet is found. Every sheet
        /// whose name is in SheetNameList is added unticked as "Pending". It returns true even when
        /// no sheet matched, and false only when opening or reading throws.
        /// </summary>
        async Task<bool> ReadSheets()
        {
            try
            {
                await Task.Delay(10);

                // Reset so values from a previously read workbook cannot satisfy the later GSTIN
                // and month check.
                strExcelGSTIN = "";
                strExcelMonth = "";
                blnMessage = false;

                // The engine and its excel application are kept in fields so Start_DataImport can
                // reopen the same path later.
                excelEngine = new ExcelEngine();
                excel = excelEngine.Excel;

                wb = excel.Workbooks.Open(ImportFilePath);
                blnDeptTaxProTemplate = true;

                if (blnDeptTaxProTemplate == true)
                {
                    foreach (IWorksheet ws in wb.Worksheets)
                    {
                        if (ws.Name == "GSTR1 Master Information" || ws.Name == "GSTR2 Master Information")
                        {
                            // XlsIO row and column numbers start at 1: the GSTIN is read from row
                            // 4, column 5. The month is taken from column 5 of the first row from
                            // 12 to 18 whose column 2 holds the "For the Month of" label.
                            strExcelGSTIN = ws.GetValueRowCol(4, 5).ToString();
                            for (int i = 12; i < 19; i++)
                            {
                                if (ws.GetValueRowCol(i, 2).ToString().Contains("For the Month of"))
                                {
                                    strExcelMonth = ws.GetValueRowCol(i, 5).ToString();
                                    break;
                                }
                            }
                            blnMessage = true;
                        }
                        else if (ws.Name == "Home")
                        {
                            // Home sheets titled for the ITC-04, GSTR7, GSTR8 or GSTR10 tools are
                            // skipped; any other Home sheet supplies the GSTIN and month from row
                            // 7, columns 2 and 5.
                            if (!ws.GetValueRowCol(1, 2).ToString().Contains("Goods and Services Tax - GST ITC-04 Offline Tool") &&
                                !ws.GetValueRowCol(1, 2).ToString().Contains("Goods and Services Tax - GSTR7 Offline Tool") &&
                                !ws.GetValueRowCol(1, 2).ToString().Contains("Goods and Services Tax - GSTR8 Offline Tool") &&
                                !ws.GetValueRowCol(1, 2).ToString().Contains("Goods and Services Tax - GSTR10 Offline Tool"))
                            {
                                strExcelGSTIN = ws.GetValueRowCol(7, 2).ToString();
                                strExcelMonth = ws.GetValueRowCol(7, 5).ToString();
                                blnMessage = true;
                            }
                        }
                        else if (SheetNameList.Contains(ws.Name))
                        {
                            // Items are appended without clearing, so callers such as BrowseClick
                            // and MonthSelectionChanged empty the list before a new read.
                            lstImportSheetItems.Add(new SheetNameItem(false, ws.Name, "Pending"));
                        }
                    }

                }

                return true;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// Choosing a new file invalidates the listed sheets, so the list and selection are cleared
        /// until AddSheetList reads the new workbook.
        /// </summary>
        public void BrowseClick()
        {
            SelectIndex = -1;
            lstImportSheetItems.Clear();
        }

        /// <summary>
        /// Opens the department's returns download page through explorer.exe; a failure to launch
        /// is only logged.
        /// </summary>
        public void DepartmentLink()
        {
            try
            {
                Logger.Debug("Entered DepartmentLink");
                Process.Start("explorer.exe", "https://www.gst.gov.in/download/returns");
                Logger.Debug("Exited DepartmentLink");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        #endregion


        /// <summary>
        /// Opens the download address of the version 2.0 GSTR1 workbook template through
        /// explorer.exe; launch errors are logged.
        /// </summary>
        public void DownloadGSTR1Template2_0()
        {
            try
            {
                Logger.Debug("Entered DepartmentLink");
                Process.Start("explorer.exe", "https://products.contoso.example/temp/GSTR1/GSTR1_Excel_Workbook_Template_V2.0.xlsx");
                Logger.Debug("Exited DepartmentLink");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Same as the version 2.0 download, but for the version 2.1 template.
        /// </summary>
        public void DownloadGSTR1Template2_1()
        {
            try
            {
                Logger.Debug("Entered DepartmentLink");
                Process.Start("explorer.exe", "https://products.contoso.example/temp/GSTR1/GSTR1_Excel_Workbook_Template_V2.1.xlsx");
                Logger.Debug("Exited DepartmentLink");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

    }
}
