/*
 * Turns the Gstr4 model's flat rows into the nested sections of a Gstr4Json payload. b2b and b2ba
 * are grouped by supplier and then invoice, b2bur and cdnura by invoice or note, txos goes into
 * one entry, and txosa, at, ata and txpd are grouped by their header fields. Every method first
 * skips rows whose ctlUploadFlag is "U", then takes distinct header values to form one JSON entry
 * each. It then queries the same list again for the rows of that header and turns each into a
 * line. An action flag is copied only when ActionFlagAllowedList contains it, and each method
 * returns a count whose unit differs by section.
 */
using System.Collections.Generic;
using System.Linq;
using EvviTo.JsonModels;
using static EvviTo.Core.GSTR1Tools;

namespace EvviTo.Core
{
    public static partial class GSTR4Tools
    {
        /// <summary>
        /// Builds b2b entries grouped by supplier CTIN, each holding its distinct invoices ordered
        /// by date and number with their rate lines. Rows already uploaded ("U") are left out and a
        /// null or empty list leaves jgstr4.b2b untouched. Returns the number of invoices written.
        /// The reverse of ExtractB2BFromJSon.
        /// </summary>
        public static int AssignB2BtoJson(Gstr4 gstr4, Gstr4Json jgstr4)
        {
            // cnt counts inv entries across all suppliers, not rows or suppliers: suppliers with
            // three and two invoices return 5.
            int cnt = 0;
            // A null list fails this test because null > 0 is false. If every row is already
            // uploaded, b2b still becomes an empty list, so an earlier b2b is cleared and 0 is
            // returned.
            if (gstr4.B2BInvs?.Count > 0)
            {
                jgstr4.b2b = new List<Gstr4Json.B2B>();
                // Each distinct CTIN, null included, becomes one supplier entry.
                foreach (var Ctin in gstr4.B2BInvs.Where(x => x.ctlUploadFlag != "U").Select(x => x.CTIN).Distinct())
                {
                    var jB2B = new Gstr4Json.B2B { ctin = Ctin, inv = new List<Gstr4Json.B2B.Inv>() };
                    // The distinct key covers every header field, flag and checksum included. All
                    // rows of one invoice must agree on them to give a single inv entry. Rows of
                    // one invoice that differ in, say, InvoiceValue form separate entries, and
                    // each entry collects all of that invoice's lines through the line query
                    // below.
                    foreach (var inv in gstr4.B2BInvs.Where(x => x.ctlUploadFlag != "U" && x.CTIN == Ctin)
                        .Select(x => new { x.InvoiceNum, x.InvoiceDate, x.InvoiceValue, x.POS, x.ReverseCharge, x.InvoiceType, x.CheckSum, x.ActionFlag }).Distinct()
                        .OrderBy(x => x.InvoiceDate).ThenBy(x => x.InvoiceNum))
                    {
                        var jInv = new Gstr4Json.B2B.Inv();
                        jInv.chksum = inv?.CheckSum ?? "";
                        // A flag not in ActionFlagAllowedList leaves flag at the new object's
                        // initial value instead of copying an empty or unknown value.
                        if (ActionFlagAllowedList.Contains(inv?.ActionFlag ?? ""))
                            jInv.flag = inv?.ActionFlag ?? "";
                        jInv.inum = inv?.InvoiceNum ?? "";
                        // With no invoice date, idt keeps its initial value. Such invoices also
                        // sort ahead of dated ones, because OrderBy places a null date first.
                        if (inv.InvoiceDate != null)
                            jInv.idt = inv.InvoiceDate.Value;
                        jInv.val = inv?.InvoiceValue ?? 0;
                        jInv.pos = inv?.POS ?? "";
                        jInv.rchrg = inv?.ReverseCharge ?? "";
                        jInv.inv_typ = inv?.InvoiceType ?? "";
                        jInv.itms = new List<Gstr4Json.B2B.Inv.Itm>();
                        int srno = 1;
                        // Lines are matched on CTIN, invoice number and date only, so the same
                        // number under another date counts as another invoice. Sorting by LineNo
                        // fixes the line order before numbering.
                        foreach (var item in gstr4.B2BInvs.Where(x => x.ctlUploadFlag != "U" && x.CTIN == Ctin && x.InvoiceNum == inv.InvoiceNum && x.InvoiceDate == inv.InvoiceDate).OrderBy(x => x.LineNo))
                        {
                            // A LineNo of 0 is replaced by the line's position in the sorted
                            // lines: LineNo values 0, 0 and 5 give num 1, 2 and 5.
                            var jItm = new Gstr4Json.B2B.Inv.Itm { num = item.LineNo == 0 ? srno : item.LineNo };
                            jItm.itm_det = new Gstr4Json.B2B.Inv.Itm.ItmDet
                            {
                                rt = item?.Rate ?? 0,
                                txval = item?.TaxableValue ?? 0,
                                iamt = item?.IGSTAmt ?? 0,
                                camt = item?.CGSTAmt ?? 0,
                                samt = item?.SGSTAmt ?? 0,
                                csamt = item?.InvCessAmt ?? 0
                            };
                            jInv.itms.Add(jItm);
                            // srno moves on for every line, including lines that keep their own
                            // LineNo, so it always equals the line's position.
                            srno += 1;
                        }
                        jB2B.inv.Add(jInv);
                        cnt += 1;
                    }
                    // The supplier entry is added even if it ends up with no invoices; cnt is not
                    // affected by suppliers.
                    jgstr4.b2b.Add(jB2B);
                }
            }
            return cnt;
        }

