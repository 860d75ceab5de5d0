/*
 * Decides whether two B2B invoice records describe the same invoice, at several levels of
 * strictness. Every method compares the CTIN and invoice type, with text fields trimmed and
 * upper-cased first. The stricter methods also compare the date, reverse charge, place of supply,
 * rate and each tax amount. Amounts match when their rounded or floored whole values agree, or
 * when they differ by no more than AmountDifferenceAllowed while that is positive. The only state
 * is that tolerance, which a caller sets before comparing.
 */
using GenerateUDIN;
using Syncfusion.DocIO.DLS;
using Syncfusion.DocToPDFConverter;
using Syncfusion.Pdf;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.UI.Xaml.Grid.Converter;
using Syncfusion.XlsIO;
using EvviTo.Controls.Common;
using EvviTo.Controls.GSTR;
using EvviTo.Core;
using static EvviTo.Core.Gstr1;
using System;
using System.Collections.Generic;
using System.IO.Compression;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Forms;
using Label = System.Windows.Controls.Label;
using MessageBox = System.Windows.MessageBox;
using TabControl = System.Windows.Controls.TabControl;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR1Upload.xaml
    /// </summary>
    public partial class GSTR1Upload : ApiUCBase
    {

        /// <summary>
        /// The arguments are not interchangeable. Only x must have a non-empty invoice number, and
        /// only x's ReconcilationFlag is checked. Swapping x and y can therefore change the result.
        /// </summary>
        class Comparer

        {

            /// <summary>
            /// This is absolute slack applied to the invoice value, taxable value and each tax
            /// amount, but not to Rate. Zero or a negative value turns it off, leaving only the
            /// whole-number checks. With 2, amounts 99.4 and 101.3 match, because the difference of
            /// 1.9 is no more than 2.
            /// </summary>
            public double AmountDifferenceAllowed { get; set; }

            /// <summary>
            /// This is the strictest match: key fields, date, flags, place of supply, rate and
            /// every amount must all agree.
            /// </summary>
            public bool Equals(EvviTo.Core.Gstr1.B2BInv x, EvviTo.Core.Gstr1.B2BInv y)

            {

                // A null amount counts as 0, so null against 0.3 matches because both round to 0.
                // For 100.4 against 100.6, the rounded values 100 and 101 differ but both floors
                // are 100, so they match. For 99.4 against 100.6, the rounded values are 99 and
                // 101 and the floors are 99 and 100, so they match only if AmountDifferenceAllowed
                // is at least 1.2. InvoiceDate must be exactly equal.
                if (x.CTIN.ToString().Trim().ToUpper() == y.CTIN.ToString().Trim().ToUpper() && !string.IsNullOrEmpty(x.InvoiceNum)

                  && x.InvoiceNum.ToString().Trim().ToUpper() == y.InvoiceNum?.ToString().Trim().ToUpper()

                      && x.InvoiceDate == y.InvoiceDate &&
                      (
                         Math.Round(x.InvoiceValue ?? 0, 0) == Math.Round(y.InvoiceValue ?? 0, 0)
                         || Math.Floor(x.InvoiceValue ?? 0) == Math.Floor(y.InvoiceValue ?? 0)
                         ||
                         (AmountDifferenceAllowed > 0 && Math.Abs((x.InvoiceValue ?? 0) - (y.InvoiceValue ?? 0)) <= AmountDifferenceAllowed)
                      )
                      && x.InvoiceType == y.InvoiceType && x.ReverseCharge == y.ReverseCharge
                      && x.POS == y.POS
                      && (Math.Round(x.Rate ?? 0, 0) == Math.Round(y.Rate ?? 0, 0)
                          || Math.Floor(x.Rate ?? 0) == Math.Floor(y.Rate ?? 0))
                      && (Math.Round(x.TaxableValue ?? 0, 0) == Math.Round(y.TaxableValue ?? 0, 0)
                          || Math.Floor(x.TaxableValue ?? 0) == Math.Floor(y.TaxableValue ?? 0)
                          || (AmountDifferenceAllowed > 0 && Math.Abs((x.TaxableValue ?? 0) - (y.TaxableValue ?? 0)) <= AmountDifferenceAllowed))
                      && (Math.Round(x.IGSTAmt ?? 0, 0) == Math.Round(y.IGSTAmt ?? 0, 0)
                          || Math.Floor(x.IGSTAmt ?? 0) == Math.Floor(y.IGSTAmt ?? 0)
                          || (AmountDifferenceAllowed > 0 && Math.Abs((x.IGSTAmt ?? 0) - (y.IGSTAmt ?? 0)) <= AmountDifferenceAllowed))
                      && (Math.Round(x.CGSTAmt ?? 0, 0) == Math.Round(y.CGSTAmt ?? 0, 0)
                          || Math.Floor(x.CGSTAmt ?? 0) == Math.Floor(y.CGSTAmt ?? 0)
                          || (AmountDifferenceAllowed > 0 && Math.Abs((x.CGSTAmt ?? 0) - (y.CGSTAmt ?? 0)) <= AmountDifferenceAllowed))
                      && (Math.Round(x.SGSTAmt ?? 0, 0) == Math.Round(y.SGSTAmt ?? 0, 0)
                          || Math.Floor(x.SGSTAmt ?? 0) == Math.Floor(y.SGSTAmt ?? 0)
                          || (AmountDifferenceAllowed > 0 && Math.Abs((x.SGSTAmt ?? 0) - (y.SGSTAmt ?? 0)) <= AmountDifferenceAllowed))
                      && (Math.Round(x.InvCessAmt ?? 0, 0) == Math.Round(y.InvCessAmt ?? 0, 0)
                          || Math.Floor(x.InvCessAmt ?? 0) == Math.Floor(y.InvCessAmt ?? 0)
                          || (AmountDifferenceAllowed > 0 && Math.Abs((x.InvCessAmt ?? 0) - (y.InvCessAmt ?? 0)) <= AmountDifferenceAllowed))
                  )

                {

                    // Every clause held, so the records are treated as one invoice.
                    return true;

                }

                // Any one clause failing rejects the pair, including an empty invoice number on x.
                return false;

            }
            /// <summary>
            /// Its condition is the same as Equals clause for clause, so both methods give the same
            /// answer for any pair.
            /// </summary>
            public bool Equals1(EvviTo.Core.Gstr1.B2BInv x, EvviTo.Core.Gstr1.B2BInv y)
            {

                // When y.InvoiceNum is null, the ?. yields null. That can never equal x's
                // non-empty number, so the pair fails rather than throwing.
                if (x.CTIN.ToString().Trim().ToUpper() == y.CTIN.ToString().Trim().ToUpper() && !string.IsNullOrEmpty(x.InvoiceNum)
                  && x.InvoiceNum.ToString().Trim().ToUpper() == y.InvoiceNum?.ToString().Trim().ToUpper()
                      && x.InvoiceDate == y.InvoiceDate &&
                      (
                         Math.Round(x.InvoiceValue ?? 0, 0) == Math.Round(y.InvoiceValue ?? 0, 0)
                         || Math.Floor(x.InvoiceValue ?? 0) == Math.Floor(y.InvoiceValue ?? 0)
                         ||
                         (AmountDifferenceAllowed > 0 && Math.Abs((x.InvoiceValue ?? 0) - (y.InvoiceValue ?? 0)) <= AmountDifferenceAllowed)
                      )
                      && x.InvoiceType == y.InvoiceType && x.ReverseCharge == y.ReverseCharge
                      && x.POS == y.POS
                      && (Math.Round(x.Rate ?? 0, 0) == Math.Round(y.Rate ?? 0, 0)
                          || Math.Floor(x.Rate ?? 0) == Math.Floor(y.Rate ?? 0))
                      && (Math.Round(x.TaxableValue ?? 0, 0) == Math.Round(y.TaxableValue ?? 0, 0)
                          || Math.Floor(x.TaxableValue ?? 0) == Math.Floor(y.TaxableValue ?? 0)
                          || (AmountDifferenceAllowed > 0 && Math.Abs((x.TaxableValue ?? 0) - (y.TaxableValue ?? 0)) <= AmountDifferenceAllowed))
                      && (Math.Round(x.IGSTAmt ?? 0, 0) == Math.Round(y.IGSTAmt ?? 0, 0)
                          || Math.Floor(x.IGSTAmt ?? 0) == Math.Floor(y.IGSTAmt ?? 0)
                          || (AmountDifferenceAllowed > 0 && Math.Abs((x.IGSTAmt ?? 0) - (y.IGSTAmt ?? 0)) <= AmountDifferenceAllowed))
                      && (Math.Round(x.CGSTAmt ?? 0, 0) == Math.Round(y.CGSTAmt ?? 0, 0)
                          || Math.Floor(x.CGSTAmt ?? 0) == Math.Floor(y.CGSTAmt ?? 0)
                          || (AmountDifferenceAllowed > 0 && Math.Abs((x.CGSTAmt ?? 0) - (y.CGSTAmt ?? 0)) <= AmountDifferenceAllowed))
                      && (Math.Round(x.SGSTAmt ?? 0, 0) == Math.Round(y.SGSTAmt ?? 0, 0)
                          || Math.Floor(x.SGSTAmt ?? 0) == Math.Floor(y.SGSTAmt ?? 0)
                          || (AmountDifferenceAllowed > 0 && Math.Abs((x.SGSTAmt ?? 0) - (y.SGSTAmt ?? 0)) <= AmountDifferenceAllowed))
                      && (Math.Round(x.InvCessAmt ?? 0, 0) == Math.Round(y.InvCessAmt ?? 0, 0)
                          || Math.Floor(x.InvCessAmt ?? 0) == Math.Floor(y.InvCessAmt ?? 0)
                          || (AmountDifferenceAllowed > 0 && Math.Abs((x.InvCessAmt ?? 0) - (y.InvCessAmt ?? 0)) <= AmountDifferenceAllowed))
                  )

                {

                    // All key, flag and amount clauses agreed.
                    return true;

                }

                // Reached when any clause fails.
                return false;

            }
            /// <summary>
            /// This is the loosest match, covering identity only. Two records with the same CTIN,
            /// number and type match even when their dates and amounts differ.
            /// </summary>
            public bool Equals2(EvviTo.Core.Gstr1.B2BInv x, EvviTo.Core.Gstr1.B2BInv y)

            {
                // The invoice number is compared after trimming and upper-casing, so " inv-01" and
                // "INV-01" are equal.
                return (x.CTIN.ToString().Trim().ToUpper() == y.CTIN.ToString().Trim().ToUpper() && !string.IsNullOrEmpty(x.InvoiceNum)
                  && x.InvoiceNum.ToString().Trim().ToUpper() == y.InvoiceNum?.ToString().Trim().ToUpper()
                      && x.InvoiceType == y.InvoiceType);
            }

            /// <summary>
            /// This match ignores invoice numbers entirely. It pairs records by CTIN, invoice
            /// value, date and type, so it can link invoices whose numbers were keyed differently.
            /// </summary>
            public bool Equals3(EvviTo.Core.Gstr1.B2BInv x, EvviTo.Core.Gstr1.B2BInv y)

            {
                // An x whose ReconcilationFlag is 1 never matches, whatever y holds.
                return (x.ReconcilationFlag != 1 &&

                            x.CTIN.ToString().Trim().ToUpper() == y.CTIN.ToString().Trim().ToUpper() &&

                             (Math.Round(x?.InvoiceValue ?? 0, 0) == Math.Round(y?.InvoiceValue ?? 0, 0)

                                        || Math.Floor(x?.InvoiceValue ?? 0) == Math.Floor(y?.InvoiceValue ?? 0)

                                        || (AmountDifferenceAllowed > 0 && Math.Abs((x.InvoiceValue ?? 0) - (y.InvoiceValue ?? 0)) <= AmountDifferenceAllowed)

                             ) &&

                             x.InvoiceDate == y.InvoiceDate && x.InvoiceType == y.InvoiceType);
            }
            /// <summary>
            /// This is the same as Equals except that it drops the invoice-number equality and
            /// skips an x whose ReconcilationFlag is 1. x must still carry some non-empty invoice
            /// number.
            /// </summary>
            public bool Equals4(EvviTo.Core.Gstr1.B2BInv x, EvviTo.Core.Gstr1.B2BInv y)

            {


                // Rate has no tolerance clause. With 12.4 against 12.6, the floors are both 12, so
                // they match. With 11.4 against 12.6, the rounded values are 11 and 13 and the
                // floors are 11 and 12, so they never match, whatever AmountDifferenceAllowed is.
                if (x.CTIN.ToString().Trim().ToUpper() == y.CTIN.ToString().Trim().ToUpper() && !string.IsNullOrEmpty(x.InvoiceNum)

                     && x.InvoiceDate == y.InvoiceDate &&
                      (
                         Math.Round(x.InvoiceValue ?? 0, 0) == Math.Round(y.InvoiceValue ?? 0, 0)
                         || Math.Floor(x.InvoiceValue ?? 0) == Math.Floor(y.InvoiceValue ?? 0)
                         ||
                         (AmountDifferenceAllowed > 0 && Math.Abs((x.InvoiceValue ?? 0) - (y.InvoiceValue ?? 0)) <= AmountDifferenceAllowed)
                      )
                      && x.InvoiceType == y.InvoiceType && x.ReverseCharge == y.ReverseCharge
                      && x.POS == y.POS && x.ReconcilationFlag != 1
                      && (Math.Round(x.Rate ?? 0, 0) == Math.Round(y.Rate ?? 0, 0)
                          || Math.Floor(x.Rate ?? 0) == Math.Floor(y.Rate ?? 0))
                      && (Math.Round(x.TaxableValue ?? 0, 0) == Math.Round(y.TaxableValue ?? 0, 0)
                          || Math.Floor(x.TaxableValue ?? 0) == Math.Floor(y.TaxableValue ?? 0)
                          || (AmountDifferenceAllowed > 0 && Math.Abs((x.TaxableValue ?? 0) - (y.TaxableValue ?? 0)) <= AmountDifferenceAllowed))
                      && (Math.Round(x.IGSTAmt ?? 0, 0) == Math.Round(y.IGSTAmt ?? 0, 0)
                          || Math.Floor(x.IGSTAmt ?? 0) == Math.Floor(y.IGSTAmt ?? 0)
                          || (AmountDifferenceAllowed > 0 && Math.Abs((x.IGSTAmt ?? 0) - (y.IGSTAmt ?? 0)) <= AmountDifferenceAllowed))
                      && (Math.Round(x.CGSTAmt ?? 0, 0) == Math.Round(y.CGSTAmt ?? 0, 0)
                          || Math.Floor(x.CGSTAmt ?? 0) == Math.Floor(y.CGSTAmt ?? 0)
                          || (AmountDifferenceAllowed > 0 && Math.Abs((x.CGSTAmt ?? 0) - (y.CGSTAmt ?? 0)) <= AmountDifferenceAllowed))
                      && (Math.Round(x.SGSTAmt ?? 0, 0) == Math.Round(y.SGSTAmt ?? 0, 0)
                          || Math.Floor(x.SGSTAmt ?? 0) == Math.Floor(y.SGSTAmt ?? 0)
                          || (AmountDifferenceAllowed > 0 && Math.Abs((x.SGSTAmt ?? 0) - (y.SGSTAmt ?? 0)) <= AmountDifferenceAllowed))
                      && (Math.Round(x.InvCessAmt ?? 0, 0) == Math.Round(y.InvCessAmt ?? 0, 0)
                          || Math.Floor(x.InvCessAmt ?? 0) == Math.Floor(y.InvCessAmt ?? 0)
                          || (AmountDifferenceAllowed > 0 && Math.Abs((x.InvCessAmt ?? 0) - (y.InvCessAmt ?? 0)) <= AmountDifferenceAllowed))

                     ) return true;

                // Reached when any field differs beyond its allowance, or when x has no invoice
                // number or is already flagged 1.
                return false;

            }
        }
    }
}
