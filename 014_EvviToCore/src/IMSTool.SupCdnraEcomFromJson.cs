/*
 * Turns the supplier view JSON into flat rows on an IMSSUPModel, one extractor per section:
 * amended credit/debit notes (CDNRA), e-commerce B2B invoices and e-commerce URP2B invoices. Each
 * note or invoice becomes one row per item, with the note or invoice header copied onto every row.
 * If the item list is null, it becomes a single header-only row instead. The GSTR1 extractors
 * build a new collection and assign it at the end, replacing whatever was there. The GSTR1A
 * extractors append to the existing collection, creating it if null, so a combined list needs the
 * GSTR1 call first and the GSTR1A call second. Every extractor returns the number of notes or
 * invoices it read, not the number of rows it added.
 */
using System;
using System.Collections.ObjectModel;
using EvviTo.JsonModels;

namespace EvviTo.Core
{
    public static partial class IMSTool
    {
        //CDNRA
        public static int ExtractSupGstr1CDNRAFromJson(IMSSupplierViewJson jIMS, IMSSUPModel Ims)
        {
            // Counts notes, not rows. It goes up once per entry of each rec.nt, after that entry's
            // rows are added, so a note with three items adds three rows but raises the count by
            // one. It stays 0 when gstr1 or its cdnra list is null or empty.
            int invCount = 0;
            // ParseExact below reads dates with the culture of the running thread rather than a
            // fixed culture.
            System.Globalization.CultureInfo dateFormat = System.Globalization.CultureInfo.CurrentCulture;
            #region CDNRA
            // Rows are gathered in a local collection and assigned to Ims.SupCDNRA only at the
            // end. Any rows already in that property are dropped, and an empty input still
            // replaces it with an empty collection. If a ParseExact call throws partway, the
            // assignment never runs and the property keeps its old value.
            ObservableCollection<IMSSUPModel.SupCDNRADetail> cDNRADetail = new ObservableCollection<IMSSUPModel.SupCDNRADetail>();
            if (jIMS.gstr1 != null)
            {
                // When cdnra is null, the null-conditional gives a null Count, and null > 0 is
                // false, so a missing list and an empty list both skip the loop.
                if (jIMS.gstr1.cdnra?.Count > 0)
                {
                    foreach (var rec in jIMS.gstr1.cdnra)
                    {
                        // rec.nt is enumerated without a null check, so every record needs a note
                        // list; a null list throws NullReferenceException.
                        foreach (var noteInv in rec.nt)
                        {
                            // A note with a null item list yields one header-only row with no line
                            // number or tax amounts set. A non-null but empty list takes the else
                            // branch and yields no rows, yet the note is still counted below.
                            if (noteInv.itms == null)
                            {
                                IMSSUPModel.SupCDNRADetail cDNRADetailNoItem = new IMSSUPModel.SupCDNRADetail();

                                cDNRADetailNoItem.Flag = (noteInv?.flag ?? "");
                                cDNRADetailNoItem.ImsAction = (noteInv?.imsactn ?? "");
                                // Parsing is skipped for null, empty or the literal text "null",
                                // and the date is then left unset. Any other value must be
                                // two-digit day, two-digit month and four-digit year joined by
                                // hyphens, or ParseExact throws FormatException and the whole
                                // extraction stops.
                                if (noteInv.idt != null && !string.IsNullOrEmpty(noteInv.idt) && noteInv.idt != "null")
                                {
                                    cDNRADetailNoItem.InvoiceDate = DateTime.ParseExact(noteInv.idt, "dd-MM-yyyy", dateFormat);
                                }
                                cDNRADetailNoItem.InvoiceNum = (noteInv?.inum ?? "");
                                cDNRADetailNoItem.InvoiceNum = (noteInv?.inum ?? "");
                                cDNRADetailNoItem.InvoiceType = (noteInv?.inv_typ ?? "");
                                cDNRADetailNoItem.NoteNum = (noteInv?.nt_num ?? "");
                                if (noteInv.nt_dt != null && !string.IsNullOrEmpty(noteInv.nt_dt) && noteInv.nt_dt != "null")
                                {
                                    cDNRADetailNoItem.NoteDate = DateTime.ParseExact(noteInv.nt_dt, "dd-MM-yyyy", dateFormat);
                                }
                                // The original note number and date identify the note that this
                                // amended entry refers back to, and they are copied as given.
                                cDNRADetailNoItem.OriginalNoteNum = (noteInv?.ont_num ?? "");
                                if (noteInv.ont_dt != null && !string.IsNullOrEmpty(noteInv.ont_dt) && noteInv.ont_dt != "null")
                                {
                                    cDNRADetailNoItem.OriginalNoteDate = DateTime.ParseExact(noteInv.ont_dt, "dd-MM-yyyy", dateFormat);
                                }
                                cDNRADetailNoItem.NoteType = (noteInv?.ntty ?? "");
                                // A missing value becomes 0 instead of leaving the field unset.
                                cDNRADetailNoItem.NoteValue = (noteInv?.val ?? 0);
                                cDNRADetailNoItem.PreGST = (noteInv?.p_gst ?? "");
                                cDNRADetailNoItem.DelinkFlag = (noteInv?.d_flag ?? "");
                                // The fixed form type lets these rows be told apart from the
                                // GSTR1A rows that the other CDNRA extractor appends to the same
                                // collection.
                                cDNRADetailNoItem.FormType = "GSTR1";
                                cDNRADetailNoItem.POS = (noteInv?.pos ?? "");
                                // The counterparty id comes from the enclosing record, so every
                                // note under one record carries the same CTIN.
                                cDNRADetailNoItem.CTIN = (rec?.ctin ?? "");
                                cDNRADetailNoItem.Checksum = (noteInv?.chksum ?? "");

                                cDNRADetailNoItem.OriginalPeriod = (noteInv?.opd ?? "");
                                cDNRADetailNoItem.CounterPartyFlag = (noteInv?.cflag ?? "");
                                cDNRADetailNoItem.ReverseCharge = (noteInv?.rchrg ?? "");
                                cDNRADetailNoItem.UploadedBy = (noteInv?.updby ?? "");
                                cDNRADetailNoItem.Remark = (noteInv?.remarks ?? "");
                                cDNRADetail.Add(cDNRADetailNoItem);
                            }
                            else
                            foreach (var item in noteInv.itms)
                            {
                                IMSSUPModel.SupCDNRADetail cDNRADetailItem = new IMSSUPModel.SupCDNRADetail();

                                cDNRADetailItem.Flag = (noteInv?.flag ?? "");
                                cDNRADetailItem.ImsAction = (noteInv?.imsactn ?? "");
                                if (noteInv.idt != null && !string.IsNullOrEmpty(noteInv.idt) && noteInv.idt != "null")
                                {
                                    cDNRADetailItem.InvoiceDate = DateTime.ParseExact(noteInv.idt, "dd-MM-yyyy", dateFormat);
                                }
                                cDNRADetailItem.InvoiceNum = (noteInv?.inum ?? "");
                                cDNRADetailItem.InvoiceType = (noteInv?.inv_typ ?? "");
                                cDNRADetailItem.NoteNum = (noteInv?.nt_num ?? "");
                                if (noteInv.nt_dt != null && !string.IsNullOrEmpty(noteInv.nt_dt) && noteInv.nt_dt != "null")
                                {
                                    cDNRADetailItem.NoteDate = DateTime.ParseExact(noteInv.nt_dt, "dd-MM-yyyy", dateFormat);
                                }
                                cDNRADetailItem.OriginalNoteNum = (noteInv?.ont_num ?? "");
                                if (noteInv.ont_dt != null && !string.IsNullOrEmpty(noteInv.ont_dt) && noteInv.ont_dt != "null")
                                {
                                    cDNRADetailItem.OriginalNoteDate = DateTime.ParseExact(noteInv.ont_dt, "dd-MM-yyyy", dateFormat);
                                }
                                cDNRADetailItem.NoteType = (noteInv?.ntty ?? "");
                                // The note value is copied onto every item row, so with two items
                                // both rows show the same NoteValue; per-note totals should take
                                // it once, not sum it over rows.
                                cDNRADetailItem.NoteValue = (noteInv?.val ?? 0);
                                cDNRADetailItem.PreGST = (noteInv?.p_gst ?? "");
                                cDNRADetailItem.DelinkFlag = (noteInv?.d_flag ?? "");
                                cDNRADetailItem.FormType = "GSTR1";
                                cDNRADetailItem.POS = (noteInv?.pos ?? "");
                                cDNRADetailItem.CTIN = (rec?.ctin ?? "");
                                cDNRADetailItem.Checksum = (noteInv?.chksum ?? "");

                                cDNRADetailItem.OriginalPeriod = (noteInv?.opd ?? "");
                                cDNRADetailItem.CounterPartyFlag = (noteInv?.cflag ?? "");
                                cDNRADetailItem.ReverseCharge = (noteInv?.rchrg ?? "");
                                cDNRADetailItem.UploadedBy = (noteInv?.updby ?? "");
                                // Every item-level read is null-conditional, so a null item or a
                                // null itm_det leaves the line number and all amounts at 0 instead
                                // of throwing.
                                cDNRADetailItem.LineNo = item?.num ?? 0;
                                cDNRADetailItem.TaxableValue = item?.itm_det?.txval ?? 0;
                                cDNRADetailItem.Rate = item?.itm_det?.rt ?? 0;
                                cDNRADetailItem.IGSTAmt = item?.itm_det?.iamt ?? 0;
                                cDNRADetailItem.CGSTAmt = item?.itm_det?.camt ?? 0;
                                cDNRADetailItem.SGSTAmt = item?.itm_det?.samt ?? 0;
                                cDNRADetailItem.InvCessAmt = item?.itm_det?.csamt ?? 0;
                                cDNRADetailItem.Remark = (noteInv?.remarks ?? "");
                                cDNRADetail.Add(cDNRADetailItem);
                            }
                            // Runs once per note in both branches, after that note's rows have
                            // been added.
                            invCount++;
                        }
                    }
                }
            }
            // Assigning here, after all loops, is what replaces the previous contents of
            // Ims.SupCDNRA.
            Ims.SupCDNRA = cDNRADetail;

            #endregion


            // The count excludes nothing: header-only notes and notes with an empty item list are
            // both included.
            return invCount;
        }

