/*
 * Declares one part of the partial GSTR9Upload class, derived from ApiUCBase, holding only private
 * instance state: two ints, three bools, a string and a TimeSpan.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Data.Entity;
using Syncfusion.Windows.Shared;
using EvviTo.Controls.Common;
using Syncfusion.UI.Xaml.Grid;
using Newtonsoft.Json;
using EvviTo.Controls.GSTR;
using GenerateUDIN;
using Syncfusion.XlsIO;
using Syncfusion.Windows.Tools.Controls;
using Syncfusion.UI.Xaml.Grid.Converter;
using Syncfusion.DocIO.DLS;
using Syncfusion.DocIO;
using Syncfusion.DocToPDFConverter;
using Syncfusion.Pdf;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR9Upload.xaml
    /// </summary>
    public partial class GSTR9Upload : ApiUCBase
    {

        #region Properties
        /// <summary>
        /// Until assigned, these fields hold the default values: 0 for the ints, false for the
        /// bools, null for the string and TimeSpan.Zero for tSpan.
        /// </summary>
        private int FetchOTPAttempt;

        private System.TimeSpan tSpan;

        private bool OTPFetchInProgress;

        private string EvcOTPTxnID;

        private bool blnPreventLoadDataEvent;

        private bool IsSummaryMatch;

        private int Gstr9ID;


        #endregion

        #region Constructor
        #endregion
    }
}
