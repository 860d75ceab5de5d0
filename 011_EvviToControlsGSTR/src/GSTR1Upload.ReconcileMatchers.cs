/*
 * Holds predicates that decide whether a candidate record matches a reference record, for GSTR-1
 * B2B invoices and for registered-dealer credit/debit notes. Each matcher keeps its reference
 * record and an AmountTolerance in public fields, which the caller must fill before calling. The
 * methods only read those fields, so one instance can test many candidates in turn. Every method
 * returns the result of one conjunction: identifying fields are compared trimmed and
 * case-insensitive, and money fields must be equal or within the tolerance. The B2B check also
 * accepts amounts that agree after rounding or flooring, while the note checks need exact equality
 * unless the tolerance applies.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using Newtonsoft.Json;
using Syncfusion.UI.Xaml.Grid;
using EvviTo.Core;
using static EvviTo.Core.Gstr1;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR1Upload.xaml
    /// </summary>
    public partial class GSTR1Upload : ApiUCBase
    {
        private sealed partial class B2BDuplicateMatcher
        {
            /// <summary>
            /// Reference invoice that every candidate passed to IsB2bDuplicate is compared against.
            /// Its CTIN must not be null, because ToString is called on it directly.
            /// </summary>
            public B2BInv rdB2b;
            /// <summary>
            /// Shared tolerance, read on every comparison. A value of zero or less turns off the
            /// difference branch, which leaves only the rounding and flooring tests.
            /// </summary>
            public GSTR1Upload.AmountTolerance amountSettings;

            /// <summary>
            /// Returns true when sr agrees with rdB2b on CTIN (trimmed, case-insensitive), invoice
            /// date, invoice type, reverse charge and place of supply, and sr has a non-empty
            /// invoice number and a ReconcilationFlag other than 1. Invoice value, taxable value
            /// and the IGST, CGST, SGST and cess amounts must each pass the three-way amount test.
            /// Rate passes only through its rounding or flooring test. A null numeric field counts
            /// as 0 on either side.
            /// </summary>
            internal bool IsB2bDuplicate(B2BInv sr)
            {
                // Amounts match if Math.Round to zero decimals agrees (banker's rounding), or
                // Math.Floor agrees, or the tolerance is positive and the absolute difference is
                // within it. So 99.9 and 100.2 both round to 100 and match. 100.4 and 100.6 fail
                // rounding (100 against 101) but share floor 100. 100.5 and 101.5 round to 100 and
                // 102 and floor to 100 and 101, so they match only with a tolerance of at least 1.
                if (sr.CTIN.ToString().Trim().ToUpper() == this.rdB2b.CTIN.ToString().Trim().ToUpper() && !string.IsNullOrEmpty(sr.InvoiceNum) && ((sr.InvoiceDate == this.rdB2b.InvoiceDate)) && ((Math.Round(((sr.InvoiceValue == null) ? 0.0 : sr.InvoiceValue).Value, 0) == Math.Round(((this.rdB2b.InvoiceValue == null) ? 0.0 : this.rdB2b.InvoiceValue).Value, 0)) || (Math.Floor(((sr.InvoiceValue == null) ? 0.0 : sr.InvoiceValue).Value) == Math.Floor(((this.rdB2b.InvoiceValue == null) ? 0.0 : this.rdB2b.InvoiceValue).Value)) || (this.amountSettings.AmountDifferenceAllowed > 0 && Math.Abs(((sr.InvoiceValue == null) ? 0.0 : sr.InvoiceValue).Value - ((this.rdB2b.InvoiceValue == null) ? 0.0 : this.rdB2b.InvoiceValue).Value) <= this.amountSettings.AmountDifferenceAllowed)) && sr.InvoiceType == this.rdB2b.InvoiceType && sr.ReverseCharge == this.rdB2b.ReverseCharge && sr.POS == this.rdB2b.POS && sr.ReconcilationFlag != 1 && ((Math.Round(((sr.Rate == null) ? 0.0 : sr.Rate).Value, 0) == Math.Round(((this.rdB2b.Rate == null) ? 0.0 : this.rdB2b.Rate).Value, 0)) || (Math.Floor(((sr.Rate == null) ? 0.0 : sr.Rate).Value) == Math.Floor(((this.rdB2b.Rate == null) ? 0.0 : this.rdB2b.Rate).Value))) && ((Math.Round(((sr.TaxableValue == null) ? 0.0 : sr.TaxableValue).Value, 0) == Math.Round(((this.rdB2b.TaxableValue == null) ? 0.0 : this.rdB2b.TaxableValue).Value, 0)) || (Math.Floor(((sr.TaxableValue == null) ? 0.0 : sr.TaxableValue).Value) == Math.Floor(((this.rdB2b.TaxableValue == null) ? 0.0 : this.rdB2b.TaxableValue).Value)) || (this.amountSettings.AmountDifferenceAllowed > 0 && Math.Abs(((sr.TaxableValue == null) ? 0.0 : sr.TaxableValue).Value - ((this.rdB2b.TaxableValue == null) ? 0.0 : this.rdB2b.TaxableValue).Value) <= this.amountSettings.AmountDifferenceAllowed)) && ((Math.Round(((sr.IGSTAmt == null) ? 0.0 : sr.IGSTAmt).Value, 0) == Math.Round(((this.rdB2b.IGSTAmt == null) ? 0.0 : this.rdB2b.IGSTAmt).Value, 0)) || (Math.Floor(((sr.IGSTAmt == null) ? 0.0 : sr.IGSTAmt).Value) == Math.Floor(((this.rdB2b.IGSTAmt == null) ? 0.0 : this.rdB2b.IGSTAmt).Value)) || (this.amountSettings.AmountDifferenceAllowed > 0 && Math.Abs(((sr.IGSTAmt == null) ? 0.0 : sr.IGSTAmt).Value - ((this.rdB2b.IGSTAmt == null) ? 0.0 : this.rdB2b.IGSTAmt).Value) <= this.amountSettings.AmountDifferenceAllowed)) && ((Math.Round(((sr.CGSTAmt == null) ? 0.0 : sr.CGSTAmt).Value, 0) == Math.Round(((this.rdB2b.CGSTAmt == null) ? 0.0 : this.rdB2b.CGSTAmt).Value, 0)) || (Math.Floor(((sr.CGSTAmt == null) ? 0.0 : sr.CGSTAmt).Value) == Math.Floor(((this.rdB2b.CGSTAmt == null) ? 0.0 : this.rdB2b.CGSTAmt).Value)) || (this.amountSettings.AmountDifferenceAllowed > 0 && Math.Abs(((sr.CGSTAmt == null) ? 0.0 : sr.CGSTAmt).Value - ((this.rdB2b.CGSTAmt == null) ? 0.0 : this.rdB2b.CGSTAmt).Value) <= this.amountSettings.AmountDifferenceAllowed)) && ((Math.Round(((sr.SGSTAmt == null) ? 0.0 : sr.SGSTAmt).Value, 0) == Math.Round(((this.rdB2b.SGSTAmt == null) ? 0.0 : this.rdB2b.SGSTAmt).Value, 0)) || (Math.Floor(((sr.SGSTAmt == null) ? 0.0 : sr.SGSTAmt).Value) == Math.Floor(((this.rdB2b.SGSTAmt == null) ? 0.0 : this.rdB2b.SGSTAmt).Value)) || (this.amountSettings.AmountDifferenceAllowed > 0 && Math.Abs(((sr.SGSTAmt == null) ? 0.0 : sr.SGSTAmt).Value - ((this.rdB2b.SGSTAmt == null) ? 0.0 : this.rdB2b.SGSTAmt).Value) <= this.amountSettings.AmountDifferenceAllowed)) && ((Math.Round(((sr.InvCessAmt == null) ? 0.0 : sr.InvCessAmt).Value, 0) == Math.Round(((this.rdB2b.InvCessAmt == null) ? 0.0 : this.rdB2b.InvCessAmt).Value, 0)) || (Math.Floor(((sr.InvCessAmt == null) ? 0.0 : sr.InvCessAmt).Value) == Math.Floor(((this.rdB2b.InvCessAmt == null) ? 0.0 : this.rdB2b.InvCessAmt).Value)) || (this.amountSettings.AmountDifferenceAllowed > 0 && Math.Abs(((sr.InvCessAmt == null) ? 0.0 : sr.InvCessAmt).Value - ((this.rdB2b.InvCessAmt == null) ? 0.0 : this.rdB2b.InvCessAmt).Value) <= this.amountSettings.AmountDifferenceAllowed)))
                {
                    // Every condition above held, so sr is treated as a duplicate of the reference
                    // invoice.
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Holds the allowed amount difference that the B2B and note matchers share through their
        /// amountSettings fields.
        /// </summary>
        private sealed class AmountTolerance
        {
            /// <summary>
            /// A whole-currency-unit limit, so the smallest tolerance that can be switched on is 1.
            /// It is compared with &lt;= against a double difference, so a difference of exactly
            /// this value still matches.
            /// </summary>
            public int AmountDifferenceAllowed;
        }

        private sealed partial class CdnrNoteMatcher
        {
            /// <summary>
            /// Reference note that each Matches method compares the argument against. The caller
            /// sets it before testing candidates.
            /// </summary>
            public CreditDebitRegistredDealer rd;
            /// <summary>
            /// Shared tolerance. When it is positive, an amount whose exact comparison fails can
            /// still match if the absolute difference is within it.
            /// </summary>
            public GSTR1Upload.AmountTolerance amountSettings;

            /// <summary>
            /// Matches on the note's identity and the invoice it refers to: party GSTIN, note type,
            /// note number and date, invoice number and date, and invoice value. sr must have a
            /// non-empty note number. Tax amounts, rate, reason and ReconcilationFlag are not
            /// compared.
            /// </summary>
            internal bool MatchesNoteAndInvoice(CreditDebitRegistredDealer sr)
            {
                // Invoice value uses lifted nullable ==, so two nulls match but null against 0
                // does not. The tolerance branch turns nulls into 0, so null against 0 matches
                // only when the tolerance is positive. Null strings become "" before comparing, so
                // two missing invoice numbers count as equal.
                if (sr.CGSTIN.ToString().Trim().ToUpper() == (((this.rd.CGSTIN == null) ? null : this.rd.CGSTIN.ToString().Trim())?.ToUpper() ?? "") && sr.NoteType == this.rd.NoteType && !string.IsNullOrEmpty(sr.NoteNum) && ((((sr == null) ? null : ((sr.NoteNum == null) ? null : sr.NoteNum.ToString().Trim()))?.ToUpper() ?? "") == (((this.rd.NoteNum == null) ? null : this.rd.NoteNum.ToString().Trim())?.ToUpper() ?? "")) && sr.NoteDate == this.rd.NoteDate && (((sr.InvoiceNum == null) ? null : sr.InvoiceNum.ToString().Trim())?.ToUpper() ?? "") == (((this.rd.InvoiceNum == null) ? null : this.rd.InvoiceNum.ToString().Trim())?.ToUpper() ?? "") && sr.InvoiceDate == this.rd.InvoiceDate && ((sr.InvoiceValue == this.rd.InvoiceValue) || (this.amountSettings.AmountDifferenceAllowed > 0 && Math.Abs(((sr.InvoiceValue == null) ? 0.0 : sr.InvoiceValue).Value - ((this.rd.InvoiceValue == null) ? 0.0 : this.rd.InvoiceValue).Value) <= this.amountSettings.AmountDifferenceAllowed)))
                {
                    return true;
                }
                return false;
            }

            /// <summary>
            /// Matches by note number, note date, GSTIN, reason, note type and all amounts, without
            /// looking at the referenced invoice number or date. A null or empty note number maps
            /// to "", so two notes that both lack a number can match each other here.
            /// </summary>
            internal bool MatchesBillwise(CreditDebitRegistredDealer sr)
            {
                // Amounts use ?? 0.0, so null and 0 compare as equal. Apart from that, only an
                // exact double match or the tolerance is accepted: 500.00 against 500.004 fails
                // with a tolerance of 0 and passes with 1. Rate gets no tolerance and must be
                // exactly equal.
                if ((((sr == null) ? null : ((sr.NoteNum == null) ? null : sr.NoteNum.ToString().Trim()))?.ToUpper() ?? "") == (((this.rd == null) ? null : ((this.rd.NoteNum == null) ? null : this.rd.NoteNum.ToString().Trim()))?.ToUpper() ?? "") && sr.NoteDate == this.rd.NoteDate && (((sr == null) ? null : ((sr.CGSTIN == null) ? null : sr.CGSTIN.ToString().Trim()))?.ToUpper() ?? "") == (((this.rd == null) ? null : ((this.rd.CGSTIN == null) ? null : this.rd.CGSTIN.ToString().Trim()))?.ToUpper() ?? "") && sr.Reason == this.rd.Reason && sr.NoteType == this.rd.NoteType && ((sr.InvoiceValue ?? 0.0) == (this.rd.InvoiceValue ?? 0.0) || (this.amountSettings.AmountDifferenceAllowed > 0 && Math.Abs(((sr.InvoiceValue == null) ? 0.0 : sr.InvoiceValue).Value - ((this.rd.InvoiceValue == null) ? 0.0 : this.rd.InvoiceValue).Value) <= this.amountSettings.AmountDifferenceAllowed)) && (sr.Rate ?? 0.0) == (this.rd.Rate ?? 0.0) && ((sr.TaxableValue ?? 0.0) == (this.rd.TaxableValue ?? 0.0) || (this.amountSettings.AmountDifferenceAllowed > 0 && Math.Abs(((sr.TaxableValue == null) ? 0.0 : sr.TaxableValue).Value - ((this.rd.TaxableValue == null) ? 0.0 : this.rd.TaxableValue).Value) <= this.amountSettings.AmountDifferenceAllowed)) && ((sr.IGSTAmt ?? 0.0) == (this.rd.IGSTAmt ?? 0.0) || (this.amountSettings.AmountDifferenceAllowed > 0 && Math.Abs(((sr.IGSTAmt == null) ? 0.0 : sr.IGSTAmt).Value - ((this.rd.IGSTAmt == null) ? 0.0 : this.rd.IGSTAmt).Value) <= this.amountSettings.AmountDifferenceAllowed)) && ((sr.CGSTAmt ?? 0.0) == (this.rd.CGSTAmt ?? 0.0) || (this.amountSettings.AmountDifferenceAllowed > 0 && Math.Abs(((sr.CGSTAmt == null) ? 0.0 : sr.CGSTAmt).Value - ((this.rd.CGSTAmt == null) ? 0.0 : this.rd.CGSTAmt).Value) <= this.amountSettings.AmountDifferenceAllowed)) && ((sr.SGSTAmt ?? 0.0) == (this.rd.SGSTAmt ?? 0.0) || (this.amountSettings.AmountDifferenceAllowed > 0 && Math.Abs(((sr.SGSTAmt == null) ? 0.0 : sr.SGSTAmt).Value - ((this.rd.SGSTAmt == null) ? 0.0 : this.rd.SGSTAmt).Value) <= this.amountSettings.AmountDifferenceAllowed)) && ((sr.InvCessAmt ?? 0.0) == (this.rd.InvCessAmt ?? 0.0) || (this.amountSettings.AmountDifferenceAllowed > 0 && Math.Abs(((sr.InvCessAmt == null) ? 0.0 : sr.InvCessAmt).Value - ((this.rd.InvCessAmt == null) ? 0.0 : this.rd.InvCessAmt).Value) <= this.amountSettings.AmountDifferenceAllowed)))
                {
                    return true;
                }
                return false;
            }
            /// <summary>
            /// Same test as MatchesBillwise, except that sr must carry a non-empty note number.
            /// This stops notes without numbers from pairing through the "" mapping.
            /// </summary>
            internal bool MatchesBillwiseWithNoteNum(CreditDebitRegistredDealer sr)
            {
                // The non-empty check comes first, so a missing note number on sr ends the test
                // before any field comparison.
                if (!string.IsNullOrEmpty(sr.NoteNum) && ((((sr == null) ? null : ((sr.NoteNum == null) ? null : sr.NoteNum.ToString().Trim()))?.ToUpper() ?? "") == (((this.rd.NoteNum == null) ? null : this.rd.NoteNum.ToString().Trim())?.ToUpper() ?? "")) && sr.NoteDate == this.rd.NoteDate && (((sr == null) ? null : ((sr.CGSTIN == null) ? null : sr.CGSTIN.ToString().Trim()))?.ToUpper() ?? "") == (((this.rd == null) ? null : ((this.rd.CGSTIN == null) ? null : this.rd.CGSTIN.ToString().Trim()))?.ToUpper() ?? "") && sr.Reason == this.rd.Reason && sr.NoteType == this.rd.NoteType && ((sr.InvoiceValue ?? 0.0) == (this.rd.InvoiceValue ?? 0.0) || (this.amountSettings.AmountDifferenceAllowed > 0 && Math.Abs(((sr.InvoiceValue == null) ? 0.0 : sr.InvoiceValue).Value - ((this.rd.InvoiceValue == null) ? 0.0 : this.rd.InvoiceValue).Value) <= this.amountSettings.AmountDifferenceAllowed)) && (sr.Rate ?? 0.0) == (this.rd.Rate ?? 0.0) && ((sr.TaxableValue ?? 0.0) == (this.rd.TaxableValue ?? 0.0) || (this.amountSettings.AmountDifferenceAllowed > 0 && Math.Abs(((sr.TaxableValue == null) ? 0.0 : sr.TaxableValue).Value - ((this.rd.TaxableValue == null) ? 0.0 : this.rd.TaxableValue).Value) <= this.amountSettings.AmountDifferenceAllowed)) && ((sr.IGSTAmt ?? 0.0) == (this.rd.IGSTAmt ?? 0.0) || (this.amountSettings.AmountDifferenceAllowed > 0 && Math.Abs(((sr.IGSTAmt == null) ? 0.0 : sr.IGSTAmt).Value - ((this.rd.IGSTAmt == null) ? 0.0 : this.rd.IGSTAmt).Value) <= this.amountSettings.AmountDifferenceAllowed)) && ((sr.CGSTAmt ?? 0.0) == (this.rd.CGSTAmt ?? 0.0) || (this.amountSettings.AmountDifferenceAllowed > 0 && Math.Abs(((sr.CGSTAmt == null) ? 0.0 : sr.CGSTAmt).Value - ((this.rd.CGSTAmt == null) ? 0.0 : this.rd.CGSTAmt).Value) <= this.amountSettings.AmountDifferenceAllowed)) && ((sr.SGSTAmt ?? 0.0) == (this.rd.SGSTAmt ?? 0.0) || (this.amountSettings.AmountDifferenceAllowed > 0 && Math.Abs(((sr.SGSTAmt == null) ? 0.0 : sr.SGSTAmt).Value - ((this.rd.SGSTAmt == null) ? 0.0 : this.rd.SGSTAmt).Value) <= this.amountSettings.AmountDifferenceAllowed)) && ((sr.InvCessAmt ?? 0.0) == (this.rd.InvCessAmt ?? 0.0) || (this.amountSettings.AmountDifferenceAllowed > 0 && Math.Abs(((sr.InvCessAmt == null) ? 0.0 : sr.InvCessAmt).Value - ((this.rd.InvCessAmt == null) ? 0.0 : this.rd.InvCessAmt).Value) <= this.amountSettings.AmountDifferenceAllowed)))
                {
                    return true;
                }
                return false;
            }

            /// <summary>
            /// The loosest note check: only GSTIN, note type and note number must agree, and sr's
            /// note number must be non-empty. Dates, amounts, reason and ReconcilationFlag are
            /// ignored.
            /// </summary>
            internal bool MatchesNoteNumber(CreditDebitRegistredDealer sr)
            {
                // Both GSTINs and note numbers are null-guarded and trimmed before the
                // case-insensitive comparison, so " ab12 " and "AB12" are equal.
                if ((((sr == null) ? null : ((sr.CGSTIN == null) ? null : sr.CGSTIN.ToString().Trim()))?.ToUpper() ?? "") == (((this.rd == null) ? null : ((this.rd.CGSTIN == null) ? null : this.rd.CGSTIN.ToString().Trim()))?.ToUpper() ?? "") && sr.NoteType == this.rd.NoteType && !string.IsNullOrEmpty(sr.NoteNum) && ((((sr == null) ? null : ((sr.NoteNum == null) ? null : sr.NoteNum.ToString().Trim()))?.ToUpper() ?? "") == (((this.rd == null) ? null : ((this.rd.NoteNum == null) ? null : this.rd.NoteNum.ToString().Trim()))?.ToUpper() ?? "")))
                {
                    return true;
                }
                return false;
            }

            /// <summary>
            /// Same key and invoice-value test as MatchesNoteAndInvoice, but it also skips any
            /// candidate whose ReconcilationFlag is 1. That way, a note already paired is not
            /// matched again.
            /// </summary>
            internal bool MatchesUnreconciledNoteAndInvoice(CreditDebitRegistredDealer sr)
            {
                // Unlike MatchesNoteAndInvoice, the GSTIN is null-guarded on both sides, so two
                // null GSTINs compare as "" and are equal.
                if (sr.ReconcilationFlag != 1 && (((sr == null) ? null : ((sr.CGSTIN == null) ? null : sr.CGSTIN.ToString().Trim()))?.ToUpper() ?? "") == (((this.rd == null) ? null : ((this.rd.CGSTIN == null) ? null : this.rd.CGSTIN.ToString().Trim()))?.ToUpper() ?? "") && sr.NoteType == this.rd.NoteType && !string.IsNullOrEmpty(sr.NoteNum) && ((((sr == null) ? null : ((sr.NoteNum == null) ? null : sr.NoteNum.ToString().Trim()))?.ToUpper() ?? "") == (((this.rd == null) ? null : ((this.rd.NoteNum == null) ? null : this.rd.NoteNum.ToString().Trim()))?.ToUpper() ?? "")) && sr.NoteDate == this.rd.NoteDate && ((((sr == null) ? null : ((sr.InvoiceNum == null) ? null : sr.InvoiceNum.ToString().Trim()))?.ToUpper() ?? "") == (((this.rd == null) ? null : ((this.rd.InvoiceNum == null) ? null : this.rd.InvoiceNum.ToString().Trim()))?.ToUpper() ?? "")) && sr.InvoiceDate == this.rd.InvoiceDate && (sr.InvoiceValue == this.rd.InvoiceValue || (this.amountSettings.AmountDifferenceAllowed > 0 && Math.Abs(((sr.InvoiceValue == null) ? 0.0 : sr.InvoiceValue).Value - ((this.rd.InvoiceValue == null) ? 0.0 : this.rd.InvoiceValue).Value) <= this.amountSettings.AmountDifferenceAllowed)))
                {
                    return true;
                }
                return false;
            }

            /// <summary>
            /// Matches unreconciled notes on note date, GSTIN, reason, note type, rate and all
            /// amounts, without comparing note numbers. This lets notes whose numbers differ still
            /// pair when every figure agrees.
            /// </summary>
            internal bool MatchesUnreconciledAmounts(CreditDebitRegistredDealer sr)
            {
                // Both sr and rd must be non-null, because NoteDate is read from both without a
                // null check before the conditional accesses. Rate must be exactly equal after
                // null becomes 0. The other amounts pass on exact equality or within the
                // tolerance: with a tolerance of 2, taxable values 1000 and 1001.5 match.
                if (sr.NoteDate == this.rd.NoteDate && (sr?.CGSTIN?.ToString()?.Trim()?.ToUpper() ?? "") == (this.rd?.CGSTIN?.ToString()?.Trim()?.ToUpper() ?? "") && sr.Reason == this.rd.Reason && sr.NoteType == this.rd.NoteType && ((sr?.InvoiceValue ?? 0.0) == (this.rd?.InvoiceValue ?? 0.0) || (this.amountSettings.AmountDifferenceAllowed > 0 && Math.Abs(((sr.InvoiceValue == null) ? 0.0 : sr.InvoiceValue).Value - ((this.rd.InvoiceValue == null) ? 0.0 : this.rd.InvoiceValue).Value) <= this.amountSettings.AmountDifferenceAllowed)) && (sr?.Rate ?? 0.0) == (this.rd?.Rate ?? 0.0) && sr.ReconcilationFlag != 1 && ((sr?.TaxableValue ?? 0.0) == (this.rd?.TaxableValue ?? 0.0) || (this.amountSettings.AmountDifferenceAllowed > 0 && Math.Abs(((sr.TaxableValue == null) ? 0.0 : sr.TaxableValue).Value - ((this.rd.TaxableValue == null) ? 0.0 : this.rd.TaxableValue).Value) <= this.amountSettings.AmountDifferenceAllowed)) && ((sr?.IGSTAmt ?? 0.0) == (this.rd?.IGSTAmt ?? 0.0) || (this.amountSettings.AmountDifferenceAllowed > 0 && Math.Abs(((sr.IGSTAmt == null) ? 0.0 : sr.IGSTAmt).Value - ((this.rd.IGSTAmt == null) ? 0.0 : this.rd.IGSTAmt).Value) <= this.amountSettings.AmountDifferenceAllowed)) && ((sr?.CGSTAmt ?? 0.0) == (this.rd?.CGSTAmt ?? 0.0) || (this.amountSettings.AmountDifferenceAllowed > 0 && Math.Abs(((sr.CGSTAmt == null) ? 0.0 : sr.CGSTAmt).Value - ((this.rd.CGSTAmt == null) ? 0.0 : this.rd.CGSTAmt).Value) <= this.amountSettings.AmountDifferenceAllowed)) && ((sr?.SGSTAmt ?? 0.0) == (this.rd?.SGSTAmt ?? 0.0) || (this.amountSettings.AmountDifferenceAllowed > 0 && Math.Abs(((sr.SGSTAmt == null) ? 0.0 : sr.SGSTAmt).Value - ((this.rd.SGSTAmt == null) ? 0.0 : this.rd.SGSTAmt).Value) <= this.amountSettings.AmountDifferenceAllowed)) && ((sr?.InvCessAmt ?? 0.0) == (this.rd?.InvCessAmt ?? 0.0) || (this.amountSettings.AmountDifferenceAllowed > 0 && Math.Abs(((sr.InvCessAmt == null) ? 0.0 : sr.InvCessAmt).Value - ((this.rd.InvCessAmt == null) ? 0.0 : this.rd.InvCessAmt).Value) <= this.amountSettings.AmountDifferenceAllowed)))
                {
                    // Date, party, reason, type, rate and every amount agreed on a candidate not
                    // flagged 1.
                    return true;
                }
                return false;
            }
        }
    }
}