        //GSTR1A - CDNRA
        public static int ExtractSupGstr1ACDNRAFromJson(IMSSupplierViewJson jIMS, IMSSUPModel Ims)
        {
            // Counts GSTR1A notes only, once per entry of rec.nt, whatever number of rows each one
            // adds. Rows go into the existing Ims.SupCDNRA instead of a fresh collection, so
            // calling this after the GSTR1 extractor gives a combined list. Calling the GSTR1
            // extractor afterwards would replace the list and lose these rows.
            int invCount = 0;
            System.Globalization.CultureInfo dateFormat = System.Globalization.CultureInfo.CurrentCulture;
            #region CDNRA
            // The collection is created only when absent, so Add below always has a target; an
            // existing collection keeps its current rows.
            if (Ims.SupCDNRA == null)
            {
                Ims.SupCDNRA = new ObservableCollection<IMSSUPModel.SupCDNRADetail>();
            }
            // Rows are added straight to Ims.SupCDNRA as they are built, so if ParseExact throws
            // partway, rows added before the failure stay in the collection.
            if (jIMS.gstr1a != null)
            {
                if (jIMS.gstr1a.cdnra?.Count > 0)
                {
                    foreach (var rec in jIMS.gstr1a.cdnra)
                    {
                        // As in the GSTR1 extractor, rec.nt must not be null or the foreach
                        // throws.
                        foreach (var noteInv in rec.nt)
                        {
                            // A null item list gives one header-only row; an empty non-null list
                            // gives no rows but the note is still counted.
                            if (noteInv.itms == null)
                            {
                                IMSSUPModel.SupCDNRADetail cDNRADetailA = new IMSSUPModel.SupCDNRADetail();

                                cDNRADetailA.Flag = (noteInv?.flag ?? "");
                                cDNRADetailA.ImsAction = (noteInv?.imsactn ?? "");
                                // Null, empty and the literal "null" leave the date unset;
                                // anything else must match two-digit day, two-digit month and
                                // four-digit year with hyphens or ParseExact throws.
                                if (noteInv.idt != null && !string.IsNullOrEmpty(noteInv.idt) && noteInv.idt != "null")
                                {
                                    cDNRADetailA.InvoiceDate = DateTime.ParseExact(noteInv.idt, "dd-MM-yyyy", dateFormat);
                                }
                                cDNRADetailA.InvoiceNum = (noteInv?.inum ?? "");
                                cDNRADetailA.InvoiceNum = (noteInv?.inum ?? "");
                                cDNRADetailA.InvoiceType = (noteInv?.inv_typ ?? "");
                                cDNRADetailA.NoteNum = (noteInv?.nt_num ?? "");
                                if (noteInv.nt_dt != null && !string.IsNullOrEmpty(noteInv.nt_dt) && noteInv.nt_dt != "null")
                                {
                                    cDNRADetailA.NoteDate = DateTime.ParseExact(noteInv.nt_dt, "dd-MM-yyyy", dateFormat);
                                }
                                cDNRADetailA.OriginalNoteNum = (noteInv?.ont_num ?? "");
                                if (noteInv.ont_dt != null && !string.IsNullOrEmpty(noteInv.ont_dt) && noteInv.ont_dt != "null")
                                {
                                    cDNRADetailA.OriginalNoteDate = DateTime.ParseExact(noteInv.ont_dt, "dd-MM-yyyy", dateFormat);
                                }
                                cDNRADetailA.NoteType = (noteInv?.ntty ?? "");
                                cDNRADetailA.NoteValue = (noteInv?.val ?? 0);
                                cDNRADetailA.PreGST = (noteInv?.p_gst ?? "");
                                cDNRADetailA.DelinkFlag = (noteInv?.d_flag ?? "");
                                // This form type is what separates these rows from the GSTR1 rows
                                // already in the shared collection.
                                cDNRADetailA.FormType = "GSTR1A";
                                cDNRADetailA.POS = (noteInv?.pos ?? "");
                                cDNRADetailA.CTIN = (rec?.ctin ?? "");
                                cDNRADetailA.Checksum = (noteInv?.chksum ?? "");

                                cDNRADetailA.OriginalPeriod = (noteInv?.opd ?? "");
                                cDNRADetailA.CounterPartyFlag = (noteInv?.cflag ?? "");
                                cDNRADetailA.ReverseCharge = (noteInv?.rchrg ?? "");
                                cDNRADetailA.UploadedBy = (noteInv?.updby ?? "");
                                cDNRADetailA.Remark = (noteInv?.remarks ?? "");
                                Ims.SupCDNRA.Add(cDNRADetailA);
                            }
                            else
                            foreach (var item in noteInv.itms)
                            {
                                IMSSUPModel.SupCDNRADetail cDNRADetailA = new IMSSUPModel.SupCDNRADetail();

                                cDNRADetailA.Flag = (noteInv?.flag ?? "");
                                cDNRADetailA.ImsAction = (noteInv?.imsactn ?? "");
                                if (noteInv.idt != null && !string.IsNullOrEmpty(noteInv.idt) && noteInv.idt != "null")
                                {
                                    cDNRADetailA.InvoiceDate = DateTime.ParseExact(noteInv.idt, "dd-MM-yyyy", dateFormat);
                                }
                                cDNRADetailA.InvoiceNum = (noteInv?.inum ?? "");
                                cDNRADetailA.InvoiceType = (noteInv?.inv_typ ?? "");
                                cDNRADetailA.NoteNum = (noteInv?.nt_num ?? "");
                                if (noteInv.nt_dt != null && !string.IsNullOrEmpty(noteInv.nt_dt) && noteInv.nt_dt != "null")
                                {
                                    cDNRADetailA.NoteDate = DateTime.ParseExact(noteInv.nt_dt, "dd-MM-yyyy", dateFormat);
                                }
                                cDNRADetailA.OriginalNoteNum = (noteInv?.ont_num ?? "");
                                if (noteInv.ont_dt != null && !string.IsNullOrEmpty(noteInv.ont_dt) && noteInv.ont_dt != "null")
                                {
                                    cDNRADetailA.OriginalNoteDate = DateTime.ParseExact(noteInv.ont_dt, "dd-MM-yyyy", dateFormat);
                                }
                                cDNRADetailA.NoteType = (noteInv?.ntty ?? "");
                                cDNRADetailA.NoteValue = (noteInv?.val ?? 0);
                                cDNRADetailA.PreGST = (noteInv?.p_gst ?? "");
                                cDNRADetailA.DelinkFlag = (noteInv?.d_flag ?? "");
                                cDNRADetailA.FormType = "GSTR1A";
                                cDNRADetailA.POS = (noteInv?.pos ?? "");
                                cDNRADetailA.CTIN = (rec?.ctin ?? "");
                                cDNRADetailA.Checksum = (noteInv?.chksum ?? "");


                                cDNRADetailA.OriginalPeriod = (noteInv?.opd ?? "");
                                cDNRADetailA.CounterPartyFlag = (noteInv?.cflag ?? "");
                                cDNRADetailA.ReverseCharge = (noteInv?.rchrg ?? "");
                                cDNRADetailA.UploadedBy = (noteInv?.updby ?? "");
                                // A null item or null itm_det gives 0 for the line number and
                                // every amount below rather than throwing.
                                cDNRADetailA.LineNo = item?.num ?? 0;

                                cDNRADetailA.TaxableValue = item?.itm_det?.txval ?? 0;
                                cDNRADetailA.Rate = item?.itm_det?.rt ?? 0;
                                cDNRADetailA.IGSTAmt = item?.itm_det?.iamt ?? 0;
                                cDNRADetailA.CGSTAmt = item?.itm_det?.camt ?? 0;
                                cDNRADetailA.SGSTAmt = item?.itm_det?.samt ?? 0;
                                cDNRADetailA.InvCessAmt = item?.itm_det?.csamt ?? 0;
                                cDNRADetailA.Remark = (noteInv?.remarks ?? "");
                                Ims.SupCDNRA.Add(cDNRADetailA);
                            }
                            // Incremented once per note after its rows are appended, in both
                            // branches.
                            invCount++;
                        }
                    }
                }
            }
            #endregion


            // The returned count covers only what this call read, not the total rows now in
            // Ims.SupCDNRA.
            return invCount;
        }

        

