/*
 * Holds stateless single-row helpers over the upload control's row and summary types, plus the
 * value-compared key classes some of them build. Each helper takes one row and returns a bool, a
 * key object or a nullable number, which is the shape a Where, GroupBy or Select call takes. The
 * bool helpers compare a flag, a section name or a type against a fixed literal, or check whether
 * a row holds any data at all. The key selectors wrap chosen row fields in ValueKey subclasses, so
 * rows whose fields match fall into the same group. Many helpers have numbered or "Again" twins
 * that apply the same rule, so a rule change has to be made in every twin.
 */
using System;
using System.Windows.Markup;
using EvviTo.Controls;
using EvviTo.Controls.Common;
using static EvviTo.Core.Gstr1;
using SectionSummary = EvviTo.Core.Gstr1Return.Gstr1Summary.SectionSummary;
using NilSecSummary = EvviTo.Core.Gstr1Return.Gstr1Summary.NilSecSummary;

namespace EvviTo.Controls.GSTR
{
	public partial class GSTR1Upload : ApiUCBase
	{
		private sealed partial class UploadPredicates
		{
			/// <summary>
			/// String == is ordinal and case-sensitive, so a null, empty or lowercase ctlUploadFlag
			/// matches none of "U", "E" or "V". Each row type gets five tests in the same order: U,
			/// E, V, then U and E again.
			/// </summary>
			internal bool B2BFlagIsU(B2BInv x)
			{
				return x.ctlUploadFlag == "U";
			}

			internal bool B2BFlagIsE(B2BInv x)
			{
				return x.ctlUploadFlag == "E";
			}

			internal bool B2BFlagIsV(B2BInv x)
			{
				return x.ctlUploadFlag == "V";
			}

			/// <summary>
			/// Returns exactly what B2BFlagIsU returns. Every "Again" method below repeats its
			/// plain twin in the same way.
			/// </summary>
			internal bool B2BFlagIsUAgain(B2BInv x)
			{
				return x.ctlUploadFlag == "U";
			}

			internal bool B2BFlagIsEAgain(B2BInv x)
			{
				return x.ctlUploadFlag == "E";
			}

			/// <summary>
			/// Same five flag tests as the B2B group, applied to amended B2BAInv rows.
			/// </summary>
			internal bool B2BAFlagIsU(B2BAInv x)
			{
				return x.ctlUploadFlag == "U";
			}

			internal bool B2BAFlagIsE(B2BAInv x)
			{
				return x.ctlUploadFlag == "E";
			}

			internal bool B2BAFlagIsV(B2BAInv x)
			{
				return x.ctlUploadFlag == "V";
			}

			internal bool B2BAFlagIsUAgain(B2BAInv x)
			{
				return x.ctlUploadFlag == "U";
			}

			internal bool B2BAFlagIsEAgain(B2BAInv x)
			{
				return x.ctlUploadFlag == "E";
			}

			/// <summary>
			/// The flag tests from here to the E-commerce groups follow the same pattern. Only the
			/// row type changes; the literals do not.
			/// </summary>
			internal bool SupEcoSec52FlagIsU(DBSupEcoSec52Detail x)
			{
				return x.ctlUploadFlag == "U";
			}

			internal bool SupEcoSec52FlagIsE(DBSupEcoSec52Detail x)
			{
				return x.ctlUploadFlag == "E";
			}

			internal bool SupEcoSec52FlagIsV(DBSupEcoSec52Detail x)
			{
				return x.ctlUploadFlag == "V";
			}

			internal bool SupEcoSec52FlagIsUAgain(DBSupEcoSec52Detail x)
			{
				return x.ctlUploadFlag == "U";
			}

			internal bool SupEcoSec52FlagIsEAgain(DBSupEcoSec52Detail x)
			{
				return x.ctlUploadFlag == "E";
			}

			internal bool SupEcoSec9Of5FlagIsU(DBSupEcoSec9Of5Detail x)
			{
				return x.ctlUploadFlag == "U";
			}

			internal bool SupEcoSec9Of5FlagIsE(DBSupEcoSec9Of5Detail x)
			{
				return x.ctlUploadFlag == "E";
			}

			internal bool SupEcoSec9Of5FlagIsV(DBSupEcoSec9Of5Detail x)
			{
				return x.ctlUploadFlag == "V";
			}

			internal bool SupEcoSec9Of5FlagIsUAgain(DBSupEcoSec9Of5Detail x)
			{
				return x.ctlUploadFlag == "U";
			}

			internal bool SupEcoSec9Of5FlagIsEAgain(DBSupEcoSec9Of5Detail x)
			{
				return x.ctlUploadFlag == "E";
			}

			internal bool SupEcoASec52FlagIsU(DBSupEcoASec52Detail x)
			{
				return x.ctlUploadFlag == "U";
			}

			internal bool SupEcoASec52FlagIsE(DBSupEcoASec52Detail x)
			{
				return x.ctlUploadFlag == "E";
			}

			internal bool SupEcoASec52FlagIsV(DBSupEcoASec52Detail x)
			{
				return x.ctlUploadFlag == "V";
			}

			internal bool SupEcoASec52FlagIsUAgain(DBSupEcoASec52Detail x)
			{
				return x.ctlUploadFlag == "U";
			}

