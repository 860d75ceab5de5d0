/*
 * Builds the tax paid, tax paid amendment and registered-buyer credit/debit note sections of a
 * GSTR1A JSON payload from the row lists of a Gstr1 model. Each method skips rows whose
 * ctlUploadFlag is "U", groups the rest on a key, writes one JSON group per key with the matching
 * rows as items, and sets PayLoadGeneratedFlag to 1 on each row it writes. All three share one
 * record budget through the ref CurrentProcessRecords counter, which they check against
 * MaxPayloadRecords before each group or note. Each method returns the number of item rows
 * written, not the number of groups.
 */
using System;
using System.Collections.Generic;
using System.Linq;


namespace EvviTo.Core
{
    public static partial class GSTR1ATools
    {
        /// <summary>
        /// The counter counts groups, while the return value counts items. For example, with
        /// MaxPayloadRecords 5 and CurrentProcessRecords 3 on entry, at most two groups are written
        /// before the loop breaks. Rows in the groups that are not written keep their
        /// PayLoadGeneratedFlag.
        /// </summary>
        public static int AssignTaxPaidtoJson(Gstr1 gstr1A, JsonModels.Gstr1AJson jGSTR1A, ref int CurrentProcessRecords, int MaxPayloadRecords)
        {
            int NoOfRecords = 0;
            // A null list makes the comparison false, so txpd is left as it was. A list whose rows
            // are all marked "U" still replaces txpd with an empty list.
            if (gstr1A.taxPaid?.Count > 0)
            {
                jGSTR1A.txpd = new List<JsonModels.Gstr1AJson.Txpd>();
                // Distinct works on the whole anonymous key, so two rows with the same POS, supply
                // type and percent but different action flags become two groups. Each of those
                // groups collects only the rows that match its whole key.
                var RegDealerlist = gstr1A.taxPaid.Where(x => x.ctlUploadFlag != "U").Select(x => new { ActionFlag = x.ActionFlag, POS = x.POS, SupplyType = x.SupplyType, DifferentialPercent = x.DifferentialPercent }).Distinct();
                foreach (var s in RegDealerlist)
                {
                     // The check comes before the increment, so the counter never goes past
                     // MaxPayloadRecords. Groups added before the break stay in txpd.
                     if (CurrentProcessRecords + 1 > MaxPayloadRecords) { break; }
                    CurrentProcessRecords++;
                    JsonModels.Gstr1AJson.Txpd jct = new JsonModels.Gstr1AJson.Txpd();
                    // An action flag outside ActionFlagAllowedList leaves flag unassigned rather
                    // than copying it.
                    if (ActionFlagAllowedList.Contains(s.ActionFlag ?? ""))
                    {
                        jct.flag = s.ActionFlag ?? "";
                    }
                    
                    jct.pos = s.POS ?? "";
                    jct.sply_ty = s.SupplyType ?? "";
                    // A null percent is written as 0, but the group key keeps the null, so item
                    // matching below still compares null with null.
                    jct.diff_percent = s.DifferentialPercent ?? 0;

                    jct.itms = new List<JsonModels.Gstr1AJson.Txpd.Itm5>();

                    // Items are matched on the whole group key, including ActionFlag, and rows
                    // already marked "U" are not sent again.
                    foreach (var a in gstr1A.taxPaid.Where(x => x.POS == s.POS
                                                                      && x.ctlUploadFlag != "U"
                                                                      && x.ActionFlag == s.ActionFlag
                                                                      && x.SupplyType == s.SupplyType
                                                                      && x.DifferentialPercent == s.DifferentialPercent).OrderBy(x => x.Rate))
                    {
                        JsonModels.Gstr1AJson.Txpd.Itm5 jb2b = new JsonModels.Gstr1AJson.Txpd.Itm5();

                        // Missing amounts become 0 before the cast to double.
                        jb2b.ad_amt = (double)(a?.AdvanceAdjustedAmount ?? 0);
                        jb2b.camt = (double)(a?.CGSTAmt ?? 0);
                        jb2b.csamt = (double)(a?.InvCessAmt ?? 0);
                        jb2b.iamt = (double)(a?.IGSTAmt ?? 0);
                        jb2b.rt = (double)(a?.Rate ?? 0);
                        jb2b.samt = (double)(a?.SGSTAmt ?? 0);
                        // Only rows that are actually written are marked.
                        a.PayLoadGeneratedFlag = 1;

                        jct.itms.Add(jb2b);
                        NoOfRecords++;
                    }
                    // Every group has at least one item, because its key came from a row that
                    // passes the same filter.
                    jGSTR1A.txpd.Add(jct);
                }
            }
            return NoOfRecords;
        }


