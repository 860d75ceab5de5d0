/*
 * Copies a parsed GSTR7 return JSON object into the collections of a GSTR7Return model through two
 * independent static methods, which can be called in either order. The summary extractor builds
 * one summary holding one TDS row, one TDSA row, the payable rows from tax_pay and the cash-paid
 * rows from tax_paid.pd_by_cash. The offset extractor reads the same two lists and puts both into
 * a single offsetliability collection, payable rows first. Missing numeric values become 0.0 and
 * missing strings become "". Dates are parsed as exact dd/MM/yyyy strings.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Security.AccessControl;
using EvviTo.JsonModels;
using EvviTo.API;
namespace EvviTo.Core
{
    /// <summary>
    /// Holds no state; each method reads only its arguments and writes only to the GSTR7Return it
    /// is given.
    /// </summary>
    public class GSTR7ReturnTools
    {
        /// <summary>
        /// Replaces gstr7return.Gstr7Summaries with a new collection and returns how many summaries
        /// went into it: 1 for a non-null JSON object, 0 for null. gstr7return must be non-null in
        /// both cases, because the assignment at the end runs either way.
        /// </summary>
        public static int ExtractSummaryFromJSon(GSTR7ReturnJson jGSTR7Return, GSTR7Return gstr7return)
        {
            int count = 0;

            ObservableCollection<GSTR7Return.Gstr7Summary> gstr7Summaries = new ObservableCollection<GSTR7Return.Gstr7Summary>();

            if (jGSTR7Return != null)
            {
                GSTR7ReturnJson jgstr7 = jGSTR7Return;
                // The ?. on jgstr7 has no effect inside this branch, but the ?? still turns a
                // missing gstin or fp into "" rather than null.
                GSTR7Return.Gstr7Summary gstr7Summary = new GSTR7Return.Gstr7Summary
                {
                    GSTIN = jgstr7?.gstin ?? "",
                    ReturnPeriod = jgstr7?.fp ?? "",
                    tds = new ObservableCollection<GSTR7Return.Gstr7Summary.TDSReturn>(),
                };

                // This row is added even when the JSON has no tds section, so tds always holds
                // exactly one row. For example, a missing tds gives TotalRecordCount 0, TotalGSTIN
                // 0 and 0.0 for each amount.
                GSTR7Return.Gstr7Summary.TDSReturn tDSReturn = new GSTR7Return.Gstr7Summary.TDSReturn
                {
                    TotalRecordCount = jgstr7?.tds?.no_rec ?? 0,
                    TotalGSTIN = jgstr7?.tds?.no_gstin ?? 0,
                    TotalAmountDeducted = jgstr7?.tds?.ttl_amtDed ?? 0.0,
                    IGSTAmt = jgstr7?.tds?.ttl_igst ?? 0.0,
                    CGSTAmt = jgstr7?.tds?.ttl_cgst ?? 0.0,
                    SGSTAmt = jgstr7?.tds?.ttl_sgst ?? 0.0
                };
                gstr7Summary.tds.Add(tDSReturn);

                gstr7Summary.tdsa = new ObservableCollection<GSTR7Return.Gstr7Summary.TDSAReturn>();

                // Like the TDS row, this single TDSA row is built from zeros when tdsa is absent,
                // so tdsa also always holds one row.
                GSTR7Return.Gstr7Summary.TDSAReturn tDSAReturn= new GSTR7Return.Gstr7Summary.TDSAReturn
                {
                    TotalRecordCount = jgstr7?.tdsa?.no_rec ?? 0,
                    TotalGSTIN = jgstr7?.tdsa?.no_gstin ?? 0,
                    TotalAmountDeducted = jgstr7?.tdsa?.ttl_amtDed ?? 0.0,
                    IGSTAmt = jgstr7?.tdsa?.ttl_igst ?? 0.0,
                    CGSTAmt = jgstr7?.tdsa?.ttl_cgst ?? 0.0,
                    SGSTAmt = jgstr7?.tdsa?.ttl_sgst ?? 0.0
                };
                gstr7Summary.tdsa.Add(tDSAReturn);

                // taxpayable is only assigned when tax_pay exists; otherwise the summary keeps
                // whatever value its type gives that property.
                if(jgstr7.tax_pay != null)
                {
                    gstr7Summary.taxpayable = new ObservableCollection<GSTR7Return.Gstr7Summary.TaxPayable>();

                    var taxpays = jgstr7.tax_pay;
                    // Each entry becomes one row in source order. liab_id, trancd and trandate are
                    // read straight from the entry, so every entry must be non-null; the ?. checks
                    // below only cover the nested igst, cgst, sgst and cess parts.
                    foreach(var taxpay in taxpays)
                    {
                        GSTR7Return.Gstr7Summary.TaxPayable taxp = new GSTR7Return.Gstr7Summary.TaxPayable();
                        taxp.LiabilityId = taxpay.liab_id;
                        taxp.TransactionCode = taxpay.trancd;
                        // An empty or missing date leaves TransactionDate at its default. A
                        // non-empty date must match dd/MM/yyyy exactly or ParseExact throws
                        // FormatException and the whole extraction stops. The invariant culture is
                        // used, so '/' always matches a literal slash.
                        if (!string.IsNullOrEmpty(taxpay.trandate))
                        {
                            taxp.TransactionDate = DateTime.ParseExact(taxpay.trandate, "dd/MM/yyyy", CultureInfo.InvariantCulture);
                        }
                        // Each tax head maps fee, intr, oth, pen, tx and tot onto six fields. A
                        // missing head zeroes all six, e.g. no cess gives CessFees through
                        // CessTotal all 0.0. Totals are copied from tot, not summed from the
                        // parts.
                        taxp.IGSTFees = taxpay?.igst?.fee ?? 0.0;
                        taxp.IGSTIntrest = taxpay?.igst?.intr ?? 0.0;
                        taxp.IGSTOther = taxpay?.igst?.oth ?? 0.0;
                        taxp.IGSTPenalty = taxpay?.igst?.pen ?? 0.0;
                        taxp.IGSTTax = taxpay?.igst?.tx ?? 0.0;
                        taxp.IGSTTotal = taxpay?.igst?.tot ?? 0.0;
                        taxp.CGSTFees = taxpay?.cgst?.fee ?? 0.0;
                        taxp.CGSTIntrest = taxpay?.cgst?.intr ?? 0.0;
                        taxp.CGSTOther = taxpay?.cgst?.oth ?? 0.0;
                        taxp.CGSTPenalty = taxpay?.cgst?.pen ?? 0.0;
                        taxp.CGSTTax = taxpay?.cgst?.tx ?? 0.0;
                        taxp.CGSTTotal = taxpay?.cgst?.tot ?? 0.0;
                        taxp.SGSTFees = taxpay?.sgst?.fee ?? 0.0;
                        taxp.SGSTIntrest = taxpay?.sgst?.intr ?? 0.0;
                        taxp.SGSTOther = taxpay?.sgst?.oth ?? 0.0;
                        taxp.SGSTPenalty = taxpay?.sgst?.pen ?? 0.0;
                        taxp.SGSTTax = taxpay?.sgst?.tx ?? 0.0;
                        taxp.SGSTTotal = taxpay?.sgst?.tot ?? 0.0;
                        taxp.CessFees = taxpay?.cess?.fee ?? 0.0;
                        taxp.CessIntrest = taxpay?.cess?.intr ?? 0.0;
                        taxp.CessOther = taxpay?.cess?.oth ?? 0.0;
                        taxp.CessPenalty = taxpay?.cess?.pen ?? 0.0;
                        taxp.CessTax = taxpay?.cess?.tx ?? 0.0;
                        taxp.CessTotal = taxpay?.cess?.tot ?? 0.0;

                        gstr7Summary.taxpayable.Add(taxp);
                    }
                }

                // The taxpaid collection is created whenever tax_paid is present, so a tax_paid
                // without pd_by_cash yields an empty collection rather than an unassigned one.
                if(jgstr7.tax_paid != null)
                {
                    gstr7Summary.taxpaid = new ObservableCollection<GSTR7Return.Gstr7Summary.TaxPaid>();

                    // Only cash payments are read from tax_paid; nothing else under it is copied
                    // here.
                    if (jgstr7.tax_paid.pd_by_cash != null)
                    {
                        var taxpaids = jgstr7.tax_paid.pd_by_cash;
                        foreach (var taxpaid in taxpaids)
                        {
                            GSTR7Return.Gstr7Summary.TaxPaid taxp = new GSTR7Return.Gstr7Summary.TaxPaid();
                            taxp.LiabilityId = taxpaid.liab_id;
                            taxp.TransactionCode = taxpaid.trancd;
                            // DebitID falls back to "", while LiabilityId and TransactionCode are
                            // copied as they are, null included.
                            taxp.DebitID = taxpaid?.debit_id ?? "";
                            if (!string.IsNullOrEmpty(taxpaid.trandate))
                            {
                                taxp.TransactionDate = DateTime.ParseExact(taxpaid.trandate, "dd/MM/yyyy", CultureInfo.InvariantCulture);
                            }
                            // Amounts go into the same field names as the payable rows, so payable
                            // and paid rows differ only by type and by DebitID.
                            taxp.IGSTFees = taxpaid?.igst?.fee ?? 0.0;
                            taxp.IGSTIntrest = taxpaid?.igst?.intr ?? 0.0;
                            taxp.IGSTOther = taxpaid?.igst?.oth ?? 0.0;
                            taxp.IGSTPenalty = taxpaid?.igst?.pen ?? 0.0;
                            taxp.IGSTTax = taxpaid?.igst?.tx ?? 0.0;
                            taxp.IGSTTotal = taxpaid?.igst?.tot ?? 0.0;
                            taxp.CGSTFees = taxpaid?.cgst?.fee ?? 0.0;
                            taxp.CGSTIntrest = taxpaid?.cgst?.intr ?? 0.0;
                            taxp.CGSTOther = taxpaid?.cgst?.oth ?? 0.0;
                            taxp.CGSTPenalty = taxpaid?.cgst?.pen ?? 0.0;
                            taxp.CGSTTax = taxpaid?.cgst?.tx ?? 0.0;
                            taxp.CGSTTotal = taxpaid?.cgst?.tot ?? 0.0;
                            taxp.SGSTFees = taxpaid?.sgst?.fee ?? 0.0;
                            taxp.SGSTIntrest = taxpaid?.sgst?.intr ?? 0.0;
                            taxp.SGSTOther = taxpaid?.sgst?.oth ?? 0.0;
                            taxp.SGSTPenalty = taxpaid?.sgst?.pen ?? 0.0;
                            taxp.SGSTTax = taxpaid?.sgst?.tx ?? 0.0;
                            taxp.SGSTTotal = taxpaid?.sgst?.tot ?? 0.0;
                            taxp.CessFees = taxpaid?.cess?.fee ?? 0.0;
                            taxp.CessIntrest = taxpaid?.cess?.intr ?? 0.0;
                            taxp.CessOther = taxpaid?.cess?.oth ?? 0.0;
                            taxp.CessPenalty = taxpaid?.cess?.pen ?? 0.0;
                            taxp.CessTax = taxpaid?.cess?.tx ?? 0.0;
                            taxp.CessTotal = taxpaid?.cess?.tot ?? 0.0;

                            gstr7Summary.taxpaid.Add(taxp);
                        }
                    }
                }

                // Exactly one summary is added per call, which is why count can only reach 1.
                gstr7Summaries.Add(gstr7Summary);
                count++;
            }

            // Any earlier summaries on gstr7return are dropped, including when the JSON is null
            // and the new collection is empty.
            gstr7return.Gstr7Summaries = gstr7Summaries;
            return count;
        }


        /// <summary>
        /// Builds a flat list with one OffsetLiability per source entry and does not match payable
        /// rows with paid rows by LiabilityId. For example, 2 tax_pay entries and 3 pd_by_cash
        /// entries give 5 rows: the two payable rows first, then the three paid rows. When the JSON
        /// is null, offsetliability is left untouched.
        /// </summary>
        public static int ExtractOffsetLiabilityFromJSon(GSTR7ReturnJson jGSTR7Return, GSTR7Return gstr7return)
        {
            int count = 0;

            ObservableCollection<GSTR7Return.OffsetLiability> offsetLiabilities = new ObservableCollection<GSTR7Return.OffsetLiability>();

            if (jGSTR7Return != null)
            {
                GSTR7ReturnJson jgstr7 = jGSTR7Return;

                // The offsetliability collection is created here, before the tax_pay branch. The
                // paid rows below add to this same instance, so this step must run before them.
                gstr7return.offsetliability = new ObservableCollection<GSTR7Return.OffsetLiability>();
                // A missing tax_pay adds no rows, but the offsetliability collection has still
                // been replaced by an empty one.
                if (jgstr7.tax_pay != null)
                {

                    var taxpays = jgstr7.tax_pay;
                    // As in the summary, each entry itself must be non-null, because its fields
                    // are read without ?.
                    foreach (var taxpay in taxpays)
                    {
                        GSTR7Return.OffsetLiability offsetLiability = new GSTR7Return.OffsetLiability();
                        offsetLiability.LiabilityId = taxpay.liab_id;
                        offsetLiability.TransactionCode = taxpay.trancd;
                        if (!string.IsNullOrEmpty(taxpay.trandate))
                        {
                            // Same date rule as in the summary: exact dd/MM/yyyy with a literal
                            // slash, or a FormatException. An empty date keeps the
                            // default.
                            offsetLiability.TransactionDate = DateTime.ParseExact(taxpay.trandate, "dd/MM/yyyy", CultureInfo.InvariantCulture);
                        }
                        // Payable rows fill only the plain amount fields (IGSTFees, IGSTTax and
                        // the rest); their *Paid fields and DebitID keep their defaults.
                        offsetLiability.IGSTFees = taxpay?.igst?.fee ?? 0.0;
                        offsetLiability.IGSTIntrest = taxpay?.igst?.intr ?? 0.0;
                        offsetLiability.IGSTOther = taxpay?.igst?.oth ?? 0.0;
                        offsetLiability.IGSTPenalty = taxpay?.igst?.pen ?? 0.0;
                        offsetLiability.IGSTTax = taxpay?.igst?.tx ?? 0.0;
                        offsetLiability.IGSTTotal = taxpay?.igst?.tot ?? 0.0;
                        offsetLiability.CGSTFees = taxpay?.cgst?.fee ?? 0.0;
                        offsetLiability.CGSTIntrest = taxpay?.cgst?.intr ?? 0.0;
                        offsetLiability.CGSTOther = taxpay?.cgst?.oth ?? 0.0;
                        offsetLiability.CGSTPenalty = taxpay?.cgst?.pen ?? 0.0;
                        offsetLiability.CGSTTax = taxpay?.cgst?.tx ?? 0.0;
                        offsetLiability.CGSTTotal = taxpay?.cgst?.tot ?? 0.0;
                        offsetLiability.SGSTFees = taxpay?.sgst?.fee ?? 0.0;
                        offsetLiability.SGSTIntrest = taxpay?.sgst?.intr ?? 0.0;
                        offsetLiability.SGSTOther = taxpay?.sgst?.oth ?? 0.0;
                        offsetLiability.SGSTPenalty = taxpay?.sgst?.pen ?? 0.0;
                        offsetLiability.SGSTTax = taxpay?.sgst?.tx ?? 0.0;
                        offsetLiability.SGSTTotal = taxpay?.sgst?.tot ?? 0.0;
                        offsetLiability.CessFees = taxpay?.cess?.fee ?? 0.0;
                        offsetLiability.CessIntrest = taxpay?.cess?.intr ?? 0.0;
                        offsetLiability.CessOther = taxpay?.cess?.oth ?? 0.0;
                        offsetLiability.CessPenalty = taxpay?.cess?.pen ?? 0.0;
                        offsetLiability.CessTax = taxpay?.cess?.tx ?? 0.0;
                        offsetLiability.CessTotal = taxpay?.cess?.tot ?? 0.0;

                        // Rows are appended in source order, so every payable row comes before any
                        // paid row.
                        gstr7return.offsetliability.Add(offsetLiability);
                    }
                }

                // A tax_paid that lacks pd_by_cash adds no rows; only cash payments become offset
                // rows.
                if (jgstr7.tax_paid != null)
                {
                    if (jgstr7.tax_paid.pd_by_cash != null)
                    {
                        var taxpaids = jgstr7.tax_paid.pd_by_cash;
                        foreach (var taxpaid in taxpaids)
                        {
                            GSTR7Return.OffsetLiability taxp = new GSTR7Return.OffsetLiability();
                            taxp.LiabilityId = taxpaid.liab_id;
                            taxp.TransactionCode = taxpaid.trancd;
                            // DebitID is set only on paid rows and becomes "" when the source has
                            // none.
                            taxp.DebitID = taxpaid?.debit_id ?? "";
                            if (!string.IsNullOrEmpty(taxpaid.trandate))
                            {
                                taxp.TransactionDate = DateTime.ParseExact(taxpaid.trandate, "dd/MM/yyyy", CultureInfo.InvariantCulture);
                            }
                            // Paid rows fill only the *Paid fields. The plain amount fields of
                            // these rows keep their defaults, so a paid row never carries the
                            // payable amounts.
                            taxp.IGSTFeesPaid = taxpaid?.igst?.fee ?? 0.0;
                            taxp.IGSTIntrestPaid = taxpaid?.igst?.intr ?? 0.0;
                            taxp.IGSTOtherPaid = taxpaid?.igst?.oth ?? 0.0;
                            taxp.IGSTPenaltyPaid = taxpaid?.igst?.pen ?? 0.0;
                            taxp.IGSTTaxPaid = taxpaid?.igst?.tx ?? 0.0;
                            taxp.IGSTTotalPaid = taxpaid?.igst?.tot ?? 0.0;
                            taxp.CGSTFeesPaid = taxpaid?.cgst?.fee ?? 0.0;
                            taxp.CGSTIntrestPaid = taxpaid?.cgst?.intr ?? 0.0;
                            taxp.CGSTOtherPaid = taxpaid?.cgst?.oth ?? 0.0;
                            taxp.CGSTPenaltyPaid = taxpaid?.cgst?.pen ?? 0.0;
                            taxp.CGSTTaxPaid = taxpaid?.cgst?.tx ?? 0.0;
                            taxp.CGSTTotalPaid = taxpaid?.cgst?.tot ?? 0.0;
                            taxp.SGSTFeesPaid = taxpaid?.sgst?.fee ?? 0.0;
                            taxp.SGSTIntrestPaid = taxpaid?.sgst?.intr ?? 0.0;
                            taxp.SGSTOtherPaid = taxpaid?.sgst?.oth ?? 0.0;
                            taxp.SGSTPenaltyPaid = taxpaid?.sgst?.pen ?? 0.0;
                            taxp.SGSTTaxPaid = taxpaid?.sgst?.tx ?? 0.0;
                            taxp.SGSTTotalPaid = taxpaid?.sgst?.tot ?? 0.0;
                            taxp.CessFeesPaid = taxpaid?.cess?.fee ?? 0.0;
                            taxp.CessIntrestPaid = taxpaid?.cess?.intr ?? 0.0;
                            taxp.CessOtherPaid = taxpaid?.cess?.oth ?? 0.0;
                            taxp.CessPenaltyPaid = taxpaid?.cess?.pen ?? 0.0;
                            taxp.CessTaxPaid = taxpaid?.cess?.tx ?? 0.0;
                            taxp.CessTotalPaid = taxpaid?.cess?.tot ?? 0.0;

                            // Paid rows go into the same collection as the payable rows, after
                            // them.
                            gstr7return.offsetliability.Add(taxp);
                        }
                    }
                }
            }
            return count;
        }
    }
}
