/*
 * Comparison predicates for the annual reconciliation, mostly checking one B2BInv or CreditDebit
 * record against a supplier, invoice or note that a scope object holds. Each scope keeps a key,
 * and some keep a link to an enclosing scope. Invoice scopes reach the CTIN through CtinScope, and
 * item scopes go through InvoiceScope or NoteScope. All of these fields must be set before a
 * predicate is called, or it throws. Text fields are compared after ToString().Trim().ToUpper().
 * B2bMatchScope compares candidates against one record, rdB2b, using the amount tolerance read
 * from the enclosing control.
 */
using System;
using EvviTo.API;
using EvviTo.Controls.Common;
using EvviTo.Core;
using static EvviTo.Core.Gstr2;

namespace EvviTo.Controls.GSTR
{
    public partial class Gstr2AnnualReconciliation : ApiUCBase
    {
        /// <summary>
        /// Group keys of the reconciliation's groupings (by supplier, invoice number and note
        /// number), compared by value as the anonymous types they stand for are.
        /// </summary>
        private sealed class CtinKey<T>
        {
            public T CTIN { get; set; }
            /// <summary>
            /// The two-argument Equals here is the static object.Equals, so two null CTINs count as
            /// equal. Equality is exact, so "ab1" and "AB1 " are different keys, unlike in the
            /// trimmed, upper-cased comparisons below.
            /// </summary>
            public override bool Equals(object obj) => obj is CtinKey<T> other && Equals(CTIN, other.CTIN);
            /// <summary>
            /// A null CTIN hashes to 0, which keeps hashing consistent with Equals treating two
            /// nulls as equal.
            /// </summary>
            public override int GetHashCode() => CTIN?.GetHashCode() ?? 0;
        }

        /// <summary>
        /// Follows the same value-equality pattern as CtinKey, keyed on the invoice number alone,
        /// so equal numbers from different suppliers compare equal unless grouped by supplier
        /// first.
        /// </summary>
        private sealed class InvoiceKey<T>
        {
            public T InvoiceNum { get; set; }
            /// <summary>
            /// Comparison is exact and case-sensitive, and two null numbers are equal.
            /// </summary>
            public override bool Equals(object obj) => obj is InvoiceKey<T> other && Equals(InvoiceNum, other.InvoiceNum);
            public override int GetHashCode() => InvoiceNum?.GetHashCode() ?? 0;
        }

        /// <summary>
        /// Follows the same value-equality pattern, keyed on the note number alone.
        /// </summary>
        private sealed class NoteKey<T>
        {
            public T NoteNum { get; set; }
            /// <summary>
            /// Two null note numbers compare equal, and a different case or surrounding spaces make
            /// keys unequal.
            /// </summary>
            public override bool Equals(object obj) => obj is NoteKey<T> other && Equals(NoteNum, other.NoteNum);
            public override int GetHashCode() => NoteNum?.GetHashCode() ?? 0;
        }

        private sealed partial class UnmatchedFilters
        {
            /// <summary>
            /// The class holds no fields, so this single shared instance can serve every caller.
            /// </summary>
            public static readonly UnmatchedFilters Instance = new UnmatchedFilters();

            public UnmatchedFilters()
            {
            }

            /// <summary>
            /// Any flag other than 1 passes, including 0, 2 or any other value.
            /// </summary>
            internal bool IsB2bUnmatched(B2BInv x)
            {
                return x.ReconcilationFlag != 1;
            }

            /// <summary>
            /// Applies the same test as IsB2bUnmatched, and the result does not depend on which of
            /// the two a caller uses.
            /// </summary>
            internal bool IsB2bUnmatchedOther(B2BInv x)
            {
                return x.ReconcilationFlag != 1;
            }

            /// <summary>
            /// Applies the flag test to credit and debit notes, so every note not flagged 1 passes.
            /// </summary>
            internal bool IsNoteUnmatched(CreditDebit x)
            {
                return x.ReconcilationFlag != 1;
            }

            /// <summary>
            /// Applies the same test as IsNoteUnmatched.
            /// </summary>
            internal bool IsNoteUnmatchedOther(CreditDebit x)
            {
                return x.ReconcilationFlag != 1;
            }
        }

        /// <summary>
        /// Holds a supplier key that the flag-1 invoice scope reads through its CtinScope field.
        /// </summary>
        private sealed class Flag1B2bCtinScope
        {
            public CtinKey<string> ctin;

