/*
 * Flattens the supplier e-commerce invoice sections of a deserialized JSON view (GSTR1A urp2b, and
 * the GSTR1 and GSTR1A ecoma b2ba and urp2ba lists) into row collections on an IMSSUPModel. Each
 * invoice with a null item list becomes one header-only row, and each invoice with an item list
 * becomes one row per item, with the invoice header fields repeated on every row. The GSTR1
 * methods build a new collection and assign it to the model at the end, replacing what was there.
 * The GSTR1A methods append to the model's existing collection. For a shared collection, the GSTR1
 * method must therefore run before its GSTR1A counterpart, or the GSTR1A rows are discarded.
 */
using System;
using EvviTo.API;
using EvviTo.JsonModels;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Security.Cryptography;
using System.Data.Entity.Validation;
using System.ComponentModel.DataAnnotations.Schema;
using System.Windows;
using System.ComponentModel.DataAnnotations;
using System.Security.Cryptography.X509Certificates;


namespace EvviTo.Core
{
    public static partial class IMSTool
    {
        /// <summary>
        /// GSTR1A URP2B
        /// </summary>
        public static int ExtractSupGstr1AEcomURP2BFromJson(IMSSupplierViewJson jIMS, IMSSUPModel Ims)
        {
            // Dates are parsed with the fixed pattern "dd-MM-yyyy", so "05-03-2024" becomes 5
            // March 2024. Any other shape, such as "2024-03-05", makes ParseExact throw a
            // FormatException. That exception leaves the method, and rows already appended to
            // Ims.SupEcomURP2B stay in place.
            int results = 0; CultureInfo provider = CultureInfo.CurrentCulture;

            // Create the collection only when it is missing, so rows already on the model are kept
            // and this method's rows are added after them.
            if (Ims.SupEcomURP2B == null)
            {
                Ims.SupEcomURP2B = new ObservableCollection<IMSSUPModel.SupEcomURP2BInv>();
            }

            if (jIMS.gstr1a != null)
            {
                if (jIMS.gstr1a.ecom != null)
                {
                    // A null or empty urp2b list adds no rows and returns 0. The outer checks mean
                    // a missing gstr1a or ecoma object is treated the same way.
                    if (jIMS.gstr1a.ecom?.urp2b?.Count > 0)
                    {
                        // Each group carries a recipient identifier (rtin) that is shared by all
                        // the invoices listed under it.
                        foreach (var b2ba in jIMS.gstr1a.ecom.urp2b)
                        {
                            // Each group's inv list and each invoice in it are dereferenced
                            // without a null check, so a null there throws a
                            // NullReferenceException.
                            foreach (var inv in b2ba.inv)
                            {
                                // Header-only row: item fields such as LineNo, TaxableValue and
                                // the tax amounts are left at the row type's defaults.
                                if (inv.itms == null)
                                {
                                    IMSSUPModel.SupEcomURP2BInv ImsInv = new IMSSUPModel.SupEcomURP2BInv();
                                    ImsInv.ActionFlag = inv?.flag ?? "";
                                    ImsInv.ImsAction = inv?.imsactn ?? "";
                                    // Null, empty, and the literal text "null" all skip parsing,
                                    // so InvoiceDate keeps the row type's default value instead of
                                    // failing.
                                    if (inv.idt != null && !string.IsNullOrEmpty(inv.idt) && inv.idt != "null")
                                    {
                                        ImsInv.InvoiceDate = DateTime.ParseExact(inv.idt, "dd-MM-yyyy", provider);
                                    }
                                    ImsInv.InvoiceNum = inv?.inum ?? "";
                                    ImsInv.InvoiceType = inv?.inv_typ ?? "";
                                    // A missing invoice value becomes 0, so a 0 here cannot be
                                    // told apart from an absent value.
                                    ImsInv.InvoiceValue = inv?.val ?? 0;
                                    // The FormType tag records which return a row came from. Rows
                                    // from different sources can end up in the same collection.
                                    ImsInv.FormType = "GSTR1A";
                                    ImsInv.POS = inv?.pos ?? "";
                                    // RTIN comes from the enclosing group, not the invoice, so all
                                    // rows of one group share it.
                                    ImsInv.RTIN = b2ba?.rtin ?? "";
                                    ImsInv.Checksum = inv?.chksum ?? "";
                                    ImsInv.SupplyType = inv?.sply_ty ?? "";
                                    ImsInv.Remark = inv?.remarks ?? "";
                                    Ims.SupEcomURP2B.Add(ImsInv);
                                }

                                //ItmsObj
                                if (inv.itms != null)
                                {
                                    foreach (var itms in inv.itms)
                                    {
                                        // Each item row repeats the full invoice header, so the
                                        // rows can be read on their own without a separate header
                                        // record.
                                        IMSSUPModel.SupEcomURP2BInv ImsInv = new IMSSUPModel.SupEcomURP2BInv();
                                        ImsInv.ActionFlag = inv?.flag ?? "";
                                        ImsInv.ImsAction = inv?.imsactn ?? "";
                                        if (inv.idt != null && !string.IsNullOrEmpty(inv.idt) && inv.idt != "null")
                                        {
                                            ImsInv.InvoiceDate = DateTime.ParseExact(inv.idt, "dd-MM-yyyy", provider);
                                        }
                                        ImsInv.InvoiceNum = inv?.inum ?? "";
                                        ImsInv.InvoiceType = inv?.inv_typ ?? "";
                                        ImsInv.InvoiceValue = inv?.val ?? 0;
                                        ImsInv.FormType = "GSTR1A";
                                        ImsInv.POS = inv?.pos ?? "";
                                        ImsInv.RTIN = b2ba?.rtin ?? "";
                                        ImsInv.Checksum = inv?.chksum ?? "";
                                        ImsInv.SupplyType = inv?.sply_ty ?? "";
                                        ImsInv.Remark = inv?.remarks ?? "";
                                        // A missing item number becomes LineNo 0. If itm_det is
                                        // null, every amount and the rate on that row become 0.
                                        ImsInv.LineNo = itms?.num ?? 0;
                                        ImsInv.TaxableValue = itms?.itm_det?.txval ?? 0;
                                        ImsInv.Rate = itms?.itm_det?.rt ?? 0;
                                        ImsInv.IGSTAmt = itms?.itm_det?.iamt ?? 0;
                                        ImsInv.CGSTAmt = itms?.itm_det?.camt ?? 0;
                                        ImsInv.SGSTAmt = itms?.itm_det?.samt ?? 0;
                                        ImsInv.InvCessAmt = itms?.itm_det?.csamt ?? 0;
                                        Ims.SupEcomURP2B.Add(ImsInv);
                                    }
                                }
                                // The count is of invoices, not rows. For example, one invoice
                                // with three items plus one invoice with a null item list adds
                                // four rows and returns 2.
                                results++;
                            }
                        }
                    }
                }
            }
            return results;
        }

