/*
 * Flattens the four amended e-commerce sections under jGSTR1.ecoma (b2ba, b2ca, urp2ba, urp2ca)
 * into row lists stored on a Gstr1 object. Each method reads one list and builds one row per item.
 * When an entry's item list is null it builds a single row with no tax fields. Parent fields are
 * copied onto every row. Each method then assigns its new ObservableCollection to a distinct
 * property of gstr1 and returns how many entries it visited. The methods share no state, so any of
 * them can run alone and in any order.
 */
using System;
using System.Collections.ObjectModel;

namespace EvviTo.Core
{
    public static partial class GSTR1Tools
    {
        /// <summary>
        /// Walks groups, then invoices, then items, so b2ba rows carry group, invoice and item
        /// fields. The return value counts invoices, not rows. For example, one group holding two
        /// invoices, the first with 3 items and the second with itms null, yields 4 rows and
        /// returns 2.
        /// </summary>
        public static int ExtractEcomB2BAFromJSon(JsonModels.Gstr1Json jGSTR1, Gstr1 gstr1)
        {
            try
            {
                // Counts invoices visited across all groups, and is incremented once per invoice
                // whatever number of rows that invoice produced.
                int RecordCount = 0;
                //##B2Ba
                ObservableCollection<Gstr1.DBEcomB2baDetail> EcomB2baDetailList = new ObservableCollection<Gstr1.DBEcomB2baDetail>();
                // If ecoma or b2ba is null the loops are skipped, but gstr1.EcomB2baDetail is
                // still overwritten with an empty collection further down.
                if (jGSTR1.ecoma != null && jGSTR1.ecoma.b2ba != null)
                {
                    // An empty b2ba list also skips the loops and produces the same empty
                    // assignment and a return of 0.
                    if (jGSTR1.ecoma.b2ba?.Count > 0)
                    {
                        foreach (var b2baDetail in jGSTR1.ecoma.b2ba)
                        {

                            // Each group's inv list must be non-null. A null list makes the
                            // foreach throw NullReferenceException, which reaches the caller
                            // through the rethrow below.
                            foreach (var invDetail in b2baDetail.inv)
                            {
                                // A null item list still yields one row per invoice with only
                                // header fields set, while Rate and the tax amounts keep the new
                                // object's defaults. An empty, non-null list yields no row at all,
                                // yet the invoice is still counted.
                                if (invDetail.itms == null)
                                {
                                    Gstr1.DBEcomB2baDetail TempEcomB2baObject = new Gstr1.DBEcomB2baDetail();
                                    // Missing string fields become "" and missing numbers become
                                    // 0, so rows never hold null for these properties.
                                    TempEcomB2baObject.RTIN = b2baDetail?.rtin ?? "";

                                    TempEcomB2baObject.STIN = b2baDetail?.stin ?? "";
                                    TempEcomB2baObject.ActionFlag = invDetail?.flag ?? "";
                                    TempEcomB2baObject.SupplierInvoiceVal = invDetail?.val ?? 0;
                                    TempEcomB2baObject.InvoiceType = invDetail?.inv_typ ?? "";
                                    TempEcomB2baObject.SupplyType = invDetail?.sply_ty ?? "";
                                    TempEcomB2baObject.POS = invDetail?.pos ?? "";
                                    // A date equal to DateTime.MinValue is treated as absent,
                                    // leaving InvoiceDate at whatever value the new object starts
                                    // with.
                                    if (invDetail.idt != DateTime.MinValue)
                                    {
                                        TempEcomB2baObject.InvoiceDate = invDetail.idt;
                                    }

                                    TempEcomB2baObject.InvNo = invDetail?.inum ?? "";
                                    TempEcomB2baObject.Checksum = invDetail?.chksum ?? "";
                                    TempEcomB2baObject.OriginalInvNo = invDetail?.oinum ?? "";
                                    // The original invoice date of the amended invoice follows the
                                    // same rule: MinValue leaves OriginalInvoiceDate unset.
                                    if (invDetail.oidt != DateTime.MinValue)
                                    {
                                        TempEcomB2baObject.OriginalInvoiceDate = invDetail.oidt;
                                    }

                                    EcomB2baDetailList.Add(TempEcomB2baObject);
                                }
                                else
                                {
                                    // Every item gets its own row, with the group and invoice
                                    // fields repeated. SupplierInvoiceVal is therefore duplicated
                                    // on each row of one invoice and must be totalled once per
                                    // invoice, not per row.
                                    foreach (var itemDetail in invDetail.itms)
                                    {
                                        Gstr1.DBEcomB2baDetail TempEcomB2baObject = new Gstr1.DBEcomB2baDetail();

                                        TempEcomB2baObject.RTIN = b2baDetail?.rtin ?? "";

                                        TempEcomB2baObject.STIN = b2baDetail?.stin ?? "";
                                        TempEcomB2baObject.ActionFlag = invDetail?.flag ?? "";
                                        TempEcomB2baObject.SupplierInvoiceVal = invDetail?.val ?? 0;
                                        TempEcomB2baObject.InvoiceType = invDetail?.inv_typ ?? "";
                                        TempEcomB2baObject.SupplyType = invDetail?.sply_ty ?? "";
                                        TempEcomB2baObject.POS = invDetail?.pos ?? "";
                                        if (invDetail.idt != DateTime.MinValue)
                                        {
                                            TempEcomB2baObject.InvoiceDate = invDetail.idt;
                                        }

                                        TempEcomB2baObject.InvNo = invDetail?.inum ?? "";
                                        TempEcomB2baObject.Checksum = invDetail?.chksum ?? "";
                                        TempEcomB2baObject.OriginalInvNo = invDetail?.oinum ?? "";
                                        if (invDetail.oidt != DateTime.MinValue)
                                        {
                                            TempEcomB2baObject.OriginalInvoiceDate = invDetail.oidt;
                                        }

                                        // SrNo keeps the item's number from the JSON, which lets
                                        // rows of the same invoice be told apart.
                                        TempEcomB2baObject.SrNo = itemDetail?.num ?? 0;
                                        // An item without itm_det produces no row, because the Add
                                        // call sits inside this check, so that item's SrNo is
                                        // simply absent from the result.
                                        if (itemDetail.itm_det != null)
                                        {
                                            TempEcomB2baObject.Rate = itemDetail.itm_det?.rt ?? 0;
                                            TempEcomB2baObject.TaxableValue = itemDetail.itm_det?.txval ?? 0;
                                            TempEcomB2baObject.IGSTAmt = itemDetail.itm_det?.iamt ?? 0;
                                            TempEcomB2baObject.CGSTAmt = itemDetail.itm_det?.camt ?? 0;
                                            TempEcomB2baObject.SGSTAmt = itemDetail.itm_det?.samt ?? 0;
                                            TempEcomB2baObject.InvCessAmt = itemDetail.itm_det?.csamt ?? 0;
                                            EcomB2baDetailList.Add(TempEcomB2baObject);
                                        }
                                    }
                                }
                                // Counted after both branches, so header-only invoices, empty ones
                                // and those with skipped items each add exactly 1.
                                RecordCount++;
                            }
                        }
                    }
                }
                // Replaces rather than appends, so calling the method twice leaves only the second
                // result. It is reached only after the loops finish, so an exception mid-loop
                // leaves the previous collection in place.
                gstr1.EcomB2baDetail = EcomB2baDetailList;

                return RecordCount;
            }
            catch (Exception ex)
            {
                // Rethrows the same exception with its original stack trace, so the catch adds no
                // handling of its own.
                throw;
            }

        }

