/*
 * Turns sections of a JsonModels.Gstr1Json input, or a Gstr1EInvoiceJson input for one
 * credit/debit note variant, into flat row collections on a Gstr1 object. Each Extract method
 * reads one section and makes one row for every nested item. Each row repeats the header fields of
 * the item's parent, and a parent whose item list is null still gets one header-only row. On
 * normal return the finished ObservableCollection replaces the matching gstr1 property, even when
 * the section is null or empty. The methods share no state, but ExtractCDNRFromJSon and
 * ExtractCDNREInvoiceFromJSon write the same property, so the later call wins. Each returns a
 * count of source entries, which is often not the number of rows built.
 */
using System;

namespace EvviTo.Core
{
    public static partial class GSTR1Tools
    {
        /// <summary>
        /// Flattens the at section into TaxLiability rows and returns the number of at entries, not
        /// rows. For example, two entries, the first with itms null and the second with three
        /// items, give 1 + 3 = 4 rows and a return of 2. An entry whose itms is an empty list adds
        /// no row but is still counted.
        /// </summary>
        public static int ExtractATFromJSon(JsonModels.Gstr1Json jGSTR1, Gstr1 gstr1)
        {
            // Counts top-level at entries only; it is bumped once per entry after that entry's
            // rows have been added.
            int counter = 0;
            // A new collection is built and assigned at the end instead of appending to gstr1's
            // current one, so rows from any earlier call are dropped.
            var _obj = new System.Collections.ObjectModel.ObservableCollection<Gstr1.TaxLiability>();
            // The null-conditional Count makes a null list and an empty list both skip the loop,
            // so an empty collection is still assigned below.
            if (jGSTR1.at?.Count > 0)
                foreach (var _at in jGSTR1.at)
                {
                    // With no item list the entry still yields one row holding only its header
                    // fields; Rate and the amounts keep the row type's defaults.
                    if (_at.itms == null)
                        _obj.Add(new Gstr1.TaxLiability()
                        {
                            ActionFlag = _at?.flag ?? "",
                            CheckSum = _at?.chksum ?? "",
                            POS = _at?.pos ?? "",
                            SupplyType = _at?.sply_ty ?? "",
                            DifferentialPercent = _at?.diff_percent ?? 0
                        });
                    else
                        foreach (var _bItem in _at.itms)
                            _obj.Add(new Gstr1.TaxLiability()
                            {
                                ActionFlag = _at?.flag ?? "",
                                CheckSum = _at?.chksum ?? "",
                                POS = _at?.pos ?? "",
                                SupplyType = _at?.sply_ty ?? "",
                                DifferentialPercent = _at?.diff_percent ?? 0,
                                Rate = _bItem?.rt ?? 0,
                                AdvanceReceivedAmt = _bItem?.ad_amt ?? 0,
                                IGSTAmt = _bItem?.iamt ?? 0,
                                CGSTAmt = _bItem?.camt ?? 0,
                                SGSTAmt = _bItem?.samt ?? 0,
                                InvCessAmt = _bItem?.csamt ?? 0,
                            });

                    // Counted per entry whatever number of rows it produced, including zero for an
                    // empty item list.
                    counter += 1;
                }
            // Runs even when nothing was read, so TaxLiabilities is reset to an empty collection
            // in that case.
            gstr1.TaxLiabilities = _obj;
            // Entry count, e.g. 2 in the example above, not the 4 rows now in TaxLiabilities.
            return counter;
        }

