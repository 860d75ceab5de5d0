/*
 * Plain data classes for the JSON exchanged with the WhatsApp gateway: request bodies for text,
 * contact and media messages, and result objects that pair a success flag with a payload or error
 * details. Each result type derives from EventArgs, so it can be passed as event data. Errors come
 * in two shapes, a single message or a list of messages, and the message results have a property
 * for each.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace WAProAPI
{
    /// <summary>
    /// Error with one message; statusCode is held as a string, not a number.
    /// </summary>
    public class ResponseError
    {
        public String statusCode { get; set; }
        public String error { get; set; }
        public String message { get; set; }

    }

    /// <summary>
    /// Same shape as ResponseError except that message is a list, for errors that carry several
    /// messages.
    /// </summary>
    public class ResponseErrorList
    {
        public String statusCode { get; set; }
        public String error { get; set; }
        public List<string> message { get; set; }

    }

    public class ChatDtls
    {
        public string contactName { get; set; }
        public string phoneNumber { get; set; }
        /// <summary>
        /// Held as text, not as a numeric count.
        /// </summary>
        public string unreadMessages { get; set; }
        public bool isGroup { get; set; }

    }
    /// <summary>
    /// Pairs the success flag with the QR code as raw bytes, with error details in data.
    /// </summary>
    public class TxnRespWithQRCode : EventArgs
    {
        public bool success { get; set; }
        public byte[] QRCode { get; set; }
        public ResponseError data { get; set; }
    }
    public class TxnRespWithError : EventArgs
    {
        public bool success { get; set; }
        public ResponseError data { get; set; }
    }
    public class TxnRespWithErrorList : EventArgs
    {
        public bool success { get; set; }
        public ResponseErrorList data { get; set; }
    }
    public class TxnRespWithChatDetails : EventArgs
    {
        public bool success { get; set; }
        public ResponseError Error { get; set; }
        public List<ChatDtls> data { get; set; }
    }
    public class ReceiveMessageDtls
    {
        public String phoneNumber { get; set; }
        public int messageCount { get; set; }
        /// <summary>
        /// messageCount is set apart from messages, and nothing in this class keeps the two equal.
        /// </summary>
        public List<MessageDetail> messages { get; set; }
    }
    /// <summary>
    /// Carries both error shapes, single (Error) and list (ErrorList), beside the data payload.
    /// </summary>
    public class TxnRespWithReceivedMessageDtls : EventArgs
    {
        public bool success { get; set; }
        public ReceiveMessageDtls data { get; set; }
        public ResponseError Error { get; set; }
        public ResponseErrorList ErrorList { get; set; }
    }
    public class TxnRespWithSendMessageDtls : EventArgs
    {
        public bool success { get; set; }
        public MessageDetail data { get; set; }
        public ResponseError Error { get; set; }
        public ResponseErrorList ErrorList { get; set; }
    }
    /// <summary>
    /// Connection result: connected is a separate flag from the state text, and updateAvailable
    /// sits alongside them.
    /// </summary>
    public class TxnRespWithConnectionState : EventArgs
    {
        public bool success { get; set; }
        public bool connected { get; set; }
        public String state { get; set; }
        public String user { get; set; }
        public String server { get; set; }
        public ResponseError Error { get; set; }
        public bool updateAvailable { get; set; }
    }

    /// <summary>
    /// Body for a text message; sendLinkPreview is a bool, so it is false unless set.
    /// </summary>
    public class SendTextMsgJson
    {
        public String text { get; set; }
        public bool sendLinkPreview { get; set; }
    }
    public class SendContactJson
    {
        public String contactNumber { get; set; }
        public String contactName { get; set; }
        public bool fromContacts { get; set; }
    }
    /// <summary>
    /// Attachment to send: the file content as base64 text and the name it is sent under, as the
    /// WhatsApp settings hold them (Attachment, AttachmentFileName).
    /// </summary>
    public class SendMediaMsgJson
    {
        public String base64data { get; set; }
        public String fileName { get; set; }
    }
    /// <summary>
    /// One message as the gateway returns it. base64data is null for a text message and holds the
    /// file content for a media message.
    /// </summary>
    public class MessageDetail
    {
        public String body { get; set; }
        public String base64data { get; set; }
    }
 
}