        /// <summary>
        /// b2ca entries have no invoice level and hold their tax fields directly on each item, with
        /// no itm_det wrapper. The return value counts entries. For example, three entries with 2,
        /// 0 and null items yield 2 + 0 + 1 = 3 rows and return 3.
        /// </summary>
        public static int ExtractEcomB2CAFromJSon(JsonModels.Gstr1Json jGSTR1, Gstr1 gstr1)
        {
            try
            {
                int RecordCount = 0;
                //##B2Ca
                ObservableCollection<Gstr1.DBEcomB2caDetail> EcomB2caDetailList = new ObservableCollection<Gstr1.DBEcomB2caDetail>();
                // A null ecoma or b2ca list still replaces gstr1.EcomB2caDetail with an empty
                // collection and returns 0.
                if (jGSTR1.ecoma != null && jGSTR1.ecoma.b2ca != null)
                {
                    if (jGSTR1.ecoma.b2ca?.Count > 0)
                    {
                        foreach (var b2caDetail in jGSTR1.ecoma.b2ca)
                        {
                            // A null item list gives one header-only row for the entry, with the
                            // rate and amounts left at their defaults.
                            if (b2caDetail.itms == null)
                            {
                                // Only entry-level fields are filled here, with nulls turned into
                                // "" for each string.
                                Gstr1.DBEcomB2caDetail TempEcomB2caObject = new Gstr1.DBEcomB2caDetail();
                                TempEcomB2caObject.STIN = b2caDetail?.stin ?? "";
                                TempEcomB2caObject.ActionFlag = b2caDetail?.flag ?? "";
                                TempEcomB2caObject.POS = b2caDetail?.pos ?? "";
                                TempEcomB2caObject.SupplyType = b2caDetail?.sply_ty ?? "";
                                TempEcomB2caObject.OriginalMonth = b2caDetail?.omon ?? "";
                                TempEcomB2caObject.OriginalSTIN = b2caDetail?.ostin ?? "";
                                TempEcomB2caObject.Checksum = b2caDetail?.chksum ?? "";
                                EcomB2caDetailList.Add(TempEcomB2caObject);
                            }
                            else
                            {
                                // One row per item, each repeating the entry's STIN, flag, POS,
                                // supply type, original month, original STIN and checksum.
                                foreach (var itemDetail in b2caDetail.itms)
                                {
                                    Gstr1.DBEcomB2caDetail TempEcomB2caObject = new Gstr1.DBEcomB2caDetail();
                                    TempEcomB2caObject.STIN = b2caDetail?.stin ?? "";
                                    TempEcomB2caObject.ActionFlag = b2caDetail?.flag ?? "";
                                    TempEcomB2caObject.POS = b2caDetail?.pos ?? "";
                                    TempEcomB2caObject.SupplyType = b2caDetail?.sply_ty ?? "";
                                    TempEcomB2caObject.OriginalMonth = b2caDetail?.omon ?? "";
                                    TempEcomB2caObject.OriginalSTIN = b2caDetail?.ostin ?? "";
                                    TempEcomB2caObject.Checksum = b2caDetail?.chksum ?? "";
                                    // The null-conditional means a null item still produces a row,
                                    // with a zero rate and zero amounts instead of throwing.
                                    TempEcomB2caObject.Rate = itemDetail?.rt ?? 0;
                                    TempEcomB2caObject.TaxableValue = itemDetail?.txval ?? 0;
                                    TempEcomB2caObject.IGSTAmt = itemDetail?.iamt ?? 0;
                                    TempEcomB2caObject.CGSTAmt = itemDetail?.camt ?? 0;
                                    TempEcomB2caObject.SGSTAmt = itemDetail?.samt ?? 0;
                                    TempEcomB2caObject.InvCessAmt = itemDetail?.csamt ?? 0;
                                    EcomB2caDetailList.Add(TempEcomB2caObject);
                                }
                            }
                            // Incremented once per entry, including entries whose empty item list
                            // added no rows.
                            RecordCount++;
                        }
                    }
                }
                // Overwrites any earlier value, and is reached only when every entry was processed
                // without an exception.
                gstr1.EcomB2caDetail = EcomB2caDetailList;

                return RecordCount;
            }
            catch (Exception ex)
            {
                // Passes any failure to the caller unchanged, keeping the original stack trace.
                throw;
            }

        }

