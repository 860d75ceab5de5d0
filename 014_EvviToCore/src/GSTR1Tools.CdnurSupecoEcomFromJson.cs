/*
 * Flattens sections of a deserialized Gstr1Json (or Gstr1EInvoiceJson) model into the row
 * collections held by a Gstr1 object. Each public method reads one section and builds a fresh
 * ObservableCollection. It copies header fields onto every row and, where the section has line
 * items, writes one row per item; missing strings become empty and missing numbers become 0. The
 * collection is assigned to the target property even when the source section is absent, so a call
 * replaces whatever that property held before. The methods share no state and each writes its own
 * property, except that the two unregistered-dealer note readers both write
 * CreditDebitsUnRegDealer, so the later call wins. Each returns a count whose unit differs by
 * method: notes, document groups, rows or invoices.
 */
using System;
using System.Linq;
using System.Collections.ObjectModel;
using System.Data.Entity;
using EvviTo;
using EvviTo.JsonModels;

namespace EvviTo.Core
{
    public static partial class GSTR1Tools
    {
        /// <summary>
        /// Reads jGSTR1.cdnur into Gstr1.CreditDebitUnRegistredDealer rows and returns the number
        /// of notes read, not the number of rows. A note without an itms list gives one header-only
        /// row; a note with items gives one row per item, each repeating the note header. Example:
        /// two notes, the first with itms null and the second with three items, yield four rows and
        /// a return value of 2.
        /// </summary>
        public static int ExtractCDNURFromJSon(Gstr1Json jGSTR1, Gstr1 gstr1)
        {
            // Counts source notes; it is incremented once per note after that note's rows are
            // added, whatever number of rows it produced.
            int iRetVal = 0;
            // Built fresh on each call and assigned to gstr1 at the end, so earlier contents of
            // gstr1.CreditDebitsUnRegDealer are dropped rather than merged.
            ObservableCollection<Gstr1.CreditDebitUnRegistredDealer> objCreditDebitsUnregDealer = new ObservableCollection<Gstr1.CreditDebitUnRegistredDealer>();
            // The null-conditional makes a null cdnur list compare false, so a missing section and
            // an empty one both leave the collection empty and return 0.
            if (jGSTR1.cdnur?.Count > 0)
            {
                // Rows are appended in source order, note by note, with item rows following the
                // order of that note's itms list.
                foreach (var objCDNUR in jGSTR1.cdnur)
                {
                    // Only a null itms list takes the header-only branch; an empty but non-null
                    // list enters the else branch, adds no rows, yet still counts toward the
                    // return value.
                    if (objCDNUR.itms == null)
                    {
                        // Header-only row: LineNo and the tax detail fields are not set here and
                        // keep the row type's defaults.
                        Gstr1.CreditDebitUnRegistredDealer objCredDeb = new Gstr1.CreditDebitUnRegistredDealer();
                        // Each string field falls back to an empty string when absent, so rows
                        // never carry null text for these fields.
                        objCredDeb.ActionFlag = ((objCDNUR?.flag != null) ? objCDNUR.flag : "");
                        objCredDeb.CheckSum = ((objCDNUR?.chksum != null) ? objCDNUR.chksum : "");
                        objCredDeb.Type = ((objCDNUR?.typ != null) ? objCDNUR.typ : "");
                        objCredDeb.NoteType = ((objCDNUR?.ntty != null) ? objCDNUR.ntty : "");
                        objCredDeb.NoteNum = ((objCDNUR?.nt_num != null) ? objCDNUR.nt_num : "");
                        // DateTime.MinValue marks a date the JSON did not supply; in that case
                        // NoteDate is not assigned and keeps the row type's default rather than
                        // being set to MinValue.
                        if (objCDNUR.nt_dt != DateTime.MinValue)
                        {
                            objCredDeb.NoteDate = objCDNUR.nt_dt;
                        }
                        objCredDeb.PreGSTRegime = ((objCDNUR?.p_gst != null) ? objCDNUR.p_gst : "");
                        objCredDeb.PlaceOfSupply = ((objCDNUR?.pos != null) ? objCDNUR.pos : "");
                        objCredDeb.DelinkFlag = ((objCDNUR?.d_flag != null) ? objCDNUR.d_flag : "");
                        objCredDeb.OrginalInvoiceNum = ((objCDNUR?.inum != null) ? objCDNUR.inum : "");
                        if (objCDNUR.idt != DateTime.MinValue)
                        {
                            objCredDeb.OrginalInvoiceDate = objCDNUR.idt;
                        }
                        // Numeric fields fall back to 0 when the source value is null.
                        objCredDeb.TotalNoteValue = ((objCDNUR?.val != null) ? objCDNUR.val : 0);
                        objCredDeb.DifferentialPercent = ((objCDNUR?.diff_percent != null) ? objCDNUR.diff_percent : 0);
                        objCredDeb.InvoiceSourceType = ((objCDNUR?.srctyp != null) ? objCDNUR.srctyp : "");
                        objCredDeb.IRN = ((objCDNUR?.irn != null) ? objCDNUR.irn : "");
                        if (objCDNUR.irngendate != DateTime.MinValue)
                        {
                            objCredDeb.IrnGenDate = objCDNUR.irngendate;
                        }

                        objCreditDebitsUnregDealer.Add(objCredDeb);
                    }
                    else
                    {
                        // Every item row copies the full note header, so a header field added to
                        // one branch has to be added to the other to keep both row shapes alike.
                        foreach (var objItm in objCDNUR.itms)
                        {
                            Gstr1.CreditDebitUnRegistredDealer objCredDeb = new Gstr1.CreditDebitUnRegistredDealer();
                            // LineNo comes from the item's num and is 0 when num is absent; the
                            // remaining item-level values are the tax details below.
                            objCredDeb.LineNo = ((objItm?.num != null) ? objItm.num : 0);
                            objCredDeb.ActionFlag = ((objCDNUR?.flag != null) ? objCDNUR.flag : "");
                            objCredDeb.CheckSum = ((objCDNUR?.chksum != null) ? objCDNUR.chksum : "");
                            objCredDeb.Type = ((objCDNUR?.typ != null) ? objCDNUR.typ : "");
                            objCredDeb.NoteType = ((objCDNUR?.ntty != null) ? objCDNUR.ntty : "");
                            objCredDeb.NoteNum = ((objCDNUR?.nt_num != null) ? objCDNUR.nt_num : "");
                            if (objCDNUR.nt_dt != DateTime.MinValue)
                            {
                                objCredDeb.NoteDate = objCDNUR.nt_dt;
                            }
                            objCredDeb.PreGSTRegime = ((objCDNUR?.p_gst != null) ? objCDNUR.p_gst : "");
                            objCredDeb.PlaceOfSupply = ((objCDNUR?.pos != null) ? objCDNUR.pos : "");
                            objCredDeb.DelinkFlag = ((objCDNUR?.d_flag != null) ? objCDNUR.d_flag : "");
                            objCredDeb.OrginalInvoiceNum = ((objCDNUR?.inum != null) ? objCDNUR.inum : "");
                            if (objCDNUR.idt != DateTime.MinValue)
                            {
                                objCredDeb.OrginalInvoiceDate = objCDNUR.idt;
                            }
                            objCredDeb.TotalNoteValue = ((objCDNUR?.val != null) ? objCDNUR.val : 0);
                            objCredDeb.DifferentialPercent = ((objCDNUR?.diff_percent != null) ? objCDNUR.diff_percent : 0);
                            {
                                // When an item has no itm_det the row is still added, with Rate,
                                // TaxableValue, IGSTAmt and InvCessAmt left at their defaults; the
                                // e-commerce readers further down drop such items instead.
                                if (objItm.itm_det != null)
                                {
                                    objCredDeb.Rate = ((objItm.itm_det?.rt != null) ? objItm.itm_det.rt : 0);
                                    objCredDeb.TaxableValue = ((objItm.itm_det?.txval != null) ? objItm.itm_det.txval : 0);
                                    objCredDeb.IGSTAmt = ((objItm.itm_det?.iamt != null) ? objItm.itm_det.iamt : 0);
                                    objCredDeb.InvCessAmt = ((objItm.itm_det?.csamt != null) ? objItm.itm_det.csamt : 0);
                                }
                            }
                            // Source type, IRN and IRN date are set after the tax details but hold
                            // the same note-level values as in the header-only branch.
                            objCredDeb.InvoiceSourceType = ((objCDNUR?.srctyp != null) ? objCDNUR.srctyp : "");
                            objCredDeb.IRN = ((objCDNUR?.irn != null) ? objCDNUR.irn : "");
                            if (objCDNUR.irngendate != DateTime.MinValue)
                            {
                                objCredDeb.IrnGenDate = objCDNUR.irngendate;
                            }
                            objCreditDebitsUnregDealer.Add(objCredDeb);
                        }
                    }

                    iRetVal = iRetVal + 1;
                }
            }

            gstr1.CreditDebitsUnRegDealer = objCreditDebitsUnregDealer;
            return iRetVal;
        }

