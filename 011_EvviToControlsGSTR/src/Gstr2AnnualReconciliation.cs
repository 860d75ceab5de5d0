/*
 * Static predicates that decide whether two B2B invoices, pr and rdB2b, count as the same invoice
 * for annual reconciliation, each applying a different set of rules. Every predicate first
 * compares the trimmed, upper-cased CTIN and then adds its own checks on invoice number, date,
 * type, reverse charge, place of supply, rate and amounts. Amounts may differ by up to
 * amountDifferenceAllowed when it is positive, and the rounded variants also accept values that
 * round or floor to the same whole number. The methods share no state, so they can be called in
 * any order.
 */
using Syncfusion.UI.Xaml.Grid;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using static EvviTo.Core.Gstr2;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for Gstr2AnnualReconciliation.xaml
    /// </summary>
    public partial class Gstr2AnnualReconciliation : ApiUCBase
    {
        private static double ValueOf(double? value)
        {
            // A null amount counts as 0, so a missing amount matches an explicit zero.
            return value ?? 0d;
        }

        private static string Normalize(object value)
        {
            // A null value makes ToString throw, so callers need non-null CTIN and invoice numbers
            // before comparing.
            return value.ToString().Trim().ToUpper();
        }

        private static bool IsWithinAllowedDifference(double? first, double? second, int amountDifferenceAllowed)
        {
            double a = ValueOf(first);
            double b = ValueOf(second);
            // Exact equality is checked first so that equal amounts match even when the tolerance
            // is zero or negative.
            if (a == b)
                return true;
            // Example: 100.0 and 101.5 with a tolerance of 2 give a difference of 1.5, which is at
            // most 2, so they match. With a tolerance of 0 they do not.
            return amountDifferenceAllowed > 0 && Math.Abs(a - b) <= amountDifferenceAllowed;
        }

        private static bool IsRoundedEqual(double? first, double? second)
        {
            double a = ValueOf(first);
            double b = ValueOf(second);
            // Example: 10.4 and 10.6 round to 10 and 11 but both floor to 10, so they match. 9.4
            // and 10.6 round to 9 and 11 and floor to 9 and 10, so they do not.
            return Math.Round(a, 0) == Math.Round(b, 0) || Math.Floor(a) == Math.Floor(b);
        }

        private static bool IsWithinAllowedRoundedDifference(double? first, double? second, int amountDifferenceAllowed)
        {
            // If the amounts are not rounded-equal, this falls back to the plain tolerance on the
            // unrounded amounts.
            if (IsRoundedEqual(first, second))
                return true;
            double a = ValueOf(first);
            double b = ValueOf(second);
            return amountDifferenceAllowed > 0 && Math.Abs(a - b) <= amountDifferenceAllowed;
        }

        // Same supplier and date with all amounts matching, without comparing invoice numbers.
        private static bool IsMatchWithoutInvoiceNumber(B2BInv pr, B2BInv rdB2b, int amountDifferenceAllowed)
        {
            // Only pr's invoice number must be non-empty, and the numbers themselves are not
            // compared. Rate must match exactly once nulls become 0, and amounts use the unrounded
            // tolerance.
            return Normalize(pr.CTIN) == Normalize(rdB2b.CTIN)
                && !string.IsNullOrEmpty(pr.InvoiceNum)
                && pr.InvoiceDate == rdB2b.InvoiceDate
                && IsWithinAllowedDifference(pr.InvoiceValue, rdB2b.InvoiceValue, amountDifferenceAllowed)
                && pr.InvoiceType == rdB2b.InvoiceType
                && pr.ReverseCharge == rdB2b.ReverseCharge
                && pr.POS == rdB2b.POS
                && ValueOf(pr.Rate) == ValueOf(rdB2b.Rate)
                && IsWithinAllowedDifference(pr.TaxableValue, rdB2b.TaxableValue, amountDifferenceAllowed)
                && IsWithinAllowedDifference(pr.IGSTAmt, rdB2b.IGSTAmt, amountDifferenceAllowed)
                && IsWithinAllowedDifference(pr.CGSTAmt, rdB2b.CGSTAmt, amountDifferenceAllowed)
                && IsWithinAllowedDifference(pr.SGSTAmt, rdB2b.SGSTAmt, amountDifferenceAllowed)
                && IsWithinAllowedDifference(pr.InvCessAmt, rdB2b.InvCessAmt, amountDifferenceAllowed);
        }

        // Same supplier and invoice number with matching invoice value, date and type.
        private static bool IsInvoiceLevelMatch(B2BInv pr, B2BInv rdB2b, int amountDifferenceAllowed)
        {
            // Only the invoice value is compared, using rounded tolerance. Rate, place of supply,
            // reverse charge and the tax split are ignored, so this accepts pairs that the full
            // matches reject.
            return Normalize(pr.CTIN) == Normalize(rdB2b.CTIN)
                && !string.IsNullOrEmpty(pr.InvoiceNum)
                && Normalize(pr.InvoiceNum) == Normalize(rdB2b.InvoiceNum)
                && IsWithinAllowedRoundedDifference(pr?.InvoiceValue, rdB2b?.InvoiceValue, amountDifferenceAllowed)
                && pr.InvoiceDate == rdB2b.InvoiceDate
                && pr.InvoiceType == rdB2b.InvoiceType;
        }

        /// <summary>
        /// This adds normalized invoice-number equality to the checks of
        /// IsMatchWithoutInvoiceNumber and compares the rate and every amount with the rounded
        /// rules instead of exact or plain tolerance.
        /// </summary>
        private static bool IsRoundedFullMatch(B2BInv pr, B2BInv rdB2b, int amountDifferenceAllowed)
        {
            return Normalize(pr.CTIN) == Normalize(rdB2b.CTIN)
                && !string.IsNullOrEmpty(pr.InvoiceNum)
                && Normalize(pr.InvoiceNum) == Normalize(rdB2b.InvoiceNum)
                && pr.InvoiceDate == rdB2b.InvoiceDate
                && IsWithinAllowedRoundedDifference(pr.InvoiceValue, rdB2b.InvoiceValue, amountDifferenceAllowed)
                && pr.InvoiceType == rdB2b.InvoiceType
                && pr.ReverseCharge == rdB2b.ReverseCharge
                && pr.POS == rdB2b.POS
                && IsRoundedEqual(pr.Rate, rdB2b.Rate)
                && IsWithinAllowedRoundedDifference(pr.TaxableValue, rdB2b.TaxableValue, amountDifferenceAllowed)
                && IsWithinAllowedRoundedDifference(pr.IGSTAmt, rdB2b.IGSTAmt, amountDifferenceAllowed)
                && IsWithinAllowedRoundedDifference(pr.CGSTAmt, rdB2b.CGSTAmt, amountDifferenceAllowed)
                && IsWithinAllowedRoundedDifference(pr.SGSTAmt, rdB2b.SGSTAmt, amountDifferenceAllowed)
                && IsWithinAllowedRoundedDifference(pr.InvCessAmt, rdB2b.InvCessAmt, amountDifferenceAllowed);
        }

        private static bool IsRoundedFullMatchSecondPass(B2BInv pr, B2BInv rdB2b, int amountDifferenceAllowed)
        {
            // The conditions are the same as in IsRoundedFullMatch, so the two methods give the
            // same result for the same inputs.
            return Normalize(pr.CTIN) == Normalize(rdB2b.CTIN)
                && !string.IsNullOrEmpty(pr.InvoiceNum)
                && Normalize(pr.InvoiceNum) == Normalize(rdB2b.InvoiceNum)
                && pr.InvoiceDate == rdB2b.InvoiceDate
                && IsWithinAllowedRoundedDifference(pr.InvoiceValue, rdB2b.InvoiceValue, amountDifferenceAllowed)
                && pr.InvoiceType == rdB2b.InvoiceType
                && pr.ReverseCharge == rdB2b.ReverseCharge
                && pr.POS == rdB2b.POS
                && IsRoundedEqual(pr.Rate, rdB2b.Rate)
                && IsWithinAllowedRoundedDifference(pr.TaxableValue, rdB2b.TaxableValue, amountDifferenceAllowed)
                && IsWithinAllowedRoundedDifference(pr.IGSTAmt, rdB2b.IGSTAmt, amountDifferenceAllowed)
                && IsWithinAllowedRoundedDifference(pr.CGSTAmt, rdB2b.CGSTAmt, amountDifferenceAllowed)
                && IsWithinAllowedRoundedDifference(pr.SGSTAmt, rdB2b.SGSTAmt, amountDifferenceAllowed)
                && IsWithinAllowedRoundedDifference(pr.InvCessAmt, rdB2b.InvCessAmt, amountDifferenceAllowed);
        }

        private static bool IsSameInvoiceNumber(B2BInv pr, B2BInv rdB2b)
        {
            // No date or amount is checked, so any invoice with the same supplier, number and type
            // matches.
            return Normalize(pr.CTIN) == Normalize(rdB2b.CTIN)
                && !string.IsNullOrEmpty(pr.InvoiceNum)
                && Normalize(pr.InvoiceNum) == Normalize(rdB2b.InvoiceNum)
                && pr.InvoiceType == rdB2b.InvoiceType;
        }

        // Same supplier with matching invoice value, date and type, without comparing invoice numbers.
        private static bool IsSameValueAndDate(B2BInv pr, B2BInv rdB2b, int amountDifferenceAllowed)
        {
            // Neither invoice number is checked, so pr may have an empty number and still match on
            // supplier, value, date and type.
            return Normalize(pr.CTIN) == Normalize(rdB2b.CTIN)
                && IsWithinAllowedRoundedDifference(pr?.InvoiceValue, rdB2b?.InvoiceValue, amountDifferenceAllowed)
                && pr.InvoiceDate == rdB2b.InvoiceDate
                && pr.InvoiceType == rdB2b.InvoiceType;
        }
    }
}
