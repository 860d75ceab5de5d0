/*
 * Copies GST tax data between the Gstr9C model and its GSTR9CJson form, in both directions.
 * AssignOffsetLiability writes the model's liability rows into the JSON offset list and sums them
 * into table 17. ExtractDetailsFromJson reads the JSON back into the model through helper methods
 * for audited data, the certificate and document uploads. Amounts are rounded to two decimals
 * before they are stored or summed.
 */
using System;
using System.Collections.Generic;
using EvviTo.JsonModels;
using EvviTo.Core;

namespace EvviTo.Core
{
    public static partial class GSTR9CTools
    {
        /// <summary>
        /// Writes nothing when gstr9C is null, so the JSON keeps whatever offset and table 17 data
        /// it already had.
        /// </summary>
        public static void AssignOffsetLiability(Gstr9C gstr9C, GSTR9CJson jGSTR9C)
        {
            if (gstr9C != null)
            {
                // A null or empty list also leaves the JSON unchanged; any non-empty list replaces
                // both the offset list and table 17, discarding earlier contents.
                if (gstr9C.TaxPayableAndOffsetLiabilityDetails?.Count > 0)
                {
                    jGSTR9C.gstr9cdata.audited_data.offset = new List<GSTR9CJson.GSTR9CData.GSTR9CAuditedData.OffsetDetail>();
                    jGSTR9C.gstr9cdata.audited_data.table17 = new GSTR9CJson.GSTR9CData.GSTR9CAuditedData.Table17();

                    foreach (var x in gstr9C.TaxPayableAndOffsetLiabilityDetails)
                    {
                        // A row is kept only if at least one of the ten payable amounts is above
                        // zero; a negative value counts as not above zero, and so does a null
                        // value if these fields are nullable.
                        if (!(x.CgstFeesPayable > 0) && !(x.CgstInterestPayable > 0) && !(x.CgstOtherPayable > 0) &&
                            !(x.CgstPenaltyPayable > 0) && !(x.CgstTaxPayable > 0) && !(x.SgstFeesPayable > 0) &&
                            !(x.SgstInterestPayable > 0) && !(x.SgstOtherPayable > 0) && !(x.SgstPenaltyPayable > 0) && !(x.SgstTaxPayable > 0))
                            continue;

                        var t = new GSTR9CJson.GSTR9CData.GSTR9CAuditedData.OffsetDetail();

                        t.cgst = new GSTR9CJson.GSTR9CData.GSTR9CAuditedData.OffsetDetail.OffsetTaxDetails();
                        t.cgst.tx = Math.Round(x?.CgstTaxPaid ?? 0, 2);
                        t.cgst.intr = Math.Round(x?.CgstIntrestPaid ?? 0, 2);
                        t.cgst.fee = Math.Round(x?.CgstFeesPaid ?? 0, 2);
                        // The total adds the already rounded parts, e.g. tax 100.456 gives 100.46,
                        // interest 2.004 gives 2.00 and fee 0 gives 0, so tot is 102.46.
                        t.cgst.tot = Math.Round(x?.CgstTaxPaid ?? 0, 2) + Math.Round(x?.CgstIntrestPaid ?? 0, 2) + Math.Round(x?.CgstFeesPaid ?? 0, 2);

                        t.sgst = new GSTR9CJson.GSTR9CData.GSTR9CAuditedData.OffsetDetail.OffsetTaxDetails();
                        t.sgst.tx = Math.Round(x?.SgstTaxPaid ?? 0, 2);
                        t.sgst.intr = Math.Round(x?.SgstInterestPaid ?? 0, 2);
                        t.sgst.fee = Math.Round(x?.SgstFeesPaid ?? 0, 2);
                        t.sgst.tot = Math.Round(x?.SgstTaxPaid ?? 0, 2) + Math.Round(x?.SgstInterestPaid ?? 0, 2) + Math.Round(x?.SgstFeesPaid ?? 0, 2);
                        jGSTR9C.gstr9cdata.audited_data.offset.Add(t);

                        // Table 17 is created on the first kept row and then holds the sum of the
                        // totals over all payable rows.
                        jGSTR9C.gstr9cdata.audited_data.table17.central_tax = jGSTR9C.gstr9cdata.audited_data.table17.central_tax ?? new GSTR9CJson.GSTR9CData.GSTR9CAuditedData.Table17.LateFeeDetail();
                        // Payable adds tax, interest and fee from the payable fields; paid adds the paid totals.
                        jGSTR9C.gstr9cdata.audited_data.table17.central_tax.txpyble += Math.Round(x?.CgstTaxPayable ?? 0, 2) + Math.Round(x?.CgstInterestPayable ?? 0, 2) + Math.Round(x?.CgstFeesPayable ?? 0, 2);
                        // Adding t.cgst.tot keeps table 17's paid figure equal to the sum of the
                        // CGST totals in the offset list.
                        jGSTR9C.gstr9cdata.audited_data.table17.central_tax.txpaid += t.cgst.tot;

                        jGSTR9C.gstr9cdata.audited_data.table17.state_tax = jGSTR9C.gstr9cdata.audited_data.table17.state_tax ?? new GSTR9CJson.GSTR9CData.GSTR9CAuditedData.Table17.LateFeeDetail();
                        jGSTR9C.gstr9cdata.audited_data.table17.state_tax.txpyble += Math.Round(x?.SgstTaxPayable ?? 0, 2) + Math.Round(x?.SgstInterestPayable ?? 0, 2) + Math.Round(x?.SgstFeesPayable ?? 0, 2);
                        jGSTR9C.gstr9cdata.audited_data.table17.state_tax.txpaid += t.sgst.tot;
                    }
                }
            }
        }

        /// <summary>
        /// Audited data, signature and certificate are read only when gstr9cdata is present; gstr9C
        /// must be non-null whenever that data or dcupdtls is present.
        /// </summary>
        public static void ExtractDetailsFromJson(GSTR9CJson jGSTR9C, Gstr9C gstr9C)
        {
            if (jGSTR9C != null)
            {
                if (jGSTR9C.gstr9cdata != null)
                {
                    ExtractAudiedData(jGSTR9C.gstr9cdata.audited_data, gstr9C);
                    // A missing signature is stored as an empty string, not null.
                    gstr9C.AuditedSignature = (jGSTR9C?.gstr9cdata?.audited_sign ?? "");
                    if (jGSTR9C.gstr9cdata.certificate != null)
                    {
                        ExtractCertificateDetails(jGSTR9C.gstr9cdata.certificate, gstr9C);
                    }
                }

                // Document uploads are read even when gstr9cdata is null, since this check sits
                // outside that block.
                if (jGSTR9C.dcupdtls != null)
                {
                    ExtractDocumentUploadData(jGSTR9C.dcupdtls, gstr9C);
                }
            }
        }
    }
}
