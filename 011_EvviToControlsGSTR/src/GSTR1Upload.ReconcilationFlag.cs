/*
 * Adds to the GSTR1Upload control a private enumeration of four reconciliation states, each given
 * an explicit integer value from 1 to 4.
 */
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using Syncfusion.XlsIO;
using System.Data.SqlClient;



using Newtonsoft.Json.Linq;
using EvviTo.API;
using Newtonsoft.Json;
using System.Data.Entity;
using System.Windows.Media.Effects;
using Syncfusion.Data;
using EvviTo.Core;
using Microsoft.Win32;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR1Upload.xaml
    /// </summary>
    public partial class GSTR1Upload : ApiUCBase
    {
        #region Declarations
        /// <summary>
        /// Numbering starts at 1, so a field of this type that is never assigned holds 0, which
        /// matches none of the named states.
        /// </summary>
        private enum ReconcilationFlag
        {
            Matched = 1,
            Mismatch = 2,
            NotInSavedData = 3,
            NotInDownloadData = 4
        }
        #endregion
    }
}
