/*
 * Builds the tax-paid amendment (txpda), registered credit/debit note (cdnr) and amended note
 * (cdnra) sections of a Gstr1Json payload from rows held on a Gstr1. Each method drops rows whose
 * ctlUploadFlag is "U" and groups the rest into header entries. It then nests the matching rows
 * under each header as line items and sets PayLoadGeneratedFlag to 1 on every row it writes. The
 * CurrentProcessRecords counter is passed by ref, so the count carries across calls and is checked
 * against MaxPayloadRecords once per header entry. When the next entry would pass that limit, the
 * method returns early, keeping whatever it has already added. Each method returns the number of
 * line items it wrote, not the number of headers.
 */
using System;
using System.Data.Entity;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using EvviTo.JsonModels;
using EvviTo.API;


namespace EvviTo.Core
{
	public static partial class GSTR1Tools
	{
		
		/// <summary>
		/// Emits one txpda entry for each distinct combination of ActionFlag, OriginalMonth, POS,
		/// SupplyType and DifferentialPercent among rows not flagged "U". The budget is counted per
		/// entry.
		/// </summary>
		public static int AssignTaxPaidAmedmenttoJson(Gstr1 gstr1, Gstr1Json jGSTR1, ref int CurrentProcessRecords, int MaxPayloadRecords)
		{
			int ReturnNumberOfRecords = 0;
			// A null or empty list leaves jGSTR1.txpda unchanged and returns 0. Otherwise any
			// existing txpda list is replaced, not appended to.
			if (gstr1.taxPaidAmedment?.Count > 0)
			{
				jGSTR1.txpda = new List<Gstr1Json.Txpda>();
				foreach (var tmp0 in gstr1.taxPaidAmedment.Where(x => x.ctlUploadFlag != "U").Select(x => new { x.ActionFlag, x.OriginalMonth, x.POS, x.SupplyType, x.DifferentialPercent }).Distinct())
				{
					// The check runs before the counter is raised. For example, with the counter
					// at 99 and a limit of 100, 100 > 100 is false, so the entry is built and the
					// counter becomes 100. The next entry gives 101 > 100 and returns, and the
					// entries already added stay in jGSTR1.txpda.
					if ((CurrentProcessRecords + 1) > MaxPayloadRecords) return ReturnNumberOfRecords;
					CurrentProcessRecords += 1;
					
					var ItemResult0 = new Gstr1Json.Txpda();
					// A null ActionFlag is tested as "". When the value is not in
					// ActionFlagAllowedList, flag is left unset rather than copied.
					if (ActionFlagAllowedList.Contains(tmp0?.ActionFlag ?? "")) ItemResult0.flag = tmp0?.ActionFlag ?? "";
					ItemResult0.omon = tmp0?.OriginalMonth ?? "";
					ItemResult0.pos = tmp0?.POS ?? "";
					ItemResult0.sply_ty = tmp0?.SupplyType ?? "";
					ItemResult0.diff_percent = tmp0?.DifferentialPercent ?? 0;
					
					ItemResult0.itms = new List<Gstr1Json.Txpda.TxpdaItm>();
					// This filter repeats the grouping key field for field, so each row goes under
					// exactly one entry. Items are ordered by Rate.
					foreach (var tmp1 in gstr1.taxPaidAmedment.Where(x => (x.ctlUploadFlag != "U")
					                                                 && (x.ActionFlag == tmp0.ActionFlag)
					                                                 && (x.OriginalMonth == tmp0.OriginalMonth)
					                                                 && (x.POS == tmp0.POS)
					                                                 && (x.SupplyType == tmp0.SupplyType)
					                                                 && (x.DifferentialPercent == tmp0.DifferentialPercent)).OrderBy(x => x.Rate))
					{
						var itemResult = new Gstr1Json.Txpda.TxpdaItm();
						itemResult.ad_amt = (double) (tmp1?.AdvanceAdjustedAmount ?? 0);
						itemResult.camt = (double) (tmp1?.CGSTAmt ?? 0);
						itemResult.csamt = (double) (tmp1?.InvCessAmt ?? 0);
						itemResult.iamt = (double) (tmp1?.IGSTAmt ?? 0);
						itemResult.rt = (double) (tmp1?.Rate ?? 0);
						itemResult.samt = (double) (tmp1?.SGSTAmt ?? 0);
						// This changes the source row itself, marking it as carried into the
						// payload.
						tmp1.PayLoadGeneratedFlag = 1;
						ItemResult0.itms.Add(itemResult);
						// Each item is counted toward the return value, while
						// CurrentProcessRecords counts only entries.
						ReturnNumberOfRecords++;
					}

					jGSTR1.txpda.Add(ItemResult0);
				}
			}

			return ReturnNumberOfRecords;
		}
		/// <summary>
		/// Builds one cdnr entry per distinct CGSTIN, one note per distinct header key within it,
		/// and each note's rows as numbered line items.
		/// </summary>
		public static int AssignCdnrtoJson(Gstr1 gstr1, Gstr1Json jGSTR1, ref int CurrentProcessRecords, int MaxPayloadRecords)
		{
			int ReturnNumberOfRecords = 0;
			// Holds the fallback line number and is reset to 1 at the start of every note.
			int ItemResult3_num = 0;
			if (gstr1.CreditDebitsRegDealer?.Count > 0)
			{
				jGSTR1.cdnr = new List<Gstr1Json.Cdnr>();
				// Distinct keeps a null CGSTIN as its own buyer group. The later filters match it
				// because == treats two nulls as equal.
				foreach (var tmp0 in gstr1.CreditDebitsRegDealer.Where(x => x.ctlUploadFlag != "U").Select(x => x.CGSTIN).Distinct())
				{
					var ctin = tmp0;
					var ItemResult1 = new Gstr1Json.Cdnr();
					// A null CGSTIN stays null and any other value is trimmed. The filters still
					// compare the untrimmed ctin, so matching rows are not lost.
					if (ctin == null) ItemResult1.ctin = ctin; else ItemResult1.ctin = ctin?.ToString().Trim();
					
					ItemResult1.nt = new List<Gstr1Json.Cdnr.Nt>();
					// Rows are grouped on the header fields the lines are matched on below, so
					// several lines of one note collapse into a single note entry. ActionFlag is
					// in the key; CheckSum and the upload flag come from the note's first line.
					foreach (var tmp1 in gstr1.CreditDebitsRegDealer.Where(x => (x.ctlUploadFlag != "U")
					                                                       && (x.CGSTIN == ctin))
						.Select(x => new { x.ctlUploadFlag, x.ActionFlag, x.CheckSum, x.NoteType, x.NoteNum, x.NoteDate, x.PreGSTRegime, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue, x.DifferentialPercent, x.PlaceOfSupply, x.ReverseCharge, x.InvoiceType })
						.GroupBy(x => new { x.ActionFlag, x.NoteType, x.NoteNum, x.NoteDate, x.PreGSTRegime, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue, x.DifferentialPercent, x.PlaceOfSupply, x.ReverseCharge, x.InvoiceType }).Select(g => g.First())
						.OrderBy(x => x.NoteType).ThenBy(x => x.NoteDate).ThenBy(x => x.NoteNum))
					{
						// The record budget is counted per note, not per line item, so a note's
						// lines are never split; the partly built buyer entry is still added so
						// notes already counted are not lost, unless it holds no note yet.
						if ((CurrentProcessRecords + 1) > MaxPayloadRecords)
						{
							if (ItemResult1.nt.Count > 0) jGSTR1.cdnr.Add(ItemResult1);
							return ReturnNumberOfRecords;
						}
						CurrentProcessRecords += 1;
						var itemResult = new Gstr1Json.Cdnr.Nt();
						itemResult.chksum = tmp1?.CheckSum ?? "";
						// This follows the same allowed-list rule as txpda: flag stays unset for
						// values outside ActionFlagAllowedList.
						if (ActionFlagAllowedList.Contains(tmp1?.ActionFlag ?? "")) itemResult.flag = tmp1?.ActionFlag ?? "";
						itemResult.ntty = tmp1?.NoteType ?? "";
						// When NoteDate is null, nt_dt keeps its default value.
						if (tmp1.NoteDate != null) itemResult.nt_dt = tmp1.NoteDate.Value;
						itemResult.nt_num = tmp1?.NoteNum?.ToString().Trim() ?? "";
						itemResult.pos = tmp1?.PlaceOfSupply ?? "";
						itemResult.rchrg = tmp1?.ReverseCharge ?? "";
						itemResult.inv_typ = tmp1?.InvoiceType ?? "";
						itemResult.val = (double) (tmp1?.InvoiceValue ?? 0);
						itemResult.diff_percent = tmp1?.DifferentialPercent ?? 0;
						itemResult.itms = new List<Gstr1Json.Cdnr.Nt.Itm3>();
						ItemResult3_num = 1;
						// This filter matches the note's key field for field, so each line goes
						// under exactly one note.
						foreach (var tmp2 in gstr1.CreditDebitsRegDealer.Where(x => (x.ctlUploadFlag != "U")
						                                                            && (x.ActionFlag == tmp1.ActionFlag)
						                                                            && (x.CGSTIN == ctin)
						                                                            && (x.NoteType == tmp1.NoteType)
						                                                            && (x.NoteNum == tmp1.NoteNum)
						                                                            && (x.NoteDate == tmp1.NoteDate)
						                                                            && (x.PreGSTRegime == tmp1.PreGSTRegime)
						                                                            && (x.InvoiceNum == tmp1.InvoiceNum)
						                                                            && (x.InvoiceDate == tmp1.InvoiceDate)
						                                                            && (x.InvoiceValue == tmp1.InvoiceValue)
						                                                            && (x.DifferentialPercent == tmp1.DifferentialPercent)
						                                                            && (x.PlaceOfSupply == tmp1.PlaceOfSupply)
						                                                            && (x.ReverseCharge == tmp1.ReverseCharge)
						                                                            && (x.InvoiceType == tmp1.InvoiceType)).OrderBy(x => x.LineNo))
						{
							var Item3 = new Gstr1Json.Cdnr.Nt.Itm3();
							// A row's own LineNo is used when it is neither null nor 0; otherwise
							// the running counter is used. Rows sort with null LineNo first, so
							// null, null, 5 give num 1, 2, 5. The counter rises on every row,
							// including the one that used 5.
							if (tmp2?.LineNo == null || (tmp2?.LineNo ?? 0) == 0) Item3.num = ItemResult3_num;
							else Item3.num = tmp2?.LineNo ?? ItemResult3_num;
							Item3.itm_det = new Gstr1Json.Cdnr.Nt.Itm3.ItmDet3();
							Item3.itm_det.camt = (double) (tmp2?.CGSTAmt ?? 0);
							Item3.itm_det.csamt = (double) (tmp2?.InvCessAmt ?? 0);
							Item3.itm_det.iamt = (double) (tmp2?.IGSTAmt ?? 0);
							Item3.itm_det.rt = (double) (tmp2?.Rate ?? 0);
							Item3.itm_det.samt = (double) (tmp2?.SGSTAmt ?? 0);
							Item3.itm_det.txval = (double) (tmp2?.TaxableValue ?? 0);
							tmp2.PayLoadGeneratedFlag = 1;
							itemResult.itms.Add(Item3);
							ItemResult3_num++;
							// The return value counts line items, so one note with three lines
							// adds 3 here but only 1 to CurrentProcessRecords.
							ReturnNumberOfRecords++;
						}

						ItemResult1.nt.Add(itemResult);
					}

					// This is reached only when every note for the buyer fit within the budget.
					jGSTR1.cdnr.Add(ItemResult1);
				}
			}

			return ReturnNumberOfRecords;
		}
		/// <summary>
		/// Works like the cdnr builder but on amendment rows. OriginalNoteNum and OriginalNoteDate
		/// are added to both the grouping key and the line filter, and are written out as ont_num
		/// and ont_dt.
		/// </summary>
		public static int AssignCdnratoJson(Gstr1 gstr1, Gstr1Json jGSTR1, ref int CurrentProcessRecords, int MaxPayloadRecords)
		{
			int ReturnNumberOfRecords = 0;
			int ItemResult3_num = 0;
			if (gstr1.CreditDebitsRegDealerAmedment?.Count > 0)
			{
				jGSTR1.cdnra = new List<Gstr1Json.Cdnra>();
				foreach (var tmp0 in gstr1.CreditDebitsRegDealerAmedment.Where(x => x.ctlUploadFlag != "U").Select(x => x.CGSTIN).Distinct())
				{
					var ctin = tmp0;
					var ItemResult1 = new Gstr1Json.Cdnra();
					if (ctin == null) ItemResult1.ctin = ctin; else ItemResult1.ctin = ctin?.ToString().Trim();
					
					ItemResult1.nt = new List<Gstr1Json.Cdnra.CdnraNt>();
					// The grouping and ordering match the cdnr builder, and the two original-note
					// fields are part of the key. Two amendments of the same note that differ only
					// in original number or date therefore become separate entries.
					foreach (var tmp1 in gstr1.CreditDebitsRegDealerAmedment.Where(x => (x.ctlUploadFlag != "U")
						         && (x.CGSTIN == ctin))
						.Select(x => new { x.ctlUploadFlag, x.ActionFlag, x.CheckSum, x.OriginalNoteNum, x.OriginalNoteDate, x.NoteType, x.NoteNum, x.NoteDate, x.PreGSTRegime, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue, x.DifferentialPercent, x.PlaceOfSupply, x.ReverseCharge, x.InvoiceType })
						.GroupBy(x => new { x.ActionFlag, x.OriginalNoteNum, x.OriginalNoteDate, x.NoteType, x.NoteNum, x.NoteDate, x.PreGSTRegime, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue, x.DifferentialPercent, x.PlaceOfSupply, x.ReverseCharge, x.InvoiceType }).Select(g => g.First())
						.OrderBy(x => x.NoteType).ThenBy(x => x.NoteDate).ThenBy(x => x.NoteNum))
					{
						// The budget is counted per note. A partly built buyer entry is added only
						// if it already holds a note, and the early return leaves later buyers
						// unprocessed.
						if ((CurrentProcessRecords + 1) > MaxPayloadRecords)
						{
							if (ItemResult1.nt.Count > 0) jGSTR1.cdnra.Add(ItemResult1);
							return ReturnNumberOfRecords;
						}
						CurrentProcessRecords += 1;
						var itemResult = new Gstr1Json.Cdnra.CdnraNt();
						itemResult.chksum = tmp1?.CheckSum ?? "";
						if (ActionFlagAllowedList.Contains(tmp1?.ActionFlag ?? "")) itemResult.flag = tmp1?.ActionFlag ?? "";
						// When OriginalNoteDate is null, ont_dt keeps its default value, the same
						// as nt_dt below.
						if (tmp1.OriginalNoteDate != null) itemResult.ont_dt = tmp1.OriginalNoteDate.Value;
						itemResult.ont_num = tmp1?.OriginalNoteNum?.ToString().Trim() ?? "";
						itemResult.ntty = tmp1?.NoteType ?? "";
						if (tmp1.NoteDate != null) itemResult.nt_dt = tmp1.NoteDate.Value;
						itemResult.nt_num = tmp1?.NoteNum?.ToString().Trim() ?? "";
						itemResult.pos = tmp1?.PlaceOfSupply ?? "";
						itemResult.rchrg = tmp1?.ReverseCharge ?? "";
						itemResult.inv_typ = tmp1?.InvoiceType ?? "";
						itemResult.val = (double) (tmp1?.InvoiceValue ?? 0);
						itemResult.diff_percent = tmp1?.DifferentialPercent ?? 0;
						
						itemResult.itms = new List<Gstr1Json.Cdnra.CdnraNt.CdnraItm>();
						// Line numbering restarts at 1 for every amended note.
						ItemResult3_num = 1;
						foreach (var tmp2 in gstr1.CreditDebitsRegDealerAmedment.Where(x => (x.ctlUploadFlag != "U")
						                                                            && (x.ActionFlag == tmp1.ActionFlag)
						                                                            && (x.OriginalNoteNum == tmp1.OriginalNoteNum)
						                                                            && (x.OriginalNoteDate == tmp1.OriginalNoteDate)
						                                                            && (x.CGSTIN == ctin)
						                                                            && (x.NoteType == tmp1.NoteType)
						                                                            && (x.NoteNum == tmp1.NoteNum)
						                                                            && (x.NoteDate == tmp1.NoteDate)
						                                                            && (x.PreGSTRegime == tmp1.PreGSTRegime)
						                                                            && (x.InvoiceNum == tmp1.InvoiceNum)
						                                                            && (x.InvoiceDate == tmp1.InvoiceDate)
						                                                            && (x.InvoiceValue == tmp1.InvoiceValue)
						                                                            && (x.DifferentialPercent == tmp1.DifferentialPercent)
						                                                            && (x.PlaceOfSupply == tmp1.PlaceOfSupply)
						                                                            && (x.ReverseCharge == tmp1.ReverseCharge)
						                                                            && (x.InvoiceType == tmp1.InvoiceType)).OrderBy(x => x.LineNo))
						{
							var Item3 = new Gstr1Json.Cdnra.CdnraNt.CdnraItm();
							// Line numbering follows the cdnr rule: LineNo unless it is null or 0,
							// otherwise the running counter.
							if (tmp2?.LineNo == null || (tmp2?.LineNo ?? 0) == 0) Item3.num = ItemResult3_num;
							else Item3.num = tmp2?.LineNo ?? ItemResult3_num;
							Item3.itm_det = new Gstr1Json.Cdnra.CdnraNt.CdnraItm.CdnraItmDet();
							Item3.itm_det.camt = (double) (tmp2?.CGSTAmt ?? 0);
							Item3.itm_det.csamt = (double) (tmp2?.InvCessAmt ?? 0);
							Item3.itm_det.iamt = (double) (tmp2?.IGSTAmt ?? 0);
							Item3.itm_det.rt = (double) (tmp2?.Rate ?? 0);
							Item3.itm_det.samt = (double) (tmp2?.SGSTAmt ?? 0);
							Item3.itm_det.txval = (double) (tmp2?.TaxableValue ?? 0);
							// This marks the amendment row as carried into the payload, the same
							// as the other builders.
							tmp2.PayLoadGeneratedFlag = 1;
							itemResult.itms.Add(Item3);
							ItemResult3_num++;
							ReturnNumberOfRecords++;
						}

						ItemResult1.nt.Add(itemResult);
					}

					jGSTR1.cdnra.Add(ItemResult1);
				}
			}

			// The total covers only this section's line items, so the caller gets a separate count
			// for each section.
			return ReturnNumberOfRecords;
		}
		
	}
}
