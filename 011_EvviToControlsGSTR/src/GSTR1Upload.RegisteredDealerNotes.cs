/*
 * Reconciles each record in DD_REGISTERED against the Cdnr note rows of every AA_Documents_B2B
 * entry whose CheckBoxF is 1, which the descriptions call portal data. It writes Action,
 * ReconcileDescription and ReconcileStatus on the registered records, and sets ReconcilationFlag
 * to 1 on the rows it pairs. A first pass sorts records into rounded matches and changed note
 * values. A second pass looks for rows with a different note number. The records and rows still
 * left over are then marked missing, and the ReconcilationFlag values set earlier decide which
 * rows count as left over.
 */
using GenerateUDIN;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Syncfusion.Data;
using Syncfusion.Data.Extensions;
using Syncfusion.UI.Xaml.Grid;
using EvviTo.API.QT;
using EvviTo.Core;
using static EvviTo.Core.Gstr1;
using EvviTo.Core.Helpers;
using System;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR1Upload.xaml
    /// </summary>
    public partial class GSTR1Upload : ApiUCBase
    {
        /// <summary>
        /// Does nothing, not even marking portal rows missing, when DD_REGISTERED is empty. Text
        /// comparisons of GSTIN, note number and invoice number trim and upper-case both sides and
        /// turn null into "", so " ab1 " equals "AB1", and a null value equals an empty one.
        /// </summary>
        public void REGISTERED_Dealer_records()
        {
            if (DD_REGISTERED.Any())
            {
                // Flattens the note rows of the checked documents only. Unchecked documents never
                // take part in matching or in the leftover marking.
                var rows = AA_Documents_B2B.Where(x => x.CheckBoxF == 1).SelectMany(t => t.Cdnr).ToList();
                if (rows.Any())
                {
                    // Zero turns the tolerance test off, leaving only the Round and Floor
                    // comparisons. int.Parse throws if the summary holds text that is not a whole
                    // number, such as "2.5".
                    int AmountDifferenceAllowed = 0;
                    if (CDDRegistredResponses.Summary != null && !string.IsNullOrEmpty(CDDRegistredResponses.Summary?.amountDiffrenceAllowed))
                    {
                        AmountDifferenceAllowed = int.Parse(CDDRegistredResponses.Summary?.amountDiffrenceAllowed);
                    }
                    // Runs over a copy of the list. Every record gets exactly one of three
                    // outcomes here: an accept with continue, a Changed Note Value reject, or no
                    // change.
                    foreach (var rd in DD_REGISTERED.ToList())
                    {
                        // First gate: a row with the same GSTIN, note type, non-empty note number,
                        // note date, invoice number and invoice date, and an invoice value that
                        // matches. Values match when they are equal after Math.Round to whole
                        // units (banker's rounding, so 100.5 gives 100), or after Math.Floor, or
                        // when they differ by at most AmountDifferenceAllowed. For example, 99.9
                        // and 100.1 both round to 100. 100.4 and 100.6 round differently but both
                        // floor to 100. With a tolerance of 2, 500 and 502.5 fail all three tests.
                        if (rows.Any(sr => (sr?.CGSTIN?.ToString()?.Trim()?.ToUpper() ?? "") == (rd?.CGSTIN?.ToString()?.Trim()?.ToUpper() ?? "")
                                                && sr.NoteType == rd.NoteType
                                                && !string.IsNullOrEmpty(sr.NoteNum)
                                                && (sr?.NoteNum?.ToString()?.Trim()?.ToUpper() ?? "") == (rd?.NoteNum?.ToString()?.Trim()?.ToUpper() ?? "")
                                                && sr.NoteDate == rd.NoteDate
                                                && (sr?.InvoiceNum?.ToString()?.Trim()?.ToUpper() ?? "") == (rd?.InvoiceNum?.ToString()?.Trim()?.ToUpper() ?? "")
                                                && sr.InvoiceDate == rd.InvoiceDate
                                                && (Math.Round(sr?.InvoiceValue ?? 0, 0) == Math.Round(rd?.InvoiceValue ?? 0, 0) || Math.Floor(sr?.InvoiceValue ?? 0) == Math.Floor(rd?.InvoiceValue ?? 0) || AmountDifferenceAllowed > 0 && Math.Abs((sr.InvoiceValue ?? 0) - (rd.InvoiceValue ?? 0)) <= AmountDifferenceAllowed)))
                        {
                            // Second, stricter test on the same candidates. It adds reason, rate,
                            // taxable value, IGST, CGST, SGST and cess, all compared the same way.
                            // Rate gets no tolerance, only Round or Floor. Invoice number and date
                            // are not checked here, so the row that passes may differ from the one
                            // found by the first gate.
                            if (rows.Any(sr => (sr?.NoteNum?.ToString()?.Trim()?.ToUpper() ?? "") == (rd?.NoteNum?.ToString()?.Trim()?.ToUpper() ?? "")
                                                && sr.NoteDate == rd.NoteDate
                                                && (sr?.CGSTIN?.ToString()?.Trim()?.ToUpper() ?? "") == (rd?.CGSTIN?.ToString()?.Trim()?.ToUpper() ?? "")
                                                && sr.Reason == rd.Reason
                                                && sr.NoteType == rd.NoteType
                                                && (Math.Round(sr.InvoiceValue ?? 0, 0) == Math.Round(rd.InvoiceValue ?? 0, 0) || Math.Floor(sr.InvoiceValue ?? 0) == Math.Floor(rd.InvoiceValue ?? 0) || AmountDifferenceAllowed > 0 && Math.Abs((sr.InvoiceValue ?? 0) - (rd.InvoiceValue ?? 0)) <= AmountDifferenceAllowed)
                                                && (Math.Round(sr.Rate ?? 0, 0) == Math.Round(rd.Rate ?? 0, 0) || Math.Floor(sr.Rate ?? 0) == Math.Floor(rd.Rate ?? 0))
                                                && (Math.Round(sr.TaxableValue ?? 0, 0) == Math.Round(rd.TaxableValue ?? 0, 0) || Math.Floor(sr.TaxableValue ?? 0) == Math.Floor(rd.TaxableValue ?? 0) || AmountDifferenceAllowed > 0 && Math.Abs((sr.TaxableValue ?? 0) - (rd.TaxableValue ?? 0)) <= AmountDifferenceAllowed)
                                                && (Math.Round(sr.IGSTAmt ?? 0, 0) == Math.Round(rd.IGSTAmt ?? 0, 0) || Math.Floor(sr.IGSTAmt ?? 0) == Math.Floor(rd.IGSTAmt ?? 0) || AmountDifferenceAllowed > 0 && Math.Abs((sr.IGSTAmt ?? 0) - (rd.IGSTAmt ?? 0)) <= AmountDifferenceAllowed)
                                                && (Math.Round(sr.CGSTAmt ?? 0, 0) == Math.Round(rd.CGSTAmt ?? 0, 0) || Math.Floor(sr.CGSTAmt ?? 0) == Math.Floor(rd.CGSTAmt ?? 0) || AmountDifferenceAllowed > 0 && Math.Abs((sr.CGSTAmt ?? 0) - (rd.CGSTAmt ?? 0)) <= AmountDifferenceAllowed)
                                                && (Math.Round(sr.SGSTAmt ?? 0, 0) == Math.Round(rd.SGSTAmt ?? 0, 0) || Math.Floor(sr.SGSTAmt ?? 0) == Math.Floor(rd.SGSTAmt ?? 0) || AmountDifferenceAllowed > 0 && Math.Abs((sr.SGSTAmt ?? 0) - (rd.SGSTAmt ?? 0)) <= AmountDifferenceAllowed)
                                                && (Math.Round(sr.InvCessAmt ?? 0, 0) == Math.Round(rd.InvCessAmt ?? 0, 0) || Math.Floor(sr.InvCessAmt ?? 0) == Math.Floor(rd.InvCessAmt ?? 0) || AmountDifferenceAllowed > 0 && Math.Abs((sr.InvCessAmt ?? 0) - (rd.InvCessAmt ?? 0)) <= AmountDifferenceAllowed)))
                            {
                                // Full match within rounding: the record is accepted as Matched.
                                rd.Action = "Accept"; rd.ReconcileDescription = "Roundoff Amount Similar"; rd.ReconcileStatus = (int)ReconcileStatusEnum.Matched;
                                // Flags every row that passed the stricter test, not just one. The
                                // second pass and the leftover step skip flagged rows, so a row
                                // paired here is never reported missing.
                                rows.Where(sr => !string.IsNullOrEmpty(sr.NoteNum)
                                                && (sr?.NoteNum?.ToString()?.Trim()?.ToUpper() ?? "") == (rd?.NoteNum?.ToString()?.Trim()?.ToUpper() ?? "")
                                                && sr.NoteDate == rd.NoteDate
                                                && (sr?.CGSTIN?.ToString()?.Trim()?.ToUpper() ?? "") == (rd?.CGSTIN?.ToString()?.Trim()?.ToUpper() ?? "")
                                                && sr.Reason == rd.Reason
                                                && sr.NoteType == rd.NoteType
                                                && (Math.Round(sr.InvoiceValue ?? 0, 0) == Math.Round(rd.InvoiceValue ?? 0, 0) || Math.Floor(sr.InvoiceValue ?? 0) == Math.Floor(rd.InvoiceValue ?? 0) || AmountDifferenceAllowed > 0 && Math.Abs((sr.InvoiceValue ?? 0) - (rd.InvoiceValue ?? 0)) <= AmountDifferenceAllowed)
                                                && (Math.Round(sr.Rate ?? 0, 0) == Math.Round(rd.Rate ?? 0, 0) || Math.Floor(sr.Rate ?? 0) == Math.Floor(rd.Rate ?? 0))
                                                && (Math.Round(sr.TaxableValue ?? 0, 0) == Math.Round(rd.TaxableValue ?? 0, 0) || Math.Floor(sr.TaxableValue ?? 0) == Math.Floor(rd.TaxableValue ?? 0) || AmountDifferenceAllowed > 0 && Math.Abs((sr.TaxableValue ?? 0) - (rd.TaxableValue ?? 0)) <= AmountDifferenceAllowed)
                                                && (Math.Round(sr.IGSTAmt ?? 0, 0) == Math.Round(rd.IGSTAmt ?? 0, 0) || Math.Floor(sr.IGSTAmt ?? 0) == Math.Floor(rd.IGSTAmt ?? 0) || AmountDifferenceAllowed > 0 && Math.Abs((sr.IGSTAmt ?? 0) - (rd.IGSTAmt ?? 0)) <= AmountDifferenceAllowed)
                                                && (Math.Round(sr.CGSTAmt ?? 0, 0) == Math.Round(rd.CGSTAmt ?? 0, 0) || Math.Floor(sr.CGSTAmt ?? 0) == Math.Floor(rd.CGSTAmt ?? 0) || AmountDifferenceAllowed > 0 && Math.Abs((sr.CGSTAmt ?? 0) - (rd.CGSTAmt ?? 0)) <= AmountDifferenceAllowed)
                                                && (Math.Round(sr.SGSTAmt ?? 0, 0) == Math.Round(rd.SGSTAmt ?? 0, 0) || Math.Floor(sr.SGSTAmt ?? 0) == Math.Floor(rd.SGSTAmt ?? 0) || AmountDifferenceAllowed > 0 && Math.Abs((sr.SGSTAmt ?? 0) - (rd.SGSTAmt ?? 0)) <= AmountDifferenceAllowed)
                                                && (Math.Round(sr.InvCessAmt ?? 0, 0) == Math.Round(rd.InvCessAmt ?? 0, 0) || Math.Floor(sr.InvCessAmt ?? 0) == Math.Floor(rd.InvCessAmt ?? 0) || AmountDifferenceAllowed > 0 && Math.Abs((sr.InvCessAmt ?? 0) - (rd.InvCessAmt ?? 0)) <= AmountDifferenceAllowed))
                                    .ToList().ForEach(sr => sr.ReconcilationFlag = 1);
                                // Skips the Changed Note Value test below, so an accepted record
                                // keeps its Matched result.
                                continue;
                            }
                        }
                        // Reached when the first gate failed, or when it passed but the stricter
                        // test failed. Any row with the same GSTIN, note type and note number
                        // counts, whatever its dates or amounts.
                        if (rows.Any(sr => (sr?.CGSTIN?.ToString()?.Trim()?.ToUpper() ?? "") == (rd?.CGSTIN?.ToString()?.Trim()?.ToUpper() ?? "")
                                                && sr.NoteType == rd.NoteType
                                                && !string.IsNullOrEmpty(sr.NoteNum)
                                                && (sr?.NoteNum?.ToString()?.Trim()?.ToUpper() ?? "") == (rd?.NoteNum?.ToString()?.Trim()?.ToUpper() ?? "")))
                        {
                            // The note exists, but some value differs, so the record is rejected
                            // as a Mismatch.
                            rd.Action = "Reject"; rd.ReconcileDescription = "Changed Note Value"; rd.ReconcileStatus = (int)ReconcileStatusEnum.Mismatch;
                            // Flags only the unflagged rows that also match on note date, invoice
                            // number, invoice date and invoice value, the same fields the first
                            // gate checks. If only the note number matched, no row is flagged, and
                            // that row is later reported as missing from the registered data.
                            rows.Where(sr => sr.ReconcilationFlag != 1
                                                && (sr?.CGSTIN?.ToString()?.Trim()?.ToUpper() ?? "") == (rd?.CGSTIN?.ToString()?.Trim()?.ToUpper() ?? "")
                                                && sr.NoteType == rd.NoteType
                                                && !string.IsNullOrEmpty(sr.NoteNum)
                                                && sr.NoteDate == rd.NoteDate
                                                && (sr?.InvoiceNum?.ToString()?.Trim()?.ToUpper() ?? "") == (rd?.InvoiceNum?.ToString()?.Trim()?.ToUpper() ?? "")
                                                && sr.InvoiceDate == rd.InvoiceDate
                                                && (Math.Round(sr?.InvoiceValue ?? 0, 0) == Math.Round(rd?.InvoiceValue ?? 0, 0) || Math.Floor(sr?.InvoiceValue ?? 0) == Math.Floor(rd?.InvoiceValue ?? 0) || AmountDifferenceAllowed > 0 && Math.Abs((sr.InvoiceValue ?? 0) - (rd.InvoiceValue ?? 0)) <= AmountDifferenceAllowed))
                                .ToList().ForEach(sr => sr.ReconcilationFlag = 1);
                        }
                    }

                    // Second pass over records that the first pass did not mark as Roundoff Amount
                    // Similar or Changed Note Value. Any row with the same GSTIN and note type has
                    // a different note number by this point. Otherwise the first pass would have
                    // classed the record.
                    foreach (var rd in DD_REGISTERED.Where(x => x.ReconcileDescription != "Roundoff Amount Similar" && x.ReconcileDescription != "Changed Note Value").ToList())
                    {
                        // Pairs by date, GSTIN, reason, note type and amounts, without comparing
                        // note numbers, and considers only unflagged rows. Amounts must be exactly
                        // equal or within the tolerance; Round and Floor are not used here. Rate
                        // must be exactly equal. So 100.4 against 100.6 fails when the tolerance
                        // is 0.
                        if (rows.Any(sr => !string.IsNullOrEmpty(sr.NoteNum)
                                                && sr.NoteDate == rd.NoteDate
                                                && (sr?.CGSTIN?.ToString()?.Trim()?.ToUpper() ?? "") == (rd?.CGSTIN?.ToString()?.Trim()?.ToUpper() ?? "")
                                                && sr.Reason == rd.Reason
                                                && sr.NoteType == rd.NoteType
                                                && sr.ReconcilationFlag != 1
                                                && ((sr.InvoiceValue ?? 0) == (rd.InvoiceValue ?? 0) || AmountDifferenceAllowed > 0 && Math.Abs((sr.InvoiceValue ?? 0) - (rd.InvoiceValue ?? 0)) <= AmountDifferenceAllowed)
                                                && (sr.Rate ?? 0) == (rd.Rate ?? 0)
                                                && ((sr.TaxableValue ?? 0) == (rd.TaxableValue ?? 0) || AmountDifferenceAllowed > 0 && Math.Abs((sr.TaxableValue ?? 0) - (rd.TaxableValue ?? 0)) <= AmountDifferenceAllowed)
                                                && ((sr.IGSTAmt ?? 0) == (rd.IGSTAmt ?? 0) || AmountDifferenceAllowed > 0 && Math.Abs((sr.IGSTAmt ?? 0) - (rd.IGSTAmt ?? 0)) <= AmountDifferenceAllowed)
                                                && ((sr.CGSTAmt ?? 0) == (rd.CGSTAmt ?? 0) || AmountDifferenceAllowed > 0 && Math.Abs((sr.CGSTAmt ?? 0) - (rd.CGSTAmt ?? 0)) <= AmountDifferenceAllowed)
                                                && ((sr.SGSTAmt ?? 0) == (rd.SGSTAmt ?? 0) || AmountDifferenceAllowed > 0 && Math.Abs((sr.SGSTAmt ?? 0) - (rd.SGSTAmt ?? 0)) <= AmountDifferenceAllowed)
                                                && ((sr.InvCessAmt ?? 0) == (rd.InvCessAmt ?? 0) || AmountDifferenceAllowed > 0 && Math.Abs((sr.InvCessAmt ?? 0) - (rd.InvCessAmt ?? 0)) <= AmountDifferenceAllowed)))
                        {
                            // Marks the record as a Mismatch but leaves the matching row
                            // unflagged, so that row still counts among the leftover rows below.
                            rd.Action = "Reject"; rd.ReconcileDescription = "Changed Note Number"; rd.ReconcileStatus = (int)ReconcileStatusEnum.Mismatch;
                        }
                    }
                }
                // Registered records not yet classed. The list also excludes Exact Similar,
                // Changed Invoice Value and Attributes Changed, which this method never assigns,
                // so records already carrying them keep their result. This step runs even when
                // there are no checked rows.
                var leftOverItems = DD_REGISTERED.Where(x => x.ReconcileDescription != "Changed Note Value" && x.ReconcileDescription != "Exact Similar" && x.ReconcileDescription != "Changed Invoice Value"
                    && x.ReconcileDescription != "Changed Note Number" && x.ReconcileDescription != "Roundoff Amount Similar" && x.ReconcileDescription != "Attributes Changed").ToList();
                // Rebuilt from AA_Documents_B2B because rows exists only inside the block above.
                // It is always empty when rows was empty, since it uses the same selection with an
                // extra filter.
                var leftOverRecords = AA_Documents_B2B.Where(x => x.CheckBoxF == 1).SelectMany(t => t.Cdnr).Where(sr => sr.ReconcilationFlag != 1).ToList();
                // The three branches together mark whichever of the two leftover sets is
                // non-empty, each independently of the other.
                if (leftOverItems.Any() && leftOverRecords.Any())
                {
                    // Registered records with no counterpart are rejected as Missing.
                    leftOverItems.ToList()
                    .ForEach(x => { x.Action = "Reject"; x.ReconcileDescription = "Record exists in registered sheet is not in portal data"; x.ReconcileStatus = (int)ReconcileStatusEnum.Missing; });

                    // Portal rows with no counterpart are rejected as Missing, with a description
                    // that names the other side.
                    leftOverRecords.ToList()
                        .ForEach(x => { x.Action = "Reject"; x.ReconcileDescription = "Record exists in portal sheet is not in registered dealer purchase data"; x.ReconcileStatus = (int)ReconcileStatusEnum.Missing; });
                }
                else if (leftOverRecords.Any())
                {
                    // Only portal rows are left over, so registered records keep their results
                    // from the two passes.
                    leftOverRecords.ToList()
                        .ForEach(x => { x.Action = "Reject"; x.ReconcileDescription = "Record exists in portal sheet is not in registered dealer purchase data"; x.ReconcileStatus = (int)ReconcileStatusEnum.Missing; });
                }
                else if (leftOverItems.Any())
                {
                    // Only registered records are left over, which includes every record when no
                    // documents are checked or the checked ones have no note rows.
                    leftOverItems.ToList()
                    .ForEach(x => { x.Action = "Reject"; x.ReconcileDescription = "Record exists in registered sheet is not in portal data"; x.ReconcileStatus = (int)ReconcileStatusEnum.Missing; });
                }
            }
        }
    }
}
