/*
 * Clears the upload markers on GSTR-1A rows held in DataSource for the schedules a caller names,
 * so those rows are no longer flagged as uploaded. One private method does the work. It stops
 * early when the month is "00". Otherwise it walks each schedule collection whose key is in the
 * list and sets ctlUploadFlag to an empty string on every row. HSN rows come either from two split
 * summaries or from one combined list, chosen from FY, Month and FilingPeriod. E-commerce
 * schedules are touched only when two class-level switches are on, and any exception is logged
 * through the shared progress panel rather than thrown.
 */
using Syncfusion.DocIO.DLS;
using Syncfusion.DocToPDFConverter;
using Syncfusion.Pdf;
using Syncfusion.XlsIO;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using EvviTo.API;
using EvviTo.Controls.Common;
using EvviTo.Core;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR1AUpload : ApiUCBase
	{
		/// <summary>
		/// lstSchedule holds schedule keys matched with List.Contains, so matching is exact and
		/// case-sensitive. An empty list changes nothing, and a null list throws inside the try and
		/// is logged. Each schedule is checked on its own, so several keys can be cleared in one
		/// call and duplicate keys have no extra effect. Collections that are null in DataSource
		/// are skipped silently.
		/// </summary>
		private void UnmarkUploadFlag(List<string> lstSchedule)
		{
			try
			{
				// "00" stands for the All-months choice. Clearing is refused there and only a
				// message box is shown, leaving every flag as it was.
				if (Month == "00")
				{
					MessageBox.Show("Select Return Filing Month other than All.");
				}
				else
				{
					/// For all B2B
					if (lstSchedule.Contains("B2B") && DataSource?.B2BInvs != null)
					{
						// B2B is the only schedule where a second field is reset:
						// PayLoadGeneratedFlag goes back to 0 alongside the cleared upload flag.
						foreach (var inv in DataSource?.B2BInvs)
						{
							inv.ctlUploadFlag = "";
							inv.PayLoadGeneratedFlag = 0;
						}
					}

					/// For all B2BA
					if (lstSchedule.Contains("B2BA") && DataSource?.B2BAInvs != null)
					{
						foreach (var inv in DataSource?.B2BAInvs)
						{
							inv.ctlUploadFlag = "";
						}
					}

					/// For all B2CL
					if (lstSchedule.Contains("B2CL") && DataSource?.B2CLInvs != null)
					{
						foreach (var inv in DataSource?.B2CLInvs)
						{
							inv.ctlUploadFlag = "";
						}
					}

					/// For all B2CLA
					if (lstSchedule.Contains("B2CLA") && DataSource?.B2CLAInvs != null)
					{
						foreach (var inv in DataSource?.B2CLAInvs)
						{
							inv.ctlUploadFlag = "";
						}
					}

					/// For all B2CS
					if (lstSchedule.Contains("B2CS") && DataSource?.B2CS != null)
					{
						foreach (var inv in DataSource?.B2CS)
						{
							inv.ctlUploadFlag = "";
						}
					}

					/// For all B2CSA
					if (lstSchedule.Contains("B2CSA") && DataSource?.B2CSA != null)
					{
						foreach (var inv in DataSource?.B2CSA)
						{
							inv.ctlUploadFlag = "";
						}
					}

					/// For all Nil
					if (lstSchedule.Contains("NIL") && DataSource?.Nil != null)
					{
						foreach (var inv in DataSource?.Nil)
						{
							inv.ctlUploadFlag = "";
						}
					}

					/// For all Exp
					if (lstSchedule.Contains("EXP") && DataSource?.Export != null)
					{
						foreach (var inv in DataSource?.Export)
						{
							inv.ctlUploadFlag = "";
						}
					}

					/// For Exp - Amendments
					if (lstSchedule.Contains("EXPA") && DataSource?.ExportAmedment != null)
					{
						foreach (var inv in DataSource?.ExportAmedment)
						{
							inv.ctlUploadFlag = "";
						}
					}

					/// For all Tax Liabilities
					if (lstSchedule.Contains("AT") && DataSource?.TaxLiabilities != null)
					{
						foreach (var inv in DataSource?.TaxLiabilities)
						{
							inv.ctlUploadFlag = "";
						}
					}

					/// For all Tax Liabilities Amedment
					if (lstSchedule.Contains("ATA") && DataSource?.TaxLiabilitiesAmedment != null)
					{
						foreach (var inv in DataSource?.TaxLiabilitiesAmedment)
						{
							inv.ctlUploadFlag = "";
						}
					}

					/// For all Tax Paid
					if (lstSchedule.Contains("TXPD") && DataSource?.taxPaid != null)
					{
						foreach (var inv in DataSource?.taxPaid)
						{
							inv.ctlUploadFlag = "";
						}
					}

					/// For all Tax Paid Amedment
					if (lstSchedule.Contains("TXPDA") && DataSource?.taxPaidAmedment != null)
					{
						foreach (var inv in DataSource?.taxPaidAmedment)
						{
							inv.ctlUploadFlag = "";
						}
					}
					// Picks which HSN data to clear. FY must start with a four-digit year, or
					// Substring or Convert.ToInt16 throws and the catch logs it after the earlier
					// schedules have already been cleared. Traced: FY "2023-2024" with Month "07"
					// makes the FY/Month clause true, so the split summaries are used. FY
					// "2023-2024" with Month "05" makes every clause false (2023 is not above 2023
					// or 2024), so the else branch clears HsnSac. FY "2025-2026" gives 2025 >
					// 2023, so the split branch is taken whatever FilingPeriod and the HSN
					// production switch hold.
					if ((Convert.ToInt16(FY.Substring(0, 4)) > 2024 && FilingPeriod != "042025" && IsHSNBifurcationInR1andR1AImplementedInProduction) || ((FY == "2023-2024" && Month != "04" && Month != "05" && Month != "06") || Convert.ToInt16(FY.Substring(0, 4)) > 2023) && ((FY == "2023-2024" && Month != "04" && Month != "05" && Month != "06") || Convert.ToInt16(FY.Substring(0, 4)) > 2023))
					{
						/// For  HSN B2B
						if (lstSchedule.Contains("HSN") && DataSource?.HsnB2BSummary != null)
						{
							// The single key "HSN" clears both the B2B and the B2C summaries. Each
							// is checked for null on its own, so one can be cleared while the
							// other is absent.
							foreach (var hsn in DataSource?.HsnB2BSummary)
							{
								hsn.ctlUploadFlag = "";
							}
						}


						/// For  HSN B2C
						if (lstSchedule.Contains("HSN") && DataSource?.HsnB2CSummary != null)
						{
							foreach (var hsn in DataSource?.HsnB2CSummary)
							{
								hsn.ctlUploadFlag = "";
							}
						}
					}
					else
					{
						/// For all HSN
						if (lstSchedule.Contains("HSN") && DataSource?.HsnSac != null)
						{
							// For periods that fail the check above, all HSN rows sit in the one
							// HsnSac collection.
							foreach (var hsn in DataSource?.HsnSac)
							{
								hsn.ctlUploadFlag = "";
							}
						}
					}
					/// For all Cdnr
					if (lstSchedule.Contains("CDNR") && DataSource?.CreditDebitsRegDealer != null)
					{
						foreach (var inv in DataSource?.CreditDebitsRegDealer)
						{
							inv.ctlUploadFlag = "";
						}
					}

					/// For Cdnra
					if (lstSchedule.Contains("CDNRA") && DataSource?.CreditDebitsRegDealerAmedment != null)
					{
						foreach (var inv in DataSource?.CreditDebitsRegDealerAmedment)
						{
							inv.ctlUploadFlag = "";
						}
					}

					/// For Cdnur
					if (lstSchedule.Contains("CDNUR") && DataSource?.CreditDebitsUnRegDealer != null)
					{
						foreach (var inv in DataSource?.CreditDebitsUnRegDealer)
						{
							inv.ctlUploadFlag = "";
						}
					}


					/// For Cdnura
					if (lstSchedule.Contains("CDNURA") && DataSource?.CreditDebitsUnRegDealerAmedment != null)
					{
						foreach (var inv in DataSource?.CreditDebitsUnRegDealerAmedment)
						{
							inv.ctlUploadFlag = "";
						}
					}

					/// For Doc issue
					if (lstSchedule.Contains("DOC_ISSUE") && DataSource?.DocIssued != null)
					{
						// The explicit element type makes foreach cast each item to
						// DocumentIssued, and an item that cannot be cast would throw and be
						// logged by the catch.
						foreach (EvviTo.Core.Gstr1.DocumentIssued objDocIssued in DataSource?.DocIssued)
						{
							objDocIssued.ctlUploadFlag = "";
						}
					}

					/// For all ECom Supecos52Detail
					if (IsCorporateVersion && (IsEcomScheduleVisible))
					{
						// E-commerce schedules are cleared only when both IsCorporateVersion and
						// IsEcomScheduleVisible are true; otherwise their keys in lstSchedule are
						// ignored. Each of these schedules accepts either the group key (for
						// example "ECOM") or its own labelled key (for example "ECOM-B2C"). The
						// group key clears every table in its group at once, while a labelled key
						// clears just one.
						if ((lstSchedule.Contains("SUPECO")
						   || lstSchedule.Contains("SUPECO-Liable to Collect Tax u/s 52"))
						   && DataSource?.SupEcoSec52Detail != null)
						{
							foreach (Gstr1.DBSupEcoSec52Detail inv in DataSource?.SupEcoSec52Detail)
							{
								inv.ctlUploadFlag = "";
							}
						}

						/// For all ECom SupecoSec9Of5Detail
						if ((lstSchedule.Contains("SUPECO")
						   || lstSchedule.Contains("SUPECO-Liable to Pay Tax u/s 9(5)"))
						   && DataSource?.SupEcoSec9Of5Detail != null)
						{
							foreach (var inv in DataSource?.SupEcoSec9Of5Detail)
							{
								inv.ctlUploadFlag = "";
							}
						}

						/// For all ECom SupecoASec52Detail
						if ((lstSchedule.Contains("SUPECOA")
							|| lstSchedule.Contains("SUPECOA-Ammendment Liable to Collect Tax u/s 52")
							) && DataSource?.SupEcoASec52Detail != null)
						{
							foreach (var inv in DataSource?.SupEcoASec52Detail)
							{
								inv.ctlUploadFlag = "";
							}
						}

						/// For all ECom SupecoASec9Of5Detail
						if ((lstSchedule.Contains("SUPECOA")
						   || lstSchedule.Contains("SUPECOA-Ammendment Liable to Pay Tax u/s 9(5)")
						   ) && DataSource?.SupEcoASec9Of5Detail != null)
						{
							foreach (var inv in DataSource?.SupEcoASec9Of5Detail)
							{
								inv.ctlUploadFlag = "";
							}
						}

						/// For all ECom B2BDetail
						if ((lstSchedule.Contains("ECOM")
						   || lstSchedule.Contains("ECOM-B2B")) && DataSource?.EcomB2bDetail != null)
						{
							foreach (var inv in DataSource?.EcomB2bDetail)
							{
								inv.ctlUploadFlag = "";
							}
						}

						/// For all ECom B2CDetail
						if ((lstSchedule.Contains("ECOM")
						   || lstSchedule.Contains("ECOM-B2C")) && DataSource?.EcomB2cDetail != null)
						{
							foreach (Gstr1.DBEcomB2cDetail inv in DataSource?.EcomB2cDetail)
							{
								inv.ctlUploadFlag = "";
							}
						}

						/// For all Ecom UrpToBDetail
						if ((lstSchedule.Contains("ECOM")
						   || lstSchedule.Contains("ECOM-URP2B")) && DataSource?.EcomUrpToBDetail != null)
						{
							foreach (var inv in DataSource?.EcomUrpToBDetail)
							{
								inv.ctlUploadFlag = "";
							}
						}

						/// For Ecom UrpToCDetail
						if ((lstSchedule.Contains("ECOM")
						   || lstSchedule.Contains("ECOM-URP2C")) && DataSource?.EcomUrpToCDetail != null)
						{
							foreach (var inv in DataSource?.EcomUrpToCDetail)
							{
								inv.ctlUploadFlag = "";
							}
						}

						/// For all ECom B2B ammendment
						if ((lstSchedule.Contains("ECOMA")
						   || lstSchedule.Contains("ECOMA-B2BA")
						   ) && DataSource?.EcomB2baDetail != null)
						{
							foreach (var inv in DataSource?.EcomB2baDetail)
							{
								inv.ctlUploadFlag = "";
							}
						}

						/// For all ECom B2C ammendment
						if ((lstSchedule.Contains("ECOMA")
						   || lstSchedule.Contains("ECOMA-B2CA")) && DataSource?.EcomB2caDetail != null)
						{
							foreach (var inv in DataSource?.EcomB2caDetail)
							{
								inv.ctlUploadFlag = "";
							}
						}

						/// For all Ecom ammendment UrpToB
						if ((lstSchedule.Contains("ECOMA")
						   || lstSchedule.Contains("ECOMA-URP2BA")) && DataSource?.EcomUrpToBaDetail != null)
						{
							foreach (var inv in DataSource?.EcomUrpToBaDetail)
							{
								inv.ctlUploadFlag = "";
							}
						}

						/// For Ecom ammednet UrpToC
						if ((lstSchedule.Contains("ECOMA")
							|| lstSchedule.Contains("ECOMA-URP2CA")) && DataSource?.EcomUrpToCaDetail != null)
						{
							foreach (var inv in DataSource?.EcomUrpToCaDetail)
							{
								inv.ctlUploadFlag = "";
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				// Errors are logged through Logger.DBError with the base ProgressPanel and not
				// rethrown, so the caller sees no failure and flags cleared before the error stay
				// cleared.
				Logger.DBError(ex, base.ProgressPanel);
			}
		}

	}
}
