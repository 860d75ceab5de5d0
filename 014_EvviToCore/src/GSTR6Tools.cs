/*
 * Converts the GSTR6 model's B2B invoice, amended B2B invoice and credit/debit note rows into the
 * nested lists of the Gstr6Json object, with one method per section. Each method reads a flat list
 * of line rows and drops rows whose ctlUploadFlag is "U". It groups the remaining rows by CTIN,
 * then within each CTIN by the distinct combination of header fields, and collects the matching
 * rows as items ordered by LineNo. The three methods share no state and can be called in any
 * order; each writes only its own list on jGSTR6 and returns 0.
 */
namespace EvviTo.Core
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using EvviTo.API;
    using EvviTo.JsonModels;

    public static partial class GSTR6Tools
    {

        public static int AssignB2BtoJson(Gstr6 gstr6,Gstr6Json jGSTR6)
        {
            // Nothing below changes this value, so every path returns 0.
            int RetVal = 0;

            // The null-conditional Count makes a null list compare as false, so a missing list
            // skips the whole section just as an empty one does.
            if (gstr6.B2BInvs?.Count > 0)
            {
                jGSTR6.b2b = new List<Gstr6Json.B2b>();

                // Distinct runs on the raw CTIN values before trimming, so values that differ only
                // before trimming form separate groups. All null CTINs form one group of their
                // own.
                foreach (var b2bCTin in gstr6.B2BInvs.Where(x => x.ctlUploadFlag != "U").Select(x => x.CTIN).Distinct())
                {
                    Gstr6Json.B2b b2b = new Gstr6Json.B2b();

                    // A null CTIN stays null instead of being passed to ToString; any other value
                    // is written trimmed.
                    if (b2bCTin == null)
                        b2b.ctin = b2bCTin;
                    else b2b.ctin = b2bCTin?.ToString().Trim();

                    b2b.inv = new List<Gstr6Json.B2b.Inv>();

                    // The anonymous-type projection compares by value on every listed field. All
                    // line rows sharing these header fields collapse into one invoice, while rows
                    // with the same invoice number that differ in any field, such as Checksum or
                    // InvoiceValue, become separate invoices. Null dates sort before dated
                    // invoices.
                    foreach (var b2bInv in gstr6.B2BInvs.Where(x => x.ctlUploadFlag != "U" && x.CTIN == b2bCTin)
                                                   .Select(x => new { x.InvoiceDate, x.InvoiceNum, x.InvoiceValue, x.ctlUploadFlag, x.ActionFlag, x.Checksum, x.POS })
                                                   .Distinct().OrderBy(x => x.InvoiceDate).ThenBy(x => x.InvoiceNum))
                    {
                        Gstr6Json.B2b.Inv inv = new Gstr6Json.B2b.Inv();

                        inv.chksum = b2bInv.Checksum;
                        inv.flag = b2bInv.ActionFlag;
                        // With no InvoiceDate, idt keeps its default value rather than throwing on
                        // .Value.
                        if (b2bInv.InvoiceDate != null)
                            inv.idt = b2bInv.InvoiceDate.Value;
                        inv.inum = b2bInv.InvoiceNum;
                        // A missing value becomes 0; the nullable amount is converted to double
                        // for the JSON model.
                        inv.val = (double)(b2bInv?.InvoiceValue ?? 0);
                        inv.pos = b2bInv.POS;
                        inv.itms = new List<Gstr6Json.B2b.Inv.Itm>();

                        // Nullable == is lifted, so header fields that are null on both sides
                        // still match and those rows are not lost. OrderBy is stable: items are
                        // numbered by LineNo, and equal LineNo values keep their source order.
                        foreach (var b2bDet in gstr6.B2BInvs.Where(x => x.ctlUploadFlag != "U" && x.CTIN == b2bCTin &&
                                                                      x.InvoiceNum == b2bInv.InvoiceNum &&
                                                                      x.InvoiceDate == b2bInv.InvoiceDate &&
                                                                      x.POS == b2bInv.POS &&
                                                                      x.InvoiceValue == b2bInv.InvoiceValue &&
                                                                      x.ActionFlag == b2bInv.ActionFlag &&
                                                                      x.Checksum == b2bInv.Checksum).OrderBy(x => x.LineNo))
                        {
                            Gstr6Json.B2b.Inv.Itm itm = new Gstr6Json.B2b.Inv.Itm();

                            // A null LineNo is written as item number 0.
                            itm.num = b2bDet?.LineNo ?? 0;
                            itm.itm_det = new Gstr6Json.B2b.Inv.Itm.ItmDet();
                            Gstr6Json.B2b.Inv.Itm.ItmDet itm_det = new Gstr6Json.B2b.Inv.Itm.ItmDet();
                            // Each tax amount, the rate and the taxable value fall back to 0 when
                            // null, so every item carries all six figures.
                            itm_det.csamt = (double)(b2bDet?.InvCessAmt ?? 0);
                            itm_det.iamt = (double)(b2bDet?.IGSTAmt ?? 0);
                            itm_det.camt = (double)(b2bDet?.CGSTAmt ?? 0);
                            itm_det.samt = (double)(b2bDet?.SGSTAmt ?? 0);
                            itm_det.rt = (double)(b2bDet?.Rate ?? 0);
                            itm_det.txval = (double)(b2bDet?.TaxableValue ?? 0);
                            itm.itm_det = itm_det;

                            inv.itms.Add(itm);
                        }
                        b2b.inv.Add(inv);
                    }
                    jGSTR6.b2b.Add(b2b);
                }

            }

            return RetVal;
        }

        /// <summary>
        /// Builds jGSTR6.b2ba from gstr6.B2BAInvs with the same filter, grouping and item layout as
        /// AssignB2BtoJson. It adds the original invoice number, original date and original
        /// supplier GSTIN to both the invoice key and the output.
        /// </summary>
        public static int AssignB2BAtoJson(Gstr6 gstr6, Gstr6Json jGSTR6)
        {
            int RetVal = 0;

            if (gstr6.B2BAInvs?.Count > 0)
            {
                jGSTR6.b2ba = new List<Gstr6Json.B2ba>();

                foreach (var b2baCTin in gstr6.B2BAInvs.Where(x => x.ctlUploadFlag != "U").Select(x => x.CTIN).Distinct())
                {
                    Gstr6Json.B2ba b2ba = new Gstr6Json.B2ba();

                    if (b2baCTin == null)
                        b2ba.ctin = b2baCTin;
                    else b2ba.ctin = b2baCTin?.ToString().Trim();
                    b2ba.inv = new List<Gstr6Json.B2ba.Inv2>();

                    // OriginalInvoiceNum, OriginalInvoiceDate and OrgSupplierGSTIN are part of the
                    // key, so one amended invoice number tied to two different originals yields
                    // two Inv2 entries. Sorting still uses only the new InvoiceDate and
                    // InvoiceNum.
                    foreach (var b2baInv in gstr6.B2BAInvs.Where(x => x.ctlUploadFlag != "U" && x.CTIN == b2baCTin)
                                                   .Select(x => new { x.OriginalInvoiceNum,x.OriginalInvoiceDate, x.InvoiceDate, x.InvoiceNum, x.InvoiceValue, x.ctlUploadFlag, x.ActionFlag, x.Checksum, x.POS, x.OrgSupplierGSTIN })
                                                   .Distinct().OrderBy(x => x.InvoiceDate).ThenBy(x => x.InvoiceNum))
                    {
                        Gstr6Json.B2ba.Inv2 inv = new Gstr6Json.B2ba.Inv2();

                        inv.chksum = b2baInv.Checksum;
                        inv.flag = b2baInv.ActionFlag;
                        if (b2baInv.InvoiceDate != null)
                            inv.idt = b2baInv.InvoiceDate.Value;
                        inv.inum = b2baInv.InvoiceNum;
                        // A null original date leaves oidt at its default, as with idt.
                        if (b2baInv.OriginalInvoiceDate != null)
                            inv.oidt = b2baInv.OriginalInvoiceDate.Value;
                        inv.oinum = b2baInv.OriginalInvoiceNum;

                        inv.val = (double)(b2baInv?.InvoiceValue ?? 0);
                        inv.pos = b2baInv.POS;
                        // pos and ostin are copied as they are, null included; the credit/debit
                        // section instead substitutes an empty string for a null place of supply.
                        inv.ostin = b2baInv.OrgSupplierGSTIN;
                        inv.itms = new List<Gstr6Json.B2ba.Inv2.Itm3>();

                        // This match lists the same header fields as the Select projection
                        // above, ctlUploadFlag aside.
                        foreach (var b2baDet in gstr6.B2BAInvs.Where(x => x.ctlUploadFlag != "U" && x.CTIN == b2baCTin &&
                                                                  x.OriginalInvoiceNum == b2baInv.OriginalInvoiceNum &&
                                                                  x.OriginalInvoiceDate == b2baInv.OriginalInvoiceDate &&
                                                                  x.OrgSupplierGSTIN == b2baInv.OrgSupplierGSTIN &&
                                                                  x.InvoiceNum == b2baInv.InvoiceNum &&
                                                                  x.InvoiceDate == b2baInv.InvoiceDate &&
                                                                  x.POS == b2baInv.POS &&
                                                                  x.InvoiceValue == b2baInv.InvoiceValue &&
                                                                  x.ActionFlag == b2baInv.ActionFlag &&
                                                                  x.Checksum == b2baInv.Checksum).OrderBy(x => x.LineNo))
                        {
                            Gstr6Json.B2ba.Inv2.Itm3 itm = new Gstr6Json.B2ba.Inv2.Itm3();

                            // A null LineNo becomes item number 0, and the amounts below default
                            // to 0 exactly as in the B2B items.
                            itm.num = b2baDet?.LineNo ?? 0;
                            itm.itm_det = new Gstr6Json.B2ba.Inv2.Itm3.ItmDet3();
                            Gstr6Json.B2ba.Inv2.Itm3.ItmDet3 itm_det = new Gstr6Json.B2ba.Inv2.Itm3.ItmDet3();
                            itm_det.csamt = (double)(b2baDet?.InvCessAmt ?? 0);
                            itm_det.iamt = (double)(b2baDet?.IGSTAmt ?? 0);
                            itm_det.camt = (double)(b2baDet?.CGSTAmt ?? 0);
                            itm_det.samt = (double)(b2baDet?.SGSTAmt ?? 0);
                            itm_det.rt = (double)(b2baDet?.Rate ?? 0);
                            itm_det.txval = (double)(b2baDet?.TaxableValue ?? 0);
                            itm.itm_det = itm_det;

                            inv.itms.Add(itm);
                        }
                        b2ba.inv.Add(inv);
                    }
                    jGSTR6.b2ba.Add(b2ba);
                }

            }

            return RetVal;
        }

        /// <summary>
        /// Builds jGSTR6.cdn from gstr6.CreditDebit. Notes are grouped per CTIN and ordered by
        /// NoteDate then NoteNum, and each note's matching rows become its items. A null or empty
        /// list leaves cdn untouched, as in the invoice methods.
        /// </summary>
        public static int AssignCDNtoJson(Gstr6 gstr6, Gstr6Json jGSTR6)
        {
            int RetVal = 0;

            if (gstr6.CreditDebit?.Count > 0)
            {
                jGSTR6.cdn = new List<Gstr6Json.Cdn>();

                foreach (var cdnCtin in gstr6.CreditDebit.Where(x => x.ctlUploadFlag != "U").Select(x => x.CTIN).Distinct())
                {
                    Gstr6Json.Cdn cdn = new Gstr6Json.Cdn();

                    if (cdnCtin == null)
                        cdn.ctin = cdnCtin;
                    else cdn.ctin = cdnCtin?.ToString().Trim();
                    cdn.nt = new List<Gstr6Json.Cdn.Nt>();

                    // The key also holds InvoiceNum, InvoiceDate, Reason and PreGSTRegime, which
                    // are not written to the note. Two rows with the same note number but a
                    // different Reason therefore give two Nt entries with the same nt_num.
                    foreach (var cdnnt in gstr6.CreditDebit.Where(x => x.ctlUploadFlag != "U" && x.CTIN == cdnCtin)
                                                   .Select(x => new {x.ctlUploadFlag, x.Checksum,x.ActionFlag,x.NoteType,x.NoteNum,x.NoteDate,x.InvoiceNum,x.InvoiceDate,x.Reason,x.InvoiceValue,x.PreGSTRegime,x.PlaceOfSupply})
                                                   .Distinct().OrderBy(x => x.NoteDate).ThenBy(x => x.NoteNum))
                    {
                        Gstr6Json.Cdn.Nt nt = new Gstr6Json.Cdn.Nt();

                        nt.flag = cdnnt.ActionFlag;
                        nt.chksum = cdnnt.Checksum;
                        nt.ntty = cdnnt.NoteType;
                        if (cdnnt.NoteDate != null)
                            nt.nt_dt = cdnnt.NoteDate.Value;
                        nt.nt_num = cdnnt.NoteNum;
                        nt.val = (double)(cdnnt?.InvoiceValue ?? 0);
                        // Only the output gets the empty string; the item match below still
                        // compares the original PlaceOfSupply, so null-place rows are found by
                        // null.
                        nt.pos = cdnnt?.PlaceOfSupply ?? "";

                        nt.itms = new List<Gstr6Json.Cdn.Nt.Itm2>();

                        // This match lists the same fields as the key above, ctlUploadFlag aside.
                        foreach (var cdnDet in gstr6.CreditDebit.Where(x => x.ctlUploadFlag != "U" && x.CTIN == cdnCtin &&
                                                                            x.NoteType == cdnnt.NoteType &&
                                                                            x.InvoiceNum == cdnnt.InvoiceNum &&
                                                                            x.InvoiceDate == cdnnt.InvoiceDate &&
                                                                            x.Reason == cdnnt.Reason &&
                                                                            x.PreGSTRegime == cdnnt.PreGSTRegime &&
                                                                            x.NoteNum == cdnnt.NoteNum &&
                                                                            x.NoteDate == cdnnt.NoteDate &&
                                                                            x.PlaceOfSupply == cdnnt.PlaceOfSupply &&
                                                                            x.InvoiceValue == cdnnt.InvoiceValue &&
                                                                            x.ActionFlag == cdnnt.ActionFlag &&
                                                                            x.Checksum == cdnnt.Checksum).OrderBy(x => x.LineNo))
                        {
                            Gstr6Json.Cdn.Nt.Itm2 itm = new Gstr6Json.Cdn.Nt.Itm2();

                            itm.num = cdnDet?.LineNo ?? 0;
                            itm.itm_det = new Gstr6Json.Cdn.Nt.Itm2.ItmDet2();
                            Gstr6Json.Cdn.Nt.Itm2.ItmDet2 itm_det = new Gstr6Json.Cdn.Nt.Itm2.ItmDet2();
                            // Null figures become 0 here as well, so a note item always carries
                            // rate, taxable value and all four tax amounts.
                            itm_det.rt = (double)(cdnDet?.Rate ?? 0);
                            itm_det.txval = (double)(cdnDet?.TaxableValue ?? 0);
                            itm_det.camt = (double)(cdnDet?.CGSTAmt ?? 0);
                            itm_det.samt = (double)(cdnDet?.SGSTAmt ?? 0);
                            itm_det.iamt = (double)(cdnDet?.IGSTAmt ?? 0);
                            itm_det.csamt = (double)(cdnDet?.InvCessAmt ?? 0);
                            itm.itm_det = itm_det;


                            nt.itms.Add(itm);
                        }
                        // Notes are added in the NoteDate then NoteNum order in which the loop
                        // enumerates them.
                        cdn.nt.Add(nt);
                    }
                    jGSTR6.cdn.Add(cdn);
                }

            }

            // Always 0, as in the other two methods.
            return RetVal;
        }

    }
}
