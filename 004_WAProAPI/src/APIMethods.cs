/*
 * Wraps a local HTTP messaging gateway in static calls, and adds helpers that restart that gateway
 * either as a Windows service or as a console process. Each API call builds a RestSharp client
 * from BaseURL, sends one request and turns the reply into a typed response object. Every call
 * comes as a synchronous and an asynchronous twin with the same URL, parameters and branch logic;
 * they differ only in Execute versus ExecuteTaskAsync. Each starts from a default object with
 * success false, replaces it whole when a usable 200 reply arrives, and otherwise fills only its
 * error fields from the body or from RestSharp's transport details. No state is kept between calls
 * except BaseURL, which every call reads when it builds its client. The restart helpers report
 * their outcome as a plain string, including the text of any exception, instead of throwing.
 */
#pragma warning disable 1591, 1573, 1572

namespace WAProAPI
{
    using System;
    using System.IO;
    using System.Net;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Diagnostics;
    using RestSharp;
    using Newtonsoft.Json;
    using System.ServiceProcess;

    /// <summary>
    /// All members are static and the class holds no instance state, so callers use it as a
    /// function library. Because each endpoint exists twice, a change to a URL, parameter or error
    /// branch has to be made in both twins, or the sync and async paths will answer differently.
    /// </summary>
    public class APIMethods
    {
        public static string BaseURL { get; set; } = "http://127.0.0.1:3000";

        /// <summary>
        /// To get QR Image (Asynchronous)
        /// </summary>
        /// <returns>TxnRespWithQRCode Instance</returns>
        public static async Task<TxnRespWithQRCode> GetQRCodeAsync()
        {
            // Starts as a failure, so any branch that does not set success leaves the caller with
            // success false.
            TxnRespWithQRCode txnResponse = new TxnRespWithQRCode { success = false };
            // A new client is built for each call; nothing is pooled or reused between requests.
            var client = new RestSharp.RestClient($"{APIMethods.BaseURL}/qrcode/");
            RestRequest request = new RestSharp.RestRequest(Method.GET);
            // When no HTTP reply arrives at all, RestSharp does not throw here. It reports the
            // problem through StatusCode, ErrorMessage and an empty Content, and the last branch
            // turns those into a ResponseError.
            var response = await client.ExecuteTaskAsync(request);
            // A 200 reply carries the image itself, not JSON, so the bytes are stored raw and no
            // parsing is attempted.
            if (response.StatusCode == HttpStatusCode.OK)
            {
                txnResponse.QRCode = response.RawBytes;
                txnResponse.success = true;
            }
            else if (!string.IsNullOrEmpty(response.Content))
            {
                // A plain substring test on the raw text chooses between two error shapes. A body
                // containing statusCode is read as an error record into data, and success stays
                // false. Any other body is taken as a full response and replaces the default, so
                // success then comes from the body.
                if (response.Content.Contains("statusCode"))
                    txnResponse.data = JsonConvert.DeserializeObject<ResponseError>(response.Content);
                else
                    txnResponse = JsonConvert.DeserializeObject<TxnRespWithQRCode>(response.Content);
            }
            else
                txnResponse.data = new ResponseError { statusCode = response.StatusCode.ToString(), message = response.ErrorMessage, error = response.StatusDescription };
            // Only the 200 path sets success true here; a replacing body may also set it, since
            // its JSON supplies every field.
            return txnResponse;
        }

        /// <summary>
        /// To get QR Image (Synchronous)
        /// </summary>
        /// <returns>TxnRespWithQRCode Instance</returns>
        public static TxnRespWithQRCode GetQRCode()
        {
            // Same default, URL and branches as GetQRCodeAsync, so keep the two in step when
            // either changes.
            TxnRespWithQRCode txnResponse = new TxnRespWithQRCode { success = false };
            var client = new RestSharp.RestClient($"{APIMethods.BaseURL}/qrcode/");
            RestRequest request = new RestSharp.RestRequest(Method.GET);
            // Blocks the calling thread until a reply arrives or the transport fails.
            var response = client.Execute(request);
            if (response.StatusCode == HttpStatusCode.OK)
            {
                txnResponse.QRCode = response.RawBytes;
                txnResponse.success = true;
            }
            else if (!string.IsNullOrEmpty(response.Content))
            {
                // Same substring test as the async twin: a statusCode key means an error record,
                // anything else replaces the whole result.
                if (response.Content.Contains("statusCode"))
                    txnResponse.data = JsonConvert.DeserializeObject<ResponseError>(response.Content);
                else
                    txnResponse = JsonConvert.DeserializeObject<TxnRespWithQRCode>(response.Content);
            }
            else
                txnResponse.data = new ResponseError { statusCode = response.StatusCode.ToString(), message = response.ErrorMessage, error = response.StatusDescription };
            return txnResponse;
        }

