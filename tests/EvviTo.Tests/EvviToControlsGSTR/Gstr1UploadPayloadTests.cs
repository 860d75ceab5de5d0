/*
 * Checks how BulidPayload.BuildSchedule spreads a GSTR-1 register over payloads by running each
 * GSTR1Tools builder inside a lambda, with one processed counter shared between them. Each test
 * builds a small register, runs one or two schedules into a single Gstr1Json under a record limit,
 * and looks at which sections were written. The order of the calls matters: a schedule run after
 * the limit is reached must leave its section null, not empty.
 */
using System;
using System.Collections.ObjectModel;
using EvviTo.Controls.GSTR.Tools;
using EvviTo.Core;
using EvviTo.JsonModels;
using Xunit;

namespace EvviTo.Tests.EvviToControlsGSTR
{
    /// <summary>
    /// The GSTR-1 upload's payload split (GSTR1Upload.UplaodDataAsync): each schedule goes through
    /// BulidPayload.BuildSchedule with the GSTR1Tools builder its Fill*Record wraps.
    /// </summary>
    public class Gstr1UploadPayloadTests
    {
        private const string Ctin = "29AABCR1718E1ZL";

        /// <summary>
        /// Builds one single-line B2B invoice per number given, each with an empty upload flag,
        /// plus one CDNR note CN-1 that every caller gets unless it clears the collection.
        /// </summary>
        private static Gstr1 Register(params string[] invoiceNums)
        {
            var register = new Gstr1
            {
                B2BInvs = new ObservableCollection<Gstr1.B2BInv>(),
                CreditDebitsRegDealer = new ObservableCollection<Gstr1.CreditDebitRegistredDealer>
                {
                    new Gstr1.CreditDebitRegistredDealer { CGSTIN = Ctin, NoteNum = "CN-1", NoteDate = new DateTime(2024, 4, 20), NoteType = "C", InvoiceValue = 1180, PlaceOfSupply = "29", ReverseCharge = "N", InvoiceType = "R", LineNo = 1, Rate = 18, TaxableValue = 1000, IGSTAmt = 180, ctlUploadFlag = "" },
                },
            };
            foreach (string inum in invoiceNums)
                register.B2BInvs.Add(new Gstr1.B2BInv { CTIN = Ctin, InvoiceNum = inum, InvoiceDate = new DateTime(2024, 4, 10), InvoiceValue = 1180, InvoiceType = "R", POS = "29", ReverseCharge = "N", LineNo = 1, Rate = 18, TaxableValue = 1000, IGSTAmt = 180, ctlUploadFlag = "" });
            return register;
        }

        [Fact]
        public void B2BOnlyReturn_IsFoundAsTransactions_SoNoNilPrompt()
        {
            var register = Register("INV-1");
            register.CreditDebitsRegDealer.Clear();
            var payload = new Gstr1Json();
            int processed = 0;

            // The lambda captures the same local that is passed by ref, so the count the builder
            // adds is the count BuildSchedule compares against the limit of 3000.
            bool b2b = BulidPayload.BuildSchedule(ref processed, 3000, () => GSTR1Tools.AssignB2BtoJson(register, payload, ref processed, 3000));
            bool cdnr = BulidPayload.BuildSchedule(ref processed, 3000, () => GSTR1Tools.AssignCdnrtoJson(register, payload, ref processed, 3000));

            Assert.True(b2b);
            // CDNR gives false because its collection was cleared. B2B's true shows the return has
            // transactions.
            Assert.False(cdnr);
            Assert.Equal("INV-1", Assert.Single(Assert.Single(payload.b2b).inv).inum);
        }

        [Fact]
        public void LimitInsideB2B_LeavesTheNextScheduleToTheNextPayload_NoEmptySection()
        {
            var register = Register("INV-1", "INV-2");
            var payload = new Gstr1Json();
            int processed = 0;

            // With a limit of 1, INV-1 fills the payload and INV-2 is left for the next one. The
            // CDNR call then finds the limit reached, gives false and leaves payload.cdnr null.
            BulidPayload.BuildSchedule(ref processed, 1, () => GSTR1Tools.AssignB2BtoJson(register, payload, ref processed, 1));
            bool cdnr = BulidPayload.BuildSchedule(ref processed, 1, () => GSTR1Tools.AssignCdnrtoJson(register, payload, ref processed, 1));

            Assert.False(cdnr);
            Assert.Null(payload.cdnr);
            Assert.Equal("INV-1", Assert.Single(Assert.Single(payload.b2b).inv).inum);
        }

        [Fact]
        public void LimitOnANewBuyerInsideCDNR_SendsNoEmptyBuyer()
        {
            var register = Register();
            register.CreditDebitsRegDealer.Add(new Gstr1.CreditDebitRegistredDealer { CGSTIN = "27AAACR5055K1Z7", NoteNum = "CN-2", NoteDate = new DateTime(2024, 4, 21), NoteType = "C", InvoiceValue = 1180, PlaceOfSupply = "27", ReverseCharge = "N", InvoiceType = "R", LineNo = 1, Rate = 18, TaxableValue = 1000, IGSTAmt = 180, ctlUploadFlag = "" });
            var payload = new Gstr1Json();
            int processed = 0;

            // CN-1 reaches the limit of 1, so CN-2's other buyer must not appear as an entry
            // holding no notes.
            BulidPayload.BuildSchedule(ref processed, 1, () => GSTR1Tools.AssignCdnrtoJson(register, payload, ref processed, 1));

            Assert.Equal("CN-1", Assert.Single(Assert.Single(payload.cdnr).nt).nt_num);
        }
    }
}
