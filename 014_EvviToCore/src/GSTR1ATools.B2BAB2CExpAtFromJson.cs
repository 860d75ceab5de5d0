/*
 * Flattens the nested Gstr1AJson model into flat row collections on a Gstr1 object, with one
 * static method per return section. Each method builds a fresh ObservableCollection and walks the
 * section's groups, invoices and items. It copies group and invoice header fields onto every row
 * and item fields onto per-item rows, then assigns the collection to one property of the target.
 * That property is replaced even when the section is absent, so it ends up as an empty collection
 * rather than keeping old data. The methods share no state and can be called in any order, since
 * each reads only its own section and writes only its own property.
 */
using System;
using System.Collections.ObjectModel;
using EvviTo.JsonModels;

namespace EvviTo.Core
{
    public static partial class GSTR1ATools
    {
        /// <summary>
        /// Builds the B2BA rows from groups (each carrying ctin and cfs) and their invoices. An
        /// invoice whose itms is null yields one header-only row. Otherwise each item that has
        /// itm_det yields one row, with the invoice header repeated on it. The count goes up once
        /// per invoice, whatever number of rows it produced. Example: one group holding invoice A
        /// (itms null) and invoice B (three items, one of them without itm_det) gives three rows
        /// and returns 2.
        /// </summary>
        public static int ExtractB2BAFromJSon(Gstr1AJson jGSTR1A, Gstr1 gstr1A)
        {
            int cnt = 0;
            // The list is created fresh on every call and assigned to B2BAInvs at the end, so rows
            // from an earlier call are replaced, not merged.
            ObservableCollection<Gstr1.B2BAInv> lstInvs = new ObservableCollection<Gstr1.B2BAInv>();
            // With the null-conditional, a missing b2ba list compares as false, so an absent
            // section and an empty one both skip the loop. Both leave an empty collection on the
            // target and return 0. jGSTR1A itself must be non-null, since its member is read
            // directly.
            if (jGSTR1A.b2ba?.Count > 0)
            {

                foreach (Gstr1AJson.B2ba ctin in jGSTR1A.b2ba)
                {
                    // ctin.inv is enumerated directly, so a group with a null inv list throws
                    // NullReferenceException here and stops the whole extraction.
                    foreach (var gstr1Inv in ctin.inv)
                    {
                        // Only a null itms list takes this branch. A non-null but empty list goes
                        // to the else branch, adds no row, and still counts the invoice below.
                        if (gstr1Inv.itms == null) // Empty Items so process the invocie only
                        {
                            Gstr1.B2BAInv gstr1 = new Gstr1.B2BAInv();

                            // Group-level values are copied onto each row because the flat
                            // collection keeps no link back to its group. A missing value becomes
                            // an empty string rather than null.
                            gstr1.CTIN = ctin?.ctin ?? "";
                            gstr1.CounterPartyFilingStatus = ctin?.cfs ?? "";

                            gstr1.ActionFlag = gstr1Inv?.flag ?? "";
                            gstr1.CheckSum = gstr1Inv?.chksum ?? "";
                            gstr1.UploadedBy = gstr1Inv?.updby ?? "";
                            gstr1.OriginalInvoiceNum = gstr1Inv?.oinum ?? "";
                            // The original date is copied only when it differs from
                            // default(DateTime). Otherwise OriginalInvoiceDate keeps whatever
                            // value a new B2BAInv starts with.
                            if (gstr1Inv.oidt != null && gstr1Inv.oidt!=default(DateTime))
                            {
                                gstr1.OriginalInvoiceDate = gstr1Inv.oidt;
                            }

                            gstr1.InvoiceNum = gstr1Inv?.inum ?? "";
                            if (gstr1Inv.idt != null && gstr1Inv.idt != default(DateTime))
                            {
                                gstr1.InvoiceDate = gstr1Inv.idt;
                            }


                            // A missing numeric value becomes 0 and a missing string becomes
                            // empty, so none of these assigned fields holds null.
                            gstr1.InvoiceValue = gstr1Inv?.val ?? 0;
                            gstr1.POS = gstr1Inv?.pos ?? "";
                            gstr1.ReverseCharge = gstr1Inv?.rchrg ?? "";
                            gstr1.EcomCTIN = gstr1Inv?.etin ?? "";
                            gstr1.InvoiceType = gstr1Inv?.inv_typ ?? "";
                            gstr1.CounterPartyFlag = gstr1Inv?.cflag ?? "";
                            gstr1.OriginalPeriod = gstr1Inv?.opd ?? "";
                            gstr1.DifferentialPercent = gstr1Inv?.diff_percent ?? 0;
                            lstInvs.Add(gstr1);
                        }
                        else
                        {
                            // Each item becomes its own row, carrying a full copy of the group and
                            // invoice header, so every row can be read alone.
                            foreach (var gstr1Itm in gstr1Inv.itms)
                            {
                                Gstr1.B2BAInv gstr1 = new Gstr1.B2BAInv();
                                gstr1.CTIN = ctin?.ctin ?? "";
                                gstr1.CounterPartyFilingStatus = ctin?.cfs ?? "";

                                gstr1.ActionFlag = gstr1Inv?.flag ?? "";
                                gstr1.CheckSum = gstr1Inv?.chksum ?? "";
                                gstr1.UploadedBy = gstr1Inv?.updby ?? "";
                                gstr1.OriginalInvoiceNum = gstr1Inv?.oinum ?? "";
                                if (gstr1Inv.oidt != null && gstr1Inv.oidt!= default(DateTime))
                                {
                                    gstr1.OriginalInvoiceDate = gstr1Inv.oidt;
                                }

                                gstr1.InvoiceNum = gstr1Inv?.inum ?? "";
                                if (gstr1Inv.idt != null && gstr1Inv.idt!= default(DateTime))
                                {
                                    gstr1.InvoiceDate = gstr1Inv.idt;
                                }


                                gstr1.InvoiceValue = gstr1Inv?.val ?? 0;
                                gstr1.POS = gstr1Inv?.pos ?? "";
                                gstr1.ReverseCharge = gstr1Inv?.rchrg ?? "";
                                gstr1.EcomCTIN = gstr1Inv?.etin ?? "";
                                gstr1.InvoiceType = gstr1Inv?.inv_typ ?? "";
                                gstr1.CounterPartyFlag = gstr1Inv?.cflag ?? "";
                                gstr1.OriginalPeriod = gstr1Inv?.opd ?? "";

                                // LineNo takes the item's num, or 0 when it is absent. It is the
                                // field that tells apart the rows of one invoice.
                                gstr1.LineNo = gstr1Itm?.num ?? 0;
                                gstr1.DifferentialPercent = gstr1Inv?.diff_percent ?? 0;
                                // The row is added only inside this check, so an item without
                                // itm_det adds nothing to B2BAInvs. The invoice is still counted
                                // below.
                                if (gstr1Itm.itm_det != null)
                                {
                                    gstr1.Rate = gstr1Itm.itm_det?.rt ?? 0;
                                    gstr1.TaxableValue = gstr1Itm.itm_det?.txval ?? 0;
                                    gstr1.IGSTAmt = gstr1Itm.itm_det?.iamt ?? 0;
                                    gstr1.CGSTAmt = gstr1Itm.itm_det?.camt ?? 0;
                                    gstr1.SGSTAmt = gstr1Itm.itm_det?.samt ?? 0;
                                    gstr1.InvCessAmt = gstr1Itm.itm_det?.csamt ?? 0;

                                    lstInvs.Add(gstr1);
                                }
                            }
                        }
                        // The count is taken once per invoice after either branch, so the return
                        // value is the number of invoices read, not the number of rows in
                        // B2BAInvs.
                        cnt++;



                    }
                }
            }

            // The assignment happens whether or not any rows were found, so a caller always sees a
            // non-null collection after this call.
            gstr1A.B2BAInvs = lstInvs;
            return cnt;
        }

