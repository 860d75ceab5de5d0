/*
 * Maps GSTR-2 invoice data between the flat model `Gstr2`, which holds one row per invoice line,
 * and the nested JSON model `Gstr2Json`, which groups lines by counterparty and then by invoice.
 * The two `Assign…toJson` methods build the nested form: they group rows by CTIN, collapse
 * repeated invoice headers, and collect each invoice's lines under it. The two `Extract…FromJSon`
 * methods go the other way and flatten nested B2B and B2BA data into one model row per item. Each
 * method only reads its source and writes one target collection, so the methods can be called in
 * any order.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using EvviTo.JsonModels;

namespace EvviTo.Core
{
    public static partial class GSTR2Tools
    {
        //----------------------------------------------------------------------------
        /// <summary>
        /// Converts MarketPlace(E-com) class self-data to JSon Model
        /// </summary>
        public static int AssignEcomtoJson(Gstr2 gstr2, Gstr2Json jgstr2)
        {
            // `p` is never changed in this method, so the return value is always 0.
            int p = 0;
            // `s` is the fallback line counter. It is reset to 1 for each invoice and supplies
            // item numbers for lines that have no LineNo of their own.
            int s = 0;
            // When there are no e-com rows, `jgstr2.ecom` is not touched, so it keeps whatever
            // value it already had.
            if (gstr2.EcomInvs?.Count > 0)
            {
                // One ECOM entry per distinct CTIN. A CTIN is included only if at least one of its
                // rows has an empty ctlUploadFlag or a non-empty ActionFlag.
                jgstr2.ecom = new List<Gstr2Json.ECOM>();
                // Get the Distinct CTin
                foreach (var ctin in gstr2.EcomInvs.Where(x => string.IsNullOrEmpty(x.ctlUploadFlag) || !string.IsNullOrEmpty(x.ActionFlag))
                                .Select(x => x.CTIN).Distinct())
                {
                    // The loop variable is copied to a local so the LINQ predicates below capture
                    // a fixed value.
                    string ecomCTin = ctin;
                    Gstr2Json.ECOM jecom = new Gstr2Json.ECOM();
                    jecom.ctin = ecomCTin;
                    jecom.inv = new List<Gstr2Json.ECOM.Inv>();
                    // The anonymous type compares by value across all nine header fields. Rows of
                    // the same invoice therefore collapse into one header only when every one of
                    // those fields matches; a differing CheckSum, for example, produces a second
                    // header. Headers are ordered by type, then date, then number.
                    foreach (var ecomInv in gstr2.EcomInvs
                        .Where(x => x.CTIN == ecomCTin)
                        .Select(x => new { x.InvoiceType, x.InvoiceDate, x.InvoiceNum, x.InvoiceValue, x.ctlUploadFlag, x.ActionFlag, x.CheckSum, x.POS, x.ReverseCharge })
                        .Distinct().OrderBy(x => x.InvoiceType)
                        .ThenBy(x => x.InvoiceDate).ThenBy(x => x.InvoiceNum))
                    {
                        // The upload filter is applied again per header. A CTIN can qualify
                        // through one row while its other invoices are already uploaded and carry
                        // no action, and those invoices are skipped here.
                        if (string.IsNullOrEmpty(ecomInv.ctlUploadFlag) || !string.IsNullOrEmpty(ecomInv.ActionFlag))
                        {
                            Gstr2Json.ECOM.Inv jecominv = new Gstr2Json.ECOM.Inv();
                            jecominv.chksum = ecomInv?.CheckSum ?? "";
                            // A null InvoiceDate leaves `idt` at its default rather than being
                            // cast, because casting a null nullable date would throw.
                            if (ecomInv.InvoiceDate != null)
                            {
                                jecominv.idt = (DateTime)ecomInv.InvoiceDate;
                            }
                            jecominv.inum = ecomInv?.InvoiceNum ?? "";
                            jecominv.inv_typ = ecomInv?.InvoiceType ?? "";
                            jecominv.pos = ecomInv?.POS ?? "";
                            jecominv.val = ecomInv?.InvoiceValue ?? 0.00;
                            jecominv.rchrg = ecomInv?.ReverseCharge ?? "";
                            jecominv.itms = new List<Gstr2Json.ECOM.Inv.Itm>();
                            // Numbering restarts at 1 for every invoice.
                            s = 1;
                            // Lines are matched on CTIN, type, date and number only, not on the
                            // upload flags or other header fields. Every row of the invoice
                            // becomes an item, ordered by LineNo, which places zero LineNo rows
                            // first.
                            foreach (var ecomItm in gstr2.EcomInvs
                                .Where(x => x.CTIN == ecomCTin && x.InvoiceType == ecomInv.InvoiceType && x.InvoiceDate == ecomInv.InvoiceDate && x.InvoiceNum == ecomInv.InvoiceNum)
                                .OrderBy(x => x.LineNo))
                            {
                                Gstr2Json.ECOM.Inv.Itm jecomitm = new Gstr2Json.ECOM.Inv.Itm();
                                // A LineNo of 0 means no number was given, so the running position
                                // is used instead. For example, rows with LineNo 0, 0, 3 are
                                // ordered as 0, 0, 3 and become items 1, 2, 3. Rows with LineNo 0
                                // and 5 become items 1 and 5.
                                if (ecomItm == null || ecomItm.LineNo == 0)
                                {
                                    jecomitm.num = s; // making autogeneral line Numbers
                                }
                                else
                                {
                                    jecomitm.num = ecomItm?.LineNo ?? s; // if LineNo is available certainly invdetp.LineNo is correct - else Auto assigned will revert back
                                }
                                jecomitm.itm_det = new Gstr2Json.ECOM.Inv.Itm.ItmDet();
                                // Missing amounts are written as 0.00, so each item detail field
                                // is always present in the JSON.
                                jecomitm.itm_det.csamt = ecomItm?.InvCessAmt ?? 0.00;
                                jecomitm.itm_det.iamt = ecomItm?.IGSTAmt ?? 0.00;
                                jecomitm.itm_det.camt = ecomItm?.CGSTAmt ?? 0.00;
                                jecomitm.itm_det.samt = ecomItm?.SGSTAmt ?? 0.00;
                                jecomitm.itm_det.rt = ecomItm?.Rate ?? 0.00;
                                jecomitm.itm_det.txval = ecomItm?.TaxableValue ?? 0.00;
                                jecominv.itms.Add(jecomitm);
                                // `s` advances for every line, including lines that kept their own
                                // LineNo, so it tracks position within the invoice.
                                s++;
                            }
                            jecom.inv.Add(jecominv);
                        }
                    }
                    // The ECOM entry is added even if every invoice under it was filtered out, in
                    // which case its `inv` list is empty.
                    jgstr2.ecom.Add(jecom);
                }
            }
            return p;
        }
        //----------------------------------------------------------------------------
        /// <summary>
        /// Converts MarketPlace(E-com) class self-data to JSon Model
        /// </summary>
        public static int AssignEcomatoJson(Gstr2 gstr2, Gstr2Json jgstr2)
        {
            // `p` is never changed here, so this method also always returns 0.
            int p = 0;
            int s = 0;
            // This method follows the same steps as `AssignEcomtoJson` but reads `EcomaInvs` and
            // fills `ecoma`. `ecoma` is left untouched when there are no amended rows.
            if (gstr2.EcomaInvs?.Count > 0)
            {
                jgstr2.ecoma = new List<Gstr2Json.ECOMA>();
                // Get the Distinct CTin
                foreach (var ctin in gstr2.EcomaInvs.Where(x => string.IsNullOrEmpty(x.ctlUploadFlag) || !string.IsNullOrEmpty(x.ActionFlag))
                                .Select(x => x.CTIN).Distinct())
                {
                    string ecomaCTin = ctin;
                    Gstr2Json.ECOMA jecom = new Gstr2Json.ECOMA();
                    jecom.ctin = ecomaCTin;
                    jecom.inv = new List<Gstr2Json.ECOMA.Inv>();
                    // The original invoice number and date are part of the distinct key. Two rows
                    // that share current invoice fields but have different original references
                    // produce separate headers.
                    foreach (var ecomaInv in gstr2.EcomaInvs
                        .Where(x => x.CTIN == ecomaCTin)
                        .Select(x => new { x.InvoiceType, x.InvoiceDate, x.InvoiceNum, x.InvoiceValue, x.OriginalInvoiceNum, x.OriginalInvoiceDate, x.ctlUploadFlag, x.ActionFlag, x.CheckSum, x.POS, x.ReverseCharge })
                        .Distinct().OrderBy(x => x.InvoiceType)
                        .ThenBy(x => x.InvoiceDate).ThenBy(x => x.InvoiceNum))
                    {
                        // Same per-header filter: keep rows not yet uploaded, or rows that carry
                        // an action flag.
                        if (string.IsNullOrEmpty(ecomaInv.ctlUploadFlag) || !string.IsNullOrEmpty(ecomaInv.ActionFlag))
                        {
                            Gstr2Json.ECOMA.Inv jecominv = new Gstr2Json.ECOMA.Inv();
                            jecominv.chksum = ecomaInv?.CheckSum ?? "";
                            if (ecomaInv.InvoiceDate != null)
                            {
                                jecominv.idt = (DateTime)ecomaInv.InvoiceDate;
                            }
                            jecominv.inum = ecomaInv?.InvoiceNum ?? "";
                            // Like `idt`, `oidt` is set only when the original date is present,
                            // which avoids casting a null value.
                            if (ecomaInv.OriginalInvoiceDate != null)
                            {
                                jecominv.oidt = (DateTime)ecomaInv.OriginalInvoiceDate;
                            }
                            jecominv.oinum = ecomaInv?.OriginalInvoiceNum ?? "";
                            jecominv.inv_typ = ecomaInv?.InvoiceType ?? "";
                            jecominv.pos = ecomaInv?.POS ?? "";
                            jecominv.val = ecomaInv?.InvoiceValue ?? 0.00;
                            jecominv.rchrg = ecomaInv?.ReverseCharge ?? "";
                            jecominv.itms = new List<Gstr2Json.ECOMA.Inv.Itm>();
                            s = 1;
                            // Items are matched on the current invoice keys only. If two headers
                            // differ just in their original references, each header receives the
                            // lines of both.
                            foreach (var ecomaItm in gstr2.EcomaInvs
                                .Where(x => x.CTIN == ecomaCTin && x.InvoiceType == ecomaInv.InvoiceType && x.InvoiceDate == ecomaInv.InvoiceDate && x.InvoiceNum == ecomaInv.InvoiceNum)
                                .OrderBy(x => x.LineNo))
                            {
                                Gstr2Json.ECOMA.Inv.Itm jecomaitm = new Gstr2Json.ECOMA.Inv.Itm();
                                // The same numbering rule as for e-com applies: LineNo 0 falls
                                // back to the position counter `s`, and any other value is kept.
                                if (ecomaItm == null || ecomaItm.LineNo == 0)
                                {
                                    jecomaitm.num = s; // making autogeneral line Numbers
                                }
                                else
                                {
                                    jecomaitm.num = ecomaItm?.LineNo ?? s; // if LineNo is available certainly invdetp.LineNo is correct - else Auto assigned will revert back
                                }
                                jecomaitm.itm_det = new Gstr2Json.ECOMA.Inv.Itm.ItmDet();
                                // Missing amounts default to 0.00, matching the e-com mapping.
                                jecomaitm.itm_det.csamt = ecomaItm?.InvCessAmt ?? 0.00;
                                jecomaitm.itm_det.iamt = ecomaItm?.IGSTAmt ?? 0.00;
                                jecomaitm.itm_det.camt = ecomaItm?.CGSTAmt ?? 0.00;
                                jecomaitm.itm_det.samt = ecomaItm?.SGSTAmt ?? 0.00;
                                jecomaitm.itm_det.rt = ecomaItm?.Rate ?? 0.00;
                                jecomaitm.itm_det.txval = ecomaItm?.TaxableValue ?? 0.00;
                                jecominv.itms.Add(jecomaitm);
                                s++;
                            }
                            jecom.inv.Add(jecominv);
                        }
                    }
                    jgstr2.ecoma.Add(jecom);
                }
            }
            return p;
        }
        //----------------------------------------------------------------------------
        /// <summary>
        /// Already available Model will be updated with Json Model data
        /// </summary>
        public static int ExtractB2BFromJSon(Gstr2Json jGSTR2, Gstr2 gstr2)
        {
            // `p` counts source invoices, not the rows produced. An invoice with three items adds
            // three rows but counts once.
            int p = 0;
            // A new collection is always built and assigned at the end, so the previous `B2BInvs`
            // content is replaced. It becomes empty when the JSON has no b2b entries.
            ObservableCollection<Gstr2.B2BInv> b2bInvs = new ObservableCollection<Gstr2.B2BInv>();
            if (jGSTR2.b2b?.Count > 0)
            {
                foreach (var b2b in jGSTR2.b2b)
                {
                    foreach (var b2binv in b2b.inv)
                    {
                        // An invoice with no item list still yields exactly one row carrying only
                        // header and supplier data, so the invoice is not lost when flattening.
                        if (b2binv.itms == null)
                        {
                            Gstr2.B2BInv b2bInv = new Gstr2.B2BInv();
                            // Supplier-level fields (ctin, cfs, cfs3b, dtcancel, fldtr1, flprdr1)
                            // come from the enclosing b2b entry and are repeated on every row of
                            // that supplier.
                            b2bInv.CTIN = b2b?.ctin ?? "";
                            b2bInv.CounterPartyFilingStatus = b2b?.cfs ?? "";
                            b2bInv.ActionFlag = b2binv?.flag ?? "";
                            b2bInv.CheckSum = b2binv?.chksum ?? "";
                            b2bInv.UploadedBy = b2binv?.updby ?? "";
                            b2bInv.InvoiceNum = b2binv?.inum ?? "";
                            // `idt` is copied directly without a null fallback. Its handling
                            // depends on the declared types in the JSON model.
                            b2bInv.InvoiceDate = b2binv.idt;
                            b2bInv.InvoiceValue = b2binv?.val ?? 0;
                            b2bInv.POS = b2binv?.pos ?? "";
                            b2bInv.ReverseCharge = b2binv?.rchrg ?? "";
                            b2bInv.InvoiceType = b2binv?.inv_typ ?? "";
                            b2bInv.CounterPartyFlag = b2binv?.cfs ?? "";
                            b2bInv.OriginalPeriod = b2binv?.opd ?? "";
                            b2bInv.Gstr3BFilingStatus = b2b?.cfs3b ?? "";
                            b2bInv.DateOfCancellationOfSupplier = b2b?.dtcancel ?? "";
                            b2bInv.DateOfFilingGstr1Or5OfSupplier = b2b?.fldtr1 ?? "";
                            b2bInv.FilingPeriodOfGstr1Or5OfSupplier = b2b?.flprdr1 ?? "";
                            b2bInv.ReturnPeriodInWhichOriginalInvoiceIsVisible = b2binv?.aspd ?? "";
                            b2bInv.AmendmentType = b2binv?.atyp ?? "";
                            b2bInvs.Add(b2bInv);
                        }
                        else
                        {
                            // Each item becomes its own model row, and the invoice header fields
                            // are copied onto every one of them.
                            foreach (var b2bitm in b2binv.itms)
                            {
                                Gstr2.B2BInv b2bInv = new Gstr2.B2BInv();
                                b2bInv.CTIN = b2b?.ctin ?? "";
                                b2bInv.CounterPartyFilingStatus = b2b?.cfs ?? "";
                                b2bInv.ActionFlag = b2binv?.flag ?? "";
                                b2bInv.CheckSum = b2binv?.chksum ?? "";
                                b2bInv.UploadedBy = b2binv?.updby ?? "";
                                b2bInv.InvoiceNum = b2binv?.inum ?? "";
                                b2bInv.InvoiceDate = b2binv.idt;
                                b2bInv.InvoiceValue = b2binv?.val ?? 0;
                                b2bInv.POS = b2binv?.pos ?? "";
                                b2bInv.ReverseCharge = b2binv?.rchrg ?? "";
                                b2bInv.InvoiceType = b2binv?.inv_typ ?? "";
                                b2bInv.CounterPartyFlag = b2binv?.cflag ?? "";
                                b2bInv.OriginalPeriod = b2binv?.opd ?? "";
                                b2bInv.DifferentialPercentage = b2binv?.diff_percent ?? 0;
                                b2bInv.InvoiceSourceType = b2binv?.srctyp ?? "";
                                b2bInv.IRN = b2binv?.irn ?? "";
                                // `IrnGenDate` is assigned only when the JSON date is not
                                // `DateTime.MinValue`. An absent or unparsed date therefore leaves
                                // the model's own default in place.
                                if (b2binv.irngendate != default(DateTime))
                                {
                                    b2bInv.IrnGenDate = b2binv.irngendate;
                                }
                                // The JSON item number is taken as LineNo, or 0 when it is
                                // missing. This is the same 0 that the Assign methods treat as "no
                                // number".
                                b2bInv.LineNo = b2bitm?.num ?? 0;
                                // With no item detail, rate and tax amounts stay at the `B2BInv`
                                // defaults instead of being set to 0 explicitly.
                                if (b2bitm.itm_det != null)
                                {
                                    b2bInv.Rate = b2bitm.itm_det?.rt ?? 0;
                                    b2bInv.TaxableValue = b2bitm.itm_det?.txval ?? 0;
                                    b2bInv.IGSTAmt = b2bitm.itm_det?.iamt ?? 0;
                                    b2bInv.CGSTAmt = b2bitm.itm_det?.camt ?? 0;
                                    b2bInv.SGSTAmt = b2bitm.itm_det?.samt ?? 0;
                                    b2bInv.InvCessAmt = b2bitm.itm_det?.csamt ?? 0;
                                }
                                // ITC figures are copied only when the item has an `itc` block.
                                // Otherwise the TotalITCAvailable fields and `ITCEligibilityType`
                                // keep their defaults.
                                if (b2bitm.itc != null)
                                {
                                    b2bInv.TotalITCAvailableCess = b2bitm.itc?.tx_cs ?? 0;
                                    b2bInv.TotalITCAvailableCGST = b2bitm.itc?.tx_c ?? 0;
                                    b2bInv.TotalITCAvailableSGST = b2bitm.itc?.tx_s ?? 0;
                                    b2bInv.TotalITCAvailableIGST = b2bitm.itc?.tx_i ?? 0;
                                    b2bInv.ITCEligibilityType = b2bitm.itc?.elg ?? "";
                                }
                                b2bInv.Gstr3BFilingStatus = b2b?.cfs3b ?? "";
                                b2bInv.DateOfCancellationOfSupplier = b2b?.dtcancel ?? "";
                                b2bInv.DateOfFilingGstr1Or5OfSupplier = b2b?.fldtr1 ?? "";
                                b2bInv.FilingPeriodOfGstr1Or5OfSupplier = b2b?.flprdr1 ?? "";
                                b2bInv.ReturnPeriodInWhichOriginalInvoiceIsVisible = b2binv?.aspd ?? "";
                                b2bInv.AmendmentType = b2binv?.atyp ?? "";
                                b2bInvs.Add(b2bInv);
                            }
                        }
                        // The count goes up once per invoice, whichever branch ran. For example,
                        // two invoices, one with three items and one with no item list, give four
                        // rows and a return value of 2.
                        p++;
                    }
                }
            }
            // The whole collection is swapped in at once, rather than adding rows to the existing
            // one.
            gstr2.B2BInvs = b2bInvs;
            return p;
        }
        //----------------------------------------------------------------------------
        /// <summary>
        /// Already available Model will be updated with Json Model data
        /// </summary>
        public static int ExtractB2BAFromJSon(Gstr2Json jGSTR2, Gstr2 gstr2)
        {
            // As in B2B extraction, `p` counts invoices, and `B2BAInvs` is always replaced,
            // becoming empty when `b2ba` has none.
            int p = 0;
            ObservableCollection<Gstr2.B2BAInv> b2baInvs = new ObservableCollection<Gstr2.B2BAInv>();
            if (jGSTR2.b2ba?.Count > 0)
            {
                foreach (var b2ba in jGSTR2.b2ba)
                {
                    foreach (var b2bainv in b2ba.inv)
                    {
                        // An amended invoice without items still becomes one header-only row.
                        if (b2bainv.itms == null)
                        {
                            Gstr2.B2BAInv b2baInv = new Gstr2.B2BAInv();
                            b2baInv.CTIN = b2ba?.ctin ?? "";
                            b2baInv.CounterPartyFilingStatus = b2ba?.cfs ?? "";
                            b2baInv.CheckSum = b2bainv?.chksum ?? "";
                            b2baInv.InvoiceNum = b2bainv?.inum ?? "";
                            b2baInv.InvoiceDate = b2bainv.idt;
                            b2baInv.OriginalInvoiceNum = b2bainv?.oinum ?? "";
                            // The original invoice number and date are carried onto each row so
                            // the amendment can be related to the invoice it changes.
                            b2baInv.OriginalInvoiceDate = b2bainv.oidt;
                            b2baInv.InvoiceValue = b2bainv?.val ?? 0;
                            b2baInv.POS = b2bainv?.pos ?? "";
                            b2baInv.ReverseCharge = b2bainv?.rchrg ?? "";
                            b2baInv.InvoiceType = b2bainv?.inv_typ ?? "";
                            // In the header-only case `CounterPartyFlag` is set to an empty
                            // string; the item branch does not set it.
                            b2baInv.CounterPartyFlag = "";
                            b2baInv.Gstr3BFilingStatus = b2ba?.cfs3b ?? "";
                            b2baInv.DateOfCancellationOfSupplier = b2ba?.dtcancel ?? "";
                            b2baInv.DateOfFilingGstr1Or5OfSupplier = b2ba?.fldtr1 ?? "";
                            b2baInv.FilingPeriodOfGstr1Or5OfSupplier = b2ba?.flprdr1 ?? "";
                            b2baInv.ReturnPeriodInWhichOriginalInvoiceIsVisible = b2bainv?.aspd ?? "";
                            b2baInv.AmendmentType = b2bainv?.atyp ?? "";
                            b2baInvs.Add(b2baInv);
                        }
                        else
                        {
                            // One row per amended item, each repeating the invoice and supplier
                            // fields.
                            foreach (var b2baitm in b2bainv.itms)
                            {
                                Gstr2.B2BAInv b2baInv = new Gstr2.B2BAInv();
                                b2baInv.CTIN = b2ba?.ctin ?? "";
                                b2baInv.CounterPartyFilingStatus = b2ba?.cfs ?? "";
                                b2baInv.CheckSum = b2bainv?.chksum ?? "";
                                b2baInv.InvoiceNum = b2bainv?.inum ?? "";
                                b2baInv.InvoiceDate = b2bainv.idt;
                                b2baInv.OriginalInvoiceNum = b2bainv?.oinum ?? "";
                                b2baInv.OriginalInvoiceDate = b2bainv.oidt;
                                b2baInv.InvoiceValue = b2bainv?.val ?? 0;
                                b2baInv.POS = b2bainv?.pos ?? "";
                                b2baInv.ReverseCharge = b2bainv?.rchrg ?? "";
                                b2baInv.InvoiceType = b2bainv?.inv_typ ?? "";
                                b2baInv.DifferentialPercentage = b2bainv?.diff_percent ?? 0;
                                // A missing item number becomes LineNo 0.
                                b2baInv.LineNo = b2baitm?.num ?? 0;
                                // Tax fields are set only when item detail exists. This method
                                // reads no ITC block, so the ITC fields are never set here.
                                if (b2baitm.itm_det != null)
                                {
                                    b2baInv.Rate = b2baitm.itm_det?.rt ?? 0;
                                    b2baInv.TaxableValue = b2baitm.itm_det?.txval ?? 0;
                                    b2baInv.IGSTAmt = b2baitm.itm_det?.iamt ?? 0;
                                    b2baInv.CGSTAmt = b2baitm.itm_det?.camt ?? 0;
                                    b2baInv.SGSTAmt = b2baitm.itm_det?.samt ?? 0;
                                    b2baInv.InvCessAmt = b2baitm.itm_det?.csamt ?? 0;
                                }
                                b2baInv.Gstr3BFilingStatus = b2ba?.cfs3b ?? "";
                                b2baInv.DateOfCancellationOfSupplier = b2ba?.dtcancel ?? "";
                                b2baInv.DateOfFilingGstr1Or5OfSupplier = b2ba?.fldtr1 ?? "";
                                b2baInv.FilingPeriodOfGstr1Or5OfSupplier = b2ba?.flprdr1 ?? "";
                                b2baInv.ReturnPeriodInWhichOriginalInvoiceIsVisible = b2bainv?.aspd ?? "";
                                b2baInv.AmendmentType = b2bainv?.atyp ?? "";
                                b2baInvs.Add(b2baInv);
                            }
                        }
                        // One increment per amended invoice, regardless of how many rows it
                        // produced.
                        p++;
                    }
                }
            }
            // The flattened rows replace any earlier `B2BAInvs` content.
            gstr2.B2BAInvs = b2baInvs;
            return p;
        }
    }
}
