/*
 * Copies GSTR-2 return summaries between the Gstr2Return model and GSTR2ReturnJson, in both
 * directions. AssignSummarytoJson builds, for each model summary, one section entry per section
 * summary with its counterparty entries, plus the nil-supply summaries as extra entries named NIL,
 * and then moves the header and that list onto the caller's JSON object. ExtractSummaryFromJSon
 * reads one JSON object back into a single summary, splitting the NIL entries from the ordinary
 * sections. The private helpers copy fields one to one, and the outbound ones cast record counts
 * to int.
 */
using System;

using System.Xml.Serialization;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace EvviTo.Core
{
    public static class GSTR2ReturnTools
    {
        /// <summary>
        /// Returns how many model summaries were processed: 0 when Gstr2Summaries is null or empty,
        /// in which case the JSON target is left as it was.
        /// </summary>
        public static int AssignSummarytoJson(Gstr2Return gstr2return, JsonModels.GSTR2ReturnJson jGSTR2Return)
        {
            int trval = 0;
            int strval = 0;
            int temp = 0;
            if ((gstr2return.Gstr2Summaries?.Count ?? 0) > 0)
            {
                foreach (Gstr2Return.Gstr2Summary gSTR2Return in gstr2return.Gstr2Summaries)
                {
                    strval = 0;
                    // Each summary is assembled in a scratch object. Only its section list is
                    // carried over, because the header is copied straight onto the target further
                    // down.
                    JsonModels.GSTR2ReturnJson jgSTR2Return = new JsonModels.GSTR2ReturnJson();
                    CopyObjGSTR2Summary(gSTR2Return, jgSTR2Return);

                    jgSTR2Return.section_summary = new List<JsonModels.GSTR2ReturnJson.SectionSummary>();
                    foreach (Gstr2Return.Gstr2Summary.SectionSummary sectionSummary in gSTR2Return.SectionSummaries)
                    {
                        temp = 0;
                        var jSectionSummary = new JsonModels.GSTR2ReturnJson.SectionSummary();
                        CopyObjSectionSummary(sectionSummary, jSectionSummary);

                        jSectionSummary.cpty_sum = new List<JsonModels.GSTR2ReturnJson.SectionSummary.CptySum>();
                        foreach (Gstr2Return.Gstr2Summary.SectionSummary.CounterPartySummary cptySum in sectionSummary.CounterPartySummaries)
                        {
                            var jCptySum = new JsonModels.GSTR2ReturnJson.SectionSummary.CptySum();
                            CopyObjCounterPartySummary(cptySum, jCptySum);
                            jSectionSummary.cpty_sum.Add(jCptySum);
                            temp++;
                        }
                        jgSTR2Return.section_summary.Add(jSectionSummary);
                        strval++;
                    }
                    temp = 0;
                    // Ordinary sections are added first and nil-supply entries after them, so in
                    // the output list the NIL entries always follow the ordinary sections.
                    foreach (Gstr2Return.Gstr2Summary.NilSecSummary nilSecSummary in gSTR2Return.NilSectionSummaries)
                    {
                        // Only the nil-supply totals and counts are set here, with sec_nm set to
                        // NIL so the reader can tell these entries apart.
                        var jNilSecSummary = new JsonModels.GSTR2ReturnJson.SectionSummary() {
                            sec_nm = "NIL",
                            rc = (int)nilSecSummary.RecordCount,
                            chksum = nilSecSummary.CheckSum,
                            ttl_cppdr = nilSecSummary?.TotalCompoundingInwardSupply ?? 0,
                            ttl_expdsply = nilSecSummary?.TotalExemptedInwardSupply ?? 0,
                            ttl_ngsply = nilSecSummary?.TotalNonGstInwardSupply ?? 0,
                            ttl_nilsply = nilSecSummary?.TotalNilInwardSupply ?? 0,
                        };
                        jgSTR2Return.section_summary.Add(jNilSecSummary);
                        temp++;
                    }
                    // With a null target the loop still runs and counts, but nothing is stored.
                    if (jGSTR2Return != null)
                    {
                        CopyObjGSTR2Summary(gSTR2Return, jGSTR2Return);
                        // The list is assigned by reference. With several summaries each pass
                        // overwrites the target's header and sections, so two summaries return 2
                        // and leave the second one's data.
                        jGSTR2Return.section_summary = jgSTR2Return.section_summary;
                    }
                    trval++;
                }
            }
            return trval;
        }

        static private void CopyObjGSTR2Summary(Gstr2Return.Gstr2Summary Src, JsonModels.GSTR2ReturnJson Dest)
        {
            // Each copy helper returns without touching Dest when Src is null.
            if (Src == null)
                return;
            Dest.chksum = Src.CheckSum;
            Dest.gstin = Src.GSTIN;
            Dest.ret_period = Src.ReturnPeriod;
        }

        static private void CopyObjSectionSummary(Gstr2Return.Gstr2Summary.SectionSummary Src, JsonModels.GSTR2ReturnJson.SectionSummary Dest)
        {
            if (Src == null)
                return;
            Dest.chksum = Src.CheckSum;
            Dest.sec_nm = Src.SectionName;
            // RecordCount is cast to int for the JSON rc field.
            Dest.rc = (int)Src.RecordCount;
            // Wherever a total is null, 0 is written, so the JSON never receives an empty amount.
            Dest.ttl_val = Src?.TotalTaxableValue ?? 0;
            Dest.ttl_txpd_igst = Src?.TotalTaxPaidIGST ?? 0;
            Dest.ttl_txpd_cgst = Src?.TotalTaxPaidCGST ?? 0;
            Dest.ttl_txpd_sgst = Src?.TotalTaxPaidSGST ?? 0;
            Dest.ttl_txpd_cess = Src?.TotalTaxPaidCess ?? 0;
            Dest.ttl_itcavld_igst = Src?.TotalITCAvailIGST ?? 0;
            Dest.ttl_itcavld_cgst = Src?.TotalITCAvailCGST ?? 0;
            Dest.ttl_itcavld_sgst = Src?.TotalITCAvailSGST ?? 0;
            Dest.ttl_itcavld_cess = Src?.TotalITCAvailCess ?? 0;
        }

        static private void CopyObjCounterPartySummary(Gstr2Return.Gstr2Summary.SectionSummary.CounterPartySummary Src, JsonModels.GSTR2ReturnJson.SectionSummary.CptySum Dest)
        {
            if (Src == null)
                return;
            Dest.chksum = Src.CheckSum;
            Dest.ctin = Src.CTIN;
            Dest.rc = (int)Src.RecordCount;
            Dest.ttl_val = Src?.TotalTaxableValue ?? 0;
            Dest.ttl_txpd_igst = Src?.TotalTaxPaidIGST ?? 0;
            Dest.ttl_txpd_cgst = Src?.TotalTaxPaidCGST ?? 0;
            Dest.ttl_txpd_sgst = Src?.TotalTaxPaidSGST ?? 0;
            Dest.ttl_txpd_cess = Src?.TotalTaxPaidCess ?? 0;
            Dest.ttl_itcavld_igst = Src?.TotalITCAvailIGST ?? 0;
            Dest.ttl_itcavld_cgst = Src?.TotalITCAvailCGST ?? 0;
            Dest.ttl_itcavld_sgst = Src?.TotalITCAvailSGST ?? 0;
            Dest.ttl_itcavld_cess = Src?.TotalITCAvailCess ?? 0;
        }

        /// <summary>
        /// Always replaces Gstr2Summaries. It returns 1 with a single summary built from the JSON,
        /// or 0 with an empty collection when the JSON is null.
        /// </summary>
        static public int ExtractSummaryFromJSon(JsonModels.GSTR2ReturnJson jGSTR2Return, Gstr2Return gstr2return)
        {
            int trval = 0;
            var gOSummaries = new ObservableCollection<Gstr2Return.Gstr2Summary>();
            if (jGSTR2Return != null)
            {
                var jgSTR2Return = jGSTR2Return;
                Gstr2Return.Gstr2Summary gstr1ASummary1 = new Gstr2Return.Gstr2Summary();
                CopyObjGSTR1ASummaryFromJson(jgSTR2Return, gstr1ASummary1);

                gstr1ASummary1.SectionSummaries = new ObservableCollection<Gstr2Return.Gstr2Summary.SectionSummary>();
                foreach (JsonModels.GSTR2ReturnJson.SectionSummary section_summarie in jgSTR2Return.section_summary)
                {
                    // Names are upper-cased before comparing, so nil, Nil and NIL all count as
                    // nil-supply entries and are kept out of the ordinary sections.
                    if (section_summarie.sec_nm.ToUpper() != "NIL")
                    {
                        Gstr2Return.Gstr2Summary.SectionSummary gOSectionSummary = new Gstr2Return.Gstr2Summary.SectionSummary();
                        CopyObjSectionSummaryFromJson(section_summarie, gOSectionSummary);
                        // A section without cpty_sum keeps whatever CounterPartySummaries a new
                        // SectionSummary starts with, instead of getting an empty collection.
                        if (section_summarie.cpty_sum != null)
                        {
                            gOSectionSummary.CounterPartySummaries = new ObservableCollection<Gstr2Return.Gstr2Summary.SectionSummary.CounterPartySummary>();
                            foreach (JsonModels.GSTR2ReturnJson.SectionSummary.CptySum cpty_sum in section_summarie.cpty_sum)
                            {
                                Gstr2Return.Gstr2Summary.SectionSummary.CounterPartySummary gOCounterPartySummary = new Gstr2Return.Gstr2Summary.SectionSummary.CounterPartySummary();
                                CopyObjCounterPartySummaryFromJson(cpty_sum, gOCounterPartySummary);
                                gOSectionSummary.CounterPartySummaries.Add(gOCounterPartySummary);
                            }
                        }
                        gstr1ASummary1.SectionSummaries.Add(gOSectionSummary);
                    }
                }

                gstr1ASummary1.NilSectionSummaries = new ObservableCollection<Gstr2Return.Gstr2Summary.NilSecSummary>();
                // A second pass over the same list picks out the NIL entries in their original
                // order. Only their checksum, name, count and the four supply totals are read,
                // matching what AssignSummarytoJson writes for them.
                foreach (JsonModels.GSTR2ReturnJson.SectionSummary nilSectionSummarie in
                    from x in jgSTR2Return.section_summary
                    where x.sec_nm.ToUpper() == "NIL"
                    select x)
                {
                    // SectionName keeps the JSON spelling, so a lowercase nil comes back as
                    // written and goes out again as NIL.
                    Gstr2Return.Gstr2Summary.NilSecSummary gOSummary = new Gstr2Return.Gstr2Summary.NilSecSummary() {
                        CheckSum = nilSectionSummarie.chksum,
                        SectionName = nilSectionSummarie.sec_nm,
                        RecordCount = nilSectionSummarie.rc,
                        TotalCompoundingInwardSupply = nilSectionSummarie.ttl_cppdr,
                        TotalExemptedInwardSupply = nilSectionSummarie.ttl_expdsply,
                        TotalNonGstInwardSupply = nilSectionSummarie.ttl_ngsply,
                        TotalNilInwardSupply = nilSectionSummarie.ttl_nilsply,
                    };

                    gstr1ASummary1.NilSectionSummaries.Add(gOSummary);
                }

                gOSummaries.Add(gstr1ASummary1);
                trval++;
            }
            gstr2return.Gstr2Summaries = gOSummaries;
            return trval;
        }

        static private void CopyObjGSTR1ASummaryFromJson(JsonModels.GSTR2ReturnJson Src, Gstr2Return.Gstr2Summary Dest)
        {
            if (Src == null)
                return;
            Dest.CheckSum = Src.chksum;
            Dest.GSTIN = Src.gstin;
            Dest.ReturnPeriod = Src.ret_period;
        }

        static private void CopyObjSectionSummaryFromJson(JsonModels.GSTR2ReturnJson.SectionSummary Src, Gstr2Return.Gstr2Summary.SectionSummary Dest)
        {
            if (Src == null)
                return;
            Dest.CheckSum = Src.chksum;
            Dest.SectionName = Src.sec_nm;
            // Record counts are copied here without a cast, the reverse of the outbound helpers.
            Dest.RecordCount = Src.rc;
            Dest.TotalTaxableValue = Src.ttl_val;
            Dest.TotalTaxPaidIGST = Src.ttl_txpd_igst;
            Dest.TotalTaxPaidCGST = Src.ttl_txpd_cgst;
            Dest.TotalTaxPaidSGST = Src.ttl_txpd_sgst;
            Dest.TotalTaxPaidCess = Src.ttl_txpd_cess;
            Dest.TotalITCAvailIGST = Src.ttl_itcavld_igst;
            Dest.TotalITCAvailCGST = Src.ttl_itcavld_cgst;
            Dest.TotalITCAvailSGST = Src.ttl_itcavld_sgst;
            Dest.TotalITCAvailCess = Src.ttl_itcavld_cess;
        }

        static private void CopyObjCounterPartySummaryFromJson(JsonModels.GSTR2ReturnJson.SectionSummary.CptySum Src, Gstr2Return.Gstr2Summary.SectionSummary.CounterPartySummary Dest)
        {
            if (Src == null)
                return;
            Dest.CheckSum = Src.chksum;
            Dest.CTIN = Src.ctin;
            Dest.RecordCount = Src.rc;
            Dest.TotalTaxableValue = Src.ttl_val;
            Dest.TotalTaxPaidIGST = Src.ttl_txpd_igst;
            Dest.TotalTaxPaidCGST = Src.ttl_txpd_cgst;
            Dest.TotalTaxPaidSGST = Src.ttl_txpd_sgst;
            Dest.TotalTaxPaidCess = Src.ttl_txpd_cess;
            Dest.TotalITCAvailIGST = Src.ttl_itcavld_igst;
            Dest.TotalITCAvailCGST = Src.ttl_itcavld_cgst;
            Dest.TotalITCAvailSGST = Src.ttl_itcavld_sgst;
            Dest.TotalITCAvailCess = Src.ttl_itcavld_cess;
        }


    }

}
