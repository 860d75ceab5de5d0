/*
 * Builds GSTR-2 outputs from the invoice rows held in a Gstr2 object. GetEcomaSummary reads the
 * ECOMA rows and fills a summary panel with counts and rounded totals as strings.
 * GenerateB2BtoJson writes the B2B rows into the b2b section of a JSON model. It groups the rows
 * by supplier CTIN, then by invoice, and adds each row of an invoice as a numbered item with tax
 * and ITC amounts.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace EvviTo.Core
{
    public static partial class GSTR2Tools
    {
        public static GSTRSummaryPanelModel GetEcomaSummary(Gstr2 gstr2)
        {
            var spm = new GSTRSummaryPanelModel
            {
                SectionTitle = "ECOMA",
                ViewMode = gstr2?.ViewMode
            };

            // Counts distinct CTINs among the kept rows, so a null CTIN adds one to the supplier
            // count.
            spm.NoOfSupplier = gstr2?.EcomaInvs?.Where(x => x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)
                .Select(x => x.CTIN).Distinct().Count().ToString();

            // Removes repeated header tuples so that an invoice spread over several line rows
            // counts once. For example, three rows that share CTIN, number, date, value, POS and
            // type give 1.
            spm.NoOfRecords = gstr2?.EcomaInvs?.Where(x => x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)
                .Select(x => new { x.CTIN,x.InvoiceNum,x.InvoiceDate,x.InvoiceValue,x.POS,x.InvoiceType }).Distinct().Count().ToString();

            // Each line row repeats the invoice value, so the value is summed once per distinct
            // invoice header. Two rows of an invoice worth 1180 add 1180, not 2360. This total
            // uses the default ToString, not "N2".
            spm.TotalInvoiceNoteVoucherValue = Math.Round(Convert.ToDouble(gstr2?.EcomaInvs?.Where(x => x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)
                .Select(x => new { x.CTIN, x.InvoiceType,x.InvoiceNum,x.InvoiceDate,x.InvoiceValue }).Distinct().Sum(t => t.InvoiceValue)),2).ToString();


            // Taxable value is summed over every kept row without removing repeats, since each
            // line carries its own share.
            spm.TotalTaxableValue = Math.Round(Convert.ToDouble(gstr2?.EcomaInvs?.Where(x => x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)
                .Sum(t => t.TaxableValue)), 2).ToString("N2");

            spm.TotalIGST = Math.Round(Convert.ToDouble(gstr2?.EcomaInvs?.Where(x => x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)
                .Sum(t => t?.IGSTAmt ?? 0)), 2).ToString("N2"); 

            spm.TotalCGST = Math.Round(Convert.ToDouble(gstr2?.EcomaInvs?.Where(x => x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)
                .Sum(t => t?.CGSTAmt ?? 0)), 2).ToString("N2"); 

            spm.TotalSGST = Math.Round(Convert.ToDouble(gstr2?.EcomaInvs?.Where(x => x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)
                .Sum(t => t?.SGSTAmt ?? 0)), 2).ToString("N2");

            spm.TotalCess = Math.Round(Convert.ToDouble(gstr2?.EcomaInvs?.Where(x => x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)
                .Sum(t => t?.InvCessAmt ?? 0)), 2).ToString("N2");

            // Adds the four tax amounts of each row, with missing ones as zero. Before rounding,
            // this equals the sum of the IGST, CGST, SGST and cess totals.
            spm.TotalTax = Math.Round(Convert.ToDouble(gstr2?.EcomaInvs?.Where(x => x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)
                .Sum(t => (t?.IGSTAmt ?? 0)+ (t?.CGSTAmt ?? 0)+ (t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0))), 2).ToString("N2");

            return spm;
        }

        /// <summary>
        /// Returns 0 on every path. Data leaves the method only through jgstr2.
        /// </summary>
        public static int GenerateB2BtoJson(Gstr2 gstr2, JsonModels.Gstr2Json jgstr2)
        {
            int retval = 0;
            int loopCount = 0;
            // When there are no B2B rows, jgstr2.b2b is not touched.
            if (gstr2.B2BInvs?.Count > 0)
            {
                jgstr2.b2b = new List<JsonModels.Gstr2Json.B2b>();
                // Creates one supplier entry for each distinct CTIN, in order of first appearance.
                foreach (var b2bCTin in gstr2.B2BInvs.Select(x => x.CTIN).Distinct())
                {
                    var hMaster = new JsonModels.Gstr2Json.B2b { ctin = b2bCTin, inv = new List<JsonModels.Gstr2Json.B2b.Inv>() };
                    // Header fields identify one invoice; rows of one invoice differing only in other
                    // fields, such as checksum or flag, give one entry using the first variant.
                    var gstLines = gstr2.B2BInvs.Where(x => x.CTIN == b2bCTin)
                        .Select(x => new { x.InvoiceType, x.InvoiceDate, x.InvoiceNum, x.InvoiceValue, x.ctlUploadFlag,x.ActionFlag,x.CheckSum, x.POS, x.ReverseCharge, x.InvoiceSourceType, x.IrnGenDate, x.IRN })
                        .Distinct().GroupBy(x => new { x.InvoiceType, x.InvoiceDate, x.InvoiceNum }).Select(g => g.First())
                        .OrderBy(x => x.InvoiceType).ThenBy(x => x.InvoiceDate).ThenBy(x => x.InvoiceNum).ToList();
                    foreach (var b2bInv in gstLines)
                    {
                        var hBody = new JsonModels.Gstr2Json.B2b.Inv();
                        hBody.chksum = b2bInv?.CheckSum ?? "";
                        // The flag is set only for an action flag in ActionFlagAllowedList.
                        // Otherwise it keeps the model's default.
                        if (ActionFlagAllowedList.Contains(b2bInv?.ActionFlag ?? ""))
                            hBody.flag = b2bInv?.ActionFlag ?? "";
                        // The invoice date and IRN date are copied only when a value is present.
                        if (b2bInv.InvoiceDate is DateTime)
                            hBody.idt = b2bInv.InvoiceDate.Value;

                        hBody.inum = b2bInv?.InvoiceNum ?? "";
                        hBody.inv_typ = b2bInv?.InvoiceType ?? "";
                        hBody.pos = b2bInv?.POS ?? "";
                        hBody.val = (double)(b2bInv?.InvoiceValue ?? 0);
                        hBody.rchrg = b2bInv?.ReverseCharge ?? "";
                        hBody.srctyp = b2bInv?.InvoiceSourceType ?? "";
                        hBody.irn = b2bInv?.IRN ?? "";
                        if (b2bInv.IrnGenDate is DateTime)
                            hBody.irngendate = b2bInv.IrnGenDate.Value;

                        hBody.itms = new List<JsonModels.Gstr2Json.B2b.Inv.Itm>();

                        // Item numbering restarts at 1 for each invoice.
                        loopCount = 1;
                        // Lines are matched by CTIN, type, date and number only, so the single
                        // entry of an invoice receives all of its lines.
                        foreach (var subLine in gstr2.B2BInvs.Where(x => x.CTIN == b2bCTin
                                    && x.InvoiceType == b2bInv.InvoiceType
                                    && x.InvoiceDate == b2bInv.InvoiceDate
                                    && x.InvoiceNum == b2bInv.InvoiceNum)
                            .OrderBy(x => x.LineNo))
                        {
                            var h4Master = new JsonModels.Gstr2Json.B2b.Inv.Itm();
                            // The item number is the row's LineNo when that is nonzero. Otherwise
                            // it is the row's position within the invoice, counted after sorting
                            // by LineNo. For example, rows with LineNo 0, 0 and 5 get 1, 2 and 5.
                            if ((subLine == null)|| subLine.LineNo == 0)
                                h4Master.num = loopCount;
                            else
                                h4Master.num = subLine?.LineNo ?? loopCount;
                            h4Master.itm_det = new JsonModels.Gstr2Json.B2b.Inv.Itm.ItmDet();
                            h4Master.itm_det.csamt = (double)(subLine?.InvCessAmt ?? 0);
                            h4Master.itm_det.iamt = (double)(subLine?.IGSTAmt ?? 0);
                            h4Master.itm_det.camt = (double)(subLine?.CGSTAmt ?? 0);
                            h4Master.itm_det.samt = (double)(subLine?.SGSTAmt ?? 0);
                            h4Master.itm_det.rt = (double)(subLine?.Rate ?? 0);
                            h4Master.itm_det.txval = (double)(subLine?.TaxableValue ?? 0);
                            // Copies the row's ITC eligibility and available ITC per tax head,
                            // with missing values as empty text or zero.
                            h4Master.itc = new JsonModels.Gstr2Json.B2b.Inv.Itm.Itc();
                            h4Master.itc.elg = subLine?.ITCEligibilityType ?? "";
                            h4Master.itc.tx_c = (double)(subLine?.TotalITCAvailableCGST ?? 0);
                            h4Master.itc.tx_cs = (double)(subLine?.TotalITCAvailableCess ?? 0);
                            h4Master.itc.tx_i = (double)(subLine?.TotalITCAvailableIGST ?? 0);
                            h4Master.itc.tx_s = (double)(subLine?.TotalITCAvailableSGST ?? 0);
                            hBody.itms.Add(h4Master);
                            loopCount++;
                        }
                        // The invoice is added even if no line row matched, in which case itms is
                        // an empty list.
                        hMaster.inv.Add(hBody);
                    }
                    jgstr2.b2b.Add(hMaster);
                }
            }
            return retval;
        }
    }
}
