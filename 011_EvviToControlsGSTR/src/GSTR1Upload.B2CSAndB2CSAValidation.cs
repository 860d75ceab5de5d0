/*
 * Checks the B2CS and B2CSA rows of the GSTR1 upload grids and marks each row that breaks a rule.
 * Both methods work the same way. For each row they reset the per-field validation flags, then run
 * a fixed series of checks. Each failed check sets ctlUploadFlag to "V", sets the field flag to 2,
 * appends a message to ErrorMessage and records the error through AddErrorToValidationErrorList.
 * Afterwards the tab colour and the grid grouping show whether any row failed. B2CSA adds checks
 * on the original return period against FilingPeriod and includes that period in its duplicate
 * key.
 */
using Microsoft.Win32;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Syncfusion.Data;
using Syncfusion.Pdf;
using Syncfusion.Pdf.Graphics;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.Windows.Tools.Controls;
using Syncfusion.XlsIO;
using System;
using System.Data;
using System.IO.Compression;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using EvviTo.API;
using EvviTo.Controls.Common;
using EvviTo.Core;
using Group = Syncfusion.Data.Group;

namespace EvviTo.Controls.GSTR
{
	/// <summary>
	/// Interaction logic for GSTR1Upload.xaml
	/// </summary>
	public partial class GSTR1Upload : ApiUCBase
	{
		#region  private Properties

