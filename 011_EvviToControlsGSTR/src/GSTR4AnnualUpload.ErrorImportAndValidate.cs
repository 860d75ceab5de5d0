/*
 * Imports a zipped error report for the annual return and copies its errors onto the matching rows
 * of four section grids (B2BOR, B2BR, B2BUR and IMPS). Those rows get an error code, a message and
 * the upload flag "E". Each section's tab is then colored red or black, and its grid is grouped by
 * that flag. Double-tapping an entry in the error grid clears and filters the matching section
 * grid and switches to its tab. The rest of the code keeps "Select All" check lists in step,
 * merges summary cells in pairs, and runs save-then-validate while numbering validation errors one
 * after another.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Syncfusion.Data;
using Syncfusion.Data.Extensions;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.Windows.Tools.Controls;
using Syncfusion.XlsIO;
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Media;
using EvviTo.API;
using EvviTo.Controls.Common;
using EvviTo.Core;
using static EvviTo.Core.SharedModel;
using EvviTo.JsonModels;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR4AnnualUpload.xaml
    /// </summary>
    public partial class GSTR4AnnualUpload : ApiUCBase
    {
        #region Properties and Method
        /// <summary>
        /// Asks for a .zip error report and unpacks it into the Temp folder. It reads the first
        /// file found there as JSON and passes the parsed status to MarkErrorInDataSource.
        /// </summary>
        private void btnImportError_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                OpenFileDialog ofd = new OpenFileDialog();
                ofd.Filter = @"Error Report File(*.zip) | *.zip";
                ofd.Title = "Select Error Report file ";
                if (ofd.ShowDialog().Equals(DialogResult.Cancel))
                {
                    return;
                }
                else
                {
                    // "Temp" is resolved against the application folder, not the current working
                    // directory. Every file in it is deleted before extraction, because
                    // ExtractToDirectory throws if an entry already exists there.
                    string strTempDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Temp");
                    if (!Directory.Exists(strTempDir)) Directory.CreateDirectory(strTempDir);
                    Array.ForEach(Directory.GetFiles(strTempDir), (path) => { File.Delete(path); });

                    ZipFile.ExtractToDirectory(ofd.FileName, strTempDir);
                    // Only the first file listed is used, so the report is expected to hold a
                    // single file. If the archive has no top-level file, jsonFile stays empty and
                    // File.ReadAllText throws, which the catch below logs.
                    string jsonFile = "";
                    foreach (var file in Directory.GetFiles(strTempDir))
                    {
                        jsonFile = file;
                        break;
                    }

                    // The notice is shown before the JSON is read, so it appears even when parsing
                    // then fails.
                    System.Windows.MessageBox.Show("This will extract the error file and mark the related entry in software for selected filing period in red color.");

                    // Parsed with the shared APITools.jsonSettings so the field mapping matches
                    // the other API JSON handled in the app.
                    var ErrorJson = JsonConvert.DeserializeObject<Gstr4AnnualReturnStatusJson>(File.ReadAllText(jsonFile), APITools.jsonSettings);
                    MarkErrorInDataSource(ErrorJson);
                }
            }
            catch (Exception ex)
            {
                // Failures are only logged; this handler shows the user no error message.
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Handles each of the four sections on its own. A section with listed errors has its
        /// matching rows marked, its tab turned red and its grid grouped by ctlUploadFlag. A
        /// section without errors has its grouping cleared and its tab set to black. So a report
        /// with errors only in b2br resets the other three tabs. Rows are matched by field values,
        /// not by invoice, so one error entry can mark many rows. A row matched by several entries
        /// keeps the code and message of the last one.
        /// </summary>
        private void MarkErrorInDataSource(Gstr4AnnualReturnStatusJson ReturnStatus)
        {
            try
            {
                if (ReturnStatus is null) return;

                if (ReturnStatus?.error_report?.b2bor?.Count > 0)
                {
                    foreach (var b2bor in ReturnStatus.error_report.b2bor)
                    {
                        // B2BOR rows are matched on place of supply alone. For example, an error
                        // entry with pos "29" marks every B2BOR row whose PlaceOfSupply is "29".
                        var b2borData = DataSource.B2BOR.Where(x => x.PlaceOfSupply == b2bor.pos).ToList();

                        if (b2borData != null)
                        {
                            foreach (var item in b2borData)
                            {
                                item.ErrorCode = b2bor.error_cd;
                                item.ErrorMessage = b2bor.error_msg;
                                item.ctlUploadFlag = "E";
                            }
                        }
                    }
                    TabB2BOR.Foreground = Brushes.Red;

                    // AutoExpandGroups is set here, so every flag group opens, not just the error
                    // group.
                    sfB2bor.ShowGroupDropArea = true;
                    sfB2bor.IsGroupDropAreaExpanded = true;
                    sfB2bor.AutoExpandGroups = true;
                    sfB2bor.GroupColumnDescriptions.Clear();
                    sfB2bor.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                }
                else
                {
                    sfB2bor.GroupColumnDescriptions.Clear();
                    TabB2BOR.Foreground = Brushes.Black;

                }
                if (ReturnStatus?.error_report?.b2br?.Count > 0)
                {
                    foreach (var b2b in ReturnStatus.error_report.b2br)
                    {
                        // An entry with a null itms list marks nothing. An entry with items marks
                        // rows by ctin and pos only. The query is repeated once per item and never
                        // looks at the item's contents.
                        if (b2b.itms != null)
                        {
                            foreach (var item in b2b.itms)
                            {
                                var b2bData = DataSource.B2BR.Where(x => x.Ctin == b2b.ctin && x.PlaceOfSupply == b2b.pos).ToList();
                                if (b2bData != null)
                                {
                                    foreach (var inv in b2bData)
                                    {
                                        inv.ErrorCode = b2b.error_cd;
                                        inv.ErrorMessage = b2b.error_msg;
                                        inv.ctlUploadFlag = "E";
                                    }
                                }
                            }
                        }
                    }
                    TabB2BR.Foreground = Brushes.Red;

                    sfB2br.ShowGroupDropArea = true;
                    sfB2br.IsGroupDropAreaExpanded = true;
                    sfB2br.GroupColumnDescriptions.Clear();
                    sfB2br.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });

                    // Picks one group to expand, counted from the end of View.Groups, based on
                    // which flags are now present. The counts run after marking, so rows just set
                    // to "E" are included. For example, with U, E and V all present and three
                    // groups, Count - 3 is index 0. With only U and E, Count - 2 is taken. In any
                    // other mix, the last group is taken.
                    Syncfusion.Data.Group group1 = null;

                    if (DataSource.B2BR.Where(x => x.ctlUploadFlag == "U").Count() > 0
                        && DataSource.B2BR.Where(x => x.ctlUploadFlag == "E").Count() > 0
                        && DataSource.B2BR.Where(x => x.ctlUploadFlag == "V").Count() > 0)
                    { group1 = sfB2br.View.Groups[sfB2br.View.Groups.Count - 3] as Syncfusion.Data.Group; }
                    else if (DataSource.B2BR.Where(x => x.ctlUploadFlag == "U").Count() > 0
                        && DataSource.B2BR.Where(x => x.ctlUploadFlag == "E").Count() > 0)
                    { group1 = sfB2br.View.Groups[sfB2br.View.Groups.Count - 2] as Syncfusion.Data.Group; }
                    else { group1 = sfB2br.View.Groups[sfB2br.View.Groups.Count - 1] as Syncfusion.Data.Group; }

                    // AutoExpandGroups is not set for this grid, so this group is the only one
                    // this code expands.
                    sfB2br.ExpandGroup(group1);
                }
                else
                {
                    sfB2br.GroupColumnDescriptions.Clear();
                    TabB2BR.Foreground = Brushes.Black;

                }

                if (ReturnStatus?.error_report?.b2bur?.Count > 0)
                {
                    foreach (var b2bur in ReturnStatus.error_report.b2bur)
                    {
                        // An unregistered-party row is marked only when all five fields match the
                        // error entry exactly: place of supply, reverse charge, trade name, supply
                        // type and counterparty PAN.
                        var b2burData = DataSource.B2BUR.Where(x => x.PlaceOfSupply == b2bur.pos && x.ReverseCharge == b2bur.rchrg
                        && x.TradeName == b2bur.trdnm && x.SupplyType == b2bur.sply_ty && x.CounterpartyPAN == b2bur.cpan).ToList();
                        if (b2burData != null)
                        {
                            foreach (var item in b2burData)
                            {
                                item.ErrorCode = b2bur.error_cd;
                                item.ErrorMessage = b2bur.error_msg;
                                item.ctlUploadFlag = "E";
                            }
                        }
                    }
                    TabB2BUR.Foreground = Brushes.Red;

                    sfB2bur.ShowGroupDropArea = true;
                    sfB2bur.IsGroupDropAreaExpanded = true;
                    sfB2bur.GroupColumnDescriptions.Clear();
                    sfB2bur.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                    // Uses the same group-index choice as the B2BR block above, applied to B2BUR
                    // flags.
                    Syncfusion.Data.Group group1 = null;

                    if (DataSource.B2BUR.Where(x => x.ctlUploadFlag == "U").Count() > 0
                        && DataSource.B2BUR.Where(x => x.ctlUploadFlag == "E").Count() > 0
                        && DataSource.B2BUR.Where(x => x.ctlUploadFlag == "V").Count() > 0)
                    { group1 = sfB2bur.View.Groups[sfB2bur.View.Groups.Count - 3] as Syncfusion.Data.Group; }
                    else if (DataSource.B2BUR.Where(x => x.ctlUploadFlag == "U").Count() > 0
                        && DataSource.B2BUR.Where(x => x.ctlUploadFlag == "E").Count() > 0)
                    { group1 = sfB2bur.View.Groups[sfB2bur.View.Groups.Count - 2] as Syncfusion.Data.Group; }
                    else { group1 = sfB2bur.View.Groups[sfB2bur.View.Groups.Count - 1] as Syncfusion.Data.Group; }
                    sfB2bur.ExpandGroup(group1);

                }
                else
                {
                    sfB2bur.GroupColumnDescriptions.Clear();
                    TabB2BUR.Foreground = Brushes.Black;

                }

                if (ReturnStatus?.error_report?.imps?.Count > 0)
                {
                    foreach (var imps in ReturnStatus.error_report.imps)
                    {
                        // IMPS entries need a non-null itms list. Rows are still matched on place
                        // of supply only, so the items' contents do not affect which rows are
                        // marked.
                        if (imps.itms != null)
                        {
                            var impsData = DataSource.Imps.Where(x => x.PlaceOfSupply == imps.pos).ToList();
                            if (impsData != null)
                            {
                                foreach (var inv in impsData)
                                {
                                    inv.ErrorCode = imps.error_cd;
                                    inv.ErrorMessage = imps.error_msg;
                                    inv.ctlUploadFlag = "E";
                                }
                            }
                        }
                    }
                    TabIMPS.Foreground = Brushes.Red;

                    sfImps.ShowGroupDropArea = true;
                    sfImps.IsGroupDropAreaExpanded = true;
                    sfImps.AutoExpandGroups = true;
                    sfImps.GroupColumnDescriptions.Clear();
                    sfImps.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                }
                else
                {
                    sfImps.GroupColumnDescriptions.Clear();
                    TabIMPS.Foreground = Brushes.Black;

                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// When the sender becomes selected, every other item except "Select All" is selected too.
        /// The sender's own content is not checked, so selecting any item that raises this event
        /// selects the whole list.
        /// </summary>
        private void CheckListBoxItem_Selected(object sender, RoutedEventArgs e)
        {
            try
            {
                CheckListBoxItem CheckItem = sender as CheckListBoxItem;
                CheckListBox parent = CheckItem.Parent as CheckListBox;
                if (CheckItem.IsSelected)
                {
                    foreach (CheckListBoxItem item in parent.Items)
                    {
                        if (item.Content.ToString() != "Select All")
                        {
                            // Items whose content ends in "A" are forced to unselected while
                            // LicenseVersion is false, so "Select All" never picks them in that
                            // case.
                            if (item.Content.ToString().EndsWith("A") && !LicenseVersion)
                            {
                                item.IsSelected = false;
                            }
                            else
                            {
                                item.IsSelected = true;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }
        /// <summary>
        /// When the sender is deselected, every item except "Select All" is cleared, mirroring the
        /// select handler above.
        /// </summary>
        private void CheckListBoxItem_Unselected(object sender, RoutedEventArgs e)
        {
            try
            {
                CheckListBoxItem CheckItem = sender as CheckListBoxItem;
                CheckListBox parent = CheckItem.Parent as CheckListBox;
                if (CheckItem.IsSelected != true)
                {
                    foreach (CheckListBoxItem item in parent.Items)
                    {
                        if (item.Content.ToString() != "Select All")
                        {
                            item.IsSelected = false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }
        /// <summary>
        /// Merges cells in the summary grid's first column in pairs, and only while
        /// DownloadDataPresent is true. For an odd row r, column 0 is covered from row r to row r +
        /// 1. So row 1 spans rows 1–2 and row 3 spans rows 3–4. Even rows keep their own cells.
        /// </summary>
        private void sfSummary_QueryCoveredRange(object sender, GridQueryCoveredRangeEventArgs e)
        {
            try
            {
                if (DownloadDataPresent)
                {
                    // An index of -1 means the query is outside the data cells, so those queries
                    // are left at the default.
                    if (e.RowColumnIndex.ColumnIndex == -1 || e.RowColumnIndex.RowIndex == -1)
                    {
                        return;
                    }
                    if (e.RowColumnIndex.ColumnIndex == 0)
                    {
                        if (e.RowColumnIndex.RowIndex % 2 > 0)
                        {
                            e.Range = new CoveredCellInfo(0, 0, e.RowColumnIndex.RowIndex, e.RowColumnIndex.RowIndex + 1);
                            e.Handled = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Maps the double-tapped error's SectionName to its grid. It removes the grouping added by
        /// MarkErrorInDataSource, so the filtered rows show as a flat list, then replaces any
        /// filters with BeginsWith filters built from the error's GSTIN and POS. A record that is
        /// not an ErrorModelNewReturn leaves err null. The switch then throws inside the try, and
        /// the catch logs it. Unknown section names do nothing.
        /// </summary>
        private async void sfError_CellDoubleTapped(object sender, GridCellDoubleTappedEventArgs e)
        {
            var err = e.Record as ErrorModelNewReturn;

            try
            {
                switch (err.SectionName)
                {

                    case "B2BOR":
                        sfB2bor.GroupColumnDescriptions.Clear();
                        sfB2bor.ClearFilters();
                        sfB2bor.Columns["CTIN"].FilterPredicates.Add(new Syncfusion.Data.FilterPredicate() { FilterType = Syncfusion.Data.FilterType.BeginsWith, FilterValue = err?.GSTIN?.ToString() ?? "" });
                        sfB2bor.Columns["PlaceOfSupply"].FilterPredicates.Add(new Syncfusion.Data.FilterPredicate() { FilterType = Syncfusion.Data.FilterType.BeginsWith, FilterValue = err?.POS?.ToString() ?? "" });
                        sfB2bor.View.RefreshFilter();
                        // The tab index is changed only after the filter is refreshed and this 100
                        // ms wait has passed.
                        await Task.Delay(100);
                        selectedTabIndex = 3;
                        break;
                    case "B2BR":
                        sfB2br.GroupColumnDescriptions.Clear();
                        sfB2br.ClearFilters();
                        sfB2br.Columns["CTIN"].FilterPredicates.Add(new Syncfusion.Data.FilterPredicate() { FilterType = Syncfusion.Data.FilterType.BeginsWith, FilterValue = err?.GSTIN?.ToString() ?? "" });
                        sfB2br.Columns["PlaceOfSupply"].FilterPredicates.Add(new Syncfusion.Data.FilterPredicate() { FilterType = Syncfusion.Data.FilterType.BeginsWith, FilterValue = err?.POS?.ToString() ?? "" });
                        sfB2br.View.RefreshFilter();
                        await Task.Delay(100);
                        selectedTabIndex = 4;
                        break;
                    case "B2BUR":
                        sfB2bur.GroupColumnDescriptions.Clear();
                        sfB2bur.ClearFilters();
                        // For unregistered parties, the error's GSTIN value is matched against the
                        // PANNumber column.
                        sfB2bur.Columns["PANNumber"].FilterPredicates.Add(new Syncfusion.Data.FilterPredicate() { FilterType = Syncfusion.Data.FilterType.BeginsWith, FilterValue = err?.GSTIN?.ToString() ?? "" });
                        sfB2bur.Columns["PlaceOfSupply"].FilterPredicates.Add(new Syncfusion.Data.FilterPredicate() { FilterType = Syncfusion.Data.FilterType.BeginsWith, FilterValue = err?.POS?.ToString() ?? "" });
                        sfB2bur.View.RefreshFilter();
                        await Task.Delay(100);
                        selectedTabIndex = 5;
                        break;
                    case "IMPS":
                        sfImps.GroupColumnDescriptions.Clear();
                        sfImps.ClearFilters();
                        // IMPS rows are filtered by place of supply only, since its errors carry
                        // no party identifier here.
                        sfImps.Columns["PlaceOfSupply"].FilterPredicates.Add(new Syncfusion.Data.FilterPredicate() { FilterType = Syncfusion.Data.FilterType.BeginsWith, FilterValue = err?.POS?.ToString() ?? "" });
                        sfImps.View.RefreshFilter();
                        await Task.Delay(100);
                        selectedTabIndex = 6;
                        break;
                }
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }
        #endregion

        /// <summary>
        /// Clears earlier schema errors, then awaits each step in turn, so validation starts only
        /// after both saves have finished.
        /// </summary>
        private async void btnValidate_Click(object sender, RoutedEventArgs e)
        {
            if (SchemaErrorList != null && SchemaErrorList.Count > 0) SchemaErrorList.Clear();

            await SaveGSTR4AnnualData();
            await SaveReturnStatusData();
            await ValidateData(false);

        }

        /// <summary>
        /// Appends one entry to ValidationErrorList, numbered with the running ErrorSNo. A null or
        /// empty message is ignored and does not use up a number. For example, with ErrorSNo at 5,
        /// the new entry gets SNo 5 and ErrorSNo becomes 6.
        /// </summary>
        public void AddErrorToValidationErrorList(string SectionName, string GSTIN, string POS, string ValidationError)
        {
            if (!string.IsNullOrEmpty(ValidationError))
            {
                var error = new ErrorModelNewReturn();
                error.SNo = ErrorSNo;
                error.SectionName = SectionName;
                error.GSTIN = GSTIN;
                error.POS = POS;
                error.ValidationError = ValidationError;

                ValidationErrorList.Add(error);
                ErrorSNo++;
            }
        }
    }
}
