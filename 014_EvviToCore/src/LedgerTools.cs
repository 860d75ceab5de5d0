/*
 * Turns deserialized ledger JSON models into flat lists of display rows, one static method per
 * ledger kind. Each method appends to a list that the caller creates and owns. Rows go in reading
 * order: opening balance, then transaction rows with optional running-balance rows between them,
 * then closing balance. Most methods tag rows with a BackgroundColor string: "White" (any casing)
 * for transactions, "LightGray" for balance rows. The methods share no state and can be called in
 * any order; none of them clears the target list, so calling one twice on the same list duplicates
 * its rows.
 */
using System.Collections.Generic;
using System.Linq;
using EvviTo.JsonModels;
using System;

namespace EvviTo.Core
{
    /// <summary>
    /// Stateless helper class. Every method needs a non-null target list, and each one dereferences
    /// at least part of its JSON argument without a null check, so callers must pass a populated
    /// model.
    /// </summary>
    public static class LedgerTools
    {

     
        /// <summary>
        /// Builds ITC rows grouped by return period rather than one row per transaction. Each
        /// period gets a Credit row, an optional provisional-credit row, a Debit row, and a Closing
        /// Balance row. The opening balance is emitted once, ahead of the first period. If tr is
        /// empty, the loop never runs and not even the opening row is added.
        /// </summary>
        public static void ExtractITCLedgerDetailFromJson(ITCLedgerDetailJson jItcLedger, List<LedgerDisplayModel> lstItcLedger)
        {

            // Distinct keeps first-occurrence order, so periods follow the order of the tr list
            // and are not sorted. For example, periods [A, A, B] become [A, B], and periods [B, A]
            // stay in that order.
            List<string> lstPeriods = jItcLedger.itcLdgDtls.tr.Select(p => p.ret_period).Distinct().ToList();
            LedgerDisplayModel leg;
           ITCLedgerDetailJson.ITCLedgerDetail.Transaction mTransaction;

            // Acts only as a first-iteration flag; it is incremented once per period and compared
            // only against zero.
            int intCounter = 0;

            foreach (string strPeriod in lstPeriods)
            {
                leg = new LedgerDisplayModel();
                // The opening row is labelled with the first period's text, so it sits visually at
                // the top of that period's group.
                if (intCounter == 0)      //Show opening balance in first iteration ie. before 1st period
                {
                    leg.Period = Shared.PeriodToString(strPeriod);
                    leg.TxnType = "Opening Balance";                  
                    // A missing op_bal gives an all-zero opening row instead of an exception.
                    leg.IgstTaxAmt = jItcLedger.itcLdgDtls.op_bal?.igstTaxBal ?? 0;
                    leg.CgstTaxAmt = jItcLedger.itcLdgDtls.op_bal?.cgstTaxBal ?? 0;
                    leg.SgstTaxAmt = jItcLedger.itcLdgDtls.op_bal?.sgstTaxBal ?? 0;
                    leg.CessTaxAmt = jItcLedger.itcLdgDtls.op_bal?.cessTaxBal ?? 0;
                    leg.TotalTransactionAmt = jItcLedger.itcLdgDtls.op_bal?.tot_rng_bal ?? 0;
                    leg.BackgroundColor = "White";

                    lstItcLedger.Add(leg);
                    // A new instance is required because the previous object is already in the
                    // list; reusing it would overwrite the opening row.
                    leg = new LedgerDisplayModel();
                }



                // Only the first CR entry for the period is shown; any further CR entries with the
                // same ret_period are ignored. tr_typ must be non-null, and matching ignores case
                // through ToUpper.
                mTransaction = jItcLedger.itcLdgDtls.tr.Where(p => p.ret_period == strPeriod && p.tr_typ.ToUpper() == "CR").FirstOrDefault();
                leg.Period = Shared.PeriodToString(strPeriod);
                leg.TxnType = "Credit";
                // When a period has no CR entry, a Credit row is still emitted, with an empty
                // description and zero amounts.
                leg.Desc = mTransaction?.desc ?? "";
                leg.IgstTaxAmt = mTransaction?.igstTaxAmt ?? 0;
                leg.CgstTaxAmt = mTransaction?.cgstTaxAmt ?? 0;
                leg.SgstTaxAmt = mTransaction?.sgstTaxAmt ?? 0;
                leg.CessTaxAmt = mTransaction?.cessTaxAmt ?? 0;
                leg.TotalTransactionAmt = mTransaction?.tot_tr_amt ?? 0;

                leg.BackgroundColor = "white";

                lstItcLedger.Add(leg);

                // provCrdBal must be non-null. Once it holds any entry, every period gets a
                // provisional row, all zeros where nothing matches that period. These rows set no
                // TxnType.
                if (jItcLedger.itcLdgDtls.provCrdBal.Count > 0)
                {
                    leg = new LedgerDisplayModel();
                    ITCLedgerDetailJson.ITCLedgerDetail.provCrBalItem mProvCrTran =
                        jItcLedger.itcLdgDtls.provCrdBal.Where(p => p.ret_period == strPeriod).FirstOrDefault();
                    leg.Period = Shared.PeriodToString(strPeriod);
                    leg.IgstTaxAmt = mProvCrTran?.igstProCrBal ?? 0;
                    leg.CgstTaxAmt = mProvCrTran?.cgstProCrBal ?? 0;
                    leg.SgstTaxAmt = mProvCrTran?.sgstProCrBal ?? 0;
                    leg.CessTaxAmt = mProvCrTran?.cessProCrBal ?? 0;
                    leg.TotalTransactionAmt = mProvCrTran?.totProCrBal ?? 0;
                    leg.BackgroundColor = "white";

                    lstItcLedger.Add(leg);
                }


                
                leg = new LedgerDisplayModel();
                // mTransaction is reused here, and the Closing Balance row below reads its balance
                // fields from this DR entry, not from the CR entry.
                mTransaction = jItcLedger.itcLdgDtls.tr.Where(p => p.ret_period == strPeriod && p.tr_typ.ToUpper() == "DR").FirstOrDefault();
                leg.Period = Shared.PeriodToString(strPeriod);
                leg.TxnType = "Debit";
                leg.Desc = mTransaction?.desc ?? "";
                leg.IgstTaxAmt = mTransaction?.igstTaxAmt ?? 0;
                leg.CgstTaxAmt = mTransaction?.cgstTaxAmt ?? 0;
                leg.SgstTaxAmt = mTransaction?.sgstTaxAmt ?? 0;
                leg.CessTaxAmt = mTransaction?.cessTaxAmt ?? 0;
                leg.TotalTransactionAmt = mTransaction?.tot_tr_amt ?? 0;

                leg.BackgroundColor = "White";

                lstItcLedger.Add(leg);

                leg = new LedgerDisplayModel();
                leg.Period = Shared.PeriodToString(strPeriod);
                leg.TxnType = "Closing Balance";
                // The closing balance is the running balance carried on the period's first DR
                // entry. A period with credits but no DR entry therefore shows a closing balance
                // of zero in every column.
                leg.IgstTaxAmt = mTransaction?.igstTaxBal ?? 0;
                leg.CgstTaxAmt = mTransaction?.cgstTaxBal ?? 0;
                leg.SgstTaxAmt = mTransaction?.sgstTaxBal ?? 0;
                leg.CessTaxAmt = mTransaction?.cessTaxBal ?? 0;
                leg.TotalTransactionAmt = mTransaction?.tot_rng_bal ?? 0;

                leg.BackgroundColor = "LightGray";

                lstItcLedger.Add(leg);
                intCounter++;

            }
        }

