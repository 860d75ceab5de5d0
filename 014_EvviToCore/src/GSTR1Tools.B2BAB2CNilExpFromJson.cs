/*
 * Turns deserialized GSTR1 JSON sections into flat, row-per-line collections on a Gstr1 object,
 * one Extract method per section: B2B e-invoice, B2BA, B2CL, B2CLA, B2CS, B2CSA, nil-rated,
 * export, export e-invoice and export amendment. Each method builds a new ObservableCollection,
 * walks the section's groups and invoices, and emits one row per item, or one header-only row when
 * an invoice has no item list. It then assigns the collection to a Gstr1 property, replacing
 * whatever was there, and returns a count of the invoices or entries it walked rather than the
 * rows it added. Missing strings become "" and missing numbers 0. The methods share no state.
 * ExtractExpFromJSon and ExtractExpEInvoiceFromJSon both write gstr1.Export, so whichever runs
 * last decides its contents.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using EvviTo.JsonModels;

namespace EvviTo.Core
{
    public static partial class GSTR1Tools
    {
        /// <summary>
        /// Flattens the e-invoice form of the B2B section into gstr1.B2BInvs. Invoice dates arrive
        /// here as strings and are parsed, unlike the DateTime fields the Gstr1Json methods read.
        /// Rows carry the counterparty's trade name and the invoice type but no action flag.
        /// </summary>
        public static int ExtractB2BEInvoiceFromJSon(Gstr1EInvoiceJson jGSTR1, Gstr1 gstr1)
        {
            // Counts invoices, not rows. An invoice with three items adds three rows to b2bInvs
            // but increments this by one.
            var rows = 0;
            // Passed to DateTime.ParseExact. The "dd-MM-yyyy" pattern uses literal hyphens, so the
            // text must be exactly two-digit day, two-digit month and four-digit year, or
            // ParseExact throws a FormatException.
            var cultureInfo = CultureInfo.CurrentCulture;
            // Always a new collection. Even when the section is empty, gstr1.B2BInvs ends up as an
            // empty collection rather than keeping earlier rows.
            var b2bInvs = new ObservableCollection<Gstr1.B2BInv>();
            // With b2b null, the lifted comparison null > 0 is false, so a missing section is
            // treated the same as an empty one.
            if (jGSTR1.b2b?.Count > 0)
            {
                foreach (var b2b in jGSTR1.b2b)
                {
                    foreach (var inv in b2b.inv)
                    {
                        // An invoice with no item list still yields one row, carrying only header
                        // fields; LineNo, Rate and the tax amounts keep their defaults.
                        if (inv.itms == null)
                        {
                            // The date is parsed only when idt holds real text. null, "" and the
                            // literal string "null" all give a null InvoiceDate instead of
                            // reaching ParseExact.
                            b2bInvs.Add(new Gstr1.B2BInv
                            {
                                CTIN = b2b?.ctin ?? "",
                                CTINTradeName = b2b?.trdname ?? "",
                                CheckSum = inv?.chksum ?? "",
                                InvoiceNum = inv?.inum ?? "",
                                InvoiceDate = (inv.idt != null && !string.IsNullOrEmpty(inv.idt) && inv.idt != "null") ? DateTime.ParseExact(inv.idt, "dd-MM-yyyy", cultureInfo) : null,
                                InvoiceValue = inv?.val ?? 0,
                                POS = inv?.pos ?? "",
                                ReverseCharge = inv?.rchrg ?? "",
                                EcomCTIN = inv?.etin ?? "",
                                InvoiceType = inv?.inv_typ ?? "",
                            });
                        }
                        else
                        {
                            foreach (var invItm in inv.itms)
                            {
                                // Items without an itm_det are dropped. If every item of an
                                // invoice lacks one, that invoice contributes no row but is still
                                // counted by rows.
                                if (invItm.itm_det == null)
                                    continue;
                                // Every item row repeats the full invoice header, so one invoice
                                // spreads over as many rows as it has detailed items, told apart
                                // by LineNo (the item's num).
                                b2bInvs.Add(new Gstr1.B2BInv
                                {
                                    CTIN = b2b?.ctin ?? "",
                                    CTINTradeName = b2b?.trdname ?? "",
                                    CheckSum = inv?.chksum ?? "",
                                    InvoiceNum = inv?.inum ?? "",
                                    InvoiceDate = (inv.idt != null && !string.IsNullOrEmpty(inv.idt) && inv.idt != "null")? DateTime.ParseExact(inv.idt, "dd-MM-yyyy", cultureInfo): null,
                                    InvoiceValue = inv?.val ?? 0,
                                    POS = inv?.pos ?? "",
                                    ReverseCharge = inv?.rchrg ?? "",
                                    EcomCTIN = inv?.etin ?? "",
                                    InvoiceType = inv?.inv_typ ?? "",
                                    LineNo = invItm?.num ?? 0,
                                    Rate = invItm?.itm_det?.rt ?? 0,
                                    TaxableValue = invItm?.itm_det?.txval ?? 0,
                                    IGSTAmt = invItm?.itm_det?.iamt ?? 0,
                                    CGSTAmt = invItm?.itm_det?.camt ?? 0,
                                    SGSTAmt = invItm?.itm_det?.samt ?? 0,
                                    InvCessAmt = invItm?.itm_det?.csamt ?? 0,
                                });
                            }
                        }
                        // Runs once per invoice whether it produced zero, one or several rows.
                        rows++;
                    }
                }
            }
            // Replaces the previous collection, so calling this twice keeps only the second
            // result.
            gstr1.B2BInvs = b2bInvs;
            return rows;
        }

        /// <summary>
        /// Flattens amended B2B invoices into gstr1.B2BAInvs. CounterPartyFilingStatus is taken
        /// from the counterparty group and copied to each of its invoices' rows. The original
        /// invoice number, date and period sit beside the amended values on the same row.
        /// </summary>
        public static int ExtractB2BAFromJSon(Gstr1Json jGSTR1, Gstr1 gstr1)
        {
            var rows = 0;
            var b2baInvs = new ObservableCollection<Gstr1.B2BAInv>();
            if (jGSTR1.b2ba?.Count > 0)
            {
                foreach (var b2ba in jGSTR1.b2ba)
                {
                    foreach (var inv in b2ba.inv)
                    {
                        // Header-only row for an invoice without items. The date fields here are
                        // DateTime, and DateTime.MinValue, the value an unset DateTime holds, is
                        // mapped to null; any other date passes through unchanged.
                        if (inv.itms == null)
                        {
                            b2baInvs.Add(new Gstr1.B2BAInv
                            {
                                CTIN = b2ba?.ctin ?? "",
                                CounterPartyFilingStatus = b2ba?.cfs ?? "",
                                ActionFlag = inv?.flag ?? "",
                                CheckSum = inv?.chksum ?? "",
                                UploadedBy = inv?.updby ?? "",
                                OriginalInvoiceNum = inv?.oinum ?? "",
                                OriginalInvoiceDate = inv.oidt == DateTime.MinValue ? null : inv.oidt,
                                InvoiceNum = inv?.inum ?? "",
                                InvoiceDate = inv.idt == DateTime.MinValue ? null : inv.idt,
                                InvoiceValue = inv?.val ?? 0,
                                POS = inv?.pos ?? "",
                                ReverseCharge = inv?.rchrg ?? "",
                                EcomCTIN = inv?.etin ?? "",
                                InvoiceType = inv?.inv_typ ?? "",
                                CounterPartyFlag = inv?.cflag ?? "",
                                OriginalPeriod = inv?.opd ?? "",
                                DifferentialPercent = inv?.diff_percent ?? 0,
                            });
                        }
                        else
                        {
                            foreach (var invItm in inv.itms)
                            {
                                // Same rule as the B2B e-invoice path: an item without itm_det
                                // yields no row, while the invoice is still counted.
                                if (invItm.itm_det == null)
                                    continue;
                                b2baInvs.Add(new Gstr1.B2BAInv
                                {
                                    CTIN = b2ba?.ctin ?? "",
                                    CounterPartyFilingStatus = b2ba?.cfs ?? "",
                                    ActionFlag = inv?.flag ?? "",
                                    CheckSum = inv?.chksum ?? "",
                                    UploadedBy = inv?.updby ?? "",
                                    OriginalInvoiceNum = inv?.oinum ?? "",
                                    OriginalInvoiceDate = inv.oidt == DateTime.MinValue ? null : inv.oidt,
                                    InvoiceNum = inv?.inum ?? "",
                                    InvoiceDate =  inv.idt == DateTime.MinValue ? null : inv.idt,
                                    InvoiceValue = inv?.val ?? 0,
                                    POS = inv?.pos ?? "",
                                    ReverseCharge =  inv?.rchrg ?? "",
                                    EcomCTIN = inv?.etin ?? "",
                                    InvoiceType = inv?.inv_typ ?? "",
                                    CounterPartyFlag =  inv?.cflag ?? "",
                                    OriginalPeriod = inv?.opd ?? "",
                                    LineNo = invItm?.num ?? 0,
                                    DifferentialPercent = inv?.diff_percent ?? 0,
                                    Rate = invItm?.itm_det?.rt ?? 0,
                                    TaxableValue = invItm?.itm_det?.txval ?? 0,
                                    IGSTAmt = invItm?.itm_det?.iamt ?? 0,
                                    CGSTAmt = invItm?.itm_det?.camt ?? 0,
                                    SGSTAmt = invItm?.itm_det?.samt ?? 0,
                                    InvCessAmt = invItm?.itm_det?.csamt ?? 0,
                                });
                            }
                        }
                        // Counts amended invoices, not the item rows added for them.
                        rows++;
                    }
                }
            }
            // Overwrites gstr1.B2BAInvs with the freshly built collection, empty if the section
            // was missing.
            gstr1.B2BAInvs = b2baInvs;
            return rows;
        }

        /// <summary>
        /// Flattens B2CL invoices into gstr1.B2CLInvs. POS comes from the enclosing group, not from
        /// the invoice, so every invoice in a group shares its place of supply. Only IGST and cess
        /// amounts are copied, with no CGST or SGST.
        /// </summary>
        public static int ExtractB2CLFromJSon(Gstr1Json jGSTR1, Gstr1 gstr1)
        {
            var rows = 0;
            var b2clInvs = new ObservableCollection<Gstr1.B2CLInv>();
            if (jGSTR1.b2cl?.Count > 0)
            {
                foreach (var b2cl in jGSTR1.b2cl)
                {
                    foreach (var inv in b2cl.inv)
                    {
                        if (inv.itms == null)
                        {
                            // Header-only row for an invoice without an item list; tax fields keep
                            // their defaults.
                            var b2clInv = new Gstr1.B2CLInv
                            {
                                ActionFlag = inv?.flag ?? "",
                                CheckSum = inv?.chksum ?? "",
                                InvoiceNum = inv?.inum ?? "",
                                InvoiceDate = inv.idt == DateTime.MinValue ? null : inv.idt,
                                InvoiceValue = inv?.val ?? 0,
                                POS = b2cl?.pos ?? "",
                                EcomCTIN = inv?.etin ?? "",
                                DifferentialPercent = inv?.diff_percent ?? 0,
                            };
                            // Only an exact, case-sensitive "CBW" invoice type sets the flag to
                            // "Y". Any other or missing type leaves
                            // IsSupplyCoveredUnderSec7IgstAct at whatever the B2CLInv type
                            // defaults it to.
                            if ((inv?.inv_typ ?? "") == "CBW")
                                b2clInv.IsSupplyCoveredUnderSec7IgstAct = "Y";
                            b2clInvs.Add(b2clInv);
                        }
                        else
                        {
                            // Unlike the B2B and B2BA methods, no item is skipped here. Each item
                            // yields a row even when it has no itm_det.
                            foreach (var itm in inv.itms)
                            {
                                var b2clInv = new Gstr1.B2CLInv
                                {
                                    ActionFlag = inv?.flag ?? "",
                                    CheckSum = inv?.chksum ?? "",
                                    InvoiceNum = inv?.inum ?? "",
                                    InvoiceDate = inv.idt == DateTime.MinValue ? null : inv.idt,
                                    InvoiceValue = inv?.val ?? 0,
                                    POS = b2cl?.pos ?? "",
                                    EcomCTIN = inv?.etin ?? "",
                                    DifferentialPercent = inv?.diff_percent ?? 0,
                                    LineNo = itm?.num ?? 0,
                                };
                                if ((inv?.inv_typ ?? "") == "CBW")
                                    b2clInv.IsSupplyCoveredUnderSec7IgstAct = "Y";
                                // When itm_det is missing, the row keeps its LineNo but its
                                // taxable value, rate and amounts stay at their defaults.
                                if (itm.itm_det != null)
                                {
                                    // Only taxable value, rate, IGST and cess are read from
                                    // itm_det; CGST and SGST are never set on B2CL rows.
                                    b2clInv.TaxableValue = itm.itm_det?.txval ?? 0;
                                    b2clInv.Rate = itm.itm_det?.rt ?? 0;
                                    b2clInv.IGSTAmt = itm.itm_det?.iamt ?? 0;
                                    b2clInv.InvCessAmt = itm.itm_det?.csamt ?? 0;
                                }
                                b2clInvs.Add(b2clInv);
                            }
                        }
                        // Counts invoices. An invoice with four items adds four rows but one to
                        // this count.
                        rows++;
                    }
                }
            }
            // Replaces gstr1.B2CLInvs, with an empty collection when b2cl is null or empty.
            gstr1.B2CLInvs = b2clInvs;
            return rows;
        }

        /// <summary>
        /// Same flattening as ExtractB2CLFromJSon for amended B2CL invoices, adding the original
        /// invoice number and date to each row and writing gstr1.B2CLAInvs.
        /// </summary>
        public static int ExtractB2CLAFromJSon(Gstr1Json jGSTR1, Gstr1 gstr1)
        {
            var rows = 0;
            var b2claInvs = new ObservableCollection<Gstr1.B2CLAInv>();
            if (jGSTR1.b2cla?.Count > 0)
            {
                foreach (var b2cla in jGSTR1.b2cla)
                {
                    foreach (var inv in b2cla.inv)
                    {
                        if (inv.itms == null)
                        {
                            // Both the original and amended dates map DateTime.MinValue to null,
                            // so an absent original date reads as null rather than as the earliest
                            // possible date.
                            var b2claInv = new Gstr1.B2CLAInv
                            {
                                ActionFlag = inv?.flag ?? "",
                                CheckSum = inv?.chksum ?? "",
                                OriginalInvoiceNum = inv?.oinum ?? "",
                                OriginalInvoiceDate = inv.oidt == DateTime.MinValue ? null : inv.oidt,
                                InvoiceNum = inv?.inum ?? "",
                                InvoiceDate = inv.idt == DateTime.MinValue ? null : inv.idt,
                                InvoiceValue = inv?.val ?? 0,
                                POS = b2cla?.pos ?? "",
                                EcomCTIN = inv?.etin ?? "",
                                DifferentialPercent = inv?.diff_percent ?? 0,
                            };
                            // Same exact-match "CBW" rule as in B2CL; otherwise the flag keeps the
                            // B2CLAInv default.
                            if ((inv?.inv_typ ?? "") == "CBW")
                                b2claInv.IsSupplyCoveredUnderSec7IgstAct = "Y";
                            b2claInvs.Add(b2claInv);
                        }
                        else
                        {
                            // Every item yields a row, including items with no itm_det, which keep
                            // default tax values.
                            foreach (var itm in inv.itms)
                            {
                                var b2claInv = new Gstr1.B2CLAInv
                                {
                                    ActionFlag = inv?.flag ?? "",
                                    CheckSum = inv?.chksum ?? "",
                                    InvoiceNum = inv?.inum ?? "",
                                    OriginalInvoiceNum = inv?.oinum ?? "",
                                    OriginalInvoiceDate = inv.oidt == DateTime.MinValue ? null : inv.oidt,
                                    InvoiceDate = inv.idt == DateTime.MinValue ? null : inv.idt,
                                    InvoiceValue = inv?.val ?? 0,
                                    POS = b2cla?.pos ?? "",
                                    EcomCTIN = inv?.etin ?? "",
                                    LineNo = itm?.num ?? 0,
                                    DifferentialPercent = inv?.diff_percent ?? 0,
                                };
                                if ((inv?.inv_typ ?? "") == "CBW")
                                    b2claInv.IsSupplyCoveredUnderSec7IgstAct = "Y";
                                // Only taxable value, rate, IGST and cess are copied; CGST and
                                // SGST stay at their defaults.
                                if (itm.itm_det != null)
                                {
                                    b2claInv.TaxableValue = itm.itm_det?.txval ?? 0;
                                    b2claInv.Rate = itm.itm_det?.rt ?? 0;
                                    b2claInv.IGSTAmt = itm.itm_det?.iamt ?? 0;
                                    b2claInv.InvCessAmt = itm.itm_det?.csamt ?? 0;
                                }
                                b2claInvs.Add(b2claInv);
                            }
                        }
                        // Counted once per amended invoice, independent of its item count.
                        rows++;
                    }
                }
            }
            gstr1.B2CLAInvs = b2claInvs;
            return rows;
        }

        /// <summary>
        /// Flattens B2CS entries into gstr1.B2CS. Each entry is already a single flat summary with
        /// its own rate and amounts, so there is no invoice or item nesting. Each entry gives
        /// exactly one row.
        /// </summary>
        public static int ExtractB2CSFromJSon(Gstr1Json jGSTR1, Gstr1 gstr1)
        {
            var rows = 0;
            var b2csInvs = new ObservableCollection<Gstr1.B2CSInv>();
            if (jGSTR1.b2cs?.Count > 0)
            {
                foreach (var b2cs in jGSTR1.b2cs)
                {
                    b2csInvs.Add(new Gstr1.B2CSInv
                    {
                        ActionFlag = b2cs?.flag ?? "",
                        CheckSum = b2cs?.chksum ?? "",
                        SupplyType = b2cs?.sply_ty ?? "",
                        TaxableValue = b2cs?.txval ?? 0,
                        EcomType = b2cs?.typ ?? "",
                        EcomCTIN = b2cs?.etin ?? "",
                        POS = b2cs?.pos ?? "",
                        Rate = b2cs?.rt ?? 0,
                        IGSTAmt = b2cs?.iamt ?? 0,
                        CGSTAmt = b2cs?.camt ?? 0,
                        SGSTAmt = b2cs?.samt ?? 0,
                        InvCessAmt = b2cs?.csamt ?? 0,
                        DifferentialPercent = b2cs?.diff_percent ?? 0,
                    });
                    // Because each entry adds exactly one row, the returned count here equals the
                    // number of rows in the collection.
                    rows++;
                }
            }
            // Replaces gstr1.B2CS even when nothing was read.
            gstr1.B2CS = b2csInvs;
            return rows;
        }

        /// <summary>
        /// Flattens amended B2CS entries into gstr1.B2CSA. Each entry carries header fields such as
        /// the original month and POS. The tax values sit in an optional item list directly under
        /// the entry rather than under an invoice.
        /// </summary>
        public static int ExtractB2CSAFromJSon(Gstr1Json jGSTR1, Gstr1 gstr1)
        {
            var rows = 0;
            var b2csaInvs = new ObservableCollection<Gstr1.B2CSAInv>();
            if (jGSTR1.b2csa?.Count > 0)
            {
                foreach (var b2csa in jGSTR1.b2csa)
                {
                    // An entry without items yields one row with header fields only; taxable
                    // value, rate and amounts keep their defaults.
                    if (b2csa.itms == null)
                    {
                        b2csaInvs.Add(new Gstr1.B2CSAInv
                        {
                            ActionFlag = b2csa?.flag ?? "",
                            CheckSum = b2csa?.chksum ?? "",
                            SupplyType = b2csa?.sply_ty ?? "",
                            OriginalMonth = b2csa?.omon ?? "",
                            EcomType = b2csa?.typ ?? "",
                            EcomCTIN = b2csa?.etin ?? "",
                            POS = b2csa?.pos ?? "",
                            DifferentialPercent = b2csa?.diff_percent ?? 0,
                        });
                    }
                    else
                    {
                        // Each item becomes its own row with the entry's header repeated. Amounts
                        // are read straight from the item, with no itm_det level.
                        foreach (var itm in b2csa.itms)
                        {
                            b2csaInvs.Add(new Gstr1.B2CSAInv
                            {
                                ActionFlag = b2csa?.flag ?? "",
                                CheckSum = b2csa?.chksum ?? "",
                                SupplyType = b2csa?.sply_ty ?? "",
                                OriginalMonth = b2csa?.omon ?? "",
                                EcomType = b2csa?.typ ?? "",
                                EcomCTIN = b2csa?.etin ?? "",
                                POS = b2csa?.pos ?? "",
                                DifferentialPercent = b2csa?.diff_percent ?? 0,
                                TaxableValue = itm?.txval ?? 0,
                                Rate = itm?.rt ?? 0,
                                IGSTAmt = itm?.iamt ?? 0,
                                CGSTAmt = itm?.camt ?? 0,
                                SGSTAmt = itm?.samt ?? 0,
                                InvCessAmt = itm?.csamt ?? 0,
                            });
                        }
                    }
                    // Counts entries, so an entry with three items adds three rows but one to this
                    // count.
                    rows++;
                }
            }
            // Replaces gstr1.B2CSA, empty when the section was missing.
            gstr1.B2CSA = b2csaInvs;
            return rows;
        }

        /// <summary>
        /// Flattens the nil-rated, exempted and non-GST section into gstr1.Nil. Unlike the other
        /// sections, nil is a single object holding an inv list, not a list of groups.
        /// </summary>
        public static int ExtractNilFromJSon(Gstr1Json jGSTR1, Gstr1 gstr1)
        {
            var rows = 0;
            var nils = new ObservableCollection<Gstr1.NilSupply>();
            // Only a null nil object skips the loop. The method then still stores an empty
            // collection.
            if (jGSTR1.nil != null)
            {
                foreach (var nil in jGSTR1.nil.inv)
                {
                    // ActionFlag and CheckSum come from the section-level nil object, so every row
                    // carries the same pair. The three amounts and the supply type come from each
                    // inv entry.
                    nils.Add(new Gstr1.NilSupply
                    {
                        ActionFlag = jGSTR1.nil?.flag ?? "",
                        CheckSum = jGSTR1.nil?.chksum ?? "",
                        NilRatedOutSuppAmount = nil?.nil_amt ?? 0,
                        ExemptedOutSuppAmount = nil?.expt_amt ?? 0,
                        NonGstOutSuppAmount = nil?.ngsup_amt ?? 0,
                        SupplyType = nil?.sply_ty ?? "",
                    });
                    // One row per inv entry, so the count equals the number of rows added.
                    rows++;
                }
            }
            gstr1.Nil = nils;
            return rows;
        }

        /// <summary>
        /// Flattens export invoices from Gstr1Json into gstr1.Export. The invoice date and IRN
        /// generation date are DateTime, with MinValue mapped to null. The item amounts are read
        /// directly from each item, not from an itm_det.
        /// </summary>
        public static int ExtractExpFromJSon(Gstr1Json jGSTR1, Gstr1 gstr1)
        {
            var rows = 0;
            var expInvs = new ObservableCollection<Gstr1.ExportInv>();
            if (jGSTR1.exp?.Count > 0)
            {
                foreach (var exp in jGSTR1.exp)
                {
                    foreach (var inv in exp.inv)
                    {
                        // An invoice without items yields one header-only row; taxable value,
                        // rate, IGST and cess keep their defaults.
                        if (inv.itms == null)
                        {
                            expInvs.Add(new Gstr1.ExportInv
                            {
                                ExportType = exp?.exp_typ ?? "",
                                ActionFlag = inv?.flag ?? "",
                                CheckSum = inv?.chksum ?? "",
                                InvoiceNo = inv?.inum ?? "",
                                InvoiceDate = inv.idt == DateTime.MinValue ? null : inv.idt,
                                InvoiceValue = inv?.val ?? 0,
                                ShippingBillPortCode = inv?.sbpcode ?? "",
                                ShippingBillNo = inv?.sbnum ?? "",
                                DifferentialPercent = inv?.diff_percent ?? 0,
                                InvoiceSourceType = inv?.srctyp ?? "",
                                IRN = inv?.irn ?? "",
                                IrnGenDate = inv.irngendate == DateTime.MinValue ? null : inv.irngendate,
                            });
                        }
                        else
                        {
                            // Every item yields a row with the invoice header repeated; no item is
                            // skipped.
                            foreach (var itm in inv.itms)
                            {
                                expInvs.Add(new Gstr1.ExportInv
                                {
                                    ExportType = exp?.exp_typ ?? "",
                                    ActionFlag = inv?.flag ?? "",
                                    CheckSum = inv?.chksum ?? "",
                                    InvoiceNo = inv?.inum ?? "",
                                    InvoiceDate = inv.idt == DateTime.MinValue ? null : inv.idt,
                                    InvoiceValue = inv?.val ?? 0,
                                    ShippingBillPortCode = inv?.sbpcode ?? "",
                                    ShippingBillNo = inv?.sbnum ?? "",
                                    DifferentialPercent = inv?.diff_percent ?? 0,
                                    TaxableValue = itm?.txval ?? 0,
                                    Rate = itm?.rt ?? 0,
                                    IGSTAmt = itm?.iamt ?? 0,
                                    InvCessAmt = itm?.csamt ?? 0,
                                    InvoiceSourceType = inv?.srctyp ?? "",
                                    IRN = inv?.irn ?? "",
                                    IrnGenDate = inv.irngendate == DateTime.MinValue ? null : inv.irngendate,
                                });
                            }
                        }
                        // Counts export invoices, not item rows.
                        rows++;
                    }
                }
            }
            // Writes the same gstr1.Export property as ExtractExpEInvoiceFromJSon, so running both
            // keeps only the later call's rows.
            gstr1.Export = expInvs;
            return rows;
        }

        /// <summary>
        /// E-invoice variant of the export extraction. Dates are strings parsed with "dd-MM-yyyy".
        /// Rows carry the auto-draft date and status as plain strings, and set no ActionFlag or
        /// DifferentialPercent. The result goes to gstr1.Export.
        /// </summary>
        public static int ExtractExpEInvoiceFromJSon(Gstr1EInvoiceJson jGSTR1, Gstr1 gstr1)
        {
            var rows = 0;
            // Used by ParseExact for both the invoice date and the IRN generation date. Text that
            // does not match the pattern throws FormatException and stops the whole extraction.
            var cultureInfo = CultureInfo.CurrentCulture;
            var expInvs = new ObservableCollection<Gstr1.ExportInv>();
            if (jGSTR1.exp?.Count > 0)
            {
                foreach (var exp in jGSTR1.exp)
                {
                    foreach (var inv in exp.inv)
                    {
                        if (inv.itms == null)
                        {
                            // Each of the two dates is parsed only when its text is non-empty and
                            // not the literal "null", otherwise it becomes null. AutoDraftedDate
                            // is copied as text without parsing.
                            expInvs.Add(new Gstr1.ExportInv
                            {
                                ExportType = exp?.exp_typ ?? "",
                                CheckSum = inv?.chksum ?? "",
                                InvoiceNo = inv?.inum ?? "",
                                InvoiceDate = (inv.idt != null && !string.IsNullOrEmpty(inv.idt) && inv.idt != "null") ? DateTime.ParseExact(inv.idt, "dd-MM-yyyy", cultureInfo) : null,
                                InvoiceValue = inv?.val ?? 0,
                                ShippingBillPortCode = inv?.sbpcode ?? "",
                                ShippingBillNo = inv?.sbnum ?? "",
                                InvoiceSourceType = inv?.srctyp ?? "",
                                IRN = inv?.irn ?? "",
                                IrnGenDate = (inv.irngendate != null && !string.IsNullOrEmpty(inv.irngendate) && inv.irngendate != "null") ?DateTime.ParseExact(inv.irngendate, "dd-MM-yyyy", cultureInfo) : null,
                                AutoDraftedDate = inv?.autodftdt ?? "",
                                AutoDraftStatus = inv?.autodft ?? "",
                            });
                        }
                        else
                        {
                            // Every item yields a row, with no itm_det level and no skipping.
                            foreach (var itm in inv.itms)
                            {
                                expInvs.Add(new Gstr1.ExportInv
                                {
                                    ExportType = exp?.exp_typ ?? "",
                                    CheckSum = inv?.chksum ?? "",
                                    InvoiceNo = inv?.inum ?? "",
                                    InvoiceDate = (inv.idt != null && !string.IsNullOrEmpty(inv.idt) && inv.idt != "null") ? DateTime.ParseExact(inv.idt, "dd-MM-yyyy", cultureInfo) : null,
                                    InvoiceValue = inv?.val ?? 0,
                                    ShippingBillPortCode = inv?.sbpcode ?? "",
                                    ShippingBillNo = inv?.sbnum ?? "",
                                    TaxableValue = itm?.txval ?? 0,
                                    Rate = itm?.rt ?? 0,
                                    IGSTAmt = itm?.iamt ?? 0,
                                    InvCessAmt = itm?.csamt ?? 0,
                                    InvoiceSourceType = inv?.srctyp ?? "",
                                    IRN = inv?.irn ?? "",
                                    IrnGenDate = (inv.irngendate != null && !string.IsNullOrEmpty(inv.irngendate) && inv.irngendate != "null") ? DateTime.ParseExact(inv.irngendate, "dd-MM-yyyy", cultureInfo) : null,
                                    AutoDraftedDate = inv?.autodftdt ?? "",
                                    AutoDraftStatus = inv?.autodft ?? "",
                                });
                            }
                        }
                        // Counted once per invoice whatever its number of items.
                        rows++;
                    }
                }
            }
            // Overwrites gstr1.Export, including any rows ExtractExpFromJSon placed there earlier.
            gstr1.Export = expInvs;
            return rows;
        }

        /// <summary>
        /// Flattens amended export invoices into gstr1.ExportAmedment. Each row pairs the original
        /// invoice number and date with the amended ones. The item amounts are taken directly from
        /// each item, like in ExtractExpFromJSon.
        /// </summary>
        public static int ExtractExpaFromJSon(Gstr1Json jGSTR1, Gstr1 gstr1)
        {
            var rows = 0;
            var expaInvs = new ObservableCollection<Gstr1.ExportInvAmedment>();
            if (jGSTR1.expa?.Count > 0)
            {
                foreach (var expa in jGSTR1.expa)
                {
                    foreach (var inv in expa.inv)
                    {
                        // Header-only row when an invoice has no items. The original and amended
                        // dates each map DateTime.MinValue to null.
                        if (inv.itms == null)
                        {
                            expaInvs.Add(new Gstr1.ExportInvAmedment
                            {
                                ExportType = expa?.exp_typ ?? "",
                                ActionFlag = inv?.flag ?? "",
                                CheckSum = inv?.chksum ?? "",
                                OriginalInvoiceNo = inv?.oinum ?? "",
                                OriginalInvoiceDate = inv.oidt == DateTime.MinValue ? null : inv.oidt,
                                InvoiceNo = inv?.inum ?? "",
                                InvoiceDate = inv.idt == DateTime.MinValue ? null : inv.idt,
                                InvoiceValue = inv?.val ?? 0,
                                ShippingBillPortCode = inv?.sbpcode ?? "",
                                DifferentialPercent = inv?.diff_percent ?? 0,
                                ShippingBillNo = inv?.sbnum ?? "",
                            });
                        }
                        else
                        {
                            // Every item yields its own row; there is no filter on items here.
                            foreach (var itm in inv.itms)
                            {
                                expaInvs.Add(new Gstr1.ExportInvAmedment
                                {
                                    ExportType = expa?.exp_typ ?? "",
                                    ActionFlag = inv?.flag ?? "",
                                    CheckSum = inv?.chksum ?? "",
                                    OriginalInvoiceNo = inv?.oinum ?? "",
                                    OriginalInvoiceDate = inv.oidt == DateTime.MinValue ? null : inv.oidt,
                                    InvoiceNo = inv?.inum ?? "",
                                    InvoiceDate = inv.idt == DateTime.MinValue ? null : inv.idt,
                                    InvoiceValue = inv?.val ?? 0,
                                    ShippingBillPortCode = inv?.sbpcode ?? "",
                                    ShippingBillNo = inv?.sbnum ?? "",
                                    DifferentialPercent = inv?.diff_percent ?? 0,
                                    TaxableValue = itm?.txval ?? 0,
                                    Rate = itm?.rt ?? 0,
                                    IGSTAmt = itm?.iamt ?? 0,
                                    InvCessAmt = itm?.csamt ?? 0,
                                });
                            }
                        }
                        // Counts amended export invoices rather than the rows added for them.
                        rows++;
                    }
                }
            }
            // Replaces gstr1.ExportAmedment with the new collection, empty if expa was null or
            // empty.
            gstr1.ExportAmedment = expaInvs;
            return rows;
        }
    }
}