        /// <summary>
        /// Counterpart of the cdnur reader for the e-invoice JSON model, writing the same
        /// gstr1.CreditDebitsUnRegDealer property, so whichever of the two runs last decides its
        /// contents. Dates arrive as strings and are parsed here, and rows carry auto-draft fields;
        /// ActionFlag, PreGSTRegime, DelinkFlag, the original invoice number and date, and
        /// DifferentialPercent are never set and stay at their defaults. The return value counts
        /// notes as in ExtractCDNURFromJSon.
        /// </summary>
        public static int ExtractCDNUREInvoiceFromJSon(Gstr1EInvoiceJson jGSTR1, Gstr1 gstr1)
        {
            int iRetVal = 0;
            // The format pattern below is fixed, but the culture still supplies the calendar
            // ParseExact uses, so the parsed year follows the current culture's calendar.
            System.Globalization.CultureInfo cultureInfo = System.Globalization.CultureInfo.CurrentCulture;
            ObservableCollection<Gstr1.CreditDebitUnRegistredDealer> objCreditDebitsUnregDealer = new ObservableCollection<Gstr1.CreditDebitUnRegistredDealer>();
            if (jGSTR1.cdnur?.Count > 0)
            {
                foreach (var objCDNUR in jGSTR1.cdnur)
                {
                    // Same split as the other reader: a null itms list gives one header-only row,
                    // otherwise one row per item, and an empty list gives none.
                    if (objCDNUR.itms == null)
                    {
                        Gstr1.CreditDebitUnRegistredDealer objCredDeb = new Gstr1.CreditDebitUnRegistredDealer();
                        objCredDeb.CheckSum = ((objCDNUR?.chksum != null) ? objCDNUR.chksum : "");
                        objCredDeb.Type = ((objCDNUR?.typ != null) ? objCDNUR.typ : "");
                        objCredDeb.NoteType = ((objCDNUR?.ntty != null) ? objCDNUR.ntty : "");
                        objCredDeb.NoteNum = ((objCDNUR?.nt_num != null) ? objCDNUR.nt_num : "");
                        // A date string is parsed only when it is non-empty and not the literal
                        // text "null"; otherwise NoteDate is left unassigned.
                        if (objCDNUR.nt_dt != null && !string.IsNullOrEmpty(objCDNUR.nt_dt) && objCDNUR.nt_dt != "null")
                        {
                            // ParseExact accepts only two-digit day, two-digit month and
                            // four-digit year joined by hyphens; any other text throws
                            // FormatException, which leaves the method before gstr1 is assigned,
                            // so the property keeps its previous value.
                            objCredDeb.NoteDate = DateTime.ParseExact(objCDNUR.nt_dt, "dd-MM-yyyy", cultureInfo);
                        }
                        objCredDeb.PlaceOfSupply = ((objCDNUR?.pos != null) ? objCDNUR.pos : "");
                        objCredDeb.TotalNoteValue = ((objCDNUR?.val != null) ? objCDNUR.val : 0);
                        objCredDeb.InvoiceSourceType = ((objCDNUR?.srctyp != null) ? objCDNUR.srctyp : "");
                        objCredDeb.IRN = ((objCDNUR?.irn != null) ? objCDNUR.irn : "");
                        // The IRN generation date follows the same rule: skipped when empty or the
                        // text "null", otherwise parsed as dd-MM-yyyy.
                        if (objCDNUR.irngendate != null && !string.IsNullOrEmpty(objCDNUR.irngendate) && objCDNUR.irngendate != "null")
                        {
                            objCredDeb.IrnGenDate = DateTime.ParseExact(objCDNUR.irngendate, "dd-MM-yyyy",cultureInfo);
                        }
                        // Auto-draft fields exist only in the e-invoice model and are copied as
                        // plain strings, with no date parsing even for the drafted date.
                        objCredDeb.AutoDraftedDate = ((objCDNUR?.autodftdt != null) ? objCDNUR.autodftdt : "");
                        objCredDeb.AutoDraftStatus = ((objCDNUR?.autodft != null) ? objCDNUR.autodft : "");

                        objCreditDebitsUnregDealer.Add(objCredDeb);
                    }
                    else
                    {
                        // Item rows repeat the note header, including the parsed dates, for every
                        // item in the list.
                        foreach (var objItm in objCDNUR.itms)
                        {
                            Gstr1.CreditDebitUnRegistredDealer objCredDeb = new Gstr1.CreditDebitUnRegistredDealer();
                            objCredDeb.LineNo = ((objItm?.num != null) ? objItm.num : 0);
                            objCredDeb.CheckSum = ((objCDNUR?.chksum != null) ? objCDNUR.chksum : "");
                            objCredDeb.Type = ((objCDNUR?.typ != null) ? objCDNUR.typ : "");
                            objCredDeb.NoteType = ((objCDNUR?.ntty != null) ? objCDNUR.ntty : "");
                            objCredDeb.NoteNum = ((objCDNUR?.nt_num != null) ? objCDNUR.nt_num : "");
                            if (objCDNUR.nt_dt != null && !string.IsNullOrEmpty(objCDNUR.nt_dt) && objCDNUR.nt_dt != "null")
                            {
                                objCredDeb.NoteDate = DateTime.ParseExact(objCDNUR.nt_dt, "dd-MM-yyyy", cultureInfo);
                            }
                            objCredDeb.PlaceOfSupply = ((objCDNUR?.pos != null) ? objCDNUR.pos : "");
                            objCredDeb.TotalNoteValue = ((objCDNUR?.val != null) ? objCDNUR.val : 0);
                            {
                                // An item without itm_det still yields a row, with its tax fields
                                // left at defaults.
                                if (objItm.itm_det != null)
                                {
                                    objCredDeb.Rate = ((objItm.itm_det?.rt != null) ? objItm.itm_det.rt : 0);
                                    objCredDeb.TaxableValue = ((objItm.itm_det?.txval != null) ? objItm.itm_det.txval : 0);
                                    objCredDeb.IGSTAmt = ((objItm.itm_det?.iamt != null) ? objItm.itm_det.iamt : 0);
                                    objCredDeb.InvCessAmt = ((objItm.itm_det?.csamt != null) ? objItm.itm_det.csamt : 0);
                                }
                            }
                            objCredDeb.InvoiceSourceType = ((objCDNUR?.srctyp != null) ? objCDNUR.srctyp : "");
                            objCredDeb.IRN = ((objCDNUR?.irn != null) ? objCDNUR.irn : "");
                            if (objCDNUR.irngendate != null && !string.IsNullOrEmpty(objCDNUR.irngendate) && objCDNUR.irngendate != "null")
                            {
                                objCredDeb.IrnGenDate = DateTime.ParseExact(objCDNUR.irngendate, "dd-MM-yyyy", cultureInfo);
                            }
                            objCredDeb.AutoDraftedDate = ((objCDNUR?.autodftdt != null) ? objCDNUR.autodftdt : "");
                            objCredDeb.AutoDraftStatus = ((objCDNUR?.autodft != null) ? objCDNUR.autodft : "");

                            objCreditDebitsUnregDealer.Add(objCredDeb);
                        }
                    }

                    // One increment per note, regardless of how many item rows it produced.
                    iRetVal = iRetVal + 1;
                }
            }

            // Replaces any collection a previous call of either cdnur reader stored.
            gstr1.CreditDebitsUnRegDealer = objCreditDebitsUnregDealer;
            return iRetVal;
        }

