/*
 * Converts a parsed GSTR-4 JSON model into the row collections of a Gstr4 object, with one static
 * method per return section. Each method builds a new ObservableCollection, turns the section's
 * entries into flat rows, and assigns the collection to one Gstr4 property; every method writes a
 * different property. The assignment happens even when the section is absent, so any earlier rows
 * are replaced by an empty collection. In the note and advance sections, each item becomes its own
 * row carrying a copy of the header fields, and a header whose item list is null still yields one
 * row. The methods share no state and can run in any order, but the count each returns measures
 * different things from section to section.
 */
using System.Collections.ObjectModel;
using EvviTo.JsonModels;

namespace EvviTo.Core
{
    public static partial class GSTR4Tools
    {
        /// <summary>
        /// Flattens cdnr into gstr4.CreditDebits, walking counterparty entry, then note, then item.
        /// It returns the number of counterparty entries, not notes or rows. Example: entry A has a
        /// note with 3 items and a note whose itms is null, and entry B has one note whose itms is
        /// an empty list. That gives 3 + 1 + 0 = 4 rows, and the method returns 2.
        /// </summary>
        public static int ExtractCDNFromJSon(Gstr4Json jGSTR4, Gstr4 gstr4)
        {
            int i = 0;
            // A new collection on every call, so rows from an earlier extract never mix with
            // these.
            ObservableCollection<Gstr4.CreditDebit> CreditDebits = new ObservableCollection<Gstr4.CreditDebit>();
            // A null list makes the lifted comparison null > 0 evaluate to false. Both a missing
            // and an empty cdnr therefore skip the loop and leave an empty collection.
            if (jGSTR4.cdnr?.Count > 0)
            {
                foreach (Gstr4Json.CDNR cu in jGSTR4.cdnr)
                {

                    // cu.nt is enumerated without a null check, so each counterparty entry must
                    // carry a notes list.
                    foreach (Gstr4Json.CDNR.Nt j in cu.nt)
                    {
                        // A null item list still produces one header-only row, so the note is kept
                        // without tax amounts. An empty but non-null list goes to the else branch
                        // and adds no row at all.
                        if (j.itms == null)
                        {
                            Gstr4.CreditDebit cdA4 = new Gstr4.CreditDebit();
                            // CTIN and filing status come from the counterparty entry and are
                            // copied unchanged, with no empty-string fallback.
                            cdA4.CTIN = cu.ctin;
                            cdA4.CounterPartyFilingStatus = cu.cfs;
                            cdA4.ActionFlag = j?.flag ?? "";
                            cdA4.CheckSum = j?.chksum ?? "";
                            cdA4.UploadedBy = j?.updby ?? "";
                            cdA4.CounterPartyFlag = j?.cflag ?? "";
                            cdA4.NoteNum = j?.nt_num ?? "";
                            // The two dates are copied as they are, without the "" fallback the
                            // string fields get.
                            cdA4.NoteDate = j.nt_dt;
                            cdA4.SupplyType = j?.sply_ty ?? "";
                            cdA4.ReverseCharge = j?.rchrg ?? "";
                            cdA4.PreGSTRegime = j?.p_gst ?? "";
                            cdA4.InvoiceNum = j?.inum ?? "";
                            cdA4.InvoiceDate = j.idt;
                            cdA4.NoteType = j?.ntty ?? "";
                            // A missing note value becomes 0 rather than staying unset.
                            cdA4.NoteValue = j?.val ?? 0;
                            CreditDebits.Add(cdA4);
                        }
                        else
                        {
                            // Each item gets its own row, and every note-level field is repeated
                            // on it. Three items on one note therefore give three rows that share
                            // the same NoteNum.
                            foreach (Gstr4Json.CDNR.Nt.Itm3 x in j.itms)
                            {
                                Gstr4.CreditDebit cdA1 = new Gstr4.CreditDebit();
                                cdA1.CTIN = cu.ctin;
                                cdA1.CounterPartyFilingStatus = cu.cfs;
                                cdA1.ActionFlag = j?.flag ?? "";
                                cdA1.CheckSum = j?.chksum ?? "";
                                cdA1.UploadedBy = j?.updby ?? "";
                                cdA1.CounterPartyFlag = j?.cflag ?? "";
                                cdA1.NoteNum = j?.nt_num ?? "";
                                cdA1.NoteDate = j.nt_dt;
                                cdA1.ReverseCharge = j?.rchrg ?? "";
                                cdA1.SupplyType = j?.sply_ty ?? "";
                                cdA1.PreGSTRegime = j?.p_gst ?? "";
                                cdA1.InvoiceNum = j?.inum ?? "";
                                cdA1.InvoiceDate = j.idt;
                                cdA1.NoteType = j?.ntty ?? "";
                                cdA1.NoteValue = j?.val ?? 0;
                                // With no item detail the row is still added, but its six tax
                                // fields keep the defaults set by the CreditDebit constructor. A
                                // missing amount inside the detail becomes 0.
                                if (x.itm_det != null)
                                {
                                    cdA1.CGSTAmt = x.itm_det?.camt ?? 0;
                                    cdA1.InvCessAmt = x.itm_det?.csamt ?? 0;
                                    cdA1.IGSTAmt = x.itm_det?.iamt ?? 0;
                                    cdA1.Rate = x.itm_det?.rt ?? 0;
                                    cdA1.SGSTAmt = x.itm_det?.samt ?? 0;
                                    cdA1.TaxableValue = x.itm_det?.txval ?? 0;
                                }
                                CreditDebits.Add(cdA1);
                            }
                        }
                    }
                    // Incremented once per counterparty entry after all its notes are flattened,
                    // whatever number of rows they produced.
                    i++;
                }
            }
            gstr4.CreditDebits = CreditDebits;
            return i;
        }

