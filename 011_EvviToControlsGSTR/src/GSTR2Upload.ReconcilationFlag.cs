/*
 * Declares a private enum nested in the GSTR2Upload control, with four named integer values.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Dynamic;
using System.IO.Compression;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using EvviTo.API;
using EvviTo.Core;
using System.Data.Entity;
using System.Data.Entity.Migrations.Model;
using Syncfusion.UI.Xaml.Grid;
using EvviTo.Controls.Common;

namespace EvviTo.Controls.GSTR
{
    #region Reconcilation Enum
    public partial class GSTR2Upload : ApiUCBase
    {
        private enum ReconcilationFlag
        {
            /// <summary>
            /// Starting at 1 leaves 0 without a name, so a default ReconcilationFlag is none of
            /// these members; the others follow as 2, 3 and 4, so reordering them changes their
            /// values.
            /// </summary>
            Matched = 1,
            Mismatch,
            NotInSavedData,
            NotInGSTAutoFill
        }

        #endregion
    }
}