        // for CDNURA (Credit Debit Note for Unregistered Dealer Amendment)
        public static int ExtractCDNURAFromJSon(Gstr1Json jGSTR1, Gstr1 gstr1)
        {
            // Reads the amendment list the same way as ExtractCDNURFromJSon but into
            // CreditDebitUnRegistredDealerAmedment rows, adding the original note number and date
            // and copying no source type, IRN or IRN date. The return value counts amendment
            // notes, one per entry of cdnura.
            int iRetVal = 0;
            ObservableCollection<Gstr1.CreditDebitUnRegistredDealerAmedment> objCreditDebitsUnregDealer = new ObservableCollection<Gstr1.CreditDebitUnRegistredDealerAmedment>();
            if (jGSTR1.cdnura?.Count > 0)
            {
                foreach (var objCDNUR in jGSTR1.cdnura)
                {
                    // A null itms list gives one header-only row; a non-null list, even an empty
                    // one, goes to the per-item branch.
                    if (objCDNUR.itms == null)
                    {
                        Gstr1.CreditDebitUnRegistredDealerAmedment objCredDeb = new Gstr1.CreditDebitUnRegistredDealerAmedment();
                        objCredDeb.ActionFlag = ((objCDNUR?.flag != null) ? objCDNUR.flag : "");
                        objCredDeb.CheckSum = ((objCDNUR?.chksum != null) ? objCDNUR.chksum : "");
                        objCredDeb.Type = ((objCDNUR?.typ != null) ? objCDNUR.typ : "");
                        objCredDeb.NoteType = ((objCDNUR?.ntty != null) ? objCDNUR.ntty : "");
                        // The original note number and date are copied alongside the current note
                        // number and date; the date again treats DateTime.MinValue as absent.
                        objCredDeb.OriginalNoteNum = ((objCDNUR?.ont_num != null) ? objCDNUR.ont_num : "");
                        if (objCDNUR.ont_dt != DateTime.MinValue)
                        {
                            objCredDeb.OriginalNoteDate = objCDNUR.ont_dt;
                        }
                        objCredDeb.NoteNum = ((objCDNUR?.nt_num != null) ? objCDNUR.nt_num : "");
                        if (objCDNUR.nt_dt != DateTime.MinValue)
                        {
                            objCredDeb.NoteDate = objCDNUR.nt_dt;
                        }
                        objCredDeb.PreGSTRegime = ((objCDNUR?.p_gst != null) ? objCDNUR.p_gst : "");
                        objCredDeb.PlaceOfSupply = ((objCDNUR?.pos != null) ? objCDNUR.pos : "");
                        objCredDeb.DelinkFlag = ((objCDNUR?.d_flag != null) ? objCDNUR.d_flag : "");
                        objCredDeb.OrginalInvoiceNum = ((objCDNUR?.inum != null) ? objCDNUR.inum : "");
                        if (objCDNUR.idt != DateTime.MinValue)
                        {
                            objCredDeb.OrginalInvoiceDate = objCDNUR.idt;
                        }
                        objCredDeb.TotalNoteValue = ((objCDNUR?.val != null) ? objCDNUR.val : 0);
                        objCredDeb.DifferentialPercent = ((objCDNUR?.diff_percent != null) ? objCDNUR.diff_percent : 0);

                        objCreditDebitsUnregDealer.Add(objCredDeb);
                    }
                    else
                    {
                        foreach (var objItm in objCDNUR.itms)
                        {
                            Gstr1.CreditDebitUnRegistredDealerAmedment objCredDeb = new Gstr1.CreditDebitUnRegistredDealerAmedment();
                            objCredDeb.LineNo = ((objItm?.num != null) ? objItm.num : 0);
                            objCredDeb.ActionFlag = ((objCDNUR?.flag != null) ? objCDNUR.flag : "");
                            objCredDeb.CheckSum = ((objCDNUR?.chksum != null) ? objCDNUR.chksum : "");
                            objCredDeb.Type = ((objCDNUR?.typ != null) ? objCDNUR.typ : "");
                            // Field order differs from the header-only branch, but the same
                            // note-level values are copied.
                            objCredDeb.OriginalNoteNum = ((objCDNUR?.ont_num != null) ? objCDNUR.ont_num : "");
                            if (objCDNUR.ont_dt != DateTime.MinValue)
                            {
                                objCredDeb.OriginalNoteDate = objCDNUR.ont_dt;
                            }
                            objCredDeb.NoteType = ((objCDNUR?.ntty != null) ? objCDNUR.ntty : "");
                            objCredDeb.NoteNum = ((objCDNUR?.nt_num != null) ? objCDNUR.nt_num : "");
                            if (objCDNUR.nt_dt != DateTime.MinValue)
                            {
                                objCredDeb.NoteDate = objCDNUR.nt_dt;
                            }
                            objCredDeb.PreGSTRegime = ((objCDNUR?.p_gst != null) ? objCDNUR.p_gst : "");
                            objCredDeb.PlaceOfSupply = ((objCDNUR?.pos != null) ? objCDNUR.pos : "");
                            objCredDeb.DelinkFlag = ((objCDNUR?.d_flag != null) ? objCDNUR.d_flag : "");
                            objCredDeb.OrginalInvoiceNum = ((objCDNUR?.inum != null) ? objCDNUR.inum : "");
                            if (objCDNUR.idt != DateTime.MinValue)
                            {
                                objCredDeb.OrginalInvoiceDate = objCDNUR.idt;
                            }
                            objCredDeb.TotalNoteValue = ((objCDNUR?.val != null) ? objCDNUR.val : 0);
                            objCredDeb.DifferentialPercent = ((objCDNUR?.diff_percent != null) ? objCDNUR.diff_percent : 0);
                            {
                                // Rows are kept even when itm_det is missing, as in the
                                // non-amendment reader.
                                if (objItm.itm_det != null)
                                {
                                    objCredDeb.Rate = ((objItm.itm_det?.rt != null) ? objItm.itm_det.rt : 0);
                                    objCredDeb.TaxableValue = ((objItm.itm_det?.txval != null) ? objItm.itm_det.txval : 0);
                                    objCredDeb.IGSTAmt = ((objItm.itm_det?.iamt != null) ? objItm.itm_det.iamt : 0);
                                    objCredDeb.InvCessAmt = ((objItm.itm_det?.csamt != null) ? objItm.itm_det.csamt : 0);
                                }
                            }
                            objCreditDebitsUnregDealer.Add(objCredDeb);
                        }
                    }

                    iRetVal = iRetVal + 1;
                }
            }

            // Assigned even when cdnura is absent, leaving an empty collection.
            gstr1.CreditDebitsUnRegDealerAmedment = objCreditDebitsUnregDealer;
            return iRetVal;
        }

