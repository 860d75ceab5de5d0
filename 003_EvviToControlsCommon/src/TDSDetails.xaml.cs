/*
 * A WPF user control that fetches TDS detail records for a GSTIN and return period and exposes
 * them as a bindable list. A click passes the control's session, GSTIN and ReturnPeriod to
 * GetTDSDetails. That method awaits ReturnAPI and keeps the response object, or null on failure,
 * in a field. It then copies each returned record into a new TDSDetailItem. The list is assigned
 * to TdsDetails, so the bound layout updates. The constructor sets the DataContext and creates the
 * session, and clicks depend on both.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using Syncfusion.Licensing;
using EvviTo.API;
using EvviTo.Core;
using EvviTo.JsonModels;

namespace EvviTo.Controls.Common
{
	public partial class TDSDetails : ApiUCBase
	{
		/// <summary>
		/// Holds the latest call's response, or null when that call failed, and is read after each call to build the list.
		/// </summary>
		private TDSDetailJson TdsDetailJson;

		/// <summary>
		/// Defaults to an empty string, so a click before the period is set sends "" to the API.
		/// </summary>
		public static readonly DependencyProperty ReturnPeriodProperty = DependencyProperty.Register("ReturnPeriod", typeof(string), typeof(TDSDetails), new PropertyMetadata(string.Empty));

		/// <summary>
		/// Null until the first fetch finishes; each fetch then assigns a new list, so bindings see
		/// a changed reference.
		/// </summary>
		public static readonly DependencyProperty TdsDetailsProperty = DependencyProperty.Register("TdsDetails", typeof(List<TDSDetailItem>), typeof(TDSDetails), new PropertyMetadata(default(List<TDSDetailItem>)));

		public TDSDetails()
		{
			this.InitializeComponent();
			try
			{
				// Any exception from registration is discarded, so the control is still
				// constructed.
				SyncfusionLicenseProvider.RegisterLicense(SFLicense.SFLicenseKey);
			}
			catch
			{
			}
			// Binding paths in the layout resolve against this control's own properties, such as
			// ReturnPeriod and TdsDetails.
			this.TDSRootLayout.DataContext = this;
			// Created once and reused by every click.
			this.GstSession = new GSTSession(this, true, true);
		}

		public string ReturnPeriod
		{
			get
			{
				return (string)this.GetValue(ReturnPeriodProperty);
			}
			set
			{
				this.SetValue(ReturnPeriodProperty, value);
			}
		}

		public List<TDSDetailItem> TdsDetails
		{
			get
			{
				return (List<TDSDetailItem>)this.GetValue(TdsDetailsProperty);
			}
			set
			{
				this.SetValue(TdsDetailsProperty, value);
			}
		}

		private async void TDSDetails_Click(object sender, RoutedEventArgs e)
		{
			this.TdsDetails = await this.GetTDSDetails(this.GstSession, this.GSTIN, this.ReturnPeriod);
		}

		public async Task<List<TDSDetailItem>> GetTDSDetails(GSTSession GstSession, string GSTIN, string ReturnPeriod)
		{
			TxnRespWithObj<TDSDetailJson> response = await ReturnAPI.GetTDSDetailsAsync(GstSession, GSTIN, ReturnPeriod);
			if (response.IsSuccess)
			{
				this.TdsDetailJson = response.RespObj;
			}
			else
			{
				// Clearing the field on failure stops records from an earlier successful call from
				// reappearing, so a failed call returns an empty list.
				this.TdsDetailJson = null;
			}
			List<TDSDetailItem> details = new List<TDSDetailItem>();
			// A null response or a null tds_dtls both give an empty list, never null.
			if (this.TdsDetailJson != null && this.TdsDetailJson.tds_dtls != null)
			{
				this.CopyTDSDetailsFromJson(this.TdsDetailJson.tds_dtls, details);
			}
			return details;
		}

		private void CopyTDSDetailsFromJson(List<TDSDetailJson.TDS_Detail> Src, List<TDSDetailItem> Dest)
		{
			foreach (TDSDetailJson.TDS_Detail detail in Src)
			{
				// One item per source record, in source order.
				Dest.Add(new TDSDetailItem
				{
					PurchaserGSTIN = detail.gstin,
					InvoiceNo = detail.inv_num,
					InvoiceDate = detail.inv_dt,
					InvoiceValue = detail.inv_val,
					TDSAmount = detail.tds,
					IGSTActualAmount = detail.igac,
					IGSTClaimedAmount = detail.igcl,
					CGSTActualAmount = detail.cgac,
					CGSTClaimedAmount = detail.cgcl,
					SGSTActualAmount = detail.sgac,
					SGSTClaimedAmount = detail.sgcl,
					CreditReceivedOn = detail.crdt
				});
			}
		}
	}
}
