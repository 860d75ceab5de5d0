/*
 * Flattens the cdnur, itc_rvsl, isd, ecom and ecoma sections of a parsed Gstr2Json into the flat
 * row collections held by a Gstr2 object. Each method builds a fresh ObservableCollection. It
 * copies parent-level fields (note, supplier or invoice header) onto every row it emits and, where
 * line items exist, adds one row per item carrying that item's rate, amounts and ITC figures. It
 * then replaces a single collection property on the target and returns a count of source entries.
 * The methods share no state and each writes a different property, so they can be called in any
 * order. Most absent strings become "" and absent numbers 0, so the rows rarely carry nulls for
 * those fields.
 */
using System.Collections.ObjectModel;
using EvviTo.JsonModels;

namespace EvviTo.Core
{
    public static partial class GSTR2Tools
    {
        /// <summary>
        /// Fills gstr2.CreditDebitsUnregister from jGSTR2.cdnur and returns the number of notes
        /// read, not the number of rows produced.
        /// </summary>
        public static int ExtractCDNURFromJSon(Gstr2Json jGSTR2, Gstr2 gstr2)
        {
            // Incremented once per note at the end of the outer loop, whatever number of item rows
            // that note yields.
            int JsonInvoiceCount = 0;
            ObservableCollection<Gstr2.CDNur> CreditDebitInvoices = new ObservableCollection<Gstr2.CDNur>();
            // A null list makes the ?. comparison null > 0, which is false, so both null and empty
            // sections skip the loop and store an empty collection.
            if (jGSTR2.cdnur?.Count > 0)
            {
                foreach (Gstr2Json.Cdnur cd in jGSTR2.cdnur)
                {
                    // A note with no item list still becomes exactly one row, carrying only header
                    // fields, so it is not dropped from the output; its line number, rate and
                    // amounts keep the CDNur defaults.
                    if (cd.itms == null)
                    {
                        Gstr2.CDNur CDUR = new Gstr2.CDNur();
                        CDUR.ActionFlag = cd?.flag ?? "";
                        CDUR.CheckSum = cd?.chksum ?? "";
                        CDUR.RTIN = cd?.rtin ?? "";
                        CDUR.NoteType = cd?.ntty ?? "";
                        CDUR.NoteNum = cd?.nt_num ?? "";
                        CDUR.InvoiceType = cd?.inv_typ ?? "";
                        CDUR.NoteDate = cd.nt_dt;
                        CDUR.Reason = cd?.rsn ?? "";
                        CDUR.PreGSTRegime = cd?.p_gst ?? "";
                        CDUR.InvoiceNum = cd?.inum ?? "";
                        CDUR.InvoiceDate = cd.idt;
                        CDUR.NoteValue = cd.val;
                        CreditDebitInvoices.Add(CDUR);
                    }
                    else
                    {
                        // Flattening step: every item becomes its own row with the note header
                        // repeated. For example, a note with items numbered 1 and 2 gives two rows
                        // sharing NoteNum and NoteValue but differing in LineNo and amounts.
                        foreach (Gstr2Json.Cdnur.Itm8 itm in cd.itms)
                        {
                            Gstr2.CDNur CDUR = new Gstr2.CDNur();
                            CDUR.ActionFlag = cd?.flag ?? "";
                            CDUR.CheckSum = cd?.chksum ?? "";
                            CDUR.RTIN = cd?.rtin ?? "";
                            CDUR.NoteType = cd?.ntty ?? "";
                            CDUR.NoteNum = cd?.nt_num ?? "";
                            CDUR.InvoiceType = cd?.inv_typ ?? "";
                            CDUR.NoteDate = cd.nt_dt;
                            CDUR.Reason = cd?.rsn ?? "";
                            CDUR.PreGSTRegime = cd?.p_gst ?? "";
                            CDUR.InvoiceNum = cd?.inum ?? "";
                            CDUR.InvoiceDate = cd.idt;
                            CDUR.NoteValue = cd.val;
                            // Rate is read before the itm_det null check; the ?. chain gives 0
                            // when itm_det is absent, so every item row has a rate.
                            CDUR.LineNo = itm?.num ?? 0;
                            CDUR.Rate = itm.itm_det?.rt ?? 0;
                            // Taxable value and the IGST, CGST, SGST and cess amounts are only
                            // assigned when itm_det exists; otherwise they keep the CDNur defaults
                            // rather than being forced to 0.
                            if (itm.itm_det != null)
                            {
                                CDUR.TaxableValue = itm?.itm_det?.txval ?? 0;
                                CDUR.IGSTAmt = itm?.itm_det?.iamt ?? 0;
                                CDUR.CGSTAmt = itm?.itm_det?.camt ?? 0;
                                CDUR.SGSTAmt = itm?.itm_det?.samt ?? 0;
                                CDUR.InvCessAmt = itm?.itm_det?.csamt ?? 0;
                            }
                            // The ITC block is independent of itm_det, so a row can have amounts
                            // without ITC totals, or the reverse.
                            if (itm.itc != null)
                            {
                                CDUR.TotalITCAvailableCess = itm?.itc?.tx_cs ?? 0;
                                CDUR.TotalITCAvailableIGST = itm?.itc?.tx_i ?? 0;
                                CDUR.TotalITCAvailableCGST = itm?.itc?.tx_c ?? 0;
                                CDUR.TotalITCAvailableSGST = itm?.itc?.tx_s ?? 0;
                                CDUR.ITCEligibilityType = itm?.itc?.elg ?? "";
                            }
                            CreditDebitInvoices.Add(CDUR);
                        }
                    }
                    // Counting here, after the if/else, gives one count per note. A section
                    // holding one itemless note and one note with three items yields 4 rows but
                    // returns 2.
                    JsonInvoiceCount++;
                }
            }
            // The property is always overwritten, even with an empty collection, so any earlier
            // contents are discarded.
            gstr2.CreditDebitsUnregister = CreditDebitInvoices;
            return JsonInvoiceCount;
        }