        /// <summary>
        /// Builds the B2CL rows with the same invoice and item flattening as B2BA, but each group
        /// carries pos instead of a counterparty. Here every item adds a row even when itm_det is
        /// null; its tax fields are then left at the values a new row starts with. Only IGST and
        /// cess amounts are copied, as no CGST or SGST fields are set. The count is per invoice.
        /// </summary>
        public static int ExtractB2CLFromJSon(Gstr1AJson jGSTR1A, Gstr1 gstr1A)
        {
            int cnt = 0;
            ObservableCollection<Gstr1.B2CLInv> lstInvs = new ObservableCollection<Gstr1.B2CLInv>();
            // An absent or empty b2cl list skips the loop, leaving B2CLInvs empty and returning 0.
            if (jGSTR1A.b2cl?.Count > 0)
            {

                foreach (Gstr1AJson.B2cl ctin in jGSTR1A.b2cl)
                {
                    foreach (var gstr1Inv in ctin.inv)
                    {
                        // A null itms list gives one header-only row. A non-null empty list gives
                        // no row but is still counted.
                        if (gstr1Inv.itms == null) // Empty Items so process the invocie only
                        {
                            Gstr1.B2CLInv gstr1 = new Gstr1.B2CLInv();


                            gstr1.ActionFlag = gstr1Inv?.flag ?? "";
                            gstr1.CheckSum = gstr1Inv?.chksum ?? "";

                            gstr1.InvoiceNum = gstr1Inv?.inum ?? "";
                            if (gstr1Inv.idt != null && gstr1Inv.idt!=default(DateTime))
                            {
                                gstr1.InvoiceDate = gstr1Inv.idt;
                            }


                            gstr1.InvoiceValue = gstr1Inv?.val ?? 0;


                            // The string comparison is exact and case-sensitive. Any other
                            // inv_typ, null included, leaves IsSupplyCoveredUnderSec7IgstAct at
                            // its initial value instead of setting a contrary flag.
                            if (gstr1Inv?.inv_typ == "CBW")
                                gstr1.IsSupplyCoveredUnderSec7IgstAct = "Y";
                            // POS comes from the group (ctin.pos), not from the invoice, so every
                            // invoice in one group gets the same POS.
                            gstr1.POS = ctin?.pos ?? "";

                            gstr1.EcomCTIN = gstr1Inv?.etin ?? "";

                            gstr1.DifferentialPercent = gstr1Inv?.diff_percent ?? 0;
                            lstInvs.Add(gstr1);
                        }

                        else
                        {
                            // Each item gives one row with the invoice header repeated on it.
                            foreach (var gstr1Itm in gstr1Inv.itms)
                            {
                                Gstr1.B2CLInv gstr1 = new Gstr1.B2CLInv();


                                gstr1.ActionFlag = gstr1Inv?.flag ?? "";
                                gstr1.CheckSum = gstr1Inv?.chksum ?? "";
                                gstr1.InvoiceNum = gstr1Inv?.inum ?? "";

                                if (gstr1Inv.idt != null && gstr1Inv.idt!=default(DateTime))
                                {
                                    gstr1.InvoiceDate = gstr1Inv.idt;
                                }


                                gstr1.InvoiceValue = gstr1Inv?.val ?? 0;
                                gstr1.POS = ctin?.pos ?? "";

                                if (gstr1Inv?.inv_typ == "CBW")
                                    gstr1.IsSupplyCoveredUnderSec7IgstAct = "Y";

                                gstr1.EcomCTIN = gstr1Inv?.etin ?? "";

                                // LineNo comes from the item's num, or 0 when it is absent, and
                                // tells apart the rows of one invoice.
                                gstr1.LineNo = gstr1Itm?.num ?? 0;

                                gstr1.DifferentialPercent = gstr1Inv?.diff_percent ?? 0;

                                // The row is added below whether or not itm_det exists. Example:
                                // an invoice with two items, the second without itm_det, gives two
                                // rows. The second row has only header fields and LineNo set, and
                                // the invoice counts once.
                                if (gstr1Itm.itm_det != null)
                                {
                                    gstr1.TaxableValue = gstr1Itm.itm_det?.txval ?? 0;
                                    gstr1.Rate = gstr1Itm.itm_det?.rt ?? 0;
                                    gstr1.IGSTAmt = gstr1Itm.itm_det?.iamt ?? 0;
                                    gstr1.InvCessAmt = gstr1Itm.itm_det?.csamt ?? 0;

                                }
                                lstInvs.Add(gstr1);
                            }
                        }
                        cnt++;
                    }
                }
            }

            // B2CLInvs is replaced by the new collection, so earlier rows are not kept.
            gstr1A.B2CLInvs = lstInvs;
            return cnt;
        }

