/*
 * Copies the HSN summary, unregistered credit/debit note, ITC reversal and ISD rows of a Gstr2
 * model into the hsnsum, cdnur, itc_rvsl and isd sections of a Gstr2Json. Each method acts only
 * when its source list has at least one row, and then replaces the target list; otherwise the
 * target is left untouched. The HSN, CDNUR and ISD steps turn flat rows into header entries with
 * nested detail lists by matching header fields, while ITC reversal writes one entry per row.
 * Every step except ISD skips rows that have an upload flag but no action flag, and action flags
 * are copied only when ActionFlagAllowedList contains them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvviTo.JsonModels;

namespace EvviTo.Core
{
	public static partial class GSTR2Tools 
	{
		#region Assign Hsnsum
		/// <summary>
		/// Groups HSN rows by their ActionFlag and CheckSum pair, so each pair becomes one hsnsum
		/// entry whose det list holds that pair's rows. gstr2 must not be null.
		/// </summary>
		public static int AssignHsnSactoJson(Gstr2 gstr2, Gstr2Json jGSTR2)
		{
			int recordCount = 0;		
			int serialnumber = 0;
			if (gstr2.HsnSummary?.Count > 0)
			{
				jGSTR2.hsnsum = new List<Gstr2Json.Hsnsum>();
				// Distinct on the anonymous pair compares both values, so rows with the same
				// checksum but different flags form separate entries.
				var ddHSN = gstr2.HsnSummary.Select(x => new { x.ActionFlag, x.CheckSum }).Distinct();
				foreach (var hsndet in ddHSN)
				{
					// Both counters restart for each group, so det numbering and the emptiness
					// check below apply per entry.
					recordCount = 0;
					serialnumber = 1;
					Gstr2Json.Hsnsum hsninvoice = new Gstr2Json.Hsnsum();
					foreach (Gstr2.HsnSum hsnsumlist in gstr2.HsnSummary.Where(x => x.ActionFlag == hsndet.ActionFlag && x.CheckSum == hsndet.CheckSum).OrderBy(x => x.LineNo))
					{
						if (string.IsNullOrEmpty(hsnsumlist.ctlUploadFlag) || !string.IsNullOrEmpty(hsnsumlist.ActionFlag))	//20231012: Modified to exclude In_Valid records. That is upload_flag = N and Action_flag = ''
						{
							// Header fields and the det list are set from the first row that
							// passes the filter; every row in the group shares the same flag and
							// checksum, so later rows would give the same header.
							if (recordCount == 0)
							{
								hsninvoice.chksum = hsnsumlist?.CheckSum ?? "";
								if (ActionFlagAllowedList.Contains(hsnsumlist?.ActionFlag ?? ""))
								{
									hsninvoice.flag = hsnsumlist?.ActionFlag ?? "";
								}
								hsninvoice.det = new List<Gstr2Json.Hsnsum.Det>();
							}
							Gstr2Json.Hsnsum.Det hsndet1 = new Gstr2Json.Hsnsum.Det();
							hsndet1.camt = hsnsumlist?.CGSTAmt ?? 0;
							hsndet1.csamt = hsnsumlist?.InvCessAmt ?? 0;
							hsndet1.desc = hsnsumlist?.Description?.Trim() ?? "";
							hsndet1.hsn_sc = hsnsumlist?.HsnSac?.Trim() ?? "";
							hsndet1.iamt = hsnsumlist?.IGSTAmt ?? 0;
							// The serial number is used only when LineNo yields null; a stored 0
							// is written as 0, unlike the import and B2B steps, which replace 0
							// with the position.
							hsndet1.num = hsnsumlist?.LineNo ?? serialnumber;
							hsndet1.qty = hsnsumlist?.Quantity ?? 0;
							hsndet1.samt = hsnsumlist?.SGSTAmt ?? 0;
							hsndet1.txval = hsnsumlist?.TaxableValue ?? 0;
							hsndet1.uqc = hsnsumlist?.UnitofMeasure ?? "";
							hsndet1.val = hsnsumlist?.TotalValue ?? 0;
							hsninvoice.det.Add(hsndet1);
							serialnumber++;
							recordCount++;
						}
					}
					// A group whose rows were all filtered out is dropped, so it never reaches the
					// output with a null det list.
					if (recordCount > 0) jGSTR2.hsnsum.Add(hsninvoice);
				}
			}
			return recordCount;
		}
		#endregion

		#region Assign CDNUR
		/// <summary>
		/// Returns the number of cdnur entries written. Each distinct combination of the twelve
		/// header fields is one entry, so two rows of one note that differ in, say, Reason give two
		/// entries.
		/// </summary>
		public static int AssignCdnUrtoJson(Gstr2 gstr2, Gstr2Json jGSTR2)
		{		
			int recordcount = 0;                //20231012 added to capture the record count.
			int serialnumber = 0;                 //20231012 added this to add the serial number.
			if (gstr2.CreditDebitsUnregister?.Count > 0)
			{
				jGSTR2.cdnur = new List<Gstr2Json.Cdnur>();
				// Ordering by RTIN, NoteType, NoteDate and NoteNum fixes the output order;
				// Distinct alone gives no stable order.
				var invoices = gstr2.CreditDebitsUnregister.Where(x => (string.IsNullOrEmpty(x.ctlUploadFlag) || !string.IsNullOrEmpty(x.ActionFlag)))
									  .Select(x => new { x.ctlUploadFlag, x.ActionFlag, x.CheckSum, x.RTIN, x.NoteType, x.NoteNum, x.NoteDate, x.Reason, x.PreGSTRegime, x.InvoiceNum, x.InvoiceDate, x.NoteValue }).Distinct().OrderBy(x => x.RTIN)
									  .ThenBy(x => x.NoteType).ThenBy(x => x.NoteDate).ThenBy(x => x.NoteNum);

				foreach (var cdnur in invoices)
				{
					Gstr2Json.Cdnur gstr2cdnur = new Gstr2Json.Cdnur();
					gstr2cdnur.chksum = cdnur.CheckSum ?? "";
					if (ActionFlagAllowedList.Contains(cdnur.ActionFlag ?? ""))
					{
						gstr2cdnur.flag = cdnur.ActionFlag ?? "";
					}
					gstr2cdnur.rtin = cdnur.RTIN ?? "";
					gstr2cdnur.ntty = cdnur.NoteType ?? "";
					gstr2cdnur.nt_num = cdnur.NoteNum ?? "";
					if (cdnur.NoteDate != null) gstr2cdnur.nt_dt = (DateTime)cdnur.NoteDate;
					gstr2cdnur.rsn = cdnur.Reason ?? "";
					gstr2cdnur.p_gst = cdnur.PreGSTRegime ?? "";
					gstr2cdnur.inum = cdnur.InvoiceNum ?? "";
					if (cdnur.InvoiceDate != null) gstr2cdnur.idt = (DateTime)cdnur.InvoiceDate;
					gstr2cdnur.val = cdnur.NoteValue ?? 0;

					gstr2cdnur.itms = new List<Gstr2Json.Cdnur.Itm8>();
					// Numbering restarts at 1 for each note.
					serialnumber = 1;
					// Items are matched on all twelve header fields, including ctlUploadFlag and
					// ActionFlag, so they pass the same filter as their header. Equality holds for
					// null on both sides, so rows with null dates or numbers still match. Example:
					// rows A and B of note N1 and row C of note N2 give two entries with 2 and 1
					// items, and the method returns 2.
					foreach (var lineitem in gstr2.CreditDebitsUnregister.Where(x => x.ctlUploadFlag == cdnur.ctlUploadFlag && x.ActionFlag == cdnur.ActionFlag && x.CheckSum == cdnur.CheckSum && x.RTIN == cdnur.RTIN 
					&& x.NoteType == cdnur.NoteType && x.NoteNum == cdnur.NoteNum && x.NoteDate == cdnur.NoteDate && x.Reason == cdnur.Reason && x.PreGSTRegime == cdnur.PreGSTRegime
					&& x.InvoiceNum == cdnur.InvoiceNum && x.InvoiceDate == cdnur.InvoiceDate && x.NoteValue == cdnur.NoteValue).Select(x => new { x.LineNo, x.Rate, x.TaxableValue, x.IGSTAmt, x.CGSTAmt,
							 x.SGSTAmt, x.InvCessAmt, x.ITCEligibilityType, x.TotalITCAvailableCess, x.TotalITCAvailableCGST, x.TotalITCAvailableSGST, x.TotalITCAvailableIGST }).OrderBy(x => x.LineNo))
					{
						Gstr2Json.Cdnur.Itm8 gstr2cdnuritm = new Gstr2Json.Cdnur.Itm8();
						gstr2cdnuritm.num = lineitem?.LineNo ?? serialnumber;
						gstr2cdnuritm.itc = new Gstr2Json.Cdnur.Itc4();
						gstr2cdnuritm.itc.tx_c = lineitem?.TotalITCAvailableCGST ?? 0;
						gstr2cdnuritm.itc.tx_s = lineitem?.TotalITCAvailableSGST ?? 0;
						gstr2cdnuritm.itc.tx_i = lineitem?.TotalITCAvailableIGST ?? 0;
						gstr2cdnuritm.itc.tx_cs = lineitem?.TotalITCAvailableCess ?? 0;
						gstr2cdnuritm.itc.elg = lineitem?.ITCEligibilityType ?? "";
						gstr2cdnuritm.itm_det = new Gstr2Json.Cdnur.ItmDet4();
						gstr2cdnuritm.itm_det.txval = lineitem?.TaxableValue ?? 0;
						gstr2cdnuritm.itm_det.camt = lineitem?.CGSTAmt ?? 0;
						gstr2cdnuritm.itm_det.samt = lineitem?.SGSTAmt ?? 0;
						gstr2cdnuritm.itm_det.csamt = lineitem?.InvCessAmt ?? 0;
						gstr2cdnuritm.itm_det.iamt = lineitem?.IGSTAmt ?? 0;
						gstr2cdnuritm.itm_det.rt = lineitem?.Rate ?? 0;
						gstr2cdnur.itms.Add(gstr2cdnuritm);
						serialnumber++;
					}
					jGSTR2.cdnur.Add(gstr2cdnur);
					recordcount++;              //20231012 added to capture the record count.
				}
			}
			return recordcount;
		}
		#endregion

		#region Assign ITC Reversal
		/// <summary>
		/// Writes one itc_rvsl entry per filtered row, ordered by Id, and returns how many were
		/// written.
		/// </summary>
		public static int AssignITCReversaltoJson(Gstr2 gstr2, Gstr2Json jGSTR2)
		{
			int recordCount = 0;
			if (gstr2.ItcReversal?.Count > 0)
			{
				jGSTR2.itc_rvsl = new List<Gstr2Json.ItcRvsl>();
				foreach (Gstr2.ITCReversal gstr2itcreversal in gstr2.ItcReversal.Where(x => (string.IsNullOrEmpty(x.ctlUploadFlag) || !string.IsNullOrEmpty(x.ActionFlag))).OrderBy(x => x.Id))
				{
					Gstr2Json.ItcRvsl itcreversal = new Gstr2Json.ItcRvsl();
					if (ActionFlagAllowedList.Contains(gstr2itcreversal?.ActionFlag ?? ""))
					{
						itcreversal.flag = gstr2itcreversal?.ActionFlag ?? "";
					}
					itcreversal.chksum = gstr2itcreversal?.CheckSum ?? "";
					// Source and target names differ: Rule372 fields fill rule2_2, Rule421m fill
					// rule7_1_m, Rule422a fill rule7_2_a, Rule422b fill rule7_2_b and Rule431h
					// fill rule8_1_h. Keep these pairings when adding fields.
					itcreversal.rule2_2 = new Gstr2Json.ItcRvsl.RuleTaxes();
					itcreversal.rule2_2.camt = gstr2itcreversal?.Rule372CGSTAmt ?? 0;
					itcreversal.rule2_2.csamt = gstr2itcreversal?.Rule372InvCessAmt ?? 0;
					itcreversal.rule2_2.iamt = gstr2itcreversal?.Rule372IGSTAmt ?? 0;
					itcreversal.rule2_2.samt = gstr2itcreversal?.Rule372SGSTAmt ?? 0;

					itcreversal.rule7_1_m = new Gstr2Json.ItcRvsl.RuleTaxes();
					itcreversal.rule7_1_m.camt = gstr2itcreversal?.Rule421mCGSTAmt ?? 0;
					itcreversal.rule7_1_m.csamt = gstr2itcreversal?.Rule421mInvCessAmt ?? 0;
					itcreversal.rule7_1_m.iamt = gstr2itcreversal?.Rule421mIGSTAmt ?? 0;
					itcreversal.rule7_1_m.samt = gstr2itcreversal?.Rule421mSGSTAmt ?? 0;

					itcreversal.rule7_2_a = new Gstr2Json.ItcRvsl.RuleTaxes();
					itcreversal.rule7_2_a.camt = gstr2itcreversal?.Rule422aCGSTAmt ?? 0;
					itcreversal.rule7_2_a.csamt = gstr2itcreversal?.Rule422aInvCessAmt ?? 0;
					itcreversal.rule7_2_a.iamt = gstr2itcreversal?.Rule422aIGSTAmt ?? 0;
					itcreversal.rule7_2_a.samt = gstr2itcreversal?.Rule422aSGSTAmt ?? 0;

					itcreversal.rule7_2_b = new Gstr2Json.ItcRvsl.RuleTaxes();
					itcreversal.rule7_2_b.camt = gstr2itcreversal?.Rule422bCGSTAmt ?? 0;
					itcreversal.rule7_2_b.csamt = gstr2itcreversal?.Rule422bInvCessAmt ?? 0;
					itcreversal.rule7_2_b.iamt = gstr2itcreversal?.Rule422bIGSTAmt ?? 0;
					itcreversal.rule7_2_b.samt = gstr2itcreversal?.Rule422bSGSTAmt ?? 0;

					itcreversal.rule8_1_h = new Gstr2Json.ItcRvsl.RuleTaxes();
					itcreversal.rule8_1_h.camt = gstr2itcreversal?.Rule431hCGSTAmt ?? 0;
					itcreversal.rule8_1_h.csamt = gstr2itcreversal?.Rule431hInvCessAmt ?? 0;
					itcreversal.rule8_1_h.iamt = gstr2itcreversal?.Rule431hIGSTAmt ?? 0;
					itcreversal.rule8_1_h.samt = gstr2itcreversal?.Rule431hSGSTAmt ?? 0;

					itcreversal.revitc = new Gstr2Json.ItcRvsl.RuleTaxes();
					itcreversal.revitc.camt = gstr2itcreversal?.RevItcCGSTAmt ?? 0;
					itcreversal.revitc.csamt = gstr2itcreversal?.RevItcInvCessAmt ?? 0;
					itcreversal.revitc.iamt = gstr2itcreversal?.RevItcIGSTAmt ?? 0;
					itcreversal.revitc.samt = gstr2itcreversal?.RevItcSGSTAmt ?? 0;

					itcreversal.other = new Gstr2Json.ItcRvsl.RuleTaxes();
					itcreversal.other.camt = gstr2itcreversal?.OtherCGSTAmt ?? 0;
					itcreversal.other.csamt = gstr2itcreversal?.OtherInvCessAmt ?? 0;
					itcreversal.other.iamt = gstr2itcreversal?.OtherIGSTAmt ?? 0;
					itcreversal.other.samt = gstr2itcreversal?.OtherSGSTAmt ?? 0;
					jGSTR2.itc_rvsl.Add(itcreversal);
					recordCount++;
				}
			}
			return recordCount;
		}
		#endregion

		#region Assign ISD
		/// <summary>
		/// Groups ISD rows by Gstin, one isd entry per distinct value, with documents ordered by
		/// type, date and number. No upload filter is applied here, and recordCount is never
		/// increased, so the method returns 0.
		/// </summary>
		public static int AssignISDtoJson(Gstr2 gstr2, Gstr2Json jgstr2)
		{
			int recordCount = 0;
			if (gstr2.IsdDetail?.Count > 0)
			{
				jgstr2.isd = new List<Gstr2Json.Isd>();
				foreach (string IsdCTin in gstr2.IsdDetail.Select(x => x.Gstin).Distinct())
				{
					Gstr2Json.Isd isddetail = new Gstr2Json.Isd();
					isddetail.ctin = IsdCTin;
					isddetail.doclist = new List<Gstr2Json.Isd.DocList>();
					foreach (Gstr2.IsdDtls isdlist in gstr2.IsdDetail.Where(x => x.Gstin == IsdCTin).OrderBy(x => x.DocType).ThenBy(x => x.DocDate).ThenBy(x => x.DocNum))
					{
						Gstr2Json.Isd.DocList doclist = new Gstr2Json.Isd.DocList();
						doclist.chksum = isdlist?.CheckSum ?? "";
						// cfs is set on the parent for each document, so the entry keeps the value
						// from the last document in sort order.
						isddetail.cfs = isdlist?.CounterPartyFilingStatus ?? "";
						// A null DocDate leaves docdt at its default value.
						if (isdlist.DocDate != null)
						{
							doclist.docdt = (DateTime)isdlist.DocDate;
						}
						doclist.docnum = isdlist?.DocNum ?? "";
						doclist.isd_docty = isdlist?.DocType ?? "";
						// Only the first character of EligibleForITC is sent; a null or empty
						// value leaves itc_elg unset.
						if (!string.IsNullOrEmpty(isdlist.EligibleForITC))
						{
							doclist.itc_elg = isdlist.EligibleForITC.Substring(0, 1);
						}
						doclist.aspd = isdlist.ReturnPeriod ?? "";
						doclist.atyp = isdlist.AmendmentType ?? "";
						doclist.iamt = isdlist?.IGSTAmt ?? 0;
						doclist.cess = isdlist?.CessAmt ?? 0;
						doclist.camt = isdlist?.CGSTAmt ?? 0;
						doclist.samt = isdlist?.SGSTAmt ?? 0;
						isddetail.doclist.Add(doclist);
					}
					jgstr2.isd.Add(isddetail);
				}
			}
			return recordCount;
		}
		#endregion
	}
}