        //ECOM-B2B
        public static int ExtractSupGstr1EcomB2BFromJson(IMSSupplierViewJson jIMS, IMSSUPModel Ims)
        {
            // Follows the same pattern as the GSTR1 CDNRA extractor, but reads invoices under
            // gstr1.ecom.b2b and takes both RTIN and STIN from each record. The count goes up once
            // per invoice, so an invoice with four items adds four rows and one to the count.
            // Ims.SupEcomB2B is replaced at the end.
            int invCount = 0;
            System.Globalization.CultureInfo dateFormat = System.Globalization.CultureInfo.CurrentCulture;
            #region ECOM-B2B
            // Built locally and assigned only after all loops, so a FormatException from date
            // parsing leaves Ims.SupEcomB2B unchanged.
            ObservableCollection<IMSSUPModel.SupEcomB2BInv> SupEcomB2BInvs = new ObservableCollection<IMSSUPModel.SupEcomB2BInv>();
            if (jIMS.gstr1 != null)
            {
                if (jIMS.gstr1.ecom != null)
                {
                    // A null b2b list makes Count null, and null > 0 is false, so a missing list
                    // and an empty one both skip the loop.
                    if (jIMS.gstr1.ecom?.b2b?.Count > 0)
                    {
                        foreach (var rec in jIMS.gstr1.ecom.b2b)
                        {
                            // rec.inv is enumerated without a null check and must be present on
                            // each record.
                            foreach (var invEcom in rec.inv)
                            {
                                // A null item list gives one header-only row with no line or tax
                                // fields set. An empty list gives no rows, but the invoice still
                                // counts.
                                if (invEcom.itms == null)
                                {
                                    IMSSUPModel.SupEcomB2BInv iMSSUPModel = new IMSSUPModel.SupEcomB2BInv();
                                    iMSSUPModel.ActionFlag = (invEcom?.flag ?? "");
                                    iMSSUPModel.ImsAction = (invEcom?.imsactn ?? "");

                                    // Only null, empty and the literal "null" skip parsing; any
                                    // other text not in two-digit day, two-digit month, four-digit
                                    // year form with hyphens throws FormatException.
                                    if (invEcom.idt != null && !string.IsNullOrEmpty(invEcom.idt) && invEcom.idt != "null")
                                    {
                                        iMSSUPModel.InvoiceDate = DateTime.ParseExact(invEcom.idt, "dd-MM-yyyy", dateFormat);
                                    }
                                    iMSSUPModel.InvoiceNum = (invEcom?.inum ?? "");
                                    iMSSUPModel.InvoiceType = (invEcom?.inv_typ ?? "");
                                    // The invoice total is copied onto every item row, so two
                                    // items show the same InvoiceValue on both rows; per-invoice
                                    // totals should take it once.
                                    iMSSUPModel.InvoiceValue = (invEcom?.val ?? 0);
                                    iMSSUPModel.FormType = "GSTR1";
                                    iMSSUPModel.POS = (invEcom?.pos ?? "");
                                    // Both ids come from the enclosing record, so all invoices
                                    // under one record share them.
                                    iMSSUPModel.RTIN = (rec?.rtin ?? "");
                                    iMSSUPModel.STIN = (rec?.stin ?? "");
                                    iMSSUPModel.Checksum = (invEcom?.chksum ?? "");
                                    iMSSUPModel.SupplyType = invEcom?.sply_ty ?? "";



                                    iMSSUPModel.Remark = (invEcom?.remarks ?? "");
                                    SupEcomB2BInvs.Add(iMSSUPModel);
                                }
                                else
                                foreach (var item in invEcom.itms)
                                {
                                    IMSSUPModel.SupEcomB2BInv itemSup = new IMSSUPModel.SupEcomB2BInv();
                                    {
                                        itemSup.ActionFlag = (invEcom?.flag ?? "");
                                        itemSup.ImsAction = (invEcom?.imsactn ?? "");

                                        if (invEcom.idt != null && !string.IsNullOrEmpty(invEcom.idt) && invEcom.idt != "null")
                                        {
                                            itemSup.InvoiceDate = DateTime.ParseExact(invEcom.idt, "dd-MM-yyyy", dateFormat);
                                        }
                                        itemSup.InvoiceNum = (invEcom?.inum ?? "");
                                        itemSup.InvoiceType = (invEcom?.inv_typ ?? "");
                                        itemSup.InvoiceValue = (invEcom?.val ?? 0);
                                        itemSup.FormType = "GSTR1";
                                        itemSup.POS = (invEcom?.pos ?? "");
                                        itemSup.RTIN = (rec?.rtin ?? "");
                                        itemSup.STIN = (rec?.stin ?? "");
                                        itemSup.Checksum = (invEcom?.chksum ?? "");
                                        itemSup.SupplyType = invEcom?.sply_ty ?? "";



                                        itemSup.Remark = (invEcom?.remarks ?? "");


                                        {
                                            // The bare braces only group these statements and add
                                            // no condition. A null item or null itm_det gives 0
                                            // for each field.
                                            itemSup.LineNo = item?.num ?? 0;
                                            itemSup.TaxableValue = item?.itm_det?.txval ?? 0;
                                            itemSup.Rate = item?.itm_det?.rt ?? 0;
                                            itemSup.IGSTAmt = item?.itm_det?.iamt ?? 0;
                                            itemSup.CGSTAmt = item?.itm_det?.camt ?? 0;
                                            itemSup.SGSTAmt = item?.itm_det?.samt ?? 0;
                                            itemSup.InvCessAmt = item?.itm_det?.csamt ?? 0;
                                        }
                                        SupEcomB2BInvs.Add(itemSup);
                                    }
                                }
                                // Runs once per invoice for both branches, after its rows are
                                // added.
                                invCount++;
                            }
                        }
                    }

                }
            }
            // This assignment replaces any earlier rows in Ims.SupEcomB2B, including rows appended
            // by the GSTR1A extractor if that ran first.
            Ims.SupEcomB2B = SupEcomB2BInvs;
            #endregion

            return invCount;
        }

