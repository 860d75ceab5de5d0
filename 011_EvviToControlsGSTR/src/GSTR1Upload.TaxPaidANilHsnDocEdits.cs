/*
 * Handles the end of a cell edit in the grids for tax-paid amendments, nil supplies, HSN summaries
 * (plain, B2B and B2C) and documents issued, and all six handlers follow the same pattern. Each
 * takes the edited row, resets a non-"U" upload flag to "" and turns the table's tab text black.
 * When the action-flag column was edited, it copies the new flag to rows of the same table whose
 * upload flag is null or "". It then sets the row's upload flag from its action flag and checksum.
 * The tax-paid amendment handler also recomputes the tax split and total, and every handler logs
 * and swallows any exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Media;
using Syncfusion.Data;
using Syncfusion.Data.Extensions;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.Windows.Tools.Controls;
using EvviTo.Core;
using Gstr1 = EvviTo.Core.Gstr1;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR1Upload.xaml
    /// </summary>
    public partial class GSTR1Upload : ApiUCBase
    {
        /// <summary>
        /// Handles an end of edit in the tax-paid amendment grid: it keeps the upload and action
        /// flags in step and, for amount, rate or POS edits, rewrites the IGST, CGST, SGST and
        /// total columns.
        /// </summary>
        private void CurrentCellEndEditTaxPaidAEvent(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                // If the sender is not an SfDataGrid, grid is null and the next line throws, which
                // the catch below logs.
                SfDataGrid grid = sender as SfDataGrid;

                EvviTo.Core.Gstr1.TaxPaidAmedment rowData = null;

                // In cell selection the row comes from the first selected cell, otherwise from the
                // first selected item; an empty selection throws on the [0] index and ends in the
                // catch.
                if (grid.SelectionUnit == GridSelectionUnit.Cell)

                    rowData = (grid.GetSelectedCells()[0].RowData as Gstr1.TaxPaidAmedment);

                else

                    rowData = (grid.SelectedItems[0] as Gstr1.TaxPaidAmedment);

                // A row of another type gives null through the as cast, and the handler does
                // nothing.
                if (rowData == null)
                    return;


                // A row not already marked "U" is reset to "", so a null flag becomes "".
                if ((rowData?.ctlUploadFlag ?? "") != "U")
                {
                    rowData.ctlUploadFlag = "";
                    // Both tabs are reset because this table's rows can show under either tab.
                    TabTxpdOrTxpda.Foreground = Brushes.Black;
                    TabTxpdA.Foreground = Brushes.Black;
                }
                // Each value is read once before any rewrites, with null text becoming "" and null
                // numbers 0, so the sums below never see null.
                string POS = rowData?.POS ?? "";
                string SupplyType = rowData?.SupplyType ?? "";

                String ActionFlag = rowData?.ActionFlag ?? "";
                double Rate = rowData?.Rate ?? 0;
                double AdvanceAdjustedAmount = rowData?.AdvanceAdjustedAmount ?? 0;
                double InvCessAmt = rowData?.InvCessAmt ?? 0;
                double DifferentialPercent = rowData?.DifferentialPercent ?? 0;


                // Only an edit to the action-flag column copies the new flag, and only to rows
                // with the same POS and supply type whose upload flag is null or "".
                if (grid.CurrentColumn.MappingName == "ActionFlag")
                {

                    List<EvviTo.Core.Gstr1.TaxPaidAmedment> myList = new List<Gstr1.TaxPaidAmedment>();

                    // ToList takes a snapshot of the matches, and the loop only changes
                    // ActionFlag, so the filter cannot shift during the loop; the edited row
                    // matches itself when its flag was reset to "" above.
                    myList = new List<Gstr1.TaxPaidAmedment>(DataSource.taxPaidAmedment.Where(x => x.POS == POS && x.SupplyType == SupplyType && string.IsNullOrEmpty(x.ctlUploadFlag)).ToList());
                    for (int i = 0; i < myList.Count; i++)
                    {
                        myList[i].ActionFlag = ActionFlag;
                    }
                }


                // This step runs after the copy so that a row turning "U" here was still "" while
                // the copy filtered; any action flag other than "", "U" or "N" clears the upload
                // flag even on a "U" row.
                if (!string.IsNullOrEmpty(ActionFlag) && ActionFlag != "U" && ActionFlag != "N")
                {
                    rowData.ctlUploadFlag = "";
                }
                else
                if (!string.IsNullOrEmpty(rowData.CheckSum))
                {
                    // With an action flag of "", "U" or "N", a row with a checksum becomes "U";
                    // without a checksum the flag is left as it was.
                    rowData.ctlUploadFlag = "U";
                }
                // The view's item properties write a value by its mapping name, so each column
                // below is set through the grid's view and not straight on the object.
                var items = grid.View.GetItemProperties();

                if (grid.CurrentColumn.MappingName == "IGSTAmt" || grid.CurrentColumn.MappingName == "CGSTAmt" || grid.CurrentColumn.MappingName == "SGSTAmt" || grid.CurrentColumn.MappingName == "InvCessAmt")
                {

                    double IGSTAmt = rowData?.IGSTAmt ?? 0;
                    double CGSTAmt = rowData?.CGSTAmt ?? 0;
                    double SGSTAmt = rowData?.SGSTAmt ?? 0;
                    // The total is the advance adjusted amount plus all three taxes and the cess,
                    // e.g. 1000 + 180 + 0 + 0 + 10 = 1190.
                    items.SetValue(rowData, AdvanceAdjustedAmount + IGSTAmt + CGSTAmt + SGSTAmt + InvCessAmt, "TotalAmount");
                }

                // A change of base, rate or place of supply needs the tax recomputed from
                // AdvanceAdjustedAmount and Rate, which overwrites any hand-typed tax amounts.
                if (grid.CurrentColumn.MappingName == "Rate" || grid.CurrentColumn.MappingName == "AdvanceAdjustedAmount" || grid.CurrentColumn.MappingName == "POS")
                {
                    // With no POS there is no state code to compare, so only DifferentialPercent
                    // chooses between IGST and a CGST/SGST split.
                    if (string.IsNullOrEmpty(POS.ToString()))
                    {
                        if (DifferentialPercent > 0)
                        {

                            // Full rate as IGST, rounded to 2 places: 1000 at rate 18 gives 180,
                            // and CGST and SGST are cleared to null.
                            items.SetValue(rowData, Math.Round(AdvanceAdjustedAmount * (Rate / 100), 2), "IGSTAmt");
                            items.SetValue(rowData, null, "CGSTAmt");
                            items.SetValue(rowData, null, "SGSTAmt");
                            // The total adds the same rounded tax as the IGST column, so 1000 at
                            // 18 with cess 10 gives 1190.
                            items.SetValue(rowData, AdvanceAdjustedAmount + Math.Round((AdvanceAdjustedAmount * (Rate / 100)), 2) + InvCessAmt, "TotalAmount");
                        }

                        else
                        {
                            items.SetValue(rowData, null, "IGSTAmt");
                            // Each half is rounded on its own: 1000 at 18 gives 90 CGST and 90
                            // SGST, for a total of 1000 + 90 + 90 + cess.
                            items.SetValue(rowData, Math.Round(AdvanceAdjustedAmount * (Rate / 100) * 0.5, 2), "CGSTAmt");
                            items.SetValue(rowData, Math.Round(AdvanceAdjustedAmount * (Rate / 100) * 0.5, 2), "SGSTAmt");
                            items.SetValue(rowData, AdvanceAdjustedAmount + Math.Round((AdvanceAdjustedAmount * (Rate / 100)) * 0.5, 2) + Math.Round((AdvanceAdjustedAmount * (Rate / 100)) * 0.5, 2) + InvCessAmt, "TotalAmount");
                        }

                    }

                    else
                      if (GSTIN?.Substring(0, 2) != POS?.ToString()?.Substring(0, 2) || DifferentialPercent > 0)
                    {
                        // IGST applies when the first two characters of GSTIN and POS differ or
                        // DifferentialPercent is above 0; a null GSTIN never equals the POS prefix
                        // and so gives IGST, and a GSTIN or POS shorter than 2 characters throws
                        // in Substring and ends in the catch.
                        items.SetValue(rowData, Math.Round(AdvanceAdjustedAmount * (Rate / 100), 2), "IGSTAmt");
                        items.SetValue(rowData, null, "CGSTAmt");
                        items.SetValue(rowData, null, "SGSTAmt");
                        items.SetValue(rowData, AdvanceAdjustedAmount + Math.Round((AdvanceAdjustedAmount * (Rate / 100)), 2) + InvCessAmt, "TotalAmount");
                    }
                    else
                    {
                        // Same two-character prefix and no differential percent: the rate is split
                        // evenly between CGST and SGST, each half rounded to 2 places.
                        items.SetValue(rowData, null, "IGSTAmt");
                        items.SetValue(rowData, Math.Round(AdvanceAdjustedAmount * (Rate / 100) * 0.5, 2), "CGSTAmt");
                        items.SetValue(rowData, Math.Round(AdvanceAdjustedAmount * (Rate / 100) * 0.5, 2), "SGSTAmt");
                        items.SetValue(rowData, AdvanceAdjustedAmount + Math.Round((AdvanceAdjustedAmount * (Rate / 100)) * 0.5, 2) + Math.Round((AdvanceAdjustedAmount * (Rate / 100)) * 0.5, 2) + InvCessAmt, "TotalAmount");
                    }


                }
            }
            catch (Exception ex)
            {
                // Every failure in this handler, including a missing selection or a short GSTIN or
                // POS, is logged and the edit stays as the grid committed it.
                Logger.Error(ex);
            }
        }


        /// <summary>
        /// Handles an end of edit in the nil-supply grid; it does the flag handling of the tax-paid
        /// handler and recomputes no amounts.
        /// </summary>
        private void CurrentCellEndEditNilEvent(object sender, Syncfusion.UI.Xaml.Grid.CurrentCellEndEditEventArgs e)
        {
            try
            {
                SfDataGrid grid = sender as SfDataGrid;

                EvviTo.Core.Gstr1.NilSupply rowData = null;

                if (grid.SelectionUnit == GridSelectionUnit.Cell)

                    rowData = (grid.GetSelectedCells()[0].RowData as Gstr1.NilSupply);

                else

                    rowData = (grid.SelectedItems[0] as Gstr1.NilSupply);

                if (rowData == null)
                    return;


                // A null upload flag counts as "", so any row not already "U" is reset and the nil
                // tab turns black.
                if ((rowData?.ctlUploadFlag ?? "") != "U")
                {
                    rowData.ctlUploadFlag = "";
                    TabNIL.Foreground = Brushes.Black;
                }

                String ActionFlag = rowData?.ActionFlag ?? "";


                // No key filter is applied here, so a new action flag is copied to every nil row
                // whose upload flag is null or "".
                if (grid.CurrentColumn.MappingName == "ActionFlag")
                {

                    List<EvviTo.Core.Gstr1.NilSupply> myList = new List<Gstr1.NilSupply>();

                    // The filter has no key, so one action-flag edit can change many nil rows,
                    // including the edited one once its flag is "".
                    myList = new List<Gstr1.NilSupply>(DataSource.Nil.Where(x => string.IsNullOrEmpty(x.ctlUploadFlag)).ToList());
                    for (int i = 0; i < myList.Count; i++)
                    {
                        myList[i].ActionFlag = ActionFlag;
                    }
                }


                // As in the tax-paid handler, the flag is set after the copy: a flag other than
                // "", "U" or "N" clears the upload flag, otherwise a non-empty checksum sets it to
                // "U".
                if (!string.IsNullOrEmpty(ActionFlag) && ActionFlag != "U" && ActionFlag != "N")
                {
                    rowData.ctlUploadFlag = "";
                }
                else
                if (!string.IsNullOrEmpty(rowData.CheckSum))
                {
                    rowData.ctlUploadFlag = "U";
                }
            }
            catch (Exception ex)
            {
                // Any failure, such as an empty selection, is logged and swallowed.
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Handles an end of edit in the HSN summary grid with the same flag handling as the
        /// nil-supply handler, using the HsnSac rows.
        /// </summary>
        private void CurrentCellEndEditHSNEvent(object sender, Syncfusion.UI.Xaml.Grid.CurrentCellEndEditEventArgs e)
        {
            try
            {
                SfDataGrid grid = sender as SfDataGrid;

                EvviTo.Core.Gstr1.HsnSummary rowData = null;

                if (grid.SelectionUnit == GridSelectionUnit.Cell)

                    rowData = (grid.GetSelectedCells()[0].RowData as Gstr1.HsnSummary);

                else

                    rowData = (grid.SelectedItems[0] as Gstr1.HsnSummary);

                if (rowData == null)
                    return;


                if ((rowData?.ctlUploadFlag ?? "") != "U")
                {
                    rowData.ctlUploadFlag = "";
                    // This table's tab is TabHSN, which the B2B and B2C HSN handlers also reset.
                    TabHSN.Foreground = Brushes.Black;
                }

                String ActionFlag = rowData?.ActionFlag ?? "";


                // As in the other tables, the flag is copied to rows whose flag is null or "", not
                // to rows already marked "U".
                if (grid.CurrentColumn.MappingName == "ActionFlag")
                {

                    List<EvviTo.Core.Gstr1.HsnSummary> myList = new List<Gstr1.HsnSummary>();

                    // Like the nil table, the copy has no key filter and covers all HsnSac rows
                    // with an empty upload flag.
                    myList = new List<Gstr1.HsnSummary>(DataSource.HsnSac.Where(x => string.IsNullOrEmpty(x.ctlUploadFlag)).ToList());
                    for (int i = 0; i < myList.Count; i++)
                    {
                        myList[i].ActionFlag = ActionFlag;
                    }
                }


                // The upload flag is set after the copy, so the copy sees this row as "" even when
                // it becomes "U" here.
                if (!string.IsNullOrEmpty(ActionFlag) && ActionFlag != "U" && ActionFlag != "N")
                {
                    rowData.ctlUploadFlag = "";
                }
                else
                if (!string.IsNullOrEmpty(rowData.CheckSum))
                {
                    rowData.ctlUploadFlag = "U";
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Handles an end of edit in the HSN B2B grid; it matches the HSN handler but reads and
        /// updates HsnB2BSummary rows.
        /// </summary>
        private void CurrentCellEndEditHSNB2BEvent(object sender, Syncfusion.UI.Xaml.Grid.CurrentCellEndEditEventArgs e)
        {
            try
            {
                SfDataGrid grid = sender as SfDataGrid;

                EvviTo.Core.Gstr1.HsnB2BSummaryDetail rowData = null;

                if (grid.SelectionUnit == GridSelectionUnit.Cell)

                    rowData = (grid.GetSelectedCells()[0].RowData as Gstr1.HsnB2BSummaryDetail);

                else

                    rowData = (grid.SelectedItems[0] as Gstr1.HsnB2BSummaryDetail);

                if (rowData == null)
                    return;


                if ((rowData?.ctlUploadFlag ?? "") != "U")
                {
                    rowData.ctlUploadFlag = "";
                    // B2B HSN edits also reset the shared HSN tab to black.
                    TabHSN.Foreground = Brushes.Black;
                }

                String ActionFlag = rowData?.ActionFlag ?? "";


                // The flag is copied only to B2B HSN rows whose flag is null or "".
                if (grid.CurrentColumn.MappingName == "ActionFlag")
                {

                    List<EvviTo.Core.Gstr1.HsnB2BSummaryDetail> myList = new List<Gstr1.HsnB2BSummaryDetail>();

                    // The copy reaches only HsnB2BSummary rows and not the plain or B2C HSN lists.
                    myList = new List<Gstr1.HsnB2BSummaryDetail>(DataSource.HsnB2BSummary.Where(x => string.IsNullOrEmpty(x.ctlUploadFlag)).ToList());
                    for (int i = 0; i < myList.Count; i++)
                    {
                        myList[i].ActionFlag = ActionFlag;
                    }
                }


                // A flag other than "", "U" or "N" clears the upload flag; otherwise a row with a
                // checksum becomes "U".
                if (!string.IsNullOrEmpty(ActionFlag) && ActionFlag != "U" && ActionFlag != "N")
                {
                    rowData.ctlUploadFlag = "";
                }
                else
                if (!string.IsNullOrEmpty(rowData.CheckSum))
                {
                    rowData.ctlUploadFlag = "U";
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Handles an end of edit in the HSN B2C grid; it matches the B2B handler but works on
        /// HsnB2CSummary rows.
        /// </summary>
        private void CurrentCellEndEditHSNB2CEvent(object sender, Syncfusion.UI.Xaml.Grid.CurrentCellEndEditEventArgs e)
        {
            try
            {
                SfDataGrid grid = sender as SfDataGrid;

                EvviTo.Core.Gstr1.HsnB2CSummaryDetail rowData = null;

                if (grid.SelectionUnit == GridSelectionUnit.Cell)

                    rowData = (grid.GetSelectedCells()[0].RowData as Gstr1.HsnB2CSummaryDetail);

                else

                    rowData = (grid.SelectedItems[0] as Gstr1.HsnB2CSummaryDetail);

                if (rowData == null)
                    return;


                if ((rowData?.ctlUploadFlag ?? "") != "U")
                {
                    rowData.ctlUploadFlag = "";
                    // B2C HSN edits also turn the shared HSN tab black.
                    TabHSN.Foreground = Brushes.Black;
                }

                String ActionFlag = rowData?.ActionFlag ?? "";


                // The flag is copied only to B2C HSN rows whose flag is null or "".
                if (grid.CurrentColumn.MappingName == "ActionFlag")
                {

                    List<EvviTo.Core.Gstr1.HsnB2CSummaryDetail> myList = new List<Gstr1.HsnB2CSummaryDetail>();

                    // The copy reaches only HsnB2CSummary rows whose upload flag is null or "".
                    myList = new List<Gstr1.HsnB2CSummaryDetail>(DataSource.HsnB2CSummary.Where(x => string.IsNullOrEmpty(x.ctlUploadFlag)).ToList());
                    for (int i = 0; i < myList.Count; i++)
                    {
                        myList[i].ActionFlag = ActionFlag;
                    }
                }


                // The upload flag is set last, after the copy, in the same way as in the other
                // handlers.
                if (!string.IsNullOrEmpty(ActionFlag) && ActionFlag != "U" && ActionFlag != "N")
                {
                    rowData.ctlUploadFlag = "";
                }
                else
                if (!string.IsNullOrEmpty(rowData.CheckSum))
                {
                    rowData.ctlUploadFlag = "U";
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Handles an end of edit in the documents-issued grid; unlike the nil and HSN handlers,
        /// the flag copy is keyed by document number.
        /// </summary>
        private void CurrentCellEndEditDocIssueEvent(object sender, Syncfusion.UI.Xaml.Grid.CurrentCellEndEditEventArgs e)
        {
            try
            {
                SfDataGrid grid = sender as SfDataGrid;

                EvviTo.Core.Gstr1.DocumentIssued rowData = null;

                if (grid.SelectionUnit == GridSelectionUnit.Cell)

                    rowData = (grid.GetSelectedCells()[0].RowData as Gstr1.DocumentIssued);

                else

                    rowData = (grid.SelectedItems[0] as Gstr1.DocumentIssued);

                if (rowData == null)
                    return;

                // No null coalescing is needed: null is also not "U", so a null flag becomes ""
                // just as in the other handlers.
                if (rowData.ctlUploadFlag != "U")
                {
                    rowData.ctlUploadFlag = "";
                    TabDoc.Foreground = Brushes.Black;
                }

                String ActionFlag = rowData?.ActionFlag ?? "";
                // A null document number is read as 0 for the match below.
                int DocNo = rowData?.DocumentNo ?? 0;

                // The flag is copied to rows with the same document number whose upload flag is
                // null or "".
                if (grid.CurrentColumn.MappingName == "ActionFlag")
                {

                    List<EvviTo.Core.Gstr1.DocumentIssued> myList = new List<Gstr1.DocumentIssued>();

                    // Only rows with the same document number and an empty upload flag receive the
                    // flag, so other documents keep their own action flags.
                    myList = new List<Gstr1.DocumentIssued>(DataSource.DocIssued.Where(x => x.DocumentNo == DocNo && string.IsNullOrEmpty(x.ctlUploadFlag)).ToList());
                    for (int i = 0; i < myList.Count; i++)
                    {
                        myList[i].ActionFlag = ActionFlag;
                    }
                }


                // The upload flag is set after the copy: a flag other than "", "U" or "N" clears
                // it, otherwise a non-empty checksum sets it to "U".
                if (!string.IsNullOrEmpty(ActionFlag) && ActionFlag != "U" && ActionFlag != "N")
                {
                    rowData.ctlUploadFlag = "";
                }
                else
                if (!string.IsNullOrEmpty(rowData.CheckSum))
                {
                    rowData.ctlUploadFlag = "U";
                }
            }
            catch (Exception ex)
            {
                // Any failure, including an empty selection or a non-grid sender, is logged and
                // swallowed.
                Logger.Error(ex);
            }
        }
    }

}
