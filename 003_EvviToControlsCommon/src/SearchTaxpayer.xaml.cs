/*
 * Looks up a taxpayer record by GSTIN, checking a local database cache first and then the public
 * API. SearchTaxPayer checks that the trimmed GSTIN has 15 characters. It then reads
 * DatabaseContext.dbSearchTaxPayer, and on a miss calls PublicAPI.SearchTaxPayerAsync through
 * GstSession. Successful results are stored back in that table. Failures whose outcome mentions
 * "Invalid GSTIN" are stored as marker rows whose BusinessLegalName is "Invalid GSTIN", so a later
 * search stops at the cache. The two clear handlers delete cached rows, and every step reports its
 * status through ProgressPanel's text fields.
 */
using Syncfusion.Licensing;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace EvviTo.Controls.Common
{
    /// <summary>
    /// Interaction logic for SearchTaxpayer.xaml
    /// </summary>
    public partial class SearchTaxpayer : ApiUCBase
    {
        /// <summary>
        /// Shared by all instances; the catch blocks pass it the exception together with
        /// ProgressPanel so the error is reported on the panel.
        /// </summary>
        private static NLogLogger Logger = new NLogLogger(typeof(SearchTaxpayer));

        /// <summary>
        /// Separate from DatabaseContext; the lookups and cache writes in this class go through
        /// DatabaseContext only.
        /// </summary>
        public Core.MasterContext db;

        /// <summary>
        /// Holds the most recent lookup result, or null. SearchTaxPayer overwrites it on every call
        /// that gets past input validation, so anything bound to it follows the latest search.
        /// </summary>
        public static readonly DependencyProperty SearchTaxpayerInfoProperty =
           DependencyProperty.Register("SearchTaxpayerInfo", typeof(Core.SearchTaxPayer),
                  typeof(SearchTaxpayer), new PropertyMetadata(null));
        /// <summary>
        /// A plain auto-property rather than a dependency property, so setting it raises no change
        /// notification for bindings.
        /// </summary>
        public string BusinessActivityList {get;set;}

        public Core.SearchTaxPayer SearchTaxpayerInfo
        {
            get { return (Core.SearchTaxPayer)GetValue(SearchTaxpayerInfoProperty); }
            set
            {
                SetValue(SearchTaxpayerInfoProperty, value);
            }
        }

        /// <summary>
        /// The raw GSTIN typed or bound by the caller; it may carry surrounding whitespace, which
        /// the lookups strip with Trim before comparing or sending.
        /// </summary>
        public static readonly DependencyProperty SearchGSTINProperty =
           DependencyProperty.Register("SearchGSTIN", typeof(string),
                  typeof(SearchTaxpayer),
                      new PropertyMetadata(string.Empty));
        public string SearchGSTIN
        {
            get { return (string)GetValue(SearchGSTINProperty); }
            set { SetValue(SearchGSTINProperty, value); }
        }


        /// <summary>
        /// Optional cache store. When null, SearchTaxPayer skips both the cache read and the cache
        /// writes and relies on the API alone.
        /// </summary>
        public static readonly DependencyProperty DatabaseContextProperty =
            DependencyProperty.Register("DatabaseContext", typeof(Core.MasterContext),
                   typeof(SearchTaxpayer), new PropertyMetadata(null));
        public Core.MasterContext DatabaseContext
        {
            get { return (Core.MasterContext)GetValue(DatabaseContextProperty); }
            set { SetValue(DatabaseContextProperty, value); }
        }


        public SearchTaxpayer()
        {
            InitializeComponent();
            // Any exception from license registration is swallowed, so the control still builds if
            // registration fails.
            try
            {
                SyncfusionLicenseProvider.RegisterLicense(SFLicense.SFLicenseKey);
            }
            catch { }
            // Points the XAML bindings at this control's own dependency properties.
            LayoutRoot.DataContext = this;
            // The session and progress model are created per instance here, so they exist before
            // any click handler runs.
            this.GstSession = new GSTSession(this, true,true);
            ProgressPanel = new ProgressControlModel();
            
        }
        /// <summary>
        /// The returned response is discarded; the visible outcome comes only through
        /// SearchTaxpayerInfo and the ProgressPanel messages.
        /// </summary>
        public async void SearchTP_Click(object sender, RoutedEventArgs e)
        {
            var searInfo = await SearchTaxPayer();
        }

        public async Task<API.TxnRespWithObj<Core.SearchTaxPayer>> SearchTaxPayer()
        {
            // Whitespace-only input passes this check and is then rejected by the length test
            // below, because it trims to length 0.
            if (string.IsNullOrEmpty(SearchGSTIN))
            {
                ProgressPanel.apiLastAction = "Error: Please provide GSTIN to Search For...";
                return new API.TxnRespWithObj<Core.SearchTaxPayer>
                {
                    IsSuccess = false,
                    RespObj = null,
                    TxnOutcome = "Error: Please provide GSTIN to Search For..."
                };
            }
            else
            {
                // Length is measured after trimming, so a 17-character entry with one space on
                // each side passes as 15.
                if (SearchGSTIN.Trim().Length != 15)
                {
                    ProgressPanel.apiLastAction = "Error: GSTIN must be 15 characted length...";
                    return new API.TxnRespWithObj<Core.SearchTaxPayer>
                    {
                        IsSuccess = false,
                        RespObj = null,
                        TxnOutcome = "Error: GSTIN must be 15 characted length..."
                    };
                }

            }
            try
            {

                // Exact match on the trimmed GSTIN; FirstOrDefault yields null on a miss, which
                // sends control on to the API path.
                if (DatabaseContext != null)
                    SearchTaxpayerInfo = DatabaseContext.dbSearchTaxPayer
                    .FirstOrDefault(p => p.GSTIN == SearchGSTIN.Trim());
                else
                    SearchTaxpayerInfo = null;

                if (SearchTaxpayerInfo != null)
                {
                    // A cached marker row means an earlier API call rejected this GSTIN. It is
                    // returned as a failure without contacting the API again.
                    if ((SearchTaxpayerInfo?.BusinessLegalName ?? "") == "Invalid GSTIN")
                    {
                        ProgressPanel.dbLastAction = "Invalid GSTIN from DB Cache";
                        return new API.TxnRespWithObj<Core.SearchTaxPayer>
                        {
                            IsSuccess = false,
                            RespObj = null,
                            TxnOutcome = "Invalid GSTIN"
                        };
                    }
                    else
                    {
                        ProgressPanel.dbLastAction = "GSTIN Info loaded from DB Cache";
                        return new API.TxnRespWithObj<Core.SearchTaxPayer>
                        {
                            IsSuccess = true,
                            RespObj = SearchTaxpayerInfo,
                            TxnOutcome = "GSTIN Info loaded from DB Cache"
                        };
                    }

                }

                // Reaching here means SearchTaxpayerInfo is null, from either a cache miss or
                // having no DatabaseContext.
                ProgressPanel.inProgress = true;
                ProgressPanel.progressText = "Connecting...";
                // Supplies login details holding the searched GSTIN when the session has none, so
                // the public API call has details to use.
                if(GstSession.ApiLoginDetails == null)
                {
                    GstSession.ApiLoginDetails = new API.APILoginDetails { GSTIN = SearchGSTIN.Trim() };
                }

                API.TxnRespWithObj<JsonModels.SearchTaxpayerJson> apiSearchTPInfo =
                    new API.TxnRespWithObj<JsonModels.SearchTaxpayerJson>();
                // When public access is disabled, the call is skipped and the session's message
                // becomes the failure outcome.
                if (GstSession.IsPublicAPIAccessEnabled)
                {
                    apiSearchTPInfo = await EvviTo.API.PublicAPI
                    .SearchTaxPayerAsync(GstSession, SearchGSTIN.Trim());
                }
                else
                {
                    apiSearchTPInfo.IsSuccess = false;
                    apiSearchTPInfo.TxnOutcome = GstSession.PublicAPIMsg;
                }
                // Runs only once the call has returned; the outcome text is shown whether it
                // succeeded or failed.
                ProgressPanel.apiLastAction = apiSearchTPInfo.TxnOutcome;
                ProgressPanel.inProgress = false;
                if (apiSearchTPInfo.IsSuccess)
                {
                    SearchTaxpayerInfo = null;
                    // A new object is filled from the JSON response, so cached entities from
                    // earlier searches are never changed.
                    SearchTaxpayerInfo = new Core.SearchTaxPayer();
                    EvviTo.Core.PublicApiTools
                    .ExtractSearchTaxPayerFromJSon(apiSearchTPInfo.RespObj, SearchTaxpayerInfo);

                    if (DatabaseContext != null && SearchTaxpayerInfo != null)
                    {
                        // Adds the fresh result to the cache so the next search for this GSTIN
                        // returns at the cache check above.
                        DatabaseContext.dbSearchTaxPayer.Add(SearchTaxpayerInfo);
                        DatabaseContext.SaveChanges();
                        ProgressPanel.dbLastAction = "GSTIN Info added to DB Cache";
                        return new API.TxnRespWithObj<Core.SearchTaxPayer>
                        {
                            IsSuccess = true,
                            RespObj = SearchTaxpayerInfo,
                            TxnOutcome = "GSTIN Info added to DB Cache"
                        };
                    }
                    else
                    {
                        return new API.TxnRespWithObj<Core.SearchTaxPayer>
                        {
                            IsSuccess = true,
                            RespObj = SearchTaxpayerInfo,
                            TxnOutcome = apiSearchTPInfo.TxnOutcome
                        };
                    }
                }
                else
                {
                    // A substring test, so any outcome text that contains "Invalid GSTIN" produces
                    // a negative cache entry.
                    if(apiSearchTPInfo.TxnOutcome.Contains("Invalid GSTIN"))
                    {
                        // Builds the marker row that the cache check above recognises by its
                        // BusinessLegalName.
                        SearchTaxpayerInfo = new Core.SearchTaxPayer();
                        SearchTaxpayerInfo.GSTIN = SearchGSTIN;
                        SearchTaxpayerInfo.BusinessLegalName = "Invalid GSTIN"; 
                        if (DatabaseContext != null)
                        {
                            DatabaseContext.dbSearchTaxPayer.Add(SearchTaxpayerInfo);
                            DatabaseContext.SaveChanges();
                        }
                        return new API.TxnRespWithObj<Core.SearchTaxPayer>
                        {
                            IsSuccess = false,
                            RespObj = null,
                            TxnOutcome = "Invalid GSTIN"
                        };
                    }
                    else
                    {
                        // Other failures are not cached, so the next search tries the API again.
                        // SearchTaxpayerInfo is still null at this point, so RespObj is null.
                        return new API.TxnRespWithObj<Core.SearchTaxPayer>
                        {
                            IsSuccess = false,
                            RespObj = SearchTaxpayerInfo,
                            TxnOutcome = apiSearchTPInfo.TxnOutcome
                        };
                    }
                    
                }


            }
            catch (Exception ex)
            {
                // Any exception from the cache or the API ends here. It is reported on the panel
                // and its message is returned as the outcome.
                Logger.APIError(ex, ProgressPanel);

                return new API.TxnRespWithObj<Core.SearchTaxPayer>
                {
                    IsSuccess = false,
                    RespObj = null,
                    TxnOutcome = ex.Message
                };
            }
        }

        /// <summary>
        /// Queries the API without reading or writing the cache. Returns a filled record on success
        /// and null on failure; both branches return STP.
        /// </summary>
        private async Task<Core.SearchTaxPayer> GetTaxPayerFromAPICall(API.APISession ApiSession)
        {
            Core.SearchTaxPayer STP = null;
            
            if (ApiSession.ApiLoginDetails == null)
            {
                ApiSession.ApiLoginDetails = new API.APILoginDetails { GSTIN = SearchGSTIN.Trim() };
            }
            var SearchTaxpayerResponses = await EvviTo.API.PublicAPI
                     .SearchTaxPayerAsync(ApiSession, (SearchGSTIN.Trim()));
            
            ProgressPanel.apiLastAction = SearchTaxpayerResponses.TxnOutcome;

            if (SearchTaxpayerResponses.IsSuccess)
            {
                STP = new Core.SearchTaxPayer();
                Core.PublicApiTools.ExtractSearchTaxPayerFromJSon(SearchTaxpayerResponses.RespObj, STP);
            }
            else
            {
                return STP;
            }
            return STP;
        }

        
        /// <summary>
        /// Deletes the cached row for the trimmed GSTIN, including a marker row, so the next search
        /// for it goes to the API.
        /// </summary>
        private async void ClearCache_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                
                if (!string.IsNullOrEmpty(SearchGSTIN))
                {
                    SearchTaxpayerInfo = DatabaseContext.dbSearchTaxPayer
                    .FirstOrDefault(p => p.GSTIN == SearchGSTIN.Trim());

                    if (SearchTaxpayerInfo != null)
                    {
                        DatabaseContext.dbSearchTaxPayer.Remove(SearchTaxpayerInfo);
                        await DatabaseContext.SaveChangesAsync();
                        ProgressPanel.dbLastAction = "Cache cleared for given gstin.";
                        await System.Threading.Tasks.Task.Delay(100);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);

            }
        }

        /// <summary>
        /// Deletes every "Invalid GSTIN" marker row, whatever GSTIN is entered; the removal still
        /// runs only when SearchGSTIN is non-empty.
        /// </summary>
        private async void ClearAllInvalidCache_Click(object sender, RoutedEventArgs e)
        {
            try
            {

                if (!string.IsNullOrEmpty(SearchGSTIN))
                {
                    // ToList loads the matches before the loop, so removing entities does not
                    // change the sequence being iterated.
                    var SearchTaxpayers = DatabaseContext.dbSearchTaxPayer
                    .Where(p => p.BusinessLegalName == "Invalid GSTIN").ToList();

                    if (SearchTaxpayers != null)
                    {
                        foreach(Core.SearchTaxPayer STP in SearchTaxpayers)
                        {
                            DatabaseContext.dbSearchTaxPayer.Remove(STP);
                            // Changes are saved after each removal, so a failure partway leaves
                            // the rows already deleted removed.
                            await DatabaseContext.SaveChangesAsync();
                        }
                        ProgressPanel.dbLastAction = "Invalid GSTIN Cache cleared successfuly.";
                        await System.Threading.Tasks.Task.Delay(100);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

    }
}
