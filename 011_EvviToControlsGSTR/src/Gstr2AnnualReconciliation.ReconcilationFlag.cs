/*
 * Declares a private enum nested in the partial user control, giving the class four named integer
 * flags.
 */
using System.Windows;
using System.Windows.Controls;
using Syncfusion.Data.Extensions;
using Syncfusion.Licensing;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.UI.Xaml.Grid.Converter;
using Syncfusion.XlsIO;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for Gstr2AnnualReconciliation.xaml
    /// </summary>
    public partial class Gstr2AnnualReconciliation : ApiUCBase
    {
        /// <summary>
        /// Values start at 1, so an unset field or a cast of 0 matches no named member.
        /// </summary>
        private enum ReconcilationFlag
        {
            Matched = 1,
            Mismatch = 2,
            NotInSavedData = 3,
            NotInGSTAutoFill = 4
        }
    }
}
