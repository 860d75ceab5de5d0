/*
 * Handles the GSTR-2 reconciliation and upload screen: it copies reconciled B2B and CDN rows into
 * the purchase register, recalculates available ITC when a row's eligibility changes, triggers
 * mismatch searches, merges summary-grid cells and requests an EVC OTP. JSON generation is a
 * chain: btnGenerateGSTR2JSon_DropDownClosed checks the license, saves pending data, fills
 * lstGenerateSchedules from the checked schedules and sets _DataSource, then calls
 * GenerateGstr2Json. GenerateGstr2Json reads both of those fields, so they must be set before it
 * runs. The reconciliation methods read RecB2BInvAP or RecCdnInvAP, DataSource and
 * DataSourcePurchaseRegister, and write through the shared DatabaseContext.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Windows.Forms;

using Newtonsoft.Json;

using Syncfusion.Windows.Tools.Controls;
using Syncfusion.UI.Xaml.Grid;
using System.Data.Entity;

using EvviTo.API;
using EvviTo.Core;
using EvviTo.JsonModels;
using EvviTo.Controls.Common;
using System.Runtime.InteropServices;
using GenerateUDIN;
using System.Text;
using System.Threading.Tasks;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR2Upload.xaml
    /// </summary>
    public partial class GSTR2Upload : ApiUCBase
    {
        #region B2B Tab Events

        /// <summary>
        /// Matches rows on InvoiceNum and CTIN (trimmed, case-insensitive) plus an exact
        /// InvoiceType. Unless the row is marked "Not In Saved Data", existing purchase-register
        /// rows with that key are deleted first. Each DataSource row with the same key is then
        /// copied in, and the row is marked "Matched". A null RecB2BInvAP does nothing, and errors
        /// are shown in the status bar.
        /// </summary>
        private async Task ReconcilationSaveB2BRecInPurchaseRegister()
        {
            MsgStatusBar.Text = "";
            try
            {
                if(RecB2BInvAP != null)
                {
                    if(RecB2BInvAP.ReconcilationStatus != "Not In Saved Data")
                    {
                        // Both sides are upper-cased and trimmed, so " inv-1 " matches "INV-1". A
                        // null InvoiceNum or CTIN on any row throws here, and the catch below
                        // reports it.
                        List<Gstr2.B2BInv> forDelete = DataSourcePurchaseRegister.B2BInvs.Where(x => x.InvoiceNum.ToUpper().Trim() == RecB2BInvAP.InvoiceNum.ToUpper().Trim() && x.CTIN.ToUpper().Trim() == RecB2BInvAP.CTIN.ToUpper().Trim() && x.InvoiceType == RecB2BInvAP.InvoiceType).ToList();
                        DatabaseContext.dbGstr2B2BInv.RemoveRange(forDelete);
                        // The delete is committed before any add, so the rows are replaced rather
                        // than duplicated. If a later add fails, the deletion has already been
                        // committed.
                        await DatabaseContext.SaveChangesAsync();
                    }
                    List<Gstr2.B2BInv> forSave = DataSource.B2BInvs.Where(x => x.InvoiceNum.ToUpper().Trim() == RecB2BInvAP.InvoiceNum.ToUpper().Trim() && x.CTIN.ToUpper().Trim() == RecB2BInvAP.CTIN.ToUpper().Trim() && x.InvoiceType == RecB2BInvAP.InvoiceType).ToList();
                    foreach(Gstr2.B2BInv item in forSave)
                    {
                        // A new object is built instead of adding item, so the copy carries the
                        // purchase register's Gstr2Id while the DataSource row keeps its own. Any
                        // field later added to B2BInv must also be added here, or it will not be
                        // copied.
                        Gstr2.B2BInv b2b = new Gstr2.B2BInv()
                        {
                            ActionFlag = item.ActionFlag,
                            CGSTAmt = item.CGSTAmt,
                            CheckSum = item.CheckSum,
                            CounterPartyFilingStatus = item.CounterPartyFilingStatus,
                            CounterPartyFlag = item.CounterPartyFlag,
                            CTIN = item.CTIN,
                            ctlUploadFlag = item.ctlUploadFlag,
                            Gstr2Id = DataSourcePurchaseRegister.Gstr2Id,
                            IGSTAmt = item.IGSTAmt,
                            InvCessAmt = item.InvCessAmt,
                            InvoiceDate = item.InvoiceDate,
                            InvoiceNum = item.InvoiceNum,
                            InvoiceType = item.InvoiceType,
                            InvoiceValue = item.InvoiceValue,
                            ITCEligibilityType = item.ITCEligibilityType,
                            LineNo = item.LineNo,
                            OriginalPeriod = item.OriginalPeriod,
                            POS = item.POS,
                            Rate = item.Rate,
                            ReverseCharge = item.ReverseCharge,
                            SGSTAmt = item.SGSTAmt,
                            TaxableValue = item.TaxableValue,
                            TotalITCAvailableCess = item.TotalITCAvailableCess,
                            TotalITCAvailableCGST = item.TotalITCAvailableCGST,
                            TotalITCAvailableIGST = item.TotalITCAvailableIGST,
                            TotalITCAvailableSGST = item.TotalITCAvailableSGST,
                            UploadedBy = item.UploadedBy
                        };

                        DatabaseContext.dbGstr2B2BInv.Add(b2b);
                        // Each row is committed on its own. If the third of five rows fails, the
                        // first two stay saved and the status is not changed to "Matched".
                        await DatabaseContext.SaveChangesAsync();
                    }
                    // This runs only when every delete and add succeeded, because any exception
                    // jumps straight to the catch.
                    RecB2BInvAP.ReconcilationStatus = "Matched";
                }
            }
            catch (Exception ex)
            {
                MsgStatusBar.Text = Logger.ErrorMsg(ex);
            }
        }

        /// <summary>
        /// Credit/debit note version of the B2B method above. The key is NoteNum, CTIN and
        /// NoteType, with the same trim and case-insensitive comparison. It follows the same steps:
        /// delete unless "Not In Saved Data", copy each matching DataSource row under the purchase
        /// register's Gstr2Id, then mark "Matched".
        /// </summary>
        private async Task ReconcilationSaveCDNRecInPurchaseRegister()
        {
            MsgStatusBar.Text = "";
            try
            {
                if (RecCdnInvAP != null)
                {
                    if (RecCdnInvAP.ReconcilationStatus != "Not In Saved Data")
                    {
                        List<Gstr2.CreditDebit> forDelete = DataSourcePurchaseRegister.CreditDebits.Where(x => x.NoteNum.ToUpper().Trim() == RecCdnInvAP.NoteNum.ToUpper().Trim() && x.CTIN.ToUpper().Trim() == RecCdnInvAP.CTIN.ToUpper().Trim() && x.NoteType == RecCdnInvAP.NoteType).ToList();
                        DatabaseContext.dbGstr2CDN.RemoveRange(forDelete);
                        await DatabaseContext.SaveChangesAsync();
                    }
                    List<Gstr2.CreditDebit> forSave = DataSource.CreditDebits.Where(x => x.NoteNum.ToUpper().Trim() == RecCdnInvAP.NoteNum.ToUpper().Trim() && x.CTIN.ToUpper().Trim() == RecCdnInvAP.CTIN.ToUpper().Trim() && x.NoteType == RecCdnInvAP.NoteType).ToList();
                    foreach (Gstr2.CreditDebit item in forSave)
                    {
                        // The copy includes the note-only fields (CDNApplicableTo, NoteDate,
                        // NoteValue, PreGSTRegime, Reason). Fields missing from this initializer
                        // are lost in the copy.
                        Gstr2.CreditDebit b2b = new Gstr2.CreditDebit()
                        {
                            ActionFlag = item.ActionFlag,
                            CDNApplicableTo = item.CDNApplicableTo,
                            CGSTAmt = item.CGSTAmt,
                            CheckSum = item.CheckSum,
                            CounterPartyFilingStatus = item.CounterPartyFilingStatus,
                            CounterPartyFlag = item.CounterPartyFlag,
                            CTIN = item.CTIN,
                            ctlUploadFlag = item.ctlUploadFlag,
                            Gstr2Id = DataSourcePurchaseRegister.Gstr2Id,
                            IGSTAmt = item.IGSTAmt,
                            InvCessAmt = item.InvCessAmt,
                            InvoiceDate = item.InvoiceDate,
                            InvoiceNum = item.InvoiceNum,
                            ITCEligibilityType = item.ITCEligibilityType,
                            NoteDate = item.NoteDate,
                            NoteNum = item.NoteNum,
                            NoteType = item.NoteType,
                            NoteValue = item.NoteValue,
                            OriginalPeriod = item.OriginalPeriod,
                            PreGSTRegime = item.PreGSTRegime,
                            Rate = item.Rate,
                            Reason = item.Reason,
                            SGSTAmt = item.SGSTAmt,
                            TaxableValue = item.TaxableValue,
                            TotalITCAvailableCess = item.TotalITCAvailableCess,
                            TotalITCAvailableCGST = item.TotalITCAvailableCGST,
                            TotalITCAvailableIGST = item.TotalITCAvailableIGST,
                            TotalITCAvailableSGST = item.TotalITCAvailableSGST,
                            UploadedBy = item.UploadedBy
                        };

                        DatabaseContext.dbGstr2CDN.Add(b2b);
                        await DatabaseContext.SaveChangesAsync();
                    }
                    RecCdnInvAP.ReconcilationStatus = "Matched";
                }
            }
            catch (Exception ex)
            {
                MsgStatusBar.Text = Logger.ErrorMsg(ex);
            }
        }

        /// <summary>
        /// Finds the edited row by locating the combo's DataContext in lvB2B; if it is not found,
        /// nothing changes. For "ip" or "is", each available-ITC amount is set to its tax amount;
        /// any other value, or null, sets them all to zero. For example, IGSTAmt 180 with "is"
        /// gives TotalITCAvailableIGST 180, and switching to another type resets it to 0. The
        /// comparison is case-sensitive.
        /// </summary>
        private void cboB2BItcElgType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            MsgStatusBar.Text = "";
            try
            {
                // If the sender is not a ComboBoxAdv, cboSearch is null and the next line throws;
                // the catch shows that in the status bar.
                ComboBoxAdv cboSearch = sender as ComboBoxAdv;
                int index = lvB2B.Items.IndexOf(cboSearch.DataContext);
                if (index >= 0)
                {
                    GSTR2B2BReconcile theDataContextItem = lvB2B.Items[index] as GSTR2B2BReconcile;
                    if ((theDataContextItem.ITCEligibilityType ?? "") == "ip" || (theDataContextItem.ITCEligibilityType ?? "") == "is")
                    {
                        theDataContextItem.TotalITCAvailableCess = theDataContextItem.InvCessAmt;
                        theDataContextItem.TotalITCAvailableCGST = theDataContextItem.CGSTAmt;
                        theDataContextItem.TotalITCAvailableIGST = theDataContextItem.IGSTAmt;
                        theDataContextItem.TotalITCAvailableSGST = theDataContextItem.SGSTAmt;
                    }
                    else
                    {
                        theDataContextItem.TotalITCAvailableCess = 0;
                        theDataContextItem.TotalITCAvailableCGST = 0;
                        theDataContextItem.TotalITCAvailableIGST = 0;
                        theDataContextItem.TotalITCAvailableSGST = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                MsgStatusBar.Text = Logger.ErrorMsg(ex);
            }
        }
        /// <summary>
        /// Same rule as the B2B handler, applied to lvCDN rows of type GSTR2CDNReconcile: "ip" or
        /// "is" copies tax amounts into available ITC, anything else zeroes them.
        /// </summary>
        private void cboCDNItcElgType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            MsgStatusBar.Text = "";
            try
            {
                ComboBoxAdv cboSearch = sender as ComboBoxAdv;
                int index = lvCDN.Items.IndexOf(cboSearch.DataContext);
                if (index >= 0)
                {
                    GSTR2CDNReconcile theDataContextItem = lvCDN.Items[index] as GSTR2CDNReconcile;
                    if ((theDataContextItem.ITCEligibilityType ?? "") == "ip" || (theDataContextItem.ITCEligibilityType ?? "") == "is")
                    {
                        theDataContextItem.TotalITCAvailableCess = theDataContextItem.InvCessAmt;
                        theDataContextItem.TotalITCAvailableCGST = theDataContextItem.CGSTAmt;
                        theDataContextItem.TotalITCAvailableIGST = theDataContextItem.IGSTAmt;
                        theDataContextItem.TotalITCAvailableSGST = theDataContextItem.SGSTAmt;
                    }
                    else
                    {
                        theDataContextItem.TotalITCAvailableCess = 0;
                        theDataContextItem.TotalITCAvailableCGST = 0;
                        theDataContextItem.TotalITCAvailableIGST = 0;
                        theDataContextItem.TotalITCAvailableSGST = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                MsgStatusBar.Text = Logger.ErrorMsg(ex);
            }
        }

        #endregion

        /// <summary>
        /// The first argument of ReveiwMismatches is the invoice filter and the second the note
        /// filter, so this searches by invoice only.
        /// </summary>
        private async void btnSearchInv_Click(object sender, RoutedEventArgs e)
        {
            UIHelper.SetBusyState();
            await ReveiwMismatches(txtSearchInv.Text, "");
        }

        /// <summary>
        /// Typing alone does not filter; only clearing the box reloads, with both filters empty, so
        /// the unfiltered list returns without pressing the button.
        /// </summary>
        private async void txtSearchInv_TextChanged(object sender, TextChangedEventArgs e)
        {
            if(txtSearchInv.Text == "")
            {
                UIHelper.SetBusyState();
                await ReveiwMismatches("", "");
            }
        }

        /// <summary>
        /// Clearing the note box likewise reloads with both filters empty.
        /// </summary>
        private async void txtSearchNoteNo_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (txtSearchNoteNo.Text == "")
            {
                UIHelper.SetBusyState();
                await ReveiwMismatches("", "");
            }
        }

        private async void btnSearchNoteNo_Click(object sender, RoutedEventArgs e)
        {
            UIHelper.SetBusyState();
            // Searches by note number only, leaving the invoice filter empty.
            await ReveiwMismatches("", txtSearchNoteNo.Text);
        }

        /// <summary>
        /// Merges cells in column 0 of the summary grid so one label spans the rows of its group.
        /// Header cells (index -1) are skipped. When neither data flag is set, nothing is merged.
        /// Exceptions are swallowed so that grid rendering continues.
        /// </summary>
        private void sfSummary_QueryCoveredRange(object sender, GridQueryCoveredRangeEventArgs e)
        {
            try
            {
                if (e.RowColumnIndex.ColumnIndex == -1 || e.RowColumnIndex.RowIndex == -1)
                    return;
                // With both downloaded and auto-filled data present, each group takes three rows.
                // Row 1 merges rows 1–3 and row 4 merges rows 4–6. Rows where RowIndex % 3 is 0,
                // such as row 3, set no range.
                if (DownloadDataPresent && AutoFilledDataPresent)
                {
                    if (e.RowColumnIndex.ColumnIndex == 0)
                    {
                        if ((e.RowColumnIndex.RowIndex % 3) > 0)
                        {
                            e.Range = new CoveredCellInfo(0, 0, e.RowColumnIndex.RowIndex, e.RowColumnIndex.RowIndex + 2);
                            e.Handled = true;
                        }
                    }
                }
                else if (DownloadDataPresent || AutoFilledDataPresent)
                {
                    if (e.RowColumnIndex.ColumnIndex == 0)
                    {
                        if ((e.RowColumnIndex.RowIndex % 2) > 0)
                        {
                            e.Range = new CoveredCellInfo(0, 0, e.RowColumnIndex.RowIndex, e.RowColumnIndex.RowIndex + 1);
                            e.Handled = true;
                        }
                    }
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Requests an EVC OTP from AuthAPI for this GSTIN with "R2" and SignID. The result is
        /// reported through ProgressPanel.apiLastAction, and InProgress is cleared on every path.
        /// </summary>
        private async void btnGetEVCOTP_Click(object sender, RoutedEventArgs e)
        {
            ProgressPanel.apiLastAction = "";
            this.InProgress = true;
            
            TxnRespWithRefAck response;
            try
            {
                response = await AuthAPI.GetEVCOTPAsync(GstSession, this.GSTIN, "R2", SignID);
            }
            catch (Exception ex)
            {
                // A thrown call is logged to the progress panel, and the method returns before
                // response is read, so response is never used unassigned.
                Logger.APIError(ex, ProgressPanel);
                this.InProgress = false;
                return;
            }
            // Reached only when the call returned; IsSuccess picks the message shown to the user.
            if (response.IsSuccess)
            {
                ProgressPanel.apiLastAction = "EVC OTP Receive Succesfully";
            }
            else
            {
                ProgressPanel.apiLastAction = "Failed";

            }
            this.InProgress = false;
        }

        /// <summary>
        /// Entry point for JSON generation when the schedule drop-down closes. Order matters:
        /// license check, user confirmation, saving grid data, collecting the checked schedules,
        /// setting _DataSource, and only then GenerateGstr2Json. InProgress is cleared at the end
        /// whether or not the user confirmed.
        /// </summary>
        private async void btnGenerateGSTR2JSon_DropDownClosed(object sender, RoutedEventArgs e)
        {
            try
            {
                #region Auth Checking
                // A null GstSession counts as not already licensed. Licensed users are blocked
                // whenever LicenseVersion is false. Other users are blocked only if LicenseVersion
                // is false and LicenseYear is empty or contains "Demo".
                if (GstSession?.AlreadyLicenseUser ?? false)
                {
                    if (!LicenseVersion)
                    {
                        System.Windows.MessageBox.Show($"Your Renewal is due for F.Y.{FY}. Contact Example Software Services Private Limited - 0000-0000000");
                        return;
                    }
                }
                else if (!LicenseVersion)
                {
                    if (string.IsNullOrEmpty(LicenseYear) || LicenseYear.Contains("Demo"))
                    {
                        System.Windows.MessageBox.Show($"Your Free License Version Expired. Contact Example Software Services Private Limited. 0000-0000000");
                        return;
                    }
                }
                #endregion

                if (System.Windows.MessageBox.Show(
                    "Do you want to Generate Json file for GSTR-2 for the selected schedule? Note: File will be generate only for those records for which Software Upload Flag is Blank.", 
                    "Generate GSTR-2 Json File for Upload", 
                    System.Windows.MessageBoxButton.YesNo, 
                    System.Windows.MessageBoxImage.Question) == System.Windows.MessageBoxResult.Yes)
                {
                    // Data is saved before generation so the JSON reflects the current grid. If
                    // SaveGSTR2Data throws, SaveDataCompleted is not raised, no file is generated,
                    // and the error is logged below.
                    SaveDataBegin?.Invoke(sender, e);
                    await SaveGSTR2Data();
                    SaveDataCompleted?.Invoke(sender, e);

                    lstGenerateSchedules = new List<string>();
                    // The sender must be a DropDownButtonAdv holding a CheckListBox. Each item's
                    // text must equal a schedule name tested in GenerateGstr2Json, such as "B2B"
                    // or "IMPGSEZ", because List.Contains compares exactly.
                    foreach (CheckListBoxItem item in ((sender as DropDownButtonAdv).Content as CheckListBox).SelectedItems)
                    {
                        lstGenerateSchedules.Add(item.Content.ToString());
                    }

                    ProgressPanel.apiLastAction = "";
                    this.InProgress = true;
                    // GenerateGstr2Json reads _DataSource rather than DataSource, so this
                    // assignment must happen before the call.
                    _DataSource = DataSource;
                    await GenerateGstr2Json();
                }
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
            InProgress = false;
        }

        /// <summary>
        /// Builds one Gstr2Json from _DataSource for the schedules in lstGenerateSchedules and
        /// writes it to a user-chosen file. The generators run one after another on the thread pool
        /// and are awaited in turn, so only one works on jGSTR2 at a time. A failing schedule is
        /// logged and named in strError, and the remaining schedules and the file write still go
        /// ahead.
        /// </summary>
        public async Task GenerateGstr2Json()
        {
            try
            {
                SaveFileDialog SaveDialog = new SaveFileDialog();
                SaveDialog.Filter = "GSTR-2 JSon Files (*.json)|*.json";
                SaveDialog.FilterIndex = 1;
                // The default file name is "<GSTIN>_<FilingPeriod>"; the filter supplies the .json
                // extension.
                SaveDialog.FileName = _DataSource.GSTIN + "_" + _DataSource.FilingPeriod;
                
                // Only Cancel stops here; any other dialog result continues, using
                // SaveDialog.FileName.
                if(SaveDialog.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
                {
                    ProgressPanel.apiLastAction = "File Generation Cancel";
                    return;
                }
                Gstr2Json jGSTR2 = new Gstr2Json();
                StringBuilder strError = new StringBuilder();
                jGSTR2.gstin = _DataSource.GSTIN;
                jGSTR2.fp = _DataSource.FilingPeriod;
                jGSTR2.version = "EvviTo";
                jGSTR2.hash = "hash";

                #region B2b End Point
                if (lstGenerateSchedules.Contains("B2B"))
                {
                    ProgressPanel.progressText = $"Checking and Generating for B2B...";
                    try
                    {
                        // Task.Run keeps the UI thread free while the generator works on the
                        // shared jGSTR2 and _DataSource.
                        await Task.Run(() => GSTR2Tools.GenerateB2BtoJson(_DataSource, jGSTR2));
                    }
                    catch(Exception ex)
                    {
                        Logger.Error(ex);
                        // Anything the generator put into jGSTR2 before throwing is not removed
                        // here and is serialized with the rest.
                        strError.Append("B2B, ");
                    }
                }
                #endregion b2b 
                #region b2ba end point
                if (lstGenerateSchedules.Contains("B2BA"))
                {
                    ProgressPanel.progressText = $"Checking and Generating for B2BA...";
                    try
                    {
                        await Task.Run(() => GSTR2Tools.GenerateB2BAtoJson(_DataSource, jGSTR2));
                    }
                    catch(Exception ex)
                    {
                        Logger.Error(ex);
                        strError.Append("B2BA, ");
                    }
                }
                #endregion

                #region B2b CDN Endpoint
                if (lstGenerateSchedules.Contains("CDN"))
                {
                    ProgressPanel.progressText = $"Checking and Generating for CDN...";
                    try
                    {
                        await Task.Run(() => GSTR2Tools.GenerateCDNtoJson(_DataSource, jGSTR2));
                    }
                    catch(Exception ex)
                    {
                        Logger.Error(ex);
                        strError.Append("CDN, ");
                    }
                }
                #endregion
                #region b2b CDNA Endpoint

                if (lstGenerateSchedules.Contains("CDNA"))
                {
                    ProgressPanel.progressText = $"Checking and Generating for CDNA...";
                    try
                    {
                        await Task.Run(() => GSTR2Tools.GenerateCDNAtoJson(_DataSource, jGSTR2));
                    }
                    catch(Exception ex)
                    {
                        Logger.Error(ex);
                        strError.Append("CDNA, ");
                    }
                }
                #endregion
                #region impg endpoint
                if (lstGenerateSchedules.Contains("IMPG"))
                {
                    ProgressPanel.progressText = $"Checking and Generating for IMPG...";
                    try
                    {
                        await Task.Run(() => GSTR2Tools.AssignImpgNewtoJson(_DataSource, jGSTR2));
                    }
                    catch(Exception ex)
                    {
                        Logger.Error(ex);
                        strError.Append("IMPG, ");
                    }
                }
                #endregion
                #region impgsez end point
                if (lstGenerateSchedules.Contains("IMPGSEZ"))
                {
                    ProgressPanel.progressText = $"Checking and Generating for IMPGSEZ...";
                    try
                    {
                        await Task.Run(() => GSTR2Tools.AssignImpgSeztoJson(_DataSource, jGSTR2));
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex);
                        strError.Append("IMPGSEZ, ");
                    }
                }
                #endregion
                #region isd end point
                if (lstGenerateSchedules.Contains("ISD"))
                {
                    ProgressPanel.progressText = $"Checking and Generating for ISD...";
                    try
                    {
                        await Task.Run(() => GSTR2Tools.AssignISDtoJson(_DataSource, jGSTR2));
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex);
                        strError.Append("ISD, ");
                    }
                }
                #endregion
                #region ecom end point
                if (lstGenerateSchedules.Contains("ECOM"))
                {
                    ProgressPanel.progressText = $"Checking and Generating for ECOM...";
                    try
                    {
                        await Task.Run(() => GSTR2Tools.GenerateEcomtoJson(_DataSource, jGSTR2));
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex);
                        strError.Append("ECOM, ");
                    }
                }
                #endregion
                #region ecoma end point
                if (lstGenerateSchedules.Contains("ECOMA"))
                {
                    ProgressPanel.progressText = $"Checking and Generating for ECOMA...";
                    try
                    {
                        await Task.Run(() => GSTR2Tools.GenerateEcomatoJson(_DataSource, jGSTR2));
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex);
                        strError.Append("ECOMA, ");
                    }
                }
                #endregion

                // The whole object is serialized once, indented, using the shared
                // APITools.jsonSettings.
                string JSONtxt = JsonConvert.SerializeObject(jGSTR2, Formatting.Indented, APITools.jsonSettings);
                int k = 1;

                // Makes sure a GSTR_2_Json folder exists under the application base directory.
                if(!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "GSTR_2_Json"))
                {
                    Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "GSTR_2_Json");
                }
                // File.WriteAllText replaces any existing file at the chosen path.
                File.WriteAllText(SaveDialog.FileName, JSONtxt);
                
                // An empty strError means every selected schedule generated. Otherwise the failed
                // names are listed; for example, failures in CDN and ISD give "...except for
                // schedule CDN, ISD, ".
                if (k != 0 && strError.ToString() == "")
                {
                    ProgressPanel.apiLastAction = $"GSTR-2 Json Generated Successfully";
                }
                else
                {
                    ProgressPanel.apiLastAction = $"GSTR-2 Json Generated Successfully except for schedule " + strError.ToString();
                }

                // This box appears even when some schedules failed; the details are in
                // apiLastAction.
                System.Windows.MessageBox.Show("File Generated Successfully.");
            }
            catch (Exception ex)
            {
                // A failure in the dialog, serialization or file write lands here, and no success
                // message is shown.
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Reloads the summary; database errors are logged to the progress panel instead of
        /// propagating out of the async void handler.
        /// </summary>
        private async void btnRefreshSummary_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                await LoadSummary();
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Raises OpenAdvanceReconciliation with the current FY and Month so the listener can
        /// prefill its auto-fill period. With no subscriber, nothing happens.
        /// </summary>
        private void btnAdvanceReconciliation_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                OpenAdvanceReconciliation?.Invoke(sender, new CiEntityAdvanceRenciliation() { AutoFillFY = FY, AutoFillMonth = Month});
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
    }
}