        /// <summary>
        /// Builds cash-ledger rows. It starts with an opening row from op_bal and adds one row per
        /// transaction in tr order. Running-balance rows appear only after interior transactions,
        /// and a closing row from cl_bal ends the list. The opening row sets no BackgroundColor.
        /// </summary>
        public static void ExtractCashLedgerFromJson(CashLedgerDetailJson jCashLedger, List<LedgerDisplayModel> lstCashLedger)
        {
            int intCounter = 0;

            var leg = new LedgerDisplayModel();
            leg.Desc = "Opening Balance";
            // The ?. chain means a missing op_bal or tax head shows as 0. jCashLedger itself must
            // still be non-null, because the tr check below reads it without ?.
            leg.IgstTaxAmt = jCashLedger?.op_bal?.igst?.tot ?? 0;
            leg.CgstTaxAmt = jCashLedger?.op_bal?.cgst?.tot ?? 0;
            leg.SgstTaxAmt = jCashLedger?.op_bal?.sgst?.tot ?? 0;
            leg.CessTaxAmt = jCashLedger?.op_bal?.cess?.tot ?? 0;
            leg.TotalTransactionAmt = jCashLedger?.op_bal?.tot_rng_bal ?? 0;
            lstCashLedger.Add(leg);
            // A null tr is allowed and yields only the opening and closing rows.
            if (jCashLedger.tr != null)
            {
                foreach (CashLedgerDetailJson.Transaction txn in jCashLedger.tr)
                {

                    leg = new LedgerDisplayModel();
                    leg.Desc = txn?.desc ?? "";
                    // The deposit date is copied as the raw string, with no formatting, unlike the
                    // period handling in the other methods.
                    leg.Date = txn?.dpt_dt ?? "";
                    // tr_typ must be non-null. DR and CR match in any case, and any other value
                    // leaves TxnType empty.
                    leg.TxnType = txn.tr_typ.ToUpper() == "DR" ? "Debit" : txn.tr_typ.ToUpper() == "CR" ? "Credit" : "";
                    leg.IgstTaxAmt = txn?.igst?.tot ?? 0;
                    leg.CgstTaxAmt = txn?.cgst?.tot ?? 0;
                    leg.SgstTaxAmt = txn?.sgst?.tot ?? 0;
                    leg.CessTaxAmt = txn?.cess?.tot ?? 0;
                    leg.TotalTransactionAmt = txn?.tot_tr_amt ?? 0;
                    leg.BackgroundColor = "White";

                    lstCashLedger.Add(leg);
                    

                    // Balance rows are skipped for the first and last transaction. With four
                    // transactions (indices 0 to 3), balance rows follow only indices 1 and 2;
                    // with one or two transactions none appear. The closing row stands in for the
                    // last running balance.
                    if (intCounter > 0 && intCounter < jCashLedger.tr.Count - 1)
                    {
                        leg = new LedgerDisplayModel();
                        leg.Desc = "Balance";
                        leg.IgstTaxAmt = txn?.igstbal?.tot ?? 0;
                        leg.CgstTaxAmt = txn?.cgstbal?.tot ?? 0;
                        leg.SgstTaxAmt = txn?.sgstbal?.tot ?? 0;
                        leg.CessTaxAmt = txn?.cessbal?.tot ?? 0;
                        // The total comes from the transaction's tot_rng_bal, while the per-head
                        // amounts come from its balance sub-objects.
                        leg.TotalTransactionAmt = txn?.tot_rng_bal ?? 0;
                        leg.BackgroundColor = "LightGray";
                        lstCashLedger.Add(leg);
                    }

                    intCounter++;
                }
            }

            // The closing figures come from the top-level cl_bal, not from the last transaction's
            // running balance.
            leg = new LedgerDisplayModel();
            leg.Desc = "Closing Balance";
            leg.IgstTaxAmt = jCashLedger?.cl_bal?.igst?.tot ?? 0;
            leg.CgstTaxAmt = jCashLedger?.cl_bal?.cgst?.tot ?? 0;
            leg.SgstTaxAmt = jCashLedger?.cl_bal?.sgst?.tot ?? 0;
            leg.CessTaxAmt = jCashLedger?.cl_bal?.cess?.tot ?? 0;
            leg.TotalTransactionAmt = jCashLedger?.cl_bal?.tot_rng_bal ?? 0;
            leg.BackgroundColor = "LightGray";
            lstCashLedger.Add(leg);
        }

