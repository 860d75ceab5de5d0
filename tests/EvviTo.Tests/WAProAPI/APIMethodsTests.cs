/*
 * Exercises APIMethods end to end against an in-process Gateway listening on a loopback port.
 * xUnit creates a fresh instance per test, so each test gets its own gateway: the constructor
 * starts it, links one number and points the static BaseURL at it, and Dispose shuts it down.
 * Tests send through APIMethods, then read the results back through GetMessages, GetChats and the
 * connection-state calls, checking both the success and the error shapes of the replies.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Net;
using System.Net.Sockets;
using WAProAPI;
using WhatsAppGateway;
using Xunit;

namespace EvviTo.Tests.WAProAPI
{
    // APIMethods.BaseURL is static: these tests stay in one class so they never run side by side.
    public class APIMethodsTests : IDisposable
    {
        const string Linked = "919800000000";
        readonly Gateway gateway;

        public APIMethodsTests()
        {
            gateway = new Gateway(FreePort());
            gateway.Start();
            // Linking here is why every test starts connected, and why GetQRCode first answers
            // with an error.
            gateway.Link(Linked);
            // BaseURL is static, so it is reset for every test to this instance's port.
            APIMethods.BaseURL = $"http://127.0.0.1:{gateway.Port}";
        }

        public void Dispose() => gateway.Dispose();

        static int FreePort()
        {
            // Port 0 lets the OS choose an unused port; the probe is stopped so the gateway can
            // bind that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        [Fact]
        public async Task SendTextMessage_ToTwoNumbers_IsReadBackByGetMessagesAndListedInChats()
        {
            Assert.True(APIMethods.SendTextMessage("919811111111", new SendTextMsgJson { text = "GSTR-3B filed" }).success);
            Assert.True((await APIMethods.SendTextMessageAsync("919822222222", new SendTextMsgJson { text = "Pay the challan" })).success);

            // Each number received exactly one message, so a one-element result for each shows
            // that messages are stored per number.
            var first = APIMethods.GetMessages("919811111111", true, quantity: 20);
            var second = await APIMethods.GetMessagesAsync("919822222222", true, quantity: 1);

            Assert.Equal(new[] { "GSTR-3B filed" }, first.data.messages.Select(m => m.body));
            Assert.Equal(new[] { "Pay the challan" }, second.data.messages.Select(m => m.body));
            // Sorting makes the check independent of the order in which the gateway lists chats.
            Assert.Equal(new[] { "919811111111", "919822222222" }, APIMethods.GetChats().data.Select(c => c.phoneNumber).OrderBy(p => p));
        }

        [Fact]
        public void SendMediaMessage_IsReadBackWithItsFileData()
        {
            // The test only needs the base64 string to come back unchanged, both in the send reply
            // and in the stored message.
            string pdf = Convert.ToBase64String(new byte[] { 0x25, 0x50, 0x44, 0x46, 0x2D, 1, 2, 3 });

            var sent = APIMethods.SendMediaMessage("919811111111", new SendMediaMsgJson { base64data = pdf, fileName = "GSTR1.pdf" });
            var read = APIMethods.GetMessages("919811111111", true, quantity: 20);

            Assert.True(sent.success);
            Assert.Equal(pdf, sent.data.base64data);
            Assert.Equal(pdf, read.data.messages.Single().base64data);
        }

        [Fact]
        public void SendContact_SendsTheCardToTheNumber()
        {
            var sent = APIMethods.SendContact("919811111111", new SendContactJson { contactNumber = "919833333333", contactName = "Tax Office" });

            Assert.True(sent.success);
            Assert.Contains("Tax Office", APIMethods.GetMessages("919811111111", true, quantity: 5).data.messages.Single().body);
        }

        [Fact]
        public void SendTextMessage_WithToken_SendsOnlyWithTheGatewaysToken()
        {
            // This overload takes the token explicitly, so a wrong token can be tested without
            // touching BaseURL.
            var sent = APIMethods.SendTextMessage(gateway.Token, "919811111111", "Return due", false);
            var refused = APIMethods.SendTextMessage("wrong-token", "919811111111", "Return due", false);

            Assert.True(sent.success);
            Assert.Equal("Return due", APIMethods.GetMessages("919811111111", true, quantity: 5).data.messages.Single().body);
            Assert.False(refused.success);
            // A refused send reports the HTTP status as a string in Error rather than throwing.
            Assert.Equal("401", refused.Error.statusCode);
        }

        [Fact]
        public async Task ConnectionState_ReportsTheLinkedNumberUntilDisconnect()
        {
            var linked = APIMethods.GetConnectionState();
            Assert.True(linked.connected);
            Assert.Equal(Linked, linked.user);

            Assert.True(APIMethods.Disconnect().success);

            // Disconnect is done by now, so the state reads "disconnected" even though the gateway
            // is still running.
            var after = await APIMethods.GetConnectionStateAsync();
            Assert.False(after.connected);
            Assert.Equal("disconnected", after.state);
        }

        [Fact]
        public async Task GetQRCode_GivesPngWhileDisconnected_AndTheGatewayErrorWhileLinked()
        {
            // This call comes before Disconnect, so the linked gateway answers 400 instead of a
            // code.
            var whileLinked = APIMethods.GetQRCode();
            APIMethods.Disconnect();
            var qr = await APIMethods.GetQRCodeAsync();

            Assert.False(whileLinked.success);
            Assert.Equal("400", whileLinked.data.statusCode);
            Assert.True(qr.success);
            // Only the first four bytes are compared, against the PNG file signature.
            Assert.Equal(new byte[] { 0x89, 0x50, 0x4E, 0x47 }, qr.QRCode.Take(4));
        }

        [Fact]
        public async Task CheckPhoneNo_AndARefusedSend_ReadTheGatewaysAnswer()
        {
            Assert.True(APIMethods.CheckPhoneNo("919876543210").success);
            // Malformed numbers are refused by the gateway, and the reply carries its message.
            var check = await APIMethods.CheckPhoneNoAsync("98765-43");
            var sent = APIMethods.SendTextMessage("98-76", new SendTextMsgJson { text = "hello" });

            Assert.False(check.success);
            Assert.False(string.IsNullOrEmpty(check.data.message));
            Assert.False(sent.success);
            Assert.False(string.IsNullOrEmpty(sent.Error.message));
            // A single error fills Error and leaves ErrorList null.
            Assert.Null(sent.ErrorList);
        }

        [Fact]
        public void UnreachableGateway_ReadsAsDisconnectedAndReportsTheTransportError()
        {
            // Once the gateway is disposed, nothing listens at BaseURL, so the calls below fail at
            // the transport level and report that failure rather than throw.
            gateway.Dispose();

            var state = APIMethods.GetConnectionState();
            var chats = APIMethods.GetChats();

            Assert.False(state.connected);
            Assert.False(chats.success);
            Assert.False(string.IsNullOrEmpty(chats.Error.message));
        }
    }
}
