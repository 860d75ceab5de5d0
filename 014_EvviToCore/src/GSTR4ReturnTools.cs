/*
 * Converts one GSTR4 return summary, read from its JSON model, into the Gstr4Return object model.
 * ExtractSummaryFromJSon walks the JSON tree from the return header to its section summaries, then
 * to each section's counterparty and place-of-supply summaries, and last to the tax payable and
 * paid-by-cash entries. At each node it creates a new model object and hands it to a private
 * CopyObj helper to fill. The result is stored on the given Gstr4Return as a one-item (or empty)
 * collection. Each helper returns at once on a null source, leaving its target with whatever its
 * constructor set.
 */
using System.Collections.ObjectModel;
using EvviTo.API;
using EvviTo.JsonModels;

namespace EvviTo.Core
{
    /// <summary>
    /// Stateless helpers: every member is static, and nothing is shared between calls except the
    /// objects passed in.
    /// </summary>
    public static class GSTR4ReturnTools
    {

        #region GSTR4 Json To DB

        /// <summary>
        /// Returns 1 when a summary was built and 0 when jGSTR4Return is null. In both cases
        /// gstr4return.Gstr4Summaries is replaced, so any summaries it held before are dropped.
        /// </summary>
        public static int ExtractSummaryFromJSon(GSTR4ReturnJson jGSTR4Return, Gstr4Return gstr4return)
        {
            int iReturn = 0;
            // Built before the null check so that a null source still leaves the target with an
            // empty collection rather than the old one.
            ObservableCollection<Gstr4Return.Gstr4Summary> jGSTR4ReturnSummaries = new ObservableCollection<Gstr4Return.Gstr4Summary>();

            if (jGSTR4Return != null)
            {
                GSTR4ReturnJson jGSTR4ReturnRec = jGSTR4Return;
                Gstr4Return.Gstr4Summary jGSTR4ReturnSummary = new Gstr4Return.Gstr4Summary();
                CopyObjGSTR4SummaryFromJson(jGSTR4ReturnRec, jGSTR4ReturnSummary);
                // Always a fresh list, so sections from the source are never merged with existing
                // ones.
                jGSTR4ReturnSummary.SectionSummaries = new ObservableCollection<Gstr4Return.Gstr4Summary.SectionSummary>();

                // A source with no section list leaves SectionSummaries empty; the header fields
                // and the payable and paid data are still kept.
                if (jGSTR4ReturnRec.sec_sum != null)
                foreach (GSTR4ReturnJson.SecSum jGSTR4ReturnSummaryRec in jGSTR4ReturnRec.sec_sum)
                {
                    Gstr4Return.Gstr4Summary.SectionSummary jGSTR4ReturnSectionSummary = new Gstr4Return.Gstr4Summary.SectionSummary();
                    CopyObjSectionSummaryFromJson(jGSTR4ReturnSummaryRec, jGSTR4ReturnSectionSummary);

                    #region Add Cpty Summaries Recs
                    if (jGSTR4ReturnSummaryRec.cpty_sum != null)
                    {
                        // The counterparty list is created only when the source has one; otherwise
                        // this method never assigns CounterPartySummaries.
                        jGSTR4ReturnSectionSummary.CounterPartySummaries = new ObservableCollection<Gstr4Return.Gstr4Summary.SectionSummary.CounterPartySummary>();
                        foreach (GSTR4ReturnJson.SecSum.CptySum jCptySummaryRec in jGSTR4ReturnSummaryRec.cpty_sum)
                        {
                            Gstr4Return.Gstr4Summary.SectionSummary.CounterPartySummary jCptySummary = new Gstr4Return.Gstr4Summary.SectionSummary.CounterPartySummary();
                            CopyObjCounterPartySummaryFromJson(jCptySummaryRec, jCptySummary);
                            jGSTR4ReturnSectionSummary.CounterPartySummaries.Add(jCptySummary);
                        }
                    }
                    #endregion

                    #region Add POS Summaries Recs
                    if (jGSTR4ReturnSummaryRec.pos != null)
                    {
                        // Same rule as the counterparty list: PosSummaries is assigned only when
                        // the source section carries a pos array.
                        jGSTR4ReturnSectionSummary.PosSummaries = new ObservableCollection<Gstr4Return.Gstr4Summary.SectionSummary.PlaceOfSupplySummary>();
                        foreach (GSTR4ReturnJson.SecSum.POS State_codeSummaryRec in jGSTR4ReturnSummaryRec.pos)
                        {
                            Gstr4Return.Gstr4Summary.SectionSummary.PlaceOfSupplySummary jStateCodeSummaryRec = new Gstr4Return.Gstr4Summary.SectionSummary.PlaceOfSupplySummary();
                            CopyObjStateCodeSummaryFromJson(State_codeSummaryRec, jStateCodeSummaryRec);
                            jGSTR4ReturnSectionSummary.PosSummaries.Add(jStateCodeSummaryRec);
                        }
                    }
                    #endregion
                    // A section is added only after its counterparty and place-of-supply children
                    // are attached, so it reaches the summary complete.
                    jGSTR4ReturnSummary.SectionSummaries.Add(jGSTR4ReturnSectionSummary);
                }

                #region Add Tax Payable and Paid Data
                if (jGSTR4ReturnRec.tax_py_pd != null)
                {
                    // Payable entries are read from tax_pay without a check of their own; this
                    // branch runs only when tax_py_pd is present.
                    jGSTR4ReturnSummary.TaxPayableSummaryDetails = new ObservableCollection<Gstr4Return.Gstr4Summary.TaxPayableSummary>();
                    foreach (GSTR4ReturnJson.TaxPayPaid.TaxPayable jTaxPayable in jGSTR4ReturnRec.tax_py_pd.tax_pay)
                    {
                        Gstr4Return.Gstr4Summary.TaxPayableSummary jCptySummary = new Gstr4Return.Gstr4Summary.TaxPayableSummary();
                        CopyObjTaxPayableFromJson(jTaxPayable, jCptySummary);
                        jGSTR4ReturnSummary.TaxPayableSummaryDetails.Add(jCptySummary);
                    }
                    // The paid list is created whenever tax_py_pd exists, so a source with
                    // payables but no pd_by_cash yields an empty, non-null TaxPaidSummaryDetails.
                    jGSTR4ReturnSummary.TaxPaidSummaryDetails = new ObservableCollection<Gstr4Return.Gstr4Summary.TaxPaidEntrieSummary>();
                    if (jGSTR4ReturnRec.tax_py_pd.pd_by_cash != null)
                    {
                        foreach (GSTR4ReturnJson.TaxPayPaid.PdByCash jTaxPaid in jGSTR4ReturnRec.tax_py_pd.pd_by_cash)
                        {
                            Gstr4Return.Gstr4Summary.TaxPaidEntrieSummary jCptySummary = new Gstr4Return.Gstr4Summary.TaxPaidEntrieSummary();
                            CopyObjTaxPaidFromJson(jTaxPaid, jCptySummary);
                            jGSTR4ReturnSummary.TaxPaidSummaryDetails.Add(jCptySummary);
                        }
                    }
                }
                #endregion

                jGSTR4ReturnSummaries.Add(jGSTR4ReturnSummary);
                // At most one summary is produced per call, so the count is never above 1.
                iReturn++;
            }
            gstr4return.Gstr4Summaries = jGSTR4ReturnSummaries;
            return iReturn;
        }

