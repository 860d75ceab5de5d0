/*
 * Declares numbered reconciliation outcomes privately nested in the GSTR4AAnnualReconciliation
 * control, so only that class can use them.
 */
using EvviTo.Controls.Common;
using EvviTo.API;
using EvviTo.Controls;
using EvviTo.Core;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR4AAnnualReconciliation.xaml
    /// </summary>
    public partial class GSTR4AAnnualReconciliation : ApiUCBase
    {
        private enum ReconcilationFlag
        {
            /// <summary>
            /// Numbering starts at 1, so the enum's default value 0 matches no named member.
            /// </summary>
            ExactMatch = 1,
            PartialMatch = 2,
            ProbableMatch = 3,
            Mismatch = 4,
            NotInPurchaseRegister = 5,
            NotInGstr2B = 6,
            NotInGstr4A = 7
        }
    }
}
