/*
 * Handles the end of a cell edit for five kinds of editable rows (four supplier e-commerce section
 * lists and one unregistered-to-consumer list), plus one button that resets a grid's view. Each
 * cell handler finds the edited row from the grid's selection and resets its upload flag and tab
 * colours unless the flag is "U". It then reacts to the column just edited: it spreads an
 * ActionFlag across rows with the same ETIN, fills the ETIN trade name from the GSTIN master list,
 * or recomputes tax amounts and TotalAmount. The consumer handler also derives SupplyType from POS
 * and GSTIN, and every handler catches and logs any exception.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using EvviTo.Controls.Common;
using EvviTo.Core;
using static EvviTo.Core.Gstr1;
using static EvviTo.Core.SharedModel;
using Syncfusion.Data.Extensions;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.Windows.Shared;
using Syncfusion.Windows.Tools.Controls;
using Syncfusion.XlsIO;
using Microsoft.Win32;
using Syncfusion.UI.Xaml.Grid.Converter;
using Syncfusion.Licensing;


namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// GSTR1A upload
    /// </summary>
    public partial class GSTR1AUpload : ApiUCBase
    {
        #region Add New Row Common In UR, ECOM and ECOMA subsection for Table type

        #region  Section 14 of Supecom Tax Collection and Section 9(5) of Sup Tax Payee
        #region Sup Ecom or Sub Ecom A

        #region SupA Ecom Sec9(5) Add Row Manully of Common Section
        /// <summary>
        /// Common Funtion for Sup A Eco Sec9Of5Detail In nvoice Detail which is triggeed when cell selection change in Datagrid.
        /// cell is Editing in Signle Cell Selection mode. different apply string validation on different column and also calculate the automatic value.
        /// </summary>
        private void CurrentCellEndEditSupEcoASec9Of5DetailEvent(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                // The sender is expected to be the grid. With any other sender the cast gives
                // null, the next line throws, and the catch logs it.
                SfDataGrid currentGrid = sender as SfDataGrid;
                DBSupEcoASec9Of5Detail selectedRow = null;
                // In cell selection mode the row comes from the first selected cell's RowData,
                // otherwise from the first selected item. An empty selection makes the [0] index
                // throw, and the catch below logs it.
                if (currentGrid.SelectionUnit == GridSelectionUnit.Cell)
                {
                    selectedRow = currentGrid.GetSelectedCells()[0].RowData as DBSupEcoASec9Of5Detail;
                }
                else
                {
                    selectedRow = currentGrid.SelectedItems[0] as DBSupEcoASec9Of5Detail;
                }

                // Null here means the selection holds some other row type, so the handler changes
                // nothing.
                if (selectedRow == null)
                {
                    return;
                }
                // Any flag other than "U", null included, becomes "" and the three tab headers are
                // set to black. A "U" row keeps its flag, and the tabs are not touched here.
                if (selectedRow?.ctlUploadFlag != "U")
                {
                    selectedRow.ctlUploadFlag = "";
                    TabSubSUPECOA.Foreground = Brushes.Black;
                    tabSupecoPayTaxSec9Of5.Foreground = Brushes.Black;
                    TabSUPECOorSUBECOAMain.Foreground = Brushes.Black;
                }
                // Both values are read once, after the edit is committed, and reused below. A null
                // field becomes "".
                string Etin = selectedRow?.ETIN ?? "";
                string ActionFlag = selectedRow?.ActionFlag ?? "";

                // Propagation runs only when the edited column is ActionFlag. The selected row's
                // flag was just cleared unless it was "U", so the row is usually among the matched
                // rows and simply gets its own value again.
                if (currentGrid.CurrentColumn.MappingName == "ActionFlag")
                {
                    List<DBSupEcoASec9Of5Detail> dbSupEcoSec52Details = new List<DBSupEcoASec9Of5Detail>();
                    // This copies the selected row's flag to every row with the same ETIN whose
                    // ctlUploadFlag is null or "". Rows whose flag is "U" are not touched. An ETIN
                    // match is exact here: case and spaces count.
                    dbSupEcoSec52Details = new List<DBSupEcoASec9Of5Detail>(DataSource.SupEcoASec9Of5Detail.Where(x => x.ETIN == Etin && string.IsNullOrEmpty(x.ctlUploadFlag)).ToList());
                    for (int i = 0; i < dbSupEcoSec52Details.Count; i++)
                    {
                        dbSupEcoSec52Details[i].ActionFlag = ActionFlag;
                    }
                }
                // This runs after the propagation, so the rows updated above were picked with
                // their upload flags as they stood before this step. A non-empty ActionFlag other
                // than "U" or "N" clears the selected row's flag, even a "U" that survived the
                // first reset. An empty flag, "U" or "N" leaves it alone.
                if (!String.IsNullOrEmpty(ActionFlag))
                {
                    if (ActionFlag != "U" && ActionFlag != "N")
                        selectedRow.ctlUploadFlag = "";
                }
                // Supplier value and cess are read for every edited column but are used only by
                // the TotalAmount step. A null field counts as 0.
                double Supval = Convert.ToDouble(selectedRow?.SupplierVal ?? 0);
                double InvCessAmt = Convert.ToDouble(selectedRow?.InvCessAmt ?? 0);
                // Local reference to the control's context. Only the ETIN branch queries it.
                MasterContext SearchTaxPayerDBContext = this.SearchTaxPayerDBContext;
                // get tax payer trade name from the GSTIN master list
                if (currentGrid.CurrentColumn.MappingName == "ETIN")
                {
                    // The match is limited to TaxPayerID and compares GSTIN with ETIN, ignoring
                    // case and surrounding spaces. The first hit is used. With no match,
                    // ETINTradeName keeps its old value.
                    GSTINMasterList m_Client_Tax_Payer = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == Etin.ToUpper().Trim());
                    if (m_Client_Tax_Payer != null)
                    {
                        // TraderName is preferred. A null or empty one falls back to LegalName,
                        // and a null LegalName leaves "" in the row.
                        if (!string.IsNullOrEmpty(m_Client_Tax_Payer.TraderName))
                            selectedRow.ETINTradeName = m_Client_Tax_Payer?.TraderName ?? "";
                        else
                            selectedRow.ETINTradeName = m_Client_Tax_Payer?.LegalName ?? "";
                    }
                }
                // TotalAmount is rebuilt only when one of the four tax-amount columns is edited,
                // so editing SupplierVal alone leaves it as it was. Example: SupplierVal 1000,
                // IGST 180, CGST and SGST empty and cess 10 give 1000 + 180 + 0 + 0 + 10 = 1190.
                if (currentGrid.CurrentColumn.MappingName == "IGSTAmt" || currentGrid.CurrentColumn.MappingName == "CGSTAmt" || currentGrid.CurrentColumn.MappingName == "SGSTAmt" || currentGrid.CurrentColumn.MappingName == "InvCessAmt")
                {
                    double IGSTAmt = Convert.ToDouble(selectedRow?.IGSTAmt ?? 0);
                    double CGSTAmt = Convert.ToDouble(selectedRow?.CGSTAmt ?? 0);
                    double SGSTAmt = Convert.ToDouble(selectedRow?.SGSTAmt ?? 0);
                    currentGrid.View.GetItemProperties().SetValue(selectedRow, Supval + IGSTAmt + CGSTAmt + SGSTAmt + InvCessAmt, "TotalAmount");
                }
            }
            catch (Exception ex)
            {
                // Any exception ends the handling here with only a log entry, including an empty
                // selection or a failed database lookup. Changes already made to the row before
                // the failure stay in place.
                Logger.Error(ex);
            }
        }
        #endregion
        #region SupA Ecom Sec52 Add Row Manully of Common Section
        /// <summary>
        /// Common Funtion for Sup A Eco Sec52Detail In nvoice Detail which is triggeed when cell selection change in Datagrid.
        /// cell is Editing in Signle Cell Selection mode. different apply string validation on different column and also calculate the automatic value.
        /// </summary>
        private void CurrentCellEndEditSupEcoASec52DetailEvent(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                // Same row lookup as the handler above, but cast to the section 52 amendment row
                // type.
                SfDataGrid currentGrid = sender as SfDataGrid;
                DBSupEcoASec52Detail selectedRow = null;
                if (currentGrid.SelectionUnit == GridSelectionUnit.Cell)
                {
                    selectedRow = currentGrid.GetSelectedCells()[0].RowData as DBSupEcoASec52Detail;
                }
                else
                {
                    selectedRow = currentGrid.SelectedItems[0] as DBSupEcoASec52Detail;
                }

                if (selectedRow == null)
                {
                    return;
                }
                // A non-"U" row here resets TabSubSUPECOA, tabSupecoCollectTaxSec52 and
                // TabSUPECOorSUBECOAMain.
                if (selectedRow?.ctlUploadFlag != "U")
                {
                    selectedRow.ctlUploadFlag = "";
                    TabSubSUPECOA.Foreground = Brushes.Black;
                    tabSupecoCollectTaxSec52.Foreground = Brushes.Black;
                    TabSUPECOorSUBECOAMain.Foreground = Brushes.Black;
                }
                string Etin = selectedRow?.ETIN ?? "";
                string ActionFlag = selectedRow?.ActionFlag ?? "";

                // The source list is DataSource.SupEcoASec52Detail. The ETIN test in this query is
                // exact, while the master-list lookup below ignores case and trims.
                if (currentGrid.CurrentColumn.MappingName == "ActionFlag")
                {
                    List<DBSupEcoASec52Detail> dbSupEcoSec52Details = new List<DBSupEcoASec52Detail>();
                    // The edited flag spreads only to rows with the same ETIN whose ctlUploadFlag
                    // is null or "". Rows holding "U" keep their own flag.
                    dbSupEcoSec52Details = new List<DBSupEcoASec52Detail>(DataSource.SupEcoASec52Detail.Where(x => x.ETIN == Etin && string.IsNullOrEmpty(x.ctlUploadFlag)).ToList());
                    for (int i = 0; i < dbSupEcoSec52Details.Count; i++)
                    {
                        dbSupEcoSec52Details[i].ActionFlag = ActionFlag;
                    }
                }
                // Example: editing ActionFlag to "D" on a row whose upload flag was "U" first
                // copies "D" to the same-ETIN rows with empty flags, then clears this row's "U".
                if (!String.IsNullOrEmpty(ActionFlag))
                {
                    if (ActionFlag != "U" && ActionFlag != "N")
                        selectedRow.ctlUploadFlag = "";
                }
                double Supval = Convert.ToDouble(selectedRow?.SupplierVal ?? 0);
                double InvCessAmt = Convert.ToDouble(selectedRow?.InvCessAmt ?? 0);
                MasterContext SearchTaxPayerDBContext = this.SearchTaxPayerDBContext;
                // get tax payer trade name from the GSTIN master list
                if (currentGrid.CurrentColumn.MappingName == "ETIN")
                {
                    // Each committed ETIN cell runs one query against SearchTaxPayerDBContext,
                    // filtered by TaxPayerID and the normalised GSTIN.
                    GSTINMasterList m_Client_Tax_Payer = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == Etin.ToUpper().Trim());
                    if (m_Client_Tax_Payer != null)
                    {
                        if (!string.IsNullOrEmpty(m_Client_Tax_Payer.TraderName))
                            selectedRow.ETINTradeName = m_Client_Tax_Payer?.TraderName ?? "";
                        else
                            selectedRow.ETINTradeName = m_Client_Tax_Payer?.LegalName ?? "";
                    }
                }
                // Same total formula as above: SupplierVal plus IGST, CGST, SGST and cess, with
                // each null counted as 0.
                if (currentGrid.CurrentColumn.MappingName == "IGSTAmt" || currentGrid.CurrentColumn.MappingName == "CGSTAmt" || currentGrid.CurrentColumn.MappingName == "SGSTAmt" || currentGrid.CurrentColumn.MappingName == "InvCessAmt")
                {
                    double IGSTAmt = Convert.ToDouble(selectedRow?.IGSTAmt ?? 0);
                    double CGSTAmt = Convert.ToDouble(selectedRow?.CGSTAmt ?? 0);
                    double SGSTAmt = Convert.ToDouble(selectedRow?.SGSTAmt ?? 0);
                    currentGrid.View.GetItemProperties().SetValue(selectedRow, Supval + IGSTAmt + CGSTAmt + SGSTAmt + InvCessAmt, "TotalAmount");
                }
            }
            catch (Exception ex)
            {
                // Failures are logged through Logger.Error and the edit otherwise stands.
                Logger.Error(ex);
            }
        }
        #endregion
        #endregion

        #region Section 14 of Supecom Tax Collection and Section 9(5) of Sup Tax Payee
        #region Sup Ecom Sec52 Add Row Manully of Common Section

        /// <summary>
        /// Common Funtion for Sup Eco Sec52Detail In nvoice Detail which is triggeed when cell selection change in Datagrid.
        /// cell is Editing in Signle Cell Selection mode. different apply string validation on different column and also calculate the automatic value.
        /// </summary>
        private void CurrentCellEndEditSupEcoSec52DetailEvent(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                // Row lookup for the section 52 list. Cell mode reads the first selected cell, and
                // row mode reads the first selected item.
                SfDataGrid currentGrid = sender as SfDataGrid;
                DBSupEcoSec52Detail selectedRow = null;
                if (currentGrid.SelectionUnit == GridSelectionUnit.Cell)
                {
                    selectedRow = currentGrid.GetSelectedCells()[0].RowData as DBSupEcoSec52Detail;
                }
                else
                {
                    selectedRow = currentGrid.SelectedItems[0] as DBSupEcoSec52Detail;
                }

                if (selectedRow == null)
                {
                    return;
                }
                // A non-"U" row here resets TabSubSUPECO, tabSupecoCollectTaxSec52 and
                // TabSUPECOorSUBECOAMain.
                if (selectedRow?.ctlUploadFlag != "U")
                {
                    selectedRow.ctlUploadFlag = "";
                    TabSubSUPECO.Foreground = Brushes.Black;
                    tabSupecoCollectTaxSec52.Foreground = Brushes.Black;
                    TabSUPECOorSUBECOAMain.Foreground = Brushes.Black;

                }
                string Etin = selectedRow?.ETIN ?? "";
                string ActionFlag = selectedRow?.ActionFlag ?? "";

                // Uses DataSource.SupEcoSec52Detail. Rows flagged "U" are skipped, so rows sharing
                // one ETIN can end up holding different ActionFlags.
                if (currentGrid.CurrentColumn.MappingName == "ActionFlag")
                {
                    List<DBSupEcoSec52Detail> dbSupEcoSec52Details = new List<DBSupEcoSec52Detail>();
                    // Only rows with a null or "" upload flag and the same ETIN take the new ActionFlag.
                    dbSupEcoSec52Details = new List<DBSupEcoSec52Detail>(DataSource.SupEcoSec52Detail.Where(x => x.ETIN == Etin && string.IsNullOrEmpty(x.ctlUploadFlag)).ToList());
                    for (int i = 0; i < dbSupEcoSec52Details.Count; i++)
                    {
                        // Each matched row's ActionFlag is overwritten, even when it already held
                        // a different non-empty value.
                        dbSupEcoSec52Details[i].ActionFlag = ActionFlag;
                    }
                }
                // The clearing check uses the ActionFlag read before propagation, which is the
                // same value just copied to the group.
                if (!String.IsNullOrEmpty(ActionFlag))
                {
                    if (ActionFlag != "U" && ActionFlag != "N")
                        selectedRow.ctlUploadFlag = "";
                }
                double Supval = Convert.ToDouble(selectedRow?.SupplierVal ?? 0);
                double InvCessAmt = Convert.ToDouble(selectedRow?.InvCessAmt ?? 0);
                MasterContext SearchTaxPayerDBContext = this.SearchTaxPayerDBContext;
                // get tax payer trade name from the GSTIN master list
                if (currentGrid.CurrentColumn.MappingName == "ETIN")
                {
                    // If the matched master row has both TraderName and LegalName empty,
                    // ETINTradeName is set to empty.
                    GSTINMasterList m_Client_Tax_Payer = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == Etin.ToUpper().Trim());
                    if (m_Client_Tax_Payer != null)
                    {
                        if (!string.IsNullOrEmpty(m_Client_Tax_Payer.TraderName))
                            selectedRow.ETINTradeName = m_Client_Tax_Payer?.TraderName ?? "";
                        else
                            selectedRow.ETINTradeName = m_Client_Tax_Payer?.LegalName ?? "";
                    }
                }
                // Example: SupplierVal 500, CGST 45, SGST 45, with IGST and cess empty, gives
                // TotalAmount 590.
                if (currentGrid.CurrentColumn.MappingName == "IGSTAmt" || currentGrid.CurrentColumn.MappingName == "CGSTAmt" || currentGrid.CurrentColumn.MappingName == "SGSTAmt" || currentGrid.CurrentColumn.MappingName == "InvCessAmt")
                {
                    double IGSTAmt = Convert.ToDouble(selectedRow?.IGSTAmt ?? 0);
                    double CGSTAmt = Convert.ToDouble(selectedRow?.CGSTAmt ?? 0);
                    double SGSTAmt = Convert.ToDouble(selectedRow?.SGSTAmt ?? 0);
                    currentGrid.View.GetItemProperties().SetValue(selectedRow, Supval + IGSTAmt + CGSTAmt + SGSTAmt + InvCessAmt, "TotalAmount");
                }
            }
            catch (Exception ex)
            {
                // Logged and swallowed. The grid keeps whatever was written before the exception.
                Logger.Error(ex);
            }
        }

        #endregion




        #region Sup Ecom Sec9(5) Add Row Manully of Common Section
        /// <summary>
        /// Common Funtion for Sup Eco Sec9Of5Detail In nvoice Detail which is triggeed when cell selection change in Datagrid.
        /// cell is Editing in Signle Cell Selection mode. different apply string validation on different column and also calculate the automatic value.
        /// </summary>
        private void CurrentCellEndEditSupEcoSec9Of5DetailEvent(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                // Row lookup for the section 9(5) list. Any other row type in the selection ends
                // the handler at the null check.
                SfDataGrid currentGrid = sender as SfDataGrid;
                DBSupEcoSec9Of5Detail selectedRow = null;
                if (currentGrid.SelectionUnit == GridSelectionUnit.Cell)
                {
                    selectedRow = currentGrid.GetSelectedCells()[0].RowData as DBSupEcoSec9Of5Detail;
                }
                else
                {
                    selectedRow = currentGrid.SelectedItems[0] as DBSupEcoSec9Of5Detail;
                }
                if (selectedRow == null)
                {
                    return;
                }
                // A non-"U" row here resets TabSubSUPECO, tabSupecoPayTaxSec9Of5 and
                // TabSUPECOorSUBECOAMain.
                if (selectedRow?.ctlUploadFlag != "U")
                {
                    selectedRow.ctlUploadFlag = "";
                    TabSubSUPECO.Foreground = Brushes.Black;
                    tabSupecoPayTaxSec9Of5.Foreground = Brushes.Black;
                    TabSUPECOorSUBECOAMain.Foreground = Brushes.Black;

                }
                string Etin = selectedRow?.ETIN ?? "";
                string ActionFlag = selectedRow?.ActionFlag ?? "";

                // The matching rows come from DataSource.SupEcoSec9Of5Detail, and the new flag is
                // written on those row objects one by one.
                if (currentGrid.CurrentColumn.MappingName == "ActionFlag")
                {
                    List<DBSupEcoSec9Of5Detail> dbSupEcoSec9Of5Details = new List<DBSupEcoSec9Of5Detail>();
                    // The new ActionFlag reaches only rows with the same ETIN and a null or ""
                    // upload flag.
                    dbSupEcoSec9Of5Details = new List<DBSupEcoSec9Of5Detail>(DataSource.SupEcoSec9Of5Detail.Where(x => x.ETIN == Etin && string.IsNullOrEmpty(x.ctlUploadFlag)).ToList());
                    for (int i = 0; i < dbSupEcoSec9Of5Details.Count; i++)
                    {
                        dbSupEcoSec9Of5Details[i].ActionFlag = ActionFlag;
                    }
                }
                if (!String.IsNullOrEmpty(ActionFlag))
                {
                    if (ActionFlag != "U" && ActionFlag != "N")
                        selectedRow.ctlUploadFlag = "";
                }
                double Supval = Convert.ToDouble(selectedRow?.SupplierVal ?? 0);
                double InvCessAmt = Convert.ToDouble(selectedRow?.InvCessAmt ?? 0);
                MasterContext SearchTaxPayerDBContext = this.SearchTaxPayerDBContext;
                // get tax payer trade name from the GSTIN master list
                if (currentGrid.CurrentColumn.MappingName == "ETIN")
                {
                    // The ETIN used is the value after the edit. An empty ETIN matches only a
                    // master row whose GSTIN is empty or only spaces.
                    GSTINMasterList m_Client_Tax_Payer = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == Etin.ToUpper().Trim());
                    if (m_Client_Tax_Payer != null)
                    {
                        if (!string.IsNullOrEmpty(m_Client_Tax_Payer.TraderName))
                            selectedRow.ETINTradeName = m_Client_Tax_Payer?.TraderName ?? "";
                        else
                            selectedRow.ETINTradeName = m_Client_Tax_Payer?.LegalName ?? "";
                    }
                }
                // Edits to ETIN, ActionFlag or any other column leave TotalAmount as it stood.
                if (currentGrid.CurrentColumn.MappingName == "IGSTAmt" || currentGrid.CurrentColumn.MappingName == "CGSTAmt" || currentGrid.CurrentColumn.MappingName == "SGSTAmt" || currentGrid.CurrentColumn.MappingName == "InvCessAmt")
                {
                    double IGSTAmt = Convert.ToDouble(selectedRow?.IGSTAmt ?? 0);
                    double CGSTAmt = Convert.ToDouble(selectedRow?.CGSTAmt ?? 0);
                    double SGSTAmt = Convert.ToDouble(selectedRow?.SGSTAmt ?? 0);
                    currentGrid.View.GetItemProperties().SetValue(selectedRow, Supval + IGSTAmt + CGSTAmt + SGSTAmt + InvCessAmt, "TotalAmount");
                }

            }
            catch (Exception ex)
            {
                // Same error handling as the other section handlers: log and return.
                Logger.Error(ex);
            }
        }
        #endregion
        #endregion
        #endregion

        #region Ecom or Ecom A

        #region URP to Consumer Add Row Manully of Common Section
        /// <summary>
        /// Common Funtion for URP to Consumer  which is triggeed when cell selection change in Datagrid.
        /// cell is Editing in Signle Cell Selection mode. different apply string validation on different column and also calculate the automatic value.
        /// This event transition the value of supply type based on place of supply.
        /// </summary>
        private void CurrentCellEndEditEcomURP2CAEvent(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                // The consumer-list handler starts the same way as the section handlers, but it
                // has no ETIN logic and adds the supply-type split.
                SfDataGrid currentGrid = sender as SfDataGrid;
                DBEcomUrpToCaDetail selectedRow = null;
                if (currentGrid.SelectionUnit == GridSelectionUnit.Cell)
                {
                    selectedRow = currentGrid.GetSelectedCells()[0].RowData as DBEcomUrpToCaDetail;
                }
                else
                {
                    selectedRow = currentGrid.SelectedItems[0] as DBEcomUrpToCaDetail;
                }
                if (selectedRow == null)
                {
                    return;
                }
                // A non-"U" row here resets tabEcomUrp2ca, TabEcomOrEcomA and TabEcomA.
                if (selectedRow?.ctlUploadFlag != "U")
                {
                    selectedRow.ctlUploadFlag = "";
                    tabEcomUrp2ca.Foreground = Brushes.Black;
                    TabEcomOrEcomA.Foreground = Brushes.Black;
                    TabEcomA.Foreground = Brushes.Black;

                }
                // POS, SupplyType and ActionFlag are captured before any SetValue below, so the
                // branches use the values as entered, not the SupplyType they may write.
                string Pos = selectedRow?.POS ?? "";
                string Supplytype = selectedRow?.SupplyType ?? "";
                string ActionFlag = selectedRow?.ActionFlag ?? "";

                // A row with a Checksum gets "U" back whenever ActionFlag is empty, "U" or "N",
                // which undoes the reset above. A non-empty ActionFlag other than those clears the
                // flag.
                if (!String.IsNullOrEmpty(ActionFlag) && ActionFlag != "U" && ActionFlag != "N")
                    selectedRow.ctlUploadFlag = "";
                else if (!String.IsNullOrEmpty(selectedRow.Checksum))
                    selectedRow.ctlUploadFlag = "U";


                double TaxableValue = Convert.ToDouble(selectedRow?.TaxableValue ?? 0);
                double InvCessAmt = Convert.ToDouble(selectedRow?.InvCessAmt ?? 0);

                MasterContext SearchTaxPayerDBContext = this.SearchTaxPayerDBContext;
                // Rate is a percentage: 18 means 18/100 of TaxableValue. A null Rate gives 0, so
                // every computed tax amount becomes 0.
                double Rate = Convert.ToDouble(selectedRow?.Rate ?? 0);

                // Editing a tax amount directly only rebuilds the total from TaxableValue, the
                // three tax amounts and cess. The amounts are not recomputed from Rate. This
                // column set and the one below do not overlap, so at most one block runs per edit.
                if (currentGrid.CurrentColumn.MappingName == "IGSTAmt" || currentGrid.CurrentColumn.MappingName == "CGSTAmt" || currentGrid.CurrentColumn.MappingName == "SGSTAmt" || currentGrid.CurrentColumn.MappingName == "InvCessAmt")
                {
                    double IGSTAmt = Convert.ToDouble(selectedRow?.IGSTAmt ?? 0);
                    double CGSTAmt = Convert.ToDouble(selectedRow?.CGSTAmt ?? 0);
                    double SGSTAmt = Convert.ToDouble(selectedRow?.SGSTAmt ?? 0);
                    currentGrid.View.GetItemProperties().SetValue(selectedRow, TaxableValue + IGSTAmt + CGSTAmt + SGSTAmt + InvCessAmt, "TotalAmount");
                }

                // Editing SupplyType, Rate, TaxableValue or POS recomputes the tax split from Rate
                // and overwrites any hand-entered tax amounts.
                if (currentGrid.CurrentColumn.MappingName == "SupplyType" || currentGrid.CurrentColumn.MappingName == "Rate" || currentGrid.CurrentColumn.MappingName == "TaxableValue" || currentGrid.CurrentColumn.MappingName == "POS")
                {
                    // With no POS, the current SupplyType decides. "INTER" stays and gets full
                    // IGST, and any other value, empty included, is forced to "INTRA". A POS of
                    // one character skips this test, makes Substring throw in the next test before
                    // any field is set, and the catch logs it.
                    if ((Pos.ToString() == ""))
                    {
                        if (Supplytype == "INTER")
                        {
                            // Example: TaxableValue 1000 at Rate 18 gives IGST 180 and TotalAmount
                            // 1180 with cess 0. This total adds InvCessAmt.
                            currentGrid.View.GetItemProperties().SetValue(selectedRow, Math.Round(TaxableValue * (Rate / 100), 2), "IGSTAmt");
                            // CGST and SGST are set to null rather than 0. The total step in this
                            // file reads null as 0.
                            currentGrid.View.GetItemProperties().SetValue(selectedRow, null, "CGSTAmt");
                            currentGrid.View.GetItemProperties().SetValue(selectedRow, null, "SGSTAmt");
                            currentGrid.View.GetItemProperties().SetValue(selectedRow, TaxableValue + Math.Round(TaxableValue * (Rate / 100), 2) + InvCessAmt, "TotalAmount");
                        }
                        else
                        {
                            // Example: TaxableValue 1000 at Rate 18 gives CGST 90 and SGST 90,
                            // clears IGST, and gives TotalAmount 1180 plus cess. Each half is
                            // rounded to two decimals on its own, and the total uses the rounded
                            // halves.
                            currentGrid.View.GetItemProperties().SetValue(selectedRow, "INTRA", "SupplyType");
                            currentGrid.View.GetItemProperties().SetValue(selectedRow, null, "IGSTAmt");
                            currentGrid.View.GetItemProperties().SetValue(selectedRow, Math.Round(TaxableValue * (Rate / 100) * 0.5, 2), "CGSTAmt");
                            currentGrid.View.GetItemProperties().SetValue(selectedRow, Math.Round(TaxableValue * (Rate / 100) * 0.5, 2), "SGSTAmt");
                            currentGrid.View.GetItemProperties().SetValue(selectedRow, TaxableValue + Math.Round(TaxableValue * (Rate / 100) * 0.5, 2) + Math.Round(TaxableValue * (Rate / 100) * 0.5, 2) + InvCessAmt, "TotalAmount");

                        }
                    }
                    else if (GSTIN?.Substring(0, 2) != Pos?.ToString()?.Substring(0, 2))
                    {
                        // Reached when the first two characters of GSTIN and POS differ, or when
                        // GSTIN is null. Example: a GSTIN starting "27" with a POS starting "29"
                        // is set to INTER.
                        currentGrid.View.GetItemProperties().SetValue(selectedRow, "INTER", "SupplyType");
                        // The full rate goes to IGST and CGST and SGST are cleared. The total adds
                        // IGST and cess.
                        currentGrid.View.GetItemProperties().SetValue(selectedRow, Math.Round(TaxableValue * (Rate / 100), 2), "IGSTAmt");
                        currentGrid.View.GetItemProperties().SetValue(selectedRow, null, "CGSTAmt");
                        currentGrid.View.GetItemProperties().SetValue(selectedRow, null, "SGSTAmt");
                        // The total uses the same rounded IGST that was stored, so TaxableValue
                        // plus IGST plus cess equals the stored TotalAmount.
                        currentGrid.View.GetItemProperties().SetValue(selectedRow, TaxableValue + Math.Round(TaxableValue * (Rate / 100), 2) + InvCessAmt, "TotalAmount");
                    }
                    else
                    {
                        // A shared two-character prefix of GSTIN and POS means INTRA: IGST is
                        // cleared and the rate is split equally between CGST and SGST.
                        currentGrid.View.GetItemProperties().SetValue(selectedRow, "INTRA", "SupplyType");
                        currentGrid.View.GetItemProperties().SetValue(selectedRow, null, "IGSTAmt");
                        currentGrid.View.GetItemProperties().SetValue(selectedRow, Math.Round(TaxableValue * (Rate / 100) * 0.5, 2), "CGSTAmt");
                        currentGrid.View.GetItemProperties().SetValue(selectedRow, Math.Round(TaxableValue * (Rate / 100) * 0.5, 2), "SGSTAmt");
                        currentGrid.View.GetItemProperties().SetValue(selectedRow, TaxableValue + Math.Round(TaxableValue * (Rate / 100) * 0.5, 2) + Math.Round(TaxableValue * (Rate / 100) * 0.5, 2) + InvCessAmt, "TotalAmount");
                    }

                }
            }
            catch (Exception ex)
            {
                // The row keeps any fields already set before the failure.
                Logger.Error(ex);
            }
        }


        #endregion
        #endregion

        #endregion  // Add Row Manully

        /// <summary>
        /// Resets the sfSupEcoSec52 grid to show every row: grouping is removed, filters are
        /// cleared and the view's filter is run again.
        /// </summary>
        private async void btnSupEcoSec52AllRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                #region  Section - 14 of Sup Eco tax collection - Table 5A
                // Order matters: groups are cleared, then filters, then the view is refreshed so
                // it re-applies its now empty filter.
                sfSupEcoSec52.GroupColumnDescriptions.Clear();
                sfSupEcoSec52.ClearFilters();
                sfSupEcoSec52.View.RefreshFilter();
                // The handler waits 100 ms after the refresh. Nothing follows the wait, so it only
                // delays the end of this async handler.
                await Task.Delay(100);
                #endregion
            }
            catch (Exception ex)
            {
                // Errors go to Logger.DBError with ProgressPanel, while the cell handlers above
                // use Logger.Error.
                Logger.DBError(ex, ProgressPanel);
            }
        }

    }
}
