/*
 * Holds predicates that test one purchase record, passed as pr, against a reference record stored
 * in the fields rdB2b (invoices) or rd (credit/debit notes), with AmountDifferenceAllowed as an
 * optional absolute tolerance on money amounts. Each method reads its reference field instead of
 * taking it as a parameter, so that field must be assigned before the predicate runs; a null
 * reference field throws NullReferenceException. The invoice predicates compare amounts loosely
 * (rounded or floored whole units), while the full note predicates compare amounts exactly unless
 * the tolerance applies. Every text key is trimmed and upper-cased on both sides before
 * comparison, so case and surrounding spaces never block a match.
 */
using System;
using EvviTo.Controls.Common;
using static EvviTo.Core.Gstr2;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for Gstr2AnnualReconciliation.xaml
    /// </summary>
    public partial class Gstr2AnnualReconciliation : ApiUCBase
    {
        #region Private variables
        /// <summary>
        /// Reference invoice for IsRoundedMatchExceptNumber and IsRoundedMatchExceptNumberOther;
        /// only its CTIN, date, type, reverse charge, POS, rate and amounts are read, never its
        /// invoice number.
        /// </summary>
        private B2BInv rdB2b;
        /// <summary>
        /// Reference note for every CreditDebit predicate here; its CTIN, NoteNum and InvoiceNum
        /// are turned into strings, so they must be non-null when reached.
        /// </summary>
        private CreditDebit rd;
        /// <summary>
        /// Absolute tolerance in whole currency units; a value of zero or less switches off every
        /// tolerance branch, leaving only the exact or rounded comparisons. With 5, amounts 100.40
        /// and 104.90 differ by 4.50 and still match.
        /// </summary>
        private int AmountDifferenceAllowed;
        #endregion

        #region Private Methods

        #region
        /// <summary>
        /// test the specified pr.
        /// </summary>
        /// <param name="pr">The PR.</param>
        /// <returns>true or false</returns>
        private bool IsRoundedMatchExceptNumber(B2BInv pr)
        {
            // Requires pr to carry some invoice number but never compares it with rdB2b's, so
            // records with different numbers can match on everything else. Each amount matches
            // when both round to the same whole number, or both floor to the same whole number, or
            // they lie within AmountDifferenceAllowed. For example, 100.2 and 100.9 round to 100
            // and 101 but both floor to 100, so they match. 100.5 and 101.4 round to 100 (halves
            // go to even by default) and 101, and floor to 100 and 101, so they match only with a
            // tolerance of at least 0.9. Rate has no tolerance branch. Null amounts count as 0.
            return (pr.CTIN.ToString().Trim().ToUpper() == rdB2b.CTIN.ToString().Trim().ToUpper() && !string.IsNullOrEmpty(pr.InvoiceNum)) &&
            pr.InvoiceDate == rdB2b.InvoiceDate &&
((Math.Round(pr.InvoiceValue ?? 0, 0) == Math.Round(rdB2b.InvoiceValue ?? 0, 0)) ||
(Math.Floor(pr.InvoiceValue ?? 0) == Math.Floor(rdB2b.InvoiceValue ?? 0)) ||
(AmountDifferenceAllowed > 0 && Math.Abs((pr.InvoiceValue ?? 0) - (rdB2b.InvoiceValue ?? 0)) <= AmountDifferenceAllowed)) &&
(pr.InvoiceType == rdB2b.InvoiceType && pr.ReverseCharge == rdB2b.ReverseCharge && pr.POS == rdB2b.POS) &&
((Math.Round(pr.Rate ?? 0, 0) == Math.Round(rdB2b.Rate ?? 0, 0)) ||
(Math.Floor(pr.Rate ?? 0) == Math.Floor(rdB2b.Rate ?? 0))) &&
((Math.Round(pr.TaxableValue ?? 0, 0) == Math.Round(rdB2b.TaxableValue ?? 0, 0)) ||
(Math.Floor(pr.TaxableValue ?? 0) == Math.Floor(rdB2b.TaxableValue ?? 0)) ||
(AmountDifferenceAllowed > 0 && Math.Abs((pr.TaxableValue ?? 0) - (rdB2b.TaxableValue ?? 0)) <= AmountDifferenceAllowed)) &&
((Math.Round(pr.IGSTAmt ?? 0, 0) == Math.Round(rdB2b.IGSTAmt ?? 0, 0)) ||
(Math.Floor(pr.IGSTAmt ?? 0) == Math.Floor(rdB2b.IGSTAmt ?? 0)) ||
(AmountDifferenceAllowed > 0 && Math.Abs((pr.IGSTAmt ?? 0) - (rdB2b.IGSTAmt ?? 0)) <= AmountDifferenceAllowed)) &&
((Math.Round(pr.CGSTAmt ?? 0, 0) == Math.Round(rdB2b.CGSTAmt ?? 0, 0)) ||
(Math.Floor(pr.CGSTAmt ?? 0) == Math.Floor(rdB2b.CGSTAmt ?? 0)) ||
(AmountDifferenceAllowed > 0 && Math.Abs((pr.CGSTAmt ?? 0) - (rdB2b.CGSTAmt ?? 0)) <= AmountDifferenceAllowed)) &&
((Math.Round(pr.SGSTAmt ?? 0, 0) == Math.Round(rdB2b.SGSTAmt ?? 0, 0)) ||
(Math.Floor(pr.SGSTAmt ?? 0) == Math.Floor(rdB2b.SGSTAmt ?? 0)) ||
(AmountDifferenceAllowed > 0 && Math.Abs((pr.SGSTAmt ?? 0) - (rdB2b.SGSTAmt ?? 0)) <= AmountDifferenceAllowed)) &&
((Math.Round(pr.InvCessAmt ?? 0, 0) == Math.Round(rdB2b.InvCessAmt ?? 0, 0)) ||
(Math.Floor(pr.InvCessAmt ?? 0) == Math.Floor(rdB2b.InvCessAmt ?? 0)) ||
(AmountDifferenceAllowed > 0 && Math.Abs((pr.InvCessAmt ?? 0) - (rdB2b.InvCessAmt ?? 0)) <= AmountDifferenceAllowed));

        }

        /// <summary>
        /// test the specified pr.
        /// </summary>
        /// <param name="pr">The PR.</param>
        /// <returns>true or false</returns>
        private bool IsRoundedMatchExceptNumberOther(B2BInv pr)
        {
            // The body is the same as IsRoundedMatchExceptNumber(B2BInv), so both give the same result for the same pr
            // and rdB2b.
            return (pr.CTIN.ToString().Trim().ToUpper() == rdB2b.CTIN.ToString().Trim().ToUpper() && !string.IsNullOrEmpty(pr.InvoiceNum)) &&
            pr.InvoiceDate == rdB2b.InvoiceDate &&
((Math.Round(pr.InvoiceValue ?? 0, 0) == Math.Round(rdB2b.InvoiceValue ?? 0, 0)) ||
(Math.Floor(pr.InvoiceValue ?? 0) == Math.Floor(rdB2b.InvoiceValue ?? 0)) ||
(AmountDifferenceAllowed > 0 && Math.Abs((pr.InvoiceValue ?? 0) - (rdB2b.InvoiceValue ?? 0)) <= AmountDifferenceAllowed)) &&
(pr.InvoiceType == rdB2b.InvoiceType && pr.ReverseCharge == rdB2b.ReverseCharge && pr.POS == rdB2b.POS) &&
((Math.Round(pr.Rate ?? 0, 0) == Math.Round(rdB2b.Rate ?? 0, 0)) ||
(Math.Floor(pr.Rate ?? 0) == Math.Floor(rdB2b.Rate ?? 0))) &&
((Math.Round(pr.TaxableValue ?? 0, 0) == Math.Round(rdB2b.TaxableValue ?? 0, 0)) ||
(Math.Floor(pr.TaxableValue ?? 0) == Math.Floor(rdB2b.TaxableValue ?? 0)) ||
(AmountDifferenceAllowed > 0 && Math.Abs((pr.TaxableValue ?? 0) - (rdB2b.TaxableValue ?? 0)) <= AmountDifferenceAllowed)) &&
((Math.Round(pr.IGSTAmt ?? 0, 0) == Math.Round(rdB2b.IGSTAmt ?? 0, 0)) ||
(Math.Floor(pr.IGSTAmt ?? 0) == Math.Floor(rdB2b.IGSTAmt ?? 0)) ||
(AmountDifferenceAllowed > 0 && Math.Abs((pr.IGSTAmt ?? 0) - (rdB2b.IGSTAmt ?? 0)) <= AmountDifferenceAllowed)) &&
((Math.Round(pr.CGSTAmt ?? 0, 0) == Math.Round(rdB2b.CGSTAmt ?? 0, 0)) ||
(Math.Floor(pr.CGSTAmt ?? 0) == Math.Floor(rdB2b.CGSTAmt ?? 0)) ||
(AmountDifferenceAllowed > 0 && Math.Abs((pr.CGSTAmt ?? 0) - (rdB2b.CGSTAmt ?? 0)) <= AmountDifferenceAllowed)) &&
((Math.Round(pr.SGSTAmt ?? 0, 0) == Math.Round(rdB2b.SGSTAmt ?? 0, 0)) ||
(Math.Floor(pr.SGSTAmt ?? 0) == Math.Floor(rdB2b.SGSTAmt ?? 0)) ||
(AmountDifferenceAllowed > 0 && Math.Abs((pr.SGSTAmt ?? 0) - (rdB2b.SGSTAmt ?? 0)) <= AmountDifferenceAllowed)) &&
((Math.Round(pr.InvCessAmt ?? 0, 0) == Math.Round(rdB2b.InvCessAmt ?? 0, 0)) ||
(Math.Floor(pr.InvCessAmt ?? 0) == Math.Floor(rdB2b.InvCessAmt ?? 0)) ||
(AmountDifferenceAllowed > 0 && Math.Abs((pr.InvCessAmt ?? 0) - (rdB2b.InvCessAmt ?? 0)) <= AmountDifferenceAllowed));

        }

        /// <summary>
        /// test the specified pr.
        /// </summary>
        /// <param name="pr">The PR.</param>
        /// <returns>true or false</returns>
        private bool IsNoteHeaderMatch(CreditDebit pr)
        {
            // Header-level comparison: supplier, note type, note number, note date, invoice number
            // and invoice date must agree, and only the note value is checked among the amounts.
            // The empty check on pr.NoteNum comes before its ToString call, so && stops before a
            // null pr.NoteNum is used. The value test uses == on the nullable values, so two nulls
            // match, but a null and a 0 match only through the tolerance branch, where null counts
            // as 0.
            return pr.CTIN.ToString().Trim().ToUpper() == rd.CTIN.ToString().Trim().ToUpper() && pr.NoteType == rd.NoteType && !string.IsNullOrEmpty(pr.NoteNum) &&
                pr.NoteNum.ToString().Trim().ToUpper() == rd.NoteNum.ToString().Trim().ToUpper() &&
                pr.NoteDate == rd.NoteDate &&
                pr.InvoiceNum.ToString().Trim().ToUpper() == rd.InvoiceNum.ToString().Trim().ToUpper() &&
                pr.InvoiceDate == rd.InvoiceDate &&
                (pr.NoteValue == rd.NoteValue || AmountDifferenceAllowed > 0 && Math.Abs((pr.NoteValue ?? 0) - (rd.NoteValue ?? 0)) <= AmountDifferenceAllowed);
        }

        /// <summary>
        /// test the specified pr.
        /// </summary>
        /// <param name="pr">The PR.</param>
        /// <returns>true or false</returns>
        private bool IsFullNoteMatch(CreditDebit pr)
        {
            // Strictest note comparison: adds Reason, Rate and every tax amount to the header
            // fields. Amounts are compared exactly after nulls become 0, so a null and 0 match
            // here, and 10.40 against 10.00 fails unless AmountDifferenceAllowed is at least 0.40.
            // Rate must be exactly equal, with no tolerance. Unlike IsFullNumberedNoteMatch,
            // pr.NoteNum may be empty, and an empty number on both sides compares equal.
            return ((pr.NoteNum.ToString().Trim().ToUpper() == rd.NoteNum.ToString().Trim().ToUpper() && pr.NoteDate == rd.NoteDate) &&
                pr.CTIN.ToString().Trim().ToUpper() == rd.CTIN.ToString().Trim().ToUpper() && pr.Reason == rd.Reason &&
                pr.InvoiceNum.ToString().Trim().ToUpper() == rd.InvoiceNum.ToString().Trim().ToUpper() &&
                pr.InvoiceDate == rd.InvoiceDate && pr.NoteType == rd.NoteType &&
                ((pr.NoteValue ?? 0) == (rd.NoteValue ?? 0) || AmountDifferenceAllowed > 0 && Math.Abs((pr.NoteValue ?? 0) - (rd.NoteValue ?? 0)) <= AmountDifferenceAllowed) &&
                (pr.Rate ?? 0) == (rd.Rate ?? 0) &&
                ((pr.TaxableValue ?? 0) == (rd.TaxableValue ?? 0) || AmountDifferenceAllowed > 0 && Math.Abs((pr.TaxableValue ?? 0) - (rd.TaxableValue ?? 0)) <= AmountDifferenceAllowed) &&
                ((pr.IGSTAmt ?? 0) == (rd.IGSTAmt ?? 0) || AmountDifferenceAllowed > 0 && Math.Abs((pr.IGSTAmt ?? 0) - (rd.IGSTAmt ?? 0)) <= AmountDifferenceAllowed) &&
                ((pr.CGSTAmt ?? 0) == (rd.CGSTAmt ?? 0) || AmountDifferenceAllowed > 0 && Math.Abs((pr.CGSTAmt ?? 0) - (rd.CGSTAmt ?? 0)) <= AmountDifferenceAllowed) &&
                ((pr.SGSTAmt ?? 0) == (rd.SGSTAmt ?? 0) || AmountDifferenceAllowed > 0 && Math.Abs((pr.SGSTAmt ?? 0) - (rd.SGSTAmt ?? 0)) <= AmountDifferenceAllowed) &&
                ((pr.InvCessAmt ?? 0) == (rd.InvCessAmt ?? 0) || AmountDifferenceAllowed > 0 && Math.Abs((pr.InvCessAmt ?? 0) - (rd.InvCessAmt ?? 0)) <= AmountDifferenceAllowed));
        }

        /// <summary>
        /// test the specified pr, requiring a note number.
        /// </summary>
        /// <param name="pr">The PR.</param>
        /// <returns>true or false</returns>
        private bool IsFullNumberedNoteMatch(CreditDebit pr)
        {
            // Same as IsFullNoteMatch(CreditDebit), except that pr.NoteNum must be non-empty. This keeps
            // notes without a number from pairing with each other.
            return (!string.IsNullOrEmpty(pr.NoteNum) && pr.NoteNum.ToString().Trim().ToUpper() == rd.NoteNum.ToString().Trim().ToUpper() && pr.NoteDate == rd.NoteDate &&
                pr.CTIN.ToString().Trim().ToUpper() == rd.CTIN.ToString().Trim().ToUpper() && pr.Reason == rd.Reason &&
                pr.InvoiceNum.ToString().Trim().ToUpper() == rd.InvoiceNum.ToString().Trim().ToUpper() &&
                pr.InvoiceDate == rd.InvoiceDate && pr.NoteType == rd.NoteType &&
                ((pr.NoteValue ?? 0) == (rd.NoteValue ?? 0) || AmountDifferenceAllowed > 0 && Math.Abs((pr.NoteValue ?? 0) - (rd.NoteValue ?? 0)) <= AmountDifferenceAllowed) &&
                (pr.Rate ?? 0) == (rd.Rate ?? 0) &&
                ((pr.TaxableValue ?? 0) == (rd.TaxableValue ?? 0) || AmountDifferenceAllowed > 0 && Math.Abs((pr.TaxableValue ?? 0) - (rd.TaxableValue ?? 0)) <= AmountDifferenceAllowed) &&
                ((pr.IGSTAmt ?? 0) == (rd.IGSTAmt ?? 0) || AmountDifferenceAllowed > 0 && Math.Abs((pr.IGSTAmt ?? 0) - (rd.IGSTAmt ?? 0)) <= AmountDifferenceAllowed) &&
                ((pr.CGSTAmt ?? 0) == (rd.CGSTAmt ?? 0) || AmountDifferenceAllowed > 0 && Math.Abs((pr.CGSTAmt ?? 0) - (rd.CGSTAmt ?? 0)) <= AmountDifferenceAllowed) &&
                ((pr.SGSTAmt ?? 0) == (rd.SGSTAmt ?? 0) || AmountDifferenceAllowed > 0 && Math.Abs((pr.SGSTAmt ?? 0) - (rd.SGSTAmt ?? 0)) <= AmountDifferenceAllowed) &&
                ((pr.InvCessAmt ?? 0) == (rd.InvCessAmt ?? 0) || AmountDifferenceAllowed > 0 && Math.Abs((pr.InvCessAmt ?? 0) - (rd.InvCessAmt ?? 0)) <= AmountDifferenceAllowed));
        }

        /// <summary>
        /// Loosest note test: matches on supplier, note type and note number only, ignoring dates,
        /// invoice details and all amounts.
        /// </summary>
        private bool IsSameNoteNumber(CreditDebit pr)
        {
            // The grouped condition, which includes the non-empty check on pr.NoteNum, is
            // evaluated before the number comparison. Because of this, a null or empty pr.NoteNum
            // returns false before pr.NoteNum.ToString is reached.
            return (pr.CTIN.ToString().Trim().ToUpper() == rd.CTIN.ToString().Trim().ToUpper() && pr.NoteType == rd.NoteType && !string.IsNullOrEmpty(pr.NoteNum)) &&
                           pr.NoteNum.ToString().Trim().ToUpper() == rd.NoteNum.ToString().Trim().ToUpper();
        }

        /// <summary>
        /// test the specified pr.
        /// </summary>
        /// <param name="pr">The PR.</param>
        /// <returns>true or false</returns>
        private bool IsNoteHeaderMatchExceptNumber(CreditDebit pr)
        {
            // Like IsNoteHeaderMatch(CreditDebit) but without comparing note numbers. pr.NoteNum must still be
            // non-empty. This lets a note match on supplier, type, dates, invoice number and value
            // even when the two sides carry different note numbers.
            return (((pr.CTIN.ToString().Trim().ToUpper() == rd.CTIN.ToString().Trim().ToUpper()) &&
                pr.NoteType == rd.NoteType && !string.IsNullOrEmpty(pr.NoteNum) &&
                pr.NoteDate == rd.NoteDate && pr.InvoiceNum.ToString().Trim().ToUpper() == rd.InvoiceNum.ToString().Trim().ToUpper() &&
                pr.InvoiceDate == rd.InvoiceDate &&
                (pr.NoteValue == rd.NoteValue || AmountDifferenceAllowed > 0 && Math.Abs((pr.NoteValue ?? 0) - (rd.NoteValue ?? 0)) <= AmountDifferenceAllowed)));
        }
        #endregion

        #endregion
    }
}
