/*
 * Splits the tax, interest and late fee due on two liability rows between credit and cash
 * balances, writes each amount into the rows' utilisation fields, then calls GetBalancePayable.
 * Credit balances come from EstimateTaxCalculation, cash balances from the first record in
 * DataSource.ItcCashBalDetails, and the payables from the rows in DataSource.OffsetLiability whose
 * descriptions start with two fixed prefixes. All working state lives in local pools that each
 * block draws down in turn, so the order of the blocks is the order of priority: the
 * reverse-charge row's cash claims come before any credit, and the other row's cash claims come
 * last. Beyond the balances, two inputs change the result: ApplyNewITCRule86B, which turns the cap
 * checks on, and a pair of radio buttons that picks whether CGST or SGST credit goes toward IGST
 * first.
 */
using Syncfusion.Data.Extensions;
using System;
using System.Linq; using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using EvviTo.Core;
using EvviTo.Controls.Common;
using Models = EvviTo.Core.GSTR3B;
using Winforms = System.Windows.Forms;
using EvviTo.Controls.GSTR;
using Newtonsoft.Json.Linq;
using EvviTo.API;
using Newtonsoft.Json;
using Syncfusion.XlsIO; 
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using GenerateUDIN;
using Syncfusion.Windows.Shared; 
using System.Windows.Markup; 

