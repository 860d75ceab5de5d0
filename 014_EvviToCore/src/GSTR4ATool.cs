/*
 * Turns the parsed GSTR4AJson sections into flat row collections on a GSTR4A object, then reduces
 * those rows to display strings for summary panels. Each Extract method walks supplier → invoice
 * or note → item and emits one row per item, copying the parent header fields onto every row. Each
 * Get*Summary method reads the collection back, deduplicates rows on header fields for counts and
 * document values, and sums the tax columns over every row. The GSTR4A object is the only shared
 * state, so a summary reflects whatever collection the last extract assigned. Totals are rounded
 * to two places and returned as strings.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using EvviTo.JsonModels;

namespace EvviTo.Core
{
    /// <summary>
    /// Holds stateless static helpers. Every method takes its source and target objects as
    /// parameters, so calls are independent apart from what they write into the GSTR4A argument.
    /// </summary>
    public class GSTR4ATool
    {
        /// <summary>
        /// Flattens jGSTR4A.b2b into GSTR4A.B2b rows. Both arguments must be non-null, because
        /// jGSTR4A.b2b and dsGstr4A.B2B are dereferenced without a guard.
        /// </summary>
        public static void ExtractB2bFromJSon(GSTR4AJson jGSTR4A, GSTR4A dsGstr4A)
        {
            // The rows are built in a local collection and assigned only after the loops finish.
            // If a malformed entry throws midway, the previous dsGstr4A.B2B is left as it was.
            ObservableCollection<GSTR4A.B2b> _o = new ObservableCollection<GSTR4A.B2b>();
            // A null b2b list makes the lifted comparison false rather than throwing, so an absent
            // section still ends with an empty collection assigned.
            if (jGSTR4A.b2b?.Count > 0)
            {
                foreach (GSTR4AJson.B2b invB2b in jGSTR4A.b2b)
                {
                    // Each supplier entry's inv list is enumerated directly, so a supplier with a
                    // null inv throws NullReferenceException.
                    foreach (GSTR4AJson.B2b.Inv invInv in invB2b.inv)
                    {
                        // Only a null itms list yields a single header-only row with the item
                        // columns left at their defaults. An empty but non-null list yields no row
                        // at all, so that invoice drops out of the output.
                        if (invInv.itms == null)
                        {
                            GSTR4A.B2b _obj = new GSTR4A.B2b();
                            _obj.Ctin = invB2b?.ctin ?? "";
                            _obj.CounterPartyFilingStatus = invB2b?.cfs ?? "";
                            _obj.InvoiceNumber = invInv?.inum ?? "";
                            _obj.InvoiceDate = invInv?.idt;
                            _obj.Checksum = invInv?.chksum ?? "";
                            _obj.InvoiceType = invInv?.inv_typ ?? "";
                            _obj.PlaceOfSupply = invInv?.pos ?? "";
                            _obj.ReverseCharge = invInv?.rchrg ?? "";
                            _obj.InvoiceValue = invInv?.val ?? 0;
                            _o.Add(_obj);
                        }
                        else
                        {
                            // Produces one row per item, each repeating the invoice header. An
                            // invoice worth 500 with two items gives two rows that both carry
                            // InvoiceValue 500. The summaries rely on Distinct to count that value
                            // once.
                            foreach (GSTR4AJson.B2b.Inv.Itms invInvItms in invInv.itms)
                            {
                                GSTR4A.B2b _obj = new GSTR4A.B2b();
                                _obj.Ctin = invB2b?.ctin ?? "";
                                _obj.CounterPartyFilingStatus = invB2b?.cfs ?? "";
                                _obj.InvoiceNumber = invInv?.inum ?? "";
                                _obj.InvoiceDate = invInv?.idt;
                                _obj.Checksum = invInv?.chksum ?? "";
                                _obj.InvoiceType = invInv?.inv_typ ?? "";
                                _obj.PlaceOfSupply = invInv?.pos ?? "";
                                _obj.ReverseCharge = invInv?.rchrg ?? "";
                                _obj.InvoiceValue = invInv?.val ?? 0;
                                _obj.SerialNo = invInvItms?.num ?? 0;
                                // itm_det is read without a null-conditional, so an item lacking
                                // itm_det throws. Only a null item falls back to 0.
                                _obj.Rate = invInvItms?.itm_det.rt ?? 0;
                                _obj.TaxableValue = invInvItms?.itm_det.txval ?? 0;
                                _obj.IgstAmount = invInvItms?.itm_det.iamt ?? 0;
                                _obj.CgstAmount = invInvItms?.itm_det.camt ?? 0;
                                _obj.SgstAmount = invInvItms?.itm_det.samt ?? 0;
                                _obj.CessAmount = invInvItms?.itm_det.csamt ?? 0;
                                _o.Add(_obj);
                            }
                        }
                    }
                }
            }
            // Replaces the collection rather than appending, so calling this twice does not
            // duplicate rows.
            dsGstr4A.B2B = _o;
        }

        /// <summary>
        /// Same flattening as the B2B extractor, applied to amended invoices. It additionally
        /// carries the original invoice number and date on every row.
        /// </summary>
        public static void ExtractB2baFromJSon(GSTR4AJson jGSTR4A, GSTR4A dsGstr4A)
        {
            ObservableCollection<GSTR4A.B2ba> _o = new ObservableCollection<GSTR4A.B2ba>();
            if (jGSTR4A.b2ba?.Count > 0)
            {
                foreach (GSTR4AJson.B2ba invB2b in jGSTR4A.b2ba)
                {
                    foreach (GSTR4AJson.B2ba.Inv invInv in invB2b.inv)
                    {
                        // As with B2B, a null itms gives one header-only row and an empty itms
                        // gives none.
                        if (invInv.itms == null)
                        {
                            GSTR4A.B2ba _obj = new GSTR4A.B2ba();
                            _obj.Ctin = invB2b?.ctin ?? "";
                            _obj.CounterPartyFilingStatus = invB2b?.cfs ?? "";
                            _obj.OriginalInvoiceNumber = invInv?.oinum ?? "";
                            _obj.OriginalInvoiceDate = invInv?.oidt;
                            _obj.InvoiceNumber = invInv?.inum ?? "";
                            _obj.InvoiceDate = invInv?.idt;
                            _obj.InvoiceValue = invInv?.val ?? 0;
                            _obj.Checksum = invInv?.chksum ?? "";
                            _obj.PlaceOfSupply = invInv?.pos ?? "";
                            _obj.ReverseCharge = invInv?.rchrg ?? "";
                            _obj.InvoiceType = invInv?.inv_typ ?? "";
                            _o.Add(_obj);
                        }
                        else
                        {
                            // Each item row repeats the amended header, including the original
                            // invoice number and date, so one amendment with three items produces
                            // three rows.
                            foreach (GSTR4AJson.B2ba.Inv.Itms invInvItms in invInv.itms)
                            {
                                GSTR4A.B2ba _obj = new GSTR4A.B2ba();
                                _obj.Ctin = invB2b?.ctin ?? "";
                                _obj.CounterPartyFilingStatus = invB2b?.cfs ?? "";
                                _obj.OriginalInvoiceNumber = invInv?.oinum ?? "";
                                _obj.OriginalInvoiceDate = invInv?.oidt;
                                _obj.InvoiceNumber = invInv?.inum ?? "";
                                _obj.InvoiceDate = invInv?.idt;
                                _obj.InvoiceValue = invInv?.val ?? 0;
                                _obj.Checksum = invInv?.chksum ?? "";
                                _obj.PlaceOfSupply = invInv?.pos ?? "";
                                _obj.ReverseCharge = invInv?.rchrg ?? "";
                                _obj.InvoiceType = invInv?.inv_typ ?? "";
                                _obj.SerialNo = invInvItms?.num ?? 0;
                                _obj.Rate = invInvItms?.itm_det.rt ?? 0;
                                _obj.IgstAmount = invInvItms?.itm_det.iamt ?? 0;
                                _obj.CgstAmount = invInvItms?.itm_det.camt ?? 0;
                                _obj.SgstAmount = invInvItms?.itm_det.samt ?? 0;
                                _obj.CessAmount = invInvItms?.itm_det.csamt ?? 0;
                                _obj.TaxableValue = invInvItms?.itm_det.txval ?? 0;
                                _o.Add(_obj);
                            }
                        }
                    }
                }
            }
            // Assigned after the loops, so an exception during flattening leaves the earlier B2BA
            // collection in place.
            dsGstr4A.B2BA = _o;
        }

        /// <summary>
        /// Flattens credit and debit notes per supplier. The header comes from the note (type,
        /// number, date, value and linked invoice), and tax columns come from each note item.
        /// </summary>
        public static void ExtractCdnrFromJSon(GSTR4AJson jGSTR4A, GSTR4A dsGstr4A)
        {
            ObservableCollection<GSTR4A.Cdnr> _o = new ObservableCollection<GSTR4A.Cdnr>();
            if (jGSTR4A.cdnr?.Count > 0)
            {
                foreach (GSTR4AJson.Cdnr invCdnr in jGSTR4A.cdnr)
                {
                    // Notes are read from each supplier's nt list, which must be non-null for the
                    // loop to run.
                    foreach (GSTR4AJson.Cdnr.CreditDebitNotedetails invCdnrnt in invCdnr.nt)
                    {
                        // A note with a null itms becomes a single row with zero or default tax
                        // columns. A note with an empty itms produces no row.
                        if (invCdnrnt.itms == null)
                        {
                            GSTR4A.Cdnr _obj = new GSTR4A.Cdnr();
                            _obj.Ctin = invCdnr?.ctin ?? "";
                            _obj.CounterPartyFilingStatus = invCdnr?.cfs ?? "";
                            _obj.NoteType = invCdnrnt?.ntty ?? "";
                            _obj.NoteDate = invCdnrnt?.nt_dt;
                            _obj.NoteNumber = invCdnrnt?.nt_num ?? "";
                            _obj.NoteValue = invCdnrnt?.val ?? 0;
                            _obj.InvoiceNumber = invCdnrnt?.inum ?? "";
                            _obj.InvoiceDate = invCdnrnt?.idt;
                            _obj.InvoiceType = invCdnrnt?.inv_typ ?? "";
                            _obj.PreGSTRegime = invCdnrnt?.p_gst ?? "";
                            _obj.DelinkFlag = invCdnrnt?.d_flag ?? "";
                            _obj.Checksum = invCdnrnt?.chksum ?? "";
                            _obj.PlaceOfSupply = invCdnrnt?.pos ?? "";
                            _obj.ReverseCharge = invCdnrnt?.rchrg ?? "";
                            _o.Add(_obj);
                        }
                        else
                        {
                            // Each item row copies the full note header, so NoteValue is repeated
                            // per item. GetCdnSummary deduplicates before summing it.
                            foreach (GSTR4AJson.Cdnr.CreditDebitNotedetails.Itms invCdnrntitms in invCdnrnt.itms)
                            {
                                var _obj = new GSTR4A.Cdnr();
                                _obj.Ctin = invCdnr?.ctin ?? "";
                                _obj.CounterPartyFilingStatus = invCdnr.cfs ?? "";
                                _obj.NoteType = invCdnrnt.ntty ?? "";
                                _obj.NoteDate = invCdnrnt?.nt_dt;
                                _obj.NoteNumber = invCdnrnt?.nt_num ?? "";
                                _obj.NoteValue = invCdnrnt?.val ?? 0;
                                _obj.InvoiceNumber = invCdnrnt?.inum ?? "";
                                _obj.InvoiceDate = invCdnrnt?.idt;
                                _obj.InvoiceType = invCdnrnt?.inv_typ ?? "";
                                _obj.PreGSTRegime = invCdnrnt?.p_gst ?? "";
                                _obj.DelinkFlag = invCdnrnt?.d_flag ?? "";
                                _obj.Checksum = invCdnrnt?.chksum ?? "";
                                _obj.PlaceOfSupply = invCdnrnt?.pos ?? "";
                                _obj.ReverseCharge = invCdnrnt?.rchrg ?? "";
                                _obj.SerialNo = invCdnrntitms?.num ?? 0;
                                _obj.Rate = invCdnrntitms?.itm_det.rt ?? 0;
                                _obj.IgstAmount = invCdnrntitms?.itm_det.iamt ?? 0;
                                _obj.CgstAmount = invCdnrntitms?.itm_det.camt ?? 0;
                                _obj.SgstAmount = invCdnrntitms?.itm_det.samt ?? 0;
                                _obj.CessAmount = invCdnrntitms?.itm_det.csamt ?? 0;
                                _obj.TaxableValue = invCdnrntitms?.itm_det.txval ?? 0;
                                _o.Add(_obj);
                            }
                        }
                    }
                }
            }
            // Overwrites CDNR with the freshly built collection, empty when cdnr is null or has no
            // entries.
            dsGstr4A.CDNR = _o;
        }

        /// <summary>
        /// Mirrors the CDNR extractor for amended notes. It adds the original note number and date,
        /// and stores the note value in TotalNoteValue rather than NoteValue.
        /// </summary>
        public static void ExtractCdnraFromJSon(GSTR4AJson jGSTR4A, GSTR4A dsGstr4A)
        {
            ObservableCollection<GSTR4A.Cdnra> _o = new ObservableCollection<GSTR4A.Cdnra>();
            if (jGSTR4A.cdnra?.Count > 0)
            {
                foreach (GSTR4AJson.Cdnra invCdnr in jGSTR4A.cdnra)
                {
                    foreach (GSTR4AJson.Cdnra.CreditDebitNotedetails invCdnrnt in invCdnr.nt)
                    {
                        // Same null-versus-empty itms rule as the other extractors: only null
                        // keeps a header-only row.
                        if (invCdnrnt.itms == null)
                        {
                            GSTR4A.Cdnra _obj = new GSTR4A.Cdnra();
                            _obj.Ctin = invCdnr?.ctin ?? "";
                            _obj.CounterPartyFilingStatus = invCdnr?.cfs ?? "";
                            _obj.OriginalCreditNoteNumber = invCdnrnt?.ont_num ?? "";
                            _obj.OriginalCreditNoteDate = invCdnrnt?.ont_dt;
                            _obj.NoteNumber = invCdnrnt?.nt_num ?? "";
                            _obj.NoteDate = invCdnrnt?.nt_dt;
                            _obj.NoteType = invCdnrnt?.ntty ?? "";
                            _obj.TotalNoteValue = invCdnrnt?.val ?? 0;
                            _obj.InvoiceNumber = invCdnrnt?.inum ?? "";
                            _obj.InvoiceDate = invCdnrnt?.idt;
                            _obj.InvoiceType = invCdnrnt?.inv_typ ?? "";
                            _obj.PreGSTRegime = invCdnrnt?.p_gst ?? "";
                            _obj.DelinkFlag = invCdnrnt?.d_flag ?? "";
                            _obj.Checksum = invCdnrnt?.chksum ?? "";
                            _obj.PlaceOfSupply = invCdnrnt?.pos ?? "";
                            _obj.ReverseCharge = invCdnrnt?.rchrg ?? "";
                            _o.Add(_obj);
                        }
                        else
                        {
                            // One row per item, each repeating the amended note header and
                            // original note reference.
                            foreach (GSTR4AJson.Cdnra.CreditDebitNotedetails.Itms invCdnrntitms in invCdnrnt.itms)
                            {
                                var _obj = new GSTR4A.Cdnra();
                                _obj.Ctin = invCdnr?.ctin ?? "";
                                _obj.CounterPartyFilingStatus = invCdnr?.cfs ?? "";
                                _obj.OriginalCreditNoteNumber = invCdnrnt?.ont_num ?? "";
                                _obj.OriginalCreditNoteDate = invCdnrnt?.ont_dt;
                                _obj.NoteNumber = invCdnrnt?.nt_num ?? "";
                                _obj.NoteDate = invCdnrnt?.nt_dt;
                                _obj.NoteType = invCdnrnt?.ntty ?? "";
                                _obj.TotalNoteValue = invCdnrnt?.val ?? 0;
                                _obj.InvoiceNumber = invCdnrnt?.inum ?? "";
                                _obj.InvoiceDate = invCdnrnt?.idt;
                                _obj.InvoiceType = invCdnrnt?.inv_typ ?? "";
                                _obj.PreGSTRegime = invCdnrnt?.p_gst ?? "";
                                _obj.DelinkFlag = invCdnrnt?.d_flag ?? "";
                                _obj.Checksum = invCdnrnt?.chksum ?? "";
                                _obj.PlaceOfSupply = invCdnrnt?.pos ?? "";
                                _obj.ReverseCharge = invCdnrnt?.rchrg ?? "";
                                _obj.SerialNo = invCdnrntitms?.num ?? 0;
                                _obj.Rate = invCdnrntitms?.itm_det.rt ?? 0;
                                _obj.IgstAmount = invCdnrntitms?.itm_det.iamt ?? 0;
                                _obj.CgstAmount = invCdnrntitms?.itm_det.camt ?? 0;
                                _obj.SgstAmount = invCdnrntitms?.itm_det.samt ?? 0;
                                _obj.CessAmount = invCdnrntitms?.itm_det.csamt ?? 0;
                                _obj.TaxableValue = invCdnrntitms?.itm_det.txval ?? 0;
                                _o.Add(_obj);
                            }
                        }
                    }
                }
            }

            // Assigned only after every note is processed, replacing any earlier CDNRA rows.
            dsGstr4A.CDNRA = _o;
        }

        /// <summary>
        /// TDS entries have no item nesting, so each JSON entry maps to exactly one row. Only the
        /// deductor GSTIN, the deducted amount, CGST, SGST and checksum are copied.
        /// </summary>
        public static void ExtractTdsFromJson(GSTR4AJson jGSTR4A, GSTR4A dsGstr4A)
        {
            ObservableCollection<GSTR4A.Tds> _o = new ObservableCollection<GSTR4A.Tds>();
            // A null or empty tds list leaves an empty collection assigned below.
            if (jGSTR4A.tds?.Count > 0)
            {
                foreach (GSTR4AJson.Tds invTds in jGSTR4A.tds)
                {
                    GSTR4A.Tds _tds = new GSTR4A.Tds();
                    _tds.Checksum = invTds?.chksum ?? "";
                    _tds.Gstin = invTds?.gstin_ded ?? "";
                    _tds.AmountDeducted = invTds?.amt_ded ?? 0;
                    _tds.CgstAmount = invTds?.camt ?? 0;
                    _tds.SgstAmount = invTds?.samt ?? 0;
                    _o.Add(_tds);
                }
            }
            // Replaces TDS wholesale, so rows from a previous extract do not carry over.
            dsGstr4A.TDS = _o;
        }

        public static GSTRSummaryPanelModel GetB2bSummary(GSTR4A gstr4A)
        {
            // ViewMode is copied straight from the source, and stays null when gstr4A is null.
            var _smObj = new GSTRSummaryPanelModel { SectionTitle = "B2B", ViewMode = gstr4A?.ViewMode };
            // Keeps rows where at least one of Ctin, InvoiceValue or InvoiceNumber is non-null,
            // then counts distinct Ctin values. Rows from two invoices of one supplier count as
            // one supplier.
            _smObj.NoOfSupplier = gstr4A?.B2B?
                .Where(x => x.Ctin != null || x.InvoiceValue != null || x.InvoiceNumber != null)
                .Select(x => x.Ctin)
                .Distinct().Count().ToString();

            // Anonymous types compare by value, so Distinct collapses the item rows of one invoice
            // into one record. Three item rows of invoice A plus one row of invoice B give "2".
            // Two separate invoices that agree on all six fields would also merge.
            _smObj.NoOfRecords = gstr4A?.B2B?
                .Where(x => x.Ctin != null || x.InvoiceValue != null || x.InvoiceNumber != null)
                .Select(x => new
                {
                    x.Ctin,
                    x.InvoiceNumber,
                    x.InvoiceDate,
                    x.InvoiceValue,
                    x.PlaceOfSupply,
                    x.InvoiceType
                })
               .Distinct().Count().ToString();

            // Deduplicates on header fields before summing, so each invoice value is added once.
            // Invoice A at 1000 with three items plus B at 250 sums to 1250, not 3250. The result
            // is formatted with plain ToString, so it has no thousands separator and no forced two
            // decimals, unlike the N2 fields.
            _smObj.TotalInvoiceNoteVoucherValue = Math.Round(Convert.ToDouble(gstr4A?.B2B?
                .Where(x => x.Ctin != null || x.InvoiceValue != null || x.InvoiceNumber != null)
                .Select(x => new
                {
                    x.Ctin,
                    x.InvoiceType,
                    x.InvoiceNumber,
                    x.InvoiceDate,
                    x.InvoiceValue
                })
               .Distinct().Sum(t => t.InvoiceValue)), 2).ToString();

            // Taxable value is per item, so it is summed over every row without deduplication.
            // Header-only rows add nothing. Math.Round uses the default midpoint-to-even rounding,
            // and N2 then applies the current culture's separators.
            _smObj.TotalTaxableValue = Math.Round(Convert.ToDouble(gstr4A?.B2B?
                .Where(x => x.Ctin != null || x.InvoiceValue != null || x.InvoiceNumber != null)
                .Sum(t => t.TaxableValue)), 2).ToString("N2");

            // The ?? 0 turns a missing amount into 0 so it does not drop the row's other
            // contributions.
            _smObj.TotalIGST = Math.Round(Convert.ToDouble(gstr4A?.B2B?
                .Where(x => x.Ctin != null || x.InvoiceValue != null || x.InvoiceNumber != null)
                .Sum(t => t?.IgstAmount ?? 0)), 2).ToString("N2");

            _smObj.TotalCGST = Math.Round(Convert.ToDouble(gstr4A?.B2B?
                .Where(x => x.Ctin != null || x.InvoiceValue != null || x.InvoiceNumber != null)
                .Sum(t => t?.CgstAmount ?? 0)), 2).ToString("N2");

            _smObj.TotalSGST = Math.Round(Convert.ToDouble(gstr4A?.B2B?
                .Where(x => x.Ctin != null || x.InvoiceValue != null || x.InvoiceNumber != null)
                .Sum(t => t?.SgstAmount ?? 0)), 2).ToString("N2");

            _smObj.TotalCess = Math.Round(Convert.ToDouble(gstr4A?.B2B?
                .Where(x => x.Ctin != null || x.InvoiceValue != null || x.InvoiceNumber != null)
                .Sum(t => t?.CessAmount ?? 0)), 2).ToString("N2");

            // Adds the four tax heads row by row, so it equals TotalIGST + TotalCGST + TotalSGST +
            // TotalCess before rounding. After each total is rounded separately, the two can
            // differ in the last digit.
            _smObj.TotalTax = Math.Round(Convert.ToDouble(gstr4A?.B2B?
                .Where(x => x.Ctin != null || x.InvoiceValue != null || x.InvoiceNumber != null)
                .Sum(t => (t?.IgstAmount ?? 0) + (t?.CgstAmount ?? 0) + (t?.SgstAmount ?? 0) + (t?.CessAmount ?? 0))), 2).ToString("N2");
            return _smObj;
        }

        /// <summary>
        /// Same computation as GetB2bSummary over the B2BA rows. The records key does not include
        /// the original invoice number or date.
        /// </summary>
        public static GSTRSummaryPanelModel GetB2baSummary(GSTR4A gstr4A)
        {
            var _smObj = new GSTRSummaryPanelModel { SectionTitle = "B2BA", ViewMode = gstr4A?.ViewMode };
            _smObj.NoOfSupplier = gstr4A?.B2BA?
                .Where(x => x.Ctin != null || x.InvoiceValue != null || x.InvoiceNumber != null)
                .Select(x => x.Ctin)
                .Distinct().Count().ToString();

            // Item rows of one amended invoice collapse into a single record. Amendments that
            // match on all six key fields also merge.
            _smObj.NoOfRecords = gstr4A?.B2BA?
                .Where(x => x.Ctin != null || x.InvoiceValue != null || x.InvoiceNumber != null)
                .Select(x => new
                {
                    x.Ctin,
                    x.InvoiceNumber,
                    x.InvoiceDate,
                    x.InvoiceValue,
                    x.PlaceOfSupply,
                    x.InvoiceType
                })
                .Distinct().Count().ToString();

            // Each amended invoice value is summed once per distinct header and printed with plain
            // ToString, as in the B2B panel.
            _smObj.TotalInvoiceNoteVoucherValue = Math.Round(Convert.ToDouble(gstr4A?.B2BA?
                .Where(x => x.Ctin != null || x.InvoiceValue != null || x.InvoiceNumber != null)
                .Select(x => new
                {
                    x.Ctin,
                    x.InvoiceType,
                    x.InvoiceNumber,
                    x.InvoiceDate,
                    x.InvoiceValue
                })
               .Distinct().Sum(t => t.InvoiceValue)), 2).ToString();

            _smObj.TotalTaxableValue = Math.Round(Convert.ToDouble(gstr4A?.B2BA?
                .Where(x => x.Ctin != null || x.InvoiceValue != null || x.InvoiceNumber != null)
                .Sum(t => t.TaxableValue)), 2).ToString("N2");

            _smObj.TotalIGST = Math.Round(Convert.ToDouble(gstr4A?.B2BA?
                .Where(x => x.Ctin != null || x.InvoiceValue != null || x.InvoiceNumber != null)
                .Sum(t => t?.IgstAmount ?? 0)), 2).ToString("N2");

            _smObj.TotalCGST = Math.Round(Convert.ToDouble(gstr4A?.B2BA?
                .Where(x => x.Ctin != null || x.InvoiceValue != null || x.InvoiceNumber != null)
                .Sum(t => t?.CgstAmount ?? 0)), 2).ToString("N2");

            _smObj.TotalSGST = Math.Round(Convert.ToDouble(gstr4A?.B2BA?
                .Where(x => x.Ctin != null || x.InvoiceValue != null || x.InvoiceNumber != null)
                .Sum(t => t?.SgstAmount ?? 0)), 2).ToString("N2");

            _smObj.TotalCess = Math.Round(Convert.ToDouble(gstr4A?.B2BA?
                .Where(x => x.Ctin != null || x.InvoiceValue != null || x.InvoiceNumber != null)
                .Sum(t => t?.CessAmount ?? 0)), 2).ToString("N2");

            // Per-row sum of all four tax heads, rounded to two places.
            _smObj.TotalTax = Math.Round(Convert.ToDouble(gstr4A?.B2BA?
                .Where(x => x.Ctin != null || x.InvoiceValue != null || x.InvoiceNumber != null)
                .Sum(t => (t?.IgstAmount ?? 0) + (t?.CgstAmount ?? 0) + (t?.SgstAmount ?? 0) + (t?.CessAmount ?? 0))), 2).ToString("N2");
            return _smObj;
        }

        /// <summary>
        /// Builds the CDNR panel. The filter tests Ctin, NoteValue and NoteNumber. Unlike the B2B
        /// panels, the count fields fall back to "0" when there is no data.
        /// </summary>
        public static GSTRSummaryPanelModel GetCdnSummary(GSTR4A gstr4A)
        {
            var _smObj = new GSTRSummaryPanelModel { SectionTitle = "CDNR", ViewMode = gstr4A?.ViewMode };
            // Counts distinct supplier GSTINs among note rows that carry a Ctin, note number or
            // note value.
            _smObj.NoOfSupplier = gstr4A?.CDNR?
                .Where(x => x.Ctin != null || x.NoteValue != null || x.NoteNumber != null)
                .Select(x => x.Ctin)
                .Distinct().Count().ToString();

            // When gstr4A or CDNR is null, the whole chain evaluates to null instead of a count,
            // so "0" is substituted here.
            if (_smObj.NoOfSupplier == null)
                _smObj.NoOfSupplier = "0";

            // Eight header fields identify a note, so the item rows of one note count once. A note
            // split over four items contributes 1 to the record count.
            _smObj.NoOfRecords = gstr4A?.CDNR
                ?.Where(x => x.Ctin != null || x.NoteNumber != null || x.NoteValue != null)
                .Select(x => new
                {
                    x.Ctin,
                    x.NoteNumber,
                    x.NoteDate,
                    x.PreGSTRegime,
                    x.InvoiceNumber,
                    x.InvoiceDate,
                    x.NoteType,
                    x.NoteValue
                })
                .Distinct().Count().ToString();

            if (_smObj.NoOfRecords == null)
                _smObj.NoOfRecords = "0";

            // NoteValue is summed once per distinct note header. A 600 note with two item rows
            // adds 600. Unlike the B2B panels, this total is N2 formatted.
            _smObj.TotalInvoiceNoteVoucherValue = Math.Round(Convert.ToDouble(gstr4A?.CDNR?
                .Where(x => x.Ctin != null || x.NoteNumber != null || x.NoteValue != null)
                .Select(x => new
                {
                    x.Ctin,
                    x.NoteNumber,
                    x.NoteDate,
                    x.PreGSTRegime,
                    x.InvoiceNumber,
                    x.InvoiceDate,
                    x.NoteType,
                    x.NoteValue
                })
               .Distinct().Sum(t => t.NoteValue)), 2).ToString("N2");

            // Item-level amounts are summed over all note rows, so header-only rows of notes
            // without items add nothing.
            _smObj.TotalTaxableValue = Math.Round(Convert.ToDouble(gstr4A?.CDNR?
                .Where(x => x.Ctin != null || x.NoteNumber != null || x.NoteValue != null)
                .Sum(t => t.TaxableValue)), 2).ToString("N2");

            _smObj.TotalIGST = Math.Round(Convert.ToDouble(gstr4A?.CDNR?
                .Where(x => x.Ctin != null || x.NoteNumber != null || x.NoteValue != null)
                .Sum(t => t?.IgstAmount ?? 0)), 2).ToString("N2");

            _smObj.TotalCGST = Math.Round(Convert.ToDouble(gstr4A?.CDNR?
                .Where(x => x.Ctin != null || x.NoteNumber != null || x.NoteValue != null)
                .Sum(t => t?.CgstAmount ?? 0)), 2).ToString("N2");

            _smObj.TotalSGST = Math.Round(Convert.ToDouble(gstr4A?.CDNR?
                .Where(x => x.Ctin != null || x.NoteNumber != null || x.NoteValue != null)
                .Sum(t => t?.SgstAmount ?? 0)), 2).ToString("N2");

            _smObj.TotalCess = Math.Round(Convert.ToDouble(gstr4A?.CDNR?
                .Where(x => x.Ctin != null || x.NoteNumber != null || x.NoteValue != null)
                .Sum(t => t?.CessAmount ?? 0)), 2).ToString("N2");

            // Total tax adds IGST, CGST, SGST and cess per row. Null amounts count as zero.
            _smObj.TotalTax = Math.Round(Convert.ToDouble(gstr4A?.CDNR?
                .Where(x => x.Ctin != null || x.NoteNumber != null || x.NoteValue != null)
                .Sum(t => (t?.IgstAmount ?? 0) + (t?.CgstAmount ?? 0) + (t?.SgstAmount ?? 0) + (t?.CessAmount ?? 0))), 2).ToString("N2");
            return _smObj;
        }


        /// <summary>
        /// Same as GetCdnSummary, applied to CDNRA rows. TotalNoteValue is used in place of
        /// NoteValue in the filter, the key and the sum.
        /// </summary>
        public static GSTRSummaryPanelModel GetCdnaSummary(GSTR4A gstr4A)
        {
            var _smObj = new GSTRSummaryPanelModel { SectionTitle = "CDNRA", ViewMode = gstr4A?.ViewMode };
            // A null CDNRA produces null here, which the next check replaces with "0".
            _smObj.NoOfSupplier = gstr4A?.CDNRA?
                .Where(x => x.Ctin != null || x.NoteNumber != null || x.TotalNoteValue != null)
                .Select(x => x.Ctin)
                .Distinct().Count().ToString();
            if (_smObj.NoOfSupplier == null)
                _smObj.NoOfSupplier = "0";

            // The key does not include the original note number or date. Two amendments that agree
            // on every listed field count as one record.
            _smObj.NoOfRecords = gstr4A?.CDNRA?
                .Where(x => x.Ctin != null || x.NoteNumber != null || x.TotalNoteValue != null)
                .Select(x => new
                {
                    x.Ctin,
                    x.NoteNumber,
                    x.NoteDate,
                    x.PreGSTRegime,
                    x.InvoiceNumber,
                    x.InvoiceDate,
                    x.NoteType,
                    x.TotalNoteValue
                })
                .Distinct().Count().ToString();

            if (_smObj.NoOfRecords == null)
                _smObj.NoOfRecords = "0";

            // Each amended note's TotalNoteValue is added once per distinct header, then rounded
            // and N2 formatted.
            _smObj.TotalInvoiceNoteVoucherValue = Math.Round(Convert.ToDouble(gstr4A?.CDNRA?
                .Where(x => x.Ctin != null || x.NoteNumber != null || x.TotalNoteValue != null)
                .Select(x => new
                {
                    x.Ctin,
                    x.NoteNumber,
                    x.NoteDate,
                    x.PreGSTRegime,
                    x.InvoiceNumber,
                    x.InvoiceDate,
                    x.NoteType,
                    x.TotalNoteValue
                })
               .Distinct().Sum(t => t.TotalNoteValue)), 2).ToString("N2");

            _smObj.TotalTaxableValue = Math.Round(Convert.ToDouble(gstr4A?.CDNRA?
                .Where(x => x.Ctin != null || x.NoteNumber != null || x.TotalNoteValue != null)
                .Sum(t => t.TaxableValue)), 2).ToString("N2");

            _smObj.TotalIGST = Math.Round(Convert.ToDouble(gstr4A?.CDNRA?
                .Where(x => x.Ctin != null || x.NoteNumber != null || x.TotalNoteValue != null)
                .Sum(t => t?.IgstAmount ?? 0)), 2).ToString("N2");

            _smObj.TotalCGST = Math.Round(Convert.ToDouble(gstr4A?.CDNRA?
                .Where(x => x.Ctin != null || x.NoteNumber != null || x.TotalNoteValue != null)
                .Sum(t => t?.CgstAmount ?? 0)), 2).ToString("N2");

            _smObj.TotalSGST = Math.Round(Convert.ToDouble(gstr4A?.CDNRA?
                .Where(x => x.Ctin != null || x.NoteNumber != null || x.TotalNoteValue != null)
                .Sum(t => t?.SgstAmount ?? 0)), 2).ToString("N2");

            _smObj.TotalCess = Math.Round(Convert.ToDouble(gstr4A?.CDNRA?
                .Where(x => x.Ctin != null || x.NoteNumber != null || x.TotalNoteValue != null)
                .Sum(t => t?.CessAmount ?? 0)), 2).ToString("N2");

            _smObj.TotalTax = Math.Round(Convert.ToDouble(gstr4A?.CDNRA?
                .Where(x => x.Ctin != null || x.NoteNumber != null || x.TotalNoteValue != null)
                .Sum(t => (t?.IgstAmount ?? 0) + (t?.CgstAmount ?? 0) + (t?.SgstAmount ?? 0) + (t?.CessAmount ?? 0))), 2).ToString("N2");
            return _smObj;
        }

        /// <summary>
        /// Builds the TDS panel from one-row-per-deduction data. Taxable value, IGST and cess are
        /// shown as "NA" because the rows carry no such columns.
        /// </summary>
        public static GSTRSummaryPanelModel GetTDSSummary(GSTR4A gstr4A)
        {
            GSTRSummaryPanelModel _smObj = new GSTRSummaryPanelModel { SectionTitle = "TDS", ViewMode = gstr4A?.ViewMode };
            // A row qualifies if it has a deductor GSTIN or a deducted amount. Distinct GSTINs
            // give the supplier count, with "0" substituted when TDS is null.
            _smObj.NoOfSupplier = gstr4A?.TDS?
                .Where(x => x.Gstin != null || x.AmountDeducted != null)
                .Select(x => x.Gstin)
                .Distinct().Count().ToString();
            if (_smObj.NoOfSupplier == null)
                _smObj.NoOfSupplier = "0";

            // Records are distinct by (Gstin, AmountDeducted) only. Two deductions of 100 from the
            // same GSTIN count as one record, while 100 and 150 count as two.
            _smObj.NoOfRecords = gstr4A?.TDS?
                .Where(x => x.Gstin != null || x.AmountDeducted != null)
                .Select(x => new
                {
                    x.Gstin,
                    x.AmountDeducted
                })
               .Distinct().Count().ToString();

            if (_smObj.NoOfRecords == null)
                _smObj.NoOfRecords = "0";

            // Uses the same two-field Distinct, so in the example above the 100 is added once,
            // giving 100 rather than 200.
            _smObj.TotalInvoiceNoteVoucherValue = Math.Round(Convert.ToDouble(gstr4A?.TDS?
                .Where(x => x.Gstin != null || x.AmountDeducted != null)
                .Select(x => new
                {
                    x.Gstin,
                    x.AmountDeducted
                })
               .Distinct().Sum(t => t.AmountDeducted)), 2).ToString("N2");

            // TDS rows have no taxable value or IGST, so these fields show text instead of a
            // number.
            _smObj.TotalTaxableValue = "NA";
            _smObj.TotalIGST = "NA";

            // Unlike the record count and deducted total, CGST and SGST are summed over every
            // qualifying row without deduplication.
            _smObj.TotalCGST = Math.Round(Convert.ToDouble(gstr4A?.TDS?
                .Where(x => x.Gstin != null || x.AmountDeducted != null)
                .Sum(t => t?.CgstAmount ?? 0)), 2).ToString("N2");

            _smObj.TotalSGST = Math.Round(Convert.ToDouble(gstr4A?.TDS?
                .Where(x => x.Gstin != null || x.AmountDeducted != null)
                .Sum(t => t?.SgstAmount ?? 0)), 2).ToString("N2");

            _smObj.TotalCess = "NA";

            // Total tax here is only CGST plus SGST per row, since TDS rows carry no IGST or cess.
            _smObj.TotalTax = Math.Round(Convert.ToDouble(gstr4A?.TDS?
                .Where(x => x.Gstin != null || x.AmountDeducted != null)
                .Sum(t => (t?.CgstAmount ?? 0) + (t?.SgstAmount ?? 0))), 2).ToString("N2");
            return _smObj;
        }

    }
}
