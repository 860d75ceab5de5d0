/*
 * Builds a filing confirmation message for a GSTR-9A return when the WhatsApp button is clicked,
 * once an acknowledgement number exists, and raises SendWhatsApp so a subscriber can deliver it.
 * Any exception is logged instead of surfacing to the user.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using EvviTo.Core;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR9AUpload.xaml
    /// </summary>
    public partial class GSTR9AUpload : ApiUCBase
    {
        private void btnSendWhatsApp_Click(object sender, RoutedEventArgs e)

        {
            try
            {
                // A null or empty ReturnAckNo counts as not filed, so nothing is built or raised.
                if (string.IsNullOrEmpty(ReturnAckNo))
                {
                    MessageBox.Show("Return Not Filed");
                    return;
                }
                // Placeholders fill in order: taxpayer name, GSTIN, financial year, return date,
                // ARN.
                string msgText=string.Format(
                    "Dear {0} ({1}) , Your " +
                    "GSTR-9A for F.Y. {2} has been filed on {3} with ARN {4} ",
                    TaxPayerName,GSTIN,FY,ReturnDate,ReturnAckNo);
                
                // The null-conditional call does nothing when no handler is attached; base64data
                // stays empty, so the args carry only text.
                this.SendWhatsApp?.Invoke(sender,new CiEntitySendWhatsAppMsgEventArgs()
                {
                    base64data="",
                    WhatsAppMsgText=msgText,
                });
            }
            catch (Exception ex) { Logger.Error(ex); }
        }
    }
}
