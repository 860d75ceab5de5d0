/*
 * Checks each SupEcoASec9Of5Detail row whose ctlUploadFlag is not "U" for a valid e-commerce
 * operator GSTIN (ETIN) and a non-negative supplier value, then marks the failures in the grid.
 * Each checked row has its validation flags, message and ctlUploadFlag reset first. A failure sets
 * the matching flag to 2, sets ctlUploadFlag to "V", appends to ErrorMessage and adds an entry
 * through AddErrorToValidationErrorList. If any row fails, the related tabs turn red and the grid
 * is grouped by ctlUploadFlag. Exceptions are logged with Logger.DBError and not rethrown.
 */
#region NameSpaces
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using EvviTo.Core;
using EvviTo.Controls.Common;
using System.Data;
using Newtonsoft.Json;
using Syncfusion.Data;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.UI.Xaml.Grid.Converter;
using System.Windows.Markup;
using GenerateUDIN;
using Syncfusion.Pdf;
using Syncfusion.Pdf.Graphics;
using Syncfusion.Pdf.Grid;
#endregion
namespace EvviTo.Controls.GSTR
{
    public partial class GSTR1AUpload : ApiUCBase
    {
        #region Properties
        public async Task ValidateSupecoaPayTaxSec9Of5()
        {
            try
            {
                // Awaiting here returns control to the caller before any row is touched.
                await Task.Delay(100);

                bool blnValid = true;
                // If DataSource or the list is null, cp is 0 and the whole validation block is
                // skipped.
                int cp = DataSource?.SupEcoASec9Of5Detail?.Count ?? 0;
                int CurrentRecord = 0;
                string Cell;

                tabSupecoAPayTaxSec9Of5.Foreground = Brushes.Black;
                // Grouping left from an earlier run is removed so an all-valid run ends ungrouped.
                if (sfSupEcoASec9Of5.GroupColumnDescriptions != null
                    && sfSupEcoASec9Of5.GroupColumnDescriptions.Count > 0)
                {
                    sfSupEcoASec9Of5.GroupColumnDescriptions.Clear();
                }

                if (cp > 0)
                {
                    // Rows with ctlUploadFlag "U" are skipped and keep their existing flags and
                    // messages.
                    foreach (var o in DataSource?.SupEcoASec9Of5Detail.Where(x => x.ctlUploadFlag != "U"))
                    {
                        Cell = "";
                        CurrentRecord++;
                        if (o.ETINValidationFlag != 1)
                        {
                            o.ETINValidationFlag = 0;
                        }
                        o.CGSTAmtValidationFlag = 0;
                        o.IGSTAmtValidationFlag = 0;
                        o.InvCessAmtValidationFlag = 0;
                        o.SGSTAmtValidationFlag = 0;
                        o.SupplierValValidationFlag = 0;
                        o.ErrorMessage = "";
                        o.ctlUploadFlag = "";
                        if (DataSource.ViewMode.Contains("Save"))
                        {
                            o.ActionFlag = "";
                        }

                        #region ETIN   
                        if (!string.IsNullOrEmpty(o.ETIN))
                        {
                            // If ETIN equals GSTIN, the flag becomes 2, so the check-digit test
                            // still runs. If that test passes, the flag becomes 1 but
                            // ctlUploadFlag stays "V". If it fails, Cell is replaced by the
                            // invalid-GSTIN message.
                            if (o.ETIN == GSTIN)
                            {
                                o.ETINValidationFlag = 2;
                                o.ctlUploadFlag = "V";
                                Cell = "Ecom Operator GSTIN can not be same as Supplier GSTIN. ";
                            }
                            if (o.ETINValidationFlag != 1)
                            {
                                if (GSTINValidator.validGstinWithCheckDigit(o.ETIN.ToString().Trim()))
                                    o.ETINValidationFlag = 1;
                                else
                                {
                                    o.ctlUploadFlag = "V";
                                    o.ETINValidationFlag = 2;
                                    Cell = "Invalid GSTIN. ";
                                }
                            }
                        }
                        else
                        {
                            o.ctlUploadFlag = "V";
                            o.ETINValidationFlag = 2;
                            Cell = "Invalid GSTIN. ";
                        }
                        #endregion

                        #region Amt
                        // At this point Cell holds only the GSTIN message, so each GSTIN error is
                        // recorded once, before the amount check.
                        if (o.ctlUploadFlag == "V")
                        {
                            o.ErrorMessage += Cell;
                            blnValid = false;
                            this.AddErrorToValidationErrorList("SupEcoASec9Of5Detail", o.ETIN, "", "", Cell);
                        }

                        // A null row or value counts as 0. Only negative values fail, and a value
                        // of 0 passes.
                        if ((o?.SupplierVal ?? 0d) < 0d)
                        {
                            blnValid = false;
                            o.ctlUploadFlag = "V";
                            o.SupplierValValidationFlag = 2;
                            Cell = "Invalid Supplier Value. It must be greater than 0. ";
                            o.ErrorMessage += Cell;
                            this.AddErrorToValidationErrorList("SupEcoASec9Of5Detail", o.ETIN, "", "", Cell);
                        }
                        #endregion
                        //Status update after every 100 record
                        if (CurrentRecord % 100 == 0)
                        {
                            // Progress is reported at rows 100, 200 and so on. The short delay
                            // lets the panel show the new text.
                            this.ProgressPanel.progressText = "Validating SupEcoASec9Of5Detail... " + CurrentRecord.ToString() + " Done.";
                            await Task.Delay(50);
                        }

                    }
                    if (!blnValid)
                    {
                        TabSUPECOorSUBECOA.Foreground = Brushes.Red;
                        TabSUPECOA.Foreground = Brushes.Red;
                        tabSupecoAPayTaxSec9Of5.Foreground = Brushes.Red;
                        sfSupEcoASec9Of5.ShowGroupDropArea = true;
                        sfSupEcoASec9Of5.AutoExpandGroups = false;
                        sfSupEcoASec9Of5.GroupColumnDescriptions.Clear();
                        sfSupEcoASec9Of5.GroupColumnDescriptions.Add(new GroupColumnDescription()
                        {
                            ColumnName = "ctlUploadFlag",
                        });
                        Syncfusion.Data.Group lastGroup = null;
                        // This expands only the last group in the view. The other groups stay
                        // collapsed because AutoExpandGroups is false.
                        lastGroup = sfSupEcoASec9Of5.View.Groups[sfSupEcoASec9Of5.View.Groups.Count - 1] as Syncfusion.Data.Group;
                        sfSupEcoASec9Of5.ExpandGroup(lastGroup);
                        return;
                    }
                    tabSupecoAPayTaxSec9Of5.Foreground = Brushes.Black;
                    sfSupEcoASec9Of5.GroupColumnDescriptions.Clear();
                }
            }
            catch (Exception ex)
            {
                // The task completes normally after a logged error, so callers cannot tell from
                // the task that validation stopped.
                Logger.DBError(ex, ProgressPanel);
            }
        }
        #endregion
    }
}
