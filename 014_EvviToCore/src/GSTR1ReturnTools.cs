/*
 * Converts return summaries between the domain model Gstr1Return and its JSON form
 * GSTR1ReturnJson, in both directions. AssignSummarytoJson walks the model's summaries and uses
 * the private CopyObj helpers to fill the JSON header and a flat sec_sum list. In that list,
 * ordinary sections come first, then NIL entries, then document-issue entries.
 * ExtractSummaryFromJSon reverses this: it reads one JSON object into a single summary, routes
 * sec_sum entries by section name, and splits mixed counter-party lists by whether state_cd is
 * set. The FromJson helpers also carry the act_ values, which the model-to-JSON helpers do not
 * write, and every method writes only into the object passed as its second argument.
 */
using System.Collections.Generic;
using EvviTo.JsonModels;
using System.Linq;
using System;
using System.Collections.ObjectModel;

namespace EvviTo.Core
{
    /// <summary>
    /// All members are static and the class keeps no fields, so calls share no state and the two
    /// public methods can be used in any order; each one mutates only its target argument.
    /// </summary>
    public static class GSTR1ReturnTools
    {
        /// <summary>
        /// Returns how many model summaries were visited: 0 when Gstr1Summaries is null or empty,
        /// otherwise its Count. The target is not cleared first, so with no summaries its existing
        /// header and sec_sum stay as they were. gstr1return must be non-null, because
        /// Gstr1Summaries is read from it without a guard.
        /// </summary>
        public static int AssignSummarytoJson(Gstr1Return gstr1return, GSTR1ReturnJson jGSTR1Return)
        {
            int retVal = 0;
            int countSummary = 0;
            int countSecSum = 0;
            int countStateCodeSum = 0;

            // The lifted comparison null > 0 is false, so a null collection and an empty one both
            // skip straight to returning 0.
            if (gstr1return.Gstr1Summaries?.Count > 0)
            {
                foreach (var item in gstr1return.Gstr1Summaries)
                {
                    countSecSum = 0;
                    // Each pass writes the header fields and a fresh sec_sum list onto the same
                    // output object. After several summaries, the header and sections left in
                    // jGSTR1Return are those of the last one. Example: with three summaries the
                    // method returns 3, but sec_sum holds only the third summary's entries.
                    CopyObjGSTR1Summary(item, jGSTR1Return);

                    jGSTR1Return.sec_sum = new List<GSTR1ReturnJson.SecSum>();

                    // SectionSummaries, NilSectionSummaries and DocIssueSectionSummaries are
                    // enumerated with no null check, so each summary must supply all three
                    // collections, even if empty; a null one throws NullReferenceException from
                    // its foreach.
                    foreach (var item2 in item.SectionSummaries)
                    {
                        countStateCodeSum = 0;
                        var jobj = new GSTR1ReturnJson.SecSum();
                        // Only total values are written for a section. Its sub-section and type
                        // summaries and all act_ fields are not emitted on this path, so a model
                        // read in by ExtractSummaryFromJSon and written back out loses them.
                        CopyObjSectionSummary(item2, jobj);
                        // Copy Cpty obj
                        if (item2.CounterPartySummaries != null && item2.CounterPartySummaries.Count > 0)
                        {
                            jobj.cpty_sum = new List<GSTR1ReturnJson.SecSum.CptySum>();

                            foreach (var item3 in item2.CounterPartySummaries)
                            {
                                var jcpty = new GSTR1ReturnJson.SecSum.CptySum();
                                CopyObjCounterPartySummary(item3, jcpty);
                                jobj.cpty_sum.Add(jcpty);
                                countStateCodeSum++;
                            }
                        }

                        countStateCodeSum = 0;
                        // Copy StateCode obj
                        if (item2.StateCodeSummaries != null && item2.StateCodeSummaries.Count > 0)
                        {
                            jobj.state_code_summary = new List<GSTR1ReturnJson.SecSum.StateCode>();

                            foreach (var item3 in item2.StateCodeSummaries)
                            {
                                var jstatecode = new GSTR1ReturnJson.SecSum.StateCode();
                                CopyObjStateCodeSummary(item3, jstatecode);
                                jobj.state_code_summary.Add(jstatecode);
                                countStateCodeSum++;
                            }
                        }

                        // Regular sections are appended in source order, before any NIL or
                        // document-issue entries added below.
                        jGSTR1Return.sec_sum.Add(jobj);

                        countSecSum++;
                    }
                    countStateCodeSum = 0;

                    // Copy Nil Section Summary Records to json
                    foreach (var nilSecSum in item.NilSectionSummaries)
                    {
                        var nilSum = new GSTR1ReturnJson.SecSum()
                        {
                            chksum = nilSecSum.CheckSum,
                            sec_nm = "NIL",
                            ttl_nilsup_amt = nilSecSum?.TotalNilOutwardSupply ?? 0d,
                            ttl_expt_amt = nilSecSum?.TotalExemptedOutwardSupply ?? 0d,
                            ttl_ngsup_amt = nilSecSum?.TotalNonGstOutwardSupply ?? 0d
                        };

                        jGSTR1Return.sec_sum.Add(nilSum);
                        countStateCodeSum++;

                    }

                    countStateCodeSum = 0;
                    // Copy Doc Issue Section Summary Records to json
                    foreach (var issueSecSum in item.DocIssueSectionSummaries)
                    {
                        var issueSum = new GSTR1ReturnJson.SecSum()
                        {
                            chksum = issueSecSum.CheckSum,
                            sec_nm = issueSecSum.SectionName,
                            ttl_doc_issued = issueSecSum?.TotalDocumentIssued ?? 0,
                            ttl_doc_cancelled = issueSecSum?.TotalDocumentCancelled ?? 0,
                            net_doc_issued = issueSecSum?.NetDocumentIssued ?? 0
                        };

                        jGSTR1Return.sec_sum.Add(issueSum);
                        countStateCodeSum++;
                    }

                    // countSummary rises once per summary, so the returned value equals
                    // Gstr1Summaries.Count.
                    countSummary++;
                }
            }
            retVal = countSummary;
            return retVal;
        }