        /// <summary>
        /// Maps each itc_rvsl entry to one ITCReversal row in gstr2.ItcReversal and returns the
        /// entry count, which here equals the row count.
        /// </summary>
        public static int ExtractITCReversalFromJSon(Gstr2Json jGSTR2, Gstr2 gstr2)
        {
            int JsonInvoiceCount = 0;
            ObservableCollection<Gstr2.ITCReversal> ITCReversalInvoices = new ObservableCollection<Gstr2.ITCReversal>();
            if (jGSTR2.itc_rvsl?.Count > 0)
            {
                foreach (Gstr2Json.ItcRvsl itcRvsl in jGSTR2.itc_rvsl)
                {
                    // Unlike the other sections, there are no line items: one JSON entry always
                    // gives exactly one row.
                    Gstr2.ITCReversal itcReversalInv = new Gstr2.ITCReversal();

                    // Flag and checksum are copied without a "" fallback, so a missing value stays
                    // null on the row.
                    itcReversalInv.ActionFlag = itcRvsl.flag;
                    itcReversalInv.CheckSum = itcRvsl.chksum;

                    // Each rule block in the JSON maps to a group of four properties (CGST, IGST,
                    // SGST, cess) whose names do not mirror the JSON keys. Check the pairing here
                    // before renaming either side. A missing block leaves its four properties at
                    // their defaults.
                    if (itcRvsl.rule2_2 != null)
                    {
                        itcReversalInv.Rule372CGSTAmt = itcRvsl.rule2_2?.camt ?? 0;
                        itcReversalInv.Rule372IGSTAmt = itcRvsl.rule2_2?.iamt ?? 0;
                        itcReversalInv.Rule372SGSTAmt = itcRvsl.rule2_2?.samt ?? 0;
                        itcReversalInv.Rule372InvCessAmt = itcRvsl.rule2_2?.csamt ?? 0;
                    }

                    if (itcRvsl.rule7_1_m != null)
                    {
                        itcReversalInv.Rule421mCGSTAmt = itcRvsl.rule7_1_m?.camt ?? 0;
                        itcReversalInv.Rule421mIGSTAmt = itcRvsl.rule7_1_m?.iamt ?? 0;
                        itcReversalInv.Rule421mSGSTAmt = itcRvsl.rule7_1_m?.samt ?? 0;
                        itcReversalInv.Rule421mInvCessAmt = itcRvsl.rule7_1_m?.csamt ?? 0;
                    }

                    if (itcRvsl.rule8_1_h != null)
                    {
                        itcReversalInv.Rule431hCGSTAmt = itcRvsl.rule8_1_h?.camt ?? 0;
                        itcReversalInv.Rule431hIGSTAmt = itcRvsl.rule8_1_h?.iamt ?? 0;
                        itcReversalInv.Rule431hSGSTAmt = itcRvsl.rule8_1_h?.samt ?? 0;
                        itcReversalInv.Rule431hInvCessAmt = itcRvsl.rule8_1_h?.csamt ?? 0;
                    }

                    if (itcRvsl.rule7_2_a != null)
                    {
                        itcReversalInv.Rule422aCGSTAmt = itcRvsl.rule7_2_a?.camt ?? 0;
                        itcReversalInv.Rule422aIGSTAmt = itcRvsl.rule7_2_a?.iamt ?? 0;
                        itcReversalInv.Rule422aSGSTAmt = itcRvsl.rule7_2_a?.samt ?? 0;
                        itcReversalInv.Rule422aInvCessAmt = itcRvsl.rule7_2_a?.csamt ?? 0;
                    }

                    if (itcRvsl.rule7_2_b != null)
                    {
                        itcReversalInv.Rule422bCGSTAmt = itcRvsl.rule7_2_b?.camt ?? 0;
                        itcReversalInv.Rule422bIGSTAmt = itcRvsl.rule7_2_b?.iamt ?? 0;
                        itcReversalInv.Rule422bSGSTAmt = itcRvsl.rule7_2_b?.samt ?? 0;
                        itcReversalInv.Rule422bInvCessAmt = itcRvsl.rule7_2_b?.csamt ?? 0;
                    }

                    if (itcRvsl.revitc != null)
                    {
                        itcReversalInv.RevItcCGSTAmt = itcRvsl.revitc?.camt ?? 0;
                        itcReversalInv.RevItcIGSTAmt = itcRvsl.revitc?.iamt ?? 0;
                        itcReversalInv.RevItcSGSTAmt = itcRvsl.revitc?.samt ?? 0;
                        itcReversalInv.RevItcInvCessAmt = itcRvsl.revitc?.csamt ?? 0;
                    }

                    if (itcRvsl.other != null)
                    {
                        itcReversalInv.OtherCGSTAmt = itcRvsl.other?.camt ?? 0;
                        itcReversalInv.OtherIGSTAmt = itcRvsl.other?.iamt ?? 0;
                        itcReversalInv.OtherSGSTAmt = itcRvsl.other?.samt ?? 0;
                        itcReversalInv.OtherInvCessAmt = itcRvsl.other?.csamt ?? 0;
                    }
                    // Row and count advance together, so the returned number always matches the
                    // collection size.
                    ITCReversalInvoices.Add(itcReversalInv);
                    JsonInvoiceCount++;
                }
            }
            // Replaces the target collection unconditionally, including with an empty one when
            // itc_rvsl is null or empty.
            gstr2.ItcReversal = ITCReversalInvoices;
            return JsonInvoiceCount;
        }