            public Flag1B2bCtinScope()
            {
            }

            internal bool HasFlag1ForCtin(B2BInv x)
            {
                // The comparison is normalised, so " ab12 " on the record matches "AB12" in the
                // key. A null CTIN on either side throws instead of comparing unequal.
                return x.ReconcilationFlag == 1 && x.CTIN.ToString().Trim().ToUpper() == ctin.CTIN.ToString().Trim().ToUpper();
            }
        }

        /// <summary>
        /// Narrows the supplier scope to one invoice number, and both inv and CtinScope must be
        /// assigned first.
        /// </summary>
        private sealed class Flag1B2bInvoiceScope
        {
            public InvoiceKey<string> inv;
            public Flag1B2bCtinScope CtinScope;

            public Flag1B2bInvoiceScope()
            {
            }

            internal bool HasFlag1ForInvoice(B2BInv x)
            {
                // Applies IsSameInvoice with the added requirement that the record is flagged 1.
                return x.ReconcilationFlag == 1 && x.CTIN.ToString().Trim().ToUpper() == CtinScope.ctin.CTIN.ToString().Trim().ToUpper() && x.InvoiceNum.ToString().Trim().ToUpper() == inv.InvoiceNum.ToString().Trim().ToUpper();
            }

            internal bool IsSameInvoice(B2BInv x)
            {
                // Matches on supplier and invoice number only, whatever the record's flag.
                return x.CTIN.ToString().Trim().ToUpper() == CtinScope.ctin.CTIN.ToString().Trim().ToUpper() && x.InvoiceNum.ToString().Trim().ToUpper() == inv.InvoiceNum.ToString().Trim().ToUpper();
            }
        }

        /// <summary>
        /// Works like Flag1B2bCtinScope but selects records flagged 2.
        /// </summary>
        private sealed class Flag2B2bCtinScope
        {
            public CtinKey<string> ctin;

            public Flag2B2bCtinScope()
            {
            }

            internal bool HasFlag2ForCtin(B2BInv x)
            {
                // Requires a flag of exactly 2 and the normalised supplier match.
                return x.ReconcilationFlag == 2 && x.CTIN.ToString().Trim().ToUpper() == ctin.CTIN.ToString().Trim().ToUpper();
            }
        }

        /// <summary>
        /// Works like Flag1B2bInvoiceScope for flag 2, and its CtinScope must point to a
        /// Flag2B2bCtinScope.
        /// </summary>
        private sealed class Flag2B2bInvoiceScope
        {
            public InvoiceKey<string> inv;
            public Flag2B2bCtinScope CtinScope;

            public Flag2B2bInvoiceScope()
            {
            }

            internal bool HasFlag2ForInvoice(B2BInv x)
            {
                // Applies IsSameInvoice with the added requirement that the record is flagged 2.
                return x.ReconcilationFlag == 2 && x.CTIN.ToString().Trim().ToUpper() == CtinScope.ctin.CTIN.ToString().Trim().ToUpper() && x.InvoiceNum.ToString().Trim().ToUpper() == inv.InvoiceNum.ToString().Trim().ToUpper();
            }

            internal bool IsSameInvoice(B2BInv x)
            {
                // Matches on supplier and invoice number only, whatever the record's flag.
                return x.CTIN.ToString().Trim().ToUpper() == CtinScope.ctin.CTIN.ToString().Trim().ToUpper() && x.InvoiceNum.ToString().Trim().ToUpper() == inv.InvoiceNum.ToString().Trim().ToUpper();
            }
        }

        /// <summary>
        /// Narrows an invoice scope to the tax rate of one line, InvItem, reaching the supplier
        /// through InvoiceScope.CtinScope.
        /// </summary>
        private sealed class Flag2B2bItemScope
        {
            public B2BInv InvItem;
            public Flag2B2bInvoiceScope InvoiceScope;

            public Flag2B2bItemScope()
            {
            }

            internal bool IsSameInvoiceAndRate(B2BInv x)
            {
                // Rate uses lifted equality here, so two null rates match but null and 0 do not.
                // IsFullMatch instead treats both as 0.
                return x.CTIN.ToString().Trim().ToUpper() == InvoiceScope.CtinScope.ctin.CTIN.ToString().Trim().ToUpper() && x.InvoiceNum.ToString().Trim().ToUpper() == InvoiceScope.inv.InvoiceNum.ToString().Trim().ToUpper() && x.Rate == InvItem.Rate;
            }
        }

