/*
 * Imports the sheets a user has ticked in an Excel template for GSTR-1A, GSTR-2, ITC-04 or GSTR-7.
 * For each sheet it finds a public import method on this view model by name, using reflection, and
 * invokes it on a background task. Each entry point walks lstImportSheetItems in order and clears
 * the shared strError field before each sheet. After the invoked method returns, it reads both the
 * bool result and strError, so import methods report row-level problems through that field. A
 * per-sheet outcome is written back to each SheetNameItem, and one summary line goes to
 * prgBar.dbLastAction.
 */
using System;
using EvviTo.Controls;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using System.IO.Packaging;
using System.Data.SqlClient;
using System.ComponentModel;
using RestSharp;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using Syncfusion.XlsIO;
using static EvviTo.Core.Gstr1A;
using static EvviTo.Core.Itc04;
using static EvviTo.Core.Gstr2;

namespace EvviTo
{
    public partial class ImpExcelTemplateWithoutOfficeViewModel : Workspace, INotifyPropertyChanged
    {

        #region GSTR-1A

        /// <summary>
        /// GSTR-1A entry point. It resolves each ticked sheet to a method named "ImpGSTR1A" plus
        /// the sheet name, and applies the rule that picks which HSN sheet variant is valid for the
        /// selected period.
        /// </summary>
        public async Task ImportSheetsByReflection_GSTR1A()
        {
            try
            {

                // When blnMessage is set, the GSTIN and month in the Excel file must match the
                // form. These checks return before inProgress is set, so the progress bar is left
                // untouched. Only the first three characters of strExcelMonth are compared. If
                // strExcelMonth is shorter than that, Substring throws and the exception is logged
                // by the catch block.
                if (blnMessage)
                {
                    if (strExcelGSTIN != this.gstin)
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

                Type type = this.GetType();

                this.prgBar.inProgress = true;
                string msg = "";
                bool IsSheetImpSuccess = false;
                // The value assigned here is replaced for every included sheet before it is
                // invoked.
                MethodInfo impMethod = type.GetMethod("");
                foreach (SheetNameItem obj in lstImportSheetItems)
                {
                    if (obj.IncludeSheet)
                    {
                        this.strError = "";
                        this.prgBar.progressText = "Importing " + obj.SheetName + "...";

                        // Yielding briefly on the awaiting context lets the new progress text be
                        // shown before the import starts.
                        await Task.Delay(10);

                        #region Identify Sheet Name Res

                        Type thisType = typeof(ImpExcelTemplateWithoutOfficeViewModel);

                        // Commas and parentheses cannot appear in C# method names, so these three
                        // sheets are mapped explicitly. For example, "hsn(b2b)" maps to
                        // "ImpGSTR1Ahsnb2b". All other sheets only have their spaces removed.
                        switch (obj.SheetName)
                        {
                            case "b2b,sez,de":
                                impMethod = thisType.GetMethod("ImpGSTR1Ab2b");
                                break;

                            case "hsn(b2b)":
                                impMethod = thisType.GetMethod("ImpGSTR1Ahsnb2b");
                                break;

                            case "hsn(b2c)":
                                impMethod = thisType.GetMethod("ImpGSTR1Ahsnb2c");
                                break;


                            default:
                                // A sheet named "x y" looks up "ImpGSTR1Axy". GetMethod finds only
                                // public methods with that exact name.
                                impMethod = thisType.GetMethod("ImpGSTR1A" + obj.SheetName.Replace(" ", ""));
                                break;
                        } 

                        #endregion

                        // The year is taken from the first four characters of SelectedFormFY. With
                        // "2025-26" and a filingPeriod other than "042025", the combined "hsn"
                        // sheet is refused. With "2024-25", or with period "042025", the two split
                        // sheets are refused instead. So exactly one HSN layout is accepted for
                        // each period.
                        if (obj.SheetName == "hsn" && Convert.ToInt16(this.SelectedFormFY.Substring(0, 4)) > 2024 && filingPeriod != "042025")
                        {
                            obj.ImportOutcome = "Not applicable for this Return Period [Use sheet hsn(b2b) or hsn(b2c)]";
                            IsSheetImpSuccess = false;
                        }
                        else if ((obj.SheetName == "hsn(b2b)" || obj.SheetName == "hsn(b2c)") && !(Convert.ToInt16(this.SelectedFormFY.Substring(0, 4)) > 2024 && filingPeriod != "042025"))
                        {
                            obj.ImportOutcome = "NA- use sheet hsn";
                            IsSheetImpSuccess = false;
                        }
                        else
                        {
                            // The target method must take no parameters and return bool. It runs
                            // on a thread-pool thread, so the UI stays responsive while the sheet
                            // is read.
                            await Task.Run(() => { IsSheetImpSuccess = (bool)impMethod?.Invoke(this, null); });
                        }

                        // A true result still counts as Failed if the method left text in
                        // strError. Because msg is overwritten, the summary keeps only the message
                        // from the last failing sheet.
                        if (IsSheetImpSuccess == true)
                        {
                            if (string.IsNullOrEmpty(this.strError))
                            {
                                obj.ImportOutcome = "Completed";
                            }
                            else
                            {
                                obj.ImportOutcome = "Failed";
                                // blnB2CSError is not reset in this loop, so its value comes from
                                // whatever the import methods set. When it is set, it replaces the
                                // generic failure text with the place-of-supply message.
                                if (blnB2CSError == true)
                                {
                                    msg = "Faied in B2CS .Please provide Place of supply.";
                                }
                                else
                                {
                                    msg = "Failed - " + this.strError;
                                }
                            }
                        }
                        else
                        {
                            // This keeps the not-applicable text set by the HSN rule instead of
                            // overwriting it with Failed. However, msg is still set below, so a
                            // skipped HSN sheet makes the summary report an error.
                            if (!string.IsNullOrEmpty(obj.ImportOutcome) && (obj.ImportOutcome.StartsWith("NA- use sheet") || obj.ImportOutcome.StartsWith("Not applicable")))
                            {
                                obj.ImportOutcome = obj.ImportOutcome;
                            }
                            else
                            {
                                obj.ImportOutcome = "Failed";
                            }
                            msg = "Error in Importing the excel File";
                        }
                    }
                }
                // An empty msg means every included sheet completed, or that no sheet was included
                // at all.
                if (string.IsNullOrEmpty(msg))
                {
                    this.prgBar.dbLastAction = "Data Imported Successfully";
                }
                else
                {
                    this.prgBar.dbLastAction = msg;
                }
                this.prgBar.progressText = "";
            }
            catch (Exception ex)
            {
                // Any exception ends the whole loop. Sheets not yet reached keep their previous
                // outcome text.
                Logger.DBError(ex, this.prgBar);
            }
            // This is outside the try, so the flag is cleared after both normal completion and a
            // logged exception.
            this.prgBar.inProgress = false;
        }

        #endregion

        #region GSTR-2


        /// <summary>
        /// GSTR-2 entry point. It runs the same GSTIN and month checks, then resolves every ticked
        /// sheet to "ImpGSTR2" plus the sheet name with spaces removed. There is no HSN period rule
        /// here.
        /// </summary>
        public async Task ImportSheetsByReflection_GSTR2()
        {
            try
            {

                if (blnMessage)
                {
                    if (strExcelGSTIN != this.gstin)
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

                Type type = this.GetType();

                this.prgBar.inProgress = true;
                string msg = "";
                bool IsSheetImpSuccess = false;
                MethodInfo impMethod = type.GetMethod("");
                foreach (SheetNameItem obj in lstImportSheetItems)
                {
                    if (obj.IncludeSheet)
                    {
                        this.strError = "";
                        this.prgBar.progressText = "Importing " + obj.SheetName + "...";

                        await Task.Delay(10);

                        #region Identify Sheet Name Res

                        Type thisType = typeof(ImpExcelTemplateWithoutOfficeViewModel);


                        // Hyphens cannot appear in method names, so these sheet names are
                        // rewritten first. For example, "Import of Goods-Service" becomes "Import
                        // of GoodsService" and resolves to "ImpGSTR2ImportofGoodsService". The
                        // rename changes obj.SheetName itself, so the list shows the new name
                        // afterwards.
                        if (obj.SheetName == "Import of Goods-Service")
                        {
                            obj.SheetName = "Import of GoodsService";
                        }
                        else if (obj.SheetName == "DebitCredit Note R-UR")
                        {
                            obj.SheetName = "DebitCredit Note RUR";
                        }
                        else if (obj.SheetName == "Advance Tax Paid-Adjusted")
                        {
                            obj.SheetName = "Advance Tax PaidAdjusted";
                        }
                        impMethod = thisType.GetMethod("ImpGSTR2" + obj.SheetName.Replace(" ", ""));

                        #endregion
                        await Task.Run(() => { IsSheetImpSuccess = (bool)impMethod?.Invoke(this, null); });

                        if (IsSheetImpSuccess == true)
                        {
                            if (string.IsNullOrEmpty(this.strError))
                            {
                                obj.ImportOutcome = "Completed";
                            }
                            else
                            {
                                obj.ImportOutcome = "Failed";
                                // Unlike the other forms, the summary here does not include the
                                // text from strError.
                                msg = "Error in Importing the excel File";
                            }
                        }
                        else
                        {
                            obj.ImportOutcome = "Failed";
                            msg = "Error in Importing the excel File";
                        }
                    }
                }
                if (string.IsNullOrEmpty(msg))
                {
                    this.prgBar.dbLastAction = "Data Imported Successfully";
                }
                else
                {
                    this.prgBar.dbLastAction = msg;
                }
                // In this method the flag is cleared inside the try, so it is cleared only when no
                // exception occurs.
                this.prgBar.inProgress = false;
                this.prgBar.progressText = "";
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, this.prgBar);
            }
        }

        #endregion

        #region ITC04
        /// <summary>
        /// ITC-04 entry point. It has no GSTIN or month check and resolves every ticked sheet to
        /// "ImpITC04" plus the sheet name with spaces removed. A sheet "a b" would map to
        /// "ImpITC04ab".
        /// </summary>
        public async Task ImportSheetsByReflection_ITC04()
        {
            try
            {
                Type type = this.GetType();

                this.prgBar.inProgress = true;
                string msg = "";
                bool IsSheetImpSuccess = false;
                MethodInfo impMethod = type.GetMethod("");
                foreach (SheetNameItem obj in lstImportSheetItems)
                {
                    if (obj.IncludeSheet)
                    {
                        // strError must be cleared for each sheet. Otherwise an error left by an
                        // earlier sheet would mark this one as Failed.
                        this.strError = "";
                        this.prgBar.progressText = "Importing " + obj.SheetName + "...";

                        await Task.Delay(10);

                        #region Identify Sheet Name Res


                        Type thisType = typeof(ImpExcelTemplateWithoutOfficeViewModel);

                        impMethod = thisType.GetMethod("ImpITC04" + obj.SheetName.Replace(" ", ""));
                        #endregion

                        await Task.Run(() => { IsSheetImpSuccess = (bool)impMethod?.Invoke(this, null); });
                        if (IsSheetImpSuccess == true)
                        {
                            if (string.IsNullOrEmpty(this.strError))
                            {
                                obj.ImportOutcome = "Completed";
                            }
                            else
                            {
                                obj.ImportOutcome = "Failed";
                                // The summary carries the strError text of the last sheet that
                                // failed this way.
                                msg = "Failed - " + this.strError;
                            }
                        }
                        else
                        {
                            obj.ImportOutcome = "Failed";
                            msg = "Error in Importing the excel File";
                        }
                    }

                }
                if (string.IsNullOrEmpty(msg))
                {
                    this.prgBar.dbLastAction = "Data Imported Successfully";
                }
                else
                {
                    this.prgBar.dbLastAction = msg;
                }
                this.prgBar.progressText = "";
            }
            catch (Exception ex)
            {
                // The exception is logged through the progress bar. The flag reset below still
                // runs.
                Logger.DBError(ex, this.prgBar);
            }
            this.prgBar.inProgress = false;
        }

        #endregion


        #region GSTR-7
        /// <summary>
        /// GSTR-7 entry point. It follows the same flow as ITC-04 and resolves every ticked sheet
        /// to "ImpGSTR7" plus the sheet name with spaces removed.
        /// </summary>
        public async Task ImportSheetsByReflection_GSTR7()
        {
            try
            {

                Type type = this.GetType();

                this.prgBar.inProgress = true;
                string msg = "";
                bool IsSheetImpSuccess = false;
                MethodInfo impMethod = type.GetMethod("");
                foreach (SheetNameItem obj in lstImportSheetItems)
                {
                    if (obj.IncludeSheet)
                    {
                        this.strError = "";
                        this.prgBar.progressText = "Importing " + obj.SheetName + "...";

                        await Task.Delay(10);

                        #region Identify Sheet Name Res
                        Type thisType = typeof(ImpExcelTemplateWithoutOfficeViewModel);

                        // A sheet named "x y" looks up "ImpGSTR7xy". The looked-up name must match
                        // the public method name exactly, including case.
                        impMethod = thisType.GetMethod("ImpGSTR7" + obj.SheetName.Replace(" ", ""));
                        #endregion

                        await Task.Run(() => { IsSheetImpSuccess = (bool)impMethod?.Invoke(this, null); });
                        if (IsSheetImpSuccess == true)
                        {
                            if (string.IsNullOrEmpty(this.strError))
                            {
                                obj.ImportOutcome = "Completed";
                            }
                            else
                            {
                                obj.ImportOutcome = "Failed";
                                // A true result together with a non-empty strError is reported as
                                // a failure that includes the error detail.
                                msg = "Failed - " + this.strError;
                            }
                        }
                        else
                        {
                            obj.ImportOutcome = "Failed";
                            msg = "Error in Importing the excel File";
                        }
                    }
                }
                if (string.IsNullOrEmpty(msg))
                {
                    this.prgBar.dbLastAction = "Data Imported Successfully";
                }
                else
                {
                    this.prgBar.dbLastAction = msg;
                }
                this.prgBar.progressText = "";
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, this.prgBar);
            }
            // The flag is cleared after both normal completion and a logged exception.
            this.prgBar.inProgress = false;
        }

        #endregion

    }

}
