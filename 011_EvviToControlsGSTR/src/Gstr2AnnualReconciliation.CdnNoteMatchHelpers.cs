/*
 * Decides whether a CreditDebit note matches the note values this matcher holds. Dates, reason,
 * note type and invoice date must be equal, while CTIN and invoice number are compared ignoring
 * case and surrounding spaces. Amounts pass through AmountsMatch, which accepts rounding or
 * truncation agreement or a configured tolerance.
 */
using GenerateUDIN;
using System;
using System.Windows;
using System.Windows.Controls;
using EvviTo.API;
using EvviTo.Controls.Common;
using EvviTo.Core;
using static EvviTo.Core.Gstr2;


namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for Gstr2 Annual
    /// </summary>
    public partial class Gstr2AnnualReconciliation : ApiUCBase
    {
        #region Constructor
        #endregion

        #region Credit/Debit Note Matching

        private sealed partial class RoundedNoteMatcher
        {
            /// <summary>
            /// Trimming and upper-casing make " ab12 " equal "AB12". Rate is given a tolerance of
            /// zero, so it matches only when rounded or truncated values agree.
            /// </summary>
            internal bool MatchesNote(CreditDebit pr)
            {
                return pr.NoteDate == rd.NoteDate
                    && pr.CTIN.ToString().Trim().ToUpper() == rd.CTIN.ToString().Trim().ToUpper()
                    && pr.Reason == rd.Reason
                    && pr.InvoiceNum.ToString().Trim().ToUpper() == rd.InvoiceNum.ToString().Trim().ToUpper()
                    && pr.InvoiceDate == rd.InvoiceDate
                    && pr.NoteType == rd.NoteType
                    && AmountsMatch(pr.NoteValue, rd.NoteValue, amountSettings.AmountDifferenceAllowed)
                    && AmountsMatch(pr.Rate, rd.Rate, 0)
                    && AmountsMatch(pr.TaxableValue, rd.TaxableValue, amountSettings.AmountDifferenceAllowed)
                    && AmountsMatch(pr.IGSTAmt, rd.IGSTAmt, amountSettings.AmountDifferenceAllowed)
                    && AmountsMatch(pr.CGSTAmt, rd.CGSTAmt, amountSettings.AmountDifferenceAllowed)
                    && AmountsMatch(pr.SGSTAmt, rd.SGSTAmt, amountSettings.AmountDifferenceAllowed)
                    && AmountsMatch(pr.InvCessAmt, rd.InvCessAmt, amountSettings.AmountDifferenceAllowed);
            }

            /// <summary>
            /// A note with a null or empty NoteNum never matches, even if every other field agrees.
            /// </summary>
            internal bool MatchesNumberedNote(CreditDebit pr)
            {
                return !string.IsNullOrEmpty(pr.NoteNum) && MatchesNote(pr);
            }

            /// <summary>
            /// Two amounts match when they agree after rounding or truncation,
            /// or, if a tolerance is set, when they differ by no more than it.
            /// </summary>
            private static bool AmountsMatch(double? first, double? second, int amountDifferenceAllowed)
            {
                // Missing amounts count as zero, so null and 0.4 match.
                double left = first ?? 0d;
                double right = second ?? 0d;

                // For example, 10.4 and 9.6 both round to 10, and 10.2 and 10.9 both truncate to
                // 10. Math.Round uses banker's rounding here, so 10.5 becomes 10 but 11.5 becomes
                // 12.
                if (Math.Round(left, 0) == Math.Round(right, 0) || Math.Floor(left) == Math.Floor(right))
                    return true;

                // With a tolerance of 5, 100 and 104.9 match. Zero or a negative value turns this
                // check off.
                return amountDifferenceAllowed > 0 && Math.Abs(left - right) <= amountDifferenceAllowed;
            }
        }

        private sealed class AmountTolerance
        {
            /// <summary>
            /// A value of zero or less means amounts must agree by rounding or truncation alone.
            /// </summary>
            public int AmountDifferenceAllowed;
        }

        #endregion
    }
}