        /// <summary>
        /// Holds a supplier key for credit and debit notes flagged 1.
        /// </summary>
        private sealed class Flag1NoteCtinScope
        {
            public CtinKey<string> ctin;

            public Flag1NoteCtinScope()
            {
            }

            internal bool HasFlag1ForCtin(CreditDebit x)
            {
                // Keeps the same normalised comparison as the B2B version, and a null CTIN throws.
                return x.ReconcilationFlag == 1 && x.CTIN.ToString().Trim().ToUpper() == ctin.CTIN.ToString().Trim().ToUpper();
            }
        }

        /// <summary>
        /// Narrows a note supplier scope to one note number, with both note and CtinScope assigned
        /// beforehand.
        /// </summary>
        private sealed class Flag1NoteScope
        {
            public NoteKey<string> note;
            public Flag1NoteCtinScope CtinScope;

            public Flag1NoteScope()
            {
            }

            internal bool HasFlag1ForNote(CreditDebit x)
            {
                // Applies IsSameNote with the added requirement that the record is flagged 1.
                return x.ReconcilationFlag == 1 && x.CTIN.ToString().Trim().ToUpper() == CtinScope.ctin.CTIN.ToString().Trim().ToUpper() && x.NoteNum.ToString().Trim().ToUpper() == note.NoteNum.ToString().Trim().ToUpper();
            }

            internal bool IsSameNote(CreditDebit x)
            {
                // Matches on normalised supplier and note number, ignoring the flag.
                return x.CTIN.ToString().Trim().ToUpper() == CtinScope.ctin.CTIN.ToString().Trim().ToUpper() && x.NoteNum.ToString().Trim().ToUpper() == note.NoteNum.ToString().Trim().ToUpper();
            }
        }

        /// <summary>
        /// Works like Flag1NoteCtinScope but selects notes flagged 2.
        /// </summary>
        private sealed class Flag2NoteCtinScope
        {
            public CtinKey<string> ctin;

            public Flag2NoteCtinScope()
            {
            }

            internal bool HasFlag2ForCtin(CreditDebit x)
            {
                // Requires a flag of exactly 2 and the normalised supplier match.
                return x.ReconcilationFlag == 2 && x.CTIN.ToString().Trim().ToUpper() == ctin.CTIN.ToString().Trim().ToUpper();
            }
        }

        /// <summary>
        /// Narrows a Flag2NoteCtinScope to one note number.
        /// </summary>
        private sealed class Flag2NoteScope
        {
            public NoteKey<string> note;
            public Flag2NoteCtinScope CtinScope;

            public Flag2NoteScope()
            {
            }

            internal bool HasFlag2ForNote(CreditDebit x)
            {
                // Applies IsSameNote with the added requirement that the note is flagged 2.
                return x.ReconcilationFlag == 2 && x.CTIN.ToString().Trim().ToUpper() == CtinScope.ctin.CTIN.ToString().Trim().ToUpper() && x.NoteNum.ToString().Trim().ToUpper() == note.NoteNum.ToString().Trim().ToUpper();
            }

            internal bool IsSameNote(CreditDebit x)
            {
                // Matches on normalised supplier and note number, ignoring the flag.
                return x.CTIN.ToString().Trim().ToUpper() == CtinScope.ctin.CTIN.ToString().Trim().ToUpper() && x.NoteNum.ToString().Trim().ToUpper() == note.NoteNum.ToString().Trim().ToUpper();
            }
        }

        /// <summary>
        /// Holds one note line, InvItem, so sibling lines of the same note can be found by rate.
        /// </summary>
        private sealed class Flag2NoteItemScope
        {
            public CreditDebit InvItem;
            public Flag2NoteScope NoteScope;

            public Flag2NoteItemScope()
            {
            }

            internal bool IsSameNoteAndRate(CreditDebit x)
            {
                // Rate uses lifted equality, so null equals only null.
                return x.CTIN.ToString().Trim().ToUpper() == NoteScope.CtinScope.ctin.CTIN.ToString().Trim().ToUpper() && x.NoteNum.ToString().Trim().ToUpper() == NoteScope.note.NoteNum.ToString().Trim().ToUpper() && x.Rate == InvItem.Rate;
            }
        }

        private sealed partial class B2bMatchScope
        {
            /// <summary>
            /// This record is compared with every candidate pr passed to the methods below.
            /// </summary>
            public B2BInv rdB2b;
            /// <summary>
            /// Supplies AmountDifferenceAllowed, the per-field tolerance for amounts.
            /// </summary>
            public Gstr2AnnualReconciliation OuterScope;

