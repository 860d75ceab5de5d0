/*
 * Handles cell edits and view filters for three e-commerce grids of the GSTR1A upload screen: the
 * URP2B and URP2C detail grids and the B2BA invoice grid. The two end-edit handlers take the row
 * being edited and set or clear its ctlUploadFlag. Then, depending on which column changed, they
 * recompute IGSTAmt, CGSTAmt, SGSTAmt, TotalAmount and SupplyType from TaxableValue, Rate and
 * InvCessAmt. Whether the tax is charged as IGST or split into CGST and SGST comes from comparing
 * the first two characters of the taxpayer GSTIN with POS, or with RTIN. The button handlers reset
 * grouping and filters on the URP2C or B2BA grid, and can narrow it to rows whose ctlUploadFlag is
 * "V". Every handler logs exceptions instead of rethrowing them.
 */
#region USING DIRECTIVES

using System;
using System.Data;
using System.Data.Entity;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Dynamic;
using System.Windows.Controls;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.XlsIO;
using System.Threading.Tasks;
using Newtonsoft.Json;
using System.Security.Cryptography;
using System.IO.Compression;
using Syncfusion.Data.Extensions;
using EvviTo.Core;
using static EvviTo.Core.Gstr1;
using static EvviTo.Core.SharedModel;



#endregion REGION AREA

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR1AUpload : ApiUCBase
    {
        //This function used for E-com URP2B Upload uUploadFlag From Grid
        private void CurrentCellEndEditEcomURP2BEvent(object sender, CurrentCellEndEditEventArgs e)
        {
            // Runs when a cell of the URP2B grid ends editing. It updates the edited row's upload
            // flag and, only for the columns that drive tax, rewrites the tax amounts, total and
            // supply type through the view's item properties.
            try
            {
                SfDataGrid DataGridName = sender as SfDataGrid;
                DBEcomUrpToBDetail ExecSelected = null;

                // With cell selection the row comes from the RowData of the first selected cell,
                // and with row selection it is the first selected item. A row of any other type
                // leaves ExecSelected null, and the handler then returns without changing
                // anything.
                if (DataGridName.SelectionUnit == GridSelectionUnit.Cell)
                {
                    ExecSelected = DataGridName.GetSelectedCells()[0].RowData as DBEcomUrpToBDetail;
                }
                else
                {
                    ExecSelected = DataGridName.SelectedItems[0] as DBEcomUrpToBDetail;
                }

                if (ExecSelected == null) { return; }
                // A row already flagged "U" keeps that flag. Any other flag is cleared and the
                // URP2B, Ecom and EcomA tab headers go back to black, so an edited row loses
                // whatever other mark it carried.
                if ((ExecSelected?.ctlUploadFlag ?? "") != "U")
                {
                    ExecSelected.ctlUploadFlag = "";
                    tabEcomUrp2b.Foreground = Brushes.Black;
                    TabEcomOrEcomA.Foreground = Brushes.Black;
                    TabEcom.Foreground = Brushes.Black;
                }

                // These values are read once, and every branch below computes from these copies;
                // the SetValue calls further down do not update them. A missing Rate or
                // TaxableValue counts as 0, which makes every computed tax 0.
                string strPOS = ExecSelected?.POS ?? "";
                string RTIN = ExecSelected?.RTIN ?? "";
                string strSupplyType = ExecSelected?.SupplyType ?? "";
                string strInvoiceType = ExecSelected?.InvoiceType ?? "";
                string strActionFalg = ExecSelected?.ActionFlag ?? "";
                double dblTaxRate = ExecSelected?.Rate ?? 0;
                double dblTaxableValue = ExecSelected?.TaxableValue ?? 0;
                double dblInvCessAmt = ExecSelected?.InvCessAmt ?? 0;

                #region Calculate Tax on the bases of RTIN=POS and supply type
                // RTIN, POS, Rate, InvoiceType, TaxValue, Cess, SupplyType - Can edit and these should change automatically the tax
                MasterContext tpDbcontext = SearchTaxPayerDBContext;
                // The lookup runs only for an RTIN edit. It matches this taxpayer and the exact
                // RTIN text. The trade name falls back to LegalName when TraderName is empty, and
                // a row with no match keeps its current RTINTradeName.
                if (DataGridName.CurrentColumn.MappingName == "RTIN")
                {
                    GSTINMasterList GSTINList = tpDbcontext.dbGSTINMasterList.Where(x => x.TPClientId == TaxPayerID && x.GSTIN == RTIN).FirstOrDefault();
                    if (GSTINList != null)
                    {
                        if (!string.IsNullOrEmpty(GSTINList.TraderName))
                        {
                            ExecSelected.RTINTradeName = GSTINList?.TraderName ?? "";
                        }
                        else
                        {
                            ExecSelected.RTINTradeName = GSTINList?.LegalName ?? "";
                        }
                    }
                }


                // This can override the step above. A non-empty ActionFlag other than "U" or "N"
                // clears ctlUploadFlag. Otherwise a row holding a Checksum is flagged "U" again,
                // even if it was just cleared. A row that matches neither case keeps what the step
                // above left.
                if (!string.IsNullOrEmpty(strActionFalg) && strActionFalg != "U" && strActionFalg != "N")
                {
                    ExecSelected.ctlUploadFlag = "";
                }
                else if (!string.IsNullOrEmpty(ExecSelected.Checksum))
                {
                    ExecSelected.ctlUploadFlag = "U";
                }

                // After a hand edit of a tax amount or cess, only TotalAmount is rebuilt, as
                // TaxableValue plus the three tax amounts plus cess, with empty amounts counted as
                // 0. Rate is not consulted, so a split typed by hand stays as entered.
                if (DataGridName.CurrentColumn.MappingName == "IGSTAmt"
                       || DataGridName.CurrentColumn.MappingName == "CGSTAmt"
                       || DataGridName.CurrentColumn.MappingName == "SGSTAmt"
                       || DataGridName.CurrentColumn.MappingName == "InvCessAmt")
                {
                    double IgstAmt = ExecSelected?.IGSTAmt ?? 0;
                    double CgstAmt = ExecSelected?.CGSTAmt ?? 0;
                    double SgstAmt = ExecSelected?.SGSTAmt ?? 0;
                    DataGridName.View.GetItemProperties().SetValue(ExecSelected, (dblTaxableValue + IgstAmt + CgstAmt + SgstAmt + dblInvCessAmt), "TotalAmount");
                }


                // Edits to these five columns recompute the tax from scratch, with Rate as a
                // percentage. For example, TaxableValue 1000 at Rate 18 gives IGST 180, or CGST 90
                // and SGST 90, and TotalAmount 1180 plus cess in both cases. Math.Round uses its
                // default round-half-to-even rule, so an exact midpoint such as 0.125 becomes
                // 0.12.
                if (DataGridName.CurrentColumn.MappingName == "InvoiceType" || DataGridName.CurrentColumn.MappingName == "Rate" || DataGridName.CurrentColumn.MappingName == "TaxableValue" || DataGridName.CurrentColumn.MappingName == "RTIN" ||
                    DataGridName.CurrentColumn.MappingName == "POS")
                {
                    // SEWP and SEWOP rows are always INTER, whatever RTIN or POS hold. SEWOP
                    // clears IGST, and the total on the next lines leaves the tax out.
                    if (strInvoiceType == "SEWP" || strInvoiceType == "SEWOP")
                    {
                        if (strInvoiceType == "SEWOP")
                        {
                            DataGridName.View.GetItemProperties().SetValue(ExecSelected, null, "IGSTAmt");
                        }
                        else
                        {
                            DataGridName.View.GetItemProperties().SetValue(ExecSelected, Math.Round(dblTaxableValue * (dblTaxRate / 100), 2), "IGSTAmt");
                        }
                        DataGridName.View.GetItemProperties().SetValue(ExecSelected, null, "CGSTAmt");
                        DataGridName.View.GetItemProperties().SetValue(ExecSelected, null, "SGSTAmt");
                        // Example: TaxableValue 1000 with cess 10 gives TotalAmount 1010 for SEWOP
                        // whatever the rate, while SEWP at Rate 18 gives IGST 180 and a total of
                        // 1190.
                        DataGridName.View.GetItemProperties().SetValue(ExecSelected, (dblTaxableValue + (strInvoiceType == "SEWOP" ? 0 : Math.Round(dblTaxableValue * (dblTaxRate / 100), 2)) + dblInvCessAmt), "TotalAmount");
                        DataGridName.View.GetItemProperties().SetValue(ExecSelected, "INTER", "SupplyType");
                    }
                    else if (strInvoiceType == "DE")
                    {
                        // Only the first two characters of the taxpayer GSTIN and of RTIN are
                        // compared, as state codes; differing codes make this an INTER supply with
                        // all tax as IGST. An RTIN shorter than two characters gives null here,
                        // which never equals a string, so it also takes the INTER branch.
                        if (GSTIN.Substring(0, 2) != (RTIN.Length >= 2 ? RTIN.Substring(0, 2) : null))
                        {
                            DataGridName.View.GetItemProperties().SetValue(ExecSelected, Math.Round(dblTaxableValue * (dblTaxRate / 100), 2), "IGSTAmt");
                            DataGridName.View.GetItemProperties().SetValue(ExecSelected, null, "CGSTAmt");
                            DataGridName.View.GetItemProperties().SetValue(ExecSelected, null, "SGSTAmt");
                            DataGridName.View.GetItemProperties().SetValue(ExecSelected, (dblTaxableValue + (Math.Round(dblTaxableValue * (dblTaxRate / 100), 2)) + dblInvCessAmt), "TotalAmount");
                            DataGridName.View.GetItemProperties().SetValue(ExecSelected, "INTER", "SupplyType");
                        }
                        else
                        {
                            // When the state codes match, the tax is halved. Each half is rounded
                            // on its own, and TotalAmount adds the two rounded halves, not the
                            // rounded full tax.
                            DataGridName.View.GetItemProperties().SetValue(ExecSelected, null, "IGSTAmt");
                            DataGridName.View.GetItemProperties().SetValue(ExecSelected, Math.Round(dblTaxableValue * (dblTaxRate / 100) * 0.5, 2), "CGSTAmt");
                            DataGridName.View.GetItemProperties().SetValue(ExecSelected, Math.Round(dblTaxableValue * (dblTaxRate / 100) * 0.5, 2), "SGSTAmt");
                            DataGridName.View.GetItemProperties().SetValue(ExecSelected, (dblTaxableValue + Math.Round(dblTaxableValue * (dblTaxRate / 100) * 0.5, 2) + Math.Round(dblTaxableValue * (dblTaxRate / 100) * 0.5, 2) + dblInvCessAmt), "TotalAmount");
                            DataGridName.View.GetItemProperties().SetValue(ExecSelected, "INTRA", "SupplyType");
                        }
                    }
                    else if (string.IsNullOrEmpty(strPOS.ToString()))
                    {
                        if (GSTIN.Substring(0, 2) != (RTIN.Length >= 2 ? RTIN.Substring(0, 2) : null))
                        {
                            DataGridName.View.GetItemProperties().SetValue(ExecSelected, Math.Round(dblTaxableValue * (dblTaxRate / 100), 2), "IGSTAmt");
                            DataGridName.View.GetItemProperties().SetValue(ExecSelected, null, "CGSTAmt");
                            DataGridName.View.GetItemProperties().SetValue(ExecSelected, null, "SGSTAmt");
                            DataGridName.View.GetItemProperties().SetValue(ExecSelected, (dblTaxableValue + (Math.Round(dblTaxableValue * (dblTaxRate / 100), 2)) + dblInvCessAmt), "TotalAmount");
                            DataGridName.View.GetItemProperties().SetValue(ExecSelected, "INTER", "SupplyType");
                        }
                        else
                        {
                            DataGridName.View.GetItemProperties().SetValue(ExecSelected, null, "IGSTAmt");
                            DataGridName.View.GetItemProperties().SetValue(ExecSelected, Math.Round(dblTaxableValue * (dblTaxRate / 100) * 0.5, 2), "CGSTAmt");
                            DataGridName.View.GetItemProperties().SetValue(ExecSelected, Math.Round(dblTaxableValue * (dblTaxRate / 100) * 0.5, 2), "SGSTAmt");
                            DataGridName.View.GetItemProperties().SetValue(ExecSelected, (dblTaxableValue + Math.Round(dblTaxableValue * (dblTaxRate / 100) * 0.5, 2) + Math.Round(dblTaxableValue * (dblTaxRate / 100) * 0.5, 2) + dblInvCessAmt), "TotalAmount");
                            DataGridName.View.GetItemProperties().SetValue(ExecSelected, "INTRA", "SupplyType");
                        }
                    }
                    else if (GSTIN?.Substring(0, 2) != strPOS?.ToString()?.Substring(0, 2))
                    {
                        DataGridName.View.GetItemProperties().SetValue(ExecSelected, Math.Round(dblTaxableValue * (dblTaxRate / 100), 2), "IGSTAmt");
                        DataGridName.View.GetItemProperties().SetValue(ExecSelected, null, "CGSTAmt");
                        DataGridName.View.GetItemProperties().SetValue(ExecSelected, null, "SGSTAmt");
                        DataGridName.View.GetItemProperties().SetValue(ExecSelected, (dblTaxableValue + (Math.Round(dblTaxableValue * (dblTaxRate / 100), 2)) + dblInvCessAmt), "TotalAmount");
                        DataGridName.View.GetItemProperties().SetValue(ExecSelected, "INTER", "SupplyType");
                    }
                    else
                    {
                        ExecSelected.IGSTAmt = 0;
                        DataGridName.View.GetItemProperties().SetValue(ExecSelected, Math.Round(dblTaxableValue * (dblTaxRate / 100) * 0.5, 2), "CGSTAmt");
                        DataGridName.View.GetItemProperties().SetValue(ExecSelected, Math.Round(dblTaxableValue * (dblTaxRate / 100) * 0.5, 2), "SGSTAmt");
                        DataGridName.View.GetItemProperties().SetValue(ExecSelected, null, "IGSTAmt");
                        DataGridName.View.GetItemProperties().SetValue(ExecSelected, (dblTaxableValue + Math.Round(dblTaxableValue * (dblTaxRate / 100) * 0.5, 2) + Math.Round(dblTaxableValue * (dblTaxRate / 100) * 0.5, 2) + dblInvCessAmt), "TotalAmount");
                        DataGridName.View.GetItemProperties().SetValue(ExecSelected, "INTRA", "SupplyType");
                    }
                }

                // Editing SupplyType keeps "INTER" as chosen and charges the full tax as IGST. Any
                // other value, including empty or mistyped text, is rewritten to "INTRA" and the
                // tax is split in halves. The POS and RTIN comparison above does not run for this
                // column, so the chosen type is not checked against POS.
                if (DataGridName.CurrentColumn.MappingName == "SupplyType")
                {
                    if (strSupplyType == "INTER")
                    {
                        DataGridName.View.GetItemProperties().SetValue(ExecSelected, Math.Round(dblTaxableValue * (dblTaxRate / 100), 2), "IGSTAmt");
                        DataGridName.View.GetItemProperties().SetValue(ExecSelected, null, "CGSTAmt");
                        DataGridName.View.GetItemProperties().SetValue(ExecSelected, null, "SGSTAmt");
                        DataGridName.View.GetItemProperties().SetValue(ExecSelected, (dblTaxableValue + (Math.Round(dblTaxableValue * (dblTaxRate / 100), 2)) + dblInvCessAmt), "TotalAmount");
                    }
                    else
                    {
                        DataGridName.View.GetItemProperties().SetValue(ExecSelected, "INTRA", "SupplyType");
                        DataGridName.View.GetItemProperties().SetValue(ExecSelected, null, "IGSTAmt");
                        DataGridName.View.GetItemProperties().SetValue(ExecSelected, Math.Round(dblTaxableValue * (dblTaxRate / 100) * 0.5, 2), "CGSTAmt");
                        DataGridName.View.GetItemProperties().SetValue(ExecSelected, Math.Round(dblTaxableValue * (dblTaxRate / 100) * 0.5, 2), "SGSTAmt");
                        DataGridName.View.GetItemProperties().SetValue(ExecSelected, (dblTaxableValue + Math.Round(dblTaxableValue * (dblTaxRate / 100) * 0.5, 2) + Math.Round(dblTaxableValue * (dblTaxRate / 100) * 0.5, 2) + dblInvCessAmt), "TotalAmount");
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                // Errors are only logged. Values already written to the row before the failure
                // stay in place.
                Logger.Error(ex);
            }
        }

        //This function used for E-com URP2C Clear All Sorting and Filtering and Show Only Record With Faild RowError
        private async void btnEcomUrp2cErrorRecord_Click(object sender, RoutedEventArgs e)
        {
            // Narrows the URP2C grid to rows whose ctlUploadFlag equals "V". When validation has
            // not run, the message is shown but the handler still continues, so the filter shows
            // whichever rows already carry "V".
            try
            {
                if (!blnDataValidationCompleted)
                {
                    MessageBox.Show("First Validated the data using Validate Data button then use this button to view all errors.");
                }

                // Grouping and all column filters are removed first, so the single predicate added
                // next is the only filter in effect when the view refreshes.
                sfEcomUrp2cinv.GroupColumnDescriptions.Clear();
                sfEcomUrp2cinv.ClearFilters();
                sfEcomUrp2cinv.Columns["ctlUploadFlag"].FilterPredicates.Add(new Syncfusion.Data.FilterPredicate { FilterType = Syncfusion.Data.FilterType.Equals, FilterValue = "V" });
                sfEcomUrp2cinv.View.RefreshFilter();
                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                // The button handlers log through DBError together with ProgressPanel, while the
                // end-edit handlers use Logger.Error.
                Logger.DBError(ex, ProgressPanel);
            }
        }

        //This function used for E-com URP2C Clear All Sorting and Filtering and Show ALL Record
        private async void btnEcomUrp2cAllRecord_Click(object sender, RoutedEventArgs e)
        {
            // Shows every URP2C row again by removing grouping and all filters, including the "V"
            // predicate added by the error-record button.
            try
            {
                sfEcomUrp2cinv.GroupColumnDescriptions.Clear();
                sfEcomUrp2cinv.ClearFilters();
                sfEcomUrp2cinv.View.RefreshFilter();
                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        //This function used for CUrrent Cell end edit of E-com URP2C Grid
        private void CurrentCellEndEditEcomURP2CEvent(object sender, CurrentCellEndEditEventArgs e)
        {
            // Same flow as the URP2B handler, for URP2C rows. There is no RTIN or invoice-type
            // step here: the supply type comes from POS, or from the row's current SupplyType when
            // POS is empty.
            try
            {
                SfDataGrid DataGridName = sender as SfDataGrid;
                DBEcomUrpToCDetail ExecSelected = null;

                // The row is taken from the first selected cell or the first selected item, as in
                // the URP2B handler. A row that is not a DBEcomUrpToCDetail ends the handler.
                if (DataGridName.SelectionUnit == GridSelectionUnit.Cell)
                {
                    ExecSelected = DataGridName.GetSelectedCells()[0].RowData as DBEcomUrpToCDetail;
                }
                else
                {
                    ExecSelected = DataGridName.SelectedItems[0] as DBEcomUrpToCDetail;
                }

                if (ExecSelected == null) { return; }
                // A row flagged "U" keeps that flag. Otherwise the flag is cleared and the URP2C,
                // Ecom and EcomA tab headers are reset to black.
                if ((ExecSelected?.ctlUploadFlag ?? "") != "U")
                {
                    ExecSelected.ctlUploadFlag = "";
                    tabEcomUrp2c.Foreground = Brushes.Black;
                    TabEcom.Foreground = Brushes.Black;
                    TabEcomOrEcomA.Foreground = Brushes.Black;
                }

                string strPOS = ExecSelected?.POS ?? "";
                string strSupplyType = ExecSelected?.SupplyType ?? "";
                string strActionFalg = ExecSelected?.ActionFlag ?? "";
                double dblTaxRate = ExecSelected?.Rate ?? 0;
                double dblTaxableValue = ExecSelected?.TaxableValue ?? 0;
                double dblInvCessAmt = ExecSelected?.InvCessAmt ?? 0;

                #region Calculate Tax on the bases of RTIN=POS and supply type

                // This runs after the reset above, so a row with a Checksum is flagged "U" again
                // unless its ActionFlag is non-empty and neither "U" nor "N".
                if (!string.IsNullOrEmpty(strActionFalg) && strActionFalg != "U" && strActionFalg != "N")
                {
                    ExecSelected.ctlUploadFlag = "";
                }
                else if (!string.IsNullOrEmpty(ExecSelected.Checksum))
                {
                    ExecSelected.ctlUploadFlag = "U";
                }

                //This show calculated total amount in Grid
                if (DataGridName.CurrentColumn.MappingName == "IGSTAmt"
                       || DataGridName.CurrentColumn.MappingName == "CGSTAmt"
                       || DataGridName.CurrentColumn.MappingName == "SGSTAmt"
                       || DataGridName.CurrentColumn.MappingName == "InvCessAmt")
                {
                    // These amounts are read after the edit handled in this call. An empty amount
                    // counts as 0 in the total.
                    double IgstAmt = ExecSelected?.IGSTAmt ?? 0;
                    double CgstAmt = ExecSelected?.CGSTAmt ?? 0;
                    double SgstAmt = ExecSelected?.SGSTAmt ?? 0;
                    DataGridName.View.GetItemProperties().SetValue(ExecSelected, (dblTaxableValue + IgstAmt + CgstAmt + SgstAmt + dblInvCessAmt), "TotalAmount");
                }


                // Unlike the URP2B handler, SupplyType is in this list. So when POS is filled in,
                // a SupplyType the user picks is replaced by the result of the POS comparison;
                // only with an empty POS does the chosen value decide the split.
                if (DataGridName.CurrentColumn.MappingName == "SupplyType" || DataGridName.CurrentColumn.MappingName == "Rate" || DataGridName.CurrentColumn.MappingName == "TaxableValue" ||
                    DataGridName.CurrentColumn.MappingName == "POS")
                {
                    // With POS empty, "INTER" keeps the full tax as IGST. Any other SupplyType is
                    // rewritten to "INTRA", and the tax is halved into CGST and SGST with each
                    // half rounded separately.
                    if (string.IsNullOrEmpty(strPOS.ToString()))
                    {
                        if (strSupplyType == "INTER")
                        {
                            DataGridName.View.GetItemProperties().SetValue(ExecSelected, Math.Round(dblTaxableValue * (dblTaxRate / 100), 2), "IGSTAmt");
                            DataGridName.View.GetItemProperties().SetValue(ExecSelected, null, "CGSTAmt");
                            DataGridName.View.GetItemProperties().SetValue(ExecSelected, null, "SGSTAmt");
                            DataGridName.View.GetItemProperties().SetValue(ExecSelected, (dblTaxableValue + (Math.Round(dblTaxableValue * (dblTaxRate / 100), 2)) + dblInvCessAmt), "TotalAmount");
                        }
                        else
                        {
                            DataGridName.View.GetItemProperties().SetValue(ExecSelected, "INTRA", "SupplyType");
                            DataGridName.View.GetItemProperties().SetValue(ExecSelected, null, "IGSTAmt");
                            DataGridName.View.GetItemProperties().SetValue(ExecSelected, Math.Round(dblTaxableValue * (dblTaxRate / 100) * 0.5, 2), "CGSTAmt");
                            DataGridName.View.GetItemProperties().SetValue(ExecSelected, Math.Round(dblTaxableValue * (dblTaxRate / 100) * 0.5, 2), "SGSTAmt");
                            DataGridName.View.GetItemProperties().SetValue(ExecSelected, (dblTaxableValue + Math.Round(dblTaxableValue * (dblTaxRate / 100) * 0.5, 2) + Math.Round(dblTaxableValue * (dblTaxRate / 100) * 0.5, 2) + dblInvCessAmt), "TotalAmount");
                        }
                    }
                    else if (GSTIN?.Substring(0, 2) != strPOS?.ToString()?.Substring(0, 2))
                    {
                        DataGridName.View.GetItemProperties().SetValue(ExecSelected, "INTER", "SupplyType");
                        DataGridName.View.GetItemProperties().SetValue(ExecSelected, Math.Round(dblTaxableValue * (dblTaxRate / 100), 2), "IGSTAmt");
                        DataGridName.View.GetItemProperties().SetValue(ExecSelected, null, "CGSTAmt");
                        DataGridName.View.GetItemProperties().SetValue(ExecSelected, null, "SGSTAmt");
                        DataGridName.View.GetItemProperties().SetValue(ExecSelected, (dblTaxableValue + (Math.Round(dblTaxableValue * (dblTaxRate / 100), 2)) + dblInvCessAmt), "TotalAmount");
                    }
                    else
                    {
                        DataGridName.View.GetItemProperties().SetValue(ExecSelected, "INTRA", "SupplyType");
                        DataGridName.View.GetItemProperties().SetValue(ExecSelected, null, "IGSTAmt");
                        DataGridName.View.GetItemProperties().SetValue(ExecSelected, Math.Round(dblTaxableValue * (dblTaxRate / 100) * 0.5, 2), "CGSTAmt");
                        DataGridName.View.GetItemProperties().SetValue(ExecSelected, Math.Round(dblTaxableValue * (dblTaxRate / 100) * 0.5, 2), "SGSTAmt");
                        DataGridName.View.GetItemProperties().SetValue(ExecSelected, (dblTaxableValue + Math.Round(dblTaxableValue * (dblTaxRate / 100) * 0.5, 2) + Math.Round(dblTaxableValue * (dblTaxRate / 100) * 0.5, 2) + dblInvCessAmt), "TotalAmount");
                    }
                }
                #endregion

            }
            catch (Exception ex)
            {
                // Failures are logged and the row keeps any values already set in this call.
                Logger.Error(ex);
            }
        }


        //This function used for E-com B2BA Clear All Sorting and Filtering and Show Only Record With Faild RowError
        private async void btnEcomB2baErrorRecord_Click(object sender, RoutedEventArgs e)
        {
            // Same filtering as the URP2C error-record button, applied to the B2BA grid. The
            // validation warning does not stop the "V" filter from being applied.
            try
            {
                if (!blnDataValidationCompleted)
                {
                    MessageBox.Show("First Validated the data using Validate Data button then use this button to view all errors.");
                }

                // Grouping and existing filters are cleared first, so only the ctlUploadFlag
                // predicate applies after the refresh.
                sfEcomB2bainv.GroupColumnDescriptions.Clear();
                sfEcomB2bainv.ClearFilters();
                sfEcomB2bainv.Columns["ctlUploadFlag"].FilterPredicates.Add(new Syncfusion.Data.FilterPredicate { FilterType = Syncfusion.Data.FilterType.Equals, FilterValue = "V" });
                sfEcomB2bainv.View.RefreshFilter();
                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        //This function used for E-com B2BA Clear All Sorting and Filtering and Show ALL Record
        private async void btnEcomB2baAllRecord_Click(object sender, RoutedEventArgs e)
        {
            // Returns the B2BA grid to showing every row by removing grouping and all filters,
            // including the "V" predicate from the error-record button.
            try
            {
                sfEcomB2bainv.GroupColumnDescriptions.Clear();
                sfEcomB2bainv.ClearFilters();
                sfEcomB2bainv.View.RefreshFilter();
                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                // Logged with ProgressPanel, as in the other button handlers of this file.
                Logger.DBError(ex, ProgressPanel);
            }
        }
    }
}