        /// <summary>
        /// Flattens doc_issue into one DocumentIssued row per docs entry of each doc_det group and
        /// returns the number of groups. The section-level flag and checksum are copied onto every
        /// row. Example: two doc_det groups holding three and one docs entries give four rows and a
        /// return value of 2.
        /// </summary>
        public static int ExtractDocIssuedFromJSon(Gstr1Json jGSTR1, Gstr1 gstr1)
        {
            int iRetVal = 0;
            ObservableCollection<Gstr1.DocumentIssued> objDocumentsIssued = new ObservableCollection<Gstr1.DocumentIssued>();
            // Only doc_issue itself is null-checked; doc_det and each group's docs must be
            // non-null, because foreach over a null collection throws NullReferenceException and
            // gstr1.DocIssued is then left unchanged.
            if (jGSTR1.doc_issue != null)
            {
                var objDocIssue = jGSTR1.doc_issue;
                {
                    // Groups are walked first, then each group's entries, so rows come out grouped
                    // by doc_det in source order.
                    foreach (var item in objDocIssue.doc_det)
                    {
                        foreach (var objDoc in item.docs)
                        {
                            Gstr1.DocumentIssued objDocIssued = new Gstr1.DocumentIssued();
                            objDocIssued.ActionFlag = ((objDocIssue?.flag != null) ? objDocIssue.flag : "");
                            objDocIssued.CheckSum = ((objDocIssue?.chksum != null) ? objDocIssue.chksum : "");
                            // DocumentNo comes from the group and SerialNo from the entry, so all
                            // rows of one group share DocumentNo.
                            objDocIssued.DocumentNo = ((item?.doc_num != null) ? item.doc_num : 0);
                            objDocIssued.SerialNo = ((objDoc?.num != null) ? objDoc.num : 0);
                            // From and to serial numbers are kept as strings, while the totals
                            // below are numbers defaulting to 0.
                            objDocIssued.FromSerailNo = ((objDoc?.from != null) ? objDoc.from : "");
                            objDocIssued.ToSerialNo = ((objDoc?.to != null) ? objDoc.to : "");
                            objDocIssued.TotalNo = ((objDoc?.totnum != null) ? objDoc.totnum : 0);
                            objDocIssued.NetIssue = ((objDoc?.net_issue != null) ? objDoc.net_issue : 0);
                            objDocIssued.Cancelled = ((objDoc?.cancel != null) ? objDoc.cancel : 0);

                            objDocumentsIssued.Add(objDocIssued);
                        }

                        // Counted per group after all its entries; a group with an empty docs list
                        // still counts.
                        iRetVal = iRetVal + 1;
                    }
                }
            }

            // Assigned unconditionally, so an absent doc_issue leaves an empty collection.
            gstr1.DocIssued = objDocumentsIssued;
            return iRetVal;
        }

