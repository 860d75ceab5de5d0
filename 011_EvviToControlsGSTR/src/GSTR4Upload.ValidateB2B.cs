/*
 * Validates the B2B invoice rows of the GSTR-4 upload grid against the filer's GSTIN and filing
 * period before upload. Each row not marked "U" has its field flags and error text cleared, then
 * goes through a fixed series of checks. Each failing check marks the row "V", sets the matching
 * field flag to 2, appends a message to the row's ErrorMessage and records it with
 * AddErrorToValidationErrorList. After the loop the B2B tab and the sfb2binv grid are restyled:
 * red with rows grouped by ctlUploadFlag if any check failed, black with grouping removed
 * otherwise.
 */
#region Using
using System;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.XlsIO;
using Syncfusion.Windows.Tools.Controls;
using System.Threading.Tasks;
using EvviTo.Controls.Common;
using EvviTo.Core;
#endregion Using
namespace EvviTo.Controls.GSTR
{
	/// <summary>
	/// Interaction logic for GSTR4Upload.xaml
	/// </summary>
	public partial class GSTR4Upload : ApiUCBase
	{
		#region B2B
		/// <summary>
		/// Control returns to the caller at the first await, so the checks run after a 100 ms
		/// pause; being async void, callers cannot await completion or observe exceptions, which is
		/// why everything sits inside one catch.
		/// </summary>
		public async void ValidateB2B()
		{
			// An exception stops the pass partway: rows already visited keep their new flags,
			// later rows keep their old ones, and the tab and grid styling below is skipped.
			try
			{
				await Task.Delay(100);
				// Stays true only if no visited row fails any check; it alone decides the styling
				// after the loop.
				bool valFlag = true;
				// A null or empty list skips everything, including the styling, so the tab keeps
				// whatever colour it had.
				if (DataSource?.B2BInvs?.Count > 0)
				{
					// Rows marked "V" by an earlier pass are revalidated. The duplicate checks
					// below query the whole list, so skipped "U" rows still count as matches.
					foreach (var item in DataSource.B2BInvs.Where(x => x.ctlUploadFlag != "U"))
					{
						// Holds only the text of the latest failing check; each check appends it
						// to item.ErrorMessage, so a row's message lists every failure in check
						// order.
						var errorMessage = "";
						item.ActionFlagValidationFlag = "";
						item.CTINValidationFlag = 0;
						item.InvoiceNumValidationFlag = 0;
						item.InvoiceDateValidationFlag = 0;
						item.InvoiceTypeValidationFlag = 0;
						item.POSValidationFlag = 0;
						item.ReverseChargeValidationFlag = 0;
						item.TaxableValueValidationFlag = 0;
						item.IGSTAmtValidationFlag = 0;
						item.CGSTAmtValidationFlag = 0;
						item.SGSTAmtValidationFlag = 0;
						item.InvCessAmtValidationFlag = 0;
						item.RateValidationFlag = 0;
						item.ErrorMessage = errorMessage;
						// Clearing the flag here means a "V" seen later reflects only this pass.
						item.ctlUploadFlag = "";

						if (DataSource.ViewMode.Contains("Save"))
						{
							item.ActionFlag = "";
						}

						if (!string.IsNullOrEmpty(item.CTIN))
						{
							// The checksum test below still runs. If the CTIN also passes it,
							// CTINValidationFlag ends as 1 while the row stays "V" with the
							// same-GSTIN message. If it fails, the message becomes "Invalid
							// GSTIN.".
							if (item.CTIN == GSTIN)
							{
								item.CTINValidationFlag = 2;
								item.ctlUploadFlag = "V";
								errorMessage = "GSTIN of Supplier can not be same as Receiver GSTIN. ";
							}
							if (GSTINValidator.validGstinWithCheckDigit(item.CTIN.ToString().Trim()))
							{
								item.CTINValidationFlag = 1;
							}
							else
							{
								item.ctlUploadFlag = "V";
								item.CTINValidationFlag = 2;
								errorMessage = "Invalid GSTIN. ";
							}
						}
						else
						{
							item.ctlUploadFlag = "V";
							item.CTINValidationFlag = 2;
							errorMessage = "Invalid GSTIN. ";
						}

						// Because the flag was cleared above, "V" here can only come from the
						// GSTIN checks, which share this one append and log entry.
						if (item.ctlUploadFlag == "V")
						{
							item.ErrorMessage = item.ErrorMessage + errorMessage;

							valFlag = false;
							AddErrorToValidationErrorList("B2B", item.CTIN, item.InvoiceNum, item.POS, errorMessage);
						}

						//duplicate InvoiceNumber
						if (DataSource?.B2BInvs?.Where(x => x.CTIN == item.CTIN && x.InvoiceNum == item.InvoiceNum && x.Rate == item.Rate && x.InvoiceValue == item.InvoiceValue).Count() > 1)
						{
							// The row matches itself, so a count above 1 means another row has the
							// same CTIN, invoice number, rate and invoice value; every such row is
							// flagged, not just the later ones.
							valFlag = false;
							item.ctlUploadFlag = "V";
							item.InvoiceNumValidationFlag = 2;
							errorMessage = "Duplicate Invoice No. ";
							item.ErrorMessage = item.ErrorMessage + errorMessage;
							AddErrorToValidationErrorList("B2B", item.CTIN, item.InvoiceNum, item.POS, errorMessage);
						}

						//Invoice Date
						if (item.InvoiceDate == null)
						{
							valFlag = false;
							item.ctlUploadFlag = "V";
							item.InvoiceDateValidationFlag = 2;
							errorMessage = "Invoice Date Not Given. ";
							item.ErrorMessage = item.ErrorMessage + errorMessage;
							AddErrorToValidationErrorList("B2B", item.CTIN, item.InvoiceNum, item.POS, errorMessage);
						}
						else
						{
							var m1 = "";
							// FilingPeriod is read as a two-character period code followed by a
							// four-digit year; for "142018", m is "14" and y1 is "2018", giving
							// months 07 to 09.
							var y1 = FilingPeriod.Substring(2, 4);
							var m2 = "";
							var m = FilingPeriod.Substring(0, 2);
							// Any other code leaves m1 and m2 empty, so the Convert
							// calls below throw. The catch then logs the error and skips the rest
							// of the rows.
							switch (m)
							{
								case "13":
									m1 = "04";
									m2 = "06";
									break;
								case "14":
									m1 = "07";
									m2 = "09";
									break;
								case "15":
									m1 = "10";
									m2 = "12";
									break;
								case "16":
									m1 = "01";
									m2 = "03";
									break;
							}

							// Upper bound is the last day of month m2 in year y1; for "142018"
							// that is 30 Sep 2018, so an invoice dated 1 Oct 2018 fails.
							if (item.InvoiceDate > new DateTime(Convert.ToInt16(y1), Convert.ToInt16(m2), System.DateTime.DaysInMonth(Convert.ToInt16(y1), Convert.ToInt16(m2))))
							{
								valFlag = false;
								item.ctlUploadFlag = "V";
								item.InvoiceDateValidationFlag = 2;
								errorMessage = "Invoice Date should not greater than return period. ";
								item.ErrorMessage = item.ErrorMessage + errorMessage;
								AddErrorToValidationErrorList("B2B", item.CTIN, item.InvoiceNum, item.POS, errorMessage);
							}
							//--Invoice Date should not be 18 month older
							if (item.InvoiceDate < new DateTime(Convert.ToInt16(y1), Convert.ToInt16(m1), 1).AddMonths(-18))
							{
								// Lower bound is the first day of month m1 moved back 18 months;
								// for "142018", 1 Jul 2018 becomes 1 Jan 2017, and any earlier
								// date fails.
								valFlag = false;
								item.ctlUploadFlag = "V";
								item.InvoiceDateValidationFlag = 2;
								errorMessage = "Invoice Date should not be 18 months older. ";
								item.ErrorMessage = item.ErrorMessage + errorMessage;
								AddErrorToValidationErrorList("B2B", item.CTIN, item.InvoiceNum, item.POS, errorMessage);
							}
						}

						//Invoice Number
						if (string.IsNullOrEmpty(item.InvoiceNum))
						{
							valFlag = false;
							item.ctlUploadFlag = "V";
							item.InvoiceNumValidationFlag = 2;
							errorMessage = "Invoice No. Not Given. ";
							item.ErrorMessage = item.ErrorMessage + errorMessage;
							AddErrorToValidationErrorList("B2B", item.CTIN, item.InvoiceNum, item.POS, errorMessage);
						}
						else if (!Shared.checkPattern(item.InvoiceNum, "^[a-zA-Z0-9-/]+$") || item.InvoiceNum.Length > 16)
						{
							// The length limit is tested separately from the pattern, so a value
							// of more than 16 characters fails even when it matches the pattern.
							valFlag = false;
							item.ctlUploadFlag = "V";
							item.InvoiceNumValidationFlag = 2;
							errorMessage = "Invalid Invoice No. No Special character allowed except - and /. Don't give space. Max length 16. ";
							item.ErrorMessage = item.ErrorMessage + errorMessage;
							AddErrorToValidationErrorList("B2B", item.CTIN, item.InvoiceNum, item.POS, errorMessage);
						}

						//Reverse Charge Flag
						if (string.IsNullOrEmpty(item.ReverseCharge))
						{
							// Only presence is checked here; the content of ReverseCharge is not
							// examined.
							valFlag = false;
							item.ctlUploadFlag = "V";
							item.ReverseChargeValidationFlag = 2;
							errorMessage = "Reverse Charge applicable Yes/No not selected. ";
							item.ErrorMessage = item.ErrorMessage + errorMessage;
							AddErrorToValidationErrorList("B2B", item.CTIN, item.InvoiceNum, item.POS, errorMessage);
						}

						//Invoice Type
						if (string.IsNullOrEmpty(item.InvoiceType))
						{
							// As with reverse charge, any non-empty InvoiceType passes.
							valFlag = false;
							item.ctlUploadFlag = "V";
							item.InvoiceTypeValidationFlag = 2;
							errorMessage = "Invoice Type Not given. ";
							item.ErrorMessage = item.ErrorMessage + errorMessage;
							AddErrorToValidationErrorList("B2B", item.CTIN, item.InvoiceNum, item.POS, errorMessage);
						}

						//InvoiceValue
						if (item.InvoiceValue == item.TaxableValue)
						{
							// Equal values are accepted only when Rate is null or 0; taxable 1000,
							// invoice 1000 and rate 18 is flagged.
							if (item?.Rate > 0)
							{
								valFlag = false;
								item.ctlUploadFlag = "V";
								item.InvoiceValueValidationFlag = 2;
								errorMessage = "Invoice Value and Taxable value can not be same as Rate > 0. ";
								item.ErrorMessage = item.ErrorMessage + errorMessage;
								AddErrorToValidationErrorList("B2B", item.CTIN, item.InvoiceNum, item.POS, errorMessage);
							}
						}

						//duplicate InvoiceNumber with different Invoice Value
						if (DataSource?.B2BInvs?.Where(x => x.CTIN == item.CTIN && x.InvoiceNum == item.InvoiceNum).Select(x => x.InvoiceValue).Distinct().Count() > 1)
						{
							// Every row sharing a CTIN and invoice number must carry one invoice
							// value; rows (X, INV1, 1180) and (X, INV1, 1200) are both flagged.
							valFlag = false;
							item.ctlUploadFlag = "V";
							item.InvoiceValueValidationFlag = 2;
							errorMessage = "Invoice Value should not be different for same Invoice No. ";
							item.ErrorMessage = item.ErrorMessage + errorMessage;
							AddErrorToValidationErrorList("B2B", item.CTIN, item.InvoiceNum, item.POS, errorMessage);
						}

						//duplicate Rate wise consolidate entry for same InvoiceNumber
						if (DataSource?.B2BInvs?.Where(x => x.CTIN == item.CTIN && x.InvoiceNum == item.InvoiceNum && x.Rate == item.Rate).Count() > 1)
						{
							// One row per rate per invoice. Any row flagged by the duplicate check
							// above also fails here, since that match is narrower, so it collects
							// both messages.
							valFlag = false;
							item.ctlUploadFlag = "V";
							item.RateValidationFlag = 2;
							errorMessage = "Do the Rate wise consolidate entry for same Invoice No. ";
							item.ErrorMessage = item.ErrorMessage + errorMessage;
							AddErrorToValidationErrorList("B2B", item.CTIN, item.InvoiceNum, item.POS, errorMessage);
						}

						// The leading two characters of POS are compared with those of the CTIN
						// when POS is given; otherwise the filer's GSTIN takes POS's place in the
						// comparison.
						if (!string.IsNullOrEmpty(item.POS))
						{
							//Invalid IGST Amt Intra State Supply GSTIN and POS Code 2 Digits Code Match
							if (item.POS.Trim().Length >= 2 && item?.CTIN?.Trim().Length >= 2 && item.POS.Trim().Substring(0, 2) == item?.CTIN?.Trim().Substring(0, 2))
							{
								if (item?.IGSTAmt > 0)
								{
									valFlag = false;
									item.ctlUploadFlag = "V";
									item.IGSTAmtValidationFlag = 2;
									errorMessage = "Invalid IGST Amount expected CGST and SGST Amount for INTRA State Supply. ";
									item.ErrorMessage = item.ErrorMessage + errorMessage;
									// These tax-head checks log an empty POS instead of item.POS,
									// unlike the other checks.
									AddErrorToValidationErrorList("B2B", item.CTIN, item.InvoiceNum, "", errorMessage);
								}
							}
						}
						else
						{
							//Invalid IGST Amt Intra State Supply GSTIN and POS Code 2 Digits Code Match
							if (item?.CTIN?.Trim().Length >= 2 && GSTIN.Trim().Substring(0, 2) == item?.CTIN?.Trim().Substring(0, 2))
							{
								if (item?.IGSTAmt > 0)
								{
									valFlag = false;
									item.ctlUploadFlag = "V";
									item.IGSTAmtValidationFlag = 2;
									errorMessage = "Invalid IGST Amount expected CGST and SGST Amount. ";
									item.ErrorMessage = item.ErrorMessage + errorMessage;
									AddErrorToValidationErrorList("B2B", item.CTIN, item.InvoiceNum, "", errorMessage);
								}
							}
						}

						// Mirror of the block above: differing leading characters mean the
						// CGST/SGST split is not expected.
						if (!string.IsNullOrEmpty(item.POS))
						{
							//Invalid CGST and SGST Amt Inter State Supply GSTIN and POS Code 2 Digits Code Mismatch
							if (item.POS.Trim().Length >= 2 && !(item?.CTIN?.Trim().Length < 2) && item.POS.Substring(0, 2) != item?.CTIN?.Trim().Substring(0, 2))
							{
								if (item?.CGSTAmt > 0)
								{
									// Both CGST and SGST must be positive to fail; a row with only
									// one of them positive passes.
									if (item?.SGSTAmt > 0)
									{
										valFlag = false;
										item.ctlUploadFlag = "V";
										item.CGSTAmtValidationFlag = 2;
										item.SGSTAmtValidationFlag = 2;
										errorMessage = "Invalid CGST and SGST Amount expected IGST Amount for INTER State Supply. ";
										item.ErrorMessage = item.ErrorMessage + errorMessage;
										AddErrorToValidationErrorList("B2B", item.CTIN, item.InvoiceNum, "", errorMessage);
									}
								}
							}
						}
						else
						{
							//Invalid CGST and SGST Amt Inter State Supply GSTIN and POS Code 2 Digits Code Mismatch
							if (!(item?.CTIN?.Trim().Length < 2) && GSTIN.Trim().Substring(0, 2) != item?.CTIN?.Trim().Substring(0, 2))
							{
								if (item?.CGSTAmt > 0)
								{
									if (item?.SGSTAmt > 0)
									{
										valFlag = false;
										item.ctlUploadFlag = "V";
										item.CGSTAmtValidationFlag = 2;
										item.SGSTAmtValidationFlag = 2;
										errorMessage = "Invalid CGST and SGST Amount expected IGST Amount. ";
										item.ErrorMessage = item.ErrorMessage + errorMessage;
										AddErrorToValidationErrorList("B2B", item.CTIN, item.InvoiceNum, "", errorMessage);
									}
								}
							}
						}

						//Taxable Value should not be negative
						if (item?.TaxableValue < 0)
						{
							// Only negative values fail here; zero passes.
							valFlag = false;
							item.ctlUploadFlag = "V";
							item.TaxableValueValidationFlag = 2;
							errorMessage = "Invalid Taxable Value. It must be greater than 0. ";
							item.ErrorMessage = item.ErrorMessage + errorMessage;
							AddErrorToValidationErrorList("B2B", item.CTIN, item.InvoiceNum, item.POS, errorMessage);
						}

						//Taxable Value should be less than Invoice Value which is entered
						if ((item?.TaxableValue ?? 0) > (item?.InvoiceValue ?? 0))
						{
							// Null values count as 0, so taxable 500 with no invoice value fails,
							// while both null passes.
							valFlag = false;
							item.ctlUploadFlag = "V";
							item.TaxableValueValidationFlag = 2;
							errorMessage = "Taxable Value can not be greater than Invoice Value. ";
							item.ErrorMessage = item.ErrorMessage + errorMessage;
							AddErrorToValidationErrorList("B2B", item.CTIN, item.InvoiceNum, item.POS, errorMessage);
						}
					}

					if (!valFlag)
					{
						TabB2B.Foreground = System.Windows.Media.Brushes.Red;
						sfb2binv.ShowGroupDropArea = true;
						sfb2binv.AutoExpandGroups = false;
						// Cleared before adding so repeated passes do not stack grouping
						// descriptions.
						sfb2binv.GroupColumnDescriptions.Clear();
						sfb2binv.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
						Syncfusion.Data.Group group1 = null;
						// With AutoExpandGroups off, only the last group in the view is opened;
						// which group that is depends on the grid's group ordering.
						group1 = this.sfb2binv.View.Groups[this.sfb2binv.View.Groups.Count - 1] as Syncfusion.Data.Group;
						this.sfb2binv.ExpandGroup(group1);
					}
					else
					{
						TabB2B.Foreground = System.Windows.Media.Brushes.Black;
						// Only the grouping is removed; ShowGroupDropArea keeps its earlier value.
						sfb2binv.GroupColumnDescriptions.Clear();
					}
				}
			}
			catch (Exception ex)
			{ Logger.DBError(ex, ProgressPanel); }
		}
		#endregion
	}
}
