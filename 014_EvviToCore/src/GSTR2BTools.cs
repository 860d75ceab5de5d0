/*
 * Turns a parsed GSTR-2B statement into the Gstr2B model. The four public entry points differ only
 * in the three flags they pass to ExtractStatement. That method fills the header, then the ITC
 * summary collections through SummaryRows, the supplier-wise collections through CpRows, and the
 * document collections through InvoiceRows, IsdRows and BoeRows. Docs and IsdDocs flatten
 * suppliers and their documents into pairs, and CpOfDocuments totals those same documents where
 * the statement gives no supplier-wise summary. The row classes share no base type, so SetValues
 * writes each named value by reflection onto whichever row class is asked for, and every row
 * copies the Gstr2BId already on the target.
 */
using System.Xml.Serialization;

using System.ComponentModel.DataAnnotations;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using EvviTo.JsonModels;
using static EvviTo.JsonModels.GSTR2BJson.Data;
using static EvviTo.JsonModels.GSTR2BJson.Data.DocDataJson;

namespace EvviTo.Core
{
    /// <summary>
    /// Maps a downloaded GSTR-2B statement (GSTR2BJson) into the Gstr2B model: the header, the ITC
    /// summaries (rows laid out as the statement shows them), the supplier-wise summaries and one
    /// row per document item. The statement's layout changed over time, hence one extractor per
    /// period: before January 2023 credit notes are reversed under 4(B)(2); from January 2023 they
    /// are netted off in Table 4(A); from January 2024 e-commerce (ECO) documents are added; from
    /// October 2024 (IMS) the rejected documents and the ITC reversal documents are added.
    /// Every collection the statement carries is replaced; dates come as dd-MM-yyyy text.
    /// </summary>
    public class GSTR2BTools
    {
        /// <summary>
        /// All members are static, so an instance holds no state and need not be created to extract
        /// a statement.
        /// </summary>
        public GSTR2BTools()
        {
        }

        /// <summary>Statements of periods before January 2023.</summary>
        public static void ExtractSummaryFromJSon(GSTR2BJson jGSTR2B, Gstr2B gstr2B)
        {
            // With all three flags off, the Part B total row points to 4(B)(2), and no ECO or IMS
            // collection on the target is touched.
            ExtractStatement(jGSTR2B, gstr2B, false, false, false);
        }

        /// <summary>Statements from January 2023: Part B credit notes netted off in Table 4(A).</summary>
        public static void ExtractSummaryFromJSonJan2023Onwards(GSTR2BJson jGSTR2B, Gstr2B gstr2B)
        {
            ExtractStatement(jGSTR2B, gstr2B, true, false, false);
        }

        /// <summary>Statements from January 2024: ECO documents added.</summary>
        public static void ExtractSummaryFromJSonJan2024Onwards(GSTR2BJson jGSTR2B, Gstr2B gstr2B)
        {
            ExtractStatement(jGSTR2B, gstr2B, true, true, false);
        }

        /// <summary>Statements from October 2024: rejected documents and ITC reversal documents (IMS) added.</summary>
        public static void ExtractSummaryFromJSonOct2024Onwards(GSTR2BJson jGSTR2B, Gstr2B gstr2B)
        {
            ExtractStatement(jGSTR2B, gstr2B, true, true, true);
        }

