using System.Linq;
using EvviTo.JsonModels;

namespace EvviTo.Core
{
    public class GSTR7Tools
    {
        public static int AssignTDStoJson(GSTR7 gstr7, GSTR7Json jGSTR7)
        {
            int filecount = 0;
            // Nothing is written when Tds is null or empty: jGSTR7.tds keeps whatever it held and
            // the method returns 0. Otherwise tds is replaced by a fresh list.
            if (gstr7.Tds?.Count > 0)
            {
                jGSTR7.tds = new System.Collections.Generic.List<GSTR7Json.TDS>();
                // The output shape is chosen once for the whole list. If any row that is not
                // flagged "U" has an invoice number, entries are grouped by deductee GSTIN, each
                // with an invoice list. If none has one, there is one flat entry per row. In the
                // grouped shape, rows without an invoice number still go into their GSTIN's group,
                // with inum "". Example: rows (X, inv 1), (X, inv 2), (Y, no inv), (Z, flag "U")
                // give group X with two invoices and group Y with one, and the method returns 3.
                if (gstr7?.Tds?.Any(x => x.ctlUploadFlag != "U" && !string.IsNullOrEmpty(x.InvoiceNum)) == true)
                {
                    // Each distinct GSTIN among the rows that are not uploaded becomes one group.
                    // The inner loop then rescans the whole list for that GSTIN, so the work grows
                    // with rows times groups. A null GSTIN forms its own group.
                    foreach (var DeducteeGSTIN in gstr7.Tds.Where(x => x.ctlUploadFlag != "U").Select(x => x.GSTIN).Distinct())
                    {
                        var ded = new GSTR7Json.TDS();
                        ded.gstin_ded = DeducteeGSTIN;
                        foreach (var item in gstr7.Tds.Where(x => x.ctlUploadFlag != "U" && x.GSTIN == DeducteeGSTIN))
                        {
                            if (ded.inv == null)
                                ded.inv = new System.Collections.Generic.List<GSTR7Json.TDS.InvoiceDdetailsJson>();
                            var inv = new GSTR7Json.TDS.InvoiceDdetailsJson();
                            inv.chksum = item?.CheckSum ?? "";
                            inv.flag = item?.ActionFlag ?? "";
                            inv.inum = item?.InvoiceNum ?? "";
                            inv.ival = item?.InvoiceValue ?? 0;
                            // Without a date, idt stays at default(DateTime), which
                            // ExtractTDSDetailsFromJSon reads back as "no date".
                            if (item.InvoiceDate != null)
                                inv.idt = (System.DateTime)item.InvoiceDate;
                            inv.amt_ded = item?.AmountDeducted ?? 0;
                            inv.iamt = item?.IGSTAmt ?? 0;
                            inv.camt = item?.CGSTAmt ?? 0;
                            inv.samt = item?.SGSTAmt ?? 0;
                            ded.inv.Add(inv);
                            // The count is of rows emitted, not groups, so both shapes return the
                            // same number for the same input.
                            filecount += 1;
                        }
                        jGSTR7.tds.Add(ded);
                    }
                }
                else
                {
                    foreach (var item in gstr7.Tds.Where(x => x.ctlUploadFlag != "U"))
                    {
                        var tds = new GSTR7Json.TDS();
                        tds.chksum = item?.CheckSum ?? "";
                        tds.flag = item?.ActionFlag ?? "";
                        tds.gstin_ded = item?.GSTIN ?? "";
                        tds.amt_ded = item?.AmountDeducted ?? 0;
                        tds.iamt = item?.IGSTAmt ?? 0;
                        tds.camt = item?.CGSTAmt ?? 0;
                        tds.samt = item?.SGSTAmt ?? 0;
                        jGSTR7.tds.Add(tds);
                        filecount += 1;
                    }
                }
            }
            // The caller gets the number of rows written, which is zero when everything was
            // flagged "U" or the list was empty.
            return filecount;
        }