        /// <summary>
        /// Builds the B2CLA rows the same way as B2CL, and adds the original invoice number and
        /// date to each row. Group-level POS, the fixed inv_typ check for the Sec7 flag, the
        /// per-invoice count and the rule that items without itm_det still add a row all match
        /// B2CL.
        /// </summary>
        public static int ExtractB2CLAFromJSon(Gstr1AJson jGSTR1A, Gstr1 gstr1A)
        {
            int cnt = 0;
            ObservableCollection<Gstr1.B2CLAInv> lstInvs = new ObservableCollection<Gstr1.B2CLAInv>();
            // A missing b2cla list compares as false, so B2CLAInvs ends up empty and 0 is
            // returned.
            if (jGSTR1A.b2cla?.Count > 0)
            {

                foreach (Gstr1AJson.B2cla ctin in jGSTR1A.b2cla)
                {
                    foreach (var gstr1Inv in ctin.inv)
                    {
                        if (gstr1Inv.itms == null) // Empty Items so process the invocie only
                        {
                            Gstr1.B2CLAInv gstr1 = new Gstr1.B2CLAInv();


                            gstr1.ActionFlag = gstr1Inv?.flag ?? "";
                            gstr1.CheckSum = gstr1Inv?.chksum ?? "";


                            // The original number is copied as is, or as an empty string. The
                            // original date below is copied only when it differs from
                            // default(DateTime).
                            gstr1.OriginalInvoiceNum = gstr1Inv?.oinum ?? "";
                            if (gstr1Inv.oidt != null && gstr1Inv.oidt != default(DateTime))
                            {
                                gstr1.OriginalInvoiceDate = gstr1Inv.oidt;
                            }

                            gstr1.InvoiceNum = gstr1Inv?.inum ?? "";
                            if (gstr1Inv.idt != null && gstr1Inv.idt!=default(DateTime))
                            {
                                gstr1.InvoiceDate = gstr1Inv.idt;
                            }


                            gstr1.InvoiceValue = gstr1Inv?.val ?? 0;
                            gstr1.POS = ctin?.pos ?? "";

                            // The Sec7 flag is set to "Y" only on an exact inv_typ match. It is
                            // never set to any other value here.
                            if (gstr1Inv?.inv_typ == "CBW")
                                gstr1.IsSupplyCoveredUnderSec7IgstAct = "Y";


                            gstr1.EcomCTIN = gstr1Inv?.etin ?? "";


                            gstr1.DifferentialPercent = gstr1Inv?.diff_percent ?? 0;
                            lstInvs.Add(gstr1);
                        }
                        else
                        {
                            // For each item, the invoice header and original-invoice fields are
                            // repeated on the new row.
                            foreach (var gstr1Itm in gstr1Inv.itms)
                            {
                                Gstr1.B2CLAInv gstr1 = new Gstr1.B2CLAInv();


                                gstr1.ActionFlag = gstr1Inv?.flag ?? "";
                                gstr1.CheckSum = gstr1Inv?.chksum ?? "";
                                gstr1.InvoiceNum = gstr1Inv?.inum ?? "";

                                gstr1.OriginalInvoiceNum = gstr1Inv?.oinum ?? "";
                                // The original invoice date and invoice date are copied only when
                                // they differ from default(DateTime). Otherwise the row keeps its
                                // initial value.
                                if (gstr1Inv.oidt != default(DateTime))
                                {
                                    gstr1.OriginalInvoiceDate = gstr1Inv.oidt;
                                }

                                if (gstr1Inv.idt != default(DateTime))
                                {
                                    gstr1.InvoiceDate = gstr1Inv.idt;
                                }


                                gstr1.InvoiceValue = gstr1Inv?.val ?? 0;
                                gstr1.POS = ctin?.pos ?? "";

                                if (gstr1Inv?.inv_typ == "CBW")
                                    gstr1.IsSupplyCoveredUnderSec7IgstAct = "Y";

                                gstr1.EcomCTIN = gstr1Inv?.etin ?? "";

                                // LineNo and DifferentialPercent fall back to 0 when absent, like
                                // the other numeric fields.
                                gstr1.LineNo = gstr1Itm?.num ?? 0;
                                gstr1.DifferentialPercent = gstr1Inv?.diff_percent ?? 0;

                                if (gstr1Itm.itm_det != null)
                                {
                                    gstr1.TaxableValue = gstr1Itm.itm_det?.txval ?? 0;
                                    gstr1.Rate = gstr1Itm.itm_det?.rt ?? 0;
                                    gstr1.IGSTAmt = gstr1Itm.itm_det?.iamt ?? 0;
                                    gstr1.InvCessAmt = gstr1Itm.itm_det?.csamt ?? 0;

                                }
                                lstInvs.Add(gstr1);
                            }
                        }
                        // The count is per invoice, so a B2CLA invoice with five items adds five
                        // rows but counts as 1.
                        cnt++;
                    }
                }
            }

            gstr1A.B2CLAInvs = lstInvs;
            return cnt;
        }

