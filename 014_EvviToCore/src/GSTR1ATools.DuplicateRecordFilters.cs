/*
 * Writes error messages onto records of a GSTR1Amendment object, one return section at a time,
 * before upload. Each public static method handles one or more collections the same way. It skips
 * records whose ctlUploadFlag is "U" and collects the distinct values of a partition field such as
 * export type, POS or a GSTIN. It then groups each partition's records by a composite
 * anonymous-type key, looks each distinct key up again and writes a fixed message into ctlError on
 * every record that matches it. Records are changed in place, none are removed, and no two methods
 * here touch the same collection, so their call order does not change which message a record ends
 * up with.
 */
using System;
using System.Linq;
using System.Security;
using System.Security.Permissions;

using System.Security.AccessControl;
using System.Security.Cryptography;
using System.Security.Policy;
using EvviTo.Core;
using System.Data.Entity;
using EvviTo.Context.Entity;

using System.ComponentModel.DataAnnotations;

using AppLic = EvviTo.API.AppLic;


namespace EvviTo.Core
{
    public static partial class GSTR1ATools
    {

        /// <summary>
        /// Runs over the export invoices and then their amendments. Within each, records are split
        /// by ExportType before grouping. Example: two non-"U" rows of one type with equal action
        /// flag, invoice number, date, value, port code, shipping bill number, bill date and
        /// differential percent form one key, and both get the "A" message. A row flagged "U" is
        /// never grouped or written.
        /// </summary>
        public static GSTR1Amendment FilterValidExportInvoices(GSTR1Amendment Gst1AData)
        {
            // Distinct ExportType values among rows still to be uploaded; a null ExportType counts
            // as a value of its own and gets its own pass.
            var b2BA = Gst1AData.Exports.ExportInv.Where(x => x.ctlUploadFlag != "U").Select(x =>x.ExportType).Distinct();
            foreach (var item in b2BA)
            {
                // GroupBy on an anonymous type compares every property by value, so two rows whose
                // InvoiceNo is null in both fall into the same group. Only the keys are kept; the
                // rows are fetched again below.
                var b2bInvoices = Gst1AData.Exports.ExportInv.Where(x => x.ctlUploadFlag != "U" && x.ExportType == item).GroupBy(x =>  new { ActionFlag = x.ActionFlag , InvoiceNo = x.InvoiceNo , InvoiceDate = x.InvoiceDate , InvoiceValue = x.InvoiceValue , ShippingBillPortCode = x.ShippingBillPortCode , ShippingBillNo = x.ShippingBillNo , ShippingBillDate = x.ShippingBillDate , DifferentialPercent= x.DifferentialPercent }).Select(x => x.Key).ToList();

                foreach (var b2bInv in b2bInvoices)
                {
                    // ToList materialises the whole match before ForEach writes to it. A row that
                    // matches more than one key just receives the same text again.
                    Gst1AData.Exports.ExportInv.Where(x => x.ActionFlag == b2bInv.ActionFlag && x.InvoiceDate == b2bInv.InvoiceDate && x.InvoiceNo == b2bInv.InvoiceNo && x.InvoiceValue == b2bInv.InvoiceValue && x.ShippingBillNo == b2bInv.ShippingBillNo && x.ShippingBillPortCode == b2bInv.ShippingBillPortCode && x.DifferentialPercent == b2bInv.DifferentialPercent && x.ctlUploadFlag != "U").ToList().ForEach(x => x.ctlError = "Duplicate records in A get removed while upload");
                }
            }




            // The amendment pass takes its export types from every amendment row, including those
            // flagged "U". A type seen only on "U" rows gives an empty key list below, so nothing
            // is written for it.
            var b2AA = Gst1AData.Amendment.ExportInvAmedment.Select(x => x.ExportType).Distinct();
            foreach (var item in b2AA)
            {
                // The original invoice number and date join the key, so an amendment row only
                // meets rows that amend the same original invoice.
                var b2bInvoices = Gst1AData.Amendment.ExportInvAmedment.Where(x => x.ctlUploadFlag != "U" && x.ExportType == item).GroupBy(x => new { ActionFlag = x.ActionFlag ,OriginalInvoiceNo = x.OriginalInvoiceNo ,   OriginalInvoiceDate = x.OriginalInvoiceDate , InvoiceNo = x.InvoiceNo, InvoiceDate = x.InvoiceDate, InvoiceValue = x.InvoiceValue, ShippingBillPortCode = x.ShippingBillPortCode, ShippingBillNo = x.ShippingBillNo, ShippingBillDate = x.ShippingBillDate, DifferentialPercent = x.DifferentialPercent }).Select(x => x.Key).ToList();

                foreach (var b2bInv in b2bInvoices)
                {
                    // Amendment rows get the "AA" wording and base rows the "A" wording, so the
                    // two sections can be told apart in ctlError.
                    Gst1AData.Amendment.ExportInvAmedment.Where(x => x.ActionFlag == b2bInv.ActionFlag && x.OriginalInvoiceNo == b2bInv.OriginalInvoiceNo && x.OriginalInvoiceDate == b2bInv.OriginalInvoiceDate && x.InvoiceDate == b2bInv.InvoiceDate && x.InvoiceNo == b2bInv.InvoiceNo && x.InvoiceValue == b2bInv.InvoiceValue && x.ShippingBillNo == b2bInv.ShippingBillNo && x.ShippingBillPortCode == b2bInv.ShippingBillPortCode && x.DifferentialPercent == b2bInv.DifferentialPercent && x.ctlUploadFlag != "U").ToList().ForEach(x => x.ctlError = "Duplicate records in AA get removed while upload");
                }
            }

            // The returned object is the same instance that was passed in, now carrying the
            // messages.
            return Gst1AData;
        }