        /// <summary>
        /// Same group, invoice and item walk as the b2ba method, except that the group level
        /// supplies RTIN and OriginalRTIN and no STIN is set. Invoices are counted, not rows.
        /// </summary>
        public static int ExtractEcomUrp2BAFromJSon(JsonModels.Gstr1Json jGSTR1, Gstr1 gstr1)
        {
            try
            {
                int RecordCount = 0;
                //##URP2Ba
                ObservableCollection<Gstr1.DBEcomUrpToBaDetail> EcomUrpToBaDetailList = new ObservableCollection<Gstr1.DBEcomUrpToBaDetail>();
                // A null ecoma or urp2ba list still replaces gstr1.EcomUrpToBaDetail with an empty
                // collection.
                if (jGSTR1.ecoma != null && jGSTR1.ecoma.urp2ba != null)
                {
                    if (jGSTR1.ecoma.urp2ba?.Count > 0)
                    {
                        foreach (var urp2baDetail in jGSTR1.ecoma.urp2ba)
                        {
                            // Each group's inv list must be non-null, otherwise the foreach throws
                            // and the exception is rethrown to the caller.
                            foreach (var invDetail in urp2baDetail.inv)
                            {
                                // A null item list makes one header-only row for the invoice,
                                // while an empty list makes none.
                                if (invDetail.itms == null)
                                {
                                    Gstr1.DBEcomUrpToBaDetail TempEcomUrpToBaObject = new Gstr1.DBEcomUrpToBaDetail();
                                    TempEcomUrpToBaObject.RTIN = urp2baDetail?.rtin ?? "";
                                    TempEcomUrpToBaObject.OriginalRTIN = urp2baDetail?.ortin ?? "";

                                    TempEcomUrpToBaObject.ActionFlag = invDetail?.flag ?? "";
                                    TempEcomUrpToBaObject.SupplierInvoiceVal = invDetail?.val ?? 0;
                                    TempEcomUrpToBaObject.InvoiceType = invDetail?.inv_typ ?? "";
                                    TempEcomUrpToBaObject.SupplyType = invDetail?.sply_ty ?? "";
                                    TempEcomUrpToBaObject.POS = invDetail?.pos ?? "";
                                    // Both dates are copied only when they differ from
                                    // DateTime.MinValue, which marks them as absent.
                                    if (invDetail.idt != DateTime.MinValue)
                                    {
                                        TempEcomUrpToBaObject.InvoiceDate = invDetail.idt;
                                    }

                                    TempEcomUrpToBaObject.InvNo = invDetail?.inum ?? "";
                                    if (invDetail.oidt != DateTime.MinValue)
                                    {
                                        TempEcomUrpToBaObject.OriginalInvoiceDate = invDetail.oidt;
                                    }
                                    TempEcomUrpToBaObject.OriginalInvNo = invDetail?.oinum ?? "";
                                    TempEcomUrpToBaObject.Checksum = invDetail?.chksum ?? "";
                                    EcomUrpToBaDetailList.Add(TempEcomUrpToBaObject);
                                }
                                else
                                {
                                    // Every item row repeats the group and invoice fields,
                                    // including SupplierInvoiceVal, so that value appears once per
                                    // item rather than once per invoice.
                                    foreach (var itemDetail in invDetail.itms)
                                    {
                                        Gstr1.DBEcomUrpToBaDetail TempEcomUrpToBaObject = new Gstr1.DBEcomUrpToBaDetail();
                                        TempEcomUrpToBaObject.RTIN = urp2baDetail?.rtin ?? "";
                                        TempEcomUrpToBaObject.OriginalRTIN = urp2baDetail?.ortin ?? "";

                                        TempEcomUrpToBaObject.ActionFlag = invDetail?.flag ?? "";
                                        TempEcomUrpToBaObject.SupplierInvoiceVal = invDetail?.val ?? 0;
                                        TempEcomUrpToBaObject.InvoiceType = invDetail?.inv_typ ?? "";
                                        TempEcomUrpToBaObject.SupplyType = invDetail?.sply_ty ?? "";
                                        TempEcomUrpToBaObject.POS = invDetail?.pos ?? "";
                                        if (invDetail.idt != DateTime.MinValue)
                                        {
                                            TempEcomUrpToBaObject.InvoiceDate = invDetail.idt;
                                        }

                                        TempEcomUrpToBaObject.InvNo = invDetail?.inum ?? "";
                                        if (invDetail.oidt != DateTime.MinValue)
                                        {
                                            TempEcomUrpToBaObject.OriginalInvoiceDate = invDetail.oidt;
                                        }
                                        TempEcomUrpToBaObject.OriginalInvNo = invDetail?.oinum ?? "";
                                        TempEcomUrpToBaObject.Checksum = invDetail?.chksum ?? "";
                                        // The item number is copied before the itm_det check, but
                                        // that does not matter if the row is later dropped.
                                        TempEcomUrpToBaObject.SrNo = itemDetail?.num ?? 0;
                                        // Rows are added only when itm_det is present, so an item
                                        // without details leaves no trace apart from the invoice
                                        // count.
                                        if (itemDetail.itm_det != null)
                                        {
                                            TempEcomUrpToBaObject.Rate = itemDetail.itm_det?.rt ?? 0;
                                            TempEcomUrpToBaObject.TaxableValue = itemDetail.itm_det?.txval ?? 0;
                                            TempEcomUrpToBaObject.IGSTAmt = itemDetail.itm_det?.iamt ?? 0;
                                            TempEcomUrpToBaObject.CGSTAmt = itemDetail.itm_det?.camt ?? 0;
                                            TempEcomUrpToBaObject.SGSTAmt = itemDetail.itm_det?.samt ?? 0;
                                            TempEcomUrpToBaObject.InvCessAmt = itemDetail.itm_det?.csamt ?? 0;
                                            EcomUrpToBaDetailList.Add(TempEcomUrpToBaObject);
                                        }
                                    }
                                }
                                // Counts the invoice once, whether it produced many rows, one
                                // header row or none.
                                RecordCount++;
                            }
                        }
                    }
                }
                // Assigned after all loops, so a partial list is never stored when an exception
                // interrupts processing.
                gstr1.EcomUrpToBaDetail = EcomUrpToBaDetailList;

                return RecordCount;
            }
            catch (Exception ex)
            {
                // Rethrows the caught exception unchanged with its original stack trace.
                throw;
            }

        }