        /// <summary>
        /// Builds the B2CS rows, one per entry, with no invoice or item level and no null-items
        /// branch. All tax values sit directly on the entry, so the count equals the number of
        /// rows. Example: three entries give three rows and return 3.
        /// </summary>
        public static int ExtractB2CSFromJSon(Gstr1AJson jGSTR1A, Gstr1 gstr1A)
        {
            int cnt = 0;
            ObservableCollection<Gstr1.B2CSInv> lstInvs = new ObservableCollection<Gstr1.B2CSInv>();
            // An absent or empty b2cs list leaves B2CS as an empty collection and returns 0.
            if (jGSTR1A.b2cs?.Count > 0)
            {

                foreach (Gstr1AJson.B2cs ctin in jGSTR1A.b2cs)
                {
                    Gstr1.B2CSInv gstr1 = new Gstr1.B2CSInv();


                    // Every read here uses the null-conditional, so a null entry in the list does
                    // not throw. It adds a row of empty strings and zeros and is counted.
                    gstr1.ActionFlag = ctin?.flag ?? "";
                    gstr1.CheckSum = ctin?.chksum ?? "";

                    gstr1.SupplyType = ctin?.sply_ty ?? "";

                    // Taxable value, rate and the four tax amounts come straight from the entry.
                    // Any that are absent become 0.
                    gstr1.TaxableValue = ctin?.txval ?? 0;
                    gstr1.EcomType = ctin?.typ ?? "";
                    gstr1.EcomCTIN = ctin?.etin ?? "";
                    gstr1.POS = ctin?.pos ?? "";
                    gstr1.Rate = ctin?.rt ?? 0;
                    gstr1.IGSTAmt = ctin?.iamt ?? 0;
                    gstr1.CGSTAmt = ctin?.camt ?? 0;
                    gstr1.SGSTAmt = ctin?.samt ?? 0;
                    gstr1.InvCessAmt = ctin?.csamt ?? 0;
                    gstr1.DifferentialPercent = ctin?.diff_percent ?? 0;
                    lstInvs.Add(gstr1);
                    cnt++;
                }
            }

            gstr1A.B2CS = lstInvs;
            return cnt;
        }

