using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using EvviTo.Core;
using System.Windows;
using static EvviTo.Core.IMSModel;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for IMSDashboard.xaml
    /// </summary>
    public partial class IMSDashboard : ApiUCBase
    {
        /// <summary>
        /// Returns how many records in the chosen schedules need uploading, summed over every
        /// schedule named in lstSchedule. Names must match exactly, for example "B2B-CDNR" with the
        /// hyphen. An unknown name adds nothing, and a name listed twice is counted twice. Example:
        /// with "ECOM" and "IMPG" selected, 3 changed ECOM records and 2 changed IMPG records give
        /// 5.
        /// </summary>
        private long GetCountNoOfRecordsToUpload(List<string> lstSchedule, bool IsReset = false)
        {
            // The running total starts at zero, so an empty lstSchedule returns 0. Every block
            // adds its count to this total, so the block order does not change the result.
            int inc = 0;

            // A reset counts records by their earlier action alone, so a record counts when its
            // prev flag is A, R or P, whatever its current flag says. A normal upload counts only
            // records whose action has changed. The two sets can differ, so the same schedules can
            // give different totals in each mode.
            if (!IsReset)
            {
                // B2B records whose action flag is set and differs from the prev action flag
                if (lstSchedule.Contains("B2B"))
                {
                    inc = inc + (_DataSource?.B2BInvs?.Where(x => (!String.IsNullOrEmpty(x.ActionFlag) && x.ActionFlag != x.PrevActionFlag)
                                                                   )?.Count() ?? 0);
                }

                // B2BA records whose action flag is set and differs from the prev action flag
                if (lstSchedule.Contains("B2BA"))
                {
                    // A record counts only when its flag is non-empty and differs from the prev
                    // flag. A record never actioned (null or empty flag) does not count, nor does
                    // one whose flag equals the prev flag. A record whose flag was set while the
                    // prev flag is null does count, since null differs from any non-empty string.
                    inc = inc + (_DataSource?.B2BAInvs?.Where(x => (!String.IsNullOrEmpty(x.ActionFlag) && x.ActionFlag != x.PrevActionFlag)
                                                                   )?.Count() ?? 0);
                }

                // B2BCDNR records whose action flag is set and differs from the prev action flag
                if (lstSchedule.Contains("B2B-CDNR"))
                {
                    // If _DataSource or the collection is null, the ?? 0 makes this schedule add
                    // nothing rather than throw. A null lstSchedule is not guarded against, and
                    // Contains would throw.
                    inc = inc + (_DataSource?.B2BCDNR?.Where(x => (!String.IsNullOrEmpty(x.ActionFlag) && x.ActionFlag != x.PrevActionFlag)
                                                                   )?.Count() ?? 0);
                }

                // B2BCDNRA records whose action flag is set and differs from the prev action flag
                if (lstSchedule.Contains("B2B-CDNRA"))
                {
                    inc = inc + (_DataSource?.B2BCDNRA?.Where(x => (!String.IsNullOrEmpty(x.ActionFlag) && x.ActionFlag != x.PrevActionFlag)
                                                                   )?.Count() ?? 0);
                }

                // ECOM records whose action flag is set and differs from the prev action flag
                if (lstSchedule.Contains("ECOM"))
                {
                    inc = inc + (_DataSource?.EcomInvs?.Where(x => (!String.IsNullOrEmpty(x.ActionFlag) && x.ActionFlag != x.PrevActionFlag)
                                                                   )?.Count() ?? 0);
                }

                // ECOMA records whose action flag is set and differs from the prev action flag
                if (lstSchedule.Contains("ECOMA"))
                {
                    inc = inc + (_DataSource?.EcomaInvs?.Where(x => (!String.IsNullOrEmpty(x.ActionFlag) && x.ActionFlag != x.PrevActionFlag)
                                                                   )?.Count() ?? 0);
                }

                // IMPG records whose action flag is set and differs from the prev action flag
                if (lstSchedule.Contains("IMPG"))
                {
                    inc = inc + (_DataSource?.ImpgInvs?.Where(x => (!String.IsNullOrEmpty(x.ActionFlag) && x.ActionFlag != x.PrevActionFlag)
                                                                   )?.Count() ?? 0);
                }

                // IMPGA records whose action flag is set and differs from the prev action flag
                if (lstSchedule.Contains("IMPGA"))
                {
                    inc = inc + (_DataSource?.ImpgaInvs?.Where(x => (!String.IsNullOrEmpty(x.ActionFlag) && x.ActionFlag != x.PrevActionFlag)
                                                                   )?.Count() ?? 0);
                }

                // IMPGSEZ records whose action flag is set and differs from the prev action flag
                if (lstSchedule.Contains("IMPGSEZ"))
                {
                    inc = inc + (_DataSource?.ImpgSezInvs?.Where(x => (!String.IsNullOrEmpty(x.ActionFlag) && x.ActionFlag != x.PrevActionFlag)
                                                                   )?.Count() ?? 0);
                }

                // IMPGSEZA records whose action flag is set and differs from the prev action flag
                if (lstSchedule.Contains("IMPGSEZA"))
                {
                    inc = inc + (_DataSource?.ImpgSezaInvs?.Where(x => (!String.IsNullOrEmpty(x.ActionFlag) && x.ActionFlag != x.PrevActionFlag)
                                                                   )?.Count() ?? 0);
                }
            }
            else
            {
                // B2B records whose prev action flag is A, R or P
                if (lstSchedule.Contains("B2B"))
                {
                    inc = inc + (_DataSource?.B2BInvs?.Where(x => (!String.IsNullOrEmpty(x.PrevActionFlag) &&
                                                                    ((x.PrevActionFlag == "A") || (x.PrevActionFlag == "R") ||
                                                                    (x.PrevActionFlag == "P")))
                                                                   )?.Count() ?? 0);
                }

                // B2BA records whose prev action flag is A, R or P
                if (lstSchedule.Contains("B2BA"))
                {
                    // The IsNullOrEmpty test already fails whenever the prev flag matches A, R or
                    // P. Those three literal comparisons decide the count on their own. Any other
                    // prev flag value, or a different letter case, is not counted.
                    inc = inc + (_DataSource?.B2BAInvs?.Where(x => (!String.IsNullOrEmpty(x.PrevActionFlag) &&
                                                                    ((x.PrevActionFlag == "A") || (x.PrevActionFlag == "R") ||
                                                                    (x.PrevActionFlag == "P")))
                                                                   )?.Count() ?? 0);
                }

                // B2BCDNR records whose prev action flag is A, R or P
                if (lstSchedule.Contains("B2B-CDNR"))
                {
                    // On reset, a record counts when its earlier action was accept (A), reject (R)
                    // or pending (P), because that action has to be cleared on upload. Records
                    // with no earlier action add nothing.
                    inc = inc + (_DataSource?.B2BCDNR?.Where(x => (!String.IsNullOrEmpty(x.PrevActionFlag) &&
                                                                    ((x.PrevActionFlag == "A") || (x.PrevActionFlag == "R") ||
                                                                    (x.PrevActionFlag == "P")))
                                                                   )?.Count() ?? 0);
                }

                // B2BCDNRA records whose prev action flag is A, R or P
                if (lstSchedule.Contains("B2B-CDNRA"))
                {
                    inc = inc + (_DataSource?.B2BCDNRA?.Where(x => (!String.IsNullOrEmpty(x.PrevActionFlag) &&
                                                                    ((x.PrevActionFlag == "A") || (x.PrevActionFlag == "R") ||
                                                                    (x.PrevActionFlag == "P")))
                                                                   )?.Count() ?? 0);
                }

                // ECOM records whose prev action flag is A, R or P
                if (lstSchedule.Contains("ECOM"))
                {
                    inc = inc + (_DataSource?.EcomInvs?.Where(x => (!String.IsNullOrEmpty(x.PrevActionFlag) &&
                                                                    ((x.PrevActionFlag == "A") || (x.PrevActionFlag == "R") ||
                                                                    (x.PrevActionFlag == "P")))
                                                                   )?.Count() ?? 0);
                }

                // ECOMA records whose prev action flag is A, R or P
                if (lstSchedule.Contains("ECOMA"))
                {
                    inc = inc + (_DataSource?.EcomaInvs?.Where(x => (!String.IsNullOrEmpty(x.PrevActionFlag) &&
                                                                    ((x.PrevActionFlag == "A") || (x.PrevActionFlag == "R") ||
                                                                    (x.PrevActionFlag == "P")))
                                                                   )?.Count() ?? 0);
                }

                // IMPG records whose prev action flag is A, R or P
                if (lstSchedule.Contains("IMPG"))
                {
                    inc = inc + (_DataSource?.ImpgInvs?.Where(x => (!String.IsNullOrEmpty(x.PrevActionFlag) &&
                                                                    ((x.PrevActionFlag == "A") || (x.PrevActionFlag == "R") ||
                                                                    (x.PrevActionFlag == "P")))
                                                                   )?.Count() ?? 0);
                }

                // IMPGA records whose prev action flag is A, R or P
                if (lstSchedule.Contains("IMPGA"))
                {
                    inc = inc + (_DataSource?.ImpgaInvs?.Where(x => (!String.IsNullOrEmpty(x.PrevActionFlag) &&
                                                                    ((x.PrevActionFlag == "A") || (x.PrevActionFlag == "R") ||
                                                                    (x.PrevActionFlag == "P")))
                                                                   )?.Count() ?? 0);
                }

                // IMPGSEZ records whose prev action flag is A, R or P
                if (lstSchedule.Contains("IMPGSEZ"))
                {
                    inc = inc + (_DataSource?.ImpgSezInvs?.Where(x => (!String.IsNullOrEmpty(x.PrevActionFlag) &&
                                                                    ((x.PrevActionFlag == "A") || (x.PrevActionFlag == "R") ||
                                                                    (x.PrevActionFlag == "P")))
                                                                   )?.Count() ?? 0);
                }

                // IMPGSEZA records whose prev action flag is A, R or P
                if (lstSchedule.Contains("IMPGSEZA"))
                {
                    inc = inc + (_DataSource?.ImpgSezaInvs?.Where(x => (!String.IsNullOrEmpty(x.PrevActionFlag) &&
                                                                    ((x.PrevActionFlag == "A") || (x.PrevActionFlag == "R") ||
                                                                    (x.PrevActionFlag == "P")))
                                                                   )?.Count() ?? 0);
                }
            }

            // The total is kept as an int and widened to long on return.
            return inc;
        }
    }
}