        /// <summary>
        /// NetOffCreditNotes changes only the Part B rows of the ITC summaries. WithEco adds the
        /// two ECO summary rows and the ECO supplier and document collections. WithIms adds the
        /// rejected summary, the ITC reversal documents and the whole rejected section. A
        /// collection whose flag is off, or whose source node is null, keeps whatever the target
        /// already held.
        /// </summary>
        private static void ExtractStatement(GSTR2BJson jGSTR2B, Gstr2B gstr2B, bool NetOffCreditNotes, bool WithEco, bool WithIms)
        {
            // A null statement, data node or target returns at once and leaves the target
            // unchanged; past this check data and gstr2B are never null.
            var data = jGSTR2B?.data;
            if (data == null || gstr2B == null)
                return;

            // A missing checksum or version becomes an empty string, while the file count is
            // copied as it stands.
            gstr2B.Checksum = jGSTR2B.chksum ?? "";
            gstr2B.Version = data.version ?? "";
            gstr2B.FileCount = data.fc;
            // An absent or unreadable generation date becomes null through ToDate rather than
            // throwing.
            gstr2B.GenerationDate = ToDate(data.gendt);

            #region ITC summary
            // With no itcsumm node, all three ITC summary collections keep their earlier contents;
            // each one is replaced only when its own node is present.
            if (data.itcsumm != null)
            {
                if (data.itcsumm.itcavl != null)
                {
                    // Title rows from SummaryRows carry a null Tax, so r.Tax?. gives them null
                    // amounts, while every total and detail row carries a TaxJson and therefore
                    // real amounts.
                    gstr2B.ItcAvailableSummary = new ObservableCollection<Gstr2B.ItcAvailableSumry>(SummaryRows(data.itcsumm.itcavl, true, NetOffCreditNotes, WithEco)
                        .Select(r => new Gstr2B.ItcAvailableSumry { Gstr2BId = gstr2B.Gstr2BId, SrNo = r.SrNo, Heading = r.Heading, Gstr3BTable = r.Gstr3BTable, Igst = r.Tax?.igst, Cgst = r.Tax?.cgst, Sgst = r.Tax?.sgst, Cess = r.Tax?.cess, Advisory = r.Advisory }));
                }
                if (data.itcsumm.itcunavl != null)
                {
                    gstr2B.ItcUnAvailableSummary = new ObservableCollection<Gstr2B.ItcNotAvailableSumry>(SummaryRows(data.itcsumm.itcunavl, false, NetOffCreditNotes, WithEco)
                        .Select(r => new Gstr2B.ItcNotAvailableSumry { Gstr2BId = gstr2B.Gstr2BId, SrNo = r.SrNo, Heading = r.Heading, Gstr3BTable = r.Gstr3BTable, Igst = r.Tax?.igst, Cgst = r.Tax?.cgst, Sgst = r.Tax?.sgst, Cess = r.Tax?.cess, Advisory = r.Advisory }));
                }
                // Rejected ITC goes through SummaryRows with Available false, so its rows carry
                // the not-available wording and the 4(D)(2) table references.
                if (WithIms && data.itcsumm.itcrej != null)
                {
                    gstr2B.ItcRejectedSummary = new ObservableCollection<Gstr2B.ItcRejectedSumry>(SummaryRows(data.itcsumm.itcrej, false, NetOffCreditNotes, WithEco)
                        .Select(r => new Gstr2B.ItcRejectedSumry { Gstr2BId = gstr2B.Gstr2BId, SrNo = r.SrNo, Heading = r.Heading, Gstr3BTable = r.Gstr3BTable, Igst = r.Tax?.igst, Cgst = r.Tax?.cgst, Sgst = r.Tax?.sgst, Cess = r.Tax?.cess, Advisory = r.Advisory }));
                }
            }
            #endregion

            #region Supplier-wise summary
            // A missing cpsumm leaves these collections alone, but a present cpsumm replaces each
            // of them, because a null list inside it gives an empty collection from CpRows.
            var cp = data.cpsumm;
            if (cp != null)
            {
                gstr2B.CpB2bSummary = CpRows<Gstr2B.CpB2bSummy>(cp.b2b, gstr2B);
                gstr2B.CpB2baSummary = CpRows<Gstr2B.CpB2baSummy>(cp.b2ba, gstr2B);
                gstr2B.CpCdnrSummary = CpRows<Gstr2B.CpCdnrSummy>(cp.cdnr, gstr2B);
                gstr2B.CpCdnraSummary = CpRows<Gstr2B.CpCdnraSummy>(cp.cdnra, gstr2B);
                gstr2B.CpIsdSummary = CpRows<Gstr2B.CpIsdSummy>(cp.isd, gstr2B);
                gstr2B.CpIsdaSummary = CpRows<Gstr2B.CpIsdaSummy>(cp.isda, gstr2B);
                gstr2B.CpImpgSezSummary = CpRows<Gstr2B.CpImpgSezSummy>(cp.impgsez, gstr2B);
                // The ECO supplier summaries are read only when WithEco is set; otherwise the
                // target keeps whatever these two collections held.
                if (WithEco)
                {
                    gstr2B.CpEcomSummary = CpRows<Gstr2B.CpEcomSummy>(cp.ecom, gstr2B);
                    gstr2B.CpEcomaSummary = CpRows<Gstr2B.CpEcomaSummy>(cp.ecoma, gstr2B);
                }
            }
            #endregion

            #region Documents
            // The document node follows the same rule: when docdata is missing these collections
            // keep their contents, and when it is present each is rebuilt, empty if its list is
            // null.
            var doc = data.docdata;
            if (doc != null)
            {
                // Invoice sections read each supplier's inv list and note sections its nt list;
                // InvoiceRows then writes one row per item.
                gstr2B.DocB2b = InvoiceRows<Gstr2B.DocB2bData>(Docs(doc.b2b, x => x.inv), gstr2B);
                gstr2B.DocB2ba = InvoiceRows<Gstr2B.DocB2baData>(Docs(doc.b2ba, x => x.inv), gstr2B);
                gstr2B.DocCdnr = InvoiceRows<Gstr2B.DocCdnrData>(Docs(doc.cdnr, x => x.nt), gstr2B);
                gstr2B.DocCdnra = InvoiceRows<Gstr2B.DocCdnraData>(Docs(doc.cdnra, x => x.nt), gstr2B);
                // ISD sections read each distributor's doclist and give one row per document,
                // since ISD documents carry their amounts directly.
                gstr2B.DocIsd = IsdRows<Gstr2B.DocIsdData>(IsdDocs(doc.isd, x => x.doclist), gstr2B);
                gstr2B.DocIsda = IsdRows<Gstr2B.DocIsdaData>(IsdDocs(doc.isda, x => x.doclist), gstr2B);
                // Imports from overseas have no supplier, so each bill is paired with a null key
                // and its Ctin and TradeName come out empty. A null impg list makes the Select
                // null, which BoeRows turns into an empty collection.
                gstr2B.DocImpg = BoeRows<Gstr2B.DocImpgData>(doc.impg?.Select(x => new KeyValuePair<ImpgsezJson, ImpgJson>(null, x)), gstr2B);
                // SEZ imports are flattened so that each bill of entry travels with the SEZ unit
                // it came from; a unit with no boe list contributes no rows.
                gstr2B.DocImpgSez = BoeRows<Gstr2B.DocImpgSezData>(doc.impgsez?.SelectMany(s => (s.boe ?? new List<ImpgJson>()).Select(x => new KeyValuePair<ImpgsezJson, ImpgJson>(s, x))), gstr2B);
                if (WithEco)
                {
                    gstr2B.DocEcom = InvoiceRows<Gstr2B.DocEcomData>(Docs(doc.ecom, x => x.inv), gstr2B);
                    gstr2B.DocEcoma = InvoiceRows<Gstr2B.DocEcomaData>(Docs(doc.ecoma, x => x.inv), gstr2B);
                }
                // The ITC reversal supplier summaries are totalled from the same documents by
                // CpOfDocuments: one row per supplier for invoices, and one per supplier and note
                // type for notes.
                if (WithIms && doc.itcrev != null)
                {
                    gstr2B.DocItcReversalB2b = InvoiceRows<Gstr2B.DocItcReversalB2bData>(Docs(doc.itcrev.b2b, x => x.inv), gstr2B);
                    gstr2B.DocItcReversalB2ba = InvoiceRows<Gstr2B.DocItcReversalB2baData>(Docs(doc.itcrev.b2ba, x => x.inv), gstr2B);
                    gstr2B.DocItcReversalCdnr = InvoiceRows<Gstr2B.DocItcReversalCdnrData>(Docs(doc.itcrev.cdnr, x => x.nt), gstr2B);
                    gstr2B.DocItcReversalCdnra = InvoiceRows<Gstr2B.DocItcReversalCdnraData>(Docs(doc.itcrev.cdnra, x => x.nt), gstr2B);

                    gstr2B.CpItcReversalB2bSummary = CpRows<Gstr2B.CpItcReversalB2bSummy>(CpOfDocuments(doc.itcrev.b2b, x => x.inv, false), gstr2B);
                    gstr2B.CpItcReversalB2baSummary = CpRows<Gstr2B.CpItcReversalB2baSummy>(CpOfDocuments(doc.itcrev.b2ba, x => x.inv, false), gstr2B);
                    gstr2B.CpItcReversalCdnrSummary = CpRows<Gstr2B.CpItcReversalCdnrSummy>(CpOfDocuments(doc.itcrev.cdnr, x => x.nt, true), gstr2B);
                    gstr2B.CpItcReversalCdnraSummary = CpRows<Gstr2B.CpItcReversalCdnraSummy>(CpOfDocuments(doc.itcrev.cdnra, x => x.nt, true), gstr2B);
                }
            }

            // Rejected documents (IMS) come without supplier-wise summaries: those are totalled
            // here from the documents, per supplier (and note type for notes).
            var rej = data.docRejdata;
            // All rejected collections depend on WithIms only. The ECO ones are filled without
            // checking WithEco, and the one entry point that passes WithIms also passes WithEco.
            if (WithIms && rej != null)
            {
                gstr2B.DocB2bRejected = InvoiceRows<Gstr2B.DocB2bRejData>(Docs(rej.b2b, x => x.inv), gstr2B);
                gstr2B.DocB2baRejected = InvoiceRows<Gstr2B.DocB2baRejData>(Docs(rej.b2ba, x => x.inv), gstr2B);
                gstr2B.DocCdnrRejected = InvoiceRows<Gstr2B.DocCdnrRejData>(Docs(rej.cdnr, x => x.nt), gstr2B);
                gstr2B.DocCdnraRejected = InvoiceRows<Gstr2B.DocCdnraRejData>(Docs(rej.cdnra, x => x.nt), gstr2B);
                // ISD and import rejections get document rows only; no supplier-wise totals are
                // computed for them below.
                gstr2B.DocIsdRejected = IsdRows<Gstr2B.DocIsdRejData>(IsdDocs(rej.isd, x => x.doclist), gstr2B);
                gstr2B.DocIsdaRejected = IsdRows<Gstr2B.DocIsdaRejData>(IsdDocs(rej.isda, x => x.doclist), gstr2B);
                gstr2B.DocImpgRejected = BoeRows<Gstr2B.DocImpgRejData>(rej.impg?.Select(x => new KeyValuePair<ImpgsezJson, ImpgJson>(null, x)), gstr2B);
                gstr2B.DocImpgSezRejected = BoeRows<Gstr2B.DocImpgSezRejData>(rej.impgsez?.SelectMany(s => (s.boe ?? new List<ImpgJson>()).Select(x => new KeyValuePair<ImpgsezJson, ImpgJson>(s, x))), gstr2B);
                gstr2B.DocEcomRejected = InvoiceRows<Gstr2B.DocEcomRejData>(Docs(rej.ecom, x => x.inv), gstr2B);
                gstr2B.DocEcomaRejected = InvoiceRows<Gstr2B.DocEcomaRejData>(Docs(rej.ecoma, x => x.inv), gstr2B);

                // The boolean picks the grouping: false totals per supplier and true per supplier
                // and note type, matching the inv and nt lists.
                gstr2B.CpB2bRejectedSummary = CpRows<Gstr2B.CpB2bRejSummy>(CpOfDocuments(rej.b2b, x => x.inv, false), gstr2B);
                gstr2B.CpB2baRejectedSummary = CpRows<Gstr2B.CpB2baRejSummy>(CpOfDocuments(rej.b2ba, x => x.inv, false), gstr2B);
                gstr2B.CpCdnrRejectedSummary = CpRows<Gstr2B.CpCdnrRejSummy>(CpOfDocuments(rej.cdnr, x => x.nt, true), gstr2B);
                gstr2B.CpCdnraRejectedSummary = CpRows<Gstr2B.CpCdnraRejSummy>(CpOfDocuments(rej.cdnra, x => x.nt, true), gstr2B);
                gstr2B.CpEcomRejectedSummary = CpRows<Gstr2B.CpEcomRejSummy>(CpOfDocuments(rej.ecom, x => x.inv, false), gstr2B);
                gstr2B.CpEcomaRejectedSummary = CpRows<Gstr2B.CpEcomaRejSummy>(CpOfDocuments(rej.ecoma, x => x.inv, false), gstr2B);

                // Rejected ITC reversal documents sit in a nested itcrev node, and a null node
                // leaves these eight collections untouched.
                if (rej.itcrev != null)
                {
                    gstr2B.DocItcReversalB2bRejected = InvoiceRows<Gstr2B.DocItcReversalB2bRejData>(Docs(rej.itcrev.b2b, x => x.inv), gstr2B);
                    gstr2B.DocItcReversalB2baRejected = InvoiceRows<Gstr2B.DocItcReversalB2baRejData>(Docs(rej.itcrev.b2ba, x => x.inv), gstr2B);
                    gstr2B.DocItcReversalCdnrRejected = InvoiceRows<Gstr2B.DocItcReversalCdnrRejData>(Docs(rej.itcrev.cdnr, x => x.nt), gstr2B);
                    gstr2B.DocItcReversalCdnraRejected = InvoiceRows<Gstr2B.DocItcReversalCdnraRejData>(Docs(rej.itcrev.cdnra, x => x.nt), gstr2B);

                    gstr2B.CpItcReversalB2bRejectedSummary = CpRows<Gstr2B.CpItcReversalB2bRejSummy>(CpOfDocuments(rej.itcrev.b2b, x => x.inv, false), gstr2B);
                    gstr2B.CpItcReversalB2baRejectedSummary = CpRows<Gstr2B.CpItcReversalB2baRejSummy>(CpOfDocuments(rej.itcrev.b2ba, x => x.inv, false), gstr2B);
                    gstr2B.CpItcReversalCdnrRejectedSummary = CpRows<Gstr2B.CpItcReversalCdnrRejSummy>(CpOfDocuments(rej.itcrev.cdnr, x => x.nt, true), gstr2B);
                    gstr2B.CpItcReversalCdnraRejectedSummary = CpRows<Gstr2B.CpItcReversalCdnraRejSummy>(CpOfDocuments(rej.itcrev.cdnra, x => x.nt, true), gstr2B);
                }
            }
            #endregion
        }