        /// <summary>
        /// Builds the B2CSA rows from entries that may hold an item list. An entry with null itms
        /// gives one header-only row; otherwise each item gives a row with the entry header
        /// repeated on it. The count is per entry. Example: one entry with two items gives two rows
        /// and returns 1. Unlike the other methods, the target parameter here is named gstr1, and
        /// the rows go to its B2CSA property.
        /// </summary>
        public static int ExtractB2CSAFromJSon(Gstr1AJson jGSTR1A, Gstr1 gstr1)
        {
            int cnt = 0;
            ObservableCollection<Gstr1.B2CSAInv> lstInvs = new ObservableCollection<Gstr1.B2CSAInv>();
            if (jGSTR1A.b2csa?.Count > 0)
            {

                foreach (Gstr1AJson.B2csa ctin in jGSTR1A.b2csa)
                {
                    // ctin.itms is read without the null-conditional, so a null entry throws here,
                    // unlike in the B2CS method.
                    if (ctin.itms == null)
                    {
                        // The header-only row carries the original month, supply type, e-commerce
                        // fields, POS and differential percent, but no tax amounts.
                        Gstr1.B2CSAInv gstr1inv = new Gstr1.B2CSAInv();


                        gstr1inv.ActionFlag = ctin?.flag ?? "";
                        gstr1inv.CheckSum = ctin?.chksum ?? "";

                        gstr1inv.SupplyType = ctin?.sply_ty ?? "";
                        gstr1inv.OriginalMonth = ctin?.omon ?? "";
                        gstr1inv.EcomType = ctin?.typ ?? "";
                        gstr1inv.EcomCTIN = ctin?.etin ?? "";
                        gstr1inv.POS = ctin?.pos ?? "";

                        gstr1inv.DifferentialPercent = ctin?.diff_percent ?? 0;
                        lstInvs.Add(gstr1inv);
                    }
                    else
                    {
                        // A non-null empty item list adds no row, but the entry is still counted
                        // below.
                        foreach (var item in ctin.itms)
                        {
                            Gstr1.B2CSAInv gstr1new = new Gstr1.B2CSAInv();


                            gstr1new.ActionFlag = ctin?.flag ?? "";
                            gstr1new.CheckSum = ctin?.chksum ?? "";

                            gstr1new.SupplyType = ctin?.sply_ty ?? "";
                            gstr1new.OriginalMonth = ctin?.omon ?? "";
                            gstr1new.EcomType = ctin?.typ ?? "";
                            gstr1new.EcomCTIN = ctin?.etin ?? "";
                            gstr1new.POS = ctin?.pos ?? "";
                            gstr1new.DifferentialPercent = ctin?.diff_percent ?? 0;


                            // Item values are read straight from the item, with no nested detail
                            // object. A null item gives zeros.
                            gstr1new.TaxableValue = item?.txval ?? 0;
                            gstr1new.Rate = item?.rt ?? 0;
                            gstr1new.IGSTAmt = item?.iamt ?? 0;
                            gstr1new.CGSTAmt = item?.camt ?? 0;
                            gstr1new.SGSTAmt = item?.samt ?? 0;
                            gstr1new.InvCessAmt = item?.csamt ?? 0;
                            lstInvs.Add(gstr1new);
                        }
                    }
                    cnt++;
                }
            }

            gstr1.B2CSA = lstInvs;
            return cnt;
        }

        /// <summary>
        /// Builds the nil rows from one nil section that holds its own flag and checksum plus a
        /// list of inv entries. Each inv entry gives exactly one row.
        /// </summary>
        public static int ExtractNilFromJSon(Gstr1AJson jGSTR1A, Gstr1 gstr1A)
        {
            int cnt = 0;
            ObservableCollection<Gstr1.NilSupply> lstInvs = new ObservableCollection<Gstr1.NilSupply>();
            // Only the section is checked for null. If nil exists, nil.inv is enumerated directly,
            // so a null inv list throws. An empty list leaves Nil empty and returns 0.
            if (jGSTR1A.nil != null)
            {
                foreach (var ctin in jGSTR1A.nil.inv)
                {
                    Gstr1.NilSupply gstr1 = new Gstr1.NilSupply();
                    // Flag and checksum belong to the section, not to each entry, so every nil row
                    // carries the same two values.
                    gstr1.ActionFlag = jGSTR1A.nil?.flag ?? "";
                    gstr1.CheckSum = jGSTR1A.nil?.chksum ?? "";

                    // The three amounts and the supply type come from the entry. An absent value
                    // becomes 0 or an empty string.
                    gstr1.NilRatedOutSuppAmount = ctin?.nil_amt ?? 0;
                    gstr1.ExemptedOutSuppAmount = ctin?.expt_amt ?? 0;
                    gstr1.NonGstOutSuppAmount = ctin?.ngsup_amt ?? 0;
                    gstr1.SupplyType = ctin?.sply_ty ?? "";
                    lstInvs.Add(gstr1);
                    cnt++;
                }
            }

            gstr1A.Nil = lstInvs;
            // The loop above adds one to cnt per entry, so this method returns the number of
            // rows it stores.
            return cnt;
        }

