/*
 * Bolds the GSTR-1 schedule tabs for which the loaded return holds at least one meaningful row, so
 * the user can see which schedules carry data. The method first sets every tab back to regular
 * weight, then checks each collection on the return against its own set of key fields. When a
 * collection has a qualifying row, the method bolds the schedule's tab and the group tab above it,
 * and sets the schedule's sf-prefixed control back to regular. The period fields Month, FY and
 * FilingPeriod, the IsEcomScheduleVisible flag and GstSession are read from the shared control
 * state and decide which groups are checked. Failures are logged instead of being thrown.
 */
using GenerateUDIN;
using Microsoft.Win32;
using Syncfusion.XlsIO;
using System;
using EvviTo.API;
using EvviTo.Controls.Common;
using EvviTo.Core;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using static EvviTo.Core.Gstr2B;
using System.ComponentModel;
using System.Windows.Threading;
using Syncfusion.DocToPDFConverter;
namespace EvviTo.Controls.GSTR
{
	/// <summary>
	/// Interaction logic for GSTR1Upload.xaml
	/// </summary>
	public partial class GSTR1Upload : ApiUCBase
	{
		/// <summary>
		/// Call this after a return is loaded. It only changes FontWeight values and leaves the
		/// data alone. Calling it twice with the same return gives the same tab state, because
		/// every tab it checks is reset before the checks run.
		/// </summary>
		private void MarkSchedulesWithData(Core.Gstr1 dsGSTR1)
		{
			// When Month is "00" the method returns before the reset, so the tabs keep whatever
			// weights they had from the last call.
			if (Month == "00") { return; }
			try
			{
				// The reset has to come before the checks. Otherwise a tab bolded for an earlier
				// return would stay bold when the new return has nothing in that schedule. Each
				// check below only ever turns a tab bold and never turns one back to regular.
				TabB2BOrB2BA.FontWeight = System.Windows.FontWeights.Regular;
				TabB2BA.FontWeight = System.Windows.FontWeights.Regular;
				TabB2B.FontWeight = System.Windows.FontWeights.Regular;
				TabB2CLOrB2CLA.FontWeight = System.Windows.FontWeights.Regular;
				TabB2CLA.FontWeight = System.Windows.FontWeights.Regular;
				TabB2CL.FontWeight = System.Windows.FontWeights.Regular;
				TabB2CSOrB2CSA.FontWeight = System.Windows.FontWeights.Regular;
				TabB2CS.FontWeight = System.Windows.FontWeights.Regular;
				TabB2CSA.FontWeight = System.Windows.FontWeights.Regular;
				TabCDNROrCDNRA.FontWeight = System.Windows.FontWeights.Regular;
				TabCDNR.FontWeight = System.Windows.FontWeights.Regular;
				TabCDNRA.FontWeight = System.Windows.FontWeights.Regular;
				TabCDNUROrCDNURA.FontWeight = System.Windows.FontWeights.Regular;
				TabCDNUR.FontWeight = System.Windows.FontWeights.Regular;
				TabCDNURA.FontWeight = System.Windows.FontWeights.Regular;
				TabDoc.FontWeight = System.Windows.FontWeights.Regular;
				TabExportOrExport_A.FontWeight = System.Windows.FontWeights.Regular;
				TabExport.FontWeight = System.Windows.FontWeights.Regular;
				TabExport_A.FontWeight = System.Windows.FontWeights.Regular;
				TabHSN.FontWeight = System.Windows.FontWeights.Regular;
				TabHSNB2B.FontWeight = System.Windows.FontWeights.Regular;
				TabHSNB2C.FontWeight = System.Windows.FontWeights.Regular;
				TabNIL.FontWeight = System.Windows.FontWeights.Regular;
				TabATorATA.FontWeight = System.Windows.FontWeights.Regular;
				TabAT.FontWeight = System.Windows.FontWeights.Regular;
				TabATA.FontWeight = System.Windows.FontWeights.Regular;
				TabTxpdOrTxpda.FontWeight = System.Windows.FontWeights.Regular;
				TabTxpd.FontWeight = System.Windows.FontWeights.Regular;
				TabTxpdA.FontWeight = System.Windows.FontWeights.Regular;
				// The e-commerce tabs are reset only while they are visible. When hidden, they
				// keep their previous weight, and the matching checks further down are skipped as
				// well.
				if (IsEcomScheduleVisible)
				{
					TabSUPECOorSUBECOA.FontWeight = System.Windows.FontWeights.Regular;
					TabSUPECO.FontWeight = System.Windows.FontWeights.Regular;
					tabSupecoCollectTaxSec52.FontWeight = System.Windows.FontWeights.Regular;
					tabSupecoPayTaxSec9Of5.FontWeight = System.Windows.FontWeights.Regular;
					TabSUPECOA.FontWeight = System.Windows.FontWeights.Regular;
					tabSupecoaCollectTaxSec52.FontWeight = System.Windows.FontWeights.Regular;
					tabSupecoAPayTaxSec9Of5.FontWeight = System.Windows.FontWeights.Regular;
					TabEcomOrEcomA.FontWeight = System.Windows.FontWeights.Regular;
					TabEcom.FontWeight = System.Windows.FontWeights.Regular;
					tabEcomB2b.FontWeight = System.Windows.FontWeights.Regular;
					tabEcomB2c.FontWeight = System.Windows.FontWeights.Regular;
					tabEcomUrp2b.FontWeight = System.Windows.FontWeights.Regular;
					tabEcomUrp2c.FontWeight = System.Windows.FontWeights.Regular;
					TabEcomA.FontWeight = System.Windows.FontWeights.Regular;
					tabEcomB2ba.FontWeight = System.Windows.FontWeights.Regular;
					tabEcomB2ca.FontWeight = System.Windows.FontWeights.Regular;
					tabEcomUrp2ba.FontWeight = System.Windows.FontWeights.Regular;
					tabEcomUrp2ca.FontWeight = System.Windows.FontWeights.Regular;
				}

				// The null-conditional chain yields a null count when dsGSTR1 or B2BAInvs is null,
				// and the lifted comparison null > 0 is false, so nothing is bolded. A non-empty
				// filtered set always has at least one distinct tuple, so Distinct().Count() > 0
				// is true exactly when some row passes the filter. For example, a row with only
				// POS filled and CTIN, InvoiceNum and InvoiceValue all null does not count.
				if (dsGSTR1?.B2BAInvs?.Where(x => x.CTIN != null || x.InvoiceNum != null || x.InvoiceValue != null).Select(x => new { x.CTIN, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue, x.POS }).Distinct().Count() > 0)
				{
					TabB2BOrB2BA.FontWeight = System.Windows.FontWeights.Bold;
					TabB2BA.FontWeight = System.Windows.FontWeights.Bold;
					// FontWeight inherits down the WPF element tree. Setting it explicitly here
					// keeps sfb2bainv at regular weight even if it sits inside the tab that was
					// just bolded.
					sfb2bainv.FontWeight = System.Windows.FontWeights.Regular;
				}
				// B2B and B2BA share TabB2BOrB2BA, so data in either schedule bolds the group tab.
				// Only the matching child tab is bolded with it.
				if (dsGSTR1?.B2BInvs?.Where(x => x.CTIN != null || x.InvoiceNum != null || x.InvoiceValue != null).Select(x => new { x.CTIN, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue, x.POS }).Distinct().Count() > 0)
				{
					TabB2BOrB2BA.FontWeight = System.Windows.FontWeights.Bold;
					TabB2B.FontWeight = System.Windows.FontWeights.Bold;
					sfb2binv.FontWeight = System.Windows.FontWeights.Regular;
				}
				// Unlike the B2B checks, this filter uses AND. A B2CLA row counts only when POS,
				// InvoiceNum and InvoiceValue are all non-null, so a row missing any one of them
				// leaves the tab regular.
				if (dsGSTR1?.B2CLAInvs?.Where(x => (x.POS != null && x.InvoiceNum != null && x.InvoiceValue != null)).Select(x => new { x.POS, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue }).Distinct().Count() > 0)
				{
					TabB2CLOrB2CLA.FontWeight = System.Windows.FontWeights.Bold;
					TabB2CLA.FontWeight = System.Windows.FontWeights.Bold;
					sfb2clainv.FontWeight = System.Windows.FontWeights.Regular;
				}
				if (dsGSTR1?.B2CLInvs?.Where(x => (x.POS != null && x.InvoiceNum != null && x.InvoiceValue != null)).Select(x => new { x.POS, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue }).Distinct().Count() > 0)
				{
					TabB2CLOrB2CLA.FontWeight = System.Windows.FontWeights.Bold;
					TabB2CL.FontWeight = System.Windows.FontWeights.Bold;
					sfb2clinv.FontWeight = System.Windows.FontWeights.Regular;
				}
				// A row qualifies when POS and SupplyType are both set, or when Rate or
				// TaxableValue alone is set. For example, POS set with SupplyType, Rate and
				// TaxableValue all null does not count, while a lone TaxableValue does.
				if (dsGSTR1?.B2CS?.Where(x => ((x.POS != null && x.SupplyType != null) || x.Rate != null || x.TaxableValue != null)).Select(x => new { x.POS, x.SupplyType, x.Rate, x.TaxableValue }).Distinct().Count() > 0)
				{
					TabB2CSOrB2CSA.FontWeight = System.Windows.FontWeights.Bold;
					TabB2CS.FontWeight = System.Windows.FontWeights.Bold;
					sfb2csinv.FontWeight = System.Windows.FontWeights.Regular;
				}
				if (dsGSTR1?.B2CSA?.Where(x => ((x.POS != null && x.SupplyType != null) || x.Rate != null || x.TaxableValue != null)).Select(x => new { x.POS, x.SupplyType, x.Rate, x.TaxableValue }).Distinct().Count() > 0)
				{
					TabB2CSOrB2CSA.FontWeight = System.Windows.FontWeights.Bold;
					TabB2CSA.FontWeight = System.Windows.FontWeights.Bold;
					sfb2csainv.FontWeight = System.Windows.FontWeights.Regular;
				}
				// For registered credit and debit notes, any one of CGSTIN, NoteNum or
				// InvoiceValue is enough. The wider projection has no effect on whether the count
				// is above zero.
				if (dsGSTR1?.CreditDebitsRegDealer?.Where(x => x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null).Select(x => new { x.CGSTIN, x.NoteNum, x.NoteDate, x.Reason, x.PreGSTRegime, x.InvoiceNum, x.InvoiceDate, x.NoteType, x.InvoiceValue }).Distinct().Count() > 0)
				{
					TabCDNROrCDNRA.FontWeight = System.Windows.FontWeights.Bold;
					TabCDNR.FontWeight = System.Windows.FontWeights.Bold;
					sfcdninv.FontWeight = System.Windows.FontWeights.Regular;
				}
				if (dsGSTR1?.CreditDebitsRegDealerAmedment?.Where(x => x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null).Select(x => new { x.CGSTIN, x.NoteNum, x.NoteDate, x.Reason, x.PreGSTRegime, x.InvoiceNum, x.InvoiceDate, x.NoteType, x.InvoiceValue }).Distinct().Count() > 0)
				{
					TabCDNROrCDNRA.FontWeight = System.Windows.FontWeights.Bold;
					TabCDNRA.FontWeight = System.Windows.FontWeights.Bold;
					sfcdnainv.FontWeight = System.Windows.FontWeights.Regular;
				}
				// Unregistered notes are keyed only on NoteNum or TotalNoteValue. A row holding
				// only original invoice details does not count.
				if (dsGSTR1?.CreditDebitsUnRegDealer?.Where(x => x.NoteNum != null || x.TotalNoteValue != null).Select(x => new { x.NoteNum, x.NoteDate, x.ReasonCode, x.PreGSTRegime, x.NoteType, x.TotalNoteValue, x.OrginalInvoiceNum, x.OrginalInvoiceDate }).Distinct().Count() > 0)
				{
					TabCDNUROrCDNURA.FontWeight = System.Windows.FontWeights.Bold;
					TabCDNUR.FontWeight = System.Windows.FontWeights.Bold;
					sfcdnurinv.FontWeight = System.Windows.FontWeights.Regular;
				}
				if (dsGSTR1?.CreditDebitsUnRegDealerAmedment?.Where(x => x.NoteNum != null || x.TotalNoteValue != null).Select(x => new { x.NoteNum, x.NoteDate, x.ReasonCode, x.PreGSTRegime, x.NoteType, x.TotalNoteValue, x.OrginalInvoiceNum, x.OrginalInvoiceDate }).Distinct().Count() > 0)
				{
					TabCDNUROrCDNURA.FontWeight = System.Windows.FontWeights.Bold;
					TabCDNURA.FontWeight = System.Windows.FontWeights.Bold;
					sfcdnurainv.FontWeight = System.Windows.FontWeights.Regular;
				}
				// A document row counts when either end of the serial range is set. Rows with only
				// counts such as TotalNo or Cancelled are ignored.
				if (dsGSTR1?.DocIssued?.Where(x => x.FromSerailNo != null || x.ToSerialNo != null).Select(x => new { x.FromSerailNo, x.ToSerialNo, x.DocumentNo, x.TotalNo, x.Cancelled, x.NetIssue }).Distinct().Count() > 0)
				{
					TabDoc.FontWeight = System.Windows.FontWeights.Bold;
					sfDocIssue.FontWeight = System.Windows.FontWeights.Regular;
				}
				// Rate takes part in the filter but is left out of the projection. A row with only
				// Rate set still passes, and it shows up as a single all-null tuple.
				if (dsGSTR1?.Export?.Where(x => (x.ExportType != null || x.InvoiceNo != null || x.Rate != null || x.InvoiceValue != null)).Select(x => new { x.ExportType, x.InvoiceNo, x.InvoiceDate, x.InvoiceValue }).Distinct().Count() > 0)
				{
					TabExportOrExport_A.FontWeight = System.Windows.FontWeights.Bold;
					TabExport.FontWeight = System.Windows.FontWeights.Bold;
					sfexpinv.FontWeight = System.Windows.FontWeights.Regular;
				}
				if (dsGSTR1?.ExportAmedment?.Where(x => (x.ExportType != null || x.InvoiceNo != null || x.Rate != null || x.InvoiceValue != null)).Select(x => new { x.ExportType, x.InvoiceNo, x.InvoiceDate, x.InvoiceValue }).Distinct().Count() > 0)
				{
					TabExportOrExport_A.FontWeight = System.Windows.FontWeights.Bold;
					TabExport_A.FontWeight = System.Windows.FontWeights.Bold;
					sfexpainv.FontWeight = System.Windows.FontWeights.Regular;
				}
				// The flat HSN summary bolds only TabHSN. Both sfHSNSummary and sfHSNSummaryNew
				// are set to regular here, because either one may be the control shown.
				if (dsGSTR1?.HsnSac?.Where(x => (x.TotalValue != null || x.Quantity != null || x.HsnSac != null || x.Description != null || x.TaxableValue != null)).Select(x => new { x.TotalValue, x.Quantity, x.HsnSac, x.Description, x.TaxableValue }).Distinct().Count() > 0)
				{
					TabHSN.FontWeight = System.Windows.FontWeights.Bold;
					sfHSNSummary.FontWeight = System.Windows.FontWeights.Regular;
					sfHSNSummaryNew.FontWeight = System.Windows.FontWeights.Regular;
				}
				// The split B2B and B2C HSN checks run only when one of two conditions holds. The
				// first needs a start year after 2024, a FilingPeriod other than "042025" and the
				// bifurcation flag set. The second needs an ASP name containing "SANDBOX" in any
				// case, plus either FY "2023-2024" with a month after "06" or a start year after
				// 2023. For example, FY "2025-2026" with period "052025" and the flag on passes,
				// and FY "2023-2024" month "05" on a sandbox fails. If FY is shorter than four
				// characters or not numeric, the parse throws, and the outer catch skips all
				// remaining checks.
				if ((Convert.ToInt16(FY.Substring(0, 4)) > 2024 && FilingPeriod != "042025" && IsHSNBifurcationInR1andR1AImplementedInProduction == true) ||
					 (GstSession != null && ((APISession)GstSession)?.ApiSetting?.ASPName?.ToUpper()?.Contains("SANDBOX") == true && ((FY == "2023-2024" && Month != "04" && Month != "05" && Month != "06") ||
					 (Convert.ToInt16(FY.Substring(0, 4)) > 2023))))
				{
					// Data in either split summary also bolds TabHSN. TabHSN therefore ends up
					// bold if the flat summary, the B2B split or the B2C split has rows.
					if (dsGSTR1?.HsnB2BSummary?.Where(x => (x.TotalValue != null || x.Quantity != null || x.HsnSac != null || x.Description != null || x.TaxableValue != null)).Select(x => new { x.TotalValue, x.Quantity, x.HsnSac, x.Description, x.TaxableValue }).Distinct().Count() > 0)
					{
						TabHSN.FontWeight = System.Windows.FontWeights.Bold;
						TabHSNB2B.FontWeight = System.Windows.FontWeights.Bold;
						sfHSNB2BSummaryNew.FontWeight = System.Windows.FontWeights.Regular;
					}
					if (dsGSTR1?.HsnB2CSummary?.Where(x => (x.TotalValue != null || x.Quantity != null || x.HsnSac != null || x.Description != null || x.TaxableValue != null)).Select(x => new { x.TotalValue, x.Quantity, x.HsnSac, x.Description, x.TaxableValue }).Distinct().Count() > 0)
					{
						TabHSN.FontWeight = System.Windows.FontWeights.Bold;
						TabHSNB2C.FontWeight = System.Windows.FontWeights.Bold;
						sfHSNB2CSummaryNew.FontWeight = System.Windows.FontWeights.Regular;
					}
				}
				// A nil-rated row counts when any one of the three supply amounts is present. A
				// zero amount is not null, so it counts.
				if (dsGSTR1?.Nil?.Where(x => (x.NilRatedOutSuppAmount != null || x.NonGstOutSuppAmount != null || x.ExemptedOutSuppAmount != null)).Select(x => new { x.NilRatedOutSuppAmount, x.NonGstOutSuppAmount, x.ExemptedOutSuppAmount }).Distinct().Count() > 0)
				{
					TabNIL.FontWeight = System.Windows.FontWeights.Bold;
					sfnil.FontWeight = System.Windows.FontWeights.Regular;
				}
				// POS and SupplyType use IsNullOrEmpty, so empty strings count as absent here,
				// unlike the plain null checks used elsewhere. A row with only AdvanceReceivedAmt
				// still passes, because the projection of two nulls is still one tuple.
				if (dsGSTR1?.TaxLiabilities?.Where(x => (!String.IsNullOrEmpty(x.POS) || !String.IsNullOrEmpty(x.SupplyType) || x.AdvanceReceivedAmt != null)).Select(x => new { x.POS, x.SupplyType }).Distinct().Count() > 0)
				{
					TabATorATA.FontWeight = System.Windows.FontWeights.Bold;
					TabAT.FontWeight = System.Windows.FontWeights.Bold;
					sfAT.FontWeight = System.Windows.FontWeights.Regular;
				}
				// The amendment rows go through the same test as TaxLiabilities and share
				// TabATorATA with it.
				if (dsGSTR1?.TaxLiabilitiesAmedment?.Where(x => (!String.IsNullOrEmpty(x.POS) || !String.IsNullOrEmpty(x.SupplyType) || x.AdvanceReceivedAmt != null)).Select(x => new { x.POS, x.SupplyType }).Distinct().Count() > 0)
				{
					TabATorATA.FontWeight = System.Windows.FontWeights.Bold;
					TabATA.FontWeight = System.Windows.FontWeights.Bold;
					sfATA.FontWeight = System.Windows.FontWeights.Regular;
				}
				// The tax-paid schedules use AdvanceAdjustedAmount in place of AdvanceReceivedAmt.
				// Otherwise the rule is the same as for the advance schedules above.
				if (dsGSTR1?.taxPaid?.Where(x => (!String.IsNullOrEmpty(x.POS) || !String.IsNullOrEmpty(x.SupplyType) || x.AdvanceAdjustedAmount != null)).Select(x => new { x.POS, x.SupplyType }).Distinct().Count() > 0)
				{
					TabTxpdOrTxpda.FontWeight = System.Windows.FontWeights.Bold;
					TabTxpd.FontWeight = System.Windows.FontWeights.Bold;
					sfTxpd.FontWeight = System.Windows.FontWeights.Regular;
				}
				if (dsGSTR1?.taxPaidAmedment?.Where(x => (!String.IsNullOrEmpty(x.POS) || !String.IsNullOrEmpty(x.SupplyType) || x.AdvanceAdjustedAmount != null)).Select(x => new { x.POS, x.SupplyType }).Distinct().Count() > 0)
				{
					TabTxpdOrTxpda.FontWeight = System.Windows.FontWeights.Bold;
					TabTxpdA.FontWeight = System.Windows.FontWeights.Bold;
					sfTxpda.FontWeight = System.Windows.FontWeights.Regular;
				}

				// This uses the same visibility flag as the reset, so hidden e-commerce tabs are
				// neither reset nor bolded.
				if (IsEcomScheduleVisible)
				{
					// The empty catch swallows any failure in the e-commerce checks. The checks
					// after the failing one are skipped, and nothing reaches the logger below.
					try
					{
						// These checks count the filtered rows without Distinct, which gives the
						// same yes-or-no result. Three levels are bolded at once: the supplier
						// group tab, the original or amendment tab, and the section sub-tab.
						if (dsGSTR1?.SupEcoSec52Detail?.Where(x => (x.ETIN != null || x.SupplierVal != null || x.CGSTAmt != null || x.SGSTAmt != null || x.IGSTAmt != null)).Count() > 0)
						{
							TabSUPECOorSUBECOA.FontWeight = System.Windows.FontWeights.Bold;
							TabSUPECO.FontWeight = System.Windows.FontWeights.Bold;
							tabSupecoCollectTaxSec52.FontWeight = System.Windows.FontWeights.Bold;
							sfSupEcoSec52.FontWeight = System.Windows.FontWeights.Regular;
						}
						if (dsGSTR1?.SupEcoSec9Of5Detail?.Where(x => (x.ETIN != null || x.SupplierVal != null || x.CGSTAmt != null || x.SGSTAmt != null || x.IGSTAmt != null)).Count() > 0)
						{
							TabSUPECOorSUBECOA.FontWeight = System.Windows.FontWeights.Bold;
							TabSUPECO.FontWeight = System.Windows.FontWeights.Bold;
							tabSupecoPayTaxSec9Of5.FontWeight = System.Windows.FontWeights.Bold;
							sfSupEcoSec9Of5.FontWeight = System.Windows.FontWeights.Regular;
						}
						if (dsGSTR1?.SupEcoASec52Detail?.Where(x => (x.ETIN != null || x.SupplierVal != null || x.CGSTAmt != null || x.SGSTAmt != null || x.IGSTAmt != null)).Count() > 0)
						{
							TabSUPECOorSUBECOA.FontWeight = System.Windows.FontWeights.Bold;
							TabSUPECOA.FontWeight = System.Windows.FontWeights.Bold;
							tabSupecoaCollectTaxSec52.FontWeight = System.Windows.FontWeights.Bold;
							sfSupEcoASec52.FontWeight = System.Windows.FontWeights.Regular;
						}
						if (dsGSTR1?.SupEcoASec9Of5Detail?.Where(x => (x.ETIN != null || x.SupplierVal != null || x.CGSTAmt != null || x.SGSTAmt != null || x.IGSTAmt != null)).Count() > 0)
						{
							TabSUPECOorSUBECOA.FontWeight = System.Windows.FontWeights.Bold;
							TabSUPECOA.FontWeight = System.Windows.FontWeights.Bold;
							tabSupecoAPayTaxSec9Of5.FontWeight = System.Windows.FontWeights.Bold;
							sfSupEcoASec9Of5.FontWeight = System.Windows.FontWeights.Regular;
						}
						// InvNo is tested with IsNullOrEmpty, so an empty invoice number alone
						// does not make a row count. Any of the other fields being non-null does.
						if (dsGSTR1?.EcomB2bDetail?.Where(x => (x.RTIN != null || x.STIN != null || x.SupplierInvoiceVal != null || x.TaxableValue != null || !String.IsNullOrEmpty(x.InvNo) || x.CGSTAmt != null || x.SGSTAmt != null || x.IGSTAmt != null)).Count() > 0)
						{
							TabEcomOrEcomA.FontWeight = System.Windows.FontWeights.Bold;
							TabEcom.FontWeight = System.Windows.FontWeights.Bold;
							tabEcomB2b.FontWeight = System.Windows.FontWeights.Bold;
							sfEcomB2binv.FontWeight = System.Windows.FontWeights.Regular;
						}
						// B2C rows have no recipient or invoice number. Supplier, place, supply
						// type, taxable value or any tax amount qualifies a row.
						if (dsGSTR1?.EcomB2cDetail?.Where(x => (x.STIN != null || x.POS != null || x.SupplyType != null || x.TaxableValue != null || x.CGSTAmt != null || x.SGSTAmt != null || x.IGSTAmt != null)).Count() > 0)
						{
							TabEcomOrEcomA.FontWeight = System.Windows.FontWeights.Bold;
							TabEcom.FontWeight = System.Windows.FontWeights.Bold;
							tabEcomB2c.FontWeight = System.Windows.FontWeights.Bold;
							sfEcomB2cinv.FontWeight = System.Windows.FontWeights.Regular;
						}
						// Unregistered-to-business rows test InvNo only for null, so an empty
						// string here does count.
						if (dsGSTR1?.EcomUrpToBDetail?.Where(x => (x.RTIN != null || x.POS != null || x.InvNo != null || x.SupplyType != null || x.TaxableValue != null || x.CGSTAmt != null || x.SGSTAmt != null || x.IGSTAmt != null)).Count() > 0)
						{
							TabEcomOrEcomA.FontWeight = System.Windows.FontWeights.Bold;
							TabEcom.FontWeight = System.Windows.FontWeights.Bold;
							tabEcomUrp2b.FontWeight = System.Windows.FontWeights.Bold;
							sfEcomUrp2binv.FontWeight = System.Windows.FontWeights.Regular;
						}
						// This filter checks the same fields as the unregistered-to-consumer
						// amendment check below.
						if (dsGSTR1?.EcomUrpToCDetail?.Where(x => (x.POS != null || x.SupplyType != null || x.TaxableValue != null || x.CGSTAmt != null || x.SGSTAmt != null || x.IGSTAmt != null)).Count() > 0)
						{
							TabEcomOrEcomA.FontWeight = System.Windows.FontWeights.Bold;
							TabEcom.FontWeight = System.Windows.FontWeights.Bold;
							tabEcomUrp2c.FontWeight = System.Windows.FontWeights.Bold;
							sfEcomUrp2cinv.FontWeight = System.Windows.FontWeights.Regular;
						}

						// The amendment tabs share TabEcomOrEcomA with the original e-commerce
						// tabs, so data in either bolds the group tab.
						if (dsGSTR1?.EcomB2baDetail?.Where(x => (x.RTIN != null || x.STIN != null || x.SupplierInvoiceVal != null || x.TaxableValue != null ||
							!String.IsNullOrEmpty(x.InvNo) || x.CGSTAmt != null || x.SGSTAmt != null || x.IGSTAmt != null)).Count() > 0)
						{
							TabEcomOrEcomA.FontWeight = System.Windows.FontWeights.Bold;
							TabEcomA.FontWeight = System.Windows.FontWeights.Bold;
							tabEcomB2ba.FontWeight = System.Windows.FontWeights.Bold;
							sfEcomB2bainv.FontWeight = System.Windows.FontWeights.Regular;
						}
						// OriginalSTIN counts only when it is non-empty, while STIN and the other
						// fields count whenever they are non-null.
						if (dsGSTR1?.EcomB2caDetail?.Where(x => (!String.IsNullOrEmpty(x.OriginalSTIN) || x.STIN != null || x.POS != null || x.SupplyType != null ||
							x.TaxableValue != null || x.CGSTAmt != null || x.SGSTAmt != null || x.IGSTAmt != null)).Count() > 0)
						{
							TabEcomOrEcomA.FontWeight = System.Windows.FontWeights.Bold;
							TabEcomA.FontWeight = System.Windows.FontWeights.Bold;
							tabEcomB2ca.FontWeight = System.Windows.FontWeights.Bold;
							sfEcomB2cainv.FontWeight = System.Windows.FontWeights.Regular;
						}
						// Original RTIN or invoice number alone qualifies a row, provided it is
						// non-empty.
						if (dsGSTR1?.EcomUrpToBaDetail?.Where(x => (!String.IsNullOrEmpty(x.OriginalRTIN) || !String.IsNullOrEmpty(x.OriginalInvNo) || x.RTIN != null || x.POS != null || x.InvNo != null || x.SupplyType != null ||
							x.TaxableValue != null || x.CGSTAmt != null || x.SGSTAmt != null || x.IGSTAmt != null)).Count() > 0)
						{
							TabEcomOrEcomA.FontWeight = System.Windows.FontWeights.Bold;
							TabEcomA.FontWeight = System.Windows.FontWeights.Bold;
							tabEcomUrp2ba.FontWeight = System.Windows.FontWeights.Bold;
							sfEcomUrp2bainv.FontWeight = System.Windows.FontWeights.Regular;
						}
						// This is the last e-commerce check. Any earlier exception inside this try
						// skips it silently.
						if (dsGSTR1?.EcomUrpToCaDetail?.Where(x => (x.POS != null || x.SupplyType != null || x.TaxableValue != null || x.CGSTAmt != null || x.SGSTAmt != null || x.IGSTAmt != null)).Count() > 0)
						{
							TabEcomOrEcomA.FontWeight = System.Windows.FontWeights.Bold;
							TabEcomA.FontWeight = System.Windows.FontWeights.Bold;
							tabEcomUrp2ca.FontWeight = System.Windows.FontWeights.Bold;
							sfEcomUrp2cainv.FontWeight = System.Windows.FontWeights.Regular;
						}
					}
					catch
					{

					}
				}
			}
			catch (Exception ex)
			{
				// An exception here leaves every tab already reset at regular weight, and every
				// later schedule stays unmarked. The error is logged through ProgressPanel and not
				// rethrown.
				Logger.DBError(ex, ProgressPanel);
			}
		}
	}
}
