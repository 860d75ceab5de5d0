/*
 * Imports the sheets of an Excel template for one of several return types, each method walking
 * lstImportSheetItems and running a per-sheet import method found by reflection from a name prefix
 * plus the sheet name. Before importing, each fetch method checks, when blnMessage is set, that
 * the template's GSTIN and the first three characters of its month match the selected taxpayer and
 * form month, and stops with a message box otherwise. Included sheets are imported one at a time
 * on the thread pool while prgBar shows progress. Each sheet's ImportOutcome is set from the bool
 * its importer returns and from the shared strError field. After the loop the last error text, or
 * a success message, goes to prgBar.dbLastAction, and the workbook, Excel instance and connection
 * held in fields are closed; only FetchImportGSTR2 opens the workbook itself, the others expect wb
 * and excel to be set before they run.
 */
using Microsoft.Office.Interop.Excel;
using MySql.Data.MySqlClient;
using Syncfusion.Data.Extensions;
using Syncfusion.UI.Xaml.Grid;
using System;
using System.ComponentModel;
using System.IO;
using System.IO.Packaging;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace EvviTo
{
    /// <summary>
    /// Class ImpExTempViewModel
    /// </summary>
    /// <seealso cref="System.ComponentModel.INotifyPropertyChanged" />
    public partial class ImpExTempViewModel : Workspace, INotifyPropertyChanged
    {
        /// <summary>
        /// Set once the GSTR-2A import has started.
        /// </summary>
        private bool pageLoad;

        /// <summary>
        /// Fetches the import anx1.
        /// </summary>
        private async void FetchImportANX1()
        {
            // Being async void, the caller gets control back at the first await and can't observe
            // completion or exceptions, so everything is caught here and progress is reported
            // through prgBar instead. An early return below still runs the finally block, so the
            // workbook, Excel and connection are closed even when validation stops the import.
            try
            {
                // blnMessage gates both template checks; when it is false, any template is
                // imported whatever its GSTIN or month.
                if (blnMessage)
                {
                    if (strExcelGSTIN != gstin)
                    {
                        MessageBox.Show("Select the correct Taxpayer whose excel file want to import. Also check the Taxpayer GSTIN given in excel template.");
                        return;
                    }
                    // Only the first three characters of strExcelMonth are compared, so a template
                    // month of "April" passes only when strFormMonth is "Apr". A month shorter
                    // than three characters makes Substring throw, which the catch below logs.
                    if (strExcelMonth.Substring(0, 3) != strFormMonth)
                    {
                        MessageBox.Show("Month selceted in Form and month in excel tempalte should be same.");
                        return;
                    }
                }
                // Set only after validation passes, so the early returns above never need to clear
                // it.
                prgBar.inProgress = true;
                // Summary error text. Each failing sheet overwrites it, so the last failure is the
                // one shown, and it stays empty only if no included sheet failed.
                string strBasTalb = "";
                bool IsSheetImpSuccess = false;
                // This starting value is replaced for every included sheet before it is invoked.
                MethodInfo impMethod = this.GetType().GetMethod("");
                // Sheets are imported one after another in list order; items with IncludeSheet
                // false keep whatever ImportOutcome they already had.
                foreach (var item in lstImportSheetItems)
                {
                    if (item.IncludeSheet)
                    {
                        // strError is a field read after the sheet importer returns, so clearing
                        // it here keeps an earlier sheet's message from marking this one failed.
                        strError = "";
                        prgBar.progressText = "Importing " + item.SheetName + "...";
                        // The short await lets the dispatcher render the new progress text before
                        // the import work starts.
                        await Task.Delay(10);

                        Type type = typeof(ImpExTempViewModel);
                        // Type.GetMethod(string) finds only public methods, and it throws on an
                        // ambiguous name, so each importer must be public and not overloaded.
                        // Spaces are removed because identifiers can't contain them, e.g. a sheet
                        // named "Sheet 1" maps to "ImpANX1Sheet1".
                        impMethod = type.GetMethod("ImpANX1" + item.SheetName.Replace(" ", ""));
                        // The importer runs on the thread pool so the UI stays responsive, and the
                        // lambda writes its result into IsSheetImpSuccess. If no method matched,
                        // Invoke is skipped and unboxing the null result throws. An exception
                        // inside the importer arrives wrapped in TargetInvocationException. Either
                        // way the catch below logs it and the remaining sheets are not processed.
                        await Task.Run(() => IsSheetImpSuccess = (bool)(impMethod?.Invoke(this, null)));

                        // A sheet counts as completed only when the importer returns true and
                        // strError is still empty; true with a message in strError still marks it
                        // failed.
                        if (IsSheetImpSuccess)
                        {

                            if (string.IsNullOrEmpty(strError))
                                item.ImportOutcome = "Completed";
                            else
                            {
                                item.ImportOutcome = "Failed";
                                strBasTalb = "Error in Importing the excel File";
                            }
                        }
                        else
                        {
                            item.ImportOutcome = "Failed";
                            strBasTalb = "Error in Importing the excel File";
                        }
                    }
                }
                // With no included sheets, or none failing, the success message is shown.
                if (string.IsNullOrEmpty(strBasTalb))
                    prgBar.dbLastAction = "Data Imported Successfully";
                else
                    prgBar.dbLastAction = strBasTalb;

                prgBar.progressText = "";
            }
            catch (Exception e)
            {
                // Logged through prgBar so the failure shows in the progress area; sheets not yet
                // reached keep their previous outcome, and the progress text is not cleared.
                Logger.DBError(e, prgBar);
            }
            finally
            {
                // The workbook is closed with changes saved before Excel is quit, also when an
                // exception was thrown.
                try
                {
                    wb.Close(true, System.Type.Missing, System.Type.Missing);
                    excel.Quit();
                    // Releasing the COM reference to excel lets the Excel process end after Quit
                    // rather than staying alive while the wrapper is held.
                    Marshal.ReleaseComObject(excel);
                    con.Close();
                }
                catch (Exception e)
                {
                    // A failure while closing is only logged, so it can't escape the async void
                    // method.
                    Logger.DBError(e, prgBar);
                }
            }
            // Skipped after an early return from validation, but the flag was never set on that
            // path.
            prgBar.inProgress = false;
        }

        /// <summary>
        /// Fetches the import.
        /// </summary>
        private async void FetchImportGSTR()
        {
            // Same flow as FetchImportANX1, with hand mapping for three sheet names and a
            // financial-year rule that decides whether the single hsn sheet or the split hsn(b2b)
            // and hsn(b2c) sheets are imported.
            try
            {
                string strCind = "";
                if (blnMessage)
                {
                    if (strExcelGSTIN != gstin)
                    {
                        MessageBox.Show("Select the correct Taxpayer whose excel file want to import. Also check the Taxpayer GSTIN given in excel template.");
                        return;
                    }
                    // strCind keeps the first three characters of the template month for the
                    // comparison with strFormMonth.
                    strCind = strExcelMonth.Substring(0, 3);
                    if (strCind != strFormMonth)
                    {
                        MessageBox.Show("Month selceted in Form and month in excel tempalte should be same.");
                        return;
                    }
                }

                prgBar.inProgress = true;
                string strBasTalb = "";
                bool IsSheetImpSuccess = false;
                MethodInfo impMethod = this.GetType().GetMethod("");
                
                foreach (var item in lstImportSheetItems)
                {
                    if (item.IncludeSheet)
                    {
                        strError = "";
                        prgBar.progressText = "Importing " + item.SheetName + "...";
                        await Task.Delay(10);
                        Type type = typeof(ImpExTempViewModel);
                        // These sheet names hold characters that can't appear in a method name, so
                        // they are mapped by hand, e.g. "b2b,sez,de" to ImpGSTR1b2b. Any other
                        // sheet becomes "ImpGSTR1" plus its name without spaces.
                        if (item.SheetName == "b2b,sez,de")
                        {
                            impMethod = type.GetMethod("ImpGSTR1b2b");
                        }
                        else if (item.SheetName == "hsn(b2b)")
                        {
                            impMethod = type.GetMethod("ImpGSTR1hsnb2b");
                        }
                        else if (item.SheetName == "hsn(b2c)")
                        {
                            impMethod = type.GetMethod("ImpGSTR1hsnb2c");
                        }
                        else
                        {
                            impMethod = type.GetMethod("ImpGSTR1" + item.SheetName.Replace(" ", ""));
                        }

                        // The year is the first four characters of SelectedFormFY. A value
                        // starting "2025" with filingPeriod "052025" gives 2025 > 2024, so the
                        // single hsn sheet is skipped as not applicable. A year of 2024 or
                        // earlier, or filingPeriod "042025", imports hsn normally. Non-numeric
                        // text makes Convert.ToInt16 throw, which the catch logs.
                        if (item.SheetName == "hsn" && (Convert.ToInt16(SelectedFormFY.Substring(0, 4)) > 2024 && filingPeriod != "042025"))
                        {
                            item.ImportOutcome = "NA- use sheet hsn(b2b) or hsn(b2c)";
                            IsSheetImpSuccess = false;
                        }
                        else if (item.SheetName == "hsn(b2b)" || item.SheetName == "hsn(b2c)")
                        {
                            // Exact complement of the hsn rule above: the split sheets are skipped
                            // for a year up to 2024 or for filingPeriod "042025", so for any one
                            // period only one HSN layout is imported.
                            if (Convert.ToInt16(SelectedFormFY.Substring(0, 4)) <= 2024 || (filingPeriod == "042025"))
                            {
                                item.ImportOutcome = "NA- use sheet hsn";
                                IsSheetImpSuccess = false;
                            }
                            else
                            {
                                // Awaiting the task also returns the bool, so IsSheetImpSuccess is
                                // set both inside the lambda and by the await.
                                IsSheetImpSuccess = await Task.Run(() => IsSheetImpSuccess = (bool)(impMethod?.Invoke(this, null)));
                            }
                        }
                        else
                        {
                            IsSheetImpSuccess = await Task.Run(() => IsSheetImpSuccess = (bool)(impMethod?.Invoke(this, null)));
                        }

                        if (IsSheetImpSuccess)
                        {

                            if (string.IsNullOrEmpty(strError))
                                item.ImportOutcome = "Completed";
                            else
                            {
                                item.ImportOutcome = "Failed";
                                // blnB2CSError is a shared flag that this loop never clears, so
                                // once it is set it selects the B2CS message for any later sheet
                                // that reports an error. Otherwise the summary is "Failed - "
                                // followed by the strError text.
                                if (blnB2CSError)
                                    strBasTalb = "Faied in B2CS .Please provide Place of supply.";
                                else
                                    strBasTalb = "Failed - " + strError;
                            }
                        }
                        else
                        {
                            // An outcome beginning "NA- use sheet" was set above for a skipped HSN
                            // sheet and is kept so the list shows why. Every other sheet that did
                            // not import becomes Failed.
                            if (!string.IsNullOrEmpty(item.ImportOutcome) && item.ImportOutcome.StartsWith("NA- use sheet"))
                                item.ImportOutcome = item.ImportOutcome;
                            else
                                item.ImportOutcome = "Failed";
                            // Reached both for a failed sheet and for an HSN sheet skipped as not
                            // applicable, so either one sets the summary error text.
                            strBasTalb = "Error in Importing the excel File";
                        }

                    }
                }
                if (string.IsNullOrEmpty(strBasTalb))
                    prgBar.dbLastAction = "Data Imported Successfully";
                else
                    prgBar.dbLastAction = strBasTalb;

                prgBar.progressText = "";
            }
            catch (Exception e)
            {
                Logger.DBError(e, prgBar);
            }
            finally
            {
                try
                {
                    // Runs even after an early return from validation and closes whatever workbook
                    // and connection the fields hold.
                    wb.Close(true, System.Type.Missing, System.Type.Missing);
                    excel.Quit();
                    con.Close();
                }
                catch (Exception e)
                {
                    // A failure while closing is logged and does not escape the async void method.
                    Logger.DBError(e, prgBar);
                }
            }
            // Reached on the normal path and after a logged exception.
            prgBar.inProgress = false;
        }

        /// <summary>
        /// Fetches the import gstr1 a.
        /// </summary>
        private async void FetchImportGSTR1A()
        {
            // Mirrors FetchImportGSTR with the ImpGSTR1A prefix, so the same checks, HSN year rule
            // and outcome handling apply.
            try
            {
                string strCind = "";
                if (blnMessage)
                {
                    if (strExcelGSTIN != gstin)
                    {
                        MessageBox.Show("Select the correct Taxpayer whose excel file want to import. Also check the Taxpayer GSTIN given in excel template.");
                        return;
                    }
                    strCind = strExcelMonth.Substring(0, 3);
                    if (strCind != strFormMonth)
                    {
                        MessageBox.Show("Month selceted in Form and month in excel tempalte should be same.");
                        return;
                    }
                }

                prgBar.inProgress = true;
                string strBasTalb = "";
                bool IsSheetImpSuccess = false;
                MethodInfo impMethod = this.GetType().GetMethod("");
                foreach (var item in lstImportSheetItems)
                {
                    if (item.IncludeSheet)
                    {
                        strError = "";
                        prgBar.progressText = "Importing " + item.SheetName + "...";
                        await Task.Delay(10);

                        Type type = typeof(ImpExTempViewModel);
                        // Maps to ImpGSTR1Ab2b, ImpGSTR1Ahsnb2b and ImpGSTR1Ahsnb2c. Any other
                        // sheet gets "ImpGSTR1A" plus its name without spaces.
                        if (item.SheetName == "b2b,sez,de")
                        {
                            impMethod = type.GetMethod("ImpGSTR1Ab2b");
                        }
                        else if (item.SheetName == "hsn(b2b)")
                        {
                            impMethod = type.GetMethod("ImpGSTR1Ahsnb2b");
                        }
                        else if (item.SheetName == "hsn(b2c)")
                        {
                            impMethod = type.GetMethod("ImpGSTR1Ahsnb2c");
                        }
                        else
                        {
                            impMethod = type.GetMethod("ImpGSTR1A" + item.SheetName.Replace(" ", ""));
                        }

                        if (item.SheetName == "hsn" && (Convert.ToInt16(SelectedFormFY.Substring(0, 4)) > 2024 && filingPeriod != "042025"))
                        {
                            item.ImportOutcome = "Not applicable for this Return Period [Use sheet hsn(b2b) or hsn(b2c)]";
                            IsSheetImpSuccess = false;
                        }
                        else if (item.SheetName == "hsn(b2b)" || item.SheetName == "hsn(b2c)")
                        {
                            // The split HSN sheets run only for a year after 2024 with a
                            // filingPeriod other than "042025"; otherwise the single hsn sheet is
                            // the one that applies.
                            if (Convert.ToInt16(SelectedFormFY.Substring(0, 4)) <= 2024 || (filingPeriod == "042025"))
                            {
                                item.ImportOutcome = "NA- use sheet hsn";
                                IsSheetImpSuccess = false;
                            }
                            else
                            {
                                IsSheetImpSuccess = await Task.Run(() => IsSheetImpSuccess = (bool)(impMethod?.Invoke(this, null)));
                            }
                        }
                        else
                        {
                            IsSheetImpSuccess = await Task.Run(() => IsSheetImpSuccess = (bool)(impMethod?.Invoke(this, null)));
                        }

                        if (IsSheetImpSuccess)
                        {

                            if (string.IsNullOrEmpty(strError))
                                item.ImportOutcome = "Completed";
                            else
                            {
                                item.ImportOutcome = "Failed";
                                if (blnB2CSError)
                                    strBasTalb = "Faied in B2CS .Please provide Place of supply.";
                                else
                                    strBasTalb = "Failed - " + strError;
                            }
                        }
                        else
                        {
                            // Only an outcome beginning "NA- use sheet" is kept; anything else is
                            // replaced with Failed.
                            if (!string.IsNullOrEmpty(item.ImportOutcome) && item.ImportOutcome.StartsWith("NA- use sheet"))
                                item.ImportOutcome = item.ImportOutcome;
                            else
                                item.ImportOutcome = "Failed";
                            strBasTalb = "Error in Importing the excel File";
                        }
                    }
                }
                if (string.IsNullOrEmpty(strBasTalb))
                    prgBar.dbLastAction = "Data Imported Successfully";
                else
                    prgBar.dbLastAction = strBasTalb;

                prgBar.progressText = "";
            }
            catch (Exception e)
            {
                Logger.DBError(e, prgBar);
            }
            finally
            {
                try
                {
                    // Closing sits in the finally so it also runs after a logged exception or an
                    // early return.
                    wb.Close(true, System.Type.Missing, System.Type.Missing);
                    excel.Quit();
                    con.Close();
                }
                catch (Exception e)
                {
                    Logger.DBError(e, prgBar);
                }
            }
            prgBar.inProgress = false;
        }

        /// <summary>
        /// Fetches the import gstr2.
        /// </summary>
        private async void FetchImportGSTR2()
        {
            // Unlike the other fetch methods, this one starts its own Excel instance and opens
            // ImportFilePath into wb after validation. It also clears the progress flag itself on
            // both the success path and the error path.
            try
            {
                if (blnMessage)
                {
                    if (strExcelGSTIN != gstin)
                    {
                        MessageBox.Show("Select the correct Taxpayer whose excel file want to import. Also check the Taxpayer GSTIN given in excel template.");
                        return;
                    }
                    if (strExcelMonth.Substring(0, 3) != strFormMonth)
                    {
                        MessageBox.Show("Month selceted in Form and month in excel tempalte should be same.");
                        return;
                    }
                }
                // Excel is started only after both checks pass, so an early return never starts a
                // new instance here.
                excel = new Microsoft.Office.Interop.Excel.Application();
                wb = excel.Workbooks.Open(ImportFilePath);
                // Activating the opened workbook makes it the active one in this Excel instance
                // before any sheet is read.
                wb.Activate();
                prgBar.inProgress = true;
                string strBasTalb = "";
                bool IsSheetImpSuccess = false;
                MethodInfo impMethod = this.GetType().GetMethod("");
                foreach (var item in lstImportSheetItems)
                {
                    if (item.IncludeSheet)
                    {
                        strError = "";
                        prgBar.progressText = "Importing " + item.SheetName + "...";
                        await Task.Delay(10);

                        // Hyphens can't appear in a method name, so these three sheet names are
                        // rewritten, e.g. "Import of Goods-Service" becomes "Import of
                        // GoodsService" and then ImpGSTR2ImportofGoodsService. The new name is
                        // stored back into item.SheetName, so the list keeps it, and a later run
                        // skips these branches but still maps to the same method.
                        if (item.SheetName == "Import of Goods-Service")
                        {
                            item.SheetName = "Import of GoodsService";
                        }
                        else if (item.SheetName == "DebitCredit Note R-UR")
                        {
                            item.SheetName = "DebitCredit Note RUR";
                        }
                        else if (item.SheetName == "Advance Tax Paid-Adjusted")
                        {
                            item.SheetName = "Advance Tax PaidAdjusted";
                        }
                        Type type = typeof(ImpExTempViewModel);
                        impMethod = type.GetMethod("ImpGSTR2" + item.SheetName.Replace(" ", ""));
                        // If no importer matches the name, the null result can't be unboxed and
                        // the catch logs the error, ending the loop.
                        IsSheetImpSuccess = await Task.Run(() => IsSheetImpSuccess = (bool)(impMethod?.Invoke(this, null)));

                        if (IsSheetImpSuccess)
                        {

                            if (string.IsNullOrEmpty(strError))
                                item.ImportOutcome = "Completed";
                            else
                            {
                                item.ImportOutcome = "Failed";
                                strBasTalb = "Error in Importing the excel File";
                            }
                        }
                        else
                        {
                            item.ImportOutcome = "Failed";
                            strBasTalb = "Error in Importing the excel File";
                        }
                    }
                }
                if (string.IsNullOrEmpty(strBasTalb))
                    prgBar.dbLastAction = "Data Imported Successfully";
                else
                    prgBar.dbLastAction = strBasTalb;
                // Cleared here and in the catch, because the finally below does not touch the
                // flag.
                prgBar.inProgress = false;

                prgBar.progressText = "";
            }
            catch (Exception e)
            {
                Logger.DBError(e, prgBar);
                prgBar.inProgress = false;
            }
            finally
            {
                try
                {
                    wb.Close(true, System.Type.Missing, System.Type.Missing);
                    excel.Quit();
                    // Releasing the COM reference lets the Excel process started above end after
                    // Quit.
                    Marshal.ReleaseComObject(excel);
                    con.Close();
                }
                catch (Exception e)
                {
                    Logger.DBError(e, prgBar);
                }
            }
        }

        /// <summary>
        /// Fetches the import gstr2 a.
        /// </summary>
        private async void FetchImportGSTR2A()
        {
            try
            {
                // Set before any check, so it is true even if validation then stops the import.
                pageLoad = true;
                // Shown on every call, before the GSTIN and month checks.
                MessageBox.Show("Make sure that you have added optional fields like Address1 and Address2 if your selected GSTIN have more than 1 location registered.");
                if (blnMessage)
                {
                    if (strExcelGSTIN != gstin)
                    {
                        MessageBox.Show("Select the correct Taxpayer whose excel file want to import. Also check the Taxpayer GSTIN given in excel template.");
                        return;
                    }
                    if (strExcelMonth.Substring(0, 3) != strFormMonth)
                    {
                        MessageBox.Show("Month selceted in Form and month in excel tempalte should be same.");
                        return;
                    }
                }
                prgBar.inProgress = true;
                string strBasTalb = "";
                bool IsSheetImpSuccess = false;
                MethodInfo impMethod = this.GetType().GetMethod("");
                foreach (var item in lstImportSheetItems)
                {
                    if (item.IncludeSheet)
                    {
                        strError = "";
                        prgBar.progressText = "Importing " + item.SheetName + "...";
                        await Task.Delay(10);

                        Type type = this.GetType();
                        // Maps to ImpGSTR2Ab2b, ImpGSTR2Ahsnb2b and ImpGSTR2Ahsnb2c. Any other
                        // sheet gets "ImpGSTR2A" plus its name without spaces. Here this.GetType()
                        // searches the runtime type, so public importers on a derived class would
                        // also be found.
                        if (item.SheetName == "b2b,sez,de")
                        {
                            impMethod = this.GetType().GetMethod("ImpGSTR2Ab2b");
                        }
                        else if (item.SheetName == "hsn(b2b)")
                        {
                            impMethod = this.GetType().GetMethod("ImpGSTR2Ahsnb2b");
                        }
                        else if (item.SheetName == "hsn(b2c)")
                        {
                            impMethod = this.GetType().GetMethod("ImpGSTR2Ahsnb2c");
                        }
                        else
                        {
                            impMethod = this.GetType().GetMethod("ImpGSTR2A" + item.SheetName.Replace(" ", ""));
                        }

                        // Same year and filingPeriod rule as FetchImportGSTR: hsn is skipped when
                        // the year is after 2024 unless filingPeriod is "042025".
                        if (item.SheetName == "hsn" && (Convert.ToInt16(SelectedFormFY.Substring(0, 4)) > 2024 && filingPeriod != "042025"))
                        {
                            item.ImportOutcome = "Not applicable for this Return Period [Use sheet hsn(b2b) or hsn(b2c)]";
                            IsSheetImpSuccess = false;
                        }
                        else if (item.SheetName == "hsn(b2b)" || item.SheetName == "hsn(b2c)")
                        {
                            if (Convert.ToInt16(SelectedFormFY.Substring(0, 4)) <= 2024 || (filingPeriod == "042025"))
                            {
                                item.ImportOutcome = "NA- use sheet hsn";
                                IsSheetImpSuccess = false;
                            }
                            else
                            {
                                IsSheetImpSuccess = await Task.Run(() => IsSheetImpSuccess = (bool)(impMethod?.Invoke(this, null)));
                            }
                        }
                        else
                        {
                            IsSheetImpSuccess = await Task.Run(() => IsSheetImpSuccess = (bool)(impMethod?.Invoke(this, null)));
                        }

                        if (IsSheetImpSuccess)
                        {

                            if (string.IsNullOrEmpty(strError))
                                item.ImportOutcome = "Completed";
                            else
                            {
                                item.ImportOutcome = "Failed";
                                // Picks the B2CS message whenever blnB2CSError is set; otherwise
                                // the text in strError is added to "Failed - ".
                                if (blnB2CSError)
                                    strBasTalb = "Faied in B2CS .Please provide Place of supply.";
                                else
                                    strBasTalb = "Failed - " + strError;
                            }
                        }
                        else
                        {
                            if (!string.IsNullOrEmpty(item.ImportOutcome) && item.ImportOutcome.StartsWith("NA- use sheet"))
                                item.ImportOutcome = item.ImportOutcome;
                            else
                                item.ImportOutcome = "Failed";
                            strBasTalb = "Error in Importing the excel File";
                        }
                    }
                }
                if (string.IsNullOrEmpty(strBasTalb))
                    prgBar.dbLastAction = "Data Imported Successfully";
                else
                    prgBar.dbLastAction = strBasTalb;
                // Cleared before closing so the progress display ends even if closing throws; the
                // finally clears it again.
                prgBar.inProgress = false;

                // These closes sit inside the try, so they run only on this path. An early return
                // or an exception leaves wb, excel and con as they are, and the finally only
                // resets the progress flag.
                wb.Close(true, System.Type.Missing, System.Type.Missing);
                excel.Quit();
                con.Close();
                prgBar.progressText = "";
            }
            catch (Exception e)
            {
                // Logged through prgBar; sheets not yet reached keep their previous outcome.
                Logger.DBError(e, prgBar);
            }
            finally
            {
                prgBar.inProgress = false;
            }
        }
    }
}
