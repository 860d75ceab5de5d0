/*
 * Converts the invoice and debit-note records in an IMSModel into matching sections of an IMSJson
 * payload, with one method per section: plain B2B invoices, amended B2B invoices, B2B debit notes
 * and amended B2B debit notes. Each method picks records by the request type, copies them field by
 * field with strings trimmed and nulls turned into empty strings or zero, and appends them to its
 * own list under jIMS.invdata. The methods take a running record counter by ref, so calling them
 * in turn with one counter and one MaxPayloadRecords caps the combined size of the payload. Each
 * method sets PayLoadGeneratedFlag to 1 on the model records it places in the payload.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Xml.Serialization;
using EvviTo.JsonModels;
using Newtonsoft.Json;

namespace EvviTo.Core
{
    public static partial class IMSTool
    {

        #region ReviewReconcile - Private Function
        /// <summary>
        /// Fills jIMS.invdata.b2b from Ims.B2BInvs and returns how many entries this call added;
        /// CurrentProcessRecords grows by the same number. For example, with MaxPayloadRecords 100,
        /// CurrentProcessRecords 98 and five eligible invoices, two entries are added, the counter
        /// ends at 100 and the method returns 2.
        /// </summary>
        public static int AssignB2BtoJson(IMSModel Ims, IMSJson jIMS, ref Int32 CurrentProcessRecords, Int32 MaxPayloadRecords)
        {
            // Counts only the entries added by this call, while CurrentProcessRecords also
            // includes what earlier calls added.
            int Records = 0;
            int unprocesserecords = 0;
            // With a null model or no invoices, jIMS is left untouched and 0 is returned.
            if (Ims != null && Ims.B2BInvs?.Count() > 0)
            {
                if (jIMS.invdata == null)
                {
                    jIMS.invdata = new IMSJson.InvoiceData();
                }
                // The b2b list is replaced rather than appended to, so entries from an earlier
                // call on the same jIMS are dropped. If no invoice passes the filter below, the
                // section is an empty list rather than null.
                jIMS.invdata.b2b = new List<IMSJson.InvoiceData.B2BInvDetail>();
                List<IMSModel.B2BInv> objList;
                // A RESET request selects by the previous action, which must be set and allowed.
                // Any other request selects invoices whose current action is set, allowed and
                // different from the previous one, so a record whose action matches its previous
                // action is skipped.
                if (jIMS.reqtyp == "RESET")
                    objList = Ims.B2BInvs.Where(x => !string.IsNullOrEmpty(x.PrevActionFlag) && ActionFlagAllowedList.Contains(x.PrevActionFlag)).ToList();
                else
                    objList = Ims.B2BInvs.Where(x => !string.IsNullOrEmpty(x.ActionFlag) && x.ActionFlag != x.PrevActionFlag && ActionFlagAllowedList.Contains(x.ActionFlag)).ToList();


                if (objList != null)
                {
                    foreach (IMSModel.B2BInv inv in objList)
                    {
                        // The limit is checked before an entry is built, so this call never raises
                        // the counter beyond MaxPayloadRecords. If the counter is already at or
                        // above the limit on entry, nothing is added and 0 is returned. The early
                        // exit returns the same count of added entries as the normal exit.
                        if ((CurrentProcessRecords + 1) > MaxPayloadRecords)
                        {
                            unprocesserecords = Records;
                            return unprocesserecords;
                        }
                        IMSJson.InvoiceData.B2BInvDetail objxdata = new IMSJson.InvoiceData.B2BInvDetail();
                        // Only records that pass the limit check get the flag, so invoices left
                        // out by the cap keep their earlier flag value.
                        inv.PayLoadGeneratedFlag = 1; //Converted in Loop but not saved in db
                        // The action field is filled only for SAVE; for RESET and any other
                        // request type it stays unset.
                        if (jIMS.reqtyp == "SAVE")
                        {
                            objxdata.action = inv?.ActionFlag?.Trim() ?? "";
                        }

                        // Amounts missing on the record become 0 and missing strings become empty.
                        // Strings are trimmed before they go into the payload.
                        objxdata.camt = inv?.CGSTAmt ?? 0;
                        objxdata.cess = inv?.InvCessAmt ?? 0;
                        objxdata.hash = inv?.CheckSum?.Trim() ?? "";
                        objxdata.iamt = inv?.IGSTAmt ?? 0;
                        if (inv != null)
                        {
                            // Without an invoice date, idt keeps whatever default the detail
                            // object gives it.
                            if (inv.InvoiceDate.HasValue)
                            {
                                objxdata.idt = inv.InvoiceDate.Value;
                            }
                        }
                        objxdata.inum = inv?.InvoiceNum?.Trim() ?? "";
                        objxdata.inv_typ = inv?.InvoiceType?.Trim() ?? "";
                        objxdata.ispendactblocked = inv?.IsPendingActionBlocked?.Trim() ?? "";
                        objxdata.pos = inv?.POS?.Trim() ?? "";
                        // A null or empty previous action is sent as "N"; otherwise the trimmed
                        // previous action is sent.
                        if (string.IsNullOrEmpty(inv?.PrevActionFlag))
                        {
                            objxdata.prev_status = "N";
                        }
                        else
                            objxdata.prev_status = inv?.PrevActionFlag?.Trim() ?? "";
                        objxdata.rtnprd = inv?.InvReturnPeriod?.Trim() ?? "";
                        objxdata.samt = inv?.SGSTAmt ?? 0;
                        objxdata.srcfilstatus = inv?.SupplierFilingStatus?.Trim() ?? "";
                        objxdata.srcform = inv?.InvoiceSourceType?.Trim() ?? "";
                        objxdata.stin = inv?.STIN?.Trim() ?? "";
                        objxdata.txval = inv?.TaxableValue ?? 0;
                        objxdata.val = inv?.InvoiceValue ?? 0;
                        objxdata.remarks = inv?.ReasonOrRemark?.Trim() ?? "";
                        jIMS.invdata.b2b.Add(objxdata);
                        // Both counters rise together, so after the loop Records equals this
                        // call's increase in CurrentProcessRecords.
                        CurrentProcessRecords++;
                        Records++;
                    }
                }
            }
            // Reached when every selected invoice fit under the limit, or when the model had no
            // invoices.
            return Records;
        }
        /// <summary>
        /// Fills jIMS.invdata.b2ba from Ims.B2BAInvs, using the same selection rules and the same
        /// shared record limit as AssignB2BtoJson. Returns the number of entries this call added.
        /// </summary>
        public static int AssignB2BAtoJson(IMSModel Ims, IMSJson jIMS, ref Int32 CurrentProcessRecords, Int32 MaxPayloadRecords)
        {
            int Records = 0;
            int unprocesserecords = 0;
            if (Ims != null && Ims.B2BAInvs?.Count() > 0)
            {
                if (jIMS.invdata == null)
                {
                    jIMS.invdata = new IMSJson.InvoiceData();
                }
                // Any earlier b2ba list is discarded, and an empty list remains when no amendment
                // is selected.
                jIMS.invdata.b2ba = new List<IMSJson.InvoiceData.B2BAInvDetail>();
                List<IMSModel.B2BAInv> objList;
                // Selection matches plain invoices: a RESET goes by an allowed previous action,
                // and other requests go by an allowed current action that differs from the
                // previous one.
                if (jIMS.reqtyp == "RESET")
                    objList = Ims.B2BAInvs.Where(x => !string.IsNullOrEmpty(x.PrevActionFlag) && ActionFlagAllowedList.Contains(x.PrevActionFlag)).ToList();
                else
                    objList = Ims.B2BAInvs.Where(x => !string.IsNullOrEmpty(x.ActionFlag) && x.ActionFlag != x.PrevActionFlag && ActionFlagAllowedList.Contains(x.ActionFlag)).ToList();
                if (objList != null)
                {
                    foreach (IMSModel.B2BAInv objx in objList)
                    {
                        // Stops before the entry that would take the shared counter past
                        // MaxPayloadRecords and returns what was added so far.
                        if ((CurrentProcessRecords + 1) > MaxPayloadRecords)
                        {
                            unprocesserecords = Records;
                            return unprocesserecords;
                        }
                        IMSJson.InvoiceData.B2BAInvDetail objxdata = new IMSJson.InvoiceData.B2BAInvDetail();
                        objx.PayLoadGeneratedFlag = 1; //Converted in Loop but not saved in db
                        if (jIMS.reqtyp == "SAVE")
                        {
                            objxdata.action = objx?.ActionFlag?.Trim() ?? "";
                        }
                        objxdata.camt = objx?.CGSTAmt ?? 0;
                        objxdata.cess = objx?.InvCessAmt ?? 0;
                        objxdata.hash = objx?.CheckSum?.Trim() ?? "";
                        objxdata.iamt = objx?.IGSTAmt ?? 0;
                        if (objx != null)
                        {
                            if (objx.InvoiceDate.HasValue)
                                objxdata.idt = objx.InvoiceDate.Value;
                        }
                        // An amendment also carries the original invoice date and number; oidt
                        // keeps its default when OrgInvoiceDate is missing.
                        if (objx != null)
                        {
                            if (objx.OrgInvoiceDate.HasValue)
                                objxdata.oidt = objx.OrgInvoiceDate.Value;
                        }
                        objxdata.inum = objx?.InvoiceNum?.Trim() ?? "";
                        objxdata.oinum = objx?.OrgInvoiceNum?.Trim() ?? "";
                        objxdata.inv_typ = objx?.InvoiceType?.Trim() ?? "";
                        objxdata.ispendactblocked = objx?.IsPendingActionBlocked?.Trim() ?? "";
                        objxdata.pos = objx?.POS?.Trim() ?? "";
                        if (string.IsNullOrEmpty(objx?.PrevActionFlag))
                        {
                            objxdata.prev_status = "N";
                        }
                        else
                            objxdata.prev_status = objx?.PrevActionFlag?.Trim() ?? "";
                        objxdata.rtnprd = objx?.InvReturnPeriod?.Trim() ?? "";
                        objxdata.samt = objx?.SGSTAmt ?? 0;
                        objxdata.srcfilstatus = objx?.SupplierFilingStatus?.Trim() ?? "";
                        objxdata.srcform = objx?.InvoiceSourceType?.Trim() ?? "";
                        objxdata.stin = objx?.STIN?.Trim() ?? "";
                        objxdata.txval = objx?.TaxableValue ?? 0;
                        objxdata.val = objx?.InvoiceValue ?? 0;
                        objxdata.remarks = objx?.ReasonOrRemark?.Trim() ?? "";
                        // Only the amendment sections carry itcRedReq and the four declared tax
                        // amounts, which default to an empty string or 0.
                        objxdata.itcRedReq = objx?.ItcRedRequired?.Trim() ?? "";
                        objxdata.declIgst = objx?.DeclaredIgstAmt ?? 0;
                        objxdata.declCgst = objx?.DeclaredCgstAmt ?? 0;
                        objxdata.declSgst = objx?.DeclaredSgstAmt ?? 0;
                        objxdata.declCess = objx?.DeclaredCessAmt ?? 0;
                        jIMS.invdata.b2ba.Add(objxdata);
                        CurrentProcessRecords++;
                        Records++;
                    }
                }
            }
            return Records;
        }
        /// <summary>
        /// Fills jIMS.invdata.b2bdn from the records in Ims.B2BCDNR whose NoteType is "D" and
        /// returns how many were added. Records of any other note type in that list are not sent by
        /// this method.
        /// </summary>
        public static int AssignB2BDNToJson(IMSModel Ims, IMSJson jIMS, ref Int32 CurrentProcessRecords, Int32 MaxPayloadRecords)
        {
            int Records = 0;
            int unprocesserecords = 0;
            if (Ims != null && Ims.B2BCDNR?.Count() > 0)
            {
                if (jIMS.invdata == null)
                {
                    jIMS.invdata = new IMSJson.InvoiceData();
                }
                // The list is replaced before filtering, so it is empty rather than null when
                // Ims.B2BCDNR holds only other note types or no selectable notes.
                jIMS.invdata.b2bdn = new List<IMSJson.InvoiceData.B2BCdnrDetail>();
                List<IMSModel.B2BCreditDebit> objList;
                // Both branches require NoteType "D" before applying the same action rules used
                // for invoices.
                if (jIMS.reqtyp == "RESET")
                    objList = Ims.B2BCDNR.Where(x => x.NoteType == "D" && !string.IsNullOrEmpty(x.PrevActionFlag) && ActionFlagAllowedList.Contains(x.PrevActionFlag)).ToList();
                else
                    objList = Ims.B2BCDNR.Where(x => x.NoteType == "D" && !string.IsNullOrEmpty(x.ActionFlag) && x.ActionFlag != x.PrevActionFlag && ActionFlagAllowedList.Contains(x.ActionFlag)).ToList();

                if (objList != null)
                {
                    foreach (IMSModel.B2BCreditDebit objx in objList)
                    {
                        // Uses the same counter budget as the invoice sections, so invoices added
                        // earlier with the same counter reduce the room left for debit notes.
                        if ((CurrentProcessRecords + 1) > MaxPayloadRecords)
                        {
                            unprocesserecords = Records;
                            return unprocesserecords;
                        }
                        IMSJson.InvoiceData.B2BCdnrDetail objxdata = new IMSJson.InvoiceData.B2BCdnrDetail();
                        objx.PayLoadGeneratedFlag = 1;//Converted in Loop but not saved in db
                        if (jIMS.reqtyp == "SAVE")
                        {
                            objxdata.action = objx?.ActionFlag?.Trim() ?? "";
                        }
                        objxdata.camt = objx?.CGSTAmt ?? 0;
                        objxdata.cess = objx?.InvCessAmt ?? 0;
                        objxdata.hash = objx?.CheckSum?.Trim() ?? "";
                        objxdata.iamt = objx?.IGSTAmt ?? 0;
                        // Notes send nt_num and nt_dt in place of an invoice number and date;
                        // nt_dt keeps its default when NoteDate is missing.
                        if (objx != null)
                        {
                            if (objx.NoteDate.HasValue)
                                objxdata.nt_dt = objx.NoteDate.Value;
                        }
                        objxdata.nt_num = objx?.NoteNum?.Trim() ?? "";
                        objxdata.inv_typ = objx?.InvoiceType?.Trim() ?? "";
                        objxdata.ispendactblocked = objx?.IsPendingActionBlocked?.Trim() ?? "";
                        objxdata.pos = objx?.POS?.Trim() ?? "";
                        if (string.IsNullOrEmpty(objx?.PrevActionFlag))
                        {
                            objxdata.prev_status = "N";
                        }
                        else
                            objxdata.prev_status = objx?.PrevActionFlag?.Trim() ?? "";
                        objxdata.rtnprd = objx?.InvReturnPeriod?.Trim() ?? "";
                        objxdata.samt = objx?.SGSTAmt ?? 0;
                        objxdata.srcfilstatus = objx?.SupplierFilingStatus?.Trim() ?? "";
                        objxdata.srcform = objx?.InvoiceSourceType?.Trim() ?? "";
                        objxdata.stin = objx?.STIN?.Trim() ?? "";
                        objxdata.txval = objx?.TaxableValue ?? 0;
                        objxdata.val = objx?.InvoiceValue ?? 0;
                        objxdata.remarks = objx?.ReasonOrRemark?.Trim() ?? "";

                        // Entries keep the order of Ims.B2BCDNR among the selected notes, because
                        // the filter preserves order.
                        jIMS.invdata.b2bdn.Add(objxdata);
                        CurrentProcessRecords++;
                        Records++;
                    }
                }
            }
            return Records;
        }
        /// <summary>
        /// Fills jIMS.invdata.b2bdna from the NoteType "D" records in Ims.B2BCDNRA, under the same
        /// shared record limit, and returns the count this call added.
        /// </summary>
        public static int AssignB2BDNAToJson(IMSModel Ims, IMSJson jIMS, ref Int32 CurrentProcessRecords, Int32 MaxPayloadRecords)
        {
            int Records = 0;
            int unprocesserecords = 0;
            if (Ims != null && Ims.B2BCDNRA?.Count() > 0)
            {
                if (jIMS.invdata == null)
                {
                    jIMS.invdata = new IMSJson.InvoiceData();
                }
                // An earlier b2bdna list on the same jIMS is discarded here.
                jIMS.invdata.b2bdna = new List<IMSJson.InvoiceData.B2BCdnraDetail>();
                List<IMSModel.B2BCreditDebitAmendment> objList;
                // A reset takes every debit note amendment whose previous action is allowed.
                // Otherwise, as for plain debit notes, an amendment with no previous action is
                // still sent, provided its current action is allowed and differs from the previous
                // one.
                if (jIMS.reqtyp == "RESET")
                    objList = Ims.B2BCDNRA.Where(x => x.NoteType == "D" && !string.IsNullOrEmpty(x.PrevActionFlag) && ActionFlagAllowedList.Contains(x.PrevActionFlag)).ToList();
                else
                    objList = Ims.B2BCDNRA.Where(x => x.NoteType == "D" && !string.IsNullOrEmpty(x.ActionFlag) && x.ActionFlag != x.PrevActionFlag && ActionFlagAllowedList.Contains(x.ActionFlag)).ToList();

                if (objList != null)
                {
                    foreach (IMSModel.B2BCreditDebitAmendment objx in objList)
                    {
                        // Notes past the limit are neither added nor flagged; the count added so
                        // far is returned.
                        if ((CurrentProcessRecords + 1) > MaxPayloadRecords)
                        {
                            unprocesserecords = Records;
                            return unprocesserecords;
                        }
                        IMSJson.InvoiceData.B2BCdnraDetail objxdata = new IMSJson.InvoiceData.B2BCdnraDetail();
                        objx.PayLoadGeneratedFlag = 1; //Converted in Loop but not saved in db
                        if (jIMS.reqtyp == "SAVE")
                        {
                            objxdata.action = objx?.ActionFlag?.Trim() ?? "";
                        }
                        objxdata.camt = objx?.CGSTAmt ?? 0;
                        objxdata.cess = objx?.InvCessAmt ?? 0;
                        objxdata.hash = objx?.CheckSum?.Trim() ?? "";
                        objxdata.iamt = objx?.IGSTAmt ?? 0;
                        if (objx != null)
                        {
                            if (objx.NoteDate.HasValue)
                                objxdata.nt_dt = objx.NoteDate.Value;
                        }
                        // Besides its own note number and date, an amendment sends the original
                        // note date and number as ont_dt and ont_num; ont_dt keeps its default
                        // when OrgNoteDate is missing.
                        if (objx != null)
                        {
                            if (objx.OrgNoteDate.HasValue)
                                objxdata.ont_dt = objx.OrgNoteDate.Value;
                        }
                        objxdata.nt_num = objx?.NoteNum?.Trim() ?? "";
                        objxdata.ont_num = objx?.OrgNoteNum?.Trim() ?? "";
                        objxdata.inv_typ = objx?.InvoiceType?.Trim() ?? "";
                        objxdata.ispendactblocked = objx?.IsPendingActionBlocked?.Trim() ?? "";
                        objxdata.pos = objx?.POS?.Trim() ?? "";
                        if (string.IsNullOrEmpty(objx?.PrevActionFlag))
                        {
                            objxdata.prev_status = "N";
                        }
                        else
                            objxdata.prev_status = objx?.PrevActionFlag?.Trim() ?? "";
                        objxdata.rtnprd = objx?.InvReturnPeriod?.Trim() ?? "";
                        objxdata.samt = objx?.SGSTAmt ?? 0;
                        objxdata.srcfilstatus = objx?.SupplierFilingStatus?.Trim() ?? "";
                        objxdata.srcform = objx?.InvoiceSourceType?.Trim() ?? "";
                        objxdata.stin = objx?.STIN?.Trim() ?? "";
                        objxdata.txval = objx?.TaxableValue ?? 0;
                        objxdata.val = objx?.InvoiceValue ?? 0;
                        objxdata.remarks = objx?.ReasonOrRemark?.Trim() ?? "";
                        // As in the B2B amendment section, itcRedReq and the declared IGST, CGST,
                        // SGST and cess amounts are copied, with missing values becoming an empty
                        // string or 0.
                        objxdata.itcRedReq = objx?.ItcRedRequired?.Trim() ?? "";
                        objxdata.declIgst = objx?.DeclaredIgstAmt ?? 0;
                        objxdata.declCgst = objx?.DeclaredCgstAmt ?? 0;
                        objxdata.declSgst = objx?.DeclaredSgstAmt ?? 0;
                        objxdata.declCess = objx?.DeclaredCessAmt ?? 0;
                        jIMS.invdata.b2bdna.Add(objxdata);
                        CurrentProcessRecords++;
                        Records++;
                    }
                }
            }
            // Reached when every selected amendment fit under the limit, or when Ims.B2BCDNRA was
            // null or empty.
            return Records;
        }
        #endregion
     
    }
}