        #region ITC summary rows
        /// <summary>
        /// Holds one line of an ITC summary grid before it is turned into one of the three model
        /// summary classes; Tax is null only on title rows.
        /// </summary>
        private class SummaryRow
        {
            public string SrNo;
            public string Heading;
            public string Gstr3BTable;
            public TaxJson Tax;
            public string Advisory;
        }

        /// <summary>
        /// The summary rows in the order the statement (and the summary grids of GSTR2BUpload, whose
        /// merged cells rest on it) lays them out: a title row; Part A with its heading row, the
        /// totals of I (all other ITC), II (ISD), III (reverse charge), IV (imports) each followed
        /// by their document kinds; Part B (reversal) with its heading row, the totals of I (others)
        /// and its six kinds of credit notes. ECO rows (two) are only in statements from 2024.
        /// </summary>
        private static List<SummaryRow> SummaryRows(ItcSummJson.ItcJson itc, bool Available, bool NetOffCreditNotes, bool WithEco)
        {
            // Rows are appended in display order, so the position of each add call fixes the row
            // index. Without ECO the list holds 28 rows: two titles, 5 + 3 + 5 + 5 in Part A, the
            // Part B title and 7 in Part B. With ECO it holds 30.
            var rows = new List<SummaryRow>();
            string partATable = Available ? "4(A)(5)" : "4(D)(2)";
            // A missing section node is replaced by a new TaxJson, so its row still appears in its
            // fixed place instead of shifting the rows below it.
            Action<string, string, string, TaxJson, string> add = (sr, head, table, tax, adv) => rows.Add(new SummaryRow { SrNo = sr, Heading = head, Gstr3BTable = table, Tax = tax ?? new TaxJson(), Advisory = adv });
            // Title rows leave Tax null, which the caller turns into null amounts.
            Action<string, string> title = (sr, head) => rows.Add(new SummaryRow { SrNo = sr, Heading = head, Gstr3BTable = "", Advisory = "" });

            // The first title puts its text in SrNo and leaves Heading empty, whereas the Part
            // headings carry the label in SrNo and the text in Heading.
            title(Available ? "Credit which may be availed under FORM GSTR-3B" : "Credit which may not be availed under FORM GSTR-3B", "");
            title("Part A", Available ? "ITC Available - Credit may be claimed in relevant headings in GSTR-3B" : "ITC Not Available");

            // The section node itself is passed as the TaxJson, so its own amounts fill the total
            // row and its children fill the detail rows below. The null-conditional on each child
            // keeps a missing section from throwing.
            add("I", "All other ITC - Supplies from registered persons other than reverse charge", partATable, itc.nonrevsup,
                Available ? "If this is positive, credit may be availed under Table 4(A)(5) of FORM GSTR-3B. If this is negative, credit shall be reversed under Table 4(B)(2) of FORM GSTR-3B."
                          : "Such credit shall not be taken in FORM GSTR-3B.");
            // Detail rows carry no serial number, table or advisory; only total rows and Part B
            // rows name a GSTR-3B table.
            add("", "B2B - Invoices", "", itc.nonrevsup?.b2b, "");
            add("", "B2B - Debit notes", "", itc.nonrevsup?.cdnr, "");
            // One ECO row sits between the debit notes and the amendments, and another after the
            // amended debit notes, so adding them moves every later row down.
            if (WithEco)
                add("", "ECO - Documents", "", itc.nonrevsup?.ecom, "");
            add("", "B2B - Invoices (Amendment)", "", itc.nonrevsup?.b2ba, "");
            add("", "B2B - Debit notes (Amendment)", "", itc.nonrevsup?.cdnra, "");
            if (WithEco)
                add("", "ECO - Documents (Amendment)", "", itc.nonrevsup?.ecoma, "");

            // ISD credit points to 4(A)(4) when available and, like every unavailable section, to
            // 4(D)(2) otherwise.
            add("II", "Inward Supplies from ISD", Available ? "4(A)(4)" : "4(D)(2)", itc.isdsup,
                Available ? "If this is positive, credit may be availed under Table 4(A)(4) of FORM GSTR-3B. If this is negative, credit shall be reversed under Table 4(B)(2) of FORM GSTR-3B."
                          : "Such credit shall not be taken in FORM GSTR-3B.");
            add("", "ISD - Invoices", "", itc.isdsup?.isd, "");
            add("", "ISD - Invoices (Amendment)", "", itc.isdsup?.isda, "");

            // Reverse-charge rows name two tables in one space-separated string: 3.1(d) for paying
            // the tax, and the credit table.
            add("III", "Inward Supplies liable for reverse charge", Available ? "3.1(d) 4(A)(3)" : "3.1(d) 4(D)(2)", itc.revsup,
                Available ? "These supplies shall be declared in Table 3.1(d) of FORM GSTR-3B for payment of tax. If this is positive, credit may be availed under Table 4(A)(3) of FORM GSTR-3B after payment of tax. If this is negative, credit shall be reversed under Table 4(B)(2) of FORM GSTR-3B."
                          : "These supplies shall be declared in Table 3.1(d) of FORM GSTR-3B for payment of tax. Credit on such supplies shall not be taken in FORM GSTR-3B.");
            add("", "B2B - Invoices", "", itc.revsup?.b2b, "");
            add("", "B2B - Debit notes", "", itc.revsup?.cdnr, "");
            add("", "B2B - Invoices (Amendment)", "", itc.revsup?.b2ba, "");
            add("", "B2B - Debit notes (Amendment)", "", itc.revsup?.cdnra, "");

            add("IV", "Import of Goods", Available ? "4(A)(1)" : "4(D)(2)", itc.imports,
                Available ? "If this is positive, credit may be availed under Table 4(A)(1) of FORM GSTR-3B. If this is negative, credit shall be reversed under Table 4(B)(2) of FORM GSTR-3B."
                          : "Such credit shall not be taken in FORM GSTR-3B.");
            add("", "IMPG - Import of goods from overseas", "", itc.imports?.impg, "");
            add("", "IMPG (Amendment)", "", itc.imports?.impga, "");
            add("", "IMPGSEZ - Import of goods from SEZ", "", itc.imports?.impgsez, "");
            add("", "IMPGSEZ (Amendment)", "", itc.imports?.impgasez, "");

            title("Part B", Available ? "ITC Reversal - Credit should be reversed in relevant headings in GSTR-3B" : "ITC Reversal");
            if (NetOffCreditNotes)
            {
                // From January 2023 each kind of credit note is netted off in its own row of
                // Table 4(A), so every row carries its own table.
                add("I", "Others", "", itc.othersup, "Credit notes shall be net off against the relevant ITC available tables of FORM GSTR-3B.");
                // Forward-charge notes net off in 4(A)(5), reverse-charge notes in 4(A)(3) and ISD
                // notes in 4(A)(4), the same tables their Part A totals use.
                add("", "B2B - Credit notes", "4(A)(5)", itc.othersup?.cdnr, "");
                add("", "B2B - Credit notes (Amendment)", "4(A)(5)", itc.othersup?.cdnra, "");
                add("", "B2B - Credit notes (Reverse charge)", "4(A)(3)", itc.othersup?.cdnrrev, "");
                add("", "B2B - Credit notes (Reverse charge) (Amendment)", "4(A)(3)", itc.othersup?.cdnrarev, "");
                add("", "ISD - Credit notes", "4(A)(4)", itc.othersup?.isd, "");
                add("", "ISD - Credit notes (Amendment)", "4(A)(4)", itc.othersup?.isda, "");
            }
            else
            {
                // Here only the total row names a table, 4(B)(2), and the detail rows carry none.
                add("I", "Others", "4(B)(2)", itc.othersup, "Credit shall be reversed under Table 4(B)(2) of FORM GSTR-3B.");
                add("", "B2B - Credit notes", "", itc.othersup?.cdnr, "");
                add("", "B2B - Credit notes (Amendment)", "", itc.othersup?.cdnra, "");
                add("", "B2B - Credit notes (Reverse charge)", "", itc.othersup?.cdnrrev, "");
                add("", "B2B - Credit notes (Reverse charge) (Amendment)", "", itc.othersup?.cdnrarev, "");
                add("", "ISD - Credit notes", "", itc.othersup?.isd, "");
                add("", "ISD - Credit notes (Amendment)", "", itc.othersup?.isda, "");
            }
            return rows;
        }
        #endregion

