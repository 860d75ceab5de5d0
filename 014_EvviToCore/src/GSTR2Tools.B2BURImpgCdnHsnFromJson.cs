/*
 * Converts the deserialized GSTR-2 JSON model (Gstr2Json) into the flat row collections of the
 * Gstr2 model, with one static method per return section. Each method reads only its own section
 * and flattens nested documents and items into rows, copying the parent's header fields onto every
 * row. It then replaces the matching Gstr2 collection with a new ObservableCollection, which
 * discards rows from any earlier run. A missing string becomes empty and a missing number zero
 * through null-coalescing. The methods share no state and may run in any order, and their integer
 * results count different things per section, usually top-level documents rather than rows.
 */
using System;
using System.Collections.ObjectModel;
using EvviTo.JsonModels;

namespace EvviTo.Core
{
    public static partial class GSTR2Tools
    {
        /// <summary>
        /// Builds one row per item line of each invoice of unregistered suppliers and replaces
        /// gstr2.B2burs with them. The return value counts invoices, not rows.
        /// </summary>
        public static int ExtractB2BURFromJSon(Gstr2Json jGSTR2, Gstr2 gstr2)
        {
            // Example: one supplier with two invoices, holding 3 items and 1 item, yields 4 rows
            // and returns 2.
            int rowCount = 0;
            // Rows collect here and reach gstr2 only at the end. If a loop throws, gstr2.B2burs
            // keeps its previous value instead of holding a partial list.
            ObservableCollection<Gstr2.B2BUr> b2bUrInvoices = new ObservableCollection<Gstr2.B2BUr>();
            // A null b2bur list makes ?.Count null, and null > 0 is false. A missing section and
            // an empty one therefore both end with an empty collection and a result of 0.
            if (jGSTR2.b2bur?.Count > 0)
            {
                foreach (Gstr2Json.B2bur b2Bur in jGSTR2.b2bur)
                {
                    // Neither inv nor itms is checked for null before it is iterated, so both
                    // lists must be present; foreach over a null list throws
                    // NullReferenceException.
                    foreach (Gstr2Json.B2bur.Inv2 invoice in b2Bur.inv)
                    {
                        foreach (Gstr2Json.B2bur.Inv2.Itm2 item in invoice.itms)
                        {
                            // Invoice header fields are repeated on every item row, so the rows of
                            // one invoice share number, date, value, supply type and place of
                            // supply, and differ only in line number and tax columns.
                            Gstr2.B2BUr invoiceDataRow = new Gstr2.B2BUr();
                            invoiceDataRow.ActionFlag = invoice?.flag ?? "";
                            invoiceDataRow.CheckSum = invoice?.chksum ?? "";
                            invoiceDataRow.InvoiceNum = invoice?.inum ?? "";
                            DateTime invoiceDate = invoice.idt;
                            invoiceDataRow.InvoiceDate = invoiceDate;
                            invoiceDataRow.InvoiceValue = invoice?.val ?? 0;
                            invoiceDataRow.SupplyType = invoice?.sply_ty ?? "";
                            invoiceDataRow.POS = invoice?.pos ?? "";
                            invoiceDataRow.LineNo = item?.num ?? 0;
                            // Item details and ITC blocks are optional per item. When one is
                            // absent, those columns keep their defaults.
                            if (item.itm_det != null)
                            {
                                invoiceDataRow.Rate = item.itm_det?.rt ?? 0;
                                invoiceDataRow.TaxableValue = item.itm_det?.txval ?? 0;
                                invoiceDataRow.IGSTAmt = item.itm_det?.iamt ?? 0;
                                invoiceDataRow.CGSTAmt = item.itm_det?.camt ?? 0;
                                invoiceDataRow.SGSTAmt = item.itm_det?.samt ?? 0;
                                invoiceDataRow.InvCessAmt = item.itm_det?.csamt ?? 0;
                            }
                            // The ITC block is independent of itm_det, so an item may carry either
                            // block, both or neither, and each missing block leaves its own
                            // columns untouched.
                            if (item.itc != null)
                            {
                                invoiceDataRow.TotalITCAvailableCess = item.itc?.tx_cs ?? 0;
                                invoiceDataRow.TotalITCAvailableCGST = item.itc?.tx_c ?? 0;
                                invoiceDataRow.TotalITCAvailableSGST = item.itc?.tx_s ?? 0;
                                invoiceDataRow.TotalITCAvailableIGST = item.itc?.tx_i ?? 0;
                                invoiceDataRow.ITCEligibilityType = item.itc?.elg ?? "";
                            }
                            b2bUrInvoices.Add(invoiceDataRow);
                        }
                        // The count rises after the item loop, so an invoice whose itms list is
                        // empty but not null adds no row yet is still counted.
                        rowCount++;
                    }
                }
            }
            // The property is assigned even when nothing was read, so it always ends as a fresh
            // collection.
            gstr2.B2burs = b2bUrInvoices;
            return rowCount;
        }

