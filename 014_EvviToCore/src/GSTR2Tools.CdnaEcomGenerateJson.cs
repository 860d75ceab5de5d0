/*
 * Builds the credit/debit note amendment (cdna), e-commerce invoice (ecom) and e-commerce
 * amendment (ecoma) sections of a Gstr2Json from the matching row lists on a Gstr2. Each method
 * works the same way. It skips when its source list is null or empty, otherwise replaces its
 * target list and walks each distinct supplier CTIN. It collapses that supplier's rows into one
 * header per group key, then attaches each matching row as a numbered item. The three methods read
 * and write separate lists, so no call order is required between them.
 */
using System.Collections.Generic;
using System.Linq;
using System.Security.Principal;
using EvviTo.JsonModels;

namespace EvviTo.Core
{
    public static partial class GSTR2Tools
    {

        /// <summary>
        /// Holds the codes D, A, M, R, P, U and N plus the empty string; the list is public and
        /// settable, so callers can change or swap it at run time.
        /// </summary>
        public static List<string> ActionFlagAllowedList { get; set; } = new List<string> {"D","A","M","R","P","U","N",""};

        /// <summary>
        /// Generate Json from credit/debit note amendment tables
        /// </summary>
        /// <param name="gstr2"></param>
        /// <param name="jgstr2"></param>
        /// <returns></returns>
        public static int GenerateCDNAtoJson(Gstr2 gstr2, Gstr2Json jgstr2)
        {
            // Nothing below changes this, so the method returns 0 whether or not any notes were
            // written.
            var retval = 0;
            // Fallback item number for rows without a line number; reset to 1 before each note's
            // items are read.
            var b2bLineNum = 1;
            // A null list makes the ?. yield null, and null > 0 is false, so a null or empty list
            // leaves jgstr2.cdna as it was.
            if (gstr2.CreditDebitsAmendment?.Count > 0)
            {
                // Any cdna list already on jgstr2 is replaced here, not appended to.
                jgstr2.cdna = new List<Gstr2Json.Cdna>();

                // A null CTIN forms its own supplier entry, and the == filters below then match
                // only rows whose CTIN is also null.
                var vendorGSTIN = gstr2.CreditDebitsAmendment.Select(x => x.CTIN).Distinct();
                foreach (var cTin in vendorGSTIN)
                {
                    var cdna = new Gstr2Json.Cdna();
                    cdna.ctin = cTin;
                    cdna.nt = new List<Gstr2Json.Cdna.Nt>();
                    // Item rows are matched by supplier, note number, invoice number and invoice
                    // date, so two notes that cite the same invoice each get only their own rows.
                    var inner = gstr2.CreditDebitsAmendment.Where(x => x.CTIN == cTin).
                                Select(x => new
                                {
                                    x.ctlUploadFlag,
                                    x.ActionFlag,
                                    x.CheckSum,
                                    x.NoteType,
                                    x.NoteNum,
                                    x.NoteDate,
                                    x.OriginalNoteNum,
                                    x.OriginalNoteDate,
                                    x.Reason,
                                    x.PreGSTRegime,
                                    x.InvoiceNum,
                                    x.InvoiceDate,
                                    x.NoteValue
                                }).GroupBy(x => new { x.NoteType, x.NoteNum, x.NoteDate, x.InvoiceNum, x.InvoiceDate }).Select(g => g.First()).
                                OrderBy(x => x.NoteType).
                                ThenBy(x => x.NoteDate).
                                ThenBy(x => x.NoteNum);
                    // Rows are grouped on the note and the invoice it cites, so a note spread over
                    // several rows, even with differing flags or checksum, is written once, taken
                    // from its first row, with its full item list.
                    foreach (var cdn in inner)
                    {
                        var nt = new Gstr2Json.Cdna.Nt();
                        // Header fields come from the group's first row; null text fields become
                        // empty strings and a null NoteValue becomes 0.
                        nt.chksum = cdn?.CheckSum ?? "";
                        nt.nt_num = cdn?.NoteNum ?? "";
                        // Dates are assigned only when present, so a missing note, original-note
                        // or invoice date leaves that Nt property as the new object holds it.
                        if (cdn.NoteDate != null)
                            nt.nt_dt = cdn.NoteDate.Value;
                        nt.ont_num = cdn?.OriginalNoteNum ?? "";
                        if (cdn.OriginalNoteDate != null)
                            nt.ont_dt = cdn.OriginalNoteDate.Value;
                        nt.p_gst = cdn?.PreGSTRegime ?? "";
                        nt.inum = cdn?.InvoiceNum ?? "";
                        if (cdn.InvoiceDate != null)
                            nt.idt = cdn.InvoiceDate.Value;
                        // NoteType has no fallback, so a null type passes through as null.
                        nt.ntty = cdn.NoteType;
                        nt.val = cdn?.NoteValue ?? 0;
                        nt.itms = new List<Gstr2Json.Cdna.Nt.Itm3>();

                        b2bLineNum = 1;
                        // The filter fixes CTIN, so ordering by CTIN then Id is in effect ordering
                        // by Id. Every row of the supplier is read here, whatever its
                        // ctlUploadFlag.
                        foreach (var linInv in gstr2.CreditDebitsAmendment.Where(x => x.CTIN == cTin && x.NoteNum == cdn.NoteNum &&
                           x.InvoiceNum == cdn.InvoiceNum && x.InvoiceDate == cdn.InvoiceDate).OrderBy(x => x.CTIN).ThenBy(x => x.Id))
                        {
                            var itm = new Gstr2Json.Cdna.Nt.Itm3();
                            // A LineNo of 0 falls back to the running counter, and a null LineNo
                            // reaches the counter through ??; any other value is kept. For rows
                            // ordered by Id with LineNo 0, 5, 0 the items get num 1, 5, 3.
                            if (linInv == null || linInv.LineNo == 0)
                                itm.num = b2bLineNum;
                            else
                                itm.num = linInv?.LineNo ?? b2bLineNum;
                            itm.itm_det = new Gstr2Json.Cdna.Nt.ItmDet3();
                            // Each amount and the rate default to 0 when the row holds null.
                            itm.itm_det.camt = linInv?.CGSTAmt ?? 0;
                            itm.itm_det.csamt = linInv?.InvCessAmt ?? 0;
                            itm.itm_det.iamt = linInv?.IGSTAmt ?? 0;
                            itm.itm_det.rt = linInv?.Rate ?? 0;
                            itm.itm_det.samt = linInv?.SGSTAmt ?? 0;
                            itm.itm_det.txval = linInv?.TaxableValue ?? 0;
                            nt.itms.Add(itm);
                            // The counter advances for every row, numbered or not, so it always
                            // equals the row's 1-based position.
                            b2bLineNum++;
                        }

                        // Each note has at least one item, because the row its header was built
                        // from meets every condition of the item filter.
                        cdna.nt.Add(nt);
                    }
                    // A supplier entry is added only after all of its notes are built.
                    jgstr2.cdna.Add(cdna);
                }
            }
            return retval;
        }