        /// <summary>
        /// Flattens the four tax heads (IGST, CGST, SGST, cess) into one row of tax, interest,
        /// penalty, fee, other and total columns. Each nested amount uses ?. and ?? 0, so a missing
        /// head or amount is stored as 0, not null; for example, a missing cess block gives six
        /// zero cess fields.
        /// </summary>
        private static void CopyObjTaxPaidFromJson(GSTR4ReturnJson.TaxPayPaid.PdByCash  Src, Gstr4Return.Gstr4Summary.TaxPaidEntrieSummary  Dest)
        {
            if (Src == null) return;
            Dest.CessFees = Src?.cess?.fee ?? 0;
            Dest.CessIntrest = Src?.cess?.intr ?? 0;
            Dest.CessOther = Src?.cess?.oth ?? 0;
            Dest.CessPenalty = Src?.cess?.pen ?? 0;
            Dest.CessTax = Src?.cess?.tx ?? 0;
            Dest.CessTotal = Src?.cess?.tot ?? 0;
            Dest.CGSTFees = Src?.cgst?.fee ?? 0;
            Dest.CGSTIntrest = Src?.cgst?.intr ?? 0;
            Dest.CGSTOther = Src?.cgst?.oth ?? 0;
            Dest.CGSTPenalty = Src?.cgst?.pen ?? 0;
            Dest.CGSTTax = Src?.cgst?.tx ?? 0;
            Dest.CGSTTotal = Src?.cgst?.tot ?? 0;

            // debit_id, liab_id, trancd and trandate are copied as they are, with no default, so
            // null stays null.
            Dest.debit_id = Src?.debit_id;
            Dest.IGSTFees = Src?.igst?.fee ?? 0;
            Dest.IGSTIntrest = Src?.igst?.intr ?? 0;
            Dest.IGSTOther = Src?.igst?.oth ?? 0;
            Dest.IGSTPenalty = Src?.igst?.pen ?? 0;
            Dest.IGSTTax = Src?.igst?.tx ?? 0;
            Dest.IGSTTotal = Src?.igst?.tot ?? 0;
            Dest.LiabilityId = Src.liab_id;
            Dest.SGSTFees = Src?.sgst?.fee ?? 0;
            Dest.SGSTIntrest = Src?.sgst?.intr ?? 0;
            Dest.SGSTOther = Src?.sgst?.oth ?? 0;
            Dest.SGSTPenalty = Src?.sgst?.pen ?? 0;
            Dest.SGSTTax = Src?.sgst?.tx ?? 0;
            Dest.SGSTTotal = Src?.sgst?.tot ?? 0;
            Dest.TransactionCode = Src.trancd;
            Dest.TransactionDate = Src.trandate;
            if (Src.trandate != null)
                Dest.TransactionDate = Src.trandate;
        }

