/*
 * A WPF user control that looks up a return's filing status by GSTIN and acknowledgement number. A
 * click passes the session and the GSTIN and AckNo properties to TrackARN. TrackARN turns on the
 * progress indicator and awaits ReturnAPI.TrackARNAsync. On success it copies the status and
 * reference id from ARN_sts into a new ARNStsItem. The call's outcome goes to the progress
 * indicator before it is turned off, and the item is assigned to trackARN for the layout to bind.
 */
using System.Threading.Tasks;
using System.Windows;
using Syncfusion.Licensing;
using EvviTo.API;
using EvviTo.Core;
using EvviTo.JsonModels;

namespace EvviTo.Controls.Common
{
	public partial class TrackReturnStatus : ApiUCBase
	{
		/// <summary>
		/// Written only on success, so a failed call leaves the previous response in place.
		/// </summary>
		private RetStatusByAckNoJson retStatusByAckNoJson;

		public static readonly DependencyProperty GSTINProperty = DependencyProperty.Register("GSTIN", typeof(string), typeof(TrackReturnStatus), new PropertyMetadata(string.Empty));

		public static readonly DependencyProperty AckNoProperty = DependencyProperty.Register("AckNo", typeof(string), typeof(TrackReturnStatus), new PropertyMetadata(string.Empty));

		public static readonly DependencyProperty ReturnStatusProperty = DependencyProperty.Register("ReturnStatus", typeof(string), typeof(TrackReturnStatus), new PropertyMetadata(string.Empty));

		public static readonly DependencyProperty ReferenceIDProperty = DependencyProperty.Register("ReferenceID", typeof(string), typeof(TrackReturnStatus), new PropertyMetadata(string.Empty));

		/// <summary>
		/// Null until the first lookup; after that, each lookup assigns a new item.
		/// </summary>
		public static readonly DependencyProperty trackARNProperty = DependencyProperty.Register("trackARN", typeof(ARNStsItem), typeof(TrackReturnStatus), new PropertyMetadata(default(ARNStsItem)));

		public TrackReturnStatus()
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
			// Bindings in the layout resolve against this control's properties, such as GSTIN and
			// AckNo.
			this.TRSRootLayout.DataContext = this;
			this.GstSession = new GSTSession(this, true, true);
		}

		public string GSTIN
		{
			get
			{
				return (string)this.GetValue(GSTINProperty);
			}
			set
			{
				this.SetValue(GSTINProperty, value);
			}
		}

		public string AckNo
		{
			get
			{
				return (string)this.GetValue(AckNoProperty);
			}
			set
			{
				this.SetValue(AckNoProperty, value);
			}
		}

		public string ReturnStatus
		{
			get
			{
				return (string)this.GetValue(ReturnStatusProperty);
			}
			set
			{
				this.SetValue(ReturnStatusProperty, value);
			}
		}

		public string ReferenceID
		{
			get
			{
				return (string)this.GetValue(ReferenceIDProperty);
			}
			set
			{
				this.SetValue(ReferenceIDProperty, value);
			}
		}

		public ARNStsItem trackARN
		{
			get
			{
				return (ARNStsItem)this.GetValue(trackARNProperty);
			}
			set
			{
				this.SetValue(trackARNProperty, value);
			}
		}

		private async void TrackARN_Click(object sender, RoutedEventArgs e)
		{
			// After a failed call, trackARN becomes an empty ARNStsItem rather than null.
			this.trackARN = await this.TrackARN(this.GstSession, this.GSTIN, this.AckNo);
		}

		public async Task<ARNStsItem> TrackARN(APISession ApiSession, string GSTIN, string AckNo)
		{
			// Created up front so a failed call still returns a non-null item, with its fields at
			// their defaults.
			ARNStsItem arnStatus = new ARNStsItem();
			// Progress is shown before the await, so it is visible while the request is pending.
			this.prg.InProgress = true;
			this.prg.ProgressText = "Connecting...";
			TxnRespWithObj<RetStatusByAckNoJson> response = await ReturnAPI.TrackARNAsync(ApiSession, GSTIN, AckNo);
			if (response.IsSuccess)
			{
				this.retStatusByAckNoJson = response.RespObj;
				this.CopyTrackARNFromJson(this.retStatusByAckNoJson.ARN_sts, arnStatus);
			}
			// The outcome is recorded whether or not the call succeeded, and before progress is
			// cleared.
			this.prg.APILastAction = response.TxnOutcome;
			this.prg.InProgress = false;
			return arnStatus;
		}

		private void CopyTrackARNFromJson(RetStatusByAckNoJson.ARNSts Src, ARNStsItem Dest)
		{
			// Only the status and the reference id are taken from the response.
			Dest.APIStatus = Src.status;
			Dest.Reference_id = Src.ref_id;
		}
	}
}
