/*
 * Converts DRC01B data between the database model (DRC01BModel and its DbReferenceIdDetail rows)
 * and the JSON models used for return compliance. The two assign methods fill outgoing JSON from
 * one reference detail. The reply form sends only the selected reasons and also lists ARNs marked
 * for deletion. The file form always sends all five reason codes. The two extract methods work the
 * other way: the list extractor adds unknown reference IDs and refreshes status and profile, and
 * the summary extractor overwrites the reason flags and merges mismatch, difference and ARN rows
 * by key. Every method changes the objects passed in and returns nothing.
 */
using System.Linq;
using EvviTo.JsonModels;

namespace EvviTo.Core
{
    /// <summary>
    /// Holds no state, so each method works only on its arguments.
    /// </summary>
    public static class DRC01BTool
    {

        #region Assign to JSON

        /// <summary>
        /// Assign DRC01B to ReplyToReturnCompliance JSON
        /// </summary>
        /// <param name="GSTIN"></param>
        /// <param name="Drc01BRefDetail"></param>
        /// <param name="jDrc01B"></param>
        public static void AssignDrc01BToReturnComplianceJson(string GSTIN, DRC01BModel.DbReferenceIdDetail Drc01BRefDetail, ReturnComplianceDRC01BJsonModel.ReplyToReturnComplianceJson jDrc01B)
        {
            // A null detail leaves the JSON object exactly as it was, with nothing cleared.
            if (Drc01BRefDetail != null)
            {
                // FormType falls back to "DRC01B", and the reference ID and period fall back to an
                // empty string, so none of these three output fields is null.
                jDrc01B.frmtyp = (Drc01BRefDetail?.FormType) ?? "DRC01B";
                jDrc01B.refid = (Drc01BRefDetail?.ReferenceID) ?? "";
                jDrc01B.rtnprd = (Drc01BRefDetail?.FilingPeriod) ?? "";
                jDrc01B.gstin = GSTIN;

                // Keeps ARNs not marked "D" that have text, then removes duplicates. Duplicates
                // arise because the summary extractor stores one row per tax head. For example,
                // ARN A with Tax and Interest rows yields the single entry "A". A null ARNDetails
                // yields an empty list.
                jDrc01B.drc03arn = Drc01BRefDetail?.ARNDetails?.Where(x => x.TaxpayerAction != "D" && !string.IsNullOrEmpty(x.ARN))
                    ?.Select(x => x.ARN)?.Distinct()
                    ?.ToList() ?? new System.Collections.Generic.List<string>();

                // The reasons list is replaced, so anything already in jDrc01B.reasons is
                // discarded.
                jDrc01B.reasons = new System.Collections.Generic.List<ReturnComplianceDRC01BJsonModel.ReplyToReturnComplianceJson.MismmatchReason>();
                // Each flag is a nullable bool read through .Value, so it must hold a value or an
                // InvalidOperationException is thrown. The summary extractor sets all five.
                // Reasons are appended in code order 01 to 05.
                if (Drc01BRefDetail.IsReasonExLia01Selected.Value)
                {
                    jDrc01B.reasons.Add(new ReturnComplianceDRC01BJsonModel.ReplyToReturnComplianceJson.MismmatchReason() { rsncd = "EXLIA01", rsn = Drc01BRefDetail.ExLia01Explaination });
                }
                if (Drc01BRefDetail.IsReasonIncR102Selected.Value)
                {
                    jDrc01B.reasons.Add(new ReturnComplianceDRC01BJsonModel.ReplyToReturnComplianceJson.MismmatchReason() { rsncd = "INCR102", rsn = Drc01BRefDetail.IncR102Explaination });
                }
                if (Drc01BRefDetail.IsReasonTxMis03Selected.Value)
                {
                    jDrc01B.reasons.Add(new ReturnComplianceDRC01BJsonModel.ReplyToReturnComplianceJson.MismmatchReason() { rsncd = "TXMIS03", rsn = Drc01BRefDetail.TxMis03Explaination });
                }
                if (Drc01BRefDetail.IsReasonMisAd04Selected.Value)
                {
                    jDrc01B.reasons.Add(new ReturnComplianceDRC01BJsonModel.ReplyToReturnComplianceJson.MismmatchReason() { rsncd = "MISAD04", rsn = Drc01BRefDetail.MisAd04Explaination });
                }
                if (Drc01BRefDetail.IsReasonOther05Selected.Value)
                {
                    jDrc01B.reasons.Add(new ReturnComplianceDRC01BJsonModel.ReplyToReturnComplianceJson.MismmatchReason() { rsncd = "OTHER05", rsn = Drc01BRefDetail.Other05Explaination });
                }

                // The deleted-ARN list has no Distinct step. An ARN marked "D" on both its Tax and
                // Interest rows therefore appears twice.
                jDrc01B.deldrc03arn = Drc01BRefDetail?.ARNDetails?.Where(x => x.TaxpayerAction == "D" && !string.IsNullOrEmpty(x.ARN))
                    ?.Select(x => x.ARN)
                    ?.ToList() ?? new System.Collections.Generic.List<string>();
            }
        }

