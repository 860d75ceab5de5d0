/*
 * Settles the cash ledger balance of a GSTR7 return against two liability rows by writing Paid
 * amounts onto them, as one part of a partial control class. Twenty cash figures, one for each
 * pairing of tax head and component, are matched only against the same pairing on the rows. The
 * flow is fixed: cash goes first to the row coded 30003, and whatever is left of that same pairing
 * goes to the row coded 30002. The handler reads the DataSource and DataSourceReturn members of
 * the control, so those collections must hold rows before the click for any Paid field to change.
 */
using Syncfusion.XlsIO;
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using EvviTo.Core;
using static EvviTo.Core.GSTR7;
using static EvviTo.Core.GSTR7Return;
using Path = System.IO.Path;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR7Upload.xaml
    /// </summary>
    public partial class GSTR7Upload : ApiUCBase
    {
        /// <summary>
        /// Click handler for automatic set-off. It reads one cash balance row and two liability
        /// rows from the shared data sources. For each of four tax heads (IGST, CGST, SGST, Cess)
        /// and each of five components, it writes the amount paid onto the row objects. Nothing is
        /// saved or sent from this method; the Paid fields are only set on the in-memory rows that
        /// later code reads. Any exception is logged and swallowed, so a failure part-way leaves
        /// the Paid fields already set before the failure in place.
        /// </summary>
        private void btnAutoSetOffWithAPI_Click(object sender, RoutedEventArgs e)
        {
            // Every read of DataSource and DataSourceReturn is inside this try. If either
            // collection is null, the exception comes from the LINQ calls near the top, before any
            // Paid field is written, so nothing on the rows changes.
            try
            {
                // Cash ledger balances, one per head and component. They are zero unless a cash
                // balance row exists. The Penality spelling follows the source property names.
                var TotalCrIGST = 0.0;
                // All twenty balances are locals, so each click starts again from the ledger
                // figures. Nothing carried from an earlier click can lower or raise them.
                var TotalCrCGST = 0.0;
                var TotalCrSGST = 0.0;
                var TotalCrCess = 0.0;
                // The _INT balances hold interest cash. They are compared only with the interest
                // dues of the two rows.
                var TotalCrIGST_INT = 0.0;
                var TotalCrCGST_INT = 0.0;
                var TotalCrSGST_INT = 0.0;
                var TotalCrCess_INT = 0.0;
                // Fee balances are paired with the TAxFees dues of both rows.
                var TotalCrIGST_Fee = 0.0;
                var TotalCrCGST_Fee = 0.0;
                var TotalCrSGST_Fee = 0.0;
                var TotalCrCess_Fee = 0.0;
                // Penalty cash is matched against the Penalty dues of both rows, even though the
                // two names are spelled differently.
                var TotalCrIGST_Penality = 0.0;
                var TotalCrCGST_Penality = 0.0;
                var TotalCrSGST_Penality = 0.0;
                var TotalCrCess_Penality = 0.0;
                // Other cash covers only the Other dues, and it is the last component handled in
                // each half.
                var TotalCrIGST_Other = 0.0;
                var TotalCrCGST_Other = 0.0;
                var TotalCrSGST_Other = 0.0;
                var TotalCrCess_Other = 0.0;
                // Dues from the offset row (transaction code 30002). They stay zero when that row
                // is absent, which makes every offset block below skip.
                var TotalIGSTTax = 0.0;
                // Each offset due variable is read by only one block, in the second half of the
                // method, so its value after that block has no further effect.
                var TotalCGSTTax = 0.0;
                var TotalSGSTTax = 0.0;
                var TotalCessTax = 0.0;
                // The TAxInterest variables are filled from the row's Intrest properties further
                // down.
                var TotalIGSTTAxInterest = 0.0;
                var TotalCGSTTAxInterest = 0.0;
                var TotalSGSTTAxInterest = 0.0;
                var TotalCessTAxInterest = 0.0;
                // The offset penalty dues are filled from the row's Penalty properties and are met
                // from the Penality cash balances.
                var TotalIGSTPenalty = 0.0;
                var TotalCGSTPenalty = 0.0;
                var TotalSGSTPenalty = 0.0;
                var TotalCessPenalty = 0.0;
                // The offset fee dues are filled from the row's Fees properties.
                var TotalIGSTTAxFees = 0.0;
                var TotalCGSTTAxFees = 0.0;
                var TotalSGSTTAxFees = 0.0;
                var TotalCessTAxFees = 0.0;
                // The offset other dues are filled from the row's Other properties.
                var TotalIGSTTAxOther = 0.0;
                var TotalCGSTTAxOther = 0.0;
                var TotalSGSTTAxOther = 0.0;
                var TotalCessTAxOther = 0.0;
                // Dues from the liability row (transaction code 30003). They stay zero when that
                // row is absent, which makes every liability block below skip.
                var LIABTotalIGSTTax = 0.0;
                // The LIAB variables have the same twenty slots as the offset dues. Each is the
                // first claim on the matching cash balance.
                var LIABTotalCGSTTax = 0.0;
                var LIABTotalSGSTTax = 0.0;
                var LIABTotalCessTax = 0.0;
                // The liability interest dues are read from the Intrest properties of the 30003
                // row.
                var LIABTotalIGSTTAxInterest = 0.0;
                var LIABTotalCGSTTAxInterest = 0.0;
                var LIABTotalSGSTTAxInterest = 0.0;
                var LIABTotalCessTAxInterest = 0.0;
                // The liability penalty dues are met from the Penality cash balances.
                var LIABTotalIGSTPenalty = 0.0;
                var LIABTotalCGSTPenalty = 0.0;
                var LIABTotalSGSTPenalty = 0.0;
                var LIABTotalCessPenalty = 0.0;
                // The liability fee dues are met from the _Fee cash balances.
                var LIABTotalIGSTTAxFees = 0.0;
                var LIABTotalCGSTTAxFees = 0.0;
                var LIABTotalSGSTTAxFees = 0.0;
                var LIABTotalCessTAxFees = 0.0;
                // The liability other dues are the last claim on the liability side before cash
                // moves to the offset row.
                var LIABTotalIGSTTAxOther = 0.0;
                var LIABTotalCGSTTAxOther = 0.0;
                var LIABTotalSGSTTAxOther = 0.0;
                var LIABTotalCessTAxOther = 0.0;

                // Only the first cash balance row is used. If the collection holds more than one,
                // the others are ignored.
                var itcCashBalData = DataSource.ItcCashBalDetails.FirstOrDefault();
                // The null test and the ?. operators inside it guard the same case. When the test
                // fails, all twenty balances stay at 0.0, no block below passes its cash check,
                // and no Paid field on either row is written.
                if (itcCashBalData != null)
                {
                    // Each value defaults to 0 when the source value is null. A negative balance
                    // also causes its blocks to be skipped, because the checks require a value
                    // above zero. Each balance is taken in whole units, rounded down, so no Paid
                    // figure below can be more than the cash the ledger holds.
                    TotalCrIGST = Math.Floor(itcCashBalData?.Cash_IgstTax ?? 0);
                    // Flooring rounds toward negative infinity. So 250.9 becomes 250, and -0.5
                    // becomes -1, which the later checks for a value above zero skip in the same
                    // way as 0.
                    TotalCrCGST = Math.Floor(itcCashBalData?.Cash_CgstTax ?? 0);
                    TotalCrSGST = Math.Floor(itcCashBalData?.Cash_SgstTax ?? 0);
                    TotalCrCess = Math.Floor(itcCashBalData?.Cash_CessTax ?? 0);
                    // Interest cash is floored on its own, so fractions are dropped separately for
                    // each component and never combined.
                    TotalCrIGST_INT = Math.Floor(itcCashBalData?.Cash_IgstInterest ?? 0);
                    TotalCrCGST_INT = Math.Floor(itcCashBalData?.Cash_CgstInterest ?? 0);
                    TotalCrSGST_INT = Math.Floor(itcCashBalData?.Cash_SgstInterest ?? 0);
                    TotalCrCess_INT = Math.Floor(itcCashBalData?.Cash_CessInterest ?? 0);
                    // Fee cash is floored in the same way. A fee balance of 0.9 becomes 0, so no
                    // fee is paid for that head.
                    TotalCrIGST_Fee = Math.Floor(itcCashBalData?.Cash_IgstFee ?? 0);
                    TotalCrCGST_Fee = Math.Floor(itcCashBalData?.Cash_CgstFee ?? 0);
                    TotalCrSGST_Fee = Math.Floor(itcCashBalData?.Cash_SgstFee ?? 0);
                    TotalCrCess_Fee = Math.Floor(itcCashBalData?.Cash_CessFee ?? 0);
                    // Penalty cash is read from the Penality properties and floored to whole
                    // units.
                    TotalCrIGST_Penality = Math.Floor(itcCashBalData?.Cash_IgstPenality ?? 0);
                    TotalCrCGST_Penality = Math.Floor(itcCashBalData?.Cash_CgstPenality ?? 0);
                    TotalCrSGST_Penality = Math.Floor(itcCashBalData?.Cash_SgstPenality ?? 0);
                    TotalCrCess_Penality = Math.Floor(itcCashBalData?.Cash_CessPenality ?? 0);
                    // Other cash is floored last. The order of these reads does not matter,
                    // because each one fills its own variable.
                    TotalCrIGST_Other = Math.Floor(itcCashBalData?.Cash_IgstOther ?? 0);
                    TotalCrCGST_Other = Math.Floor(itcCashBalData?.Cash_CgstOther ?? 0);
                    TotalCrSGST_Other = Math.Floor(itcCashBalData?.Cash_SgstOther ?? 0);
                    TotalCrCess_Other = Math.Floor(itcCashBalData?.Cash_CessOther ?? 0);
                }

                // Only the first row with code 30002 is taken. Its Paid fields are written in
                // place further down.
                var off = DataSourceReturn.offsetliability.Where(t => t.TransactionCode == 30002).FirstOrDefault();

                // When this row is missing, the offset dues stay 0. The checks on those dues are
                // what stop the later writes to the null row.
                if (off != null)
                {
                    // Dues are copied as they are stored, with no flooring or rounding, unlike the
                    // cash figures. A due such as 399.6 therefore reaches the comparisons with its
                    // fraction still attached.
                    TotalIGSTPenalty = off?.IGSTPenalty ?? 0;
                    TotalCGSTPenalty = off?.CGSTPenalty ?? 0;
                    TotalSGSTPenalty = off?.SGSTPenalty ?? 0;
                    TotalCessPenalty = off?.CessPenalty ?? 0;
                    // Interest dues come from the Intrest properties of the offset row, with a
                    // missing value read as 0.
                    TotalIGSTTAxInterest = off?.IGSTIntrest ?? 0;
                    TotalCGSTTAxInterest = off?.CGSTIntrest ?? 0;
                    TotalSGSTTAxInterest = off?.SGSTIntrest ?? 0;
                    TotalCessTAxInterest = off?.CessIntrest ?? 0;
                    // Fee dues of the offset row, with null read as 0.
                    TotalIGSTTAxFees = off?.IGSTFees ?? 0;
                    TotalCGSTTAxFees = off?.CGSTFees ?? 0;
                    TotalSGSTTAxFees = off?.SGSTFees ?? 0;
                    TotalCessTAxFees = off?.CessFees ?? 0;
                    // Other dues of the offset row, with null read as 0.
                    TotalIGSTTAxOther = off?.IGSTOther ?? 0;
                    TotalCGSTTAxOther = off?.CGSTOther ?? 0;
                    TotalSGSTTAxOther = off?.SGSTOther ?? 0;
                    TotalCessTAxOther = off?.CessOther ?? 0;
                    // Tax dues are read last here but are paid first in the offset half. The order
                    // of these reads does not matter.
                    TotalIGSTTax = off?.IGSTTax ?? 0;
                    TotalCGSTTax = off?.CGSTTax ?? 0;
                    TotalSGSTTax = off?.SGSTTax ?? 0;
                    TotalCessTax = off?.CessTax ?? 0;
                }

                // Only the first row with code 30003 is taken. It is served first from cash.
                var liability = DataSourceReturn.offsetliability.Where(t => t.TransactionCode == 30003).FirstOrDefault();

                // When this row is missing, every liability block is skipped and all cash flows to
                // the offset row.
                if (liability != null)
                {
                    // Liability dues also keep their fractions. For example, a due of 600.4
                    // against floored cash of 600 counts as a shortfall, so 600 is paid and 0.4
                    // stays owed, even though rounding the due alone would also give 600.
                    LIABTotalIGSTPenalty = liability?.IGSTPenalty ?? 0;
                    LIABTotalCGSTPenalty = liability?.CGSTPenalty ?? 0;
                    LIABTotalSGSTPenalty = liability?.SGSTPenalty ?? 0;
                    LIABTotalCessPenalty = liability?.CessPenalty ?? 0;
                    // Liability interest dues come from the Intrest properties of the 30003 row.
                    LIABTotalIGSTTAxInterest = liability?.IGSTIntrest ?? 0;
                    LIABTotalCGSTTAxInterest = liability?.CGSTIntrest ?? 0;
                    LIABTotalSGSTTAxInterest = liability?.SGSTIntrest ?? 0;
                    LIABTotalCessTAxInterest = liability?.CessIntrest ?? 0;
                    // Liability fee dues, with null read as 0.
                    LIABTotalIGSTTAxFees = liability?.IGSTFees ?? 0;
                    LIABTotalCGSTTAxFees = liability?.CGSTFees ?? 0;
                    LIABTotalSGSTTAxFees = liability?.SGSTFees ?? 0;
                    LIABTotalCessTAxFees = liability?.CessFees ?? 0;
                    // Liability other dues, with null read as 0.
                    LIABTotalIGSTTAxOther = liability?.IGSTOther ?? 0;
                    LIABTotalCGSTTAxOther = liability?.CGSTOther ?? 0;
                    LIABTotalSGSTTAxOther = liability?.SGSTOther ?? 0;
                    LIABTotalCessTAxOther = liability?.CessOther ?? 0;
                    // Liability tax dues are read last but are the first to be paid below.
                    LIABTotalIGSTTax = liability?.IGSTTax ?? 0;
                    LIABTotalCGSTTax = liability?.CGSTTax ?? 0;
                    LIABTotalSGSTTax = liability?.SGSTTax ?? 0;
                    LIABTotalCessTax = liability?.CessTax ?? 0;
                }

                // The liability row (code 30003) is settled for every head and component before
                // the offset row (code 30002) gets anything. Swapping the two halves would change
                // who is paid when cash is short. Each block also checks that both the cash
                // balance and the due are above zero. That check is what keeps a missing liability
                // row from being dereferenced: when the row is null its dues stay 0 and the block
                // is skipped.
                if (TotalCrIGST > 0 && LIABTotalIGSTTax > 0)
                {
                    // Each block has three cases. In the first, cash covers the due with some left
                    // over, and the rounded due is paid. In the second, cash and due are exactly
                    // equal, which is a double equality check, so values that differ only by float
                    // noise fall into one of the other cases. In the third, cash is short and all
                    // of the cash is paid.
                    if (TotalCrIGST > LIABTotalIGSTTax)
                    {
                        // Rounding is half away from zero, to whole units. For example, 600.5
                        // becomes 601 and 600.4 becomes 600.
                        liability.IGSTTaxPaid = Math.Round(LIABTotalIGSTTax, MidpointRounding.AwayFromZero);
                        // Cash is reduced by the rounded amount paid. Example: cash 1000 and due
                        // 600.6 give paid = 601, and 399 is carried on to the offset row for the
                        // same head.
                        TotalCrIGST = TotalCrIGST - (double)liability.IGSTTaxPaid;
                        // After a full payment, this variable holds the rounding difference (paid
                        // minus due), not an outstanding amount. With the figures above it is 601
                        // - 600.6 = 0.4. It is not read again after this point.
                        LIABTotalIGSTTax = (double)(liability.IGSTTaxPaid - LIABTotalIGSTTax);
                    }
                    else if (TotalCrIGST == LIABTotalIGSTTax)
                    {
                        // Cash equals the due, so both are cleared. The paid figure is the common
                        // value.
                        liability.IGSTTaxPaid = Math.Round(TotalCrIGST, MidpointRounding.AwayFromZero);
                        // Clearing cash here means the offset block for IGST tax is skipped,
                        // because that block needs cash above zero.
                        TotalCrIGST = 0;
                        LIABTotalIGSTTax = 0;
                    }
                    else
                    {
                        // Cash is short, so all of it is paid and the rest of the due remains.
                        // Example: cash 250 (a ledger balance of 250.5) against due 400 gives paid
                        // 250 and remaining 400 - 250 = 150. Cash then goes to 0, so nothing of
                        // this head and component reaches the offset row.
                        liability.IGSTTaxPaid = Math.Round(TotalCrIGST, MidpointRounding.AwayFromZero);
                        // The remainder is due minus paid.
                        LIABTotalIGSTTax = (double)(LIABTotalIGSTTax - liability.IGSTTaxPaid);
                        // Cash is zeroed only after the paid amount has been taken from it on the
                        // line above. Zeroing it earlier would record a payment of 0.
                        TotalCrIGST = 0;
                    }
                }
                // Same three-case set-off as IGST tax, using the CGST tax cash and due.
                if (TotalCrCGST > 0 && LIABTotalCGSTTax > 0)
                {
                    // Cash is a whole number here, so this test holds only when the due is
                    // strictly below it. For example, a due of 300.2 against cash 300 falls
                    // through to the shortfall case.
                    if (TotalCrCGST > LIABTotalCGSTTax)
                    {
                        // The rounded due cannot exceed cash, because the due lies below a whole
                        // number and so rounds to at most that number. For example, due 299.5 and
                        // cash 300 give paid 300 and cash 0.
                        liability.CGSTTaxPaid = Math.Round(LIABTotalCGSTTax, MidpointRounding.AwayFromZero);
                        // The subtraction uses the rounded paid figure, so the CGST cash passed on
                        // to the offset half stays a whole number.
                        TotalCrCGST = TotalCrCGST - (double)liability.CGSTTaxPaid;
                        LIABTotalCGSTTax = (double)(liability.CGSTTaxPaid - LIABTotalCGSTTax);
                    }
                    else if (TotalCrCGST == LIABTotalCGSTTax)
                    {
                        // Equality can only occur when the due is itself a whole number, because
                        // the floored cash always is one. Rounding then changes nothing.
                        liability.CGSTTaxPaid = Math.Round(TotalCrCGST, MidpointRounding.AwayFromZero);
                        TotalCrCGST = 0;
                        LIABTotalCGSTTax = 0;
                    }
                    else
                    {
                        // For example, cash 120 against a due of 175.3 gives paid 120, and 55.3 is
                        // left in the due variable, which no later line reads.
                        liability.CGSTTaxPaid = Math.Round(TotalCrCGST, MidpointRounding.AwayFromZero);
                        LIABTotalCGSTTax = (double)(LIABTotalCGSTTax - liability.CGSTTaxPaid);
                        TotalCrCGST = 0;
                    }
                }
                // SGST tax uses the same three cases, drawing on SGST cash and the SGST due of the
                // 30003 row only.
                if (TotalCrSGST > 0 && LIABTotalSGSTTax > 0)
                {
                    // For example, cash 500 against a due of 499.5 takes this branch. The paid
                    // amount is 500 and cash drops to 0.
                    if (TotalCrSGST > LIABTotalSGSTTax)
                    {
                        liability.SGSTTaxPaid = Math.Round(LIABTotalSGSTTax, MidpointRounding.AwayFromZero);
                        TotalCrSGST = TotalCrSGST - (double)liability.SGSTTaxPaid;
                        LIABTotalSGSTTax = (double)(liability.SGSTTaxPaid - LIABTotalSGSTTax);
                    }
                    else if (TotalCrSGST == LIABTotalSGSTTax)
                    {
                        // A paid amount written here equals the whole SGST cash balance, so
                        // nothing of SGST tax is left for the offset row.
                        liability.SGSTTaxPaid = Math.Round(TotalCrSGST, MidpointRounding.AwayFromZero);
                        TotalCrSGST = 0;
                        LIABTotalSGSTTax = 0;
                    }
                    else
                    {
                        liability.SGSTTaxPaid = Math.Round(TotalCrSGST, MidpointRounding.AwayFromZero);
                        LIABTotalSGSTTax = (double)(LIABTotalSGSTTax - liability.SGSTTaxPaid);
                        TotalCrSGST = 0;
                    }
                }
                // Cess tax is the last head of the tax component on the liability row.
                if (TotalCrCess > 0 && LIABTotalCessTax > 0)
                {
                    if (TotalCrCess > LIABTotalCessTax)
                    {
                        // For example, a Cess due of 10.5 against cash 11 gives paid 11, leaving
                        // cash 0.
                        liability.CessTaxPaid = Math.Round(LIABTotalCessTax, MidpointRounding.AwayFromZero);
                        TotalCrCess = TotalCrCess - (double)liability.CessTaxPaid;
                        LIABTotalCessTax = (double)(liability.CessTaxPaid - LIABTotalCessTax);
                    }
                    else if (TotalCrCess == LIABTotalCessTax)
                    {
                        // Cash and due are both cleared, so the offset Cess tax block sees no
                        // cash.
                        liability.CessTaxPaid = Math.Round(TotalCrCess, MidpointRounding.AwayFromZero);
                        TotalCrCess = 0;
                        LIABTotalCessTax = 0;
                    }
                    else
                    {
                        // With cash short, the full balance is paid. For example, cash 8 against a
                        // due of 12 gives paid 8 and 4 still owed.
                        liability.CessTaxPaid = Math.Round(TotalCrCess, MidpointRounding.AwayFromZero);
                        LIABTotalCessTax = (double)(LIABTotalCessTax - liability.CessTaxPaid);
                        TotalCrCess = 0;
                    }
                }
                // Interest blocks draw only on the interest cash balance of the same head. Cash is
                // never moved across heads or components.
                if (TotalCrIGST_INT > 0 && LIABTotalIGSTTAxInterest > 0)
                {
                    // Interest uses the same branch order. A due of 45.5 against interest cash 46
                    // falls in this first branch and is paid as 46.
                    if (TotalCrIGST_INT > LIABTotalIGSTTAxInterest)
                    {
                        // The rounded interest due is recorded as paid, and the same rounded
                        // figure is taken from cash on the next line.
                        liability.IGSTIntrestPaid = Math.Round(LIABTotalIGSTTAxInterest, MidpointRounding.AwayFromZero);
                        TotalCrIGST_INT = TotalCrIGST_INT - (double)liability.IGSTIntrestPaid;
                        LIABTotalIGSTTAxInterest = (double)(liability.IGSTIntrestPaid - LIABTotalIGSTTAxInterest);
                    }
                    else if (TotalCrIGST_INT == LIABTotalIGSTTAxInterest)
                    {
                        // This branch is reached only when the interest due is a whole number that
                        // matches the floored cash.
                        liability.IGSTIntrestPaid = Math.Round(TotalCrIGST_INT, MidpointRounding.AwayFromZero);
                        TotalCrIGST_INT = 0;
                        LIABTotalIGSTTAxInterest = 0;
                    }
                    else
                    {
                        // All interest cash is recorded as paid, because the due is larger than
                        // the cash.
                        liability.IGSTIntrestPaid = Math.Round(TotalCrIGST_INT, MidpointRounding.AwayFromZero);
                        LIABTotalIGSTTAxInterest = (double)(LIABTotalIGSTTAxInterest - liability.IGSTIntrestPaid);
                        TotalCrIGST_INT = 0;
                    }
                }
                // CGST interest, drawing only on CGST interest cash.
                if (TotalCrCGST_INT > 0 && LIABTotalCGSTTAxInterest > 0)
                {
                    if (TotalCrCGST_INT > LIABTotalCGSTTAxInterest)
                    {
                        // For example, cash 70 against a due of 69.2 gives paid 69, leaving 1 for
                        // the offset row's CGST interest.
                        liability.CGSTIntrestPaid = Math.Round(LIABTotalCGSTTAxInterest, MidpointRounding.AwayFromZero);
                        TotalCrCGST_INT = TotalCrCGST_INT - (double)liability.CGSTIntrestPaid;
                        LIABTotalCGSTTAxInterest = (double)(liability.CGSTIntrestPaid - LIABTotalCGSTTAxInterest);
                    }
                    else if (TotalCrCGST_INT == LIABTotalCGSTTAxInterest)
                    {
                        liability.CGSTIntrestPaid = Math.Round(TotalCrCGST_INT, MidpointRounding.AwayFromZero);
                        TotalCrCGST_INT = 0;
                        LIABTotalCGSTTAxInterest = 0;
                    }
                    else
                    {
                        liability.CGSTIntrestPaid = Math.Round(TotalCrCGST_INT, MidpointRounding.AwayFromZero);
                        // The remaining due is kept in a local only. The liability row stores only
                        // what was paid, not what is still owed.
                        LIABTotalCGSTTAxInterest = (double)(LIABTotalCGSTTAxInterest - liability.CGSTIntrestPaid);
                        TotalCrCGST_INT = 0;
                    }
                }
                // SGST interest, drawing only on SGST interest cash.
                if (TotalCrSGST_INT > 0 && LIABTotalSGSTTAxInterest > 0)
                {
                    if (TotalCrSGST_INT > LIABTotalSGSTTAxInterest)
                    {
                        liability.SGSTIntrestPaid = Math.Round(LIABTotalSGSTTAxInterest, MidpointRounding.AwayFromZero);
                        TotalCrSGST_INT = TotalCrSGST_INT - (double)liability.SGSTIntrestPaid;
                        // After this, the variable holds paid minus due, for example 0.3 for a due
                        // of 69.7 paid as 70.
                        LIABTotalSGSTTAxInterest = (double)(liability.SGSTIntrestPaid - LIABTotalSGSTTAxInterest);
                    }
                    else if (TotalCrSGST_INT == LIABTotalSGSTTAxInterest)
                    {
                        liability.SGSTIntrestPaid = Math.Round(TotalCrSGST_INT, MidpointRounding.AwayFromZero);
                        TotalCrSGST_INT = 0;
                        LIABTotalSGSTTAxInterest = 0;
                    }
                    else
                    {
                        liability.SGSTIntrestPaid = Math.Round(TotalCrSGST_INT, MidpointRounding.AwayFromZero);
                        LIABTotalSGSTTAxInterest = (double)(LIABTotalSGSTTAxInterest - liability.SGSTIntrestPaid);
                        TotalCrSGST_INT = 0;
                    }
                }
                // Cess interest, drawing only on Cess interest cash.
                if (TotalCrCess_INT > 0 && LIABTotalCessTAxInterest > 0)
                {
                    if (TotalCrCess_INT > LIABTotalCessTAxInterest)
                    {
                        liability.CessIntrestPaid = Math.Round(LIABTotalCessTAxInterest, MidpointRounding.AwayFromZero);
                        TotalCrCess_INT = TotalCrCess_INT - (double)liability.CessIntrestPaid;
                        LIABTotalCessTAxInterest = (double)(liability.CessIntrestPaid - LIABTotalCessTAxInterest);
                    }
                    else if (TotalCrCess_INT == LIABTotalCessTAxInterest)
                    {
                        // Equal cash and due use up all Cess interest cash, so the offset Cess
                        // interest block is skipped.
                        liability.CessIntrestPaid = Math.Round(TotalCrCess_INT, MidpointRounding.AwayFromZero);
                        TotalCrCess_INT = 0;
                        LIABTotalCessTAxInterest = 0;
                    }
                    else
                    {
                        liability.CessIntrestPaid = Math.Round(TotalCrCess_INT, MidpointRounding.AwayFromZero);
                        LIABTotalCessTAxInterest = (double)(LIABTotalCessTAxInterest - liability.CessIntrestPaid);
                        TotalCrCess_INT = 0;
                    }
                }
                // Penalty blocks draw on the penalty cash of the same head. In this half, penalty
                // runs before fee, while the source row lists penalty first and interest second.
                // The order does not affect the results, because each component uses its own
                // balance.
                if (TotalCrIGST_Penality > 0 && LIABTotalIGSTPenalty > 0)
                {
                    // IGST penalty on the liability row, drawing on IGST penalty cash.
                    if (TotalCrIGST_Penality > LIABTotalIGSTPenalty)
                    {
                        liability.IGSTPenaltyPaid = Math.Round(LIABTotalIGSTPenalty, MidpointRounding.AwayFromZero);
                        TotalCrIGST_Penality = TotalCrIGST_Penality - (double)liability.IGSTPenaltyPaid;
                        LIABTotalIGSTPenalty = (double)(liability.IGSTPenaltyPaid - LIABTotalIGSTPenalty);
                    }
                    else if (TotalCrIGST_Penality == LIABTotalIGSTPenalty)
                    {
                        // Both values are cleared when they match, so no IGST penalty cash reaches
                        // the offset row.
                        liability.IGSTPenaltyPaid = Math.Round(TotalCrIGST_Penality, MidpointRounding.AwayFromZero);
                        TotalCrIGST_Penality = 0;
                        LIABTotalIGSTPenalty = 0;
                    }
                    else
                    {
                        // A shortfall pays out the whole penalty balance. For example, cash 30
                        // against a due of 45 gives paid 30.
                        liability.IGSTPenaltyPaid = Math.Round(TotalCrIGST_Penality, MidpointRounding.AwayFromZero);
                        LIABTotalIGSTPenalty = (double)(LIABTotalIGSTPenalty - liability.IGSTPenaltyPaid);
                        TotalCrIGST_Penality = 0;
                    }
                }
                // CGST penalty, drawing only on CGST penalty cash.
                if (TotalCrCGST_Penality > 0 && LIABTotalCGSTPenalty > 0)
                {
                    if (TotalCrCGST_Penality > LIABTotalCGSTPenalty)
                    {
                        liability.CGSTPenaltyPaid = Math.Round(LIABTotalCGSTPenalty, MidpointRounding.AwayFromZero);
                        TotalCrCGST_Penality = TotalCrCGST_Penality - (double)liability.CGSTPenaltyPaid;
                        LIABTotalCGSTPenalty = (double)(liability.CGSTPenaltyPaid - LIABTotalCGSTPenalty);
                    }
                    else if (TotalCrCGST_Penality == LIABTotalCGSTPenalty)
                    {
                        // An exact match leaves no CGST penalty cash for the offset row.
                        liability.CGSTPenaltyPaid = Math.Round(TotalCrCGST_Penality, MidpointRounding.AwayFromZero);
                        TotalCrCGST_Penality = 0;
                        LIABTotalCGSTPenalty = 0;
                    }
                    else
                    {
                        liability.CGSTPenaltyPaid = Math.Round(TotalCrCGST_Penality, MidpointRounding.AwayFromZero);
                        LIABTotalCGSTPenalty = (double)(LIABTotalCGSTPenalty - liability.CGSTPenaltyPaid);
                        TotalCrCGST_Penality = 0;
                    }
                }
                // SGST penalty, drawing only on SGST penalty cash.
                if (TotalCrSGST_Penality > 0 && LIABTotalSGSTPenalty > 0)
                {
                    if (TotalCrSGST_Penality > LIABTotalSGSTPenalty)
                    {
                        liability.SGSTPenaltyPaid = Math.Round(LIABTotalSGSTPenalty, MidpointRounding.AwayFromZero);
                        TotalCrSGST_Penality = TotalCrSGST_Penality - (double)liability.SGSTPenaltyPaid;
                        // This holds paid minus due, which can be negative when rounding goes
                        // down. For example, a due of 20.3 paid as 20 leaves -0.3.
                        LIABTotalSGSTPenalty = (double)(liability.SGSTPenaltyPaid - LIABTotalSGSTPenalty);
                    }
                    else if (TotalCrSGST_Penality == LIABTotalSGSTPenalty)
                    {
                        liability.SGSTPenaltyPaid = Math.Round(TotalCrSGST_Penality, MidpointRounding.AwayFromZero);
                        TotalCrSGST_Penality = 0;
                        LIABTotalSGSTPenalty = 0;
                    }
                    else
                    {
                        liability.SGSTPenaltyPaid = Math.Round(TotalCrSGST_Penality, MidpointRounding.AwayFromZero);
                        LIABTotalSGSTPenalty = (double)(LIABTotalSGSTPenalty - liability.SGSTPenaltyPaid);
                        TotalCrSGST_Penality = 0;
                    }
                }
                // Cess penalty, drawing only on Cess penalty cash.
                if (TotalCrCess_Penality > 0 && LIABTotalCessPenalty > 0)
                {
                    if (TotalCrCess_Penality > LIABTotalCessPenalty)
                    {
                        liability.CessPenaltyPaid = Math.Round(LIABTotalCessPenalty, MidpointRounding.AwayFromZero);
                        TotalCrCess_Penality = TotalCrCess_Penality - (double)liability.CessPenaltyPaid;
                        LIABTotalCessPenalty = (double)(liability.CessPenaltyPaid - LIABTotalCessPenalty);
                    }
                    else if (TotalCrCess_Penality == LIABTotalCessPenalty)
                    {
                        liability.CessPenaltyPaid = Math.Round(TotalCrCess_Penality, MidpointRounding.AwayFromZero);
                        TotalCrCess_Penality = 0;
                        LIABTotalCessPenalty = 0;
                    }
                    else
                    {
                        // All Cess penalty cash is recorded as paid, because the due is larger.
                        liability.CessPenaltyPaid = Math.Round(TotalCrCess_Penality, MidpointRounding.AwayFromZero);
                        LIABTotalCessPenalty = (double)(LIABTotalCessPenalty - liability.CessPenaltyPaid);
                        TotalCrCess_Penality = 0;
                    }
                }
                // Fee blocks draw on the fee cash of the same head.
                if (TotalCrIGST_Fee > 0 && LIABTotalIGSTTAxFees > 0)
                {
                    // IGST fee on the liability row, drawing on IGST fee cash.
                    if (TotalCrIGST_Fee > LIABTotalIGSTTAxFees)
                    {
                        liability.IGSTFeesPaid = Math.Round(LIABTotalIGSTTAxFees, MidpointRounding.AwayFromZero);
                        TotalCrIGST_Fee = TotalCrIGST_Fee - (double)liability.IGSTFeesPaid;
                        LIABTotalIGSTTAxFees = (double)(liability.IGSTFeesPaid - LIABTotalIGSTTAxFees);
                    }
                    else if (TotalCrIGST_Fee == LIABTotalIGSTTAxFees)
                    {
                        // An exact match between fee cash and fee due clears both.
                        liability.IGSTFeesPaid = Math.Round(TotalCrIGST_Fee, MidpointRounding.AwayFromZero);
                        TotalCrIGST_Fee = 0;
                        LIABTotalIGSTTAxFees = 0;
                    }
                    else
                    {
                        // For example, fee cash 50 against a fee due of 100 gives paid 50, and
                        // nothing is passed on for IGST fee.
                        liability.IGSTFeesPaid = Math.Round(TotalCrIGST_Fee, MidpointRounding.AwayFromZero);
                        LIABTotalIGSTTAxFees = (double)(LIABTotalIGSTTAxFees - liability.IGSTFeesPaid);
                        TotalCrIGST_Fee = 0;
                    }
                }
                // CGST fee, drawing only on CGST fee cash.
                if (TotalCrCGST_Fee > 0 && LIABTotalCGSTTAxFees > 0)
                {
                    if (TotalCrCGST_Fee > LIABTotalCGSTTAxFees)
                    {
                        liability.CGSTFeesPaid = Math.Round(LIABTotalCGSTTAxFees, MidpointRounding.AwayFromZero);
                        TotalCrCGST_Fee = TotalCrCGST_Fee - (double)liability.CGSTFeesPaid;
                        LIABTotalCGSTTAxFees = (double)(liability.CGSTFeesPaid - LIABTotalCGSTTAxFees);
                    }
                    else if (TotalCrCGST_Fee == LIABTotalCGSTTAxFees)
                    {
                        // Matching values clear CGST fee cash, so the offset CGST fee block is
                        // skipped.
                        liability.CGSTFeesPaid = Math.Round(TotalCrCGST_Fee, MidpointRounding.AwayFromZero);
                        TotalCrCGST_Fee = 0;
                        LIABTotalCGSTTAxFees = 0;
                    }
                    else
                    {
                        liability.CGSTFeesPaid = Math.Round(TotalCrCGST_Fee, MidpointRounding.AwayFromZero);
                        LIABTotalCGSTTAxFees = (double)(LIABTotalCGSTTAxFees - liability.CGSTFeesPaid);
                        TotalCrCGST_Fee = 0;
                    }
                }
                // SGST fee, drawing only on SGST fee cash.
                if (TotalCrSGST_Fee > 0 && LIABTotalSGSTTAxFees > 0)
                {
                    if (TotalCrSGST_Fee > LIABTotalSGSTTAxFees)
                    {
                        liability.SGSTFeesPaid = Math.Round(LIABTotalSGSTTAxFees, MidpointRounding.AwayFromZero);
                        TotalCrSGST_Fee = TotalCrSGST_Fee - (double)liability.SGSTFeesPaid;
                        // After this, the variable holds the rounding difference on the SGST fee.
                        // No later line reads it.
                        LIABTotalSGSTTAxFees = (double)(liability.SGSTFeesPaid - LIABTotalSGSTTAxFees);
                    }
                    else if (TotalCrSGST_Fee == LIABTotalSGSTTAxFees)
                    {
                        liability.SGSTFeesPaid = Math.Round(TotalCrSGST_Fee, MidpointRounding.AwayFromZero);
                        TotalCrSGST_Fee = 0;
                        LIABTotalSGSTTAxFees = 0;
                    }
                    else
                    {
                        liability.SGSTFeesPaid = Math.Round(TotalCrSGST_Fee, MidpointRounding.AwayFromZero);
                        LIABTotalSGSTTAxFees = (double)(LIABTotalSGSTTAxFees - liability.SGSTFeesPaid);
                        TotalCrSGST_Fee = 0;
                    }
                }
                // Cess fee, drawing only on Cess fee cash.
                if (TotalCrCess_Fee > 0 && LIABTotalCessTAxFees > 0)
                {
                    if (TotalCrCess_Fee > LIABTotalCessTAxFees)
                    {
                        liability.CessFeesPaid = Math.Round(LIABTotalCessTAxFees, MidpointRounding.AwayFromZero);
                        TotalCrCess_Fee = TotalCrCess_Fee - (double)liability.CessFeesPaid;
                        LIABTotalCessTAxFees = (double)(liability.CessFeesPaid - LIABTotalCessTAxFees);
                    }
                    else if (TotalCrCess_Fee == LIABTotalCessTAxFees)
                    {
                        // Matching Cess fee values clear both cash and due.
                        liability.CessFeesPaid = Math.Round(TotalCrCess_Fee, MidpointRounding.AwayFromZero);
                        TotalCrCess_Fee = 0;
                        LIABTotalCessTAxFees = 0;
                    }
                    else
                    {
                        liability.CessFeesPaid = Math.Round(TotalCrCess_Fee, MidpointRounding.AwayFromZero);
                        LIABTotalCessTAxFees = (double)(LIABTotalCessTAxFees - liability.CessFeesPaid);
                        TotalCrCess_Fee = 0;
                    }
                }
                // Other blocks draw on the other cash of the same head. This is the last component
                // for the liability row.
                if (TotalCrIGST_Other > 0 && LIABTotalIGSTTAxOther > 0)
                {
                    // IGST other on the liability row, drawing on IGST other cash.
                    if (TotalCrIGST_Other > LIABTotalIGSTTAxOther)
                    {
                        liability.IGSTOtherPaid = Math.Round(LIABTotalIGSTTAxOther, MidpointRounding.AwayFromZero);
                        TotalCrIGST_Other = TotalCrIGST_Other - (double)liability.IGSTOtherPaid;
                        LIABTotalIGSTTAxOther = (double)(liability.IGSTOtherPaid - LIABTotalIGSTTAxOther);
                    }
                    else if (TotalCrIGST_Other == LIABTotalIGSTTAxOther)
                    {
                        // Matching values leave no IGST other cash for the offset row.
                        liability.IGSTOtherPaid = Math.Round(TotalCrIGST_Other, MidpointRounding.AwayFromZero);
                        TotalCrIGST_Other = 0;
                        LIABTotalIGSTTAxOther = 0;
                    }
                    else
                    {
                        // A shortfall pays out all IGST other cash.
                        liability.IGSTOtherPaid = Math.Round(TotalCrIGST_Other, MidpointRounding.AwayFromZero);
                        LIABTotalIGSTTAxOther = (double)(LIABTotalIGSTTAxOther - liability.IGSTOtherPaid);
                        TotalCrIGST_Other = 0;
                    }
                }
                // CGST other, drawing only on CGST other cash.
                if (TotalCrCGST_Other > 0 && LIABTotalCGSTTAxOther > 0)
                {
                    if (TotalCrCGST_Other > LIABTotalCGSTTAxOther)
                    {
                        liability.CGSTOtherPaid = Math.Round(LIABTotalCGSTTAxOther, MidpointRounding.AwayFromZero);
                        TotalCrCGST_Other = TotalCrCGST_Other - (double)liability.CGSTOtherPaid;
                        LIABTotalCGSTTAxOther = (double)(liability.CGSTOtherPaid - LIABTotalCGSTTAxOther);
                    }
                    else if (TotalCrCGST_Other == LIABTotalCGSTTAxOther)
                    {
                        liability.CGSTOtherPaid = Math.Round(TotalCrCGST_Other, MidpointRounding.AwayFromZero);
                        TotalCrCGST_Other = 0;
                        LIABTotalCGSTTAxOther = 0;
                    }
                    else
                    {
                        // For example, cash 15 against a due of 40 gives paid 15 and 25 still owed
                        // in the local.
                        liability.CGSTOtherPaid = Math.Round(TotalCrCGST_Other, MidpointRounding.AwayFromZero);
                        LIABTotalCGSTTAxOther = (double)(LIABTotalCGSTTAxOther - liability.CGSTOtherPaid);
                        TotalCrCGST_Other = 0;
                    }
                }
                // SGST other, drawing only on SGST other cash.
                if (TotalCrSGST_Other > 0 && LIABTotalSGSTTAxOther > 0)
                {
                    if (TotalCrSGST_Other > LIABTotalSGSTTAxOther)
                    {
                        liability.SGSTOtherPaid = Math.Round(LIABTotalSGSTTAxOther, MidpointRounding.AwayFromZero);
                        TotalCrSGST_Other = TotalCrSGST_Other - (double)liability.SGSTOtherPaid;
                        // After this, the variable holds paid minus due, not an outstanding
                        // amount.
                        LIABTotalSGSTTAxOther = (double)(liability.SGSTOtherPaid - LIABTotalSGSTTAxOther);
                    }
                    else if (TotalCrSGST_Other == LIABTotalSGSTTAxOther)
                    {
                        liability.SGSTOtherPaid = Math.Round(TotalCrSGST_Other, MidpointRounding.AwayFromZero);
                        TotalCrSGST_Other = 0;
                        LIABTotalSGSTTAxOther = 0;
                    }
                    else
                    {
                        liability.SGSTOtherPaid = Math.Round(TotalCrSGST_Other, MidpointRounding.AwayFromZero);
                        LIABTotalSGSTTAxOther = (double)(LIABTotalSGSTTAxOther - liability.SGSTOtherPaid);
                        TotalCrSGST_Other = 0;
                    }
                }
                // Cess other is the final liability block. Every cash balance has now had its one
                // chance to pay the 30003 row.
                if (TotalCrCess_Other > 0 && LIABTotalCessTAxOther > 0)
                {
                    if (TotalCrCess_Other > LIABTotalCessTAxOther)
                    {
                        liability.CessOtherPaid = Math.Round(LIABTotalCessTAxOther, MidpointRounding.AwayFromZero);
                        TotalCrCess_Other = TotalCrCess_Other - (double)liability.CessOtherPaid;
                        LIABTotalCessTAxOther = (double)(liability.CessOtherPaid - LIABTotalCessTAxOther);
                    }
                    else if (TotalCrCess_Other == LIABTotalCessTAxOther)
                    {
                        // Matching values clear Cess other cash, so the last offset block is
                        // skipped.
                        liability.CessOtherPaid = Math.Round(TotalCrCess_Other, MidpointRounding.AwayFromZero);
                        TotalCrCess_Other = 0;
                        LIABTotalCessTAxOther = 0;
                    }
                    else
                    {
                        // Cess other cash is paid out in full because the due is larger.
                        liability.CessOtherPaid = Math.Round(TotalCrCess_Other, MidpointRounding.AwayFromZero);
                        LIABTotalCessTAxOther = (double)(LIABTotalCessTAxOther - liability.CessOtherPaid);
                        TotalCrCess_Other = 0;
                    }
                }
                // The offset row is paid from whatever is left after the liability row. Example:
                // cash 1000, liability due 600.6 and offset due 500. The liability row gets 601,
                // 399 remains, and the offset row gets 399 with 101 unpaid.
                if (TotalCrIGST > 0 && TotalIGSTTax > 0)
                {
                    // The offset half writes only to off. Whenever one of these blocks runs, off
                    // is not null, because its dues are above zero only when the row was found.
                    if (TotalCrIGST > TotalIGSTTax)
                    {
                        // A full payment rounds the offset due, half away from zero. For example,
                        // 399.5 becomes 400.
                        off.IGSTTaxPaid = Math.Round(TotalIGSTTax, MidpointRounding.AwayFromZero);
                        // Here cash is reduced by the unrounded due, not by the rounded Paid
                        // figure as in the liability half. For example, cash 399 and a due of
                        // 398.6 give paid 399 and about 0.4 of cash left, which no later block
                        // uses.
                        TotalCrIGST = TotalCrIGST - TotalIGSTTax;
                        // As in the liability half, this holds the rounding difference after a
                        // full payment. It is not read again.
                        TotalIGSTTax = (double)(off.IGSTTaxPaid - TotalIGSTTax);
                    }
                    else if (TotalCrIGST == TotalIGSTTax)
                    {
                        // This case needs the offset due to equal the leftover cash. That cash is
                        // a whole number, so the due must be one too.
                        off.IGSTTaxPaid = Math.Round(TotalCrIGST, MidpointRounding.AwayFromZero);
                        TotalCrIGST = 0;
                        TotalIGSTTax = 0;
                    }
                    else
                    {
                        // Partial payment: all remaining cash is paid and cash is cleared.
                        off.IGSTTaxPaid = Math.Round(TotalCrIGST, MidpointRounding.AwayFromZero);
                        // The remaining offset due is computed but not stored on the row.
                        TotalIGSTTax = (double)(TotalIGSTTax - off.IGSTTaxPaid);
                        TotalCrIGST = 0;
                    }
                }
                // A Paid field whose block is skipped keeps whatever value it already had, because
                // it is not reset to 0 beforehand. Each Paid field is written at most once per
                // click.
                if (TotalCrCGST > 0 && TotalCGSTTax > 0)
                {
                    if (TotalCrCGST > TotalCGSTTax)
                    {
                        // The CGST tax due of the offset row is rounded half away from zero, so
                        // 120.5 is paid as 121.
                        off.CGSTTaxPaid = Math.Round(TotalCGSTTax, MidpointRounding.AwayFromZero);
                        TotalCrCGST = TotalCrCGST - TotalCGSTTax;
                        TotalCGSTTax = (double)(off.CGSTTaxPaid - TotalCGSTTax);
                    }
                    else if (TotalCrCGST == TotalCGSTTax)
                    {
                        // Leftover CGST cash that exactly matches the offset due is paid in full
                        // and cleared.
                        off.CGSTTaxPaid = Math.Round(TotalCrCGST, MidpointRounding.AwayFromZero);
                        TotalCrCGST = 0;
                        TotalCGSTTax = 0;
                    }
                    else
                    {
                        off.CGSTTaxPaid = Math.Round(TotalCrCGST, MidpointRounding.AwayFromZero);
                        TotalCGSTTax = (double)(TotalCGSTTax - off.CGSTTaxPaid);
                        TotalCrCGST = 0;
                    }
                }
                // SGST tax on the offset row, using only the SGST cash left after the liability
                // row.
                if (TotalCrSGST > 0 && TotalSGSTTax > 0)
                {
                    if (TotalCrSGST > TotalSGSTTax)
                    {
                        // For example, leftover cash 200 and a due of 150.5 give paid 151, and
                        // cash becomes 49.5.
                        off.SGSTTaxPaid = Math.Round(TotalSGSTTax, MidpointRounding.AwayFromZero);
                        TotalCrSGST = TotalCrSGST - TotalSGSTTax;
                        TotalSGSTTax = (double)(off.SGSTTaxPaid - TotalSGSTTax);
                    }
                    else if (TotalCrSGST == TotalSGSTTax)
                    {
                        off.SGSTTaxPaid = Math.Round(TotalCrSGST, MidpointRounding.AwayFromZero);
                        TotalCrSGST = 0;
                        TotalSGSTTax = 0;
                    }
                    else
                    {
                        // The leftover cash is all paid, and the unpaid part of the offset due
                        // remains only in the local.
                        off.SGSTTaxPaid = Math.Round(TotalCrSGST, MidpointRounding.AwayFromZero);
                        TotalSGSTTax = (double)(TotalSGSTTax - off.SGSTTaxPaid);
                        TotalCrSGST = 0;
                    }
                }
                // Cess tax on the offset row, using only the Cess cash left after the liability
                // row.
                if (TotalCrCess > 0 && TotalCessTax > 0)
                {
                    if (TotalCrCess > TotalCessTax)
                    {
                        off.CessTaxPaid = Math.Round(TotalCessTax, MidpointRounding.AwayFromZero);
                        TotalCrCess = TotalCrCess - TotalCessTax;
                        TotalCessTax = (double)(off.CessTaxPaid - TotalCessTax);
                    }
                    else if (TotalCrCess == TotalCessTax)
                    {
                        // An exact match empties Cess cash. No further block reads it.
                        off.CessTaxPaid = Math.Round(TotalCrCess, MidpointRounding.AwayFromZero);
                        TotalCrCess = 0;
                        TotalCessTax = 0;
                    }
                    else
                    {
                        off.CessTaxPaid = Math.Round(TotalCrCess, MidpointRounding.AwayFromZero);
                        TotalCessTax = (double)(TotalCessTax - off.CessTaxPaid);
                        TotalCrCess = 0;
                    }
                }
                // Offset interest, funded by interest cash left after the liability row.
                if (TotalCrIGST_INT > 0 && TotalIGSTTAxInterest > 0)
                {
                    // IGST interest on the offset row. It runs only if the liability row left IGST
                    // interest cash above zero.
                    if (TotalCrIGST_INT > TotalIGSTTAxInterest)
                    {
                        off.IGSTIntrestPaid = Math.Round(TotalIGSTTAxInterest, MidpointRounding.AwayFromZero);
                        // The unrounded due is subtracted here as well, so the cash left can carry
                        // a fraction. No later block reads it.
                        TotalCrIGST_INT = TotalCrIGST_INT - TotalIGSTTAxInterest;
                        TotalIGSTTAxInterest = (double)(off.IGSTIntrestPaid - TotalIGSTTAxInterest);
                    }
                    else if (TotalCrIGST_INT == TotalIGSTTAxInterest)
                    {
                        // Matching values clear IGST interest for the offset row.
                        off.IGSTIntrestPaid = Math.Round(TotalCrIGST_INT, MidpointRounding.AwayFromZero);
                        TotalCrIGST_INT = 0;
                        TotalIGSTTAxInterest = 0;
                    }
                    else
                    {
                        off.IGSTIntrestPaid = Math.Round(TotalCrIGST_INT, MidpointRounding.AwayFromZero);
                        TotalIGSTTAxInterest = (double)(TotalIGSTTAxInterest - off.IGSTIntrestPaid);
                        TotalCrIGST_INT = 0;
                    }
                }
                // CGST interest on the offset row, using the leftover CGST interest cash.
                if (TotalCrCGST_INT > 0 && TotalCGSTTAxInterest > 0)
                {
                    if (TotalCrCGST_INT > TotalCGSTTAxInterest)
                    {
                        // For example, leftover cash 10 and a due of 9.5 give paid 10, leaving
                        // about 0.5 of cash.
                        off.CGSTIntrestPaid = Math.Round(TotalCGSTTAxInterest, MidpointRounding.AwayFromZero);
                        TotalCrCGST_INT = TotalCrCGST_INT - TotalCGSTTAxInterest;
                        TotalCGSTTAxInterest = (double)(off.CGSTIntrestPaid - TotalCGSTTAxInterest);
                    }
                    else if (TotalCrCGST_INT == TotalCGSTTAxInterest)
                    {
                        off.CGSTIntrestPaid = Math.Round(TotalCrCGST_INT, MidpointRounding.AwayFromZero);
                        TotalCrCGST_INT = 0;
                        TotalCGSTTAxInterest = 0;
                    }
                    else
                    {
                        // A shortfall pays out all leftover CGST interest cash.
                        off.CGSTIntrestPaid = Math.Round(TotalCrCGST_INT, MidpointRounding.AwayFromZero);
                        TotalCGSTTAxInterest = (double)(TotalCGSTTAxInterest - off.CGSTIntrestPaid);
                        TotalCrCGST_INT = 0;
                    }
                }
                // SGST interest on the offset row, using the leftover SGST interest cash.
                if (TotalCrSGST_INT > 0 && TotalSGSTTAxInterest > 0)
                {
                    if (TotalCrSGST_INT > TotalSGSTTAxInterest)
                    {
                        off.SGSTIntrestPaid = Math.Round(TotalSGSTTAxInterest, MidpointRounding.AwayFromZero);
                        TotalCrSGST_INT = TotalCrSGST_INT - TotalSGSTTAxInterest;
                        TotalSGSTTAxInterest = (double)(off.SGSTIntrestPaid - TotalSGSTTAxInterest);
                    }
                    else if (TotalCrSGST_INT == TotalSGSTTAxInterest)
                    {
                        off.SGSTIntrestPaid = Math.Round(TotalCrSGST_INT, MidpointRounding.AwayFromZero);
                        TotalCrSGST_INT = 0;
                        TotalSGSTTAxInterest = 0;
                    }
                    else
                    {
                        // All remaining SGST interest cash is recorded as paid.
                        off.SGSTIntrestPaid = Math.Round(TotalCrSGST_INT, MidpointRounding.AwayFromZero);
                        TotalSGSTTAxInterest = (double)(TotalSGSTTAxInterest - off.SGSTIntrestPaid);
                        TotalCrSGST_INT = 0;
                    }
                }
                // Cess interest on the offset row, using the leftover Cess interest cash.
                if (TotalCrCess_INT > 0 && TotalCessTAxInterest > 0)
                {
                    if (TotalCrCess_INT > TotalCessTAxInterest)
                    {
                        off.CessIntrestPaid = Math.Round(TotalCessTAxInterest, MidpointRounding.AwayFromZero);
                        // Cash is reduced by the unrounded interest due, as in the other offset
                        // blocks.
                        TotalCrCess_INT = TotalCrCess_INT - TotalCessTAxInterest;
                        TotalCessTAxInterest = (double)(off.CessIntrestPaid - TotalCessTAxInterest);
                    }
                    else if (TotalCrCess_INT == TotalCessTAxInterest)
                    {
                        off.CessIntrestPaid = Math.Round(TotalCrCess_INT, MidpointRounding.AwayFromZero);
                        TotalCrCess_INT = 0;
                        TotalCessTAxInterest = 0;
                    }
                    else
                    {
                        off.CessIntrestPaid = Math.Round(TotalCrCess_INT, MidpointRounding.AwayFromZero);
                        TotalCessTAxInterest = (double)(TotalCessTAxInterest - off.CessIntrestPaid);
                        TotalCrCess_INT = 0;
                    }
                }
                // Offset penalty, funded by penalty cash left after the liability row.
                if (TotalCrIGST_Penality > 0 && TotalIGSTPenalty > 0)
                {
                    // IGST penalty on the offset row, using the leftover IGST penalty cash.
                    if (TotalCrIGST_Penality > TotalIGSTPenalty)
                    {
                        off.IGSTPenaltyPaid = Math.Round(TotalIGSTPenalty, MidpointRounding.AwayFromZero);
                        // For example, leftover cash 60 and a due of 59.4 give paid 59, and about
                        // 0.6 of cash remains unused.
                        TotalCrIGST_Penality = TotalCrIGST_Penality - TotalIGSTPenalty;
                        TotalIGSTPenalty = (double)(off.IGSTPenaltyPaid - TotalIGSTPenalty);
                    }
                    else if (TotalCrIGST_Penality == TotalIGSTPenalty)
                    {
                        off.IGSTPenaltyPaid = Math.Round(TotalCrIGST_Penality, MidpointRounding.AwayFromZero);
                        TotalCrIGST_Penality = 0;
                        TotalIGSTPenalty = 0;
                    }
                    else
                    {
                        // A shortfall pays out all IGST penalty cash still held.
                        off.IGSTPenaltyPaid = Math.Round(TotalCrIGST_Penality, MidpointRounding.AwayFromZero);
                        TotalIGSTPenalty = (double)(TotalIGSTPenalty - off.IGSTPenaltyPaid);
                        TotalCrIGST_Penality = 0;
                    }
                }
                // CGST penalty on the offset row, using the leftover CGST penalty cash.
                if (TotalCrCGST_Penality > 0 && TotalCGSTPenalty > 0)
                {
                    if (TotalCrCGST_Penality > TotalCGSTPenalty)
                    {
                        off.CGSTPenaltyPaid = Math.Round(TotalCGSTPenalty, MidpointRounding.AwayFromZero);
                        TotalCrCGST_Penality = TotalCrCGST_Penality - TotalCGSTPenalty;
                        TotalCGSTPenalty = (double)(off.CGSTPenaltyPaid - TotalCGSTPenalty);
                    }
                    else if (TotalCrCGST_Penality == TotalCGSTPenalty)
                    {
                        off.CGSTPenaltyPaid = Math.Round(TotalCrCGST_Penality, MidpointRounding.AwayFromZero);
                        TotalCrCGST_Penality = 0;
                        TotalCGSTPenalty = 0;
                    }
                    else
                    {
                        off.CGSTPenaltyPaid = Math.Round(TotalCrCGST_Penality, MidpointRounding.AwayFromZero);
                        // The part of the CGST penalty still owed stays in the local and is not
                        // written to off.
                        TotalCGSTPenalty = (double)(TotalCGSTPenalty - off.CGSTPenaltyPaid);
                        TotalCrCGST_Penality = 0;
                    }
                }
                // SGST penalty on the offset row, using the leftover SGST penalty cash.
                if (TotalCrSGST_Penality > 0 && TotalSGSTPenalty > 0)
                {
                    if (TotalCrSGST_Penality > TotalSGSTPenalty)
                    {
                        off.SGSTPenaltyPaid = Math.Round(TotalSGSTPenalty, MidpointRounding.AwayFromZero);
                        TotalCrSGST_Penality = TotalCrSGST_Penality - TotalSGSTPenalty;
                        TotalSGSTPenalty = (double)(off.SGSTPenaltyPaid - TotalSGSTPenalty);
                    }
                    else if (TotalCrSGST_Penality == TotalSGSTPenalty)
                    {
                        off.SGSTPenaltyPaid = Math.Round(TotalCrSGST_Penality, MidpointRounding.AwayFromZero);
                        TotalCrSGST_Penality = 0;
                        TotalSGSTPenalty = 0;
                    }
                    else
                    {
                        off.SGSTPenaltyPaid = Math.Round(TotalCrSGST_Penality, MidpointRounding.AwayFromZero);
                        TotalSGSTPenalty = (double)(TotalSGSTPenalty - off.SGSTPenaltyPaid);
                        TotalCrSGST_Penality = 0;
                    }
                }
                // Cess penalty on the offset row, using the leftover Cess penalty cash.
                if (TotalCrCess_Penality > 0 && TotalCessPenalty > 0)
                {
                    if (TotalCrCess_Penality > TotalCessPenalty)
                    {
                        off.CessPenaltyPaid = Math.Round(TotalCessPenalty, MidpointRounding.AwayFromZero);
                        TotalCrCess_Penality = TotalCrCess_Penality - TotalCessPenalty;
                        TotalCessPenalty = (double)(off.CessPenaltyPaid - TotalCessPenalty);
                    }
                    else if (TotalCrCess_Penality == TotalCessPenalty)
                    {
                        off.CessPenaltyPaid = Math.Round(TotalCrCess_Penality, MidpointRounding.AwayFromZero);
                        // An exact match clears both the Cess penalty cash and the due.
                        TotalCrCess_Penality = 0;
                        TotalCessPenalty = 0;
                    }
                    else
                    {
                        off.CessPenaltyPaid = Math.Round(TotalCrCess_Penality, MidpointRounding.AwayFromZero);
                        TotalCessPenalty = (double)(TotalCessPenalty - off.CessPenaltyPaid);
                        TotalCrCess_Penality = 0;
                    }
                }
                // Offset fee, funded by fee cash left after the liability row.
                if (TotalCrIGST_Fee > 0 && TotalIGSTTAxFees > 0)
                {
                    // IGST fee on the offset row, using the leftover IGST fee cash.
                    if (TotalCrIGST_Fee > TotalIGSTTAxFees)
                    {
                        off.IGSTFeesPaid = Math.Round(TotalIGSTTAxFees, MidpointRounding.AwayFromZero);
                        // The unrounded fee due is subtracted, so a due of 24.5 against cash 30
                        // leaves 5.5 after paid 25 is recorded.
                        TotalCrIGST_Fee = TotalCrIGST_Fee - TotalIGSTTAxFees;
                        TotalIGSTTAxFees = (double)(off.IGSTFeesPaid - TotalIGSTTAxFees);
                    }
                    else if (TotalCrIGST_Fee == TotalIGSTTAxFees)
                    {
                        // Matching values clear the IGST fee for the offset row.
                        off.IGSTFeesPaid = Math.Round(TotalCrIGST_Fee, MidpointRounding.AwayFromZero);
                        TotalCrIGST_Fee = 0;
                        TotalIGSTTAxFees = 0;
                    }
                    else
                    {
                        off.IGSTFeesPaid = Math.Round(TotalCrIGST_Fee, MidpointRounding.AwayFromZero);
                        TotalIGSTTAxFees = (double)(TotalIGSTTAxFees - off.IGSTFeesPaid);
                        TotalCrIGST_Fee = 0;
                    }
                }
                // CGST fee on the offset row, using the leftover CGST fee cash.
                if (TotalCrCGST_Fee > 0 && TotalCGSTTAxFees > 0)
                {
                    if (TotalCrCGST_Fee > TotalCGSTTAxFees)
                    {
                        off.CGSTFeesPaid = Math.Round(TotalCGSTTAxFees, MidpointRounding.AwayFromZero);
                        TotalCrCGST_Fee = TotalCrCGST_Fee - TotalCGSTTAxFees;
                        TotalCGSTTAxFees = (double)(off.CGSTFeesPaid - TotalCGSTTAxFees);
                    }
                    else if (TotalCrCGST_Fee == TotalCGSTTAxFees)
                    {
                        off.CGSTFeesPaid = Math.Round(TotalCrCGST_Fee, MidpointRounding.AwayFromZero);
                        TotalCrCGST_Fee = 0;
                        TotalCGSTTAxFees = 0;
                    }
                    else
                    {
                        off.CGSTFeesPaid = Math.Round(TotalCrCGST_Fee, MidpointRounding.AwayFromZero);
                        // The remaining CGST fee due is kept only in the local.
                        TotalCGSTTAxFees = (double)(TotalCGSTTAxFees - off.CGSTFeesPaid);
                        TotalCrCGST_Fee = 0;
                    }
                }
                // SGST fee on the offset row, using the leftover SGST fee cash.
                if (TotalCrSGST_Fee > 0 && TotalSGSTTAxFees > 0)
                {
                    if (TotalCrSGST_Fee > TotalSGSTTAxFees)
                    {
                        off.SGSTFeesPaid = Math.Round(TotalSGSTTAxFees, MidpointRounding.AwayFromZero);
                        // Cash drops by the due as stored, not by the rounded Paid figure.
                        TotalCrSGST_Fee = TotalCrSGST_Fee - TotalSGSTTAxFees;
                        TotalSGSTTAxFees = (double)(off.SGSTFeesPaid - TotalSGSTTAxFees);
                    }
                    else if (TotalCrSGST_Fee == TotalSGSTTAxFees)
                    {
                        off.SGSTFeesPaid = Math.Round(TotalCrSGST_Fee, MidpointRounding.AwayFromZero);
                        TotalCrSGST_Fee = 0;
                        TotalSGSTTAxFees = 0;
                    }
                    else
                    {
                        off.SGSTFeesPaid = Math.Round(TotalCrSGST_Fee, MidpointRounding.AwayFromZero);
                        TotalSGSTTAxFees = (double)(TotalSGSTTAxFees - off.SGSTFeesPaid);
                        TotalCrSGST_Fee = 0;
                    }
                }
                // Cess fee on the offset row, using the leftover Cess fee cash.
                if (TotalCrCess_Fee > 0 && TotalCessTAxFees > 0)
                {
                    if (TotalCrCess_Fee > TotalCessTAxFees)
                    {
                        off.CessFeesPaid = Math.Round(TotalCessTAxFees, MidpointRounding.AwayFromZero);
                        TotalCrCess_Fee = TotalCrCess_Fee - TotalCessTAxFees;
                        TotalCessTAxFees = (double)(off.CessFeesPaid - TotalCessTAxFees);
                    }
                    else if (TotalCrCess_Fee == TotalCessTAxFees)
                    {
                        off.CessFeesPaid = Math.Round(TotalCrCess_Fee, MidpointRounding.AwayFromZero);
                        TotalCrCess_Fee = 0;
                        TotalCessTAxFees = 0;
                    }
                    else
                    {
                        off.CessFeesPaid = Math.Round(TotalCrCess_Fee, MidpointRounding.AwayFromZero);
                        TotalCessTAxFees = (double)(TotalCessTAxFees - off.CessFeesPaid);
                        // Clearing cash here has no later effect, because no block after this one
                        // reads Cess fee cash.
                        TotalCrCess_Fee = 0;
                    }
                }
                // Offset other, funded by other cash left after the liability row. Any cash still
                // above zero after this block is simply left unused.
                if (TotalCrIGST_Other > 0 && TotalIGSTTAxOther > 0)
                {
                    // IGST other on the offset row, using the leftover IGST other cash.
                    if (TotalCrIGST_Other > TotalIGSTTAxOther)
                    {
                        off.IGSTOtherPaid = Math.Round(TotalIGSTTAxOther, MidpointRounding.AwayFromZero);
                        // For example, leftover cash 100 and a due of 80.5 give paid 81, and 19.5
                        // of cash is left unused.
                        TotalCrIGST_Other = TotalCrIGST_Other - TotalIGSTTAxOther;
                        TotalIGSTTAxOther = (double)(off.IGSTOtherPaid - TotalIGSTTAxOther);
                    }
                    else if (TotalCrIGST_Other == TotalIGSTTAxOther)
                    {
                        // Matching values clear IGST other for the offset row.
                        off.IGSTOtherPaid = Math.Round(TotalCrIGST_Other, MidpointRounding.AwayFromZero);
                        TotalCrIGST_Other = 0;
                        TotalIGSTTAxOther = 0;
                    }
                    else
                    {
                        off.IGSTOtherPaid = Math.Round(TotalCrIGST_Other, MidpointRounding.AwayFromZero);
                        TotalIGSTTAxOther = (double)(TotalIGSTTAxOther - off.IGSTOtherPaid);
                        TotalCrIGST_Other = 0;
                    }
                }
                // CGST other on the offset row, using the leftover CGST other cash.
                if (TotalCrCGST_Other > 0 && TotalCGSTTAxOther > 0)
                {
                    if (TotalCrCGST_Other > TotalCGSTTAxOther)
                    {
                        off.CGSTOtherPaid = Math.Round(TotalCGSTTAxOther, MidpointRounding.AwayFromZero);
                        // Cash is reduced by the unrounded due, the same as in every offset block.
                        TotalCrCGST_Other = TotalCrCGST_Other - TotalCGSTTAxOther;
                        TotalCGSTTAxOther = (double)(off.CGSTOtherPaid - TotalCGSTTAxOther);
                    }
                    else if (TotalCrCGST_Other == TotalCGSTTAxOther)
                    {
                        off.CGSTOtherPaid = Math.Round(TotalCrCGST_Other, MidpointRounding.AwayFromZero);
                        TotalCrCGST_Other = 0;
                        TotalCGSTTAxOther = 0;
                    }
                    else
                    {
                        off.CGSTOtherPaid = Math.Round(TotalCrCGST_Other, MidpointRounding.AwayFromZero);
                        TotalCGSTTAxOther = (double)(TotalCGSTTAxOther - off.CGSTOtherPaid);
                        TotalCrCGST_Other = 0;
                    }
                }
                // SGST other on the offset row, using the leftover SGST other cash.
                if (TotalCrSGST_Other > 0 && TotalSGSTTAxOther > 0)
                {
                    if (TotalCrSGST_Other > TotalSGSTTAxOther)
                    {
                        off.SGSTOtherPaid = Math.Round(TotalSGSTTAxOther, MidpointRounding.AwayFromZero);
                        TotalCrSGST_Other = TotalCrSGST_Other - TotalSGSTTAxOther;
                        // After a full payment, this holds paid minus due, for example 0.5 for a
                        // due of 80.5 paid as 81.
                        TotalSGSTTAxOther = (double)(off.SGSTOtherPaid - TotalSGSTTAxOther);
                    }
                    else if (TotalCrSGST_Other == TotalSGSTTAxOther)
                    {
                        off.SGSTOtherPaid = Math.Round(TotalCrSGST_Other, MidpointRounding.AwayFromZero);
                        TotalCrSGST_Other = 0;
                        TotalSGSTTAxOther = 0;
                    }
                    else
                    {
                        off.SGSTOtherPaid = Math.Round(TotalCrSGST_Other, MidpointRounding.AwayFromZero);
                        TotalSGSTTAxOther = (double)(TotalSGSTTAxOther - off.SGSTOtherPaid);
                        TotalCrSGST_Other = 0;
                    }
                }
                // Cess other is the final block. After it, every Paid field that is going to
                // change on either row has been written.
                if (TotalCrCess_Other > 0 && TotalCessTAxOther > 0)
                {
                    if (TotalCrCess_Other > TotalCessTAxOther)
                    {
                        // The rounded Cess other due is recorded. For example, 12.5 is paid as 13.
                        off.CessOtherPaid = Math.Round(TotalCessTAxOther, MidpointRounding.AwayFromZero);
                        TotalCrCess_Other = TotalCrCess_Other - TotalCessTAxOther;
                        TotalCessTAxOther = (double)(off.CessOtherPaid - TotalCessTAxOther);
                    }
                    else if (TotalCrCess_Other == TotalCessTAxOther)
                    {
                        off.CessOtherPaid = Math.Round(TotalCrCess_Other, MidpointRounding.AwayFromZero);
                        TotalCrCess_Other = 0;
                        TotalCessTAxOther = 0;
                    }
                    else
                    {
                        // A shortfall pays out all leftover Cess other cash, which ends the
                        // set-off.
                        off.CessOtherPaid = Math.Round(TotalCrCess_Other, MidpointRounding.AwayFromZero);
                        TotalCessTAxOther = (double)(TotalCessTAxOther - off.CessOtherPaid);
                        TotalCrCess_Other = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                // The error is logged only. No message is shown, and Paid fields already written
                // are not rolled back.
                Logger.Error(ex);
            }
        }

    }

}