        /// <summary>
        /// Copies the header fields; a null Src leaves Dest untouched. The header flags that
        /// CopyObjGSTR1SummaryFromJson reads (smryTyp, isnil, newSumFlag) are not written back.
        /// </summary>
        private static void CopyObjGSTR1Summary(Gstr1Return.Gstr1Summary Src, GSTR1ReturnJson Dest)
        {
            if (Src == null) return;
            Dest.gstin = Src.GSTIN;
            Dest.ret_period = Src.ReturnPeriod;
            Dest.chksum = Src.CheckSum;
        }

        /// <summary>
        /// Copies one section's totals onto a JSON SecSum. Src is known non-null after the guard,
        /// so each Src?.X ?? 0d yields the value itself and writes 0 only when that value is null.
        /// ttl_rec is copied with no fallback.
        /// </summary>
        private static void CopyObjSectionSummary(Gstr1Return.Gstr1Summary.SectionSummary Src, GSTR1ReturnJson.SecSum Dest)
        {
            if (Src == null) return;

            Dest.chksum = Src.CheckSum;
            Dest.sec_nm = Src.SectionName;
            Dest.ttl_rec = Src.TotalRecordCount;
            Dest.ttl_val = Src?.TotalRecordsValue ?? 0d;
            Dest.ttl_igst = Src?.TotalIgst ?? 0d;
            Dest.ttl_cgst = Src?.TotalCgst ?? 0d;
            Dest.ttl_sgst = Src?.TotalSgst ?? 0d;
            Dest.ttl_cess = Src?.TotalCess ?? 0d;
            Dest.ttl_tax = Src?.TotalTaxableValue ?? 0d;
        }

