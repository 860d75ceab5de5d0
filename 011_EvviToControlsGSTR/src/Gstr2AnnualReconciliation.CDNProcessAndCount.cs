/*
 * Sorts credit/debit note records from two sources, saved purchase-register data and auto-filled
 * data, into "not in auto fill", "not in saved data" and mismatch lists. It also sets per-field
 * mismatch flags and writes distinct-note counts into four tab headers. The two sources come in
 * through the DataSourceSavedDataCDN and DataSourceAutoFillCDN fields. The result lists are kept
 * in CDN* instance collections, which the counting step at the end reads back. A short Task.Delay
 * after each progress message yields so the message can be shown.
 */
using Newtonsoft.Json;
using Syncfusion.Data.Extensions;
using Syncfusion.Licensing;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.UI.Xaml.Grid.Converter;
using Syncfusion.Windows.Controls.Notification;
using Syncfusion.Windows.Tools.Controls;
using Syncfusion.XlsIO;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO.Compression;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using EvviTo.Controls.Common;
using EvviTo.Core;
using static EvviTo.Core.Gstr2;

namespace EvviTo.Controls.GSTR
{
	public partial class Gstr2AnnualReconciliation : ApiUCBase
	{
		/// <summary>
		/// Each result list is rebuilt only when its source collection is non-null. Otherwise the
		/// field keeps whatever it held before, and the counts at the end read it as it is.
		/// </summary>
		private async Task ProcessCDNDataAndCount()
		{
			if (this.DataSourceSavedDataCDN != null)
			{
				ProgressPanel.progressText = "Getting CDN Records Not in GST Auto Fill...";
				await Task.Delay(20);
				// Auto-fill rows with flag 3 are left out of the check set, so they cannot stop a
				// saved row from being listed as missing.
				List<CreditDebit> CDNAutoFillDataToCheck = (this.DataSourceAutoFillCDN == null) ? null : (from rd in this.DataSourceAutoFillCDN
				where rd.ReconcilationFlag != 3
				select rd).ToList<CreditDebit>();
				if (CDNAutoFillDataToCheck != null)
				{
					// A saved row is listed when its flag is not 1 and no remaining auto-fill row
					// has the same trimmed, upper-cased CTIN and NoteNum and the same NoteType.
					// For example, saved "ab12 "/"n1" and auto-fill "AB12"/"N1" of the same type
					// match, so the saved row is left out. The inner scan runs once for each saved
					// row.
					this.CDNNotInGSTAutoFillData = new ObservableCollection<CreditDebit>((from pr in this.DataSourceSavedDataCDN
					where pr.ReconcilationFlag != 1 && !(from rd in CDNAutoFillDataToCheck
					where rd.CTIN?.ToString().Trim().ToUpper() == pr.CTIN?.ToString().Trim().ToUpper() && rd.NoteNum?.ToString().Trim().ToUpper() == pr.NoteNum?.ToString().Trim().ToUpper() && rd.NoteType == pr.NoteType
					select rd).Any<CreditDebit>()
					select pr).ToList<CreditDebit>());
				}
			}
			if (this.DataSourceAutoFillCDN != null)
			{
				ProgressPanel.progressText = "Getting CDN Match Records...";
				await Task.Delay(20);
				// Awaited so it completes before the later lists are built and before the match
				// count below is read.
				await this.ProcessCDNMatchData();
				ProgressPanel.progressText = "Getting CDN Not in Saved Data Records...";
				await Task.Delay(20);
				// The auto-fill rows with flag 3 are taken as they are, without comparing them to
				// saved data.
				this.CDNNotInSavedData = new ObservableCollection<CreditDebit>(from x in this.DataSourceAutoFillCDN
				where x.ReconcilationFlag == 3
				select x);
				ProgressPanel.progressText = "Getting CDN Mismatch Records...";
				await Task.Delay(20);
				// A fresh collection, so mismatch rows from an earlier run do not carry over.
				this.CDNMismatchData = new ObservableCollection<CreditDebit>();
				// Groups flag-2 auto-fill rows by CTIN with exact, case-sensitive comparison. Rows
				// with a null or empty CTIN are not grouped, so they never reach the mismatch
				// list.
				var CDNMismatchCTIN = (from x in this.DataSourceAutoFillCDN
				where x.ReconcilationFlag == 2 && !string.IsNullOrEmpty(x.CTIN)
				select new { x.CTIN }).Distinct().OrderBy(x => x.CTIN).ToList();
				if (CDNMismatchCTIN != null)
				{
					foreach (var item in CDNMismatchCTIN)
					{
						// Each distinct NoteNum under this CTIN forms one group. A null NoteNum is
						// its own group and sorts first.
						var CDNMismatchNote = (from x in this.DataSourceAutoFillCDN
						where x.CTIN == item.CTIN && x.ReconcilationFlag == 2
						select new { x.NoteNum }).Distinct().OrderBy(x => x.NoteNum).ToList();
						if (CDNMismatchNote != null)
						{
							foreach (var item2 in CDNMismatchNote)
							{
								// Within a note, auto-fill rows are ordered by Rate. They go into
								// the list before the saved rows of the same note.
								List<CreditDebit> CDNMismatchGSTAutoFillData = (from x in this.DataSourceAutoFillCDN
								where x.ReconcilationFlag == 2 && x.CTIN == item.CTIN && x.NoteNum == item2.NoteNum
								orderby x.Rate
								select x).ToList<CreditDebit>();
								if (CDNMismatchGSTAutoFillData != null)
								{
									foreach (CreditDebit invItem in CDNMismatchGSTAutoFillData)
									{
										// Finds the saved row by CTIN and NoteNum (trimmed,
										// case-insensitive) plus an exact Rate and Reason. Unlike
										// the key on line 42, NoteType is not part of it. If
										// several saved rows fit, only the first is compared. A
										// null CTIN or NoteNum on either side matches only
										// another null.
										CreditDebit CDNMismatchSavedData = this.DataSourceSavedDataCDN?.FirstOrDefault((CreditDebit rd) => rd.CTIN?.ToString().Trim().ToUpper() == invItem.CTIN?.ToString().Trim().ToUpper() && rd.NoteNum?.ToString().Trim().ToUpper() == invItem.NoteNum?.ToString().Trim().ToUpper() && rd.Rate == invItem.Rate && rd.Reason == invItem.Reason);
										// All fifteen flags are cleared first so values from an
										// earlier run cannot survive on a row that now agrees.
										invItem.CGSTAmtMismatchFlag = 0;
										invItem.CTINMismatchFlag = 0;
										invItem.IGSTAmtMismatchFlag = 0;
										invItem.InvCessAmtMismatchFlag = 0;
										invItem.InvoiceDateMismatchFlag = 0;
										invItem.InvoiceNumMismatchFlag = 0;
										invItem.ITCEligibilityTypeMismatchFlag = 0;
										invItem.NoteDateMismatchFlag = 0;
										invItem.NoteNumMismatchFlag = 0;
										invItem.NoteTypeMismatchFlag = 0;
										invItem.NoteValueMismatchFlag = 0;
										invItem.RateMismatchFlag = 0;
										invItem.ReasonMismatchFlag = 0;
										invItem.SGSTAmtMismatchFlag = 0;
										invItem.TaxableValueMismatchFlag = 0;
										// With no saved counterpart, every field is marked as
										// differing.
										if (CDNMismatchSavedData == null)
										{
											invItem.CGSTAmtMismatchFlag = 2;
											invItem.CTINMismatchFlag = 2;
											invItem.IGSTAmtMismatchFlag = 2;
											invItem.InvCessAmtMismatchFlag = 2;
											invItem.InvoiceDateMismatchFlag = 2;
											invItem.InvoiceNumMismatchFlag = 2;
											invItem.ITCEligibilityTypeMismatchFlag = 2;
											invItem.NoteDateMismatchFlag = 2;
											invItem.NoteNumMismatchFlag = 2;
											invItem.NoteTypeMismatchFlag = 2;
											invItem.NoteValueMismatchFlag = 2;
											invItem.RateMismatchFlag = 2;
											invItem.ReasonMismatchFlag = 2;
											invItem.SGSTAmtMismatchFlag = 2;
											invItem.TaxableValueMismatchFlag = 2;
										}
										else
										{
											double? CGSTAmt = invItem.CGSTAmt;
											double? cgstamt = CDNMismatchSavedData.CGSTAmt;
											// Nullable comparison: the values agree when both are
											// null or both hold the same value. A 0 against a null
											// still differs, because GetValueOrDefault gives 0 for
											// both but only one has a value. Doubles are compared
											// exactly, so 10.0 and 10.0000001 differ.
											if (!(CGSTAmt.GetValueOrDefault() == cgstamt.GetValueOrDefault() & CGSTAmt != null == (cgstamt != null)))
											{
												invItem.CGSTAmtMismatchFlag = 2;
											}
											// The lookup already required CTIN, NoteNum, Rate and
											// Reason to agree in this same way, so in this branch
											// only the other fields can set their flags.
											// invItem.CTIN is non-empty because of the grouping,
											// and the saved CTIN had to match it, so neither
											// ToString call meets a null.
											if (invItem.CTIN.ToString().Trim().ToUpper() != CDNMismatchSavedData.CTIN.ToString().Trim().ToUpper())
											{
												invItem.CTINMismatchFlag = 2;
											}
											cgstamt = invItem.IGSTAmt;
											double? igstamt = CDNMismatchSavedData.IGSTAmt;
											if (!(cgstamt.GetValueOrDefault() == igstamt.GetValueOrDefault() & cgstamt != null == (igstamt != null)))
											{
												invItem.IGSTAmtMismatchFlag = 2;
											}
											igstamt = invItem.InvCessAmt;
											double? invcessamt = CDNMismatchSavedData.InvCessAmt;
											if (!(igstamt.GetValueOrDefault() == invcessamt.GetValueOrDefault() & igstamt != null == (invcessamt != null)))
											{
												invItem.InvCessAmtMismatchFlag = 2;
											}
											DateTime? invoiceDate = invItem.InvoiceDate;
											DateTime? invoiceDate2 = CDNMismatchSavedData.InvoiceDate;
											if (!(invoiceDate.GetValueOrDefault() == invoiceDate2.GetValueOrDefault() & invoiceDate != null == (invoiceDate2 != null)))
											{
												invItem.InvoiceDateMismatchFlag = 2;
											}
											// Null and blank invoice numbers both become "", so a
											// null against "  " counts as equal, unlike the
											// nullable amounts above.
											string text = invItem?.InvoiceNum?.ToString()?.Trim()?.ToUpper() ?? "";
											string text2 = CDNMismatchSavedData?.InvoiceNum?.ToString()?.Trim()?.ToUpper() ?? "";
											if (text != text2)
											{
												invItem.InvoiceNumMismatchFlag = 2;
											}
											if (invItem.ITCEligibilityType != CDNMismatchSavedData.ITCEligibilityType)
											{
												invItem.ITCEligibilityTypeMismatchFlag = 2;
											}
											// The date variables are reused: the first now holds
											// the auto-fill NoteDate and the second the saved one.
											invoiceDate2 = invItem.NoteDate;
											invoiceDate = CDNMismatchSavedData.NoteDate;
											if (!(invoiceDate2.GetValueOrDefault() == invoiceDate.GetValueOrDefault() & invoiceDate2 != null == (invoiceDate != null)))
											{
												invItem.NoteDateMismatchFlag = 2;
											}
											text = (invItem?.NoteNum?.ToString()?.Trim()?.ToUpper() ?? "");
											text2 = (CDNMismatchSavedData?.NoteNum?.ToString()?.Trim()?.ToUpper() ?? "");
											if (text != text2)
											{
												invItem.NoteNumMismatchFlag = 2;
											}
											if (invItem.NoteType != CDNMismatchSavedData.NoteType)
											{
												invItem.NoteTypeMismatchFlag = 2;
											}
											igstamt = invItem.NoteValue;
											invcessamt = CDNMismatchSavedData.NoteValue;
											if (!(igstamt.GetValueOrDefault() == invcessamt.GetValueOrDefault() & igstamt != null == (invcessamt != null)))
											{
												invItem.NoteValueMismatchFlag = 2;
											}
											igstamt = invItem.Rate;
											invcessamt = CDNMismatchSavedData.Rate;
											if (!(igstamt.GetValueOrDefault() == invcessamt.GetValueOrDefault() & igstamt != null == (invcessamt != null)))
											{
												invItem.RateMismatchFlag = 2;
											}
											if (invItem.Reason != CDNMismatchSavedData.Reason)
											{
												invItem.ReasonMismatchFlag = 2;
											}
											igstamt = invItem.SGSTAmt;
											invcessamt = CDNMismatchSavedData.SGSTAmt;
											if (!(igstamt.GetValueOrDefault() == invcessamt.GetValueOrDefault() & igstamt != null == (invcessamt != null)))
											{
												invItem.SGSTAmtMismatchFlag = 2;
											}
											igstamt = invItem.TaxableValue;
											invcessamt = CDNMismatchSavedData.TaxableValue;
											if (!(igstamt.GetValueOrDefault() == invcessamt.GetValueOrDefault() & igstamt != null == (invcessamt != null)))
											{
												invItem.TaxableValueMismatchFlag = 2;
											}
										}
										// Every auto-fill row of the group is added, including
										// rows whose flags all stayed 0.
										this.CDNMismatchData.Add(invItem);
									}
								}
								// Saved flag-2 rows are matched on exact, untrimmed CTIN and
								// NoteNum. Saved rows whose pair does not occur among the
								// auto-fill flag-2 groups are never added.
								List<CreditDebit> CDNMissMatchSavedData = (this.DataSourceSavedDataCDN == null) ? null : (from x in this.DataSourceSavedDataCDN
								where x.ReconcilationFlag == 2 && x.CTIN == item.CTIN && x.NoteNum == item2.NoteNum
								orderby x.Rate
								select x).ToList<CreditDebit>();
								if (CDNMissMatchSavedData != null)
								{
									foreach (CreditDebit rd in CDNMissMatchSavedData)
									{
										this.CDNMismatchData.Add(rd);
									}
								}
							}
						}
					}
				}
			}
			// Counts distinct notes using a nine-field anonymous-type key, which compares by
			// value. Rate is not in the key, so three rate rows of one note count once. Only rows
			// whose ViewMode is "Auto Filled Data" are counted. Rows whose CTIN, NoteNum and
			// NoteValue are all null are skipped. A null collection counts as 0.
			int CDNMatchCount = this.CDNMatchData?.Where((CreditDebit x) => x.ViewMode == "Auto Filled Data" && (x.CTIN != null || x.NoteNum != null || x.NoteValue != null)).Select((CreditDebit x) => new
			{
				x.CTIN,
				x.NoteNum,
				x.NoteDate,
				x.Reason,
				x.PreGSTRegime,
				x.InvoiceNum,
				x.InvoiceDate,
				x.NoteType,
				x.NoteValue
			}).Distinct().Count() ?? 0;
			// The same ViewMode filter keeps the saved rows that were added to the mismatch list
			// out of this count.
			int CDNMisMatchCount = this.CDNMismatchData?.Where((CreditDebit x) => x.ViewMode == "Auto Filled Data" && (x.CTIN != null || x.NoteNum != null || x.NoteValue != null)).Select((CreditDebit x) => new
			{
				x.CTIN,
				x.NoteNum,
				x.NoteDate,
				x.Reason,
				x.PreGSTRegime,
				x.InvoiceNum,
				x.InvoiceDate,
				x.NoteType,
				x.NoteValue
			}).Distinct().Count() ?? 0;
			// The two "not in" counts have no ViewMode filter, so every row with a CTIN, NoteNum
			// or NoteValue can count.
			int CDNNotInGSTN = this.CDNNotInGSTAutoFillData?.Where((CreditDebit x) => x.CTIN != null || x.NoteNum != null || x.NoteValue != null).Select((CreditDebit x) => new
			{
				x.CTIN,
				x.NoteNum,
				x.NoteDate,
				x.Reason,
				x.PreGSTRegime,
				x.InvoiceNum,
				x.InvoiceDate,
				x.NoteType,
				x.NoteValue
			}).Distinct().Count() ?? 0;
			int CDNNotInSB = this.CDNNotInSavedData?.Where((CreditDebit x) => x.CTIN != null || x.NoteNum != null || x.NoteValue != null).Select((CreditDebit x) => new
			{
				x.CTIN,
				x.NoteNum,
				x.NoteDate,
				x.Reason,
				x.PreGSTRegime,
				x.InvoiceNum,
				x.InvoiceDate,
				x.NoteType,
				x.NoteValue
			}).Distinct().Count() ?? 0;
			// The headers are rewritten on every run, even when a list was not rebuilt and still
			// holds data from an earlier run.
			this.TabCdnMatchRecord.Header = string.Format("Match Cr/Dr Note({0})", CDNMatchCount);
			this.TaCdnMismatchRecord.Header = string.Format("Mismatch Cr/Dr Note({0})", CDNMisMatchCount);
			this.TabCdnNotInSavedData.Header = string.Format("Not in Saved Data [Purchase Register]({0})", CDNNotInSB);
			this.TabCdnNotInGSTN.Header = string.Format("Not in GST Auto Fill [Missing Cr/Dr]({0})", CDNNotInGSTN);
		}
	}
}