        #region Supplier-wise rows
        /// <summary>One row per supplier line; typ goes to NoteType / DocumentType, portcode to PortCode.</summary>
        private static ObservableCollection<T> CpRows<T>(List<CpSummJson.CpJson> cps, Gstr2B gstr2B) where T : new()
        {
            // A null list yields an empty collection, which still replaces the target's collection
            // in the caller.
            var rows = new ObservableCollection<T>();
            if (cps == null)
                return rows;
            foreach (var cp in cps)
            {
                var row = new T();
                // The same names serve every supplier row class. typ goes to both NoteType and
                // DocumentType, and SetValues skips whichever the class lacks. The filing date
                // text is parsed here, so rows built by CpOfDocuments, which passes it through as
                // text, meet the same parse.
                SetValues(row, new Dictionary<string, object>
                {
                    ["Gstr2BId"] = gstr2B.Gstr2BId,
                    ["Ctin"] = cp.ctin ?? "",
                    ["TradeName"] = cp.trdnm ?? "",
                    ["SupplierFilingPeriod"] = cp.supprd ?? "",
                    ["SupplierFilingDate"] = ToDate(cp.supfildt),
                    ["NoteType"] = cp.typ ?? "",
                    ["DocumentType"] = cp.typ ?? "",
                    ["PortCode"] = cp.portcode ?? "",
                    ["TotalDocuments"] = cp.ttldocs,
                    ["TotalTaxableValue"] = cp.txval,
                    ["TotalIgst"] = cp.igst,
                    ["TotalCgst"] = cp.cgst,
                    ["TotalSgst"] = cp.sgst,
                    ["TotalCess"] = cp.cess,
                });
                rows.Add(row);
            }
            return rows;
        }

