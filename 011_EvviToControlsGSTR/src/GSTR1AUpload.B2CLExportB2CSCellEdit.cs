/*
 * Recalculates derived values on a GSTR1 upload grid row when a cell edit finishes, for five
 * sheets: B2CL, B2CLA, Export, Export amendment and B2CS. Each handler finds the edited row from
 * the grid's cell or row selection and clears its upload marker unless it is already "U". It then
 * sets that marker from the row's action flag and checksum, and recomputes IGST, CGST, SGST and
 * totals from the rate, taxable value and cess. The B2CL-family handlers also fill the e-commerce
 * trade name from the taxpayer's GSTIN master list and copy an edited action flag to sibling rows
 * of the same invoice. Any exception is logged, not rethrown.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using Syncfusion.Data.Extensions;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.Windows.Tools.Controls;
using EvviTo.API;
using EvviTo.Controls.Common;
using EvviTo.Core;
using static EvviTo.Core.SharedModel;


#endregion Using Directives

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR1AUpload : ApiUCBase
    {
        /// <summary>
        /// Runs after a B2CL cell edit is committed. The row's values are read after the edit, so
        /// the typed value is used in every calculation below.
        /// </summary>
        private void CurrentCellEndEditB2CLEvent(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                //Get Grid
                SfDataGrid Grid = sender as SfDataGrid;

                // The row must be looked up the same way the grid selects. In cell selection mode
                // the first selected cell's row data is used; in row mode the first selected item
                // is used.
                Gstr1.B2CLInv DataSource = null;

                if (Grid.SelectionUnit == GridSelectionUnit.Cell)
                {
                    //Get Selected row
                    DataSource = Grid.GetSelectedCells()[0].RowData as Gstr1.B2CLInv;
                }
                else
                {
                    //Get Selected row
                    DataSource = Grid.SelectedItems[0] as Gstr1.B2CLInv;
                }
                // A selection that is not a B2CLInv, such as a summary or add-new row, casts to
                // null and ends the handler with no changes.
                if (DataSource == null)
                    return;
                // Any row not yet marked "U" has its marker reset to "", and both the group tab
                // and the sheet tab go back to black. This reset must come before the action-flag
                // copy further down, because that copy only reaches rows whose marker is null or
                // "", and this row has to be one of them.
                if ((DataSource?.ctlUploadFlag ?? "") != "U")
                {
                    DataSource.ctlUploadFlag = "";
                    //Changed only for Tab
                    TabB2CLOrB2CLA.Foreground = Brushes.Black;
                    //Changed only for Sheet
                    TabB2CL.Foreground = Brushes.Black;
                }
                // The fields are read into locals once. The recalculations below reuse these
                // values, not the ones they write back, so TaxableValue and InvCessAmt reflect the
                // row as it stood right after the edit.
                string POS = DataSource?.POS ?? "";
                string EComGSTIN = DataSource?.EcomCTIN ?? "";
                string InvNo = DataSource?.InvoiceNum ?? "";
                string ActionFlag = DataSource?.ActionFlag ?? "";
                double rate = DataSource?.Rate ?? 0;
                double TaxableValue = DataSource?.TaxableValue ?? 0;
                double InvCessAmt = DataSource?.InvCessAmt ?? 0;
                // The master context is only used for the e-commerce GSTIN lookup when that column
                // was the one edited.
                MasterContext RContext = this.SearchTaxPayerDBContext;
                if (Grid.CurrentColumn.MappingName == "EcomCTIN")
                {
                    //Fetch Details from GSTIN, if avilable
                    GSTINMasterList GSTINMasterList = RContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN == EComGSTIN);
                    // The first master-list entry matching both the current taxpayer and the
                    // entered GSTIN is used. If nothing matches, EcomCTINTradeName keeps whatever
                    // it held before.
                    if (GSTINMasterList != null)
                    {
                        // TraderName is used when present, and LegalName otherwise. For example,
                        // an entry with TraderName "" and a LegalName falls back to the LegalName.
                        if (!string.IsNullOrEmpty(GSTINMasterList.TraderName))
                        {
                            DataSource.EcomCTINTradeName = GSTINMasterList?.TraderName ?? "";
                        }
                        else
                        {
                            DataSource.EcomCTINTradeName = GSTINMasterList?.LegalName ?? "";
                        }
                    }
                }
                // An edited action flag is applied to every B2CL row in the control's full list
                // that has the same POS and invoice number and an empty upload marker. Rows
                // already marked "U" keep their own flag.
                if (Grid.CurrentColumn.MappingName == "ActionFlag")
                {
                    List<Gstr1.B2CLInv> CurrentGridList = new List<Gstr1.B2CLInv>();
                    // this.DataSource here is the control's member holding all B2CL rows, not the
                    // local row of the same name. ToList takes a snapshot, so the loop writes to a
                    // fixed set of rows.
                    CurrentGridList = new List<Gstr1.B2CLInv>(this.DataSource.B2CLInvs.Where(x => x.POS == POS && x.InvoiceNum == InvNo 
                    && string.IsNullOrEmpty(x.ctlUploadFlag)).ToList());
                    for (int i = 0; i < CurrentGridList.Count; i++)
                    {
                        CurrentGridList[i].ActionFlag = ActionFlag;
                    }
                }
                // Upload marker rule: a non-empty action flag other than "U" or "N" forces the
                // marker to "". For example, flag "D" gives "". An empty, "U" or "N" flag marks
                // the row "U", but only when it carries a checksum; with no checksum the marker
                // stays as set above.
                if(!string.IsNullOrEmpty(ActionFlag) && ActionFlag != "U" && ActionFlag != "N")
                {
                        DataSource.ctlUploadFlag = "";
                }
                else
                {
                    if(!string.IsNullOrEmpty(DataSource.CheckSum))
                    {
                        DataSource.ctlUploadFlag = "U";
                    }
                }
                // A direct cess or IGST edit only refreshes the total, using the IGST now on the
                // row. For example, taxable 1000, IGST 180 and cess 10 give a total of 1190.
                if (Grid.CurrentColumn.MappingName == "InvCessAmt" || Grid.CurrentColumn.MappingName == "IGSTAmt")
                {
                    double IGSTAmt = DataSource?.IGSTAmt ?? 0;
                    Grid.View.GetItemProperties().SetValue(DataSource, (TaxableValue + IGSTAmt + InvCessAmt), "TotalAmount");
                }
                // A change to rate, taxable value or POS recomputes IGST as taxable × rate/100,
                // rounded to 2 places with .NET's default midpoint-to-even rounding, and then the
                // total. For example, 1000 at 18 with cess 10 gives IGST 180 and a total of 1190.
                if (Grid.CurrentColumn.MappingName == "Rate" || Grid.CurrentColumn.MappingName == "TaxableValue" || Grid.CurrentColumn.MappingName == "POS")
                {
                    // Values are written by property name through the grid view's item-property
                    // accessor, not by assigning directly to the object.
                    Grid.View.GetItemProperties().SetValue(DataSource, Math.Round(TaxableValue * (rate / 100), 2), "IGSTAmt");
                    Grid.View.GetItemProperties().SetValue(DataSource, (TaxableValue+ Math.Round(TaxableValue * (rate / 100), 2) + InvCessAmt), "TotalAmount");
                }
            }
            catch (Exception ex)
            {
                // Any failure in the steps above, including a selection index or lookup error, is
                // only logged. Derived fields written before the failure stay as they are.
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Same steps as the B2CL handler, applied to B2CLAInv rows, the B2CLAInvs list and the
        /// B2CLA sheet tab.
        /// </summary>
        private void CurrentCellEndEditB2CLAEvent(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                //Get Grid
                SfDataGrid Grid = sender as SfDataGrid;

                Gstr1.B2CLAInv DataSource = null;

                if (Grid.SelectionUnit == GridSelectionUnit.Cell)
                {
                    //Get Selected row
                    DataSource = Grid.GetSelectedCells()[0].RowData as Gstr1.B2CLAInv;
                }
                else
                {
                    //Get Selected row
                    DataSource = Grid.SelectedItems[0] as Gstr1.B2CLAInv;
                }
                if (DataSource == null)
                    return;
                // The reset happens before the copy step below so that this row, now with an empty
                // marker, is included among the rows that receive the new action flag.
                if ((DataSource?.ctlUploadFlag ?? "") != "U")
                {
                    DataSource.ctlUploadFlag = "";
                    //Changed only for Tab
                    TabB2CLOrB2CLA.Foreground = Brushes.Black;
                    //Changed only for Sheet
                    TabB2CLA.Foreground = Brushes.Black;
                }
                string POS = DataSource?.POS ?? "";
                string EComGSTIN = DataSource?.EcomCTIN ?? "";
                string InvNo = DataSource?.InvoiceNum ?? "";
                string ActionFlag = DataSource?.ActionFlag ?? "";
                double rate = DataSource?.Rate ?? 0;
                double TaxableValue = DataSource?.TaxableValue ?? 0;
                double InvCessAmt = DataSource?.InvCessAmt ?? 0;
                MasterContext RContext = this.SearchTaxPayerDBContext;
                if (Grid.CurrentColumn.MappingName == "EcomCTIN")
                {
                    //Fetch Details from GSTIN, if avilable
                    GSTINMasterList GSTINMasterList = RContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN == EComGSTIN);
                    if (GSTINMasterList != null)
                    {
                        if (!string.IsNullOrEmpty(GSTINMasterList.TraderName))
                        {
                            DataSource.EcomCTINTradeName = GSTINMasterList?.TraderName ?? "";
                        }
                        else
                        {
                            DataSource.EcomCTINTradeName = GSTINMasterList?.LegalName ?? "";
                        }
                    }
                }
                if (Grid.CurrentColumn.MappingName == "ActionFlag")
                {
                    List<Gstr1.B2CLAInv> CurrentGridList = new List<Gstr1.B2CLAInv>();
                    // Matching uses POS plus invoice number among the amendment rows with an empty
                    // upload marker, the same key as for B2CL.
                    CurrentGridList = new List<Gstr1.B2CLAInv>(this.DataSource.B2CLAInvs.Where(x => x.POS == POS && x.InvoiceNum == InvNo 
                    && string.IsNullOrEmpty(x.ctlUploadFlag)).ToList());
                    for (int i = 0; i < CurrentGridList.Count; i++)
                    {
                        CurrentGridList[i].ActionFlag = ActionFlag;
                    }
                }
                // Same marker rule as B2CL: a flag other than "", "U" or "N" clears the marker;
                // otherwise a non-empty checksum sets it to "U".
                if(!string.IsNullOrEmpty(ActionFlag) && ActionFlag != "U" && ActionFlag != "N")
                {
                        DataSource.ctlUploadFlag = "";
                }
                else
                {
                    if(!string.IsNullOrEmpty(DataSource.CheckSum))
                    {
                        DataSource.ctlUploadFlag = "U";
                    }
                }
                if (Grid.CurrentColumn.MappingName == "InvCessAmt" || Grid.CurrentColumn.MappingName == "IGSTAmt")
                {
                    double IGSTAmt = DataSource?.IGSTAmt ?? 0;
                    Grid.View.GetItemProperties().SetValue(DataSource, (TaxableValue + IGSTAmt + InvCessAmt), "TotalAmount");
                }
                // IGST is always the full rate here. No CGST or SGST split exists on this sheet.
                if (Grid.CurrentColumn.MappingName == "Rate" || Grid.CurrentColumn.MappingName == "TaxableValue" || Grid.CurrentColumn.MappingName == "POS")
                {
                    Grid.View.GetItemProperties().SetValue(DataSource, Math.Round(TaxableValue * (rate / 100), 2), "IGSTAmt");
                    Grid.View.GetItemProperties().SetValue(DataSource, (TaxableValue+ Math.Round(TaxableValue * (rate / 100), 2) + InvCessAmt), "TotalAmount");
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and swallowed, so a partly updated row can remain.
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Export rows are keyed by export type and invoice number, not by POS, and no e-commerce
        /// lookup is done for them.
        /// </summary>
        private void CurrentCellEndEditExportEvent(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                //Get Grid
                SfDataGrid Grid = sender as SfDataGrid;

                Gstr1.ExportInv DataSource = null;

                if (Grid.SelectionUnit == GridSelectionUnit.Cell)
                {
                    //Get Selected row
                    DataSource = Grid.GetSelectedCells()[0].RowData as Gstr1.ExportInv;
                }
                else
                {
                    //Get Selected row
                    DataSource = Grid.SelectedItems[0] as Gstr1.ExportInv;
                }
                if (DataSource == null)
                    return;
                // The Export sheet tab and its group tab are turned back to black for any row not
                // already marked "U".
                if ((DataSource?.ctlUploadFlag ?? "") != "U")
                {
                    DataSource.ctlUploadFlag = "";
                    //Changed only for Tab
                    TabExportOrExport_A.Foreground = Brushes.Black;
                    //Changed only for Sheet
                    TabExport.Foreground = Brushes.Black;
                }
                string exporttype = DataSource?.ExportType ?? "";
                string ActionFlag = DataSource?.ActionFlag ?? "";
                string InvNo = DataSource?.InvoiceNo ?? "";
                double rate = DataSource?.Rate ?? 0;
                double TaxableValue = DataSource?.TaxableValue ?? 0;
                double InvCessAmt = DataSource?.InvCessAmt ?? 0;
                // A new action flag is copied to every row of the same export type and invoice
                // number whose upload flag is null or "", so all lines of one invoice stay
                // consistent; rows already marked "U" are left alone.
                if (Grid.CurrentColumn.MappingName == "ActionFlag")
                {
                    List<Gstr1.ExportInv> CurrentGridList = new List<Gstr1.ExportInv>();
                    CurrentGridList = new List<Gstr1.ExportInv>(this.DataSource.Export.Where(x => x.ExportType == exporttype && x.InvoiceNo == InvNo 
                    && string.IsNullOrEmpty(x.ctlUploadFlag)).ToList());
                    for (int i = 0; i < CurrentGridList.Count; i++)
                    {
                        CurrentGridList[i].ActionFlag = ActionFlag;
                    }
                }
                // The same upload-marker rule as the other sheets, checked after any copying of
                // the action flag to sibling rows.
                if(!string.IsNullOrEmpty(ActionFlag) && ActionFlag != "U" && ActionFlag != "N")
                {
                        DataSource.ctlUploadFlag = "";
                }
                else
                {
                    if(!string.IsNullOrEmpty(DataSource.CheckSum))
                    {
                        DataSource.ctlUploadFlag = "U";
                    }
                }
                // As in the large-consumer handlers, a cess or IGSTAmt edit refreshes the total.
                if (Grid.CurrentColumn.MappingName == "InvCessAmt" || Grid.CurrentColumn.MappingName == "IGSTAmt")
                {
                    double IGSTAmt = DataSource?.IGSTAmt ?? 0;
                    Grid.View.GetItemProperties().SetValue(DataSource, (TaxableValue + IGSTAmt + InvCessAmt), "TotalAmount");
                }
                // Changing the export type, rate or taxable value recomputes tax. The branch
                // depends on the export type read before the edit was applied to the totals.
                if (Grid.CurrentColumn.MappingName == "ExportType" || Grid.CurrentColumn.MappingName == "Rate" || Grid.CurrentColumn.MappingName == "TaxableValue")
                {
                    // For type "WOPAY", IGST is set to 0 and the total is taxable plus cess. For
                    // example, taxable 500 and cess 5 give 505. Any other type uses the rate-based
                    // IGST.
                    if (exporttype == "WOPAY")
                    {
                        Grid.View.GetItemProperties().SetValue(DataSource, 0, "IGSTAmt");
                        Grid.View.GetItemProperties().SetValue(DataSource, (TaxableValue + InvCessAmt), "TotalAmount");
                    }
                    else
                    {
                        Grid.View.GetItemProperties().SetValue(DataSource, Math.Round(TaxableValue * (rate / 100), 2), "IGSTAmt");
                        Grid.View.GetItemProperties().SetValue(DataSource, (TaxableValue+ Math.Round(TaxableValue * (rate / 100), 2) + InvCessAmt), "TotalAmount");
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged only; the grid keeps the edited value.
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Export amendment variant, applied to ExportInvAmedment rows, the ExportAmedment list and
        /// the Export_A sheet tab. The logic matches the Export handler.
        /// </summary>
        private void CurrentCellEndEditExportAEvent(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                //Get Grid
                SfDataGrid Grid = sender as SfDataGrid;

                Gstr1.ExportInvAmedment DataSource = null;

                if (Grid.SelectionUnit == GridSelectionUnit.Cell)
                {
                    //Get Selected row
                    DataSource = Grid.GetSelectedCells()[0].RowData as Gstr1.ExportInvAmedment;
                }
                else
                {
                    //Get Selected row
                    DataSource = Grid.SelectedItems[0] as Gstr1.ExportInvAmedment;
                }
                if (DataSource == null)
                    return;
                // The marker reset must run before the sibling copy below, which selects only rows
                // with an empty marker.
                if ((DataSource?.ctlUploadFlag ?? "") != "U")
                {
                    DataSource.ctlUploadFlag = "";
                    //Changed only for Tab
                    TabExportOrExport_A.Foreground = Brushes.Black;
                    //Changed only for Sheet
                    TabExport_A.Foreground = Brushes.Black;
                }
                string exporttype = DataSource?.ExportType ?? "";
                string ActionFlag = DataSource?.ActionFlag ?? "";
                string InvNo = DataSource?.InvoiceNo ?? "";
                double rate = DataSource?.Rate ?? 0;
                double TaxableValue = DataSource?.TaxableValue ?? 0;
                double InvCessAmt = DataSource?.InvCessAmt ?? 0;
                if (Grid.CurrentColumn.MappingName == "ActionFlag")
                {
                    List<Gstr1.ExportInvAmedment> CurrentGridList = new List<Gstr1.ExportInvAmedment>();
                    // The action flag is copied to amendment rows with the same export type and
                    // invoice number whose marker is null or "".
                    CurrentGridList = new List<Gstr1.ExportInvAmedment>(this.DataSource.ExportAmedment.Where(x => x.ExportType == exporttype && x.InvoiceNo == InvNo 
                    && string.IsNullOrEmpty(x.ctlUploadFlag)).ToList());
                    for (int i = 0; i < CurrentGridList.Count; i++)
                    {
                        CurrentGridList[i].ActionFlag = ActionFlag;
                    }
                }
                if(!string.IsNullOrEmpty(ActionFlag) && ActionFlag != "U" && ActionFlag != "N")
                {
                        DataSource.ctlUploadFlag = "";
                }
                else
                {
                    if(!string.IsNullOrEmpty(DataSource.CheckSum))
                    {
                        DataSource.ctlUploadFlag = "U";
                    }
                }
                if (Grid.CurrentColumn.MappingName == "InvCessAmt" || Grid.CurrentColumn.MappingName == "IGSTAmt")
                {
                    double IGSTAmt = DataSource?.IGSTAmt ?? 0;
                    Grid.View.GetItemProperties().SetValue(DataSource, (TaxableValue + IGSTAmt + InvCessAmt), "TotalAmount");
                }
                // As on Export: "WOPAY" zeroes IGST and drops it from the total, and every other
                // type gets taxable × rate/100 rounded to 2 places.
                if (Grid.CurrentColumn.MappingName == "ExportType" || Grid.CurrentColumn.MappingName == "Rate" || Grid.CurrentColumn.MappingName == "TaxableValue")
                {
                    if (exporttype == "WOPAY")
                    {
                        Grid.View.GetItemProperties().SetValue(DataSource, 0, "IGSTAmt");
                        Grid.View.GetItemProperties().SetValue(DataSource, (TaxableValue + InvCessAmt), "TotalAmount");
                    }
                    else
                    {
                        Grid.View.GetItemProperties().SetValue(DataSource, Math.Round(TaxableValue * (rate / 100), 2), "IGSTAmt");
                        Grid.View.GetItemProperties().SetValue(DataSource, (TaxableValue + Math.Round(TaxableValue * (rate / 100), 2) + InvCessAmt), "TotalAmount");
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged only.
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// B2CS rows have no invoice number, so no action flag is copied to other rows. Tax is
        /// split between IGST and CGST/SGST depending on supply type.
        /// </summary>
        private void CurrentCellEndEditB2CSEvent(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                //Get Grid
                SfDataGrid Grid = sender as SfDataGrid;

                Gstr1.B2CSInv DataSource = null;

                if (Grid.SelectionUnit == GridSelectionUnit.Cell)
                {
                    //Get Selected row
                    DataSource = Grid.GetSelectedCells()[0].RowData as Gstr1.B2CSInv;
                }
                else
                {
                    //Get Selected row
                    DataSource = Grid.SelectedItems[0] as Gstr1.B2CSInv;
                }
                if (DataSource == null)
                    return;
                // An edit to any row not yet marked "U" clears its marker and resets the B2CS tabs
                // to black.
                if ((DataSource?.ctlUploadFlag ?? "") != "U")
                {
                    DataSource.ctlUploadFlag = "";
                    //Changed only for Tab
                    TabB2CSOrB2CSA.Foreground = Brushes.Black;
                    //Changed only for Sheet
                    TabB2CS.Foreground = Brushes.Black;
                }
                string POS = DataSource?.POS ?? "";
                string EComGSTIN = DataSource?.EcomCTIN ?? "";
                string SupplyType = DataSource?.SupplyType ?? "";
                string ActionFlag = DataSource?.ActionFlag ?? "";
                double rate = DataSource?.Rate ?? 0;
                double TaxableValue = DataSource?.TaxableValue ?? 0;
                double InvCessAmt = DataSource?.InvCessAmt ?? 0;
                // A DifferentialPercent above zero sends the row down the IGST path in both POS
                // branches below, whatever the supply type.
                double DifferentialPercent = DataSource?.DifferentialPercent ?? 0;
                MasterContext RContext = this.SearchTaxPayerDBContext;
                if (Grid.CurrentColumn.MappingName == "EcomCTIN")
                {
                    //Fetch Details from GSTIN, if avilable
                    GSTINMasterList GSTINMasterList = RContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN == EComGSTIN);
                    if (GSTINMasterList != null)
                    {
                        if (!string.IsNullOrEmpty(GSTINMasterList.TraderName))
                        {
                            DataSource.EcomCTINTradeName = GSTINMasterList?.TraderName ?? "";
                        }
                        else
                        {
                            DataSource.EcomCTINTradeName = GSTINMasterList?.LegalName ?? "";
                        }
                    }
                }
                // Same upload-marker rule as the other sheets. It is checked before recomputing
                // tax.
                if(!string.IsNullOrEmpty(ActionFlag) && ActionFlag != "U" && ActionFlag != "N")
                {
                        DataSource.ctlUploadFlag = "";
                }
                else
                {
                    if(!string.IsNullOrEmpty(DataSource.CheckSum))
                    {
                        DataSource.ctlUploadFlag = "U";
                    }
                }
                // A direct edit of any tax amount or cess re-adds all components into the total.
                // Only one of IGST or CGST/SGST is normally set, and a null component counts as 0.
                if (Grid.CurrentColumn.MappingName == "IGSTAmt" ||
                    Grid.CurrentColumn.MappingName == "CGSTAmt" ||
                    Grid.CurrentColumn.MappingName == "SGSTAmt" ||
                    Grid.CurrentColumn.MappingName == "InvCessAmt")
                {
                    double IGSTAmt = DataSource?.IGSTAmt ?? 0;
                    double CGSTAmt = DataSource?.CGSTAmt ?? 0;
                    double SGSTAmt = DataSource?.SGSTAmt ?? 0;
                    Grid.View.GetItemProperties().SetValue(DataSource, (TaxableValue + IGSTAmt + CGSTAmt + SGSTAmt + InvCessAmt), "TotalAmount");
                }
                // Changing supply type, rate, taxable value or POS rebuilds the tax split and the
                // total.
                if (Grid.CurrentColumn.MappingName == "SupplyType" || Grid.CurrentColumn.MappingName == "Rate" || Grid.CurrentColumn.MappingName == "TaxableValue" || Grid.CurrentColumn.MappingName == "POS")
                {
                    // With no POS, the row's own supply type decides. INTER, or a positive
                    // differential percent, gives full IGST; anything else is forced to INTRA.
                    if (string.IsNullOrEmpty(POS.ToString()))
                    {
                        if (SupplyType == "INTER" || DifferentialPercent > 0)
                        {
                            Grid.View.GetItemProperties().SetValue(DataSource, Math.Round(TaxableValue * (rate / 100), 2), "IGSTAmt");
                            Grid.View.GetItemProperties().SetValue(DataSource, null, "CGSTAmt");
                            Grid.View.GetItemProperties().SetValue(DataSource, null, "SGSTAmt");
                            Grid.View.GetItemProperties().SetValue(DataSource, (TaxableValue + Math.Round(TaxableValue * (rate / 100), 2) + InvCessAmt), "TotalAmount");
                        }
                        else
                        {
                            // INTRA splits the tax in half, and each half is rounded separately.
                            // For example, 1000 at 18 gives CGST 90 and SGST 90, so the total is
                            // 1180 plus cess.
                            Grid.View.GetItemProperties().SetValue(DataSource, "INTRA", "SupplyType");
                            Grid.View.GetItemProperties().SetValue(DataSource, null, "IGSTAmt");
                            Grid.View.GetItemProperties().SetValue(DataSource, Math.Round(TaxableValue * (rate / 100) * .5, 2), "CGSTAmt");
                            Grid.View.GetItemProperties().SetValue(DataSource, Math.Round(TaxableValue * (rate / 100) * .5, 2), "SGSTAmt");
                            Grid.View.GetItemProperties().SetValue(DataSource, (TaxableValue + Math.Round(TaxableValue * (rate / 100) * .5, 2) + Math.Round(TaxableValue * (rate / 100) * .5, 2) + InvCessAmt), "TotalAmount");
                        }
                    }
                    else
                    {
                        // With a POS, its first two characters are compared with the first two of
                        // the control's GSTIN. A mismatch, or a positive differential percent,
                        // sets INTER. A null GSTIN gives null on the left, which never equals the
                        // POS prefix, so the row becomes INTER.
                        if (GSTIN?.Substring(0, 2) != POS?.ToString().Substring(0, 2) || DifferentialPercent > 0)
                        {
                            Grid.View.GetItemProperties().SetValue(DataSource, "INTER", "SupplyType");
                            Grid.View.GetItemProperties().SetValue(DataSource, Math.Round(TaxableValue * (rate / 100), 2), "IGSTAmt");
                            Grid.View.GetItemProperties().SetValue(DataSource, null, "CGSTAmt");
                            Grid.View.GetItemProperties().SetValue(DataSource, null, "SGSTAmt");
                            Grid.View.GetItemProperties().SetValue(DataSource, (TaxableValue + Math.Round(TaxableValue * (rate / 100), 2) + InvCessAmt), "TotalAmount");
                        }
                        else
                        {
                            // The prefixes match and there is no differential percent, so the row
                            // is set to INTRA with CGST and SGST each at half the rounded rate,
                            // and IGST is cleared.
                            Grid.View.GetItemProperties().SetValue(DataSource, "INTRA", "SupplyType");
                            Grid.View.GetItemProperties().SetValue(DataSource, null, "IGSTAmt");
                            Grid.View.GetItemProperties().SetValue(DataSource, Math.Round(TaxableValue * (rate / 100) * .5, 2), "CGSTAmt");
                            Grid.View.GetItemProperties().SetValue(DataSource, Math.Round(TaxableValue * (rate / 100) * .5, 2), "SGSTAmt");
                            Grid.View.GetItemProperties().SetValue(DataSource, (TaxableValue + Math.Round(TaxableValue * (rate / 100) * .5, 2) + Math.Round(TaxableValue * (rate / 100) * .5, 2) + InvCessAmt), "TotalAmount");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions, including from the substring comparison above, are logged, and the
                // row keeps whatever values were already written.
                Logger.Error(ex);
            }
        }
    }
}
