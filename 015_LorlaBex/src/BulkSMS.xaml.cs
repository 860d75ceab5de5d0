/*
 * Drives a WPF panel that turns pasted or file-loaded mobile numbers into checked batches and
 * sends one SMS text to each batch through an HTTP gateway whose host and login the user enters.
 * Dependency properties carry the form's state to and from the XAML bindings, with the control
 * itself as the DataContext. Sending follows a fixed path: ProcessMobileNo rebuilds
 * lstValidMobNums, submitSMS checks credentials and the InProgress flag, and DoBulkSMS calls
 * SubmitSMSToGateway once per batch. DoBulkSMS records each outcome in lstIsBatchSuccess at the
 * batch's index and then shows the success and failure lists on a second panel. Other handlers
 * load numbers from CSV or Excel files, count message parts as the text changes, check the account
 * balance and keep a collection of named templates.
 */
using System;
using System.Net;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Input;
using System.Text;
using System.Data.OleDb;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Data;
using Syncfusion.Windows;
using System.Threading;
using Microsoft.VisualBasic.FileIO;
using System.Threading.Tasks;
using Syncfusion.Licensing;
using System.Diagnostics;
using System.Linq;
using System.Collections.ObjectModel;

namespace LorlaBex
{
    /// <summary>
    /// BulkSMS Usercontrol: Support Class for sending SMS via web gateway
    /// 
    /// </summary>
    public partial class BulkSMS : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Registers the component license, makes the control its own binding source, hides the
        /// result panel and plays the slide-up animation on the main panel. InitializeComponent
        /// must run first because the named elements and resources used here exist only after it.
        /// </summary>
        public BulkSMS()
        {
            InitializeComponent();
            // A failed license registration is swallowed so the control still opens.
            try
            {
                //Set Sync Fusion License
                Syncfusion.Licensing.SyncfusionLicenseProvider.RegisterLicense(LorlaBex.SFLicense.SFLicenseKey);
            }
            catch { }

            // XAML bindings resolve against this control, so every dependency property below is
            // reachable by its registered name.
            LayoutRoot.DataContext = this;
            // The result panel starts fully transparent. DoBulkSMS fades it in and
            // Button_ProceedClick fades it out again.
            SubmitSMSDone.Opacity = 0;
            
            // Starts the SlideUpAnimation resource on the main panel, the same storyboard
            // DoBulkSMS replays after a send.
            Storyboard obj1 = this.Resources["SlideUpAnimation"] as Storyboard;
            obj1.Begin(SubmitSMSMain);

        }
#region notifyPropertyChanged

        /// <summary>
        /// Gateway host name. SubmitSMSToGateway and CheckBalance build their request URLs from it,
        /// and an empty value stops submitSMS before any request.
        /// </summary>
        public static readonly DependencyProperty SmsHostNameProperty = DependencyProperty.Register("SmsHostName", typeof(string), typeof(LorlaBex.BulkSMS), new PropertyMetadata(""));
        public string SmsHostName
        {
            get => (string)GetValue(SmsHostNameProperty);
            set => SetValue(SmsHostNameProperty, value);
        }

        /// <summary>
        /// Sent as the Id or ID query parameter of every gateway request.
        /// </summary>
        public static readonly DependencyProperty SmsHostUserIDProperty = DependencyProperty.Register("SmsHostUserID", typeof(string), typeof(LorlaBex.BulkSMS), new PropertyMetadata(""));
        public string SmsHostUserID
        {
            get => (string)GetValue(SmsHostUserIDProperty);
            set => SetValue(SmsHostUserIDProperty, value);
        }

        public static readonly DependencyProperty RememberUserIDProperty = DependencyProperty.Register("RememberUserID", typeof(bool), typeof(LorlaBex.BulkSMS), new PropertyMetadata(false));
        public bool RememberUserID
        {
            get => (bool)GetValue(RememberUserIDProperty);
            set => SetValue(RememberUserIDProperty, value);
        }

        /// <summary>
        /// Filled from the PasswordBox in txtPassword_PasswordChanged rather than by binding,
        /// because PasswordBox.Password is not a dependency property.
        /// </summary>
        public static readonly DependencyProperty SmsHostPasswordProperty = DependencyProperty.Register("SmsHostPassword", typeof(string), typeof(LorlaBex.BulkSMS), new PropertyMetadata(""));
        public string SmsHostPassword
        {
            get => (string)GetValue(SmsHostPasswordProperty);
            set => SetValue(SmsHostPasswordProperty, value);
        }

        public static readonly DependencyProperty RememberPwdProperty = DependencyProperty.Register("RememberPwd", typeof(bool), typeof(LorlaBex.BulkSMS), new PropertyMetadata(false));
        public bool RememberPwd
        {
            get => (bool)GetValue(RememberPwdProperty);
            set => SetValue(RememberPwdProperty, value);
        }

        /// <summary>
        /// Registered as MobileNos, which is the name bindings see; the field name is used only by
        /// the accessors below. Holds the free-form number list that ProcessMobileNo parses,
        /// whether it was typed or filled by LoadNumbersFromFile.
        /// </summary>
        public static readonly DependencyProperty MoibleNosProperty = DependencyProperty.Register("MobileNos", typeof(string), typeof(LorlaBex.BulkSMS), new PropertyMetadata(""));
        public string MobileNos
        {
            get => (string)GetValue(MoibleNosProperty);
            set => SetValue(MoibleNosProperty, value);
        }