        /// <summary>
        /// Same totals copy for one counter party, keyed by Ctin; no act_ fields are set.
        /// </summary>
        private static void CopyObjCounterPartySummary(Gstr1Return.Gstr1Summary.SectionSummary.CounterPartySummary Src, GSTR1ReturnJson.SecSum.CptySum Dest)
        {
            if (Src == null) return;

            Dest.chksum = Src.CheckSum;
            Dest.ctin = Src.Ctin;
            Dest.ttl_rec = Src.TotalRecordCount;
            Dest.ttl_val = Src?.TotalRecordsValue ?? 0d;
            Dest.ttl_tax = Src?.TotalTaxableValue ?? 0d;
            Dest.ttl_igst = Src?.TotalIgst ?? 0d;
            Dest.ttl_cgst = Src?.TotalCgst ?? 0d;
            Dest.ttl_sgst = Src?.TotalSgst ?? 0d;
            Dest.ttl_cess = Src?.TotalCess ?? 0d;
        }

        /// <summary>
        /// Same totals copy for one state code, keyed by StateCode; no act_ fields are set.
        /// </summary>
        private static void CopyObjStateCodeSummary(Gstr1Return.Gstr1Summary.SectionSummary.StateCodeSummary Src, GSTR1ReturnJson.SecSum.StateCode Dest)
        {
            if (Src == null) return;

            Dest.chksum = Src.CheckSum;
            Dest.state_cd = Src.StateCode;
            Dest.ttl_rec = Src.TotalRecordCount;
            Dest.ttl_val = Src?.TotalRecordsValue ?? 0d;
            Dest.ttl_tax = Src?.TotalTaxableValue ?? 0d;
            Dest.ttl_igst = Src?.TotalIgst ?? 0d;
            Dest.ttl_cgst = Src?.TotalCgst ?? 0d;
            Dest.ttl_sgst = Src?.TotalSgst ?? 0d;
            Dest.ttl_cess = Src?.TotalCess ?? 0d;
        }



