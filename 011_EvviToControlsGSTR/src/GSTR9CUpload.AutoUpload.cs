/*
 * Fills the GSTR-9C reconciliation fields from the GSTR-9 data saved for the current client,
 * filing period and view mode. The click handler first finds the matching GSTR-9 record id, then
 * reads its Tables 4, 7, 9 and 10 and derives turnover, tax paid and ITC totals from them. A
 * missing table row counts as zero for every field that reads from it. Progress text and the
 * InProgress flag are updated around the work, and errors are passed to the logger.
 */
using System;
using System.Data.Entity.Migrations;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using EvviTo.API;
using EvviTo.Controls.GSTR;
using EvviTo.Core;
using static EvviTo.Core.Gstr9;
using static EvviTo.Core.Gstr9C;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR9CUpload.xaml
    /// </summary>
    public partial class GSTR9CUpload : ApiUCBase
    {
        

        private async void btnAutoUpload_Click(object sender, RoutedEventArgs e)
        {
            // A null GstSession skips this check, so only a session marked as an already-licensed
            // user without LicenseVersion set is stopped here.
            if (GstSession?.AlreadyLicenseUser == true && !LicenseVersion)
            {
                MessageBox.Show($"Your Renewal is due for F.Y.{FY}. Contact Example Software Services - 0000-0000000");
                return;
            }
            MessageBox.Show("This will Auto Fill GSTR-9 related amount from GSTR-9 Software Database as per the Filing Period and View Mode Selected.");
            InProgress = true;
            ProgressPanel.dbLastAction = "";
            ProgressPanel.progressText = "Fetching Data from GSTR-9...";
            try
            {
                // This short pause lets the progress text render before the database queries run
                // on the UI thread.
                await Task.Delay(100);
                // If no GSTR-9 record matches, 0 is used as the id for the table lookups below.
                var gstr9Id = DatabaseContextGstr9?.dbGstr9?.FirstOrDefault(x => x.ClientId == TaxPayerID && x.FilingPeriod == FilingPeriod && x.ViewMode == ViewMode)?.Gstr9Id ?? 0;
                var table10 = DatabaseContextGstr9.dbGstr9Table10.FirstOrDefault(x => x.Gstr9Id == gstr9Id);
                Table5_ReconciliationOfGrossTurnover.AnnualTurnoverDeclaredInGstr9 = table10?.TotalTurnoverTaxableValue ?? 0;
                var table4 = DatabaseContextGstr9.dbGstr9Table4.FirstOrDefault(x => x.Gstr9Id == gstr9Id);
                // Taxable turnover is supplies plus advances, minus reverse-charge value, plus
                // debit-note amendments minus credit-note amendments; for example 1000 - 200 + (50
                // - 30) = 820.
                Table7_ReconciliationOfTaxableTurnover.TaxableTurnoverDeclaredInGstr9 = (table4?.TotalSuppliesAndAdvanceTaxableValue ?? 0) - (table4?.ReverseChargTaxableValue ?? 0) + ((table10?.DebitNoteAmendmentTaxableValue ?? 0)-(table10?.CreditNoteAmendmentTaxableValue ?? 0));
                var table9 = DatabaseContextGstr9.dbGstr9Table9.FirstOrDefault(x => x.Gstr9Id == gstr9Id);
                // Each tax head is payable plus debit-note amendments minus credit-note
                // amendments, e.g. CGST 90 + 5 - 3 = 92.
                Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable.TotalAmtPaidCgst = (table9?.CgstTaxPayable ?? 0) + (table10?.DebitNoteAmendmentCgst ?? 0) - (table10?.CreditNoteAmendmentCgst ?? 0);
                Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable.TotalAmtPaidSgst = (table9?.SgstTaxPayable ?? 0) + (table10?.DebitNoteAmendmentSgst ?? 0) - (table10?.CreditNoteAmendmentSgst ?? 0);
                Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable.TotalAmtPaidIgst = (table9?.IgstTaxPayable ?? 0) + (table10?.DebitNoteAmendmentIgst ?? 0) - (table10?.CreditNoteAmendmentIgst ?? 0);
                Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable.TotalAmtPaidCess = (table9?.CessTaxPayable ?? 0) + (table10?.DebitNoteAmendmentCess ?? 0) - (table10?.CreditNoteAmendmentCess ?? 0);
                var table7 = DatabaseContextGstr9.dbGstr9Table7.FirstOrDefault(x => x.Gstr9Id == gstr9Id);
                // Net ITC is the sum of CGST, SGST, IGST and cess, and the same total is written
                // to Table 14 below.
                Table12_ReconciliationOfNetItc.ItcClaimInGstr9 = (table7?.NetItcAvailableCgst ?? 0) + (table7?.NetItcAvailableSgst ?? 0) + (table7?.NetItcAvailableIgst ?? 0) + (table7?.NetItcAvailableCess ?? 0);
                Table14_ReconciliationOfItcDeclInGstr9WithItcAvail.ItcClaimedInGstr9 = (table7?.NetItcAvailableCgst ?? 0) + (table7?.NetItcAvailableSgst ?? 0) + (table7?.NetItcAvailableIgst ?? 0) + (table7?.NetItcAvailableCess ?? 0);
                ProgressPanel.dbLastAction = "Data Autofilled from GSTR-9...";
                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                // Fields already assigned before an exception keep their new values.
                Logger.DBError(ex, ProgressPanel);
            }
            // This runs after both success and a caught error, so the progress state is always
            // cleared.
            InProgress = false;
        }
    }
}
