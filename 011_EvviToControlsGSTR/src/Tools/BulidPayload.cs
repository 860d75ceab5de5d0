/*
 * Builds the schedules of a GSTR-1A payload by handing each one to its GSTR1ATools writer, along
 * with the source return, the payload object and a running record count passed by ref. Every call
 * shares that one count, so the order in which a caller runs the builders decides which schedules
 * fit into the current payload and which wait for a later one. BuildSchedule wraps any such
 * builder as an Action. It skips the builder once the count has reached the cap, and otherwise
 * reports whether the builder raised the count. The cap defaults to MaxPayloadRecords, and a
 * caller can pass any other limit.
 */
using System;
using EvviTo.Core;
using EvviTo.JsonModels;

namespace EvviTo.Controls.GSTR.Tools
{
    /// <summary>
    /// The schedule builders of the GSTR-1A portal upload (GSTR1AUpload.UplaodDataAsync) and of
    /// its JSON file: each writes the rows of its schedule not yet uploaded into the payload through
    /// GSTR1ATools and advances the running record count, stopping at the limit (per payload, so
    /// that the rest of a large return goes in the next payload; none, int.MaxValue, for a file).
    /// </summary>
    public static class BulidPayload
    {
        /// <summary>The records one upload payload holds, as GSTR1AUpload.MaxPayloadRecords.</summary>
        private const int MaxPayloadRecords = 3000;

        /// <summary>
        /// Runs one schedule's builder while the payload holds fewer than maxPayloadRecords records
        /// (a full payload leaves the schedule to the next one) and tells whether it wrote records,
        /// by the running count it advanced: not every GSTR1Tools / GSTR1ATools builder returns
        /// what it wrote. GSTR1Upload's upload runs each schedule through it.
        /// </summary>
        public static bool BuildSchedule(ref int currentProcessRecords, int maxPayloadRecords, Action builder)
        {
            // The builder reports nothing itself, so the count is read first. For the comparison
            // below to see the builder's work, the builder must advance this same variable, for
            // example a local that the caller both passes here by ref and captures in the lambda.
            int before = currentProcessRecords;
            // With a cap of 3000, a count of 3000 or more skips the builder entirely, while a
            // count of 2999 still lets it run. Only this one check before the call is made here,
            // so how far a running builder may go past the cap depends on the builder.
            if (before >= maxPayloadRecords)
            {
                // A skipped schedule and a schedule that ran but added nothing both give false, so
                // the result alone does not tell whether the cap was hit.
                return false;
            }
            // The builder runs exactly once. Any exception it throws is not caught here and leaves
            // the caller's count at whatever value the builder had set by then.
            builder();
            // Example: a count raised from 2500 to 3000 returns true, and one left at 2500 returns
            // false. Because the comparison is strict, a builder that lowered the count also
            // reports false.
            return currentProcessRecords > before;
        }

        /// <summary>
        /// Every builder below forwards the count by ref. The records each GSTR1ATools writer adds
        /// therefore accumulate in the caller's counter and carry into the next schedule's check.
        /// </summary>
        public static void GSTR1ABulidRegB2BJson(string ReturnPeriod, Gstr1 DataSource, ref Gstr1AJson jGSTR1, ref int CurrentProcessRecords, int limit = MaxPayloadRecords)
        {
            GSTR1ATools.AssignB2BtoJson(DataSource, jGSTR1, ref CurrentProcessRecords, limit);
        }

        /// <summary>
        /// The amendment table has its own builder that shares the same counter, so its rows
        /// compete with the original B2B rows for the same cap.
        /// </summary>
        public static void GSTR1ABulidRegB2BAJson(string ReturnPeriod, Gstr1 DataSource, ref Gstr1AJson jGSTR1, ref int CurrentProcessRecords, int limit = MaxPayloadRecords)
        {
            GSTR1ATools.AssignB2BAtoJson(DataSource, jGSTR1, ref CurrentProcessRecords, limit);
        }

        public static void GSTR1ABulidB2CLJson(string ReturnPeriod, Gstr1 DataSource, ref Gstr1AJson jGSTR1, ref int CurrentProcessRecords, int limit = MaxPayloadRecords)
        {
            GSTR1ATools.AssignB2CLtoJson(DataSource, jGSTR1, ref CurrentProcessRecords, limit);
        }

