/*
 * Recalculates dependent fields on a row after a cell edit in the B2B and B2BA invoice grids of
 * the GSTR-1A upload control. Each handler finds the edited row from the grid selection and resets
 * its upload flag. It then branches on the edited column: it copies an action flag to other lines
 * of the same invoice in the shared DataSource, looks up trade names in the taxpayer master
 * context, re-adds the total after a tax amount is typed, or splits tax into IGST or CGST/SGST by
 * comparing two-character state prefixes. Any exception is logged and swallowed.
 */
using GenerateUDIN;
using Newtonsoft.Json;
using Syncfusion.UI.Xaml;
using Syncfusion.Windows.Tools.Controls;
using Syncfusion.XlsIO;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Syncfusion.Data.Extensions;
using Syncfusion.UI.Xaml.Grid;
using EvviTo.Controls.Common;
using static EvviTo.Core.SharedModel;
using EvviTo.Core;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Class for GSTR-1A Upload
    /// </summary>
    public partial class GSTR1AUpload : ApiUCBase
    {
        /// <summary>
        /// Runs when a B2B cell leaves edit mode. The row's values are read into locals once,
        /// before any branch writes, so every later branch works from the same snapshot. Tax and
        /// total columns are written through the view's property accessor, not by plain assignment.
        /// </summary>
        private void CurrentCellEndEditB2BEvent(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {

                // With cell selection the row comes from the first selected cell, otherwise from
                // the first selected item. If nothing is selected the indexer throws, and the
                // catch below logs it, so the edit gets no follow-up updates.
                SfDataGrid sfGrid = sender as SfDataGrid;
                Core.Gstr1.B2BInv b2BInv = null;
                if (sfGrid.SelectionUnit == GridSelectionUnit.Cell)
                {
                    b2BInv = sfGrid.GetSelectedCells()[0].RowData as Core.Gstr1.B2BInv;
                }
                else
                {
                    b2BInv = sfGrid.SelectedItems[0] as Core.Gstr1.B2BInv;
                }

                // A row of another type gives null from the as-cast, and the handler stops before
                // changing anything.
                if (b2BInv == null)
                {
                    return;
                }
                // A row not already flagged "U" has its flag reset to "", and both the combined
                // tab header and the B2B tab header go back to black text.
                if ((b2BInv?.ctlUploadFlag ?? "") != "U")
                {
                    b2BInv.ctlUploadFlag = "";
                    TabB2BOrB2BA.Foreground = Brushes.Black;
                    TabB2B.Foreground = Brushes.Black;
                }
                MasterContext masterContext = SearchTaxPayerDBContext;

                // Missing strings become "" and missing numbers 0, so the arithmetic below never
                // meets null. For example, a row with no rate gets every computed tax as 0.
                string CTIN = b2BInv?.CTIN ?? "";
                string EcomCTIN = b2BInv?.EcomCTIN ?? "";
                string actionFlag = b2BInv?.ActionFlag ?? "";
                string InvNo = b2BInv?.InvoiceNum ?? "";
                string POS = b2BInv?.POS ?? "";
                string InvType = b2BInv?.InvoiceType ?? "";
                double differentialPer = b2BInv?.DifferentialPercent ?? 0;
                var RevCharge = b2BInv?.ReverseCharge;
                double rate = b2BInv?.Rate ?? 0;
                double tValue = b2BInv?.TaxableValue ?? 0;
                double cess = b2BInv?.InvCessAmt ?? 0;
                // Changing the action flag on one line copies it to every line with the same CTIN
                // and invoice number whose ctlUploadFlag is null or "". Lines whose flag is "U"
                // are not touched; the edited row already holds the new value.
                if (sfGrid.CurrentColumn.MappingName == "ActionFlag")
                {
                    List<Core.Gstr1.B2BInv> b2BInvs = new List<Core.Gstr1.B2BInv>();
                    // CTIN and invoice number must match exactly, including case. The edited row
                    // matches too whenever its flag was reset above, so it is simply written with
                    // its own value again.
                    b2BInvs = new List<Core.Gstr1.B2BInv>(DataSource.B2BInvs.Where(x => 
                    x.CTIN == CTIN && x.InvoiceNum == InvNo && string.IsNullOrEmpty(x.ctlUploadFlag)).ToList());
                    for (int j = 0; j < b2BInvs.Count; j++)
                    {
                        b2BInvs[j].ActionFlag = actionFlag;
                    }
                }

                // A non-empty action flag other than "U" or "N" clears ctlUploadFlag. Otherwise a
                // row carrying a CheckSum is marked "U". Example: "D" gives "", while "N" or "" on
                // a row with a checksum gives "U". Because this runs after the reset above, a row
                // that was "U" and now gets "D" loses its "U".
                if (!string.IsNullOrEmpty(actionFlag) && actionFlag != "U" && actionFlag != "N")
                {
                    b2BInv.ctlUploadFlag = "";
                }
                else if (!string.IsNullOrEmpty(b2BInv.CheckSum))
                {
                    b2BInv.ctlUploadFlag = "U";
                }

                if (sfGrid.CurrentColumn.MappingName == "CTIN")
                {
                    // The GSTIN match ignores case and surrounding spaces and is limited to the
                    // current TaxPayerID; the first match wins. If no master entry exists, the
                    // trade name is left as it was.
                    var fgstinMasterObj = masterContext.dbGSTINMasterList.Where(c => c.TPClientId ==
                            TaxPayerID && c.GSTIN.ToUpper().Trim() == CTIN.ToUpper().Trim()).FirstOrDefault();
                    if(fgstinMasterObj != null)
                    {
                        // The trader name is preferred, and the legal name is used only when the
                        // trader name is null or empty.
                        if (!string.IsNullOrEmpty(fgstinMasterObj.TraderName))
                        {
                            b2BInv.CTINTradeName = fgstinMasterObj?.TraderName ?? "";
                        }
                        else
                        {
                            b2BInv.CTINTradeName = fgstinMasterObj?.LegalName ?? "";
                        }
                    }
                }
                if (sfGrid.CurrentColumn.MappingName == "EcomCTIN")
                {
                    // Same lookup and same trader-then-legal fallback as for CTIN, applied to the
                    // e-commerce GSTIN and its trade name column.
                    var fgstinMasterObj = masterContext.dbGSTINMasterList.Where(c => c.TPClientId ==
                            TaxPayerID && c.GSTIN.ToUpper().Trim() == EcomCTIN.ToUpper().Trim()).FirstOrDefault();
                    if (fgstinMasterObj != null)
                    {
                        if (!string.IsNullOrEmpty(fgstinMasterObj.TraderName))
                        {
                            b2BInv.EcomCTINTradeName = fgstinMasterObj?.TraderName ?? "";
                        }
                        else
                        {
                            b2BInv.EcomCTINTradeName = fgstinMasterObj?.LegalName ?? "";
                        }
                    }
                }

                if (sfGrid.CurrentColumn.MappingName == "IGSTAmt" || sfGrid.CurrentColumn.MappingName == "CGSTAmt"
                   || sfGrid.CurrentColumn.MappingName == "SGSTAmt" || sfGrid.CurrentColumn.MappingName == "InvCessAmt")
                {
                    // After a tax or cess amount is typed, the total is the taxable value plus the
                    // three tax amounts plus cess, with null amounts counted as 0. Example: 1000 +
                    // IGST 180 + cess 5 gives 1185.
                    double IGST = b2BInv?.IGSTAmt ?? 0;
                    double CGST = b2BInv?.CGSTAmt ?? 0;
                    double SGST = b2BInv?.SGSTAmt ?? 0;
                    sfGrid.View.GetItemProperties().SetValue(b2BInv, tValue + IGST + CGST + SGST + cess, "TotalAmount");
                }

                // An edit to any of these six columns recomputes tax from rate and taxable value,
                // overwriting any amounts typed by hand. Each tax is tValue * rate / 100 rounded
                // to two decimals.
                if (sfGrid.CurrentColumn.MappingName == "InvoiceType" || sfGrid.CurrentColumn.MappingName == "ReverseCharge"
                    || sfGrid.CurrentColumn.MappingName == "Rate" || sfGrid.CurrentColumn.MappingName == "TaxableValue"
                    || sfGrid.CurrentColumn.MappingName == "CTIN" || sfGrid.CurrentColumn.MappingName == "POS")
                {
                    // SEWP, SEWOP and rows with a positive differential percent always get
                    // integrated tax only, whatever the states are. SEWOP clears IGST, and the
                    // total leaves the tax out. Example: 1000 at 18% with no cess gives a
                    // total of 1000 while IGST is null.
                    if (InvType == "SEWP" || InvType == "SEWOP" || differentialPer > 0)
                    {
                        if (InvType == "SEWOP")
                        {
                            sfGrid.View.GetItemProperties().SetValue(b2BInv, null, "IGSTAmt");
                        }
                        else
                        {
                            // For SEWP and differential rows, IGST is the full tax. Example: 2500
                            // at 12% gives IGST 300 and a total of 2800 plus cess. The
                            // differential percent only selects this branch; it does not scale the
                            // rate.
                            sfGrid.View.GetItemProperties().SetValue(b2BInv, Math.Round(tValue * (rate / 100), 2), "IGSTAmt");
                        }
                        sfGrid.View.GetItemProperties().SetValue(b2BInv, null, "CGSTAmt");
                        sfGrid.View.GetItemProperties().SetValue(b2BInv, null, "SGSTAmt");
                        sfGrid.View.GetItemProperties().SetValue(b2BInv, (tValue + (InvType == "SEWOP" ? 0 : Math.Round(tValue * (rate / 100), 2))
                               +cess), "TotalAmount");
                    }
                    else if (InvType == "DE")
                    {
                        // For DE the supplier's state is the first two characters of the taxpayer
                        // GSTIN, compared with the first two of CTIN, not POS. A CTIN shorter than
                        // two characters makes Substring throw; the catch logs it, and no tax
                        // column changes.
                        if (GSTIN.Substring(0, 2) != CTIN?.ToString()?.Substring(0, 2))
                        {
                            // Different states: the whole tax goes to IGST, and CGST and SGST are
                            // cleared to null.
                            sfGrid.View.GetItemProperties().SetValue(b2BInv, Math.Round(tValue * (rate / 100), 2), "IGSTAmt");
                            sfGrid.View.GetItemProperties().SetValue(b2BInv, null, "CGSTAmt");
                            sfGrid.View.GetItemProperties().SetValue(b2BInv, null, "SGSTAmt");
                            sfGrid.View.GetItemProperties().SetValue(b2BInv, (tValue + Math.Round(tValue * (rate / 100), 2)
                               + cess), "TotalAmount");
                        }
                        else
                        {
                            sfGrid.View.GetItemProperties().SetValue(b2BInv, null, "IGSTAmt");
                            // Same state: each half is rounded on its own with Math.Round's
                            // default to-even rounding. Example: 1000 at 5% gives CGST 12.5 and
                            // SGST 12.5, total 1025 plus cess.
                            sfGrid.View.GetItemProperties().SetValue(b2BInv, Math.Round(tValue * (rate / 100) * 0.5, 2), "CGSTAmt");
                            sfGrid.View.GetItemProperties().SetValue(b2BInv, Math.Round(tValue * (rate / 100) * 0.5, 2), "SGSTAmt");
                            sfGrid.View.GetItemProperties().SetValue(b2BInv, (tValue + Math.Round(tValue * (rate / 100) * 0.5, 2) +
                               Math.Round(tValue * (rate / 100) * 0.5, 2) + cess), "TotalAmount");
                        }
                    }
                    else if (string.IsNullOrEmpty(POS.ToString()))
                    {
                        // With no place of supply, the state test falls back to the CTIN prefix,
                        // exactly as in the DE branch.
                        if (GSTIN.Substring(0, 2) != CTIN?.ToString()?.Substring(0, 2))
                        {
                            sfGrid.View.GetItemProperties().SetValue(b2BInv, Math.Round(tValue * (rate / 100), 2), "IGSTAmt");
                            sfGrid.View.GetItemProperties().SetValue(b2BInv, null, "CGSTAmt");
                            sfGrid.View.GetItemProperties().SetValue(b2BInv, null, "SGSTAmt");
                            sfGrid.View.GetItemProperties().SetValue(b2BInv, (tValue + Math.Round(tValue * (rate / 100), 2)
                               + cess), "TotalAmount");
                        }
                        else
                        {
                            sfGrid.View.GetItemProperties().SetValue(b2BInv, null, "IGSTAmt");
                            sfGrid.View.GetItemProperties().SetValue(b2BInv, Math.Round(tValue * (rate / 100) * 0.5, 2), "CGSTAmt");
                            sfGrid.View.GetItemProperties().SetValue(b2BInv, Math.Round(tValue * (rate / 100) * 0.5, 2), "SGSTAmt");
                            sfGrid.View.GetItemProperties().SetValue(b2BInv, (tValue + Math.Round(tValue * (rate / 100) * 0.5, 2) +
                               Math.Round(tValue * (rate / 100) * 0.5, 2) + cess), "TotalAmount");
                        }
                    }
                    else
                    {
                        // if the GSTIN state differs from the place of supply then IGST otherwise 50% CGST and 50% SGST
                        if (GSTIN?.Substring(0, 2) != POS?.ToString()?.Substring(0, 2))
                        {
                            // POS is non-empty here, so its first two characters stand for the
                            // supply state. A one-character POS makes Substring throw, and the
                            // catch logs it.
                            sfGrid.View.GetItemProperties().SetValue(b2BInv, Math.Round(tValue * (rate / 100), 2), "IGSTAmt");
                            sfGrid.View.GetItemProperties().SetValue(b2BInv, null, "CGSTAmt");
                            sfGrid.View.GetItemProperties().SetValue(b2BInv, null, "SGSTAmt");
                            sfGrid.View.GetItemProperties().SetValue(b2BInv, (tValue + Math.Round(tValue * (rate / 100), 2)
                               + cess), "TotalAmount");
                        }
                        else
                        {
                            // Here IGST becomes 0 by direct assignment, while the other same-state
                            // branches set it to null through the accessor, so this path shows 0
                            // rather than an empty cell.
                            b2BInv.IGSTAmt = 0;
                            sfGrid.View.GetItemProperties().SetValue(b2BInv, Math.Round(tValue * (rate / 100) * 0.5, 2), "CGSTAmt");
                            sfGrid.View.GetItemProperties().SetValue(b2BInv, Math.Round(tValue * (rate / 100) * 0.5, 2), "SGSTAmt");
                            sfGrid.View.GetItemProperties().SetValue(b2BInv, (tValue + Math.Round(tValue * (rate / 100) * 0.5, 2) +
                              Math.Round(tValue * (rate / 100) * 0.5, 2) + cess), "TotalAmount");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed. A failure part-way through leaves earlier
                // writes in place, and the user's edit itself stands.
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// B2BA counterpart of the B2B handler, with the same flag reset, lookups, propagation and
        /// tax split. It differs in some points: the GSTIN lookups match exactly, rate, value and
        /// cess are read after the action-flag step, SEWOP rows get IGST computed, and DE rows
        /// compare the GSTIN prefix with POS instead of CTIN.
        /// </summary>
        private void CurrentCellEndEditB2BAEvent(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                SfDataGrid sfGrid = sender as SfDataGrid;
                Core.Gstr1.B2BAInv b2BAInv = null;
                if (sfGrid.SelectionUnit == GridSelectionUnit.Cell)
                {
                    b2BAInv = sfGrid.GetSelectedCells()[0].RowData as Core.Gstr1.B2BAInv;
                }
                else
                {
                    b2BAInv = sfGrid.SelectedItems[0] as Core.Gstr1.B2BAInv;
                }

                if (b2BAInv == null)
                {
                    return;
                }
                // A row not flagged "U" is reset to "", and the combined tab header and the B2BA
                // tab header are repainted black.
                if ((b2BAInv?.ctlUploadFlag ?? "") != "U")
                {
                    b2BAInv.ctlUploadFlag = "";
                    TabB2BOrB2BA.Foreground = Brushes.Black;
                    TabB2BA.Foreground = Brushes.Black;
                }
                MasterContext masterContext = SearchTaxPayerDBContext;

                string CTIN = b2BAInv?.CTIN ?? "";
                string EcomCTIN = b2BAInv?.EcomCTIN ?? "";
                string actionFlag = b2BAInv?.ActionFlag ?? "";
                string InvNo = b2BAInv?.InvoiceNum ?? "";
                string POS = b2BAInv?.POS ?? "";
                string InvType = b2BAInv?.InvoiceType ?? "";
                var RevCharge = b2BAInv?.ReverseCharge;
                double differentialPer = b2BAInv?.DifferentialPercent ?? 0;
                if (sfGrid.CurrentColumn.MappingName == "CTIN")
                {
                    // Unlike the B2B lookup, the GSTIN comparison here is exact, so case or stray
                    // spaces in either value mean no match and the trade name stays unchanged.
                    var fgstinMasterObj = masterContext.dbGSTINMasterList.Where(c => c.TPClientId ==
                            TaxPayerID && c.GSTIN == CTIN).FirstOrDefault();
                    if (fgstinMasterObj != null)
                    {
                        if (!string.IsNullOrEmpty(fgstinMasterObj.TraderName))
                        {
                            b2BAInv.CTINTradeName = fgstinMasterObj?.TraderName ?? "";
                        }
                        else
                        {
                            b2BAInv.CTINTradeName = fgstinMasterObj?.LegalName ?? "";
                        }
                    }
                }
                if (sfGrid.CurrentColumn.MappingName == "EcomCTIN")
                {
                    var fgstinMasterObj = masterContext.dbGSTINMasterList.Where(c => c.TPClientId ==
                            TaxPayerID && c.GSTIN == EcomCTIN).FirstOrDefault();
                    if (fgstinMasterObj != null)
                    {
                        if (!string.IsNullOrEmpty(fgstinMasterObj.TraderName))
                        {
                            b2BAInv.EcomCTINTradeName = fgstinMasterObj?.TraderName ?? "";
                        }
                        else
                        {
                            b2BAInv.EcomCTINTradeName = fgstinMasterObj?.LegalName ?? "";
                        }
                    }
                }
                if (sfGrid.CurrentColumn.MappingName == "ActionFlag")
                {
                    List<Core.Gstr1.B2BAInv> b2BInvs = new List<Core.Gstr1.B2BAInv>();
                    // Every B2BA line with the same CTIN and invoice number and an empty
                    // ctlUploadFlag takes the new action flag; lines flagged "U" keep theirs.
                    b2BInvs = new List<Core.Gstr1.B2BAInv>(DataSource.B2BAInvs.Where(x =>
                    x.CTIN == CTIN && x.InvoiceNum == InvNo && string.IsNullOrEmpty(x.ctlUploadFlag)).ToList());
                    for (int j = 0; j < b2BInvs.Count; j++)
                    {
                        b2BInvs[j].ActionFlag = actionFlag;
                    }
                }

                // Same rule as for B2B: a flag other than "", "U" or "N" clears ctlUploadFlag;
                // otherwise a row with a CheckSum becomes "U".
                if (!string.IsNullOrEmpty(actionFlag) && actionFlag != "U" && actionFlag != "N")
                {
                    b2BAInv.ctlUploadFlag = "";
                }
                else if (!string.IsNullOrEmpty(b2BAInv.CheckSum))
                {
                    b2BAInv.ctlUploadFlag = "U";
                }

                // These reads come after the flag code, which touches none of these fields, so
                // they hold the same values as an earlier read would.
                double rate = b2BAInv?.Rate ?? 0;
                double tValue = b2BAInv?.TaxableValue ?? 0;
                double cess = b2BAInv?.InvCessAmt ?? 0;

                if (sfGrid.CurrentColumn.MappingName == "IGSTAmt" || sfGrid.CurrentColumn.MappingName == "CGSTAmt"
                  || sfGrid.CurrentColumn.MappingName == "SGSTAmt" || sfGrid.CurrentColumn.MappingName == "InvCessAmt")
                {
                    double IGST = b2BAInv?.IGSTAmt ?? 0;
                    double CGST = b2BAInv?.CGSTAmt ?? 0;
                    double SGST = b2BAInv?.SGSTAmt ?? 0;
                    // Total is taxable value plus all three taxes plus cess, nulls counted as 0.
                    // Example: 500 + CGST 45 + SGST 45 + cess 0 gives 635.
                    sfGrid.View.GetItemProperties().SetValue(b2BAInv, tValue + IGST + CGST + SGST + cess, "TotalAmount");
                }


                if (sfGrid.CurrentColumn.MappingName == "InvoiceType" || sfGrid.CurrentColumn.MappingName == "ReverseCharge"
                    || sfGrid.CurrentColumn.MappingName == "Rate" || sfGrid.CurrentColumn.MappingName == "TaxableValue"
                    || sfGrid.CurrentColumn.MappingName == "CTIN" || sfGrid.CurrentColumn.MappingName == "POS")
                {
                    if (InvType == "SEWP" || InvType == "SEWOP" || differentialPer > 0)
                    {
                        // In this handler SEWOP also gets IGST at the full rate, and the total
                        // includes it. Example: 1000 at 18% gives IGST 180 and a total of 1180
                        // plus cess.
                        sfGrid.View.GetItemProperties().SetValue(b2BAInv, Math.Round(tValue * (rate / 100), 2), "IGSTAmt");
                        sfGrid.View.GetItemProperties().SetValue(b2BAInv, null, "CGSTAmt");
                        sfGrid.View.GetItemProperties().SetValue(b2BAInv, null, "SGSTAmt");
                        sfGrid.View.GetItemProperties().SetValue(b2BAInv, (tValue + Math.Round(tValue * (rate / 100), 2)
                               + cess), "TotalAmount");
                    }
                    else if (InvType == "DE")
                    {
                        // DE rows compare with the POS prefix. POS is "" rather than null when
                        // missing, so the ?. does not stop Substring from throwing. A DE row needs
                        // a POS of at least two characters to get its taxes; otherwise the catch
                        // logs the error.
                        if (GSTIN.Substring(0, 2) != POS.ToString()?.Substring(0, 2))
                        {
                            sfGrid.View.GetItemProperties().SetValue(b2BAInv, Math.Round(tValue * (rate / 100), 2), "IGSTAmt");
                            sfGrid.View.GetItemProperties().SetValue(b2BAInv, null, "CGSTAmt");
                            sfGrid.View.GetItemProperties().SetValue(b2BAInv, null, "SGSTAmt");
                            sfGrid.View.GetItemProperties().SetValue(b2BAInv, (tValue + Math.Round(tValue * (rate / 100), 2)
                               + cess), "TotalAmount");
                        }
                        else
                        {
                            sfGrid.View.GetItemProperties().SetValue(b2BAInv, null, "IGSTAmt");
                            sfGrid.View.GetItemProperties().SetValue(b2BAInv, Math.Round(tValue * (rate / 100) * 0.5, 2), "CGSTAmt");
                            sfGrid.View.GetItemProperties().SetValue(b2BAInv, Math.Round(tValue * (rate / 100) * 0.5, 2), "SGSTAmt");
                            sfGrid.View.GetItemProperties().SetValue(b2BAInv, (tValue + Math.Round(tValue * (rate / 100) * 0.5, 2) +
                               Math.Round(tValue * (rate / 100) * 0.5, 2) + cess), "TotalAmount");
                        }
                    }
                    else if (string.IsNullOrEmpty(POS.ToString()))
                    {
                        // With an empty POS the state test uses the CTIN prefix, so a CTIN shorter
                        // than two characters throws and is logged.
                        if (GSTIN.Substring(0, 2) != CTIN?.ToString()?.Substring(0, 2))
                        {
                            sfGrid.View.GetItemProperties().SetValue(b2BAInv, Math.Round(tValue * (rate / 100), 2), "IGSTAmt");
                            sfGrid.View.GetItemProperties().SetValue(b2BAInv, null, "CGSTAmt");
                            sfGrid.View.GetItemProperties().SetValue(b2BAInv, null, "SGSTAmt");
                            sfGrid.View.GetItemProperties().SetValue(b2BAInv, (tValue + Math.Round(tValue * (rate / 100), 2)
                               + cess), "TotalAmount");
                        }
                        else
                        {
                            sfGrid.View.GetItemProperties().SetValue(b2BAInv, null, "IGSTAmt");
                            sfGrid.View.GetItemProperties().SetValue(b2BAInv, Math.Round(tValue * (rate / 100) * 0.5, 2), "CGSTAmt");
                            sfGrid.View.GetItemProperties().SetValue(b2BAInv, Math.Round(tValue * (rate / 100) * 0.5, 2), "SGSTAmt");
                            sfGrid.View.GetItemProperties().SetValue(b2BAInv, (tValue + Math.Round(tValue * (rate / 100) * 0.5, 2) +
                               Math.Round(tValue * (rate / 100) * 0.5, 2) + cess), "TotalAmount");
                        }
                    }
                    else
                    {
                        // if the GSTIN state differs from the place of supply then IGST otherwise 50% CGST and 50% SGST
                        if (GSTIN?.Substring(0, 2) != POS.ToString()?.Substring(0, 2))
                        {
                            sfGrid.View.GetItemProperties().SetValue(b2BAInv, Math.Round(tValue * (rate / 100), 2), "IGSTAmt");
                            sfGrid.View.GetItemProperties().SetValue(b2BAInv, null, "CGSTAmt");
                            sfGrid.View.GetItemProperties().SetValue(b2BAInv, null, "SGSTAmt");
                            sfGrid.View.GetItemProperties().SetValue(b2BAInv, (tValue + Math.Round(tValue * (rate / 100), 2)
                               + cess), "TotalAmount");
                        }
                        else
                        {
                            // Same state: IGST is cleared to null and the tax is split into two
                            // separately rounded halves.
                            sfGrid.View.GetItemProperties().SetValue(b2BAInv, null, "IGSTAmt");
                            sfGrid.View.GetItemProperties().SetValue(b2BAInv, Math.Round(tValue * (rate / 100) * 0.5, 2), "CGSTAmt");
                            sfGrid.View.GetItemProperties().SetValue(b2BAInv, Math.Round(tValue * (rate / 100) * 0.5, 2), "SGSTAmt");
                            sfGrid.View.GetItemProperties().SetValue(b2BAInv, (tValue + Math.Round(tValue * (rate / 100) * 0.5, 2) +
                              Math.Round(tValue * (rate / 100) * 0.5, 2) + cess), "TotalAmount");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed; the edited value stays, and any columns already
                // written keep their new values.
                Logger.Error(ex);
            }
        }
    }
}