        /// <summary>
        /// Applies the same pattern to the B2CL invoices and their amendments, partitioned by POS
        /// instead of export type. POS is compared again in the match, so rows with equal invoice
        /// fields but different POS are never written together.
        /// </summary>
        public static GSTR1Amendment FilterValidB2CInvoices(GSTR1Amendment Gst1AData)
        {
            // Only rows not yet flagged "U" contribute POS values.
            var b2BA = Gst1AData.B2CL.Where(x => x.ctlUploadFlag != "U").Select(x => x.POS).Distinct();
            foreach (string posItem in b2BA)
            {
                // The key is invoice number, date, value, EcomCTIN and differential percent.
                // ActionFlag is not part of it here, unlike in the export filter.
                var b2bInvoices = Gst1AData.B2CL.Where(x => x.POS == posItem && x.ctlUploadFlag != "U").GroupBy(x => new { InvoiceNum = x.InvoiceNum, InvoiceDate = x.InvoiceDate, InvoiceValue = x.InvoiceValue, EcomCTIN = x.EcomCTIN, DifferentialPercent = x.DifferentialPercent }).Select(x => x.Key).ToList();

                foreach (var b2ClInv in b2bInvoices)
                {
                    // The POS and upload-flag tests are repeated so the write stays inside the
                    // current partition and never reaches "U" rows.
                    Gst1AData.B2CL.Where(x => x.POS == posItem && x.InvoiceNum == b2ClInv.InvoiceNum && x.InvoiceDate == b2ClInv.InvoiceDate && x.InvoiceValue == b2ClInv.InvoiceValue && x.EcomCTIN == b2ClInv.EcomCTIN && x.DifferentialPercent == b2ClInv.DifferentialPercent && x.ctlUploadFlag != "U").ToList().ForEach(x => x.ctlError = "Duplicate records in A get removed while upload");
                }
            }

            //Amendment

            var b2AA = Gst1AData.Amendment.B2CLAmedment.Where(x => x.ctlUploadFlag != "U").Select(x => x.POS).Distinct();
            // Amendment pass: unlike the export amendment pass, its POS set is filtered on the
            // upload flag.
            foreach (string posItem in b2AA)
            {
                // The original invoice number and date join the key, tying each amendment to the
                // invoice it replaces.
                var b2CLAInvoices = Gst1AData.Amendment.B2CLAmedment.Where(x => x.POS == posItem && x.ctlUploadFlag != "U").GroupBy(x => new { OriginalInvoiceNum = x.OriginalInvoiceNum ,  OriginalInvoiceDate = x.OriginalInvoiceDate, InvoiceNum = x.InvoiceNum, InvoiceDate = x.InvoiceDate, InvoiceValue = x.InvoiceValue, EcomCTIN = x.EcomCTIN, DifferentialPercent = x.DifferentialPercent }).Select(x => x.Key).ToList();

                foreach (var b2ClaInv in b2CLAInvoices)
                {
                    // Every amendment row matching a key gets the "AA" text.
                    Gst1AData.Amendment.B2CLAmedment.Where(x => x.POS == posItem && x.OriginalInvoiceNum == b2ClaInv.OriginalInvoiceNum && x.OriginalInvoiceDate == b2ClaInv.OriginalInvoiceDate && x.InvoiceNum == b2ClaInv.InvoiceNum && x.InvoiceDate == b2ClaInv.InvoiceDate && x.InvoiceValue == b2ClaInv.InvoiceValue && x.EcomCTIN ==b2ClaInv.EcomCTIN && x.DifferentialPercent == b2ClaInv.DifferentialPercent && x.ctlUploadFlag != "U").ToList().ForEach(x => x.ctlError = "Duplicate records in AA get removed while upload");
                }
            }



            // The same instance is returned, modified in place.
            return Gst1AData;
        }
       
