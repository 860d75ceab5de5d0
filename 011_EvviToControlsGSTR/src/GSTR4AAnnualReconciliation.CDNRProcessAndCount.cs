/*
 * Rebuilds the CDNR reconciliation views from two in-memory sources: purchase register rows and
 * auto-filled CDNR rows, each already carrying a ReconcilationFlag. Rows are grouped by flag, and
 * each auto-filled row is paired with a register row of the same flag. Per-field mismatch flags,
 * supplier names and filing periods are written onto the shared row objects, and the tab headers
 * get counts. The new collections hold the same objects as DataSourcePurchaseReg and
 * DataSourceAutoFillCDNR, so every change made here also shows through those sources. The replace
 * handlers search CdnrProbableMatch and CdnrMismatch as built here, so they can act only on
 * register rows this method has paired.
 */
using GenerateUDIN;
using Newtonsoft.Json;
using Syncfusion.DocIO;
using Syncfusion.DocIO.DLS;
using Syncfusion.DocToPDFConverter;
using Syncfusion.Pdf;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.XlsIO;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.Entity;
using System.Data.OleDb;
using System.IO.Compression;
using System.IO.Packaging;
using System.Linq;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Markup;
using EvviTo.Controls.Common;
using EvviTo.Core;
using static EvviTo.Core.AnnualPurchaseRegisterModel;
using static EvviTo.Core.SharedModel;

namespace EvviTo.Controls.GSTR
{
	/// <summary>
	/// Interaction logic for GSTR4AAnnualReconciliation.xaml
	/// </summary>
	public partial class GSTR4AAnnualReconciliation : ApiUCBase
	{

