/*
 * Sends a WhatsApp text, a file, or both to each number in a comma-separated list through
 * APIMethods, after Shared confirms the account is linked. The dependency properties are the
 * inputs, bound from the XAML because the constructor makes this control the layout's DataContext.
 * Each Send click replaces MsgProcessingDetails with a fresh collection and adds one row per API
 * call through AddProcessingDetail. PrgMsg shows the busy state while sending, then either a
 * success/failure summary or the error text.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Syncfusion.Licensing;

namespace WAProAPI.Controls
{
    /// <summary>
    /// Interaction logic for SendWAProMessage.xaml: sends the message text and the chosen
    /// attachment to each of MobileNos (comma separated) and lists one MessageProcessingDetail
    /// per send.
    /// </summary>
    public partial class SendWAProMessage : UserControl
    {
        #region Props

        /// <summary>
        /// Read when Send is clicked; a non-empty value replaces APIMethods.BaseURL.
        /// </summary>
        public static readonly DependencyProperty WhatsAppBaseURLProperty =
           DependencyProperty.Register("WhatsAppBaseURL", typeof(string), typeof(SendWAProMessage), new PropertyMetadata(""));
        /// <summary>
        /// Passed to both Shared.IsWhatsAppConnected and Shared.ShowWhatsAppLoginWindow on each
        /// Send; the default is an empty string.
        /// </summary>
        public string WhatsAppBaseURL
        {
            get
            {
                return (string)this.GetValue(WhatsAppBaseURLProperty);
            }
            set
            {
                this.SetValue(WhatsAppBaseURLProperty, value);
            }
        }

        /// <summary>
        /// Split on commas, trimmed, with blank entries dropped and null treated as empty, so "98,
        /// ,99" yields the two targets "98" and "99".
        /// </summary>
        public static readonly DependencyProperty MobileNosProperty =
           DependencyProperty.Register("MobileNos", typeof(string), typeof(SendWAProMessage), new PropertyMetadata(""));
        public string MobileNos
        {
            get
            {
                return (string)this.GetValue(MobileNosProperty);
            }
            set
            {
                this.SetValue(MobileNosProperty, value);
            }
        }

        /// <summary>
        /// When null or empty, no text message is sent to any number, though the attachment still
        /// is.
        /// </summary>
        public static readonly DependencyProperty MessageTextProperty =
           DependencyProperty.Register("MessageText", typeof(string), typeof(SendWAProMessage), new PropertyMetadata(""));
        public string MessageText
        {
            get
            {
                return (string)this.GetValue(MessageTextProperty);
            }
            set
            {
                this.SetValue(MessageTextProperty, value);
            }
        }

        /// <summary>
        /// Either a path to an existing file, which is read from disk and sent under its bare file
        /// name, or just the name that goes with Attachment.
        /// </summary>
        public static readonly DependencyProperty AttachmentFileNameProperty =
           DependencyProperty.Register("AttachmentFileName", typeof(string), typeof(SendWAProMessage), new PropertyMetadata(null));
        public string AttachmentFileName
        {
            get
            {
                return (string)this.GetValue(AttachmentFileNameProperty);
            }
            set
            {
                this.SetValue(AttachmentFileNameProperty, value);
            }
        }

        /// <summary>
        /// The attachment's content as Base64 text (as the WhatsApp settings hold it), sent under AttachmentFileName.
        /// </summary>
        public static readonly DependencyProperty AttachmentProperty =
           DependencyProperty.Register("Attachment", typeof(string), typeof(SendWAProMessage), new PropertyMetadata(null));
        public string Attachment
        {
            get
            {
                return (string)this.GetValue(AttachmentProperty);
            }
            set
            {
                this.SetValue(AttachmentProperty, value);
            }
        }

        /// <summary>
        /// Null until the first Send; each click assigns a new collection, so earlier rows are not
        /// kept and bindings see a new instance.
        /// </summary>
        public static readonly DependencyProperty MsgProcessingDetailsProperty =
           DependencyProperty.Register("MsgProcessingDetails", typeof(ObservableCollection<MessageProcessingDetail>), typeof(SendWAProMessage), new PropertyMetadata(null));
        public ObservableCollection<MessageProcessingDetail> MsgProcessingDetails
        {
            get
            {
                return (ObservableCollection<MessageProcessingDetail>)this.GetValue(MsgProcessingDetailsProperty);
            }
            set
            {
                this.SetValue(MsgProcessingDetailsProperty, value);
            }
        }
        #endregion

        #region Constructor
        public SendWAProMessage()
        {
            try
            {
                SyncfusionLicenseProvider.RegisterLicense(SFLicense.SFLicenseKey);
            }
            catch
            {

            }
            InitializeComponent();
            // Only LayoutRoot gets the DataContext, so bindings inside the layout resolve against
            // these properties and the control's own DataContext is left unchanged.
            LayoutRoot.DataContext = this;
        }
        #endregion

        #region Event Handlers
        async private void btnSend_Click(object sender, RoutedEventArgs e)
        {
            // Set before the first await; the finally block clears it on every path, including the
            // early return and exceptions.
            PrgMsg.InProgress = true;
            try
            {
                // Not linked yet: the login window gets one chance to link the account.
                var state = await Shared.IsWhatsAppConnected(WhatsAppBaseURL);
                // Sending stops before any message goes out when the account is not linked and the
                // login window returns false.
                if (!state.connected && !Shared.ShowWhatsAppLoginWindow(WhatsAppBaseURL))
                {
                    PrgMsg.MsgText = "Error : WhatsApp is not connected";
                    return;
                }

                // A file chosen in the attachment box is read; else Attachment is sent under AttachmentFileName.
                string base64data = Attachment;
                string fileName = AttachmentFileName;
                // For example, an existing "C:\docs\bill.pdf" sends that file's bytes as
                // "bill.pdf"; a name that is not an existing file sends Attachment under that name
                // unchanged.
                if (File.Exists(AttachmentFileName))
                {
                    base64data = Convert.ToBase64String(File.ReadAllBytes(AttachmentFileName));
                    fileName = Path.GetFileName(AttachmentFileName);
                }

                MsgProcessingDetails = new ObservableCollection<MessageProcessingDetail>();
                // Each number gets up to two awaited calls, text first and then media, one after
                // another, so "98,99" with both text and a file gives four rows in send order.
                foreach (var phoneNo in (MobileNos ?? "").Split(',').Select(n => n.Trim()).Where(n => n.Length > 0))
                {
                    if (!String.IsNullOrEmpty(MessageText))
                    {
                        var txnResp = await APIMethods.SendTextMessageAsync(phoneNo, new SendTextMsgJson { text = MessageText });
                        AddProcessingDetail(phoneNo, txnResp, null);
                    }
                    if (!String.IsNullOrEmpty(base64data))
                    {
                        var txnResp = await APIMethods.SendMediaMessageAsync(phoneNo, new SendMediaMsgJson { base64data = base64data, fileName = fileName });
                        AddProcessingDetail(phoneNo, txnResp, fileName);
                    }
                }

                // Rows with IsSuccess 0 count as failures, so four rows with one failure show "1
                // of 4 message(s) failed", and an empty number list shows "0 message(s) sent".
                int failed = MsgProcessingDetails.Count(d => d.IsSuccess == 0);
                PrgMsg.MsgText = failed == 0
                    ? $"{MsgProcessingDetails.Count} message(s) sent"
                    : $"{failed} of {MsgProcessingDetails.Count} message(s) failed";
            }
            catch (Exception ex)
            {
                // Any failure, including a file read error, replaces the status text; rows added
                // before the failure stay in MsgProcessingDetails.
                PrgMsg.MsgText = $"Error : {ex.Message}";
            }
            finally
            {
                PrgMsg.InProgress = false;
            }
        }
        #endregion

        /// <summary>
        /// One row per send; the gateway's error comes either as one message or as a list.
        /// </summary>
        void AddProcessingDetail(string phoneNo, TxnRespWithSendMessageDtls txnResp, string fileName)
        {
            // A non-null fileName marks the row as an attachment and takes its MIME type from the
            // extension. Error is preferred over ErrorList for every field, and a list of messages
            // is joined, so ["a","b"] becomes "a, b".
            MsgProcessingDetails.Add(new MessageProcessingDetail
            {
                ProcessingDateTime = DateTime.Now,
                PhoneNo = phoneNo,
                IsSuccess = (byte)(txnResp.success ? 1 : 0),
                IsAttachment = (byte)(fileName != null ? 1 : 0),
                MimeType = fileName != null ? System.Web.MimeMapping.GetMimeMapping(fileName) : null,
                FileName = fileName,
                StatusCode = txnResp.Error?.statusCode ?? txnResp.ErrorList?.statusCode,
                Error = txnResp.Error?.error ?? txnResp.ErrorList?.error,
                ErrorMessage = txnResp.Error?.message ?? (txnResp.ErrorList?.message != null ? String.Join(", ", txnResp.ErrorList.message) : null)
            });
        }
    }
}