		/// <summary>
		/// Validates DataSource.B2CS in place and reports nothing back to the caller; the result is
		/// only visible through each row's flags and messages, the tab foreground and the grid
		/// grouping.
		/// </summary>
		public async Task ValidateB2CS ( )
		{
			try
			{
				// The delay makes the method yield before any work; in WPF the rest then resumes
				// on the captured UI context, which the later changes to TabB2CS and sfb2csinv
				// need.
				await Task.Delay(100);
				// Starts true and is only ever set to false, so a single failed check on any row
				// turns the tab red.
				bool validData = true;
				TabB2CS.Foreground = Brushes.Black;
				// If DataSource or B2CS is null, the comparison is null > 0, which is false, so
				// nothing is checked and the tab stays black.
				if ( DataSource ? .B2CS ? .Count > 0 )
				{
					// Rows whose ctlUploadFlag is "U" are skipped and keep their existing flags
					// and messages; every other row has its flag cleared to "" just below and is
					// checked again.
					foreach ( Gstr1.B2CSInv item in DataSource
							 ?.B2CS.Where ( x => x.ctlUploadFlag != "U" ) )
					{
						string validStr = "";
						item.ActionFlagValidationFlag = 0;
						item.CGSTAmtValidationFlag = 0;
						// A flag value of 1 on EcomCTIN is kept, and the ETIN pattern check below
						// is skipped for such rows.
						if ( item.EcomCTINValidationFlag != 1 )
							item.EcomCTINValidationFlag = 0;
						item.EcomTypeValidationFlag = 0;
						item.IGSTAmtValidationFlag = 0;
						item.InvCessAmtValidationFlag = 0;
						item.POSValidationFlag = 0;
						item.RateValidationFlag = 0;
						item.SGSTAmtValidationFlag = 0;
						item.SupplyTypeValidationFlag = 0;
						item.TaxableValueValidationFlag = 0;
						item.ErrorMessage = "";
						item.ctlUploadFlag = "";
						// In a view mode containing "Save", the row's ActionFlag is cleared on
						// every pass.
						if ( DataSource.ViewMode.Contains("Save") )
							item.ActionFlag = "";
						if ( !String.IsNullOrEmpty  ( item.EcomCTIN ) &&
							 item.EcomCTINValidationFlag != 1 )
						{
							// The pattern spells out 15 characters: 2 digits, 5 letters, 4 digits,
							// a letter, a digit 1-9 or letter, a literal C and one alphanumeric.
							// The separate length test rejects anything longer than 15.
							if ( !Shared.checkPattern  (
										   item.EcomCTIN,
										  "[0-9]{2}[a-zA-Z]{5}[0-9]{4}"
										 + "[a-zA-Z]{1}[1-9A-Za-z]{1}[C]{1}[0-9a-zA-Z]{1}" )  ||
								item.EcomCTIN.Length > 15 )
							{
								validData = false;
								item.ctlUploadFlag = "V";
								item.EcomCTINValidationFlag = 2;
								validStr = "Invalid ETIN. ";
								item.ErrorMessage += validStr;
								AddErrorToValidationErrorList  ( "B2CS",
									"", "", item.POS, validStr, "", "" );
							}
						}
						// The count runs over the whole B2CS list, including "U" rows and the row
						// itself, so a value above 1 means another row shares the key. For
						// example, two rows with POS "29", INTER, rate 18 and the same EcomType
						// give a count of 2, and both rows are flagged. Each row scans the whole
						// list.
						if ( DataSource ?.B2CS?.Where ( x =>
														( x.POS == item.POS &&
														x.SupplyType == item.SupplyType &&
														x.Rate == item.Rate &&
														x.EcomType == item.EcomType ) )?.Count ( ) > 1 )
						{
							validData = false;
							item.ctlUploadFlag = "V";
							item.POSValidationFlag = 2;
							item.SupplyTypeValidationFlag = 2;
							validStr = "Duplicate POS and SupplyType Entry. "
									  + "Do the POS wise distinct entry for each rate. ";
							item.ErrorMessage += validStr;
							AddErrorToValidationErrorList  ( "B2CS", "", "",
											item.POS, validStr, "", "" );
						}
						if ( String.IsNullOrEmpty ( item.SupplyType ) )
						{
							validData = false;
							item.ctlUploadFlag = "V";
							item.SupplyTypeValidationFlag = 2;
							validStr = "Supply Type Not given. ";
							item.ErrorMessage += validStr;
							AddErrorToValidationErrorList  ( "B2CS", "", "",
											item.POS, validStr, "", "" );
						}
						if ( String.IsNullOrEmpty ( item.EcomType ) )
						{
							validData = false;
							item.ctlUploadFlag = "V";
							item.EcomTypeValidationFlag = 2;
							validStr = "Ecom Type Not given. ";
							item.ErrorMessage += validStr;
							AddErrorToValidationErrorList  ( "B2CS", "", "",
											item.POS, validStr, "", "" );
						}
						// This uses the same four-field key as the check above, so a duplicate row
						// also receives this second message and has its Rate flag set.
						if ( DataSource ? .B2CS ? .Where ( x =>
														 x.POS == item.POS &&
														 x.SupplyType == item.SupplyType
														 && x.Rate == item.Rate
														  && x.EcomType == item.EcomType )
														 ?.Count ( ) > 1 )
						{
							validData = false;
							item.ctlUploadFlag = "V";
							item.RateValidationFlag = 2;
							item.POSValidationFlag = 2;
							validStr = "Do the Rate wise consolidate "
								+ "entry for same POS. ";
							item.ErrorMessage += validStr;
							AddErrorToValidationErrorList ( "B2CS", "", "", item.POS, validStr, "", "" );
						}
						if ( String.IsNullOrEmpty ( item.POS ) )
						{
							validData = false;
							item.ctlUploadFlag = "V";
							item.POSValidationFlag = 2;
							validStr = "POS Not Given. ";
							item.ErrorMessage += validStr;
							AddErrorToValidationErrorList  ( "B2CS", "", "",
											item.POS, validStr, "", "" );
						}
						else
						{
							// POS must exactly equal the Code of an entry in
							// SharedLists.StateCodeList; an unmatched code is rejected.
							if ( SharedLists.StateCodeList.Where ( x =>
																 x.Code == item.POS )?.Count ( )  == 0 )
							{
								validData = false;
								item.ctlUploadFlag = "V";
								item.POSValidationFlag = 2;
								validStr = "POS Not Given or Invalid. ";
								item.ErrorMessage += validStr;
								AddErrorToValidationErrorList  ( "B2CS", "", "",
											 item.POS, validStr, "", "" );
							}
						}
						if ( !String.IsNullOrEmpty ( item.POS ) )
						{
							// A row counts as intra-state when POS equals the first two characters
							// of GSTIN, or when SupplyType is "INTRA". For such a row any IGST
							// above zero is an error, and a null IGSTAmt counts as 0. Example:
							// with GSTIN starting "29", POS "29" and IGST 100, the row is flagged.
							if ( item.POS == GSTIN.Substring ( 0, 2 )
								 || ( item ? .SupplyType
								   ?? "" ) == "INTRA" )

							{
								if ( ( item ? .IGSTAmt ?? 0 ) > 0 )
								{
									validData = false;
									item.ctlUploadFlag = "V";
									item.IGSTAmtValidationFlag = 2;
									validStr = "Invalid IGST Amount "
										+ "expected CGST and SGST Amount. ";
									item.ErrorMessage += validStr;
									AddErrorToValidationErrorList  (
													"B2CS", "", "", item.POS,
													validStr, "", "" );
								}
							}
						}

						if ( !String.IsNullOrEmpty ( item.POS ) )
						{
							// A row counts as inter-state when POS differs from the GSTIN prefix,
							// or when SupplyType is "INTER". The row is flagged only when CGST and
							// SGST are both positive, so one of them alone passes. A row whose POS
							// differs but whose SupplyType is "INTRA" goes through both this check
							// and the one above.
							if ( item.POS != GSTIN.Substring ( 0, 2 )
								 || ( item ? .SupplyType
								   ?? "" ) == "INTER" )
							{
								if ( ( item ? .CGSTAmt ?? 0 ) > 0
								  && ( item ? .SGSTAmt ?? 0 ) > 0 )
								{
									validData = false;
									item.ctlUploadFlag = "V";
									item.CGSTAmtValidationFlag = 2;
									item.SGSTAmtValidationFlag = 2;
									validStr = "Invalid CGST and SGST Amount "
										 + "expected IGST Amount. ";
									item.ErrorMessage += validStr;
									AddErrorToValidationErrorList (
												"B2CS", "", "", item.POS,
												validStr, "", "" );
								}
							}
						}
					}
					// Grouping by ctlUploadFlag separates failed rows ("V") from the rest.
					// AutoExpandGroups is off, and only the group at the last index of View.Groups
					// is expanded. If View.Groups were empty, the index would be -1 and the
					// exception would go to the catch below.
					if ( !validData )
					{
						TabB2CS.Foreground = Brushes.Red;
						TabB2CSOrB2CSA.Foreground = Brushes.Red;
						sfb2csinv.ShowGroupDropArea = true;
						sfb2csinv.AutoExpandGroups = false;
						sfb2csinv.GroupColumnDescriptions?.Clear ( );
						sfb2csinv.GroupColumnDescriptions.Add (
									new GroupColumnDescription ( )
									{
										ColumnName = "ctlUploadFlag"
									} );
						Group group = null;
						group = sfb2csinv.View.Groups [ sfb2csinv.View.Groups.Count - 1 ] as Group;
						sfb2csinv.ExpandGroup ( group );
					}
					else
					{
						TabB2CS.Foreground = Brushes.Black;
						sfb2csinv.GroupColumnDescriptions?.Clear ( );
					}
				}
			}
			catch ( Exception ex )
			{
				// An exception stops the loop partway through; rows already checked keep the flags
				// set so far, and the tab colour is left as it was at that point.
				Logger.DBError ( ex, this.ProgressPanel );
			}
		}