        /// <summary>
        /// Flattens import-of-goods bills of entry into gstr2.importGoods. The count is per bill,
        /// not per row: two bills, one with three items and one with a null itms list, give four
        /// rows and return 2.
        /// </summary>
        public static int ExtractIMPGFromJSon(Gstr2Json jGSTR2, Gstr2 gstr2)
        {
            int rowCount = 0;
            ObservableCollection<Gstr2.ImportGoods> importGoods = new ObservableCollection<Gstr2.ImportGoods>();
            if (jGSTR2.imp_g?.Count > 0)
            {
                foreach (Gstr2Json.ImpG document in jGSTR2.imp_g)
                {
                    // A null item list still produces one header-only row so the bill appears in
                    // the output. Its line, rate, tax and ITC columns keep the defaults of a new
                    // ImportGoods.
                    if (document.itms == null)
                    {
                        Gstr2.ImportGoods importGoodsDataRow = new Gstr2.ImportGoods();
                        importGoodsDataRow.ActionFlag = document?.flag ?? "";
                        importGoodsDataRow.CheckSum = document?.chksum ?? "";
                        importGoodsDataRow.IsSez = document?.is_sez ?? "";
                        DateTime entryBillDate = document.boe_dt;
                        importGoodsDataRow.EntryBillDate = entryBillDate;
                        importGoodsDataRow.EntryBillNum = document?.boe_num ?? "";
                        importGoodsDataRow.EntryBillValue = document?.boe_val ?? 0;
                        importGoodsDataRow.PortCode = document?.port_code ?? "";
                        importGoods.Add(importGoodsDataRow);
                    }
                    else
                    {
                        // An empty, non-null itms list enters this branch and adds no row, yet the
                        // bill is still counted below.
                        foreach (Gstr2Json.ImpG.Itm4 importBillItem in document.itms)
                        {
                            Gstr2.ImportGoods importGoodsDataRow = new Gstr2.ImportGoods();
                            importGoodsDataRow.ActionFlag = document?.flag ?? "";
                            importGoodsDataRow.CheckSum = document?.chksum ?? "";
                            importGoodsDataRow.IsSez = document?.is_sez ?? "";
                            DateTime entryBillDate = document.boe_dt;
                            importGoodsDataRow.EntryBillDate = entryBillDate;
                            importGoodsDataRow.EntryBillNum = document?.boe_num ?? "";
                            importGoodsDataRow.EntryBillValue = document?.boe_val ?? 0;
                            importGoodsDataRow.PortCode = document?.port_code ?? "";
                            importGoodsDataRow.LineNo = importBillItem?.num ?? 0;
                            importGoodsDataRow.Rate = importBillItem?.rt ?? 0;
                            importGoodsDataRow.TaxableValue = importBillItem?.txval ?? 0;
                            importGoodsDataRow.IGSTAmt = importBillItem?.iamt ?? 0;
                            importGoodsDataRow.InvCessAmt = importBillItem?.csamt ?? 0;
                            importGoodsDataRow.ITCEligibilityType = importBillItem?.elg ?? "";
                            importGoodsDataRow.TotalITCAvailableCess = importBillItem?.tx_cs ?? 0;
                            importGoodsDataRow.TotalITCAvailableIGST = importBillItem?.tx_i ?? 0;
                            importGoodsDataRow.LineNo = importBillItem?.num ?? 0;
                            importGoods.Add(importGoodsDataRow);
                        }
                    }
                    // The count rises once per bill in both branches, whatever the number of item
                    // rows.
                    rowCount++;
                }

            }
            // Replaces the collection even when imp_g is null or empty, leaving it empty.
            gstr2.importGoods = importGoods;
            return rowCount;
        }

