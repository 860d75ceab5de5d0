using System;
using System.Threading.Tasks;
using EvviTo.API;
using GstApiServer;
using Xunit;

namespace EvviTo.Tests.EvviToAPI
{
    /// <summary>
    /// The portal stand-in (stubs/GstApiServer) on 127.0.0.1 with the given portal users, and an
    /// APISession of one of them signed in by OTP as the program signs in.
    /// </summary>
    public abstract class GstPortalTestBase : IDisposable
    {
        protected readonly GstPortalServer Server;

        protected GstPortalTestBase(params (string User, string Gstin)[] users)
        {
            Server = new GstPortalServer();
            Server.Start();
            foreach (var user in users)
                Server.AddUser(user.User, user.Gstin);
            TPCrypto.GstnPublicKeyXml = Server.PublicKeyXml;
        }

        public void Dispose()
        {
            Server.Dispose();
        }

        protected APISession NewSession(string user, string gstin)
        {
            var setting = new APISetting { ASPName = "TESTGSP", IsActive = true, IsDefault = true, UrlAuth = Server.UrlAuth, UrlReturn = Server.UrlReturn, UrlLedger = Server.UrlLedger, UrlAspUtil = Server.UrlAspUtil };
            return new APISession(setting, new APILoginDetails { GSTIN = gstin, GstPortalUserID = user });
        }

        protected async Task<APISession> LoggedIn(string user, string gstin)
        {
            var session = NewSession(user, gstin);
            Assert.True((await AuthAPI.GetOTPAsync(session)).IsSuccess);
            var token = await AuthAPI.GetAuthTokenAsync(session, Server.OtpFor(user));
            Assert.True(token.IsSuccess, token.TxnOutcome);
            return session;
        }

        /// <summary>Files by EVC as the screens do: the OTP asked for the GSTIN, then the filing call with it.</summary>
        protected async Task<TxnRespWithRefAck> FiledByEvc(APISession session, string gstin, Func<string, Task<TxnRespWithRefAck>> file)
        {
            Assert.True((await AuthAPI.GetEVCOTPAsync(session, gstin, "R1", gstin.Substring(2, 10))).IsSuccess);
            return await file(Server.OtpFor(gstin));
        }
    }
}
