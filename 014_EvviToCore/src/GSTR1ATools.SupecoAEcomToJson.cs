/*
 * Turns the rows of three Gstr1 lists (SupEcoASec52Detail, EcomB2bDetail, EcomB2cDetail) that are
 * not yet uploaded into the supecoa and ecom sections of a Gstr1AJson payload. All three methods
 * share one record budget. The caller passes CurrentProcessRecords by reference, and each method
 * stops as soon as one more record would go past MaxPayloadRecords. Calling them in turn with the
 * same counter fills one payload up to the cap and leaves the remaining rows unflagged. Every
 * source row written gets PayLoadGeneratedFlag = 1, and rows whose ctlUploadFlag is "U" are
 * skipped. Each method returns 0; progress is reported only through the counter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvviTo.JsonModels;

namespace EvviTo.Core;

public static partial class GSTR1ATools
{
    /// <summary>
    /// Assign SupEcoASec52Detail to Json
    /// </summary>
    public static int AssignSupecoASec52ToJson(Gstr1 gstr1A, Gstr1AJson jGSTR1A, ref int CurrentProcessRecords, int MaxPayloadRecords)
    {
        // returnValue is never reassigned, so every exit of this method returns 0.
        int returnValue = 0;

        // A null gstr1A or a null or empty list makes this comparison false, so jGSTR1A is left
        // untouched.
        if (gstr1A?.SupEcoASec52Detail?.Count > 0)
        {
            if (jGSTR1A.supecoa == null)
            {
                jGSTR1A.supecoa = new Gstr1AJson.SupEcoaDetail();
            }

            // clttxa is replaced on every call, so after this call it holds only the rows written
            // here.
            jGSTR1A.supecoa.clttxa = new();

            // The filtered rows are copied to a list once, so the loop below works on a fixed set.
            var eodata = gstr1A.SupEcoASec52Detail.Where(x => x.ctlUploadFlag != "U").ToList();

            foreach (var suTdata in eodata)
            {
                // The budget is checked before each row. With CurrentProcessRecords 99 and
                // MaxPayloadRecords 100, one more row is written and the counter becomes 100; the
                // next check then returns. Rows already written stay in clttxa and stay flagged.
                if (CurrentProcessRecords + 1 > MaxPayloadRecords)
                {
                    return returnValue;
                }

                // Null strings become empty strings and null amounts become 0, cast to double for
                // the JSON model.
                var Supply = new Gstr1AJson.SupEcoaDetail.InvoiceDetail
                {
                    etin = suTdata.ETIN ?? "",
                    oetin = suTdata.OrginalEtin ?? "",
                    omon = suTdata.OrginalMonth ?? "",
                    flag = suTdata.ActionFlag ?? "",
                    suppval = (double)(suTdata?.SupplierVal ?? 0),
                    igst = (double)(suTdata?.IGSTAmt ?? 0),
                    cgst = (double)(suTdata?.CGSTAmt ?? 0),
                    sgst = (double)(suTdata?.SGSTAmt ?? 0),
                    cess = (double)(suTdata?.InvCessAmt ?? 0)
                };

                jGSTR1A.supecoa.clttxa.Add(Supply);

                //Assign flag
                suTdata.PayLoadGeneratedFlag = 1;
                // Each row uses exactly one unit of the shared budget.
                CurrentProcessRecords += 1;
            }
        }

        return returnValue;
    }

    /// <summary>
    /// Assign Ecom B2B to Json
    /// </summary>
    public static int AssignEcomB2BtoJson(Gstr1 gstr1A, Gstr1AJson jGSTR1A, ref int CurrentProcessRecords, int MaxPayloadRecords)
    {
        int returnValue = 0;

        if (gstr1A?.EcomB2bDetail?.Count > 0)
        {
            if (jGSTR1A.ecom == null)
            {
                jGSTR1A.ecom = new Gstr1AJson.EcomDetail();
            }


            // Unlike clttxa and b2c, an existing b2b list is kept and appended to.
            if (jGSTR1A.ecom.b2b == null)
            {
                jGSTR1A.ecom.b2b = new List<Gstr1AJson.EcomDetail.EcomB2b>();
            }


            // There is one b2b entry per distinct (RTIN, STIN) pair; Distinct on the anonymous
            // type compares both fields by value.
            var ecomB2b = gstr1A.EcomB2bDetail.Where(x => x.ctlUploadFlag != "U").Select(x => new { x.RTIN, x.STIN })
            .Distinct().ToList();

            for (int b2bTIdx = 0; b2bTIdx < ecomB2b?.Count; b2bTIdx++)
            {
                var b2bData = new Gstr1AJson.EcomDetail.EcomB2b
                {
                    rtin = ecomB2b[b2bTIdx].RTIN ?? "",
                    stin = ecomB2b[b2bTIdx].STIN ?? "",
                    inv = new List<Gstr1AJson.EcomDetail.EcomB2b.Inv>()
                };


                // Invoice headers: rows sharing InvoiceType, InvoiceDate and InvNo collapse to the
                // first of them. That row's value, flag, supply type and POS are used for the
                // whole invoice, and headers are sorted by type, then date, then number.
                var ecomB2bInvs = gstr1A.EcomB2bDetail.Where(k => k.ctlUploadFlag != "U" && k.RTIN == ecomB2b[b2bTIdx].RTIN && k.STIN == ecomB2b[b2bTIdx].STIN)
                    .Select(y => new { y.InvoiceType, y.InvoiceDate, y.InvNo, y.SupplierInvoiceVal, y.ctlUploadFlag, y.ActionFlag, y.Checksum, y.SupplyType, y.POS })
                    .GroupBy(x => new { x.InvoiceType, x.InvoiceDate, x.InvNo }).Select(g => g.First())
                    .OrderBy(x => x.InvoiceType)
                    .ThenBy(x => x.InvoiceDate)
                    .ThenBy(x => x.InvNo)
                    .ToList();

                for (int b2bInvIdx = 0; b2bInvIdx < ecomB2bInvs.Count; b2bInvIdx++)
                {
                    // The budget counts invoices, not item rows. If it runs out part way through a
                    // pair, the invoices built so far for that pair are still added before
                    // returning. A pair is never added empty.
                    if (CurrentProcessRecords + 1 > MaxPayloadRecords)
                    {
                        if (b2bData?.inv?.Count > 0)
                        {
                            jGSTR1A.ecom.b2b.Add(b2bData);
                        }
                        return returnValue;
                    }

                    // The unit is taken before the invoice is built, so an invoice that passes the
                    // check is always written in full with all its items.
                    CurrentProcessRecords += 1;

                    var b2bInv = new Gstr1AJson.EcomDetail.EcomB2b.Inv
                    {
                        val = (double)(ecomB2bInvs[b2bInvIdx].SupplierInvoiceVal ?? 0),
                        inv_typ = ecomB2bInvs[b2bInvIdx].InvoiceType?.ToString().Trim() ?? "",
                        sply_ty = ecomB2bInvs[b2bInvIdx].SupplyType?.ToString().Trim() ?? ""
                    };


                    // A flag is written only if ActionFlagAllowedList contains it, and a null flag
                    // is looked up as an empty string. If the list accepts the empty string, a
                    // missing flag becomes N. A flag not in the list leaves flag at the model's
                    // default.
                    if (ActionFlagAllowedList.Contains(ecomB2bInvs[b2bInvIdx].ActionFlag ?? ""))
                    {
                        if (string.IsNullOrEmpty(ecomB2bInvs[b2bInvIdx].ActionFlag))
                        {
                            b2bInv.flag = "N";    //Action Flag Default set to "N"-Normal
                        }
                        else
                        {
                            b2bInv.flag = ecomB2bInvs[b2bInvIdx].ActionFlag ?? "";
                        }
                    }

                    b2bInv.pos = ecomB2bInvs[b2bInvIdx].POS;

                    // idt is set only when a date is present; otherwise it keeps the model's
                    // default.
                    if (ecomB2bInvs[b2bInvIdx].InvoiceDate != null)
                    {
                        b2bInv.idt = (DateTime)ecomB2bInvs[b2bInvIdx].InvoiceDate;
                    }


                    b2bInv.inum = ecomB2bInvs[b2bInvIdx].InvNo?.ToString().Trim() ?? "";
                    b2bInv.itms = new List<Gstr1AJson.EcomDetail.EcomB2b.Inv.Itm>();

                    int b2bInvSrIdx = 1;

                    // Items come from every row matching the invoice key, not just the header row
                    // picked above, so an invoice stored as three rate rows gets three items.
                    // Ordering by SrNo puts rows with a null SrNo first.
                    var cdnDetails = gstr1A.EcomB2bDetail.Where(x => x.ctlUploadFlag != "U" && x.RTIN == ecomB2b[b2bTIdx].RTIN && x.STIN == ecomB2b[b2bTIdx].STIN &&
                        x.InvoiceType == ecomB2bInvs[b2bInvIdx].InvoiceType && x.InvoiceDate == ecomB2bInvs[b2bInvIdx].InvoiceDate && x.InvNo == ecomB2bInvs[b2bInvIdx].InvNo).OrderBy(i => i.SrNo);
                    foreach (var cdn in cdnDetails)
                    {
                        var ItmData = new Gstr1AJson.EcomDetail.EcomB2b.Inv.Itm();

                        // Rows with no usable SrNo (null or 0) take their running position within
                        // this invoice. SrNo values null, null, 5 give item numbers 1, 2, 5.
                        if (cdn?.SrNo == 0 || cdn?.SrNo == null)
                        {
                            ItmData.num = b2bInvSrIdx;
                        }
                        else
                        {
                            ItmData.num = cdn?.SrNo ?? b2bInvSrIdx;
                        }

                        //Assign flag
                        cdn.PayLoadGeneratedFlag = 1;

                        ItmData.itm_det = new Gstr1AJson.EcomDetail.EcomB2b.Inv.Itm.ItmDet();
                        var ItmRateTaxValue = new Gstr1AJson.EcomDetail.EcomB2b.Inv.Itm.ItmDet
                        {
                            rt = (double)(cdn?.Rate ?? 0),
                            txval = (double)(cdn?.TaxableValue ?? 0),
                            iamt = (double)(cdn?.IGSTAmt ?? 0),
                            camt = (double)(cdn?.CGSTAmt ?? 0),
                            samt = (double)(cdn?.SGSTAmt ?? 0),
                            csamt = (double)(cdn?.InvCessAmt ?? 0)
                        };
                        ItmData.itm_det = ItmRateTaxValue;

                        b2bInv.itms.Add(ItmData);
                        b2bInvSrIdx += 1;
                    }
                    b2bData.inv.Add(b2bInv);
                }
                // This line is reached only when every invoice of the pair fitted in the budget.
                jGSTR1A.ecom.b2b.Add(b2bData);
            }
        }
        return returnValue;
    }

    /// <summary>
    /// Assign Ecom B2C to Json
    /// </summary>
    public static int AssignEcomB2CtoJson(Gstr1 gstr1A, Gstr1AJson jGSTR1A, ref int CurrentProcessRecords, int MaxPayloadRecords)
    {
        int returnValue = 0;

        if (gstr1A.EcomB2cDetail != null)
        {
            if (gstr1A?.EcomB2cDetail?.Count > 0)
            {
                if (jGSTR1A.ecom == null)
                {
                    jGSTR1A.ecom = new Gstr1AJson.EcomDetail();
                }

                // b2c is replaced on every call, like clttxa.
                jGSTR1A.ecom.b2c = new();

                // Each row becomes its own b2c entry, sorted by POS and then Rate; rows are not
                // grouped.
                var B2cData = gstr1A.EcomB2cDetail?.Where(x => x.ctlUploadFlag != "U").OrderBy(x => x.POS).ThenBy(x => x.Rate).ToList();
                foreach (var b2cTdata in B2cData ?? Enumerable.Empty<Gstr1.DBEcomB2cDetail>())
                {
                    // Each B2C row uses one unit of the budget, checked before the row is built.
                    if (CurrentProcessRecords + 1 > MaxPayloadRecords)
                    {
                        return returnValue;
                    }

                    var EcomDetails = new Gstr1AJson.EcomDetail.EcomB2c()
                    {
                        stin = b2cTdata.STIN ?? "",
                        csamt = (double)(b2cTdata?.InvCessAmt ?? 0),
                        samt = (double)(b2cTdata?.SGSTAmt ?? 0),
                        rt = (double)(b2cTdata?.Rate ?? 0)
                    };

                    // Here a null or empty ActionFlag always becomes N, and any other flag is
                    // copied without the ActionFlagAllowedList check used for B2B invoices.
                    if (string.IsNullOrEmpty(b2cTdata.ActionFlag))
                    {
                        EcomDetails.flag = "N";    //Action Flag Default set to "N"-Normal
                    }
                    else
                    {
                        EcomDetails.flag = b2cTdata?.ActionFlag ?? "";
                    }

                    EcomDetails.pos = b2cTdata.POS ?? "";
                    EcomDetails.txval = (double)(b2cTdata?.TaxableValue ?? 0);
                    EcomDetails.camt = (double)(b2cTdata?.CGSTAmt ?? 0);
                    EcomDetails.iamt = (double)(b2cTdata?.IGSTAmt ?? 0);
                    EcomDetails.sply_ty = b2cTdata.SupplyType ?? "";
                    jGSTR1A.ecom.b2c.Add(EcomDetails);

                    //Assign flag
                    b2cTdata.PayLoadGeneratedFlag = 1;
                    CurrentProcessRecords += 1;
                }
            }
        }

        // As in the other two methods, the result is 0 whether the loop finished or stopped at the
        // budget.
        return returnValue;
    }
}