			internal bool SupEcoASec52FlagIsEAgain(DBSupEcoASec52Detail x)
			{
				return x.ctlUploadFlag == "E";
			}

			internal bool SupEcoASec9Of5FlagIsU(DBSupEcoASec9Of5Detail x)
			{
				return x.ctlUploadFlag == "U";
			}

			internal bool SupEcoASec9Of5FlagIsE(DBSupEcoASec9Of5Detail x)
			{
				return x.ctlUploadFlag == "E";
			}

			internal bool SupEcoASec9Of5FlagIsV(DBSupEcoASec9Of5Detail x)
			{
				return x.ctlUploadFlag == "V";
			}

			internal bool SupEcoASec9Of5FlagIsUAgain(DBSupEcoASec9Of5Detail x)
			{
				return x.ctlUploadFlag == "U";
			}

			internal bool SupEcoASec9Of5FlagIsEAgain(DBSupEcoASec9Of5Detail x)
			{
				return x.ctlUploadFlag == "E";
			}

			/// <summary>
			/// The E-commerce detail types each get their own five-test group because the methods
			/// take concrete parameter types, not a shared base.
			/// </summary>
			internal bool EcomB2bFlagIsU(DBEcomB2bDetail x)
			{
				return x.ctlUploadFlag == "U";
			}

			internal bool EcomB2bFlagIsE(DBEcomB2bDetail x)
			{
				return x.ctlUploadFlag == "E";
			}

			internal bool EcomB2bFlagIsV(DBEcomB2bDetail x)
			{
				return x.ctlUploadFlag == "V";
			}

			internal bool EcomB2bFlagIsUAgain(DBEcomB2bDetail x)
			{
				return x.ctlUploadFlag == "U";
			}

			internal bool EcomB2bFlagIsEAgain(DBEcomB2bDetail x)
			{
				return x.ctlUploadFlag == "E";
			}

			internal bool EcomB2cFlagIsU(DBEcomB2cDetail x)
			{
				return x.ctlUploadFlag == "U";
			}

			internal bool EcomB2cFlagIsE(DBEcomB2cDetail x)
			{
				return x.ctlUploadFlag == "E";
			}

			internal bool EcomB2cFlagIsV(DBEcomB2cDetail x)
			{
				return x.ctlUploadFlag == "V";
			}

			internal bool EcomB2cFlagIsUAgain(DBEcomB2cDetail x)
			{
				return x.ctlUploadFlag == "U";
			}

			internal bool EcomB2cFlagIsEAgain(DBEcomB2cDetail x)
			{
				return x.ctlUploadFlag == "E";
			}

			internal bool EcomUrpToBFlagIsU(DBEcomUrpToBDetail x)
			{
				return x.ctlUploadFlag == "U";
			}

			internal bool EcomUrpToBFlagIsE(DBEcomUrpToBDetail x)
			{
				return x.ctlUploadFlag == "E";
			}

			internal bool EcomUrpToBFlagIsV(DBEcomUrpToBDetail x)
			{
				return x.ctlUploadFlag == "V";
			}

			internal bool EcomUrpToBFlagIsUAgain(DBEcomUrpToBDetail x)
			{
				return x.ctlUploadFlag == "U";
			}

			internal bool EcomUrpToBFlagIsEAgain(DBEcomUrpToBDetail x)
			{
				return x.ctlUploadFlag == "E";
			}

			internal bool EcomUrpToCFlagIsU(DBEcomUrpToCDetail x)
			{
				return x.ctlUploadFlag == "U";
			}

			internal bool EcomUrpToCFlagIsE(DBEcomUrpToCDetail x)
			{
				return x.ctlUploadFlag == "E";
			}

			internal bool EcomUrpToCFlagIsV(DBEcomUrpToCDetail x)
			{
				return x.ctlUploadFlag == "V";
			}

			internal bool EcomUrpToCFlagIsUAgain(DBEcomUrpToCDetail x)
			{
				return x.ctlUploadFlag == "U";
			}

			internal bool EcomUrpToCFlagIsEAgain(DBEcomUrpToCDetail x)
			{
				return x.ctlUploadFlag == "E";
			}

			internal bool EcomB2baFlagIsU(DBEcomB2baDetail x)
			{
				return x.ctlUploadFlag == "U";
			}

			internal bool EcomB2baFlagIsE(DBEcomB2baDetail x)
			{
				return x.ctlUploadFlag == "E";
			}

			internal bool EcomB2baFlagIsV(DBEcomB2baDetail x)
			{
				return x.ctlUploadFlag == "V";
			}

			internal bool EcomB2baFlagIsUAgain(DBEcomB2baDetail x)
			{
				return x.ctlUploadFlag == "U";
			}

			internal bool EcomB2baFlagIsEAgain(DBEcomB2baDetail x)
			{
				return x.ctlUploadFlag == "E";
			}

			internal bool EcomB2caFlagIsU(DBEcomB2caDetail x)
			{
				return x.ctlUploadFlag == "U";
			}

			internal bool EcomB2caFlagIsE(DBEcomB2caDetail x)
			{
				return x.ctlUploadFlag == "E";
			}

			internal bool EcomB2caFlagIsV(DBEcomB2caDetail x)
			{
				return x.ctlUploadFlag == "V";
			}

			internal bool EcomB2caFlagIsUAgain(DBEcomB2caDetail x)
			{
				return x.ctlUploadFlag == "U";
			}

