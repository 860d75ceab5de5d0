/*
 * Handles the end of a cell edit in five GSTR-1 grids (B2CL, B2CL amendment, export, export
 * amendment and B2CS). Each handler takes the edited row from the grid's selection and resets the
 * row's upload flag and the colour of its tab headers. It then branches on the mapping name of the
 * edited column to recompute the tax and total columns through the grid view. An ActionFlag edit
 * is copied to matching rows in the shared DataSource collections. An e-commerce GSTIN edit looks
 * up a name in the taxpayer's GSTIN master list. Every handler logs and swallows exceptions, so
 * steps done before a failure stay applied.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Syncfusion.Data.Extensions;
using Syncfusion.Licensing;
using Syncfusion.UI.Xaml.Grid;
using EvviTo.Core;
using static EvviTo.Core.SharedModel;
using Syncfusion.XlsIO;
using System.Windows.Media;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR1Upload.xaml
    /// </summary>
    public partial class GSTR1Upload : ApiUCBase
    {
        /// <summary>
        /// Runs when a cell edit in the B2CL grid ends. In cell selection mode the row comes from
        /// the first selected cell, otherwise from the first selected item. If that row is not a
        /// B2CLInv, the handler returns without changing anything.
        /// </summary>
        private void CurrentCellEndEditB2CLEvent(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                SfDataGrid s = sender as SfDataGrid;
                Gstr1.B2CLInv o = null;

                if (s.SelectionUnit == GridSelectionUnit.Cell)
                {
                    o = s.GetSelectedCells()[0].RowData as Gstr1.B2CLInv;
                }
                else
                {
                    o = s.SelectedItems[0] as Gstr1.B2CLInv;
                }

                if (o == null)
                {
                    return;
                }

                // A row not already marked U gets an empty upload flag, and both B2CL tab headers
                // go back to black. A row marked U keeps its flag here and is re-evaluated below
                // from its action flag and checksum.
                if (o?.ctlUploadFlag != "U")
                {
                    o.ctlUploadFlag = "";
                    TabB2CLOrB2CLA.Foreground = Brushes.Black;
                    TabB2CL.Foreground = Brushes.Black;
                }

                // Copies the row's fields with nulls replaced by empty strings or zero, so later
                // comparisons and sums never see null. The tax arithmetic below uses these copies.
                // IGSTAmt and CheckSum are still read from the live row.
                var POS = o?.POS ?? "";
                var EcomCTIN = o?.EcomCTIN ?? "";
                var InvNo = o?.InvoiceNum ?? "";
                var Action = o?.ActionFlag ?? "";
                var Rate = o?.Rate != null ? o?.Rate : 0;
                var TaxableValue = o?.TaxableValue != null ? o?.TaxableValue : 0;
                var CessValue = o?.InvCessAmt != null ? o?.InvCessAmt : 0;
                var _masterContext = SearchTaxPayerDBContext;

                // For an e-commerce GSTIN edit, the master list is filtered by the current
                // TaxPayerID and the entered GSTIN. The trade name is copied when it is non-empty,
                // otherwise the legal name. With no match, the previous EcomCTINTradeName is left
                // in place.
                if (s.CurrentColumn.MappingName == "EcomCTIN")
                {
                    var checkdfetch = _masterContext.dbGSTINMasterList.Where(x => x.TPClientId == TaxPayerID && x.GSTIN == EcomCTIN).FirstOrDefault();
                    if (checkdfetch != null)
                    {
                        if (!string.IsNullOrEmpty(checkdfetch.TraderName))
                        {
                            o.EcomCTINTradeName = checkdfetch?.TraderName ?? "";
                        }
                        else
                        {
                            o.EcomCTINTradeName = checkdfetch?.LegalName ?? "";
                        }
                    }
                }

                if (s.CurrentColumn.MappingName == "ActionFlag")
                {
                    // POS and invoice number come from the edited row. The edited row is therefore
                    // itself among the matches only if its upload flag was cleared by the step
                    // above.
                    var prt = new List<Gstr1.B2CLInv>();
                    // The edited action flag is copied to every row with the same POS and invoice
                    // number whose upload flag is null or empty. Rows whose flag is U are left as
                    // they are.
                    prt = DataSource.B2CLInvs.Where(x => x.POS == POS && x.InvoiceNum == InvNo && string.IsNullOrEmpty(x.ctlUploadFlag)).ToList();
                    for (int item = 0; item < prt.Count; item++)
                    {
                        prt[item].ActionFlag = Action;
                    }
                }

                // The upload flag is re-evaluated from the action flag. An action flag that is
                // non-empty and neither U nor N clears it. Otherwise a row with a non-empty
                // checksum is marked U. Example: action D gives an empty flag; action N with a
                // checksum gives U; an empty action with no checksum keeps the flag as set above.
                if (!string.IsNullOrEmpty(Action) && Action != "U" && Action != "N")
                {
                    o.ctlUploadFlag = "";
                }
                else if (!string.IsNullOrEmpty(o.CheckSum))
                {
                    o.ctlUploadFlag = "U";
                }

                // A cess or IGST edit only re-adds the total from the row's current IGST, so a
                // hand-entered IGST is kept. Example: taxable value 1000, IGST 180 and cess 20
                // give a total of 1200.
                if (s.CurrentColumn.MappingName == "InvCessAmt" || s.CurrentColumn.MappingName == "IGSTAmt")
                {
                    var IGST = o?.IGSTAmt != null ? o?.IGSTAmt : 0;
                    s.View.GetItemProperties().SetValue(o, TaxableValue + IGST + CessValue, "TotalAmount");
                }

                // A rate, taxable value or POS edit recomputes IGST as taxable value × rate / 100,
                // rounded to two places. This overwrites any hand-entered IGST, and the total is
                // then rebuilt. Example: 1000 at rate 18 gives IGST 180 and a total of 1180 plus
                // cess.
                if (s.CurrentColumn.MappingName == "Rate" || s.CurrentColumn.MappingName == "TaxableValue" || s.CurrentColumn.MappingName == "POS")
                {
                    s.View.GetItemProperties().SetValue(o, Math.Round((double)TaxableValue * ((double)Rate / 100), 2), "IGSTAmt");
                    s.View.GetItemProperties().SetValue(o, TaxableValue + Math.Round((double)TaxableValue * ((double)Rate / 100), 2) + CessValue, "TotalAmount");
                }
            }
            catch (Exception ex)
            {
                // Any exception, including one from the database lookup, is logged and not
                // rethrown. Changes already written to the row stay, and the later recalculations
                // are skipped.
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Follows the same steps as the B2CL handler, but for B2CLAInv rows. It resets the B2CLA
        /// tab header and copies action flags within DataSource.B2CLAInvs.
        /// </summary>
        private void CurrentCellEndEditB2CLAEvent(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                SfDataGrid s = sender as SfDataGrid;
                Gstr1.B2CLAInv o = null;

                if (s.SelectionUnit == GridSelectionUnit.Cell)
                {
                    o = s.GetSelectedCells()[0].RowData as Gstr1.B2CLAInv;
                }
                else
                {
                    o = s.SelectedItems[0] as Gstr1.B2CLAInv;
                }

                if (o == null)
                {
                    return;
                }

                // Clearing the flag here makes this row eligible for the action flag copy below,
                // as in the B2CL grid.
                if (o?.ctlUploadFlag != "U")
                {
                    o.ctlUploadFlag = "";
                    TabB2CLOrB2CLA.Foreground = Brushes.Black;
                    TabB2CLA.Foreground = Brushes.Black;
                }

                var POS = o?.POS ?? "";
                var EcomCTIN = o?.EcomCTIN ?? "";
                var InvNo = o?.InvoiceNum ?? "";
                var Action = o?.ActionFlag ?? "";
                var Rate = o?.Rate != null ? o?.Rate : 0;
                var TaxableValue = o?.TaxableValue != null ? o?.TaxableValue : 0;
                var CessValue = o?.InvCessAmt != null ? o?.InvCessAmt : 0;
                var _masterContext = SearchTaxPayerDBContext;

                if (s.CurrentColumn.MappingName == "EcomCTIN")
                {
                    var checkdfetch = _masterContext.dbGSTINMasterList.Where(x => x.TPClientId == TaxPayerID && x.GSTIN == EcomCTIN).FirstOrDefault();
                    if (checkdfetch != null)
                    {
                        if (!string.IsNullOrEmpty(checkdfetch.TraderName))
                        {
                            o.EcomCTINTradeName = checkdfetch?.TraderName ?? "";
                        }
                        else
                        {
                            o.EcomCTINTradeName = checkdfetch?.LegalName ?? "";
                        }
                    }
                }

                if (s.CurrentColumn.MappingName == "ActionFlag")
                {
                    var prt = new List<Gstr1.B2CLAInv>();
                    // Siblings are matched on POS and invoice number, and only among amendment
                    // rows whose upload flag is null or empty.
                    prt = DataSource.B2CLAInvs.Where(x => x.POS == POS && x.InvoiceNum == InvNo && string.IsNullOrEmpty(x.ctlUploadFlag)).ToList();
                    for (int item = 0; item < prt.Count; item++)
                    {
                        prt[item].ActionFlag = Action;
                    }
                }

                // Same rule as B2CL: an action flag other than empty, U or N clears the upload
                // flag; otherwise a non-empty checksum sets it to U.
                if (!string.IsNullOrEmpty(Action) && Action != "U" && Action != "N")
                {
                    o.ctlUploadFlag = "";
                }
                else if (!string.IsNullOrEmpty(o.CheckSum))
                {
                    o.ctlUploadFlag = "U";
                }


                // Keeps a hand-entered IGST and only rebuilds the total from taxable value, IGST
                // and cess.
                if (s.CurrentColumn.MappingName == "InvCessAmt" || s.CurrentColumn.MappingName == "IGSTAmt")
                {
                    var IGST = o?.IGSTAmt != null ? o?.IGSTAmt : 0;
                    s.View.GetItemProperties().SetValue(o, TaxableValue + IGST + CessValue, "TotalAmount");
                }

                // Rate, taxable value or POS edits recompute IGST from the rate, overwriting the
                // IGST column, then rebuild the total.
                if (s.CurrentColumn.MappingName == "Rate" || s.CurrentColumn.MappingName == "TaxableValue" || s.CurrentColumn.MappingName == "POS")
                {
                    s.View.GetItemProperties().SetValue(o, Math.Round((double)TaxableValue * ((double)Rate / 100), 2), "IGSTAmt");
                    s.View.GetItemProperties().SetValue(o, TaxableValue + Math.Round((double)TaxableValue * ((double)Rate / 100), 2) + CessValue, "TotalAmount");
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Handles cell edits for export invoices. Unlike the B2CL handlers, it has no e-commerce
        /// GSTIN lookup. It groups rows by export type and invoice number rather than POS. IGST
        /// depends on the export type.
        /// </summary>
        private void CurrentCellEndEditExportEvent(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                SfDataGrid s = sender as SfDataGrid;
                Gstr1.ExportInv o = null;

                if (s.SelectionUnit == GridSelectionUnit.Cell)
                {
                    o = s.GetSelectedCells()[0].RowData as Gstr1.ExportInv;
                }
                else
                {
                    o = s.SelectedItems[0] as Gstr1.ExportInv;
                }

                if (o == null)
                {
                    return;
                }

                // A row not marked U gets an empty flag, and the Export tab headers are reset to
                // black.
                if (o?.ctlUploadFlag != "U")
                {
                    o.ctlUploadFlag = "";
                    TabExportOrExport_A.Foreground = Brushes.Black;
                    TabExport.Foreground = Brushes.Black;
                }

                // Export rows have no POS. The export type takes its place, both in the sibling
                // match and in deciding the tax.
                var ExportType = o?.ExportType ?? "";
                var Action = o?.ActionFlag ?? "";
                var InvNo = o?.InvoiceNo ?? "";
                var Rate = o?.Rate != null ? o?.Rate : 0;
                var TaxableValue = o?.TaxableValue != null ? o?.TaxableValue : 0;
                var CessValue = o?.InvCessAmt != null ? o?.InvCessAmt : 0;

                if (s.CurrentColumn.MappingName == "ActionFlag")
                {
                    var prt = new List<Gstr1.ExportInv>();
                    // Matching here is on export type and invoice number, and, as in the B2CL
                    // grid, only rows whose upload flag is null or empty are updated.
                    prt = DataSource.Export.Where(x => x.ExportType == ExportType && x.InvoiceNo == InvNo && string.IsNullOrEmpty(x.ctlUploadFlag)).ToList();
                    for (int item = 0; item < prt.Count; item++)
                    {
                        prt[item].ActionFlag = Action;
                    }
                }

                // The upload flag follows the same action flag and checksum rule as the other
                // grids.
                if (!string.IsNullOrEmpty(Action) && Action != "U" && Action != "N")
                {
                    o.ctlUploadFlag = "";
                }
                else if (!string.IsNullOrEmpty(o.CheckSum))
                {
                    o.ctlUploadFlag = "U";
                }

                // A cess or IGST edit sums the row's current IGST whatever the export type, so a
                // hand-entered IGST is counted until the type, rate or taxable value is edited
                // again.
                if (s.CurrentColumn.MappingName == "InvCessAmt" || s.CurrentColumn.MappingName == "IGSTAmt")
                {
                    var IGST = o?.IGSTAmt != null ? o?.IGSTAmt : 0;
                    s.View.GetItemProperties().SetValue(o, TaxableValue + IGST + CessValue, "TotalAmount");
                }

                // Editing the export type, rate or taxable value recomputes the tax. WOPAY rows
                // get IGST 0 and a total of taxable value plus cess. Other types use taxable value
                // × rate / 100. Example: WOPAY with taxable value 5000 and no cess gives a total
                // of 5000. Another type at rate 18 gives IGST 900 and a total of 5900.
                if (s.CurrentColumn.MappingName == "ExportType" || s.CurrentColumn.MappingName == "Rate" || s.CurrentColumn.MappingName == "TaxableValue")
                {
                    if (ExportType == "WOPAY")
                    {
                        s.View.GetItemProperties().SetValue(o, 0, "IGSTAmt");
                        s.View.GetItemProperties().SetValue(o, TaxableValue + CessValue, "TotalAmount");
                    }
                    else
                    {
                        s.View.GetItemProperties().SetValue(o, Math.Round((double)TaxableValue * ((double)Rate / 100), 2), "IGSTAmt");
                        s.View.GetItemProperties().SetValue(o, TaxableValue + Math.Round((double)TaxableValue * ((double)Rate / 100), 2) + CessValue, "TotalAmount");
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Follows the same steps as the export handler, but for ExportInvAmedment rows. It copies
        /// action flags within DataSource.ExportAmedment and resets the Export_A tab header.
        /// </summary>
        private void CurrentCellEndEditExportAEvent(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                SfDataGrid s = sender as SfDataGrid;
                Gstr1.ExportInvAmedment o = null;

                if (s.SelectionUnit == GridSelectionUnit.Cell)
                {
                    o = s.GetSelectedCells()[0].RowData as Gstr1.ExportInvAmedment;
                }
                else
                {
                    o = s.SelectedItems[0] as Gstr1.ExportInvAmedment;
                }

                if (o == null)
                {
                    return;
                }

                if (o?.ctlUploadFlag != "U")
                {
                    o.ctlUploadFlag = "";
                    TabExportOrExport_A.Foreground = Brushes.Black;
                    TabExport_A.Foreground = Brushes.Black;
                }

                var ExportType = o?.ExportType ?? "";
                var Action = o?.ActionFlag ?? "";
                var InvNo = o?.InvoiceNo ?? "";
                var Rate = o?.Rate != null ? o?.Rate : 0;
                var TaxableValue = o?.TaxableValue != null ? o?.TaxableValue : 0;
                var CessValue = o?.InvCessAmt != null ? o?.InvCessAmt : 0;

                if (s.CurrentColumn.MappingName == "ActionFlag")
                {
                    var prt = new List<Gstr1.ExportInvAmedment>();
                    // Siblings are amendment rows with the same export type and invoice number and
                    // a null or empty upload flag.
                    prt = DataSource.ExportAmedment.Where(x => x.ExportType == ExportType && x.InvoiceNo == InvNo && string.IsNullOrEmpty(x.ctlUploadFlag)).ToList();
                    for (int item = 0; item < prt.Count; item++)
                    {
                        prt[item].ActionFlag = Action;
                    }
                }

                if (!string.IsNullOrEmpty(Action) && Action != "U" && Action != "N")
                {
                    o.ctlUploadFlag = "";
                }
                else if (!string.IsNullOrEmpty(o.CheckSum))
                {
                    o.ctlUploadFlag = "U";
                }

                if (s.CurrentColumn.MappingName == "InvCessAmt" || s.CurrentColumn.MappingName == "IGSTAmt")
                {
                    var IGST = o?.IGSTAmt != null ? o?.IGSTAmt : 0;
                    s.View.GetItemProperties().SetValue(o, TaxableValue + IGST + CessValue, "TotalAmount");
                }

                if (s.CurrentColumn.MappingName == "ExportType" || s.CurrentColumn.MappingName == "Rate" || s.CurrentColumn.MappingName == "TaxableValue")
                {
                    // As in the export grid, WOPAY forces IGST to 0 and leaves the total as
                    // taxable value plus cess.
                    if (ExportType == "WOPAY")
                    {
                        s.View.GetItemProperties().SetValue(o, 0, "IGSTAmt");
                        s.View.GetItemProperties().SetValue(o, TaxableValue + CessValue, "TotalAmount");
                    }
                    else
                    {
                        s.View.GetItemProperties().SetValue(o, Math.Round((double)TaxableValue * ((double)Rate / 100), 2), "IGSTAmt");
                        s.View.GetItemProperties().SetValue(o, TaxableValue + Math.Round((double)TaxableValue * ((double)Rate / 100), 2) + CessValue, "TotalAmount");
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Handles cell edits for B2CS rows. It checks that a selection exists before indexing it,
        /// and it copies no action flags to other rows. It splits the tax between IGST and
        /// CGST/SGST according to supply type, POS and differential percent.
        /// </summary>
        private void CurrentCellEndEditB2CSEvent(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                SfDataGrid s = sender as SfDataGrid;
                Gstr1.B2CSInv o = null;
                if (s.SelectionUnit == GridSelectionUnit.Cell)
                {
                    if (s.GetSelectedCells().Count > 0)
                    {
                        o = s.GetSelectedCells()[0].RowData as Gstr1.B2CSInv;
                    }
                    else
                    {
                        return;
                    }
                }
                else
                {
                    if (s.SelectedItems.Count > 0)
                    {
                        o = s.SelectedItems[0] as Gstr1.B2CSInv;
                    }
                    else
                    {
                        return;
                    }
                }

                if (o == null)
                {
                    return;
                }

                // A row not marked U gets an empty flag, and the B2CS tab headers are reset to
                // black.
                if (o?.ctlUploadFlag != "U")
                {
                    o.ctlUploadFlag = "";
                    TabB2CSOrB2CSA.Foreground = Brushes.Black;
                    TabB2CS.Foreground = Brushes.Black;
                }

                var POS = o?.POS ?? "";
                var EcomCTIN = o?.EcomCTIN ?? "";
                var SupplyType = o?.SupplyType ?? "";
                var Action = o?.ActionFlag ?? "";
                var Rate = o?.Rate != null ? o?.Rate : 0;
                var TaxableValue = o?.TaxableValue != null ? o?.TaxableValue : 0;
                var CessValue = o?.InvCessAmt != null ? o?.InvCessAmt : 0;
                // A differential percent above zero sends the row down the IGST path below,
                // whatever the POS or supply type.
                var DeficitPercent = o?.DifferentialPercent != null ? o?.DifferentialPercent : 0;

                var _masterContext = SearchTaxPayerDBContext;

                if (s.CurrentColumn.MappingName == "EcomCTIN")
                {
                    var checkdfetch = _masterContext.dbGSTINMasterList.Where(x => x.TPClientId == TaxPayerID && x.GSTIN == EcomCTIN).FirstOrDefault();
                    if (checkdfetch != null)
                    {
                        if (!string.IsNullOrEmpty(checkdfetch.TraderName))
                        {
                            o.EcomCTINTradeName = checkdfetch?.TraderName ?? "";
                        }
                        else
                        {
                            o.EcomCTINTradeName = checkdfetch?.LegalName ?? "";
                        }
                    }
                }

                // The upload flag follows the same action flag and checksum rule as the other
                // grids.
                if (!string.IsNullOrEmpty(Action) && Action != "U" && Action != "N")
                {
                    o.ctlUploadFlag = "";
                }
                else if (!string.IsNullOrEmpty(o.CheckSum))
                {
                    o.ctlUploadFlag = "U";
                }


                // Editing any tax amount or cess re-adds the total from all three tax columns.
                // Nulls count as zero, so a row that holds either IGST or CGST/SGST sums
                // correctly. Example: taxable value 1000, CGST 90, SGST 90 and IGST null give a
                // total of 1180 plus cess.
                if (s.CurrentColumn.MappingName == "IGSTAmt" || s.CurrentColumn.MappingName == "CGSTAmt" || s.CurrentColumn.MappingName == "SGSTAmt" || s.CurrentColumn.MappingName == "InvCessAmt")
                {
                    var IGST = o?.IGSTAmt != null ? o?.IGSTAmt : 0;
                    var CGST = o?.CGSTAmt != null ? o?.CGSTAmt : 0;
                    var SGST = o?.SGSTAmt != null ? o?.SGSTAmt : 0;
                    s.View.GetItemProperties().SetValue(o, TaxableValue + IGST + CGST + SGST + CessValue, "TotalAmount");
                }

                // Editing supply type, rate, taxable value or POS chooses between a single IGST
                // amount and an equal CGST/SGST split. The unused tax columns are set to null, so
                // the sum above stays correct.
                if (s.CurrentColumn.MappingName == "SupplyType" || s.CurrentColumn.MappingName == "Rate" || s.CurrentColumn.MappingName == "TaxableValue" || s.CurrentColumn.MappingName == "POS")
                {
                    // With no POS, the supply type already on the row decides. INTER or a
                    // differential percent gives IGST and leaves the supply type as it is.
                    // Anything else is forced to INTRA.
                    if (string.IsNullOrEmpty(POS.ToString()))
                    {
                        if (SupplyType == "INTER" || DeficitPercent > 0)
                        {
                            s.View.GetItemProperties().SetValue(o, Math.Round((double)TaxableValue * ((double)Rate / 100), 2), "IGSTAmt");
                            s.View.GetItemProperties().SetValue(o, null, "CGSTAmt");
                            s.View.GetItemProperties().SetValue(o, null, "SGSTAmt");
                            s.View.GetItemProperties().SetValue(o, TaxableValue + Math.Round((double)TaxableValue * ((double)Rate / 100), 2) + CessValue, "TotalAmount");
                        }
                        else
                        {
                            // Each half is rounded on its own before the total is built. Example:
                            // 1000 at rate 18 gives CGST 90, SGST 90 and a total of 1180 plus
                            // cess.
                            s.View.GetItemProperties().SetValue(o, "INTRA", "SupplyType");
                            s.View.GetItemProperties().SetValue(o, null, "IGSTAmt");
                            s.View.GetItemProperties().SetValue(o, Math.Round((double)TaxableValue * ((double)Rate / 100) * 0.50, 2), "CGSTAmt");
                            s.View.GetItemProperties().SetValue(o, Math.Round((double)TaxableValue * ((double)Rate / 100) * 0.50, 2), "SGSTAmt");
                            s.View.GetItemProperties().SetValue(o, TaxableValue + Math.Round((double)TaxableValue * ((double)Rate / 100) * 0.50, 2) + Math.Round((double)TaxableValue * ((double)Rate / 100) * 0.50, 2) + CessValue, "TotalAmount");
                        }
                    }
                    else if (GSTIN?.Substring(0, 2) != POS?.ToString()?.Substring(0, 2) || DeficitPercent > 0)
                    {
                        // Reached when the first two characters of GSTIN differ from those of POS,
                        // or a differential percent is set. The supply type becomes INTER and the
                        // full rate goes to IGST. Example: a GSTIN starting 27 and a POS starting
                        // 29 give INTER. A null GSTIN also compares unequal and gives INTER. A POS
                        // shorter than two characters makes Substring throw, and the catch logs
                        // it.
                        s.View.GetItemProperties().SetValue(o, "INTER", "SupplyType");
                        s.View.GetItemProperties().SetValue(o, Math.Round((double)TaxableValue * ((double)Rate / 100), 2), "IGSTAmt");
                        s.View.GetItemProperties().SetValue(o, null, "CGSTAmt");
                        s.View.GetItemProperties().SetValue(o, null, "SGSTAmt");
                        s.View.GetItemProperties().SetValue(o, TaxableValue + Math.Round((double)TaxableValue * ((double)Rate / 100), 2) + CessValue, "TotalAmount");
                    }
                    else
                    {
                        // The first two characters match and there is no differential percent. The
                        // row becomes INTRA, with half the rate each in CGST and SGST and IGST
                        // cleared.
                        s.View.GetItemProperties().SetValue(o, "INTRA", "SupplyType");
                        s.View.GetItemProperties().SetValue(o, null, "IGSTAmt");
                        s.View.GetItemProperties().SetValue(o, Math.Round((double)TaxableValue * ((double)Rate / 100) * 0.50, 2), "CGSTAmt");
                        s.View.GetItemProperties().SetValue(o, Math.Round((double)TaxableValue * ((double)Rate / 100) * 0.50, 2), "SGSTAmt");
                        s.View.GetItemProperties().SetValue(o, TaxableValue + Math.Round((double)TaxableValue * ((double)Rate / 100) * 0.50, 2) + Math.Round((double)TaxableValue * ((double)Rate / 100) * 0.50, 2) + CessValue, "TotalAmount");
                    }
                }
            }
            catch (Exception ex)
            {
                // Logged and swallowed as in the other handlers. Column values already written
                // stay on the row.
                Logger.Error(ex);
            }
        }
    }
}
