/*
 * Pads the return's schedule collections on DataSource with blank entry rows. AddBlankRows is
 * static and works on the screen instance passed to it. It waits briefly, lets
 * MarkSchedulesWithData inspect the collections as loaded, then walks every schedule in a fixed
 * order, creating any null collection and appending ten rows to an empty one or one row to a
 * filled one. Each new row gets the return's Gstr1Id and an empty ctlUploadFlag. FY, FilingPeriod,
 * Month, the session's API setting and a production flag choose which HSN summary lists get rows,
 * and the e-commerce lists get rows only for the corporate edition with that schedule visible.
 */
using System;
using System.Collections.ObjectModel;
using System.Data.OleDb;
using System.IO.Packaging;
using System.Linq;
using System.Runtime.Remoting.Lifetime;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

using Microsoft.Win32;
using Syncfusion.Windows.Shared;

using EvviTo.API;
using EvviTo.Controls.Common;
using EvviTo.Core;

using Formatting = Newtonsoft.Json.Formatting;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR1Upload.xaml
    /// </summary>
    public partial class GSTR1Upload : ApiUCBase
    {
        #region "Declaration"

        /// <summary>
        /// Runs on load for the outward-supplies upload screen. For every schedule it adds blank
        /// entry rows: ten if the collection is null or empty, one if it already holds rows. A null
        /// collection is replaced with a new ObservableCollection first, so after this method every
        /// schedule it touches is non-null. Because it is async void, callers cannot await it or
        /// observe its exceptions; failures here are only swallowed or logged inside the method.
        /// </summary>
        private static async void AddBlankRows(GSTR1Upload gstr1upload)
        {
            // The short delay yields back to the dispatcher so the screen finishes loading before
            // rows are added. After the await the method resumes on the captured UI context, which
            // the ObservableCollection changes below rely on.
            await Task.Delay(20);
            // MarkSchedulesWithData receives the same DataSource object that is padded below, so
            // it sees each collection exactly as loaded, including any that are still null.
            try
            {
                // Flagging schedules with data must run before any blank rows are added. Run
                // afterwards, every schedule would look non-empty, because each one gets at least
                // one blank row below.
                gstr1upload.MarkSchedulesWithData(gstr1upload.DataSource);
            }
            catch (Exception ex)
            {
                // A flagging failure is logged but does not stop blank rows from being added.
                Logger.Error(ex);
            }
            // Each block below follows the same rule. A null collection gets a new one and ten
            // rows. A non-empty one gets a single row, so the user always has one free line below
            // existing data. For example, 0 rows grows to 10, and 7 rows grows to 8.
            try
            {                
                // Reused by every schedule block; each block assigns it before its loop, so no
                // value carries over from the previous schedule.
                int count;
                // All padding shares this single try. If DataSource itself is null, this first
                // read throws NullReferenceException, which the empty catch at the end absorbs, so
                // no schedule gets rows. A throw in any later block likewise leaves earlier
                // schedules padded and later ones exactly as loaded.
                if (gstr1upload.DataSource.B2BInvs == null)
                {
                    // The new collection is assigned to DataSource before any row is added, so the
                    // Add calls below fill the same instance that DataSource now holds.
                    gstr1upload.DataSource.B2BInvs = new ObservableCollection<Gstr1.B2BInv>();
                    // A freshly created collection is always empty, so it takes the same ten rows
                    // that an empty existing collection gets.
                    count = 10;
                }
                else
                {
                    // Count is never negative, so the <= 0 test matches only zero. For example, 0
                    // rows gives count 10 and 3 rows gives count 1.
                    count = gstr1upload.DataSource.B2BInvs.Count <= 0 ? 10 : 1;
                }
                // On every path count is either 1 or 10 here, so this loop runs exactly once or
                // exactly ten times.
                for (int i = 0; i < count; i++)
                {
                    // Each pass builds a distinct instance, so blank rows never share an object
                    // with each other.
                    var b2BInv = new Gstr1.B2BInv();
                    // Each blank row carries the return's Gstr1Id so it belongs to the same return
                    // as the loaded data.
                    b2BInv.Gstr1Id = gstr1upload.DataSource.Gstr1Id;
                    // Blank rows start with an empty upload flag rather than null.
                    b2BInv.ctlUploadFlag = "";
                    // ObservableCollection raises a CollectionChanged notification for every Add,
                    // so ten new rows produce ten separate notifications rather than one.
                    gstr1upload.DataSource.B2BInvs.Add(b2BInv);
                }                

                // The amendment list is sized from its own Count, independent of B2BInvs. A return
                // with seven B2B rows and no amendment rows ends with eight and ten rows
                // respectively.
                if (gstr1upload.DataSource.B2BAInvs == null)
                {
                    gstr1upload.DataSource.B2BAInvs = new ObservableCollection<Gstr1.B2BAInv>();
                    count = 10;
                }
                else
                {
                    count = gstr1upload.DataSource.B2BAInvs.Count <= 0 ? 10 : 1;
                }
                for (int i = 0; i < count; i++)
                {
                    var b2BAInv = new Gstr1.B2BAInv();
                    // Every blank row in every schedule receives the same Gstr1Id, read from
                    // DataSource at the moment that row is built.
                    b2BAInv.Gstr1Id = gstr1upload.DataSource.Gstr1Id;
                    // Only the new blank rows have ctlUploadFlag set here; rows that were already
                    // loaded keep their own flag values.
                    b2BAInv.ctlUploadFlag = "";
                    // Rows are appended at the end, so loaded rows keep their positions and
                    // indexes.
                    gstr1upload.DataSource.B2BAInvs.Add(b2BAInv);
                }
               
                if (gstr1upload.DataSource.B2CLInvs == null)
                {
                    // A null B2CLInvs is replaced whether or not B2BInvs was already filled; no
                    // block's outcome depends on another block's.
                    gstr1upload.DataSource.B2CLInvs = new ObservableCollection<Gstr1.B2CLInv>();
                    count = 10;
                }
                else
                {
                    count = gstr1upload.DataSource.B2CLInvs.Count <= 0 ? 10 : 1;
                }
                // Starting from a null list, this loop leaves B2CLInvs holding exactly ten blank
                // rows and nothing else.
                for (int i = 0; i < count; i++)
                {
                    var b2CLInv = new Gstr1.B2CLInv();
                    b2CLInv.Gstr1Id = gstr1upload.DataSource.Gstr1Id;
                    b2CLInv.ctlUploadFlag = "";
                    gstr1upload.DataSource.B2CLInvs.Add(b2CLInv);
                }


                if (gstr1upload.DataSource.B2CLAInvs == null)
                {
                    gstr1upload.DataSource.B2CLAInvs = new ObservableCollection<Gstr1.B2CLAInv>();
                    count = 10;
                }
                else
                {
                    count = gstr1upload.DataSource.B2CLAInvs.Count <= 0 ? 10 : 1;
                }
                for (int i = 0; i < count; i++)
                {
                    var b2CLAInv = new Gstr1.B2CLAInv();
                    b2CLAInv.Gstr1Id = gstr1upload.DataSource.Gstr1Id;
                    b2CLAInv.ctlUploadFlag = "";
                    gstr1upload.DataSource.B2CLAInvs.Add(b2CLAInv);
                }

                if (gstr1upload.DataSource.B2CS == null)
                {
                    gstr1upload.DataSource.B2CS = new ObservableCollection<Gstr1.B2CSInv>();
                    count = 10;
                }
                else
                {
                    count = gstr1upload.DataSource.B2CS.Count <= 0 ? 10 : 1;
                }
                for (int i = 0; i < count; i++)
                {
                    // b2csInv is declared inside the loop body, so each iteration gets its own
                    // variable.
                    var b2csInv = new Gstr1.B2CSInv();
                    b2csInv.Gstr1Id = gstr1upload.DataSource.Gstr1Id;
                    b2csInv.ctlUploadFlag = "";
                    gstr1upload.DataSource.B2CS.Add(b2csInv);
                }

                // B2CSA is padded even when B2CS already had rows, because each block checks only
                // its own collection.
                if (gstr1upload.DataSource.B2CSA == null)
                {
                    gstr1upload.DataSource.B2CSA = new ObservableCollection<Gstr1.B2CSAInv>();
                    count = 10;
                }
                else
                {
                    count = gstr1upload.DataSource.B2CSA.Count <= 0 ? 10 : 1;
                }
                for (int i = 0; i < count; i++)
                {
                    var b2CSAInv = new Gstr1.B2CSAInv();
                    b2CSAInv.Gstr1Id = gstr1upload.DataSource.Gstr1Id;
                    b2CSAInv.ctlUploadFlag = "";
                    gstr1upload.DataSource.B2CSA.Add(b2CSAInv);
                }
                
                // This schedule follows the same ten-or-one rule as the invoice schedules above.
                if (gstr1upload.DataSource.Nil == null)
                {
                    gstr1upload.DataSource.Nil = new ObservableCollection<Gstr1.NilSupply>();
                    count = 10;
                }
                else
                {
                    // Nil is sized exactly like the invoice lists: an existing but empty Nil gets
                    // ten rows even though it was not null.
                    count = gstr1upload.DataSource.Nil.Count <= 0 ? 10 : 1;
                }
                for (int i = 0; i < count; i++)
                {
                    // The name inv is also used in the Export loop. Each declaration is scoped to
                    // its own loop body, so the two do not clash.
                    var inv = new Gstr1.NilSupply();
                    inv.Gstr1Id = gstr1upload.DataSource.Gstr1Id;
                    inv.ctlUploadFlag = "";
                    gstr1upload.DataSource.Nil.Add(inv);
                }
                
                if (gstr1upload.DataSource.Export == null)
                {
                    // Export is checked after Nil. If Nil is non-empty and Export is null, Nil
                    // gains one row and Export gains ten.
                    gstr1upload.DataSource.Export = new ObservableCollection<Gstr1.ExportInv>();
                    count = 10;
                }
                else
                {
                    count = gstr1upload.DataSource.Export.Count <= 0 ? 10 : 1;
                }
                for (int i = 0; i < count; i++)
                {
                    var inv = new Gstr1.ExportInv();
                    inv.Gstr1Id = gstr1upload.DataSource.Gstr1Id;
                    inv.ctlUploadFlag = "";
                    gstr1upload.DataSource.Export.Add(inv);
                }

                if (gstr1upload.DataSource.ExportAmedment == null)
                {
                    // ExportAmedment is sized from its own Count. An Export list with rows does
                    // not stop an empty amendment list from getting ten.
                    gstr1upload.DataSource.ExportAmedment = new ObservableCollection<Gstr1.ExportInvAmedment>();
                    count = 10;
                }
                else
                {
                    count = gstr1upload.DataSource.ExportAmedment.Count <= 0 ? 10 : 1;
                }
                for (int i = 0; i < count; i++)
                {
                    var expAmedment = new Gstr1.ExportInvAmedment();
                    expAmedment.Gstr1Id = gstr1upload.DataSource.Gstr1Id;
                    expAmedment.ctlUploadFlag = "";
                    gstr1upload.DataSource.ExportAmedment.Add(expAmedment);
                }

                // Tax liability and tax paid schedules, and their amendments, follow the same
                // ten-or-one rule.
                if (gstr1upload.DataSource.TaxLiabilities == null)
                {
                    gstr1upload.DataSource.TaxLiabilities = new ObservableCollection<Gstr1.TaxLiability>();
                    count = 10;
                }
                else
                {
                    // For a TaxLiabilities collection loaded with two rows, this yields count 1,
                    // and the list ends with three rows, the last one blank.
                    count = gstr1upload.DataSource.TaxLiabilities.Count <= 0 ? 10 : 1;
                }
                for (int i = 0; i < count; i++)
                {
                    var taxl = new Gstr1.TaxLiability();
                    taxl.Gstr1Id = gstr1upload.DataSource.Gstr1Id;
                    taxl.ctlUploadFlag = "";
                    gstr1upload.DataSource.TaxLiabilities.Add(taxl);
                }
                
                if (gstr1upload.DataSource.TaxLiabilitiesAmedment == null)
                {
                    gstr1upload.DataSource.TaxLiabilitiesAmedment = new ObservableCollection<Gstr1.TaxLiabilityAmedment>();
                    count = 10;
                }
                else
                {
                    count = gstr1upload.DataSource.TaxLiabilitiesAmedment.Count <= 0 ? 10 : 1;
                }
                for (int i = 0; i < count; i++)
                {
                    var taxlA = new Gstr1.TaxLiabilityAmedment();
                    taxlA.Gstr1Id = gstr1upload.DataSource.Gstr1Id;
                    taxlA.ctlUploadFlag = "";
                    gstr1upload.DataSource.TaxLiabilitiesAmedment.Add(taxlA);
                }

                if (gstr1upload.DataSource.taxPaid == null)
                {
                    gstr1upload.DataSource.taxPaid = new ObservableCollection<Gstr1.TaxPaid>();
                    count = 10;
                }
                else
                {
                    count = gstr1upload.DataSource.taxPaid.Count <= 0 ? 10 : 1;
                }
                for (int i = 0; i < count; i++)
                {
                    // Fields are set before Add, so the row already carries Gstr1Id and its flag
                    // when the collection reports the new item.
                    var tp = new Gstr1.TaxPaid();
                    tp.Gstr1Id = gstr1upload.DataSource.Gstr1Id;
                    tp.ctlUploadFlag = "";
                    gstr1upload.DataSource.taxPaid.Add(tp);
                }

                if (gstr1upload.DataSource.taxPaidAmedment == null)
                {
                    gstr1upload.DataSource.taxPaidAmedment = new ObservableCollection<Gstr1.TaxPaidAmedment>();
                    count = 10;
                }
                else
                {
                    count = gstr1upload.DataSource.taxPaidAmedment.Count <= 0 ? 10 : 1;
                }
                for (int i = 0; i < count; i++)
                {
                    var tpa = new Gstr1.TaxPaidAmedment();
                    tpa.Gstr1Id = gstr1upload.DataSource.Gstr1Id;
                    tpa.ctlUploadFlag = "";
                    // This is the last schedule padded before the HSN choice. Everything after
                    // this point runs only if that FY-based condition evaluates without throwing.
                    gstr1upload.DataSource.taxPaidAmedment.Add(tpa);
                }
                // This chooses between the split HSN summary (business and consumer parts) and the
                // combined one. The first clause takes the split form for financial years starting
                // after 2024, except filing period 042025, and only when the production flag is
                // set. The second clause applies only when the API setting's ASP name contains
                // SANDBOX. In that case it takes the split form for 2023-2024 from month 07 on,
                // and for any year starting after 2023. FY must begin with four digits, because
                // Convert.ToInt16 throws on anything else. Any such exception lands in the outer
                // empty catch, and then none of the schedules after this point get blank rows.
                if ((Convert.ToInt16(gstr1upload.FY.Substring(0, 4)) > 2024 && gstr1upload.FilingPeriod != "042025" && gstr1upload.IsHSNBifurcationInR1andR1AImplementedInProduction)
                    || (gstr1upload.GstSession != null && (gstr1upload.GstSession?.ApiSetting?.ASPName?.ToUpper()?.Contains("SANDBOX")) == true && ((gstr1upload.FY == "2023-2024" && (gstr1upload.Month != "04" && gstr1upload.Month != "05" && gstr1upload.Month != "06")) || Convert.ToInt16(gstr1upload.FY.Substring(0,4))>2023)))
                {
                    // Only the split HSN collections get blank rows here; the combined HsnSac
                    // collection is left as it is.
                    if (gstr1upload.DataSource.HsnB2BSummary == null)
                    {
                        // Reaching this line means the condition did not throw. The condition
                        // always parses FY.Substring(0, 4) first, so a null FY or one shorter than
                        // four characters throws before the sandbox clause is ever tried.
                        gstr1upload.DataSource.HsnB2BSummary = new ObservableCollection<Gstr1.HsnB2BSummaryDetail>();
                        count = 10;
                    }
                    else
                    {
                        // A non-null HsnB2BSummary that the loader left empty still gets ten rows;
                        // only a non-zero Count reduces the padding to one.
                        count = gstr1upload.DataSource.HsnB2BSummary.Count <= 0 ? 10 : 1;
                    }
                    for (int i = 0; i < count; i++)
                    {
                        // Example: FY 2025-2026, a FilingPeriod other than 042025 and the
                        // production flag set take this branch through the first clause. With an
                        // ASP name containing SANDBOX, FY 2023-2024 and Month 08 take it through
                        // the second clause, while Month 04 falls to the combined branch, since
                        // 2023 is not greater than 2023.
                        var hb2s = new Gstr1.HsnB2BSummaryDetail();
                        hb2s.Gstr1Id = gstr1upload.DataSource.Gstr1Id;
                        hb2s.ctlUploadFlag = "";
                        gstr1upload.DataSource.HsnB2BSummary.Add(hb2s);
                    }

                    if (gstr1upload.DataSource.HsnB2CSummary == null)
                    {
                        // Both split lists come out of this branch non-null, and each is sized
                        // from its own Count.
                        gstr1upload.DataSource.HsnB2CSummary = new ObservableCollection<Gstr1.HsnB2CSummaryDetail>();
                        count = 10;
                    }
                    else
                    {
                        count = gstr1upload.DataSource.HsnB2CSummary.Count <= 0 ? 10 : 1;
                    }
                    for (int i = 0; i < count; i++)
                    {
                        var hb2s = new Gstr1.HsnB2CSummaryDetail();
                        hb2s.Gstr1Id = gstr1upload.DataSource.Gstr1Id;
                        hb2s.ctlUploadFlag = "";
                        gstr1upload.DataSource.HsnB2CSummary.Add(hb2s);
                    }
                }
                else
                {
                    // In the combined form only HsnSac is filled, and the split HSN collections
                    // are not touched.
                    if (gstr1upload.DataSource.HsnSac == null)
                    {
                        // Example: outside the sandbox, FY 2024-2025 fails the first clause
                        // because 2024 is not greater than 2024, so this combined HsnSac form is
                        // used whatever the month.
                        gstr1upload.DataSource.HsnSac = new ObservableCollection<Gstr1.HsnSummary>();
                        count = 10;
                    }
                    else
                    {
                        // An HsnSac already holding twelve summary rows gets count 1 and ends with
                        // thirteen.
                        count = gstr1upload.DataSource.HsnSac.Count <= 0 ? 10 : 1;
                    }
                    for (int i = 0; i < count; i++)
                    {
                        // HsnSac holds Gstr1.HsnSummary rows, a type distinct from either split
                        // detail type.
                        var hs = new Gstr1.HsnSummary();
                        hs.Gstr1Id = gstr1upload.DataSource.Gstr1Id;
                        hs.ctlUploadFlag = "";
                        gstr1upload.DataSource.HsnSac.Add(hs);
                    }
                }
                
                // Credit/debit note schedules for registered and unregistered dealers, with their
                // amendments, get blank rows whichever HSN form was chosen.
                if (gstr1upload.DataSource.CreditDebitsRegDealer == null)
                {
                    // The four note schedules are padded in a fixed order: registered, its
                    // amendment, unregistered, its amendment. A throw partway through leaves the
                    // later ones as they were loaded.
                    gstr1upload.DataSource.CreditDebitsRegDealer = new ObservableCollection<Gstr1.CreditDebitRegistredDealer>();
                    count = 10;
                }
                else
                {
                    count = gstr1upload.DataSource.CreditDebitsRegDealer.Count <= 0 ? 10 : 1;
                }
                for (int i = 0; i < count; i++)
                {
                    var cdn = new Gstr1.CreditDebitRegistredDealer();
                    cdn.Gstr1Id = gstr1upload.DataSource.Gstr1Id;
                    cdn.ctlUploadFlag = "";
                    gstr1upload.DataSource.CreditDebitsRegDealer.Add(cdn);
                }
                
                if (gstr1upload.DataSource.CreditDebitsRegDealerAmedment == null)
                {
                    gstr1upload.DataSource.CreditDebitsRegDealerAmedment = new ObservableCollection<Gstr1.CreditDebitRegistredDealerAmendment>();
                    count = 10;
                }
                else
                {
                    count = gstr1upload.DataSource.CreditDebitsRegDealerAmedment.Count <= 0 ? 10 : 1;
                }
                for (int i = 0; i < count; i++)
                {
                    var cdnA = new Gstr1.CreditDebitRegistredDealerAmendment();
                    cdnA.Gstr1Id = gstr1upload.DataSource.Gstr1Id;
                    cdnA.ctlUploadFlag = "";
                    gstr1upload.DataSource.CreditDebitsRegDealerAmedment.Add(cdnA);
                }

                if (gstr1upload.DataSource.CreditDebitsUnRegDealer == null)
                {
                    gstr1upload.DataSource.CreditDebitsUnRegDealer = new ObservableCollection<Gstr1.CreditDebitUnRegistredDealer>();
                    count = 10;
                }
                else
                {
                    count = gstr1upload.DataSource.CreditDebitsUnRegDealer.Count <= 0 ? 10 : 1;
                }
                for (int i = 0; i < count; i++)
                {
                    // Like every other blank row, these rows get only Gstr1Id and ctlUploadFlag
                    // set; every other field keeps whatever the Gstr1 type's constructor gives it.
                    var cdnur = new Gstr1.CreditDebitUnRegistredDealer();
                    cdnur.Gstr1Id = gstr1upload.DataSource.Gstr1Id;
                    cdnur.ctlUploadFlag = "";
                    gstr1upload.DataSource.CreditDebitsUnRegDealer.Add(cdnur);
                }

                if (gstr1upload.DataSource.CreditDebitsUnRegDealerAmedment == null)
                {
                    gstr1upload.DataSource.CreditDebitsUnRegDealerAmedment = new ObservableCollection<Gstr1.CreditDebitUnRegistredDealerAmedment>();
                    count = 10;
                }
                else
                {
                    count = gstr1upload.DataSource.CreditDebitsUnRegDealerAmedment.Count <= 0 ? 10 : 1;
                }
                for (int i = 0; i < count; i++)
                {
                    var cdnurA = new Gstr1.CreditDebitUnRegistredDealerAmedment();
                    cdnurA.Gstr1Id = gstr1upload.DataSource.Gstr1Id;
                    cdnurA.ctlUploadFlag = "";
                    gstr1upload.DataSource.CreditDebitsUnRegDealerAmedment.Add(cdnurA);
                }

                // The documents-issued schedule also follows the ten-or-one rule.
                if (gstr1upload.DataSource.DocIssued == null)
                {
                    // DocIssued is the last schedule padded in every edition. After it, only the
                    // e-commerce condition decides whether any more collections are touched.
                    gstr1upload.DataSource.DocIssued = new ObservableCollection<Gstr1.DocumentIssued>();
                    count = 10;
                }
                else
                {
                    count = gstr1upload.DataSource.DocIssued.Count <= 0 ? 10 : 1;
                }
                for (int i = 0; i < count; i++)
                {
                    // The name obj is reused in each e-commerce loop below. Every declaration is
                    // scoped to its own loop body.
                    var obj = new Gstr1.DocumentIssued();
                    obj.Gstr1Id = gstr1upload.DataSource.Gstr1Id;
                    obj.ctlUploadFlag = "";
                    gstr1upload.DataSource.DocIssued.Add(obj);
                }

                // E-commerce schedules get blank rows only when the corporate edition is active
                // and the schedule is visible. Otherwise these collections keep whatever state
                // they loaded with, which may be null, so code reading them must not assume they
                // exist.
                if (gstr1upload.IsCorporateVersion && gstr1upload.IsEcomScheduleVisible)
                {
                    // The supply schedules under sections 52 and 9(5), and their amendment forms,
                    // follow the same ten-or-one rule.
                    if (gstr1upload.DataSource.SupEcoSec52Detail == null)
                    {
                        // The two edition flags are read once, at this point. If either changes
                        // later, these lists get rows only when AddBlankRows is called again.
                        gstr1upload.DataSource.SupEcoSec52Detail = new ObservableCollection<Gstr1.DBSupEcoSec52Detail>();
                        count = 10;
                    }
                    else
                    {
                        count = gstr1upload.DataSource.SupEcoSec52Detail.Count <= 0 ? 10 : 1;
                    }
                    for (int i = 0; i < count; i++)
                    {
                        var obj = new Gstr1.DBSupEcoSec52Detail();
                        obj.Gstr1Id = gstr1upload.DataSource.Gstr1Id;
                        obj.ctlUploadFlag = "";
                        gstr1upload.DataSource.SupEcoSec52Detail.Add(obj);
                    }

                    // Each section list is sized from its own Count. For example,
                    // SupEcoSec52Detail with four rows gets one more, while an empty
                    // SupEcoSec9Of5Detail beside it gets ten.
                    if (gstr1upload.DataSource.SupEcoSec9Of5Detail == null)
                    {
                        gstr1upload.DataSource.SupEcoSec9Of5Detail = new ObservableCollection<Gstr1.DBSupEcoSec9Of5Detail>();
                        count = 10;
                    }
                    else
                    {
                        count = gstr1upload.DataSource.SupEcoSec9Of5Detail.Count <= 0 ? 10 : 1;
                    }
                    for (int i = 0; i < count; i++)
                    {
                        var obj = new Gstr1.DBSupEcoSec9Of5Detail();
                        obj.Gstr1Id = gstr1upload.DataSource.Gstr1Id;
                        obj.ctlUploadFlag = "";
                        gstr1upload.DataSource.SupEcoSec9Of5Detail.Add(obj);
                    }

                    // SupEcoASec52Detail and SupEcoASec9Of5Detail are separate collections from
                    // SupEcoSec52Detail and SupEcoSec9Of5Detail, and they are padded even when
                    // those already hold rows.
                    if (gstr1upload.DataSource.SupEcoASec52Detail == null)
                    {
                        gstr1upload.DataSource.SupEcoASec52Detail = new ObservableCollection<Gstr1.DBSupEcoASec52Detail>();
                        count = 10;
                    }
                    else
                    {
                        count = gstr1upload.DataSource.SupEcoASec52Detail.Count <= 0 ? 10 : 1;
                    }
                    for (int i = 0; i < count; i++)
                    {
                        var obj = new Gstr1.DBSupEcoASec52Detail();
                        obj.Gstr1Id = gstr1upload.DataSource.Gstr1Id;
                        obj.ctlUploadFlag = "";
                        gstr1upload.DataSource.SupEcoASec52Detail.Add(obj);
                    }

                    if (gstr1upload.DataSource.SupEcoASec9Of5Detail == null)
                    {
                        gstr1upload.DataSource.SupEcoASec9Of5Detail = new ObservableCollection<Gstr1.DBSupEcoASec9Of5Detail>();
                        count = 10;
                    }
                    else
                    {
                        count = gstr1upload.DataSource.SupEcoASec9Of5Detail.Count <= 0 ? 10 : 1;
                    }
                    for (int i = 0; i < count; i++)
                    {
                        var obj = new Gstr1.DBSupEcoASec9Of5Detail();
                        obj.Gstr1Id = gstr1upload.DataSource.Gstr1Id;
                        obj.ctlUploadFlag = "";
                        gstr1upload.DataSource.SupEcoASec9Of5Detail.Add(obj);
                    }

                    // The e-commerce B2B, B2C and unregistered-person schedules, and their
                    // amendment forms, follow the same rule.
                    if (gstr1upload.DataSource.EcomB2bDetail == null)
                    {
                        // EcomB2bDetail, EcomB2cDetail, EcomUrpToBDetail and EcomUrpToCDetail are
                        // padded first, followed by EcomB2baDetail, EcomB2caDetail,
                        // EcomUrpToBaDetail and EcomUrpToCaDetail in the same order.
                        gstr1upload.DataSource.EcomB2bDetail = new ObservableCollection<Gstr1.DBEcomB2bDetail>();
                        count = 10;
                    }
                    else
                    {
                        count = gstr1upload.DataSource.EcomB2bDetail.Count <= 0 ? 10 : 1;
                    }
                    for (int i = 0; i < count; i++)
                    {
                        var obj = new Gstr1.DBEcomB2bDetail();
                        obj.Gstr1Id = gstr1upload.DataSource.Gstr1Id;
                        obj.ctlUploadFlag = "";
                        gstr1upload.DataSource.EcomB2bDetail.Add(obj);
                    }

                    if (gstr1upload.DataSource.EcomB2cDetail == null)
                    {
                        gstr1upload.DataSource.EcomB2cDetail = new ObservableCollection<Gstr1.DBEcomB2cDetail>();
                        count = 10;
                    }
                    else
                    {
                        count = gstr1upload.DataSource.EcomB2cDetail.Count <= 0 ? 10 : 1;
                    }
                    for (int i = 0; i < count; i++)
                    {
                        var obj = new Gstr1.DBEcomB2cDetail();
                        obj.Gstr1Id = gstr1upload.DataSource.Gstr1Id;
                        obj.ctlUploadFlag = "";
                        gstr1upload.DataSource.EcomB2cDetail.Add(obj);
                    }

                    if (gstr1upload.DataSource.EcomUrpToBDetail == null)
                    {
                        gstr1upload.DataSource.EcomUrpToBDetail = new ObservableCollection<Gstr1.DBEcomUrpToBDetail>();
                        count = 10;
                    }
                    else
                    {
                        count = gstr1upload.DataSource.EcomUrpToBDetail.Count <= 0 ? 10 : 1;
                    }
                    for (int i = 0; i < count; i++)
                    {
                        var obj = new Gstr1.DBEcomUrpToBDetail();
                        obj.Gstr1Id = gstr1upload.DataSource.Gstr1Id;
                        obj.ctlUploadFlag = "";
                        gstr1upload.DataSource.EcomUrpToBDetail.Add(obj);
                    }

                    if (gstr1upload.DataSource.EcomUrpToCDetail == null)
                    {
                        gstr1upload.DataSource.EcomUrpToCDetail = new ObservableCollection<Gstr1.DBEcomUrpToCDetail>();
                        count = 10;
                    }
                    else
                    {
                        count = gstr1upload.DataSource.EcomUrpToCDetail.Count <= 0 ? 10 : 1;
                    }
                    for (int i = 0; i < count; i++)
                    {
                        var obj = new Gstr1.DBEcomUrpToCDetail();
                        obj.Gstr1Id = gstr1upload.DataSource.Gstr1Id;
                        obj.ctlUploadFlag = "";
                        gstr1upload.DataSource.EcomUrpToCDetail.Add(obj);
                    }

                    // The lists from here on are checked independently of the four above, so one
                    // that is null gets ten rows even if its counterpart above already held data.
                    if (gstr1upload.DataSource.EcomB2baDetail == null)
                    {
                        gstr1upload.DataSource.EcomB2baDetail = new ObservableCollection<Gstr1.DBEcomB2baDetail>();
                        count = 10;
                    }
                    else
                    {
                        count = gstr1upload.DataSource.EcomB2baDetail.Count <= 0 ? 10 : 1;
                    }
                    for (int i = 0; i < count; i++)
                    {
                        var obj = new Gstr1.DBEcomB2baDetail();
                        obj.Gstr1Id = gstr1upload.DataSource.Gstr1Id;
                        obj.ctlUploadFlag = "";
                        gstr1upload.DataSource.EcomB2baDetail.Add(obj);
                    }

                    if (gstr1upload.DataSource.EcomB2caDetail == null)
                    {
                        gstr1upload.DataSource.EcomB2caDetail = new ObservableCollection<Gstr1.DBEcomB2caDetail>();
                        count = 10;
                    }
                    else
                    {
                        count = gstr1upload.DataSource.EcomB2caDetail.Count <= 0 ? 10 : 1;
                    }
                    for (int i = 0; i < count; i++)
                    {
                        var obj = new Gstr1.DBEcomB2caDetail();
                        obj.Gstr1Id = gstr1upload.DataSource.Gstr1Id;
                        obj.ctlUploadFlag = "";
                        gstr1upload.DataSource.EcomB2caDetail.Add(obj);
                    }

                    if (gstr1upload.DataSource.EcomUrpToBaDetail == null)
                    {
                        gstr1upload.DataSource.EcomUrpToBaDetail = new ObservableCollection<Gstr1.DBEcomUrpToBaDetail>();
                        count = 10;
                    }
                    else
                    {
                        count = gstr1upload.DataSource.EcomUrpToBaDetail.Count <= 0 ? 10 : 1;
                    }
                    for (int i = 0; i < count; i++)
                    {
                        var obj = new Gstr1.DBEcomUrpToBaDetail();
                        obj.Gstr1Id = gstr1upload.DataSource.Gstr1Id;
                        obj.ctlUploadFlag = "";
                        gstr1upload.DataSource.EcomUrpToBaDetail.Add(obj);
                    }

                    // This is the final block. Once it finishes without a throw, every collection
                    // this method reaches for the active edition and HSN form is non-null and ends
                    // with a blank row.
                    if (gstr1upload.DataSource.EcomUrpToCaDetail == null)
                    {
                        gstr1upload.DataSource.EcomUrpToCaDetail = new ObservableCollection<Gstr1.DBEcomUrpToCaDetail>();
                        count = 10;
                    }
                    else
                    {
                        count = gstr1upload.DataSource.EcomUrpToCaDetail.Count <= 0 ? 10 : 1;
                    }
                    for (int i = 0; i < count; i++)
                    {
                        var obj = new Gstr1.DBEcomUrpToCaDetail();
                        obj.Gstr1Id = gstr1upload.DataSource.Gstr1Id;
                        obj.ctlUploadFlag = "";
                        // If this Add throws, the exception goes to the empty catch below, and the
                        // rows already added to this list and to earlier lists stay in place.
                        gstr1upload.DataSource.EcomUrpToCaDetail.Add(obj);
                    }
                }               
            }
            catch (Exception)
            {

            }
        }

        #endregion
    }
}
