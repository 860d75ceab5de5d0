/*
 * Keeps the rows of five editable GSTR1 upload grids consistent after a cell edit, and clears the
 * grouping and filters of one grid on a button click. Each end-edit handler takes the edited row
 * from the sender grid's current selection. It resets the row's ctlUploadFlag and blackens its
 * tabs unless the flag is "U", then reacts to the edited column by its MappingName. The URP2CA
 * handler derives SupplyType and the IGST or CGST/SGST split from the place of supply and
 * recomputes TotalAmount. The four SUPECO and SUPECOA handlers spread ActionFlag across rows of
 * the same ETIN, fill the ETIN trade name from the GSTIN master list and rebuild TotalAmount from
 * the entered amounts; every exception inside a handler is logged rather than rethrown.
 */
namespace EvviTo.Controls.GSTR
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using Newtonsoft.Json;
    using Syncfusion.Data.Extensions;
    using Syncfusion.UI.Xaml.Grid;
    using EvviTo.Core;
    using static EvviTo.Core.Gstr1;
    using static EvviTo.Core.SharedModel;

    /// <summary>
    /// Interaction logic for GSTR1Upload.xaml
    /// </summary>
    public partial class GSTR1Upload : ApiUCBase
    {
        #region Supply u/s 9(5), updownload api 2024.05.30

        #region TCS URP2CA

        /// <summary>
        /// Recomputes an URP2CA row after an edit. POS, SupplyType, ActionFlag, Rate, TaxableValue
        /// and cess are read once up front, so every total written below is built from those
        /// snapshots, not from amounts this method has just set.
        /// </summary>
        private void CurrentCellEndEditEcomURP2CAEvent(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                SfDataGrid gridView = (SfDataGrid)sender;
                DBEcomUrpToCaDetail row = null;
                // In cell selection mode the row comes from the first selected cell, otherwise
                // from the first selected item. With nothing selected the index throws and the
                // catch logs it; a row of another type comes back null from the as cast and the
                // handler returns.
                if (gridView.SelectionUnit == GridSelectionUnit.Cell)
                    row = ((SfDataGrid)sender).GetSelectedCells()[0].RowData as DBEcomUrpToCaDetail;
                else
                    row = gridView.SelectedItems[0] as DBEcomUrpToCaDetail;
                if (row == null)
                    return;
                // Any row not already marked "U" loses its mark and its tabs return to black; the
                // ActionFlag check below can set "U" again straight away.
                if (row?.ctlUploadFlag != "U")
                {
                    row.ctlUploadFlag = "";
                    tabEcomUrp2ca.Foreground = Brushes.Black;
                    TabEcomOrEcomA.Foreground = Brushes.Black;
                    TabEcomA.Foreground = Brushes.Black;
                }
                // These locals are dynamic, so the arithmetic and Math.Round below bind at run
                // time to the rows' actual numeric types. A null amount counts as 0, and a null
                // POS, SupplyType or ActionFlag counts as an empty string.
                dynamic POS = row?.POS ?? "";
                dynamic SplType = row?.SupplyType ?? "";
                dynamic Flag = row?.ActionFlag ?? "";
                dynamic Rate = row?.Rate ?? 0;
                dynamic TaxableValue = row?.TaxableValue ?? 0;
                dynamic CessAmount = row?.InvCessAmt ?? 0;
                MasterContext context = SearchTaxPayerDBContext;

                // The double negation reads as follows. When ActionFlag is empty, "U" or "N", a
                // row that has a Checksum is marked "U". Any other flag value clears the mark,
                // even a "U" that survived the reset above. With an empty, "U" or "N" flag and no
                // Checksum, the mark stays as it is.
                if (!(!string.IsNullOrEmpty(Flag) && Flag != "U" && Flag != "N"))
                {
                    if (!string.IsNullOrEmpty(row.Checksum))
                        row.ctlUploadFlag = "U";
                }
                else
                {
                    row.ctlUploadFlag = "";
                }
                // Editing a tax amount keeps the amounts as typed and only rebuilds TotalAmount as
                // their sum with the taxable value. For example, taxable 200 with CGST 18, SGST 18
                // and no cess gives 236.
                if (gridView.CurrentColumn.MappingName == "IGSTAmt" || gridView.CurrentColumn.MappingName == "CGSTAmt" || gridView.CurrentColumn.MappingName == "SGSTAmt" || gridView.CurrentColumn.MappingName == "InvCessAmt")
                {
                    dynamic IGSTAmt = row?.IGSTAmt ?? 0;
                    dynamic CGSTAmt = row?.CGSTAmt ?? 0;
                    dynamic SGSTAmt = row?.SGSTAmt ?? 0;
                    gridView.View.GetItemProperties().SetValue(row, (TaxableValue + IGSTAmt + CGSTAmt + SGSTAmt + CessAmount), "TotalAmount");
                }

                // Edits that change the tax basis recompute the whole split. With no POS the typed
                // SupplyType decides. With a POS, the first two characters of GSTIN are compared
                // with the first two of POS, and a mismatch means INTER.
                if (gridView.CurrentColumn.MappingName == "SupplyType" || gridView.CurrentColumn.MappingName == "Rate" || gridView.CurrentColumn.MappingName == "TaxableValue" || gridView.CurrentColumn.MappingName == "POS")
                {
                    if (string.IsNullOrEmpty(POS.ToString()))
                    {
                        // Only the exact text "INTER" keeps the inter-state split here; any other
                        // SupplyType, blank included, is rewritten to INTRA in the else branch.
                        if (SplType == "INTER")
                        {
                            // IGST is the full rate on the taxable value, rounded to two places,
                            // and CGST and SGST are set to null so no intra-state amounts are left
                            // behind.
                            gridView.View.GetItemProperties().SetValue(row, Math.Round(TaxableValue * (Rate / 100), 2), "IGSTAmt");
                            gridView.View.GetItemProperties().SetValue(row, null, "CGSTAmt");
                            gridView.View.GetItemProperties().SetValue(row, null, "SGSTAmt");
                            // As in the INTRA branch, this total includes the cess.
                            gridView.View.GetItemProperties().SetValue(row, TaxableValue + Math.Round((TaxableValue * (Rate / 100)), 2) + CessAmount, "TotalAmount");
                        }
                        else
                        {
                            // The tax is halved between CGST and SGST and IGST is cleared; taxable
                            // 1000 at rate 5 gives 25 and 25 and a total of 1050 plus cess.
                            gridView.View.GetItemProperties().SetValue(row, "INTRA", "SupplyType");
                            gridView.View.GetItemProperties().SetValue(row, null, "IGSTAmt");
                            gridView.View.GetItemProperties().SetValue(row, Math.Round((TaxableValue * (Rate / 100) * 0.5), 2), "CGSTAmt");
                            gridView.View.GetItemProperties().SetValue(row, Math.Round((TaxableValue * (Rate / 100) * 0.5), 2), "SGSTAmt");
                            gridView.View.GetItemProperties().SetValue(row, TaxableValue + Math.Round((TaxableValue * (Rate / 100) * 0.5), 2) + Math.Round((TaxableValue * (Rate / 100) * 0.5), 2) + CessAmount, "TotalAmount");
                        }
                    }
                    else
                    {
                        // A POS shorter than two characters makes Substring throw, and the catch
                        // logs it before any amount in this branch is written. A null GSTIN gives
                        // null on the left, which never equals the POS prefix, so such a row
                        // becomes INTER.
                        if (GSTIN?.Substring(0, 2) != (POS != null ? POS.ToString()?.Substring(0, 2) : null))
                        {
                            // Different state prefixes make the supply inter-state: full IGST,
                            // with CGST and SGST cleared.
                            gridView.View.GetItemProperties().SetValue(row, "INTER", "SupplyType");
                            gridView.View.GetItemProperties().SetValue(row, Math.Round((TaxableValue * (Rate / 100)), 2), "IGSTAmt");
                            gridView.View.GetItemProperties().SetValue(row, null, "CGSTAmt");
                            gridView.View.GetItemProperties().SetValue(row, null, "SGSTAmt");
                            // In this branch the total is the taxable value plus IGST and cess, so
                            // 1000 at 18 with cess 5 gives 1185.
                            gridView.View.GetItemProperties().SetValue(row, (TaxableValue + Math.Round((TaxableValue * (Rate / 100)), 2) + CessAmount), "TotalAmount");
                        }
                        else
                        {
                            // Matching prefixes make it INTRA with the tax split evenly. Each half
                            // is rounded on its own, so taxable 333.33 at rate 5 gives 8.33 twice,
                            // 16.66 in all, where rounding the whole tax once would give 16.67.
                            gridView.View.GetItemProperties().SetValue(row, "INTRA", "SupplyType");
                            gridView.View.GetItemProperties().SetValue(row, null, "IGSTAmt");
                            gridView.View.GetItemProperties().SetValue(row, Math.Round((TaxableValue * (Rate / 100) * 0.5), 2), "CGSTAmt");
                            gridView.View.GetItemProperties().SetValue(row, Math.Round((TaxableValue * (Rate / 100) * 0.5), 2), "SGSTAmt");
                            gridView.View.GetItemProperties().SetValue(row, TaxableValue + Math.Round((TaxableValue * (Rate / 100) * 0.5), 2) + Math.Round((TaxableValue * (Rate / 100) * 0.5), 2) + CessAmount, "TotalAmount");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure is only logged; fields written before it, such as ctlUploadFlag, keep
                // their new values.
                Logger.Error(ex);
            }
        }
        #endregion

        #region SUPECO Sec9Of5

        /// <summary>
        /// Handles an edit on the SUPECO section 9(5) grid. It spreads ActionFlag over rows of the
        /// same ETIN, looks up the ETIN trade name and rebuilds TotalAmount. Unlike the URP2CA
        /// handler, it never sets "U" from a Checksum and computes no tax from a rate.
        /// </summary>
        private void CurrentCellEndEditSupEcoSec9Of5DetailEvent(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                SfDataGrid gridView = (SfDataGrid)sender;
                DBSupEcoSec9Of5Detail row = null;
                if (gridView.SelectionUnit == GridSelectionUnit.Cell)
                    row = ((SfDataGrid)sender).GetSelectedCells()[0].RowData as DBSupEcoSec9Of5Detail;
                else
                    row = gridView.SelectedItems[0] as DBSupEcoSec9Of5Detail;
                if (row == null)
                    return;
                // Rows not marked "U" are reset, and the SUPECO sub-tab, the section 9(5) tab and
                // the main tab return to black.
                if (row?.ctlUploadFlag != "U")
                {
                    row.ctlUploadFlag = "";
                    TabSubSUPECO.Foreground = Brushes.Black;
                    tabSupecoPayTaxSec9Of5.Foreground = Brushes.Black;
                    TabSUPECOorSUBECOAMain.Foreground = Brushes.Black;
                }
                string ETIN = row?.ETIN ?? "";
                dynamic Flag = row?.ActionFlag ?? "";
                // Changing ActionFlag on one row copies it to every qualifying row of
                // DataSource.SupEcoSec9Of5Detail. If the edited row is in that collection, it
                // qualifies too once the reset above has cleared its mark.
                if (gridView.CurrentColumn.MappingName == "ActionFlag")
                {
                    List<DBSupEcoSec9Of5Detail> list = new List<DBSupEcoSec9Of5Detail>();
                    // Only rows with the same ETIN whose ctlUploadFlag is null or "" receive the
                    // flag. Rows whose state was set to "U" are skipped. The comparison on ETIN
                    // is exact here, unlike the lookup below.
                    list = new List<DBSupEcoSec9Of5Detail>(DataSource.SupEcoSec9Of5Detail.Where(x => x.ETIN == ETIN && string.IsNullOrEmpty(x.ctlUploadFlag)).ToList());
                    // The list is a new list, but its items are the same row objects, so setting
                    // ActionFlag here changes the rows held in the collection.
                    for (int k = 0; k < list.Count; k++)
                    {
                        list[k].ActionFlag = Flag;
                    }
                }
                // A flag other than empty, "U" or "N" clears the mark, including a "U" the reset
                // above kept. For those three values the mark is left alone.
                if (!string.IsNullOrEmpty(Flag) && Flag != "U" && Flag != "N")
                {
                    row.ctlUploadFlag = "";
                }
                dynamic SupplierVal = row?.SupplierVal ?? 0;
                dynamic InvCessAmt = row?.InvCessAmt ?? 0;
                MasterContext context = SearchTaxPayerDBContext;

                // The ETIN is matched against GSTINs of the current TaxPayerID, ignoring case and
                // surrounding spaces, and the first match wins. TraderName is preferred, with
                // LegalName as the fallback when TraderName is null or empty. With no match,
                // ETINTradeName keeps its old value.
                if (gridView.CurrentColumn.MappingName == "ETIN")
                {
                    var ETINDetails = context.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == ETIN.ToUpper().Trim());
                    if (ETINDetails != null)
                    {
                        // ETINTradeName is assigned directly on the row, not through the view's
                        // item properties used for TotalAmount.
                        if (!string.IsNullOrEmpty(ETINDetails.TraderName))
                            row.ETINTradeName = ETINDetails?.TraderName ?? "";
                        else
                            row.ETINTradeName = ETINDetails?.LegalName ?? "";
                    }
                }

                // Only the amount columns trigger a new total: SupplierVal plus the three taxes
                // and cess, each null read as 0. So 500 with IGST 90 and cess 10 gives 600.
                // Editing SupplierVal itself leaves TotalAmount as it was.
                if (gridView.CurrentColumn.MappingName == "IGSTAmt" || gridView.CurrentColumn.MappingName == "CGSTAmt" || gridView.CurrentColumn.MappingName == "SGSTAmt" || gridView.CurrentColumn.MappingName == "InvCessAmt")
                {
                    dynamic IGSTAmt = row?.IGSTAmt ?? 0;
                    dynamic CGSTAmt = row?.CGSTAmt ?? 0;
                    dynamic SGSTAmt = row?.SGSTAmt ?? 0;
                    gridView.View.GetItemProperties().SetValue(row, (SupplierVal + IGSTAmt + CGSTAmt + SGSTAmt + InvCessAmt), "TotalAmount");
                }
            }
            catch (Exception ex)
            {
                // Errors are logged only; a partly applied ActionFlag spread stays applied.
                Logger.Error(ex);
            }
        }

        #endregion

        #region SUPECO Sec52

        /// <summary>
        /// Same flow as the section 9(5) handler, applied to SUPECO section 52 rows and their own
        /// collection, with the section 52 tab reset instead.
        /// </summary>
        private void CurrentCellEndEditSupEcoSec52DetailEvent(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                SfDataGrid gridView = (SfDataGrid)sender;
                DBSupEcoSec52Detail row = null;
                if (gridView.SelectionUnit == GridSelectionUnit.Cell)
                    row = ((SfDataGrid)sender).GetSelectedCells()[0].RowData as DBSupEcoSec52Detail;
                else
                    row = gridView.SelectedItems[0] as DBSupEcoSec52Detail;
                if (row == null)
                    return;
                // The SUPECO sub-tab and main tab are shared with the section 9(5) handler, so an
                // edit here blackens them as well.
                if (row?.ctlUploadFlag != "U")
                {
                    row.ctlUploadFlag = "";
                    TabSubSUPECO.Foreground = Brushes.Black;
                    tabSupecoCollectTaxSec52.Foreground = Brushes.Black;
                    TabSUPECOorSUBECOAMain.Foreground = Brushes.Black;
                }
                string ETIN = row?.ETIN ?? "";
                dynamic Flag = row?.ActionFlag ?? "";

                if (gridView.CurrentColumn.MappingName == "ActionFlag")
                {
                    List<DBSupEcoSec52Detail> list = new List<DBSupEcoSec52Detail>();
                    // The same rule applies here: only rows with the same ETIN and a null or ""
                    // upload state are updated.
                    list = new List<DBSupEcoSec52Detail>(DataSource.SupEcoSec52Detail.Where(x => x.ETIN == ETIN && string.IsNullOrEmpty(x.ctlUploadFlag)).ToList());
                    for (int k = 0; k < list.Count; k++)
                    {
                        // Each matching row object is updated in place, so the new flag reaches
                        // all untouched rows of the ETIN group at once.
                        list[k].ActionFlag = Flag;
                    }
                }
                // As before, only flags other than empty, "U" or "N" clear a kept "U" mark.
                if (!string.IsNullOrEmpty(Flag) && Flag != "U" && Flag != "N")
                {
                    row.ctlUploadFlag = "";
                }
                dynamic SupplierVal = row?.SupplierVal ?? 0;
                dynamic InvCessAmt = row?.InvCessAmt ?? 0;
                MasterContext context = SearchTaxPayerDBContext;

                if (gridView.CurrentColumn.MappingName == "ETIN")
                {
                    // Same GSTIN master lookup: first match for TaxPayerID, case- and
                    // space-insensitive, with trader name before legal name.
                    var ETINDetails = context.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == ETIN.ToUpper().Trim());
                    if (ETINDetails != null)
                    {
                        if (!string.IsNullOrEmpty(ETINDetails.TraderName))
                            row.ETINTradeName = ETINDetails?.TraderName ?? "";
                        else
                            row.ETINTradeName = ETINDetails?.LegalName ?? "";
                    }
                }

                if (gridView.CurrentColumn.MappingName == "IGSTAmt" || gridView.CurrentColumn.MappingName == "CGSTAmt" || gridView.CurrentColumn.MappingName == "SGSTAmt" || gridView.CurrentColumn.MappingName == "InvCessAmt")
                {
                    dynamic IGSTAmt = row?.IGSTAmt ?? 0;
                    dynamic CGSTAmt = row?.CGSTAmt ?? 0;
                    dynamic SGSTAmt = row?.SGSTAmt ?? 0;
                    // The total follows the same sum; SupplierVal 1000 with CGST 25, SGST 25 and
                    // no cess gives 1050.
                    gridView.View.GetItemProperties().SetValue(row, (SupplierVal + IGSTAmt + CGSTAmt + SGSTAmt + InvCessAmt), "TotalAmount");
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        #endregion

        #region SUPECOA Sec9Of5

        /// <summary>
        /// Amendment counterpart of the section 9(5) handler. It works on
        /// DataSource.SupEcoASec9Of5Detail and resets the SUPECOA sub-tab, while sharing the
        /// section 9(5) tab and main tab with the SUPECO grid.
        /// </summary>
        private void CurrentCellEndEditSupEcoASec9Of5DetailEvent(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                SfDataGrid gridView = (SfDataGrid)sender;
                DBSupEcoASec9Of5Detail row = null;
                if (gridView.SelectionUnit == GridSelectionUnit.Cell)
                    row = ((SfDataGrid)sender).GetSelectedCells()[0].RowData as DBSupEcoASec9Of5Detail;
                else
                    row = gridView.SelectedItems[0] as DBSupEcoASec9Of5Detail;
                if (row == null)
                    return;
                if (row?.ctlUploadFlag != "U")
                {
                    row.ctlUploadFlag = "";
                    TabSubSUPECOA.Foreground = Brushes.Black;
                    tabSupecoPayTaxSec9Of5.Foreground = Brushes.Black;
                    TabSUPECOorSUBECOAMain.Foreground = Brushes.Black;
                }
                string ETIN = row?.ETIN ?? "";
                dynamic Flag = row?.ActionFlag ?? "";
                if (gridView.CurrentColumn.MappingName == "ActionFlag")
                {
                    List<DBSupEcoASec9Of5Detail> list = new List<DBSupEcoASec9Of5Detail>();
                    // The flag is copied only among the amendment rows with this ETIN and a null
                    // or "" upload state.
                    list = new List<DBSupEcoASec9Of5Detail>(DataSource.SupEcoASec9Of5Detail.Where(x => x.ETIN == ETIN && string.IsNullOrEmpty(x.ctlUploadFlag)).ToList());
                    for (int k = 0; k < list.Count; k++)
                    {
                        list[k].ActionFlag = Flag;
                    }
                }
                // A flag other than empty, "U" or "N" clears the upload mark on the edited
                // amendment row.
                if (!string.IsNullOrEmpty(Flag) && Flag != "U" && Flag != "N")
                {
                    row.ctlUploadFlag = "";
                }
                dynamic SupplierVal = row?.SupplierVal ?? 0;
                dynamic InvCessAmt = row?.InvCessAmt ?? 0;
                MasterContext context = SearchTaxPayerDBContext;
                
                if (gridView.CurrentColumn.MappingName == "ETIN")
                {
                    // Looks up the amended ETIN in the same GSTIN master list and fills its trade
                    // name, preferring TraderName over LegalName.
                    var ETINDetails = context.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == ETIN.ToUpper().Trim());
                    if (ETINDetails != null)
                    {
                        if (!string.IsNullOrEmpty(ETINDetails.TraderName))
                            row.ETINTradeName = ETINDetails?.TraderName ?? "";
                        else
                            row.ETINTradeName = ETINDetails?.LegalName ?? "";
                    }
                }

                if (gridView.CurrentColumn.MappingName == "IGSTAmt" || gridView.CurrentColumn.MappingName == "CGSTAmt" || gridView.CurrentColumn.MappingName == "SGSTAmt" || gridView.CurrentColumn.MappingName == "InvCessAmt")
                {
                    dynamic IGSTAmt = row?.IGSTAmt ?? 0;
                    dynamic CGSTAmt = row?.CGSTAmt ?? 0;
                    dynamic SGSTAmt = row?.SGSTAmt ?? 0;
                    // The TotalAmount sum here has the same parts and null handling as the
                    // unamended grid.
                    gridView.View.GetItemProperties().SetValue(row, (SupplierVal + IGSTAmt + CGSTAmt + SGSTAmt + InvCessAmt), "TotalAmount");
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        #endregion

        #region SUPECOA Sec52

        /// <summary>
        /// Amendment counterpart of the section 52 handler, working on
        /// DataSource.SupEcoASec52Detail and resetting the SUPECOA sub-tab, the section 52 tab and
        /// the main tab.
        /// </summary>
        private void CurrentCellEndEditSupEcoASec52DetailEvent(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                SfDataGrid gridView = (SfDataGrid)sender;
                DBSupEcoASec52Detail row = null;
                if (gridView.SelectionUnit == GridSelectionUnit.Cell)
                    row = ((SfDataGrid)sender).GetSelectedCells()[0].RowData as DBSupEcoASec52Detail;
                else
                    row = gridView.SelectedItems[0] as DBSupEcoASec52Detail;
                if (row == null)
                    return;
                if (row?.ctlUploadFlag != "U")
                {
                    row.ctlUploadFlag = "";
                    TabSubSUPECOA.Foreground = Brushes.Black;
                    tabSupecoCollectTaxSec52.Foreground = Brushes.Black;
                    TabSUPECOorSUBECOAMain.Foreground = Brushes.Black;
                }
                string ETIN = row?.ETIN ?? "";
                dynamic Flag = row?.ActionFlag ?? "";

                if (gridView.CurrentColumn.MappingName == "ActionFlag")
                {
                    List<DBSupEcoASec52Detail> list = new List<DBSupEcoASec52Detail>();
                    // The flag is copied only among the amendment rows with this ETIN and a null
                    // or "" upload state.
                    list = new List<DBSupEcoASec52Detail>(DataSource.SupEcoASec52Detail.Where(x => x.ETIN == ETIN && string.IsNullOrEmpty(x.ctlUploadFlag)).ToList());
                    for (int k = 0; k < list.Count; k++)
                    {
                        // Only amendment rows of this ETIN with an empty upload mark receive the
                        // flag; rows marked "U" keep their own.
                        list[k].ActionFlag = Flag;
                    }
                }
                if (!string.IsNullOrEmpty(Flag) && Flag != "U" && Flag != "N")
                {
                    row.ctlUploadFlag = "";
                }
                dynamic SupplierVal = row?.SupplierVal ?? 0;
                dynamic InvCessAmt = row?.InvCessAmt ?? 0;
                MasterContext context = SearchTaxPayerDBContext;
                
                if (gridView.CurrentColumn.MappingName == "ETIN")
                {
                    // An ETIN with no master entry for this TaxPayerID leaves ETINTradeName
                    // unchanged.
                    var ETINDetails = context.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == ETIN.ToUpper().Trim());
                    if (ETINDetails != null)
                    {
                        if (!string.IsNullOrEmpty(ETINDetails.TraderName))
                            row.ETINTradeName = ETINDetails?.TraderName ?? "";
                        else
                            row.ETINTradeName = ETINDetails?.LegalName ?? "";
                    }
                }

                if (gridView.CurrentColumn.MappingName == "IGSTAmt" || gridView.CurrentColumn.MappingName == "CGSTAmt" || gridView.CurrentColumn.MappingName == "SGSTAmt" || gridView.CurrentColumn.MappingName == "InvCessAmt")
                {
                    dynamic IGSTAmt = row?.IGSTAmt ?? 0;
                    dynamic CGSTAmt = row?.CGSTAmt ?? 0;
                    dynamic SGSTAmt = row?.SGSTAmt ?? 0;
                    // Only edits to IGST, CGST, SGST or cess rebuild this total.
                    gridView.View.GetItemProperties().SetValue(row, (SupplierVal + IGSTAmt + CGSTAmt + SGSTAmt + InvCessAmt), "TotalAmount");
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        #endregion

       
        #endregion

        #region  SUPECO/SUPECOA-Collect tax
        /// <summary>
        /// Clears grouping and column filters on the section 52 grid and refreshes its view, so its
        /// rows show ungrouped and unfiltered. The 100 ms await lets the UI thread process the
        /// refresh before the handler ends.
        /// </summary>
        private async void btnSupEcoSec52AllRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                sfSupEcoSec52.GroupColumnDescriptions.Clear();
                sfSupEcoSec52.ClearFilters();
                sfSupEcoSec52.View.RefreshFilter();
                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                // Failures here go to Logger.DBError together with ProgressPanel, unlike the edit
                // handlers, which use Logger.Error.
                Logger.DBError(ex, ProgressPanel);
            }
        }
        #endregion
    }
}
