/*
 * Builds the summary-panel model for the CDNURA section, split by note type, and for the "Document
 * Issued" section. Each method creates a new GSTRSummaryPanelModel, copies the view mode and fills
 * its counts and totals from one collection on the Gstr1 object. Nothing is shared between calls.
 * A flag decides whether rows whose ActionFlag is "R" or "D" are left in or filtered out, and the
 * two branches otherwise repeat the same queries. Amounts are summed as doubles and stored as
 * whole-number strings, fields that don't apply are set to "NA", and a null Gstr1 or null
 * collection gives "0" instead of an exception.
 */
using System;
using System.Linq;
using System.Collections.ObjectModel;

namespace EvviTo.Core
{
    public static partial class GSTR1ATools
    {
        /// <summary>
        /// Summarizes the rows of CreditDebitsUnRegDealerAmedment whose NoteType equals NoteType by
        /// plain string equality. With the default "", only rows whose NoteType is the empty string
        /// are included, and a row with a null NoteType matches only when null is passed. The count
        /// and each total come from a separate query over the collection, so the collection is
        /// enumerated several times per call.
        /// </summary>
        public static GSTRSummaryPanelModel GetCdnuraSummary(Gstr1 gstr1A, bool IncludeRejectedDeletedRecord = false, string NoteType = "")
        {
            GSTRSummaryPanelModel gstrSummaryPanelModel = new GSTRSummaryPanelModel();
            // Only "C", "D" and "R" get a labelled title. Any other value falls to plain "CDNURA",
            // but the rows below are still filtered by that same value.
            switch (NoteType)
            {
                case "C":
                    gstrSummaryPanelModel.SectionTitle = "CDNURA [Credit Note]";
                    break;
                case "D":
                    gstrSummaryPanelModel.SectionTitle = "CDNURA [Debit Note]";
                    break;
                case "R":
                    gstrSummaryPanelModel.SectionTitle = "CDNURA [Refund Voucher]";
                    break;
                default:
                    gstrSummaryPanelModel.SectionTitle = "CDNURA";
                    break;
            }
            // With a null gstr1A, ViewMode stays null and every computed field below falls back to
            // "0" rather than throwing.
            gstrSummaryPanelModel.ViewMode = gstr1A?.ViewMode;
            // When true, rows are taken whatever their ActionFlag. The else branch repeats every
            // query with an added ActionFlag filter, so a filter or key changed in one branch and
            // not the other makes the panel's figures depend on the flag in unintended ways.
            if (IncludeRejectedDeletedRecord)
            {
                // The supplier count is not computed for this section, nor are CGST and SGST
                // further down; all three are fixed to "NA".
                gstrSummaryPanelModel.NoOfSupplier = "NA";
                // This local, like each ...Model local below, refers to the same instance as
                // gstrSummaryPanelModel, so writing through it sets the field on the returned
                // object.
                GSTRSummaryPanelModel recordsModel = gstrSummaryPanelModel;
                string recordCount;
                if (gstr1A == null)
                {
                    recordCount = null;
                }
                else
                {
                    ObservableCollection<Gstr1.CreditDebitUnRegistredDealerAmedment> creditDebitsUnRegDealerAmedment = gstr1A.CreditDebitsUnRegDealerAmedment;
                    // A row needs a NoteNum or a TotalNoteValue to be counted; rows with both null
                    // are treated as empty. The count is of distinct seven-field projections.
                    // Anonymous types compare by the value of every property, so two rows with
                    // equal keys count once even if their taxable or tax amounts differ. For
                    // example, one note spread over two rows that differ only in TaxableValue
                    // gives NoOfRecords "1".
                    recordCount = ((creditDebitsUnRegDealerAmedment != null) ? Enumerable.Count((from x in creditDebitsUnRegDealerAmedment
                                                                                                 where x.NoteType == NoteType
                                                                                                 where x.NoteNum != null || x.TotalNoteValue != null
                                                                                                 select new
                                                                                                 {
                                                                                                     // TotalNoteValue is part of the key, so two rows for
                                                                                                     // the same note number with different note values
                                                                                                     // count as two records.
                                                                                                     x.NoteNum,
                                                                                                     x.NoteDate,
                                                                                                     x.PreGSTRegime,
                                                                                                     x.NoteType,
                                                                                                     x.TotalNoteValue,
                                                                                                     x.OrginalInvoiceNum,
                                                                                                     x.OrginalInvoiceDate
                                                                                                 }).Distinct()).ToString() : null);
                }
                // A null gstr1A or null collection leaves recordCount null, which is shown as "0".
                recordsModel.NoOfRecords = recordCount ?? "0";
                GSTRSummaryPanelModel noteValueModel = gstrSummaryPanelModel;
                double? noteValueTotal;
                if (gstr1A == null)
                {
                    noteValueTotal = null;
                }
                else
                {
                    ObservableCollection<Gstr1.CreditDebitUnRegistredDealerAmedment> creditDebitsUnRegDealerAmedment = gstr1A.CreditDebitsUnRegDealerAmedment;
                    if (creditDebitsUnRegDealerAmedment == null)
                    {
                        noteValueTotal = null;
                    }
                    else
                    {
                        // Uses the same filters and the same set of key properties as the count
                        // above; the different property order does not change which rows collapse.
                        // As a result, the note value is added once per distinct note rather than
                        // once per row.
                        var distinctNotes = (from x in creditDebitsUnRegDealerAmedment
                                             where x.NoteType == NoteType
                                             where x.NoteNum != null || x.TotalNoteValue != null
                                             select new
                                             {
                                                 x.NoteNum,
                                                 x.NoteDate,
                                                 x.PreGSTRegime,
                                                 x.OrginalInvoiceNum,
                                                 x.OrginalInvoiceDate,
                                                 x.NoteType,
                                                 x.TotalNoteValue
                                             }).Distinct();
                        if (distinctNotes == null)
                        {
                            noteValueTotal = null;
                        }
                        else
                        {
                            // Enumerable.Sum over double? skips null TotalNoteValue entries and
                            // yields 0 for an empty sequence.
                            noteValueTotal = (from t in distinctNotes
                                              select t.TotalNoteValue).Sum();
                        }
                    }
                }
                // Convert.ToInt64 on a boxed double? returns 0 for null. Otherwise it rounds to
                // the nearest whole number with ties going to even, so 1180.5 becomes 1180 and
                // 1181.5 becomes 1182. A value outside the long range throws OverflowException.
                // Every total below goes through the same conversion.
                noteValueModel.TotalInvoiceNoteVoucherValue = Convert.ToInt64(noteValueTotal).ToString();
                GSTRSummaryPanelModel taxableModel = gstrSummaryPanelModel;
                double? taxableTotal;
                if (gstr1A == null)
                {
                    taxableTotal = null;
                }
                else
                {
                    ObservableCollection<Gstr1.CreditDebitUnRegistredDealerAmedment> creditDebitsUnRegDealerAmedment = gstr1A.CreditDebitsUnRegDealerAmedment;
                    // Unlike the note value, the taxable value is summed over every matching row
                    // without Distinct, so duplicate rows add up. For example, two identical rows
                    // with TotalNoteValue 1180 and TaxableValue 1000 give a note value of 1180 but
                    // a taxable total of 2000. A null TaxableValue counts as 0.
                    taxableTotal = ((creditDebitsUnRegDealerAmedment != null) ? new double?((from x in creditDebitsUnRegDealerAmedment
                                                                                              where x.NoteType == NoteType
                                                                                              where x.NoteNum != null || x.TotalNoteValue != null
                                                                                              select x).Sum((Gstr1.CreditDebitUnRegistredDealerAmedment t) => ((t != null) ? t.TaxableValue : null) ?? 0.0)) : null);
                }
                taxableModel.TotalTaxableValue = Convert.ToInt64(taxableTotal).ToString();
                GSTRSummaryPanelModel igstModel = gstrSummaryPanelModel;
                double? igstTotal;
                if (gstr1A == null)
                {
                    igstTotal = null;
                }
                else
                {
                    ObservableCollection<Gstr1.CreditDebitUnRegistredDealerAmedment> creditDebitsUnRegDealerAmedment = gstr1A.CreditDebitsUnRegDealerAmedment;
                    // IGST is summed per matching row in the same way as the taxable value, with
                    // null amounts counted as 0.
                    igstTotal = ((creditDebitsUnRegDealerAmedment != null) ? new double?((from x in creditDebitsUnRegDealerAmedment
                                                                                           where x.NoteType == NoteType
                                                                                           where x.NoteNum != null || x.TotalNoteValue != null
                                                                                           select x).Sum((Gstr1.CreditDebitUnRegistredDealerAmedment t) => ((t != null) ? t.IGSTAmt : null) ?? 0.0)) : null);
                }
                igstModel.TotalIGST = Convert.ToInt64(igstTotal).ToString();
                // CGST and SGST are not totaled for this section, and the tax total below includes
                // only IGST and cess.
                gstrSummaryPanelModel.TotalCGST = "NA";
                gstrSummaryPanelModel.TotalSGST = "NA";
                GSTRSummaryPanelModel cessModel = gstrSummaryPanelModel;
                double? cessTotal;
                if (gstr1A == null)
                {
                    cessTotal = null;
                }
                else
                {
                    ObservableCollection<Gstr1.CreditDebitUnRegistredDealerAmedment> creditDebitsUnRegDealerAmedment = gstr1A.CreditDebitsUnRegDealerAmedment;
                    // Cess is taken from InvCessAmt and summed per row, with nulls counted as 0.
                    cessTotal = ((creditDebitsUnRegDealerAmedment != null) ? new double?((from x in creditDebitsUnRegDealerAmedment
                                                                                           where x.NoteType == NoteType
                                                                                           where x.NoteNum != null || x.TotalNoteValue != null
                                                                                           select x).Sum((Gstr1.CreditDebitUnRegistredDealerAmedment t) => ((t != null) ? t.InvCessAmt : null) ?? 0.0)) : null);
                }
                cessModel.TotalCess = Convert.ToInt64(cessTotal).ToString();
                GSTRSummaryPanelModel taxModel = gstrSummaryPanelModel;
                double? taxTotal;
                if (gstr1A == null)
                {
                    taxTotal = null;
                }
                else
                {
                    ObservableCollection<Gstr1.CreditDebitUnRegistredDealerAmedment> creditDebitsUnRegDealerAmedment = gstr1A.CreditDebitsUnRegDealerAmedment;
                    // For each row, adds IGST and cess, taking each null as 0; CGST and SGST don't
                    // enter. The sum is rounded only once, at the end, so it can differ from the
                    // displayed IGST plus the displayed cess. For example, IGST 10.5 and cess 0.5
                    // show as 10 and 0, but their tax total of 11.0 shows as 11.
                    taxTotal = ((creditDebitsUnRegDealerAmedment != null) ? new double?((from x in creditDebitsUnRegDealerAmedment
                                                                                          where x.NoteType == NoteType
                                                                                          where x.NoteNum != null || x.TotalNoteValue != null
                                                                                          select x).Sum((Gstr1.CreditDebitUnRegistredDealerAmedment t) => (((t != null) ? t.IGSTAmt : null) ?? 0.0) + (((t != null) ? t.InvCessAmt : null) ?? 0.0))) : null);
                }
                taxModel.TotalTax = Convert.ToInt64(taxTotal).ToString();
            }
            else
            {
                // Runs the same steps as the branch above, except that rows whose ActionFlag is
                // "R" or "D" are left out of every count and total. A row with a null or any other
                // ActionFlag is kept.
                gstrSummaryPanelModel.NoOfSupplier = "NA";
                GSTRSummaryPanelModel recordsModel = gstrSummaryPanelModel;
                string recordCount;
                if (gstr1A == null)
                {
                    recordCount = null;
                }
                else
                {
                    ObservableCollection<Gstr1.CreditDebitUnRegistredDealerAmedment> creditDebitsUnRegDealerAmedment = gstr1A.CreditDebitsUnRegDealerAmedment;
                    // For example, three matching rows flagged "R", "D" and null leave one row to
                    // count here. The other branch counts all three unless their seven key fields
                    // coincide.
                    recordCount = ((creditDebitsUnRegDealerAmedment != null) ? Enumerable.Count((from x in creditDebitsUnRegDealerAmedment
                                                                                                 where x.NoteType == NoteType
                                                                                                 where x.ActionFlag != "R" && x.ActionFlag != "D"
                                                                                                 where x.NoteNum != null || x.TotalNoteValue != null
                                                                                                 select new
                                                                                                 {
                                                                                                     x.NoteNum,
                                                                                                     x.NoteDate,
                                                                                                     x.PreGSTRegime,
                                                                                                     x.NoteType,
                                                                                                     x.TotalNoteValue,
                                                                                                     x.OrginalInvoiceNum,
                                                                                                     x.OrginalInvoiceDate
                                                                                                 }).Distinct()).ToString() : null);
                }
                recordsModel.NoOfRecords = recordCount ?? "0";
                GSTRSummaryPanelModel noteValueModel = gstrSummaryPanelModel;
                double? noteValueTotal;
                if (gstr1A == null)
                {
                    noteValueTotal = null;
                }
                else
                {
                    ObservableCollection<Gstr1.CreditDebitUnRegistredDealerAmedment> creditDebitsUnRegDealerAmedment = gstr1A.CreditDebitsUnRegDealerAmedment;
                    if (creditDebitsUnRegDealerAmedment == null)
                    {
                        noteValueTotal = null;
                    }
                    else
                    {
                        // Distinct is applied after the "R" and "D" rows are dropped, so a note
                        // that also appears in a rejected row still adds its value only once.
                        var distinctNotes = (from x in creditDebitsUnRegDealerAmedment
                                             where x.NoteType == NoteType
                                             where x.ActionFlag != "R" && x.ActionFlag != "D"
                                             where x.NoteNum != null || x.TotalNoteValue != null
                                             select new
                                             {
                                                 x.NoteNum,
                                                 x.NoteDate,
                                                 x.PreGSTRegime,
                                                 x.OrginalInvoiceNum,
                                                 x.OrginalInvoiceDate,
                                                 x.NoteType,
                                                 x.TotalNoteValue
                                             }).Distinct();
                        if (distinctNotes == null)
                        {
                            noteValueTotal = null;
                        }
                        else
                        {
                            noteValueTotal = (from t in distinctNotes
                                              select t.TotalNoteValue).Sum();
                        }
                    }
                }
                // This total is rounded to a whole number the same way as in the other branch,
                // with 0 when there is no data.
                noteValueModel.TotalInvoiceNoteVoucherValue = Convert.ToInt64(noteValueTotal).ToString();
                GSTRSummaryPanelModel taxableModel = gstrSummaryPanelModel;
                double? taxableTotal;
                if (gstr1A == null)
                {
                    taxableTotal = null;
                }
                else
                {
                    ObservableCollection<Gstr1.CreditDebitUnRegistredDealerAmedment> creditDebitsUnRegDealerAmedment = gstr1A.CreditDebitsUnRegDealerAmedment;
                    // The taxable, IGST, cess and tax totals below each sum every remaining row
                    // without Distinct, counting nulls as 0.
                    taxableTotal = ((creditDebitsUnRegDealerAmedment != null) ? new double?((from x in creditDebitsUnRegDealerAmedment
                                                                                              where x.NoteType == NoteType
                                                                                              where x.ActionFlag != "R" && x.ActionFlag != "D"
                                                                                              where x.NoteNum != null || x.TotalNoteValue != null
                                                                                              select x).Sum((Gstr1.CreditDebitUnRegistredDealerAmedment t) => ((t != null) ? t.TaxableValue : null) ?? 0.0)) : null);
                }
                taxableModel.TotalTaxableValue = Convert.ToInt64(taxableTotal).ToString();
                GSTRSummaryPanelModel igstModel = gstrSummaryPanelModel;
                double? igstTotal;
                if (gstr1A == null)
                {
                    igstTotal = null;
                }
                else
                {
                    ObservableCollection<Gstr1.CreditDebitUnRegistredDealerAmedment> creditDebitsUnRegDealerAmedment = gstr1A.CreditDebitsUnRegDealerAmedment;
                    igstTotal = ((creditDebitsUnRegDealerAmedment != null) ? new double?((from x in creditDebitsUnRegDealerAmedment
                                                                                           where x.NoteType == NoteType
                                                                                           where x.ActionFlag != "R" && x.ActionFlag != "D"
                                                                                           where x.NoteNum != null || x.TotalNoteValue != null
                                                                                           select x).Sum((Gstr1.CreditDebitUnRegistredDealerAmedment t) => ((t != null) ? t.IGSTAmt : null) ?? 0.0)) : null);
                }
                igstModel.TotalIGST = Convert.ToInt64(igstTotal).ToString();
                gstrSummaryPanelModel.TotalCGST = "NA";
                gstrSummaryPanelModel.TotalSGST = "NA";
                GSTRSummaryPanelModel cessModel = gstrSummaryPanelModel;
                double? cessTotal;
                if (gstr1A == null)
                {
                    cessTotal = null;
                }
                else
                {
                    ObservableCollection<Gstr1.CreditDebitUnRegistredDealerAmedment> creditDebitsUnRegDealerAmedment = gstr1A.CreditDebitsUnRegDealerAmedment;
                    cessTotal = ((creditDebitsUnRegDealerAmedment != null) ? new double?((from x in creditDebitsUnRegDealerAmedment
                                                                                           where x.NoteType == NoteType
                                                                                           where x.ActionFlag != "R" && x.ActionFlag != "D"
                                                                                           where x.NoteNum != null || x.TotalNoteValue != null
                                                                                           select x).Sum((Gstr1.CreditDebitUnRegistredDealerAmedment t) => ((t != null) ? t.InvCessAmt : null) ?? 0.0)) : null);
                }
                cessModel.TotalCess = Convert.ToInt64(cessTotal).ToString();
                GSTRSummaryPanelModel taxModel = gstrSummaryPanelModel;
                double? taxTotal;
                if (gstr1A == null)
                {
                    taxTotal = null;
                }
                else
                {
                    ObservableCollection<Gstr1.CreditDebitUnRegistredDealerAmedment> creditDebitsUnRegDealerAmedment = gstr1A.CreditDebitsUnRegDealerAmedment;
                    // Computes the same IGST-plus-cess sum per row as the other branch, but only
                    // over rows not flagged "R" or "D".
                    taxTotal = ((creditDebitsUnRegDealerAmedment != null) ? new double?((from x in creditDebitsUnRegDealerAmedment
                                                                                          where x.NoteType == NoteType
                                                                                          where x.ActionFlag != "R" && x.ActionFlag != "D"
                                                                                          where x.NoteNum != null || x.TotalNoteValue != null
                                                                                          select x).Sum((Gstr1.CreditDebitUnRegistredDealerAmedment t) => (((t != null) ? t.IGSTAmt : null) ?? 0.0) + (((t != null) ? t.InvCessAmt : null) ?? 0.0))) : null);
                }
                taxModel.TotalTax = Convert.ToInt64(taxTotal).ToString();
            }
            // Both branches set every display field, so the returned model never carries an unset
            // total. Missing data shows as "0" and fields that don't apply show as "NA".
            return gstrSummaryPanelModel;
        }