        private static readonly DependencyProperty SelTemplateTextProperty = DependencyProperty.Register("SelTemplate", typeof(string), typeof(LorlaBex.BulkSMS), new PropertyMetadata(""));
        private string SelTemplate
        {
            get => (string)GetValue(SelTemplateTextProperty);
            set => SetValue(SelTemplateTextProperty, value);
        }

        /// <summary>
        /// Optional. SubmitSMSToGateway adds a SenderID parameter only when this is non-empty.
        /// </summary>
        public static readonly DependencyProperty SmsSenderIDProperty = DependencyProperty.Register("SmsSenderID", typeof(string), typeof(LorlaBex.BulkSMS), new PropertyMetadata(""));
        public string SmsSenderID
        {
            get => (string)GetValue(SmsSenderIDProperty);
            set => SetValue(SmsSenderIDProperty, value);
        }

        /// <summary>
        /// Message body bound to the text box. The template handlers read and write it, while
        /// DoBulkSMS reads the text box directly.
        /// </summary>
        public static readonly DependencyProperty SmsTextProperty = DependencyProperty.Register("SmsText", typeof(string), typeof(LorlaBex.BulkSMS), new PropertyMetadata(""));
        public string SmsText
        {
            get => (string)GetValue(SmsTextProperty);
            set => SetValue(SmsTextProperty, value);
        }

        /// <summary>
        /// Template ID bound to its text box. Templates store it alongside the message text.
        /// </summary>
        public static readonly DependencyProperty TemplateIDProperty = DependencyProperty.Register("TemplateID", typeof(string), typeof(LorlaBex.BulkSMS), new PropertyMetadata(""));
        public string TemplateID
        {
            get => (string)GetValue(TemplateIDProperty);
            set => SetValue(TemplateIDProperty, value);
        }

        /// <summary>
        /// When true, CountSMSCharaters adds the signature box length to the count and DoBulkSMS
        /// appends AppendSmsText to the message before sending.
        /// </summary>
        public static readonly DependencyProperty AppendTextToSmsProperty = DependencyProperty.Register("AppendTextToSms", typeof(bool), typeof(LorlaBex.BulkSMS), new PropertyMetadata(false));
        public bool AppendTextToSms
        {
            get => (bool)GetValue(AppendTextToSmsProperty);
            set => SetValue(AppendTextToSmsProperty, value);
        }

        public static readonly DependencyProperty AppendSmsTextProperty = DependencyProperty.Register("AppendSmsText", typeof(string), typeof(LorlaBex.BulkSMS), new PropertyMetadata(""));
        public string AppendSmsText
        {
            get => (string)GetValue(AppendSmsTextProperty);
            set => SetValue(AppendSmsTextProperty, value);
        }

        /// <summary>
        /// Set by CountSMSCharaters. True selects the shorter Unicode part limits.
        /// </summary>
        public static readonly DependencyProperty SmsIsUnicodeProperty = DependencyProperty.Register("SmsIsUnicode", typeof(bool), typeof(LorlaBex.BulkSMS), new PropertyMetadata(false));
        public bool SmsIsUnicode
        {
            get => (bool)GetValue(SmsIsUnicodeProperty);
            set => SetValue(SmsIsUnicodeProperty, value);
        }

        /// <summary>
        /// The default must be boxed as a byte, because WPF rejects a default value whose type
        /// differs from the registered type, and a plain 0 literal would box as int.
        /// </summary>
        public static readonly DependencyProperty SmsNoOfSegmentsProperty = DependencyProperty.Register("SmsNoOfSegments", typeof(byte), typeof(LorlaBex.BulkSMS), new PropertyMetadata(Convert.ToByte(0)));
        public byte SmsNoOfSegments
        {
            get => (byte)GetValue(SmsNoOfSegmentsProperty);
            set => SetValue(SmsNoOfSegmentsProperty, value);
        }

        public static readonly DependencyProperty SmsTextLenProperty = DependencyProperty.Register("SmsTextLen", typeof(int), typeof(LorlaBex.BulkSMS), new PropertyMetadata(0));
        public int SmsTextLen
        {
            get => (int)GetValue(SmsTextLenProperty);
            set => SetValue(SmsTextLenProperty, value);
        }

        /// <summary>
        /// Starts at "0 SMS" so the counter reads sensibly before any text is typed.
        /// </summary>
        public static readonly DependencyProperty SmsCountDescProperty = DependencyProperty.Register("SmsCountDesc", typeof(string), typeof(LorlaBex.BulkSMS), new PropertyMetadata("0 SMS"));
        public string SmsCountDesc
        {
            get => (string)GetValue(SmsCountDescProperty);
            set => SetValue(SmsCountDescProperty, value);
        }

        /// <summary>
        /// Capacity of one whole message and of each part of a multi-part message, for Unicode and
        /// for standard text. CalcNoOfSMSSegment receives one of these pairs.
        /// </summary>
        readonly int UniCharSingleSMSLen = 70;
        readonly int UniCharSMSSegmentLen = 67;
        readonly int StdCharSingleSMSLen = 160;
        readonly int StdCharSMSSegmentLen = 152;
        /// <summary>
        /// Valid numbers split into batches, one gateway request per inner list. Every
        /// ProcessMobileNo call rebuilds it from scratch.
        /// </summary>
        List<List<string>> lstValidMobNums = new List<List<string>>();
        /// <summary>
        /// True only while a queued file read runs, so LoadNumbersFromFile returns early during
        /// one.
        /// </summary>
        private bool blnWorking = false;

