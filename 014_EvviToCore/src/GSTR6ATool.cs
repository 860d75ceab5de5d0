/*
 * Flattens the b2b, b2ba, cdn and cdna sections of a parsed GSTR6A JSON object into row
 * collections on a GSTR6A model, then condenses each collection into a GSTRSummaryPanelModel of
 * display strings. Each extract method walks supplier groups, then their invoices or notes, then
 * line items. It emits one row per item, or one per invoice that has no item list, and copies the
 * invoice-level fields onto every row with null text turned into "" and null amounts into 0. The
 * summary methods read only the collection stored on the model, so the matching extract call must
 * run first for the totals to reflect the JSON. Counts and invoice values de-duplicate the
 * repeated invoice-level fields, while tax totals add up every row.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using EvviTo.JsonModels;

namespace EvviTo.Core
{
    /// <summary>
    /// Holds no fields; all state lives in the GSTR6A model passed to each method, and each extract
    /// method overwrites just one collection on it.
    /// </summary>
    public static class GSTR6ATool
    {
        #region Extract Sections from JSON method
        /// <summary>
        /// Extract B2B data from the JSON object into the GSTR6A model.
        /// </summary>
        /// <param name="jGSTR6A">Object of Json.</param>
        /// <param name="dsGstr6A">Model that receives the extracted rows.</param>
        public static void ExtractB2bFromJSon(GSTR6AJson jGSTR6A, GSTR6A dsGstr6A)
        {
            // A fresh collection is filled and assigned at the end, so any B2B rows already on the
            // model are replaced rather than appended to.
            ObservableCollection<GSTR6A.B2bInvoices> b2bInvoices = new ObservableCollection<GSTR6A.B2bInvoices>();
            // With ?. a null b2b list makes the comparison null > 0, which is false, so a null
            // list and an empty list both skip the loops and leave an empty collection.
            if (jGSTR6A.b2b?.Count > 0)
            {
                foreach (var b2bData in jGSTR6A.b2b)
                {
                    // Each supplier group's inv list must be non-null, because foreach over a null
                    // list throws NullReferenceException.
                    foreach (var b2bInvoice in b2bData.inv)
                    {
                        // An invoice without an item list yields exactly one row holding only
                        // invoice-level values; SerialNo, Rate and the per-item tax fields are not
                        // assigned on that row.
                        if (b2bInvoice.itms == null)
                        {
                            GSTR6A.B2bInvoices invoice = new GSTR6A.B2bInvoices();
                            // Ctin comes from the supplier group, so every row built from one
                            // group shares it, and because null becomes "" these rows never carry
                            // a null Ctin.
                            invoice.Ctin =  null == b2bData?.ctin ? "" : b2bData?.ctin;
                            invoice.CounterPartyFilingStatus =  null == b2bInvoice?.cfs ? "": b2bInvoice?.cfs;
                            invoice.CounterPartyFilingPeriod =  null == b2bInvoice?.cfp ? "" : b2bInvoice?.cfp;
                            invoice.Checksum =  null == b2bInvoice?.chksum ? "" : b2bInvoice?.chksum;
                            invoice.InvoiceNumber =  null == b2bInvoice?.inum ? "" : b2bInvoice?.inum;
                            // Dates are copied with no default, unlike the text and amount fields
                            // around them.
                            invoice.InvoiceDate = b2bInvoice.idt;
                            invoice.InvoiceType =  null == b2bInvoice?.inv_typ ? "" : b2bInvoice?.inv_typ;
                            invoice.PlaceOfSupply =  null == b2bInvoice?.pos ? "" : b2bInvoice?.pos;
                            invoice.ReverseCharge =  null == b2bInvoice?.rchrg ? "" : b2bInvoice?.rchrg;
                            invoice.SourceType =  null == b2bInvoice?.srctyp ? "" : b2bInvoice?.srctyp;
                            invoice.IRN =  null == b2bInvoice?.irn ? "" : b2bInvoice?.irn;
                            invoice.IRNDate = b2bInvoice.irngendate;
                            // Invoice-level amounts: null becomes 0, otherwise the JSON value is
                            // kept as it is.
                            invoice.InvoiceValue = null == b2bInvoice?.val ? 0 : b2bInvoice?.val;
                            invoice.InvoiceTaxableValue = null == b2bInvoice?.txval ? 0 : b2bInvoice?.txval;
                            invoice.InvoiceIgstAmount = null == b2bInvoice?.iamt ? 0 : b2bInvoice?.iamt;
                            invoice.InvoiceCgstAmount = null == b2bInvoice?.camt ? 0 : b2bInvoice?.camt;
                            invoice.InvoiceSgstAmount = null == b2bInvoice?.samt ? 0 : b2bInvoice?.samt;
                            invoice.InvoiceCessAmount = null == b2bInvoice?.csamt ? 0 : b2bInvoice?.csamt;
                            // One row per item-less invoice, so such an invoice still counts in
                            // the summary record and invoice-value totals.
                            b2bInvoices.Add(invoice);
                        }
                        else
                        {
                            // One row per item, each repeating every invoice-level field; an
                            // invoice with 3 items gives 3 rows with the same InvoiceNumber and
                            // InvoiceValue but their own SerialNo and item tax. An item list that
                            // is present but empty produces no row at all for that invoice.
                            foreach (var b2bItem in b2bInvoice.itms)
                            {
                                GSTR6A.B2bInvoices invoice = new GSTR6A.B2bInvoices();
                                invoice.Ctin =  null == b2bData?.ctin ? "" : b2bData?.ctin;
                                invoice.CounterPartyFilingStatus =  null == b2bInvoice?.cfs ? "" : b2bInvoice?.cfs;
                                invoice.CounterPartyFilingPeriod =  null == b2bInvoice?.cfp ? "" : b2bInvoice?.cfp;
                                invoice.Checksum =  null == b2bInvoice?.chksum ? "" : b2bInvoice?.chksum;
                                invoice.InvoiceNumber =  null == b2bInvoice?.inum ? "" : b2bInvoice?.inum;
                                invoice.InvoiceDate = b2bInvoice.idt;
                                invoice.InvoiceType =  null == b2bInvoice?.inv_typ ? "" : b2bInvoice?.inv_typ;
                                invoice.PlaceOfSupply =  null == b2bInvoice?.pos ? "" : b2bInvoice?.pos;
                                invoice.ReverseCharge =  null == b2bInvoice?.rchrg ? "" : b2bInvoice?.rchrg;
                                invoice.SourceType =  null == b2bInvoice?.srctyp ? "" : b2bInvoice?.srctyp;
                                invoice.IRN =  null == b2bInvoice?.irn ? "" : b2bInvoice?.irn;
                                invoice.IRNDate = b2bInvoice.irngendate;
                                invoice.InvoiceValue = null == b2bInvoice?.val ? 0 : b2bInvoice?.val;
                                invoice.InvoiceTaxableValue = null == b2bInvoice?.txval ? 0 : b2bInvoice?.txval;
                                invoice.InvoiceIgstAmount = null == b2bInvoice?.iamt ? 0 : b2bInvoice?.iamt;
                                invoice.InvoiceCgstAmount = null == b2bInvoice?.camt ? 0 : b2bInvoice?.camt;
                                invoice.InvoiceSgstAmount = null == b2bInvoice?.samt ? 0 : b2bInvoice?.samt;
                                invoice.InvoiceCessAmount = null == b2bInvoice?.csamt ? 0 : b2bInvoice?.csamt;
                                // A missing item or item number gives SerialNo 0 instead of null.
                                invoice.SerialNo = b2bItem?.num ?? 0;
                                // Without itm_det the row keeps only invoice-level amounts; the
                                // summaries add a null item amount as 0.
                                if (null != b2bItem.itm_det)
                                {
                                    // These item-level rate and tax values, not the invoice-level
                                    // amounts, are what GetB2bSummary adds into its IGST, CGST,
                                    // SGST, cess and tax totals.
                                    invoice.Rate = null == b2bItem?.itm_det?.rt ? 0 : b2bItem?.itm_det?.rt;
                                    invoice.IgstAmount = null == b2bItem?.itm_det?.iamt ? 0 : b2bItem?.itm_det?.iamt;
                                    invoice.CgstAmount = null == b2bItem?.itm_det?.camt ? 0 : b2bItem?.itm_det?.camt;
                                    invoice.SgstAmount = null == b2bItem?.itm_det?.samt ? 0 : b2bItem?.itm_det?.samt;
                                    invoice.CessAmount = null == b2bItem?.itm_det?.csamt ? 0 : b2bItem?.itm_det?.csamt;
                                }
                                b2bInvoices.Add(invoice);
                            }
                        }
                    }
                }
            }
            // Assigned even when empty, so after this call B2B is never left at an earlier value.
            dsGstr6A.B2B = b2bInvoices;
        }

        /// <summary>
        /// Same flattening as ExtractB2bFromJSon, applied to the b2ba section and storing into
        /// B2BA; it also copies the original invoice number and date, and does not copy source type
        /// or IRN.
        /// </summary>
        public static void ExtractB2baFromJSon(GSTR6AJson jGSTR6A, GSTR6A dsGstr6A)
        {
            ObservableCollection<GSTR6A.B2baInvoices> b2baInvoices = new ObservableCollection<GSTR6A.B2baInvoices>();
            // A null or empty b2ba list skips the loops and leaves B2BA as an empty collection.
            if (jGSTR6A.b2ba?.Count > 0)
            {
                foreach (var b2baData in jGSTR6A.b2ba)
                {
                    // Each group's inv list must be non-null for this foreach.
                    foreach (var b2baInvoice in b2baData.inv)
                    {
                        // No item list means one row with invoice-level values only; Rate,
                        // SerialNo and the item tax fields are not assigned.
                        if (b2baInvoice.itms == null)
                        {
                            GSTR6A.B2baInvoices invoice = new GSTR6A.B2baInvoices();
                            invoice.Ctin =  null == b2baData?.ctin ? "" : b2baData?.ctin;
                            invoice.CounterPartyFilingStatus =  null == b2baInvoice?.cfs ? "" : b2baInvoice?.cfs;
                            invoice.CounterPartyFilingPeriod =  null == b2baInvoice?.cfp ? "" : b2baInvoice?.cfp;
                            invoice.Checksum =  null == b2baInvoice?.chksum ? "" : b2baInvoice?.chksum;
                            // OriginalInvoiceNumber defaults to "" like the other text fields,
                            // while OriginalInvoiceDate below is copied without a default.
                            invoice.OriginalInvoiceNumber =  null == b2baInvoice?.oinum ? "" : b2baInvoice?.oinum;
                            invoice.InvoiceNumber =  null == b2baInvoice?.inum ? "" : b2baInvoice?.inum;
                            invoice.InvoiceType =  null == b2baInvoice?.inv_typ ? "" : b2baInvoice?.inv_typ;
                            invoice.InvoiceDate = b2baInvoice.idt;
                            invoice.PlaceOfSupply =  null == b2baInvoice?.pos ? "" : b2baInvoice?.pos;
                            invoice.OriginalInvoiceDate = b2baInvoice.oidt;
                            invoice.InvoiceValue = null == b2baInvoice?.val ? 0 : b2baInvoice?.val;
                            invoice.InvoiceTaxableValue = null == b2baInvoice?.txval ? 0 : b2baInvoice?.txval;
                            invoice.InvoiceIgstAmount = null == b2baInvoice?.iamt ? 0 : b2baInvoice?.iamt;
                            invoice.InvoiceCgstAmount = null == b2baInvoice?.camt ? 0 : b2baInvoice?.camt;
                            invoice.InvoiceSgstAmount = null == b2baInvoice?.samt ? 0 : b2baInvoice?.samt;
                            invoice.InvoiceCessAmount = null == b2baInvoice?.csamt ? 0 : b2baInvoice?.csamt;
                            b2baInvoices.Add(invoice);
                        }
                        else
                        {
                            // One row per item repeating the invoice-level fields, as in the B2B
                            // extraction; an empty item list yields no row.
                            foreach (var b2baItem in b2baInvoice.itms)
                            {
                                GSTR6A.B2baInvoices invoice = new GSTR6A.B2baInvoices();
                                invoice.Ctin =  null == b2baData?.ctin ? "" : b2baData?.ctin;
                                invoice.CounterPartyFilingStatus =  null == b2baInvoice?.cfs ? "" : b2baInvoice?.cfs;
                                invoice.CounterPartyFilingPeriod =  null == b2baInvoice?.cfp ? "" : b2baInvoice?.cfp;
                                invoice.Checksum =  null == b2baInvoice?.chksum ? "" : b2baInvoice?.chksum;
                                invoice.OriginalInvoiceNumber =  null == b2baInvoice?.oinum ? "" : b2baInvoice?.oinum;
                                invoice.InvoiceNumber =  null == b2baInvoice?.inum ? "" : b2baInvoice?.inum;
                                invoice.InvoiceType =  null == b2baInvoice?.inv_typ ? "" : b2baInvoice?.inv_typ;
                                invoice.InvoiceDate = b2baInvoice.idt;
                                invoice.PlaceOfSupply =  null == b2baInvoice?.pos ? "" : b2baInvoice?.pos;
                                invoice.OriginalInvoiceDate = b2baInvoice.oidt;
                                invoice.InvoiceValue = null == b2baInvoice?.val ? 0 : b2baInvoice?.val;
                                invoice.InvoiceTaxableValue = null == b2baInvoice?.txval ? 0 : b2baInvoice?.txval;
                                invoice.InvoiceIgstAmount = null == b2baInvoice?.iamt ? 0 : b2baInvoice?.iamt;
                                invoice.InvoiceCgstAmount = null == b2baInvoice?.camt ? 0 : b2baInvoice?.camt;
                                invoice.InvoiceSgstAmount = null == b2baInvoice?.samt ? 0 : b2baInvoice?.samt;
                                invoice.InvoiceCessAmount = null == b2baInvoice?.csamt ? 0 : b2baInvoice?.csamt;
                                // Missing item number becomes 0.
                                invoice.SerialNo = b2baItem?.num ?? 0;
                                // Item tax fields are set only when itm_det is present.
                                if (null != b2baItem.itm_det)
                                {
                                    invoice.Rate = null == b2baItem?.itm_det?.rt ? 0 : b2baItem?.itm_det?.rt;
                                    invoice.IgstAmount = null == b2baItem?.itm_det?.iamt ? 0 : b2baItem?.itm_det?.iamt;
                                    invoice.CgstAmount = null == b2baItem?.itm_det?.camt ? 0 : b2baItem?.itm_det?.camt;
                                    invoice.SgstAmount = null == b2baItem?.itm_det?.samt ? 0 : b2baItem?.itm_det?.samt;
                                    invoice.CessAmount = null == b2baItem?.itm_det?.csamt ? 0 : b2baItem?.itm_det?.csamt;
                                }
                                b2baInvoices.Add(invoice);
                            }
                        }
                    }
                }
            }
            // Replaces the model's B2BA collection, empty or not.
            dsGstr6A.B2BA = b2baInvoices;
        }
        /// <summary>
        /// Flattens the cdn section into CDN rows, reading each group's nt list in place of inv and
        /// adding the note number, note date, note type, delink flag and PreGSTRegime to the
        /// invoice-level fields.
        /// </summary>
        public static void ExtractCdnFromJSon(GSTR6AJson jGSTR6A, GSTR6A dsGstr6A)
        {
            ObservableCollection<GSTR6A.CDNInvoices> cdnInvoices = new ObservableCollection<GSTR6A.CDNInvoices>();
            // Null and empty cdn lists both skip the loops, giving an empty CDN collection.
            if (jGSTR6A.cdn?.Count > 0)
            {
                foreach (var cdnData in jGSTR6A.cdn)
                {
                    // Each group's nt list must be non-null for this foreach.
                    foreach (var cdnInvoice in cdnData.nt)
                    {
                        // A note with no item list yields a single row holding only note-level
                        // values.
                        if (cdnInvoice.itms == null)
                        {
                            GSTR6A.CDNInvoices invoice = new GSTR6A.CDNInvoices();
                            invoice.Ctin =  null == cdnData?.ctin ? "" : cdnData?.ctin;
                            invoice.CounterPartyFilingStatus =  null == cdnInvoice?.cfs ? "" : cdnInvoice?.cfs;
                            invoice.CounterPartyFilingPeriod =  null == cdnInvoice?.cfp ? "" : cdnInvoice?.cfp;
                            invoice.Checksum =  null == cdnInvoice?.chksum ? "" : cdnInvoice?.chksum;
                            // DelinkFlag and PreGSTRegime are text here and default to "" when
                            // null.
                            invoice.DelinkFlag =  null == cdnInvoice?.d_flag ? "" : cdnInvoice?.d_flag;
                            invoice.InvoiceValue = null == cdnInvoice?.val ? 0 : cdnInvoice?.val;
                            invoice.PlaceOfSupply =  null == cdnInvoice?.pos ? "" : cdnInvoice?.pos;
                            invoice.NoteNumber =  null == cdnInvoice?.nt_num ? "" : cdnInvoice?.nt_num;
                            // Note and invoice dates are copied without a default.
                            invoice.NoteDate = cdnInvoice.nt_dt;
                            invoice.NoteNumber =  null == cdnInvoice?.nt_num ? "" : cdnInvoice?.nt_num;
                            invoice.InvoiceNumber =  null == cdnInvoice?.inum ? "" : cdnInvoice?.inum;
                            invoice.InvoiceDate = cdnInvoice.idt;
                            invoice.PreGSTRegime =  null == cdnInvoice?.p_gst ? "" : cdnInvoice?.p_gst;
                            invoice.NoteType =  null == cdnInvoice?.ntty ? "" : cdnInvoice?.ntty;
                            invoice.SourceType =  null == cdnInvoice?.srctyp ? "" : cdnInvoice?.srctyp;
                            invoice.IRN =  null == cdnInvoice?.irn ? "" : cdnInvoice?.irn;
                            invoice.IRNDate = cdnInvoice.irngendate;
                            // Note-level amounts default to 0 when null; they are repeated on
                            // every item row of the same note.
                            invoice.InvoiceTaxableValue = null == cdnInvoice?.txval ? 0 : cdnInvoice?.txval;
                            invoice.InvoiceIgstAmount = null == cdnInvoice?.iamt ? 0 : cdnInvoice?.iamt;
                            invoice.InvoiceCgstAmount = null == cdnInvoice?.camt ? 0 : cdnInvoice?.camt;
                            invoice.InvoiceSgstAmount = null == cdnInvoice?.samt ? 0 : cdnInvoice?.samt;
                            invoice.InvoiceCessAmount = null == cdnInvoice?.csamt ? 0 : cdnInvoice?.csamt;
                            cdnInvoices.Add(invoice);
                        }
                        else
                        {
                            // One row per item, each carrying the full set of note-level fields; a
                            // note whose item list is present but empty adds no row.
                            foreach (var cdnItem in cdnInvoice.itms)
                            {
                                GSTR6A.CDNInvoices invoice = new GSTR6A.CDNInvoices();
                                invoice.Ctin =  null == cdnData?.ctin ? "" : cdnData?.ctin;
                                invoice.CounterPartyFilingStatus =  null == cdnInvoice?.cfs ? "" : cdnInvoice?.cfs;
                                invoice.CounterPartyFilingPeriod =  null == cdnInvoice?.cfp ? "" : cdnInvoice?.cfp;
                                invoice.Checksum =  null == cdnInvoice?.chksum ? "" : cdnInvoice?.chksum;
                                invoice.DelinkFlag =  null == cdnInvoice?.d_flag ? "" : cdnInvoice?.d_flag;
                                invoice.InvoiceValue = null == cdnInvoice?.val ? 0 : cdnInvoice?.val;
                                invoice.PlaceOfSupply =  null == cdnInvoice?.pos ? "" : cdnInvoice?.pos;
                                invoice.NoteNumber =  null == cdnInvoice?.nt_num ? "" : cdnInvoice?.nt_num;
                                invoice.NoteDate = cdnInvoice.nt_dt;
                                invoice.NoteNumber =  null == cdnInvoice?.nt_num ? "" : cdnInvoice?.nt_num;
                                invoice.InvoiceNumber =  null == cdnInvoice?.inum ? "" : cdnInvoice?.inum;
                                invoice.InvoiceDate = cdnInvoice.idt;
                                invoice.PreGSTRegime =  null == cdnInvoice?.p_gst ? "" : cdnInvoice?.p_gst;
                                invoice.NoteType =  null == cdnInvoice?.ntty ? "" : cdnInvoice?.ntty;
                                invoice.SourceType =  null == cdnInvoice?.srctyp ? "" : cdnInvoice?.srctyp;
                                invoice.IRN =  null == cdnInvoice?.irn ? "" : cdnInvoice?.irn;
                                invoice.IRNDate = cdnInvoice.irngendate;
                                invoice.InvoiceTaxableValue = null == cdnInvoice?.txval ? 0 : cdnInvoice?.txval;
                                invoice.InvoiceIgstAmount = null == cdnInvoice?.iamt ? 0 : cdnInvoice?.iamt;
                                invoice.InvoiceCgstAmount = null == cdnInvoice?.camt ? 0 : cdnInvoice?.camt;
                                invoice.InvoiceSgstAmount = null == cdnInvoice?.samt ? 0 : cdnInvoice?.samt;
                                invoice.InvoiceCessAmount = null == cdnInvoice?.csamt ? 0 : cdnInvoice?.csamt;
                                // Item rate and tax amounts are copied only when itm_det is
                                // present; GetCdnSummary sums these per row.
                                if (null != cdnItem.itm_det)
                                {
                                    invoice.Rate = null == cdnItem?.itm_det?.rt ? 0 : cdnItem?.itm_det?.rt;
                                    invoice.IgstAmount = null == cdnItem?.itm_det?.iamt ? 0 : cdnItem?.itm_det?.iamt;
                                    invoice.CgstAmount = null == cdnItem?.itm_det?.camt ? 0 : cdnItem?.itm_det?.camt;
                                    invoice.SgstAmount = null == cdnItem?.itm_det?.samt ? 0 : cdnItem?.itm_det?.samt;
                                    invoice.CessAmount = null == cdnItem?.itm_det?.csamt ? 0 : cdnItem?.itm_det?.csamt;
                                }
                                cdnInvoices.Add(invoice);
                            }
                        }
                    }
                }
            }
            // Replaces the model's CDN collection.
            dsGstr6A.CDN = cdnInvoices;
        }
        /// <summary>
        /// Flattens the cdna section into CDNA rows the same way as ExtractCdnFromJSon, adding the
        /// original note number and date; source type and IRN are not copied here.
        /// </summary>
        public static void ExtractCdnaFromJSon(GSTR6AJson jGSTR6A, GSTR6A dsGstr6A)
        {
            ObservableCollection<GSTR6A.CDNAInvoices> cdnaInvoices = new ObservableCollection<GSTR6A.CDNAInvoices>();
            // Null and empty cdna lists both leave an empty CDNA collection.
            if (jGSTR6A.cdna?.Count > 0)
            {
                foreach (var cdnaData in jGSTR6A.cdna)
                {
                    // Each group's nt list must be non-null for this foreach.
                    foreach (var cdnaInvoice in cdnaData.nt)
                    {
                        // No item list means one row with note-level values only.
                        if (cdnaInvoice.itms == null)
                        {
                            GSTR6A.CDNAInvoices invoice = new GSTR6A.CDNAInvoices();
                            invoice.Ctin =  null == cdnaData?.ctin ? "" : cdnaData?.ctin;
                            invoice.CounterPartyFilingStatus =  null == cdnaInvoice?.cfs ? "" : cdnaInvoice?.cfs;
                            invoice.CounterPartyFilingPeriod =  null == cdnaInvoice?.cfp ? "" : cdnaInvoice?.cfp;
                            invoice.InvoiceValue = null == cdnaInvoice?.val ? 0 : cdnaInvoice?.val;
                            invoice.NoteNumber =  null == cdnaInvoice?.nt_num ? "" : cdnaInvoice?.nt_num;
                            invoice.PreGSTRegime =  null == cdnaInvoice?.p_gst ? "" : cdnaInvoice?.p_gst;
                            invoice.InvoiceDate = cdnaInvoice.idt;
                            invoice.NoteDate = cdnaInvoice.nt_dt;
                            invoice.NoteType =  null == cdnaInvoice?.ntty ? "" : cdnaInvoice?.ntty;
                            invoice.InvoiceNumber =  null == cdnaInvoice?.inum ? "" : cdnaInvoice?.inum;
                            // OriginalNoteNumber defaults to "" when null; OriginalNoteDate on the
                            // next line is copied as it is.
                            invoice.OriginalNoteNumber =  null == cdnaInvoice?.ont_num ? "" : cdnaInvoice?.ont_num;
                            invoice.OriginalNoteDate = cdnaInvoice.ont_dt;
                            invoice.InvoiceTaxableValue = null == cdnaInvoice?.txval ? 0 : cdnaInvoice?.txval;
                            invoice.InvoiceIgstAmount = null == cdnaInvoice?.iamt ? 0 : cdnaInvoice?.iamt;
                            invoice.InvoiceCgstAmount = null == cdnaInvoice?.camt ? 0 : cdnaInvoice?.camt;
                            invoice.InvoiceSgstAmount = null == cdnaInvoice?.samt ? 0 : cdnaInvoice?.samt;
                            invoice.InvoiceCessAmount = null == cdnaInvoice?.csamt ? 0 : cdnaInvoice?.csamt;
                            invoice.Checksum =  null == cdnaInvoice?.chksum ? "" : cdnaInvoice?.chksum;
                            invoice.DelinkFlag =  null == cdnaInvoice?.d_flag ? "" : cdnaInvoice?.d_flag;
                            invoice.PlaceOfSupply =  null == cdnaInvoice?.pos ? "" : cdnaInvoice?.pos;
                            cdnaInvoices.Add(invoice);
                        }
                        else
                        {
                            // One row per item with the note-level fields repeated; an empty item
                            // list yields no row.
                            foreach (var cdnaItem in cdnaInvoice.itms)
                            {
                                GSTR6A.CDNAInvoices invoice = new GSTR6A.CDNAInvoices();
                                invoice.Ctin =  null == cdnaData?.ctin ? "" : cdnaData?.ctin;
                                invoice.CounterPartyFilingStatus =  null == cdnaInvoice?.cfs ? "" : cdnaInvoice?.cfs;
                                invoice.CounterPartyFilingPeriod =  null == cdnaInvoice?.cfp ? "" : cdnaInvoice?.cfp;
                                invoice.InvoiceValue = null == cdnaInvoice?.val ? 0 : cdnaInvoice?.val;
                                invoice.NoteNumber =  null == cdnaInvoice?.nt_num ? "" : cdnaInvoice?.nt_num;
                                invoice.PreGSTRegime =  null == cdnaInvoice?.p_gst ? "" : cdnaInvoice?.p_gst;
                                invoice.InvoiceDate = cdnaInvoice.idt;
                                invoice.NoteDate = cdnaInvoice.nt_dt;
                                invoice.NoteType =  null == cdnaInvoice?.ntty ? "" : cdnaInvoice?.ntty;
                                invoice.InvoiceNumber =  null == cdnaInvoice?.inum ? "" : cdnaInvoice?.inum;
                                invoice.OriginalNoteNumber =  null == cdnaInvoice?.ont_num ? "" : cdnaInvoice?.ont_num;
                                invoice.OriginalNoteDate = cdnaInvoice.ont_dt;
                                invoice.InvoiceTaxableValue = null == cdnaInvoice?.txval ? 0 : cdnaInvoice?.txval;
                                invoice.InvoiceIgstAmount = null == cdnaInvoice?.iamt ? 0 : cdnaInvoice?.iamt;
                                invoice.InvoiceCgstAmount = null == cdnaInvoice?.camt ? 0 : cdnaInvoice?.camt;
                                invoice.InvoiceSgstAmount = null == cdnaInvoice?.samt ? 0 : cdnaInvoice?.samt;
                                invoice.InvoiceCessAmount = null == cdnaInvoice?.csamt ? 0 : cdnaInvoice?.csamt;
                                invoice.Checksum =  null == cdnaInvoice?.chksum ? "" : cdnaInvoice?.chksum;
                                invoice.DelinkFlag =  null == cdnaInvoice?.d_flag ? "" : cdnaInvoice?.d_flag;
                                invoice.PlaceOfSupply =  null == cdnaInvoice?.pos ? "" : cdnaInvoice?.pos;
                                // Missing item number becomes 0.
                                invoice.SerialNo = cdnaItem?.num ?? 0;
                                // Item rate and taxes are filled only when itm_det is present.
                                if (null != cdnaItem.itm_det)
                                {
                                    invoice.Rate = null == cdnaItem?.itm_det?.rt ? 0 : cdnaItem?.itm_det?.rt;
                                    invoice.IgstAmount = null == cdnaItem?.itm_det?.iamt ? 0 : cdnaItem?.itm_det?.iamt;
                                    invoice.CgstAmount = null == cdnaItem?.itm_det?.camt ? 0 : cdnaItem?.itm_det?.camt;
                                    invoice.SgstAmount = null == cdnaItem?.itm_det?.samt ? 0 : cdnaItem?.itm_det?.samt;
                                    invoice.CessAmount = null == cdnaItem?.itm_det?.csamt ? 0 : cdnaItem?.itm_det?.csamt;
                                }
                                cdnaInvoices.Add(invoice);
                            }
                        }
                    }
                }
            }
            // Replaces the model's CDNA collection.
            dsGstr6A.CDNA = cdnaInvoices;
        }
        #endregion
        /// <summary>
        /// Builds the B2B panel from gstr6A.B2B alone; every figure is a string, counts unformatted
        /// and most money totals rounded to 2 places and formatted with "N2" (group separators and
        /// two decimals in the current culture, e.g. 123456.789 gives "123,456.79" in an English
        /// culture).
        /// </summary>
        public static GSTRSummaryPanelModel GetB2bSummary(GSTR6A gstr6A)
        {
            GSTRSummaryPanelModel b2bSummary = new GSTRSummaryPanelModel();
            // Fixed title shown on the panel for this section.
            b2bSummary.SectionTitle = "B2B";
            // ViewMode is passed through unchanged; a null model gives null.
            b2bSummary.ViewMode = gstr6A?.ViewMode;
            // Counts distinct Ctin values among rows where at least one of Ctin, InvoiceValue or
            // InvoiceNumber is non-null; the extract methods never assign null to Ctin, so every
            // row they build passes. Rows with Ctin "A", "A", "B" and "" give "3", since "" counts
            // as its own supplier. A null model or B2B collection leaves this null.
            b2bSummary.NoOfSupplier = gstr6A?.B2B?.Where(x=> x.Ctin !=null || x.InvoiceValue !=null || x.InvoiceNumber !=null)?.
                                                        Select(x=> x.Ctin)?.Distinct()?.Count().ToString();

            // Anonymous types compare by all their properties, so Distinct collapses the item rows
            // of one invoice into a single record: an invoice split into 3 item rows counts as 1,
            // while two invoices with the same number but different dates count as 2.
            b2bSummary.NoOfRecords = gstr6A?.B2B?.Where(x => x.Ctin != null || x.InvoiceValue != null || x.InvoiceNumber != null)?.
                                                            Select(x => new { x.Ctin, x.InvoiceNumber, x.InvoiceDate, x.InvoiceValue, x.PlaceOfSupply ,x.InvoiceType})?.Distinct()?.Count().ToString();

            // Invoice value is summed over distinct invoice keys so that it is counted once per
            // invoice rather than once per item row; invoices of 1180 (3 items) and 500 (1 item)
            // give 4 rows, 2 keys and a total of 1680. This key omits PlaceOfSupply, and the
            // result is formatted with plain ToString() rather than "N2".
            b2bSummary.TotalInvoiceNoteVoucherValue = Math.Round(Convert.ToDouble(gstr6A?.B2B?.Where(x=> x.Ctin !=null || x.InvoiceValue !=null || x.InvoiceNumber !=null)?.
                                                            Select(x => new { x.Ctin, x.InvoiceType, x.InvoiceNumber, x.InvoiceDate, x.InvoiceValue })?.Distinct()?.Sum(t => t.InvoiceValue)),2).ToString();
            b2bSummary.TotalTaxableValue = Math.Round(Convert.ToDouble(gstr6A?.B2B?.Where(x => x.Ctin != null || x.InvoiceValue != null || x.InvoiceNumber != null)?.
                                                            Sum(t => t.TaxableValue)), 2).ToString("N2");
            // IGST is summed over every row using the item-level IgstAmount, with a null amount
            // counted as 0; Math.Round here uses its default midpoint-to-even rule before
            // formatting.
            b2bSummary.TotalIGST = Math.Round(Convert.ToDouble(gstr6A?.B2B?.Where(x => x.Ctin != null || x.InvoiceValue != null || x.InvoiceNumber != null)?.Sum(t => t?.IgstAmount ?? 0)), 2).ToString("N2");
            // CGST total, summed per row the same way as IGST.
            b2bSummary.TotalCGST = Math.Round(Convert.ToDouble(gstr6A?.B2B?.Where(x => x.Ctin != null || x.InvoiceValue != null || x.InvoiceNumber != null)?.Sum(t => t?.CgstAmount ?? 0)), 2).ToString("N2");
            // SGST total, summed per row the same way.
            b2bSummary.TotalSGST = Math.Round(Convert.ToDouble(gstr6A?.B2B?.Where(x => x.Ctin != null || x.InvoiceValue != null || x.InvoiceNumber != null)?.Sum(t => t?.SgstAmount ?? 0)), 2).ToString("N2");
            // Cess total, summed per row the same way.
            b2bSummary.TotalCess = Math.Round(Convert.ToDouble(gstr6A?.B2B?.Where(x => x.Ctin != null || x.InvoiceValue != null || x.InvoiceNumber != null)?.Sum(t => t?.CessAmount ?? 0)), 2).ToString("N2");
            // Adds the four item-level amounts per row, each null counted as 0, then rounds the
            // grand total once; a row with IGST 18 and cess 1 contributes 19.
            b2bSummary.TotalTax = Math.Round(Convert.ToDouble(gstr6A?.B2B?.Where(x => x.Ctin != null || x.InvoiceValue != null || x.InvoiceNumber != null)?.Sum(t => (t?.IgstAmount ?? 0) + (t?.CgstAmount ?? 0) + (t?.SgstAmount ?? 0) + (t?.CessAmount ?? 0))), 2).ToString("N2");
            // Returns a new panel each call; the model is only read.
            return b2bSummary;
        }
        /// <summary>
        /// Same calculations as GetB2bSummary applied to gstr6A.B2BA, so the same filter, distinct
        /// keys and per-row tax sums hold for amended rows.
        /// </summary>
        public static GSTRSummaryPanelModel GetB2baSummary(GSTR6A gstr6A)
        {
            GSTRSummaryPanelModel b2baSummary = new GSTRSummaryPanelModel();
            b2baSummary.SectionTitle = "B2BA";
            b2baSummary.ViewMode = gstr6A?.ViewMode;
            // Distinct Ctin count; a null model or B2BA collection leaves this null.
            b2baSummary.NoOfSupplier = gstr6A?.B2BA?.Where(x => x.Ctin != null || x.InvoiceValue != null || x.InvoiceNumber != null)?.
                                                        Select(x => x.Ctin)?.Distinct()?.Count().ToString();

            // Item rows of one amended invoice collapse into one record through the anonymous-type
            // key.
            b2baSummary.NoOfRecords = gstr6A?.B2BA?.Where(x => x.Ctin != null || x.InvoiceValue != null || x.InvoiceNumber != null)?.
                                                            Select(x => new { x.Ctin, x.InvoiceNumber, x.InvoiceDate, x.InvoiceValue, x.PlaceOfSupply, x.InvoiceType })?.Distinct()?.Count().ToString();

            // Amended invoice value counted once per distinct key and formatted without "N2".
            b2baSummary.TotalInvoiceNoteVoucherValue = Math.Round(Convert.ToDouble(gstr6A?.B2BA?.Where(x => x.Ctin != null || x.InvoiceValue != null || x.InvoiceNumber != null)?.
                                                            Select(x => new { x.Ctin, x.InvoiceType, x.InvoiceNumber, x.InvoiceDate, x.InvoiceValue })?.Distinct()?.Sum(t => t.InvoiceValue)), 2).ToString();
            // Taxable value summed over every row; null input ends as "0.00".
            b2baSummary.TotalTaxableValue = Math.Round(Convert.ToDouble(gstr6A?.B2BA?.Where(x => x.Ctin != null || x.InvoiceValue != null || x.InvoiceNumber != null)?.
                                                            Sum(t => t.TaxableValue)), 2).ToString("N2");
            // IGST, CGST, SGST and cess come from item-level amounts, so an amended invoice with
            // no item list adds only what its unset item fields yield, which is 0 when they are
            // null.
            b2baSummary.TotalIGST = Math.Round(Convert.ToDouble(gstr6A?.B2BA?.Where(x => x.Ctin != null || x.InvoiceValue != null || x.InvoiceNumber != null)?.Sum(t => t?.IgstAmount ?? 0)), 2).ToString("N2");
            b2baSummary.TotalCGST = Math.Round(Convert.ToDouble(gstr6A?.B2BA?.Where(x => x.Ctin != null || x.InvoiceValue != null || x.InvoiceNumber != null)?.Sum(t => t?.CgstAmount ?? 0)), 2).ToString("N2");
            b2baSummary.TotalSGST = Math.Round(Convert.ToDouble(gstr6A?.B2BA?.Where(x => x.Ctin != null || x.InvoiceValue != null || x.InvoiceNumber != null)?.Sum(t => t?.SgstAmount ?? 0)), 2).ToString("N2");
            b2baSummary.TotalCess = Math.Round(Convert.ToDouble(gstr6A?.B2BA?.Where(x => x.Ctin != null || x.InvoiceValue != null || x.InvoiceNumber != null)?.Sum(t => t?.CessAmount ?? 0)), 2).ToString("N2");
            // Per-row sum of the four item-level taxes, rounded once at the end.
            b2baSummary.TotalTax = Math.Round(Convert.ToDouble(gstr6A?.B2BA?.Where(x => x.Ctin != null || x.InvoiceValue != null || x.InvoiceNumber != null)?.Sum(t => (t?.IgstAmount ?? 0) + (t?.CgstAmount ?? 0) + (t?.SgstAmount ?? 0) + (t?.CessAmount ?? 0))), 2).ToString("N2");
            return b2baSummary;
        }
        /// <summary>
        /// Builds the CDN panel from gstr6A.CDN; the row filter tests NoteNumber instead of
        /// InvoiceNumber, and the distinct key is built from note fields.
        /// </summary>
        public static GSTRSummaryPanelModel GetCdnSummary(GSTR6A gstr6A)
        {
            GSTRSummaryPanelModel cdnSummary = new GSTRSummaryPanelModel();
            cdnSummary.SectionTitle = "CDN";
            cdnSummary.ViewMode = gstr6A?.ViewMode;
            // The trailing ?? "0" turns a null model or CDN collection into "0" instead of leaving
            // the count null.
            cdnSummary.NoOfSupplier = gstr6A?.CDN?.Where(x => x.Ctin != null || x.InvoiceValue != null || x.NoteNumber != null)?.
                                                        Select(x => x.Ctin)?.Distinct()?.Count().ToString() ?? "0";
            // The key combines Ctin, note number, date and type, PreGSTRegime, the referenced
            // invoice number and date, and InvoiceValue, so all item rows of one note count as one
            // record; two notes differing only in NoteType count as 2.
            cdnSummary.NoOfRecords = gstr6A?.CDN?.Where(x => x.Ctin != null || x.InvoiceValue != null || x.NoteNumber != null)?.
                                                            Select(x => new { x.Ctin, x.NoteNumber, x.NoteDate, x.PreGSTRegime, x.InvoiceNumber, x.InvoiceDate, x.NoteType, x.InvoiceValue })?.Distinct()?.Count().ToString() ?? "0";

            // Note value is summed once per distinct key, using the same key as the record count,
            // and formatted with "N2".
            cdnSummary.TotalInvoiceNoteVoucherValue = Math.Round(Convert.ToDouble(gstr6A?.CDN?.Where(x => x.Ctin != null || x.InvoiceValue != null || x.NoteNumber != null)?.
                                                            Select(x => new { x.Ctin, x.NoteNumber, x.NoteDate, x.PreGSTRegime, x.InvoiceNumber, x.InvoiceDate, x.NoteType, x.InvoiceValue })?.Distinct()?.Sum(t => t.InvoiceValue)), 2).ToString("N2");
            // TaxableValue summed over every note row without de-duplication.
            cdnSummary.TotalTaxableValue = Math.Round(Convert.ToDouble(gstr6A?.CDN?.Where(x => x.Ctin != null || x.InvoiceValue != null || x.NoteNumber != null)?.
                                                            Sum(t => t.TaxableValue)), 2).ToString("N2");
            // Tax totals read the item-level amounts, each null counted as 0, summed over every
            // row.
            cdnSummary.TotalIGST = Math.Round(Convert.ToDouble(gstr6A?.CDN?.Where(x => x.Ctin != null || x.InvoiceValue != null || x.NoteNumber != null)?.Sum(t => t?.IgstAmount ?? 0)), 2).ToString("N2");
            cdnSummary.TotalCGST = Math.Round(Convert.ToDouble(gstr6A?.CDN?.Where(x => x.Ctin != null || x.InvoiceValue != null || x.NoteNumber != null)?.Sum(t => t?.CgstAmount ?? 0)), 2).ToString("N2");
            cdnSummary.TotalSGST = Math.Round(Convert.ToDouble(gstr6A?.CDN?.Where(x => x.Ctin != null || x.InvoiceValue != null || x.NoteNumber != null)?.Sum(t => t?.SgstAmount ?? 0)), 2).ToString("N2");
            cdnSummary.TotalCess = Math.Round(Convert.ToDouble(gstr6A?.CDN?.Where(x => x.Ctin != null || x.InvoiceValue != null || x.NoteNumber != null)?.Sum(t => t?.CessAmount ?? 0)), 2).ToString("N2");
            // Total tax adds IGST, CGST, SGST and cess per row before rounding once.
            cdnSummary.TotalTax = Math.Round(Convert.ToDouble(gstr6A?.CDN?.Where(x => x.Ctin != null || x.InvoiceValue != null || x.NoteNumber != null)?.Sum(t => (t?.IgstAmount ?? 0) + (t?.CgstAmount ?? 0) + (t?.SgstAmount ?? 0) + (t?.CessAmount ?? 0))), 2).ToString("N2");
            return cdnSummary;
        }
        /// <summary>
        /// Same calculations as GetCdnSummary applied to gstr6A.CDNA, with "0" defaults when the
        /// model or collection is null.
        /// </summary>
        public static GSTRSummaryPanelModel GetCdnaSummary(GSTR6A gstr6A)
        {
            GSTRSummaryPanelModel cdnaSummary = new GSTRSummaryPanelModel();
            cdnaSummary.SectionTitle = "CDNA";
            cdnaSummary.ViewMode = gstr6A?.ViewMode;
            // Distinct Ctin count over the amended note rows; "" counts as a supplier like any
            // other value.
            cdnaSummary.NoOfSupplier = gstr6A?.CDNA?.Where(x => x.Ctin != null || x.InvoiceValue != null || x.NoteNumber != null)?.
                                                        Select(x => x.Ctin)?.Distinct()?.Count().ToString() ?? "0";
            // Original note number and date are not part of this key, so amended rows that match
            // on the listed fields count as one record.
            cdnaSummary.NoOfRecords = gstr6A?.CDNA?.Where(x => x.Ctin != null || x.InvoiceValue != null || x.NoteNumber != null)?.
                                                            Select(x => new { x.Ctin, x.NoteNumber, x.NoteDate, x.PreGSTRegime, x.InvoiceNumber, x.InvoiceDate, x.NoteType, x.InvoiceValue })?.Distinct()?.Count().ToString() ?? "0";

            // Amended note value summed once per distinct key and formatted with "N2".
            cdnaSummary.TotalInvoiceNoteVoucherValue = Math.Round(Convert.ToDouble(gstr6A?.CDNA?.Where(x => x.Ctin != null || x.InvoiceValue != null || x.NoteNumber != null)?.
                                                            Select(x => new { x.Ctin, x.NoteNumber, x.NoteDate, x.PreGSTRegime, x.InvoiceNumber, x.InvoiceDate, x.NoteType, x.InvoiceValue })?.Distinct()?.Sum(t => t.InvoiceValue)), 2).ToString("N2");
            // TaxableValue summed over every amended row; a null collection gives "0.00".
            cdnaSummary.TotalTaxableValue = Math.Round(Convert.ToDouble(gstr6A?.CDNA?.Where(x => x.Ctin != null || x.InvoiceValue != null || x.NoteNumber != null)?.
                                                            Sum(t => t.TaxableValue)), 2).ToString("N2");
            // Item-level IGST summed per row with null as 0.
            cdnaSummary.TotalIGST = Math.Round(Convert.ToDouble(gstr6A?.CDNA?.Where(x => x.Ctin != null || x.InvoiceValue != null || x.NoteNumber != null)?.Sum(t => t?.IgstAmount ?? 0)), 2).ToString("N2");
            cdnaSummary.TotalCGST = Math.Round(Convert.ToDouble(gstr6A?.CDNA?.Where(x => x.Ctin != null || x.InvoiceValue != null || x.NoteNumber != null)?.Sum(t => t?.CgstAmount ?? 0)), 2).ToString("N2");
            cdnaSummary.TotalSGST = Math.Round(Convert.ToDouble(gstr6A?.CDNA?.Where(x => x.Ctin != null || x.InvoiceValue != null || x.NoteNumber != null)?.Sum(t => t?.SgstAmount ?? 0)), 2).ToString("N2");
            cdnaSummary.TotalCess = Math.Round(Convert.ToDouble(gstr6A?.CDNA?.Where(x => x.Ctin != null || x.InvoiceValue != null || x.NoteNumber != null)?.Sum(t => t?.CessAmount ?? 0)), 2).ToString("N2");
            // Per-row sum of the four item-level taxes, rounded to 2 places once after summing.
            cdnaSummary.TotalTax = Math.Round(Convert.ToDouble(gstr6A?.CDNA?.Where(x => x.Ctin != null || x.InvoiceValue != null || x.NoteNumber != null)?.Sum(t => (t?.IgstAmount ?? 0) + (t?.CgstAmount ?? 0) + (t?.SgstAmount ?? 0) + (t?.CessAmount ?? 0))), 2).ToString("N2");
            return cdnaSummary;
        }
    }
}
