/*
 * Rebuilds the B2B match list by taking auto-filled invoice rows, grouped by supplier CTIN and
 * invoice number, and optionally following each group with its saved rows. ProceccB2BMatchData
 * reads DataSourceAutoFillB2B and DataSourceSavedDataB2B, and fills B2BMatchData from them.
 * Failures are logged through Logger.DBError with ProgressPanel.
 */
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using EvviTo.Controls.Common;
using EvviTo.Core;
using static EvviTo.Core.Gstr2;
namespace EvviTo.Controls.GSTR
{
    /// <summary>
    ///     Gstr2AnnualReconciliation.xaml 的交互逻辑
    /// </summary>
    public partial class Gstr2AnnualReconciliation : ApiUCBase
    {

        #region Properties

        private async Task ProceccB2BMatchData()
        {
            try
            {
                // Awaiting first hands control back to the caller before the rebuild runs. The
                // rest resumes on the captured context, which matters because a checkbox is read
                // below.
                await Task.Delay(10);
                // A new collection each run, so rows from an earlier run are dropped.
                B2BMatchData = new ObservableCollection<B2BInv>();
                // Only CTINs with at least one auto-fill row flagged 1 start a group, in sorted
                // order, e.g. CTIN A before B.
                var ctinList =
                    DataSourceAutoFillB2B.Where(x => x.ReconcilationFlag == 1 && !string.IsNullOrEmpty(x.CTIN)).Select(x => new { x.CTIN })
                        .Distinct()
                        .OrderBy(x => x.CTIN)
                        .ToList();
                if (ctinList != null)
                {
                    foreach (var ctin in ctinList)
                    {
                        // Invoice numbers come from every auto-fill row of the CTIN, whatever its
                        // flag.
                        var invNoList = DataSourceAutoFillB2B.Where(x => x.CTIN == ctin.CTIN).Select(x => new { x.InvoiceNum }).Distinct().OrderBy(x => x.InvoiceNum).ToList();
                        if (invNoList != null)
                        {
                            foreach (var inv in invNoList)
                            {
                                var invDataList =
                                    DataSourceAutoFillB2B.Where(x => x.CTIN == ctin.CTIN && x.InvoiceNum == inv.InvoiceNum)
                                        .OrderBy(x => x.Rate)
                                        .ToList();
                                if (invDataList != null)
                                {
                                    foreach (var invData in invDataList)
                                    {
                                        B2BMatchData.Add(invData);
                                    }
                                }
                                // When unchecked, each invoice's auto-fill rows, ordered by rate,
                                // are followed by its saved rows, e.g. A/1 auto, A/1 saved, A/2
                                // auto. When checked, only auto-fill rows are added.
                                if (!chkMatchWithoutInvNo.IsChecked.Value)
                                {
                                    var savedInvDataList = DataSourceSavedDataB2B.Where(x => x.CTIN == ctin.CTIN && x.InvoiceNum == inv.InvoiceNum)
                                        .OrderBy(x => x.Rate)
                                        .ToList();
                                    if (savedInvDataList != null)
                                    {
                                        foreach (var invData in savedInvDataList)
                                        {
                                            B2BMatchData.Add(invData);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure, including a null IsChecked, stops the rebuild partway and leaves
                // the rows added so far.
                Logger.DBError(e, ProgressPanel);
            }
        }
        #endregion
    }
}
