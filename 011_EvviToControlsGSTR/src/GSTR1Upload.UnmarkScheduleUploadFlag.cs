/*
 * Clears the upload markers on rows of the chosen GSTR-1 schedules held in DataSource, so those
 * rows no longer carry an upload flag. The one method takes a list of schedule codes and first
 * rejects Month "00" with a message. For each code it recognises, it walks the matching DataSource
 * collection and blanks ctlUploadFlag on every row. Which HSN collections it touches depends on
 * the financial year, the filing period, a production switch and whether the API setting names a
 * sandbox. E-commerce schedules are handled only in the corporate version, and only when that
 * schedule is visible.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Dynamic;

using Syncfusion.Data;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.XlsIO;
using Syncfusion.Pdf;
using Syncfusion.Pdf.Grid;

using Newtonsoft.Json;
using System.Windows.Controls.Primitives;
using System.Linq.Expressions;

using Microsoft.Win32;
using System.Data;
using DataTable = System.Data.DataTable;
using DataRow = System.Data.DataRow;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR1Upload.xaml
    /// </summary>
    public partial class GSTR1Upload : ApiUCBase
    {

        /// <summary>
        /// lstSchedule is matched with exact, case-sensitive List.Contains, so unknown codes are
        /// ignored and duplicates change nothing. An empty list leaves all rows as they are. A null
        /// list throws inside the try and ends up in the log.
        /// </summary>
        private void UnmarkUploadFlag(List<string> lstSchedule)
        {
            // Any exception is logged through Logger.DBError and not rethrown. Collections cleared
            // before the failing step stay cleared, because nothing is rolled back.
            try
            {
                // This check runs before any row is touched, so the rejected "All" month leaves
                // every flag unchanged.
                if (this.Month == "00")
                {
                    MessageBox.Show("Select Return Filing Month other than All.");
                    return;
                }
                // B2B is the only schedule that also resets PayLoadGeneratedFlag to 0. All other
                // schedules clear just ctlUploadFlag.
                if (lstSchedule.Contains("B2B"))
                {
                    // The null check skips the loop when DataSource or the collection is null,
                    // because the ?. chain then yields null. The same guard repeats for every
                    // schedule below.
                    if (DataSource?.B2BInvs != null)
                        foreach (var item in DataSource?.B2BInvs) { item.ctlUploadFlag = ""; item.PayLoadGeneratedFlag = 0; }
                }
                if (lstSchedule.Contains("B2BA"))
                {
                    if (DataSource?.B2BAInvs != null)
                        foreach (var item in DataSource?.B2BAInvs) { item.ctlUploadFlag = ""; }
                }
                if (lstSchedule.Contains("B2CL"))
                {
                    if (DataSource?.B2CLInvs != null)
                        foreach (var item in DataSource?.B2CLInvs) { item.ctlUploadFlag = ""; }
                }
                if (lstSchedule.Contains("B2CLA"))
                {
                    if (DataSource?.B2CLAInvs != null)
                        foreach (var item in DataSource?.B2CLAInvs) { item.ctlUploadFlag = ""; }
                }
                if (lstSchedule.Contains("B2CS"))
                {
                    if (DataSource?.B2CS != null)
                        foreach (var item in DataSource?.B2CS) { item.ctlUploadFlag = ""; }
                }
                if (lstSchedule.Contains("B2CSA"))
                {
                    if (DataSource?.B2CSA != null)
                        foreach (var item in DataSource?.B2CSA) { item.ctlUploadFlag = ""; }
                }
                if (lstSchedule.Contains("NIL"))
                {
                    if (DataSource?.Nil != null)
                        foreach (var item in DataSource?.Nil) { item.ctlUploadFlag = ""; }
                }
                if (lstSchedule.Contains("EXP"))
                {
                    if (DataSource?.Export != null)
                        foreach (var item in DataSource?.Export) { item.ctlUploadFlag = ""; }
                }
                if (lstSchedule.Contains("EXPA"))
                {
                    if (DataSource?.ExportAmedment != null)
                        foreach (var item in DataSource?.ExportAmedment) { item.ctlUploadFlag = ""; }
                }
                if (lstSchedule.Contains("AT"))
                {
                    if (DataSource?.TaxLiabilities != null)
                        foreach (var item in DataSource?.TaxLiabilities) { item.ctlUploadFlag = ""; }
                }
                if (lstSchedule.Contains("ATA"))
                {
                    if (DataSource?.TaxLiabilitiesAmedment != null)
                        foreach (var item in DataSource?.TaxLiabilitiesAmedment) { item.ctlUploadFlag = ""; }
                }
                if (lstSchedule.Contains("TXPD"))
                {
                    if (DataSource?.taxPaid != null)
                        foreach (var item in DataSource?.taxPaid) { item.ctlUploadFlag = ""; }
                }
                if (lstSchedule.Contains("TXPDA"))
                {
                    if (DataSource?.taxPaidAmedment != null)
                        foreach (var item in DataSource?.taxPaidAmedment) { item.ctlUploadFlag = ""; }
                }

                // && binds tighter than ||, so there are two ways into the split HSN branch. The
                // first is FY year after 2024, FilingPeriod not "042025", and the implementation
                // switch on. For example, FY "2025-2026" in period "052025" qualifies. The second
                // is a sandbox ASP name together with either FY "2023-2024" outside months 04–06,
                // or FY year after 2023. For example, FY "2023-2024" with Month "05" on sandbox
                // fails both and goes to the else branch. A FY under four characters or with a
                // non-numeric prefix throws, and the exception is logged.
                if ((Convert.ToInt16(FY.Substring(0, 4)) > 2024 && this.FilingPeriod != "042025" && this.IsHSNBifurcationInR1andR1AImplementedInProduction)
                    || ((EvviTo.API.APISession)base.GstSession)?.ApiSetting?.ASPName?.ToUpper().Contains("SANDBOX") == true && ((FY == "2023-2024" && Month != "04" && Month != "05" && Month != "06") || Convert.ToInt16(FY.Substring(0, 4)) > 2023))
                {
                    // The single code "HSN" clears both split summaries, B2B here and B2C in the
                    // next block. There is no separate code for each summary.
                    if (lstSchedule.Contains("HSN"))
                    {
                        if (DataSource?.HsnB2BSummary != null)
                            foreach (var item in DataSource?.HsnB2BSummary) { item.ctlUploadFlag = ""; }
                    }
                    if (lstSchedule.Contains("HSN"))
                    {
                        if (DataSource?.HsnB2CSummary != null)
                            foreach (var item in DataSource?.HsnB2CSummary) { item.ctlUploadFlag = ""; }
                    }
                }
                else
                {
                    // Outside the split branch only the combined HsnSac rows are cleared, and the
                    // B2B and B2C summaries keep their flags.
                    if (lstSchedule.Contains("HSN"))
                    {
                        if (DataSource?.HsnSac != null)
                            foreach (var item in DataSource?.HsnSac) { item.ctlUploadFlag = ""; }
                    }
                }

                // Credit/debit note schedules are handled unconditionally, like the B2B through
                // TXPDA schedules above.
                if (lstSchedule.Contains("CDNR"))
                {
                    if (DataSource?.CreditDebitsRegDealer != null)
                        foreach (var item in DataSource?.CreditDebitsRegDealer) { item.ctlUploadFlag = ""; }
                }
                if (lstSchedule.Contains("CDNRA"))
                {
                    if (DataSource?.CreditDebitsRegDealerAmedment != null)
                        foreach (var item in DataSource?.CreditDebitsRegDealerAmedment) { item.ctlUploadFlag = ""; }
                }
                if (lstSchedule.Contains("CDNUR"))
                {
                    if (DataSource?.CreditDebitsUnRegDealer != null)
                        foreach (var item in DataSource?.CreditDebitsUnRegDealer) { item.ctlUploadFlag = ""; }
                }
                if (lstSchedule.Contains("CDNURA"))
                {
                    if (DataSource?.CreditDebitsUnRegDealerAmedment != null)
                        foreach (var item in DataSource?.CreditDebitsUnRegDealerAmedment) { item.ctlUploadFlag = ""; }
                }
                // DOC_ISSUE clears the DocIssued rows. It is the last schedule handled regardless
                // of version.
                if (lstSchedule.Contains("DOC_ISSUE"))
                {
                    if (DataSource?.DocIssued != null)
                        foreach (var item in DataSource?.DocIssued) { item.ctlUploadFlag = ""; }
                }
                // When either condition is false, every SUPECO and ECOM code in the list is
                // silently ignored.
                if (this.IsCorporateVersion && IsEcomScheduleVisible)
                {
                    // Either the group code "SUPECO" or this exact long label selects the section
                    // 52 rows. "SUPECO" therefore clears both this and the section 9(5) block that
                    // follows. The labels must match character for character, including the
                    // spelling "Ammendment" used below.
                    if (lstSchedule.Contains("SUPECO") || lstSchedule.Contains("SUPECO-Liable to Collect Tax u/s 52"))
                    {
                        if (DataSource?.SupEcoSec52Detail != null)
                            foreach (var item in DataSource?.SupEcoSec52Detail) { item.ctlUploadFlag = ""; }
                    }
                    if (lstSchedule.Contains("SUPECO") || lstSchedule.Contains("SUPECO-Liable to Pay Tax u/s 9(5)"))
                    {
                        if (DataSource?.SupEcoSec9Of5Detail != null)
                            foreach (var item in DataSource?.SupEcoSec9Of5Detail) { item.ctlUploadFlag = ""; }
                    }
                    // "SUPECOA" clears both amended supplier sections, while each long label
                    // clears only its own section.
                    if (lstSchedule.Contains("SUPECOA") || lstSchedule.Contains("SUPECOA-Ammendment Liable to Collect Tax u/s 52"))
                    {
                        if (DataSource?.SupEcoASec52Detail != null)
                            foreach (var item in DataSource?.SupEcoASec52Detail) { item.ctlUploadFlag = ""; }
                    }
                    if (lstSchedule.Contains("SUPECOA") || lstSchedule.Contains("SUPECOA-Ammendment Liable to Pay Tax u/s 9(5)"))
                    {
                        if (DataSource?.SupEcoASec9Of5Detail != null)
                            foreach (var item in DataSource?.SupEcoASec9Of5Detail) { item.ctlUploadFlag = ""; }
                    }
                    // "ECOM" clears all four e-commerce detail collections (B2B, B2C, URP2B,
                    // URP2C). A sub-label such as "ECOM-B2C" clears only its own collection.
                    if (lstSchedule.Contains("ECOM") || lstSchedule.Contains("ECOM-B2B"))
                    {
                        if (DataSource?.EcomB2bDetail != null)
                            foreach (var item in DataSource?.EcomB2bDetail) { item.ctlUploadFlag = ""; }
                    }
                    if (lstSchedule.Contains("ECOM") || lstSchedule.Contains("ECOM-B2C"))
                    {
                        if (DataSource?.EcomB2cDetail != null)
                            foreach (var item in DataSource?.EcomB2cDetail) { item.ctlUploadFlag = ""; }
                    }
                    if (lstSchedule.Contains("ECOM") || lstSchedule.Contains("ECOM-URP2B"))
                    {
                        if (DataSource?.EcomUrpToBDetail != null)
                            foreach (var item in DataSource?.EcomUrpToBDetail) { item.ctlUploadFlag = ""; }
                    }
                    if (lstSchedule.Contains("ECOM") || lstSchedule.Contains("ECOM-URP2C"))
                    {
                        if (DataSource?.EcomUrpToCDetail != null)
                            foreach (var item in DataSource?.EcomUrpToCDetail) { item.ctlUploadFlag = ""; }
                    }
                    // The amended group works the same way: "ECOMA" clears all four amended
                    // collections, and each "ECOMA-…" label clears one.
                    if (lstSchedule.Contains("ECOMA") || lstSchedule.Contains("ECOMA-B2BA"))
                    {
                        if (DataSource?.EcomB2baDetail != null)
                            foreach (var item in DataSource?.EcomB2baDetail) { item.ctlUploadFlag = ""; }
                    }
                    if (lstSchedule.Contains("ECOMA") || lstSchedule.Contains("ECOMA-B2CA"))
                    {
                        if (DataSource?.EcomB2caDetail != null)
                            foreach (var item in DataSource?.EcomB2caDetail) { item.ctlUploadFlag = ""; }
                    }
                    if (lstSchedule.Contains("ECOMA") || lstSchedule.Contains("ECOMA-URP2BA"))
                    {
                        if (DataSource?.EcomUrpToBaDetail != null)
                            foreach (var item in DataSource?.EcomUrpToBaDetail) { item.ctlUploadFlag = ""; }
                    }
                    // This is the last amended e-commerce collection. After it, control leaves the
                    // corporate block and the method returns with no refresh or save of its own.
                    if (lstSchedule.Contains("ECOMA") || lstSchedule.Contains("ECOMA-URP2CA"))
                    {
                        if (DataSource?.EcomUrpToCaDetail != null)
                            foreach (var item in DataSource?.EcomUrpToCaDetail) { item.ctlUploadFlag = ""; }
                    }
                }
            }
            catch (Exception ex) { Logger.DBError(ex, ProgressPanel); }
        }
    }
}