        /// <summary>
        /// Mirrors the b2ca method with fewer header fields, since there is no STIN or original
        /// STIN. Tax fields sit directly on each item, and the return value counts entries.
        /// </summary>
        public static int ExtractEcomUrp2CAFromJSon(JsonModels.Gstr1Json jGSTR1, Gstr1 gstr1)
        {
            try
            {
                int RecordCount = 0;
                //##URP2Ca
                ObservableCollection<Gstr1.DBEcomUrpToCaDetail> EcomUrpToCaDetailList = new ObservableCollection<Gstr1.DBEcomUrpToCaDetail>();
                // A null ecoma or urp2ca list still leaves gstr1.EcomUrpToCaDetail as a new empty
                // collection.
                if (jGSTR1.ecoma != null && jGSTR1.ecoma.urp2ca != null)
                {
                    if (jGSTR1.ecoma.urp2ca?.Count > 0)
                    {
                        foreach (var urp2caDetail in jGSTR1.ecoma.urp2ca)
                        {
                            // A null item list gives one row per entry carrying only the flag,
                            // supply type, POS, original month and checksum.
                            if (urp2caDetail.itms == null)
                            {
                                Gstr1.DBEcomUrpToCaDetail TempEcomUrpToCaObject = new Gstr1.DBEcomUrpToCaDetail();
                                TempEcomUrpToCaObject.ActionFlag = urp2caDetail?.flag ?? "";
                                TempEcomUrpToCaObject.SupplyType = urp2caDetail?.sply_ty ?? "";
                                TempEcomUrpToCaObject.POS = urp2caDetail?.pos ?? "";
                                TempEcomUrpToCaObject.OriginalMonth = urp2caDetail?.omon ?? "";
                                TempEcomUrpToCaObject.Checksum = urp2caDetail?.chksum ?? "";
                                EcomUrpToCaDetailList.Add(TempEcomUrpToCaObject);
                            }
                            else
                            {
                                foreach (var itemDetail in urp2caDetail.itms)
                                {
                                    // One row per item, each repeating the entry's header fields.
                                    Gstr1.DBEcomUrpToCaDetail TempEcomUrpToCaObject = new Gstr1.DBEcomUrpToCaDetail();
                                    TempEcomUrpToCaObject.ActionFlag = urp2caDetail?.flag ?? "";
                                    TempEcomUrpToCaObject.SupplyType = urp2caDetail?.sply_ty ?? "";
                                    TempEcomUrpToCaObject.POS = urp2caDetail?.pos ?? "";
                                    TempEcomUrpToCaObject.OriginalMonth = urp2caDetail?.omon ?? "";
                                    TempEcomUrpToCaObject.Checksum = urp2caDetail?.chksum ?? "";
                                    // A null item still gives a row, with a zero rate and zero
                                    // amounts through the null-conditional.
                                    TempEcomUrpToCaObject.Rate = itemDetail?.rt ?? 0;
                                    TempEcomUrpToCaObject.TaxableValue = itemDetail?.txval ?? 0;
                                    TempEcomUrpToCaObject.IGSTAmt = itemDetail?.iamt ?? 0;
                                    TempEcomUrpToCaObject.CGSTAmt = itemDetail?.camt ?? 0;
                                    TempEcomUrpToCaObject.SGSTAmt = itemDetail?.samt ?? 0;
                                    TempEcomUrpToCaObject.InvCessAmt = itemDetail?.csamt ?? 0;
                                    EcomUrpToCaDetailList.Add(TempEcomUrpToCaObject);
                                }
                            }
                            // Incremented once per entry, so with 4 entries the method returns 4
                            // regardless of item counts.
                            RecordCount++;
                        }
                    }
                }
                // Replaces the previous list on gstr1 rather than merging into it.
                gstr1.EcomUrpToCaDetail = EcomUrpToCaDetailList;

                return RecordCount;
            }
            catch (Exception ex)
            {
                // Rethrows the same exception to the caller, and no partial result is stored.
                throw;
            }

        }
    }
}
