/*
 * Loads the GSTR4A record for the current taxpayer, filing period and view mode, or creates an
 * empty one, and binds it as DataSource. Tabs are then bolded for each schedule that holds a
 * non-blank row. A JSON file can replace that record after its GSTIN and period are checked, its
 * schedules are rebuilt through GSTR4ATool, and the record is saved through SaveGSTR4AData. Other
 * handlers keep the session period in step with the control, limit FY choice in demo mode, drive
 * "Select All" in check lists and merge summary cells in pairs.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Entity;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Xml.Serialization;
using EvviTo.API;
using EvviTo.Controls;
using EvviTo.Core;
using EvviTo.JsonModels;
using Syncfusion.XlsIO;
using System.Windows.Forms;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.Windows.Tools.Controls;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR4AUpload.xaml
    /// </summary>
    public partial class GSTR4AUpload : ApiUCBase
    {
        /// <summary>
        /// Copies the control's filing period and FY into the session when it loads, so later
        /// session calls use the period shown on screen; without a session nothing happens.
        /// </summary>
        private void ApiUCBase_Loaded(object sender, RoutedEventArgs e)
        {
            if (GstSession != null)
            {
                GstSession.ReturnPeriod = this.FilingPeriod;
                GstSession.ReturnFilingFY = this.FY;
            }
        }
        /// <summary>
        /// Looks up the one GSTR4A row keyed by taxpayer, filing period and view mode, and creates
        /// and saves an empty row when none exists, so after a successful call DataSource and
        /// Gstr4AId are both set. It returns at once, without touching InProgress, if the context,
        /// period or view mode is missing.
        /// </summary>
        public async Task LoadGSTR4AData()
        {
            try
            {
                if (DatabaseContext == null || String.IsNullOrEmpty(FilingPeriod) || string.IsNullOrEmpty(ViewMode))
                    return;
                // License availability is rechecked for the selected FY on every load, so
                // LicenseVersion follows FY changes before the data is read.
                LicenseVersion = Shared.CheckFYLicenseAvailable(LicenseYear, FY, this.LicenseVersion);
                Logger.Debug("Entered LoadGSTR4AData");
                InProgress = true;
                ProgressPanel.progressText = "Loading...";
                // The short delay yields to the dispatcher so the "Loading..." text can render
                // before the query blocks the view.
                await Task.Delay(100);

                var v = await DatabaseContext.dbGstr4A.Where(s => s.ClientId == TaxPayerID && s.FilingPeriod == FilingPeriod && s.ViewMode == ViewMode).FirstOrDefaultAsync();
                var ds = v; if (ds != null)
                {
                    this.Gstr4AId = ds.Gstr4AId;
                    ProgressPanel.dbLastAction = "GSTR4A Loaded for " + FilingPeriod;
                }
                else
                {
                    // Saving the new row at once lets the database assign its Gstr4AId, which is
                    // copied into Gstr4AId below.
                    ds = DatabaseContext.dbGstr4A.Create();
                    ds.ClientId = this.TaxPayerID;
                    ds.FilingPeriod = this.FilingPeriod;
                    ds.GSTIN = this.GSTIN;
                    ds.ViewMode = ViewMode;
                    DatabaseContext.dbGstr4A.Add(ds);
                    await DatabaseContext.SaveChangesAsync();
                    this.Gstr4AId = ds.Gstr4AId;
                    ProgressPanel.dbLastAction = "Gstr4A Loaded for " + FilingPeriod;
                }
                // GSTIN is reassigned on both paths, so a row read from the database carries the
                // control's current GSTIN.
                ds.GSTIN = GSTIN;
                DataSource = ds;
                LoadTotal(this);
                InProgress = true;
                (sfB2b.GroupColumnDescriptions).Clear();
                (sfB2ba.GroupColumnDescriptions).Clear();
                (sfCdnr.GroupColumnDescriptions).Clear();
                (sfCdnra.GroupColumnDescriptions).Clear();
                (sfTds.GroupColumnDescriptions).Clear();
                // Tab colour resets have their own empty catch so that a failure there cannot stop
                // MarkSchedulesWithData from running.
                try
                {
                    TabB2B.Foreground = Brushes.Black;
                    TabB2BA.Foreground = Brushes.Black;
                    TabCDNR.Foreground = Brushes.Black; TabCDNRA.Foreground = Brushes.Black;
                    TabTds.Foreground = Brushes.Black;
                }
                catch { }
                MarkSchedulesWithData(DataSource);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }

            // Runs after the catch, so the progress state clears whether the load succeeded or was
            // logged as an error.
            InProgress = false;
        }
        /// <summary>
        /// When LicenseYear is empty or contains "DEMO", the first four characters of FY and of the
        /// previous FY are parsed as start years, and an FY that starts before the previous one is
        /// rejected with a message and reset to the current FY.
        /// </summary>
        private void FYSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (!string.IsNullOrEmpty(FY))
                    if (string.IsNullOrEmpty(LicenseYear) || LicenseYear?.ToUpper()?.Contains("DEMO") == true)
                        if (!string.IsNullOrEmpty(FY))
                            if (Convert.ToInt32(FY.Substring(0, 4)) < Convert.ToInt32(Shared.GetPrevFY().Substring(0, 4)))
                            {
                                System.Windows.Forms.MessageBox.Show("In Demo / Free Version, you can work for Current and Previous FY only. For Other FY support purchase License Version. Contact Northwind Tax Solutions Ltd., Springfield at 555-0100");
                                this.FY = Shared.GetCurrFY();
                                // After a reset, FYChanged is raised only when Month is not "00";
                                // the return then skips the event raised at the end.
                                if (this.Month != "00")
                                    FYChanged?.Invoke(sender, e);
                                return;
                            }
            }
            catch { }
            // An FY that fails to parse, for example one shorter than four characters, is
            // swallowed by the catch above and passed on as if accepted.
            FYChanged?.Invoke(sender, e);
        }
        /// <summary>
        /// LoadGSTR4AData logs its own exceptions, so LoadDataCompleted still fires after a failed
        /// load.
        /// </summary>
        private async void btnLoad_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                LoadDataBegin?.Invoke(this, null);
                await LoadGSTR4AData();
                LoadDataCompleted?.Invoke(this, null);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        /// <summary>
        /// Each tab is first reset to regular weight and is bolded only if its schedule has at
        /// least one row that is not blank. Blank means every listed reference field is null and
        /// every listed amount is null, zero or negative, so a row whose only value is a negative
        /// taxable value still counts as blank. Each bolded tab's grid is set back to regular
        /// weight so that the grid text stays regular.
        /// </summary>
        private void MarkSchedulesWithData(EvviTo.Core.GSTR4A dsGSTR4A)
        {
            try
            {
                TabB2B.FontWeight = FontWeights.Regular;
                TabB2BA.FontWeight = FontWeights.Regular;
                TabCDNR.FontWeight = FontWeights.Regular;
                TabCDNRA.FontWeight = FontWeights.Regular;
                TabTds.FontWeight = FontWeights.Regular;
                if (dsGSTR4A != null && (dsGSTR4A.B2B?.Where(x => !(x.Ctin == null && x.PlaceOfSupply == null && x.ReverseCharge == null && x.InvoiceNumber == null && x.InvoiceType == null && (x.InvoiceValue ?? 0) <= 0 && (x.Rate ?? 0) <= 0 && (x.TaxableValue ?? 0) <= 0))?.Count() ?? 0) > 0)
                {
                    TabB2B.FontWeight = FontWeights.Bold; this.sfB2b.FontWeight = FontWeights.Regular;
                }
                if (dsGSTR4A != null && (dsGSTR4A.B2BA?.Where(x => !(x.Ctin == null && x.PlaceOfSupply == null && x.CounterPartyFilingStatus == null && x.OriginalInvoiceNumber == null && x.OriginalInvoiceDate == null && x.InvoiceNumber == null && x.InvoiceDate == null && x.InvoiceType == null && x.ReverseCharge == null && (x.Rate ?? 0) <= 0 && (x.TaxableValue ?? 0) <= 0))?.Count() ?? 0) > 0)
                {
                    TabB2BA.FontWeight = FontWeights.Bold; this.sfB2ba.FontWeight = FontWeights.Regular;
                }
                if (dsGSTR4A != null && (dsGSTR4A.CDNR?.Where(x => !(x.Ctin == null && x.ReverseCharge == null && x.PlaceOfSupply == null && x.CounterPartyFilingStatus == null && x.NoteType == null && x.NoteNumber == null && (x.Rate ?? 0) <= 0 && (x.TaxableValue ?? 0) <= 0))?.Count() ?? 0) > 0)
                {
                    TabCDNR.FontWeight = FontWeights.Bold; this.sfCdnr.FontWeight = FontWeights.Regular;
                }
                if (dsGSTR4A != null && (dsGSTR4A.CDNRA?.Where(x => !(x.Ctin == null && x.CounterPartyFilingStatus == null && x.OriginalCreditNoteNumber == null && x.OriginalCreditNoteDate == null && x.NoteNumber == null && x.NoteDate == null && x.NoteType == null && (x.TotalNoteValue ?? 0) <= 0 && x.InvoiceNumber == null && x.InvoiceDate == null && x.InvoiceNumber == null && x.PlaceOfSupply == null && x.ReverseCharge == null && (x.Rate ?? 0) <= 0 && (x.TaxableValue ?? 0) <= 0 && (x.IgstAmount ?? 0) <= 0 && (x.CessAmount ?? 0) <= 0))?.Count() ?? 0) > 0)
                {
                    TabCDNRA.FontWeight = FontWeights.Bold; this.sfCdnra.FontWeight = FontWeights.Regular;
                }
                // A TDS row counts when it has a Gstin or a positive deducted, CGST or SGST
                // amount.
                if ((dsGSTR4A.TDS?.Where(x => !(x.Gstin == null && (x.AmountDeducted ?? 0) <= 0 && (x.CgstAmount ?? 0) <= 0 && (x.SgstAmount ?? 0) <= 0))?.Count() ?? 0) > 0)
                {
                    TabTds.FontWeight = FontWeights.Bold; this.sfTds.FontWeight = FontWeights.Regular;
                }
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, this.ProgressPanel); ;
            }
        }
        /// <summary>
        /// Selecting the item that raises this event selects every entry except "Select All". When
        /// LicenseVersion is false, entries whose text ends in "A" are instead forced to
        /// unselected.
        /// </summary>
        private void CheckListBoxItem_Selected(object sender, RoutedEventArgs e)
        {
            try
            {
                CheckListBoxItem item = sender as CheckListBoxItem;
                CheckListBox control = item.Parent as CheckListBox;
                // Checking whether the CheckListBoxItem is selected or not.
                if (item.IsSelected)
                {
                    foreach (CheckListBoxItem i in control.Items)
                    {
                        if (i.Content.ToString() != "Select All")
                        {
                            if (i.Content.ToString().EndsWith("A") && !LicenseVersion)
                                i.IsSelected = false;
                            else
                                i.IsSelected = true;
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
        /// Unselecting the item that raises this event clears every entry except "Select All".
        /// </summary>
        private void CheckListBoxItem_Unselected(object sender, RoutedEventArgs e)
        {
            try
            {
                CheckListBoxItem item = sender as CheckListBoxItem;
                CheckListBox control = item.Parent as CheckListBox;
                // Checking whether the CheckListBoxItem is selected or not.
                if (!item.IsSelected)
                {
                    foreach (CheckListBoxItem i in control.Items)
                    {
                        if (i.Content.ToString() != "Select All")
                        {
                            i.IsSelected = false;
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
        /// While AutoFilledDataPresent is set, cells in columns 0 and 1 are merged vertically in
        /// pairs. Each odd row index covers itself and the next row, so row 3 spans rows 3 to 4.
        /// Even rows get no range of their own because they fall inside the pair above. An index of
        /// -1 in either direction is left to the grid.
        /// </summary>
        private void sfSummary_QueryCoveredRange(object sender, GridQueryCoveredRangeEventArgs e)
        {
            try
            {
                if (AutoFilledDataPresent)
                {
                    if (e.RowColumnIndex.ColumnIndex == -1 || e.RowColumnIndex.RowIndex == -1)
                    {
                        return;
                    }

                    if (e.RowColumnIndex.ColumnIndex == 0)
                    {
                        if (e.RowColumnIndex.RowIndex % 2 > 0)
                        {
                            e.Range = new CoveredCellInfo(0, 0, e.RowColumnIndex.RowIndex, (e.RowColumnIndex.RowIndex + 1));
                            e.Handled = true;
                        }
                    }
                    if (e.RowColumnIndex.ColumnIndex == 1)
                    {
                        if (e.RowColumnIndex.RowIndex % 2 > 0)
                        {
                            e.Range = new CoveredCellInfo(1, 1, e.RowColumnIndex.RowIndex, (e.RowColumnIndex.RowIndex + 1));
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
        /// The file is checked against the taxpayer, the user confirms, and a fresh model is built
        /// from the file and saved in place of the stored record.
        /// </summary>
        private async void btnImportJson_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                OpenFileDialog fdlg = new OpenFileDialog();
                fdlg.Filter = "Json File(*.json) | *.json";
                fdlg.Title = "Select GSTR4A Json File For Import";
                if (fdlg.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
                    return;
                // The whole file is read into memory and deserialized with the shared APITools
                // settings before any check is made.
                GSTR4AJson FileData = JsonConvert.DeserializeObject<EvviTo.JsonModels.GSTR4AJson>(System.IO.File.ReadAllText(fdlg.FileName), APITools.jsonSettings);
                // A null result or a missing gstin compares as an empty string, so such a file is
                // rejected unless the control's GSTIN is itself empty.
                if ((FileData?.gstin ?? "") != GSTIN)
                {
                    System.Windows.MessageBox.Show("GSTIN present in Json file not match with TaxPayer GSTIN.");
                    return;
                }
                else if ((FileData?.rtnprd ?? "") != this.FilingPeriod)
                {
                    System.Windows.MessageBox.Show("Filing Period present in Json file not match with TaxPayer Filing Period.");
                    return;
                }

                // No is the default result, so the data is replaced only after an explicit Yes.
                MessageBoxResult r = System.Windows.MessageBox.Show("This will delete the current data and import the data from json file that you want to import. Do you want to continue?"
                    , "Import Json File", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No);

                if (r == MessageBoxResult.No)
                    return;

                // The new model carries the same client, period and view-mode key that
                // LoadGSTR4AData searches on, so a later load finds it.
                GSTR4A dsGetGSTR4AModel = new GSTR4A();
                dsGetGSTR4AModel.FilingPeriod = FilingPeriod;
                dsGetGSTR4AModel.GSTIN = GSTIN; dsGetGSTR4AModel.ViewMode = this.ViewMode;
                dsGetGSTR4AModel.ClientId = TaxPayerID;
                if (FileData != null)
                {
                    // Each extractor fills one schedule of the new model from the deserialized
                    // file: B2B, B2BA, CDNR, CDNRA and TDS in turn.
                    GSTR4ATool.ExtractB2bFromJSon(FileData, dsGetGSTR4AModel);
                    GSTR4ATool.ExtractB2baFromJSon(FileData, dsGetGSTR4AModel);
                    GSTR4ATool.ExtractCdnrFromJSon(FileData, dsGetGSTR4AModel);
                    GSTR4ATool.ExtractCdnraFromJSon(FileData, dsGetGSTR4AModel);
                    GSTR4ATool.ExtractTdsFromJson(FileData, dsGetGSTR4AModel);
                    
                    // The old row is only marked for removal here; the removal and the insert of
                    // the new model take effect together when the context saves.
                    var oLDgstrREcord =  await  DatabaseContext.dbGstr4A.Where(s => s.ClientId == TaxPayerID && s.FilingPeriod == FilingPeriod && s.ViewMode == ViewMode).FirstOrDefaultAsync();
                    if(oLDgstrREcord!=null)
                        DatabaseContext.dbGstr4A.Remove(oLDgstrREcord);
                    this.DataSource = dsGetGSTR4AModel;
                    // Marking the entry Added makes the context insert the new model, with its
                    // extracted schedules, on save rather than treat it as an existing row.
                    DatabaseContext.Entry(DataSource).State = EntityState.Added;
                    // The save events surround the save the same way; "Imported Successfully" is
                    // shown only if the save stored the new model (a failed save leaves it Added).
                    SaveDataBegin?.Invoke(this, null);
                    await SaveGSTR4AData();
                    SaveDataCompleted?.Invoke(this, null);
                    if (DatabaseContext.Entry(DataSource).State == EntityState.Added)
                        return;
                    System.Windows.MessageBox.Show("Imported Successfully");

                }


            }
            catch (Exception ex)
            {
                Logger.DBError(ex, this.ProgressPanel);
            }

        }
        /// <summary>
        /// Reloads the summary on demand; any failure is logged to the progress panel rather than
        /// raised.
        /// </summary>
        private async void btnRefreshSummary_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                await LoadSummary();
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }
        private void btnPrint_Click(object sender, RoutedEventArgs e)
        {
        }
        private void btnExportGstr4AToWord_Click(object sender, RoutedEventArgs e)
        {
        }
    }
}
