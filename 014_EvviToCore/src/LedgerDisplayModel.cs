/*
 * Holds one flat ledger row for display: text for period, dates, reference, discharge type,
 * transaction type and description, then long amounts for each tax head (IGST, CGST, SGST, Cess)
 * split into tax, interest, penalty, other, late fee and total, plus a row total and a background
 * colour. The class has no logic, so no total is derived from its parts, and whoever fills a row
 * must set each Total and TotalTransactionAmt itself.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace EvviTo.Core
{
    public class LedgerDisplayModel
    {
        public string Period { get; set; }
        public string Date { get; set; }
        public string TranReferenceNo { get; set; }
        public string ReportingDate { get; set; }
        public string DischargeType { get; set; }
        public string TxnType { get; set; }
        public string Desc { get; set; }
        public long IgstTaxAmt { get; set; }
        public long IgstInterestAmt { get; set; }
        public long IgstPenaltyAmt { get; set; }
        public long IgstOtherAmt { get; set; }
        public long IgstLateFeeAmt { get; set; }
        public long IgstTotalAmt { get; set; }
        public long CgstTaxAmt { get; set; }
        public long CgstInterestAmt { get; set; }
        public long CgstPenaltyAmt { get; set; }
        public long CgstOtherAmt { get; set; }
        public long CgstLateFeeAmt { get; set; }
        public long CgstTotalAmt { get; set; }
        public long SgstTaxAmt { get; set; }
        public long SgstInterestAmt { get; set; }
        public long SgstPenaltyAmt { get; set; }
        public long SgstOtherAmt { get; set; }
        public long SgstLateFeeAmt { get; set; }
        public long SgstTotalAmt { get; set; }
        public long CessTaxAmt { get; set; }
        public long CessInterestAmt { get; set; }
        public long CessPenaltyAmt { get; set; }
        public long CessOtherAmt { get; set; }
        public long CessLateFeeAmt { get; set; }
        public long CessTotalAmt { get; set; }        
        public long TotalTransactionAmt { get; set; }
        /// <summary>
        /// Kept as plain text with no check, so its format is whatever the code reading it expects.
        /// </summary>
        public string BackgroundColor { get; set; }

    }
}
