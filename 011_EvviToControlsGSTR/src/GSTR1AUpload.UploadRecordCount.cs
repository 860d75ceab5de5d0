/*
 * Counts how many records across the requested GSTR-1A schedules still need uploading, meaning
 * those whose ctlUploadFlag is not "U". Each schedule code in the list is matched exactly against
 * a fixed set of codes, and the matching collection on _DataSource is filtered and counted. The
 * separate B2B and B2C HSN summaries are added only when the filing year, period, production flag
 * or sandbox session allow it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvviTo.API;
using EvviTo.Controls.Common;
using EvviTo.Core;
namespace EvviTo.Controls.GSTR
{
    public partial class GSTR1AUpload : ApiUCBase
    {
        private long GetCountNoOfRecordsToUpload(List<string> lstSchedule)
        {
            // The running total is an int and is widened to long only on return.
            int totalCount = 0;

            // A null _DataSource or a null collection adds zero. Any record whose flag is not "U"
            // is counted, including one whose flag is null. Contains is case-sensitive, so "b2ba"
            // adds nothing.
            if (lstSchedule.Contains("B2BA")) totalCount += _DataSource?.B2BAInvs?.Where(x => x.ctlUploadFlag != "U")?.Count() ?? 0;

            if (lstSchedule.Contains("B2B")) totalCount += _DataSource?.B2BInvs?.Where(x => x.ctlUploadFlag != "U")?.Count() ?? 0;

            if (lstSchedule.Contains("B2CLA")) totalCount += _DataSource?.B2CLAInvs?.Where(x => x.ctlUploadFlag != "U")?.Count() ?? 0;

            if (lstSchedule.Contains("B2CL")) totalCount += _DataSource?.B2CLInvs?.Where(x => x.ctlUploadFlag != "U")?.Count() ?? 0;

            if (lstSchedule.Contains("B2CS")) totalCount += _DataSource?.B2CS?.Where(x => x.ctlUploadFlag != "U")?.Count() ?? 0;

            if (lstSchedule.Contains("B2CSA")) totalCount += _DataSource?.B2CSA?.Where(x => x.ctlUploadFlag != "U")?.Count() ?? 0;

            if (lstSchedule.Contains("CDNR")) totalCount += _DataSource?.CreditDebitsRegDealer?.Where(x => x.ctlUploadFlag != "U")?.Count() ?? 0;

            if (lstSchedule.Contains("CDNRA")) totalCount += _DataSource?.CreditDebitsRegDealerAmedment?.Where(x => x.ctlUploadFlag != "U")?.Count() ?? 0;

            if (lstSchedule.Contains("CDNUR")) totalCount += _DataSource?.CreditDebitsUnRegDealer?.Where(x => x.ctlUploadFlag != "U")?.Count() ?? 0;

            if (lstSchedule.Contains("CDNURA")) totalCount += _DataSource?.CreditDebitsUnRegDealerAmedment?.Where(x => x.ctlUploadFlag != "U")?.Count() ?? 0;

            if (lstSchedule.Contains("DOC_ISSUE")) totalCount += _DataSource?.DocIssued?.Where(x => x.ctlUploadFlag != "U")?.Count() ?? 0;

            if (lstSchedule.Contains("EXP")) totalCount += _DataSource?.Export?.Where(x => x.ctlUploadFlag != "U")?.Count() ?? 0;

            if (lstSchedule.Contains("EXPA")) totalCount += _DataSource?.ExportAmedment?.Where(x => x.ctlUploadFlag != "U")?.Count() ?? 0;

            if (lstSchedule.Contains("HSN")) totalCount += _DataSource?.HsnSac?.Where(x => x.ctlUploadFlag != "U")?.Count() ?? 0;

            // FY must start with four digits, because Convert.ToInt16 runs before any other test.
            // For example, FY "2025-2026" with FilingPeriod "052025" and the production flag set
            // passes. Under a sandbox ASP, FY "2023-2024" passes for Month "07" but fails for
            // Month "04".
            if ((Convert.ToInt16(FY.Substring(0, 4)) > 2024 && FilingPeriod != "042025" && IsHSNBifurcationInR1andR1AImplementedInProduction) ||
                (GstSession != null && ((APISession)GstSession)?.ApiSetting?.ASPName?.ToUpper()?.Contains("SANDBOX") == true &&
               ((FY == "2023-2024" && Month != "04" && Month != "05" && Month != "06") || Convert.ToInt16(FY.Substring(0, 4)) > 2023)))
            {
                // The summaries are counted on top of the plain HsnSac records, and only when HSN
                // was requested.
                if (lstSchedule.Contains("HSN"))
                {
                    totalCount += _DataSource?.HsnB2BSummary?.Where(x => x.ctlUploadFlag != "U")?.Count() ?? 0;

                    totalCount += _DataSource?.HsnB2CSummary?.Where(x => x.ctlUploadFlag != "U")?.Count() ?? 0;
                }
            }

            if (lstSchedule.Contains("AT")) totalCount += _DataSource?.TaxLiabilities?.Where(x => x.ctlUploadFlag != "U")?.Count() ?? 0;

            if (lstSchedule.Contains("ATA")) totalCount += _DataSource?.TaxLiabilitiesAmedment?.Where(x => x.ctlUploadFlag != "U")?.Count() ?? 0;

            if (lstSchedule.Contains("TXPD")) totalCount += _DataSource?.taxPaid?.Where(x => x.ctlUploadFlag != "U")?.Count() ?? 0;

            if (lstSchedule.Contains("TXPDA")) totalCount += _DataSource?.taxPaidAmedment?.Where(x => x.ctlUploadFlag != "U")?.Count() ?? 0;

            return totalCount;
        }
    }
}