        /// <summary>
        /// Builds b2ba entries the same way as AssignB2BtoJson, with the original invoice number and
        /// date of each amended invoice. The reverse of ExtractB2BAFromJSon.
        /// </summary>
        public static int AssignB2BAtoJson(Gstr4 gstr4, Gstr4Json jgstr4)
        {
            int cnt = 0;
            // The same null, empty and all-uploaded rules as b2b apply to b2ba.
            if (gstr4.B2BAInvs?.Count > 0)
            {
                jgstr4.b2ba = new List<Gstr4Json.B2BA>();
                foreach (var Ctin in gstr4.B2BAInvs.Where(x => x.ctlUploadFlag != "U").Select(x => x.CTIN).Distinct())
                {
                    var jB2BA = new Gstr4Json.B2BA { ctin = Ctin, inv = new List<Gstr4Json.B2BA.B2BAInv>() };
                    // The original number and date are part of the distinct key, so an amended
                    // invoice recorded against two different originals gives two inv entries.
                    foreach (var inv in gstr4.B2BAInvs.Where(x => x.ctlUploadFlag != "U" && x.CTIN == Ctin)
                        .Select(x => new { x.OriginalInvoiceNum, x.OriginalInvoiceDate, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue, x.POS, x.ReverseCharge, x.InvoiceType, x.CheckSum, x.ActionFlag }).Distinct()
                        .OrderBy(x => x.InvoiceDate).ThenBy(x => x.InvoiceNum))
                    {
                        var jInv = new Gstr4Json.B2BA.B2BAInv();
                        jInv.chksum = inv?.CheckSum ?? "";
                        if (ActionFlagAllowedList.Contains(inv?.ActionFlag ?? ""))
                            jInv.flag = inv?.ActionFlag ?? "";
                        // A missing original date leaves oidt at its initial value, just as a
                        // missing InvoiceDate leaves idt.
                        jInv.oinum = inv?.OriginalInvoiceNum ?? "";
                        if (inv.OriginalInvoiceDate != null)
                            jInv.oidt = inv.OriginalInvoiceDate.Value;
                        jInv.inum = inv?.InvoiceNum ?? "";
                        if (inv.InvoiceDate != null)
                            jInv.idt = inv.InvoiceDate.Value;
                        jInv.val = inv?.InvoiceValue ?? 0;
                        jInv.pos = inv?.POS ?? "";
                        jInv.rchrg = inv?.ReverseCharge ?? "";
                        jInv.inv_typ = inv?.InvoiceType ?? "";
                        jInv.itms = new List<Gstr4Json.B2BA.B2BAInv.B2BAItm>();
                        int srno = 1;
                        // Lines are matched on the amended invoice number and date within the
                        // CTIN. The original number and date play no part in which lines an entry
                        // gets.
                        foreach (var item in gstr4.B2BAInvs.Where(x => x.ctlUploadFlag != "U" && x.CTIN == Ctin && x.InvoiceNum == inv.InvoiceNum && x.InvoiceDate == inv.InvoiceDate).OrderBy(x => x.LineNo))
                        {
                            var jItm = new Gstr4Json.B2BA.B2BAInv.B2BAItm { num = item.LineNo == 0 ? srno : item.LineNo };
                            jItm.itm_det = new Gstr4Json.B2BA.B2BAInv.B2BAItm.B2BAItmDet
                            {
                                rt = item?.Rate ?? 0,
                                txval = item?.TaxableValue ?? 0,
                                iamt = item?.IGSTAmt ?? 0,
                                camt = item?.CGSTAmt ?? 0,
                                samt = item?.SGSTAmt ?? 0,
                                csamt = item?.InvCessAmt ?? 0
                            };
                            jInv.itms.Add(jItm);
                            srno += 1;
                        }
                        jB2BA.inv.Add(jInv);
                        cnt += 1;
                    }
                    jgstr4.b2ba.Add(jB2BA);
                }
            }
            return cnt;
        }