        /// <summary>
        /// Assign DRC01B to FileReturnCompliance JSON
        /// </summary>
        /// <param name="GSTIN"></param>
        /// <param name="Drc01BRefDetail"></param>
        /// <param name="jDrc01B"></param>
        public static void AssignDrc01BToFileReturnComplianceJson(string GSTIN, DRC01BModel.DbReferenceIdDetail Drc01BRefDetail, ReturnComplianceDRC01BJsonModel.FileReturnCompliance jDrc01B)
        {
            // As in the reply form, a null detail leaves the JSON object untouched.
            if (Drc01BRefDetail != null)
            {
                jDrc01B.frmtyp = (Drc01BRefDetail?.FormType) ?? "DRC01B";
                jDrc01B.refid = (Drc01BRefDetail?.ReferenceID) ?? "";
                jDrc01B.rtnprd = (Drc01BRefDetail?.FilingPeriod) ?? "";
                jDrc01B.gstin = GSTIN;

                jDrc01B.drc03arn = Drc01BRefDetail?.ARNDetails?.Where(x => x.TaxpayerAction != "D" && !string.IsNullOrEmpty(x.ARN))
                    ?.Select(x => x.ARN)?.Distinct()
                    ?.ToList() ?? new System.Collections.Generic.List<string>();

                // Unlike the reply form, all five codes are sent whatever the selection flags say.
                // An unselected code carries its stored explanation, which the summary extractor
                // sets to "" when the reason is absent.
                jDrc01B.reasons = new System.Collections.Generic.List<ReturnComplianceDRC01BJsonModel.FileReturnCompliance.MismmatchReason>();
                jDrc01B.reasons.Add(new ReturnComplianceDRC01BJsonModel.FileReturnCompliance.MismmatchReason() { rsncd = "EXLIA01", rsn = Drc01BRefDetail.ExLia01Explaination });
                jDrc01B.reasons.Add(new ReturnComplianceDRC01BJsonModel.FileReturnCompliance.MismmatchReason() { rsncd = "INCR102", rsn = Drc01BRefDetail.IncR102Explaination });
                jDrc01B.reasons.Add(new ReturnComplianceDRC01BJsonModel.FileReturnCompliance.MismmatchReason() { rsncd = "TXMIS03", rsn = Drc01BRefDetail.TxMis03Explaination });
                jDrc01B.reasons.Add(new ReturnComplianceDRC01BJsonModel.FileReturnCompliance.MismmatchReason() { rsncd = "MISAD04", rsn = Drc01BRefDetail.MisAd04Explaination });
                jDrc01B.reasons.Add(new ReturnComplianceDRC01BJsonModel.FileReturnCompliance.MismmatchReason() { rsncd = "OTHER05", rsn = Drc01BRefDetail.Other05Explaination });
            }
        }
        #endregion

