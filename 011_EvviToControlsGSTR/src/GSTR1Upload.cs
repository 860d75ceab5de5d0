/*
 * Counts the GSTR-1 entries still waiting to be uploaded, limited to the schedule codes the caller
 * asks for. Each schedule code maps to one collection on the shared _DataSource, and only entries
 * whose ctlUploadFlag is not "U" are counted. The HSN B2B and B2C summary lists are added only
 * when a period and sandbox check passes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Data;
using EvviTo.API;
using EvviTo.Core;
using System.Windows.Threading;
using GenerateUDIN;
using System.IO.Compression;
using EvviTo.Controls.Common;
using Newtonsoft.Json;
using Syncfusion.XlsIO;
using Microsoft.Win32;
using System.Windows.Forms;
using System.Data.Entity;
using Syncfusion.Data.Extensions;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR1Upload : ApiUCBase
    {
        #region Private Variables
        /// <summary>
        /// Every count reads this through null-conditionals, so a null source or a null collection
        /// adds zero instead of throwing.
        /// </summary>
        private Gstr1 _DataSource { get; set; }

        #endregion

        #region "Methods"
        /// <summary>
        /// Matching uses List.Contains, so codes must match exactly: asking for "B2B" does not also
        /// count B2BAInvs. An empty list returns 0. The int total is widened to long on return.
        /// </summary>
        private long GetCountNoOfRecordsToUpload(List<string> lstSchedule)
        {
            int iFilesToBeUploaded = 0;
            if (lstSchedule.Contains("B2BA"))
                iFilesToBeUploaded += _DataSource?.B2BAInvs?.Where(x => x.ctlUploadFlag != "U")?.Count() ?? 0;
            if (lstSchedule.Contains("B2B"))
                iFilesToBeUploaded += _DataSource?.B2BInvs?.Where(x => x.ctlUploadFlag != "U")?.Count() ?? 0;
            if (lstSchedule.Contains("B2CLA"))
                iFilesToBeUploaded += _DataSource?.B2CLAInvs?.Where(x => x.ctlUploadFlag != "U")?.Count() ?? 0;
            if (lstSchedule.Contains("B2CL"))
                iFilesToBeUploaded += _DataSource?.B2CLInvs?.Where(x => x.ctlUploadFlag != "U")?.Count() ?? 0;
            if (lstSchedule.Contains("B2CS"))
                iFilesToBeUploaded += _DataSource?.B2CS?.Where(x => x.ctlUploadFlag != "U")?.Count() ?? 0;
            if (lstSchedule.Contains("B2CSA"))
                iFilesToBeUploaded += _DataSource?.B2CSA?.Where(x => x.ctlUploadFlag != "U")?.Count() ?? 0;
            if (lstSchedule.Contains("CDNR"))
                iFilesToBeUploaded += _DataSource?.CreditDebitsRegDealer?.Where(x => x.ctlUploadFlag != "U")?.Count() ?? 0;
            if (lstSchedule.Contains("CDNRA"))
                iFilesToBeUploaded += _DataSource?.CreditDebitsRegDealerAmedment?.Where(x => x.ctlUploadFlag != "U")?.Count() ?? 0;
            if (lstSchedule.Contains("CDNUR"))
                iFilesToBeUploaded += _DataSource?.CreditDebitsUnRegDealer?.Where(x => x.ctlUploadFlag != "U")?.Count() ?? 0;
            if (lstSchedule.Contains("CDNURA"))
                iFilesToBeUploaded += _DataSource?.CreditDebitsUnRegDealerAmedment?.Where(x => x.ctlUploadFlag != "U")?.Count() ?? 0;
            if (lstSchedule.Contains("DOC_ISSUE"))
                iFilesToBeUploaded += _DataSource?.DocIssued?.Where(x => x.ctlUploadFlag != "U")?.Count() ?? 0;
            if (lstSchedule.Contains("EXP"))
                iFilesToBeUploaded += _DataSource?.Export?.Where(x => x.ctlUploadFlag != "U")?.Count() ?? 0;
            if (lstSchedule.Contains("EXPA"))
                iFilesToBeUploaded += _DataSource?.ExportAmedment?.Where(x => x.ctlUploadFlag != "U")?.Count() ?? 0;
            if (lstSchedule.Contains("HSN"))
                iFilesToBeUploaded += _DataSource?.HsnSac?.Where(x => x.ctlUploadFlag != "U")?.Count() ?? 0;

            // The summaries count when the FY start year is after 2024, the period is not "042025"
            // and IsHSNBifurcationInR1andR1AImplementedInProduction is true. They also count when
            // ASPName contains "SANDBOX" and either the FY is "2023-2024" outside months 04 to 06,
            // or the start year is after 2023. Example: FY "2025-2026", period "052025", flag true
            // passes the first branch. FY must have at least four leading digits, or Substring or
            // Convert.ToInt16 throws.
            if (!(Convert.ToInt16(FY.Substring(0, 4)) <= 2024
                || FilingPeriod == "042025"
                || !IsHSNBifurcationInR1andR1AImplementedInProduction)
                || (((APISession)GstSession)?.ApiSetting?.ASPName?.ToUpper()?.Contains("SANDBOX") == true
                && ((FY == "2023-2024"
                && Month != "04"
                && Month != "05"
                && Month != "06")
                || Convert.ToInt16(FY.Substring(0, 4)) > 2023)))
            {
                // "HSN" here adds both summary lists on top of HsnSac, which was already counted
                // above.
                if (lstSchedule.Contains("HSN"))
                    iFilesToBeUploaded += _DataSource?.HsnB2BSummary?.Where(x => x.ctlUploadFlag != "U")?.Count() ?? 0;
                if (lstSchedule.Contains("HSN"))
                    iFilesToBeUploaded += _DataSource?.HsnB2CSummary?.Where(x => x.ctlUploadFlag != "U")?.Count() ?? 0;
            }
            // The AT, ATA, TXPD and TXPDA checks do not depend on the period rule.
            if (lstSchedule.Contains("AT"))
                iFilesToBeUploaded += _DataSource?.TaxLiabilities?.Where(x => x.ctlUploadFlag != "U")?.Count() ?? 0;
            if (lstSchedule.Contains("ATA"))
                iFilesToBeUploaded += _DataSource?.TaxLiabilitiesAmedment?.Where(x => x.ctlUploadFlag != "U")?.Count() ?? 0;
            if (lstSchedule.Contains("TXPD"))
                iFilesToBeUploaded += _DataSource?.taxPaid?.Where(x => x.ctlUploadFlag != "U")?.Count() ?? 0;
            if (lstSchedule.Contains("TXPDA"))
                iFilesToBeUploaded += _DataSource?.taxPaidAmedment?.Where(x => x.ctlUploadFlag != "U")?.Count() ?? 0;
            return iFilesToBeUploaded;
        }
        #endregion
    }
}