			internal bool EcomB2caFlagIsEAgain(DBEcomB2caDetail x)
			{
				return x.ctlUploadFlag == "E";
			}

			internal bool EcomUrpToBaFlagIsU(DBEcomUrpToBaDetail x)
			{
				return x.ctlUploadFlag == "U";
			}

			internal bool EcomUrpToBaFlagIsE(DBEcomUrpToBaDetail x)
			{
				return x.ctlUploadFlag == "E";
			}

			internal bool EcomUrpToBaFlagIsV(DBEcomUrpToBaDetail x)
			{
				return x.ctlUploadFlag == "V";
			}

			internal bool EcomUrpToBaFlagIsUAgain(DBEcomUrpToBaDetail x)
			{
				return x.ctlUploadFlag == "U";
			}

			internal bool EcomUrpToBaFlagIsEAgain(DBEcomUrpToBaDetail x)
			{
				return x.ctlUploadFlag == "E";
			}

			internal bool EcomUrpToCaFlagIsU(DBEcomUrpToCaDetail x)
			{
				return x.ctlUploadFlag == "U";
			}

			internal bool EcomUrpToCaFlagIsE(DBEcomUrpToCaDetail x)
			{
				return x.ctlUploadFlag == "E";
			}

			internal bool EcomUrpToCaFlagIsV(DBEcomUrpToCaDetail x)
			{
				return x.ctlUploadFlag == "V";
			}

			internal bool EcomUrpToCaFlagIsUAgain(DBEcomUrpToCaDetail x)
			{
				return x.ctlUploadFlag == "U";
			}

			internal bool EcomUrpToCaFlagIsEAgain(DBEcomUrpToCaDetail x)
			{
				return x.ctlUploadFlag == "E";
			}

			/// <summary>
			/// IsNullOrEmpty treats "" as missing. This differs from the row-has-data checks below,
			/// which test only for null.
			/// </summary>
			internal bool B2BHasInvoiceNum(B2BInv x)
			{
				return !string.IsNullOrEmpty(x.InvoiceNum);
			}

			/// <summary>
			/// A B2CS row with POS null or "" fails this test.
			/// </summary>
			internal bool B2CSHasPOS(B2CSInv x)
			{
				return !string.IsNullOrEmpty(x.POS);
			}

			/// <summary>
			/// Returns false only when TotalValue, Quantity and TaxableValue have no value and
			/// HsnSac and Description are both null. For example, a row whose only content is
			/// Description "" counts as data, because "" is not null.
			/// </summary>
			internal bool HsnB2BRowHasData(HsnB2BSummaryDetail x)
			{
				if (!x.TotalValue.HasValue)
				{
					if (!x.Quantity.HasValue && x.HsnSac == null && x.Description == null)
					{
						return x.TaxableValue.HasValue;
					}
				}
				return true;
			}

			/// <summary>
			/// Applies the same rule as HsnB2BRowHasData to the B2C detail type. Keep the two
			/// methods in step.
			/// </summary>
			internal bool HsnB2CRowHasData(HsnB2CSummaryDetail x)
			{
				if (!x.TotalValue.HasValue)
				{
					if (!x.Quantity.HasValue && x.HsnSac == null && x.Description == null)
					{
						return x.TaxableValue.HasValue;
					}
				}
				return true;
			}

			/// <summary>
			/// Uses !=, so a row with a null or "E" flag passes. Only an exact "U" is excluded.
			/// </summary>
			internal bool HsnSummaryFlagIsNotU(HsnSummary x)
			{
				return x.ctlUploadFlag != "U";
			}

			internal bool HsnB2BFlagIsNotU(HsnB2BSummaryDetail x)
			{
				return x.ctlUploadFlag != "U";
			}

			internal bool HsnB2CFlagIsNotU(HsnB2CSummaryDetail x)
			{
				return x.ctlUploadFlag != "U";
			}

			/// <summary>
			/// True for every ReconcilationFlag value except 3, so 1 and 2 both pass.
			/// </summary>
			internal bool B2BReconFlagIsNot3(B2BInv rd)
			{
				return rd.ReconcilationFlag != 3;
			}

			internal bool B2BReconFlagIs1(B2BInv x)
			{
				return x.ReconcilationFlag == 1;
			}

			internal bool B2BReconFlagIs3(B2BInv x)
			{
				return x.ReconcilationFlag == 3;
			}

			/// <summary>
			/// Needs both flag 2 and a non-empty CTIN. Flag 2 with CTIN "" or null gives false, and
			/// so does any other flag value.
			/// </summary>
			internal bool B2BReconFlagIs2WithCtin(B2BInv x)
			{
				if (x.ReconcilationFlag == 2)
				{
					return !string.IsNullOrEmpty(x.CTIN);
				}
				return false;
			}

			/// <summary>
			/// Wrapping CTIN in CtinKey makes grouping compare by value. Every row with a null CTIN
			/// yields an equal key, so those rows form one group.
			/// </summary>
			internal CtinKey<string> SelectB2BCtinKey(B2BInv x)
			{
				return new CtinKey<string>(x.CTIN);
			}

			/// <summary>
			/// Reads back the value SelectB2BCtinKey stored, for use after grouping.
			/// </summary>
			internal string GetCtin(CtinKey<string> x)
			{
				return x.CTIN;
			}