        /// <summary>
        /// Builds one b2bur entry per distinct invoice from unregistered suppliers, with its rate
        /// lines. The reverse of ExtractB2BURFromJSon.
        /// </summary>
        public static int AssignB2BURtoJson(Gstr4 gstr4, Gstr4Json jgstr4)
        {
            int cnt = 0;
            if (gstr4.B2burs?.Count > 0)
            {
                jgstr4.b2bur = new List<Gstr4Json.B2BUR>();
                // These rows have no supplier key, so each distinct combination of number, date,
                // value, POS, supply type, checksum and flag becomes its own b2bur entry.
                foreach (var inv in gstr4.B2burs.Where(x => x.ctlUploadFlag != "U")
                    .Select(x => new { x.InvoiceNum, x.InvoiceDate, x.InvoiceValue, x.POS, x.SupplyType, x.CheckSum, x.ActionFlag }).Distinct()
                    .OrderBy(x => x.InvoiceDate).ThenBy(x => x.InvoiceNum))
                {
                    var jInv = new Gstr4Json.B2BUR();
                    jInv.chksum = inv?.CheckSum ?? "";
                    if (ActionFlagAllowedList.Contains(inv?.ActionFlag ?? ""))
                        jInv.flag = inv?.ActionFlag ?? "";
                    jInv.inum = inv?.InvoiceNum ?? "";
                    if (inv.InvoiceDate != null)
                        jInv.idt = inv.InvoiceDate.Value;
                    jInv.val = inv?.InvoiceValue ?? 0;
                    jInv.pos = inv?.POS ?? "";
                    jInv.sply_ty = inv?.SupplyType ?? "";
                    jInv.itms = new List<Gstr4Json.B2BUR.Itm2>();
                    int srno = 1;
                    // Lines match on invoice number and date only, with no supplier field. Two
                    // unregistered invoices that share both collect each other's lines.
                    foreach (var item in gstr4.B2burs.Where(x => x.ctlUploadFlag != "U" && x.InvoiceNum == inv.InvoiceNum && x.InvoiceDate == inv.InvoiceDate).OrderBy(x => x.LineNo))
                    {
                        // LineNo is nullable here; null and 0 both fall back to the running
                        // position srno.
                        var jItm = new Gstr4Json.B2BUR.Itm2 { num = (item.LineNo ?? 0) == 0 ? srno : item.LineNo.Value };
                        jItm.itm_det = new Gstr4Json.B2BUR.Itm2.ItmDet2
                        {
                            rt = item?.Rate ?? 0,
                            txval = item?.TaxableValue ?? 0,
                            iamt = item?.IGSTAmt ?? 0,
                            camt = item?.CGSTAmt ?? 0,
                            samt = item?.SGSTAmt ?? 0,
                            csamt = item?.InvCessAmt ?? 0
                        };
                        jInv.itms.Add(jItm);
                        srno += 1;
                    }
                    jgstr4.b2bur.Add(jInv);
                    // cnt counts b2bur entries, one per distinct header.
                    cnt += 1;
                }
            }
            return cnt;
        }

