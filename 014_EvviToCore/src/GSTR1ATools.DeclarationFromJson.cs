/*
 * Copies a parsed GSTR-1A declaration JSON object into an existing GSTR1ADeclarationDetails model,
 * so a model can be refreshed from a new download without being rebuilt. Header fields are
 * overwritten directly. The liability and balance sections are merged into the model's observable
 * collections: each incoming block is matched to an existing row by its type label and the model's
 * Gstr1ADeclId, and a new row is created only when no match exists. Rows for sections absent from
 * the JSON are left in place. The return value counts processed declarations, so it is 1 or 0.
 */
using System;
using System.Linq;
using EvviTo.JsonModels;
using static EvviTo.Core.Gstr1;
namespace EvviTo.Core
{
    public static partial class GSTR1ATools
    {
        public static Int32 ExtractGSTR1ADeclarationFromJSon(Gstr1ADeclarationJson jGSTR1A, GSTR1ADeclarationDetails gstr1A)
        {
            // Stays 0 unless both arguments are non-null, so callers can treat 0 as "nothing was
            // copied".
            Int32 iResult = 0;

            // A null target is checked first, so the JSON is never read in that case.
            if (gstr1A == null) { return iResult; }

            if (jGSTR1A is not null)
            {
                // One flag is shared by every section below and reset before each lookup; it
                // records whether the row was created here and still has to be added.
                Boolean bIsNew = false;
                // Header values are copied as given, nulls included, with no fallback to the
                // model's previous values.
                gstr1A.Checksum = jGSTR1A.chksum;
                gstr1A.DeclTimeStamp = jGSTR1A.declared_tmstmp;
                gstr1A.Gstr2BStaleStatus = jGSTR1A.r2bStaleStatus;
                gstr1A.ReturnPeriod = jGSTR1A.ret_period;
                if (jGSTR1A.liab is not null)
                {
                    // The collection is created only when a liability block exists, so a model
                    // with no liabilities in the JSON keeps a null LiabilityDetails.
                    if (gstr1A.LiabilityDetails is null)
                    {
                        gstr1A.LiabilityDetails = new System.Collections.ObjectModel.ObservableCollection<GSTR1ADeclarationDetails.Gstr1ADeclarationLiability>();
                    }
                    if (jGSTR1A.liab.gstr1Liab is not null)
                    {
                        bIsNew = false;
                        // The match key is the literal "GSTR-1" plus the declaration id, so at
                        // most one GSTR-1 row per declaration is reused; a row with another id is
                        // not matched, and a new one is added beside it.
                        GSTR1ADeclarationDetails.Gstr1ADeclarationLiability inv = gstr1A.LiabilityDetails.FirstOrDefault(x => x.LiabilityType == "GSTR-1" && x.Gstr1ADeclId == gstr1A.Gstr1ADeclId);

                        if (inv is null)
                        {
                            inv = new();
                            inv.LiabilityType = "GSTR-1";
                            inv.Gstr1ADeclId = gstr1A.Gstr1ADeclId;
                            bIsNew = true;
                        }
                        // Null strings become "" and null totals become 0, so a partly filled JSON
                        // block still overwrites every field of the matched row.
                        inv.SecName = jGSTR1A?.liab?.gstr1Liab?.sec_nm ?? "";
                        inv.Checksum = jGSTR1A?.liab?.gstr1Liab?.chksum ?? "";
                        inv.TotalTaxableIncome = jGSTR1A?.liab?.gstr1Liab?.ttl_tax ?? 0;
                        inv.TotalIgst = jGSTR1A?.liab?.gstr1Liab?.ttl_igst ?? 0;
                        inv.TotalCgst = jGSTR1A?.liab?.gstr1Liab?.ttl_cgst ?? 0;
                        inv.TotalSgst = jGSTR1A?.liab?.gstr1Liab?.ttl_sgst ?? 0;
                        inv.TotalCess = jGSTR1A?.liab?.gstr1Liab?.ttl_cess ?? 0;
                        inv.TotalValue = jGSTR1A?.liab?.gstr1Liab?.ttl_val ?? 0;
                        // GSTR-1 and GSTR-1A rows take the declaration's top-level return period
                        // on every update, because period is not part of their match key.
                        inv.ReturnPeriod = jGSTR1A.ret_period;
                        // The row is appended only after all fields are set, so anything observing
                        // the collection sees a new row already filled.
                        if (bIsNew)
                        {
                            gstr1A.LiabilityDetails.Add(inv);
                        }
                    }

                    if (jGSTR1A.liab.gstr1aLiab is not null)
                    {
                        bIsNew = false;
                        // Same merge as the GSTR-1 block, keyed on the literal "GSTR-1A".
                        GSTR1ADeclarationDetails.Gstr1ADeclarationLiability gstr1ADeclLiab = gstr1A.LiabilityDetails.FirstOrDefault(x => x.LiabilityType == "GSTR-1A" && x.Gstr1ADeclId == gstr1A.Gstr1ADeclId);

                        if (gstr1ADeclLiab is null)
                        {
                            bIsNew = true;
                            gstr1ADeclLiab = new GSTR1ADeclarationDetails.Gstr1ADeclarationLiability();
                            gstr1ADeclLiab.LiabilityType = "GSTR-1A";
                            gstr1ADeclLiab.Gstr1ADeclId = gstr1A.Gstr1ADeclId;
                        }
                        gstr1ADeclLiab.SecName = jGSTR1A?.liab?.gstr1aLiab?.sec_nm ?? "";
                        gstr1ADeclLiab.Checksum = jGSTR1A?.liab?.gstr1aLiab?.chksum ?? "";
                        gstr1ADeclLiab.TotalTaxableIncome = jGSTR1A?.liab?.gstr1aLiab?.ttl_tax ?? 0;
                        gstr1ADeclLiab.TotalIgst = jGSTR1A?.liab?.gstr1aLiab?.ttl_igst ?? 0;
                        gstr1ADeclLiab.TotalCgst = jGSTR1A?.liab?.gstr1aLiab?.ttl_cgst ?? 0;
                        gstr1ADeclLiab.TotalSgst = jGSTR1A?.liab?.gstr1aLiab?.ttl_sgst ?? 0;
                        gstr1ADeclLiab.TotalCess = jGSTR1A?.liab?.gstr1aLiab?.ttl_cess ?? 0;
                        gstr1ADeclLiab.TotalValue = jGSTR1A?.liab?.gstr1aLiab?.ttl_val ?? 0;
                        gstr1ADeclLiab.ReturnPeriod = jGSTR1A.ret_period;
                        if (bIsNew)
                        {
                            gstr1A.LiabilityDetails.Add(gstr1ADeclLiab);
                        }
                    }

                    if (jGSTR1A.liab.iffLiab is not null)
                    {
                        // Each IFF entry becomes its own row, distinguished by its own return
                        // period rather than the declaration's.
                        foreach (Gstr1ADeclarationJson.LiabilityDetail.IFFLiability jiffLiab in jGSTR1A.liab.iffLiab)
                        {
                            bIsNew = false;
                            // The period is part of the key here. If the model holds an IFF row
                            // for period P1 and the JSON lists P1 and P2, the P1 row is updated in
                            // place and one P2 row is appended. Two JSON entries with the same
                            // period both land on one row, and the later entry's values remain.
                            GSTR1ADeclarationDetails.Gstr1ADeclarationLiability iffLiab = gstr1A.LiabilityDetails.FirstOrDefault(x => x.LiabilityType == "IFF" && x.Gstr1ADeclId == gstr1A.Gstr1ADeclId && x.ReturnPeriod == jiffLiab.iff_ret_period);
                            if (iffLiab is null)
                            {
                                iffLiab = new GSTR1ADeclarationDetails.Gstr1ADeclarationLiability();
                                iffLiab.LiabilityType = "IFF";
                                iffLiab.Gstr1ADeclId = gstr1A.Gstr1ADeclId;
                                // The period is written only on creation because it is the lookup
                                // key. An existing row already carries the matching period.
                                iffLiab.ReturnPeriod = jiffLiab.iff_ret_period;
                                bIsNew = true;
                            }
                            // Text fields fall back to "" here as well. Unlike the blocks above,
                            // the totals read from the loop item, not the top-level object.
                            iffLiab.SecName = jiffLiab.sec_nm ?? "";
                            iffLiab.Checksum = jiffLiab.chksum ?? "";
                            iffLiab.TotalTaxableIncome = jiffLiab?.ttl_tax ?? 0;
                            iffLiab.TotalIgst = jiffLiab?.ttl_igst ?? 0;
                            iffLiab.TotalCgst = jiffLiab?.ttl_cgst ?? 0;
                            iffLiab.TotalSgst = jiffLiab?.ttl_sgst ?? 0;
                            iffLiab.TotalCess = jiffLiab?.ttl_cess ?? 0;
                            iffLiab.TotalValue = jiffLiab?.ttl_val ?? 0;
                            if (bIsNew)
                            {
                                gstr1A.LiabilityDetails.Add(iffLiab);
                            }
                        }
                    }
                }
                // Balances follow the same lazy-create and merge pattern, keyed on a BalanceType
                // label instead of LiabilityType.
                if (jGSTR1A.bal is not null)
                {
                    if (gstr1A.BalanceDetails is null)
                    {
                        gstr1A.BalanceDetails = new System.Collections.ObjectModel.ObservableCollection<GSTR1ADeclarationDetails.Gstr1ADeclarationBalance>();
                    }
                    if (jGSTR1A.bal.cash_bal is not null)
                    {
                        bIsNew = false;
                        // At most one "Cash Balance" row per declaration is reused. Its checksum
                        // and component balances are replaced together, so a missing value becomes
                        // 0 rather than keeping the old figure.
                        GSTR1ADeclarationDetails.Gstr1ADeclarationBalance balanceDetail = gstr1A.BalanceDetails.FirstOrDefault(x => x.Gstr1ADeclId == gstr1A.Gstr1ADeclId && x.BalanceType == "Cash Balance");
                        if (balanceDetail is null)
                        {
                            balanceDetail = new GSTR1ADeclarationDetails.Gstr1ADeclarationBalance();
                            balanceDetail.Gstr1ADeclId = gstr1A.Gstr1ADeclId;
                            balanceDetail.BalanceType = "Cash Balance";
                            bIsNew = true;
                        }
                        balanceDetail.Checksum = jGSTR1A.bal.cash_bal?.chksum ?? "";
                        balanceDetail.IgstBalance = jGSTR1A.bal.cash_bal?.igst_bal ?? 0;
                        balanceDetail.CgstBalance = jGSTR1A.bal.cash_bal?.cgst_bal ?? 0;
                        balanceDetail.SgstBalance = jGSTR1A.bal.cash_bal?.sgst_bal ?? 0;
                        balanceDetail.CessBalance = jGSTR1A.bal.cash_bal?.cess_bal ?? 0;
                        balanceDetail.TotalBalance = jGSTR1A.bal.cash_bal?.ttl_bal ?? 0;
                        if (bIsNew)
                        {
                            gstr1A.BalanceDetails.Add(balanceDetail);
                        }
                    }
                    if (jGSTR1A.bal.itc_bal is not null)
                    {
                        bIsNew = false;
                        // Same pattern for "ITC Balance". The label strings must stay identical
                        // between lookup and creation, or every refresh would append a duplicate
                        // row.
                        GSTR1ADeclarationDetails.Gstr1ADeclarationBalance balanceDetail = gstr1A.BalanceDetails.FirstOrDefault(x => x.Gstr1ADeclId == gstr1A.Gstr1ADeclId && x.BalanceType == "ITC Balance");
                        if (balanceDetail is null)
                        {
                            balanceDetail = new GSTR1ADeclarationDetails.Gstr1ADeclarationBalance();
                            balanceDetail.Gstr1ADeclId = gstr1A.Gstr1ADeclId;
                            balanceDetail.BalanceType = "ITC Balance";
                            bIsNew = true;
                        }
                        balanceDetail.Checksum = jGSTR1A.bal.itc_bal?.chksum ?? "";
                        balanceDetail.IgstBalance = jGSTR1A.bal.itc_bal?.igst_bal ?? 0;
                        balanceDetail.CgstBalance = jGSTR1A.bal.itc_bal?.cgst_bal ?? 0;
                        balanceDetail.SgstBalance = jGSTR1A.bal.itc_bal?.sgst_bal ?? 0;
                        balanceDetail.CessBalance = jGSTR1A.bal.itc_bal?.cess_bal ?? 0;
                        balanceDetail.TotalBalance = jGSTR1A.bal.itc_bal?.ttl_bal ?? 0;
                        if (bIsNew)
                        {
                            gstr1A.BalanceDetails.Add(balanceDetail);
                        }
                    }
                    if (jGSTR1A.bal.gstr2b_itc_bal is not null)
                    {
                        bIsNew = false;
                        // Same pattern for the "GSTR-2B ITC Available" label, fed from the
                        // gstr2b_itc_bal block.
                        GSTR1ADeclarationDetails.Gstr1ADeclarationBalance balanceDetail = gstr1A.BalanceDetails.FirstOrDefault(x => x.Gstr1ADeclId == gstr1A.Gstr1ADeclId && x.BalanceType == "GSTR-2B ITC Available");
                        if (balanceDetail is null)
                        {
                            balanceDetail = new GSTR1ADeclarationDetails.Gstr1ADeclarationBalance();
                            balanceDetail.Gstr1ADeclId = gstr1A.Gstr1ADeclId;
                            balanceDetail.BalanceType = "GSTR-2B ITC Available";
                            bIsNew = true;
                        }
                        balanceDetail.Checksum = jGSTR1A.bal.gstr2b_itc_bal?.chksum ?? "";
                        balanceDetail.IgstBalance = jGSTR1A.bal.gstr2b_itc_bal?.igst_bal ?? 0;
                        balanceDetail.CgstBalance = jGSTR1A.bal.gstr2b_itc_bal?.cgst_bal ?? 0;
                        balanceDetail.SgstBalance = jGSTR1A.bal.gstr2b_itc_bal?.sgst_bal ?? 0;
                        balanceDetail.CessBalance = jGSTR1A.bal.gstr2b_itc_bal?.cess_bal ?? 0;
                        balanceDetail.TotalBalance = jGSTR1A.bal.gstr2b_itc_bal?.ttl_bal ?? 0;
                        if (bIsNew)
                        {
                            gstr1A.BalanceDetails.Add(balanceDetail);
                        }
                    }
                }
                // Counted once per call, whatever sections were present, so an empty JSON object
                // with all sections null still yields 1.
                iResult++;
            }
            // Returns 0 when either argument was null and 1 otherwise; the model is changed only
            // in the second case.
            return iResult;
        }
    }
}
