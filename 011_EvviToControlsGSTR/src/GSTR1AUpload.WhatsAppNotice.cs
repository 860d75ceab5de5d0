/*
 * Builds a GSTR-1A filing notice from the return's month, taxpayer, date and ARN, then raises
 * SendWhatsApp so a subscriber can deliver it.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Forms;
using Microsoft.Win32;
using EvviTo.Core;
using GenerateUDIN;
using Syncfusion.XlsIO;
using Button = System.Windows.Controls.Button;
using MessageBox = System.Windows.MessageBox;
using Application = System.Windows.Forms.Application;
using Clipboard = System.Windows.Clipboard;
using KeyEventArgs = System.Windows.Input.KeyEventArgs;
using ComboBox = System.Windows.Controls.ComboBox;
using System.Windows.Automation;



namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR1AUpload.xaml
    /// </summary>
    public partial class GSTR1AUpload : ApiUCBase
    {
        private void btnSendWhatsApp_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // "00" is the All entry, and the notice needs one named month.
                if (Month == "00")
                {
                    MessageBox.Show("Select the Return Month other than All");
                    return;
                }
                // An empty acknowledgement number means there is no filing to announce.
                if (string.IsNullOrEmpty(ReturnAckNo))
                {
                    MessageBox.Show("Return Not Filed");
                    return;
                }
                // If no list entry has this code, FirstOrDefault returns null and reading Name
                // throws, which the catch below logs.
                string month = SharedLists.MonthListWithAll.FirstOrDefault(x => x.Code == Month).Name;
                // Substring(2) drops the first two characters of FilingPeriod; a shorter value
                // throws.
                string msgText = $"Dear {TaxPayerName} ({GSTIN}) , Your GSTR-1A for {month}-{FilingPeriod.Substring(2)} has been filed on {ReturnDate} with ARN {ReturnAckNo} ";
                // An empty base64data sends text only, and with no subscriber nothing happens.
                SendWhatsApp?.Invoke(sender, new CiEntitySendWhatsAppMsgEventArgs { base64data = "", WhatsAppMsgText = msgText });
            }
            catch (Exception ex)
            {
                // Failures are only logged, so the user sees no message.
                Logger.Error(ex);
            }
        }
    }
}
