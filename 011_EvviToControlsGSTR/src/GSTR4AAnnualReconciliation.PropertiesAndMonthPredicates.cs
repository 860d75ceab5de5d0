/*
 * Registers three WPF dependency properties on the reconciliation control and adds two predicates
 * that pick out list items by code. Each predicate matches a ListCodeItem whose Code equals
 * FromMonthAutoFill or ToMonthAutoFill, so callers can find the from-month and to-month entries in
 * a list of codes.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using Syncfusion.Data.Extensions;
using Syncfusion.DocIO.DLS;
using Syncfusion.DocToPDFConverter;
using Syncfusion.Pdf;
using Syncfusion.Pdf.Grid;
using Syncfusion.UI.Xaml.Grid;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

using System.Windows.Threading;
using EvviTo.Core;
using static EvviTo.Core.GSTR4A;
using EvviTo.API;


namespace EvviTo.Controls.GSTR
{
    public partial class GSTR4AAnnualReconciliation : ApiUCBase
    {

        public static readonly System.Windows.DependencyProperty DatabaseContextSavedDataProperty = System.Windows.DependencyProperty.Register("DatabaseContextSavedData", typeof(AnnualPurchaseRegContext), typeof(GSTR4AAnnualReconciliation), new PropertyMetadata(null));

        public static readonly System.Windows.DependencyProperty LicenseVersionProperty
           = System.Windows.DependencyProperty.Register("LicenseVersion", typeof(bool), typeof(GSTR4AAnnualReconciliation), new PropertyMetadata(false));

        /// <summary>
        /// Only LicenseYear of these three properties has a change callback, LicenseYearCallBack;
        /// WPF does not run it for the null default, only when a value is actually set.
        /// </summary>
        public static readonly System.Windows.DependencyProperty LicenseYearProperty
           = System.Windows.DependencyProperty.Register("LicenseYear", typeof(string), typeof(GSTR4AAnnualReconciliation), new PropertyMetadata(null, new PropertyChangedCallback(LicenseYearCallBack)));


        /// <summary>
        /// Matching uses == on Code, so the result depends on FromMonthAutoFill's current value
        /// when the predicate runs.
        /// </summary>
        private bool IsFromMonthItem(ListCodeItem x)
        {
            return x.Code == FromMonthAutoFill;
        }

        private bool IsToMonthItem(ListCodeItem x)
        {
            return x.Code == ToMonthAutoFill;
        }
    }
}
