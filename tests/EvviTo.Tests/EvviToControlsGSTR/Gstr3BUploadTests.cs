/*
 * Drives the GSTR-3B jobs against the base class's server in the order the screen runs them.
 * GSTR3BTools assigns a GSTR3B return into GSTR3BJson, GSTR3BAPI saves it, and the return is then
 * read back, offset or filed. The first two tests share Save, so each starts from a saved return.
 * The filing test saves a narrower return of its own, because the status call needs that save's
 * reference ID. Every test logs in again with the user and GSTIN given to the base constructor.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using EvviTo.API;
using EvviTo.Controls;
using EvviTo.Core;
using EvviTo.JsonModels;
using Xunit;

namespace EvviTo.Tests.EvviToControlsGSTR
{
    /// <summary>
    /// The jobs of the GSTR-3B screen (GSTR3BUpload) beneath its WPF handlers, called as the
    /// handlers call them: the return the screen holds goes through GSTR3BTools and GSTR3BAPI to
    /// the portal stand-in and back.
    /// </summary>
    [Collection("GstPortal")]
    public class Gstr3BUploadTests : EvviToAPI.GstPortalTestBase
    {
        private const string Gstin = "27AAAPL1234C1ZV";
        private const string Pan = "AAAPL1234C";
        private const string Period = "052024";

        public Gstr3BUploadTests() : base(("tp_3bu", Gstin))
        {
        }

        /// <summary>
        /// Builds a fresh return on each call: outward taxable value 10000 with IGST 1800, other
        /// IGST 700, interest IGST 12, and one inter-state unregistered supply to POS 29 of 4000
        /// with IGST 720. The download assertions compare against these numbers.
        /// </summary>
        private static GSTR3B Return()
        {
            return new GSTR3B
            {
                GSTIN = Gstin,
                FilingPeriod = Period,
                OutTaxableValue = 10000, OutIGSTAmt = 1800,
                OtherIGSTAmt = 700,
                InterestIGSTAmt = 12,
                InterUnregisteredDetails = new ObservableCollection<GSTR3B.InterUnregisteredDetail>
                {
                    new GSTR3B.InterUnregisteredDetail { Type = "UR", POS = "29", TaxableValue = 4000, IGSTAmt = 720 }
                }
            };
        }

        /// <summary>UplaodDataAsync's save of the return.</summary>
        private static async Task Save(APISession session)
        {
            var jGSTR3B = new GSTR3BJson { gstin = Gstin, ret_period = Period };
            GSTR3BTools.AssignDetailstoJson(Return(), jGSTR3B);
            // Both assigners write into the same GSTR3BJson, each from its own fresh Return(). The
            // saved payload therefore holds both the summary figures and the unregistered
            // supplies.
            GSTR3BTools.AssignInterUnregisteredDetailstoJson(Return(), jGSTR3B);
            var save = await GSTR3BAPI.SaveGstr3BAsync(session, Period, jGSTR3B);
            Assert.True(save.IsSuccess, save.TxnOutcome);
        }

        [Fact]
        public async Task Save_ThenDownload_BringsBackTheReturnWithInterestAndUnregisteredSupplies()
        {
            var session = await LoggedIn("tp_3bu", Gstin);
            await Save(session);

            var resp = await GSTR3BAPI.GetGstr3BDataScheduleAsync(session, "RETSUM", " Get GSTR3B Details", Gstin, Period);
            var downloaded = new GSTR3B();
            // Both extractors read the one RETSUM reply and fill different parts of the same
            // downloaded return.
            GSTR3BTools.ExtractOutSupFromJSon(resp.RespObj, downloaded);
            GSTR3BTools.ExtractInterUnregisteredDetailFromJSon(resp.RespObj, downloaded);

            Assert.True(resp.IsSuccess, resp.TxnOutcome);
            Assert.Equal(10000, downloaded.OutTaxableValue);
            Assert.Equal(1800, downloaded.OutIGSTAmt);
            Assert.Equal(700, downloaded.OtherIGSTAmt);
            Assert.Equal(12, downloaded.InterestIGSTAmt);
            var ur = downloaded.InterUnregisteredDetails.Single();
            Assert.Equal(("29", 4000d, 720d), (ur.POS, ur.TaxableValue ?? 0, ur.IGSTAmt ?? 0));
        }

        [Fact]
        public async Task Offset_ReadsTheCashAndItcBalances_AndSendsWhatEachLiabilityIsPaidFrom()
        {
            var session = await LoggedIn("tp_3bu", Gstin);
            await Save(session);
            // Seeds the balance ledger with ITC IGST 1000, cash IGST 1000 split into tax 980 and
            // interest 20, and cash CGST 100 held as fee. The balance asserts below read these
            // values back.
            Server.SetLedger(Gstin, "BAL", "{\"gstin\":\"" + Gstin + "\",\"itc_bal\":{\"igst_bal\":1000,\"cgst_bal\":0,\"sgst_bal\":0,\"cess_bal\":0}," +
                "\"cash_bal\":{\"igst_tot_bal\":1000,\"cgst_tot_bal\":100,\"sgst_tot_bal\":0,\"cess_tot_bal\":0,\"igst\":{\"tx\":980,\"intr\":20},\"cgst\":{\"fee\":100}}}");
            var gstr3B = Return();
            // IGST payable of 1800 is paid 900 from ITC IGST and 900 from cash. Interest of 12 and
            // CGST fee of 25 come only from cash. So pditc should carry 900, and the single pdcash
            // entry should carry 900, 12 and 25.
            gstr3B.OffsetLiability = new ObservableCollection<GSTR3B.Form3BOffsetLiabilityPanelModel>
            {
                new GSTR3B.Form3BOffsetLiabilityPanelModel { LiabilityId = 1, TransactionType = 30002, IgstPayable = 1800, IgstUtilizeItcIgst = 900, IgstUtilizeCashIgst = 900, IgstPayableInterest = 12, IgstUtilizeCashInterest = 12, CgstPayableFee = 25, CgstUtilizeCashFee = 25 }
            };

            var bal = await LedgerAPI.GetCashITCBalanceAsync(session, Period);
            var balance = new GSTR3B.ITCCashBalanceDetails();
            GSTR3BTools.ExtractCashItcBalanceDetail(bal.RespObj, balance);
            var jOffset = new GSTR3BJson();
            GSTR3BTools.AssignTaxPaymentorOffsettoJson(gstr3B, jOffset);
            var offset = await GSTR3BAPI.OffsetLiabilityGstr3BAsync(session, Period, jOffset);

            Assert.Equal(1000, balance.Itc_IgstBalance);
            Assert.Equal(980, balance.Cash_IgstTax);
            Assert.Equal(20, balance.Cash_IgstInterest);
            Assert.Equal(100, balance.Cash_CgstFee);
            // All cash amounts of the one liability row go into one pdcash entry keyed by its
            // ledger ID 1 and transaction type 30002.
            var cash = jOffset.pdcash.Single();
            Assert.Equal((1, 30002), (cash.liab_ldg_id, cash.trans_typ));
            Assert.Equal(900, cash.ipd);
            Assert.Equal(12, cash.i_intrpd);
            Assert.Equal(25, cash.c_lfeepd);
            Assert.Equal(900, jOffset.pditc.i_pdi);
            Assert.True(offset.IsSuccess, offset.TxnOutcome);
        }

        [Fact]
        public async Task File_WithEvc_GivesTheAcknowledgement_AndTheStatusOfTheSaveIsProcessed()
        {
            var session = await LoggedIn("tp_3bu", Gstin);
            var jGSTR3B = new GSTR3BJson { gstin = Gstin, ret_period = Period };
            GSTR3BTools.AssignDetailstoJson(Return(), jGSTR3B);
            var save = await GSTR3BAPI.SaveGstr3BAsync(session, Period, jGSTR3B);

            // The status call needs the ReferenceID returned by the save, so it must come after
            // the save.
            var status = await SharedAPI.GetReturnStatusAsync<Gstr3BReturnStatusJson>(session, "GSTR3B", Gstin, Period, save.ReferenceID);
            var summary = await GSTR3BAPI.GetGstr3BDataSchedulePayloadAsync(session, "RETSUM", " Get GSTR3B Details", Gstin, Period);
            // The EVC OTP is requested for the PAN before filing. The filing then passes the OTP
            // the server reports for this GSTIN, with the RETSUM payload as the summary being
            // filed.
            Assert.True((await AuthAPI.GetEVCOTPAsync(session, Gstin, "R3B", Pan)).IsSuccess);
            var evc = await GSTR3BAPI.FileReturn3BAsync(session, "GSTR3B", Period, summary.ResponsePayload, "EVC", Pan, false, Server.OtpFor(Gstin));

            // SharedLists.StatusCodeList turns the numeric status code into its name. A code
            // missing from the list gives null and fails the assert.
            Assert.Equal("Processed", SharedLists.StatusCodeList.Where(x => x.Code == status.RespObj.status_cd).Select(x => x.Name).FirstOrDefault());
            Assert.True(evc.IsSuccess, evc.TxnOutcome);
            Assert.StartsWith("AA27" + Period, evc.RefOrAckNo);
        }
    }
}
