// Members of GSTR1Upload that its pieces use and no piece holds, written from their callers.
using System;
using System.Collections.Generic;
using System.Linq;
using EvviTo.Controls;
using EvviTo.Core;
using static EvviTo.Core.Gstr1;
using EvviTo.JsonModels;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR1Upload : ApiUCBase
    {
        /// <summary>
        /// The GSTR-1 sections the payload collection is worked out for, one at a time.
        /// </summary>
        private enum Gstr1ReturnType
        {
            /// <summary>
            /// The members get implicit values counting up from zero in the order listed, so
            /// inserting or reordering one shifts the number of every member after it.
            /// </summary>
            B2B, B2BA, B2CL, B2CLA, B2CS, B2CSA, Nil, Exp, Expa, AT, Ata, Txpd, Txpda, HSN,
            Cdnr, Cdnra, Cdnur, Cdnura, DocIssue, SupEcoDetail, SupEcoaDetail, EcomDetail, EcomaDetail
        }

        /// <summary>
        /// The "Load" button: loads the return, its status and (corporate) token details as the
        /// screen's LoadData does.
        /// </summary>
        private void btnLoad_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Does nothing but call LoadData, so the button and any other caller of LoadData load
            // the screen in exactly the same way.
            LoadData();
        }

        /// <summary>
        /// How full (in percent of the payload record limit, rounded to the nearest by half the
        /// limit) the payload is once this section's records are added to the earlier sections'
        /// entries of collection; null when the section wrote nothing.
        /// </summary>
        private int? GetPayloadPercent(System.Collections.ObjectModel.Collection<int?> collection, int payloadRecordLimit, int invCount, int halfRecordLimit)
        {
            // A section that added no invoices gives null rather than a percentage. A limit of
            // zero or below also gives null, which keeps the division below from ever dividing by
            // zero.
            if (invCount == 0 || payloadRecordLimit <= 0)
            {
                return null;
            }
            // Max over int? entries skips nulls and gives null when none are left, so an empty
            // collection counts as 0. Example: an earlier max of 40, invCount 250, limit 1000 and
            // half 500 give (25000 + 500) / 1000 = 25 by integer division, so the result is 65. A
            // small section can round to nothing: invCount 5 gives 1000 / 1000 = 1, but invCount 4
            // gives 900 / 1000 = 0, so it returns the earlier max unchanged, not null. The
            // rounding only goes to the nearest whole number when the caller passes half of
            // payloadRecordLimit.
            return (collection.Max() ?? 0) + (invCount * 100 + halfRecordLimit) / payloadRecordLimit;
        }

        // The schedule writers GenerateGstr1Json and the portal upload (UplaodDataAsync) call, one
        // per schedule: each copies that schedule's rows of _DataSource not yet uploaded into the
        // JSON through GSTR1Tools, up to the record limit: none for a file, which holds the whole
        // return; MaxPayloadRecords for an upload payload.
        private void FillB2BRecord(Gstr1Json jGSTR1, int limit = int.MaxValue)
        {
            // CurrentProcessRecords is passed by reference to every writer. Whatever value the
            // tool leaves in that field is the value the next writer called starts from.
            GSTR1Tools.AssignB2BtoJson(_DataSource, jGSTR1, ref CurrentProcessRecords, limit);
        }

        private void FillB2BARecord(Gstr1Json jGSTR1, int limit = int.MaxValue)
        {
            // This writer has the same shape as FillB2BRecord. _DataSource, the JSON, the shared
            // counter and the limit are passed through unchanged, and only the GSTR1Tools method
            // differs.
            GSTR1Tools.AssignB2BAtoJson(_DataSource, jGSTR1, ref CurrentProcessRecords, limit);
        }

        private void FillB2CLRecord(Gstr1Json jGSTR1, int limit = int.MaxValue)
        {
            GSTR1Tools.AssignB2CLtoJson(_DataSource, jGSTR1, ref CurrentProcessRecords, limit);
        }

        private void FillB2CLARecord(Gstr1Json jGSTR1, int limit = int.MaxValue)
        {
            GSTR1Tools.AssignB2CLAtoJson(_DataSource, jGSTR1, ref CurrentProcessRecords, limit);
        }

        private void FillB2CSRecord(Gstr1Json jGSTR1, int limit = int.MaxValue)
        {
            GSTR1Tools.AssignB2CStoJson(_DataSource, jGSTR1, ref CurrentProcessRecords, limit);
        }

        private void FillB2CSARecord(Gstr1Json jGSTR1, int limit = int.MaxValue)
        {
            GSTR1Tools.AssignB2CSAtoJson(_DataSource, jGSTR1, ref CurrentProcessRecords, limit);
        }

        private void FillNilRecord(Gstr1Json jGSTR1, int limit = int.MaxValue)
        {
            GSTR1Tools.AssignNiltoJson(_DataSource, jGSTR1, ref CurrentProcessRecords, limit);
        }

        private void FillEXPRecord(Gstr1Json jGSTR1, int limit = int.MaxValue)
        {
            GSTR1Tools.AssignExptoJson(_DataSource, jGSTR1, ref CurrentProcessRecords, limit);
        }

        private void FillEXPARecord(Gstr1Json jGSTR1, int limit = int.MaxValue)
        {
            GSTR1Tools.AssignExpatoJson(_DataSource, jGSTR1, ref CurrentProcessRecords, limit);
        }

        private void FillATRecord(Gstr1Json jGSTR1, int limit = int.MaxValue)
        {
            GSTR1Tools.AssignATtoJson(_DataSource, jGSTR1, ref CurrentProcessRecords, limit);
        }

        private void FillATARecord(Gstr1Json jGSTR1, int limit = int.MaxValue)
        {
            GSTR1Tools.AssignATAtoJson(_DataSource, jGSTR1, ref CurrentProcessRecords, limit);
        }

        private void FillTXPDRecord(Gstr1Json jGSTR1, int limit = int.MaxValue)
        {
            GSTR1Tools.AssignTaxPaidtoJson(_DataSource, jGSTR1, ref CurrentProcessRecords, limit);
        }

        private void FillTXPDARecord(Gstr1Json jGSTR1, int limit = int.MaxValue)
        {
            GSTR1Tools.AssignTaxPaidAmedmenttoJson(_DataSource, jGSTR1, ref CurrentProcessRecords, limit);
        }

        private void FillHSN_B2B_B2C_Record(Gstr1Json jGSTR1, int limit = int.MaxValue)
        {
            // This writer and FillHSNRecord call the same AssignHsnSactoJson with identical
            // arguments except the final flag, which is true here. How that flag changes the
            // output is decided inside AssignHsnSactoJson.
            GSTR1Tools.AssignHsnSactoJson(_DataSource, jGSTR1, ref CurrentProcessRecords, limit, true);
        }

        private void FillHSNRecord(Gstr1Json jGSTR1, int limit = int.MaxValue)
        {
            // The final flag is false here. Calling both HSN writers for one JSON runs the HSN
            // assignment twice, with different flags, against the same shared counter.
            GSTR1Tools.AssignHsnSactoJson(_DataSource, jGSTR1, ref CurrentProcessRecords, limit, false);
        }

        private void FillCDNRRecord(Gstr1Json jGSTR1, int limit = int.MaxValue)
        {
            GSTR1Tools.AssignCdnrtoJson(_DataSource, jGSTR1, ref CurrentProcessRecords, limit);
        }

        private void FillCDNRARecord(Gstr1Json jGSTR1, int limit = int.MaxValue)
        {
            GSTR1Tools.AssignCdnratoJson(_DataSource, jGSTR1, ref CurrentProcessRecords, limit);
        }

        private void FillCDNURRecord(Gstr1Json jGSTR1, int limit = int.MaxValue)
        {
            GSTR1Tools.AssignCdnUrtoJson(_DataSource, jGSTR1, ref CurrentProcessRecords, limit);
        }

        private void FillCDNURARecord(Gstr1Json jGSTR1, int limit = int.MaxValue)
        {
            GSTR1Tools.AssignCdnUrAtoJson(_DataSource, jGSTR1, ref CurrentProcessRecords, limit);
        }

        private void FillDoc_IssueRecord(Gstr1Json jGSTR1, int limit = int.MaxValue)
        {
            GSTR1Tools.AsignDocIssuedToJson(_DataSource, jGSTR1, ref CurrentProcessRecords, limit);
        }

        private void FillSupEcoSec52Detail(Gstr1Json jGSTR1, int limit = int.MaxValue)
        {
            // The four supplier writers from here on come in Sec52 and Sec9Of5 pairs, plain and
            // with A. Each calls its own GSTR1Tools method with the same four arguments.
            GSTR1Tools.AssignSupecoSec52ToJson(_DataSource, jGSTR1, ref CurrentProcessRecords, limit);
        }

        private void FillSupEcoSec9Of5Detail(Gstr1Json jGSTR1, int limit = int.MaxValue)
        {
            GSTR1Tools.AssignSupecoSec9Of5ToJson(_DataSource, jGSTR1, ref CurrentProcessRecords, limit);
        }

        private void FillSupEcoASec52Detail(Gstr1Json jGSTR1, int limit = int.MaxValue)
        {
            GSTR1Tools.AssignSupecoASec52ToJson(_DataSource, jGSTR1, ref CurrentProcessRecords, limit);
        }

        private void FillSupEcoASec9Of5Detail(Gstr1Json jGSTR1, int limit = int.MaxValue)
        {
            GSTR1Tools.AssignSupecoASec9Of5ToJson(_DataSource, jGSTR1, ref CurrentProcessRecords, limit);
        }

        private void FillEcomB2b(Gstr1Json jGSTR1, int limit = int.MaxValue)
        {
            // The eight Ecom writers from here on split into B2b, B2c, UrpToB and UrpToC, plus a
            // second set of four with a trailing a. None calls another, so a caller invokes only
            // the ones its section needs.
            GSTR1Tools.AssignEcomB2BtoJson(_DataSource, jGSTR1, ref CurrentProcessRecords, limit);
        }

        private void FillEcomB2c(Gstr1Json jGSTR1, int limit = int.MaxValue)
        {
            GSTR1Tools.AssignEcomB2CtoJson(_DataSource, jGSTR1, ref CurrentProcessRecords, limit);
        }

        private void FillEcomUrpToB(Gstr1Json jGSTR1, int limit = int.MaxValue)
        {
            GSTR1Tools.AssignEcomURP2BtoJson(_DataSource, jGSTR1, ref CurrentProcessRecords, limit);
        }

        private void FillEcomUrpToC(Gstr1Json jGSTR1, int limit = int.MaxValue)
        {
            GSTR1Tools.AssignEcomURP2CtoJson(_DataSource, jGSTR1, ref CurrentProcessRecords, limit);
        }

        private void FillEcomB2ba(Gstr1Json jGSTR1, int limit = int.MaxValue)
        {
            GSTR1Tools.AssignEcomaB2BatoJson(_DataSource, jGSTR1, ref CurrentProcessRecords, limit);
        }

        private void FillEcomB2ca(Gstr1Json jGSTR1, int limit = int.MaxValue)
        {
            GSTR1Tools.AssignEcomaB2CatoJson(_DataSource, jGSTR1, ref CurrentProcessRecords, limit);
        }

        private void FillEcomUrpToBa(Gstr1Json jGSTR1, int limit = int.MaxValue)
        {
            GSTR1Tools.AssignEcomaURP2BatoJson(_DataSource, jGSTR1, ref CurrentProcessRecords, limit);
        }

        private void FillEcomUrpToCA(Gstr1Json jGSTR1, int limit = int.MaxValue)
        {
            // Like every other writer, this one returns nothing. Its results reach the caller only
            // through the JSON object it filled and the value left in CurrentProcessRecords.
            GSTR1Tools.AssignEcomaURP2CatoJson(_DataSource, jGSTR1, ref CurrentProcessRecords, limit);
        }
    }
}
