/*
 * Backs a grid screen that lists, edits, deletes, imports and checks one taxpayer's GSTIN master
 * rows, all filtered by FormInfo.TaxPayerID. The constructor loads the rows into
 * GSTINMasterDetail, which the grid binds to. Save and delete handlers receive grid or
 * context-menu events and write each row through its own short-lived MainContext. Bulk delete,
 * import and whole-list validation go through the long-lived db context instead. Every long action
 * sets ProgressPanel.inProgress at the start, clears it at the end, and reports failures through
 * ProgressPanel.dbLastAction.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data.Entity;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Caliburn.Micro;
using Syncfusion.UI.Xaml.Grid;
using EvviTo.API;
using EvviTo.Controls;
using EvviTo.Controls.Common;
using EvviTo.Controls.GSTR.Tools;
using EvviTo.Core;
using static EvviTo.Core.SharedModel;

namespace EvviTo
{
    /// <summary>
    /// Screen view model that keeps the taxpayer's GSTIN rows, a progress panel and a license flag,
    /// and exposes the handlers the view calls.
    /// </summary>
    class GSTINMasterViewModel : Workspace, INotifyPropertyChanged
    {
        #region Properties

        /// <summary>
        /// Backing list for the grid. Replacing it, rather than clearing it, is how the import and
        /// the constructor refresh the grid, and the setter raises the change notification for
        /// that.
        /// </summary>
        private ObservableCollection<GSTINMasterList> _GSTINMasterDetail;
        public ObservableCollection<GSTINMasterList> GSTINMasterDetail
        {
            get { return _GSTINMasterDetail; }
            set
            {
                // Skips the notification when the same collection instance is assigned again.
                if (Equals(_GSTINMasterDetail, value)) return;
                _GSTINMasterDetail = value;
                RaisePropertyChanged("GSTINMasterDetail");
            }
        }

        private ProgressControlModel _progressPanel = new ProgressControlModel();
        public ProgressControlModel ProgressPanel
        {
            get { return _progressPanel; }
            set
            {
                if (Equals(_progressPanel, value)) return;
                _progressPanel = value;
                RaisePropertyChanged("ProgressPanel");
            }
        }

        /// <summary>
        /// Chooses between appending and replacing. ImportTabDelimitedFile deletes the existing
        /// rows first unless this is true.
        /// </summary>
        private bool _IsAppendImportFile;
        public bool IsAppendImportFile
        {
            get { return _IsAppendImportFile; }
            set
            {
                if (_IsAppendImportFile == value) return;
                _IsAppendImportFile = value;
                RaisePropertyChanged("IsAppendImportFile");
            }
        }

        /// <summary>
        /// Set once in the constructor; gates online validation (VerifyGSTIN) and limits per-row
        /// validation to one row when false.
        /// </summary>
        private bool LicenseVersion;

        /// <summary>
        /// Shared context kept for the life of the view model. Rows loaded through other contexts
        /// become tracked here when db.Entry sets their state.
        /// </summary>
        public MainContext db = new MainContext();
        /// <summary>
        /// Passed to SearchTaxpayer as its cache database; the constructor replaces this instance
        /// with one built from the "MASTER" connection string.
        /// </summary>
        public MasterContext SearchTaxPayerDbContext = new MasterContext("Master");
        private static NLogLogger Logger = new NLogLogger(typeof(GSTINMasterViewModel));

        #endregion

        #region Constructor


        /// <summary>
        /// Any exception here is logged and its message shown in the progress panel, so the view
        /// model can exist with only part of its setup done.
        /// </summary>
        public GSTINMasterViewModel(TPFormInfo tpfInfo)
        {
            try
            {
                this.FormInfo = tpfInfo;
                Logger.Debug("Entered Constructor");
                MainContext dbItemDoc = new MainContext();
                // Loads only rows whose TPClientId matches the taxpayer, using a throwaway
                // context, so these rows are not tracked by db.
                GSTINMasterDetail = new ObservableCollection<GSTINMasterList>(dbItemDoc.dbGSTINMasterList.Where(x => x.TPClientId == tpfInfo.TaxPayerID).ToList());
                if (GSTINMasterDetail == null)
                {
                    GSTINMasterDetail = new ObservableCollection<GSTINMasterList>();
                }
                Logger.Debug("Exited Constructor");
                SearchTaxPayerDbContext = new MasterContext(Shared.GetCnStrFor("MASTER"));
                // Only the SingleUser and Multiuser license types switch on the licensed features;
                // every other type leaves them off.
                if (App.LicenseVersion == App.LicenseTypes.SingleUser || App.LicenseVersion == App.LicenseTypes.Multiuser)
                {
                    LicenseVersion = true;
                }
                else
                {
                    LicenseVersion = false;
                }
                base.Header = "GSTIN Master";

            }
            catch (Exception er)
            {
                ProgressPanel.dbLastAction = Logger.ErrorMsg(er);
            }
        }
        #endregion

        #region Save Record
        /// <summary>
        /// Runs on grid row validation. A row whose Id is 0 is treated as new and is inserted; any
        /// other Id is treated as an existing row and is updated.
        /// </summary>
        public async void SaveGSTINMaster(object sender, RowValidatingEventArgs args)
        {
            try
            {
                ProgressPanel.inProgress = true;
                Logger.Debug("Entered SaveGSTINMaster");
                ProgressPanel.dbLastAction = "";
                // A fresh context per save, so the row arrives untracked and its state must be set
                // explicitly before saving.
                using (MainContext dbItemDoc = new MainContext())
                {

                    GSTINMasterList record = (args.RowData as GSTINMasterList);
                    if (record.Id == 0)
                    {
                        // New rows take the taxpayer id from the form, so a row added in the grid
                        // belongs to the open taxpayer.
                        record.TPClientId = FormInfo.TaxPayerID;
                        dbItemDoc.dbGSTINMasterList.Add(record);
                        dbItemDoc.Entry(record).State = EntityState.Added;
                        await dbItemDoc.SaveChangesAsync();
                    }
                    else
                    {
                        // Marking the row Modified attaches it and updates every column, not only
                        // the changed ones.
                        dbItemDoc.Entry(record).State = EntityState.Modified;
                        await dbItemDoc.SaveChangesAsync();
                    }
                    ProgressPanel.dbLastAction = "Data Saved Successfully";
                }
                Logger.Debug("Exited SaveGSTINMaster");
            }
            catch (Exception er)
            {
                Logger.DBError(er, ProgressPanel);
            }
            // Runs after both success and a caught exception, so the busy indicator is always
            // cleared.
            ProgressPanel.inProgress = false;
        }

        #endregion

        #region Delete Record

        /// <summary>
        /// Deletes the selected rows of the grid that opened the context menu. Each row gets its
        /// own context and save, so if one save fails, the rows before it stay deleted and the loop
        /// stops.
        /// </summary>
        public async void OnDeleteClick(object sender, RoutedEventArgs e)
        {
            try
            {
                ProgressPanel.inProgress = true;
                ProgressPanel.dbLastAction = "";
                // Walks from the clicked menu item to its context menu, then to the grid it was
                // opened on.
                MenuItem menuItem = sender as MenuItem;
                ContextMenu contextMenu = menuItem.Parent as ContextMenu;
                SfDataGrid dataGrid = contextMenu.PlacementTarget as SfDataGrid;
                dynamic itmSource = dataGrid.ItemsSource;
                // Copies the selection first, because removing rows from the items source changes
                // SelectedItems while the loop runs.
                var selectedRows = dataGrid.SelectedItems.ToList();
                for (int i = 0; i < selectedRows.Count; i++)
                {
                    using (MainContext dbItemDoc = new MainContext())
                    {
                        dbItemDoc.Entry(selectedRows[i]).State = EntityState.Deleted;
                        await dbItemDoc.SaveChangesAsync();
                        // The row leaves the bound list only after its delete has been saved; the
                        // call is resolved at run time because the source is dynamic.
                        itmSource.Remove(selectedRows[i]);
                    }
                }
            }
            catch (Exception er)
            {
                Logger.DBError(er, ProgressPanel);
            }
            ProgressPanel.inProgress = false;
        }

        /// <summary>
        /// Deletes every row in GSTINMasterDetail, not only the selected ones. It acts only when
        /// the user confirms and at least one row is selected.
        /// </summary>
        public void OnDeleteAllRowsClick(object sender, RoutedEventArgs e)
        {
            try
            {
                ProgressPanel.inProgress = true;
                ProgressPanel.dbLastAction = "";
                MenuItem menuItem = sender as MenuItem;
                ContextMenu contextMenu = menuItem.Parent as ContextMenu;
                SfDataGrid dataGrid = contextMenu.PlacementTarget as SfDataGrid;
                if (MessageBox.Show("Do you want to delete All Rows (Records) for selected schedule?", "EvviTo - Delete Rows", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    if (dataGrid.SelectedItems.Count() > 0 && GSTINMasterDetail != null)
                    {
                        // Repeatedly takes the first item until the list is empty, which avoids
                        // changing a collection while enumerating it; for example, 3 rows means 3
                        // passes.
                        while (GSTINMasterDetail.Count() > 0)
                        {
                            db.Entry(GSTINMasterDetail[0]).State = EntityState.Deleted;
                            GSTINMasterDetail.Remove(GSTINMasterDetail[0]);
                        }
                        // One save commits all the deletions queued on db together.
                        db.SaveChanges();
                        ProgressPanel.dbLastAction = "All Rows Deleted Successfuly.";
                    }
                }
            }
            catch (Exception er)
            {
                Logger.DBError(er, ProgressPanel);
            }
            ProgressPanel.inProgress = false;
        }


        #endregion

        #region Reports

        /// <summary>
        /// The report handlers pass the event on to SharedMethod and only log failures, without
        /// touching the progress panel.
        /// </summary>
        public void OnPreviewSheetClick(object sender, RoutedEventArgs e)
        {
            try
            {
                SharedMethod.OnPreviewSheetClick(sender, e);
            }
            catch (Exception er)
            {
                Logger.Error(er);
            }
        }

        public void OnExportToPDFClick(object sender, RoutedEventArgs e)
        {
            try
            {
                SharedMethod.ExportToPDF(sender, e);
            }
            catch (Exception er)
            {
                Logger.Error(er);
            }
        }
        public void OnExportToExcelClick(object sender, RoutedEventArgs e)
        {
            try
            {
                SharedMethod.ExportToExcel(sender, e);
            }
            catch (Exception er)
            {
                Logger.Error(er);
            }
        }

        #endregion

        #region Import Templates
        /// <summary>
        /// Opens the import template's address through explorer.exe; both catch blocks only log.
        /// </summary>
        public async void DownloadTemplate()
        {
            try
            {
                try
                {
                    Logger.Debug("Entered VersionChanges");
                    System.Diagnostics.Process.Start("explorer.exe", "https://downloads.example/Temp/GSTINMaster.xlsx");
                    await Task.Delay(10);
                    Logger.Debug("Exited VersionChanges");
                }
                catch (Exception er)
                {
                    Logger.Error(er);
                }
            }
            catch (Exception er)
            {
                Logger.Error(er);
            }
        }

        /// <summary>
        /// Reads a tab-separated file into rows for this taxpayer. It replaces or appends depending
        /// on IsAppendImportFile, then reloads the grid from the database.
        /// </summary>
        public async void ImportTabDelimitedFile()
        {
            try
            {
                ProgressPanel.inProgress = true;
                System.Windows.Forms.OpenFileDialog dlgOpenDialog = new System.Windows.Forms.OpenFileDialog();
                dlgOpenDialog.Filter = "Tab Delimited File(*.txt) | *.txt";
                dlgOpenDialog.Title = "Select Tab Delimited File For Import GSTIN Master";
                // Cancelling the dialog clears the busy flag and returns before any data is
                // changed.
                if (dlgOpenDialog.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
                {
                    ProgressPanel.inProgress = false;
                    return;
                }
                ProgressPanel.progressText = "Importing Tab Delimited File...";
                // Awaiting the short delay hands control back to the dispatcher, so the new
                // progress text can appear before the import work starts.
                await Task.Delay(20);
                ProgressPanel.dbLastAction = "";
                // Replace mode: each existing row is deleted and saved one at a time through db
                // before any file line is read.
                if (GSTINMasterDetail.Count > 0 && !IsAppendImportFile)
                {
                    foreach(var rcd in GSTINMasterDetail)
                    {
                        db.Entry(rcd).State = EntityState.Deleted;
                        await db.SaveChangesAsync();
                    }
                    GSTINMasterDetail = new ObservableCollection<GSTINMasterList>();

                }
                else if (GSTINMasterDetail == null)
                {
                    GSTINMasterDetail = new ObservableCollection<GSTINMasterList>();
                }
                StreamReader MasterFile = new StreamReader(dlgOpenDialog.FileName);                                
                long ctr = 0;
                // The first line (ctr 0) is skipped as a header; every later line becomes one row.
                while(!MasterFile.EndOfStream)
                {
                    // Columns map by position to GSTIN, LegalName, TraderName, Category and
                    // GSTINType. A line "A\tB" splits into 2 parts, so only GSTIN and LegalName
                    // are set and the rest stay unset.
                    var strLine = MasterFile.ReadLine().Split('\t');
                    if (ctr > 0)
                    {
                        GSTINMasterList mst = new GSTINMasterList();
                        mst.TPClientId = this.FormInfo.TaxPayerID;
                        mst.GSTIN = strLine[0];
                        if(strLine.Length > 1)
                            mst.LegalName = strLine[1];
                        if (strLine.Length > 2)
                            mst.TraderName= strLine[2];
                        if (strLine.Length > 3)
                            mst.Category = strLine[3];
                        if (strLine.Length > 4)
                            mst.GSTINType = strLine[4];
                        db.dbGSTINMasterList.Add(mst);
                        // Saves after every line, so an exception leaves the lines read so far
                        // stored.
                        await db.SaveChangesAsync();
                    }
                    ctr++;
                }
                ProgressPanel.dbLastAction = "Tab Delimited file of GSTIN Master Imported Successfuly.";                                
                // Rebuilds the grid list from the database, so appended rows appear together with
                // the existing ones.
                GSTINMasterDetail = new ObservableCollection<GSTINMasterList>(db.dbGSTINMasterList.Where(x => x.TPClientId == FormInfo.TaxPayerID).ToList());
                if (GSTINMasterDetail == null)
                {
                    GSTINMasterDetail = new ObservableCollection<GSTINMasterList>();
                }
            }
            catch (Exception er)
            {
                Logger.DBError(er, ProgressPanel);
            }
            ProgressPanel.inProgress = false;
        }


        #endregion

        #region Data Validation

        /// <summary>
        /// Checks every row not already marked "Y" through SearchTaxpayer, which first looks in the
        /// local cache database and otherwise uses the online API. It then stores the names and the
        /// verified flag.
        /// </summary>
        public async void VerifyGSTIN()
        {
            ProgressPanel.inProgress = true;
            ProgressPanel.progressText = "Validating GSTIN...";
            // Without the licensed flag the whole feature is refused after a message.
            if (!LicenseVersion)
            {
                MessageBox.Show("This facility available only in License Version");
                ProgressPanel.inProgress = false;
                return;
            }
            TPSession GstSession = new TPSession(this.FormInfo.TaxPayerID);
            try
            {
                if (MessageBox.Show("Validate GSTIN function will try to validate GSTIN from SearchTaxPayer Cache in your local database. If not found in local DB cache, it will search TaxPayer GSTIN using Public API." + Environment.NewLine + "Proceed with online validation using API?", "GSTIN Validation with API", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No)
                {
                    ProgressPanel.inProgress = false;
                    return;
                }
                SearchTaxpayer TPSearch = new SearchTaxpayer
                {
                    DatabaseContext = SearchTaxPayerDbContext,
                    GstSession = GstSession
                };
                // Rows with "N" or no flag are retried; only rows already marked "Y" are skipped.
                // The filtered list is a copy, so marking rows inside the loop does not change
                // what gets visited.
                List<GSTINMasterList> GSTINLstLocal = GSTINMasterDetail.Where(x => x.IsVerified != "Y").ToList();
                foreach (var GstinRec in GSTINLstLocal)
                {

                    // Blank GSTINs are left unchanged and keep their current flag.
                    if (string.IsNullOrEmpty(GstinRec.GSTIN))
                        continue;
                    ProgressPanel.progressText = $"Validating GSTIN {GstinRec.GSTIN}...";
                    await Task.Delay(10);
                    TxnRespWithObj<SearchTaxPayer> TPResp = new TxnRespWithObj<SearchTaxPayer>();
                    // The GSTIN is upper-cased and trimmed before the search.
                    TPSearch.SearchGSTIN = GstinRec.GSTIN.ToUpper().Trim();
                    TPResp = await TPSearch.SearchTaxPayer();
                    if (TPResp.IsSuccess)
                    {
                        // On success the legal name is always overwritten. The trade name falls
                        // back to the legal name when the response has no trade name, so
                        // TraderName is never left empty after a successful lookup.
                        GstinRec.LegalName = TPResp?.RespObj?.BusinessLegalName ?? "";
                        if (!string.IsNullOrEmpty(TPResp?.RespObj?.TradeName ?? ""))
                        {
                            GstinRec.TraderName = TPResp?.RespObj?.TradeName ?? "";
                        }
                        else
                        {
                            GstinRec.TraderName = TPResp?.RespObj?.BusinessLegalName ?? "";
                        }
                        GstinRec.IsVerified = "Y";
                    }
                    else
                    {
                        // Any unsuccessful response marks the row "N" and keeps its existing
                        // names.
                        GstinRec.IsVerified = "N";
                    }
                    // Each row is saved right after its lookup, so results already stored survive
                    // a later failure.
                    db.Entry(GstinRec).State = EntityState.Modified;
                    await db.SaveChangesAsync();
                }
            }
            catch (Exception er)
            {
                Logger.DBError(er, ProgressPanel);
            }
            ProgressPanel.inProgress = false;
        }
        /// <summary>
        /// Same lookup as VerifyGSTIN, but for the selected grid rows, with one new context per
        /// row. The license check happens inside the loop rather than before it.
        /// </summary>
        public async void VerifyGstinForSelectedRow(object sender, RoutedEventArgs e)
        {
            try
            {
                ProgressPanel.inProgress = true;
                ProgressPanel.dbLastAction = "";
                MenuItem menuItem = sender as MenuItem;
                ContextMenu contextMenu = menuItem.Parent as ContextMenu;
                SfDataGrid dataGrid = contextMenu.PlacementTarget as SfDataGrid;
                TPSession GstSession = new TPSession(this.FormInfo.TaxPayerID);
                if (MessageBox.Show("Verify GSTIN function will try to validate GSTIN from SearchTaxPayer Cache in your local database. If not found in local DB cache, it will search TaxPayer GSTIN using Public API." + Environment.NewLine + "Proceed with online validation using API?", "GSTIN Validation with API", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No)
                {
                    ProgressPanel.inProgress = false;
                    return;
                }
                SearchTaxpayer TPSearch = new SearchTaxpayer
                {
                    DatabaseContext = SearchTaxPayerDbContext,
                    GstSession = GstSession
                };
                for (int i = 0; i < dataGrid.SelectedItems.Count(); i++)
                {
                    // When unlicensed, the loop stops at the second row; with 3 rows selected,
                    // only row 0 is checked.
                    if (i == 1 && !LicenseVersion)
                    {
                        break;
                    }
                    using (MainContext dbItemDoc = new MainContext())
                    {
                        // Selected items are handled dynamically, so the GSTIN, name and flag
                        // members are resolved at run time.
                        dynamic record = dataGrid.SelectedItems[i];
                        if (!string.IsNullOrEmpty(record.GSTIN))
                        {
                            TxnRespWithObj<SearchTaxPayer> TPResp = new TxnRespWithObj<SearchTaxPayer>();
                            TPSearch.SearchGSTIN = record.GSTIN.ToUpper().Trim();
                            TPResp = await TPSearch.SearchTaxPayer();
                            if (TPResp.IsSuccess)
                            {
                                record.LegalName = TPResp?.RespObj?.BusinessLegalName ?? "";
                                if (!string.IsNullOrEmpty(TPResp?.RespObj?.TradeName ?? ""))
                                {
                                    record.TraderName = TPResp?.RespObj?.TradeName ?? "";
                                }
                                else
                                {
                                    record.TraderName = TPResp?.RespObj?.BusinessLegalName ?? "";
                                }
                                record.IsVerified = "Y";
                            }
                            else
                            {
                                record.IsVerified = "N";
                            }
                            // Setting the state attaches the row to this row's new context, so its
                            // save writes only this one record.
                            dbItemDoc.Entry(record).State = EntityState.Modified;
                            await dbItemDoc.SaveChangesAsync();
                        }
                    }
                }
            }
            catch (Exception er)
            {
                Logger.DBError(er, ProgressPanel);
            }
            ProgressPanel.inProgress = false;
        }
        #endregion
    }
}
