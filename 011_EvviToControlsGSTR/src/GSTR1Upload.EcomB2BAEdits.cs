/*
 * Keeps the e-commerce B2B amendment grid consistent after a cell edit and filters the
 * sfEcomUrp2bainv grid from two buttons. The edit handler finds the edited row and refills the
 * STIN or RTIN trade name from the taxpayer's GSTIN master list. It copies an edited ActionFlag to
 * matching rows and sets or clears ctlUploadFlag. It then recomputes TotalAmount, or the
 * IGST/CGST/SGST split and SupplyType, depending on which column changed. The button handlers
 * clear grouping and filters, then show either only "V" rows or all rows.
 */
using System;
using System.Collections.Generic;
using System.IO.Compression;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using EvviTo.Core;
using Syncfusion.Data;
using Syncfusion.Data.Extensions;
using Syncfusion.UI.Xaml.Grid;
using static EvviTo.Core.Gstr1;
using EvviTo.API;
using Path = System.Windows.Shapes.Path;
using Point = System.Windows.Point;
using static EvviTo.Core.SharedModel;
using System.Data;
using System.Data.Entity;
using Newtonsoft.Json.Linq;
using Syncfusion.Windows.Shared;
using Syncfusion.XlsIO;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using GenerateUDIN;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR1Upload.xaml
    /// </summary>
    public partial class GSTR1Upload : ApiUCBase
    {
        /// <summary>
        /// Runs after a cell edit is committed, so the row already holds the new value. Any
        /// exception, including an empty selection making the [0] index throw, is logged and the
        /// edit stays as typed without recalculation.
        /// </summary>
        private void CurrentCellEndEditEcomB2BAEvent(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {

                if (sender is SfDataGrid sg)
                {
                    DBEcomB2baDetail? row;
                    // The row comes from the first selected cell or the first selected item,
                    // depending on the grid's selection unit.
                    if (sg.SelectionUnit == GridSelectionUnit.Cell)
                    {
                        row = sg.GetSelectedCells()[0].RowData as DBEcomB2baDetail;
                    }
                    else
                    {
                        row = sg.SelectedItems[0] as DBEcomB2baDetail;
                    }

                    if (row == null)
                        return;
                    // A row not flagged "U" has its flag reset to "" (a null flag becomes ""), and
                    // the three tab headers are set back to black.
                    if ((row?.ctlUploadFlag ?? "") != "U")
                    {
                        row!.ctlUploadFlag = "";
                        tabEcomB2ba.Foreground = Brushes.Black;
                        TabEcomA.Foreground = Brushes.Black;
                        TabEcomOrEcomA.Foreground = Brushes.Black;
                    }

                    // These values are read once, before any recalculation, so every branch below
                    // works from the row as the user left it.
                    string STIN = row?.STIN ?? "";
                    string RTIN = row?.RTIN ?? "";
                    string R_ActionFlag = row?.ActionFlag ?? "";
                    string InvNo = row?.InvNo ?? "";
                    string POS = row?.POS ?? "";
                    string InvType = row?.InvoiceType ?? "";
                    var contxt = SearchTaxPayerDBContext;
                    if (sg.CurrentColumn.MappingName == "STIN")
                    {
                        // Only the current TaxPayerID's entries are searched, and the first match
                        // is used. TraderName is preferred and LegalName is the fallback. With no
                        // match, the existing STINTradeName is left unchanged.
                        GSTINMasterList? tpClient = contxt.dbGSTINMasterList.Where(x => x.TPClientId == TaxPayerID && x.GSTIN == STIN).FirstOrDefault();
                        if (tpClient != null)
                        {
                            if (!string.IsNullOrEmpty(tpClient.TraderName))
                            {
                                row!.STINTradeName = tpClient?.TraderName ?? "";
                            }
                            else
                            {
                                row!.STINTradeName = tpClient?.LegalName ?? "";
                            }
                        }
                    }
                    if (sg.CurrentColumn.MappingName == "RTIN")
                    {
                        // Same lookup as for STIN, filling RTINTradeName from the RTIN just
                        // entered.
                        GSTINMasterList? tpClient = contxt.dbGSTINMasterList.Where(x => x.TPClientId == TaxPayerID && x.GSTIN == RTIN).FirstOrDefault();
                        if (tpClient != null)
                        {
                            if (!string.IsNullOrEmpty(tpClient.TraderName))
                            {
                                row!.RTINTradeName = tpClient?.TraderName ?? "";
                            }
                            else
                            {
                                row!.RTINTradeName = tpClient?.LegalName ?? "";
                            }
                        }
                    }
                    if (sg.CurrentColumn.MappingName == "ActionFlag")
                    {
                        List<DBEcomB2baDetail> lstRec = new List<DBEcomB2baDetail>();
                        // Copies the new ActionFlag to every row with the same STIN, RTIN and
                        // InvNo whose ctlUploadFlag is null or "", the latter including rows
                        // reset by an edit. Rows marked "U" are left alone.
                        lstRec = new List<DBEcomB2baDetail>((DataSource).EcomB2baDetail.Where(x => x.STIN == STIN && x.RTIN == RTIN && x.InvNo == InvNo && string.IsNullOrEmpty(x.ctlUploadFlag)).ToList());
                        for (int icounter = 0; icounter < lstRec.Count; icounter++)
                        {
                            lstRec[icounter].ActionFlag = R_ActionFlag;
                        }
                    }
                    // Runs after every edit, not only ActionFlag edits. Any flag other than empty,
                    // "U" or "N" clears ctlUploadFlag, even on a row flagged "U". Otherwise a row
                    // with a non-empty Checksum is marked "U", and one without keeps the flag set
                    // above.
                    if (!(string.IsNullOrEmpty(R_ActionFlag) || R_ActionFlag == "U" || R_ActionFlag == "N"))
                    {
                        row!.ctlUploadFlag = "";
                    }
                    else if (!string.IsNullOrEmpty(row!.Checksum))
                    {
                        row!.ctlUploadFlag = "U";
                    }
                    Double DCRate = row?.Rate ?? 0;
                    Double DCTaxableValue = row?.TaxableValue ?? 0;
                    Double DCInvCessAmt = row?.InvCessAmt ?? 0;

                    // Editing a tax or cess amount only re-adds TotalAmount and keeps the typed
                    // amounts. For example, taxable 1000, IGST 180 and cess 5 give 1185.
                    if (sg.CurrentColumn.MappingName == "IGSTAmt" || sg.CurrentColumn.MappingName == "CGSTAmt" || sg.CurrentColumn.MappingName == "SGSTAmt" || sg.CurrentColumn.MappingName == "InvCessAmt")
                    {

                        Double DCIGSTAmt = row?.IGSTAmt ?? 0;
                        Double DCCGSTAmt = row?.CGSTAmt ?? 0;
                        Double DCSGSTAmt = row?.SGSTAmt ?? 0;
                        sg.View.GetItemProperties().SetValue(row, DCTaxableValue + DCIGSTAmt + DCCGSTAmt + DCSGSTAmt + DCInvCessAmt, "TotalAmount");
                    }

                    // Editing any of these columns recomputes the tax split from TaxableValue and
                    // Rate, overwriting hand-entered tax amounts. Cess is carried into the total
                    // unchanged. Values are written through the view's item properties, so the
                    // grid shows them.
                    if (sg.CurrentColumn.MappingName == "InvoiceType" || sg.CurrentColumn.MappingName == "Rate" || sg.CurrentColumn.MappingName == "TaxableValue" || sg.CurrentColumn.MappingName == "STIN" || sg.CurrentColumn.MappingName == "RTIN" || sg.CurrentColumn.MappingName == "POS")
                    {


                        // These two invoice types always take the whole tax as IGST, with no state
                        // comparison. For example, 1000 at 18% gives IGST 180 and a total of 1180
                        // plus cess.
                        if (InvType == "SEWP" || InvType == "SEWOP")
                        {
                            sg.View.GetItemProperties().SetValue(row, Math.Round(DCTaxableValue * (DCRate / 100), 2), "IGSTAmt");
                            sg.View.GetItemProperties().SetValue(row, null, "CGSTAmt");
                            sg.View.GetItemProperties().SetValue(row, null, "SGSTAmt");
                            sg.View.GetItemProperties().SetValue(row, DCTaxableValue + Math.Round(DCTaxableValue * (DCRate / 100), 2) + DCInvCessAmt, "TotalAmount");
                            sg.View.GetItemProperties().SetValue(row, "INTER", "SupplyType");
                        }
                        else if (InvType == "DE")
                        {
                            // For "DE", the first two characters of STIN are compared with those
                            // of POS. A difference means inter-state; an empty STIN falls to the
                            // intra-state split.
                            if (!string.IsNullOrEmpty(STIN) && STIN.Substring(0, 2) != POS.ToString()?.Substring(0, 2))
                            {
                                sg.View.GetItemProperties().SetValue(row, Math.Round(DCTaxableValue * (DCRate / 100), 2), "IGSTAmt");
                                sg.View.GetItemProperties().SetValue(row, null, "CGSTAmt");
                                sg.View.GetItemProperties().SetValue(row, null, "SGSTAmt");
                                sg.View.GetItemProperties().SetValue(row, DCTaxableValue + Math.Round(DCTaxableValue * (DCRate / 100), 2) + DCInvCessAmt, "TotalAmount");
                                sg.View.GetItemProperties().SetValue(row, "INTER", "SupplyType");
                            }
                            else
                            {
                                // The intra-state split halves the tax and rounds each half
                                // separately. For example, 1000 at 18% gives CGST 90 and SGST 90,
                                // for a total of 1180 plus cess.
                                sg.View.GetItemProperties().SetValue(row, null, "IGSTAmt");
                                sg.View.GetItemProperties().SetValue(row, Math.Round((DCTaxableValue * (DCRate / 100)) * .5, 2), "CGSTAmt");
                                sg.View.GetItemProperties().SetValue(row, Math.Round((DCTaxableValue * (DCRate / 100)) * .5, 2), "SGSTAmt");
                                sg.View.GetItemProperties().SetValue(row, DCTaxableValue + Math.Round((DCTaxableValue * (DCRate / 100)) * .5, 2) + Math.Round((DCTaxableValue * (DCRate / 100)) * .5, 2) + DCInvCessAmt, "TotalAmount");
                                sg.View.GetItemProperties().SetValue(row, "INTRA", "SupplyType");
                            }
                        }
                        else
                        {
                            // For every other invoice type, the comparison partner depends on POS:
                            // with POS empty, the GSTIN member is compared against RTIN instead.
                            if (string.IsNullOrEmpty(POS.ToString()))
                            {
                                // When GSTIN or RTIN is empty, the intra-state split is used.
                                if (!string.IsNullOrEmpty(GSTIN) && !string.IsNullOrEmpty(RTIN) && GSTIN.Substring(0, 2) != RTIN?.ToString()?.Substring(0, 2))
                                {
                                    sg.View.GetItemProperties().SetValue(row, Math.Round(DCTaxableValue * (DCRate / 100), 2), "IGSTAmt");
                                    sg.View.GetItemProperties().SetValue(row, null, "CGSTAmt");
                                    sg.View.GetItemProperties().SetValue(row, null, "SGSTAmt");
                                    sg.View.GetItemProperties().SetValue(row, DCTaxableValue + Math.Round(DCTaxableValue * (DCRate / 100), 2) + DCInvCessAmt, "TotalAmount");
                                    sg.View.GetItemProperties().SetValue(row, "INTER", "SupplyType");
                                }
                                else
                                {
                                    sg.View.GetItemProperties().SetValue(row, null, "IGSTAmt");
                                    sg.View.GetItemProperties().SetValue(row, Math.Round((DCTaxableValue * (DCRate / 100)) * .5, 2), "CGSTAmt");
                                    sg.View.GetItemProperties().SetValue(row, Math.Round((DCTaxableValue * (DCRate / 100)) * .5, 2), "SGSTAmt");
                                    sg.View.GetItemProperties().SetValue(row, DCTaxableValue + Math.Round((DCTaxableValue * (DCRate / 100)) * .5, 2) + Math.Round((DCTaxableValue * (DCRate / 100)) * .5, 2) + DCInvCessAmt, "TotalAmount");
                                    sg.View.GetItemProperties().SetValue(row, "INTRA", "SupplyType");
                                }
                            }
                            else
                            {
                                // With POS set, the first two characters of the GSTIN member are
                                // compared with POS; an empty GSTIN gives the intra-state split.
                                if (!string.IsNullOrEmpty(GSTIN) && GSTIN?.Substring(0, 2) != POS.ToString()?.Substring(0, 2))
                                {
                                    sg.View.GetItemProperties().SetValue(row, Math.Round(DCTaxableValue * (DCRate / 100), 2), "IGSTAmt");
                                    sg.View.GetItemProperties().SetValue(row, null, "CGSTAmt");
                                    sg.View.GetItemProperties().SetValue(row, null, "SGSTAmt");
                                    sg.View.GetItemProperties().SetValue(row, DCTaxableValue + Math.Round(DCTaxableValue * (DCRate / 100), 2) + DCInvCessAmt, "TotalAmount");
                                    sg.View.GetItemProperties().SetValue(row, "INTER", "SupplyType");
                                }
                                else
                                {
                                    sg.View.GetItemProperties().SetValue(row, null, "IGSTAmt");
                                    sg.View.GetItemProperties().SetValue(row, Math.Round((DCTaxableValue * (DCRate / 100)) * .5, 2), "CGSTAmt");
                                    sg.View.GetItemProperties().SetValue(row, Math.Round((DCTaxableValue * (DCRate / 100)) * .5, 2), "SGSTAmt");
                                    sg.View.GetItemProperties().SetValue(row, DCTaxableValue + Math.Round((DCTaxableValue * (DCRate / 100)) * .5, 2) + Math.Round((DCTaxableValue * (DCRate / 100)) * .5, 2) + DCInvCessAmt, "TotalAmount");
                                    sg.View.GetItemProperties().SetValue(row, "INTRA", "SupplyType");
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are only logged; the grid keeps whatever values were already written
                // before the failure.
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Narrows sfEcomUrp2bainv to rows whose ctlUploadFlag equals "V".
        /// </summary>
        private async void btnEcomUrp2baErrorRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // When validation has not run, the message is shown but the filter below is still
                // applied.
                if (!blnDataValidationCompleted)
                {
                    MessageBox.Show("First Validated the data using Validate Data button then use this button to view all errors.");
                }
                // Grouping and any earlier filters are removed first, so the "V" predicate is the
                // only one left.
                sfEcomUrp2bainv.GroupColumnDescriptions.Clear();
                sfEcomUrp2bainv.ClearFilters();
                sfEcomUrp2bainv.Columns["ctlUploadFlag"].FilterPredicates.Add(new FilterPredicate()
                {
                    FilterType = FilterType.Equals,
                    FilterValue = "V",
                });

                // The predicate takes effect only once the view's filter is refreshed; the short
                // delay then yields back to the UI before the handler ends.
                sfEcomUrp2bainv.View.RefreshFilter();
                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }
        /// <summary>
        /// Restores sfEcomUrp2bainv to every row by removing grouping and all column filters,
        /// including the "V" filter set by the error-record button.
        /// </summary>
        private async void btnEcomUrp2baAllRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                sfEcomUrp2bainv.GroupColumnDescriptions.Clear();
                sfEcomUrp2bainv.ClearFilters();
                sfEcomUrp2bainv.View.RefreshFilter();
                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }
    }
}