        /// <summary>
        /// To Get Chat Details(Asynchronous)
        /// </summary>
        /// <returns>TxnRespWithChatDetails Instance</returns>
        public static async Task<TxnRespWithChatDetails> GetChatsAsync()
        {
            // Returned unchanged except for Error whenever the request fails, so callers test
            // success before reading chat data.
            TxnRespWithChatDetails txnResponse = new TxnRespWithChatDetails { success = false };
            var client = new RestSharp.RestClient($"{APIMethods.BaseURL}/chats/");
            RestRequest request = new RestSharp.RestRequest(Method.GET);
            var response = await client.ExecuteTaskAsync(request);
            // Needs a non-empty body as well as 200, because the chat list is parsed from it. A
            // 200 with an empty body fails both tests and lands in the last branch, which reports
            // an error whose statusCode is "OK".
            if (response.StatusCode == HttpStatusCode.OK && !string.IsNullOrEmpty(response.Content))
            {
                // The parsed object replaces the default entirely, so success and every other
                // field come from the server's JSON.
                txnResponse = JsonConvert.DeserializeObject<TxnRespWithChatDetails>(response.Content);
            }
            else if (!string.IsNullOrEmpty(response.Content))
            {
                // A non-200 body is read as an envelope whose data member holds the error record.
                // Only that record is kept; the rest of the envelope is dropped.
                var value = JsonConvert.DeserializeObject<TxnRespWithError>(response.Content);
                txnResponse.Error = value.data;
            }
            else
                txnResponse.Error = new ResponseError { statusCode = response.StatusCode.ToString(), message = response.ErrorMessage, error = response.StatusDescription };
            return txnResponse;
        }
        /// <summary>
        /// To Get Chat Details(Synchronous)
        /// </summary>
        /// <returns>TxnRespWithChatDetails Instance</returns>
        public static TxnRespWithChatDetails GetChats()
        {
            // Synchronous twin of GetChatsAsync with the identical three-branch handling.
            TxnRespWithChatDetails txnResponse = new TxnRespWithChatDetails { success = false };
            var client = new RestSharp.RestClient($"{APIMethods.BaseURL}/chats/");
            RestRequest request = new RestSharp.RestRequest(Method.GET);
            var response = client.Execute(request);
            // As in the async twin, a 200 with an empty body is reported as an error whose
            // statusCode is "OK".
            if (response.StatusCode == HttpStatusCode.OK && !string.IsNullOrEmpty(response.Content))
            {
                txnResponse = JsonConvert.DeserializeObject<TxnRespWithChatDetails>(response.Content);
            }
            else if (!string.IsNullOrEmpty(response.Content))
            {
                var value = JsonConvert.DeserializeObject<TxnRespWithError>(response.Content);
                txnResponse.Error = value.data;
            }
            else
                txnResponse.Error = new ResponseError { statusCode = response.StatusCode.ToString(), message = response.ErrorMessage, error = response.StatusDescription };
            return txnResponse;
        }

        /// <summary>
        /// To Get Received Messages (Asynchronous)
        /// </summary>
        /// <param name="phoneNumber">Phone to get received messages</param>
        /// <param name="includeSentMsg">Include Sent messages also </param>
        /// <param name="quantity">Limit</param>
        /// <returns>TxnRespWithReceivedMessageDtls Instance</returns>
        public static async Task<TxnRespWithReceivedMessageDtls> GetMessagesAsync(string phoneNumber, bool includeSentMsg, int quantity)
        {
            // phoneNumber is placed into the path by string interpolation: a value of "abc" gives
            // {BaseURL}/abc/messages/. It must therefore already be a valid path segment.
            TxnRespWithReceivedMessageDtls txnResponse = new TxnRespWithReceivedMessageDtls { success = false };
            var client = new RestSharp.RestClient($"{APIMethods.BaseURL}/{phoneNumber}/messages/");
            RestRequest request = new RestSharp.RestRequest(Method.GET);
            // bool.ToString gives "True" or "False", so it is lowercased to send
            // includeSentMsg=true or includeSentMsg=false.
            request.AddParameter("includeSentMsg", includeSentMsg.ToString().ToLower(), ParameterType.QueryString);
            // quantity is sent as the limit value as given; there is no range check here, so zero
            // or negative values reach the server unchanged.
            request.AddParameter("limit", quantity, ParameterType.QueryString);
            var response = await client.ExecuteTaskAsync(request);
            // Success requires both 200 and a body, since the message details are parsed from that
            // body.
            if (response.StatusCode == HttpStatusCode.OK && !string.IsNullOrEmpty(response.Content))
            {
                txnResponse = JsonConvert.DeserializeObject<TxnRespWithReceivedMessageDtls>(response.Content);
            }
            else if (!string.IsNullOrEmpty(response.Content))
            {
                // Errors arrive either as a single record or as a list under the same data key.
                // The single-record parse is tried first, and a null data means the same body must
                // be read again as a list.
                var value = JsonConvert.DeserializeObject<TxnRespWithError>(response.Content);
                txnResponse.Error = value.data;
                if (txnResponse.Error == null)
                {
                    // Second parse of the same text. The list lands in ErrorList while Error stays
                    // null, so callers have to check both fields.
                    var val = JsonConvert.DeserializeObject<TxnRespWithErrorList>(response.Content);
                    txnResponse.ErrorList = val.data;
                }
            }
            else
                txnResponse.Error = new ResponseError { statusCode = response.StatusCode.ToString(), message = response.ErrorMessage, error = response.StatusDescription };
            return txnResponse;
        }