        /// <summary>
        /// Uses the same head-by-column flattening as the paid copy, with missing amounts read as
        /// 0. It also sets a description from the transaction code.
        /// </summary>
        private static void CopyObjTaxPayableFromJson(GSTR4ReturnJson.TaxPayPaid.TaxPayable Src, Gstr4Return.Gstr4Summary.TaxPayableSummary Dest)
        {
            if (Src == null) return;
            Dest.CessFees = Src?.cess?.fee ?? 0;
            Dest.CessIntrest = Src?.cess?.intr ?? 0;
            Dest.CessOther = Src?.cess?.oth ?? 0;
            Dest.CessPenalty = Src?.cess?.pen ?? 0;
            Dest.CessTax = Src?.cess?.tx ?? 0;
            Dest.CessTotal = Src?.cess?.tot ?? 0;
            Dest.CGSTFees = Src?.cgst?.fee ?? 0;
            Dest.CGSTIntrest = Src?.cgst?.intr ?? 0;
            Dest.CGSTOther = Src?.cgst?.oth ?? 0;
            Dest.CGSTPenalty = Src?.cgst?.pen ?? 0;
            Dest.CGSTTax = Src?.cgst?.tx ?? 0;
            Dest.CGSTTotal = Src?.cgst?.tot ?? 0;
            Dest.IGSTFees = Src?.igst?.fee ?? 0;
            Dest.IGSTIntrest = Src?.igst?.intr ?? 0;
            Dest.IGSTOther = Src?.igst?.oth ?? 0;
            Dest.IGSTPenalty = Src?.igst?.pen ?? 0;
            Dest.IGSTTax = Src?.igst?.tx ?? 0;
            Dest.IGSTTotal = Src?.igst?.tot ?? 0;
            Dest.LiabilityId = Src.liab_id;
            Dest.SGSTFees = Src?.sgst?.fee ?? 0;
            Dest.SGSTIntrest = Src?.sgst?.intr ?? 0;
            Dest.SGSTOther = Src?.sgst?.oth ?? 0;
            Dest.SGSTPenalty = Src?.sgst?.pen ?? 0;
            Dest.SGSTTax = Src?.sgst?.tx ?? 0;
            Dest.SGSTTotal = Src?.sgst?.tot ?? 0;
            Dest.TransactionCode = Src.tran_cd;
            // Codes 30002 and 30003 get fixed descriptions and ignore tran_desc. For example,
            // tran_cd 30003 stores "REVERSE CHARGE" even if the source gave a different text. Any
            // other code keeps the source's tran_desc.
            if (Src.tran_cd == 30002)
            {
                Dest.TransactionDescription = "OTHER THAN REVERSE CHARGE";
            }
            else if (Src.tran_cd == 30003)
            {
                Dest.TransactionDescription = "REVERSE CHARGE";
            }
            else
            {
                Dest.TransactionDescription = Src.tran_desc;
            }

        }

        /// <summary>
        /// Copies only the header fields of the return: GSTIN, period, checksum and summary type.
        /// The section and tax lists are built by the caller.
        /// </summary>
        private static void CopyObjGSTR4SummaryFromJson(GSTR4ReturnJson Src, Gstr4Return.Gstr4Summary Dest)
        {
            if (Src == null) return;
            Dest.GSTIN = Src.gstin;
            Dest.ReturnPeriod = Src.ret_period;
            Dest.CheckSum = Src.chksum;
            Dest.SummaryType = Src.summ_typ;
        }

        /// <summary>
        /// Copies the section name, checksum and totals as they are. Unlike the tax helpers, it
        /// substitutes no zero defaults.
        /// </summary>
        private static void CopyObjSectionSummaryFromJson(GSTR4ReturnJson.SecSum Src, Gstr4Return.Gstr4Summary.SectionSummary Dest)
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
        }

        /// <summary>
        /// Copies one counterparty total, keyed by CTIN, with the same set of totals as a section
        /// summary.
        /// </summary>
        private static void CopyObjCounterPartySummaryFromJson(GSTR4ReturnJson.SecSum.CptySum Src, Gstr4Return.Gstr4Summary.SectionSummary.CounterPartySummary Dest)
        {
            if (Src == null) return;
            Dest.CheckSum = Src.chksum;
            Dest.CTIN = Src.ctin;
            Dest.TotalRecordCount = Src.ttl_rec;
            Dest.TotalRecordsValue = Src.ttl_val;
            Dest.TotalTaxableValue = Src.ttl_tax;
            Dest.TotalIgst = Src.ttl_igst;
            Dest.TotalCgst = Src.ttl_cgst;
            Dest.TotalSgst = Src.ttl_sgst;
            Dest.TotalCess = Src.ttl_cess;
        }

        /// <summary>
        /// Copies one place-of-supply total, keyed by state_cd, with the same set of totals as a
        /// section summary.
        /// </summary>
        private static void CopyObjStateCodeSummaryFromJson(GSTR4ReturnJson.SecSum.POS Src, Gstr4Return.Gstr4Summary.SectionSummary.PlaceOfSupplySummary Dest)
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
        }

        #endregion

    }
}