        /// <summary>
        /// Builds credit reversal and reclaim rows, storing every amount as a string. SNo runs from
        /// 1 without gaps across the opening row, each transaction, and the closing row. For three
        /// transactions it yields 1 to 5. Columns that do not apply to balance rows are filled with
        /// "-".
        /// </summary>
        public static void ExtractCreditRevAndReclaimedLedgerFromJson(CreditReversalAndReclaimedDetailsJson jCrReversalAndReclaimLedger, List<CreditRevAndReclaimedLedgerItem> lstCreditRevAndReclaimedLedger)
        {
            int SNo = 0;

            var ledger = new CreditRevAndReclaimedLedgerItem();
            SNo = SNo + 1;
            ledger.SNo = SNo;
            ledger.TransactionDate = "-";
            ledger.ReferenceNo = "-";
            ledger.ReturnPeriod = "-";
            ledger.Description = "Opening Balance";
            ledger.Itc4AOf5Igst = "-";
            ledger.Itc4AOf5Cgst = "-";
            ledger.Itc4AOf5Sgst = "-";
            ledger.Itc4AOf5Cess = "-";
            ledger.Itc4BOf2Igst =  "-" ;
            ledger.Itc4BOf2Cgst = "-";
            ledger.Itc4BOf2Sgst = "-";
            ledger.Itc4BOf2Cess = "-";
            ledger.Itc4DOf1Igst = "-";
            ledger.Itc4DOf1Cgst = "-";
            ledger.Itc4DOf1Sgst = "-";
            ledger.Itc4DOf1Cess = "-";
            // If opnbal is null, the whole expression is null and the ?? fallback gives "0".
            ledger.ItcBalanceIgst = jCrReversalAndReclaimLedger?.opnbal?.igst.ToString() ?? "0";
            ledger.ItcBalanceCgst = jCrReversalAndReclaimLedger?.opnbal?.cgst.ToString() ?? "0";
            ledger.ItcBalanceSgst = jCrReversalAndReclaimLedger?.opnbal?.sgst.ToString() ?? "0";
            ledger.ItcBalanceCess = jCrReversalAndReclaimLedger?.opnbal?.cess.ToString() ?? "0";
            lstCreditRevAndReclaimedLedger.Add(ledger);

            // The argument must be non-null because tr is read directly. A null tr leaves only the
            // opening and closing rows, numbered 1 and 2.
            if (jCrReversalAndReclaimLedger.tr != null)
            {
                foreach (CreditReversalAndReclaimedDetailsJson.TransactionDetail txn in jCrReversalAndReclaimLedger.tr)
                {
                    ledger = new CreditRevAndReclaimedLedgerItem();
                    SNo = SNo + 1;
                    ledger.SNo = SNo;
                    // The transaction date and reference number are copied unchanged.
                    ledger.TransactionDate = txn.trandt;   
                    ledger.ReferenceNo = txn.refno;
                    // rtnprd is expected as MMyyyy. Prefixing "01" turns it into a full ddMMyyyy
                    // date, so "032024" becomes "01032024" and is shown as "Mar-2024". Any other
                    // shape makes ParseExact throw, leaving the rows already appended in the list.
                    ledger.ReturnPeriod = DateTime.ParseExact("01" + txn.rtnprd, "ddMMyyyy",
                                     System.Globalization.CultureInfo.InvariantCulture).ToString("MMM-yyyy");
                    ledger.Description = txn.desc;
                    // Each group shows "0" when its sub-object is absent.
                    ledger.Itc4AOf5Igst = txn?.itc4a5?.igst.ToString() ?? "0";
                    ledger.Itc4AOf5Cgst = txn?.itc4a5?.cgst.ToString() ?? "0";
                    ledger.Itc4AOf5Sgst = txn?.itc4a5?.sgst.ToString() ?? "0";
                    ledger.Itc4AOf5Cess = txn?.itc4a5?.cess.ToString() ?? "0";
                    ledger.Itc4BOf2Igst = txn?.itc4b2?.igst.ToString() ?? "0";
                    ledger.Itc4BOf2Cgst = txn?.itc4b2?.cgst.ToString() ?? "0";
                    ledger.Itc4BOf2Sgst = txn?.itc4b2?.sgst.ToString() ?? "0";
                    ledger.Itc4BOf2Cess = txn?.itc4b2?.cess.ToString() ?? "0";
                    ledger.Itc4DOf1Igst = txn?.itc4d1?.igst.ToString() ?? "0";
                    ledger.Itc4DOf1Cgst = txn?.itc4d1?.cgst.ToString() ?? "0";
                    ledger.Itc4DOf1Sgst = txn?.itc4d1?.sgst.ToString() ?? "0";
                    ledger.Itc4DOf1Cess = txn?.itc4d1?.cess.ToString() ?? "0";
                    // Each transaction row carries its own closing balance in the balance columns.
                    ledger.ItcBalanceIgst = txn?.clsbal?.igst.ToString() ?? "0";
                    ledger.ItcBalanceCgst = txn?.clsbal?.cgst.ToString() ?? "0";
                    ledger.ItcBalanceSgst = txn?.clsbal?.sgst.ToString() ?? "0";
                    ledger.ItcBalanceCess = txn?.clsbal?.cess.ToString() ?? "0";
                    
                    lstCreditRevAndReclaimedLedger.Add(ledger);
                    
                }
            }

            // The closing row reads the top-level clsbal, which is separate from the
            // per-transaction clsbal values above.
            ledger = new CreditRevAndReclaimedLedgerItem();
            SNo = SNo + 1;
            ledger.SNo = SNo;
            ledger.TransactionDate = "-";
            ledger.ReferenceNo = "-";
            ledger.ReturnPeriod = "-";
            ledger.Description = "Closing Balance";
            ledger.Itc4AOf5Igst = "-";
            ledger.Itc4AOf5Cgst = "-";
            ledger.Itc4AOf5Sgst = "-";
            ledger.Itc4AOf5Cess = "-";
            ledger.Itc4BOf2Igst = "-";
            ledger.Itc4BOf2Cgst = "-";
            ledger.Itc4BOf2Sgst = "-";
            ledger.Itc4BOf2Cess = "-";
            ledger.Itc4DOf1Igst = "-";
            ledger.Itc4DOf1Cgst = "-";
            ledger.Itc4DOf1Sgst = "-";
            ledger.Itc4DOf1Cess = "-";
            ledger.ItcBalanceIgst = jCrReversalAndReclaimLedger?.clsbal?.igst.ToString() ?? "0";
            ledger.ItcBalanceCgst = jCrReversalAndReclaimLedger?.clsbal?.cgst.ToString() ?? "0";
            ledger.ItcBalanceSgst = jCrReversalAndReclaimLedger?.clsbal?.sgst.ToString() ?? "0";
            ledger.ItcBalanceCess = jCrReversalAndReclaimLedger?.clsbal?.cess.ToString() ?? "0";
            lstCreditRevAndReclaimedLedger.Add(ledger);
        }