        /// <summary>
        /// Handles the B2BA and B2BAA collections under B2BAmend, partitioned by CTIN. Besides the
        /// invoice fields, both keys include CheckSum and ActionFlag. Two rows equal in every
        /// invoice field but carrying different checksums therefore land in different groups. Both
        /// sections write the "AA" text.
        /// </summary>
        public static GSTR1Amendment FilterValidB2BInvoices(GSTR1Amendment Gst1AData)
        {

            //B2B
            var b2BCTins = Gst1AData.B2BAmend.B2BA.Where(x => x.ctlUploadFlag != "U").Select(x => x.CTIN).Distinct();
            // One pass per CTIN. The CTIN is repeated in the match, so rows of another CTIN are
            // never touched.
            foreach (var b2bCTin in b2BCTins)
            {
                // The key combines CheckSum, EcomCTIN, ActionFlag, original invoice number and
                // date, invoice number and type, POS, ReverseCharge and differential percent.
                var b2bInvoices = Gst1AData.B2BAmend.B2BA.Where(x => x.CTIN == b2bCTin && x.ctlUploadFlag != "U").GroupBy(x => new { CheckSum = x.CheckSum, EcomCTIN = x.EcomCTIN, ActionFlag = x.ActionFlag, OriginalInvoiceNum = x.OriginalInvoiceNum, OriginalInvoiceDate = x.OriginalInvoiceDate, InvoiceNum = x.InvoiceNum, InvoiceType = x.InvoiceType, POS = x.POS, ReverseCharge = x.ReverseCharge, DifferentialPercent = x.DifferentialPercent }).Select(x => x.Key).ToList();
                foreach (var b2bInv in b2bInvoices)
                {
                    // Writes the message on each non-"U" row of this CTIN that carries the key.
                    Gst1AData.B2BAmend.B2BA.Where(x => x.CTIN == b2bCTin && x.CheckSum == b2bInv.CheckSum && x.EcomCTIN == b2bInv.EcomCTIN && x.ActionFlag == b2bInv.ActionFlag && x.OriginalInvoiceNum == b2bInv.OriginalInvoiceNum && x.OriginalInvoiceDate == b2bInv.OriginalInvoiceDate && x.InvoiceNum == b2bInv.InvoiceNum && x.InvoiceType == b2bInv.InvoiceType && x.POS == b2bInv.POS && x.ReverseCharge == b2bInv.ReverseCharge && x.DifferentialPercent == b2bInv.DifferentialPercent && x.ctlUploadFlag != "U").ToList().ForEach(x => x.ctlError = "Duplicate records in AA get removed while upload");
                }
            }

            //Amendment
            var b2AA = Gst1AData.B2BAmend.B2BAA.Where(x => x.ctlUploadFlag != "U").Select(x => x.CTIN).Distinct();
            // The B2BAA partition also comes only from non-"U" rows.
            foreach (string ctinItem in b2AA)
            {
                // In place of invoice number and type, the B2BAA key uses ORVN and ORVDt alongside
                // the original invoice fields.
                var b2baInvoices = Gst1AData.B2BAmend.B2BAA.Where(x => x.CTIN == ctinItem && x.ctlUploadFlag != "U").GroupBy(x => new { CheckSum = x.CheckSum ,  EcomCTIN = x.EcomCTIN , ActionFlag = x.ActionFlag , OriginalInvoiceNum = x.OriginalInvoiceNum, OriginalInvoiceDate = x.OriginalInvoiceDate, ORVN = x.ORVN, ORVDt = x.ORVDt, POS = x.POS, ReverseCharge = x.ReverseCharge, DifferentialPercent = x.DifferentialPercent }).Select(x => x.Key).ToList();
                foreach (var b2baInv in b2baInvoices)
                {
                    Gst1AData.B2BAmend.B2BAA.Where(x => x.CTIN == ctinItem && x.CheckSum == b2baInv.CheckSum && x.EcomCTIN == b2baInv.EcomCTIN && x.ActionFlag == b2baInv.ActionFlag && x.OriginalInvoiceNum == b2baInv.OriginalInvoiceNum && x.OriginalInvoiceDate == b2baInv.OriginalInvoiceDate && x.ORVN == x.ORVN && x.ORVDt == x.ORVDt && x.POS == b2baInv.POS && x.ReverseCharge == b2baInv.ReverseCharge && x.DifferentialPercent == b2baInv.DifferentialPercent && x.ctlUploadFlag != "U").ToList().ForEach(x => x.ctlError = "Duplicate records in AA get removed while upload");
                }

            }

            // The caller gets back the object it passed in.
            return Gst1AData;
        }