        /// <summary>
        /// Flattens cdnra into gstr4.CreditDebitAmedments with the same entry, note and item walk
        /// as ExtractCDNFromJSon. It adds the original note number and date, and it never sets
        /// UploadedBy. The return value is again the number of counterparty entries.
        /// </summary>
        public static int ExtractCDNAFromJSon(Gstr4Json jGSTR4, Gstr4 gstr4)
        {
            int i = 0;
            ObservableCollection<Gstr4.CreditDebitAmedment> CreditDebitAmedments = new ObservableCollection<Gstr4.CreditDebitAmedment>();
            if (jGSTR4.cdnra?.Count > 0)
            {
                foreach (Gstr4Json.CDNRA cu in jGSTR4.cdnra)
                {

                    // As with cdnr, each amendment entry must carry a non-null nt list.
                    foreach (Gstr4Json.CDNRA.CDNRANT j in cu.nt)
                    {
                        // A null itms gives one header-only row, and an empty list gives none.
                        if (j.itms == null)
                        {
                            Gstr4.CreditDebitAmedment cdA3 = new Gstr4.CreditDebitAmedment();
                            cdA3.CTIN = cu.ctin;
                            cdA3.CounterPartyFilingStatus = cu.cfs;
                            cdA3.ActionFlag = j?.flag ?? "";
                            cdA3.CheckSum = j?.chksum ?? "";
                            cdA3.CounterPartyFlag = j?.cflag ?? "";
                            cdA3.OriginalNoteNum = j?.ont_num ?? "";
                            // OriginalNoteDate, NoteDate and InvoiceDate are copied without a
                            // default, while the string fields fall back to "".
                            cdA3.OriginalNoteDate = j.ont_dt;
                            cdA3.NoteNum = j?.nt_num ?? "";
                            cdA3.NoteDate = j.nt_dt;
                            cdA3.SupplyType = j?.sply_ty ?? "";
                            cdA3.ReverseCharge = j?.rchrg ?? "";
                            cdA3.PreGSTRegime = j?.p_gst ?? "";
                            cdA3.InvoiceNum = j?.inum ?? "";
                            cdA3.InvoiceDate = j.idt;
                            cdA3.NoteType = j?.ntty ?? "";
                            cdA3.NoteValue = j?.val ?? 0;
                            CreditDebitAmedments.Add(cdA3);
                        }
                        else
                        {
                            // One row per amended item, each repeating the amendment header,
                            // including the original note reference.
                            foreach (Gstr4Json.CDNRA.CDNRANT.CDNRAItm x in j.itms)
                            {
                                Gstr4.CreditDebitAmedment cdA1 = new Gstr4.CreditDebitAmedment();
                                cdA1.CTIN = cu.ctin;
                                cdA1.CounterPartyFilingStatus = cu.cfs;
                                cdA1.ActionFlag = j?.flag ?? "";
                                cdA1.CheckSum = j?.chksum ?? "";
                                cdA1.OriginalNoteNum = j?.ont_num ?? "";
                                cdA1.OriginalNoteDate = j.ont_dt;
                                cdA1.CounterPartyFlag = j?.cflag ?? "";
                                cdA1.NoteNum = j?.nt_num ?? "";
                                cdA1.NoteDate = j.nt_dt;
                                cdA1.ReverseCharge = j?.rchrg ?? "";
                                cdA1.SupplyType = j?.sply_ty ?? "";
                                cdA1.PreGSTRegime = j?.p_gst ?? "";
                                cdA1.InvoiceNum = j?.inum ?? "";
                                cdA1.InvoiceDate = j.idt;
                                cdA1.NoteType = j?.ntty ?? "";
                                cdA1.NoteValue = j?.val ?? 0;
                                // When item detail is missing, the tax fields keep their
                                // constructor defaults and the row is still added.
                                if (x.itm_det != null)
                                {
                                    cdA1.CGSTAmt = x.itm_det?.camt ?? 0;
                                    cdA1.InvCessAmt = x.itm_det?.csamt ?? 0;
                                    cdA1.IGSTAmt = x.itm_det?.iamt ?? 0;
                                    cdA1.Rate = x.itm_det?.rt ?? 0;
                                    cdA1.SGSTAmt = x.itm_det?.samt ?? 0;
                                    cdA1.TaxableValue = x.itm_det?.txval ?? 0;
                                }
                                CreditDebitAmedments.Add(cdA1);
                            }
                        }
                    }
                    // Counts counterparty entries only, so a caller comparing it with the
                    // collection size will usually see a smaller number.
                    i++;
                }
            }
            gstr4.CreditDebitAmedments = CreditDebitAmedments;
            return i;
        }