        public static int AssignTDSAtoJson(GSTR7 gstr7, GSTR7Json jGSTR7)
        {
            int filecount = 0;
            // This follows the same rules as AssignTDStoJson. A null or empty Tdsa leaves
            // jGSTR7.tdsa untouched and returns 0.
            if (gstr7.Tdsa?.Count > 0)
            {
                jGSTR7.tdsa = new System.Collections.Generic.List<GSTR7Json.TDSA>();
                // Grouping is chosen the same way as for TDS: any row that is not uploaded and has
                // an invoice number switches the whole amendment list to per-deductee groups.
                if (gstr7?.Tdsa?.Any(x => x.ctlUploadFlag != "U" && !string.IsNullOrEmpty(x.InvoiceNum)) == true)
                {
                    // The group key is only the current GSTIN. Rows that share it but differ in
                    // original GSTIN or original month still land in one group.
                    foreach (var DeducteeGSTIN in gstr7.Tdsa.Where(x => x.ctlUploadFlag != "U").Select(x => x.GSTIN).Distinct())
                    {
                        var ded = new GSTR7Json.TDSA();
                        ded.gstin_ded = DeducteeGSTIN;
                        foreach (var item in gstr7.Tdsa.Where(x => x.ctlUploadFlag != "U" && x.GSTIN == DeducteeGSTIN))
                        {
                            if (ded.inv == null)
                                ded.inv = new System.Collections.Generic.List<GSTR7Json.TDSA.InvoiceDdetailsJson>();
                            var inv = new GSTR7Json.TDSA.InvoiceDdetailsJson();
                            // These original-deductee fields are set on the group (oamt_ded and
                            // omonth on each invoice too, below). They are rewritten for every row in the group, so the values from
                            // the last row in the group are the ones kept.
                            ded.ogstin_ded = item?.OriginalGSTIN ?? "";
                            ded.oamt_ded = (double)item?.OriginalAmountDeducted;
                            ded.omonth = item?.Originalmonth ?? "";
                            inv.chksum = item?.CheckSum ?? "";
                            inv.flag = item?.ActionFlag ?? "";
                            inv.inum = item?.InvoiceNum ?? "";
                            inv.oinum = item?.OrgInvoiceNum ?? "";
                            inv.ival = item?.InvoiceValue ?? 0;
                            inv.oival = item?.OrgInvoiceValue ?? 0;
                            // The group's oamt_ded and omonth are not serialised once it has an
                            // invoice list, so each invoice carries them too.
                            inv.oamt_ded = item?.OriginalAmountDeducted ?? 0;
                            inv.omonth = item?.Originalmonth ?? "";
                            if (item.InvoiceDate != null)
                                inv.idt = (System.DateTime)item.InvoiceDate;
                            // Both dates follow the same convention: an absent value leaves the
                            // DateTime at its default, and the extractor skips that when reading
                            // back.
                            if (item.OrgInvoiceDate != null)
                                inv.oidt = (System.DateTime)item.OrgInvoiceDate;
                            inv.amt_ded = item?.AmountDeducted ?? 0;
                            inv.iamt = item?.IGSTAmt ?? 0;
                            inv.camt = item?.CGSTAmt ?? 0;
                            inv.samt = item?.SGSTAmt ?? 0;
                            ded.inv.Add(inv);
                            filecount += 1;
                        }
                        jGSTR7.tdsa.Add(ded);
                    }
                }
                else
                {
                    // In the flat shape each entry carries its own original GSTIN, original amount
                    // and original month directly, with no invoice fields.
                    foreach (var item in gstr7.Tdsa.Where(x => x.ctlUploadFlag != "U"))
                    {
                        var tdsa = new GSTR7Json.TDSA();
                        tdsa.chksum = item?.CheckSum ?? "";
                        tdsa.flag = item?.ActionFlag ?? "";
                        tdsa.gstin_ded = item?.GSTIN ?? "";
                        tdsa.oamt_ded = (double)item?.OriginalAmountDeducted;
                        tdsa.ogstin_ded = item?.OriginalGSTIN ?? "";
                        tdsa.omonth = item?.Originalmonth ?? "";
                        tdsa.amt_ded = item?.AmountDeducted ?? 0;
                        tdsa.iamt = item?.IGSTAmt ?? 0;
                        tdsa.camt = item?.CGSTAmt ?? 0;
                        tdsa.samt = item?.SGSTAmt ?? 0;
                        jGSTR7.tdsa.Add(tdsa);
                        filecount += 1;
                    }
                }
            }
            return filecount;
        }