        /// <summary>
        /// Copies supeco.paytx entries one-to-one into DBSupEcoSec9Of5Detail rows and returns the
        /// row count. A missing supeco, a null paytx and an empty paytx all give an empty
        /// collection and 0. Example: three paytx entries give three rows and return 3.
        /// </summary>
        public static int ExtractSupecoSec9Of5FromJSon(Gstr1Json jGSTR1, Gstr1 gstr1)
        {
            int iRetVal = 0;
            ObservableCollection<Gstr1.DBSupEcoSec9Of5Detail> objDBReq = new ObservableCollection<Gstr1.DBSupEcoSec9Of5Detail>();
            if (jGSTR1.supeco != null)
            {
                if (jGSTR1.supeco.paytx != null)
                {
                    if(jGSTR1.supeco.paytx?.Count>0)
                    {
                        foreach (var objInv in jGSTR1.supeco.paytx)
                        {
                            Gstr1.DBSupEcoSec9Of5Detail objDB = new Gstr1.DBSupEcoSec9Of5Detail();
                            objDB.ETIN = ((objInv?.etin != null) ? objInv.etin : "");
                            objDB.ActionFlag = ((objInv?.flag != null) ? objInv.flag : "");
                            objDB.SupplierVal = ((objInv?.suppval != null) ? objInv.suppval : 0);
                            objDB.IGSTAmt = ((objInv?.igst != null) ? objInv.igst : 0);
                            objDB.CGSTAmt = ((objInv?.cgst != null) ? objInv.cgst : 0);
                            objDB.SGSTAmt = ((objInv?.sgst != null) ? objInv.sgst : 0);
                            objDB.InvCessAmt = ((objInv?.cess != null) ? objInv.cess : 0);

                            objDBReq.Add(objDB);
                            // Unlike the note readers, the count here rises once per row added.
                            iRetVal = iRetVal + 1;
                        }
                    }
                }
            }

            // Assigned even when nothing was read, replacing the earlier collection.
            gstr1.SupEcoSec9Of5Detail = objDBReq;
            return iRetVal;
        }

        /// <summary>
        /// Same mapping as the paytx reader but from supeco.clttx into DBSupEcoSec52Detail rows;
        /// the return value is the number of rows, 0 when supeco or clttx is missing or empty.
        /// </summary>
        public static int ExtractSupecoSec52FromJSon(Gstr1Json jGSTR1, Gstr1 gstr1)
        {
            int iRetVal = 0;
            ObservableCollection<Gstr1.DBSupEcoSec52Detail> objDBReq = new ObservableCollection<Gstr1.DBSupEcoSec52Detail>();
            if (jGSTR1.supeco != null)
            {
                if (jGSTR1.supeco.clttx != null)
                {
                    if (jGSTR1.supeco.clttx?.Count > 0)
                    {
                        foreach (var objInv in jGSTR1.supeco.clttx)
                        {
                            Gstr1.DBSupEcoSec52Detail objDB = new Gstr1.DBSupEcoSec52Detail();
                            objDB.ETIN = ((objInv?.etin != null) ? objInv.etin : "");
                            objDB.ActionFlag = ((objInv?.flag != null) ? objInv.flag : "");
                            objDB.SupplierVal = ((objInv?.suppval != null) ? objInv.suppval : 0);
                            objDB.IGSTAmt = ((objInv?.igst != null) ? objInv.igst : 0);
                            objDB.CGSTAmt = ((objInv?.cgst != null) ? objInv.cgst : 0);
                            objDB.SGSTAmt = ((objInv?.sgst != null) ? objInv.sgst : 0);
                            objDB.InvCessAmt = ((objInv?.cess != null) ? objInv.cess : 0);

                            objDBReq.Add(objDB);
                            iRetVal = iRetVal + 1;
                        }
                    }
                }
            }

            gstr1.SupEcoSec52Detail = objDBReq;
            return iRetVal;
        }