        /// <summary>
        /// GSTR1 EcomaB2BA
        /// </summary>
        public static int ExtractSupGstr1EcomaB2BAFromJson(IMSSupplierViewJson jIMS, IMSSUPModel Ims)
        {
            // Uses the same parsing rules as the other methods: current culture and the fixed
            // "dd-MM-yyyy" pattern. A malformed date throws before the new collection is assigned,
            // so Ims.SupEcomaB2BA is then left unchanged.
            int results = 0; CultureInfo provider = CultureInfo.CurrentCulture;

            // Rows collect in a local list that replaces Ims.SupEcomaB2BA only after every invoice
            // has been read. Any rows previously on the model, including GSTR1A ones, are dropped.
            ObservableCollection<IMSSUPModel.SupEcomaB2BAInv> SupEcomaB2BA = new ObservableCollection<IMSSUPModel.SupEcomaB2BAInv>();

            if (jIMS.gstr1 != null)
            {
                if (jIMS.gstr1.ecoma != null)
                {
                    // A null or empty gstr1.ecoma.b2ba list still reaches the assignment below, so
                    // the model ends up with an empty collection and the method returns 0.
                    if (jIMS.gstr1.ecoma?.b2ba?.Count > 0)
                    {
                        // Each group supplies both rtin and stin, and both are copied onto every
                        // row built from its invoices.
                        foreach (var b2ba in jIMS.gstr1.ecoma.b2ba)
                        {
                            foreach (var inv in b2ba.inv)
                            {
                                // An invoice with no item list produces a single row carrying only
                                // the header and the original-invoice reference.
                                if (inv.itms == null)
                                {
                                    IMSSUPModel.SupEcomaB2BAInv ImsInv = new IMSSUPModel.SupEcomaB2BAInv();
                                    ImsInv.ActionFlag = inv?.flag ?? "";
                                    ImsInv.ImsAction = inv?.imsactn ?? "";
                                    if (inv.idt != null && !string.IsNullOrEmpty(inv.idt) && inv.idt != "null")
                                    {
                                        ImsInv.InvoiceDate = DateTime.ParseExact(inv.idt, "dd-MM-yyyy", provider);
                                    }
                                    ImsInv.InvoiceNum = inv?.inum ?? "";
                                    // The original invoice date follows the same rules as the
                                    // invoice date. It is skipped when null, empty or the text
                                    // "null", and it throws on any shape other than "dd-MM-yyyy".
                                    if (inv.oidt != null && !string.IsNullOrEmpty(inv.oidt) && inv.oidt != "null")
                                    {
                                        ImsInv.OriginalInvoiceDate = DateTime.ParseExact(inv.oidt, "dd-MM-yyyy", provider);
                                    }
                                    // The original invoice number defaults to an empty string when
                                    // absent, the same as the current invoice number.
                                    ImsInv.OriginalInvoiceNum = inv?.oinum ?? "";
                                    ImsInv.InvoiceType = inv?.inv_typ ?? "";
                                    ImsInv.InvoiceValue = inv?.val ?? 0;
                                    // Rows from this method are tagged "GSTR1", which separates
                                    // them from the GSTR1A rows that may later be appended to the
                                    // same collection.
                                    ImsInv.FormType = "GSTR1";
                                    ImsInv.POS = inv?.pos ?? "";
                                    ImsInv.RTIN = b2ba?.rtin ?? "";
                                    ImsInv.STIN = b2ba?.stin ?? "";
                                    ImsInv.Checksum = inv?.chksum ?? "";
                                    ImsInv.SupplyType = inv?.sply_ty ?? "";
                                    ImsInv.Remark = inv?.remarks ?? "";
                                    SupEcomaB2BA.Add(ImsInv);
                                }

                                //ItmsObj
                                if (inv.itms != null)
                                {
                                    // One row per item. An empty, non-null item list adds nothing
                                    // for this invoice but still increments the invoice count.
                                    foreach (var itms in inv.itms)
                                    {
                                        IMSSUPModel.SupEcomaB2BAInv ImsInv = new IMSSUPModel.SupEcomaB2BAInv();
                                        ImsInv.ActionFlag = inv?.flag ?? "";
                                        ImsInv.ImsAction = inv?.imsactn ?? "";
                                        if (inv.idt != null && !string.IsNullOrEmpty(inv.idt) && inv.idt != "null")
                                        {
                                            ImsInv.InvoiceDate = DateTime.ParseExact(inv.idt, "dd-MM-yyyy", provider);
                                        }
                                        ImsInv.InvoiceNum = inv?.inum ?? "";
                                        if (inv.oidt != null && !string.IsNullOrEmpty(inv.oidt) && inv.oidt != "null")
                                        {
                                            ImsInv.OriginalInvoiceDate = DateTime.ParseExact(inv.oidt, "dd-MM-yyyy", provider);
                                        }
                                        ImsInv.OriginalInvoiceNum = inv?.oinum ?? "";
                                        ImsInv.InvoiceType = inv?.inv_typ ?? "";
                                        ImsInv.InvoiceValue = inv?.val ?? 0;
                                        ImsInv.FormType = "GSTR1";
                                        ImsInv.POS = inv?.pos ?? "";
                                        ImsInv.RTIN = b2ba?.rtin ?? "";
                                        ImsInv.STIN = b2ba?.stin ?? "";
                                        ImsInv.Checksum = inv?.chksum ?? "";
                                        ImsInv.SupplyType = inv?.sply_ty ?? "";
                                        ImsInv.Remark = inv?.remarks ?? "";
                                        // Item values default to 0 one by one, so an item whose
                                        // itm_det is missing still yields a row with a line number
                                        // and zero amounts.
                                        ImsInv.LineNo = itms?.num ?? 0;
                                        ImsInv.TaxableValue = itms?.itm_det?.txval ?? 0;
                                        ImsInv.Rate = itms?.itm_det?.rt ?? 0;
                                        ImsInv.IGSTAmt = itms?.itm_det?.iamt ?? 0;
                                        ImsInv.CGSTAmt = itms?.itm_det?.camt ?? 0;
                                        ImsInv.SGSTAmt = itms?.itm_det?.samt ?? 0;
                                        ImsInv.InvCessAmt = itms?.itm_det?.csamt ?? 0;
                                        SupEcomaB2BA.Add(ImsInv);
                                    }
                                }
                                // Counts invoices read from this section, independent of how many
                                // rows each one produced.
                                results++;
                            }
                        }
                    }
                }
            }
            // The assignment happens last, after the loops. If an exception is thrown earlier, the
            // model keeps its previous collection instead of a half-built one.
            Ims.SupEcomaB2BA = SupEcomaB2BA;
            return results;
        }

