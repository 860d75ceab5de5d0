/*
 * Copies a parsed annual-return summary JSON object into the first summary row of a dataset
 * object, turning missing strings into "" and missing numbers into 0. The single static method
 * walks the JSON sections in a fixed order: header fields, import/supply totals, composition
 * summary, inward/outward supply, TDS/TCS, then the payment lists. Each section present in the
 * JSON replaces the matching collection on the summary row with a new one, while an absent section
 * leaves whatever collection the row already held. Within the payment section, the tax-payable
 * list builds an offset table that the later paid, negative-liability and balance-payable lists
 * update by transaction code, so that block has to run first.
 */
using System;
using System.Linq;
using EvviTo.JsonModels;

namespace EvviTo.Core
{
    /// <summary>
    /// Holds only a static method and no fields, so calls share nothing but the objects passed in.
    /// </summary>
    public class GSTR4AnnualReturnTool
    {
        #region <----------Extract DTO From Json------------->
        /// <summary>
        /// Fills dsGSTR4Annual in place and returns nothing. A null JSON argument leaves the
        /// dataset unchanged. However, dsGSTR4Annual and its Gstr4Summary collection are read
        /// before that check, so both must be non-null even then.
        /// </summary>
        public static void ExtractSummaryFromJSon(GSTR4AnnualSummaryJson jGSTR4AnnualReturn, GSTR4Annual dsGSTR4Annual)
        {
            // Only the first summary row is written and any further rows are ignored. If the
            // collection is empty this is null, and the first assignment below then throws
            // NullReferenceException for a non-null JSON argument, so callers must add a row
            // beforehand.
            var GSTR4AnnualReturnSummary = dsGSTR4Annual.Gstr4Summary.FirstOrDefault();
            // All extraction sits inside this check, so inside it the ?. operators applied to
            // jGSTR4AnnualReturn itself never take their null branch.
            if (jGSTR4AnnualReturn != null)
            {
                    #region <----------Basic Summary------->

                // Each header string maps null to "", so the summary never holds null text for
                // these values; an empty string in the JSON passes through unchanged.
                GSTR4AnnualReturnSummary.GSTIN = jGSTR4AnnualReturn?.gstin == null ? "" : jGSTR4AnnualReturn?.gstin;
                GSTR4AnnualReturnSummary.FilingPeriod = jGSTR4AnnualReturn?.fp == null ? "" : jGSTR4AnnualReturn?.fp;
                GSTR4AnnualReturnSummary.Checksum = jGSTR4AnnualReturn?.chksum == null ? "" : jGSTR4AnnualReturn?.chksum;
                GSTR4AnnualReturnSummary.IsNil = jGSTR4AnnualReturn?.isnil == null ? "" : jGSTR4AnnualReturn?.isnil;
                // agg_turnover falls back to 0 when null, so a missing turnover and a reported
                // turnover of zero look the same afterwards.
                GSTR4AnnualReturnSummary.AggregateTurnover = jGSTR4AnnualReturn?.agg_turnover ?? 0;
                GSTR4AnnualReturnSummary.Arn = jGSTR4AnnualReturn?.arn == null ? "" : jGSTR4AnnualReturn?.arn;
                // A JSON date equal to DateTime.MinValue is treated as absent, and ArnDate then
                // keeps whatever value it had before this call instead of being overwritten.
                if (jGSTR4AnnualReturn.arn_dt != DateTime.MinValue)
                    GSTR4AnnualReturnSummary.ArnDate = jGSTR4AnnualReturn.arn_dt;
                #endregion
                    #region Impsup Summary-------
                // Import/supply totals are rebuilt only when this section exists. Rows are added
                // in the fixed order b2bor, b2br, b2bur, imps, skipping any null subsection; for
                // example, a JSON holding only b2br and imps gives two rows in that order.
                if (jGSTR4AnnualReturn.impsupsmry != null)
                {
                    // A fresh collection replaces any earlier one, so extracting twice into the
                    // same row does not duplicate rows for sections present both times.
                    GSTR4AnnualReturnSummary.ImpSupSummary = new System.Collections.ObjectModel.ObservableCollection<GSTR4AnnualReturnSummary.ImpSupSmry>();
                    if (jGSTR4AnnualReturn.impsupsmry.b2bor != null)
                    {
                        // SectionName carries the JSON key itself, which is how consumers tell the
                        // rows apart since all four share one type. Each total maps null to 0, so
                        // a subsection with no ttlval still appears, with TotalRecordValue 0.
                        var oE = new GSTR4AnnualReturnSummary.ImpSupSmry()
                        {
                            SectionName = "b2bor",
                            CheckSum = jGSTR4AnnualReturn?.impsupsmry.b2bor.chksum == null ? "" : jGSTR4AnnualReturn?.impsupsmry.b2bor.chksum,
                            TotalRecordCount = jGSTR4AnnualReturn?.impsupsmry.b2bor.ttlrec ?? 0,
                            TotalRecordValue = jGSTR4AnnualReturn?.impsupsmry.b2bor.ttlval == null ? 0 : jGSTR4AnnualReturn?.impsupsmry.b2bor.ttlval,
                            TotalIgst = jGSTR4AnnualReturn?.impsupsmry.b2bor.ttligst == null ? 0 : jGSTR4AnnualReturn?.impsupsmry.b2bor.ttligst,
                            TotalCgst = jGSTR4AnnualReturn?.impsupsmry.b2bor.ttlcgst == null ? 0 : jGSTR4AnnualReturn?.impsupsmry.b2bor.ttlcgst,
                            TotalSgst = jGSTR4AnnualReturn?.impsupsmry.b2bor.ttlsgst == null ? 0 : jGSTR4AnnualReturn?.impsupsmry.b2bor.ttlsgst,
                            TotalCess = jGSTR4AnnualReturn?.impsupsmry.b2bor.ttlcess == null ? 0 : jGSTR4AnnualReturn?.impsupsmry.b2bor.ttlcess,
                        };
                        GSTR4AnnualReturnSummary.ImpSupSummary.Add(oE);
                    }
                    if (jGSTR4AnnualReturn.impsupsmry.b2br != null)
                    {
                        var oE = new GSTR4AnnualReturnSummary.ImpSupSmry()
                        {
                            SectionName = "b2br",
                            CheckSum = jGSTR4AnnualReturn?.impsupsmry.b2br.chksum == null ? "" : jGSTR4AnnualReturn?.impsupsmry.b2br.chksum,
                            TotalRecordCount = jGSTR4AnnualReturn?.impsupsmry.b2br.ttlrec ?? 0,
                            TotalRecordValue = jGSTR4AnnualReturn?.impsupsmry.b2br.ttlval == null ? 0 : jGSTR4AnnualReturn?.impsupsmry.b2br.ttlval,
                            TotalIgst = jGSTR4AnnualReturn?.impsupsmry.b2br.ttligst == null ? 0 : jGSTR4AnnualReturn?.impsupsmry.b2br.ttligst,
                            TotalCgst = jGSTR4AnnualReturn?.impsupsmry.b2br.ttlcgst == null ? 0 : jGSTR4AnnualReturn?.impsupsmry.b2br.ttlcgst,
                            TotalSgst = jGSTR4AnnualReturn?.impsupsmry.b2br.ttlsgst == null ? 0 : jGSTR4AnnualReturn?.impsupsmry.b2br.ttlsgst,
                            TotalCess = jGSTR4AnnualReturn?.impsupsmry.b2br.ttlcess == null ? 0 : jGSTR4AnnualReturn?.impsupsmry.b2br.ttlcess,
                        };
                        GSTR4AnnualReturnSummary.ImpSupSummary.Add(oE);
                    }
                    if (jGSTR4AnnualReturn.impsupsmry.b2bur != null)
                    {
                        var oE = new GSTR4AnnualReturnSummary.ImpSupSmry()
                        {
                            SectionName = "b2bur",
                            CheckSum = jGSTR4AnnualReturn?.impsupsmry.b2bur.chksum == null ? "" : jGSTR4AnnualReturn?.impsupsmry.b2bur.chksum,
                            TotalRecordCount = jGSTR4AnnualReturn?.impsupsmry.b2bur.ttlrec ?? 0,
                            TotalRecordValue = jGSTR4AnnualReturn?.impsupsmry.b2bur.ttlval == null ? 0 : jGSTR4AnnualReturn?.impsupsmry.b2bur.ttlval,
                            TotalIgst = jGSTR4AnnualReturn?.impsupsmry.b2bur.ttligst == null ? 0 : jGSTR4AnnualReturn?.impsupsmry.b2bur.ttligst,
                            TotalCgst = jGSTR4AnnualReturn?.impsupsmry.b2bur.ttlcgst == null ? 0 : jGSTR4AnnualReturn?.impsupsmry.b2bur.ttlcgst,
                            TotalSgst = jGSTR4AnnualReturn?.impsupsmry.b2bur.ttlsgst == null ? 0 : jGSTR4AnnualReturn?.impsupsmry.b2bur.ttlsgst,
                            TotalCess = jGSTR4AnnualReturn?.impsupsmry.b2bur.ttlcess == null ? 0 : jGSTR4AnnualReturn?.impsupsmry.b2bur.ttlcess,
                        };
                        GSTR4AnnualReturnSummary.ImpSupSummary.Add(oE);
                    }
                    // The imps row copies only the IGST and cess totals; TotalCgst and TotalSgst
                    // keep whatever default ImpSupSmry gives them.
                    if (jGSTR4AnnualReturn.impsupsmry.imps != null)
                    {
                        var oE = new GSTR4AnnualReturnSummary.ImpSupSmry()
                        {
                            SectionName = "imps",
                            CheckSum = jGSTR4AnnualReturn?.impsupsmry.imps.chksum == null ? "" : jGSTR4AnnualReturn?.impsupsmry.imps.chksum,
                            TotalRecordCount = jGSTR4AnnualReturn?.impsupsmry.imps.ttlrec ?? 0,
                            TotalRecordValue = jGSTR4AnnualReturn?.impsupsmry.imps.ttlval == null ? 0 : jGSTR4AnnualReturn?.impsupsmry.imps.ttlval,
                            TotalIgst = jGSTR4AnnualReturn?.impsupsmry.imps.ttligst == null ? 0 : jGSTR4AnnualReturn?.impsupsmry.imps.ttligst,
                            TotalCess = jGSTR4AnnualReturn?.impsupsmry.imps.ttlcess == null ? 0 : jGSTR4AnnualReturn?.impsupsmry.imps.ttlcess,
                        };
                        GSTR4AnnualReturnSummary.ImpSupSummary.Add(oE);
                    }

                }
                #endregion
                #region Cmp Summary
                // The composition summary is rebuilt only when cmpsmry is present. out_sup,
                // in_sup, intr_pay and tax_pay each yield at most one row, in that order, labelled
                // by SectionDescription.
                if (jGSTR4AnnualReturn.cmpsmry != null)
                {
                    GSTR4AnnualReturnSummary.CmpSummary = new System.Collections.ObjectModel.ObservableCollection<GSTR4AnnualReturnSummary.CmpSmry>();
                    if (jGSTR4AnnualReturn.cmpsmry.out_sup != null)
                    {
                        // IsNil and Checksum are read from the parent cmpsmry, not from the
                        // subsection, so every row built in this section carries the same two
                        // values.
                        var oE = new GSTR4AnnualReturnSummary.CmpSmry()
                        {
                            IsNil = jGSTR4AnnualReturn?.cmpsmry?.isnil == null ? "" : jGSTR4AnnualReturn?.cmpsmry?.isnil,
                            Checksum = jGSTR4AnnualReturn?.cmpsmry?.chksum == null ? "" : jGSTR4AnnualReturn?.cmpsmry?.chksum,
                            SectionDescription = "Outward Supply",
                            TaxableValue = jGSTR4AnnualReturn?.cmpsmry.out_sup.tax_val == null ? 0 : jGSTR4AnnualReturn?.cmpsmry.out_sup.tax_val,
                            IgstAmount = jGSTR4AnnualReturn?.cmpsmry.out_sup.iamt == null ? 0 : jGSTR4AnnualReturn?.cmpsmry.out_sup.iamt,
                            CgstAmount = jGSTR4AnnualReturn?.cmpsmry.out_sup.camt == null ? 0 : jGSTR4AnnualReturn?.cmpsmry.out_sup.camt,
                            SgstAmount = jGSTR4AnnualReturn?.cmpsmry.out_sup.samt == null ? 0 : jGSTR4AnnualReturn?.cmpsmry.out_sup.samt,
                            CessAmount = jGSTR4AnnualReturn?.cmpsmry.out_sup.csamt == null ? 0 : jGSTR4AnnualReturn?.cmpsmry.out_sup.csamt,
                        };
                        GSTR4AnnualReturnSummary.CmpSummary.Add(oE);
                    }
                    if (jGSTR4AnnualReturn.cmpsmry.in_sup != null)
                    {
                        var oE = new GSTR4AnnualReturnSummary.CmpSmry()
                        {
                            IsNil = jGSTR4AnnualReturn?.cmpsmry?.isnil == null ? "" : jGSTR4AnnualReturn?.cmpsmry?.isnil,
                            Checksum = jGSTR4AnnualReturn?.cmpsmry?.chksum == null ? "" : jGSTR4AnnualReturn?.cmpsmry?.chksum,
                            SectionDescription = "Inward Supply",
                            TaxableValue = jGSTR4AnnualReturn?.cmpsmry.in_sup.tax_val == null ? 0 : jGSTR4AnnualReturn?.cmpsmry.in_sup.tax_val,
                            IgstAmount = jGSTR4AnnualReturn?.cmpsmry.in_sup.iamt == null ? 0 : jGSTR4AnnualReturn?.cmpsmry.in_sup.iamt,
                            CgstAmount = jGSTR4AnnualReturn?.cmpsmry.in_sup.camt == null ? 0 : jGSTR4AnnualReturn?.cmpsmry.in_sup.camt,
                            SgstAmount = jGSTR4AnnualReturn?.cmpsmry.in_sup.samt == null ? 0 : jGSTR4AnnualReturn?.cmpsmry.in_sup.samt,
                            CessAmount = jGSTR4AnnualReturn?.cmpsmry.in_sup.csamt == null ? 0 : jGSTR4AnnualReturn?.cmpsmry.in_sup.csamt,
                        };
                        GSTR4AnnualReturnSummary.CmpSummary.Add(oE);
                    }
                    if (jGSTR4AnnualReturn.cmpsmry.intr_pay != null)
                    {
                        // The interest row sets no TaxableValue, so that property keeps its
                        // CmpSmry default; only the four tax amounts are copied.
                        var oE = new GSTR4AnnualReturnSummary.CmpSmry()
                        {
                            IsNil = jGSTR4AnnualReturn?.cmpsmry?.isnil == null ? "" : jGSTR4AnnualReturn?.cmpsmry?.isnil,
                            Checksum = jGSTR4AnnualReturn?.cmpsmry?.chksum == null ? "" : jGSTR4AnnualReturn?.cmpsmry?.chksum,
                            SectionDescription = "Interest Payment",
                            IgstAmount = jGSTR4AnnualReturn?.cmpsmry.intr_pay.iamt == null ? 0 : jGSTR4AnnualReturn?.cmpsmry.intr_pay.iamt,
                            CgstAmount = jGSTR4AnnualReturn?.cmpsmry.intr_pay.camt == null ? 0 : jGSTR4AnnualReturn?.cmpsmry.intr_pay.camt,
                            SgstAmount = jGSTR4AnnualReturn?.cmpsmry.intr_pay.samt == null ? 0 : jGSTR4AnnualReturn?.cmpsmry.intr_pay.samt,
                            CessAmount = jGSTR4AnnualReturn?.cmpsmry.intr_pay.csamt == null ? 0 : jGSTR4AnnualReturn?.cmpsmry.intr_pay.csamt,
                        };
                        GSTR4AnnualReturnSummary.CmpSummary.Add(oE);
                    }
                    if (jGSTR4AnnualReturn.cmpsmry.tax_pay != null)
                    {
                        var oE = new GSTR4AnnualReturnSummary.CmpSmry()
                        {
                            IsNil = jGSTR4AnnualReturn?.cmpsmry?.isnil == null ? "" : jGSTR4AnnualReturn?.cmpsmry?.isnil,
                            Checksum = jGSTR4AnnualReturn?.cmpsmry?.chksum == null ? "" : jGSTR4AnnualReturn?.cmpsmry?.chksum,
                            SectionDescription = "Tax Payment",
                            TaxableValue = jGSTR4AnnualReturn?.cmpsmry.tax_pay.tax_val == null ? 0 : jGSTR4AnnualReturn?.cmpsmry.tax_pay.tax_val,
                            IgstAmount = jGSTR4AnnualReturn?.cmpsmry.tax_pay.iamt == null ? 0 : jGSTR4AnnualReturn?.cmpsmry.tax_pay.iamt,
                            CgstAmount = jGSTR4AnnualReturn?.cmpsmry.tax_pay.camt == null ? 0 : jGSTR4AnnualReturn?.cmpsmry.tax_pay.camt,
                            SgstAmount = jGSTR4AnnualReturn?.cmpsmry.tax_pay.samt == null ? 0 : jGSTR4AnnualReturn?.cmpsmry.tax_pay.samt,
                            CessAmount = jGSTR4AnnualReturn?.cmpsmry.tax_pay.csamt == null ? 0 : jGSTR4AnnualReturn?.cmpsmry.tax_pay.csamt,
                        };
                        GSTR4AnnualReturnSummary.CmpSummary.Add(oE);
                    }
                }
                #endregion
                    #region Inward Outward Supply Summary
                // The inward/outward supply section yields at most two rows, outward first. Both
                // read the same five amount fields, each mapping null to 0.
                if (jGSTR4AnnualReturn.inoutsup != null)
                {
                    GSTR4AnnualReturnSummary.InwardOutwardSupplySummary = new System.Collections.ObjectModel.ObservableCollection<GSTR4AnnualReturnSummary.InOutSupplySmry>();
                    if (jGSTR4AnnualReturn.inoutsup.outsupply != null)
                    {
                        var oE = new GSTR4AnnualReturnSummary.InOutSupplySmry()
                        {
                            SectionDescription = "Outward Supply Summary",
                            TaxableValue = jGSTR4AnnualReturn?.inoutsup.outsupply.tax_val == null ? 0 : jGSTR4AnnualReturn?.inoutsup.outsupply.tax_val,
                            IgstAmount = jGSTR4AnnualReturn?.inoutsup.outsupply.iamt == null ? 0 : jGSTR4AnnualReturn?.inoutsup.outsupply.iamt,
                            CgstAmount = jGSTR4AnnualReturn?.inoutsup.outsupply.camt == null ? 0 : jGSTR4AnnualReturn?.inoutsup.outsupply.camt,
                            SgstAmount = jGSTR4AnnualReturn?.inoutsup.outsupply.samt == null ? 0 : jGSTR4AnnualReturn?.inoutsup.outsupply.samt,
                            CessAmount = jGSTR4AnnualReturn?.inoutsup.outsupply.csamt == null ? 0 : jGSTR4AnnualReturn?.inoutsup.outsupply.csamt,
                        };
                        GSTR4AnnualReturnSummary.InwardOutwardSupplySummary.Add(oE);
                    }
                    if (jGSTR4AnnualReturn.inoutsup.insupply != null)
                    {
                        var oE = new GSTR4AnnualReturnSummary.InOutSupplySmry()
                        {
                            SectionDescription = "Inward  Supply Summary",
                            TaxableValue = jGSTR4AnnualReturn?.inoutsup.insupply.tax_val == null ? 0 : jGSTR4AnnualReturn?.inoutsup.insupply.tax_val,
                            IgstAmount = jGSTR4AnnualReturn?.inoutsup.insupply.iamt == null ? 0 : jGSTR4AnnualReturn?.inoutsup.insupply.iamt,
                            CgstAmount = jGSTR4AnnualReturn?.inoutsup.insupply.camt == null ? 0 : jGSTR4AnnualReturn?.inoutsup.insupply.camt,
                            SgstAmount = jGSTR4AnnualReturn?.inoutsup.insupply.samt == null ? 0 : jGSTR4AnnualReturn?.inoutsup.insupply.samt,
                            CessAmount = jGSTR4AnnualReturn?.inoutsup.insupply.csamt == null ? 0 : jGSTR4AnnualReturn?.inoutsup.insupply.csamt,
                        };
                        GSTR4AnnualReturnSummary.InwardOutwardSupplySummary.Add(oE);
                    }
                }
                #endregion
                    #region Tds Tcs Summary
                // A present tdstcssmry produces exactly one row, holding the checksum, record
                // count, gross value and CGST/SGST amounts; no IGST or cess values are read for
                // this section.
                if (jGSTR4AnnualReturn.tdstcssmry != null)
                {
                    GSTR4AnnualReturnSummary.TdsTcsSummary = new System.Collections.ObjectModel.ObservableCollection<GSTR4AnnualReturnSummary.TdsTcsSmry>();
                    if (jGSTR4AnnualReturn.tdstcssmry != null)
                    {
                        var oE = new GSTR4AnnualReturnSummary.TdsTcsSmry()
                        {
                            Checksum = jGSTR4AnnualReturn?.tdstcssmry.chksum == null ? "" : jGSTR4AnnualReturn?.tdstcssmry.chksum,
                            TotalRecordCount = jGSTR4AnnualReturn?.tdstcssmry.ttlrec ?? 0,
                            GrossValue = jGSTR4AnnualReturn?.tdstcssmry.gross_val == null ? 0 : jGSTR4AnnualReturn?.tdstcssmry.gross_val,
                            CgstAmount = jGSTR4AnnualReturn?.tdstcssmry.camt == null ? 0 : jGSTR4AnnualReturn?.tdstcssmry.camt,
                            SgstAmount = jGSTR4AnnualReturn?.tdstcssmry.samt == null ? 0 : jGSTR4AnnualReturn?.tdstcssmry.samt,
                        };
                        GSTR4AnnualReturnSummary.TdsTcsSummary.Add(oE);
                    }
                }
                #endregion
                #region Tax Payment Summary
                // The payment section runs its four list blocks in a fixed order because
                // OffsetDetails, built from tx_py, is the table that the next three blocks update
                // by TransactionCode.
                if (jGSTR4AnnualReturn.paymenttax != null)
                {

                    #region Tax Payment Summary
                    // Each tx_py entry produces two rows: one in TaxPaymentSummary and one in
                    // OffsetDetails carrying the same amounts as payable figures. Both collections
                    // are replaced together, so OffsetDetails holds exactly one row per tx_py
                    // entry, in list order.
                    if (jGSTR4AnnualReturn.paymenttax.tx_py != null)
                    {
                        GSTR4AnnualReturnSummary.TaxPaymentSummary = new System.Collections.ObjectModel.ObservableCollection<GSTR4AnnualReturnSummary.TaxPaySmry>();
                        GSTR4AnnualReturnSummary.OffsetDetails = new System.Collections.ObjectModel.ObservableCollection<GSTR4AnnualReturnSummary.OffsetDtls>();
                        // A null element in the list still yields rows, with TransactionCode 0, an
                        // empty description and zero amounts, because every field is read through
                        // ?. on the element.
                        foreach (var tx_py in jGSTR4AnnualReturn.paymenttax.tx_py)
                        {
                            var oE = new GSTR4AnnualReturnSummary.TaxPaySmry()
                            {
                                TransactionCode = tx_py?.transcd ?? 0,
                                TransactionDescription = tx_py?.trans_desc == null ? "" : tx_py?.trans_desc,
                                Igst = tx_py?.igst == null ? 0 : tx_py?.igst,
                                Cgst = tx_py?.cgst == null ? 0 : tx_py?.cgst,
                                Sgst = tx_py?.sgst == null ? 0 : tx_py?.sgst,
                                Cess = tx_py?.cess == null ? 0 : tx_py?.cess,
                            };
                            GSTR4AnnualReturnSummary.TaxPaymentSummary.Add(oE);
                            // This row starts with only the payable columns filled. Its
                            // already-paid, negative-liability and balance-payable columns are set
                            // later by the blocks below, and only when their transaction codes
                            // match.
                            var oE2 = new GSTR4AnnualReturnSummary.OffsetDtls()
                            {
                                TransactionCode = tx_py?.transcd ?? 0,
                                TransactionDescription = tx_py?.trans_desc == null ? "" : tx_py?.trans_desc,
                                IgstPayable = tx_py?.igst == null ? 0 : tx_py?.igst,
                                CgstPayable = tx_py?.cgst == null ? 0 : tx_py?.cgst,
                                SgstPayable = tx_py?.sgst == null ? 0 : tx_py?.sgst,
                                CessPayable = tx_py?.cess == null ? 0 : tx_py?.cess,
                            };
                            GSTR4AnnualReturnSummary.OffsetDetails.Add(oE2);
                        }
                    }
                    #endregion
                    #region Cmp Payment Summary
                    // Entries in cmp_pd are listed in CmpPaymentSummary and also copied onto the
                    // matching offset row. For example, if tx_py has code 5 with igst 100 and
                    // cmp_pd has code 5 with igst 40, the offset row for code 5 ends with
                    // IgstPayable 100 and IgstAlreadyPaid 40.
                    if (jGSTR4AnnualReturn.paymenttax.cmp_pd != null)
                    {

                        GSTR4AnnualReturnSummary.CmpPaymentSummary = new System.Collections.ObjectModel.ObservableCollection<GSTR4AnnualReturnSummary.CmpPaymentSmry>();
                        // Rows are added in list order, so CmpPaymentSummary follows the JSON
                        // order.
                        foreach (var cmp_pd in jGSTR4AnnualReturn.paymenttax.cmp_pd)
                        {
                            var oE = new GSTR4AnnualReturnSummary.CmpPaymentSmry()
                            {
                                TransactionCode = cmp_pd?.transcd ?? 0,
                                TransactionDescription = cmp_pd?.trans_desc == null ? "" : cmp_pd?.trans_desc,
                                Igst = cmp_pd?.igst == null ? 0 : cmp_pd?.igst,
                                Cgst = cmp_pd?.cgst == null ? 0 : cmp_pd?.cgst,
                                Sgst = cmp_pd?.sgst == null ? 0 : cmp_pd?.sgst,
                                Cess = cmp_pd?.cess == null ? 0 : cmp_pd?.cess,
                            };
                            GSTR4AnnualReturnSummary.CmpPaymentSummary.Add(oE);

                            // FirstOrDefault takes the first offset row with the same code, so
                            // when tx_py repeats a code only that first row is updated. An
                            // unmatched code changes no offset row but still appears in
                            // CmpPaymentSummary. The ?. guards only the summary object, so this
                            // lookup needs OffsetDetails to be non-null, either set above or left
                            // from an earlier call; a null collection makes FirstOrDefault throw
                            // ArgumentNullException.
                            var oE2 = GSTR4AnnualReturnSummary?.OffsetDetails.FirstOrDefault(x => x.TransactionCode == oE.TransactionCode);
                            if (oE2 != null)
                            {
                                // Amounts are assigned, not added. When cmp_pd holds two entries
                                // with the same code, the later entry's amounts replace the
                                // earlier ones on the shared offset row.
                                oE2.IgstAlreadyPaid = cmp_pd?.igst == null ? 0 : cmp_pd?.igst;
                                oE2.CgstAlreadyPaid = cmp_pd?.cgst == null ? 0 : cmp_pd?.cgst;
                                oE2.SgstAlreadyPaid = cmp_pd?.sgst == null ? 0 : cmp_pd?.sgst;
                                oE2.CessAlreadyPaid = cmp_pd?.cess == null ? 0 : cmp_pd?.cess;
                            }
                        }
                    }
                    #endregion
                    #region Negative Liability Summary
                    // Negative-liability entries get their own summary list. They are also written
                    // into the NegativeLiability columns of the matching offset row, using the
                    // same first-match lookup as the paid amounts.
                    if (jGSTR4AnnualReturn.paymenttax.neg_liab != null)
                    {
                        GSTR4AnnualReturnSummary.NegativeLiabilitySummary = new System.Collections.ObjectModel.ObservableCollection<GSTR4AnnualReturnSummary.NegLiabSmry>();
                        foreach (var neg_liab in jGSTR4AnnualReturn.paymenttax.neg_liab)
                        {
                            var oE = new GSTR4AnnualReturnSummary.NegLiabSmry()
                            {
                                TransactionCode = neg_liab?.transcd ?? 0,
                                TransactionDescription = neg_liab?.trans_desc == null ? "" : neg_liab?.trans_desc,
                                Igst = neg_liab?.igst == null ? 0 : neg_liab?.igst,
                                Cgst = neg_liab?.cgst == null ? 0 : neg_liab?.cgst,
                                Sgst = neg_liab?.sgst == null ? 0 : neg_liab?.sgst,
                                Cess = neg_liab?.cess == null ? 0 : neg_liab?.cess,
                            };
                            GSTR4AnnualReturnSummary.NegativeLiabilitySummary.Add(oE);

                            // The same first-match rule and null-collection requirement apply
                            // here. Duplicate codes within neg_liab overwrite each other on the
                            // shared offset row.
                            var oE2 = GSTR4AnnualReturnSummary?.OffsetDetails.FirstOrDefault(x => x.TransactionCode == oE.TransactionCode);
                            if (oE2 != null)
                            {
                                oE2.IgstNegativeLiability = neg_liab?.igst == null ? 0 : neg_liab?.igst;
                                oE2.CgstNegativeLiability = neg_liab?.cgst == null ? 0 : neg_liab?.cgst;
                                oE2.SgstNegativeLiability = neg_liab?.sgst == null ? 0 : neg_liab?.sgst;
                                oE2.CessNegativeLiability = neg_liab?.cess == null ? 0 : neg_liab?.cess;
                            }
                        }
                    }
                    #endregion
                    #region Balance Payable Summary
                    // Balance-payable entries read ipd, cpd, spd and cspd into the four tax
                    // columns. A trandate equal to DateTime.MinValue, or a null entry, gives a
                    // null TransactionDate, because the conditional's type is a nullable DateTime
                    // and its default is null.
                    if (jGSTR4AnnualReturn.paymenttax.bal_pay != null)
                    {
                        GSTR4AnnualReturnSummary.BalancePayableSummary = new System.Collections.ObjectModel.ObservableCollection<GSTR4AnnualReturnSummary.BalPaySmry>();
                        foreach (var bal_pay in jGSTR4AnnualReturn.paymenttax.bal_pay)
                        {
                            var oE = new GSTR4AnnualReturnSummary.BalPaySmry()
                            {
                                TransactionCode = bal_pay?.transcd ?? 0,
                                TransactionDate = bal_pay?.trandate == DateTime.MinValue ? default : bal_pay?.trandate,
                                Igst = bal_pay?.ipd == null ? 0 : bal_pay?.ipd,
                                Cgst = bal_pay?.cpd == null ? 0 : bal_pay?.cpd,
                                Sgst = bal_pay?.spd == null ? 0 : bal_pay?.spd,
                                Cess = bal_pay?.cspd == null ? 0 : bal_pay?.cspd,
                            };
                            GSTR4AnnualReturnSummary.BalancePayableSummary.Add(oE);

                            // Besides the four tax amounts, the matched offset row receives the
                            // CGST and SGST late-fee payables, which are kept only there and not
                            // in BalPaySmry.
                            var oE2 = GSTR4AnnualReturnSummary?.OffsetDetails.FirstOrDefault(x => x.TransactionCode == oE.TransactionCode);
                            if (oE2 != null)
                            {
                                oE2.IgstBalancePayable = bal_pay?.ipd == null ? 0 : bal_pay?.ipd;
                                oE2.CgstBalancePayable = bal_pay?.cpd == null ? 0 : bal_pay?.cpd;
                                oE2.SgstBalancePayable = bal_pay?.spd == null ? 0 : bal_pay?.spd;
                                oE2.CessBalancePayable = bal_pay?.cspd == null ? 0 : bal_pay?.cspd;
                                oE2.CgstLateFeePayable = bal_pay?.c_lfeepd == null ? 0 : bal_pay?.c_lfeepd;
                                oE2.SgstLateFeePayable = bal_pay?.s_lfeepd == null ? 0 : bal_pay?.s_lfeepd;
                            }
                        }
                    }
                    #endregion
                    #region Balance Paid Summary
                    // Unlike the three blocks above, balance-paid entries fill only their own
                    // summary and are never merged into OffsetDetails. The code is read from
                    // trancd rather than transcd. Each row adds interest and late-fee amounts plus
                    // a debit identifier, with null numbers mapped to 0 and a null identifier to
                    // "".
                    if (jGSTR4AnnualReturn.paymenttax.bal_paid != null)
                    {
                        GSTR4AnnualReturnSummary.BalancePaidSummary = new System.Collections.ObjectModel.ObservableCollection<GSTR4AnnualReturnSummary.BalPaidSmry>();
                        foreach (var bal_paid in jGSTR4AnnualReturn.paymenttax.bal_paid)
                        {
                            var oE = new GSTR4AnnualReturnSummary.BalPaidSmry()
                            {
                                TransactionCode = bal_paid?.trancd ?? 0,
                                TransactionDate = bal_paid?.trandate == DateTime.MinValue ? default : bal_paid?.trandate,
                                Igst = bal_paid?.ipd == null ? 0 : bal_paid?.ipd,
                                Cgst = bal_paid?.cpd == null ? 0 : bal_paid?.cpd,
                                Sgst = bal_paid?.spd == null ? 0 : bal_paid?.spd,
                                Cess = bal_paid?.cspd == null ? 0 : bal_paid?.cspd,
                                IgstInterest = bal_paid?.i_intrpd == null ? 0 : bal_paid?.i_intrpd,
                                CgstInterest = bal_paid?.c_intrpd == null ? 0 : bal_paid?.c_intrpd,
                                SgstInterest = bal_paid?.s_intrpd == null ? 0 : bal_paid?.s_intrpd,
                                CessInterest = bal_paid?.cs_intrpd == null ? 0 : bal_paid?.cs_intrpd,
                                SgstLateFee = bal_paid?.s_lfeepd == null ? 0 : bal_paid?.s_lfeepd,
                                CgstLateFee = bal_paid?.c_lfeepd == null ? 0 : bal_paid?.c_lfeepd,
                                DebitId = bal_paid?.debit_id == null ? "" : bal_paid?.debit_id,
                            };
                            GSTR4AnnualReturnSummary.BalancePaidSummary.Add(oE);
                        }
                    }

                    #endregion
                }
                #endregion
            }
        }
        
        #endregion
    }
}
