/*
 * Converts notice data between locally held reference records and the JSON payloads for the
 * return-compliance exchange. The two Assign methods go outward: they read one
 * DbDRC01CReferenceIdDetail and fill a reply payload or a file payload. The two Extract methods go
 * inward: one merges a reference list into a DRC01CModel, and the other copies one notice summary
 * onto a single record. The record's nine reason flags, explanations and ARN rows with their
 * TaxpayerAction marker are the state both directions share. The Assign methods read that state
 * back; the summary extraction writes it, except for TaxpayerAction.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using EvviTo.JsonModels;
using static EvviTo.JsonModels.ReturnComplianceDRC01CJsonModel;
using System.Security;
using static EvviTo.Core.DRC01CModel;

namespace EvviTo.Core
{
    /// <summary>
    /// Stateless helpers. Every method changes the objects passed to it in place and returns
    /// nothing, so the caller owns and supplies both the payload and the record.
    /// </summary>
    public static class DRC01CTool
    {
       
        #region Retrieve Form
        /// <summary>
        /// Builds a reply payload from one stored record, and a null record leaves jDrc01C
        /// untouched. ARN rows are split by TaxpayerAction: rows marked "D" go to deldrc03arn and
        /// all others go to drc03arn. Reasons are emitted only when their selected flag is true, in
        /// the fixed order INTXN01 through OTHER09. For example, if only the INADV02 and OTHER09
        /// flags are true, reasons holds exactly those two entries in that order.
        /// </summary>
        public static void AssignDrc01CToReturnComplianceJson(string GSTIN, DbDRC01CReferenceIdDetail Drc01CRefDetail, ReplyToReturnComplianceDrc01CJson jDrc01C)
        {
            if (Drc01CRefDetail != null)
            {
                // The record is already known to be non-null, so each fallback applies only when
                // that one field is null. The form type defaults to "DRC01C", and the other fields
                // default to an empty string.
                jDrc01C.frmtyp = Drc01CRefDetail?.FormType ?? "DRC01C";
                jDrc01C.refid = Drc01CRefDetail?.ReferenceID ?? "";
                jDrc01C.rtnprd = Drc01CRefDetail?.FilingPeriod ?? "";
                jDrc01C.docid = Drc01CRefDetail?.SuppDocumentID ?? "";

                // The GSTIN comes from the caller rather than from the record.
                jDrc01C.gstin = GSTIN;
                // ARNDetails holds one row per tax head, so one receipt with tax and interest rows
                // appears twice there. Distinct collapses it to one ARN here. Rows with an empty
                // ARN are skipped, and a null ARNDetails gives an empty list.
                jDrc01C.drc03arn = Drc01CRefDetail?.ARNDetails?.Where(x => x.TaxpayerAction != "D" && !String.IsNullOrEmpty(x.ARN))?.Select(x => x.ARN)?.Distinct()?.ToList() ?? new List<string>();
                if (jDrc01C.drc03arn == null)
                {
                    jDrc01C.drc03arn = new List<string>();
                }

                // A new list is assigned, so reasons from an earlier call on the same payload do
                // not accumulate.
                jDrc01C.reasons = new List<ReplyToReturnComplianceDrc01CJson.MismmatchReason>();
                // The flag is read through Value, so every one of the nine flags must hold true or
                // false before this runs. ExtractReturnComplianceSummary assigns all nine.
                if(Drc01CRefDetail.IsReasonINTXN01Selected.Value == true)
                {
                    jDrc01C.reasons.Add(new ReplyToReturnComplianceDrc01CJson.MismmatchReason()
                    {
                        rsncd = "INTXN01",
                        rsn = Drc01CRefDetail.INTXN01Explaination,
                    });
                }
                // Each block below follows the same pattern, and the order of the blocks sets the
                // order of the entries in reasons.
                if (Drc01CRefDetail.IsReasonINADV02Selected.Value == true)
                {
                    jDrc01C.reasons.Add(new ReplyToReturnComplianceDrc01CJson.MismmatchReason()
                    {
                        rsncd = "INADV02",
                        rsn = Drc01CRefDetail.INADV02Explaination,
                    });
                }
                if (Drc01CRefDetail.IsReasonNOREF03Selected.Value == true)
                {
                    jDrc01C.reasons.Add(new ReplyToReturnComplianceDrc01CJson.MismmatchReason()
                    {
                        rsncd = "NOREF03",
                        rsn = Drc01CRefDetail.NOREF03Explaination,
                    });
                }
                if (Drc01CRefDetail.IsReasonINWR204Selected.Value == true)
                {
                    jDrc01C.reasons.Add(new ReplyToReturnComplianceDrc01CJson.MismmatchReason()
                    {
                        rsncd = "INWR204",
                        rsn = Drc01CRefDetail.INWR204Explaination,
                    });
                }
                if (Drc01CRefDetail.IsReasonEXREV05Selected.Value == true)
                {
                    jDrc01C.reasons.Add(new ReplyToReturnComplianceDrc01CJson.MismmatchReason()
                    {
                        rsncd = "EXREV05",
                        rsn = Drc01CRefDetail.EXREV05Explaination,
                    });
                }
                if (Drc01CRefDetail.IsReasonRECRE06Selected.Value == true)
                {
                    jDrc01C.reasons.Add(new ReplyToReturnComplianceDrc01CJson.MismmatchReason()
                    {
                        rsncd = "RECRE06",
                        rsn = Drc01CRefDetail.RECRE06Explaination,
                    });
                }
                if (Drc01CRefDetail.IsReasonITFIL07Selected.Value == true)
                {
                    jDrc01C.reasons.Add(new ReplyToReturnComplianceDrc01CJson.MismmatchReason()
                    {
                        rsncd = "ITFIL07",
                        rsn = Drc01CRefDetail.ITFIL07Explaination,
                    });
                }
                if (Drc01CRefDetail.IsReasonINCR308Selected.Value == true)
                {
                    jDrc01C.reasons.Add(new ReplyToReturnComplianceDrc01CJson.MismmatchReason()
                    {
                        rsncd = "INCR308",
                        rsn = Drc01CRefDetail.INCR308Explaination,
                    });
                }
                // OTHER09 is checked last, so when it is selected it is always the final entry.
                if (Drc01CRefDetail.IsReasonOTHER09Selected.Value == true)
                {
                    jDrc01C.reasons.Add(new ReplyToReturnComplianceDrc01CJson.MismmatchReason()
                    {
                        rsncd = "OTHER09",
                        rsn = Drc01CRefDetail.OTHER09Explaination,
                    });
                }

                // Unlike drc03arn, this list is not made distinct. An ARN whose tax and interest
                // rows are both marked "D" therefore appears twice.
                jDrc01C.deldrc03arn = Drc01CRefDetail?.ARNDetails?.Where(x => x.TaxpayerAction == "D" && !String.IsNullOrEmpty(x.ARN))?.Select(x => x.ARN)?.ToList() ?? new List<string>();
                if (jDrc01C.deldrc03arn == null)
                {
                    jDrc01C.deldrc03arn = new List<string>();
                }
            }
        }


        /// <summary>
        /// Fills the file payload with the same header fields and active-ARN list as the reply
        /// method. It sets no deleted-ARN list. Reasons always holds all nine codes whatever the
        /// flags say. An unselected reason carries whatever explanation the record holds, which
        /// ExtractReturnComplianceSummary sets to "" for a code it did not find. A null record
        /// leaves jDrc01C untouched.
        /// </summary>
        public static void AssignDrc01CToFileReturnComplianceJson(string GSTIN, DbDRC01CReferenceIdDetail Drc01CRefDetail, FileReturnComplianceDRC01C jDrc01C)
        {
            if (Drc01CRefDetail != null)
            {
                jDrc01C.frmtyp = Drc01CRefDetail?.FormType ?? "DRC01C";
                jDrc01C.refid = Drc01CRefDetail?.ReferenceID ?? "";
                jDrc01C.rtnprd = Drc01CRefDetail?.FilingPeriod ?? "";
                jDrc01C.docid = Drc01CRefDetail?.SuppDocumentID ?? "";

                jDrc01C.gstin = GSTIN;
                // Same rule as the reply method: rows not marked "D", non-empty ARN, one entry per
                // distinct ARN.
                jDrc01C.drc03arn = Drc01CRefDetail?.ARNDetails?.Where(x => x.TaxpayerAction != "D" && !String.IsNullOrEmpty(x.ARN))?.Select(x => x.ARN)?.Distinct()?.ToList() ?? new List<string>();
                if (jDrc01C.drc03arn == null)
                {
                    jDrc01C.drc03arn = new List<string>();
                }

                // The selected flags are not consulted here. The list always has nine entries in
                // the fixed order INTXN01 through OTHER09, and a fresh list stops repeated calls
                // from piling up entries.
                jDrc01C.reasons = new List<FileReturnComplianceDRC01C.MismmatchReason>();
                jDrc01C.reasons.Add(new FileReturnComplianceDRC01C.MismmatchReason()
                {
                    rsncd = "INTXN01",
                    rsn = Drc01CRefDetail.INTXN01Explaination,
                });
                jDrc01C.reasons.Add(new FileReturnComplianceDRC01C.MismmatchReason()
                {
                    rsncd = "INADV02",
                    rsn = Drc01CRefDetail.INADV02Explaination,
                });
                jDrc01C.reasons.Add(new FileReturnComplianceDRC01C.MismmatchReason()
                {
                    rsncd = "NOREF03",
                    rsn = Drc01CRefDetail.NOREF03Explaination,
                });
                jDrc01C.reasons.Add(new FileReturnComplianceDRC01C.MismmatchReason()
                {
                    rsncd = "INWR204",
                    rsn = Drc01CRefDetail.INWR204Explaination,
                });
                jDrc01C.reasons.Add(new FileReturnComplianceDRC01C.MismmatchReason()
                {
                    rsncd = "EXREV05",
                    rsn = Drc01CRefDetail.EXREV05Explaination,
                });
                jDrc01C.reasons.Add(new FileReturnComplianceDRC01C.MismmatchReason()
                {
                    rsncd = "RECRE06",
                    rsn = Drc01CRefDetail.RECRE06Explaination,
                });
                jDrc01C.reasons.Add(new FileReturnComplianceDRC01C.MismmatchReason()
                {
                    rsncd = "ITFIL07",
                    rsn = Drc01CRefDetail.ITFIL07Explaination,
                });
                jDrc01C.reasons.Add(new FileReturnComplianceDRC01C.MismmatchReason()
                {
                    rsncd = "INCR308",
                    rsn = Drc01CRefDetail.INCR308Explaination,
                });
                jDrc01C.reasons.Add(new FileReturnComplianceDRC01C.MismmatchReason()
                {
                    rsncd = "OTHER09",
                    rsn = Drc01CRefDetail.OTHER09Explaination,
                });
            }
        }

        #endregion

        #region Retrieve From

        /// <summary>
        /// Merges the server's reference list into Drc01C.ReferenceIDList, matching on ReferenceID.
        /// Nothing happens when the payload or its refidlist is null. Unknown references become new
        /// records. Known references get only their status and profile refreshed, so their filing
        /// period and FY stay as first stored. References held locally but missing from the payload
        /// are never removed.
        /// </summary>
        public static void ExtractReturnComplianceReferenceList(ReturnComplianceListJson jDrc01C , DRC01CModel Drc01C)
        {
            if (jDrc01C != null && jDrc01C.refidlist != null)
            {
                // Creates the collection on first use so the lookup and Add below have something
                // to work on.
                if (Drc01C.ReferenceIDList == null)
                {
                    Drc01C.ReferenceIDList = new ObservableCollection<DbDRC01CReferenceIdDetail>();
                }

                foreach (var item in jDrc01C.refidlist)
                {
                    // The lookup is linear and sees records added earlier in this same loop. If a
                    // refid appears twice in the payload, one record is created and the later
                    // entry's status and profile win.
                    var Drc01CReferenceDetail = Drc01C.ReferenceIDList.FirstOrDefault(x => x.ReferenceID == item.refid);
                    if (Drc01CReferenceDetail == null)
                    {
                        Drc01CReferenceDetail = new DbDRC01CReferenceIdDetail();
                        Drc01CReferenceDetail.ReferenceID = item.refid;
                        // A new record takes its parent id and form type from the model, not from
                        // the list entry.
                        Drc01CReferenceDetail.Drc01CId = Drc01C.Drc01CId;
                        Drc01CReferenceDetail.FilingPeriod = item.rtnprd;
                        Drc01CReferenceDetail.FormType = Drc01C.FormType;
                        Drc01CReferenceDetail.ProfileType = item.profile;
                        // FY is derived once from the entry's filing period when the record is
                        // created.
                        Drc01CReferenceDetail.FY = Shared.GetFYFromFilingPeriod(item.rtnprd);

                        Drc01C.ReferenceIDList.Add(Drc01CReferenceDetail);
                    }

                    // These run for both new and existing records, so status and profile always
                    // reflect the latest list.
                    Drc01CReferenceDetail.Status = item.status;
                    Drc01CReferenceDetail.ProfileType = item.profile;
                }
            }
        }

        /// <summary>
        /// Copies one notice summary onto its local record. Both arguments must be non-null, or
        /// nothing changes. Scalar fields and all nine reasons are always overwritten. Mismatch
        /// rows and ARN rows are upserted.
        /// </summary>
        public static void ExtractReturnComplianceSummary(ReturnComplianceDRC01CSummaryJson jDrc01C, DbDRC01CReferenceIdDetail Drc01CRefDetail)
        {
            if(jDrc01C != null && Drc01CRefDetail != null)
            {
                // Null status or profile values are stored as "" rather than null.
                Drc01CRefDetail.Status = jDrc01C.status ?? "";
                Drc01CRefDetail.ProfileType = jDrc01C.profile ?? "";
                // When suppdoc is absent, all five document fields become "". A document recorded
                // earlier is cleared rather than kept.
                Drc01CRefDetail.SuppDocumentID = jDrc01C?.suppdoc?.id??"";
                Drc01CRefDetail.SuppTypeOfDocument = jDrc01C?.suppdoc?.ty ?? "";
                Drc01CRefDetail.ContentType = jDrc01C?.suppdoc?.ct ?? "";
                Drc01CRefDetail.DocumentName = jDrc01C?.suppdoc?.docname ?? "";
                Drc01CRefDetail.DocumentHash = jDrc01C?.suppdoc?.hash ?? "";

                // A reason counts as selected only if its code is present and has a non-empty
                // explanation. For example, {rsncd "INTXN01", rsn ""} leaves the flag false and
                // the explanation "". A missing code or a null reasons list also clears it, and
                // when a code appears twice the first entry wins.
                var Reason = jDrc01C?.reasons?.FirstOrDefault(x => x.rsncd == "INTXN01");
                if (Reason != null && !String.IsNullOrEmpty(Reason.rsn))
                {
                    Drc01CRefDetail.IsReasonINTXN01Selected = true;
                    Drc01CRefDetail.INTXN01Explaination = Reason.rsn;
                }
                else
                {
                    Drc01CRefDetail.IsReasonINTXN01Selected = false;
                    Drc01CRefDetail.INTXN01Explaination = "";
                }


                // The same select-or-clear rule repeats for each remaining code, so after this
                // method all nine flags hold true or false.
                Reason = jDrc01C?.reasons?.FirstOrDefault(x => x.rsncd == "INADV02");
                if (Reason != null && !String.IsNullOrEmpty(Reason.rsn))
                {
                    Drc01CRefDetail.IsReasonINADV02Selected = true;
                    Drc01CRefDetail.INADV02Explaination = Reason.rsn;
                }
                else
                {
                    Drc01CRefDetail.IsReasonINADV02Selected = false;
                    Drc01CRefDetail.INADV02Explaination = "";
                }

                Reason = jDrc01C?.reasons?.FirstOrDefault(x => x.rsncd == "NOREF03");
                if (Reason != null && !String.IsNullOrEmpty(Reason.rsn))
                {
                    Drc01CRefDetail.IsReasonNOREF03Selected = true;
                    Drc01CRefDetail.NOREF03Explaination = Reason.rsn;
                }
                else
                {
                    Drc01CRefDetail.IsReasonNOREF03Selected = false;
                    Drc01CRefDetail.NOREF03Explaination = "";
                }

                Reason = jDrc01C?.reasons?.FirstOrDefault(x => x.rsncd == "INWR204");
                if (Reason != null && !String.IsNullOrEmpty(Reason.rsn))
                {
                    Drc01CRefDetail.IsReasonINWR204Selected = true;
                    Drc01CRefDetail.INWR204Explaination = Reason.rsn;
                }
                else
                {
                    Drc01CRefDetail.IsReasonINWR204Selected = false;
                    Drc01CRefDetail.INWR204Explaination = "";
                }

                Reason = jDrc01C?.reasons?.FirstOrDefault(x => x.rsncd == "EXREV05");
                if (Reason != null && !String.IsNullOrEmpty(Reason.rsn))
                {
                    Drc01CRefDetail.IsReasonEXREV05Selected = true;
                    Drc01CRefDetail.EXREV05Explaination = Reason.rsn;
                }
                else
                {
                    Drc01CRefDetail.IsReasonEXREV05Selected = false;
                    Drc01CRefDetail.EXREV05Explaination = "";
                }

                Reason = jDrc01C?.reasons?.FirstOrDefault(x => x.rsncd == "RECRE06");
                if (Reason != null && !String.IsNullOrEmpty(Reason.rsn))
                {
                    Drc01CRefDetail.IsReasonRECRE06Selected = true;
                    Drc01CRefDetail.RECRE06Explaination = Reason.rsn;
                }
                else
                {
                    Drc01CRefDetail.IsReasonRECRE06Selected = false;
                    Drc01CRefDetail.RECRE06Explaination = "";
                }

                Reason = jDrc01C?.reasons?.FirstOrDefault(x => x.rsncd == "ITFIL07");
                if (Reason != null && !String.IsNullOrEmpty(Reason.rsn))
                {
                    Drc01CRefDetail.IsReasonITFIL07Selected = true;
                    Drc01CRefDetail.ITFIL07Explaination = Reason.rsn;
                }
                else
                {
                    Drc01CRefDetail.IsReasonITFIL07Selected = false;
                    Drc01CRefDetail.ITFIL07Explaination = "";
                }

                Reason = jDrc01C?.reasons?.FirstOrDefault(x => x.rsncd == "INCR308");
                if (Reason != null && !String.IsNullOrEmpty(Reason.rsn))
                {
                    Drc01CRefDetail.IsReasonINCR308Selected = true;
                    Drc01CRefDetail.INCR308Explaination = Reason.rsn;
                }
                else
                {
                    Drc01CRefDetail.IsReasonINCR308Selected = false;
                    Drc01CRefDetail.INCR308Explaination = "";
                }

                Reason = jDrc01C?.reasons?.FirstOrDefault(x => x.rsncd == "OTHER09");
                if (Reason != null && !String.IsNullOrEmpty(Reason.rsn))
                {
                    Drc01CRefDetail.IsReasonOTHER09Selected = true;
                    Drc01CRefDetail.OTHER09Explaination = Reason.rsn;
                }
                else
                {
                    Drc01CRefDetail.IsReasonOTHER09Selected = false;
                    Drc01CRefDetail.OTHER09Explaination = "";
                }

                // MismatchDetails must already exist, because unlike ARNDetails it is not created
                // here. Rows are matched by return type alone. An existing row for that type is
                // overwritten, including its FilingPeriod, with this summary's rtnprd. Rows for
                // types missing from the payload remain.
                if(jDrc01C.mismatch != null)
                {
                    foreach(var item in jDrc01C.mismatch)
                    {
                        // New records whether the row was freshly built, so it is added exactly
                        // once after its fields are filled.
                        bool New = false;
                        var Mismatch = Drc01CRefDetail.MismatchDetails.FirstOrDefault(x => x.FormType == item.rtntyp);
                        if (Mismatch == null)
                        {
                            New = true;
                            Mismatch = new DbDRC01CReferenceIdDetail.DbDRC01CMismatchDetail();
                            Mismatch.Drc01CRefId = Drc01CRefDetail.Drc01CRefId;
                            Mismatch.FormType = "";
                            Mismatch.FilingPeriod = "";
                        }

                        Mismatch.FormType = item.rtntyp;
                        Mismatch.FilingPeriod = jDrc01C.rtnprd??"";
                        // A null entry or null amount is stored as 0.
                        Mismatch.Igst = item?.igst??0;
                        Mismatch.Cgst = item?.cgst??0;
                        Mismatch.Sgst = item?.sgst??0;
                        Mismatch.Cess = item?.cess??0;
                        Mismatch.Total = item?.ttl??0;

                        if(New == true)
                        {
                            Drc01CRefDetail.MismatchDetails.Add(Mismatch);
                        }
                    }
                }

                // The overall difference is stored as one more mismatch row with the fixed form
                // type "DIFFERENCE".
                if (jDrc01C.diff != null)
                {
                    bool New = false;
                    // Unlike the per-return rows, this row is matched on filing period as well as
                    // form type. A summary for another rtnprd therefore adds a second "DIFFERENCE"
                    // row instead of overwriting the first.
                    var Mismatch = Drc01CRefDetail.MismatchDetails.FirstOrDefault(x => x.FilingPeriod == jDrc01C.rtnprd && x.FormType == "DIFFERENCE");
                    if (Mismatch == null)
                    {
                        New = true;
                        Mismatch = new DbDRC01CReferenceIdDetail.DbDRC01CMismatchDetail();
                        Mismatch.Drc01CRefId = Drc01CRefDetail.Drc01CRefId;
                        Mismatch.FormType = "";
                        Mismatch.FilingPeriod = "";
                    }

                    Mismatch.FormType = "DIFFERENCE";
                    Mismatch.FilingPeriod = jDrc01C.rtnprd??"";
                    // Any missing amount in diff is stored as 0.
                    Mismatch.Igst = jDrc01C.diff?.igst??0;
                    Mismatch.Cgst = jDrc01C.diff?.cgst??0;
                    Mismatch.Sgst = jDrc01C.diff?.sgst??0;
                    Mismatch.Cess = jDrc01C.diff?.cess??0;
                    Mismatch.Total = jDrc01C.diff?.ttl??0;

                    if (New == true)
                    {
                        Drc01CRefDetail.MismatchDetails.Add(Mismatch);
                    }
                }

                // ARN rows are only added or updated, never removed. TaxpayerAction is not written
                // here, so a row already marked "D" stays excluded from drc03arn after a refresh.
                // A null drc03arn in the payload leaves ARNDetails as it was.
                if(jDrc01C.drc03arn != null)
                {

                    // Creates the collection on first use so the lookups and Adds below have
                    // something to work on.
                    if(Drc01CRefDetail.ARNDetails == null)
                    {
                        Drc01CRefDetail.ARNDetails = new ObservableCollection<DbDRC01CReferenceIdDetail.DbDRC01CARNDetail>();
                    }

                    // Each receipt is expanded into one row per tax head that is present (Tax,
                    // Interest, Late Fee, Penalty, Other). For example, a receipt with tax and
                    // interest yields two rows that share one ARN. A row already held for the same
                    // ARN and head is updated in place rather than added again. A receipt with no
                    // heads adds nothing.
                    foreach (var item in jDrc01C.drc03arn)
                    {
                        // Matching is on ARN plus the head label, so each receipt keeps at most
                        // one row per head.
                        if(item.head != null && item.head.tx != null)
                        {
                            DbDRC01CReferenceIdDetail.DbDRC01CARNDetail inv = Drc01CRefDetail.ARNDetails.FirstOrDefault(x => x.ARN == item.drc03arn && x.TaxHead == "Tax");
                            bool New = inv == null;
                            if (New)
                            {
                                inv = new DbDRC01CReferenceIdDetail.DbDRC01CARNDetail();
                            }
                            inv.ARN = item.drc03arn;
                            inv.Drc01CRefId = Drc01CRefDetail.Drc01CRefId;
                            // The row takes the receipt's own rtnprd, not the summary's period.
                            inv.FilingPeriod = item.rtnprd;
                            inv.TaxHead = "Tax";
                            // The head is known to be present, so a zero here only replaces a null
                            // amount.
                            inv.Igst = item?.head?.tx?.igst ?? 0;
                            inv.Cgst = item?.head?.tx?.cgst ?? 0;
                            inv.Sgst = item?.head?.tx?.sgst ?? 0;
                            inv.Cess = item?.head?.tx?.cess ?? 0;
                            inv.Total = item?.head?.tx?.ttl ?? 0;

                            if (New)
                            {
                                Drc01CRefDetail.ARNDetails.Add(inv);
                            }
                        }

                        // Interest amounts come from head.intr and are stored under the label
                        // "Interest".
                        if (item.head != null && item.head.intr != null)
                        {
                            DbDRC01CReferenceIdDetail.DbDRC01CARNDetail inv = Drc01CRefDetail.ARNDetails.FirstOrDefault(x => x.ARN == item.drc03arn && x.TaxHead == "Interest");
                            bool New = inv == null;
                            if (New)
                            {
                                inv = new DbDRC01CReferenceIdDetail.DbDRC01CARNDetail();
                            }
                            inv.ARN = item.drc03arn;
                            inv.Drc01CRefId = Drc01CRefDetail.Drc01CRefId;
                            inv.FilingPeriod = item.rtnprd;
                            inv.TaxHead = "Interest";
                            inv.Igst = item?.head?.intr?.igst ?? 0;
                            inv.Cgst = item?.head?.intr?.cgst ?? 0;
                            inv.Sgst = item?.head?.intr?.sgst ?? 0;
                            inv.Cess = item?.head?.intr?.cess ?? 0;
                            inv.Total = item?.head?.intr?.ttl ?? 0;

                            if (New)
                            {
                                Drc01CRefDetail.ARNDetails.Add(inv);
                            }
                        }

                        // Late fee amounts come from head.fee and are stored under the label "Late
                        // Fee". Any change to these labels must match the lookup string, or
                        // duplicate rows appear.
                        if (item.head != null && item.head.fee != null)
                        {
                            DbDRC01CReferenceIdDetail.DbDRC01CARNDetail inv = Drc01CRefDetail.ARNDetails.FirstOrDefault(x => x.ARN == item.drc03arn && x.TaxHead == "Late Fee");
                            bool New = inv == null;
                            if (New)
                            {
                                inv = new DbDRC01CReferenceIdDetail.DbDRC01CARNDetail();
                            }
                            inv.ARN = item.drc03arn;
                            inv.Drc01CRefId = Drc01CRefDetail.Drc01CRefId;
                            inv.FilingPeriod = item.rtnprd;
                            inv.TaxHead = "Late Fee";
                            inv.Igst = item?.head?.fee?.igst ?? 0;
                            inv.Cgst = item?.head?.fee?.cgst ?? 0;
                            inv.Sgst = item?.head?.fee?.sgst ?? 0;
                            inv.Cess = item?.head?.fee?.cess ?? 0;
                            inv.Total = item?.head?.fee?.ttl ?? 0;

                            if (New)
                            {
                                Drc01CRefDetail.ARNDetails.Add(inv);
                            }
                        }

                        // Penalty amounts come from head.pen and are stored under the label
                        // "Penalty".
                        if (item.head != null && item.head.pen != null)
                        {
                            DbDRC01CReferenceIdDetail.DbDRC01CARNDetail inv = Drc01CRefDetail.ARNDetails.FirstOrDefault(x => x.ARN == item.drc03arn && x.TaxHead == "Penalty");
                            bool New = inv == null;
                            if (New)
                            {
                                inv = new DbDRC01CReferenceIdDetail.DbDRC01CARNDetail();
                            }
                            inv.ARN = item.drc03arn;
                            inv.Drc01CRefId = Drc01CRefDetail.Drc01CRefId;
                            inv.FilingPeriod = item.rtnprd;
                            inv.TaxHead = "Penalty";
                            inv.Igst = item?.head?.pen?.igst ?? 0;
                            inv.Cgst = item?.head?.pen?.cgst ?? 0;
                            inv.Sgst = item?.head?.pen?.sgst ?? 0;
                            inv.Cess = item?.head?.pen?.cess ?? 0;
                            inv.Total = item?.head?.pen?.ttl ?? 0;

                            if (New)
                            {
                                Drc01CRefDetail.ARNDetails.Add(inv);
                            }
                        }

                        // Amounts from head.oth are stored under the label "Other", the last of
                        // the five heads.
                        if (item.head != null && item.head.oth != null)
                        {
                            DbDRC01CReferenceIdDetail.DbDRC01CARNDetail inv = Drc01CRefDetail.ARNDetails.FirstOrDefault(x => x.ARN == item.drc03arn && x.TaxHead == "Other");
                            bool New = inv == null;
                            if (New)
                            {
                                inv = new DbDRC01CReferenceIdDetail.DbDRC01CARNDetail();
                            }
                            inv.ARN = item.drc03arn;
                            inv.Drc01CRefId = Drc01CRefDetail.Drc01CRefId;
                            inv.FilingPeriod = item.rtnprd;
                            inv.TaxHead = "Other";
                            inv.Igst = item?.head?.oth?.igst ?? 0;
                            inv.Cgst = item?.head?.oth?.cgst ?? 0;
                            inv.Sgst = item?.head?.oth?.sgst ?? 0;
                            inv.Cess = item?.head?.oth?.cess ?? 0;
                            inv.Total = item?.head?.oth?.ttl ?? 0;

                            if (New)
                            {
                                Drc01CRefDetail.ARNDetails.Add(inv);
                            }
                        }
                    }
                }
            }
        }
        #endregion



    }
}