        /// <summary>
        /// Reads the amendment list supecoa.paytxa into DBSupEcoASec9Of5Detail rows, one per entry,
        /// and returns the row count. Each row also carries the original ETIN and original month.
        /// </summary>
        public static int ExtractSupecoASec9Of5FromJSon(Gstr1Json jGSTR1, Gstr1 gstr1)
        {
            int iRetVal = 0;
            ObservableCollection<Gstr1.DBSupEcoASec9Of5Detail> objDBReq = new ObservableCollection<Gstr1.DBSupEcoASec9Of5Detail>();
            if (jGSTR1.supecoa != null)
            {
                if (jGSTR1.supecoa.paytxa != null)
                {
                    if (jGSTR1.supecoa.paytxa?.Count > 0)
                    {
                        foreach (var objInv in jGSTR1.supecoa.paytxa)
                        {
                            Gstr1.DBSupEcoASec9Of5Detail objDB = new Gstr1.DBSupEcoASec9Of5Detail();
                            objDB.ETIN = ((objInv?.etin != null) ? objInv.etin : "");
                            // Original ETIN and month are strings; an absent value becomes empty,
                            // not null.
                            objDB.OrginalEtin = ((objInv?.oetin != null) ? objInv.oetin : "");
                            objDB.OrginalMonth = ((objInv?.omon != null) ? objInv.omon : "");
                            objDB.ActionFlag = ((objInv?.flag != null) ? objInv.flag : "");
                            objDB.SupplierVal = ((objInv?.suppval != null) ? objInv.suppval : 0);
                            objDB.IGSTAmt = ((objInv?.igst != null) ? objInv.igst : 0);
                            objDB.CGSTAmt = ((objInv?.cgst != null) ? objInv.cgst : 0);
                            objDB.SGSTAmt = ((objInv?.sgst != null) ? objInv.sgst : 0);
                            objDB.InvCessAmt = ((objInv?.cess != null) ? objInv.cess : 0);

                            objDBReq.Add(objDB);
                            iRetVal = iRetVal + 1;
                        }
                    }
                }
            }

            gstr1.SupEcoASec9Of5Detail = objDBReq;
            return iRetVal;
        }

        /// <summary>
        /// Counterpart for supecoa.clttxa into DBSupEcoASec52Detail rows, with the same original
        /// ETIN and month fields; returns the row count.
        /// </summary>
        public static int ExtractSupecoASec52FromJSon(Gstr1Json jGSTR1, Gstr1 gstr1)
        {
            int iRetVal = 0;
            ObservableCollection<Gstr1.DBSupEcoASec52Detail> objDBReq = new ObservableCollection<Gstr1.DBSupEcoASec52Detail>();
            if (jGSTR1.supecoa != null)
            {
                if (jGSTR1.supecoa.clttxa != null)
                {
                    if (jGSTR1.supecoa.clttxa?.Count > 0)
                    {
                        foreach (var objInv in jGSTR1.supecoa.clttxa)
                        {
                            Gstr1.DBSupEcoASec52Detail objDB = new Gstr1.DBSupEcoASec52Detail();
                            objDB.ETIN = ((objInv?.etin != null) ? objInv.etin : "");
                            objDB.OrginalEtin = ((objInv?.oetin != null) ? objInv.oetin : "");
                            objDB.OrginalMonth = ((objInv?.omon != null) ? objInv.omon : "");
                            objDB.ActionFlag = ((objInv?.flag != null) ? objInv.flag : "");
                            objDB.SupplierVal = ((objInv?.suppval != null) ? objInv.suppval : 0);
                            objDB.IGSTAmt = ((objInv?.igst != null) ? objInv.igst : 0);
                            objDB.CGSTAmt = ((objInv?.cgst != null) ? objInv.cgst : 0);
                            objDB.SGSTAmt = ((objInv?.sgst != null) ? objInv.sgst : 0);
                            objDB.InvCessAmt = ((objInv?.cess != null) ? objInv.cess : 0);

                            objDBReq.Add(objDB);
                            iRetVal = iRetVal + 1;
                        }
                    }
                }
            }

            gstr1.SupEcoASec52Detail = objDBReq;
            return iRetVal;
        }