        /// <summary>
        /// Builds one cdnura entry per distinct amended note to an unregistered person, as
        /// AssignCdnUrtoJson does for cdnur, adding the original note number and date. The reverse
        /// of ExtractCDNURAFromJSon.
        /// </summary>
        public static int AssignCdnUrAtoJson(Gstr4 gstr4, Gstr4Json jGSTR4)
        {
            int cnt = 0;
            if (gstr4.CDNURA?.Count > 0)
            {
                jGSTR4.cdnura = new List<Gstr4Json.CDNURA>();
                // NoteValue, PreGSTRegime, SupplyType and the original note fields are also in the
                // distinct key. All rows of a note must agree on them to yield one cdnura entry.
                foreach (var cdnura in gstr4.CDNURA.Where(x => x.ctlUploadFlag != "U")
                    .Select(x => new { x.OriginalNoteNum, x.OriginalNoteDate, x.NoteType, x.NoteNum, x.NoteDate, x.PreGSTRegime, x.InvoiceNum, x.InvoiceDate, x.NoteValue, x.InvoiceType, x.SupplyType, x.CheckSum, x.ActionFlag }).Distinct()
                    .OrderBy(x => x.NoteType).ThenBy(x => x.NoteDate).ThenBy(x => x.NoteNum))
                {
                    var jCDNURA = new Gstr4Json.CDNURA();
                    jCDNURA.chksum = cdnura?.CheckSum ?? "";
                    if (ActionFlagAllowedList.Contains(cdnura?.ActionFlag ?? ""))
                        jCDNURA.flag = cdnura?.ActionFlag ?? "";
                    jCDNURA.ont_num = cdnura?.OriginalNoteNum ?? "";
                    // ont_dt, nt_dt and idt are each set only when the source date exists, and
                    // otherwise keep their initial values.
                    if (cdnura.OriginalNoteDate != null)
                        jCDNURA.ont_dt = cdnura.OriginalNoteDate.Value;
                    jCDNURA.ntty = cdnura?.NoteType ?? "";
                    jCDNURA.nt_num = cdnura?.NoteNum ?? "";
                    if (cdnura.NoteDate != null)
                        jCDNURA.nt_dt = cdnura.NoteDate.Value;
                    jCDNURA.sply_ty = cdnura?.SupplyType ?? "";
                    jCDNURA.typ = cdnura?.InvoiceType ?? "";
                    jCDNURA.p_gst = cdnura?.PreGSTRegime ?? "";
                    jCDNURA.inum = cdnura?.InvoiceNum ?? "";
                    if (cdnura.InvoiceDate != null)
                        jCDNURA.idt = cdnura.InvoiceDate.Value;
                    jCDNURA.val = cdnura?.NoteValue ?? 0;
                    jCDNURA.itms = new List<Gstr4Json.CDNURA.CDNURAItm>();
                    int srno = 1;
                    // A note's lines are found by NoteType, NoteDate and NoteNum. The original
                    // note number and the invoice reference do not narrow the match.
                    foreach (var item in gstr4.CDNURA.Where(x => x.ctlUploadFlag != "U" && x.NoteType == cdnura.NoteType && x.NoteDate == cdnura.NoteDate && x.NoteNum == cdnura.NoteNum).OrderBy(x => x.LineNo))
                    {
                        // Numbering follows the b2b rule: a LineNo of 0 takes the running
                        // position.
                        var jItm = new Gstr4Json.CDNURA.CDNURAItm { num = item.LineNo == 0 ? srno : item.LineNo };
                        jItm.itm_det = new Gstr4Json.CDNURA.CDNURAItmDet
                        {
                            rt = item?.Rate ?? 0,
                            txval = item?.TaxableValue ?? 0,
                            iamt = item?.IGSTAmt ?? 0,
                            camt = item?.CGSTAmt ?? 0,
                            samt = item?.SGSTAmt ?? 0,
                            csamt = item?.InvCessAmt ?? 0
                        };
                        jCDNURA.itms.Add(jItm);
                        srno += 1;
                    }
                    jGSTR4.cdnura.Add(jCDNURA);
                    cnt += 1;
                }
            }
            return cnt;
        }