        /// <summary>
        /// Flattens cdnur into gstr4.CreditDebitsUnregister. There is no counterparty grouping
        /// here: each top-level entry is itself a note, with InvoiceType in place of CTIN. The
        /// return value counts notes, so two notes with 2 items and a null item list give 3 rows
        /// and return 2.
        /// </summary>
        public static int ExtractCDNURFromJSon(Gstr4Json jGSTR4, Gstr4 gstr4)
        {
            int i = 0;
            ObservableCollection<Gstr4.CDNur> CreditDebitsUnregister = new ObservableCollection<Gstr4.CDNur>();
            if (jGSTR4.cdnur?.Count > 0)
            {
                foreach (Gstr4Json.CDNUR t in jGSTR4.cdnur)
                {
                    // A null item list gives one header-only row. An empty list adds no row but
                    // the note is still counted.
                    if (t.itms == null)
                    {
                        Gstr4.CDNur cnlNUR4 = new Gstr4.CDNur();
                        cnlNUR4.ActionFlag = t?.flag ?? "";
                        cnlNUR4.CheckSum = t?.chksum ?? "";
                        cnlNUR4.NoteType = t?.ntty ?? "";
                        cnlNUR4.NoteNum = t?.nt_num ?? "";
                        cnlNUR4.InvoiceType = t?.typ ?? "";
                        cnlNUR4.SupplyType = t?.sply_ty ?? "";
                        // Dates and the note value are copied directly, with no empty-string or
                        // zero fallback.
                        cnlNUR4.NoteDate = t.nt_dt;
                        cnlNUR4.PreGSTRegime = t?.p_gst ?? "";
                        cnlNUR4.InvoiceNum = t?.inum ?? "";
                        cnlNUR4.InvoiceDate = t.idt;
                        cnlNUR4.NoteValue = t.val;
                        CreditDebitsUnregister.Add(cnlNUR4);
                    }
                    else
                    {
                        foreach (Gstr4Json.CDNUR.Itm8 y in t.itms)
                        {
                            // Like the item-less row above, item rows set ActionFlag and
                            // CheckSum.
                            Gstr4.CDNur cnlNUR = new Gstr4.CDNur();
                            cnlNUR.ActionFlag = t?.flag ?? "";
                            cnlNUR.CheckSum = t?.chksum ?? "";
                            cnlNUR.NoteType = t?.ntty ?? "";
                            cnlNUR.NoteNum = t?.nt_num ?? "";
                            cnlNUR.InvoiceType = t?.typ ?? "";
                            cnlNUR.SupplyType = t?.sply_ty ?? "";
                            cnlNUR.NoteDate = t.nt_dt;
                            cnlNUR.PreGSTRegime = t?.p_gst ?? "";
                            cnlNUR.InvoiceNum = t?.inum ?? "";
                            cnlNUR.InvoiceDate = t.idt;
                            cnlNUR.NoteValue = t.val;
                            // LineNo comes from the item's num and is 0 when that is absent. The
                            // cdnr rows above never set a line number.
                            cnlNUR.LineNo = y?.num ?? 0;
                            // Rate is taken before the detail check, using ?., so a missing
                            // itm_det explicitly gives Rate 0 while the other tax fields keep
                            // their defaults.
                            cnlNUR.Rate = y.itm_det?.rt ?? 0;
                            if (y.itm_det != null)
                            {
                                cnlNUR.TaxableValue = y.itm_det?.txval ?? 0;
                                cnlNUR.IGSTAmt = y.itm_det?.iamt ?? 0;
                                cnlNUR.CGSTAmt = y.itm_det?.camt ?? 0;
                                cnlNUR.SGSTAmt = y.itm_det?.samt ?? 0;
                                cnlNUR.InvCessAmt = y.itm_det?.csamt ?? 0;
                            }
                            CreditDebitsUnregister.Add(cnlNUR);
                        }
                    }
                    // Counted once per note, after all its item rows are added.
                    i++;
                }

            }
            gstr4.CreditDebitsUnregister = CreditDebitsUnregister;
            return i;
        }
        /// <summary>
        /// Flattens cdnura into gstr4.CDNURA with the same per-note logic as ExtractCDNURFromJSon.
        /// Each row also carries the original note number and date. It returns the number of
        /// amended notes.
        /// </summary>
        public static int ExtractCDNURAFromJSon(Gstr4Json jGSTR4, Gstr4 gstr4)
        {
            int i = 0;
            ObservableCollection<Gstr4.CDNurA> CDNURA = new ObservableCollection<Gstr4.CDNurA>();
            if (jGSTR4.cdnura?.Count > 0)
            {
                foreach (Gstr4Json.CDNURA j in jGSTR4.cdnura)
                {
                    // A null itms gives a single row without tax amounts, and an empty list gives
                    // none.
                    if (j.itms == null)
                    {
                        Gstr4.CDNurA cnlNURA4 = new Gstr4.CDNurA();
                        cnlNURA4.ActionFlag = j?.flag ?? "";
                        cnlNURA4.CheckSum = j?.chksum ?? "";
                        cnlNURA4.NoteType = j?.ntty ?? "";
                        cnlNURA4.NoteNum = j?.nt_num ?? "";
                        cnlNURA4.InvoiceType = j?.typ ?? "";
                        cnlNURA4.SupplyType = j?.sply_ty ?? "";
                        cnlNURA4.OriginalNoteNum = j?.ont_num ?? "";
                        // The original note date is copied unchanged, like the other dates.
                        cnlNURA4.OriginalNoteDate = j.ont_dt;
                        cnlNURA4.NoteDate = j.nt_dt;
                        cnlNURA4.PreGSTRegime = j?.p_gst ?? "";
                        cnlNURA4.InvoiceNum = j?.inum ?? "";
                        cnlNURA4.InvoiceDate = j.idt;
                        cnlNURA4.NoteValue = j.val;
                        CDNURA.Add(cnlNURA4);
                    }
                    else
                    {
                        foreach (Gstr4Json.CDNURA.CDNURAItm y in j.itms)
                        {
                            // Item rows set ActionFlag and CheckSum, as the item-less row
                            // does.
                            Gstr4.CDNurA cnlNURA = new Gstr4.CDNurA();
                            cnlNURA.ActionFlag = j?.flag ?? "";
                            cnlNURA.CheckSum = j?.chksum ?? "";
                            cnlNURA.NoteType = j?.ntty ?? "";
                            cnlNURA.NoteNum = j?.nt_num ?? "";
                            cnlNURA.InvoiceType = j?.typ ?? "";
                            cnlNURA.SupplyType = j?.sply_ty ?? "";
                            cnlNURA.OriginalNoteNum = j?.ont_num ?? "";
                            cnlNURA.OriginalNoteDate = j.ont_dt;
                            cnlNURA.NoteDate = j.nt_dt;
                            cnlNURA.PreGSTRegime = j?.p_gst ?? "";
                            cnlNURA.InvoiceNum = j?.inum ?? "";
                            cnlNURA.InvoiceDate = j.idt;
                            cnlNURA.NoteValue = j.val;
                            // The line number comes from the item and falls back to 0.
                            cnlNURA.LineNo = y?.num ?? 0;
                            // As in the cdnur rows, Rate is assigned even when itm_det is null;
                            // the remaining amounts are only set when detail exists.
                            cnlNURA.Rate = y.itm_det?.rt ?? 0;
                            if (y.itm_det != null)
                            {
                                cnlNURA.TaxableValue = y.itm_det?.txval ?? 0;
                                cnlNURA.IGSTAmt = y.itm_det?.iamt ?? 0;
                                cnlNURA.CGSTAmt = y.itm_det?.camt ?? 0;
                                cnlNURA.SGSTAmt = y.itm_det?.samt ?? 0;
                                cnlNURA.InvCessAmt = y.itm_det?.csamt ?? 0;
                            }
                            CDNURA.Add(cnlNURA);
                        }
                    }
                    // Counts amended notes, not rows.
                    i++;
                }
            }
            gstr4.CDNURA = CDNURA;
            return i;
        }