        /// <summary>
        /// Guards submitSMS against a second send. submitSMS and btnCheckBalance_click set it, and
        /// DoBulkSMS clears it once all batches are done.
        /// </summary>
        private static readonly DependencyProperty InProgressProperty = DependencyProperty.Register("InProgress", typeof(bool), typeof(LorlaBex.BulkSMS), new PropertyMetadata(false));
        private bool InProgress
        {
            get => (bool)GetValue(InProgressProperty);
            set => SetValue(InProgressProperty, value);
        }

        /// <summary>
        /// Status line for errors and for the last gateway response.
        /// </summary>
        private static readonly DependencyProperty ProgressMsgTextProperty = DependencyProperty.Register("ProgressMsgText", typeof(string), typeof(LorlaBex.BulkSMS), new PropertyMetadata(""));
        private string ProgressMsgText
        {
            get => (string)GetValue(ProgressMsgTextProperty);
            set => SetValue(ProgressMsgTextProperty, value);
        }
        /// <summary>
        /// Holds the outcome of the most recent batch only. submitSMS returns it, so failures in
        /// earlier batches do not change its result.
        /// </summary>
        bool blnIsLastBatchSuccess = false;
        /// <summary>
        /// One entry per sent batch, at the same index as that batch in lstValidMobNums. DoBulkSMS
        /// relies on this to sort numbers into success and failure lists.
        /// </summary>
        List<bool> lstIsBatchSuccess = new List<bool>();

        /// <summary>
        /// DateTime.Now is evaluated once, when the type is initialised. Every instance therefore
        /// starts with that same moment, not the time it was created.
        /// </summary>
        public static readonly DependencyProperty SMSScheduleProperty = DependencyProperty.Register("SMSSchedule", typeof(DateTime), typeof(LorlaBex.BulkSMS), new PropertyMetadata(DateTime.Now));
       
        public DateTime SMSSchedule
        {
            get => (DateTime)GetValue(SMSScheduleProperty);
            set => SetValue(SMSScheduleProperty, value);
        }


        /// <summary>
        /// Starts expanded. submitSMS expands it again when the host or login is missing.
        /// </summary>
        public static readonly DependencyProperty LoginPanelExpandedProperty = DependencyProperty.Register("LoginPanelExpanded", typeof(bool), typeof(LorlaBex.BulkSMS),new PropertyMetadata(true));
        public bool LoginPanelExpanded
        {
            get => (bool)GetValue(LoginPanelExpandedProperty);
            set => SetValue(LoginPanelExpandedProperty, value);
        }

        /// <summary>
        /// Null until assigned from outside. While it is null, btnSaveTemplate_Click returns early
        /// and btnNewTemplate_Click adds nothing.
        /// </summary>
        public static readonly DependencyProperty SMSTemplatesProperty = DependencyProperty.Register("SMSTemplates", typeof(ObservableCollection<SMSSettings.SMSTemplateItem>), typeof(LorlaBex.BulkSMS), new PropertyMetadata(null));
                public ObservableCollection<SMSSettings.SMSTemplateItem> SMSTemplates
        {
            get => (ObservableCollection<SMSSettings.SMSTemplateItem>)GetValue(SMSTemplatesProperty);
            set => SetValue(SMSTemplatesProperty, value);
        }
#endregion

        AutoResetEvent waiter = new AutoResetEvent(false);

        private void btnClearNumbers_Click(object sender, RoutedEventArgs e)
        {
            MobileNos = "";
        }

        private void btnTotalNumbers_click(object sender, RoutedEventArgs e)
        {
            ProcessMobileNo();
        }

        /// <summary>
        /// Parses MobileNos into 12-digit numbers, rebuilds lstValidMobNums as batches and shows
        /// the valid and invalid counts. Both the count button and submitSMS call it, so a send
        /// always uses the current text.
        /// </summary>
        private void ProcessMobileNo()
        {
            
            StringBuilder sbInvalids = new StringBuilder();
            lstValidMobNums = new List<List<string>>();

            string strMobNums = MobileNos?.ToString()?.Trim() ?? "";

            // Empty input leaves lstValidMobNums empty and clears only the count. The invalid
            // caption and list keep their previous text.
            if(strMobNums.Length == 0)
            {
                txtPhNosCount.Text = "";
                return;
            }

            // IsMatch is not anchored, so an entry passes if any 12 characters within it fit the
            // pattern: 91, one digit from 7 to 9, then nine digits.
            Regex rxValidMobileNos = new Regex("91[7-9]{1}[0-9]{9}");
            Regex rxRemoveSpaces = new Regex(@"\s+");
            // Runs of whitespace, newlines included, collapse to one space, and spaces then become
            // commas. Numbers may therefore be separated by commas, spaces or line breaks in any
            // mix; doubled separators give empty entries, which the length check skips.
            strMobNums = rxRemoveSpaces.Replace(strMobNums, " ");
            strMobNums = strMobNums.Replace('\n', ',').Replace(" ", ",");

            string[] mobNums = strMobNums.Split(',');
            string strValidMobile;
            int intBatch = 0;
            int intValid = 0;
            int intInvalid = 0;

            List<string> lstMobNums = new List<string>();

            for (int i = 0; i < mobNums.Length; i++)
            {
                strValidMobile = mobNums[i].Trim();
                if (strValidMobile.Length > 0)
                {
                    // An entry of a leading 0 plus ten digits loses the 0, and any 10-digit result
                    // gets 91 in front, so both local forms end up as 12 digits.
                    if (strValidMobile.Substring(0, 1).Equals("0"))
                        strValidMobile = strValidMobile.Substring(1);

                    if(strValidMobile.Length == 10)
                    {
                        strValidMobile = "91" + strValidMobile;
                    }
                    //Validate MobileNo
                    if (rxValidMobileNos.IsMatch(strValidMobile))
                    {
                        // A batch closes only once it already holds 101 numbers. For example, 250
                        // valid numbers give batches of 101, 101 and 48.
                        if (intBatch > 100)
                        {
                            lstValidMobNums.Add(lstMobNums);
                            lstMobNums = new List<string>();
                            intBatch = 0;
                        }

                        lstMobNums.Add(strValidMobile);
                        intBatch++;
                        intValid++;
                    }
                    //Add to Invalid
                    else
                    {
                        // Invalid entries are listed in their changed form, after any leading 0 is
                        // dropped or 91 is added.
                        intInvalid++;
                        sbInvalids.Append(strValidMobile);
                        sbInvalids.Append(Environment.NewLine);
                    }
                }
            }

            // Adds the last, partly filled batch. Without this, the numbers after the final split
            // would never be sent.
            if (lstMobNums.Count > 0)
                lstValidMobNums.Add(lstMobNums);
            txtPhNosCount.Text = intValid.ToString();

            txtInvalidCaption.Text = "Invalid: " + intInvalid.ToString("N0") + " Mobile Nos.";
            txtInvalidMobileNos.Text = sbInvalids.ToString();
        }

