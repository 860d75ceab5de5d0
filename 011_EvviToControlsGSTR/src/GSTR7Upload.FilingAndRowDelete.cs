/*
 * Runs the GSTR-7 actions of the upload control: freezing the return, fetching the ITC and cash
 * balance, filing with a DSC or EVC signature, requesting an EVC OTP and polling for it by timer,
 * and bulk actions on TDS and TDSA grid rows from a context menu. To file, btnGSTR7Return_Click
 * checks the license, OTP, PAN and status, then FileGSTR7SummaryWithPayloadAsync downloads the
 * summary payload, replaces its offset entries with the local liability offsets and sends it
 * signed. In the OTP flow, btnGetEVCOTP_Click starts timOTP, whose OTPTimerTick counts
 * SecondsElapsed down and asks CheckForOTPonCloud to fetch the OTP at a set interval. The handlers
 * share InProgress, ProgressPanel, ReturnStatus, EVCOTP and DatabaseContext.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Microsoft.CSharp.RuntimeBinder;
using Newtonsoft.Json;
using Syncfusion.UI.Xaml.Grid;
using EvviTo.API;
using EvviTo.Core;
using static EvviTo.Core.GSTR7;
using EvviTo.JsonModels;
using Syncfusion.XlsIO;
using System.Timers;

namespace EvviTo.Controls.GSTR
{
	public partial class GSTR7Upload : ApiUCBase
	{
		/// <summary>
		/// Builds the submit request from the control's GSTIN and DataSource.FilingPeriod, then
		/// sends it through GstSession and FilingPeriod with the form code "GSTR7"; the ApiSesssion
		/// and ReturnPeriod arguments are not read.
		/// </summary>
		public async virtual Task<TxnRespWithTransAndRefID> FreezeGSTR7Async(APISession ApiSesssion, string ReturnPeriod)
		{
			var submitGSTR7 = new SubmitGSTR
			{
				gstin = this.GSTIN,
				ret_period = this.DataSource.FilingPeriod
			};
			ProgressPanel.progressText = "Communicating with server...";
			var txnResponse = await SharedAPI.ProceedToFileGSTRAsync(GstSession, "GSTR7", FilingPeriod, submitGSTR7, LogUploadDownloadJson);
			return txnResponse;
		}
		/// <summary>
		/// Fetches the balance and, on success with a result object, swaps the stored balance row
		/// for this Gstr7Id with the new one and saves before refreshing ITCCashBalance.
		/// </summary>
		private async void btnGetBalance_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				ProgressPanel.apiLastAction = "";
				InProgress = true;
				TxnRespWithObj<ITCCashBalanceDetails> txnResp = await GetItcCashBalanceDataAsync(GstSession, FilingPeriod);
				ProgressPanel.apiLastAction = txnResp.TxnOutcome;
				if (txnResp.IsSuccess)
				{
					GetITCCashBalanceCompleted?.Invoke(this, txnResp);
					ProgressPanel.apiLastAction = txnResp.TxnOutcome;
					if (txnResp.RespObj != null)
					{
						if (DataSource.ItcCashBalDetails != null)
						{
							DataSource.ItcCashBalDetails.Remove(ITCCashBalance);
						}
						// FirstOrDefault removes at most one existing row for this return before
						// the new row is added.
						var tank = DatabaseContext.dbGstr7ITCCashBalanceDetails.Where(x => x.Gstr7Id == this.DataSource.Gstr7Id).FirstOrDefault();
						if (tank != null)
						{
							DatabaseContext.dbGstr7ITCCashBalanceDetails.Remove(tank);
						}
						DatabaseContext.dbGstr7ITCCashBalanceDetails.Add(txnResp.RespObj);
						await DatabaseContext.SaveChangesAsync();
						// Re-reads the displayed balance from the in-memory collection after the
						// save.
						ITCCashBalance = DataSource.ItcCashBalDetails.FirstOrDefault();
					}
				}
			}
			catch (Exception ex)
			{
				Logger.DBError(ex, ProgressPanel);
			}
			// This sits after the catch, so the busy state clears on success, on failure and on an
			// exception.
			InProgress = false;
		}
		public async Task<TxnRespWithObj<ITCCashBalanceDetails>> GetItcCashBalanceDataAsync(APISession ApiSession, string ReturnPeriod)
		{
			ProgressPanel.progressText = "Communicating with server...";
			var txnResp = await GetCashItcBalanceDetailsDataAsync(ApiSession, ReturnPeriod);

			return txnResp;
		}
		/// <summary>
		/// The guards run in order (license, EVC OTP, PAN, filed status, user confirmation), and
		/// the first one that fails stops the handler before any server call.
		/// </summary>
		private async void btnGSTR7Return_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				if (!Shared.CheckFYLicenseAvailable(LicenseYear, FY, LicenseVersion))
				{
					return;
				}
				// Only the EVC sign type needs an OTP here; a DSC filing skips this check.
				if (SignType == "EVC" && string.IsNullOrEmpty(EVCOTP))
				{
					MessageBox.Show("EVC OTP Not provided. Please click on Get EVC OTP and enter EVC OTP and then click on File Return");
					return;
				}
				if (string.IsNullOrEmpty(SignID))
				{
					MessageBox.Show("PAN of Authorize Person Not given. Please provide the PAN and then try");
					return;
				}
				// A null ReturnStatus becomes false through ??, so an unknown status does not
				// block filing.
				if (ReturnStatus?.Contains("Return Filed") ?? false)
				{
					MessageBox.Show("You can not File Return as it is already Filed for the selected period.");
					return;
				}
				if (MessageBox.Show("It is recommended to check the downloaded summary before Filing the Return using DSC / EVC. Do you want to File Return?", "File Return with DSC / EVC", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
				{
					InProgress = true;
					ProgressPanel.progressText = "Compiling Data...";
					var txnResp = await FileGSTR7SummaryWithPayloadAsync(GstSession, FilingPeriod);
					FileGstr7DataCompleted?.Invoke(this, txnResp);
					// Any non-empty acknowledgement number counts as a filed return and makes the
					// period read-only; an empty one leaves the status unchanged.
					ReturnAckNo = txnResp.RefOrAckNo;
					if (!string.IsNullOrEmpty(ReturnAckNo))
						ReturnStatus = "Return Filed (Read Only)";
					ProgressPanel.apiLastAction = txnResp.TxnOutcome;
					InProgress = false;
				}
			}
			catch (Exception ex)
			{
				Logger.APIError(ex, ProgressPanel);
			}
			InProgress = false;
		}
		/// <summary>
		/// Downloads the server's summary payload, overwrites its offset section with the rows from
		/// DataSourceReturn.offsetliability, re-serializes it and files it with SignType, SignID
		/// and EVCOTP.
		/// </summary>
		public async Task<TxnRespWithRefAck> FileGSTR7SummaryWithPayloadAsync(APISession ApiSession, string ReturnPeriod)
		{
			var gstr7ReturnJson = new GSTR7ReturnJson();
			string gstr7Payload = "";
			ProgressPanel.progressText = "Converting Response....";
			var payloadResponse = await GSTR7API.GetGstr7SummaryPayloadAsync(ApiSession, this.GSTIN, this.FilingPeriod, this.LogUploadDownloadJson);
			var txnResp = payloadResponse;
			// A failed call or an empty payload goes to the else branch, which returns the outcome
			// with an empty RefOrAckNo so the caller does not mark the return filed.
			if (txnResp.IsSuccess && !string.IsNullOrEmpty(txnResp.ResponsePayload))
			{
				gstr7Payload = txnResp.ResponsePayload;
				gstr7ReturnJson = JsonConvert.DeserializeObject<GSTR7ReturnJson>(gstr7Payload);
				if (this.DataSourceReturn.offsetliability != null)
				{
					// A new list replaces any offset data that came in the downloaded payload;
					// when offsetliability is null, the payload's own offsets are sent unchanged.
					gstr7ReturnJson.offset = new List<GSTR7ReturnJson.Offset>();
					foreach (var of in DataSourceReturn.offsetliability)
					{
						var of1 = new GSTR7ReturnJson.Offset();
						// A null offset row gives zero for every amount because of ?. and ?? 0.
						of1.tran_cd = of?.TransactionCode ?? 0;
						of1.igst = new GSTR7ReturnJson.Offset.GSTWithoutFee();
						// IGST uses the fee-less type, so it has no fee field, yet its total below
						// still adds IGSTFeesPaid; for example, tax 100, interest 5 and fee 0 give
						// a total of 105.
						of1.igst.tx = of?.IGSTTaxPaid ?? 0;
						of1.igst.intr = of?.IGSTIntrestPaid ?? 0;
						of1.igst.tot = (of?.IGSTTaxPaid ?? 0) + (of?.IGSTIntrestPaid ?? 0) + (of?.IGSTFeesPaid ?? 0);
						of1.cgst = new GSTR7ReturnJson.Offset.GST();
						of1.cgst.tx = of?.CGSTTaxPaid ?? 0;
						of1.cgst.intr = of?.CGSTIntrestPaid ?? 0;
						of1.cgst.fee = of?.CGSTFeesPaid ?? 0;
						// For example, tax 100, interest 10 and fee 20 give a CGST total of 130;
						// SGST is summed the same way.
						of1.cgst.tot = (of?.CGSTTaxPaid ?? 0) + (of?.CGSTIntrestPaid ?? 0) + (of?.CGSTFeesPaid ?? 0);
						of1.sgst = new GSTR7ReturnJson.Offset.GST();
						of1.sgst.tx = of?.SGSTTaxPaid ?? 0;
						of1.sgst.intr = of?.SGSTIntrestPaid ?? 0;
						of1.sgst.fee = of?.SGSTFeesPaid ?? 0;
						of1.sgst.tot = (of?.SGSTTaxPaid ?? 0) + (of?.SGSTIntrestPaid ?? 0) + (of?.SGSTFeesPaid ?? 0);
						gstr7ReturnJson.offset.Add(of1);
					}
				}				
				gstr7Payload = JsonConvert.SerializeObject(gstr7ReturnJson, Formatting.Indented);
				ProgressPanel.progressText = "Communicating with server...";
				var txnResponse = await GSTR7API.FileGstr7WithPayloadAsync(ApiSession, ReturnPeriod, gstr7Payload, SignType, SignID, LogUploadDownloadJson, EVCOTP);
				return txnResponse;
			}
			else
			{

				var txnResponse = new TxnRespWithRefAck
				{
					IsSuccess = txnResp.IsSuccess,
					RefOrAckNo = "",
					TxnOutcome = txnResp.TxnOutcome
				};
				return txnResponse;
			}
		}
		/// <summary>
		/// Once data is downloaded, merges the first-column cell of each odd row with the row below
		/// it; for example, row 3 covers rows 3 and 4 in column 0.
		/// </summary>
		private void sfSummary_QueryCoveredRange(object sender, GridQueryCoveredRangeEventArgs e)
		{
			try
			{
				if (DownloadDataPresent)
				{
					// Index -1 points outside the data cells, so no range is set for it.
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
				}


			}
			catch (Exception ex)
			{
				Logger.DBError(ex, this.ProgressPanel);
			}
		}
		/// <summary>
		/// Returns when no row is current; for TDS and TDSA rows the switch takes no action, so the
		/// input is left unhandled.
		/// </summary>
		private void GridPreviewTextInput(object sender, TextCompositionEventArgs e)
		{
			try
			{
				SfDataGrid gridCtrl = (SfDataGrid)sender;
				object currentItem = gridCtrl.CurrentItem;
				var currentRowData = e.OriginalSource;

				if (currentItem == null)
					return;
				switch (gridCtrl.CurrentItem.GetType().Name)
				{
					case "TDS":
					case "TDSA":
						break;
				}
			}
			catch (Exception ex)
			{
				Logger.DBError(ex, this.ProgressPanel);
			}
		}
		/// <summary>
		/// Sets every uploaded row ("U" with InvId &gt; 0) in the selected schedule to "D" and
		/// clears its upload flag; this covers the whole collection, not only the selected rows.
		/// </summary>
		private async void MarkAsDeleted(object sender, RoutedEventArgs e)
		{
			try
			{
				if ((ReturnStatus?.Contains("Return Filed") ?? false) || (ReturnStatus?.Contains("Submitted") ?? false))
				{
					MessageBox.Show("This Action not allowed as your Return Status is '" + ReturnStatus + "'");
					return;
				}
				// The menu item's parent is the context menu, and its PlacementTarget is the grid
				// that was right-clicked.
				var r = (System.Windows.Controls.MenuItem)sender;
				ContextMenu pp = (ContextMenu)r.Parent;
				SfDataGrid cc = (SfDataGrid)pp.PlacementTarget;
				var aa = cc.ItemsSource;
				bool marked = false;
				if (MessageBox.Show("Do you want to Mark All Record as Deleted for which TaxPayer Action is Uploaded?", "GalreRen GST - Delete Row", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
				{
					if (cc.SelectionUnit == GridSelectionUnit.Cell)
					{
						var ds = cc.GetSelectedCells();
						var dtype = new List<object>();
						foreach (var d in ds)
						{
							dtype.Add(d.RowData);
						}
						// Distinct merges several selected cells from the same row into one item.
						var dd = dtype.Distinct().ToList();
						if (dd != null && dd.Count() > 0)
						{
							// Only the first selected row's type picks the schedule; other types
							// fall through with no change.
							switch (dd[0].GetType().Name)
							{
								case "TDS":
									foreach (TDS a in DataSource.Tds)
									{
										if (a.InvId > 0 && a.ActionFlag == "U")
										{
											a.ActionFlag = "D";
											a.ctlUploadFlag = "";
										}
									}
									break;
								case "TDSA":
									foreach (TDSA a in DataSource.Tdsa)
									{
										if (a.InvId > 0 && a.ActionFlag == "U")
										{
											a.ActionFlag = "D";
											a.ctlUploadFlag = "";
										}
									}
									break;
							}
							// Yields briefly to the dispatcher before the confirmation is shown.
							await Task.Delay(10);
							marked = true;
						}
					}
					else
					{
						if (cc.SelectedItems.Count() > 0)
						{
							switch (cc.SelectedItems[0].GetType().Name)
							{
								case "TDS":
									foreach (TDS a in DataSource.Tds)
									{
										if (a.InvId > 0 && a.ActionFlag == "U")
										{
											a.ActionFlag = "D";
											a.ctlUploadFlag = "";
										}
									}
									break;
								case "TDSA":
									foreach (TDSA a in DataSource.Tdsa)
									{
										if (a.InvId > 0 && a.ActionFlag == "U")
										{
											a.ActionFlag = "D";
											a.ctlUploadFlag = "";
										}
									}
									break;
							}
							await Task.Delay(10);
							marked = true;
						}
					}
				}
				// The message appears only when something was selected, even if no row met the "U"
				// condition.
				if (marked)
					MessageBox.Show("All Mark for Delete Successfully.");
			}
			catch (Exception ex)
			{
				Logger.Error(ex);
			}
		}
		/// <summary>
		/// Marks every row with InvId &gt; 0 in the chosen schedule as Deleted in DatabaseContext;
		/// this method does not save, so the change lasts only until the context saves or is reset.
		/// </summary>
		private async void OnDeleteAllRowsClick(object sender, RoutedEventArgs e)
		{
			try
			{
				if ((ReturnStatus?.Contains("Return Filed") ?? false) || (ReturnStatus?.Contains("Submitted") ?? false))
				{
					MessageBox.Show("This Action not allowed as your Return Status is '" + ReturnStatus + "'");
					return;
				}
				var r = (System.Windows.Controls.MenuItem)sender;
				ContextMenu pp = (ContextMenu)r.Parent;
				SfDataGrid cc = (SfDataGrid)pp.PlacementTarget;
				var aa = cc.ItemsSource;
				bool deleted = false;
				if (MessageBox.Show("Do you want to delete All Rows (Records) for selected schedule?", "GalreRen GST - Delete Rows", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
				{
					if (cc.SelectionUnit == GridSelectionUnit.Cell)
					{
						var ds = cc.GetSelectedCells();
						var dtype = new List<object>();
						foreach (var d in ds)
						{
							dtype.Add(d.RowData);
						}
						var dd = dtype.Distinct().ToList();
						if (dd != null && dd.Count() > 0)
						{
							var d1 = dd[0].GetType().Name;
							switch (d1)
							{
								case "TDS":
									// ToList takes a snapshot, so removing items from gs changes
									// only that local list, not DataSource.Tds; rows with InvId 0
									// are not touched.
									var gs = DataSource.Tds.Where(x => x.InvId > 0).ToList();
									if (gs != null)
									{
										while (gs.Count() > 0)
										{
											DatabaseContext.Entry<TDS>(gs[0]).State = EntityState.Deleted;
											gs.Remove(gs[0]);
										}
									}
									break;
								case "TDSA":
									var gsa = DataSource.Tdsa.Where(x => x.InvId > 0).ToList();
									if (gsa != null)
									{
										while (gsa.Count() > 0)
										{
											DatabaseContext.Entry<TDSA>(gsa[0]).State = EntityState.Deleted;
											gsa.Remove(gsa[0]);
										}
									}
									break;
							}
							await Task.Delay(10);
							deleted = true;
						}
					}
					else
					{
						if (cc.SelectedItems.Count() > 0)
						{
							var d2 = cc.SelectedItems[0].GetType().Name;
							switch (d2)
							{
								case "TDS":
									var gs = DataSource.Tds.Where(x => x.InvId > 0).ToList();
									if (gs != null)
									{
										while (gs.Count() > 0)
										{
											DatabaseContext.Entry<TDS>(gs[0]).State = EntityState.Deleted;
											gs.Remove(gs[0]);
										}
									}
									break;
								case "TDSA":
									var gsa = DataSource.Tdsa.Where(x => x.InvId > 0).ToList();
									if (gsa != null)
									{
										while (gsa.Count() > 0)
										{
											DatabaseContext.Entry<TDSA>(gsa[0]).State = EntityState.Deleted;
											gsa.Remove(gsa[0]);
										}
									}
									break;
							}
							await Task.Delay(10);
							deleted = true;
						}
					}
				}
				if (deleted)
					MessageBox.Show("All Rows Deleted Successfully.");
			}
			catch (Exception ex)
			{
				Logger.Error(ex);
			}
		}
		/// <summary>
		/// Re-raises the selection change to the control's subscribers with the original sender.
		/// </summary>
		private void MonthSelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			MonthChanged?.Invoke(sender, e);
		}
		private void ViewModeSelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			ViewModeChanged?.Invoke(sender, e);
		}
		/// <summary>
		/// Requests an EVC OTP for form code "R7"; when auto OTP auth and email forwarding are both
		/// on, it also starts a 300-second countdown that polls for the forwarded OTP.
		/// </summary>
		private async void btnGetEVCOTP_Click(object sender, RoutedEventArgs e)
		{
			ProgressPanel.apiLastAction = "";
			if (string.IsNullOrEmpty(SignID))
			{
				MessageBox.Show("PAN of Auth. Person Not Given. Please provide PAN of Auth. Person and then try.");
				return;
			}

			InProgress = true;
			TxnRespWithRefAck txnResp;
			try
			{
				txnResp = await AuthAPI.GetEVCOTPAsync(GstSession, this.GSTIN, "R7", SignID);
			}
			catch (Exception ex)
			{
				// txnResp is unassigned after an exception, so the handler must clear the busy
				// state and return here.
				Logger.APIError(ex, ProgressPanel);
				InProgress = false;
				return;
			}

			if (txnResp.IsSuccess)
			{
				ProgressPanel.apiLastAction = "EVC OTP Send Succesfully on Registered Mobile of Authorize Person";
				this._Session = GstSession;
				GstSession.TryFetchOTPEverySeconds = 15;
				if (GstSession.EnableAutoOTPAuth && GstSession.IsOTPEmailForwarded)
				{
					// Keeps the session TxnID from its eleventh character onward.
					EvcOTPTxnID = GstSession.TxnID.Substring(10);
					SecondsElapsed = 300;
					OTPFetchInProgress = false;
					EVCOTP = "";
					// Removing the handler before adding it keeps repeated clicks from attaching
					// OTPTimerTick twice.
					timOTP.Elapsed -= OTPTimerTick;
					timOTP.Elapsed += OTPTimerTick;
					timOTP.Start();
				}				
			}
			else
			{
				ProgressPanel.apiLastAction = "Failed : Response - " + txnResp.TxnOutcome;
			}
			InProgress = false;
		}
		/// <summary>
		/// Counts SecondsElapsed down by one on each timer event and stops the timer at zero.
		/// </summary>
		private void OTPTimerTick(Object sender, EventArgs e)
		{
			SecondsElapsed--;
			if(SecondsElapsed == 0)
			{
				ProgressPanel.apiLastAction = "Timer completed of 5 min. for Fetching forwarded OTP.";
				timOTP.Stop();
			}
			// The remaining time as a TimeSpan; for example, 285 becomes 4 minutes 45 seconds.
			tSpan = TimeSpan.FromSeconds(SecondsElapsed);
			// With a 15-second interval starting from 300, fetches fall on 285, 270 and so on down
			// to 0; OTPFetchInProgress stops a new fetch while one is still pending.
			if (_Session.TryFetchOTPEverySeconds > 0 && !OTPFetchInProgress && SecondsElapsed % _Session.TryFetchOTPEverySeconds == 0)
			{
				OTPFetchInProgress = true;
				// BeginInvoke queues the fetch on the control's dispatcher and returns at once, so
				// the tick does not wait for it.
				Dispatcher.BeginInvoke(() =>
				{
					CheckForOTPonCloud();
				});
			}
		} 
	}
}