        /// <summary>
        /// Same flattening as ExtractATFromJSon, applied to the ata section. Each
        /// TaxLiabilityAmedment row also carries the parent's omon as OriginalMonth, both in
        /// header-only rows and in item rows. The rows go to TaxLiabilitiesAmedment, and the return
        /// value counts ata entries rather than rows.
        /// </summary>
        public static int ExtractATAFromJSon(JsonModels.Gstr1Json jGSTR1, Gstr1 gstr1)
        {
            int counter = 0;
            // Fresh collection that replaces TaxLiabilitiesAmedment at the end.
            var _obj = new System.Collections.ObjectModel.ObservableCollection<Gstr1.TaxLiabilityAmedment>();
            // Null or empty ata skips the loop and leaves the collection empty.
            if (jGSTR1.ata?.Count > 0)
                foreach (var _at in jGSTR1.ata)
                {
                    // An entry without items becomes one header-only row, OriginalMonth included,
                    // with rate and amounts at their defaults.
                    if (_at.itms == null)
                        _obj.Add(new Gstr1.TaxLiabilityAmedment()
                        {
                            ActionFlag = _at?.flag ?? "",
                            CheckSum = _at?.chksum ?? "",
                            OriginalMonth = _at?.omon ?? "",
                            POS = _at?.pos ?? "",
                            SupplyType = _at?.sply_ty ?? "",
                            DifferentialPercent = _at?.diff_percent ?? 0
                        });
                    else
                        foreach (var _bItem in _at.itms)
                            _obj.Add(new Gstr1.TaxLiabilityAmedment()
                            {
                                ActionFlag = _at?.flag ?? "",
                                CheckSum = _at?.chksum ?? "",
                                OriginalMonth = _at?.omon ?? "",
                                POS = _at?.pos ?? "",
                                SupplyType = _at?.sply_ty ?? "",
                                DifferentialPercent = _at?.diff_percent ?? 0,
                                Rate = _bItem?.rt ?? 0,
                                AdvanceReceivedAmt = _bItem?.ad_amt ?? 0,
                                IGSTAmt = _bItem?.iamt ?? 0,
                                CGSTAmt = _bItem?.camt ?? 0,
                                SGSTAmt = _bItem?.samt ?? 0,
                                InvCessAmt = _bItem?.csamt ?? 0,


                            });

                    // One increment per ata entry, independent of its item count.
                    counter += 1;
                }
            // Assigned unconditionally, replacing any earlier amendment rows.
            gstr1.TaxLiabilitiesAmedment = _obj;
            return counter;
        }

        /// <summary>
        /// Flattens the txpd section into TaxPaid rows, one per item or one header-only row per
        /// entry without items. Unlike the at rows, each item's ad_amt is stored in
        /// AdvanceAdjustedAmount instead of AdvanceReceivedAmt. The return value counts txpd
        /// entries.
        /// </summary>
        public static int ExtractTXPDFromJSon(JsonModels.Gstr1Json jGSTR1, Gstr1 gstr1)
        {
            int counter = 0;
            // Collection that replaces gstr1.taxPaid once the loop ends.
            var _obj = new System.Collections.ObjectModel.ObservableCollection<Gstr1.TaxPaid>();
            // A null or empty txpd list leaves the collection empty.
            if (jGSTR1.txpd?.Count > 0)
                foreach (var _at in jGSTR1.txpd)
                {
                    // Header-only row for an entry with a null item list.
                    if (_at.itms == null)
                        _obj.Add(new Gstr1.TaxPaid()
                        {
                            ActionFlag = _at?.flag ?? "",
                            CheckSum = _at?.chksum ?? "",
                            POS = _at?.pos ?? "",
                            SupplyType = _at?.sply_ty ?? "",
                            DifferentialPercent = _at?.diff_percent ?? 0
                        });

                    else
                        foreach (var _bItem in _at.itms)
                            _obj.Add(new Gstr1.TaxPaid()
                            {
                                ActionFlag = _at?.flag ?? "",
                                CheckSum = _at?.chksum ?? "",
                                POS = _at?.pos ?? "",
                                SupplyType = _at?.sply_ty ?? "",
                                DifferentialPercent = _at?.diff_percent ?? 0,
                                Rate = _bItem?.rt ?? 0,
                                AdvanceAdjustedAmount = _bItem?.ad_amt ?? 0,
                                IGSTAmt = _bItem?.iamt ?? 0,
                                CGSTAmt = _bItem?.camt ?? 0,
                                SGSTAmt = _bItem?.samt ?? 0,
                            });
                    // Counted per txpd entry.
                    counter += 1;
                }
            // Written to the lower-case taxPaid property, replacing whatever it held.
            gstr1.taxPaid = _obj;
            return counter;
        }