        /// <summary>
        /// Fills gstr4.TaxOnOutwardSupply from txos. txos is a single object rather than a list,
        /// and each of its items becomes a row carrying the header flag and checksum. Unlike the
        /// other methods, the return value counts rows: a txos with 3 items gives 3 rows and
        /// returns 3.
        /// </summary>
        public static int ExtractTaxOnOutSupplyFromJSon(Gstr4Json jGSTR4, Gstr4 gstr4)
        {
            int i = 0;
            ObservableCollection<Gstr4.TXOS> TaxOnOutSupply = new ObservableCollection<Gstr4.TXOS>();
            // When txos is null, an empty collection is still assigned and 0 is returned.
            if (jGSTR4.txos != null)
            {
                Gstr4Json.TXOS x = jGSTR4.txos;
                {
                    // There is no header-only branch here: itms is enumerated directly and must
                    // not be null when txos is present. An empty list yields no rows and a return
                    // of 0.
                    foreach (Gstr4Json.TXOS.Itm y in x.itms)
                    {
                        Gstr4.TXOS txos = new Gstr4.TXOS();
                        txos.ActionFlag = x?.flag ?? "";
                        txos.CheckSum = x?.chksum ?? "";
                        // Only central and state amounts, turnover and rate are mapped; missing
                        // values become 0.
                        txos.CGSTAmt = y?.camt ?? 0;
                        txos.Turnover = y?.trnovr ?? 0;
                        txos.Rate = y?.rt ?? 0;
                        txos.SGSTAmt = y?.samt ?? 0;
                        TaxOnOutSupply.Add(txos);
                        // Incremented per item, which is why this method's count equals the number
                        // of rows added.
                        i++;
                    }
                }
            }
            gstr4.TaxOnOutwardSupply = TaxOnOutSupply;
            return i;
        }