        /// <summary>
        /// Flattens ecom.b2b headers, their invoices and each invoice's items into DBEcomB2bDetail
        /// rows and returns the number of invoices read. RTIN and STIN come from the header,
        /// invoice fields from the invoice, and SrNo and tax amounts from the item. Example: one
        /// header with two invoices, the first with two items that both have itm_det and the second
        /// with itms null, gives three rows and returns 2.
        /// </summary>
        public static int ExtractEcomB2BFromJSon(Gstr1Json jGSTR1, Gstr1 gstr1)
        {
            int iRetVal = 0;
            ObservableCollection<Gstr1.DBEcomB2bDetail> objEcomB2b = new ObservableCollection<Gstr1.DBEcomB2bDetail>();
            // Both ecom and ecom.b2b must be present; otherwise the collection stays empty and 0
            // is returned.
            if (jGSTR1.ecom != null && jGSTR1.ecom.b2b != null)
            {
                if (jGSTR1.ecom.b2b?.Count > 0)
                {
                    foreach (var objReqHeader in jGSTR1.ecom.b2b)
                    {
                        // Each header's inv list must be non-null, since it is enumerated without
                        // a check.
                        foreach (var objInv in objReqHeader.inv)
                        {
                            // A null itms list gives one invoice-level row with no SrNo or tax
                            // values; a non-null list gives one row per item that has details.
                            if (objInv.itms == null)
                            {
                                Gstr1.DBEcomB2bDetail objDB = new Gstr1.DBEcomB2bDetail();
                                objDB.RTIN = ((objReqHeader?.rtin != null) ? objReqHeader.rtin : "");
                                objDB.STIN = ((objReqHeader?.stin != null) ? objReqHeader.stin : "");
                                objDB.ActionFlag = ((objInv?.flag != null) ? objInv.flag : "");
                                objDB.SupplierInvoiceVal = ((objInv?.val != null) ? objInv.val : 0);
                                objDB.InvoiceType = ((objInv?.inv_typ != null) ? objInv.inv_typ : "");
                                objDB.SupplyType = ((objInv?.sply_ty != null) ? objInv.sply_ty : "");
                                objDB.POS = ((objInv?.pos != null) ? objInv.pos : "");
                                if (objInv.idt != DateTime.MinValue)
                                {
                                    objDB.InvoiceDate = objInv.idt;
                                }
                                objDB.InvNo = ((objInv?.inum != null) ? objInv.inum : "");
                                objDB.Checksum = ((objInv?.chksum != null) ? objInv.chksum : "");

                                objEcomB2b.Add(objDB);
                            }
                            else
                            foreach (var objItm in objInv.itms)
                            {
                                Gstr1.DBEcomB2bDetail objDB = new Gstr1.DBEcomB2bDetail();
                                objDB.RTIN = ((objReqHeader?.rtin != null) ? objReqHeader.rtin : "");
                                objDB.STIN = ((objReqHeader?.stin != null) ? objReqHeader.stin : "");
                                objDB.ActionFlag = ((objInv?.flag != null) ? objInv.flag : "");
                                objDB.SupplierInvoiceVal = ((objInv?.val != null) ? objInv.val : 0);
                                objDB.InvoiceType = ((objInv?.inv_typ != null) ? objInv.inv_typ : "");
                                objDB.SupplyType = ((objInv?.sply_ty != null) ? objInv.sply_ty : "");
                                objDB.POS = ((objInv?.pos != null) ? objInv.pos : "");
                                if (objInv.idt != DateTime.MinValue)
                                {
                                    objDB.InvoiceDate = objInv.idt;
                                }
                                objDB.InvNo = ((objInv?.inum != null) ? objInv.inum : "");
                                objDB.Checksum = ((objInv?.chksum != null) ? objInv.chksum : "");
                                objDB.SrNo = ((objItm?.num != null) ? objItm.num : 0);
                                // Unlike the note readers, an item whose itm_det is null produces
                                // no row at all, because the Add call sits inside this check.
                                if (objItm.itm_det != null)
                                {
                                    objDB.Rate = ((objItm.itm_det?.rt != null) ? objItm.itm_det.rt : 0);
                                    objDB.TaxableValue = ((objItm.itm_det?.txval != null) ? objItm.itm_det.txval : 0);
                                    objDB.IGSTAmt = ((objItm.itm_det?.iamt != null) ? objItm.itm_det.iamt : 0);
                                    objDB.CGSTAmt = ((objItm.itm_det?.camt != null) ? objItm.itm_det.camt : 0);
                                    objDB.SGSTAmt = ((objItm.itm_det?.samt != null) ? objItm.itm_det.samt : 0);
                                    objDB.InvCessAmt = ((objItm.itm_det?.csamt != null) ? objItm.itm_det.csamt : 0);

                                    objEcomB2b.Add(objDB);
                                }
                            }

                            // Sits outside the unbraced else, so it runs once per invoice whether
                            // the invoice went through the header-only branch or the item loop.
                            iRetVal = iRetVal + 1;
                        }
                    }
                }
            }

            // Assigned unconditionally, replacing any earlier EcomB2bDetail collection.
            gstr1.EcomB2bDetail = objEcomB2b;
            return iRetVal;
        }

        /// <summary>
        /// Maps each ecom.b2c entry to one DBEcomB2cDetail row; entries carry rate and tax amounts
        /// directly, with no invoice or item nesting, and the return value is the number of rows.
        /// </summary>
        public static int ExtractEcomB2CFromJSon(Gstr1Json jGSTR1, Gstr1 gstr1)
        {
            int iRetVal = 0;
            ObservableCollection<Gstr1.DBEcomB2cDetail> objEcomB2c = new ObservableCollection<Gstr1.DBEcomB2cDetail>();
            if (jGSTR1.ecom != null && jGSTR1.ecom.b2c != null)
            {
                if (jGSTR1.ecom.b2c?.Count > 0)
                {
                    foreach (var objReqHeader in jGSTR1.ecom.b2c)
                    {
                        // STIN, POS and supply type come straight from the entry; missing numbers
                        // become 0 and missing strings become empty.
                        Gstr1.DBEcomB2cDetail objDB = new Gstr1.DBEcomB2cDetail();
                        objDB.STIN = ((objReqHeader?.stin != null) ? objReqHeader.stin : "");
                        objDB.ActionFlag = ((objReqHeader?.flag != null) ? objReqHeader.flag : "");
                        objDB.POS = ((objReqHeader?.pos != null) ? objReqHeader.pos : "");
                        objDB.SupplyType = ((objReqHeader?.sply_ty != null) ? objReqHeader.sply_ty : "");
                        objDB.Checksum = ((objReqHeader?.chksum != null) ? objReqHeader.chksum : "");
                        objDB.Rate = ((objReqHeader?.rt != null) ? objReqHeader.rt : 0);
                        objDB.TaxableValue = ((objReqHeader?.txval != null) ? objReqHeader.txval : 0);
                        objDB.IGSTAmt = ((objReqHeader?.iamt != null) ? objReqHeader.iamt : 0);
                        objDB.CGSTAmt = ((objReqHeader?.camt != null) ? objReqHeader.camt : 0);
                        objDB.SGSTAmt = ((objReqHeader?.samt != null) ? objReqHeader.samt : 0);
                        objDB.InvCessAmt = ((objReqHeader?.csamt != null) ? objReqHeader.csamt : 0);

                        objEcomB2c.Add(objDB);
                        iRetVal = iRetVal + 1;
                    }
                }
            }

            gstr1.EcomB2cDetail = objEcomB2c;
            return iRetVal;
        }