        /// <summary>
        /// Covers four collections in sequence: Atab.At, AtaAmendment.Ata, Txpd.Tax and
        /// TxPdAmendment.Txpda. Each is partitioned by the pair of POS and SupplyType. Every key
        /// carries ctlUploadFlag itself, so rows with two different non-"U" flag values never share
        /// a key.
        /// </summary>
        public static GSTR1Amendment FilterValidTaxableInvoices(GSTR1Amendment Gst1AData)
        {
            //Atab
            var ctinsAtab = Gst1AData.Atab.At.Where(x => x.ctlUploadFlag != "U").Select(x => new { POS = x.POS, SupplyType = x.SupplyType }).Distinct();
            // Distinct on an anonymous type compares POS and SupplyType by value, so each pair is
            // visited once.
            foreach (var ctinItem in ctinsAtab)
            {
                // The key is ActionFlag, POS, upload flag, SupplyType and differential percent.
                var atabInvoices = Gst1AData.Atab.At.Where(x => x.ctlUploadFlag != "U" && x.POS == ctinItem.POS && x.SupplyType == ctinItem.SupplyType && x.ctlUploadFlag != "U").GroupBy(x => new { ActionFlag = x.ActionFlag, POS = x.POS, ctlUploadFlag = x.ctlUploadFlag, SupplyType = x.SupplyType, DifferentialPercent = x.DifferentialPercent }).Select(x => x.Key).ToList();
                foreach (var atInv in atabInvoices)
                {
                    // The match has no separate partition filter, but POS and SupplyType are part
                    // of the key, so the write stays within the current pair.
                    Gst1AData.Atab.At.Where(x => x.ActionFlag == atInv.ActionFlag && x.POS == atInv.POS && x.ctlUploadFlag == atInv.ctlUploadFlag && x.SupplyType == atInv.SupplyType && x.DifferentialPercent == atInv.DifferentialPercent && x.ctlUploadFlag != "U").ToList().ForEach(x => x.ctlError = "Duplicate records in AA get removed while upload");
                }
            }

            //Atab A
            var ctinsAtaa = Gst1AData.AtaAmendment.Ata.Where(x => x.ctlUploadFlag != "U").Select(x => new { POS = x.POS, SupplyType = x.SupplyType }).Distinct();
            foreach (var ctinItem in ctinsAtaa)
            {
                // Amendment rows add OriginalMonth to the key, so amendments of different original
                // months stay apart.
                var atabInvoices = Gst1AData.AtaAmendment.Ata.Where(x => x.ctlUploadFlag != "U" && x.POS == ctinItem.POS && x.SupplyType == ctinItem.SupplyType && x.ctlUploadFlag != "U").GroupBy(x => new { ActionFlag = x.ActionFlag, OriginalMonth = x.OriginalMonth, POS = x.POS, ctlUploadFlag = x.ctlUploadFlag, SupplyType = x.SupplyType, DifferentialPercent = x.DifferentialPercent }).Select(x => x.Key).ToList();
                foreach (var atInv in atabInvoices)
                {
                    // OriginalMonth is compared as well, so the write matches the key field for
                    // field.
                    Gst1AData.AtaAmendment.Ata.Where(x => x.ActionFlag == atInv.ActionFlag && x.OriginalMonth == atInv.OriginalMonth && x.POS == atInv.POS && x.ctlUploadFlag == atInv.ctlUploadFlag && x.SupplyType == atInv.SupplyType && x.DifferentialPercent == atInv.DifferentialPercent && x.ctlUploadFlag != "U").ToList().ForEach(x => x.ctlError = "Duplicate records in AA get removed while upload");
                }
            }



            //txpd
            var ctinstxpd = Gst1AData.Txpd.Tax.Where(x => x.ctlUploadFlag != "U").Select(x => new { POS = x.POS, SupplyType = x.SupplyType }).Distinct();
            foreach (var ctinItem in ctinstxpd)
            {
                // Same key shape as the first section, applied to the Tax rows.
                var taxPInvoices = Gst1AData.Txpd.Tax.Where(x => x.ctlUploadFlag != "U" && x.POS == ctinItem.POS && x.SupplyType == ctinItem.SupplyType && x.ctlUploadFlag != "U").GroupBy(x => new { ctlUploadFlag = x.ctlUploadFlag, ActionFlag = x.ActionFlag, POS = x.POS, SupplyType = x.SupplyType, DifferentialPercent = x.DifferentialPercent }).Select(x => x.Key).ToList();
                foreach (var txpd in taxPInvoices)
                {
                    // Writes the "AA" text on every non-"U" Tax row matching all five key fields.
                    Gst1AData.Txpd.Tax.Where(x => x.ctlUploadFlag == txpd.ctlUploadFlag && x.ActionFlag == txpd.ActionFlag && x.POS == txpd.POS && x.SupplyType == txpd.SupplyType && x.DifferentialPercent == txpd.DifferentialPercent && x.ctlUploadFlag != "U").ToList().ForEach(x => x.ctlError = "Duplicate records in AA get removed while upload");
                }
            }


            //TxPdA
            var ctinstxpda = Gst1AData.TxPdAmendment.Txpda.Where(x => x.ctlUploadFlag != "U").Select(x => new { POS = x.POS, SupplyType = x.SupplyType }).Distinct();
            foreach (var ctinItem in ctinstxpda)
            {
                // As with Ata, OriginalMonth extends the key for the Txpda amendment rows.
                var taxPInvoices = Gst1AData.TxPdAmendment.Txpda.Where(x => x.ctlUploadFlag != "U" && x.POS == ctinItem.POS && x.SupplyType == ctinItem.SupplyType && x.ctlUploadFlag != "U").GroupBy(x => new { ctlUploadFlag = x.ctlUploadFlag, ActionFlag = x.ActionFlag, OriginalMonth = x.OriginalMonth, POS = x.POS, SupplyType = x.SupplyType, DifferentialPercent = x.DifferentialPercent }).Select(x => x.Key).ToList();
                foreach (var txpda in taxPInvoices)
                {
                    // Rows must agree on all six key fields to be written.
                    Gst1AData.TxPdAmendment.Txpda.Where(x => x.ctlUploadFlag == txpda.ctlUploadFlag && x.ActionFlag == txpda.ActionFlag && x.OriginalMonth == txpda.OriginalMonth && x.POS == txpda.POS && x.SupplyType == txpda.SupplyType && x.DifferentialPercent == txpda.DifferentialPercent && x.ctlUploadFlag != "U").ToList().ForEach(x => x.ctlError = "Duplicate records in AA get removed while upload");
                }
            }



            // Changes from all four sections are on the one returned instance.
            return Gst1AData;
        }