        /// <summary>
        /// The method fills jGSTR7.offset with one entry per offset-liability row. It returns early
        /// on a null source and leaves offset unchanged when offsetliability is null.
        /// </summary>
        public static void AssignOffsettoJson(GSTR7Return gstr7, GSTR7ReturnJson jGSTR7)
        {
            if (gstr7 == null)
                return;
            if (gstr7.offsetliability != null)
            {
                // Any existing offset list is replaced, not appended to.
                jGSTR7.offset = new System.Collections.Generic.List<GSTR7ReturnJson.Offset>();
                foreach (var item in gstr7.offsetliability)
                {
                    var offset = new GSTR7ReturnJson.Offset();
                    // Missing source values become 0, so every entry has all heads present.
                    // Example: a row with only CGSTTaxPaid = 500 yields cgst.tx 500 and every
                    // other amount 0.
                    offset.tran_cd = item?.TransactionCode ?? 0;
                    // IGST uses the type without a fee part. Only the CGST and SGST heads below
                    // carry fee.
                    offset.igst = new GSTR7ReturnJson.Offset.GSTWithoutFee();
                    offset.igst.tx = item?.IGSTTaxPaid ?? 0;
                    offset.igst.intr = item?.IGSTIntrestPaid ?? 0;
                    offset.igst.tot = item?.IGSTTotalPaid ?? 0;
                    offset.cgst = new GSTR7ReturnJson.Offset.GST();
                    offset.cgst.tx = item?.CGSTTaxPaid ?? 0;
                    offset.cgst.intr = item?.CGSTIntrestPaid ?? 0;
                    offset.cgst.fee = item?.CGSTFeesPaid ?? 0;
                    offset.cgst.tot = item?.CGSTTotalPaid ?? 0;
                    offset.sgst = new GSTR7ReturnJson.Offset.GST();
                    offset.sgst.tx = item?.SGSTTaxPaid ?? 0;
                    offset.sgst.intr = item?.SGSTIntrestPaid ?? 0;
                    offset.sgst.fee = item?.SGSTFeesPaid ?? 0;
                    offset.sgst.tot = item?.SGSTTotalPaid ?? 0;
                    jGSTR7.offset.Add(offset);
                }
            }
        }

        /// <summary>
        /// This is the reverse of AssignTDStoJson. It flattens the JSON back into one GSTR7.TDS row
        /// per invoice, or per flat entry, and returns how many rows it produced.
        /// </summary>
        public static int ExtractTDSDetailsFromJSon(GSTR7Json jGSTR7, GSTR7 gstr7)
        {
            int count = 0;
            var tdsDetails = new System.Collections.ObjectModel.ObservableCollection<GSTR7.TDS>();

            if (jGSTR7.tds?.Count > 0)
            {
                foreach (var tds in jGSTR7.tds)
                {
                    // An entry with an invoice list is the grouped shape: each invoice becomes a
                    // row that repeats the parent's GSTIN and deductee name. An entry without one
                    // is treated as a flat record.
                    if (tds.inv != null)
                    {
                        foreach (var inv in tds.inv)
                        {
                            var tdss = new GSTR7.TDS();
                            tdss.ActionFlag = inv?.flag ?? "";
                            tdss.CheckSum = inv?.chksum ?? "";
                            tdss.GSTIN = tds?.gstin_ded ?? "";
                            tdss.GSTINTradeName = tds?.deductee_name ?? "";
                            tdss.InvoiceNum = inv?.inum ?? "";
                            // default(DateTime) marks a date the JSON did not carry, so
                            // InvoiceDate is left unset instead of becoming year 1.
                            if (inv.idt != default(System.DateTime))
                                tdss.InvoiceDate = inv.idt;
                            tdss.AmountDeducted = inv?.amt_ded ?? 0;
                            tdss.InvoiceValue = inv?.ival ?? 0;
                            tdss.CGSTAmt = inv?.camt ?? 0;
                            tdss.SGSTAmt = inv?.samt ?? 0;
                            tdss.IGSTAmt = inv?.iamt ?? 0;
                            tdsDetails.Add(tdss);
                            count += 1;
                        }
                    }
                    else
                    {
                        // Flat entries have no invoice number, value or date, so those fields keep
                        // the new object's defaults.
                        var tdss = new GSTR7.TDS();
                        tdss.ActionFlag = tds?.flag ?? "";
                        tdss.CheckSum = tds?.chksum ?? "";
                        tdss.GSTIN = tds?.gstin_ded ?? "";
                        tdss.GSTINTradeName = tds?.deductee_name ?? "";
                        tdss.AmountDeducted = tds?.amt_ded ?? 0;
                        tdss.CGSTAmt = tds?.camt ?? 0;
                        tdss.SGSTAmt = tds?.samt ?? 0;
                        tdss.IGSTAmt = tds?.iamt ?? 0;
                        tdsDetails.Add(tdss);
                        count += 1;
                    }
                }
            }
            gstr7.Tds = tdsDetails;
            return count;
        }