        public static void GSTR1ABulidB2CLAJson(string ReturnPeriod, Gstr1 DataSource, ref Gstr1AJson jGSTR1, ref int CurrentProcessRecords, int limit = MaxPayloadRecords)
        {
            GSTR1ATools.AssignB2CLAtoJson(DataSource, jGSTR1, ref CurrentProcessRecords, limit);
        }

        public static void GSTR1ABulidB2CSJson(string ReturnPeriod, Gstr1 DataSource, ref Gstr1AJson jGSTR1, ref int CurrentProcessRecords, int limit = MaxPayloadRecords)
        {
            GSTR1ATools.AssignB2CStoJson(DataSource, jGSTR1, ref CurrentProcessRecords, limit);
        }

        public static void GSTR1ABulidB2CSAJson(string ReturnPeriod, Gstr1 DataSource, ref Gstr1AJson jGSTR1, ref int CurrentProcessRecords, int limit = MaxPayloadRecords)
        {
            GSTR1ATools.AssignB2CSAtoJson(DataSource, jGSTR1, ref CurrentProcessRecords, limit);
        }

        public static void GSTR1ABulidNilRatedJson(string ReturnPeriod, Gstr1 DataSource, ref Gstr1AJson jGSTR1, ref int CurrentProcessRecords, int limit = MaxPayloadRecords)
        {
            GSTR1ATools.AssignNiltoJson(DataSource, jGSTR1, ref CurrentProcessRecords, limit);
        }

        public static void GSTR1ABulidExpJson(string ReturnPeriod, Gstr1 DataSource, ref Gstr1AJson jGSTR1, ref int CurrentProcessRecords, int limit = MaxPayloadRecords)
        {
            GSTR1ATools.AssignExptoJson(DataSource, jGSTR1, ref CurrentProcessRecords, limit);
        }

        public static void GSTR1ABulidExpAJson(string ReturnPeriod, Gstr1 DataSource, ref Gstr1AJson jGSTR1, ref int CurrentProcessRecords, int limit = MaxPayloadRecords)
        {
            GSTR1ATools.AssignExpatoJson(DataSource, jGSTR1, ref CurrentProcessRecords, limit);
        }

        /// <summary>AT: advances received.</summary>
        public static void GSTR1ABulidADVATJson(string ReturnPeriod, Gstr1 DataSource, ref Gstr1AJson jGSTR1, ref int CurrentProcessRecords, int limit = MaxPayloadRecords)
        {
            GSTR1ATools.AssignATtoJson(DataSource, jGSTR1, ref CurrentProcessRecords, limit);
        }

        public static void GSTR1ABulidADVATAJson(string ReturnPeriod, Gstr1 DataSource, ref Gstr1AJson jGSTR1, ref int CurrentProcessRecords, int limit = MaxPayloadRecords)
        {
            // ATA is a separate builder rather than a mode of the AT builder, so a caller can run
            // the two separately and they may land in different payloads.
            GSTR1ATools.AssignATAtoJson(DataSource, jGSTR1, ref CurrentProcessRecords, limit);
        }

        /// <summary>TXPD: advances adjusted.</summary>
        public static void GSTR1ABulidTxpdJson(string ReturnPeriod, Gstr1 DataSource, ref Gstr1AJson jGSTR1, ref int CurrentProcessRecords, int limit = MaxPayloadRecords)
        {
            GSTR1ATools.AssignTaxPaidtoJson(DataSource, jGSTR1, ref CurrentProcessRecords, limit);
        }

        public static void GSTR1ABulidTxpdAJson(string ReturnPeriod, Gstr1 DataSource, ref Gstr1AJson jGSTR1, ref int CurrentProcessRecords, int limit = MaxPayloadRecords)
        {
            GSTR1ATools.AssignTaxPaidAmedmenttoJson(DataSource, jGSTR1, ref CurrentProcessRecords, limit);
        }

