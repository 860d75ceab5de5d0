/*
 * Reconciles GSTR-2B B2B invoice rows in DataSourceAutoFillB2B against purchase register rows in
 * DataSourcePurchaseReg, in passes that run from strict to loose: exact (flag 1), probable (3),
 * partial (2), mismatch (4), then leftovers found only in 2B (5) or only in the register (6). Each
 * pass looks only at rows that no earlier pass flagged, so every row ends with one outcome, and
 * moving or reordering a pass changes the results. A pair that matches gets the same flag on both
 * sides, and the flag is also copied onto the dbDocB2b rows for that invoice. All changes stay in
 * memory until both database contexts are saved at the end.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using static EvviTo.Core.AnnualPurchaseRegisterModel;
namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR2BAnnualReconciliation.xaml
    /// </summary>
    public partial class GSTR2BAnnualReconciliation
    {
		/// <summary>
		/// Runs the passes one after another on the calling thread. Any exception, including one
		/// from a bad tolerance entry or a null GSTIN or document number, is logged and ends the
		/// run before anything is saved.
		/// </summary>
		private async System.Threading.Tasks.Task ReconcilationOfB2BDataWithRounding()
		{
			try {
				int itmRow = 0;
				// The tolerance applies only to the exact pass; the probable and partial passes
				// use a fixed tolerance of 1.
				int AmountDifferenceAllowed = 0;
				if(!string.IsNullOrEmpty(txtAmountDifference.Text))
				{
					// Text that is not a whole number, such as "1.5", throws here, so the catch
					// logs it and nothing is reconciled.
					AmountDifferenceAllowed = Convert.ToInt32(txtAmountDifference.Text);
				}
				else
				{
					// An empty box means a tolerance of 1. A value of 0 or below switches off the
					// tolerance test, which leaves only the rounding and flooring tests.
					AmountDifferenceAllowed = 1;
				}
				ProgressPanel.progressText = "Processing for B2B Exact Match...";
				// Awaiting the delay lets the progress text render before the long synchronous
				// loop holds the thread.
				await System.Threading.Tasks.Task.Delay(20);
				// 2B rows already flagged 1 by an earlier run are skipped. ToList takes a
				// snapshot, so flags set inside the loop do not change the list being walked.
				var itmlstExact = DataSourceAutoFillB2B.Where(x => x.ReconcilationFlag != 1)?.ToList();
				if(itmlstExact == null)
				{
					itmlstExact = new List<AnnualPurchaseRegisterInfo>();
				}
				itmRow = 0;
				// Exact Match
				for(itmRow = 0; itmRow < itmlstExact.Count(); itmRow++)
				{
					var rdB2bForExactMatch = itmlstExact[itmRow];
					// The pair must share the supplier GSTIN (case-insensitive), a document type
					// of "I", the document number (trimmed, case-insensitive) and the date. Each
					// of the six amounts passes if it is equal after rounding to whole units,
					// equal after flooring, or within the tolerance, with null counted as 0.
					// Example: 100.40 against 100.60 rounds to 100 and 101 but floors to 100 and
					// 100, so it passes. 99.40 against 100.60 fails all three tests with a
					// tolerance of 1. Math.Round uses banker's rounding by default, so 2.5 rounds
					// to 2.
					var resultItemExact = DataSourcePurchaseReg.FirstOrDefault(x => x.ReconcilationFlag != 1 && x.SupplierGstin.ToUpper() == rdB2bForExactMatch.SupplierGstin.ToUpper() && x.DocumentType == rdB2bForExactMatch.DocumentType && x.DocumentType == "I" &&
																	x.DocumentNumber.Trim().ToUpper() == rdB2bForExactMatch.DocumentNumber.Trim().ToUpper() && x.DocumentDate == rdB2bForExactMatch.DocumentDate &&
																	(Math.Round(x?.TaxableValue ?? 0, 0) == Math.Round(rdB2bForExactMatch?.TaxableValue ?? 0, 0) ||
																	Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(rdB2bForExactMatch?.TaxableValue ?? 0) || (AmountDifferenceAllowed > 0 && Math.Abs((x.TaxableValue ?? 0) - (rdB2bForExactMatch.TaxableValue ?? 0)) <= AmountDifferenceAllowed)) &&
																	(Math.Round(x?.TotalTax ?? 0, 0) == Math.Round(rdB2bForExactMatch?.TotalTax ?? 0, 0) ||
																	Math.Floor(x?.TotalTax ?? 0) == Math.Floor(rdB2bForExactMatch?.TotalTax ?? 0) || (AmountDifferenceAllowed > 0 && Math.Abs((x.TotalTax ?? 0) - (rdB2bForExactMatch.TotalTax ?? 0)) <= AmountDifferenceAllowed)) &&
																	(Math.Round(x?.Igst ?? 0, 0) == Math.Round(rdB2bForExactMatch?.Igst ?? 0, 0) ||
																	Math.Floor(x?.Igst ?? 0) == Math.Floor(rdB2bForExactMatch?.Igst ?? 0) || (AmountDifferenceAllowed > 0 && Math.Abs((x.Igst ?? 0) - (rdB2bForExactMatch.Igst ?? 0)) <= AmountDifferenceAllowed)) &&
																	(Math.Round(x?.Cess ?? 0, 0) == Math.Round(rdB2bForExactMatch?.Cess ?? 0, 0) ||
																	Math.Floor(x?.Cess ?? 0) == Math.Floor(rdB2bForExactMatch?.Cess ?? 0) || (AmountDifferenceAllowed > 0 && Math.Abs((x.Cess ?? 0) - (rdB2bForExactMatch.Cess ?? 0)) <= AmountDifferenceAllowed)) &&
																	(Math.Round(x?.Cgst ?? 0, 0) == Math.Round(rdB2bForExactMatch?.Cgst ?? 0, 0) ||
																	Math.Floor(x?.Cgst ?? 0) == Math.Floor(rdB2bForExactMatch?.Cgst ?? 0) || (AmountDifferenceAllowed > 0 && Math.Abs((x.Cgst ?? 0) - (rdB2bForExactMatch.Cgst ?? 0)) <= AmountDifferenceAllowed)) &&
																	(Math.Round(x?.Sgst ?? 0, 0) == Math.Round(rdB2bForExactMatch?.Sgst ?? 0, 0) ||
																	Math.Floor(x?.Sgst ?? 0) == Math.Floor(rdB2bForExactMatch?.Sgst ?? 0) || (AmountDifferenceAllowed > 0 && Math.Abs((x.Sgst ?? 0) - (rdB2bForExactMatch.Sgst ?? 0)) <= AmountDifferenceAllowed)));
					// The first fitting register row in list order is taken. Once flagged 1 it is
					// excluded from later searches, so two identical 2B invoices against one
					// register row leave the second 2B row for the later passes.
					if(resultItemExact != null)
					{
						// Flagging both sides is what keeps the rows out of every later pass,
						// whose filters test these values.
						rdB2bForExactMatch.ReconcilationFlag = 1;
						resultItemExact.ReconcilationFlag = 1;
						// The register row takes on what the supplier reported in 2B: the filing
						// period, the filing date and period, and the ITC availability with its
						// reason.
						resultItemExact.FilingPeriodInAnx2 = rdB2bForExactMatch.FilingPeriod;
						resultItemExact.SupplierFilingDate = rdB2bForExactMatch.SupplierFilingDate;
						resultItemExact.SupplierFilingPeriod = rdB2bForExactMatch.SupplierFilingPeriod;
						resultItemExact.ITCAvailability = rdB2bForExactMatch.ITCAvailability;
						resultItemExact.ReasonItcUnavailability = rdB2bForExactMatch.ReasonItcUnavailability;
						// dbDocB2b rows with the same GSTIN (trimmed, case-insensitive), invoice
						// number (compared as stored) and date receive the same flag. That is how
						// the result reaches DatabaseContextAutoFill when it is saved.
						var resultB2BRowExact = DatabaseContextAutoFill.dbDocB2b.Where(x => x.Ctin.ToUpper().Trim() == rdB2bForExactMatch.SupplierGstin.ToUpper().Trim() && x.InvoiceNumber == rdB2bForExactMatch.DocumentNumber &&
							x.InvoiceDate == rdB2bForExactMatch.DocumentDate)?.ToList();
						if(resultB2BRowExact != null)
						{
							foreach(var itmx in resultB2BRowExact)
							{
								itmx.ReconcilationFlag = 1;
							}
						}
					}
				}
				ProgressPanel.progressText = "Processing for B2B Probable Match...";
				await System.Threading.Tasks.Task.Delay(20);
				// This picks up 2B rows the exact pass left unflagged, including those that last
				// had flag 3 from a previous run.
				var itmlstProbable = DataSourceAutoFillB2B.Where(x => x.ReconcilationFlag != 1)?.ToList();
				if(itmlstProbable == null)
				{
					itmlstProbable = new List<AnnualPurchaseRegisterInfo>();
				}
				itmRow = 0;
				// Probable Match
				for(itmRow = 0; itmRow < itmlstProbable.Count(); itmRow++)
				{
					var rdB2bForProbableMatch = itmlstProbable[itmRow];
					// The register row must be an unclaimed invoice, with number and date equal as
					// in the exact pass. Because of the OR, a different supplier GSTIN is still
					// accepted when the document types agree. Every amount uses a fixed tolerance
					// of 1. For the taxable value, the register amount rounded is compared with
					// the 2B amount floored, and the floor and tolerance tests apply as usual.
					var resultItemProbableMatch = DataSourcePurchaseReg.FirstOrDefault(x => x.ReconcilationFlag != 1 && x.ReconcilationFlag != 3 && x.DocumentType == "I" &&
																		(x.SupplierGstin.ToUpper() == rdB2bForProbableMatch.SupplierGstin.ToUpper() || x.DocumentType == rdB2bForProbableMatch.DocumentType) &&
																		(x.DocumentNumber.Trim().ToUpper() == rdB2bForProbableMatch.DocumentNumber.Trim().ToUpper() && x.DocumentDate == rdB2bForProbableMatch.DocumentDate) &&
																		(Math.Round(x?.TaxableValue ?? 0, 0) == Math.Floor(rdB2bForProbableMatch?.TaxableValue ?? 0) ||
																		Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(rdB2bForProbableMatch?.TaxableValue ?? 0) || Math.Abs((x?.TaxableValue ?? 0) - (rdB2bForProbableMatch?.TaxableValue ?? 0)) <= 1) &&
																		(Math.Round(x?.TotalTax ?? 0, 0) == Math.Round(rdB2bForProbableMatch?.TotalTax ?? 0, 0) ||
																		Math.Floor(x?.TotalTax ?? 0) == Math.Floor(rdB2bForProbableMatch?.TotalTax ?? 0) || Math.Abs((x?.TotalTax ?? 0) - (rdB2bForProbableMatch?.TotalTax ?? 0)) <= 1) &&
																		(Math.Round(x?.Igst ?? 0, 0) == Math.Round(rdB2bForProbableMatch?.Igst ?? 0, 0) ||
																		Math.Floor(x?.Igst ?? 0) == Math.Floor(rdB2bForProbableMatch?.Igst ?? 0) || Math.Abs((x?.Igst ?? 0) - (rdB2bForProbableMatch?.Igst ?? 0)) <= 1) &&
																		(Math.Round(x?.Cess ?? 0, 0) == Math.Round(rdB2bForProbableMatch?.Cess ?? 0, 0) ||
																		Math.Floor(x?.Cess ?? 0) == Math.Floor(rdB2bForProbableMatch?.Cess ?? 0) || Math.Abs((x?.Cess ?? 0) - (rdB2bForProbableMatch?.Cess ?? 0)) <= 1) &&
																		(Math.Round(x?.Cgst ?? 0, 0) == Math.Round(rdB2bForProbableMatch?.Cgst ?? 0, 0) ||
																		Math.Floor(x?.Cgst ?? 0) == Math.Floor(rdB2bForProbableMatch?.Cgst ?? 0) || Math.Abs((x?.Cgst ?? 0) - (rdB2bForProbableMatch?.Cgst ?? 0)) <= 1) &&
																		(Math.Round(x?.Sgst ?? 0, 0) == Math.Round(rdB2bForProbableMatch?.Sgst ?? 0, 0) ||
																		Math.Floor(x?.Sgst ?? 0) == Math.Floor(rdB2bForProbableMatch?.Sgst ?? 0) || Math.Abs((x?.Sgst ?? 0) - (rdB2bForProbableMatch?.Sgst ?? 0)) <= 1));
					if(resultItemProbableMatch != null)
					{
						// Flag 3 excludes both rows from the partial and mismatch passes.
						rdB2bForProbableMatch.ReconcilationFlag = 3;
						resultItemProbableMatch.ReconcilationFlag = 3;
						resultItemProbableMatch.FilingPeriodInAnx2 = rdB2bForProbableMatch.FilingPeriod;
						resultItemProbableMatch.SupplierFilingDate = rdB2bForProbableMatch.SupplierFilingDate;
						resultItemProbableMatch.SupplierFilingPeriod = rdB2bForProbableMatch.SupplierFilingPeriod;
						resultItemProbableMatch.ITCAvailability = rdB2bForProbableMatch.ITCAvailability;
						resultItemProbableMatch.ReasonItcUnavailability = rdB2bForProbableMatch.ReasonItcUnavailability;
						var resultB2BRowExact = DatabaseContextAutoFill.dbDocB2b.Where(x => x.Ctin.ToUpper().Trim() == rdB2bForProbableMatch.SupplierGstin.ToUpper().Trim() && x.InvoiceNumber == rdB2bForProbableMatch.DocumentNumber &&
							x.InvoiceDate == rdB2bForProbableMatch.DocumentDate)?.ToList();
						if(resultB2BRowExact != null)
						{
							foreach(var itmx in resultB2BRowExact)
							{
								itmx.ReconcilationFlag = 3;
							}
						}
					}
				}
				ProgressPanel.progressText = "Processing for B2B Partial Match...";
				await System.Threading.Tasks.Task.Delay(20);
				// Rows claimed by the exact or probable pass are left out, so the partial pass
				// works only on what is still open.
				var itmlstPartial = DataSourceAutoFillB2B.Where(x => x.ReconcilationFlag != 1 && x.ReconcilationFlag != 3)?.ToList();
				if(itmlstPartial == null)
				{
					itmlstPartial = new List<AnnualPurchaseRegisterInfo>();
				}
				itmRow = 0;
				// Partial Match
				for(itmRow = 0; itmRow < itmlstPartial.Count(); itmRow++)
				{
					var rdB2bForPartialMatch = itmlstPartial[itmRow];
					// GSTIN and document type must agree. After that, any one of eight
					// alternatives is enough, and each drops a single check while keeping the rest
					// at a tolerance of 1: C-1 drops Sgst, C-2 Cgst, C-3 Cess, C-4 Igst, C-5
					// TotalTax, C-6 TaxableValue, C-7 the date and C-8 the document number.
					// Example: an invoice whose Cess is 50 against 0 but which otherwise agrees
					// fits C-3 and gets flag 2.
					var resultItemPartialMatch = DataSourcePurchaseReg.FirstOrDefault(x => x.ReconcilationFlag != 1 && x.ReconcilationFlag != 3 && x.ReconcilationFlag != 2 &&
																		x.SupplierGstin.ToUpper() == rdB2bForPartialMatch.SupplierGstin.ToUpper() && x.DocumentType == rdB2bForPartialMatch.DocumentType && x.DocumentType == "I" &&
																		(
																		// C-1
																		(x.DocumentNumber.Trim().ToUpper() == rdB2bForPartialMatch.DocumentNumber.Trim().ToUpper() && x.DocumentDate == rdB2bForPartialMatch.DocumentDate &&
																		(Math.Round(x?.TaxableValue ?? 0, 0) == Math.Round(rdB2bForPartialMatch?.TaxableValue ?? 0, 0) ||
																		Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(rdB2bForPartialMatch?.TaxableValue ?? 0) || Math.Abs((x?.TaxableValue ?? 0) - (rdB2bForPartialMatch?.TaxableValue ?? 0)) <= 1) &&
																		(Math.Round(x?.TotalTax ?? 0, 0) == Math.Round(rdB2bForPartialMatch?.TotalTax ?? 0, 0) ||
																		Math.Floor(x?.TotalTax ?? 0) == Math.Floor(rdB2bForPartialMatch?.TotalTax ?? 0) || Math.Abs((x?.TotalTax ?? 0) - (rdB2bForPartialMatch?.TotalTax ?? 0)) <= 1) &&
																		(Math.Round(x?.Igst ?? 0, 0) == Math.Round(rdB2bForPartialMatch?.Igst ?? 0, 0) ||
																		Math.Floor(x?.Igst ?? 0) == Math.Floor(rdB2bForPartialMatch?.Igst ?? 0) || Math.Abs((x?.Igst ?? 0) - (rdB2bForPartialMatch?.Igst ?? 0)) <= 1) &&
																		(Math.Round(x?.Cess ?? 0, 0) == Math.Round(rdB2bForPartialMatch?.Cess ?? 0, 0) ||
																		Math.Floor(x?.Cess ?? 0) == Math.Floor(rdB2bForPartialMatch?.Cess ?? 0) || Math.Abs((x?.Cess ?? 0) - (rdB2bForPartialMatch?.Cess ?? 0)) <= 1) &&
																		(Math.Round(x?.Cgst ?? 0, 0) == Math.Round(rdB2bForPartialMatch?.Cgst ?? 0, 0) ||
																		Math.Floor(x?.Cgst ?? 0) == Math.Floor(rdB2bForPartialMatch?.Cgst ?? 0) || Math.Abs((x?.Cgst ?? 0) - (rdB2bForPartialMatch?.Cgst ?? 0)) <= 1)) ||
																		// C-2
																		(x.DocumentNumber.Trim().ToUpper() == rdB2bForPartialMatch.DocumentNumber.Trim().ToUpper() && x.DocumentDate == rdB2bForPartialMatch.DocumentDate &&
																		(Math.Round(x?.TaxableValue ?? 0, 0) == Math.Round(rdB2bForPartialMatch?.TaxableValue ?? 0, 0) ||
																		Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(rdB2bForPartialMatch?.TaxableValue ?? 0) || Math.Abs((x?.TaxableValue ?? 0) - (rdB2bForPartialMatch?.TaxableValue ?? 0)) <= 1) &&
																		(Math.Round(x?.TotalTax ?? 0, 0) == Math.Round(rdB2bForPartialMatch?.TotalTax ?? 0, 0) ||
																		Math.Floor(x?.TotalTax ?? 0) == Math.Floor(rdB2bForPartialMatch?.TotalTax ?? 0) || Math.Abs((x?.TotalTax ?? 0) - (rdB2bForPartialMatch?.TotalTax ?? 0)) <= 1) &&
																		(Math.Round(x?.Igst ?? 0, 0) == Math.Round(rdB2bForPartialMatch?.Igst ?? 0, 0) ||
																		Math.Floor(x?.Igst ?? 0) == Math.Floor(rdB2bForPartialMatch?.Igst ?? 0) || Math.Abs((x?.Igst ?? 0) - (rdB2bForPartialMatch?.Igst ?? 0)) <= 1) &&
																		(Math.Round(x?.Cess ?? 0, 0) == Math.Round(rdB2bForPartialMatch?.Cess ?? 0, 0) ||
																		Math.Floor(x?.Cess ?? 0) == Math.Floor(rdB2bForPartialMatch?.Cess ?? 0) || Math.Abs((x?.Cess ?? 0) - (rdB2bForPartialMatch?.Cess ?? 0)) <= 1) &&
																		(Math.Round(x?.Sgst ?? 0, 0) == Math.Round(rdB2bForPartialMatch?.Sgst ?? 0, 0) ||
																		Math.Floor(x?.Sgst ?? 0) == Math.Floor(rdB2bForPartialMatch?.Sgst ?? 0) || Math.Abs((x?.Sgst ?? 0) - (rdB2bForPartialMatch?.Sgst ?? 0)) <= 1)) ||
																		// C-3
																		(x.DocumentNumber.Trim().ToUpper() == rdB2bForPartialMatch.DocumentNumber.Trim().ToUpper() && x.DocumentDate == rdB2bForPartialMatch.DocumentDate &&
																		(Math.Round(x?.TaxableValue ?? 0, 0) == Math.Round(rdB2bForPartialMatch?.TaxableValue ?? 0, 0) ||
																		Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(rdB2bForPartialMatch?.TaxableValue ?? 0) || Math.Abs((x?.TaxableValue ?? 0) - (rdB2bForPartialMatch?.TaxableValue ?? 0)) <= 1) &&
																		(Math.Round(x?.TotalTax ?? 0, 0) == Math.Round(rdB2bForPartialMatch?.TotalTax ?? 0, 0) ||
																		Math.Floor(x?.TotalTax ?? 0) == Math.Floor(rdB2bForPartialMatch?.TotalTax ?? 0) || Math.Abs((x?.TotalTax ?? 0) - (rdB2bForPartialMatch?.TotalTax ?? 0)) <= 1) &&
																		(Math.Round(x?.Igst ?? 0, 0) == Math.Round(rdB2bForPartialMatch?.Igst ?? 0, 0) ||
																		Math.Floor(x?.Igst ?? 0) == Math.Floor(rdB2bForPartialMatch?.Igst ?? 0) || Math.Abs((x?.Igst ?? 0) - (rdB2bForPartialMatch?.Igst ?? 0)) <= 1) &&
																		(Math.Round(x?.Cgst ?? 0, 0) == Math.Round(rdB2bForPartialMatch?.Cgst ?? 0, 0) ||
																		Math.Floor(x?.Cgst ?? 0) == Math.Floor(rdB2bForPartialMatch?.Cgst ?? 0) || Math.Abs((x?.Cgst ?? 0) - (rdB2bForPartialMatch?.Cgst ?? 0)) <= 1) &&
																		(Math.Round(x?.Sgst ?? 0, 0) == Math.Round(rdB2bForPartialMatch?.Sgst ?? 0, 0) ||
																		Math.Floor(x?.Sgst ?? 0) == Math.Floor(rdB2bForPartialMatch?.Sgst ?? 0) || Math.Abs((x?.Sgst ?? 0) - (rdB2bForPartialMatch?.Sgst ?? 0)) <= 1)) ||
																		// C-4
																		(x.DocumentNumber.Trim().ToUpper() == rdB2bForPartialMatch.DocumentNumber.Trim().ToUpper() && x.DocumentDate == rdB2bForPartialMatch.DocumentDate &&
																		(Math.Round(x?.TaxableValue ?? 0, 0) == Math.Round(rdB2bForPartialMatch?.TaxableValue ?? 0, 0) ||
																		Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(rdB2bForPartialMatch?.TaxableValue ?? 0) || Math.Abs((x?.TaxableValue ?? 0) - (rdB2bForPartialMatch?.TaxableValue ?? 0)) <= 1) &&
																		(Math.Round(x?.TotalTax ?? 0, 0) == Math.Round(rdB2bForPartialMatch?.TotalTax ?? 0, 0) ||
																		Math.Floor(x?.TotalTax ?? 0) == Math.Floor(rdB2bForPartialMatch?.TotalTax ?? 0) || Math.Abs((x?.TotalTax ?? 0) - (rdB2bForPartialMatch?.TotalTax ?? 0)) <= 1) &&
																		(Math.Round(x?.Cess ?? 0, 0) == Math.Round(rdB2bForPartialMatch?.Cess ?? 0, 0) ||
																		Math.Floor(x?.Cess ?? 0) == Math.Floor(rdB2bForPartialMatch?.Cess ?? 0) || Math.Abs((x?.Cess ?? 0) - (rdB2bForPartialMatch?.Cess ?? 0)) <= 1) &&
																		(Math.Round(x?.Cgst ?? 0, 0) == Math.Round(rdB2bForPartialMatch?.Cgst ?? 0, 0) ||
																		Math.Floor(x?.Cgst ?? 0) == Math.Floor(rdB2bForPartialMatch?.Cgst ?? 0) || Math.Abs((x?.Cgst ?? 0) - (rdB2bForPartialMatch?.Cgst ?? 0)) <= 1) &&
																		(Math.Round(x?.Sgst ?? 0, 0) == Math.Round(rdB2bForPartialMatch?.Sgst ?? 0, 0) ||
																		Math.Floor(x?.Sgst ?? 0) == Math.Floor(rdB2bForPartialMatch?.Sgst ?? 0) || Math.Abs((x?.Sgst ?? 0) - (rdB2bForPartialMatch?.Sgst ?? 0)) <= 1)) ||
																		// C-5
																		(x.DocumentNumber.Trim().ToUpper() == rdB2bForPartialMatch.DocumentNumber.Trim().ToUpper() && x.DocumentDate == rdB2bForPartialMatch.DocumentDate &&
																		(Math.Round(x?.TaxableValue ?? 0, 0) == Math.Round(rdB2bForPartialMatch?.TaxableValue ?? 0, 0) ||
																		Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(rdB2bForPartialMatch?.TaxableValue ?? 0) || Math.Abs((x?.TaxableValue ?? 0) - (rdB2bForPartialMatch?.TaxableValue ?? 0)) <= 1) &&
																		(Math.Round(x?.Igst ?? 0, 0) == Math.Round(rdB2bForPartialMatch?.Igst ?? 0, 0) ||
																		Math.Floor(x?.Igst ?? 0) == Math.Floor(rdB2bForPartialMatch?.Igst ?? 0) || Math.Abs((x?.Igst ?? 0) - (rdB2bForPartialMatch?.Igst ?? 0)) <= 1) &&
																		(Math.Round(x?.Cess ?? 0, 0) == Math.Round(rdB2bForPartialMatch?.Cess ?? 0, 0) ||
																		Math.Floor(x?.Cess ?? 0) == Math.Floor(rdB2bForPartialMatch?.Cess ?? 0) || Math.Abs((x?.Cess ?? 0) - (rdB2bForPartialMatch?.Cess ?? 0)) <= 1) &&
																		(Math.Round(x?.Cgst ?? 0, 0) == Math.Round(rdB2bForPartialMatch?.Cgst ?? 0, 0) ||
																		Math.Floor(x?.Cgst ?? 0) == Math.Floor(rdB2bForPartialMatch?.Cgst ?? 0) || Math.Abs((x?.Cgst ?? 0) - (rdB2bForPartialMatch?.Cgst ?? 0)) <= 1) &&
																		(Math.Round(x?.Sgst ?? 0, 0) == Math.Round(rdB2bForPartialMatch?.Sgst ?? 0, 0) ||
																		Math.Floor(x?.Sgst ?? 0) == Math.Floor(rdB2bForPartialMatch?.Sgst ?? 0) || Math.Abs((x?.Sgst ?? 0) - (rdB2bForPartialMatch?.Sgst ?? 0)) <= 1)) ||
																		// C-6
																		(x.DocumentNumber.Trim().ToUpper() == rdB2bForPartialMatch.DocumentNumber.Trim().ToUpper() && x.DocumentDate == rdB2bForPartialMatch.DocumentDate &&
																		(Math.Round(x?.TotalTax ?? 0, 0) == Math.Round(rdB2bForPartialMatch?.TotalTax ?? 0, 0) ||
																		Math.Floor(x?.TotalTax ?? 0) == Math.Floor(rdB2bForPartialMatch?.TotalTax ?? 0) || Math.Abs((x?.TotalTax ?? 0) - (rdB2bForPartialMatch?.TotalTax ?? 0)) <= 1) &&
																		(Math.Round(x?.Igst ?? 0, 0) == Math.Round(rdB2bForPartialMatch?.Igst ?? 0, 0) ||
																		Math.Floor(x?.Igst ?? 0) == Math.Floor(rdB2bForPartialMatch?.Igst ?? 0) || Math.Abs((x?.Igst ?? 0) - (rdB2bForPartialMatch?.Igst ?? 0)) <= 1) &&
																		(Math.Round(x?.Cess ?? 0, 0) == Math.Round(rdB2bForPartialMatch?.Cess ?? 0, 0) ||
																		Math.Floor(x?.Cess ?? 0) == Math.Floor(rdB2bForPartialMatch?.Cess ?? 0) || Math.Abs((x?.Cess ?? 0) - (rdB2bForPartialMatch?.Cess ?? 0)) <= 1) &&
																		(Math.Round(x?.Cgst ?? 0, 0) == Math.Round(rdB2bForPartialMatch?.Cgst ?? 0, 0) ||
																		Math.Floor(x?.Cgst ?? 0) == Math.Floor(rdB2bForPartialMatch?.Cgst ?? 0) || Math.Abs((x?.Cgst ?? 0) - (rdB2bForPartialMatch?.Cgst ?? 0)) <= 1) &&
																		(Math.Round(x?.Sgst ?? 0, 0) == Math.Round(rdB2bForPartialMatch?.Sgst ?? 0, 0) ||
																		Math.Floor(x?.Sgst ?? 0) == Math.Floor(rdB2bForPartialMatch?.Sgst ?? 0) || Math.Abs((x?.Sgst ?? 0) - (rdB2bForPartialMatch?.Sgst ?? 0)) <= 1)) ||
																		// C-7
																		(x.DocumentNumber.Trim().ToUpper() == rdB2bForPartialMatch.DocumentNumber.Trim().ToUpper() &&
																		(Math.Round(x?.TaxableValue ?? 0, 0) == Math.Round(rdB2bForPartialMatch?.TaxableValue ?? 0, 0) ||
																		Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(rdB2bForPartialMatch?.TaxableValue ?? 0) || Math.Abs((x?.TaxableValue ?? 0) - (rdB2bForPartialMatch?.TaxableValue ?? 0)) <= 1) &&
																		(Math.Round(x?.TotalTax ?? 0, 0) == Math.Round(rdB2bForPartialMatch?.TotalTax ?? 0, 0) ||
																		Math.Floor(x?.TotalTax ?? 0) == Math.Floor(rdB2bForPartialMatch?.TotalTax ?? 0) || Math.Abs((x?.TotalTax ?? 0) - (rdB2bForPartialMatch?.TotalTax ?? 0)) <= 1) &&
																		(Math.Round(x?.Igst ?? 0, 0) == Math.Round(rdB2bForPartialMatch?.Igst ?? 0, 0) ||
																		Math.Floor(x?.Igst ?? 0) == Math.Floor(rdB2bForPartialMatch?.Igst ?? 0) || Math.Abs((x?.Igst ?? 0) - (rdB2bForPartialMatch?.Igst ?? 0)) <= 1) &&
																		(Math.Round(x?.Cess ?? 0, 0) == Math.Round(rdB2bForPartialMatch?.Cess ?? 0, 0) ||
																		Math.Floor(x?.Cess ?? 0) == Math.Floor(rdB2bForPartialMatch?.Cess ?? 0) || Math.Abs((x?.Cess ?? 0) - (rdB2bForPartialMatch?.Cess ?? 0)) <= 1) &&
																		(Math.Round(x?.Cgst ?? 0, 0) == Math.Round(rdB2bForPartialMatch?.Cgst ?? 0, 0) ||
																		Math.Floor(x?.Cgst ?? 0) == Math.Floor(rdB2bForPartialMatch?.Cgst ?? 0) || Math.Abs((x?.Cgst ?? 0) - (rdB2bForPartialMatch?.Cgst ?? 0)) <= 1) &&
																		(Math.Round(x?.Sgst ?? 0, 0) == Math.Round(rdB2bForPartialMatch?.Sgst ?? 0, 0) ||
																		Math.Floor(x?.Sgst ?? 0) == Math.Floor(rdB2bForPartialMatch?.Sgst ?? 0) || Math.Abs((x?.Sgst ?? 0) - (rdB2bForPartialMatch?.Sgst ?? 0)) <= 1)) ||
																		// C-8
																		(x.DocumentDate == rdB2bForPartialMatch.DocumentDate &&
																		(Math.Round(x?.TaxableValue ?? 0, 0) == Math.Round(rdB2bForPartialMatch?.TaxableValue ?? 0, 0) ||
																		Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(rdB2bForPartialMatch?.TaxableValue ?? 0) || Math.Abs((x?.TaxableValue ?? 0) - (rdB2bForPartialMatch?.TaxableValue ?? 0)) <= 1) &&
																		(Math.Round(x?.TotalTax ?? 0, 0) == Math.Round(rdB2bForPartialMatch?.TotalTax ?? 0, 0) ||
																		Math.Floor(x?.TotalTax ?? 0) == Math.Floor(rdB2bForPartialMatch?.TotalTax ?? 0) || Math.Abs((x?.TotalTax ?? 0) - (rdB2bForPartialMatch?.TotalTax ?? 0)) <= 1) &&
																		(Math.Round(x?.Igst ?? 0, 0) == Math.Round(rdB2bForPartialMatch?.Igst ?? 0, 0) ||
																		Math.Floor(x?.Igst ?? 0) == Math.Floor(rdB2bForPartialMatch?.Igst ?? 0) || Math.Abs((x?.Igst ?? 0) - (rdB2bForPartialMatch?.Igst ?? 0)) <= 1) &&
																		(Math.Round(x?.Cess ?? 0, 0) == Math.Round(rdB2bForPartialMatch?.Cess ?? 0, 0) ||
																		Math.Floor(x?.Cess ?? 0) == Math.Floor(rdB2bForPartialMatch?.Cess ?? 0) || Math.Abs((x?.Cess ?? 0) - (rdB2bForPartialMatch?.Cess ?? 0)) <= 1) &&
																		(Math.Round(x?.Cgst ?? 0, 0) == Math.Round(rdB2bForPartialMatch?.Cgst ?? 0, 0) ||
																		Math.Floor(x?.Cgst ?? 0) == Math.Floor(rdB2bForPartialMatch?.Cgst ?? 0) || Math.Abs((x?.Cgst ?? 0) - (rdB2bForPartialMatch?.Cgst ?? 0)) <= 1) &&
																		(Math.Round(x?.Sgst ?? 0, 0) == Math.Round(rdB2bForPartialMatch?.Sgst ?? 0, 0) ||
																		Math.Floor(x?.Sgst ?? 0) == Math.Floor(rdB2bForPartialMatch?.Sgst ?? 0) || Math.Abs((x?.Sgst ?? 0) - (rdB2bForPartialMatch?.Sgst ?? 0)) <= 1))
																		));
					// Flag 2 removes both rows from the mismatch search and from the leftover
					// passes.
					if(resultItemPartialMatch != null)
					{
						rdB2bForPartialMatch.ReconcilationFlag = 2;
						resultItemPartialMatch.ReconcilationFlag = 2;
						resultItemPartialMatch.FilingPeriodInAnx2 = rdB2bForPartialMatch.FilingPeriod;
						resultItemPartialMatch.SupplierFilingDate = rdB2bForPartialMatch.SupplierFilingDate;
						resultItemPartialMatch.SupplierFilingPeriod = rdB2bForPartialMatch.SupplierFilingPeriod;
						resultItemPartialMatch.ITCAvailability = rdB2bForPartialMatch.ITCAvailability;
						resultItemPartialMatch.ReasonItcUnavailability = rdB2bForPartialMatch.ReasonItcUnavailability;
						var resultB2BRowExact = DatabaseContextAutoFill.dbDocB2b.Where(x => x.Ctin.ToUpper().Trim() == rdB2bForPartialMatch.SupplierGstin.ToUpper().Trim() && x.InvoiceNumber == rdB2bForPartialMatch.DocumentNumber &&
							x.InvoiceDate == rdB2bForPartialMatch.DocumentDate)?.ToList();
						if(resultB2BRowExact != null)
						{
							foreach(var rec in resultB2BRowExact)
							{
								rec.ReconcilationFlag = 2;
							}
						}
					}
				}
				ProgressPanel.progressText = "Processing for B2B Mismatch...";
				await System.Threading.Tasks.Task.Delay(20);
				// Only 2B rows still open after the first three passes are considered here.
				var itmlstMismatch = DataSourceAutoFillB2B.Where(x => x.ReconcilationFlag != 1 && x.ReconcilationFlag != 2 && x.ReconcilationFlag != 3)?.ToList();
				if(itmlstMismatch == null)
				{
					itmlstMismatch = new List<AnnualPurchaseRegisterInfo>();
				}
				itmRow = 0;
				// Mismatch
				for(itmRow = 0; itmRow < itmlstMismatch.Count(); itmRow++)
				{
					var rdB2bForMismatch = itmlstMismatch[itmRow];
					// The same GSTIN, type, number and date are required, but no amount is tested.
					// This catches invoices the earlier passes turned down on amounts, such as two
					// amounts each off by more than 1.
					var resultItemMatch = DataSourcePurchaseReg.FirstOrDefault(x => x.ReconcilationFlag != 1 && x.ReconcilationFlag != 2 && x.ReconcilationFlag != 3 &&
																		x.ReconcilationFlag != 4 && x.DocumentType == "I" &&
																		x.SupplierGstin.ToUpper() == rdB2bForMismatch.SupplierGstin.ToUpper() && x.DocumentType == rdB2bForMismatch.DocumentType &&
																		x.DocumentNumber.Trim().ToUpper() == rdB2bForMismatch.DocumentNumber.Trim().ToUpper() && x.DocumentDate == rdB2bForMismatch.DocumentDate);
					if(resultItemMatch != null)
					{
						// Flag 4 marks the pair as the same invoice with differing amounts; both
						// sides still receive the 2B filing details.
						rdB2bForMismatch.ReconcilationFlag = 4;
						resultItemMatch.ReconcilationFlag = 4;
						resultItemMatch.FilingPeriodInAnx2 = rdB2bForMismatch.FilingPeriod;
						resultItemMatch.SupplierFilingDate = rdB2bForMismatch.SupplierFilingDate;
						resultItemMatch.SupplierFilingPeriod = rdB2bForMismatch.SupplierFilingPeriod;
						resultItemMatch.ITCAvailability = rdB2bForMismatch.ITCAvailability;
						resultItemMatch.ReasonItcUnavailability = rdB2bForMismatch.ReasonItcUnavailability;
						var resultB2BRowExact = DatabaseContextAutoFill.dbDocB2b.Where(x => x.Ctin.ToUpper().Trim() == rdB2bForMismatch.SupplierGstin.ToUpper().Trim() && x.InvoiceNumber == rdB2bForMismatch.DocumentNumber &&
							x.InvoiceDate == rdB2bForMismatch.DocumentDate)?.ToList();
						if(resultB2BRowExact != null)
						{
							foreach(var itmx in resultB2BRowExact)
							{
								itmx.ReconcilationFlag = 4;
							}
						}
					}
				}
				ProgressPanel.progressText = "Processing for B2B Not in Purchase Register...";
				await System.Threading.Tasks.Task.Delay(20);
				// Any 2B row still open here had no register partner in any pass.
				var itmlstIssue = DataSourceAutoFillB2B.Where(x => x.ReconcilationFlag != 1 && x.ReconcilationFlag != 2 && x.ReconcilationFlag != 3 && x.ReconcilationFlag != 4)?.ToList();
				if(itmlstIssue == null)
				{
					itmlstIssue = new List<AnnualPurchaseRegisterInfo>();
				}
				if(itmlstIssue != null)
				{
					itmRow = 0;
					for(itmRow = 0; itmRow < itmlstIssue.Count(); itmRow++)
					{
						var ItemB2bNotInPR = itmlstIssue[itmRow];
						// Only the 2B side and its dbDocB2b rows are flagged 5; no register row is
						// touched.
						ItemB2bNotInPR.ReconcilationFlag = 5;
						var resultB2BRowExact = DatabaseContextAutoFill.dbDocB2b.Where(x => x.Ctin.ToUpper().Trim() == ItemB2bNotInPR.SupplierGstin.ToUpper().Trim() && x.InvoiceNumber == ItemB2bNotInPR.DocumentNumber &&
							x.InvoiceDate == ItemB2bNotInPR.DocumentDate)?.ToList();
						if(resultB2BRowExact != null)
						{
							foreach(var itmx in resultB2BRowExact)
							{
								itmx.ReconcilationFlag = 5;
							}
						}
					}
				}
				ProgressPanel.progressText = "Processing for B2B Not in GSTR-2B...";
				await System.Threading.Tasks.Task.Delay(20);
				// Register invoices unclaimed by the four matching passes become 6. Register rows
				// of other document types keep whatever flag they had.
				var itmlstPrIssue = DataSourcePurchaseReg.Where(x => x.DocumentType == "I" && x.ReconcilationFlag != 1 && x.ReconcilationFlag != 2 && x.ReconcilationFlag != 3 && x.ReconcilationFlag != 4)?.ToList();
				if(itmlstPrIssue == null)
				{
					itmlstPrIssue = new List<AnnualPurchaseRegisterInfo>();
				}
				if(itmlstPrIssue != null)
				{
					itmRow = 0;
					for(itmRow = 0; itmRow < itmlstPrIssue.Count(); itmRow++)
					{
						var itmt = itmlstPrIssue[itmRow];
						itmt.ReconcilationFlag = 6;
					}
				}
				ProgressPanel.progressText = "Saving Processed result for B2BA records...";
				await System.Threading.Tasks.Task.Delay(20);
				// Flags set above exist only in memory until these saves. The saved-data context
				// is written first and the auto-fill context after it.
				await DatabaseContextSavedData.SaveChangesAsync();
				await DatabaseContextAutoFill.SaveChangesAsync();
			}
			catch(Exception ex)
			{
				// A failure in either save also lands here and is logged through the progress
				// panel, so the method itself never throws to its caller.
				Logger.DBError(ex, ProgressPanel);
			}
		}
	}
}
