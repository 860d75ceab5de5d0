/*
 * Decides whether the GSTR-1 data loaded into DataSource holds any reportable figures, so the
 * upload can be treated as a nil return. Every section collection is scanned in a fixed order, and
 * the first row with a positive amount ends the check. Two groups of sections are checked only
 * under extra conditions: the HSN B2B and B2C summaries depend on FY, FilingPeriod and a
 * production flag, and the e-commerce sections depend on IsCorporateVersion and
 * IsEcomScheduleVisible.
 */
using Syncfusion.UI.Xaml.Grid;
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;
using EvviTo.API;
using EvviTo.Controls.Common;
using EvviTo.Core;

namespace EvviTo.Controls.GSTR
{
	public partial class GSTR1Upload : ApiUCBase
	{
		/// <summary>
		/// Returns true only when DataSource is set and no checked section has a qualifying row. It
		/// returns false when DataSource is null, when any row qualifies, or when the check throws.
		/// </summary>
		private bool IsNilReturn()
		{
			// A missing data set is reported as not nil. It is not treated as an empty return.
			if (DataSource == null)
			{
				return false;
			}
			// Stays true unless the catch block runs. Every early exit inside the try returns
			// false directly.
			bool result = true;
			try
			{
				Gstr1 dataSource = DataSource;
				// If the collection is null, the count is a null int?, and the lifted comparison
				// null > 0 is false, so an absent section counts as empty. For example, invoice
				// values 0.0 and 150.0 give a count of 1, which returns false. Zero or negative
				// values never qualify.
				int? num = ((dataSource != null) ? dataSource.B2BInvs?.Where((Gstr1.B2BInv x) => x.InvoiceValue > 0.0).Count() : null);
				if (num > 0)
				{
					return false;
				}
				Gstr1 dataSource2 = DataSource;
				num = ((dataSource2 != null) ? dataSource2.B2BAInvs?.Where((Gstr1.B2BAInv x) => x.InvoiceValue > 0.0).Count() : null);
				if (num > 0)
				{
					return false;
				}
				Gstr1 dataSource3 = DataSource;
				num = ((dataSource3 != null) ? dataSource3.B2CLInvs?.Where((Gstr1.B2CLInv x) => x.InvoiceValue > 0.0).Count() : null);
				if (num > 0)
				{
					return false;
				}
				Gstr1 dataSource4 = DataSource;
				num = ((dataSource4 != null) ? dataSource4.B2CLAInvs?.Where((Gstr1.B2CLAInv x) => x.InvoiceValue > 0.0).Count() : null);
				if (num > 0)
				{
					return false;
				}
				Gstr1 dataSource5 = DataSource;
				// The B2CS sections and the credit/debit sections test TaxableValue, while the
				// invoice sections above test InvoiceValue.
				num = ((dataSource5 != null) ? dataSource5.B2CS?.Where((Gstr1.B2CSInv x) => x.TaxableValue > 0.0).Count() : null);
				if (num > 0)
				{
					return false;
				}
				Gstr1 dataSource6 = DataSource;
				num = ((dataSource6 != null) ? dataSource6.B2CSA?.Where((Gstr1.B2CSAInv x) => x.TaxableValue > 0.0).Count() : null);
				if (num > 0)
				{
					return false;
				}
				Gstr1 dataSource7 = DataSource;
				num = ((dataSource7 != null) ? dataSource7.CreditDebitsRegDealer?.Where((Gstr1.CreditDebitRegistredDealer x) => x.TaxableValue > 0.0).Count() : null);
				if (num > 0)
				{
					return false;
				}
				Gstr1 dataSource8 = DataSource;
				num = ((dataSource8 != null) ? dataSource8.CreditDebitsRegDealerAmedment?.Where((Gstr1.CreditDebitRegistredDealerAmendment x) => x.TaxableValue > 0.0).Count() : null);
				if (num > 0)
				{
					return false;
				}
				Gstr1 dataSource9 = DataSource;
				num = ((dataSource9 != null) ? dataSource9.CreditDebitsUnRegDealer?.Where((Gstr1.CreditDebitUnRegistredDealer x) => x.TaxableValue > 0.0).Count() : null);
				if (num > 0)
				{
					return false;
				}
				Gstr1 dataSource10 = DataSource;
				num = ((dataSource10 != null) ? dataSource10.CreditDebitsUnRegDealerAmedment?.Where((Gstr1.CreditDebitUnRegistredDealerAmedment x) => x.TaxableValue > 0.0).Count() : null);
				if (num > 0)
				{
					return false;
				}
				Gstr1 dataSource11 = DataSource;
				// An HSN row qualifies on either field, so a row with Quantity 5 and TaxableValue
				// 0 still makes the return non-nil.
				num = ((dataSource11 != null) ? dataSource11.HsnSac?.Where((Gstr1.HsnSummary x) => x.TaxableValue > 0.0 || x.Quantity > 0.0).Count() : null);
				if (num > 0)
				{
					return false;
				}
				// The first four characters of FY are parsed as a year. For example, "2025-26"
				// gives 2025, which passes the check, but period "042025" is still excluded. If FY
				// is null, shorter than four characters or not numeric, the call throws, and the
				// catch block returns false.
				if (Convert.ToInt16(FY.Substring(0, 4)) > 2024 && FilingPeriod != "042025" && IsHSNBifurcationInR1andR1AImplementedInProduction)
				{
					Gstr1 dataSource12 = DataSource;
					num = ((dataSource12 != null) ? dataSource12.HsnB2BSummary?.Where((Gstr1.HsnB2BSummaryDetail x) => x.TaxableValue > 0.0 || x.Quantity > 0.0).Count() : null);
					if (num > 0)
					{
						return false;
					}
					Gstr1 dataSource13 = DataSource;
					num = ((dataSource13 != null) ? dataSource13.HsnB2CSummary?.Where((Gstr1.HsnB2CSummaryDetail x) => x.TaxableValue > 0.0 || x.Quantity > 0.0).Count() : null);
					if (num > 0)
					{
						return false;
					}
				}
				Gstr1 dataSource14 = DataSource;
				// A nil-supply row qualifies if any one of its three amounts is positive.
				num = ((dataSource14 != null) ? dataSource14.Nil?.Where((Gstr1.NilSupply x) => (x.NilRatedOutSuppAmount > 0.0 || x.NonGstOutSuppAmount > 0.0) || x.ExemptedOutSuppAmount > 0.0).Count() : null);
				if (num > 0)
				{
					return false;
				}
				Gstr1 dataSource15 = DataSource;
				// The advance sections compare the received amount here and the adjusted amount in
				// the taxPaid sections below.
				num = ((dataSource15 != null) ? dataSource15.TaxLiabilities?.Where((Gstr1.TaxLiability x) => x.AdvanceReceivedAmt > 0.0).Count() : null);
				if (num > 0)
				{
					return false;
				}
				Gstr1 dataSource16 = DataSource;
				num = ((dataSource16 != null) ? dataSource16.TaxLiabilitiesAmedment?.Where((Gstr1.TaxLiabilityAmedment x) => x.AdvanceReceivedAmt > 0.0).Count() : null);
				if (num > 0)
				{
					return false;
				}
				Gstr1 dataSource17 = DataSource;
				num = ((dataSource17 != null) ? dataSource17.taxPaid?.Where((Gstr1.TaxPaid x) => x.AdvanceAdjustedAmount > 0.0).Count() : null);
				if (num > 0)
				{
					return false;
				}
				Gstr1 dataSource18 = DataSource;
				num = ((dataSource18 != null) ? dataSource18.taxPaidAmedment?.Where((Gstr1.TaxPaidAmedment x) => x.AdvanceAdjustedAmount > 0.0).Count() : null);
				if (num > 0)
				{
					return false;
				}
				Gstr1 dataSource19 = DataSource;
				// A document row qualifies on a non-empty FromSerailNo even when DocumentNo is 0.
				num = ((dataSource19 != null) ? dataSource19.DocIssued?.Where((Gstr1.DocumentIssued x) => !string.IsNullOrEmpty(x.FromSerailNo) || x.DocumentNo > 0).Count() : null);
				if (num > 0)
				{
					return false;
				}
				// When either flag is false, the e-commerce sections are skipped entirely, even if
				// they contain data.
				if (IsCorporateVersion && IsEcomScheduleVisible)
				{
					Gstr1 dataSource20 = DataSource;
					num = ((dataSource20 != null) ? dataSource20.SupEcoSec52Detail?.Where((Gstr1.DBSupEcoSec52Detail x) => x.SupplierVal > 0.0).Count() : null);
					if (num > 0)
					{
						return false;
					}
					Gstr1 dataSource21 = DataSource;
					num = ((dataSource21 != null) ? dataSource21.SupEcoSec9Of5Detail?.Where((Gstr1.DBSupEcoSec9Of5Detail x) => x.SupplierVal > 0.0).Count() : null);
					if (num > 0)
					{
						return false;
					}
					Gstr1 dataSource22 = DataSource;
					num = ((dataSource22 != null) ? dataSource22.SupEcoASec52Detail?.Where((Gstr1.DBSupEcoASec52Detail x) => x.SupplierVal > 0.0).Count() : null);
					if (num > 0)
					{
						return false;
					}
					Gstr1 dataSource23 = DataSource;
					num = ((dataSource23 != null) ? dataSource23.SupEcoASec9Of5Detail?.Where((Gstr1.DBSupEcoASec9Of5Detail x) => x.SupplierVal > 0.0).Count() : null);
					if (num > 0)
					{
						return false;
					}
					Gstr1 dataSource24 = DataSource;
					// The B2B and URP-to-B variants use SupplierInvoiceVal, while the B2C and
					// URP-to-C variants use TaxableValue.
					num = ((dataSource24 != null) ? dataSource24.EcomB2bDetail?.Where((Gstr1.DBEcomB2bDetail x) => x.SupplierInvoiceVal > 0.0).Count() : null);
					if (num > 0)
					{
						return false;
					}
					Gstr1 dataSource25 = DataSource;
					num = ((dataSource25 != null) ? dataSource25.EcomB2cDetail?.Where((Gstr1.DBEcomB2cDetail x) => x.TaxableValue > 0.0).Count() : null);
					if (num > 0)
					{
						return false;
					}
					Gstr1 dataSource26 = DataSource;
					num = ((dataSource26 != null) ? dataSource26.EcomUrpToBDetail?.Where((Gstr1.DBEcomUrpToBDetail x) => x.SupplierInvoiceVal > 0.0).Count() : null);
					if (num > 0)
					{
						return false;
					}
					Gstr1 dataSource27 = DataSource;
					num = ((dataSource27 != null) ? dataSource27.EcomUrpToCDetail?.Where((Gstr1.DBEcomUrpToCDetail x) => x.TaxableValue > 0.0).Count() : null);
					if (num > 0)
					{
						return false;
					}
					Gstr1 dataSource28 = DataSource;
					num = ((dataSource28 != null) ? dataSource28.EcomB2baDetail?.Where((Gstr1.DBEcomB2baDetail x) => x.SupplierInvoiceVal > 0.0).Count() : null);
					if (num > 0)
					{
						return false;
					}
					Gstr1 dataSource29 = DataSource;
					num = ((dataSource29 != null) ? dataSource29.EcomB2caDetail?.Where((Gstr1.DBEcomB2caDetail x) => x.TaxableValue > 0.0).Count() : null);
					if (num > 0)
					{
						return false;
					}
					Gstr1 dataSource30 = DataSource;
					num = ((dataSource30 != null) ? dataSource30.EcomUrpToBaDetail?.Where((Gstr1.DBEcomUrpToBaDetail x) => x.SupplierInvoiceVal > 0.0).Count() : null);
					if (num > 0)
					{
						return false;
					}
					Gstr1 dataSource31 = DataSource;
					num = ((dataSource31 != null) ? dataSource31.EcomUrpToCaDetail?.Where((Gstr1.DBEcomUrpToCaDetail x) => x.TaxableValue > 0.0).Count() : null);
					if (num > 0)
					{
						return false;
					}
				}
			}
			catch (Exception exception)
			{
				// Any failure, such as a bad FY, is logged and then reported as not nil. This
				// means an error never lets the data pass as a nil return.
				Logger.Error(exception);
				result = false;
			}
			// Reaching this point means every checked section was null, empty, or had no positive
			// amounts.
			return result;
		}
	}
}