        /// <summary>
        /// Reads a single JSON return into a one-element summary collection and assigns it to
        /// gstr1return.Gstr1Summaries, discarding any previous summaries. Returns 1 when
        /// jGSTR1Return is non-null and 0 otherwise. In the null case Gstr1Summaries still becomes
        /// a new empty collection rather than being left alone. gstr1return itself must be
        /// non-null.
        /// </summary>
        public static int ExtractSummaryFromJSon(GSTR1ReturnJson jGSTR1Return, Gstr1Return gstr1return)
        {
            int retVal = 0;
            // Built fresh so the assignment at the end replaces the model's summaries rather than
            // merging into them.
            var Gstr1Summaries = new ObservableCollection<Gstr1Return.Gstr1Summary>();
            if (jGSTR1Return != null)
            {
                GSTR1ReturnJson item = jGSTR1Return;

                var g1 = new Gstr1Return.Gstr1Summary();
                CopyObjGSTR1SummaryFromJson(item, g1);
                // SectionSummaries is created even when sec_sum is null, so it can be enumerated
                // without a check. NilSectionSummaries and DocIssueSectionSummaries are created
                // only inside the sec_sum branch.
                g1.SectionSummaries = new ObservableCollection<Gstr1Return.Gstr1Summary.SectionSummary>();

                if (item.sec_sum != null)
                {
                    foreach (var item2 in item.sec_sum)
                    {
                        // Every sec_sum entry needs a non-null sec_nm, because ToUpper is called
                        // on it here and in both filters below; a null name throws. Upper-casing
                        // makes the match ignore case, so nil or Doc_Issue are routed the same as
                        // NIL and DOC_ISSUE.
                        if (item2.sec_nm.ToUpper() != "NIL" && item2.sec_nm.ToUpper() != "DOC_ISSUE")
                        {
                            var sec = new Gstr1Return.Gstr1Summary.SectionSummary();
                            CopyObjSectionSummaryFromJson(item2, sec);
                            if (item2.state_code_summary != null)
                            {
                                // state_code_summary entries fill StateCodeSummaries first.
                                // State-coded entries from the section's cpty_sum are appended to
                                // this same collection further down.
                                sec.StateCodeSummaries = new ObservableCollection<Gstr1Return.Gstr1Summary.SectionSummary.StateCodeSummary>();
                                foreach (var item5 in item2.state_code_summary)
                                {
                                    var Cptysum = new Gstr1Return.Gstr1Summary.SectionSummary.StateCodeSummary();
                                    CopyObjStateCodeSummaryFromJson(item5, Cptysum);
                                    sec.StateCodeSummaries.Add(Cptysum);
                                }
                            }
                            if (item2.sub_sections != null)
                            {
                                // Both collections are created whenever sub_sections is present,
                                // even if it is empty, so an empty array yields two empty
                                // collections rather than nulls.
                                sec.SubSectionSummaries = new ObservableCollection<Gstr1Return.Gstr1Summary.SectionSummary.SubSectionSummary>();
                                sec.TypeSummaries = new ObservableCollection<Gstr1Return.Gstr1Summary.SectionSummary.TypeSummary>();
                                foreach (var item3 in item2.sub_sections)
                                {
                                    // An entry with a non-empty typ becomes a TypeSummary. Any
                                    // other entry, including one whose typ is an empty string,
                                    // becomes a SubSectionSummary. Example: two typed entries and
                                    // one untyped entry give TypeSummaries.Count 2 and
                                    // SubSectionSummaries.Count 1.
                                    if (!string.IsNullOrEmpty(item3.typ))
                                    {
                                        var typesum = new Gstr1Return.Gstr1Summary.SectionSummary.TypeSummary()
                                        {
                                            CheckSum = item3.chksum,
                                            TotalCess = item3.ttl_cess,
                                            TotalCgst = item3.ttl_cgst,
                                            TotalIgst = item3.ttl_igst,
                                            TotalRecordCount = item3.ttl_rec,
                                            TotalRecordsValue = item3.ttl_val,
                                            TotalSgst = item3.ttl_sgst,
                                            TotalTaxableValue = item3.ttl_tax,
                                            ActualCess = item3.act_cess,
                                            ActualCgst = item3.act_cgst,
                                            ActualIgst = item3.act_igst,
                                            ActualSgst = item3.act_sgst,
                                            ActualTaxableValue = item3.act_tax,
                                            ActualRecordsValue = item3.act_val,
                                            Type = item3.typ
                                        };
                                        sec.TypeSummaries.Add(typesum);
                                    }
                                    else
                                    {
                                        var subsec = new Gstr1Return.Gstr1Summary.SectionSummary.SubSectionSummary()
                                        {
                                            CheckSum = item3.chksum,
                                            SectionName = item3.sec_nm,
                                            TotalCess = item3.ttl_cess,
                                            TotalCgst = item3.ttl_cgst,
                                            TotalIgst = item3.ttl_igst,
                                            TotalRecordCount = item3.ttl_rec,
                                            TotalRecordsValue = item3.ttl_val,
                                            TotalSgst = item3.ttl_sgst,
                                            TotalTaxableValue = item3.ttl_tax,
                                            ActualCgst = item3.act_cgst,
                                            ActualCess = item3.act_cess,
                                            ActualIgst = item3.act_igst,
                                            ActualSgst = item3.act_sgst,
                                            ActualTaxableValue = item3.act_tax,
                                            ActualRecordsValue = item3.act_val
                                        };

                                        // A sub-section's cpty_sum mixes two kinds of record. Each
                                        // goes to StateCodeSummaries when state_cd is non-empty
                                        // and to CounterPartySummaries otherwise, with ctin copied
                                        // only in the second case. Both lists exist whenever
                                        // cpty_sum is present, even if one stays empty.
                                        if (item3.cpty_sum != null)
                                        {
                                            subsec.CounterPartySummaries = new ObservableCollection<Gstr1Return.Gstr1Summary.SectionSummary.SubSectionCounterPartySummary>();
                                            subsec.StateCodeSummaries = new ObservableCollection<Gstr1Return.Gstr1Summary.SectionSummary.SubSectionStateCodeSummary>();
                                            foreach (var item4 in item3.cpty_sum)
                                            {
                                                if (!string.IsNullOrEmpty(item4.state_cd))
                                                {
                                                    var substatecodesum = new Gstr1Return.Gstr1Summary.SectionSummary.SubSectionStateCodeSummary()
                                                    {
                                                        CheckSum = item4.chksum,
                                                        StateCode = item4.state_cd,
                                                        TotalCess = item4.ttl_cess,
                                                        TotalCgst = item4.ttl_cgst,
                                                        TotalIgst = item4.ttl_igst,
                                                        TotalRecordCount = item4.ttl_rec,
                                                        TotalRecordsValue = item4.ttl_val,
                                                        TotalSgst = item4.ttl_sgst,
                                                        TotalTaxableValue = item4.ttl_tax,
                                                        ActualTaxableValue = item4.act_tax,
                                                        ActualIgst = item4.act_igst,
                                                        ActualSgst = item4.act_sgst,
                                                        ActualCgst = item4.act_cgst,
                                                        ActualRecordsValue = item4.act_val,
                                                        ActualCess = item4.act_cess
                                                    };
                                                    subsec.StateCodeSummaries.Add(substatecodesum);
                                                }
                                                else
                                                {
                                                    var subcptysum = new Gstr1Return.Gstr1Summary.SectionSummary.SubSectionCounterPartySummary()
                                                    {
                                                        CheckSum = item4.chksum,
                                                        Ctin = item4.ctin,
                                                        TotalCess = item4.ttl_cess,
                                                        TotalCgst = item4.ttl_cgst,
                                                        TotalIgst = item4.ttl_igst,
                                                        TotalRecordCount = item4.ttl_rec,
                                                        TotalRecordsValue = item4.ttl_val,
                                                        TotalSgst = item4.ttl_sgst,
                                                        TotalTaxableValue = item4.ttl_tax,
                                                        ActualTaxableValue = item4.act_tax,
                                                        ActualIgst = item4.act_igst,
                                                        ActualSgst = item4.act_sgst,
                                                        ActualCgst = item4.act_cgst,
                                                        ActualRecordsValue = item4.act_val,
                                                        ActualCess = item4.act_cess
                                                    };
                                                    subsec.CounterPartySummaries.Add(subcptysum);
                                                }
                                            }
                                        }
                                        sec.SubSectionSummaries.Add(subsec);
                                    }
                                }
                            }
                            // Section-level cpty_sum is split the same way. The null check keeps a
                            // StateCodeSummaries list already built from state_code_summary and
                            // appends to it. Example: two state_code_summary entries plus a
                            // cpty_sum of one state-coded and three ctin-keyed entries give
                            // StateCodeSummaries.Count 3 and CounterPartySummaries.Count 3.
                            if (item2.cpty_sum != null)
                            {
                                sec.CounterPartySummaries = new ObservableCollection<Gstr1Return.Gstr1Summary.SectionSummary.CounterPartySummary>();
                                if (sec.StateCodeSummaries == null) sec.StateCodeSummaries = new ObservableCollection<Gstr1Return.Gstr1Summary.SectionSummary.StateCodeSummary>();
                                foreach (var item4 in item2.cpty_sum)
                                {
                                    if (!string.IsNullOrEmpty(item4.state_cd))
                                    {
                                        // State-coded entries are built inline with the full set
                                        // of Total and Actual fields; any ctin on such an entry is
                                        // not kept.
                                        var Cptysum = new Gstr1Return.Gstr1Summary.SectionSummary.StateCodeSummary()
                                        {
                                            CheckSum = item4.chksum,
                                            StateCode = item4.state_cd,
                                            TotalCess = item4.ttl_cess,
                                            TotalCgst = item4.ttl_cgst,
                                            TotalIgst = item4.ttl_igst,
                                            TotalRecordCount = item4.ttl_rec,
                                            TotalRecordsValue = item4.ttl_val,
                                            TotalSgst = item4.ttl_sgst,
                                            TotalTaxableValue = item4.ttl_tax,
                                            ActualCess = item4.act_cess,
                                            ActualCgst = item4.act_cgst,
                                            ActualIgst = item4.act_igst,
                                            ActualSgst = item4.act_sgst,
                                            ActualTaxableValue = item4.act_tax,
                                            ActualRecordsValue = item4.act_val
                                        };
                                        sec.StateCodeSummaries.Add(Cptysum);
                                    }
                                    else
                                    {
                                        // Entries without state_cd go through the helper, which
                                        // copies ctin along with the totals and act_ values.
                                        var cptysum = new Gstr1Return.Gstr1Summary.SectionSummary.CounterPartySummary();
                                        CopyObjCounterPartySummaryFromJson(item4, cptysum);
                                        sec.CounterPartySummaries.Add(cptysum);
                                    }
                                }
                            }
                            // Sections are added in sec_sum order. NIL and DOC_ISSUE entries were
                            // skipped above and are collected by the two filtered passes below,
                            // each of which rescans the whole list.
                            g1.SectionSummaries.Add(sec);
                        }
                    }

                    g1.NilSectionSummaries = new ObservableCollection<Gstr1Return.Gstr1Summary.NilSecSummary>();
                    // This pass over sec_sum picks NIL entries only. The name is stored as written
                    // in the JSON, not upper-cased, and amounts are copied with no fallback.
                    foreach (var item2 in item.sec_sum.Where(x => x.sec_nm.ToUpper() == "NIL"))
                    {
                        var sec = new Gstr1Return.Gstr1Summary.NilSecSummary()
                        {
                            CheckSum = item2.chksum,
                            SectionName = item2.sec_nm,
                            TotalExemptedOutwardSupply = item2.ttl_expt_amt,
                            TotalNilOutwardSupply = item2.ttl_nilsup_amt,
                            TotalNonGstOutwardSupply = item2.ttl_ngsup_amt
                        };
                        g1.NilSectionSummaries.Add(sec);
                    }

                    g1.DocIssueSectionSummaries = new ObservableCollection<Gstr1Return.Gstr1Summary.DocIssueSecSummary>();
                    // This pass picks DOC_ISSUE entries and maps the issued, cancelled and net
                    // document counts as given; no relation between the three is checked.
                    foreach (var item2 in item.sec_sum.Where(x => x.sec_nm.ToUpper() == "DOC_ISSUE"))
                    {
                        var sec = new Gstr1Return.Gstr1Summary.DocIssueSecSummary()
                        {
                            CheckSum = item2.chksum,
                            SectionName = item2.sec_nm,
                            NetDocumentIssued = item2.net_doc_issued,
                            TotalDocumentCancelled = item2.ttl_doc_cancelled,
                            TotalDocumentIssued = item2.ttl_doc_issued
                        };
                        g1.DocIssueSectionSummaries.Add(sec);
                    }
                }

                Gstr1Summaries.Add(g1);

                // retVal can reach at most 1, since one JSON object always yields exactly one
                // summary.
                retVal++;
            }
            gstr1return.Gstr1Summaries = Gstr1Summaries;
            return retVal;
        }