        /// <summary>
        /// Builds the export rows from groups, each carrying exp_typ, and their invoices. An
        /// invoice with null itms gives one header-only row; otherwise each item gives a row. Item
        /// tax values are read directly from the item, with no itm_det layer, so every item adds a
        /// row. Rows also carry the invoice source type, IRN and IRN generation date. The count is
        /// per invoice.
        /// </summary>
        public static int ExtractExpFromJSon(Gstr1AJson jGSTR1A, Gstr1 gstr1A)
        {
            int cnt = 0;
            ObservableCollection<Gstr1.ExportInv> lstInvs = new ObservableCollection<Gstr1.ExportInv>();
            // A missing exp list compares as false, so Export is set to an empty collection.
            if (jGSTR1A.exp?.Count > 0)
            {

                foreach (var ctin in jGSTR1A.exp)
                {
                    // ctin.inv is enumerated directly, so a group whose inv is null throws
                    // NullReferenceException.
                    foreach (var gstr1Inv in ctin.inv)
                    {
                        if (gstr1Inv.itms == null) // Empty Items so process the invocie only
                        {
                            Gstr1.ExportInv gstr1 = new Gstr1.ExportInv();

                            // exp_typ comes from the group, so all invoices in a group share the
                            // same ExportType.
                            gstr1.ExportType = ctin?.exp_typ ?? "";
                            gstr1.ActionFlag = gstr1Inv?.flag ?? "";
                            gstr1.CheckSum = gstr1Inv?.chksum ?? "";
                            gstr1.InvoiceNo = gstr1Inv?.inum ?? "";
                            if (gstr1Inv.idt != null && gstr1Inv.idt!= default(DateTime))
                            {
                                gstr1.InvoiceDate = gstr1Inv.idt;
                            }


                            gstr1.InvoiceValue = gstr1Inv?.val ?? 0;
                            gstr1.ShippingBillPortCode = gstr1Inv?.sbpcode ?? "";
                            gstr1.ShippingBillNo = gstr1Inv?.sbnum ?? "";
                            gstr1.DifferentialPercent = gstr1Inv?.diff_percent ?? 0;



                            gstr1.InvoiceSourceType = gstr1Inv?.srctyp ?? "";
                            gstr1.IRN = gstr1Inv?.irn ?? "";
                            // IrnGenDate is copied only when it differs from default(DateTime),
                            // the same rule used for the invoice date.
                            if (gstr1Inv.irngendate != null && gstr1Inv.irngendate!=default(DateTime))

                            {
                                gstr1.IrnGenDate = gstr1Inv.irngendate;
                            }

                            lstInvs.Add(gstr1);
                        }
                        else
                        {
                            // Each item row repeats the group's export type and the invoice's
                            // shipping bill and IRN fields.
                            foreach (var gstr1Itm in gstr1Inv.itms)
                            {
                                Gstr1.ExportInv gstr1 = new Gstr1.ExportInv();

                                gstr1.ExportType = ctin?.exp_typ ?? "";
                                gstr1.ActionFlag = gstr1Inv?.flag ?? "";
                                gstr1.CheckSum = gstr1Inv?.chksum ?? "";
                                gstr1.InvoiceNo = gstr1Inv?.inum ?? "";
                                if (gstr1Inv.idt != null && gstr1Inv.idt!=default(DateTime))
                                {
                                    gstr1.InvoiceDate = gstr1Inv.idt;
                                }


                                gstr1.InvoiceValue = gstr1Inv?.val ?? 0;
                                gstr1.ShippingBillPortCode = gstr1Inv?.sbpcode ?? "";
                                gstr1.ShippingBillNo = gstr1Inv?.sbnum ?? "";
                                gstr1.DifferentialPercent = gstr1Inv?.diff_percent ?? 0;


                                // Only taxable value, rate, IGST and cess are copied per item. A
                                // null item gives zeros rather than throwing.
                                gstr1.TaxableValue = gstr1Itm?.txval ?? 0;
                                gstr1.Rate = gstr1Itm?.rt ?? 0;
                                gstr1.IGSTAmt = gstr1Itm?.iamt ?? 0;
                                gstr1.InvCessAmt = gstr1Itm?.csamt ?? 0;

                                gstr1.InvoiceSourceType = gstr1Inv?.srctyp ?? "";
                                gstr1.IRN = gstr1Inv?.irn ?? "";
                                if (gstr1Inv.irngendate != null && gstr1Inv.irngendate!=default(DateTime))
                                {
                                    gstr1.IrnGenDate = gstr1Inv.irngendate;
                                }
                                lstInvs.Add(gstr1);
                            }
                        }
                        // Counted per invoice after either branch, so three items of one export
                        // invoice add three rows but 1 to the count.
                        cnt++;
                    }
                }
            }

            // Export is replaced outright, so earlier export rows are not kept.
            gstr1A.Export = lstInvs;
            return cnt;
        }

