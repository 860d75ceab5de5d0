/*
 * Four CurrentCellEndEdit handlers, one per grid row type, update the edited row's dependent
 * columns after a cell edit. Each handler finds the edited row from the grid's selection, clears
 * any upload mark other than "U" and sets the matching tab's text to black. It then acts on the
 * edited column's MappingName: an ActionFlag edit is copied to the other rows of the same invoice
 * in DataSource, a tax or cess edit refreshes TotalAmount, and a rate, taxable value or party edit
 * recomputes the tax split. The registered-party handlers choose between IGST and an even
 * CGST/SGST split by comparing two-character state prefixes, while the unregistered ones decide
 * from SupplyType. Any exception is passed to Logger.Error and not rethrown, so the rest of that
 * handler's steps are skipped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using Syncfusion.Data.Extensions;
using Syncfusion.UI.Xaml.Grid;
using EvviTo.Core;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR4Upload.xaml
    /// </summary>
    public partial class GSTR4Upload : ApiUCBase
    {
        /// <summary>
        /// Runs after a cell edit in the B2B grid. Depending on the edited column, it updates
        /// ActionFlag on sibling rows, TotalAmount, or the tax split of the edited row.
        /// </summary>
        private void CurrentCellEndEditB2BEvent(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                var DG = sender as SfDataGrid;
                // With cell selection the row comes from the first selected cell, otherwise from
                // the first selected item. An empty selection makes the index throw, which the
                // catch logs. A row of another type casts to null and the handler returns.
                var obj = (DG.SelectionUnit == GridSelectionUnit.Cell ? DG.GetSelectedCells()[0].RowData : DG.SelectedItems[0]) as Gstr4.B2BInv;
                if (obj == null) return;
                // Any mark other than "U", null included, is cleared to "" and the B2B tab text is
                // set back to black. A row marked "U" keeps its mark and leaves the tab colour
                // alone.
                if (obj?.ctlUploadFlag != "U")
                {
                    obj.ctlUploadFlag = "";
                    TabB2B.Foreground = Brushes.Black;

                }
                // Missing text fields become "" and missing numbers become 0, so the sums below
                // treat a blank amount as zero.
                string ctin = obj?.CTIN ?? "";
                string flag = obj?.ActionFlag ?? "";
                string InvNo = obj?.InvoiceNum ?? "";
                string pos = obj?.POS ?? "";
                string type = obj?.InvoiceType;
                string revCharge = obj?.ReverseCharge;
                double rate = obj?.Rate ?? 0, taxableAmt = obj?.TaxableValue ?? 0, invcess = obj?.InvCessAmt ?? 0;
                // At most one of the three column checks below can match, because each tests a
                // different set of MappingName values.
                if (DG.CurrentColumn.MappingName == "ActionFlag")
                {
                    List<Gstr4.B2BInv> Invoicelst = new List<Gstr4.B2BInv>();
                    // Sibling rows are those with the same CTIN and invoice number whose upload
                    // mark is null or "". This copies the new action flag across one invoice,
                    // without touching rows marked "U".
                    Invoicelst = new List<Gstr4.B2BInv>(DataSource.B2BInvs.Where(x => x.CTIN == ctin && x.InvoiceNum == InvNo && string.IsNullOrEmpty(x.ctlUploadFlag)).ToList());
                    for (int i = 0; i < Invoicelst.Count; i++)
                    {
                        Invoicelst[i].ActionFlag = flag;
                    }
                }
                // After a direct edit of a tax or cess amount, TotalAmount is the taxable value
                // plus the four amounts, with nulls counted as 0. For example, 1000 + 180 IGST + 0
                // + 0 + 10 cess gives 1190. The tax amounts themselves are not recomputed here.
                if (DG.CurrentColumn.MappingName == "IGSTAmt" || DG.CurrentColumn.MappingName == "CGSTAmt" || DG.CurrentColumn.MappingName == "SGSTAmt" || DG.CurrentColumn.MappingName == "InvCessAmt")
                {
                    double iamt = obj?.IGSTAmt ?? 0, camt = obj?.CGSTAmt ?? 0, samt = obj?.SGSTAmt ?? 0;
                    DG.View.GetItemProperties().SetValue(obj, (taxableAmt + iamt + camt + samt + invcess), "TotalAmount");
                }
                // Editing rate, taxable value, CTIN or POS recomputes the tax amounts from scratch
                // and overwrites any amounts typed in by hand.
                if (DG.CurrentColumn.MappingName == "Rate" || DG.CurrentColumn.MappingName == "TaxableValue" || DG.CurrentColumn.MappingName == "CTIN" || DG.CurrentColumn.MappingName == "POS")
                {

                    // When POS is set, the first two characters of the CTIN are compared with POS.
                    // When it is not, they are compared with the first two characters of this
                    // control's GSTIN. A CTIN shorter than two characters makes Substring throw,
                    // and the catch logs it before any amount is written.
                    if (!string.IsNullOrEmpty(pos))
                    {
                        if (ctin?.ToString().Substring(0, 2) != pos)
                        {
                            // When the prefixes differ, the whole tax goes to IGST and CGST and
                            // SGST are set to null. For example, taxable 1000 at rate 18 gives
                            // IGST 180 and TotalAmount 1180 plus cess.
                            DG.View.GetItemProperties().SetValue(obj, Math.Round(taxableAmt * (rate / 100), 2), "IGSTAmt");
                            DG.View.GetItemProperties().SetValue(obj, null, "CGSTAmt");
                            DG.View.GetItemProperties().SetValue(obj, null, "SGSTAmt");
                            DG.View.GetItemProperties().SetValue(obj, (taxableAmt + Math.Round(taxableAmt * (rate / 100), 2)) + invcess, "TotalAmount");
                        }
                        else
                        {
                            // When the prefixes match, the tax is halved into CGST and SGST, each
                            // rounded to two places. Taxable 1000 at rate 18 gives 90 and 90 and
                            // TotalAmount 1180 plus cess. Because each half is rounded on its own,
                            // the two halves together need not equal the single rounded IGST
                            // figure the other branch would give.
                            DG.View.GetItemProperties().SetValue(obj, null, "IGSTAmt");
                            DG.View.GetItemProperties().SetValue(obj, Math.Round((taxableAmt * (rate / 100)) * 0.5, 2), "CGSTAmt");
                            DG.View.GetItemProperties().SetValue(obj, Math.Round((taxableAmt * (rate / 100)) * 0.5, 2), "SGSTAmt");
                            DG.View.GetItemProperties().SetValue(obj, (taxableAmt + Math.Round((taxableAmt * (rate / 100)) * 0.5, 2) + Math.Round((taxableAmt * (rate / 100)) * 0.5, 2)) + invcess, "TotalAmount");
                        }
                    }
                    else
                    {
                        // With no POS, the CTIN prefix is compared with the GSTIN member's prefix
                        // instead. The IGST or CGST/SGST outcomes are the same as above.
                        if (GSTIN.Substring(0, 2) != ctin?.ToString().Substring(0, 2))
                        {
                            DG.View.GetItemProperties().SetValue(obj, Math.Round(taxableAmt * (rate / 100), 2), "IGSTAmt");
                            DG.View.GetItemProperties().SetValue(obj, null, "CGSTAmt");
                            DG.View.GetItemProperties().SetValue(obj, null, "SGSTAmt");
                            DG.View.GetItemProperties().SetValue(obj, (taxableAmt + Math.Round(taxableAmt * (rate / 100), 2)) + invcess, "TotalAmount");
                        }
                        else
                        {
                            DG.View.GetItemProperties().SetValue(obj, null, "IGSTAmt");
                            DG.View.GetItemProperties().SetValue(obj, Math.Round((taxableAmt * (rate / 100)) * 0.5, 2), "CGSTAmt");
                            DG.View.GetItemProperties().SetValue(obj, Math.Round((taxableAmt * (rate / 100)) * 0.5, 2), "SGSTAmt");
                            DG.View.GetItemProperties().SetValue(obj, (taxableAmt + Math.Round((taxableAmt * (rate / 100)) * 0.5, 2) + Math.Round((taxableAmt * (rate / 100)) * 0.5, 2)) + invcess, "TotalAmount");
                        }
                    }
                }

            }
            catch (Exception err)
            {
                // Errors from an empty selection, a short CTIN or GSTIN, or a failed property
                // write end up here. Any updates made before the error stay in place.
                Logger.Error(err);
            }
        }

        /// <summary>
        /// Follows the same steps as the B2B handler, but for the amended B2B grid, its
        /// DataSource.B2BAInvs list and the B2BA tab.
        /// </summary>
        private void CurrentCellEndEditB2BAEvent(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                var DG = sender as SfDataGrid;
                // The row must be a Gstr4.B2BAInv. Anything else gives null and the handler
                // returns.
                var obj = (DG.SelectionUnit == GridSelectionUnit.Cell ? DG.GetSelectedCells()[0].RowData : DG.SelectedItems[0]) as Gstr4.B2BAInv;
                if (obj == null) return;
                // Rows not marked "U" have their mark cleared to "" and the B2BA tab text set to
                // black.
                if (obj?.ctlUploadFlag != "U")
                {
                    obj.ctlUploadFlag = "";
                    TabB2BA.Foreground = Brushes.Black;

                }
                string ctin = obj?.CTIN ?? "";
                string flag = obj?.ActionFlag ?? "";
                string InvNo = obj?.InvoiceNum ?? "";
                string pos = obj?.POS ?? "";
                string type = obj?.InvoiceType;
                string revCharge = obj?.ReverseCharge;
                double rate = obj?.Rate ?? 0, taxableAmt = obj?.TaxableValue ?? 0, invcess = obj?.InvCessAmt ?? 0;
                if (DG.CurrentColumn.MappingName == "ActionFlag")
                {
                    List<Gstr4.B2BAInv> Invoicelst = new List<Gstr4.B2BAInv>();
                    // Siblings share the CTIN and invoice number and have a null or "" upload
                    // mark.
                    Invoicelst = new List<Gstr4.B2BAInv>(DataSource.B2BAInvs.Where(x => x.CTIN == ctin && x.InvoiceNum == InvNo && string.IsNullOrEmpty(x.ctlUploadFlag)).ToList());
                    for (int i = 0; i < Invoicelst.Count; i++)
                    {
                        Invoicelst[i].ActionFlag = flag;
                    }
                }
                // Tax or cess edits only re-add TotalAmount from the row's current values, with
                // nulls counted as 0.
                if (DG.CurrentColumn.MappingName == "IGSTAmt" || DG.CurrentColumn.MappingName == "CGSTAmt" || DG.CurrentColumn.MappingName == "SGSTAmt" || DG.CurrentColumn.MappingName == "InvCessAmt")
                {
                    double iamt = obj?.IGSTAmt ?? 0, camt = obj?.CGSTAmt ?? 0, samt = obj?.SGSTAmt ?? 0;
                    DG.View.GetItemProperties().SetValue(obj, (taxableAmt + iamt + camt + samt + invcess), "TotalAmount");
                }
                if (DG.CurrentColumn.MappingName == "Rate" || DG.CurrentColumn.MappingName == "TaxableValue" || DG.CurrentColumn.MappingName == "CTIN" || DG.CurrentColumn.MappingName == "POS")
                {

                    // The same prefix test as for B2B decides between IGST alone and an even
                    // CGST/SGST split.
                    if (!string.IsNullOrEmpty(pos))
                    {
                        if (ctin?.ToString().Substring(0, 2) != pos)
                        {
                            DG.View.GetItemProperties().SetValue(obj, Math.Round(taxableAmt * (rate / 100), 2), "IGSTAmt");
                            DG.View.GetItemProperties().SetValue(obj, null, "CGSTAmt");
                            DG.View.GetItemProperties().SetValue(obj, null, "SGSTAmt");
                            DG.View.GetItemProperties().SetValue(obj, (taxableAmt + Math.Round(taxableAmt * (rate / 100), 2)) + invcess, "TotalAmount");
                        }
                        else
                        {
                            DG.View.GetItemProperties().SetValue(obj, null, "IGSTAmt");
                            DG.View.GetItemProperties().SetValue(obj, Math.Round((taxableAmt * (rate / 100)) * 0.5, 2), "CGSTAmt");
                            DG.View.GetItemProperties().SetValue(obj, Math.Round((taxableAmt * (rate / 100)) * 0.5, 2), "SGSTAmt");
                            DG.View.GetItemProperties().SetValue(obj, (taxableAmt + Math.Round((taxableAmt * (rate / 100)) * 0.5, 2) + Math.Round((taxableAmt * (rate / 100)) * 0.5, 2)) + invcess, "TotalAmount");
                        }
                    }
                    else
                    {
                        // Without POS, the GSTIN member's prefix is the point of comparison. A
                        // CTIN or GSTIN under two characters throws into the catch.
                        if (GSTIN.Substring(0, 2) != ctin?.ToString().Substring(0, 2))
                        {
                            DG.View.GetItemProperties().SetValue(obj, Math.Round(taxableAmt * (rate / 100), 2), "IGSTAmt");
                            DG.View.GetItemProperties().SetValue(obj, null, "CGSTAmt");
                            DG.View.GetItemProperties().SetValue(obj, null, "SGSTAmt");
                            DG.View.GetItemProperties().SetValue(obj, (taxableAmt + Math.Round(taxableAmt * (rate / 100), 2)) + invcess, "TotalAmount");
                        }
                        else
                        {
                            DG.View.GetItemProperties().SetValue(obj, null, "IGSTAmt");
                            DG.View.GetItemProperties().SetValue(obj, Math.Round((taxableAmt * (rate / 100)) * 0.5, 2), "CGSTAmt");
                            DG.View.GetItemProperties().SetValue(obj, Math.Round((taxableAmt * (rate / 100)) * 0.5, 2), "SGSTAmt");
                            DG.View.GetItemProperties().SetValue(obj, (taxableAmt + Math.Round((taxableAmt * (rate / 100)) * 0.5, 2) + Math.Round((taxableAmt * (rate / 100)) * 0.5, 2)) + invcess, "TotalAmount");
                        }
                    }
                }

            }
            catch (Exception err)
            {
                Logger.Error(err);
            }
        }

        /// <summary>
        /// Handler for the unregistered-supplier grid. Sibling rows are matched by invoice number
        /// and date, and the tax split is driven by SupplyType instead of state prefixes.
        /// </summary>
        private void CurrentCellEndEditB2BUREvent(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                var DG = sender as SfDataGrid;
                // Only a Gstr4.B2BUr row goes on. Any other row casts to null and ends the
                // handler.
                var obj = (DG.SelectionUnit == GridSelectionUnit.Cell ? DG.GetSelectedCells()[0].RowData : DG.SelectedItems[0]) as Gstr4.B2BUr;
                if (obj == null) return;
                // A mark other than "U" is reset to "" and the B2BUR tab text is set to black.
                if (obj?.ctlUploadFlag != "U")
                {
                    obj.ctlUploadFlag = "";
                    TabB2BUR.Foreground = Brushes.Black;

                }
                // SupplyType defaults to "", so the null-or-empty test below never meets a null.
                string pos = obj?.POS, type = obj?.SupplyType ?? "", flag = obj?.ActionFlag ?? "", InvNo = obj?.InvoiceNum ?? "";
                // The invoice date may still be null here. Such a row is then grouped with other
                // rows that have no date yet.
                var InvDate = obj.InvoiceDate;
                double rate = obj?.Rate ?? 0, taxableAmt = obj?.TaxableValue ?? 0, invcess = obj?.InvCessAmt ?? 0;
                if (DG.CurrentColumn.MappingName == "ActionFlag")
                {

                    List<Gstr4.B2BUr> Invoicelst = new List<Gstr4.B2BUr>();
                    // Unregistered suppliers have no CTIN, so sibling rows are matched on invoice
                    // number and date instead. Only rows whose upload mark is null or "" take
                    // the new flag.
                    Invoicelst = new List<Gstr4.B2BUr>(DataSource.B2burs.Where(x => x.InvoiceNum == InvNo && x.InvoiceDate == InvDate && string.IsNullOrEmpty(x.ctlUploadFlag)).ToList());
                    for (int i = 0; i < Invoicelst.Count; i++)
                    {
                        Invoicelst[i].ActionFlag = flag;
                    }
                }
                // Editing an amount re-adds TotalAmount as taxable value plus IGST, CGST, SGST and
                // cess, with nulls counted as 0.
                if (DG.CurrentColumn.MappingName == "IGSTAmt" || DG.CurrentColumn.MappingName == "CGSTAmt" || DG.CurrentColumn.MappingName == "SGSTAmt" || DG.CurrentColumn.MappingName == "InvCessAmt")
                {
                    double iamt = obj?.IGSTAmt ?? 0, camt = obj?.CGSTAmt ?? 0, samt = obj?.SGSTAmt ?? 0;
                    DG.View.GetItemProperties().SetValue(obj, (taxableAmt + iamt + camt + samt + invcess), "TotalAmount");
                }
                // Only rate, taxable value and SupplyType trigger a recompute here. This test has
                // no CTIN or POS column.
                if (DG.CurrentColumn.MappingName == "Rate" || DG.CurrentColumn.MappingName == "TaxableValue" || DG.CurrentColumn.MappingName == "SupplyType")
                {

                    // An empty SupplyType is handled like any value other than "INTER": the tax is
                    // split evenly into CGST and SGST. For example, 500 at rate 12 gives 30 and 30
                    // and TotalAmount 560 plus cess.
                    if (String.IsNullOrEmpty(type.ToString()))
                    {
                        DG.View.GetItemProperties().SetValue(obj, null, "IGSTAmt");
                        DG.View.GetItemProperties().SetValue(obj, Math.Round((taxableAmt * (rate / 100)) * 0.5, 2), "CGSTAmt");
                        DG.View.GetItemProperties().SetValue(obj, Math.Round((taxableAmt * (rate / 100)) * 0.5, 2), "SGSTAmt");
                        DG.View.GetItemProperties().SetValue(obj, (taxableAmt + Math.Round((taxableAmt * (rate / 100)) * 0.5, 2) + Math.Round((taxableAmt * (rate / 100)) * 0.5, 2)) + invcess, "TotalAmount");
                    }
                    else if (type == "INTER")
                    {
                        // Only the exact, case-sensitive value "INTER" puts the whole tax into
                        // IGST and clears CGST and SGST. For example, 500 at 12 gives IGST 60 and
                        // TotalAmount 560 plus cess.
                        DG.View.GetItemProperties().SetValue(obj, Math.Round(taxableAmt * (rate / 100), 2), "IGSTAmt");
                        DG.View.GetItemProperties().SetValue(obj, null, "CGSTAmt");
                        DG.View.GetItemProperties().SetValue(obj, null, "SGSTAmt");
                        DG.View.GetItemProperties().SetValue(obj, (taxableAmt + Math.Round(taxableAmt * (rate / 100), 2)) + invcess, "TotalAmount");
                    }
                    else
                    {
                        // Any other SupplyType, including other casings of "INTER", takes the even
                        // CGST/SGST split.
                        DG.View.GetItemProperties().SetValue(obj, null, "IGSTAmt");
                        DG.View.GetItemProperties().SetValue(obj, Math.Round((taxableAmt * (rate / 100)) * 0.5, 2), "CGSTAmt");
                        DG.View.GetItemProperties().SetValue(obj, Math.Round((taxableAmt * (rate / 100)) * 0.5, 2), "SGSTAmt");
                        DG.View.GetItemProperties().SetValue(obj, (taxableAmt + Math.Round((taxableAmt * (rate / 100)) * 0.5, 2) + Math.Round((taxableAmt * (rate / 100)) * 0.5, 2)) + invcess, "TotalAmount");
                    }
                }

            }
            catch (Exception err)
            {
                // The exception is logged and not rethrown, so amounts written before it stay as
                // they are.
                Logger.Error(err);
            }
        }

        /// <summary>
        /// Amended unregistered-supplier version of the handler above. It works on
        /// DataSource.B2burAs and the B2BURA tab, with the same invoice-number-and-date grouping
        /// and SupplyType rule.
        /// </summary>
        private void CurrentCellEndEditB2BURAEvent(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                var DG = sender as SfDataGrid;
                // Only a Gstr4.B2BUrA row goes on. Any other row, or no row, ends the handler.
                var obj = (DG.SelectionUnit == GridSelectionUnit.Cell ? DG.GetSelectedCells()[0].RowData : DG.SelectedItems[0]) as Gstr4.B2BUrA;
                if (obj == null) return;
                // A mark other than "U" is reset to "" and the B2BURA tab text is set to black.
                if (obj?.ctlUploadFlag != "U")
                {
                    obj.ctlUploadFlag = "";
                    TabB2BURA.Foreground = Brushes.Black;

                }
                // SupplyType defaults to "" here as well, which keeps type.ToString() below from
                // meeting a null.
                string pos = obj?.POS, type = obj?.SupplyType ?? "", flag = obj?.ActionFlag ?? "", InvNo = obj?.InvoiceNum ?? "";
                // The invoice date may still be null here. Such a row is then grouped with other
                // rows that have no date yet.
                var InvDate = obj.InvoiceDate;
                double rate = obj?.Rate ?? 0, taxableAmt = obj?.TaxableValue ?? 0, invcess = obj?.InvCessAmt ?? 0;
                if (DG.CurrentColumn.MappingName == "ActionFlag")
                {

                    List<Gstr4.B2BUrA> Invoicelst = new List<Gstr4.B2BUrA>();
                    // Amended unregistered rows are grouped by invoice number and date. Only rows
                    // with a null or "" upload mark take the changed flag.
                    Invoicelst = new List<Gstr4.B2BUrA>(DataSource.B2burAs.Where(x => x.InvoiceNum == InvNo && x.InvoiceDate == InvDate && string.IsNullOrEmpty(x.ctlUploadFlag)).ToList());
                    for (int i = 0; i < Invoicelst.Count; i++)
                    {
                        Invoicelst[i].ActionFlag = flag;
                    }
                }
                // Tax or cess edits refresh TotalAmount only, with nulls counted as 0.
                if (DG.CurrentColumn.MappingName == "IGSTAmt" || DG.CurrentColumn.MappingName == "CGSTAmt" || DG.CurrentColumn.MappingName == "SGSTAmt" || DG.CurrentColumn.MappingName == "InvCessAmt")
                {
                    double iamt = obj?.IGSTAmt ?? 0, camt = obj?.CGSTAmt ?? 0, samt = obj?.SGSTAmt ?? 0;
                    DG.View.GetItemProperties().SetValue(obj, (taxableAmt + iamt + camt + samt + invcess), "TotalAmount");
                }
                if (DG.CurrentColumn.MappingName == "Rate" || DG.CurrentColumn.MappingName == "TaxableValue" || DG.CurrentColumn.MappingName == "SupplyType")
                {

                    // An empty SupplyType and any SupplyType other than "INTER" both split the tax
                    // evenly between CGST and SGST, each half rounded to two places.
                    if (String.IsNullOrEmpty(type.ToString()))
                    {
                        DG.View.GetItemProperties().SetValue(obj, null, "IGSTAmt");
                        DG.View.GetItemProperties().SetValue(obj, Math.Round((taxableAmt * (rate / 100)) * 0.5, 2), "CGSTAmt");
                        DG.View.GetItemProperties().SetValue(obj, Math.Round((taxableAmt * (rate / 100)) * 0.5, 2), "SGSTAmt");
                        DG.View.GetItemProperties().SetValue(obj, (taxableAmt + Math.Round((taxableAmt * (rate / 100)) * 0.5, 2) + Math.Round((taxableAmt * (rate / 100)) * 0.5, 2)) + invcess, "TotalAmount");
                    }
                    else if (type == "INTER")
                    {
                        // An "INTER" supply puts the full rounded tax in IGST and sets both halves
                        // to null.
                        DG.View.GetItemProperties().SetValue(obj, Math.Round(taxableAmt * (rate / 100), 2), "IGSTAmt");
                        DG.View.GetItemProperties().SetValue(obj, null, "CGSTAmt");
                        DG.View.GetItemProperties().SetValue(obj, null, "SGSTAmt");
                        DG.View.GetItemProperties().SetValue(obj, (taxableAmt + Math.Round(taxableAmt * (rate / 100), 2)) + invcess, "TotalAmount");
                    }
                    else
                    {
                        DG.View.GetItemProperties().SetValue(obj, null, "IGSTAmt");
                        DG.View.GetItemProperties().SetValue(obj, Math.Round((taxableAmt * (rate / 100)) * 0.5, 2), "CGSTAmt");
                        DG.View.GetItemProperties().SetValue(obj, Math.Round((taxableAmt * (rate / 100)) * 0.5, 2), "SGSTAmt");
                        DG.View.GetItemProperties().SetValue(obj, (taxableAmt + Math.Round((taxableAmt * (rate / 100)) * 0.5, 2) + Math.Round((taxableAmt * (rate / 100)) * 0.5, 2)) + invcess, "TotalAmount");
                    }
                }

            }
            catch (Exception err)
            {
                // Failures are logged and the handler returns without rethrowing.
                Logger.Error(err);
            }
        }
    }
}
