using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using EvviTo.API;
using EvviTo.JsonModels;
using Xunit;

namespace EvviTo.Tests.EvviToAPI
{
    /// <summary>
    /// DSC filing as the screens run it: the taxpayer index registers the signatory's DSC (found by
    /// PAN in the user's certificate store), a filing signed with it (SignID its thumbprint) is
    /// accepted, one signed with another DSC is refused, and one whose DSC is not in the store is
    /// not sent.
    /// </summary>
    [Collection("GstPortal")]
    public class DscFilingApiTests : GstPortalTestBase
    {
        private const string Gstin = "27AAAPL1234C1ZE";
        private const string Period = "072024";

        public DscFilingApiTests() : base(("tp_dsc", Gstin))
        {
        }

        /// <summary>
        /// A test certificate (PKCS#12 of TestDsc) put in the current user's store as Mono keeps it:
        /// the certificate, and its private key in the key container named by the hash (SHA-256) of
        /// the certificate's signed part in hex.
        /// </summary>
        private static X509Certificate2 StoredDsc(string pfxBase64)
        {
            var cert = new X509Certificate2(Convert.FromBase64String(pfxBase64), TestDsc.Password, X509KeyStorageFlags.Exportable);
            using (var store = new X509Store(StoreName.My, StoreLocation.CurrentUser))
            {
                store.Open(OpenFlags.ReadWrite);
                store.Add(cert);
            }
            using (var key = new RSACryptoServiceProvider(KeyContainer(cert)))
            {
                key.ImportParameters(((RSA)cert.PrivateKey).ExportParameters(true));
                key.PersistKeyInCsp = true;
            }
            return cert;
        }

        private static CspParameters KeyContainer(X509Certificate2 cert)
        {
            byte[] der = cert.RawData;
            int at = 1 + (der[1] < 0x80 ? 1 : 1 + (der[1] & 0x7F));
            int len = der[at + 1] < 0x80 ? der[at + 1] : Enumerable.Range(0, der[at + 1] & 0x7F).Aggregate(0, (n, i) => n * 256 + der[at + 2 + i]);
            int head = der[at + 1] < 0x80 ? 2 : 2 + (der[at + 1] & 0x7F);
            using (var sha = SHA256.Create())
                return new CspParameters { KeyContainerName = BitConverter.ToString(sha.ComputeHash(der, at, head + len)).Replace("-", "") };
        }

        private static void RemoveFromStore(X509Certificate2 cert)
        {
            using (var store = new X509Store(StoreName.My, StoreLocation.CurrentUser))
            {
                store.Open(OpenFlags.ReadWrite);
                store.Remove(cert);
            }
            using (var key = new RSACryptoServiceProvider(KeyContainer(cert)) { PersistKeyInCsp = false })
                key.Clear();
        }

        [Fact]
        public async Task FilingSignedWithTheRegisteredDsc_IsAccepted_OthersAreNot()
        {
            var dsc = StoredDsc(TestDsc.SignatoryPfxBase64);
            var other = StoredDsc(TestDsc.PfxBase64);
            try
            {
                var tp = await LoggedIn("tp_dsc", Gstin);
                var registered = await SharedAPI.RegisterDSCAsync(tp, "072017", "DSC", "AAAPL1234C");
                Assert.True(registered.IsSuccess, registered.TxnOutcome);
                var itm = new Gstr1Json.B2b.Inv.Itm { num = 1, itm_det = new Gstr1Json.B2b.Inv.Itm.ItmDet { rt = 18, txval = 1000, iamt = 180 } };
                await GSTR1API.SaveGstr1Async(tp, Period, new Gstr1Json { gstin = Gstin, fp = Period, b2b = new List<Gstr1Json.B2b> { new Gstr1Json.B2b { ctin = "29AABCR1718E1ZL", inv = new List<Gstr1Json.B2b.Inv> { new Gstr1Json.B2b.Inv { inum = "D-1", idt = new DateTime(2024, 7, 2), val = 1180, pos = "29", rchrg = "N", inv_typ = "R", itms = new List<Gstr1Json.B2b.Inv.Itm> { itm } } } } } });
                string summary = (await GSTR1API.GetGstr1SummaryPayloadAsync(tp, Gstin, Period)).ResponsePayload;

                var notInStore = await GSTR1API.FileGstr1WithPayloadAsync(tp, Period, summary, "DSC", "00112233445566778899AABBCCDDEEFF00112233");
                var wrong = await GSTR1API.FileGstr1WithPayloadAsync(tp, Period, summary, "DSC", other.Thumbprint);
                var right = await GSTR1API.FileGstr1WithPayloadAsync(tp, Period, summary, "DSC", dsc.Thumbprint);

                Assert.False(notInStore.IsSuccess);
                Assert.Contains("DSC signing failed", notInStore.TxnOutcome);
                Assert.Equal((false, "RET11452"), (wrong.IsSuccess, wrong.ErrorCode));
                Assert.True(right.IsSuccess, right.TxnOutcome);
                Assert.False(String.IsNullOrEmpty(right.RefOrAckNo));
            }
            finally
            {
                RemoveFromStore(dsc);
                RemoveFromStore(other);
            }
        }
    }
}