namespace EvviTo.Controls.GSTR
{ 
    /// <summary>
    /// Interaction logic for GSTR3BUpload.xaml
    /// </summary>
    public partial class GSTR3BUpload : ApiUCBase
    { 
        /// <summary>
        /// Auto-fills the offset panel for the two liability rows: reverse-charge tax paid in cash
        /// first, then credit on the other-than-reverse-charge tax, then cash for any remaining
        /// tax, interest and late fee. When ApplyNewITCRule86B is set, total credit used is capped
        /// at 99% of the other-than-reverse-charge tax payable. Every utilisation field on both
        /// rows is overwritten, so earlier manual entries are lost. GetBalancePayable runs only
        /// after every field has been written.
        /// </summary>
        private void AutoSetOffWithNewITCRuleOptimize()
        {
            // Any exception is logged and swallowed. Fields zeroed or partly filled before the
            // failure keep those values, and GetBalancePayable is not called for that run.
            try
            {
                // Despite its name, this is the other-than-reverse-charge tax payable, not a
                // credit balance. Only the 99% cap is derived from it.
                double _totalITC = 0.0;
                // Set once, after the reverse-charge cash steps, and read only inside the
                // ApplyNewITCRule86B branches. Each credit step tests whether _usedITC plus its
                // proposed amount stays at or under this value; if not, it uses the gap
                // _maxITCLimit - _usedITC instead. With the flag off the value is still computed,
                // but no written figure depends on it.
                double _maxITCLimit = 0.0;
                // Running total of credit assigned on the other-than-reverse-charge row. Each
                // credit step adds its rounded result, and each 86B check compares against it.
                double _usedITC = 0.0;
                // Credit balances per head. Credit is spent only on the other-than-reverse-charge
                // row; the reverse-charge row is settled from cash alone.
                double _availITCIGST = 0.0;
                // _availITCCGST is spent in two places: against CGST tax in step 3, then, whatever
                // is left, toward IGST tax in step 5. Step 2 reads it before either: own credit
                // plus tax cash decides whether CGST counts as short, and own credit is subtracted
                // from the CGST payable to size the share of IGST credit that CGST may take.
                double _availITCCGST = 0.0;
                // SGST credit follows the same pattern as CGST credit. It sizes SGST's share of
                // IGST credit in step 2, is spent on SGST tax in step 4, and any remainder may go
                // toward IGST in step 5, depending on the radio option.
                double _availITCSGST = 0.0;
                // Cess credit stays within cess. Step 6 is the only place it is spent, and no step
                // moves other credit into cess or moves cess credit to another head.
                double _availITCCESS = 0.0;

                // Despite the "Pnlty" names, these hold the cash left for tax after interest, fee,
                // penalty and other sub-balances are taken out of each head's total.
                double _remIPnlty = 0.0;
                // Each tax cash pool is shared by the two rows in a fixed order. The
                // reverse-charge row draws on it first. Step 2 then reads the CGST and SGST pools,
                // as that row left them, to judge whether each head can cover itself. Step 7
                // spends what is still there on the other row's remaining tax.
                double _remCPnlty = 0.0;
                double _remSPnlty = 0.0;
                // The cess tax pool plays no part in step 2. Only the two cess cash steps read it,
                // the reverse-charge one first.
                double _remCsPnlty = 0.0;

                // Cash sub-balances reserved for interest and for fee. These are separate pools
                // from the tax cash above, so interest and fee are never paid out of tax cash.
                double _remIIntPltd = 0.0;
                // An interest pool is drawn first by the reverse-charge row's interest in the same
                // head, then by the other row's interest. When cash is short, the reverse-charge
                // interest is therefore paid in full, or as far as the pool allows, before the
                // other row sees any of it.
                double _remCIntPltd = 0.0;
                double _remSIntPltd = 0.0;
                double _remCsIntPltd = 0.0;

                // The fee pools work like the interest pools: the reverse-charge fee comes first
                // and the other row's fee second, and each head is kept apart.
                double _remIFee = 0.0;
                double _remCFee = 0.0;
                double _remSFee = 0.0;
                double _remCsFee = 0.0;

                // The "1" suffix marks the other-than-reverse-charge row; the unsuffixed names
                // below belong to the reverse-charge row despite reading "OtherThanRevCharge".
                double _igstPayableOtherThanRevCharge1 = 0.0;
                // These four payables are the running record of what the other row still owes.
                // Every credit and cash step on that row lowers them, and each later step reads
                // the lowered value. Moving a block therefore changes what every block after it
                // sees.
                double _cgstPayableOtherThanRevCharge1 = 0.0;
                double _sgstPayableOtherThanRevCharge1 = 0.0;
                // Only step 6 and the cess cash step lower the cess payable. The IGST sharing in
                // steps 1, 2 and 5 never touches it.
                double _cessPayableOtherThanRevCharge1 = 0.0;

                // Interest due on the other row, one value per head. Unlike the tax payables,
                // these are read once and never lowered, because each is settled by a single cash
                // step near the end.
                double _igsIntereststPenalty = 0.0;
                double _csgIntereststPenalty = 0.0;
                double _sgsIntereststPenalty = 0.0;
                double _cessIntereststPenalty = 0.0;

                // Late fee due on the other row, one value per head. Like the interest figures,
                // these are compared only with the fee cash pools, never with credit or tax cash.
                double _igstLateFee = 0.0;
                double _csgLateFee = 0.0;
                double _sgsLateFee = 0.0;
                double _cessLateFee = 0.0;

                // Reverse-charge tax due, one value per head. The cash steps for that row compare
                // against these but lower only the cash pool. Any part left unpaid is therefore
                // not carried forward in these variables.
                double _igstPayableOtherThanRevCharge = 0.0;
                double _cgstPayableOtherThanRevCharge = 0.0;
                double _sgstPayableOtherThanRevCharge = 0.0;
                double _cessPayableOtherThanRevCharge = 0.0;

                // The "1" suffix marks interest and fee due on the reverse-charge row, whereas the
                // unsuffixed _remIIntPltd etc. hold the cash available for them.
                double _remIIntPltd1 = 0.0;
                double _remCIntPltd1 = 0.0;
                double _remSIntPltd1 = 0.0;
                double _remCsIntPltd1 = 0.0;

                double _remIFee1 = 0.0;
                double _remCFee1 = 0.0;
                double _remSFee1 = 0.0;
                double _remCsFee1 = 0.0;

                // A missing estimate gives zero credit in every head, so all tax then falls to
                // cash.
                _availITCIGST = (EstimateTaxCalculation?.ITCIGSTBalance ?? 0.0);
                // Credit balances are taken as given, without rounding, whereas every cash pool is
                // rounded down. Credit can therefore carry fractions into the comparisons below,
                // even though every amount written to the panel is rounded to a whole unit.
                _availITCCGST = (EstimateTaxCalculation?.ITCCGSTBalance ?? 0.0);
                _availITCSGST = (EstimateTaxCalculation?.ITCSGSTBalance ?? 0.0);
                _availITCCESS = (EstimateTaxCalculation?.ITCCessBalance ?? 0.0);
                // Only the first cash-balance record is used. With none, every cash pool stays
                // zero and no cash utilisation is set.
                Models.ITCCashBalanceDetails cashbalancedetails = (from data in DataSource.ItcCashBalDetails
                                                                   select data).FirstOrDefault<Models.ITCCashBalanceDetails>();
                if (cashbalancedetails != null)
                {
                    // Tax cash is what remains of the head's total after interest, fee, penalty
                    // and other are removed. Example: total 10,000, interest 500, fee 200, penalty
                    // 0, other 300 leaves 9,000 for tax. The result can be negative when the parts
                    // exceed the total; every later cash step then skips the head because it
                    // requires a positive pool. Every pool is taken in whole units, rounded down,
                    // so no cash utilisation can exceed the cash held.
                    _remIPnlty = Math.Floor((cashbalancedetails?.Cash_IgstTotalBalance ?? 0.0) - (cashbalancedetails?.Cash_IgstInterest ?? 0.0) - (cashbalancedetails?.Cash_IgstFee ?? 0.0) - (cashbalancedetails?.Cash_IgstPenality ?? 0.0) - (cashbalancedetails?.Cash_IgstOther ?? 0.0));
                    // Each head is worked out from its own columns. A surplus in one head's cash
                    // never makes up a shortfall in another head.
                    _remCPnlty = Math.Floor((cashbalancedetails?.Cash_CgstTotalBalance ?? 0.0) - (cashbalancedetails?.Cash_CgstInterest ?? 0.0) - (cashbalancedetails?.Cash_CgstFee ?? 0.0) - (cashbalancedetails?.Cash_CgstPenality ?? 0.0) - (cashbalancedetails?.Cash_CgstOther ?? 0.0));
                    _remSPnlty = Math.Floor((cashbalancedetails?.Cash_SgstTotalBalance ?? 0.0) - (cashbalancedetails?.Cash_SgstInterest ?? 0.0) - (cashbalancedetails?.Cash_SgstFee ?? 0.0) - (cashbalancedetails?.Cash_SgstPenality ?? 0.0) - (cashbalancedetails?.Cash_SgstOther ?? 0.0));
                    _remCsPnlty = Math.Floor((cashbalancedetails?.Cash_CessTotalBalance ?? 0.0) - (cashbalancedetails?.Cash_CessInterest ?? 0.0) - (cashbalancedetails?.Cash_CessFee ?? 0.0) - (cashbalancedetails?.Cash_CessPenality ?? 0.0) - (cashbalancedetails?.Cash_CessOther ?? 0.0));

                    // Interest and fee cash are taken as recorded, without subtracting anything.
                    _remIIntPltd = Math.Floor(cashbalancedetails?.Cash_IgstInterest ?? 0.0);
                    // Interest cash is rounded down as well. Example: 120.9 recorded gives a pool
                    // of 120, so at most 120 of interest can be paid from cash across both rows in
                    // that head.
                    _remCIntPltd = Math.Floor(cashbalancedetails?.Cash_CgstInterest ?? 0.0);
                    _remSIntPltd = Math.Floor(cashbalancedetails?.Cash_SgstInterest ?? 0.0);
                    _remCsIntPltd = Math.Floor(cashbalancedetails?.Cash_CessInterest ?? 0.0);
                    // Fee cash is rounded down the same way. Example: a fee balance of 250.75
                    // gives a pool of 250. A reverse-charge fee of 250.75 then takes the short
                    // branch, and 250 is written.
                    _remIFee = Math.Floor(cashbalancedetails?.Cash_IgstFee ?? 0.0);
                    _remCFee = Math.Floor(cashbalancedetails?.Cash_CgstFee ?? 0.0);
                    _remSFee = Math.Floor(cashbalancedetails?.Cash_SgstFee ?? 0.0);
                    _remCsFee = Math.Floor(cashbalancedetails?.Cash_CessFee ?? 0.0);
                }

                // The row is matched by a case-insensitive prefix of its description. Only the
                // first match is used; a null description is treated as empty and never matches.
                Models.Form3BOffsetLiabilityPanelModel form3BOffsetLiabilityPanelModel = (from x in DataSource.OffsetLiability
                                                                                          where (x?.Description?.ToUpper() ?? "").StartsWith("OTHER THAN REVERSE CHARGE")
                                                                                          select x).FirstOrDefault<Models.Form3BOffsetLiabilityPanelModel>();
                // With no such row, all its payables stay zero. Every credit step requires a
                // positive payable, so no code below writes to the missing row.
                if (form3BOffsetLiabilityPanelModel != null)
                {
                    // FilingPeriod is read as MMYYYY: the first two characters are the month and
                    // the next four the year. From month 09 of 2024 onward the net payable columns
                    // are used; before that, the gross payable columns are used. Example: "092024"
                    // and "012025" use net; "082024" uses gross. A value shorter than six
                    // characters or not numeric throws, and the whole run falls into the catch.
                    if (!string.IsNullOrEmpty(FilingPeriod) && ((Convert.ToInt32(FilingPeriod.Substring(0, 2)) >= 9 && Convert.ToInt32(FilingPeriod.Substring(2, 4)) == 2024) || Convert.ToInt32(FilingPeriod.Substring(2, 4)) > 2024))
                    {
                        // The same period test is repeated for the reverse-charge row. For any one
                        // FilingPeriod, both rows therefore read from the same set of columns.
                        _igstPayableOtherThanRevCharge1 = (form3BOffsetLiabilityPanelModel?.IgstNetPayable ?? 0.0);
                        _cgstPayableOtherThanRevCharge1 = (form3BOffsetLiabilityPanelModel?.CgstNetPayable ?? 0.0);
                        _sgstPayableOtherThanRevCharge1 = (form3BOffsetLiabilityPanelModel?.SgstNetPayable ?? 0.0);
                        _cessPayableOtherThanRevCharge1 = (form3BOffsetLiabilityPanelModel?.CessNetPayable ?? 0.0);
                    }
                    else
                    {
                        // A null or empty FilingPeriod skips the parsing and lands here, so gross
                        // payable is used and no exception is raised.
                        _igstPayableOtherThanRevCharge1 = (form3BOffsetLiabilityPanelModel?.IgstPayable ?? 0.0);
                        _cgstPayableOtherThanRevCharge1 = (form3BOffsetLiabilityPanelModel?.CgstPayable ?? 0.0);
                        _sgstPayableOtherThanRevCharge1 = (form3BOffsetLiabilityPanelModel?.SgstPayable ?? 0.0);
                        _cessPayableOtherThanRevCharge1 = (form3BOffsetLiabilityPanelModel?.CessPayable ?? 0.0);
                    }

                    // Only the other-than-reverse-charge tax makes the cap base. Reverse-charge
                    // tax is paid only from cash, so it is not added.
                    _totalITC = _igstPayableOtherThanRevCharge1 + _cgstPayableOtherThanRevCharge1 + _sgstPayableOtherThanRevCharge1 + _cessPayableOtherThanRevCharge1;

                    // Interest and late fee are read from the payable columns whatever the filing
                    // period is; only tax switches between net and gross.
                    _igsIntereststPenalty = (form3BOffsetLiabilityPanelModel?.IgstPayableInterest ?? 0.0);
                    _csgIntereststPenalty = (form3BOffsetLiabilityPanelModel?.CgstPayableInterest ?? 0.0);
                    _sgsIntereststPenalty = (form3BOffsetLiabilityPanelModel?.SgstPayableInterest ?? 0.0);
                    _cessIntereststPenalty = (form3BOffsetLiabilityPanelModel?.CessPayableInterest ?? 0.0);
                    // A null fee column reads as zero, and a zero fee makes that head's fee step
                    // below skip.
                    _igstLateFee = (form3BOffsetLiabilityPanelModel?.IgstPayableFee ?? 0.0);
                    _csgLateFee = (form3BOffsetLiabilityPanelModel?.CgstPayableFee ?? 0.0);
                    _sgsLateFee = (form3BOffsetLiabilityPanelModel?.SgstPayableFee ?? 0.0);
                    _cessLateFee = (form3BOffsetLiabilityPanelModel?.CessPayableFee ?? 0.0);
                    // Every utilisation field is cleared before anything is assigned. Several
                    // later steps add with += onto CgstUtilizeItcIgst and SgstUtilizeItcIgst, and
                    // those sums rely on this starting point. Clearing also stops values from an
                    // earlier run from surviving when a step is skipped.
                    form3BOffsetLiabilityPanelModel.CessUtilizeCashCess = 0.0;
                    form3BOffsetLiabilityPanelModel.CessUtilizeCashFee = 0.0;
                    form3BOffsetLiabilityPanelModel.CessUtilizeCashInterest = 0.0;
                    form3BOffsetLiabilityPanelModel.CessUtilizeItcCess = 0.0;
                    form3BOffsetLiabilityPanelModel.CgstUtilizeCashCgst = 0.0;
                    form3BOffsetLiabilityPanelModel.CgstUtilizeCashFee = 0.0;
                    form3BOffsetLiabilityPanelModel.CgstUtilizeCashInterest = 0.0;
                    form3BOffsetLiabilityPanelModel.CgstUtilizeItcCgst = 0.0;
                    // CgstUtilizeItcIgst and SgstUtilizeItcIgst are nullable, and some later steps
                    // raise them with +=. In C#, adding to a null nullable gives null. Without
                    // these zeroes, a top-up on a row where the first pass wrote nothing would
                    // give null instead of the amount.
                    form3BOffsetLiabilityPanelModel.CgstUtilizeItcIgst = 0.0;
                    form3BOffsetLiabilityPanelModel.IgstUtilizeCashFee = 0.0;
                    form3BOffsetLiabilityPanelModel.IgstUtilizeCashIgst = 0.0;
                    form3BOffsetLiabilityPanelModel.IgstUtilizeCashInterest = 0.0;
                    // IgstUtilizeItcCgst and IgstUtilizeItcSgst are set only in step 5, and only
                    // when the matching radio option is checked. Without either option, they keep
                    // this zero.
                    form3BOffsetLiabilityPanelModel.IgstUtilizeItcCgst = 0.0;
                    form3BOffsetLiabilityPanelModel.IgstUtilizeItcIgst = 0.0;
                    form3BOffsetLiabilityPanelModel.IgstUtilizeItcSgst = 0.0;
                    form3BOffsetLiabilityPanelModel.SgstUtilizeCashFee = 0.0;
                    form3BOffsetLiabilityPanelModel.SgstUtilizeCashInterest = 0.0;
                    form3BOffsetLiabilityPanelModel.SgstUtilizeCashSgst = 0.0;
                    form3BOffsetLiabilityPanelModel.SgstUtilizeItcIgst = 0.0;
                    form3BOffsetLiabilityPanelModel.SgstUtilizeItcSgst = 0.0;
                }
                // The same prefix match, for the reverse-charge row. "OTHER THAN REVERSE CHARGE"
                // does not start with "REVERSE CHARGE", so the two lookups cannot return the same
                // row.
                Models.Form3BOffsetLiabilityPanelModel form3BOffsetLiabilityPanelModel2 = (from x in DataSource.OffsetLiability
                                                                                           where (x?.Description?.ToUpper() ?? "").StartsWith("REVERSE CHARGE")
                                                                                           select x).FirstOrDefault<Models.Form3BOffsetLiabilityPanelModel>();
                // This lookup runs whether or not the other row was found. Each row stands alone:
                // a missing row leaves only its own payables at zero, and the other row is still
                // processed.
                if (form3BOffsetLiabilityPanelModel2 != null)
                {
                    // The same MMYYYY switch between net and gross payable as for the first row.
                    if (!string.IsNullOrEmpty(FilingPeriod) && ((Convert.ToInt32(FilingPeriod.Substring(0, 2)) >= 9 && Convert.ToInt32(FilingPeriod.Substring(2, 4)) == 2024) || Convert.ToInt32(FilingPeriod.Substring(2, 4)) > 2024))
                    {
                        // On this row the payables are compared only with the cash pools. The row
                        // receives no credit, so these values take no part in the credit steps.
                        _igstPayableOtherThanRevCharge = (form3BOffsetLiabilityPanelModel2?.IgstNetPayable ?? 0.0);
                        _cgstPayableOtherThanRevCharge = (form3BOffsetLiabilityPanelModel2?.CgstNetPayable ?? 0.0);
                        _sgstPayableOtherThanRevCharge = (form3BOffsetLiabilityPanelModel2?.SgstNetPayable ?? 0.0);
                        _cessPayableOtherThanRevCharge = (form3BOffsetLiabilityPanelModel2?.CessNetPayable ?? 0.0);
                    }
                    else
                    {
                        _igstPayableOtherThanRevCharge = (form3BOffsetLiabilityPanelModel2?.IgstPayable ?? 0.0);
                        _cgstPayableOtherThanRevCharge = (form3BOffsetLiabilityPanelModel2?.CgstPayable ?? 0.0);
                        _sgstPayableOtherThanRevCharge = (form3BOffsetLiabilityPanelModel2?.SgstPayable ?? 0.0);
                        _cessPayableOtherThanRevCharge = (form3BOffsetLiabilityPanelModel2?.CessPayable ?? 0.0);
                    }

                    // Interest and fee due on the reverse-charge row come from the payable columns
                    // in both period cases, as they do for the other row.
                    _remIIntPltd1 = (form3BOffsetLiabilityPanelModel2?.IgstPayableInterest ?? 0.0);
                    _remCIntPltd1 = (form3BOffsetLiabilityPanelModel2?.CgstPayableInterest ?? 0.0);
                    _remSIntPltd1 = (form3BOffsetLiabilityPanelModel2?.SgstPayableInterest ?? 0.0);
                    _remCsIntPltd1 = (form3BOffsetLiabilityPanelModel2?.CessPayableInterest ?? 0.0);
                    _remIFee1 = (form3BOffsetLiabilityPanelModel2?.IgstPayableFee ?? 0.0);
                    _remCFee1 = (form3BOffsetLiabilityPanelModel2?.CgstPayableFee ?? 0.0);
                    _remSFee1 = (form3BOffsetLiabilityPanelModel2?.SgstPayableFee ?? 0.0);
                    _remCsFee1 = (form3BOffsetLiabilityPanelModel2?.CessPayableFee ?? 0.0);
                    // Clears the reverse-charge row for the same reason as the first row. Its
                    // credit fields stay zero because nothing below assigns credit to this row.
                    form3BOffsetLiabilityPanelModel2.CessUtilizeCashCess = 0.0;
                    form3BOffsetLiabilityPanelModel2.CessUtilizeCashFee = 0.0;
                    form3BOffsetLiabilityPanelModel2.CessUtilizeCashInterest = 0.0;
                    form3BOffsetLiabilityPanelModel2.CessUtilizeItcCess = 0.0;
                    form3BOffsetLiabilityPanelModel2.CgstUtilizeCashCgst = 0.0;
                    form3BOffsetLiabilityPanelModel2.CgstUtilizeCashFee = 0.0;
                    form3BOffsetLiabilityPanelModel2.CgstUtilizeCashInterest = 0.0;
                    form3BOffsetLiabilityPanelModel2.CgstUtilizeItcCgst = 0.0;
                    form3BOffsetLiabilityPanelModel2.CgstUtilizeItcIgst = 0.0;
                    form3BOffsetLiabilityPanelModel2.IgstUtilizeCashFee = 0.0;
                    form3BOffsetLiabilityPanelModel2.IgstUtilizeCashIgst = 0.0;
                    form3BOffsetLiabilityPanelModel2.IgstUtilizeCashInterest = 0.0;
                    form3BOffsetLiabilityPanelModel2.IgstUtilizeItcCgst = 0.0;
                    form3BOffsetLiabilityPanelModel2.IgstUtilizeItcIgst = 0.0;
                    form3BOffsetLiabilityPanelModel2.IgstUtilizeItcSgst = 0.0;
                    form3BOffsetLiabilityPanelModel2.SgstUtilizeCashFee = 0.0;
                    form3BOffsetLiabilityPanelModel2.SgstUtilizeCashInterest = 0.0;
                    form3BOffsetLiabilityPanelModel2.SgstUtilizeCashSgst = 0.0;
                    form3BOffsetLiabilityPanelModel2.SgstUtilizeItcIgst = 0.0;
                    form3BOffsetLiabilityPanelModel2.SgstUtilizeItcSgst = 0.0;
                }

                // Reverse-charge tax is settled from cash before any credit is applied. This is
                // the only way it is paid here, and it runs first so it has the first claim on tax
                // cash. Whatever cash is left after this passes to the other row at 2148. The row
                // is known to exist here because a positive payable is only ever read from a found
                // row.
                if (_remIPnlty > 0.0 && _igstPayableOtherThanRevCharge > 0.0)
                {
                    // When cash exceeds the tax due, the full tax is paid and the surplus stays in
                    // the pool. When cash is equal or short, the whole pool is used and the pool
                    // drops to zero. In the short case the unpaid part is simply left for
                    // GetBalancePayable to show.
                    if (_remIPnlty > _igstPayableOtherThanRevCharge)
                    {
                        // Amounts are rounded to whole units with halves away from zero, so
                        // 1,234.5 becomes 1,235. The pool is reduced by the rounded figure.
                        form3BOffsetLiabilityPanelModel2.IgstUtilizeCashIgst = Math.Round(_igstPayableOtherThanRevCharge, MidpointRounding.AwayFromZero);
                        // Example: 5,000 cash against 1,200.4 due writes 1,200 and leaves 3,800 in
                        // the pool for the other row's IGST.
                        _remIPnlty -= form3BOffsetLiabilityPanelModel2.IgstUtilizeCashIgst ?? 0.0;
                    }
                    else if (_remIPnlty == _igstPayableOtherThanRevCharge)
                    {
                        // With cash exactly equal to the tax, the pool itself is written. The pool
                        // is already a whole number after rounding down, so rounding it again
                        // changes nothing.
                        form3BOffsetLiabilityPanelModel2.IgstUtilizeCashIgst = Math.Round(_remIPnlty, MidpointRounding.AwayFromZero);
                        _remIPnlty = 0.0;
                    }
                    else
                    {
                        // Cash short of tax: the whole pool is written. Example: 800 cash against
                        // 1,000 due writes 800. The unpaid 200 is not tracked here, because this
                        // block lowers only the pool and not the payable.
                        form3BOffsetLiabilityPanelModel2.IgstUtilizeCashIgst = Math.Round(_remIPnlty, MidpointRounding.AwayFromZero);
                        _remIPnlty = 0.0;
                    }
                }
                // Same cash settlement for reverse-charge CGST, drawn from the CGST tax pool.
                if (_cgstPayableOtherThanRevCharge > 0.0 && _remCPnlty > 0.0)
                {
                    // Example: 2,000 CGST cash against 750.5 due writes 751, rounding the half
                    // away from zero, and 1,249 stays in the pool.
                    if (_remCPnlty > _cgstPayableOtherThanRevCharge)
                    {
                        form3BOffsetLiabilityPanelModel2.CgstUtilizeCashCgst = Math.Round(_cgstPayableOtherThanRevCharge, MidpointRounding.AwayFromZero);
                        _remCPnlty -= form3BOffsetLiabilityPanelModel2.CgstUtilizeCashCgst ?? 0.0;
                    }
                    else if (_remCPnlty == _cgstPayableOtherThanRevCharge)
                    {
                        form3BOffsetLiabilityPanelModel2.CgstUtilizeCashCgst = Math.Round(_remCPnlty, MidpointRounding.AwayFromZero);
                        _remCPnlty = 0.0;
                    }
                    else
                    {
                        // Emptying the pool here has two effects. The other row's CGST cash step
                        // later finds nothing and is skipped, and step 2 counts no CGST cash when
                        // it judges whether CGST is short.
                        form3BOffsetLiabilityPanelModel2.CgstUtilizeCashCgst = Math.Round(_remCPnlty, MidpointRounding.AwayFromZero);
                        _remCPnlty = 0.0;
                    }
                }
                // Same cash settlement for reverse-charge SGST.
                if (_sgstPayableOtherThanRevCharge > 0.0 && _remSPnlty > 0.0)
                {
                    // The SGST pool follows the same rule. What is left of it after this step is
                    // also what step 2 counts as SGST's own cash.
                    if (_remSPnlty > _sgstPayableOtherThanRevCharge)
                    {
                        form3BOffsetLiabilityPanelModel2.SgstUtilizeCashSgst = Math.Round(_sgstPayableOtherThanRevCharge, MidpointRounding.AwayFromZero);
                        _remSPnlty -= form3BOffsetLiabilityPanelModel2.SgstUtilizeCashSgst ?? 0.0;
                    }
                    else if (_remSPnlty == _sgstPayableOtherThanRevCharge)
                    {
                        form3BOffsetLiabilityPanelModel2.SgstUtilizeCashSgst = Math.Round(_remSPnlty, MidpointRounding.AwayFromZero);
                        _remSPnlty = 0.0;
                    }
                    else
                    {
                        form3BOffsetLiabilityPanelModel2.SgstUtilizeCashSgst = Math.Round(_remSPnlty, MidpointRounding.AwayFromZero);
                        _remSPnlty = 0.0;
                    }
                }
                // Same cash settlement for reverse-charge cess.
                if (_cessPayableOtherThanRevCharge > 0.0 && _remCsPnlty > 0.0)
                {
                    // The cess pool follows the same rule. What is left of it is spent only by the
                    // other row's cess cash step.
                    if (_remCsPnlty > _cessPayableOtherThanRevCharge)
                    {
                        form3BOffsetLiabilityPanelModel2.CessUtilizeCashCess = Math.Round(_cessPayableOtherThanRevCharge, MidpointRounding.AwayFromZero);
                        _remCsPnlty -= form3BOffsetLiabilityPanelModel2.CessUtilizeCashCess ?? 0.0;
                    }
                    else if (_remCsPnlty == _cessPayableOtherThanRevCharge)
                    {
                        form3BOffsetLiabilityPanelModel2.CessUtilizeCashCess = Math.Round(_remCsPnlty, MidpointRounding.AwayFromZero);
                        _remCsPnlty = 0.0;
                    }
                    else
                    {
                        form3BOffsetLiabilityPanelModel2.CessUtilizeCashCess = Math.Round(_remCsPnlty, MidpointRounding.AwayFromZero);
                        _remCsPnlty = 0.0;
                    }
                }

                // Reverse-charge interest is paid from the interest cash pool of the same head.
                // Because this runs before the other row's interest at 2236, the reverse-charge
                // row has the first claim on that pool.
                if (_remIIntPltd > 0.0 && _remIIntPltd1 > 0.0)
                {
                    // Example: 500 of interest cash against 120 of reverse-charge interest writes
                    // 120 and leaves 380 for the other row's IGST interest.
                    if (_remIIntPltd > _remIIntPltd1)
                    {
                        form3BOffsetLiabilityPanelModel2.IgstUtilizeCashInterest = Math.Round(_remIIntPltd1, MidpointRounding.AwayFromZero);
                        _remIIntPltd -= form3BOffsetLiabilityPanelModel2.IgstUtilizeCashInterest ?? 0.0;
                    }
                    else if (_remIIntPltd == _remIIntPltd1)
                    {
                        form3BOffsetLiabilityPanelModel2.IgstUtilizeCashInterest = Math.Round(_remIIntPltd, MidpointRounding.AwayFromZero);
                        _remIIntPltd = 0.0;
                    }
                    else
                    {
                        // Interest due exceeds the cash held: the whole pool is written and the
                        // pool drops to zero. The other row's interest step for this head is then
                        // skipped.
                        form3BOffsetLiabilityPanelModel2.IgstUtilizeCashInterest = Math.Round(_remIIntPltd, MidpointRounding.AwayFromZero);
                        _remIIntPltd = 0.0;
                    }
                }

                // Same interest settlement for CGST.
                if (_remCIntPltd1 > 0.0 && _remCIntPltd > 0.0)
                {
                    // The CGST interest pool is kept apart from the IGST one. A shortfall here
                    // cannot be met from another head's interest cash.
                    if (_remCIntPltd > _remCIntPltd1)
                    {
                        form3BOffsetLiabilityPanelModel2.CgstUtilizeCashInterest = Math.Round(_remCIntPltd1, MidpointRounding.AwayFromZero);
                        _remCIntPltd -= form3BOffsetLiabilityPanelModel2.CgstUtilizeCashInterest ?? 0.0;
                    }
                    else if (_remCIntPltd == _remCIntPltd1)
                    {
                        form3BOffsetLiabilityPanelModel2.CgstUtilizeCashInterest = Math.Round(_remCIntPltd, MidpointRounding.AwayFromZero);
                        _remCIntPltd = 0.0;
                    }
                    else
                    {
                        form3BOffsetLiabilityPanelModel2.CgstUtilizeCashInterest = Math.Round(_remCIntPltd, MidpointRounding.AwayFromZero);
                        _remCIntPltd = 0.0;
                    }
                }

                // Same interest settlement for SGST.
                if (_remSIntPltd1 > 0.0 && _remSIntPltd > 0.0)
                {
                    if (_remSIntPltd > _remSIntPltd1)
                    {
                        form3BOffsetLiabilityPanelModel2.SgstUtilizeCashInterest = Math.Round(_remSIntPltd1, MidpointRounding.AwayFromZero);
                        _remSIntPltd -= form3BOffsetLiabilityPanelModel2.SgstUtilizeCashInterest ?? 0.0;
                    }
                    else if (_remSIntPltd == _remSIntPltd1)
                    {
                        form3BOffsetLiabilityPanelModel2.SgstUtilizeCashInterest = Math.Round(_remSIntPltd, MidpointRounding.AwayFromZero);
                        _remSIntPltd = 0.0;
                    }
                    else
                    {
                        form3BOffsetLiabilityPanelModel2.SgstUtilizeCashInterest = Math.Round(_remSIntPltd, MidpointRounding.AwayFromZero);
                        _remSIntPltd = 0.0;
                    }
                }

                // Same interest settlement for cess.
                if (_remCsIntPltd1 > 0.0 && _remCsIntPltd > 0.0)
                {
                    // Cess interest is handled the same way. A cess interest pool emptied here
                    // leaves nothing for the other row's cess interest.
                    if (_remCsIntPltd > _remCsIntPltd1)
                    {
                        form3BOffsetLiabilityPanelModel2.CessUtilizeCashInterest = Math.Round(_remCsIntPltd1, MidpointRounding.AwayFromZero);
                        _remCsIntPltd -= form3BOffsetLiabilityPanelModel2.CessUtilizeCashInterest ?? 0.0;
                    }
                    else if (_remCsIntPltd == _remCsIntPltd1)
                    {
                        form3BOffsetLiabilityPanelModel2.CessUtilizeCashInterest = Math.Round(_remCsIntPltd, MidpointRounding.AwayFromZero);
                        _remCsIntPltd = 0.0;
                    }
                    else
                    {
                        form3BOffsetLiabilityPanelModel2.CessUtilizeCashInterest = Math.Round(_remCsIntPltd, MidpointRounding.AwayFromZero);
                        _remCsIntPltd = 0.0;
                    }
                }

                // Reverse-charge late fee is paid from the fee cash pool of the same head, before
                // the other row's fee at 2311.
                if (_remIFee > 0.0 && _remIFee1 > 0.0)
                {
                    // Example: fee cash of 300 against 300 due takes the equal branch, writes 300
                    // and empties the pool, which leaves nothing for the other row's IGST fee.
                    if (_remIFee > _remIFee1)
                    {
                        form3BOffsetLiabilityPanelModel2.IgstUtilizeCashFee = Math.Round(_remIFee1, MidpointRounding.AwayFromZero);
                        _remIFee -= form3BOffsetLiabilityPanelModel2.IgstUtilizeCashFee ?? 0.0;
                    }
                    else if (_remIFee == _remIFee1)
                    {
                        form3BOffsetLiabilityPanelModel2.IgstUtilizeCashFee = Math.Round(_remIFee, MidpointRounding.AwayFromZero);
                        _remIFee = 0.0;
                    }
                    else
                    {
                        form3BOffsetLiabilityPanelModel2.IgstUtilizeCashFee = Math.Round(_remIFee, MidpointRounding.AwayFromZero);
                        _remIFee = 0.0;
                    }
                }

                // Same fee settlement for CGST.
                if (_remCFee1 > 0.0 && _remCFee > 0.0)
                {
                    // The CGST fee pool follows the same order: the reverse-charge fee first, then
                    // the other row's fee from whatever remains.
                    if (_remCFee > _remCFee1)
                    {
                        form3BOffsetLiabilityPanelModel2.CgstUtilizeCashFee = Math.Round(_remCFee1, MidpointRounding.AwayFromZero);
                        _remCFee -= form3BOffsetLiabilityPanelModel2.CgstUtilizeCashFee ?? 0.0;
                    }
                    else if (_remCFee == _remCFee1)
                    {
                        form3BOffsetLiabilityPanelModel2.CgstUtilizeCashFee = Math.Round(_remCFee, MidpointRounding.AwayFromZero);
                        _remCFee = 0.0;
                    }
                    else
                    {
                        form3BOffsetLiabilityPanelModel2.CgstUtilizeCashFee = Math.Round(_remCFee, MidpointRounding.AwayFromZero);
                        _remCFee = 0.0;
                    }
                }

                // Same fee settlement for SGST.
                if (_remSFee1 > 0.0 && _remSFee > 0.0)
                {
                    if (_remSFee > _remSFee1)
                    {
                        form3BOffsetLiabilityPanelModel2.SgstUtilizeCashFee = Math.Round(_remSFee1, MidpointRounding.AwayFromZero);
                        _remSFee -= form3BOffsetLiabilityPanelModel2.SgstUtilizeCashFee ?? 0.0;
                    }
                    else if (_remSFee == _remSFee1)
                    {
                        form3BOffsetLiabilityPanelModel2.SgstUtilizeCashFee = Math.Round(_remSFee, MidpointRounding.AwayFromZero);
                        _remSFee = 0.0;
                    }
                    else
                    {
                        form3BOffsetLiabilityPanelModel2.SgstUtilizeCashFee = Math.Round(_remSFee, MidpointRounding.AwayFromZero);
                        _remSFee = 0.0;
                    }
                }

                // Same fee settlement for cess.
                if (_remCsFee1 > 0.0 && _remCsFee > 0.0)
                {
                    // This is the last reverse-charge step. After it, that row's fields are final,
                    // and every block below writes only to the other row.
                    if (_remCsFee > _remCsFee1)
                    {
                        form3BOffsetLiabilityPanelModel2.CessUtilizeCashFee = Math.Round(_remCsFee1, MidpointRounding.AwayFromZero);
                        _remCsFee -= form3BOffsetLiabilityPanelModel2.CessUtilizeCashFee ?? 0.0;
                    }
                    else if (_remCsFee == _remCsFee1)
                    {
                        form3BOffsetLiabilityPanelModel2.CessUtilizeCashFee = Math.Round(_remCsFee, MidpointRounding.AwayFromZero);
                        _remCsFee = 0.0;
                    }
                    else
                    {
                        form3BOffsetLiabilityPanelModel2.CessUtilizeCashFee = Math.Round(_remCsFee, MidpointRounding.AwayFromZero);
                        _remCsFee = 0.0;
                    }
                }
                // The 99% cap is rounded to a whole unit with halves away from zero. Example: a
                // base of 150.5 gives 148.995, which rounds to 149. A zero base gives a zero cap,
                // so under 86B no credit can be used at all.
                _maxITCLimit = Math.Round(_totalITC * 0.99, MidpointRounding.AwayFromZero);

                // Step 1: IGST credit is set against IGST tax before any other use of IGST credit.
                if (_availITCIGST > 0.0 && _igstPayableOtherThanRevCharge1 > 0.0)
                {
                    // With more IGST credit than tax, the whole tax is covered when the cap
                    // allows. Otherwise only the headroom left under the cap, _maxITCLimit -
                    // _usedITC, is used.
                    if (_availITCIGST > _igstPayableOtherThanRevCharge1)
                    {
                        // With ApplyNewITCRule86B off, each branch uses credit up to the smaller
                        // of the balance and the tax due, and the cap is never read.
                        if (ApplyNewITCRule86B)
                        {
                            if (_usedITC + _igstPayableOtherThanRevCharge1 <= _maxITCLimit)
                            {
                                form3BOffsetLiabilityPanelModel.IgstUtilizeItcIgst = Math.Round(_igstPayableOtherThanRevCharge1, MidpointRounding.AwayFromZero);
                                _availITCIGST -= _igstPayableOtherThanRevCharge1;
                                // The whole payable is used at its rounded amount, so nothing is
                                // left due and later steps do no further settlement of IGST.
                                // Example: 100.4 due gives 100 used; 100.5 gives 101 used.
                                _igstPayableOtherThanRevCharge1 = 0.0;
                            }
                            else
                            {
                                // Under the cap, credit used is limited to the headroom still
                                // left, and the payable is reduced by the rounded figure.
                                form3BOffsetLiabilityPanelModel.IgstUtilizeItcIgst = Math.Round(_maxITCLimit - _usedITC, MidpointRounding.AwayFromZero);
                                // This is the first credit step, so _usedITC is still zero here
                                // and the headroom equals the whole cap.
                                _availITCIGST -= _maxITCLimit - _usedITC;
                                // Example: IGST is the only tax, with 10,000 due, so the cap is
                                // 9,900. With 12,000 of IGST credit, 0 + 10,000 exceeds the cap.
                                // So 9,900 is written, the credit falls to 2,100, and 100 stays
                                // payable for later steps or cash.
                                _igstPayableOtherThanRevCharge1 = _igstPayableOtherThanRevCharge1 - form3BOffsetLiabilityPanelModel.IgstUtilizeItcIgst.Value;
                            }
                        }
                        else
                        {
                            // Without the cap, the full amount due is covered from the larger
                            // balance, and the surplus IGST credit carries on into step 2.
                            form3BOffsetLiabilityPanelModel.IgstUtilizeItcIgst = Math.Round(_igstPayableOtherThanRevCharge1, MidpointRounding.AwayFromZero);
                            _availITCIGST -= _igstPayableOtherThanRevCharge1;
                            _igstPayableOtherThanRevCharge1 = 0.0;
                        }
                    }
                    else if (_availITCIGST == _igstPayableOtherThanRevCharge1)
                    {
                        if (ApplyNewITCRule86B)
                        {
                            // Credit exactly equal to tax: when it fits under the cap, all of it
                            // is used, and both the balance and the payable are cleared.
                            if (_usedITC + _availITCIGST <= _maxITCLimit)
                            {
                                form3BOffsetLiabilityPanelModel.IgstUtilizeItcIgst = Math.Round(_availITCIGST, MidpointRounding.AwayFromZero);
                                _availITCIGST = 0.0;
                                _igstPayableOtherThanRevCharge1 = 0.0;
                            }
                            else
                            {
                                form3BOffsetLiabilityPanelModel.IgstUtilizeItcIgst = Math.Round(_maxITCLimit - _usedITC, MidpointRounding.AwayFromZero);
                                _availITCIGST -= _maxITCLimit - _usedITC;
                                // The payable is reduced by the rounded capped amount, while the
                                // credit is reduced by the unrounded headroom, so the two can
                                // differ by a fraction.
                                _igstPayableOtherThanRevCharge1 -= form3BOffsetLiabilityPanelModel?.IgstUtilizeItcIgst ?? 0.0;
                            }
                        }
                        else
                        {
                            form3BOffsetLiabilityPanelModel.IgstUtilizeItcIgst = Math.Round(_availITCIGST, MidpointRounding.AwayFromZero);
                            _availITCIGST = 0.0;
                            _igstPayableOtherThanRevCharge1 = 0.0;
                        }
                    }
                    else if (ApplyNewITCRule86B)
                    {
                        // Credit short of tax: when it fits under the cap, all of it is used. The
                        // rest of the IGST stays due, for the cross-head credit in step 5 or for
                        // cash.
                        if (_usedITC + _availITCIGST <= _maxITCLimit)
                        {
                            form3BOffsetLiabilityPanelModel.IgstUtilizeItcIgst = Math.Round(_availITCIGST, MidpointRounding.AwayFromZero);
                            // Example: 3,000.6 credit against 5,000 due writes 3,001 and leaves
                            // 1,999 payable, because the payable falls by the rounded figure.
                            _igstPayableOtherThanRevCharge1 = _igstPayableOtherThanRevCharge1 - form3BOffsetLiabilityPanelModel.IgstUtilizeItcIgst.Value;
                            _availITCIGST = 0.0;
                        }
                        else
                        {
                            form3BOffsetLiabilityPanelModel.IgstUtilizeItcIgst = Math.Round(_maxITCLimit - _usedITC, MidpointRounding.AwayFromZero);
                            _igstPayableOtherThanRevCharge1 = _igstPayableOtherThanRevCharge1 - form3BOffsetLiabilityPanelModel.IgstUtilizeItcIgst.Value;
                            _availITCIGST -= _maxITCLimit - _usedITC;
                        }
                    }
                    else
                    {
                        // Without the cap, the whole credit balance is used, and the payable falls
                        // by the rounded figure in the same way.
                        form3BOffsetLiabilityPanelModel.IgstUtilizeItcIgst = Math.Round(_availITCIGST, MidpointRounding.AwayFromZero);
                        _igstPayableOtherThanRevCharge1 = _igstPayableOtherThanRevCharge1 - form3BOffsetLiabilityPanelModel.IgstUtilizeItcIgst.Value;
                        _availITCIGST = 0.0;
                    }
                    // The rounded amount written on the row, not the unrounded one, is added to
                    // the running total for the cap checks that follow.
                    _usedITC += form3BOffsetLiabilityPanelModel?.IgstUtilizeItcIgst ?? 0.0;
                }

                // Step 2: share the remaining IGST credit between CGST and SGST. This branch is
                // taken when both heads owe more than their own credit plus tax cash can cover.
                // The head with the smaller own resources is served first, so each head ends up
                // short by a similar amount.
                if (_cgstPayableOtherThanRevCharge1 > (_availITCCGST + _remCPnlty) && _sgstPayableOtherThanRevCharge1 > (_availITCSGST + _remSPnlty))
                {
                    // Equal own resources: each head is offered half of the IGST credit. The
                    // comparison is an exact match on doubles, so values that differ by a fraction
                    // go to the unequal branches.
                    if ((_availITCCGST + _remCPnlty) == (_availITCSGST + _remSPnlty))
                    {
                        // Math.Round with no mode rounds halves to even, unlike the away-from-zero
                        // rounding used elsewhere. So 5 credit splits to 2 and 7 splits to 4 (3.5
                        // rounds to 4).
                        double _availITC1 = Math.Round(_availITCIGST / 2, 0);

                        // A half that rounds to zero skips CGST entirely. Example: 1 unit of IGST
                        // credit halves to 0.5, which rounds to the even value 0, so the single
                        // unit goes to SGST in the block below instead.
                        if (_cgstPayableOtherThanRevCharge1 > 0 && _availITC1 > 0)
                        {
                            // CGST owes more than the half share, so it takes exactly the half,
                            // and the rest of the IGST credit stays for SGST.
                            if (_cgstPayableOtherThanRevCharge1 > _availITC1)
                            {
                                // Under the cap, the half is used only if it fits in the headroom
                                // left after step 1.
                                if (ApplyNewITCRule86B)
                                {
                                    if ((_usedITC + _availITC1) <= _maxITCLimit)
                                    {
                                        form3BOffsetLiabilityPanelModel.CgstUtilizeItcIgst = Math.Round(_availITC1, MidpointRounding.AwayFromZero);
                                        // The half is already a whole number from the rounding
                                        // above, so the payable and the credit fall by exactly the
                                        // amount written.
                                        _cgstPayableOtherThanRevCharge1 -= _availITC1;
                                        _availITCIGST -= _availITC1;
                                    }
                                    else
                                    {
                                        // Example: a cap of 9,900 with 9,000 used by step 1 and a
                                        // half share of 1,500. Since 9,000 + 1,500 exceeds the
                                        // cap, 900 is written, and both the CGST payable and the
                                        // IGST credit fall by 900.
                                        form3BOffsetLiabilityPanelModel.CgstUtilizeItcIgst = Math.Round(_maxITCLimit - _usedITC, MidpointRounding.AwayFromZero);
                                        _cgstPayableOtherThanRevCharge1 -= form3BOffsetLiabilityPanelModel.CgstUtilizeItcIgst.Value;
                                        _availITCIGST -= _maxITCLimit - _usedITC;
                                    }
                                }
                                else
                                {
                                    form3BOffsetLiabilityPanelModel.CgstUtilizeItcIgst = Math.Round(_availITC1, MidpointRounding.AwayFromZero);
                                    _cgstPayableOtherThanRevCharge1 -= _availITC1;
                                    _availITCIGST -= _availITC1;
                                }
                            }
                            else if (_cgstPayableOtherThanRevCharge1 == _availITC1)
                            {
                                // CGST owes exactly the half: its whole payable is covered, and
                                // the IGST credit drops by the half.
                                if (ApplyNewITCRule86B)
                                {
                                    if ((_usedITC + _cgstPayableOtherThanRevCharge1) <= _maxITCLimit)
                                    {
                                        form3BOffsetLiabilityPanelModel.CgstUtilizeItcIgst = Math.Round(_cgstPayableOtherThanRevCharge1, MidpointRounding.AwayFromZero);
                                        _cgstPayableOtherThanRevCharge1 = 0.0;
                                        _availITCIGST -= _availITC1;
                                    }
                                    else
                                    {
                                        form3BOffsetLiabilityPanelModel.CgstUtilizeItcIgst = Math.Round(_maxITCLimit - _usedITC, MidpointRounding.AwayFromZero);
                                        _cgstPayableOtherThanRevCharge1 -= form3BOffsetLiabilityPanelModel?.CgstUtilizeItcIgst ?? 0.0;
                                        _availITCIGST -= _maxITCLimit - _usedITC;
                                    }
                                }
                                else
                                {
                                    form3BOffsetLiabilityPanelModel.CgstUtilizeItcIgst = Math.Round(_cgstPayableOtherThanRevCharge1, MidpointRounding.AwayFromZero);
                                    _cgstPayableOtherThanRevCharge1 = 0.0;
                                    _availITCIGST -= _availITC1;
                                }
                            }
                            else
                            {
                                // CGST owes less than the half: only what it owes is taken. The
                                // unused part of its half stays in the IGST balance, so SGST can
                                // take it next.
                                if (ApplyNewITCRule86B)
                                {
                                    // The whole CGST due is used when it fits within the headroom
                                    // left under the cap.
                                    if ((_usedITC + _cgstPayableOtherThanRevCharge1) <= _maxITCLimit)
                                    {
                                        form3BOffsetLiabilityPanelModel.CgstUtilizeItcIgst = Math.Round(_cgstPayableOtherThanRevCharge1, MidpointRounding.AwayFromZero);
                                        _availITCIGST -= _cgstPayableOtherThanRevCharge1;
                                        _cgstPayableOtherThanRevCharge1 = 0.0;
                                    }
                                    else
                                    {
                                        form3BOffsetLiabilityPanelModel.CgstUtilizeItcIgst = Math.Round(_maxITCLimit - _usedITC, MidpointRounding.AwayFromZero);
                                        _availITCIGST -= _maxITCLimit - _usedITC;
                                        _cgstPayableOtherThanRevCharge1 -= form3BOffsetLiabilityPanelModel?.CgstUtilizeItcIgst ?? 0.0;
                                    }
                                }
                                else
                                {
                                    form3BOffsetLiabilityPanelModel.CgstUtilizeItcIgst = Math.Round(_cgstPayableOtherThanRevCharge1, MidpointRounding.AwayFromZero);
                                    _availITCIGST -= _cgstPayableOtherThanRevCharge1;
                                    _cgstPayableOtherThanRevCharge1 = 0.0;
                                }
                            }
                            // The rounded CGST share is added to the running total before SGST is
                            // checked against the cap.
                            _usedITC += form3BOffsetLiabilityPanelModel?.CgstUtilizeItcIgst ?? 0.0;
                        }
                        // SGST takes whatever IGST credit is left after the CGST share, which is
                        // at least the other half.
                        if (_sgstPayableOtherThanRevCharge1 > 0 && _availITCIGST > 0)
                        {
                            // SGST owes more than the IGST left, so all of that credit is used, up
                            // to the cap.
                            if (_sgstPayableOtherThanRevCharge1 > _availITCIGST)
                            {
                                // Example without the cap: 1,000 of IGST credit gives a half of
                                // 500. CGST, with 800 due, takes 500. SGST, with 900 due, then
                                // finds 500 left, takes all of it, and keeps 400 due for its own
                                // credit and cash.
                                if (ApplyNewITCRule86B)
                                {
                                    if ((_usedITC + _availITCIGST) <= _maxITCLimit)
                                    {
                                        form3BOffsetLiabilityPanelModel.SgstUtilizeItcIgst = Math.Round(_availITCIGST, MidpointRounding.AwayFromZero);
                                        _sgstPayableOtherThanRevCharge1 -= _availITCIGST;
                                        _availITCIGST = 0.0;
                                    }
                                    else
                                    {
                                        form3BOffsetLiabilityPanelModel.SgstUtilizeItcIgst = Math.Round(_maxITCLimit - _usedITC, MidpointRounding.AwayFromZero);
                                        _sgstPayableOtherThanRevCharge1 -= form3BOffsetLiabilityPanelModel.SgstUtilizeItcIgst.Value;
                                        _availITCIGST -= _maxITCLimit - _usedITC;
                                    }
                                }
                                else
                                {
                                    form3BOffsetLiabilityPanelModel.SgstUtilizeItcIgst = Math.Round(_availITCIGST, MidpointRounding.AwayFromZero);
                                    _sgstPayableOtherThanRevCharge1 -= _availITCIGST;
                                    _availITCIGST = 0.0;
                                }
                            }
                            else if (_sgstPayableOtherThanRevCharge1 == _availITCIGST)
                            {
                                // SGST owes exactly the IGST that is left: when it fits under the
                                // cap, both clear to zero.
                                if (ApplyNewITCRule86B)
                                {
                                    if ((_usedITC + _sgstPayableOtherThanRevCharge1) <= _maxITCLimit)
                                    {
                                        form3BOffsetLiabilityPanelModel.SgstUtilizeItcIgst = Math.Round(_sgstPayableOtherThanRevCharge1, MidpointRounding.AwayFromZero);
                                        _sgstPayableOtherThanRevCharge1 = 0.0;
                                        _availITCIGST = 0.0;
                                    }
                                    else
                                    {
                                        form3BOffsetLiabilityPanelModel.SgstUtilizeItcIgst = Math.Round(_maxITCLimit - _usedITC, MidpointRounding.AwayFromZero);
                                        _sgstPayableOtherThanRevCharge1 -= form3BOffsetLiabilityPanelModel?.SgstUtilizeItcIgst ?? 0.0;
                                        _availITCIGST -= _maxITCLimit - _usedITC;
                                    }
                                }
                                else
                                {
                                    form3BOffsetLiabilityPanelModel.SgstUtilizeItcIgst = Math.Round(_sgstPayableOtherThanRevCharge1, MidpointRounding.AwayFromZero);
                                    _sgstPayableOtherThanRevCharge1 = 0.0;
                                    _availITCIGST = 0.0;
                                }
                            }
                            else
                            {
                                // SGST owes less than the IGST that is left: only its due is
                                // taken. This branch has no second pass back to CGST, so any IGST
                                // credit still left here is not used by any later step.
                                if (ApplyNewITCRule86B)
                                {
                                    if ((_usedITC + _sgstPayableOtherThanRevCharge1) <= _maxITCLimit)
                                    {
                                        form3BOffsetLiabilityPanelModel.SgstUtilizeItcIgst = Math.Round(_sgstPayableOtherThanRevCharge1, MidpointRounding.AwayFromZero);
                                        _availITCIGST -= _sgstPayableOtherThanRevCharge1;
                                        _sgstPayableOtherThanRevCharge1 = 0.0;
                                    }
                                    else
                                    {
                                        form3BOffsetLiabilityPanelModel.SgstUtilizeItcIgst = Math.Round(_maxITCLimit - _usedITC, MidpointRounding.AwayFromZero);
                                        _availITCIGST -= _maxITCLimit - _usedITC;
                                        _sgstPayableOtherThanRevCharge1 -= form3BOffsetLiabilityPanelModel?.SgstUtilizeItcIgst ?? 0.0;
                                    }
                                }
                                else
                                {
                                    form3BOffsetLiabilityPanelModel.SgstUtilizeItcIgst = Math.Round(_sgstPayableOtherThanRevCharge1, MidpointRounding.AwayFromZero);
                                    _availITCIGST -= _sgstPayableOtherThanRevCharge1;
                                    _sgstPayableOtherThanRevCharge1 = 0.0;
                                }
                            }
                            // The SGST share joins the running total, so steps 3 to 6 see the cap
                            // already partly used.
                            _usedITC += form3BOffsetLiabilityPanelModel?.SgstUtilizeItcIgst ?? 0.0;
                        }
                    }
                    else if ((_availITCCGST + _remCPnlty) < (_availITCSGST + _remSPnlty))
                    {
                        // CGST has the smaller own credit plus cash, so it is served first. The
                        // guard requires a positive IGST balance, so when step 1 used all the IGST
                        // credit this branch writes nothing.
                        if (_cgstPayableOtherThanRevCharge1 > 0 && _availITCIGST > 0)
                        {
                            // With CGST owing at least the IGST balance, it takes only the part
                            // its own CGST credit cannot cover. Example: CGST due 1,000, own CGST
                            // credit 300, IGST 500; 1,000 - 300 = 700 is over 500, so all 500 is
                            // taken. With own credit 600, only 400 is taken, leaving 100 of IGST
                            // for SGST.
                            if (_cgstPayableOtherThanRevCharge1 >= _availITCIGST)
                            {
                                if ((_cgstPayableOtherThanRevCharge1 - _availITCCGST) > _availITCIGST)
                                {
                                    if (ApplyNewITCRule86B)
                                    {
                                        if ((_usedITC + _availITCIGST) <= _maxITCLimit)
                                        {
                                            form3BOffsetLiabilityPanelModel.CgstUtilizeItcIgst = Math.Round(_availITCIGST, MidpointRounding.AwayFromZero);
                                            _cgstPayableOtherThanRevCharge1 -= _availITCIGST;
                                            _availITCIGST = 0.0;
                                        }
                                        else
                                        {
                                            // When the cap binds, only the headroom is used. The
                                            // CGST payable falls by the rounded figure, and the
                                            // IGST credit by the unrounded headroom.
                                            form3BOffsetLiabilityPanelModel.CgstUtilizeItcIgst = Math.Round(_maxITCLimit - _usedITC, MidpointRounding.AwayFromZero);
                                            _cgstPayableOtherThanRevCharge1 -= form3BOffsetLiabilityPanelModel.CgstUtilizeItcIgst.Value;
                                            _availITCIGST -= _maxITCLimit - _usedITC;
                                        }
                                    }
                                    else
                                    {
                                        form3BOffsetLiabilityPanelModel.CgstUtilizeItcIgst = Math.Round(_availITCIGST, MidpointRounding.AwayFromZero);
                                        _cgstPayableOtherThanRevCharge1 -= _availITCIGST;
                                        _availITCIGST = 0.0;
                                    }
                                }
                                else if (ApplyNewITCRule86B)
                                {
                                    // Under the cap, the shortfall beyond own credit is used when
                                    // it fits within the headroom; otherwise the headroom alone is
                                    // used.
                                    if ((_usedITC + (_cgstPayableOtherThanRevCharge1 - _availITCCGST)) <= _maxITCLimit)
                                    {
                                        form3BOffsetLiabilityPanelModel.CgstUtilizeItcIgst = Math.Round(_cgstPayableOtherThanRevCharge1 - _availITCCGST, MidpointRounding.AwayFromZero);
                                        _availITCIGST -= _cgstPayableOtherThanRevCharge1 - _availITCCGST;
                                        // This leaves the payable equal to the head's own credit,
                                        // so the later CGST-against-CGST step can clear it.
                                        _cgstPayableOtherThanRevCharge1 = _cgstPayableOtherThanRevCharge1 - (_cgstPayableOtherThanRevCharge1 - _availITCCGST);
                                    }
                                    else
                                    {
                                        form3BOffsetLiabilityPanelModel.CgstUtilizeItcIgst = Math.Round(_maxITCLimit - _usedITC, MidpointRounding.AwayFromZero);
                                        _availITCIGST -= _maxITCLimit - _usedITC;
                                        _cgstPayableOtherThanRevCharge1 -= form3BOffsetLiabilityPanelModel?.CgstUtilizeItcIgst ?? 0.0;
                                    }
                                }
                                else
                                {
                                    // Without the cap, the shortfall is taken whole. The test
                                    // above has already shown it is no larger than the IGST
                                    // balance.
                                    form3BOffsetLiabilityPanelModel.CgstUtilizeItcIgst = Math.Round(_cgstPayableOtherThanRevCharge1 - _availITCCGST, MidpointRounding.AwayFromZero);
                                    _availITCIGST -= _cgstPayableOtherThanRevCharge1 - _availITCCGST;
                                    _cgstPayableOtherThanRevCharge1 = _cgstPayableOtherThanRevCharge1 - (_cgstPayableOtherThanRevCharge1 - _availITCCGST);
                                }
                            }
                            else if (ApplyNewITCRule86B)
                            {
                                // CGST owes less than the IGST balance. When the whole payable
                                // fits under the cap it is covered, and step 3 then finds no CGST
                                // left to cover.
                                if ((_usedITC + _cgstPayableOtherThanRevCharge1) <= _maxITCLimit)
                                {
                                    form3BOffsetLiabilityPanelModel.CgstUtilizeItcIgst = Math.Round(_cgstPayableOtherThanRevCharge1, MidpointRounding.AwayFromZero);
                                    _availITCIGST -= _cgstPayableOtherThanRevCharge1;
                                    _cgstPayableOtherThanRevCharge1 = 0.0;
                                }
                                else
                                {
                                    form3BOffsetLiabilityPanelModel.CgstUtilizeItcIgst = Math.Round(_maxITCLimit - _usedITC, MidpointRounding.AwayFromZero);
                                    _availITCIGST -= _maxITCLimit - _usedITC;
                                    _cgstPayableOtherThanRevCharge1 -= form3BOffsetLiabilityPanelModel?.CgstUtilizeItcIgst ?? 0.0;
                                }
                            }
                            else
                            {
                                form3BOffsetLiabilityPanelModel.CgstUtilizeItcIgst = Math.Round(_cgstPayableOtherThanRevCharge1, MidpointRounding.AwayFromZero);
                                _availITCIGST -= _cgstPayableOtherThanRevCharge1;
                                _cgstPayableOtherThanRevCharge1 = 0.0;
                            }
                            // The running total takes the rounded CGST figure before the SGST
                            // share is checked against the cap.
                            _usedITC += form3BOffsetLiabilityPanelModel?.CgstUtilizeItcIgst ?? 0.0;
                        }
                        // SGST then takes what IGST credit is left, using the same three cases:
                        // more, equal, or less than the balance.
                        if (_sgstPayableOtherThanRevCharge1 > 0 && _availITCIGST > 0)
                        {
                            // Here SGST is offered the whole remaining IGST balance, up to its
                            // full payable, and not only its shortfall beyond its own SGST credit.
                            if (_sgstPayableOtherThanRevCharge1 > _availITCIGST)
                            {
                                if (ApplyNewITCRule86B)
                                {
                                    if ((_usedITC + _availITCIGST) <= _maxITCLimit)
                                    {
                                        form3BOffsetLiabilityPanelModel.SgstUtilizeItcIgst = Math.Round(_availITCIGST, MidpointRounding.AwayFromZero);
                                        _sgstPayableOtherThanRevCharge1 -= _availITCIGST;
                                        _availITCIGST = 0.0;
                                    }
                                    else
                                    {
                                        form3BOffsetLiabilityPanelModel.SgstUtilizeItcIgst = Math.Round(_maxITCLimit - _usedITC, MidpointRounding.AwayFromZero);
                                        _sgstPayableOtherThanRevCharge1 -= form3BOffsetLiabilityPanelModel.SgstUtilizeItcIgst.Value;
                                        _availITCIGST -= _maxITCLimit - _usedITC;
                                    }
                                }
                                else
                                {
                                    form3BOffsetLiabilityPanelModel.SgstUtilizeItcIgst = Math.Round(_availITCIGST, MidpointRounding.AwayFromZero);
                                    _sgstPayableOtherThanRevCharge1 -= _availITCIGST;
                                    _availITCIGST = 0.0;
                                }
                            }
                            else if (_sgstPayableOtherThanRevCharge1 == _availITCIGST)
                            {
                                if (ApplyNewITCRule86B)
                                {
                                    if ((_usedITC + _sgstPayableOtherThanRevCharge1) <= _maxITCLimit)
                                    {
                                        form3BOffsetLiabilityPanelModel.SgstUtilizeItcIgst = Math.Round(_sgstPayableOtherThanRevCharge1, MidpointRounding.AwayFromZero);
                                        _sgstPayableOtherThanRevCharge1 = 0.0;
                                        _availITCIGST = 0.0;
                                    }
                                    else
                                    {
                                        form3BOffsetLiabilityPanelModel.SgstUtilizeItcIgst = Math.Round(_maxITCLimit - _usedITC, MidpointRounding.AwayFromZero);
                                        _sgstPayableOtherThanRevCharge1 -= form3BOffsetLiabilityPanelModel?.SgstUtilizeItcIgst ?? 0.0;
                                        _availITCIGST -= _maxITCLimit - _usedITC;
                                    }
                                }
                                else
                                {
                                    form3BOffsetLiabilityPanelModel.SgstUtilizeItcIgst = Math.Round(_sgstPayableOtherThanRevCharge1, MidpointRounding.AwayFromZero);
                                    _sgstPayableOtherThanRevCharge1 = 0.0;
                                    _availITCIGST = 0.0;
                                }
                            }
                            else if (ApplyNewITCRule86B)
                            {
                                if ((_usedITC + _sgstPayableOtherThanRevCharge1) <= _maxITCLimit)
                                {
                                    form3BOffsetLiabilityPanelModel.SgstUtilizeItcIgst = Math.Round(_sgstPayableOtherThanRevCharge1, MidpointRounding.AwayFromZero);
                                    _availITCIGST -= _sgstPayableOtherThanRevCharge1;
                                    _sgstPayableOtherThanRevCharge1 = 0.0;
                                }
                                else
                                {
                                    form3BOffsetLiabilityPanelModel.SgstUtilizeItcIgst = Math.Round(_maxITCLimit - _usedITC, MidpointRounding.AwayFromZero);
                                    _availITCIGST -= _maxITCLimit - _usedITC;
                                    _sgstPayableOtherThanRevCharge1 -= form3BOffsetLiabilityPanelModel?.SgstUtilizeItcIgst ?? 0.0;
                                }
                            }
                            else
                            {
                                form3BOffsetLiabilityPanelModel.SgstUtilizeItcIgst = Math.Round(_sgstPayableOtherThanRevCharge1, MidpointRounding.AwayFromZero);
                                _availITCIGST -= _sgstPayableOtherThanRevCharge1;
                                _sgstPayableOtherThanRevCharge1 = 0.0;
                            }
                            _usedITC += form3BOffsetLiabilityPanelModel?.SgstUtilizeItcIgst ?? 0.0;
                        }
                        // Any IGST still left after SGST goes back to CGST. The values are added
                        // with += onto its earlier share, and the running total is updated inside
                        // each branch instead of after the block.
                        if (_cgstPayableOtherThanRevCharge1 > 0 && _availITCIGST > 0)
                        {
                            if (_cgstPayableOtherThanRevCharge1 >= _availITCIGST)
                            {
                                if (ApplyNewITCRule86B)
                                {
                                    if ((_usedITC + _availITCIGST) <= _maxITCLimit)
                                    {
                                        // The cleared start at 151 makes this a true sum; the
                                        // amount is added to the earlier CGST share.
                                        form3BOffsetLiabilityPanelModel.CgstUtilizeItcIgst += Math.Round(_availITCIGST, MidpointRounding.AwayFromZero);
                                        // In this second pass, _usedITC rises by the unrounded
                                        // credit. After the first pass it rose by the rounded
                                        // figure written to the row.
                                        _usedITC += _availITCIGST;
                                        _cgstPayableOtherThanRevCharge1 -= _availITCIGST;
                                        _availITCIGST = 0.0;
                                    }
                                    else
                                    {
                                        // When capped, the remaining payable and the credit are
                                        // both reduced by the headroom before _usedITC is raised
                                        // to the cap.
                                        form3BOffsetLiabilityPanelModel.CgstUtilizeItcIgst += Math.Round(_maxITCLimit - _usedITC, MidpointRounding.AwayFromZero);
                                        _cgstPayableOtherThanRevCharge1 -= _maxITCLimit - _usedITC;
                                        _availITCIGST -= _maxITCLimit - _usedITC;
                                        // This brings _usedITC up to _maxITCLimit, so any later
                                        // cap check finds no headroom to spare.
                                        _usedITC += _maxITCLimit - _usedITC;
                                    }
                                }
                                else
                                {
                                    form3BOffsetLiabilityPanelModel.CgstUtilizeItcIgst += Math.Round(_availITCIGST, MidpointRounding.AwayFromZero);
                                    _usedITC += _availITCIGST;
                                    _cgstPayableOtherThanRevCharge1 -= _availITCIGST;
                                    _availITCIGST = 0.0;
                                }
                            }
                            else if (ApplyNewITCRule86B)
                            {
                                if ((_usedITC + _cgstPayableOtherThanRevCharge1) <= _maxITCLimit)
                                {
                                    form3BOffsetLiabilityPanelModel.CgstUtilizeItcIgst += Math.Round(_cgstPayableOtherThanRevCharge1, MidpointRounding.AwayFromZero);
                                    _availITCIGST -= _cgstPayableOtherThanRevCharge1;
                                    _usedITC += _cgstPayableOtherThanRevCharge1;
                                    _cgstPayableOtherThanRevCharge1 = 0.0;
                                }
                                else
                                {
                                    form3BOffsetLiabilityPanelModel.CgstUtilizeItcIgst += Math.Round(_maxITCLimit - _usedITC, MidpointRounding.AwayFromZero);
                                    // The credit and the payable are reduced by the headroom
                                    // before _usedITC is raised to the cap.
                                    _availITCIGST -= _maxITCLimit - _usedITC;
                                    _cgstPayableOtherThanRevCharge1 -= _maxITCLimit - _usedITC;
                                    // As in the branch above, this leaves no headroom for the
                                    // credit steps that follow.
                                    _usedITC += _maxITCLimit - _usedITC;
                                }
                            }
                            else
                            {
                                form3BOffsetLiabilityPanelModel.CgstUtilizeItcIgst += Math.Round(_cgstPayableOtherThanRevCharge1, MidpointRounding.AwayFromZero);
                                _usedITC += _cgstPayableOtherThanRevCharge1;
                                _availITCIGST -= _cgstPayableOtherThanRevCharge1;
                                _cgstPayableOtherThanRevCharge1 = 0.0;
                            }
                        }
                    }
                    else
                    {
                        // CGST has the larger own credit plus cash here, so the order flips. SGST
                        // is served first and CGST second, and SGST then gets a top-up from any
                        // IGST still left.
                        if (_sgstPayableOtherThanRevCharge1 > 0 && _availITCIGST > 0)
                        {
                            if (_sgstPayableOtherThanRevCharge1 >= _availITCIGST)
                            {
                                // SGST takes the larger of what its own credit leaves uncovered or
                                // the whole IGST balance, whichever is smaller. Example: SGST due
                                // 1,000, own SGST credit 600, IGST 500 gives 400 taken.
                                if ((_sgstPayableOtherThanRevCharge1 - _availITCSGST) > _availITCIGST)
                                {
                                    if (ApplyNewITCRule86B)
                                    {
                                        if ((_usedITC + _availITCIGST) <= _maxITCLimit)
                                        {
                                            form3BOffsetLiabilityPanelModel.SgstUtilizeItcIgst = Math.Round(_availITCIGST, MidpointRounding.AwayFromZero);
                                            _sgstPayableOtherThanRevCharge1 -= _availITCIGST;
                                            _availITCIGST = 0.0;
                                        }
                                        else
                                        {
                                            form3BOffsetLiabilityPanelModel.SgstUtilizeItcIgst = Math.Round(_maxITCLimit - _usedITC, MidpointRounding.AwayFromZero);
                                            _sgstPayableOtherThanRevCharge1 -= form3BOffsetLiabilityPanelModel?.SgstUtilizeItcIgst ?? 0.0;
                                            _availITCIGST -= _maxITCLimit - _usedITC;
                                        }
                                    }
                                    else
                                    {
                                        form3BOffsetLiabilityPanelModel.SgstUtilizeItcIgst = Math.Round(_availITCIGST, MidpointRounding.AwayFromZero);
                                        _sgstPayableOtherThanRevCharge1 -= _availITCIGST;
                                        _availITCIGST = 0.0;
                                    }
                                }
                                else if (ApplyNewITCRule86B)
                                {
                                    // Under the cap, the shortfall beyond own SGST credit is used
                                    // when it fits in the headroom; otherwise only the headroom is
                                    // used.
                                    if ((_usedITC + (_sgstPayableOtherThanRevCharge1 - _availITCSGST)) <= _maxITCLimit)
                                    {
                                        form3BOffsetLiabilityPanelModel.SgstUtilizeItcIgst = Math.Round(_sgstPayableOtherThanRevCharge1 - _availITCSGST, MidpointRounding.AwayFromZero);
                                        _availITCIGST -= _sgstPayableOtherThanRevCharge1 - _availITCSGST;
                                        _sgstPayableOtherThanRevCharge1 = _sgstPayableOtherThanRevCharge1 - (_sgstPayableOtherThanRevCharge1 - _availITCSGST);
                                    }
                                    else
                                    {
                                        form3BOffsetLiabilityPanelModel.SgstUtilizeItcIgst = Math.Round(_maxITCLimit - _usedITC, MidpointRounding.AwayFromZero);
                                        _availITCIGST -= _maxITCLimit - _usedITC;
                                        _sgstPayableOtherThanRevCharge1 -= form3BOffsetLiabilityPanelModel?.SgstUtilizeItcIgst ?? 0.0;
                                    }
                                }
                                else
                                {
                                    form3BOffsetLiabilityPanelModel.SgstUtilizeItcIgst = Math.Round(_sgstPayableOtherThanRevCharge1 - _availITCSGST, MidpointRounding.AwayFromZero);
                                    _availITCIGST -= _sgstPayableOtherThanRevCharge1 - _availITCSGST;
                                    _sgstPayableOtherThanRevCharge1 = _sgstPayableOtherThanRevCharge1 - (_sgstPayableOtherThanRevCharge1 - _availITCSGST);
                                }
                            }
                            else
                            {
                                // SGST owes less than the IGST balance: its whole payable is
                                // covered here, and step 4 then finds no SGST left to set its own
                                // credit against.
                                form3BOffsetLiabilityPanelModel.SgstUtilizeItcIgst = Math.Round(_sgstPayableOtherThanRevCharge1, MidpointRounding.AwayFromZero);
                                _availITCIGST -= _sgstPayableOtherThanRevCharge1;
                                _sgstPayableOtherThanRevCharge1 = 0.0;
                            }
                            _usedITC += form3BOffsetLiabilityPanelModel?.SgstUtilizeItcIgst ?? 0.0;
                        }
                        // CGST then takes what IGST credit is left, using the more, equal or less
                        // cases, each capped under 86B.
                        if (_cgstPayableOtherThanRevCharge1 > 0 && _availITCIGST > 0)
                        {
                            if (_cgstPayableOtherThanRevCharge1 > _availITCIGST)
                            {
                                if (ApplyNewITCRule86B)
                                {
                                    if ((_usedITC + _availITCIGST) <= _maxITCLimit)
                                    {
                                        // Unlike SGST's turn, CGST is offered the whole remaining
                                        // IGST balance here, not only its shortfall beyond its own
                                        // CGST credit.
                                        form3BOffsetLiabilityPanelModel.CgstUtilizeItcIgst = Math.Round(_availITCIGST, MidpointRounding.AwayFromZero);
                                        _cgstPayableOtherThanRevCharge1 -= _availITCIGST;
                                        _availITCIGST = 0.0;
                                    }
                                    else
                                    {
                                        form3BOffsetLiabilityPanelModel.CgstUtilizeItcIgst = Math.Round(_maxITCLimit - _usedITC, MidpointRounding.AwayFromZero);
                                        _cgstPayableOtherThanRevCharge1 -= form3BOffsetLiabilityPanelModel?.CgstUtilizeItcIgst ?? 0.0;
                                        _availITCIGST -= _maxITCLimit - _usedITC;
                                    }
                                }
                                else
                                {
                                    form3BOffsetLiabilityPanelModel.CgstUtilizeItcIgst = Math.Round(_availITCIGST, MidpointRounding.AwayFromZero);
                                    _cgstPayableOtherThanRevCharge1 -= _availITCIGST;
                                    _availITCIGST = 0.0;
                                }
                            }
                            else if (_cgstPayableOtherThanRevCharge1 == _availITCIGST)
                            {
                                // CGST owes exactly the IGST that is left: when it fits under the
                                // cap, both clear to zero.
                                if (ApplyNewITCRule86B)
                                {
                                    if ((_usedITC + _cgstPayableOtherThanRevCharge1) <= _maxITCLimit)
                                    {
                                        form3BOffsetLiabilityPanelModel.CgstUtilizeItcIgst = Math.Round(_cgstPayableOtherThanRevCharge1, MidpointRounding.AwayFromZero);
                                        _cgstPayableOtherThanRevCharge1 = 0.0;
                                        _availITCIGST = 0.0;
                                    }
                                    else
                                    {
                                        form3BOffsetLiabilityPanelModel.CgstUtilizeItcIgst = Math.Round(_maxITCLimit - _usedITC, MidpointRounding.AwayFromZero);
                                        _cgstPayableOtherThanRevCharge1 -= form3BOffsetLiabilityPanelModel?.CgstUtilizeItcIgst ?? 0.0;
                                        _availITCIGST -= _maxITCLimit - _usedITC;
                                    }
                                }
                                else
                                {
                                    form3BOffsetLiabilityPanelModel.CgstUtilizeItcIgst = Math.Round(_cgstPayableOtherThanRevCharge1, MidpointRounding.AwayFromZero);
                                    _cgstPayableOtherThanRevCharge1 = 0.0;
                                    _availITCIGST = 0.0;
                                }
                            }
                            else if (ApplyNewITCRule86B)
                            {
                                if ((_usedITC + _cgstPayableOtherThanRevCharge1) <= _maxITCLimit)
                                {
                                    form3BOffsetLiabilityPanelModel.CgstUtilizeItcIgst = Math.Round(_cgstPayableOtherThanRevCharge1, MidpointRounding.AwayFromZero);
                                    _availITCIGST -= _cgstPayableOtherThanRevCharge1;
                                    _cgstPayableOtherThanRevCharge1 = 0.0;
                                }
                                else
                                {
                                    form3BOffsetLiabilityPanelModel.CgstUtilizeItcIgst = Math.Round(_maxITCLimit - _usedITC, MidpointRounding.AwayFromZero);
                                    _availITCIGST -= _maxITCLimit - _usedITC;
                                    _cgstPayableOtherThanRevCharge1 -= form3BOffsetLiabilityPanelModel?.CgstUtilizeItcIgst ?? 0.0;
                                }
                            }
                            else
                            {
                                form3BOffsetLiabilityPanelModel.CgstUtilizeItcIgst = Math.Round(_cgstPayableOtherThanRevCharge1, MidpointRounding.AwayFromZero);
                                _availITCIGST -= _cgstPayableOtherThanRevCharge1;
                                _cgstPayableOtherThanRevCharge1 = 0.0;
                            }
                            // The CGST share joins the running total before SGST's top-up is
                            // checked against the cap.
                            _usedITC += form3BOffsetLiabilityPanelModel?.CgstUtilizeItcIgst ?? 0.0;
                        }
                        // Any IGST still left goes back to SGST, added onto its earlier share.
                        if (_sgstPayableOtherThanRevCharge1 > 0 && _availITCIGST > 0)
                        {
                            // An exact match between the amount due and the balance goes to the
                            // first case here, which uses all of the IGST balance.
                            if (_sgstPayableOtherThanRevCharge1 >= _availITCIGST)
                            {
                                if (ApplyNewITCRule86B)
                                {
                                    if ((_usedITC + _availITCIGST) <= _maxITCLimit)
                                    {
                                        // The top-up is added onto SGST's first share. The running
                                        // total then takes the unrounded balance, not the rounded
                                        // figure.
                                        form3BOffsetLiabilityPanelModel.SgstUtilizeItcIgst += Math.Round(_availITCIGST, MidpointRounding.AwayFromZero);
                                        _usedITC += _availITCIGST;
                                        _sgstPayableOtherThanRevCharge1 -= _availITCIGST;
                                        _availITCIGST = 0.0;
                                    }
                                    else
                                    {
                                        form3BOffsetLiabilityPanelModel.SgstUtilizeItcIgst += Math.Round(_maxITCLimit - _usedITC, MidpointRounding.AwayFromZero);
                                        // When capped, the remaining payable and the credit are
                                        // both reduced by the headroom before _usedITC is raised
                                        // to the cap.
                                        _sgstPayableOtherThanRevCharge1 -= _maxITCLimit - _usedITC;
                                        _availITCIGST -= _maxITCLimit - _usedITC;
                                        _usedITC += _maxITCLimit - _usedITC;
                                    }
                                }
                                else
                                {
                                    form3BOffsetLiabilityPanelModel.SgstUtilizeItcIgst += Math.Round(_availITCIGST, MidpointRounding.AwayFromZero);
                                    _usedITC += _availITCIGST;
                                    _sgstPayableOtherThanRevCharge1 -= _availITCIGST;
                                    _availITCIGST = 0.0;
                                }
                            }
                            else if (ApplyNewITCRule86B)
                            {
                                if ((_usedITC + _sgstPayableOtherThanRevCharge1) <= _maxITCLimit)
                                {
                                    form3BOffsetLiabilityPanelModel.SgstUtilizeItcIgst += Math.Round(_sgstPayableOtherThanRevCharge1, MidpointRounding.AwayFromZero);
                                    _usedITC += _sgstPayableOtherThanRevCharge1;
                                    _availITCIGST -= _sgstPayableOtherThanRevCharge1;
                                    _sgstPayableOtherThanRevCharge1 = 0.0;
                                }
                                else
                                {
                                    form3BOffsetLiabilityPanelModel.SgstUtilizeItcIgst += Math.Round(_maxITCLimit - _usedITC, MidpointRounding.AwayFromZero);
                                    // The credit and the payable are reduced by the headroom
                                    // before _usedITC is raised to the cap.
                                    _availITCIGST -= _maxITCLimit - _usedITC;
                                    _sgstPayableOtherThanRevCharge1 -= _maxITCLimit - _usedITC;
                                    _usedITC += _maxITCLimit - _usedITC;
                                }
                            }
                            else
                            {
                                form3BOffsetLiabilityPanelModel.SgstUtilizeItcIgst += Math.Round(_sgstPayableOtherThanRevCharge1, MidpointRounding.AwayFromZero);
                                _usedITC += _sgstPayableOtherThanRevCharge1;
                                _availITCIGST -= _sgstPayableOtherThanRevCharge1;
                                _sgstPayableOtherThanRevCharge1 = 0.0;
                            }
                        }
                    }
                }
                else if (_cgstPayableOtherThanRevCharge1 < (_availITCCGST + _remCPnlty) && _sgstPayableOtherThanRevCharge1 > (_availITCSGST + _remSPnlty))
                {
                    // This branch is reached when CGST can be met from its own credit plus cash
                    // but SGST cannot. SGST therefore has first call on the IGST balance. When
                    // SGST owes at least that balance, it takes only its shortfall beyond its own
                    // SGST credit, capped at the balance.
                    if (_sgstPayableOtherThanRevCharge1 > 0 && _availITCIGST > 0)
                    {
                        if (_sgstPayableOtherThanRevCharge1 >= _availITCIGST)
                        {
                            // Example without the cap: SGST due 2,000, own SGST credit 800, IGST
                            // 1,500. The shortfall of 1,200 is not over 1,500, so 1,200 is taken.
                            // SGST is left owing 800, which its own credit can cover, and 300 of
                            // IGST remains for CGST.
                            if ((_sgstPayableOtherThanRevCharge1 - _availITCSGST) > _availITCIGST)
                            {
                                if (ApplyNewITCRule86B)
                                {
                                    if ((_usedITC + _availITCIGST) <= _maxITCLimit)
                                    {
                                        // The shortfall beyond own credit is larger than the IGST
                                        // balance, so the whole balance is taken when the cap
                                        // allows.
                                        form3BOffsetLiabilityPanelModel.SgstUtilizeItcIgst = Math.Round(_availITCIGST, MidpointRounding.AwayFromZero);
                                        _sgstPayableOtherThanRevCharge1 -= _availITCIGST;
                                        _availITCIGST = 0.0;
                                    }
                                    else
                                    {
                                        form3BOffsetLiabilityPanelModel.SgstUtilizeItcIgst = Math.Round(_maxITCLimit - _usedITC, MidpointRounding.AwayFromZero);
                                        _sgstPayableOtherThanRevCharge1 -= form3BOffsetLiabilityPanelModel?.SgstUtilizeItcIgst ?? 0.0;
                                        _availITCIGST -= _maxITCLimit - _usedITC;
                                    }
                                }
                                else
                                {
                                    form3BOffsetLiabilityPanelModel.SgstUtilizeItcIgst = Math.Round(_availITCIGST, MidpointRounding.AwayFromZero);
                                    _sgstPayableOtherThanRevCharge1 -= _availITCIGST;
                                    _availITCIGST = 0.0;
                                }
                            }
                            else if (ApplyNewITCRule86B)
                            {
                                if ((_usedITC + (_sgstPayableOtherThanRevCharge1 - _availITCSGST)) <= _maxITCLimit)
                                {
                                    form3BOffsetLiabilityPanelModel.SgstUtilizeItcIgst = Math.Round(_sgstPayableOtherThanRevCharge1 - _availITCSGST, MidpointRounding.AwayFromZero);
                                    _availITCIGST -= _sgstPayableOtherThanRevCharge1 - _availITCSGST;
                                    _sgstPayableOtherThanRevCharge1 = _sgstPayableOtherThanRevCharge1 - (_sgstPayableOtherThanRevCharge1 - _availITCSGST);
                                }
                                else
                                {
                                    form3BOffsetLiabilityPanelModel.SgstUtilizeItcIgst = Math.Round(_maxITCLimit - _usedITC, MidpointRounding.AwayFromZero);
                                    _availITCIGST -= _maxITCLimit - _usedITC;
                                    // The capped payable is reduced by the unrounded headroom,
                                    // while the row shows the rounded figure.
                                    _sgstPayableOtherThanRevCharge1 -= _maxITCLimit - _usedITC;
                                }
                            }
                            else
                            {
                                form3BOffsetLiabilityPanelModel.SgstUtilizeItcIgst = Math.Round(_sgstPayableOtherThanRevCharge1 - _availITCSGST, MidpointRounding.AwayFromZero);
                                _availITCIGST -= _sgstPayableOtherThanRevCharge1 - _availITCSGST;
                                _sgstPayableOtherThanRevCharge1 = _sgstPayableOtherThanRevCharge1 - (_sgstPayableOtherThanRevCharge1 - _availITCSGST);
                            }
                        }
                        else if (ApplyNewITCRule86B)
                        {
                            // SGST owes less than the IGST balance, so its whole payable is
                            // covered when it fits under the cap.
                            if ((_usedITC + _sgstPayableOtherThanRevCharge1) <= _maxITCLimit)
                            {
                                form3BOffsetLiabilityPanelModel.SgstUtilizeItcIgst = Math.Round(_sgstPayableOtherThanRevCharge1, MidpointRounding.AwayFromZero);
                                _availITCIGST -= _sgstPayableOtherThanRevCharge1;
                                _sgstPayableOtherThanRevCharge1 = 0.0;
                            }
                            else
                            {
                                form3BOffsetLiabilityPanelModel.SgstUtilizeItcIgst = Math.Round(_maxITCLimit - _usedITC, MidpointRounding.AwayFromZero);
                                _availITCIGST -= _maxITCLimit - _usedITC;
                                _sgstPayableOtherThanRevCharge1 -= form3BOffsetLiabilityPanelModel?.SgstUtilizeItcIgst ?? 0.0;
                            }
                        }
                        else
                        {
                            form3BOffsetLiabilityPanelModel.SgstUtilizeItcIgst = Math.Round(_sgstPayableOtherThanRevCharge1, MidpointRounding.AwayFromZero);
                            _availITCIGST -= _sgstPayableOtherThanRevCharge1;
                            _sgstPayableOtherThanRevCharge1 = 0.0;
                        }
                        _usedITC += form3BOffsetLiabilityPanelModel?.SgstUtilizeItcIgst ?? 0.0;
                    }
                    // CGST then takes any IGST credit left, even though it was not short of its
                    // own credit plus cash.
                    if (_cgstPayableOtherThanRevCharge1 > 0 && _availITCIGST > 0)
                    {
                        // CGST is offered the remaining IGST balance up to its whole payable,
                        // without its own CGST credit being subtracted first.
                        if (_cgstPayableOtherThanRevCharge1 > _availITCIGST)
                        {
                            if (ApplyNewITCRule86B)
                            {
                                if ((_usedITC + _availITCIGST) <= _maxITCLimit)
                                {
                                    form3BOffsetLiabilityPanelModel.CgstUtilizeItcIgst = Math.Round(_availITCIGST, MidpointRounding.AwayFromZero);
                                    _cgstPayableOtherThanRevCharge1 -= _availITCIGST;
                                    _availITCIGST = 0.0;
                                }
                                else
                                {
                                    form3BOffsetLiabilityPanelModel.CgstUtilizeItcIgst = Math.Round(_maxITCLimit - _usedITC, MidpointRounding.AwayFromZero);
                                    // In the capped case here, the payable falls by the unrounded
                                    // headroom rather than by the rounded figure written to the
                                    // row.
                                    _cgstPayableOtherThanRevCharge1 -= _maxITCLimit - _usedITC;
                                    _availITCIGST -= _maxITCLimit - _usedITC;
                                }
                            }
                            else
                            {
                                form3BOffsetLiabilityPanelModel.CgstUtilizeItcIgst = Math.Round(_availITCIGST, MidpointRounding.AwayFromZero);
                                _cgstPayableOtherThanRevCharge1 -= _availITCIGST;
                                _availITCIGST = 0.0;
                            }
                        }
                        else if (_cgstPayableOtherThanRevCharge1 == _availITCIGST)
                        {
                            if (ApplyNewITCRule86B)
                            {
                                if ((_usedITC + _cgstPayableOtherThanRevCharge1) <= _maxITCLimit)
                                {
                                    form3BOffsetLiabilityPanelModel.CgstUtilizeItcIgst = Math.Round(_cgstPayableOtherThanRevCharge1, MidpointRounding.AwayFromZero);
                                    _cgstPayableOtherThanRevCharge1 = 0.0;
                                    _availITCIGST = 0.0;
                                }
                                else
                                {
                                    form3BOffsetLiabilityPanelModel.CgstUtilizeItcIgst = Math.Round(_maxITCLimit - _usedITC, MidpointRounding.AwayFromZero);
                                    _cgstPayableOtherThanRevCharge1 -= _maxITCLimit - _usedITC;
                                    _availITCIGST -= _maxITCLimit - _usedITC;
                                }
                            }
                            else
                            {
                                form3BOffsetLiabilityPanelModel.CgstUtilizeItcIgst = Math.Round(_cgstPayableOtherThanRevCharge1, MidpointRounding.AwayFromZero);
                                _cgstPayableOtherThanRevCharge1 = 0.0;
                                _availITCIGST = 0.0;
                            }
                        }
                        else if (ApplyNewITCRule86B)
                        {
                            if ((_usedITC + _cgstPayableOtherThanRevCharge1) <= _maxITCLimit)
                            {
                                form3BOffsetLiabilityPanelModel.CgstUtilizeItcIgst = Math.Round(_cgstPayableOtherThanRevCharge1, MidpointRounding.AwayFromZero);
                                _availITCIGST -= _cgstPayableOtherThanRevCharge1;
                                _cgstPayableOtherThanRevCharge1 = 0.0;
                            }
                            else
                            {
                                form3BOffsetLiabilityPanelModel.CgstUtilizeItcIgst = Math.Round(_maxITCLimit - _usedITC, MidpointRounding.AwayFromZero);
                                _availITCIGST -= _maxITCLimit - _usedITC;
                                _cgstPayableOtherThanRevCharge1 -= _maxITCLimit - _usedITC;
                            }
                        }
                        else
                        {
                            form3BOffsetLiabilityPanelModel.CgstUtilizeItcIgst = Math.Round(_cgstPayableOtherThanRevCharge1, MidpointRounding.AwayFromZero);
                            _availITCIGST -= _cgstPayableOtherThanRevCharge1;
                            _cgstPayableOtherThanRevCharge1 = 0.0;
                        }
                        // The CGST figure joins the running total before the SGST top-up below.
                        _usedITC += form3BOffsetLiabilityPanelModel?.CgstUtilizeItcIgst ?? 0.0;
                    }
                    // Any IGST still left is added onto SGST's share. The running total is updated
                    // in each branch.
                    if (_sgstPayableOtherThanRevCharge1 > 0 && _availITCIGST > 0)
                    {
                        // This top-up runs only when SGST still owes something and IGST credit is
                        // left. That happens, for example, when SGST's first turn kept part of its
                        // payable back for its own SGST credit.
                        if (_sgstPayableOtherThanRevCharge1 >= _availITCIGST)
                        {
                            if (ApplyNewITCRule86B)
                            {
                                if ((_usedITC + _availITCIGST) <= _maxITCLimit)
                                {
                                    form3BOffsetLiabilityPanelModel.SgstUtilizeItcIgst += Math.Round(_availITCIGST, MidpointRounding.AwayFromZero);
                                    _usedITC += _availITCIGST;
                                    _sgstPayableOtherThanRevCharge1 -= _availITCIGST;
                                    _availITCIGST = 0.0;
                                }
                                else
                                {
                                    form3BOffsetLiabilityPanelModel.SgstUtilizeItcIgst += Math.Round(_maxITCLimit - _usedITC, MidpointRounding.AwayFromZero);
                                    // The payable and the credit are reduced by the headroom
                                    // before _usedITC is raised to the cap.
                                    _sgstPayableOtherThanRevCharge1 -= _maxITCLimit - _usedITC;
                                    _availITCIGST -= _maxITCLimit - _usedITC;
                                    _usedITC += _maxITCLimit - _usedITC;
                                }
                            }
                            else
                            {
                                form3BOffsetLiabilityPanelModel.SgstUtilizeItcIgst += Math.Round(_availITCIGST, MidpointRounding.AwayFromZero);
                                _usedITC += _availITCIGST;
                                _sgstPayableOtherThanRevCharge1 -= _availITCIGST;
                                _availITCIGST = 0.0;
                            }
                        }
                        else if (ApplyNewITCRule86B)
                        {
                            if ((_usedITC + _sgstPayableOtherThanRevCharge1) <= _maxITCLimit)
                            {
                                form3BOffsetLiabilityPanelModel.SgstUtilizeItcIgst += Math.Round(_sgstPayableOtherThanRevCharge1, MidpointRounding.AwayFromZero);
                                _usedITC += _sgstPayableOtherThanRevCharge1;
                                _availITCIGST -= _sgstPayableOtherThanRevCharge1;
                                _sgstPayableOtherThanRevCharge1 = 0.0;
                            }
                            else
                            {
                                form3BOffsetLiabilityPanelModel.SgstUtilizeItcIgst += Math.Round(_maxITCLimit - _usedITC, MidpointRounding.AwayFromZero);
                                _availITCIGST -= _maxITCLimit - _usedITC;
                                _sgstPayableOtherThanRevCharge1 -= _maxITCLimit - _usedITC;
                                _usedITC += _maxITCLimit - _usedITC;
                            }
                        }
                        else
                        {
                            form3BOffsetLiabilityPanelModel.SgstUtilizeItcIgst += Math.Round(_sgstPayableOtherThanRevCharge1, MidpointRounding.AwayFromZero);
                            _usedITC += _sgstPayableOtherThanRevCharge1;
                            _availITCIGST -= _sgstPayableOtherThanRevCharge1;
                            _sgstPayableOtherThanRevCharge1 = 0.0;
                        }
                    }
                }
                else if (_cgstPayableOtherThanRevCharge1 > (_availITCCGST + _remCPnlty) && _sgstPayableOtherThanRevCharge1 < (_availITCSGST + _remSPnlty))
                {
                    // This is the mirror case: CGST cannot be met from its own credit plus cash,
                    // while SGST can. CGST has first call on the IGST balance, and when it owes at
                    // least that balance it takes only its shortfall beyond its own CGST credit,
                    // capped at the balance.
                    if (_cgstPayableOtherThanRevCharge1 > 0 && _availITCIGST > 0)
                    {
                        if (_cgstPayableOtherThanRevCharge1 >= _availITCIGST)
                        {
                            // Example without the cap: CGST due 1,800, own CGST credit 1,000, IGST
                            // 600. The shortfall of 800 exceeds 600, so all 600 is taken and
                            // nothing is left for SGST.
                            if ((_cgstPayableOtherThanRevCharge1 - _availITCCGST) > _availITCIGST)
                            {
                                if (ApplyNewITCRule86B)
                                {
                                    if ((_usedITC + _availITCIGST) <= _maxITCLimit)
                                    {
                                        form3BOffsetLiabilityPanelModel.CgstUtilizeItcIgst = Math.Round(_availITCIGST, MidpointRounding.AwayFromZero);
                                        _cgstPayableOtherThanRevCharge1 -= _availITCIGST;
                                        _availITCIGST = 0.0;
                                    }
                                    else
                                    {
                                        form3BOffsetLiabilityPanelModel.CgstUtilizeItcIgst = Math.Round(_maxITCLimit - _usedITC, MidpointRounding.AwayFromZero);
                                        _cgstPayableOtherThanRevCharge1 -= _maxITCLimit - _usedITC;
                                        _availITCIGST -= _maxITCLimit - _usedITC;
                                    }
                                }
                                else
                                {
                                    form3BOffsetLiabilityPanelModel.CgstUtilizeItcIgst = Math.Round(_availITCIGST, MidpointRounding.AwayFromZero);
                                    _cgstPayableOtherThanRevCharge1 -= _availITCIGST;
                                    _availITCIGST = 0.0;
                                }
                            }
                            else if (ApplyNewITCRule86B)
                            {
                                if ((_usedITC + (_cgstPayableOtherThanRevCharge1 - _availITCCGST)) <= _maxITCLimit)
                                {
                                    form3BOffsetLiabilityPanelModel.CgstUtilizeItcIgst = Math.Round(_cgstPayableOtherThanRevCharge1 - _availITCCGST, MidpointRounding.AwayFromZero);
                                    _availITCIGST -= _cgstPayableOtherThanRevCharge1 - _availITCCGST;
                                    _cgstPayableOtherThanRevCharge1 = _cgstPayableOtherThanRevCharge1 - (_cgstPayableOtherThanRevCharge1 - _availITCCGST);
                                }
                                else
                                {
                                    form3BOffsetLiabilityPanelModel.CgstUtilizeItcIgst = Math.Round(_maxITCLimit - _usedITC, MidpointRounding.AwayFromZero);
                                    _availITCIGST -= _maxITCLimit - _usedITC;
                                    _cgstPayableOtherThanRevCharge1 -= _maxITCLimit - _usedITC;
                                }
                            }
                            else
                            {
                                // Example: CGST due 1,800, own credit 1,500, IGST 600. The
                                // shortfall of 300 is taken, 300 of IGST stays for SGST, and CGST
                                // is left owing 1,500, which its own credit can cover.
                                form3BOffsetLiabilityPanelModel.CgstUtilizeItcIgst = Math.Round(_cgstPayableOtherThanRevCharge1 - _availITCCGST, MidpointRounding.AwayFromZero);
                                _availITCIGST -= _cgstPayableOtherThanRevCharge1 - _availITCCGST;
                                _cgstPayableOtherThanRevCharge1 = _cgstPayableOtherThanRevCharge1 - (_cgstPayableOtherThanRevCharge1 - _availITCCGST);
                            }
                        }
                        else if (ApplyNewITCRule86B)
                        {
                            // CGST owes less than the IGST balance: its whole payable is covered
                            // when it fits under the cap, and the rest of the IGST balance is left
                            // for SGST.
                            if ((_usedITC + _cgstPayableOtherThanRevCharge1) <= _maxITCLimit)
                            {
                                form3BOffsetLiabilityPanelModel.CgstUtilizeItcIgst = Math.Round(_cgstPayableOtherThanRevCharge1, MidpointRounding.AwayFromZero);
                                _availITCIGST -= _cgstPayableOtherThanRevCharge1;
                                _cgstPayableOtherThanRevCharge1 = 0.0;
                            }
                            else
                            {
                                form3BOffsetLiabilityPanelModel.CgstUtilizeItcIgst = Math.Round(_maxITCLimit - _usedITC, MidpointRounding.AwayFromZero);
                                _availITCIGST -= _maxITCLimit - _usedITC;
                                _cgstPayableOtherThanRevCharge1 -= _maxITCLimit - _usedITC;
                            }
                        }
                        else
                        {
                            form3BOffsetLiabilityPanelModel.CgstUtilizeItcIgst = Math.Round(_cgstPayableOtherThanRevCharge1, MidpointRounding.AwayFromZero);
                            _availITCIGST -= _cgstPayableOtherThanRevCharge1;
                            _cgstPayableOtherThanRevCharge1 = 0.0;
                        }
                        _usedITC += form3BOffsetLiabilityPanelModel?.CgstUtilizeItcIgst ?? 0.0;
                    }
                    // SGST then takes any IGST credit left, using the more, equal or less cases.
                    if (_sgstPayableOtherThanRevCharge1 > 0 && _availITCIGST > 0)
                    {
                        // SGST, which was not short, is still offered any IGST that is left, up to
                        // its whole payable.
                        if (_sgstPayableOtherThanRevCharge1 > _availITCIGST)
                        {
                            if (ApplyNewITCRule86B)
                            {
                                if ((_usedITC + _availITCIGST) <= _maxITCLimit)
                                {
                                    form3BOffsetLiabilityPanelModel.SgstUtilizeItcIgst = Math.Round(_availITCIGST, MidpointRounding.AwayFromZero);
                                    _sgstPayableOtherThanRevCharge1 -= _availITCIGST;
                                    _availITCIGST = 0.0;
                                }
                                else
                                {
                                    form3BOffsetLiabilityPanelModel.SgstUtilizeItcIgst = Math.Round(_maxITCLimit - _usedITC, MidpointRounding.AwayFromZero);
                                    _sgstPayableOtherThanRevCharge1 -= _maxITCLimit - _usedITC;
                                    _availITCIGST -= _maxITCLimit - _usedITC;
                                }
                            }
                            else
                            {
                                form3BOffsetLiabilityPanelModel.SgstUtilizeItcIgst = Math.Round(_availITCIGST, MidpointRounding.AwayFromZero);
                                _sgstPayableOtherThanRevCharge1 -= _availITCIGST;
                                _availITCIGST = 0.0;
                            }
                        }
                        else if (_sgstPayableOtherThanRevCharge1 == _availITCIGST)
                        {
                            if (ApplyNewITCRule86B)
                            {
                                if ((_usedITC + _sgstPayableOtherThanRevCharge1) <= _maxITCLimit)
                                {
                                    form3BOffsetLiabilityPanelModel.SgstUtilizeItcIgst = Math.Round(_sgstPayableOtherThanRevCharge1, MidpointRounding.AwayFromZero);
                                    _sgstPayableOtherThanRevCharge1 = 0.0;
                                    _availITCIGST = 0.0;
                                }
                                else
                                {
                                    form3BOffsetLiabilityPanelModel.SgstUtilizeItcIgst = Math.Round(_maxITCLimit - _usedITC, MidpointRounding.AwayFromZero);
                                    _sgstPayableOtherThanRevCharge1 -= _maxITCLimit - _usedITC;
                                    _availITCIGST -= _maxITCLimit - _usedITC;
                                }
                            }
                            else
                            {
                                form3BOffsetLiabilityPanelModel.SgstUtilizeItcIgst = Math.Round(_sgstPayableOtherThanRevCharge1, MidpointRounding.AwayFromZero);
                                _sgstPayableOtherThanRevCharge1 = 0.0;
                                _availITCIGST = 0.0;
                            }
                        }
                        else if (ApplyNewITCRule86B)
                        {
                            if ((_usedITC + _sgstPayableOtherThanRevCharge1) <= _maxITCLimit)
                            {
                                form3BOffsetLiabilityPanelModel.SgstUtilizeItcIgst = Math.Round(_sgstPayableOtherThanRevCharge1, MidpointRounding.AwayFromZero);
                                _availITCIGST -= _sgstPayableOtherThanRevCharge1;
                                _sgstPayableOtherThanRevCharge1 = 0.0;
                            }
                            else
                            {
                                form3BOffsetLiabilityPanelModel.SgstUtilizeItcIgst = Math.Round(_maxITCLimit - _usedITC, MidpointRounding.AwayFromZero);
                                _availITCIGST -= _maxITCLimit - _usedITC;
                                _sgstPayableOtherThanRevCharge1 -= _maxITCLimit - _usedITC;
                            }
                        }
                        else
                        {
                            form3BOffsetLiabilityPanelModel.SgstUtilizeItcIgst = Math.Round(_sgstPayableOtherThanRevCharge1, MidpointRounding.AwayFromZero);
                            _availITCIGST -= _sgstPayableOtherThanRevCharge1;
                            _sgstPayableOtherThanRevCharge1 = 0.0;
                        }
                        _usedITC += form3BOffsetLiabilityPanelModel?.SgstUtilizeItcIgst ?? 0.0;
                    }
                    // Any IGST still left is added onto CGST's share.
                    if (_cgstPayableOtherThanRevCharge1 > 0 && _availITCIGST > 0)
                    {
                        // This top-up runs only when CGST's first turn left part of its payable
                        // due, by holding it back for its own credit or by hitting the cap, and
                        // SGST did not use all of the IGST that remained.
                        if (_cgstPayableOtherThanRevCharge1 >= _availITCIGST)
                        {
                            if (ApplyNewITCRule86B)
                            {
                                if ((_usedITC + _availITCIGST) <= _maxITCLimit)
                                {
                                    form3BOffsetLiabilityPanelModel.CgstUtilizeItcIgst += Math.Round(_availITCIGST, MidpointRounding.AwayFromZero);
                                    _usedITC += _availITCIGST;
                                    _cgstPayableOtherThanRevCharge1 -= _availITCIGST;
                                    _availITCIGST = 0.0;
                                }
                                else
                                {
                                    form3BOffsetLiabilityPanelModel.CgstUtilizeItcIgst += Math.Round(_maxITCLimit - _usedITC, MidpointRounding.AwayFromZero);
                                    // The payable and the credit are reduced by the headroom
                                    // before _usedITC is raised to the cap.
                                    _cgstPayableOtherThanRevCharge1 -= _maxITCLimit - _usedITC;
                                    _availITCIGST -= _maxITCLimit - _usedITC;
                                    _usedITC += _maxITCLimit - _usedITC;
                                }
                            }
                            else
                            {
                                form3BOffsetLiabilityPanelModel.CgstUtilizeItcIgst += Math.Round(_availITCIGST, MidpointRounding.AwayFromZero);
                                _usedITC += _availITCIGST;
                                _cgstPayableOtherThanRevCharge1 -= _availITCIGST;
                                _availITCIGST = 0.0;
                            }
                        }
                        else if (ApplyNewITCRule86B)
                        {
                            if ((_usedITC + _cgstPayableOtherThanRevCharge1) <= _maxITCLimit)
                            {
                                form3BOffsetLiabilityPanelModel.CgstUtilizeItcIgst += Math.Round(_cgstPayableOtherThanRevCharge1, MidpointRounding.AwayFromZero);
                                _usedITC += _cgstPayableOtherThanRevCharge1;
                                _availITCIGST -= _cgstPayableOtherThanRevCharge1;
                                _cgstPayableOtherThanRevCharge1 = 0.0;
                            }
                            else
                            {
                                form3BOffsetLiabilityPanelModel.CgstUtilizeItcIgst += Math.Round(_maxITCLimit - _usedITC, MidpointRounding.AwayFromZero);
                                _availITCIGST -= _maxITCLimit - _usedITC;
                                _cgstPayableOtherThanRevCharge1 -= _maxITCLimit - _usedITC;
                                _usedITC += _maxITCLimit - _usedITC;
                            }
                        }
                        else
                        {
                            form3BOffsetLiabilityPanelModel.CgstUtilizeItcIgst += Math.Round(_cgstPayableOtherThanRevCharge1, MidpointRounding.AwayFromZero);
                            _usedITC += _cgstPayableOtherThanRevCharge1;
                            _availITCIGST -= _cgstPayableOtherThanRevCharge1;
                            _cgstPayableOtherThanRevCharge1 = 0.0;
                        }
                    }
                }
                else
                {
                    // The half is rounded to even: 2.5 becomes 2 and 3.5 becomes 4.
                    double _availITC1 = Math.Round(_availITCIGST / 2, 0);

                    // This final branch takes every case the three tests above miss: neither head
                    // short, or a payable exactly equal to own credit plus cash, which the strict
                    // comparisons leave out. IGST credit is still split into halves here, so CGST
                    // and SGST can draw on it even when their own credit and cash would cover
                    // them.
                    if (_cgstPayableOtherThanRevCharge1 > 0 && _availITC1 > 0)
                    {
                        if (_cgstPayableOtherThanRevCharge1 > _availITC1)
                        {
                            if (ApplyNewITCRule86B)
                            {
                                if ((_usedITC + _availITC1) <= _maxITCLimit)
                                {
                                    form3BOffsetLiabilityPanelModel.CgstUtilizeItcIgst = Math.Round(_availITC1, MidpointRounding.AwayFromZero);
                                    _cgstPayableOtherThanRevCharge1 -= _availITC1;
                                    _availITCIGST -= _availITC1;
                                }
                                else
                                {
                                    // In the capped case, the payable and the IGST credit both
                                    // fall by the unrounded headroom.
                                    form3BOffsetLiabilityPanelModel.CgstUtilizeItcIgst = Math.Round(_maxITCLimit - _usedITC, MidpointRounding.AwayFromZero);
                                    _cgstPayableOtherThanRevCharge1 -= _maxITCLimit - _usedITC;
                                    _availITCIGST -= _maxITCLimit - _usedITC;
                                }
                            }
                            else
                            {
                                form3BOffsetLiabilityPanelModel.CgstUtilizeItcIgst = Math.Round(_availITC1, MidpointRounding.AwayFromZero);
                                _cgstPayableOtherThanRevCharge1 -= _availITC1;
                                _availITCIGST -= _availITC1;
                            }
                        }
                        else if (_cgstPayableOtherThanRevCharge1 == _availITC1)
                        {
                            // CGST owes exactly the half: its whole payable is used, and the IGST
                            // credit falls by the half, leaving the other half for SGST.
                            if (ApplyNewITCRule86B)
                            {
                                if ((_usedITC + _cgstPayableOtherThanRevCharge1) <= _maxITCLimit)
                                {
                                    form3BOffsetLiabilityPanelModel.CgstUtilizeItcIgst = Math.Round(_cgstPayableOtherThanRevCharge1, MidpointRounding.AwayFromZero);
                                    _cgstPayableOtherThanRevCharge1 = 0.0;
                                    _availITCIGST -= _availITC1;
                                }
                                else
                                {
                                    form3BOffsetLiabilityPanelModel.CgstUtilizeItcIgst = Math.Round(_maxITCLimit - _usedITC, MidpointRounding.AwayFromZero);
                                    _cgstPayableOtherThanRevCharge1 -= _maxITCLimit - _usedITC;
                                    _availITCIGST -= _maxITCLimit - _usedITC;
                                }
                            }
                            else
                            {
                                form3BOffsetLiabilityPanelModel.CgstUtilizeItcIgst = Math.Round(_cgstPayableOtherThanRevCharge1, MidpointRounding.AwayFromZero);
                                _cgstPayableOtherThanRevCharge1 = 0.0;
                                _availITCIGST -= _availITC1;
                            }
                        }
                        else if (ApplyNewITCRule86B)
                        {
                            // The whole CGST due is used when it fits within the headroom
                            // left under the cap.
                            if ((_usedITC + _cgstPayableOtherThanRevCharge1) <= _maxITCLimit)
                            {
                                form3BOffsetLiabilityPanelModel.CgstUtilizeItcIgst = Math.Round(_cgstPayableOtherThanRevCharge1, MidpointRounding.AwayFromZero);
                                _availITCIGST -= _cgstPayableOtherThanRevCharge1;
                                _cgstPayableOtherThanRevCharge1 = 0.0;
                            }
                            else
                            {
                                form3BOffsetLiabilityPanelModel.CgstUtilizeItcIgst = Math.Round(_maxITCLimit - _usedITC, MidpointRounding.AwayFromZero);
                                _availITCIGST -= _maxITCLimit - _usedITC;
                                _cgstPayableOtherThanRevCharge1 -= _maxITCLimit - _usedITC;
                            }
                        }
                        else
                        {
                            form3BOffsetLiabilityPanelModel.CgstUtilizeItcIgst = Math.Round(_cgstPayableOtherThanRevCharge1, MidpointRounding.AwayFromZero);
                            _availITCIGST -= _cgstPayableOtherThanRevCharge1;
                            _cgstPayableOtherThanRevCharge1 = 0.0;
                        }
                        // The CGST share joins the running total before SGST is checked against
                        // the cap.
                        _usedITC += form3BOffsetLiabilityPanelModel?.CgstUtilizeItcIgst ?? 0.0;
                    }
                    // SGST takes whatever IGST remains after the CGST share.
                    if (_sgstPayableOtherThanRevCharge1 > 0 && _availITCIGST > 0)
                    {
                        // As in the equal-resources split, SGST is offered everything left, not
                        // only a half. Any part of CGST's half that CGST did not need passes to
                        // SGST.
                        if (_sgstPayableOtherThanRevCharge1 > _availITCIGST)
                        {
                            if (ApplyNewITCRule86B)
                            {
                                if ((_usedITC + _availITCIGST) <= _maxITCLimit)
                                {
                                    form3BOffsetLiabilityPanelModel.SgstUtilizeItcIgst = Math.Round(_availITCIGST, MidpointRounding.AwayFromZero);
                                    _sgstPayableOtherThanRevCharge1 -= _availITCIGST;
                                    _availITCIGST = 0.0;
                                }
                                else
                                {
                                    form3BOffsetLiabilityPanelModel.SgstUtilizeItcIgst = Math.Round(_maxITCLimit - _usedITC, MidpointRounding.AwayFromZero);
                                    _sgstPayableOtherThanRevCharge1 -= _maxITCLimit - _usedITC;
                                    _availITCIGST -= _maxITCLimit - _usedITC;
                                }
                            }
                            else
                            {
                                form3BOffsetLiabilityPanelModel.SgstUtilizeItcIgst = Math.Round(_availITCIGST, MidpointRounding.AwayFromZero);
                                _sgstPayableOtherThanRevCharge1 -= _availITCIGST;
                                _availITCIGST = 0.0;
                            }
                        }
                        else if (_sgstPayableOtherThanRevCharge1 == _availITCIGST)
                        {
                            if (ApplyNewITCRule86B)
                            {
                                if ((_usedITC + _sgstPayableOtherThanRevCharge1) <= _maxITCLimit)
                                {
                                    form3BOffsetLiabilityPanelModel.SgstUtilizeItcIgst = Math.Round(_sgstPayableOtherThanRevCharge1, MidpointRounding.AwayFromZero);
                                    _sgstPayableOtherThanRevCharge1 = 0.0;
                                    _availITCIGST = 0.0;
                                }
                                else
                                {
                                    form3BOffsetLiabilityPanelModel.SgstUtilizeItcIgst = Math.Round(_maxITCLimit - _usedITC, MidpointRounding.AwayFromZero);
                                    _sgstPayableOtherThanRevCharge1 -= _maxITCLimit - _usedITC;
                                    _availITCIGST -= _maxITCLimit - _usedITC;
                                }
                            }
                            else
                            {
                                form3BOffsetLiabilityPanelModel.SgstUtilizeItcIgst = Math.Round(_sgstPayableOtherThanRevCharge1, MidpointRounding.AwayFromZero);
                                _sgstPayableOtherThanRevCharge1 = 0.0;
                                _availITCIGST = 0.0;
                            }
                        }
                        else if (ApplyNewITCRule86B)
                        {
                            if ((_usedITC + _sgstPayableOtherThanRevCharge1) <= _maxITCLimit)
                            {
                                form3BOffsetLiabilityPanelModel.SgstUtilizeItcIgst = Math.Round(_sgstPayableOtherThanRevCharge1, MidpointRounding.AwayFromZero);
                                _availITCIGST -= _sgstPayableOtherThanRevCharge1;
                                _sgstPayableOtherThanRevCharge1 = 0.0;
                            }
                            else
                            {
                                form3BOffsetLiabilityPanelModel.SgstUtilizeItcIgst = Math.Round(_maxITCLimit - _usedITC, MidpointRounding.AwayFromZero);
                                _availITCIGST -= _maxITCLimit - _usedITC;
                                _sgstPayableOtherThanRevCharge1 -= _maxITCLimit - _usedITC;
                            }
                        }
                        else
                        {
                            form3BOffsetLiabilityPanelModel.SgstUtilizeItcIgst = Math.Round(_sgstPayableOtherThanRevCharge1, MidpointRounding.AwayFromZero);
                            _availITCIGST -= _sgstPayableOtherThanRevCharge1;
                            _sgstPayableOtherThanRevCharge1 = 0.0;
                        }
                        // This branch ends here with no second pass, so any IGST credit left after
                        // SGST stays unused.
                        _usedITC += form3BOffsetLiabilityPanelModel?.SgstUtilizeItcIgst ?? 0.0;
                    }
                }

                // Step 3: CGST credit is set against the CGST tax still due after IGST credit.
                // Running this after step 2 matches the shortfall figure used at 715.
                if (_availITCCGST > 0.0 && _cgstPayableOtherThanRevCharge1 > 0.0)
                {
                    // Example without the cap: 700 of CGST credit against 450.5 due writes 451 and
                    // leaves 249.5 of credit, because the credit falls by the unrounded amount
                    // due. Those 249.5 can then go toward IGST in step 5.
                    if (_availITCCGST > _cgstPayableOtherThanRevCharge1)
                    {
                        if (ApplyNewITCRule86B)
                        {
                            if ((_usedITC + _cgstPayableOtherThanRevCharge1) <= _maxITCLimit)
                            {
                                form3BOffsetLiabilityPanelModel.CgstUtilizeItcCgst = Math.Round(_cgstPayableOtherThanRevCharge1, MidpointRounding.AwayFromZero);
                                _availITCCGST -= _cgstPayableOtherThanRevCharge1;
                                // As for IGST, the whole payable is used at its rounded amount,
                                // so nothing is left due.
                                _cgstPayableOtherThanRevCharge1 = 0.0;
                            }
                            else
                            {
                                // Example: a cap of 9,900 with 9,600 used, 1,000 of CGST due and
                                // 2,000 of credit. 300 is written, the credit falls to 1,700, and
                                // 700 of CGST is left for cash.
                                form3BOffsetLiabilityPanelModel.CgstUtilizeItcCgst = Math.Round(_maxITCLimit - _usedITC, MidpointRounding.AwayFromZero);
                                _availITCCGST -= _maxITCLimit - _usedITC;
                                // Under the cap, only the headroom is used, and the payable keeps
                                // the rest.
                                _cgstPayableOtherThanRevCharge1 -= _maxITCLimit - _usedITC;
                            }
                        }
                        else
                        {
                            form3BOffsetLiabilityPanelModel.CgstUtilizeItcCgst = Math.Round(_cgstPayableOtherThanRevCharge1, MidpointRounding.AwayFromZero);
                            _availITCCGST -= _cgstPayableOtherThanRevCharge1;
                            _cgstPayableOtherThanRevCharge1 = 0.0;
                        }
                    }
                    else if (_availITCCGST == _cgstPayableOtherThanRevCharge1)
                    {
                        // Credit equal to the amount due: both become zero when it fits under the
                        // cap; otherwise both fall by the headroom.
                        if (ApplyNewITCRule86B)
                        {
                            if ((_usedITC + _availITCCGST) <= _maxITCLimit)
                            {
                                form3BOffsetLiabilityPanelModel.CgstUtilizeItcCgst = Math.Round(_availITCCGST, MidpointRounding.AwayFromZero);
                                _availITCCGST = 0.0;
                                _cgstPayableOtherThanRevCharge1 = 0.0;
                            }
                            else
                            {
                                form3BOffsetLiabilityPanelModel.CgstUtilizeItcCgst = Math.Round(_maxITCLimit - _usedITC, MidpointRounding.AwayFromZero);
                                _availITCCGST -= _maxITCLimit - _usedITC;
                                _cgstPayableOtherThanRevCharge1 -= _maxITCLimit - _usedITC;
                            }
                        }
                        else
                        {
                            form3BOffsetLiabilityPanelModel.CgstUtilizeItcCgst = Math.Round(_availITCCGST, MidpointRounding.AwayFromZero);
                            _availITCCGST = 0.0;
                            _cgstPayableOtherThanRevCharge1 = 0.0;
                        }
                    }
                    else if (ApplyNewITCRule86B)
                    {
                        // Credit short of the amount due: all of it is used when it fits, so step
                        // 5 finds no CGST credit to send to IGST.
                        if ((_usedITC + _availITCCGST) <= _maxITCLimit)
                        {
                            form3BOffsetLiabilityPanelModel.CgstUtilizeItcCgst = Math.Round(_availITCCGST, MidpointRounding.AwayFromZero);
                            // Example: 400.5 of credit against 1,000 due writes 401 and leaves 599
                            // due, because the payable falls by the rounded figure.
                            _cgstPayableOtherThanRevCharge1 -= form3BOffsetLiabilityPanelModel.CgstUtilizeItcCgst.Value;
                            _availITCCGST = 0.0;
                        }
                        else
                        {
                            form3BOffsetLiabilityPanelModel.CgstUtilizeItcCgst = Math.Round(_maxITCLimit - _usedITC, MidpointRounding.AwayFromZero);
                            _cgstPayableOtherThanRevCharge1 -= _maxITCLimit - _usedITC;
                            _availITCCGST -= _maxITCLimit - _usedITC;
                        }
                    }
                    else
                    {
                        form3BOffsetLiabilityPanelModel.CgstUtilizeItcCgst = Math.Round(_availITCCGST, MidpointRounding.AwayFromZero);
                        _cgstPayableOtherThanRevCharge1 -= form3BOffsetLiabilityPanelModel.CgstUtilizeItcCgst.Value;
                        _availITCCGST = 0.0;
                    }
                    // Added after the branch, so it takes whatever was assigned on this row,
                    // including the capped amount.
                    _usedITC += form3BOffsetLiabilityPanelModel?.CgstUtilizeItcCgst ?? 0.0;
                }

                // Step 4: SGST credit against SGST tax, with the same three cases as CGST.
                if (_availITCSGST > 0.0 && _sgstPayableOtherThanRevCharge1 > 0.0)
                {
                    // The checks mirror step 3 and share its running total, so SGST credit may
                    // find less headroom than CGST credit did.
                    if (_availITCSGST > _sgstPayableOtherThanRevCharge1)
                    {
                        if (ApplyNewITCRule86B)
                        {
                            if ((_usedITC + _sgstPayableOtherThanRevCharge1) <= _maxITCLimit)
                            {
                                form3BOffsetLiabilityPanelModel.SgstUtilizeItcSgst = Math.Round(_sgstPayableOtherThanRevCharge1, MidpointRounding.AwayFromZero);
                                _availITCSGST -= _sgstPayableOtherThanRevCharge1;
                                // Nothing is left due, as for IGST.
                                _sgstPayableOtherThanRevCharge1 = 0.0;
                            }
                            else
                            {
                                // Example: with only 100 of headroom left, 100 is written even if
                                // more SGST is due, and the rest falls to cash.
                                form3BOffsetLiabilityPanelModel.SgstUtilizeItcSgst = Math.Round(_maxITCLimit - _usedITC, MidpointRounding.AwayFromZero);
                                _availITCSGST -= _maxITCLimit - _usedITC;
                                _sgstPayableOtherThanRevCharge1 -= _maxITCLimit - _usedITC;
                            }
                        }
                        else
                        {
                            form3BOffsetLiabilityPanelModel.SgstUtilizeItcSgst = Math.Round(_sgstPayableOtherThanRevCharge1, MidpointRounding.AwayFromZero);
                            _availITCSGST -= _sgstPayableOtherThanRevCharge1;
                            _sgstPayableOtherThanRevCharge1 = 0.0;
                        }
                    }
                    else if (_availITCSGST == _sgstPayableOtherThanRevCharge1)
                    {
                        if (ApplyNewITCRule86B)
                        {
                            // SGST credit equal to the amount due: when it fits under the cap,
                            // both clear to zero.
                            if ((_usedITC + _availITCSGST) <= _maxITCLimit)
                            {
                                form3BOffsetLiabilityPanelModel.SgstUtilizeItcSgst = Math.Round(_availITCSGST, MidpointRounding.AwayFromZero);
                                _availITCSGST = 0.0;
                                _sgstPayableOtherThanRevCharge1 = 0.0;
                            }
                            else
                            {
                                form3BOffsetLiabilityPanelModel.SgstUtilizeItcSgst = Math.Round(_maxITCLimit - _usedITC, MidpointRounding.AwayFromZero);
                                _availITCSGST -= _maxITCLimit - _usedITC;
                                _sgstPayableOtherThanRevCharge1 -= _maxITCLimit - _usedITC;
                            }
                        }
                        else
                        {
                            form3BOffsetLiabilityPanelModel.SgstUtilizeItcSgst = Math.Round(_availITCSGST, MidpointRounding.AwayFromZero);
                            _availITCSGST = 0.0;
                            _sgstPayableOtherThanRevCharge1 = 0.0;
                        }
                    }
                    else if (ApplyNewITCRule86B)
                    {
                        if ((_usedITC + _availITCSGST) <= _maxITCLimit)
                        {
                            // All SGST credit is used when it fits, so step 5 then has no SGST
                            // credit to send to IGST.
                            form3BOffsetLiabilityPanelModel.SgstUtilizeItcSgst = Math.Round(_availITCSGST, MidpointRounding.AwayFromZero);
                            _sgstPayableOtherThanRevCharge1 -= form3BOffsetLiabilityPanelModel.SgstUtilizeItcSgst.Value;
                            _availITCSGST = 0.0;
                        }
                        else
                        {
                            form3BOffsetLiabilityPanelModel.SgstUtilizeItcSgst = Math.Round(_maxITCLimit - _usedITC, MidpointRounding.AwayFromZero);
                            _sgstPayableOtherThanRevCharge1 -= _maxITCLimit - _usedITC;
                            _availITCSGST -= _maxITCLimit - _usedITC;
                        }
                    }
                    else
                    {
                        form3BOffsetLiabilityPanelModel.SgstUtilizeItcSgst = Math.Round(_availITCSGST, MidpointRounding.AwayFromZero);
                        _sgstPayableOtherThanRevCharge1 -= form3BOffsetLiabilityPanelModel.SgstUtilizeItcSgst.Value;
                        _availITCSGST = 0.0;
                    }
                    _usedITC += form3BOffsetLiabilityPanelModel?.SgstUtilizeItcSgst ?? 0.0;
                }
                // Step 5: leftover CGST and SGST credit goes to remaining IGST tax, in the order
                // the user chose. CGST credit is never set against SGST here, nor SGST against
                // CGST; no fields exist for that. If neither option is checked, none of this
                // credit reaches IGST.
                if (radITCOrderCgstFirst?.IsChecked == true)
                {
                    // CGST credit is offered to IGST first. It runs only when a positive IGST
                    // payable is left.
                    if (_igstPayableOtherThanRevCharge1 > 0.0 && _availITCCGST > 0.0)
                    {
                        // IGST still due at this point means step 1 found no IGST credit, too
                        // little, or was held back by the cap. This block and the SGST-first block
                        // are the only places where CGST or SGST credit can be set against it.
                        if (_igstPayableOtherThanRevCharge1 > _availITCCGST)
                        {
                            if (ApplyNewITCRule86B)
                            {
                                if ((_usedITC + _availITCCGST) <= _maxITCLimit)
                                {
                                    // Example: 1,500 of IGST still due and 600 of CGST credit
                                    // left: all 600 is written, and 900 of IGST stays for SGST
                                    // credit next.
                                    form3BOffsetLiabilityPanelModel.IgstUtilizeItcCgst = Math.Round(_availITCCGST, MidpointRounding.AwayFromZero);
                                    _igstPayableOtherThanRevCharge1 -= _availITCCGST;
                                    _availITCCGST = 0.0;
                                }
                                else
                                {
                                    // Capped: only the headroom is written, and the IGST payable
                                    // and the CGST credit both fall by the unrounded headroom.
                                    form3BOffsetLiabilityPanelModel.IgstUtilizeItcCgst = Math.Round(_maxITCLimit - _usedITC, MidpointRounding.AwayFromZero);
                                    _igstPayableOtherThanRevCharge1 -= _maxITCLimit - _usedITC;
                                    _availITCCGST -= _maxITCLimit - _usedITC;
                                }
                            }
                            else
                            {
                                form3BOffsetLiabilityPanelModel.IgstUtilizeItcCgst = Math.Round(_availITCCGST, MidpointRounding.AwayFromZero);
                                _igstPayableOtherThanRevCharge1 -= _availITCCGST;
                                _availITCCGST = 0.0;
                            }
                        }
                        else if (_igstPayableOtherThanRevCharge1 == _availITCCGST)
                        {
                            if (ApplyNewITCRule86B)
                            {
                                if ((_usedITC + _igstPayableOtherThanRevCharge1) <= _maxITCLimit)
                                {
                                    form3BOffsetLiabilityPanelModel.IgstUtilizeItcCgst = Math.Round(_igstPayableOtherThanRevCharge1, MidpointRounding.AwayFromZero);
                                    _igstPayableOtherThanRevCharge1 = 0.0;
                                    _availITCCGST = 0.0;
                                }
                                else
                                {
                                    form3BOffsetLiabilityPanelModel.IgstUtilizeItcCgst = Math.Round(_maxITCLimit - _usedITC, MidpointRounding.AwayFromZero);
                                    _igstPayableOtherThanRevCharge1 -= _maxITCLimit - _usedITC;
                                    _availITCCGST -= _maxITCLimit - _usedITC;
                                }
                            }
                            else
                            {
                                form3BOffsetLiabilityPanelModel.IgstUtilizeItcCgst = Math.Round(_igstPayableOtherThanRevCharge1, MidpointRounding.AwayFromZero);
                                _igstPayableOtherThanRevCharge1 = 0.0;
                                _availITCCGST = 0.0;
                            }
                        }
                        else if (ApplyNewITCRule86B)
                        {
                            if ((_usedITC + _igstPayableOtherThanRevCharge1) <= _maxITCLimit)
                            {
                                // IGST due is less than the CGST credit left: only the amount due
                                // is used. With IGST now at zero, no later step uses the rest of
                                // the CGST credit.
                                form3BOffsetLiabilityPanelModel.IgstUtilizeItcCgst = Math.Round(_igstPayableOtherThanRevCharge1, MidpointRounding.AwayFromZero);
                                _availITCCGST -= _igstPayableOtherThanRevCharge1;
                                _igstPayableOtherThanRevCharge1 = 0.0;
                            }
                            else
                            {
                                form3BOffsetLiabilityPanelModel.IgstUtilizeItcCgst = Math.Round(_maxITCLimit - _usedITC, MidpointRounding.AwayFromZero);
                                _availITCCGST -= _maxITCLimit - _usedITC;
                                _igstPayableOtherThanRevCharge1 -= _maxITCLimit - _usedITC;
                            }
                        }
                        else
                        {
                            form3BOffsetLiabilityPanelModel.IgstUtilizeItcCgst = Math.Round(_igstPayableOtherThanRevCharge1, MidpointRounding.AwayFromZero);
                            _availITCCGST -= _igstPayableOtherThanRevCharge1;
                            _igstPayableOtherThanRevCharge1 = 0.0;
                        }
                        _usedITC += form3BOffsetLiabilityPanelModel?.IgstUtilizeItcCgst ?? 0.0;
                    }
                    // SGST credit then covers any IGST still due.
                    if (_igstPayableOtherThanRevCharge1 > 0.0 && _availITCSGST > 0.0)
                    {
                        // Example: 900 of IGST still due and 1,200 of SGST credit fall to the last
                        // case, which writes 900 and leaves 300 of SGST credit unused.
                        if (_igstPayableOtherThanRevCharge1 > _availITCSGST)
                        {
                            if (ApplyNewITCRule86B)
                            {
                                if ((_usedITC + _availITCSGST) <= _maxITCLimit)
                                {
                                    form3BOffsetLiabilityPanelModel.IgstUtilizeItcSgst = Math.Round(_availITCSGST, MidpointRounding.AwayFromZero);
                                    _igstPayableOtherThanRevCharge1 -= _availITCSGST;
                                    _availITCSGST = 0.0;
                                }
                                else
                                {
                                    form3BOffsetLiabilityPanelModel.IgstUtilizeItcSgst = Math.Round(_maxITCLimit - _usedITC, MidpointRounding.AwayFromZero);
                                    _igstPayableOtherThanRevCharge1 -= _maxITCLimit - _usedITC;
                                    _availITCSGST -= _maxITCLimit - _usedITC;
                                }
                            }
                            else
                            {
                                form3BOffsetLiabilityPanelModel.IgstUtilizeItcSgst = Math.Round(_availITCSGST, MidpointRounding.AwayFromZero);
                                _igstPayableOtherThanRevCharge1 -= _availITCSGST;
                                _availITCSGST = 0.0;
                            }
                        }
                        else if (_igstPayableOtherThanRevCharge1 == _availITCSGST)
                        {
                            if (ApplyNewITCRule86B)
                            {
                                if ((_usedITC + _igstPayableOtherThanRevCharge1) <= _maxITCLimit)
                                {
                                    form3BOffsetLiabilityPanelModel.IgstUtilizeItcSgst = Math.Round(_igstPayableOtherThanRevCharge1, MidpointRounding.AwayFromZero);
                                    _igstPayableOtherThanRevCharge1 = 0.0;
                                    _availITCSGST = 0.0;
                                }
                                else
                                {
                                    form3BOffsetLiabilityPanelModel.IgstUtilizeItcSgst = Math.Round(_maxITCLimit - _usedITC, MidpointRounding.AwayFromZero);
                                    _igstPayableOtherThanRevCharge1 -= _maxITCLimit - _usedITC;
                                    _availITCSGST -= _maxITCLimit - _usedITC;
                                }
                            }
                            else
                            {
                                form3BOffsetLiabilityPanelModel.IgstUtilizeItcSgst = Math.Round(_igstPayableOtherThanRevCharge1, MidpointRounding.AwayFromZero);
                                _igstPayableOtherThanRevCharge1 = 0.0;
                                _availITCSGST = 0.0;
                            }
                        }
                        else if (ApplyNewITCRule86B)
                        {
                            if ((_usedITC + _igstPayableOtherThanRevCharge1) <= _maxITCLimit)
                            {
                                form3BOffsetLiabilityPanelModel.IgstUtilizeItcSgst = Math.Round(_igstPayableOtherThanRevCharge1, MidpointRounding.AwayFromZero);
                                _availITCSGST -= _igstPayableOtherThanRevCharge1;
                                _igstPayableOtherThanRevCharge1 = 0.0;
                            }
                            else
                            {
                                form3BOffsetLiabilityPanelModel.IgstUtilizeItcSgst = Math.Round(_maxITCLimit - _usedITC, MidpointRounding.AwayFromZero);
                                _availITCSGST -= _maxITCLimit - _usedITC;
                                _igstPayableOtherThanRevCharge1 -= _maxITCLimit - _usedITC;
                            }
                        }
                        else
                        {
                            form3BOffsetLiabilityPanelModel.IgstUtilizeItcSgst = Math.Round(_igstPayableOtherThanRevCharge1, MidpointRounding.AwayFromZero);
                            _availITCSGST -= _igstPayableOtherThanRevCharge1;
                            _igstPayableOtherThanRevCharge1 = 0.0;
                        }
                        // With CGST first, SGST credit is the last cross-head figure to join the
                        // running total, ahead only of cess in step 6.
                        _usedITC += form3BOffsetLiabilityPanelModel?.IgstUtilizeItcSgst ?? 0.0;
                    }
                }
                // SGST-first order: the same two steps with the heads swapped. This is a separate
                // if, not an else, so both blocks could run if both options were checked.
                if (radITCOrderSgstFirst?.IsChecked == true)
                {
                    // SGST credit is offered to IGST first here. The cases match the CGST-first
                    // block, with the two credit heads swapped.
                    if (_igstPayableOtherThanRevCharge1 > 0.0 && _availITCSGST > 0.0)
                    {
                        if (_igstPayableOtherThanRevCharge1 > _availITCSGST)
                        {
                            if (ApplyNewITCRule86B)
                            {
                                if ((_usedITC + _availITCSGST) <= _maxITCLimit)
                                {
                                    // Example: 1,000 of IGST due and 400 of SGST credit: all 400
                                    // is written, and 600 of IGST stays for CGST credit below.
                                    form3BOffsetLiabilityPanelModel.IgstUtilizeItcSgst = Math.Round(_availITCSGST, MidpointRounding.AwayFromZero);
                                    _igstPayableOtherThanRevCharge1 -= _availITCSGST;
                                    _availITCSGST = 0.0;
                                }
                                else
                                {
                                    form3BOffsetLiabilityPanelModel.IgstUtilizeItcSgst = Math.Round(_maxITCLimit - _usedITC, MidpointRounding.AwayFromZero);
                                    _igstPayableOtherThanRevCharge1 -= _maxITCLimit - _usedITC;
                                    _availITCSGST -= _maxITCLimit - _usedITC;
                                }
                            }
                            else
                            {
                                form3BOffsetLiabilityPanelModel.IgstUtilizeItcSgst = Math.Round(_availITCSGST, MidpointRounding.AwayFromZero);
                                _igstPayableOtherThanRevCharge1 -= _availITCSGST;
                                _availITCSGST = 0.0;
                            }
                        }
                        else if (_igstPayableOtherThanRevCharge1 == _availITCSGST)
                        {
                            if (ApplyNewITCRule86B)
                            {
                                if ((_usedITC + _igstPayableOtherThanRevCharge1) <= _maxITCLimit)
                                {
                                    form3BOffsetLiabilityPanelModel.IgstUtilizeItcSgst = Math.Round(_igstPayableOtherThanRevCharge1, MidpointRounding.AwayFromZero);
                                    _igstPayableOtherThanRevCharge1 = 0.0;
                                    _availITCSGST = 0.0;
                                }
                                else
                                {
                                    form3BOffsetLiabilityPanelModel.IgstUtilizeItcSgst = Math.Round(_maxITCLimit - _usedITC, MidpointRounding.AwayFromZero);
                                    _igstPayableOtherThanRevCharge1 -= _maxITCLimit - _usedITC;
                                    _availITCSGST -= _maxITCLimit - _usedITC;
                                }
                            }
                            else
                            {
                                form3BOffsetLiabilityPanelModel.IgstUtilizeItcSgst = Math.Round(_igstPayableOtherThanRevCharge1, MidpointRounding.AwayFromZero);
                                _igstPayableOtherThanRevCharge1 = 0.0;
                                _availITCSGST = 0.0;
                            }
                        }
                        else if (ApplyNewITCRule86B)
                        {
                            if ((_usedITC + _igstPayableOtherThanRevCharge1) <= _maxITCLimit)
                            {
                                form3BOffsetLiabilityPanelModel.IgstUtilizeItcSgst = Math.Round(_igstPayableOtherThanRevCharge1, MidpointRounding.AwayFromZero);
                                _availITCSGST -= _igstPayableOtherThanRevCharge1;
                                _igstPayableOtherThanRevCharge1 = 0.0;
                            }
                            else
                            {
                                form3BOffsetLiabilityPanelModel.IgstUtilizeItcSgst = Math.Round(_maxITCLimit - _usedITC, MidpointRounding.AwayFromZero);
                                _availITCSGST -= _maxITCLimit - _usedITC;
                                _igstPayableOtherThanRevCharge1 -= _maxITCLimit - _usedITC;
                            }
                        }
                        else
                        {
                            form3BOffsetLiabilityPanelModel.IgstUtilizeItcSgst = Math.Round(_igstPayableOtherThanRevCharge1, MidpointRounding.AwayFromZero);
                            _availITCSGST -= _igstPayableOtherThanRevCharge1;
                            _igstPayableOtherThanRevCharge1 = 0.0;
                        }
                        _usedITC += form3BOffsetLiabilityPanelModel?.IgstUtilizeItcSgst ?? 0.0;
                    }
                    // CGST credit then covers any IGST still due.
                    if (_igstPayableOtherThanRevCharge1 > 0.0 && _availITCCGST > 0.0)
                    {
                        // CGST credit covers whatever IGST the SGST credit left. Any CGST credit
                        // remaining after this is not used by a later step.
                        if (_igstPayableOtherThanRevCharge1 > _availITCCGST)
                        {
                            if (ApplyNewITCRule86B)
                            {
                                if ((_usedITC + _availITCCGST) <= _maxITCLimit)
                                {
                                    form3BOffsetLiabilityPanelModel.IgstUtilizeItcCgst = Math.Round(_availITCCGST, MidpointRounding.AwayFromZero);
                                    _igstPayableOtherThanRevCharge1 -= _availITCCGST;
                                    _availITCCGST = 0.0;
                                }
                                else
                                {
                                    form3BOffsetLiabilityPanelModel.IgstUtilizeItcCgst = Math.Round(_maxITCLimit - _usedITC, MidpointRounding.AwayFromZero);
                                    _igstPayableOtherThanRevCharge1 -= _maxITCLimit - _usedITC;
                                    _availITCCGST -= _maxITCLimit - _usedITC;
                                }
                            }
                            else
                            {
                                form3BOffsetLiabilityPanelModel.IgstUtilizeItcCgst = Math.Round(_availITCCGST, MidpointRounding.AwayFromZero);
                                _igstPayableOtherThanRevCharge1 -= _availITCCGST;
                                _availITCCGST = 0.0;
                            }
                        }
                        else if (_igstPayableOtherThanRevCharge1 == _availITCCGST)
                        {
                            if (ApplyNewITCRule86B)
                            {
                                if ((_usedITC + _igstPayableOtherThanRevCharge1) <= _maxITCLimit)
                                {
                                    form3BOffsetLiabilityPanelModel.IgstUtilizeItcCgst = Math.Round(_igstPayableOtherThanRevCharge1, MidpointRounding.AwayFromZero);
                                    _igstPayableOtherThanRevCharge1 = 0.0;
                                    _availITCCGST = 0.0;
                                }
                                else
                                {
                                    form3BOffsetLiabilityPanelModel.IgstUtilizeItcCgst = Math.Round(_maxITCLimit - _usedITC, MidpointRounding.AwayFromZero);
                                    _igstPayableOtherThanRevCharge1 -= _maxITCLimit - _usedITC;
                                    _availITCCGST -= _maxITCLimit - _usedITC;
                                }
                            }
                            else
                            {
                                form3BOffsetLiabilityPanelModel.IgstUtilizeItcCgst = Math.Round(_igstPayableOtherThanRevCharge1, MidpointRounding.AwayFromZero);
                                _igstPayableOtherThanRevCharge1 = 0.0;
                                _availITCCGST = 0.0;
                            }
                        }
                        else if (ApplyNewITCRule86B)
                        {
                            if ((_usedITC + _igstPayableOtherThanRevCharge1) <= _maxITCLimit)
                            {
                                form3BOffsetLiabilityPanelModel.IgstUtilizeItcCgst = Math.Round(_igstPayableOtherThanRevCharge1, MidpointRounding.AwayFromZero);
                                _availITCCGST -= _igstPayableOtherThanRevCharge1;
                                _igstPayableOtherThanRevCharge1 = 0.0;
                            }
                            else
                            {
                                form3BOffsetLiabilityPanelModel.IgstUtilizeItcCgst = Math.Round(_maxITCLimit - _usedITC, MidpointRounding.AwayFromZero);
                                _availITCCGST -= _maxITCLimit - _usedITC;
                                _igstPayableOtherThanRevCharge1 -= _maxITCLimit - _usedITC;
                            }
                        }
                        else
                        {
                            form3BOffsetLiabilityPanelModel.IgstUtilizeItcCgst = Math.Round(_igstPayableOtherThanRevCharge1, MidpointRounding.AwayFromZero);
                            _availITCCGST -= _igstPayableOtherThanRevCharge1;
                            _igstPayableOtherThanRevCharge1 = 0.0;
                        }
                        // The last cross-head figure joins the running total, so cess credit in
                        // step 6 sees only the headroom that remains.
                        _usedITC += form3BOffsetLiabilityPanelModel?.IgstUtilizeItcCgst ?? 0.0;
                    }
                }
                // Step 6: cess credit is set only against cess tax, and counts toward the same 99%
                // cap as the other heads.
                if (_availITCCESS > 0.0 && _cessPayableOtherThanRevCharge1 > 0.0)
                {
                    // Cess credit comes last among the credit steps, so under the cap it gets only
                    // the headroom the other heads left. Example: a cap of 9,900 with 9,850 used
                    // leaves 50 for cess.
                    if (_availITCCESS > _cessPayableOtherThanRevCharge1)
                    {
                        if (ApplyNewITCRule86B)
                        {
                            if ((_usedITC + _cessPayableOtherThanRevCharge1) <= _maxITCLimit)
                            {
                                // Example without the cap: 300 of cess credit against 120.5 due
                                // writes 121, and the credit falls to 179. Here the rounded figure
                                // is subtracted, whereas the CGST and SGST steps subtract the
                                // unrounded amount due.
                                form3BOffsetLiabilityPanelModel.CessUtilizeItcCess = Math.Round(_cessPayableOtherThanRevCharge1, MidpointRounding.AwayFromZero);
                                // The nullable subtraction is converted back to double. The field
                                // was just assigned, so it is not null at this point.
                                _availITCCESS = Convert.ToDouble(_availITCCESS - form3BOffsetLiabilityPanelModel.CessUtilizeItcCess);
                                _cessPayableOtherThanRevCharge1 = 0.0;
                            }
                            else
                            {
                                form3BOffsetLiabilityPanelModel.CessUtilizeItcCess = Math.Round(_maxITCLimit - _usedITC, MidpointRounding.AwayFromZero);
                                // The capped case lowers both the credit and the payable by the
                                // unrounded headroom.
                                _availITCCESS = Convert.ToDouble(_availITCCESS - (_maxITCLimit - _usedITC));
                                _cessPayableOtherThanRevCharge1 -= _maxITCLimit - _usedITC;
                            }
                        }
                        else
                        {
                            form3BOffsetLiabilityPanelModel.CessUtilizeItcCess = Math.Round(_cessPayableOtherThanRevCharge1, MidpointRounding.AwayFromZero);
                            _availITCCESS = Convert.ToDouble(_availITCCESS - form3BOffsetLiabilityPanelModel.CessUtilizeItcCess);
                            _cessPayableOtherThanRevCharge1 = 0.0;
                        }
                    }
                    else if (_availITCCESS == _cessPayableOtherThanRevCharge1)
                    {
                        if (ApplyNewITCRule86B)
                        {
                            if ((_usedITC + _availITCCESS) <= _maxITCLimit)
                            {
                                form3BOffsetLiabilityPanelModel.CessUtilizeItcCess = Math.Round(_availITCCESS, MidpointRounding.AwayFromZero);
                                _availITCCESS = 0.0;
                                _cessPayableOtherThanRevCharge1 = 0.0;
                            }
                            else
                            {
                                // Cess credit equals the cess due but the cap binds: both fall by
                                // the headroom, and the rest of the cess is left for cash.
                                form3BOffsetLiabilityPanelModel.CessUtilizeItcCess = Math.Round(_maxITCLimit - _usedITC, MidpointRounding.AwayFromZero);
                                _availITCCESS -= _maxITCLimit - _usedITC;
                                _cessPayableOtherThanRevCharge1 -= _maxITCLimit - _usedITC;
                            }
                        }
                        else
                        {
                            form3BOffsetLiabilityPanelModel.CessUtilizeItcCess = Math.Round(_availITCCESS, MidpointRounding.AwayFromZero);
                            _availITCCESS = 0.0;
                            _cessPayableOtherThanRevCharge1 = 0.0;
                        }
                    }
                    else if (ApplyNewITCRule86B)
                    {
                        if ((_usedITC + _availITCCESS) <= _maxITCLimit)
                        {
                            form3BOffsetLiabilityPanelModel.CessUtilizeItcCess = Math.Round(_availITCCESS, MidpointRounding.AwayFromZero);
                            _cessPayableOtherThanRevCharge1 -= form3BOffsetLiabilityPanelModel.CessUtilizeItcCess.Value;
                            _availITCCESS = 0.0;
                        }
                        else
                        {
                            form3BOffsetLiabilityPanelModel.CessUtilizeItcCess = Math.Round(_maxITCLimit - _usedITC, MidpointRounding.AwayFromZero);
                            _cessPayableOtherThanRevCharge1 -= _maxITCLimit - _usedITC;
                            _availITCCESS -= _maxITCLimit - _usedITC;
                        }
                    }
                    else
                    {
                        form3BOffsetLiabilityPanelModel.CessUtilizeItcCess = Math.Round(_availITCCESS, MidpointRounding.AwayFromZero);
                        // Example: 80.5 of cess credit against 200 due writes 81 and leaves 119
                        // due for the cess cash step.
                        _cessPayableOtherThanRevCharge1 -= form3BOffsetLiabilityPanelModel.CessUtilizeItcCess.Value;
                        _availITCCESS = 0.0;
                    }
                    // The last credit step. The running total is not read after this, so any later
                    // cash does not count toward the cap.
                    _usedITC += form3BOffsetLiabilityPanelModel?.CessUtilizeItcCess ?? 0.0;
                }

                // Step 7: remaining tax on the other row is paid from whatever tax cash the
                // reverse-charge row left. A zero or negative remaining payable is skipped.
                if (_igstPayableOtherThanRevCharge1 > 0.0 && _remIPnlty > 0.0)
                {
                    // Unlike the reverse-charge block, this tracks how much tax is left unpaid, so
                    // the shortfall is shown as still payable.
                    if (_igstPayableOtherThanRevCharge1 > _remIPnlty)
                    {
                        // Example: 1,000 of IGST still due and 600 of cash: 600 is written, the
                        // pool is emptied, and 400 stays unpaid.
                        form3BOffsetLiabilityPanelModel.IgstUtilizeCashIgst = Math.Round(_remIPnlty, MidpointRounding.AwayFromZero);
                        _igstPayableOtherThanRevCharge1 -= _remIPnlty;
                        _remIPnlty = 0.0;
                    }
                    else if (_igstPayableOtherThanRevCharge1 == _remIPnlty)
                    {
                        form3BOffsetLiabilityPanelModel.IgstUtilizeCashIgst = Math.Round(_igstPayableOtherThanRevCharge1, MidpointRounding.AwayFromZero);
                        _igstPayableOtherThanRevCharge1 = 0.0;
                        _remIPnlty = 0.0;
                    }
                    else
                    {
                        // Cash exceeds what is due, so only the tax is paid and the pool keeps the
                        // difference.
                        form3BOffsetLiabilityPanelModel.IgstUtilizeCashIgst = Math.Round(_igstPayableOtherThanRevCharge1, MidpointRounding.AwayFromZero);
                        // The pool falls by the unrounded amount due. Example: 250.4 due with
                        // 1,000 of cash writes 250 and leaves 749.6 in the pool.
                        _remIPnlty -= _igstPayableOtherThanRevCharge1;
                        _igstPayableOtherThanRevCharge1 = 0.0;
                    }
                }

                // The same cash step for CGST. Any CGST cash left is not moved to another head.
                if (_cgstPayableOtherThanRevCharge1 > 0.0 && _remCPnlty > 0.0)
                {
                    // Only CGST still due after all the credit steps reaches cash here. A head
                    // that credit has cleared is skipped.
                    if (_cgstPayableOtherThanRevCharge1 > _remCPnlty)
                    {
                        // The pool is a whole number here, since it was rounded down and has lost
                        // only rounded amounts, so the figure written is exactly what it held.
                        form3BOffsetLiabilityPanelModel.CgstUtilizeCashCgst = Math.Round(_remCPnlty, MidpointRounding.AwayFromZero);
                        _cgstPayableOtherThanRevCharge1 -= _remCPnlty;
                        _remCPnlty = 0.0;
                    }
                    else if (_cgstPayableOtherThanRevCharge1 == _remCPnlty)
                    {
                        form3BOffsetLiabilityPanelModel.CgstUtilizeCashCgst = Math.Round(_cgstPayableOtherThanRevCharge1, MidpointRounding.AwayFromZero);
                        _cgstPayableOtherThanRevCharge1 = 0.0;
                        _remCPnlty = 0.0;
                    }
                    else
                    {
                        form3BOffsetLiabilityPanelModel.CgstUtilizeCashCgst = Math.Round(_cgstPayableOtherThanRevCharge1, MidpointRounding.AwayFromZero);
                        _remCPnlty -= _cgstPayableOtherThanRevCharge1;
                        _cgstPayableOtherThanRevCharge1 = 0.0;
                    }
                }

                // The same cash step for SGST.
                if (_sgstPayableOtherThanRevCharge1 > 0.0 && _remSPnlty > 0.0)
                {
                    // The SGST pool here is what the reverse-charge row left, the same value step
                    // 2 read when judging SGST.
                    if (_sgstPayableOtherThanRevCharge1 > _remSPnlty)
                    {
                        form3BOffsetLiabilityPanelModel.SgstUtilizeCashSgst = Math.Round(_remSPnlty, MidpointRounding.AwayFromZero);
                        _sgstPayableOtherThanRevCharge1 -= _remSPnlty;
                        _remSPnlty = 0.0;
                    }
                    else if (_sgstPayableOtherThanRevCharge1 == _remSPnlty)
                    {
                        form3BOffsetLiabilityPanelModel.SgstUtilizeCashSgst = Math.Round(_sgstPayableOtherThanRevCharge1, MidpointRounding.AwayFromZero);
                        _sgstPayableOtherThanRevCharge1 = 0.0;
                        _remSPnlty = 0.0;
                    }
                    else
                    {
                        form3BOffsetLiabilityPanelModel.SgstUtilizeCashSgst = Math.Round(_sgstPayableOtherThanRevCharge1, MidpointRounding.AwayFromZero);
                        _remSPnlty -= _sgstPayableOtherThanRevCharge1;
                        _sgstPayableOtherThanRevCharge1 = 0.0;
                    }
                }

                // The same cash step for cess.
                if (_cessPayableOtherThanRevCharge1 > 0.0 && _remCsPnlty > 0.0)
                {
                    // Cess tax cash pays only cess tax, and only after cess credit in step 6.
                    if (_cessPayableOtherThanRevCharge1 > _remCsPnlty)
                    {
                        form3BOffsetLiabilityPanelModel.CessUtilizeCashCess = Math.Round(_remCsPnlty, MidpointRounding.AwayFromZero);
                        _cessPayableOtherThanRevCharge1 -= _remCsPnlty;
                        _remCsPnlty = 0.0;
                    }
                    else if (_cessPayableOtherThanRevCharge1 == _remCsPnlty)
                    {
                        form3BOffsetLiabilityPanelModel.CessUtilizeCashCess = Math.Round(_cessPayableOtherThanRevCharge1, MidpointRounding.AwayFromZero);
                        _cessPayableOtherThanRevCharge1 = 0.0;
                        _remCsPnlty = 0.0;
                    }
                    else
                    {
                        form3BOffsetLiabilityPanelModel.CessUtilizeCashCess = Math.Round(_cessPayableOtherThanRevCharge1, MidpointRounding.AwayFromZero);
                        _remCsPnlty -= _cessPayableOtherThanRevCharge1;
                        _cessPayableOtherThanRevCharge1 = 0.0;
                    }
                }

                // Interest on this row is paid from the interest cash pool left after the
                // reverse-charge row at 293. Interest is never paid from credit or from tax cash.
                if (_remIIntPltd > 0.0 && _igsIntereststPenalty > 0.0)
                {
                    // With more cash than interest, the interest is paid in full. Otherwise the
                    // whole remaining pool is used and any unpaid interest stays for
                    // GetBalancePayable to show.
                    if (_remIIntPltd > _igsIntereststPenalty)
                    {
                        // Example: 75.5 of interest due with 200 of cash writes 76 and leaves
                        // 124.5 in the pool, because the pool falls by the unrounded interest.
                        form3BOffsetLiabilityPanelModel.IgstUtilizeCashInterest = Math.Round(_igsIntereststPenalty, MidpointRounding.AwayFromZero);
                        _remIIntPltd -= _igsIntereststPenalty;
                    }
                    else if (_remIIntPltd == _igsIntereststPenalty)
                    {
                        form3BOffsetLiabilityPanelModel.IgstUtilizeCashInterest = Math.Round(_remIIntPltd, MidpointRounding.AwayFromZero);
                        _remIIntPltd = 0.0;
                    }
                    else
                    {
                        // Interest exceeds the cash left: the whole pool is written, and any
                        // interest beyond it stays unpaid.
                        form3BOffsetLiabilityPanelModel.IgstUtilizeCashInterest = Math.Round(_remIIntPltd, MidpointRounding.AwayFromZero);
                        _remIIntPltd = 0.0;
                    }
                }
                // The same interest settlement for CGST.
                if (_csgIntereststPenalty > 0.0 && _remCIntPltd > 0.0)
                {
                    if (_remCIntPltd > _csgIntereststPenalty)
                    {
                        // The CGST interest pool here holds what the reverse-charge row's CGST
                        // interest left.
                        form3BOffsetLiabilityPanelModel.CgstUtilizeCashInterest = Math.Round(_csgIntereststPenalty, MidpointRounding.AwayFromZero);
                        _remCIntPltd -= _csgIntereststPenalty;
                    }
                    else if (_remCIntPltd == _csgIntereststPenalty)
                    {
                        form3BOffsetLiabilityPanelModel.CgstUtilizeCashInterest = Math.Round(_remCIntPltd, MidpointRounding.AwayFromZero);
                        _remCIntPltd = 0.0;
                    }
                    else
                    {
                        form3BOffsetLiabilityPanelModel.CgstUtilizeCashInterest = Math.Round(_remCIntPltd, MidpointRounding.AwayFromZero);
                        _remCIntPltd = 0.0;
                    }
                }

                // The same interest settlement for SGST.
                if (_sgsIntereststPenalty > 0.0 && _remSIntPltd > 0.0)
                {
                    if (_remSIntPltd > _sgsIntereststPenalty)
                    {
                        form3BOffsetLiabilityPanelModel.SgstUtilizeCashInterest = Math.Round(_sgsIntereststPenalty, MidpointRounding.AwayFromZero);
                        _remSIntPltd -= _sgsIntereststPenalty;
                    }
                    else if (_remSIntPltd == _sgsIntereststPenalty)
                    {
                        form3BOffsetLiabilityPanelModel.SgstUtilizeCashInterest = Math.Round(_remSIntPltd, MidpointRounding.AwayFromZero);
                        _remSIntPltd = 0.0;
                    }
                    else
                    {
                        form3BOffsetLiabilityPanelModel.SgstUtilizeCashInterest = Math.Round(_remSIntPltd, MidpointRounding.AwayFromZero);
                        _remSIntPltd = 0.0;
                    }
                }

                // The same interest settlement for cess.
                if (_cessIntereststPenalty > 0.0 && _remCsIntPltd > 0.0)
                {
                    if (_remCsIntPltd > _cessIntereststPenalty)
                    {
                        form3BOffsetLiabilityPanelModel.CessUtilizeCashInterest = Math.Round(_cessIntereststPenalty, MidpointRounding.AwayFromZero);
                        _remCsIntPltd -= _cessIntereststPenalty;
                    }
                    else if (_remCsIntPltd == _cessIntereststPenalty)
                    {
                        form3BOffsetLiabilityPanelModel.CessUtilizeCashInterest = Math.Round(_remCsIntPltd, MidpointRounding.AwayFromZero);
                        _remCsIntPltd = 0.0;
                    }
                    else
                    {
                        form3BOffsetLiabilityPanelModel.CessUtilizeCashInterest = Math.Round(_remCsIntPltd, MidpointRounding.AwayFromZero);
                        _remCsIntPltd = 0.0;
                    }
                }

                // Late fee on this row is paid from the fee cash pool left after the
                // reverse-charge row at 369, with the same three cases as interest.
                if (_remIFee > 0.0 && _igstLateFee > 0.0)
                {
                    // Example: a fee of 50 due with 30 of fee cash left takes the short branch,
                    // writes 30 and empties the pool.
                    if (_remIFee > _igstLateFee)
                    {
                        form3BOffsetLiabilityPanelModel.IgstUtilizeCashFee = Math.Round(_igstLateFee, MidpointRounding.AwayFromZero);
                        _remIFee -= _igstLateFee;
                    }
                    else if (_remIFee == _igstLateFee)
                    {
                        form3BOffsetLiabilityPanelModel.IgstUtilizeCashFee = Math.Round(_remIFee, MidpointRounding.AwayFromZero);
                        _remIFee = 0.0;
                    }
                    else
                    {
                        form3BOffsetLiabilityPanelModel.IgstUtilizeCashFee = Math.Round(_remIFee, MidpointRounding.AwayFromZero);
                        _remIFee = 0.0;
                    }
                }
                // The same fee settlement for CGST.
                if (_csgLateFee > 0.0 && _remCFee > 0.0)
                {
                    if (_remCFee > _csgLateFee)
                    {
                        form3BOffsetLiabilityPanelModel.CgstUtilizeCashFee = Math.Round(_csgLateFee, MidpointRounding.AwayFromZero);
                        _remCFee -= _csgLateFee;
                    }
                    else if (_remCFee == _csgLateFee)
                    {
                        form3BOffsetLiabilityPanelModel.CgstUtilizeCashFee = Math.Round(_remCFee, MidpointRounding.AwayFromZero);
                        _remCFee = 0.0;
                    }
                    else
                    {
                        form3BOffsetLiabilityPanelModel.CgstUtilizeCashFee = Math.Round(_remCFee, MidpointRounding.AwayFromZero);
                        _remCFee = 0.0;
                    }
                }

                // The same fee settlement for SGST.
                if (_sgsLateFee > 0.0 && _remSFee > 0.0)
                {
                    if (_remSFee > _sgsLateFee)
                    {
                        form3BOffsetLiabilityPanelModel.SgstUtilizeCashFee = Math.Round(_sgsLateFee, MidpointRounding.AwayFromZero);
                        _remSFee -= _sgsLateFee;
                    }
                    else if (_remSFee == _sgsLateFee)
                    {
                        form3BOffsetLiabilityPanelModel.SgstUtilizeCashFee = Math.Round(_remSFee, MidpointRounding.AwayFromZero);
                        _remSFee = 0.0;
                    }
                    else
                    {
                        form3BOffsetLiabilityPanelModel.SgstUtilizeCashFee = Math.Round(_remSFee, MidpointRounding.AwayFromZero);
                        _remSFee = 0.0;
                    }
                }

                // The same fee settlement for cess.
                if (_cessLateFee > 0.0 && _remCsFee > 0.0)
                {
                    if (_remCsFee > _cessLateFee)
                    {
                        // This is the last cash step. The pools are locals, so any cash still in
                        // them afterwards is simply dropped and not written anywhere.
                        form3BOffsetLiabilityPanelModel.CessUtilizeCashFee = Math.Round(_cessLateFee, MidpointRounding.AwayFromZero);
                        _remCsFee -= _cessLateFee;
                    }
                    else if (_remCsFee == _cessLateFee)
                    {
                        form3BOffsetLiabilityPanelModel.CessUtilizeCashFee = Math.Round(_remCsFee, MidpointRounding.AwayFromZero);
                        _remCsFee = 0.0;
                    }
                    else
                    {
                        form3BOffsetLiabilityPanelModel.CessUtilizeCashFee = Math.Round(_remCsFee, MidpointRounding.AwayFromZero);
                        _remCsFee = 0.0;
                    }
                }
                // Recomputes balances only after every utilisation field on both rows is final.
                // Calling it earlier would show figures from a part-filled panel.
                GetBalancePayable();
            }
            catch (Exception ex)
            {
                // Logging is the only failure signal. The user sees whatever was filled before the
                // error.
                Logger.Error(ex);
            }
        }

    }
}