        /// <summary>HSN summary as one table (the layout before the B2B/B2C split).</summary>
        public static void GSTR1ABulidHsnJson(string ReturnPeriod, Gstr1 DataSource, ref Gstr1AJson jGSTR1, ref int CurrentProcessRecords, int limit = MaxPayloadRecords)
        {
            // This builder and GSTR1ABulidHsnBoJsonV1_3 call the same GSTR1ATools method and
            // differ only in the final flag, which is false here.
            GSTR1ATools.AssignHsnSactoJson(DataSource, jGSTR1, ref CurrentProcessRecords, limit, false);
        }

        /// <summary>HSN summary split into its B2B and B2C tables.</summary>
        public static void GSTR1ABulidHsnBoJsonV1_3(string ReturnPeriod, Gstr1 DataSource, ref Gstr1AJson jGSTR1, ref int CurrentProcessRecords, int limit = MaxPayloadRecords)
        {
            // Both HSN builders pass through the same count and limit, so either layout draws on
            // the same cap as every other schedule.
            GSTR1ATools.AssignHsnSactoJson(DataSource, jGSTR1, ref CurrentProcessRecords, limit, true);
        }

        public static void GSTR1ABulidCdnrJson(string ReturnPeriod, Gstr1 DataSource, ref Gstr1AJson jGSTR1, ref int CurrentProcessRecords, int limit = MaxPayloadRecords)
        {
            GSTR1ATools.AssignCdnrtoJson(DataSource, jGSTR1, ref CurrentProcessRecords, limit);
        }

        public static void GSTR1ABulidCdnrAJson(string ReturnPeriod, Gstr1 DataSource, ref Gstr1AJson jGSTR1, ref int CurrentProcessRecords, int limit = MaxPayloadRecords)
        {
            GSTR1ATools.AssignCdnratoJson(DataSource, jGSTR1, ref CurrentProcessRecords, limit);
        }

        public static void GSTR1ABulidCdnUrJson(string ReturnPeriod, Gstr1 DataSource, ref Gstr1AJson jGSTR1, ref int CurrentProcessRecords, int limit = MaxPayloadRecords)
        {
            GSTR1ATools.AssignCdnUrtoJson(DataSource, jGSTR1, ref CurrentProcessRecords, limit);
        }

        public static void GSTR1ABulidCdnUrAJson(string ReturnPeriod, Gstr1 DataSource, ref Gstr1AJson jGSTR1, ref int CurrentProcessRecords, int limit = MaxPayloadRecords)
        {
            GSTR1ATools.AssignCdnUrAtoJson(DataSource, jGSTR1, ref CurrentProcessRecords, limit);
        }

        public static void GSTR1ABulidDocIssueJson(string ReturnPeriod, Gstr1 DataSource, ref Gstr1AJson jGSTR1, ref int CurrentProcessRecords, int limit = MaxPayloadRecords)
        {
            GSTR1ATools.AsignDocIssuedToJson(DataSource, jGSTR1, ref CurrentProcessRecords, limit);
        }

        /// <summary>SUPECO: supplies through e-commerce operators collecting tax (section 52).</summary>
        public static void GSTR1ABulidSupecoF52Json(string ReturnPeriod, Gstr1 DataSource, ref Gstr1AJson jGSTR1, ref int CurrentProcessRecords, int limit = MaxPayloadRecords)
        {
            // The section 52 and section 9(5) builders and their amendment forms below each call a
            // different GSTR1ATools writer, so which of the four reach a payload depends on which
            // ones a caller runs before the cap.
            GSTR1ATools.AssignSupecoSec52ToJson(DataSource, jGSTR1, ref CurrentProcessRecords, limit);
        }

        /// <summary>SUPECO: supplies on which the e-commerce operator pays tax (section 9(5)).</summary>
        public static void GSTR1ABulidSupecoF9_5Json(string ReturnPeriod, Gstr1 DataSource, ref Gstr1AJson jGSTR1, ref int CurrentProcessRecords, int limit = MaxPayloadRecords)
        {
            GSTR1ATools.AssignSupecoSec9Of5ToJson(DataSource, jGSTR1, ref CurrentProcessRecords, limit);
        }