		/// <summary>
		/// Builds the six CDNR tabs (exact, partial, probable, mismatch, not in purchase register,
		/// not in GSTR-4A) from ReconcilationFlag values already set on both sources, then writes
		/// the visible counts into the tab headers. Each await Task.Delay(20) between stages yields
		/// to the dispatcher so the new progress text can paint before the next synchronous block
		/// runs.
		/// </summary>
		private async Task ProcessCDNRDataAndCount()
		{
			// Any exception is logged and the method returns, so tabs rebuilt before the failure
			// keep their new contents and later tabs keep whatever they held before.
			try
			{
				// When the register is not loaded, this block is skipped and CdnrNotInGstr4A is
				// not reassigned. The Not in GSTR-4A tab and its header count then keep the rows
				// from the previous run.
				if (DataSourcePurchaseReg != null)
				{
					// The text is set before the pause below, so it is on screen while the
					// synchronous filtering and name lookups block the UI thread.
					ProgressPanel.progressText = "Getting CDNR Records Not in GSTR4A...";
					await Task.Delay(20);
					// Flag 7 marks purchase register rows with no GSTR-4A counterpart; only debit
					// ("D") and credit ("C") notes belong here, so invoice rows with the same flag
					// are left out.
					CdnrNotInGstr4A = new ObservableCollection<AnnualPurchaseRegisterInfo>(DataSourcePurchaseReg.Where((AnnualPurchaseRegisterInfo pr) => pr.ReconcilationFlag == 7 && (pr.DocumentType == "D" || pr.DocumentType == "C")).ToList());
					// Name filling needs the database context; without it the rows are still
					// listed, only with blank supplier names.
					if (CdnrNotInGstr4A != null && SearchTaxPayerDBContext != null)
					{
						// Only properties of each row change inside this loop, not the collection
						// itself. Enumerating the ObservableCollection while filling names
						// therefore does not throw a collection-modified exception.
						foreach (AnnualPurchaseRegisterInfo itemCdnrNotIn4A in CdnrNotInGstr4A)
						{
							// A name already present is never overwritten. Trader name is
							// preferred, and legal name is used only when the trader name is null
							// or empty, so a master row with both blank yields an empty string,
							// not null.
							if (string.IsNullOrEmpty(itemCdnrNotIn4A.TradeName))
							{
								// The GSTIN comparison trims and upper-cases both sides, so "
								// 27abc" and "27ABC" hit the same master row. The lookup is also
								// restricted to the current TaxPayerID, so another client's master
								// list is never used.
								GSTINMasterList gSTINMasterList = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault((GSTINMasterList x) => x.TPClientId == TaxPayerID && x.GSTIN.Trim().ToUpper() == itemCdnrNotIn4A.SupplierGstin.Trim().ToUpper());
								// With no master row for this client and GSTIN, TradeName stays
								// null or empty. The row shows a blank name and is looked up again
								// on the next run, because the IsNullOrEmpty test still passes.
								if (gSTINMasterList != null)
								{
									if (!string.IsNullOrEmpty(gSTINMasterList.TraderName))
									{
										itemCdnrNotIn4A.TradeName = (gSTINMasterList.TraderName ?? "");
									}
									else
									{
										// A blank trader name falls back to the legal name. A null
										// legal name becomes an empty string, which still counts
										// as missing, so the lookup is retried on every later run.
										itemCdnrNotIn4A.TradeName = (gSTINMasterList.LegalName ?? "");
									}
								}
							}
						}
					}
				}
				// Every stage below reads DataSourcePurchaseReg without a null check, so these
				// stages expect the purchase register to be loaded whenever auto-filled CDNR data
				// is present.
				if (DataSourceAutoFillCDNR != null)
				{
					// Everything from here to the end of this block depends on the auto-filled
					// data. If DataSourceAutoFillCDNR is null, none of the five auto-filled tabs
					// is reassigned, and their headers show counts from whatever collections they
					// held before.
					ProgressPanel.progressText = "Getting CDNR Exact Match Records...";
					await Task.Delay(20);
					// Each matched tab holds pairs: the auto-filled row first, then its purchase
					// register row directly after it. The grid relies on that adjacency to show
					// the two sides together.
					CdnrExactMatch = new ObservableCollection<AnnualPurchaseRegisterInfo>();
					// Auto-filled rows with an empty supplier GSTIN are dropped, because every
					// pairing and name lookup below keys on it. Sorting by GSTIN, date and number
					// gives a stable order across runs.
					List<AnnualPurchaseRegisterInfo> list = (from x in DataSourceAutoFillCDNR.Where((AnnualPurchaseRegisterInfo x) => x.ReconcilationFlag == 1 && !string.IsNullOrEmpty(x.SupplierGstin))
						orderby x.SupplierGstin, x.DocumentDate, x.DocumentNumber
						select x).ToList();
					// ToList returns an empty list rather than null when no row has flag 1. The
					// loop then runs zero times and the exact-match tab ends up empty.
					if (list != null)
					{
						// For each auto-filled row the steps are: find a register partner, fill
						// the auto-filled row's name, add it, then fill the partner's name, copy
						// the filing period and add the partner. Keeping that order is what places
						// each partner directly after its row, and the later stages follow the
						// same sequence.
						foreach (AnnualPurchaseRegisterInfo CdnrExactMatchInvItem in list)
						{
							// An exact match is found by same flag, GSTIN and document number
							// (trimmed, case-insensitive) plus the same document type.
							// FirstOrDefault takes the first candidate, so if two register rows
							// share these keys, both auto-filled rows pair with the same register
							// row and it is added twice.
							AnnualPurchaseRegisterInfo CdnrExactMatchInvItmPR = DataSourcePurchaseReg.FirstOrDefault((AnnualPurchaseRegisterInfo x) => x.ReconcilationFlag == 1 && x.SupplierGstin.ToString().Trim().ToUpper() == CdnrExactMatchInvItem.SupplierGstin.ToString().Trim().ToUpper() && x.DocumentNumber.ToString().Trim().ToUpper() == CdnrExactMatchInvItem.DocumentNumber.ToString().Trim().ToUpper() && x.DocumentType == CdnrExactMatchInvItem.DocumentType);
							// This pairing ignores date and amounts and relies only on both sides
							// already carrying flag 1. Two rows can therefore sit together in this
							// tab even when their amounts or dates differ.
							if (string.IsNullOrEmpty(CdnrExactMatchInvItem.TradeName))
							{
								// The exact stage makes a single trimmed, case-folded lookup with
								// legal-name fallback. Unlike the mismatch, partial and probable
								// stages, it has no earlier exact-GSTIN attempt that takes only
								// the trader name.
								GSTINMasterList tdpiClients = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault((GSTINMasterList x) => x.TPClientId == TaxPayerID && x.GSTIN.Trim().ToUpper() == CdnrExactMatchInvItem.SupplierGstin.Trim().ToUpper());
								if (tdpiClients != null)
								{
									if (!string.IsNullOrEmpty(tdpiClients.TraderName))
									{
										CdnrExactMatchInvItem.TradeName = (tdpiClients.TraderName ?? "");
									}
									else
									{
										CdnrExactMatchInvItem.TradeName = (tdpiClients.LegalName ?? "");
									}
								}
							}
							// The auto-filled row is listed even when no register partner is
							// found, so a row can appear without a pair.
							CdnrExactMatch.Add(CdnrExactMatchInvItem);
							// A null partner means no flag-1 register row shares this GSTIN,
							// number and type. Only the auto-filled row is listed, and nothing is
							// copied to the register side.
							if (CdnrExactMatchInvItmPR != null)
							{
								// The partner's name is filled on its own, because the register
								// row keeps its own TradeName. A name on the auto-filled row is
								// never passed to its partner.
								if (string.IsNullOrEmpty(CdnrExactMatchInvItmPR.TradeName))
								{
									GSTINMasterList tdpiClients2 = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault((GSTINMasterList x) => x.TPClientId == TaxPayerID && x.GSTIN.Trim().ToUpper() == CdnrExactMatchInvItmPR.SupplierGstin.Trim().ToUpper());
									if (tdpiClients2 != null)
									{
										if (!string.IsNullOrEmpty(tdpiClients2.TraderName))
										{
											CdnrExactMatchInvItmPR.TradeName = (tdpiClients2.TraderName ?? "");
										}
										else
										{
											CdnrExactMatchInvItmPR.TradeName = (tdpiClients2.LegalName ?? "");
										}
									}
								}
								// The return period from the auto-filled side is copied onto the
								// register row so the grid can show when the supplier reported it.
								CdnrExactMatchInvItmPR.FilingPeriodInAnx2 = CdnrExactMatchInvItem.FilingPeriod;
								// The same register object can be returned for several auto-filled
								// rows. Its FilingPeriodInAnx2 then holds the period of the last
								// auto-filled row that paired with it, since each pairing
								// overwrites it.
								CdnrExactMatch.Add(CdnrExactMatchInvItmPR);
							}
						}
					}
					// Flag 5 rows come only from the auto-filled source, so this tab has no pairs
					// and no mismatch flags. The only change made to its rows is filling in
					// missing supplier names.
					ProgressPanel.progressText = "Getting CDNR Not in Purchase Register Records...";
					await Task.Delay(20);
					// Flag 5 marks auto-filled notes absent from the purchase register. No GSTIN
					// filter is applied here, unlike the paired tabs, so rows with an empty GSTIN
					// still appear, and their name lookup compares against an empty GSTIN.
					CdnrNotInPurchaseRegister = new ObservableCollection<AnnualPurchaseRegisterInfo>(DataSourceAutoFillCDNR.Where((AnnualPurchaseRegisterInfo x) => x.ReconcilationFlag == 5));
					// The collection is built from a Where query and is never null, so this check
					// always passes. An empty result just leaves the tab empty.
					if (CdnrNotInPurchaseRegister != null)
					{
						foreach (AnnualPurchaseRegisterInfo itemCdnrNotInPR in CdnrNotInPurchaseRegister)
						{
							if (string.IsNullOrEmpty(itemCdnrNotInPR.TradeName))
							{
								// The same name rule as the other stages applies: trimmed,
								// case-folded GSTIN within the current TaxPayerID, trader name
								// first, then legal name.
								GSTINMasterList tdpiClients3 = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault((GSTINMasterList x) => x.TPClientId == TaxPayerID && x.GSTIN.Trim().ToUpper() == itemCdnrNotInPR.SupplierGstin.Trim().ToUpper());
								if (tdpiClients3 != null)
								{
									if (!string.IsNullOrEmpty(tdpiClients3.TraderName))
									{
										itemCdnrNotInPR.TradeName = (tdpiClients3.TraderName ?? "");
									}
									else
									{
										itemCdnrNotInPR.TradeName = (tdpiClients3.LegalName ?? "");
									}
								}
							}
						}
					}
					// Flag 4 rows are paired with a flag-4 register row by keys only and then
					// compared field by field. The partial and probable stages below repeat the
					// same reset, name-fill, compare and add sequence. They differ only in how the
					// partner is found.
					ProgressPanel.progressText = "Getting CDNR Mismatch Records...";
					await Task.Delay(20);
					// For the mismatch tab, each auto-filled row carries per-field flags: 0 means
					// the field agrees with the paired register row, 2 means it differs.
					CdnrMismatch = new ObservableCollection<AnnualPurchaseRegisterInfo>();
					// Rows with an empty GSTIN are dropped here, as in the exact stage. A flag-4
					// auto-filled note without a GSTIN therefore appears in none of the tabs this
					// method builds.
					List<AnnualPurchaseRegisterInfo> list2 = (from x in DataSourceAutoFillCDNR.Where((AnnualPurchaseRegisterInfo x) => x.ReconcilationFlag == 4 && !string.IsNullOrEmpty(x.SupplierGstin))
						orderby x.SupplierGstin, x.DocumentDate, x.DocumentNumber
						select x).ToList();
					if (list2 != null)
					{
						foreach (AnnualPurchaseRegisterInfo CdnrMismatchInvItem in list2)
						{
							// Pairing here uses only GSTIN, number and type, so the amounts and
							// date may differ and are then flagged below.
							AnnualPurchaseRegisterInfo CdnrMismatchInvItmPR = DataSourcePurchaseReg.FirstOrDefault((AnnualPurchaseRegisterInfo x) => x.ReconcilationFlag == 4 && x.SupplierGstin.ToString().Trim().ToUpper() == CdnrMismatchInvItem.SupplierGstin.ToString().Trim().ToUpper() && x.DocumentNumber.ToString().Trim().ToUpper() == CdnrMismatchInvItem.DocumentNumber.ToString().Trim().ToUpper() && x.DocumentType == CdnrMismatchInvItem.DocumentType);
							// All flags are reset first because rows are reused across runs and
							// may carry values from an earlier reconciliation.
							CdnrMismatchInvItem.CessMismatchFlag = 0;
							CdnrMismatchInvItem.CgstMismatchFlag = 0;
							CdnrMismatchInvItem.DocumentDateMismatchFlag = 0;
							CdnrMismatchInvItem.DocumentNumberMismatchFlag = 0;
							CdnrMismatchInvItem.DocumentTypeMismatchFlag = 0;
							CdnrMismatchInvItem.IgstMismatchFlag = 0;
							CdnrMismatchInvItem.SgstMismatchFlag = 0;
							CdnrMismatchInvItem.SupplierGstinMismatchFlag = 0;
							CdnrMismatchInvItem.TaxableValueMismatchFlag = 0;
							CdnrMismatchInvItem.TotalAmountMismatchFlag = 0;
							CdnrMismatchInvItem.TotalTaxMismatchFlag = 0;
							if (string.IsNullOrEmpty(CdnrMismatchInvItem.TradeName))
							{
								// This first lookup compares GSTINs exactly, without trim or case
								// folding, and takes only the trader name. When it misses or the
								// trader name is blank, the trimmed lookup further down tries
								// again and can fall back to legal name.
								CdnrMismatchInvItem.TradeName = (SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault((GSTINMasterList x) => x.TPClientId == TaxPayerID && x.GSTIN == CdnrMismatchInvItem.SupplierGstin)?.TraderName ?? "");
							}
							// With no register partner, every field is flagged as differing so the
							// whole row highlights.
							if (CdnrMismatchInvItmPR == null)
							{
								// All eleven flags are set, one for each compared field, including
								// number, GSTIN and type. A row without a partner is marked as
								// differing even in fields that have nothing to be compared
								// against.
								CdnrMismatchInvItem.CessMismatchFlag = 2;
								CdnrMismatchInvItem.CgstMismatchFlag = 2;
								CdnrMismatchInvItem.DocumentDateMismatchFlag = 2;
								CdnrMismatchInvItem.DocumentNumberMismatchFlag = 2;
								CdnrMismatchInvItem.DocumentTypeMismatchFlag = 2;
								CdnrMismatchInvItem.IgstMismatchFlag = 2;
								CdnrMismatchInvItem.SgstMismatchFlag = 2;
								CdnrMismatchInvItem.SupplierGstinMismatchFlag = 2;
								CdnrMismatchInvItem.TaxableValueMismatchFlag = 2;
								CdnrMismatchInvItem.TotalAmountMismatchFlag = 2;
								CdnrMismatchInvItem.TotalTaxMismatchFlag = 2;
							}
							else
							{
								// Amounts are compared for exact equality on the nullable values.
								// A null on one side and 0 on the other counts as different, and
								// so does a fraction such as 100.00 against 100.004.
								if (CdnrMismatchInvItem.Cess != CdnrMismatchInvItmPR.Cess)
								{
									// For example, auto-filled Cess 12.50 and register Cess 12.5
									// are equal doubles and keep flag 0. Cess 12.50 against a null
									// register Cess sets flag 2.
									CdnrMismatchInvItem.CessMismatchFlag = 2;
								}
								if (CdnrMismatchInvItem.Cgst != CdnrMismatchInvItmPR.Cgst)
								{
									CdnrMismatchInvItem.CgstMismatchFlag = 2;
								}
								// Dates are not part of the mismatch pairing, so a pair with
								// different dates is expected here and sets this flag.
								if (CdnrMismatchInvItem.DocumentDate != CdnrMismatchInvItmPR.DocumentDate)
								{
									CdnrMismatchInvItem.DocumentDateMismatchFlag = 2;
								}
								// Document number and GSTIN differences ignore case and
								// surrounding spaces, matching the pairing rule, so these two
								// flags stay 0 for any pair found above.
								if (CdnrMismatchInvItem.DocumentNumber.ToString().Trim().ToUpper() != CdnrMismatchInvItmPR.DocumentNumber.ToString().Trim().ToUpper())
								{
									CdnrMismatchInvItem.DocumentNumberMismatchFlag = 2;
								}
								// Pairing already requires an equal DocumentType, so this flag
								// stays 0 for any pair found. It can be 2 only through the
								// no-partner branch above.
								if (CdnrMismatchInvItem.DocumentType != CdnrMismatchInvItmPR.DocumentType)
								{
									CdnrMismatchInvItem.DocumentTypeMismatchFlag = 2;
								}
								if (CdnrMismatchInvItem.Igst != CdnrMismatchInvItmPR.Igst)
								{
									CdnrMismatchInvItem.IgstMismatchFlag = 2;
								}
								if (CdnrMismatchInvItem.Sgst != CdnrMismatchInvItmPR.Sgst)
								{
									CdnrMismatchInvItem.SgstMismatchFlag = 2;
								}
								if (CdnrMismatchInvItem.SupplierGstin.ToString().Trim().ToUpper() != CdnrMismatchInvItmPR.SupplierGstin.ToString().Trim().ToUpper())
								{
									CdnrMismatchInvItem.SupplierGstinMismatchFlag = 2;
								}
								if (CdnrMismatchInvItem.TaxableValue != CdnrMismatchInvItmPR.TaxableValue)
								{
									CdnrMismatchInvItem.TaxableValueMismatchFlag = 2;
								}
								// TotalAmount is not used for pairing in any stage. This flag can
								// therefore be 2 on a pair whose taxable value and taxes all
								// agree.
								if (CdnrMismatchInvItem.TotalAmount != CdnrMismatchInvItmPR.TotalAmount)
								{
									CdnrMismatchInvItem.TotalAmountMismatchFlag = 2;
								}
								if (CdnrMismatchInvItem.TotalTax != CdnrMismatchInvItmPR.TotalTax)
								{
									CdnrMismatchInvItem.TotalTaxMismatchFlag = 2;
								}
							}
							// This runs when the exact-GSTIN lookup above found no row or found a
							// blank trader name. A GSTIN that differs only in case or spaces still
							// finds its master row here, and the legal name is the fallback.
							if (string.IsNullOrEmpty(CdnrMismatchInvItem.TradeName))
							{
								GSTINMasterList tdpiClients5 = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault((GSTINMasterList x) => x.TPClientId == TaxPayerID && x.GSTIN.Trim().ToUpper() == CdnrMismatchInvItem.SupplierGstin.Trim().ToUpper());
								if (tdpiClients5 != null)
								{
									if (!string.IsNullOrEmpty(tdpiClients5.TraderName))
									{
										CdnrMismatchInvItem.TradeName = (tdpiClients5.TraderName ?? "");
									}
									else
									{
										CdnrMismatchInvItem.TradeName = (tdpiClients5.LegalName ?? "");
									}
								}
							}
							CdnrMismatch.Add(CdnrMismatchInvItem);
							if (CdnrMismatchInvItmPR != null)
							{
								if (string.IsNullOrEmpty(CdnrMismatchInvItmPR.TradeName))
								{
									GSTINMasterList tdpiClients6 = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault((GSTINMasterList x) => x.TPClientId == TaxPayerID && x.GSTIN.Trim().ToUpper() == CdnrMismatchInvItmPR.SupplierGstin.Trim().ToUpper());
									if (tdpiClients6 != null)
									{
										if (!string.IsNullOrEmpty(tdpiClients6.TraderName))
										{
											CdnrMismatchInvItmPR.TradeName = (tdpiClients6.TraderName ?? "");
										}
										else
										{
											CdnrMismatchInvItmPR.TradeName = (tdpiClients6.LegalName ?? "");
										}
									}
								}
								CdnrMismatchInvItmPR.FilingPeriodInAnx2 = CdnrMismatchInvItem.FilingPeriod;
								// Only register rows added here can later be found by the mismatch
								// replace handler, which searches CdnrMismatch for flag-4 register
								// rows. A flag-4 register row left unpaired is never overwritten
								// by that handler.
								CdnrMismatch.Add(CdnrMismatchInvItmPR);
							}
						}
					}
					ProgressPanel.progressText = "Getting CDNR Partial Match Records...";
					await Task.Delay(20);
					// Partial pairing compares GSTIN with ToUpper but without Trim, unlike the
					// exact, mismatch and probable pairings. A GSTIN with a stray space on one
					// side finds no partial partner, and the row is flagged as having none.
					CdnrPartialMatch = new ObservableCollection<AnnualPurchaseRegisterInfo>();
					List<AnnualPurchaseRegisterInfo> list3 = (from x in DataSourceAutoFillCDNR.Where((AnnualPurchaseRegisterInfo x) => x.ReconcilationFlag == 2 && !string.IsNullOrEmpty(x.SupplierGstin))
						orderby x.SupplierGstin, x.DocumentDate, x.DocumentNumber
						select x).ToList();
					if (list3 != null)
					{
						// FirstOrDefault returns the first qualifying register row in
						// DataSourcePurchaseReg order, not the one with the closest amounts.
						// Nothing removes a paired register row from the candidates, so one
						// register row can partner several auto-filled rows.
						foreach (AnnualPurchaseRegisterInfo CdnrPartialMatchInvItem in list3)
						{
							// The placeholder object is always replaced by the FirstOrDefault
							// result below, so the result can be null.
							AnnualPurchaseRegisterInfo CdnrPartialMatchInvItmPR = new AnnualPurchaseRegisterInfo();
							// The checkbox is read again for each row, but no await occurs inside
							// this loop, so its value cannot change within a stage. It can change
							// during the pauses between stages, so the partial and probable stages
							// may use different settings in one run.
							bool? isChecked = chkMatchWithRounding.IsChecked;
							// IsChecked is nullable; .Value throws if the checkbox is ever in the
							// indeterminate state, and the catch then ends the whole method.
							if (isChecked.Value)
							{
								// Rounding mode: GSTIN and type must match exactly, ignoring case,
								// and then any one of eight alternatives is accepted. Most
								// alternatives drop one field from the comparison (CGST, IGST,
								// CESS, SGST, total tax or taxable value), while the last two drop
								// the document number or the date instead. One alternative
								// compares only Round/Floor without the one-rupee difference and
								// skips IGST. An amount counts as equal if the rounded values
								// agree, the floors agree, or they are at most 1.0 apart. For
								// example, 1000.40 and 999.60 are 0.8 apart and match, while
								// 1000.0 and 1001.5 do not, because their rounded values (1000 and
								// 1002) differ, their floors (1000 and 1001) differ, and they are
								// 1.5 apart. Nulls count as 0.
								CdnrPartialMatchInvItmPR = DataSourcePurchaseReg.FirstOrDefault((AnnualPurchaseRegisterInfo x) => x.ReconcilationFlag == 2 && x.SupplierGstin.ToUpper() == CdnrPartialMatchInvItem.SupplierGstin.ToUpper() && x.DocumentType == CdnrPartialMatchInvItem.DocumentType && (
									(x.DocumentNumber.Trim().ToUpper() == CdnrPartialMatchInvItem.DocumentNumber.Trim().ToUpper() && x.DocumentDate == CdnrPartialMatchInvItem.DocumentDate && (Math.Round(x?.TaxableValue ?? 0.0) == Math.Round(CdnrPartialMatchInvItem?.TaxableValue ?? 0.0) || Math.Floor(x?.TaxableValue ?? 0.0) == Math.Floor(CdnrPartialMatchInvItem?.TaxableValue ?? 0.0) || Math.Abs((x.TaxableValue ?? 0.0) - (CdnrPartialMatchInvItem.TaxableValue ?? 0.0)) <= 1.0) && (Math.Round(x?.TotalTax ?? 0.0) == Math.Round(CdnrPartialMatchInvItem?.TotalTax ?? 0.0) || Math.Floor(x?.TotalTax ?? 0.0) == Math.Floor(CdnrPartialMatchInvItem?.TotalTax ?? 0.0) || Math.Abs((x.TotalTax ?? 0.0) - (CdnrPartialMatchInvItem.TotalTax ?? 0.0)) <= 1.0) && (Math.Round(x?.Igst ?? 0.0) == Math.Round(CdnrPartialMatchInvItem?.Igst ?? 0.0) || Math.Floor(x?.Igst ?? 0.0) == Math.Floor(CdnrPartialMatchInvItem?.Igst ?? 0.0) || Math.Abs((x.Igst ?? 0.0) - (CdnrPartialMatchInvItem.Igst ?? 0.0)) <= 1.0) && (Math.Round(x?.Cess ?? 0.0) == Math.Round(CdnrPartialMatchInvItem?.Cess ?? 0.0) || Math.Floor(x?.Cess ?? 0.0) == Math.Floor(CdnrPartialMatchInvItem?.Cess ?? 0.0) || Math.Abs((x.Cess ?? 0.0) - (CdnrPartialMatchInvItem.Cess ?? 0.0)) <= 1.0) && (Math.Round(x?.Cgst ?? 0.0) == Math.Round(CdnrPartialMatchInvItem?.Cgst ?? 0.0) || Math.Floor(x?.Cgst ?? 0.0) == Math.Floor(CdnrPartialMatchInvItem?.Cgst ?? 0.0) || Math.Abs((x.Cgst ?? 0.0) - (CdnrPartialMatchInvItem.Cgst ?? 0.0)) <= 1.0)) ||
									(x.DocumentNumber.Trim().ToUpper() == CdnrPartialMatchInvItem.DocumentNumber.Trim().ToUpper() && x.DocumentDate == CdnrPartialMatchInvItem.DocumentDate && (Math.Round(x?.TaxableValue ?? 0.0) == Math.Round(CdnrPartialMatchInvItem?.TaxableValue ?? 0.0) || Math.Floor(x?.TaxableValue ?? 0.0) == Math.Floor(CdnrPartialMatchInvItem?.TaxableValue ?? 0.0) || Math.Abs((x.TaxableValue ?? 0.0) - (CdnrPartialMatchInvItem.TaxableValue ?? 0.0)) <= 1.0) && (Math.Round(x?.TotalTax ?? 0.0) == Math.Round(CdnrPartialMatchInvItem?.TotalTax ?? 0.0) || Math.Floor(x?.TotalTax ?? 0.0) == Math.Floor(CdnrPartialMatchInvItem?.TotalTax ?? 0.0) || Math.Abs((x.TotalTax ?? 0.0) - (CdnrPartialMatchInvItem.TotalTax ?? 0.0)) <= 1.0) && (Math.Round(x?.Igst ?? 0.0) == Math.Round(CdnrPartialMatchInvItem?.Igst ?? 0.0) || Math.Floor(x?.Igst ?? 0.0) == Math.Floor(CdnrPartialMatchInvItem?.Igst ?? 0.0) || Math.Abs((x.Igst ?? 0.0) - (CdnrPartialMatchInvItem.Igst ?? 0.0)) <= 1.0) && (Math.Round(x?.Cess ?? 0.0) == Math.Round(CdnrPartialMatchInvItem?.Cess ?? 0.0) || Math.Floor(x?.Cess ?? 0.0) == Math.Floor(CdnrPartialMatchInvItem?.Cess ?? 0.0) || Math.Abs((x.Cess ?? 0.0) - (CdnrPartialMatchInvItem.Cess ?? 0.0)) <= 1.0) && (Math.Round(x?.Sgst ?? 0.0) == Math.Round(CdnrPartialMatchInvItem?.Sgst ?? 0.0) || Math.Floor(x?.Sgst ?? 0.0) == Math.Floor(CdnrPartialMatchInvItem?.Sgst ?? 0.0) || Math.Abs((x.Sgst ?? 0.0) - (CdnrPartialMatchInvItem.Sgst ?? 0.0)) <= 1.0)) ||
									(x.DocumentNumber.Trim().ToUpper() == CdnrPartialMatchInvItem.DocumentNumber.Trim().ToUpper() && x.DocumentDate == CdnrPartialMatchInvItem.DocumentDate && (Math.Round(x?.TaxableValue ?? 0.0) == Math.Round(CdnrPartialMatchInvItem?.TaxableValue ?? 0.0) || Math.Floor(x?.TaxableValue ?? 0.0) == Math.Floor(CdnrPartialMatchInvItem?.TaxableValue ?? 0.0) || Math.Abs((x.TaxableValue ?? 0.0) - (CdnrPartialMatchInvItem.TaxableValue ?? 0.0)) <= 1.0) && (Math.Round(x?.TotalTax ?? 0.0) == Math.Round(CdnrPartialMatchInvItem?.TotalTax ?? 0.0) || Math.Floor(x?.TotalTax ?? 0.0) == Math.Floor(CdnrPartialMatchInvItem?.TotalTax ?? 0.0) || Math.Abs((x.TotalTax ?? 0.0) - (CdnrPartialMatchInvItem.TotalTax ?? 0.0)) <= 1.0) && (Math.Round(x?.Igst ?? 0.0) == Math.Round(CdnrPartialMatchInvItem?.Igst ?? 0.0) || Math.Floor(x?.Igst ?? 0.0) == Math.Floor(CdnrPartialMatchInvItem?.Igst ?? 0.0) || Math.Abs((x.Igst ?? 0.0) - (CdnrPartialMatchInvItem.Igst ?? 0.0)) <= 1.0) && (Math.Round(x?.Cgst ?? 0.0) == Math.Round(CdnrPartialMatchInvItem?.Cgst ?? 0.0) || Math.Floor(x?.Cgst ?? 0.0) == Math.Floor(CdnrPartialMatchInvItem?.Cgst ?? 0.0) || Math.Abs((x.Cgst ?? 0.0) - (CdnrPartialMatchInvItem.Cgst ?? 0.0)) <= 1.0) && (Math.Round(x?.Sgst ?? 0.0) == Math.Round(CdnrPartialMatchInvItem?.Sgst ?? 0.0) || Math.Floor(x?.Sgst ?? 0.0) == Math.Floor(CdnrPartialMatchInvItem?.Sgst ?? 0.0) || Math.Abs((x.Sgst ?? 0.0) - (CdnrPartialMatchInvItem.Sgst ?? 0.0)) <= 1.0)) ||
									(x.DocumentNumber.Trim().ToUpper() == CdnrPartialMatchInvItem.DocumentNumber.Trim().ToUpper() && x.DocumentDate == CdnrPartialMatchInvItem.DocumentDate && (Math.Round(x?.TaxableValue ?? 0.0) == Math.Round(CdnrPartialMatchInvItem?.TaxableValue ?? 0.0) || Math.Round(x?.TaxableValue ?? 0.0) == Math.Floor(CdnrPartialMatchInvItem?.TaxableValue ?? 0.0)) && (Math.Round(x?.TotalTax ?? 0.0) == Math.Round(CdnrPartialMatchInvItem?.TotalTax ?? 0.0) || Math.Floor(x?.TotalTax ?? 0.0) == Math.Floor(CdnrPartialMatchInvItem?.TotalTax ?? 0.0)) && (Math.Round(x?.Cess ?? 0.0) == Math.Round(CdnrPartialMatchInvItem?.Cess ?? 0.0) || Math.Floor(x?.Cess ?? 0.0) == Math.Floor(CdnrPartialMatchInvItem?.Cess ?? 0.0)) && (Math.Round(x?.Cgst ?? 0.0) == Math.Round(CdnrPartialMatchInvItem?.Cgst ?? 0.0) || Math.Floor(x?.Cgst ?? 0.0) == Math.Floor(CdnrPartialMatchInvItem?.Cgst ?? 0.0)) && (Math.Round(x?.Sgst ?? 0.0) == Math.Round(CdnrPartialMatchInvItem?.Sgst ?? 0.0) || Math.Floor(x?.Sgst ?? 0.0) == Math.Floor(CdnrPartialMatchInvItem?.Sgst ?? 0.0))) ||
									(x.DocumentNumber.Trim().ToUpper() == CdnrPartialMatchInvItem.DocumentNumber.Trim().ToUpper() && x.DocumentDate == CdnrPartialMatchInvItem.DocumentDate && (Math.Round(x?.TaxableValue ?? 0.0) == Math.Round(CdnrPartialMatchInvItem?.TaxableValue ?? 0.0) || Math.Floor(x?.TaxableValue ?? 0.0) == Math.Floor(CdnrPartialMatchInvItem?.TaxableValue ?? 0.0) || Math.Abs((x.TaxableValue ?? 0.0) - (CdnrPartialMatchInvItem.TaxableValue ?? 0.0)) <= 1.0) && (Math.Round(x?.Igst ?? 0.0) == Math.Round(CdnrPartialMatchInvItem?.Igst ?? 0.0) || Math.Floor(x?.Igst ?? 0.0) == Math.Floor(CdnrPartialMatchInvItem?.Igst ?? 0.0) || Math.Abs((x.Igst ?? 0.0) - (CdnrPartialMatchInvItem.Igst ?? 0.0)) <= 1.0) && (Math.Round(x?.Cess ?? 0.0) == Math.Round(CdnrPartialMatchInvItem?.Cess ?? 0.0) || Math.Floor(x?.Cess ?? 0.0) == Math.Floor(CdnrPartialMatchInvItem?.Cess ?? 0.0) || Math.Abs((x.Cess ?? 0.0) - (CdnrPartialMatchInvItem.Cess ?? 0.0)) <= 1.0) && (Math.Round(x?.Cgst ?? 0.0) == Math.Round(CdnrPartialMatchInvItem?.Cgst ?? 0.0) || Math.Floor(x?.Cgst ?? 0.0) == Math.Floor(CdnrPartialMatchInvItem?.Cgst ?? 0.0) || Math.Abs((x.Cgst ?? 0.0) - (CdnrPartialMatchInvItem.Cgst ?? 0.0)) <= 1.0) && (Math.Round(x?.Sgst ?? 0.0) == Math.Round(CdnrPartialMatchInvItem?.Sgst ?? 0.0) || Math.Floor(x?.Sgst ?? 0.0) == Math.Floor(CdnrPartialMatchInvItem?.Sgst ?? 0.0) || Math.Abs((x.Sgst ?? 0.0) - (CdnrPartialMatchInvItem.Sgst ?? 0.0)) <= 1.0)) ||
									(x.DocumentNumber.Trim().ToUpper() == CdnrPartialMatchInvItem.DocumentNumber.Trim().ToUpper() && x.DocumentDate == CdnrPartialMatchInvItem.DocumentDate && (Math.Round(x?.TotalTax ?? 0.0) == Math.Round(CdnrPartialMatchInvItem?.TotalTax ?? 0.0) || Math.Floor(x?.TotalTax ?? 0.0) == Math.Floor(CdnrPartialMatchInvItem?.TotalTax ?? 0.0) || Math.Abs((x.TotalTax ?? 0.0) - (CdnrPartialMatchInvItem.TotalTax ?? 0.0)) <= 1.0) && (Math.Round(x?.Igst ?? 0.0) == Math.Round(CdnrPartialMatchInvItem?.Igst ?? 0.0) || Math.Floor(x?.Igst ?? 0.0) == Math.Floor(CdnrPartialMatchInvItem?.Igst ?? 0.0) || Math.Abs((x.Igst ?? 0.0) - (CdnrPartialMatchInvItem.Igst ?? 0.0)) <= 1.0) && (Math.Round(x?.Cess ?? 0.0) == Math.Round(CdnrPartialMatchInvItem?.Cess ?? 0.0) || Math.Floor(x?.Cess ?? 0.0) == Math.Floor(CdnrPartialMatchInvItem?.Cess ?? 0.0) || Math.Abs((x.Cess ?? 0.0) - (CdnrPartialMatchInvItem.Cess ?? 0.0)) <= 1.0) && (Math.Round(x?.Cgst ?? 0.0) == Math.Round(CdnrPartialMatchInvItem?.Cgst ?? 0.0) || Math.Floor(x?.Cgst ?? 0.0) == Math.Floor(CdnrPartialMatchInvItem?.Cgst ?? 0.0) || Math.Abs((x.Cgst ?? 0.0) - (CdnrPartialMatchInvItem.Cgst ?? 0.0)) <= 1.0) && (Math.Round(x?.Sgst ?? 0.0) == Math.Round(CdnrPartialMatchInvItem?.Sgst ?? 0.0) || Math.Floor(x?.Sgst ?? 0.0) == Math.Floor(CdnrPartialMatchInvItem?.Sgst ?? 0.0) || Math.Abs((x.Sgst ?? 0.0) - (CdnrPartialMatchInvItem.Sgst ?? 0.0)) <= 1.0)) ||
									(x.DocumentNumber.Trim().ToUpper() == CdnrPartialMatchInvItem.DocumentNumber.Trim().ToUpper() && (Math.Round(x?.TaxableValue ?? 0.0) == Math.Round(CdnrPartialMatchInvItem?.TaxableValue ?? 0.0) || Math.Floor(x?.TaxableValue ?? 0.0) == Math.Floor(CdnrPartialMatchInvItem?.TaxableValue ?? 0.0) || Math.Abs((x.TaxableValue ?? 0.0) - (CdnrPartialMatchInvItem.TaxableValue ?? 0.0)) <= 1.0) && (Math.Round(x?.TotalTax ?? 0.0) == Math.Round(CdnrPartialMatchInvItem?.TotalTax ?? 0.0) || Math.Floor(x?.TotalTax ?? 0.0) == Math.Floor(CdnrPartialMatchInvItem?.TotalTax ?? 0.0) || Math.Abs((x.TotalTax ?? 0.0) - (CdnrPartialMatchInvItem.TotalTax ?? 0.0)) <= 1.0) && (Math.Round(x?.Igst ?? 0.0) == Math.Round(CdnrPartialMatchInvItem?.Igst ?? 0.0) || Math.Floor(x?.Igst ?? 0.0) == Math.Floor(CdnrPartialMatchInvItem?.Igst ?? 0.0) || Math.Abs((x.Igst ?? 0.0) - (CdnrPartialMatchInvItem.Igst ?? 0.0)) <= 1.0) && (Math.Round(x?.Cess ?? 0.0) == Math.Round(CdnrPartialMatchInvItem?.Cess ?? 0.0) || Math.Floor(x?.Cess ?? 0.0) == Math.Floor(CdnrPartialMatchInvItem?.Cess ?? 0.0) || Math.Abs((x.Cess ?? 0.0) - (CdnrPartialMatchInvItem.Cess ?? 0.0)) <= 1.0) && (Math.Round(x?.Cgst ?? 0.0) == Math.Round(CdnrPartialMatchInvItem?.Cgst ?? 0.0) || Math.Floor(x?.Cgst ?? 0.0) == Math.Floor(CdnrPartialMatchInvItem?.Cgst ?? 0.0) || Math.Abs((x.Cgst ?? 0.0) - (CdnrPartialMatchInvItem.Cgst ?? 0.0)) <= 1.0) && (Math.Round(x?.Sgst ?? 0.0) == Math.Round(CdnrPartialMatchInvItem?.Sgst ?? 0.0) || Math.Floor(x?.Sgst ?? 0.0) == Math.Floor(CdnrPartialMatchInvItem?.Sgst ?? 0.0) || Math.Abs((x.Sgst ?? 0.0) - (CdnrPartialMatchInvItem.Sgst ?? 0.0)) <= 1.0)) ||
									(x.DocumentDate == CdnrPartialMatchInvItem.DocumentDate && (Math.Round(x?.TaxableValue ?? 0.0) == Math.Round(CdnrPartialMatchInvItem?.TaxableValue ?? 0.0) || Math.Floor(x?.TaxableValue ?? 0.0) == Math.Floor(CdnrPartialMatchInvItem?.TaxableValue ?? 0.0) || Math.Abs((x.TaxableValue ?? 0.0) - (CdnrPartialMatchInvItem.TaxableValue ?? 0.0)) <= 1.0) && (Math.Round(x?.TotalTax ?? 0.0) == Math.Round(CdnrPartialMatchInvItem?.TotalTax ?? 0.0) || Math.Floor(x?.TotalTax ?? 0.0) == Math.Floor(CdnrPartialMatchInvItem?.TotalTax ?? 0.0) || Math.Abs((x.TotalTax ?? 0.0) - (CdnrPartialMatchInvItem.TotalTax ?? 0.0)) <= 1.0) && (Math.Round(x?.Igst ?? 0.0) == Math.Round(CdnrPartialMatchInvItem?.Igst ?? 0.0) || Math.Floor(x?.Igst ?? 0.0) == Math.Floor(CdnrPartialMatchInvItem?.Igst ?? 0.0) || Math.Abs((x.Igst ?? 0.0) - (CdnrPartialMatchInvItem.Igst ?? 0.0)) <= 1.0) && (Math.Round(x?.Cess ?? 0.0) == Math.Round(CdnrPartialMatchInvItem?.Cess ?? 0.0) || Math.Floor(x?.Cess ?? 0.0) == Math.Floor(CdnrPartialMatchInvItem?.Cess ?? 0.0) || Math.Abs((x.Cess ?? 0.0) - (CdnrPartialMatchInvItem.Cess ?? 0.0)) <= 1.0) && (Math.Round(x?.Cgst ?? 0.0) == Math.Round(CdnrPartialMatchInvItem?.Cgst ?? 0.0) || Math.Floor(x?.Cgst ?? 0.0) == Math.Floor(CdnrPartialMatchInvItem?.Cgst ?? 0.0) || Math.Abs((x.Cgst ?? 0.0) - (CdnrPartialMatchInvItem.Cgst ?? 0.0)) <= 1.0) && (Math.Round(x?.Sgst ?? 0.0) == Math.Round(CdnrPartialMatchInvItem?.Sgst ?? 0.0) || Math.Floor(x?.Sgst ?? 0.0) == Math.Floor(CdnrPartialMatchInvItem?.Sgst ?? 0.0) || Math.Abs((x.Sgst ?? 0.0) - (CdnrPartialMatchInvItem.Sgst ?? 0.0)) <= 1.0))));
							}
							else
							{
								// Without rounding, the same eight alternatives are used with
								// exact equality on the nullable values.
								CdnrPartialMatchInvItmPR = DataSourcePurchaseReg.FirstOrDefault((AnnualPurchaseRegisterInfo x) => x.ReconcilationFlag == 2 && x.SupplierGstin.ToUpper() == CdnrPartialMatchInvItem.SupplierGstin.ToUpper() && x.DocumentType == CdnrPartialMatchInvItem.DocumentType && (
									(x.DocumentNumber.Trim().ToUpper() == CdnrPartialMatchInvItem.DocumentNumber.Trim().ToUpper() && x.DocumentDate == CdnrPartialMatchInvItem.DocumentDate && x.TaxableValue == CdnrPartialMatchInvItem.TaxableValue && x.TotalTax == CdnrPartialMatchInvItem.TotalTax && x.Igst == CdnrPartialMatchInvItem.Igst && x.Cess == CdnrPartialMatchInvItem.Cess && x.Cgst == CdnrPartialMatchInvItem.Cgst) ||
									(x.DocumentNumber.Trim().ToUpper() == CdnrPartialMatchInvItem.DocumentNumber.Trim().ToUpper() && x.DocumentDate == CdnrPartialMatchInvItem.DocumentDate && x.TaxableValue == CdnrPartialMatchInvItem.TaxableValue && x.TotalTax == CdnrPartialMatchInvItem.TotalTax && x.Igst == CdnrPartialMatchInvItem.Igst && x.Cess == CdnrPartialMatchInvItem.Cess && x.Sgst == CdnrPartialMatchInvItem.Sgst) ||
									(x.DocumentNumber.Trim().ToUpper() == CdnrPartialMatchInvItem.DocumentNumber.Trim().ToUpper() && x.DocumentDate == CdnrPartialMatchInvItem.DocumentDate && x.TaxableValue == CdnrPartialMatchInvItem.TaxableValue && x.TotalTax == CdnrPartialMatchInvItem.TotalTax && x.Igst == CdnrPartialMatchInvItem.Igst && x.Cgst == CdnrPartialMatchInvItem.Cgst && x.Sgst == CdnrPartialMatchInvItem.Sgst) ||
									(x.DocumentNumber.Trim().ToUpper() == CdnrPartialMatchInvItem.DocumentNumber.Trim().ToUpper() && x.DocumentDate == CdnrPartialMatchInvItem.DocumentDate && x.TaxableValue == CdnrPartialMatchInvItem.TaxableValue && x.TotalTax == CdnrPartialMatchInvItem.TotalTax && x.Cess == CdnrPartialMatchInvItem.Cess && x.Cgst == CdnrPartialMatchInvItem.Cgst && x.Sgst == CdnrPartialMatchInvItem.Sgst) ||
									(x.DocumentNumber.Trim().ToUpper() == CdnrPartialMatchInvItem.DocumentNumber.Trim().ToUpper() && x.DocumentDate == CdnrPartialMatchInvItem.DocumentDate && x.TaxableValue == CdnrPartialMatchInvItem.TaxableValue && x.Igst == CdnrPartialMatchInvItem.Igst && x.Cess == CdnrPartialMatchInvItem.Cess && x.Cgst == CdnrPartialMatchInvItem.Cgst && x.Sgst == CdnrPartialMatchInvItem.Sgst) ||
									(x.DocumentNumber.Trim().ToUpper() == CdnrPartialMatchInvItem.DocumentNumber.Trim().ToUpper() && x.DocumentDate == CdnrPartialMatchInvItem.DocumentDate && x.TotalTax == CdnrPartialMatchInvItem.TotalTax && x.Igst == CdnrPartialMatchInvItem.Igst && x.Cess == CdnrPartialMatchInvItem.Cess && x.Cgst == CdnrPartialMatchInvItem.Cgst && x.Sgst == CdnrPartialMatchInvItem.Sgst) ||
									(x.DocumentNumber.Trim().ToUpper() == CdnrPartialMatchInvItem.DocumentNumber.Trim().ToUpper() && x.TaxableValue == CdnrPartialMatchInvItem.TaxableValue && x.TotalTax == CdnrPartialMatchInvItem.TotalTax && x.Igst == CdnrPartialMatchInvItem.Igst && x.Cess == CdnrPartialMatchInvItem.Cess && x.Cgst == CdnrPartialMatchInvItem.Cgst && x.Sgst == CdnrPartialMatchInvItem.Sgst) ||
									(x.DocumentDate == CdnrPartialMatchInvItem.DocumentDate && x.TaxableValue == CdnrPartialMatchInvItem.TaxableValue && x.TotalTax == CdnrPartialMatchInvItem.TotalTax && x.Igst == CdnrPartialMatchInvItem.Igst && x.Cess == CdnrPartialMatchInvItem.Cess && x.Cgst == CdnrPartialMatchInvItem.Cgst && x.Sgst == CdnrPartialMatchInvItem.Sgst)));
							}
							CdnrPartialMatchInvItem.CessMismatchFlag = 0;
							CdnrPartialMatchInvItem.CgstMismatchFlag = 0;
							CdnrPartialMatchInvItem.DocumentDateMismatchFlag = 0;
							CdnrPartialMatchInvItem.DocumentNumberMismatchFlag = 0;
							CdnrPartialMatchInvItem.DocumentTypeMismatchFlag = 0;
							CdnrPartialMatchInvItem.IgstMismatchFlag = 0;
							CdnrPartialMatchInvItem.SgstMismatchFlag = 0;
							CdnrPartialMatchInvItem.SupplierGstinMismatchFlag = 0;
							CdnrPartialMatchInvItem.TaxableValueMismatchFlag = 0;
							CdnrPartialMatchInvItem.TotalAmountMismatchFlag = 0;
							CdnrPartialMatchInvItem.TotalTaxMismatchFlag = 0;
							if (string.IsNullOrEmpty(CdnrPartialMatchInvItem.TradeName))
							{
								// This is the exact-GSTIN first try, as in the mismatch stage. A
								// case or space difference, or a master row with only a legal
								// name, leaves an empty string, and the trimmed lookup further
								// down then retries.
								CdnrPartialMatchInvItem.TradeName = (SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault((GSTINMasterList x) => x.TPClientId == TaxPayerID && x.GSTIN == CdnrPartialMatchInvItem.SupplierGstin)?.TraderName ?? "");
							}
							// The flags below compare exact values even when the pair was found
							// with rounding tolerance, so a pair within one rupee still shows the
							// differing amounts as mismatched.
							if (CdnrPartialMatchInvItmPR == null)
							{
								CdnrPartialMatchInvItem.CessMismatchFlag = 2;
								CdnrPartialMatchInvItem.CgstMismatchFlag = 2;
								CdnrPartialMatchInvItem.DocumentDateMismatchFlag = 2;
								CdnrPartialMatchInvItem.DocumentNumberMismatchFlag = 2;
								CdnrPartialMatchInvItem.DocumentTypeMismatchFlag = 2;
								CdnrPartialMatchInvItem.IgstMismatchFlag = 2;
								CdnrPartialMatchInvItem.SgstMismatchFlag = 2;
								CdnrPartialMatchInvItem.SupplierGstinMismatchFlag = 2;
								CdnrPartialMatchInvItem.TaxableValueMismatchFlag = 2;
								CdnrPartialMatchInvItem.TotalAmountMismatchFlag = 2;
								CdnrPartialMatchInvItem.TotalTaxMismatchFlag = 2;
							}
							else
							{
								// For example, take a pair found through the alternative that
								// ignores CGST, with auto-filled CGST 90, register CGST 100 and
								// every other compared field equal. It ends with only
								// CgstMismatchFlag at 2.
								if (CdnrPartialMatchInvItem.Cess != CdnrPartialMatchInvItmPR.Cess)
								{
									CdnrPartialMatchInvItem.CessMismatchFlag = 2;
								}
								if (CdnrPartialMatchInvItem.Cgst != CdnrPartialMatchInvItmPR.Cgst)
								{
									CdnrPartialMatchInvItem.CgstMismatchFlag = 2;
								}
								// The date can differ only through the alternative that leaves out
								// the date. This flag therefore marks pairs found on number and
								// amounts alone.
								if (CdnrPartialMatchInvItem.DocumentDate != CdnrPartialMatchInvItmPR.DocumentDate)
								{
									CdnrPartialMatchInvItem.DocumentDateMismatchFlag = 2;
								}
								// The number can differ only through the alternative that leaves
								// out the number. For example, CN-12 against CN-021 with equal
								// date and amounts pairs there and sets this flag.
								if (CdnrPartialMatchInvItem.DocumentNumber.ToString().Trim().ToUpper() != CdnrPartialMatchInvItmPR.DocumentNumber.ToString().Trim().ToUpper())
								{
									CdnrPartialMatchInvItem.DocumentNumberMismatchFlag = 2;
								}
								// GSTIN and type are required by every partial alternative, so
								// this flag and the GSTIN flag below stay 0 for any pair found
								// here.
								if (CdnrPartialMatchInvItem.DocumentType != CdnrPartialMatchInvItmPR.DocumentType)
								{
									CdnrPartialMatchInvItem.DocumentTypeMismatchFlag = 2;
								}
								if (CdnrPartialMatchInvItem.Igst != CdnrPartialMatchInvItmPR.Igst)
								{
									CdnrPartialMatchInvItem.IgstMismatchFlag = 2;
								}
								if (CdnrPartialMatchInvItem.Sgst != CdnrPartialMatchInvItmPR.Sgst)
								{
									CdnrPartialMatchInvItem.SgstMismatchFlag = 2;
								}
								if (CdnrPartialMatchInvItem.SupplierGstin.ToString().Trim().ToUpper() != CdnrPartialMatchInvItmPR.SupplierGstin.ToString().Trim().ToUpper())
								{
									CdnrPartialMatchInvItem.SupplierGstinMismatchFlag = 2;
								}
								if (CdnrPartialMatchInvItem.TaxableValue != CdnrPartialMatchInvItmPR.TaxableValue)
								{
									CdnrPartialMatchInvItem.TaxableValueMismatchFlag = 2;
								}
								if (CdnrPartialMatchInvItem.TotalAmount != CdnrPartialMatchInvItmPR.TotalAmount)
								{
									CdnrPartialMatchInvItem.TotalAmountMismatchFlag = 2;
								}
								if (CdnrPartialMatchInvItem.TotalTax != CdnrPartialMatchInvItmPR.TotalTax)
								{
									CdnrPartialMatchInvItem.TotalTaxMismatchFlag = 2;
								}
							}
							// This runs when the exact-GSTIN attempt above left the name empty.
							// Name filling and flag comparison read different fields, so their
							// order does not change either result.
							if (string.IsNullOrEmpty(CdnrPartialMatchInvItem.TradeName))
							{
								GSTINMasterList tdpiClients7 = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault((GSTINMasterList x) => x.TPClientId == TaxPayerID && x.GSTIN.Trim().ToUpper() == CdnrPartialMatchInvItem.SupplierGstin.Trim().ToUpper());
								if (tdpiClients7 != null)
								{
									if (!string.IsNullOrEmpty(tdpiClients7.TraderName))
									{
										CdnrPartialMatchInvItem.TradeName = (tdpiClients7.TraderName ?? "");
									}
									else
									{
										CdnrPartialMatchInvItem.TradeName = (tdpiClients7.LegalName ?? "");
									}
								}
							}
							CdnrPartialMatch.Add(CdnrPartialMatchInvItem);
							// When no partner is found, the auto-filled row stands alone with all
							// eleven flags at 2, and no register row is added.
							if (CdnrPartialMatchInvItmPR != null)
							{
								if (string.IsNullOrEmpty(CdnrPartialMatchInvItmPR.TradeName))
								{
									GSTINMasterList tdpiClients8 = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault((GSTINMasterList x) => x.TPClientId == TaxPayerID && x.GSTIN.Trim().ToUpper() == CdnrPartialMatchInvItmPR.SupplierGstin.Trim().ToUpper());
									if (tdpiClients8 != null)
									{
										if (!string.IsNullOrEmpty(tdpiClients8.TraderName))
										{
											CdnrPartialMatchInvItmPR.TradeName = (tdpiClients8.TraderName ?? "");
										}
										else
										{
											CdnrPartialMatchInvItmPR.TradeName = (tdpiClients8.LegalName ?? "");
										}
									}
								}
								CdnrPartialMatchInvItmPR.FilingPeriodInAnx2 = CdnrPartialMatchInvItem.FilingPeriod;
								CdnrPartialMatch.Add(CdnrPartialMatchInvItmPR);
							}
						}
					}
					ProgressPanel.progressText = "Getting CDNR Probable Match Records...";
					await Task.Delay(20);
					// Each run starts a new collection, so pairs from an earlier run are dropped
					// before the new pairs are added.
					CdnrProbableMatch = new ObservableCollection<AnnualPurchaseRegisterInfo>();
					List<AnnualPurchaseRegisterInfo> list4 = (from x in DataSourceAutoFillCDNR.Where((AnnualPurchaseRegisterInfo x) => x.ReconcilationFlag == 3 && !string.IsNullOrEmpty(x.SupplierGstin))
						orderby x.SupplierGstin, x.DocumentDate, x.DocumentNumber
						select x).ToList();
					if (list4 != null)
					{
						foreach (AnnualPurchaseRegisterInfo CdnrProbableMatchInvItem in list4)
						{
							// Probable pairing, unlike the partial pairing, requires GSTIN or
							// document type to match, not both. It also needs the same number,
							// date and all six amounts, exact or within the rounding tolerance
							// described above.
							AnnualPurchaseRegisterInfo CdnrProbableMatchInvItmPR = new AnnualPurchaseRegisterInfo();
							bool? isChecked = chkMatchWithRounding.IsChecked;
							// The same indeterminate-checkbox caveat applies: .Value throws on
							// null.
							if (isChecked.Value)
							{
								// For example, 5000.5 rounds to 5000 under the banker's rounding
								// of Math.Round, and 5001.5 rounds to 5002. Their floors are 5000
								// and 5001, but they are exactly 1.0 apart, so they still pass.
								// All six amounts must pass this way, together with the same
								// number and date.
								CdnrProbableMatchInvItmPR = DataSourcePurchaseReg.FirstOrDefault((AnnualPurchaseRegisterInfo x) => x.ReconcilationFlag == 3 && ((x.SupplierGstin.ToString().Trim().ToUpper() == CdnrProbableMatchInvItem.SupplierGstin.ToString().Trim().ToUpper() || x.DocumentType == CdnrProbableMatchInvItem.DocumentType) && x.DocumentNumber.ToString().Trim().ToUpper() == CdnrProbableMatchInvItem.DocumentNumber.ToString().Trim().ToUpper() && (Math.Round(x?.TaxableValue ?? 0.0) == Math.Round(CdnrProbableMatchInvItem?.TaxableValue ?? 0.0) || Math.Floor(x?.TaxableValue ?? 0.0) == Math.Floor(CdnrProbableMatchInvItem?.TaxableValue ?? 0.0) || Math.Abs((x.TaxableValue ?? 0.0) - (CdnrProbableMatchInvItem.TaxableValue ?? 0.0)) <= 1.0) && x.DocumentDate == CdnrProbableMatchInvItem.DocumentDate && (Math.Round(x?.TotalTax ?? 0.0) == Math.Round(CdnrProbableMatchInvItem?.TotalTax ?? 0.0) || Math.Floor(x?.TotalTax ?? 0.0) == Math.Floor(CdnrProbableMatchInvItem?.TotalTax ?? 0.0) || Math.Abs((x.TotalTax ?? 0.0) - (CdnrProbableMatchInvItem.TotalTax ?? 0.0)) <= 1.0) && (Math.Round(x?.Igst ?? 0.0) == Math.Round(CdnrProbableMatchInvItem?.Igst ?? 0.0) || Math.Floor(x?.Igst ?? 0.0) == Math.Floor(CdnrProbableMatchInvItem?.Igst ?? 0.0) || Math.Abs((x.Igst ?? 0.0) - (CdnrProbableMatchInvItem.Igst ?? 0.0)) <= 1.0) && (Math.Round(x?.Cgst ?? 0.0) == Math.Round(CdnrProbableMatchInvItem?.Cgst ?? 0.0) || Math.Floor(x?.Cgst ?? 0.0) == Math.Floor(CdnrProbableMatchInvItem?.Cgst ?? 0.0) || Math.Abs((x.Cgst ?? 0.0) - (CdnrProbableMatchInvItem.Cgst ?? 0.0)) <= 1.0) && (Math.Round(x?.Sgst ?? 0.0) == Math.Round(CdnrProbableMatchInvItem?.Sgst ?? 0.0) || Math.Floor(x?.Sgst ?? 0.0) == Math.Floor(CdnrProbableMatchInvItem?.Sgst ?? 0.0) || Math.Abs((x.Sgst ?? 0.0) - (CdnrProbableMatchInvItem.Sgst ?? 0.0)) <= 1.0) && (Math.Round(x?.Cess ?? 0.0) == Math.Round(CdnrProbableMatchInvItem?.Cess ?? 0.0) || Math.Floor(x?.Cess ?? 0.0) == Math.Floor(CdnrProbableMatchInvItem?.Cess ?? 0.0) || Math.Abs((x.Cess ?? 0.0) - (CdnrProbableMatchInvItem.Cess ?? 0.0)) <= 1.0)));
							}
							else
							{
								// In exact mode the six amounts, the number and the date must be
								// equal. Null amounts equal only null, so a register row with null
								// Cess never pairs with an auto-filled row carrying Cess 0.
								CdnrProbableMatchInvItmPR = DataSourcePurchaseReg.FirstOrDefault((AnnualPurchaseRegisterInfo x) => x.ReconcilationFlag == 3 && ((x.SupplierGstin.ToString().Trim().ToUpper() == CdnrProbableMatchInvItem.SupplierGstin.ToString().Trim().ToUpper() || x.DocumentType == CdnrProbableMatchInvItem.DocumentType) && x.DocumentNumber.ToString().Trim().ToUpper() == CdnrProbableMatchInvItem.DocumentNumber.ToString().Trim().ToUpper() && x.TaxableValue == CdnrProbableMatchInvItem.TaxableValue && x.DocumentDate == CdnrProbableMatchInvItem.DocumentDate && x.TotalTax == CdnrProbableMatchInvItem.TotalTax && x.Igst == CdnrProbableMatchInvItem.Igst && x.Cgst == CdnrProbableMatchInvItem.Cgst && x.Sgst == CdnrProbableMatchInvItem.Sgst && x.Cess == CdnrProbableMatchInvItem.Cess));
							}
							CdnrProbableMatchInvItem.CessMismatchFlag = 0;
							CdnrProbableMatchInvItem.CgstMismatchFlag = 0;
							CdnrProbableMatchInvItem.DocumentDateMismatchFlag = 0;
							CdnrProbableMatchInvItem.DocumentNumberMismatchFlag = 0;
							CdnrProbableMatchInvItem.DocumentTypeMismatchFlag = 0;
							CdnrProbableMatchInvItem.IgstMismatchFlag = 0;
							CdnrProbableMatchInvItem.SgstMismatchFlag = 0;
							CdnrProbableMatchInvItem.SupplierGstinMismatchFlag = 0;
							CdnrProbableMatchInvItem.TaxableValueMismatchFlag = 0;
							CdnrProbableMatchInvItem.TotalAmountMismatchFlag = 0;
							CdnrProbableMatchInvItem.TotalTaxMismatchFlag = 0;
							if (string.IsNullOrEmpty(CdnrProbableMatchInvItem.TradeName))
							{
								CdnrProbableMatchInvItem.TradeName = (SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault((GSTINMasterList x) => x.TPClientId == TaxPayerID && x.GSTIN == CdnrProbableMatchInvItem.SupplierGstin)?.TraderName ?? "");
							}
							if (CdnrProbableMatchInvItmPR == null)
							{
								CdnrProbableMatchInvItem.CessMismatchFlag = 2;
								CdnrProbableMatchInvItem.CgstMismatchFlag = 2;
								CdnrProbableMatchInvItem.DocumentDateMismatchFlag = 2;
								CdnrProbableMatchInvItem.DocumentNumberMismatchFlag = 2;
								CdnrProbableMatchInvItem.DocumentTypeMismatchFlag = 2;
								CdnrProbableMatchInvItem.IgstMismatchFlag = 2;
								CdnrProbableMatchInvItem.SgstMismatchFlag = 2;
								CdnrProbableMatchInvItem.SupplierGstinMismatchFlag = 2;
								CdnrProbableMatchInvItem.TaxableValueMismatchFlag = 2;
								CdnrProbableMatchInvItem.TotalAmountMismatchFlag = 2;
								CdnrProbableMatchInvItem.TotalTaxMismatchFlag = 2;
							}
							else
							{
								if (CdnrProbableMatchInvItem.Cess != CdnrProbableMatchInvItmPR.Cess)
								{
									CdnrProbableMatchInvItem.CessMismatchFlag = 2;
								}
								if (CdnrProbableMatchInvItem.Cgst != CdnrProbableMatchInvItmPR.Cgst)
								{
									CdnrProbableMatchInvItem.CgstMismatchFlag = 2;
								}
								if (CdnrProbableMatchInvItem.DocumentDate != CdnrProbableMatchInvItmPR.DocumentDate)
								{
									CdnrProbableMatchInvItem.DocumentDateMismatchFlag = 2;
								}
								if (CdnrProbableMatchInvItem.DocumentNumber.ToString().Trim().ToUpper() != CdnrProbableMatchInvItmPR.DocumentNumber.ToString().Trim().ToUpper())
								{
									CdnrProbableMatchInvItem.DocumentNumberMismatchFlag = 2;
								}
								// When the GSTIN matches, probable pairing accepts a different
								// document type. This flag can therefore be 2 on a real pair, such
								// as a "C" note paired with a "D" note of the same number, date
								// and amounts.
								if (CdnrProbableMatchInvItem.DocumentType != CdnrProbableMatchInvItmPR.DocumentType)
								{
									CdnrProbableMatchInvItem.DocumentTypeMismatchFlag = 2;
								}
								if (CdnrProbableMatchInvItem.Igst != CdnrProbableMatchInvItmPR.Igst)
								{
									CdnrProbableMatchInvItem.IgstMismatchFlag = 2;
								}
								if (CdnrProbableMatchInvItem.Sgst != CdnrProbableMatchInvItmPR.Sgst)
								{
									CdnrProbableMatchInvItem.SgstMismatchFlag = 2;
								}
								// In the same way, a matching type lets the GSTINs differ. Notes
								// from two suppliers with the same number, date and amounts can
								// pair and show this flag as 2.
								if (CdnrProbableMatchInvItem.SupplierGstin.ToString().Trim().ToUpper() != CdnrProbableMatchInvItmPR.SupplierGstin.ToString().Trim().ToUpper())
								{
									CdnrProbableMatchInvItem.SupplierGstinMismatchFlag = 2;
								}
								if (CdnrProbableMatchInvItem.TaxableValue != CdnrProbableMatchInvItmPR.TaxableValue)
								{
									CdnrProbableMatchInvItem.TaxableValueMismatchFlag = 2;
								}
								if (CdnrProbableMatchInvItem.TotalAmount != CdnrProbableMatchInvItmPR.TotalAmount)
								{
									CdnrProbableMatchInvItem.TotalAmountMismatchFlag = 2;
								}
								if (CdnrProbableMatchInvItem.TotalTax != CdnrProbableMatchInvItmPR.TotalTax)
								{
									CdnrProbableMatchInvItem.TotalTaxMismatchFlag = 2;
								}
							}
							if (string.IsNullOrEmpty(CdnrProbableMatchInvItem.TradeName))
							{
								GSTINMasterList tdpiClients9 = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault((GSTINMasterList x) => x.TPClientId == TaxPayerID && x.GSTIN.Trim().ToUpper() == CdnrProbableMatchInvItem.SupplierGstin.Trim().ToUpper());
								if (tdpiClients9 != null)
								{
									if (!string.IsNullOrEmpty(tdpiClients9.TraderName))
									{
										CdnrProbableMatchInvItem.TradeName = (tdpiClients9.TraderName ?? "");
									}
									else
									{
										CdnrProbableMatchInvItem.TradeName = (tdpiClients9.LegalName ?? "");
									}
								}
							}
							CdnrProbableMatch.Add(CdnrProbableMatchInvItem);
							if (CdnrProbableMatchInvItmPR != null)
							{
								if (string.IsNullOrEmpty(CdnrProbableMatchInvItmPR.TradeName))
								{
									GSTINMasterList tdpiClients10 = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault((GSTINMasterList x) => x.TPClientId == TaxPayerID && x.GSTIN.Trim().ToUpper() == CdnrProbableMatchInvItmPR.SupplierGstin.Trim().ToUpper());
									if (tdpiClients10 != null)
									{
										if (!string.IsNullOrEmpty(tdpiClients10.TraderName))
										{
											CdnrProbableMatchInvItmPR.TradeName = (tdpiClients10.TraderName ?? "");
										}
										else
										{
											CdnrProbableMatchInvItmPR.TradeName = (tdpiClients10.LegalName ?? "");
										}
									}
								}
								CdnrProbableMatchInvItmPR.FilingPeriodInAnx2 = CdnrProbableMatchInvItem.FilingPeriod;
								// Adding the partner here makes it a candidate for the probable
								// replace handler, which looks in CdnrProbableMatch for register
								// rows still flagged 3.
								CdnrProbableMatch.Add(CdnrProbableMatchInvItmPR);
							}
						}
					}
				}
				// Only auto-filled rows are counted for the paired tabs; the register partners
				// share the collection but are excluded by ViewMode. A row counts if it has any of
				// GSTIN, taxable value or number, so completely empty rows are skipped.
				int num = CdnrExactMatch?.Where((AnnualPurchaseRegisterInfo x) => x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue.HasValue || x.DocumentNumber != null)).Count() ?? 0;
				// For example, a mismatch tab with four auto-filled rows, one without a partner,
				// holds seven rows and reports 4, provided the auto-filled rows carry ViewMode
				// "Auto Filled Data". Those rows were filtered to a non-empty GSTIN, so each of
				// them passes the null test.
				int num2 = CdnrMismatch?.Where((AnnualPurchaseRegisterInfo x) => x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue.HasValue || x.DocumentNumber != null)).Count() ?? 0;
				int num3 = CdnrPartialMatch?.Where((AnnualPurchaseRegisterInfo x) => x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue.HasValue || x.DocumentNumber != null)).Count() ?? 0;
				int num4 = CdnrProbableMatch?.Where((AnnualPurchaseRegisterInfo x) => x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue.HasValue || x.DocumentNumber != null)).Count() ?? 0;
				// These two lists hold a single source each, so no ViewMode filter is applied.
				int num5 = CdnrNotInGstr4A?.Where((AnnualPurchaseRegisterInfo x) => x.SupplierGstin != null || x.TaxableValue.HasValue || x.DocumentNumber != null).Count() ?? 0;
				// An empty-string GSTIN is not null, so a flag-5 row with a blank GSTIN, a null
				// number and no taxable value is still counted.
				int num6 = CdnrNotInPurchaseRegister?.Where((AnnualPurchaseRegisterInfo x) => x.SupplierGstin != null || x.TaxableValue.HasValue || x.DocumentNumber != null).Count() ?? 0;
				// A null collection shows as a count of 0 rather than failing.
				TabCdnrExactMatchRecord.Header = $"Exact Match({num})";
				// num3 is the partial count and num2 the mismatch count. The counts were computed
				// in a different order from these headers, so keep each header with its count when
				// editing.
				TabCdnrPartialMatchRecord.Header = $"Partial Match({num3})";
				TabCdnrProbableMatchRecord.Header = $"Probable Match({num4})";
				TabCdnrMismatchRecord.Header = $"Mismatch({num2})";
				TabCdnrNotInPRData.Header = $"Not in Purchase Register({num6})";
				TabCdnrNotInGSTR4A.Header = $"Not in GSTR-4A({num5})";
			}
			catch (Exception ex)
			{
				// The exception is logged and swallowed, so a caller awaiting this method carries
				// on as though it succeeded. The progress panel's inProgress flag is not changed
				// here.
				Logger.DBError(ex, ProgressPanel);
			}
		}

	}
}
