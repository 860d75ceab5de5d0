/*
 * Adds to the GSTR1AUpload class a private enum of four reconciliation outcomes, numbered 1 to 4.
 */
using System.Windows;
using System.Windows.Controls;
using EvviTo.Core;
using EvviTo.Controls.Common;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.XlsIO;
using System.Data.Entity;
using EvviTo.API;

#pragma warning disable

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR1AUpload.xaml
    /// </summary>
    public partial class GSTR1AUpload : ApiUCBase
    {
        private enum ReconcilationFlag
{
    /// <summary>
    /// Starting at 1 means zero, the enum's default value, matches no named outcome.
    /// </summary>
    Matched=1,
    Mismatch,
    NotInSavedData,
    NotInDownloadData
}
    }
}