        public static void GSTR1ABulidSupecoAF52Json(string ReturnPeriod, Gstr1 DataSource, ref Gstr1AJson jGSTR1, ref int CurrentProcessRecords, int limit = MaxPayloadRecords)
        {
            GSTR1ATools.AssignSupecoASec52ToJson(DataSource, jGSTR1, ref CurrentProcessRecords, limit);
        }

        public static void GSTR1ABulidSupecoAF9_5Json(string ReturnPeriod, Gstr1 DataSource, ref Gstr1AJson jGSTR1, ref int CurrentProcessRecords, int limit = MaxPayloadRecords)
        {
            GSTR1ATools.AssignSupecoASec9Of5ToJson(DataSource, jGSTR1, ref CurrentProcessRecords, limit);
        }

        /// <summary>
        /// Each of the Ecom builders that follow, originals and amendments alike, calls its own
        /// GSTR1ATools writer and passes on only the source, payload, count and limit.
        /// </summary>
        public static void GSTR1ABulidEcomB2BJson(string ReturnPeriod, Gstr1 DataSource, ref Gstr1AJson jGSTR1, ref int CurrentProcessRecords, int limit = MaxPayloadRecords)
        {
            GSTR1ATools.AssignEcomB2BtoJson(DataSource, jGSTR1, ref CurrentProcessRecords, limit);
        }

        public static void GSTR1ABulidEcomB2CJson(string ReturnPeriod, Gstr1 DataSource, ref Gstr1AJson jGSTR1, ref int CurrentProcessRecords, int limit = MaxPayloadRecords)
        {
            GSTR1ATools.AssignEcomB2CtoJson(DataSource, jGSTR1, ref CurrentProcessRecords, limit);
        }

        public static void GSTR1ABulidEcomURP2BJson(string ReturnPeriod, Gstr1 DataSource, ref Gstr1AJson jGSTR1, ref int CurrentProcessRecords, int limit = MaxPayloadRecords)
        {
            GSTR1ATools.AssignEcomURP2BtoJson(DataSource, jGSTR1, ref CurrentProcessRecords, limit);
        }

        public static void GSTR1ABulidEcomURP2CJson(string ReturnPeriod, Gstr1 DataSource, ref Gstr1AJson jGSTR1, ref int CurrentProcessRecords, int limit = MaxPayloadRecords)
        {
            GSTR1ATools.AssignEcomURP2CtoJson(DataSource, jGSTR1, ref CurrentProcessRecords, limit);
        }

        public static void GSTR1ABulidEcomAB2BAJson(string ReturnPeriod, Gstr1 DataSource, ref Gstr1AJson jGSTR1, ref int CurrentProcessRecords, int limit = MaxPayloadRecords)
        {
            GSTR1ATools.AssignEcomaB2BatoJson(DataSource, jGSTR1, ref CurrentProcessRecords, limit);
        }

        public static void GSTR1ABulidEcomAB2CAJson(string ReturnPeriod, Gstr1 DataSource, ref Gstr1AJson jGSTR1, ref int CurrentProcessRecords, int limit = MaxPayloadRecords)
        {
            GSTR1ATools.AssignEcomaB2CatoJson(DataSource, jGSTR1, ref CurrentProcessRecords, limit);
        }

        public static void GSTR1ABulidEcomAURP2BAJson(string ReturnPeriod, Gstr1 DataSource, ref Gstr1AJson jGSTR1, ref int CurrentProcessRecords, int limit = MaxPayloadRecords)
        {
            GSTR1ATools.AssignEcomaURP2BatoJson(DataSource, jGSTR1, ref CurrentProcessRecords, limit);
        }

        public static void GSTR1ABulidEcomAURP2CAJson(string ReturnPeriod, Gstr1 DataSource, ref Gstr1AJson jGSTR1, ref int CurrentProcessRecords, int limit = MaxPayloadRecords)
        {
            // When builders run through BuildSchedule, one that starts after the count has reached
            // the cap is skipped and its rows wait for a later payload, so schedules run late in a
            // sequence are the first to be pushed out.
            GSTR1ATools.AssignEcomaURP2CatoJson(DataSource, jGSTR1, ref CurrentProcessRecords, limit);
        }
    }
}
