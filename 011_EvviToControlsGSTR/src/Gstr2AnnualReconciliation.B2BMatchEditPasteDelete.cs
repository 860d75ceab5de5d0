/*
 * Keeps the tax fields of a B2B invoice row consistent after a grid cell edit, adds blank rows to
 * a grid before a paste, and deletes selected grid rows along with their database entries. The
 * edit handler reads the control's B2BMatchData collection and its GSTIN, and the delete handler
 * marks rows in one of two database contexts. Each handler catches and logs its own exceptions and
 * does not rethrow them.
 */
#region Namespaces

#region System
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using System.Windows.Forms;
using System.IO.Compression;
using System.Text.RegularExpressions;

#region Data
using System.Data;
using System.Data.Entity;

#endregion

#endregion System

#region Syncfusion
using Syncfusion.Data.Extensions;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.DocToPDFConverter;
using Syncfusion.XlsIO;
using WinLoc = System.Windows;

using Syncfusion.UI.Xaml.Grid.Converter;
using EvviTo.Controls.Common;
using EvviTo.Core;
#endregion Syncfusion

using static EvviTo.Core.Gstr1;
using static EvviTo.Core.Gstr2;
using B2BInv = EvviTo.Core.Gstr2.B2BInv;
using GenerateUDIN;

#endregion Namespaces

