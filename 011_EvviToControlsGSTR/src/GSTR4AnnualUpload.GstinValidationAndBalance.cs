/*
 * Checks the counterparty GSTINs on the B2BOR and B2BR invoice grids through a taxpayer search,
 * and fetches the ITC and cash balance into ItcCashBalDetails. For each GSTIN lookup that
 * succeeds, the row's trade name is filled and the GSTIN master list in the local database is
 * inserted or updated. For each lookup that fails, the row is flagged and logged, and its grid is
 * grouped so the failures show. Both handlers set InProgress on entry, clear it on exit, and hand
 * exceptions to Logger.DBError.
 */
using Syncfusion.Data;
using Syncfusion.UI.Xaml.Grid;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Media;
using EvviTo.API;
using EvviTo.Controls.Common;
using EvviTo.Core;
using static EvviTo.Core.SharedModel;

namespace EvviTo.Controls.GSTR
{
	/// <summary>
	/// GSTR4AnnualUpload
	/// </summary>
	public partial class GSTR4AnnualUpload : ApiUCBase
	{
		/// <summary>
		/// Runs only when the return status contains neither "Return Filed" nor "Submitted" and the
		/// user answers Yes. It then validates B2BOR and then B2BR, switching to each section's tab
		/// before its lookups.
		/// </summary>
		private async Task ValidateGSTIN()
		{
			InProgress = true;
			base.ProgressPanel.progressText = "Validating GSTIN...";
			try
			{
				// The status is matched by substring, so any status containing either phrase
				// blocks the run. A null status passes this check.
				if ((ReturnStatus?.Contains("Return Filed") ?? false) || (ReturnStatus?.Contains("Submitted") ?? false))
				{
					MessageBox.Show("This Action not allowed as Return Status is " + ReturnStatus);
					InProgress = false;
					return;
				}
				if (MessageBox.Show("Validate GSTIN function will try to validate GSTIN from SearchTaxPayer cache in your local database. If not found in local DB cache, API call to Search TaxPayer GSTN Public API will be billed at 0.25 API credits for every GSTIN. Proceed with online validation using API?", "GSTIN Validation with API", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No)
				{
					InProgress = false;
					return;
				}
				// One search object serves both sections. SearchGSTIN is reassigned before each
				// awaited call, so lookups run one at a time, in row order.
				SearchTaxpayer TPSearch = new SearchTaxpayer();
				TPSearch.DatabaseContext = SearchTaxPayerDBContext;
				TPSearch.GstSession = base.GstSession;
				TxnRespWithObj<SearchTaxPayer> output = new TxnRespWithObj<SearchTaxPayer>();
				// Shared by both loops and read only after a failed lookup has just assigned it.
				string ErrorDescription = "";
				base.ProgressPanel.progressText = "Validating B2BOR GSTIN...";
				// Awaiting the 200 ms delay returns control to the UI dispatcher, so the tab
				// switch and progress text can show before the lookups start.
				selectedTabIndex = 4;
				await Task.Delay(200);
				bool blnValid = true;
				// This is 0 when DataSource or its B2BOR list is null, and then the section only
				// resets the tab colour.
				int num = DataSource?.B2BOR?.Count ?? 0;
				TabB2BOR.Foreground = Brushes.Black;
				if (num > 0)
				{
					// Grouping left from an earlier run is dropped, so the grid stays ungrouped
					// unless a row fails below.
					if (sfB2bor.GroupColumnDescriptions != null && sfB2bor.GroupColumnDescriptions.Count > 0)
					{
						sfB2bor.GroupColumnDescriptions.Clear();
					}
					// Rows flagged "U" are skipped entirely and keep their existing message and
					// flag.
					foreach (GSTR4Annual.B2borInvoices itemB2bOR in from x in DataSource?.B2BOR
						where x.ctlUploadFlag != "U"
						select x)
					{
						// Clearing first stops messages from piling up across runs, because
						// failures are appended below, and an earlier run's "V" is cleared so a
						// now valid row is not flagged again.
						itemB2bOR.ErrorMessage = "";
						if (itemB2bOR.ctlUploadFlag == "V") itemB2bOR.ctlUploadFlag = "";
						TPSearch.SearchGSTIN = itemB2bOR.Ctin;
						output = await TPSearch.SearchTaxPayer();
						if (output.IsSuccess)
						{
							// The trade name is preferred. For example, an empty TradeName with
							// BusinessLegalName "ABC Ltd" gives "ABC Ltd".
							if (!string.IsNullOrEmpty(output?.RespObj?.TradeName ?? ""))
							{
								itemB2bOR.TradeName = output?.RespObj?.TradeName ?? "";
							}
							else
							{
								itemB2bOR.TradeName = output?.RespObj?.BusinessLegalName ?? "";
							}
							// The master list is matched on taxpayer ID and on GSTIN, with both
							// sides upper-cased and trimmed, so " 27abc " matches "27ABC".
							GSTINMasterList gstinFound = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault((GSTINMasterList x) => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == itemB2bOR.Ctin.ToUpper().Trim());
							if (gstinFound == null)
							{
								GSTINMasterList TPEntry = new GSTINMasterList();
								TPEntry.TPClientId = TaxPayerID;
								// The GSTIN is stored trimmed and upper-cased, the same form the
								// lookup above compares in.
								TPEntry.GSTIN = itemB2bOR.Ctin.Trim().ToUpper();
								TPEntry.IsVerified = "Y";
								TPEntry.Category = "Customer";
								TPEntry.LegalName = output?.RespObj?.BusinessLegalName ?? "";
								if (!string.IsNullOrEmpty(output?.RespObj?.TradeName ?? ""))
								{
									TPEntry.TraderName = output?.RespObj?.TradeName ?? "";
								}
								else
								{
									TPEntry.TraderName = output?.RespObj?.BusinessLegalName ?? "";
								}
								SearchTaxPayerDBContext.dbGSTINMasterList.Add(TPEntry);
								// Saving once per row writes each success immediately, so an
								// exception later in the loop leaves earlier rows saved.
								SearchTaxPayerDBContext.SaveChanges();
							}
							else
							{
								gstinFound.IsVerified = "Y";
								gstinFound.LegalName = output?.RespObj?.BusinessLegalName ?? "";
								if (!string.IsNullOrEmpty(output?.RespObj?.TradeName ?? ""))
								{
									gstinFound.TraderName = output?.RespObj?.TradeName ?? "";
								}
								else
								{
									gstinFound.TraderName = output?.RespObj?.BusinessLegalName ?? "";
								}
								// Marking the entity Modified makes SaveChanges write it as an
								// update.
								SearchTaxPayerDBContext.Entry(gstinFound).State = System.Data.Entity.EntityState.Modified;
								SearchTaxPayerDBContext.SaveChanges();
							}
						}
						else
						{
							// On failure the row gets CtinValidationFlag 2 and upload flag "V",
							// and the outcome text is kept for its message. A successful lookup
							// leaves CtinValidationFlag unchanged.
							itemB2bOR.CtinValidationFlag = 2;
							itemB2bOR.ctlUploadFlag = "V";
							ErrorDescription = output.TxnOutcome;
						}
						// The flag was cleared above, so only a row whose lookup failed in this
						// run is "V" here, and ErrorDescription holds that lookup's outcome.
						if (itemB2bOR.ctlUploadFlag == "V")
						{
							itemB2bOR.ErrorMessage += ErrorDescription;
							blnValid = false;
							AddErrorToValidationErrorList("B2BOR", itemB2bOR.Ctin, itemB2bOR.PlaceOfSupply, ErrorDescription);
						}
					}
					// On any failure the grid is grouped by upload flag, which puts the "V" rows
					// into one group. With AutoExpandGroups off, only the last group in the view
					// is expanded.
					if (!blnValid)
					{
						TabB2BOR.Foreground = Brushes.Red;
						sfB2bor.ShowGroupDropArea = true;
						sfB2bor.AutoExpandGroups = false;
						sfB2bor.GroupColumnDescriptions.Clear();
						sfB2bor.GroupColumnDescriptions.Add(new GroupColumnDescription
						{
							ColumnName = "ctlUploadFlag"
						});
						Group lastGroup = sfB2bor.View.Groups[sfB2bor.View.Groups.Count - 1] as Group;
						sfB2bor.ExpandGroup(lastGroup);
					}
					else
					{
						TabB2BOR.Foreground = Brushes.Black;
						sfB2bor.GroupColumnDescriptions.Clear();
					}
				}
				// B2BR repeats the B2BOR steps on tab 5 and grid sfB2br, and its errors are logged
				// under "B2BR".
				base.ProgressPanel.progressText = "Validating B2BR GSTIN...";
				selectedTabIndex = 5;
				await Task.Delay(200);
				blnValid = true;
				num = DataSource?.B2BR?.Count ?? 0;
				TabB2BR.Foreground = Brushes.Black;
				if (num > 0)
				{
					if (sfB2br.GroupColumnDescriptions != null && sfB2br.GroupColumnDescriptions.Count > 0)
					{
						sfB2br.GroupColumnDescriptions.Clear();
					}
					foreach (GSTR4Annual.B2brInvoices itemB2BR in from x in DataSource?.B2BR
						where x.ctlUploadFlag != "U"
						select x)
					{
						// The same reset as in B2BOR, so a row fixed since the last run is not
						// flagged again.
						itemB2BR.ErrorMessage = "";
						if (itemB2BR.ctlUploadFlag == "V") itemB2BR.ctlUploadFlag = "";
						TPSearch.SearchGSTIN = itemB2BR.Ctin;
						output = await TPSearch.SearchTaxPayer();
						if (output.IsSuccess)
						{
							if (!string.IsNullOrEmpty(output?.RespObj?.TradeName ?? ""))
							{
								itemB2BR.TradeName = output?.RespObj?.TradeName ?? "";
							}
							else
							{
								itemB2BR.TradeName = output?.RespObj?.BusinessLegalName ?? "";
							}
							// The same case- and space-insensitive match on taxpayer ID and GSTIN
							// as in B2BOR.
							GSTINMasterList gstinFound2 = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault((GSTINMasterList x) => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == itemB2BR.Ctin.ToUpper().Trim());
							if (gstinFound2 == null)
							{
								GSTINMasterList TPEntry2 = new GSTINMasterList();
								TPEntry2.TPClientId = TaxPayerID;
								TPEntry2.GSTIN = itemB2BR.Ctin.Trim().ToUpper();
								TPEntry2.IsVerified = "Y";
								TPEntry2.Category = "Customer";
								TPEntry2.LegalName = output?.RespObj?.BusinessLegalName ?? "";
								if (!string.IsNullOrEmpty(output?.RespObj?.TradeName ?? ""))
								{
									TPEntry2.TraderName = output?.RespObj?.TradeName ?? "";
								}
								else
								{
									TPEntry2.TraderName = output?.RespObj?.BusinessLegalName ?? "";
								}
								SearchTaxPayerDBContext.dbGSTINMasterList.Add(TPEntry2);
								SearchTaxPayerDBContext.SaveChanges();
							}
							else
							{
								gstinFound2.IsVerified = "Y";
								gstinFound2.LegalName = output?.RespObj?.BusinessLegalName ?? "";
								if (!string.IsNullOrEmpty(output?.RespObj?.TradeName ?? ""))
								{
									gstinFound2.TraderName = output?.RespObj?.TradeName ?? "";
								}
								else
								{
									gstinFound2.TraderName = output?.RespObj?.BusinessLegalName ?? "";
								}
								SearchTaxPayerDBContext.Entry(gstinFound2).State = System.Data.Entity.EntityState.Modified;
								SearchTaxPayerDBContext.SaveChanges();
							}
						}
						else
						{
							itemB2BR.CtinValidationFlag = 2;
							itemB2BR.ctlUploadFlag = "V";
							ErrorDescription = output.TxnOutcome;
						}
						// Only rows whose lookup failed in this run reach this branch.
						if (itemB2BR.ctlUploadFlag == "V")
						{
							itemB2BR.ErrorMessage += ErrorDescription;
							blnValid = false;
							AddErrorToValidationErrorList("B2BR", itemB2BR.Ctin, itemB2BR.PlaceOfSupply, ErrorDescription);
						}
					}
					if (!blnValid)
					{
						TabB2BR.Foreground = Brushes.Red;
						sfB2br.ShowGroupDropArea = true;
						sfB2br.AutoExpandGroups = false;
						sfB2br.GroupColumnDescriptions.Clear();
						sfB2br.GroupColumnDescriptions.Add(new GroupColumnDescription
						{
							ColumnName = "ctlUploadFlag"
						});
						Group lastGroup2 = sfB2br.View.Groups[sfB2br.View.Groups.Count - 1] as Group;
						sfB2br.ExpandGroup(lastGroup2);
					}
					else
					{
						TabB2BR.Foreground = Brushes.Black;
						sfB2br.GroupColumnDescriptions.Clear();
					}
				}
				// The final tab switch happens only when both sections finish; an exception skips
				// it, since the catch only logs.
				selectedTabIndex = 13;
			}
			catch (Exception ex)
			{
				// An exception from any lookup or save ends the whole run, and the rows after it
				// stay unchecked.
				Logger.DBError(ex, base.ProgressPanel);
			}
			// This covers the normal and caught paths. The early returns above clear InProgress
			// themselves.
			InProgress = false;
		}

		/// <summary>
		/// As an async void event handler, it must catch its own exceptions, which it passes to
		/// Logger.DBError.
		/// </summary>
		private async void btnGetBalance_Click(object sender, RoutedEventArgs e)
		{
			// A licensed user whose license flag is off gets the renewal message. Any other user
			// without the flag gets the next message. Neither path touches InProgress.
			if ((base.GstSession?.AlreadyLicenseUser ?? false) && !LicenseVersion)
			{
				MessageBox.Show(string.Format("Your Renewal is due for F.Y.{0}. Contact Sample Vendor Services - 0100-5550100", FY));
				return;
			}
			if (!LicenseVersion)
			{
				MessageBox.Show("Facility available only in License Version of Software.");
				return;
			}
			try
			{
				// The last action is cleared first, then set to the call's outcome whether it
				// succeeds or fails.
				base.ProgressPanel.apiLastAction = "";
				InProgress = true;
				TxnRespWithObj<GSTR4Annual.ItcCashBalanceDetails> output = await GetItcCashBalanceDataAsync(base.GstSession, FilingPeriod);
				base.ProgressPanel.apiLastAction = output.TxnOutcome;
				if (output.IsSuccess)
				{
					// The event fires before the copy below, so its handlers see the response
					// while ItcCashBalDetails still holds the old values.
					this.GetITCCashBalanceCompleted?.Invoke(this, output);
					base.ProgressPanel.apiLastAction = output.TxnOutcome;
					// Each value is copied onto the existing ItcCashBalDetails object rather than
					// replacing it. On failure or a null RespObj, the previous values stay.
					if (output.RespObj != null)
					{
						ItcCashBalDetails.BalanceAsOnDate = output.RespObj.BalanceAsOnDate;
						ItcCashBalDetails.Cash_CessFee = output.RespObj.Cash_CessFee;
						ItcCashBalDetails.Cash_CessInterest = output.RespObj.Cash_CessInterest;
						ItcCashBalDetails.Cash_CessOther = output.RespObj.Cash_CessOther;
						ItcCashBalDetails.Cash_CessPenality = output.RespObj.Cash_CessPenality;
						ItcCashBalDetails.Cash_CessTax = output.RespObj.Cash_CessTax;
						ItcCashBalDetails.Cash_CessTotalBalance = output.RespObj.Cash_CessTotalBalance;
						ItcCashBalDetails.Cash_CgstFee = output.RespObj.Cash_CgstFee;
						ItcCashBalDetails.Cash_CgstInterest = output.RespObj.Cash_CgstInterest;
						ItcCashBalDetails.Cash_CgstOther = output.RespObj.Cash_CgstOther;
						ItcCashBalDetails.Cash_CgstPenality = output.RespObj.Cash_CgstPenality;
						ItcCashBalDetails.Cash_CgstTax = output.RespObj.Cash_CgstTax;
						ItcCashBalDetails.Cash_CgstTotalBalance = output.RespObj.Cash_CgstTotalBalance;
						ItcCashBalDetails.Cash_IgstFee = output.RespObj.Cash_IgstFee;
						ItcCashBalDetails.Cash_IgstInterest = output.RespObj.Cash_IgstInterest;
						ItcCashBalDetails.Cash_IgstOther = output.RespObj.Cash_IgstOther;
						ItcCashBalDetails.Cash_IgstPenality = output.RespObj.Cash_IgstPenality;
						ItcCashBalDetails.Cash_IgstTax = output.RespObj.Cash_IgstTax;
						ItcCashBalDetails.Cash_IgstTotalBalance = output.RespObj.Cash_IgstTotalBalance;
						ItcCashBalDetails.Cash_SgstFee = output.RespObj.Cash_SgstFee;
						ItcCashBalDetails.Cash_SgstInterest = output.RespObj.Cash_SgstInterest;
						ItcCashBalDetails.Cash_SgstOther = output.RespObj.Cash_SgstOther;
						ItcCashBalDetails.Cash_SgstPenality = output.RespObj.Cash_SgstPenality;
						ItcCashBalDetails.Cash_SgstTax = output.RespObj.Cash_SgstTax;
						ItcCashBalDetails.Cash_SgstTotalBalance = output.RespObj.Cash_SgstTotalBalance;
						ItcCashBalDetails.GSTIN = output.RespObj.GSTIN;
						ItcCashBalDetails.Gstr4AnnualId = output.RespObj.Gstr4AnnualId;
					}
				}
			}
			catch (Exception ex)
			{
				Logger.DBError(ex, base.ProgressPanel);
			}
			// Reached after both success and a caught exception. The license checks return before
			// InProgress is set.
			InProgress = false;
		}
	}
}
