/*
 * Sets editing rules for the job-work grids on the ITC04 upload control. The begin-edit handler
 * can cancel an edit before it starts: on the add-new row the column's AllowEditing decides, and
 * on ManufacturingtoJobWorker rows the IGST rate and the CGST/SGST rates lock each other out. The
 * end-edit handler resets the upload flag and tab colour of an edited JobWorkertoManufacturing
 * row.
 */
using Syncfusion.Data.Extensions;
using Syncfusion.Windows.Tools.Controls;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for ITC04Upload.xaml
    /// </summary>
    public partial class ITC04Upload : ApiUCBase
    {
        #region Jobworker to Mfg Events

        public void CurrentCellBeginEditEvent(object sender, Syncfusion.UI.Xaml.Grid.CurrentCellBeginEditEventArgs args)
        {
            var sfDataGrid = args.OriginalSender as Syncfusion.UI.Xaml.Grid.SfDataGrid;
            // On the add-new row only, a non-editable column cancels the edit; later checks can
            // only set Cancel to true, never clear it.
            if (Syncfusion.UI.Xaml.Grid.GridIndexResolver.IsAddNewIndex(sfDataGrid, args.RowColumnIndex.RowIndex))
            {
                args.Cancel = !args.Column.AllowEditing;
            }
            dynamic currentItem = sfDataGrid.CurrentItem;
            if (currentItem == null) { return; }
            // Rows are matched by runtime type name, so other row types get no tax checks.
            switch (sfDataGrid.CurrentItem.GetType().Name)
            {
                case "ManufacturingtoJobWorker":
                    {
                        if (sfDataGrid.CurrentColumn.MappingName == "IGSTTaxRate")
                        {
                            dynamic CGSTTaxPerc = (currentItem?.CGSTTaxRate ?? 0) > 0;
                            // A row with CGST 9 or SGST 9 cannot take an IGST rate; a null rate
                            // counts as 0.
                            if (CGSTTaxPerc || ((currentItem?.SGSTTaxRate ?? 0) > 0))
                            {
                                args.Cancel = true;
                                return;
                            }
                        }
                        else if (sfDataGrid.CurrentColumn.MappingName == "CGSTTaxRate" || sfDataGrid.CurrentColumn.MappingName == "SGSTTaxRate")
                        {
                            // The reverse rule: any IGST rate above 0 locks both CGST and SGST.
                            if ((currentItem?.IGSTTaxRate ?? 0) > 0)
                            {
                                args.Cancel = true;
                            }
                        }
                    }
                    break;
                default:
                    break;
            }

        }

        private void CurrentCellEndEditJWToMfgEvent(object sender, Syncfusion.UI.Xaml.Grid.CurrentCellEndEditEventArgs e)
        {
            try
            {
                var sfDataGrid = sender as Syncfusion.UI.Xaml.Grid.SfDataGrid;

                // The edited row comes from the current cell, whatever rows are selected.
                var objJwToMfgCr = sfDataGrid.CurrentCellInfo?.RowData as EvviTo.Core.Itc04.JobWorkertoManufacturing;
                if (objJwToMfgCr == null) { return; }
                // A row flagged "U" keeps its flag and the tab colour; any other value, null
                // included, is cleared and the tab text goes black.
                if ((objJwToMfgCr?.ctlUploadFlag ?? "") != "U")
                {
                    objJwToMfgCr.ctlUploadFlag = "";
                    tabjwtomfg.Foreground = System.Windows.Media.Brushes.Black;
                }
                string CTIN = objJwToMfgCr?.CTIN;
                string ActionFlag = objJwToMfgCr?.ActionFlag ?? "";
                string oriChallNo = objJwToMfgCr?.OriginalChallanNum;
                string stateCode = objJwToMfgCr?.StateCode;
                string natTransaction = objJwToMfgCr?.NatureofTransaction;
                if (!String.IsNullOrEmpty(ActionFlag))
                {
                    // Action flags other than "U" or "N" clear the upload flag, even on a row
                    // flagged "U".
                    if (ActionFlag != "U" && ActionFlag != "N") { objJwToMfgCr.ctlUploadFlag = ""; }
                }

            }
            catch (Exception ex)
            {
                // Errors are logged, not rethrown to the grid.
                Logger.Error(ex);
            }
        }
        #endregion



    }

}