        /// <summary>
        /// To Get Received Messages (Synchronous)
        /// </summary>
        /// <param name="phoneNumber">Phone to get received messages</param>
        /// <param name="includeSentMsg">Include Sent messages also </param>
        /// <param name="quantity">Limit</param>
        /// <returns>TxnRespWithReceivedMessageDtls Instance</returns>
        public static TxnRespWithReceivedMessageDtls GetMessages(string phoneNumber, bool includeSentMsg, int quantity)
        {
            // Synchronous twin of GetMessagesAsync: same path, query values and single-then-list
            // error parsing.
            TxnRespWithReceivedMessageDtls txnResponse = new TxnRespWithReceivedMessageDtls { success = false };
            var client = new RestSharp.RestClient($"{APIMethods.BaseURL}/{phoneNumber}/messages/");
            RestRequest request = new RestSharp.RestRequest(Method.GET);
            request.AddParameter("includeSentMsg", includeSentMsg.ToString().ToLower(), ParameterType.QueryString);
            request.AddParameter("limit", quantity, ParameterType.QueryString);
            var response = client.Execute(request);
            if (response.StatusCode == HttpStatusCode.OK && !string.IsNullOrEmpty(response.Content))
            {
                txnResponse = JsonConvert.DeserializeObject<TxnRespWithReceivedMessageDtls>(response.Content);
            }
            else if (!string.IsNullOrEmpty(response.Content))
            {
                var value = JsonConvert.DeserializeObject<TxnRespWithError>(response.Content);
                txnResponse.Error = value.data;
                // A null Error after the first parse triggers the list parse, exactly as in the
                // async twin.
                if (txnResponse.Error == null)
                {
                    var val = JsonConvert.DeserializeObject<TxnRespWithErrorList>(response.Content);
                    txnResponse.ErrorList = val.data;
                }
            }
            else
                txnResponse.Error = new ResponseError { statusCode = response.StatusCode.ToString(), message = response.ErrorMessage, error = response.StatusDescription };
            return txnResponse;
        }

        /// <summary>
        /// To Send Contact Message (Asynchronous)
        /// </summary>
        /// <param name="phoneNumber">Send message to phone number</param>
        /// <param name="ContactDetail">Contact Detail</param>
        /// <returns>TxnRespWithSendMessageDtls Instance</returns>
        public static async Task<TxnRespWithSendMessageDtls> SendContactAsync(string phoneNumber, SendContactJson ContactDetail)
        {
            // The send methods share this default failure result, and a successful reply replaces
            // it with the server's JSON.
            TxnRespWithSendMessageDtls txnResponse = new TxnRespWithSendMessageDtls { success = false };
            // The recipient goes into the path, for example {BaseURL}/abc/sendContact/ for a
            // phoneNumber of "abc".
            var client = new RestSharp.RestClient($"{APIMethods.BaseURL}/{phoneNumber}/sendContact/");
            RestRequest request = new RestSharp.RestRequest(Method.POST);
            // The explicit JSON content type pairs with RequestFormat. RequestFormat is set before
            // AddBody because AddBody reads it to choose how the object is serialized.
            request.AddHeader("Content-Type", "application/json; charset=utf-8");
            request.RequestFormat = DataFormat.Json;
            request.AddBody(ContactDetail);
            var response = await client.ExecuteTaskAsync(request);
            // Only a 200 with a non-empty body counts as a usable reply.
            if (response.StatusCode == HttpStatusCode.OK && !string.IsNullOrEmpty(response.Content))
            {
                txnResponse = JsonConvert.DeserializeObject<TxnRespWithSendMessageDtls>(response.Content);
            }
            else if (!string.IsNullOrEmpty(response.Content))
            {
                // Error bodies are handled as in GetMessagesAsync: the single record first, then
                // the list form if data came back null.
                var value = JsonConvert.DeserializeObject<TxnRespWithError>(response.Content);
                txnResponse.Error = value.data;
                if (txnResponse.Error == null)
                {
                    var val = JsonConvert.DeserializeObject<TxnRespWithErrorList>(response.Content);
                    txnResponse.ErrorList = val.data;
                }
            }
            else
                txnResponse.Error = new ResponseError { statusCode = response.StatusCode.ToString(), message = response.ErrorMessage, error = response.StatusDescription };
            return txnResponse;
        }

        /// <summary>
        /// To Send Contact Message (Synchronous)
        /// </summary>
        /// <param name="phoneNumber">Send message to phone number</param>
        /// <param name="ContactDetail">Contact Detail</param>
        /// <returns>TxnRespWithSendMessageDtls Instance</returns>
        public static TxnRespWithSendMessageDtls SendContact(string phoneNumber, SendContactJson ContactDetail)
        {
            // Synchronous twin of SendContactAsync; the request body and the reply handling match
            // it exactly.
            TxnRespWithSendMessageDtls txnResponse = new TxnRespWithSendMessageDtls { success = false };
            var client = new RestSharp.RestClient($"{APIMethods.BaseURL}/{phoneNumber}/sendContact/");
            RestRequest request = new RestSharp.RestRequest(Method.POST);
            request.AddHeader("Content-Type", "application/json; charset=utf-8");
            request.RequestFormat = DataFormat.Json;
            request.AddBody(ContactDetail);
            var response = client.Execute(request);
            if (response.StatusCode == HttpStatusCode.OK && !string.IsNullOrEmpty(response.Content))
            {
                txnResponse = JsonConvert.DeserializeObject<TxnRespWithSendMessageDtls>(response.Content);
            }
            else if (!string.IsNullOrEmpty(response.Content))
            {
                var value = JsonConvert.DeserializeObject<TxnRespWithError>(response.Content);
                txnResponse.Error = value.data;
                if (txnResponse.Error == null)
                {
                    var val = JsonConvert.DeserializeObject<TxnRespWithErrorList>(response.Content);
                    txnResponse.ErrorList = val.data;
                }
            }
            else
                txnResponse.Error = new ResponseError { statusCode = response.StatusCode.ToString(), message = response.ErrorMessage, error = response.StatusDescription };
            return txnResponse;
        }