        /// <summary>
        /// This reverses AssignTDSAtoJson. It always replaces gstr7.Tdsa, even with an empty
        /// collection, and counts one row per invoice or per flat entry.
        /// </summary>
        public static int ExtractTDSADetailsFromJSon(GSTR7Json jGSTR7, GSTR7 gstr7)
        {
            int count = 0;
            var tdsDetails = new System.Collections.ObjectModel.ObservableCollection<GSTR7.TDSA>();

            if (jGSTR7.tdsa?.Count > 0)
            {
                foreach (var tds in jGSTR7.tdsa)
                {
                    if (tds.inv != null)
                    {
                        foreach (var inv in tds.inv)
                        {
                            var tdss = new GSTR7.TDSA();
                            // Deductee and original-deductee identity comes from the parent entry,
                            // so every invoice in one group gets the same GSTIN, original GSTIN
                            // and trade names.
                            tdss.GSTIN = tds?.gstin_ded ?? "";
                            tdss.GSTINTradeName = tds?.deductee_name ?? "";
                            tdss.OriginalGSTIN = tds?.ogstin_ded ?? "";
                            tdss.OriginalGSTINTradeName = tds?.odeductee_name ?? "";
                            tdss.ActionFlag = inv?.flag ?? "";
                            tdss.CheckSum = inv?.chksum ?? "";
                            tdss.AmountDeducted = inv?.amt_ded ?? 0;
                            // In the grouped shape the original amount and month are read from the
                            // invoice, where AssignTDSAtoJson writes them; the parent's
                            // oamt_ded and omonth are not sent when it has an invoice list.
                            tdss.OriginalAmountDeducted = inv?.oamt_ded ?? 0;
                            tdss.Originalmonth = inv?.omonth ?? "";
                            tdss.InvoiceNum = inv?.inum ?? "";
                            tdss.OrgInvoiceNum = inv?.oinum ?? "";
                            tdss.InvoiceValue = inv?.ival ?? 0;
                            tdss.OrgInvoiceValue = inv?.oival ?? 0;
                            if (inv.idt != default(System.DateTime))
                                tdss.InvoiceDate = inv.idt;
                            // The original invoice date uses the same convention as the invoice
                            // date: default means absent, so OrgInvoiceDate is left unset.
                            if (inv.oidt != default(System.DateTime))
                                tdss.OrgInvoiceDate = inv.oidt;
                            tdss.CGSTAmt = inv?.camt ?? 0;
                            tdss.SGSTAmt = inv?.samt ?? 0;
                            tdss.IGSTAmt = inv?.iamt ?? 0;
                            // Source and action taken belong to the parent entry and are copied
                            // onto each of its invoice rows.
                            tdss.SourceAmedment = tds?.source ?? "";
                            tdss.ActionTaken = tds?.act_tkn ?? "";
                            tdsDetails.Add(tdss);
                            count += 1;
                        }
                    }
                    else
                    {
                        var tdss = new GSTR7.TDSA();
                        tdss.ActionFlag = tds?.flag ?? "";
                        tdss.CheckSum = tds?.chksum ?? "";
                        tdss.GSTIN = tds?.gstin_ded ?? "";
                        tdss.AmountDeducted = tds?.amt_ded ?? 0;
                        tdss.OriginalGSTIN = tds?.ogstin_ded ?? "";
                        // In the flat shape the original amount and month come from the entry
                        // itself, matching how the flat branch of AssignTDSAtoJson writes them.
                        tdss.OriginalAmountDeducted = tds?.oamt_ded ?? 0;
                        tdss.Originalmonth = tds?.omonth ?? "";
                        tdss.CGSTAmt = tds?.camt ?? 0;
                        tdss.SGSTAmt = tds?.samt ?? 0;
                        tdss.IGSTAmt = tds?.iamt ?? 0;
                        tdss.SourceAmedment = tds?.source ?? "";
                        tdss.ActionTaken = tds?.act_tkn ?? "";
                        tdsDetails.Add(tdss);
                        count += 1;
                    }
                }
            }
            gstr7.Tdsa = tdsDetails;
            return count;
        }

