/*
 * Copies two kinds of data into collections on a GSTR3B object. The first is the rejected invoices
 * and notes whose liability is added back, taken from an IMS response model. The second is the
 * past-period liability breakup rows from a GSTR3B JSON model. Each JSON record becomes one new
 * detail object stamped with the return's Gstr3BId, with missing amounts defaulting to 0 and
 * missing text to an empty string. The IMS method appends to existing collections and creates only
 * those that are null, while the breakup method replaces its collection on each call. The two
 * methods share nothing except the GSTR3B passed in.
 */
using System;
using System.Linq;

namespace EvviTo.Core
{
    public partial class GSTR3BTools
    {
        /// <summary>
        /// To Extract the rejected invoices and notes whose liability is added back from IMS response
        /// </summary>
        public static void ExtractIMSAddedBackLiabilityDetails(JsonModels.IMSSupplierViewRejInvAddBackLiabJson jIMS, GSTR3B gstr3b)
        {
            // When the whole add-back section is null, the return is left untouched. Otherwise the
            // four sections below are handled independently: a null section is skipped and its
            // collection stays as it was, even if that is null.
            if (jIMS.rejInvAddBackLiab != null)
            {
                if (jIMS.rejInvAddBackLiab.b2ba != null)
                {
                    // The collection is created only when absent. Rows from an earlier call are
                    // kept and new rows are appended after them, so running this twice on the same
                    // response adds every record twice.
                    if (gstr3b.SupB2BARejectedInvs == null)
                    {
                        gstr3b.SupB2BARejectedInvs = new System.Collections.ObjectModel.ObservableCollection<GSTR3B.B2BARejInv>();
                    }

                    foreach (var r in jIMS.rejInvAddBackLiab.b2ba)
                    {
                        GSTR3B.B2BARejInv det = new GSTR3B.B2BARejInv();
                        // Each nullable amount collapses to 0 and each text field to "". For
                        // example, a record with no csamt stores Cess as 0, which cannot then be
                        // told apart from a real zero.
                        det.Cess = r?.csamt ?? 0;
                        det.Cgst = r?.camt ?? 0;
                        det.Ctin = r?.ctin ?? "";
                        det.FormType = r?.form ?? "";
                        det.Gstr3BId = gstr3b.Gstr3BId;
                        det.Igst = r?.iamt ?? 0;
                        // DateTime.MinValue is what the date holds when the JSON gave none. In
                        // that case InvoiceDate is not assigned at all and keeps the new object's
                        // default, rather than receiving MinValue.
                        if (r.idt != DateTime.MinValue)
                        {
                            det.InvoiceDate = r.idt;
                        }

                        det.InvoiceNo = r?.inum ?? "";
                        det.InvoiceType = r?.inv_typ ?? "";
                        if (r.oidt != DateTime.MinValue)
                        {
                            det.OrgInvoiceDate = r?.oidt;
                        }

                        det.OrgInvoiceNo = r?.oinum ?? "";
                        det.Remarks = r?.remarks ?? "";
                        det.Sgst = r?.samt ?? 0;
                        det.SupplyPeriod = r?.supPrd ?? "";
                        det.TaxableValue = r?.txval ?? 0;
                        det.TradeName = r?.tradenm ?? "";

                        // Rows are added in the order of the JSON array, with no de-duplication by
                        // invoice number or counterparty.
                        gstr3b.SupB2BARejectedInvs.Add(det);
                    }
                }

                if (jIMS.rejInvAddBackLiab.cdnr != null)
                {
                    if (gstr3b.SupCDNRRejected == null)
                    {
                        gstr3b.SupCDNRRejected = new System.Collections.ObjectModel.ObservableCollection<GSTR3B.CDNRRejDetail>();
                    }

                    // Mapped like b2ba, except that note number, note date, note type and
                    // InvoiceValue (from val) take the place of the invoice fields. There are no
                    // original-document fields here.
                    foreach (var r in jIMS.rejInvAddBackLiab.cdnr)
                    {
                        GSTR3B.CDNRRejDetail det = new GSTR3B.CDNRRejDetail();
                        det.Cess = r?.csamt ?? 0;
                        det.Cgst = r?.camt ?? 0;
                        det.Ctin = r?.ctin ?? "";
                        det.FormType = r?.form ?? "";
                        det.Gstr3BId = gstr3b.Gstr3BId;
                        det.Igst = r?.iamt ?? 0;
                        det.InvoiceType = r?.inv_typ ?? "";
                        det.InvoiceValue = r?.val ?? 0;
                        if (r.nt_dt != DateTime.MinValue)
                        {
                            det.NoteDate = r.nt_dt;
                        }

                        det.NoteNo = r?.nt_num ?? "";
                        det.NoteType = r?.ntty ?? "";
                        det.Remarks = r?.remarks ?? "";
                        det.Sgst = r?.samt ?? 0;
                        det.SupplyPeriod = r?.supPrd ?? "";
                        det.TaxableValue = r?.txval ?? 0;
                        det.TradeName = r?.tradenm ?? "";

                        gstr3b.SupCDNRRejected.Add(det);
                    }
                }

                if (jIMS.rejInvAddBackLiab.cdnra != null)
                {
                    if (gstr3b.SupCDNRARejected == null)
                    {
                        gstr3b.SupCDNRARejected = new System.Collections.ObjectModel.ObservableCollection<GSTR3B.CDNRARejDetail>();
                    }

                    // Amended notes map like cdnr, plus the original note number and date.
                    foreach (var r in jIMS.rejInvAddBackLiab.cdnra)
                    {
                        GSTR3B.CDNRARejDetail det = new GSTR3B.CDNRARejDetail();
                        det.Cess = r?.csamt ?? 0;
                        det.Cgst = r?.camt ?? 0;
                        det.Ctin = r?.ctin ?? "";
                        det.FormType = r?.form ?? "";
                        det.Gstr3BId = gstr3b.Gstr3BId;
                        det.Igst = r?.iamt ?? 0;
                        det.InvoiceType = r?.inv_typ ?? "";
                        det.InvoiceValue = r?.val ?? 0;
                        if (r.nt_dt != DateTime.MinValue)
                        {
                            det.NoteDate = r.nt_dt;
                        }

                        det.NoteNo = r?.nt_num ?? "";
                        det.NoteType = r?.ntty ?? "";
                        // The MinValue rule is checked separately for the original date, so a row
                        // can end up with NoteDate set and OrgNoteDate unset, or the reverse.
                        if (r.ont_dt != DateTime.MinValue)
                        {
                            det.OrgNoteDate = r.ont_dt;
                        }

                        det.OrgNoteNo = r?.ont_num ?? "";
                        det.Remarks = r?.remarks ?? "";
                        det.Sgst = r?.samt ?? 0;
                        det.SupplyPeriod = r?.supPrd ?? "";
                        det.TaxableValue = r?.txval ?? 0;
                        det.TradeName = r?.tradenm ?? "";

                        gstr3b.SupCDNRARejected.Add(det);
                    }
                }

                if (jIMS.rejInvAddBackLiab.ecoma != null)
                {
                    if (gstr3b.SupEcomaRejectedInvs == null)
                    {
                        gstr3b.SupEcomaRejectedInvs = new System.Collections.ObjectModel.ObservableCollection<GSTR3B.EcomaRejInv>();
                    }

                    // These rows carry no Ctin, InvoiceType or TradeName. Instead they copy the
                    // Rtin and Stin identifiers and their names.
                    foreach (var r in jIMS.rejInvAddBackLiab.ecoma)
                    {
                        GSTR3B.EcomaRejInv det = new GSTR3B.EcomaRejInv();
                        det.Cess = r?.csamt ?? 0;
                        det.Cgst = r?.camt ?? 0;
                        det.FormType = r?.form ?? "";
                        det.Gstr3BId = gstr3b.Gstr3BId;
                        det.Igst = r?.iamt ?? 0;
                        if (r.idt != DateTime.MinValue)
                        {
                            det.InvoiceDate = r.idt;
                        }

                        det.InvoiceNo = r?.inum ?? "";
                        if (r.oidt != DateTime.MinValue)
                        {
                            det.OrgInvoiceDate = r.oidt;
                        }

                        det.OrgInvoiceNo = r?.oinum ?? "";
                        det.Remarks = r?.remarks ?? "";
                        det.Rtin = r?.rtin ?? "";
                        det.RtinName = r?.rtinNam ?? "";
                        det.Sgst = r?.samt ?? 0;
                        det.Stin = r?.stin ?? "";
                        det.StinName = r?.stinNam ?? "";
                        det.SupplyPeriod = r?.supPrd ?? "";
                        det.TaxableValue = r?.txval ?? 0;

                        gstr3b.SupEcomaRejectedInvs.Add(det);
                    }
                }
            }
        }

