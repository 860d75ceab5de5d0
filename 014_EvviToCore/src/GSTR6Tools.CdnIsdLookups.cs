/*
 * Filters the credit/debit note, amended note, ISD and ISDA lists of a Gstr6 object with LINQ and
 * returns the matches as a new list. The two note lookups try a full field-by-field match first,
 * and if that finds nothing they return every entry for the same CTIN. The ISD and ISDA lookups
 * are single filters keyed on a document list type plus user, state or GSTIN fields. When nothing
 * matches, the result is an empty list, not null.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace EvviTo.Core
{
    public static partial class GSTR6Tools
    {
        /// <summary>
        /// The result alone does not show whether it came from an exact match or from the CTIN
        /// fallback.
        /// </summary>
        public static List<Gstr6.CDN> FindCDNnoteItem(Gstr6 tbl, string cdnCtin, string ctlUploadFlag, string ActionFlag, string Checksum, string NoteType, string NoteNum, DateTime? NoteDate, string Reason, DateTime? InvoiceDate, double? InvoiceValue, string PreGSTRegime, string InvoiceNum)
        {
            var existCDNx = tbl.CreditDebit.Where(delegate(Gstr6.CDN x)
            {
                // Nullable dates and values count as equal when both are null, and InvoiceValue
                // must match exactly as a double. The last term excludes "U", so a call passing
                // ctlUploadFlag "U" never matches here and always falls back.
                return x.CTIN == cdnCtin && x.ctlUploadFlag == ctlUploadFlag && x.ActionFlag == ActionFlag && x.Checksum == Checksum && x.NoteType == NoteType && x.NoteNum == NoteNum && x.NoteDate == NoteDate && x.Reason == Reason && x.InvoiceValue == InvoiceValue && x.PreGSTRegime == PreGSTRegime && x.InvoiceNum == InvoiceNum && x.InvoiceDate == InvoiceDate && x.ctlUploadFlag != "U";
            }).ToList();
            if (existCDNx.Count == 0)
            {
                // For example, a note with an edited Reason fails the test above, and this returns
                // every non-"U" note for that CTIN, which may be several or none.
                existCDNx = tbl.CreditDebit.Where(x => x.CTIN == cdnCtin && x.ctlUploadFlag != "U").ToList();
            }
            return existCDNx;
        }

        /// <summary>
        /// Same exact-then-fallback lookup as FindCDNnoteItem, for amended notes; the CDNA field
        /// ctinOriginal is accepted but not compared.
        /// </summary>
        public static List<Gstr6.CDNA> FindCDNAnoteItem(Gstr6 tbl, string cdnaCtin, string ctlUploadFlag, string ActionFlag, string Checksum, string NoteType, string ctinOriginal, string OriginalNoteNum, DateTime? OriginalNoteDate, string NoteNum, DateTime? NoteDate, string Reason, DateTime? InvoiceDate, double? InvoiceValue, string PreGSTRegime, string InvoiceNum)
        {
            var existCDNAx = tbl.CreditDebitAmedment.Where(delegate(Gstr6.CDNA x)
            {
                // OriginalNoteNum and OriginalNoteDate must also match before the CTIN fallback is
                // used.
                return x.CTIN == cdnaCtin && x.ctlUploadFlag == ctlUploadFlag && x.ActionFlag == ActionFlag && x.Checksum == Checksum && x.NoteType == NoteType && x.OriginalNoteNum == OriginalNoteNum && x.OriginalNoteDate == OriginalNoteDate && x.NoteNum == NoteNum && x.NoteDate == NoteDate && x.Reason == Reason && x.PreGSTRegime == PreGSTRegime && x.InvoiceValue == InvoiceValue && x.InvoiceNum == InvoiceNum && x.InvoiceDate == InvoiceDate && x.ctlUploadFlag != "U";
            }).ToList();
            if (existCDNAx.Count == 0)
            {
                existCDNAx = tbl.CreditDebitAmedment.Where(x => x.CTIN == cdnaCtin && x.ctlUploadFlag != "U").ToList();
            }
            return existCDNAx;
        }
        

        public static List<Gstr6.ISD> FindISDAllTypegrid(Gstr6 tbl, string item)
        {
            List<Gstr6.ISD> existISDx = default(List<Gstr6.ISD>);
            // Calling item.ToString() on a null item throws NullReferenceException.
            existISDx = tbl.Isd.Where(x => x.ctlUploadFlag != "U" && x.DocumentListType == item.ToString()).ToList();
            return existISDx;
        }

        /// <summary>
        /// Unlike FindISDAllTypegrid, this filter and the ones below do not skip entries flagged
        /// "U".
        /// </summary>
        public static List<Gstr6.ISD> FindISDelg(Gstr6 tbl, string item, string TypeofUser, string GSTIN)
        {
            List<Gstr6.ISD> existISDx = default(List<Gstr6.ISD>);
            // A null TypeofUser or GSTIN matches only entries whose field is also null.
            existISDx = tbl.Isd.Where(x => x.DocumentListType == item.ToString() && x.TypeofUser == TypeofUser && x.GSTIN == GSTIN).ToList();
            return existISDx;
        }

        public static List<Gstr6.ISD> ISDePayment(Gstr6 tbl, string item, string TypeofUser, string StateCode)
        {
            List<Gstr6.ISD> existISDx = default(List<Gstr6.ISD>);
            // Works like FindISDelg but is keyed on StateCode instead of GSTIN.
            existISDx = tbl.Isd.Where(x => x.DocumentListType == item.ToString() && x.TypeofUser == TypeofUser && x.StateCode == StateCode).ToList();
            return existISDx;
        }

        public static List<Gstr6.ISDA> FindISDAAllTypegrid(Gstr6 tbl, string item)
        {
            var existISDAx = tbl.Isda.Where(x => x.ctlUploadFlag != "U" && x.DocumentListType == item.ToString()).ToList();
            return existISDAx;
        }

        public static List<Gstr6.ISDA> ISDApayment(Gstr6 tbl, string item, string TypeofUser, string StateCode, string GSTIN, string ReceiverStateCode, string ReceiverGSTIN)
        {
            // The supplier and receiver state codes and GSTINs must all match.
            var existISDAx = tbl.Isda.Where(x => x.DocumentListType == item.ToString() && x.TypeofUser == TypeofUser && x.StateCode == StateCode && x.GSTIN == GSTIN && x.ReceiverStateCode == ReceiverStateCode && x.ReceiverGSTIN == ReceiverGSTIN).ToList();
            return existISDAx;
        }

        public static List<Gstr6.ISDA> FindISDAByStateCodes(Gstr6 tbl, string item, string TypeofUser, string StateCode, string ReceiverStateCode)
        {
            // Both GSTINs are ignored, so one call can return entries for several GSTINs within
            // the same state pair.
            var existISDAx = tbl.Isda.Where(x => x.DocumentListType == item.ToString() && x.TypeofUser == TypeofUser && x.StateCode == StateCode && x.ReceiverStateCode == ReceiverStateCode).ToList();
            return existISDAx;
        }
    }
}
