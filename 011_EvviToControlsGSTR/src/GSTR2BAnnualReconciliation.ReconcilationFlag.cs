/*
 * Declares a private nested enum of six reconciliation outcomes inside GSTR2BAnnualReconciliation,
 * each with an explicit value from one to six.
 */
using System.Windows;
using System.Windows.Markup;
using System.Windows.Threading;
using Newtonsoft.Json;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.XlsIO;
using EvviTo.Controls.Common;
using EvviTo.Core;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR2BAnnualReconciliation : ApiUCBase
    {
        /// <summary>
        /// Numbering starts at one, so the enum's default value of zero matches no named member.
        /// </summary>
        private enum ReconcilationFlag
        {
            ExactMatch = 1,
            PartialMatch = 2,
            ProbableMatch = 3,
            Mismatch = 4,
            NotInPurchaseRegister = 5,
            NotInGstr2B = 6
        }
    }
}