        /// <summary>
        /// Fills gstr2.IsdDetail from jGSTR2.isd, emitting one row per document in each entry's
        /// doclist, and returns the document count.
        /// </summary>
        public static int ExtractISDFromJSon(Gstr2Json jGSTR2, Gstr2 gstr2)
        {
            int JsonInvoiceCount = 0;
            ObservableCollection<Gstr2.IsdDtls> isdInvoices = new ObservableCollection<Gstr2.IsdDtls>();

            if (jGSTR2.isd?.Count > 0)
            {
                foreach (Gstr2Json.Isd isd in jGSTR2.isd)
                {
                    // Each isd entry is expected to carry a non-null doclist; the inner foreach
                    // dereferences it directly.
                    foreach (Gstr2Json.Isd.DocList docLst in isd.doclist)
                    {
                        Gstr2.IsdDtls isdListInvoice = new Gstr2.IsdDtls();
                        // The GSTIN and filing status come from the enclosing isd entry and are
                        // repeated on each of its document rows.
                        isdListInvoice.Gstin = isd?.ctin ?? "";
                        isdListInvoice.CounterPartyFilingStatus = isd?.cfs ?? "";
                        // ActionFlag is always set to empty here; no flag is read from the ISD
                        // JSON.
                        isdListInvoice.ActionFlag = "";
                        // The checksum is taken per document, not per isd entry, so rows of the
                        // same supplier can carry different checksums.
                        isdListInvoice.CheckSum = docLst?.chksum ?? "";
                        isdListInvoice.DocNum = docLst?.docnum ?? "";
                        isdListInvoice.DocDate = docLst.docdt;
                        isdListInvoice.DocType = docLst?.isd_docty ?? "";
                        isdListInvoice.ReturnPeriod = docLst?.aspd ?? "";
                        isdListInvoice.AmendmentType = docLst?.atyp ?? "";
                        isdListInvoice.EligibleForITC = docLst?.itc_elg ?? "";
                        isdListInvoice.IGSTAmt = docLst?.iamt ?? 0;
                        isdListInvoice.CGSTAmt = docLst?.camt ?? 0;
                        isdListInvoice.SGSTAmt = docLst?.samt ?? 0;
                        isdListInvoice.CessAmt = docLst?.cess ?? 0;
                        isdInvoices.Add(isdListInvoice);
                        // Counting inside the inner loop means the result is documents, not
                        // suppliers. Two isd entries with 3 and 2 documents return 5.
                        JsonInvoiceCount++;
                    }

                }
            }
            // Overwrites IsdDetail with the new collection even when it is empty.
            gstr2.IsdDetail = isdInvoices;
            return JsonInvoiceCount;
        }

