/*
 * Builds the summary panel row for credit/debit notes and refund vouchers to unregistered dealers
 * in a GSTR-1 return, one note type at a time. The single method filters the return's
 * CreditDebitsUnRegDealer collection again for the record count and for each money total, and
 * writes each result as a whole-number string. A flag picks between two near-identical blocks that
 * differ only in whether records whose ActionFlag is "R" or "D" are dropped. CGST, SGST and
 * supplier count are fixed at "NA", and a null return or null collection gives "0" figures rather
 * than an exception.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using EvviTo.API;

namespace EvviTo.Core
{
  public static partial class GSTR1Tools
  {
    /// <summary>
    /// Returns a filled panel model. NoteType selects both the title and which records are summed.
    /// With the default empty NoteType only records whose NoteType equals "" are included, so a
    /// per-type row needs "C", "D" or "R".
    /// </summary>
    public static GSTRSummaryPanelModel GetCdnurSummary(
      Gstr1 gstr1,
      bool IncludeRejectedDeletedRecord = false,
      string NoteType = "")
    {
      GSTRSummaryPanelModel cdnurSummary = new GSTRSummaryPanelModel();
      string str1 = NoteType;
      string str2;
      // Any value other than the three codes, including the default empty string, gets the plain
      // "CDNUR" title, but the record filters below still compare against that exact value.
      switch (str1)
      {
        case "C":
          str2 = "CDNUR [Credit Note]";
          break;
        case "D":
          str2 = "CDNUR [Debit Note]";
          break;
        case "R":
          str2 = "CDNUR [Refund Voucher]";
          break;
        default:
          str2 = "CDNUR";
          break;
      }
      cdnurSummary.SectionTitle = str2;
      // ViewMode is copied through unchanged; a null return leaves it null while the numeric
      // fields still come out as "0".
      cdnurSummary.ViewMode = gstr1 == null ? null : gstr1.ViewMode;
      // With the flag set, every matching record counts whatever its ActionFlag; the else branch
      // repeats each calculation but skips records flagged "R" or "D".
      if (IncludeRejectedDeletedRecord)
      {
        // The supplier count is not computed for this section; the panel shows "NA".
        cdnurSummary.NoOfSupplier = "NA";
        GSTRSummaryPanelModel summaryPanelModel1 = cdnurSummary;
        string str3;
        if (gstr1 == null)
        {
          str3 = null;
        }
        else
        {
          // Each metric re-reads the collection and re-applies its own copy of the filter, so a
          // change to the filter has to be made in every block of both branches or the totals stop
          // matching the count.
          System.Collections.ObjectModel.ObservableCollection<Gstr1.CreditDebitUnRegistredDealer> collection = gstr1.CreditDebitsUnRegDealer;
          if (collection == null)
          {
            str3 = null;
          }
          else
          {
            var objectList = System.Linq.Enumerable.Where<Gstr1.CreditDebitUnRegistredDealer>(collection, x =>
            {
              // A record qualifies only if its NoteType matches the requested one exactly, using
              // case-sensitive ordinal string equality.
              if (!(x.NoteType == NoteType))
                return false;
              // It must also have a note number or a note value; a row with neither is treated as
              // empty and left out of every figure.
              return x.NoteNum != null || x.TotalNoteValue.HasValue;
            }).Select(x => new
            {
              NoteNumber = x.NoteNum,
              NoteDate = x.NoteDate,
              Regime = x.PreGSTRegime,
              NoteType = x.NoteType,
              TotalNoteValue = x.TotalNoteValue,
              OriginalInvoiceNumber = x.OrginalInvoiceNum,
              OriginalInvoiceDate = x.OrginalInvoiceDate
            });
            // Records are projected to an anonymous type whose equality compares all seven fields,
            // so Distinct merges rows that agree on note number, dates, regime, type, value and
            // original invoice. Rows that differ only in tax amounts or ActionFlag therefore count
            // once.
            str3 = System.Linq.Enumerable.Count(System.Linq.Enumerable.Distinct(objectList)).ToString();
          }
        }
        // A null return or collection leaves str3 null, which is shown as "0"; an empty match set
        // already gives "0" from Count.
        if (str3 == null)
          str3 = "0";
        summaryPanelModel1.NoOfRecords = str3;
        GSTRSummaryPanelModel summaryPanelModel2 = cdnurSummary;
        double? nullable1;
        if (gstr1 == null)
        {
          nullable1 = new double?();
        }
        else
        {
          System.Collections.ObjectModel.ObservableCollection<Gstr1.CreditDebitUnRegistredDealer> collection = gstr1.CreditDebitsUnRegDealer;
          if (collection == null)
          {
            nullable1 = new double?();
          }
          else
          {
            // The note-value total runs over the same de-duplicated projection as the count, so a
            // duplicated row adds its TotalNoteValue once. The property order differs from the
            // count's projection, but the fields are the same.
            var unknownType = System.Linq.Enumerable.Distinct(System.Linq.Enumerable.Select(System.Linq.Enumerable.Where<Gstr1.CreditDebitUnRegistredDealer>(collection, x =>
            {
              if (!(x.NoteType == NoteType))
                return false;
              return x.NoteNum != null || x.TotalNoteValue.HasValue;
            }), x => new
            {
              NoteNumber = x.NoteNum,
              NoteDate = x.NoteDate,
              Regime = x.PreGSTRegime,
              OriginalInvoiceNumber = x.OrginalInvoiceNum,
              OriginalInvoiceDate = x.OrginalInvoiceDate,
              NoteType = x.NoteType,
              TotalNoteValue = x.TotalNoteValue
            }));
            // Summing double? values skips nulls, so a record with a note number but no value adds
            // nothing, and an empty match set sums to 0.
            nullable1 = unknownType == null ? new double?() : System.Linq.Enumerable.Sum(unknownType, t => t.TotalNoteValue);
          }
        }
        double? nullable2 = nullable1;
        // The nullable is boxed, so Convert.ToInt64 returns 0 for null and otherwise rounds to
        // nearest with halves to even: 1234.5 becomes 1234 and 1235.5 becomes 1236. A value
        // outside the Int64 range throws OverflowException.
        string str4 = System.Convert.ToInt64(nullable2).ToString();
        summaryPanelModel2.TotalInvoiceNoteVoucherValue = str4;
        GSTRSummaryPanelModel summaryPanelModel3 = cdnurSummary;
        double? nullable3;
        if (gstr1 == null)
        {
          nullable3 = new double?();
        }
        else
        {
          System.Collections.ObjectModel.ObservableCollection<Gstr1.CreditDebitUnRegistredDealer> collection = gstr1.CreditDebitsUnRegDealer;
          if (collection == null)
          {
            nullable3 = new double?();
          }
          else
          {
            // Unlike the count and the note-value total, the taxable value is summed over the
            // filtered rows without Distinct, so a duplicated row adds its taxable value twice.
            nullable2 = new double?(System.Linq.Enumerable.Sum(System.Linq.Enumerable.Where<Gstr1.CreditDebitUnRegistredDealer>(collection, x =>
            {
              if (!(x.NoteType == NoteType))
                return false;
              return x.NoteNum != null || x.TotalNoteValue.HasValue;
            }), t =>
            {
              // A missing TaxableValue adds 0.0, so the sum is always a number and the wrapped
              // double? is never null on this path.
              double? taxableValue = t == null ? new double?() : t.TaxableValue;
              return !taxableValue.HasValue ? 0.0 : taxableValue.GetValueOrDefault();
            }));
            nullable3 = nullable2;
          }
        }
        double? nullable4 = nullable3;
        string str5 = System.Convert.ToInt64(nullable4).ToString();
        summaryPanelModel3.TotalTaxableValue = str5;
        GSTRSummaryPanelModel summaryPanelModel4 = cdnurSummary;
        double? nullable5;
        if (gstr1 == null)
        {
          nullable5 = new double?();
        }
        else
        {
          System.Collections.ObjectModel.ObservableCollection<Gstr1.CreditDebitUnRegistredDealer> collection = gstr1.CreditDebitsUnRegDealer;
          if (collection == null)
          {
            nullable5 = new double?();
          }
          else
          {
            nullable4 = new double?(System.Linq.Enumerable.Sum(System.Linq.Enumerable.Where<Gstr1.CreditDebitUnRegistredDealer>(collection, x =>
            {
              if (!(x.NoteType == NoteType))
                return false;
              return x.NoteNum != null || x.TotalNoteValue.HasValue;
            }), t =>
            {
              // IGST follows the same pattern, with missing amounts counted as zero and no
              // de-duplication.
              double? igstAmt = t == null ? new double?() : t.IGSTAmt;
              return !igstAmt.HasValue ? 0.0 : igstAmt.GetValueOrDefault();
            }));
            nullable5 = nullable4;
          }
        }
        double? nullable6 = nullable5;
        string str6 = System.Convert.ToInt64(nullable6).ToString();
        summaryPanelModel4.TotalIGST = str6;
        // CGST and SGST are never summed for this section; both are fixed at "NA".
        cdnurSummary.TotalCGST = "NA";
        cdnurSummary.TotalSGST = "NA";
        GSTRSummaryPanelModel summaryPanelModel5 = cdnurSummary;
        double? nullable7;
        if (gstr1 == null)
        {
          nullable7 = new double?();
        }
        else
        {
          System.Collections.ObjectModel.ObservableCollection<Gstr1.CreditDebitUnRegistredDealer> collection = gstr1.CreditDebitsUnRegDealer;
          if (collection == null)
          {
            nullable7 = new double?();
          }
          else
          {
            // The cess total uses InvCessAmt, again without de-duplication and with missing
            // amounts counted as zero.
            nullable6 = new double?(System.Linq.Enumerable.Sum(System.Linq.Enumerable.Where<Gstr1.CreditDebitUnRegistredDealer>(collection, x =>
            {
              if (!(x.NoteType == NoteType))
                return false;
              return x.NoteNum != null || x.TotalNoteValue.HasValue;
            }), t =>
            {
              double? invCessAmt = t == null ? new double?() : t.InvCessAmt;
              return !invCessAmt.HasValue ? 0.0 : invCessAmt.GetValueOrDefault();
            }));
            nullable7 = nullable6;
          }
        }
        double? nullable8 = nullable7;
        string str7 = System.Convert.ToInt64(nullable8).ToString();
        summaryPanelModel5.TotalCess = str7;
        GSTRSummaryPanelModel summaryPanelModel6 = cdnurSummary;
        double? nullable9;
        if (gstr1 == null)
        {
          nullable9 = new double?();
        }
        else
        {
          System.Collections.ObjectModel.ObservableCollection<Gstr1.CreditDebitUnRegistredDealer> collection = gstr1.CreditDebitsUnRegDealer;
          if (collection == null)
          {
            nullable9 = new double?();
          }
          else
          {
            nullable8 = new double?(System.Linq.Enumerable.Sum(System.Linq.Enumerable.Where<Gstr1.CreditDebitUnRegistredDealer>(collection, x =>
            {
              if (!(x.NoteType == NoteType))
                return false;
              return x.NoteNum != null || x.TotalNoteValue.HasValue;
            }), t =>
            {
              // Each row's tax is its IGST plus its cess, each defaulting to 0 when missing.
              // GetValueOrDefault on the cess gives the same 0 as the explicit HasValue check used
              // for IGST.
              double? nullable10 = t == null ? new double?() : t.IGSTAmt;
              double num = !nullable10.HasValue ? 0.0 : nullable10.GetValueOrDefault();
              nullable10 = t == null ? new double?() : t.InvCessAmt;
              double valueOrDefault = nullable10.GetValueOrDefault();
              return num + valueOrDefault;
            }));
            nullable9 = nullable8;
          }
        }
        double? nullable11 = nullable9;
        // Each total is rounded on its own, so TotalTax need not equal TotalIGST plus TotalCess.
        // For example, IGST 10.5 and cess 0.5 show as 10 and 0 because halves go to even, while
        // their sum 11.0 shows as 11.
        string str8 = System.Convert.ToInt64(nullable11).ToString();
        summaryPanelModel6.TotalTax = str8;
      }
      else
      {
        // Same calculations as above, but every filter also rejects records whose ActionFlag is
        // "R" or "D", so those records drop out of the count and all totals.
        cdnurSummary.NoOfSupplier = "NA";
        GSTRSummaryPanelModel summaryPanelModel1 = cdnurSummary;
        string str3;
        if (gstr1 == null)
        {
          str3 = null;
        }
        else
        {
          System.Collections.ObjectModel.ObservableCollection<Gstr1.CreditDebitUnRegistredDealer> collection = gstr1.CreditDebitsUnRegDealer;
          if (collection == null)
          {
            str3 = null;
          }
          else
          {
            var objectList = System.Linq.Enumerable.Where<Gstr1.CreditDebitUnRegistredDealer>(collection, x =>
            {
              // The ActionFlag test sits in the same early return as the NoteType check, so a
              // flagged record is excluded even if it has a note number or value. A null
              // ActionFlag passes.
              if (!(x.NoteType == NoteType) || x.ActionFlag == "R" || x.ActionFlag == "D")
                return false;
              return x.NoteNum != null || x.TotalNoteValue.HasValue;
            }).Select(x => new
            {
              NoteNumber = x.NoteNum,
              NoteDate = x.NoteDate,
              Regime = x.PreGSTRegime,
              NoteType = x.NoteType,
              TotalNoteValue = x.TotalNoteValue,
              OriginalInvoiceNumber = x.OrginalInvoiceNum,
              OriginalInvoiceDate = x.OrginalInvoiceDate
            });
            // The count is taken after Distinct on the seven projected fields, as in the other
            // branch. ActionFlag is not projected, so it only decides which rows reach Distinct.
            str3 = System.Linq.Enumerable.Count(System.Linq.Enumerable.Distinct(objectList)).ToString();
          }
        }
        if (str3 == null)
          str3 = "0";
        summaryPanelModel1.NoOfRecords = str3;
        GSTRSummaryPanelModel summaryPanelModel2 = cdnurSummary;
        double? nullable1;
        if (gstr1 == null)
        {
          nullable1 = new double?();
        }
        else
        {
          System.Collections.ObjectModel.ObservableCollection<Gstr1.CreditDebitUnRegistredDealer> collection = gstr1.CreditDebitsUnRegDealer;
          if (collection == null)
          {
            nullable1 = new double?();
          }
          else
          {
            var unknownType = System.Linq.Enumerable.Distinct(System.Linq.Enumerable.Select(System.Linq.Enumerable.Where<Gstr1.CreditDebitUnRegistredDealer>(collection, x =>
            {
              if (!(x.NoteType == NoteType) || x.ActionFlag == "R" || x.ActionFlag == "D")
                return false;
              return x.NoteNum != null || x.TotalNoteValue.HasValue;
            }), x => new
            {
              NoteNumber = x.NoteNum,
              NoteDate = x.NoteDate,
              Regime = x.PreGSTRegime,
              OriginalInvoiceNumber = x.OrginalInvoiceNum,
              OriginalInvoiceDate = x.OrginalInvoiceDate,
              NoteType = x.NoteType,
              TotalNoteValue = x.TotalNoteValue
            }));
            // The note-value total covers the de-duplicated, unflagged rows; nulls are skipped and
            // an empty set gives 0.
            nullable1 = unknownType == null ? new double?() : System.Linq.Enumerable.Sum(unknownType, t => t.TotalNoteValue);
          }
        }
        double? nullable2 = nullable1;
        string str4 = System.Convert.ToInt64(nullable2).ToString();
        summaryPanelModel2.TotalInvoiceNoteVoucherValue = str4;
        GSTRSummaryPanelModel summaryPanelModel3 = cdnurSummary;
        double? nullable3;
        if (gstr1 == null)
        {
          nullable3 = new double?();
        }
        else
        {
          System.Collections.ObjectModel.ObservableCollection<Gstr1.CreditDebitUnRegistredDealer> collection = gstr1.CreditDebitsUnRegDealer;
          if (collection == null)
          {
            nullable3 = new double?();
          }
          else
          {
            // The taxable value is summed without Distinct over rows that pass the ActionFlag
            // filter, so duplicates add twice here too.
            nullable2 = new double?(System.Linq.Enumerable.Sum(System.Linq.Enumerable.Where<Gstr1.CreditDebitUnRegistredDealer>(collection, x =>
            {
              if (!(x.NoteType == NoteType) || x.ActionFlag == "R" || x.ActionFlag == "D")
                return false;
              return x.NoteNum != null || x.TotalNoteValue.HasValue;
            }), t =>
            {
              double? taxableValue = t == null ? new double?() : t.TaxableValue;
              return !taxableValue.HasValue ? 0.0 : taxableValue.GetValueOrDefault();
            }));
            nullable3 = nullable2;
          }
        }
        double? nullable4 = nullable3;
        string str5 = System.Convert.ToInt64(nullable4).ToString();
        summaryPanelModel3.TotalTaxableValue = str5;
        GSTRSummaryPanelModel summaryPanelModel4 = cdnurSummary;
        double? nullable5;
        if (gstr1 == null)
        {
          nullable5 = new double?();
        }
        else
        {
          System.Collections.ObjectModel.ObservableCollection<Gstr1.CreditDebitUnRegistredDealer> collection = gstr1.CreditDebitsUnRegDealer;
          if (collection == null)
          {
            nullable5 = new double?();
          }
          else
          {
            // IGST is summed over unflagged rows, with missing amounts counted as zero.
            nullable4 = new double?(System.Linq.Enumerable.Sum(System.Linq.Enumerable.Where<Gstr1.CreditDebitUnRegistredDealer>(collection, x =>
            {
              if (!(x.NoteType == NoteType) || x.ActionFlag == "R" || x.ActionFlag == "D")
                return false;
              return x.NoteNum != null || x.TotalNoteValue.HasValue;
            }), t =>
            {
              double? igstAmt = t == null ? new double?() : t.IGSTAmt;
              return !igstAmt.HasValue ? 0.0 : igstAmt.GetValueOrDefault();
            }));
            nullable5 = nullable4;
          }
        }
        double? nullable6 = nullable5;
        string str6 = System.Convert.ToInt64(nullable6).ToString();
        summaryPanelModel4.TotalIGST = str6;
        // CGST and SGST are "NA" in both branches.
        cdnurSummary.TotalCGST = "NA";
        cdnurSummary.TotalSGST = "NA";
        GSTRSummaryPanelModel summaryPanelModel5 = cdnurSummary;
        double? nullable7;
        if (gstr1 == null)
        {
          nullable7 = new double?();
        }
        else
        {
          System.Collections.ObjectModel.ObservableCollection<Gstr1.CreditDebitUnRegistredDealer> collection = gstr1.CreditDebitsUnRegDealer;
          if (collection == null)
          {
            nullable7 = new double?();
          }
          else
          {
            // Cess is summed over unflagged rows, with missing amounts counted as zero and no
            // de-duplication.
            nullable6 = new double?(System.Linq.Enumerable.Sum(System.Linq.Enumerable.Where<Gstr1.CreditDebitUnRegistredDealer>(collection, x =>
            {
              if (!(x.NoteType == NoteType) || x.ActionFlag == "R" || x.ActionFlag == "D")
                return false;
              return x.NoteNum != null || x.TotalNoteValue.HasValue;
            }), t =>
            {
              double? invCessAmt = t == null ? new double?() : t.InvCessAmt;
              return !invCessAmt.HasValue ? 0.0 : invCessAmt.GetValueOrDefault();
            }));
            nullable7 = nullable6;
          }
        }
        double? nullable8 = nullable7;
        string str7 = System.Convert.ToInt64(nullable8).ToString();
        summaryPanelModel5.TotalCess = str7;
        GSTRSummaryPanelModel summaryPanelModel6 = cdnurSummary;
        double? nullable9;
        if (gstr1 == null)
        {
          nullable9 = new double?();
        }
        else
        {
          System.Collections.ObjectModel.ObservableCollection<Gstr1.CreditDebitUnRegistredDealer> collection = gstr1.CreditDebitsUnRegDealer;
          if (collection == null)
          {
            nullable9 = new double?();
          }
          else
          {
            nullable8 = new double?(System.Linq.Enumerable.Sum(System.Linq.Enumerable.Where<Gstr1.CreditDebitUnRegistredDealer>(collection, x =>
            {
              if (!(x.NoteType == NoteType) || x.ActionFlag == "R" || x.ActionFlag == "D")
                return false;
              return x.NoteNum != null || x.TotalNoteValue.HasValue;
            }), t =>
            {
              // Per-row tax is IGST plus cess, with either one counted as 0 when missing.
              double? nullable10 = t == null ? new double?() : t.IGSTAmt;
              double num = !nullable10.HasValue ? 0.0 : nullable10.GetValueOrDefault();
              nullable10 = t == null ? new double?() : t.InvCessAmt;
              double valueOrDefault = nullable10.GetValueOrDefault();
              return num + valueOrDefault;
            }));
            nullable9 = nullable8;
          }
        }
        double? nullable11 = nullable9;
        // The tax total is rounded independently of TotalIGST and TotalCess, so the half-to-even
        // mismatch shown in the other branch can appear here as well.
        string str8 = System.Convert.ToInt64(nullable11).ToString();
        summaryPanelModel6.TotalTax = str8;
      }
      // Both paths fill the same set of panel fields, so callers get the same shape whichever flag
      // they pass.
      return cdnurSummary;
    }
  }
}