        /// <summary>
        /// The cash ledger balances are copied onto the target object head by head: CESS, CGST,
        /// IGST and SGST. Each head takes tax, interest, penalty, fee and other, plus that head's
        /// total balance.
        /// </summary>
        public static void ExtractCashItcBalanceDetail(CashITCBalanceJson CashItcBalanceJson, GSTR7.ITCCashBalanceDetails gstr7)
        {
            // The as-on date is the local machine's current date at the time of the call, not a
            // value from the JSON. In a custom format string "/" is the current culture's date
            // separator, so the text can differ between cultures.
            gstr7.BalanceAsOnDate = System.DateTime.Now.ToString("dd/MM/yyyy");

            gstr7.GSTIN = CashItcBalanceJson.gstin;

            // Null-conditional access means a missing cash_bal or a missing head leaves the
            // matching fields null rather than 0. This only compiles because these target fields
            // accept null.
            gstr7.Cash_CessFee = CashItcBalanceJson?.cash_bal?.cess?.fee;
            gstr7.Cash_CessInterest = CashItcBalanceJson?.cash_bal?.cess?.intr;
            gstr7.Cash_CessOther = CashItcBalanceJson?.cash_bal?.cess?.oth;
            gstr7.Cash_CessPenality = CashItcBalanceJson?.cash_bal?.cess?.pen;
            gstr7.Cash_CessTax = CashItcBalanceJson?.cash_bal?.cess?.tx;
            gstr7.Cash_CessTotalBalance = CashItcBalanceJson?.cash_bal?.cess_tot_bal;

            gstr7.Cash_CgstFee = CashItcBalanceJson?.cash_bal?.cgst?.fee;
            gstr7.Cash_CgstInterest = CashItcBalanceJson?.cash_bal?.cgst?.intr;
            gstr7.Cash_CgstOther = CashItcBalanceJson?.cash_bal?.cgst?.oth;
            gstr7.Cash_CgstPenality = CashItcBalanceJson?.cash_bal?.cgst?.pen;
            gstr7.Cash_CgstTax = CashItcBalanceJson?.cash_bal?.cgst?.tx;
            gstr7.Cash_CgstTotalBalance = CashItcBalanceJson?.cash_bal?.cgst_tot_bal;

            gstr7.Cash_IgstFee = CashItcBalanceJson?.cash_bal?.igst?.fee;
            gstr7.Cash_IgstInterest = CashItcBalanceJson?.cash_bal?.igst?.intr;
            gstr7.Cash_IgstOther = CashItcBalanceJson?.cash_bal?.igst?.oth;
            gstr7.Cash_IgstPenality = CashItcBalanceJson?.cash_bal?.igst?.pen;
            gstr7.Cash_IgstTax = CashItcBalanceJson?.cash_bal?.igst?.tx;
            gstr7.Cash_IgstTotalBalance = CashItcBalanceJson?.cash_bal?.igst_tot_bal;

            gstr7.Cash_SgstFee = CashItcBalanceJson?.cash_bal?.sgst?.fee;
            gstr7.Cash_SgstInterest = CashItcBalanceJson?.cash_bal?.sgst?.intr;
            gstr7.Cash_SgstOther = CashItcBalanceJson?.cash_bal?.sgst?.oth;
            gstr7.Cash_SgstPenality = CashItcBalanceJson?.cash_bal?.sgst?.pen;
            gstr7.Cash_SgstTax = CashItcBalanceJson?.cash_bal?.sgst?.tx;
            gstr7.Cash_SgstTotalBalance = CashItcBalanceJson?.cash_bal?.sgst_tot_bal;

            gstr7.GSTIN = CashItcBalanceJson?.gstin;

        }
    }
}
