/*
 * Formats a WhatsApp notice for a filed GSTR-1 return and raises the SendWhatsApp event with it.
 * The click handler needs one chosen month and an acknowledgement number before it builds the
 * text.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using EvviTo.Controls.Common;
using EvviTo.API;
using EvviTo.Core;

#pragma warning disable CC0091

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR1Upload.xaml
    /// </summary>
    public partial class GSTR1Upload : ApiUCBase
    {
        /// <summary>
        /// Send WhatsApp message with the filing details
        /// </summary>
        /// <param name="sender"> Event Sender </param>
        /// <param name="e"> Handler requestion parameters </param>
        private void btnSendWhatsApp_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // "00" is the All entry, but the message must name one period.
                if (Month == "00")
                {
                    MessageBox.Show("Select the Return Month other than All");
                    return;
                }
                if (string.IsNullOrEmpty(ReturnAckNo))
                {
                    MessageBox.Show("Return Not Filed");
                    return;
                }
                string sMonth = SharedLists.MonthListWithAll.FirstOrDefault(x => x.Code == Month).Name;
                // Substring(2) drops the first two characters of FilingPeriod, so "032024" gives
                // "2024".
                string TextMessage = string.Format("Dear {0} ({1}) , Your GSTR-1 for {2}-{3} has been filed on {4} with ARN {5} ", TaxPayerName, GSTIN, sMonth, FilingPeriod.Substring(2), ReturnDate, ReturnAckNo);
                // With no subscribers nothing is sent. The empty base64data sends text only.
                SendWhatsApp?.Invoke(sender, new CiEntitySendWhatsAppMsgEventArgs()
                {
                    base64data = "",
                    WhatsAppMsgText = TextMessage
                });
            }
            catch (Exception ex)
            {
                // Errors are only logged, so the user gets no message.
                Logger.Error(ex);
            }
        }
    }
}