        /// <summary>
        /// Writes the tax on outward supplies (txos) as one entry holding a line per rate. The
        /// entry takes the flag and checksum of the first row not yet uploaded. The reverse of
        /// ExtractTaxOnOutSupplyFromJSon. Returns the number of rate lines written.
        /// </summary>
        public static int AssignTXOStoJson(Gstr4 gstr4, Gstr4Json jgstr4)
        {
            int cnt = 0;
            // ToList runs the upload filter once; rows then serves both the header taken from the
            // first row and the lines.
            var rows = gstr4.TaxOnOutwardSupply?.Where(x => x.ctlUploadFlag != "U").ToList();
            // Unlike the list sections, txos is assigned only when some row is not yet uploaded.
            // An all-uploaded list leaves any earlier txos in place and returns 0.
            if (rows?.Count > 0)
            {
                var jTxos = new Gstr4Json.TXOS();
                // first is the first qualifying row in list order, before the rate sort below.
                // Rows with different flags or checksums still give one entry, which carries only
                // the first row's values.
                var first = rows.First();
                jTxos.chksum = first?.CheckSum ?? "";
                if (ActionFlagAllowedList.Contains(first?.ActionFlag ?? ""))
                    jTxos.flag = first?.ActionFlag ?? "";
                jTxos.itms = new List<Gstr4Json.TXOS.Itm>();
                // Every qualifying row becomes a line with no grouping by rate: two rows at rate 5
                // give two rate-5 lines, sorted next to each other.
                foreach (var item in rows.OrderBy(x => x.Rate))
                {
                    jTxos.itms.Add(new Gstr4Json.TXOS.Itm
                    {
                        rt = item?.Rate ?? 0,
                        trnovr = item?.Turnover ?? 0,
                        camt = item?.CGSTAmt ?? 0,
                        samt = item?.SGSTAmt ?? 0
                    });
                    // cnt counts rate lines here, not entries.
                    cnt += 1;
                }
                jgstr4.txos = jTxos;
            }
            return cnt;
        }

        /// <summary>
        /// Builds txosa entries, one per original return period, action flag and checksum, each
        /// holding its rate lines. The reverse of ExtractTaxOnOutSupplyAmedmentFromJSon. Returns the
        /// number of entries written.
        /// </summary>
        public static int AssignTXOSAtoJson(Gstr4 gstr4, Gstr4Json jgstr4)
        {
            int cnt = 0;
            if (gstr4.TaxOnOutwardSupplyAmedment?.Count > 0)
            {
                jgstr4.txosa = new List<Gstr4Json.TXOSA>();
                // Rows that share original return period, action flag and checksum form one txosa
                // entry. One period whose rows carry two checksums yields two entries for that
                // period.
                foreach (var grp in gstr4.TaxOnOutwardSupplyAmedment.Where(x => x.ctlUploadFlag != "U").Select(x => new { x.OriginalReturnPeriod, x.ActionFlag, x.CheckSum }).Distinct())
                {
                    var jTxosa = new Gstr4Json.TXOSA();
                    jTxosa.chksum = grp?.CheckSum ?? "";
                    if (ActionFlagAllowedList.Contains(grp?.ActionFlag ?? ""))
                        jTxosa.flag = grp?.ActionFlag ?? "";
                    jTxosa.omon = grp?.OriginalReturnPeriod ?? "";
                    jTxosa.itms = new List<Gstr4Json.TXOSA.Itm>();
                    // The inner query repeats the upload filter and the three-part key, then sorts
                    // by rate; lines get no number field.
                    foreach (var item in gstr4.TaxOnOutwardSupplyAmedment.Where(x => x.ctlUploadFlag != "U" && x.OriginalReturnPeriod == grp.OriginalReturnPeriod && x.ActionFlag == grp.ActionFlag && x.CheckSum == grp.CheckSum).OrderBy(x => x.Rate))
                    {
                        jTxosa.itms.Add(new Gstr4Json.TXOSA.Itm
                        {
                            rt = item?.Rate ?? 0,
                            trnovr = item?.Turnover ?? 0,
                            camt = item?.CGSTAmt ?? 0,
                            samt = item?.SGSTAmt ?? 0
                        });
                    }
                    jgstr4.txosa.Add(jTxosa);
                    // cnt counts txosa entries; their lines are not counted, unlike in txos.
                    cnt += 1;
                }
            }
            return cnt;
        }

