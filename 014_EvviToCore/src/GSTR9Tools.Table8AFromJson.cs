/*
 * Flattens a deserialized JSON payload into the row collections of a Get8ADetails object. It
 * copies the header GSTIN and financial year, then walks six sections (b2b, b2ba, cdn, cdna, ecom,
 * ecoma) in that fixed order. Within each section, supplier entries are sorted by their MMyyyy
 * return period and then by supplier GSTIN, and every document under an entry becomes one new row
 * that carries the entry's supplier, period and filing date alongside the document's own fields.
 * Rows are appended to collections created on demand, so nothing already in the target is removed,
 * and the partial class also holds a shared static list of action flags and a small name/code pair
 * type.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using static EvviTo.Core.Gstr9;
using EvviTo.JsonModels;

namespace EvviTo.Core
{
    public partial class GSTR9Tools
    {
        /// <summary>
        /// Writes into dsGSTR8A's properties and collections and returns nothing. A null jGSTRGet8A
        /// leaves every collection untouched. The header fields are overwritten on each call, but
        /// the row collections only grow, so calling twice with the same payload yields each row
        /// twice.
        /// </summary>
        public static void ExtractGet8ADetailFromJSon(GSTR9Get8ADetailsJson jGSTRGet8A, Get8ADetails dsGSTR8A)
        {
            try
            {
                // When no target is passed, a fresh Get8ADetails is built so the section code
                // below always has an object to write into.
                if (dsGSTR8A == null)
                    dsGSTR8A = new Get8ADetails();

                if (jGSTRGet8A != null)
                {
                    // A missing gstin or fy becomes an empty string. fy is read again by the
                    // credit/debit note sections to choose which source fields identify a note.
                    dsGSTR8A.GSTIN = jGSTRGet8A?.gstin ?? "";
                    dsGSTR8A.FinancialYear = jGSTRGet8A?.fy ?? "";

                    // Each section makes sure its collection exists before checking for data.
                    // After a call with a non-null payload, all six collections are therefore
                    // non-null, even when their sections are empty or absent.
                    if (dsGSTR8A.B2B == null)
                        dsGSTR8A.B2B = new ObservableCollection<Get8ADetails.B2BInvoices>();

                    // A null or empty b2b list skips the section, because Count > 0 on a null list
                    // is a lifted comparison that evaluates to false.
                    if (jGSTRGet8A?.b2b?.Count > 0)
                    {
                        // Sorting parses rtnPrd as month then year, so periods order by date
                        // rather than by text. For example, "122022" (Dec 2022) comes before
                        // "012023" (Jan 2023), which a plain string sort would reverse. Entries
                        // sharing a period are then ordered by stin. The whole list is sorted
                        // before the first row is added. A null or malformed rtnPrd throws from
                        // ParseExact and ends the call, leaving rows from earlier sections already
                        // appended.
                        foreach (var data in jGSTRGet8A.b2b.OrderBy(x => DateTime.ParseExact(x.rtnPrd, "MMyyyy", CultureInfo.InvariantCulture)).ThenBy(x => x.stin))
                        {
                            // Documents keep their order within a supplier entry, and each one
                            // yields exactly one row.
                            foreach (var doc in data.documents)
                            {
                                // Supplier-level values (stin, rtnPrd, filingdt) are repeated onto
                                // every row, so each row stands alone once flattened.
                                Get8ADetails.B2BInvoices rowB2B = new Get8ADetails.B2BInvoices();
                                rowB2B.SupplierGstin = data?.stin ?? "";
                                rowB2B.ReturnPeriod = data?.rtnPrd ?? "";
                                rowB2B.Gstr2bPrd = doc?.gstr2bPrd ?? "";
                                rowB2B.InvoiceNo = doc?.inum ?? "";
                                // A date equal to default(DateTime), 01/01/0001, is treated as
                                // absent, and the row's InvoiceDate keeps whatever value the new
                                // row starts with. The same rule applies to every date copy in
                                // this method.
                                if (doc.idt != default(DateTime))
                                {
                                    rowB2B.InvoiceDate = doc.idt;
                                }
                                // Numeric amounts fall back to 0 and text fields to an empty
                                // string, so these copies never put nulls into a row.
                                rowB2B.InvoiceValue = doc?.val ?? 0;
                                rowB2B.PlaceOfSupply = doc?.pos ?? "";
                                rowB2B.ReverseCharge = doc?.rchrg ?? "";
                                rowB2B.InvoiceType = doc?.inv_typ ?? "";
                                rowB2B.IgstAmount = doc?.iamt ?? 0;
                                rowB2B.CgstAmount = doc?.camt ?? 0;
                                rowB2B.SgstAmount = doc?.samt ?? 0;
                                rowB2B.CessAmount = doc?.csamt ?? 0;
                                rowB2B.TaxableValue = doc?.txval ?? 0;
                                rowB2B.ItcEligible = doc?.iseligible ?? "";
                                rowB2B.ReasonForNonAccounting = doc?.reason ?? "";
                                // The filing date is kept as the raw string from the supplier
                                // entry and is not parsed.
                                rowB2B.DateOfFilingGstr1Or5OfSupplier = data?.filingdt ?? "";
                                //not in the pdf but available in the JSon file
                                if (doc.itcDtls != null)
                                {
                                    // The four actual-ITC amounts are copied only when itcDtls is
                                    // present. Otherwise these properties keep the new row's
                                    // defaults rather than being set to 0 explicitly.
                                    rowB2B.ActualITCIgst = doc.itcDtls?.igst ?? 0;
                                    rowB2B.ActualITCCgst = doc.itcDtls?.cgst ?? 0;
                                    rowB2B.ActualITCSgst = doc.itcDtls?.sgst ?? 0;
                                    rowB2B.ActualITCCess = doc.itcDtls?.cess ?? 0;
                                }
                                dsGSTR8A.B2B.Add(rowB2B);
                            }
                        }
                    }

                    // Amended invoices follow the same sort and flatten steps as b2b, adding the
                    // original invoice number and date, the declared amounts and itcRedReq.
                    if (dsGSTR8A.B2BA == null)
                        dsGSTR8A.B2BA = new ObservableCollection<Get8ADetails.B2BAInvoices>();

                    if (jGSTRGet8A?.b2ba?.Count > 0)
                    {
                        // Same ordering as b2b: chronological by rtnPrd, then by stin, with a
                        // malformed period stopping the whole call.
                        foreach (var data in jGSTRGet8A.b2ba.OrderBy(x => DateTime.ParseExact(x.rtnPrd, "MMyyyy", CultureInfo.InvariantCulture)).ThenBy(x => x.stin))
                        {
                            foreach (var doc in data.documents)
                            {
                                Get8ADetails.B2BAInvoices rowB2BA = new Get8ADetails.B2BAInvoices();
                                rowB2BA.SupplierGstin = data?.stin ?? "";
                                rowB2BA.ReturnPeriod = data?.rtnPrd ?? "";
                                // OriginalInvoiceNo and OriginalInvoiceDate come from oinum and
                                // oidt, while InvoiceNo and InvoiceDate come from inum and idt.
                                // Both the amended and the original reference therefore sit on one
                                // row.
                                rowB2BA.OriginalInvoiceNo = doc?.oinum ?? "";
                                rowB2BA.Gstr2bPrd = doc?.gstr2bPrd ?? "";
                                if (doc.oidt != default(DateTime))
                                {
                                    rowB2BA.OriginalInvoiceDate = doc.oidt;
                                }
                                rowB2BA.InvoiceNo = doc?.inum ?? "";
                                if (doc.idt != default(DateTime))
                                {
                                    rowB2BA.InvoiceDate = doc.idt;
                                }
                                rowB2BA.PlaceOfSupply = doc?.pos ?? "";
                                rowB2BA.ReverseCharge = doc?.rchrg ?? "";
                                rowB2BA.InvoiceType = doc?.inv_typ ?? "";
                                rowB2BA.IgstAmount = doc?.iamt ?? 0;
                                rowB2BA.CgstAmount = doc?.camt ?? 0;
                                rowB2BA.SgstAmount = doc?.samt ?? 0;
                                rowB2BA.CessAmount = doc?.csamt ?? 0;
                                rowB2BA.TaxableValue = doc?.txval ?? 0;
                                rowB2BA.ItcEligible = doc?.iseligible ?? "";
                                rowB2BA.ReasonForNonAccounting = doc?.reason ?? "";
                                rowB2BA.DateOfFilingGstr1Or5OfSupplier = data?.filingdt ?? "";
                                rowB2BA.ItcRedReq = doc?.itcRedReq ?? "";
                                // Declared amounts are stored as separate values next to
                                // IgstAmount and the other tax amounts; nothing here sums or
                                // compares them.
                                rowB2BA.DeclIgst = doc?.declIgst ?? 0;
                                rowB2BA.DeclCgst = doc?.declCgst ?? 0;
                                rowB2BA.DeclSgst = doc?.declSgst ?? 0;
                                rowB2BA.DeclCess = doc?.declCess ?? 0;
                                //not in the pdf but available in the JSon file
                                if (doc.itcDtls != null)
                                {
                                    rowB2BA.ActualITCIgst = doc.itcDtls?.igst ?? 0;
                                    rowB2BA.ActualITCCgst = doc.itcDtls?.cgst ?? 0;
                                    rowB2BA.ActualITCSgst = doc.itcDtls?.sgst ?? 0;
                                    rowB2BA.ActualITCCess = doc.itcDtls?.cess ?? 0;
                                }
                                dsGSTR8A.B2BA.Add(rowB2BA);
                            }
                        }
                    }

                    // Credit and debit notes share the b2b flow but map note identity differently
                    // depending on the financial year.
                    if (dsGSTR8A.CDN == null)
                        dsGSTR8A.CDN = new ObservableCollection<Get8ADetails.CreditDebitNotes>();

                    if (jGSTRGet8A?.cdn?.Count > 0)
                    {
                        foreach (var data in jGSTRGet8A.cdn.OrderBy(x => DateTime.ParseExact(x.rtnPrd, "MMyyyy", CultureInfo.InvariantCulture)).ThenBy(x => x.stin))
                        {
                            foreach (var doc in data.documents)
                            {
                                Get8ADetails.CreditDebitNotes rowCDN = new Get8ADetails.CreditDebitNotes();
                                rowCDN.SupplierGstin = data?.stin ?? "";
                                rowCDN.ReturnPeriod = data?.rtnPrd ?? "";
                                rowCDN.Gstr2bPrd = doc?.gstr2bPrd ?? "";

                                // The first four characters of fy are read as the starting year.
                                // "2023-24" gives 2023 and takes this branch, so inum and idt
                                // become the note number and date, and InvoiceNumber/InvoiceDate
                                // are not set. "2022-23" gives 2022 and takes the else branch. An
                                // fy shorter than four characters, or one not starting with
                                // digits, throws here. The test runs for every document even
                                // though fy is fixed for the payload.
                                if (!String.IsNullOrEmpty(jGSTRGet8A.fy) && Convert.ToInt32(jGSTRGet8A.fy.Substring(0, 4)) >= 2023)
                                {
                                    rowCDN.NoteNumber = doc?.inum ?? "";
                                    if (doc.idt != default(DateTime))
                                    {
                                        rowCDN.NoteDate = doc.idt;
                                    }
                                }
                                else
                                {
                                    // For earlier years, the note number and date come from nt_num
                                    // and nt_dt, and inum/idt are kept as the referenced invoice
                                    // number and date.
                                    rowCDN.NoteNumber = doc?.nt_num ?? "";
                                    if (doc.nt_dt != default(DateTime))
                                    {
                                        rowCDN.NoteDate = doc.nt_dt;
                                    }
                                    rowCDN.InvoiceNumber = doc?.inum ?? "";
                                    if (doc.idt != default(DateTime))
                                    {
                                        rowCDN.InvoiceDate = doc.idt;
                                    }
                                }
                                // NoteValue comes from val, and NoteSupplyType reuses inv_typ, the
                                // same field that fills InvoiceType in the invoice sections.
                                rowCDN.NoteValue = doc?.val ?? 0;
                                rowCDN.NoteType = doc?.ntty ?? "";
                                rowCDN.NoteSupplyType = doc?.inv_typ ?? "";
                                rowCDN.ReverseCharge = doc?.rchrg ?? "";
                                rowCDN.PlaceOfSupply = doc?.pos ?? "";
                                rowCDN.IgstAmount = doc?.iamt ?? 0;
                                rowCDN.CgstAmount = doc?.camt ?? 0;
                                rowCDN.SgstAmount = doc?.samt ?? 0;
                                rowCDN.CessAmount = doc?.csamt ?? 0;
                                rowCDN.TaxableValue = doc?.txval ?? 0;
                                rowCDN.ItcEligible = doc?.iseligible ?? "";
                                rowCDN.ReasonForNonAccounting = doc?.reason ?? "";
                                rowCDN.DateOfFilingGstr1Or5OfSupplier = data?.filingdt ?? "";
                                rowCDN.ItcRedReq = doc?.itcRedReq ?? "";
                                rowCDN.DeclIgst = doc?.declIgst ?? 0;
                                rowCDN.DeclCgst = doc?.declCgst ?? 0;
                                rowCDN.DeclSgst = doc?.declSgst ?? 0;
                                rowCDN.DeclCess = doc?.declCess ?? 0;
                                //not in the pdf but available in the JSon file
                                if (doc.itcDtls != null)
                                {
                                    rowCDN.ActualITCIgst = doc.itcDtls?.igst ?? 0;
                                    rowCDN.ActualITCCgst = doc.itcDtls?.cgst ?? 0;
                                    rowCDN.ActualITCSgst = doc.itcDtls?.sgst ?? 0;
                                    rowCDN.ActualITCCess = doc.itcDtls?.cess ?? 0;
                                }
                                dsGSTR8A.CDN.Add(rowCDN);
                            }
                        }
                    }

                    // Amended notes use the same year switch as cdn, with the original note number
                    // and date taken from ont_num and ont_dt first.
                    if (dsGSTR8A.CDNA == null)
                        dsGSTR8A.CDNA = new ObservableCollection<Get8ADetails.CreditDebitNotesAmended>();

                    if (jGSTRGet8A?.cdna?.Count > 0)
                    {
                        foreach (var data in jGSTRGet8A.cdna.OrderBy(x => DateTime.ParseExact(x.rtnPrd, "MMyyyy", CultureInfo.InvariantCulture)).ThenBy(x => x.stin))
                        {
                            foreach (var doc in data.documents)
                            {
                                Get8ADetails.CreditDebitNotesAmended rowCDNA = new Get8ADetails.CreditDebitNotesAmended();
                                rowCDNA.SupplierGstin = data?.stin ?? "";
                                rowCDNA.ReturnPeriod = data?.rtnPrd ?? "";
                                rowCDNA.Gstr2bPrd = doc?.gstr2bPrd ?? "";
                                rowCDNA.OriginalNoteNumber = doc?.ont_num ?? "";
                                if (doc.ont_dt != default(DateTime))
                                {
                                    rowCDNA.OriginalNoteDate = doc.ont_dt;
                                }
                                // OriginalNoteType here and NoteType below both read ntty, so the
                                // two always hold the same value on an amended note row.
                                rowCDNA.OriginalNoteType = doc?.ntty ?? "";

                                // Same cutoff as in cdn. A starting year of 2023 or later uses
                                // inum/idt for the note. An earlier year uses nt_num/nt_dt for the
                                // note and keeps inum/idt as the invoice reference.
                                if (!String.IsNullOrEmpty(jGSTRGet8A.fy) && Convert.ToInt32(jGSTRGet8A.fy.Substring(0, 4)) >= 2023)
                                {
                                    rowCDNA.NoteNumber = doc?.inum ?? "";
                                    if (doc.idt != default(DateTime))
                                    {
                                        rowCDNA.NoteDate = doc.idt;
                                    }
                                }
                                else
                                {
                                    rowCDNA.NoteNumber = doc?.nt_num ?? "";
                                    if (doc.nt_dt != default(DateTime))
                                    {
                                        rowCDNA.NoteDate = doc.nt_dt;
                                    }
                                    rowCDNA.InvoiceNumber = doc?.inum ?? "";
                                    if (doc.idt != default(DateTime))
                                    {
                                        rowCDNA.InvoiceDate = doc.idt;
                                    }
                                }
                                rowCDNA.NoteValue = doc?.val ?? 0;
                                rowCDNA.NoteType = doc?.ntty ?? "";
                                rowCDNA.NoteSupplyType = doc?.inv_typ ?? "";
                                rowCDNA.ReverseCharge = doc?.rchrg ?? "";
                                rowCDNA.PlaceOfSupply = doc?.pos ?? "";
                                rowCDNA.IgstAmount = doc?.iamt ?? 0;
                                rowCDNA.CgstAmount = doc?.camt ?? 0;
                                rowCDNA.SgstAmount = doc?.samt ?? 0;
                                rowCDNA.CessAmount = doc?.csamt ?? 0;
                                rowCDNA.TaxableValue = doc?.txval ?? 0;
                                rowCDNA.ItcEligible = doc?.iseligible ?? "";
                                rowCDNA.ReasonForNonAccounting = doc?.reason ?? "";
                                rowCDNA.DateOfFilingGstr1Or5OfSupplier = data?.filingdt ?? "";
                                rowCDNA.ItcRedReq = doc?.itcRedReq ?? "";
                                rowCDNA.DeclIgst = doc?.declIgst ?? 0;
                                rowCDNA.DeclCgst = doc?.declCgst ?? 0;
                                rowCDNA.DeclSgst = doc?.declSgst ?? 0;
                                rowCDNA.DeclCess = doc?.declCess ?? 0;
                                //not in the pdf but available in the JSon file
                                if (doc.itcDtls != null)
                                {
                                    rowCDNA.ActualITCIgst = doc.itcDtls?.igst ?? 0;
                                    rowCDNA.ActualITCCgst = doc.itcDtls?.cgst ?? 0;
                                    rowCDNA.ActualITCSgst = doc.itcDtls?.sgst ?? 0;
                                    rowCDNA.ActualITCCess = doc.itcDtls?.cess ?? 0;
                                }
                                dsGSTR8A.CDNA.Add(rowCDNA);
                            }
                        }
                    }

                    // E-commerce rows read their identity from the note-style source fields. The
                    // invoice number and date come from nt_num and nt_dt, not from inum and idt.
                    if (dsGSTR8A.ECOM == null)
                        dsGSTR8A.ECOM = new ObservableCollection<Get8ADetails.ECOMInvoices>();

                    if (jGSTRGet8A?.ecom?.Count > 0)
                    {
                        foreach (var data in jGSTRGet8A.ecom.OrderBy(x => DateTime.ParseExact(x.rtnPrd, "MMyyyy", CultureInfo.InvariantCulture)).ThenBy(x => x.stin))
                        {
                            foreach (var doc in data.documents)
                            {
                                Get8ADetails.ECOMInvoices rowECOM = new Get8ADetails.ECOMInvoices();
                                rowECOM.SupplierGstin = data?.stin ?? "";
                                rowECOM.ReturnPeriod = data?.rtnPrd ?? "";
                                rowECOM.Gstr2bPrd = doc?.gstr2bPrd ?? "";
                                // Because InvoiceNo draws on nt_num, an ecom document that carries
                                // only inum ends up with an empty InvoiceNo.
                                rowECOM.InvoiceNo = doc?.nt_num ?? "";
                                if (doc.nt_dt != default(DateTime))
                                {
                                    rowECOM.InvoiceDate = doc.nt_dt;
                                }
                                rowECOM.InvoiceType = doc?.inv_typ ?? "";
                                rowECOM.InvoiceValue = doc?.val ?? 0;
                                rowECOM.PlaceOfSupply = doc?.pos ?? "";
                                rowECOM.ReverseCharge = doc?.rchrg ?? "";
                                rowECOM.IgstAmount = doc?.iamt ?? 0;
                                rowECOM.CgstAmount = doc?.camt ?? 0;
                                rowECOM.SgstAmount = doc?.samt ?? 0;
                                rowECOM.CessAmount = doc?.csamt ?? 0;
                                rowECOM.TaxableValue = doc?.txval ?? 0;
                                rowECOM.ItcEligible = doc?.iseligible ?? "";
                                rowECOM.ReasonForNonAccounting = doc?.reason ?? "";
                                rowECOM.DateOfFilingGstr1Or5OfSupplier = data?.filingdt ?? "";
                                rowECOM.ItcRedReq = doc?.itcRedReq ?? "";
                                rowECOM.DeclIgst = doc?.declIgst ?? 0;
                                rowECOM.DeclCgst = doc?.declCgst ?? 0;
                                rowECOM.DeclSgst = doc?.declSgst ?? 0;
                                rowECOM.DeclCess = doc?.declCess ?? 0;
                                //not in the pdf but available in the JSon file
                                if (doc.itcDtls != null)
                                {
                                    rowECOM.ActualITCIgst = doc.itcDtls?.igst ?? 0;
                                    rowECOM.ActualITCCgst = doc.itcDtls?.cgst ?? 0;
                                    rowECOM.ActualITCSgst = doc.itcDtls?.sgst ?? 0;
                                    rowECOM.ActualITCCess = doc.itcDtls?.cess ?? 0;
                                }
                                dsGSTR8A.ECOM.Add(rowECOM);
                            }
                        }
                    }

                    // Amended e-commerce rows take the original reference from ont_num/ont_dt and
                    // the current reference from nt_num/nt_dt. Each value is written to both the
                    // invoice-named and the note-named properties of the row.
                    if (dsGSTR8A.ECOMA == null)
                        dsGSTR8A.ECOMA = new ObservableCollection<Get8ADetails.ECOMAInvoices>();

                    if (jGSTRGet8A?.ecoma?.Count > 0)
                    {
                        foreach (var data in jGSTRGet8A.ecoma.OrderBy(x => DateTime.ParseExact(x.rtnPrd, "MMyyyy", CultureInfo.InvariantCulture)).ThenBy(x => x.stin))
                        {
                            foreach (var adoc in data.documents)
                            {
                                Get8ADetails.ECOMAInvoices adod = new Get8ADetails.ECOMAInvoices();
                                adod.SupplierGstin = data?.stin ?? "";
                                adod.ReturnPeriod = data?.rtnPrd ?? "";
                                adod.Gstr2bPrd = adoc?.gstr2bPrd ?? "";
                                // ont_num and ont_dt fill OriginalInvoiceNo/OriginalInvoiceDate
                                // here and OrgNoteNo/OrgNoteDate further down, so those pairs
                                // always hold the same values.
                                adod.OriginalInvoiceNo = adoc?.ont_num ?? "";
                                if (adoc.ont_dt != default(DateTime))
                                {
                                    adod.OriginalInvoiceDate = adoc.ont_dt;
                                }
                                adod.InvoiceNo = adoc?.nt_num ?? "";
                                if (adoc.nt_dt != default(DateTime))
                                {
                                    adod.InvoiceDate = adoc.nt_dt;
                                }
                                adod.PlaceOfSupply = adoc?.pos ?? "";
                                adod.ReverseCharge = adoc?.rchrg ?? "";
                                adod.InvoiceType = adoc?.inv_typ ?? "";
                                adod.IgstAmount = adoc?.iamt ?? 0;
                                adod.CgstAmount = adoc?.camt ?? 0;
                                adod.SgstAmount = adoc?.samt ?? 0;
                                adod.CessAmount = adoc?.csamt ?? 0;
                                adod.TaxableValue = adoc?.txval ?? 0;
                                adod.ItcEligible = adoc?.iseligible ?? "";
                                adod.ReasonForNonAccounting = adoc?.reason ?? "";
                                adod.DateOfFilingGstr1Or5OfSupplier = data?.filingdt ?? "";
                                adod.OrgNoteNo = adoc?.ont_num ?? "";
                                if (adoc.ont_dt != default(DateTime))
                                {
                                    adod.OrgNoteDate = adoc.ont_dt;
                                }
                                // The original note type comes from ontty, which is separate from
                                // ntty, the source of NoteType.
                                adod.OrgNoteType = adoc?.ontty ?? "";
                                adod.OrgNoteNo = adoc?.ont_num ?? "";
                                // NoteDate repeats nt_dt, so it always matches the InvoiceDate set
                                // above.
                                if (adoc.nt_dt != default(DateTime))
                                {
                                    adod.NoteDate = adoc.nt_dt;
                                }
                                adod.NoteType = adoc?.ntty ?? "";
                                adod.ItcRedReq = adoc?.itcRedReq ?? "";
                                adod.DeclIgst = adoc?.declIgst ?? 0;
                                adod.DeclCgst = adoc?.declCgst ?? 0;
                                adod.DeclSgst = adoc?.declSgst ?? 0;
                                adod.DeclCess = adoc?.declCess ?? 0;
                                //not in the pdf but available in the JSon file
                                if (adoc.itcDtls != null)
                                {
                                    adod.ActualITCIgst = adoc.itcDtls?.igst ?? 0;
                                    adod.ActualITCCgst = adoc.itcDtls?.cgst ?? 0;
                                    adod.ActualITCSgst = adoc.itcDtls?.sgst ?? 0;
                                    adod.ActualITCCess = adoc.itcDtls?.cess ?? 0;
                                }
                                // Each row is added as soon as it is built, so observers of the
                                // ObservableCollection receive one change notification per
                                // document.
                                dsGSTR8A.ECOMA.Add(adod);
                            }
                        }
                    }
                }


            }
            catch (Exception ex)
            {
                // Any exception from parsing or mapping reaches the caller, and rows added before
                // the failure stay in the collections.
                throw ex;
            }
        }




        /// <summary>
        /// The property is static and settable, so one list instance is shared by every caller, and
        /// reassigning or editing it changes what all of them see. It starts with three entries,
        /// one of them the empty string.
        /// </summary>
        public static List<string> ActionFlagAllowedList { get; set; } = new List<string>()
        { "D", "A", "" };  //DO NOT CHANGE ACTION FLAGS ARE AS PER GST PORTAL

        /// <summary>
        /// A plain pair of a string name and an integer code, with no validation or equality logic
        /// of its own.
        /// </summary>
        public class ListCodeIntItem
        {
            public string Name { get; set; }
            public int Code { get; set; }
        }

    }



}