        /// <summary>
        /// Applies the txpd flattening to txpda, adding the parent's omon as OriginalMonth to every
        /// TaxPaidAmedment row. The rows replace taxPaidAmedment, and the return value is the
        /// number of txpda entries.
        /// </summary>
        public static int ExtractTXPDAmedmentFromJSon(JsonModels.Gstr1Json jGSTR1, Gstr1 gstr1)
        {
            int counter = 0;
            // Fresh collection for taxPaidAmedment.
            var _obj = new System.Collections.ObjectModel.ObservableCollection<Gstr1.TaxPaidAmedment>();
            // Null or empty txpda means no rows and a return of 0.
            if (jGSTR1.txpda?.Count > 0)
                foreach (var _at in jGSTR1.txpda)
                {
                    // Header-only row, OriginalMonth included.
                    if (_at.itms == null)
                        _obj.Add(new Gstr1.TaxPaidAmedment()
                        {
                            ActionFlag = _at?.flag ?? "",
                            CheckSum = _at?.chksum ?? "",
                            OriginalMonth = _at?.omon ?? "",
                            POS = _at?.pos ?? "",
                            SupplyType = _at?.sply_ty ?? "",
                            DifferentialPercent = _at?.diff_percent ?? 0
                        });
                    else
                        foreach (var _bItem in _at.itms)
                            _obj.Add(new Gstr1.TaxPaidAmedment()
                            {
                                ActionFlag = _at?.flag ?? "",
                                CheckSum = _at?.chksum ?? "",
                                POS = _at?.pos ?? "",
                                OriginalMonth = _at?.omon ?? "",
                                SupplyType = _at?.sply_ty ?? "",
                                DifferentialPercent = _at?.diff_percent ?? 0,
                                Rate = _bItem?.rt ?? 0,
                                AdvanceAdjustedAmount = _bItem?.ad_amt ?? 0,
                                IGSTAmt = _bItem?.iamt ?? 0,
                                CGSTAmt = _bItem?.camt ?? 0,
                                SGSTAmt = _bItem?.samt ?? 0,
                            });
                    // Counted once per txpda entry.
                    counter += 1;
                }
            // Assigned even when empty.
            gstr1.taxPaidAmedment = _obj;
            return counter;
        }

        /// <summary>
        /// Reads the single hsn object into three collections: data becomes HsnSummary rows,
        /// hsn_b2b becomes HsnB2BSummaryDetail rows and hsn_b2c becomes HsnB2CSummaryDetail rows.
        /// Unlike the other methods, the count here is of rows, across all three lists. For
        /// example, five data rows plus two b2b rows and a null b2c list return 7. If hsn itself is
        /// null, all three properties get empty collections and 0 is returned.
        /// </summary>
        public static int ExtractHSNFromJSon(JsonModels.Gstr1Json jGSTR1, Gstr1 gstr1)
        {
            // Shared by all three lists, so it is the total number of HSN rows built.
            int counter = 0;
            var ObjHsn = new System.Collections.ObjectModel.ObservableCollection<Gstr1.HsnSummary>();
            var ObjHsnB2B = new System.Collections.ObjectModel.ObservableCollection<Gstr1.HsnB2BSummaryDetail>();
            var ObjHsnB2C = new System.Collections.ObjectModel.ObservableCollection<Gstr1.HsnB2CSummaryDetail>();
            // Without an hsn object nothing is read, but the three empty collections are still
            // assigned below.
            if (jGSTR1.hsn != null)
            {
                EvviTo.JsonModels.Gstr1Json.Hsn Ohsn = jGSTR1.hsn;
                // The data list is read outside the try block, so an exception here leaves the
                // method before any of the three properties is assigned.
                if (Ohsn.data != null)
                {
                    foreach (var _at in Ohsn.data)
                    {
                        // ActionFlag comes from the section-level flag on Ohsn, so every row
                        // shares one value; all other fields come from the row itself.
                        ObjHsn.Add(new Gstr1.HsnSummary()
                        {
                            ActionFlag = Ohsn?.flag ?? "",
                            SNo = _at?.num ?? 0,
                            HsnSac = _at?.hsn_sc ?? "",
                            Description = _at?.desc ?? "",
                            UnitOfMeasure = _at?.uqc ?? "",
                            Quantity = _at?.qty ?? 0,
                            TotalValue = _at?.val ?? 0,
                            TaxableValue = _at?.txval ?? 0,
                            Rate = _at?.rt ?? 0,
                            IGSTAmt = _at?.iamt ?? 0,
                            CGSTAmt = _at?.camt ?? 0,
                            SGSTAmt = _at?.samt ?? 0,
                            InvCessAmt = _at?.csamt ?? 0,
                        });
                        // Counts rows, not entries.
                        counter += 1;
                    }
                }
                // Any exception while reading hsn_b2b or hsn_b2c is swallowed. Rows added before
                // it stay in their collections and stay in counter, and the method then assigns
                // all three collections as usual.
                try
                {
                    // B2B and B2C rows also carry user_desc as UserDescription, which HsnSummary
                    // rows do not.
                    if (Ohsn.hsn_b2b != null)
                    {
                        foreach (var _at in Ohsn.hsn_b2b)
                        {
                            ObjHsnB2B.Add(new Gstr1.HsnB2BSummaryDetail()
                            {
                                ActionFlag = Ohsn?.flag ?? "",
                                SNo = _at?.num ?? 0,
                                HsnSac = _at?.hsn_sc ?? "",
                                Description = _at?.desc ?? "",
                                UserDescription = _at?.user_desc ?? "",
                                UnitOfMeasure = _at?.uqc ?? "",
                                Quantity = _at?.qty ?? 0,
                                TotalValue = _at?.val ?? 0,
                                TaxableValue = _at?.txval ?? 0,
                                Rate = _at?.rt ?? 0,
                                IGSTAmt = _at?.iamt ?? 0,
                                CGSTAmt = _at?.camt ?? 0,
                                SGSTAmt = _at?.samt ?? 0,
                                InvCessAmt = _at?.csamt ?? 0,

                            });
                            // Each B2B row adds to the same total.
                            counter += 1;
                        }
                    }
                    // A null hsn_b2c list leaves HsnB2CSummary empty.
                    if (Ohsn.hsn_b2c != null)
                    {
                        foreach (var _at in Ohsn.hsn_b2c)
                        {
                            ObjHsnB2C.Add(new Gstr1.HsnB2CSummaryDetail()
                            {
                                ActionFlag = Ohsn?.flag ?? "",
                                SNo = _at?.num ?? 0,
                                HsnSac = _at?.hsn_sc ?? "",
                                Description = _at?.desc ?? "",
                                UserDescription = _at?.user_desc ?? "",
                                UnitOfMeasure = _at?.uqc ?? "",
                                Quantity = _at?.qty ?? 0,
                                TotalValue = _at?.val ?? 0,
                                TaxableValue = _at?.txval ?? 0,
                                Rate = _at?.rt ?? 0,
                                IGSTAmt = _at?.iamt ?? 0,
                                CGSTAmt = _at?.camt ?? 0,
                                SGSTAmt = _at?.samt ?? 0,
                                InvCessAmt = _at?.csamt ?? 0,

                            });
                            // Each B2C row adds to the same total.
                            counter += 1;
                        }
                    }
                }
                catch (Exception)
                {
                }

            }
            // All three properties are replaced together, each with its own possibly empty
            // collection.
            gstr1.HsnSac = ObjHsn;
            gstr1.HsnB2BSummary = ObjHsnB2B;
            gstr1.HsnB2CSummary = ObjHsnB2C;
            return counter;
        }