        /// <summary>
        /// Supplier-wise totals of a document section: per supplier (and note type when ByType),
        /// the number of documents and the sums of their items.
        /// </summary>
        private static List<CpSummJson.CpJson> CpOfDocuments<TSup, TDoc>(List<TSup> suppliers, Func<TSup, List<TDoc>> documents, bool ByType) where TSup : SupplierJson where TDoc : DocumentJson
        {
            // A null supplier list gives an empty list, which CpRows turns into an empty
            // collection.
            var cps = new List<CpSummJson.CpJson>();
            if (suppliers == null)
                return cps;
            foreach (var sup in suppliers)
            {
                // The key is the note type when ByType is set and otherwise the empty string, so
                // all of a supplier's documents fall into one group; a null type and an empty one
                // share a group. A supplier with no documents gives no group and so no row, and a
                // supplier listed twice gives two separate rows.
                foreach (var grp in (documents(sup) ?? new List<TDoc>()).GroupBy(d => ByType ? d.typ ?? "" : ""))
                {
                    // Items are pooled across the group's documents; a document with a null item
                    // list adds to the count but not to the sums.
                    var items = grp.SelectMany(d => d.items ?? new List<ItemJson>()).ToList();
                    // ttldocs counts documents, not items, and each sum is rounded to two places.
                    // For example, two notes of type C with item taxable values 100.004 and 50.003
                    // give one row with ttldocs 2 and txval 150.01.
                    cps.Add(new CpSummJson.CpJson
                    {
                        ctin = sup.ctin,
                        trdnm = sup.trdnm,
                        supprd = sup.supprd,
                        supfildt = sup.supfildt,
                        typ = grp.Key,
                        ttldocs = grp.Count(),
                        txval = Math.Round(items.Sum(i => i.txval), 2),
                        igst = Math.Round(items.Sum(i => i.igst), 2),
                        cgst = Math.Round(items.Sum(i => i.cgst), 2),
                        sgst = Math.Round(items.Sum(i => i.sgst), 2),
                        cess = Math.Round(items.Sum(i => i.cess), 2),
                    });
                }
            }
            return cps;
        }
        #endregion