        #region ExtractReturnComplianceList JSON


        /// <summary>
        /// Extract ReturnComplianceList JSON Information
        /// </summary>
        /// <param name="jDrc01B"></param>
        /// <param name="Drc01B"></param>
        public static void ExtractReturnComplianceReferenceList(ReturnComplianceDRC01BJsonModel.ReturnComplianceListJson jDrc01B,
            DRC01BModel Drc01B)
        {
            // Returns with no change when either the JSON or its reference list is missing. Drc01B
            // is not checked and must not be null.
            if (jDrc01B == null || jDrc01B?.refidlist == null) return;

            // Creates the collection on first use so that new entries can be added.
            if (Drc01B.ReferenceIDList == null)
                Drc01B.ReferenceIDList = new System.Collections.ObjectModel.ObservableCollection<DRC01BModel.DbReferenceIdDetail>();

            foreach (var item in jDrc01B.refidlist)
            {
                // Matches on ReferenceID. Entries already held but absent from the JSON are kept,
                // so this list never shrinks here.
                var obj = Drc01B.ReferenceIDList.FirstOrDefault(x => x.ReferenceID == item.refid);
                if (obj == null)
                {
                    obj = new DRC01BModel.DbReferenceIdDetail();
                    obj.ReferenceID = item.refid;
                    // A new entry takes Drc01BId and FormType from the parent model, and its FY is
                    // derived from the JSON return period by Shared.GetFYFromFilingPeriod.
                    obj.Drc01BId = Drc01B.Drc01BId;
                    obj.FilingPeriod = item.rtnprd;
                    obj.FormType = Drc01B.FormType;
                    obj.ProfileType = item.profile;
                    obj.FY = Shared.GetFYFromFilingPeriod(item.rtnprd);
                    Drc01B.ReferenceIDList.Add(obj);
                }
                // Status and profile are refreshed for both new and existing entries, so a
                // repeated list call updates state without adding duplicates.
                obj.Status = item.status;
                obj.ProfileType = item.profile;
            }
        }
        #endregion

        #region ExtractReturnComplianceSummary JSON