        /// <summary>
        /// Flattens cdnr into CreditDebitRegistredDealer rows across three levels: a counterparty
        /// entry (ctin, cfs), its notes in nt, and each note's items. A note with null itms gives
        /// one header row; otherwise there is one row per item, with the note fields repeated and
        /// LineNo taken from the item's num. The return value counts counterparty entries only. For
        /// example, one entry with two notes of three items each yields 6 rows and returns 1.
        /// </summary>
        public static int ExtractCDNRFromJSon(JsonModels.Gstr1Json jGSTR1, Gstr1 gstr1)
        {
            int counter = 0;
            // Collection that replaces CreditDebitsRegDealer at the end.
            var _obj = new System.Collections.ObjectModel.ObservableCollection<Gstr1.CreditDebitRegistredDealer>();
            // A null or empty cdnr list leaves the collection empty and returns 0.
            if (jGSTR1.cdnr?.Count > 0)
                foreach (var _CNdebit in jGSTR1.cdnr)
                {
                    // nt is enumerated without a null check, so every cdnr entry must carry a note
                    // list; a null list throws.
                    foreach (JsonModels.Gstr1Json.Cdnr.Nt Invo in _CNdebit.nt)
                    {
                        // A note without items still becomes one row with the note, counterparty
                        // and IRN fields, but no LineNo, rate or tax amounts.
                        if (Invo.itms == null)
                        {
                            var _cNObj = new Gstr1.CreditDebitRegistredDealer();
                            _cNObj.CGSTIN = _CNdebit?.ctin ?? "";
                            _cNObj.CounterPartyFilingStatus = _CNdebit?.cfs ?? "";
                            _cNObj.ActionFlag = Invo?.flag ?? "";
                            _cNObj.CheckSum = Invo?.chksum ?? "";
                            _cNObj.UploadedBy = Invo?.updby ?? "";
                            _cNObj.CounterPartyFlag = Invo?.cflag ?? "";
                            _cNObj.NoteType = Invo?.ntty ?? "";
                            _cNObj.NoteNum = Invo?.nt_num ?? "";
                            // The date is copied only when it is set and differs from DateTime's
                            // default value; otherwise NoteDate keeps whatever the new row starts
                            // with.
                            if (Invo.nt_dt != null && Invo.nt_dt != default(DateTime))
                                _cNObj.NoteDate = Invo.nt_dt;
                            _cNObj.PreGSTRegime = Invo?.p_gst ?? "";
                            _cNObj.PlaceOfSupply = Invo?.pos ?? "";
                            _cNObj.ReverseCharge = Invo?.rchrg ?? "";
                            _cNObj.InvoiceType = Invo?.inv_typ ?? "";
                            _cNObj.DelinkFlag = Invo?.d_flag ?? "";
                            _cNObj.InvoiceNum = Invo?.inum ?? "";
                            // Same rule for the invoice date.
                            if (Invo.idt != null && Invo.idt != default(DateTime))
                                _cNObj.InvoiceDate = Invo.idt;
                            _cNObj.InvoiceValue = Invo?.val ?? 0;
                            _cNObj.OriginalPeriod = Invo?.opd ?? "";
                            _cNObj.DifferentialPercent = Invo?.diff_percent ?? 0;
                            _cNObj.InvoiceSourceType = Invo?.srctyp ?? "";
                            _cNObj.IRN = Invo?.irn ?? "";
                            // Same rule for the IRN generation date.
                            if (Invo.irngendate != null && Invo.irngendate != default(DateTime))
                                _cNObj.IrnGenDate = Invo.irngendate;
                            _obj.Add(_cNObj);
                        }
                        else
                            foreach (JsonModels.Gstr1Json.Cdnr.Nt.Itm3 charges in Invo.itms)
                            {
                                // One row per item, so a note with three items produces three rows
                                // repeating the same note and counterparty fields.
                                var _inv = new Gstr1.CreditDebitRegistredDealer();
                                _inv.LineNo = charges?.num ?? 0;
                                _inv.CGSTIN = _CNdebit?.ctin ?? "";
                                _inv.CounterPartyFilingStatus = _CNdebit?.cfs ?? "";
                                _inv.ActionFlag = Invo?.flag ?? "";
                                _inv.CheckSum = Invo?.chksum ?? "";
                                _inv.UploadedBy = Invo?.updby ?? "";
                                _inv.CounterPartyFlag = Invo?.cflag ?? "";
                                _inv.NoteType = Invo?.ntty ?? "";
                                _inv.NoteNum = Invo?.nt_num ?? "";
                                // Same set-and-not-default rule as in the header-only branch.
                                if (Invo.nt_dt != null && Invo.nt_dt != default(DateTime))
                                    _inv.NoteDate = Invo.nt_dt;
                                _inv.PreGSTRegime = Invo?.p_gst ?? "";
                                _inv.PlaceOfSupply = Invo?.pos ?? "";
                                _inv.ReverseCharge = Invo?.rchrg ?? "";
                                _inv.InvoiceType = Invo?.inv_typ ?? "";
                                _inv.DelinkFlag = Invo?.d_flag ?? "";
                                _inv.InvoiceNum = Invo?.inum ?? "";
                                if (Invo.idt != null && Invo.idt != default(DateTime))
                                    _inv.InvoiceDate = Invo.idt;
                                _inv.InvoiceValue = Invo?.val ?? 0;
                                _inv.OriginalPeriod = Invo?.opd ?? "";
                                _inv.DifferentialPercent = Invo?.diff_percent ?? 0;
                                // When itm_det is missing the row is still added, with rate,
                                // taxable value and tax amounts left at their defaults.
                                if (charges.itm_det != null)
                                {
                                    _inv.Rate = charges.itm_det?.rt ?? 0;
                                    _inv.TaxableValue = charges.itm_det?.txval ?? 0;
                                    _inv.IGSTAmt = charges.itm_det?.iamt ?? 0;
                                    _inv.CGSTAmt = charges.itm_det?.camt ?? 0;
                                    _inv.SGSTAmt = charges.itm_det?.samt ?? 0;
                                    _inv.InvCessAmt = charges.itm_det?.csamt ?? 0;
                                }
                                _inv.InvoiceSourceType = Invo?.srctyp ?? "";
                                _inv.IRN = Invo?.irn ?? "";
                                // Same date rule for the IRN date on item rows.
                                if (Invo.irngendate != null && Invo.irngendate != default(DateTime))
                                _inv.IrnGenDate = Invo.irngendate;

                                _obj.Add(_inv);
                            }
                    }
                    // Bumped once per counterparty entry, after all of its notes and items.
                    counter += 1;
                }
            // ExtractCDNREInvoiceFromJSon writes this same property, so whichever of the two runs
            // later replaces the other's rows.
            gstr1.CreditDebitsRegDealer = _obj;
            return counter;
        }
        /// <summary>
        /// Reads cdnr from a Gstr1EInvoiceJson into the same CreditDebitRegistredDealer row shape,
        /// with the same note and item flattening and the same per-counterparty count. It copies a
        /// smaller set of note fields and adds the auto-draft date and status. Note and IRN dates
        /// arrive as strings and are parsed here rather than copied.
        /// </summary>
        public static int ExtractCDNREInvoiceFromJSon(JsonModels.Gstr1EInvoiceJson jGSTR1, Gstr1 gstr1)
        {
            int counter = 0;
            var _obj = new System.Collections.ObjectModel.ObservableCollection<Gstr1.CreditDebitRegistredDealer>();
            // A null or empty cdnr list leaves an empty collection and returns 0.
            if (jGSTR1.cdnr?.Count > 0)
                foreach (var _CNdebit in jGSTR1.cdnr)
                {
                    // The current culture is the format provider for every ParseExact call below,
                    // and the same provider is reused for all notes of this entry.
                    System.Globalization.CultureInfo provider = System.Globalization.CultureInfo.CurrentCulture;
                    // nt must be non-null for each entry; a null list throws.
                    foreach (JsonModels.Gstr1EInvoiceJson.CdnrJson.Note Invo in _CNdebit.nt)
                    {
                        if (Invo.itms == null)
                        {
                            var _cNObj = new Gstr1.CreditDebitRegistredDealer();
                            _cNObj.CGSTIN = _CNdebit?.ctin ?? "";
                            _cNObj.CheckSum = Invo?.chksum ?? "";
                            _cNObj.NoteType = Invo?.ntty ?? "";
                            _cNObj.NoteNum = Invo?.nt_num ?? "";
                            // Null, empty and the literal text "null" are all treated as no date
                            // and leave NoteDate unset. Any other value must match two-digit day,
                            // two-digit month and four-digit year joined by hyphens. Otherwise
                            // ParseExact throws a FormatException that nothing here catches, so
                            // the method ends before assigning the collection.
                            if (Invo.nt_dt != null && !string.IsNullOrEmpty(Invo.nt_dt) && Invo.nt_dt != "null")
                                _cNObj.NoteDate = DateTime.ParseExact(Invo.nt_dt, "dd-MM-yyyy", provider);
                            _cNObj.PlaceOfSupply = Invo?.pos ?? "";
                            _cNObj.ReverseCharge = Invo?.rchrg ?? "";
                            _cNObj.InvoiceType = Invo?.inv_typ ?? "";
                            _cNObj.InvoiceValue = Invo?.val ?? 0;
                            _cNObj.InvoiceSourceType = Invo?.srctyp ?? "";
                            _cNObj.IRN = Invo?.irn ?? "";
                            // Same parsing and skip rules for the IRN generation date.
                            if (Invo.irngendate != null && !string.IsNullOrEmpty(Invo.irngendate) && Invo.irngendate != "null")
                                _cNObj.IrnGenDate = DateTime.ParseExact(Invo.irngendate, "dd-MM-yyyy", provider);
                            // The auto-draft date is kept as the raw string, not parsed.
                            _cNObj.AutoDraftedDate = Invo?.autodftdt ?? "";
                            _cNObj.AutoDraftStatus = Invo?.autodft ?? "";
                            _obj.Add(_cNObj);
                        }
                        else
                            foreach (JsonModels.Gstr1EInvoiceJson.CdnrJson.Note.Itms charges in Invo.itms)
                            {
                                // One row per item, with LineNo taken from the item's num.
                                var _inv = new Gstr1.CreditDebitRegistredDealer();
                                _inv.LineNo = charges?.num ?? 0;
                                _inv.CGSTIN = _CNdebit?.ctin ?? "";
                                _inv.CheckSum = Invo?.chksum ?? "";
                                _inv.NoteType = Invo?.ntty ?? "";
                                _inv.NoteNum = Invo?.nt_num ?? "";
                                // Same parsing rule as the header-only branch; a malformed date
                                // ends the whole call.
                                if (Invo.nt_dt != null && !string.IsNullOrEmpty(Invo.nt_dt) && Invo.nt_dt != "null")
                                    _inv.NoteDate = DateTime.ParseExact(Invo.nt_dt, "dd-MM-yyyy", provider);
                                _inv.PlaceOfSupply = Invo?.pos ?? "";
                                _inv.ReverseCharge = Invo?.rchrg ?? "";
                                _inv.InvoiceType = Invo?.inv_typ ?? "";
                                _inv.InvoiceValue = Invo?.val ?? 0;
                                // A missing itm_det leaves rate and tax amounts at their defaults.
                                if (charges.itm_det != null)
                                {
                                    _inv.Rate = charges.itm_det?.rt ?? 0;
                                    _inv.TaxableValue = charges.itm_det?.txval ?? 0;
                                    _inv.IGSTAmt = charges.itm_det?.iamt ?? 0;
                                    _inv.CGSTAmt = charges.itm_det?.camt ?? 0;
                                    _inv.SGSTAmt = charges.itm_det?.samt ?? 0;
                                    _inv.InvCessAmt = charges.itm_det?.csamt ?? 0;
                                }
                                _inv.InvoiceSourceType = Invo?.srctyp ?? "";
                                _inv.IRN = Invo?.irn ?? "";
                                // Same parsing rule for the IRN date on item rows.
                                if (Invo.irngendate != null && !string.IsNullOrEmpty(Invo.irngendate) && Invo.irngendate != "null")
                                    _inv.IrnGenDate = DateTime.ParseExact(Invo.irngendate, "dd-MM-yyyy", provider);
                                _inv.AutoDraftedDate = Invo?.autodftdt ?? "";
                                _inv.AutoDraftStatus = Invo?.autodft ?? "";

                                _obj.Add(_inv);
                            }
                    }
                    // Counted per counterparty entry, not per note or row.
                    counter += 1;
                }
            // Shares this property with ExtractCDNRFromJSon; the later call's rows are the ones
            // kept.
            gstr1.CreditDebitsRegDealer = _obj;
            return counter;
        }


