/*
 * Defines data shapes for tax ledger results: ITC and cash ledger summaries with credits, debits
 * and balances, status replies for cash and ITC utilization, a liability ledger reply with
 * liability, payment and overdue sections, a long-based GST breakdown, and flat rows for three
 * further ledgers. None of the types holds logic, so totals are stored as given and nothing checks
 * them against their parts. Which GST a member uses depends on where it is declared: inside
 * ITCLedgerSummaryItem it is the nested int version, everywhere else the long one at namespace
 * level.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace EvviTo.Core
{
    /// <summary>
    /// One ITC ledger summary for a GSTIN between FromDate and ToDate, both kept as strings. The
    /// collections have no initializer, so Credits and Debits stay null until assigned and must be
    /// tested before iterating. As ObservableCollection they raise CollectionChanged when items are
    /// added or removed, but replacing a whole collection raises nothing, since the class has no
    /// property change notification.
    /// </summary>
    public class ITCLedgerSummaryItem
    {
        public string TaxPayerGSTIN { get; set; }
        public string FromDate { get; set; }
        public string ToDate { get; set; }
        public ObservableCollection<Credit> Credits { get; set; }
        public ObservableCollection<Debit> Debits { get; set; }
        public OpeningBalance OpeningBalances { get; set; }
        public ClosingBalance ClosingBalances { get; set; }
        
        
        public class Credit
        {
            public ObservableCollection<Transaction> Transactions { get; set; }
            public TotalCredit TotalCredits { get; set; }
            /// <summary>
            /// Totals for one credit block per tax head plus an int grand total; nothing ties
            /// TotalCredits to the sum of the IGST, CGST and SGST Total values.
            /// </summary>
            public class TotalCredit
            {
                public GST IGST { get; set; }
                public GST CGST { get; set; }
                public GST SGST { get; set; }
                public int TotalCredits { get; set; }
            }
        }

        public class Debit
        {
            public ObservableCollection<Transaction> DebitTransactions { get; set; }
            public TotalDebit TotalDebits { get; set; }
            /// <summary>
            /// Same layout as Credit.TotalCredit, but the head properties are spelled in lowercase
            /// and the grand total is named Total, so code that refers to them by name must use
            /// these spellings.
            /// </summary>
            public class TotalDebit
            {
                public GST igst { get; set; }
                public GST cgst { get; set; }
                public GST sgst { get; set; }
                public int Total { get; set; }
            }
        }

        /// <summary>
        /// OpeningBalance and ClosingBalance have the same members apart from the name of their
        /// total; each is a dated, referenced entry with an int total and an int breakdown per
        /// head.
        /// </summary>
        public class OpeningBalance
        {
            public string Date { get; set; }
            public string ReferenceNo { get; set; }
            public string Description { get; set; }
            public int OpeningTotal { get; set; }
            public GST IGST { get; set; }
            public GST CGST { get; set; }
            public GST SGST { get; set; }
        }

        public class ClosingBalance
        {
            public string Date { get; set; }
            public string ReferenceNo { get; set; }
            public string Description { get; set; }
            public int ClosingTotal { get; set; }
            public GST IGST { get; set; }
            public GST CGST { get; set; }
            public GST SGST { get; set; }
        }

        /// <summary>
        /// This GST shadows EvviTo.Core.GST within ITCLedgerSummaryItem, so all amounts here are
        /// int. Amounts too large for int cannot be held here, though they fit in the long-based
        /// GST.
        /// </summary>
        public class GST
        {
            public int Tax { get; set; }
            public int Interest { get; set; }
            public int Penalty { get; set; }
            public int Fee { get; set; }
            public int Other { get; set; }
            public int Total { get; set; }
        }

        /// <summary>
        /// Used by both Credit.Transactions and Debit.DebitTransactions, so credit and debit
        /// entries share one shape and are told apart only by the collection that holds them.
        /// </summary>
        public class Transaction
        {
            public string TransactionName { get; set; }
            public string Date { get; set; }
            public string Description { get; set; }
            public string ReferenceNo { get; set; }
            public int TransactionTotal { get; set; }
            public GST IGST { get; set; }
            public GST CGST { get; set; }
            public GST SGST { get; set; }
        }
    }
    /// <summary>
    /// Cash ledger summary with the same outer shape as ITCLedgerSummaryItem, but entries are
    /// grouped: each credit or debit holds named transactions, each with its own list of dated
    /// details. No GST class is nested here, so GST resolves to the namespace-level type with long
    /// amounts, while every total beside it stays an int.
    /// </summary>
    public class CashLedgerSummaryItem
    {
        public string TaxPayerGSTIN { get; set; }
        public string FromDate { get; set; }
        public string ToDate { get; set; }
       
        public ObservableCollection<Credit> Credits { get; set; }
        public ObservableCollection<Debit> Debits { get; set; }
        public Balance OpeningBalances { get; set; }
        public Balance ClosingBalances { get; set; }

        public class Credit
        {
            public ObservableCollection<Transaction> Transactions { get; set; }
            public TotalCredit TotalCredits { get; set; }
            /// <summary>
            /// The name sits on the group, not on each detail, so a detail read on its own carries
            /// no transaction name.
            /// </summary>
            public class Transaction
            {
                public string TransactionName { get; set; }
                public ObservableCollection<TransactionDetail> TransactionDetails { get; set; }
                public class TransactionDetail
                {
                    public string Date { get; set; }
                    public string Description { get; set; }
                    public string ReferenceNo { get; set; }
                    /// <summary>
                    /// TransactionTotal is an int while the IGST, CGST and SGST amounts beside it
                    /// are long; summing them into this field needs an explicit cast, and a sum
                    /// such as 3,000,000,000 exceeds the int maximum of 2,147,483,647.
                    /// </summary>
                    public int TransactionTotal { get; set; }
                    public GST IGST { get; set; }
                    public GST CGST { get; set; }
                    public GST SGST { get; set; }
                }
            }
            public class TotalCredit
            {
                public GST IGST { get; set; }
                public GST CGST { get; set; }
                public GST SGST { get; set; }
                public int Total { get; set; }
            }
        }
        public class Debit
        {
            public ObservableCollection<DebitTransaction> DebitTransactions { get; set; }
            public TotalDebit TotalDebits { get; set; }
            /// <summary>
            /// Mirrors Credit.Transaction with separate types, so a credit detail cannot be added
            /// to a debit list even though both carry the same fields.
            /// </summary>
            public class DebitTransaction
            {
                public string TransactionName { get; set; }
                public ObservableCollection<DebitTransactionDetail> DebitTransactionDetails {get;set;}
                public class DebitTransactionDetail
                {
                    public string Date { get; set; }
                    public string Description { get; set; }
                    public string ReferenceNo { get; set; }
                    public int TransactionTotal { get; set; }
                    public GST IGST { get; set; }
                    public GST CGST { get; set; }
                    public GST SGST { get; set; }
                }
            }
            public class TotalDebit
            {
                public GST IGST { get; set; }
                public GST CGST { get; set; }
                public GST SGST { get; set; }
                public int Total { get; set; }
            }
        }
        /// <summary>
        /// Both OpeningBalances and ClosingBalances use this type, so a closing balance's total is
        /// kept in OpeningTotal and its per-head amounts in Balance.OpeningBalance objects.
        /// </summary>
        public class Balance
        {
            public string Date { get; set; }
            public string ReferenceNo { get; set; }
            public string Description { get; set; }
            public int OpeningTotal { get; set; }
            public OpeningBalance IGST { get; set; }
            public OpeningBalance CGST { get; set; }
            public OpeningBalance SGST { get; set; }

            /// <summary>
            /// Per-head balance amounts as int, unlike the long GST used by this class's credit and
            /// debit entries.
            /// </summary>
            public class OpeningBalance
            {
                public int Tax { get; set; }
                public int Interest { get; set; }
                public int Penalty { get; set; }
                public int Fee { get; set; }
                public int Other { get; set; }
                public int Total { get; set; }
            }
          
        }
    }

    /// <summary>
    /// Reply to a cash utilization: status code and debit number, both as text, so no numeric range
    /// applies to either.
    /// </summary>
    public class UtilizeCashItem
    {
        public string StatusCode { get; set; }
        public string DebitNo { get; set; }
    }

    /// <summary>
    /// Same two members as UtilizeCashItem, but a separate type, so a value of one cannot be
    /// assigned to a variable of the other.
    /// </summary>
    public class UtilizeITCItem
    {
        public string StatusCode { get; set; }
        public string DebitNo { get; set; }
    }

    /// <summary>
    /// Liability ledger reply built from public fields with short lowercase names rather than
    /// properties, so reflection that looks only at properties sees none of liab, pymnt or
    /// amt_overdue. Object-valued fields such as liab, tot_pay and each igst start null, while
    /// every tr and tr_dtl collection is created empty by its initializer; once a section object
    /// exists its lists can be added to at once, but the section objects themselves have to be
    /// assigned first.
    /// </summary>
    public class LiabLedgerDetail_Resp
    {
        public Liability liab;

        public class Liability
        {
            public TotalPay tot_pay; 
            /// <summary>
            /// This collection is public, like the payment lists, so it can be filled and read
            /// from outside. The initializer means it is never null.
            /// </summary>
            public ObservableCollection<LiabTrans> tr = new ObservableCollection<LiabTrans>();

            public class TotalPay
            {
                public GST igst;
                public GST cgst;
                public GST sgst;
            }

            /// <summary>
            /// One group of liability entries labelled by TransactionType and LiabilityPeriod;
            /// nothing stops two groups from sharing both labels.
            /// </summary>
            public class LiabTrans
            {
                public string TransactionType { get; set; }
                public string LiabilityPeriod { get; set; }
                /// <summary>
                /// Public in the same way as tr above: it starts empty and is reachable from
                /// outside.
                /// </summary>
                public ObservableCollection<TransDetail> tr_dtl
                    = new ObservableCollection<TransDetail>();

                public class TransDetail
                {
                    public GST igst;
                    public GST cgst;
                    public GST sgst;
                    public string Date { get; set; }
                    public string Description { get; set; }
                    public string ReferenceNo { get; set; }
                }
            }
        }

        public Payent pymnt;
        /// <summary>
        /// Payment side of the reply: tot_liab_paid holds per-head totals, and pymnt_cash and
        /// pymnt_ITC split the payments into two sections, each with its own totals and transaction
        /// groups in distinct types, so entries cannot move between the lists without copying.
        /// </summary>
        public class Payent
        {
            public TotLiabPaid tot_liab_paid;

            public class TotLiabPaid
            {
                public GST igst;
                public GST cgst;
                public GST sgst;
            }

            public PaymentCash pymnt_cash;
            public class PaymentCash
            {
                public PaymentTotCash tot_cash;
                public ObservableCollection<PaymentTransaction> tr
                    = new ObservableCollection<PaymentTransaction>();

                public class PaymentTransaction
                {
                    public string TransactionType { get; set; }
                    public string LiabilityPeriod { get; set; }
                    public ObservableCollection<PaymentTransDetail> tr_dtl 
                        = new ObservableCollection<PaymentTransDetail>();

                    public class PaymentTransDetail
                    {
                        public GST igst;
                        public GST cgst;
                        public GST sgst;
                        public string Date { get; set; }
                        public string Description { get; set; }
                        public string ReferenceNo { get; set; }
                    }
                }


                public class PaymentTotCash
                {
                    public GST igst;
                    public GST cgst;
                    public GST sgst;
                }
            }

            public PaymentITC pymnt_ITC;
            public class PaymentITC
            {
                public PaymentTotITC tot_itc;
                public ObservableCollection<PaymentITCTransaction> tr 
                        = new ObservableCollection<PaymentITCTransaction>();

                public class PaymentITCTransaction
                {
                    public string TransactionType { get; set; }
                    public string LiabilityPeriod { get; set; }
                    public ObservableCollection<PaymentITCTransactionDetail> tr_dtl
                        = new ObservableCollection<PaymentITCTransactionDetail>();

                    public class PaymentITCTransactionDetail
                    {
                        public GST igst;
                        public GST cgst;
                        public GST sgst;
                        public string Date { get; set; }
                        public string Description { get; set; }
                        public string ReferenceNo { get; set; }
                    }
                }

                public class PaymentTotITC
                {
                    public GST igst;
                    public GST cgst;
                    public GST sgst;
                }
            }
        }

        /// <summary>
        /// A single object rather than a list, so the reply carries at most one overdue entry, with
        /// per-head amounts, a date, a reference and a description.
        /// </summary>
        public OverDue amt_overdue;
        public class OverDue
        {
            public GST igst;
            public GST cgst;
            public GST sgst;
            public string Date { get; set; }
            public string ReferenceNo { get; set; }
            public string Description { get; set; }
        }
    }

    /// <summary>
    /// Namespace-level breakdown of one tax head with long amounts, used by every member typed GST
    /// outside ITCLedgerSummaryItem. Total is stored, not computed: for Tax 100, Interest 5 and the
    /// rest 0, Total stays 0 until someone sets it to 105.
    /// </summary>
    public class GST
    {
        public long Tax { get; set; }
        public long Interest { get; set; }
        public long Penalty { get; set; }
        public long Fee { get; set; }
        public long Other { get; set; }
        public long Total { get; set; }
    }

    /// <summary>
    /// Flat row for a credit reversal and reclaim ledger; amounts are strings, so summing needs
    /// parsing first, and sorting them as text puts "100" before "20".
    /// </summary>
    public class CreditRevAndReclaimedLedgerItem
    {
        public int SNo { get; set; }
        public string TransactionDate { get; set; }
        public string ReferenceNo { get; set; }
        public string ReturnPeriod { get; set; }
        public string Description { get; set; }
        public string Itc4AOf5Igst { get; set; }
        public string Itc4AOf5Cgst { get; set; }
        public string Itc4AOf5Sgst { get; set; }
        public string Itc4AOf5Cess { get; set; }
        public string Itc4BOf2Igst { get; set; }
        public string Itc4BOf2Cgst { get; set; }
        public string Itc4BOf2Sgst { get; set; }
        public string Itc4BOf2Cess { get; set; }
        public string Itc4DOf1Igst { get; set; }
        public string Itc4DOf1Cgst { get; set; }
        public string Itc4DOf1Sgst { get; set; }
        public string Itc4DOf1Cess { get; set; }
        public string ItcBalanceIgst { get; set; }
        public string ItcBalanceCgst { get; set; }
        public string ItcBalanceSgst { get; set; }
        public string ItcBalanceCess { get; set; }

    }
    /// <summary>
    /// RCM liability ledger row with the same string-amount layout: SNo is the only number, and
    /// each amount column keeps whatever text it was given.
    /// </summary>
    public class RCMLiabilityLedgerItem
    {
        public int SNo { get; set; }
        public string TransactionDate { get; set; }
        public string ReferenceNo { get; set; }
        public string ReturnPeriod { get; set; }
        public string Description { get; set; }
        public string Itc4AOf2Igst { get; set; }
        public string Itc4AOf2Cess { get; set; }
        public string InwardSup3_1dIgst { get; set; }
        public string InwardSup3_1dCgst { get; set; }
        public string InwardSup3_1dSgst { get; set; }
        public string InwardSup3_1dCess { get; set; }
        public string Itc4AOf3Igst { get; set; }
        public string Itc4AOf3Cgst { get; set; }
        public string Itc4AOf3Sgst { get; set; }
        public string Itc4AOf3Cess { get; set; }
        public string ClosingBalanceIgst { get; set; }
        public string ClosingBalanceCgst { get; set; }
        public string ClosingBalanceSgst { get; set; }
        public string ClosingBalanceCess { get; set; }
    }
    /// <summary>
    /// GSTR-3B negative liability ledger row with one string amount per head; LibalityDescription
    /// and Description are separate fields and are not derived from each other.
    /// </summary>
    public class Gstr3BNegativeLiabilityLedgerItem
    {
        public int SNo { get; set; }
        public string TransactionDate { get; set; }
        public string ReturnPeriod { get; set; }
        public string ReferenceNo { get; set; }
        public string TransactionType { get; set; }
        public string LibalityDescription { get; set; }
        public string Description { get; set; }
        public string TransCode { get; set; }
        public string Igst { get; set; }
        public string Cgst { get; set; }
        public string Sgst { get; set; }
        public string Cess { get; set; }
    }

}
