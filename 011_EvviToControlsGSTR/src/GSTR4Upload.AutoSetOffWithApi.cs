/*
 * Fills the paid amounts of two tax-payable summary rows from a cash balance entry, in a single
 * button handler. It takes the first balance entry and floors its twenty amounts (four taxes times
 * five heads) into working balances. It finds the reverse-charge row and the
 * other-than-reverse-charge row by description prefix and copies their twenty liabilities into
 * locals. It then runs the same twenty steps twice, first for the reverse-charge row and then for
 * the other row, and writes a rounded amount into the matching Paid property when both sides are
 * positive. The working balances are the only state the two passes share, so the first pass must
 * run before the second. Only the Paid properties of the two rows are written.
 */
using System.Linq;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR4Upload : ApiUCBase
    {
        /// <summary>
        /// Click handler that fills the "paid" fields of the two tax-payable summary rows from the
        /// cash ledger balance. It works head by head (tax, interest, penalty, fee, other) and tax
        /// by tax (IGST, CGST, SGST, cess). Balances are spent on the reverse-charge row first, and
        /// only what is left is offered to the other row. Each balance moves only into the same tax
        /// and the same head, never across.
        /// </summary>
        private void btnAutoSetOffWithAPI_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Any exception is logged and swallowed, so a failure partway leaves the paid fields
            // set so far in place and earlier heads already filled.
            try
            {
                // Only the first balance entry is used; any further entries are ignored. With no
                // entry every balance stays 0, every guard below fails, and no paid field is
                // written.
                Core.Gstr4.ITCCashBalanceDetails objItcCashBalDetails = DataSource.ItcCashBalDetails.FirstOrDefault();
                // These are working balances. Each allocation below subtracts from them, so the
                // reverse-charge pass leaves only the remainder for the other-than-reverse-charge
                // pass.
                double itcIgst = 0, itcCgst = 0, itcSgst = 0, itcCess = 0, itcIgstInterest = 0, itcCgstInterest = 0, itcSgstInterest = 0, itcCessInterest = 0, itcIgstFee = 0, itcCgstFee = 0, itcSgstFee = 0, itcCessFees = 0, itcIgstPenalty = 0, itcCgstPenalty = 0, itcSgstPenalty = 0, itcCessPenalty = 0, itcIgstOther = 0, itcCgstOther = 0, itcSgstOther = 0, itcCessOther = 0;
                // The ?. and ?? 0 inside this block still matter for nullable balance fields: a
                // null balance is treated as 0, which makes that head skip allocation. Each
                // balance is taken in whole units, rounded down, so no paid field can exceed the
                // balance held.
                if (objItcCashBalDetails != null)
                {
                    // Floor drops only the fraction of a positive amount, so 2000.75 becomes 2000.
                    // A negative amount moves further down, so -0.5 becomes -1 and still fails the
                    // > 0 guards. Because each working balance is whole, the Round calls in the
                    // equal and short branches below return it unchanged.
                    itcIgst = System.Math.Floor(objItcCashBalDetails?.Cash_IgstTax ?? 0);
                    itcCgst = System.Math.Floor(objItcCashBalDetails?.Cash_CgstTax ?? 0);
                    itcSgst = System.Math.Floor(objItcCashBalDetails?.Cash_SgstTax ?? 0);
                    itcCess = System.Math.Floor(objItcCashBalDetails?.Cash_CessTax ?? 0);
                    // The interest balances get the same null-to-0 and Floor handling as the tax
                    // balances, so each of the twenty working balances is whole, 0 or negative
                    // before the first allocation.
                    itcIgstInterest = System.Math.Floor(objItcCashBalDetails?.Cash_IgstInterest ?? 0);
                    itcCgstInterest = System.Math.Floor(objItcCashBalDetails?.Cash_CgstInterest ?? 0);
                    itcSgstInterest = System.Math.Floor(objItcCashBalDetails?.Cash_SgstInterest ?? 0);
                    itcCessInterest = System.Math.Floor(objItcCashBalDetails?.Cash_CessInterest ?? 0);
                    // Each Cash_ field of the entry is read only here. The allocation steps below
                    // use only these locals, so a renamed balance field needs changing in this
                    // block alone.
                    itcIgstFee = System.Math.Floor(objItcCashBalDetails?.Cash_IgstFee ?? 0);
                    itcCgstFee = System.Math.Floor(objItcCashBalDetails?.Cash_CgstFee ?? 0);
                    itcSgstFee = System.Math.Floor(objItcCashBalDetails?.Cash_SgstFee ?? 0);
                    // Note the differing spelling of the fee and penalty source fields (CessFee,
                    // ...Penality); they must match the balance type as written.
                    itcCessFees = System.Math.Floor(objItcCashBalDetails?.Cash_CessFee ?? 0);
                    // The penalty balances are filled after the fee balances but spent before them
                    // below. The order of these reads has no effect, since each line writes only
                    // its own local.
                    itcIgstPenalty = System.Math.Floor(objItcCashBalDetails?.Cash_IgstPenality ?? 0);
                    itcCgstPenalty = System.Math.Floor(objItcCashBalDetails?.Cash_CgstPenality ?? 0);
                    itcSgstPenalty = System.Math.Floor(objItcCashBalDetails?.Cash_SgstPenality ?? 0);
                    itcCessPenalty = System.Math.Floor(objItcCashBalDetails?.Cash_CessPenality ?? 0);
                    // After this block the balance entry is never read again and never written.
                    // The method leaves the entry as it found it, so a second click starts from
                    // the same amounts unless other code changes them.
                    itcIgstOther = System.Math.Floor(objItcCashBalDetails?.Cash_IgstOther ?? 0);
                    itcCgstOther = System.Math.Floor(objItcCashBalDetails?.Cash_CgstOther ?? 0);
                    itcSgstOther = System.Math.Floor(objItcCashBalDetails?.Cash_SgstOther ?? 0);
                    itcCessOther = System.Math.Floor(objItcCashBalDetails?.Cash_CessOther ?? 0);
                }
                // Row lookup is case-insensitive through ToUpper and matches on prefix, so a
                // description with trailing text still matches. A null description becomes "" and
                // never matches. If no row starts with this text, objOth stays null and all its
                // liabilities stay 0.
                Core.Gstr4Return.Gstr4Summary.TaxPayableSummary objOth = TaxPayableSummary.Where(t => (t.TransactionDescription?.ToUpper() ?? "").StartsWith("OTHER THAN REVERSE CHARGE")).FirstOrDefault();
                // Liabilities of the other-than-reverse-charge row. They are read once here,
                // before any allocation, and reduced locally as they are paid.
                double oigst = 0, ocgst = 0, osgst = 0, ocess = 0, oIgstInterest = 0, oCgstInterest = 0, oSgstInterest = 0, oCessInterest = 0, oIgstFee = 0, oCgstFee = 0, oSgstFee = 0, oCessFees = 0, oIgstPenalty = 0, oCgstPenalty = 0, oSgstPenalty = 0, oCessPenalty = 0, oIgstOther = 0, oCgstOther = 0, oSgstOther = 0, oCessOther = 0;
                // Missing amounts on a found row are read as 0, and a 0 liability is never paid
                // from the balance.
                if (objOth != null)
                {
                    // Liabilities are not floored, so they can carry a fraction such as 1234.5.
                    // That fraction matters only in the branch that rounds the liability itself
                    // into a paid field.
                    oigst = objOth?.IGSTTax ?? 0;
                    ocgst = objOth?.CGSTTax ?? 0;
                    osgst = objOth?.SGSTTax ?? 0;
                    ocess = objOth?.CessTax ?? 0;
                    // These locals are copies of the row's amounts. The later subtractions change
                    // only the locals, so the row's liability properties keep their full values
                    // after the paid fields are set.
                    oIgstInterest = objOth?.IGSTIntrest ?? 0;
                    oCgstInterest = objOth?.CGSTIntrest ?? 0;
                    oSgstInterest = objOth?.SGSTIntrest ?? 0;
                    oCessInterest = objOth?.CessIntrest ?? 0;
                    // Penalty is copied before fee in this block. The copy order does not matter,
                    // because each line reads one property into its own local.
                    oIgstPenalty = objOth?.IGSTPenalty ?? 0;
                    oCgstPenalty = objOth?.CGSTPenalty ?? 0;
                    oSgstPenalty = objOth?.SGSTPenalty ?? 0;
                    oCessPenalty = objOth?.CessPenalty ?? 0;
                    oIgstFee = objOth?.IGSTFees ?? 0;
                    oCgstFee = objOth?.CGSTFees ?? 0;
                    oSgstFee = objOth?.SGSTFees ?? 0;
                    oCessFees = objOth?.CessFees ?? 0;
                    // The other heads are the last amounts copied from this row. From here on the
                    // row is touched only through its Paid properties in the second pass.
                    oIgstOther = objOth?.IGSTOther ?? 0;
                    oCgstOther = objOth?.CGSTOther ?? 0;
                    oSgstOther = objOth?.SGSTOther ?? 0;
                    oCessOther = objOth?.CessOther ?? 0;
                }
                // Same prefix rule for the reverse-charge row. "OTHER THAN REVERSE CHARGE" does
                // not start with "REVERSE CHARGE", so the two lookups cannot pick the same row. If
                // several rows share a prefix, only the first is used.
                Core.Gstr4Return.Gstr4Summary.TaxPayableSummary objFold = TaxPayableSummary.Where(t => (t.TransactionDescription?.ToUpper() ?? "").StartsWith("REVERSE CHARGE")).FirstOrDefault();
                // Liabilities of the reverse-charge row, settled first. Any balance left after a
                // head here carries into the matching head of the other row.
                double rigst = 0, rcgst = 0, rsgst = 0, rcess = 0, rIgstInterest = 0, rCgstInterest = 0, rSgstInterest = 0, rCessInterest = 0, rIgstPenalty = 0, rCgstPenalty = 0, rSgstPenalty = 0, rCessPenalty = 0, rIgstFee = 0, rCgstFee = 0, rSgstFee = 0, rCessFees = 0, rIgstOther = 0, rCgstOther = 0, rSgstOther = 0, rCessOther = 0;
                // If objFold is null, all of these stay 0, so every reverse-charge block below is
                // skipped. That is what keeps the later objFold dereferences from running on null.
                if (objFold != null)
                {
                    // The reverse-charge row is copied after the other row, but no Paid field is
                    // written until both copies are done, so the copy order affects no result.
                    rigst = objFold?.IGSTTax ?? 0;
                    rcgst = objFold?.CGSTTax ?? 0;
                    rsgst = objFold?.SGSTTax ?? 0;
                    rcess = objFold?.CessTax ?? 0;
                    rIgstInterest = objFold?.IGSTIntrest ?? 0;
                    rCgstInterest = objFold?.CGSTIntrest ?? 0;
                    rSgstInterest = objFold?.SGSTIntrest ?? 0;

                    // If this row has no cess interest amount, rCessInterest stays 0. The cess
                    // interest balance then passes untouched to the other row's cess interest
                    // step.
                    rCessInterest = objFold?.CessIntrest ?? 0;
                    rIgstPenalty = objFold?.IGSTPenalty ?? 0;
                    rCgstPenalty = objFold?.CGSTPenalty ?? 0;
                    rSgstPenalty = objFold?.SGSTPenalty ?? 0;
                    rCessPenalty = objFold?.CessPenalty ?? 0;
                    rIgstFee = objFold?.IGSTFees ?? 0;
                    rCgstFee = objFold?.CGSTFees ?? 0;

                    rSgstFee = objFold?.SGSTFees ?? 0;
                    rCessFees = objFold?.CessFees ?? 0;
                    // The reverse-charge other heads are settled last in the first pass. Their
                    // leftover balances are therefore the final carry-over into the second pass.
                    rIgstOther = objFold?.IGSTOther ?? 0;
                    rCgstOther = objFold?.CGSTOther ?? 0;
                    rSgstOther = objFold?.SGSTOther ?? 0;
                    rCessOther = objFold?.CessOther ?? 0;
                }

                // Pattern repeated for every tax and head below: allocate only when both the
                // balance and the liability are positive. A negative or zero value on either side
                // leaves the paid field untouched, not set to 0.
                if (itcIgst > 0 && rigst > 0)
                {
                    // The balance covers the liability. Paid becomes the liability rounded half
                    // away from zero, for example 1234.5 becomes 1235. The balance drops by the
                    // rounded paid amount, so 2000 minus 1235 leaves 765 for the other row.
                    if (itcIgst > rigst)
                    {
                        // The rounded paid amount can exceed the unrounded liability by up to 0.5.
                        objFold.IGSTTaxPaid = System.Math.Round(rigst, System.MidpointRounding.AwayFromZero);
                        // itcIgst is whole and larger than rigst, so rounding rigst away from zero
                        // can reach itcIgst but not pass it. For balance 1000 and liability 999.5
                        // the paid amount is 1000 and the balance drops to exactly 0.
                        itcIgst -= objFold.IGSTTaxPaid ?? 0;
                        // The liability local is read only inside this block, so zeroing it marks
                        // the head settled without affecting any later step.
                        rigst -= rigst;
                    }
                    else if (itcIgst == rigst)
                    {
                        // The balance is whole, so equality means the liability is whole too, and
                        // Round returns it as it is: 500 against 500 pays 500.
                        objFold.IGSTTaxPaid = System.Math.Round(itcIgst, System.MidpointRounding.AwayFromZero);
                        // Both locals are set to 0 directly, which leaves nothing of this tax
                        // balance for the other row's IGST step.
                        itcIgst = 0;
                        rigst = 0;
                    }
                    else
                    {
                        // In the short branch the whole balance is paid. Balance 400 against
                        // liability 650.25 writes 400, because Round on a whole number changes
                        // nothing.
                        objFold.IGSTTaxPaid = System.Math.Round(itcIgst, System.MidpointRounding.AwayFromZero);
                        // Here the paid value is subtracted from the liability. The ?? 0 only
                        // satisfies the nullable paid field, since it was just assigned.
                        rigst -= objFold.IGSTTaxPaid ?? 0;
                        // With the balance at 0, the other row's IGST step is skipped. In the
                        // example above, the unpaid 250.25 stays only in rigst and is never
                        // written to the row.
                        itcIgst = 0;
                    }
                }
                // CGST tax on the reverse-charge row, under the same three-way rule as IGST above.
                if (itcCgst > 0 && rcgst > 0)
                {
                    // The comparison is on doubles with no tolerance. A liability of 300.0000001
                    // against a balance of 300 therefore falls through to the short branch and
                    // pays 300.
                    if (itcCgst > rcgst)
                    {
                        // Rounding can also go down. Balance 5000 against liability 4999.4 pays
                        // 4999 and leaves 1 of CGST balance for the other row.
                        objFold.CGSTTaxPaid = System.Math.Round(rcgst, System.MidpointRounding.AwayFromZero);
                        itcCgst -= objFold.CGSTTaxPaid ?? 0;
                        // The local is zeroed whatever the rounding gave. In that example, the 0.4
                        // between liability and paid amount is not carried anywhere.
                        rcgst -= rcgst;
                    }
                    else if (itcCgst == rcgst)
                    {
                        objFold.CGSTTaxPaid = System.Math.Round(itcCgst, System.MidpointRounding.AwayFromZero);
                        itcCgst = 0;
                        rcgst = 0;
                    }
                    else
                    {
                        // Paid equals the balance itself here. For example, 120 against 180 writes
                        // 120, and the remaining 60 stays only in rcgst.
                        objFold.CGSTTaxPaid = System.Math.Round(itcCgst, System.MidpointRounding.AwayFromZero);
                        rcgst -= objFold.CGSTTaxPaid ?? 0;
                        itcCgst = 0;
                    }
                }
                // SGST tax on the reverse-charge row.
                if (itcSgst > 0 && rsgst > 0)
                {
                    // SGST runs on its own balance and liability, so a CGST shortfall above has no
                    // effect on whether SGST is paid here. The two taxes can end differently on
                    // the same row.
                    if (itcSgst > rsgst)
                    {
                        // For balance 2500 and liability 2499.5, the paid amount is 2500 and the
                        // SGST balance ends at 0, so the other row's SGST step gets nothing.
                        objFold.SGSTTaxPaid = System.Math.Round(rsgst, System.MidpointRounding.AwayFromZero);
                        itcSgst -= objFold.SGSTTaxPaid ?? 0;
                        rsgst -= rsgst;
                    }
                    else if (itcSgst == rsgst)
                    {
                        objFold.SGSTTaxPaid = System.Math.Round(itcSgst, System.MidpointRounding.AwayFromZero);
                        itcSgst = 0;
                        rsgst = 0;
                    }
                    else
                    {
                        // Balance 10 against liability 10.2 is neither greater nor equal, so it
                        // lands here and writes 10, leaving 0.2 in rsgst.
                        objFold.SGSTTaxPaid = System.Math.Round(itcSgst, System.MidpointRounding.AwayFromZero);
                        rsgst -= objFold.SGSTTaxPaid ?? 0;
                        itcSgst = 0;
                    }
                }
                // Cess tax on the reverse-charge row.
                if (itcCess > 0 && rcess > 0)
                {
                    // This is the last tax head of the reverse-charge row. After it, the four tax
                    // balances hold exactly what the other row's tax steps can use.
                    if (itcCess > rcess)
                    {
                        // Balance 80 against liability 79.5 pays 80 and leaves 0. Against 79.49 it
                        // pays 79 and leaves 1 for the other row's cess.
                        objFold.CessTaxPaid = System.Math.Round(rcess, System.MidpointRounding.AwayFromZero);
                        itcCess -= objFold.CessTaxPaid ?? 0;
                        rcess -= rcess;
                    }
                    else if (itcCess == rcess)
                    {
                        objFold.CessTaxPaid = System.Math.Round(itcCess, System.MidpointRounding.AwayFromZero);
                        itcCess = 0;
                        rcess = 0;
                    }
                    else
                    {
                        // A short cess balance is paid in full and then set to 0, so the other
                        // row's cess tax step below is skipped.
                        objFold.CessTaxPaid = System.Math.Round(itcCess, System.MidpointRounding.AwayFromZero);
                        rcess -= objFold.CessTaxPaid ?? 0;
                        itcCess = 0;
                    }
                }
                // Interest heads start here. Each uses only the interest balance of the same tax,
                // never the tax balance, so an unused tax balance cannot pay interest.
                if (itcIgstInterest > 0 && rIgstInterest > 0)
                {
                    // A negative interest liability fails the guard, so IGSTIntrestPaid keeps
                    // whatever value it held before this handler ran.
                    if (itcIgstInterest > rIgstInterest)
                    {
                        // Interest amounts go through the same rounding. Liability 12.5 against
                        // balance 20 pays 13 and leaves 7 of IGST interest balance.
                        objFold.IGSTIntrestPaid = System.Math.Round(rIgstInterest, System.MidpointRounding.AwayFromZero);
                        itcIgstInterest -= objFold.IGSTIntrestPaid ?? 0;
                        rIgstInterest -= rIgstInterest;
                    }
                    else if (itcIgstInterest == rIgstInterest)
                    {
                        objFold.IGSTIntrestPaid = System.Math.Round(itcIgstInterest, System.MidpointRounding.AwayFromZero);
                        itcIgstInterest = 0;
                        rIgstInterest = 0;
                    }
                    else
                    {
                        // Balance 5 against liability 12.5 pays 5. The 7.5 left stays in
                        // rIgstInterest and is not offered to any other balance.
                        objFold.IGSTIntrestPaid = System.Math.Round(itcIgstInterest, System.MidpointRounding.AwayFromZero);
                        rIgstInterest -= objFold.IGSTIntrestPaid ?? 0;
                        itcIgstInterest = 0;
                    }
                }
                // The CGST interest step reads only itcCgstInterest and rCgstInterest, so it is
                // unaffected by what the IGST interest step just did.
                if (itcCgstInterest > 0 && rCgstInterest > 0)
                {
                    if (itcCgstInterest > rCgstInterest)
                    {
                        // Paid can exceed the unrounded liability by up to 0.5. Liability 0.5
                        // against balance 1 pays 1 and leaves 0.
                        objFold.CGSTIntrestPaid = System.Math.Round(rCgstInterest, System.MidpointRounding.AwayFromZero);
                        itcCgstInterest -= objFold.CGSTIntrestPaid ?? 0;
                        rCgstInterest -= rCgstInterest;
                    }
                    else if (itcCgstInterest == rCgstInterest)
                    {
                        objFold.CGSTIntrestPaid = System.Math.Round(itcCgstInterest, System.MidpointRounding.AwayFromZero);
                        itcCgstInterest = 0;
                        rCgstInterest = 0;
                    }
                    else
                    {
                        // The short branch pays the full whole-number balance and leaves the rest
                        // of the liability in the local only.
                        objFold.CGSTIntrestPaid = System.Math.Round(itcCgstInterest, System.MidpointRounding.AwayFromZero);
                        rCgstInterest -= objFold.CGSTIntrestPaid ?? 0;
                        itcCgstInterest = 0;
                    }
                }
                // The guard needs both values strictly above 0. A liability as small as 0.01 is
                // still considered, while a balance of 0.99 was floored to 0 and never is.
                if (itcSgstInterest > 0 && rSgstInterest > 0)
                {
                    if (itcSgstInterest > rSgstInterest)
                    {
                        // A tiny liability can round to 0. Liability 0.3 against balance 1 writes
                        // 0 as paid, keeps the balance at 1 and still zeroes the liability local.
                        objFold.SGSTIntrestPaid = System.Math.Round(rSgstInterest, System.MidpointRounding.AwayFromZero);
                        itcSgstInterest -= objFold.SGSTIntrestPaid ?? 0;
                        rSgstInterest -= rSgstInterest;
                    }
                    else if (itcSgstInterest == rSgstInterest)
                    {
                        objFold.SGSTIntrestPaid = System.Math.Round(itcSgstInterest, System.MidpointRounding.AwayFromZero);
                        itcSgstInterest = 0;
                        rSgstInterest = 0;
                    }
                    else
                    {
                        objFold.SGSTIntrestPaid = System.Math.Round(itcSgstInterest, System.MidpointRounding.AwayFromZero);
                        rSgstInterest -= objFold.SGSTIntrestPaid ?? 0;
                        itcSgstInterest = 0;
                    }
                }
                // This is the last interest head of the first pass. What is left of the four
                // interest balances now goes to the other row's interest steps.
                if (itcCessInterest > 0 && rCessInterest > 0)
                {
                    if (itcCessInterest > rCessInterest)
                    {
                        // Balance 300 against cess interest 299.5 writes 300 and empties the cess
                        // interest balance before the other row is reached.
                        objFold.CessIntrestPaid = System.Math.Round(rCessInterest, System.MidpointRounding.AwayFromZero);
                        itcCessInterest -= objFold.CessIntrestPaid ?? 0;
                        rCessInterest -= rCessInterest;
                    }
                    else if (itcCessInterest == rCessInterest)
                    {
                        objFold.CessIntrestPaid = System.Math.Round(itcCessInterest, System.MidpointRounding.AwayFromZero);
                        itcCessInterest = 0;
                        rCessInterest = 0;
                    }
                    else
                    {
                        // The cess interest balance is used up here, so the other row's cess
                        // interest step below finds 0 and writes nothing.
                        objFold.CessIntrestPaid = System.Math.Round(itcCessInterest, System.MidpointRounding.AwayFromZero);
                        rCessInterest -= objFold.CessIntrestPaid ?? 0;
                        itcCessInterest = 0;
                    }
                }
                // Penalty heads on the reverse-charge row. This pass runs penalty before fee,
                // while the field reads above list fee before penalty. The order between heads
                // does not change results, because each head has its own balance.
                if (itcIgstPenalty > 0 && rIgstPenalty > 0)
                {
                    // Penalty heads follow the same guard, so a row without a penalty amount
                    // leaves the matching penalty balance whole for the other row.
                    if (itcIgstPenalty > rIgstPenalty)
                    {
                        // Liability 250.5 against balance 1000 pays 251 and leaves 749 of IGST
                        // penalty balance.
                        objFold.IGSTPenaltyPaid = System.Math.Round(rIgstPenalty, System.MidpointRounding.AwayFromZero);
                        itcIgstPenalty -= objFold.IGSTPenaltyPaid ?? 0;
                        rIgstPenalty -= rIgstPenalty;
                    }
                    else if (itcIgstPenalty == rIgstPenalty)
                    {
                        objFold.IGSTPenaltyPaid = System.Math.Round(itcIgstPenalty, System.MidpointRounding.AwayFromZero);
                        itcIgstPenalty = 0;
                        rIgstPenalty = 0;
                    }
                    else
                    {
                        // A short penalty balance is written as paid in full, and the unpaid part
                        // of the liability stays in rIgstPenalty only.
                        objFold.IGSTPenaltyPaid = System.Math.Round(itcIgstPenalty, System.MidpointRounding.AwayFromZero);
                        rIgstPenalty -= objFold.IGSTPenaltyPaid ?? 0;
                        itcIgstPenalty = 0;
                    }
                }
                // A missing reverse-charge row leaves rCgstPenalty at 0. The whole CGST penalty
                // balance then goes to the other row's CGST penalty step.
                if (itcCgstPenalty > 0 && rCgstPenalty > 0)
                {
                    if (itcCgstPenalty > rCgstPenalty)
                    {
                        // Balance 60 against liability 59.2 writes 59, since 59.2 rounds down, and
                        // leaves 1 in itcCgstPenalty.
                        objFold.CGSTPenaltyPaid = System.Math.Round(rCgstPenalty, System.MidpointRounding.AwayFromZero);
                        itcCgstPenalty -= objFold.CGSTPenaltyPaid ?? 0;
                        rCgstPenalty -= rCgstPenalty;
                    }
                    else if (itcCgstPenalty == rCgstPenalty)
                    {
                        objFold.CGSTPenaltyPaid = System.Math.Round(itcCgstPenalty, System.MidpointRounding.AwayFromZero);
                        itcCgstPenalty = 0;
                        rCgstPenalty = 0;
                    }
                    else
                    {
                        objFold.CGSTPenaltyPaid = System.Math.Round(itcCgstPenalty, System.MidpointRounding.AwayFromZero);
                        rCgstPenalty -= objFold.CGSTPenaltyPaid ?? 0;
                        itcCgstPenalty = 0;
                    }
                }
                // Each penalty step writes only its own Paid property. A failure in one head
                // leaves the heads already written as they are.
                if (itcSgstPenalty > 0 && rSgstPenalty > 0)
                {
                    if (itcSgstPenalty > rSgstPenalty)
                    {
                        // For liability 40 against balance 41, the paid amount is 40 and 1 is
                        // carried to the other row's SGST penalty.
                        objFold.SGSTPenaltyPaid = System.Math.Round(rSgstPenalty, System.MidpointRounding.AwayFromZero);
                        itcSgstPenalty -= objFold.SGSTPenaltyPaid ?? 0;
                        rSgstPenalty -= rSgstPenalty;
                    }
                    else if (itcSgstPenalty == rSgstPenalty)
                    {
                        objFold.SGSTPenaltyPaid = System.Math.Round(itcSgstPenalty, System.MidpointRounding.AwayFromZero);
                        itcSgstPenalty = 0;
                        rSgstPenalty = 0;
                    }
                    else
                    {
                        objFold.SGSTPenaltyPaid = System.Math.Round(itcSgstPenalty, System.MidpointRounding.AwayFromZero);
                        rSgstPenalty -= objFold.SGSTPenaltyPaid ?? 0;
                        itcSgstPenalty = 0;
                    }
                }
                // This is the last penalty head of the first pass. The four penalty balances are
                // not touched again until the second pass.
                if (itcCessPenalty > 0 && rCessPenalty > 0)
                {
                    if (itcCessPenalty > rCessPenalty)
                    {
                        objFold.CessPenaltyPaid = System.Math.Round(rCessPenalty, System.MidpointRounding.AwayFromZero);
                        itcCessPenalty -= objFold.CessPenaltyPaid ?? 0;
                        rCessPenalty -= rCessPenalty;
                    }
                    else if (itcCessPenalty == rCessPenalty)
                    {
                        objFold.CessPenaltyPaid = System.Math.Round(itcCessPenalty, System.MidpointRounding.AwayFromZero);
                        itcCessPenalty = 0;
                        rCessPenalty = 0;
                    }
                    else
                    {
                        // A short cess penalty balance is fully paid here and reset to 0.
                        objFold.CessPenaltyPaid = System.Math.Round(itcCessPenalty, System.MidpointRounding.AwayFromZero);
                        rCessPenalty -= objFold.CessPenaltyPaid ?? 0;
                        itcCessPenalty = 0;
                    }
                }
                // Fee heads on the reverse-charge row.
                if (itcIgstFee > 0 && rIgstFee > 0)
                {
                    // The fee steps draw on the fee balances read near the top. Their three
                    // branches match the penalty steps, so any change to the branch rules must be
                    // made in every head to keep them alike.
                    if (itcIgstFee > rIgstFee)
                    {
                        // Liability 199.5 against balance 500 writes 200 and leaves 300 of IGST
                        // fee balance for the other row.
                        objFold.IGSTFeesPaid = System.Math.Round(rIgstFee, System.MidpointRounding.AwayFromZero);
                        itcIgstFee -= objFold.IGSTFeesPaid ?? 0;
                        rIgstFee -= rIgstFee;
                    }
                    else if (itcIgstFee == rIgstFee)
                    {
                        objFold.IGSTFeesPaid = System.Math.Round(itcIgstFee, System.MidpointRounding.AwayFromZero);
                        itcIgstFee = 0;
                        rIgstFee = 0;
                    }
                    else
                    {
                        // Balance 50 against liability 75 pays 50. The 25 left stays in rIgstFee
                        // and is not written to the row.
                        objFold.IGSTFeesPaid = System.Math.Round(itcIgstFee, System.MidpointRounding.AwayFromZero);
                        rIgstFee -= objFold.IGSTFeesPaid ?? 0;
                        itcIgstFee = 0;
                    }
                }
                // The CGST fee step is independent of the IGST fee step above: a shortfall in one
                // does not reduce the balance of the other.
                if (itcCgstFee > 0 && rCgstFee > 0)
                {
                    if (itcCgstFee > rCgstFee)
                    {
                        // For liability 100 exactly and balance 150, this branch writes 100 and
                        // leaves 50.
                        objFold.CGSTFeesPaid = System.Math.Round(rCgstFee, System.MidpointRounding.AwayFromZero);
                        itcCgstFee -= objFold.CGSTFeesPaid ?? 0;
                        rCgstFee -= rCgstFee;
                    }
                    else if (itcCgstFee == rCgstFee)
                    {
                        objFold.CGSTFeesPaid = System.Math.Round(itcCgstFee, System.MidpointRounding.AwayFromZero);
                        itcCgstFee = 0;
                        rCgstFee = 0;
                    }
                    else
                    {
                        objFold.CGSTFeesPaid = System.Math.Round(itcCgstFee, System.MidpointRounding.AwayFromZero);
                        rCgstFee -= objFold.CGSTFeesPaid ?? 0;
                        itcCgstFee = 0;
                    }
                }
                // The guard uses the current working balances, which still hold the whole floored
                // amounts at this point, since no earlier step spends fee balances.
                if (itcSgstFee > 0 && rSgstFee > 0)
                {
                    if (itcSgstFee > rSgstFee)
                    {
                        objFold.SGSTFeesPaid = System.Math.Round(rSgstFee, System.MidpointRounding.AwayFromZero);
                        itcSgstFee -= objFold.SGSTFeesPaid ?? 0;
                        rSgstFee -= rSgstFee;
                    }
                    else if (itcSgstFee == rSgstFee)
                    {
                        objFold.SGSTFeesPaid = System.Math.Round(itcSgstFee, System.MidpointRounding.AwayFromZero);
                        itcSgstFee = 0;
                        rSgstFee = 0;
                    }
                    else
                    {
                        // When short, SGSTFeesPaid equals the balance and itcSgstFee becomes 0, so
                        // the other row's SGST fee is skipped.
                        objFold.SGSTFeesPaid = System.Math.Round(itcSgstFee, System.MidpointRounding.AwayFromZero);
                        rSgstFee -= objFold.SGSTFeesPaid ?? 0;
                        itcSgstFee = 0;
                    }
                }
                // The cess fee balance variable is named itcCessFees, plural, unlike the other fee
                // balances.
                if (itcCessFees > 0 && rCessFees > 0)
                {
                    // The cess fee step uses itcCessFees. Its value came from the Cash_CessFee
                    // field of the entry.
                    if (itcCessFees > rCessFees)
                    {
                        // Liability 10.5 against balance 20 writes 11 and leaves 9 for the other
                        // row's cess fee.
                        objFold.CessFeesPaid = System.Math.Round(rCessFees, System.MidpointRounding.AwayFromZero);
                        itcCessFees -= objFold.CessFeesPaid ?? 0;
                        rCessFees -= rCessFees;
                    }
                    else if (itcCessFees == rCessFees)
                    {
                        objFold.CessFeesPaid = System.Math.Round(itcCessFees, System.MidpointRounding.AwayFromZero);
                        itcCessFees = 0;
                        rCessFees = 0;
                    }
                    else
                    {
                        objFold.CessFeesPaid = System.Math.Round(itcCessFees, System.MidpointRounding.AwayFromZero);
                        rCessFees -= objFold.CessFeesPaid ?? 0;
                        itcCessFees = 0;
                    }
                }
                // "Other" heads on the reverse-charge row; this is the last reverse-charge step
                // before the other row.
                if (itcIgstOther > 0 && rIgstOther > 0)
                {
                    // The other heads use their own balances. An unused tax, interest, penalty or
                    // fee balance never pays them.
                    if (itcIgstOther > rIgstOther)
                    {
                        // Balance 900 against liability 899.5 writes 900 and leaves 0 for the
                        // other row's IGST other head.
                        objFold.IGSTOtherPaid = System.Math.Round(rIgstOther, System.MidpointRounding.AwayFromZero);
                        itcIgstOther -= objFold.IGSTOtherPaid ?? 0;
                        rIgstOther -= rIgstOther;
                    }
                    else if (itcIgstOther == rIgstOther)
                    {
                        objFold.IGSTOtherPaid = System.Math.Round(itcIgstOther, System.MidpointRounding.AwayFromZero);
                        itcIgstOther = 0;
                        rIgstOther = 0;
                    }
                    else
                    {
                        objFold.IGSTOtherPaid = System.Math.Round(itcIgstOther, System.MidpointRounding.AwayFromZero);
                        rIgstOther -= objFold.IGSTOtherPaid ?? 0;
                        itcIgstOther = 0;
                    }
                }
                // As with every head, this step is skipped when either value is 0 or negative, and
                // then CGSTOtherPaid keeps its previous value.
                if (itcCgstOther > 0 && rCgstOther > 0)
                {
                    if (itcCgstOther > rCgstOther)
                    {
                        // Liability 45.4 against balance 46 writes 45 and leaves 1 in
                        // itcCgstOther.
                        objFold.CGSTOtherPaid = System.Math.Round(rCgstOther, System.MidpointRounding.AwayFromZero);
                        itcCgstOther -= objFold.CGSTOtherPaid ?? 0;
                        rCgstOther -= rCgstOther;
                    }
                    else if (itcCgstOther == rCgstOther)
                    {
                        objFold.CGSTOtherPaid = System.Math.Round(itcCgstOther, System.MidpointRounding.AwayFromZero);
                        itcCgstOther = 0;
                        rCgstOther = 0;
                    }
                    else
                    {
                        objFold.CGSTOtherPaid = System.Math.Round(itcCgstOther, System.MidpointRounding.AwayFromZero);
                        rCgstOther -= objFold.CGSTOtherPaid ?? 0;
                        itcCgstOther = 0;
                    }
                }
                // After this step only the cess other head remains in the first pass.
                if (itcSgstOther > 0 && rSgstOther > 0)
                {
                    if (itcSgstOther > rSgstOther)
                    {
                        objFold.SGSTOtherPaid = System.Math.Round(rSgstOther, System.MidpointRounding.AwayFromZero);
                        itcSgstOther -= objFold.SGSTOtherPaid ?? 0;
                        rSgstOther -= rSgstOther;
                    }
                    else if (itcSgstOther == rSgstOther)
                    {
                        objFold.SGSTOtherPaid = System.Math.Round(itcSgstOther, System.MidpointRounding.AwayFromZero);
                        itcSgstOther = 0;
                        rSgstOther = 0;
                    }
                    else
                    {
                        objFold.SGSTOtherPaid = System.Math.Round(itcSgstOther, System.MidpointRounding.AwayFromZero);
                        rSgstOther -= objFold.SGSTOtherPaid ?? 0;
                        itcSgstOther = 0;
                    }
                }
                if (itcCessOther > 0 && rCessOther > 0)
                {
                    if (itcCessOther > rCessOther)
                    {
                        objFold.CessOtherPaid = System.Math.Round(rCessOther, System.MidpointRounding.AwayFromZero);
                        // The balance drops by the rounded paid amount, so every balance handed to
                        // the second pass is still a whole number.
                        itcCessOther -= objFold.CessOtherPaid ?? 0;
                        rCessOther -= rCessOther;
                    }
                    else if (itcCessOther == rCessOther)
                    {
                        objFold.CessOtherPaid = System.Math.Round(itcCessOther, System.MidpointRounding.AwayFromZero);
                        itcCessOther = 0;
                        rCessOther = 0;
                    }
                    else
                    {
                        objFold.CessOtherPaid = System.Math.Round(itcCessOther, System.MidpointRounding.AwayFromZero);
                        rCessOther -= objFold.CessOtherPaid ?? 0;
                        itcCessOther = 0;
                    }
                }
                // Second pass: the other-than-reverse-charge row gets only what the reverse-charge
                // pass left. Reordering these passes would change which row is paid when balances
                // are short. For example, a balance of 1000 with reverse-charge 700 and other 500
                // pays 700 and then 300.
                if (itcIgst > 0 && oigst > 0)
                {
                    // Same three-way rule. Because of the guard, objOth is non-null here, since a
                    // missing row leaves oigst at 0.
                    if (itcIgst > oigst)
                    {
                        // The balance entering this pass is still whole, because the first pass
                        // only subtracted rounded amounts or set balances to 0. Round(oigst)
                        // therefore cannot exceed itcIgst here either.
                        objOth.IGSTTaxPaid = System.Math.Round(oigst, System.MidpointRounding.AwayFromZero);
                        // Here the balance drops by the unrounded liability, not by the paid
                        // amount. For example, 1000 against 999.6 pays 1000 and leaves 0.4.
                        // Nothing reads itcIgst after this block, so the difference changes no
                        // paid field.
                        itcIgst -= oigst;
                        // oigst is not read again, so zeroing it has no further effect.
                        oigst -= oigst;
                    }
                    else if (itcIgst == oigst)
                    {
                        // Balance and liability are equal whole numbers here, so the paid amount
                        // is that number and both locals drop to 0.
                        objOth.IGSTTaxPaid = System.Math.Round(itcIgst, System.MidpointRounding.AwayFromZero);
                        itcIgst = 0;
                        oigst = 0;
                    }
                    else
                    {
                        // When short, the other row is paid the remainder. For example, a balance
                        // of 300.5 is taken as 300 and pays 300, never more than the balance held.
                        objOth.IGSTTaxPaid = System.Math.Round(itcIgst, System.MidpointRounding.AwayFromZero);
                        // The unpaid part of the other row's IGST stays in oigst only. The method
                        // writes no unpaid amount anywhere.
                        oigst -= objOth.IGSTTaxPaid ?? 0;
                        itcIgst = 0;
                    }
                }
                // CGST tax on the other row.
                if (itcCgst > 0 && ocgst > 0)
                {
                    // If both rows owe CGST and the balance covered only the reverse-charge row,
                    // this step sees a balance of 0 and is skipped, leaving CGSTTaxPaid on this
                    // row as it was.
                    if (itcCgst > ocgst)
                    {
                        objOth.CGSTTaxPaid = System.Math.Round(ocgst, System.MidpointRounding.AwayFromZero);
                        // Example: 700 left after the first pass against liability 650.5 writes
                        // 651 and leaves 49.5 in itcCgst, which nothing reads afterwards.
                        itcCgst -= ocgst;
                        ocgst -= ocgst;
                    }
                    else if (itcCgst == ocgst)
                    {
                        objOth.CGSTTaxPaid = System.Math.Round(itcCgst, System.MidpointRounding.AwayFromZero);
                        itcCgst = 0;
                        ocgst = 0;
                    }
                    else
                    {
                        // Balance 200 against liability 350 writes 200, and the 150 still owed
                        // stays in ocgst.
                        objOth.CGSTTaxPaid = System.Math.Round(itcCgst, System.MidpointRounding.AwayFromZero);
                        ocgst -= objOth.CGSTTaxPaid ?? 0;
                        itcCgst = 0;
                    }
                }
                // SGST tax on the other row.
                if (itcSgst > 0 && osgst > 0)
                {
                    // The SGST balance here is what the reverse-charge SGST step left, or the full
                    // floored balance if that step was skipped.
                    if (itcSgst > osgst)
                    {
                        // Balance 1000 against liability 999.5 writes 1000. The balance becomes
                        // 0.5, which is not read again.
                        objOth.SGSTTaxPaid = System.Math.Round(osgst, System.MidpointRounding.AwayFromZero);
                        itcSgst -= osgst;
                        osgst -= osgst;
                    }
                    else if (itcSgst == osgst)
                    {
                        objOth.SGSTTaxPaid = System.Math.Round(itcSgst, System.MidpointRounding.AwayFromZero);
                        itcSgst = 0;
                        osgst = 0;
                    }
                    else
                    {
                        objOth.SGSTTaxPaid = System.Math.Round(itcSgst, System.MidpointRounding.AwayFromZero);
                        osgst -= objOth.SGSTTaxPaid ?? 0;
                        itcSgst = 0;
                    }
                }
                // Cess tax on the other row.
                if (itcCess > 0 && ocess > 0)
                {
                    // The cess tax on this row is paid only from the cess tax balance left by the
                    // first pass.
                    if (itcCess > ocess)
                    {
                        // Liability 30.49 against balance 31 writes 30, since the fraction is
                        // below one half.
                        objOth.CessTaxPaid = System.Math.Round(ocess, System.MidpointRounding.AwayFromZero);
                        itcCess -= ocess;
                        ocess -= ocess;
                    }
                    else if (itcCess == ocess)
                    {
                        objOth.CessTaxPaid = System.Math.Round(itcCess, System.MidpointRounding.AwayFromZero);
                        itcCess = 0;
                        ocess = 0;
                    }
                    else
                    {
                        objOth.CessTaxPaid = System.Math.Round(itcCess, System.MidpointRounding.AwayFromZero);
                        ocess -= objOth.CessTaxPaid ?? 0;
                        itcCess = 0;
                    }
                }
                // Interest heads on the other row, each paid from the interest balance of its own
                // tax left after the reverse-charge pass.
                if (itcIgstInterest > 0 && oIgstInterest > 0)
                {
                    // The interest steps of this pass mirror the first pass, except that the
                    // balance drops by the unrounded liability in the greater branch.
                    if (itcIgstInterest > oIgstInterest)
                    {
                        // Liability 7.5 against balance 10 writes 8, while itcIgstInterest becomes
                        // 2.5.
                        objOth.IGSTIntrestPaid = System.Math.Round(oIgstInterest, System.MidpointRounding.AwayFromZero);
                        itcIgstInterest -= oIgstInterest;
                        oIgstInterest -= oIgstInterest;
                    }
                    else if (itcIgstInterest == oIgstInterest)
                    {
                        objOth.IGSTIntrestPaid = System.Math.Round(itcIgstInterest, System.MidpointRounding.AwayFromZero);
                        itcIgstInterest = 0;
                        oIgstInterest = 0;
                    }
                    else
                    {
                        objOth.IGSTIntrestPaid = System.Math.Round(itcIgstInterest, System.MidpointRounding.AwayFromZero);
                        oIgstInterest -= objOth.IGSTIntrestPaid ?? 0;
                        itcIgstInterest = 0;
                    }
                }
                // If the first pass used up the CGST interest balance, this guard fails and
                // CGSTIntrestPaid on this row is not written.
                if (itcCgstInterest > 0 && oCgstInterest > 0)
                {
                    if (itcCgstInterest > oCgstInterest)
                    {
                        // Liability 2.6 against balance 3 writes 3, so the paid amount here can
                        // equal the whole remaining balance.
                        objOth.CGSTIntrestPaid = System.Math.Round(oCgstInterest, System.MidpointRounding.AwayFromZero);
                        itcCgstInterest -= oCgstInterest;
                        oCgstInterest -= oCgstInterest;
                    }
                    else if (itcCgstInterest == oCgstInterest)
                    {
                        objOth.CGSTIntrestPaid = System.Math.Round(itcCgstInterest, System.MidpointRounding.AwayFromZero);
                        itcCgstInterest = 0;
                        oCgstInterest = 0;
                    }
                    else
                    {
                        objOth.CGSTIntrestPaid = System.Math.Round(itcCgstInterest, System.MidpointRounding.AwayFromZero);
                        oCgstInterest -= objOth.CGSTIntrestPaid ?? 0;
                        itcCgstInterest = 0;
                    }
                }
                // SGST interest on this row depends only on the SGST interest balance and this
                // row's SGST interest liability.
                if (itcSgstInterest > 0 && oSgstInterest > 0)
                {
                    if (itcSgstInterest > oSgstInterest)
                    {
                        objOth.SGSTIntrestPaid = System.Math.Round(oSgstInterest, System.MidpointRounding.AwayFromZero);
                        itcSgstInterest -= oSgstInterest;
                        oSgstInterest -= oSgstInterest;
                    }
                    else if (itcSgstInterest == oSgstInterest)
                    {
                        objOth.SGSTIntrestPaid = System.Math.Round(itcSgstInterest, System.MidpointRounding.AwayFromZero);
                        itcSgstInterest = 0;
                        oSgstInterest = 0;
                    }
                    else
                    {
                        objOth.SGSTIntrestPaid = System.Math.Round(itcSgstInterest, System.MidpointRounding.AwayFromZero);
                        oSgstInterest -= objOth.SGSTIntrestPaid ?? 0;
                        itcSgstInterest = 0;
                    }
                }
                // This is the last interest head of the method. Any cess interest balance left
                // after it is unused.
                if (itcCessInterest > 0 && oCessInterest > 0)
                {
                    if (itcCessInterest > oCessInterest)
                    {
                        objOth.CessIntrestPaid = System.Math.Round(oCessInterest, System.MidpointRounding.AwayFromZero);
                        itcCessInterest -= oCessInterest;
                        oCessInterest -= oCessInterest;
                    }
                    else if (itcCessInterest == oCessInterest)
                    {
                        objOth.CessIntrestPaid = System.Math.Round(itcCessInterest, System.MidpointRounding.AwayFromZero);
                        itcCessInterest = 0;
                        oCessInterest = 0;
                    }
                    else
                    {
                        objOth.CessIntrestPaid = System.Math.Round(itcCessInterest, System.MidpointRounding.AwayFromZero);
                        oCessInterest -= objOth.CessIntrestPaid ?? 0;
                        itcCessInterest = 0;
                    }
                }
                // Penalty heads on the other row.
                if (itcIgstPenalty > 0 && oIgstPenalty > 0)
                {
                    // The penalty steps run before the fee steps in this pass too. Since each head
                    // has its own balance, either order gives the same paid amounts.
                    if (itcIgstPenalty > oIgstPenalty)
                    {
                        // Liability 14.5 against balance 20 writes 15, and itcIgstPenalty becomes
                        // 5.5.
                        objOth.IGSTPenaltyPaid = System.Math.Round(oIgstPenalty, System.MidpointRounding.AwayFromZero);
                        itcIgstPenalty -= oIgstPenalty;
                        oIgstPenalty -= oIgstPenalty;
                    }
                    else if (itcIgstPenalty == oIgstPenalty)
                    {
                        objOth.IGSTPenaltyPaid = System.Math.Round(itcIgstPenalty, System.MidpointRounding.AwayFromZero);
                        itcIgstPenalty = 0;
                        oIgstPenalty = 0;
                    }
                    else
                    {
                        objOth.IGSTPenaltyPaid = System.Math.Round(itcIgstPenalty, System.MidpointRounding.AwayFromZero);
                        oIgstPenalty -= objOth.IGSTPenaltyPaid ?? 0;
                        itcIgstPenalty = 0;
                    }
                }
                // A CGST penalty liability of 0 on this row skips the step, leaving
                // CGSTPenaltyPaid unchanged.
                if (itcCgstPenalty > 0 && oCgstPenalty > 0)
                {
                    if (itcCgstPenalty > oCgstPenalty)
                    {
                        objOth.CGSTPenaltyPaid = System.Math.Round(oCgstPenalty, System.MidpointRounding.AwayFromZero);
                        itcCgstPenalty -= oCgstPenalty;
                        oCgstPenalty -= oCgstPenalty;
                    }
                    else if (itcCgstPenalty == oCgstPenalty)
                    {
                        objOth.CGSTPenaltyPaid = System.Math.Round(itcCgstPenalty, System.MidpointRounding.AwayFromZero);
                        itcCgstPenalty = 0;
                        oCgstPenalty = 0;
                    }
                    else
                    {
                        objOth.CGSTPenaltyPaid = System.Math.Round(itcCgstPenalty, System.MidpointRounding.AwayFromZero);
                        oCgstPenalty -= objOth.CGSTPenaltyPaid ?? 0;
                        itcCgstPenalty = 0;
                    }
                }
                // The SGST penalty balance here is at most the floored source amount, minus
                // anything the reverse-charge row took.
                if (itcSgstPenalty > 0 && oSgstPenalty > 0)
                {
                    if (itcSgstPenalty > oSgstPenalty)
                    {
                        objOth.SGSTPenaltyPaid = System.Math.Round(oSgstPenalty, System.MidpointRounding.AwayFromZero);
                        itcSgstPenalty -= oSgstPenalty;
                        oSgstPenalty -= oSgstPenalty;
                    }
                    else if (itcSgstPenalty == oSgstPenalty)
                    {
                        objOth.SGSTPenaltyPaid = System.Math.Round(itcSgstPenalty, System.MidpointRounding.AwayFromZero);
                        itcSgstPenalty = 0;
                        oSgstPenalty = 0;
                    }
                    else
                    {
                        objOth.SGSTPenaltyPaid = System.Math.Round(itcSgstPenalty, System.MidpointRounding.AwayFromZero);
                        oSgstPenalty -= objOth.SGSTPenaltyPaid ?? 0;
                        itcSgstPenalty = 0;
                    }
                }
                // After this step no penalty balance is read again.
                if (itcCessPenalty > 0 && oCessPenalty > 0)
                {
                    if (itcCessPenalty > oCessPenalty)
                    {
                        objOth.CessPenaltyPaid = System.Math.Round(oCessPenalty, System.MidpointRounding.AwayFromZero);
                        itcCessPenalty -= oCessPenalty;
                        oCessPenalty -= oCessPenalty;
                    }
                    else if (itcCessPenalty == oCessPenalty)
                    {
                        objOth.CessPenaltyPaid = System.Math.Round(itcCessPenalty, System.MidpointRounding.AwayFromZero);
                        itcCessPenalty = 0;
                        oCessPenalty = 0;
                    }
                    else
                    {
                        objOth.CessPenaltyPaid = System.Math.Round(itcCessPenalty, System.MidpointRounding.AwayFromZero);
                        oCessPenalty -= objOth.CessPenaltyPaid ?? 0;
                        itcCessPenalty = 0;
                    }
                }
                // Fee heads on the other row.
                if (itcIgstFee > 0 && oIgstFee > 0)
                {
                    // The fee steps on this row draw only on what the first-pass fee steps left.
                    if (itcIgstFee > oIgstFee)
                    {
                        // Liability 99.5 against balance 150 writes 100 and leaves 50.5 in
                        // itcIgstFee, which nothing reads afterwards.
                        objOth.IGSTFeesPaid = System.Math.Round(oIgstFee, System.MidpointRounding.AwayFromZero);
                        itcIgstFee -= oIgstFee;
                        oIgstFee -= oIgstFee;
                    }
                    else if (itcIgstFee == oIgstFee)
                    {
                        objOth.IGSTFeesPaid = System.Math.Round(itcIgstFee, System.MidpointRounding.AwayFromZero);
                        itcIgstFee = 0;
                        oIgstFee = 0;
                    }
                    else
                    {
                        objOth.IGSTFeesPaid = System.Math.Round(itcIgstFee, System.MidpointRounding.AwayFromZero);
                        oIgstFee -= objOth.IGSTFeesPaid ?? 0;
                        itcIgstFee = 0;
                    }
                }
                // CGST fee on this row is written only when both the remaining CGST fee balance
                // and this row's CGST fee are above 0.
                if (itcCgstFee > 0 && oCgstFee > 0)
                {
                    if (itcCgstFee > oCgstFee)
                    {
                        objOth.CGSTFeesPaid = System.Math.Round(oCgstFee, System.MidpointRounding.AwayFromZero);
                        itcCgstFee -= oCgstFee;
                        oCgstFee -= oCgstFee;
                    }
                    else if (itcCgstFee == oCgstFee)
                    {
                        objOth.CGSTFeesPaid = System.Math.Round(itcCgstFee, System.MidpointRounding.AwayFromZero);
                        itcCgstFee = 0;
                        oCgstFee = 0;
                    }
                    else
                    {
                        objOth.CGSTFeesPaid = System.Math.Round(itcCgstFee, System.MidpointRounding.AwayFromZero);
                        oCgstFee -= objOth.CGSTFeesPaid ?? 0;
                        itcCgstFee = 0;
                    }
                }
                // The SGST fee step follows the same three branches as every other step.
                if (itcSgstFee > 0 && oSgstFee > 0)
                {
                    if (itcSgstFee > oSgstFee)
                    {
                        objOth.SGSTFeesPaid = System.Math.Round(oSgstFee, System.MidpointRounding.AwayFromZero);
                        itcSgstFee -= oSgstFee;
                        oSgstFee -= oSgstFee;
                    }
                    else if (itcSgstFee == oSgstFee)
                    {
                        objOth.SGSTFeesPaid = System.Math.Round(itcSgstFee, System.MidpointRounding.AwayFromZero);
                        itcSgstFee = 0;
                        oSgstFee = 0;
                    }
                    else
                    {
                        objOth.SGSTFeesPaid = System.Math.Round(itcSgstFee, System.MidpointRounding.AwayFromZero);
                        oSgstFee -= objOth.SGSTFeesPaid ?? 0;
                        itcSgstFee = 0;
                    }
                }
                // The cess fee step uses itcCessFees, the plural-named balance, for both
                // comparison and subtraction.
                if (itcCessFees > 0 && oCessFees > 0)
                {
                    if (itcCessFees > oCessFees)
                    {
                        objOth.CessFeesPaid = System.Math.Round(oCessFees, System.MidpointRounding.AwayFromZero);
                        itcCessFees -= oCessFees;
                        oCessFees -= oCessFees;
                    }
                    else if (itcCessFees == oCessFees)
                    {
                        objOth.CessFeesPaid = System.Math.Round(itcCessFees, System.MidpointRounding.AwayFromZero);
                        itcCessFees = 0;
                        oCessFees = 0;
                    }
                    else
                    {
                        objOth.CessFeesPaid = System.Math.Round(itcCessFees, System.MidpointRounding.AwayFromZero);
                        oCessFees -= objOth.CessFeesPaid ?? 0;
                        itcCessFees = 0;
                    }
                }
                // "Other" heads on the other row. The remaining balances are discarded when the
                // method ends; nothing writes them back to the balance entry.
                if (itcIgstOther > 0 && oIgstOther > 0)
                {
                    // The other heads close the second pass. Any balance still above 0 after them
                    // is simply dropped when the method returns.
                    if (itcIgstOther > oIgstOther)
                    {
                        // Liability 20.5 against balance 25 writes 21, and itcIgstOther becomes
                        // 4.5.
                        objOth.IGSTOtherPaid = System.Math.Round(oIgstOther, System.MidpointRounding.AwayFromZero);
                        itcIgstOther -= oIgstOther;
                        oIgstOther -= oIgstOther;
                    }
                    else if (itcIgstOther == oIgstOther)
                    {
                        objOth.IGSTOtherPaid = System.Math.Round(itcIgstOther, System.MidpointRounding.AwayFromZero);
                        itcIgstOther = 0;
                        oIgstOther = 0;
                    }
                    else
                    {
                        objOth.IGSTOtherPaid = System.Math.Round(itcIgstOther, System.MidpointRounding.AwayFromZero);
                        oIgstOther -= objOth.IGSTOtherPaid ?? 0;
                        itcIgstOther = 0;
                    }
                }
                // If the reverse-charge row used the whole CGST other balance, this step is
                // skipped.
                if (itcCgstOther > 0 && oCgstOther > 0)
                {
                    if (itcCgstOther > oCgstOther)
                    {
                        objOth.CGSTOtherPaid = System.Math.Round(oCgstOther, System.MidpointRounding.AwayFromZero);
                        itcCgstOther -= oCgstOther;
                        oCgstOther -= oCgstOther;
                    }
                    else if (itcCgstOther == oCgstOther)
                    {
                        objOth.CGSTOtherPaid = System.Math.Round(itcCgstOther, System.MidpointRounding.AwayFromZero);
                        itcCgstOther = 0;
                        oCgstOther = 0;
                    }
                    else
                    {
                        objOth.CGSTOtherPaid = System.Math.Round(itcCgstOther, System.MidpointRounding.AwayFromZero);
                        oCgstOther -= objOth.CGSTOtherPaid ?? 0;
                        itcCgstOther = 0;
                    }
                }
                // The SGST other head on this row is written only from the SGST other balance.
                if (itcSgstOther > 0 && oSgstOther > 0)
                {
                    if (itcSgstOther > oSgstOther)
                    {
                        objOth.SGSTOtherPaid = System.Math.Round(oSgstOther, System.MidpointRounding.AwayFromZero);
                        itcSgstOther -= oSgstOther;
                        oSgstOther -= oSgstOther;
                    }
                    else if (itcSgstOther == oSgstOther)
                    {
                        objOth.SGSTOtherPaid = System.Math.Round(itcSgstOther, System.MidpointRounding.AwayFromZero);
                        itcSgstOther = 0;
                        oSgstOther = 0;
                    }
                    else
                    {
                        objOth.SGSTOtherPaid = System.Math.Round(itcSgstOther, System.MidpointRounding.AwayFromZero);
                        oSgstOther -= objOth.SGSTOtherPaid ?? 0;
                        itcSgstOther = 0;
                    }
                }
                // This is the last allocation in the method. After it, the try block ends and only
                // the Paid properties written so far remain as its effect.
                if (itcCessOther > 0 && oCessOther > 0)
                {
                    if (itcCessOther > oCessOther)
                    {
                        // Liability 3.5 against balance 4 writes 4, so rounding can use the last
                        // unit of the balance.
                        objOth.CessOtherPaid = System.Math.Round(oCessOther, System.MidpointRounding.AwayFromZero);
                        itcCessOther -= oCessOther;
                        oCessOther -= oCessOther;
                    }
                    else if (itcCessOther == oCessOther)
                    {
                        objOth.CessOtherPaid = System.Math.Round(itcCessOther, System.MidpointRounding.AwayFromZero);
                        itcCessOther = 0;
                        oCessOther = 0;
                    }
                    else
                    {
                        // A short cess other balance is paid in full here and then set to 0.
                        objOth.CessOtherPaid = System.Math.Round(itcCessOther, System.MidpointRounding.AwayFromZero);
                        oCessOther -= objOth.CessOtherPaid ?? 0;
                        itcCessOther = 0;
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Errors are logged only, with no message shown, so a partial fill is not reported
                // on screen.
                Logger.Error(ex);
            }
        }

    }
}