        //GSTR1A-ECOM-B2B
        public static int ExtractSupGstr1AEcomB2BFromJson(IMSSupplierViewJson jIMS, IMSSUPModel Ims)
        {
            // Appending counterpart of the ECOM-B2B extractor for gstr1a. It adds to
            // Ims.SupEcomB2B instead of replacing it, so it belongs after the GSTR1 call. It
            // returns only the number of GSTR1A invoices it read.
            int invCount = 0;
            System.Globalization.CultureInfo dateFormat = System.Globalization.CultureInfo.CurrentCulture;
            #region ECOM-B2BA
            // The collection is created only when null, so existing GSTR1 rows are kept and new
            // rows follow them.
            if (Ims.SupEcomB2B == null)
            {
                Ims.SupEcomB2B = new ObservableCollection<IMSSUPModel.SupEcomB2BInv>();
            }
            // Rows are added directly to the shared collection, so if a date fails to parse, rows
            // added before the failure remain.
            if (jIMS.gstr1a != null)
            {
                if (jIMS.gstr1a.ecom != null)
                {
                    if (jIMS.gstr1a.ecom?.b2b?.Count > 0)
                    {
                        foreach (var rec in jIMS.gstr1a.ecom.b2b)
                        {
                            // rec.inv must be non-null on each record, or the foreach throws.
                            foreach (var invEcom in rec.inv)
                            {
                                // A null item list yields one header-only row; an empty list
                                // yields none while still counting the invoice.
                                if (invEcom.itms == null)
                                {
                                    IMSSUPModel.SupEcomB2BInv iMSSUPModel = new IMSSUPModel.SupEcomB2BInv();
                                    iMSSUPModel.ActionFlag = (invEcom?.flag ?? "");
                                    iMSSUPModel.ImsAction = (invEcom?.imsactn ?? "");

                                    if (invEcom.idt != null && !string.IsNullOrEmpty(invEcom.idt) && invEcom.idt != "null")
                                    {
                                        iMSSUPModel.InvoiceDate = DateTime.ParseExact(invEcom.idt, "dd-MM-yyyy", dateFormat);
                                    }
                                    iMSSUPModel.InvoiceNum = (invEcom?.inum ?? "");
                                    iMSSUPModel.InvoiceType = (invEcom?.inv_typ ?? "");
                                    iMSSUPModel.InvoiceValue = (invEcom?.val ?? 0);
                                    // The GSTR1A form type separates these rows from GSTR1 rows in
                                    // the same collection.
                                    iMSSUPModel.FormType = "GSTR1A";
                                    iMSSUPModel.POS = (invEcom?.pos ?? "");
                                    iMSSUPModel.RTIN = (rec?.rtin ?? "");
                                    iMSSUPModel.STIN = (rec?.stin ?? "");
                                    iMSSUPModel.Checksum = (invEcom?.chksum ?? "");
                                    iMSSUPModel.SupplyType = invEcom?.sply_ty ?? "";



                                    iMSSUPModel.Remark = (invEcom?.remarks ?? "");
                                    Ims.SupEcomB2B.Add(iMSSUPModel);
                                }
                                else
                                foreach (var item in invEcom.itms)
                                {
                                    IMSSUPModel.SupEcomB2BInv itemSup = new IMSSUPModel.SupEcomB2BInv();

                                    {
                                        itemSup.ActionFlag = (invEcom?.flag ?? "");
                                        itemSup.ImsAction = (invEcom?.imsactn ?? "");

                                        if (invEcom.idt != null && !string.IsNullOrEmpty(invEcom.idt) && invEcom.idt != "null")
                                        {
                                            itemSup.InvoiceDate = DateTime.ParseExact(invEcom.idt, "dd-MM-yyyy", dateFormat);
                                        }
                                        itemSup.InvoiceNum = (invEcom?.inum ?? "");
                                        itemSup.InvoiceType = (invEcom?.inv_typ ?? "");
                                        itemSup.InvoiceValue = (invEcom?.val ?? 0);
                                        itemSup.FormType = "GSTR1A";
                                        itemSup.POS = (invEcom?.pos ?? "");
                                        itemSup.RTIN = (rec?.rtin ?? "");
                                        itemSup.STIN = (rec?.stin ?? "");
                                        itemSup.Checksum = (invEcom?.chksum ?? "");
                                        itemSup.SupplyType = invEcom?.sply_ty ?? "";



                                        itemSup.Remark = (invEcom?.remarks ?? "");



                                        {
                                            // Null-conditional reads give 0 for a null item or
                                            // null itm_det rather than an exception.
                                            itemSup.LineNo = item?.num ?? 0;
                                            itemSup.TaxableValue = item?.itm_det?.txval ?? 0;
                                            itemSup.Rate = item?.itm_det?.rt ?? 0;
                                            itemSup.IGSTAmt = item?.itm_det?.iamt ?? 0;
                                            itemSup.CGSTAmt = item?.itm_det?.camt ?? 0;
                                            itemSup.SGSTAmt = item?.itm_det?.samt ?? 0;
                                            itemSup.InvCessAmt = item?.itm_det?.csamt ?? 0;
                                        }
                                        Ims.SupEcomB2B.Add(itemSup);
                                    }
                                }
                                // Counted once per invoice, regardless of how many rows it
                                // produced.
                                invCount++;
                            }
                        }
                    }

                }
            }
            #endregion

            // The returned count covers only this call's GSTR1A invoices, not the total rows in
            // Ims.SupEcomB2B.
            return invCount;
        }