        /// <summary>
        /// Fills gstr4.TaxOnOutwardSupplyAmedment from the txosa list. Each entry carries an
        /// original return period, and each item becomes a row that repeats the entry's header
        /// fields. The return value counts entries: two entries with 2 and 3 items give 5 rows and
        /// return 2.
        /// </summary>
        public static int ExtractTaxOnOutSupplyAmedmentFromJSon(Gstr4Json jGSTR4, Gstr4 gstr4)
        {
            int i = 0;
            ObservableCollection<Gstr4.TXOSA> TaxOnOutSupplyAmedment = new ObservableCollection<Gstr4.TXOSA>();
            if (jGSTR4.txosa?.Count > 0)
            {
                foreach (Gstr4Json.TXOSA x in jGSTR4.txosa)
                {
                    // Every entry must have a non-null item list. An entry with an empty list adds
                    // no row but still raises the count.
                    foreach (Gstr4Json.TXOSA.Itm y in x.itms)
                    {
                        Gstr4.TXOSA txosa = new Gstr4.TXOSA();
                        txosa.ActionFlag = x?.flag ?? "";
                        txosa.CheckSum = x?.chksum ?? "";
                        // omon is stored as OriginalReturnPeriod and falls back to "" when absent.
                        txosa.OriginalReturnPeriod = x?.omon ?? "";
                        txosa.CGSTAmt = y?.camt ?? 0;
                        txosa.Turnover = y?.trnovr ?? 0;
                        txosa.Rate = y?.rt ?? 0;
                        txosa.SGSTAmt = y?.samt ?? 0;
                        TaxOnOutSupplyAmedment.Add(txosa);
                    }
                    // Incremented once per entry after its items.
                    i++;
                }
            }
            gstr4.TaxOnOutwardSupplyAmedment = TaxOnOutSupplyAmedment;
            return i;
        }