        /// <summary>
        /// To Send Text Message
        /// </summary>
        /// <param name="phoneNumber">Send message to phone number</param>
        /// <param name="MsgDetail">Text Message Detail</param>
        /// <returns>TxnRespWithSendMessageDtls Instance</returns>
        public static async Task<TxnRespWithSendMessageDtls> SendTextMessageAsync(string phoneNumber, SendTextMsgJson MsgDetail)
        {
            // This overload posts a JSON body to a path that carries the phone number. The token,
            // phone and message overload below sends a GET with query values instead, and both
            // handle the reply the same way.
            TxnRespWithSendMessageDtls txnResponse = new TxnRespWithSendMessageDtls { success = false };
            // The recipient goes into the path, with sendText as the final segment.
            var client = new RestSharp.RestClient($"{APIMethods.BaseURL}/{phoneNumber}/sendText/");
            RestRequest request = new RestSharp.RestRequest(Method.POST);
            request.AddHeader("Content-Type", "application/json; charset=utf-8");
            request.RequestFormat = DataFormat.Json;
            // MsgDetail is serialized as the JSON body because RequestFormat was set on the
            // previous line.
            request.AddBody(MsgDetail);
            var response = await client.ExecuteTaskAsync(request);
            if (response.StatusCode == HttpStatusCode.OK && !string.IsNullOrEmpty(response.Content))
            {
                txnResponse = JsonConvert.DeserializeObject<TxnRespWithSendMessageDtls>(response.Content);
            }
            else if (!string.IsNullOrEmpty(response.Content))
            {
                var value = JsonConvert.DeserializeObject<TxnRespWithError>(response.Content);
                txnResponse.Error = value.data;
                if (txnResponse.Error == null)
                {
                    var val = JsonConvert.DeserializeObject<TxnRespWithErrorList>(response.Content);
                    txnResponse.ErrorList = val.data;
                }
            }
            else
                txnResponse.Error = new ResponseError { statusCode = response.StatusCode.ToString(), message = response.ErrorMessage, error = response.StatusDescription };
            return txnResponse;
        }

        /// <summary>
        /// To Send Text Message
        /// </summary>
        /// <param name="phoneNumber">Send message to phone number</param>
        /// <param name="MsgDetail">Text Message Detail</param>
        /// <returns>TxnRespWithSendMessageDtls Instance</returns>
        public static TxnRespWithSendMessageDtls SendTextMessage(string phoneNumber, SendTextMsgJson MsgDetail)
        {
            // Synchronous twin of the body-posting SendTextMessageAsync.
            TxnRespWithSendMessageDtls txnResponse = new TxnRespWithSendMessageDtls { success = false };
            var client = new RestSharp.RestClient($"{APIMethods.BaseURL}/{phoneNumber}/sendText/");
            RestRequest request = new RestSharp.RestRequest(Method.POST);
            request.AddHeader("Content-Type", "application/json; charset=utf-8");
            request.RequestFormat = DataFormat.Json;
            request.AddBody(MsgDetail);
            var response = client.Execute(request);
            if (response.StatusCode == HttpStatusCode.OK && !string.IsNullOrEmpty(response.Content))
            {
                txnResponse = JsonConvert.DeserializeObject<TxnRespWithSendMessageDtls>(response.Content);
            }
            else if (!string.IsNullOrEmpty(response.Content))
            {
                var value = JsonConvert.DeserializeObject<TxnRespWithError>(response.Content);
                txnResponse.Error = value.data;
                if (txnResponse.Error == null)
                {
                    var val = JsonConvert.DeserializeObject<TxnRespWithErrorList>(response.Content);
                    txnResponse.ErrorList = val.data;
                }
            }
            else
                txnResponse.Error = new ResponseError { statusCode = response.StatusCode.ToString(), message = response.ErrorMessage, error = response.StatusDescription };
            return txnResponse;
        }

        /// <summary>
        /// To Send Text Message
        /// </summary>
        /// <param name="token">Phone token</param>
        /// <param name="phone">Send message to phone number</param>
        /// <param name="message">Message</param>
        /// <param name="sendLinkPreview">is sendLinkPreview or not</param>
        /// <returns>TxnRespWithSendMessageDtls Instance</returns> 
        public static async Task<TxnRespWithSendMessageDtls> SendTextMessageAsync(string token, string phone, string message, bool sendLinkPreview)
        {
            // Unlike the other send calls, this overload keeps the phone number out of the path:
            // the URL is fixed and every input travels in the query string.
            TxnRespWithSendMessageDtls txnResponse = new TxnRespWithSendMessageDtls { success = false };
            var client = new RestSharp.RestClient($"{APIMethods.BaseURL}/sendText/");
            RestRequest request = new RestSharp.RestRequest(Method.GET);
            request.AddHeader("Content-Type", "application/json; charset=utf-8");
            request.RequestFormat = DataFormat.Json;
            // token, phone and message are added as query values, which RestSharp URL-encodes, so
            // message text with spaces or symbols can be passed as is.
            request.AddParameter("token", token, ParameterType.QueryString);
            request.AddParameter("phone", phone, ParameterType.QueryString);
            request.AddParameter("message", message, ParameterType.QueryString);
            // The bool goes in as is, without the explicit lowercasing that GetMessages applies,
            // so its text form is whatever RestSharp's conversion of a bool produces.
            request.AddParameter("sendLinkPreview", sendLinkPreview, ParameterType.QueryString);
            var response = await client.ExecuteTaskAsync(request);
            // Reply handling is identical to the body-posting send methods.
            if (response.StatusCode == HttpStatusCode.OK && !string.IsNullOrEmpty(response.Content))
            {
                txnResponse = JsonConvert.DeserializeObject<TxnRespWithSendMessageDtls>(response.Content);
            }
            else if (!string.IsNullOrEmpty(response.Content))
            {
                var value = JsonConvert.DeserializeObject<TxnRespWithError>(response.Content);
                txnResponse.Error = value.data;
                if (txnResponse.Error == null)
                {
                    var val = JsonConvert.DeserializeObject<TxnRespWithErrorList>(response.Content);
                    txnResponse.ErrorList = val.data;
                }
            }
            else
                txnResponse.Error = new ResponseError { statusCode = response.StatusCode.ToString(), message = response.ErrorMessage, error = response.StatusDescription };
            return txnResponse;
        }


