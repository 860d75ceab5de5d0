/*
 * Fills GSTR-9C reconciliation fields from the stored GSTR-9 record that matches the current
 * client, filing period and view mode, and fetches the cash and ITC ledger balance. The autofill
 * handler checks the license, then reads GSTR-9 tables 4, 7, 9 and 10 by one shared GSTR-9 id and
 * writes derived totals into the Table5, Table7, Table9, Table12 and Table14 objects. Every
 * missing row or value counts as zero. The balance request wraps the ledger API reply in a
 * transaction result for the caller.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;
using System.Data.Entity;
using System.Windows.Markup;
using EvviTo.Core;
using EvviTo.Controls.Common;
using EvviTo.API;
using static EvviTo.Core.Gstr9C;
using GenerateUDIN;

namespace EvviTo.Controls.GSTR
{
	public partial class GSTR9CUploadNew : ApiUCBase
	{
		//Autofill
		private async void Autofill_button_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				// Returns before InProgress is set, so the final reset at the end is not needed on
				// this path.
				if ((GstSession?.AlreadyLicenseUser ?? false) && !LicenseVersion)
				{
					MessageBox.Show($"Your Renewal is due for F.Y.{FY}. Contact Sample Soft Ltd - 000-0000000");
					return;
				}
				MessageBox.Show($"This will Auto Fill GSTR-9 related amount from GSTR-9 Software Database as per the Filing Period and View Mode Selected.");
				InProgress = true;

				ProgressPanel.dbLastAction = "";
				ProgressPanel.progressText = "Fetching Data from GSTR-9...";
				// Yields briefly so the progress text can update before the synchronous database
				// queries run.
				await Task.Delay(100);
				// Falls back to 0 when no GSTR-9 record matches, and every later table lookup
				// filters on that id.
				var gstr9Id = DatabaseContextGstr9?.dbGstr9?.FirstOrDefault(x => x.ClientId == TaxPayerID && x.FilingPeriod == FilingPeriod && x.ViewMode == ViewMode)?.Gstr9Id ?? 0;
				var gstr9Table10 = DatabaseContextGstr9.dbGstr9Table10.FirstOrDefault(x => x.Gstr9Id == gstr9Id);
				var gstr9Table4 = DatabaseContextGstr9.dbGstr9Table4.FirstOrDefault(x => x.Gstr9Id == gstr9Id);
				Table5_ReconciliationOfGrossTurnover.AnnualTurnoverDeclaredInGstr9 = gstr9Table10?.TotalTurnoverTaxableValue ?? 0;
				// Taxable turnover is total supplies minus reverse-charge and e-commerce values,
				// plus debit-note amendments, minus credit-note amendments. For example, 1000 -
				// 100 - 50 + 20 - 10 = 860.
				Table7_ReconciliationOfTaxableTurnover.TaxableTurnoverDeclaredInGstr9 =
									((gstr9Table4?.TotalSuppliesAndAdvanceTaxableValue ?? 0) -
									 (gstr9Table4?.ReverseChargTaxableValue ?? 0) -
									 (gstr9Table4?.EcomTaxableValue ?? 0))
									+ (gstr9Table10?.DebitNoteAmendmentTaxableValue ?? 0)
									- (gstr9Table10?.CreditNoteAmendmentTaxableValue ?? 0);
				var gstr9Table9 = DatabaseContextGstr9.dbGstr9Table9.FirstOrDefault(x => x.Gstr9Id == gstr9Id);
				// For each tax head, the paid total is the Table 9 payable, plus the Table 10
				// debit-note amendment, minus the Table 10 credit-note amendment.
				Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable.TotalAmtPaidCgst = (gstr9Table9?.CgstTaxPayable ?? 0) + (gstr9Table10?.DebitNoteAmendmentCgst ?? 0) - (gstr9Table10?.CreditNoteAmendmentCgst ?? 0);
				Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable.TotalAmtPaidSgst = (gstr9Table9?.SgstTaxPayable ?? 0) + (gstr9Table10?.DebitNoteAmendmentSgst ?? 0) - (gstr9Table10?.CreditNoteAmendmentSgst ?? 0);
				Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable.TotalAmtPaidIgst = (gstr9Table9?.IgstTaxPayable ?? 0) + (gstr9Table10?.DebitNoteAmendmentIgst ?? 0) - (gstr9Table10?.CreditNoteAmendmentIgst ?? 0);

				Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable.TotalAmtPaidCess = (gstr9Table9?.CessTaxPayable ?? 0) + (gstr9Table10?.DebitNoteAmendmentCess ?? 0) - (gstr9Table10?.CreditNoteAmendmentCess ?? 0);
				var gstr9Table7 = DatabaseContextGstr9.dbGstr9Table7.FirstOrDefault(x => x.Gstr9Id == gstr9Id);
				// Sums the four net ITC heads. The same total is written to both Table 12 and
				// Table 14.
				Table12_ReconciliationOfNetItc.ItcClaimInGstr9 = (gstr9Table7?.NetItcAvailableCgst ?? 0) + (gstr9Table7?.NetItcAvailableSgst ?? 0)
									   + (gstr9Table7?.NetItcAvailableIgst ?? 0) + (gstr9Table7?.NetItcAvailableCess ?? 0);
				Table14_ReconciliationOfItcDeclInGstr9WithItcAvail.ItcClaimedInGstr9 = (gstr9Table7?.NetItcAvailableCgst ?? 0) + (gstr9Table7?.NetItcAvailableSgst ?? 0) + (gstr9Table7?.NetItcAvailableIgst ?? 0) + (gstr9Table7?.NetItcAvailableCess ?? 0);


				ProgressPanel.dbLastAction = "Data Autofilled from GSTR-9...";
				await Task.Delay(100);


			}
			catch (Exception ex)
			{
				Logger.DBError(ex, ProgressPanel);
			}
			// Runs after success and after a logged exception alike.
			InProgress = false;
		}


		//ITCBal
		private async Task<TxnRespWithObj<ItcCashBalanceDetails>> RequestItcCashBalanceAsync(APISession ApiSession)
		{
			TxnRespWithObj<ItcCashBalanceDetails> TxnWithObj = new TxnRespWithObj<ItcCashBalanceDetails>();
			// Starts as success and is overwritten only when the ledger call fails.
			TxnWithObj.IsSuccess = true;
			TxnWithObj.TxnOutcome = "";

			var itcCashBalanceDetails = new ItcCashBalanceDetails();
			itcCashBalanceDetails.Gstr9CId = DataSource.Gstr9CId;
			itcCashBalanceDetails.GSTIN = DataSource.GSTIN;

			ProgressPanel.progressText = $"Requesting Cash  Balance Details Data...";
			var respCashBalance = await LedgerAPI.GetCashITCBalanceAsync(ApiSession, FilingPeriod);

			if (respCashBalance.IsSuccess)
			{
				// RespObj is assigned only on success; on failure the API's outcome text is passed
				// through.
				GSTR9CTools.ExtractCashItcBalanceDetail(respCashBalance.RespObj, itcCashBalanceDetails);
				TxnWithObj.TxnOutcome = $"Get / Download Cash  Balance Details Data.";
				TxnWithObj.RespObj = itcCashBalanceDetails;
			}
			else
			{
				TxnWithObj.IsSuccess = false;
				TxnWithObj.TxnOutcome = respCashBalance.TxnOutcome;
			}

			return TxnWithObj;
		}
	}
}