			/// <summary>
			/// Same wrapping for InvoiceNum. A null number still forms a key, and all such keys are
			/// equal.
			/// </summary>
			internal InvoiceNumKey<string> SelectB2BInvoiceNumKey(B2BInv x)
			{
				return new InvoiceNumKey<string>(x.InvoiceNum);
			}

			internal string GetInvoiceNum(InvoiceNumKey<string> x)
			{
				return x.InvoiceNum;
			}

			/// <summary>
			/// Passes Rate through unchanged, including null.
			/// </summary>
			internal double? GetB2BRate(B2BInv x)
			{
				return x.Rate;
			}

			internal double? GetB2BRateAgain(B2BInv x)
			{
				return x.Rate;
			}

			/// <summary>
			/// Returns false only when CTIN, InvoiceValue and InvoiceNum are all null. For example,
			/// CTIN null, InvoiceValue null and InvoiceNum "" gives true, because "" is not null.
			/// </summary>
			internal bool B2BRowHasData(B2BInv x)
			{
				if (x.CTIN == null)
				{
					if (!x.InvoiceValue.HasValue)
					{
						return x.InvoiceNum != null;
					}
				}
				return true;
			}

			/// <summary>
			/// Two rows share a key only when all six parts are equal. DateTime? equality compares
			/// ticks, so the same day with different times gives different keys. double? compares
			/// exact values, so 100.0 and 100.0000001 differ.
			/// </summary>
			internal B2BInvoiceKey<string, string, DateTime?, double?, string, string> SelectB2BInvoiceKey(B2BInv x)
			{
				return new B2BInvoiceKey<string, string, DateTime?, double?, string, string>(x.CTIN, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue, x.POS, x.InvoiceType);
			}

			/// <summary>
			/// Rows whose ViewMode is not exactly "Download Data" always return false. Matching
			/// rows then get the B2BRowHasData rule. For example, a "download data" row with a CTIN
			/// returns false because the case differs.
			/// </summary>
			internal bool B2BDownloadedRowHasData(B2BInv x)
			{
				if (x.ViewMode == "Download Data")
				{
					if (x.CTIN == null)
					{
						if (!x.InvoiceValue.HasValue)
						{
							return x.InvoiceNum != null;
						}
					}
					return true;
				}
				return false;
			}

			/// <summary>
			/// Builds the same six-part key as SelectB2BInvoiceKey, so a downloaded row and another
			/// row with equal fields produce equal keys.
			/// </summary>
			internal B2BInvoiceKey<string, string, DateTime?, double?, string, string> SelectDownloadedB2BInvoiceKey(B2BInv x)
			{
				return new B2BInvoiceKey<string, string, DateTime?, double?, string, string>(x.CTIN, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue, x.POS, x.InvoiceType);
			}

			/// <summary>
			/// Applies the same rule as B2BRowHasData. It and B2BRowHasData3 must change together.
			/// </summary>
			internal bool B2BRowHasData2(B2BInv x)
			{
				if (x.CTIN == null)
				{
					if (!x.InvoiceValue.HasValue)
					{
						return x.InvoiceNum != null;
					}
				}
				return true;
			}

			/// <summary>
			/// Identical to SelectB2BInvoiceKey. Its key type and part order must match, or keys
			/// built by different selectors stop comparing equal.
			/// </summary>
			internal B2BInvoiceKey<string, string, DateTime?, double?, string, string> SelectB2BInvoiceKey2(B2BInv x)
			{
				return new B2BInvoiceKey<string, string, DateTime?, double?, string, string>(x.CTIN, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue, x.POS, x.InvoiceType);
			}

			/// <summary>
			/// Third copy of the B2B row-has-data rule.
			/// </summary>
			internal bool B2BRowHasData3(B2BInv x)
			{
				if (x.CTIN == null)
				{
					if (!x.InvoiceValue.HasValue)
					{
						return x.InvoiceNum != null;
					}
				}
				return true;
			}

			/// <summary>
			/// Third copy of the six-part B2B key selector.
			/// </summary>
			internal B2BInvoiceKey<string, string, DateTime?, double?, string, string> SelectB2BInvoiceKey3(B2BInv x)
			{
				return new B2BInvoiceKey<string, string, DateTime?, double?, string, string>(x.CTIN, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue, x.POS, x.InvoiceType);
			}

			/// <summary>
			/// True for every ReconcilationFlag value except 3 on credit/debit rows.
			/// </summary>
			internal bool CdnrReconFlagIsNot3(CreditDebitRegistredDealer rd)
			{
				return rd.ReconcilationFlag != 3;
			}

			internal bool CdnrReconFlagIs1(CreditDebitRegistredDealer x)
			{
				return x.ReconcilationFlag == 1;
			}

			internal bool CdnrReconFlagIs3(CreditDebitRegistredDealer x)
			{
				return x.ReconcilationFlag == 3;
			}

			/// <summary>
			/// Flag 2 counts only when CGSTIN is neither null nor "".
			/// </summary>
			internal bool CdnrReconFlagIs2WithGstin(CreditDebitRegistredDealer x)
			{
				if (x.ReconcilationFlag == 2)
				{
					return !string.IsNullOrEmpty(x.CGSTIN);
				}
				return false;
			}

