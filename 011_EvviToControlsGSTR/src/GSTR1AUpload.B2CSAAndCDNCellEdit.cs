/*
 * Four handlers run when a cell edit ends, each in its own grid. The grids hold B2CSA rows,
 * registered-dealer credit/debit notes, their amendments, and unregistered-dealer notes. Each
 * handler takes the edited row from the grid's selection, settles the row's upload flag, and may
 * fill a trade name from the taxpayer's GSTIN master list. It then recomputes tax amounts and the
 * total by writing through the grid view's item properties. The three note handlers also copy an
 * edited action flag to the other rows of the same note. Exceptions are logged and not rethrown,
 * so writes made before a failure stay on the row.
 */
using Syncfusion.UI.Xaml.Grid;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using EvviTo.Controls.Common;
using EvviTo.Core;
using Syncfusion.Data.Extensions;
using static EvviTo.Core.SharedModel;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR1AUpload.xaml
    /// </summary>
    public partial class GSTR1AUpload : ApiUCBase
    {

        /// <summary>
        /// Handles the end of an edit in the B2CSA grid. Row values are read into locals once,
        /// after the edited value is already on the row, so the branches below work from those
        /// values and not from the amounts this handler writes.
        /// </summary>
        private void CurrentCellEndEditB2CSAEvent(object sender, Syncfusion.UI.Xaml.Grid.CurrentCellEndEditEventArgs e)
        {
            try
            {
                var cell = sender as Syncfusion.UI.Xaml.Grid.SfDataGrid;
                Gstr1.B2CSAInv invoiceListObject = null;

                // In cell selection mode the row comes from the first selected cell's RowData;
                // otherwise it comes from the first selected item. If that row is not a B2CSAInv,
                // the as-cast gives null and the handler returns without changes.
                if (cell.SelectionUnit == Syncfusion.UI.Xaml.Grid.GridSelectionUnit.Cell)
                    invoiceListObject = cell.GetSelectedCells()[0].RowData as Gstr1.B2CSAInv;
                else
                    invoiceListObject = cell.SelectedItems[0] as Gstr1.B2CSAInv;
                if (invoiceListObject == null)
                {
                    return;
                }
                // A row not already flagged "U" has its upload flag cleared and both B2CS/B2CSA
                // tab headers set back to a black foreground; a "U" row keeps its flag at this
                // point.
                if ((invoiceListObject?.ctlUploadFlag ?? "") != "U")
                {
                    invoiceListObject.ctlUploadFlag = "";
                    TabB2CSOrB2CSA.Foreground = Brushes.Black;
                    TabB2CSA.Foreground = Brushes.Black;
                }
                // Null fields fall back to "" or 0, so the comparisons and arithmetic below never
                // meet a null.
                string ctpos = invoiceListObject?.POS ?? "";
                string EcomCTIN = invoiceListObject?.EcomCTIN ?? "";
                string supplyType = invoiceListObject?.SupplyType ?? "";
                string ActionFlag = invoiceListObject?.ActionFlag ?? "";
                double ctrate = invoiceListObject?.Rate ?? 0;
                double cttaxablevalue = invoiceListObject?.TaxableValue ?? 0;
                double ctInvCessAmt = invoiceListObject?.InvCessAmt ?? 0;
                double DifferentialPercent = invoiceListObject?.DifferentialPercent ?? 0;
                MasterContext DBContext = SearchTaxPayerDBContext;

                
                // After an edit of the e-commerce GSTIN, the master record for this taxpayer and
                // that GSTIN is looked up. The trader name is preferred, and the legal name is
                // used when the trader name is null or empty. With no match, the existing trade
                // name is left as it was.
                if (cell.CurrentColumn.MappingName == "EcomCTIN")
                {
                    GSTINMasterList DBGSTINMasterList = DBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN == EcomCTIN);
                    if (DBGSTINMasterList != null)
                    {
                        if (!string.IsNullOrEmpty(DBGSTINMasterList.TraderName))
                        {
                            invoiceListObject.EcomCTINTradeName = DBGSTINMasterList?.TraderName ?? "";
                        }
                        else
                        {
                            invoiceListObject.EcomCTINTradeName = DBGSTINMasterList?.LegalName ?? "";
                        }
                    }
                }
                // Any non-empty action flag other than "U" or "N" clears the upload flag.
                // Otherwise a row with a checksum is marked "U". Example: ActionFlag "D" gives ""
                // even with a checksum, while ActionFlag "" plus a checksum gives "U". A row with
                // neither keeps the flag set above.
                if (!string.IsNullOrEmpty(ActionFlag) && ActionFlag != "U" && ActionFlag != "N")
                {
                    invoiceListObject.ctlUploadFlag = "";
                }
                else if (!string.IsNullOrEmpty(invoiceListObject.CheckSum))
                {
                    invoiceListObject.ctlUploadFlag = "U";
                }
                // A direct edit of a tax or cess amount recomputes only the total, as taxable +
                // IGST + CGST + SGST + cess, with missing amounts counted as 0. Example: 1000 + 90
                // + 90 + 0 + 10 = 1190.
                if (cell.CurrentColumn.MappingName == "IGSTAmt" || cell.CurrentColumn.MappingName == "CGSTAmt" || cell.CurrentColumn.MappingName == "SGSTAmt" || cell.CurrentColumn.MappingName == "InvCessAmt")
                {
                    double IGSTAmt = invoiceListObject?.IGSTAmt ?? 0;
                    double CGSTAmt = invoiceListObject?.CGSTAmt ?? 0;
                    double SGSTAmt = invoiceListObject?.SGSTAmt ?? 0;

                    cell.View.GetItemProperties().SetValue(invoiceListObject, cttaxablevalue + IGSTAmt + CGSTAmt + SGSTAmt + ctInvCessAmt, "TotalAmount");
                }
                // An edit of supply type, rate, taxable value or place of supply reallocates the
                // tax between IGST and the CGST/SGST halves, and it resets the total.
                if (cell.CurrentColumn.MappingName == "SupplyType" || cell.CurrentColumn.MappingName == "Rate" || cell.CurrentColumn.MappingName == "TaxableValue" || cell.CurrentColumn.MappingName == "POS")
                {
                    // With no place of supply, the supply type decides. "INTER", or any positive
                    // differential percentage, puts the whole tax in IGST. Anything else forces
                    // "INTRA" and splits the tax in half.
                    if (string.IsNullOrEmpty(ctpos.ToString()))
                    {
                        if (supplyType == "INTER" || DifferentialPercent > 0)
                        {
                            // Example: taxable 1000 at rate 18 gives IGST 180.00, CGST and SGST
                            // null, and total 1180 plus cess. SupplyType is left as it stands in
                            // this branch.
                            cell.View.GetItemProperties().SetValue(invoiceListObject, Math.Round((cttaxablevalue * (ctrate / 100)), 2), "IGSTAmt");
                            cell.View.GetItemProperties().SetValue(invoiceListObject, null, "CGSTAmt");
                            cell.View.GetItemProperties().SetValue(invoiceListObject, null, "SGSTAmt");
                            cell.View.GetItemProperties().SetValue(invoiceListObject, cttaxablevalue + Math.Round((cttaxablevalue * (ctrate / 100)), 2) + ctInvCessAmt, "TotalAmount");
                        }
                        else
                        {
                            // Example: 1000 at 18 gives CGST 90.00 and SGST 90.00. Each half is
                            // rounded to two decimals separately, and the total adds the two
                            // rounded halves.
                            cell.View.GetItemProperties().SetValue(invoiceListObject, "INTRA", "SupplyType");
                            cell.View.GetItemProperties().SetValue(invoiceListObject, null, "IGSTAmt");
                            cell.View.GetItemProperties().SetValue(invoiceListObject, Math.Round((cttaxablevalue * (ctrate / 100)) * .5, 2), "CGSTAmt");
                            cell.View.GetItemProperties().SetValue(invoiceListObject, Math.Round((cttaxablevalue * (ctrate / 100)) * .5, 2), "SGSTAmt");
                            cell.View.GetItemProperties().SetValue(invoiceListObject, cttaxablevalue + Math.Round((cttaxablevalue * (ctrate / 100)) * .5, 2) + Math.Round((cttaxablevalue * (ctrate / 100)) * .5, 2) + ctInvCessAmt, "TotalAmount");
                        }
                    }
                    else if ((GSTIN?.Substring(0, 2) != ctpos?.ToString()?.Substring(0, 2)) || DifferentialPercent > 0)
                    {
                        cell.View.GetItemProperties().SetValue(invoiceListObject, "INTER", "SupplyType");
                        cell.View.GetItemProperties().SetValue(invoiceListObject, Math.Round((cttaxablevalue * (ctrate / 100)), 2), "IGSTAmt");
                        cell.View.GetItemProperties().SetValue(invoiceListObject, null, "CGSTAmt");
                        cell.View.GetItemProperties().SetValue(invoiceListObject, null, "SGSTAmt");
                        cell.View.GetItemProperties().SetValue(invoiceListObject, cttaxablevalue + Math.Round((cttaxablevalue * (ctrate / 100)), 2) + ctInvCessAmt, "TotalAmount");
                    }
                    else
                    {
                        // Matching two-character prefixes and no differential percentage make the
                        // supply "INTRA", and the tax is split into equal rounded CGST and SGST
                        // halves.
                        cell.View.GetItemProperties().SetValue(invoiceListObject, "INTRA", "SupplyType");
                        cell.View.GetItemProperties().SetValue(invoiceListObject, null, "IGSTAmt");
                        cell.View.GetItemProperties().SetValue(invoiceListObject, Math.Round((cttaxablevalue * (ctrate / 100)) * .5, 2), "CGSTAmt");
                        cell.View.GetItemProperties().SetValue(invoiceListObject, Math.Round((cttaxablevalue * (ctrate / 100)) * .5, 2), "SGSTAmt");
                        cell.View.GetItemProperties().SetValue(invoiceListObject, cttaxablevalue + Math.Round((cttaxablevalue * (ctrate / 100)) * .5, 2) + Math.Round((cttaxablevalue * (ctrate / 100)) * .5, 2) + ctInvCessAmt, "TotalAmount");
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Handles the end of an edit for registered-dealer credit/debit note rows. Unlike the
        /// B2CSA handler, it looks up the counterparty GSTIN, spreads action flags across the note,
        /// and defaults the row to B2B. It decides IGST against CGST/SGST from the counterparty
        /// GSTIN, not from a place of supply.
        /// </summary>
        private void CurrentCellEndEdiCDNREvent(object sender, Syncfusion.UI.Xaml.Grid.CurrentCellEndEditEventArgs e)
        {
            try
            {
                var cell = sender as Syncfusion.UI.Xaml.Grid.SfDataGrid;
                Gstr1.CreditDebitRegistredDealer invoiceListObject = null;
                if (cell.SelectionUnit == Syncfusion.UI.Xaml.Grid.GridSelectionUnit.Cell)
                    invoiceListObject = cell.GetSelectedCells()[0].RowData as Gstr1.CreditDebitRegistredDealer;
                else
                    invoiceListObject = cell.SelectedItems[0] as Gstr1.CreditDebitRegistredDealer;
                if (invoiceListObject == null)
                {
                    return;
                }
                // A row not flagged "U" is reset, and the CDNR tab headers are set back to black.
                if ((invoiceListObject?.ctlUploadFlag ?? "") != "U")
                {
                    invoiceListObject.ctlUploadFlag = "";
                    TabCDNROrCDNRA.Foreground = Brushes.Black;
                    TabCDNR.Foreground = Brushes.Black;
                }
                // CDNApplicableTo is read here together with the amounts, because the B2B default
                // below depends on it.
                string CTIN = invoiceListObject?.CGSTIN ?? "";
                string Notenum = invoiceListObject?.NoteNum ?? "";
                string ActionFlag = invoiceListObject?.ActionFlag ?? "";
                double DifferentialPercent = invoiceListObject?.DifferentialPercent ?? 0;
                double ctrate = invoiceListObject?.Rate ?? 0;
                double cttaxablevalue = invoiceListObject?.TaxableValue ?? 0;
                double ctInvCessAmt = invoiceListObject?.InvCessAmt ?? 0;
                string CDNApplicableTo = invoiceListObject?.CDNApplicableTo ?? "";
                MasterContext DBContext = SearchTaxPayerDBContext;
                // An edit of the counterparty GSTIN refreshes its trade name from the master list:
                // the trader name first, the legal name otherwise. With no match, the name is left
                // unchanged.
                if (cell.CurrentColumn.MappingName == "CGSTIN")
                {
                    GSTINMasterList DBGSTINMasterList = DBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN == CTIN);
                    if (DBGSTINMasterList != null)
                    {
                        if (!string.IsNullOrEmpty(DBGSTINMasterList.TraderName))
                        {
                            invoiceListObject.CGSTINTradeName = DBGSTINMasterList?.TraderName ?? "";
                        }
                        else
                        {
                            invoiceListObject.CGSTINTradeName = DBGSTINMasterList?.LegalName ?? "";
                        }
                    }
                }
                if (cell.CurrentColumn.MappingName == "ActionFlag")
                {
                    // Rows sharing the counterparty GSTIN and note number form one note. Only rows
                    // whose upload flag is null or "" take the new action flag, so rows already
                    // flagged "U" keep their own flag.
                    List<Gstr1.CreditDebitRegistredDealer> result = new List<Gstr1.CreditDebitRegistredDealer>();
                    // The matches are copied into a new list before the loop, so the assignments
                    // run over a fixed set of rows taken from DataSource.CreditDebitsRegDealer.
                    result = new List<Gstr1.CreditDebitRegistredDealer>(DataSource.CreditDebitsRegDealer.Where(
                        x => x.CGSTIN == CTIN && x.NoteNum == Notenum &&
                             string.IsNullOrEmpty(x.ctlUploadFlag)).ToList());
                    for (int i = 0; i < result.Count; i++)
                    {
                        result[i].ActionFlag = ActionFlag;
                    }
                }
                // This applies the same upload-flag rule as the B2CSA handler. ActionFlag is the
                // edited row's value, the same value that was just copied to the matching rows.
                if (!string.IsNullOrEmpty(ActionFlag) && ActionFlag != "U" && ActionFlag != "N")
                {
                    invoiceListObject.ctlUploadFlag = "";
                }
                else if (!string.IsNullOrEmpty(invoiceListObject.CheckSum))
                {
                    invoiceListObject.ctlUploadFlag = "U";
                }
                if (cell.CurrentColumn.MappingName == "CDNApplicableTo")
                {
                    invoiceListObject.CDNApplicableTo = invoiceListObject.CDNApplicableTo;
                    CDNApplicableTo = invoiceListObject.CDNApplicableTo;
                }
                // This runs whatever column was edited. A row with a non-empty counterparty GSTIN
                // and an applicable-to other than "B2CL" or "Export" becomes "B2B". Example: ""
                // with a GSTIN becomes "B2B", and "Export" stays "Export".
                if (CDNApplicableTo != "B2CL" && CDNApplicableTo != "Export" && !string.IsNullOrEmpty(CTIN))
                {
                    invoiceListObject.CDNApplicableTo = "B2B";
                }
                // A direct edit of a tax or cess amount recomputes only the total, as taxable +
                // IGST + CGST + SGST + cess, with nulls counted as 0.
                if (cell.CurrentColumn.MappingName == "IGSTAmt" || cell.CurrentColumn.MappingName == "CGSTAmt" || cell.CurrentColumn.MappingName == "SGSTAmt" || cell.CurrentColumn.MappingName == "InvCessAmt")
                {
                    double IGSTAmt = invoiceListObject?.IGSTAmt ?? 0;
                    double CGSTAmt = invoiceListObject?.CGSTAmt ?? 0;
                    double SGSTAmt = invoiceListObject?.SGSTAmt ?? 0;

                    cell.View.GetItemProperties().SetValue(invoiceListObject, cttaxablevalue + IGSTAmt + CGSTAmt + SGSTAmt + ctInvCessAmt, "TotalAmount");
                }

                // Rate, taxable value and counterparty GSTIN edits all re-split the tax. Changing
                // the GSTIN can move the tax from IGST to the CGST/SGST halves or back.
                if (cell.CurrentColumn.MappingName == "Rate" || cell.CurrentColumn.MappingName == "TaxableValue" || cell.CurrentColumn.MappingName == "CGSTIN")
                {
                    // The taxpayer's GSTIN prefix is compared with the counterparty's. A mismatch,
                    // or a positive differential percentage, puts the whole tax in IGST. Example:
                    // 1000 at 12 gives IGST 120.00 and total 1120 plus cess. No SupplyType is
                    // written for these rows.
                    if ((GSTIN.Substring(0, 2) != CTIN?.ToString()?.Substring(0, 2)) || DifferentialPercent > 0)
                    {
                        cell.View.GetItemProperties().SetValue(invoiceListObject, Math.Round(cttaxablevalue * (ctrate / 100), 2), "IGSTAmt");
                        cell.View.GetItemProperties().SetValue(invoiceListObject, null, "CGSTAmt");
                        cell.View.GetItemProperties().SetValue(invoiceListObject, null, "SGSTAmt");
                        cell.View.GetItemProperties().SetValue(invoiceListObject, cttaxablevalue + Math.Round(cttaxablevalue * (ctrate / 100), 2) + ctInvCessAmt, "TotalAmount");
                    }
                    else
                    {
                        // Matching prefixes give equal CGST and SGST halves, each rounded to two
                        // decimals. Example: 1000 at 12 gives 60.00 and 60.00.
                        cell.View.GetItemProperties().SetValue(invoiceListObject, null, "IGSTAmt");
                        cell.View.GetItemProperties().SetValue(invoiceListObject, Math.Round(cttaxablevalue * (ctrate / 100) * .5, 2), "CGSTAmt");
                        cell.View.GetItemProperties().SetValue(invoiceListObject, Math.Round(cttaxablevalue * (ctrate / 100) * .5, 2), "SGSTAmt");
                        cell.View.GetItemProperties().SetValue(invoiceListObject, cttaxablevalue + Math.Round(cttaxablevalue * (ctrate / 100) * .5, 2) + Math.Round(cttaxablevalue * (ctrate / 100) * .5, 2) + ctInvCessAmt, "TotalAmount");
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }


        /// <summary>
        /// Handles the end of an edit for amendment rows of registered-dealer notes. It follows the
        /// CDNR handler step for step, but uses the CDNRA tab and the amendment collection, and it
        /// applies no B2B default.
        /// </summary>
        private void CurrentCellEndEdiCDNRAEvent(object sender, Syncfusion.UI.Xaml.Grid.CurrentCellEndEditEventArgs e)
        {
            try
            {
                var cell = sender as Syncfusion.UI.Xaml.Grid.SfDataGrid;
                Gstr1.CreditDebitRegistredDealerAmendment invoiceListObject = null;
                if (cell.SelectionUnit == Syncfusion.UI.Xaml.Grid.GridSelectionUnit.Cell)
                    invoiceListObject = cell.GetSelectedCells()[0].RowData as Gstr1.CreditDebitRegistredDealerAmendment;
                else
                    invoiceListObject = cell.SelectedItems[0] as Gstr1.CreditDebitRegistredDealerAmendment;
                if (invoiceListObject == null)
                {
                    return;
                }
                // A row not flagged "U" is reset, and the CDNR-or-CDNRA and CDNRA tab headers are
                // set back to black.
                if ((invoiceListObject?.ctlUploadFlag ?? "") != "U")
                {
                    invoiceListObject.ctlUploadFlag = "";
                    TabCDNROrCDNRA.Foreground = Brushes.Black;
                    TabCDNRA.Foreground = Brushes.Black;
                }
                string CTIN = invoiceListObject?.CGSTIN ?? "";
                string Notenum = invoiceListObject?.NoteNum ?? "";
                string ActionFlag = invoiceListObject?.ActionFlag ?? "";
                double DifferentialPercent = invoiceListObject?.DifferentialPercent ?? 0;
                double ctrate = invoiceListObject?.Rate ?? 0;
                double cttaxablevalue = invoiceListObject?.TaxableValue ?? 0;
                double ctInvCessAmt = invoiceListObject?.InvCessAmt ?? 0;
                MasterContext DBContext = SearchTaxPayerDBContext;
                // The counterparty trade name is filled from the master list only when the GSTIN
                // column itself was edited.
                if (cell.CurrentColumn.MappingName == "CGSTIN")
                {
                    GSTINMasterList DBGSTINMasterList = DBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN == CTIN);
                    if (DBGSTINMasterList != null)
                    {
                        if (!string.IsNullOrEmpty(DBGSTINMasterList.TraderName))
                        {
                            invoiceListObject.CGSTINTradeName = DBGSTINMasterList?.TraderName ?? "";
                        }
                        else
                        {
                            invoiceListObject.CGSTINTradeName = DBGSTINMasterList?.LegalName ?? "";
                        }
                    }
                }
                // Passes the action flag only to rows of the same note whose upload flag is null
                // or "", matched by GSTIN and note number.
                if (cell.CurrentColumn.MappingName == "ActionFlag")
                {
                    List<Gstr1.CreditDebitRegistredDealerAmendment> result = new List<Gstr1.CreditDebitRegistredDealerAmendment>();
                    // Matching reads only DataSource.CreditDebitsRegDealerAmedment, so original
                    // note rows with the same GSTIN and number are never changed here.
                    result = new List<Gstr1.CreditDebitRegistredDealerAmendment>(DataSource.CreditDebitsRegDealerAmedment.Where(
                      x => x.CGSTIN == CTIN && x.NoteNum == Notenum &&
                           string.IsNullOrEmpty(x.ctlUploadFlag)).ToList());
                    for (int i = 0; i < result.Count; i++)
                    {
                        result[i].ActionFlag = ActionFlag;
                    }
                }
                // Any non-empty action flag other than "U" or "N" clears the upload flag;
                // otherwise a checksum marks the row "U".
                if (!string.IsNullOrEmpty(ActionFlag) && ActionFlag != "U" && ActionFlag != "N")
                {
                    invoiceListObject.ctlUploadFlag = "";
                }
                else if (!string.IsNullOrEmpty(invoiceListObject.CheckSum))
                {
                    invoiceListObject.ctlUploadFlag = "U";
                }
                // After a direct edit of an amount, the total becomes taxable + IGST + CGST + SGST
                // + cess, with nulls counted as 0.
                if (cell.CurrentColumn.MappingName == "IGSTAmt" || cell.CurrentColumn.MappingName == "CGSTAmt" || cell.CurrentColumn.MappingName == "SGSTAmt" || cell.CurrentColumn.MappingName == "InvCessAmt")
                {
                    double IGSTAmt = invoiceListObject?.IGSTAmt ?? 0;
                    double CGSTAmt = invoiceListObject?.CGSTAmt ?? 0;
                    double SGSTAmt = invoiceListObject?.SGSTAmt ?? 0;

                    cell.View.GetItemProperties().SetValue(invoiceListObject, cttaxablevalue + IGSTAmt + CGSTAmt + SGSTAmt + ctInvCessAmt, "TotalAmount");
                }

                if (cell.CurrentColumn.MappingName == "Rate" || cell.CurrentColumn.MappingName == "TaxableValue" || cell.CurrentColumn.MappingName == "CGSTIN")
                {
                    // The prefix comparison is the same as in the CDNR handler. Differing prefixes
                    // or a differential percentage put the whole rounded tax in IGST; otherwise
                    // the tax is split into CGST and SGST halves.
                    if ((GSTIN.Substring(0, 2) != CTIN?.ToString()?.Substring(0, 2)) || DifferentialPercent > 0)
                    {
                        cell.View.GetItemProperties().SetValue(invoiceListObject, Math.Round(cttaxablevalue * (ctrate / 100), 2), "IGSTAmt");
                        cell.View.GetItemProperties().SetValue(invoiceListObject, null, "CGSTAmt");
                        cell.View.GetItemProperties().SetValue(invoiceListObject, null, "SGSTAmt");
                        cell.View.GetItemProperties().SetValue(invoiceListObject, cttaxablevalue + Math.Round(cttaxablevalue * (ctrate / 100), 2) + ctInvCessAmt, "TotalAmount");
                    }
                    else
                    {
                        cell.View.GetItemProperties().SetValue(invoiceListObject, null, "IGSTAmt");
                        cell.View.GetItemProperties().SetValue(invoiceListObject, Math.Round(cttaxablevalue * (ctrate / 100) * .5, 2), "CGSTAmt");
                        cell.View.GetItemProperties().SetValue(invoiceListObject, Math.Round(cttaxablevalue * (ctrate / 100) * .5, 2), "SGSTAmt");
                        cell.View.GetItemProperties().SetValue(invoiceListObject, cttaxablevalue + Math.Round(cttaxablevalue * (ctrate / 100) * .5, 2) + Math.Round(cttaxablevalue * (ctrate / 100) * .5, 2) + ctInvCessAmt, "TotalAmount");
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Handles the end of an edit for unregistered-dealer note rows. There is no GSTIN lookup,
        /// and rows of one note are matched by Type and note number. All tax goes to IGST, and CGST
        /// and SGST are never written.
        /// </summary>
        private void CurrentCellEndEditCDNUREvent(object sender, Syncfusion.UI.Xaml.Grid.CurrentCellEndEditEventArgs e)
        {
            try
            {
                var cell = sender as Syncfusion.UI.Xaml.Grid.SfDataGrid;
                Gstr1.CreditDebitUnRegistredDealer invoiceListObject = null;
                if (cell.SelectionUnit == Syncfusion.UI.Xaml.Grid.GridSelectionUnit.Cell)
                    invoiceListObject = cell.GetSelectedCells()[0].RowData as Gstr1.CreditDebitUnRegistredDealer;
                else
                    invoiceListObject = cell.SelectedItems[0] as Gstr1.CreditDebitUnRegistredDealer;
                if (invoiceListObject == null)
                {
                    return;
                }
                // A row not flagged "U" is reset, and the CDNUR tab headers are set back to black.
                if ((invoiceListObject?.ctlUploadFlag ?? "") != "U")
                {
                    invoiceListObject.ctlUploadFlag = "";
                    TabCDNUROrCDNURA.Foreground = Brushes.Black;
                    TabCDNUR.Foreground = Brushes.Black;
                }
                string ActionFlag = invoiceListObject?.ActionFlag ?? "";
                string Type = invoiceListObject?.Type ?? "";
                string NoteNum = invoiceListObject?.NoteNum ?? "";
                double ctrate = invoiceListObject?.Rate ?? 0;
                double cttaxablevalue = invoiceListObject?.TaxableValue ?? 0;
                double ctInvCessAmt = invoiceListObject?.InvCessAmt ?? 0;
                double DifferentialPercent = invoiceListObject?.DifferentialPercent ?? 0;
                // Only rows with the same Type and note number whose upload flag is null or ""
                // take the edited action flag. Rows already flagged "U" keep their own flag.
                if (cell.CurrentColumn.MappingName == "ActionFlag")
                {
                    List<Gstr1.CreditDebitUnRegistredDealer> result = new List<Gstr1.CreditDebitUnRegistredDealer>();
                    result = new List<Gstr1.CreditDebitUnRegistredDealer>(DataSource.CreditDebitsUnRegDealer.Where(
                     x => x.Type == Type && x.NoteNum == NoteNum &&
                          string.IsNullOrEmpty(x.ctlUploadFlag)).ToList());
                    for (int i = 0; i < result.Count; i++)
                    {
                        result[i].ActionFlag = ActionFlag;
                    }
                }
                // Any non-empty action flag other than "U" or "N" clears the upload flag;
                // otherwise a row with a checksum is marked "U".
                if (!string.IsNullOrEmpty(ActionFlag) && ActionFlag != "U" && ActionFlag != "N")
                {
                    invoiceListObject.ctlUploadFlag = "";
                }
                else if (!string.IsNullOrEmpty(invoiceListObject.CheckSum))
                {
                    invoiceListObject.ctlUploadFlag = "U";
                }
                // The total here counts only taxable value, IGST and cess. Example: 500 + 60 + 5 =
                // 565.
                if (cell.CurrentColumn.MappingName == "InvCessAmt" || cell.CurrentColumn.MappingName == "IGSTAmt")
                {
                    double IGSTAmt = invoiceListObject?.IGSTAmt ?? 0;
                    cell.View.GetItemProperties().SetValue(invoiceListObject, cttaxablevalue + IGSTAmt + ctInvCessAmt, "TotalAmount");
                }

                // A place-of-supply edit only triggers the recompute, because the formula ignores
                // it. Example: 500 at 12 gives IGST 60.00 and total 560 plus cess.
                if (cell.CurrentColumn.MappingName == "Rate" || cell.CurrentColumn.MappingName == "TaxableValue" || cell.CurrentColumn.MappingName == "POS")
                {

                    cell.View.GetItemProperties().SetValue(invoiceListObject, Math.Round(cttaxablevalue * (ctrate / 100), 2), "IGSTAmt");
                    cell.View.GetItemProperties().SetValue(invoiceListObject, cttaxablevalue + Math.Round(cttaxablevalue * (ctrate / 100), 2) + ctInvCessAmt, "TotalAmount");
                }
            }
            catch (Exception ex)
            {
                // The error is logged and not rethrown, so the grid edit completes even when the
                // recompute fails partway.
                Logger.Error(ex);
            }
        }

    }
}
