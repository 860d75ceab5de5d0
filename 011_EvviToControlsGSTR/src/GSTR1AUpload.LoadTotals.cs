/*
 * Recomputes display totals and fills in counterparty names and verification flags on the rows of
 * the upload data source held by the given control. LoadTotal walks each schedule collection on
 * window.DataSource in a fixed order. It skips null collections and rows whose id is not positive,
 * and writes TotalAmount as a sum of the row's tax components, with null components counted as
 * zero. Where a row carries a GSTIN-type field and the control has a SearchTaxPayerDBContext, the
 * value is looked up in dbGSTINMasterList for the same taxpayer, and the trade or legal name and a
 * verified flag are copied onto the row. The HSN B2B and B2C summaries are totalled only when a
 * period-and-setting check passes, and the e-commerce schedules only when two control flags are
 * both set.
 */
using System;
using System.Linq;
using EvviTo.API;
using EvviTo.Core;

namespace EvviTo.Controls.GSTR
{
/// <summary>
/// Interaction logic for GSTR1AUpload.xaml
/// </summary>
public partial class GSTR1AUpload : ApiUCBase
{
#region Methods

	/// <summary>
	/// Changes rows in place and returns nothing, so callers read the results from the same
	/// DataSource objects. It has to run after DataSource is populated and before anything relies
	/// on TotalAmount or the name fields. The month check and the sandbox rule read this control's
	/// Month and FY, while the data, context and taxpayer id come from window, which may or may not
	/// be the same instance.
	/// </summary>
	private void LoadTotal(GSTR1AUpload window)
	{
		// One try block wraps the whole pass, so an exception in one schedule stops every schedule
		// after it. Nothing is rolled back, and rows already processed keep their new totals and
		// names.
		try
		{
			// A Month of "00" returns before any row is touched, so no totals, names or flags are
			// filled for that selection.
			if(this.Month=="00"){
				return;
			}
			// Stays null when window has no search context. Every lookup below tests for null, so
			// totals are still computed while names and flags keep their existing values.
			MasterContext SearchDbContext = null;
			if (window.SearchTaxPayerDBContext != null)
			{
				SearchDbContext = window.SearchTaxPayerDBContext;
			}
			if (window.DataSource.B2BInvs != null)
			{
				// Rows with InvId of zero or less are skipped completely and keep whatever
				// TotalAmount they already had.
				foreach (var item in window.DataSource.B2BInvs)
				{
					if (item.InvId > 0)
					{
						// Each null component counts as zero. For example, taxable 1000, IGST
						// null, SGST 90, CGST 90 and cess null give 1000 + 0 + 90 + 90 + 0 = 1180.
						item.TotalAmount = (item?.TaxableValue ?? 0) + (item?.IGSTAmt ?? 0)
							+ (item?.SGSTAmt ?? 0)
							+ (item?.CGSTAmt ?? 0)
							+ (item?.InvCessAmt ?? 0);

						if (SearchDbContext != null && !string.IsNullOrEmpty(item.CTIN))
						{
							// FirstOrDefault takes the first master row that matches both
							// window.TaxPayerID and the counterparty GSTIN. With duplicate master
							// rows, whichever the query returns first wins. With no match, the row
							// keeps its old name and flag. One query runs for each row and each
							// non-empty GSTIN field, here and in every lookup below.
							var result = SearchDbContext.dbGSTINMasterList.Where(x => x.TPClientId == window.TaxPayerID && x.GSTIN == item.CTIN).FirstOrDefault();
							if (result != null)
							{
								// TraderName is preferred. A null or empty trade name falls back
								// to LegalName, which may itself be empty. Coalescing to "" means
								// a null LegalName is stored as an empty string.
								if (!string.IsNullOrEmpty(result.TraderName))
									item.CTINTradeName = result?.TraderName ?? "";
								else
									item.CTINTradeName = result?.LegalName ?? "";
								// Only an IsVerified value of exactly "Y" sets the flag to 1. Any
								// other value leaves the flag as it was, so this pass never clears
								// a flag set earlier, even if the master row is no longer
								// verified.
								if ((result?.IsVerified ?? "") == "Y")
									item.CtinValidationFlag = 1;
							}
						}
						// The e-commerce operator GSTIN is resolved with the same rules into its
						// own EcomCTIN name and flag fields. This lookup is independent of the
						// CTIN lookup above, so a row can have one, both or neither filled.
						if (SearchDbContext != null && !string.IsNullOrEmpty(item.EcomCTIN))
						{
							var resultEcomCtin = SearchDbContext.dbGSTINMasterList.Where(x => x.TPClientId == window.TaxPayerID && x.GSTIN == item.EcomCTIN).FirstOrDefault();
							if (resultEcomCtin != null)
							{
								if (!string.IsNullOrEmpty(resultEcomCtin.TraderName))
									item.EcomCTINTradeName = resultEcomCtin.TraderName;
								else
									item.EcomCTINTradeName = resultEcomCtin.LegalName;
								if ((resultEcomCtin?.IsVerified ?? "") == "Y")
									item.EcomCTINValidationFlag = 1;
							}
						}
					}
				}
			}
			// Amended B2B rows use exactly the same five-part total, CTIN lookup and EcomCTIN
			// lookup as the B2B rows above.
			if (window.DataSource.B2BAInvs != null)
			{
				foreach (var item in window.DataSource.B2BAInvs)
				{
					if (item.InvId > 0)
					{
						item.TotalAmount = (item?.TaxableValue ?? 0) + (item?.IGSTAmt ?? 0)
							+ (item?.SGSTAmt ?? 0)
							+ (item?.CGSTAmt ?? 0)
							+ (item?.InvCessAmt ?? 0);

						if (SearchDbContext != null && !string.IsNullOrEmpty(item.CTIN))
						{
							var result = SearchDbContext.dbGSTINMasterList.Where(x => x.TPClientId == window.TaxPayerID && x.GSTIN == item.CTIN).FirstOrDefault();
							if (result != null)
							{
								if (!string.IsNullOrEmpty(result.TraderName))
									item.CTINTradeName = result?.TraderName ?? "";
								else
									item.CTINTradeName = result?.LegalName ?? "";
								if ((result?.IsVerified ?? "") == "Y")
									item.CtinValidationFlag = 1;
							}
						}
						if (SearchDbContext != null && !string.IsNullOrEmpty(item.EcomCTIN))
						{
							var resultEcomCtin = SearchDbContext.dbGSTINMasterList.Where(x => x.TPClientId == window.TaxPayerID && x.GSTIN == item.EcomCTIN).FirstOrDefault();
							if (resultEcomCtin != null)
							{
								if (!string.IsNullOrEmpty(resultEcomCtin.TraderName))
									item.EcomCTINTradeName = resultEcomCtin?.TraderName ?? "";
								else
									item.EcomCTINTradeName = resultEcomCtin?.LegalName ?? "";
								if ((resultEcomCtin?.IsVerified ?? "") == "Y")
									item.EcomCTINValidationFlag = 1;
							}
						}
					}
				}
			}
			// B2CL rows carry no CTIN, only the e-commerce GSTIN. Their total reads only taxable
			// value, cess and IGST and never the SGST or CGST fields. For example, 5000 + 0 + 900
			// = 5900.
			if (window.DataSource.B2CLInvs != null)
			{
				foreach (var item in window.DataSource.B2CLInvs)
				{
					if (item.InvId > 0)
					{
						item.TotalAmount = (item?.TaxableValue ?? 0) + (item?.InvCessAmt ?? 0)
							+ (item?.IGSTAmt ?? 0);
						if (SearchDbContext != null && !string.IsNullOrEmpty(item.EcomCTIN))
						{
							var result = SearchDbContext.dbGSTINMasterList.Where(x => x.TPClientId == window.TaxPayerID && x.GSTIN == item.EcomCTIN).FirstOrDefault();
							if (result != null)
							{
								if (!string.IsNullOrEmpty(result.TraderName))
									item.EcomCTINTradeName = result?.TraderName ?? "";
								else
									item.EcomCTINTradeName = result?.LegalName ?? "";
								if ((result?.IsVerified ?? "") == "Y")
									item.EcomCTINValidationFlag = 1;
							}
						}
					}
				}
			}
			// Amended B2CL rows use the same three-part total and e-commerce lookup as the B2CL
			// rows.
			if (window.DataSource.B2CLAInvs != null)
			{
				foreach (var item in window.DataSource.B2CLAInvs)
				{
					if (item.InvId > 0)
					{
						item.TotalAmount = (item?.TaxableValue ?? 0) + (item?.InvCessAmt ?? 0)
							+ (item?.IGSTAmt ?? 0);
						if (SearchDbContext != null && !string.IsNullOrEmpty(item.EcomCTIN))
						{
							var result = SearchDbContext.dbGSTINMasterList.Where(x => x.TPClientId == window.TaxPayerID && x.GSTIN == item.EcomCTIN).FirstOrDefault();
							if (result != null)
							{
								if (!string.IsNullOrEmpty(result.TraderName))
									item.EcomCTINTradeName = result?.TraderName ?? "";
								else
									item.EcomCTINTradeName = result?.LegalName ?? "";
								if ((result?.IsVerified ?? "") == "Y")
									item.EcomCTINValidationFlag = 1;
							}
						}
					}
				}
			}
			// B2CS rows get the total from the components written in the sum below, followed by
			// the e-commerce operator lookup. A TraderName that is null or empty falls back to
			// LegalName as stored, without coalescing.
			if (window.DataSource.B2CS != null)
			{
				foreach (var item in window.DataSource.B2CS)
				{
					if (item.InvId > 0)
					{
						item.TotalAmount = (item?.TaxableValue ?? 0) + (item?.InvCessAmt ?? 0)
							   + (item?.IGSTAmt ?? 0)
							   + (item?.SGSTAmt ?? 0)
							   + (item?.SGSTAmt ?? 0);
						if (SearchDbContext != null && !string.IsNullOrEmpty(item.EcomCTIN))
						{
							var result = SearchDbContext.dbGSTINMasterList.Where(x => x.TPClientId == window.TaxPayerID && x.GSTIN == item.EcomCTIN).FirstOrDefault();
							if (result != null)
							{
								if (!string.IsNullOrEmpty(result.TraderName))
									item.EcomCTINTradeName = result?.TraderName ?? "";
								else
									item.EcomCTINTradeName = result.LegalName;
								if ((result?.IsVerified ?? "") == "Y")
									item.EcomCTINValidationFlag = 1;
							}
						}
					}
				}
			}
			// Amended B2CS rows repeat the B2CS total formula and the e-commerce lookup, but
			// coalesce the LegalName fallback to "".
			if (window.DataSource.B2CSA != null)
			{
				foreach (var item in window.DataSource.B2CSA)
				{
					if (item.InvId > 0)
					{
						item.TotalAmount = (item?.TaxableValue ?? 0) + (item?.InvCessAmt ?? 0)
							   + (item?.IGSTAmt ?? 0)
							   + (item?.SGSTAmt ?? 0)
							   + (item?.SGSTAmt ?? 0);
						if (SearchDbContext != null && !string.IsNullOrEmpty(item.EcomCTIN))
						{
							var result = SearchDbContext.dbGSTINMasterList.Where(x => x.TPClientId == window.TaxPayerID && x.GSTIN == item.EcomCTIN).FirstOrDefault();
							if (result != null)
							{
								if (!string.IsNullOrEmpty(result.TraderName))
									item.EcomCTINTradeName = result?.TraderName ?? "";
								else
									item.EcomCTINTradeName = result?.LegalName ?? "";
								if ((result?.IsVerified ?? "") == "Y")
									item.EcomCTINValidationFlag = 1;
							}
						}
					}
				}
			}
			// Export rows have no GSTIN lookup. Their total is taxable value plus IGST only, so
			// 20000 + 3600 gives 23600.
			if (window.DataSource.Export != null)
			{
				foreach (var item in window.DataSource.Export)
				{
					if (item.InvId > 0)
					{
						item.TotalAmount = (item?.TaxableValue ?? 0) + (item?.IGSTAmt ?? 0);
					}
				}
			}
			// Export amendment rows use the same two-part total as the export rows.
			if (window.DataSource.ExportAmedment != null)
			{
				foreach (var item in window.DataSource.ExportAmedment)
				{
					if (item.InvId > 0)
					{
						item.TotalAmount = (item?.TaxableValue ?? 0) + (item?.IGSTAmt ?? 0);
					}
				}
			}
			// Tax-liability rows start from AdvanceReceivedAmt instead of TaxableValue, then add
			// IGST, SGST, CGST and cess. For example, 50000 + 0 + 4500 + 4500 + 0 = 59000.
			if (window.DataSource.TaxLiabilities != null)
			{
				foreach (var item in window.DataSource.TaxLiabilities)
				{
					if (item.InvId > 0)
					{
						item.TotalAmount = (item?.AdvanceReceivedAmt ?? 0) + (item?.IGSTAmt ?? 0) + (item?.SGSTAmt ?? 0) + (item?.CGSTAmt ?? 0) + (item?.InvCessAmt ?? 0);

					}
				}
			}
			// Amended tax-liability rows use the same advance-based total.
			if (window.DataSource.TaxLiabilitiesAmedment != null)
			{
				foreach (var item in window.DataSource.TaxLiabilitiesAmedment)
				{
					if (item.InvId > 0)
					{
						item.TotalAmount = (item?.AdvanceReceivedAmt ?? 0) + (item?.IGSTAmt ?? 0) + (item?.SGSTAmt ?? 0) + (item?.CGSTAmt ?? 0) + (item?.InvCessAmt ?? 0);
					}
				}
			}
			// Tax-paid rows are keyed by TaxPaidId rather than InvId and start from
			// AdvanceAdjustedAmount. For example, 10000 + 0 + 900 + 900 + 0 = 11800. A row with
			// TaxPaidId of zero keeps its old total.
			if (window.DataSource.taxPaid != null)
			{
				foreach (var item in window.DataSource.taxPaid)
				{
					if (item.TaxPaidId > 0)
					{
						item.TotalAmount = (item?.AdvanceAdjustedAmount ?? 0) + (item?.IGSTAmt ?? 0)
							+ (item?.SGSTAmt ?? 0)
							+ (item?.CGSTAmt ?? 0)
							+ (item?.InvCessAmt ?? 0);
					}
				}
			}
			// Amended tax-paid rows use the same TaxPaidId gate and the same total.
			if (window.DataSource.taxPaidAmedment != null)
			{
				foreach (var item in window.DataSource.taxPaidAmedment)
				{
					if (item.TaxPaidId > 0)
					{
						item.TotalAmount = (item?.AdvanceAdjustedAmount ?? 0) + (item?.IGSTAmt ?? 0)
							+ (item?.SGSTAmt ?? 0)
							+ (item?.CGSTAmt ?? 0)
							+ (item?.InvCessAmt ?? 0);
					}
				}
			}
			// The combined HSN summary is totalled whatever the bifurcation check below decides.
			// Its rows are keyed by HsnSumId and use the same five-part sum as B2B.
			if (window.DataSource.HsnSac != null)
			{
				foreach (var inv in window.DataSource.HsnSac)
				{
					if (inv.HsnSumId > 0)
					{
						inv.TotalAmount = (inv?.TaxableValue ?? 0) + (inv?.IGSTAmt ?? 0)
							+ (inv?.SGSTAmt ?? 0)
							+ (inv?.CGSTAmt ?? 0)
							+ (inv?.InvCessAmt ?? 0);
					}
				}
			}
			// Bifurcated HSN summaries apply when the first four characters of window.FY parse to
			// a year after 2024, FilingPeriod is not "042025", and the
			// IsHSNBifurcationInR1andR1AImplementedInProduction switch is on. For example, FY
			// "2025-2026" with period "052025" and the switch on gives true. FY must begin with
			// four digits: a shorter or non-numeric value throws, and the catch ends the pass, so
			// no later schedule is processed.
			bool isHsnBifurcated = Convert.ToInt16(window.FY.Substring(0, 4)) > 2024 && window.FilingPeriod != "042025" && IsHSNBifurcationInR1andR1AImplementedInProduction;
			// The sandbox rule is tried only when the production rule gave false and a GST session
			// exists. A true result from the production rule is never overridden.
			if (!isHsnBifurcated && this.GstSession != null)
			{
				// The session is cast to APISession, its ASP name is upper-cased, and the name is
				// searched for "SANDBOX". A null anywhere along the chain yields null, which the
				// next statement treats as false.
				bool? isSandbox = ((APISession)this.GstSession)?.ApiSetting?.ASPName?.ToUpper()?.Contains("SANDBOX");
				// In sandbox, bifurcation applies to FY "2023-2024" for every month except 04, 05
				// and 06, and to any FY whose start year is after 2023. For example, "2023-2024"
				// with Month "07" gives true, with "05" gives false, and "2024-2025" with any
				// month gives true. FY here is this control's FY, so it must also start with four
				// digits.
				isHsnBifurcated = (isSandbox ?? false)
					&& ((FY == "2023-2024" && Month != "04" && Month != "05" && Month != "06") || Convert.ToInt16(FY.Substring(0, 4)) > 2023);
			}
			// When this is false, the HSN B2B and B2C summary rows are not touched and keep any
			// TotalAmount set earlier.
			if (isHsnBifurcated)
			{
				if (window.DataSource.HsnB2BSummary != null)
				{
					foreach (var inv in window.DataSource.HsnB2BSummary)
					{
						if (inv.HsnSumId > 0)
						{
							inv.TotalAmount = (inv?.TaxableValue ?? 0) + (inv?.IGSTAmt ?? 0)
								+ (inv?.SGSTAmt ?? 0)
								+ (inv?.CGSTAmt ?? 0)
								+ (inv?.InvCessAmt ?? 0);
						}
					}
				}
				if (window.DataSource.HsnB2CSummary != null)
				{
					foreach (var inv in window.DataSource.HsnB2CSummary)
					{
						if (inv.HsnSumId > 0)
						{
							inv.TotalAmount = (inv?.TaxableValue ?? 0) + (inv?.IGSTAmt ?? 0)
								+ (inv?.SGSTAmt ?? 0)
								+ (inv?.CGSTAmt ?? 0)
								+ (inv?.InvCessAmt ?? 0);
						}
					}
				}
			}
			// Credit and debit notes for registered dealers are keyed by CdnId. They get the
			// five-part total and resolve CGSTIN into the CGSTIN name and flag fields with the
			// same trade-name-then-legal-name rule and the same "Y" check.
			if (window.DataSource.CreditDebitsRegDealer != null)
			{
				foreach (var item in window.DataSource.CreditDebitsRegDealer)
				{
					if (item.CdnId > 0)
					{
						item.TotalAmount = (item?.TaxableValue ?? 0) + (item?.IGSTAmt ?? 0)
							+ (item?.SGSTAmt ?? 0)
							+ (item?.CGSTAmt ?? 0)
							+ (item?.InvCessAmt ?? 0);
						if (SearchDbContext != null && !string.IsNullOrEmpty(item.CGSTIN))
						{
							var resultCgstIn = SearchDbContext.dbGSTINMasterList.Where(x => x.TPClientId == window.TaxPayerID && x.GSTIN == item.CGSTIN).FirstOrDefault();
							if (SearchDbContext != null && resultCgstIn != null)
							{
								if (!string.IsNullOrEmpty(resultCgstIn.TraderName))
									item.CGSTINTradeName = resultCgstIn?.TraderName ?? "";
								else
									item.CGSTINTradeName = resultCgstIn?.LegalName ?? "";
								if ((resultCgstIn?.IsVerified ?? "") == "Y")
									item.CGSTINValidationFlag = 1;
							}
						}
					}
				}
			}
			// Notes for unregistered dealers have no GSTIN lookup. Their total reads only taxable
			// value, IGST and cess.
			if (window.DataSource.CreditDebitsUnRegDealer != null)
			{
				foreach (var item in window.DataSource.CreditDebitsUnRegDealer)
				{
					if (item.CdnId > 0)
					{
						item.TotalAmount = (item?.TaxableValue ?? 0) + (item?.IGSTAmt ?? 0)
							+ (item?.InvCessAmt ?? 0);
					}
				}
			}
			// Amended registered-dealer notes repeat the five-part total and the CGSTIN lookup of
			// the registered-dealer notes.
			if (window.DataSource.CreditDebitsRegDealerAmedment != null)
			{
				foreach (var item in window.DataSource.CreditDebitsRegDealerAmedment)
				{
					if (item.CdnId > 0)
					{
						item.TotalAmount = (item?.TaxableValue ?? 0) + (item?.IGSTAmt ?? 0)
							+ (item?.SGSTAmt ?? 0)
							+ (item?.CGSTAmt ?? 0)
							+ (item?.InvCessAmt ?? 0);
						if (SearchDbContext != null && !string.IsNullOrEmpty(item.CGSTIN))
						{
							var resultCgstIn = SearchDbContext.dbGSTINMasterList.Where(x => x.TPClientId == window.TaxPayerID && x.GSTIN == item.CGSTIN).FirstOrDefault();
							if (resultCgstIn != null)
							{
								if (!string.IsNullOrEmpty(resultCgstIn.TraderName))
									item.CGSTINTradeName = resultCgstIn?.TraderName ?? "";
								else
									item.CGSTINTradeName = resultCgstIn?.LegalName ?? "";
								if ((resultCgstIn?.IsVerified ?? "") == "Y")
									item.CGSTINValidationFlag = 1;
							}
						}
					}
				}
			}
			// Amended unregistered-dealer notes use the same three-part total with no lookup.
			if (window.DataSource.CreditDebitsUnRegDealerAmedment != null)
			{
				foreach (var item in window.DataSource.CreditDebitsUnRegDealerAmedment)
				{
					if (item.CdnId > 0)
					{
						item.TotalAmount = (item?.TaxableValue ?? 0) + (item?.IGSTAmt ?? 0)
							+ (item?.InvCessAmt ?? 0);
					}
				}
			}
			// Both flags must be true for any e-commerce schedule to be processed. Otherwise those
			// rows keep their earlier totals, names and flags.
			if (this.IsCorporateVersion && this.IsEcomScheduleVisible)
			{
				if (window.DataSource.SupEcoSec52Detail != null)
				{
					foreach (var itemSupEcoSec52 in window.DataSource.SupEcoSec52Detail)
					{
						// SupEcoSec52Detail rows get no total, only the ETIN lookup. The id test,
						// the context test and the non-empty ETIN test are combined in one
						// condition, so failing any one skips the row. A TraderName that is null
						// or empty falls back to LegalName without coalescing.
						if (itemSupEcoSec52.Id > 0 && SearchDbContext != null && !string.IsNullOrEmpty(itemSupEcoSec52.ETIN))
						{
							var resultSupEcoSec52ETIN = SearchDbContext.dbGSTINMasterList.Where(x => x.TPClientId == window.TaxPayerID && x.GSTIN == itemSupEcoSec52.ETIN).FirstOrDefault();
							if (resultSupEcoSec52ETIN != null)
							{
								if (!string.IsNullOrEmpty(resultSupEcoSec52ETIN.TraderName))
									itemSupEcoSec52.ETINTradeName = resultSupEcoSec52ETIN?.TraderName ?? "";
								else
									itemSupEcoSec52.ETINTradeName = resultSupEcoSec52ETIN.LegalName;
								if ((resultSupEcoSec52ETIN?.IsVerified ?? "") == "Y")
									itemSupEcoSec52.ETINValidationFlag = 1;
							}
						}
					}
				}

				if (window.DataSource.SupEcoSec9Of5Detail != null)
				{
					foreach (var itemSupEcoSec9Of5 in window.DataSource.SupEcoSec9Of5Detail)
					{
						// SupEcoSec9Of5Detail rows are handled exactly like SupEcoSec52Detail
						// rows: an ETIN lookup only, with no total.
						if (itemSupEcoSec9Of5.Id > 0 && SearchDbContext != null && !string.IsNullOrEmpty(itemSupEcoSec9Of5.ETIN))
						{
							var resultSupEcoSec9Of5ETIN = SearchDbContext.dbGSTINMasterList.Where(x => x.TPClientId == window.TaxPayerID && x.GSTIN == itemSupEcoSec9Of5.ETIN).FirstOrDefault();
							if (resultSupEcoSec9Of5ETIN != null)
							{
								if (!string.IsNullOrEmpty(resultSupEcoSec9Of5ETIN.TraderName))
									itemSupEcoSec9Of5.ETINTradeName = resultSupEcoSec9Of5ETIN?.TraderName ?? "";
								else
									itemSupEcoSec9Of5.ETINTradeName = resultSupEcoSec9Of5ETIN.LegalName;
								if ((resultSupEcoSec9Of5ETIN?.IsVerified ?? "") == "Y")
									itemSupEcoSec9Of5.ETINValidationFlag = 1;
							}
						}
					}
				}

				// Amended rows resolve two GSTINs independently, the current ETIN and OrginalEtin,
				// each into its own name and flag fields. Either field can be filled while the
				// other stays unchanged when its value is empty or has no master match.
				if (window.DataSource.SupEcoASec52Detail != null)
				{
					foreach (var itemSupEcoASec52 in window.DataSource.SupEcoASec52Detail)
					{
						if (itemSupEcoASec52.Id > 0)
						{
							if (SearchDbContext != null && !string.IsNullOrEmpty(itemSupEcoASec52.ETIN))
							{
								var resultSupEcoASec52OriginalEtin = SearchDbContext.dbGSTINMasterList.Where(x => x.TPClientId == window.TaxPayerID && x.GSTIN == itemSupEcoASec52.ETIN).FirstOrDefault();
								if (resultSupEcoASec52OriginalEtin != null)
								{
									if (!string.IsNullOrEmpty(resultSupEcoASec52OriginalEtin.TraderName))
										itemSupEcoASec52.ETINTradeName = resultSupEcoASec52OriginalEtin?.TraderName ?? "";
									else
										itemSupEcoASec52.ETINTradeName = resultSupEcoASec52OriginalEtin.LegalName;
									if ((resultSupEcoASec52OriginalEtin?.IsVerified ?? "") == "Y")
										itemSupEcoASec52.ETINValidationFlag = 1;
								}
							}
							if (SearchDbContext != null && !string.IsNullOrEmpty(itemSupEcoASec52.OrginalEtin))
							{
								var resultSupEcoASec9Of5OriginalEtin = SearchDbContext.dbGSTINMasterList.Where(x => x.TPClientId == window.TaxPayerID && x.GSTIN == itemSupEcoASec52.OrginalEtin).FirstOrDefault();
								if (resultSupEcoASec9Of5OriginalEtin != null)
								{
									if (!string.IsNullOrEmpty(resultSupEcoASec9Of5OriginalEtin.TraderName))
										itemSupEcoASec52.OrginalEtinTradeName = resultSupEcoASec9Of5OriginalEtin?.TraderName ?? "";
									else
										itemSupEcoASec52.OrginalEtinTradeName = resultSupEcoASec9Of5OriginalEtin.LegalName;
									if ((resultSupEcoASec9Of5OriginalEtin?.IsVerified ?? "") == "Y")
										itemSupEcoASec52.OrginalEtinValidationFlag = 1;
								}
							}
						}
					}
				}

				if (window.DataSource.SupEcoASec9Of5Detail != null)
				{
					// Uses the same two-GSTIN handling as SupEcoASec52Detail. The local variable
					// names are the same as there, and in both blocks the names do not say which
					// field is being looked up.
					foreach (var itemSupEcoaSec9Of5 in window.DataSource.SupEcoASec9Of5Detail)
					{
						if (itemSupEcoaSec9Of5.Id > 0)
						{
							if (SearchDbContext != null && !string.IsNullOrEmpty(itemSupEcoaSec9Of5.ETIN))
							{
								var resultSupEcoASec52OriginalEtin = SearchDbContext.dbGSTINMasterList.Where(x => x.TPClientId == window.TaxPayerID && x.GSTIN == itemSupEcoaSec9Of5.ETIN).FirstOrDefault();
								if (resultSupEcoASec52OriginalEtin != null)
								{
									if (!string.IsNullOrEmpty(resultSupEcoASec52OriginalEtin.TraderName))
										itemSupEcoaSec9Of5.ETINTradeName = resultSupEcoASec52OriginalEtin?.TraderName ?? "";
									else
										itemSupEcoaSec9Of5.ETINTradeName = resultSupEcoASec52OriginalEtin.LegalName;
									if ((resultSupEcoASec52OriginalEtin?.IsVerified ?? "") == "Y")
										itemSupEcoaSec9Of5.ETINValidationFlag = 1;
								}
							}
							if (SearchDbContext != null && !string.IsNullOrEmpty(itemSupEcoaSec9Of5.OrginalEtin))
							{
								var resultSupEcoASec9Of5OriginalEtin = SearchDbContext.dbGSTINMasterList.Where(x => x.TPClientId == window.TaxPayerID && x.GSTIN == itemSupEcoaSec9Of5.OrginalEtin).FirstOrDefault();
								if (resultSupEcoASec9Of5OriginalEtin != null)
								{
									if (!string.IsNullOrEmpty(resultSupEcoASec9Of5OriginalEtin.TraderName))
										itemSupEcoaSec9Of5.OrginalEtinTradeName = resultSupEcoASec9Of5OriginalEtin?.TraderName ?? "";
									else
										itemSupEcoaSec9Of5.OrginalEtinTradeName = resultSupEcoASec9Of5OriginalEtin.LegalName;
									if ((resultSupEcoASec9Of5OriginalEtin?.IsVerified ?? "") == "Y")
										itemSupEcoaSec9Of5.OrginalEtinValidationFlag = 1;
								}
							}
						}
					}
				}

				// EcomB2bDetail rows get the five-part total and up to two lookups, RTIN and STIN,
				// each writing its own name and flag fields.
				if (window.DataSource.EcomB2bDetail != null)
				{
					foreach (var itemEcomB2b in window.DataSource.EcomB2bDetail)
					{
						if (itemEcomB2b.Id > 0)
						{
							itemEcomB2b.TotalAmount = (itemEcomB2b?.TaxableValue ?? 0) + (itemEcomB2b?.IGSTAmt ?? 0) + (itemEcomB2b?.SGSTAmt ?? 0) + (itemEcomB2b?.CGSTAmt ?? 0) + (itemEcomB2b?.InvCessAmt ?? 0);

							if (SearchDbContext != null && !string.IsNullOrEmpty(itemEcomB2b.RTIN))
							{
								var resultEcomB2bRTIN = SearchDbContext.dbGSTINMasterList.Where(x => x.TPClientId == window.TaxPayerID && x.GSTIN == itemEcomB2b.RTIN).FirstOrDefault();
								if (resultEcomB2bRTIN != null)
								{
									if (!string.IsNullOrEmpty(resultEcomB2bRTIN.TraderName))
										itemEcomB2b.RTINTradeName = resultEcomB2bRTIN?.TraderName ?? "";
									else
										itemEcomB2b.RTINTradeName = resultEcomB2bRTIN?.LegalName ?? "";
									if ((resultEcomB2bRTIN?.IsVerified ?? "") == "Y")
										itemEcomB2b.RTINValidationFlag = 1;
								}
							}

							if (SearchDbContext != null && !string.IsNullOrEmpty(itemEcomB2b.STIN))
							{
								var resultEcomB2bSTIN = SearchDbContext.dbGSTINMasterList.Where(x => x.TPClientId == window.TaxPayerID && x.GSTIN == itemEcomB2b.STIN).FirstOrDefault();
								if (resultEcomB2bSTIN != null)
								{
									// The STIN name is assigned from TraderName or LegalName
									// without coalescing to "", so a null LegalName is stored as
									// null.
									if (!string.IsNullOrEmpty(resultEcomB2bSTIN.TraderName))
										itemEcomB2b.STINTradeName = resultEcomB2bSTIN.TraderName;
									else
										itemEcomB2b.STINTradeName = resultEcomB2bSTIN.LegalName;
									if ((resultEcomB2bSTIN?.IsVerified ?? "") == "Y")
										itemEcomB2b.STINValidationFlag = 1;
								}
							}
						}
					}

				}

				// EcomB2cDetail rows resolve only STIN, after the five-part total.
				if (window.DataSource.EcomB2cDetail != null)
				{
					foreach (var itemEcomB2c in window.DataSource.EcomB2cDetail)
					{
						if (itemEcomB2c.Id > 0)
						{
							itemEcomB2c.TotalAmount = (itemEcomB2c?.TaxableValue ?? 0) + (itemEcomB2c?.IGSTAmt ?? 0) + (itemEcomB2c?.SGSTAmt ?? 0) + (itemEcomB2c?.CGSTAmt ?? 0) + (itemEcomB2c?.InvCessAmt ?? 0);
							if (SearchDbContext != null && !string.IsNullOrEmpty(itemEcomB2c.STIN))
							{
								var resultEcomB2cSTIN = SearchDbContext.dbGSTINMasterList.Where(x => x.TPClientId == window.TaxPayerID && x.GSTIN == itemEcomB2c.STIN).FirstOrDefault();
								if (resultEcomB2cSTIN != null)
								{
									if (!string.IsNullOrEmpty(resultEcomB2cSTIN.TraderName))
										itemEcomB2c.STINTradeName = resultEcomB2cSTIN?.TraderName ?? "";
									else
										itemEcomB2c.STINTradeName = resultEcomB2cSTIN?.LegalName ?? "";
									if ((resultEcomB2cSTIN?.IsVerified ?? "") == "Y")
										itemEcomB2c.STINValidationFlag = 1;
								}
							}
						}
					}
				}

				// EcomUrpToBDetail rows resolve only RTIN, after the five-part total.
				if (window.DataSource.EcomUrpToBDetail != null)
				{
					foreach (var itemEcomUrpToB in window.DataSource.EcomUrpToBDetail)
					{
						if (itemEcomUrpToB.Id > 0)
						{
							itemEcomUrpToB.TotalAmount = (itemEcomUrpToB?.TaxableValue ?? 0) + (itemEcomUrpToB?.IGSTAmt ?? 0) + (itemEcomUrpToB?.SGSTAmt ?? 0) + (itemEcomUrpToB?.CGSTAmt ?? 0) + (itemEcomUrpToB?.InvCessAmt ?? 0);
							if (SearchDbContext != null && !string.IsNullOrEmpty(itemEcomUrpToB.RTIN))
							{
								var resultEcomUrpToBRTIN = SearchDbContext.dbGSTINMasterList.Where(x => x.TPClientId == window.TaxPayerID && x.GSTIN == itemEcomUrpToB.RTIN).FirstOrDefault();
								if (resultEcomUrpToBRTIN != null)
								{
									if (!string.IsNullOrEmpty(resultEcomUrpToBRTIN.TraderName))
										itemEcomUrpToB.RTINTradeName = resultEcomUrpToBRTIN?.TraderName ?? "";
									else
										itemEcomUrpToB.RTINTradeName = resultEcomUrpToBRTIN?.LegalName ?? "";
									if ((resultEcomUrpToBRTIN?.IsVerified ?? "") == "Y")
										itemEcomUrpToB.RTINValidationFlag = 1;
								}
							}
						}
					}
				}

				// EcomUrpToCDetail rows get the five-part total and no lookup.
				if (window.DataSource.EcomUrpToCDetail != null)
				{
					foreach (var itemEcomUrpToC in window.DataSource.EcomUrpToCDetail)
					{
						if (itemEcomUrpToC.Id > 0)
						{
							itemEcomUrpToC.TotalAmount = (itemEcomUrpToC?.TaxableValue ?? 0) + (itemEcomUrpToC?.IGSTAmt ?? 0) + (itemEcomUrpToC?.SGSTAmt ?? 0) + (itemEcomUrpToC?.CGSTAmt ?? 0) + (itemEcomUrpToC?.InvCessAmt ?? 0);
						}
					}
				}

				// Amended B2B e-commerce rows resolve RTIN and STIN the same way as EcomB2bDetail,
				// including storing the STIN fallback name without coalescing.
				if (window.DataSource.EcomB2baDetail != null)
				{
					foreach (var itemEcomB2ba in window.DataSource.EcomB2baDetail)
					{
						if (itemEcomB2ba.Id > 0)
						{
							itemEcomB2ba.TotalAmount = (itemEcomB2ba?.TaxableValue ?? 0) + (itemEcomB2ba?.IGSTAmt ?? 0) + (itemEcomB2ba?.SGSTAmt ?? 0) + (itemEcomB2ba?.CGSTAmt ?? 0) + (itemEcomB2ba?.InvCessAmt ?? 0);
							if (SearchDbContext != null && !string.IsNullOrEmpty(itemEcomB2ba.RTIN))
							{
								var resultEcomB2ba = SearchDbContext.dbGSTINMasterList.Where(x => x.TPClientId == window.TaxPayerID && x.GSTIN == itemEcomB2ba.RTIN).FirstOrDefault();
								if (resultEcomB2ba != null)
								{
									if (!string.IsNullOrEmpty(resultEcomB2ba.TraderName))
										itemEcomB2ba.RTINTradeName = resultEcomB2ba?.TraderName ?? "";
									else
										itemEcomB2ba.RTINTradeName = resultEcomB2ba?.LegalName ?? "";
									if ((resultEcomB2ba?.IsVerified ?? "") == "Y")
										itemEcomB2ba.RTINValidationFlag = 1;
								}
							}

							if (SearchDbContext != null && !string.IsNullOrEmpty(itemEcomB2ba.STIN))
							{
								var resultEcomB2baStIN = SearchDbContext.dbGSTINMasterList.Where(x => x.TPClientId == window.TaxPayerID && x.GSTIN == itemEcomB2ba.STIN).FirstOrDefault();
								if (resultEcomB2baStIN != null)
								{
									if (!string.IsNullOrEmpty(resultEcomB2baStIN.TraderName))
										itemEcomB2ba.STINTradeName = resultEcomB2baStIN.TraderName;
									else
										itemEcomB2ba.STINTradeName = resultEcomB2baStIN.LegalName;
									if ((resultEcomB2baStIN?.IsVerified ?? "") == "Y")
										itemEcomB2ba.STINValidationFlag = 1;
								}
							}
						}
					}
				}

				// Amended B2C e-commerce rows resolve the current STIN and OriginalSTIN into
				// separate name and flag fields, so a changed supplier shows both the old and new
				// names.
				if (window.DataSource.EcomB2caDetail != null)
				{
					foreach (var itemEcomB2ca in window.DataSource.EcomB2caDetail)
					{
						if (itemEcomB2ca.Id > 0)
						{
							itemEcomB2ca.TotalAmount = (itemEcomB2ca?.TaxableValue ?? 0) + (itemEcomB2ca?.IGSTAmt ?? 0) + (itemEcomB2ca?.SGSTAmt ?? 0) + (itemEcomB2ca?.CGSTAmt ?? 0) + (itemEcomB2ca?.InvCessAmt ?? 0);
							if (SearchDbContext != null && !string.IsNullOrEmpty(itemEcomB2ca.STIN))
							{
								var resultEcomB2caStIN = SearchDbContext.dbGSTINMasterList.Where(x => x.TPClientId == window.TaxPayerID && x.GSTIN == itemEcomB2ca.STIN).FirstOrDefault();
								if (resultEcomB2caStIN != null)
								{
									if (!string.IsNullOrEmpty(resultEcomB2caStIN.TraderName))
										itemEcomB2ca.STINTradeName = resultEcomB2caStIN?.TraderName ?? "";
									else
										itemEcomB2ca.STINTradeName = resultEcomB2caStIN?.LegalName ?? "";
									if ((resultEcomB2caStIN?.IsVerified ?? "") == "Y")
										itemEcomB2ca.STINValidationFlag = 1;
								}
							}
							if (SearchDbContext != null && !string.IsNullOrEmpty(itemEcomB2ca.OriginalSTIN))
							{
								var resultEcomB2caOriginalStIN = SearchDbContext.dbGSTINMasterList.Where(x => x.TPClientId == window.TaxPayerID && x.GSTIN == itemEcomB2ca.OriginalSTIN).FirstOrDefault();
								if (resultEcomB2caOriginalStIN != null)
								{
									if (!string.IsNullOrEmpty(resultEcomB2caOriginalStIN.TraderName))
										itemEcomB2ca.OriginalSTINTradeName = resultEcomB2caOriginalStIN?.TraderName ?? "";
									else
										itemEcomB2ca.OriginalSTINTradeName = resultEcomB2caOriginalStIN?.LegalName ?? "";
									if ((resultEcomB2caOriginalStIN?.IsVerified ?? "") == "Y")
										itemEcomB2ca.OriginalSTINValidationFlag = 1;
								}
							}
						}
					}
				}

				// Amended unregistered-to-business rows resolve RTIN and OriginalRTIN separately,
				// each with its own name and flag.
				if (window.DataSource.EcomUrpToBaDetail != null)
				{
					foreach (var itemEcomUrpToBa in window.DataSource.EcomUrpToBaDetail)
					{
						if (itemEcomUrpToBa.Id > 0)
						{
							itemEcomUrpToBa.TotalAmount = (itemEcomUrpToBa?.TaxableValue ?? 0) + (itemEcomUrpToBa?.IGSTAmt ?? 0) + (itemEcomUrpToBa?.SGSTAmt ?? 0) + (itemEcomUrpToBa?.CGSTAmt ?? 0) + (itemEcomUrpToBa?.InvCessAmt ?? 0);
							if (SearchDbContext != null && !string.IsNullOrEmpty(itemEcomUrpToBa.RTIN))
							{
								var resultEcomUrpToBaRTIN = SearchDbContext.dbGSTINMasterList.Where(x => x.TPClientId == window.TaxPayerID && x.GSTIN == itemEcomUrpToBa.RTIN).FirstOrDefault();
								if (resultEcomUrpToBaRTIN != null)
								{
									if (!string.IsNullOrEmpty(resultEcomUrpToBaRTIN.TraderName))
										itemEcomUrpToBa.RTINTradeName = resultEcomUrpToBaRTIN?.TraderName ?? "";
									else
										itemEcomUrpToBa.RTINTradeName = resultEcomUrpToBaRTIN?.LegalName ?? "";
									if ((resultEcomUrpToBaRTIN?.IsVerified ?? "") == "Y")
										itemEcomUrpToBa.RTINValidationFlag = 1;
								}
							}
							if (SearchDbContext != null && !string.IsNullOrEmpty(itemEcomUrpToBa.OriginalRTIN))
							{
								var resultEcomUrpToBaOriginalRTIN = SearchDbContext.dbGSTINMasterList.Where(x => x.TPClientId == window.TaxPayerID && x.GSTIN == itemEcomUrpToBa.OriginalRTIN).FirstOrDefault();
								if (resultEcomUrpToBaOriginalRTIN != null)
								{
									if (!string.IsNullOrEmpty(resultEcomUrpToBaOriginalRTIN.TraderName))
										itemEcomUrpToBa.OriginalRTINTradeName = resultEcomUrpToBaOriginalRTIN?.TraderName ?? "";
									else
										itemEcomUrpToBa.OriginalRTINTradeName = resultEcomUrpToBaOriginalRTIN?.LegalName ?? "";
									if ((resultEcomUrpToBaOriginalRTIN?.IsVerified ?? "") == "Y")
										itemEcomUrpToBa.OriginalRTINValidationFlag = 1;
								}
							}
						}
					}
				}

				// Amended unregistered-to-consumer rows get the five-part total only, as for
				// EcomUrpToCDetail.
				if (window.DataSource.EcomUrpToCaDetail != null)
				{
					foreach (var itemEcomUrpToCa in window.DataSource.EcomUrpToCaDetail)
					{
						if (itemEcomUrpToCa.Id > 0)
						{
							itemEcomUrpToCa.TotalAmount = (itemEcomUrpToCa?.TaxableValue ?? 0) + (itemEcomUrpToCa?.IGSTAmt ?? 0) + (itemEcomUrpToCa?.SGSTAmt ?? 0) + (itemEcomUrpToCa?.CGSTAmt ?? 0) + (itemEcomUrpToCa?.InvCessAmt ?? 0);
						}
					}
				}
			}
		}
		catch (Exception ex)
		{
			// The exception is logged and swallowed, so the caller cannot tell a partial pass from
			// a complete one. Schedules before the failure hold new values, and schedules after it
			// hold old ones.
			Logger.Error(ex);
		}
	}
#endregion
}
}