        /// <summary>
        /// Builds the export amendment rows with the same flattening as the export method. Each row
        /// also carries the original invoice number and date, and no IRN or source-type fields are
        /// copied. Every item adds a row, item values are read directly from the item, and the
        /// count is per invoice.
        /// </summary>
        public static int ExtractExpaFromJSon(Gstr1AJson jGSTR1A, Gstr1 gstr1A)
        {
            int cnt = 0;
            ObservableCollection<Gstr1.ExportInvAmedment> lstInvs = new ObservableCollection<Gstr1.ExportInvAmedment>();
            // An absent or empty expa list leaves ExportAmedment empty and returns 0.
            if (jGSTR1A.expa?.Count > 0)
            {

                foreach (var ctin in jGSTR1A.expa)
                {
                    foreach (var gstr1Inv in ctin.inv)
                    {
                        if (gstr1Inv.itms == null) // Empty Items so process the invocie only
                        {
                            Gstr1.ExportInvAmedment gstr1 = new Gstr1.ExportInvAmedment();

                            gstr1.ExportType = ctin?.exp_typ ?? "";
                            gstr1.ActionFlag = gstr1Inv?.flag ?? "";
                            gstr1.CheckSum = gstr1Inv?.chksum ?? "";
                            gstr1.OriginalInvoiceNo = gstr1Inv?.oinum ?? "";
                            // The original date is copied only when it differs from
                            // default(DateTime). Otherwise the row keeps its initial value.
                            if (gstr1Inv.oidt != null && gstr1Inv.oidt != default(DateTime))
                            {
                                gstr1.OriginalInvoiceDate = gstr1Inv.oidt;
                            }

                            gstr1.InvoiceNo = gstr1Inv?.inum ?? "";
                            if (gstr1Inv.idt != null && gstr1Inv.idt!=default(DateTime))
                            { 
                                gstr1.InvoiceDate = gstr1Inv.idt;
                            }


                            gstr1.InvoiceValue = gstr1Inv?.val ?? 0;
                            gstr1.ShippingBillPortCode = gstr1Inv?.sbpcode ?? "";
                            gstr1.DifferentialPercent = gstr1Inv?.diff_percent ?? 0;
                            gstr1.ShippingBillNo = gstr1Inv?.sbnum ?? "";
                            lstInvs.Add(gstr1);
                        }
                        else
                        {
                            // Each item gives a row with the group's export type and all invoice
                            // and original-invoice fields repeated on it.
                            foreach (var gstr1Itm in gstr1Inv.itms)
                            {
                                Gstr1.ExportInvAmedment gstr1 = new Gstr1.ExportInvAmedment();

                                gstr1.ExportType = ctin?.exp_typ ?? "";
                                gstr1.ActionFlag = gstr1Inv?.flag ?? "";
                                gstr1.CheckSum = gstr1Inv?.chksum ?? "";
                                gstr1.OriginalInvoiceNo = gstr1Inv?.oinum ?? "";
                                if (gstr1Inv.oidt!=null && gstr1Inv.oidt != default(DateTime))
                                {
                                    gstr1.OriginalInvoiceDate = gstr1Inv.oidt;
                                }

                                gstr1.InvoiceNo = gstr1Inv?.inum ?? "";
                                if (gstr1Inv.idt != default(DateTime))
                                {
                                    gstr1.InvoiceDate = gstr1Inv.idt;
                                }


                                gstr1.InvoiceValue = gstr1Inv?.val ?? 0;
                                gstr1.ShippingBillPortCode = gstr1Inv?.sbpcode ?? "";
                                gstr1.ShippingBillNo = gstr1Inv?.sbnum ?? "";
                                gstr1.DifferentialPercent = gstr1Inv?.diff_percent ?? 0;


                                // Item tax values come straight from the item. A null item yields
                                // zeros.
                                gstr1.TaxableValue = gstr1Itm?.txval ?? 0;
                                gstr1.Rate = gstr1Itm?.rt ?? 0;
                                gstr1.IGSTAmt = gstr1Itm?.iamt ?? 0;
                                gstr1.InvCessAmt = gstr1Itm?.csamt ?? 0;

                                lstInvs.Add(gstr1);
                            }
                        }
                        // The count goes up once per invoice, whatever the number of item rows it
                        // produced.
                        cnt++;
                    }
                }
            }

            gstr1A.ExportAmedment = lstInvs;
            return cnt;
        }

        /// <summary>
        /// Builds the AT (TaxLiability) rows from entries holding POS, supply type and an item
        /// list. An entry with null itms gives one header-only row; otherwise each item gives a row
        /// with rate, advance received amount, the three tax amounts and cess. The count is per
        /// entry. Example: one entry with two rate items gives two rows and returns 1.
        /// </summary>
        public static int ExtractATFromJSon(Gstr1AJson jGSTR1A, Gstr1 gstr1A)
        {
            int cnt = 0;
            ObservableCollection<Gstr1.TaxLiability> lstInvs = new ObservableCollection<Gstr1.TaxLiability>();
            // A missing at list compares as false, so TaxLiabilities is set to an empty
            // collection.
            if (jGSTR1A.at?.Count > 0)
            {

                foreach (var at in jGSTR1A.at)
                {
                    // at.itms is read directly, so a null entry in the list throws here. The
                    // null-conditionals inside the branches never see a null entry.
                    if (at.itms == null)
                    {
                        Gstr1.TaxLiability gstr1 = new Gstr1.TaxLiability();

                        gstr1.ActionFlag = at?.flag ?? "";
                        gstr1.CheckSum = at?.chksum ?? "";

                        gstr1.POS = at?.pos ?? "";
                        gstr1.SupplyType = at?.sply_ty ?? "";
                        gstr1.DifferentialPercent = at?.diff_percent ?? 0;
                        lstInvs.Add(gstr1);
                    }
                    else
                    {
                        foreach (var atitms in at.itms)
                        {
                            Gstr1.TaxLiability gstr1 = new Gstr1.TaxLiability();

                            gstr1.ActionFlag = at?.flag ?? "";
                            gstr1.CheckSum = at?.chksum ?? "";

                            gstr1.POS = at?.pos ?? "";
                            gstr1.SupplyType = at?.sply_ty ?? "";
                            gstr1.DifferentialPercent = at?.diff_percent ?? 0;


                            gstr1.Rate = atitms?.rt ?? 0;
                            // Here the item's ad_amt maps to AdvanceReceivedAmt. The TXPD method
                            // maps the same JSON field to AdvanceAdjustedAmount instead.
                            gstr1.AdvanceReceivedAmt = atitms?.ad_amt ?? 0;
                            gstr1.IGSTAmt = atitms?.iamt ?? 0;
                            gstr1.CGSTAmt = atitms?.camt ?? 0;
                            gstr1.SGSTAmt = atitms?.samt ?? 0;
                            gstr1.InvCessAmt = atitms?.csamt ?? 0;
                            lstInvs.Add(gstr1);
                        }
                    }
                    // The count is once per entry, so the return value can be smaller than the
                    // number of rows added.
                    cnt++;
                }
            }

            gstr1A.TaxLiabilities = lstInvs;
            return cnt;
        }