        /// <summary>
        /// To Send Text Message
        /// </summary>
        /// <param name="token">Phone token</param>
        /// <param name="phone">Send message to phone number</param>
        /// <param name="message">Message</param>
        /// <param name="sendLinkPreview">is sendLinkPreview or not</param>
        /// <returns>TxnRespWithSendMessageDtls Instance</returns> 
        public static TxnRespWithSendMessageDtls SendTextMessage(string token, string phone, string message, bool sendLinkPreview)
        {
            // Synchronous twin of the query-string SendTextMessageAsync, with the same fixed URL
            // and the same four query values.
            TxnRespWithSendMessageDtls txnResponse = new TxnRespWithSendMessageDtls { success = false };
            var client = new RestSharp.RestClient($"{APIMethods.BaseURL}/sendText/");
            RestRequest request = new RestSharp.RestRequest(Method.GET);
            request.AddHeader("Content-Type", "application/json; charset=utf-8");
            request.RequestFormat = DataFormat.Json;
            request.AddParameter("token", token, ParameterType.QueryString);
            request.AddParameter("phone", phone, ParameterType.QueryString);
            request.AddParameter("message", message, ParameterType.QueryString);
            request.AddParameter("sendLinkPreview", sendLinkPreview, ParameterType.QueryString);
            var response = client.Execute(request);
            if (response.StatusCode == HttpStatusCode.OK && !string.IsNullOrEmpty(response.Content))
            {
                txnResponse = JsonConvert.DeserializeObject<TxnRespWithSendMessageDtls>(response.Content);
            }
            else if (!string.IsNullOrEmpty(response.Content))
            {
                var value = JsonConvert.DeserializeObject<TxnRespWithError>(response.Content);
                txnResponse.Error = value.data;
                if (txnResponse.Error == null)
                {
                    var val = JsonConvert.DeserializeObject<TxnRespWithErrorList>(response.Content);
                    txnResponse.ErrorList = val.data;
                }
            }
            else
                txnResponse.Error = new ResponseError { statusCode = response.StatusCode.ToString(), message = response.ErrorMessage, error = response.StatusDescription };
            return txnResponse;
        }

        /// <summary>
        /// To Send Video,Image,Audio,Docuement Message
        /// </summary>
        /// <param name="phoneNumber">Send message to phone number</param>
        /// <param name="MsgDetail">Send Message (Video,Image,Audio,Docuement)</param>
        /// <returns>TxnRespWithSendMessageDtls Instance</returns>
        public static async Task<TxnRespWithSendMessageDtls> SendMediaMessageAsync(string phoneNumber, SendMediaMsgJson MsgDetail)
        {
            // Same request and reply handling as SendContact, on the sendMedia path. Nothing here
            // inspects MsgDetail, so its own fields decide which kind of media is sent.
            TxnRespWithSendMessageDtls txnResponse = new TxnRespWithSendMessageDtls { success = false };
            var client = new RestSharp.RestClient($"{APIMethods.BaseURL}/{phoneNumber}/sendMedia/");
            RestRequest request = new RestSharp.RestRequest(Method.POST);
            request.AddHeader("Content-Type", "application/json; charset=utf-8");
            request.RequestFormat = DataFormat.Json;
            request.AddBody(MsgDetail);
            var response = await client.ExecuteTaskAsync(request);
            if (response.StatusCode == HttpStatusCode.OK && !string.IsNullOrEmpty(response.Content))
            {
                txnResponse = JsonConvert.DeserializeObject<TxnRespWithSendMessageDtls>(response.Content);
            }
            else if (!string.IsNullOrEmpty(response.Content))
            {
                var value = JsonConvert.DeserializeObject<TxnRespWithError>(response.Content);
                txnResponse.Error = value.data;
                if (txnResponse.Error == null)
                {
                    var val = JsonConvert.DeserializeObject<TxnRespWithErrorList>(response.Content);
                    txnResponse.ErrorList = val.data;
                }
            }
            else
                txnResponse.Error = new ResponseError { statusCode = response.StatusCode.ToString(), message = response.ErrorMessage, error = response.StatusDescription };
            return txnResponse;
        }