			/// <summary>
			/// Rows with a null CGSTIN all produce equal keys and group together.
			/// </summary>
			internal CgstinKey<string> SelectCdnrGstinKey(CreditDebitRegistredDealer x)
			{
				return new CgstinKey<string>(x.CGSTIN);
			}

			/// <summary>
			/// Reads the CGSTIN back out of its key.
			/// </summary>
			internal string GetCgstin(CgstinKey<string> x)
			{
				return x.CGSTIN;
			}

			/// <summary>
			/// Wraps NoteNum so grouping by note number compares by value.
			/// </summary>
			internal NoteNumKey<string> SelectCdnrNoteNumKey(CreditDebitRegistredDealer x)
			{
				return new NoteNumKey<string>(x.NoteNum);
			}

			/// <summary>
			/// Reads the NoteNum back out of its key.
			/// </summary>
			internal string GetNoteNum(NoteNumKey<string> x)
			{
				return x.NoteNum;
			}

			/// <summary>
			/// Passes Rate through unchanged, including null.
			/// </summary>
			internal double? GetCdnrRate(CreditDebitRegistredDealer x)
			{
				return x.Rate;
			}

			internal double? GetCdnrRateAgain(CreditDebitRegistredDealer x)
			{
				return x.Rate;
			}

			/// <summary>
			/// Returns false only when CGSTIN and NoteNum are null and InvoiceValue has no value.
			/// InvoiceNum, NoteDate and the other fields are not examined. For example, CGSTIN
			/// null, NoteNum null and InvoiceValue 0 gives true, since 0 still has a value.
			/// </summary>
			internal bool CdnrRowHasData(CreditDebitRegistredDealer x)
			{
				if (x.CGSTIN == null && x.NoteNum == null)
				{
					return x.InvoiceValue.HasValue;
				}
				return true;
			}

			/// <summary>
			/// Nine-part key built in constructor order. Rows group together only when every part
			/// matches, including Reason and PreGSTRegime text exactly.
			/// </summary>
			internal CreditDebitNoteKey<string, string, DateTime?, string, string, string, DateTime?, string, double?> SelectCdnrNoteKey(CreditDebitRegistredDealer x)
			{
				return new CreditDebitNoteKey<string, string, DateTime?, string, string, string, DateTime?, string, double?>(x.CGSTIN, x.NoteNum, x.NoteDate, x.Reason, x.PreGSTRegime, x.InvoiceNum, x.InvoiceDate, x.NoteType, x.InvoiceValue);
			}

			/// <summary>
			/// Filters to rows with ViewMode exactly "Download Data", then applies the
			/// CdnrRowHasData rule. Every other view mode returns false.
			/// </summary>
			internal bool CdnrDownloadedRowHasData(CreditDebitRegistredDealer x)
			{
				if (x.ViewMode == "Download Data")
				{
					if (x.CGSTIN == null && x.NoteNum == null)
					{
						return x.InvoiceValue.HasValue;
					}
					return true;
				}
				return false;
			}

			/// <summary>
			/// Same nine-part key as SelectCdnrNoteKey, so keys from both selectors compare equal
			/// for equal fields.
			/// </summary>
			internal CreditDebitNoteKey<string, string, DateTime?, string, string, string, DateTime?, string, double?> SelectDownloadedCdnrNoteKey(CreditDebitRegistredDealer x)
			{
				return new CreditDebitNoteKey<string, string, DateTime?, string, string, string, DateTime?, string, double?>(x.CGSTIN, x.NoteNum, x.NoteDate, x.Reason, x.PreGSTRegime, x.InvoiceNum, x.InvoiceDate, x.NoteType, x.InvoiceValue);
			}

			/// <summary>
			/// Copy of CdnrRowHasData. Keep it in step with the third copy below.
			/// </summary>
			internal bool CdnrRowHasData2(CreditDebitRegistredDealer x)
			{
				if (x.CGSTIN == null && x.NoteNum == null)
				{
					return x.InvoiceValue.HasValue;
				}
				return true;
			}

			/// <summary>
			/// Copy of SelectCdnrNoteKey with the same parts in the same order.
			/// </summary>
			internal CreditDebitNoteKey<string, string, DateTime?, string, string, string, DateTime?, string, double?> SelectCdnrNoteKey2(CreditDebitRegistredDealer x)
			{
				return new CreditDebitNoteKey<string, string, DateTime?, string, string, string, DateTime?, string, double?>(x.CGSTIN, x.NoteNum, x.NoteDate, x.Reason, x.PreGSTRegime, x.InvoiceNum, x.InvoiceDate, x.NoteType, x.InvoiceValue);
			}

			/// <summary>
			/// Third copy of the credit/debit row-has-data rule.
			/// </summary>
			internal bool CdnrRowHasData3(CreditDebitRegistredDealer x)
			{
				if (x.CGSTIN == null && x.NoteNum == null)
				{
					return x.InvoiceValue.HasValue;
				}
				return true;
			}

			/// <summary>
			/// Third copy of the nine-part credit/debit key selector.
			/// </summary>
			internal CreditDebitNoteKey<string, string, DateTime?, string, string, string, DateTime?, string, double?> SelectCdnrNoteKey3(CreditDebitRegistredDealer x)
			{
				return new CreditDebitNoteKey<string, string, DateTime?, string, string, string, DateTime?, string, double?>(x.CGSTIN, x.NoteNum, x.NoteDate, x.Reason, x.PreGSTRegime, x.InvoiceNum, x.InvoiceDate, x.NoteType, x.InvoiceValue);
			}

