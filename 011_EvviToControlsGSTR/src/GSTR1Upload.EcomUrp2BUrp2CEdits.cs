/*
 * Keeps the tax columns of e-commerce invoice rows consistent as the user edits them in Syncfusion
 * grids, and switches two other grids between an error-only view and a full view. Each
 * cell-end-edit handler takes the row from the grid's selection, resets its ctlUploadFlag and the
 * tab header colours, then acts on the edited column. Amount edits only re-add TotalAmount, while
 * rate, value and place edits split the tax into IGST or into halved CGST and SGST. That split
 * compares the state-code prefix of the taxpayer's GSTIN with that of POS or of the recipient
 * GSTIN. Shared state includes GSTIN, TaxPayerID and blnDataValidationCompleted.
 */
using Microsoft.Win32;
using Newtonsoft.Json.Linq;
using Syncfusion.Data;
using Syncfusion.Data.Extensions;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.UI.Xaml.ScrollAxis;
using Syncfusion.Windows.Tools.Controls;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using EvviTo.API;
using EvviTo.Controls.Common;
using EvviTo.Core;
using static EvviTo.Core.Gstr1;
using static EvviTo.Core.SharedModel;
using System.Data.SqlClient;
using System.Data.Entity;
using System.Data.Entity.Validation;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR1Upload.xaml
    /// </summary>
    public partial class GSTR1Upload : ApiUCBase
    {
        #region Event Handler E-Comm URP to B Details
        /// <summary>
        /// E-Commerce To B Datagrid
        /// </summary>
        private void CurrentCellEndEditEcomURP2BEvent(object sender, CurrentCellEndEditEventArgs e)
        {
            // Any exception below is logged by the catch, and fields already written before it
            // stay as written. This includes indexing an empty selection and calling Substring on
            // a code shorter than two characters.
            try
            {
                // The row comes from the current selection, not from the event arguments. In cell
                // selection mode the first selected cell's row is used; otherwise the first
                // selected item is used.
                SfDataGrid sfGrid = sender as SfDataGrid;
                DBEcomUrpToBDetail dBEcomUrpToBDetail = null;
                if (sfGrid.SelectionUnit == GridSelectionUnit.Cell)
                    dBEcomUrpToBDetail = sfGrid.GetSelectedCells()[0].RowData as DBEcomUrpToBDetail;
                else
                    dBEcomUrpToBDetail = sfGrid.SelectedItems[0] as DBEcomUrpToBDetail;

                // A selection whose row is not a DBEcomUrpToBDetail ends the handler with no
                // change.
                if (dBEcomUrpToBDetail == null) return;
                // Any flag other than "U" is cleared on edit, and the three tab headers are set
                // back to black. A "U" flag is kept here and reconsidered below.
                if ((dBEcomUrpToBDetail?.ctlUploadFlag ?? "") != "U")
                {
                    dBEcomUrpToBDetail.ctlUploadFlag = "";
                    tabEcomUrp2b.Foreground = Brushes.Black;
                    TabEcomOrEcomA.Foreground = Brushes.Black;
                    TabEcom.Foreground = Brushes.Black;
                }

                // The row's values are read once here, after the edited value has been committed,
                // and every calculation below uses these copies. Null strings become empty and
                // null numbers become 0.
                string strPOS = dBEcomUrpToBDetail?.POS ?? "";
                string strRtin = dBEcomUrpToBDetail?.RTIN ?? "";
                string strSupplyType = dBEcomUrpToBDetail?.SupplyType ?? "";
                string strInvoiceType = dBEcomUrpToBDetail?.InvoiceType  ?? "";
                string strAction = dBEcomUrpToBDetail?.ActionFlag ?? "";
                double sngRate = dBEcomUrpToBDetail?.Rate  ?? 0;
                double sngTaxableValue = dBEcomUrpToBDetail?.TaxableValue  ?? 0;
                double sngInvCessAmt = dBEcomUrpToBDetail?.InvCessAmt  ?? 0;
                var db = SearchTaxPayerDBContext;


                // Editing the recipient GSTIN looks it up among this taxpayer's saved GSTINs and
                // shows the trader name, or the legal name when the trader name is empty. An
                // unknown GSTIN leaves the previous name in place.
                if (sfGrid.CurrentColumn.MappingName == "RTIN")
                {
                    // The query runs against the database context on every RTIN edit, and when
                    // several entries match, the first one returned is used.
                    var dt = db.dbGSTINMasterList.Where(x => (x.TPClientId == TaxPayerID) &&
                    (x.GSTIN == strRtin)).FirstOrDefault();
                    if (dt != null)
                    {
                        if (!string.IsNullOrEmpty(dt.TraderName))
                            dBEcomUrpToBDetail.RTINTradeName = dt?.TraderName ?? "";
                        else
                            dBEcomUrpToBDetail.RTINTradeName = dt?.LegalName ?? "";
                    }
                }

                // A non-empty action other than "U" or "N" clears the upload flag; otherwise a row
                // with a checksum is marked "U". A row with neither keeps whatever flag it has
                // after the step above, so it is empty unless it already held "U".
                if (!string.IsNullOrEmpty(strAction) && strAction != "U" && strAction != "N") { dBEcomUrpToBDetail.ctlUploadFlag = ""; }
                else if (!string.IsNullOrEmpty(dBEcomUrpToBDetail.Checksum))
                    dBEcomUrpToBDetail.ctlUploadFlag = "U";


                // Editing an amount column keeps the entered taxes and only re-adds the total.
                // Example: taxable 1000, IGST 180, no CGST or SGST and cess 10 gives 1190.
                if (sfGrid.CurrentColumn.MappingName == "IGSTAmt" || sfGrid.CurrentColumn.MappingName == "CGSTAmt" || sfGrid.CurrentColumn.MappingName == "SGSTAmt" || sfGrid.CurrentColumn.MappingName == "InvCessAmt")
                {

                    double sngIGSTAmt = dBEcomUrpToBDetail?.IGSTAmt ?? 0;
                    double sngCGSTAmt = dBEcomUrpToBDetail?.CGSTAmt ?? 0;
                    double sngSGSTAmt = dBEcomUrpToBDetail?.SGSTAmt ?? 0;

                    // Values are written through the view's item-properties accessor by mapping
                    // name, as is every other field update in these handlers.
                    sfGrid.View.GetItemProperties().SetValue(dBEcomUrpToBDetail, sngTaxableValue + sngIGSTAmt + sngCGSTAmt + sngSGSTAmt + sngInvCessAmt, "TotalAmount");
                }





                // Editing any of these columns discards the entered tax amounts and derives them
                // from taxable value and rate. The rate is a percentage, so 18 means 18 per cent.
                if (sfGrid.CurrentColumn.MappingName == "InvoiceType" || sfGrid.CurrentColumn.MappingName == "Rate" ||
              sfGrid.CurrentColumn.MappingName == "TaxableValue" || sfGrid.CurrentColumn.MappingName == "RTIN" || sfGrid.CurrentColumn.MappingName == "POS")
                {

                    // Both of these types always become INTER with CGST and SGST cleared, whatever
                    // the state codes are.
                    if (strInvoiceType == "SEWP" || strInvoiceType == "SEWOP")
                    {
                        // SEWOP rows carry no integrated tax, and their total leaves the tax out.
                        // SEWP rows get integrated tax at the full rate.
                        if (strInvoiceType == "SEWOP")
                        {
                            sfGrid.View.GetItemProperties().SetValue(dBEcomUrpToBDetail, null, "IGSTAmt");
                        }
                        else

                        {
                            // Example: taxable 1000 at rate 18 gives IGST 180 and, with cess 10, a
                            // total of 1190.
                            sfGrid.View.GetItemProperties().SetValue(dBEcomUrpToBDetail, Math.Round(sngTaxableValue * (sngRate / 100), 2), "IGSTAmt");
                        }

                        sfGrid.View.GetItemProperties().SetValue(dBEcomUrpToBDetail, null, "CGSTAmt");
                        sfGrid.View.GetItemProperties().SetValue(dBEcomUrpToBDetail, null, "SGSTAmt");

                        // The tax term is rounded to two places in the same way as the stored
                        // IGST, so the total matches the sum of the shown amounts.
                        sfGrid.View.GetItemProperties().SetValue(dBEcomUrpToBDetail, sngTaxableValue + (strInvoiceType == "SEWOP" ? 0 : Math.Round(sngTaxableValue * (sngRate / 100), 2)) + sngInvCessAmt, "TotalAmount");
                        // The supply type is stored too, so the SupplyType column always agrees
                        // with the way the tax was split.
                        sfGrid.View.GetItemProperties().SetValue(dBEcomUrpToBDetail, "INTER", "SupplyType");

                    }
                    else if (strInvoiceType == "DE")
                    {
                        // For this type the split depends on whether the first two characters of
                        // the taxpayer's own GSTIN match those of the recipient GSTIN; POS is not
                        // consulted.
                        if (this.GSTIN.Substring(0, 2) != strRtin?.ToString()?.Substring(0, 2))
                        {
                            sfGrid.View.GetItemProperties().SetValue(dBEcomUrpToBDetail, Math.Round(sngTaxableValue * (sngRate / 100), 2), "IGSTAmt");
                            sfGrid.View.GetItemProperties().SetValue(dBEcomUrpToBDetail, null, "CGSTAmt");
                            sfGrid.View.GetItemProperties().SetValue(dBEcomUrpToBDetail, null, "SGSTAmt");
                            sfGrid.View.GetItemProperties().SetValue(dBEcomUrpToBDetail, sngTaxableValue + Math.Round(sngTaxableValue * (sngRate / 100), 2) + sngInvCessAmt, "TotalAmount");
                            sfGrid.View.GetItemProperties().SetValue(dBEcomUrpToBDetail, "INTER", "SupplyType");
                        }
                        else
                        {
                            sfGrid.View.GetItemProperties().SetValue(dBEcomUrpToBDetail, null, "IGSTAmt");
                            // Each half is rounded on its own. Example: taxable 1000 at rate 5
                            // gives CGST 25 and SGST 25, and a total of 1050 with no cess.
                            sfGrid.View.GetItemProperties().SetValue(dBEcomUrpToBDetail, Math.Round(sngTaxableValue * (sngRate / 100) * 0.50, 2), "CGSTAmt");
                            sfGrid.View.GetItemProperties().SetValue(dBEcomUrpToBDetail, Math.Round(sngTaxableValue * (sngRate / 100) * 0.50, 2), "SGSTAmt");
                            sfGrid.View.GetItemProperties().SetValue(dBEcomUrpToBDetail, sngTaxableValue + Math.Round(sngTaxableValue * (sngRate / 100) * 0.50, 2) + Math.Round(sngTaxableValue * (sngRate / 100) * 0.50, 2) + sngInvCessAmt,
                                                               "TotalAmount");
                            sfGrid.View.GetItemProperties().SetValue(dBEcomUrpToBDetail, "INTRA", "SupplyType");
                        }
                    }
                    else
                    {

                        // Without a place of supply, the recipient GSTIN decides, as for DE.
                        // strPOS is never null here, so ToString only returns the same text.
                        if (string.IsNullOrEmpty(strPOS.ToString()))
                        {
                            if (this.GSTIN.Substring(0, 2) != strRtin?.ToString()?.Substring(0, 2))
                            {
                                sfGrid.View.GetItemProperties().SetValue(dBEcomUrpToBDetail, Math.Round( sngTaxableValue * (sngRate / 100),2) , "IGSTAmt");
                                sfGrid.View.GetItemProperties().SetValue(dBEcomUrpToBDetail, null, "CGSTAmt");
                                sfGrid.View.GetItemProperties().SetValue(dBEcomUrpToBDetail, null, "SGSTAmt");
                                sfGrid.View.GetItemProperties().SetValue(dBEcomUrpToBDetail, sngTaxableValue + Math.Round(sngTaxableValue * (sngRate / 100), 2) + sngInvCessAmt, "TotalAmount");
                                sfGrid.View.GetItemProperties().SetValue(dBEcomUrpToBDetail, "INTER", "SupplyType");
                            }
                            else
                            {
                                sfGrid.View.GetItemProperties().SetValue(dBEcomUrpToBDetail, null, "IGSTAmt");
                                sfGrid.View.GetItemProperties().SetValue(dBEcomUrpToBDetail, Math.Round( sngTaxableValue * (sngRate / 100) * 0.50 , 2), "CGSTAmt");
                                sfGrid.View.GetItemProperties().SetValue(dBEcomUrpToBDetail, Math.Round(sngTaxableValue * (sngRate / 100) * 0.50, 2), "SGSTAmt");
                                sfGrid.View.GetItemProperties().SetValue(dBEcomUrpToBDetail, sngTaxableValue + Math.Round(sngTaxableValue * (sngRate / 100) * 0.50, 2) + Math.Round(sngTaxableValue * (sngRate / 100) * 0.50, 2) + sngInvCessAmt,
                                                                   "TotalAmount");
                                sfGrid.View.GetItemProperties().SetValue(dBEcomUrpToBDetail, "INTRA", "SupplyType");
                            }
                        }
                        else if (this.GSTIN?.Substring(0, 2) != (strPOS?.ToString()?.Substring(0, 2)))
                        {
                            sfGrid.View.GetItemProperties().SetValue(dBEcomUrpToBDetail, Math.Round( sngTaxableValue * (sngRate / 100),2), "IGSTAmt");
                            sfGrid.View.GetItemProperties().SetValue(dBEcomUrpToBDetail, null, "CGSTAmt");
                            sfGrid.View.GetItemProperties().SetValue(dBEcomUrpToBDetail, null, "SGSTAmt");
                            sfGrid.View.GetItemProperties().SetValue(dBEcomUrpToBDetail,  sngTaxableValue + Math.Round(sngTaxableValue * (sngRate / 100), 2) + sngInvCessAmt, "TotalAmount");
                            sfGrid.View.GetItemProperties().SetValue(dBEcomUrpToBDetail, "INTER", "SupplyType");
                        }
                        else
                        {
                            dBEcomUrpToBDetail.IGSTAmt = 0;
                            sfGrid.View.GetItemProperties().SetValue(dBEcomUrpToBDetail, Math.Round( sngTaxableValue * (sngRate / 100) * 0.50 , 2), "CGSTAmt");
                            sfGrid.View.GetItemProperties().SetValue(dBEcomUrpToBDetail, Math.Round( sngTaxableValue * (sngRate / 100) * 0.50,2), "SGSTAmt");
                            sfGrid.View.GetItemProperties().SetValue(dBEcomUrpToBDetail, null, "IGSTAmt");
                            sfGrid.View.GetItemProperties().SetValue(dBEcomUrpToBDetail,  sngTaxableValue + Math.Round(sngTaxableValue * (sngRate / 100) * 0.50, 2) + Math.Round(sngTaxableValue * (sngRate / 100) * 0.50, 2) + sngInvCessAmt, "TotalAmount");
                            sfGrid.View.GetItemProperties().SetValue(dBEcomUrpToBDetail, "INTRA", "SupplyType");
                        }
                    }
                }
                // Choosing the supply type by hand recomputes the split from the same taxable
                // value and rate. An INTER choice keeps its value, while anything else, including
                // empty, is written back as INTRA.
                if (sfGrid.CurrentColumn.MappingName == "SupplyType")
                {
                    if (strSupplyType == "INTER")
                    {
                        sfGrid.View.GetItemProperties().SetValue(dBEcomUrpToBDetail, Math.Round(sngTaxableValue * (sngRate / 100) ,2), "IGSTAmt");
                        sfGrid.View.GetItemProperties().SetValue(dBEcomUrpToBDetail, null, "CGSTAmt");
                        sfGrid.View.GetItemProperties().SetValue(dBEcomUrpToBDetail, null, "SGSTAmt");
                        // The INTER totals in this branch include cess, as the INTRA totals do.
                        sfGrid.View.GetItemProperties().SetValue(dBEcomUrpToBDetail, sngTaxableValue + Math.Round(sngTaxableValue * (sngRate / 100),2) + sngInvCessAmt, "TotalAmount");
                    }
                    else
                    {
                        // Writing INTRA here normalises every non-INTER choice, so the stored type
                        // and the halved amounts match.
                        sfGrid.View.GetItemProperties().SetValue(dBEcomUrpToBDetail, "INTRA", "SupplyType");
                        sfGrid.View.GetItemProperties().SetValue(dBEcomUrpToBDetail, null, "IGSTAmt");
                        sfGrid.View.GetItemProperties().SetValue(dBEcomUrpToBDetail, Math.Round(sngTaxableValue * (sngRate / 100) * 0.50, 2), "CGSTAmt");
                        sfGrid.View.GetItemProperties().SetValue(dBEcomUrpToBDetail, Math.Round(sngTaxableValue * (sngRate / 100) * 0.50, 2), "SGSTAmt");
                        sfGrid.View.GetItemProperties().SetValue(dBEcomUrpToBDetail, sngTaxableValue + Math.Round(sngTaxableValue * (sngRate / 100) * 0.50, 2) + Math.Round(sngTaxableValue * (sngRate / 100) * 0.50, 2) + sngInvCessAmt, "TotalAmount");
                    }
                }
            }
            catch (Exception ex)
            {
                // The catch logs and does not rethrow, so the grid keeps the committed edit even
                // if recalculation stopped part way.
                Logger.Error(ex);
            }

        }
        #endregion

        #region E-Com FROM URP2C & Inter State to Unregister person

        private async void btnEcomUrp2cErrorRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The message is only a warning: the method goes on to apply the filter even when
                // validation has not run.
                if (!blnDataValidationCompleted)
                    MessageBox.Show("First Validated the data using Validate Data button then use this button to view all errors.");
                   
                // Grouping and existing filters are removed first, so the rows shown are exactly
                // those whose ctlUploadFlag equals "V", which the message above ties to validation
                // errors.
                sfEcomUrp2cinv.GroupColumnDescriptions.Clear();
                sfEcomUrp2cinv.ClearFilters();
                sfEcomUrp2cinv.Columns["ctlUploadFlag"].FilterPredicates.Add(new FilterPredicate() { FilterType = FilterType.Equals, FilterValue = "V" });

                // The refresh applies the new predicate to the view. The short delay that follows
                // is the method's only awaited step.
                sfEcomUrp2cinv.View.RefreshFilter(false);                
                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        private async void btnEcomUrp2cAllRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            { 
                // Dropping grouping and filters and refreshing shows every row again, undoing the
                // error-only view.
                sfEcomUrp2cinv.GroupColumnDescriptions.Clear();
                sfEcomUrp2cinv.ClearFilters();
                sfEcomUrp2cinv.View.RefreshFilter(false);
                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }


        /// <summary>
        /// Follows the same flow as the to-B handler, but for DBEcomUrpToCDetail rows and with no
        /// recipient GSTIN lookup. The split is decided from POS or, when POS is empty, from the
        /// chosen supply type.
        /// </summary>
        private void CurrentCellEndEditEcomURP2CEvent(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                SfDataGrid sfGrid = sender as SfDataGrid;
                DBEcomUrpToCDetail dBEcomUrpToCDetail = null;
                if (sfGrid.SelectionUnit == GridSelectionUnit.Cell)
                    dBEcomUrpToCDetail = sfGrid.GetSelectedCells()[0].RowData as DBEcomUrpToCDetail;
                else
                    dBEcomUrpToCDetail = sfGrid.SelectedItems[0] as DBEcomUrpToCDetail;

                if (dBEcomUrpToCDetail == null) return;
                // Resets the flag and the same three tab headers as the to-B handler does.
                if ((dBEcomUrpToCDetail?.ctlUploadFlag ?? "") != "U")
                {
                    dBEcomUrpToCDetail.ctlUploadFlag = "";
                    tabEcomUrp2c.Foreground = Brushes.Black;
                    TabEcom.Foreground = Brushes.Black;
                    TabEcomOrEcomA.Foreground = Brushes.Black;
                }

                string strPOS = dBEcomUrpToCDetail?.POS ?? "";
                string strSupplyType = dBEcomUrpToCDetail?.SupplyType ?? "";
                string strAction = dBEcomUrpToCDetail?.ActionFlag ?? "";
                double sngRate = dBEcomUrpToCDetail?.Rate  ?? 0;
                double sngTaxableValue = dBEcomUrpToCDetail?.TaxableValue ?? 0;
                double sngInvCessAmt = dBEcomUrpToCDetail?.InvCessAmt ?? 0;
                // Applies the same upload-flag rule as for to-B rows, before any amount is
                // recalculated.
                if (!string.IsNullOrEmpty(strAction) && strAction != "U" && strAction != "N") { dBEcomUrpToCDetail.ctlUploadFlag = ""; }
                else if (!string.IsNullOrEmpty(dBEcomUrpToCDetail.Checksum))
                    dBEcomUrpToCDetail.ctlUploadFlag = "U";

                // Builds the total from the entered amounts, as in the to-B grid. Example: taxable
                // 500, CGST 45, SGST 45 and no cess gives 590.
                if (sfGrid.CurrentColumn.MappingName == "IGSTAmt" || sfGrid.CurrentColumn.MappingName == "CGSTAmt" || sfGrid.CurrentColumn.MappingName == "SGSTAmt" || sfGrid.CurrentColumn.MappingName == "InvCessAmt")
                {
                    double sngIGSTAmt = dBEcomUrpToCDetail?.IGSTAmt ?? 0;
                    double sngCGSTAmt = dBEcomUrpToCDetail?.CGSTAmt ?? 0;
                    double sngSGSTAmt = dBEcomUrpToCDetail?.SGSTAmt ?? 0;
                    sfGrid.View.GetItemProperties().SetValue(dBEcomUrpToCDetail, sngTaxableValue + sngIGSTAmt + sngCGSTAmt + sngSGSTAmt + sngInvCessAmt, "TotalAmount");
                }
                // Unlike the to-B grid, SupplyType is in this list and there is no invoice-type
                // branch. A hand-picked supply type therefore wins only when POS is empty.
                if (sfGrid.CurrentColumn.MappingName == "SupplyType" || sfGrid.CurrentColumn.MappingName == "Rate" ||
             sfGrid.CurrentColumn.MappingName == "TaxableValue"  || sfGrid.CurrentColumn.MappingName == "POS")
                {
                    // With no POS, the user's supply type decides: INTER puts the full rate into
                    // IGST, and anything else is written back as INTRA and split in halves.
                    if (string.IsNullOrEmpty(strPOS.ToString()))
                    {
                        if (strSupplyType == "INTER")
                        {
                            sfGrid.View.GetItemProperties().SetValue(dBEcomUrpToCDetail, Math.Round(sngTaxableValue* (sngRate / 100),2), "IGSTAmt");
                            sfGrid.View.GetItemProperties().SetValue(dBEcomUrpToCDetail, null, "CGSTAmt");
                            sfGrid.View.GetItemProperties().SetValue(dBEcomUrpToCDetail, null, "SGSTAmt");
                            sfGrid.View.GetItemProperties().SetValue(dBEcomUrpToCDetail, sngTaxableValue + Math.Round(sngTaxableValue * (sngRate / 100), 2) + sngInvCessAmt, "TotalAmount");
                        }
                        else
                        {
                            sfGrid.View.GetItemProperties().SetValue(dBEcomUrpToCDetail, "INTRA", "SupplyType");
                            sfGrid.View.GetItemProperties().SetValue(dBEcomUrpToCDetail, null, "IGSTAmt");
                            sfGrid.View.GetItemProperties().SetValue(dBEcomUrpToCDetail, Math.Round(sngTaxableValue * (sngRate / 100) * 0.50,2), "CGSTAmt");
                            sfGrid.View.GetItemProperties().SetValue(dBEcomUrpToCDetail, Math.Round(sngTaxableValue * (sngRate / 100) * 0.50,2), "SGSTAmt");
                            sfGrid.View.GetItemProperties().SetValue(dBEcomUrpToCDetail, sngTaxableValue + Math.Round(sngTaxableValue * (sngRate / 100) * 0.50, 2) + Math.Round(sngTaxableValue * (sngRate / 100) * 0.50, 2) + sngInvCessAmt, "TotalAmount");
                        }
                    }
                    else if (this.GSTIN?.Substring(0, 2) != (strPOS?.ToString()?.Substring(0, 2)))
                    {
                        sfGrid.View.GetItemProperties().SetValue(dBEcomUrpToCDetail, "INTER", "SupplyType");
                        sfGrid.View.GetItemProperties().SetValue(dBEcomUrpToCDetail, Math.Round( sngTaxableValue * (sngRate / 100),2), "IGSTAmt");
                        sfGrid.View.GetItemProperties().SetValue(dBEcomUrpToCDetail, null, "CGSTAmt");
                        sfGrid.View.GetItemProperties().SetValue(dBEcomUrpToCDetail, null, "SGSTAmt");
                        sfGrid.View.GetItemProperties().SetValue(dBEcomUrpToCDetail, sngTaxableValue + Math.Round(sngTaxableValue * (sngRate / 100), 2) + sngInvCessAmt, "TotalAmount");
                    }
                    else
                    {
                        // Example: taxable 2000 at rate 12 gives CGST and SGST of 120 each and,
                        // with no cess, a total of 2240.
                        sfGrid.View.GetItemProperties().SetValue(dBEcomUrpToCDetail, "INTRA", "SupplyType");
                        sfGrid.View.GetItemProperties().SetValue(dBEcomUrpToCDetail, null, "IGSTAmt");
                        sfGrid.View.GetItemProperties().SetValue(dBEcomUrpToCDetail, Math.Round(sngTaxableValue * (sngRate / 100) * 0.50,2), "CGSTAmt");
                        sfGrid.View.GetItemProperties().SetValue(dBEcomUrpToCDetail, Math.Round(sngTaxableValue * (sngRate / 100) * 0.50,2), "SGSTAmt");
                        sfGrid.View.GetItemProperties().SetValue(dBEcomUrpToCDetail, sngTaxableValue + Math.Round(sngTaxableValue * (sngRate / 100) * 0.50, 2) + Math.Round(sngTaxableValue * (sngRate / 100) * 0.50, 2) + sngInvCessAmt, "TotalAmount");

                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged the same way as in the to-B handler and are not rethrown.
                Logger.Error(ex);
            }
        }
        #endregion

        #region E-Comm B2BA Details
        /// <summary>
        /// Applies the same error-only view as the URP2C button to the B2BA grid. Here too the
        /// warning does not stop the filter.
        /// </summary>
        private async void btnEcomB2baErrorRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!blnDataValidationCompleted)
                    MessageBox.Show("First Validated the data using Validate Data button then use this button to view all errors.");

                sfEcomB2bainv.GroupColumnDescriptions.Clear();
                sfEcomB2bainv.ClearFilters();
                sfEcomB2bainv.Columns["ctlUploadFlag"].FilterPredicates.Add(new FilterPredicate() { FilterType = FilterType.Equals, FilterValue = "V" });

                sfEcomB2bainv.View.RefreshFilter(false);
                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                // Failures in the button handlers go to Logger.DBError with the progress panel,
                // whereas the cell-edit handlers use Logger.Error.
                Logger.DBError(ex, ProgressPanel);
            }
        }
        private async void btnEcomB2baAllRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {

                // Shows every B2BA row again by dropping grouping and filters before refreshing.
                sfEcomB2bainv.GroupColumnDescriptions.Clear();
                sfEcomB2bainv.ClearFilters();
                sfEcomB2bainv.View.RefreshFilter(false);
                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }
        #endregion
    }
}