        /// <summary>
        /// To Send Video,Image,Audio,Docuement Message
        /// </summary>
        /// <param name="phoneNumber">Send message to phone number</param>
        /// <param name="MsgDetail">Send Message (Video,Image,Audio,Docuement)</param>
        /// <returns>TxnRespWithSendMessageDtls Instance</returns>
        public static TxnRespWithSendMessageDtls SendMediaMessage(string phoneNumber, SendMediaMsgJson MsgDetail)
        {
            TxnRespWithSendMessageDtls txnResponse = new TxnRespWithSendMessageDtls { success = false };
            // Synchronous twin of SendMediaMessageAsync.
            var client = new RestSharp.RestClient($"{APIMethods.BaseURL}/{phoneNumber}/sendMedia/");
            RestRequest request = new RestSharp.RestRequest(Method.POST);
            request.AddHeader("Content-Type", "application/json; charset=utf-8");
            request.RequestFormat = DataFormat.Json;
            request.AddBody(MsgDetail);
            var response = client.Execute(request);
            if (response.StatusCode == HttpStatusCode.OK && !string.IsNullOrEmpty(response.Content))
            {
                txnResponse = JsonConvert.DeserializeObject<TxnRespWithSendMessageDtls>(response.Content);
            }
            else if (!string.IsNullOrEmpty(response.Content))
            {
                var value = JsonConvert.DeserializeObject<TxnRespWithError>(response.Content);
                txnResponse.Error = value.data;
                if (txnResponse.Error == null)
                {
                    var val = JsonConvert.DeserializeObject<TxnRespWithErrorList>(response.Content);
                    txnResponse.ErrorList = val.data;
                }
            }
            else
                txnResponse.Error = new ResponseError { statusCode = response.StatusCode.ToString(), message = response.ErrorMessage, error = response.StatusDescription };
            return txnResponse;
        }

        /// <summary>
        /// To Get Current Connection State(Asynchronous)
        /// </summary>
        /// <returns>TxnRespWithConnectionState Instance</returns>
        public static async Task<TxnRespWithConnectionState> GetConnectionStateAsync()
        {
            // The default reports disconnected, with connected false. Callers get it when the
            // request fails without a body, because this method has no branch that builds an error
            // from RestSharp's transport details. For an unreachable server: the status is not OK
            // and Content is empty, so neither branch runs and Error stays null.
            TxnRespWithConnectionState txnResponse = new TxnRespWithConnectionState { success = false, connected = false, state = "disconnected" };
            var client = new RestSharp.RestClient($"{APIMethods.BaseURL}/state/");
            RestRequest request = new RestSharp.RestRequest(Method.GET);
            var response = await client.ExecuteTaskAsync(request);
            // On 200 the body replaces the default, so state and connected reflect the server's
            // JSON.
            if (response.StatusCode == HttpStatusCode.OK)
                txnResponse = JsonConvert.DeserializeObject<TxnRespWithConnectionState>(response.Content);
            else if (!string.IsNullOrEmpty(response.Content))
            {
                // A non-200 body keeps the disconnected default and only attaches the error
                // record.
                var value = JsonConvert.DeserializeObject<TxnRespWithError>(response.Content);
                txnResponse.Error = value.data;
            }
            return txnResponse;
        }
        /// <summary>
        /// To Get Current Connection State(Synchronous)
        /// </summary>
        /// <returns>TxnRespWithConnectionState Instance</returns>
        public static TxnRespWithConnectionState GetConnectionState()
        {
            // Synchronous twin of GetConnectionStateAsync; it also returns the disconnected
            // default, with no Error, when the transport fails.
            TxnRespWithConnectionState txnResponse = new TxnRespWithConnectionState { success = false, connected = false, state = "disconnected" };
            var client = new RestSharp.RestClient($"{APIMethods.BaseURL}/state/");
            RestRequest request = new RestSharp.RestRequest(Method.GET);
            var response = client.Execute(request);
            if (response.StatusCode == HttpStatusCode.OK)
                txnResponse = JsonConvert.DeserializeObject<TxnRespWithConnectionState>(response.Content);
            else if (!string.IsNullOrEmpty(response.Content))
            {
                var value = JsonConvert.DeserializeObject<TxnRespWithError>(response.Content);
                txnResponse.Error = value.data;
            }
            return txnResponse;
        }

        /// <summary>
        /// To Disconnect(Asynchronous)
        /// </summary>
        /// <returns>TxnRespWithError Instance</returns>
        public static async Task<TxnRespWithError> DisconnectAsync()
        {
            // Default failure; on success only the flag is flipped, and no body is read.
            TxnRespWithError txnResponse = new TxnRespWithError { success = false };
            var client = new RestSharp.RestClient($"{APIMethods.BaseURL}/disconnect/");
            // The disconnect is sent as an HTTP DELETE.
            RestRequest request = new RestSharp.RestRequest(Method.DELETE);
            var response = await client.ExecuteTaskAsync(request);
            // Accepts 200 or 204. Comparing the enum name "NoContent" matches
            // HttpStatusCode.NoContent, so a 204 with no body still counts as success.
            if (response.StatusCode == HttpStatusCode.OK || response.StatusCode.ToString() == "NoContent")
                txnResponse.success = true;
            else if (!string.IsNullOrEmpty(response.Content))
                txnResponse = JsonConvert.DeserializeObject<TxnRespWithError>(response.Content);
            // A failing status with an empty body leaves the default: success false and no error
            // details.
            return txnResponse;
        }

        /// <summary>
        /// To Disconnect(Synchronous)
        /// </summary>
        /// <returns>TxnRespWithError Instance</returns>
        public static TxnRespWithError Disconnect()
        {
            // Synchronous twin of DisconnectAsync, with the same 200 or 204 success rule.
            TxnRespWithError txnResponse = new TxnRespWithError { success = false };
            var client = new RestSharp.RestClient($"{APIMethods.BaseURL}/disconnect/");
            RestRequest request = new RestSharp.RestRequest(Method.DELETE);
            var response = client.Execute(request);
            if (response.StatusCode == HttpStatusCode.OK || response.StatusCode.ToString() == "NoContent")
                txnResponse.success = true;
            else if (!string.IsNullOrEmpty(response.Content))
                txnResponse = JsonConvert.DeserializeObject<TxnRespWithError>(response.Content);
            return txnResponse;
        }

