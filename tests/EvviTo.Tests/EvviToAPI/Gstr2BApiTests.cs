using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvviTo.API;
using EvviTo.Core;
using EvviTo.JsonModels;
using GstApiServer;
using Xunit;

namespace EvviTo.Tests.EvviToAPI
{
    /// <summary>
    /// GSTR-2B download against the portal stand-in: a supplier files its GSTR-1 naming the
    /// recipient, the recipient downloads its GSTR-2B and the statement is read into the model.
    /// </summary>
    public class Gstr2BApiTests : IDisposable
    {
        private const string Supplier = "27AAAPL1234C1ZV";
        private const string Recipient = "29AABCR1718E1ZL";
        private const string Period = "022024";
        private readonly GstPortalServer Server;

        public Gstr2BApiTests()
        {
            Server = new GstPortalServer();
            Server.Start();
            Server.AddUser("sup_user", Supplier);
            Server.AddUser("rcp_user", Recipient);
            TPCrypto.GstnPublicKeyXml = Server.PublicKeyXml;
        }

        public void Dispose()
        {
            Server.Dispose();
        }

        private async Task<APISession> LoggedIn(string user, string gstin)
        {
            var setting = new APISetting { ASPName = "TESTGSP", IsActive = true, IsDefault = true, UrlAuth = Server.UrlAuth, UrlReturn = Server.UrlReturn, UrlLedger = Server.UrlLedger, UrlAspUtil = Server.UrlAspUtil };
            var session = new APISession(setting, new APILoginDetails { GSTIN = gstin, GstPortalUserID = user });
            await AuthAPI.GetOTPAsync(session);
            Assert.True((await AuthAPI.GetAuthTokenAsync(session, Server.OtpFor(user))).IsSuccess);
            return session;
        }

        [Fact]
        public async Task FiledSupplierInvoice_ReachesRecipientsGstr2BAndItsModel()
        {
            var sup = await LoggedIn("sup_user", Supplier);
            await GSTR1API.SaveGstr1Async(sup, Period, new Gstr1Json
            {
                gstin = Supplier,
                fp = Period,
                b2b = new List<Gstr1Json.B2b>
                {
                    new Gstr1Json.B2b
                    {
                        ctin = Recipient,
                        inv = new List<Gstr1Json.B2b.Inv>
                        {
                            new Gstr1Json.B2b.Inv
                            {
                                inum = "INV-9", idt = new DateTime(2024, 2, 5), val = 1416, pos = "29", rchrg = "N", inv_typ = "R",
                                itms = new List<Gstr1Json.B2b.Inv.Itm>
                                {
                                    new Gstr1Json.B2b.Inv.Itm { num = 1, itm_det = new Gstr1Json.B2b.Inv.Itm.ItmDet { rt = 18, txval = 1000, iamt = 180 } },
                                    new Gstr1Json.B2b.Inv.Itm { num = 2, itm_det = new Gstr1Json.B2b.Inv.Itm.ItmDet { rt = 18, txval = 200, iamt = 36 } }
                                }
                            }
                        }
                    }
                }
            });
            var rcp = await LoggedIn("rcp_user", Recipient);
            var before = await GSTR2BAPI.GetAllDetails(rcp, "Get GSTR-2B Data", Recipient, Period, "");   // nothing filed yet

            var summary = await GSTR1API.GetGstr1SummaryPayloadAsync(sup, Supplier, Period);
            await AuthAPI.GetEVCOTPAsync(sup, Supplier, "R1", "AAAPL1234C");
            Assert.True((await GSTR1API.FileGstr1WithPayloadAsync(sup, Period, summary.ResponsePayload, "EVC", "AAAPL1234C", false, Server.OtpFor(Supplier))).IsSuccess);
            var resp = await GSTR2BAPI.GetAllDetails(rcp, "Get GSTR-2B Data", Recipient, Period, "");
            var gstr2B = new Gstr2B { GSTIN = Recipient, FilingPeriod = Period };
            GSTR2BTools.ExtractSummaryFromJSonJan2024Onwards(resp.RespObj, gstr2B);

            Assert.False(before.IsSuccess);
            Assert.Equal("RET2B1016", before.ErrorCode);
            Assert.True(resp.IsSuccess, resp.TxnOutcome);
            Assert.Equal(Recipient, resp.RespObj.data.gstin);
            Assert.Equal(new[] { ("INV-9", 1, 180.0), ("INV-9", 2, 36.0) }, gstr2B.DocB2b.Select(r => (r.InvoiceNumber, r.ItemNumber, r.Igst.Value)));
            Assert.Equal(Supplier, gstr2B.DocB2b.First().Ctin);
        }
    }
}