        /// <summary>
        /// Copies header fields and decodes the JSON flags; a null Src leaves Dest as constructed.
        /// </summary>
        private static void CopyObjGSTR1SummaryFromJson(GSTR1ReturnJson Src, Gstr1Return.Gstr1Summary Dest)
        {
            if (Src == null) return;
            Dest.GSTIN = Src.gstin;
            Dest.ReturnPeriod = Src.ret_period;
            Dest.CheckSum = Src.chksum;
            // A missing smryTyp becomes S.
            Dest.SummaryType = Src.smryTyp ?? "S";
            // IsNil is 1 only for exactly Y. A lowercase y, N, null or any other text gives 0.
            Dest.IsNil = Convert.ToByte(Src.isnil == "Y" ? 1 : 0);
            // Convert.ToByte turns null into 0. A numeric value, or numeric text, outside 0 to 255
            // throws OverflowException, and if the flag is text, non-numeric text throws
            // FormatException.
            Dest.NewSummaryFlag = Convert.ToByte(Src.newSumFlag);
        }

        /// <summary>
        /// Copies both the ttl_ totals and the act_ values onto a section. Unlike the model-to-JSON
        /// copy there is no ?? fallback, so values pass through as stored. The caller fills the
        /// sub-sections, state codes and counter parties afterwards.
        /// </summary>
        private static void CopyObjSectionSummaryFromJson(GSTR1ReturnJson.SecSum Src, Gstr1Return.Gstr1Summary.SectionSummary Dest)
        {
            if (Src == null) return;

            Dest.CheckSum = Src.chksum;
            Dest.SectionName = Src.sec_nm;
            Dest.TotalRecordCount = Src.ttl_rec;
            Dest.TotalRecordsValue = Src.ttl_val;
            Dest.TotalTaxableValue = Src.ttl_tax;
            Dest.TotalIgst = Src.ttl_igst;
            Dest.TotalCgst = Src.ttl_cgst;
            Dest.TotalSgst = Src.ttl_sgst;
            Dest.TotalCess = Src.ttl_cess;

            Dest.ActualTaxableValue = Src.act_tax;
            Dest.ActualIgst = Src.act_igst;
            Dest.ActualSgst = Src.act_sgst;
            Dest.ActualCgst = Src.act_cgst;
            Dest.ActualCess = Src.act_cess;
            Dest.ActualRecordsValue = Src.act_val;
        }