        /// <summary>
        /// Fills gstr4.AdvTaxPaidForReverseCharge from at. Each entry carries POS and supply type,
        /// and each item adds rate, advance amount and the four tax amounts. It returns the number
        /// of entries, not rows.
        /// </summary>
        public static int ExtractAdvancePaidForReverseChargeFromJSon(Gstr4Json jGSTR4, Gstr4 gstr4)
        {
            int i = 0;
            ObservableCollection<Gstr4.AdvTaxPaid> AdvTaxPaid = new ObservableCollection<Gstr4.AdvTaxPaid>();
            if (jGSTR4.at?.Count > 0)
            {
                foreach (Gstr4Json.AT x in jGSTR4.at)
                {
                    // A null item list gives a row holding only flag, checksum, POS and supply
                    // type. An empty list adds no row.
                    if (x.itms == null)
                    {
                        Gstr4.AdvTaxPaid advTax4 = new Gstr4.AdvTaxPaid();
                        advTax4.ActionFlag = x?.flag ?? "";
                        advTax4.CheckSum = x?.chksum ?? "";
                        advTax4.POS = x?.pos ?? "";
                        advTax4.SupplyType = x?.sply_ty ?? "";
                        AdvTaxPaid.Add(advTax4);
                    }
                    else
                    {
                        foreach (Gstr4Json.AT.Itm6 y in x.itms)
                        {
                            Gstr4.AdvTaxPaid advTax = new Gstr4.AdvTaxPaid();
                            advTax.ActionFlag = x?.flag ?? "";
                            advTax.CheckSum = x?.chksum ?? "";
                            advTax.POS = x?.pos ?? "";
                            advTax.SupplyType = x?.sply_ty ?? "";
                            advTax.Rate = y?.rt ?? 0;
                            // ad_amt is mapped to AdvanceReceivedAmt here; the adjusted-advance
                            // methods below map the same JSON field to AdvanceAdjustedAmt.
                            advTax.AdvanceReceivedAmt = y?.ad_amt ?? 0;
                            advTax.IGSTAmt = y?.iamt ?? 0;
                            advTax.CGSTAmt = y?.camt ?? 0;
                            advTax.SGSTAmt = y?.samt ?? 0;
                            advTax.InvCessAmt = y?.csamt ?? 0;
                            AdvTaxPaid.Add(advTax);
                        }
                    }
                    // Counted once per at entry regardless of how many rows it produced.
                    i++;
                }
            }
            gstr4.AdvTaxPaidForReverseCharge = AdvTaxPaid;
            return i;
        }
        /// <summary>
        /// Fills gstr4.AdvTaxPaidForReverseChargeAmedment from ata. It follows the same header-only
        /// and per-item rules as ExtractAdvancePaidForReverseChargeFromJSon and also maps omon to
        /// OriginalMonth. It returns the number of ata entries.
        /// </summary>
        public static int ExtractAdvancePaidForReverseChargeAmedmentFromJSon(Gstr4Json jGSTR4, Gstr4 gstr4)
        {
            int i = 0;
            ObservableCollection<Gstr4.AdvTaxPaidAmedment> AdvTaxPaidAmedment = new ObservableCollection<Gstr4.AdvTaxPaidAmedment>();
            if (jGSTR4.ata?.Count > 0)
            {

                foreach (Gstr4Json.ATA x in jGSTR4.ata)
                {
                    // A null itms gives one row without rate or amounts, and an empty list gives
                    // none.
                    if (x.itms == null)
                    {
                        Gstr4.AdvTaxPaidAmedment advTaxpaidAmed4 = new Gstr4.AdvTaxPaidAmedment();
                        advTaxpaidAmed4.ActionFlag = x?.flag ?? "";
                        advTaxpaidAmed4.CheckSum = x?.chksum ?? "";
                        advTaxpaidAmed4.POS = x?.pos ?? "";
                        // The original month is taken from the header, so every row of the entry
                        // carries it.
                        advTaxpaidAmed4.OriginalMonth = x?.omon ?? "";
                        advTaxpaidAmed4.SupplyType = x?.sply_ty ?? "";
                        AdvTaxPaidAmedment.Add(advTaxpaidAmed4);

                    }
                    else
                    {
                        foreach (Gstr4Json.ATA.ATAItm y in x.itms)
                        {
                            Gstr4.AdvTaxPaidAmedment advTaxpaidAmed = new Gstr4.AdvTaxPaidAmedment();
                            advTaxpaidAmed.ActionFlag = x?.flag ?? "";
                            advTaxpaidAmed.CheckSum = x?.chksum ?? "";
                            advTaxpaidAmed.POS = x?.pos ?? "";
                            advTaxpaidAmed.OriginalMonth = x?.omon ?? "";
                            advTaxpaidAmed.SupplyType = x?.sply_ty ?? "";
                            advTaxpaidAmed.Rate = y?.rt ?? 0;
                            // The advance amount comes from ad_amt and falls back to 0.
                            advTaxpaidAmed.AdvanceReceivedAmt = y?.ad_amt ?? 0;
                            advTaxpaidAmed.IGSTAmt = y?.iamt ?? 0;
                            advTaxpaidAmed.CGSTAmt = y?.camt ?? 0;
                            advTaxpaidAmed.SGSTAmt = y?.samt ?? 0;
                            advTaxpaidAmed.InvCessAmt = y?.csamt ?? 0;
                            AdvTaxPaidAmedment.Add(advTaxpaidAmed);
                        }
                    }
                    // Counts ata entries, not rows.
                    i++;
                }
            }
            gstr4.AdvTaxPaidForReverseChargeAmedment = AdvTaxPaidAmedment;
            return i;
        }