        /// <summary>
        /// GSTR1A EcomaB2BA
        /// </summary>
        public static int ExtractSupGstr1AEcomaB2BAFromJson(IMSSupplierViewJson jIMS, IMSSUPModel Ims)
        {
            // Appends GSTR1A ecoma b2ba rows to the collection that the GSTR1 counterpart assigns.
            // Calling this first would have its rows replaced when the GSTR1 method runs.
            int results = 0; CultureInfo provider = CultureInfo.CurrentCulture;

            // Creating the collection only when it is missing keeps any GSTR1 rows already
            // present, so the GSTR1A rows follow them.
            if (Ims.SupEcomaB2BA == null)
            {
                Ims.SupEcomaB2BA = new ObservableCollection<IMSSUPModel.SupEcomaB2BAInv>();
            }

            //gstr1a.ecoma.b2ba
            if (jIMS.gstr1a != null)
            {
                if (jIMS.gstr1a.ecoma != null)
                {
                    // A null or empty list leaves the existing collection untouched and returns 0.
                    if (jIMS.gstr1a.ecoma?.b2ba?.Count > 0)
                    {
                        foreach (var b2ba in jIMS.gstr1a.ecoma.b2ba)
                        {
                            // Group and invoice entries are dereferenced directly, so a null inv
                            // list or null invoice throws a NullReferenceException.
                            foreach (var inv in b2ba.inv)
                            {
                                // A header-only row, mirroring the GSTR1 version except for the
                                // form tag.
                                if (inv.itms == null)
                                {
                                    IMSSUPModel.SupEcomaB2BAInv ImsInv = new IMSSUPModel.SupEcomaB2BAInv();
                                    ImsInv.ActionFlag = inv?.flag ?? "";
                                    ImsInv.ImsAction = inv?.imsactn ?? "";
                                    if (inv.idt != null && !string.IsNullOrEmpty(inv.idt) && inv.idt != "null")
                                    {
                                        ImsInv.InvoiceDate = DateTime.ParseExact(inv.idt, "dd-MM-yyyy", provider);
                                    }
                                    ImsInv.InvoiceNum = inv?.inum ?? "";
                                    // Original date handling matches the invoice date. Unparsable
                                    // text throws, and rows appended before the failure stay in
                                    // the collection.
                                    if (inv.oidt != null && !string.IsNullOrEmpty(inv.oidt) && inv.oidt != "null")
                                    {
                                        ImsInv.OriginalInvoiceDate = DateTime.ParseExact(inv.oidt, "dd-MM-yyyy", provider);
                                    }
                                    ImsInv.OriginalInvoiceNum = inv?.oinum ?? "";
                                    ImsInv.InvoiceType = inv?.inv_typ ?? "";
                                    ImsInv.InvoiceValue = inv?.val ?? 0;
                                    // The "GSTR1A" tag is what distinguishes these appended rows
                                    // from the GSTR1 rows in the same collection.
                                    ImsInv.FormType = "GSTR1A";
                                    ImsInv.POS = inv?.pos ?? "";
                                    // Both identifiers come from the enclosing group and are
                                    // repeated on each of its rows.
                                    ImsInv.RTIN = b2ba?.rtin ?? "";
                                    ImsInv.STIN = b2ba?.stin ?? "";
                                    ImsInv.Checksum = inv?.chksum ?? "";
                                    ImsInv.SupplyType = inv?.sply_ty ?? "";
                                    ImsInv.Remark = inv?.remarks ?? "";
                                    Ims.SupEcomaB2BA.Add(ImsInv);
                                }

                                //ItmsObj
                                if (inv.itms != null)
                                {
                                    // With items, each item becomes its own row carrying the full
                                    // header. An empty item list adds no rows.
                                    foreach (var itms in inv.itms)
                                    {
                                        IMSSUPModel.SupEcomaB2BAInv ImsInv = new IMSSUPModel.SupEcomaB2BAInv();
                                        ImsInv.ActionFlag = inv?.flag ?? "";
                                        ImsInv.ImsAction = inv?.imsactn ?? "";
                                        if (inv.idt != null && !string.IsNullOrEmpty(inv.idt) && inv.idt != "null")
                                        {
                                            ImsInv.InvoiceDate = DateTime.ParseExact(inv.idt, "dd-MM-yyyy", provider);
                                        }
                                        ImsInv.InvoiceNum = inv?.inum ?? "";
                                        if (inv.oidt != null && !string.IsNullOrEmpty(inv.oidt) && inv.oidt != "null")
                                        {
                                            ImsInv.OriginalInvoiceDate = DateTime.ParseExact(inv.oidt, "dd-MM-yyyy", provider);
                                        }
                                        ImsInv.OriginalInvoiceNum = inv?.oinum ?? "";
                                        ImsInv.InvoiceType = inv?.inv_typ ?? "";
                                        ImsInv.InvoiceValue = inv?.val ?? 0;
                                        ImsInv.FormType = "GSTR1A";
                                        ImsInv.POS = inv?.pos ?? "";
                                        ImsInv.RTIN = b2ba?.rtin ?? "";
                                        ImsInv.STIN = b2ba?.stin ?? "";
                                        ImsInv.Checksum = inv?.chksum ?? "";
                                        ImsInv.SupplyType = inv?.sply_ty ?? "";
                                        ImsInv.Remark = inv?.remarks ?? "";
                                        // Missing item fields fall back to 0 one by one, so a
                                        // partly filled item still produces a row.
                                        ImsInv.LineNo = itms?.num ?? 0;
                                        ImsInv.TaxableValue = itms?.itm_det?.txval ?? 0;
                                        ImsInv.Rate = itms?.itm_det?.rt ?? 0;
                                        ImsInv.IGSTAmt = itms?.itm_det?.iamt ?? 0;
                                        ImsInv.CGSTAmt = itms?.itm_det?.camt ?? 0;
                                        ImsInv.SGSTAmt = itms?.itm_det?.samt ?? 0;
                                        ImsInv.InvCessAmt = itms?.itm_det?.csamt ?? 0;
                                        Ims.SupEcomaB2BA.Add(ImsInv);
                                    }
                                }
                                // Returns the number of invoices seen, not the number of rows
                                // appended.
                                results++;
                            }
                        }
                    }
                }
            }
            return results;
        }