namespace EvviTo.Controls.GSTR
{
    public partial class Gstr2AnnualReconciliation : ApiUCBase
    {
        /// <summary>
        /// Runs after a cell edit and branches on the edited column's mapping name. The column
        /// groups do not overlap, so at most one of the four blocks below runs for an edit.
        /// </summary>
        private void CurrentCellEndEditB2bMatchInvEvent(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                var sgrid = sender as SfDataGrid;
                // Uses the row of the current cell, the one whose cell was edited, whatever rows
                // are selected.
                var SfGrid = sgrid?.CurrentCellInfo?.RowData as B2BInv;

                if (SfGrid == null) return;
               

                // Missing text values become empty strings and missing numbers become zero, so the
                // arithmetic below never works on nulls.
                string CTIN = SfGrid?.CTIN ?? "";
                string CheckSum = SfGrid?.CheckSum ?? "";
                string ActionFlag = SfGrid?.ActionFlag ?? "";
                string InvNo = SfGrid?.InvoiceNum ?? "";
                string POS = SfGrid?.POS ?? "";
                string ITCEligibilityType = SfGrid?.ITCEligibilityType ?? "";
                double Rate = SfGrid?.Rate ?? 0;
                double TaxableValue = SfGrid?.TaxableValue ?? 0;
                double InvCessAmt = SfGrid?.InvCessAmt ?? 0;

                if (sgrid.CurrentColumn.MappingName == "ActionFlag")
                {
                    // A blank checksum is read here as a row that did not come from the portal;
                    // such a row keeps no action value.
                    if (CheckSum == "" || CheckSum == null)
                    {
                        System.Windows.MessageBox.Show("Action not required for the record which is not downloaded from GST portal");
                        SfGrid.ActionFlag = "";
                    }
                    else
                    {
                        List<B2BInv> lstB2BData = new List<B2BInv>();
                        // Copies the action to every row with the same supplier GSTIN and invoice
                        // number, compared trimmed and case-insensitively, skipping rows whose
                        // ctlUploadFlag is set; the edited row is included. Rows with no GSTIN or
                        // invoice number never match.
                        lstB2BData = new List<B2BInv>(this.B2BMatchData.Where(x =>
                       x.CTIN?.ToString().Trim().ToUpper() == CTIN.ToString().Trim().ToUpper() &&
                       x.InvoiceNum?.ToString().Trim().ToUpper() == InvNo.ToString().Trim().ToUpper()
                      && x.ctlUploadFlag == "").ToList());
                        for (var i = 0; i < lstB2BData.Count; i++)
                        {
                            lstB2BData[i].ActionFlag = ActionFlag;
                        }
                    }
                }

                // Only the eligibility codes "ip" and "is" carry the row's tax amounts into the
                // available-ITC fields; any other code, including an empty one, zeroes all four
                // fields.
                if (sgrid.CurrentColumn.MappingName == "ITCEligibilityType")
                {
                    if (ITCEligibilityType == "ip" || ITCEligibilityType == "is")
                    {
                        SfGrid.TotalITCAvailableCess = SfGrid.InvCessAmt;
                        SfGrid.TotalITCAvailableCGST = SfGrid.CGSTAmt;
                        SfGrid.TotalITCAvailableIGST = SfGrid.IGSTAmt;
                        SfGrid.TotalITCAvailableSGST = SfGrid.SGSTAmt;
                    }
                    else
                    {
                        SfGrid.TotalITCAvailableCess = 0;
                        SfGrid.TotalITCAvailableCGST = 0;
                        SfGrid.TotalITCAvailableIGST = 0;
                        SfGrid.TotalITCAvailableSGST = 0;
                    }
                }


                if (sgrid.CurrentColumn.MappingName == "IGSTAmt" || sgrid.CurrentColumn.MappingName == "CGSTAmt"
                    || sgrid.CurrentColumn.MappingName == "SGSTAmt" || sgrid.CurrentColumn.MappingName == "InvCessAmt")
                {
                    double IGSTAmt = SfGrid?.IGSTAmt ?? 0;
                    double CGSTAmt = SfGrid?.CGSTAmt ?? 0;
                    double SGSTAmt = SfGrid?.SGSTAmt ?? 0;
                    // The total is the sum of the taxable value and all four tax amounts, for
                    // example 1000 + 180 + 0 + 0 + 10 = 1190.
                    sgrid.View.GetItemProperties().SetValue(SfGrid, (TaxableValue + IGSTAmt + CGSTAmt + SGSTAmt + InvCessAmt), "TotalAmount");

                }

                if (sgrid.CurrentColumn.MappingName == "Rate" || sgrid.CurrentColumn.MappingName == "TaxableValue" || sgrid.CurrentColumn.MappingName == "CTIN")
                {
                    // The first two characters of a GSTIN are the state code; when the supplier's
                    // state differs from this GSTIN's, the whole tax goes to IGST, otherwise it is
                    // split equally into CGST and SGST. A supplier GSTIN shorter than two
                    // characters gives null, which never equals a state code, so it takes IGST.
                    if ((GSTIN.Substring(0, 2).ToString()) != (CTIN.Length >= 2 ? CTIN.Substring(0, 2) : null))
                    {
                        // Inter-state case: with taxable value 1000 and rate 18, IGST is 180.00,
                        // CGST and SGST are cleared, and the total is 1180 plus cess.
                        sgrid.View.GetItemProperties().SetValue(SfGrid, Math.Round((TaxableValue * (Rate / 100)), 2), "IGSTAmt");
                        sgrid.View.GetItemProperties().SetValue(SfGrid, null, "CGSTAmt");
                        sgrid.View.GetItemProperties().SetValue(SfGrid, null, "SGSTAmt");
                        // The total recomputes the IGST value instead of reading it back, and it
                        // leaves out the CGST and SGST that were just cleared.
                        sgrid.View.GetItemProperties().SetValue(SfGrid, TaxableValue + Math.Round((TaxableValue * (Rate / 100)), 2) + InvCessAmt, "TotalAmount");

                    }
                    else
                    {

                        sgrid.View.GetItemProperties().SetValue(SfGrid, null, "IGSTAmt");
                        // Intra-state case: each half is rounded on its own, so 1000 at 18 gives
                        // CGST 90.00, SGST 90.00 and a total of 1180 plus cess.
                        sgrid.View.GetItemProperties().SetValue(SfGrid, Math.Round(((TaxableValue) * (Rate / 100)) * 0.5, 2), "CGSTAmt");
                        sgrid.View.GetItemProperties().SetValue(SfGrid, Math.Round(((TaxableValue) * (Rate / 100)) * 0.5, 2), "SGSTAmt");
                        sgrid.View.GetItemProperties().SetValue(SfGrid, TaxableValue + Math.Round(((TaxableValue) * (Rate / 100)) * 0.5, 2) + Math.Round(((TaxableValue) * (Rate / 100)) * 0.5, 2) + InvCessAmt, "TotalAmount");

                    }
                }
            }
            catch (Exception ex)
            {
                // A failure at any step, such as a GSTIN shorter than two characters, stops the
                // handler and leaves earlier changes in place.
                Logger.DBError(ex, ProgressPanel);
            }
        }