        /// <summary>
        /// New Version of IMPG having amd, bedt, benum, csamt, iamt, portcd, refdt, txval
        /// </summary>
        public static int ExtractIMPGNewFromJSon(Gstr2Json jGSTR2, Gstr2 gstr2)
        {
            // Each impg entry is flat, with no item list, so exactly one ImpgDetail row is built
            // per entry and the result equals the number of rows.
            int rowCount = 0;
            ObservableCollection<Gstr2.ImpgDetail> impgs = new ObservableCollection<Gstr2.ImpgDetail>();
            if (jGSTR2.impg?.Count > 0)
            {
                foreach (Gstr2Json.IMPGNew impgNew in jGSTR2.impg)
                {
                        Gstr2.ImpgDetail newImpg = new Gstr2.ImpgDetail();
                        // Rows of this layout always get an empty action flag and checksum,
                        // because no field of the entry is read for them.
                        newImpg.ActionFlag = "";
                        newImpg.CheckSum = "";
                        newImpg.IsBillOfEntryAmended = impgNew?.amd ?? "";
                        // The bill-of-entry date and reference date are copied as they are, with
                        // no range check.
                        DateTime boeDate = impgNew.bedt;
                        newImpg.BillOfEntryDate = boeDate;
                        newImpg.BillOfEntryNumber = impgNew?.benum ?? "";
                        newImpg.CessAmt = impgNew?.csamt ?? 0;
                        newImpg.IGSTAmt = impgNew?.iamt ?? 0;
                        newImpg.PortCode = impgNew?.portcd ?? "";
                        DateTime refDate = impgNew.refdt;
                        newImpg.ReferenceDate = refDate;
                        newImpg.TaxableValue = impgNew?.txval ?? 0;
                        impgs.Add(newImpg);
                    rowCount++;
                }
            }
            gstr2.Impg = impgs;
            return rowCount;
        }
            // IMPGSEZ
            public static int ExtractIMPGSezFromJSon(Gstr2Json jGSTR2, Gstr2 gstr2)
        {
            // Uses the same one-row-per-entry mapping as ExtractIMPGNewFromJSon, plus the SEZ
            // supplier's GSTIN and trade name. The result equals the number of rows, and a null or
            // empty impgsez list yields 0.
            int rowCount = 0;
            ObservableCollection<Gstr2.ImpgSezDetail> impgSezs = new ObservableCollection<Gstr2.ImpgSezDetail>();
            if (jGSTR2.impgsez?.Count > 0)
            {
                foreach (Gstr2Json.ImpgSez impgSez in jGSTR2.impgsez)
                {
                    Gstr2.ImpgSezDetail impgSezNew = new Gstr2.ImpgSezDetail();
                    // As in the non-SEZ layout, the action flag and checksum are always empty
                    // strings here.
                    impgSezNew.ActionFlag = "";
                    impgSezNew.CheckSum = "";
                    impgSezNew.IsBillOfEntryAmended = impgSez?.amd ?? "";
                    DateTime boeDate = impgSez.bedt;
                    impgSezNew.BillOfEntryDate = boeDate;
                    impgSezNew.BillOfEntryNumber = impgSez?.benum ?? "";
                    impgSezNew.GstinOfSezSupplier = impgSez?.sgstin ?? "";
                    impgSezNew.TradeNameOfSupplier = impgSez?.tdname ?? "";
                    impgSezNew.CessAmt = impgSez?.csamt ?? 0;
                    impgSezNew.IGSTAmt = impgSez?.iamt ?? 0;
                    impgSezNew.PortCode = impgSez?.portcd ?? "";
                    DateTime refDate = impgSez.refdt;
                    impgSezNew.ReferenceDate = refDate;
                    impgSezNew.TaxableValue = impgSez?.txval ?? 0;
                    impgSezs.Add(impgSezNew);
                    rowCount++;
                }
            }
            gstr2.ImpgSez = impgSezs;
            return rowCount;
        }
        /// <summary>
        /// Import-of-services invoices follow the same split as imports of goods: a null itms list
        /// gives one header row, otherwise each item gives one row. The count is per invoice.
        /// </summary>
        public static int ExtractIMPSFromJSon(Gstr2Json jGSTR2, Gstr2 gstr2)
        {
            int rowCount = 0;
            ObservableCollection<Gstr2.ImportService> importServices = new ObservableCollection<Gstr2.ImportService>();
            if (jGSTR2.imp_s?.Count > 0)
            {
                foreach (Gstr2Json.ImpS document in jGSTR2.imp_s)
                {
                    // A header-only row leaves line number, rate, tax and ITC columns at the
                    // defaults of a new ImportService.
                    if (document.itms == null)
                    {
                        Gstr2.ImportService importServicesDataRow = new Gstr2.ImportService();
                        importServicesDataRow.ActionFlag = document?.flag ?? "";
                        importServicesDataRow.CheckSum = document?.chksum ?? "";
                        importServicesDataRow.InvoiceNum = document?.inum ?? "";
                        DateTime invoiceDate = document.idt;
                        importServicesDataRow.InvoiceDate = invoiceDate;
                        importServicesDataRow.InvoiceValue = document?.ival ?? 0;
                        importServicesDataRow.POS = document?.pos ?? "";
                        importServices.Add(importServicesDataRow);
                    }
                    else
                    {
                        // Each item row repeats the invoice number, date, value and place of
                        // supply, and differs only in line number, rate, amounts and ITC fields.
                        foreach (Gstr2Json.ImpS.Itm5 item in document.itms)
                        {
                            Gstr2.ImportService importServicesDataRow = new Gstr2.ImportService();
                            importServicesDataRow.ActionFlag = document?.flag ?? "";
                            importServicesDataRow.CheckSum = document?.chksum ?? "";
                            importServicesDataRow.InvoiceNum = document?.inum ?? "";
                            DateTime invoiceDate = document.idt;
                            importServicesDataRow.InvoiceDate = invoiceDate;
                            importServicesDataRow.InvoiceValue = document?.ival ?? 0;
                            importServicesDataRow.POS = document?.pos ?? "";
                            importServicesDataRow.LineNo = item?.num ?? 0;
                            importServicesDataRow.Rate = item?.rt ?? 0;
                            importServicesDataRow.TaxableValue = item?.txval ?? 0;
                            importServicesDataRow.IGSTAmt = item?.iamt ?? 0;
                            importServicesDataRow.InvCessAmt = item?.csamt ?? 0;
                            importServicesDataRow.ITCEligibilityType = item?.elg ?? "";
                            importServicesDataRow.TotalITCAvailableCess = item?.tx_cs ?? 0;
                            importServicesDataRow.TotalITCAvailableIGST = item?.tx_i ?? 0;
                            importServices.Add(importServicesDataRow);
                        }

                    }
                    // The count is taken once per invoice, so an invoice with an empty, non-null
                    // itms list adds no row but raises the result.
                    rowCount++;
                }
            }
            gstr2.ImportServices = importServices;
            return rowCount;
        }

