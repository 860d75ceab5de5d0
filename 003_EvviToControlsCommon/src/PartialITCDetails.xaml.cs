/*
 * Fetches partial ITC details for the control's GSTIN and ReturnPeriod and exposes them as
 * PartialITCItem rows in partialITC. A click calls GetPartialITCDetail, which stores the raw
 * response in a field and maps its rows one by one through CopyPartialITCDetailsFromJson.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using EvviTo.API;
using EvviTo.Core;
using EvviTo.JsonModels;

namespace EvviTo.Controls.Common
{
    public partial class PartialITCDetails : ApiUCBase
    {
        /// <summary>
        /// Holds the last successful response; a failed call clears it, so no earlier
        /// period's data is returned again.
        /// </summary>
        private PartialITCDetailJson partialITCDetailJson;

        public PartialITCDetails()
        {
            InitializeComponent();
            try
            {
                Syncfusion.Licensing.SyncfusionLicenseProvider.RegisterLicense(SFLicense.SFLicenseKey);
            }
            catch (System.Exception) { }
            PartialITCRootLayout.DataContext = this;
            GstSession = new GSTSession(this, true, true);
        }


        public static readonly DependencyProperty ReturnPeriodProperty = DependencyProperty.Register("ReturnPeriod", typeof(string), typeof(PartialITCDetails), new PropertyMetadata(string.Empty));

        public string ReturnPeriod
        {
            get { return (string)GetValue(ReturnPeriodProperty); }
            set { SetValue(ReturnPeriodProperty, value); }
        }

        public static readonly DependencyProperty partialITCProperty = DependencyProperty.Register("partialITC", typeof(List<PartialITCItem>), typeof(PartialITCDetails), new PropertyMetadata(null));

        public List<PartialITCItem> partialITC
        {
            get { return (List<PartialITCItem>)GetValue(partialITCProperty); }
            set { SetValue(partialITCProperty, value); }
        }

        private async void PartialITC_Click(object sender, RoutedEventArgs e)
        {
            // The result replaces partialITC completely. On failure it becomes an empty list, not
            // null.
            partialITC = await GetPartialITCDetail(GstSession, GSTIN, ReturnPeriod);
        }

        /// <summary>
        /// The GSTIN and ReturnPeriod parameters hide the members of the same names, so callers may
        /// pass other values than the control's own.
        /// </summary>
        public async Task<List<PartialITCItem>> GetPartialITCDetail(API.APISession ApiSession, string GSTIN, string ReturnPeriod)
        {
            var partialITCResp = await ReturnAPI.GetPartialITCDetailsAsync(ApiSession, GSTIN, ReturnPeriod);
            if (partialITCResp.IsSuccess)
            {
                partialITCDetailJson = partialITCResp.RespObj;
            }
            else
            {
                partialITCDetailJson = null;
            }
            // A new list is returned every time. It is empty when the call failed or the response
            // had no partial_itc rows.
            List<PartialITCItem> partialITCList = new List<PartialITCItem>();
            if (partialITCDetailJson != null && partialITCDetailJson.partial_itc != null)
                CopyPartialITCDetailsFromJson(partialITCDetailJson.partial_itc, partialITCList);
            return partialITCList;
        }

        /// <summary>
        /// Rows are appended in source order, one item per row. Dest is not cleared, so the caller
        /// must pass an empty list to avoid duplicates.
        /// </summary>
        void CopyPartialITCDetailsFromJson(List<PartialITCDetailJson.PartialITC> Src, List<PartialITCItem> Dest)
        {
            foreach (PartialITCDetailJson.PartialITC row in Src)
            {
                Dest.Add(new PartialITCItem
                {
                    InvoiceDate = row.inv_dt,
                    InvoiceNumber = row.inv_num,
                    ReceiverGSTIN = row.rgstin,
                    IGSTAvailedAmount = row.igav,
                    IGSTBalanceAvailable = row.igbl,
                    CGSTAvailedAmount = row.cgav,
                    CGSTBalanceAvailable = row.cgbl,
                    SGSTAvailedAmount = row.sgav,
                    SGSTBalanceAvailable = row.sgbl
                });
            }
        }
    }
}