        /// <summary>
        /// GSTR1 URP2BA
        /// </summary>
        public static int ExtractSupGstr1EcomaURP2BAFromJson(IMSSupplierViewJson jIMS, IMSSUPModel Ims)
        {
            // Current culture with the fixed "dd-MM-yyyy" pattern. A malformed date throws before
            // the local collection is assigned, leaving Ims.SupEcomaURP2BA as it was.
            int results = 0; CultureInfo provider = CultureInfo.CurrentCulture;

            // Built locally and assigned at the end, so this call discards any rows already held
            // in Ims.SupEcomaURP2BA.
            ObservableCollection<IMSSUPModel.SupEcomaURP2BAInv> SupEcomaURP2BA = new ObservableCollection<IMSSUPModel.SupEcomaURP2BAInv>();

            if (jIMS.gstr1 != null)
            {
                if (jIMS.gstr1.ecoma != null)
                {
                    // An absent or empty urp2ba list still results in an empty collection being
                    // assigned and a return value of 0.
                    if (jIMS.gstr1.ecoma?.urp2ba?.Count > 0)
                    {
                        // These groups supply only rtin. Unlike the b2ba methods, STIN is never
                        // set on these rows and keeps the row type's default.
                        foreach (var b2ba in jIMS.gstr1.ecoma.urp2ba)
                        {
                            foreach (var inv in b2ba.inv)
                            {
                                // An invoice with no item list becomes a single header row with
                                // the original-invoice reference.
                                if (inv.itms == null)
                                {
                                    IMSSUPModel.SupEcomaURP2BAInv ImsInv = new IMSSUPModel.SupEcomaURP2BAInv();
                                    ImsInv.ActionFlag = inv?.flag ?? "";
                                    ImsInv.ImsAction = inv?.imsactn ?? "";
                                    if (inv.idt != null && !string.IsNullOrEmpty(inv.idt) && inv.idt != "null")
                                    {
                                        ImsInv.InvoiceDate = DateTime.ParseExact(inv.idt, "dd-MM-yyyy", provider);
                                    }
                                    ImsInv.InvoiceNum = inv?.inum ?? "";
                                    // The original invoice date is parsed under the same null,
                                    // empty and "null" rules as the invoice date.
                                    if (inv.oidt != null && !string.IsNullOrEmpty(inv.oidt) && inv.oidt != "null")
                                    {
                                        ImsInv.OriginalInvoiceDate = DateTime.ParseExact(inv.oidt, "dd-MM-yyyy", provider);
                                    }
                                    ImsInv.OriginalInvoiceNum = inv?.oinum ?? "";
                                    ImsInv.InvoiceType = inv?.inv_typ ?? "";
                                    ImsInv.InvoiceValue = inv?.val ?? 0;
                                    // Rows from this method are tagged "GSTR1".
                                    ImsInv.FormType = "GSTR1";
                                    ImsInv.POS = inv?.pos ?? "";
                                    ImsInv.RTIN = b2ba?.rtin ?? "";
                                    ImsInv.Checksum = inv?.chksum ?? "";
                                    ImsInv.SupplyType = inv?.sply_ty ?? "";
                                    ImsInv.Remark = inv?.remarks ?? "";
                                    SupEcomaURP2BA.Add(ImsInv);
                                }

                                //ItmsObj
                                if (inv.itms != null)
                                {
                                    // One row per item. An empty item list produces no row for
                                    // this invoice, although the invoice is still counted.
                                    foreach (var itms in inv.itms)
                                    {
                                        IMSSUPModel.SupEcomaURP2BAInv ImsInv = new IMSSUPModel.SupEcomaURP2BAInv();
                                        ImsInv.ActionFlag = inv?.flag ?? "";
                                        ImsInv.ImsAction = inv?.imsactn ?? "";
                                        if (inv.idt != null && !string.IsNullOrEmpty(inv.idt) && inv.idt != "null")
                                        {
                                            ImsInv.InvoiceDate = DateTime.ParseExact(inv.idt, "dd-MM-yyyy", provider);
                                        }
                                        ImsInv.InvoiceNum = inv?.inum ?? "";
                                        if (inv.oidt != null && !string.IsNullOrEmpty(inv.oidt) && inv.oidt != "null")
                                        {
                                            ImsInv.OriginalInvoiceDate = DateTime.ParseExact(inv.oidt, "dd-MM-yyyy", provider);
                                        }
                                        ImsInv.OriginalInvoiceNum = inv?.oinum ?? "";
                                        ImsInv.InvoiceType = inv?.inv_typ ?? "";
                                        ImsInv.InvoiceValue = inv?.val ?? 0;
                                        ImsInv.FormType = "GSTR1";
                                        ImsInv.POS = inv?.pos ?? "";
                                        ImsInv.RTIN = b2ba?.rtin ?? "";
                                        ImsInv.Checksum = inv?.chksum ?? "";
                                        ImsInv.SupplyType = inv?.sply_ty ?? "";
                                        ImsInv.Remark = inv?.remarks ?? "";
                                        // If itm_det is null, the rate and all tax and cess
                                        // amounts on the row are 0.
                                        ImsInv.LineNo = itms?.num ?? 0;
                                        ImsInv.TaxableValue = itms?.itm_det?.txval ?? 0;
                                        ImsInv.Rate = itms?.itm_det?.rt ?? 0;
                                        ImsInv.IGSTAmt = itms?.itm_det?.iamt ?? 0;
                                        ImsInv.CGSTAmt = itms?.itm_det?.camt ?? 0;
                                        ImsInv.SGSTAmt = itms?.itm_det?.samt ?? 0;
                                        ImsInv.InvCessAmt = itms?.itm_det?.csamt ?? 0;
                                        SupEcomaURP2BA.Add(ImsInv);
                                    }
                                }
                                // Counts invoices, so a single invoice split into several item
                                // rows still adds 1.
                                results++;
                            }
                        }
                    }
                }
            }
            // Assigning only after all invoices are read means a mid-loop exception never leaves a
            // partially filled replacement on the model.
            Ims.SupEcomaURP2BA = SupEcomaURP2BA;
            return results;
        }