        /// <summary>
        /// Flattens credit and debit notes, which are grouped by counterparty, into
        /// gstr2.CreditDebits. The count rises once per counterparty, after all its notes: one
        /// counterparty with three notes of two items each gives six rows and returns 1.
        /// </summary>
        public static int ExtractCDNFromJSon(Gstr2Json jGSTR2, Gstr2 gstr2)
        {
            int rowCount = 0;
            ObservableCollection<Gstr2.CreditDebit> cdns = new ObservableCollection<Gstr2.CreditDebit>();
            if (jGSTR2.cdn?.Count > 0)
            {
                foreach (Gstr2Json.Cdn credebit in jGSTR2.cdn)
                {
                    // Each counterparty entry needs a non-null nt list, because it is iterated
                    // without a check.
                    foreach (Gstr2Json.Cdn.Nt note in credebit.nt)
                    {
                        // The two branches fill different sets of columns. The itemless branch
                        // adds the supplier filing details and the amendment fields but no tax
                        // amounts. The item branch adds differential percentage, source type, IRN
                        // and the per-item ITC and tax columns. A new column must be added to each
                        // branch separately.
                        if (note.itms == null)
                        {
                            Gstr2.CreditDebit creditDebitDataRow = new Gstr2.CreditDebit();
                            // ctin and cfs come from the counterparty entry, so every note row of
                            // one counterparty shares them.
                            creditDebitDataRow.CTIN = credebit.ctin;
                            creditDebitDataRow.CounterPartyFilingStatus = credebit.cfs;
                            creditDebitDataRow.ActionFlag = note?.flag ?? "";
                            creditDebitDataRow.CheckSum = note?.chksum ?? "";
                            creditDebitDataRow.UploadedBy = note?.updby ?? "";
                            creditDebitDataRow.CounterPartyFlag = note?.cfs ?? "";
                            creditDebitDataRow.NoteNum = note?.nt_num ?? "";
                            DateTime noteDate = note.nt_dt;
                            creditDebitDataRow.NoteDate = noteDate;
                            creditDebitDataRow.Reason = note?.rsn ?? "";
                            creditDebitDataRow.PreGSTRegime = note?.p_gst ?? "";
                            creditDebitDataRow.InvoiceNum = note?.inum ?? "";
                            DateTime invoiceDate = note.idt;
                            creditDebitDataRow.InvoiceDate = invoiceDate;
                            creditDebitDataRow.NoteType = note?.ntty ?? "";
                            creditDebitDataRow.NoteValue = note?.val ?? 0;
                            creditDebitDataRow.OriginalPeriod = note.opd;
                            // The GSTR-3B status, cancellation date and GSTR-1/5 filing date and
                            // period belong to the counterparty, so all notes under one
                            // counterparty get the same values.
                            creditDebitDataRow.Gstr3BFilingStatus = credebit?.cfs3b ?? "";
                            creditDebitDataRow.DateOfCancellationOfSupplier = credebit?.dtcancel ?? "";
                            creditDebitDataRow.DateOfFilingGstr1Or5OfSupplier = credebit?.fldtr1 ?? "";
                            creditDebitDataRow.FilingPeriodOfGstr1Or5OfSupplier = credebit?.flprdr1 ?? "";
                            creditDebitDataRow.ReturnPeriodInWhichOriginalInvoiceIsVisible = note?.aspd ?? "";
                            creditDebitDataRow.AmendmentType = note?.atyp ?? "";
                            creditDebitDataRow.PlaceOfSupply = note?.pos ?? "";
                            creditDebitDataRow.ReverseCharge = note?.rchrg ?? "";
                            creditDebitDataRow.DelinkFlag = note?.d_flag ?? "";
                            creditDebitDataRow.InvoiceType = note?.inv_typ ?? "";
                            cdns.Add(creditDebitDataRow);
                        }
                        else
                        {
                            // Every item row repeats the note header, so one note with two items
                            // gives two rows with identical note number, date and value.
                            foreach (Gstr2Json.Cdn.Nt.Itm3 invoiceItem in note.itms)
                            {
                                Gstr2.CreditDebit creditDebitDataRow = new Gstr2.CreditDebit();
                                creditDebitDataRow.CTIN = credebit.ctin;
                                creditDebitDataRow.CounterPartyFilingStatus = credebit.cfs;
                                creditDebitDataRow.ActionFlag = note?.flag ?? "";
                                creditDebitDataRow.CheckSum = note?.chksum ?? "";
                                creditDebitDataRow.UploadedBy = note?.updby ?? "";
                                creditDebitDataRow.CounterPartyFlag = note?.cflag ?? "";
                                creditDebitDataRow.NoteNum = note?.nt_num ?? "";
                                DateTime noteDate = note.nt_dt;
                                creditDebitDataRow.NoteDate = noteDate;
                                creditDebitDataRow.Reason = note?.rsn ?? "";
                                creditDebitDataRow.PreGSTRegime = note?.p_gst ?? "";
                                creditDebitDataRow.InvoiceNum = note?.inum ?? "";
                                DateTime invoiceDate = note.idt;
                                creditDebitDataRow.InvoiceDate = invoiceDate;
                                creditDebitDataRow.NoteType = note?.ntty ?? "";
                                creditDebitDataRow.NoteValue = note?.val ?? 0;
                                creditDebitDataRow.DifferentialPercentage = note?.diff_percent ?? 0;
                                creditDebitDataRow.OriginalPeriod = note.opd;
                                creditDebitDataRow.InvoiceSourceType = note?.srctyp ?? "";
                                creditDebitDataRow.IRN = note?.irn ?? "";
                                // new DateTime() is year 1, the default value, and is taken to
                                // mean no IRN generation date was supplied. IrnGenDate is set only
                                // when the JSON carried another date.
                                var irngendate = note.irngendate;
                                if(irngendate != new DateTime())
                                    creditDebitDataRow.IrnGenDate = irngendate;

                                // The ITC and item-detail blocks are each optional, and an absent
                                // block leaves its columns at the row's defaults.
                                if (invoiceItem.itc != null)
                                {
                                    creditDebitDataRow.ITCEligibilityType = invoiceItem.itc?.elg ?? "";
                                    creditDebitDataRow.TotalITCAvailableCGST = invoiceItem.itc?.tx_c ?? 0;
                                    creditDebitDataRow.TotalITCAvailableCess = invoiceItem.itc?.tx_cs ?? 0;
                                    creditDebitDataRow.TotalITCAvailableIGST = invoiceItem.itc?.tx_i ?? 0;
                                    creditDebitDataRow.TotalITCAvailableSGST = invoiceItem.itc?.tx_s ?? 0;
                                }
                                if (invoiceItem.itm_det != null)
                                {
                                    creditDebitDataRow.CGSTAmt = invoiceItem.itm_det?.camt ?? 0;
                                    creditDebitDataRow.InvCessAmt = invoiceItem.itm_det?.csamt ?? 0;
                                    creditDebitDataRow.IGSTAmt = invoiceItem.itm_det?.iamt ?? 0;
                                    creditDebitDataRow.Rate = invoiceItem.itm_det?.rt ?? 0;
                                    creditDebitDataRow.SGSTAmt = invoiceItem.itm_det?.samt ?? 0;
                                    creditDebitDataRow.TaxableValue = invoiceItem.itm_det?.txval ?? 0;
                                }
                                creditDebitDataRow.PlaceOfSupply = note?.pos ?? "";
                                creditDebitDataRow.ReverseCharge = note?.rchrg ?? "";
                                creditDebitDataRow.DelinkFlag = note?.d_flag ?? "";
                                creditDebitDataRow.InvoiceType = note?.inv_typ ?? "";
                                cdns.Add(creditDebitDataRow);
                            }
                        }
                    }
                    // This sits outside the note loop, so notes and items do not affect the count;
                    // only counterparties do.
                    rowCount++;
                }
            }
            gstr2.CreditDebits = cdns;
            return rowCount;
        }

