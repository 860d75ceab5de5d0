/*
 * Copies a GSTR2X summary from its JSON model into a GSTR2XSummary object. Header fields (GSTIN,
 * period, checksum) are set first. Then each of the four sections tds, tdsa, tcs and tcsa is
 * handled the same way: when present in the JSON, its summary collection is replaced by a new one
 * holding a single entry built from the accepted and rejected totals. A null JSON leaves the
 * target untouched. A null section leaves that section's existing collection as it was, so values
 * from an earlier call can remain.
 */
using System.Collections.ObjectModel;
using System.IO.Compression;
using System.Runtime.CompilerServices;
using EvviTo.API;
using System.IO.Pipes;

namespace EvviTo.Core
{
    public class Gstr2XSummaryTool
    {
        /// <summary>
        /// dsGstr2x is dereferenced whenever jGSTR2X is non-null, so it must be supplied in that
        /// case. Missing header strings become "".
        /// </summary>
        public static void ExtractSummaryFromJSon(JsonModels.GSTR2XSummaryJson jGSTR2X, GSTR2XSummary dsGstr2x)
        {
            if (jGSTR2X != null)
            {
                dsGstr2x.GSTIN = jGSTR2X?.gstin ?? "";
                dsGstr2x.ReturnPeriod = jGSTR2X?.ret_period ?? "";
                dsGstr2x.Checksum = jGSTR2X?.chksum ?? "";

                if (jGSTR2X.tds != null)
                {
                    dsGstr2x.TdsSummary = new ObservableCollection<GSTR2XSummary.TdsCreditReceivedSummary>();
                    // Accepted and rejected totals share this one object, so each section
                    // collection holds exactly one item after this method runs.
                    GSTR2XSummary.TdsCreditReceivedSummary tds = new GSTR2XSummary.TdsCreditReceivedSummary();

                    // A missing accepted block leaves the Accepted totals at the object's
                    // defaults. For example, accepted present with rejected null gives real
                    // accepted totals and default rejected ones.
                    if (jGSTR2X.tds.accepted != null)
                    {
                        tds.TotalAmountAccepted = jGSTR2X?.tds.accepted.tot_amt ?? 0;
                        tds.TotalRecordsAccepted = jGSTR2X?.tds.accepted.tot_count ?? 0;
                        tds.TotalIgstAccepted = jGSTR2X?.tds.accepted.tot_iamt ?? 0;
                        tds.TotalCgstAccepted = jGSTR2X?.tds.accepted.tot_camt ?? 0;
                        tds.TotalSgstAccepted = jGSTR2X?.tds.accepted.tot_samt ?? 0;
                    }

                    if (jGSTR2X.tds.rejected != null)
                    {
                        tds.TotalAmountRejected = jGSTR2X?.tds.rejected.tot_amt ?? 0;
                        tds.TotalRecordsRejected = jGSTR2X?.tds.rejected.tot_count ?? 0;
                        tds.TotalIgstRejected = jGSTR2X?.tds.rejected.tot_iamt ?? 0;
                        tds.TotalCgstRejected = jGSTR2X?.tds.rejected.tot_camt ?? 0;
                        tds.TotalSgstRejected = jGSTR2X?.tds.rejected.tot_samt ?? 0;
                    }

                    // The entry is added after both checks, so it is added even when accepted and
                    // rejected are both null, carrying only default totals.
                    dsGstr2x.TdsSummary.Add(tds);
                }

                // Same pattern as the tds block, applied to the amended TDS totals.
                if (jGSTR2X.tdsa != null)
                {
                    dsGstr2x.TdsaSummary = new ObservableCollection<GSTR2XSummary.TdsaCreditReceivedSummary>();
                    GSTR2XSummary.TdsaCreditReceivedSummary tdsa = new GSTR2XSummary.TdsaCreditReceivedSummary();

                    if (jGSTR2X.tdsa.accepted != null)
                    {
                        tdsa.TotalAmountAccepted = jGSTR2X?.tdsa.accepted.tot_amt ?? 0;
                        tdsa.TotalRecordsAccepted = jGSTR2X?.tdsa.accepted.tot_count ?? 0;
                        tdsa.TotalIgstAccepted = jGSTR2X?.tdsa.accepted.tot_iamt ?? 0;
                        tdsa.TotalCgstAccepted = jGSTR2X?.tdsa.accepted.tot_camt ?? 0;
                        tdsa.TotalSgstAccepted = jGSTR2X?.tdsa.accepted.tot_samt ?? 0;
                    }

                    if (jGSTR2X.tdsa.rejected != null)
                    {
                        tdsa.TotalAmountRejected = jGSTR2X?.tdsa.rejected.tot_amt ?? 0;
                        tdsa.TotalRecordsRejected = jGSTR2X?.tdsa.rejected.tot_count ?? 0;
                        tdsa.TotalIgstRejected = jGSTR2X?.tdsa.rejected.tot_iamt ?? 0;
                        tdsa.TotalCgstRejected = jGSTR2X?.tdsa.rejected.tot_camt ?? 0;
                        tdsa.TotalSgstRejected = jGSTR2X?.tdsa.rejected.tot_samt ?? 0;
                    }

                    dsGstr2x.TdsaSummary.Add(tdsa);
                }

                // Same pattern for TCS totals, filling TcsSummary with one entry.
                if (jGSTR2X.tcs != null)
                {
                    dsGstr2x.TcsSummary = new ObservableCollection<GSTR2XSummary.TcsCreditReceivedSummary>();
                    GSTR2XSummary.TcsCreditReceivedSummary tcs = new GSTR2XSummary.TcsCreditReceivedSummary();

                    if (jGSTR2X.tcs.accepted != null)
                    {
                        tcs.TotalAmountAccepted = jGSTR2X?.tcs.accepted.tot_amt ?? 0;
                        tcs.TotalRecordsAccepted = jGSTR2X?.tcs.accepted.tot_count ?? 0;
                        tcs.TotalIgstAccepted = jGSTR2X?.tcs.accepted.tot_iamt ?? 0;
                        tcs.TotalCgstAccepted = jGSTR2X?.tcs.accepted.tot_camt ?? 0;
                        tcs.TotalSgstAccepted = jGSTR2X?.tcs.accepted.tot_samt ?? 0;
                    }

                    if (jGSTR2X.tcs.rejected != null)
                    {
                        tcs.TotalAmountRejected = jGSTR2X?.tcs.rejected.tot_amt ?? 0;
                        tcs.TotalRecordsRejected = jGSTR2X?.tcs.rejected.tot_count ?? 0;
                        tcs.TotalIgstRejected = jGSTR2X?.tcs.rejected.tot_iamt ?? 0;
                        tcs.TotalCgstRejected = jGSTR2X?.tcs.rejected.tot_camt ?? 0;
                        tcs.TotalSgstRejected = jGSTR2X?.tcs.rejected.tot_samt ?? 0;
                    }

                    dsGstr2x.TcsSummary.Add(tcs);
                }

                // Same pattern for amended TCS totals. This is the last section, so nothing else
                // in the summary is touched afterward.
                if (jGSTR2X.tcsa != null)
                {
                    dsGstr2x.TcsaSummary = new ObservableCollection<GSTR2XSummary.TcsaCreditReceivedSummary>();
                    GSTR2XSummary.TcsaCreditReceivedSummary tcsa = new GSTR2XSummary.TcsaCreditReceivedSummary();

                    if (jGSTR2X.tcsa.accepted != null)
                    {
                        tcsa.TotalAmountAccepted = jGSTR2X?.tcsa.accepted.tot_amt ?? 0;
                        tcsa.TotalRecordsAccepted = jGSTR2X?.tcsa.accepted.tot_count ?? 0;
                        tcsa.TotalIgstAccepted = jGSTR2X?.tcsa.accepted.tot_iamt ?? 0;
                        tcsa.TotalCgstAccepted = jGSTR2X?.tcsa.accepted.tot_camt ?? 0;
                        tcsa.TotalSgstAccepted = jGSTR2X?.tcsa.accepted.tot_samt ?? 0;
                    }

                    if (jGSTR2X.tcsa.rejected != null)
                    {
                        tcsa.TotalAmountRejected = jGSTR2X?.tcsa.rejected.tot_amt ?? 0;
                        tcsa.TotalRecordsRejected = jGSTR2X?.tcsa.rejected.tot_count ?? 0;
                        tcsa.TotalIgstRejected = jGSTR2X?.tcsa.rejected.tot_iamt ?? 0;
                        tcsa.TotalCgstRejected = jGSTR2X?.tcsa.rejected.tot_camt ?? 0;
                        tcsa.TotalSgstRejected = jGSTR2X?.tcsa.rejected.tot_samt ?? 0;
                    }

                    dsGstr2x.TcsaSummary.Add(tcsa);
                }
            }
        }
    }
}