        /// <summary>
        /// Counter-party version of the same copy. It is used only for section-level cpty_sum
        /// entries whose state_cd is null or empty.
        /// </summary>
        private static void CopyObjCounterPartySummaryFromJson(GSTR1ReturnJson.SecSum.CptySum Src, Gstr1Return.Gstr1Summary.SectionSummary.CounterPartySummary Dest)
        {
            if (Src == null) return;

            Dest.CheckSum = Src.chksum;
            Dest.Ctin = Src.ctin;
            Dest.TotalRecordCount = Src.ttl_rec;
            Dest.TotalRecordsValue = Src.ttl_val;
            Dest.TotalTaxableValue = Src.ttl_tax;
            Dest.TotalIgst = Src.ttl_igst;
            Dest.TotalCgst = Src.ttl_cgst;
            Dest.TotalSgst = Src.ttl_sgst;
            Dest.TotalCess = Src.ttl_cess;

            Dest.ActualTaxableValue = Src.act_tax;
            Dest.ActualIgst = Src.act_igst;
            Dest.ActualSgst = Src.act_sgst;
            Dest.ActualCgst = Src.act_cgst;
            Dest.ActualCess = Src.act_cess;
            Dest.ActualRecordsValue = Src.act_val;
        }

        /// <summary>
        /// State-code version, used only for state_code_summary entries; state-coded cpty_sum
        /// entries are built inline by the caller instead.
        /// </summary>
        private static void CopyObjStateCodeSummaryFromJson(GSTR1ReturnJson.SecSum.StateCode Src, Gstr1Return.Gstr1Summary.SectionSummary.StateCodeSummary Dest)
        {
            if (Src == null) return;

            Dest.CheckSum = Src.chksum;
            Dest.StateCode = Src.state_cd;
            Dest.TotalRecordCount = Src.ttl_rec;
            Dest.TotalRecordsValue = Src.ttl_val;
            Dest.TotalTaxableValue = Src.ttl_tax;
            Dest.TotalIgst = Src.ttl_igst;
            Dest.TotalCgst = Src.ttl_cgst;
            Dest.TotalSgst = Src.ttl_sgst;
            Dest.TotalCess = Src.ttl_cess;

            Dest.ActualTaxableValue = Src.act_tax;
            Dest.ActualIgst = Src.act_igst;
            Dest.ActualSgst = Src.act_sgst;
            Dest.ActualCgst = Src.act_cgst;
            Dest.ActualCess = Src.act_cess;
            Dest.ActualRecordsValue = Src.act_val;
        }
    }
}