        /// <summary>
        /// Same shape as the b2b reader for ecom.urp2b, except that rows carry RTIN only and no
        /// STIN; returns the number of invoices read.
        /// </summary>
        public static int ExtractEcomUrp2BFromJSon(Gstr1Json jGSTR1, Gstr1 gstr1)
        {
            int iRetVal = 0;
            ObservableCollection<Gstr1.DBEcomUrpToBDetail> objEcomURP2B = new ObservableCollection<Gstr1.DBEcomUrpToBDetail>();
            if (jGSTR1.ecom != null && jGSTR1.ecom.urp2b != null)
            {
                if (jGSTR1.ecom.urp2b?.Count > 0)
                {
                    foreach (var objReqHeader in jGSTR1.ecom.urp2b)
                    {
                        // inv must be non-null for every header, as it is enumerated without a
                        // check.
                        foreach (var objInv in objReqHeader.inv)
                        {
                            // Null itms gives one invoice-level row; otherwise rows are added only
                            // for items carrying itm_det.
                            if (objInv.itms == null)
                            {
                                Gstr1.DBEcomUrpToBDetail objDB = new Gstr1.DBEcomUrpToBDetail();
                                objDB.RTIN = ((objReqHeader?.rtin != null) ? objReqHeader.rtin : "");
                                objDB.ActionFlag = ((objInv?.flag != null) ? objInv.flag : "");
                                objDB.SupplierInvoiceVal = ((objInv?.val != null) ? objInv.val : 0);
                                objDB.InvoiceType = ((objInv?.inv_typ != null) ? objInv.inv_typ : "");
                                objDB.SupplyType = ((objInv?.sply_ty != null) ? objInv.sply_ty : "");
                                objDB.POS = ((objInv?.pos != null) ? objInv.pos : "");
                                if (objInv.idt != DateTime.MinValue)
                                {
                                    objDB.InvoiceDate = objInv.idt;
                                }
                                objDB.InvNo = ((objInv?.inum != null) ? objInv.inum : "");
                                objDB.Checksum = ((objInv?.chksum != null) ? objInv.chksum : "");

                                objEcomURP2B.Add(objDB);
                            }
                            else
                            foreach (var objItm in objInv.itms)
                            {
                                Gstr1.DBEcomUrpToBDetail objDB = new Gstr1.DBEcomUrpToBDetail();
                                objDB.RTIN = ((objReqHeader?.rtin != null) ? objReqHeader.rtin : "");
                                objDB.ActionFlag = ((objInv?.flag != null) ? objInv.flag : "");
                                objDB.SupplierInvoiceVal = ((objInv?.val != null) ? objInv.val : 0);
                                objDB.InvoiceType = ((objInv?.inv_typ != null) ? objInv.inv_typ : "");
                                objDB.SupplyType = ((objInv?.sply_ty != null) ? objInv.sply_ty : "");
                                objDB.POS = ((objInv?.pos != null) ? objInv.pos : "");
                                if (objInv.idt != DateTime.MinValue)
                                {
                                    objDB.InvoiceDate = objInv.idt;
                                }
                                objDB.InvNo = ((objInv?.inum != null) ? objInv.inum : "");
                                objDB.Checksum = ((objInv?.chksum != null) ? objInv.chksum : "");
                                objDB.SrNo = ((objItm?.num != null) ? objItm.num : 0);
                                // Items without itm_det are dropped, as in the b2b reader.
                                if (objItm.itm_det != null)
                                {
                                    objDB.Rate = ((objItm.itm_det?.rt != null) ? objItm.itm_det.rt : 0);
                                    objDB.TaxableValue = ((objItm.itm_det?.txval != null) ? objItm.itm_det.txval : 0);
                                    objDB.IGSTAmt = ((objItm.itm_det?.iamt != null) ? objItm.itm_det.iamt : 0);
                                    objDB.CGSTAmt = ((objItm.itm_det?.camt != null) ? objItm.itm_det.camt : 0);
                                    objDB.SGSTAmt = ((objItm.itm_det?.samt != null) ? objItm.itm_det.samt : 0);
                                    objDB.InvCessAmt = ((objItm.itm_det?.csamt != null) ? objItm.itm_det.csamt : 0);

                                    objEcomURP2B.Add(objDB);
                                }
                            }

                            // Outside the unbraced else, so each invoice counts once whichever
                            // branch it took.
                            iRetVal = iRetVal + 1;
                        }
                    }
                }
            }

            gstr1.EcomUrpToBDetail = objEcomURP2B;
            return iRetVal;
        }

        /// <summary>
        /// Maps each ecom.urp2c entry to one DBEcomUrpToCDetail row, with neither STIN nor RTIN,
        /// and returns the number of rows.
        /// </summary>
        public static int ExtractEcomUrp2CFromJSon(Gstr1Json jGSTR1, Gstr1 gstr1)
        {
            int iRetVal = 0;
            ObservableCollection<Gstr1.DBEcomUrpToCDetail> objEcomURP2C = new ObservableCollection<Gstr1.DBEcomUrpToCDetail>();
            if (jGSTR1.ecom != null && jGSTR1.ecom.urp2c != null)
            {
                if (jGSTR1.ecom.urp2c?.Count > 0)
                {
                    foreach (var objReqHeader in jGSTR1.ecom.urp2c)
                    {
                        Gstr1.DBEcomUrpToCDetail objDB = new Gstr1.DBEcomUrpToCDetail();
                        objDB.ActionFlag = ((objReqHeader?.flag != null) ? objReqHeader.flag : "");
                        objDB.POS = ((objReqHeader?.pos != null) ? objReqHeader.pos : "");
                        objDB.Checksum = ((objReqHeader?.chksum != null) ? objReqHeader.chksum : "");
                        objDB.Rate = ((objReqHeader?.rt != null) ? objReqHeader.rt : 0);
                        objDB.TaxableValue = ((objReqHeader?.txval != null) ? objReqHeader.txval : 0);
                        objDB.IGSTAmt = ((objReqHeader?.iamt != null) ? objReqHeader.iamt : 0);
                        objDB.CGSTAmt = ((objReqHeader?.camt != null) ? objReqHeader.camt : 0);
                        objDB.SGSTAmt = ((objReqHeader?.samt != null) ? objReqHeader.samt : 0);
                        objDB.InvCessAmt = ((objReqHeader?.csamt != null) ? objReqHeader.csamt : 0);
                        objDB.SupplyType = ((objReqHeader?.sply_ty != null) ? objReqHeader.sply_ty : "");

                        objEcomURP2C.Add(objDB);
                        iRetVal = iRetVal + 1;
                    }
                }
            }

            // Assigned even when urp2c is missing, so the property ends up as an empty collection
            // rather than keeping its earlier value.
            gstr1.EcomUrpToCDetail = objEcomURP2C;
            return iRetVal;
        }
    }
}
