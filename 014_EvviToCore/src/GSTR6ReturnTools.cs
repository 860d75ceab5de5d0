/*
 * Turns a deserialized GSTR6 return JSON model into the Gstr6Return summary tree.
 * ExtractSummaryFromJSon builds at most one Gstr6Summary. A helper copies its header fields first.
 * It then keeps only the B2BT, CDNT and EISDT section summaries, each with its counterparty
 * summaries. Last, it reads the late-fee and ITC figures through null-conditional chains with
 * defaults. The three private copy helpers assign fields one by one and leave Dest unchanged when
 * Src is null.
 */
using System;
using System.Collections.ObjectModel;

namespace EvviTo.Core
{
    public static class GSTR6ReturnTools
    {
        /// <summary>
        /// Returns 1 when jGSTR6Return is non-null and 0 otherwise. gstr6Return must be non-null,
        /// because its Gstr6Summaries property is assigned on every path.
        /// </summary>
        public static int ExtractSummaryFromJSon (JsonModels.GSTR6ReturnJson jGSTR6Return,  Gstr6Return gstr6Return)
        {
            int iCount = 0;
            ObservableCollection<Gstr6Return.Gstr6Summary> gstr6Summaries = new ObservableCollection<Gstr6Return.Gstr6Summary>();
         
            if (jGSTR6Return != null)
            {
              
                JsonModels.GSTR6ReturnJson jSrcObj = jGSTR6Return;
                Gstr6Return.Gstr6Summary gstrDestObj = new Gstr6Return.Gstr6Summary();
                CopyObjGstr6SummaryFromJson(jSrcObj, gstrDestObj);
                gstrDestObj.SectionSummaries = new ObservableCollection<Gstr6Return.Gstr6Summary.SectionSummary>();
                // section_summary is enumerated directly, so it must be non-null, and each entry's
                // sec_nm must be non-null for the ToUpper calls below.
                foreach (JsonModels.GSTR6ReturnJson.SectionSummary sSec in jSrcObj.section_summary)
                {
                     
                    // The match ignores case, so "b2bt" is kept like "B2BT". A section named
                    // anything else is skipped and adds nothing to SectionSummaries.
                    if(sSec.sec_nm.ToUpper() == "B2BT" || sSec.sec_nm.ToUpper() == "CDNT" || sSec.sec_nm.ToUpper() == "EISDT")
                    {
						
                        Gstr6Return.Gstr6Summary.SectionSummary gstr6SecSumm = new Gstr6Return.Gstr6Summary.SectionSummary();
						CopyObjSectionSummaryFromJson(sSec, gstr6SecSumm);
 						// A new counterparty collection is created and filled only when cpty_sum
 						// is present; otherwise this method never assigns CounterPartySummaries.
 						if (sSec.cpty_sum != null)
						{
							gstr6SecSumm.CounterPartySummaries = new ObservableCollection<Gstr6Return.Gstr6Summary.SectionSummary.CounterPartySummary>() ;                        	
							foreach (JsonModels.GSTR6ReturnJson.SectionSummary.CptySum sCpty in sSec.cpty_sum)
							{
								Gstr6Return.Gstr6Summary.SectionSummary.CounterPartySummary Gstr6CptySumm = new Gstr6Return.Gstr6Summary.SectionSummary.CounterPartySummary();
								CopyObjCounterPartySummaryFromJson(sCpty, Gstr6CptySumm);
								gstr6SecSumm.CounterPartySummaries.Add(Gstr6CptySumm);
							}
									
						}
						gstrDestObj.SectionSummaries.Add(gstr6SecSumm);
					  
					}
                }
                // Each missing link in the lateFeemain chain falls back to a default: "" for
                // DebitNo, null for LateFeesDate and 0 for the numbers. For example, a null
                // lateFeemain gives LiabilityId 0 and CGST 0.
                gstrDestObj.DebitNo = jGSTR6Return?.lateFeemain?.latefee?.debitId ?? "";
                gstrDestObj.LateFeesDate = jGSTR6Return?.lateFeemain?.latefee?.date;
                gstrDestObj.LiabilityId = jGSTR6Return?.lateFeemain?.latefee?.foroffset?.liab_id ?? 0;
                gstrDestObj.TransactionId = jGSTR6Return?.lateFeemain?.latefee?.foroffset?.tran_cd ?? 0;
                gstrDestObj.CGST = jGSTR6Return?.lateFeemain?.latefee?.cLamt ?? 0;
                gstrDestObj.SGST = jGSTR6Return?.lateFeemain?.latefee?.sLamt ?? 0;
                // The eligible, ineligible and total ITC blocks are each split into IGST, CGST,
                // SGST and cess. Any absent block leaves its four amounts at 0.
                gstrDestObj.EligibleIGSTAmt = jGSTR6Return?.itcDetails?.elgitc?.iamt ?? 0;
                gstrDestObj.EligibleCGSTAmt = jGSTR6Return?.itcDetails?.elgitc?.camt ?? 0;
                gstrDestObj.EligibleSGSTAmt = jGSTR6Return?.itcDetails?.elgitc?.samt ?? 0;
                gstrDestObj.EligibleCessAmt = jGSTR6Return?.itcDetails?.elgitc?.csamt ?? 0;
                gstrDestObj.InEligibleITCIGSTAmt = jGSTR6Return?.itcDetails?.inelgitc?.iamt ?? 0;
                gstrDestObj.InEligibleITCCGSTAmt = jGSTR6Return?.itcDetails?.inelgitc?.camt ?? 0;
                gstrDestObj.InEligibleITCSGSTAmt = jGSTR6Return?.itcDetails?.inelgitc?.samt ?? 0;
                gstrDestObj.InEligibleITCCessAmt = jGSTR6Return?.itcDetails?.inelgitc?.csamt ?? 0;
                gstrDestObj.TotalITCIGSTAmt = jGSTR6Return?.itcDetails?.totalItc?.iamt ?? 0;
                gstrDestObj.TotalITCCGSTAmt = jGSTR6Return?.itcDetails?.totalItc?.camt ?? 0;
                gstrDestObj.TotalITCSGSTAmt = jGSTR6Return?.itcDetails?.totalItc?.samt ?? 0;
                gstrDestObj.TotalITCCessAmt = jGSTR6Return?.itcDetails?.totalItc?.csamt ?? 0;
                // In the isdItcCross source names, the last letter marks the head the credit is
                // used against. For example, iamts maps to IGST used against SGST and camtc to
                // CGST against CGST.
                gstrDestObj.ItcIgstUtilizeAgainstIgst = jGSTR6Return?.itcDetails?.isdItcCross?.iamti ?? 0;
                gstrDestObj.ItcIgstUtilizeAgainstSgst = jGSTR6Return?.itcDetails?.isdItcCross?.iamts ?? 0;
                gstrDestObj.ItcIgstUtilizeAgainstCgst = jGSTR6Return?.itcDetails?.isdItcCross?.iamtc ?? 0;
                gstrDestObj.ItcSgstUtilizeAgainstSgst = jGSTR6Return?.itcDetails?.isdItcCross?.samts ?? 0;
                gstrDestObj.ItcSgstUtilizeAgainstIgst = jGSTR6Return?.itcDetails?.isdItcCross?.samti ?? 0;
                gstrDestObj.ItcCgstUtilizeAgainstIgst = jGSTR6Return?.itcDetails?.isdItcCross?.camti ?? 0;
                gstrDestObj.ItcCgstUtilizeAgainstCgst = jGSTR6Return?.itcDetails?.isdItcCross?.camtc ?? 0;
                gstrDestObj.ItcCessUtilizeAgainstCess = jGSTR6Return?.itcDetails?.isdItcCross?.cess ?? 0;
                gstrDestObj.CrossItcIgstAmt = jGSTR6Return?.itcDetails?.isdItcCross?.iamt ?? 0;
                gstrDestObj.CrossItcCgstAmt = jGSTR6Return?.itcDetails?.isdItcCross?.camt ?? 0;
                gstrDestObj.CrossItcCessAmt = jGSTR6Return?.itcDetails?.isdItcCross?.csamt ?? 0;
                gstrDestObj.CrossItcSgstAmt = jGSTR6Return?.itcDetails?.isdItcCross?.samt ?? 0;
                gstr6Summaries.Add(gstrDestObj);
                iCount++;

            }
           // This also runs when the input is null, so any earlier summaries on gstr6Return are
           // replaced by an empty collection.
           gstr6Return.Gstr6Summaries  = gstr6Summaries;
            return iCount;
        }
        /// <summary>
        /// Copies only the return-level identity fields: GSTIN, period and checksum.
        /// </summary>
        private static void CopyObjGstr6SummaryFromJson(JsonModels.GSTR6ReturnJson Src, Gstr6Return.Gstr6Summary Dest)
        {
            if(Src !=null)
            {
                Dest.GSTIN = Src.gstin;
                Dest.ReturnPeriod = Src.ret_period;
                Dest.CheckSum = Src.chksum;
            }
        }
        /// <summary>
        /// Section totals and counts are copied as given; nothing here recomputes or checks them
        /// against the counterparty rows.
        /// </summary>
        private static void CopyObjSectionSummaryFromJson(JsonModels.GSTR6ReturnJson.SectionSummary Src, Gstr6Return.Gstr6Summary.SectionSummary Dest)
        {
            if(Src !=null)
            {
                Dest.CheckSum = Src.chksum;
                Dest.SectionName = Src.sec_nm;
                Dest.TotalRecordCount = Src.rc;
                Dest.TotalRecordsValue = Src.val;
                Dest.TotalTaxableValue = Src.ttl_val;
 				Dest.TotalIgst = Src.ttl_igst;
				Dest.TotalCgst = Src.ttl_cgst;
				Dest.TotalSgst = Src.ttl_sgst;
				Dest.TotalCess = Src.ttl_cess;
            }
      }
   /// <summary>
   /// Has the same field mapping as the section copy, plus the counterparty Ctin.
   /// </summary>
   private static void CopyObjCounterPartySummaryFromJson(JsonModels.GSTR6ReturnJson.SectionSummary.CptySum Src, Gstr6Return.Gstr6Summary.SectionSummary.CounterPartySummary Dest)
      {
           if (Src !=null)
            {
                Dest.CheckSum = Src.chksum;
                Dest.Ctin = Src.ctin;
                Dest.TotalRecordCount = Src.rc;
                Dest.TotalRecordsValue = Src.val;
                Dest.TotalTaxableValue = Src.ttl_val;
 				Dest.TotalIgst = Src.ttl_igst;
				Dest.TotalCgst = Src.ttl_cgst;
				Dest.TotalSgst = Src.ttl_sgst;
				Dest.TotalCess = Src.ttl_cess;
            }
      }
      
}
}
