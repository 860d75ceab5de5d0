/*
 * Takes the error report returned for an ITC-04 upload and marks the rejected rows in the five
 * grids of this screen. The five grids are MandufacturetoJobWorker, JobWorkertoManufacture and the
 * Table5A, Table5B and Table5C collections. In each section, the error entries are matched against
 * rows in DataSource by the fields the rows were uploaded with. Each matched row takes the entry's
 * error code and message and the upload flag "E". A section with errors turns its tab red and
 * groups its grid by upload flag with one group expanded. A section without errors loses its
 * grouping, and its tab turns black.
 */
using GenerateUDIN;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Syncfusion.Data;
using Syncfusion.Data.Extensions;
using Syncfusion.UI.Xaml.Grid;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using EvviTo.API;
using EvviTo.Controls.Common;
using static EvviTo.Core.Itc04;
using EvviTo.JsonModels;
using static EvviTo.JsonModels.Itc04Json;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for ITC04Upload.xaml
    /// </summary>
    public partial class ITC04Upload : ApiUCBase
    {
        #region Methods
        /// <summary>
        /// Works on rows already held in DataSource and on the WPF grids and tabs bound to them, so
        /// it runs on the UI thread. The five sections run in a fixed order inside one try block.
        /// It returns nothing and reports failures only through the logger.
        /// </summary>
        private void MarkErrorInDataSource(Itc04ReturnStatusJson ReturnStatus)
        {
            // A null status leaves every grid and tab as it was. An empty report is different: it
            // clears the grouping of all five grids and turns all five tabs black.
            if (ReturnStatus == null)
                return;
            try
            {
                // Null-conditional access makes a missing error_report, ITC04 or m2jw list count
                // as no errors, which takes the else branch below.
                if (ReturnStatus?.error_report?.ITC04?.m2jw?.Count > 0)
                {
                    // Dates are compared as text in dd-MM-yyyy form, and challan numbers are
                    // trimmed on the row side only, so a row numbered "C1 " matches an entry "C1".
                    // For example, an item with txval, tx_c, tx_s and tx_i all 0 matches a row
                    // whose taxable value and three rates are all null.
                    foreach (var m2jw in ReturnStatus.error_report.ITC04.m2jw)
                    {
                        // A row matches only when the entry as it was uploaded carries it: same
                        // job worker, state, challan number and date, and one of its items with
                        // the row's taxable value and tax rates (a missing amount counts as 0).
                        var itc = DataSource.MandufacturetoJobWorker.Where(mw => (mw.CTIN ?? "") == (m2jw.ctin ?? "") && (mw.ChallanNum ?? "").Trim() == m2jw.chnum && mw.ChallanDate?.ToString("dd-MM-yyyy") == m2jw.chdt && (m2jw.itms?.Any(i => i.txval == (mw.TaxableValue ?? 0) && i.tx_c == (mw.CGSTTaxRate ?? 0) && i.tx_s == (mw.SGSTTaxRate ?? 0) && i.tx_i == (mw.IGSTTaxRate ?? 0)) ?? false) && (string.IsNullOrEmpty(mw.JobWorkerStateCode) || mw.JobWorkerStateCode == m2jw.jw_stcd)).ToList();
                        // Every matched row is updated, so one error entry may mark several rows.
                        // A row matched by more than one entry keeps the code and message of the
                        // last of them.
                        foreach (var dataitem in itc)
                        {
                            dataitem.ErrorCode = m2jw.error_cd;
                            dataitem.ErrorMessage = m2jw.error_msg;
                            // Setting ctlUploadFlag to "E" places these rows in a group of their
                            // own once the grid is grouped by that column below.
                            dataitem.ctlUploadFlag = "E";
                            // The row's ActionFlag is blanked only when the view mode contains
                            // "Save"; in other modes it is kept.
                            if (DataSource.ViewMode.Contains("Save"))
                                dataitem.ActionFlag = "";
                        }
                    }
                    // The tab turns red once the section has entries, even if none of them matched
                    // a row.
                    tabmfgtojw.Foreground = Brushes.Red;
                    this.sfMfgtojw.ShowGroupDropArea = true;
                    this.sfMfgtojw.IsGroupDropAreaExpanded = true;
                    // Grouping is cleared before it is added, so repeated calls with errors do not
                    // stack the same group description more than once.
                    this.sfMfgtojw.GroupColumnDescriptions.Clear();
                    // Grouping by ctlUploadFlag gives one group per distinct flag value among the
                    // rows. View.Groups is read only after this, so the positions used below refer
                    // to these groups.
                    this.sfMfgtojw.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                    Group grp = null;
                    bool groupFound = false;

                    // The P, U and R tests are nested, so a missing P or U skips the R test. Each
                    // test enumerates the whole collection.
                    if (DataSource.MandufacturetoJobWorker.Where(j => j.ctlUploadFlag == "P").Count() > 0)
                    {
                        if (DataSource.MandufacturetoJobWorker.Where(j => j.ctlUploadFlag == "U").Count() > 0)
                        {
                            if (DataSource.MandufacturetoJobWorker.Where(j => j.ctlUploadFlag == "R").Count() > 0)
                            {
                                grp = sfMfgtojw.View.Groups[sfMfgtojw.View.Groups.Count - 3] as Group; groupFound = true;
                            }
                        }
                    }
                    if (!groupFound && DataSource.MandufacturetoJobWorker.Where(j => j.ctlUploadFlag == "I").Count() > 0)
                    {
                        if (DataSource.MandufacturetoJobWorker.Where(j => j.ctlUploadFlag == "F").Count() > 0)
                        {
                            grp = sfMfgtojw.View.Groups[sfMfgtojw.View.Groups.Count - 2] as Group; groupFound = true;
                        }
                    }
                    // Neither set was fully present, so the last group is used.
                    if (!groupFound)
                        grp = sfMfgtojw.View.Groups[sfMfgtojw.View.Groups.Count - 1] as Group;
                    this.sfMfgtojw.ExpandGroup(grp);
                }

                else
                {
                    // No m2jw errors: grouping is removed and the tab is shown black. Rows flagged
                    // "E" by an earlier call keep their flag, code and message, because nothing
                    // here resets them.
                    this.sfMfgtojw.GroupColumnDescriptions.Clear();
                    tabmfgtojw.Foreground = Brushes.Black;
                }
                // The j2m section repeats the same steps on JobWorkertoManufacture, sfjwtomfd and
                // tabjwtomfg.
                if (ReturnStatus?.error_report?.ITC04?.j2m?.Count > 0)
                {
                    // Unlike the other sections, the state code here must match exactly, with null
                    // on either side read as empty. A row without a state code therefore matches
                    // only an entry without one.
                    foreach (var j2m in ReturnStatus.error_report.ITC04.j2m)
                    {
                        // The old-form entry carries the original challan at its head and the
                        // taxable value in its items.
                        var itc = DataSource.JobWorkertoManufacture.Where(jw => (jw.OriginalChallanNum ?? "").Trim() == j2m.o_chnum && jw.OriginalChallanDate?.ToString("dd-MM-yyyy") == j2m.o_chdt && (j2m.itms?.Any(i => i.txval == (jw.TaxableValue ?? 0)) ?? false) && (jw.CTIN ?? "") == (j2m.ctin ?? "") && (jw.StateCode ?? "") == (j2m.jw_stcd ?? "")).ToList();
                        foreach (var dataitem in itc)
                        {
                            dataitem.ErrorCode = j2m.error_cd;
                            dataitem.ErrorMessage = j2m.error_msg;
                            dataitem.ctlUploadFlag = "E";
                            if (DataSource.ViewMode.Contains("Save"))
                                dataitem.ActionFlag = "";
                        }
                    }
                    // Red is set once per section after all of its entries are applied.
                    tabjwtomfg.Foreground = Brushes.Red;
                    this.sfjwtomfd.ShowGroupDropArea = true;
                    this.sfjwtomfd.IsGroupDropAreaExpanded = true;
                    this.sfjwtomfd.GroupColumnDescriptions.Clear();
                    this.sfjwtomfd.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                    Group grp = null;
                    bool groupFound = false;

                    // The same choice of group as for sfMfgtojw, taken from the flags in
                    // JobWorkertoManufacture.
                    if (DataSource.JobWorkertoManufacture.Where(j => j.ctlUploadFlag == "P").Count() > 0)
                    {
                        if (DataSource.JobWorkertoManufacture.Where(j => j.ctlUploadFlag == "U").Count() > 0)
                        {
                            if (DataSource.JobWorkertoManufacture.Where(j => j.ctlUploadFlag == "R").Count() > 0)
                            {
                                grp = sfjwtomfd.View.Groups[sfjwtomfd.View.Groups.Count - 3] as Group; groupFound = true;
                            }
                        }
                    }
                    if (!groupFound && DataSource.JobWorkertoManufacture.Where(j => j.ctlUploadFlag == "I").Count() > 0)
                    {
                        if (DataSource.JobWorkertoManufacture.Where(j => j.ctlUploadFlag == "F").Count() > 0)
                        {
                            grp = sfjwtomfd.View.Groups[sfjwtomfd.View.Groups.Count - 2] as Group; groupFound = true;
                        }
                    }
                    if (!groupFound)
                        grp = sfjwtomfd.View.Groups[sfjwtomfd.View.Groups.Count - 1] as Group;
                    this.sfjwtomfd.ExpandGroup(grp);
                }

                else
                {
                    this.sfjwtomfd.GroupColumnDescriptions.Clear();
                    tabjwtomfg.Foreground = Brushes.Black;
                }
                // Table 5A errors are matched on the job worker and the item (original challan,
                // job worker challan and quantity) it was uploaded with.
                if (ReturnStatus?.error_report?.ITC04?.table5A?.Count > 0)
                {
                    // Each entry's items list is searched for one item matching the row. An entry
                    // whose items list is null marks nothing, because the test falls back to
                    // false.
                    foreach (var j2m in ReturnStatus.error_report.ITC04.table5A)
                    {
                        // A row with an empty state code matches an entry from any state. A row
                        // with no original challan date matches only an item whose date is null or
                        // empty. A null Quantity counts as 0.
                        var itc = DataSource.JobWorkertoManufacture_Table5A.Where(jw => (jw.CTIN ?? "") == (j2m.ctin ?? "") && (string.IsNullOrEmpty(jw.StateCode) || jw.StateCode == j2m.jw_stcd) && (j2m.items?.Any(i => (i.o_chnum ?? "") == (jw.OriginalChallanNum ?? "").Trim() && (i.o_chdt ?? "") == (jw.OriginalChallanDate?.ToString("dd-MM-yyyy") ?? "") && (i.jw2_chnum ?? "") == (jw.JobWorkerChallanNum ?? "") && i.qty == (jw.Quantity ?? 0)) ?? false)).ToList();
                        foreach (var dataitem in itc)
                        {
                            dataitem.ErrorCode = j2m.error_cd;
                            dataitem.ErrorMessage = j2m.error_msg;
                            dataitem.ctlUploadFlag = "E";
                            if (DataSource.ViewMode.Contains("Save"))
                                dataitem.ActionFlag = "";
                        }
                    }
                    // Red marks table 5A once the report has entries for it.
                    tabTable5A.Foreground = Brushes.Red;
                    this.sfTable5A.ShowGroupDropArea = true;
                    this.sfTable5A.IsGroupDropAreaExpanded = true;
                    this.sfTable5A.GroupColumnDescriptions.Clear();
                    this.sfTable5A.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                    Group grp = null;
                    bool groupFound = false;

                    // The same choice of group as for the other grids, taken from the flags in
                    // JobWorkertoManufacture_Table5A.
                    if (DataSource.JobWorkertoManufacture_Table5A.Where(j => j.ctlUploadFlag == "P").Count() > 0)
                    {
                        if (DataSource.JobWorkertoManufacture_Table5A.Where(j => j.ctlUploadFlag == "U").Count() > 0)
                        {
                            if (DataSource.JobWorkertoManufacture_Table5A.Where(j => j.ctlUploadFlag == "R").Count() > 0)
                            {
                                grp = sfTable5A.View.Groups[sfTable5A.View.Groups.Count - 3] as Group; groupFound = true;
                            }
                        }
                    }
                    if (!groupFound && DataSource.JobWorkertoManufacture_Table5A.Where(j => j.ctlUploadFlag == "I").Count() > 0)
                    {
                        if (DataSource.JobWorkertoManufacture_Table5A.Where(j => j.ctlUploadFlag == "F").Count() > 0)
                        {
                            grp = sfTable5A.View.Groups[sfTable5A.View.Groups.Count - 2] as Group; groupFound = true;
                        }
                    }
                    if (!groupFound)
                        grp = sfTable5A.View.Groups[sfTable5A.View.Groups.Count - 1] as Group;
                    this.sfTable5A.ExpandGroup(grp);
                }

                else
                {
                    // No table 5A errors: grouping is removed and the tab is shown black, but
                    // earlier "E" flags stay on the rows.
                    this.sfTable5A.GroupColumnDescriptions.Clear();
                    tabTable5A.Foreground = Brushes.Black;
                }
                // Table 5B uses the same items list, fields and matching as table 5A, against
                // JobWorkertoManufacture_Table5B.
                if (ReturnStatus?.error_report?.ITC04?.table5B?.Count > 0)
                {
                    foreach (var j2m in ReturnStatus.error_report.ITC04.table5B)
                    {
                        // The original challan number is trimmed on the row side only, while the
                        // job worker challan number is compared untrimmed.
                        var itc = DataSource.JobWorkertoManufacture_Table5B.Where(jw => (jw.CTIN ?? "") == (j2m.ctin ?? "") && (string.IsNullOrEmpty(jw.StateCode) || jw.StateCode == j2m.jw_stcd) && (j2m.items?.Any(i => (i.o_chnum ?? "") == (jw.OriginalChallanNum ?? "").Trim() && (i.o_chdt ?? "") == (jw.OriginalChallanDate?.ToString("dd-MM-yyyy") ?? "") && (i.jw2_chnum ?? "") == (jw.JobWorkerChallanNum ?? "") && i.qty == (jw.Quantity ?? 0)) ?? false)).ToList();
                        foreach (var dataitem in itc)
                        {
                            dataitem.ErrorCode = j2m.error_cd;
                            dataitem.ErrorMessage = j2m.error_msg;
                            dataitem.ctlUploadFlag = "E";
                            if (DataSource.ViewMode.Contains("Save"))
                                dataitem.ActionFlag = "";
                        }
                    }
                    // Red marks table 5B once the report has entries for it.
                    tabTable5B.Foreground = Brushes.Red;
                    this.sfTable5B.ShowGroupDropArea = true;
                    this.sfTable5B.IsGroupDropAreaExpanded = true;
                    this.sfTable5B.GroupColumnDescriptions.Clear();
                    this.sfTable5B.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                    Group grp = null;
                    bool groupFound = false;

                    // The same choice of group, taken from the flags in
                    // JobWorkertoManufacture_Table5B.
                    if (DataSource.JobWorkertoManufacture_Table5B.Where(j => j.ctlUploadFlag == "P").Count() > 0)
                    {
                        if (DataSource.JobWorkertoManufacture_Table5B.Where(j => j.ctlUploadFlag == "U").Count() > 0)
                        {
                            if (DataSource.JobWorkertoManufacture_Table5B.Where(j => j.ctlUploadFlag == "R").Count() > 0)
                            {
                                grp = sfTable5B.View.Groups[sfTable5B.View.Groups.Count - 3] as Group; groupFound = true;
                            }
                        }
                    }
                    if (!groupFound && DataSource.JobWorkertoManufacture_Table5B.Where(j => j.ctlUploadFlag == "I").Count() > 0)
                    {
                        if (DataSource.JobWorkertoManufacture_Table5B.Where(j => j.ctlUploadFlag == "F").Count() > 0)
                        {
                            grp = sfTable5B.View.Groups[sfTable5B.View.Groups.Count - 2] as Group; groupFound = true;
                        }
                    }
                    if (!groupFound)
                        grp = sfTable5B.View.Groups[sfTable5B.View.Groups.Count - 1] as Group;
                    this.sfTable5B.ExpandGroup(grp);
                }

                else
                {
                    // No table 5B errors: grouping is removed and the tab is shown black.
                    this.sfTable5B.GroupColumnDescriptions.Clear();
                    tabTable5B.Foreground = Brushes.Black;
                }
                // Table 5C is read from itms rather than items. It matches the invoice number
                // where tables 5A and 5B match the job worker challan number.
                if (ReturnStatus?.error_report?.ITC04?.table5C?.Count > 0)
                {
                    foreach (var j2m in ReturnStatus.error_report.ITC04.table5C)
                    {
                        // As in tables 5A and 5B, an empty state code on the row matches any
                        // entry, and a null Quantity counts as 0.
                        var itc = DataSource.JobWorkertoManufacture_Table5C.Where(jw => (jw.CTIN ?? "") == (j2m.ctin ?? "") && (string.IsNullOrEmpty(jw.StateCode) || jw.StateCode == j2m.jw_stcd) && (j2m.itms?.Any(i => (i.o_chnum ?? "") == (jw.OriginalChallanNum ?? "").Trim() && (i.o_chdt ?? "") == (jw.OriginalChallanDate?.ToString("dd-MM-yyyy") ?? "") && (i.inum ?? "") == (jw.InvoiceNo ?? "") && i.qty == (jw.Quantity ?? 0)) ?? false)).ToList();
                        foreach (var dataitem in itc)
                        {
                            dataitem.ErrorCode = j2m.error_cd;
                            dataitem.ErrorMessage = j2m.error_msg;
                            dataitem.ctlUploadFlag = "E";
                            if (DataSource.ViewMode.Contains("Save"))
                                dataitem.ActionFlag = "";
                        }
                    }
                    // Red marks table 5C once the report has entries for it.
                    tabTable5C.Foreground = Brushes.Red;
                    this.sfTable5C.ShowGroupDropArea = true;
                    this.sfTable5C.IsGroupDropAreaExpanded = true;
                    this.sfTable5C.GroupColumnDescriptions.Clear();
                    this.sfTable5C.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                    Group grp = null;
                    bool groupFound = false;

                    // The same choice of group, taken from the flags in
                    // JobWorkertoManufacture_Table5C.
                    if (DataSource.JobWorkertoManufacture_Table5C.Where(j => j.ctlUploadFlag == "P").Count() > 0)
                    {
                        if (DataSource.JobWorkertoManufacture_Table5C.Where(j => j.ctlUploadFlag == "U").Count() > 0)
                        {
                            if (DataSource.JobWorkertoManufacture_Table5C.Where(j => j.ctlUploadFlag == "R").Count() > 0)
                            {
                                grp = sfTable5C.View.Groups[sfTable5C.View.Groups.Count - 3] as Group; groupFound = true;
                            }
                        }
                    }
                    if (!groupFound && DataSource.JobWorkertoManufacture_Table5C.Where(j => j.ctlUploadFlag == "I").Count() > 0)
                    {
                        if (DataSource.JobWorkertoManufacture_Table5C.Where(j => j.ctlUploadFlag == "F").Count() > 0)
                        {
                            grp = sfTable5C.View.Groups[sfTable5C.View.Groups.Count - 2] as Group; groupFound = true;
                        }
                    }
                    if (!groupFound)
                        grp = sfTable5C.View.Groups[sfTable5C.View.Groups.Count - 1] as Group;
                    this.sfTable5C.ExpandGroup(grp);
                }

                else
                {
                    // No table 5C errors: grouping is removed and the tab is shown black.
                    this.sfTable5C.GroupColumnDescriptions.Clear();
                    tabTable5C.Foreground = Brushes.Black;
                }
            }
            catch (Exception ex)
            {
                // Logging is the only handling: the method returns normally, leaving sections
                // already processed changed and later sections unchanged.
                Logger.Error(ex);
            }
        }
        #endregion
    }
}