        /// <summary>
        /// Follows the same flattening as ExtractCDNFromJSon, but fills CreditDebitAmendment rows
        /// that add the original note number and date. No action flag is set, and the item branch
        /// copies no ITC block. The count is again once per counterparty.
        /// </summary>
        public static int ExtractCDNAFromJSon(Gstr2Json jGSTR2, Gstr2 gstr2)
        {
            int rowCount = 0;
            ObservableCollection<Gstr2.CreditDebitAmendment> cdnas = new ObservableCollection<Gstr2.CreditDebitAmendment>();
            if (jGSTR2.cdna?.Count > 0)
            {
                foreach (Gstr2Json.Cdna credebit in jGSTR2.cdna)
                {
                    // As in the notes method, nt must be non-null for every counterparty entry.
                    foreach (Gstr2Json.Cdna.Nt note in credebit.nt)
                    {
                        if (note.itms == null)
                        {
                            Gstr2.CreditDebitAmendment creditDebitDataRow = new Gstr2.CreditDebitAmendment();
                            creditDebitDataRow.CTIN = credebit.ctin;
                            creditDebitDataRow.CounterPartyFilingStatus = credebit.cfs;
                            creditDebitDataRow.CheckSum = note?.chksum ?? "";
                            creditDebitDataRow.NoteNum = note?.nt_num ?? "";
                            DateTime noteDate = note.nt_dt;
                            creditDebitDataRow.NoteDate = noteDate;
                            creditDebitDataRow.OriginalNoteNum = note?.ont_num ?? "";
                            // The original note number and date identify the note being amended
                            // and are repeated on every row built from this note.
                            DateTime originalNoteDate = note.ont_dt;
                            creditDebitDataRow.OriginalNoteDate = originalNoteDate;
                            creditDebitDataRow.PreGSTRegime = note?.p_gst ?? "";
                            creditDebitDataRow.InvoiceNum = note?.inum ?? "";
                            DateTime invoiceDate = note.idt;
                            creditDebitDataRow.InvoiceDate = invoiceDate;
                            creditDebitDataRow.NoteType = note?.ntty ?? "";
                            creditDebitDataRow.NoteValue = note?.val ?? 0;
                            creditDebitDataRow.Gstr3BFilingStatus = credebit?.cfs3b ?? "";
                            creditDebitDataRow.DateOfCancellationOfSupplier = credebit?.dtcancel ?? "";
                            creditDebitDataRow.DateOfFilingGstr1Or5OfSupplier = credebit?.fldtr1 ?? "";
                            creditDebitDataRow.FilingPeriodOfGstr1Or5OfSupplier = credebit?.flprdr1 ?? "";
                            creditDebitDataRow.ReturnPeriodInWhichOriginalInvoiceIsVisible = note?.aspd ?? "";
                            creditDebitDataRow.AmendmentType = note?.atyp ?? "";
                            creditDebitDataRow.PlaceOfSupply = note?.pos ?? "";
                            creditDebitDataRow.ReverseCharge = note?.rchrg ?? "";
                            creditDebitDataRow.DelinkFlag = note?.d_flag ?? "";
                            creditDebitDataRow.InvoiceType = note?.inv_typ ?? "";
                            cdnas.Add(creditDebitDataRow);
                        }
                        else
                        {
                            // Each item row carries the note header plus that item's rate, taxable
                            // value and tax amounts when itm_det is present.
                            foreach (Gstr2Json.Cdna.Nt.Itm3 invoiceItem in note.itms)
                            {
                                Gstr2.CreditDebitAmendment creditDebitDataRow = new Gstr2.CreditDebitAmendment();
                                creditDebitDataRow.CTIN = credebit.ctin;
                                creditDebitDataRow.CounterPartyFilingStatus = credebit.cfs;
                                creditDebitDataRow.CheckSum = note?.chksum ?? "";
                                creditDebitDataRow.NoteNum = note?.nt_num ?? "";
                                DateTime noteDate = note.nt_dt;
                                creditDebitDataRow.NoteDate = noteDate;
                                creditDebitDataRow.OriginalNoteNum = note?.ont_num ?? "";
                                DateTime originalNoteDate = note.ont_dt;
                                creditDebitDataRow.OriginalNoteDate = originalNoteDate;
                                creditDebitDataRow.PreGSTRegime = note?.p_gst ?? "";
                                creditDebitDataRow.InvoiceNum = note?.inum ?? "";
                                DateTime invoiceDate = note.idt;
                                creditDebitDataRow.InvoiceDate = invoiceDate;
                                creditDebitDataRow.NoteType = note?.ntty ?? "";
                                creditDebitDataRow.NoteValue = note?.val ?? 0;
                                creditDebitDataRow.DifferentialPercentage = note?.diff_percent ?? 0;
                                if (invoiceItem.itm_det != null)
                                {
                                    creditDebitDataRow.CGSTAmt = invoiceItem.itm_det?.camt ?? 0;
                                    creditDebitDataRow.InvCessAmt = invoiceItem.itm_det?.csamt ?? 0;
                                    creditDebitDataRow.IGSTAmt = invoiceItem.itm_det?.iamt ?? 0;
                                    creditDebitDataRow.Rate = invoiceItem.itm_det?.rt ?? 0;
                                    creditDebitDataRow.SGSTAmt = invoiceItem.itm_det?.samt ?? 0;
                                    creditDebitDataRow.TaxableValue = invoiceItem.itm_det?.txval ?? 0;
                                }
                                creditDebitDataRow.PlaceOfSupply = note?.pos ?? "";
                                creditDebitDataRow.ReverseCharge = note?.rchrg ?? "";
                                creditDebitDataRow.DelinkFlag = note?.d_flag ?? "";
                                creditDebitDataRow.InvoiceType = note?.inv_typ ?? "";
                                cdnas.Add(creditDebitDataRow);
                            }
                        }
                    }
                    // The count is per counterparty: two counterparties with one note each, of
                    // four items, give eight rows and return 2.
                    rowCount++;
                }
            }
            gstr2.CreditDebitsAmendment = cdnas;
            return rowCount;
        }

