/*
 * Recalculates a row in four GSTR-1 entry grids (B2CSA, CDNR, CDNRA and CDNUR) each time one of
 * their cells leaves edit mode. Each handler takes the edited row from the grid selection. Unless
 * the row's upload flag is "U", it clears that flag and resets the tab headers to black, then sets
 * the flag back to "U" when the row has a checksum and its action flag is empty, "U" or "N". What
 * else runs depends on the grid and the edited column: a trade-name lookup in the taxpayer's GSTIN
 * master list, copying the action flag to matching rows in the shared DataSource collections, and
 * recomputing IGST, CGST, SGST and total amount. Each handler logs any exception and swallows it.
 */
#region "References"
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Runtime.CompilerServices;
using EvviTo.Core;
using Syncfusion.Pdf;
using System.IO;
using System.Drawing;
using Syncfusion.Data.Extensions;
using System.Windows.Media;
using Syncfusion.Pdf.Graphics;
using Path = System.IO.Path;
using Size = System.Drawing.Size;
using System.Windows.Resources;
using Syncfusion.UI.Xaml.Grid;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using Colors = System.Windows.Media.Colors;
using Color = System.Windows.Media.Color;
using Brushes = System.Windows.Media.Brushes;
using Image = System.Drawing.Image;
using Point = System.Drawing.Point;
using EvviTo.Controls.Common;
using Syncfusion.Pdf.Grid;
using static EvviTo.Core.SharedModel;
using static EvviTo.Core.Gstr1;
#endregion "References"

namespace EvviTo.Controls.GSTR
{
    #region "Class GSTR1Upload"

    public partial class GSTR1Upload : ApiUCBase
    {

        #region "Methods"