        /// <summary>
        /// To Restart WhatsApp Service(Asynchronous)
        /// </summary>
        /// <param name="IsWhatsAppServiceRunningAsCommandline">is WhatsApp Running As Command Line or Service (true/false)</param>
        /// <param name="WhatsAPPServiceExeBaseDirectory">WhatsApp Service Absolute Path</param>
        /// <param name="ServiceName">WhatsApp Service Name</param>
        /// <returns>string</returns>
        public static async Task<string> RestartWhatsAppServiceAsync(bool IsWhatsAppServiceRunningAsCommandline = false, string WhatsAPPServiceExeBaseDirectory = "", string ServiceName = "WAPro-API")
        {
            // Two restart strategies. By default the gateway is treated as a Windows service
            // identified by ServiceName, and WhatsAPPServiceExeBaseDirectory is ignored. When the
            // flag is true it is treated as a console process that is killed and relaunched from
            // that directory.
            if (!IsWhatsAppServiceRunningAsCommandline)
            {
                // Constructing the controller does not look the service up. A missing service
                // shows up as an exception from Stop, and its message becomes the return value.
                var WhatsAPPServiceController = new ServiceController(ServiceName);
                try
                {
                    if (WhatsAPPServiceController == null)
                    {
                        return "Service Not Installed or Not Exists";
                    }
                    
                    // The TickCount snapshot starts one 60-second budget that the stop wait and
                    // the start wait share.
                    int millisec1 = Environment.TickCount;
                    var timeout = TimeSpan.FromMilliseconds(60000);

                    // Stop only sends the request to the service manager. WaitForStatus then
                    // blocks this thread until the service reports Stopped, or throws a timeout
                    // exception when the budget runs out; the catch turns that into the returned
                    // message.
                    WhatsAPPServiceController.Stop();
                    WhatsAPPServiceController.WaitForStatus(ServiceControllerStatus.Stopped, timeout);

                    // count the rest of the timeout
                    int millisec2 = Environment.TickCount;
                    // Worked example: if stopping took 15000 ms, the start wait gets 60000 - 15000
                    // = 45000 ms.
                    timeout = TimeSpan.FromMilliseconds(60000 - (millisec2 - millisec1));

                    // Start is issued only after the stop has been confirmed, so the service goes
                    // through a full stop and start cycle.
                    WhatsAPPServiceController.Start();
                    WhatsAPPServiceController.WaitForStatus(ServiceControllerStatus.Running, timeout);

                    // A 100 ms pause after Running before reporting. The waits above block the
                    // calling thread, so despite the async signature most of this path runs
                    // synchronously.
                    await Task.Delay(100);

                    return "Service Restarted";
                }
                catch (Exception ex)
                {
                    // Any failure, such as a missing service, a timeout or a lack of rights, comes
                    // back as text rather than being thrown. Callers compare against "Service
                    // Restarted" to detect success.
                    return ex.Message;
                }
            }
            else
            {
                try
                {
                    // GetProcessesByName takes the name without the .exe extension. Every matching
                    // process is killed, not just the first, and WaitForExit ensures each has
                    // ended before the new copy is launched.
                    foreach (var process in Process.GetProcessesByName("wapro-api-win"))
                    {
                        process.Kill();
                        process.WaitForExit();
                        // Dispose releases this object's handle to the process, which has already
                        // ended.
                        process.Dispose();
                    }
                    // The path is built by plain concatenation: a base of C:\WAPro gives
                    // C:\WAPro\wapro-api-win.exe, and the default empty base gives
                    // \wapro-api-win.exe, rooted at the current drive. The await covers only the
                    // launch and its 100 ms pause, not the gateway becoming ready.
                    await Task.Run(() => ExecuteCommandAsync(WhatsAPPServiceExeBaseDirectory+"\\wapro-api-win.exe"));
                    return "Service Restarted";
                }
                catch(Exception ex)
                {
                    // As on the service path, any exception from the kill loop or the launch is
                    // returned as its message.
                    return ex.Message;
                }
            }
        }

        /// <summary>
        /// To Restart WhatsApp Service(Synchronous)
        /// </summary>
        /// <param name="IsWhatsAppServiceRunningAsCommandline">is WhatsApp Running As Command Line or Service (true/false)</param>
        /// <param name="WhatsAPPServiceExeBaseDirectory">WhatsApp Service Absolute Path</param>
        /// <param name="ServiceName">WhatsApp Service Name</param>
        /// <returns>string</returns>
        public static string RestartWhatsAppService(bool IsWhatsAppServiceRunningAsCommandline = false, string WhatsAPPServiceExeBaseDirectory = "", string ServiceName = "WAPro-API")
        {
            // Same two strategies and the same shared 60-second budget as
            // RestartWhatsAppServiceAsync, without the final pause.
            if (!IsWhatsAppServiceRunningAsCommandline)
            {
                var WhatsAPPServiceController = new ServiceController(ServiceName);
                try
                {
                    if (WhatsAPPServiceController == null)
                    {
                        return "Service Not Installed or Not Exists";
                    }

                    int millisec1 = Environment.TickCount;
                    var timeout = TimeSpan.FromMilliseconds(60000);

                    WhatsAPPServiceController.Stop();
                    WhatsAPPServiceController.WaitForStatus(ServiceControllerStatus.Stopped, timeout);

                    // count the rest of the timeout
                    int millisec2 = Environment.TickCount;
                    timeout = TimeSpan.FromMilliseconds(60000 - (millisec2 - millisec1));

                    WhatsAPPServiceController.Start();
                    WhatsAPPServiceController.WaitForStatus(ServiceControllerStatus.Running, timeout);

                    return "Service Restarted";
                }
                catch (Exception ex)
                {
                    return ex.Message;
                }
            }
            else
            {
                try
                {
                    // Kills and waits for every process of that name, as in the async twin, before
                    // relaunching.
                    foreach (var process in Process.GetProcessesByName("wapro-api-win"))
                    {
                        process.Kill();
                        process.WaitForExit();
                        process.Dispose();
                    }
                    // The Task.Run is not awaited, so the launch runs on a thread-pool thread and
                    // the method returns "Service Restarted" before the new process has
                    // necessarily started. Failures inside the launch are swallowed by
                    // ExecuteCommandAsync and never reach this catch.
                    Task.Run(() => ExecuteCommandAsync(WhatsAPPServiceExeBaseDirectory+"\\wapro-api-win.exe"));
                    return "Service Restarted";
                }
                catch (Exception ex)
                {
                    return ex.Message;
                }
            }
        }

