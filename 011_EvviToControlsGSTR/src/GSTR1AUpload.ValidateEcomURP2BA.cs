/*
 * Validates the rows of DataSource.EcomUrpToBaDetail, skipping rows whose ctlUploadFlag is "U",
 * and records each failure on the row itself. For each row it clears the previous results and then
 * checks the receiver and original GSTINs, duplicate invoice numbers, both invoice dates against
 * FilingPeriod and RegistrationDate, both invoice-number formats, place of supply, invoice type,
 * values and repeated rates. A failure sets ctlUploadFlag to "V", sets that field's flag to 2,
 * appends to ErrorMessage and passes the same text to AddErrorToValidationErrorList. The duplicate
 * and consistency checks query the whole collection, so a row's result depends on other rows. If
 * any row fails, the tabs turn red and the grid sfEcomUrp2bainv is grouped by ctlUploadFlag.
 */
using Syncfusion.Data;
using Syncfusion.UI.Xaml.Grid;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Media;
using EvviTo;
using EvviTo.Controls;
using EvviTo.Core;

namespace EvviTo.Controls.GSTR
{
	public partial class GSTR1AUpload : ApiUCBase
	{
		public async Task ValidateEcomURP2BA()
		{
			try
			{
				// Awaiting before any work returns control to the caller once, so it can update
				// the UI before the loop starts.
				await Task.Delay(100);
				bool blnValid = true;

				// Null-safe row count. With no rows, validation is skipped: the tab stays black
				// and the grid stays ungrouped.
				int ds = DataSource?.EcomUrpToBaDetail?.Count ?? 0;

				int CurrentRecord = 0;

				// Reset the colour and grouping from an earlier run, so a previous failure does
				// not remain visible.
				tabEcomUrp2ba.Foreground = Brushes.Black;
				if (sfEcomUrp2bainv.GroupColumnDescriptions != null && sfEcomUrp2bainv.GroupColumnDescriptions.Count > 0)
					sfEcomUrp2bainv.GroupColumnDescriptions.Clear();

				if (ds > 0)
				{
					// The filter is lazy and tests only for "U". The loop sets the flag to "" or
					// "V", so rows keep their place in the enumeration while they are being
					// changed.
					var query12b = DataSource?.EcomUrpToBaDetail.Where(x => x.ctlUploadFlag != "U");
					foreach (var item in query12b)
					{
						// i holds the message of the check that is running. It is reused by every
						// check that follows.
						string i = "";
						CurrentRecord += 1;

						// A GSTIN flag of 1 survives between runs, so a GSTIN that already passed
						// is not checked again. Any other value, including 2 from a failed run, is
						// reset so the check runs again.
						if (item.RTINValidationFlag != 1)
							item.RTINValidationFlag = 0;
						if (item.OriginalRTINValidationFlag != 1)
							item.OriginalRTINValidationFlag = 0;

						// Every other flag, the message and the row flag are cleared on each run,
						// so a field corrected since the last run no longer shows as an error.
						item.ErrorMessage = "";
						item.ctlUploadFlag = "";
						item.CGSTAmtValidationFlag = 0;
						item.IGSTAmtValidationFlag = 0;
						item.InvCessAmtValidationFlag = 0;
						item.InvNoValidationFlag = 0;
						item.OriginalInvNoValidationFlag = 0;
						item.InvoiceDateValidationFlag = 0;
						item.OriginalInvoiceDateValidationFlag = 0;
						item.InvoiceTypeValidationFlag = 0;
						item.POSValidationFlag = 0;
						item.RateValidationFlag = 0;
						item.SGSTAmtValidationFlag = 0;
						item.SupplierInvoiceValValidationFlag = 0;
						item.SupplyTypeValidationFlag = 0;
						item.TaxableValueValidationFlag = 0;

						// Only when ViewMode contains "Save" is ActionFlag blanked; other modes
						// keep the row's ActionFlag.
						if (DataSource.ViewMode.Contains("Save"))
						{
							item.ActionFlag = "";
						}

						// An empty RTIN fails the same way as one that fails
						// validGstinWithCheckDigit. The value is trimmed before the check, so
						// surrounding spaces do not cause a failure.
						if (!string.IsNullOrEmpty(item.RTIN))
						{
							if (item.RTINValidationFlag != 1)
							{
								if (item.RTIN.ToString().Trim().validGstinWithCheckDigit())
								{
									item.RTINValidationFlag = 1;
								}
								else
								{
									item.ctlUploadFlag = "V";
									item.RTINValidationFlag = 2;
									i = "Invalid GSTIN. ";
								}
							}
						}
						else
						{
							item.ctlUploadFlag = "V";
							item.RTINValidationFlag = 2;
							i = "Invalid GSTIN. ";
						}

						// The row flag was cleared above, so "V" here means the GSTIN check failed.
						if (item.ctlUploadFlag == "V")
						{
							item.ErrorMessage += i;
							blnValid = false;
							// Every error entry uses the section name "EcomURP2BA" with the row's
							// RTIN, InvNo and POS, followed by the message. The last three
							// arguments are always empty strings and 0d.
							AddErrorToValidationErrorList("EcomURP2BA", item.RTIN, item.InvNo, item.POS, i, "", "", 0d);
						}

						i = "";
						if (!string.IsNullOrEmpty(item.OriginalRTIN))
						{
							if (item.OriginalRTINValidationFlag != 1)
							{
								if (item.OriginalRTIN.ToString().Trim().validGstinWithCheckDigit())
								{
									item.OriginalRTINValidationFlag = 1;
								}
								else
								{
									item.ctlUploadFlag = "V";
									item.OriginalRTINValidationFlag = 2;
									i = "Invalid Original Receiver GSTIN. ";
								}
							}
						}
						else
						{
							item.ctlUploadFlag = "V";
							item.OriginalRTINValidationFlag = 2;
							i = "Invalid Original Receiver GSTIN. ";
						}

						// i is cleared before the original GSTIN block, so a message is appended
						// here only when that block found an error.
						if (i != "")
						{
							item.ErrorMessage += i;
							blnValid = false;
							// The entry for an original GSTIN failure still carries the row's
							// RTIN, not OriginalRTIN.
							AddErrorToValidationErrorList("EcomURP2BA", item.RTIN, item.InvNo, item.POS, i, "", "", 0d);
						}

						//InvNo can't be duplicate
						ds = DataSource?.EcomUrpToBaDetail?.Where(x => !string.IsNullOrEmpty(x.RTIN) && x.RTIN == item.RTIN
							&& !string.IsNullOrEmpty(x.InvNo) && x.InvNo == item.InvNo && x.Rate == item.Rate
							&& x.SupplierInvoiceVal == item.SupplierInvoiceVal).Count() ?? 0;
						// The row itself is counted, so a count above 1 means another row has the
						// same RTIN, InvNo, Rate and SupplierInvoiceVal. The count covers every
						// row, including those flagged "U".
						if (ds > 1)
						{
							//InvNo can't be duplicate
							blnValid = false;
							item.ctlUploadFlag = "V";
							item.InvNoValidationFlag = 2;

							i = "Duplicate Invoice No. ";
							item.ErrorMessage += i;

							AddErrorToValidationErrorList("EcomURP2BA", item.RTIN, item.InvNo, item.POS, i, "", "", 0d);
						}
						else
						{
							// Counts the distinct (RTIN, InvNo) pairs that share this InvNo. If
							// two receivers both use invoice "A1", the count is 2, so the same
							// invoice number under another GSTIN is flagged. These three checks
							// are chained with else, so a row gets at most one duplicate message
							// from them.
							ds = DataSource?.EcomUrpToBaDetail?.Where(x => x.InvNo == item.InvNo)
								.Select(x => new { x.RTIN, x.InvNo }).Distinct().Count() ?? 0;
							if (ds > 1)
							{
								//InvNo can't be duplicate
								blnValid = false;
								item.ctlUploadFlag = "V";
								item.InvNoValidationFlag = 2;

								i = "Duplicate Invoice No. ";
								item.ErrorMessage += i;

								AddErrorToValidationErrorList("EcomURP2BA", item.RTIN, item.InvNo, item.POS, i, "", "", 0d);
							}
							else
							{
								// Runs only when the number is unique per RTIN. It adds POS to the
								// key, so the same RTIN and InvNo with POS "27" on one row and
								// "29" on another gives 2 and flags the POS mismatch.
								ds = DataSource?.EcomUrpToBaDetail?.Where(x => x.InvNo == item.InvNo)
								.Select(x => new { x.RTIN, x.InvNo, x.POS }).Distinct().Count() ?? 0;
								if (ds > 1)
								{
									//InvNo can't be duplicate
									blnValid = false;
									item.ctlUploadFlag = "V";
									item.InvNoValidationFlag = 2;

									i = "Duplicate Invoice No. POS / Place of supply must be same for same invoice number.";
									item.ErrorMessage += i;

									AddErrorToValidationErrorList("EcomURP2BA", item.RTIN, item.InvNo, item.POS, i, "", "", 0d);
								}
							}
						}

						//Invoice Date
						if (!item.InvoiceDate.HasValue)
						{
							blnValid = false;
							item.ctlUploadFlag = "V";
							item.InvoiceDateValidationFlag = 2;

							i = "Invoice Date Not Given. ";
							item.ErrorMessage += i;

							AddErrorToValidationErrorList("EcomURP2BA", item.RTIN, item.InvNo, item.POS, i, "", "", 0d);
						}
						else
						{
							// FilingPeriod is read as MMYYYY: characters 0-1 are the month and 2-5
							// the year. The upper bound is the last day of that month, built from
							// year, month and day, so "022024" gives 29/02/2024. An invoice dated
							// later in that month still passes, because only the day is compared.
							if (item.InvoiceDate > new DateTime(Convert.ToInt16(FilingPeriod.Substring(2, 4)), Convert.ToInt16(FilingPeriod.Substring(0, 2)), DateTime.DaysInMonth(Convert.ToInt16(FilingPeriod.Substring(2, 4)), Convert.ToInt16(FilingPeriod.Substring(0, 2)))))
							{
								blnValid = false;
								item.ctlUploadFlag = "V";
								item.InvoiceDateValidationFlag = 2;

								i = "Invoice Date should not greater than return period. ";
								item.ErrorMessage += i;

								AddErrorToValidationErrorList("EcomURP2BA", item.RTIN, item.InvNo, item.POS, i, "", "", 0d);
							}
							// The lower bound is the first day of the filing month minus 18
							// months. For "022024" that is 01/08/2022, so an invoice dated
							// 31/07/2022 fails and one dated 01/08/2022 passes.
							if (item.InvoiceDate < new DateTime(Convert.ToInt16(FilingPeriod.Substring(2, 4)), Convert.ToInt16(FilingPeriod.Substring(0, 2)), 1).AddMonths(-18))
							{
								blnValid = false;
								item.ctlUploadFlag = "V";
								item.InvoiceDateValidationFlag = 2;

								i = "Invoice Date should not be 18 months older. ";
								item.ErrorMessage += i;

								AddErrorToValidationErrorList("EcomURP2BA", item.RTIN, item.InvNo, item.POS, i, "", "", 0d);
							}
							// The registration-date check runs only when Shared.CheckDate accepts
							// RegistrationDate. Otherwise no lower limit from registration
							// applies.
							if (Shared.CheckDate(RegistrationDate))
							{
								if (item.InvoiceDate < DateTime.Parse(RegistrationDate))
								{
									blnValid = false;
									item.ctlUploadFlag = "V";
									item.InvoiceDateValidationFlag = 2;

									i = "Invoice date must be after Registration Date of Supplier GSTIN. ";
									item.ErrorMessage += i;

									AddErrorToValidationErrorList("EcomURP2BA", item.RTIN, item.InvNo, item.POS, i, "", "", 0d);
								}
							}
						}
						//for original
						if (!item.OriginalInvoiceDate.HasValue)
						{
							blnValid = false;
							item.ctlUploadFlag = "V";
							item.OriginalInvoiceDateValidationFlag = 2;

							i = "Original Invoice Date Not Given. ";
							item.ErrorMessage += i;

							AddErrorToValidationErrorList("EcomURP2BA", item.RTIN, item.InvNo, item.POS, i, "", "", 0d);
						}
						else
						{
							// Applies the same month-end upper bound as for InvoiceDate, described
							// above, to OriginalInvoiceDate.
							if (item.OriginalInvoiceDate > new DateTime(Convert.ToInt16(FilingPeriod.Substring(2, 4)), Convert.ToInt16(FilingPeriod.Substring(0, 2)), DateTime.DaysInMonth(Convert.ToInt16(FilingPeriod.Substring(2, 4)), Convert.ToInt16(FilingPeriod.Substring(0, 2)))))
							{
								blnValid = false;
								item.ctlUploadFlag = "V";
								item.OriginalInvoiceDateValidationFlag = 2;

								i = "Original Invoice Date should not greater than return period. ";
								item.ErrorMessage += i;

								AddErrorToValidationErrorList("EcomURP2BA", item.RTIN, item.InvNo, item.POS, i, "", "", 0d);
							}
							// Uses the same 18-month lower bound as above, so with "022024" an
							// original date before 01/08/2022 fails.
							if (item.OriginalInvoiceDate < new DateTime(Convert.ToInt16(FilingPeriod.Substring(2, 4)), Convert.ToInt16(FilingPeriod.Substring(0, 2)), 1).AddMonths(-18))
							{
								blnValid = false;
								item.ctlUploadFlag = "V";
								item.OriginalInvoiceDateValidationFlag = 2;

								i = "Original Invoice Date should not be 18 months older. ";
								item.ErrorMessage += i;

								AddErrorToValidationErrorList("EcomURP2BA", item.RTIN, item.InvNo, item.POS, i, "", "", 0d);
							}
							if (Shared.CheckDate(RegistrationDate))
							{
								if (item.OriginalInvoiceDate < DateTime.Parse(RegistrationDate))
								{
									blnValid = false;
									item.ctlUploadFlag = "V";
									item.OriginalInvoiceDateValidationFlag = 2;

									i = "Original Invoice date must be after Registration Date of Supplier GSTIN. ";
									item.ErrorMessage += i;

									AddErrorToValidationErrorList("EcomURP2BA", item.RTIN, item.InvNo, item.POS, i, "", "", 0d);
								}
							}
						}

						//InvNo
						if (string.IsNullOrEmpty(item.InvNo))
						{
							blnValid = false;
							item.ctlUploadFlag = "V";
							item.InvNoValidationFlag = 2;

							i = "Invoice No. Not Given. ";
							item.ErrorMessage += i;

							AddErrorToValidationErrorList("EcomURP2BA", item.RTIN, item.InvNo, item.POS, i, "", "", 0d);
						}
						else
						{
							// Besides the character pattern, length is capped at 16, so a
							// 17-character number fails even if every character matches. An empty
							// value is caught by the branch above and never reaches the pattern.
							if (!Shared.checkPattern(item.InvNo, "^[a-zA-Z0-9-/]+$") || item.InvNo.Length > 16)
							{
								blnValid = false;
								item.ctlUploadFlag = "V";
								item.InvNoValidationFlag = 2;

								i = "Invalid Invoice No. No Special character allowed except - and /. Don't give space. Max length 16. ";
								item.ErrorMessage += i;

								AddErrorToValidationErrorList("EcomURP2BA", item.RTIN, item.InvNo, item.POS, i, "", "", 0d);
							}
						}

						//Original InvNo
						if (string.IsNullOrEmpty(item.OriginalInvNo))
						{
							blnValid = false;
							item.ctlUploadFlag = "V";
							item.OriginalInvNoValidationFlag = 2;

							i = "Original Invoice No. Not Given. ";
							item.ErrorMessage += i;

							AddErrorToValidationErrorList("EcomURP2BA", item.RTIN, item.InvNo, item.POS, i, "", "", 0d);
						}
						else
						{
							if (!Shared.checkPattern(item.OriginalInvNo, "^[a-zA-Z0-9-/]+$") || item.OriginalInvNo.Length > 16)
							{
								blnValid = false;
								item.ctlUploadFlag = "V";
								item.OriginalInvNoValidationFlag = 2;

								i = "Invalid Original Invoice No. No Special character allowed except - and /. Don't give space. Max length 16. ";
								item.ErrorMessage += i;

								AddErrorToValidationErrorList("EcomURP2BA", item.RTIN, item.InvNo, item.POS, i, "", "", 0d);
							}
						}

						//POS
						if (string.IsNullOrEmpty(item.POS))
						{
							blnValid = false;
							item.ctlUploadFlag = "V";
							item.POSValidationFlag = 2;

							i = "POS Not Given. ";
							item.ErrorMessage += i;

							AddErrorToValidationErrorList("EcomURP2BA", item.RTIN, item.InvNo, item.POS, i, "", "", 0d);
						}
						else
						{
							// POS must equal the Code of some entry in SharedLists.StateCodeList
							// exactly as stored, so a value with extra spaces fails.
							if ((from x in SharedLists.StateCodeList where x.Code == item.POS select x).Count() == 0)
							{
								blnValid = false;
								item.ctlUploadFlag = "V";
								item.POSValidationFlag = 2;

								i = "POS Not Given or Invalid. ";
								item.ErrorMessage += i;

								AddErrorToValidationErrorList("EcomURP2BA", item.RTIN, item.InvNo, item.POS, i, "", "", 0d);
							}
						}

						//Invoice Type
						if (string.IsNullOrEmpty(item.InvoiceType))
						{
							blnValid = false;
							item.ctlUploadFlag = "V";
							item.InvoiceTypeValidationFlag = 2;

							i = "Invoice Type Not given. ";
							item.ErrorMessage += i;

							AddErrorToValidationErrorList("EcomURP2BA", item.RTIN, item.InvNo, item.POS, i, "", "", 0d);
						}

						//SupplierInvoiceVal can't be different for same invoice no
						ds = DataSource?.EcomUrpToBaDetail?.Where(x => x.RTIN == item.RTIN && x.InvNo == item.InvNo).Select(x => x.SupplierInvoiceVal).Distinct().Count() ?? 0;
						if (ds > 1)
						{
							blnValid = false;
							item.ctlUploadFlag = "V";
							item.SupplierInvoiceValValidationFlag = 2;

							i = "Invoice Value should not be different for same Invoice No. ";
							item.ErrorMessage += i;

							AddErrorToValidationErrorList("EcomURP2BA", item.RTIN, item.InvNo, item.POS, i, "", "", 0d);
						}

						//Supplier Invoice Value
						if (item?.SupplierInvoiceVal < 0)
						{
							blnValid = false;
							item.ctlUploadFlag = "V";
							item.SupplierInvoiceValValidationFlag = 2;

							i = "Invalid Invoice Value. Invoice Value must be greater than 0. ";
							item.ErrorMessage += i;

							AddErrorToValidationErrorList("EcomURP2BA", item.RTIN, item.InvNo, item.POS, i, "", "", 0d);
						}

						//Taxable Value
						if (item?.TaxableValue < 0)
						{
							blnValid = false;
							item.ctlUploadFlag = "V";
							item.TaxableValueValidationFlag = 2;

							i = "Invalid Taxable Value. It must be greater than 0. ";
							item.ErrorMessage += i;

							AddErrorToValidationErrorList("EcomURP2BA", item.RTIN, item.InvNo, item.POS, i, "", "", 0d);
						}

						//Taxable value can't be > SupplierInvoiceValue
						if ((item?.TaxableValue ?? 0) > (item?.SupplierInvoiceVal ?? 0))
						{
							blnValid = false;
							item.ctlUploadFlag = "V";
							item.TaxableValueValidationFlag = 2;

							i = "Taxable Value can not be greater than Invoice Value. ";
							item.ErrorMessage += i;

							AddErrorToValidationErrorList("EcomURP2BA", item.RTIN, item.InvNo, item.POS, i, "", "", 0d);
						}

						//Rate can't be duplicate with same InvoiceNo and RTIN
						ds = DataSource?.EcomUrpToBaDetail?.Where(x => x.RTIN == item.RTIN && x.InvNo == item.InvNo && x.Rate == item.Rate).Count() ?? 0;
						if (ds > 1)
						{
							blnValid = false;
							item.ctlUploadFlag = "V";
							item.RateValidationFlag = 2;

							i = "Do the Rate wise consolidate entry for same Invoice No. ";
							item.ErrorMessage += i;

							AddErrorToValidationErrorList("EcomURP2BA", item.RTIN, item.InvNo, item.POS, i, "", "", 0d);
						}

						// Every 100 rows the progress text is updated. The short await lets the UI
						// show it before the loop continues.
						if (CurrentRecord % 100 == 0)
						{
							ProgressPanel.progressText = "Validating EcomURP2BA... " + CurrentRecord.ToString() + " Done.";
							await Task.Delay(50);
						}
					}

					// blnValid stays false if any row failed. Grouping by ctlUploadFlag places
					// failed rows in their own group; groups start collapsed and only the last
					// entry in View.Groups is expanded.
					if (!blnValid)
					{
						tabEcomUrp2ba.Foreground = Brushes.Red;
						TabEcomOrEcomA.Foreground = Brushes.Red;
						TabEcomA.Foreground = Brushes.Red;
						this.sfEcomUrp2bainv.ShowGroupDropArea = true;
						this.sfEcomUrp2bainv.AutoExpandGroups = false;
						this.sfEcomUrp2bainv.GroupColumnDescriptions.Clear();
						this.sfEcomUrp2bainv.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
						Group by = null;
						by = this.sfEcomUrp2bainv.View.Groups[this.sfEcomUrp2bainv.View.Groups.Count - 1] as Group;
						this.sfEcomUrp2bainv.ExpandGroup(by);
					}
					else
					{
						// Only this grid's tab is set back to black here; TabEcomOrEcomA and
						// TabEcomA keep their current colour.
						tabEcomUrp2ba.Foreground = Brushes.Black;
						this.sfEcomUrp2bainv.GroupColumnDescriptions.Clear();
					}
				}
			}
			catch (Exception ex)
			{
				// Any exception, such as a short FilingPeriod or an unparsable RegistrationDate,
				// is logged and not rethrown. Rows processed before the failure keep their updated
				// flags and messages.
				Logger.DBError(ex, this.ProgressPanel);
			}
		}

	}
}
