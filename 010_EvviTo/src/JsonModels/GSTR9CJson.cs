using System.Collections.Generic;
using Newtonsoft.Json;

namespace EvviTo.JsonModels
{
    /// <summary>
    /// GSTR9C (reconciliation statement): the audited data with its tables, the auditor's
    /// certificate, the uploaded documents, and the GSTR9 figures it is reconciled with.
    /// Shape as 014 GSTR9CTools reads and writes it.
    /// </summary>
    public class GSTR9CJson
    {
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public GSTR9CData gstr9cdata { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public GSTR9CDocumentUploadDetails dcupdtls { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public GSTR9ToGSTR9CJson.GSTR9ToGSTR9 gstr9_to_gstr9c { get; set; }

        public class AddressDetails
        {
            public string bno { get; set; }
            public string fno { get; set; }
            public string building { get; set; }
            public string road { get; set; }
            public string city { get; set; }
            public string district { get; set; }
            public string state { get; set; }
            public int pin_code { get; set; }
        }

        public class TaxWithCgstSgstIgstAndCess
        {
            public double igst { get; set; }
            public double cgst { get; set; }
            public double sgst { get; set; }
            public double cess { get; set; }
        }

        public class DocumentDetail
        {
            public string doc_id { get; set; }
            public string doc_nam { get; set; }
        }

        /// <summary>Uploaded documents, one list per document kind.</summary>
        public class GSTR9CDocumentUploadDetails
        {
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<DocumentDetail> balance_sheet { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<DocumentDetail> profitloss { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<DocumentDetail> otherdoc1 { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<DocumentDetail> otherdoc2 { get; set; }
        }

        public class GSTR9CData
        {
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public GSTR9CAuditedData audited_data { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public string audited_sign { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public GSTR9CCertificate certificate { get; set; }

            public class GSTR9CAuditedData
            {
                public string gstin { get; set; }
                public string fp { get; set; }
                public string lgl_name { get; set; }
                public string trd_name { get; set; }
                public string arn { get; set; }
                public string arn_date { get; set; }
                public string act_name { get; set; }
                public string isauditor { get; set; }
                public string signatoryname { get; set; }
                public string designation { get; set; }

                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public Table5 table5 { get; set; }
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public GSTR9CReasons table6 { get; set; }
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public Table7 table7 { get; set; }
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public GSTR9CReasons table8 { get; set; }
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public Table9 table9 { get; set; }
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public GSTR9CReasons table10 { get; set; }
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public Table11 table11 { get; set; }
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public Table12 table12 { get; set; }
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public GSTR9CReasons table13 { get; set; }
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public Table14 table14 { get; set; }
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public GSTR9CReasons table15 { get; set; }
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public Table16 table16 { get; set; }
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public Table17 table17 { get; set; }
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public AdditionalLiability add_liab { get; set; }
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public List<OffsetDetail> offset { get; set; }
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public List<TaxPay> tax_pay_9c { get; set; }
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public TaxPaid tax_paid_9c { get; set; }

                /// <summary>Tax heads of a liability or cash payment row.</summary>
                public class TaxDetail
                {
                    public double tx { get; set; }
                    public double intr { get; set; }
                    public double pen { get; set; }
                    public double fee { get; set; }
                    public double oth { get; set; }
                    public double tot { get; set; }
                }

                /// <summary>One liability row of the statement (dates dd-MM-yyyy).</summary>
                public class TaxPay
                {
                    public int liab_id { get; set; }
                    public int trancd { get; set; }
                    public string trandate { get; set; }
                    public TaxDetail cgst { get; set; }
                    public TaxDetail sgst { get; set; }
                }

                /// <summary>Amounts paid, cash debits only (dates dd/MM/yyyy).</summary>
                public class TaxPaid
                {
                    public List<PaidByCash> pd_by_cash { get; set; }

                    public class PaidByCash
                    {
                        public string debit_id { get; set; }
                        public int liab_id { get; set; }
                        public int trancd { get; set; }
                        public string trandate { get; set; }
                        public TaxDetail cgst { get; set; }
                        public TaxDetail sgst { get; set; }
                    }
                }

                /// <summary>Table 5: reconciliation of gross turnover.</summary>
                public class Table5
                {
                    public double turnovr { get; set; }
                    public double unbil_rev_beg { get; set; }
                    public double unadj_adv_end { get; set; }
                    public double dmd_sup { get; set; }
                    public double crd_nts_issued { get; set; }
                    public double trd_dis { get; set; }
                    public double turnovr_apr_jun { get; set; }
                    public double unbil_rev_end { get; set; }
                    public double unadj_adv_beg { get; set; }
                    public double crd_note_acc { get; set; }
                    public double adj_dta { get; set; }
                    public double turnovr_comp { get; set; }
                    public double adj_turn_sec { get; set; }
                    public double adj_turn_fef { get; set; }
                    public double adj_turn_othrsn { get; set; }
                    public double annul_turn_adj { get; set; }
                    public double annul_turn_decl { get; set; }
                    public double unrec_turnovr { get; set; }
                }

                /// <summary>Numbered reasons for an unreconciled difference (tables 6, 8, 10, 13, 15).</summary>
                public class GSTR9CReasons
                {
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public List<Reasons> rsn { get; set; }

                    public class Reasons
                    {
                        public string number { get; set; }
                        public string desc { get; set; }
                    }
                }

                /// <summary>Table 7: reconciliation of taxable turnover.</summary>
                public class Table7
                {
                    public double annul_turn_adj { get; set; }
                    public double othr_turnovr { get; set; }
                    public double zero_sup { get; set; }
                    public double rev_sup { get; set; }
                    public double rev_sup_ecom { get; set; }
                    public double tax_turn_adj { get; set; }
                    public double tax_turn_annul { get; set; }
                    public double unrec_tax_turn { get; set; }
                }

                /// <summary>Table 9: reconciliation of rate-wise liability and amount paid.</summary>
                public class Table9
                {
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public List<Rate> rate { get; set; }
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public TaxWithCgstSgstIgstAndCess inter { get; set; }
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public TaxWithCgstSgstIgstAndCess late_fee { get; set; }
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public TaxWithCgstSgstIgstAndCess pen { get; set; }
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public TaxWithCgstSgstIgstAndCess oth { get; set; }
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public TaxWithCgstSgstIgstAndCess oth_ecom { get; set; }
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public TaxWithCgstSgstIgstAndCess tot_amt_payable { get; set; }
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public TaxWithCgstSgstIgstAndCess tot_amt_paid { get; set; }
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public TaxWithCgstSgstIgstAndCess unrec_amt { get; set; }

                    public class Rate
                    {
                        public string desc { get; set; }
                        public double tax_val { get; set; }
                        public double igst { get; set; }
                        public double cgst { get; set; }
                        public double sgst { get; set; }
                        public double cess { get; set; }
                    }
                }

                /// <summary>Table 11: additional amount payable but not paid.</summary>
                public class Table11
                {
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public List<Rate> rate { get; set; }
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public TaxWithCgstSgstIgstAndCess inter { get; set; }
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public TaxWithCgstSgstIgstAndCess late_fee { get; set; }
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public TaxWithCgstSgstIgstAndCess pen { get; set; }
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public TaxWithCgstSgstIgstAndCess oth { get; set; }
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public TaxWithCgstSgstIgstAndCess oth_ecom { get; set; }

                    public class Rate
                    {
                        public string desc { get; set; }
                        public double tax_val { get; set; }
                        public double igst { get; set; }
                        public double cgst { get; set; }
                        public double sgst { get; set; }
                        public double cess { get; set; }
                    }
                }

                /// <summary>Table 12: reconciliation of ITC.</summary>
                public class Table12
                {
                    public double itc_avail_audited { get; set; }
                    public double itc_book_earl { get; set; }
                    public double itc_book_curr { get; set; }
                    public double itc_avail { get; set; }
                    public double itc_claim { get; set; }
                    public double unrec_itc { get; set; }
                }

                /// <summary>Table 14: reconciliation of ITC declared in GSTR9 with ITC availed on expenses.</summary>
                public class Table14
                {
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public List<Item> items { get; set; }
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public ItcAvail tot_elig_itc { get; set; }
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public ItcAvail itc_claim { get; set; }
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public ItcAvail unrec_itc { get; set; }

                    public class Item
                    {
                        public string desc { get; set; }
                        public double val { get; set; }
                        public double itc_amt { get; set; }
                        public double itc_avail { get; set; }
                    }

                    public class ItcAvail
                    {
                        public double itc_avail { get; set; }
                    }
                }

                /// <summary>Table 16: tax payable on unreconciled ITC.</summary>
                public class Table16
                {
                    public double igst { get; set; }
                    public double cgst { get; set; }
                    public double sgst { get; set; }
                    public double cess { get; set; }
                    public double inter { get; set; }
                    public double pen { get; set; }
                }

                /// <summary>Table 17: late fee payable and paid.</summary>
                public class Table17
                {
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public LateFeeDetail central_tax { get; set; }
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public LateFeeDetail state_tax { get; set; }

                    public class LateFeeDetail
                    {
                        public double txpyble { get; set; }
                        public double txpaid { get; set; }
                    }
                }

                /// <summary>Additional liability the auditor recommends, rate-wise, with the auditor's details.</summary>
                public class AdditionalLiability
                {
                    public string pan_no { get; set; }
                    public string mem_no { get; set; }
                    public string signatory { get; set; }
                    public string place { get; set; }
                    public string date { get; set; }
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public AddressDetails audit_addr { get; set; }
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public List<TaxPay> tax_pay { get; set; }

                    public class TaxPay
                    {
                        public string desc { get; set; }
                        public double val { get; set; }
                        public double igst { get; set; }
                        public double cgst { get; set; }
                        public double sgst { get; set; }
                        public double cess { get; set; }
                    }
                }

                /// <summary>Amounts paid through the offset of the recommended liability.</summary>
                public class OffsetDetail
                {
                    public OffsetTaxDetails cgst { get; set; }
                    public OffsetTaxDetails sgst { get; set; }

                    public class OffsetTaxDetails
                    {
                        public double tx { get; set; }
                        public double intr { get; set; }
                        public double fee { get; set; }
                        public double tot { get; set; }
                    }
                }
            }

            /// <summary>The auditor's certificate: its data and its text (parts B1 / B2).</summary>
            public class GSTR9CCertificate
            {
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public CertData cert_data { get; set; }
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public CertText cert_text { get; set; }

                public class CertData
                {
                    public string pronoun { get; set; }
                    public string bal_sheet_date { get; set; }
                    public string acc_typ { get; set; }
                    public string beg_date { get; set; }
                    public string end_date { get; set; }
                    public string cash_from_date { get; set; }
                    public string cash_to_date { get; set; }
                    public string taxpayer_name { get; set; }
                    public AddressDetails addr { get; set; }
                    public string doc_stat { get; set; }
                    public string place { get; set; }
                    public string signatory { get; set; }
                    public string mem_no { get; set; }
                    public string date { get; set; }
                    public AddressDetails audit_addr { get; set; }
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public CertTextPartB1 cert_textpartb1 { get; set; }
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public CertTextPartB2 cert_textpartb2 { get; set; }

                    public class CertTextPartB1
                    {
                        public string gstin { get; set; }
                        public AddressDetails principal_addr { get; set; }
                        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                        public AddressDetails add_addr { get; set; }
                        public string info_stat { get; set; }
                        public string isagree { get; set; }
                        public string ishave { get; set; }
                        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                        public List<Qualification> qualifications { get; set; }

                        public class Qualification
                        {
                            public string qual_type { get; set; }
                            public string value { get; set; }
                        }
                    }

                    public class CertTextPartB2
                    {
                        public ConductedBy conducted_by { get; set; }
                        public string member_no { get; set; }
                        public string audit_date { get; set; }
                        public string audit_typ { get; set; }
                        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                        public List<Qualification> qualifications { get; set; }

                        public class ConductedBy
                        {
                            public string name { get; set; }
                            public AddressDetails addr { get; set; }
                        }

                        public class Qualification
                        {
                            public string qual_type { get; set; }
                            public string value { get; set; }
                        }
                    }
                }

                /// <summary>The certificate wording the portal generates, section by section.</summary>
                public class CertText
                {
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public PartB1 cert_text_partb1 { get; set; }
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public PartB2 cert_text_partb2 { get; set; }

                    public class PartB1
                    {
                        public Section1 section1 { get; set; }
                        public Section2 section2 { get; set; }
                        public Section3 section3 { get; set; }
                        public Section4 section4 { get; set; }
                        public Section5 section5 { get; set; }
                        public Signature signature { get; set; }
                        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                        public List<Qualification> qualifications { get; set; }

                        public class Section1
                        {
                            public string line0 { get; set; }
                            public string line1 { get; set; }
                            public string line2 { get; set; }
                            public string line3 { get; set; }
                        }

                        public class Section2
                        {
                            public string line0 { get; set; }
                            public string line1 { get; set; }
                        }

                        public class Section3
                        {
                            public Sec3A sec_3a { get; set; }
                            public Sec3B sec_3b { get; set; }

                            public class Sec3A
                            {
                                public string line0 { get; set; }
                            }

                            public class Sec3B
                            {
                                public string line0 { get; set; }
                                public string line1 { get; set; }
                                public string line2 { get; set; }
                                public string line3 { get; set; }
                            }
                        }

                        public class Section4
                        {
                            public string line0 { get; set; }
                        }

                        public class Section5
                        {
                            public string line0 { get; set; }
                        }

                        public class Signature
                        {
                            public string line0 { get; set; }
                            public string place { get; set; }
                            public string nameOfTheSignatory { get; set; }
                            public string membershipNo { get; set; }
                            public string date { get; set; }
                            public string fullAddress { get; set; }
                        }

                        public class Qualification
                        {
                            public string qual_type { get; set; }
                            public string value { get; set; }
                        }
                    }

                    public class PartB2
                    {
                        public Section1 section1 { get; set; }
                        public Section2 section2 { get; set; }
                        public Section3 section3 { get; set; }
                        public Section4 section4 { get; set; }
                        public Signature signature { get; set; }
                        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                        public List<Qualification> qualifications { get; set; }

                        public class Section1
                        {
                            public string line0 { get; set; }
                            public string line1 { get; set; }
                            public string line2 { get; set; }
                            public string line3 { get; set; }
                            public string line4 { get; set; }
                        }

                        public class Section2
                        {
                            public string line0 { get; set; }
                            public string line1 { get; set; }
                        }

                        public class Section3
                        {
                            public string line0 { get; set; }
                        }

                        public class Section4
                        {
                            public string line0 { get; set; }
                        }

                        public class Signature
                        {
                            public string line0 { get; set; }
                            public string place { get; set; }
                            public string nameOfTheSignatory { get; set; }
                            public string membershipNo { get; set; }
                            public string date { get; set; }
                            public string fullAddress { get; set; }
                        }

                        public class Qualification
                        {
                            public string qual_type { get; set; }
                            public string value { get; set; }
                        }
                    }
                }
            }
        }
    }
}