        /// <summary>
        /// nil_supplies is a single object, not a list, so at most one NilData row is built and the
        /// result is 0 or 1. A null section leaves gstr2.nilData empty.
        /// </summary>
        public static int ExtractNilFromJSon(Gstr2Json jGSTR2, Gstr2 gstr2)
        {
            int rowCount = 0;
            ObservableCollection<Gstr2.NilData> nilDatas = new ObservableCollection<Gstr2.NilData>();
            if (jGSTR2.nil_supplies != null)
            {
                Gstr2.NilData nilDataRow = new Gstr2.NilData();
                nilDataRow.ActionFlag = jGSTR2.nil_supplies?.flag ?? "";
                nilDataRow.CheckSum = jGSTR2.nil_supplies?.chksum ?? "";
                // The inter-state and intra-state halves are independent and optional. A missing
                // half leaves its four amounts at the defaults of a new NilData.
                if (jGSTR2.nil_supplies.inter != null)
                {
                    nilDataRow.InterCompundingTaxableAmt = jGSTR2.nil_supplies?.inter?.cpddr ?? 0;
                    nilDataRow.InterExemptedsupply = jGSTR2.nil_supplies?.inter?.exptdsply ?? 0;
                    nilDataRow.InterNilSupply = jGSTR2.nil_supplies?.inter?.nilsply ?? 0;
                    nilDataRow.InterNonGSTSupply = jGSTR2.nil_supplies?.inter?.ngsply ?? 0;
                }
                if (jGSTR2.nil_supplies.intra != null)
                {
                    nilDataRow.IntraCompundingTaxableAmt = jGSTR2.nil_supplies?.intra?.cpddr ?? 0;
                    nilDataRow.IntraExemptedsupply = jGSTR2.nil_supplies?.intra?.exptdsply ?? 0;
                    nilDataRow.IntraNilSupply = jGSTR2.nil_supplies.intra?.nilsply ?? 0;
                    nilDataRow.IntraNonGSTSupply = jGSTR2.nil_supplies.intra?.ngsply ?? 0;
                }
                nilDatas.Add(nilDataRow);
                rowCount++;
            }
            gstr2.nilData = nilDatas;
            return rowCount;
        }