            public B2bMatchScope()
            {
            }

            internal bool IsHeaderMatch(B2BInv pr)
            {
                // Since && binds tighter than ||, each amount test means exact OR (tolerance above
                // 0 AND within it). With tolerance 1, 1000.00 against 1000.75 gives 0.75 ≤ 1 and
                // matches, while tolerance 0 requires exact equality. InvoiceValue uses lifted ==,
                // so two nulls match. This check does not reject an empty invoice number.
                if (pr.CTIN.ToString().Trim().ToUpper() == rdB2b.CTIN.ToString().Trim().ToUpper() && pr.InvoiceNum.ToString().Trim().ToUpper() == rdB2b.InvoiceNum.ToString().Trim().ToUpper() && (pr.InvoiceValue == rdB2b.InvoiceValue || OuterScope.AmountDifferenceAllowed > 0 && Math.Abs(pr.InvoiceValue.GetValueOrDefault() - rdB2b.InvoiceValue.GetValueOrDefault()) <= OuterScope.AmountDifferenceAllowed) && pr.InvoiceDate == rdB2b.InvoiceDate)
                {
                    // Invoice type is the last field tested, and only once supplier, number, value
                    // and date agree.
                    return pr.InvoiceType == rdB2b.InvoiceType;
                }
                return false;
            }

            /// <summary>
            /// Adds reverse charge, place of supply, rate and each tax amount to the header fields.
            /// Nulls are read as 0, so a null rate equals a rate of 0.
            /// </summary>
            internal bool IsFullMatch(B2BInv pr)
            {
                // The tolerance applies to each amount separately, not to their sum. With
                // tolerance 1, an IGST gap of 0.6 and a CGST gap of 0.9 still pass. An empty
                // pr.InvoiceNum fails at once.
                if (pr.CTIN.ToString().Trim().ToUpper() == rdB2b.CTIN.ToString().Trim().ToUpper() && !string.IsNullOrEmpty(pr.InvoiceNum) && pr.InvoiceNum.ToString().Trim().ToUpper() == rdB2b.InvoiceNum.ToString().Trim().ToUpper() && pr.InvoiceDate == rdB2b.InvoiceDate && (pr.InvoiceValue.GetValueOrDefault() == rdB2b.InvoiceValue.GetValueOrDefault() || OuterScope.AmountDifferenceAllowed > 0 && Math.Abs(pr.InvoiceValue.GetValueOrDefault() - rdB2b.InvoiceValue.GetValueOrDefault()) <= OuterScope.AmountDifferenceAllowed) && pr.InvoiceType == rdB2b.InvoiceType && pr.ReverseCharge == rdB2b.ReverseCharge && pr.POS == rdB2b.POS && pr.Rate.GetValueOrDefault() == rdB2b.Rate.GetValueOrDefault() && (pr.TaxableValue.GetValueOrDefault() == rdB2b.TaxableValue.GetValueOrDefault() || OuterScope.AmountDifferenceAllowed > 0 && Math.Abs(pr.TaxableValue.GetValueOrDefault() - rdB2b.TaxableValue.GetValueOrDefault()) <= OuterScope.AmountDifferenceAllowed) && (pr.IGSTAmt.GetValueOrDefault() == rdB2b.IGSTAmt.GetValueOrDefault() || OuterScope.AmountDifferenceAllowed > 0 && Math.Abs(pr.IGSTAmt.GetValueOrDefault() - rdB2b.IGSTAmt.GetValueOrDefault()) <= OuterScope.AmountDifferenceAllowed) && (pr.CGSTAmt.GetValueOrDefault() == rdB2b.CGSTAmt.GetValueOrDefault() || OuterScope.AmountDifferenceAllowed > 0 && Math.Abs(pr.CGSTAmt.GetValueOrDefault() - rdB2b.CGSTAmt.GetValueOrDefault()) <= OuterScope.AmountDifferenceAllowed) && (pr.SGSTAmt.GetValueOrDefault() == rdB2b.SGSTAmt.GetValueOrDefault() || OuterScope.AmountDifferenceAllowed > 0 && Math.Abs(pr.SGSTAmt.GetValueOrDefault() - rdB2b.SGSTAmt.GetValueOrDefault()) <= OuterScope.AmountDifferenceAllowed))
                {
                    // Cess is tested last, and an exact match passes immediately.
                    if (!(pr.InvCessAmt.GetValueOrDefault() == rdB2b.InvCessAmt.GetValueOrDefault()))
                    {
                        // A tolerance of zero or below allows no difference, so an unequal cess
                        // fails.
                        if (OuterScope.AmountDifferenceAllowed > 0)
                        {
                            return Math.Abs(pr.InvCessAmt.GetValueOrDefault() - rdB2b.InvCessAmt.GetValueOrDefault()) <= OuterScope.AmountDifferenceAllowed;
                        }
                        return false;
                    }
                    return true;
                }
                return false;
            }