        /// <summary>
        /// Builds the at section (advance paid on reverse charge) grouped like
        /// AssignAdvAdjustedForReverseChargeAmedmenttoJson, without the original month. The reverse
        /// of ExtractAdvancePaidForReverseChargeFromJSon. Returns the number of groups written.
        /// </summary>
        public static int AssignAdvPaidOnReverseChargetoJson(Gstr4 gstr4, Gstr4Json jGSTR4)
        {
            int i = 0;
            if (gstr4.AdvTaxPaidForReverseCharge?.Count > 0)
            {
                jGSTR4.at = new List<Gstr4Json.AT>();
                // ctlUploadFlag is in the key so the inner query can match on it. Since the outer
                // filter already excluded "U", equality with the group's flag keeps uploaded rows
                // out of the lines as well. Unlike the summary panel, there is no blank-row test
                // here, so rows without POS, supply type or amount still form a group.
                foreach (var at in gstr4.AdvTaxPaidForReverseCharge.Where(x => x.ctlUploadFlag != "U").Select(x => new { x.ctlUploadFlag, x.POS, x.SupplyType, x.ActionFlag, x.CheckSum }).Distinct())
                {
                    var ja = new Gstr4Json.AT();
                    if (ActionFlagAllowedList.Contains(at?.ActionFlag ?? ""))
                        ja.flag = at?.ActionFlag ?? "";
                    ja.chksum = at?.CheckSum ?? "";
                    ja.pos = at?.POS ?? "";
                    ja.sply_ty = at?.SupplyType ?? "";
                    ja.itms = new List<Gstr4Json.AT.Itm6>();
                    // Lines follow Id order. Each amount is converted to double for the JSON item,
                    // and a missing value becomes 0.
                    foreach (var row in gstr4.AdvTaxPaidForReverseCharge.Where(x => x.ctlUploadFlag == at.ctlUploadFlag && x.POS == at.POS && x.SupplyType == at.SupplyType && x.ActionFlag == at.ActionFlag && x.CheckSum == at.CheckSum).OrderBy(x => x.Id))
                    {
                        ja.itms.Add(new Gstr4Json.AT.Itm6
                        {
                            rt = (double)(row?.Rate ?? 0),
                            ad_amt = (double)(row?.AdvanceReceivedAmt ?? 0),
                            iamt = (double)(row?.IGSTAmt ?? 0),
                            camt = (double)(row?.CGSTAmt ?? 0),
                            samt = (double)(row?.SGSTAmt ?? 0),
                            csamt = (double)(row?.InvCessAmt ?? 0)
                        });
                    }
                    jGSTR4.at.Add(ja);
                    // i counts at entries, that is distinct groups, not lines.
                    i++;
                }
            }
            return i;
        }