        /// <summary>
        /// Builds liability rows, with no opening row. Each transaction shows tax, interest,
        /// penalty, other, late fee and total for each tax head. Running-balance rows follow only
        /// interior transactions, and a closing row comes last. The argument must be non-null
        /// because tr is read directly.
        /// </summary>
        public static void ExtractLiabilityLedgerDetailFromJson(LiabLedgerDetailJson jLiabilityLedger, List<LedgerDisplayModel> lstLiabilityLedger)
        {
            LedgerDisplayModel leg;
            int intCounter = 0;

            if (jLiabilityLedger.tr != null)
            {
                foreach (LiabLedgerDetailJson.Transaction txn in jLiabilityLedger.tr)
                {
                    leg = new LedgerDisplayModel();
                    // The date, reference and discharge type are copied as raw strings, defaulting
                    // to empty.
                    leg.Date = txn?.dt ?? "";
                    leg.TranReferenceNo = txn?.ref_no ?? "";
                    leg.DischargeType = txn?.dschrg_typ ?? "";
                    leg.Desc = txn?.desc ?? "";
                    // tr_typ must be non-null; values other than DR or CR (ignoring case) leave
                    // TxnType empty.
                    leg.TxnType = txn.tr_typ.ToUpper() == "DR" ? "Debit" : txn.tr_typ.ToUpper() == "CR" ? "Credit" : "";
                    leg.IgstTaxAmt = txn?.igst?.tx ?? 0;
                    leg.IgstInterestAmt = txn?.igst?.intr ?? 0;
                    leg.IgstPenaltyAmt = txn?.igst?.pen ?? 0;
                    leg.IgstOtherAmt = txn?.igst?.oth ?? 0;
                    leg.IgstLateFeeAmt = txn?.igst?.fee ?? 0;
                    leg.IgstTotalAmt = txn?.igst?.tot ?? 0;
                    leg.CgstTaxAmt = txn?.cgst?.tx ?? 0;
                    leg.CgstInterestAmt = txn?.cgst?.intr ?? 0;
                    leg.CgstPenaltyAmt = txn?.cgst?.pen ?? 0;
                    leg.CgstOtherAmt = txn?.cgst?.oth ?? 0;
                    leg.CgstLateFeeAmt = txn?.cgst?.fee ?? 0;
                    leg.CgstTotalAmt = txn?.cgst?.tot ?? 0;
                    leg.SgstTaxAmt = txn?.sgst?.tx ?? 0;
                    leg.SgstInterestAmt = txn?.sgst?.intr ?? 0;
                    leg.SgstPenaltyAmt = txn?.sgst?.pen ?? 0;
                    leg.SgstOtherAmt = txn?.sgst?.oth ?? 0;
                    leg.SgstLateFeeAmt = txn?.sgst?.fee ?? 0;
                    leg.SgstTotalAmt = txn?.sgst?.tot ?? 0;
                    leg.CessTaxAmt = txn?.cess?.tx ?? 0;
                    leg.CessInterestAmt = txn?.cess?.intr ?? 0;
                    leg.CessPenaltyAmt = txn?.cess?.pen ?? 0;
                    leg.CessOtherAmt = txn?.cess?.oth ?? 0;
                    leg.CessLateFeeAmt = txn?.cess?.fee ?? 0;
                    leg.CessTotalAmt = txn?.cess?.tot ?? 0;

                    leg.TotalTransactionAmt = txn?.tot_tr_amt ?? 0;
                    leg.BackgroundColor = "White";

                    lstLiabilityLedger.Add(leg);

                    
                    // Same interior-only rule as the cash ledger: with five transactions, balance
                    // rows follow indices 1, 2 and 3. The reference number is repeated on the
                    // balance row to tie it to its transaction.
                    if (intCounter > 0 && intCounter < jLiabilityLedger.tr.Count - 1)
                    {
                        leg = new LedgerDisplayModel();
                        leg.Desc = "Balance";
                        leg.TranReferenceNo = txn?.ref_no ?? "";
                        leg.IgstTaxAmt = txn?.igstbal?.tx ?? 0;
                        leg.IgstInterestAmt = txn?.igstbal?.intr ?? 0;
                        leg.IgstPenaltyAmt = txn?.igstbal?.pen ?? 0;
                        leg.IgstOtherAmt = txn?.igstbal?.oth ?? 0;
                        leg.IgstLateFeeAmt = txn?.igstbal?.fee ?? 0;
                        leg.IgstTotalAmt = txn?.igstbal?.tot ?? 0;
                        leg.CgstTaxAmt = txn?.cgstbal?.tx ?? 0;
                        leg.CgstInterestAmt = txn?.cgstbal?.intr ?? 0;
                        leg.CgstPenaltyAmt = txn?.cgstbal?.pen ?? 0;
                        leg.CgstOtherAmt = txn?.cgstbal?.oth ?? 0;
                        leg.CgstLateFeeAmt = txn?.cgstbal?.fee ?? 0;
                        leg.CgstTotalAmt = txn?.cgstbal?.tot ?? 0;
                        leg.SgstTaxAmt = txn?.sgstbal?.tx ?? 0;
                        leg.SgstInterestAmt = txn?.sgstbal?.intr ?? 0;
                        leg.SgstPenaltyAmt = txn?.sgstbal?.pen ?? 0;
                        leg.SgstOtherAmt = txn?.sgstbal?.oth ?? 0;
                        leg.SgstLateFeeAmt = txn?.sgstbal?.fee ?? 0;
                        leg.SgstTotalAmt = txn?.sgstbal?.tot ?? 0;
                        leg.CessTaxAmt = txn?.cessbal?.tx ?? 0;
                        leg.CessInterestAmt = txn?.cessbal?.intr ?? 0;
                        leg.CessPenaltyAmt = txn?.cessbal?.pen ?? 0;
                        leg.CessOtherAmt = txn?.cessbal?.oth ?? 0;
                        leg.CessLateFeeAmt = txn?.cessbal?.fee ?? 0;
                        leg.CessTotalAmt = txn?.cessbal?.tot ?? 0;

                        // The row total comes from tot_rng_bal, the running balance, not from the
                        // transaction amount.
                        leg.TotalTransactionAmt = txn?.tot_rng_bal ?? 0;
                        leg.BackgroundColor = "LightGray";
                        lstLiabilityLedger.Add(leg);
                    }

                    intCounter++;
                }
            }

            // The closing row fills only the per-head tax totals and the overall total from
            // cl_bal. The interest, penalty, other and late-fee columns keep their defaults.
            leg = new LedgerDisplayModel();
            leg.Desc = "Closing Balance";
            leg.IgstTaxAmt = jLiabilityLedger?.cl_bal?.igstbal?.tot ?? 0;
            leg.CgstTaxAmt = jLiabilityLedger?.cl_bal?.cgstbal?.tot ?? 0;
            leg.SgstTaxAmt = jLiabilityLedger?.cl_bal?.sgstbal?.tot ?? 0;
            leg.CessTaxAmt = jLiabilityLedger?.cl_bal?.cessbal?.tot ?? 0;
            leg.TotalTransactionAmt = jLiabilityLedger?.cl_bal?.tot_rng_bal ?? 0;
            leg.BackgroundColor = "LightGray";
            lstLiabilityLedger.Add(leg);
        }

