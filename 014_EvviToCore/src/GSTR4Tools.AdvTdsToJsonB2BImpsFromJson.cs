/*
 * Converts a GSTR4 return between its in-memory model and its JSON model, in both directions. The
 * export methods read the model's collections, skip rows whose ctlUploadFlag is "U", and fill
 * lists on the JSON object. The import methods flatten the nested JSON (party, then invoice, then
 * item) into flat rows with one row per item. Each import assigns a fresh collection to the model
 * even when the JSON section is absent. Both directions turn missing strings into "" and missing
 * amounts into 0, and most methods return a count of records handled.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using EvviTo.JsonModels;

namespace EvviTo.Core
{
    public static partial class GSTR4Tools
    {
        #region EXPORTS

        /// <summary>
        /// Builds one TXPDA header for each distinct combination of upload flag, original month,
        /// POS, supply type, action flag and checksum. The rows sharing that combination become the
        /// header's items, ordered by Id. The return value is the number of headers built. When
        /// AdvanceAdjustedAmedment is null or empty, txpda is not touched and 0 is returned. When
        /// every row is marked "U", txpda becomes an empty list and the method also returns 0.
        /// </summary>
        public static int AssignAdvAdjustedForReverseChargeAmedmenttoJson(Gstr4 gstr4, Gstr4Json jGSTR4)
        {
            int i = 0;

            int j = 0;

            if (gstr4.AdvanceAdjustedAmedment?.Count > 0)
            {
                jGSTR4.txpda = new List<Gstr4Json.TXPDA>();

                // An anonymous type compares equal when all its properties are equal, so Distinct
                // yields one key per combination. For example, three rows with the same month,
                // POS, supply type, flag, checksum and upload flag give one header, not three.
                var txpds = gstr4.AdvanceAdjustedAmedment.Where(x => x.ctlUploadFlag != "U").Select(x => new { x.ctlUploadFlag, x.OriginalMonth, x.POS, x.SupplyType, x.ActionFlag, x.CheckSum }).Distinct();

                foreach (var txpd in txpds)
                {
                    j = 0;

                    Gstr4Json.TXPDA ja = new Gstr4Json.TXPDA();

                    // The flag is copied only when ActionFlagAllowedList contains it. Otherwise
                    // ja.flag keeps the value a new TXPDA starts with.
                    if (ActionFlagAllowedList.Contains(txpd?.ActionFlag ?? ""))
                    {
                        ja.flag = txpd?.ActionFlag ?? "";
                    }

                    ja.chksum = txpd?.CheckSum ?? "";

                    ja.pos = txpd?.POS ?? "";

                    ja.omon = txpd?.OriginalMonth ?? "";

                    ja.sply_ty = txpd?.SupplyType ?? "";

                    ja.itms = new List<Gstr4Json.TXPDA.TXPDAItm>();

                    // All six key fields are matched again here, including ctlUploadFlag. Because
                    // no key has "U", rows marked "U" can never be picked up as items. The whole
                    // source list is scanned once per header, and OrderBy(Id) keeps the item order
                    // stable across runs.
                    var advTaxAdjRevChrgArs = gstr4.AdvanceAdjustedAmedment.Where(x => x.ctlUploadFlag == txpd?.ctlUploadFlag && x.OriginalMonth == txpd?.OriginalMonth && x.POS == txpd?.POS
                                                                                && x.SupplyType == txpd?.SupplyType && x.ActionFlag == txpd?.ActionFlag && x.CheckSum == txpd?.CheckSum).OrderBy(x => x.Id);

                    foreach (var advTaxAdjRevChrgAr in advTaxAdjRevChrgArs)
                    {
                        Gstr4Json.TXPDA.TXPDAItm jai = new Gstr4Json.TXPDA.TXPDAItm();

                        // The nullable amount is replaced by 0 before the cast to double, so a
                        // null never reaches the cast. For example, a null AdvanceAdjustedAmt
                        // becomes ad_amt 0.0. The cess amount comes from InvCessAmt.
                        jai.ad_amt = (double)(advTaxAdjRevChrgAr?.AdvanceAdjustedAmt != null ? advTaxAdjRevChrgAr?.AdvanceAdjustedAmt : 0);

                        jai.camt = (double)(advTaxAdjRevChrgAr?.CGSTAmt != null ? advTaxAdjRevChrgAr?.CGSTAmt : 0);

                        jai.csamt = (double)(advTaxAdjRevChrgAr?.InvCessAmt != null ? advTaxAdjRevChrgAr?.InvCessAmt : 0);

                        jai.iamt = (double)(advTaxAdjRevChrgAr?.IGSTAmt != null ? advTaxAdjRevChrgAr?.IGSTAmt : 0);

                        // The rate is copied like the amounts, so a null Rate is written as rt 0.
                        jai.rt = (double)(advTaxAdjRevChrgAr?.Rate != null ? advTaxAdjRevChrgAr?.Rate : 0);

                        jai.samt = (double)(advTaxAdjRevChrgAr?.SGSTAmt != null ? advTaxAdjRevChrgAr?.SGSTAmt : 0);

                        ja.itms.Add(jai);

                        j++;
                    }

                    // A header is added even if none of its rows match, though the key always
                    // comes from at least one existing row.
                    jGSTR4.txpda.Add(ja);

                    i++;
                }
            }

            return i;
        }

        /// <summary>
        /// Writes one TDS entry per row not marked "U", with no grouping, and returns how many it
        /// wrote. The method copies only the deductor GSTIN, the gross value and the CGST and SGST
        /// amounts. When TDSDetails is null or empty, tds is left unchanged.
        /// </summary>
        public static int AssignTDStoJson(Gstr4 gstr4, Gstr4Json jGSTR4)
        {
            int i = 0;

            if (gstr4.TDSDetails?.Count > 0)
            {
                jGSTR4.tds = new List<Gstr4Json.TDS>();

                var tdss = gstr4.TDSDetails.Where(x => x.ctlUploadFlag != "U");

                foreach (var tds in tdss)
                {
                    Gstr4Json.TDS j = new Gstr4Json.TDS();

                    // The same ActionFlagAllowedList check as in the advance export applies here,
                    // so a flag that is not allowed leaves the flag field unset.
                    if (ActionFlagAllowedList.Contains(tds?.ActionFlag ?? ""))
                    {
                        j.flag = tds?.ActionFlag ?? "";
                    }

                    j.gstin_ded = tds?.CTIN ?? "";

                    // The gross value is written as amt_ded, with null becoming 0.
                    j.amt_ded = (double)(tds?.GrossValue != null ? tds?.GrossValue : 0);

                    j.camt = (double)(tds?.CGSTAmt != null ? tds?.CGSTAmt : 0);

                    j.samt = (double)(tds?.SGSTAmt != null ? tds?.SGSTAmt : 0);

                    jGSTR4.tds.Add(j);

                    i++;
                }
            }

            return i;
        }

        /// <summary>
        /// Copies each tax-payable summary into an op_liab entry with IGST, CGST, SGST and cess
        /// blocks. A null collection returns early and leaves op_liab as it was. Otherwise op_liab
        /// is replaced by a new list, even when the collection is empty.
        /// </summary>
        public static void AssignTaxPaymentorOffsettoJson(ObservableCollection<Gstr4Return.Gstr4Summary.TaxPayableSummary> gstr4, Gstr4Json jGSTR4)
        {
            if (gstr4 == null)
            {
                return;
            }

            if (gstr4 != null)
            {
                jGSTR4.op_liab = new List<Gstr4Json.OpLiab>();

                foreach (var item in gstr4)
                {
                    // A missing liability id or transaction code becomes 0. The description is
                    // copied as given, null included.
                    Gstr4Json.OpLiab opLiab = new Gstr4Json.OpLiab() { liab_id = item?.LiabilityId ?? 0, tran_cd = item?.TransactionCode ?? 0, tran_desc = item.TransactionDescription, igst = new Gstr4Json.OpLiab.GST() };

                    // Each block takes tax, interest, penalty, fee and total from the matching
                    // summary fields. The total is copied as given and is not computed from the
                    // other four.
                    opLiab.igst.tx = item?.IGSTTaxPaid ?? 0;
                    opLiab.igst.intr = item?.IGSTIntrestPaid ?? 0;
                    opLiab.igst.pen = item?.IGSTPenaltyPaid ?? 0;
                    opLiab.igst.fee = item?.IGSTFeesPaid ?? 0;
                    opLiab.igst.tot = item?.IGSTTotalPaid ?? 0;

                    opLiab.cgst = new Gstr4Json.OpLiab.GST();
                    opLiab.cgst.tx = item?.CGSTTaxPaid ?? 0;
                    opLiab.cgst.intr = item?.CGSTIntrestPaid ?? 0;
                    opLiab.cgst.pen = item?.CGSTPenaltyPaid ?? 0;
                    opLiab.cgst.fee = item?.CGSTFeesPaid ?? 0;
                    opLiab.cgst.tot = item?.CGSTTotalPaid ?? 0;

                    opLiab.sgst = new Gstr4Json.OpLiab.GST();
                    opLiab.sgst.tx = item?.SGSTTaxPaid ?? 0;
                    opLiab.sgst.intr = item?.SGSTIntrestPaid ?? 0;
                    opLiab.sgst.pen = item?.SGSTPenaltyPaid ?? 0;
                    opLiab.sgst.fee = item?.SGSTFeesPaid ?? 0;
                    opLiab.sgst.tot = item?.SGSTTotalPaid ?? 0;

                    opLiab.cess = new Gstr4Json.OpLiab.GST();
                    opLiab.cess.tx = item?.CessTaxPaid ?? 0;
                    opLiab.cess.intr = item?.CessIntrestPaid ?? 0;
                    opLiab.cess.pen = item?.CessPenaltyPaid ?? 0;
                    opLiab.cess.fee = item?.CessFeesPaid ?? 0;
                    opLiab.cess.tot = item?.CessTotalPaid ?? 0;

                    jGSTR4.op_liab.Add(opLiab);
                }
            }
        }

        #endregion EXPORTS

        #region IMPORTS

        /// <summary>
        /// Flattens b2b parties and their invoices into B2BInv rows. An invoice whose itms is null
        /// gives one row with only invoice-level fields. Otherwise it gives one row per item. The
        /// return value counts invoices, not rows. For example, one invoice with three items and
        /// one with null itms give four rows, and the method returns 2.
        /// </summary>
        public static int ExtractB2BFromJSon(Gstr4Json jGSTR4, Gstr4 gstr4)
        {
            int i = 0;
            // The collection is created before the section check, so gstr4.B2BInvs is replaced
            // even when the JSON has no b2b entries.
            ObservableCollection<Gstr4.B2BInv> b2bInvs = new ObservableCollection<Gstr4.B2BInv>();
            if (jGSTR4.b2b?.Count > 0)
            {
                foreach (var b2b in jGSTR4.b2b)
                {
                    // The party's inv list is enumerated without a null check, so a party with a
                    // null inv throws here.
                    foreach (var inv in b2b.inv)
                    {
                        if (inv.itms == null)
                        {
                            Gstr4.B2BInv b2bInv = new Gstr4.B2BInv();

                            // The party-level ctin and cfs are repeated on every row of that
                            // party's invoices.
                            b2bInv.CTIN = b2b?.ctin ?? "";
                            b2bInv.CounterPartyFilingStatus = b2b?.cfs ?? "";
                            b2bInv.ActionFlag = inv?.flag ?? "";
                            b2bInv.CheckSum = inv?.chksum ?? "";
                            b2bInv.UploadedBy = inv?.updby ?? "";
                            b2bInv.InvoiceNum = inv?.inum ?? "";
                            // The invoice date is copied as is, with no default, unlike the string
                            // and amount fields.
                            b2bInv.InvoiceDate = inv.idt;
                            b2bInv.InvoiceValue = inv?.val != null ? inv?.val : 0;
                            b2bInv.POS = inv?.pos ?? "";
                            b2bInv.ReverseCharge = inv?.rchrg ?? "";
                            b2bInv.InvoiceType = inv?.inv_typ ?? "";
                            b2bInv.CounterPartyFlag = inv?.cflag ?? "";
                            b2bInv.OriginalPeriod = inv?.opd ?? "";

                            b2bInvs.Add(b2bInv);
                        }
                        else
                        {
                            // An empty, non-null itms list yields no rows for that invoice, yet
                            // the invoice is still counted below.
                            foreach (var itm in inv.itms)
                            {
                                Gstr4.B2BInv b2bInv = new Gstr4.B2BInv();

                                b2bInv.CTIN = b2b?.ctin ?? "";
                                b2bInv.CounterPartyFilingStatus = b2b?.cfs ?? "";
                                b2bInv.ActionFlag = inv?.flag ?? "";
                                b2bInv.CheckSum = inv?.chksum ?? "";
                                b2bInv.UploadedBy = inv?.updby ?? "";
                                b2bInv.InvoiceNum = inv?.inum ?? "";
                                b2bInv.InvoiceDate = inv.idt;
                                b2bInv.InvoiceValue = inv?.val != null ? inv?.val : 0;
                                b2bInv.POS = inv?.pos ?? "";
                                b2bInv.ReverseCharge = inv?.rchrg ?? "";
                                b2bInv.InvoiceType = inv?.inv_typ ?? "";
                                b2bInv.CounterPartyFlag = inv?.cflag ?? "";
                                b2bInv.OriginalPeriod = inv?.opd ?? "";
                                // The item number becomes LineNo, or 0 when it is missing. This
                                // lets rows of one invoice be told apart.
                                b2bInv.LineNo = (itm?.num != null) ? itm.num : 0;

                                // When itm_det is null, the row keeps the rate and tax fields a
                                // new B2BInv starts with. Only the individual nulls inside itm_det
                                // are turned into 0.
                                if (itm.itm_det != null)
                                {
                                    b2bInv.Rate = itm.itm_det?.rt != null ? itm.itm_det?.rt : 0;
                                    b2bInv.TaxableValue = itm.itm_det?.txval != null ? itm.itm_det?.txval : 0;
                                    b2bInv.IGSTAmt = itm.itm_det?.iamt != null ? itm.itm_det?.iamt : 0;
                                    b2bInv.CGSTAmt = itm.itm_det?.camt != null ? itm.itm_det?.camt : 0;
                                    b2bInv.SGSTAmt = itm.itm_det?.samt != null ? itm.itm_det?.samt : 0;
                                    b2bInv.InvCessAmt = itm.itm_det?.csamt != null ? itm.itm_det?.csamt : 0;
                                }

                                b2bInvs.Add(b2bInv);
                            }
                        }
                        // This counter is incremented once per invoice, whichever branch ran.
                        i++;
                    }
                }
            }

            // Any rows already in B2BInvs are discarded in favour of the new collection.
            gstr4.B2BInvs = b2bInvs;

            return i;
        }

        /// <summary>
        /// Flattens amended b2b invoices into B2BAInv rows in the same way as the B2B import. It
        /// adds the original invoice number and date. It does not read the filing status, uploader,
        /// counter-party flag or original period. It returns the number of invoices and always
        /// replaces gstr4.B2BAInvs.
        /// </summary>
        public static int ExtractB2BAFromJSon(Gstr4Json jGSTR4, Gstr4 gstr4)
        {
            int i = 0;
            ObservableCollection<Gstr4.B2BAInv> b2bAInvs = new ObservableCollection<Gstr4.B2BAInv>();
            if (jGSTR4.b2ba?.Count > 0)
            {
                foreach (var b2ba in jGSTR4.b2ba)
                {
                    // As in the B2B import, a null inv list on a party throws.
                    foreach (var inv in b2ba.inv)
                    {
                        if (inv.itms == null)
                        {
                            Gstr4.B2BAInv b2baInv = new Gstr4.B2BAInv();

                            b2baInv.CTIN = b2ba?.ctin ?? "";
                            b2baInv.ActionFlag = inv?.flag ?? "";
                            b2baInv.CheckSum = inv?.chksum ?? "";
                            b2baInv.OriginalInvoiceNum = inv?.oinum ?? "";
                            // The original invoice date, like the invoice date, is copied without
                            // any default.
                            b2baInv.OriginalInvoiceDate = inv.oidt;
                            b2baInv.InvoiceNum = inv?.inum ?? "";
                            b2baInv.InvoiceDate = inv.idt;
                            b2baInv.InvoiceValue = inv?.val != null ? inv?.val : 0;
                            b2baInv.POS = inv?.pos ?? "";
                            b2baInv.ReverseCharge = inv?.rchrg ?? "";
                            b2baInv.InvoiceType = inv?.inv_typ ?? "";

                            b2bAInvs.Add(b2baInv);
                        }
                        else
                        {
                            foreach (var itm in inv.itms)
                            {
                                Gstr4.B2BAInv b2baInv = new Gstr4.B2BAInv();

                                b2baInv.CTIN = b2ba?.ctin ?? "";
                                b2baInv.ActionFlag = inv?.flag ?? "";
                                b2baInv.CheckSum = inv?.chksum ?? "";
                                b2baInv.OriginalInvoiceNum = inv?.oinum ?? "";
                                b2baInv.OriginalInvoiceDate = inv.oidt;
                                b2baInv.InvoiceNum = inv?.inum ?? "";
                                b2baInv.InvoiceDate = inv.idt;
                                b2baInv.InvoiceValue = inv?.val != null ? inv?.val : 0;
                                b2baInv.POS = inv?.pos ?? "";
                                b2baInv.ReverseCharge = inv?.rchrg ?? "";
                                b2baInv.InvoiceType = inv?.inv_typ ?? "";
                                // The item number gives the line number, and rows without item
                                // details keep their default tax fields.
                                b2baInv.LineNo = (itm?.num != null) ? itm.num : 0;

                                if (itm.itm_det != null)
                                {
                                    b2baInv.Rate = itm.itm_det?.rt != null ? itm.itm_det?.rt : 0;
                                    b2baInv.TaxableValue = itm.itm_det?.txval != null ? itm.itm_det?.txval : 0;
                                    b2baInv.IGSTAmt = itm.itm_det?.iamt != null ? itm.itm_det?.iamt : 0;
                                    b2baInv.CGSTAmt = itm.itm_det?.camt != null ? itm.itm_det?.camt : 0;
                                    b2baInv.SGSTAmt = itm.itm_det?.samt != null ? itm.itm_det?.samt : 0;
                                    b2baInv.InvCessAmt = itm.itm_det?.csamt != null ? itm.itm_det?.csamt : 0;
                                }

                                b2bAInvs.Add(b2baInv);
                            }
                        }
                        // The count is per amended invoice, so an invoice with several items still
                        // adds 1.
                        i++;
                    }
                }
            }

            gstr4.B2BAInvs = b2bAInvs;

            return i;
        }

        /// <summary>
        /// Builds one row per item line of each unregistered-purchase invoice. gstr4.B2burs is
        /// always replaced.
        /// </summary>
        public static int ExtractB2BURFromJSon(Gstr4Json jGSTR4, Gstr4 gstr4)
        {
            int i = 0;
            // The collection is created before the section check, so an absent b2bur section still
            // leaves an empty collection on the model.
            ObservableCollection<Gstr4.B2BUr> b2bUrs = new ObservableCollection<Gstr4.B2BUr>();
            if (jGSTR4.b2bur?.Count > 0)
            {
                foreach (var b2bur in jGSTR4.b2bur)
                {
                    // Each item gets its own row carrying the invoice fields. A null itms throws
                    // here, unlike the B2B import.
                    foreach (var itm in b2bur.itms)
                    {
                        Gstr4.B2BUr b2bUr = new Gstr4.B2BUr();

                        // Invoice-level fields are copied onto every item row of the invoice.
                        // There is no party level here.
                        b2bUr.ActionFlag = b2bur?.flag ?? "";
                        b2bUr.CheckSum = b2bur?.chksum ?? "";
                        b2bUr.InvoiceNum = b2bur?.inum ?? "";
                        b2bUr.InvoiceDate = b2bur.idt;
                        b2bUr.InvoiceValue = b2bur?.val != null ? b2bur?.val : 0;
                        b2bUr.SupplyType = b2bur?.sply_ty ?? "";
                        b2bUr.POS = b2bur?.pos ?? "";

                        // LineNo is taken from the item number, with 0 when it is missing.
                        b2bUr.LineNo = (itm?.num != null) ? itm?.num : 0;

                        // Only rows whose item has details get a rate and tax amounts. Each null
                        // inside the details becomes 0.
                        if (itm.itm_det != null)
                        {
                            b2bUr.Rate = itm.itm_det?.rt != null ? itm.itm_det?.rt : 0;
                            b2bUr.TaxableValue = itm.itm_det?.txval != null ? itm.itm_det?.txval : 0;
                            b2bUr.IGSTAmt = itm.itm_det?.iamt != null ? itm.itm_det?.iamt : 0;
                            b2bUr.CGSTAmt = itm.itm_det?.camt != null ? itm.itm_det?.camt : 0;
                            b2bUr.SGSTAmt = itm.itm_det?.samt != null ? itm.itm_det?.samt : 0;
                            b2bUr.InvCessAmt = itm.itm_det?.csamt != null ? itm.itm_det?.csamt : 0;
                        }

                        b2bUrs.Add(b2bUr);
                    }

                    // The count is per invoice, not per row. An invoice with three items adds
                    // three rows but only 1 here.
                    i++;
                }
            }

            // The new collection replaces whatever B2burs held before.
            gstr4.B2burs = b2bUrs;

            return i;
        }

        /// <summary>
        /// The amended counterpart of the unregistered import. It carries the original invoice
        /// number and date, and gives one row per item in the same way; gstr4.B2burAs is always
        /// replaced.
        /// </summary>
        public static int ExtractB2BURAFromJSon(Gstr4Json jGSTR4, Gstr4 gstr4)
        {
            int i = 0;
            ObservableCollection<Gstr4.B2BUrA> b2bUrAs = new ObservableCollection<Gstr4.B2BUrA>();
            if (jGSTR4.b2bura?.Count > 0)
            {
                foreach (var b2bura in jGSTR4.b2bura)
                {
                    // As in the unregistered import, each item gets its own row and a null itms
                    // throws.
                    foreach (var itm in b2bura.itms)
                    {
                        Gstr4.B2BUrA b2bUrA = new Gstr4.B2BUrA();

                        b2bUrA.ActionFlag = b2bura?.flag ?? "";
                        b2bUrA.CheckSum = b2bura?.chksum ?? "";
                        b2bUrA.OriginalInvoiceNum = b2bura?.oinum ?? "";
                        // The original invoice date is copied as is, like the invoice date.
                        b2bUrA.OriginalInvoiceDate = b2bura.oidt;
                        b2bUrA.InvoiceNum = b2bura?.inum ?? "";
                        b2bUrA.InvoiceDate = b2bura.idt;
                        b2bUrA.InvoiceValue = b2bura?.val != null ? b2bura?.val : 0;
                        b2bUrA.SupplyType = b2bura?.sply_ty ?? "";
                        b2bUrA.POS = b2bura?.pos ?? "";

                        // Line numbers come from the item number, as in the unregistered import.
                        b2bUrA.LineNo = (itm?.num != null) ? itm?.num : 0;

                        if (itm.itm_det != null)
                        {
                            b2bUrA.Rate = itm.itm_det?.rt != null ? itm.itm_det?.rt : 0;
                            b2bUrA.TaxableValue = itm.itm_det?.txval != null ? itm.itm_det?.txval : 0;
                            b2bUrA.IGSTAmt = itm.itm_det?.iamt != null ? itm.itm_det?.iamt : 0;
                            b2bUrA.CGSTAmt = itm.itm_det?.camt != null ? itm.itm_det?.camt : 0;
                            b2bUrA.SGSTAmt = itm.itm_det?.samt != null ? itm.itm_det?.samt : 0;
                            b2bUrA.InvCessAmt = itm.itm_det?.csamt != null ? itm.itm_det?.csamt : 0;
                        }

                        b2bUrAs.Add(b2bUrA);
                    }

                    // One count per amended invoice, regardless of how many item rows it produced.
                    i++;
                }
            }

            gstr4.B2burAs = b2bUrAs;

            return i;
        }

        /// <summary>
        /// Flattens imp_s entries into ImportService rows. There is no party level, so each entry
        /// is an invoice. An entry with null itms gives one header-only row, and otherwise there is
        /// one row per item. The return value counts entries, and gstr4.ImportServices is always
        /// replaced.
        /// </summary>
        public static int ExtractIMPSFromJSon(Gstr4Json jGSTR4, Gstr4 gstr4)
        {
            int i = 0;
            ObservableCollection<Gstr4.ImportService> impss = new ObservableCollection<Gstr4.ImportService>();
            if (jGSTR4.imp_s?.Count > 0)
            {
                foreach (var impsr in jGSTR4.imp_s)
                {
                    // A null itms is handled here. An empty list yields no rows, but the entry is
                    // still counted.
                    if (impsr.itms == null)
                    {
                        Gstr4.ImportService imps = new Gstr4.ImportService();

                        imps.ActionFlag = impsr?.flag ?? "";
                        imps.CheckSum = impsr?.chksum ?? "";
                        imps.InvoiceNum = impsr?.inum ?? "";
                        imps.InvoiceDate = impsr.idt;
                        imps.InvoiceValue = impsr?.val != null ? impsr?.val : 0;
                        imps.POS = impsr?.pos ?? "";
                        impss.Add(imps);
                    }
                    else
                    {
                        foreach (var itm in impsr.itms)
                        {
                            Gstr4.ImportService imps = new Gstr4.ImportService();

                            imps.ActionFlag = impsr?.flag ?? "";
                            imps.CheckSum = impsr?.chksum ?? "";
                            imps.InvoiceNum = impsr?.inum ?? "";
                            imps.InvoiceDate = impsr.idt;
                            imps.InvoiceValue = impsr?.val != null ? impsr?.val : 0;
                            imps.POS = impsr?.pos ?? "";
                            // Unlike the B2B imports, both the item and its details are
                            // null-checked with ?. and ??, so a null item or null itm_det gives
                            // zeros instead of throwing. The method copies only rate, taxable
                            // value, IGST and cess, with no CGST or SGST.
                            imps.Rate = itm?.itm_det?.rt ?? 0;
                            imps.TaxableValue = itm?.itm_det?.txval ?? 0;
                            imps.IGSTAmt = itm?.itm_det?.iamt ?? 0;
                            imps.InvCessAmt = itm?.itm_det?.csamt ?? 0;

                            impss.Add(imps);
                        }
                    }
                    // The counter is incremented once per entry, covering both the header-only and
                    // the per-item branch.
                    i++;
                }
            }

            gstr4.ImportServices = impss;

            return i;
        }

        /// <summary>
        /// Flattens imp_sa entries into ImportServiceAmedment rows, the same way as the
        /// imports-of-services import, adding the original invoice number and date. It returns the
        /// number of entries and always replaces gstr4.ImportServiceAmedments.
        /// </summary>
        public static int ExtractIMPSAFromJSon(Gstr4Json jGSTR4, Gstr4 gstr4)
        {
            int i = 0;
            ObservableCollection<Gstr4.ImportServiceAmedment> impsAs = new ObservableCollection<Gstr4.ImportServiceAmedment>();
            if (jGSTR4.imp_sa?.Count > 0)
            {
                foreach (var impsra in jGSTR4.imp_sa)
                {
                    // An entry without items still produces a single row holding only its invoice
                    // and original-invoice fields.
                    if (impsra.itms == null)
                    {
                        Gstr4.ImportServiceAmedment impsa = new Gstr4.ImportServiceAmedment();

                        impsa.ActionFlag = impsra?.flag ?? "";
                        impsa.CheckSum = impsra?.chksum ?? "";
                        impsa.OriginalInvoiceNum = impsra?.oinum ?? "";
                        impsa.OriginalInvoiceDate = impsra.oidt;
                        impsa.InvoiceNum = impsra?.inum ?? "";
                        impsa.InvoiceDate = impsra.idt;
                        impsa.InvoiceValue = impsra?.val != null ? impsra?.val : 0;
                        impsa.POS = impsra?.pos ?? "";
                        impsAs.Add(impsa);
                    }
                    else
                    {
                        foreach (var itm in impsra.itms)
                        {
                            Gstr4.ImportServiceAmedment impsa = new Gstr4.ImportServiceAmedment();
                            impsa.ActionFlag = impsra?.flag ?? "";
                            impsa.CheckSum = impsra?.chksum ?? "";
                            impsa.OriginalInvoiceNum = impsra?.oinum ?? "";
                            impsa.OriginalInvoiceDate = impsra.oidt;
                            impsa.InvoiceNum = impsra?.inum ?? "";
                            impsa.InvoiceDate = impsra.idt;
                            impsa.InvoiceValue = impsra?.val != null ? impsra?.val : 0;
                            impsa.POS = impsra?.pos ?? "";

                            // A null item or null itm_det gives zero rate and amounts rather than
                            // an exception. Only rate, taxable value, IGST and cess are carried
                            // over.
                            impsa.Rate = itm?.itm_det?.rt ?? 0;
                            impsa.TaxableValue = itm?.itm_det?.txval ?? 0;
                            impsa.IGSTAmt = itm?.itm_det?.iamt ?? 0;
                            impsa.InvCessAmt = itm?.itm_det?.csamt ?? 0;

                            impsAs.Add(impsa);
                        }
                    }
                    i++;
                }
            }

            // The assignment happens even when imp_sa was null or empty, leaving an empty
            // collection.
            gstr4.ImportServiceAmedments = impsAs;

            return i;
        }

        #endregion IMPORTS
    }
}