        /// <summary>
        /// Fills gstr4.AdvanceAdjusted from txpd, with the same header and item structure as the at
        /// section. The difference is that ad_amt lands in AdvanceAdjustedAmt. It returns the
        /// number of txpd entries.
        /// </summary>
        public static int ExtractAdvanceAdjustedFromJSon(Gstr4Json jGSTR4, Gstr4 gstr4)
        {
            int i = 0;
            ObservableCollection<Gstr4.AdvTaxAdj> AdvTaxAdj = new ObservableCollection<Gstr4.AdvTaxAdj>();
            if (jGSTR4.txpd?.Count > 0)
            {
                foreach (Gstr4Json.TXPD x in jGSTR4.txpd)
                {
                    // A null itms gives a header-only row; an empty list contributes nothing but
                    // is still counted.
                    if (x.itms == null)
                    {
                        Gstr4.AdvTaxAdj advTaxAdj4 = new Gstr4.AdvTaxAdj();
                        advTaxAdj4.ActionFlag = x?.flag ?? "";
                        advTaxAdj4.CheckSum = x?.chksum ?? "";
                        advTaxAdj4.POS = x?.pos ?? "";
                        advTaxAdj4.SupplyType = x?.sply_ty ?? "";
                        AdvTaxAdj.Add(advTaxAdj4);
                    }
                    else
                    {
                        foreach (Gstr4Json.TXPD.Itm7 y in x.itms)
                        {
                            Gstr4.AdvTaxAdj advTaxAdj = new Gstr4.AdvTaxAdj();
                            advTaxAdj.ActionFlag = x?.flag ?? "";
                            advTaxAdj.CheckSum = x?.chksum ?? "";
                            advTaxAdj.POS = x?.pos ?? "";
                            advTaxAdj.SupplyType = x?.sply_ty ?? "";
                            advTaxAdj.Rate = y?.rt ?? 0;
                            // The JSON field ad_amt is read here as the adjusted amount.
                            advTaxAdj.AdvanceAdjustedAmt = y?.ad_amt ?? 0;
                            advTaxAdj.IGSTAmt = y?.iamt ?? 0;
                            advTaxAdj.CGSTAmt = y?.camt ?? 0;
                            advTaxAdj.SGSTAmt = y?.samt ?? 0;
                            advTaxAdj.InvCessAmt = y?.csamt ?? 0;
                            AdvTaxAdj.Add(advTaxAdj);
                        }
                    }
                    // Incremented once per txpd entry.
                    i++;
                }
            }
            gstr4.AdvanceAdjusted = AdvTaxAdj;
            return i;
        }