        /// <summary>
        /// Builds reverse-charge liability rows, with the same numbering and "-" placeholder scheme
        /// as the credit reversal method. Every amount is a string, and the balance columns hold
        /// opnbal, then each transaction's clsbal, then the top-level clsbal.
        /// </summary>
        public static void ExtractRCMLiabilityLedgerFromJson(RCMLiabilityLedgerJson jRCMLiabilityLedger, List<RCMLiabilityLedgerItem> lstRCMLiablityLedger)
        {
            int SNo = 0;

            var ledger = new RCMLiabilityLedgerItem();
            SNo = SNo + 1;
            ledger.SNo = SNo;
            ledger.TransactionDate = "-";
            ledger.ReferenceNo = "-";
            ledger.ReturnPeriod = "-";
            ledger.Description = "Opening Balance";
            ledger.Itc4AOf2Igst = "-";
            ledger.Itc4AOf2Cess = "-";
            ledger.InwardSup3_1dIgst = "-";
            ledger.InwardSup3_1dCgst = "-";
            ledger.InwardSup3_1dSgst = "-";
            ledger.InwardSup3_1dCess = "-";
            ledger.Itc4AOf3Igst = "-";
            ledger.Itc4AOf3Cgst = "-";
            ledger.Itc4AOf3Sgst = "-";
            ledger.Itc4AOf3Cess = "-";
            // A missing opnbal makes each chain null, so each column shows "0".
            ledger.ClosingBalanceIgst = jRCMLiabilityLedger?.opnbal?.igst.ToString() ?? "0";
            ledger.ClosingBalanceCgst = jRCMLiabilityLedger?.opnbal?.cgst.ToString() ?? "0";
            ledger.ClosingBalanceSgst = jRCMLiabilityLedger?.opnbal?.sgst.ToString() ?? "0";
            ledger.ClosingBalanceCess = jRCMLiabilityLedger?.opnbal?.cess.ToString() ?? "0";
            
            lstRCMLiablityLedger.Add(ledger);

            // The argument must be non-null; a null tr leaves only rows 1 and 2.
            if (jRCMLiabilityLedger.tr != null)
            {
                foreach (RCMLiabilityLedgerJson.TransactionDetail income in jRCMLiabilityLedger.tr)
                {
                    ledger = new RCMLiabilityLedgerItem();
                    SNo = SNo + 1;
                    ledger.SNo = SNo;
                    ledger.TransactionDate = income.trandt;
                    ledger.ReferenceNo = income.refno;
                    // Same MMyyyy expectation: "112023" becomes "Nov-2023", and other shapes
                    // throw.
                    ledger.ReturnPeriod = DateTime.ParseExact("01"+ income.rtnprd, "ddMMyyyy",
                                     System.Globalization.CultureInfo.InvariantCulture).ToString("MMM-yyyy");
                    ledger.Description = income.desc;
                    // This group exposes only IGST and cess columns; the other groups carry all
                    // four heads.
                    ledger.Itc4AOf2Igst = income?.itc4a2?.igst.ToString() ?? "0";
                    ledger.Itc4AOf2Cess = income?.itc4a2?.cess.ToString() ?? "0";
                    ledger.InwardSup3_1dIgst = income?.inwardsup_3_1d?.igst.ToString() ?? "0";
                    ledger.InwardSup3_1dCgst = income?.inwardsup_3_1d?.cgst.ToString() ?? "0";
                    ledger.InwardSup3_1dSgst = income?.inwardsup_3_1d?.sgst.ToString() ?? "0";
                    ledger.InwardSup3_1dCess = income?.inwardsup_3_1d?.cess.ToString() ?? "0";
                    ledger.Itc4AOf3Igst = income?.itc4a3?.igst.ToString() ?? "0";
                    ledger.Itc4AOf3Cgst = income?.itc4a3?.cgst.ToString() ?? "0";
                    ledger.Itc4AOf3Sgst = income?.itc4a3?.sgst.ToString() ?? "0";
                    ledger.Itc4AOf3Cess = income?.itc4a3?.cess.ToString() ?? "0";
                    ledger.ClosingBalanceIgst = income?.clsbal?.igst.ToString() ?? "0";
                    ledger.ClosingBalanceCgst = income?.clsbal?.cgst.ToString() ?? "0";
                    ledger.ClosingBalanceSgst = income?.clsbal?.sgst.ToString() ?? "0";
                    ledger.ClosingBalanceCess = income?.clsbal?.cess.ToString() ?? "0";
                    lstRCMLiablityLedger.Add(ledger);
                }
            }

            // The closing row comes after all transactions, so its SNo equals the transaction
            // count plus 2.
            ledger = new RCMLiabilityLedgerItem();
            SNo = SNo + 1;
            ledger.SNo = SNo;
            ledger.TransactionDate = "-";
            ledger.ReferenceNo = "-";
            ledger.ReturnPeriod = "-";
            ledger.Description = "Closing Balance";
            ledger.Itc4AOf2Igst = "-";
            ledger.Itc4AOf2Cess = "-";
            ledger.InwardSup3_1dIgst = "-";
            ledger.InwardSup3_1dCgst = "-";
            ledger.InwardSup3_1dSgst = "-";
            ledger.InwardSup3_1dCess = "-";
            ledger.Itc4AOf3Igst = "-";
            ledger.Itc4AOf3Cgst = "-";
            ledger.Itc4AOf3Sgst = "-";
            ledger.Itc4AOf3Cess = "-";
            // The closing values come from the top-level clsbal, not the last transaction's
            // clsbal.
            ledger.ClosingBalanceIgst = jRCMLiabilityLedger?.clsbal?.igst.ToString() ?? "0";
            ledger.ClosingBalanceCgst = jRCMLiabilityLedger?.clsbal?.cgst.ToString() ?? "0";
            ledger.ClosingBalanceSgst = jRCMLiabilityLedger?.clsbal?.sgst.ToString() ?? "0";
            ledger.ClosingBalanceCess = jRCMLiabilityLedger?.clsbal?.cess.ToString() ?? "0";
            lstRCMLiablityLedger.Add(ledger);

        }

