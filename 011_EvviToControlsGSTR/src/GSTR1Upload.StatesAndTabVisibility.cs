/*
 * Loads the state-code lookup and recipient GSTIN list for the selected period, picks which result
 * tab to select from the checked filters, and fills B2CS warning texts from the checked mismatch
 * boxes. loadstates fills _stateCodes and gstinlist from the database. The Summary status of the
 * period decides whether the lookup comes from the full state table or only from codes found in
 * the period's recipient rows. checktabvisibility collapses every listed result tab, then walks
 * the sections in a fixed order and selects the first tab whose filter is checked. For the B2CS
 * sections it calls checkb2csunderismis before testing the under and other filters, so warning
 * texts are refreshed as a side effect of choosing a tab.
 */
#region NameSpaces
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using EvviTo.Core;
using EvviTo.Core.DataBase;
using EvviTo.Core.Entity;
using EvviTo.Core.GSP;
using static EvviTo.Core.Gstr1;
using EvviTo.Core.Helpers;
using EvviTo.Core.Models;
using EvviTo.Core.UI;
using Newtonsoft.Json.Linq;
using Syncfusion.SfGrid.WPF;
using Syncfusion.Data;
using Syncfusion.Windows.Tools.Controls;
using Syncfusion.Data.Extensions;
using Syncfusion.UI.Xaml.ScrollAxis;
using Syncfusion.XlsIO;
using Newtonsoft.Json;
using System.Net.Http;
using System.Runtime.Serialization.Json;
using Syncfusion.UI.Xaml.ListView;
using System.Windows.Documents;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;
using GenerateUDIN;
#endregion
namespace EvviTo.Controls.GSTR
{
    public partial class GSTR1Upload : ApiUCBase
    {
        #region Declaration
        public bool B2buploadxl, b2aorgupload;
        public bool CDuploadxl, cdaorgupload, cdnuUpload, cdnraUpload;
        /// <summary>
        /// Set by checkb2csunderismis to the code of the last warning it wrote: 1 to 8 for the
        /// under boxes, 9 to 13 for the other boxes. It is left unchanged when the call returns
        /// early or typ matches no branch.
        /// </summary>
        int i;
        public List<B2bRegisteredDealer> globalb2b = new List<B2bRegisteredDealer>();
        public List<UploadedB2bRegisteredDealer> b2bLastInv, b2bUploadedRegisteredList, b2bTdRegisteredList;
        public List<B2corgTransaction> b2blastoriginslinv, b2bafterupdateorigins;
        public List<CreditDebitPreRegistred> cdregisteredLastItems, cdunregisteredLastItems;
        public List<CreditDebitRegistredDealer> cdregisteredlistView, cdregisteredafterupdate;
        public List<CreditDebitUnregistredDealer> cdunregisteredafterupdate, cdunregisteredlistView, cdunregisteredlistExcel;
        public List<CreditDebitRegistredDealer> cdorgregAfterupdate;
        public List<CreditDebitUnregistredDealer> cdorgunregAfterupdate;
        public List<AllDoctypes> alldoctypes;
        public string stdnews = "";
        /// <summary>
        /// Upper-cased, trimmed GSTINs from the period's recipient rows, set by loadstates.
        /// Duplicates are kept, and the list is empty rather than null when the query returns null.
        /// </summary>
        List<string> gstinlist = null;
        /// <summary>
        /// Filled by loadstates, keyed by the trimmed state code; each value holds a state name and
        /// code.
        /// </summary>
        Dictionary<string, GSTStateCode> _stateCodes;

        public HsnPdfModal selectedInv = new HsnPdfModal();
        int deletedThresholdRemarks = 0;