        /// <summary>
        /// Handles the CDNR notes and the CDNRA amendments, each partitioned by CGSTIN. The key
        /// spans the note's type, number and date, the invoice it refers to, PreGSTRegime,
        /// CheckSum, ActionFlag, the upload flag and the differential percent. The match reapplies
        /// the CGSTIN, so notes under different CGSTIN values are never written together.
        /// </summary>
        public static GSTR1Amendment FilterValidCDNRInvoices(GSTR1Amendment Gst1AData)
        {
            // The CGSTIN set comes only from rows not flagged "U".
            var ctinscdnr = Gst1AData.DebitCreditNotesRegistted.CDNR.Where(x => x.ctlUploadFlag != "U").Select(x => x.CGSTIN).Distinct();
            foreach (var ctin in ctinscdnr)
            {
                // Because CheckSum and the upload flag are in the key, rows that differ only in
                // those fields form separate keys.
                var cdnrInvoices = Gst1AData.DebitCreditNotesRegistted.CDNR.Where(x => x.CGSTIN == ctin && x.ctlUploadFlag != "U").GroupBy(x => new { ctlUploadFlag = x.ctlUploadFlag, CheckSum = x.CheckSum, ActionFlag = x.ActionFlag, NoteType = x.NoteType, NoteNum = x.NoteNum, NoteDate = x.NoteDate, PreGSTRegime = x.PreGSTRegime, InvoiceNum = x.InvoiceNum, InvoiceDate = x.InvoiceDate, InvoiceValue = x.InvoiceValue, DifferentialPercent = x.DifferentialPercent }).Select(x => x.Key).ToList();
                foreach (var cdnrInv in cdnrInvoices)
                {
                    // Every field of the key is compared, plus the CGSTIN of the current pass.
                    Gst1AData.DebitCreditNotesRegistted.CDNR.Where(x => x.ctlUploadFlag == cdnrInv.ctlUploadFlag && x.CGSTIN == ctin && x.CheckSum == cdnrInv.CheckSum && x.ActionFlag == cdnrInv.ActionFlag && x.NoteType == cdnrInv.NoteType && x.NoteNum == cdnrInv.NoteNum && x.NoteDate == cdnrInv.NoteDate && x.PreGSTRegime == cdnrInv.PreGSTRegime && x.InvoiceNum == cdnrInv.InvoiceNum && x.InvoiceDate == cdnrInv.InvoiceDate && x.InvoiceValue == cdnrInv.InvoiceValue && x.DifferentialPercent == cdnrInv.DifferentialPercent && x.ctlUploadFlag != "U").ToList().ForEach(x => x.ctlError = "Duplicate records in AA get removed while upload");
                }
            }

            //Amendment
            var ctinscdnra = Gst1AData.CDNRAmend.CDNRA.Where(x => x.ctlUploadFlag != "U").Select(x => x.CGSTIN).Distinct();
            // Same partitioning, applied to the amendment collection.
            foreach (var ctin in ctinscdnra)
            {
                // OriginalNoteNum and OriginalNoteDate are added, so an amendment only meets
                // others that amend the same note.
                var cdnraInvoices = Gst1AData.CDNRAmend.CDNRA.Where(x => x.CGSTIN == ctin && x.ctlUploadFlag != "U").GroupBy(x => new { ctlUploadFlag = x.ctlUploadFlag, CheckSum = x.CheckSum, ActionFlag = x.ActionFlag, OriginalNoteNum = x.OriginalNoteNum, OriginalNoteDate = x.OriginalNoteDate, NoteType = x.NoteType, NoteNum = x.NoteNum, NoteDate = x.NoteDate, PreGSTRegime = x.PreGSTRegime, InvoiceNum = x.InvoiceNum, InvoiceDate = x.InvoiceDate, InvoiceValue = x.InvoiceValue, DifferentialPercent = x.DifferentialPercent }).Select(x => x.Key).ToList();
                foreach (var cdnraInv in cdnraInvoices)
                {
                    // Writes the "AA" text on the amendment rows matching the full key.
                    Gst1AData.CDNRAmend.CDNRA.Where(x => x.ctlUploadFlag == cdnraInv.ctlUploadFlag && x.CGSTIN == ctin && x.CheckSum == cdnraInv.CheckSum && x.ActionFlag == cdnraInv.ActionFlag && x.OriginalNoteNum == cdnraInv.OriginalNoteNum && x.OriginalNoteDate == cdnraInv.OriginalNoteDate && x.NoteType == cdnraInv.NoteType && x.NoteNum == cdnraInv.NoteNum && x.NoteDate == cdnraInv.NoteDate && x.PreGSTRegime == cdnraInv.PreGSTRegime && x.InvoiceNum == cdnraInv.InvoiceNum && x.InvoiceDate == cdnraInv.InvoiceDate && x.InvoiceValue == cdnraInv.InvoiceValue && x.DifferentialPercent == cdnraInv.DifferentialPercent && x.ctlUploadFlag != "U").ToList().ForEach(x => x.ctlError = "Duplicate records in AA get removed while upload");
                }
            }



            // The input object is returned after the in-place writes.
            return Gst1AData;
        }