        #region Document rows
        /// <summary>
        /// One row per item of each invoice / note of each supplier, the document fields repeated on
        /// every item row; a document without items gives one row with its header only.
        /// TotalAmount is the taxable value plus the taxes of the row.
        /// </summary>
        private static ObservableCollection<T> InvoiceRows<T>(IEnumerable<KeyValuePair<SupplierJson, DocumentJson>> documents, Gstr2B gstr2B) where T : new()
        {
            // Each document's header values are gathered once and written onto every row of that
            // document, then the item values are written over them.
            var rows = new ObservableCollection<T>();
            foreach (var sd in documents)
            {
                var sup = sd.Key;
                var d = sd.Value;
                // SetValues skips keys a row class has no property for, so one dictionary fits
                // B2B, note, ECO, rejected and reversal rows alike.
                var header = new Dictionary<string, object>
                {
                    ["Gstr2BId"] = gstr2B.Gstr2BId,
                    ["Ctin"] = sup.ctin ?? "",
                    ["TradeName"] = sup.trdnm ?? "",
                    ["SupplierFilingDate"] = ToDate(sup.supfildt),
                    ["SupplierFilingPeriod"] = sup.supprd ?? "",
                    ["PlaceOfSupply"] = d.pos ?? "",
                    ["ReverseCharge"] = d.rev ?? "",
                    ["ITCAvailability"] = d.itcavl ?? "",
                    ["ReasonItcUnavailability"] = d.rsn ?? "",
                    ["DifferentialPercentage"] = d.diffprcnt,
                    ["InvoiceSourceType"] = d.srctyp ?? "",
                    ["IRN"] = d.irn ?? "",
                    ["IrnGenDate"] = ToDate(d.irngendate),
                    ["ImsStatus"] = d.imsStatus ?? "",
                    ["ItcRedReq"] = d.itcRedReq ?? "",
                    ["DeclIgst"] = d.declIgst,
                    ["DeclCgst"] = d.declCgst,
                    ["DeclSgst"] = d.declSgst,
                    ["DeclCess"] = d.declCess,
                    ["Remarks"] = d.remarks ?? "",
                };
                // The fields that name the document depend on its runtime type. Invoices give
                // number, type, date and value, notes give their own set, and amended kinds add
                // the original references. Any other DocumentJson gets only the common header.
                switch (d)
                {
                    case InvJson inv:
                        header["InvoiceNumber"] = inv.inum ?? "";
                        header["InvoiceType"] = inv.typ ?? "";
                        header["InvoiceDate"] = ToDate(inv.dt);
                        header["InvoiceValue"] = inv.val;
                        if (inv is InvAJson inva)
                        {
                            header["OriginalInvoiceNumber"] = inva.oinum ?? "";
                            header["OriginalInvoiceDate"] = ToDate(inva.oidt);
                        }
                        break;
                    case NtJson nt:
                        header["NoteNumber"] = nt.ntnum ?? "";
                        header["NoteType"] = nt.typ ?? "";
                        header["NoteSupplyType"] = nt.suptyp ?? "";
                        header["NoteDate"] = ToDate(nt.dt);
                        header["NoteValue"] = nt.val;
                        if (nt is NtAJson nta)
                        {
                            header["OriginalNoteType"] = nta.onttyp ?? "";
                            header["OriginalNoteNumber"] = nta.ontnum ?? "";
                            header["OriginalNoteDate"] = ToDate(nta.ontdt);
                        }
                        break;
                }

                // A document with no items still gives one row, so it is not lost; its item
                // columns keep the row class's defaults.
                if (d.items == null || d.items.Count == 0)
                {
                    var row = new T();
                    SetValues(row, header);
                    rows.Add(row);
                    continue;
                }
                foreach (var item in d.items)
                {
                    var row = new T();
                    SetValues(row, header);
                    // TotalAmount adds the item's taxable value and all four taxes: a taxable
                    // value of 1000 with IGST 180 and the rest 0 gives 1180.
                    SetValues(row, new Dictionary<string, object>
                    {
                        ["ItemNumber"] = item.num,
                        ["Rate"] = item.rt,
                        ["TaxableValue"] = item.txval,
                        ["Igst"] = item.igst,
                        ["Cgst"] = item.cgst,
                        ["Sgst"] = item.sgst,
                        ["Cess"] = item.cess,
                        ["TotalAmount"] = item.txval + item.igst + item.cgst + item.sgst + item.cess,
                    });
                    rows.Add(row);
                }
            }
            return rows;
        }