        /// <summary>
        /// Fills gstr2.EcomInvs from jGSTR2.ecom. Rows are one per invoice item, or one per invoice
        /// without items. Returns the number of invoices across all ecom entries.
        /// </summary>
        public static int ExtractECOMFromJSon(Gstr2Json jGSTR2, Gstr2 gstr2)
        {
            int JsonInvoiceCount = 0;
            ObservableCollection<Gstr2.EcomDetails> ecomInvoices = new ObservableCollection<Gstr2.EcomDetails>();

            if (jGSTR2.ecom?.Count > 0)
            {
                foreach (Gstr2Json.ECOM ecom in jGSTR2.ecom)
                {
                    // Nesting is supplier entry, then invoice, then item. Supplier fields (ctin,
                    // cfs, cfs3b, cancellation and GSTR-1/5 filing details) are copied onto every
                    // row of that supplier.
                    foreach (Gstr2Json.ECOM.Inv invLst in ecom.inv)
                    {
                        // An invoice without an item list still yields one header-only row, so it
                        // appears in the output with line number, rate and amounts at their
                        // defaults.
                        if (invLst.itms == null)
                        {
                            Gstr2.EcomDetails aEcomDetails = new Gstr2.EcomDetails();
                            aEcomDetails.CTIN = ecom?.ctin ?? "";
                            aEcomDetails.CounterPartyFilingStatus = ecom?.cfs ?? "";
                            aEcomDetails.CheckSum = invLst?.chksum ?? "";
                            aEcomDetails.InvoiceNum = invLst?.inum ?? "";
                            aEcomDetails.InvoiceDate = invLst.idt;
                            aEcomDetails.InvoiceValue = invLst?.val ?? 0;
                            aEcomDetails.POS = invLst?.pos ?? "";
                            aEcomDetails.ReverseCharge = invLst?.rchrg ?? "";
                            aEcomDetails.InvoiceType = invLst?.inv_typ ?? "";
                            // CounterPartyFlag is filled from the same cfs value as
                            // CounterPartyFilingStatus. Only this itemless branch assigns it; item
                            // rows leave it at the EcomDetails default.
                            aEcomDetails.CounterPartyFlag = ecom?.cfs ?? "";
                            aEcomDetails.Gstr3BFilingStatus = ecom?.cfs3b ?? "";
                            aEcomDetails.DateOfCancellationOfSupplier = ecom?.dtcancel ?? "";
                            aEcomDetails.DateOfFilingGstr1Or5OfSupplier = ecom?.fldtr1 ?? "";
                            aEcomDetails.FilingPeriodOfGstr1Or5OfSupplier = ecom?.flprdr1 ?? "";
                            aEcomDetails.ReturnPeriodInWhichOriginalInvoiceIsVisible = invLst?.aspd ?? "";
                            aEcomDetails.AmendmentType = invLst?.atyp ?? "";
                            ecomInvoices.Add(aEcomDetails);
                        }
                        else
                        {
                            // Each item becomes a separate row repeating the invoice and supplier
                            // header. An invoice with items 1, 2 and 3 produces three rows with
                            // the same InvoiceNum and InvoiceValue.
                            foreach (Gstr2Json.ECOM.Inv.Itm itmLst in invLst.itms)
                            {
                                Gstr2.EcomDetails aEcomDetails = new Gstr2.EcomDetails();
                                aEcomDetails.CTIN = ecom?.ctin ?? "";
                                aEcomDetails.CounterPartyFilingStatus = ecom?.cfs ?? "";
                                aEcomDetails.CheckSum = invLst?.chksum ?? "";
                                aEcomDetails.InvoiceNum = invLst?.inum ?? "";
                                aEcomDetails.InvoiceDate = invLst.idt;
                                aEcomDetails.InvoiceValue = invLst?.val ?? 0;
                                aEcomDetails.POS = invLst?.pos ?? "";
                                aEcomDetails.ReverseCharge = invLst?.rchrg ?? "";
                                aEcomDetails.InvoiceType = invLst?.inv_typ ?? "";
                                // LineNo comes from the item's num, falling back to 0 when num is
                                // absent.
                                aEcomDetails.LineNo = itmLst?.num ?? 0;
                                // Unlike the CDNUR path, Rate is inside this check, so an item
                                // without itm_det keeps the default rate as well as default
                                // amounts.
                                if (itmLst.itm_det != null)
                                {
                                    aEcomDetails.Rate = itmLst.itm_det?.rt ?? 0;
                                    aEcomDetails.TaxableValue = itmLst.itm_det?.txval ?? 0;

                                    aEcomDetails.IGSTAmt = itmLst.itm_det?.iamt ?? 0;
                                    aEcomDetails.CGSTAmt = itmLst.itm_det?.camt ?? 0;
                                    aEcomDetails.SGSTAmt = itmLst.itm_det?.samt ?? 0;
                                    aEcomDetails.InvCessAmt = itmLst.itm_det?.csamt ?? 0;
                                }

                                // These supplier and amendment fields are set after the item
                                // fields, but the order has no effect since each assigns a
                                // distinct property.
                                aEcomDetails.Gstr3BFilingStatus = ecom?.cfs3b ?? "";
                                aEcomDetails.DateOfCancellationOfSupplier = ecom?.dtcancel ?? "";
                                aEcomDetails.DateOfFilingGstr1Or5OfSupplier = ecom?.fldtr1 ?? "";
                                aEcomDetails.FilingPeriodOfGstr1Or5OfSupplier = ecom?.flprdr1 ?? "";
                                aEcomDetails.ReturnPeriodInWhichOriginalInvoiceIsVisible = invLst?.aspd ?? "";
                                aEcomDetails.AmendmentType = invLst?.atyp ?? "";
                                ecomInvoices.Add(aEcomDetails);
                            }
                        }
                        // One increment per invoice, after either branch. A supplier with two
                        // invoices of 2 items each gives 4 rows and adds 2 to the count.
                        JsonInvoiceCount++;
                    }

                }
            }
            // Always replaces EcomInvs, so a missing ecom section clears any previous rows.
            gstr2.EcomInvs = ecomInvoices;
            return JsonInvoiceCount;
        }

