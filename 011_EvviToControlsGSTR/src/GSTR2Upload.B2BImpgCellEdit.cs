/*
 * Handles the end of a cell edit in the GSTR-2 grids for ISD, B2B, B2BA, unregistered B2B and
 * imported-goods rows, each through its own handler that reads the edited row from the grid's
 * current cell. Every handler first clears the row's ctlUploadFlag unless it is "U" and sets a
 * tab's text colour to black, then branches on the edited column's mapping name. An ActionFlag
 * edit copies the chosen action to the matching rows of the same document in DataSource and stops.
 * Edits to tax amounts, rate or taxable value recompute IGST, CGST, SGST and TotalAmount through
 * the grid view's item properties. The ISD, B2B and B2BA handlers also fill a supplier trade name
 * from the taxpayer's GSTIN master list when the supplier GSTIN column changes, and every handler
 * discards any exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using EvviTo.Controls.Common;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.Data.Extensions;
using System.Windows.Media;
using EvviTo.Core;
using Syncfusion.XlsIO;
using Microsoft.Win32;
using System.Data;
using System.Security.Cryptography;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR2Upload.xaml
    /// </summary>
    public partial class GSTR2Upload : ApiUCBase
    {
        /// <summary>
        /// Runs when an ISD grid cell leaves edit mode. Only the Gstin column (trade name) and the
        /// ActionFlag column (action propagation) have further effect; any other column only resets
        /// the upload flag.
        /// </summary>
        private void CurrentCellEndEditISDSummaryEvent(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                SfDataGrid dataGrid = sender as SfDataGrid;

                Gstr2.IsdDtls gISD;

                // RowData is cast with 'as', so a row of another type gives null and the handler
                // returns at once.
                gISD = dataGrid.CurrentCellInfo.RowData as Gstr2.IsdDtls;

                if (gISD == null)
                    return;

                // A row whose ctlUploadFlag is "U" keeps that value. Any other value, including
                // null, becomes an empty string, which is the state the ActionFlag filters below
                // select.
                if (gISD?.ctlUploadFlag != "U")
                {
                    gISD.ctlUploadFlag = "";
                    tabB2B.Foreground = Brushes.Black;
                }

                // Null fields become empty strings, so the lookup and the filter below compare
                // strings and never null.
                string CTIN = gISD?.Gstin ?? "";
                string ChecksumStr = gISD?.CheckSum ?? "";
                string ActionStr = gISD?.ActionFlag ?? "";
                string InvNo = gISD?.DocNum ?? "";

                string ELIGIBILITY_TYPE = gISD?.EligibleForITC;

                var memberDbContext = SearchTaxPayerDBContext;
                if ("Gstin" == dataGrid.CurrentColumn.MappingName)
                {

                    // Takes the first master record for the current TaxPayerID with this GSTIN;
                    // with no match the trade name is left as it was.
                    var dbGSTINMasterList = memberDbContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN == CTIN);
                    if (dbGSTINMasterList != null)
                    {
                        // A non-empty TraderName wins; otherwise LegalName is used, and a null
                        // LegalName gives an empty name.
                        if (!string.IsNullOrEmpty(dbGSTINMasterList.TraderName)) gISD.GstinTradeName = dbGSTINMasterList?.TraderName ?? "";
                        else gISD.GstinTradeName = dbGSTINMasterList?.LegalName ?? "";
                    }
                }

                if (dataGrid.CurrentColumn.MappingName == "ActionFlag")
                {
                    // An empty checksum marks a row that did not come from the portal download.
                    // The action is refused with a message, cleared on this row only, and nothing
                    // is propagated.
                    if (string.IsNullOrEmpty(ChecksumStr))
                    {
                        MessageBox.Show("Action not required for the record which is not downloaded from GST portal");
                        gISD.ActionFlag = "";
                        return;
                    }

                    List<Gstr2.IsdDtls> FilteredData = new List<Gstr2.IsdDtls>();
                    // Propagation matches supplier GSTIN and document number across the ISD rows
                    // with a null or empty ctlUploadFlag, so every row of the same document
                    // receives the same action.
                    FilteredData = DataSource.IsdDetail.Where(x => x.Gstin == CTIN && x.DocNum == InvNo && string.IsNullOrEmpty(x.ctlUploadFlag)).ToList();

                    // The edited row is in the list unless its flag is "U"; in that case it keeps
                    // only the value just typed and the loop does not touch it.
                    for (int i = 0; i < FilteredData.Count; i++)
                    {
                        FilteredData[i].ActionFlag = ActionStr;
                    }
                    return;
                }
            }
            catch { }
        }

        /// <summary>
        /// Runs when a B2B invoice cell leaves edit mode. It handles the trade-name lookup, action
        /// propagation, the ITC eligibility amounts, re-totalling after tax edits, and tax
        /// recalculation after rate, taxable-value or supplier edits.
        /// </summary>
        private void CurrentCellEndEditB2BEvent(object sender, CurrentCellEndEditEventArgs e)
        {
            // Any exception ends the handler silently, and changes already written to the row stay
            // in place.
            try
            {
                SfDataGrid dataGrid = sender as SfDataGrid;

                Gstr2.B2BInv gInv;

                // The row is taken from the edited cell, so it does not depend on the selection.
                gInv = dataGrid.CurrentCellInfo.RowData as Gstr2.B2BInv;

                if (gInv == null)
                    return;

                if (gInv?.ctlUploadFlag != "U")
                {
                    gInv.ctlUploadFlag = "";
                    tabB2B.Foreground = Brushes.Black;
                }

                string CTIN = gInv?.CTIN ?? "";
                string ChecksumStr = gInv?.CheckSum ?? "";
                string ActionStr = gInv?.ActionFlag ?? "";
                string InvNo = gInv?.InvoiceNum ?? "";
                string POS = gInv?.POS;

                string ELIGIBILITY_TYPE = gInv?.ITCEligibilityType ?? "";
                // Rate, taxable value and cess are read once here, with null taken as 0. The
                // recalculations below use these copies, while IGST, CGST and SGST are read from
                // the row where they are needed.
                double _Rate = gInv?.Rate ?? 0;
                double _TaxableValue = gInv?.TaxableValue ?? 0;
                double _InvCessAmt = gInv?.InvCessAmt ?? 0;

                var memberDbContext = SearchTaxPayerDBContext;
                // Editing CTIN refreshes the trade name here and also re-splits the tax further
                // down, because CTIN is one of the recalculation columns.
                if ("CTIN" == dataGrid.CurrentColumn.MappingName)
                {

                    var dbGSTINMasterList = memberDbContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN == CTIN);
                    if (dbGSTINMasterList != null)
                    {
                        if (!string.IsNullOrEmpty(dbGSTINMasterList.TraderName)) gInv.CTINTradeName = dbGSTINMasterList?.TraderName ?? "";
                        else gInv.CTINTradeName = dbGSTINMasterList?.LegalName ?? "";
                    }
                }

                if (dataGrid.CurrentColumn.MappingName == "ActionFlag")
                {
                    // As for ISD, an action is accepted only for a row that carries a portal
                    // checksum.
                    if (string.IsNullOrEmpty(ChecksumStr))
                    {
                        MessageBox.Show("Action not required for the record which is not downloaded from GST portal");
                        gInv.ActionFlag = "";
                        return;
                    }

                    List<Gstr2.B2BInv> FilteredData = new List<Gstr2.B2BInv>();
                    // The chosen action is copied to every row of the same supplier and invoice
                    // number whose ctlUploadFlag is null or empty, so all line items of one
                    // invoice carry one action. Rows flagged "U" are left out.
                    FilteredData = DataSource.B2BInvs.Where(x => x.CTIN == CTIN && x.InvoiceNum == InvNo && string.IsNullOrEmpty(x.ctlUploadFlag)).ToList();

                    for (int i = 0; i < FilteredData.Count; i++)
                    {
                        FilteredData[i].ActionFlag = ActionStr;
                    }
                    // Returning here keeps an action edit from reaching the eligibility and tax
                    // branches below.
                    return;
                }

                if ("ITCEligibilityType" == dataGrid.CurrentColumn.MappingName)
                {
                    // Only the eligibility codes "ip" and "is" make the row's taxes available as
                    // ITC, each available amount copying its tax: for IGST 180 and cess 10 the
                    // available IGST is 180 and the available cess 10. Any other code, including
                    // empty, zeroes all four.
                    if (ELIGIBILITY_TYPE == "ip" || ELIGIBILITY_TYPE == "is")
                    {
                        gInv.TotalITCAvailableCess = gInv.InvCessAmt;
                        gInv.TotalITCAvailableCGST = gInv.CGSTAmt;
                        gInv.TotalITCAvailableIGST = gInv.IGSTAmt;
                        gInv.TotalITCAvailableSGST = gInv.SGSTAmt;
                    }
                    else
                    {
                        gInv.TotalITCAvailableCess = 0;
                        gInv.TotalITCAvailableCGST = 0;
                        gInv.TotalITCAvailableIGST = 0;
                        gInv.TotalITCAvailableSGST = 0;
                    }
                }

                // A hand edit of any tax amount only re-totals and does not recompute taxes from
                // the rate. TotalAmount = taxable + IGST + CGST + SGST + cess, with nulls counted
                // as 0: for 1000 taxable, IGST 180 and cess 10 the total is 1190.
                if (dataGrid.CurrentColumn.MappingName == "IGSTAmt" || dataGrid.CurrentColumn.MappingName == "CGSTAmt" || dataGrid.CurrentColumn.MappingName == "SGSTAmt" || dataGrid.CurrentColumn.MappingName == "InvCessAmt")
                {
                    double IGST = gInv?.IGSTAmt ?? 0;
                    double CGST = gInv?.CGSTAmt ?? 0;
                    double SGST = gInv?.SGSTAmt ?? 0;

                    dataGrid.View.GetItemProperties().SetValue(gInv, _TaxableValue + IGST + CGST + SGST + _InvCessAmt, "TotalAmount");
                }

                // Rate, taxable-value or supplier changes recompute the tax from the rate,
                // overwriting any amounts typed earlier into the tax columns.
                if (dataGrid.CurrentColumn.MappingName == "Rate" || dataGrid.CurrentColumn.MappingName == "TaxableValue" || dataGrid.CurrentColumn.MappingName == "CTIN")
                {

                    // Inter-state test: the first two characters of the taxpayer's GSTIN and the
                    // supplier CTIN are compared; a differing prefix puts the whole tax into IGST,
                    // a matching one splits it equally into CGST and SGST. A CTIN shorter than two
                    // characters gives null, so it takes IGST.
                    if (this.GSTIN.Substring(0, 2) != (CTIN.Length >= 2 ? CTIN.Substring(0, 2) : null))
                    {
                        // Inter-state case: the full rate goes to IGST, and CGST and SGST are set
                        // to null. For taxable 1000 at rate 18, IGST = 1000 × 0.18 = 180.00 and
                        // TotalAmount = 1180 + cess.
                        double example = _TaxableValue * ((_Rate / 100));
                        dataGrid.View.GetItemProperties().SetValue(gInv, Math.Round(example, 2), "IGSTAmt");
                        dataGrid.View.GetItemProperties().SetValue(gInv, null, "CGSTAmt");
                        dataGrid.View.GetItemProperties().SetValue(gInv, null, "SGSTAmt");
                        // The total adds the rounded IGST, so it agrees with the value shown in
                        // the IGSTAmt column.
                        dataGrid.View.GetItemProperties().SetValue(gInv, _TaxableValue + Math.Round(example, 2) + _InvCessAmt, "TotalAmount");
                    }
                    else
                    {
                        dataGrid.View.GetItemProperties().SetValue(gInv, null, "IGSTAmt");

                        // Intra-state case: half the rate goes to each of CGST and SGST. For
                        // taxable 1000 at rate 18, each is 1000 × 0.09 = 90.00 and TotalAmount =
                        // 1000 + 90 + 90 + cess.
                        double example = _TaxableValue * ((_Rate / 100) * 0.5);

                        // Math.Round to two digits uses its default round-half-to-even rule. Each
                        // half is rounded on its own, so CGST + SGST can differ from the rounded
                        // full tax by one cent.
                        dataGrid.View.GetItemProperties().SetValue(gInv, Math.Round(example, 2), "CGSTAmt");
                        dataGrid.View.GetItemProperties().SetValue(gInv, Math.Round(example, 2), "SGSTAmt");
                        dataGrid.View.GetItemProperties().SetValue(gInv, _TaxableValue + Math.Round(example, 2) + Math.Round(example, 2) + _InvCessAmt, "TotalAmount");
                    }
                }


            }
            catch
            {

            }
        }

        /// <summary>
        /// Same flow as the B2B handler, for amended invoices in DataSource.B2BAInvs and the
        /// tabB2BA tab, but without the ITC eligibility branch.
        /// </summary>
        private void CurrentCellEndEditB2BAEvent(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                SfDataGrid dataGrid = sender as SfDataGrid;

                Gstr2.B2BAInv gInv;

                // As in the other handlers, a null cast result makes the handler return before
                // anything is changed.
                gInv = dataGrid.CurrentCellInfo.RowData as Gstr2.B2BAInv;

                if (gInv == null)
                    return;

                if (gInv?.ctlUploadFlag != "U")
                {
                    gInv.ctlUploadFlag = "";
                    tabB2BA.Foreground = Brushes.Black;
                }

                string CTIN = gInv?.CTIN ?? "";
                string ChecksumStr = gInv?.CheckSum ?? "";
                string ActionStr = gInv?.ActionFlag ?? "";
                string InvNo = gInv?.InvoiceNum ?? "";
                string POS = gInv?.POS;

                double _Rate = gInv?.Rate ?? 0;
                double _TaxableValue = gInv?.TaxableValue ?? 0;
                double _InvCessAmt = gInv?.InvCessAmt ?? 0;



                var memberDbContext = SearchTaxPayerDBContext;
                if ("CTIN" == dataGrid.CurrentColumn.MappingName)
                {

                    var dbGSTINMasterList = memberDbContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN == CTIN);
                    if (dbGSTINMasterList != null)
                    {
                        if (!string.IsNullOrEmpty(dbGSTINMasterList.TraderName)) gInv.CTINTradeName = dbGSTINMasterList?.TraderName ?? "";
                        else gInv.CTINTradeName = dbGSTINMasterList?.LegalName ?? "";
                    }
                }

                if (dataGrid.CurrentColumn.MappingName == "ActionFlag")
                {
                    // As for B2B, an action is accepted only for a row that carries a portal
                    // checksum.
                    if (string.IsNullOrEmpty(ChecksumStr))
                    {
                        MessageBox.Show("Action not required for the record which is not downloaded from GST portal");
                        gInv.ActionFlag = "";
                        return;
                    }

                    List<Gstr2.B2BAInv> FilteredData = new List<Gstr2.B2BAInv>();
                    // Amended rows are grouped by exact supplier CTIN and invoice number, among
                    // rows whose ctlUploadFlag is null or empty; rows flagged "U" keep their
                    // action.
                    FilteredData = DataSource.B2BAInvs.Where(x => x.CTIN == CTIN && x.InvoiceNum == InvNo && string.IsNullOrEmpty(x.ctlUploadFlag)).ToList();

                    for (int i = 0; i < FilteredData.Count; i++)
                    {
                        FilteredData[i].ActionFlag = ActionStr;
                    }
                    return;
                }

                // Re-totals as taxable + IGST + CGST + SGST + cess, with null amounts counted as
                // 0; no tax is recomputed here.
                if (dataGrid.CurrentColumn.MappingName == "IGSTAmt" || dataGrid.CurrentColumn.MappingName == "CGSTAmt" || dataGrid.CurrentColumn.MappingName == "SGSTAmt" || dataGrid.CurrentColumn.MappingName == "InvCessAmt")
                {
                    double IGST = gInv?.IGSTAmt ?? 0;
                    double CGST = gInv?.CGSTAmt ?? 0;
                    double SGST = gInv?.SGSTAmt ?? 0;

                    dataGrid.View.GetItemProperties().SetValue(gInv, _TaxableValue + IGST + CGST + SGST + _InvCessAmt, "TotalAmount");
                }

                if (dataGrid.CurrentColumn.MappingName == "Rate" || dataGrid.CurrentColumn.MappingName == "TaxableValue" || dataGrid.CurrentColumn.MappingName == "CTIN")
                {

                    // Uses the same two-character comparison as B2B: a differing prefix gives
                    // IGST, an equal one a CGST/SGST split. If this.GSTIN is null or shorter than
                    // two characters, Substring throws and the catch ends the handler with no tax
                    // change.
                    if (this.GSTIN.Substring(0, 2) != (CTIN.Length >= 2 ? CTIN.Substring(0, 2) : null))
                    {
                        // For taxable 500 at rate 12, IGST = 60.00 and TotalAmount = 560 + cess.
                        double example = _TaxableValue * ((_Rate / 100));
                        dataGrid.View.GetItemProperties().SetValue(gInv, Math.Round(example, 2), "IGSTAmt");
                        dataGrid.View.GetItemProperties().SetValue(gInv, null, "CGSTAmt");
                        dataGrid.View.GetItemProperties().SetValue(gInv, null, "SGSTAmt");
                        dataGrid.View.GetItemProperties().SetValue(gInv, _TaxableValue + Math.Round(example, 2) + _InvCessAmt, "TotalAmount");
                    }
                    else
                    {
                        dataGrid.View.GetItemProperties().SetValue(gInv, null, "IGSTAmt");

                        // For taxable 500 at rate 12, CGST and SGST are each 500 × 0.06 = 30.00
                        // and TotalAmount = 560 + cess.
                        double example = _TaxableValue * ((_Rate / 100) * 0.5);

                        dataGrid.View.GetItemProperties().SetValue(gInv, Math.Round(example, 2), "CGSTAmt");
                        dataGrid.View.GetItemProperties().SetValue(gInv, Math.Round(example, 2), "SGSTAmt");
                        dataGrid.View.GetItemProperties().SetValue(gInv, _TaxableValue + Math.Round(example, 2) + Math.Round(example, 2) + _InvCessAmt, "TotalAmount");
                    }
                }


            }
            catch
            {

            }
        }

        /// <summary>
        /// Handles edits on unregistered-supplier rows. With no supplier GSTIN there is no
        /// trade-name lookup, and the split between IGST and CGST/SGST follows the row's
        /// SupplyType.
        /// </summary>
        private void CurrentCellEndEditB2BUREvent(object sender, CurrentCellEndEditEventArgs e)

        {
            try
            {
                SfDataGrid dataGrid = sender as SfDataGrid;

                Gstr2.B2BUr gInv;

                gInv = dataGrid.CurrentCellInfo.RowData as Gstr2.B2BUr;

                if (gInv == null)
                    return;

                if (gInv?.ctlUploadFlag != "U")
                {
                    gInv.ctlUploadFlag = "";
                    tabB2BUR.Foreground = Brushes.Black;
                }

                string POS = gInv?.POS;
                // A null SupplyType becomes an empty string, which the recalculation below treats
                // as intra-state.
                string SUPPLY_TYPE = gInv?.SupplyType ?? "";
                string ActionStr = gInv?.ActionFlag ?? "";
                string InvNo = gInv?.InvoiceNum ?? "";
                // A null InvoiceDate stays null here, so the fields below are still updated.
                DateTime? InvDate = gInv.InvoiceDate;

                double _Rate = gInv?.Rate ?? 0;
                double _TaxableValue = gInv?.TaxableValue ?? 0;
                double _InvCessAmt = gInv?.InvCessAmt ?? 0;

                // Unlike the ISD, B2B and B2BA handlers, this branch has no checksum test, so an
                // action is propagated whether or not the row came from the portal.
                if (dataGrid.CurrentColumn.MappingName == "ActionFlag")
                {
                    List<Gstr2.B2BUr> FilteredData = new List<Gstr2.B2BUr>();
                    // Unregistered purchases have no supplier GSTIN, so rows are grouped by
                    // invoice number, compared trimmed and case-insensitively, plus the exact
                    // invoice date. Only rows whose ctlUploadFlag is null or empty take the
                    // action; rows with no invoice number never match.
                    FilteredData = DataSource.B2burs.Where(x => x.InvoiceNum?.ToUpper().Trim() == InvNo.ToUpper().Trim() && (x.InvoiceDate == InvDate && string.IsNullOrEmpty(x.ctlUploadFlag))).ToList();

                    for (int i = 0; i < FilteredData.Count; i++)
                    {
                        FilteredData[i].ActionFlag = ActionStr;
                    }
                    return;
                }

                // Re-totals as taxable + IGST + CGST + SGST + cess, with null amounts counted as
                // 0.
                if (dataGrid.CurrentColumn.MappingName == "IGSTAmt" || dataGrid.CurrentColumn.MappingName == "CGSTAmt" || dataGrid.CurrentColumn.MappingName == "SGSTAmt" || dataGrid.CurrentColumn.MappingName == "InvCessAmt")
                {
                    double IGST = gInv?.IGSTAmt ?? 0;
                    double CGST = gInv?.CGSTAmt ?? 0;
                    double SGST = gInv?.SGSTAmt ?? 0;

                    dataGrid.View.GetItemProperties().SetValue(gInv, _TaxableValue + IGST + CGST + SGST + _InvCessAmt, "TotalAmount");
                }

                // Only the exact, case-sensitive value "INTER" selects IGST. An empty SupplyType
                // and every other value split the rate into CGST and SGST, which is why the first
                // and last branches are the same.
                if (dataGrid.CurrentColumn.MappingName == "Rate" || dataGrid.CurrentColumn.MappingName == "TaxableValue" || dataGrid.CurrentColumn.MappingName == "SupplyType")
                {
                    // Empty supply type: taxable 2000 at rate 5 gives CGST and SGST of 50.00 each
                    // and TotalAmount 2100 + cess.
                    if (string.IsNullOrEmpty(SUPPLY_TYPE.ToString()))
                    {
                        dataGrid.View.GetItemProperties().SetValue(gInv, null, "IGSTAmt");
                        double example = _TaxableValue * ((_Rate / 100) * 0.5);

                        dataGrid.View.GetItemProperties().SetValue(gInv, Math.Round(example, 2), "CGSTAmt");
                        dataGrid.View.GetItemProperties().SetValue(gInv, Math.Round(example, 2), "SGSTAmt");
                        dataGrid.View.GetItemProperties().SetValue(gInv, _TaxableValue + Math.Round(example, 2) + Math.Round(example, 2) + _InvCessAmt, "TotalAmount");
                    }
                    else if (SUPPLY_TYPE == "INTER")
                    {
                        // Taxable 2000 at rate 5 gives IGST 100.00, null CGST and SGST, and
                        // TotalAmount 2100 + cess.
                        double example = _TaxableValue * ((_Rate / 100));

                        dataGrid.View.GetItemProperties().SetValue(gInv, Math.Round(example, 2), "IGSTAmt");
                        dataGrid.View.GetItemProperties().SetValue(gInv, null, "CGSTAmt");
                        dataGrid.View.GetItemProperties().SetValue(gInv, null, "SGSTAmt");
                        dataGrid.View.GetItemProperties().SetValue(gInv, _TaxableValue + Math.Round(example, 2) + _InvCessAmt, "TotalAmount");
                    }
                    else
                    {
                        dataGrid.View.GetItemProperties().SetValue(gInv, null, "IGSTAmt");
                        double example = _TaxableValue * ((_Rate / 100) * 0.5);

                        dataGrid.View.GetItemProperties().SetValue(gInv, Math.Round(example, 2), "CGSTAmt");
                        dataGrid.View.GetItemProperties().SetValue(gInv, Math.Round(example, 2), "SGSTAmt");
                        dataGrid.View.GetItemProperties().SetValue(gInv, _TaxableValue + Math.Round(example, 2) + Math.Round(example, 2) + _InvCessAmt, "TotalAmount");
                    }
                }


            }
            catch { }
        }

        /// <summary>
        /// Handles edits on imported-goods rows, which carry only IGST and cess. Actions are
        /// grouped by bill of entry, and any rate or value edit recomputes IGST directly.
        /// </summary>
        private void CurrentCellEndEditImpgEvent(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                SfDataGrid dataGrid = sender as SfDataGrid;

                Gstr2.ImportGoods gImpG;

                gImpG = dataGrid.CurrentCellInfo.RowData as Gstr2.ImportGoods;

                if (gImpG == null)
                    return;

                if (gImpG?.ctlUploadFlag != "U")
                {
                    gImpG.ctlUploadFlag = "";
                    tabIMPG.Foreground = Brushes.Black;
                }

                string ActionStr = gImpG?.ActionFlag ?? "";
                string EntryNo = gImpG?.EntryBillNum ?? "";
                // A null EntryBillDate stays null here, so a bill of entry without a date is still
                // recalculated.
                DateTime? EntryDate = gImpG.EntryBillDate;

                double _Rate = gImpG?.Rate ?? 0;
                double _TaxableValue = gImpG?.TaxableValue ?? 0;
                double _InvCessAmt = gImpG?.InvCessAmt ?? 0;

                if (dataGrid.CurrentColumn.MappingName == "ActionFlag")
                {
                    List<Gstr2.ImportGoods> FilteredData = new List<Gstr2.ImportGoods>();
                    // Import rows are grouped by bill of entry number, trimmed and
                    // case-insensitive, plus the exact date. As with unregistered purchases, the
                    // match requires a null or empty ctlUploadFlag; rows with no bill number
                    // never match.
                    FilteredData = DataSource.importGoods.Where(x => x.EntryBillNum?.ToUpper().Trim() == EntryNo.ToUpper().Trim() && (x.EntryBillDate == EntryDate && string.IsNullOrEmpty(x.ctlUploadFlag))).ToList();

                    for (int i = 0; i < FilteredData.Count; i++)
                    {
                        FilteredData[i].ActionFlag = ActionStr;
                    }
                    return;
                }

                // Editing IGST or cess re-totals as taxable + IGST + cess with nulls as 0; CGST
                // and SGST play no part. For taxable 10000, IGST 1800 and cess 50 the total is
                // 11850.
                if (dataGrid.CurrentColumn.MappingName == "InvCessAmt" || dataGrid.CurrentColumn.MappingName == "IGSTAmt")
                {
                    double IGST = gImpG?.IGSTAmt ?? 0;

                    dataGrid.View.GetItemProperties().SetValue(gImpG, _TaxableValue + IGST + _InvCessAmt, "TotalAmount");
                }

                // Rate or taxable-value edits always put the full tax into IGST, with no state
                // comparison. Taxable 10000 at rate 18 gives IGST 1800.00 and TotalAmount 11800 +
                // cess; CGST and SGST are left untouched.
                if (dataGrid.CurrentColumn.MappingName == "Rate" || dataGrid.CurrentColumn.MappingName == "TaxableValue")
                {
                    double example = _TaxableValue * ((_Rate / 100));

                    dataGrid.View.GetItemProperties().SetValue(gImpG, Math.Round(example, 2), "IGSTAmt");
                    dataGrid.View.GetItemProperties().SetValue(gImpG, _TaxableValue + Math.Round(example, 2) + _InvCessAmt, "TotalAmount");
                }

            }
            catch { }
        }

    }
}