        /// <summary>
        /// To Extract the Liability Breakup details from GSTR3B json
        /// </summary>
        public static void ExtractLiabilityBreakupFromJSon(JsonModels.GSTR3BJson jGSTR3b, GSTR3B gstr3b)
        {
            if (jGSTR3b.liab_breakup != null)
            {
                // A fresh collection is built on every call where liab_breakup is present, which
                // discards any rows from before. When liab_breakup is null, the existing
                // collection is left as is.
                gstr3b.Gstr3BPastLiabilityBreakupDetails = new System.Collections.ObjectModel.ObservableCollection<GSTR3B.Gstr3BPastLiabilityBreakup>();

                foreach (var r in jGSTR3b.liab_breakup)
                {
                    GSTR3B.Gstr3BPastLiabilityBreakup det = new GSTR3B.Gstr3BPastLiabilityBreakup();
                    det.Gstr3BId = gstr3b.Gstr3BId;
                    // The period is copied as-is, without the empty-string fallback used for text
                    // elsewhere in this class.
                    det.ReturnPeriod = r.ret_period;
                    // The chained null checks cover a missing liability object as well as missing
                    // amounts. A row carrying only ret_period therefore stores 0 for all four tax
                    // heads.
                    det.IGSTAmt = r?.liability?.iamt ?? 0;
                    det.CGSTAmt = r?.liability?.camt ?? 0;
                    det.SGSTAmt = r?.liability?.samt ?? 0;
                    det.CessAmt = r?.liability?.csamt ?? 0;
                    gstr3b.Gstr3BPastLiabilityBreakupDetails.Add(det);
                }
            }
        }
    }
}
