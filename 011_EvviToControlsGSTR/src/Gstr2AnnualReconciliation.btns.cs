/*
 * Copies credit and debit notes held in CDNNotInSavedData into the saved-data database, then
 * reloads the reconciliation view. For each note, a header row is found or created for its client
 * and filing period in saved data, and a new note row is linked to it and saved. The source note
 * is then flagged as reconciled and saved through the auto-fill context. A shared progress panel
 * reports each step, and any exception stops the loop and is logged to it.
 */
using System;
using System.ComponentModel;
using System.Data.Entity;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// This class performs all the DB related activity for annual recon for Filling ITC details 
    /// based on given ITC filling period, 
    /// </summary>

    public partial class Gstr2AnnualReconciliation : ApiUCBase
    {
        /// <summary>
        /// Runs only when all three guards pass: a license version, a license for the financial
        /// year, and a non-null list. The first two guards return before the progress panel is
        /// touched.
        /// </summary>
        private async void btnAddRecordToSavedDataForCDN_Click(object sender, RoutedEventArgs e)
        {
            if (!LicenseVersion)
            {
                MessageBox.Show("This facility available only in License Version");
                return;
            }
            if (!Shared.CheckFYLicenseAvailable(LicenseYear, FYAutoFill, LicenseVersion))
            {
                return;
            }
            if (CDNNotInSavedData == null)
            {
                return;
            }
            try
            {
                ProgressPanel.inProgress = true;
                ProgressPanel.progressText = "";
                ProgressPanel.dbLastAction = "";
                ProgressPanel.apiLastAction = "";
                foreach (var item in CDNNotInSavedData)
                {
                    //DB
                    Core.Gstr2 gstr2 = await DatabaseContextSavedData.dbGstr2.FirstOrDefaultAsync(s => s.ClientId == TaxPayerID && s.FilingPeriod == item.FilingPeriod && s.ViewMode == "Saved Data");
                    // The note rows need a header key, so the header row with view mode "Saved
                    // Data" for this client and period is looked up first and created when absent.
                    int Gstr2ID;
                    if (gstr2 == null)
                    {
                        gstr2 = DatabaseContextSavedData.dbGstr2.Create();
                        gstr2.ClientId = TaxPayerID;
                        gstr2.FilingPeriod = item.FilingPeriod;
                        gstr2.GSTIN = GSTIN;
                        gstr2.ViewMode = "Saved Data";
                        DatabaseContextSavedData.dbGstr2.Add(gstr2);
                        // The header is saved at once so that Gstr2Id holds its generated key
                        // before it is read. Later notes of the same period then find this row and
                        // reuse it instead of creating another.
                        await DatabaseContextSavedData.SaveChangesAsync();
                        Gstr2ID = gstr2.Gstr2Id;
                    }
                    else
                    {
                        Gstr2ID = gstr2.Gstr2Id;
                    }

                    ProgressPanel.progressText = $"Adding Note No. {item.NoteNum}";
                    // The short delay yields to the UI so the new progress text can be drawn
                    // before the next database call.
                    await Task.Delay(5);
                    // Most fields are copied straight from the source note. ActionFlag is cleared
                    // and ViewMode is set to "Saved Data".
                    Core.Gstr2.CreditDebit newCreditDebit = new Core.Gstr2.CreditDebit();
                    newCreditDebit.ActionFlag = "";
                    newCreditDebit.CDNApplicableTo = item.CDNApplicableTo;
                    newCreditDebit.CGSTAmt = item.CGSTAmt;
                    newCreditDebit.CheckSum = item.CheckSum;
                    newCreditDebit.CounterPartyFilingStatus = item.CounterPartyFilingStatus;
                    newCreditDebit.CounterPartyFlag = item.CounterPartyFlag;
                    newCreditDebit.CTIN = item.CTIN;
                    newCreditDebit.ctlUploadFlag = item.ctlUploadFlag;
                    newCreditDebit.FilingPeriod = item.FilingPeriod;
                    newCreditDebit.Gstr2Id = Gstr2ID;
                    newCreditDebit.IGSTAmt = item.IGSTAmt;
                    newCreditDebit.InvCessAmt = item.InvCessAmt;
                    newCreditDebit.InvoiceDate = item.InvoiceDate;
                    newCreditDebit.InvoiceNum = item.InvoiceNum;
                    newCreditDebit.ITCEligibilityType = item.ITCEligibilityType;
                    newCreditDebit.LineNo = item.LineNo;
                    newCreditDebit.NoteDate = item.NoteDate;
                    newCreditDebit.NoteNum = item.NoteNum;
                    newCreditDebit.NoteType = item.NoteType;
                    newCreditDebit.NoteValue = item.NoteValue;
                    newCreditDebit.OriginalPeriod = item.OriginalPeriod;
                    newCreditDebit.PreGSTRegime = item.PreGSTRegime;
                    newCreditDebit.Rate = item.Rate;
                    newCreditDebit.Reason = item.Reason;
                    // The copy is marked as reconciled from the start.
                    newCreditDebit.ReconcilationFlag = 1;
                    newCreditDebit.SGSTAmt = item.SGSTAmt;
                    newCreditDebit.TaxableValue = item.TaxableValue;
                    newCreditDebit.TotalAmount = item.TotalAmount;
                    newCreditDebit.ReverseCharge = item.ReverseCharge;
                    newCreditDebit.PlaceOfSupply = item.PlaceOfSupply;
                    newCreditDebit.TotalITCAvailableCess = item.TotalITCAvailableCess;
                    newCreditDebit.TotalITCAvailableCGST = item.TotalITCAvailableCGST;
                    newCreditDebit.TotalITCAvailableIGST = item.TotalITCAvailableIGST;
                    newCreditDebit.TotalITCAvailableSGST = item.TotalITCAvailableSGST;
                    newCreditDebit.ViewMode = "Saved Data";
                    DatabaseContextSavedData.dbGstr2CDN.Add(newCreditDebit);
                    // Each note is saved on its own, so notes already handled stay saved if a
                    // later one throws.
                    await DatabaseContextSavedData.SaveChangesAsync();
                    // Flagging the source note after its copy is saved keeps it from being offered
                    // again. If this second save fails, the copy exists but the source stays
                    // unflagged.
                    item.ReconcilationFlag = 1;
                    await DatabaseContextAutoFill.SaveChangesAsync();
                }
                ProgressPanel.progressText = "Refreshing Updated Data...";
                await Task.Delay(10);
                // The reload runs only after every note was added without an exception.
                await LoadReconcileData(true, false);
                ProgressPanel.dbLastAction = "Records added successfuly in Saved Data and Updated Reconcilation Data Loaded.";
            }
            catch (Exception E)
            {
                // The first failure ends the loop; earlier notes keep their saved state.
                Logger.DBError(E, ProgressPanel);
            }
            // Reached after success or a caught error, so the panel always leaves its busy state
            // once the try block was entered.
            ProgressPanel.inProgress = false;
        }
    }
}
