/*
 * Builds the JSON offset list from a Gstr9 model's payable and offset liability rows, giving one
 * entry per row with rounded CGST and SGST paid amounts. When the source list is null or empty,
 * jGSTR9.offset is left as it was; otherwise it is replaced with a new list.
 */
using System;
using System.Collections.Generic;

using EvviTo.JsonModels;
using EvviTo;

namespace EvviTo.Core
{
    public partial class GSTR9Tools
    {
        public static void AssignOffsetLiability(Gstr9 gstr9, GSTR9Json jGSTR9)
        {
            if (gstr9?.TaxPayableAndOffsetLiabilityDetails?.Count > 0)
            {
                if (gstr9.TaxPayableAndOffsetLiabilityDetails != null)
                {
                    jGSTR9.offset = new List<GSTR9Json.Offset>();

                    foreach (var liability in gstr9.TaxPayableAndOffsetLiabilityDetails)
                    {
                        // A row is dropped when none of its ten CGST or SGST payable amounts is
                        // above zero, even though the entry is built from the paid amounts.
                        if (!(liability.CgstFeesPayable > 0) && !(liability.CgstInterestPayable > 0) && !(liability.CgstOtherPayable > 0) && !(liability.CgstPenaltyPayable > 0) && !(liability.CgstTaxPayable > 0) && !(liability.SgstFeesPayable > 0) && !(liability.SgstInterestPayable > 0) && !(liability.SgstOtherPayable > 0) && !(liability.SgstPenaltyPayable > 0) && !(liability.SgstTaxPayable > 0))
                            continue;

                        GSTR9Json.Offset offset = new GSTR9Json.Offset();

                        offset.tran_cd = liability.TransactionCode;


                        offset.cgst = new GSTR9Json.Offset.GST();
                        // A missing paid amount counts as 0, and each value is rounded to two
                        // decimals with Math.Round's default midpoint-to-even rule.
                        offset.cgst.tx = Math.Round(liability?.CgstTaxPaid ?? 0.0, 2);

                        offset.cgst.intr = Math.Round(liability?.CgstIntrestPaid ?? 0.0, 2);
                        offset.cgst.fee = Math.Round(liability?.CgstFeesPaid ?? 0.0, 2);
                        // The total adds the already-rounded parts, so 10.004 tax plus 0.004
                        // interest gives 10.00, not the 10.01 that rounding their sum would give.
                        offset.cgst.tot = Math.Round(liability?.CgstTaxPaid ?? 0.0, 2) + Math.Round(liability?.CgstIntrestPaid ?? 0.0, 2) + Math.Round(liability?.CgstFeesPaid ?? 0.0, 2);
                        

                        offset.sgst = new GSTR9Json.Offset.GST();
                        offset.sgst.tx = Math.Round(liability?.SgstTaxPaid ?? 0.0, 2);
                        offset.sgst.intr = Math.Round(liability?.SgstInterestPaid ?? 0.0, 2);
                        offset.sgst.fee = Math.Round(liability?.SgstFeesPaid ?? 0.0, 2);
                        offset.sgst.tot = Math.Round(liability?.SgstTaxPaid ?? 0.0, 2) + Math.Round(liability?.SgstInterestPaid ?? 0.0, 2) + Math.Round(liability?.SgstFeesPaid ?? 0.0, 2);

                        jGSTR9.offset.Add(offset);
                    }
                }
            }
        }
    }
}
