/*
 * Keeps the rows of four GSTR-2 upload grids consistent after a cell edit: import of services,
 * credit/debit notes, amended credit/debit notes, and unregistered credit/debit notes. Each
 * handler takes the edited row from the grid's current cell and clears any upload flag other than
 * "U". It then acts according to the edited column's mapping name: it copies the action flag to
 * matching rows in the shared DataSource lists, looks up the counterparty name, and recomputes the
 * tax amounts and the total through the grid view's property accessor. Tax is split by comparing
 * the first two characters of this taxpayer's GSTIN with the counterparty's. Any exception is
 * swallowed, so a failure partway through leaves the steps already done in place.
 */
using Newtonsoft.Json;
using Syncfusion.Data;
using Syncfusion.Data.Extensions;
using Syncfusion.Licensing;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.XlsIO;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Media;
using EvviTo.Core;
using EvviTo.Controls.Common;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR2Upload.xaml
    /// </summary>

    public partial class GSTR2Upload : ApiUCBase
    {
        /// <summary>
        /// Recomputes amounts and copies the action flag after a cell edit in the
        /// import-of-services grid. It uses the row of the edited cell.
        /// </summary>
        private void CurrentCellEndEditImpsEvent(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                // If the sender is not an SfDataGrid, the cast gives null and the next line
                // throws; the empty catch then absorbs that exception, so the edit is ignored.
                SfDataGrid dataGrid = sender as SfDataGrid;
                Gstr2.ImportService rowCell = null;
                rowCell = dataGrid.CurrentCellInfo.RowData as Gstr2.ImportService;
                // Rows of any other type, or no row at all, leave everything unchanged.
                if (rowCell == null)
                {
                    return;
                }
                // Any upload flag other than "U" is reset to empty and the tab caption goes back
                // to black.
                if ((rowCell?.ctlUploadFlag ?? "") != "U")
                {
                    // After this step the row's flag is either "U" or empty. This matters for the
                    // propagation filter below, which only picks rows with an empty flag, so the
                    // edited row is included unless it is marked "U".
                    rowCell.ctlUploadFlag = "";
                    tabIMPS.Foreground = System.Windows.Media.Brushes.Black;
                }

                // The values are taken from the row once, before any property is set. Null numbers
                // count as 0, so a blank rate or taxable value yields zero tax rather than an
                // exception.
                string ActFlg = rowCell?.ActionFlag ?? "";
                string EntryNo = rowCell?.InvoiceNum ?? "";
                // A null InvoiceDate stays null here, so the amounts below are still recomputed.
                DateTime? EntryDate = rowCell.InvoiceDate;
                double dTRate = rowCell?.Rate ?? 0;
                double dTTVal = rowCell?.TaxableValue ?? 0;
                double dTCessAmt = rowCell?.InvCessAmt ?? 0;
                // Copies the chosen action to every import row with the same invoice number and
                // date. Numbers are compared ignoring case and surrounding spaces. Only rows whose
                // upload flag is null or empty are changed; rows with no number never match.
                if (dataGrid.CurrentColumn.MappingName == "ActionFlag")
                {
                    // The filter is evaluated once by ToList. The loop then writes into the shared
                    // DataSource rows, so the grid and every other reader of
                    // DataSource.ImportServices see the copied flag.
                    List<Gstr2.ImportService> objects = new List<Gstr2.ImportService>();
                    objects = DataSource.ImportServices.Where(x => x.InvoiceNum?.ToUpper().Trim() == EntryNo.ToUpper().Trim() &&
                        x.InvoiceDate == EntryDate && string.IsNullOrEmpty(x.ctlUploadFlag)).ToList();
                    for (int i = 0; i < objects.Count; i++)
                    {
                        objects[i].ActionFlag = ActFlg;
                    }
                }

                


                // The total is taxable value plus the IGST now on the row plus cess. IGST is read
                // live from the row rather than from a snapshot. Example: 1000 + 180 + 10 gives a
                // TotalAmount of 1190.
                if (dataGrid.CurrentColumn.MappingName == "InvCessAmt" || dataGrid.CurrentColumn.MappingName == "IGSTAmt")
                {
                    dataGrid.View.GetItemProperties().SetValue(rowCell, dTTVal + (rowCell?.IGSTAmt ?? 0) + dTCessAmt, "TotalAmount");
                }
                // A change to the rate or the taxable value always yields IGST only for this grid;
                // no CGST/SGST split is applied. Example: 1000 at 18 gives IGST 180 and a total of
                // 1180 plus cess.
                if (dataGrid.CurrentColumn.MappingName == "Rate" || dataGrid.CurrentColumn.MappingName == "TaxableValue" )
                {
                    // Math.Round to 2 places uses the default midpoint-to-even rounding. The same
                    // rounded figure is recomputed on the next line, so the total and IGST agree.
                    dataGrid.View.GetItemProperties().SetValue(rowCell, Math.Round((dTTVal * (dTRate / 100)), 2), "IGSTAmt");
                    dataGrid.View.GetItemProperties().SetValue(rowCell, dTTVal + Math.Round((dTTVal * (dTRate / 100)), 2) + dTCessAmt, "TotalAmount");
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Handles the end of an edit in the credit/debit note grid. Besides recomputing amounts,
        /// it fills the counterparty trade name when CTIN changes, refuses an action on rows
        /// without a checksum, and fills the ITC-available totals from the eligibility type.
        /// </summary>
        private void CurrentCellEndEditCDNEvent(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                SfDataGrid dataGrid = sender as SfDataGrid;
                Gstr2.CreditDebit rowCell = null;
                rowCell = dataGrid.CurrentCellInfo.RowData as Gstr2.CreditDebit;
                if (rowCell == null)
                {
                    return;
                }
                // This has the same effect as in the import grid, except that the note propagation
                // below does not test the flag.
                if ((rowCell?.ctlUploadFlag ?? "") != "U")
                {
                    rowCell.ctlUploadFlag = "";
                    tabCDN.Foreground = System.Windows.Media.Brushes.Black;
                }

                string ActFlg = rowCell?.ActionFlag ?? "";
                // The checksum is used only as a test of whether the row is present in the portal
                // data. An empty or null checksum blocks the action flag below.
                string CTIN = rowCell?.CTIN ?? "";
                string CkSum = rowCell?.CheckSum ?? "";
                string Notenum = rowCell?.NoteNum ?? "";
                string dITC = rowCell?.ITCEligibilityType ?? "";
                // A null NoteDate stays null here, so the amounts below are still recomputed.
                DateTime? NoteDate = rowCell.NoteDate;

                if (dataGrid.CurrentColumn.MappingName == "CTIN")
                {
                    // Only master entries belonging to the current TaxPayerID are searched, and
                    // the first match wins if several exist. When nothing matches, the row keeps
                    // whatever trade name it had.
                    var result = SearchTaxPayerDBContext.dbGSTINMasterList.
                            Where((x => x.TPClientId == TaxPayerID && x.GSTIN == CTIN)).FirstOrDefault();
                    if (result != null)
                    {
                        // The trader name is preferred. When it is empty, the legal name is used,
                        // or an empty string if that is null too.
                        if (!String.IsNullOrEmpty(result.TraderName))
                            rowCell.CTINTradeName = result?.TraderName ?? "";
                        else
                            rowCell.CTINTradeName = result?.LegalName ?? "";
                    }
                }
                if (dataGrid.CurrentColumn.MappingName == "ActionFlag")
                {
                    // Only this row's action is cleared. No other rows are touched, and the
                    // MessageBox blocks until it is closed.
                    if (string.IsNullOrEmpty(CkSum))
                    {
                        MessageBox.Show("Action not required for the record which is not downloaded from GST portal");
                        rowCell.ActionFlag = "";
                    }
                    else
                    {
                        // Copies the action to every note with the same CTIN, note number and
                        // date. Comparison ignores case and surrounding spaces. Unlike the import
                        // grid, the upload flag is not checked here. Rows with no CTIN or note
                        // number never match.
                        List<Gstr2.CreditDebit> objects = new List<Gstr2.CreditDebit>();
                        // The edited row itself matches its own keys, so it keeps the flag just
                        // chosen. Matches in other rows receive that flag regardless of their
                        // upload state.
                        objects = DataSource.CreditDebits.Where(x => x.CTIN?.ToUpper().Trim() == CTIN.ToUpper().Trim() &&
                            x.NoteNum?.ToUpper().Trim() == Notenum.ToUpper().Trim() && x.NoteDate == NoteDate).ToList();
                        for (int i = 0; i < objects.Count; i++)
                        {
                            objects[i].ActionFlag = ActFlg;
                        }
                    }
                }
                if (dataGrid.CurrentColumn.MappingName == "ITCEligibilityType")
                {
                    // The comparison is case-sensitive, so only the exact lowercase codes "ip" and
                    // "is" copy the four tax amounts into the ITC-available totals. Every other
                    // value, including empty, sets them to 0.
                    if (dITC == "ip" || dITC == "is")
                    {
                        // These are copies of the amounts at the time of this edit. Later edits to
                        // the tax columns recompute TotalAmount but do not refresh these totals.
                        rowCell.TotalITCAvailableCess = rowCell.InvCessAmt;
                        rowCell.TotalITCAvailableCGST = rowCell.CGSTAmt;
                        rowCell.TotalITCAvailableIGST = rowCell.IGSTAmt;
                        rowCell.TotalITCAvailableSGST = rowCell.SGSTAmt;
                    }
                    else
                    {
                        rowCell.TotalITCAvailableCess = 0;
                        rowCell.TotalITCAvailableCGST = 0;
                        rowCell.TotalITCAvailableIGST = 0;
                        rowCell.TotalITCAvailableSGST = 0;
                    }
                }
                // These are read after the CTIN, action and ITC steps, with null counting as 0.
                double dTRate = rowCell?.Rate ?? 0;
                double dTTVal = rowCell?.TaxableValue ?? 0;
                double dTCessAmt = rowCell?.InvCessAmt ?? 0;
                // After a direct edit of any tax amount, the total is rebuilt from all three taxes
                // plus cess, with null taxes counting as 0. Example: 1000 + 0 + 90 + 90 + 5 gives
                // 1185.
                if (dataGrid.CurrentColumn.MappingName == "IGSTAmt" || dataGrid.CurrentColumn.MappingName == "CGSTAmt" ||
                    dataGrid.CurrentColumn.MappingName == "SGSTAmt" || dataGrid.CurrentColumn.MappingName == "InvCessAmt")
                {
                    dataGrid.View.GetItemProperties().SetValue(rowCell, dTTVal + (rowCell?.IGSTAmt ?? 0) + 
                        (rowCell?.CGSTAmt ?? 0) + (rowCell?.SGSTAmt ?? 0) + dTCessAmt, "TotalAmount");
                }
                // CTIN is included so that changing the counterparty re-splits the tax between
                // IGST and CGST/SGST.
                if (dataGrid.CurrentColumn.MappingName == "Rate" || dataGrid.CurrentColumn.MappingName == "TaxableValue" || 
                    dataGrid.CurrentColumn.MappingName == "CTIN")
                {
                    // The first two GSTIN characters are the state code. A different code from the
                    // counterparty means inter-state, with IGST only. The same code means
                    // intra-state, with the rate split equally between CGST and SGST. A CTIN
                    // shorter than two characters gives null, so it takes IGST.
                    if (this.GSTIN.Substring(0, 2) != (CTIN.Length >= 2 ? CTIN.Substring(0, 2) : null))
                    {
                        // In the inter-state branch, IGST takes the full rate and CGST and SGST
                        // are set to null, so only one kind of tax remains on the row. Example:
                        // 1000 at 18 gives IGST 180 and a total of 1180 plus cess.
                        dataGrid.View.GetItemProperties().SetValue(rowCell, Math.Round((dTTVal * (dTRate / 100)), 2), "IGSTAmt");
                        dataGrid.View.GetItemProperties().SetValue(rowCell, null, "CGSTAmt");
                        dataGrid.View.GetItemProperties().SetValue(rowCell, null, "SGSTAmt");
                        dataGrid.View.GetItemProperties().SetValue(rowCell, dTTVal + Math.Round((dTTVal * (dTRate / 100)), 2) + dTCessAmt, "TotalAmount");
                    }
                    else
                    {
                        // In the intra-state branch, each half is rounded on its own, and the
                        // total adds the two rounded halves. Example: 1000 at 18 gives CGST 90,
                        // SGST 90 and a total of 1180 plus cess.
                        dataGrid.View.GetItemProperties().SetValue(rowCell, null, "IGSTAmt");
                        dataGrid.View.GetItemProperties().SetValue(rowCell, Math.Round((dTTVal * (dTRate / 100) * 0.5), 2), "CGSTAmt");
                        dataGrid.View.GetItemProperties().SetValue(rowCell, Math.Round((dTTVal * (dTRate / 100) * 0.5), 2), "SGSTAmt");
                        dataGrid.View.GetItemProperties().SetValue(rowCell, dTTVal + Math.Round((dTTVal * (dTRate / 100) * 0.5), 2) +
                            Math.Round((dTTVal * (dTRate / 100) * 0.5), 2) + dTCessAmt, "TotalAmount");
                    }
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Mirrors the credit/debit note handler for amended notes, working on
        /// DataSource.CreditDebitsAmendment and tabCDNA. There is no ITC eligibility step.
        /// </summary>
        private void CurrentCellEndEditCDNAEvent(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                SfDataGrid dataGrid = sender as SfDataGrid;
                Gstr2.CreditDebitAmendment rowCell = null;
                rowCell = dataGrid.CurrentCellInfo.RowData as Gstr2.CreditDebitAmendment;
                if (rowCell == null)
                {
                    return;
                }
                // A non-"U" flag is cleared and the CDNA tab caption turns black. The propagation
                // below does not look at the flag.
                if ((rowCell?.ctlUploadFlag ?? "") != "U")
                {
                    rowCell.ctlUploadFlag = "";
                    tabCDNA.Foreground = System.Windows.Media.Brushes.Black;
                }

                string ActFlg = rowCell?.ActionFlag ?? "";
                string CTIN = rowCell?.CTIN ?? "";
                string CkSum = rowCell?.CheckSum ?? "";
                string Notenum = rowCell?.NoteNum ?? "";
                // A null NoteDate stays null here, so the amounts below are still recomputed.
                DateTime? NoteDate = rowCell.NoteDate;

                // The counterparty name lookup works as in the note grid: master entries for this
                // TaxPayerID, trader name first, then legal name. An unmatched CTIN leaves the
                // name unchanged.
                if (dataGrid.CurrentColumn.MappingName == "CTIN")
                {
                    var result = SearchTaxPayerDBContext.dbGSTINMasterList.
                            Where((x => x.TPClientId == TaxPayerID && x.GSTIN == CTIN)).FirstOrDefault();
                    if (result != null)
                    {
                        if (!String.IsNullOrEmpty(result.TraderName))
                            rowCell.CTINTradeName = result?.TraderName ?? "";
                        else
                            rowCell.CTINTradeName = result?.LegalName ?? "";
                    }
                }
                if (dataGrid.CurrentColumn.MappingName == "ActionFlag")
                {
                    // Rows with an empty checksum cannot take an action. The message is shown and
                    // only this row's flag is cleared.
                    if (string.IsNullOrEmpty(CkSum))
                    {
                        MessageBox.Show("Action not required for the record which is not downloaded from GST portal");
                        rowCell.ActionFlag = "";
                    }
                    else
                    {
                        // Matches on CTIN, note number and date, ignoring case and surrounding
                        // spaces. The upload flag is not checked. Rows with no CTIN or note number
                        // never match.
                        List<Gstr2.CreditDebitAmendment> objects = new List<Gstr2.CreditDebitAmendment>();
                        // The filter is evaluated once by ToList, and the chosen flag is written
                        // into every matching amendment row, including the edited one.
                        objects = DataSource.CreditDebitsAmendment.Where(x => x.CTIN?.ToUpper().Trim() == CTIN.ToUpper().Trim() &&
                            x.NoteNum?.ToUpper().Trim() == Notenum.ToUpper().Trim() && x.NoteDate == NoteDate).ToList();
                        for (int i = 0; i < objects.Count; i++)
                        {
                            objects[i].ActionFlag = ActFlg;
                        }
                    }
                }

                double dTRate = rowCell?.Rate ?? 0;
                double dTTVal = rowCell?.TaxableValue ?? 0;
                double dTCessAmt = rowCell?.InvCessAmt ?? 0;
                // Editing any tax amount rebuilds the total from taxable value, all three taxes
                // and cess, with nulls as 0.
                if (dataGrid.CurrentColumn.MappingName == "IGSTAmt" || dataGrid.CurrentColumn.MappingName == "CGSTAmt" ||
                    dataGrid.CurrentColumn.MappingName == "SGSTAmt" || dataGrid.CurrentColumn.MappingName == "InvCessAmt")
                {
                    dataGrid.View.GetItemProperties().SetValue(rowCell, dTTVal + (rowCell?.IGSTAmt ?? 0) +
                        (rowCell?.CGSTAmt ?? 0) + (rowCell?.SGSTAmt ?? 0) + dTCessAmt, "TotalAmount");
                }
                if (dataGrid.CurrentColumn.MappingName == "Rate" || dataGrid.CurrentColumn.MappingName == "TaxableValue" ||
                    dataGrid.CurrentColumn.MappingName == "CTIN")
                {
                    // Compares the state codes, the first two GSTIN characters, to choose IGST for
                    // inter-state or an equal CGST/SGST split for intra-state. For example, 500 at
                    // 12 gives IGST 60, or CGST 30 and SGST 30. A CTIN shorter than two
                    // characters gives null, so it takes IGST.
                    if (this.GSTIN.Substring(0, 2) != (CTIN.Length >= 2 ? CTIN.Substring(0, 2) : null))
                    {
                        // This is the IGST-only branch: full rate into IGST, CGST and SGST set to
                        // null, and the total built from the same rounded IGST.
                        dataGrid.View.GetItemProperties().SetValue(rowCell, Math.Round((dTTVal * (dTRate / 100)), 2), "IGSTAmt");
                        dataGrid.View.GetItemProperties().SetValue(rowCell, null, "CGSTAmt");
                        dataGrid.View.GetItemProperties().SetValue(rowCell, null, "SGSTAmt");
                        dataGrid.View.GetItemProperties().SetValue(rowCell, dTTVal + Math.Round((dTTVal * (dTRate / 100)), 2) + dTCessAmt, "TotalAmount");
                    }
                    else
                    {
                        // This is the intra-state branch: IGST is set to null and each half of the
                        // rate is rounded to 2 places separately before being added to the total.
                        dataGrid.View.GetItemProperties().SetValue(rowCell, null, "IGSTAmt");
                        dataGrid.View.GetItemProperties().SetValue(rowCell, Math.Round((dTTVal * (dTRate / 100) * 0.5), 2), "CGSTAmt");
                        dataGrid.View.GetItemProperties().SetValue(rowCell, Math.Round((dTTVal * (dTRate / 100) * 0.5), 2), "SGSTAmt");
                        dataGrid.View.GetItemProperties().SetValue(rowCell, dTTVal + Math.Round((dTTVal * (dTRate / 100) * 0.5), 2) +
                            Math.Round((dTTVal * (dTRate / 100) * 0.5), 2) + dTCessAmt, "TotalAmount");
                    }
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Handles the end of an edit in the unregistered credit/debit note grid. Here the
        /// counterparty identifier column is RTIN, and there is no checksum test, name lookup or
        /// ITC step.
        /// </summary>
        private void CurrentCellEndEditCDNUREvent(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                SfDataGrid dataGrid = sender as SfDataGrid;
                Gstr2.CDNur rowCell = null;
                rowCell = dataGrid.CurrentCellInfo.RowData as Gstr2.CDNur;
                if (rowCell == null)
                {
                    return;
                }
                if ((rowCell?.ctlUploadFlag ?? "") != "U")
                {
                    // Clearing a non-"U" flag here also lets the edited row pass the empty-flag
                    // filter of the action propagation below.
                    rowCell.ctlUploadFlag = "";
                    tabCDNUR.Foreground = System.Windows.Media.Brushes.Black;
                }

                // The RTIN value is held in a local named CTIN and is used only for the state-code
                // comparison. A null RTIN becomes an empty string, which leads to the IGST branch.
                string CTIN = rowCell?.RTIN ?? "";
                double dtRate = rowCell?.Rate ?? 0;
                double dTTVal = rowCell?.TaxableValue ?? 0;
                double dTCessAmt = rowCell?.InvCessAmt ?? 0;
                string Notenum = rowCell?.NoteNum ?? "";
                // A null NoteDate stays null here, so the amounts below are still recomputed.
                DateTime? NoteDate = rowCell.NoteDate;
                string ActFlg = rowCell?.ActionFlag ?? "";
                
                // With no counterparty identifier available, matching uses only the note number
                // and date, ignoring case and surrounding spaces. Only rows whose upload flag is
                // null or empty are updated; rows with no note number never match.
                if (dataGrid.CurrentColumn.MappingName == "ActionFlag")
                {
                    List<Gstr2.CDNur> objects = new List<Gstr2.CDNur>();
                    // Rows marked "U" are left out, so an action is never copied onto them. A "U"
                    // row being edited still keeps its own new action.
                    objects = DataSource.CreditDebitsUnregister.Where(x =>
                        x.NoteNum?.ToUpper().Trim() == Notenum.ToUpper().Trim() && 
                        x.NoteDate == NoteDate && string.IsNullOrEmpty(x.ctlUploadFlag)).ToList();
                    for (int i = 0; i < objects.Count; i++)
                    {
                        objects[i].ActionFlag = ActFlg;
                    }
                }

                // As in the other note grids, a direct tax edit rebuilds TotalAmount from taxable
                // value, IGST, CGST, SGST and cess, with nulls as 0.
                if (dataGrid.CurrentColumn.MappingName == "IGSTAmt" || dataGrid.CurrentColumn.MappingName == "CGSTAmt" ||
                    dataGrid.CurrentColumn.MappingName == "SGSTAmt" || dataGrid.CurrentColumn.MappingName == "InvCessAmt")
                {
                    dataGrid.View.GetItemProperties().SetValue(rowCell, dTTVal + (rowCell?.IGSTAmt ?? 0) +
                        (rowCell?.CGSTAmt ?? 0) + (rowCell?.SGSTAmt ?? 0) + dTCessAmt, "TotalAmount");
                }
                // RTIN is included so that changing the counterparty identifier re-splits the tax.
                if (dataGrid.CurrentColumn.MappingName == "Rate" || dataGrid.CurrentColumn.MappingName == "TaxableValue" ||
                    dataGrid.CurrentColumn.MappingName == "RTIN")
                {
                    // A different state code gives IGST only; the same state code gives an equal
                    // CGST/SGST split. An empty or one-character RTIN gives null here, so it takes
                    // IGST.
                    if (this.GSTIN.Substring(0, 2) != (CTIN.Length >= 2 ? CTIN.Substring(0, 2) : null))
                    {
                        // In the inter-state branch, IGST is the rounded full rate and CGST and
                        // SGST are set to null. Example: 1000 at 18 gives IGST 180 and a total of
                        // 1180 plus cess.
                        dataGrid.View.GetItemProperties().SetValue(rowCell, Math.Round((dTTVal * (dtRate / 100)), 2), "IGSTAmt");
                        dataGrid.View.GetItemProperties().SetValue(rowCell, null, "CGSTAmt");
                        dataGrid.View.GetItemProperties().SetValue(rowCell, null, "SGSTAmt");
                        dataGrid.View.GetItemProperties().SetValue(rowCell, dTTVal + Math.Round((dTTVal * (dtRate / 100)), 2) + dTCessAmt, "TotalAmount");
                    }
                    else
                    {
                        // In the intra-state branch, the rate is halved and each half is rounded
                        // separately. Example: 1000 at 18 gives CGST 90 and SGST 90, and the total
                        // adds both halves and cess.
                        dataGrid.View.GetItemProperties().SetValue(rowCell, null, "IGSTAmt");
                        dataGrid.View.GetItemProperties().SetValue(rowCell, Math.Round((dTTVal * (dtRate / 100) * 0.5), 2), "CGSTAmt");
                        dataGrid.View.GetItemProperties().SetValue(rowCell, Math.Round((dTTVal * (dtRate / 100) * 0.5), 2), "SGSTAmt");
                        dataGrid.View.GetItemProperties().SetValue(rowCell, dTTVal + Math.Round((dTTVal * (dtRate / 100) * 0.5), 2) + 
                            Math.Round((dTTVal * (dtRate / 100) * 0.5), 2) + dTCessAmt, "TotalAmount");
                    }
                }
            }
            catch
            {
            }
        }
    }
}
