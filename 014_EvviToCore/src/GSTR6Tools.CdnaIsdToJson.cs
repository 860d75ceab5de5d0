/*
 * Turns the flat credit/debit note amendment rows and ISD document rows of a Gstr6 into the nested
 * lists of a Gstr6Json, skipping every row whose ctlUploadFlag is "U". Each method first picks
 * distinct group keys, then scans the whole source list again for each group to collect its
 * children, so run time grows with groups times rows. The target list is replaced, not appended
 * to, and both methods return 0. They share no state, and either can run first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvviTo.API;
using EvviTo.JsonModels;

namespace EvviTo.Core
{
    public static partial class GSTR6Tools
    {

        #region CDNA Part addition for uploading Online

        /// <summary>
        /// Builds cdna with one entry per distinct CTIN, each holding its notes ordered by NoteDate
        /// and then NoteNum, and each note holding its line items ordered by LineNo.
        /// </summary>
        public static int AssignCDNAtoJson(Gstr6 gstr6, Gstr6Json jGSTR6)
        {
            // id is never changed, so the method returns 0 whatever it builds.
            int id = 0;
            // A null or empty list makes `?.Count > 0` false, and any cdna already on jGSTR6 is
            // left as it was.
            if (gstr6.CreditDebitAmedment?.Count > 0)
            {
                // If every row is flagged "U", cdna ends up as an empty list, not null.
                jGSTR6.cdna = new List<Gstr6Json.Cdna>();
                // A null CTIN survives Distinct and forms its own group.
                foreach (var cdnas in gstr6.CreditDebitAmedment?.Where(x => x.ctlUploadFlag != "U").Select(x => x.CTIN).Distinct())
                {
                    Gstr6Json.Cdna cdna = new Gstr6Json.Cdna();

                    // Trimming applies only to the output; the filters below match on the raw
                    // CTIN, so "A " and "A" become two entries that both carry ctin "A".
                    if (cdnas == null) { cdna.ctin = cdnas; }
                    else cdna.ctin = cdnas?.ToString().Trim();
                    cdna.nt = new List<Gstr6Json.Cdna.Nt2>();
                    // Distinct on the anonymous type compares every listed field by value, so the
                    // many rows that share one note's header collapse to one note. OrderBy puts
                    // notes with a null NoteDate before dated ones.
                    foreach (var cdnant in gstr6.CreditDebitAmedment?.Where(x => x.ctlUploadFlag != "U" && x.CTIN == cdnas).Select(x => new { 
                        x.ctlUploadFlag, x.Checksum, x.ActionFlag, x.NoteType, x.NoteNum, x.NoteDate, x.InvoiceNum, x.InvoiceDate, x.Reason, x.PreGSTRegime, x.InvoiceValue, x.OriginalNoteNum, x.OriginalNoteDate, x.OrgSupplierGSTIN, x.PlaceOfSupply}).Distinct().OrderBy(x => x.NoteDate).ThenBy(x => x.NoteNum))
                    {
                        Gstr6Json.Cdna.Nt2 nt2 = new Gstr6Json.Cdna.Nt2();
                        nt2.flag = cdnant.ActionFlag;
                        nt2.chksum = cdnant.Checksum;
                        nt2.ntty = cdnant.NoteType;
                        // A null NoteDate leaves nt_dt at whatever default Nt2 gives it.
                        if (cdnant.NoteDate != null)
                            nt2.nt_dt = (DateTime)cdnant.NoteDate;
                        nt2.nt_num = cdnant.NoteNum;
                        if (cdnant.OriginalNoteDate != null)
                            nt2.ont_dt = (DateTime)cdnant.OriginalNoteDate;
                        nt2.ont_num = cdnant.OriginalNoteNum;
                        // A missing place of supply is sent as "", not null.
                        nt2.pos = cdnant?.PlaceOfSupply ?? "";
                        // A null InvoiceValue becomes 0, and a value such as 1250.50 becomes the
                        // double 1250.5.
                        nt2.val = (double)(cdnant?.InvoiceValue ?? 0);
                        nt2.rsn = cdnant.Reason;
                        nt2.ostin = cdnant.OrgSupplierGSTIN;

                        nt2.itms = new List<Gstr6Json.Cdna.Nt2.Itm4>();
                        // This filter also matches InvoiceNum, InvoiceDate, Reason, PreGSTRegime and
                        // InvoiceValue. So when two notes differ only in those fields, each one
                        // receives only its own line items.
                        foreach (var item in gstr6.CreditDebitAmedment?.Where(x => x.ctlUploadFlag != "U" && x.CTIN == cdnas && x.Checksum == cdnant.Checksum && x.ActionFlag == cdnant.ActionFlag && x.NoteType == cdnant.NoteType && x.NoteNum == cdnant.NoteNum && x.NoteDate == cdnant.NoteDate && x.OriginalNoteNum == cdnant.OriginalNoteNum && x.OriginalNoteDate == cdnant.OriginalNoteDate && x.OrgSupplierGSTIN == cdnant.OrgSupplierGSTIN && x.PlaceOfSupply == cdnant.PlaceOfSupply && x.InvoiceNum == cdnant.InvoiceNum && x.InvoiceDate == cdnant.InvoiceDate && x.Reason == cdnant.Reason && x.PreGSTRegime == cdnant.PreGSTRegime && x.InvoiceValue == cdnant.InvoiceValue).OrderBy(x => x.LineNo))
                        {
                            Gstr6Json.Cdna.Nt2.Itm4 cdn = new Gstr6Json.Cdna.Nt2.Itm4();
                            // Rows without a LineNo get item number 0, so several of them can
                            // share that number.
                            cdn.num = item?.LineNo ?? 0;
                            cdn.itm_det = new Gstr6Json.Cdna.Nt2.Itm4.ItmDet4();
                            var citem = new Gstr6Json.Cdna.Nt2.Itm4.ItmDet4();
                            // Null amounts become 0, so every item carries all six figures.
                            citem.rt = (double)(item?.Rate ?? 0);
                            citem.txval = (double)(item?.TaxableValue ?? 0);
                            citem.camt = (double)(item?.CGSTAmt ?? 0);
                            citem.samt = (double)(item?.SGSTAmt ?? 0);
                            citem.iamt = (double)(item?.IGSTAmt ?? 0);
                            citem.csamt = (double)(item?.InvCessAmt ?? 0);
                            cdn.itm_det = citem;

                            nt2.itms.Add(cdn);
                        }
                        cdna.nt.Add(nt2);
                    }
                    jGSTR6.cdna.Add(cdna);
                }
            }
            return id;
        }
        #endregion

        #region ISD Part addition for uploading Online json

        /// <summary>
        /// Builds isd with separate eligible and ineligible lists. Each list holds one entry per
        /// distinct GSTIN, TypeofUser and StateCode combination, and each entry holds its documents
        /// ordered by DocumentNum.
        /// </summary>
        public static int AssignISDtoJson(Gstr6 gstr6, Gstr6Json jGSTR6)
        {
            int id = 0;

            // A null gstr6 or an empty Isd list leaves jGSTR6.isd as it was.
            if (gstr6 != null && gstr6.Isd?.Count > 0)
            {
                // A fresh Isd is created, so a list type with no rows leaves that sublist at the
                // Isd default.
                jGSTR6.isd = new Gstr6Json.Isd();

                // Only the exact, case-sensitive values "Eligible" and "Ineligible" are handled,
                // and rows with any other DocumentListType are dropped. Distinct means each branch
                // runs at most once, so its list is not reset partway through.
                foreach (var item in gstr6?.Isd.Where(x => x.ctlUploadFlag != "U").Select(x => x.DocumentListType).Distinct())
                {
                    if (item == "Eligible")
                    {
                        jGSTR6.isd.elglst = new List<Gstr6Json.Isd.Elglst>();

                        // Null values in the key fields group together, and each group becomes one
                        // elglst entry.
                        foreach (var docelg in gstr6?.Isd.Where(x => x.ctlUploadFlag != "U" && x.DocumentListType == item).Select(x => new { x.GSTIN, x.TypeofUser, x.StateCode} ).Distinct().ToList())
                        {
                            Gstr6Json.Isd.Elglst elg = new Gstr6Json.Isd.Elglst();
                            elg.typ = docelg.TypeofUser;
                            elg.statecd = docelg.StateCode;
                            elg.cpty = docelg.GSTIN;
                            elg.doclst = new List<Gstr6Json.Isd.Elglst.Doclst>();
                            // DocumentNum is compared as a string, so "10" sorts before "9".
                            foreach (var inv in gstr6.Isd.Where(x => x.ctlUploadFlag != "U" && x.DocumentListType == item && x.GSTIN == docelg.GSTIN && x.TypeofUser == docelg.TypeofUser && x.StateCode == docelg.StateCode).OrderBy(x => x.DocumentNum))
                            {
                                Gstr6Json.Isd.Elglst.Doclst d = new Gstr6Json.Isd.Elglst.Doclst();
                                d.flag = inv.ActionFlag;
                                d.chksum = inv.CheckSum;
                                d.isd_docty = inv.ISDDocType;
                                d.docnum = inv?.DocumentNum ?? "";
                                // The inner if owns the else. A null DocumentDate leaves docdt
                                // untouched, while a value that fails to parse gives "". For a
                                // parsed day 5 of month 3, the output starts with "05-03-",
                                // followed by the four-digit year.
                                if (inv.DocumentDate != null)
                                    if (DateTime.TryParse(inv?.DocumentDate.ToString(), out DateTime docdt))
                                        d.docdt = docdt.ToString("dd-MM-yyyy");
                                    else d.docdt = "";
                                // A null CreditNo is sent as "", the same as a null DocumentNum.
                                d.crdnum = inv?.CreditNo ?? "";
                                if (inv.CreditDate != null)
                                    if (DateTime.TryParse(inv?.CreditDate.ToString(), out DateTime crddt))
                                        d.crddt = crddt.ToString("dd-MM-yyyy");
                                    else d.crddt = "";
                                // Fields are paired by prefix: iamti, samti and camti take the
                                // IGSTAmt values, iamts and samts take the SGSTAmt values, and
                                // iamtc and camtc take the CGSTAmt values. Each null amount
                                // becomes 0.
                                d.iamti = (double)(inv?.IGSTAmtIGST ?? 0);
                                d.samti = (double)(inv?.IGSTAmtSGST ?? 0);
                                d.camti = (double)(inv?.IGSTAmtCGST ?? 0);
                                d.iamts = (double)(inv?.SGSTAmtIGST ?? 0);
                                d.samts = (double)(inv?.SGSTAmtSGST ?? 0);
                                d.iamtc = (double)(inv?.CGSTAmtIGST ?? 0);
                                d.camtc = (double)(inv?.CGSTAmtCGST ?? 0);
                                d.csamt = (double)(inv?.InvCessAmt ?? 0);
                                elg.doclst.Add(d);
                            }
                            jGSTR6.isd.elglst.Add(elg);
                        }
                    }

                    // Mirrors the eligible branch with its own JSON types. The key fields are
                    // listed in a different order, but they are the same three, so the grouping is
                    // identical.
                    if (item == "Ineligible")
                    {
                        jGSTR6.isd.inelglst = new List<Gstr6Json.Isd.Inelglst>();

                        foreach (var docelg in gstr6?.Isd.Where(x => x.ctlUploadFlag != "U" && x.DocumentListType == item).Select(x => new { x.StateCode, x.TypeofUser, x.GSTIN}).Distinct().ToList())
                        {
                            Gstr6Json.Isd.Inelglst elg = new Gstr6Json.Isd.Inelglst();
                            elg.typ = docelg.TypeofUser;
                            elg.statecd = docelg.StateCode;
                            elg.cpty = docelg.GSTIN;
                            elg.doclst = new List<Gstr6Json.Isd.Inelglst.Doclst2>();
                            foreach (var inv in gstr6.Isd.Where(x => x.ctlUploadFlag != "U" && x.DocumentListType == item && x.GSTIN == docelg.GSTIN && x.TypeofUser == docelg.TypeofUser && x.StateCode == docelg.StateCode).OrderBy(x => x.DocumentNum))
                            {
                                Gstr6Json.Isd.Inelglst.Doclst2 d = new Gstr6Json.Isd.Inelglst.Doclst2();
                                d.flag = inv.ActionFlag;
                                d.chksum = inv.CheckSum;
                                d.isd_docty = inv.ISDDocType;
                                d.docnum = inv?.DocumentNum ?? "";
                                // The date rules match the eligible branch: a null date leaves
                                // docdt untouched, and an unparseable one gives "".
                                if (inv.DocumentDate != null)
                                    if (DateTime.TryParse(inv?.DocumentDate.ToString(), out DateTime docdt))
                                        d.docdt = docdt.ToString("dd-MM-yyyy");
                                    else d.docdt = "";
                                d.crdnum = inv?.CreditNo ?? "";
                                if (inv.CreditDate != null)
                                    if (DateTime.TryParse(inv?.CreditDate.ToString(), out DateTime crddt))
                                        d.crddt = crddt.ToString("dd-MM-yyyy");
                                    else d.crddt = "";
                                d.iamti = (double)(inv?.IGSTAmtIGST ?? 0);
                                d.samti = (double)(inv?.IGSTAmtSGST ?? 0);
                                d.camti = (double)(inv?.IGSTAmtCGST ?? 0);
                                d.iamts = (double)(inv?.SGSTAmtIGST ?? 0);
                                d.samts = (double)(inv?.SGSTAmtSGST ?? 0);
                                d.iamtc = (double)(inv?.CGSTAmtIGST ?? 0);
                                d.camtc = (double)(inv?.CGSTAmtCGST ?? 0);
                                d.csamt = (double)(inv?.InvCessAmt ?? 0);
                                elg.doclst.Add(d);
                            }
                            jGSTR6.isd.inelglst.Add(elg);
                        }
                    }
                }            
            }
            // id stays 0 here too, so the result carries no count of documents written.
            return id;
        }
        #endregion

    }
}