			/// <summary>
			/// True for flags 2, 3 and any other value except 1. The Again twin repeats it.
			/// </summary>
			internal bool B2BReconFlagIsNot1(B2BInv x)
			{
				return x.ReconcilationFlag != 1;
			}

			internal bool B2BReconFlagIsNot1Again(B2BInv x)
			{
				return x.ReconcilationFlag != 1;
			}

			/// <summary>
			/// Same not-1 test on credit/debit rows, with a twin below.
			/// </summary>
			internal bool CdnrReconFlagIsNot1(CreditDebitRegistredDealer x)
			{
				return x.ReconcilationFlag != 1;
			}

			internal bool CdnrReconFlagIsNot1Again(CreditDebitRegistredDealer x)
			{
				return x.ReconcilationFlag != 1;
			}

			/// <summary>
			/// Section names are matched exactly and case-sensitively. Every numbered twin in this
			/// run tests the same literal as its base method.
			/// </summary>
			internal bool IsB2B4ASection(SectionSummary x)
			{
				return x.SectionName == "B2B_4A";
			}

			internal bool IsB2B4ASection2(SectionSummary x)
			{
				return x.SectionName == "B2B_4A";
			}

			internal bool IsB2B4ASection3(SectionSummary x)
			{
				return x.SectionName == "B2B_4A";
			}

			internal bool IsB2B4ASection4(SectionSummary x)
			{
				return x.SectionName == "B2B_4A";
			}

			internal bool IsB2B4ASection5(SectionSummary x)
			{
				return x.SectionName == "B2B_4A";
			}

			internal bool IsB2B4ASection6(SectionSummary x)
			{
				return x.SectionName == "B2B_4A";
			}

			internal bool IsB2B4BSection(SectionSummary x)
			{
				return x.SectionName == "B2B_4B";
			}

			internal bool IsB2B4BSection2(SectionSummary x)
			{
				return x.SectionName == "B2B_4B";
			}

			internal bool IsB2B4BSection3(SectionSummary x)
			{
				return x.SectionName == "B2B_4B";
			}

			internal bool IsB2B4BSection4(SectionSummary x)
			{
				return x.SectionName == "B2B_4B";
			}

			internal bool IsB2B4BSection5(SectionSummary x)
			{
				return x.SectionName == "B2B_4B";
			}

			internal bool IsB2B4BSection6(SectionSummary x)
			{
				return x.SectionName == "B2B_4B";
			}

			internal bool IsB2CLSection(SectionSummary x)
			{
				return x.SectionName == "B2CL";
			}

			internal bool IsB2CLSection2(SectionSummary x)
			{
				return x.SectionName == "B2CL";
			}

			internal bool IsB2CLSection3(SectionSummary x)
			{
				return x.SectionName == "B2CL";
			}

			internal bool IsB2CLSection4(SectionSummary x)
			{
				return x.SectionName == "B2CL";
			}

			internal bool IsExpSection(SectionSummary x)
			{
				return x.SectionName == "EXP";
			}

			internal bool IsExpSection2(SectionSummary x)
			{
				return x.SectionName == "EXP";
			}

			internal bool IsExpSection3(SectionSummary x)
			{
				return x.SectionName == "EXP";
			}

			internal bool IsExpSection4(SectionSummary x)
			{
				return x.SectionName == "EXP";
			}

			internal bool IsExpSection5(SectionSummary x)
			{
				return x.SectionName == "EXP";
			}

			/// <summary>
			/// Matches only "EXPWP". Since the literals are compared whole, "EXPWOP" never
			/// satisfies this test, and "EXPWP" never satisfies IsExpwopType.
			/// </summary>
			internal bool IsExpwpType(SectionSummary.TypeSummary x)
			{
				return x.Type == "EXPWP";
			}

			internal bool IsExpSection6(SectionSummary x)
			{
				return x.SectionName == "EXP";
			}

			internal bool IsExpwpType2(SectionSummary.TypeSummary x)
			{
				return x.Type == "EXPWP";
			}

			internal bool IsExpSection7(SectionSummary x)
			{
				return x.SectionName == "EXP";
			}

			internal bool IsExpwpType3(SectionSummary.TypeSummary x)
			{
				return x.Type == "EXPWP";
			}

			internal bool IsExpSection8(SectionSummary x)
			{
				return x.SectionName == "EXP";
			}

			internal bool IsExpwpType4(SectionSummary.TypeSummary x)
			{
				return x.Type == "EXPWP";
			}

			internal bool IsExpSection9(SectionSummary x)
			{
				return x.SectionName == "EXP";
			}

			internal bool IsExpwopType(SectionSummary.TypeSummary x)
			{
				return x.Type == "EXPWOP";
			}

			internal bool IsExpSection10(SectionSummary x)
			{
				return x.SectionName == "EXP";
			}

			internal bool IsExpwopType2(SectionSummary.TypeSummary x)
			{
				return x.Type == "EXPWOP";
			}

			/// <summary>
			/// "B2B_SEZWP" and "B2B_SEZWOP" are separate literals, and each test accepts only its
			/// own.
			/// </summary>
			internal bool IsSezwpSection(SectionSummary x)
			{
				return x.SectionName == "B2B_SEZWP";
			}