        /// <summary>
        /// Generate Json from e-commerce invoice tables
        /// </summary>
        /// <param name="gstr2"></param>
        /// <param name="jgstr2"></param>
        /// <returns></returns>
        public static int GenerateEcomtoJson(Gstr2 gstr2, Gstr2Json jgstr2)
        {
            // Nothing below changes this, so the method returns 0.
            var retval = 0;
            // Set to 1 before each invoice's items, so the first fallback number is 1, not 0.
            var ecomlNNumber = 0;
            // A null or empty EcomInvs list leaves jgstr2.ecom as it was; otherwise the existing
            // list is replaced below.
            if (gstr2.EcomInvs?.Count > 0)
            {
                jgstr2.ecom = new List<Gstr2Json.ECOM>();
                // Suppliers are taken from all rows, before the "U" filter, so a supplier whose
                // rows are all flagged "U" still gets an entry with an empty invoice list.
                var vendorGSTIN = gstr2.EcomInvs.Select(x => x.CTIN).Distinct();
                
                foreach (var ecomeCTin in vendorGSTIN)
                {
                    var ecom = new Gstr2Json.ECOM();
                    ecom.ctin = ecomeCTin;
                    ecom.inv = new List<Gstr2Json.ECOM.Inv>();

                    // Rows are grouped on the fields the items below are matched on, so rows of
                    // one invoice that differ only in value, ActionFlag or ctlUploadFlag give one
                    // entry taken from the first row. Rows that differ in CheckSum still produce
                    // separate invoice entries, each with its own rows.
                    var inner = gstr2.EcomInvs.
                                Where(x => x.CTIN == ecomeCTin && x.ctlUploadFlag != "U").
                                Select(x => new
                                {
                                    x.InvoiceType,
                                    x.InvoiceDate,
                                    x.InvoiceNum,
                                    x.InvoiceValue,
                                    x.ctlUploadFlag,
                                    x.ActionFlag,
                                    x.CheckSum,
                                    x.POS,
                                    x.ReverseCharge,
                                }).GroupBy(x => new { x.InvoiceType, x.InvoiceDate, x.InvoiceNum, x.POS, x.ReverseCharge, x.CheckSum }).Select(g => g.First()).
                                OrderBy(x => x.InvoiceType).
                                ThenBy(x => x.InvoiceDate).
                                ThenBy(x => x.InvoiceNum);

                    foreach (var ecomInv in inner)
                    {
                        var ecominv = new Gstr2Json.ECOM.Inv();
                        // Header values come from the group's first row: null text becomes an
                        // empty string, a null InvoiceValue becomes 0, and a null InvoiceDate
                        // leaves idt unset.
                        ecominv.chksum = ecomInv?.CheckSum ?? "";
                        if (ecomInv.InvoiceDate != null)
                            ecominv.idt = ecomInv.InvoiceDate.Value;
                        ecominv.inum = ecomInv?.InvoiceNum ?? "";
                        ecominv.inv_typ = ecomInv?.InvoiceType ?? "";
                        ecominv.pos = ecomInv?.POS ?? "";
                        ecominv.val = ecomInv?.InvoiceValue ?? 0;
                        ecominv.rchrg = ecomInv?.ReverseCharge ?? "";
                        ecominv.itms = new List<Gstr2Json.ECOM.Inv.Itm>();

                        // Item numbering restarts at 1 for every invoice.
                        ecomlNNumber = 1;
                        // Items for e-commerce invoices are read from the same EcomInvs table as the
                        // headers.
                        // CheckSum is part of the match, so a row whose checksum differs from the
                        // header is not attached.
                        foreach (var b2bInv in gstr2.EcomInvs.Where(x => x.CTIN == ecomeCTin
                                    && x.ctlUploadFlag != "U" &&
                                    x.InvoiceNum == ecomInv.InvoiceNum &&
                                    x.InvoiceDate == ecomInv.InvoiceDate &&
                                    x.InvoiceType == ecomInv.InvoiceType &&
                                    x.POS == ecomInv.POS &&
                                    x.ReverseCharge == ecomInv.ReverseCharge &&
                                    x.CheckSum == ecomInv.CheckSum
                                    ).OrderBy(x => x.LineNo))
                        {
                            var itm = new Gstr2Json.ECOM.Inv.Itm();
                            // Rows are ordered by LineNo, so rows with LineNo 0 sort first and
                            // take their position as number. LineNo 0, 0, 7 give num 1, 2, 7.
                            if (b2bInv == null || b2bInv.LineNo == 0)
                                itm.num = ecomlNNumber;
                            else
                                itm.num = b2bInv?.LineNo ?? ecomlNNumber;
                            itm.itm_det = new Gstr2Json.ECOM.Inv.Itm.ItmDet();
                            // Each amount and the rate default to 0 when the row holds null.
                            itm.itm_det.csamt = b2bInv?.InvCessAmt ?? 0;
                            itm.itm_det.iamt = b2bInv?.IGSTAmt ?? 0;
                            itm.itm_det.camt = b2bInv?.CGSTAmt ?? 0;
                            itm.itm_det.samt = b2bInv?.SGSTAmt ?? 0;
                            itm.itm_det.rt = b2bInv?.Rate ?? 0;
                            itm.itm_det.txval = b2bInv?.TaxableValue ?? 0;

                            ecominv.itms.Add(itm);
                            ecomlNNumber++;
                        }

                        // Each invoice holds at least the row it was built from, since that row
                        // meets every condition of the item filter.
                        ecom.inv.Add(ecominv);
                    }
                    // The supplier entry is added even when its invoice list is empty.
                    jgstr2.ecom.Add(ecom);
                }
            }
            // Nothing above changes this, so the method returns 0.
            return retval;
        }

