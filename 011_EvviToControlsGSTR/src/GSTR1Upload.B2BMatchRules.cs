/*
 * Pairwise rules decide whether an invoice row (sr) and a reference row (rdB2b) count as the same
 * B2B invoice. Every rule compares the CTIN and, in most rules, the invoice number after trimming
 * and upper-casing them, then checks its own mix of date, type, value and tax fields. An amount
 * matches if it is equal once null is read as zero, or if it is within the allowed difference,
 * which only applies when that allowance is positive. The unreconciled rules skip sr rows whose
 * ReconcilationFlag is 1 and do not compare invoice numbers.
 */
using System;
using System.Windows;
using EvviTo.API;
using Microsoft.Win32;
using EvviTo.Controls.Common;
using System.Windows.Controls;
using System.Data.OleDb;
using System.Data.Entity;
using System.Data.Common;
using static EvviTo.Core.Gstr1;
using Syncfusion.Windows.Shared;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR1Upload.xaml
    /// </summary>
    public partial class GSTR1Upload : ApiUCBase
    {
        #region GSTR-1 Upload
        /// <summary>
        /// A null value throws on ToString rather than giving a mismatch, so callers must keep keys
        /// non-null; " abc1" and "ABC1" normalize equal.
        /// </summary>
        private static string NormalizeKey(object value)
        {
            return value.ToString().Trim().ToUpper();
        }

        private static bool IsWithinAllowedDifference(double? first, double? second, int amountDifferenceAllowed)
        {
            // An allowance of zero or less turns off the tolerance, so only exact equality
            // matches.
            if (amountDifferenceAllowed <= 0)
            {
                return false;
            }
            // Null reads as zero; for example, 1000.4 against 1001 with an allowance of 1 differs
            // by 0.6 and matches.
            return Math.Abs((first ?? 0d) - (second ?? 0d)) <= amountDifferenceAllowed;
        }

        private static bool AmountsMatch(double? first, double? second, int amountDifferenceAllowed)
        {
            // Null and 0 match here, since both sides are read as zero before comparing.
            return (first ?? 0d) == (second ?? 0d) || IsWithinAllowedDifference(first, second, amountDifferenceAllowed);
        }

        private static bool TaxAmountsMatch(B2BInv sr, B2BInv rdB2b, int amountDifferenceAllowed)
        {
            // Each amount gets the full allowance on its own, so the five fields together may
            // differ by up to five times the allowance.
            return AmountsMatch(sr.TaxableValue, rdB2b.TaxableValue, amountDifferenceAllowed)
                && AmountsMatch(sr.IGSTAmt, rdB2b.IGSTAmt, amountDifferenceAllowed)
                && AmountsMatch(sr.CGSTAmt, rdB2b.CGSTAmt, amountDifferenceAllowed)
                && AmountsMatch(sr.SGSTAmt, rdB2b.SGSTAmt, amountDifferenceAllowed)
                && AmountsMatch(sr.InvCessAmt, rdB2b.InvCessAmt, amountDifferenceAllowed);
        }

        private static bool MatchesInvoiceHeader(B2BInv sr, B2BInv rdB2b, int amountDifferenceAllowed)
        {
            return NormalizeKey(sr.CTIN) == NormalizeKey(rdB2b.CTIN)
                && NormalizeKey(sr.InvoiceNum) == NormalizeKey(rdB2b.InvoiceNum)
                && (sr.InvoiceValue == rdB2b.InvoiceValue || IsWithinAllowedDifference(sr.InvoiceValue, rdB2b.InvoiceValue, amountDifferenceAllowed))
                && sr.InvoiceDate == rdB2b.InvoiceDate
                && sr.InvoiceType == rdB2b.InvoiceType;
        }

        private static bool MatchesInvoiceDetail(B2BInv sr, B2BInv rdB2b, int amountDifferenceAllowed)
        {
            return NormalizeKey(sr.CTIN) == NormalizeKey(rdB2b.CTIN)
                && !string.IsNullOrEmpty(sr.InvoiceNum)
                && NormalizeKey(sr.InvoiceNum) == NormalizeKey(rdB2b.InvoiceNum)
                && sr.InvoiceDate == rdB2b.InvoiceDate
                && AmountsMatch(sr.InvoiceValue, rdB2b.InvoiceValue, amountDifferenceAllowed)
                && sr.InvoiceType == rdB2b.InvoiceType
                && sr.ReverseCharge == rdB2b.ReverseCharge
                && sr.POS == rdB2b.POS
                && (sr.Rate ?? 0d) == (rdB2b.Rate ?? 0d)
                && TaxAmountsMatch(sr, rdB2b, amountDifferenceAllowed);
        }

        private static bool MatchesInvoiceNumberAndType(B2BInv sr, B2BInv rdB2b)
        {
            // This is the loosest rule: it ignores date, value and tax amounts.
            return NormalizeKey(sr.CTIN) == NormalizeKey(rdB2b.CTIN)
                && !string.IsNullOrEmpty(sr.InvoiceNum)
                && NormalizeKey(sr.InvoiceNum) == NormalizeKey(rdB2b.InvoiceNum)
                && sr.InvoiceType == rdB2b.InvoiceType;
        }

        private static bool MatchesUnreconciledInvoiceHeader(B2BInv sr, B2BInv rdB2b, int amountDifferenceAllowed)
        {
            return sr.ReconcilationFlag != 1
                && NormalizeKey(sr.CTIN) == NormalizeKey(rdB2b.CTIN)
                && (sr.InvoiceValue == rdB2b.InvoiceValue || IsWithinAllowedDifference(sr.InvoiceValue, rdB2b.InvoiceValue, amountDifferenceAllowed))
                && sr.InvoiceDate == rdB2b.InvoiceDate
                && sr.InvoiceType == rdB2b.InvoiceType;
        }

        private static bool MatchesUnreconciledInvoiceDetail(B2BInv sr, B2BInv rdB2b, int amountDifferenceAllowed)
        {
            return NormalizeKey(sr.CTIN) == NormalizeKey(rdB2b.CTIN)
                && !string.IsNullOrEmpty(sr.InvoiceNum)
                && sr.InvoiceDate == rdB2b.InvoiceDate
                && AmountsMatch(sr.InvoiceValue, rdB2b.InvoiceValue, amountDifferenceAllowed)
                && sr.InvoiceType == rdB2b.InvoiceType
                && sr.ReverseCharge == rdB2b.ReverseCharge
                && sr.POS == rdB2b.POS
                && sr.ReconcilationFlag != 1
                && (sr.Rate ?? 0d) == (rdB2b.Rate ?? 0d)
                && TaxAmountsMatch(sr, rdB2b, amountDifferenceAllowed);
        }

        private static bool MatchesRoundedInvoiceHeader(B2BInv sr, B2BInv rdB2b, int amountDifferenceAllowed)
        {
            if (NormalizeKey(sr.CTIN) != NormalizeKey(rdB2b.CTIN) || NormalizeKey(sr.InvoiceNum) != NormalizeKey(rdB2b.InvoiceNum))
            {
                return false;
            }

            double srValue = sr.InvoiceValue ?? 0d;
            double refValue = rdB2b.InvoiceValue ?? 0d;
            // Math.Round uses banker's rounding by default, so 1000.5 becomes 1000. 999.6 and
            // 1000.4 both round to 1000, and 1000.49 and 1000.51 both floor to 1000, so both pairs
            // match.
            bool valueMatches = Math.Round(srValue, 0) == Math.Round(refValue, 0)
                || Math.Floor(srValue) == Math.Floor(refValue)
                || IsWithinAllowedDifference(sr.InvoiceValue, rdB2b.InvoiceValue, amountDifferenceAllowed);
            if (!valueMatches)
            {
                return false;
            }

            return sr.InvoiceDate == rdB2b.InvoiceDate && sr.InvoiceType == rdB2b.InvoiceType;
        }
        #endregion
    }
}