        /// <summary>
        /// Handles the end of an edit in the B2CSA grid. An EcomCTIN edit fills the trade name. An
        /// edit to one of the four tax amounts recomputes only the total. An edit to SupplyType,
        /// Rate, TaxableValue or POS picks a supply type and re-derives the whole tax split from
        /// the rate.
        /// </summary>
        private void CurrentCellEndEditB2CSAEvent(Object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                var dataGrid = sender as SfDataGrid;
                B2CSAInv data = null;

                // In cell selection mode the edited row is the row of the first selected cell;
                // otherwise it is the first selected item. If neither is a B2CSAInv, the handler
                // returns before changing anything.
                if (dataGrid.SelectionUnit == GridSelectionUnit.Cell)
                {
                    data = dataGrid.GetSelectedCells()[0].RowData as B2CSAInv;
                }
                else
                {
                    data = (dataGrid.SelectedItems)[0] as B2CSAInv;
                }

                if (data == null)
                    return;

                // This first pass clears any upload flag other than "U" and turns both tab headers
                // black. The action-flag check further down may then set the flag back to "U".
                if ((data?.ctlUploadFlag ?? "") != "U")
                {
                    data.ctlUploadFlag = "";
                    TabB2CSOrB2CSA.Foreground = Brushes.Black;
                    TabB2CSA.Foreground = Brushes.Black;
                }

                // These values are read once, before any SetValue call below, so every formula in
                // this handler uses them. Missing numbers count as 0, so a row with no rate gets
                // zero tax and a total equal to taxable value plus cess.
                var Pos = data?.POS ?? "";
                var EcomCTIN = data?.EcomCTIN ?? "";
                var SupplyType = data?.SupplyType ?? "";
                var ActionFlag = data?.ActionFlag ?? "";
                double rate = data?.Rate ?? 0;
                double TaxableValue = data?.TaxableValue ?? 0;
                double cess = data?.InvCessAmt ?? 0;
                double DiffPercent = data?.DifferentialPercent ?? 0;

                var db = SearchTaxPayerDBContext;

                if (dataGrid.CurrentColumn.MappingName == "EcomCTIN")
                {
                    // Looks up the entered e-commerce GSTIN for the current taxpayer. A non-empty
                    // trader name is used first and the legal name is the fallback. If nothing
                    // matches, the trade name keeps its old value.
                    GSTINMasterList GstinData = db.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN == EcomCTIN);
                    if (GstinData != null)
                    {
                        if (!string.IsNullOrEmpty(GstinData.TraderName))
                        {
                            data.EcomCTINTradeName = GstinData?.TraderName ?? "";
                        }
                        else
                        {
                            data.EcomCTINTradeName = GstinData?.LegalName ?? "";
                        }
                    }
                }
                // An action flag other than "", "U" or "N" always leaves the upload flag empty.
                // Otherwise a row with a checksum is marked "U". For example, a row with a
                // checksum and action flag "N" ends up "U", while the same row with any other
                // non-empty flag ends up "".
                if (!string.IsNullOrEmpty(ActionFlag) && ActionFlag != "U" && ActionFlag != "N")
                {
                    data.ctlUploadFlag = "";
                }
                else if (!string.IsNullOrEmpty(data.CheckSum))
                {
                    data.ctlUploadFlag = "U";
                }
                // When a tax amount is typed by hand, the total simply sums the amounts as entered
                // and nothing is recomputed from the rate. For example, taxable 1000 with a typed
                // IGST of 170 and cess 10 gives a total of 1180.
                if (dataGrid.CurrentColumn.MappingName == "IGSTAmt" || dataGrid.CurrentColumn.MappingName == "CGSTAmt" || dataGrid.CurrentColumn.MappingName == "SGSTAmt" || dataGrid.CurrentColumn.MappingName == "InvCessAmt")
                {
                    double igst = data?.IGSTAmt ?? 0;
                    double cgst = data?.CGSTAmt ?? 0;
                    double sgst = data?.SGSTAmt ?? 0;

                    dataGrid.View.GetItemProperties().SetValue(data, TaxableValue + igst + cgst + sgst + cess, "TotalAmount");
                }
                // An edit to any of these four columns discards hand-typed tax amounts and
                // rebuilds them from TaxableValue and Rate. Cess is carried into the total
                // unchanged.
                if (dataGrid.CurrentColumn.MappingName == "SupplyType" || dataGrid.CurrentColumn.MappingName == "Rate" || dataGrid.CurrentColumn.MappingName == "TaxableValue" || dataGrid.CurrentColumn.MappingName == "POS")
                {
                    // With no place of supply, the stored SupplyType decides the branch. A
                    // positive differential percent forces IGST. That percent only acts as a
                    // switch here and never scales the rate.
                    if (string.IsNullOrEmpty(Pos.ToString()))
                    {
                        // Example: taxable 1000 at rate 18 gives IGST 180, with CGST and SGST
                        // cleared, and a total of 1180 plus cess.
                        if (SupplyType == "INTER" || DiffPercent > 0)
                        {
                            dataGrid.View.GetItemProperties().SetValue(data, Math.Round((TaxableValue * (rate / 100)), 2), "IGSTAmt");
                            dataGrid.View.GetItemProperties().SetValue(data, null, "CGSTAmt");
                            dataGrid.View.GetItemProperties().SetValue(data, null, "SGSTAmt");
                            dataGrid.View.GetItemProperties().SetValue(data, TaxableValue + (Math.Round(TaxableValue * (rate / 100), 2)) + cess, "TotalAmount");
                        }
                        else
                        {
                            // Reached when SupplyType is anything but "INTER" and there is no
                            // differential percent, so a blank supply type is set to "INTRA" here.
                            dataGrid.View.GetItemProperties().SetValue(data, "INTRA", "SupplyType");
                            dataGrid.View.GetItemProperties().SetValue(data, null, "IGSTAmt");
                            dataGrid.View.GetItemProperties().SetValue(data, Math.Round((TaxableValue * (rate / 100) * 0.5), 2), "CGSTAmt");
                            dataGrid.View.GetItemProperties().SetValue(data, Math.Round((TaxableValue * (rate / 100) * 0.5), 2), "SGSTAmt");
                            dataGrid.View.GetItemProperties().SetValue(data, TaxableValue + (Math.Round(TaxableValue * (rate / 100) * 0.5, 2)) + (Math.Round(TaxableValue * (rate / 100) * 0.5, 2)) + cess, "TotalAmount");
                        }
                    }
                    else if (this.GSTIN?.Substring(0, 2) != Pos?.ToString()?.Substring(0, 2) || DiffPercent > 0)
                    {
                        dataGrid.View.GetItemProperties().SetValue(data, "INTER", "SupplyType");
                        dataGrid.View.GetItemProperties().SetValue(data, Math.Round((TaxableValue * (rate / 100)), 2), "IGSTAmt");
                        dataGrid.View.GetItemProperties().SetValue(data, null, "CGSTAmt");
                        dataGrid.View.GetItemProperties().SetValue(data, null, "SGSTAmt");
                        dataGrid.View.GetItemProperties().SetValue(data, TaxableValue + (Math.Round(TaxableValue * (rate / 100), 2)) + cess, "TotalAmount");
                    }
                    else
                    {
                        // Each half is rounded separately before it is added to the total. For
                        // example, taxable 333.33 at rate 5 gives 16.6665 of tax, 8.33 each for
                        // CGST and SGST, and a total of 349.99 plus cess.
                        dataGrid.View.GetItemProperties().SetValue(data, "INTRA", "SupplyType");
                        dataGrid.View.GetItemProperties().SetValue(data, null, "IGSTAmt");
                        dataGrid.View.GetItemProperties().SetValue(data, Math.Round((TaxableValue * (rate / 100) * 0.5), 2), "CGSTAmt");
                        dataGrid.View.GetItemProperties().SetValue(data, Math.Round((TaxableValue * (rate / 100) * 0.5), 2), "SGSTAmt");
                        dataGrid.View.GetItemProperties().SetValue(data, TaxableValue + (Math.Round(TaxableValue * (rate / 100) * 0.5, 2)) + (Math.Round(TaxableValue * (rate / 100) * 0.5, 2)) + cess, "TotalAmount");
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception in the handler is logged and not rethrown, so values already
                // written to the row before the failure stay in place.
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Handles the end of an edit in the CDNR grid. The steps follow the B2CSA handler, but the
        /// counterparty GSTIN (CGSTIN) takes the place of POS, no SupplyType is written, and two
        /// extra steps apply: action flags are copied across rows of one note, and CDNApplicableTo
        /// gets a default.
        /// </summary>
        private void CurrentCellEndEdiCDNREvent(Object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                var dataGrid = sender as SfDataGrid;
                CreditDebitRegistredDealer data = null;

                if (dataGrid.SelectionUnit == GridSelectionUnit.Cell)
                {
                    data = dataGrid.GetSelectedCells()[0].RowData as CreditDebitRegistredDealer;
                }
                else
                {
                    data = (dataGrid.SelectedItems)[0] as CreditDebitRegistredDealer;
                }

                if (data == null)
                    return;

                // As in the other handlers, any upload flag other than "U" is cleared and the CDNR
                // tab headers are turned black before anything else runs.
                if ((data?.ctlUploadFlag ?? "") != "U")
                {
                    data.ctlUploadFlag = "";
                    TabCDNROrCDNRA.Foreground = Brushes.Black;
                    TabCDNR.Foreground = Brushes.Black;
                }

                var CTIN = data?.CGSTIN ?? "";
                var Notenum = data?.NoteNum ?? "";
                var ActionFlag = data?.ActionFlag ?? "";
                double diffpercent = data?.DifferentialPercent ?? 0;
                double rate = data?.Rate ?? 0;
                double TaxableValue = data?.TaxableValue ?? 0;
                double cess = data?.InvCessAmt ?? 0;
                // Captured here so that the B2B default below is tested against the value the row
                // had when the edit ended.
                var CDNApplicableTo = data?.CDNApplicableTo ?? "";

                var db = SearchTaxPayerDBContext;

                if (dataGrid.CurrentColumn.MappingName == "CGSTIN")
                {
                    // Only a CGSTIN edit triggers this lookup. A non-empty trader name is used
                    // first and the legal name is the fallback. When no master-list entry matches,
                    // CGSTINTradeName is left untouched.
                    GSTINMasterList GstinData = db.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN == CTIN);
                    if (GstinData != null)
                    {
                        if (!string.IsNullOrEmpty(GstinData.TraderName))
                        {
                            data.CGSTINTradeName = GstinData?.TraderName ?? "";
                        }
                        else
                        {
                            data.CGSTINTradeName = GstinData?.LegalName ?? "";
                        }
                    }
                }

                // A new action flag is copied to every row with the same counterparty GSTIN and
                // note number whose upload flag is null or "". Rows flagged "U" are skipped.
                if (dataGrid.CurrentColumn.MappingName == "ActionFlag")
                {
                    List<CreditDebitRegistredDealer> AmountTaxes = new List<CreditDebitRegistredDealer>();
                    // The edited row's own flag is already "" here unless it was "U", so it
                    // normally counts among the matches. The matched rows get only the new action
                    // flag. Their upload flags are not re-evaluated, so a matched row with a
                    // checksum is not marked "U" by this step.
                    AmountTaxes = new List<CreditDebitRegistredDealer>(DataSource.CreditDebitsRegDealer.Where(x => x.CGSTIN == CTIN && x.NoteNum == Notenum && string.IsNullOrEmpty(x.ctlUploadFlag)).ToList());
                    for (int i = 0; i < AmountTaxes.Count; i++)
                    {
                        AmountTaxes[i].ActionFlag = ActionFlag;
                    }
                }

                // Same rule as in the B2CSA handler: any action flag other than "", "U" or "N"
                // clears the upload flag, and otherwise a checksum marks the row "U". Only the
                // edited row is affected.
                if (!string.IsNullOrEmpty(ActionFlag) && ActionFlag != "U" && ActionFlag != "N")
                {
                    data.ctlUploadFlag = "";
                }
                else if (!string.IsNullOrEmpty(data.CheckSum))
                {
                    data.ctlUploadFlag = "U";
                }

                if (dataGrid.CurrentColumn.MappingName == "CDNApplicableTo")
                {
                    data.CDNApplicableTo = data.CDNApplicableTo;
                    CDNApplicableTo = data.CDNApplicableTo;
                }
                // Any row with a counterparty GSTIN defaults to "B2B" unless it is "B2CL" or
                // "Export". For example, a blank value with a GSTIN present becomes "B2B", "B2CL"
                // is kept, and a row without a GSTIN is never changed.
                if (CDNApplicableTo != "B2CL" && CDNApplicableTo != "Export" && !string.IsNullOrEmpty(CTIN))
                {
                    data.CDNApplicableTo = "B2B";
                }
                // A hand-typed tax amount only refreshes the total, which is taxable value plus
                // IGST, CGST, SGST and cess as they now stand.
                if (dataGrid.CurrentColumn.MappingName == "IGSTAmt" || dataGrid.CurrentColumn.MappingName == "CGSTAmt" || dataGrid.CurrentColumn.MappingName == "SGSTAmt" || dataGrid.CurrentColumn.MappingName == "InvCessAmt")
                {
                    double igst = data?.IGSTAmt ?? 0;
                    double cgst = data?.CGSTAmt ?? 0;
                    double sgst = data?.SGSTAmt ?? 0;

                    dataGrid.View.GetItemProperties().SetValue(data, TaxableValue + igst + cgst + sgst + cess, "TotalAmount");
                }

                // Editing CGSTIN also re-splits the tax, because changing the counterparty can
                // change its state code.
                if (dataGrid.CurrentColumn.MappingName == "Rate" || dataGrid.CurrentColumn.MappingName == "TaxableValue" || dataGrid.CurrentColumn.MappingName == "CGSTIN")
                {
                    // The state code in the taxpayer's GSTIN is compared with the first two
                    // characters of CGSTIN. A different code, or a positive differential percent,
                    // puts the full rate into IGST. For example, taxable 1000 at rate 12 gives
                    // IGST 120 and a total of 1120 plus cess.
                    if (this.GSTIN.Substring(0, 2) != CTIN?.ToString()?.Substring(0, 2) || diffpercent > 0)
                    {
                        dataGrid.View.GetItemProperties().SetValue(data, Math.Round((TaxableValue * (rate / 100)), 2), "IGSTAmt");
                        dataGrid.View.GetItemProperties().SetValue(data, null, "CGSTAmt");
                        dataGrid.View.GetItemProperties().SetValue(data, null, "SGSTAmt");
                        dataGrid.View.GetItemProperties().SetValue(data, TaxableValue + (Math.Round(TaxableValue * (rate / 100), 2)) + cess, "TotalAmount");
                    }
                    else
                    {
                        // Same-state notes split the rate evenly, with each half rounded to two
                        // places. For example, taxable 1000 at rate 12 gives 60 CGST and 60 SGST.
                        dataGrid.View.GetItemProperties().SetValue(data, null, "IGSTAmt");
                        dataGrid.View.GetItemProperties().SetValue(data, Math.Round((TaxableValue * (rate / 100) * 0.5), 2), "CGSTAmt");
                        dataGrid.View.GetItemProperties().SetValue(data, Math.Round((TaxableValue * (rate / 100) * 0.5), 2), "SGSTAmt");
                        dataGrid.View.GetItemProperties().SetValue(data, TaxableValue + (Math.Round(TaxableValue * (rate / 100) * 0.5, 2)) + (Math.Round(TaxableValue * (rate / 100) * 0.5, 2)) + cess, "TotalAmount");
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Handles the end of an edit in the CDNRA grid. It matches the CDNR handler step for step,
        /// except that it reads and writes the amendment collection and leaves CDNApplicableTo
        /// alone.
        /// </summary>
        private void CurrentCellEndEdiCDNRAEvent(Object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                var dataGrid = sender as SfDataGrid;
                CreditDebitRegistredDealerAmendment data = null;

                if (dataGrid.SelectionUnit == GridSelectionUnit.Cell)
                {
                    data = dataGrid.GetSelectedCells()[0].RowData as CreditDebitRegistredDealerAmendment;
                }
                else
                {
                    data = (dataGrid.SelectedItems)[0] as CreditDebitRegistredDealerAmendment;
                }

                if (data == null)
                    return;

                // Resets the upload flag and the CDNRA tab headers exactly as in the CDNR handler.
                if ((data?.ctlUploadFlag ?? "") != "U")
                {
                    data.ctlUploadFlag = "";
                    TabCDNROrCDNRA.Foreground = Brushes.Black;
                    TabCDNRA.Foreground = Brushes.Black;
                }

                var CTIN = data?.CGSTIN ?? "";
                var Notenum = data?.NoteNum ?? "";
                var ActionFlag = data?.ActionFlag ?? "";
                double diffpercent = data?.DifferentialPercent ?? 0;
                double rate = data?.Rate ?? 0;
                double TaxableValue = data?.TaxableValue ?? 0;
                double cess = data?.InvCessAmt ?? 0;

                var db = SearchTaxPayerDBContext;
                if (dataGrid.CurrentColumn.MappingName == "CGSTIN")
                {
                    GSTINMasterList GstinData = db.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN == CTIN);
                    if (GstinData != null)
                    {
                        if (!string.IsNullOrEmpty(GstinData.TraderName))
                        {
                            data.CGSTINTradeName = GstinData?.TraderName ?? "";
                        }
                        else
                        {
                            data.CGSTINTradeName = GstinData?.LegalName ?? "";
                        }
                    }
                }

                // The new action flag goes only to rows with the same counterparty GSTIN and note
                // number whose upload flag is null or "".
                if (dataGrid.CurrentColumn.MappingName == "ActionFlag")
                {
                    List<CreditDebitRegistredDealerAmendment> AmountTaxes = new List<CreditDebitRegistredDealerAmendment>();
                    // Matching uses the same GSTIN-and-note-number key, but only rows in the
                    // amendment collection are searched, so CDNR rows with the same note are never
                    // touched.
                    AmountTaxes = new List<CreditDebitRegistredDealerAmendment>(DataSource.CreditDebitsRegDealerAmedment.Where(x => x.CGSTIN == CTIN && x.NoteNum == Notenum && string.IsNullOrEmpty(x.ctlUploadFlag)).ToList());
                    for (int i = 0; i < AmountTaxes.Count; i++)
                    {
                        AmountTaxes[i].ActionFlag = ActionFlag;
                    }
                }
                // The upload flag on the edited amendment row follows the same action-flag and
                // checksum rule as the other grids.
                if (!string.IsNullOrEmpty(ActionFlag) && ActionFlag != "U" && ActionFlag != "N")
                {
                    data.ctlUploadFlag = "";
                }
                else if (!string.IsNullOrEmpty(data.CheckSum))
                {
                    data.ctlUploadFlag = "U";
                }
                // Typed tax amounts refresh only the total, the same way as in the CDNR handler.
                if (dataGrid.CurrentColumn.MappingName == "IGSTAmt" || dataGrid.CurrentColumn.MappingName == "CGSTAmt" || dataGrid.CurrentColumn.MappingName == "SGSTAmt" || dataGrid.CurrentColumn.MappingName == "InvCessAmt")
                {
                    double igst = data?.IGSTAmt ?? 0;
                    double cgst = data?.CGSTAmt ?? 0;
                    double sgst = data?.SGSTAmt ?? 0;

                    dataGrid.View.GetItemProperties().SetValue(data, TaxableValue + igst + cgst + sgst + cess, "TotalAmount");
                }
                if (dataGrid.CurrentColumn.MappingName == "Rate" || dataGrid.CurrentColumn.MappingName == "TaxableValue" || dataGrid.CurrentColumn.MappingName == "CGSTIN")
                {
                    // The IGST or CGST/SGST choice uses the same state-code comparison and
                    // differential-percent override as CDNR.
                    if (this.GSTIN.Substring(0, 2) != CTIN?.ToString()?.Substring(0, 2) || diffpercent > 0)
                    {
                        dataGrid.View.GetItemProperties().SetValue(data, Math.Round((TaxableValue * (rate / 100)), 2), "IGSTAmt");
                        dataGrid.View.GetItemProperties().SetValue(data, null, "CGSTAmt");
                        dataGrid.View.GetItemProperties().SetValue(data, null, "SGSTAmt");
                        dataGrid.View.GetItemProperties().SetValue(data, TaxableValue + (Math.Round(TaxableValue * (rate / 100), 2)) + cess, "TotalAmount");
                    }
                    else
                    {
                        dataGrid.View.GetItemProperties().SetValue(data, null, "IGSTAmt");
                        dataGrid.View.GetItemProperties().SetValue(data, Math.Round((TaxableValue * (rate / 100) * 0.5), 2), "CGSTAmt");
                        dataGrid.View.GetItemProperties().SetValue(data, Math.Round((TaxableValue * (rate / 100) * 0.5), 2), "SGSTAmt");
                        dataGrid.View.GetItemProperties().SetValue(data, TaxableValue + (Math.Round(TaxableValue * (rate / 100) * 0.5, 2)) + (Math.Round(TaxableValue * (rate / 100) * 0.5, 2)) + cess, "TotalAmount");
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Handles the end of an edit in the CDNUR grid. These rows are taxed only through IGST: no
        /// CGST or SGST is ever written, and there is no GSTIN lookup.
        /// </summary>
        private void CurrentCellEndEditCDNUREvent(Object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                var dataGrid = sender as SfDataGrid;
                CreditDebitUnRegistredDealer data = null;

                if (dataGrid.SelectionUnit == GridSelectionUnit.Cell)
                {
                    data = dataGrid.GetSelectedCells()[0].RowData as CreditDebitUnRegistredDealer;
                }
                else
                {
                    data = (dataGrid.SelectedItems)[0] as CreditDebitUnRegistredDealer;
                }

                if (data == null)
                    return;

                // Clears any upload flag other than "U" and resets the CDNUR tab headers, as the
                // other handlers do.
                if ((data?.ctlUploadFlag ?? "") != "U")
                {
                    data.ctlUploadFlag = "";
                    TabCDNUROrCDNURA.Foreground = Brushes.Black;
                    TabCDNUR.Foreground = Brushes.Black;
                }

                // Read before any recalculation. Missing numbers count as 0, so an empty rate
                // produces zero IGST.
                var ActionFlag = data?.ActionFlag ?? "";
                var Type = data?.Type ?? "";
                var NoteNum = data?.NoteNum ?? "";
                double rate = data?.Rate ?? 0;
                double TaxableValue = data?.TaxableValue ?? 0;
                double cess = data?.InvCessAmt ?? 0;

                // Without a counterparty GSTIN, the rows sharing an action flag are matched on
                // note type and note number, and only those whose upload flag is null or "".
                if (dataGrid.CurrentColumn.MappingName == "ActionFlag")
                {
                    List<CreditDebitUnRegistredDealer> AmountTaxes = new List<CreditDebitUnRegistredDealer>();
                    AmountTaxes = new List<CreditDebitUnRegistredDealer>(DataSource.CreditDebitsUnRegDealer.Where(x => x.Type == Type && x.NoteNum == NoteNum && string.IsNullOrEmpty(x.ctlUploadFlag)).ToList());
                    for (int i = 0; i < AmountTaxes.Count; i++)
                    {
                        AmountTaxes[i].ActionFlag = ActionFlag;
                    }
                }

                // Only the edited row's upload flag is set here, using the same rule as the other
                // grids. The rows that just received the copied action flag are not touched.
                if (!string.IsNullOrEmpty(ActionFlag) && ActionFlag != "U" && ActionFlag != "N")
                {
                    data.ctlUploadFlag = "";
                }
                else if (!string.IsNullOrEmpty(data.CheckSum))
                {
                    data.ctlUploadFlag = "U";
                }
                // Here the total is taxable value plus IGST plus cess. CGST and SGST take no part
                // in it.
                if (dataGrid.CurrentColumn.MappingName == "InvCessAmt" || dataGrid.CurrentColumn.MappingName == "IGSTAmt")
                {
                    double igst = data?.IGSTAmt ?? 0;

                    dataGrid.View.GetItemProperties().SetValue(data, TaxableValue + igst + cess, "TotalAmount");
                }
                // A POS edit recomputes IGST even though POS itself is not part of the formula.
                // For example, taxable 2500 at rate 12 gives IGST 300 and a total of 2800 plus
                // cess.
                if (dataGrid.CurrentColumn.MappingName == "Rate" || dataGrid.CurrentColumn.MappingName == "TaxableValue" || dataGrid.CurrentColumn.MappingName == "POS")
                {
                    dataGrid.View.GetItemProperties().SetValue(data, Math.Round((TaxableValue * (rate / 100)), 2), "IGSTAmt");
                    dataGrid.View.GetItemProperties().SetValue(data, TaxableValue + (Math.Round(TaxableValue * (rate / 100), 2)) + cess, "TotalAmount");
                }
            }
            catch (Exception ex)
            {
                // Failures are logged and swallowed, so the grid keeps whatever values were set
                // before the exception.
                Logger.Error(ex);
            }
        }
        #endregion
    }
    #endregion "Class GSTR1Upload"
}
