/*
 * Matches GSTR-2 reconciliation rows, sets default action flags, groups the grids, deletes rows,
 * imports GSTR-2 JSON files and deletes saved purchase-register entries for the GSTR2Upload
 * control. The two Mark...MismatchFlag methods walk the APData rows, find a PRData row with the
 * same Rate, copy missing ITC values across and set a MismatchFlag field to 1 for each field that
 * differs, returning true only when nothing differed. AcceptReconciliationData fills empty
 * ActionFlag values on the B2B and credit/debit collections of DataSource. The JSON import removes
 * the stored Gstr2 rows for the current client, filing period and view mode, puts data taken from
 * the file in their place, and saves it through SaveGSTR2Data. Exceptions inside each method's try
 * block are reported through the status bar, Logger or ProgressPanel and are not rethrown.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.Entity;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Newtonsoft.Json;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.UI.Xaml.ScrollAxis;
using Syncfusion.Windows.Tools.Controls;
using EvviTo.Core;
using EvviTo.Controls.Common;
using EvviTo.JsonModels;
using Syncfusion.XlsIO;
using EvviTo.API;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR2Upload : ApiUCBase
    {
        /// <summary>
        /// Returns true only if every APData row found a PRData row with the same Rate and none of
        /// the compared fields differed; it returns false when either list is null, on any
        /// difference, or on an exception. Flags are only ever set to 1 here, so a flag left from
        /// an earlier call stays set. Example: APData rows at rates 5 and 18 and a PRData row only
        /// at 18 give the rate-5 row all fifteen flags and a result of false.
        /// </summary>
        public bool MarkB2BMismatchFlag(GSTR2B2BReconciliation APData, GSTR2B2BReconciliation PRData)
        {
            // Cleared first so the status bar shows only an error from this run.
            MsgStatusBar.Text = "";

            try
            {
                // The combo box is set once per row, so its final enabled state follows the
                // CheckSum of the last APData row. An empty list leaves it unchanged.
                if (APData.b2bReconsile != null)
                {
                    foreach (GSTR2B2BReconcile B2BB2B in APData.b2bReconsile)
                    {
                        if (!string.IsNullOrEmpty(B2BB2B.CheckSum))
                        {
                            cboB2BAction.IsEnabled = true;
                        }
                        else
                        {
                            cboB2BAction.IsEnabled = false;
                        }
                    }
                }
                // This check runs after the combo box update, so that update still happens when
                // the PRData list is null.
                if (APData.b2bReconsile == null || PRData.b2bReconsile == null)
                {
                    return false;
                }

                // Starts as true and is only ever cleared, so a single mismatch anywhere makes the
                // whole result false.
                bool flag = true;
                foreach (GSTR2B2BReconcile APDataItem in APData.b2bReconsile)
                {
                    // Rows are paired by Rate alone. When no PRData row has that rate, every flag
                    // on the APData row is raised, including the ITC flags that the matched branch
                    // below never compares.
                    if (PRData.b2bReconsile.Where(x => x.Rate == APDataItem.Rate).Count() == 0)
                    {
                        flag = false;
                        APDataItem.InvoiceDateMismatchFlag = 1;
                        APDataItem.InvoiceValueMismatchFlag = 1;
                        APDataItem.POSMismatchFlag = 1;
                        APDataItem.ReverseChargeMismatchFlag = 1;
                        APDataItem.RateMismatchFlag = 1;
                        APDataItem.TaxableValueMismatchFlag = 1;
                        APDataItem.IGSTAmtMismatchFlag = 1;
                        APDataItem.CGSTAmtMismatchFlag = 1;
                        APDataItem.SGSTAmtMismatchFlag = 1;
                        APDataItem.InvCessAmtMismatchFlag = 1;
                        APDataItem.ITCEligibilityTypeMismatchFlag = 1;
                        APDataItem.TotalITCAvailableIGSTMismatchFlag = 1;
                        APDataItem.TotalITCAvailableCGSTMismatchFlag = 1;
                        APDataItem.TotalITCAvailableSGSTMismatchFlag = 1;
                        APDataItem.TotalITCAvailableCessMismatchFlag = 1;
                    }
                    else
                    {
                        // When several PRData rows share the rate, the first one in list order is
                        // used for all comparisons.
                        var PRDataItem = PRData.b2bReconsile.Where(x => x.Rate == APDataItem.Rate).FirstOrDefault();

                        // Missing ITC values on the APData row are copied from the paired PRData
                        // row. In this method those fields are filled but never compared
                        // afterwards.
                        if (APDataItem.ITCEligibilityType == null)
                        {
                            APDataItem.ITCEligibilityType = PRDataItem.ITCEligibilityType;
                        }

                        if (!APDataItem.TotalITCAvailableCess.HasValue)
                        {
                            APDataItem.TotalITCAvailableCess = PRDataItem.TotalITCAvailableCess;
                        }

                        if (!APDataItem.TotalITCAvailableCGST.HasValue)
                        {
                            APDataItem.TotalITCAvailableCGST = PRDataItem.TotalITCAvailableCGST;
                        }

                        if (!APDataItem.TotalITCAvailableIGST.HasValue)
                        {
                            APDataItem.TotalITCAvailableIGST = PRDataItem.TotalITCAvailableIGST;
                        }

                        if (!APDataItem.TotalITCAvailableSGST.HasValue)
                        {
                            APDataItem.TotalITCAvailableSGST = PRDataItem.TotalITCAvailableSGST;
                        }

                        // Each check is independent, so one row can collect several flags while
                        // the loop goes on to the remaining rows.
                        if (APDataItem.InvoiceDate != PRDataItem.InvoiceDate)
                        {
                            flag = false;
                            APDataItem.InvoiceDateMismatchFlag = 1;
                        }

                        if (APDataItem.InvoiceValue != PRDataItem.InvoiceValue)
                        {
                            flag = false;
                            APDataItem.InvoiceValueMismatchFlag = 1;
                        }

                        if (APDataItem.POS != PRDataItem.POS)
                        {
                            flag = false;
                            APDataItem.POSMismatchFlag = 1;
                        }

                        if (APDataItem.ReverseCharge != PRDataItem.ReverseCharge)
                        {
                            flag = false;
                            APDataItem.ReverseChargeMismatchFlag = 1;
                        }
                        if (APDataItem.Rate != PRDataItem.Rate)
                        {
                            flag = false;
                            APDataItem.RateMismatchFlag = 1;
                        }
                        if (APDataItem.TaxableValue != PRDataItem.TaxableValue)
                        {
                            flag = false;
                            APDataItem.TaxableValueMismatchFlag = 1;
                        }

                        if (APDataItem.IGSTAmt != PRDataItem.IGSTAmt)
                        {
                            flag = false;
                            APDataItem.IGSTAmtMismatchFlag = 1;
                        }
                        if (APDataItem.CGSTAmt != PRDataItem.CGSTAmt)
                        {
                            flag = false;
                            APDataItem.CGSTAmtMismatchFlag = 1;
                        }
                        if (APDataItem.SGSTAmt != PRDataItem.SGSTAmt)
                        {
                            flag = false;
                            APDataItem.SGSTAmtMismatchFlag = 1;
                        }
                        if (APDataItem.InvCessAmt != PRDataItem.InvCessAmt)
                        {
                            flag = false;
                            APDataItem.InvCessAmtMismatchFlag = 1;
                        }
                    }
                }
                return flag;
            }
            catch (Exception ex)
            {
                // An exception is shown in the status bar and reported as a mismatch by returning
                // false.
                MsgStatusBar.Text = Logger.ErrorMsg(ex);
                return false;
            }
        }
        /// <summary>
        /// Uses the same Rate pairing as the B2B version, but for credit/debit note rows and with
        /// seventeen flags. Unlike the B2B version, it also compares ITC eligibility and the four
        /// ITC totals after filling them. A value copied in therefore matches, and only values
        /// present on both sides can raise those flags.
        /// </summary>
        public bool MarkCDNMismatchFlag(GSTR2CDNReconciliation APData, GSTR2CDNReconciliation PRData)
        {
            MsgStatusBar.Text = "";

            try
            {
                // As in the B2B method, the combo box ends up following the last row's CheckSum.
                // For matched rows this is set again inside the main loop.
                if (APData.cdnReconsile != null)
                {
                    foreach (GSTR2CDNReconcile APB2BCRec in APData.cdnReconsile)
                    {
                        if (!string.IsNullOrEmpty(APB2BCRec.CheckSum))
                        {
                            cboCDNActionFlag.IsEnabled = true;
                        }
                        else
                        {
                            cboCDNActionFlag.IsEnabled = false;
                        }
                    }
                }
                // Placed after the combo box pass, so a null PRData list still updates the combo
                // box before returning false.
                if (APData.cdnReconsile == null || PRData.cdnReconsile == null)
                {
                    return false;
                }

                bool flag = true;
                foreach (GSTR2CDNReconcile APDataItem in APData.cdnReconsile)
                {
                    // Example: an APData note at rate 12, with PRData notes only at 5 and 18, gets
                    // all seventeen flags, and the method returns false.
                    if (PRData.cdnReconsile.Where(x => x.Rate == APDataItem.Rate).Count() == 0)
                    {
                        flag = false;
                        APDataItem.NoteDateMismatchFlag = 1;
                        APDataItem.ReasonMismatchFlag = 1;
                        APDataItem.PreGSTRegimeMismatchFlag = 1;
                        APDataItem.InvoiceNumMismatchFlag = 1;
                        APDataItem.InvoiceDateMismatchFlag = 1;
                        APDataItem.NoteValueMismatchFlag = 1;
                        APDataItem.RateMismatchFlag = 1;
                        APDataItem.TaxableValueMismatchFlag = 1;
                        APDataItem.IGSTAmtMismatchFlag = 1;
                        APDataItem.CGSTAmtMismatchFlag = 1;
                        APDataItem.SGSTAmtMismatchFlag = 1;
                        APDataItem.InvCessAmtMismatchFlag = 1;
                        APDataItem.ITCEligibilityTypeMismatchFlag = 1;
                        APDataItem.TotalITCAvailableIGSTMismatchFlag = 1;
                        APDataItem.TotalITCAvailableCGSTMismatchFlag = 1;
                        APDataItem.TotalITCAvailableSGSTMismatchFlag = 1;
                        APDataItem.TotalITCAvailableCessMismatchFlag = 1;
                    }
                    else
                    {
                        // The first PRData note with the same rate is the one compared against.
                        var PRDataItem = PRData.cdnReconsile.Where(x => x.Rate == APDataItem.Rate).FirstOrDefault();
                        if (APDataItem.ITCEligibilityType == null)
                        {
                            APDataItem.ITCEligibilityType = PRDataItem.ITCEligibilityType;
                        }

                        if (!APDataItem.TotalITCAvailableCess.HasValue)
                        {
                            APDataItem.TotalITCAvailableCess = PRDataItem.TotalITCAvailableCess;
                        }

                        if (!APDataItem.TotalITCAvailableCGST.HasValue)
                        {
                            APDataItem.TotalITCAvailableCGST = PRDataItem.TotalITCAvailableCGST;
                        }

                        if (!APDataItem.TotalITCAvailableIGST.HasValue)
                        {
                            APDataItem.TotalITCAvailableIGST = PRDataItem.TotalITCAvailableIGST;
                        }

                        if (!APDataItem.TotalITCAvailableSGST.HasValue)
                        {
                            APDataItem.TotalITCAvailableSGST = PRDataItem.TotalITCAvailableSGST;
                        }
                        // Runs only for matched rows, so after the loop the combo box follows the
                        // CheckSum of the last matched row and overrides the earlier pass. If no
                        // row matched, the earlier pass's result stands.
                        if (!string.IsNullOrEmpty(APDataItem.CheckSum))
                        {
                            cboCDNActionFlag.IsEnabled = true;
                        }
                        else
                        {
                            cboCDNActionFlag.IsEnabled = false;
                        }

                        if (APDataItem.NoteDate != PRDataItem.NoteDate)
                        {
                            flag = false;
                            APDataItem.NoteDateMismatchFlag = 1;
                        }

                        if (APDataItem.Reason != PRDataItem.Reason)
                        {
                            flag = false;
                            APDataItem.ReasonMismatchFlag = 1;
                        }
                        if (APDataItem.PreGSTRegime != PRDataItem.PreGSTRegime)
                        {
                            flag = false;
                            APDataItem.PreGSTRegimeMismatchFlag = 1;
                        }
                        if (APDataItem.InvoiceNum != PRDataItem.InvoiceNum)
                        {
                            flag = false;
                            APDataItem.InvoiceNumMismatchFlag = 1;
                        }

                        if (APDataItem.InvoiceDate != PRDataItem.InvoiceDate)
                        {
                            flag = false;
                            APDataItem.InvoiceDateMismatchFlag = 1;
                        }

                        if (APDataItem.NoteValue != PRDataItem.NoteValue)
                        {
                            flag = false;
                            APDataItem.NoteValueMismatchFlag = 1;
                        }

                        if (APDataItem.Rate != PRDataItem.Rate)
                        {
                            flag = false;
                            APDataItem.RateMismatchFlag = 1;
                        }
                        if (APDataItem.TaxableValue != PRDataItem.TaxableValue)
                        {
                            flag = false;
                            APDataItem.TaxableValueMismatchFlag = 1;
                        }

                        if (APDataItem.IGSTAmt != PRDataItem.IGSTAmt)
                        {
                            flag = false;
                            APDataItem.IGSTAmtMismatchFlag = 1;
                        }
                        if (APDataItem.CGSTAmt != PRDataItem.CGSTAmt)
                        {
                            flag = false;
                            APDataItem.CGSTAmtMismatchFlag = 1;
                        }
                        if (APDataItem.SGSTAmt != PRDataItem.SGSTAmt)
                        {
                            flag = false;
                            APDataItem.SGSTAmtMismatchFlag = 1;
                        }
                        if (APDataItem.InvCessAmt != PRDataItem.InvCessAmt)
                        {
                            flag = false;
                            APDataItem.InvCessAmtMismatchFlag = 1;
                        }
                        // These comparisons come after the fill-in above, so a value copied from
                        // PRData always equals it here.
                        if (APDataItem.ITCEligibilityType != PRDataItem.ITCEligibilityType)
                        {
                            flag = false;
                            APDataItem.ITCEligibilityTypeMismatchFlag = 1;
                        }

                        if (APDataItem.TotalITCAvailableIGST != PRDataItem.TotalITCAvailableIGST)
                        {
                            flag = false;
                            APDataItem.TotalITCAvailableIGSTMismatchFlag = 1;
                        }
                        if (APDataItem.TotalITCAvailableCGST != PRDataItem.TotalITCAvailableCGST)
                        {
                            flag = false;
                            APDataItem.TotalITCAvailableCGSTMismatchFlag = 1;
                        }
                        if (APDataItem.TotalITCAvailableSGST != PRDataItem.TotalITCAvailableSGST)
                        {
                            flag = false;
                            APDataItem.TotalITCAvailableSGSTMismatchFlag = 1;
                        }
                        if (APDataItem.TotalITCAvailableCess != PRDataItem.TotalITCAvailableCess)
                        {
                            flag = false;
                            APDataItem.TotalITCAvailableCessMismatchFlag = 1;
                        }
                    }
                }
                return flag;
            }
            catch (Exception ex)
            {
                // An exception is shown in the status bar and reported as a mismatch.
                MsgStatusBar.Text = Logger.ErrorMsg(ex);
                return false;
            }
        }

        /// <summary>
        /// Fills empty ActionFlag values only if the user answers Yes; No leaves everything
        /// unchanged. A ReconcilationFlag of 4 gives "U" and any other value gives "A". Rows that
        /// already have a flag keep it. Example: three invoices with flags null, "" and "D" and
        /// ReconcilationFlag 4, 1 and 4 end up as "U", "A" and "D".
        /// </summary>
        public async Task AcceptReconciliationData()
        {
            try
            {
                // Hands control back to the caller before the modal dialog opens, so the returned
                // task is not already complete when the method returns.
                await Task.Delay(10);

                if (System.Windows.MessageBox.Show("Set Default Action Flag for Invoices in Reconciled Data in case Action Flag not set, before Finalizing Reconcillation Changes for Upload? Select 'No' to Ignore Invoices from Finalization.", "Auto Finalize missing Flag Invoices?", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                {
                    foreach (Gstr2.B2BInv Invb2b in DataSource.B2BInvs)
                    {
                        // Null and empty strings are both treated as an unset flag.
                        if (Invb2b.ActionFlag == null || Invb2b.ActionFlag == "")
                        {
                            if (Invb2b.ReconcilationFlag == 4)
                            {
                                Invb2b.ActionFlag = "U";
                            }
                            else
                            {
                                Invb2b.ActionFlag = "A";
                            }
                        }
                    }
                    // Applies the same defaulting rule to the credit/debit note collection.
                    foreach (Gstr2.CreditDebit Invb2b in DataSource.CreditDebits)
                    {
                        if (Invb2b.ActionFlag == null || Invb2b.ActionFlag == "")
                        {
                            if (Invb2b.ReconcilationFlag == 4)
                            {
                                Invb2b.ActionFlag = "U";
                            }
                            else
                            {
                                Invb2b.ActionFlag = "A";
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged together with ProgressPanel instead of the status bar.
                Logger.DBError(ex, ProgressPanel);
            }
        }
        /// <summary>
        /// In reconciliation mode, both grids are grouped by ReconcilationFlag. Existing grouping
        /// is cleared first so repeated calls do not stack duplicate descriptions. Otherwise
        /// grouping is removed, but ShowGroupDropArea keeps whatever value it had.
        /// </summary>
        private void AssignGroupFilter()
        {
            try
            {
                if (IsReconcilationMode)
                {
                    sfb2binv.ShowGroupDropArea = true;
                    sfb2binv.GroupColumnDescriptions.Clear();
                    sfb2binv.GroupColumnDescriptions.Add(new GroupColumnDescription { ColumnName = "ReconcilationFlag" });

                    sfcdn.ShowGroupDropArea = true;
                    sfcdn.GroupColumnDescriptions.Clear();
                    sfcdn.GroupColumnDescriptions.Add(new GroupColumnDescription { ColumnName = "ReconcilationFlag" });
                }
                else
                {
                    sfb2binv.GroupColumnDescriptions.Clear();

                    sfcdn.GroupColumnDescriptions.Clear();
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Context-menu handler that removes the selected rows from the grid's ItemsSource. It does
        /// nothing unless it receives a GridRecordContextMenuInfo, and it treats the source as an
        /// ObservableCollection of B2BInv.
        /// </summary>
        static void OnDeleteClicked(object obj)
        {
            try
            {
                if (obj is GridRecordContextMenuInfo)
                {
                    SfDataGrid sfgrid = (obj as GridRecordContextMenuInfo).DataGrid;
                    // The count is read once, and each pass removes the row at index 0 of the
                    // selection. The loop therefore depends on each removal taking that row out of
                    // SelectedRows.
                    int count = sfgrid.SelectionController.SelectedRows.Count();
                    for (int i = 0; i < count; i++)
                    {
                        var removeRow = sfgrid.SelectionController.SelectedRows[0].RowData as Gstr2.B2BInv;
                        (sfgrid.ItemsSource as ObservableCollection<Gstr2.B2BInv>).Remove(removeRow);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        /// <summary>
        /// Replaces the stored GSTR-2 data for the current TaxPayerID, FilingPeriod and ViewMode
        /// with the contents of a chosen JSON file. Before anything is deleted, the file must pass
        /// the return-status, GSTIN and filing-period checks. A success message appears only when
        /// the save leaves the entry in a state other than Added.
        /// </summary>
        private async void btnImportJson_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Import is blocked once ReturnStatus contains either phrase. A null ReturnStatus
                // lets the import continue.
                if ((ReturnStatus?.Contains("Return Filed") ?? false) || (ReturnStatus?.Contains("Submitted") ?? false))
                {
                    MessageBox.Show("This action not allowed as your Return Status is " + (ReturnStatus ?? ""));
                    return;
                }

                // Section names passed to SetUploadFlag once the new data has become DataSource.
                var lstImportJsonUloadFlag = new List<string> { "B2B", "B2BUR", "IMPG", "IMPS", "CDN", "CDNUR", "Nil_Supplies", "Advance Tax Paid", "Advance Adjusted", "HSN Summary", "ITC Reversal" };
                System.Windows.Forms.OpenFileDialog ofd = new System.Windows.Forms.OpenFileDialog();
                ofd.Filter = "Json File(*.json) | *.json";
                ofd.Title = "Select Downloaded Json File of GSTR-2A";
                // Cancelling the dialog ends the handler with nothing changed.
                if (ofd.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
                {
                    return;
                }

                // Deserialization uses APITools.jsonSettings, and a malformed file throws into the
                // catch at the end.
                var gstr2Json = JsonConvert.DeserializeObject<Gstr2Json>(File.ReadAllText(ofd.FileName), APITools.jsonSettings);

                // A null result or missing gstin is compared as an empty string, so such a file is
                // rejected unless GSTIN is itself empty.
                if ((gstr2Json?.gstin ?? "") != GSTIN)
                {
                    MessageBox.Show("GSTIN present in Json file not match with TaxPayer GSTIN.");
                    return;
                }
                if ((gstr2Json?.fp ?? "") != FilingPeriod)
                {
                    MessageBox.Show("Filing Period present in Json file not match with TaxPayer Filing Period.");
                    return;
                }
                // The new Gstr2 carries the control's own keys, not values read from the file. The
                // two checks above make the file agree with them.
                var dsGetGstr2 = new Gstr2()
                {
                    FilingPeriod = this.FilingPeriod,
                    GSTIN = this.GSTIN,
                    ViewMode = ViewMode,
                    ClientId = this.TaxPayerID,
                };
                if (gstr2Json != null)
                {
                    // Each GSTR2Tools extractor receives the parsed JSON and the new Gstr2 in
                    // turn. All of them run before anything in the database is touched.
                    GSTR2Tools.ExtractB2BFromJSon(gstr2Json, dsGetGstr2);
                    GSTR2Tools.ExtractB2BAFromJSon(gstr2Json, dsGetGstr2);
                    GSTR2Tools.ExtractB2BURFromJSon(gstr2Json, dsGetGstr2);
                    GSTR2Tools.ExtractIMPGFromJSon(gstr2Json, dsGetGstr2);
                    GSTR2Tools.ExtractIMPGNewFromJSon(gstr2Json, dsGetGstr2);
                    GSTR2Tools.ExtractIMPGSezFromJSon(gstr2Json, dsGetGstr2);
                    GSTR2Tools.ExtractIMPSFromJSon(gstr2Json, dsGetGstr2);
                    GSTR2Tools.ExtractCDNFromJSon(gstr2Json, dsGetGstr2);
                    GSTR2Tools.ExtractCDNAFromJSon(gstr2Json, dsGetGstr2);
                    GSTR2Tools.ExtractCDNURFromJSon(gstr2Json, dsGetGstr2);
                    GSTR2Tools.ExtractNilFromJSon(gstr2Json, dsGetGstr2);
                    GSTR2Tools.ExtractATFromJSon(gstr2Json, dsGetGstr2);
                    GSTR2Tools.ExtractTXPDFromJSon(gstr2Json, dsGetGstr2);
                    GSTR2Tools.ExtractITCReversalFromJSon(gstr2Json, dsGetGstr2);
                    GSTR2Tools.ExtractECOMFromJSon(gstr2Json, dsGetGstr2);
                    GSTR2Tools.ExtractECOMAFromJSon(gstr2Json, dsGetGstr2);

                    /*Delete Gstr2 and Corresponding Datas*/
                    var gstr2smry = await DatabaseContext.dbGstr2.Where(s => s.ClientId == TaxPayerID && s.FilingPeriod == FilingPeriod && s.ViewMode == ViewMode).ToListAsync();
                    // Remove only marks each row as deleted in the Entity Framework context.
                    // Nothing is written to the database until changes are saved.
                    if (gstr2smry != null)
                    {
                        foreach (Gstr2 Remgstr2 in gstr2smry)
                        {
                            DatabaseContext.dbGstr2.Remove(Remgstr2);
                        }
                    }

                    // Assigned first, because the Entry call below marks whatever DataSource holds
                    // at that moment as Added.
                    DataSource = dsGetGstr2;
                    await SetUploadFlag(lstImportJsonUloadFlag);

                    DatabaseContext.Entry(DataSource).State = EntityState.Added;
                    // If SaveGSTR2Data throws, SaveDataCompleted is not raised, and the catch
                    // below logs the error.
                    SaveDataBegin?.Invoke(this, null);
                    await SaveGSTR2Data();
                    SaveDataCompleted?.Invoke(this, null);
                    // An entry still marked Added after the save is taken as a save that did not
                    // go through, so the handler returns without the success message.
                    if (DatabaseContext.Entry(DataSource).State == System.Data.Entity.EntityState.Added)
                        return;
                    System.Windows.MessageBox.Show("Imported Successfully");
                }
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Deletes from the database every purchase-register B2B invoice that matches the
        /// reconciliation row bound to the clicked button. InvoiceNum and CTIN are compared
        /// ignoring case and surrounding spaces, and InvoiceType exactly, so " inv-7 " matches
        /// "INV-7". A null InvoiceNum or CTIN on either side throws inside the query and ends in
        /// the catch, which shows the error in the status bar.
        /// </summary>
        private async void DeleteB2BRecordInPurchaseRegister(object sender, RoutedEventArgs e)
        {
            MsgStatusBar.Text = "";
            try
            {
                Button chk = sender as Button;
                GSTR2B2BReconciliation PRRec = chk.DataContext as GSTR2B2BReconciliation;
                var overwriteb2b = DataSourcePurchaseRegister.B2BInvs.Where(x => x.InvoiceNum.ToUpper().Trim() == PRRec.InvoiceNum.ToUpper().Trim() && x.CTIN.ToUpper().Trim() == PRRec.CTIN.ToUpper().Trim() && x.InvoiceType == PRRec.InvoiceType).ToList();
                if (overwriteb2b != null)
                {
                    // The deletion is saved at once, and any other pending changes in the same
                    // context are saved with it.
                    DatabaseContext.dbGstr2B2BInv.RemoveRange(overwriteb2b);
                    await DatabaseContext.SaveChangesAsync();
                    System.Windows.MessageBox.Show("Invoice No. " + PRRec.InvoiceNum + " Deleted From Saved Data i.e. Purchase Register");
                }
            }

            catch (Exception ex)
            {
                MsgStatusBar.Text = Logger.ErrorMsg(ex);
            }
        }

        /// <summary>
        /// Works like the B2B delete, but matches credit/debit notes on NoteNum and CTIN ignoring
        /// case and surrounding spaces, with NoteType compared exactly. A null NoteNum or CTIN on
        /// either side throws and ends in the catch.
        /// </summary>
        private async void DeleteCDNRecordInPurchaseRegister(object sender, RoutedEventArgs e)
        {
            MsgStatusBar.Text = "";
            try
            {
                Button chk = sender as Button;
                GSTR2CDNReconciliation PRRec = chk.DataContext as GSTR2CDNReconciliation;
                var overwrite = DataSourcePurchaseRegister.CreditDebits.Where(x => x.NoteNum.ToUpper().Trim() == PRRec.NoteNum.ToUpper().Trim() && x.CTIN.ToUpper().Trim() == PRRec.CTIN.ToUpper().Trim() && x.NoteType == PRRec.NoteType).ToList();
                if (overwrite != null)
                {
                    // Saved immediately, and other pending changes in the shared context are
                    // written in the same call.
                    DatabaseContext.dbGstr2CDN.RemoveRange(overwrite);
                    await DatabaseContext.SaveChangesAsync();
                    System.Windows.MessageBox.Show("Note No. " + PRRec.NoteNum + " Deleted From Saved Data i.e. Purchase Register");
                }
            }

            catch (Exception ex)
            {
                MsgStatusBar.Text = Logger.ErrorMsg(ex);
            }
        }
    }
}