			internal bool IsSezwopSection(SectionSummary x)
			{
				return x.SectionName == "B2B_SEZWOP";
			}

			internal bool IsSezwpSection2(SectionSummary x)
			{
				return x.SectionName == "B2B_SEZWP";
			}

			internal bool IsSezwopSection2(SectionSummary x)
			{
				return x.SectionName == "B2B_SEZWOP";
			}

			internal bool IsSezwpSection3(SectionSummary x)
			{
				return x.SectionName == "B2B_SEZWP";
			}

			internal bool IsSezwopSection3(SectionSummary x)
			{
				return x.SectionName == "B2B_SEZWOP";
			}

			internal bool IsSezwpSection4(SectionSummary x)
			{
				return x.SectionName == "B2B_SEZWP";
			}

			internal bool IsSezwopSection4(SectionSummary x)
			{
				return x.SectionName == "B2B_SEZWOP";
			}

			internal bool IsSezwpSection5(SectionSummary x)
			{
				return x.SectionName == "B2B_SEZWP";
			}

			internal bool IsSezwpSection6(SectionSummary x)
			{
				return x.SectionName == "B2B_SEZWP";
			}

			internal bool IsSezwpSection7(SectionSummary x)
			{
				return x.SectionName == "B2B_SEZWP";
			}

			internal bool IsSezwpSection8(SectionSummary x)
			{
				return x.SectionName == "B2B_SEZWP";
			}

			internal bool IsSezwopSection5(SectionSummary x)
			{
				return x.SectionName == "B2B_SEZWOP";
			}

			internal bool IsSezwopSection6(SectionSummary x)
			{
				return x.SectionName == "B2B_SEZWOP";
			}

			/// <summary>
			/// The B2B_6C tests follow the same exact-match rule, repeated across six twins.
			/// </summary>
			internal bool IsB2B6CSection(SectionSummary x)
			{
				return x.SectionName == "B2B_6C";
			}

			internal bool IsB2B6CSection2(SectionSummary x)
			{
				return x.SectionName == "B2B_6C";
			}

			internal bool IsB2B6CSection3(SectionSummary x)
			{
				return x.SectionName == "B2B_6C";
			}

			internal bool IsB2B6CSection4(SectionSummary x)
			{
				return x.SectionName == "B2B_6C";
			}

			internal bool IsB2B6CSection5(SectionSummary x)
			{
				return x.SectionName == "B2B_6C";
			}

			internal bool IsB2B6CSection6(SectionSummary x)
			{
				return x.SectionName == "B2B_6C";
			}

			/// <summary>
			/// The B2CS section tests likewise have six identical twins.
			/// </summary>
			internal bool IsB2CSSection(SectionSummary x)
			{
				return x.SectionName == "B2CS";
			}

			internal bool IsB2CSSection2(SectionSummary x)
			{
				return x.SectionName == "B2CS";
			}

			internal bool IsB2CSSection3(SectionSummary x)
			{
				return x.SectionName == "B2CS";
			}

			internal bool IsB2CSSection4(SectionSummary x)
			{
				return x.SectionName == "B2CS";
			}

			internal bool IsB2CSSection5(SectionSummary x)
			{
				return x.SectionName == "B2CS";
			}

			internal bool IsB2CSSection6(SectionSummary x)
			{
				return x.SectionName == "B2CS";
			}

			/// <summary>
			/// Nil summaries use their own NilSecSummary type, so this test cannot be applied to a
			/// SectionSummary.
			/// </summary>
			internal bool IsNilSection(NilSecSummary x)
			{
				return x.SectionName == "NIL";
			}

			/// <summary>
			/// Sums the nil, exempted and non-GST totals, and returns null if any one of them is
			/// null. For example, 100 + 50 + 25 gives 175, while 100 + null + 25 gives null.
			/// </summary>
			internal double? GetNilTotalSupply(NilSecSummary x)
			{
				double? nilSupply = x.TotalNilOutwardSupply;
				double? exemptedSupply = x.TotalExemptedOutwardSupply;
				// The nil and exempted parts are added only when both have values. Otherwise the
				// partial sum is null, which then forces a null result.
				double? nilAndExempted = ((nilSupply.HasValue & exemptedSupply.HasValue) ? new double?(nilSupply.GetValueOrDefault() + exemptedSupply.GetValueOrDefault()) : default(double?));
				double? nonGstSupply = x.TotalNonGstOutwardSupply;
				// & evaluates both operands. The test fails when either the partial sum or the
				// non-GST total is missing.
				if (!(nilAndExempted.HasValue & nonGstSupply.HasValue))
				{
					// The local is reset to null and returned, so the caller gets no value, not a
					// zero.
					exemptedSupply = default(double?);
					return exemptedSupply;
				}
				return nilAndExempted.GetValueOrDefault() + nonGstSupply.GetValueOrDefault();
			}

			/// <summary>
			/// Same "NIL" test as IsNilSection.
			/// </summary>
			internal bool IsNilSection2(NilSecSummary x)
			{
				return x.SectionName == "NIL";
			}
		}

			// Grouping keys the predicates above build (anonymous types in the source): compared by value.
		private abstract class ValueKey
		{
			/// <summary>
			/// The order of entries defines both equality and the hash. The array is rebuilt on
			/// every read, so Equals and GetHashCode each allocate.
			/// </summary>
			protected abstract object[] Parts { get; }

