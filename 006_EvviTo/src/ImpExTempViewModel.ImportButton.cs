/*
 * Imports each sheet the user ticked by calling, through reflection, an instance method whose name
 * is "ImpGSTR11" plus the sheet name without spaces. Each sheet gets an outcome, and the progress
 * bar gets a final message. The Excel workbook, the Excel application and the connection are then
 * closed in the finally block.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Threading.Tasks;

namespace EvviTo
{
    public partial class ImpExTempViewModel : Workspace, INotifyPropertyChanged
    {
        private async void btnImport_Click()
        {
            try
            {
                Type _Type = this.GetType();
                this.prgBar.inProgress = true;

                string _Error = null;
                bool IsSheetImpSuccess = false;

                MethodInfo impMethod = _Type.GetMethod("");
                foreach (SheetNameItem _sheet in this.lstImportSheetItems)
                {
                    if (_sheet.IncludeSheet)
                    {
                        // Cleared before each sheet so that the invoked import method's own error
                        // text decides that sheet's outcome.
                        this.strError = "";
                        this.prgBar.progressText = "Importing " + _sheet.SheetName + "...";

                        // The short await lets the UI show the new progress text before the import
                        // starts.
                        await Task.Delay(10);
                        Type type = typeof(ImpExTempViewModel);
                        // For example, the sheet "B2B Invoices" resolves to the public method
                        // ImpGSTR11B2BInvoices.
                        impMethod = type.GetMethod("ImpGSTR11" + _sheet.SheetName.Replace(" ", ""));
                        // Success means the invoked method returned a non-null value, and the
                        // import runs off the UI thread.
                        await Task.Run(() => { return IsSheetImpSuccess = impMethod.Invoke(this, null) != null; });

                        if (IsSheetImpSuccess)
                        {
                            if (string.IsNullOrEmpty(this.strError))
                                _sheet.ImportOutcome = "Completed";
                            else
                            {
                                _sheet.ImportOutcome = "Failed";
                                // Only the last failed sheet's message survives, because each
                                // failure overwrites _Error.
                                _Error = "Failed - " + this.strError;
                            }
                        }
                        else
                        {
                            _sheet.ImportOutcome = "Failed";
                            _Error = "Error in Importing the excel File";
                        }
                    }
                }

                // The success message appears only when no included sheet failed.
                if (string.IsNullOrEmpty(_Error))
                    this.prgBar.dbLastAction = "Data Imported Successfully";
                else
                    this.prgBar.dbLastAction = _Error;

                this.prgBar.progressText = "";
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, this.prgBar);
            }
            finally
            {
                try
                {
                    // Runs whether the imports succeeded or threw, and its own errors are logged,
                    // so the reset below still runs.
                    wb.Close(true, Type.Missing, Type.Missing);
                    excel.Quit();
                    con.Close();
                }
                catch (Exception ex)
                {
                    Logger.DBError(ex, this.prgBar);
                }
            }
            // Reached after the finally block, so the progress indicator is cleared on both
            // success and error.
            this.prgBar.inProgress = false;
        }
    }
}