        /// <summary>
        /// Generate Json from e-commerce invoice amendment tables
        /// </summary>
        /// <param name="gstr2"></param>
        /// <param name="jgstr2"></param>
        /// <returns></returns>
        public static int GenerateEcomatoJson(Gstr2 gstr2, Gstr2Json jgstr2)
        {
            // Nothing below changes this, so the method returns 0.
            var retval = 0;
            // Set to 1 before each amended invoice's items, so the first fallback number is 1.
            var ecomalNNumber = 0;
            // A null or empty EcomaInvs list leaves jgstr2.ecoma as it was; otherwise the existing
            // list is replaced below.
            if (gstr2.EcomaInvs?.Count > 0)
            {
                jgstr2.ecoma = new List<Gstr2Json.ECOMA>();
                // Suppliers are taken before the "U" filter, so a supplier whose rows are all
                // flagged "U" still gets an entry with an empty invoice list.
                var vendorGSTIN = gstr2.EcomaInvs.Select(x => x.CTIN).Distinct();
                
                foreach (var ecomaCTin in vendorGSTIN)
                {
                    var ecoma = new Gstr2Json.ECOMA();
                    ecoma.ctin = ecomaCTin;
                    ecoma.inv = new List<Gstr2Json.ECOMA.Inv>();

                    // Rows collapse into one header only when type, date, number, POS, reverse
                    // charge, original invoice number and date and CheckSum all agree. Rows
                    // differing only in InvoiceValue, ActionFlag or ctlUploadFlag merge, and the
                    // first row's value is kept.
                    var inner = gstr2.EcomaInvs.
                                Where(x => x.CTIN == ecomaCTin && x.ctlUploadFlag != "U").Select(x => new
                                {
                                    x.InvoiceType,
                                    x.InvoiceDate,
                                    x.InvoiceNum,
                                    x.InvoiceValue,
                                    x.OriginalInvoiceNum,
                                    x.OriginalInvoiceDate,
                                    x.ctlUploadFlag,
                                    x.ActionFlag,
                                    x.CheckSum,
                                    x.POS,
                                    x.ReverseCharge,
                                }).GroupBy(x => new { x.InvoiceType, x.InvoiceDate, x.InvoiceNum, x.POS, x.ReverseCharge, x.OriginalInvoiceDate, x.OriginalInvoiceNum, x.CheckSum }).Select(g => g.First()).
                                OrderBy(x => x.InvoiceType).
                                ThenBy(x => x.InvoiceDate).
                                ThenBy(x => x.InvoiceNum);

                    foreach (var ecomaInv in inner)
                    {
                        var ecomainv = new Gstr2Json.ECOMA.Inv();
                        // Header values come from the group's first row: null text becomes an
                        // empty string and a null InvoiceValue becomes 0.
                        ecomainv.chksum = ecomaInv?.CheckSum ?? "";
                        if (ecomaInv.InvoiceDate != null)
                            ecomainv.idt = ecomaInv.InvoiceDate.Value;
                        ecomainv.inum = ecomaInv?.InvoiceNum ?? "";
                        // The original invoice date, like the invoice date, is written only when
                        // present; otherwise oidt stays unset.
                        if (ecomaInv.OriginalInvoiceDate != null)
                            ecomainv.oidt = ecomaInv.OriginalInvoiceDate.Value;
                        ecomainv.oinum = ecomaInv?.OriginalInvoiceNum ?? "";
                        ecomainv.inv_typ = ecomaInv?.InvoiceType ?? "";
                        ecomainv.pos = ecomaInv?.POS ?? "";
                        ecomainv.val = ecomaInv?.InvoiceValue ?? 0;
                        ecomainv.rchrg = ecomaInv?.ReverseCharge ?? "";
                        ecomainv.itms = new List<Gstr2Json.ECOMA.Inv.Itm>();

                        // Item numbering restarts at 1 for every amended invoice.
                        ecomalNNumber = 1;
                        // Items are read from the same EcomaInvs table as the headers. The match
                        // repeats every field the headers are grouped on, so each header gets only
                        // its own rows.
                        foreach (var b2baInv in gstr2.EcomaInvs.Where(x => x.CTIN == ecomaCTin
                                    && x.ctlUploadFlag != "U" &&
                                    x.InvoiceNum == ecomaInv.InvoiceNum &&
                                    x.InvoiceDate == ecomaInv.InvoiceDate &&
                                    x.InvoiceType == ecomaInv.InvoiceType &&
                                    x.POS == ecomaInv.POS &&
                                    x.ReverseCharge == ecomaInv.ReverseCharge &&
                                    x.OriginalInvoiceDate == ecomaInv.OriginalInvoiceDate &&
                                    x.OriginalInvoiceNum == ecomaInv.OriginalInvoiceNum &&
                                    x.CheckSum == ecomaInv.CheckSum
                                    ).OrderBy(x => x.LineNo))
                        {
                            var itm = new Gstr2Json.ECOMA.Inv.Itm();
                            // Rows are ordered by LineNo, so those with LineNo 0 come first and
                            // are numbered by position. LineNo 0, 3 give num 1, 3.
                            if (b2baInv == null || b2baInv.LineNo == 0)
                                itm.num = ecomalNNumber;
                            else
                                itm.num = b2baInv?.LineNo ?? ecomalNNumber;
                            itm.itm_det = new Gstr2Json.ECOMA.Inv.Itm.ItmDet();
                            // Each amount and the rate default to 0 when the row holds null.
                            itm.itm_det.csamt = b2baInv?.InvCessAmt ?? 0;
                            itm.itm_det.iamt = b2baInv?.IGSTAmt ?? 0;
                            itm.itm_det.camt = b2baInv?.CGSTAmt ?? 0;
                            itm.itm_det.samt = b2baInv?.SGSTAmt ?? 0;
                            itm.itm_det.rt = b2baInv?.Rate ?? 0;
                            itm.itm_det.txval = b2baInv?.TaxableValue ?? 0;

                            ecomainv.itms.Add(itm);
                            ecomalNNumber++;
                        }

                        // Each amended invoice holds at least the row its header came from, since
                        // that row meets every condition of the item filter.
                        ecoma.inv.Add(ecomainv);
                    }
                    jgstr2.ecoma.Add(ecoma);
                }
            }
            // Nothing above changes this, so the method returns 0.
            return retval;
        }

    }
}
