/*
 * Maps a deserialized GSTR-1A JSON document (Gstr1AJson) onto the flat row collections of a Gstr1
 * model, with one extractor per section: tax-paid amendments, HSN summaries, registered and
 * unregistered credit/debit notes and their amendments, documents issued, and the supeco paytx
 * rows. Each extractor first swaps its target collection on the Gstr1 object for a new empty
 * ObservableCollection, then flattens the nested JSON so that header fields are repeated on every
 * line-item row. A header without an item list still yields one row carrying only header data.
 * Missing strings become "", missing numbers 0, and dates equal to DateTime.MinValue are left
 * unassigned. The extractors write disjoint properties and share no other state, so their call
 * order does not matter, but the integer each returns counts a different unit per section.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using EvviTo.API;
using EvviTo.JsonModels;

namespace EvviTo.Core
{
    public static partial class GSTR1ATools
    {
        /// <summary>
        /// Flattens the txpda section into gstr1A.taxPaidAmedment and returns how many top-level
        /// txpda entries were visited, not how many rows were added.
        /// </summary>
        public static int ExtractTXPDAmedmentFromJSon(Gstr1AJson jGSTR1A, Gstr1 gstr1A)
        {
            int itemsCnt = 0;
            // The collection is replaced rather than cleared, so rows from an earlier call are
            // dropped and any handler bound to the old collection instance sees no new rows; after
            // this line the property is never null, even when txpda is absent.
            gstr1A.taxPaidAmedment = new ObservableCollection<Gstr1.TaxPaidAmedment>();

            // The null-conditional makes a null txpda list compare as false, so null and empty
            // lists both fall through to return 0.
            if (jGSTR1A.txpda?.Count > 0)
            {
                foreach (Gstr1AJson.Txpda item in jGSTR1A.txpda)
                {
                    // An entry with no item list becomes a single row holding only the header
                    // fields; Rate, AdvanceAdjustedAmount and the tax amounts keep the defaults of
                    // Gstr1.TaxPaidAmedment.
                    if (item.itms == null)
                    {
                        Gstr1.TaxPaidAmedment gstr1Det = new Gstr1.TaxPaidAmedment
                        {
                            ActionFlag = item?.flag ?? "",
                            CheckSum = item?.chksum ?? "",
                            OriginalMonth = item?.omon ?? "",
                            POS = item?.pos ?? "",
                            SupplyType = item?.sply_ty ?? "",
                            DifferentialPercent = item?.diff_percent ?? 0
                        };
                        gstr1A.taxPaidAmedment.Add(gstr1Det);
                    }
                    else
                    {
                        // With an item list, each item gets its own row, and the entry's flag,
                        // checksum, month, place of supply, supply type and differential percent
                        // are copied onto each one. An empty, non-null list adds no rows at all.
                        foreach (Gstr1AJson.Txpda.TxpdaItm item1 in item.itms)
                        {
                            Gstr1.TaxPaidAmedment gstr1Det = new Gstr1.TaxPaidAmedment
                            {
                                ActionFlag = item?.flag ?? "",
                                CheckSum = item?.chksum ?? "",
                                POS = item?.pos ?? "",
                                OriginalMonth = item?.omon ?? "",
                                SupplyType = item?.sply_ty ?? "",
                                DifferentialPercent = item?.diff_percent ?? 0,

                                Rate = item1?.rt ?? 0,
                                AdvanceAdjustedAmount = item1?.ad_amt ?? 0,
                                IGSTAmt = item1?.iamt ?? 0,
                                CGSTAmt = item1?.camt ?? 0,
                                SGSTAmt = item1?.samt ?? 0,
                            };
                            gstr1A.taxPaidAmedment.Add(gstr1Det);
                        }
                    }
                    // Counted once per entry whichever branch ran. For example, entries [A with 3
                    // items, B with itms null] add 3 + 1 = 4 rows but return 2.
                    itemsCnt++;
                }
            }
            return itemsCnt;
        }

        /// <summary>
        /// Fills three HSN collections from the single hsn object: the plain summary from data, and
        /// the B2B and B2C summaries from hsn_b2b and hsn_b2c. Unlike the other extractors, it
        /// returns the total number of rows added across all three.
        /// </summary>
        public static int ExtractHSNFromJSon(Gstr1AJson jGSTR1A, Gstr1 gstr1A)
        {
            int itemsCnt = 0;
            // All three collections are reset before the null check, so a document without an hsn
            // section leaves them empty rather than holding old rows.
            gstr1A.HsnSac = new ObservableCollection<Gstr1.HsnSummary>();
            gstr1A.HsnB2BSummary = new ObservableCollection<Gstr1.HsnB2BSummaryDetail>();
            gstr1A.HsnB2CSummary = new ObservableCollection<Gstr1.HsnB2CSummaryDetail>();

            if (jGSTR1A.hsn != null)
            {
                Gstr1AJson.Hsn item = jGSTR1A.hsn;
                if (item.data != null)
                {
                    foreach (Gstr1AJson.Hsn.Data item1 in item.data)
                    {
                        // ActionFlag comes from the section-level hsn object, so every row of all
                        // three lists shares one flag; the remaining fields come from each data
                        // row. This plain summary has no UserDescription, unlike the B2B and B2C
                        // rows.
                        Gstr1.HsnSummary gstr1Det = new Gstr1.HsnSummary
                        {
                            ActionFlag = item?.flag ?? "",

                            SNo = item1?.num ?? 0,
                            HsnSac = item1?.hsn_sc ?? "",
                            Description = item1?.desc ?? "",
                            UnitOfMeasure = item1?.uqc ?? "",
                            Quantity = item1?.qty ?? 0,
                            TotalValue = item1?.val ?? 0,
                            TaxableValue = item1?.txval ?? 0,
                            Rate = item1?.rt ?? 0,
                            IGSTAmt = item1?.iamt ?? 0,
                            CGSTAmt = item1?.camt ?? 0,
                            SGSTAmt = item1?.samt ?? 0,
                            InvCessAmt = item1?.csamt ?? 0,

                        };
                        gstr1A.HsnSac.Add(gstr1Det);

                        // Counted per row, so with 5 data rows, 2 B2B rows and 3 B2C rows the
                        // method returns 10.
                        itemsCnt++;
                    }
                }

                // Exceptions from the B2B and B2C loops are swallowed here. Rows and counts added
                // before the failure stay in place, and the data rows above are unaffected. The
                // data loop itself is outside this block, so its exceptions still reach the
                // caller.
                try
                {
                    // hsn_b2b uses the same Data element type as data, so the field mapping
                    // matches the plain summary apart from user_desc.
                    if (item.hsn_b2b != null)
                    {
                        foreach (Gstr1AJson.Hsn.Data item1 in item.hsn_b2b)
                        {
                            Gstr1.HsnB2BSummaryDetail gstr1Det = new Gstr1.HsnB2BSummaryDetail
                            {
                                ActionFlag = item?.flag ?? "",

                                SNo = item1?.num ?? 0,
                                HsnSac = item1?.hsn_sc ?? "",
                                Description = item1?.desc ?? "",
                                UserDescription = item1?.user_desc ?? "",
                                UnitOfMeasure = item1?.uqc ?? "",
                                Quantity = item1?.qty ?? 0,
                                TotalValue = item1?.val ?? 0,
                                TaxableValue = item1?.txval ?? 0,
                                Rate = item1?.rt ?? 0,
                                IGSTAmt = item1?.iamt ?? 0,
                                CGSTAmt = item1?.camt ?? 0,
                                SGSTAmt = item1?.samt ?? 0,
                                InvCessAmt = item1?.csamt ?? 0,
                            };
                            gstr1A.HsnB2BSummary.Add(gstr1Det);

                            itemsCnt++;
                        }
                    }
                    // Runs after the B2B loop inside the same try, so an exception in the B2B loop
                    // skips the B2C rows entirely.
                    if (item.hsn_b2c != null)
                    {
                        foreach (Gstr1AJson.Hsn.Data item1 in item.hsn_b2c)
                        {
                            Gstr1.HsnB2CSummaryDetail gstr1Det = new Gstr1.HsnB2CSummaryDetail
                            {
                                ActionFlag = item?.flag ?? "",

                                SNo = item1?.num ?? 0,
                                HsnSac = item1?.hsn_sc ?? "",
                                Description = item1?.desc ?? "",
                                UserDescription = item1?.user_desc ?? "",
                                UnitOfMeasure = item1?.uqc ?? "",
                                Quantity = item1?.qty ?? 0,
                                TotalValue = item1?.val ?? 0,
                                TaxableValue = item1?.txval ?? 0,
                                Rate = item1?.rt ?? 0,
                                IGSTAmt = item1?.iamt ?? 0,
                                CGSTAmt = item1?.camt ?? 0,
                                SGSTAmt = item1?.samt ?? 0,
                                InvCessAmt = item1?.csamt ?? 0,
                            };
                            gstr1A.HsnB2CSummary.Add(gstr1Det);

                            itemsCnt++;
                        }
                    }
                }
                catch { }


            }

            return itemsCnt;
        }

        /// <summary>
        /// Flattens cdnr (grouped by counterparty ctin, each with a list of notes) into
        /// gstr1A.CreditDebitsRegDealer, one row per note item. It returns the number of
        /// counterparty groups, not notes or rows.
        /// </summary>
        public static int ExtractCDNRFromJSon(Gstr1AJson jGSTR1A, Gstr1 gstr1A)
        {
            int itemsCnt = 0;
            gstr1A.CreditDebitsRegDealer = new ObservableCollection<Gstr1.CreditDebitRegistredDealer>();

            // A null or empty cdnr list leaves the freshly created collection empty and returns 0.
            if (jGSTR1A.cdnr?.Count > 0)
            {
                foreach (Gstr1AJson.Cdnr item in jGSTR1A.cdnr)
                {
                    // item.nt is read without a null check, so each counterparty group in the
                    // input is expected to carry a note list.
                    foreach (Gstr1AJson.Cdnr.Nt inv in item.nt)
                    {
                        // A note without items becomes one row with LineNo, Rate, TaxableValue and
                        // tax amounts left at their defaults, while the counterparty and note
                        // header fields are filled.
                        if (inv.itms == null)
                        {
                            Gstr1.CreditDebitRegistredDealer gstr1Det = new Gstr1.CreditDebitRegistredDealer
                            {
                                CGSTIN = item?.ctin ?? "",
                                CounterPartyFilingStatus = item?.cfs ?? "",
                                ActionFlag = inv?.flag ?? "",
                                CheckSum = inv?.chksum ?? "",
                                UploadedBy = inv?.updby ?? "",
                                CounterPartyFlag = inv?.cflag ?? "",

                                NoteType = inv?.ntty ?? "",
                                NoteNum = inv?.nt_num ?? "",
                                PreGSTRegime = inv?.p_gst ?? "",
                                PlaceOfSupply = inv?.pos ?? "",
                                ReverseCharge = inv?.rchrg ?? "",
                                InvoiceType = inv?.inv_typ ?? "",
                                DelinkFlag = inv?.d_flag ?? "",
                                InvoiceNum = inv?.inum ?? "",
                                InvoiceValue = inv?.val ?? 0,
                                OriginalPeriod = inv?.opd ?? "",
                                DifferentialPercent = inv?.diff_percent ?? 0,
                                InvoiceSourceType = inv?.srctyp ?? "",
                                IRN = inv?.irn ?? ""
                            };
                            // A date equal to DateTime.MinValue is treated as absent, so the
                            // target keeps whatever default its type gives it instead of storing
                            // MinValue. The same rule is applied to the invoice date and IRN
                            // generation date.
                            if (inv.nt_dt != DateTime.MinValue)
                                gstr1Det.NoteDate = inv.nt_dt;
                            if (inv.idt != DateTime.MinValue)
                                gstr1Det.InvoiceDate = inv.idt;
                            if (inv.irngendate != DateTime.MinValue)
                                gstr1Det.IrnGenDate = inv.irngendate;
                            gstr1A.CreditDebitsRegDealer.Add(gstr1Det);

                        }
                        else
                        {
                            // Each note item produces its own row, with the counterparty fields
                            // (ctin, cfs) and the note header repeated, and LineNo taken from the
                            // item's num.
                            foreach (Gstr1AJson.Cdnr.Nt.Itm3 invItem in inv.itms)
                            {
                                Gstr1.CreditDebitRegistredDealer gstr1Det = new Gstr1.CreditDebitRegistredDealer
                                {
                                    LineNo = (invItem?.num) ?? 0,
                                    CGSTIN = item?.ctin ?? "",
                                    CounterPartyFilingStatus = item?.cfs ?? "",
                                    ActionFlag = inv?.flag ?? "",
                                    CheckSum = inv?.chksum ?? "",
                                    UploadedBy = inv?.updby ?? "",
                                    CounterPartyFlag = inv?.cflag ?? "",

                                    NoteType = inv?.ntty ?? "",
                                    NoteNum = inv?.nt_num ?? "",
                                    PreGSTRegime = inv?.p_gst ?? "",
                                    PlaceOfSupply = inv?.pos ?? "",
                                    ReverseCharge = inv?.rchrg ?? "",
                                    InvoiceType = inv?.inv_typ ?? "",
                                    DelinkFlag = inv?.d_flag ?? "",
                                    InvoiceNum = inv?.inum ?? "",
                                    InvoiceValue = inv?.val ?? 0,
                                    OriginalPeriod = inv?.opd ?? "",
                                    DifferentialPercent = inv?.diff_percent ?? 0,


                                    InvoiceSourceType = inv?.srctyp ?? "",
                                    IRN = inv?.irn ?? ""
                                };
                                if (inv.nt_dt != DateTime.MinValue)
                                    gstr1Det.NoteDate = inv.nt_dt;
                                if (inv.idt != DateTime.MinValue)
                                    gstr1Det.InvoiceDate = inv.idt;
                                if (inv.irngendate != DateTime.MinValue)
                                    gstr1Det.IrnGenDate = inv.irngendate;
                                // An item without itm_det still adds a row, but its rate, taxable
                                // value and amounts stay at their defaults.
                                if (invItem.itm_det != null)
                                {
                                    gstr1Det.Rate = invItem?.itm_det?.rt ?? 0;
                                    gstr1Det.TaxableValue = invItem?.itm_det?.txval ?? 0;
                                    gstr1Det.IGSTAmt = invItem?.itm_det?.iamt ?? 0;
                                    gstr1Det.CGSTAmt = invItem?.itm_det?.camt ?? 0;
                                    gstr1Det.SGSTAmt = invItem?.itm_det?.samt ?? 0;
                                    gstr1Det.InvCessAmt = invItem?.itm_det?.csamt ?? 0;
                                }

                                gstr1A.CreditDebitsRegDealer.Add(gstr1Det);
                            }
                        }
                    }
                    // Incremented once per counterparty group. For example, one ctin holding notes
                    // [N1 with 2 items, N2 with itms null] adds 3 rows and returns 1.
                    itemsCnt++;
                }
            }

            return itemsCnt;
        }

        /// <summary>
        /// Same flattening as ExtractCDNRFromJSon for the amended cdnra section, adding the
        /// original note number and original note date. This mapping has no IRN, IRN date or
        /// source-type fields, and it returns the number of counterparty groups.
        /// </summary>
        public static int ExtractCDNRAFromJSon(Gstr1AJson jGSTR1A, Gstr1 gstr1A)
        {
            int itemsCnt = 0;
            gstr1A.CreditDebitsRegDealerAmedment = new ObservableCollection<Gstr1.CreditDebitRegistredDealerAmendment>();

            if (jGSTR1A.cdnra?.Count > 0)
            {
                foreach (Gstr1AJson.Cdnra item in jGSTR1A.cdnra)
                {
                    // As in the cdnr extractor, item.nt is iterated without a null check.
                    foreach (Gstr1AJson.Cdnra.CdnraNt inv in item.nt)
                    {
                        if (inv.itms == null)
                        {
                            Gstr1.CreditDebitRegistredDealerAmendment gstr1Det = new Gstr1.CreditDebitRegistredDealerAmendment
                            {
                                CGSTIN = item?.ctin ?? "",
                                CounterPartyFilingStatus = item?.cfs ?? "",
                                ActionFlag = inv?.flag ?? "",
                                CheckSum = inv?.chksum ?? "",
                                UploadedBy = inv?.updby ?? "",
                                CounterPartyFlag = inv?.cflag ?? "",

                                NoteType = inv?.ntty ?? "",
                                OriginalNoteNum = inv?.ont_num ?? "",
                                NoteNum = inv?.nt_num ?? "",
                                PreGSTRegime = inv?.p_gst ?? "",
                                PlaceOfSupply = inv?.pos ?? "",
                                ReverseCharge = inv?.rchrg ?? "",
                                InvoiceType = inv?.inv_typ ?? "",
                                DelinkFlag = inv?.d_flag ?? "",
                                InvoiceNum = inv?.inum ?? "",
                                InvoiceValue = inv?.val ?? 0,
                                OriginalPeriod = inv?.opd ?? "",
                                DifferentialPercent = inv?.diff_percent ?? 0
                            };
                            // Original note date, note date and invoice date each use the
                            // MinValue-as-absent rule independently, so any subset of them may be
                            // left unassigned.
                            if (inv.ont_dt != DateTime.MinValue)
                                gstr1Det.OriginalNoteDate = inv.ont_dt;
                            if (inv.nt_dt != DateTime.MinValue)
                                gstr1Det.NoteDate = inv.nt_dt;
                            if (inv.idt != DateTime.MinValue)
                                gstr1Det.InvoiceDate = inv.idt;
                            gstr1A.CreditDebitsRegDealerAmedment.Add(gstr1Det);

                        }
                        else
                        {
                            // One row per amended note item, with LineNo from num and the group
                            // and note header repeated.
                            foreach (Gstr1AJson.Cdnra.CdnraNt.CdnraItm invItem in inv.itms)
                            {
                                Gstr1.CreditDebitRegistredDealerAmendment gstr1Det = new Gstr1.CreditDebitRegistredDealerAmendment
                                {
                                    LineNo = (invItem?.num) ?? 0,
                                    CGSTIN = item?.ctin ?? "",
                                    CounterPartyFilingStatus = item?.cfs ?? "",
                                    ActionFlag = inv?.flag ?? "",
                                    CheckSum = inv?.chksum ?? "",
                                    UploadedBy = inv?.updby ?? "",
                                    CounterPartyFlag = inv?.cflag ?? "",

                                    OriginalNoteNum = inv?.ont_num ?? "",
                                    NoteType = inv?.ntty ?? "",
                                    NoteNum = inv?.nt_num ?? "",
                                    PreGSTRegime = inv?.p_gst ?? "",
                                    PlaceOfSupply = inv?.pos ?? "",
                                    ReverseCharge = inv?.rchrg ?? "",
                                    InvoiceType = inv?.inv_typ ?? "",
                                    DelinkFlag = inv?.d_flag ?? "",
                                    InvoiceNum = inv?.inum ?? "",
                                    InvoiceValue = inv?.val ?? 0,
                                    OriginalPeriod = inv?.opd ?? "",
                                    DifferentialPercent = inv?.diff_percent ?? 0
                                };
                                if (inv.nt_dt != DateTime.MinValue)
                                    gstr1Det.NoteDate = inv.nt_dt;
                                if (inv.ont_dt != DateTime.MinValue)
                                    gstr1Det.OriginalNoteDate = inv.ont_dt;
                                if (inv.idt != DateTime.MinValue)
                                    gstr1Det.InvoiceDate = inv.idt;
                                // Rows whose item lacks itm_det are still added with zero rate and
                                // amounts.
                                if (invItem.itm_det != null)
                                {
                                    gstr1Det.Rate = invItem?.itm_det?.rt ?? 0;
                                    gstr1Det.TaxableValue = invItem?.itm_det?.txval ?? 0;
                                    gstr1Det.IGSTAmt = invItem?.itm_det?.iamt ?? 0;
                                    gstr1Det.CGSTAmt = invItem?.itm_det?.camt ?? 0;
                                    gstr1Det.SGSTAmt = invItem?.itm_det?.samt ?? 0;
                                    gstr1Det.InvCessAmt = invItem?.itm_det?.csamt ?? 0;
                                }

                                gstr1A.CreditDebitsRegDealerAmedment.Add(gstr1Det);
                            }
                        }
                    }
                    // Incremented per counterparty group, not per note or row.
                    itemsCnt++;
                }
            }

            return itemsCnt;
        }

        /// <summary>
        /// Flattens cdnur into gstr1A.CreditDebitsUnRegDealer. There is no counterparty grouping
        /// here: each cdnur element is itself a note, and the method returns the number of notes.
        /// </summary>
        public static int ExtractCDNURFromJSon(Gstr1AJson jGSTR1A, Gstr1 gstr1A)
        {
            int itemsCnt = 0;
            gstr1A.CreditDebitsUnRegDealer = new ObservableCollection<Gstr1.CreditDebitUnRegistredDealer>();

            if (jGSTR1A.cdnur?.Count > 0)
            {
                foreach (Gstr1AJson.Cdnur item in jGSTR1A.cdnur)
                {
                    // A note without items becomes one header-only row; inum and idt are stored as
                    // the original invoice number and date.
                    if (item.itms == null)
                    {
                        Gstr1.CreditDebitUnRegistredDealer gstr1Det = new Gstr1.CreditDebitUnRegistredDealer
                        {
                            ActionFlag = item?.flag ?? "",
                            CheckSum = item?.chksum ?? "",
                            Type = item?.typ ?? "",
                            NoteType = item?.ntty ?? "",
                            NoteNum = item?.nt_num ?? "",
                            PreGSTRegime = item?.p_gst ?? "",
                            PlaceOfSupply = item?.pos ?? "",
                            DelinkFlag = item?.d_flag ?? "",
                            OrginalInvoiceNum = item?.inum ?? "",
                            TotalNoteValue = item?.val ?? 0,
                            DifferentialPercent = item?.diff_percent ?? 0,
                            InvoiceSourceType = item?.srctyp ?? "",
                            IRN = item?.irn ?? ""
                        };
                        // MinValue dates are skipped, so the target keeps its default note date,
                        // original invoice date or IRN generation date.
                        if (item.nt_dt != DateTime.MinValue)
                            gstr1Det.NoteDate = item.nt_dt;
                        if (item.idt != DateTime.MinValue)
                            gstr1Det.OrginalInvoiceDate = item.idt;
                        if (item.irngendate != DateTime.MinValue)
                            gstr1Det.IrnGenDate = item.irngendate;
                        gstr1A.CreditDebitsUnRegDealer.Add(gstr1Det);
                    }
                    else
                    {
                        // Each item yields a row carrying the note header and its own LineNo.
                        foreach (Gstr1AJson.Cdnur.Itm7 invItem in item.itms)
                        {
                            Gstr1.CreditDebitUnRegistredDealer gstr1Det = new Gstr1.CreditDebitUnRegistredDealer
                            {
                                LineNo = (invItem?.num) ?? 0,
                                ActionFlag = item?.flag ?? "",
                                CheckSum = item?.chksum ?? "",
                                Type = item?.typ ?? "",
                                NoteType = item?.ntty ?? "",
                                NoteNum = item?.nt_num ?? "",
                                PreGSTRegime = item?.p_gst ?? "",
                                PlaceOfSupply = item?.pos ?? "",
                                DelinkFlag = item?.d_flag ?? "",
                                OrginalInvoiceNum = item?.inum ?? "",
                                TotalNoteValue = item?.val ?? 0,
                                DifferentialPercent = item?.diff_percent ?? 0,
                                InvoiceSourceType = item?.srctyp ?? "",
                                IRN = item?.irn ?? ""
                            };
                            if (item.nt_dt != DateTime.MinValue)
                                gstr1Det.NoteDate = item.nt_dt;
                            if (item.idt != DateTime.MinValue)
                                gstr1Det.OrginalInvoiceDate = item.idt;
                            if (item.irngendate != DateTime.MinValue)
                                gstr1Det.IrnGenDate = item.irngendate;
                            // Only rate, taxable value, IGST and cess are copied from itm_det;
                            // CGSTAmt and SGSTAmt are never set on these rows.
                            if (invItem.itm_det != null)
                            {
                                gstr1Det.Rate = invItem?.itm_det?.rt ?? 0;
                                gstr1Det.TaxableValue = invItem?.itm_det?.txval ?? 0;
                                gstr1Det.IGSTAmt = invItem?.itm_det?.iamt ?? 0;
                                gstr1Det.InvCessAmt = invItem?.itm_det?.csamt ?? 0;
                            }
                            gstr1A.CreditDebitsUnRegDealer.Add(gstr1Det);
                        }
                    }
                    // Once per note, so a note with 4 items adds 4 rows and counts 1.
                    itemsCnt++;


                }
            }

            return itemsCnt;
        }

        /// <summary>
        /// Flattens cdnura into gstr1.CreditDebitsUnRegDealerAmedment, adding the original note
        /// number and date to the cdnur mapping. It returns the number of amended notes. The
        /// parameters use the names jGSTR1 and gstr1 but have the same types as the other
        /// extractors.
        /// </summary>
        public static int ExtractCDNURAFromJSon(Gstr1AJson jGSTR1, Gstr1 gstr1)
        {
            int itemsCnt = 0;
            gstr1.CreditDebitsUnRegDealerAmedment = new ObservableCollection<Gstr1.CreditDebitUnRegistredDealerAmedment>();

            if (jGSTR1.cdnura?.Count > 0)
            {
                foreach (Gstr1AJson.Cdnura item in jGSTR1.cdnura)
                {
                    // Without items, a single row carries the header fields, with no LineNo, rate
                    // or amounts.
                    if (item.itms == null)
                    {
                        Gstr1.CreditDebitUnRegistredDealerAmedment gstr1Det = new Gstr1.CreditDebitUnRegistredDealerAmedment
                        {
                            ActionFlag = item?.flag ?? "",
                            CheckSum = item?.chksum ?? "",
                            Type = item?.typ ?? "",

                            NoteType = item?.ntty ?? "",
                            OriginalNoteNum = item?.ont_num ?? "",
                            NoteNum = item?.nt_num ?? "",
                            PreGSTRegime = item?.p_gst ?? "",
                            PlaceOfSupply = item?.pos ?? "",
                            DelinkFlag = item?.d_flag ?? "",
                            OrginalInvoiceNum = item?.inum ?? "",
                            TotalNoteValue = item?.val ?? 0,
                            DifferentialPercent = item?.diff_percent ?? 0
                        };
                        // Each of the three dates is copied only when it differs from
                        // DateTime.MinValue.
                        if (item.ont_dt != DateTime.MinValue)
                            gstr1Det.OriginalNoteDate = item.ont_dt;
                        if (item.nt_dt != DateTime.MinValue)
                            gstr1Det.NoteDate = item.nt_dt;
                        if (item.idt != DateTime.MinValue)
                            gstr1Det.OrginalInvoiceDate = item.idt;
                        gstr1.CreditDebitsUnRegDealerAmedment.Add(gstr1Det);

                    }
                    else
                    {
                        // One row per item; LineNo comes from the item's num and the note header
                        // is repeated.
                        foreach (Gstr1AJson.Cdnura.CdnuraItm invItem in item.itms)
                        {
                            Gstr1.CreditDebitUnRegistredDealerAmedment gstr1Det = new Gstr1.CreditDebitUnRegistredDealerAmedment
                            {
                                LineNo = (invItem?.num) ?? 0,
                                ActionFlag = item?.flag ?? "",
                                CheckSum = item?.chksum ?? "",
                                Type = item?.typ ?? "",

                                OriginalNoteNum = item?.ont_num ?? "",
                                NoteType = item?.ntty ?? "",
                                NoteNum = item?.nt_num ?? "",
                                PreGSTRegime = item?.p_gst ?? "",
                                PlaceOfSupply = item?.pos ?? "",
                                DelinkFlag = item?.d_flag ?? "",
                                OrginalInvoiceNum = item?.inum ?? "",
                                TotalNoteValue = item?.val ?? 0,
                                DifferentialPercent = item?.diff_percent ?? 0
                            };
                            if (item.ont_dt != DateTime.MinValue)
                                gstr1Det.OriginalNoteDate = item.ont_dt;
                            if (item.nt_dt != DateTime.MinValue)
                                gstr1Det.NoteDate = item.nt_dt;
                            if (item.idt != DateTime.MinValue)
                                gstr1Det.OrginalInvoiceDate = item.idt;
                            // As in the cdnur extractor, only rate, taxable value, IGST and cess
                            // are taken from itm_det, and the row is added even when itm_det is
                            // null.
                            if (invItem.itm_det != null)
                            {
                                gstr1Det.Rate = invItem?.itm_det?.rt ?? 0;
                                gstr1Det.TaxableValue = invItem?.itm_det?.txval ?? 0;
                                gstr1Det.IGSTAmt = invItem?.itm_det?.iamt ?? 0;
                                gstr1Det.InvCessAmt = invItem?.itm_det?.csamt ?? 0;
                            }
                            gstr1.CreditDebitsUnRegDealerAmedment.Add(gstr1Det);
                        }


                    }
                    // Counted per note regardless of how many rows it produced.
                    itemsCnt++;

                }
            }

            return itemsCnt;
        }

        /// <summary>
        /// Flattens doc_issue into gstr1A.DocIssued, one row per doc inside each doc_det group. It
        /// returns the number of doc_det groups.
        /// </summary>
        public static int ExtractDocIssuedFromJSon(Gstr1AJson jGSTR1A, Gstr1 gstr1A)
        {
            int itemsCnt = 0;
            gstr1A.DocIssued = new ObservableCollection<Gstr1.DocumentIssued>();

            if (jGSTR1A.doc_issue != null)
            {
                Gstr1AJson.DocIssue item = jGSTR1A.doc_issue;

                // Neither doc_det nor each group's docs list is null-checked, so a present
                // doc_issue is expected to carry both lists.
                foreach (Gstr1AJson.DocIssue.Doc_Det doc_Det in item.doc_det)
                {
                    foreach (Gstr1AJson.DocIssue.Doc_Det.Doc doc in doc_Det.docs)
                    {
                        // ActionFlag and CheckSum come from the section-level doc_issue object and
                        // are shared by every row. DocumentNo comes from the group's doc_num, and
                        // the serial range and totals come from each doc.
                        Gstr1.DocumentIssued gstr1Det = new Gstr1.DocumentIssued
                        {
                            ActionFlag = item?.flag ?? "",
                            CheckSum = item?.chksum ?? "",

                            DocumentNo = doc_Det?.doc_num ?? 0,
                            SerialNo = doc?.num ?? 0,
                            FromSerailNo = doc?.from ?? "",
                            ToSerialNo = doc?.to ?? "",
                            TotalNo = doc?.totnum ?? 0,
                            NetIssue = doc?.net_issue ?? 0,
                            Cancelled = doc?.cancel ?? 0
                        };

                        gstr1A.DocIssued.Add(gstr1Det);

                    }
                    // Counted once per group. For example, groups holding 2 and 3 docs add 5 rows
                    // and return 2.
                    itemsCnt++;
                }
            }

            return itemsCnt;
        }


        /// <summary>
        /// Copies each supeco.paytx row into gstr1A.SupEcoSec9Of5Detail and returns the number of
        /// rows copied.
        /// </summary>
        public static int ExtractSupecoSec9Of5FromJSon(Gstr1AJson jGSTR1A, Gstr1 gstr1A)
        {
            int itemsCnt = 0;
            gstr1A.SupEcoSec9Of5Detail = new ObservableCollection<Gstr1.DBSupEcoSec9Of5Detail>();
            // A missing supeco object or paytx list leaves the reset collection empty and returns
            // 0.
            if (jGSTR1A.supeco != null)
            {
                if (jGSTR1A.supeco.paytx != null)
                {
                    if (jGSTR1A.supeco.paytx?.Count > 0)
                    {
                        foreach (Gstr1AJson.SupEcoDetail.InvoiceDetail item in jGSTR1A.supeco.paytx)
                        {
                            // Unlike the header-based sections, each paytx row supplies its own
                            // ETIN and flag, and its supplier value and tax amounts default to 0
                            // when absent.
                            Gstr1.DBSupEcoSec9Of5Detail gstr1Det = new Gstr1.DBSupEcoSec9Of5Detail
                            {
                                ETIN = item?.etin ?? "",
                                ActionFlag = item?.flag ?? "",
                                SupplierVal = item?.suppval ?? 0,
                                IGSTAmt = item?.igst ?? 0,
                                CGSTAmt = item?.cgst ?? 0,
                                SGSTAmt = item?.sgst ?? 0,
                                InvCessAmt = item?.cess ?? 0
                            };

                            gstr1A.SupEcoSec9Of5Detail.Add(gstr1Det);
                            // Counted per row, so here the count always equals the number of rows
                            // added.
                            itemsCnt++;
                        }
                    }
                }
            }

            return itemsCnt;
        }

    }
}
