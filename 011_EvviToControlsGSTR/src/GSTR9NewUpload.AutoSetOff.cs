/*
 * Splits the cash balance held for each CGST and SGST head between two rows of the tax-payable
 * data, then writes each row's paid fields and totals. The click handler reads the balances from
 * ItcCashBalDetails and the rows with codes 30003 and 30002 from
 * DataSource.TaxPayableAndOffsetLiabilityDetails, so both must be loaded before the click. Cash is
 * matched head by head (tax, interest, penalty, fees and other), and the 30003 row is served
 * first. Only what that row leaves of a head reaches the same head on the 30002 row. Any exception
 * is logged and swallowed.
 */
using GenerateUDIN;
using Newtonsoft.Json;
using Syncfusion.Data;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.UI.Xaml.Grid.ExcelConverter;
using Syncfusion.UI.Xaml.Grid.Helpers;
using Syncfusion.UI.Xaml.ScrollAxis;
using Syncfusion.XlsIO;
using EvviTo.API.ApiServices.Filling;
using EvviTo.BackupAPI.ApiServices.Return;
using EvviTo.Controls.Common;
using EvviTo.Controls.GSTR9;
using EvviTo.Controls.GSTR9_2025;
using EvviTo.Controls.Login;
using EvviTo.Controls.MainUC;
using EvviTo.Core;
using EvviTo.Core.Common;
using EvviTo.Core.Constants;
using EvviTo.Core.Dapper;
using static EvviTo.Core.Gstr1;
using static EvviTo.Core.Gstr9;
using EvviTo.Core.Gstr9._2025;
using EvviTo.Core.Gstr9.Entities;
using EvviTo.Core.Gstr9.Tables;
using EvviTo.Core.Gstr9Uploadinfo.ClassForSerialize;
using EvviTo.Core.Gstr9Uploadinfo.ClassForSerializeGetSection4B;
using EvviTo.Core.Interfaces;
using EvviTo.Core.Repository;
using Syncfusion.Windows.Shared;
using Syncfusion.Windows.Tools.Controls;
using Syncfusion.XlsIO.Implementation.XmlSerialization;
using System;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Serialization;
using EvviTo.API;
using EvviTo.Controls.GSTR9_2025.Table4;
using EvviTo.BackupAPI.Entities.Return.GSTR;
using EvviTo.Controls.GSTR9_2025.Table5;
using System.Windows.Media.Effects;
using Syncfusion.XlsIO.Implementation;
using EvviTo.BackupAPI.Entities.Return.GSTR.GstR9;
using EvviTo.Core.Gstr9.Entities.GetSection7Details;
using EvviTo.Core.Model;
using System.Windows.Forms;
using MessageBox = System.Windows.Forms.MessageBox;
using SortDirection = Syncfusion.UI.Xaml.Grid.SortDirection;
using EvviTo.BackupAPI.Entities.Masters.GeneralMaster;
using EvviTo.Controls.GSTR9OneClick;
using System.Net.NetworkInformation;
using EvviTo.Core.Gstr9.Tables.Upload;
using EvviTo.Core.Gstr9.Entities.Deserialize;
using EvviTo.Core.Gstr9._2025.Tables;
using EvviTo.Core.Gstr9.Tables.Upload.Table5._2;
using System.Windows.Media.Animation;
using SelectionChangedEventArgs = Syncfusion.UI.Xaml.Grid.SelectionChangedEventArgs;
using GSTR3B_ApiHelper;
using System.Net.Http;
using Syncfusion.XlsIO.Implementation.PivotAnalysis;
using static EvviTo.Controls.GSTR1;
using EvviTo.Core.Upload;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR9NewUpload.xaml
    /// </summary>
    public partial class GSTR9NewUpload : ApiUCBase
    {
        #region Auto Set Off
        /// <summary>
        /// Handles the click by filling in the paid fields of the 30003 and 30002 rows from the
        /// floored cash balance, changing both rows in place; nothing is returned or saved here. A
        /// second click starts again from the full balances and payables, because both are read
        /// afresh each time rather than derived from earlier paid figures.
        /// </summary>
        private void btnAutoSetOffWithAPI_Click(object sender, RoutedEventArgs e)
        {
            // Any exception in the body ends in the catch at the bottom, so paid fields written
            // before the throw keep their new values.
            try
            {
                // Cash available per head once loaded below. Each figure is spent only on its own
                // head and tax, for example CGST interest cash only on CGST interest. Each is
                // shared between the two passes: the 30003 pass draws it down and the 30002 pass
                // gets what is left.
                double cashTaxCgst = 0;
                double cashTaxSgst = 0;
                double cashTaxInterestCgst = 0;
                double cashTaxInterestSgst = 0;
                double cashTaxFeesCgst = 0;
                double cashTaxFeesSgst = 0;
                double cashTaxPenaltyCgst = 0;
                double cashTaxPenaltySgst = 0;
                double cashTaxOtherCgst = 0;
                double cashTaxOtherSgst = 0;


                // Payables copied from the 30002 row. They stay zero when no such row exists, and
                // then every guard of the second pass fails for that row.
                double taxPayableCgst = 0;
                double taxPayableSgst = 0;
                double taxInterestPayableCgst = 0;
                double taxInterestPayableSgst = 0;
                double taxPenaltyPayableCgst = 0;
                double taxPenaltyPayableSgst = 0;
                double taxFeesPayableCgst = 0;
                double taxFeesPayableSgst = 0;
                double taxOtherPayableCgst = 0;
                double taxOtherPayableSgst = 0;

                // Payables copied from the 30003 row, so the first pass compares plain numbers
                // with the cash and touches the row only when it writes a paid figure.
                double itcTaxPayableCgst = 0;
                double itcTaxPayableSgst = 0;
                double itcInterestPayableCgst = 0;
                double itcInterestPayableSgst = 0;
                double itcPenaltyPayableCgst = 0;
                double itcPenaltyPayableSgst = 0;
                double itcFeesPayableCgst = 0;
                double itcFeesPayableSgst = 0;
                double itcOtherPayableCgst = 0;
                double itcOtherPayableSgst = 0;

                // A null balance object leaves every cash figure at zero. Then no "> 0" guard
                // below passes, and neither row's paid fields are written. Each balance is taken
                // in whole rupees, rounded down, so no paid figure can exceed the cash held.
                var itcCash = ItcCashBalDetails;

                if (itcCash != null)
                {
                    cashTaxCgst = Math.Floor(itcCash?.Cash_CgstTax ?? 0);
                    cashTaxSgst = Math.Floor(itcCash?.Cash_SgstTax ?? 0);
                    cashTaxInterestCgst = Math.Floor(itcCash?.Cash_CgstInterest ?? 0);
                    cashTaxInterestSgst = Math.Floor(itcCash?.Cash_SgstInterest ?? 0);
                    cashTaxFeesCgst = Math.Floor(itcCash?.Cash_CgstFee ?? 0);
                    cashTaxFeesSgst = Math.Floor(itcCash?.Cash_SgstFee ?? 0);
                    cashTaxPenaltyCgst = Math.Floor(itcCash?.Cash_CgstPenality ?? 0);
                    cashTaxPenaltySgst = Math.Floor(itcCash?.Cash_SgstPenality ?? 0);
                    cashTaxOtherCgst = Math.Floor(itcCash?.Cash_CgstOther ?? 0);
                    cashTaxOtherSgst = Math.Floor(itcCash?.Cash_SgstOther ?? 0);

                }

                // Takes the first row with code 30002, and any later rows with the same code are
                // left alone. A field that is null reads as zero.
                var ExpTax = DataSource.TaxPayableAndOffsetLiabilityDetails.Where(t => t.TransactionCode == 30002).FirstOrDefault();
                if (ExpTax != null)
                {
                    taxPayableCgst = ExpTax?.CgstTaxPayable ?? 0;
                    taxPayableSgst = ExpTax?.SgstTaxPayable ?? 0;
                    taxInterestPayableCgst = ExpTax?.CgstInterestPayable ?? 0;
                    taxInterestPayableSgst = ExpTax?.SgstInterestPayable ?? 0;
                    taxPenaltyPayableCgst = ExpTax?.CgstPenaltyPayable ?? 0;
                    taxPenaltyPayableSgst = ExpTax?.SgstPenaltyPayable ?? 0;
                    taxFeesPayableCgst = ExpTax?.CgstFeesPayable ?? 0;
                    taxFeesPayableSgst = ExpTax?.SgstFeesPayable ?? 0;
                    taxOtherPayableCgst = ExpTax?.CgstOtherPayable ?? 0;
                    taxOtherPayableSgst = ExpTax?.SgstOtherPayable ?? 0;
                }
                // Same lookup for code 30003. This row is paid before the 30002 row, so when a
                // head's cash cannot cover both rows, this is the row that gets settled first.
                var ITC = DataSource.TaxPayableAndOffsetLiabilityDetails.Where(t => t.TransactionCode == 30003).FirstOrDefault();
                if (ITC != null)
                {
                    itcTaxPayableCgst = ITC?.CgstTaxPayable ?? 0;
                    itcTaxPayableSgst = ITC?.SgstTaxPayable ?? 0;
                    itcInterestPayableCgst = ITC?.CgstInterestPayable ?? 0;
                    itcInterestPayableSgst = ITC?.SgstInterestPayable ?? 0;
                    itcPenaltyPayableCgst = ITC?.CgstPenaltyPayable ?? 0;
                    itcPenaltyPayableSgst = ITC?.SgstPenaltyPayable ?? 0;
                    itcFeesPayableCgst = ITC?.CgstFeesPayable ?? 0;
                    itcFeesPayableSgst = ITC?.SgstFeesPayable ?? 0;
                    itcOtherPayableCgst = ITC?.CgstOtherPayable ?? 0;
                    itcOtherPayableSgst = ITC?.SgstOtherPayable ?? 0;
                }


                // First pass: each block pays one head of the 30003 row. A block runs only when
                // both the cash and the payable for its head are above zero. Otherwise the paid
                // field for that head keeps whatever value it already had, and that value still
                // counts in the totals below.
                if (cashTaxCgst > 0)
                {
                    if (itcTaxPayableCgst > 0)
                    {
                        // When cash covers the whole payable, the payable is paid in full and the
                        // cash drops by the amount paid. For example, cash 1000 against payable
                        // 600.60 sets paid to 601 and leaves 399 of cash for the 30002 row.
                        if (cashTaxCgst >= itcTaxPayableCgst)
                        {
                            // The cash is a whole number at least as large as the payable, so it
                            // is at least the payable rounded up. The rounded paid figure
                            // therefore never exceeds the cash, and the cash left is never
                            // negative. A payable of 600.50 needs cash of 601 or more and is paid
                            // as 601.
                            ITC.CgstTaxPaid = Math.Round(itcTaxPayableCgst, MidpointRounding.AwayFromZero);
                            // The cash drops by the rounded amount actually written, so the cash
                            // that goes on to the 30002 pass is still a whole number.
                            cashTaxCgst -= (double)ITC.CgstTaxPaid;
                            itcTaxPayableCgst = (double)(ITC.CgstTaxPaid - itcTaxPayableCgst);
                        }
                        else
                        {
                            // When cash is short, the cash is the paid amount and the cash for
                            // this head drops to zero, so the same head on the 30002 row gets
                            // nothing. For example, cash 250 (a balance of 250.50) against payable
                            // 400 gives paid 250.
                            ITC.CgstTaxPaid = Math.Round(cashTaxCgst, MidpointRounding.AwayFromZero);
                            // The local payable becomes the shortfall, 400 - 250 = 150 in the
                            // example above. The row's own payable field is not changed.
                            itcTaxPayableCgst = (double)(itcTaxPayableCgst - ITC.CgstTaxPaid);
                            cashTaxCgst = 0;
                        }

                    }
                }

                // SGST tax follows the same steps with its own cash, so a shortfall in CGST cash
                // never draws on SGST cash, or the other way round.
                if (cashTaxSgst > 0)
                {
                    if (itcTaxPayableSgst > 0)
                    {
                        if (cashTaxSgst >= itcTaxPayableSgst)
                        {
                            ITC.SgstTaxPaid = Math.Round(itcTaxPayableSgst, MidpointRounding.AwayFromZero);
                            cashTaxSgst -= (double)ITC.SgstTaxPaid;
                            itcTaxPayableSgst = (double)(ITC.SgstTaxPaid - itcTaxPayableSgst);
                        }
                        else
                        {
                            ITC.SgstTaxPaid = Math.Round(cashTaxSgst, MidpointRounding.AwayFromZero);
                            itcTaxPayableSgst = (double)(itcTaxPayableSgst - ITC.SgstTaxPaid);
                            cashTaxSgst = 0;
                        }

                    }
                }
                // Interest, penalty, fees and other follow in that order. Each head has its own
                // cash figure, so the order of the heads changes no result; only the order of the
                // two rows matters.
                if (cashTaxInterestCgst > 0)
                {
                    if (itcInterestPayableCgst > 0)
                    {
                        if (cashTaxInterestCgst >= itcInterestPayableCgst)
                        {
                            ITC.CgstIntrestPaid = Math.Round(itcInterestPayableCgst, MidpointRounding.AwayFromZero);
                            cashTaxInterestCgst -= (double)ITC.CgstIntrestPaid;
                            itcInterestPayableCgst = (double)(ITC.CgstIntrestPaid - itcInterestPayableCgst);
                        }
                        else
                        {
                            ITC.CgstIntrestPaid = Math.Round(cashTaxInterestCgst, MidpointRounding.AwayFromZero);
                            itcInterestPayableCgst = (double)(itcInterestPayableCgst - ITC.CgstIntrestPaid);
                            cashTaxInterestCgst = 0;
                        }

                    }
                }
                if (cashTaxInterestSgst > 0)
                {
                    if (itcInterestPayableSgst > 0)
                    {
                        if (cashTaxInterestSgst >= itcInterestPayableSgst)
                        {
                            ITC.SgstInterestPaid = Math.Round(itcInterestPayableSgst, MidpointRounding.AwayFromZero);
                            cashTaxInterestSgst -= (double)ITC.SgstInterestPaid;
                            itcInterestPayableSgst = (double)(ITC.SgstInterestPaid - itcInterestPayableSgst);
                        }
                        else
                        {
                            ITC.SgstInterestPaid = Math.Round(cashTaxInterestSgst, MidpointRounding.AwayFromZero);
                            itcInterestPayableSgst = (double)(itcInterestPayableSgst - ITC.SgstInterestPaid);
                            cashTaxInterestSgst = 0;
                        }

                    }
                }
                // Penalty cash of 100 against a 30003 penalty payable of 0 skips this block and
                // keeps all 100 for the penalty on the 30002 row.
                if (cashTaxPenaltyCgst > 0)
                {
                    if (itcPenaltyPayableCgst > 0)
                    {
                        if (cashTaxPenaltyCgst >= itcPenaltyPayableCgst)
                        {
                            ITC.CgstPenaltyPaid = Math.Round(itcPenaltyPayableCgst, MidpointRounding.AwayFromZero);
                            cashTaxPenaltyCgst -= (double)ITC.CgstPenaltyPaid;
                            itcPenaltyPayableCgst = (double)(ITC.CgstPenaltyPaid - itcPenaltyPayableCgst);
                        }
                        else
                        {
                            ITC.CgstPenaltyPaid = Math.Round(cashTaxPenaltyCgst, MidpointRounding.AwayFromZero);
                            itcPenaltyPayableCgst = (double)(itcPenaltyPayableCgst - ITC.CgstPenaltyPaid);
                            cashTaxPenaltyCgst = 0;
                        }

                    }
                }
                if (cashTaxPenaltySgst > 0)
                {
                    if (itcPenaltyPayableSgst > 0)
                    {
                        if (cashTaxPenaltySgst >= itcPenaltyPayableSgst)
                        {
                            ITC.SgstPenaltyPaid = Math.Round(itcPenaltyPayableSgst, MidpointRounding.AwayFromZero);
                            cashTaxPenaltySgst -= (double)ITC.SgstPenaltyPaid;
                            itcPenaltyPayableSgst = (double)(ITC.SgstPenaltyPaid - itcPenaltyPayableSgst);
                        }
                        else
                        {
                            ITC.SgstPenaltyPaid = Math.Round(cashTaxPenaltySgst, MidpointRounding.AwayFromZero);
                            itcPenaltyPayableSgst = (double)(itcPenaltyPayableSgst - ITC.SgstPenaltyPaid);
                            cashTaxPenaltySgst = 0;
                        }

                    }
                }
                // With fee cash of 500 and a payable of 499.49, the paid figure is 499 and 1 is
                // left for the 30002 row.
                if (cashTaxFeesCgst > 0)
                {
                    if (itcFeesPayableCgst > 0)
                    {
                        if (cashTaxFeesCgst >= itcFeesPayableCgst)
                        {
                            ITC.CgstFeesPaid = Math.Round(itcFeesPayableCgst, MidpointRounding.AwayFromZero);
                            cashTaxFeesCgst -= (double)ITC.CgstFeesPaid;
                            itcFeesPayableCgst = (double)(ITC.CgstFeesPaid - itcFeesPayableCgst);
                        }
                        else
                        {
                            ITC.CgstFeesPaid = Math.Round(cashTaxFeesCgst, MidpointRounding.AwayFromZero);
                            itcFeesPayableCgst = (double)(itcFeesPayableCgst - ITC.CgstFeesPaid);
                            cashTaxFeesCgst = 0;
                        }

                    }
                }
                if (cashTaxFeesSgst > 0)
                {
                    if (itcFeesPayableSgst > 0)
                    {
                        if (cashTaxFeesSgst >= itcFeesPayableSgst)
                        {
                            ITC.SgstFeesPaid = Math.Round(itcFeesPayableSgst, MidpointRounding.AwayFromZero);
                            cashTaxFeesSgst -= (double)ITC.SgstFeesPaid;
                            itcFeesPayableSgst = (double)(ITC.SgstFeesPaid - itcFeesPayableSgst);
                        }
                        else
                        {
                            ITC.SgstFeesPaid = Math.Round(cashTaxFeesSgst, MidpointRounding.AwayFromZero);
                            itcFeesPayableSgst = (double)(itcFeesPayableSgst - ITC.SgstFeesPaid);
                            cashTaxFeesSgst = 0;
                        }

                    }
                }
                // The other head closes the first pass. After it, each cash local holds only what
                // the 30003 row did not take.
                if (cashTaxOtherCgst > 0)
                {
                    if (itcOtherPayableCgst > 0)
                    {
                        if (cashTaxOtherCgst >= itcOtherPayableCgst)
                        {
                            ITC.CgstOtherPaid = Math.Round(itcOtherPayableCgst, MidpointRounding.AwayFromZero);
                            cashTaxOtherCgst -= (double)ITC.CgstOtherPaid;
                            itcOtherPayableCgst = (double)(ITC.CgstOtherPaid - itcOtherPayableCgst);
                        }
                        else
                        {
                            ITC.CgstOtherPaid = Math.Round(cashTaxOtherCgst, MidpointRounding.AwayFromZero);
                            itcOtherPayableCgst = (double)(itcOtherPayableCgst - ITC.CgstOtherPaid);
                            cashTaxOtherCgst = 0;
                        }

                    }
                }
                if (cashTaxOtherSgst > 0)
                {
                    if (itcOtherPayableSgst > 0)
                    {
                        if (cashTaxOtherSgst >= itcOtherPayableSgst)
                        {
                            ITC.SgstOtherPaid = Math.Round(itcOtherPayableSgst, MidpointRounding.AwayFromZero);
                            cashTaxOtherSgst -= (double)ITC.SgstOtherPaid;
                            itcOtherPayableSgst = (double)(ITC.SgstOtherPaid - itcOtherPayableSgst);
                        }
                        else
                        {
                            ITC.SgstOtherPaid = Math.Round(cashTaxOtherSgst, MidpointRounding.AwayFromZero);
                            itcOtherPayableSgst = (double)(itcOtherPayableSgst - ITC.SgstOtherPaid);
                            cashTaxOtherSgst = 0;
                        }

                    }
                }
                // The 30003 totals are rebuilt from the row's own fields, not from the locals. The
                // payable total sums the five payables as loaded, and the paid total sums the five
                // paid fields, including any left from before. Tax paid 601 and interest paid 50,
                // with the rest zero, give a CGST paid total of 651.
                ITC.CgstTotalPayable = ((ITC?.CgstTaxPayable ?? 0) + (ITC?.CgstInterestPayable ?? 0) + (ITC?.CgstFeesPayable ?? 0) + (ITC?.CgstPenaltyPayable ?? 0) + (ITC?.CgstOtherPayable ?? 0));
                ITC.CgstTotalPaid = ((ITC?.CgstTaxPaid ?? 0) + (ITC?.CgstIntrestPaid ?? 0) + (ITC?.CgstFeesPaid ?? 0) + (ITC?.CgstPenaltyPaid ?? 0) + (ITC?.CgstOtherPaid ?? 0));

                // SGST totals are built the same way and do not depend on the CGST ones.
                ITC.SgstTotalPayable = ((ITC?.SgstTaxPayable ?? 0) + (ITC?.SgstInterestPayable ?? 0) + (ITC?.SgstFeesPayable ?? 0) + (ITC?.SgstPenaltyPayable ?? 0) + (ITC?.SgstOtherPayable ?? 0));
                ITC.SgstTotalPaid = ((ITC?.SgstTaxPaid ?? 0) + (ITC?.SgstInterestPaid ?? 0) + (ITC?.SgstFeesPaid ?? 0) + (ITC?.SgstPenaltyPaid ?? 0) + (ITC?.SgstOtherPaid ?? 0));


                // Second pass: the same head-by-head steps pay the 30002 row from whatever cash
                // the first pass left. When the first pass used all of a head's cash, that cash is
                // zero here and the 30002 paid field for the head is not written.
                if (cashTaxCgst > 0)
                {
                    if (taxPayableCgst > 0)
                    {
                        // Cash reaching this point is still a whole number, so the rounding rule
                        // of the first pass holds: a full payment never rounds above the cash.
                        if (cashTaxCgst >= taxPayableCgst)
                        {
                            ExpTax.CgstTaxPaid = Math.Round(taxPayableCgst, MidpointRounding.AwayFromZero);
                            // Here the cash drops by the unrounded payable, not by the rounded
                            // paid figure as in the first pass, so it may keep a fraction, for
                            // example 399 - 200.30 = 198.70.
                            cashTaxCgst -= taxPayableCgst;
                            taxPayableCgst = (double)(ExpTax.CgstTaxPaid - taxPayableCgst);
                        }
                        else
                        {
                            // When the 30002 row is short, it takes all the remaining cash. With
                            // 399 left against a payable of 450.25, the paid figure is 399 and
                            // 51.25 stays open in the local.
                            ExpTax.CgstTaxPaid = Math.Round(cashTaxCgst, MidpointRounding.AwayFromZero);
                            taxPayableCgst = (double)(taxPayableCgst - ExpTax.CgstTaxPaid);
                            cashTaxCgst = 0;
                        }
                    }
                }

                if (cashTaxSgst > 0)
                {
                    if (taxPayableSgst > 0)
                    {
                        if (cashTaxSgst >= taxPayableSgst)
                        {
                            ExpTax.SgstTaxPaid = Math.Round(taxPayableSgst, MidpointRounding.AwayFromZero);
                            cashTaxSgst -= taxPayableSgst;
                            taxPayableSgst = (double)(ExpTax.SgstTaxPaid - taxPayableSgst);
                        }
                        else
                        {
                            ExpTax.SgstTaxPaid = Math.Round(cashTaxSgst, MidpointRounding.AwayFromZero);
                            taxPayableSgst = (double)(taxPayableSgst - ExpTax.SgstTaxPaid);
                            cashTaxSgst = 0;
                        }
                    }
                }
                // Interest and the heads after it repeat this pattern for the 30002 row, each
                // against its own leftover cash.
                if (cashTaxInterestCgst > 0)
                {
                    if (taxInterestPayableCgst > 0)
                    {
                        if (cashTaxInterestCgst >= taxInterestPayableCgst)
                        {
                            ExpTax.CgstIntrestPaid = Math.Round(taxInterestPayableCgst, MidpointRounding.AwayFromZero);
                            cashTaxInterestCgst -= taxInterestPayableCgst;
                            taxInterestPayableCgst = (double)(ExpTax.CgstIntrestPaid - taxInterestPayableCgst);
                        }
                        else
                        {
                            ExpTax.CgstIntrestPaid = Math.Round(cashTaxInterestCgst, MidpointRounding.AwayFromZero);
                            taxInterestPayableCgst = (double)(taxInterestPayableCgst - ExpTax.CgstIntrestPaid);
                            cashTaxInterestCgst = 0;
                        }
                    }
                }
                if (cashTaxInterestSgst > 0)
                {
                    if (taxInterestPayableSgst > 0)
                    {
                        if (cashTaxInterestSgst >= taxInterestPayableSgst)
                        {
                            ExpTax.SgstInterestPaid = Math.Round(taxInterestPayableSgst, MidpointRounding.AwayFromZero);
                            cashTaxInterestSgst -= taxInterestPayableSgst;
                            taxInterestPayableSgst = (double)(ExpTax.SgstInterestPaid - taxInterestPayableSgst);
                        }
                        else
                        {
                            ExpTax.SgstInterestPaid = Math.Round(cashTaxInterestSgst, MidpointRounding.AwayFromZero);
                            taxInterestPayableSgst = (double)(taxInterestPayableSgst - ExpTax.SgstInterestPaid);
                            cashTaxInterestSgst = 0;
                        }
                    }
                }

                // A head that the 30003 row used up arrives here with zero cash. A 30003 penalty
                // of 300 against penalty cash of 300 leaves nothing for the penalty on the 30002
                // row.
                if (cashTaxPenaltyCgst > 0)
                {
                    if (taxPenaltyPayableCgst > 0)
                    {
                        if (cashTaxPenaltyCgst >= taxPenaltyPayableCgst)
                        {
                            ExpTax.CgstPenaltyPaid = Math.Round(taxPenaltyPayableCgst, MidpointRounding.AwayFromZero);
                            cashTaxPenaltyCgst -= taxPenaltyPayableCgst;
                            taxPenaltyPayableCgst = (double)(ExpTax.CgstPenaltyPaid - taxPenaltyPayableCgst);
                        }
                        else
                        {
                            ExpTax.CgstPenaltyPaid = Math.Round(cashTaxPenaltyCgst, MidpointRounding.AwayFromZero);
                            taxPenaltyPayableCgst = (double)(taxPenaltyPayableCgst - ExpTax.CgstPenaltyPaid);
                            cashTaxPenaltyCgst = 0;
                        }
                    }
                }

                if (cashTaxPenaltySgst > 0)
                {
                    if (taxPenaltyPayableSgst > 0)
                    {
                        if (cashTaxPenaltySgst >= taxPenaltyPayableSgst)
                        {
                            ExpTax.SgstPenaltyPaid = Math.Round(taxPenaltyPayableSgst, MidpointRounding.AwayFromZero);
                            cashTaxPenaltySgst -= taxPenaltyPayableSgst;
                            taxPenaltyPayableSgst = (double)(ExpTax.SgstPenaltyPaid - taxPenaltyPayableSgst);
                        }
                        else
                        {
                            ExpTax.SgstPenaltyPaid = Math.Round(cashTaxPenaltySgst, MidpointRounding.AwayFromZero);
                            taxPenaltyPayableSgst = (double)(taxPenaltyPayableSgst - ExpTax.SgstPenaltyPaid);
                            cashTaxPenaltySgst = 0;
                        }
                    }
                }

                // With 120 of fee cash left after the first pass and a 30002 fee payable of 120,
                // the payable is met exactly and the cash falls to zero.
                if (cashTaxFeesCgst > 0)
                {
                    if (taxFeesPayableCgst > 0)
                    {
                        if (cashTaxFeesCgst >= taxFeesPayableCgst)
                        {
                            ExpTax.CgstFeesPaid = Math.Round(taxFeesPayableCgst, MidpointRounding.AwayFromZero);
                            cashTaxFeesCgst -= taxFeesPayableCgst;
                            taxFeesPayableCgst = (double)(ExpTax.CgstFeesPaid - taxFeesPayableCgst);
                        }
                        else
                        {
                            ExpTax.CgstFeesPaid = Math.Round(cashTaxFeesCgst, MidpointRounding.AwayFromZero);
                            taxFeesPayableCgst = (double)(taxFeesPayableCgst - ExpTax.CgstFeesPaid);
                            cashTaxFeesCgst = 0;
                        }
                    }
                }

                if (cashTaxFeesSgst > 0)
                {
                    if (taxFeesPayableSgst > 0)
                    {
                        if (cashTaxFeesSgst >= taxFeesPayableSgst)
                        {
                            ExpTax.SgstFeesPaid = Math.Round(taxFeesPayableSgst, MidpointRounding.AwayFromZero);
                            cashTaxFeesSgst -= taxFeesPayableSgst;
                            taxFeesPayableSgst = (double)(ExpTax.SgstFeesPaid - taxFeesPayableSgst);
                        }
                        else
                        {
                            ExpTax.SgstFeesPaid = Math.Round(cashTaxFeesSgst, MidpointRounding.AwayFromZero);
                            taxFeesPayableSgst = (double)(taxFeesPayableSgst - ExpTax.SgstFeesPaid);
                            cashTaxFeesSgst = 0;
                        }
                    }
                }
                // If the 30002 other payable is 0, this block is skipped. A paid figure already
                // held in CgstOtherPaid then stays and still counts in the total below.
                if (cashTaxOtherCgst > 0)
                {
                    if (taxOtherPayableCgst > 0)
                    {
                        if (cashTaxOtherCgst >= taxOtherPayableCgst)
                        {
                            ExpTax.CgstOtherPaid = Math.Round(taxOtherPayableCgst, MidpointRounding.AwayFromZero);
                            cashTaxOtherCgst -= taxOtherPayableCgst;
                            taxOtherPayableCgst = (double)(ExpTax.CgstOtherPaid - taxOtherPayableCgst);
                        }
                        else
                        {
                            ExpTax.CgstOtherPaid = Math.Round(cashTaxOtherCgst, MidpointRounding.AwayFromZero);
                            taxOtherPayableCgst = (double)(taxOtherPayableCgst - ExpTax.CgstOtherPaid);
                            cashTaxOtherCgst = 0;
                        }
                    }
                }
                if (cashTaxOtherSgst > 0)
                {
                    if (taxOtherPayableSgst > 0)
                    {
                        if (cashTaxOtherSgst >= taxOtherPayableSgst)
                        {
                            ExpTax.SgstOtherPaid = Math.Round(taxOtherPayableSgst, MidpointRounding.AwayFromZero);
                            cashTaxOtherSgst -= taxOtherPayableSgst;
                            taxOtherPayableSgst = (double)(ExpTax.SgstOtherPaid - taxOtherPayableSgst);
                        }
                        else
                        {
                            ExpTax.SgstOtherPaid = Math.Round(cashTaxOtherSgst, MidpointRounding.AwayFromZero);
                            taxOtherPayableSgst = (double)(taxOtherPayableSgst - ExpTax.SgstOtherPaid);
                            cashTaxOtherSgst = 0;
                        }
                    }
                }


                // The 30002 totals are rebuilt the same way as the 30003 ones, from the row's own
                // payable and paid fields. They are written only after both passes, so they show
                // the final paid figures.
                ExpTax.CgstTotalPayable = ((ExpTax?.CgstTaxPayable ?? 0) + (ExpTax?.CgstInterestPayable ?? 0) + (ExpTax?.CgstFeesPayable ?? 0) + (ExpTax?.CgstPenaltyPayable ?? 0) + (ExpTax?.CgstOtherPayable ?? 0));
                ExpTax.CgstTotalPaid = ((ExpTax?.CgstTaxPaid ?? 0) + (ExpTax?.CgstIntrestPaid ?? 0) + (ExpTax?.CgstFeesPaid ?? 0) + (ExpTax?.CgstPenaltyPaid ?? 0) + (ExpTax?.CgstOtherPaid ?? 0));

                ExpTax.SgstTotalPayable = ((ExpTax?.SgstTaxPayable ?? 0) + (ExpTax?.SgstInterestPayable ?? 0) + (ExpTax?.SgstFeesPayable ?? 0) + (ExpTax?.SgstPenaltyPayable ?? 0) + (ExpTax?.SgstOtherPayable ?? 0));
                ExpTax.SgstTotalPaid = ((ExpTax?.SgstTaxPaid ?? 0) + (ExpTax?.SgstInterestPaid ?? 0) + (ExpTax?.SgstFeesPaid ?? 0) + (ExpTax?.SgstPenaltyPaid ?? 0) + (ExpTax?.SgstOtherPaid ?? 0));


            }
            catch (Exception ex)
            {
                // The exception is logged and not rethrown, so the click ends without a message to
                // the user, and any paid fields already set keep their values.
                EvviTo.Core.Common.Logger.Error(ex);
            }

        }
        #endregion
    }
}