        /// <summary>
        /// To Execute Command(Asynchronous)
        /// </summary>
        /// <param name="command"></param>
        /// <returns>Task</returns>
        public static async Task ExecuteCommandAsync(object command)
        {
            // Any failure, such as a missing file or a null command, is swallowed by the empty
            // catch. The returned task therefore completes without error, and callers cannot tell
            // whether the process started.
            try
            {
                ProcessStartInfo ProcessInfo;
                Process Process;
                // "/k" keeps the console open after the command runs, so the gateway lives inside
                // that cmd window. The command is wrapped in quotes, with an outer pair that cmd
                // strips, so a path with spaces stays one argument.
                ProcessInfo = new ProcessStartInfo("cmd.exe", "/k \"\"" + command.ToString() + "\"\"");
                // UseShellExecute false starts cmd directly from this process instead of through
                // the shell.
                ProcessInfo.UseShellExecute = false;
                // The gateway's current directory becomes the folder that holds the executable,
                // for example C:\WAPro for C:\WAPro\wapro-api-win.exe, so relative paths resolve
                // next to it.
                ProcessInfo.WorkingDirectory = System.IO.Path.GetDirectoryName(command.ToString());
                ProcessInfo.WindowStyle = ProcessWindowStyle.Maximized;
                ProcessInfo.Verb = "runas";
                // CreateNoWindow false keeps the console visible, so the gateway runs in its own
                // cmd window, which stays open because of /k.
                ProcessInfo.CreateNoWindow = false;
                Process = new Process();
                Process.StartInfo = ProcessInfo;
                // Start returns once cmd is launched, and the gateway keeps running after this
                // method ends. The Process object is not kept, so later only the name-based kill
                // in the restart helpers reaches the gateway.
                Process.Start();

                // A short pause before completing; it does not wait for the gateway to accept
                // requests.
                await Task.Delay(100);

            }
            catch { }
        }

        /// <summary>
        /// To Check if PhoneNumber Exists on WhatsApp or not(Asynchronous)
        /// </summary>
        /// <param name="phoneNumber">send phoneNumber</param>
        /// <returns>TxnRespWithError Instance</returns>
        public static async Task<TxnRespWithError> CheckPhoneNoAsync(string phoneNumber)
        {
            // Default failure, returned unchanged for any non-200 reply or transport failure.
            // Unlike the other calls, this method never fills in error details.
            TxnRespWithError txnResponse = new TxnRespWithError { success = false };
            // No trailing slash here, and the number travels in the query:
            // {BaseURL}/checkPhoneNumber?phoneNumber=abc.
            var client = new RestSharp.RestClient($"{APIMethods.BaseURL}/checkPhoneNumber");
            RestRequest request = new RestSharp.RestRequest(Method.GET);
            request.AddParameter("phoneNumber", phoneNumber, ParameterType.QueryString);
            var response = await client.ExecuteTaskAsync(request);
            if (response.StatusCode == HttpStatusCode.OK && !string.IsNullOrEmpty(response.Content))
            {
                // The server's JSON replaces the default, so success and the other fields come
                // from the server's reply.
                txnResponse = JsonConvert.DeserializeObject<TxnRespWithError>(response.Content);
            }
            return txnResponse;
        }

        /// <summary>
        /// To Check if PhoneNumber Exists on WhatsApp or not(Synchronous)
        /// </summary>
        /// <param name="phoneNumber">send phoneNumber</param>
        /// <returns>TxnRespWithError Instance</returns>
        public static TxnRespWithError CheckPhoneNo(string phoneNumber)
        {
            // Synchronous twin of CheckPhoneNoAsync; it gives the same bare failure default
            // whenever the reply is not a 200 with a body.
            TxnRespWithError txnResponse = new TxnRespWithError { success = false };
            var client = new RestSharp.RestClient($"{APIMethods.BaseURL}/checkPhoneNumber");
            RestRequest request = new RestSharp.RestRequest(Method.GET);
            request.AddParameter("phoneNumber", phoneNumber, ParameterType.QueryString);
            var response = client.Execute(request);
            // Both 200 and a non-empty body are required before anything is parsed.
            if (response.StatusCode == HttpStatusCode.OK && !string.IsNullOrEmpty(response.Content))
            {
                txnResponse = JsonConvert.DeserializeObject<TxnRespWithError>(response.Content);
            }
            return txnResponse;
        }
    }
}
