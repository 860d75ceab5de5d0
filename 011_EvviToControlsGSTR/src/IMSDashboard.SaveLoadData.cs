/*
 * Saves and reloads the IMS dashboard's inward ("IN") data for the current taxpayer through the
 * shared Entity Framework context, and refreshes tab styling after a load. LoadIMSData fetches or
 * creates the single main record and assigns it to DataSource. It then bolds tabs whose invoice
 * lists are non-empty, resets grid grouping and tab colours, and passes ten sub-section names to
 * SetUploadFlag. Return-status and download-token rows load into their own collections and are
 * saved back row by row; in the corporate version, token rows older than two days are deleted.
 * Each routine sets InProgress, reports database errors to the progress panel through
 * Logger.DBError instead of throwing, and clears InProgress afterwards.
 */
using Microsoft.Win32;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.Windows.Tools.Controls;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Entity;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Xml.Serialization;
using EvviTo.API;
using EvviTo.Controls.Common;
using EvviTo.Controls.GSTR;
using EvviTo.Core;
using static EvviTo.Core.IMSModel;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for IMSDashboard.xaml
    /// </summary>
    public partial class IMSDashboard : ApiUCBase
    {
        /// <summary>
        /// Commits every pending change tracked by DatabaseContext, not only IMS rows, so edits
        /// made elsewhere on the same context are written too. A failure is logged to the panel and
        /// swallowed, and InProgress is cleared in both cases.
        /// </summary>
        public async Task SaveIMSData()
        {
            try
            {
                Logger.Debug("Entered SaveIMSData");
                InProgress = true;
                ProgressPanel.progressText = "Saving...";
                // The short await yields before the save starts, which gives the UI a chance to
                // show the "Saving..." text.
                await Task.Delay(100);
                await DatabaseContext.SaveChangesAsync();
                ProgressPanel.dbLastAction = "Local: IMS Saved to Database.";
                ProgressPanel.progressText = "";
                Logger.Debug("Exited SaveIMSData");
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
            InProgress = false;
        }
        /// <summary>
        /// Stamps each return-status row with type "IN", TaxPayerID and GSTIN, then inserts or
        /// updates it, saving after every row. IsFormDataChanged is reset only when the whole
        /// method, including the corporate token step, finishes without an exception.
        /// </summary>
        public async Task SaveReturnStatusData()
        {
            try
            {
                Logger.Debug("Entered SaveReturnStatusData");
                ProgressPanel.progressText = "Saving to Local...";
                InProgress = true;
                foreach (var rs in DataSourceReturnStatus)
                {
                    rs.IMSType = "IN";
                    rs.ClientId = TaxPayerID;
                    rs.GSTIN = GSTIN;
                    // An Id of 0 is treated as a row never stored, so it is added. Any other Id is
                    // attached as Modified, so all of its columns are written back.
                    if (rs.Id == 0)
                    {
                        DatabaseContext.dbImsReturnStatus.Add(rs);
                        await DatabaseContext.SaveChangesAsync();
                    }
                    else
                    {
                        DatabaseContext.Entry(rs).State = EntityState.Modified;
                        await DatabaseContext.SaveChangesAsync();
                    }
                }
                // The cutoff is two days before now. For example, at day 10 15:00, token rows
                // dated day 8 15:00 or earlier are deleted before the in-memory token list is
                // saved.
                if (IsCorporateVersion)
                {
                    //Save Token Details
                    DateTime fromDate = DateTime.Now.AddDays(-2);
                    var itemsToRemove = await DatabaseContext.dbDownloadTokenDetail.Where(s => s.ClientId == TaxPayerID && s.IMSType == "IN" && s.TokenDate <= fromDate).ToListAsync();
                    ObservableCollection<IMSDownloadTokenDetail> ColItemsToRemove = new ObservableCollection<IMSDownloadTokenDetail>(itemsToRemove);
                    // The collection is built from the query result, so an empty result just gives
                    // RemoveRange nothing to delete.
                    if (ColItemsToRemove != null)
                    {
                        DatabaseContext.dbDownloadTokenDetail.RemoveRange(ColItemsToRemove);
                        await DatabaseContext.SaveChangesAsync();
                    }
                    if (DataSourceTokenDetails != null)
                    {
                        foreach (var dst in DataSourceTokenDetails)
                        {
                            dst.IMSType = "IN";
                            // New token rows are added. Existing rows are marked Modified unless
                            // the purge above just removed them, so a stale row still held in
                            // DataSourceTokenDetails is not written back after deletion.
                            if (dst.Id == 0)
                            {
                                DatabaseContext.dbDownloadTokenDetail.Add(dst);
                            }
                            else if (!ColItemsToRemove.Any(d => d.Id == dst.Id))
                            {
                                DatabaseContext.Entry(dst).State = EntityState.Modified;
                            }
                            await DatabaseContext.SaveChangesAsync();
                        }
                    }
                    // Runs even when DataSourceTokenDetails is null or empty, committing anything
                    // still pending on the context.
                    await DatabaseContext.SaveChangesAsync();
                }
                IsFormDataChanged = false;
                ProgressPanel.dbLastAction = "IMS Dashboard Saved Return Status Data to Database.";
                Logger.Debug("Exited SaveReturnStatusData");
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
            InProgress = false;
        }
        /// <summary>
        /// Replaces DataSourceReturnStatus with the "IN" rows stored for TaxPayerID.
        /// LoadReturnStatusDataCompleted is raised with null arguments on every path: when there is
        /// no context, after success and after a logged error. Exceptions thrown by its handlers
        /// are swallowed.
        /// </summary>
        public async Task LoadReturnStatusData()
        {
            try
            {
                if (DatabaseContext == null)
                {
                    LoadReturnStatusDataCompleted?.Invoke(this, null);
                    return;
                }
                Logger.Debug("Entered LoadReturnStatusData");
                ProgressPanel.progressText = "Loading Transaction Status Data.. ";
                InProgress = true;
                DatabaseContext.Configuration.LazyLoadingEnabled = true;
                // The collection is emptied before the query, so if the query throws, the grid
                // ends up with no rows rather than the earlier ones.
                DataSourceReturnStatus = new ObservableCollection<IMSReturnStatus>();
                ObservableCollection<IMSReturnStatus> Col = new ObservableCollection<IMSReturnStatus>(await DatabaseContext.dbImsReturnStatus.Where(s => s.ClientId == TaxPayerID && s.IMSType == "IN").ToListAsync());
                // A new collection is never null, so an empty query result simply leaves
                // DataSourceReturnStatus empty.
                if (Col != null)
                {
                    DataSourceReturnStatus = Col;
                }
                ProgressPanel.progressText = "";
                Logger.Debug("Exited LoadReturnStatusData");
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
            InProgress = false;
            try
            {
                LoadReturnStatusDataCompleted?.Invoke(this, null);
            }
            catch { }

        }
        /// <summary>
        /// Loads token rows dated on or after two days ago, the window kept by the purge in
        /// SaveReturnStatusData. With no context it returns silently. Unlike the return-status
        /// loader, it raises no completion event and sets no progress text before querying.
        /// </summary>
        public async Task LoadTokenDetailsData()
        {
            try
            {
                if (DatabaseContext == null)
                {
                    return;
                }
                Logger.Debug("Entered LoadTokenDetailsData");
                InProgress = true;
                DatabaseContext.Configuration.LazyLoadingEnabled = true;
                DataSourceTokenDetails = new ObservableCollection<IMSDownloadTokenDetail>();
                DateTime fromDate = DateTime.Now.AddDays(-2);
                ObservableCollection<IMSDownloadTokenDetail> Col = new ObservableCollection<IMSDownloadTokenDetail>(await DatabaseContext.dbDownloadTokenDetail.Where(s => s.ClientId == TaxPayerID && s.IMSType == "IN" && s.TokenDate >= fromDate).ToListAsync());
                if (Col != null)
                {
                    DataSourceTokenDetails = Col;
                }
                ProgressPanel.progressText = "";
                Logger.Debug("Exited LoadTokenDetailsData");
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
            InProgress = false;
        }

        /// <summary>
        /// When a session exists, the dashboard's FY is copied into the session's ReturnFilingFY on
        /// load.
        /// </summary>
        private void ApiUCBase_Loaded(object sender, RoutedEventArgs e)
        {
            if (GstSession != null)
            {
                GstSession.ReturnFilingFY = FY;
            }
        }
        /// <summary>
        /// Resets ten tab headers to regular weight, then bolds each tab whose matching invoice
        /// list on dsIms has items and sets the matching sf grid to Regular. For example, if only
        /// B2BInvs holds 3 invoices, only TabB2B ends up bold. TabEcomA is reset, but no list is
        /// checked for it, so it stays regular. A null dsIms leaves every tab regular.
        /// </summary>
        private void MarkSchedulesWithData(IMSModel dsIms)
        {
            try
            {
                ////---Mark all header as without data
                TabB2BA.FontWeight = FontWeights.Regular;
                TabB2B.FontWeight = FontWeights.Regular;
                TabB2BCDNR.FontWeight = FontWeights.Regular;
                TabB2BCDNRA.FontWeight = FontWeights.Regular;
                TabEcom.FontWeight = FontWeights.Regular;
                TabEcomA.FontWeight = FontWeights.Regular;
                TabIMPG.FontWeight = FontWeights.Regular;
                TabIMPGA.FontWeight = FontWeights.Regular;
                TabIMPGSEZ.FontWeight = FontWeights.Regular;
                TabIMPGSEZA.FontWeight = FontWeights.Regular;

                if (dsIms != null)
                {
                    // When the list is null, ?.Count() yields null and null > 0 is false, so a
                    // missing list counts as empty.
                    if (dsIms.B2BInvs?.Count() > 0)
                    {
                        TabB2B.FontWeight = FontWeights.Bold;
                        sfB2B.FontWeight = FontWeights.Regular;
                    }
                }
                if (dsIms != null)
                {
                    if (dsIms.B2BAInvs?.Count() > 0)
                    {
                        TabB2BA.FontWeight = FontWeights.Bold;
                        sfB2BA.FontWeight = FontWeights.Regular;
                    }
                }
                if (dsIms != null)
                {
                    if (dsIms.B2BCDNR?.Count() > 0)
                    {
                        TabB2BCDNR.FontWeight = FontWeights.Bold;
                        sfB2BCDNR.FontWeight = FontWeights.Regular;
                    }
                }
                if (dsIms != null)
                {
                    if (dsIms.B2BCDNRA?.Count() > 0)
                    {
                        TabB2BCDNRA.FontWeight = FontWeights.Bold;
                        sfB2BCDNRA.FontWeight = FontWeights.Regular;
                    }
                }
                if (dsIms != null)
                {
                    if (dsIms.EcomInvs?.Count() > 0)
                    {
                        TabEcom.FontWeight = FontWeights.Bold;
                        sfEcom.FontWeight = FontWeights.Regular;
                    }
                }
                if (dsIms != null)
                {
                    if (dsIms.ImpgInvs?.Count() > 0)
                    {
                        TabIMPG.FontWeight = FontWeights.Bold;
                        sfIMPG.FontWeight = FontWeights.Regular;
                    }
                }
                if (dsIms != null)
                {
                    if (dsIms.ImpgaInvs?.Count() > 0)
                    {
                        TabIMPGA.FontWeight = FontWeights.Bold;
                        sfIMPGA.FontWeight = FontWeights.Regular;
                    }
                }
                if (dsIms != null)
                {
                    if (dsIms.ImpgSezInvs?.Count() > 0)
                    {
                        TabIMPGSEZ.FontWeight = FontWeights.Bold;
                        sfIMPGSEZ.FontWeight = FontWeights.Regular;
                    }
                }
                if (dsIms != null)
                {
                    if (dsIms.ImpgSezaInvs?.Count() > 0)
                    {
                        TabIMPGSEZA.FontWeight = FontWeights.Bold;
                        sfIMPGSEZA.FontWeight = FontWeights.Regular;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Fetches the first "IN" main record for TaxPayerID, creating and saving an empty one when
        /// none exists, so ImsId always holds a stored key. After assigning DataSource it marks
        /// tabs, clears grid grouping, resets tab colours and sets upload flags. LoadDataCompleted
        /// is raised at the end even after a logged error, and also early when there is no context.
        /// </summary>
        public async Task LoadIMSData()
        {
            try
            {
                if (DatabaseContext == null)
                {
                    LoadDataCompleted?.Invoke(this, null);
                    return;
                }
                // LicenseVersion is recomputed from LicenseYear and FY before any data is read.
                LicenseVersion = Shared.CheckFYLicenseAvailable(LicenseYear, FY, LicenseVersion);
                Logger.Debug("Entered LoadIMSData");
                InProgress = true;
                ProgressPanel.progressText = "Loading...";
                await Task.Delay(100); ;
                var dsIms = await DatabaseContext.dbImsMain.FirstOrDefaultAsync(s => s.ClientId == TaxPayerID && s.IMSType == "IN");
                if (dsIms == null)
                {
                    // The new record starts with an empty FilingPeriod and is saved at once, so
                    // its ImsId exists before being copied.
                    dsIms = DatabaseContext.dbImsMain.Create();
                    dsIms.ClientId = TaxPayerID;
                    dsIms.FilingPeriod = "";
                    dsIms.IMSType = "IN";
                    dsIms.GSTIN = GSTIN;
                    DatabaseContext.dbImsMain.Add(dsIms);
                    await DatabaseContext.SaveChangesAsync();
                    ImsId = dsIms.ImsId;
                    ProgressPanel.dbLastAction = "IMS Loaded";
                }
                else
                {
                    ImsId = dsIms.ImsId;
                    ProgressPanel.dbLastAction = "IMS Loaded";
                }
                //Reg no may be changed with current Journal
                dsIms.GSTIN = GSTIN;
                // GSTIN was just overwritten with the current value. Because the record is
                // tracked, that change is stored by the next SaveChangesAsync on this context, for
                // example SaveIMSData.
                DataSource = dsIms;
                LoadTradeNameForDataSource(this);
                MarkSchedulesWithData(DataSource);
                InProgress = true;
                // //--Clear Groupings
                try
                {
                    // Grouping is cleared on all ten grids; any exception here is ignored so
                    // loading continues.
                    this.sfB2B.GroupColumnDescriptions.Clear();
                    this.sfB2BA.GroupColumnDescriptions.Clear();
                    this.sfB2BCDNR.GroupColumnDescriptions.Clear();
                    this.sfB2BCDNRA.GroupColumnDescriptions.Clear();
                    this.sfEcom.GroupColumnDescriptions.Clear();
                    this.sfEcomA.GroupColumnDescriptions.Clear();
                    this.sfIMPG.GroupColumnDescriptions.Clear();
                    this.sfIMPGA.GroupColumnDescriptions.Clear();
                    this.sfIMPGSEZ.GroupColumnDescriptions.Clear();
                    this.sfIMPGSEZA.GroupColumnDescriptions.Clear();

                }
                catch
                {

                }
                try
                {
                    // Tab text colours are reset to black before LoadReturnAckNo is raised with
                    // null sender and arguments. A failure in either is logged without stopping
                    // the load.
                    TabB2B.Foreground = Brushes.Black;
                    TabB2BA.Foreground = Brushes.Black;
                    TabB2BCDNR.Foreground = Brushes.Black;
                    TabB2BCDNRA.Foreground = Brushes.Black;
                    TabEcom.Foreground = Brushes.Black;
                    TabEcomA.Foreground = Brushes.Black;
                    TabIMPG.Foreground = Brushes.Black;
                    TabIMPGA.Foreground = Brushes.Black;
                    TabIMPGSEZ.Foreground = Brushes.Black;
                    TabIMPGSEZA.Foreground = Brushes.Black;
                    LoadReturnAckNo?.Invoke(null, null);
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                }
                // Ten sub-section names, matching the ten tabs above, are handed to SetUploadFlag
                // with the three flags as given.
                List<string> subSection = new List<string>();
                subSection.Add("B2B");
                subSection.Add("B2BA");
                subSection.Add("B2B-CDNR");
                subSection.Add("B2B-CDNRA");
                subSection.Add("ECOM");
                subSection.Add("ECOMA");
                subSection.Add("IMPG");
                subSection.Add("IMPGA");
                subSection.Add("IMPGSEZ");
                subSection.Add("IMPGSEZA");

                await SetUploadFlag(subSection, true, false, true);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
            // LoadDataCompleted is raised outside the try, so exceptions from its handlers are not
            // caught here, unlike in LoadReturnStatusData.
            InProgress = false;
            LoadDataCompleted?.Invoke(this, null);
        }
    }
}