        /// <summary>
        /// Builds negative-liability rows in three sections. Opening rows come one per openbal
        /// entry. Then, for each negliabdtls entry, its negliab rows are followed by its negliabal
        /// rows. Closing rows come one per closebal entry. SNo is one counter across all sections,
        /// and each section is skipped when its list is null. LibalityDescription carries the
        /// section label, while Description carries the entry's own text.
        /// </summary>
        public static void ExtractGstr3BNegativeLiabilityLedgerFromJson(Gstr3BNegativeLiabilityDetailJson jGstr3BNegLibLedger, List<Gstr3BNegativeLiabilityLedgerItem> lstGstr3BNegativeLiabilityLedger)
        {
           
            // SNo is not reset between sections. With two opening entries, one detail holding one
            // negliab and one negliabal entry, and two closing entries, the numbers run 1 to 6.
            int SNo = 0;
            var ledger = new Gstr3BNegativeLiabilityLedgerItem();
            if (jGstr3BNegLibLedger.openbal != null)
            {
                foreach (Gstr3BNegativeLiabilityDetailJson.LiabilityDetail liability in jGstr3BNegLibLedger.openbal)
                {
                    ledger = new Gstr3BNegativeLiabilityLedgerItem();
                    SNo = SNo + 1;
                    ledger.SNo = SNo;
                    ledger.TransactionDate = "-";
                    ledger.ReferenceNo = "-";
                    ledger.ReturnPeriod = "-";
                    ledger.TransactionType = "-";
                    // Unlike the other ledgers, there can be zero or several opening rows, one per
                    // entry.
                    ledger.LibalityDescription = "Opening Balance";
                    ledger.Description = liability?.desc ?? "";
                    ledger.TransCode = liability?.trancd ?? "";
                    // If liability is null, the chain is null and the column shows "0".
                    ledger.Igst = liability?.igst.ToString() ?? "0";
                    ledger.Cgst = liability?.cgst.ToString() ?? "0";
                    ledger.Sgst = liability?.sgst.ToString() ?? "0";
                    ledger.Cess = liability?.cess.ToString() ?? "0";
                    lstGstr3BNegativeLiabilityLedger.Add(ledger);
                }
            }

            if (jGstr3BNegLibLedger.negliabdtls != null)
            {
                foreach (Gstr3BNegativeLiabilityDetailJson.NegativeLiabilityDetail negativeliability in jGstr3BNegLibLedger.negliabdtls)
                {
                    // Both inner lists are optional. A detail entry with both lists null adds no
                    // rows, and its period is never parsed.
                    if (negativeliability.negliab != null)
                    {
                        foreach (Gstr3BNegativeLiabilityDetailJson.LiabilityDetail liability in negativeliability.negliab)
                        {
                            ledger = new Gstr3BNegativeLiabilityLedgerItem();
                            SNo = SNo + 1;
                            ledger.SNo = SNo;
                            // The date, reference and period come from the parent detail entry, so
                            // every row produced from one detail shares them.
                            ledger.TransactionDate = negativeliability.trandate;
                            ledger.ReferenceNo = negativeliability.refno;
                            // The period is parsed again for every row, with the same MMyyyy rule
                            // as the other methods; a malformed rtnprd throws on the first row of
                            // that detail.
                            ledger.ReturnPeriod = DateTime.ParseExact("01" + negativeliability.rtnprd, "ddMMyyyy",
                                    System.Globalization.CultureInfo.InvariantCulture).ToString("MMM-yyyy");
                            ledger.TransactionType = "-";
                            // String concatenation treats a null desc as empty, so the label then
                            // holds only the suffix.
                            ledger.LibalityDescription = negativeliability?.desc + "- Nagetive Liability";
                            ledger.Description = liability?.desc ?? "";
                            ledger.TransCode = liability?.trancd ?? "";
                            ledger.Igst = liability?.igst.ToString() ?? "0";
                            ledger.Cgst = liability?.cgst.ToString() ?? "0";
                            ledger.Sgst = liability?.sgst.ToString() ?? "0";
                            ledger.Cess = liability?.cess.ToString() ?? "0";
                            lstGstr3BNegativeLiabilityLedger.Add(ledger);

                        }

                    }
                    // The balance list is processed after the liability list of the same detail,
                    // so its rows directly follow that detail's liability rows.
                    if (negativeliability.negliabal != null)
                    {
                        foreach (Gstr3BNegativeLiabilityDetailJson.LiabilityDetail liability in negativeliability.negliabal)
                        {
                            ledger = new Gstr3BNegativeLiabilityLedgerItem();
                            SNo = SNo + 1;
                            ledger.SNo = SNo;
                            ledger.TransactionDate = negativeliability.trandate;
                            ledger.ReferenceNo = negativeliability.refno;
                            ledger.ReturnPeriod = DateTime.ParseExact("01" + negativeliability.rtnprd, "ddMMyyyy",
                                    System.Globalization.CultureInfo.InvariantCulture).ToString("MMM-yyyy");
                            ledger.TransactionType = "-";
                            // The suffix differs from the liability rows only by "Balance", which
                            // lets the two kinds be told apart in one list.
                            ledger.LibalityDescription = negativeliability?.desc + "- Nagetive Liability Balance";
                            ledger.Description = liability?.desc ?? "";
                            ledger.TransCode = liability?.trancd ?? "";
                            ledger.Igst = liability?.igst.ToString() ?? "0";
                            ledger.Cgst = liability?.cgst.ToString() ?? "0";
                            ledger.Sgst = liability?.sgst.ToString() ?? "0";
                            ledger.Cess = liability?.cess.ToString() ?? "0";
                            lstGstr3BNegativeLiabilityLedger.Add(ledger);

                        }

                    }
                }

            }


            // A null closebal adds no closing rows.
            if (jGstr3BNegLibLedger.closebal != null)
            {
                foreach (Gstr3BNegativeLiabilityDetailJson.LiabilityDetail liability in jGstr3BNegLibLedger.closebal)
                {
                    ledger = new Gstr3BNegativeLiabilityLedgerItem();
                    SNo = SNo + 1;
                    ledger.SNo = SNo;
                    ledger.TransactionDate = "-";
                    ledger.ReferenceNo = "-";
                    ledger.ReturnPeriod = "-";
                    ledger.TransactionType = "-";
                    // Closing rows use "-" placeholders for date, reference, period and type, like
                    // the opening rows.
                    ledger.LibalityDescription = "Closing Balance";
                    ledger.Description = liability?.desc ?? "";
                    ledger.TransCode = liability?.trancd ?? "";
                    ledger.Igst = liability?.igst.ToString() ?? "0";
                    ledger.Cgst = liability?.cgst.ToString() ?? "0";
                    ledger.Sgst = liability?.sgst.ToString() ?? "0";
                    ledger.Cess = liability?.cess.ToString() ?? "0";
                    lstGstr3BNegativeLiabilityLedger.Add(ledger);
                }
            }

        }
    
    
    }
}