        /// <summary>
        /// Extract ReturnComplianceSummary JSON Information
        /// </summary>
        /// <param name="jDrc01B"></param>
        /// <param name="Drc01BRefDetail"></param>
        public static void ExtractReturnComplianceSummary(ReturnComplianceDRC01BJsonModel.ReturnComplianceSummaryJson jDrc01B,
            DRC01BModel.DbReferenceIdDetail Drc01BRefDetail)
        {
            // Returns early when either argument is null, leaving the detail as it was.
            if (jDrc01B == null || Drc01BRefDetail == null) return;

            // A missing status or profile is stored as "" rather than null.
            Drc01BRefDetail.Status = jDrc01B.status ?? "";
            Drc01BRefDetail.ProfileType = jDrc01B.profile ?? "";

            // A reason counts as selected only when the JSON has an entry with this code and
            // non-empty text. Otherwise the flag is false and the text is "". If a code repeats,
            // the first entry wins. The next four blocks apply the same rule to the other codes.
            var mismcResoneEXLIA01 = jDrc01B?.reasons?.FirstOrDefault(x => x.rsncd == "EXLIA01");
            if (mismcResoneEXLIA01 != null && !string.IsNullOrEmpty(mismcResoneEXLIA01.rsn))
            {
                Drc01BRefDetail.IsReasonExLia01Selected = true;
                Drc01BRefDetail.ExLia01Explaination = mismcResoneEXLIA01.rsn;
            }
            else
            {
                Drc01BRefDetail.IsReasonExLia01Selected = false;
                Drc01BRefDetail.ExLia01Explaination = "";
            }


            var mismcResoneINCR102 = jDrc01B?.reasons?.FirstOrDefault(x => x.rsncd == "INCR102");
            if (mismcResoneINCR102 != null && !string.IsNullOrEmpty(mismcResoneINCR102.rsn))
            {
                Drc01BRefDetail.IsReasonIncR102Selected = true;
                Drc01BRefDetail.IncR102Explaination = mismcResoneINCR102.rsn;
            }
            else
            {
                Drc01BRefDetail.IsReasonIncR102Selected = false;
                Drc01BRefDetail.IncR102Explaination = "";
            }

            var mismcResoneTXMIS03 = jDrc01B?.reasons?.FirstOrDefault(x => x.rsncd == "TXMIS03");
            if (mismcResoneTXMIS03 != null && !string.IsNullOrEmpty(mismcResoneTXMIS03.rsn))
            {
                Drc01BRefDetail.IsReasonTxMis03Selected = true;
                Drc01BRefDetail.TxMis03Explaination = mismcResoneTXMIS03.rsn;
            }
            else
            {
                Drc01BRefDetail.IsReasonTxMis03Selected = false;
                Drc01BRefDetail.TxMis03Explaination = "";
            }

            var mismcResoneMISAD04 = jDrc01B?.reasons?.FirstOrDefault(x => x.rsncd == "MISAD04");
            if (mismcResoneMISAD04 != null && !string.IsNullOrEmpty(mismcResoneMISAD04.rsn))
            {
                Drc01BRefDetail.IsReasonMisAd04Selected = true;
                Drc01BRefDetail.MisAd04Explaination = mismcResoneMISAD04.rsn;
            }
            else
            {
                Drc01BRefDetail.IsReasonMisAd04Selected = false;
                Drc01BRefDetail.MisAd04Explaination = "";
            }


            // After this block all five flags hold a definite value, which
            // AssignDrc01BToReturnComplianceJson needs for its .Value reads.
            var mismcResoneOTHER05 = jDrc01B?.reasons?.FirstOrDefault(x => x.rsncd == "OTHER05");
            if (mismcResoneOTHER05 != null && !string.IsNullOrEmpty(mismcResoneOTHER05.rsn))
            {
                Drc01BRefDetail.IsReasonOther05Selected = true;
                Drc01BRefDetail.Other05Explaination = mismcResoneOTHER05.rsn;
            }
            else
            {
                Drc01BRefDetail.IsReasonOther05Selected = false;
                Drc01BRefDetail.Other05Explaination = "";
            }

            // Merges mismatch rows keyed on return period and form type. A row without its own
            // period uses the summary's rtnprd, then "". For example, with item rtnprd null,
            // summary "P" and rtntyp "GSTR1", the key is ("P", "GSTR1"). Held rows not in the JSON
            // are kept. MismatchDetails is not created here, so it must already exist.
            if (jDrc01B.mismatch != null)
            {
                foreach (var item in jDrc01B.mismatch)
                {
                    bool isNew = false;
                    var objMdr = Drc01BRefDetail.MismatchDetails.FirstOrDefault(x => x.FilingPeriod == (item.rtnprd ?? jDrc01B.rtnprd ?? "") && x.FormType == item.rtntyp);
                    if (objMdr == null)
                    {
                        isNew = true;
                        objMdr = new DRC01BModel.DbReferenceIdDetail.DbMismatchDetail();
                        objMdr.Drc01BRefId = Drc01BRefDetail.Drc01BRefId;
                        // Blank placeholders, overwritten just below by the JSON values.
                        objMdr.FormType = "";
                        objMdr.FilingPeriod = "";
                    }
                    objMdr.FormType = item.rtntyp;
                    objMdr.FilingPeriod = item.rtnprd ?? jDrc01B.rtnprd ?? "";
                    // Missing amounts are stored as 0.
                    objMdr.Igst = item?.igst ?? 0;
                    objMdr.Cgst = item?.cgst ?? 0;
                    objMdr.Sgst = item?.sgst ?? 0;
                    objMdr.Cess = item?.cess ?? 0;
                    objMdr.Total = item?.ttl ?? 0;
                    // Only a newly created row is added; a matched row is already in the
                    // collection and was updated in place.
                    if (isNew)
                    {
                        Drc01BRefDetail.MismatchDetails.Add(objMdr);
                    }
                }
            }

            // The difference totals are stored as one extra mismatch row with FormType
            // "DIFFERENCE", keyed on the summary's return period.
            if (jDrc01B.diff != null)
            {
                bool isNew = false;
                var objMdr = Drc01BRefDetail.MismatchDetails.FirstOrDefault(x => x.FilingPeriod == jDrc01B.rtnprd && x.FormType == "DIFFERENCE");
                if (objMdr == null)
                {
                    isNew = true;
                    objMdr = new DRC01BModel.DbReferenceIdDetail.DbMismatchDetail();
                    objMdr.Drc01BRefId = Drc01BRefDetail.Drc01BRefId;
                    objMdr.FormType = "";
                    objMdr.FilingPeriod = "";
                }
                objMdr.FormType = "DIFFERENCE";
                objMdr.FilingPeriod = jDrc01B.rtnprd ?? "";
                objMdr.Igst = jDrc01B.diff?.igst ?? 0;
                objMdr.Cgst = jDrc01B.diff?.cgst ?? 0;
                objMdr.Sgst = jDrc01B.diff?.sgst ?? 0;
                objMdr.Cess = jDrc01B.diff?.cess ?? 0;
                objMdr.Total = jDrc01B.diff?.ttl ?? 0;
                if (isNew)
                {
                    Drc01BRefDetail.MismatchDetails.Add(objMdr);
                }
            }

            // Each payment receipt number is split into one DbARNDetail row per tax head that is
            // present: Tax, Interest, Late Fee, Penalty or Other. A receipt with both tx and intr
            // therefore adds two rows that share one ARN. A row already held for the same ARN and
            // head is updated in place rather than added again.
            if (jDrc01B.drc03arn != null)
            {
                // Created on first use, unlike MismatchDetails above.
                if (Drc01BRefDetail.ARNDetails == null)
                    Drc01BRefDetail.ARNDetails = new System.Collections.ObjectModel.ObservableCollection<DRC01BModel.DbReferenceIdDetail.DbARNDetail>();

                foreach (var item in jDrc01B.drc03arn)
                {
                    // A head that is null in the JSON adds no row, and any row already held for
                    // that ARN and head keeps its old amounts.
                    if (item.head?.tx != null)
                    {
                        // A new row takes its period from the receipt item. A matched row keeps
                        // the period it already had, and only its amounts are refreshed.
                        var obj = Drc01BRefDetail.ARNDetails.FirstOrDefault(x => x.ARN == item.drc03arn && x.TaxHead == "Tax") ?? new DRC01BModel.DbReferenceIdDetail.DbARNDetail() { ARN = item.drc03arn, Drc01BRefId = Drc01BRefDetail.Drc01BRefId, FilingPeriod = item.rtnprd, TaxHead = "Tax" };
                        obj.Igst = item?.head?.tx?.igst ?? 0;
                        obj.Cgst = item?.head?.tx?.cgst ?? 0;
                        obj.Sgst = item?.head?.tx?.sgst ?? 0;
                        obj.Cess = item?.head?.tx?.cess ?? 0;
                        obj.Total = item?.head?.tx?.ttl ?? 0;
                        // A row found by the lookup is already in the collection, so only a
                        // freshly created row is added.
                        if (!Drc01BRefDetail.ARNDetails.Contains(obj)) Drc01BRefDetail.ARNDetails.Add(obj);
                    }
                    if (item.head?.intr != null)
                    {
                        var obj = Drc01BRefDetail.ARNDetails.FirstOrDefault(x => x.ARN == item.drc03arn && x.TaxHead == "Interest") ?? new DRC01BModel.DbReferenceIdDetail.DbARNDetail() { ARN = item.drc03arn, Drc01BRefId = Drc01BRefDetail.Drc01BRefId, FilingPeriod = item.rtnprd, TaxHead = "Interest" };
                        obj.Igst = item?.head?.intr?.igst ?? 0;
                        obj.Cgst = item?.head?.intr?.cgst ?? 0;
                        obj.Sgst = item?.head?.intr?.sgst ?? 0;
                        obj.Cess = item?.head?.intr?.cess ?? 0;
                        obj.Total = item?.head?.intr?.ttl ?? 0;
                        if (!Drc01BRefDetail.ARNDetails.Contains(obj)) Drc01BRefDetail.ARNDetails.Add(obj);
                    }

                    if (item.head?.fee != null)
                    {
                        var obj = Drc01BRefDetail.ARNDetails.FirstOrDefault(x => x.ARN == item.drc03arn && x.TaxHead == "Late Fee") ?? new DRC01BModel.DbReferenceIdDetail.DbARNDetail() { ARN = item.drc03arn, Drc01BRefId = Drc01BRefDetail.Drc01BRefId, FilingPeriod = item.rtnprd, TaxHead = "Late Fee" };
                        obj.Igst = item?.head?.fee?.igst ?? 0;
                        obj.Cgst = item?.head?.fee?.cgst ?? 0;
                        obj.Sgst = item?.head?.fee?.sgst ?? 0;
                        obj.Cess = item?.head?.fee?.cess ?? 0;
                        obj.Total = item?.head?.fee?.ttl ?? 0;
                        if (!Drc01BRefDetail.ARNDetails.Contains(obj)) Drc01BRefDetail.ARNDetails.Add(obj);
                    }
                    if (item.head?.pen != null)
                    {
                        var obj = Drc01BRefDetail.ARNDetails.FirstOrDefault(x => x.ARN == item.drc03arn && x.TaxHead == "Penalty") ?? new DRC01BModel.DbReferenceIdDetail.DbARNDetail() { ARN = item.drc03arn, Drc01BRefId = Drc01BRefDetail.Drc01BRefId, FilingPeriod = item.rtnprd, TaxHead = "Penalty" };
                        obj.Igst = item?.head?.pen?.igst ?? 0;
                        obj.Cgst = item?.head?.pen?.cgst ?? 0;
                        obj.Sgst = item?.head?.pen?.sgst ?? 0;
                        obj.Cess = item?.head?.pen?.cess ?? 0;
                        obj.Total = item?.head?.pen?.ttl ?? 0;
                        if (!Drc01BRefDetail.ARNDetails.Contains(obj)) Drc01BRefDetail.ARNDetails.Add(obj);
                    }
                    if (item.head?.oth != null)
                    {
                        // The head labels "Tax", "Interest", "Late Fee", "Penalty" and "Other" are
                        // the keys these lookups match on. Renaming one means rows stored under
                        // the old label are no longer found and new duplicates are added.
                        var obj = Drc01BRefDetail.ARNDetails.FirstOrDefault(x => x.ARN == item.drc03arn && x.TaxHead == "Other") ?? new DRC01BModel.DbReferenceIdDetail.DbARNDetail() { ARN = item.drc03arn, Drc01BRefId = Drc01BRefDetail.Drc01BRefId, FilingPeriod = item.rtnprd, TaxHead = "Other" };
                        obj.Igst = item?.head?.oth?.igst ?? 0;
                        obj.Cgst = item?.head?.oth?.cgst ?? 0;
                        obj.Sgst = item?.head?.oth?.sgst ?? 0;
                        obj.Cess = item?.head?.oth?.cess ?? 0;
                        obj.Total = item?.head?.oth?.ttl ?? 0;
                        if (!Drc01BRefDetail.ARNDetails.Contains(obj)) Drc01BRefDetail.ARNDetails.Add(obj);
                    }
                }
            }
        }



        #endregion

    }

}
