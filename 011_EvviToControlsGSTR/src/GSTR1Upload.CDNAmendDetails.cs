/*
 * Part of the GSTR1Upload control: filters the shared
 * CommonMethodsGlobal.CreditDebitRegistredDealersDownloadData list of CreditDebitRegistredDealer
 * records into a local working list. It also declares two selection-changed handlers for the
 * dg_GSTR1Data grid's drop-down cells, which take no action.
 */
#region NameSpaces

using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using Microsoft.Win32;
using System.Windows.Controls.Primitives;
using EvviTo.Common;
using static EvviTo.Core.Gstr1;
using System.Threading.Tasks;
using Newtonsoft.Json;
using FormStatus;
using GenerateUDIN;
using EvviTo.ExceptionScenario;
using EvviTo.Common.CommonMethods;
using System.Windows.Threading;
using EvviTo.API;
using Syncfusion.Data;

#endregion


namespace EvviTo.Controls.GSTR
{
    #region Class GSTR1Upload

    /// <summary>
    /// Interaction logic for GSTR1Upload.xaml
    /// </summary>
    public partial class GSTR1Upload : ApiUCBase
    {
        /// <summary>
        /// Builds a local filtered list from the shared download list; the result stays in a local
        /// variable and nothing is awaited.
        /// </summary>
        private async Task AddCDNAmendDetails()
        {
            List<CreditDebitRegistredDealer> CDNDownloadDataToCheck = CommonMethodsGlobal.CreditDebitRegistredDealersDownloadData;
            // Keeps records whose ReconcilationFlag is not 1 and that have no matching record in
            // the list. A match needs CGSTIN and NoteNum equal after trimming and upper-casing, so
            // " ab1 " matches "AB1", and NoteType exactly equal. ToList runs before the
            // reassignment, so Any scans the original shared list.
            CDNDownloadDataToCheck = CommonMethodsGlobal.CreditDebitRegistredDealersDownloadData.Where(pr => pr.ReconcilationFlag != 1 && !CDNDownloadDataToCheck.Any(rd => rd.CGSTIN.ToString().Trim().ToUpper() == pr.CGSTIN.ToString().Trim().ToUpper() && rd.NoteNum.ToString().Trim().ToUpper() == pr.NoteNum.ToString().Trim().ToUpper() && rd.NoteType == pr.NoteType)).ToList();
        }

        private void dg_GSTR1Data_CurrentCellDropDownSelectionChanged(object sender, CurrentCellDropDownSelectionChangedEventArgs e)
        {
           
        }

        private void dg_GSTR1Data_CurrentCellDropDownSelectionChanged_1(object sender, CurrentCellDropDownSelectionChangedEventArgs e)
        {
           
        }
    }
    #endregion
}