        /// <summary>
        /// Handles CDNUR and CDNURA, partitioned by the pair of Type and NoteType; no GSTIN is
        /// used. The messages name the section: CDNUR for base rows and CDNURA for amendments.
        /// TotalNoteValue is part of both keys, so notes with equal numbers but different totals
        /// stay apart.
        /// </summary>
        public static GSTR1Amendment FilterValidCDNURInvoices(GSTR1Amendment Gst1AData)
        {
            //cdnur
            var ctinscdnr = Gst1AData.DebitCreditNotesUnRegistted.CDNUR.Where(x => x.ctlUploadFlag != "U").Select(x => new { Type = x.Type, NoteType = x.NoteType }).Distinct();
            // Each distinct pair of Type and NoteType is visited once.
            foreach (var ctinItem in ctinscdnr)
            {
                // The key adds note date and number, original invoice number and date,
                // PreGSTRegime, differential percent and TotalNoteValue to the partition pair.
                var cdnrInvoices = Gst1AData.DebitCreditNotesUnRegistted.CDNUR.Where(x => x.ctlUploadFlag != "U" && x.Type == ctinItem.Type && x.NoteType == ctinItem.NoteType && x.ctlUploadFlag != "U").GroupBy(x => new { ctlUploadFlag = x.ctlUploadFlag, CheckSum = x.CheckSum, ActionFlag = x.ActionFlag, Type = x.Type, NoteType = x.NoteType, NoteDate = x.NoteDate, NoteNum = x.NoteNum, OrginalInvoiceNum = x.OrginalInvoiceNum, OrginalInvoiceDate = x.OrginalInvoiceDate, PreGSTRegime = x.PreGSTRegime, DifferentialPercent = x.DifferentialPercent, TotalNoteValue = x.TotalNoteValue }).Select(x => x.Key).ToList();
                foreach (var cdnrInv in cdnrInvoices)
                {
                    // Every key field is compared, so only rows identical in all of them receive
                    // the CDNUR text.
                    Gst1AData.DebitCreditNotesUnRegistted.CDNUR.Where(x => x.ctlUploadFlag == cdnrInv.ctlUploadFlag && x.CheckSum == cdnrInv.CheckSum && x.ActionFlag == cdnrInv.ActionFlag && x.Type == cdnrInv.Type && x.NoteType == cdnrInv.NoteType && x.NoteDate == cdnrInv.NoteDate && x.NoteNum == cdnrInv.NoteNum && x.OrginalInvoiceNum == cdnrInv.OrginalInvoiceNum && x.OrginalInvoiceDate == cdnrInv.OrginalInvoiceDate && x.PreGSTRegime == cdnrInv.PreGSTRegime && x.DifferentialPercent == cdnrInv.DifferentialPercent && x.TotalNoteValue == cdnrInv.TotalNoteValue && x.ctlUploadFlag != "U").ToList().ForEach(x => x.ctlError = "Duplicate records in CDNUR get removed while upload");
                }
            }

            //cdnura
            var ctinscdnra = Gst1AData.CDNURAmendment.CDNURA.Where(x => x.ctlUploadFlag != "U").Select(x => new { Type = x.Type, NoteType = x.NoteType }).Distinct();
            // Same pairing of Type and NoteType for the amendment rows.
            foreach (var ctinItem in ctinscdnra)
            {
                // OriginalNoteNum and OriginalNoteDate extend the CDNUR key, linking each
                // amendment to the note it changes.
                var cdnraInvoices = Gst1AData.CDNURAmendment.CDNURA.Where(x => x.ctlUploadFlag != "U" && x.Type == ctinItem.Type && x.NoteType == ctinItem.NoteType && x.ctlUploadFlag != "U").GroupBy(x => new { ctlUploadFlag = x.ctlUploadFlag, CheckSum = x.CheckSum, ActionFlag = x.ActionFlag, OriginalNoteNum = x.OriginalNoteNum, OriginalNoteDate = x.OriginalNoteDate, Type = x.Type, NoteType = x.NoteType, NoteNum = x.NoteNum, NoteDate = x.NoteDate, OrginalInvoiceNum = x.OrginalInvoiceNum, OrginalInvoiceDate = x.OrginalInvoiceDate, PreGSTRegime = x.PreGSTRegime, DifferentialPercent = x.DifferentialPercent, TotalNoteValue = x.TotalNoteValue }).Select(x => x.Key).ToList();
                foreach (var cdnraInv in cdnraInvoices)
                {
                    // Written rows get the CDNURA wording, separate from the base section.
                    Gst1AData.CDNURAmendment.CDNURA.Where(x => x.ctlUploadFlag == cdnraInv.ctlUploadFlag && x.CheckSum == cdnraInv.CheckSum && x.ActionFlag == cdnraInv.ActionFlag && x.OriginalNoteNum == cdnraInv.OriginalNoteNum && x.OriginalNoteDate == cdnraInv.OriginalNoteDate && x.Type == cdnraInv.Type && x.NoteType == cdnraInv.NoteType && x.NoteDate == cdnraInv.NoteDate && x.NoteNum == cdnraInv.NoteNum && x.OrginalInvoiceNum == cdnraInv.OrginalInvoiceNum && x.OrginalInvoiceDate == cdnraInv.OrginalInvoiceDate && x.PreGSTRegime == cdnraInv.PreGSTRegime && x.DifferentialPercent == cdnraInv.DifferentialPercent && x.TotalNoteValue == cdnraInv.TotalNoteValue && x.ctlUploadFlag != "U").ToList().ForEach(x => x.ctlError = "Duplicate records in CDNURA get removed while upload");
                }
            }






            // Returns the instance it received.
            return Gst1AData;
        }