        private void btnClearText_Click(object sender, RoutedEventArgs e)
        {
            SmsText = "";
        }

        /// <summary>
        /// Up to SingleSMSLen characters fit in one message; beyond that each part holds only
        /// SMSSegmentLen, so the count is a ceiling division. For 200 standard characters: 200 &gt;
        /// 160, and 200 / 152 = 1 with remainder 48, giving 2 parts and 2 × 152 − 200 = 104
        /// characters left. The free space in the last part comes back through intCharLeft.
        /// </summary>
        private byte CalcNoOfSMSSegment(int intMsgLen, int SingleSMSLen, int SMSSegmentLen, ref int intCharLeft)
        {
            int intNoOfSegs = 0;
            if (intMsgLen <= SingleSMSLen)
            {
                intNoOfSegs = 1;
                intCharLeft = SingleSMSLen * intNoOfSegs - intMsgLen;
            }
            else
            {
                intNoOfSegs = (intMsgLen / SMSSegmentLen) + (intMsgLen % SMSSegmentLen > 0 ? 1 : 0);
                intCharLeft = SMSSegmentLen * intNoOfSegs - intMsgLen;
            }

            // The cast to byte keeps only the low 8 bits, so counts above 255 wrap around.
            return (byte)intNoOfSegs;
        }

        private void txtMsgText_Changed(object sender, TextChangedEventArgs e)
        {
            CountSMSCharaters();
        }

        /// <summary>
        /// Recomputes the Unicode flag, length, part count and description from the text box on
        /// every edit. One non-ASCII character in the message, or in the signature when appending
        /// is on, switches the whole count to Unicode limits. For example, 100 Unicode characters
        /// give 100 / 67 = 1 remainder 33, so 2 parts with 134 − 100 = 34 characters left.
        /// </summary>
        private void CountSMSCharaters()
        {
            int intCharLeft = 0;
            SmsIsUnicode = IsUnicode(txtMsgText.Text);
            SmsTextLen = txtMsgText.Text.Length;

            if (AppendTextToSms == true)
            {
                SmsIsUnicode = SmsIsUnicode || IsUnicode(txtSignature.Text);
                SmsTextLen += txtSignature.Text.Length;
            }

            if (SmsIsUnicode)
            {
                SmsNoOfSegments = CalcNoOfSMSSegment(SmsTextLen, UniCharSingleSMSLen, UniCharSMSSegmentLen, ref intCharLeft);
                SmsCountDesc = SmsNoOfSegments + " SMS (" + intCharLeft + " characters left) :: Total Unicode Characters: " + SmsTextLen;
            }
            else
            {
                SmsNoOfSegments = CalcNoOfSMSSegment(SmsTextLen, StdCharSingleSMSLen, StdCharSMSSegmentLen, ref intCharLeft);
                SmsCountDesc = SmsNoOfSegments + " SMS (" + intCharLeft + " characters left) :: Total Characters: " + SmsTextLen;
            }
        }

        /// <summary>
        /// ASCII encoding counts one byte per character, substituting any non-ASCII one, while
        /// UTF-8 needs two or more bytes for such characters. The two counts therefore differ
        /// exactly when the string holds a character outside ASCII. An empty string gives 0 and 0,
        /// so false.
        /// </summary>
        public static bool IsUnicode(string input)
        {
            var asciiBytesCount = Encoding.ASCII.GetByteCount(input);
            var utf8BytesCount = Encoding.UTF8.GetByteCount(input);
            return asciiBytesCount != utf8BytesCount;
        }

        /// <summary>
        /// Declared async void because event handlers cannot return a Task. submitSMS handles its
        /// own checks and messages.
        /// </summary>
        private async void btnSubmit_Click(object sender, RoutedEventArgs e)
        {
            await submitSMS();
        }