        /// <summary>
        /// GSTR1A URP2BA
        /// </summary>
        public static int ExtractSupGstr1AEcomaURP2BAFromJson(IMSSupplierViewJson jIMS, IMSSUPModel Ims)
        {
            // Appends GSTR1A urp2ba rows to the collection that the GSTR1 URP2BA method assigns,
            // so it must run after that method to keep both sets of rows.
            int results = 0; CultureInfo provider = CultureInfo.CurrentCulture;

            // Creating the collection only when it is missing preserves earlier rows. This makes
            // the method additive, unlike its GSTR1 counterpart.
            if (Ims.SupEcomaURP2BA == null)
            {
                Ims.SupEcomaURP2BA = new ObservableCollection<IMSSUPModel.SupEcomaURP2BAInv>();
            }

            //gstr1a.ecoma.urp2ba
            if (jIMS.gstr1a != null)
            {
                if (jIMS.gstr1a.ecoma != null)
                {
                    // A null or empty list adds nothing and returns 0, leaving the collection as
                    // it was.
                    if (jIMS.gstr1a.ecoma?.urp2ba?.Count > 0)
                    {
                        foreach (var b2ba in jIMS.gstr1a.ecoma.urp2ba)
                        {
                            // A null inv list or null invoice throws. Rows appended before that
                            // point remain in the collection.
                            foreach (var inv in b2ba.inv)
                            {
                                // A header-only row: no item values are set, and STIN is never
                                // assigned in this section.
                                if (inv.itms == null)
                                {
                                    IMSSUPModel.SupEcomaURP2BAInv ImsInv = new IMSSUPModel.SupEcomaURP2BAInv();
                                    ImsInv.ActionFlag = inv?.flag ?? "";
                                    ImsInv.ImsAction = inv?.imsactn ?? "";
                                    if (inv.idt != null && !string.IsNullOrEmpty(inv.idt) && inv.idt != "null")
                                    {
                                        ImsInv.InvoiceDate = DateTime.ParseExact(inv.idt, "dd-MM-yyyy", provider);
                                    }
                                    ImsInv.InvoiceNum = inv?.inum ?? "";
                                    // A malformed original date throws FormatException and ends
                                    // the method partway through the appends.
                                    if (inv.oidt != null && !string.IsNullOrEmpty(inv.oidt) && inv.oidt != "null")
                                    {
                                        ImsInv.OriginalInvoiceDate = DateTime.ParseExact(inv.oidt, "dd-MM-yyyy", provider);
                                    }
                                    ImsInv.OriginalInvoiceNum = inv?.oinum ?? "";
                                    ImsInv.InvoiceType = inv?.inv_typ ?? "";
                                    ImsInv.InvoiceValue = inv?.val ?? 0;
                                    // The "GSTR1A" tag separates these rows from the GSTR1 rows
                                    // already in the collection.
                                    ImsInv.FormType = "GSTR1A";
                                    ImsInv.POS = inv?.pos ?? "";
                                    ImsInv.RTIN = b2ba?.rtin ?? "";
                                    ImsInv.Checksum = inv?.chksum ?? "";
                                    ImsInv.SupplyType = inv?.sply_ty ?? "";
                                    ImsInv.Remark = inv?.remarks ?? "";
                                    Ims.SupEcomaURP2BA.Add(ImsInv);
                                }

                                //ItmsObj
                                if (inv.itms != null)
                                {
                                    // With items, one row per item carrying the full header. An
                                    // empty item list adds nothing.
                                    foreach (var itms in inv.itms)
                                    {
                                        IMSSUPModel.SupEcomaURP2BAInv ImsInv = new IMSSUPModel.SupEcomaURP2BAInv();
                                        ImsInv.ActionFlag = inv?.flag ?? "";
                                        ImsInv.ImsAction = inv?.imsactn ?? "";
                                        if (inv.idt != null && !string.IsNullOrEmpty(inv.idt) && inv.idt != "null")
                                        {
                                            ImsInv.InvoiceDate = DateTime.ParseExact(inv.idt, "dd-MM-yyyy", provider);
                                        }
                                        ImsInv.InvoiceNum = inv?.inum ?? "";
                                        if (inv.oidt != null && !string.IsNullOrEmpty(inv.oidt) && inv.oidt != "null")
                                        {
                                            ImsInv.OriginalInvoiceDate = DateTime.ParseExact(inv.oidt, "dd-MM-yyyy", provider);
                                        }
                                        ImsInv.OriginalInvoiceNum = inv?.oinum ?? "";
                                        ImsInv.InvoiceType = inv?.inv_typ ?? "";
                                        ImsInv.InvoiceValue = inv?.val ?? 0;
                                        ImsInv.FormType = "GSTR1A";
                                        ImsInv.POS = inv?.pos ?? "";
                                        ImsInv.RTIN = b2ba?.rtin ?? "";
                                        ImsInv.Checksum = inv?.chksum ?? "";
                                        ImsInv.SupplyType = inv?.sply_ty ?? "";
                                        ImsInv.Remark = inv?.remarks ?? "";
                                        // Missing item number or item details default to 0 one by
                                        // one.
                                        ImsInv.LineNo = itms?.num ?? 0;
                                        ImsInv.TaxableValue = itms?.itm_det?.txval ?? 0;
                                        ImsInv.Rate = itms?.itm_det?.rt ?? 0;
                                        ImsInv.IGSTAmt = itms?.itm_det?.iamt ?? 0;
                                        ImsInv.CGSTAmt = itms?.itm_det?.camt ?? 0;
                                        ImsInv.SGSTAmt = itms?.itm_det?.samt ?? 0;
                                        ImsInv.InvCessAmt = itms?.itm_det?.csamt ?? 0;
                                        Ims.SupEcomaURP2BA.Add(ImsInv);
                                    }
                                }
                                // Counts invoices from this section, not rows appended.
                                results++;
                            }
                        }
                    }
                }
            }

            // The return value covers only this section's invoices. Rows from earlier calls are
            // already in the collection and are not counted here.
            return results;
        }
    }
}
