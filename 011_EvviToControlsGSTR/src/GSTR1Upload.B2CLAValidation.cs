/*
 * Validates the amended B2CL invoice rows in DataSource.B2CLAInvs, skipping rows whose
 * ctlUploadFlag is "U", and shows the result in the B2CLA tab and the sfb2clainv grid. Each row
 * first has its per-field flags reset, then goes through field checks and checks against the other
 * rows in the collection. Every failing check sets ctlUploadFlag to "V" and the matching field
 * flag to 2. It also appends its text to item.ErrorMessage and reports the row through
 * AddErrorToValidationErrorList. One failure anywhere turns the tabs red and groups the grid by
 * ctlUploadFlag; otherwise grouping is cleared.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Syncfusion.Windows.Tools.Controls;
using Syncfusion.Windows.Shared;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Resources;
using Microsoft.Win32;
using System.Data;
using Newtonsoft.Json;
using Syncfusion.Data.Extensions;
using EvviTo.Core;
using EvviTo.Controls.Common;
using System.Windows.Threading;
using System.Windows.Forms.Integration;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using EvviTo.Controls;
using Syncfusion.UI.Xaml.Grid;
namespace EvviTo.Controls.GSTR
{
	/// <summary>
	/// Interaction logic for GSTR1Upload.xaml
	/// </summary>
	public partial class GSTR1Upload : ApiUCBase
	{
		public async Task ValidateB2CLA()
		{
			try
			{
				// The awaited delay hands control back to the caller for about 100 ms before any
				// flag or colour is touched.
				await Task.Delay(100);
				var isValid = true;
				TabB2CLA.Foreground = Brushes.Black;
				// A null or empty collection skips all checks, leaving the tab black and the grid
				// grouping as it was.
				if (DataSource?.B2CLAInvs?.Count > 0)
				{
					// Rows flagged "U" keep their old flags and messages, but the duplicate checks
					// below still count them among the matches.
					foreach (var item in DataSource?.B2CLAInvs.Where(x => x.ctlUploadFlag != "U"))
					{
						var ErrorMessage = "";
						item.ErrorMessage = "";
						// An ETIN flag of 1 survives the reset and makes the ETIN check below skip
						// that row; every other flag returns to 0 so errors from an earlier run
						// disappear.
						if (item.EcomCTINValidationFlag != 1) { item.EcomCTINValidationFlag = 0; }
						item.IGSTAmtValidationFlag = 0;
						item.InvCessAmtValidationFlag = 0;
						item.OriginalInvoiceNumValidationFlag = 0;
						item.OriginalInvoiceDateValidationFlag = 0;
						item.InvoiceDateValidationFlag = 0;
						item.InvoiceNumValidationFlag = 0;
						item.InvoiceValueValidationFlag = 0;
						item.POSValidationFlag = 0;
						item.RateValidationFlag = 0;
						item.TaxableValueValidationFlag = 0;
						if (DataSource.ViewMode.Contains("Save")) { item.ActionFlag = ""; }
						if (!string.IsNullOrEmpty(item.EcomCTIN) && item.EcomCTINValidationFlag != 1)
						{
							// The pattern describes 15 characters: two digits, five letters, four
							// digits, a letter, a non-zero letter or digit, a literal C and one
							// letter or digit. Any value longer than 15 is rejected by the length
							// test.
							if (Shared.checkPattern(item.EcomCTIN, @"[0-9]{2}[a-zA-Z]{5}[0-9]{4}[a-zA-Z]{1}[1-9A-Za-z]{1}[C]{1}[0-9a-zA-Z]{1}") == false || item.EcomCTIN.Length > 15)
							{
								isValid = false;
								item.ctlUploadFlag = "V";
								item.EcomCTINValidationFlag = 2;
								// The local ErrorMessage holds only the current failure, while
								// item.ErrorMessage accumulates, so a row failing three checks
								// shows three messages joined together and is reported three
								// times.
								ErrorMessage = "Invalid ETIN. ";
								item.ErrorMessage = item.ErrorMessage + ErrorMessage;
								AddErrorToValidationErrorList("B2CLA", "", item.InvoiceNum, item.POS, ErrorMessage);
							}
						}
						if (string.IsNullOrEmpty(item.POS))
						{
							isValid = false;
							item.ctlUploadFlag = "V";
							item.POSValidationFlag = 2;
							ErrorMessage = "POS Not Given. ";
							item.ErrorMessage = item.ErrorMessage + ErrorMessage;
							AddErrorToValidationErrorList("B2CLA", "", item.InvoiceNum, item.POS, ErrorMessage);
						}
						if (string.IsNullOrEmpty(item.OriginalInvoiceNum))
						{
							isValid = false;
							item.ctlUploadFlag = "V";
							item.OriginalInvoiceNumValidationFlag = 2;
							ErrorMessage = "Original Invoice Number Not Given";
							item.ErrorMessage = item.ErrorMessage + ErrorMessage;
							AddErrorToValidationErrorList("B2CLA", "", item.InvoiceNum, item.POS, ErrorMessage);
						}
						else
						{
							// Only letters, digits, hyphen and slash are accepted: "INV-12/24"
							// passes, "INV 12" fails on the space, and a 17-character number fails
							// on length.
							if (Shared.checkPattern(item.OriginalInvoiceNum, @"^[a-zA-Z0-9-/]+$") == false || item?.OriginalInvoiceNum?.Length > 16)
							{
								isValid = false;
								item.ctlUploadFlag = "V";
								item.OriginalInvoiceNumValidationFlag = 2;
								ErrorMessage = "Invalid Original Invoice No. No Special character allowed except - and /. Don't give space. Max length 16. ";
								item.ErrorMessage = item.ErrorMessage + ErrorMessage;
								AddErrorToValidationErrorList("B2CLA", "", item.InvoiceNum, item.POS, ErrorMessage);
							}
						}
						// This null test only guards the upper-bound check; the 18-month check
						// below runs either way, and a null date compared with < yields false, so
						// it adds no second error.
						if (item.OriginalInvoiceDate == null)
						{
							isValid = false;
							item.ctlUploadFlag = "V";
							item.OriginalInvoiceDateValidationFlag = 2;
							ErrorMessage = "Original Invoice Date Not Given. ";
							item.ErrorMessage = item.ErrorMessage + ErrorMessage;
							AddErrorToValidationErrorList("B2CLA", "", item.InvoiceNum, item.POS, ErrorMessage);
						}
						else
						{
							// FilingPeriod is read as MMYYYY. For "032024", DaysInMonth(2024, 3) =
							// 31 builds 31/03/2024, the last day of the period, whatever the
							// current culture.
							if (item.OriginalInvoiceDate > new DateTime(Convert.ToInt16(FilingPeriod.Substring(2, 4)), Convert.ToInt16(FilingPeriod.Substring(0, 2)), DateTime.DaysInMonth(Convert.ToInt16(FilingPeriod.Substring(2, 4)), Convert.ToInt16(FilingPeriod.Substring(0, 2)))))
							{
								isValid = false;
								item.ctlUploadFlag = "V";
								item.OriginalInvoiceDateValidationFlag = 2;
								ErrorMessage = "Original Invoice Date should not greater than return period. ";
								item.ErrorMessage = item.ErrorMessage + ErrorMessage;
								AddErrorToValidationErrorList("B2CLA", "", item.InvoiceNum, item.POS, ErrorMessage);
							}
						}
						// The lower bound is the first day of the filing month minus 18 months:
						// "032024" gives 01/03/2024, then 01/09/2022, and earlier dates fail.
						if (item.OriginalInvoiceDate < new DateTime(Convert.ToInt16(FilingPeriod.Substring(2, 4)), Convert.ToInt16(FilingPeriod.Substring(0, 2)), 1).AddMonths(-18))
						{
							isValid = false;
							item.ctlUploadFlag = "V";
							item.OriginalInvoiceDateValidationFlag = 2;
							ErrorMessage = "Original Invoice Date should not be 18 months older. ";
							item.ErrorMessage = item.ErrorMessage + ErrorMessage;
							AddErrorToValidationErrorList("B2CLA", "", item.InvoiceNum, item.POS, ErrorMessage);
						}
						// The count includes the row itself, so more than one match means a true
						// duplicate; each matching row not flagged "U" gets the error when its own
						// turn comes.
						if ((DataSource?.B2CLAInvs?.Where(x => x.POS == item.POS &&
							   x.InvoiceNum == item.InvoiceNum &&
							x.Rate == item.Rate &&
							   x.InvoiceValue == item.InvoiceValue)?.Count() ?? 0) > 1)
						{
							isValid = false;
							item.ctlUploadFlag = "V";
							item.InvoiceNumValidationFlag = 2;							
							ErrorMessage = "Duplicate Invoice No. ";
							item.ErrorMessage = item.ErrorMessage + ErrorMessage;
							AddErrorToValidationErrorList("B2CLA", "", item.InvoiceNum, item.POS, ErrorMessage);
						}
						// Unlike the original date, the 18-month check here sits inside the else
						// branches, so it runs only when the date is present and not past the
						// period.
						if (item.InvoiceDate == null)
						{
							isValid = false;
							item.ctlUploadFlag = "V";
							item.InvoiceDateValidationFlag = 2;
							ErrorMessage = "Invoice Date Not Given. ";
							item.ErrorMessage = item.ErrorMessage + ErrorMessage;
							AddErrorToValidationErrorList("B2CLA", "", item.InvoiceNum, item.POS, ErrorMessage);
						}
						else
						{
							// Same end-of-period bound as the original-date check above.
							if (item.InvoiceDate > new DateTime(Convert.ToInt16(FilingPeriod.Substring(2, 4)), Convert.ToInt16(FilingPeriod.Substring(0, 2)), DateTime.DaysInMonth(Convert.ToInt16(FilingPeriod.Substring(2, 4)), Convert.ToInt16(FilingPeriod.Substring(0, 2)))))
							{
								isValid = false;
								item.ctlUploadFlag = "V";
								item.InvoiceDateValidationFlag = 2;
								ErrorMessage = "Invoice Date should not greater than return period. ";
								item.ErrorMessage = item.ErrorMessage + ErrorMessage;
								AddErrorToValidationErrorList("B2CLA", "", item.InvoiceNum, item.POS, ErrorMessage);
							}
							else
							{
								if (item.InvoiceDate < new DateTime(Convert.ToInt16(FilingPeriod.Substring(2, 4)), Convert.ToInt16(FilingPeriod.Substring(0, 2)), 1).AddMonths(-18))
								{
									isValid = false;
									item.ctlUploadFlag = "V";
									item.InvoiceDateValidationFlag = 2;
									ErrorMessage = "Invoice Date should not be 18 months older. ";
									item.ErrorMessage = item.ErrorMessage + ErrorMessage;
									AddErrorToValidationErrorList("B2CLA", "", item.InvoiceNum, item.POS, ErrorMessage);
								}
							}
						}
						// The duplicate checks have already run by this point, so a row with an
						// empty number can also be matched against other empty-numbered rows.
						if (string.IsNullOrEmpty(item.InvoiceNum))
						{
							isValid = false;
							item.ctlUploadFlag = "V";
							item.InvoiceNumValidationFlag = 2;
							ErrorMessage = "Invoice No. Not Given. ";
							item.ErrorMessage = item.ErrorMessage + ErrorMessage;
							AddErrorToValidationErrorList("B2CLA", "", item.InvoiceNum, item.POS, ErrorMessage);

						}
						else
						{
							if (Shared.checkPattern(item.InvoiceNum, @"^[a-zA-Z0-9-/]+$") == false || item?.InvoiceNum?.Length > 16)
							{
								isValid = false;
								item.ctlUploadFlag = "V";
								item.InvoiceNumValidationFlag = 2;
								ErrorMessage = "Invalid Invoice No. No Special character allowed except - and /. Don't give space. Max length 16. ";
								item.ErrorMessage = item.ErrorMessage + ErrorMessage;
								AddErrorToValidationErrorList("B2CLA", "", item.InvoiceNum, item.POS, ErrorMessage);
							}
						}
						// For one POS and invoice number, all rows must carry the same
						// InvoiceValue. Rows "A1"/POS "27" valued 1000 and 1200 give 2 distinct
						// values, and both rows fail.
						if ((DataSource?.B2CLAInvs?.Where(x => x.POS == item.POS &&
							   x.InvoiceNum == item.InvoiceNum)
							   .Select(x => x.InvoiceValue)
							   .Distinct()
							   .Count() ?? 0) > 1)
						{
							isValid = false;
							item.ctlUploadFlag = "V";
							item.InvoiceValueValidationFlag = 2;
							ErrorMessage = "Invoice Value should not be different for same Invoice No. ";
							item.ErrorMessage = item.ErrorMessage + ErrorMessage;
							AddErrorToValidationErrorList("B2CLA", "", item.InvoiceNum, item.POS, ErrorMessage);
						}
						// Two rows sharing POS, invoice number and Rate must be merged into one
						// row per rate. Rows "A1"/"27" at rate 18 twice fail even when their
						// values differ.
						if ((DataSource?.B2CLAInvs?.Where(x => x.POS == item.POS &&
							   x.InvoiceNum == item.InvoiceNum &&
							   x.Rate == item.Rate)?.Count() ?? 0) > 1)
						{
							isValid = false;
							item.ctlUploadFlag = "V";
							item.RateValidationFlag = 2;
							ErrorMessage = "Do the Rate wise consolidate entry for same Invoice No. ";
							item.ErrorMessage = item.ErrorMessage + ErrorMessage;
							AddErrorToValidationErrorList("B2CLA", "", item.InvoiceNum, item.POS, ErrorMessage);
						}
						// A null Rate counts as 0, so a missing or zero IGST amount fails only
						// when a positive rate is set.
						if (item.IGSTAmt == null || item.IGSTAmt == 0)
						{
							if ((item?.Rate ?? 0) > 0)
							{
								isValid = false;
								item.ctlUploadFlag = "V";
								item.IGSTAmtValidationFlag = 2;
								ErrorMessage = "IGST Amount can't be 0 as Rate > 0. ";
								item.ErrorMessage = item.ErrorMessage + ErrorMessage;
								AddErrorToValidationErrorList("B2CLA", "", item.InvoiceNum, item.POS, ErrorMessage);
							}
						}
						// A null TaxableValue counts as 0; only negative values are flagged, and
						// zero passes.
						if ((item?.TaxableValue ?? 0) < 0){
							isValid = false;
							item.ctlUploadFlag = "V";
							item.TaxableValueValidationFlag = 2;
							ErrorMessage = "Invalid Taxable Value. It must be greater than 0. ";
							item.ErrorMessage = item.ErrorMessage + ErrorMessage;
							AddErrorToValidationErrorList("B2CLA", "", item.InvoiceNum, item.POS, ErrorMessage);
						}
					}
					// isValid is shared across all rows, so a single failing row triggers the
					// error display for the whole grid.
					if (!isValid)
					{
						TabB2CLA.Foreground = Brushes.Red;
						// The parent tab is also coloured red, but the success path below resets
						// only TabB2CLA.
						TabB2CLOrB2CLA.Foreground = Brushes.Red;
						sfb2clainv.ShowGroupDropArea = true;
						
						sfb2clainv.AutoExpandGroups = false;
						sfb2clainv.GroupColumnDescriptions.Clear();
						// Grouping by ctlUploadFlag gathers the rows marked "V" into their own
						// group. With AutoExpandGroups off, every group starts collapsed.
						sfb2clainv.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });

                        Syncfusion.Data.Group group = null;
                        // The last group in the view is the one expanded; which flag value it
                        // holds follows the grid's group order.
                        group = sfb2clainv.View.Groups[sfb2clainv.View.Groups.Count - 1] as Syncfusion.Data.Group;
                        sfb2clainv.ExpandGroup(group);

                        // Returning here skips the reset below, leaving the red colours and
                        // grouping in place.
                        return;
					}
					// All rows passed, so the tab colour and grid grouping from an earlier failed
					// run are undone.
					TabB2CLA.Foreground = Brushes.Black;
					sfb2clainv.GroupColumnDescriptions.Clear();

				}
			}
			catch (Exception ex)
			{
				
					// Any exception, such as a FilingPeriod too short for Substring or not
					// numeric, is logged against ProgressPanel and the method returns normally.
					// Colours and grouping may be left partly updated.
					Logger.DBError(ex, ProgressPanel);
				
			}
		}
		
	}

}