        /// <summary>
        /// Checks the inputs, locks the form and sends through DoBulkSMS. Returns true only when
        /// the last batch succeeded. The early returns come before the button is disabled or
        /// InProgress is set, so those paths leave nothing to restore.
        /// </summary>
        public async Task<bool> submitSMS()
        {
            ProcessMobileNo();
            if (lstValidMobNums.Count == 0)
            {
                MessageBox.Show("Enter valid mobile numbers", "Send SMS");
                return false;
            }

            if (string.IsNullOrEmpty(SmsHostName) || string.IsNullOrEmpty(SmsHostUserID) || string.IsNullOrEmpty(SmsHostPassword))
            {
                ProgressMsgText = "Error: SMSHost or Login Credientials are missing...";
                LoginPanelExpanded = true;
                return false;
            }

            // InProgress is cleared only at the end of DoBulkSMS, so a second call while batches
            // are still being sent is refused here.
            if (InProgress)
            {
                MessageBox.Show("Application is busy", "Send SMS");
                return false;
            }
            btnSubmit.IsEnabled = false;
            this.Cursor = Cursors.Wait;
            InProgress = true;

            txtSMSProgress.Text = "Verifying Mobile Numbers List...";
            // The short awaits hand control back to the dispatcher so the progress text is drawn
            // before the requests start.
            await Task.Delay(200);

            txtSMSProgress.Text = "Communicating with SMS Gateway...";
            await Task.Delay(200);

            await DoBulkSMS();

            // DoBulkSMS has already re-enabled the button, so only the cursor is restored here.
            this.Cursor = Cursors.Arrow;

            if(blnIsLastBatchSuccess)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Sends each batch in order and records its outcome. It then lists which numbers succeeded
        /// and which failed, and shows the result panel.
        /// </summary>
        private async Task DoBulkSMS()
        {
            string strGatewayResponse = "";
            // The message and template ID come from the text boxes, not from SmsText and
            // TemplateID.
            string strSMSText = txtMsgText.Text;
            string strTemplateID = txtTemplateID.Text;

            if (AppendTextToSms == true)
                strSMSText += AppendSmsText;

            lstIsBatchSuccess.Clear();
            for (int i = 0; i < lstValidMobNums.Count; i++)
            {
                // Reset before each batch so that, after the loop, the flag holds the outcome of
                // the last batch sent.
                blnIsLastBatchSuccess = true;
                // Numbers are joined with commas into a single PhNo value. A full batch of 101
                // gives 101 × 12 digits plus 100 commas, which is 1,312 characters.
                string strBulkNos = string.Join(",", lstValidMobNums.ElementAt(i));

                if (chkSchedule.IsChecked.Value)
                {
                    // The schedule is formatted day/month/year with a 12-hour clock and an AM/PM
                    // designator, which follows the current culture.
                    strGatewayResponse = await SubmitSMSToGateway(strBulkNos, strSMSText, strTemplateID, SMSSchedule.ToString("dd/MM/yyyy hh:mm tt"));
                }
                else
                {
                    strGatewayResponse = await SubmitSMSToGateway(strBulkNos, strSMSText, strTemplateID);
                }

                // Success depends only on these phrases appearing in the response text. Any other
                // reply, including an exception message returned by SubmitSMSToGateway, counts as
                // a failure.
                if (strGatewayResponse.Contains("Message Submitted"))
                {
                    lstIsBatchSuccess.Add(true);
                }
                else if (strGatewayResponse.Contains("Scheduled Successfully"))
                {
                    blnIsLastBatchSuccess = true;
                    lstIsBatchSuccess.Add(true);
                }
                else
                {
                    blnIsLastBatchSuccess = false;
                    lstIsBatchSuccess.Add(false);
                }

                // The progress text moves on only for successful batches, so after a failure it
                // still shows the last successful one.
                if (blnIsLastBatchSuccess)
                    txtSMSProgress.Text = "Processed batch " + (i + 1).ToString() + " of " + lstValidMobNums.Count;

                // Waits two seconds after each batch, including the last, which spaces out the
                // gateway requests.
                await Task.Delay(2000);
            }
            // The status line shows the response of the final batch only. Earlier responses are
            // not kept.
            if (blnIsLastBatchSuccess)
            {
                txtSMSProgress.Text = "";
                ProgressMsgText = strGatewayResponse;
            }
            else
            {
                ProgressMsgText = "Error: " + strGatewayResponse;
            }
            InProgress = false;

            int intSuccessNos = 0;
            int intFailedNos = 0;
            StringBuilder sbSuccess = new StringBuilder();
            StringBuilder sbFailed = new StringBuilder();

            // lstIsBatchSuccess and lstValidMobNums share indexes, so entry i's outcome applies to
            // every number in batch i.
            for (int i = 0; i < lstIsBatchSuccess.Count; i++)
            {
                if (lstIsBatchSuccess[i])
                {
                    foreach (string strNo in lstValidMobNums.ElementAt(i))
                    {
                        sbSuccess.Append(strNo);
                        sbSuccess.Append(Environment.NewLine);
                        intSuccessNos++;
                    }
                }
                else
                {
                    foreach (string strNo in lstValidMobNums.ElementAt(i))
                    {
                        sbFailed.Append(strNo);
                        sbFailed.Append(Environment.NewLine);
                        intFailedNos++;
                    }
                }
            }
            txtFailedCaption.Text = "Failed for " + intFailedNos.ToString("N0") + " Mobile Nos.";
            txtFailedMobileNos.Text = sbFailed.ToString();

            txtSuccessCaption.Text = "Success for " + intSuccessNos.ToString("N0") + " Mobile Nos.";
            txtSuccessMobileNos.Text = sbSuccess.ToString();

            // Replays the main panel's slide-up and fades in the result panel. Button_ProceedClick
            // reverses both.
            Storyboard obj2 = this.Resources["SlideUpAnimation"] as Storyboard;
            obj2.Begin(SubmitSMSMain);

            Storyboard obj4 = this.Resources["AppearAnimation"] as Storyboard;
            obj4.Begin(SubmitSMSDone);


            // The button is enabled again only here, after all batches and both lists are done.
            btnSubmit.IsEnabled = true;
        }

        /// <summary>
        /// Builds a GET URL that carries the login, numbers, text and schedule as query parameters,
        /// and returns the raw response body. Any exception is caught and its message returned
        /// instead, so callers always get a string and must read its content to tell success from
        /// failure.
        /// </summary>
        public async Task<string> SubmitSMSToGateway(string strMobileNos, string strTextMsg, string TemplateID, string strScheduleDateTime = "")
        {
            string uriStr = null;

            // Host names containing either listed fragment are reached over https, and all others
            // over http; the query is otherwise the same. An empty schedule still sends an empty
            // ScheduleAt parameter.
            if (this.SmsHostName.ToLower().Contains("gateway-one.example") || this.SmsHostName.ToLower().Contains("gateway-two.example"))
                uriStr = "https://" + SmsHostName + "/SMSaspx?" + "Id=" + WebUtility.UrlEncode(SmsHostUserID) + "&Pwd=" + WebUtility.UrlEncode(SmsHostPassword) + "&PhNo=" + WebUtility.UrlEncode(strMobileNos) + "&Text=" + WebUtility.UrlEncode(strTextMsg) + "&ScheduleAt=" + WebUtility.UrlEncode(strScheduleDateTime);
            else
                uriStr = "http://" + SmsHostName + "/SMSaspx?" + "Id=" + WebUtility.UrlEncode(SmsHostUserID) + "&Pwd=" + WebUtility.UrlEncode(SmsHostPassword) + "&PhNo=" + WebUtility.UrlEncode(strMobileNos) + "&Text=" + WebUtility.UrlEncode(strTextMsg) + "&ScheduleAt=" + WebUtility.UrlEncode(strScheduleDateTime);

            // SenderID and TemplateID are added only when they are non-empty.
            if (!string.IsNullOrEmpty(this.SmsSenderID))
                uriStr += "&SenderID=" + SmsSenderID;

            if (!string.IsNullOrEmpty(TemplateID))
                uriStr += "&TemplateID=" + TemplateID;
            try
            {
                //create the web request
                WebRequest apiRequest = WebRequest.Create(new Uri(uriStr));

                //get response stream
                WebResponse apiResponse = await apiRequest.GetResponseAsync();

                //read response
                StreamReader objReader = new StreamReader(apiResponse.GetResponseStream());

                // Reads the whole body as one string, which DoBulkSMS searches for its success
                // phrases.
                return objReader.ReadToEnd();
            }
            catch (Exception e)
            {
                return e.Message;
            }
        }



        /// <summary>
        /// A file name must be chosen before loading. LoadNumbersFromFile then picks the reader by
        /// file extension.
        /// </summary>
        private void btnLoadNumbers_Click(object sender, RoutedEventArgs e)
        {
            if (UserFile.FileName == null)
            {
                MessageBox.Show("Select File First!");
                return;
            }

            LoadNumbersFromFile();
        }

        /// <summary>
        /// Queues a file read and replaces MobileNos with the comma-joined numbers from the file.
        /// Only .csv and .txt, both read as comma-separated text, and .xls and .xlsx are handled.
        /// </summary>
        private void LoadNumbersFromFile()
        {
            if (blnWorking)
                return;
            this.Cursor = Cursors.Wait;

            string strExtension = Path.GetExtension(UserFile.FileName);
            if (strExtension.Equals(".csv") || strExtension.Equals(".txt"))
            {
                // BeginInvoke runs the delegate later on the UI thread, after this handler
                // returns. The file is therefore read on the UI thread, and the Wait cursor set
                // above stays until the delegate resets it.
                Dispatcher.BeginInvoke(new ThreadStart(() =>
                {
                    blnWorking = true;
                    MobileNos = ReadFromCSV(UserFile.FileName);
                    blnWorking = false;
                    this.Cursor = null;
                }));
            }
            //if excel
            else if (strExtension.Equals(".xls") || strExtension.Equals(".xlsx"))
            {
                Dispatcher.BeginInvoke(new ThreadStart(() =>
                {
                    blnWorking = true;
                    MobileNos = ReadFromExcel(UserFile.FileName);
                    blnWorking = false;
                    this.Cursor = null;
                }));
            }
        }

        /// <summary>
        /// Collects one column of a comma-separated file into a comma-joined string. The column box
        /// is read as a 1-based number: 3 selects index 2, while 0, a negative number or
        /// non-numeric text selects the first column.
        /// </summary>
        private string ReadFromCSV(string file)
        {
            StringBuilder sbMobileNos = new StringBuilder();

            int intColNo;
            int.TryParse(txtColumnNumber.Text.Trim(), out intColNo);
            intColNo = intColNo > 0 ? intColNo - 1 : 0;

            try
            {
                using (TextFieldParser parser = new TextFieldParser(file))
                {
                    // Lines starting with # are skipped as comments, and quoted fields may contain
                    // commas.
                    parser.CommentTokens = new string[] { "#" };
                    parser.SetDelimiters(new string[] { "," });
                    parser.HasFieldsEnclosedInQuotes = true;

                    // Skip over header line.
                    parser.ReadLine();

                    // Rows too short to have the chosen column are skipped, and so are empty
                    // cells.
                    while (!parser.EndOfData)
                    {
                        string[] fields = parser.ReadFields();
                        if (fields.Count() > intColNo)
                        {
                            if (fields[intColNo].Length > 0)
                            {
                                if (sbMobileNos.Length > 0)
                                    sbMobileNos.Append(",").Append(fields[intColNo]);
                                else
                                    sbMobileNos.Append(fields[intColNo]);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Errors are shown in a message box, and whatever was collected before the failure
                // is still returned.
                MessageBox.Show(e.ToString());
            }

            return sbMobileNos.ToString();
        }

        /// <summary>
        /// Reads one column of one worksheet through OLE DB and joins its non-empty cells with
        /// commas. .xls files use the Jet provider and .xlsx files use ACE. HDR=Yes makes the first
        /// row the column headers, so that row is not returned as data, and IMEX=1 reads mixed-type
        /// columns as text.
        /// </summary>
        private string ReadFromExcel(string file)
        {
            OleDbConnection objConn = null;
            DataSet ds = null;
            DataTable dtbl = null;
            string strConn = null;
            StringBuilder sbMobileNos = new StringBuilder();
            List<string> lstCurrySheets = new List<string>();

            // An empty path returns an empty string before any connection is made.
            if (string.IsNullOrEmpty(file))
                return "";

            try
            {
                if (Path.GetExtension(file).Equals(".xls"))
                {
                    strConn = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + file + ";Extended Properties='Excel 8.0;HDR=Yes;IMEX=1'";
                }
                else if (Path.GetExtension(file).Equals(".xlsx"))
                {
                    strConn = "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + file + ";Extended Properties='Excel 12.0;HDR=Yes;IMEX=1'";
                }

                objConn = new OleDbConnection(strConn);

                // Open connection
                objConn.Open();

                // Get the data table containg the schema
                dtbl = objConn.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, null);

                if (dtbl == null)
                {
                    return sbMobileNos.ToString();
                }

                foreach (DataRow dr in dtbl.Rows)
                {
                    // Worksheet tables are the ones whose names end in $, and other tables are
                    // skipped.
                    if (dr["TABLE_NAME"].ToString().EndsWith("$"))
                    {
                        lstCurrySheets.Add(dr["TABLE_NAME"].ToString());
                    }
                }

                // Sheet1$ is used when present, otherwise the first worksheet listed. First throws
                // when there is no worksheet, and the catch below reports that.
                string strCurrSheet = lstCurrySheets.Contains("Sheet1$") ? "Sheet1$" : lstCurrySheets.First();

                OleDbDataAdapter adapter = new OleDbDataAdapter("select * from [" + strCurrSheet + "]", objConn);
                adapter.TableMappings.Add(strCurrSheet, "TestTable");

                ds = new DataSet();
                adapter.Fill(ds);
                // The schema table is disposed here, and dtbl is reused for the data table, which
                // the finally block disposes.
                dtbl.Dispose();
                dtbl = ds.Tables[0];

                //Close connection
                objConn.Close();


                // Unlike ReadFromCSV, this reads the column box as an Excel column name such as C
                // or AB and turns it into a 0-based index.
                int intColNo = ExcelColumnNameToNumber(txtColumnNumber.Text.Trim());
                intColNo = intColNo > 0 ? intColNo - 1 : 0;

                foreach (DataRow row in dtbl.Rows)
                {
                    // An index past a row's last column is clamped to that last column. Because
                    // intColNo itself is overwritten, the clamp carries over to every later row.
                    intColNo = intColNo >= row.ItemArray.Count() ? row.ItemArray.Count()-1 : intColNo;
                    string strCellValue = row[intColNo].ToString();
                    
                    if (strCellValue.Length > 0)
                    {
                        if (sbMobileNos.Length > 0)
                            sbMobileNos.Append(",").Append(strCellValue);
                        else
                            sbMobileNos.Append(strCellValue);
                    }
                }
            }
            catch (System.Exception e)
            {
                MessageBox.Show(e.ToString());
            }
            finally
            {
                // Clean up
                if (objConn != null)
                {
                    // Runs on every path, including after an exception. Closing an OleDbConnection
                    // that is already closed is allowed.
                    objConn.Close();
                    objConn.Dispose();
                }
                if (dtbl != null)
                {
                    dtbl.Dispose();
                }
            }

            return sbMobileNos.ToString();
        }

        /// <summary>
        /// Reads the name in base 26 with A = 1: each letter multiplies the running sum by 26 and
        /// adds its position, so C gives 3 and AB gives 1 × 26 + 2 = 28. Null or empty input gives
        /// 0. A digit falls below A, so digit-only input gives a negative number, which the caller
        /// maps to the first column.
        /// </summary>
        public static int ExcelColumnNameToNumber(string columnName)
        {
            if (string.IsNullOrEmpty(columnName))
            {
                return 0;
            }

            // Upper-casing makes ab and AB give the same result.
            columnName = columnName.ToUpperInvariant();

            int sum = 0;

            for (int i = 0; i < columnName.Length; i++)
            {
                sum *= 26;
                sum += (columnName[i] - 'A' + 1);
            }

            return sum;
        }

        /// <summary>
        /// PasswordBox.Password cannot be bound, so the starting value is carried in Tag and copied
        /// in once the control has loaded. That assignment raises PasswordChanged, which stores the
        /// value in SmsHostPassword.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            txtPassword.Password = txtPassword.Tag?.ToString() ?? "";
        }

        private void txtPassword_PasswordChanged(object sender, RoutedEventArgs e)
        {
            PasswordBox objTxt = sender as PasswordBox;
            SmsHostPassword = objTxt.Password;
        }

        /// <summary>
        /// InProgress is set around the balance check, so submitSMS refuses to send while it runs.
        /// </summary>
        private async void btnCheckBalance_click(object sender, RoutedEventArgs e)
        {
            InProgress = true;
            await CheckBalance();
            InProgress = false;
        }

        /// <summary>
        /// Requests the account balance with only the ID and password, always over https, and shows
        /// the reply in txtBalance. A reply that parses as an integer is shown with a prefix, and
        /// any other reply is shown as it is. Network errors go to ProgressMsgText, and the method
        /// then returns an empty string.
        /// </summary>
        public async Task<string> CheckBalance()
        {
            string strHTMLResponse = "";
            // Reports the first missing login field in the status line and moves focus to its box.
            ValidateLoginDetails();
            string uriStr = "https://" + SmsHostName.Trim() + "/smsaspx?" + "ID=" + WebUtility.UrlEncode(SmsHostUserID.Trim()) + "&Pwd=" + WebUtility.UrlEncode(SmsHostPassword.Trim());
            try
            {
                //create the web request
                WebRequest apiRequest = WebRequest.Create(new Uri(uriStr));

                //get response stream
                WebResponse apiResponse = await apiRequest.GetResponseAsync();

                //stream to read response
                StreamReader objReader = new StreamReader(apiResponse.GetResponseStream());

                //read response
                strHTMLResponse = objReader.ReadToEnd();

                int olongid;
                if (!int.TryParse(strHTMLResponse, out olongid))
                {
                    txtBalance.Text = strHTMLResponse;
                }
                else
                {
                    txtBalance.Text = "Your SMS Balance is : " + strHTMLResponse;
                }
            }
            catch (Exception ex)
            {
                ProgressMsgText = ex.Message;
            }
            return strHTMLResponse;

        }

        /// <summary>
        /// Checks host, user ID and password in that order and stops at the first one that is empty
        /// or only whitespace. Each call therefore shows one message and makes one focus change.
        /// </summary>
        private bool ValidateLoginDetails()
        {
            if (string.IsNullOrEmpty(SmsHostName.Trim()))
            {
                ProgressMsgText = "Missing HostName, Please provide sms website name on which you have account";
                txtHostName.Focus();
                return false;
            }
            if (string.IsNullOrEmpty(SmsHostUserID.Trim()))
            {
                ProgressMsgText = "Missing User ID, Please provide sms website User ID";
                txtUserID.Focus();
                return false;
            }
            if (string.IsNullOrEmpty(SmsHostPassword.Trim()))
            {
                ProgressMsgText = "Missing Password, Please provide sms website Password";
                txtPassword.Focus();
                return false;
            }
            return true;

        }

        /// <summary>
        /// Opens an https address made from the trimmed host name with Process.Start.
        /// </summary>
        private void btnOpenPortal_Click(object sender, RoutedEventArgs e)
        {
            Process.Start(new ProcessStartInfo("https://" + SmsHostName.Trim()));
        }

        /// <summary>
        /// Reverses the result view: slides the main panel back and fades out the result panel that
        /// DoBulkSMS showed.
        /// </summary>
        private void Button_ProceedClick(object sender, RoutedEventArgs e)
        {
            Storyboard obj4 = this.Resources["SlideDownAnimation"] as Storyboard;
            obj4.Begin(SubmitSMSMain);

            Storyboard obj2 = this.Resources["DisappearAnimation"] as Storyboard;
            obj2.Begin(SubmitSMSDone);
        }

        /// <summary>
        /// Saves the current text and template ID under the name typed in the combo box. An
        /// existing template with that name is overwritten; otherwise a new one is added.
        /// </summary>
        private void btnSaveTemplate_Click(object sender, RoutedEventArgs e)
        {
            if (SMSTemplates == null)
                return;

            var result = SMSTemplates.FirstOrDefault(p => p.Name == cboTemplate.Text);

            if (result != null)
            {
                result.SMSText = SmsText;
                result.TemplateID = TemplateID;
            }
            else
            {
                SMSTemplates.Add(new SMSSettings.SMSTemplateItem() { Name = cboTemplate.Text, SMSText = SmsText, TemplateID = TemplateID });
            }
        }

        private void btnDeleteTemplate_Click(object sender, RoutedEventArgs e)
        {
            if (cboTemplate.SelectedItem == null)
                return;

            // The template is removed only after the user answers Yes.
            if (MessageBox.Show("Delete Selected Template?", "Bulk SMS", MessageBoxButton.YesNo, MessageBoxImage.Warning) == MessageBoxResult.Yes)
                SMSTemplates.Remove((SMSSettings.SMSTemplateItem)cboTemplate.SelectedItem);
        }

        /// <summary>
        /// Loads the selected template's text and ID. When nothing is selected the name is null, no
        /// template matches, and both properties become null.
        /// </summary>
        private void cboTemplate_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var selTemplate = ((SMSSettings.SMSTemplateItem)cboTemplate.SelectedItem)?.Name;

            SmsText = SMSTemplates.FirstOrDefault(p => p.Name == selTemplate)?.SMSText;
            TemplateID = SMSTemplates.FirstOrDefault(p => p.Name == selTemplate)?.TemplateID;
        }

        /// <summary>
        /// Adds a template even if one with that name already exists. Name lookups elsewhere use
        /// FirstOrDefault, so they find the earliest one.
        /// </summary>
        private void btnNewTemplate_Click(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrEmpty(txtNewTemplateName.Text))
            {
                txtNewTemplateName.Focus();
                return ;
            }

            SMSTemplates?.Add(new SMSSettings.SMSTemplateItem() { Name = txtNewTemplateName.Text, SMSText = SmsText, TemplateID = TemplateID });
        }

        private void txtTemplateID_Changed(object sender, TextChangedEventArgs e)
        {

        }
    }
}