            /// <summary>
            /// Tests the same conditions, in the same order, as IsFullMatch.
            /// </summary>
            internal bool IsFullMatchOther(B2BInv pr)
            {
                if (pr.CTIN.ToString().Trim().ToUpper() == rdB2b.CTIN.ToString().Trim().ToUpper() && !string.IsNullOrEmpty(pr.InvoiceNum) && pr.InvoiceNum.ToString().Trim().ToUpper() == rdB2b.InvoiceNum.ToString().Trim().ToUpper() && pr.InvoiceDate == rdB2b.InvoiceDate && (pr.InvoiceValue.GetValueOrDefault() == rdB2b.InvoiceValue.GetValueOrDefault() || OuterScope.AmountDifferenceAllowed > 0 && Math.Abs(pr.InvoiceValue.GetValueOrDefault() - rdB2b.InvoiceValue.GetValueOrDefault()) <= OuterScope.AmountDifferenceAllowed) && pr.InvoiceType == rdB2b.InvoiceType && pr.ReverseCharge == rdB2b.ReverseCharge && pr.POS == rdB2b.POS && pr.Rate.GetValueOrDefault() == rdB2b.Rate.GetValueOrDefault() && (pr.TaxableValue.GetValueOrDefault() == rdB2b.TaxableValue.GetValueOrDefault() || OuterScope.AmountDifferenceAllowed > 0 && Math.Abs(pr.TaxableValue.GetValueOrDefault() - rdB2b.TaxableValue.GetValueOrDefault()) <= OuterScope.AmountDifferenceAllowed) && (pr.IGSTAmt.GetValueOrDefault() == rdB2b.IGSTAmt.GetValueOrDefault() || OuterScope.AmountDifferenceAllowed > 0 && Math.Abs(pr.IGSTAmt.GetValueOrDefault() - rdB2b.IGSTAmt.GetValueOrDefault()) <= OuterScope.AmountDifferenceAllowed) && (pr.CGSTAmt.GetValueOrDefault() == rdB2b.CGSTAmt.GetValueOrDefault() || OuterScope.AmountDifferenceAllowed > 0 && Math.Abs(pr.CGSTAmt.GetValueOrDefault() - rdB2b.CGSTAmt.GetValueOrDefault()) <= OuterScope.AmountDifferenceAllowed) && (pr.SGSTAmt.GetValueOrDefault() == rdB2b.SGSTAmt.GetValueOrDefault() || OuterScope.AmountDifferenceAllowed > 0 && Math.Abs(pr.SGSTAmt.GetValueOrDefault() - rdB2b.SGSTAmt.GetValueOrDefault()) <= OuterScope.AmountDifferenceAllowed))
                {
                    // Cess passes on equality, or within a positive tolerance.
                    if (!(pr.InvCessAmt.GetValueOrDefault() == rdB2b.InvCessAmt.GetValueOrDefault()))
                    {
                        if (OuterScope.AmountDifferenceAllowed > 0)
                        {
                            return Math.Abs(pr.InvCessAmt.GetValueOrDefault() - rdB2b.InvCessAmt.GetValueOrDefault()) <= OuterScope.AmountDifferenceAllowed;
                        }
                        return false;
                    }
                    return true;
                }
                return false;
            }

            /// <summary>
            /// Ignores dates and amounts, so it matches an invoice of the same supplier and type
            /// even when every value differs.
            /// </summary>
            internal bool IsSameInvoiceNumber(B2BInv pr)
            {
                // An empty candidate number never matches, even when rdB2b's number is empty too.
                if (pr.CTIN.ToString().Trim().ToUpper() == rdB2b.CTIN.ToString().Trim().ToUpper() && !string.IsNullOrEmpty(pr.InvoiceNum) && pr.InvoiceNum.ToString().Trim().ToUpper() == rdB2b.InvoiceNum.ToString().Trim().ToUpper() && pr.InvoiceType == rdB2b.InvoiceType)
                {
                    return true;
                }
                return false;
            }

