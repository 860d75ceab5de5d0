/*
 * Handles the end of a cell edit in the B2B and B2BA invoice grids. Each handler finds the edited
 * row, resets or restores its upload flag, copies a changed action flag onto other rows of the
 * same invoice, fills trade names from the GSTIN master list, and recomputes the tax amounts and
 * the total. Both handlers share the control's GSTIN, TaxPayerID, DataSource and
 * SearchTaxPayerDBContext, and write computed values through the grid view's item properties by
 * property name. Tax is split by comparing the first two characters of the taxpayer GSTIN with the
 * row's POS or CTIN: a match gives half the rate each to CGST and SGST, a mismatch gives the whole
 * rate to IGST.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Media;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.Data.Extensions;
using GenerateUDIN;
using System.Windows.Forms;
using EvviTo.Core;
using static EvviTo.Core.Gstr1;
using static EvviTo.Core.SharedModel;
using System.Collections.ObjectModel;
using EvviTo.Controls.Common;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR1Upload.xaml
    /// </summary>
    public partial class GSTR1Upload : ApiUCBase
    {
        #region Editable Events

        /// <summary>
        /// Runs after a B2B grid cell edit ends. It reads the edited row once, then applies each
        /// column-specific step in turn, so one edit can trigger several steps. For example,
        /// editing CTIN both looks up the trade name and recomputes the tax split.
        /// </summary>
        void CurrentCellEndEditB2BEvent(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                SfDataGrid s = sender as SfDataGrid;

                B2BInv entry = null;
                // In cell selection mode the row comes from the first selected cell; otherwise it
                // is the first selected item. If nothing is selected, indexing [0] throws, and the
                // catch below logs it.
                if (s.SelectionUnit == GridSelectionUnit.Cell)
                {
                    entry = s.GetSelectedCells()[0].RowData as B2BInv;
                }
                else
                {
                    ObservableCollection<object> items = s.SelectedItems;
                    entry = items[0] as B2BInv;
                }
                // Null when the selected row is not a B2BInv, so such edits change nothing.
                if (entry == null)
                    return;

                // Any flag other than "U" is cleared to "", and both tab headers are painted
                // black. A row already flagged "U" keeps its flag and leaves the tabs as they are.
                if (entry?.ctlUploadFlag != "U")
                {
                    entry.ctlUploadFlag = "";
                    TabB2BOrB2BA.Foreground = Brushes.Black;
                    TabB2B.Foreground = Brushes.Black;
                }

                // These values are captured before any writes below. Missing text becomes "" and
                // missing numbers become 0, so the later comparisons and arithmetic do not meet
                // null.
                string ctin = entry?.CTIN ?? "";
                string ecommerceGSTIN = entry?.EcomCTIN ?? "";
                string actionFlag = entry?.ActionFlag ?? "";
                string invoiceNumber = entry?.InvoiceNum ?? "";
                string POS = entry?.POS ?? "";
                string invoiceType = entry?.InvoiceType ?? "";
                double differentialRate = entry?.DifferentialPercent ?? 0;
                string reverseCharge = entry?.ReverseCharge;
                // A new action flag is copied to every row of the same invoice, matched by CTIN
                // and invoice number. The edited row is usually among them, because a non-"U" flag
                // was cleared above.
                if (s.CurrentColumn.MappingName == "ActionFlag")
                {
                    List<B2BInv> filteredinv = new List<B2BInv>();
                    // Rows match on CTIN and invoice number. Only rows whose upload flag is null or
                    // "" get the new action flag, so rows holding "U" keep their own.
                    filteredinv = DataSource.B2BInvs.Where(x => x.CTIN == ctin && x.InvoiceNum == invoiceNumber && string.IsNullOrEmpty(x.ctlUploadFlag)).ToList();
                    for (int i = 0; i < filteredinv.Count; i++)
                    {
                        filteredinv[i].ActionFlag = actionFlag;
                    }
                }
                // An action flag that is set and is neither "U" nor "N" clears the upload flag.
                // Otherwise a row with a checksum gets "U" back. For example, a row with a
                // checksum and action flag "N" ends as "U" even though the earlier step cleared
                // it.
                if (!(string.IsNullOrEmpty(actionFlag)) && actionFlag != "U" && actionFlag != "N")
                {
                    entry.ctlUploadFlag = "";
                }
                else if (!(string.IsNullOrEmpty(entry.CheckSum)))
                    entry.ctlUploadFlag = "U";

                // Rate is a percentage: 18 means 18%. All three values default to 0 when missing.
                double rate = entry?.Rate ?? 0;
                double taxableValue = entry?.TaxableValue ?? 0;
                double cess = entry?.InvCessAmt ?? 0;
                MasterContext db = SearchTaxPayerDBContext;
                if (s.CurrentColumn.MappingName == "CTIN")
                {
                    // The GSTIN match is case-insensitive and ignores surrounding spaces, and it
                    // is limited to the current taxpayer's master list. With no match, the trade
                    // name is left unchanged.
                    var gstin = db.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == ctin.ToUpper().Trim());
                    if (gstin != null)
                    {
                        // The trader name is preferred; the legal name is used only when the
                        // trader name is null or empty.
                        if (!string.IsNullOrEmpty(gstin.TraderName))
                        {
                            entry.CTINTradeName = gstin?.TraderName ?? "";
                        }
                        else
                        {
                            entry.CTINTradeName = gstin?.LegalName ?? "";
                        }
                    }
                }
                // Same lookup as for CTIN, but for the e-commerce GSTIN, filling
                // EcomCTINTradeName.
                if (s.CurrentColumn.MappingName == "EcomCTIN")
                {
                    var gstin = db.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == ecommerceGSTIN.ToUpper().Trim());
                    if (gstin != null)
                    {
                        if (!string.IsNullOrEmpty(gstin.TraderName))
                        {
                            entry.EcomCTINTradeName = gstin?.TraderName ?? "";
                        }
                        else
                        {
                            entry.EcomCTINTradeName = gstin?.LegalName ?? "";
                        }
                    }
                }
                // After a tax amount is edited by hand, only the total is recomputed, as taxable
                // value plus the three taxes plus cess; the taxes themselves are kept. Example:
                // 1000 + 180 + 0 + 0 + 10 = 1190.
                if (s.CurrentColumn.MappingName == "IGSTAmt" || s.CurrentColumn.MappingName == "CGSTAmt" || s.CurrentColumn.MappingName == "SGSTAmt" || s.CurrentColumn.MappingName == "InvCessAmt")
                {
                    double igstAmount = entry?.IGSTAmt ?? 0;
                    double cgstAmount = entry?.CGSTAmt ?? 0;
                    double sgstAmount = entry?.SGSTAmt ?? 0;


                    s.View.GetItemProperties().SetValue(entry, taxableValue + igstAmount + cgstAmount + sgstAmount + cess, "TotalAmount");
                }
                // These columns change which taxes apply or their base, so the split is recomputed
                // from rate and taxable value, overwriting any tax amounts entered by hand.
                if (s.CurrentColumn.MappingName == "InvoiceType" || s.CurrentColumn.MappingName == "ReverseCharge" || s.CurrentColumn.MappingName == "Rate" || s.CurrentColumn.MappingName == "TaxableValue" || s.CurrentColumn.MappingName == "CTIN" || s.CurrentColumn.MappingName == "POS")
                {
                    // SEWP, SEWOP or any positive differential percent puts all tax into IGST,
                    // whatever the state codes are.
                    if (invoiceType == "SEWP" || invoiceType == "SEWOP" || differentialRate > 0)
                    {
                        // SEWOP carries no IGST, so its total below is taxable value plus cess
                        // only.
                        if (invoiceType == "SEWOP")
                        {
                            s.View.GetItemProperties().SetValue(entry, null, "IGSTAmt");
                        }
                        else
                        {
                            s.View.GetItemProperties().SetValue(entry, Math.Round(taxableValue * (rate / 100), 2), "IGSTAmt");
                        }
                        s.View.GetItemProperties().SetValue(entry, null, "CGSTAmt");
                        s.View.GetItemProperties().SetValue(entry, null, "SGSTAmt");
                        // Example: taxable 1000 at rate 18 with cess 10 gives IGST 180 and total
                        // 1190 for SEWP, and total 1010 for SEWOP.
                        s.View.GetItemProperties().SetValue(entry, taxableValue + (invoiceType == "SEWOP" ? 0 : Math.Round(taxableValue * (rate / 100), 2)) + cess, "TotalAmount");
                    }

                    else if (invoiceType == "DE")
                    {
                        // For DE rows in this handler, the state is taken from the first two
                        // characters of CTIN, not POS. If CTIN or GSTIN is shorter than two
                        // characters, Substring throws and the catch logs it, leaving any values
                        // already written in place.
                        if (GSTIN.Substring(0, 2) != ctin?.ToString()?.Substring(0, 2))
                        {
                            s.View.GetItemProperties().SetValue(entry, Math.Round(taxableValue * (rate / 100), 2), "IGSTAmt");
                            s.View.GetItemProperties().SetValue(entry, null, "CGSTAmt");
                            s.View.GetItemProperties().SetValue(entry, null, "SGSTAmt");

                            s.View.GetItemProperties().SetValue(entry, taxableValue + (Math.Round(taxableValue * (rate / 100), 2)) + cess, "TotalAmount");
                        }
                        else
                        {
                            s.View.GetItemProperties().SetValue(entry, null, "IGSTAmt");
                            // Each half is rounded separately. Example: taxable 1000 at rate 18
                            // gives CGST 90 and SGST 90, so the total is 1180 plus cess.
                            s.View.GetItemProperties().SetValue(entry, Math.Round(taxableValue * (rate / 100) * 0.5, 2), "CGSTAmt");
                            s.View.GetItemProperties().SetValue(entry, Math.Round(taxableValue * (rate / 100) * 0.5, 2), "SGSTAmt");
                            s.View.GetItemProperties().SetValue(entry, taxableValue + Math.Round(taxableValue * (rate / 100) * 0.5, 2) + Math.Round(taxableValue * (rate / 100) * 0.5, 2) + cess, "TotalAmount");
                        }
                    }
                    else
                    {
                        // With no POS, the counterparty state comes from the CTIN prefix instead.
                        if (string.IsNullOrEmpty(POS.ToString()))
                        {
                            if (GSTIN.Substring(0, 2) != ctin?.ToString()?.Substring(0, 2))
                            {
                                s.View.GetItemProperties().SetValue(entry, Math.Round(taxableValue * (rate / 100), 2), "IGSTAmt");
                                s.View.GetItemProperties().SetValue(entry, null, "CGSTAmt");
                                s.View.GetItemProperties().SetValue(entry, null, "SGSTAmt");
                                s.View.GetItemProperties().SetValue(entry, taxableValue + (Math.Round(taxableValue * (rate / 100), 2)) + cess, "TotalAmount");
                            }
                            else
                            {
                                s.View.GetItemProperties().SetValue(entry, null, "IGSTAmt");
                                s.View.GetItemProperties().SetValue(entry, Math.Round(taxableValue * (rate / 100) * 0.5, 2), "CGSTAmt");
                                s.View.GetItemProperties().SetValue(entry, Math.Round(taxableValue * (rate / 100) * 0.5, 2), "SGSTAmt");
                                s.View.GetItemProperties().SetValue(entry, taxableValue + Math.Round(taxableValue * (rate / 100) * 0.5, 2) + Math.Round(taxableValue * (rate / 100) * 0.5, 2) + cess, "TotalAmount");
                            }
                        }
                        else
                        {

                            // With a POS, its first two characters are compared with the taxpayer
                            // GSTIN prefix. Example: GSTIN and POS starting with the same two
                            // digits take the CGST/SGST branch.
                            if (GSTIN?.Substring(0, 2) != POS?.ToString()?.Substring(0, 2))
                            {
                                s.View.GetItemProperties().SetValue(entry, Math.Round(taxableValue * (rate / 100), 2), "IGSTAmt");
                                s.View.GetItemProperties().SetValue(entry, null, "CGSTAmt");
                                s.View.GetItemProperties().SetValue(entry, null, "SGSTAmt");

                                s.View.GetItemProperties().SetValue(entry, taxableValue + (Math.Round(taxableValue * (rate / 100), 2)) + cess, "TotalAmount");
                            }
                            else
                            {
                                // In this branch IGST is set to 0 directly on the entry, not to
                                // null through the view as in the other same-state branches.
                                entry.IGSTAmt = 0;
                                s.View.GetItemProperties().SetValue(entry, Math.Round(taxableValue * (rate / 100) * 0.5, 2), "CGSTAmt");
                                s.View.GetItemProperties().SetValue(entry, Math.Round(taxableValue * (rate / 100) * 0.5, 2), "SGSTAmt");
                                s.View.GetItemProperties().SetValue(entry, taxableValue + Math.Round(taxableValue * (rate / 100) * 0.5, 2) + Math.Round(taxableValue * (rate / 100) * 0.5, 2) + cess, "TotalAmount");
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Every failure in the handler ends here and is only logged. Cell values written
                // before the exception stay as they are.
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Runs after a B2BA grid cell edit ends and follows the B2B handler's steps on B2BAInv
        /// rows. It differs in a few places: GSTIN lookups use exact matching, SEWOP gets IGST like
        /// SEWP, and DE rows compare POS instead of CTIN.
        /// </summary>
        void CurrentCellEndEditB2BAEvent(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                SfDataGrid s = sender as SfDataGrid;

                B2BAInv entry = null;
                if (s.SelectionUnit == GridSelectionUnit.Cell)
                {
                    // In cell selection mode the row comes from the first selected cell; with no
                    // selection, indexing [0] throws and is logged below.
                    entry = s.GetSelectedCells()[0].RowData as B2BAInv;
                }
                else
                {
                    ObservableCollection<object> items = s.SelectedItems;
                    entry = items[0] as B2BAInv;
                }
                if (entry == null)
                    return;
                // A non-"U" flag is cleared, and the B2BA tab and the shared tab header are
                // painted black.
                if (entry?.ctlUploadFlag != "U")
                {
                    entry.ctlUploadFlag = "";
                    TabB2BOrB2BA.Foreground = Brushes.Black;
                    TabB2BA.Foreground = Brushes.Black;
                }

                string ctin = entry?.CTIN ?? "";
                string ecommerceGSTIN = entry?.EcomCTIN ?? "";
                string actionFlag = entry?.ActionFlag ?? "";
                string invoiceNumber = entry?.InvoiceNum ?? "";
                string POS = entry?.POS ?? "";
                string invoiceType = entry?.InvoiceType ?? "";
                double differentialRate = entry?.DifferentialPercent ?? 0;
                string reverseCharge = entry?.ReverseCharge;
                MasterContext db = SearchTaxPayerDBContext;
                double cess;
                if (s.CurrentColumn.MappingName == "CTIN")
                {
                    // Unlike the B2B handler, the match here is exact, so case or spacing
                    // differences find no master entry and leave the trade name unchanged.
                    var gstin = db.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN == ctin);
                    if (gstin != null)
                    {
                        if (!string.IsNullOrEmpty(gstin.TraderName))
                        {
                            entry.CTINTradeName = gstin?.TraderName ?? "";
                        }
                        else
                        {
                            entry.CTINTradeName = gstin?.LegalName ?? "";
                        }
                    }
                }
                if (s.CurrentColumn.MappingName == "EcomCTIN")
                {
                    // Exact match on the e-commerce GSTIN; when the trader name is empty, the
                    // legal name is used.
                    var gstin = db.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN == ecommerceGSTIN);
                    if (gstin != null)
                    {
                        if (!string.IsNullOrEmpty(gstin.TraderName))
                        {
                            entry.EcomCTINTradeName = gstin?.TraderName ?? "";
                        }
                        else
                        {
                            entry.EcomCTINTradeName = gstin?.LegalName ?? "";
                        }
                    }
                }
                // Copies the new action flag to rows of the same CTIN and invoice number whose
                // upload flag is null or "".
                if (s.CurrentColumn.MappingName == "ActionFlag")
                {
                    List<B2BAInv> filteredinv = new List<B2BAInv>();
                    // Only rows with the same CTIN and invoice number whose upload flag is null or
                    // "" take the new action flag.
                    filteredinv = DataSource.B2BAInvs.Where(x => x.CTIN == ctin && x.InvoiceNum == invoiceNumber && string.IsNullOrEmpty(x.ctlUploadFlag)).ToList();
                    for (int i = 0; i < filteredinv.Count; i++)
                    {
                        filteredinv[i].ActionFlag = actionFlag;
                    }
                }
                // Same rule as for B2B: an action flag other than "U" or "N" clears the upload
                // flag, otherwise a checksum restores "U".
                if (!(string.IsNullOrEmpty(actionFlag)) && actionFlag != "U" && actionFlag != "N")
                {
                    entry.ctlUploadFlag = "";
                }
                else if (!(string.IsNullOrEmpty(entry.CheckSum)))
                    entry.ctlUploadFlag = "U";

                // column3Value holds the rate as a percentage and column4Value holds the taxable
                // value; both are 0 when missing.
                double column3Value = entry?.Rate ?? 0;
                double column4Value = entry?.TaxableValue ?? 0;
                cess = entry?.InvCessAmt ?? 0;
                if (s.CurrentColumn.MappingName == "IGSTAmt" || s.CurrentColumn.MappingName == "CGSTAmt" || s.CurrentColumn.MappingName == "SGSTAmt" || s.CurrentColumn.MappingName == "InvCessAmt")
                {
                    double igstAmount = entry?.IGSTAmt ?? 0;
                    double cgstAmount = entry?.CGSTAmt ?? 0;
                    double sgstAmount = entry?.SGSTAmt ?? 0;


                    // Example: taxable 500, IGST 90, cess 5 gives total 595.
                    s.View.GetItemProperties().SetValue(entry, column4Value + igstAmount + cgstAmount + sgstAmount + cess, "TotalAmount");
                }
                if (s.CurrentColumn.MappingName == "InvoiceType" || s.CurrentColumn.MappingName == "ReverseCharge" || s.CurrentColumn.MappingName == "Rate" || s.CurrentColumn.MappingName == "TaxableValue" || s.CurrentColumn.MappingName == "CTIN" || s.CurrentColumn.MappingName == "POS")
                {
                    // All three cases, SEWOP included, put the full rate into IGST. Example: 1000
                    // at rate 5 gives IGST 50 and total 1050 plus cess.
                    if (invoiceType == "SEWP" || invoiceType == "SEWOP" || differentialRate > 0)
                    {
                        s.View.GetItemProperties().SetValue(entry, Math.Round(column4Value * (column3Value / 100), 2), "IGSTAmt");
                        s.View.GetItemProperties().SetValue(entry, null, "CGSTAmt");
                        s.View.GetItemProperties().SetValue(entry, null, "SGSTAmt");
                        s.View.GetItemProperties().SetValue(entry, column4Value + (Math.Round(column4Value * (column3Value / 100), 2)) + cess, "TotalAmount");
                    }

                    else if (invoiceType == "DE")
                    {
                        // For DE rows this handler compares against the POS prefix. An empty POS
                        // makes Substring throw, and the exception is logged.
                        if (GSTIN.Substring(0, 2) != POS?.ToString()?.Substring(0, 2))
                        {
                            s.View.GetItemProperties().SetValue(entry, Math.Round(column4Value * (column3Value / 100), 2), "IGSTAmt");
                            s.View.GetItemProperties().SetValue(entry, null, "CGSTAmt");
                            s.View.GetItemProperties().SetValue(entry, null, "SGSTAmt");

                            s.View.GetItemProperties().SetValue(entry, column4Value + (Math.Round(column4Value * (column3Value / 100), 2)) + cess, "TotalAmount");
                        }
                        else
                        {
                            s.View.GetItemProperties().SetValue(entry, null, "IGSTAmt");
                            // Half the rate goes to each of CGST and SGST, each rounded to two
                            // places. Example: 333.33 at rate 12 gives 20.00 each.
                            s.View.GetItemProperties().SetValue(entry, Math.Round(column4Value * (column3Value / 100) * 0.5, 2), "CGSTAmt");
                            s.View.GetItemProperties().SetValue(entry, Math.Round(column4Value * (column3Value / 100) * 0.5, 2), "SGSTAmt");
                            s.View.GetItemProperties().SetValue(entry, column4Value + Math.Round(column4Value * (column3Value / 100) * 0.5, 2) + Math.Round(column4Value * (column3Value / 100) * 0.5, 2) + cess, "TotalAmount");
                        }
                    }
                    else
                    {
                        // Without a POS, the CTIN prefix decides between IGST and the CGST/SGST
                        // split.
                        if (string.IsNullOrEmpty(POS.ToString()))
                        {
                            if (GSTIN.Substring(0, 2) != ctin?.ToString()?.Substring(0, 2))
                            {
                                s.View.GetItemProperties().SetValue(entry, Math.Round(column4Value * (column3Value / 100), 2), "IGSTAmt");
                                s.View.GetItemProperties().SetValue(entry, null, "CGSTAmt");
                                s.View.GetItemProperties().SetValue(entry, null, "SGSTAmt");
                                s.View.GetItemProperties().SetValue(entry, column4Value + (Math.Round(column4Value * (column3Value / 100), 2)) + cess, "TotalAmount");
                            }
                            else
                            {
                                s.View.GetItemProperties().SetValue(entry, null, "IGSTAmt");
                                s.View.GetItemProperties().SetValue(entry, Math.Round(column4Value * (column3Value / 100) * 0.5, 2), "CGSTAmt");
                                s.View.GetItemProperties().SetValue(entry, Math.Round(column4Value * (column3Value / 100) * 0.5, 2), "SGSTAmt");
                                s.View.GetItemProperties().SetValue(entry, column4Value + Math.Round(column4Value * (column3Value / 100) * 0.5, 2) + Math.Round(column4Value * (column3Value / 100) * 0.5, 2) + cess, "TotalAmount");
                            }
                        }
                        else
                        {

                            // With a POS, a different state prefix from the taxpayer GSTIN gives
                            // IGST, and the same prefix gives CGST and SGST.
                            if (GSTIN?.Substring(0, 2) != POS?.ToString()?.Substring(0, 2))
                            {
                                s.View.GetItemProperties().SetValue(entry, Math.Round(column4Value * (column3Value / 100), 2), "IGSTAmt");
                                s.View.GetItemProperties().SetValue(entry, null, "CGSTAmt");
                                s.View.GetItemProperties().SetValue(entry, null, "SGSTAmt");

                                s.View.GetItemProperties().SetValue(entry, column4Value + (Math.Round(column4Value * (column3Value / 100), 2)) + cess, "TotalAmount");
                            }
                            else
                            {
                                // Here IGST is cleared to null through the view before the two
                                // halves are written.
                                s.View.GetItemProperties().SetValue(entry, null, "IGSTAmt");
                                s.View.GetItemProperties().SetValue(entry, Math.Round(column4Value * (column3Value / 100) * 0.5, 2), "CGSTAmt");
                                s.View.GetItemProperties().SetValue(entry, Math.Round(column4Value * (column3Value / 100) * 0.5, 2), "SGSTAmt");
                                s.View.GetItemProperties().SetValue(entry, column4Value + Math.Round(column4Value * (column3Value / 100) * 0.5, 2) + Math.Round(column4Value * (column3Value / 100) * 0.5, 2) + cess, "TotalAmount");
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // Exceptions, such as Substring on a short code or an empty selection, are only
                // logged; earlier writes remain.
                Logger.Error(ex);
            }
        }
        #endregion
    }
}