			/// <summary>
			/// Requires the same runtime type. A CtinKey&lt;string&gt; never equals an
			/// InvoiceNumKey&lt;string&gt; even if both hold "X". SequenceEqual then compares parts
			/// pairwise with default object equality, where two null parts count as equal.
			/// </summary>
			public override bool Equals(object obj)
			{
				ValueKey other = obj as ValueKey;
				return other != null && other.GetType() == GetType() && System.Linq.Enumerable.SequenceEqual(Parts, other.Parts);
			}

			/// <summary>
			/// Starts at 17 and folds each part as hash * 31 + partHash, with null adding 0. For
			/// example, a single null part gives 17 * 31 = 527, and one part with hash h gives 527
			/// + h.
			/// </summary>
			public override int GetHashCode()
			{
				int hash = 17;
				foreach (object part in Parts)
				{
					hash = hash * 31 + (part?.GetHashCode() ?? 0);
				}
				return hash;
			}
		}

		/// <summary>
		/// The property is get-only and set once in the constructor. The key's hash therefore stays
		/// fixed while it sits in a grouping or dictionary, provided the wrapped value's own hash
		/// is stable.
		/// </summary>
		private sealed class CtinKey<T> : ValueKey
		{
			public CtinKey(T ctin) { CTIN = ctin; }
			public T CTIN { get; }
			protected override object[] Parts => new object[] { CTIN };
		}

		/// <summary>
		/// Wraps one invoice number. Keys holding null are all equal.
		/// </summary>
		private sealed class InvoiceNumKey<T> : ValueKey
		{
			public InvoiceNumKey(T invoiceNum) { InvoiceNum = invoiceNum; }
			public T InvoiceNum { get; }
			protected override object[] Parts => new object[] { InvoiceNum };
		}

		/// <summary>
		/// Wraps one CGSTIN for value grouping.
		/// </summary>
		private sealed class CgstinKey<T> : ValueKey
		{
			public CgstinKey(T cgstin) { CGSTIN = cgstin; }
			public T CGSTIN { get; }
			protected override object[] Parts => new object[] { CGSTIN };
		}

		/// <summary>
		/// Wraps one note number for value grouping.
		/// </summary>
		private sealed class NoteNumKey<T> : ValueKey
		{
			public NoteNumKey(T noteNum) { NoteNum = noteNum; }
			public T NoteNum { get; }
			protected override object[] Parts => new object[] { NoteNum };
		}

		/// <summary>
		/// Generic over all six part types. The selectors above use string, string, DateTime?,
		/// double?, string and string, in that order.
		/// </summary>
		private sealed class B2BInvoiceKey<TCtin, TNum, TDate, TValue, TPos, TType> : ValueKey
		{
			public B2BInvoiceKey(TCtin ctin, TNum invoiceNum, TDate invoiceDate, TValue invoiceValue, TPos pos, TType invoiceType)
			{
				CTIN = ctin; InvoiceNum = invoiceNum; InvoiceDate = invoiceDate; InvoiceValue = invoiceValue; POS = pos; InvoiceType = invoiceType;
			}
			public TCtin CTIN { get; }
			public TNum InvoiceNum { get; }
			public TDate InvoiceDate { get; }
			public TValue InvoiceValue { get; }
			public TPos POS { get; }
			public TType InvoiceType { get; }
			/// <summary>
			/// Lists the parts in constructor order. A property left out of this array would be
			/// ignored by equality, so rows differing only in it would group together.
			/// </summary>
			protected override object[] Parts => new object[] { CTIN, InvoiceNum, InvoiceDate, InvoiceValue, POS, InvoiceType };
		}

		/// <summary>
		/// The nine type parameters follow the order the credit/debit selectors pass CGSTIN,
		/// NoteNum, NoteDate, Reason, PreGSTRegime, InvoiceNum, InvoiceDate, NoteType and
		/// InvoiceValue.
		/// </summary>
		private sealed class CreditDebitNoteKey<TGstin, TNum, TDate, TReason, TPreGst, TInvNum, TInvDate, TType, TValue> : ValueKey
		{
			public CreditDebitNoteKey(TGstin cgstin, TNum noteNum, TDate noteDate, TReason reason, TPreGst preGSTRegime, TInvNum invoiceNum, TInvDate invoiceDate, TType noteType, TValue invoiceValue)
			{
				CGSTIN = cgstin; NoteNum = noteNum; NoteDate = noteDate; Reason = reason; PreGSTRegime = preGSTRegime; InvoiceNum = invoiceNum; InvoiceDate = invoiceDate; NoteType = noteType; InvoiceValue = invoiceValue;
			}
			public TGstin CGSTIN { get; }
			public TNum NoteNum { get; }
			public TDate NoteDate { get; }
			public TReason Reason { get; }
			public TPreGst PreGSTRegime { get; }
			public TInvNum InvoiceNum { get; }
			public TInvDate InvoiceDate { get; }
			public TType NoteType { get; }
			public TValue InvoiceValue { get; }
			/// <summary>
			/// A new property must also be added here, or keys differing only in that property
			/// would compare equal.
			/// </summary>
			protected override object[] Parts => new object[] { CGSTIN, NoteNum, NoteDate, Reason, PreGSTRegime, InvoiceNum, InvoiceDate, NoteType, InvoiceValue };
		}
	}

}