        /// <summary>
        /// Same scheme as the tax paid section, with OriginalMonth added to the group key. Items
        /// are matched on the whole group key, so one amendment group carries only rows from
        /// its own original month.
        /// </summary>
        public static int AssignTaxPaidAmedmenttoJson(Gstr1 gstr1A, JsonModels.Gstr1AJson jGSTR1A, ref int CurrentProcessRecords, int MaxPayloadRecords)
        {
            int NoOfRecords = 0;
            // The same null and empty-list handling as the tax paid section applies here, with the
            // result going to txpda.
            if (gstr1A.taxPaidAmedment?.Count > 0)
            {
                jGSTR1A.txpda = new List<JsonModels.Gstr1AJson.Txpda>();
                var RegDealerlist = gstr1A.taxPaidAmedment.Where(x=> x.ctlUploadFlag != "U").Select(x => new { ActionFlag = x.ActionFlag, OriginalMonth = x.OriginalMonth, POS = x.POS, SupplyType = x.SupplyType, DifferentialPercent = x.DifferentialPercent }).Distinct();
                foreach (var s in RegDealerlist)
                {
                     // The budget check works as in the tax paid section: groups already added are
                     // kept, and the rest are left unflagged.
                     if (CurrentProcessRecords + 1 > MaxPayloadRecords) { break; }
                    CurrentProcessRecords++;
                    JsonModels.Gstr1AJson.Txpda jctam = new JsonModels.Gstr1AJson.Txpda();
                    if (ActionFlagAllowedList.Contains(s.ActionFlag ?? ""))
                    {
                        jctam.flag = s.ActionFlag ?? "";
                    }
                    
                    // A null original month becomes an empty string in the output, while matching
                    // still uses the raw key value.
                    jctam.omon = s.OriginalMonth ?? "";
                    jctam.pos = s.POS ?? "";
                    jctam.sply_ty = s.SupplyType ?? "";
                    jctam.diff_percent = s.DifferentialPercent ?? 0;
                    
                    jctam.itms = new List<JsonModels.Gstr1AJson.Txpda.TxpdaItm>();

                    foreach (var a in gstr1A.taxPaidAmedment.Where(x => x.POS == s.POS
                                                                      && x.ctlUploadFlag != "U"
                                                                      && x.ActionFlag == s.ActionFlag
                                                                      && x.OriginalMonth == s.OriginalMonth
                                                                      && x.SupplyType == s.SupplyType
                                                                      && x.DifferentialPercent == s.DifferentialPercent).OrderBy(x => x.Rate))
                    {
                        JsonModels.Gstr1AJson.Txpda.TxpdaItm jb2b = new JsonModels.Gstr1AJson.Txpda.TxpdaItm();

                        // Each amount and the rate default to 0 when null.
                        jb2b.ad_amt = (double)(a?.AdvanceAdjustedAmount ?? 0);
                        jb2b.camt = (double)(a?.CGSTAmt ?? 0);
                        jb2b.csamt = (double)(a?.InvCessAmt ?? 0);
                        jb2b.iamt = (double)(a?.IGSTAmt ?? 0);
                        jb2b.rt = (double)(a?.Rate ?? 0);
                        jb2b.samt = (double)(a?.SGSTAmt ?? 0);
                        // The row is flagged only once it has become an item of a written group.
                        a.PayLoadGeneratedFlag = 1;

                        jctam.itms.Add(jb2b);
                        NoOfRecords++;
                    }
                    // The group is added after all of its items, so it is never added partly
                    // filled.
                    jGSTR1A.txpda.Add(jctam);
                }
            }
            return NoOfRecords;
        }