        /// <summary>
        /// Adds one new blank item to the grid's source for each line of the clipboard text before
        /// the paste is applied.
        /// </summary>
        private void SfGrid_GridPasteContent(object sender, GridCopyPasteEventArgs e)
        {
            try
            {
                int rowCnt = Regex.Split(System.Windows.Clipboard.GetText(), "\n").Count();
                // Splitting text that ends in a newline gives one piece more than there are lines.
                // For example, "a\nb\n" splits into 3 pieces and 2 rows are added, and an empty
                // clipboard adds none.
                rowCnt = rowCnt - 1;
                SfDataGrid sfGrid = (SfDataGrid)sender;

                dynamic collection = sfGrid.ItemsSource;
                // New rows take the type of the current item and are built with its parameterless
                // constructor; if there is no current item, the exception is caught and logged.
                var gridType = sfGrid.CurrentItem.GetType();

                for (int i = 0; i < rowCnt; i++)
                {
                    dynamic data = Activator.CreateInstance(gridType);
                    collection.Add(data);
                }

            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        /// <summary>
        /// Deletes the selected rows after a Yes answer in the confirmation box. Rows shown as
        /// "Auto Filled Data" are always kept.
        /// </summary>
        private void OnDeleteClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // The menu item sits in a context menu, and the grid is that menu's placement
                // target.
                SfDataGrid sfGrid = (SfDataGrid)((System.Windows.Controls.ContextMenu)((System.Windows.Controls.MenuItem)
                    sender).Parent).PlacementTarget;
                dynamic collection = sfGrid.ItemsSource;

                var fieldID = new List<dynamic>();
                var dlgRes = System.Windows.MessageBox.Show("Do you want to Delete Selected Rows?", "GalreRen GST - Delete Row",
                    MessageBoxButton.YesNo, MessageBoxImage.Question);

                if(dlgRes==MessageBoxResult.Yes)
                {
                    // Rows are gathered into a separate list first, so the removals below do not
                    // run while SelectedItems is being walked.
                    for (int i = 0; i < sfGrid.SelectedItems.Count(); i++)
                    {
                        dynamic row = sfGrid.SelectedItems[i];
                        if(row.ViewMode != "Auto Filled Data")
                        {
                            fieldID.Add(row);
                        }
                    }
                    foreach (var row in fieldID)
                    {
                        // A positive Id marks a row that is already stored. Saved rows are marked
                        // deleted in the saved-data context and any other stored row in the
                        // auto-fill context. The deletion is only tracked here until that context
                        // saves its changes.
                        if (row.Id > 0)
                        {
                            if (row.ViewMode == "Saved Data")
                            {
                                DatabaseContextSavedData.Entry(row).State = System.Data.Entity.EntityState.Deleted;
                            }
                            else
                            {
                                DatabaseContextAutoFill.Entry(row).State = System.Data.Entity.EntityState.Deleted;
                            }
                        }
                       
                        // Every gathered row leaves the grid, whether or not it had a database
                        // entry.
                        collection.Remove(row);
                    }


                }
            }
            catch (System.Exception ex)
            {
                Logger.Error(ex);
            }
        }
    }
}
