/*
 * Event handlers of the GSTR3BUpload control: text input on the offset form recomputes the payable
 * balance, and selecting the auto set-off option reuses the API set-off button's handler.
 */
using System;
using System.Data.SqlClient;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using EvviTo.Controls;
using EvviTo.Controls.Common;
using EvviTo.Core;
using Newtonsoft.Json;
using EvviTo.API;
using Syncfusion.Pdf;
using Syncfusion.Pdf.Graphics;
using Syncfusion.Windows.Tools.Controls;
using Syncfusion.Windows.Shared;
using Microsoft.Win32;
using System.Windows.Threading;
using Syncfusion.XlsIO;
using Syncfusion.DocIO;
using Syncfusion.DocIO.DLS;
using System.Security.Cryptography;
using Syncfusion.DocToPDFConverter;
using System.Data.Common;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR3BUpload : ApiUCBase
    {

        private void Form3BOffSetLiability_TextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            // Recomputes the balance each time this text input event reaches the handler.
            GetBalancePayable();
        }

        private void radOptimise_Checked(object sender, RoutedEventArgs e)
        {

        }

        private void AutoSetoffOptionSelected(object sender, RoutedEventArgs e)
        {
            // Calls the button handler with the original sender and null event args, so that
            // handler must not depend on its event arguments.
            try
            {

                //API implementation
                btnAutoSetOffWithAPI_Click(sender, null);
            }
            catch (Exception ex)
            {
                // Exceptions are logged and swallowed, so a failed set-off does not escape the
                // selection event.
                Logger.Error(ex);
            }        
        }
    }
}