        /// <summary>
        /// Builds the ata section (amended advance paid on reverse charge), grouped with the
        /// original month. The reverse of ExtractAdvancePaidForReverseChargeAmedmentFromJSon.
        /// </summary>
        public static int AssignAdvPaidOnReverseChargeAmedmenttoJson(Gstr4 gstr4, Gstr4Json jGSTR4)
        {
            int i = 0;
            if (gstr4.AdvTaxPaidForReverseChargeAmedment?.Count > 0)
            {
                jGSTR4.ata = new List<Gstr4Json.ATA>();
                // OriginalMonth is part of the key, so the same POS and supply type amended for
                // two original months gives two ata entries.
                foreach (var ata in gstr4.AdvTaxPaidForReverseChargeAmedment.Where(x => x.ctlUploadFlag != "U").Select(x => new { x.ctlUploadFlag, x.OriginalMonth, x.POS, x.SupplyType, x.ActionFlag, x.CheckSum }).Distinct())
                {
                    var ja = new Gstr4Json.ATA();
                    if (ActionFlagAllowedList.Contains(ata?.ActionFlag ?? ""))
                        ja.flag = ata?.ActionFlag ?? "";
                    ja.chksum = ata?.CheckSum ?? "";
                    ja.pos = ata?.POS ?? "";
                    ja.omon = ata?.OriginalMonth ?? "";
                    ja.sply_ty = ata?.SupplyType ?? "";
                    ja.itms = new List<Gstr4Json.ATA.ATAItm>();
                    // As in the at section, matching on the group's ctlUploadFlag keeps uploaded
                    // rows out, and lines follow Id order.
                    foreach (var row in gstr4.AdvTaxPaidForReverseChargeAmedment.Where(x => x.ctlUploadFlag == ata.ctlUploadFlag && x.OriginalMonth == ata.OriginalMonth && x.POS == ata.POS && x.SupplyType == ata.SupplyType && x.ActionFlag == ata.ActionFlag && x.CheckSum == ata.CheckSum).OrderBy(x => x.Id))
                    {
                        ja.itms.Add(new Gstr4Json.ATA.ATAItm
                        {
                            rt = (double)(row?.Rate ?? 0),
                            ad_amt = (double)(row?.AdvanceReceivedAmt ?? 0),
                            iamt = (double)(row?.IGSTAmt ?? 0),
                            camt = (double)(row?.CGSTAmt ?? 0),
                            samt = (double)(row?.SGSTAmt ?? 0),
                            csamt = (double)(row?.InvCessAmt ?? 0)
                        });
                    }
                    jGSTR4.ata.Add(ja);
                    i++;
                }
            }
            return i;
        }

        /// <summary>
        /// Builds the txpd section (advance adjusted) grouped like the amendment version, without
        /// the original month. The reverse of ExtractAdvanceAdjustedFromJSon.
        /// </summary>
        public static int AssignAdvAdjustedForReverseChargetoJson(Gstr4 gstr4, Gstr4Json jGSTR4)
        {
            int i = 0;
            if (gstr4.AdvanceAdjusted?.Count > 0)
            {
                jGSTR4.txpd = new List<Gstr4Json.TXPD>();
                // Grouping, upload handling and the double conversion follow the at section, with
                // AdvanceAdjusted as the source list.
                foreach (var txpd in gstr4.AdvanceAdjusted.Where(x => x.ctlUploadFlag != "U").Select(x => new { x.ctlUploadFlag, x.POS, x.SupplyType, x.ActionFlag, x.CheckSum }).Distinct())
                {
                    var ja = new Gstr4Json.TXPD();
                    if (ActionFlagAllowedList.Contains(txpd?.ActionFlag ?? ""))
                        ja.flag = txpd?.ActionFlag ?? "";
                    ja.chksum = txpd?.CheckSum ?? "";
                    ja.pos = txpd?.POS ?? "";
                    ja.sply_ty = txpd?.SupplyType ?? "";
                    ja.itms = new List<Gstr4Json.TXPD.Itm7>();
                    // ad_amt takes AdvanceAdjustedAmt, the field the advance-adjusted summary also
                    // uses for its presence test and taxable total.
                    foreach (var row in gstr4.AdvanceAdjusted.Where(x => x.ctlUploadFlag == txpd.ctlUploadFlag && x.POS == txpd.POS && x.SupplyType == txpd.SupplyType && x.ActionFlag == txpd.ActionFlag && x.CheckSum == txpd.CheckSum).OrderBy(x => x.Id))
                    {
                        ja.itms.Add(new Gstr4Json.TXPD.Itm7
                        {
                            rt = (double)(row?.Rate ?? 0),
                            ad_amt = (double)(row?.AdvanceAdjustedAmt ?? 0),
                            iamt = (double)(row?.IGSTAmt ?? 0),
                            camt = (double)(row?.CGSTAmt ?? 0),
                            samt = (double)(row?.SGSTAmt ?? 0),
                            csamt = (double)(row?.InvCessAmt ?? 0)
                        });
                    }
                    jGSTR4.txpd.Add(ja);
                    i++;
                }
            }
            // i counts txpd groups written; 0 when the list is null or empty, or when every row is
            // already uploaded.
            return i;
        }
    }
}