            /// <summary>
            /// Ignores the invoice number entirely, pairing invoices whose number differs but whose
            /// value, date and type agree.
            /// </summary>
            internal bool IsSameValueAndDate(B2BInv pr)
            {
                // InvoiceValue uses lifted == first, so two nulls match, and otherwise both values
                // are read as 0 for the tolerance test.
                if (pr.CTIN.ToString().Trim().ToUpper() == rdB2b.CTIN.ToString().Trim().ToUpper() && (pr.InvoiceValue == rdB2b.InvoiceValue || OuterScope.AmountDifferenceAllowed > 0 && Math.Abs(pr.InvoiceValue.GetValueOrDefault() - rdB2b.InvoiceValue.GetValueOrDefault()) <= OuterScope.AmountDifferenceAllowed) && pr.InvoiceDate == rdB2b.InvoiceDate && pr.InvoiceType == rdB2b.InvoiceType)
                {
                    return true;
                }
                return false;
            }

            /// <summary>
            /// Applies every IsFullMatch condition except invoice-number equality, yet the
            /// candidate must still have a non-empty number.
            /// </summary>
            internal bool IsMatchExceptNumber(B2BInv pr)
            {
                if (pr.CTIN.ToString().Trim().ToUpper() == rdB2b.CTIN.ToString().Trim().ToUpper() && !string.IsNullOrEmpty(pr.InvoiceNum) && pr.InvoiceDate == rdB2b.InvoiceDate && (pr.InvoiceValue.GetValueOrDefault() == rdB2b.InvoiceValue.GetValueOrDefault() || OuterScope.AmountDifferenceAllowed > 0 && Math.Abs(pr.InvoiceValue.GetValueOrDefault() - rdB2b.InvoiceValue.GetValueOrDefault()) <= OuterScope.AmountDifferenceAllowed) && pr.InvoiceType == rdB2b.InvoiceType && pr.ReverseCharge == rdB2b.ReverseCharge && pr.POS == rdB2b.POS && pr.Rate.GetValueOrDefault() == rdB2b.Rate.GetValueOrDefault() && (pr.TaxableValue.GetValueOrDefault() == rdB2b.TaxableValue.GetValueOrDefault() || OuterScope.AmountDifferenceAllowed > 0 && Math.Abs(pr.TaxableValue.GetValueOrDefault() - rdB2b.TaxableValue.GetValueOrDefault()) <= OuterScope.AmountDifferenceAllowed) && (pr.IGSTAmt.GetValueOrDefault() == rdB2b.IGSTAmt.GetValueOrDefault() || OuterScope.AmountDifferenceAllowed > 0 && Math.Abs(pr.IGSTAmt.GetValueOrDefault() - rdB2b.IGSTAmt.GetValueOrDefault()) <= OuterScope.AmountDifferenceAllowed) && (pr.CGSTAmt.GetValueOrDefault() == rdB2b.CGSTAmt.GetValueOrDefault() || OuterScope.AmountDifferenceAllowed > 0 && Math.Abs(pr.CGSTAmt.GetValueOrDefault() - rdB2b.CGSTAmt.GetValueOrDefault()) <= OuterScope.AmountDifferenceAllowed) && (pr.SGSTAmt.GetValueOrDefault() == rdB2b.SGSTAmt.GetValueOrDefault() || OuterScope.AmountDifferenceAllowed > 0 && Math.Abs(pr.SGSTAmt.GetValueOrDefault() - rdB2b.SGSTAmt.GetValueOrDefault()) <= OuterScope.AmountDifferenceAllowed))
                {
                    // Cess follows the same exact-or-tolerance rule as the other amounts.
                    if (!(pr.InvCessAmt.GetValueOrDefault() == rdB2b.InvCessAmt.GetValueOrDefault()))
                    {
                        // Tolerance is used only when it is above 0.
                        if (OuterScope.AmountDifferenceAllowed > 0)
                        {
                            return Math.Abs(pr.InvCessAmt.GetValueOrDefault() - rdB2b.InvCessAmt.GetValueOrDefault()) <= OuterScope.AmountDifferenceAllowed;
                        }
                        return false;
                    }
                    return true;
                }
                return false;
            }
        }
    }
}
