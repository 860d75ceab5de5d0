/*
 * Copies records between the in-memory IMSModel and the IMSJson payload in both directions. Three
 * Assign methods pick records from the model by reqtyp and action flags, copy them into lists
 * under jIMS.boedata, and set PayLoadGeneratedFlag to 1 on each model record they copy. They stop
 * once a running total passed by ref would exceed MaxPayloadRecords, so passing the same variable
 * to all three makes the cap cover all three sections. Four Extract methods read the invdata
 * sections of the JSON back into model collections: the b2b and b2ba ones replace their
 * collection, while the two debit-note ones append to theirs. Every method returns the number of
 * records it copied in that call.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace EvviTo.Core
{
    public static partial class IMSTool
    {
        /// <summary>
        /// Fills jIMS.boedata.impga from Ims.ImpgaInvs. A null Ims, or a null or empty ImpgaInvs,
        /// returns 0 and leaves the JSON untouched. Otherwise the impga list is rebuilt from
        /// scratch, so anything an earlier call put there is dropped. jIMS must be non-null because
        /// reqtyp and boedata are read without a check.
        /// </summary>
        public static int AssignImpgatoJson(IMSModel Ims, JsonModels.IMSJson jIMS, ref int CurrentProcessRecords, int MaxPayloadRecords)
        {
            // Pos counts only this call's additions. CurrentProcessRecords is the caller's total,
            // which may already include records from other sections.
            int Pos = 0;
            int oldPos;
            List<IMSModel.IMPGADetail> ImpgAsList;
            JsonModels.IMSJson.BillOfEntryData.IMPGADetail jImpga;

            if (Ims != null)
            {
                // A null ImpgaInvs makes the comparison false rather than throwing, so null and
                // empty are handled alike.
                if (Ims.ImpgaInvs?.Count() > 0)
                {
                    // boedata is created only when absent, so lists for the other sections that
                    // earlier calls built on it are kept. The impga list itself is always
                    // replaced.
                    if (jIMS.boedata == null) jIMS.boedata = new JsonModels.IMSJson.BillOfEntryData();
                    jIMS.boedata.impga = new List<JsonModels.IMSJson.BillOfEntryData.IMPGADetail>();

                    // RESET picks records by their previous flag alone. For example, ActionFlag ""
                    // with PrevActionFlag "A" is picked, as long as "A" is in
                    // ActionFlagAllowedList.
                    if (jIMS.reqtyp == "RESET")
                    {
                        ImpgAsList = Ims.ImpgaInvs.Where(x => !string.IsNullOrEmpty(x.PrevActionFlag) && ActionFlagAllowedList.Contains(x.PrevActionFlag)).ToList();
                    }
                    else
                    {
                        // For other request types a record must have a current flag that differs
                        // from its previous one. ActionFlag "A" with PrevActionFlag "A" is
                        // skipped; ActionFlag "A" with PrevActionFlag null is picked if "A" is
                        // allowed. The comparison is an exact, case-sensitive string match on the
                        // untrimmed values.
                        ImpgAsList = Ims.ImpgaInvs.Where(x => !string.IsNullOrEmpty(x.ActionFlag) && x.ActionFlag != x.PrevActionFlag && ActionFlagAllowedList.Contains(x.ActionFlag)).ToList();
                    }

                    if (ImpgAsList != null)
                    {
                        foreach (IMSModel.IMPGADetail r in ImpgAsList)
                        {
                            // Stops once one more record would exceed the cap. The returned value
                            // is Pos, the number of records actually added, so a caller gets 0
                            // when the cap is hit before the first record (for example
                            // CurrentProcessRecords 50, MaxPayloadRecords 50), and 3 when three
                            // records fit before it.
                            if ((CurrentProcessRecords + 1 > MaxPayloadRecords))
                            {
                                oldPos = Pos;
                                return oldPos;
                            }

                            jImpga = new JsonModels.IMSJson.BillOfEntryData.IMPGADetail();

                            // The flag is set only on records that fit under the cap. Records
                            // after the cap keep whatever value they had, so a caller can tell
                            // which ones went into this payload.
                            r.PayLoadGeneratedFlag = 1;
                            // action is written only for SAVE. For RESET and any other type the
                            // JSON field keeps its default.
                            if (jIMS.reqtyp == "SAVE") jImpga.action = (r?.ActionFlag?.Trim()) ?? "";
                            // Strings are trimmed and null becomes "". For example, a CheckSum of
                            // " ab " is sent as "ab".
                            jImpga.hash = (r?.CheckSum?.Trim()) ?? "";
                            jImpga.rgstinrefId = (r?.RTIN?.Trim()) ?? "";
                            jImpga.referenceId = (r?.ReferenceId?.Trim()) ?? "";
                            // Dates are copied only when present. A missing date leaves the JSON
                            // field at its default instead of writing a value.
                            if (r?.ReferenceDate != null) jImpga.irefdt = (r?.ReferenceDate).Value;
                            jImpga.portcd = (r?.PortCode?.Trim()) ?? "";
                            jImpga.boenum = (r?.BoeNo?.Trim()) ?? "";
                            if (r?.BoeDate != null) jImpga.boedt = (r?.BoeDate).Value;
                            // Missing amounts are sent as 0, so a null and an explicit zero look
                            // the same in the payload.
                            jImpga.txval = (r?.TaxableValue) ?? 0;
                            jImpga.igst = (r?.IGSTAmt) ?? 0;
                            jImpga.cess = (r?.InvCessAmt) ?? 0;
                            jImpga.srtinprd = (r?.SupplierRetPeriod?.Trim()) ?? "";
                            jImpga.remarks = (r?.ReasonOrRemark?.Trim()) ?? "";
                            jImpga.amendType = (r?.AmendType?.Trim()) ?? "";
                            jImpga.isReversal = (r?.IsReversal?.Trim()) ?? "";
                            jImpga.itcRedReq = (r?.IsItcRedReq?.Trim()) ?? "";
                            jImpga.declIgst = (r?.DeclIgst) ?? 0;
                            jImpga.declCess = (r?.DeclCess) ?? 0;
                            jImpga.ispendactblocked = (r?.IsPendingActionBlocked?.Trim()) ?? "";

                            // prev_status is "N" when the record has no previous flag (null or
                            // ""); otherwise it is the trimmed previous flag. For example,
                            // PrevActionFlag " R " gives "R".
                            if (string.IsNullOrEmpty(r?.PrevActionFlag))
                            {
                                jImpga.prev_status = "N";
                            }
                            else
                            {
                                jImpga.prev_status = (r?.PrevActionFlag?.Trim()) ?? "";
                            }

                            jIMS.boedata.impga.Add(jImpga);
                            // The increment goes through ref, so the next Assign call starts from
                            // the new total. With MaxPayloadRecords 100, a first call that adds 60
                            // leaves 60, and the next call can add at most 40.
                            CurrentProcessRecords = CurrentProcessRecords + 1;
                            Pos = Pos + 1;
                        }
                    }
                }
            }
            // Reached only when every selected record fit; here the return is the exact count
            // added, the same as the early return above.
            return Pos;
        }

        /// <summary>
        /// Same as the impga method but for the impgsez section, with legal name and the SEZ
        /// reference id added and no amendment or reversal fields. Its return follows the same
        /// rule: the exact count added, whether all fit or the cap stops it.
        /// </summary>
        public static int AssignImpgSeztoJson(IMSModel Ims, JsonModels.IMSJson jIMS, ref int CurrentProcessRecords, int MaxPayloadRecords)
        {
            // Same shape as the impga method: Pos counts this call's additions, and
            // CurrentProcessRecords carries the shared total.
            int Pos = 0;
            int oldPos;

            List<IMSModel.IMPGSezDetail> ImpgSezsList;
            JsonModels.IMSJson.BillOfEntryData.IMPGSezDetail jImpgsez;

            if (Ims != null)
            {
                // Null or empty ImpgSezInvs skips everything and returns 0, leaving
                // boedata.impgsez as it was.
                if (Ims.ImpgSezInvs?.Count() > 0)
                {
                    if (jIMS.boedata == null) jIMS.boedata = new JsonModels.IMSJson.BillOfEntryData();
                    // Only the impgsez list is rebuilt. boedata and its other section lists stay
                    // if they already exist.
                    jIMS.boedata.impgsez = new List<JsonModels.IMSJson.BillOfEntryData.IMPGSezDetail>();

                    if (jIMS.reqtyp == "RESET")
                    {
                        // RESET selects by PrevActionFlag being present and allowed. Other types
                        // need an allowed ActionFlag that differs from PrevActionFlag.
                        ImpgSezsList = Ims.ImpgSezInvs.Where(x => !string.IsNullOrEmpty(x.PrevActionFlag) && ActionFlagAllowedList.Contains(x.PrevActionFlag)).ToList();
                    }
                    else
                    {
                        ImpgSezsList = Ims.ImpgSezInvs.Where(x => !string.IsNullOrEmpty(x.ActionFlag) && x.ActionFlag != x.PrevActionFlag && ActionFlagAllowedList.Contains(x.ActionFlag)).ToList();
                    }

                    if (ImpgSezsList != null)
                    {
                        foreach (IMSModel.IMPGSezDetail r in ImpgSezsList)
                        {
                            // Cap check on the shared running total; returns the records added
                            // in this call when hit.
                            if ((CurrentProcessRecords + 1 > MaxPayloadRecords))
                            {
                                oldPos = Pos;
                                return oldPos;
                            }

                            jImpgsez = new JsonModels.IMSJson.BillOfEntryData.IMPGSezDetail();

                            // Marks the model record as put into a payload. This happens only
                            // after the cap check passes.
                            r.PayLoadGeneratedFlag = 1;
                            if (jIMS.reqtyp == "SAVE") jImpgsez.action = (r?.ActionFlag?.Trim()) ?? "";
                            jImpgsez.cess = (r?.InvCessAmt) ?? 0;
                            jImpgsez.hash = (r?.CheckSum?.Trim()) ?? "";
                            jImpgsez.rgstinrefId = (r?.RTIN?.Trim()) ?? "";
                            // legalnm and sezGstnRefId are sent trimmed, with null as "". These
                            // are the fields this section carries that impga does not.
                            jImpgsez.legalnm = (r?.LegalName?.Trim()) ?? "";
                            jImpgsez.referenceId = (r?.ReferenceId?.Trim()) ?? "";
                            // Dates are written only when they have a value; otherwise the JSON
                            // default stays.
                            if (r.ReferenceDate != null) jImpgsez.irefdt = (r.ReferenceDate).Value;
                            jImpgsez.portcd = (r?.PortCode?.Trim()) ?? "";
                            jImpgsez.boenum = (r?.BoeNo?.Trim()) ?? "";
                            if (r.BoeDate != null) jImpgsez.boedt = (r.BoeDate).Value;
                            jImpgsez.txval = (r?.TaxableValue) ?? 0;
                            jImpgsez.igst = (r?.IGSTAmt) ?? 0;
                            jImpgsez.cess = (r?.InvCessAmt) ?? 0;
                            jImpgsez.srtinprd = (r?.SupplierRetPeriod?.Trim()) ?? "";
                            jImpgsez.sezGstnRefId = (r?.SezGstnRefId?.Trim()) ?? "";
                            jImpgsez.remarks = (r?.ReasonOrRemark?.Trim()) ?? "";
                            jImpgsez.ispendactblocked = (r?.IsPendingActionBlocked?.Trim()) ?? "";
                            // prev_status becomes "N" for a missing or empty previous flag;
                            // otherwise it is the trimmed flag.
                            if (string.IsNullOrEmpty(r?.PrevActionFlag))
                            {
                                jImpgsez.prev_status = "N";
                            }
                            else
                            {
                                jImpgsez.prev_status = (r?.PrevActionFlag?.Trim()) ?? "";
                            }
                            jIMS.boedata.impgsez.Add(jImpgsez);
                            // Advancing the shared ref total here means a later section's call
                            // sees these records when it checks the cap.
                            CurrentProcessRecords = CurrentProcessRecords + 1;
                            Pos = Pos + 1;
                        }
                    }
                }
            }
            return Pos;
        }

        /// <summary>
        /// Fills jIMS.boedata.impgseza from Ims.ImpgSezaInvs using the same selection, cap and
        /// return rules as the other two Assign methods. It sends the SEZ fields (legal name, SEZ
        /// reference id) together with the amendment, reversal and declared-amount fields. Null or
        /// empty input returns 0 and leaves impgseza unchanged; otherwise that list is rebuilt each
        /// call.
        /// </summary>
        public static int AssignImpgSezatoJson(IMSModel Ims, JsonModels.IMSJson jIMS, ref int CurrentProcessRecords, int MaxPayloadRecords)
        {
            int Pos = 0;
            int oldPos;

            List<IMSModel.IMPGSezaDetail> ImpgSezaList;
            JsonModels.IMSJson.BillOfEntryData.IMPGSezaDetail jImpgseza;

            if (Ims != null)
            {
                if (Ims.ImpgSezaInvs?.Count() > 0)
                {
                    if (jIMS.boedata == null) jIMS.boedata = new JsonModels.IMSJson.BillOfEntryData();
                    // Replacing only impgseza keeps the impga and impgsez lists that earlier calls
                    // built on the same boedata.
                    jIMS.boedata.impgseza = new List<JsonModels.IMSJson.BillOfEntryData.IMPGSezaDetail>();

                    if (jIMS.reqtyp == "RESET")
                    {
                        // RESET picks records whose previous flag is set and allowed. Otherwise a
                        // record needs an allowed current flag that differs from the previous one.
                        ImpgSezaList = Ims.ImpgSezaInvs.Where(x => !string.IsNullOrEmpty(x.PrevActionFlag) && ActionFlagAllowedList.Contains(x.PrevActionFlag)).ToList();
                    }
                    else
                    {
                        ImpgSezaList = Ims.ImpgSezaInvs.Where(x => !string.IsNullOrEmpty(x.ActionFlag) && x.ActionFlag != x.PrevActionFlag && ActionFlagAllowedList.Contains(x.ActionFlag)).ToList();
                    }

                    if (ImpgSezaList != null)
                    {
                        foreach (IMSModel.IMPGSezaDetail r in ImpgSezaList)
                        {
                            // Stops when one more record would pass MaxPayloadRecords, returning
                            // the added count.
                            if (CurrentProcessRecords + 1 > MaxPayloadRecords)
                            {
                                oldPos = Pos;
                                return oldPos;
                            }

                            jImpgseza = new JsonModels.IMSJson.BillOfEntryData.IMPGSezaDetail();

                            // Only records that pass the cap check get the flag, so records left
                            // over by the cap stay unmarked.
                            r.PayLoadGeneratedFlag = 1;
                            // The action field is filled only for SAVE requests.
                            if (jIMS.reqtyp == "SAVE") jImpgseza.action = (r?.ActionFlag?.Trim()) ?? "";
                            jImpgseza.cess = (r?.InvCessAmt) ?? 0;
                            jImpgseza.hash = (r?.CheckSum?.Trim()) ?? "";
                            jImpgseza.rgstinrefId = (r?.RTIN?.Trim()) ?? "";
                            jImpgseza.legalnm = (r?.LegalName?.Trim()) ?? "";
                            jImpgseza.referenceId = (r?.ReferenceId?.Trim()) ?? "";
                            if (r.ReferenceDate != null) jImpgseza.irefdt = (r.ReferenceDate).Value;
                            jImpgseza.portcd = (r?.PortCode?.Trim()) ?? "";
                            jImpgseza.boenum = (r?.BoeNo?.Trim()) ?? "";
                            if (r.BoeDate != null) jImpgseza.boedt = (r.BoeDate).Value;
                            jImpgseza.txval = (r?.TaxableValue) ?? 0;
                            jImpgseza.igst = (r?.IGSTAmt) ?? 0;
                            jImpgseza.cess = (r?.InvCessAmt) ?? 0;
                            jImpgseza.srtinprd = (r?.SupplierRetPeriod?.Trim()) ?? "";
                            jImpgseza.sezGstnRefId = (r?.SezGstnRefId?.Trim()) ?? "";
                            // amendType, isReversal and itcRedReq are trimmed, with null as "".
                            // declIgst and declCess below turn null into 0.
                            jImpgseza.amendType = (r?.AmendType?.Trim()) ?? "";
                            jImpgseza.remarks = (r?.ReasonOrRemark?.Trim()) ?? "";
                            jImpgseza.ispendactblocked = (r?.IsPendingActionBlocked?.Trim()) ?? "";
                            jImpgseza.isReversal = (r?.IsReversal?.Trim()) ?? "";
                            jImpgseza.itcRedReq = (r?.IsItcRedReq?.Trim()) ?? "";
                            jImpgseza.declIgst = (r?.DeclIgst) ?? 0;
                            jImpgseza.declCess = (r?.DeclCess) ?? 0;

                            // "N" stands in for a missing previous flag; otherwise the trimmed
                            // previous flag is sent.
                            if (string.IsNullOrEmpty(r?.PrevActionFlag))
                            {
                                jImpgseza.prev_status = "N";
                            }
                            else
                            {
                                jImpgseza.prev_status = (r?.PrevActionFlag?.Trim()) ?? "";
                            }
                            jIMS.boedata.impgseza.Add(jImpgseza);
                            // The ref total is updated for each record added, so the caller and
                            // later calls see the running count.
                            CurrentProcessRecords = CurrentProcessRecords + 1;
                            Pos = Pos + 1;
                        }
                    }
                }
            }
            return Pos;
        }

        /// <summary>
        /// Rebuilds Ims.B2BInvs from jIMS.invdata.b2b and returns how many entries were read. A new
        /// collection is always assigned, so when invdata or b2b is null or empty, B2BInvs becomes
        /// an empty collection and its earlier contents are lost. jIMS and Ims must be non-null
        /// since both are dereferenced without checks.
        /// </summary>
        public static int ExtractB2BFromJSon(JsonModels.IMSJson jIMS, IMSModel Ims)
        {
            int Pos = 0;
            ObservableCollection<IMSModel.B2BInv> objNEount = new ObservableCollection<IMSModel.B2BInv>();

            if (jIMS.invdata != null)
            {
                // A null b2b list makes the comparison false, so the loop is skipped and the
                // result is 0.
                if (jIMS.invdata.b2b?.Count > 0)
                {
                    foreach (var r in jIMS.invdata.b2b)
                    {
                        IMSModel.B2BInv itotal = new IMSModel.B2BInv();
                        // Values are copied as received, without trimming. Null strings become ""
                        // and null amounts become 0.
                        itotal.ActionFlag = r?.action ?? "";
                        itotal.CGSTAmt = r?.camt ?? 0;
                        itotal.CheckSum = r?.hash ?? "";
                        itotal.ErrorCode = r?.error_cd ?? "";
                        itotal.ErrorMessage = r?.error_msg ?? "";
                        itotal.IGSTAmt = r?.iamt ?? 0;
                        itotal.InvCessAmt = r?.cess ?? 0;
                        // The date is copied directly from the entry, without a null-conditional.
                        itotal.InvoiceDate = r.idt;
                        itotal.InvoiceNum = r?.inum ?? "";
                        itotal.InvoiceSourceType = r?.srcform ?? "";
                        itotal.InvoiceType = r?.inv_typ ?? "";
                        itotal.InvoiceValue = r?.val ?? 0;
                        itotal.InvReturnPeriod = r?.rtnprd ?? "";
                        itotal.IsPendingActionBlocked = r?.ispendactblocked ?? "";
                        itotal.POS = r?.pos ?? "";
                        // With no prev_status the current action is used as the previous flag. For
                        // example, prev_status null and action "A" give PrevActionFlag "A", so the
                        // two flags match until ActionFlag is changed.
                        itotal.PrevActionFlag = r?.prev_status ?? "";
                        if (string.IsNullOrEmpty(itotal.PrevActionFlag)) itotal.PrevActionFlag = r?.action ?? "";
                        itotal.ReasonOrRemark = "";
                        itotal.SGSTAmt = r?.samt ?? 0;
                        itotal.STIN = r?.stin ?? "";
                        itotal.SupplierFilingStatus = r?.srcfilstatus ?? "";
                        itotal.TaxableValue = r?.txval ?? 0;
                        // This overrides the "" assigned above, so ReasonOrRemark ends up as
                        // remarks, or "" when remarks is null.
                        itotal.ReasonOrRemark = r?.remarks ?? "";
                        itotal.IsRemarksBlocked = r?.isRemarksBlocked ?? "";

                        objNEount.Add(itotal);
                        Pos = Pos + 1;
                    }
                }
            }
            // Assigned after the loop, so B2BInvs is replaced by a new collection in one step
            // rather than changed entry by entry.
            Ims.B2BInvs = objNEount;
            return Pos;
        }

        /// <summary>
        /// Rebuilds Ims.B2BAInvs from invdata.b2ba the same way as the b2b method. It also carries
        /// the original invoice number and date, the declared tax amounts and the blocked flags. An
        /// absent or empty b2ba section still replaces B2BAInvs with an empty collection, and the
        /// return value is the number of entries read.
        /// </summary>
        public static int ExtractB2BAFromJSon(JsonModels.IMSJson jIMS, IMSModel Ims)
        {
            int Pos = 0;
            ObservableCollection<IMSModel.B2BAInv> objNEount = new ObservableCollection<IMSModel.B2BAInv>();

            if (jIMS.invdata != null)
            {
                // Null or empty b2ba returns 0, but the empty collection is still assigned at the
                // end.
                if (jIMS.invdata.b2ba?.Count > 0)
                {
                    foreach (var r in jIMS.invdata.b2ba)
                    {
                        IMSModel.B2BAInv itotal = new IMSModel.B2BAInv();
                        itotal.ActionFlag = r?.action ?? "";
                        itotal.CGSTAmt = r?.camt ?? 0;
                        itotal.CheckSum = r?.hash ?? "";
                        itotal.ErrorCode = r?.error_cd ?? "";
                        itotal.ErrorMessage = r?.error_msg ?? "";
                        itotal.IGSTAmt = r?.iamt ?? 0;
                        itotal.InvCessAmt = r?.cess ?? 0;
                        itotal.InvoiceDate = r.idt;
                        // The original invoice date and number sit next to the current ones, so
                        // the record keeps both.
                        itotal.OrgInvoiceDate = r.oidt;
                        itotal.InvoiceNum = r?.inum ?? "";
                        itotal.OrgInvoiceNum = r?.oinum ?? "";
                        itotal.InvoiceSourceType = r?.srcform ?? "";
                        itotal.InvoiceType = r?.inv_typ ?? "";
                        itotal.InvoiceValue = r?.val ?? 0;
                        itotal.InvReturnPeriod = r?.rtnprd ?? "";
                        itotal.IsPendingActionBlocked = r?.ispendactblocked ?? "";
                        itotal.POS = r?.pos ?? "";
                        itotal.PrevActionFlag = r?.prev_status ?? "";
                        // An empty prev_status falls back to the action, as in the b2b method.
                        if (string.IsNullOrEmpty(itotal.PrevActionFlag)) itotal.PrevActionFlag = r?.action ?? "";
                        itotal.ReasonOrRemark = "";
                        itotal.SGSTAmt = r?.samt ?? 0;
                        itotal.STIN = r?.stin ?? "";
                        itotal.SupplierFilingStatus = r?.srcfilstatus ?? "";
                        itotal.TaxableValue = r?.txval ?? 0;
                        itotal.ReasonOrRemark = r?.remarks ?? "";
                        itotal.ItcRedRequired = r?.itcRedReq ?? "";
                        // Declared amounts default to 0 when null. The blocked flags default to
                        // "".
                        itotal.DeclaredIgstAmt = r?.declIgst ?? 0;
                        itotal.DeclaredCgstAmt = r?.declCgst ?? 0;
                        itotal.DeclaredSgstAmt = r?.declSgst ?? 0;
                        itotal.DeclaredCessAmt = r?.declCess ?? 0;
                        itotal.IsItcRedReqBlocked = r?.isItcRedReqBlocked ?? "";
                        itotal.IsRemarksBlocked = r?.isRemarksBlocked ?? "";
                        objNEount.Add(itotal);
                        Pos = Pos + 1;
                    }
                }
            }
            Ims.B2BAInvs = objNEount;
            return Pos;
        }

        /// <summary>
        /// Appends debit-note entries from invdata.b2bdn to Ims.B2BCDNR instead of replacing it.
        /// The collection is created only when null, so calling twice with the same JSON adds the
        /// entries twice. The return value counts only this call's additions: with 5 entries
        /// already present and 3 in the JSON, it returns 3 and the collection holds 8.
        /// </summary>
        public static int ExtractB2BDNFromJSon(JsonModels.IMSJson jIMS, IMSModel Ims)
        {
            int Pos = 0;
            if (Ims.B2BCDNR == null) Ims.B2BCDNR = new ObservableCollection<IMSModel.B2BCreditDebit>();

            if (jIMS.invdata != null)
            {
                // Null or empty b2bdn adds nothing and returns 0. A collection created above stays
                // empty.
                if (jIMS.invdata.b2bdn?.Count > 0)
                {
                    foreach (var r in jIMS.invdata.b2bdn)
                    {
                        IMSModel.B2BCreditDebit itotal = new IMSModel.B2BCreditDebit();
                        // Every entry read here is tagged "D", whatever the JSON holds.
                        itotal.NoteType = "D";
                        itotal.ActionFlag = r?.action ?? "";
                        itotal.CGSTAmt = r?.camt ?? 0;
                        itotal.CheckSum = r?.hash ?? "";
                        itotal.ErrorCode = r?.error_cd ?? "";
                        itotal.ErrorMessage = r?.error_msg ?? "";
                        itotal.IGSTAmt = r?.iamt ?? 0;
                        itotal.InvCessAmt = r?.cess ?? 0;
                        // Note date and number take the place of the invoice date and number used
                        // in the b2b method. The date is copied as received.
                        itotal.NoteDate = r.nt_dt;
                        itotal.NoteNum = r?.nt_num ?? "";
                        itotal.InvoiceSourceType = r?.srcform ?? "";
                        itotal.InvoiceType = r?.inv_typ ?? "";
                        itotal.InvoiceValue = r?.val ?? 0;
                        itotal.InvReturnPeriod = r?.rtnprd ?? "";
                        itotal.IsPendingActionBlocked = r?.ispendactblocked ?? "";
                        itotal.POS = r?.pos ?? "";
                        itotal.PrevActionFlag = r?.prev_status ?? "";
                        // prev_status falls back to action when it is null or empty.
                        if (string.IsNullOrEmpty(itotal.PrevActionFlag)) itotal.PrevActionFlag = r?.action ?? "";
                        itotal.ReasonOrRemark = "";
                        itotal.SGSTAmt = r?.samt ?? 0;
                        itotal.STIN = r?.stin ?? "";
                        itotal.SupplierFilingStatus = r?.srcfilstatus ?? "";
                        itotal.TaxableValue = r?.txval ?? 0;
                        itotal.ReasonOrRemark = r?.remarks ?? "";
                        itotal.IsRemarksBlocked = r?.isRemarksBlocked ?? "";
                        Ims.B2BCDNR.Add(itotal);
                        Pos = Pos + 1;
                    }
                }
            }
            return Pos;
        }

        /// <summary>
        /// Appends debit-note amendment entries from invdata.b2bdna to Ims.B2BCDNRA. The collection
        /// is created only when null and is never cleared, so repeated calls add duplicates. Each
        /// entry is tagged "D" and also carries the original note date, the declared amounts and
        /// the blocked flags. The return value is the number appended in this call.
        /// </summary>
        public static int ExtractB2BDNAFromJSon(JsonModels.IMSJson jIMS, IMSModel Ims)
        {
            int Pos = 0;
            if (Ims.B2BCDNRA == null) Ims.B2BCDNRA = new ObservableCollection<IMSModel.B2BCreditDebitAmendment>();

            if (jIMS.invdata != null)
            {
                // A null or missing b2bdna section leaves B2BCDNRA with only the entries it
                // already held.
                if (jIMS.invdata.b2bdna?.Count > 0)
                {
                    foreach (var r in jIMS.invdata.b2bdna)
                    {
                        IMSModel.B2BCreditDebitAmendment itotal = new IMSModel.B2BCreditDebitAmendment();
                        itotal.NoteType = "D";
                        itotal.ActionFlag = r?.action ?? "";
                        itotal.CGSTAmt = r?.camt ?? 0;
                        itotal.CheckSum = r?.hash ?? "";
                        itotal.ErrorCode = r?.error_cd ?? "";
                        itotal.ErrorMessage = r?.error_msg ?? "";
                        itotal.IGSTAmt = r?.iamt ?? 0;
                        itotal.InvCessAmt = r?.cess ?? 0;
                        itotal.NoteDate = r.nt_dt;
                        // The original note date is kept next to the current one and copied as
                        // received.
                        itotal.OrgNoteDate = r.ont_dt;
                        itotal.NoteNum = r?.nt_num ?? "";
                        itotal.InvoiceSourceType = r?.srcform ?? "";
                        itotal.InvoiceType = r?.inv_typ ?? "";
                        itotal.InvoiceValue = r?.val ?? 0;
                        itotal.InvReturnPeriod = r?.rtnprd ?? "";
                        itotal.IsPendingActionBlocked = r?.ispendactblocked ?? "";
                        itotal.POS = r?.pos ?? "";
                        itotal.PrevActionFlag = r?.prev_status ?? "";
                        // An empty prev_status takes the action value, so both flags start out
                        // equal.
                        if (string.IsNullOrEmpty(itotal.PrevActionFlag)) itotal.PrevActionFlag = r?.action ?? "";
                        itotal.ReasonOrRemark = "";
                        itotal.SGSTAmt = r?.samt ?? 0;
                        itotal.STIN = r?.stin ?? "";
                        itotal.SupplierFilingStatus = r?.srcfilstatus ?? "";
                        itotal.TaxableValue = r?.txval ?? 0;
                        itotal.ReasonOrRemark = r?.remarks ?? "";
                        itotal.ItcRedRequired = r?.itcRedReq ?? "";
                        // Missing declared amounts become 0, and missing blocked flags become "".
                        itotal.DeclaredIgstAmt = r?.declIgst ?? 0;
                        itotal.DeclaredCgstAmt = r?.declCgst ?? 0;
                        itotal.DeclaredSgstAmt = r?.declSgst ?? 0;
                        itotal.DeclaredCessAmt = r?.declCess ?? 0;
                        itotal.IsItcRedReqBlocked = r?.isItcRedReqBlocked ?? "";
                        itotal.IsRemarksBlocked = r?.isRemarksBlocked ?? "";
                        Ims.B2BCDNRA.Add(itotal);
                        Pos = Pos + 1;
                    }
                }
            }
            return Pos;
        }
    }
}
