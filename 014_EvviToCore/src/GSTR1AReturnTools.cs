/*
 * Converts GSTR-1A return summaries between the database model (Gstr1Return and its nested summary
 * types) and the JSON model GSTR1AReturnJson, in both directions. AssignSummarytoJson walks each
 * stored summary and flattens its regular, NIL and document-issue section summaries into the
 * single sec_sum list of the JSON object. Small CopyObj helpers do the field-by-field copying.
 * ExtractSummaryFromJSon goes the other way: it splits sec_sum by section name back into regular,
 * NIL and document-issue summaries, routes nested entries by whether a type or state code is
 * present, and replaces the return's Gstr1Summaries with the result. The upload direction writes
 * only total figures, while the extract direction also reads the actual figures and the typed and
 * nested sub-section entries.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using EvviTo.JsonModels;

namespace EvviTo.Core
{
    /// <summary>
    /// Holds no state; both public methods change their second argument in place and return a
    /// count. Each private CopyObj helper copies one level of the summary tree and does nothing
    /// when its source is null.
    /// </summary>
    public static class GSTR1AReturnTools
    {
        /// <summary>
        /// Assign returnsummary data from database to JSon Model for uploading summaries to GST.
        /// </summary>
        /// <param name="gstr1Areturn">The gstr1Areturn.</param>
        /// <param name="jGSTR1AReturn">The jGSTR1A return Json.</param>
        /// <returns>Total number of summaries copied</returns>
        public static int AssignSummarytoJson(Gstr1Return gstr1Areturn, GSTR1AReturnJson jGSTR1AReturn)
        {
            // Incremented once per stored summary and returned, so it is 0 when Gstr1Summaries is
            // null or empty.
            int sumNo = 0; //count number of summaries;

            int secNo = 0; // count number of sections

            int subSecNo = 0; // count number of sub sections

            // The null-conditional makes the lifted comparison false when Gstr1Summaries is null,
            // so a null list is treated like an empty one and the JSON object is left untouched.
            if (gstr1Areturn.Gstr1Summaries?.Count > 0)
            {
                foreach (var s in gstr1Areturn.Gstr1Summaries)
                {
                    secNo = 0; //Reset Section Counter

                    // Writes the summary header onto the JSON root itself, so with more than one
                    // stored summary each iteration overwrites gstin, ret_period and chksum with
                    // the current one.
                    CopyObjGSTR1Summary(s, jGSTR1AReturn);
                    // add summaries for sections.

                    jGSTR1AReturn.sec_sum = new List<GSTR1AReturnJson.SecSum>();

                    // sec_sum was just replaced by a fresh list, so after the outer loop it holds
                    // only the sections of the last stored summary. SectionSummaries must be
                    // non-null here, as this foreach is not guarded.
                    foreach (var ss in s.SectionSummaries)
                    {
                        subSecNo = 0; // Reset Sub Section Counter
                        GSTR1AReturnJson.SecSum sect = new GSTR1AReturnJson.SecSum();

                        // Fills the section name, record count and the total value, taxable, IGST,
                        // CGST, SGST and cess figures; nullable totals are sent as 0.
                        CopyObjSectionSummary(ss, sect);

                        // Add summaries for sub sections
                        if (ss.CounterPartySummaries != null && ss.CounterPartySummaries.Count > 0)
                        {
                            // The list is only created when there is at least one counterparty
                            // summary; otherwise cpty_sum keeps whatever a new SecSum starts with.
                            sect.cpty_sum = new List<GSTR1AReturnJson.SecSum.CptySum>();

                            foreach (var subs in ss.CounterPartySummaries)
                            {
                                GSTR1AReturnJson.SecSum.CptySum sub = new GSTR1AReturnJson.SecSum.CptySum();
                                // Each counterparty entry becomes a new CptySum keyed by its ctin,
                                // carrying the same kinds of total figures as the section.
                                CopyObjCounterPartySummary(subs, sub);
                                sect.cpty_sum.Add(sub);
                                subSecNo++;
                            } // End Sub Section Loop
                        }

                        //Add state code summaries
                        subSecNo = 0;
                        // State code summaries go into their own list on the same section object
                        // rather than into cpty_sum; ExtractSummaryFromJSon reads this list back
                        // into StateCodeSummaries.
                        if (ss.StateCodeSummaries != null && ss.StateCodeSummaries.Count > 0)
                        {
                            sect.state_code_summary = new List<GSTR1AReturnJson.SecSum.StateCode>();

                            foreach (var subss in ss.StateCodeSummaries)
                            {
                                GSTR1AReturnJson.SecSum.StateCode subStateCode = new GSTR1AReturnJson.SecSum.StateCode();
                                CopyObjStateCodeSummary(subss, subStateCode);
                                sect.state_code_summary.Add(subStateCode);
                                subSecNo++;
                            }// End Sub Section Loop                            
                        }
                        
                        // Regular sections are appended first, so in sec_sum they come before the
                        // NIL and document-issue entries added below.
                        jGSTR1AReturn.sec_sum.Add(sect);

                        secNo++;
                    } // End Section Loop


                    // Add NIL and Doc Section Summaries


                    subSecNo = 0; // Reset Sub Section Counter

                    // NIL summaries become ordinary SecSum entries with the fixed name "NIL";
                    // ExtractSummaryFromJSon relies on that name, compared in upper case, to route
                    // them back into NilSectionSummaries. NilSectionSummaries must be non-null.
                    foreach (var ss in s.NilSectionSummaries)
                    {

                        GSTR1AReturnJson.SecSum sect = new GSTR1AReturnJson.SecSum();
                        sect.chksum = ss.CheckSum;
                        sect.sec_nm = "NIL";
                        // The three supply amounts are nullable on the source; a missing amount is
                        // sent as 0.
                        sect.ttl_nilsup_amt = ss?.TotalNilOutwardSupply ?? 0;
                        sect.ttl_expt_amt = ss?.TotalExemptedOutwardSupply ?? 0;
                        sect.ttl_ngsup_amt = ss?.TotalNonGstOutwardSupply ?? 0;

                        jGSTR1AReturn.sec_sum.Add(sect);
                        subSecNo++;

                    } // End Section Loop


                    subSecNo = 0; // Reset Sub Section Counter
                    // Document-issue summaries keep their stored SectionName, so
                    // ExtractSummaryFromJSon reads them back as document-issue entries only when
                    // that name is "DOC_ISSUE" in some letter case; any other name comes back as a
                    // regular section. DocIssueSectionSummaries must be non-null.
                    foreach (var ss in s.DocIssueSectionSummaries)
                    {

                        GSTR1AReturnJson.SecSum sect = new GSTR1AReturnJson.SecSum();
                        sect.chksum = ss.CheckSum;
                        sect.sec_nm = ss.SectionName;
                        // Issued, cancelled and net document counts default to 0 when null.
                        sect.ttl_doc_issued = ss?.TotalDocumentIssued ?? 0;
                        sect.ttl_doc_cancelled = ss?.TotalDocumentCancelled ?? 0;
                        sect.net_doc_issued = ss?.NetDocumentIssued ?? 0;

                        jGSTR1AReturn.sec_sum.Add(sect);
                        subSecNo++;

                    } // End Section Loop

                    // Counted only after all three section kinds have been appended for this
                    // summary.
                    sumNo++;
                }
            }

            return sumNo;
        }

        /// <summary>
        /// Header copy for the upload direction. It sets only gstin, return period and checksum,
        /// and leaves the JSON summary-type, nil and new-summary flags as they are.
        /// </summary>
        private static void CopyObjGSTR1Summary(Gstr1Return.Gstr1Summary Src, GSTR1AReturnJson Dest)
        {
            // A null source leaves the destination unchanged; the same guard opens every CopyObj
            // helper.
            if (Src == null) { return; }

            Dest.gstin = Src.GSTIN;
            Dest.ret_period = Src.ReturnPeriod;
            Dest.chksum = Src.CheckSum;
        }

        private static void CopyObjSectionSummary(Gstr1Return.Gstr1Summary.SectionSummary Src, GSTR1AReturnJson.SecSum Dest)
        {
            if (Src == null) { return; }

            // Checksum, name and record count are copied as they are; the monetary totals below
            // fall back to 0 when the stored value is null.
            Dest.chksum = Src.CheckSum;
            Dest.sec_nm = Src.SectionName;
            Dest.ttl_rec = Src.TotalRecordCount;
            // For example, a stored TotalRecordsValue of null is uploaded as ttl_val 0, while 1500
            // is copied as 1500.
            Dest.ttl_val = Src?.TotalRecordsValue ?? 0;
            Dest.ttl_igst = Src?.TotalIgst ?? 0;
            Dest.ttl_cgst = Src?.TotalCgst ?? 0;
            Dest.ttl_sgst = Src?.TotalSgst ?? 0;
            Dest.ttl_cess = Src?.TotalCess ?? 0;
            Dest.ttl_tax = Src?.TotalTaxableValue ?? 0;
        }

        /// <summary>
        /// Same copy for one counterparty, identified by Ctin; the JSON entry gets totals but no
        /// actual figures.
        /// </summary>
        private static void CopyObjCounterPartySummary(Gstr1Return.Gstr1Summary.SectionSummary.CounterPartySummary Src, GSTR1AReturnJson.SecSum.CptySum Dest)
        {
            if (Src == null) { return; }

            Dest.chksum = Src.CheckSum;
            Dest.ctin = Src.Ctin;
            Dest.ttl_rec = Src.TotalRecordCount;
            Dest.ttl_val = Src?.TotalRecordsValue ?? 0;
            Dest.ttl_tax = Src?.TotalTaxableValue ?? 0;
            Dest.ttl_igst = Src?.TotalIgst ?? 0;
            Dest.ttl_cgst = Src?.TotalCgst ?? 0;
            Dest.ttl_sgst = Src?.TotalSgst ?? 0;
            Dest.ttl_cess = Src?.TotalCess ?? 0;
        }

        /// <summary>
        /// Same copy for one state code entry, identified by StateCode.
        /// </summary>
        private static void CopyObjStateCodeSummary(Gstr1Return.Gstr1Summary.SectionSummary.StateCodeSummary Src, GSTR1AReturnJson.SecSum.StateCode Dest)
        {
            if (Src == null) { return; }

            Dest.chksum = Src.CheckSum;
            Dest.state_cd = Src.StateCode;
            Dest.ttl_rec = Src.TotalRecordCount;
            Dest.ttl_val = Src?.TotalRecordsValue ?? 0;
            Dest.ttl_tax = Src?.TotalTaxableValue ?? 0;
            Dest.ttl_igst = Src?.TotalIgst ?? 0;
            Dest.ttl_cgst = Src?.TotalCgst ?? 0;
            Dest.ttl_sgst = Src?.TotalSgst ?? 0;
            Dest.ttl_cess = Src?.TotalCess ?? 0;
        }


        /// <summary>
        /// Extract Gstr1Summary from JSon model
        /// </summary>
        /// <param name="jGSTR1AReturn">The j gs t r1 a return.</param>
        /// <param name="gstr1Areturn">The gstr1Areturn.</param>
        /// <returns>No of Summaries copied</returns>
        public static int ExtractSummaryFromJSon(GSTR1AReturnJson jGSTR1AReturn, Gstr1Return gstr1Areturn)
        {
            // Ends as 1 when a JSON object is given and 0 when it is null, because the JSON model
            // carries a single summary.
            int sumNo = 0; //count number of summaries;

            // Built fresh and assigned at the end, so any summaries already on gstr1Areturn are
            // replaced, even by an empty collection when the JSON is null.
            var Summaries = new ObservableCollection<Gstr1Return.Gstr1Summary>();

            if (jGSTR1AReturn != null)
            {
                var s = jGSTR1AReturn;
                // Adding Gstr1 Summaries

                var divSum= new Gstr1Return.Gstr1Summary();
                // Besides the header fields this sets SummaryType, IsNil and NewSummaryFlag, which
                // the upload direction does not write.
                CopyObjGSTR1SummaryFromJson(s, divSum);
                
                // Adding Section Summaries
                divSum.SectionSummaries = new ObservableCollection<Gstr1Return.Gstr1Summary.SectionSummary>();

                // With a null sec_sum the summary keeps an empty SectionSummaries list, and no NIL
                // or document-issue lists are created.
                if (s.sec_sum != null)
                {
                    foreach (var secs in s.sec_sum)
                    {
                        // Regular sections are all entries except NIL and DOC_ISSUE, compared in
                        // upper case so "nil" or "Doc_Issue" are excluded too. sec_nm must be
                        // non-null because ToUpper is called on it.
                        if (secs.sec_nm.ToUpper() != "NIL" && secs.sec_nm.ToUpper() != "DOC_ISSUE")
                        {
                            var divSec = new Gstr1Return.Gstr1Summary.SectionSummary();
                            // Copies both total and actual figures for the section itself; its
                            // nested lists are added below.
                            CopyObjSectionSummaryFromJson(secs, divSec);

                            // State code summaries from this dedicated list are read first; the
                            // cpty_sum loop further down appends to the same collection.
                            if (secs.state_code_summary != null)
                            {
                                divSec.StateCodeSummaries = new ObservableCollection<Gstr1Return.Gstr1Summary.SectionSummary.StateCodeSummary>();

                                foreach (var ss in secs.state_code_summary)
                                {
                                    var divSubSecState = new Gstr1Return.Gstr1Summary.SectionSummary.StateCodeSummary();
                                    CopyObjStateCodeSummaryFromJson(ss, divSubSecState);
                                    divSec.StateCodeSummaries.Add(divSubSecState);
                                }
                            }

                            // Sub-section entries are sorted by typ: a non-empty typ makes a
                            // TypeSummary, anything else a SubSectionSummary. Both collections are
                            // created together, so one of them may stay empty.
                            if (secs.sub_sections != null)
                            {
                                divSec.SubSectionSummaries = new ObservableCollection<Gstr1Return.Gstr1Summary.SectionSummary.SubSectionSummary>();
                                divSec.TypeSummaries = new ObservableCollection<Gstr1Return.Gstr1Summary.SectionSummary.TypeSummary>();

                                foreach (var subs in secs.sub_sections)
                                {
                                    // For example, two entries with typ set and one without give a
                                    // TypeSummaries count of 2 and a SubSectionSummaries count of
                                    // 1.
                                    if (!string.IsNullOrEmpty(subs.typ))
                                    {
                                        Gstr1Return.Gstr1Summary.SectionSummary.TypeSummary typesum = new Gstr1Return.Gstr1Summary.SectionSummary.TypeSummary();

                                        // A TypeSummary keeps the typ value and both total and
                                        // actual figures, but no section name or nested entries.
                                        typesum.CheckSum = subs.chksum;
                                        typesum.TotalCess = subs.ttl_cess;
                                        typesum.TotalCgst = subs.ttl_cgst;
                                        typesum.TotalIgst = subs.ttl_igst;
                                        typesum.TotalRecordCount = subs.ttl_rec;
                                        typesum.TotalRecordsValue = subs.ttl_val;
                                        typesum.TotalSgst = subs.ttl_sgst;
                                        typesum.TotalTaxableValue = subs.ttl_tax;
                                        typesum.ActualCess = subs.act_cess;
                                        typesum.ActualCgst = subs.act_cgst;
                                        typesum.ActualIgst = subs.act_igst;
                                        typesum.ActualSgst = subs.act_sgst;
                                        typesum.ActualTaxableValue = subs.act_tax;
                                        typesum.ActualRecordsValue = subs.act_val;
                                        typesum.Type = subs.typ;

                                        divSec.TypeSummaries.Add(typesum);
                                    }
                                    else
                                    {
                                        var divSubSec = new Gstr1Return.Gstr1Summary.SectionSummary.SubSectionSummary();

                                        divSubSec.CheckSum = subs.chksum;
                                        // Unlike the typed branch, a plain sub-section keeps its
                                        // own section name and can carry nested counterparty and
                                        // state code entries.
                                        divSubSec.SectionName = subs.sec_nm;
                                        divSubSec.TotalCess = subs.ttl_cess;
                                        divSubSec.TotalCgst = subs.ttl_cgst;
                                        divSubSec.TotalIgst = subs.ttl_igst;
                                        divSubSec.TotalRecordCount = subs.ttl_rec;
                                        divSubSec.TotalRecordsValue = subs.ttl_val;
                                        divSubSec.TotalSgst = subs.ttl_sgst;
                                        divSubSec.TotalTaxableValue = subs.ttl_tax;
                                        divSubSec.ActualCgst = subs.act_cgst;
                                        divSubSec.ActualCess = subs.act_cess;
                                        divSubSec.ActualIgst = subs.act_igst;
                                        divSubSec.ActualSgst = subs.act_sgst;
                                        divSubSec.ActualTaxableValue = subs.act_tax;
                                        divSubSec.ActualRecordsValue = subs.act_val;

                                        
                                        // Nested entries are read only when cpty_sum is present;
                                        // otherwise the two nested collections are left as the new
                                        // object starts.
                                        if (subs.cpty_sum != null)
                                        {
                                            divSubSec.CounterPartySummaries = new ObservableCollection<Gstr1Return.Gstr1Summary.SectionSummary.SubSectionCounterPartySummary>();
                                            divSubSec.StateCodeSummaries = new ObservableCollection<Gstr1Return.Gstr1Summary.SectionSummary.SubSectionStateCodeSummary>();

                                            // Within a sub-section, an entry with a non-empty
                                            // state_cd is a state code row, and any other entry is
                                            // a counterparty row keyed by ctin.
                                            foreach (var subsct in subs.cpty_sum)
                                            {
                                                if (!string.IsNullOrEmpty(subsct.state_cd))
                                                {
                                                    // A state-coded row keeps its state_cd but not its
                                                    // ctin.
                                                    var divSubSct = new Gstr1Return.Gstr1Summary.SectionSummary.SubSectionStateCodeSummary();

                                                    divSubSct.CheckSum = subsct.chksum;
                                                    divSubSct.StateCode = subsct.state_cd;
                                                    divSubSct.TotalCess = subsct.ttl_cess;
                                                    divSubSct.TotalCgst = subsct.ttl_cgst;
                                                    divSubSct.TotalIgst = subsct.ttl_igst;
                                                    divSubSct.TotalRecordCount = subsct.ttl_rec;
                                                    divSubSct.TotalRecordsValue = subsct.ttl_val;
                                                    divSubSct.TotalSgst = subsct.ttl_sgst;
                                                    divSubSct.TotalTaxableValue = subsct.ttl_tax;
                                                    divSubSct.ActualTaxableValue = subsct.act_tax;
                                                    divSubSct.ActualIgst = subsct.act_igst;
                                                    divSubSct.ActualSgst = subsct.act_sgst;
                                                    divSubSct.ActualCgst = subsct.act_cgst;
                                                    divSubSct.ActualRecordsValue = subsct.act_val;
                                                    divSubSct.ActualCess = subsct.act_cess;

                                                    divSubSec.StateCodeSummaries.Add(divSubSct);
                                                }
                                                else
                                                {
                                                    // A counterparty row keeps its ctin but not a state
                                                    // code.
                                                    var divSubSct = new Gstr1Return.Gstr1Summary.SectionSummary.SubSectionCounterPartySummary();

                                                    divSubSct.CheckSum = subsct.chksum;
                                                    divSubSct.Ctin = subsct.ctin;
                                                    divSubSct.TotalCess = subsct.ttl_cess;
                                                    divSubSct.TotalCgst = subsct.ttl_cgst;
                                                    divSubSct.TotalIgst = subsct.ttl_igst;
                                                    divSubSct.TotalRecordCount = subsct.ttl_rec;
                                                    divSubSct.TotalRecordsValue = subsct.ttl_val;
                                                    divSubSct.TotalSgst = subsct.ttl_sgst;
                                                    divSubSct.TotalTaxableValue = subsct.ttl_tax;
                                                    divSubSct.ActualTaxableValue = subsct.act_tax;
                                                    divSubSct.ActualIgst = subsct.act_igst;
                                                    divSubSct.ActualSgst = subsct.act_sgst;
                                                    divSubSct.ActualCgst = subsct.act_cgst;
                                                    divSubSct.ActualRecordsValue = subsct.act_val;
                                                    divSubSct.ActualCess = subsct.act_cess;

                                                    divSubSec.CounterPartySummaries.Add(divSubSct);
                                                }

                                            }
                                        }
                                        // Added after its nested lists are filled, and also when
                                        // it has none.
                                        divSec.SubSectionSummaries.Add(divSubSec);
                                    }
                                }
                            }
                            
                            // Counterparty summary and StateCode summaries

                            if (secs.cpty_sum != null)
                            {
                                // The section-level cpty_sum list can mix counterparty rows and
                                // state-coded rows, which are split the same way as in
                                // sub-sections.
                                divSec.CounterPartySummaries = new ObservableCollection<Gstr1Return.Gstr1Summary.SectionSummary.CounterPartySummary>();
                                // Reuses the collection filled from state_code_summary when there
                                // is one, so rows from both sources end up in one list. For
                                // example, 2 entries in state_code_summary plus a cpty_sum holding
                                // 1 state-coded and 3 ctin rows give 3 StateCodeSummaries and 3
                                // CounterPartySummaries.
                                if (divSec.StateCodeSummaries == null)
                                {
                                    divSec.StateCodeSummaries = new ObservableCollection<Gstr1Return.Gstr1Summary.SectionSummary.StateCodeSummary>();
                                }

                                foreach (var sa in secs.cpty_sum)
                                {


                                    // An empty or null state_cd means the row is a counterparty
                                    // row.
                                    if (string.IsNullOrEmpty(sa.state_cd))
                                    {
                                        var divSubSec = new Gstr1Return.Gstr1Summary.SectionSummary.CounterPartySummary();
                                        CopyObjCounterPartySummaryFromJson(sa, divSubSec);

                                        divSec.CounterPartySummaries.Add(divSubSec);
                                    }
                                    else
                                    {
                                        // A state-coded row is copied inline into a
                                        // StateCodeSummary, so its ctin is dropped.
                                        var divSumState = new Gstr1Return.Gstr1Summary.SectionSummary.StateCodeSummary();
                                        divSumState.CheckSum = sa.chksum;
                                        divSumState.StateCode = sa.state_cd;
                                        divSumState.TotalCess = sa.ttl_cess;
                                        divSumState.TotalCgst = sa.ttl_cgst;
                                        divSumState.TotalIgst = sa.ttl_igst;
                                        divSumState.TotalRecordCount = sa.ttl_rec;
                                        divSumState.TotalRecordsValue = sa.ttl_val;
                                        divSumState.TotalSgst = sa.ttl_sgst;
                                        divSumState.TotalTaxableValue = sa.ttl_tax;
                                        divSumState.ActualCess = sa.act_cess;
                                        divSumState.ActualCgst = sa.act_cgst;
                                        divSumState.ActualIgst = sa.act_igst;
                                        divSumState.ActualSgst = sa.act_sgst;
                                        divSumState.ActualTaxableValue = sa.act_tax;
                                        divSumState.ActualRecordsValue = sa.act_val;
                                        divSec.StateCodeSummaries.Add(divSumState);
                                    }
                                }

                            }

                            // Each non-NIL, non-DOC_ISSUE entry of sec_sum yields one
                            // SectionSummary, kept in the order it appears.
                            divSum.SectionSummaries.Add(divSec);
                                    
                        }
                    }
                    // NIL and document-issue entries are picked out in separate passes over
                    // sec_sum, so their position among the regular sections does not matter. These
                    // lists are created only inside the sec_sum check.
                    divSum.NilSectionSummaries = new ObservableCollection<Gstr1Return.Gstr1Summary.NilSecSummary>();
                    // Matched in upper case, but SectionName below keeps the casing the JSON had.
                    foreach (var nsecs in s.sec_sum.Where(x => x.sec_nm.ToUpper() == "NIL"))
                    {
                        var divNSec = new Gstr1Return.Gstr1Summary.NilSecSummary();
                        divNSec.CheckSum = nsecs.chksum;
                        divNSec.SectionName = nsecs.sec_nm;
                        // The three NIL supply amounts are copied straight across, with no default
                        // applied.
                        divNSec.TotalExemptedOutwardSupply = nsecs.ttl_expt_amt;
                        divNSec.TotalNilOutwardSupply = nsecs.ttl_nilsup_amt;
                        divNSec.TotalNonGstOutwardSupply = nsecs.ttl_ngsup_amt;

                        divSum.NilSectionSummaries.Add(divNSec);
                    }

                    divSum.DocIssueSectionSummaries = new ObservableCollection<Gstr1Return.Gstr1Summary.DocIssueSecSummary>();
                    // Same selection for document-issue entries; several matching entries each
                    // become their own DocIssueSecSummary.
                    foreach (var dsecs in s.sec_sum.Where(x => x.sec_nm.ToUpper() == "DOC_ISSUE"))
                    {
                        var divDsec = new Gstr1Return.Gstr1Summary.DocIssueSecSummary();
                        divDsec.CheckSum = dsecs.chksum;
                        divDsec.SectionName = dsecs.sec_nm;
                        divDsec.NetDocumentIssued = dsecs.net_doc_issued;
                        divDsec.TotalDocumentCancelled = dsecs.ttl_doc_cancelled;
                        divDsec.TotalDocumentIssued = dsecs.ttl_doc_issued;

                        divSum.DocIssueSectionSummaries.Add(divDsec);
                    }
                }
                
                // One summary is produced for the JSON object, whether or not it had any sections.
                Summaries.Add(divSum);
                
                sumNo++;
            }

            // gstr1Areturn must be non-null; this assignment runs whether or not the JSON was
            // given.
            gstr1Areturn.Gstr1Summaries = Summaries;
            
            return sumNo;
        }

        private static void CopyObjGSTR1SummaryFromJson(GSTR1AReturnJson Src, Gstr1Return.Gstr1Summary Dest)
        {
            if (Src == null) { return; }

            Dest.GSTIN = Src.gstin;
            Dest.ReturnPeriod = Src.ret_period;
            Dest.CheckSum = Src.chksum;
            // A missing summary type falls back to "S".
            Dest.SummaryType = Src.smryTyp??"S";
            // IsNil is 1 only for the exact string "Y"; "y", "N" or null all give 0.
            Dest.IsNil = Convert.ToByte(Src.isnil=="Y"?1:0);
            // Convert.ToByte throws when the flag's value cannot be represented as a byte.
            Dest.NewSummaryFlag = Convert.ToByte(Src.newSumFlag);
        }

        /// <summary>
        /// Reverse of the section copy; unlike the upload direction it also reads the actual
        /// taxable value, tax, cess and records value figures.
        /// </summary>
        private static void CopyObjSectionSummaryFromJson(GSTR1AReturnJson.SecSum Src, Gstr1Return.Gstr1Summary.SectionSummary Dest)
        {
            if (Src == null) { return; }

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
        /// Counterparty copy from JSON, used only for rows of a section-level cpty_sum that have no
        /// state code.
        /// </summary>
        private static void CopyObjCounterPartySummaryFromJson(GSTR1AReturnJson.SecSum.CptySum Src, Gstr1Return.Gstr1Summary.SectionSummary.CounterPartySummary Dest)
        {
            if (Src == null) { return; }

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
        /// State code copy from JSON, used for the rows of a section's state_code_summary list.
        /// </summary>
        private static void CopyObjStateCodeSummaryFromJson(GSTR1AReturnJson.SecSum.StateCode Src, Gstr1Return.Gstr1Summary.SectionSummary.StateCodeSummary Dest)
        {
            if (Src == null) { return; }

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
