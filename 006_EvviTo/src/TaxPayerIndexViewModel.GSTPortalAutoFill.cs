/*
 * Pulls filed-return records for the selected taxpayer from the GST portal and stores them as
 * RetFileStatus rows, and opens the portal login page with the stored credentials filled in. Both
 * auto-fill methods run the same loop. Each returned item is reshaped into a form number,
 * financial year and month name, then matched against TPInfo.ReturnFileDetails. It is then
 * inserted or updated through its own MainContext, and the list is reloaded before
 * LoadReturnFiledStatus runs. A separate pair of methods replaces chromedriver.exe and keeps a
 * .bak copy until the download outcome is known.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Data;
using System.Data.Entity;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.ServiceProcess;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Serialization;
using TaxPro.Update;
using EvviTo.API;
using EvviTo.Controls;
using EvviTo.Core;
using static EvviTo.Core.SharedModel;
using EvviTo.JsonModels;
using Path = System.IO.Path;

namespace EvviTo
{
	public partial class TaxPayerIndexViewModel : Workspace, INotifyPropertyChanged
	{
		#region User Defined Methods

		/// <summary>
		/// Fills return-filing status for the one period in SelectedReturnFilePeriod, using the
		/// taxpayer's authenticated session. Being async void, it cannot be awaited by callers, and
		/// every failure ends in Logger.Error.
		/// </summary>
		public async void AutoFillReturnFileDetails()
		{
			try
			{
				// Without a chosen period there is nothing to query, so the method stops before
				// any session is created.
				if (String.IsNullOrEmpty(SelectedReturnFileMonth))
				{
					MessageBox.Show("First Selected the Return Period for which you want to Auto Fill the Details");
					return;
				}

				// An expired demo licence is blocked only when the API settings still carry the
				// demo ASP user id compared below; other expired setups fall through to the portal
				// call.
				if (App.LicenseVersion == App.LicenseTypes.DemoExpired)
				{
					if (App.ApiSetting?.AspUserId == "DEMO010018")
					{
						MessageBox.Show("Free Version Period with API Expired. API will not work. Purchase EvviTo for using API. For more details Contact Example Software Private Limited. Helpdesk- 555-0100");
						return;
					}
				}

				MsgStatusBar = "Downloading Return File Data...";

				// A fresh TPSession replaces whatever the shared tpSession field held before the
				// period summary is requested.
				tpSession = new TPSession(TPInfo.TPClientId);
				var txnResp = await GetReturnFileSummaryUsingAuthtokenAsync(tpSession, TPInfo.GSTIN, SelectedReturnFilePeriod);

				// The outcome text is shown at once and is overwritten again by whichever branch
				// below finishes.
				MsgStatusBar = txnResp.TxnOutcome;

				// Only a successful response with a non-null EFiledlist reaches the update loop. A
				// success without a list lands in the "No New Records" branch, and a failure just
				// leaves TxnOutcome on the status bar.
				if (txnResp.RespObj != null && txnResp.IsSuccess)
				{
					if (txnResp?.RespObj?.EFiledlist != null)
					{
						foreach (var item in txnResp?.RespObj?.EFiledlist)
						{
							bool IsNewEntity = false;

							// Splits the portal return type after four characters, e.g. rtntype
							// "GSTR3B" becomes "GSTR-3B"; a type shorter than four characters
							// throws and ends the whole run in the catch.
							var strForm = item?.rtntype?.Substring(0, 4) + "-" + item?.rtntype?.Substring(4);
							string RespFY = "";

							// ret_prd is a two-digit code followed by a four-digit year. Codes 01,
							// 02, 03, 18 and 19 count toward the preceding year, so "022024"
							// yields "2023-2024". Any other code counts forward, so "072023" also
							// yields "2023-2024".
							if (item.ret_prd.StartsWith("01") || item.ret_prd.StartsWith("02") || item.ret_prd.StartsWith("03") || item.ret_prd.StartsWith("18") || item.ret_prd.StartsWith("19"))
							{
								RespFY = ((Convert.ToInt16(item.ret_prd.Substring(2, 4))) - 1).ToString() + "-" + item.ret_prd.Substring(2, 4);
							}
							else
							{
								RespFY = item.ret_prd.Substring(2, 4) + "-" + (Convert.ToInt16(item.ret_prd.Substring(2, 4)) + 1).ToString();
							}

							// For GSTR-4 the prefix 03, 06, 09 or 12 is swapped for 16, 13, 14 or
							// 15, so these rows look up a different ExcelMonthList entry. RespFY
							// was already computed from the original prefix above.
							if (strForm == "GSTR-4")
							{
								if (item.ret_prd.StartsWith("03"))
								    item.ret_prd = "16" + item.ret_prd.Substring(2);
								if (item.ret_prd.StartsWith("06"))
								    item.ret_prd = "13" + item.ret_prd.Substring(2);
								if (item.ret_prd.StartsWith("09"))
								    item.ret_prd = "14" + item.ret_prd.Substring(2);
								if (item.ret_prd.StartsWith("12"))
								    item.ret_prd = "15" + item.ret_prd.Substring(2);
							}

							// Finds the display name for the two-digit code; an unknown code
							// leaves strMonth null, and the row is then matched and saved with a
							// null RetPeriod.
							var strMonth = SharedLists.ExcelMonthList.Where(x => x.Code == item?.ret_prd?.Substring(0, 2)).Select(x => x.Name).FirstOrDefault();

							// Matches an existing row on SelectedFY, form number and month name;
							// no match means a new row is created below.
							var retFile = TPInfo.ReturnFileDetails.Where(x => (x.FY == SelectedFY && x.FormNo == strForm && x.RetPeriod == strMonth)).FirstOrDefault();

							if (retFile == null)
							{
								retFile = new RetFileStatus();
								IsNewEntity = true;
							}

							retFile.AckNo = item?.arn ?? "";
							// TextInfo.ToTitleCase turns e.g. "online" into "Online"; words
							// already entirely upper-case are left as they are, and a null mode
							// becomes an empty string.
							var strFilingMode = Thread.CurrentThread.CurrentCulture.TextInfo.ToTitleCase(item?.mof?.ToString() ?? "");
							retFile.FilingMode = strFilingMode;
							retFile.FormNo = strForm;
							retFile.FY = RespFY;
							retFile.RetDate = item.dof;
							retFile.RetPeriod = strMonth;
							retFile.TPClientId = selectedClientID;
							// The portal's "Filed" is stored as "Success"; any other status is
							// kept verbatim and a missing one becomes empty.
							retFile.Status = item?.status == "Filed" ? "Success" : item?.status ?? "";

							// Each item gets its own short-lived context, so a row taken from
							// ReturnFileDetails is not tracked by it yet.
							using (var context = new MainContext())
							{
								if (IsNewEntity)
								{
									context.dbRetFileStatus.Add(retFile);
									await context.SaveChangesAsync();
								}
								else
								{
									// Setting the state to Modified attaches the detached entity
									// and writes every column on save, not only those assigned
									// above.
									context.Entry(retFile).State = EntityState.Modified;
									await context.SaveChangesAsync();
								}
								// Load Return File Details
								TPInfo.ReturnFileDetails = new ObservableCollection<RetFileStatus>(context.dbRetFileStatus.Where(x => x.TPClientId == selectedClientID).ToList().OrderBy(x => x.RetDate));
								// The list was rebuilt from the database just before this call,
								// after every single item. A later item with the same key
								// therefore finds the row just inserted instead of adding another.
								// LoadReturnFiledStatus then works from that fresh list.
								await LoadReturnFiledStatus().ConfigureAwait(false);
							}
						}
						// Clearing the status bar and returning skips the "No New Records"
						// handling below.
						MsgStatusBar = "";
						return;
					}
				}
				if (txnResp.IsSuccess)
				{
					MessageBox.Show("No New Records received for selected period");
					MsgStatusBar = txnResp.TxnOutcome + " No New Records received for selected period";
				}
				else
				{
					MsgStatusBar = txnResp.TxnOutcome;
				}
			}
			catch (Exception ex)
			{
				Logger.Error(ex);
			}
		}

		/// <summary>
		/// Runs the same fill loop as AutoFillReturnFileDetails, but takes its records from the
		/// public track-return call for the whole SelectedFY. No period selection is needed, and
		/// rows are matched by their own financial year.
		/// </summary>
		public async void AutoFillReturnFileDetailsAll()
		{
			try
			{
				if (App.LicenseVersion == App.LicenseTypes.DemoExpired)
				{
					if (App.ApiSetting?.AspUserId == "DEMO010018")
					{
						MessageBox.Show("Your Free Version Expired. To use this functionality purchase license version. For more details Contact Example Software Private Limited. Helpdesk- 555-0100");
						return;
					}
				}

				MsgStatusBar = "Downloading Return File Data...";

				tpSession = new TPSession(TPInfo.TPClientId);

				TxnRespWithObj<EFiledReturn> txnResp = new TxnRespWithObj<EFiledReturn>();
				// Without public API access, a failed response is built locally with PublicAPIMsg
				// as its outcome, so the status bar says why nothing was fetched.
				if (tpSession.IsPublicAPIAccessEnabled)
				{
					txnResp = await GetReturnFileSummaryAsync(tpSession, TPInfo.GSTIN, SelectedReturnFilePeriod);
				}
				else
				{
					txnResp.IsSuccess = false;
					txnResp.TxnOutcome = tpSession.PublicAPIMsg;
				}

				MsgStatusBar = txnResp.TxnOutcome;

				if (txnResp.RespObj != null && txnResp.IsSuccess)
				{
					if (txnResp?.RespObj?.EFiledlist != null)
					{
						foreach (var item in txnResp?.RespObj?.EFiledlist)
						{
							bool IsNewEntity = false;

							var strForm = item?.rtntype?.Substring(0, 4) + "-" + item?.rtntype?.Substring(4);
							string RespFY = "";

							if (item.ret_prd.StartsWith("01") || item.ret_prd.StartsWith("02") || item.ret_prd.StartsWith("03") || item.ret_prd.StartsWith("18") || item.ret_prd.StartsWith("19"))
							{
								RespFY = ((Convert.ToInt16(item.ret_prd.Substring(2, 4))) - 1).ToString() + "-" + item.ret_prd.Substring(2, 4);
							}
							else
							{
								RespFY = item.ret_prd.Substring(2, 4) + "-" + (Convert.ToInt16(item.ret_prd.Substring(2, 4)) + 1).ToString();
							}

							if (strForm == "GSTR-4")
							{
								if (item.ret_prd.StartsWith("03"))
								    item.ret_prd = "16" + item.ret_prd.Substring(2);
								if (item.ret_prd.StartsWith("06"))
								    item.ret_prd = "13" + item.ret_prd.Substring(2);
								if (item.ret_prd.StartsWith("09"))
								    item.ret_prd = "14" + item.ret_prd.Substring(2);
								if (item.ret_prd.StartsWith("12"))
								    item.ret_prd = "15" + item.ret_prd.Substring(2);
							}

							var strMonth = SharedLists.ExcelMonthList.Where(x => x.Code == item?.ret_prd?.Substring(0, 2)).Select(x => x.Name).FirstOrDefault();

							// Keyed on the RespFY taken from the response, so records of different
							// years in one download each update their own row.
							var retFile = TPInfo.ReturnFileDetails.Where(x => (x.FY == RespFY && x.FormNo == strForm && x.RetPeriod == strMonth)).FirstOrDefault();

							if (retFile == null)
							{
								retFile = new RetFileStatus();
								IsNewEntity = true;
							}

							retFile.AckNo = item?.arn ?? "";
							var strFilingMode = Thread.CurrentThread.CurrentCulture.TextInfo.ToTitleCase(item?.mof?.ToString() ?? "");
							retFile.FilingMode = strFilingMode;
							retFile.FormNo = strForm;
							retFile.FY = RespFY;
							retFile.RetDate = item.dof;
							retFile.RetPeriod = strMonth;
							retFile.TPClientId = selectedClientID;
							retFile.Status = item?.status == "Filed" ? "Success" : item?.status ?? "";

							using (var context = new MainContext())
							{
								if (IsNewEntity)
								{
									context.dbRetFileStatus.Add(retFile);
									await context.SaveChangesAsync();
								}
								else
								{
									context.Entry(retFile).State = EntityState.Modified;
									await context.SaveChangesAsync();
								}
								// Load Return File Details
								TPInfo.ReturnFileDetails = new ObservableCollection<RetFileStatus>(context.dbRetFileStatus.Where(x => x.TPClientId == selectedClientID).ToList().OrderBy(x => x.RetDate));
								await LoadReturnFiledStatus().ConfigureAwait(false);
							}
						}
						MsgStatusBar = "";
						return;
					}
				}
				if (txnResp.IsSuccess)
				{
					MessageBox.Show("No New Records received for selected period");
					MsgStatusBar = txnResp.TxnOutcome + " No New Records received for selected period";
				}
				else
				{
					MsgStatusBar = txnResp.TxnOutcome;
				}
			}
			catch (Exception ex)
			{
				Logger.Error(ex);
			}
		}

		/// <summary>
		/// Fetches every filed return for SelectedFY through PublicAPI. Any exception is logged,
		/// and the pre-built failed response (RespObj null, empty outcome) is returned instead.
		/// </summary>
		private async Task<TxnRespWithObj<EFiledReturn>> GetReturnFileSummaryAsync(APISession ApiSession, string GSTIN, string ReturnPeriod)
		{
			TxnRespWithObj<EFiledReturn> txnResponse = new TxnRespWithObj<EFiledReturn>() { IsSuccess = false, RespObj = null, TxnOutcome = "" };
			try
			{

				txnResponse = await PublicAPI.ViewAndTrackAllReturnAsync(ApiSession, SelectedFY, App.AppSetting.LogUploadDownloadJson);
			}
			catch (Exception ex)
			{
				Logger.Error(ex);
			}
			return txnResponse;
		}

		/// <summary>
		/// Fetches filed returns for one ReturnPeriod through ReturnAPI with the caller's session.
		/// On an exception the pre-built failed response is returned, so callers always get a
		/// non-null object.
		/// </summary>
		private async Task<TxnRespWithObj<EFiledReturn>> GetReturnFileSummaryUsingAuthtokenAsync(APISession ApiSession, string GSTIN, string ReturnPeriod)
		{
			TxnRespWithObj<EFiledReturn> txnResponse = new TxnRespWithObj<EFiledReturn>() { IsSuccess = false, RespObj = null, TxnOutcome = "" };
			try
			{

				txnResponse = await ReturnAPI.ViewAndTrackReturnAsync(ApiSession, ReturnPeriod, App.AppSetting.LogUploadDownloadJson);
			}
			catch (Exception ex)
			{
				Logger.Error(ex);
			}
			return txnResponse;
		}

		/// <summary>
		/// Opens the "Autofill From GST Portal" form through the toolbox handler as if that toolbox
		/// entry had been clicked, passing FormInfo along.
		/// </summary>
		public async void AutoFillTPInfoFromGSTPortal()
		{
			try
			{
				Logger.Debug("Entered AutoFillTPInfoFromGSTPortal");
				// initializing dynamic form object
				var groupViewItem = new Syncfusion.Windows.Tools.Controls.GroupViewItem() { Text = "Autofill From GST Portal" };
				ToolboxViewModel.ToolBoxClick(groupViewItem, FormInfo);
				// after the form is initialized give it some time to initialize the controls.
				await Task.Delay(10);


				Logger.Debug("Exited AutoFillTPInfoFromGSTPortal");
			}
			catch (Exception ex)
			{
				Logger.Error(ex);
			}
		}

		public async void LoginToGSTPortal()
		{
			try
			{
				// Builds a string holding the current and the previous financial year: if
				// GetCurrFY returns "2024-2025", curr_fy becomes "2024-2025 , 2023-2024".
				String curr_fy = $"{Controls.Shared.GetCurrFY()}";
				curr_fy = $"{curr_fy} , {(Convert.ToInt32(curr_fy.Substring(0, 4)) - 1).ToString()}-{curr_fy.Substring(0, 4)}";

				if (App.LicenseVersion == App.LicenseTypes.DemoExpired)
				{
					MessageBox.Show("Your Trial Version Expired.");
					return;
				}
				// A licence year outside that string and not later than the current one is too
				// old. LicenseFY "2022-2023" is blocked for single- and multi-user licences, while
				// "2025-2026" passes because 2025 > 2024. An empty LicenseFY skips the check.
				if (!String.IsNullOrEmpty(App.LicenseFY) && !curr_fy.Contains(App.LicenseFY) && Convert.ToInt32(App.LicenseFY.Substring(0, 4)) <= Convert.ToInt32(Controls.Shared.GetCurrFY().Substring(0, 4)))
				{
					if (App.LicenseVersion == App.LicenseTypes.SingleUser || App.LicenseVersion == App.LicenseTypes.Multiuser)
					{
						MessageBox.Show("This feature available only in License Version of Current or Previous Financial Year.");
						return;
					}
				}

				// With the automation driver enabled, the fields are filled by element id after a
				// 1.5 s wait for the page. The captcha box gets empty text, and the SendKeys path
				// below is never reached.
				if (App.AppSetting?.UseChromeDriverForExternalGSTPortalLogin ?? false)
				{
					Logger.Debug("Entered LoginToGSTPortal");
					var driver = new GenerateUDIN.DriverforAutomation();
					driver.Navigate("https://services.gst.gov.in/services/login");
					await Task.Delay(1500);
					driver.PerformsendKeysById("username", TPInfo.GSTPortalUserName);
					driver.PerformsendKeysById("user_pass", TPInfo.GSTPortalPassword);
					driver.PerformsendKeysById("captcha", "");
					Logger.Debug("Exited LoginToGSTPortal");
					return;
				}

				// SendKeys types letters as key presses, so Caps Lock is switched off first; if
				// that fails the user is only warned and the typing still goes ahead.
				if (Console.CapsLock)
				{
					try
					{
						ToggleCapsLock.SetCapsLock(false);
					}
					catch (Exception ex)
					{
						Logger.Error(ex);
						MessageBox.Show("Your Caps Lock is On First Off the Caps Lock and then try.");
					}
					
				}



				
				// Launch the process
				Process.Start("chrome.exe", $"https://services.gst.gov.in/services/login");
				//Autofill user id and password from TPInfo

				await Task.Delay(3000);
				// The keystrokes go to whichever window has focus after the fixed 3 s delay. This
				// relies on Chrome having loaded the page with the cursor in the user-name field.
				// The first Tab moves to the password field and the second moves past it.
				System.Windows.Forms.SendKeys.SendWait(EscapeSendKeys(TPInfo.GSTPortalUserName));
				System.Windows.Forms.SendKeys.SendWait("{TAB}");
				await Task.Delay(100);
				System.Windows.Forms.SendKeys.SendWait(EscapeSendKeys(TPInfo.GSTPortalPassword));
				System.Windows.Forms.SendKeys.SendWait("{TAB}");
			}
			catch (Exception ex)
			{
				Logger.Error(ex);
			}
		}

		/// <summary>
		/// Wraps each SendKeys control character in braces so it is typed literally, e.g. "a+b%1"
		/// becomes "a{+}b{%}1"; null or empty input is returned unchanged.
		/// </summary>
		private static string EscapeSendKeys(string text)
		{
			return String.IsNullOrEmpty(text) ? text : Regex.Replace(text, @"[+^%~(){}\[\]]", "{$0}");
		}

		/// <summary>
		/// Only starts the chromedriver.exe download and returns; ChromeDriverDownloadCompleted
		/// later resets the progress panel and reports the outcome.
		/// </summary>
		public async void UpdateChromeDriver()
		{
			try
			{
				ProgressPanel.apiLastAction = "";
				ProgressPanel.dbLastAction = "";
				ProgressPanel.inProgress = true;

				await Task.Delay(20);
				// The current driver is renamed to .bak so it can be restored if the download
				// fails; an old .bak is deleted first because File.Move throws when the target
				// exists.
				if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "\\chromedriver.exe"))
				{
					if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "\\chromedriver.exe.bak"))
					{
						File.Delete(AppDomain.CurrentDomain.BaseDirectory + "\\chromedriver.exe.bak");
					}
					File.Move(AppDomain.CurrentDomain.BaseDirectory + "\\chromedriver.exe", AppDomain.CurrentDomain.BaseDirectory + "\\chromedriver.exe.bak");
				}

				var client = new WebClient();
				client.DownloadFileCompleted += new AsyncCompletedEventHandler(ChromeDriverDownloadCompleted);
				var zipFilePath = $"https://products.vendor.example/Temp/chromedriver.exe";

				ProgressPanel.progressText = "Downloading Chrome Driver...";
				// DownloadFileAsync writes straight to chromedriver.exe and raises
				// DownloadFileCompleted when the download finishes, fails or is cancelled.
				client.DownloadFileAsync(new Uri(zipFilePath), AppDomain.CurrentDomain.BaseDirectory + "\\chromedriver.exe");
				await Task.Delay(200);
			}
			catch (Exception ex)
			{
				Logger.DBError(ex, ProgressPanel);
			}
		}


		/// <summary>
		/// Completion handler for the driver download, run after a 2 s pause; it always clears the
		/// progress panel and shows a message box.
		/// </summary>
		private async void ChromeDriverDownloadCompleted(object sender, AsyncCompletedEventArgs e)
		{
			await Task.Delay(2000);
			// On error or cancellation any partial chromedriver.exe is deleted and the .bak copy
			// is moved back, so the previous driver stays usable.
			if (e.Error != null || e.Cancelled)
			{
				if (e.Error != null)
					Logger.Error(e.Error);
				try
				{
					var driverPath = AppDomain.CurrentDomain.BaseDirectory + "\\chromedriver.exe";
					if (File.Exists(driverPath + ".bak"))
					{
						if (File.Exists(driverPath))
							File.Delete(driverPath);
						File.Move(driverPath + ".bak", driverPath);
					}
				}
				catch (Exception ex)
				{
					Logger.Error(ex);
				}
				ProgressPanel.apiLastAction = "Chrome Driver Update Failed.";
				MsgStatusBar = "Chrome Driver Update Failed.";
				ProgressPanel.progressText = "";
				ProgressPanel.inProgress = false;
				System.Windows.Forms.MessageBox.Show("Chrome Driver Update Failed.");
				return;
			}
			// On success the .bak file stays next to the new driver until the next update deletes
			// it.
			ProgressPanel.apiLastAction = "Chrome Driver Update Successfully.";
			MsgStatusBar = "Chrome Driver Update Successfully.";
			ProgressPanel.progressText = "";
			await Task.Delay(20);
			ProgressPanel.inProgress = false;
			System.Windows.Forms.MessageBox.Show("Chrome Driver Update Successfully.");
		}

		#endregion User Defined Methods

		/// <summary>
		/// Copies the PasswordBox text into TPInfo.GSTPortalPassword, which the login code above
		/// types into the portal. A sender that is not a PasswordBox leaves p null, and the
		/// resulting NullReferenceException is only logged.
		/// </summary>
		public void SetPassword(object sender)
		{
			try
			{
				if (sender != null)
				{
					PasswordBox p = sender as PasswordBox;
					if (TPInfo != null)
						TPInfo.GSTPortalPassword = p.Password;
				}
			}
			catch (NullReferenceException nex)
			{
				Logger.Error(nex);
			}
			catch (Exception ex)
			{
				Logger.Error(ex);
			}
		}
	}
}
