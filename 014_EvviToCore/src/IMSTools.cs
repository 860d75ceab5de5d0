/*
 * Turns the supplier-view JSON object into flat rows on an IMSSUPModel, one row per invoice or
 * note item, or one row for a document that has no item list. The B2BA and CDNR pairs work the
 * same way. The GSTR1 method builds a new collection and replaces the model's list. The GSTR1A
 * method appends to whatever list is already there and marks its rows "GSTR1A". The GSTR1A call
 * must therefore come after the GSTR1 call, because a later GSTR1 call throws away the appended
 * rows. Each method returns how many documents it read, not how many rows it added. Dates are
 * parsed with a fixed dd-MM-yyyy pattern, and text that does not match throws out of the method.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Data.Entity;
using System.ComponentModel.DataAnnotations;
using EvviTo.JsonModels;

namespace EvviTo.Core
{
    public static partial class IMSTool
    {
        /// <summary>
        /// Reads the gstr1 B2BA groups into SupB2BAInv rows and assigns them to Ims.SupB2BAInvs. It
        /// returns the number of invoices visited.
        /// </summary>
        public static int ExtractSupGstr1B2BAFromJson(IMSSupplierViewJson jIMS, IMSSUPModel Ims)
        {
            // Counts invoices, not rows. It goes up once per invoice, however many rows that
            // invoice adds.
            int i = 0;

            // The culture is passed to every ParseExact call below, while the "dd-MM-yyyy" pattern
            // fixes the order of day, month and year.
            CultureInfo ci = CultureInfo.CurrentCulture;

            // A fresh list is filled locally and assigned only at the end. Rows left from an
            // earlier GSTR1 or GSTR1A call are therefore discarded. If a date fails to parse, the
            // model keeps its old list.
            ObservableCollection<IMSSUPModel.SupB2BAInv> objB2BADetail = new ObservableCollection<IMSSUPModel.SupB2BAInv>();

            // When gstr1 is null or has no b2ba entries, the loops are skipped. Ims.SupB2BAInvs is
            // still replaced with an empty list and 0 is returned.
            if (jIMS.gstr1 != null)
            {
                // With b2ba null, the lifted comparison null > 0 is false, so a missing list is
                // treated the same as an empty one.
                if (jIMS.gstr1.b2ba?.Count > 0)
                {
                    foreach (IMSSupplierViewJson.InvoiceData.B2BAData bdata in jIMS.gstr1.b2ba)
                    {
                        // Each group holds the invoices for one ctin. The group's ctin and flag
                        // are copied onto every row built from its invoices.
                        foreach (IMSSupplierViewJson.InvoiceData.B2BAData.B2BAInvData bdata1 in bdata.inv)
                        {
                            // An invoice with no item list still gets one header row. Its LineNo,
                            // TaxableValue, Rate and tax amounts keep the SupB2BAInv defaults.
                            if (bdata1.itms == null)
                            {
                                var objB2BA = new IMSSUPModel.SupB2BAInv();

                                // For B2BA the flag comes from the outer group. The CDNR methods
                                // take it from each note instead.
                                objB2BA.Flag = bdata?.flag ?? "";
                                objB2BA.ImsAction = bdata1?.imsactn ?? "";

                                // The date is parsed only when the text is non-empty and is not
                                // the literal word "null". Any other text that does not fit
                                // dd-MM-yyyy throws FormatException. A skipped date leaves
                                // InvoiceDate at the model's default.
                                if (bdata1.idt != null && !string.IsNullOrEmpty(bdata1.idt) && bdata1.idt != "null")
                                    objB2BA.InvoiceDate = DateTime.ParseExact(bdata1.idt, "dd-MM-yyyy", ci);

                                objB2BA.InvoiceNum = bdata1?.inum ?? "";
                                // Amended invoices carry their original invoice number and date
                                // alongside the current ones.
                                objB2BA.OrgInvoiceNum = bdata1?.oinum ?? "";

                                // Same guard as the invoice date. A missing original date leaves
                                // OrgInvoiceDate unset rather than failing.
                                if (bdata1.oidt != null && !string.IsNullOrEmpty(bdata1.oidt) && bdata1.oidt != "null")
                                    objB2BA.OrgInvoiceDate = DateTime.ParseExact(bdata1.oidt, "dd-MM-yyyy", ci);

                                objB2BA.InvoiceType = bdata1?.inv_typ ?? "";
                                // A missing val becomes 0, so the row cannot be told apart from a
                                // real zero-value invoice.
                                objB2BA.InvoiceValue = bdata1?.val ?? 0;


                                // Rows from gstr1 and gstr1a end up in the same Ims.SupB2BAInvs
                                // list and differ only by this value.
                                objB2BA.FormType = "GSTR1";

                                objB2BA.POS = bdata1?.pos ?? "";
                                objB2BA.CTIN = bdata?.ctin ?? "";
                                objB2BA.Checksum = bdata1?.chksum ?? "";
                                objB2BA.OriginalPeriod = bdata1?.opd ?? "";
                                objB2BA.CounterPartyFlag = bdata1?.cflag ?? "";
                                objB2BA.ETIN = bdata1?.etin ?? "";
                                objB2BA.ReverseCharge = bdata1?.rchrg ?? "";
                                objB2BA.UploadedBy = bdata1?.updby ?? "";
                                objB2BA.Remark = bdata1?.remarks ?? "";
                                objB2BADetail.Add(objB2BA);
                            }
                            else
                            foreach (IMSSupplierViewJson.InvoiceData.B2BAData.B2BAInvData.B2BAInvItem itm in bdata1.itms)
                            {
                                // This branch runs when itms is present. It builds one row per
                                // item, each repeating the invoice header fields. An empty itms
                                // list adds no rows, but the invoice is still counted.
                                var objB2BA = new IMSSUPModel.SupB2BAInv();

                                objB2BA.Flag = bdata?.flag ?? "";
                                objB2BA.ImsAction = bdata1?.imsactn ?? "";

                                if (bdata1.idt != null && !string.IsNullOrEmpty(bdata1.idt) && bdata1.idt != "null")
                                    objB2BA.InvoiceDate = DateTime.ParseExact(bdata1.idt, "dd-MM-yyyy", ci);

                                objB2BA.InvoiceNum = bdata1?.inum ?? "";
                                objB2BA.OrgInvoiceNum = bdata1?.oinum ?? "";

                                if (bdata1.oidt != null && !string.IsNullOrEmpty(bdata1.oidt) && bdata1.oidt != "null")
                                    objB2BA.OrgInvoiceDate = DateTime.ParseExact(bdata1.oidt, "dd-MM-yyyy", ci);

                                objB2BA.InvoiceType = bdata1?.inv_typ ?? "";
                                objB2BA.InvoiceValue = bdata1?.val ?? 0;


                                objB2BA.FormType = "GSTR1";

                                objB2BA.POS = bdata1?.pos ?? "";
                                objB2BA.CTIN = bdata?.ctin ?? "";
                                objB2BA.Checksum = bdata1?.chksum ?? "";
                                objB2BA.OriginalPeriod = bdata1?.opd ?? "";
                                objB2BA.CounterPartyFlag = bdata1?.cflag ?? "";
                                objB2BA.ETIN = bdata1?.etin ?? "";
                                objB2BA.ReverseCharge = bdata1?.rchrg ?? "";
                                objB2BA.UploadedBy = bdata1?.updby ?? "";

                                // A null item, or a null itm_det, yields 0 for LineNo and for
                                // every amount, because each ?. chain ends in ?? 0.
                                objB2BA.LineNo = itm?.num ?? 0;
                                objB2BA.TaxableValue = itm?.itm_det?.txval ?? 0;
                                objB2BA.Rate = itm?.itm_det?.rt ?? 0;
                                objB2BA.IGSTAmt = itm?.itm_det?.iamt ?? 0;
                                objB2BA.CGSTAmt = itm?.itm_det?.camt ?? 0;
                                objB2BA.SGSTAmt = itm?.itm_det?.samt ?? 0;
                                objB2BA.InvCessAmt = itm?.itm_det?.csamt ?? 0;
                                // The header-level remark is copied onto every item row of the
                                // same invoice.
                                objB2BA.Remark = bdata1?.remarks ?? "";
                                objB2BADetail.Add(objB2BA);
                            }
                            // Example: an invoice with itms null adds 1 row, and an invoice with
                            // three items adds 3 rows. The list then holds 4 rows while i ends at
                            // 2.
                            i++;

                        }
                    }
                }
            }
            // This replaces the model's list outright. Any GSTR1A rows must be appended after this
            // call.
            Ims.SupB2BAInvs = objB2BADetail;
            // Callers get the invoice count. Ims.SupB2BAInvs.Count gives the row count instead.
            return i;
        }

        /// <summary>
        /// Same mapping as the GSTR1 B2BA method, applied to gstr1a. Rows are added onto
        /// Ims.SupB2BAInvs and FormType is set to "GSTR1A". It returns the number of gstr1a
        /// invoices visited.
        /// </summary>
        public static int ExtractSupGstr1AB2BAFromJson(IMSSupplierViewJson jIMS, IMSSUPModel Ims)
        {
            int i = 0;

            CultureInfo ci = CultureInfo.CurrentCulture;

            // A list is created only when the model has none. This keeps rows already loaded from
            // gstr1, so the two sections end up together in one list.
            if (Ims.SupB2BAInvs == null)
            {
                Ims.SupB2BAInvs = new ObservableCollection<IMSSUPModel.SupB2BAInv>();
            }

            // With no gstr1a section, nothing is added, the existing list is left as it is, and 0
            // is returned.
            if (jIMS.gstr1a != null)
            {
                if (jIMS.gstr1a.b2ba?.Count > 0)
                {
                    foreach (IMSSupplierViewJson.InvoiceData.B2BAData bdata in jIMS.gstr1a.b2ba)
                    {
                        // The ctin and flag on the group apply to every invoice listed under it.
                        foreach (IMSSupplierViewJson.InvoiceData.B2BAData.B2BAInvData bdata1 in bdata.inv)
                        {
                            // With no item list, one header row is added and the per-item fields
                            // stay at their defaults.
                            if (bdata1.itms == null)
                            {
                                var objB2BA = new IMSSUPModel.SupB2BAInv();

                                objB2BA.Flag = bdata?.flag ?? "";
                                objB2BA.ImsAction = bdata1?.imsactn ?? "";

                                // The same dd-MM-yyyy guard as the GSTR1 method. Here a
                                // FormatException leaves the rows already appended in the model's
                                // list.
                                if (bdata1.idt != null && !string.IsNullOrEmpty(bdata1.idt) && bdata1.idt != "null")
                                    objB2BA.InvoiceDate = DateTime.ParseExact(bdata1.idt, "dd-MM-yyyy", ci);

                                objB2BA.InvoiceNum = bdata1?.inum ?? "";
                                objB2BA.OrgInvoiceNum = bdata1?.oinum ?? "";

                                if (bdata1.oidt != null && !string.IsNullOrEmpty(bdata1.oidt) && bdata1.oidt != "null")
                                    objB2BA.OrgInvoiceDate = DateTime.ParseExact(bdata1.oidt, "dd-MM-yyyy", ci);

                                objB2BA.InvoiceType = bdata1?.inv_typ ?? "";
                                objB2BA.InvoiceValue = bdata1?.val ?? 0;


                                // This value is what separates these rows from the GSTR1 rows
                                // sharing the same list.
                                objB2BA.FormType = "GSTR1A";

                                objB2BA.POS = bdata1?.pos ?? "";
                                objB2BA.CTIN = bdata?.ctin ?? "";
                                objB2BA.Checksum = bdata1?.chksum ?? "";
                                objB2BA.OriginalPeriod = bdata1?.opd ?? "";
                                objB2BA.CounterPartyFlag = bdata1?.cflag ?? "";
                                objB2BA.ETIN = bdata1?.etin ?? "";
                                objB2BA.ReverseCharge = bdata1?.rchrg ?? "";
                                objB2BA.UploadedBy = bdata1?.updby ?? "";
                                objB2BA.Remark = bdata1?.remarks ?? "";
                                // Rows go straight into the model's list, so each is visible as
                                // soon as it is built.
                                Ims.SupB2BAInvs.Add(objB2BA);
                            }
                            else
                            foreach (IMSSupplierViewJson.InvoiceData.B2BAData.B2BAInvData.B2BAInvItem itm in bdata1.itms)
                            {
                                // One row per item, copying the invoice header. An empty itms list
                                // adds nothing but still increments i.
                                var objB2BA = new IMSSUPModel.SupB2BAInv();

                                objB2BA.Flag = bdata?.flag ?? "";
                                objB2BA.ImsAction = bdata1?.imsactn ?? "";

                                if (bdata1.idt != null && !string.IsNullOrEmpty(bdata1.idt) && bdata1.idt != "null")
                                    objB2BA.InvoiceDate = DateTime.ParseExact(bdata1.idt, "dd-MM-yyyy", ci);

                                objB2BA.InvoiceNum = bdata1?.inum ?? "";
                                objB2BA.OrgInvoiceNum = bdata1?.oinum ?? "";

                                if (bdata1.oidt != null && !string.IsNullOrEmpty(bdata1.oidt) && bdata1.oidt != "null")
                                    objB2BA.OrgInvoiceDate = DateTime.ParseExact(bdata1.oidt, "dd-MM-yyyy", ci);

                                objB2BA.InvoiceType = bdata1?.inv_typ ?? "";
                                objB2BA.InvoiceValue = bdata1?.val ?? 0;


                                objB2BA.FormType = "GSTR1A";

                                objB2BA.POS = bdata1?.pos ?? "";
                                objB2BA.CTIN = bdata?.ctin ?? "";
                                objB2BA.Checksum = bdata1?.chksum ?? "";
                                objB2BA.OriginalPeriod = bdata1?.opd ?? "";
                                objB2BA.CounterPartyFlag = bdata1?.cflag ?? "";
                                objB2BA.ETIN = bdata1?.etin ?? "";
                                objB2BA.ReverseCharge = bdata1?.rchrg ?? "";
                                objB2BA.UploadedBy = bdata1?.updby ?? "";

                                // Missing item parts turn into zeros through the ?? 0 fallbacks,
                                // as in the GSTR1 variant.
                                objB2BA.LineNo = itm?.num ?? 0;
                                objB2BA.TaxableValue = itm?.itm_det?.txval ?? 0;
                                objB2BA.Rate = itm?.itm_det?.rt ?? 0;
                                objB2BA.IGSTAmt = itm?.itm_det?.iamt ?? 0;
                                objB2BA.CGSTAmt = itm?.itm_det?.camt ?? 0;
                                objB2BA.SGSTAmt = itm?.itm_det?.samt ?? 0;
                                objB2BA.InvCessAmt = itm?.itm_det?.csamt ?? 0;
                                objB2BA.Remark = bdata1?.remarks ?? "";
                                Ims.SupB2BAInvs.Add(objB2BA);
                            }
                            // Incremented once per invoice, so the count stays independent of how
                            // many item rows were written.
                            i++;

                        }
                    }
                }
            }
            // Only this section's invoices are counted. Rows loaded earlier from gstr1 are not
            // included.
            return i;
        }

        /// <summary>
        /// Reads gstr1 credit/debit note groups into SupCDNRDetail rows, replaces Ims.SupCDNR with
        /// them and returns the number of notes visited.
        /// </summary>
        public static int ExtractSupGstr1CDNRFromJson(IMSSupplierViewJson jIMS, IMSSUPModel Ims)
        {
            int i = 0;

            CultureInfo ci = CultureInfo.CurrentCulture;

            // Built locally and assigned at the end. A prior list, including any GSTR1A notes, is
            // dropped, and a parse failure leaves the old list in place.
            ObservableCollection<IMSSUPModel.SupCDNRDetail> objSupCDNRDetail = new ObservableCollection<IMSSUPModel.SupCDNRDetail>();

            // With gstr1 null or cdnr empty, Ims.SupCDNR still becomes an empty list and 0 is
            // returned.
            if (jIMS.gstr1 != null)
            {
                if (jIMS.gstr1.cdnr?.Count > 0)
                {
                    foreach (IMSSupplierViewJson.InvoiceData.CDNRData cdata in jIMS.gstr1.cdnr)
                    {
                        // Each group's nt list holds the notes for one ctin. The group supplies
                        // ctin and cfs to every row.
                        foreach (IMSSupplierViewJson.InvoiceData.CDNRData.CDNRNotesData cdata1 in cdata.nt)
                        {
                            // A note without an item list produces one row whose LineNo, rate and
                            // amounts stay at their defaults.
                            if (cdata1.itms == null)
                            {
                                var objCDNR = new IMSSUPModel.SupCDNRDetail();

                                // Unlike B2BA, the flag here is read from each note, not from the
                                // outer group.
                                objCDNR.Flag = cdata1?.flag ?? "";
                                objCDNR.ImsAction = cdata1?.imsactn ?? "";

                                // This note row carries both the invoice date and the note date.
                                // Each is parsed only when present and not the literal "null", and
                                // bad text throws FormatException.
                                if (cdata1.idt != null && !string.IsNullOrEmpty(cdata1.idt) && cdata1.idt != "null")
                                    objCDNR.InvoiceDate = DateTime.ParseExact(cdata1.idt, "dd-MM-yyyy", ci);

                                objCDNR.InvoiceNum = cdata1?.inum ?? "";
                                objCDNR.InvoiceSourceType = cdata1?.srctyp ?? "";
                                objCDNR.InvoiceType = cdata1?.inv_typ ?? "";
                                objCDNR.NoteNum = cdata1?.nt_num ?? "";

                                // The note date follows the same dd-MM-yyyy rule. A missing value
                                // leaves NoteDate at its default.
                                if (cdata1.nt_dt != null && !string.IsNullOrEmpty(cdata1.nt_dt) && cdata1.nt_dt != "null")
                                    objCDNR.NoteDate = DateTime.ParseExact(cdata1.nt_dt, "dd-MM-yyyy", ci);

                                objCDNR.NoteType = cdata1?.ntty ?? "";
                                // A missing val becomes 0.
                                objCDNR.NoteValue = cdata1?.val ?? 0;
                                objCDNR.PreGST = cdata1?.p_gst ?? "";
                                objCDNR.DelinkFlag = cdata1?.d_flag ?? "";

                                objCDNR.FormType = "GSTR1";

                                objCDNR.POS = cdata1?.pos ?? "";
                                objCDNR.CTIN = cdata?.ctin ?? "";
                                // cfs is stored per group, so every note of one ctin shares the
                                // same value.
                                objCDNR.CFS = cdata?.cfs ?? "";
                                objCDNR.Checksum = cdata1?.chksum ?? "";
                                objCDNR.IRN = cdata1?.irn ?? "";

                                // irngendate uses the same dd-MM-yyyy pattern as the other dates.
                                // A missing value leaves IRNDate unset.
                                if (cdata1.irngendate != null && !string.IsNullOrEmpty(cdata1.irngendate) && cdata1.irngendate != "null")
                                    objCDNR.IRNDate = DateTime.ParseExact(cdata1.irngendate, "dd-MM-yyyy", ci);

                                objCDNR.OriginalPeriod = cdata1?.opd ?? "";
                                objCDNR.CounterPartyFlag = cdata1?.cflag ?? "";
                                objCDNR.ReverseCharge = cdata1?.rchrg ?? "";
                                objCDNR.UploadedBy = cdata1?.updby ?? "";
                                objCDNR.Remark = cdata1?.remarks ?? "";
                                objSupCDNRDetail.Add(objCDNR);
                            }
                            else
                            foreach (IMSSupplierViewJson.InvoiceData.CDNRData.CDNRNotesData.CDNRNoteItem itm in cdata1.itms)
                            {
                                // Runs when itms is present: one row per item with the note header
                                // repeated, and no rows for an empty list.
                                var objCDNR = new IMSSUPModel.SupCDNRDetail();

                                objCDNR.Flag = cdata1?.flag ?? "";
                                objCDNR.ImsAction = cdata1?.imsactn ?? "";

                                if (cdata1.idt != null && !string.IsNullOrEmpty(cdata1.idt) && cdata1.idt != "null")
                                    objCDNR.InvoiceDate = DateTime.ParseExact(cdata1.idt, "dd-MM-yyyy", ci);

                                objCDNR.InvoiceNum = cdata1?.inum ?? "";
                                objCDNR.InvoiceSourceType = cdata1?.srctyp ?? "";
                                objCDNR.InvoiceType = cdata1?.inv_typ ?? "";
                                objCDNR.NoteNum = cdata1?.nt_num ?? "";

                                if (cdata1.nt_dt != null && !string.IsNullOrEmpty(cdata1.nt_dt) && cdata1.nt_dt != "null")
                                    objCDNR.NoteDate = DateTime.ParseExact(cdata1.nt_dt, "dd-MM-yyyy", ci);

                                objCDNR.NoteType = cdata1?.ntty ?? "";
                                objCDNR.NoteValue = cdata1?.val ?? 0;
                                objCDNR.PreGST = cdata1?.p_gst ?? "";
                                objCDNR.DelinkFlag = cdata1?.d_flag ?? "";

                                objCDNR.FormType = "GSTR1";

                                objCDNR.POS = cdata1?.pos ?? "";
                                objCDNR.CTIN = cdata?.ctin ?? "";
                                objCDNR.CFS = cdata?.cfs ?? "";
                                objCDNR.Checksum = cdata1?.chksum ?? "";
                                objCDNR.IRN = cdata1?.irn ?? "";

                                if (cdata1.irngendate != null && !string.IsNullOrEmpty(cdata1.irngendate) && cdata1.irngendate != "null")
                                    objCDNR.IRNDate = DateTime.ParseExact(cdata1.irngendate, "dd-MM-yyyy", ci);

                                objCDNR.OriginalPeriod = cdata1?.opd ?? "";
                                objCDNR.CounterPartyFlag = cdata1?.cflag ?? "";
                                objCDNR.ReverseCharge = cdata1?.rchrg ?? "";
                                objCDNR.UploadedBy = cdata1?.updby ?? "";

                                // A null item or itm_det gives zeros for the line number and every
                                // amount.
                                objCDNR.LineNo = itm?.num ?? 0;
                                objCDNR.TaxableValue = itm?.itm_det?.txval ?? 0;
                                objCDNR.Rate = itm?.itm_det?.rt ?? 0;
                                objCDNR.IGSTAmt = itm?.itm_det?.iamt ?? 0;
                                objCDNR.CGSTAmt = itm?.itm_det?.camt ?? 0;
                                objCDNR.SGSTAmt = itm?.itm_det?.samt ?? 0;
                                objCDNR.InvCessAmt = itm?.itm_det?.csamt ?? 0;
                                objCDNR.Remark = cdata1?.remarks ?? "";
                                objSupCDNRDetail.Add(objCDNR);
                            }
                            // Once per note. For example, notes with 1, 2 and 0 items add 3 rows
                            // and return 3 only because three notes were visited.
                            i++;

                        }
                    }
                }
            }
            // The gstr1 notes become the whole list, so a later GSTR1A CDNR call can only add to
            // it.
            Ims.SupCDNR = objSupCDNRDetail;
            return i;
        }

        /// <summary>
        /// The gstr1a counterpart of the CDNR method. It appends SupCDNRDetail rows with FormType
        /// "GSTR1A" to Ims.SupCDNR and returns the number of notes it visited.
        /// </summary>
        public static int ExtractSupGstr1ACDNRFromJson(IMSSupplierViewJson jIMS, IMSSUPModel Ims)
        {
            int i = 0;

            CultureInfo ci = CultureInfo.CurrentCulture;

            // A list is created only when none exists, so notes already loaded from gstr1 are kept
            // and new rows follow them.
            if (Ims.SupCDNR == null)
            {
                Ims.SupCDNR = new ObservableCollection<IMSSUPModel.SupCDNRDetail>();
            }

            // A missing gstr1a section or empty cdnr list leaves Ims.SupCDNR untouched and returns
            // 0.
            if (jIMS.gstr1a != null)
            {
                if (jIMS.gstr1a.cdnr?.Count > 0)
                {
                    foreach (IMSSupplierViewJson.InvoiceData.CDNRData cdata in jIMS.gstr1a.cdnr)
                    {
                        foreach (IMSSupplierViewJson.InvoiceData.CDNRData.CDNRNotesData cdata1 in cdata.nt)
                        {
                            // A note without items adds a single header row with the item fields
                            // at their defaults.
                            if (cdata1.itms == null)
                            {
                                var objCDNRA = new IMSSUPModel.SupCDNRDetail();

                                objCDNRA.Flag = cdata1?.flag ?? "";
                                objCDNRA.ImsAction = cdata1?.imsactn ?? "";

                                // Dates are guarded as in the other methods. A parse failure here
                                // leaves earlier gstr1a rows already in the model.
                                if (cdata1.idt != null && !string.IsNullOrEmpty(cdata1.idt) && cdata1.idt != "null")
                                    objCDNRA.InvoiceDate = DateTime.ParseExact(cdata1.idt, "dd-MM-yyyy", ci);

                                objCDNRA.InvoiceNum = cdata1?.inum ?? "";
                                objCDNRA.InvoiceSourceType = cdata1?.srctyp ?? "";
                                objCDNRA.InvoiceType = cdata1?.inv_typ ?? "";
                                objCDNRA.NoteNum = cdata1?.nt_num ?? "";

                                if (cdata1.nt_dt != null && !string.IsNullOrEmpty(cdata1.nt_dt) && cdata1.nt_dt != "null")
                                    objCDNRA.NoteDate = DateTime.ParseExact(cdata1.nt_dt, "dd-MM-yyyy", ci);

                                objCDNRA.NoteType = cdata1?.ntty ?? "";
                                objCDNRA.NoteValue = cdata1?.val ?? 0;
                                objCDNRA.PreGST = cdata1?.p_gst ?? "";
                                objCDNRA.DelinkFlag = cdata1?.d_flag ?? "";

                                // This value marks the row as gstr1a inside a list shared with
                                // gstr1 notes.
                                objCDNRA.FormType = "GSTR1A";

                                objCDNRA.POS = cdata1?.pos ?? "";
                                objCDNRA.CTIN = cdata?.ctin ?? "";
                                objCDNRA.CFS = cdata?.cfs ?? "";
                                objCDNRA.Checksum = cdata1?.chksum ?? "";
                                objCDNRA.IRN = cdata1?.irn ?? "";


                                // Parsed with the same dd-MM-yyyy pattern as the invoice and note
                                // dates.
                                if (cdata1.irngendate != null && !string.IsNullOrEmpty(cdata1.irngendate) && cdata1.irngendate != "null")
                                    objCDNRA.IRNDate = DateTime.ParseExact(cdata1.irngendate, "dd-MM-yyyy", ci);

                                objCDNRA.OriginalPeriod = cdata1?.opd ?? "";
                                objCDNRA.CounterPartyFlag = cdata1?.cflag ?? "";
                                objCDNRA.ReverseCharge = cdata1?.rchrg ?? "";
                                objCDNRA.UploadedBy = cdata1?.updby ?? "";
                                objCDNRA.Remark = cdata1?.remarks ?? "";
                                // Added directly to the model's list rather than to a local one.
                                Ims.SupCDNR.Add(objCDNRA);
                            }
                            else
                            foreach (IMSSupplierViewJson.InvoiceData.CDNRData.CDNRNotesData.CDNRNoteItem itm in cdata1.itms)
                            {
                                // One row per listed item, each a copy of the note header plus its
                                // own amounts. An empty list adds no rows.
                                var objCDNRA = new IMSSUPModel.SupCDNRDetail();

                                objCDNRA.Flag = cdata1?.flag ?? "";
                                objCDNRA.ImsAction = cdata1?.imsactn ?? "";

                                if (cdata1.idt != null && !string.IsNullOrEmpty(cdata1.idt) && cdata1.idt != "null")
                                    objCDNRA.InvoiceDate = DateTime.ParseExact(cdata1.idt, "dd-MM-yyyy", ci);

                                objCDNRA.InvoiceNum = cdata1?.inum ?? "";
                                objCDNRA.InvoiceSourceType = cdata1?.srctyp ?? "";
                                objCDNRA.InvoiceType = cdata1?.inv_typ ?? "";
                                objCDNRA.NoteNum = cdata1?.nt_num ?? "";

                                if (cdata1.nt_dt != null && !string.IsNullOrEmpty(cdata1.nt_dt) && cdata1.nt_dt != "null")
                                    objCDNRA.NoteDate = DateTime.ParseExact(cdata1.nt_dt, "dd-MM-yyyy", ci);

                                objCDNRA.NoteType = cdata1?.ntty ?? "";
                                objCDNRA.NoteValue = cdata1?.val ?? 0;
                                objCDNRA.PreGST = cdata1?.p_gst ?? "";
                                objCDNRA.DelinkFlag = cdata1?.d_flag ?? "";

                                objCDNRA.FormType = "GSTR1A";

                                objCDNRA.POS = cdata1?.pos ?? "";
                                objCDNRA.CTIN = cdata?.ctin ?? "";
                                objCDNRA.CFS = cdata?.cfs ?? "";
                                objCDNRA.Checksum = cdata1?.chksum ?? "";
                                objCDNRA.IRN = cdata1?.irn ?? "";

                                if (cdata1.irngendate != null && !string.IsNullOrEmpty(cdata1.irngendate) && cdata1.irngendate != "null")
                                    objCDNRA.IRNDate = DateTime.ParseExact(cdata1.irngendate, "dd-MM-yyyy", ci);

                                objCDNRA.OriginalPeriod = cdata1?.opd ?? "";
                                objCDNRA.CounterPartyFlag = cdata1?.cflag ?? "";
                                objCDNRA.ReverseCharge = cdata1?.rchrg ?? "";
                                objCDNRA.UploadedBy = cdata1?.updby ?? "";

                                // Null item parts turn into zeros through the ?? 0 fallbacks.
                                objCDNRA.LineNo = itm?.num ?? 0;
                                objCDNRA.TaxableValue = itm?.itm_det?.txval ?? 0;
                                objCDNRA.Rate = itm?.itm_det?.rt ?? 0;
                                objCDNRA.IGSTAmt = itm?.itm_det?.iamt ?? 0;
                                objCDNRA.CGSTAmt = itm?.itm_det?.camt ?? 0;
                                objCDNRA.SGSTAmt = itm?.itm_det?.samt ?? 0;
                                objCDNRA.InvCessAmt = itm?.itm_det?.csamt ?? 0;
                                objCDNRA.Remark = cdata1?.remarks ?? "";
                                Ims.SupCDNR.Add(objCDNRA);
                            }
                            // Counts notes, not rows, matching the other three methods.
                            i++;

                        }
                    }
                }
            }
            // Returns only the gstr1a note count. The list's Count also includes gstr1 rows.
            return i;
        }
    }
}
