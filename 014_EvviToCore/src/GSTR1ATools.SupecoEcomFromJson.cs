/*
 * Copies the e-commerce and supeco sections of a parsed Gstr1AJson object into the flat detail
 * collections on a Gstr1 object, with one method per JSON list. Each method builds a fresh
 * ObservableCollection and walks its source list. It copies every field, turning nulls into "" or
 * 0, and then assigns the collection to its own property on gstr1A, replacing any earlier list
 * even when the source section is absent. The nested sections (b2b, urp2b, b2ba, urp2ba) flatten
 * recipient group → invoice → line item into one row per item, repeating the invoice-level fields
 * on each row; b2ca and urp2ca flatten entry → item. Each method returns a count of source entries
 * or invoices, not of rows written, and since each writes a different property the calls can run
 * in any order.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Collections.ObjectModel;
using System.Security.Policy;

using EvviTo.JsonModels;
using EvviTo.API;

namespace EvviTo.Core
{
    public static partial class GSTR1ATools
    {
        /// <summary>
        /// Copies each entry of supeco.clttx into a DBSupEcoSec52Detail row and stores the result
        /// on gstr1A.SupEcoSec52Detail. Because the list is flat, the returned count equals the
        /// rows added. If supeco or clttx is missing, the method stores an empty collection and
        /// returns 0.
        /// </summary>
        public static int ExtractSupecoSec52FromJSon(Gstr1AJson jGSTR1A, Gstr1 gstr1A)
        {
            int ItemCount = 0;
            // A new collection is built on every call, so the assignment at the end replaces any
            // list left on gstr1A by an earlier call rather than adding to it.
            ObservableCollection<Gstr1.DBSupEcoSec52Detail> SupEcoListSec52 = new ObservableCollection<Gstr1.DBSupEcoSec52Detail>();
            // Both levels are checked because either the section or its list can be absent from
            // the JSON. Skipping this block still reaches the assignment below, so the target ends
            // up empty rather than keeping stale rows.
            if (jGSTR1A.supeco != null && jGSTR1A.supeco.clttx != null)
            {
                if (jGSTR1A.supeco.clttx?.Count > 0)
                {
                    foreach (var json in jGSTR1A.supeco.clttx)
                    {
                        Gstr1.DBSupEcoSec52Detail OneRow = new Gstr1.DBSupEcoSec52Detail();
                        // The ?. followed by ?? turns a null entry or a missing field into "" or 0
                        // instead of throwing. For example, an entry with no etin and a suppval of
                        // 1500 gives ETIN "" and SupplierVal 1500.
                        OneRow.ETIN = json?.etin ?? "";
                        OneRow.ActionFlag = json?.flag ?? "";
                        OneRow.SupplierVal = json?.suppval ?? 0;
                        OneRow.IGSTAmt = json?.igst ?? 0;
                        OneRow.CGSTAmt = json?.cgst ?? 0;
                        OneRow.SGSTAmt = json?.sgst ?? 0;
                        OneRow.InvCessAmt = json?.cess ?? 0;

                        SupEcoListSec52.Add(OneRow);
                        ItemCount++;
                    }
                }
            }
            // The assignment happens on every path, so after this call the property holds a
            // non-null collection, possibly empty.
            gstr1A.SupEcoSec52Detail = SupEcoListSec52;
            return ItemCount;
        }

        /// <summary>
        /// Maps supecoa.paytxa the same way as the clttx list, and also copies oetin and omon. Each
        /// amended row therefore carries both the current etin and the earlier identifiers. The
        /// result goes to SupEcoASec9Of5Detail, and the returned count equals the rows added.
        /// </summary>
        public static int ExtractSupecoASec9Of5FromJSon(Gstr1AJson jGSTR1A, Gstr1 gstr1A)
        {
            int ItemCount = 0;
            ObservableCollection<Gstr1.DBSupEcoASec9Of5Detail> SupEcoAsSec52 = new ObservableCollection<Gstr1.DBSupEcoASec9Of5Detail>();
            if (jGSTR1A.supecoa != null && jGSTR1A.supecoa.paytxa != null)
            {
                if (jGSTR1A.supecoa.paytxa?.Count > 0)
                {
                    foreach (var json in jGSTR1A.supecoa.paytxa)
                    {
                        Gstr1.DBSupEcoASec9Of5Detail OneRow = new Gstr1.DBSupEcoASec9Of5Detail();
                        OneRow.ETIN = json?.etin ?? "";
                        // OrginalEtin and OrginalMonth fall back to "" like the other strings. A
                        // row whose source lacked these fields looks the same as one whose values
                        // were empty strings.
                        OneRow.OrginalEtin = json?.oetin ?? "";
                        OneRow.OrginalMonth = json?.omon ?? "";
                        OneRow.ActionFlag = json?.flag ?? "";
                        OneRow.SupplierVal = json?.suppval ?? 0;
                        OneRow.IGSTAmt = json?.igst ?? 0;
                        OneRow.CGSTAmt = json?.cgst ?? 0;
                        OneRow.SGSTAmt = json?.sgst ?? 0;
                        OneRow.InvCessAmt = json?.cess ?? 0;

                        SupEcoAsSec52.Add(OneRow);
                        ItemCount++;
                    }
                }
            }
            // The assignment runs even when supecoa or paytxa is missing, which resets this
            // property to an empty collection.
            gstr1A.SupEcoASec9Of5Detail = SupEcoAsSec52;
            return ItemCount;
        }

        /// <summary>
        /// Maps supecoa.clttxa field for field in the same way as paytxa and writes the result to
        /// SupEcoASec52Detail. The returned count equals the rows added.
        /// </summary>
        public static int ExtractSupecoASec52FromJSon(Gstr1AJson jGSTR1A, Gstr1 gstr1A)
        {
            int ItemCount = 0;
            ObservableCollection<Gstr1.DBSupEcoASec52Detail> SupEcoAsSec52 = new ObservableCollection<Gstr1.DBSupEcoASec52Detail>();
            // This method and the paytxa method both read supecoa, but each takes its own list and
            // writes its own property. Calling one leaves the other's target unchanged.
            if (jGSTR1A.supecoa != null && jGSTR1A.supecoa.clttxa != null)
            {
                if (jGSTR1A.supecoa.clttxa?.Count > 0)
                {
                    foreach (var json in jGSTR1A.supecoa.clttxa)
                    {
                        Gstr1.DBSupEcoASec52Detail OneRow = new Gstr1.DBSupEcoASec52Detail();
                        OneRow.ETIN = json?.etin ?? "";
                        OneRow.OrginalEtin = json?.oetin ?? "";
                        OneRow.OrginalMonth = json?.omon ?? "";
                        OneRow.ActionFlag = json?.flag ?? "";

                        OneRow.SupplierVal = json?.suppval ?? 0;
                        OneRow.IGSTAmt = json?.igst ?? 0;
                        OneRow.CGSTAmt = json?.cgst ?? 0;
                        OneRow.SGSTAmt = json?.sgst ?? 0;
                        OneRow.InvCessAmt = json?.cess ?? 0;

                        SupEcoAsSec52.Add(OneRow);
                        ItemCount++;
                    }
                }
            }
            gstr1A.SupEcoASec52Detail = SupEcoAsSec52;
            return ItemCount;
        }

        /// <summary>
        /// Flattens ecom.b2b in three levels: the outer loop walks recipient groups, the middle
        /// loop walks each group's invoices, and the inner loop walks line items. Each item becomes
        /// one DBEcomB2bDetail row that repeats rtin, stin and the invoice fields. The return value
        /// counts invoices, not rows. For example, two invoices with three and one items give 4
        /// rows and a return value of 2.
        /// </summary>
        public static int ExtractEcomB2BFromJSon(Gstr1AJson jGSTR1A, Gstr1 gstr1A)
        {
            int ItemCount = 0;
            ObservableCollection<Gstr1.DBEcomB2bDetail> EcomList = new ObservableCollection<Gstr1.DBEcomB2bDetail>();
            if (jGSTR1A.ecom != null && jGSTR1A.ecom.b2b != null)
            {
                if (jGSTR1A.ecom.b2b?.Count > 0)
                {
                    // The group entry supplies rtin and stin. Every invoice and item under that
                    // group copies the same pair.
                    foreach (var gstin in jGSTR1A.ecom.b2b)
                    {
                        foreach (var json in gstin.inv)
                        {
                            // When itms is null, the invoice is kept as one header-only row, with
                            // SrNo, Rate and the tax amounts left unset. An itms list that is
                            // present but empty takes the else branch and adds no row for that
                            // invoice.
                            if (json.itms == null)
                            {
                                Gstr1.DBEcomB2bDetail OneRow1 = new Gstr1.DBEcomB2bDetail();
                                OneRow1.RTIN = gstin?.rtin ?? "";
                                OneRow1.STIN = gstin?.stin ?? "";
                                OneRow1.ActionFlag = json?.flag ?? "";
                                OneRow1.SupplierInvoiceVal = json?.val ?? 0;
                                OneRow1.InvoiceType = json?.inv_typ ?? "";
                                OneRow1.SupplyType = json?.sply_ty ?? "";
                                OneRow1.POS = json?.pos ?? "";
                                // idt is read directly. DateTime.MinValue is treated as no date,
                                // so in that case InvoiceDate is left unset on the row instead of
                                // being given the minimum value.
                                DateTime InvoiceDate = json.idt;
                                if (InvoiceDate != DateTime.MinValue)
                                    OneRow1.InvoiceDate = InvoiceDate;
                                OneRow1.InvNo = json?.inum ?? "";
                                OneRow1.Checksum = json?.chksum ?? "";
                                EcomList.Add(OneRow1);
                            }
                            else
                            foreach (var item in json.itms)
                            {
                                Gstr1.DBEcomB2bDetail OneRow = new Gstr1.DBEcomB2bDetail();
                                OneRow.RTIN = gstin?.rtin ?? "";
                                OneRow.STIN = gstin?.stin ?? "";
                                OneRow.ActionFlag = json?.flag ?? "";
                                OneRow.SupplierInvoiceVal = json?.val ?? 0;
                                OneRow.InvoiceType = json?.inv_typ ?? "";
                                OneRow.SupplyType = json?.sply_ty ?? "";
                                OneRow.POS = json?.pos ?? "";
                                DateTime InvoiceDate = json.idt;
                                if (InvoiceDate != DateTime.MinValue)
                                    OneRow.InvoiceDate = InvoiceDate;
                                OneRow.InvNo = json?.inum ?? "";
                                OneRow.Checksum = json?.chksum ?? "";

                                // SrNo is set before the itm_det check, but the row is only added
                                // inside that check. An item whose itm_det is null therefore adds
                                // no row at all.
                                OneRow.SrNo = item?.num ?? 0;
                                if (item.itm_det != null)
                                {

                                    // All rate and amount fields come from the nested itm_det
                                    // object, not from the item itself. Missing values default to
                                    // 0.
                                    OneRow.Rate = item.itm_det?.rt ?? 0;

                                    OneRow.TaxableValue = item.itm_det?.txval ?? 0;

                                    OneRow.IGSTAmt = item.itm_det?.iamt ?? 0;
                                    OneRow.CGSTAmt = item.itm_det?.camt ?? 0;
                                    OneRow.SGSTAmt = item.itm_det?.samt ?? 0;

                                    OneRow.InvCessAmt = item.itm_det?.csamt ?? 0;
                                    EcomList.Add(OneRow);
                                }
                            }
                            // The counter goes up once per invoice after either branch. A
                            // header-only invoice and an invoice with five items each add exactly
                            // 1.
                            ItemCount++;
                        }
                    }
                }
            }
            // The target is replaced with the flattened list even when ecom or b2b is missing,
            // leaving it empty.
            gstr1A.EcomB2bDetail = EcomList;
            return ItemCount;
        }

        /// <summary>
        /// ecom.b2c is flat: each entry holds its own stin, rate and amounts, so it maps one-to-one
        /// onto a DBEcomB2cDetail row. The returned count equals the rows added.
        /// </summary>
        public static int ExtractEcomB2CFromJSon(Gstr1AJson jGSTR1A, Gstr1 gstr1A)
        {
            int ItemCount = 0;
            ObservableCollection<Gstr1.DBEcomB2cDetail> EcomList = new ObservableCollection<Gstr1.DBEcomB2cDetail>();
            if (jGSTR1A.ecom != null && jGSTR1A.ecom.b2c != null)
            {
                if (jGSTR1A.ecom.b2c?.Count > 0)
                {
                    foreach (var json in jGSTR1A.ecom.b2c)
                    {
                        Gstr1.DBEcomB2cDetail OneRow = new Gstr1.DBEcomB2cDetail();
                        OneRow.STIN = json?.stin ?? "";
                        OneRow.ActionFlag = json?.flag ?? "";
                        OneRow.POS = json?.pos ?? "";
                        OneRow.SupplyType = json?.sply_ty ?? "";
                        OneRow.Checksum = json?.chksum ?? "";
                        // The rate and amounts are read straight from the entry, with no item or
                        // itm_det level as in the b2b path. A null entry still adds a row of zeros
                        // and empty strings.
                        OneRow.Rate = json?.rt ?? 0;
                        OneRow.TaxableValue = json?.txval ?? 0;
                        OneRow.IGSTAmt = json?.iamt ?? 0;
                        OneRow.CGSTAmt = json?.camt ?? 0;
                        OneRow.SGSTAmt = json?.samt ?? 0;
                        OneRow.InvCessAmt = json?.csamt ?? 0;

                        EcomList.Add(OneRow);
                        ItemCount++;
                    }
                }
            }
            gstr1A.EcomB2cDetail = EcomList;
            return ItemCount;
        }

        /// <summary>
        /// Flattens ecom.urp2b with the same group → invoice → item walk as b2b, but rows get only
        /// RTIN from the group and no STIN. The return value counts invoices, not rows.
        /// </summary>
        public static int ExtractEcomUrp2BFromJSon(Gstr1AJson jGSTR1A, Gstr1 gstr1A)
        {
            int ItemCount = 0;
            ObservableCollection<Gstr1.DBEcomUrpToBDetail> EcomList = new ObservableCollection<Gstr1.DBEcomUrpToBDetail>();
            if (jGSTR1A.ecom != null && jGSTR1A.ecom.urp2b != null)
            {
                if (jGSTR1A.ecom.urp2b?.Count > 0)
                {
                    foreach (var gstin in jGSTR1A.ecom.urp2b)
                    {
                        foreach (var json in gstin.inv)
                        {
                            // A null itms list gives one header-only row for the invoice. An empty
                            // list adds nothing, the same as in the b2b path.
                            if (json.itms == null)
                            {
                                Gstr1.DBEcomUrpToBDetail OneRow1 = new Gstr1.DBEcomUrpToBDetail();
                                OneRow1.RTIN = gstin?.rtin ?? "";

                                OneRow1.ActionFlag = json?.flag ?? "";
                                OneRow1.SupplierInvoiceVal = json?.val ?? 0;
                                OneRow1.InvoiceType = json?.inv_typ ?? "";
                                OneRow1.SupplyType = json?.sply_ty ?? "";
                                OneRow1.POS = json?.pos ?? "";
                                // As with b2b, a MinValue idt leaves InvoiceDate unset on the row.
                                DateTime InvoiceDate = json.idt;
                                if (InvoiceDate != DateTime.MinValue)
                                    OneRow1.InvoiceDate = InvoiceDate;
                                OneRow1.InvNo = json?.inum ?? "";
                                OneRow1.Checksum = json?.chksum ?? "";

                                EcomList.Add(OneRow1);
                            }
                            else
                            foreach (var item in json.itms)
                            {
                                // Each item row repeats the invoice's flag, value, type, supply
                                // type, POS, number, date and checksum.
                                Gstr1.DBEcomUrpToBDetail OneRow = new Gstr1.DBEcomUrpToBDetail();
                                OneRow.RTIN = gstin?.rtin ?? "";

                                OneRow.ActionFlag = json?.flag ?? "";
                                OneRow.SupplierInvoiceVal = json?.val ?? 0;
                                OneRow.InvoiceType = json?.inv_typ ?? "";
                                OneRow.SupplyType = json?.sply_ty ?? "";
                                OneRow.POS = json?.pos ?? "";
                                DateTime InvoiceDate = json.idt;
                                if (InvoiceDate != DateTime.MinValue)
                                    OneRow.InvoiceDate = InvoiceDate;
                                OneRow.InvNo = json?.inum ?? "";
                                OneRow.Checksum = json?.chksum ?? "";

                                // SrNo is set before the itm_det check, so an item with a null
                                // itm_det still adds no row.
                                OneRow.SrNo = item?.num ?? 0;
                                if (item.itm_det != null)
                                {

                                    OneRow.Rate = item.itm_det?.rt ?? 0;

                                    OneRow.TaxableValue = item.itm_det?.txval ?? 0;

                                    OneRow.IGSTAmt = item.itm_det?.iamt ?? 0;
                                    OneRow.CGSTAmt = item.itm_det?.camt ?? 0;
                                    OneRow.SGSTAmt = item.itm_det?.samt ?? 0;

                                    OneRow.InvCessAmt = item.itm_det?.csamt ?? 0;
                                    EcomList.Add(OneRow);
                                }
                            }
                            // The count goes up per invoice, so it can differ from EcomList.Count
                            // in either direction.
                            ItemCount++;
                        }
                    }
                }
            }
            gstr1A.EcomUrpToBDetail = EcomList;
            return ItemCount;
        }
        /// <summary>
        /// Maps the flat ecom.urp2c list one row per entry. These rows carry no STIN or RTIN, only
        /// the flag, POS, checksum, supply type, rate and tax amounts. The returned count equals
        /// the rows added.
        /// </summary>
        public static int ExtractEcomUrp2CFromJSon(Gstr1AJson jGSTR1A, Gstr1 gstr1A)
        {
            int ItemCount = 0;
            ObservableCollection<Gstr1.DBEcomUrpToCDetail> EcomList = new ObservableCollection<Gstr1.DBEcomUrpToCDetail>();
            if (jGSTR1A.ecom != null && jGSTR1A.ecom.urp2c != null)
            {
                if (jGSTR1A.ecom.urp2c?.Count > 0)
                {
                    foreach (var json in jGSTR1A.ecom.urp2c)
                    {
                        Gstr1.DBEcomUrpToCDetail OneRow = new Gstr1.DBEcomUrpToCDetail();
                        OneRow.ActionFlag = json?.flag ?? "";
                        OneRow.POS = json?.pos ?? "";
                        OneRow.Checksum = json?.chksum ?? "";
                        // All numeric fields fall back to 0, so an entry missing txval shows a
                        // taxable value of 0 rather than being skipped.
                        OneRow.Rate = json?.rt ?? 0;
                        OneRow.TaxableValue = json?.txval ?? 0;
                        OneRow.IGSTAmt = json?.iamt ?? 0;
                        OneRow.CGSTAmt = json?.camt ?? 0;
                        OneRow.SGSTAmt = json?.samt ?? 0;
                        OneRow.InvCessAmt = json?.csamt ?? 0;
                        OneRow.SupplyType = json?.sply_ty ?? "";

                        EcomList.Add(OneRow);
                        ItemCount++;
                    }
                }
            }
            // The target property is replaced on every call, including when ecom or urp2c is
            // absent.
            gstr1A.EcomUrpToCDetail = EcomList;
            return ItemCount;
        }

        /// <summary>
        /// Flattens ecoma.b2ba like b2b and adds the original invoice number from oinum and the
        /// original date from oidt to every row. The return value counts invoices, not rows.
        /// </summary>
        public static int ExtractEcomB2BAFromJSon(Gstr1AJson jGSTR1A, Gstr1 gstr1A)
        {
            int ItemCount = 0;
            ObservableCollection<Gstr1.DBEcomB2baDetail> EcomList = new ObservableCollection<Gstr1.DBEcomB2baDetail>();
            if (jGSTR1A.ecoma != null && jGSTR1A.ecoma.b2ba != null)
            {
                if (jGSTR1A.ecoma.b2ba?.Count > 0)
                {
                    // Each group supplies rtin and stin for all of its invoices and item rows.
                    foreach (var gstin in jGSTR1A.ecoma.b2ba)
                    {
                        foreach (var json in gstin.inv)
                        {
                            // A null itms list gives one header-only row that still carries the
                            // original invoice fields. An empty list adds no row.
                            if (json.itms == null)
                            {
                                Gstr1.DBEcomB2baDetail OneRow1 = new Gstr1.DBEcomB2baDetail();
                                OneRow1.RTIN = gstin?.rtin ?? "";
                                OneRow1.STIN = gstin?.stin ?? "";
                                OneRow1.ActionFlag = json?.flag ?? "";
                                OneRow1.SupplierInvoiceVal = json?.val ?? 0;
                                OneRow1.InvoiceType = json?.inv_typ ?? "";
                                OneRow1.SupplyType = json?.sply_ty ?? "";
                                OneRow1.POS = json?.pos ?? "";
                                DateTime InvoiceDate = json.idt;
                                if (InvoiceDate != DateTime.MinValue)
                                    OneRow1.InvoiceDate = InvoiceDate;
                                OneRow1.InvNo = json?.inum ?? "";
                                OneRow1.Checksum = json?.chksum ?? "";
                                OneRow1.OriginalInvNo = json?.oinum ?? "";
                                // oidt gets the same MinValue test as idt. An amendment without an
                                // original date leaves OriginalInvoiceDate unset, while a missing
                                // oinum becomes "".
                                DateTime OriginalInvoiceDate = json.oidt;
                                if (OriginalInvoiceDate != DateTime.MinValue)
                                    OneRow1.OriginalInvoiceDate = OriginalInvoiceDate;
                                EcomList.Add(OneRow1);
                            }
                            else
                            foreach (var item in json.itms)
                            {
                                // The item row repeats both the current and the original invoice
                                // fields, so every row of an amended invoice can be matched to its
                                // original on its own.
                                Gstr1.DBEcomB2baDetail OneRow = new Gstr1.DBEcomB2baDetail();
                                OneRow.RTIN = gstin?.rtin ?? "";
                                OneRow.STIN = gstin?.stin ?? "";
                                OneRow.ActionFlag = json?.flag ?? "";
                                OneRow.SupplierInvoiceVal = json?.val ?? 0;
                                OneRow.InvoiceType = json?.inv_typ ?? "";
                                OneRow.SupplyType = json?.sply_ty ?? "";
                                OneRow.POS = json?.pos ?? "";
                                DateTime InvoiceDate = json.idt;
                                if (InvoiceDate != DateTime.MinValue)
                                    OneRow.InvoiceDate = InvoiceDate;
                                OneRow.InvNo = json?.inum ?? "";
                                OneRow.Checksum = json?.chksum ?? "";
                                OneRow.OriginalInvNo = json?.oinum ?? "";
                                DateTime OriginalInvoiceDate = json.oidt;
                                if (OriginalInvoiceDate != DateTime.MinValue)
                                    OneRow.OriginalInvoiceDate = OriginalInvoiceDate;

                                // As in the other nested sections, only items with a non-null
                                // itm_det add a row.
                                OneRow.SrNo = item?.num ?? 0;
                                if (item.itm_det != null)
                                {

                                    OneRow.Rate = item.itm_det?.rt ?? 0;

                                    OneRow.TaxableValue = item.itm_det?.txval ?? 0;

                                    OneRow.IGSTAmt = item.itm_det?.iamt ?? 0;
                                    OneRow.CGSTAmt = item.itm_det?.camt ?? 0;
                                    OneRow.SGSTAmt = item.itm_det?.samt ?? 0;

                                    OneRow.InvCessAmt = item.itm_det?.csamt ?? 0;
                                    EcomList.Add(OneRow);
                                }
                            }
                            // The count goes up once per invoice after either branch.
                            ItemCount++;
                        }
                    }
                }
            }
            gstr1A.EcomB2baDetail = EcomList;
            return ItemCount;
        }
        /// <summary>
        /// ecoma.b2ca entries carry their own itms list of flat rate rows, with no itm_det wrapper.
        /// Each item becomes a row that repeats the entry's stin, flag, pos, supply type, omon,
        /// ostin and checksum. The return value counts entries, not rows.
        /// </summary>
        public static int ExtractEcomB2CAFromJSon(Gstr1AJson jGSTR1A, Gstr1 gstr1A)
        {
            int ItemCount = 0;
            ObservableCollection<Gstr1.DBEcomB2caDetail> EcomList = new ObservableCollection<Gstr1.DBEcomB2caDetail>();
            if (jGSTR1A.ecoma != null && jGSTR1A.ecoma.b2ca != null)
            {
                if (jGSTR1A.ecoma.b2ca?.Count > 0)
                {
                    foreach (var json in jGSTR1A.ecoma.b2ca)
                    {
                        // A null itms list gives one row without rate or amounts. A non-null list
                        // adds one row per item with no further filter, so every item appears
                        // here, unlike in the nested invoice sections.
                        if (json.itms == null)
                        {
                            Gstr1.DBEcomB2caDetail OneRow = new Gstr1.DBEcomB2caDetail();
                            OneRow.STIN = json?.stin ?? "";
                            OneRow.ActionFlag = json?.flag ?? "";
                            OneRow.POS = json?.pos ?? "";
                            OneRow.SupplyType = json?.sply_ty ?? "";
                            OneRow.OriginalMonth = json?.omon ?? "";
                            OneRow.OriginalSTIN = json?.ostin ?? "";
                            OneRow.Checksum = json?.chksum ?? "";
                            EcomList.Add(OneRow);
                        }
                        else
                        foreach (var item in json.itms)
                        {
                            // A fresh row is created for every item so that each item's amounts
                            // are kept separate while the entry-level fields are copied again.
                            Gstr1.DBEcomB2caDetail OneRow = new Gstr1.DBEcomB2caDetail();
                            OneRow.STIN = json?.stin ?? "";
                            OneRow.ActionFlag = json?.flag ?? "";
                            OneRow.POS = json?.pos ?? "";
                            OneRow.SupplyType = json?.sply_ty ?? "";
                            OneRow.OriginalMonth = json?.omon ?? "";
                            OneRow.OriginalSTIN = json?.ostin ?? "";
                            OneRow.Checksum = json?.chksum ?? "";

                            // The amounts are read from the item directly. item?. guards a null
                            // item, which still adds a row with zero rate and amounts.
                            OneRow.Rate = item?.rt ?? 0;
                            OneRow.TaxableValue = item?.txval ?? 0;
                            OneRow.IGSTAmt = item?.iamt ?? 0;
                            OneRow.CGSTAmt = item?.camt ?? 0;
                            OneRow.SGSTAmt = item?.samt ?? 0;
                            OneRow.InvCessAmt = item?.csamt ?? 0;

                            EcomList.Add(OneRow);
                        }
                        // The count goes up once per b2ca entry, however many item rows it
                        // produced.
                        ItemCount++;
                    }
                }
            }
            gstr1A.EcomB2caDetail = EcomList;
            return ItemCount;
        }
        /// <summary>
        /// Flattens ecoma.urp2ba like urp2b and adds OriginalRTIN from the group's ortin, plus the
        /// original invoice number and date. The return value counts invoices.
        /// </summary>
        public static int ExtractEcomUrp2BAFromJSon(Gstr1AJson jGSTR1A, Gstr1 gstr1A)
        {
            int ItemCount = 0;
            ObservableCollection<Gstr1.DBEcomUrpToBaDetail> EcomList = new ObservableCollection<Gstr1.DBEcomUrpToBaDetail>();
            if (jGSTR1A.ecoma != null && jGSTR1A.ecoma.urp2ba != null)
            {
                if (jGSTR1A.ecoma.urp2ba?.Count > 0)
                {
                    foreach (var gstin in jGSTR1A.ecoma.urp2ba)
                    {
                        foreach (var json in gstin.inv)
                        {
                            if (json.itms == null)
                            {
                                Gstr1.DBEcomUrpToBaDetail OneRow1 = new Gstr1.DBEcomUrpToBaDetail();
                                OneRow1.RTIN = gstin?.rtin ?? "";
                                // rtin and ortin come from the group, so every invoice and item
                                // under one group shares the same pair.
                                OneRow1.OriginalRTIN = gstin?.ortin ?? "";

                                OneRow1.ActionFlag = json?.flag ?? "";
                                OneRow1.SupplierInvoiceVal = json?.val ?? 0;
                                OneRow1.InvoiceType = json?.inv_typ ?? "";
                                OneRow1.SupplyType = json?.sply_ty ?? "";
                                OneRow1.POS = json?.pos ?? "";
                                DateTime InvoiceDate = json.idt;
                                if (InvoiceDate != DateTime.MinValue)
                                    OneRow1.InvoiceDate = InvoiceDate;
                                OneRow1.InvNo = json?.inum ?? "";
                                // A MinValue oidt leaves OriginalInvoiceDate unset, matching the
                                // handling of idt just above.
                                DateTime OriginalInvoiceDate = json.oidt;
                                if (OriginalInvoiceDate != DateTime.MinValue)
                                    OneRow1.OriginalInvoiceDate = OriginalInvoiceDate;
                                OneRow1.OriginalInvNo = json?.oinum ?? "";
                                OneRow1.Checksum = json?.chksum ?? "";

                                EcomList.Add(OneRow1);
                            }
                            else
                            foreach (var item in json.itms)
                            {
                                // Each item row repeats the group's two identifiers and all of the
                                // invoice's current and original fields.
                                Gstr1.DBEcomUrpToBaDetail OneRow = new Gstr1.DBEcomUrpToBaDetail();
                                OneRow.RTIN = gstin?.rtin ?? "";
                                OneRow.OriginalRTIN = gstin?.ortin ?? "";

                                OneRow.ActionFlag = json?.flag ?? "";
                                OneRow.SupplierInvoiceVal = json?.val ?? 0;
                                OneRow.InvoiceType = json?.inv_typ ?? "";
                                OneRow.SupplyType = json?.sply_ty ?? "";
                                OneRow.POS = json?.pos ?? "";
                                DateTime InvoiceDate = json.idt;
                                if (InvoiceDate != DateTime.MinValue)
                                    OneRow.InvoiceDate = InvoiceDate;
                                OneRow.InvNo = json?.inum ?? "";
                                DateTime OriginalInvoiceDate = json.oidt;
                                if (OriginalInvoiceDate != DateTime.MinValue)
                                    OneRow.OriginalInvoiceDate = OriginalInvoiceDate;
                                OneRow.OriginalInvNo = json?.oinum ?? "";
                                OneRow.Checksum = json?.chksum ?? "";

                                OneRow.SrNo = item?.num ?? 0;
                                // An item with a null itm_det is dropped, the same as in the other
                                // nested sections.
                                if (item.itm_det != null)
                                {

                                    OneRow.Rate = item.itm_det?.rt ?? 0;

                                    OneRow.TaxableValue = item.itm_det?.txval ?? 0;

                                    OneRow.IGSTAmt = item.itm_det?.iamt ?? 0;
                                    OneRow.CGSTAmt = item.itm_det?.camt ?? 0;
                                    OneRow.SGSTAmt = item.itm_det?.samt ?? 0;

                                    OneRow.InvCessAmt = item.itm_det?.csamt ?? 0;
                                    EcomList.Add(OneRow);
                                }
                            }
                            // The count goes up per invoice, not per row added.
                            ItemCount++;
                        }
                    }
                }
            }
            gstr1A.EcomUrpToBaDetail = EcomList;
            return ItemCount;
        }
        /// <summary>
        /// Maps ecoma.urp2ca like b2ca, but without stin or ostin. Rows hold the flag, supply type,
        /// POS, omon and checksum, plus per-item rate and amounts when itms is present. The return
        /// value counts entries.
        /// </summary>
        public static int ExtractEcomUrp2CAFromJSon(Gstr1AJson jGSTR1A, Gstr1 gstr1A)
        {
            int ItemCount = 0;
            ObservableCollection<Gstr1.DBEcomUrpToCaDetail> EcomList = new ObservableCollection<Gstr1.DBEcomUrpToCaDetail>();
            if (jGSTR1A.ecoma != null && jGSTR1A.ecoma.urp2ca != null)
            {
                if (jGSTR1A.ecoma.urp2ca?.Count > 0)
                {
                    foreach (var json in jGSTR1A.ecoma.urp2ca)
                    {
                        // A null itms list gives one row without amounts. Each item in a non-null
                        // list adds a row, and an empty list adds none.
                        if (json.itms == null)
                        {
                            Gstr1.DBEcomUrpToCaDetail OneRow = new Gstr1.DBEcomUrpToCaDetail();
                            OneRow.ActionFlag = json?.flag ?? "";
                            OneRow.SupplyType = json?.sply_ty ?? "";
                            OneRow.POS = json?.pos ?? "";
                            OneRow.OriginalMonth = json?.omon ?? "";
                            OneRow.Checksum = json?.chksum ?? "";
                            EcomList.Add(OneRow);
                        }
                        else
                        foreach (var item in json.itms)
                        {
                            Gstr1.DBEcomUrpToCaDetail OneRow = new Gstr1.DBEcomUrpToCaDetail();
                            OneRow.ActionFlag = json?.flag ?? "";
                            OneRow.SupplyType = json?.sply_ty ?? "";
                            OneRow.POS = json?.pos ?? "";
                            OneRow.OriginalMonth = json?.omon ?? "";
                            OneRow.Checksum = json?.chksum ?? "";

                            // A null item still adds a row with zero rate and amounts, because ?.
                            // and ?? replace every missing value.
                            OneRow.Rate = item?.rt ?? 0;
                            OneRow.TaxableValue = item?.txval ?? 0;
                            OneRow.IGSTAmt = item?.iamt ?? 0;
                            OneRow.CGSTAmt = item?.camt ?? 0;
                            OneRow.SGSTAmt = item?.samt ?? 0;
                            OneRow.InvCessAmt = item?.csamt ?? 0;

                            EcomList.Add(OneRow);
                        }
                        // The count goes up once per entry, after either the single row or the
                        // per-item rows.
                        ItemCount++;
                    }
                }
            }
            // The assignment replaces the target even when ecoma or urp2ca is missing, leaving an
            // empty collection.
            gstr1A.EcomUrpToCaDetail = EcomList;
            return ItemCount;
        }
    }
}