        /// <summary>
        /// The budget counts notes, not buyers or items, so one note may carry any number of item
        /// lines. The method returns early when the budget runs out.
        /// </summary>
        public static int AssignCdnrtoJson(Gstr1 gstr1A, JsonModels.Gstr1AJson jGSTR1A, ref int CurrentProcessRecords, int MaxPayloadRecords)
        {
            int NoOfRecords = 0;
            if (gstr1A.CreditDebitsRegDealer?.Count > 0)
            {
                jGSTR1A.cdnr = new List<JsonModels.Gstr1AJson.Cdnr>();
                // Distinct keeps a null GSTIN as its own buyer.
                var cdnrlist = gstr1A.CreditDebitsRegDealer.Where(x=> x.ctlUploadFlag != "U").Select(x => x.CGSTIN).Distinct();

                //Customer wise iteration
                foreach (var r in cdnrlist)
                {
                    JsonModels.Gstr1AJson.Cdnr jcdnr = new JsonModels.Gstr1AJson.Cdnr();

                    // A null buyer GSTIN stays null in ctin, and others are trimmed. Matching
                    // below uses the untrimmed value, so GSTINs that differ only by surrounding
                    // spaces form separate buyer entries with the same ctin.
                    if (r == null)
                    {
                        jcdnr.ctin = r;
                    }
                    else
                    {
                        jcdnr.ctin = r?.ToString().Trim();
                    }
                    // Each note takes its header fields, such as checksum, invoice value and place
                    // of supply, from the first row of its type/date/number group in list order.
                    // Notes are emitted in order of type, then date, then number.
                    jcdnr.nt = new List<JsonModels.Gstr1AJson.Cdnr.Nt>();

                    //Credit or Debit wise iteration
                    foreach (var cdn in gstr1A.CreditDebitsRegDealer.Where(x => x.CGSTIN == r && x.ctlUploadFlag != "U").GroupBy(x => new { x.NoteType, x.NoteDate, x.NoteNum }).Select(g => g.First()).Select(x => new { ctlUploadFlag = x.ctlUploadFlag, ActionFlag = x.ActionFlag, CheckSum = x.CheckSum, NoteType = x.NoteType, NoteNum = x.NoteNum, NoteDate = x.NoteDate, PreGSTRegime = x.PreGSTRegime, InvoiceNum = x.InvoiceNum, InvoiceDate = x.InvoiceDate, InvoiceValue = x.InvoiceValue, DifferentialPercent = x.DifferentialPercent, PlaceOfSupply = x.PlaceOfSupply, ReverseCharge = x.ReverseCharge, InvoiceType = x.InvoiceType }).Distinct().OrderBy(x => x.NoteType).ThenBy(x => x.NoteDate).ThenBy(x => x.NoteNum))
                    {
                         // When the budget is used up, the partly filled buyer is still added so
                         // its processed notes are not lost, unless it holds none yet. Returning
                         // here also skips all the remaining buyers.
                         if (CurrentProcessRecords + 1 > MaxPayloadRecords) { if (jcdnr.nt.Count > 0) jGSTR1A.cdnr.Add(jcdnr); return NoOfRecords; }
                        // One unit of budget is used per note, whatever its line count.
                        CurrentProcessRecords++;

                        JsonModels.Gstr1AJson.Cdnr.Nt jb2bi = new JsonModels.Gstr1AJson.Cdnr.Nt();
                        jb2bi.chksum = cdn.CheckSum ?? "";
                        if (ActionFlagAllowedList.Contains(cdn.ActionFlag ?? ""))
                        {
                            jb2bi.flag = cdn.ActionFlag ?? "";
                        }
                        jb2bi.ntty = cdn.NoteType ?? "";
                        // When NoteDate is null, nt_dt is left unassigned.
                        if (cdn.NoteDate != null && cdn.NoteDate.HasValue)
                        {
                            jb2bi.nt_dt = cdn.NoteDate.Value;
                        }
                        // The note number is trimmed only for output. Item matching below compares
                        // the raw NoteNum.
                        jb2bi.nt_num = cdn.NoteNum?.ToString().Trim() ?? "";
                        jb2bi.pos = cdn.PlaceOfSupply ?? "";
                        jb2bi.rchrg = cdn.ReverseCharge ?? "";
                        jb2bi.inv_typ = cdn.InvoiceType ?? "";
                        // A null invoice value and a null percent are both written as 0.
                        jb2bi.val = (double)(cdn.InvoiceValue ?? 0);
                        jb2bi.diff_percent = (double)(cdn.DifferentialPercent ?? 0);

                        jb2bi.itms = new List<JsonModels.Gstr1AJson.Cdnr.Nt.Itm3>();

                        // The running position is used as a fallback item number.
                        int num = 1;
                        // Rows not yet uploaded are matched on buyer, type, date and number. Rows with the same
                        // number but a different date fall into another note.
                        foreach (var i in gstr1A.CreditDebitsRegDealer.Where(x => x.CGSTIN == r
                        && x.NoteType == cdn.NoteType
                        && x.NoteDate == cdn.NoteDate
                        && x.NoteNum == cdn.NoteNum
                        && x.ctlUploadFlag != "U").OrderBy(x => x.LineNo))
                        {
                            JsonModels.Gstr1AJson.Cdnr.Nt.Itm3 jitm = new JsonModels.Gstr1AJson.Cdnr.Nt.Itm3();
                            // A LineNo of 0 or null takes the running position, and any other
                            // value is used as is. For example, LineNo values 0, 0 and 7, in that
                            // sorted order, become item numbers 1, 2 and 7, because num advances
                            // on every item.
                            if ((i?.LineNo ?? 0) == 0) { jitm.num = num; } else { jitm.num = i?.LineNo ?? num; }
                            jitm.itm_det = new JsonModels.Gstr1AJson.Cdnr.Nt.Itm3.ItmDet3();
                            jitm.itm_det.camt = (double)(i?.CGSTAmt ?? 0);
                            jitm.itm_det.csamt = (double)(i?.InvCessAmt ?? 0);
                            jitm.itm_det.iamt = (double)(i?.IGSTAmt ?? 0);
                            jitm.itm_det.rt = (double)(i?.Rate ?? 0);
                            jitm.itm_det.samt = (double)(i?.SGSTAmt ?? 0);
                            jitm.itm_det.txval = (double)(i?.TaxableValue ?? 0);
                            // The source row is marked once its item is built.
                            i.PayLoadGeneratedFlag = 1;
                            jb2bi.itms.Add(jitm);
                            num++;
                            NoOfRecords++;
                        }
                        // Every note has at least one item, because its key came from a row that
                        // passes the same filter.
                        jcdnr.nt.Add(jb2bi);
                    }
                    // This line is reached only when the budget lasted through every note of the
                    // buyer.
                    jGSTR1A.cdnr.Add(jcdnr);
                }
            }
            // The count covers item lines across all buyers written in this call.
            return NoOfRecords;
        }

    }

}