        /// <summary>One row per ISD document (invoice or credit note) of each distributor.</summary>
        private static ObservableCollection<T> IsdRows<T>(IEnumerable<KeyValuePair<SupplierJson, IsdDocJson>> documents, Gstr2B gstr2B) where T : new()
        {
            // IsdDocs always returns a sequence, empty when the section is missing, so the loop
            // below runs zero times rather than failing.
            var rows = new ObservableCollection<T>();
            foreach (var sd in documents)
            {
                var sup = sd.Key;
                var d = sd.Value;
                // ISD documents carry taxes without a taxable value, so TotalAmount is the sum of
                // the four taxes: CGST 90 and SGST 90, with IGST and cess 0, gives 180.
                var values = new Dictionary<string, object>
                {
                    ["Gstr2BId"] = gstr2B.Gstr2BId,
                    ["Ctin"] = sup.ctin ?? "",
                    ["TradeName"] = sup.trdnm ?? "",
                    ["SupplierFilingDate"] = ToDate(sup.supfildt),
                    ["SupplierFilingPeriod"] = sup.supprd ?? "",
                    ["DocumentType"] = d.doctyp ?? "",
                    ["DocumentNumber"] = d.docnum ?? "",
                    ["DocumentDate"] = ToDate(d.docdt),
                    ["OriginalInvoiceNumber"] = d.oinvnum ?? "",
                    ["OriginalInvoiceDate"] = ToDate(d.oinvdt),
                    ["Igst"] = d.igst,
                    ["Cgst"] = d.cgst,
                    ["Sgst"] = d.sgst,
                    ["Cess"] = d.cess,
                    ["EligibleForITC"] = d.itcelg ?? "",
                    ["TotalAmount"] = d.igst + d.cgst + d.sgst + d.cess,
                };
                // Amended ISD documents also record the original document's type, number and date.
                if (d is IsdaDocJson da)
                {
                    values["OriginalDocumentType"] = da.odoctyp ?? "";
                    values["OriginalDocumentNumber"] = da.odocnum ?? "";
                    values["OriginalDocumentDate"] = ToDate(da.odocdt);
                }
                var row = new T();
                SetValues(row, values);
                rows.Add(row);
            }
            return rows;
        }