        /// <summary>
        /// Builds the ATA rows in the same way as AT, with the original month added from omon on
        /// every row, header-only ones included. The rows go to TaxLiabilitiesAmedment, and the
        /// count is per entry.
        /// </summary>
        public static int ExtractATAFromJSon(Gstr1AJson jGSTR1A, Gstr1 gstr1A)
        {
            int cnt = 0;
            ObservableCollection<Gstr1.TaxLiabilityAmedment> lstInvs = new ObservableCollection<Gstr1.TaxLiabilityAmedment>();
            // An absent or empty ata list leaves TaxLiabilitiesAmedment empty and returns 0.
            if (jGSTR1A.ata?.Count > 0)
            {

                foreach (var at in jGSTR1A.ata)
                {
                    // A null itms list gives one row with only header fields. A non-null empty
                    // list gives no row but is still counted.
                    if (at.itms == null)
                    {
                        Gstr1.TaxLiabilityAmedment gstr1 = new Gstr1.TaxLiabilityAmedment();

                        gstr1.ActionFlag = at?.flag ?? "";
                        gstr1.CheckSum = at?.chksum ?? "";
                        gstr1.OriginalMonth = at?.omon ?? "";
                        gstr1.POS = at?.pos ?? "";
                        gstr1.SupplyType = at?.sply_ty ?? "";
                        gstr1.DifferentialPercent = at?.diff_percent ?? 0;
                        lstInvs.Add(gstr1);
                    }
                    else
                    {
                        foreach (var atitms in at.itms)
                        {
                            Gstr1.TaxLiabilityAmedment gstr1 = new Gstr1.TaxLiabilityAmedment();

                            gstr1.ActionFlag = at?.flag ?? "";
                            gstr1.CheckSum = at?.chksum ?? "";
                            gstr1.OriginalMonth = at?.omon ?? "";
                            gstr1.POS = at?.pos ?? "";
                            gstr1.SupplyType = at?.sply_ty ?? "";
                            gstr1.DifferentialPercent = at?.diff_percent ?? 0;


                            gstr1.Rate = atitms?.rt ?? 0;
                            // ad_amt becomes AdvanceReceivedAmt, as in AT. Absent amounts become
                            // 0.
                            gstr1.AdvanceReceivedAmt = atitms?.ad_amt ?? 0;
                            gstr1.IGSTAmt = atitms?.iamt ?? 0;
                            gstr1.CGSTAmt = atitms?.camt ?? 0;
                            gstr1.SGSTAmt = atitms?.samt ?? 0;
                            gstr1.InvCessAmt = atitms?.csamt ?? 0;
                            lstInvs.Add(gstr1);
                        }
                    }
                    cnt++;
                }
            }

            gstr1A.TaxLiabilitiesAmedment = lstInvs;
            return cnt;
        }

        /// <summary>
        /// Builds the TXPD (TaxPaid) rows with the same entry and item shape as AT. Each item's
        /// ad_amt goes to AdvanceAdjustedAmount, no cess amount is copied, and the rows go to the
        /// taxPaid property. Example: two entries, one with null itms and one with three items,
        /// give four rows and return 2.
        /// </summary>
        public static int ExtractTXPDFromJSon(Gstr1AJson jGSTR1A, Gstr1 gstr1A)
        {
            int cnt = 0;
            ObservableCollection<Gstr1.TaxPaid> lstInvs = new ObservableCollection<Gstr1.TaxPaid>();
            // A missing txpd list compares as false, so taxPaid is set to an empty collection and
            // 0 is returned.
            if (jGSTR1A.txpd?.Count > 0)
            {

                foreach (var txpd in jGSTR1A.txpd)
                {
                    // txpd.itms is read directly, so a null entry in the list throws
                    // NullReferenceException here.
                    if (txpd.itms == null)
                    {
                        Gstr1.TaxPaid gstr1 = new Gstr1.TaxPaid();

                        gstr1.ActionFlag = txpd?.flag ?? "";
                        gstr1.CheckSum = txpd?.chksum ?? "";

                        gstr1.POS = txpd?.pos ?? "";
                        gstr1.SupplyType = txpd?.sply_ty ?? "";
                        gstr1.DifferentialPercent = txpd?.diff_percent ?? 0;
                        lstInvs.Add(gstr1);
                    }
                    else
                    {
                        foreach (var txpditms in txpd.itms)
                        {
                            Gstr1.TaxPaid gstr1 = new Gstr1.TaxPaid();

                            gstr1.ActionFlag = txpd?.flag ?? "";
                            gstr1.CheckSum = txpd?.chksum ?? "";

                            gstr1.POS = txpd?.pos ?? "";
                            gstr1.SupplyType = txpd?.sply_ty ?? "";
                            gstr1.DifferentialPercent = txpd?.diff_percent ?? 0;


                            // Rate, the adjusted advance and IGST, CGST and SGST come from each
                            // item, each falling back to 0 when absent.
                            gstr1.Rate = txpditms?.rt ?? 0;
                            gstr1.AdvanceAdjustedAmount = txpditms?.ad_amt ?? 0;
                            gstr1.IGSTAmt = txpditms?.iamt ?? 0;
                            gstr1.CGSTAmt = txpditms?.camt ?? 0;
                            gstr1.SGSTAmt = txpditms?.samt ?? 0;
                            lstInvs.Add(gstr1);
                        }
                    }
                    // The count is per entry, after either branch.
                    cnt++;
                }
            }

            gstr1A.taxPaid = lstInvs;
            return cnt;
        }
    }
}
