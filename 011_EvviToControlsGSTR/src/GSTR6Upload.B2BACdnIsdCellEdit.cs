/*
 * Grid cell-end-edit handlers for the GSTR6 B2BA, CDN, CDNA, ISD and ISDA tabs keep a row's
 * derived fields consistent after the user edits one cell. Each handler takes the edited row from
 * the grid's selection and clears its ctlUploadFlag unless it is "U", turning the tab header
 * black. The B2BA, CDN and CDNA handlers copy an edited action flag to related rows in the
 * matching DataSource collection and recompute IGST, CGST, SGST and TotalAmount. The ISD and ISDA
 * handlers only derive TypeofUser from DocumentListType. Every handler logs any exception and
 * leaves the remaining steps undone.
 */
using Syncfusion.Data.Extensions;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.Windows.Tools.Controls;
using EvviTo.API;
using EvviTo.Core;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR6Upload : ApiUCBase
    {

        #region B2BA HSN
        /// <summary>
        /// Handles end of edit on the B2BA grid: it resets the upload marker, spreads the action
        /// flag, re-evaluates the "U" marker from the action flag and checksum, then recomputes
        /// amounts depending on which column (by MappingName) was edited.
        /// </summary>
        private void CurrentCellEndEditB2BAEvent(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                SfDataGrid grd = sender as SfDataGrid;
                // In cell selection mode the row comes from the first selected cell, otherwise
                // from the first selected item; an empty selection throws here and ends in the
                // catch block.
                Gstr6.B2BAInv gstr6 = (grd.SelectionUnit == GridSelectionUnit.Cell ? grd.GetSelectedCells()[0].RowData : grd.SelectedItems[0]) as Gstr6.B2BAInv;
                if (gstr6 == null) return;
                // A row already marked "U" keeps that marker; any other row is cleared and the
                // B2BA tab header is repainted black.
                if ((gstr6?.ctlUploadFlag??"") != "U")
                {
                    gstr6.ctlUploadFlag = "";
                    TabB2BA.Foreground = System.Windows.Media.Brushes.Black;
                }
                string CTIN = gstr6.CTIN;
                string actionFlag = gstr6?.ActionFlag ?? "";
                string InvNo = gstr6?.InvoiceNum ?? "";
                object POS = gstr6.POS;
                // Missing numeric values count as 0 in every calculation below, so a blank rate or
                // taxable value yields zero tax.
                double RateCasted = gstr6?.Rate ?? 0;
                double TaxableValueCasted = gstr6?.TaxableValue ?? 0;
                double InvCessAmtCasted = gstr6?.InvCessAmt ?? 0;
                // Only an edit of the ActionFlag column spreads the new flag to the invoice's
                // other rows.
                if (grd.CurrentColumn.MappingName == "ActionFlag")
                {
                    List<Gstr6.B2BAInv> c = new List<Gstr6.B2BAInv>();
                    // The action flag is copied only to rows with the same CTIN and invoice number
                    // whose ctlUploadFlag is null or "". Rows already marked "U" keep their own
                    // flag.
                    c = new List<Gstr6.B2BAInv>(DataSource.B2BAInvs.Where(x => x.CTIN == CTIN && x.InvoiceNum == InvNo && string.IsNullOrEmpty(x.ctlUploadFlag)).ToList());

                    for (int i = 0; i < c?.Count; i++)
                    {
                        c[i].ActionFlag = actionFlag;
                    }
                }
                // This runs after the reset above, so it decides the final marker: a non-empty
                // action flag other than "U" or "N" clears it, while an empty, "U" or "N" flag
                // restores "U" whenever the row has a non-empty Checksum.
                if (!string.IsNullOrEmpty(actionFlag) && actionFlag != "U" && actionFlag != "N")
                {
                    gstr6.ctlUploadFlag = "";
                }
                else if(!string.IsNullOrEmpty(gstr6.Checksum))
                {
                    gstr6.ctlUploadFlag = "U";
                }
                // When a tax amount is typed directly, TotalAmount is rebuilt from the row's
                // current amounts rather than from the rate. Example: taxable 1000, IGST 180,
                // empty CGST/SGST, cess 5 gives 1185.
                if (grd.CurrentColumn.MappingName == "IGSTAmt" || grd.CurrentColumn.MappingName == "CGSTAmt" || grd.CurrentColumn.MappingName == "SGSTAmt" || grd.CurrentColumn.MappingName == "InvCessAmt")
                {
                    double IGSTAmtCastedTotal = gstr6?.IGSTAmt ?? 0;
                    double CGSTAmtCastedTotal = gstr6?.CGSTAmt ?? 0;
                    double SGSTAmtCastedTotal = gstr6?.SGSTAmt ?? 0;
                    // Values are written through the view's item property accessor by mapping
                    // name, so the grid sees the change.
                    grd.View.GetItemProperties().SetValue(gstr6, TaxableValueCasted + IGSTAmtCastedTotal + CGSTAmtCastedTotal + SGSTAmtCastedTotal + InvCessAmtCasted, "TotalAmount");
                }
                // Editing the rate, taxable value, CTIN or POS replaces any hand-entered tax
                // amounts with values computed from the rate.
                if (grd.CurrentColumn.MappingName == "Rate" || grd.CurrentColumn.MappingName == "TaxableValue" || grd.CurrentColumn.MappingName == "CTIN" || grd.CurrentColumn.MappingName == "POS")
                {
                    // An empty or null POS is treated like a same-state supply and split into
                    // CGST and SGST.
                    if (string.IsNullOrEmpty(POS?.ToString()))
                    {
                        grd.View.GetItemProperties().SetValue(gstr6, null, "IGSTAmt");
                        // Each half is rounded to two decimals on its own. Example: taxable 1000
                        // at rate 18 gives CGST 90 and SGST 90.
                        grd.View.GetItemProperties().SetValue(gstr6, Math.Round(TaxableValueCasted * (RateCasted / 100) * 0.5, 2), "CGSTAmt");
                        grd.View.GetItemProperties().SetValue(gstr6, Math.Round(TaxableValueCasted * (RateCasted / 100) * 0.5, 2), "SGSTAmt");
                        grd.View.GetItemProperties().SetValue(gstr6, TaxableValueCasted + (Math.Round(TaxableValueCasted * (RateCasted / 100) * 0.5, 2)) +
                        (Math.Round(TaxableValueCasted * (RateCasted / 100) * 0.5, 2)) + InvCessAmtCasted, "TotalAmount");
                    }
                    else if (CTIN?.ToString()?.Substring(0, 2) != POS?.ToString()?.Substring(0, 2))
                    {
                        // Example: taxable 1000 at rate 18 gives IGST 180 and, with cess 5, a
                        // TotalAmount of 1185.
                        grd.View.GetItemProperties().SetValue(gstr6, Math.Round(TaxableValueCasted * (RateCasted / 100), 2), "IGSTAmt");
                        grd.View.GetItemProperties().SetValue(gstr6, null, "CGSTAmt");
                        grd.View.GetItemProperties().SetValue(gstr6, null, "SGSTAmt");
                        grd.View.GetItemProperties().SetValue(gstr6, TaxableValueCasted + (Math.Round(TaxableValueCasted * (RateCasted / 100), 2)) + InvCessAmtCasted, "TotalAmount");
                    }
                    else
                    {
                        // Matching two-character prefixes split the tax into equal CGST and SGST
                        // halves, with IGST cleared.
                        grd.View.GetItemProperties().SetValue(gstr6, null, "IGSTAmt");
                        grd.View.GetItemProperties().SetValue(gstr6, Math.Round(TaxableValueCasted * (RateCasted / 100) * 0.5, 2), "CGSTAmt");
                        grd.View.GetItemProperties().SetValue(gstr6, Math.Round(TaxableValueCasted * (RateCasted / 100) * 0.5, 2), "SGSTAmt");
                        grd.View.GetItemProperties().SetValue(gstr6, TaxableValueCasted + (Math.Round(TaxableValueCasted * (RateCasted / 100) * 0.5, 2)) +
                        (Math.Round(TaxableValueCasted * (RateCasted / 100) * 0.5, 2)) + InvCessAmtCasted, "TotalAmount");
                    }
                }
            }
            catch (Exception ex)
            {
                // The committed cell value stays as edited; only the derived updates after the
                // failing step are lost.
                Logger.Error(ex);
            }
        }
        #endregion

        #region CDN HSN
        /// <summary>
        /// Same flow as the B2BA handler for credit/debit notes, but related rows are matched by
        /// CTIN and note number, there is no checksum step, and the tax split is chosen by
        /// SupplyType rather than by comparing CTIN and POS.
        /// </summary>
        private void CurrentCellEndEditCDNEvent(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                SfDataGrid grd = sender as SfDataGrid;
                Gstr6.CDN gstr6 = (grd.SelectionUnit == GridSelectionUnit.Cell ? grd.GetSelectedCells()[0].RowData : grd.SelectedItems[0]) as Gstr6.CDN;
                if (gstr6 == null) return;
                if ((gstr6?.ctlUploadFlag ?? "") != "U")
                {
                    gstr6.ctlUploadFlag = "";
                    TabCDN.Foreground = System.Windows.Media.Brushes.Black;
                }
                string CTIN = gstr6?.CTIN ?? "";
                string SupplyType = gstr6?.SupplyType ?? "";
                double RateCasted = gstr6?.Rate ?? 0;
                double TaxableValueCasted = gstr6?.TaxableValue ?? 0;
                double InvCessAmtCasted = gstr6?.InvCessAmt ?? 0;
                string actionFlag = gstr6?.ActionFlag ?? "";
                string Notenum = gstr6?.NoteNum ?? "";
                // Only the ActionFlag column spreads its value, and only to rows in
                // DataSource.CreditDebit.
                if (grd.CurrentColumn.MappingName == "ActionFlag")
                {
                    List<Gstr6.CDN> c = new List<Gstr6.CDN>();
                    // Note rows share the action flag when CTIN and note number match and
                    // ctlUploadFlag is null or "".
                    c = new List<Gstr6.CDN>(DataSource.CreditDebit.Where(x => x.CTIN == CTIN && x.NoteNum == Notenum && string.IsNullOrEmpty(x.ctlUploadFlag)).ToList());
                    for (int i = 0; i < c?.Count; i++)
                    {
                        c[i].ActionFlag = actionFlag;
                    }
                }
                // A direct edit of a tax amount rebuilds TotalAmount from the stored amounts, with
                // nulls counted as 0.
                if (grd.CurrentColumn.MappingName == "IGSTAmt" || grd.CurrentColumn.MappingName == "CGSTAmt" || grd.CurrentColumn.MappingName == "SGSTAmt" || grd.CurrentColumn.MappingName == "InvCessAmt")
                {
                    double IGSTAmtCastedTotal = gstr6?.IGSTAmt ?? 0;
                    double CGSTAmtCastedTotal = gstr6?.CGSTAmt ?? 0;
                    double SGSTAmtCastedTotal = gstr6?.SGSTAmt ?? 0;
                    grd.View.GetItemProperties().SetValue(gstr6, TaxableValueCasted + IGSTAmtCastedTotal + CGSTAmtCastedTotal + SGSTAmtCastedTotal + InvCessAmtCasted, "TotalAmount");
                }

                // Recalculation from the rate is triggered by the Rate, TaxableValue, CGSTIN and
                // SupplyType columns.
                if (grd.CurrentColumn.MappingName == "Rate" || grd.CurrentColumn.MappingName == "TaxableValue" || grd.CurrentColumn.MappingName == "CGSTIN" || grd.CurrentColumn.MappingName == "SupplyType")
                {
                    // The comparison ignores case, so "inter" or "Inter" also selects IGST; any
                    // other value, including an empty one, selects the CGST/SGST split.
                    if (SupplyType.ToUpper() == "INTER")
                    {
                        grd.View.GetItemProperties().SetValue(gstr6, Math.Round(TaxableValueCasted * (RateCasted / 100), 2), "IGSTAmt");
                        grd.View.GetItemProperties().SetValue(gstr6, null, "CGSTAmt");
                        grd.View.GetItemProperties().SetValue(gstr6, null, "SGSTAmt");
                        grd.View.GetItemProperties().SetValue(gstr6, TaxableValueCasted + (Math.Round(TaxableValueCasted * (RateCasted / 100), 2)) + InvCessAmtCasted, "TotalAmount");
                    }
                    else
                    {
                        grd.View.GetItemProperties().SetValue(gstr6, null, "IGSTAmt");
                        grd.View.GetItemProperties().SetValue(gstr6, Math.Round(TaxableValueCasted * (RateCasted / 100) * 0.5, 2), "CGSTAmt");
                        grd.View.GetItemProperties().SetValue(gstr6, Math.Round(TaxableValueCasted * (RateCasted / 100) * 0.5, 2), "SGSTAmt");
                        grd.View.GetItemProperties().SetValue(gstr6, TaxableValueCasted + (Math.Round(TaxableValueCasted * (RateCasted / 100) * 0.5, 2)) +
                        (Math.Round(TaxableValueCasted * (RateCasted / 100) * 0.5, 2)) + InvCessAmtCasted, "TotalAmount");
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        #endregion

        #region CDNA
        /// <summary>
        /// Handles credit/debit note amendments the same way as the CDN handler, except that
        /// related rows must also share the note date.
        /// </summary>
        private void CurrentCellEndEditCDNAEvent(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                SfDataGrid grd = sender as SfDataGrid;
                Gstr6.CDNA gstr6 = (grd.SelectionUnit == GridSelectionUnit.Cell ? grd.GetSelectedCells()[0].RowData : grd.SelectedItems[0]) as Gstr6.CDNA;
                if (gstr6 == null) return;
                if ((gstr6?.ctlUploadFlag??"") != "U")
                {
                    gstr6.ctlUploadFlag = "";
                    TabCDNA.Foreground = System.Windows.Media.Brushes.Black;
                }
                string CTIN = gstr6?.CTIN ?? "";
                string SupplyType = gstr6?.SupplyType ?? "";
                double RateCasted = gstr6?.Rate ?? 0;
                double TaxableValueCasted = gstr6?.TaxableValue ?? 0;
                double InvCessAmtCasted = gstr6?.InvCessAmt ?? 0;
                string actionFlag = gstr6?.ActionFlag ?? "";
                string Notenum = gstr6?.NoteNum ?? "";
                // A null NoteDate stays null here, so the amounts below are still recomputed.
                DateTime? NoteDate = gstr6.NoteDate;
                if (grd.CurrentColumn.MappingName == "ActionFlag")
                {
                    List<Gstr6.CDNA> c = new List<Gstr6.CDNA>();
                    // NoteDate is compared as a nullable value, so a row with no date matches only
                    // other rows with no date.
                    c = new List<Gstr6.CDNA>(DataSource.CreditDebitAmedment.Where(x => x.CTIN == CTIN && x.NoteNum == Notenum && x.NoteDate == NoteDate && string.IsNullOrEmpty(x.ctlUploadFlag)).ToList());
                    for (int i = 0; i < c?.Count; i++)
                    {
                        c[i].ActionFlag = actionFlag;
                    }
                }
                if (grd.CurrentColumn.MappingName == "IGSTAmt" || grd.CurrentColumn.MappingName == "CGSTAmt" || grd.CurrentColumn.MappingName == "SGSTAmt" || grd.CurrentColumn.MappingName == "InvCessAmt")
                {
                    double IGSTAmtCastedTotal = gstr6?.IGSTAmt ?? 0;
                    double CGSTAmtCastedTotal = gstr6?.CGSTAmt ?? 0;
                    double SGSTAmtCastedTotal = gstr6?.SGSTAmt ?? 0;
                    grd.View.GetItemProperties().SetValue(gstr6, TaxableValueCasted + IGSTAmtCastedTotal + CGSTAmtCastedTotal + SGSTAmtCastedTotal + InvCessAmtCasted, "TotalAmount");
                }
                if (grd.CurrentColumn.MappingName == "Rate" || grd.CurrentColumn.MappingName == "TaxableValue" || grd.CurrentColumn.MappingName == "CGSTIN" || grd.CurrentColumn.MappingName == "SupplyType")
                {
                    // As with CDN, only a case-insensitive "INTER" puts the whole tax in IGST.
                    // Example: taxable 500 at rate 12 gives IGST 60 and a total of 560 plus cess.
                    if (SupplyType.ToUpper() == "INTER")
                    {
                        grd.View.GetItemProperties().SetValue(gstr6, Math.Round(TaxableValueCasted * (RateCasted / 100), 2), "IGSTAmt");
                        grd.View.GetItemProperties().SetValue(gstr6, null, "CGSTAmt");
                        grd.View.GetItemProperties().SetValue(gstr6, null, "SGSTAmt");
                        grd.View.GetItemProperties().SetValue(gstr6, TaxableValueCasted + (Math.Round(TaxableValueCasted * (RateCasted / 100), 2)) + InvCessAmtCasted, "TotalAmount");
                    }
                    else
                    {
                        // Any other supply type, including an empty one, splits the tax equally.
                        // Example: taxable 500 at rate 12 gives CGST 30 and SGST 30.
                        grd.View.GetItemProperties().SetValue(gstr6, null, "IGSTAmt");
                        grd.View.GetItemProperties().SetValue(gstr6, Math.Round(TaxableValueCasted * (RateCasted / 100) * 0.5, 2), "CGSTAmt");
                        grd.View.GetItemProperties().SetValue(gstr6, Math.Round(TaxableValueCasted * (RateCasted / 100) * 0.5, 2), "SGSTAmt");
                        grd.View.GetItemProperties().SetValue(gstr6, TaxableValueCasted + (Math.Round(TaxableValueCasted * (RateCasted / 100) * 0.5, 2)) +
                        (Math.Round(TaxableValueCasted * (RateCasted / 100) * 0.5, 2)) + InvCessAmtCasted, "TotalAmount");
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        #endregion

        #region ISD
        /// <summary>
        /// ISD rows have no amounts to recompute; after the upload marker reset, the handler only
        /// derives TypeofUser when the DocumentListType column was edited.
        /// </summary>
        private void CurrentCellEndEditISDEvent(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                SfDataGrid grd = sender as SfDataGrid;
                Gstr6.ISD gstr6 = (grd.SelectionUnit == GridSelectionUnit.Cell ? grd.GetSelectedCells()[0].RowData : grd.SelectedItems[0]) as Gstr6.ISD;
                if (gstr6 == null) return;
                if ((gstr6?.ctlUploadFlag??"") != "U")
                {
                    gstr6.ctlUploadFlag = "";
                    TabISD.Foreground = System.Windows.Media.Brushes.Black;
                }
                string DocType = gstr6.DocumentListType;
                if (grd.CurrentColumn.MappingName == "DocumentListType")
                {
                    // The match is exact and case-sensitive: "Eligible" gives "R", "Ineligible"
                    // gives "UR", and any other value, including null, gives "".
                    if (DocType == "Eligible")
                    { gstr6.TypeofUser = "R"; }
                    else if (DocType == "Ineligible")
                    { gstr6.TypeofUser = "UR"; }
                    else
                    { gstr6.TypeofUser = ""; }
                }                
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        #endregion

        #region ISDA
        /// <summary>
        /// Applies the ISD rules to amendment rows, using the same DocumentListType-to-TypeofUser
        /// mapping.
        /// </summary>
        private void CurrentCellEndEditISDAEvent(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                SfDataGrid grd = sender as SfDataGrid;
                Gstr6.ISDA gstr6 = (grd.SelectionUnit == GridSelectionUnit.Cell ? grd.GetSelectedCells()[0].RowData : grd.SelectedItems[0]) as Gstr6.ISDA;
                if (gstr6 == null) return;
                if ((gstr6?.ctlUploadFlag??"") != "U")
                {
                    gstr6.ctlUploadFlag = "";
                    // The tab repainted for amendment rows is TabISD.
                    TabISD.Foreground = System.Windows.Media.Brushes.Black;
                }
                string DocType = gstr6.DocumentListType;
                if (grd.CurrentColumn.MappingName == "DocumentListType")
                {
                    // The mapping is exact and case-sensitive, as for ISD: "Eligible" gives "R",
                    // "Ineligible" gives "UR", and anything else clears TypeofUser.
                    if (DocType == "Eligible")
                    { gstr6.TypeofUser = "R"; }
                    else if (DocType == "Ineligible")
                    { gstr6.TypeofUser = "UR"; }
                    else
                    { gstr6.TypeofUser = ""; }
                }

            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        #endregion

    }
}
