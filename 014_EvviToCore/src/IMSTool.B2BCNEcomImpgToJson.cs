/*
 * Converts credit notes, amended credit notes, e-commerce invoices, amended e-commerce invoices
 * and import bill-of-entry records from an IMSModel into the matching JSON payload lists on an
 * IMSJson. All five static methods follow one pattern. Each picks the records to send from
 * jIMS.reqtyp and the action flags, copies their fields with trimming and null defaults, flags
 * each sent record on the model, and appends it to a freshly created list. The methods share the
 * ref counter CurrentProcessRecords and the cap MaxPayloadRecords, so a caller running them in
 * sequence on one counter limits the total across sections, and whichever runs first takes from
 * the budget first. Each returns how many records it added.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvviTo.JsonModels;
using static EvviTo.Core.IMSTool;

namespace EvviTo.Core
{
    public static partial class IMSTool
    {

        #region Assign JSON

        #region B2BCN
        /// <summary>
        /// Builds jIMS.invdata.b2bcn from the credit notes in Ims.B2BCDNR and returns the number of
        /// entries added. A null Ims, or a null or empty B2BCDNR, returns 0 without touching jIMS.
        /// Otherwise jIMS must be non-null, because its fields are read and written.
        /// </summary>
        public static int AssignB2BCNToJson(IMSModel Ims, IMSJson jIMS, ref int CurrentProcessRecords, int MaxPayloadRecords)
        {
            var PayLoadCount = 0;
            if(Ims != null)
            {
                // Count() behind ?. yields a null int? for a null collection, and null > 0 is
                // false, so a missing list is handled like an empty one.
                if(Ims.B2BCDNR?.Count() > 0)
                {
                    // Creating invdata only when it is absent keeps the other lists the sibling
                    // methods may already have built on it.
                    if(jIMS.invdata == null)
                    {
                        jIMS.invdata = new IMSJson.InvoiceData();
                    }
                    // A new list is assigned whenever the source collection is non-empty, so
                    // entries from an earlier call on the same jIMS are replaced. The list is
                    // present but empty when no record passes the filter below.
                    jIMS.invdata.b2bcn = new List<IMSJson.InvoiceData.B2BCdnrDetail>();
                    List<IMSModel.B2BCreditDebit> newIMS;
                    // RESET selects on PrevActionFlag alone, choosing records whose earlier action
                    // is in ActionFlagAllowedList, and ActionFlag is ignored in this branch. The
                    // comparison uses the raw value, so a flag padded with spaces does not match.
                    if(jIMS.reqtyp == "RESET")
                    {
                        newIMS = Ims.B2BCDNR.Where(x => x.NoteType == "C" && !string.IsNullOrEmpty(x.PrevActionFlag) && ActionFlagAllowedList.Contains(x.PrevActionFlag)).ToList();
                    }
                    else
                    {
                        // Any other request type keeps notes with NoteType "C" whose ActionFlag is
                        // non-empty, allowed, and different from PrevActionFlag. A note whose
                        // ActionFlag equals its PrevActionFlag is skipped as unchanged, while one
                        // with a null PrevActionFlag and an allowed ActionFlag is kept. The filter
                        // compares raw values, while the payload below uses trimmed ones.
                        newIMS = Ims.B2BCDNR.Where(x => x.NoteType == "C" && !string.IsNullOrEmpty(x.ActionFlag) && x.ActionFlag != x.PrevActionFlag && ActionFlagAllowedList.Contains(x.ActionFlag)).ToList();
                    }
                    if (newIMS != null)
                    {
                        foreach (var inv in newIMS)
                        {
                            // The check runs before each entry is built. A cap of 0, or a counter
                            // already at the cap, therefore adds nothing and returns on the first
                            // record.
                            if (CurrentProcessRecords + 1 <= MaxPayloadRecords)
                            {

                                var payLoad = new IMSJson.InvoiceData.B2BCdnrDetail();
                                // The flag is written on the source record, so after the call the
                                // caller's model marks the notes placed in this payload. Notes
                                // refused by the cap keep whatever value they had.
                                inv.PayLoadGeneratedFlag = 1;
                                // action is filled only for SAVE. For RESET and any other type it
                                // keeps the JSON model's default.
                                if (jIMS.reqtyp == "SAVE")
                                {
                                    payLoad.action = inv?.ActionFlag?.Trim() ?? "";
                                }
                                // A missing amount becomes 0 and a missing string becomes empty
                                // after trimming, so none of these copied fields carries a null.
                                payLoad.camt = inv?.CGSTAmt ?? 0;
                                payLoad.cess = inv?.InvCessAmt ?? 0;
                                payLoad.hash = inv?.CheckSum?.Trim() ?? "";
                                payLoad.iamt = inv?.IGSTAmt ?? 0;
                                // nt_dt is assigned only when NoteDate has a value and otherwise
                                // keeps the model's default.
                                if (inv?.NoteDate != null)
                                {
                                    payLoad.nt_dt = inv.NoteDate.Value;
                                }
                                payLoad.nt_num = inv?.NoteNum?.Trim() ?? "";
                                payLoad.inv_typ = inv?.InvoiceType?.Trim() ?? "";
                                payLoad.ispendactblocked = inv?.IsPendingActionBlocked?.Trim() ?? "";
                                payLoad.pos = inv?.POS?.Trim() ?? "";
                                // prev_status falls back to "N" for a null or empty
                                // PrevActionFlag. A whitespace-only value such as "  " is not
                                // empty, so it takes the else branch and trims to "", not "N".
                                if (string.IsNullOrEmpty(inv?.PrevActionFlag))
                                {
                                    payLoad.prev_status = "N";
                                }
                                else
                                {
                                    payLoad.prev_status = inv?.PrevActionFlag?.Trim() ?? "";
                                }
                                payLoad.rtnprd = inv?.InvReturnPeriod?.Trim() ?? "";
                                payLoad.samt = inv?.SGSTAmt ?? 0;
                                payLoad.srcfilstatus = inv?.SupplierFilingStatus?.Trim() ?? "";
                                payLoad.srcform = inv?.InvoiceSourceType?.Trim() ?? "";
                                payLoad.stin = inv?.STIN?.Trim() ?? "";
                                payLoad.txval = inv?.TaxableValue ?? 0;
                                payLoad.val = inv?.InvoiceValue ?? 0;
                                payLoad.remarks = inv?.ReasonOrRemark?.Trim() ?? "";
                                // itcRedReq and the four declared amounts are sent for credit
                                // notes, their amendments and amended e-commerce records, but not
                                // for plain e-commerce or import records.
                                payLoad.itcRedReq = inv?.ItcRedRequired?.Trim() ?? "";
                                payLoad.declIgst = inv?.DeclaredIgstAmt ?? 0;
                                payLoad.declCgst = inv?.DeclaredCgstAmt ?? 0;
                                payLoad.declSgst = inv?.DeclaredSgstAmt ?? 0;
                                payLoad.declCess = inv?.DeclaredCessAmt ?? 0;

                                // The append and both increments happen together, so the rise in
                                // CurrentProcessRecords matches PayLoadCount.
                                jIMS.invdata.b2bcn.Add(payLoad);

                                CurrentProcessRecords += 1;
                                PayLoadCount++;
                            }
                            else
                            {
                                // Reached when the next record would exceed MaxPayloadRecords. The
                                // value is the number of records added by this call, matching the
                                // rise in CurrentProcessRecords. Example: cap 100,
                                // counter at 98 on entry, two notes added, third refused: the
                                // counter ends at 100 and the return is 2. Every record counted
                                // has PayLoadGeneratedFlag set to 1.
                                return PayLoadCount;
                            }
                        }
                    }
                }
            }
            // Reached when every selected note fit, when no note passed the filter, or when there
            // was nothing to process. The value is the count added in this call.
            return PayLoadCount;
        }
        #endregion

        #region B2BCNA
        /// <summary>
        /// Follows the same flow as AssignB2BCNToJson for amended credit notes: it reads
        /// Ims.B2BCDNRA and writes jIMS.invdata.b2bcna. It also carries the original note number
        /// and date.
        /// </summary>
        public static int AssignB2BCNAToJson(IMSModel Ims, IMSJson jIMS, ref int CurrentProcessRecords, int MaxPayloadRecords)
        {
            var PayLoadCount = 0;
            if (Ims != null)
            {
                if (Ims.B2BCDNRA?.Count() > 0)
                {
                    if(jIMS.invdata== null)
                    {
                        jIMS.invdata = new IMSJson.InvoiceData();
                    }
                    // This list is replaced on each call with a non-empty source and is
                    // independent of b2bcn, so the two lists can be filled in either order on one
                    // invdata.
                    jIMS.invdata.b2bcna = new List<IMSJson.InvoiceData.B2BCdnraDetail>();
                    List<IMSModel.B2BCreditDebitAmendment> newIMS;
                    if (jIMS.reqtyp == "RESET")
                    {
                        // Both branches consider only notes of type "C", so other note types in
                        // B2BCDNRA do not reach the payload.
                        newIMS = Ims.B2BCDNRA.Where(x => x.NoteType == "C" && !string.IsNullOrEmpty(x.PrevActionFlag) && ActionFlagAllowedList.Contains(x.PrevActionFlag)).ToList();
                    }
                    else
                    {
                        // Example: an amendment whose ActionFlag is in ActionFlagAllowedList and
                        // whose PrevActionFlag is empty is selected. The same amendment drops out
                        // once its PrevActionFlag holds the same value.
                        newIMS = Ims.B2BCDNRA.Where(x => x.NoteType == "C" && !string.IsNullOrEmpty(x.ActionFlag) && x.ActionFlag != x.PrevActionFlag && ActionFlagAllowedList.Contains(x.ActionFlag)).ToList();
                    }
                    if (newIMS != null)
                    {
                        foreach (var inv in newIMS)
                        {
                            // This reads the shared counter, so notes already counted by an
                            // earlier section reduce the room left here.
                            if (CurrentProcessRecords + 1 <= MaxPayloadRecords)
                            {

                                var payLoad = new IMSJson.InvoiceData.B2BCdnraDetail();
                                inv.PayLoadGeneratedFlag = 1;
                                if (jIMS.reqtyp == "SAVE")
                                {
                                    payLoad.action = inv?.ActionFlag?.Trim() ?? "";
                                }
                                payLoad.camt = inv?.CGSTAmt ?? 0;
                                payLoad.cess = inv?.InvCessAmt ?? 0;
                                payLoad.hash = inv?.CheckSum?.Trim() ?? "";
                                payLoad.iamt = inv?.IGSTAmt ?? 0;
                                if (inv?.NoteDate != null)
                                {
                                    payLoad.nt_dt = inv.NoteDate.Value;
                                }
                                // The original date is copied only when present, as nt_dt is, and
                                // ont_dt keeps its default otherwise.
                                if (inv?.OrgNoteDate != null)
                                {
                                    payLoad.ont_dt = inv.OrgNoteDate.Value;
                                }
                                payLoad.nt_num = inv?.NoteNum?.Trim() ?? "";
                                // The original note number is trimmed and defaulted to empty in
                                // the same way as the current one.
                                payLoad.ont_num = inv?.OrgNoteNum?.Trim() ?? "";
                                payLoad.inv_typ = inv?.InvoiceType?.Trim() ?? "";
                                payLoad.ispendactblocked = inv?.IsPendingActionBlocked?.Trim() ?? "";
                                payLoad.pos = inv?.POS?.Trim() ?? "";
                                if (string.IsNullOrEmpty(inv?.PrevActionFlag))
                                {
                                    payLoad.prev_status = "N";
                                }
                                else
                                {
                                    payLoad.prev_status = inv?.PrevActionFlag?.Trim() ?? "";
                                }
                                payLoad.rtnprd = inv?.InvReturnPeriod?.Trim() ?? "";
                                payLoad.samt = inv?.SGSTAmt ?? 0;
                                payLoad.srcfilstatus = inv?.SupplierFilingStatus?.Trim() ?? "";
                                payLoad.srcform = inv?.InvoiceSourceType?.Trim() ?? "";
                                payLoad.stin = inv?.STIN?.Trim() ?? "";
                                payLoad.txval = inv?.TaxableValue ?? 0;
                                payLoad.val = inv?.InvoiceValue ?? 0;
                                payLoad.remarks = inv?.ReasonOrRemark?.Trim() ?? "";
                                payLoad.itcRedReq = inv?.ItcRedRequired?.Trim() ?? "";
                                payLoad.declIgst = inv?.DeclaredIgstAmt ?? 0;
                                payLoad.declCgst = inv?.DeclaredCgstAmt ?? 0;
                                payLoad.declSgst = inv?.DeclaredSgstAmt ?? 0;
                                payLoad.declCess = inv?.DeclaredCessAmt ?? 0;

                                jIMS.invdata.b2bcna.Add(payLoad);

                                CurrentProcessRecords += 1;
                                PayLoadCount++;
                            }
                            else
                            {
                                // Reached on hitting the cap. The return is the number of records
                                // added in this call, and CurrentProcessRecords reflects every
                                // one of them. With a cap of 50 and the counter at 50 on entry,
                                // nothing is added and the return is 0.
                                return PayLoadCount;
                            }
                        }
                    }
                }
            }
            // When there is nothing to process, the return is 0 and the counter is unchanged.
            return PayLoadCount;
        }
        #endregion

        #region Ecom
        /// <summary>
        /// Fills jIMS.invdata.ecom from Ims.EcomInvs. Unlike the credit-note methods, it has no
        /// note-type filter and sends invoice number and date instead of note fields. It sends no
        /// ITC reduction or declared amounts.
        /// </summary>
        public static int AssignEcomtoJson(IMSModel Ims, IMSJson jIMS, ref int CurrentProcessRecords, int MaxPayloadRecords)
        {
            var PayLoadCount = 0;
            if (Ims != null)
            {
                if (Ims.EcomInvs?.Count() > 0)
                {
                    if(jIMS.invdata== null)
                    {
                        jIMS.invdata = new IMSJson.InvoiceData();
                    }
                    // The list is assigned fresh on each call with a non-empty EcomInvs, so prior
                    // ecom entries on this jIMS are discarded.
                    jIMS.invdata.ecom = new List<IMSJson.InvoiceData.EcomDetail>();
                    List<IMSModel.EcomDetails> newIMS;
                    if (jIMS.reqtyp == "RESET")
                    {
                        // RESET keeps each invoice whose PrevActionFlag is allowed, whatever its
                        // current ActionFlag holds.
                        newIMS = Ims.EcomInvs.Where(x => !string.IsNullOrEmpty(x.PrevActionFlag) && ActionFlagAllowedList.Contains(x.PrevActionFlag)).ToList();
                    }
                    else
                    {
                        // Other request types keep invoices whose ActionFlag is non-empty, allowed
                        // and different from PrevActionFlag.
                        newIMS = Ims.EcomInvs.Where(x => !string.IsNullOrEmpty(x.ActionFlag) && x.ActionFlag != x.PrevActionFlag && ActionFlagAllowedList.Contains(x.ActionFlag)).ToList();
                    }
                    if (newIMS != null)
                    {
                        foreach (var inv in newIMS)
                        {
                            // Example: with a cap of 10, a counter at 7 on entry and five invoices
                            // selected, three are appended and flagged. The counter ends at 10,
                            // the return is 3, and the last two stay unflagged.
                            if (CurrentProcessRecords + 1 <= MaxPayloadRecords)
                            {

                                var payLoad = new IMSJson.InvoiceData.EcomDetail();
                                inv.PayLoadGeneratedFlag = 1;
                                if (jIMS.reqtyp == "SAVE")
                                {
                                    payLoad.action = inv?.ActionFlag?.Trim() ?? "";
                                }
                                payLoad.camt = inv?.CGSTAmt ?? 0;
                                payLoad.cess = inv?.InvCessAmt ?? 0;
                                payLoad.hash = inv?.CheckSum?.Trim() ?? "";
                                payLoad.iamt = inv?.IGSTAmt ?? 0;
                                // idt is assigned only when InvoiceDate has a value.
                                if (inv?.InvoiceDate != null)
                                {
                                    payLoad.idt = inv.InvoiceDate.Value;
                                }
                                payLoad.inum = inv?.InvoiceNum?.Trim() ?? "";
                                payLoad.ispendactblocked = inv?.IsPendingActionBlocked?.Trim() ?? "";
                                payLoad.pos = inv?.POS?.Trim() ?? "";
                                // A RESET request only selects records with a non-empty
                                // PrevActionFlag, so it always takes the else branch here and
                                // sends the trimmed flag rather than "N".
                                if (string.IsNullOrEmpty(inv?.PrevActionFlag))
                                {
                                    payLoad.prev_status = "N";
                                }
                                else
                                {
                                    payLoad.prev_status = inv?.PrevActionFlag?.Trim() ?? "";
                                }
                                payLoad.rtnprd = inv?.InvReturnPeriod?.Trim() ?? "";
                                payLoad.samt = inv?.SGSTAmt ?? 0;
                                payLoad.srcfilstatus = inv?.SupplierFilingStatus?.Trim() ?? "";
                                payLoad.srcform = inv?.InvoiceSourceType?.Trim() ?? "";
                                payLoad.stin = inv?.STIN?.Trim() ?? "";
                                payLoad.txval = inv?.TaxableValue ?? 0;
                                payLoad.val = inv?.InvoiceValue ?? 0;
                                payLoad.remarks = inv?.ReasonOrRemark?.Trim() ?? "";

                                jIMS.invdata.ecom.Add(payLoad);

                                CurrentProcessRecords += 1;
                                PayLoadCount++;
                            }
                            else
                            {
                                // Cap reached. The return is PayLoadCount, so it equals the
                                // ecom records just appended and flagged. It is 0
                                // when the first record is already over the cap.
                                return PayLoadCount;
                            }
                        }
                    }
                }
            }
            return PayLoadCount;
        }
        #endregion

        #region EcomA
        /// <summary>
        /// Amended e-commerce counterpart of AssignEcomtoJson. It reads Ims.EcomaInvs into
        /// jIMS.invdata.ecoma and adds the original invoice number and date, the ITC reduction
        /// field and the declared amounts.
        /// </summary>
        public static int AssignEcomatoJson(IMSModel Ims, IMSJson jIMS, ref int CurrentProcessRecords, int MaxPayloadRecords)
        {
            var PayLoadCount = 0;
            if (Ims != null)
            {
                if (Ims.EcomaInvs?.Count() > 0)
                {
                    if(jIMS.invdata== null)
                    {
                        jIMS.invdata = new IMSJson.InvoiceData();
                    }
                    // A fresh ecoma list is created here, and the ecom and credit-note lists on
                    // invdata are not touched.
                    jIMS.invdata.ecoma = new List<IMSJson.InvoiceData.EcomADetail>();
                    List<IMSModel.EcomaDetails> newIMS;
                    if (jIMS.reqtyp == "RESET")
                    {
                        newIMS = Ims.EcomaInvs.Where(x => !string.IsNullOrEmpty(x.PrevActionFlag) && ActionFlagAllowedList.Contains(x.PrevActionFlag)).ToList();
                    }
                    else
                    {
                        // The selection rule is the same as for ecom, with no note-type condition.
                        newIMS = Ims.EcomaInvs.Where(x => !string.IsNullOrEmpty(x.ActionFlag) && x.ActionFlag != x.PrevActionFlag && ActionFlagAllowedList.Contains(x.ActionFlag)).ToList();
                    }
                    if (newIMS != null)
                    {
                        foreach (var inv in newIMS)
                        {
                            // The check is per record, so a list can be partly filled: records
                            // before the cap are added and flagged, and the rest are not.
                            if (CurrentProcessRecords + 1 <= MaxPayloadRecords)
                            {

                                var payLoad = new IMSJson.InvoiceData.EcomADetail();
                                inv.PayLoadGeneratedFlag = 1;
                                if (jIMS.reqtyp == "SAVE")
                                {
                                    payLoad.action = inv?.ActionFlag?.Trim() ?? "";
                                }
                                payLoad.camt = inv?.CGSTAmt ?? 0;
                                payLoad.cess = inv?.InvCessAmt ?? 0;
                                payLoad.hash = inv?.CheckSum?.Trim() ?? "";
                                payLoad.iamt = inv?.IGSTAmt ?? 0;
                                if (inv?.InvoiceDate != null)
                                {
                                    payLoad.idt = inv.InvoiceDate.Value;
                                }
                                // oidt is set only when OrgInvoiceDate has a value.
                                if (inv?.OrgInvoiceDate != null)
                                {
                                    payLoad.oidt = inv.OrgInvoiceDate.Value;
                                }
                                payLoad.inum = inv?.InvoiceNum?.Trim() ?? "";
                                payLoad.oinum = inv?.OrgInvoiceNum?.Trim() ?? "";
                                payLoad.ispendactblocked = inv?.IsPendingActionBlocked?.Trim() ?? "";
                                payLoad.pos = inv?.POS?.Trim() ?? "";
                                if (string.IsNullOrEmpty(inv?.PrevActionFlag))
                                {
                                    payLoad.prev_status = "N";
                                }
                                else
                                {
                                    payLoad.prev_status = inv?.PrevActionFlag?.Trim() ?? "";
                                }
                                payLoad.rtnprd = inv?.InvReturnPeriod?.Trim() ?? "";
                                payLoad.samt = inv?.SGSTAmt ?? 0;
                                payLoad.srcfilstatus = inv?.SupplierFilingStatus?.Trim() ?? "";
                                payLoad.srcform = inv?.InvoiceSourceType?.Trim() ?? "";
                                payLoad.stin = inv?.STIN?.Trim() ?? "";
                                payLoad.txval = inv?.TaxableValue ?? 0;
                                payLoad.val = inv?.InvoiceValue ?? 0;
                                payLoad.remarks = inv?.ReasonOrRemark?.Trim() ?? "";
                                payLoad.itcRedReq = inv?.ItcRedRequired?.Trim() ?? "";
                                payLoad.declIgst = inv?.DeclaredIgstAmt ?? 0;
                                payLoad.declCgst = inv?.DeclaredCgstAmt ?? 0;
                                payLoad.declSgst = inv?.DeclaredSgstAmt ?? 0;
                                payLoad.declCess = inv?.DeclaredCessAmt ?? 0;

                                jIMS.invdata.ecoma.Add(payLoad);

                                CurrentProcessRecords += 1;
                                PayLoadCount++;
                            }
                            else
                            {
                                // Cap reached. The return equals the records
                                // appended here, as does the rise in the shared counter.
                                return PayLoadCount;
                            }
                        }
                    }
                }
            }
            // Every path returns the number of ecoma entries added, which equals the rise in
            // CurrentProcessRecords.
            return PayLoadCount;
        }
        #endregion

        #region Impg
        /// <summary>
        /// Builds jIMS.boedata.impg from the import records in Ims.ImpgInvs. It writes to boedata
        /// rather than invdata. It maps bill-of-entry fields (port code, bill number and date,
        /// reference id and date) plus IGST and cess, and copies no CGST or SGST amounts.
        /// </summary>
        public static int AssignImpgtoJson(IMSModel Ims, IMSJson jIMS, ref int CurrentProcessRecords, int MaxPayloadRecords)
        {
            var PayLoadCount = 0;
            if (Ims != null)
            {
                if (Ims.ImpgInvs?.Count() > 0)
                {
                    // boedata is created only when it is absent, so anything else already stored
                    // on it is kept.
                    if(jIMS.boedata== null)
                    {
                        jIMS.boedata = new IMSJson.BillOfEntryData();
                    }
                    // The list is replaced on every call whose source list is non-empty.
                    jIMS.boedata.impg = new List<IMSJson.BillOfEntryData.IMPGDetail>();
                    List<IMSModel.IMPGDetail> newIMS;
                    if (jIMS.reqtyp == "RESET")
                    {
                        // As in the other sections, RESET selects on an allowed PrevActionFlag,
                        // and the other branch selects on a changed, allowed ActionFlag. There is
                        // no note-type filter.
                        newIMS = Ims.ImpgInvs.Where(x => !string.IsNullOrEmpty(x.PrevActionFlag) && ActionFlagAllowedList.Contains(x.PrevActionFlag)).ToList();
                    }
                    else
                    {
                        newIMS = Ims.ImpgInvs.Where(x => !string.IsNullOrEmpty(x.ActionFlag) && x.ActionFlag != x.PrevActionFlag && ActionFlagAllowedList.Contains(x.ActionFlag)).ToList();
                    }
                    if (newIMS != null)
                    {
                        foreach (var inv in newIMS)
                        {
                            if (CurrentProcessRecords + 1 <= MaxPayloadRecords)
                            {

                                var payLoad = new IMSJson.BillOfEntryData.IMPGDetail();
                                inv.PayLoadGeneratedFlag = 1;
                                if (jIMS.reqtyp == "SAVE")
                                {
                                    payLoad.action = inv?.ActionFlag?.Trim() ?? "";
                                }
                                payLoad.cess = inv?.InvCessAmt ?? 0;
                                payLoad.hash = inv?.CheckSum?.Trim() ?? "";
                                // RTIN is copied into rgstinrefId, and SupplierRetPeriod below
                                // goes into srtinprd, so the model and payload names differ here.
                                payLoad.rgstinrefId = inv?.RTIN?.Trim() ?? "";
                                payLoad.referenceId = inv?.ReferenceId?.Trim() ?? "";
                                if (inv?.ReferenceDate != null)
                                {
                                    payLoad.irefdt = inv.ReferenceDate.Value;
                                }
                                payLoad.portcd = inv?.PortCode?.Trim() ?? "";
                                payLoad.boenum = inv?.BoeNo?.Trim() ?? "";
                                if (inv?.BoeDate != null)
                                {
                                    payLoad.boedt = inv.BoeDate.Value;
                                }
                                payLoad.txval = inv?.TaxableValue ?? 0;
                                payLoad.igst = inv?.IGSTAmt ?? 0;
                                payLoad.cess = inv?.InvCessAmt ?? 0;
                                payLoad.srtinprd = inv?.SupplierRetPeriod?.Trim() ?? "";
                                payLoad.remarks = inv?.ReasonOrRemark?.Trim() ?? "";
                                payLoad.ispendactblocked = inv?.IsPendingActionBlocked?.Trim() ?? "";

                                // prev_status is set last here but follows the same rule: "N" for
                                // null or empty, otherwise the trimmed flag.
                                if (string.IsNullOrEmpty(inv?.PrevActionFlag))
                                {
                                    payLoad.prev_status = "N";
                                }
                                else
                                {
                                    payLoad.prev_status = inv?.PrevActionFlag?.Trim() ?? "";
                                }

                                // The entry goes into the impg list created above on boedata, not
                                // into invdata.
                                jIMS.boedata.impg.Add(payLoad);

                                CurrentProcessRecords += 1;
                                PayLoadCount++;
                            }
                            else
                            {
                                // Cap reached. The return is the number of records appended to
                                // impg, and 0 if none fit.
                                return PayLoadCount;
                            }
                        }
                    }
                }
            }
            // Returns 0 for a null Ims or an empty ImpgInvs, and leaves boedata untouched in that
            // case.
            return PayLoadCount;
        }
        #endregion
        #endregion
    }
}