        /// <summary>
        /// Maps advance-tax documents to Txi rows. A document with a null itms list becomes one row
        /// holding only flag, checksum, place of supply and supply type; otherwise each rate item
        /// gives one row with its advance and tax amounts.
        /// </summary>
        public static int ExtractATFromJSon(Gstr2Json jGSTR2, Gstr2 gstr2)
        {
            int rowCount = 0;
            ObservableCollection<Gstr2.Txi> txis = new ObservableCollection<Gstr2.Txi>();
            if (jGSTR2.txi?.Count > 0)
            {
                foreach (Gstr2Json.Txi document in jGSTR2.txi)
                {
                    // Header-only rows leave rate, advance and tax amounts at the defaults of a
                    // new Txi.
                    if (document.itms == null)
                    {
                        Gstr2.Txi txiDataRow = new Gstr2.Txi();
                        txiDataRow.ActionFlag = document?.flag ?? "";
                        txiDataRow.CheckSum = document?.chksum ?? "";
                        txiDataRow.POS = document?.pos ?? "";
                        txiDataRow.SupplyType = document?.sply_ty ?? "";
                        txis.Add(txiDataRow);
                    }
                    else
                    {
                        foreach (Gstr2Json.Txi.Itm6 item in document.itms)
                        {
                            Gstr2.Txi txiDataRow = new Gstr2.Txi();
                            txiDataRow.ActionFlag = document?.flag ?? "";
                            txiDataRow.CheckSum = document?.chksum ?? "";
                            txiDataRow.POS = document?.pos ?? "";
                            txiDataRow.SupplyType = document?.sply_ty ?? "";
                            txiDataRow.Rate = item?.rt ?? 0;
                            txiDataRow.AdvanceReceivedAmt = item?.adamt ?? 0;
                            txiDataRow.IGSTAmt = item?.iamt ?? 0;
                            txiDataRow.CGSTAmt = item?.camt ?? 0;
                            txiDataRow.SGSTAmt = item?.samt ?? 0;
                            txiDataRow.InvCessAmt = item?.csamt ?? 0;
                            txis.Add(txiDataRow);
                        }

                    }
                    // Counted once per document, whatever its item count. A document with an
                    // empty, non-null itms list adds no row but is still counted.
                    rowCount++;
                }
            }
            // Always assigned, so an absent txi section clears any earlier advance-tax rows.
            gstr2.AdvTaxPaidForReverseCharge = txis;
            return rowCount;
        }

