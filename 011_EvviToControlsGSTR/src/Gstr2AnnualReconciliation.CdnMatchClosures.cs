/*
 * Decides whether two EvviTo.Core.Gstr2.CreditDebit notes describe the same note. Each method
 * compares a candidate pr with the note held in rd and returns true only when every check it makes
 * passes. The caller sets rd and amountSettings, and no method here assigns them. ExactNoteMatcher
 * needs amounts to be equal or within amountSettings.AmountDifferenceAllowed. RoundedNoteMatcher
 * also accepts amounts that agree after Math.Round or Math.Floor to a whole number. The methods
 * differ in how many fields they compare, from every date, identifier and amount down to just
 * CTIN, note type and note number.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Syncfusion.UI.Xaml.Grid;
using System;
using System.Collections.Generic;
using System.Windows;
namespace EvviTo.Controls.GSTR
{
    public partial class Gstr2AnnualReconciliation : ApiUCBase
    {
        private sealed partial class ExactNoteMatcher
        {
            /// <summary>
            /// The reference note that every candidate is compared with. The methods only read it,
            /// so one matcher can test many candidates against the same rd.
            /// </summary>
            public EvviTo.Core.Gstr2.CreditDebit rd;
            /// <summary>
            /// Supplies AmountDifferenceAllowed. A value of zero or less turns the tolerance off,
            /// so amounts must then be exactly equal.
            /// </summary>
            public Gstr2AnnualReconciliation.AmountTolerance amountSettings;
            /// <summary>
            /// Compares pr with rd on note date, CTIN, reason, invoice number and date, note type,
            /// rate and six amounts, but never on note number. The first failing check returns
            /// false and skips the rest.
            /// </summary>
            internal bool MatchesNote(EvviTo.Core.Gstr2.CreditDebit pr)
            {
                // Nullable DateTime comparison: two missing dates count as equal, and a missing
                // date never equals a present one. Present dates must agree to the tick, time of
                // day included.
                System.Nullable<System.DateTime> prDate = pr.NoteDate;
                System.Nullable<System.DateTime> rdDate = rd.NoteDate;
                if (prDate != rdDate)
                {
                    return false;
                }
                // CTIN text is trimmed and upper-cased before comparison, so " abc " and "ABC"
                // agree. Reason is compared with plain equality and gets no such normalisation.
                if (pr.CTIN.ToString().Trim().ToUpper() != rd.CTIN.ToString().Trim().ToUpper() || pr.Reason != rd.Reason)
                {
                    return false;
                }
                // Invoice numbers get the same trim and upper-case normalisation as CTIN.
                if (pr.InvoiceNum.ToString().Trim().ToUpper() != rd.InvoiceNum.ToString().Trim().ToUpper())
                {
                    return false;
                }
                // The date variables are reused for the invoice dates, which follow the same
                // nullable rule as note dates.
                prDate = pr.InvoiceDate;
                rdDate = rd.InvoiceDate;
                if (prDate != rdDate)
                {
                    return false;
                }
                // Note type is compared with plain equality, with no tolerance or normalisation.
                if (pr.NoteType != rd.NoteType)
                {
                    return false;
                }
                // GetValueOrDefault turns a missing amount into 0, so a null on one side matches 0
                // on the other.
                double prAmount = pr.NoteValue.GetValueOrDefault();
                double rdAmount = rd.NoteValue.GetValueOrDefault();
                // An amount passes when the two are equal, or when AmountDifferenceAllowed is
                // positive and the absolute difference does not exceed it. With a tolerance of 1,
                // 100.4 against 101.2 differs by 0.8 and passes, while 100 against 101.5 fails.
                if (prAmount != rdAmount && (amountSettings.AmountDifferenceAllowed <= 0 || !(Math.Abs(prAmount - rdAmount) <= amountSettings.AmountDifferenceAllowed)))
                {
                    return false;
                }
                // Rate has no tolerance: 18 against 18.5 fails however large
                // AmountDifferenceAllowed is.
                if (pr.Rate.GetValueOrDefault() != rd.Rate.GetValueOrDefault())
                {
                    return false;
                }
                // prAmount and rdAmount are reused for each amount. The same tolerance rule then
                // covers the taxable value and the IGST, CGST and SGST amounts in turn.
                prAmount = pr.TaxableValue.GetValueOrDefault();
                rdAmount = rd.TaxableValue.GetValueOrDefault();
                if (prAmount != rdAmount && (amountSettings.AmountDifferenceAllowed <= 0 || !(Math.Abs(prAmount - rdAmount) <= amountSettings.AmountDifferenceAllowed)))
                {
                    return false;
                }
                prAmount = pr.IGSTAmt.GetValueOrDefault();
                rdAmount = rd.IGSTAmt.GetValueOrDefault();
                if (prAmount != rdAmount && (amountSettings.AmountDifferenceAllowed <= 0 || !(Math.Abs(prAmount - rdAmount) <= amountSettings.AmountDifferenceAllowed)))
                {
                    return false;
                }
                prAmount = pr.CGSTAmt.GetValueOrDefault();
                rdAmount = rd.CGSTAmt.GetValueOrDefault();
                if (prAmount != rdAmount && (amountSettings.AmountDifferenceAllowed <= 0 || !(Math.Abs(prAmount - rdAmount) <= amountSettings.AmountDifferenceAllowed)))
                {
                    return false;
                }
                prAmount = pr.SGSTAmt.GetValueOrDefault();
                rdAmount = rd.SGSTAmt.GetValueOrDefault();
                if (prAmount != rdAmount && (amountSettings.AmountDifferenceAllowed <= 0 || !(Math.Abs(prAmount - rdAmount) <= amountSettings.AmountDifferenceAllowed)))
                {
                    return false;
                }
                prAmount = pr.InvCessAmt.GetValueOrDefault();
                rdAmount = rd.InvCessAmt.GetValueOrDefault();
                // Cess is checked last, so its outcome is the method's result. Equal values fall
                // through to true, and otherwise the tolerance test decides.
                if (prAmount != rdAmount)
                {
                    if (amountSettings.AmountDifferenceAllowed > 0)
                    {
                        return Math.Abs(prAmount - rdAmount) <= amountSettings.AmountDifferenceAllowed;
                    }
                    return false;
                }
                return true;
            }

            /// <summary>
            /// Same rule set as MatchesNote, except that a purchase-register note with no note number is
            /// rejected first. Note numbers are still not compared to each other.
            /// </summary>
            internal bool MatchesNumberedNote(EvviTo.Core.Gstr2.CreditDebit pr)
            {
                // Only pr's note number is checked, and only for null or empty. This method never
                // reads rd's note number.
                if (string.IsNullOrEmpty(pr.NoteNum))
                {
                    return false;
                }
                // From here on, the checks and their order are the same as in MatchesNote.
                System.Nullable<System.DateTime> prDate = pr.NoteDate;
                System.Nullable<System.DateTime> rdDate = rd.NoteDate;
                if (prDate != rdDate)
                {
                    return false;
                }
                if (pr.CTIN.ToString().Trim().ToUpper() != rd.CTIN.ToString().Trim().ToUpper() || pr.Reason != rd.Reason)
                {
                    return false;
                }
                if (pr.InvoiceNum.ToString().Trim().ToUpper() != rd.InvoiceNum.ToString().Trim().ToUpper())
                {
                    return false;
                }
                prDate = pr.InvoiceDate;
                rdDate = rd.InvoiceDate;
                if (prDate != rdDate)
                {
                    return false;
                }
                if (pr.NoteType != rd.NoteType)
                {
                    return false;
                }
                double prAmount = pr.NoteValue.GetValueOrDefault();
                double rdAmount = rd.NoteValue.GetValueOrDefault();
                // The tolerance boundary is inclusive: with a tolerance of 2, 500 against 502
                // passes and 500 against 502.01 fails.
                if (prAmount != rdAmount && (amountSettings.AmountDifferenceAllowed <= 0 || !(Math.Abs(prAmount - rdAmount) <= amountSettings.AmountDifferenceAllowed)))
                {
                    return false;
                }
                // Rate must be exactly equal here too, with no tolerance.
                if (pr.Rate.GetValueOrDefault() != rd.Rate.GetValueOrDefault())
                {
                    return false;
                }
                prAmount = pr.TaxableValue.GetValueOrDefault();
                rdAmount = rd.TaxableValue.GetValueOrDefault();
                if (prAmount != rdAmount && (amountSettings.AmountDifferenceAllowed <= 0 || !(Math.Abs(prAmount - rdAmount) <= amountSettings.AmountDifferenceAllowed)))
                {
                    return false;
                }
                prAmount = pr.IGSTAmt.GetValueOrDefault();
                rdAmount = rd.IGSTAmt.GetValueOrDefault();
                if (prAmount != rdAmount && (amountSettings.AmountDifferenceAllowed <= 0 || !(Math.Abs(prAmount - rdAmount) <= amountSettings.AmountDifferenceAllowed)))
                {
                    return false;
                }
                prAmount = pr.CGSTAmt.GetValueOrDefault();
                rdAmount = rd.CGSTAmt.GetValueOrDefault();
                if (prAmount != rdAmount && (amountSettings.AmountDifferenceAllowed <= 0 || !(Math.Abs(prAmount - rdAmount) <= amountSettings.AmountDifferenceAllowed)))
                {
                    return false;
                }
                prAmount = pr.SGSTAmt.GetValueOrDefault();
                rdAmount = rd.SGSTAmt.GetValueOrDefault();
                if (prAmount != rdAmount && (amountSettings.AmountDifferenceAllowed <= 0 || !(Math.Abs(prAmount - rdAmount) <= amountSettings.AmountDifferenceAllowed)))
                {
                    return false;
                }
                prAmount = pr.InvCessAmt.GetValueOrDefault();
                rdAmount = rd.InvCessAmt.GetValueOrDefault();
                // The cess check decides the result, as in MatchesNote.
                if (prAmount != rdAmount)
                {
                    if (amountSettings.AmountDifferenceAllowed > 0)
                    {
                        return Math.Abs(prAmount - rdAmount) <= amountSettings.AmountDifferenceAllowed;
                    }
                    return false;
                }
                return true;
            }
        }
        /// <summary>
        /// Holds an int AmountDifferenceAllowed. The matchers in this file take their tolerance
        /// from amountSettings, of type AmountTolerance, not from this class.
        /// </summary>
        private sealed class UnusedAmountTolerance
        {
            public int AmountDifferenceAllowed;
        }
        private sealed partial class RoundedNoteMatcher
        {
            /// <summary>
            /// Reference note, read but never changed by the methods below.
            /// </summary>
            public EvviTo.Core.Gstr2.CreditDebit rd;
            /// <summary>
            /// Tolerance that applies only after both whole-number tests on an amount have failed.
            /// </summary>
            public Gstr2AnnualReconciliation.AmountTolerance amountSettings;
            /// <summary>
            /// Compares CTIN, note type, note number, note date, invoice number and date, and note
            /// value only. Reason, rate and the tax amounts are not checked.
            /// </summary>
            internal bool MatchesNoteHeader(EvviTo.Core.Gstr2.CreditDebit pr)
            {
                // IsNullOrEmpty on pr.NoteNum runs before its Trim, so a null number returns false
                // instead of being trimmed. Numbers are trimmed and upper-cased, so "cn-01 "
                // equals "CN-01".
                if (pr.CTIN.ToString().Trim().ToUpper() != rd.CTIN.ToString().Trim().ToUpper() || pr.NoteType != rd.NoteType || string.IsNullOrEmpty(pr.NoteNum) || pr.NoteNum.ToString().Trim().ToUpper() != rd.NoteNum.ToString().Trim().ToUpper())
                {
                    return false;
                }
                // Dates use the nullable rule: both missing counts as equal, and present dates
                // must match to the tick.
                System.Nullable<System.DateTime> prDate = pr.NoteDate;
                System.Nullable<System.DateTime> rdDate = rd.NoteDate;
                if (prDate != rdDate)
                {
                    return false;
                }
                if (pr.InvoiceNum.ToString().Trim().ToUpper() != rd.InvoiceNum.ToString().Trim().ToUpper())
                {
                    return false;
                }
                prDate = pr.InvoiceDate;
                rdDate = rd.InvoiceDate;
                if (prDate != rdDate)
                {
                    return false;
                }
                // GetValueOrDefault turns a missing note value into 0 before the whole-number
                // tests.
                double prAmount = (pr?.NoteValue).GetValueOrDefault();
                double rdAmount = (rd?.NoteValue).GetValueOrDefault();
                // Note values agree if they round to the same whole number or have the same floor.
                // Math.Round rounds half to even, so 100.5 against 100.9 fails the round test (100
                // vs 101) but passes the floor test (100 vs 100).
                if (Math.Round(prAmount, 0) != Math.Round(rdAmount, 0) && Math.Floor(prAmount) != Math.Floor(rdAmount))
                {
                    // The raw difference is checked against the tolerance only when both
                    // whole-number tests fail. For 99.4 against 100.4, rounds give 99 vs 100 and
                    // floors give 99 vs 100, so the pair needs a tolerance of at least 1.
                    if (amountSettings.AmountDifferenceAllowed > 0)
                    {
                        return Math.Abs(pr.NoteValue.GetValueOrDefault() - rd.NoteValue.GetValueOrDefault()) <= amountSettings.AmountDifferenceAllowed;
                    }
                    return false;
                }
                return true;
            }
            /// <summary>
            /// This is the strictest rounded match. It requires equal note numbers, dates, tax
            /// number, reason, invoice and note type, and every amount must round alike or fall
            /// within tolerance. Unlike MatchesFullNumberedNote, it rejects only a null note number, not an empty one,
            /// so two notes with empty numbers can match.
            /// </summary>
            internal bool MatchesFullNote(EvviTo.Core.Gstr2.CreditDebit pr)
            {
                // A null pr note number fails at once. An empty one goes on to the comparison and
                // equals an empty rd number.
                if (pr.NoteNum == null || pr.NoteNum.ToString().Trim().ToUpper() != rd.NoteNum.ToString().Trim().ToUpper())
                {
                    return false;
                }
                System.Nullable<System.DateTime> prDate = pr.NoteDate;
                System.Nullable<System.DateTime> rdDate = rd.NoteDate;
                if (prDate != rdDate)
                {
                    return false;
                }
                // Reason is compared here, unlike in MatchesNoteHeader.
                if (pr.CTIN.ToString().Trim().ToUpper() != rd.CTIN.ToString().Trim().ToUpper() || pr.Reason != rd.Reason)
                {
                    return false;
                }
                if (pr.InvoiceNum.ToString().Trim().ToUpper() != rd.InvoiceNum.ToString().Trim().ToUpper())
                {
                    return false;
                }
                prDate = pr.InvoiceDate;
                rdDate = rd.InvoiceDate;
                if (prDate != rdDate)
                {
                    return false;
                }
                if (pr.NoteType != rd.NoteType)
                {
                    return false;
                }
                // Each amount passes if the rounded values agree, the floors agree, or the raw
                // difference is within a positive tolerance. Any one of the three is enough.
                double prAmount = pr.NoteValue.GetValueOrDefault();
                double rdAmount = rd.NoteValue.GetValueOrDefault();
                if (Math.Round(prAmount, 0) != Math.Round(rdAmount, 0) && Math.Floor(prAmount) != Math.Floor(rdAmount) && (amountSettings.AmountDifferenceAllowed <= 0 || !(Math.Abs(prAmount - rdAmount) <= amountSettings.AmountDifferenceAllowed)))
                {
                    return false;
                }
                // Rate uses the round and floor tests with no tolerance, so 18 against 12 always
                // fails, while 18 against 18.4 passes because both round to 18.
                prAmount = pr.Rate.GetValueOrDefault();
                rdAmount = rd.Rate.GetValueOrDefault();
                if (Math.Round(prAmount, 0) != Math.Round(rdAmount, 0) && Math.Floor(prAmount) != Math.Floor(rdAmount))
                {
                    return false;
                }
                // Taxable value and the IGST, CGST and SGST amounts each repeat the three-way test
                // used for note value.
                prAmount = pr.TaxableValue.GetValueOrDefault();
                rdAmount = rd.TaxableValue.GetValueOrDefault();
                if (Math.Round(prAmount, 0) != Math.Round(rdAmount, 0) && Math.Floor(prAmount) != Math.Floor(rdAmount) && (amountSettings.AmountDifferenceAllowed <= 0 || !(Math.Abs(prAmount - rdAmount) <= amountSettings.AmountDifferenceAllowed)))
                {
                    return false;
                }
                prAmount = pr.IGSTAmt.GetValueOrDefault();
                rdAmount = rd.IGSTAmt.GetValueOrDefault();
                if (Math.Round(prAmount, 0) != Math.Round(rdAmount, 0) && Math.Floor(prAmount) != Math.Floor(rdAmount) && (amountSettings.AmountDifferenceAllowed <= 0 || !(Math.Abs(prAmount - rdAmount) <= amountSettings.AmountDifferenceAllowed)))
                {
                    return false;
                }
                prAmount = pr.CGSTAmt.GetValueOrDefault();
                rdAmount = rd.CGSTAmt.GetValueOrDefault();
                if (Math.Round(prAmount, 0) != Math.Round(rdAmount, 0) && Math.Floor(prAmount) != Math.Floor(rdAmount) && (amountSettings.AmountDifferenceAllowed <= 0 || !(Math.Abs(prAmount - rdAmount) <= amountSettings.AmountDifferenceAllowed)))
                {
                    return false;
                }
                prAmount = pr.SGSTAmt.GetValueOrDefault();
                rdAmount = rd.SGSTAmt.GetValueOrDefault();
                if (Math.Round(prAmount, 0) != Math.Round(rdAmount, 0) && Math.Floor(prAmount) != Math.Floor(rdAmount) && (amountSettings.AmountDifferenceAllowed <= 0 || !(Math.Abs(prAmount - rdAmount) <= amountSettings.AmountDifferenceAllowed)))
                {
                    return false;
                }
                prAmount = pr.InvCessAmt.GetValueOrDefault();
                rdAmount = rd.InvCessAmt.GetValueOrDefault();
                // Cess is checked last and its test decides the result. The tolerance is tried
                // only when both whole-number tests fail.
                if (Math.Round(prAmount, 0) != Math.Round(rdAmount, 0) && Math.Floor(prAmount) != Math.Floor(rdAmount))
                {
                    if (amountSettings.AmountDifferenceAllowed > 0)
                    {
                        return Math.Abs(prAmount - rdAmount) <= amountSettings.AmountDifferenceAllowed;
                    }
                    return false;
                }
                return true;
            }


            /// <summary>
            /// Same as MatchesFullNote, except that a purchase-register note with an empty note number also
            /// never matches.
            /// </summary>
            internal bool MatchesFullNumberedNote(EvviTo.Core.Gstr2.CreditDebit pr)
            {
                // string.IsNullOrEmpty rejects an empty pr note number as well as a null one, and
                // it runs before Trim.
                if (string.IsNullOrEmpty(pr.NoteNum) || pr.NoteNum.ToString().Trim().ToUpper() != rd.NoteNum.ToString().Trim().ToUpper())
                {
                    return false;
                }
                // Every later check repeats MatchesFullNote in the same order.
                System.Nullable<System.DateTime> prDate = pr.NoteDate;
                System.Nullable<System.DateTime> rdDate = rd.NoteDate;
                if (prDate != rdDate)
                {
                    return false;
                }
                if (pr.CTIN.ToString().Trim().ToUpper() != rd.CTIN.ToString().Trim().ToUpper() || pr.Reason != rd.Reason)
                {
                    return false;
                }
                if (pr.InvoiceNum.ToString().Trim().ToUpper() != rd.InvoiceNum.ToString().Trim().ToUpper())
                {
                    return false;
                }
                prDate = pr.InvoiceDate;
                rdDate = rd.InvoiceDate;
                if (prDate != rdDate)
                {
                    return false;
                }
                if (pr.NoteType != rd.NoteType)
                {
                    return false;
                }
                double prAmount = pr.NoteValue.GetValueOrDefault();
                double rdAmount = rd.NoteValue.GetValueOrDefault();
                if (Math.Round(prAmount, 0) != Math.Round(rdAmount, 0) && Math.Floor(prAmount) != Math.Floor(rdAmount) && (amountSettings.AmountDifferenceAllowed <= 0 || !(Math.Abs(prAmount - rdAmount) <= amountSettings.AmountDifferenceAllowed)))
                {
                    return false;
                }
                // Rate again has only the round and floor tests, with no tolerance.
                prAmount = pr.Rate.GetValueOrDefault();
                rdAmount = rd.Rate.GetValueOrDefault();
                if (Math.Round(prAmount, 0) != Math.Round(rdAmount, 0) && Math.Floor(prAmount) != Math.Floor(rdAmount))
                {
                    return false;
                }
                prAmount = pr.TaxableValue.GetValueOrDefault();
                rdAmount = rd.TaxableValue.GetValueOrDefault();
                if (Math.Round(prAmount, 0) != Math.Round(rdAmount, 0) && Math.Floor(prAmount) != Math.Floor(rdAmount) && (amountSettings.AmountDifferenceAllowed <= 0 || !(Math.Abs(prAmount - rdAmount) <= amountSettings.AmountDifferenceAllowed)))
                {
                    return false;
                }
                prAmount = pr.IGSTAmt.GetValueOrDefault();
                rdAmount = rd.IGSTAmt.GetValueOrDefault();
                if (Math.Round(prAmount, 0) != Math.Round(rdAmount, 0) && Math.Floor(prAmount) != Math.Floor(rdAmount) && (amountSettings.AmountDifferenceAllowed <= 0 || !(Math.Abs(prAmount - rdAmount) <= amountSettings.AmountDifferenceAllowed)))
                {
                    return false;
                }
                prAmount = pr.CGSTAmt.GetValueOrDefault();
                rdAmount = rd.CGSTAmt.GetValueOrDefault();
                if (Math.Round(prAmount, 0) != Math.Round(rdAmount, 0) && Math.Floor(prAmount) != Math.Floor(rdAmount) && (amountSettings.AmountDifferenceAllowed <= 0 || !(Math.Abs(prAmount - rdAmount) <= amountSettings.AmountDifferenceAllowed)))
                {
                    return false;
                }
                prAmount = pr.SGSTAmt.GetValueOrDefault();
                rdAmount = rd.SGSTAmt.GetValueOrDefault();
                if (Math.Round(prAmount, 0) != Math.Round(rdAmount, 0) && Math.Floor(prAmount) != Math.Floor(rdAmount) && (amountSettings.AmountDifferenceAllowed <= 0 || !(Math.Abs(prAmount - rdAmount) <= amountSettings.AmountDifferenceAllowed)))
                {
                    return false;
                }
                prAmount = pr.InvCessAmt.GetValueOrDefault();
                rdAmount = rd.InvCessAmt.GetValueOrDefault();
                // Cess is checked last and decides the result, as in MatchesFullNote.
                if (Math.Round(prAmount, 0) != Math.Round(rdAmount, 0) && Math.Floor(prAmount) != Math.Floor(rdAmount))
                {
                    if (amountSettings.AmountDifferenceAllowed > 0)
                    {
                        return Math.Abs(prAmount - rdAmount) <= amountSettings.AmountDifferenceAllowed;
                    }
                    return false;
                }
                return true;
            }

            /// <summary>
            /// Compares only CTIN, note type and the normalised note number, and pr's number must
            /// be non-empty. Dates, invoice and all amounts are ignored, and amountSettings is not
            /// read.
            /// </summary>
            internal bool MatchesNoteNumber(EvviTo.Core.Gstr2.CreditDebit pr)
            {
                // The && chain stops at the first mismatch, so pr.NoteNum is trimmed only after
                // IsNullOrEmpty has passed.
                return pr.CTIN.ToString().Trim().ToUpper() == rd.CTIN.ToString().Trim().ToUpper() && pr.NoteType == rd.NoteType && !string.IsNullOrEmpty(pr.NoteNum) && pr.NoteNum.ToString().Trim().ToUpper() == rd.NoteNum.ToString().Trim().ToUpper();
            }
            /// <summary>
            /// Same as MatchesNoteHeader, but without comparing note numbers beyond requiring that the
            /// purchase-register one is non-empty. Notes with different numbers can match when
            /// supplier, type, dates, invoice and note value agree.
            /// </summary>
            internal bool MatchesNoteHeaderExceptNumber(EvviTo.Core.Gstr2.CreditDebit pr)
            {
                // pr must carry a note number, but it is never compared with rd's.
                if (pr.CTIN.ToString().Trim().ToUpper() != rd.CTIN.ToString().Trim().ToUpper() || pr.NoteType != rd.NoteType || string.IsNullOrEmpty(pr.NoteNum))
                {
                    return false;
                }
                // Note and invoice dates follow the same nullable, to-the-tick rule as in
                // MatchesNoteHeader.
                System.Nullable<System.DateTime> prDate = pr.NoteDate;
                System.Nullable<System.DateTime> rdDate = rd.NoteDate;
                if (prDate != rdDate)
                {
                    return false;
                }
                if (pr.InvoiceNum.ToString().Trim().ToUpper() != rd.InvoiceNum.ToString().Trim().ToUpper())
                {
                    return false;
                }
                prDate = pr.InvoiceDate;
                rdDate = rd.InvoiceDate;
                if (prDate != rdDate)
                {
                    return false;
                }
                // Note value uses the same whole-number and tolerance rule as MatchesNoteHeader.
                // For example, 250.2 against 249.8 both round to 250 and pass with no tolerance.
                double prAmount = (pr?.NoteValue).GetValueOrDefault();
                double rdAmount = (rd?.NoteValue).GetValueOrDefault();
                if (Math.Round(prAmount, 0) != Math.Round(rdAmount, 0) && Math.Floor(prAmount) != Math.Floor(rdAmount))
                {
                    // The tolerance is tried only when both the round and floor tests have failed,
                    // and a tolerance of zero or less rejects the pair.
                    if (amountSettings.AmountDifferenceAllowed > 0)
                    {
                        return Math.Abs(pr.NoteValue.GetValueOrDefault() - rd.NoteValue.GetValueOrDefault()) <= amountSettings.AmountDifferenceAllowed;
                    }
                    return false;
                }
                return true;
            }
        }
    }
}
