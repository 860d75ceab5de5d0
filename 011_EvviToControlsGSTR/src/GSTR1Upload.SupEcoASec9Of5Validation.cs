/*
 * Validates each row of the SupEcoASec9Of5 detail list on the GSTR-1 upload screen that is not
 * flagged "U", checking the e-commerce operator GSTIN and the supplier value. Each failure is
 * written into the row's validation flags and ErrorMessage and also passed to
 * AddErrorToValidationErrorList. Once all rows are checked, failures turn the related tabs red and
 * group the grid by ctlUploadFlag so the failing rows stand apart. Exceptions are caught and
 * logged rather than passed to the caller.
 */
using GenerateUDIN;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Syncfusion.Data.Extensions;
using Syncfusion.DocIO.DLS;
using Syncfusion.Pdf;
using Syncfusion.Pdf.Grid;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.Windows.Tools.Controls;
using Syncfusion.XlsIO;
using System;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using EvviTo.API;
using EvviTo.Core;
using static EvviTo.Core.Gstr1;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR1Upload.xaml
    /// </summary>
    public partial class GSTR1Upload : ApiUCBase
    {
        #region Validation

        #region supecoAPayTaxSec9Of5

        public async Task ValidateSupecoaPayTaxSec9Of5()
        {
            try
            {
                // Awaiting a short delay before the loop lets the UI thread handle pending work
                // before validation starts.
                await Task.Delay(100);
                bool blnValid = true;
                // Evaluates to 0 when DataSource or the list is null, and then only the grouping
                // reset below runs.
                int cp = DataSource?.SupEcoASec9Of5Detail?.Count ?? 0;
                int CurrentRecord = 0;
                tabSupecoAPayTaxSec9Of5.Foreground = Brushes.Black;
               
                // Clears grouping from an earlier run so the grid starts ungrouped each time.
                if (sfSupEcoASec9Of5.GroupColumnDescriptions != null && sfSupEcoASec9Of5.GroupColumnDescriptions.Count > 0)
                {
                    sfSupEcoASec9Of5.GroupColumnDescriptions.Clear();
                }
                if (cp > 0)
                {
                    foreach (var item in DataSource?.SupEcoASec9Of5Detail?.Where(x => x.ctlUploadFlag != "U")!)
                    {
                        var strValidationErrorMsg = "";
                        CurrentRecord++;
                        // A flag of 1 is kept, so a GSTIN that already passed the check-digit test
                        // is not tested again; any other value is reset to 0.
                        if (item.ETINValidationFlag != 1)
                        {
                            item.ETINValidationFlag = 0;
                        }
                        item.CGSTAmtValidationFlag = 0;
                        item.IGSTAmtValidationFlag = 0;
                        item.InvCessAmtValidationFlag = 0;
                        item.SGSTAmtValidationFlag = 0;
                        item.SupplierValValidationFlag = 0;
                        item.ErrorMessage = "";
                        item.ctlUploadFlag = "";

                        // In a Save view mode the row's ActionFlag is also cleared.
                        if (DataSource.ViewMode.Contains("Save"))
                        {
                            item.ActionFlag = "";
                        }

                        #region ETIN

                        if (!string.IsNullOrEmpty(item.ETIN!))
                        {
                            // Matching the screen's own GSTIN marks the row invalid; the
                            // check-digit test below still runs because the flag is now 2, not 1.
                            if (item.ETIN == GSTIN)
                            {
                                item.ETINValidationFlag = 2;
                                item.ctlUploadFlag = "V";
                                strValidationErrorMsg = "Ecom Operator GSTIN can not be same as Supplier GSTIN. ";
                            }
                            if (item.ETINValidationFlag != 1)
                            {
                                if (GSTINValidator.validGstinWithCheckDigit(item.ETIN!.ToString().Trim()) == true)
                                {
                                    item.ETINValidationFlag = 1;
                                }
                                else
                                {
                                    item.ctlUploadFlag = "V";
                                    item.ETINValidationFlag = 2;
                                    strValidationErrorMsg = "Invalid GSTIN. ";
                                }
                            }
                        }
                        else
                        {
                            item.ctlUploadFlag = "V";
                            item.ETINValidationFlag = 2;
                            strValidationErrorMsg = "Invalid GSTIN. ";
                        }

                        // Only the message held in strValidationErrorMsg at this point is
                        // recorded, so the error list gets one entry per failing row for this
                        // section, keyed by ETIN.
                        if (item.ctlUploadFlag == "V")
                        {
                            item.ErrorMessage = item.ErrorMessage + strValidationErrorMsg;
                            blnValid = false;
                            AddErrorToValidationErrorList("SupEcoASec9Of5Detail", item.ETIN!, "", "", strValidationErrorMsg);
                        }
                        #endregion

                        #region Supplier Value              
                        // Only negative values are rejected; zero passes.
                        if (item?.SupplierVal < 0)
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.SupplierValValidationFlag = 2;
                            // The message variable is overwritten, so the list entry holds only
                            // this message while ErrorMessage accumulates. A row with a bad GSTIN
                            // and a value of -5 ends with both messages in ErrorMessage and two
                            // list entries.
                            strValidationErrorMsg = "Invalid Supplier Value. It must be greater than 0. ";
                            item.ErrorMessage = item.ErrorMessage + strValidationErrorMsg;
                            AddErrorToValidationErrorList("SupEcoASec9Of5Detail", item.ETIN!, "", "", strValidationErrorMsg);
                        }

                        #endregion

                        // Every 100th row updates the progress text and yields 50 ms; with 250
                        // rows, updates appear at 100 and 200.
                        if (CurrentRecord % 100 == 0)
                        {
                            ProgressPanel.progressText = "Validating SupEcoASec9Of5Detail... " + CurrentRecord.ToString() + " Done.";
                            await Task.Delay(50);
                        }
                    }
                    // blnValid is false if any checked row failed either check.
                    if (blnValid == false)
                    {
                        TabSUPECOorSUBECOA.Foreground = Brushes.Red;
                        TabSUPECOA.Foreground = Brushes.Red;
                        tabSupecoAPayTaxSec9Of5.Foreground = Brushes.Red;
                        
                        sfSupEcoASec9Of5.ShowGroupDropArea = true;
                        sfSupEcoASec9Of5.AutoExpandGroups = false;
                        sfSupEcoASec9Of5.GroupColumnDescriptions.Clear();
                        // Grouping on ctlUploadFlag separates rows marked "V" from rows left with
                        // an empty flag.
                        sfSupEcoASec9Of5.GroupColumnDescriptions.Add(new GroupColumnDescription { ColumnName = "ctlUploadFlag" });
                        Syncfusion.Data.Group group = null;
                        // Takes the last group in the view and expands it; with AutoExpandGroups
                        // off, the other groups stay collapsed.
                        group = sfSupEcoASec9Of5.View.Groups[sfSupEcoASec9Of5.View.Groups.Count - 1] as Syncfusion.Data.Group;
                        sfSupEcoASec9Of5.ExpandGroup(group);
                    }
                    else
                    {
                        // When every checked row passes, the tab goes back to black and the
                        // grouping is removed.
                        tabSupecoAPayTaxSec9Of5.Foreground = Brushes.Black;
                        sfSupEcoASec9Of5.GroupColumnDescriptions.Clear();
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is logged with the progress panel and not rethrown, so the
                // awaiting caller sees a normal completion.
                Logger.DBError(ex, ProgressPanel);
            }
        }
        #endregion

        #endregion
    }
}