        /// <summary>
        /// Fills gstr4.AdvanceAdjustedAmedment from txpda. Each header adds OriginalMonth from
        /// omon, and each item adds the adjusted amount and taxes. It returns the number of txpda
        /// entries.
        /// </summary>
        public static int ExtractAdvanceAdjustedAmedmentFromJSon(Gstr4Json jGSTR4, Gstr4 gstr4)
        {
            int i = 0;
            ObservableCollection<Gstr4.AdvTaxAdjAmedment> AdvTaxAdjAmedment = new ObservableCollection<Gstr4.AdvTaxAdjAmedment>();
            if (jGSTR4.txpda?.Count > 0)
            {
                foreach (Gstr4Json.TXPDA x in jGSTR4.txpda)
                {
                    // Header-only row when itms is null; no row for an empty list.
                    if (x.itms == null)
                    {
                        Gstr4.AdvTaxAdjAmedment advTaxAdjAmed4 = new Gstr4.AdvTaxAdjAmedment();
                        advTaxAdjAmed4.ActionFlag = x?.flag ?? "";
                        advTaxAdjAmed4.CheckSum = x?.chksum ?? "";
                        advTaxAdjAmed4.POS = x?.pos ?? "";
                        advTaxAdjAmed4.OriginalMonth = x?.omon ?? "";
                        advTaxAdjAmed4.SupplyType = x?.sply_ty ?? "";
                        AdvTaxAdjAmedment.Add(advTaxAdjAmed4);

                    }
                    else
                    {
                        foreach (Gstr4Json.TXPDA.TXPDAItm y in x.itms)
                        {
                            Gstr4.AdvTaxAdjAmedment advTaxAdjAmed = new Gstr4.AdvTaxAdjAmedment();
                            advTaxAdjAmed.ActionFlag = x?.flag ?? "";
                            advTaxAdjAmed.CheckSum = x?.chksum ?? "";
                            advTaxAdjAmed.POS = x?.pos ?? "";
                            advTaxAdjAmed.OriginalMonth = x?.omon ?? "";
                            advTaxAdjAmed.SupplyType = x?.sply_ty ?? "";
                            advTaxAdjAmed.Rate = y?.rt ?? 0;
                            // ad_amt is again read as the adjusted amount, with 0 when missing.
                            advTaxAdjAmed.AdvanceAdjustedAmt = y?.ad_amt ?? 0;
                            advTaxAdjAmed.IGSTAmt = y?.iamt ?? 0;
                            advTaxAdjAmed.CGSTAmt = y?.camt ?? 0;
                            advTaxAdjAmed.SGSTAmt = y?.samt ?? 0;
                            advTaxAdjAmed.InvCessAmt = y?.csamt ?? 0;
                            AdvTaxAdjAmedment.Add(advTaxAdjAmed);
                        }
                    }
                    // Counts txpda entries, not the rows added.
                    i++;
                }
            }
            gstr4.AdvanceAdjustedAmedment = AdvTaxAdjAmedment;
            return i;
        }

        /// <summary>
        /// Fills gstr4.TDSDetails from tds. Each entry maps to exactly one row, so the return value
        /// equals the number of rows. amt_ded becomes GrossValue and gstin_ded becomes CTIN. No
        /// checksum or integrated amount is set.
        /// </summary>
        public static int ExtractTDSDetailsFromJSon(Gstr4Json jGSTR4, Gstr4 gstr4)
        {
            int i = 0;
            ObservableCollection<Gstr4.TDS> TDS = new ObservableCollection<Gstr4.TDS>();
            // A missing or empty tds list leaves an empty collection and returns 0.
            if (jGSTR4.tds?.Count > 0)
            {
                foreach (Gstr4Json.TDS x in jGSTR4.tds)
                {
                    Gstr4.TDS tds = new Gstr4.TDS();
                    tds.ActionFlag = x?.flag ?? "";
                    tds.CGSTAmt = x?.camt ?? 0;
                    tds.GrossValue = x?.amt_ded ?? 0;
                    tds.SGSTAmt = x?.samt ?? 0;
                    tds.CTIN = x?.gstin_ded ?? "";
                    TDS.Add(tds);
                    i++;
                }
            }
            // Assigned even when empty, replacing any TDS rows already on gstr4.
            gstr4.TDSDetails = TDS;
            return i;
        }
    }
}