        //ECOM-URP2B
        public static int ExtractSupGstr1EcomURP2BFromJson(IMSSupplierViewJson jIMS, IMSSUPModel Ims)
        {
            // Same flow as the GSTR1 ECOM-B2B extractor, but it reads gstr1.ecom.urp2b and takes
            // only RTIN from each record. Ims.SupEcomURP2B is replaced at the end with the rows
            // built here. The count goes up once per invoice, not once per row.
            int invCount = 0;
            System.Globalization.CultureInfo dateFormat = System.Globalization.CultureInfo.CurrentCulture;

            #region ECOM-URP2B
            // Gathered locally and assigned last, so a parse failure leaves Ims.SupEcomURP2B as it
            // was.
            ObservableCollection<IMSSUPModel.SupEcomURP2BInv> SupEcomURP2BInvs = new ObservableCollection<IMSSUPModel.SupEcomURP2BInv>();
            if (jIMS.gstr1 != null)
            {
                if (jIMS.gstr1.ecom != null)
                {
                    // A null or empty urp2b list skips the loop, because a null Count compared
                    // with > 0 is false.
                    if (jIMS.gstr1.ecom?.urp2b?.Count > 0)
                    {
                        foreach (var rec in jIMS.gstr1.ecom.urp2b)
                        {
                            // rec.inv has no null check, so each record must carry an invoice
                            // list.
                            foreach (var invEcom in rec.inv)
                            {
                                // A null item list gives one header-only row. An empty non-null
                                // list gives no rows, but the invoice is still counted.
                                if (invEcom.itms == null)
                                {
                                    IMSSUPModel.SupEcomURP2BInv iMSSUPModel = new IMSSUPModel.SupEcomURP2BInv();
                                    iMSSUPModel.ActionFlag = (invEcom?.flag ?? "");
                                    iMSSUPModel.ImsAction = (invEcom?.imsactn ?? "");

                                    // Null, empty and literal "null" dates stay unset; other text
                                    // must be two-digit day, two-digit month and four-digit year
                                    // with hyphens, or ParseExact throws.
                                    if (invEcom.idt != null && !string.IsNullOrEmpty(invEcom.idt) && invEcom.idt != "null")
                                    {
                                        iMSSUPModel.InvoiceDate = DateTime.ParseExact(invEcom.idt, "dd-MM-yyyy", dateFormat);
                                    }
                                    iMSSUPModel.InvoiceNum = (invEcom?.inum ?? "");
                                    iMSSUPModel.InvoiceType = (invEcom?.inv_typ ?? "");
                                    // The invoice value repeats on every item row of the same
                                    // invoice, so it should be taken once per invoice when
                                    // totalling.
                                    iMSSUPModel.InvoiceValue = (invEcom?.val ?? 0);
                                    // The fixed form type matches what the GSTR1 B2B extractor
                                    // writes for its rows.
                                    iMSSUPModel.FormType = "GSTR1";
                                    iMSSUPModel.POS = (invEcom?.pos ?? "");
                                    // Only the record's RTIN is copied onto each row of this
                                    // section.
                                    iMSSUPModel.RTIN = (rec?.rtin ?? "");
                                    iMSSUPModel.Checksum = (invEcom?.chksum ?? "");
                                    iMSSUPModel.SupplyType = invEcom?.sply_ty ?? "";



                                    iMSSUPModel.Remark = (invEcom?.remarks ?? "");
                                    SupEcomURP2BInvs.Add(iMSSUPModel);
                                }
                                else
                                foreach (var item in invEcom.itms)
                                {
                                    IMSSUPModel.SupEcomURP2BInv itemSup = new IMSSUPModel.SupEcomURP2BInv();

                                    {
                                        itemSup.ActionFlag = (invEcom?.flag ?? "");
                                        itemSup.ImsAction = (invEcom?.imsactn ?? "");

                                        if (invEcom.idt != null && !string.IsNullOrEmpty(invEcom.idt) && invEcom.idt != "null")
                                        {
                                            itemSup.InvoiceDate = DateTime.ParseExact(invEcom.idt, "dd-MM-yyyy", dateFormat);
                                        }
                                        itemSup.InvoiceNum = (invEcom?.inum ?? "");
                                        itemSup.InvoiceType = (invEcom?.inv_typ ?? "");
                                        itemSup.InvoiceValue = (invEcom?.val ?? 0);
                                        itemSup.FormType = "GSTR1";
                                        itemSup.POS = (invEcom?.pos ?? "");
                                        itemSup.RTIN = (rec?.rtin ?? "");
                                        itemSup.Checksum = (invEcom?.chksum ?? "");
                                        itemSup.SupplyType = invEcom?.sply_ty ?? "";



                                        itemSup.Remark = (invEcom?.remarks ?? "");



                                        {
                                            // A null item or null itm_det gives 0 for the line
                                            // number and each amount.
                                            itemSup.LineNo = item?.num ?? 0;
                                            itemSup.TaxableValue = item?.itm_det?.txval ?? 0;
                                            itemSup.Rate = item?.itm_det?.rt ?? 0;
                                            itemSup.IGSTAmt = item?.itm_det?.iamt ?? 0;
                                            itemSup.CGSTAmt = item?.itm_det?.camt ?? 0;
                                            itemSup.SGSTAmt = item?.itm_det?.samt ?? 0;
                                            itemSup.InvCessAmt = item?.itm_det?.csamt ?? 0;
                                        }
                                        SupEcomURP2BInvs.Add(itemSup);
                                    }
                                }
                                // Incremented once per invoice after its rows are added, in both
                                // branches.
                                invCount++;
                            }
                        }
                    }

                }
            }
            // This assignment discards any rows previously held in Ims.SupEcomURP2B.
            Ims.SupEcomURP2B = SupEcomURP2BInvs;
            #endregion
            // The count includes invoices with an empty item list, even though those add no rows.
            return invCount;
        }
    }
}
