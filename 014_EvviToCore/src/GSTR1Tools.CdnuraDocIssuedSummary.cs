/*
 * Builds the GSTR-1 summary panels for the amended credit/debit notes to unregistered dealers and
 * for the documents-issued section, reading the lists on the supplied Gstr1 and returning a new
 * GSTRSummaryPanelModel. Each method fills every panel field as a string. Counts and amounts come
 * from LINQ queries, and fields a section does not carry are set to "NA". A false flag drops
 * records whose ActionFlag is "R" or "D" before anything is counted or summed. A null gstr1 or a
 * null list yields "0" for counts and amounts rather than an exception.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace EvviTo.Core
{
  /// <summary>
  /// Contains methods for the Gstr1 related tasks
  /// </summary>
  public static partial class GSTR1Tools
  {
    /// <summary>
    /// NoteType is matched exactly against each record's NoteType, so the default "" selects only
    /// records whose NoteType is the empty string, not all records. Any value other than "C", "D"
    /// or "R" still filters by that value but gets the plain "CDNURA" title.
    /// </summary>
    public static GSTRSummaryPanelModel GetCdnuraSummary(Gstr1 gstr1, bool IncludeRejectedDeletedRecord = false, string NoteType = "")
    {
      GSTRSummaryPanelModel model = new GSTRSummaryPanelModel();

      //Assign the name of the section accordingly
      switch (NoteType)
      {
        case "C":
          model.SectionTitle = "CDNURA [Credit Note]";
          break;
        case "D":
          model.SectionTitle = "CDNURA [Debit Note]";
          break;
        case "R":
          model.SectionTitle = "CDNURA [Refund Voucher]";
          break;
        default:
          model.SectionTitle = "CDNURA";
          break;
      }

      //Assign the view mode
      model.ViewMode = gstr1?.ViewMode;

      // Both branches run the same queries, and only the else branch adds the ActionFlag filter. A
      // record counts only when its NoteNum or TotalNoteValue is set.
      if (IncludeRejectedDeletedRecord)
      {
        model.NoOfSupplier = "NA";
        // The anonymous type compares by value, so Distinct merges rows that agree on every
        // projected field. If the list or gstr1 is null, the chain yields null and "0" is used.
        model.NoOfRecords = gstr1?.CreditDebitsUnRegDealerAmedment
          ?.Where(x => x.NoteType == NoteType && ((x.NoteNum != null || x.TotalNoteValue != null/*Technically Note date should also not be null*/)))
          .Select(x => new { x.NoteNum, x.NoteDate, x.PreGSTRegime, x.NoteType, x.TotalNoteValue, x.OrginalInvoiceNum, x.OrginalInvoiceDate })
          .Distinct()
          .Count().ToString() ?? "0";
        // The note value is summed after the same de-duplication as the count, so each distinct
        // note adds its TotalNoteValue once. Null sums count as 0 through Convert.ToInt64(null).
        // Convert.ToInt64 rounds to the nearest whole number with ties to even, so 2.5 becomes 2.
        model.TotalInvoiceNoteVoucherValue = Convert.ToInt64(gstr1?.CreditDebitsUnRegDealerAmedment
         ?.Where(x => x.NoteType == NoteType && ((x.NoteNum != null || x.TotalNoteValue != null/*Technically Note date should also not be null*/)))
         .Select(x => new { x.NoteNum, x.NoteDate, x.PreGSTRegime, x.OrginalInvoiceNum, x.OrginalInvoiceDate, x.NoteType, x.TotalNoteValue })
         .Distinct()
         .Sum(t => t == null ? 0 : t.TotalNoteValue)).ToString();

        // This total and the IGST, cess and tax totals sum every matching row without Distinct.
        // For example, two rows sharing all note fields with TotalNoteValue 1000 and taxable
        // values 400 and 500 give a record count of 1, a note value of 1000 and a taxable value of
        // 900.
        model.TotalTaxableValue = Convert.ToInt64(gstr1?.CreditDebitsUnRegDealerAmedment
         ?.Where(x => x.NoteType == NoteType && ((x.NoteNum != null || x.TotalNoteValue != null/*Technically Note date should also not be null*/)))
         .Sum(t => t == null ? 0 : t.TaxableValue)).ToString();

        model.TotalIGST = Convert.ToInt64(gstr1?.CreditDebitsUnRegDealerAmedment
         ?.Where(x => x.NoteType == NoteType && (x.NoteNum != null || x.TotalNoteValue != null)).Sum(t => t == null ? 0 : t.IGSTAmt)).ToString();

        model.TotalCGST = "NA";
        model.TotalSGST = "NA";

        model.TotalCess = Convert.ToInt64(gstr1?.CreditDebitsUnRegDealerAmedment
         ?.Where(x => x.NoteType == NoteType && ((x.NoteNum != null || x.TotalNoteValue != null/*Technically Note date should also not be null*/)))
         .Sum(t => t == null ? 0 : t.InvCessAmt)).ToString();

        // The tax total is IGST plus cess per row, with a missing amount taken as 0. CGST and SGST
        // stay "NA" and are not included.
        model.TotalTax = Convert.ToInt64(gstr1?.CreditDebitsUnRegDealerAmedment
         ?.Where(x => x.NoteType == NoteType && ((x.NoteNum != null || x.TotalNoteValue != null/*Technically Note date should also not be null*/)))
         .Sum(t => (t?.IGSTAmt ?? 0) + (t?.InvCessAmt ?? 0))).ToString();
      }
      else
      {
        model.NoOfSupplier = "NA";
        // The ActionFlag tests run before the de-duplication, so a rejected or deleted row neither
        // adds to the count nor merges with a kept duplicate.
        model.NoOfRecords = gstr1?.CreditDebitsUnRegDealerAmedment
          ?.Where(x => x.NoteType == NoteType && x.ActionFlag != "R" && x.ActionFlag != "D" && ((x.NoteNum != null || x.TotalNoteValue != null/*Technically Note date should also not be null*/)))
          .Select(x => new { x.NoteNum, x.NoteDate, x.PreGSTRegime, x.NoteType, x.TotalNoteValue, x.OrginalInvoiceNum, x.OrginalInvoiceDate })
          .Distinct()
          .Count().ToString() ?? "0";
        model.TotalInvoiceNoteVoucherValue = Convert.ToInt64(gstr1?.CreditDebitsUnRegDealerAmedment
         ?.Where(x => x.NoteType == NoteType && x.ActionFlag != "R" && x.ActionFlag != "D" && ((x.NoteNum != null || x.TotalNoteValue != null/*Technically Note date should also not be null*/)))
         .Select(x => new { x.NoteNum, x.NoteDate, x.PreGSTRegime, x.OrginalInvoiceNum, x.OrginalInvoiceDate, x.NoteType, x.TotalNoteValue })
         .Distinct()
         .Sum(t => t == null ? 0 : t.TotalNoteValue)).ToString();

        model.TotalTaxableValue = Convert.ToInt64(gstr1?.CreditDebitsUnRegDealerAmedment
         ?.Where(x => x.NoteType == NoteType && x.ActionFlag != "R" && x.ActionFlag != "D" && ((x.NoteNum != null || x.TotalNoteValue != null/*Technically Note date should also not be null*/)))
         .Sum(t => t == null ? 0 : t.TaxableValue)).ToString();

        model.TotalIGST = Convert.ToInt64(gstr1?.CreditDebitsUnRegDealerAmedment
         ?.Where(x => x.NoteType == NoteType && x.ActionFlag != "R" && x.ActionFlag != "D" && ((x.NoteNum != null || x.TotalNoteValue != null/*Technically Note date should also not be null*/)))
         .Sum(t => t == null ? 0 : t.IGSTAmt)).ToString();

        model.TotalCGST = "NA";
        model.TotalSGST = "NA";

        model.TotalCess = Convert.ToInt64(gstr1?.CreditDebitsUnRegDealerAmedment
         ?.Where(x => x.NoteType == NoteType && x.ActionFlag != "R" && x.ActionFlag != "D" && ((x.NoteNum != null || x.TotalNoteValue != null/*Technically Note date should also not be null*/)))
         .Sum(t => t == null ? 0 : t.InvCessAmt)).ToString();

        model.TotalTax = Convert.ToInt64(gstr1?.CreditDebitsUnRegDealerAmedment
         ?.Where(x => x.NoteType == NoteType && x.ActionFlag != "R" && x.ActionFlag != "D" && ((x.NoteNum != null || x.TotalNoteValue != null/*Technically Note date should also not be null*/)))
         .Sum(t => (t?.IGSTAmt ?? 0) + (t?.InvCessAmt ?? 0))).ToString();
      }


      return model;
    }

    /// <summary>
    /// Only a record count is produced, and every amount field and the supplier count are "NA".
    /// </summary>
    public static GSTRSummaryPanelModel GetDocIssuedSummary(Gstr1 gstr1, bool IncludeRejectedDeletedRecord = false)
    {
      GSTRSummaryPanelModel model = new GSTRSummaryPanelModel();

      model.SectionTitle = "Document Issued";


      //Assign the view mode
      model.ViewMode = gstr1?.ViewMode;

      if (IncludeRejectedDeletedRecord)
      {
        // A row counts when either serial number is present. Rows identical across the serials,
        // document number, total, cancelled and net-issue fields are counted once.
        model.NoOfRecords = gstr1?.DocIssued
          ?.Where(x => x.FromSerailNo != null || x.ToSerialNo != null)
          .Select(x => new { x.FromSerailNo, x.ToSerialNo, x.DocumentNo, x.TotalNo, x.Cancelled, x.NetIssue })
          .Distinct()
          .Count().ToString() ?? "0";
        model.TotalInvoiceNoteVoucherValue = "NA";
        model.NoOfSupplier = "NA";
        model.TotalTaxableValue = "NA";
        model.TotalIGST = "NA";
        model.TotalCGST = "NA";
        model.TotalSGST = "NA";
        model.TotalCess = "NA";
        model.TotalTax = "NA";
      }
      else
      {
        // Same count as above, but rows whose ActionFlag is "R" or "D" are filtered out first.
        model.NoOfRecords = gstr1?.DocIssued
          ?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.FromSerailNo != null || x.ToSerialNo != null))
          .Select(x => new { x.FromSerailNo, x.ToSerialNo, x.DocumentNo, x.TotalNo, x.Cancelled, x.NetIssue })
          .Distinct()
          .Count().ToString() ?? "0";
        model.TotalInvoiceNoteVoucherValue = "NA";
        model.NoOfSupplier = "NA";
        model.TotalTaxableValue = "NA";
        model.TotalIGST = "NA";
        model.TotalCGST = "NA";
        model.TotalSGST = "NA";
        model.TotalCess = "NA";
        model.TotalTax = "NA";
      }


      return model;
    }
  }
}