        /// <summary>
        /// Groups issued-document rows by DocumnetDesr and maps each description to a numeric index
        /// through GetGstDocIndexById. When _DocIndex holds an entry with that Code, rows are
        /// written with "Document Type records must be unique". A row is written when its
        /// DocumentNo equals the index and its upload flag, CheckSum and ActionFlag match the key.
        /// </summary>
        public static GSTR1Amendment FilterDocumentIssuedInvoices(GSTR1Amendment Gst1AData)
        {
            // Descriptions are taken only from rows not flagged "U".
            var types = Gst1AData.Documnets.DocIssued.Where(x => x.ctlUploadFlag != "U").Select(x => x.DocumnetDesr).Distinct();
            foreach (string type in types)
            {
                // The key is only upload flag, CheckSum and ActionFlag. The description is not
                // part of the key; it only chooses which rows are grouped.
                var docIssued = Gst1AData.Documnets.DocIssued.Where(x => x.ctlUploadFlag != "U" && x.DocumnetDesr == type).GroupBy(x => new { ctlUploadFlag = x.ctlUploadFlag, CheckSum = x.CheckSum, ActionFlag = x.ActionFlag }).Select(x => x.Key).ToList();

                foreach (var docIs in docIssued)
                {
                    // The index depends only on the description, so it is the same for every key
                    // in this inner loop.
                    int DocNo = GSTR1ATools.GetGstDocIndexById(type);
                    // _DocIndex is searched by Code. When no entry has this Code, nothing is
                    // written for this description.
                    var List52 = GSTR1ATools._DocIndex.Where(x => x.Code == DocNo).ToList();
                    if (List52 != null && List52.Count > 0)
                    {

                        // The match uses DocumentNo rather than the description, so any row
                        // carrying this index number and the key's three values is written,
                        // whatever its description.
                        Gst1AData.Documnets.DocIssued.Where(x => x.DocumentNo == DocNo && x.ctlUploadFlag == docIs.ctlUploadFlag && x.CheckSum == docIs.CheckSum && x.ActionFlag == docIs.ActionFlag && x.ctlUploadFlag != "U").ToList().ForEach(x => x.ctlError = "Document Type records must be unique");
                    }
                }
            }

            // The same object is returned with the document messages applied.
            return Gst1AData;
        }


        /// <summary>
        /// Partitions the B2Bs rows by the pair of STIN and RTIN, then keys each partition by
        /// invoice number, date, value, ActionFlag, InvoiceType and POS.
        /// </summary>
        public static GSTR1Amendment FilterB2BDataEcom2b(GSTR1Amendment Gst1AData)
        {

            //B2B
            var b2BCTins = Gst1AData.B2Bs.Where(x => x.ctlUploadFlag != "U").Select(x => new {SellerGSTIN = x.STIN , RecipientGSTIN = x.RTIN }).Distinct();
            // Each distinct STIN and RTIN pair is handled once; anonymous-type Distinct compares
            // both values.
            foreach (var b2bTin in b2BCTins)
            {
                // Only non-"U" rows of the current pair are grouped.
                var b2bInvoices = Gst1AData.B2Bs.Where(x => x.STIN == b2bTin.SellerGSTIN && x.RTIN == b2bTin.RecipientGSTIN && x.ctlUploadFlag != "U").GroupBy(x => new { InvNo = x.InvNo, InvoiceDate = x.InvoiceDate, InvoiceValue = x.InvoiceValue ,  ActionFlag = x.ActionFlag, InvoiceType = x.InvoiceType, POS = x.POS}).Select(x => x.Key).ToList();
                foreach (var b2bInv in b2bInvoices)
                {
                    // STIN and RTIN are compared again so the write stays within the current pair.
                    Gst1AData.B2Bs.Where(x => x.STIN == b2bTin.SellerGSTIN && x.RTIN == b2bTin.RecipientGSTIN && x.InvNo == b2bInv.InvNo && x.ActionFlag == b2bInv.ActionFlag && x.InvoiceType == b2bInv.InvoiceType && x.POS == b2bInv.POS && x.ctlUploadFlag != "U").ToList().ForEach(x => x.ctlError = "Duplicate records in AA get removed while upload");
                }
            }

            // The passed-in object is returned.
            return Gst1AData;
        }