        /// <summary>
        /// Same flattening as the ecom path, applied to jGSTR2.ecoma into gstr2.EcomaInvs, with the
        /// original invoice number and date carried on each row. Returns the invoice count.
        /// </summary>
        public static int ExtractECOMAFromJSon(Gstr2Json jGSTR2, Gstr2 gstr2)
        {
            int JsonInvoiceCount = 0;
            ObservableCollection<Gstr2.EcomaDetails> ecomaInvoices = new ObservableCollection<Gstr2.EcomaDetails>();

            if (jGSTR2.ecoma?.Count > 0)
            {
                foreach (Gstr2Json.ECOMA ecoma in jGSTR2.ecoma)
                {
                    foreach (Gstr2Json.ECOMA.Inv invLst in ecoma.inv)
                    {
                        if (invLst.itms == null)
                        {
                            Gstr2.EcomaDetails aEcomaDetails = new Gstr2.EcomaDetails();
                            aEcomaDetails.CTIN = ecoma?.ctin ?? "";
                            aEcomaDetails.CounterPartyFilingStatus = ecoma?.cfs ?? "";
                            aEcomaDetails.CheckSum = invLst?.chksum ?? "";
                            aEcomaDetails.InvoiceNum = invLst?.inum ?? "";
                            aEcomaDetails.InvoiceDate = invLst.idt;
                            // Original invoice number and date are copied alongside the current
                            // ones, so each amended row can be matched to the invoice it replaces.
                            aEcomaDetails.OriginalInvoiceNum = invLst?.oinum ?? "";
                            aEcomaDetails.OriginalInvoiceDate = invLst.oidt;
                            aEcomaDetails.InvoiceValue = invLst?.val ?? 0;
                            aEcomaDetails.POS = invLst?.pos ?? "";
                            aEcomaDetails.ReverseCharge = invLst?.rchrg ?? "";
                            aEcomaDetails.InvoiceType = invLst?.inv_typ ?? "";
                            // CounterPartyFlag is set to empty for itemless amended invoices
                            // instead of being read from cfs as in the ecom path; item rows leave
                            // it unassigned.
                            aEcomaDetails.CounterPartyFlag = "";
                            aEcomaDetails.Gstr3BFilingStatus = ecoma?.cfs3b ?? "";
                            aEcomaDetails.DateOfCancellationOfSupplier = ecoma?.dtcancel ?? "";
                            aEcomaDetails.DateOfFilingGstr1Or5OfSupplier = ecoma?.fldtr1 ?? "";
                            aEcomaDetails.FilingPeriodOfGstr1Or5OfSupplier = ecoma?.flprdr1 ?? "";
                            aEcomaDetails.ReturnPeriodInWhichOriginalInvoiceIsVisible = invLst?.aspd ?? "";
                            aEcomaDetails.AmendmentType = invLst?.atyp ?? "";
                            ecomaInvoices.Add(aEcomaDetails);
                        }
                        else
                        {
                            // One row per item, repeating the supplier, amended-invoice and
                            // original-invoice fields on each.
                            foreach (Gstr2Json.ECOMA.Inv.Itm itmLst in invLst.itms)
                            {
                                Gstr2.EcomaDetails aEcomaDetails = new Gstr2.EcomaDetails();
                                aEcomaDetails.CTIN = ecoma?.ctin ?? "";
                                aEcomaDetails.CounterPartyFilingStatus = ecoma?.cfs ?? "";
                                aEcomaDetails.CheckSum = invLst?.chksum ?? "";
                                aEcomaDetails.InvoiceNum = invLst?.inum ?? "";
                                aEcomaDetails.InvoiceDate = invLst?.idt;
                                aEcomaDetails.OriginalInvoiceNum = invLst?.oinum ?? "";
                                aEcomaDetails.OriginalInvoiceDate = invLst?.oidt;
                                aEcomaDetails.InvoiceValue = invLst?.val ?? 0;
                                aEcomaDetails.POS = invLst?.pos ?? "";
                                aEcomaDetails.ReverseCharge = invLst?.rchrg ?? "";
                                aEcomaDetails.InvoiceType = invLst?.inv_typ ?? "";
                                aEcomaDetails.LineNo = itmLst?.num ?? 0;
                                // Rate, taxable value and tax amounts are only set when itm_det
                                // exists; otherwise they keep the EcomaDetails defaults.
                                if (itmLst.itm_det != null)
                                {
                                    aEcomaDetails.Rate = itmLst.itm_det?.rt ?? 0;
                                    aEcomaDetails.TaxableValue = itmLst.itm_det?.txval ?? 0;

                                    aEcomaDetails.IGSTAmt = itmLst.itm_det?.iamt ?? 0;
                                    aEcomaDetails.CGSTAmt = itmLst.itm_det?.camt ?? 0;
                                    aEcomaDetails.SGSTAmt = itmLst.itm_det?.samt ?? 0;
                                    aEcomaDetails.InvCessAmt = itmLst.itm_det?.csamt ?? 0;
                                }

                                aEcomaDetails.Gstr3BFilingStatus = ecoma?.cfs3b ?? "";
                                aEcomaDetails.DateOfCancellationOfSupplier = ecoma?.dtcancel ?? "";
                                aEcomaDetails.DateOfFilingGstr1Or5OfSupplier = ecoma?.fldtr1 ?? "";
                                aEcomaDetails.FilingPeriodOfGstr1Or5OfSupplier = ecoma?.flprdr1 ?? "";
                                aEcomaDetails.ReturnPeriodInWhichOriginalInvoiceIsVisible = invLst?.aspd ?? "";
                                aEcomaDetails.AmendmentType = invLst?.atyp ?? "";
                                ecomaInvoices.Add(aEcomaDetails);
                            }
                        }
                        // Counts amended invoices, not items or supplier entries, matching the
                        // ecom method's counting rule.
                        JsonInvoiceCount++;
                    }

                }
            }
            // The target property is replaced unconditionally, empty or not.
            gstr2.EcomaInvs = ecomaInvoices;
            return JsonInvoiceCount;
        }
    }
}