        /// <summary>One row per bill of entry; for imports from an SEZ the supplier comes with it (Key).</summary>
        private static ObservableCollection<T> BoeRows<T>(IEnumerable<KeyValuePair<ImpgsezJson, ImpgJson>> boes, Gstr2B gstr2B) where T : new()
        {
            var rows = new ObservableCollection<T>();
            // A null sequence, as produced by impg?.Select on a missing list, gives an empty
            // collection.
            if (boes == null)
                return rows;
            foreach (var boe in boes)
            {
                var b = boe.Value;
                var row = new T();
                // The bill carries no filing period, so every row takes the target's FilingPeriod
                // as it stands when extraction runs. The bill is read for IGST and cess only, so
                // TotalAmount is 5000 + 900 + 0 = 5900 for those three values. Missing declared
                // amounts become 0 rather than null.
                SetValues(row, new Dictionary<string, object>
                {
                    ["Gstr2BId"] = gstr2B.Gstr2BId,
                    ["Ctin"] = boe.Key?.ctin ?? "",
                    ["TradeName"] = boe.Key?.trdnm ?? "",
                    ["IcegateReferenceDate"] = ToDate(b.refdt),
                    ["ReceivedDateInGstSystem"] = ToDate(b.recdt),
                    ["SupplierFilingPeriod"] = gstr2B.FilingPeriod ?? "",
                    ["PortCode"] = b.portcode ?? "",
                    ["BillOfEntryNumber"] = b.boenum ?? "",
                    ["BillOfEntryDate"] = ToDate(b.boedt),
                    ["IsAmended"] = b.isamd ?? "",
                    ["TotalTaxableValue"] = b.txval,
                    ["TotalIgst"] = b.igst,
                    ["TotalCess"] = b.cess,
                    ["TotalAmount"] = b.txval + b.igst + b.cess,
                    ["DeclIgst"] = b.declIgst ?? 0,
                    ["DeclCess"] = b.declCess ?? 0,
                    ["IsReversal"] = b.isRvrsl ?? "",
                    ["AmendType"] = b.amdTyp ?? "",
                    ["ItcRedReq"] = b.itcRedReq ?? "",
                    ["ImsStatus"] = b.imsStatus ?? "",
                });
                rows.Add(row);
            }
            return rows;
        }
        #endregion

        #region Helpers
        /// <summary>The documents of a section with the supplier each belongs to, in statement order.</summary>
        private static IEnumerable<KeyValuePair<SupplierJson, DocumentJson>> Docs<TSup, TDoc>(List<TSup> suppliers, Func<TSup, List<TDoc>> documents) where TSup : SupplierJson where TDoc : DocumentJson
        {
            // Null supplier or document lists contribute nothing. The pairs are produced lazily,
            // so the selector runs only when InvoiceRows enumerates them.
            return (suppliers ?? new List<TSup>()).SelectMany(s => (documents(s) ?? new List<TDoc>()).Select(d => new KeyValuePair<SupplierJson, DocumentJson>(s, d)));
        }

        /// <summary>The ISD documents of a section with their distributor, in statement order.</summary>
        private static IEnumerable<KeyValuePair<SupplierJson, IsdDocJson>> IsdDocs<TSup, TDoc>(List<TSup> suppliers, Func<TSup, List<TDoc>> documents) where TSup : SupplierJson where TDoc : IsdDocJson
        {
            // Follows the same rules as Docs, but is typed for ISD documents so that IsdRows can
            // read their tax fields directly.
            return (suppliers ?? new List<TSup>()).SelectMany(s => (documents(s) ?? new List<TDoc>()).Select(d => new KeyValuePair<SupplierJson, IsdDocJson>(s, d)));
        }

        /// <summary>
        /// The row classes of the statement share their column names but no common type: each value
        /// is set on the property of that name when the row has one (amounts to double?, dates to
        /// DateTime?).
        /// </summary>
        private static void SetValues(object row, Dictionary<string, object> values)
        {
            var type = row.GetType();
            foreach (var v in values)
            {
                // Type.GetProperty matches a public property by exact, case-sensitive name; a
                // missing or read-only property is skipped, which lets one dictionary feed many
                // row classes.
                var prop = type.GetProperty(v.Key);
                if (prop == null || !prop.CanWrite)
                    continue;
                // A nullable property is converted to its underlying type, so an int document
                // count written to a double? column arrives as a double. A value that cannot be
                // converted makes Convert.ChangeType throw, which stops the whole extraction.
                var target = Nullable.GetUnderlyingType(prop.PropertyType) ?? prop.PropertyType;
                object value = v.Value == null ? null : Convert.ChangeType(v.Value, target, CultureInfo.InvariantCulture);
                // Null cannot be stored in a non-nullable value property, so such a property keeps
                // its current value.
                if (value == null && prop.PropertyType.IsValueType && Nullable.GetUnderlyingType(prop.PropertyType) == null)
                    continue;
                prop.SetValue(row, value, null);
            }
        }

        /// <summary>dd-MM-yyyy text to a date; empty or unreadable text gives null.</summary>
        private static DateTime? ToDate(string ddMMyyyy)
        {
            if (string.IsNullOrEmpty(ddMMyyyy))
                return null;
            DateTime value;
            // Dash and slash separators are both accepted, but only in exact day-month-year order
            // under the invariant culture. Year-first text returns null, and a parsed result has
            // an unspecified Kind.
            if (DateTime.TryParseExact(ddMMyyyy, new[] { "dd-MM-yyyy", "dd/MM/yyyy" }, CultureInfo.InvariantCulture, DateTimeStyles.None, out value))
                return value;
            return null;
        }
        #endregion
    }
}
