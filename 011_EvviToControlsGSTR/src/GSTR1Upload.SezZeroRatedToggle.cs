/*
 * Handles a click on the SEZ zero-rated checkbox of the GSTR-1 upload control by running
 * ReconcileGSTR3BDataNew again.
 */
#region NameSpaces

using GenerateUDIN;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Syncfusion.Data;
using Syncfusion.Data.Extensions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using UserControl = System.Windows.Controls.UserControl;

#endregion NameSpaces

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR1Upload.xaml
    /// </summary>
    public partial class GSTR1Upload : ApiUCBase
    {
        #region Event

        /// <summary>
        /// Checking and unchecking both make the same argument-free call, and neither the sender
        /// nor the event data is read.
        /// </summary>
        private void chkShowSezTransactionInZeroRated_Click(object sender, RoutedEventArgs e)
        {
            ReconcileGSTR3BDataNew();
        }

        #endregion Event
    }
}