		/// <summary>
		/// Same flow as ValidateB2CS, applied to DataSource.B2CSA. In addition, it checks the
		/// original return period and adds it to the duplicate key.
		/// </summary>
		public async Task ValidateB2CSA ( )
		{
			try
			{
				await Task.Delay(100);
				bool validData = true;
				TabB2CSA.Foreground = Brushes.Black;
				if ( DataSource ? .B2CSA ? .Count > 0 )
				{
					foreach ( Gstr1.B2CSAInv item in DataSource
										   ?.B2CSA.Where ( x => x.ctlUploadFlag != "U" ) )
					{
						string validStr = "";

						item.ActionFlagValidationFlag = 0;
						item.CGSTAmtValidationFlag = 0;
						if ( item.EcomCTINValidationFlag != 1 )
							item.EcomCTINValidationFlag = 0;
						item.EcomTypeValidationFlag = 0;
						// The original-period flag is reset together with the other field flags,
						// so a row that was fixed since the last pass loses its earlier mark.
						item.OriginalMonthValidationFlag = 0;
						item.IGSTAmtValidationFlag = 0;
						item.InvCessAmtValidationFlag = 0;
						item.POSValidationFlag = 0;
						item.RateValidationFlag = 0;
						item.SGSTAmtValidationFlag = 0;
						item.SupplyTypeValidationFlag = 0;
						item.TaxableValueValidationFlag = 0;
						item.ErrorMessage = "";
						item.ctlUploadFlag = "";
						if ( DataSource.ViewMode.Contains("Save") )
							item.ActionFlag = "";


						if ( !String.IsNullOrEmpty ( item.EcomCTIN ) && item.EcomCTINValidationFlag != 1 )
						{
							if ( !Shared.checkPattern (
										   item.EcomCTIN,
										  "[0-9]{2}[a-zA-Z]{5}[0-9]{4}"
										 + "[a-zA-Z]{1}[1-9A-Za-z]{1}[C]{1}[0-9a-zA-Z]{1}" )  ||
								item.EcomCTIN.Length > 15 )
							{
								validData = false;
								item.ctlUploadFlag = "V";
								item.EcomCTINValidationFlag = 2;
								validStr = "Invalid ETIN. ";
								item.ErrorMessage += validStr;
								AddErrorToValidationErrorList ( "B2CSA", "", "", item.POS, validStr, "", "" );
							}
						}
						// OriginalMonth is read as MMYYYY, so exactly 6 digits are required.
						if ( String.IsNullOrEmpty ( item.OriginalMonth ) )
						{
							validData = false;
							item.ctlUploadFlag = "V";
							item.OriginalMonthValidationFlag = 2;
							validStr = "Original Return Period Not Given.";
							item.ErrorMessage +=  validStr;
							AddErrorToValidationErrorList ( "B2CSA", "", "", item.POS, validStr, "", "" );
						}
						else if ( item.OriginalMonth.Length < 6 || item.OriginalMonth.Length > 6
							   || !item.OriginalMonth.All ( c => c >= '0' && c <= '9' ) )
						{
							validData = false;
							item.ctlUploadFlag = "V";
							item.OriginalMonthValidationFlag = 2;
							validStr = "Invalid Original Return Period.";
							item.ErrorMessage += validStr;
							AddErrorToValidationErrorList ( "B2CSA", "", "", item.POS, validStr, "", "" );
						}
						else if ( Convert.ToInt16 ( item.OriginalMonth.Substring ( 0, 2 ) ) > 12
							   || Convert.ToInt16 ( item.OriginalMonth.Substring ( 0, 2 ) ) <= 0 )
						{
							validData = false;
							item.ctlUploadFlag = "V";
							item.OriginalMonthValidationFlag = 2;
							validStr = "Invalid Original Return Period.";
							item.ErrorMessage += validStr;
							AddErrorToValidationErrorList ( "B2CSA", "", "", item.POS, validStr, "", "" );
						}
						else if ( Convert.ToInt16 ( item.OriginalMonth.Substring ( 2, 4 ) )
							     > Convert.ToInt16 ( FilingPeriod.Substring ( 2, 4 ) ) )
						{
							validData = false;
							item.ctlUploadFlag = "V";
							item.OriginalMonthValidationFlag = 2;
							validStr = "Invalid Original Return Period.";
							item.ErrorMessage += validStr;
							AddErrorToValidationErrorList ( "B2CSA", "", "", item.POS, validStr, "", "" );
						}
						else if ( Convert.ToInt16 ( item.OriginalMonth.Substring ( 2, 4 ) )
							    < Convert.ToInt16 ( FilingPeriod.Substring ( 2, 4 ) ) - 1 )
						{
							validData = false;
							item.ctlUploadFlag = "V";
							item.OriginalMonthValidationFlag = 2;
							validStr = "Invalid Original Return Period.";
							item.ErrorMessage += validStr;
							AddErrorToValidationErrorList ( "B2CSA", "", "", item.POS, validStr, "", "" );
						}
						// The duplicate count runs over the B2CSA list using this row's key values,
						// including the original period. Any value above 1 flags the row.
						if ( DataSource ? .B2CSA ? .Where ( x =>
														( x.POS == item.POS &&
														x.SupplyType == item.SupplyType
														&& x.Rate == item.Rate
														 && x.EcomType == item.EcomType
														 && x.OriginalMonth == item.OriginalMonth ) )?.Count ( ) > 1 )
						{
							validData = false;
							item.ctlUploadFlag = "V";
							item.POSValidationFlag = 2;
							item.SupplyTypeValidationFlag = 2;
							validStr = "Duplicate POS and SupplyType Entry. "
									  + "Do the POS wise distinct entry for each rate. ";
							item.ErrorMessage += validStr;
							AddErrorToValidationErrorList ( "B2CSA", "", "", item.POS, validStr, "", "" );
						}
						// The empty-field checks run independently of the duplicate checks, so one
						// row can collect several messages in ErrorMessage.
						if ( String.IsNullOrEmpty ( item.SupplyType ) )
						{
							validData = false;
							item.ctlUploadFlag = "V";
							item.SupplyTypeValidationFlag = 2;
							validStr = "Supply Type Not given. ";
							item.ErrorMessage += validStr;
							AddErrorToValidationErrorList ( "B2CSA", "", "", item.POS, validStr, "", "" );
						}
						if ( String.IsNullOrEmpty ( item.EcomType ) )
						{
							validData = false;
							item.ctlUploadFlag = "V";
							item.EcomTypeValidationFlag = 2;
							validStr = "Ecom Type Not given. ";
							item.ErrorMessage += validStr;
							AddErrorToValidationErrorList ( "B2CSA", "", "", item.POS, validStr, "", "" );
						}
						// The key matches the duplicate check above, including OriginalMonth. Rows
						// with the same POS, type, rate and EcomType but different original
						// periods are therefore not flagged.
						if ( DataSource ? .B2CSA ? .Where ( x =>
														 x.POS == item.POS && x.SupplyType == item.SupplyType
														 && x.Rate == item.Rate && x.EcomType == item.EcomType
														 && x.OriginalMonth == item.OriginalMonth )
														 ?.Count ( ) > 1 )
						{
							validData = false;
							item.ctlUploadFlag = "V";
							item.RateValidationFlag = 2;
							item.POSValidationFlag = 2;
							validStr = "Do the Rate wise consolidate "
								+ "entry for same POS. ";
							item.ErrorMessage += validStr;
							AddErrorToValidationErrorList ( "B2CSA", "", "", item.POS, validStr, "", "" );
						}
						if ( String.IsNullOrEmpty ( item.POS ) )
						{
							validData = false;
							item.ctlUploadFlag = "V";
							item.POSValidationFlag = 2;
							validStr = "POS Not Given. ";
							item.ErrorMessage += validStr;
							AddErrorToValidationErrorList ( "B2CSA", "", "", item.POS, validStr, "", "" );
						}
						else
						{
							// This is the same state-code lookup as for B2CS; only the message
							// text differs.
							if ( SharedLists.StateCodeList.Where ( x =>
																x.Code == item.POS )?.Count ( )  == 0 )
							{
								validData = false;
								item.ctlUploadFlag = "V";
								item.POSValidationFlag = 2;
								validStr = "POS Not Given / Invalid. ";
								item.ErrorMessage += validStr;
								AddErrorToValidationErrorList ( "B2CSA", "", "", item.POS, validStr, "", "" );
							}
						}
						if ( !String.IsNullOrEmpty ( item.POS ) ) {
							// Intra-state rule as in B2CS: a row whose POS matches the GSTIN
							// prefix, or whose SupplyType is "INTRA", must not carry IGST.
							if ( item.POS == GSTIN.Substring ( 0, 2 )
								 || ( item ? .SupplyType
								   ?? "" ) == "INTRA" ) {
								if ( ( item ? .IGSTAmt ?? 0 ) > 0 ) {
									validData = false;
									item.ctlUploadFlag = "V";
									item.IGSTAmtValidationFlag = 2;
									validStr = "Invalid IGST Amount "
										+ "expected CGST and SGST Amount. ";
									item.ErrorMessage += validStr;
									AddErrorToValidationErrorList(
													"B2CSA", "", "", item.POS,
													validStr, "", "" );
								}
							}
						}

						if ( !String.IsNullOrEmpty ( item.POS ) ) {
							// Inter-state rule as in B2CS: the row is flagged only when CGST and
							// SGST are both positive.
							if ( item.POS != GSTIN.Substring ( 0, 2 )
								 || ( item ? .SupplyType
								   ?? "" ) == "INTER" ) {
								if ( ( item ? .CGSTAmt ?? 0 ) > 0
								  && ( item ? .SGSTAmt ?? 0 ) > 0 ) {
									validData = false;
									item.ctlUploadFlag = "V";
									item.CGSTAmtValidationFlag = 2;
									item.SGSTAmtValidationFlag = 2;
									validStr = "Invalid CGST and SGST Amount "
										+ "expected IGST Amount. ";
									item.ErrorMessage += validStr;
									AddErrorToValidationErrorList(
												"B2CSA", "", "", item.POS,
												validStr, "", "" );
								}
							}
						}
					}
					// This drives the same display as in B2CS but on sfb2csainv, and it also turns
					// the shared TabB2CSOrB2CSA tab red.
					if ( !validData )
					{
						TabB2CSA.Foreground = Brushes.Red;
						TabB2CSOrB2CSA.Foreground = Brushes.Red;
						sfb2csainv.ShowGroupDropArea = true;
						sfb2csainv.AutoExpandGroups = false;
						sfb2csainv.GroupColumnDescriptions?.Clear ( );
						sfb2csainv.GroupColumnDescriptions.Add (
									new GroupColumnDescription ( ) { ColumnName = "ctlUploadFlag" } );
						Group group = null;
						group = sfb2csainv.View.Groups [ sfb2csainv.View.Groups.Count - 1 ] as Group;
						sfb2csainv.ExpandGroup ( group );

					}
					else
					{
						TabB2CSA.Foreground = Brushes.Black;
						sfb2csainv.GroupColumnDescriptions?.Clear ( );
					}
				}
			}
			catch ( Exception ex )
			{
				// Failures are logged against ProgressPanel and are not rethrown, so the awaiting
				// caller sees the task complete normally.
				Logger.DBError ( ex, this.ProgressPanel );
			}
		}
		#endregion


	}
}