        /// <summary>
        /// Same approach for the B2BUrps rows, partitioned by RTIN alone.
        /// </summary>
        public static GSTR1Amendment FilterB2BUrpDataEcom2b(GSTR1Amendment Gst1AData)
        {

            //B2B
            var b2BCTins = Gst1AData.B2BUrps.Select(x => x.RTIN ).Distinct();
            // RTIN values are drawn from every row, including "U" rows. An RTIN found only on "U"
            // rows gives an empty key list, so nothing is written for it.
            foreach (var RTIN in b2BCTins)
            {
                // Uses the same six-field key as the B2Bs filter.
                var b2bInvoices = Gst1AData.B2BUrps.Where(x => x.RTIN == RTIN && x.ctlUploadFlag != "U").GroupBy(x => new { InvNo = x.InvNo, InvoiceDate = x.InvoiceDate, InvoiceValue = x.InvoiceValue, ActionFlag = x.ActionFlag, InvoiceType = x.InvoiceType, POS = x.POS }).Select(x => x.Key).ToList();
                foreach (var b2bInv in b2bInvoices)
                {
                    // Writes the "AA" text on non-"U" rows of this RTIN that match the key.
                    Gst1AData.B2BUrps.Where(x => x.RTIN == RTIN && x.InvNo == b2bInv.InvNo && x.ActionFlag == b2bInv.ActionFlag && x.InvoiceType == b2bInv.InvoiceType && x.POS == b2bInv.POS && x.ctlUploadFlag != "U").ToList().ForEach(x => x.ctlError = "Duplicate records in AA get removed while upload");
                }
            }

            // Returns the same instance.
            return Gst1AData;
        }

        /// <summary>
        /// Handles the B2BAs rows, partitioned by the pair of STIN and RTIN, with OriginalMonth
        /// added to the key. Rows are written with the "B2BA of 2b" wording.
        /// </summary>
        public static GSTR1Amendment FilterB2BaDataEcom2b(GSTR1Amendment Gst1AData)
        {
         

            //B2Ba
            var b2BaCTins = Gst1AData.B2BAs.Where(x => x.ctlUploadFlag != "U").Select(x => new { SellerGSTIN = x.STIN, RecipientGSTIN = x.RTIN }).Distinct();
            // Pairs come only from rows not flagged "U".
            foreach (var b2baTin in b2BaCTins)
            {
                // OriginalMonth heads the key, so the same invoice amended for different original
                // months forms separate keys.
                var b2baInvoices = Gst1AData.B2BAs.Where(x => x.STIN == b2baTin.SellerGSTIN && x.RTIN == b2baTin.RecipientGSTIN && x.ctlUploadFlag != "U").GroupBy(x => new { originalMonth = x.OriginalMonth, InvNo = x.InvNo, InvoiceDate = x.InvoiceDate, InvoiceValue = x.InvoiceValue, ActionFlag = x.ActionFlag, InvoiceType = x.InvoiceType, POS = x.POS }).Select(x => x.Key).ToList();
                foreach (var b2baInv in b2baInvoices)
                {
                    // All seven key fields plus the STIN and RTIN pair must match before the
                    // message is written.
                    Gst1AData.B2BAs.Where(x => x.STIN == b2baTin.SellerGSTIN && x.RTIN == b2baTin.RecipientGSTIN &&  x.OriginalMonth == b2baInv.originalMonth && x.InvNo == b2baInv.InvNo && x.InvoiceDate == b2baInv.InvoiceDate && x.InvoiceValue == b2baInv.InvoiceValue && x.ActionFlag == b2baInv.ActionFlag && x.InvoiceType == b2baInv.InvoiceType && x.POS == b2baInv.POS && x.ctlUploadFlag != "U").ToList().ForEach(x => x.ctlError = "Duplicate records in B2BA of 2b get removed while upload");
                }
            }



            // The object is returned after its B2BAs rows are marked.
            return Gst1AData;
        }


        /// <summary>
        /// Handles the B2BAUrps rows, partitioned by RTIN, with the same seven-field key as B2BAs.
        /// The message here says "B2BA" without the "of 2b" suffix.
        /// </summary>
        public static GSTR1Amendment FilterB2BaUrpDataEcom2b(GSTR1Amendment Gst1AData)
        {


            //B2Ba
            var b2BaCTins = Gst1AData.B2BAUrps.Select(x => x.RTIN).Distinct();
            // As in the B2BUrps filter, RTINs come from all rows, and a "U"-only RTIN produces no
            // keys.
            foreach (var RTIN in b2BaCTins)
            {
                // Groups the current RTIN's non-"U" rows by original month and invoice fields.
                var b2baInvoices = Gst1AData.B2BAUrps.Where(x => x.RTIN == RTIN && x.ctlUploadFlag != "U").GroupBy(x => new { originalMonth = x.OriginalMonth, InvNo = x.InvNo, InvoiceDate = x.InvoiceDate, InvoiceValue = x.InvoiceValue, ActionFlag = x.ActionFlag, InvoiceType = x.InvoiceType, POS = x.POS }).Select(x => x.Key).ToList();
                foreach (var b2baInv in b2baInvoices)
                {
                    // Writes the message on every non-"U" row of this RTIN that matches the key.
                    Gst1AData.B2BAUrps.Where(x => x.RTIN == RTIN && x.OriginalMonth == b2baInv.originalMonth && x.InvNo == b2baInv.InvNo && x.InvoiceDate == b2baInv.InvoiceDate && x.InvoiceValue == b2baInv.InvoiceValue && x.ActionFlag == b2baInv.ActionFlag && x.InvoiceType == b2baInv.InvoiceType && x.POS == b2baInv.POS && x.ctlUploadFlag != "U").ToList().ForEach(x => x.ctlError = "Duplicate records in B2BA get removed while upload");
                }
            }




            // Returns the same instance that was passed in.
            return Gst1AData;
        }
    }

}