        /// <summary>
        /// Does the same three-level flattening as ExtractCDNRFromJSon, over cdnra, producing
        /// CreditDebitRegistredDealerAmendment rows. Each row also carries the original note number
        /// and date from ont_num and ont_dt. No source type, IRN or IRN date is copied. The rows
        /// replace CreditDebitsRegDealerAmedment, and the return value counts cdnra entries.
        /// </summary>
        public static int ExtractCDNRAFromJSon(JsonModels.Gstr1Json jGSTR1, Gstr1 gstr1)
        {
            int counter = 0;
            // Fresh collection for the amendment rows.
            var _obj = new System.Collections.ObjectModel.ObservableCollection<Gstr1.CreditDebitRegistredDealerAmendment>();
            // A null or empty cdnra list means no rows and a return of 0.
            if (jGSTR1.cdnra?.Count > 0)
                foreach (var _CNdebit in jGSTR1.cdnra)
                {
                    // Each cdnra entry must have a non-null nt list, or enumeration throws.
                    foreach (JsonModels.Gstr1Json.Cdnra.CdnraNt Invo in _CNdebit.nt)
                    {
                        // A note without items becomes one header row with no LineNo or tax
                        // amounts.
                        if (Invo.itms == null)
                        {
                            var _inv = new Gstr1.CreditDebitRegistredDealerAmendment();
                            _inv.CGSTIN = _CNdebit?.ctin ?? "";
                            _inv.CounterPartyFilingStatus = _CNdebit?.cfs ?? "";
                            _inv.ActionFlag = Invo?.flag ?? "";
                            _inv.CheckSum = Invo?.chksum ?? "";
                            _inv.UploadedBy = Invo?.updby ?? "";
                            _inv.CounterPartyFlag = Invo?.cflag ?? "";
                            _inv.NoteType = Invo?.ntty ?? "";
                            _inv.OriginalNoteNum = Invo?.ont_num ?? "";
                            // The original note date is copied only when set and not DateTime's
                            // default value.
                            if (Invo.ont_dt != null && Invo.ont_dt != default(DateTime))
                                _inv.OriginalNoteDate = Invo.ont_dt;
                            _inv.NoteNum = Invo?.nt_num ?? "";
                            if (Invo.nt_dt != null && Invo.nt_dt != default(DateTime))
                                _inv.NoteDate = Invo.nt_dt;
                            _inv.PreGSTRegime = Invo?.p_gst ?? "";
                            _inv.PlaceOfSupply = Invo?.pos ?? "";
                            _inv.ReverseCharge = Invo?.rchrg ?? "";
                            _inv.InvoiceType = Invo?.inv_typ ?? "";
                            _inv.DelinkFlag = Invo?.d_flag ?? "";
                            _inv.InvoiceNum = Invo?.inum ?? "";
                            // Same rule for the invoice date.
                            if (Invo.idt != null && Invo.idt != default(DateTime))
                                _inv.InvoiceDate = Invo.idt;
                            _inv.InvoiceValue = Invo?.val ?? 0;
                            _inv.OriginalPeriod = Invo?.opd ?? "";
                            _inv.DifferentialPercent = Invo?.diff_percent ?? 0;
                            _obj.Add(_inv);
                        }
                        else
                            foreach (JsonModels.Gstr1Json.Cdnra.CdnraNt.CdnraItm charges in Invo.itms)
                            {
                                // One amendment row per item, repeating the note and counterparty
                                // fields.
                                var _inv = new Gstr1.CreditDebitRegistredDealerAmendment();
                                _inv.LineNo = charges?.num ?? 0;
                                _inv.CGSTIN = _CNdebit?.ctin ?? "";
                                _inv.CounterPartyFilingStatus = _CNdebit?.cfs ?? "";
                                _inv.ActionFlag = Invo?.flag ?? "";
                                _inv.CheckSum = Invo?.chksum ?? "";
                                _inv.UploadedBy = Invo?.updby ?? "";
                                _inv.CounterPartyFlag = Invo?.cflag ?? "";
                                _inv.OriginalNoteNum = Invo?.ont_num ?? "";
                                // Same set-and-not-default rule for the original note date on item
                                // rows.
                                if (Invo.ont_dt != null && Invo.ont_dt != default(DateTime))
                                    _inv.OriginalNoteDate = Invo.ont_dt;
                                _inv.NoteType = Invo?.ntty ?? "";
                                _inv.NoteNum = Invo?.nt_num ?? "";
                                if (Invo.nt_dt != null && Invo.nt_dt != default(DateTime))
                                    _inv.NoteDate = Invo.nt_dt;
                                _inv.PreGSTRegime = Invo?.p_gst ?? "";
                                _inv.PlaceOfSupply = Invo?.pos ?? "";
                                _inv.ReverseCharge = Invo?.rchrg ?? "";
                                _inv.InvoiceType = Invo?.inv_typ ?? "";
                                _inv.DelinkFlag = Invo?.d_flag ?? "";
                                _inv.InvoiceNum = Invo?.inum ?? "";
                                if (Invo.idt != null && Invo.idt != default(DateTime))
                                    _inv.InvoiceDate = Invo.idt;
                                _inv.InvoiceValue = Invo?.val ?? 0;
                                _inv.OriginalPeriod = Invo?.opd ?? "";
                                _inv.DifferentialPercent = Invo?.diff_percent ?? 0;
                                // Without itm_det the row keeps default rate and amounts but is
                                // still added.
                                if (charges.itm_det != null)
                                {
                                    _inv.Rate = charges.itm_det?.rt ?? 0;
                                    _inv.TaxableValue = charges.itm_det?.txval ?? 0;
                                    _inv.IGSTAmt = charges.itm_det?.iamt ?? 0;
                                    _inv.CGSTAmt = charges.itm_det?.camt ?? 0;
                                    _inv.SGSTAmt = charges.itm_det?.samt ?? 0;
                                    _inv.InvCessAmt = charges.itm_det?.csamt ?? 0;
                                }
                                _obj.Add(_inv);
                            }
                    }
                    // One increment per cdnra entry.
                    counter += 1;
                }
            // Replaces any earlier amendment rows, even with an empty collection.
            gstr1.CreditDebitsRegDealerAmedment = _obj;
            return counter;
        }
    }


}
