/*
 * Runs the Excel import for the GSTR4, ITC04, GSTR7, GSTR8 and GSTR10 return types, one method per
 * type, sharing a single loop pattern. Each method walks lstImportSheetItems, and for every sheet
 * marked IncludeSheet it builds a method name from a fixed prefix plus the cleaned sheet name. It
 * finds that public method on ImpExTempViewModel by reflection and runs it on a background task.
 * The importers share state with these loops through fields: strError is cleared before each sheet
 * and read afterwards, and prgBar carries the busy flag, the progress text and the final status.
 * The workbook wb, the excel application and the connection con are expected to be open on entry,
 * since every method closes all three in its finally block. Only the GSTR4 variant first checks
 * the workbook's GSTIN and month against the form.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Caliburn.Micro;
using RestSharp;
using System.Reflection;
using EvviTo.Controls;
using Excel = Microsoft.Office.Interop.Excel;
using Syncfusion.XlsIO;
using System.IO;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Windows;
using Newtonsoft.Json;
using System.Threading.Tasks;

using MySql.Data.MySqlClient;

namespace EvviTo
{
    public partial class ImpExTempViewModel : Workspace, INotifyPropertyChanged
    {
        /// <summary>
        /// Validates the workbook against the selected taxpayer and month only when blnMessage is
        /// set, then imports each included sheet. Being async void, it cannot be awaited by
        /// callers, so prgBar.inProgress is the only signal that the import is running.
        /// </summary>
        private async void ImportExcelSheetsGSTR4()
        {
            try
            {
                if (blnMessage)
                {
                    if (strExcelGSTIN != gstin)
                    {
                        MessageBox.Show("Select the correct Taxpayer whose excel file want to import. Also check the Taxpayer GSTIN given in excel template.");
                        // Returning here skips the reset of prgBar.inProgress at the end, which is
                        // harmless because the flag has not been set yet. The finally block still
                        // runs, so the workbook, Excel and the connection are released even on
                        // this early exit.
                        return;
                    }
                    // Shortens a range such as "January-March" to "Jan-Mar" so it can match
                    // strFormMonth. Each of the first two parts must have at least three
                    // characters, or Substring throws and the catch logs it. A value without a
                    // hyphen is compared unchanged.
                    if (strExcelMonth.Contains("-"))
                    {
                        strExcelMonth = strExcelMonth.Split('-')[0].Substring(0, 3) + "-" + strExcelMonth.Split('-')[1].Substring(0, 3);
                    }
                    // The comparison is ordinal and case-sensitive, so "jan-Mar" does not match
                    // "Jan-Mar".
                    if (!strExcelMonth.Equals(strFormMonth))
                    {
                        MessageBox.Show("Month selceted in Form and month in excel tempalte should be same.");
                        return;
                    }
                }

                Type thisType = this.GetType();
                // Set only after validation passes. It is cleared after the finally block, which
                // also covers a caught exception.
                this.prgBar.inProgress = true;

                // Stays empty unless some sheet fails. A later failure overwrites an earlier one,
                // so only the last message reaches the status bar.
                string strMsg = "";
                string CellRefValue = "";
                // Declared outside the loop and assigned inside the background lambda. It is read
                // only after the await completes, so it always holds the current sheet's result.
                bool IsSheetImpSuccess = false;

                MethodInfo impMethod = thisType.GetMethod("");

                foreach (SheetNameItem itm in lstImportSheetItems)
                {
                    if (itm.IncludeSheet)
                    {
                        // Importers report problems through the shared strError field. Clearing it
                        // before each sheet keeps an earlier sheet's error from marking this one
                        // as failed.
                        strError = "";
                        this.prgBar.progressText = "Importing " + itm.SheetName + "...";
                        // Awaiting the short delay gives up the thread, so the new progress text
                        // has a chance to appear before the importer starts.
                        await Task.Delay(10);

                        Type thisType1 = typeof(ImpExTempViewModel);
                        // Strips characters that cannot appear in a method name. For example, a
                        // sheet "B2B(4A)" becomes "B2B4A", and the importer looked up is
                        // ImpGSTR4B2B4A. Spaces are not removed here, so a sheet name containing
                        // one matches no method.
                        CellRefValue = itm.SheetName.Replace("-", "");
                        CellRefValue = CellRefValue.Replace("&", "");
                        CellRefValue = CellRefValue.Replace("(", "");
                        CellRefValue = CellRefValue.Replace(")", "");
                        impMethod = thisType1.GetMethod("ImpGSTR4" + CellRefValue);
                        // The sheet importer is looked up by name, so a method named "ImpGSTR4"
                        // plus the cleaned sheet name must exist as a public instance method with
                        // no parameters returning bool. If none matches, impMethod is null, the
                        // null-conditional yields null and the cast to bool throws, which lands in
                        // the catch below and abandons the remaining sheets; the workbook is still
                        // closed in the finally block.
                        await (Task.Run(new Func<bool>(() => IsSheetImpSuccess = (bool)impMethod?.Invoke(this, null))));

                        // A true result with a non-empty strError still counts as a failure: the
                        // importer ran to the end but recorded a problem.
                        if (IsSheetImpSuccess)
                        {
                            if (string.IsNullOrEmpty(strError))
                                itm.ImportOutcome = "Completed";
                            else
                            {
                                itm.ImportOutcome = "Failed";
                                // For GSTR4, a fixed message is shown rather than the importer's
                                // strError text.
                                strMsg = "Error in Importing the excel File";
                            }
                        }
                        else
                        {
                            itm.ImportOutcome = "Failed";
                            strMsg = "Error in Importing the excel File";
                        }
                    }
                }
                // The success text appears when no included sheet failed, which is also the case
                // when no sheet was included at all.
                if (string.IsNullOrEmpty(strMsg))
                    prgBar.dbLastAction = "Data Imported Successfully";
                else
                    prgBar.dbLastAction = strMsg;

                this.prgBar.progressText = "";

            }
            catch (Exception ae)
            {
                // An exception from validation, reflection or an importer ends the loop. Sheets
                // not yet reached keep whatever ImportOutcome they already had, and the progress
                // text is left as it was.
                Logger.DBError(ae, prgBar);
            }
            finally
            {
                try
                {
                    // Close(true, ...) saves the workbook before Excel quits. The three calls
                    // share one try, so if one throws, the calls after it do not run and the error
                    // is logged.
                    wb.Close(true, Type.Missing, Type.Missing);
                    excel.Quit();
                    con.Close();
                }
                catch (Exception ae)
                {
                    Logger.DBError(ae, prgBar);
                }
            }
            // Runs after the finally block, so the busy flag clears after both success and a
            // logged exception, but not after the validation returns above.
            this.prgBar.inProgress = false;
        }

        /// <summary>
        /// Follows the same flow as the GSTR4 importer but without the GSTIN and month checks.
        /// </summary>
        private async void ImportExcelSheetsITC04()
        {
            try
            {
                Type thisType = this.GetType();
                this.prgBar.inProgress = true;

                string strMsg = "";
                bool IsSheetImpSuccess = false;

                MethodInfo impMethod = thisType.GetMethod("");

                foreach (SheetNameItem itm in lstImportSheetItems)
                {
                    if (itm.IncludeSheet)
                    {
                        strError = "";
                        this.prgBar.progressText = "Importing " + itm.SheetName + "...";
                        await Task.Delay(10);
                        Type thisType1 = typeof(ImpExTempViewModel);
                        // Only spaces are removed; for example, "Table 5" gives ImpITC04Table5.
                        // Any other punctuation in a sheet name leaves impMethod null, with the
                        // same outcome as in the GSTR4 loop.
                        impMethod = thisType1.GetMethod("ImpITC04" + itm.SheetName.Replace(" ", ""));
                        await (Task.Run(new Func<bool>(() => IsSheetImpSuccess = (bool)impMethod?.Invoke(this, null))));
                        // ImportOutcome is set only after the background importer has finished, so
                        // each sheet's row changes once per run.
                        if (IsSheetImpSuccess)
                        {
                            if (string.IsNullOrEmpty(strError))
                                itm.ImportOutcome = "Completed";
                            else
                            {
                                itm.ImportOutcome = "Failed";
                                // Unlike GSTR4, this passes the importer's own strError text to
                                // the status bar, prefixed with "Failed - ".
                                strMsg = "Failed - " + strError;
                            }
                        }
                        else
                        {
                            itm.ImportOutcome = "Failed";
                            strMsg = "Error in Importing the excel File";
                        }
                    }
                }
                // If several sheets fail, the status shows only the message from the last failed
                // sheet.
                if (string.IsNullOrEmpty(strMsg))
                    prgBar.dbLastAction = "Data Imported Successfully";
                else
                    prgBar.dbLastAction = strMsg;

                this.prgBar.progressText = "";

            }
            catch (Exception ae)
            {
                Logger.DBError(ae, prgBar);
            }
            finally
            {
                try
                {
                    // Runs even when the loop was cut short by an exception, so Excel is not left
                    // open after a failed sheet.
                    wb.Close(true, Type.Missing, Type.Missing);
                    excel.Quit();
                    con.Close();
                }
                catch (Exception ae)
                {
                    Logger.DBError(ae, prgBar);
                }
            }
            this.prgBar.inProgress = false;
        }

        /// <summary>
        /// Follows the same loop as the ITC04 importer, with method names built from "ImpGSTR7"
        /// plus the sheet name without spaces.
        /// </summary>
        private async void ImportExcelSheetsGSTR7()
        {
            try
            {
                Type thisType = this.GetType();
                this.prgBar.inProgress = true;

                string strMsg = "";
                bool IsSheetImpSuccess = false;

                MethodInfo impMethod = thisType.GetMethod("");

                foreach (SheetNameItem itm in lstImportSheetItems)
                {
                    if (itm.IncludeSheet)
                    {
                        strError = "";
                        this.prgBar.progressText = "Importing " + itm.SheetName + "...";
                        await Task.Delay(10);
                        Type thisType1 = typeof(ImpExTempViewModel);
                        impMethod = thisType1.GetMethod("ImpGSTR7" + itm.SheetName.Replace(" ", ""));
                        await (Task.Run(new Func<bool>(() => IsSheetImpSuccess = (bool)impMethod?.Invoke(this, null))));
                        if (IsSheetImpSuccess)
                        {
                            if (string.IsNullOrEmpty(strError))
                                itm.ImportOutcome = "Completed";
                            else
                            {
                                itm.ImportOutcome = "Failed";
                                // The error text comes from whichever importer ran last with a
                                // failure; earlier failures are overwritten.
                                strMsg = "Failed - " + strError;
                            }
                        }
                        else
                        {
                            itm.ImportOutcome = "Failed";
                            strMsg = "Error in Importing the excel File";
                        }
                    }
                }
                if (string.IsNullOrEmpty(strMsg))
                    prgBar.dbLastAction = "Data Imported Successfully";
                else
                    prgBar.dbLastAction = strMsg;

                this.prgBar.progressText = "";

            }
            catch (Exception ae)
            {
                Logger.DBError(ae, prgBar);
            }
            finally
            {
                try
                {
                    // Saves and closes the workbook, quits Excel and closes the connection,
                    // logging any failure instead of rethrowing it.
                    wb.Close(true, Type.Missing, Type.Missing);
                    excel.Quit();
                    con.Close();
                }
                catch (Exception ae)
                {
                    Logger.DBError(ae, prgBar);
                }
            }
            this.prgBar.inProgress = false;
        }

        /// <summary>
        /// Follows the same loop as the ITC04 importer, with method names built from "ImpGSTR8"
        /// plus the sheet name without spaces.
        /// </summary>
        private async void ImportExcelSheetsGSTR8()
        {
            try
            {
                Type thisType = this.GetType();
                this.prgBar.inProgress = true;

                string strMsg = "";
                bool IsSheetImpSuccess = false;

                MethodInfo impMethod = thisType.GetMethod("");

                foreach (SheetNameItem itm in lstImportSheetItems)
                {
                    if (itm.IncludeSheet)
                    {
                        strError = "";
                        this.prgBar.progressText = "Importing " + itm.SheetName + "...";
                        await Task.Delay(10);
                        Type thisType1 = typeof(ImpExTempViewModel);
                        impMethod = thisType1.GetMethod("ImpGSTR8" + itm.SheetName.Replace(" ", ""));
                        await (Task.Run(new Func<bool>(() => IsSheetImpSuccess = (bool)impMethod?.Invoke(this, null))));
                        if (IsSheetImpSuccess)
                        {
                            if (string.IsNullOrEmpty(strError))
                                itm.ImportOutcome = "Completed";
                            else
                            {
                                itm.ImportOutcome = "Failed";
                                strMsg = "Failed - " + strError;
                            }
                        }
                        else
                        {
                            // A false return from the importer yields the generic message, even
                            // when strError holds more detail.
                            itm.ImportOutcome = "Failed";
                            strMsg = "Error in Importing the excel File";
                        }
                    }
                }
                if (string.IsNullOrEmpty(strMsg))
                    prgBar.dbLastAction = "Data Imported Successfully";
                else
                    prgBar.dbLastAction = strMsg;

                this.prgBar.progressText = "";

            }
            catch (Exception ae)
            {
                Logger.DBError(ae, prgBar);
            }
            finally
            {
                try
                {
                    wb.Close(true, Type.Missing, Type.Missing);
                    excel.Quit();
                    con.Close();
                }
                catch (Exception ae)
                {
                    Logger.DBError(ae, prgBar);
                }
            }
            this.prgBar.inProgress = false;
        }

        /// <summary>
        /// Follows the same loop as the ITC04 importer, but also strips parentheses when building
        /// the importer name.
        /// </summary>
        private async void ImportExcelSheetsGSTR10()
        {
            try
            {
                Type thisType = this.GetType();
                this.prgBar.inProgress = true;

                string strMsg = "";
                bool IsSheetImpSuccess = false;

                MethodInfo impMethod = thisType.GetMethod("");

                foreach (SheetNameItem itm in lstImportSheetItems)
                {
                    if (itm.IncludeSheet)
                    {
                        strError = "";
                        this.prgBar.progressText = "Importing " + itm.SheetName + "...";
                        await Task.Delay(10);

                        Type thisType1 = typeof(ImpExTempViewModel);
                        // For example, "Table 4(a)" becomes "Table4(a)" and then "Table4a", so the
                        // method looked up is ImpGSTR10Table4a. Hyphens and ampersands are kept,
                        // so such names find no importer.
                        string CellRefValue = itm.SheetName.Replace(" ", "");
                        CellRefValue = CellRefValue.Replace("(", "");
                        CellRefValue = CellRefValue.Replace(")", "");
                        impMethod = thisType1.GetMethod("ImpGSTR10" + CellRefValue);
                        await (Task.Run(new Func<bool>(() => IsSheetImpSuccess = (bool)impMethod?.Invoke(this, null))));

                        if (IsSheetImpSuccess)
                        {
                            if (string.IsNullOrEmpty(strError))
                                itm.ImportOutcome = "Completed";
                            else
                            {
                                itm.ImportOutcome = "Failed";
                                strMsg = "Failed - " + strError;
                            }
                        }
                        else
                        {
                            itm.ImportOutcome = "Failed";
                            strMsg = "Error in Importing the excel File";
                        }
                    }
                }
                // Because strMsg is overwritten per failure, the status reflects the last failed
                // sheet, while each sheet's own outcome stays in its ImportOutcome.
                if (string.IsNullOrEmpty(strMsg))
                    prgBar.dbLastAction = "Data Imported Successfully";
                else
                    prgBar.dbLastAction = strMsg;

                this.prgBar.progressText = "";

            }
            catch (Exception ae)
            {
                Logger.DBError(ae, prgBar);
            }
            finally
            {
                try
                {
                    // Save, quit and connection close run in this order. A failure in an earlier
                    // call leaves the later ones undone but is logged rather than rethrown.
                    wb.Close(true, Type.Missing, Type.Missing);
                    excel.Quit();
                    con.Close();
                }
                catch (Exception ae)
                {
                    Logger.DBError(ae, prgBar);
                }
            }
            // Clears the busy flag on every path through this method, since no early return exists
            // before the loop.
            this.prgBar.inProgress = false;
        }
    }
}