        /// <summary>
        /// Summarizes the DocIssued collection. Only the record count is computed; every amount and
        /// the supplier count are set to "NA". The flag works as in the method above, deciding
        /// whether rows with ActionFlag "R" or "D" are counted.
        /// </summary>
        public static GSTRSummaryPanelModel GetDocIssuedSummary(Gstr1 gstr1A, bool IncludeRejectedDeletedRecord = false)
        {
            GSTRSummaryPanelModel gstrSummaryPanelModel = new GSTRSummaryPanelModel();
            gstrSummaryPanelModel.SectionTitle = "Document Issued";
            // With a null gstr1A, ViewMode stays null and the record count below becomes "0".
            gstrSummaryPanelModel.ViewMode = gstr1A?.ViewMode;
            if (IncludeRejectedDeletedRecord)
            {
                GSTRSummaryPanelModel recordsModel = gstrSummaryPanelModel;
                string recordCount;
                if (gstr1A == null)
                {
                    recordCount = null;
                }
                else
                {
                    ObservableCollection<Gstr1.DocumentIssued> docIssued = gstr1A.DocIssued;
                    // A row counts only if FromSerailNo or ToSerialNo is set. Distinct works on
                    // six fields, so two rows equal in all of them count once even if they differ
                    // in any other field. For example, two rows with the same serial range,
                    // DocumentNo and counts give "1".
                    recordCount = ((docIssued != null) ? Enumerable.Count((from x in docIssued
                                                                           where x.FromSerailNo != null || x.ToSerialNo != null
                                                                           select new
                                                                           {
                                                                               // Cancelled and NetIssue are part of the key, so two
                                                                               // rows with the same serial range but different
                                                                               // cancelled or net-issue figures count as two
                                                                               // records.
                                                                               x.FromSerailNo,
                                                                               x.ToSerialNo,
                                                                               x.DocumentNo,
                                                                               x.TotalNo,
                                                                               x.Cancelled,
                                                                               x.NetIssue
                                                                           }).Distinct()).ToString() : null);
                }
                // A null gstr1A or null DocIssued leaves recordCount null, which is shown as "0".
                recordsModel.NoOfRecords = recordCount ?? "0";
                // No amounts are totaled for this section, so each value field is fixed to "NA"
                // rather than "0".
                gstrSummaryPanelModel.TotalInvoiceNoteVoucherValue = "NA";
                gstrSummaryPanelModel.NoOfSupplier = "NA";
                gstrSummaryPanelModel.TotalTaxableValue = "NA";
                gstrSummaryPanelModel.TotalIGST = "NA";
                gstrSummaryPanelModel.TotalCGST = "NA";
                gstrSummaryPanelModel.TotalSGST = "NA";
                gstrSummaryPanelModel.TotalCess = "NA";
                gstrSummaryPanelModel.TotalTax = "NA";
            }
            else
            {
                GSTRSummaryPanelModel recordsModel = gstrSummaryPanelModel;
                string recordCount;
                if (gstr1A == null)
                {
                    recordCount = null;
                }
                else
                {
                    ObservableCollection<Gstr1.DocumentIssued> docIssued = gstr1A.DocIssued;
                    // Rows flagged "R" or "D" are dropped before the serial check, while a row
                    // with a null ActionFlag stays. Otherwise the key and the count work as in the
                    // branch above.
                    recordCount = ((docIssued != null) ? Enumerable.Count((from x in docIssued
                                                                           where x.ActionFlag != "R" && x.ActionFlag != "D"
                                                                           where x.FromSerailNo != null || x.ToSerialNo != null
                                                                           select new
                                                                           {
                                                                               x.FromSerailNo,
                                                                               x.ToSerialNo,
                                                                               x.DocumentNo,
                                                                               x.TotalNo,
                                                                               x.Cancelled,
                                                                               x.NetIssue
                                                                           }).Distinct()).ToString() : null);
                }
                // This falls back to "0" under the same conditions as the other branch: gstr1A or
                // DocIssued is null.
                recordsModel.NoOfRecords = recordCount ?? "0";
                gstrSummaryPanelModel.TotalInvoiceNoteVoucherValue = "NA";
                gstrSummaryPanelModel.NoOfSupplier = "NA";
                gstrSummaryPanelModel.TotalTaxableValue = "NA";
                gstrSummaryPanelModel.TotalIGST = "NA";
                gstrSummaryPanelModel.TotalCGST = "NA";
                gstrSummaryPanelModel.TotalSGST = "NA";
                gstrSummaryPanelModel.TotalCess = "NA";
                gstrSummaryPanelModel.TotalTax = "NA";
            }
            return gstrSummaryPanelModel;
        }
    }
}