        /// <summary>
        /// Follows the same shape as ExtractATFromJSon, but reads txpd and fills
        /// gstr2.AdvanceAdjustedForReverseCharge with TaxPaid rows. The count is per document.
        /// </summary>
        public static int ExtractTXPDFromJSon(Gstr2Json jGSTR2, Gstr2 gstr2)
        {
            int rowCount = 0;
            ObservableCollection<Gstr2.TaxPaid> taxPaids = new ObservableCollection<Gstr2.TaxPaid>();
            if (jGSTR2.txpd?.Count > 0)
            {
                foreach (Gstr2Json.Txpd document in jGSTR2.txpd)
                {
                    // A null itms list gives a header-only row; an empty, non-null list gives no
                    // row but still counts.
                    if (document.itms == null)
                    {
                        Gstr2.TaxPaid txpdDataRow = new Gstr2.TaxPaid();
                        txpdDataRow.ActionFlag = document?.flag ?? "";
                        txpdDataRow.CheckSum = document?.chksum ?? "";
                        txpdDataRow.POS = document?.pos ?? "";
                        txpdDataRow.SupplyType = document?.sply_ty ?? "";
                        taxPaids.Add(txpdDataRow);
                    }
                    else
                    {
                        foreach (Gstr2Json.Txpd.Itm7 item in document.itms)
                        {
                            Gstr2.TaxPaid txpdDataRow = new Gstr2.TaxPaid();
                            txpdDataRow.ActionFlag = document?.flag ?? "";
                            txpdDataRow.CheckSum = document?.chksum ?? "";
                            txpdDataRow.POS = document?.pos ?? "";
                            txpdDataRow.SupplyType = document?.sply_ty ?? "";
                            txpdDataRow.Rate = item?.rt ?? 0;
                            txpdDataRow.AdvanceReceivedAmt = item?.adamt ?? 0;
                            txpdDataRow.IGSTAmt = item?.iamt ?? 0;
                            txpdDataRow.CGSTAmt = item?.camt ?? 0;
                            txpdDataRow.SGSTAmt = item?.samt ?? 0;
                            txpdDataRow.InvCessAmt = item?.csamt ?? 0;
                            taxPaids.Add(txpdDataRow);
                        }
                    }
                    rowCount++;
                }
            }
            gstr2.AdvanceAdjustedForReverseCharge = taxPaids;
            return rowCount;
        }
        /// <summary>
        /// Builds one row per HSN summary detail line, repeating the document's flag and checksum
        /// on each. The count rises inside the inner loop, so it equals the number of rows: two
        /// documents of 3 and 2 lines return 5.
        /// </summary>
        public static int ExtractHSNFromJSon(Gstr2Json jGSTR2, Gstr2 gstr2)
        {
            int rowCount = 0;
            ObservableCollection<Gstr2.HsnSum> hsnSums = new ObservableCollection<Gstr2.HsnSum>();
            // Only null is tested here; an empty list just skips the loop. Each document's det
            // list must be non-null, because it is iterated without a check.
            if (jGSTR2.hsnsum != null)
            {
                foreach (Gstr2Json.Hsnsum document in jGSTR2.hsnsum)
                {
                    foreach (Gstr2Json.Hsnsum.Det item in document.det)
                    {
                        Gstr2.HsnSum hsnSumDataRow = new Gstr2.HsnSum();
                        hsnSumDataRow.ActionFlag = document?.flag ?? "";
                        hsnSumDataRow.CheckSum = document?.chksum ?? "";
                        hsnSumDataRow.HsnSac = item?.hsn_sc ?? "";
                        hsnSumDataRow.Description = item?.desc ?? "";
                        hsnSumDataRow.UnitofMeasure = item?.uqc ?? "";
                        hsnSumDataRow.LineNo = item?.num ?? 0;
                        hsnSumDataRow.Quantity = item?.qty ?? 0;
                        hsnSumDataRow.TotalValue = item?.val ?? 0;
                        hsnSumDataRow.TaxableValue = item?.txval ?? 0;
                        hsnSumDataRow.IGSTAmt = item?.iamt ?? 0;
                        hsnSumDataRow.CGSTAmt = item?.camt ?? 0;
                        hsnSumDataRow.SGSTAmt = item?.samt ?? 0;
                        hsnSumDataRow.InvCessAmt = item?.csamt ?? 0;
                        hsnSums.Add(hsnSumDataRow);
                        rowCount++;
                    }
                }
            }
            // Assigned even when hsnsum is null, so earlier summary rows are always replaced.
            gstr2.HsnSummary = hsnSums;
            return rowCount;
        }
    }
}