        public int contestedDocRowIndex = 0;
        #endregion
        #region contructor 
        /// <summary>
        /// Rebuilds _stateCodes and gstinlist for the current filterPeriod; it must run after
        /// filterPeriod and UserData.UserGSTIN are set, since both are read into the queries.
        /// </summary>
        public void loadstates()
        {
            // Reads the Summary of the user's GSTIN whose date range lies inside the filter
            // period. Its Status chooses, below, which source fills _stateCodes.
            Summary smr = DB.Select<Summary>($"select * from Summary where GSTIN = '" + UserData.UserGSTIN + $"' and Fromdate >= '" + filterPeriod.FromDate + $"' and Todate <= '" + filterPeriod.ToDate + $"'       ", new[] { "" });
            // Both this query and the next read the same recipient view for the period code. Rows
            // are read by position: column 3 feeds gstinlist, column 9 the state name and column
            // 44 the state code.
            object[][] obj1 = DB.GetData("GSTR1", $@"Select distinct * from GetSTR1RecipientInfo  where FP = '" + filterPeriod.PeriodCode + "'", new string[] { "" });
            object[][] gstr2aRecipientList = DB.GetData("GSTR1", $@"Select distinct * from GetSTR1RecipientInfo  where FP = '" + filterPeriod.PeriodCode + "'", new string[] { "" });
            // With no Summary or a Status below 3, the whole GSTStateCode table is loaded.
            // ToDictionary throws if two rows share a StateCode. The "0000" entry named
            // Destroyed/Returned/Lost is then added with Add, which throws if the table already
            // holds "0000".
            if (smr == null || smr.Status < 3) { _stateCodes = DB.Select<GSTStateCode>("select * from GSTStateCode where StateCode is not null Order by StateCode", new[] { "" }).ToDictionary(t => t.StateCode, t => t); _stateCodes.Add("0000", new GSTStateCode() { StateName = "Destroyed/Returned/Lost", StateCode = "0000" }); }
            else
            {
                // Otherwise only state codes that appear in the period's recipient rows are kept.
                // The first row seen for a code supplies its name, and later rows with the same
                // trimmed code are skipped.
                _stateCodes = new Dictionary<string, GSTStateCode>();
                if (gstr2aRecipientList != null && gstr2aRecipientList.Length > 0)
                {
                    foreach (var item in gstr2aRecipientList)
                    {
                        // The lookup and the stored key both use the trimmed value, so a code with
                        // surrounding spaces and its unpadded form share one entry. For example,
                        // " 07" then "07" both map to key "07".
                        if (!_stateCodes.ContainsKey(Convert.ToString(item[44]).Trim()))
                        {
                            // The key is trimmed but StateCode keeps the raw value, so a row with
                            // " 07" is stored under key "07" with StateCode " 07".
                            _stateCodes.Add(Convert.ToString(item[44]).Trim(), new GSTStateCode() { StateName = Convert.ToString(item[9]), StateCode = Convert.ToString(item[44]) });
                        }
                    }
                }
                // Rows from this second result only add codes not already taken from the first
                // result, so the first result wins when both hold a code.
                if (obj1 != null && obj1.Length > 0)
                {
                    foreach (var item in obj1)
                    {
                        if (!_stateCodes.ContainsKey(Convert.ToString(item[44]).Trim()))
                        {
                            _stateCodes.Add(Convert.ToString(item[44]).Trim(), new GSTStateCode() { StateName = Convert.ToString(item[9]), StateCode = Convert.ToString(item[44]) });
                        }
                    }
                }
            }

            // Built from the recipient rows whatever the Summary status, unlike _stateCodes.
            gstinlist = gstr2aRecipientList?.Select(t => Convert.ToString(t[3]).ToUpper().Trim()).ToList() ?? new List<string>();
        }
        public GSTR1Upload()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Backing field for PercentageProcessComplete.
        /// </summary>
        private float percentageProcessComplete = 0.0f;
        /// <summary>
        /// A plain property whose setter raises no change notification, so bound controls are not
        /// refreshed by setting it.
        /// </summary>
        public float PercentageProcessComplete
        {
            get { return percentageProcessComplete; }
            set { percentageProcessComplete = value; }
        }
        #endregion
        /// <summary>
        /// Returns true when a tab was selected and false when no checked filter was found in any
        /// visible section.
        /// </summary>
        public bool checktabvisibility()
        {
            // Every result tab is collapsed first. The chained assignments give each tab on a line
            // the same Collapsed value. Selection below sets IsSelected on one tab without
            // changing its TabVisibility.
            b2bregistered.TabVisibility = (b2bunregtabbar.TabVisibility = (b2bexptabbar.TabVisibility = (b2bcnregtabbar.TabVisibility = (b2bcnunregtabbar.TabVisibility = Visibility.Collapsed))));
            b2csundertab.TabVisibility = (b2csotherstab.TabVisibility = (b2csstatesummarytab.TabVisibility = Visibility.Collapsed));
            cdregtab.TabVisibility = (cdunregtab.TabVisibility = (cdregistabbar.TabVisibility = (cdunregistabbar.TabVisibility = Visibility.Collapsed)));
            b2bregtabbar.TabVisibility = (b2buregtabbar.TabVisibility = (b2bexptaborg.TabVisibility = (b2bcnregtabbarorg.TabVisibility = (b2bcnuregtabbarorg.TabVisibility = Visibility.Collapsed))));
            cdregtabbarorg.TabVisibility = (cdnuregtabbarorg.TabVisibility = (cdnregtabbarorg.TabVisibility = (cdnunregtabbarorg.TabVisibility = Visibility.Collapsed)));
            b2csunderorgtab.TabVisibility = (b2csotherorgtab.TabVisibility = (b2csstatesummaryorgtab.TabVisibility = Visibility.Collapsed));
            b2bregistered.TabVisibility = (b2bunregtabbar.TabVisibility = (b2bexptabbar.TabVisibility = (b2bcnregtabbar.TabVisibility = (b2bcnunregtabbar.TabVisibility = Visibility.Collapsed))));
            b2csundertab.TabVisibility = (b2csotherstab.TabVisibility = (b2csstatesummarytab.TabVisibility = Visibility.Collapsed));
            cdregtab.TabVisibility = (cdunregtab.TabVisibility = (cdregistabbar.TabVisibility = (cdunregistabbar.TabVisibility = Visibility.Collapsed)));
            // Sections are tried in a fixed order: B2B, B2CS and credit/debit notes, then their
            // org variants, then HSN. The first checked filter wins and returns at once, so any
            // later checked filter is ignored.
            if (b2bli.Visibility == Visibility.Visible)
            {
                // The registered tab also needs records. If the box is checked but there are no
                // records, the search goes on; with b2bexpuploaded also checked, b2bexptabbar is
                // selected instead.
                if (b2breguploaded.IsChecked == true && b2bregistered.Records.Count != 0)
                { b2bregistered.IsSelected = true; return true; }
                if (b2bunreguploaded.IsChecked == true)
                { b2bunregtabbar.IsSelected = true; return true; }
                if (b2bexpuploaded.IsChecked == true)
                { b2bexptabbar.IsSelected = true; return true; }
                if (b2bcnreguploaded.IsChecked == true)
                { b2bcnregtabbar.IsSelected = true; return true; }
                if (b2bcnunreguploaded.IsChecked == true)
                { b2bcnunregtabbar.IsSelected = true; return true; }
            }
            if (b2csuandersezli.Visibility == Visibility.Visible)
            {
                // Under-section warning texts are refreshed before its filter is tested. The call
                // for the other section runs only when the under filter was not checked, since a
                // match returns first.
                checkb2csunderismis(0);
                if (b2csunderuploaded.IsChecked == true)
                { b2csundertab.IsSelected = true; return true; }

                checkb2csunderismis(1);
                if (b2csotheruploaded.IsChecked == true)
                { b2csotherstab.IsSelected = true; return true; }

                if (b2csstatesummaryuploaded.IsChecked == true)
                { b2csstatesummarytab.IsSelected = true; return true; }
            }
            if (cdrli.Visibility == Visibility.Visible)
            {
                if (cdregisteruploaded.IsChecked == true)
                { cdregtab.IsSelected = true; return true; }
                if (cdunregisteruploaded.IsChecked == true)
                { cdunregtab.IsSelected = true; return true; }
                // Here the tab's own IsChecked is tested, not a separate checkbox; the same holds
                // for cdunregistabbar below.
                if (cdregistabbar.IsChecked == true)
                { cdregistabbar.IsSelected = true; return true; }
                if (cdunregistabbar.IsChecked == true)
                { cdunregistabbar.IsSelected = true; return true; }
            }

            if (b2borgli.Visibility == Visibility.Visible)
            {
                // As with the uploaded B2B section, the org registered tab is chosen only when it
                // has records; otherwise the search moves on to the unregistered filter.
                if (b2borgreg.IsChecked == true && b2bregtabbarorg.Records.Count != 0)
                { b2bregtabbarorg.IsSelected = true; return true; }
                if (b2borgunreg.IsChecked == true)
                { b2buregtabbar.IsSelected = true; return true; }
                if (b2borgexp.IsChecked == true)
                { b2bexptaborg.IsSelected = true; return true; }
                if (b2borgcnreg.IsChecked == true)
                { b2bcnregtabbarorg.IsSelected = true; return true; }
                if (b2borgcnunreg.IsChecked == true)
                { b2bcnuregtabbarorg.IsSelected = true; return true; }
            }
            if (b2csorggrid.Visibility == Visibility.Visible)
            {
                // Same order as the uploaded B2CS section: org under warnings first, then org
                // other warnings only if the org under filter was not checked.
                checkb2csunderismis(2);
                if (b2csunderorg.IsChecked == true)
                { b2csunderorgtab.IsSelected = true; return true; }

                checkb2csunderismis(3);
                if (b2csotherorg.IsChecked == true)
                { b2csotherorgtab.IsSelected = true; return true; }

                if (b2csstatesummaryorg.IsChecked == true)
                { b2csstatesummaryorgtab.IsSelected = true; return true; }
            }
            if (cdrorgli.Visibility == Visibility.Visible)
            {
                if (cdregisterorg.IsChecked == true)
                { cdregtabbarorg.IsSelected = true; return true; }
                if (cdunregisterorg.IsChecked == true)
                { cdnuregtabbarorg.IsSelected = true; return true; }
                if (cdregistorg.IsChecked == true)
                { cdnregtabbarorg.IsSelected = true; return true; }
                if (cdunregistorg.IsChecked == true)
                { cdnunregtabbarorg.IsSelected = true; return true; }
            }

            // The HSN tabs are null-checked, unlike the other controls, and are reached only when
            // no section above matched.
            if (hsndetaillextab != null && hsndetaillextab.IsChecked == true)
            { hsndetaillextab.IsSelected = true; return true; }

            if (hsndetalltoltab != null && hsndetalltoltab.IsChecked == true)
            { hsndetalltoltab.IsSelected = true; return true; }

            // All listed tabs stay collapsed and no tab is newly selected by this call.
            return false;
        }
        /// <summary>
        /// typ chooses the target: 0 is the under summary, 1 the other summary, 2 the org under
        /// summary and 3 the org other summary. Any other value does nothing.
        /// </summary>
        public void checkb2csunderismis(int typ)
        {
            if (typ == 0)
            {
                // IsChecked is a nullable bool, so this all-clear test needs every box to be
                // exactly false. A box whose IsChecked is null neither counts as cleared here nor
                // sets a warning below.
                if (b2csunderatleastvalue.IsChecked == false && b2csundermispan.IsChecked == false && b2csunderpos.IsChecked == false && b2csunderinvt.IsChecked == false && b2csunderinvs.IsChecked == false && b2csundergstn.IsChecked == false && b2csundertyp.IsChecked == false && b2csunderecomfalse.IsChecked == false)
                {
                    // Only the combined WarningText is cleared. WarningText_1 to WarningText_8
                    // keep whatever earlier calls set.
                    b2csuander1OutwardSummary.WarningText = "";
                    return;
                }
                // Each checked box sets its own numbered text, and unchecked boxes leave theirs as
                // they were. i ends at the code of the last checked box in this order; with boxes
                // 2 and 5 checked, i is 5.
                if (b2csunderatleastvalue.IsChecked == true)
                {
                    // The month is padded to two digits and followed by the four-digit year of
                    // today's date, so month 3 gives "03" then the year. The threshold value comes
                    // from UserData.es.atleast.
                    b2csuander1OutwardSummary.WarningText_1 = "Records having GSTR-3B Taxable Value - GSTR-1 Taxable Value (Diff) <= " + UserData.es.atleast + " as per the " + DateTime.Today.Month.ToString("00") + DateTime.Today.Year.ToString() + " settings.";
                    i = 1;
                }
                if (b2csundermispan.IsChecked == true)
                {
                    b2csuander1OutwardSummary.WarningText_2 = "The Ecom GSTIN does not match with the PAN number in State Settings E-com GSTIN.";
                    i = 2;
                }
                if (b2csunderpos.IsChecked == true)
                {
                    b2csuander1OutwardSummary.WarningText_3 = "PoS as per GSTR-1 is different from  GSTR-3B";
                    i = 3;
                }
                if (b2csunderinvt.IsChecked == true)
                {
                    b2csuander1OutwardSummary.WarningText_4 = "Inter / Intra transaction tye is different in GSTR-1 and GSTR-3B";
                    i = 4;
                }
                if (b2csunderinvs.IsChecked == true)
                {
                    b2csuander1OutwardSummary.WarningText_5 = "IGST as per GSTR-1 is lesser than GSTR-3B and CGST of GSTR-1 is greater than that in GSTR-3B";
                    i = 5;
                }
                if (b2csundergstn.IsChecked == true)
                {
                    b2csuander1OutwardSummary.WarningText_6 = "The E-Com GSTIN appearing in GSTR-3B is inactive";
                    i = 6;
                }
                if (b2csundertyp.IsChecked == true)
                {
                    b2csuander1OutwardSummary.WarningText_7 = "Only taxable value is reported in GSTR-3B";
                    i = 7;
                }
                if (b2csunderecomfalse.IsChecked == true)
                {
                    b2csuander1OutwardSummary.WarningText_8 = "There are taxable outward supplies through E-com GSTIN as per GSTR-3B but there are no records in GSTR-1";
                    i = 8;
                }
            }
            else if (typ == 1)
            {
                // b2csothercondone is not part of this test, so if it is the only checked box the
                // method returns here and WarningText_5 is not set.
                if (b2csothertransactedecom.IsChecked == false && b2csotherigstpos.IsChecked == false && b2csothercgst.IsChecked == false && b2csothersametypes.IsChecked == false)
                {
                    b2csuander1OutwardSummary_other.WarningText = "";
                    return;
                }
                // Same pattern as typ 0, with codes 9 to 13 written to i and the texts going to
                // b2csuander1OutwardSummary_other.
                if (b2csothertransactedecom.IsChecked == true)
                {
                    b2csuander1OutwardSummary_other.WarningText_1 = "Only taxable value is reported in GSTR-3B";
                    i = 9;
                }
                if (b2csotherigstpos.IsChecked == true)
                {
                    b2csuander1OutwardSummary_other.WarningText_2 = "IGST as per GST3B is more and PoS as per GSTR1 and GSTR3B is different";
                    i = 10;
                }
                if (b2csothercgst.IsChecked == true)
                {
                    b2csuander1OutwardSummary_other.WarningText_3 = "CGST as per GSTR1 is greater than GSTR3B and PoS as per GSTR1 and GSTR3B is different";
                    i = 11;
                }
                if (b2csothersametypes.IsChecked == true)
                {
                    b2csuander1OutwardSummary_other.WarningText_4 = "IGST does not appear in the summary but appears in the detail (vice versa)";
                    i = 12;
                }
                // Tested on its own after the four boxes above; it reaches this point only when at
                // least one of them is not false.
                if (b2csothercondone.IsChecked == true)
                {
                    b2csuander1OutwardSummary_other.WarningText_5 = "PoS in GSTR1 and GSTR 3B is same.";
                    i = 13;
                }
            }
            else if (typ == 2)
            {
                // Same rules as typ 0, applied to the org boxes and b2csuander1OutwardSummaryorg;
                // i takes the same codes 1 to 8.
                if (b2csunderatleastvalueorg.IsChecked == false && b2csundermispanorg.IsChecked == false && b2csunderposorg.IsChecked == false && b2csunderinvtorg.IsChecked == false && b2csunderinvsorg.IsChecked == false && b2csundergstnorg.IsChecked == false && b2csundertyporg.IsChecked == false && b2csunderecomfalseorg.IsChecked == false)
                {
                    b2csuander1OutwardSummaryorg.WarningText = "";
                    return;
                }                
                if (b2csunderatleastvalueorg.IsChecked == true)
                {
                    // Built the same way as the typ 0 text, from UserData.es.atleast and today's
                    // two-digit month and four-digit year.
                    b2csuander1OutwardSummaryorg.WarningText_1 = "Records having GSTR-3B Taxable Value - GSTR-1 Taxable Value (Diff) <= " + UserData.es.atleast + " as per the " + DateTime.Today.Month.ToString("00") + DateTime.Today.Year.ToString() + " settings.";
                    i = 1;
                }
                if (b2csundermispanorg.IsChecked == true)
                {
                    b2csuander1OutwardSummaryorg.WarningText_2 = "The Ecom GSTIN does not match with the PAN number in State Settings E-com GSTIN.";
                    i = 2;
                }
                if (b2csunderposorg.IsChecked == true)
                {
                    b2csuander1OutwardSummaryorg.WarningText_3 = "PoS as per GSTR-1 is different from  GSTR-3B";
                    i = 3;
                }
                if (b2csunderinvtorg.IsChecked == true)
                {
                    b2csuander1OutwardSummaryorg.WarningText_4 = "Inter / Intra transaction tye is different in GSTR-1 and GSTR-3B";
                    i = 4;
                }
                if (b2csunderinvsorg.IsChecked == true)
                {
                    b2csuander1OutwardSummaryorg.WarningText_5 = "IGST as per GSTR-1 is lesser than GSTR-3B and CGST of GSTR-1 is greater than that in GSTR-3B";
                    i = 5;
                }
                if (b2csundergstnorg.IsChecked == true)
                {
                    b2csuander1OutwardSummaryorg.WarningText_6 = "The E-Com GSTIN appearing in GSTR-3B is inactive";
                    i = 6;
                }
                if (b2csundertyporg.IsChecked == true)
                {
                    b2csuander1OutwardSummaryorg.WarningText_7 = "Only taxable value is reported in GSTR-3B";
                    i = 7;
                }
                if (b2csunderecomfalseorg.IsChecked == true)
                {
                    b2csuander1OutwardSummaryorg.WarningText_8 = "There are taxable outward supplies through E-com GSTIN as per GSTR-3B but there are no records in GSTR-1";
                    i = 8;
                }
            }
            else if (typ == 3)
            {
                // Unlike typ 1, b2csothercondone is part of this all-clear test. It is the same
                // box that typ 1 reads, with no separate org box.
                if (b2csothertransactedecomorg.IsChecked == false && b2csotherigstposorg.IsChecked == false && b2csothercgstorg.IsChecked == false && b2csothersametypesorg.IsChecked == false && b2csothercondone.IsChecked == false)
                {
                    b2csuander1OutwardSummaryorg_other.WarningText = "";
                    return;
                }
                // Codes 9 to 13 are written to i as in typ 1, with the texts going to
                // b2csuander1OutwardSummaryorg_other.
                if (b2csothertransactedecomorg.IsChecked == true)
                {
                    b2csuander1OutwardSummaryorg_other.WarningText_1 = "Only taxable value is reported in GSTR-3B";
                    i = 9;
                }
                if (b2csotherigstposorg.IsChecked == true)
                {
                    b2csuander1OutwardSummaryorg_other.WarningText_2 = "IGST as per GST3B is more and PoS as per GSTR1 and GSTR3B is different";
                    i = 10;
                }
                if (b2csothercgstorg.IsChecked == true)
                {
                    b2csuander1OutwardSummaryorg_other.WarningText_3 = "CGST as per GSTR1 is greater than GSTR3B and PoS as per GSTR1 and GSTR3B is different";
                    i = 11;
                }
                if (b2csothersametypesorg.IsChecked == true)
                {
                    b2csuander1OutwardSummaryorg_other.WarningText_4 = "IGST does not appear in the summary but appears in the detail (vice versa)";
                    i = 12;
                }
                // Reads the same b2csothercondone box as typ 1, so checking it affects both the
                // other and the org other summaries.
                if (b2csothercondone.IsChecked == true)
                {
                    b2csuander1OutwardSummaryorg_other.WarningText_5 = "PoS in GSTR1 and GSTR 3B is same.";
                    i = 13;
                }
            }
        }
    }
}
