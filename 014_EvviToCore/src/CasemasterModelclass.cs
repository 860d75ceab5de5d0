/*
 * Declares plain data shapes for GST taxpayer work: status and return listings, partial ITC and
 * TDS rows, advance tax details, and the requests and responses for paying liabilities from cash
 * or from ITC. The types only hold values and contain no logic; nesting groups each request's
 * liability breakdown under its parent. Some types expose auto-properties and others public
 * fields, which matters to any reflection-based mapper that reads only one of the two kinds.
 */
using System.Collections.Generic;

namespace EvviTo.Core
{
    /// <summary>
    /// ARN Status
    /// </summary>
    public class ARNStsItem
    {
        public string APIStatus { get; set; }
        public string Reference_id { get; set; }
    }
    /// <summary>
    /// View Return
    /// </summary>
    public class ViewReturnItem
    {
        public string GSTINOfTheTaxPayer { get; set; }
        public string ReturnType { get; set; }
        public string FilingDate { get; set; }
        public string FilingPeriod { get; set; }
        public string FilingMode { get; set; }
        public string AcknowledgementNumber { get; set; }
        public string ReturnStatus { get; set; }
    }
    /// <summary>
    /// View Partial ITC
    /// </summary>
    public class PartialITCItem
    {
        public string InvoiceNumber { get; set; }
        public string InvoiceDate { get; set; }
        public string ReceiverGSTIN { get; set; }
        /// <summary>
        /// These amounts are long, so they carry whole units only; a value such as 10.50 cannot be
        /// held and must be rounded before it is assigned.
        /// </summary>
        public long IGSTAvailedAmount { get; set; }
        public long IGSTBalanceAvailable { get; set; }
        public long CGSTAvailedAmount { get; set; }
        public long CGSTBalanceAvailable { get; set; }
        public long SGSTAvailedAmount { get; set; }
        public long SGSTBalanceAvailable { get; set; }
    }
    /// <summary>
    /// Search TDS Detail
    /// </summary>
    public class TDSDetailItem
    {
        public string PurchaserGSTIN { get; set; }
        public string InvoiceNo { get; set; }
        public string InvoiceDate { get; set; }
        public long InvoiceValue { get; set; }
        public long TDSAmount { get; set; }
        public long IGSTActualAmount { get; set; }
        public long IGSTClaimedAmount { get; set; }
        public long CGSTActualAmount { get; set; }
        public long CGSTClaimedAmount { get; set; }
        public long SGSTActualAmount { get; set; }
        public long SGSTClaimedAmount { get; set; }
        public string CreditReceivedOn { get; set; }
    }
    /// <summary>
    /// Adv Tax Paid
    /// </summary>
    public class AdvTaxDetails
    {
        public string ReceiverGSTIN { get; set; }
        public string DoccumentNo { get; set; }
        /// <summary>
        /// One AdvTaxDetails can carry several payment entries in inv. The list is null until a
        /// caller or deserializer assigns it, so readers should check it before iterating.
        /// </summary>
        public List<Inv> inv { get; set; }
        public class Inv
        {
            public string PaymentDate { get; set; }
            public long IGSTAmount { get; set; }
            public long CGSTAmount { get; set; }
            public long SGSTAmount { get; set; }
            public long AdditionalTaxAmount { get; set; }
        }
    }
    /// <summary>
    /// Request Utilize Of electronic Credit Legder
    /// </summary>
    public class ReqUtilizeCash
    {
        public string GSTINOfTaxPayer { get; set; }
        public string LiabilityType { get; set; }
        public string ReturnPeriod { get; set; }
        public string LiabilityPeriod { get; set; }
        /// <summary>
        /// liab is a public field, not a property, unlike the header values above it, so
        /// property-only reflection will not see it. It is null until assigned, as are igst, cgst
        /// and sgst inside it.
        /// </summary>
        public LIAB liab;
        public class LIAB
        {
            public FromIGST igst;
            public FromCGST cgst;
            public FromSGST sgst;
            /// <summary>
            /// Adjust From IGST
            /// </summary>
            public class FromIGST
            {
                /// <summary>
                /// The same five heads, Tax, Interest, Penalty, Fee and Other, repeat in each of
                /// the three classes here. Keeping the three shapes alike means editing all three
                /// together.
                /// </summary>
                public long Tax { get; set; }
                public long Interest { get; set; }
                public long Penalty { get; set; }
                public long Fee { get; set; }
                public long Other { get; set; }
            }
            /// <summary>
            /// Adjust From CGST
            /// </summary>
            public class FromCGST
            {
                public long Tax { get; set; }
                public long Interest { get; set; }
                public long Penalty { get; set; }
                public long Fee { get; set; }
                public long Other { get; set; }
            }
            /// <summary>
            /// Adjust From SGST
            /// </summary>
            public class FromSGST
            {
                public long Tax { get; set; }
                public long Interest { get; set; }
                public long Penalty { get; set; }
                public long Fee { get; set; }
                public long Other { get; set; }
            }
        }
    }
    /// <summary>
    /// Response For Utilize Of electronic Credit Legder
    /// </summary>
    public class CashResponce
    {
        public string StatusCode;
        public string DebitNo;
    }
    /// <summary>
    /// Unlike ReqUtilizeCash, every member here is a public field and the amounts are double.
    /// Fractional values are kept, but they can show binary rounding: 0.1 + 0.2 gives
    /// 0.30000000000000004.
    /// </summary>
    public class ReqUtilizeITC
    {
        public string GSTINOfTaxPayer;
        public string LiabilityType;
        public string ReturnPeriod;
        public string ITCType;
        public string LiabilityPeriod;
        public LIAB liab;
        public class LIAB
        {
            /// <summary>
            /// FromIGST accepts three source amounts, while FromCGST has no From_SGST and FromSGST
            /// has no From_CGST, so those two pairings cannot be expressed in this request.
            /// </summary>
            public FromIGST igst;
            public FromCGST cgst;
            public FromSGST sgst;
            /// <summary>
            /// Adjust ITC From IGST
            /// </summary>
            public class FromIGST
            {
                public double From_IGST;
                public double From_CGST;
                public double From_SGST;
            }
            /// <summary>
            /// Adjust ITC From CGST
            /// </summary>
            public class FromCGST
            {
                public double From_IGST;
                public double From_CGST;
            }
            /// <summary>
            /// Adjust ITC From SGST
            /// </summary>
            public class FromSGST
            {
                public double From_IGST;
                public double From_SGST;
            }
        }
    }
    /// <summary>
    /// Response For utilize ITC
    /// </summary>
    public class ITCResponce
    {
        /// <summary>
        /// Has the same two fields as CashResponce, StatusCode and DebitNo, but it is a separate
        /// type, so one cannot be assigned to the other without copying the fields.
        /// </summary>
        public string StatusCode;
        public string DebitNo;
    }
}
