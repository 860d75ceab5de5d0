using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

using EvviTo.Controls.Common;
using EvviTo.Core;
using static EvviTo.Core.Gstr2;

using Syncfusion.Data.Extensions;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.XlsIO;



using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using Newtonsoft.Json.Converters;


namespace EvviTo.Controls.GSTR
{
    public partial class Gstr2AnnualReconciliation : ApiUCBase
    {
        #region B2B Not In GSTR AutoFill
        #endregion


        /// <summary>
        /// Handles a cell edit in the auto-fill grid. Each branch is keyed on the edited column's
        /// MappingName, and any exception stops the remaining updates and is shown to the user.
        /// </summary>
        private void CurrentCellEndEditB2bNotInGSTAutoFillInvEvent(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                SfDataGrid GridB2BInvoice = sender as SfDataGrid;
                // The edited row is taken from the current cell, whatever rows are selected.
                B2BInv SelectedInvoice = GridB2BInvoice.CurrentCellInfo.RowData as B2BInv;
                if (SelectedInvoice == null) { return; }

                string CTIN = SelectedInvoice?.CTIN ?? "";
                string CheckSum = SelectedInvoice?.CheckSum ?? "";
                string ActionFlag = SelectedInvoice?.ActionFlag ?? "";
                string InvNo = SelectedInvoice?.InvoiceNum ?? "";
                string POS = SelectedInvoice?.POS ?? SelectedInvoice?.POS;
                string ITCEligibilityType = SelectedInvoice?.ITCEligibilityType ?? "";

                double Rate = SelectedInvoice?.Rate ?? 0;
                double TaxableValue = SelectedInvoice?.TaxableValue ?? 0;
                double Inv_CessAmt = SelectedInvoice?.InvCessAmt ?? 0;
                //Validation : Action not require for record which is not downloaded on GST Portal.
                if (GridB2BInvoice.CurrentColumn.MappingName == "ActionFlag")
                {
                    // Rows with no checksum did not come from the portal, so an action is refused
                    // and the cell is cleared.
                    if (String.IsNullOrEmpty(CheckSum))
                    {
                        MessageBox.Show("Action not required for the record which is not downloaded from GST portal");
                        SelectedInvoice.ActionFlag = "";
                        return;
                    }

                    List<B2BInv> TotalInvoices = new List<B2BInv>();
                    // The action is copied to every row of the same supplier and invoice number,
                    // compared case-insensitively and ignoring surrounding spaces. Only rows whose
                    // ctlUploadFlag is empty are included, so a multi-rate invoice carries one
                    // action across all its lines. Rows with no GSTIN or invoice number never match.
                    TotalInvoices = new List<B2BInv>(B2BNotInGSTAutoFillData.Where(x => x.CTIN?.ToString().Trim().ToUpper() == CTIN.ToString().Trim().ToUpper() && x.InvoiceNum?.ToString().Trim().ToUpper() == InvNo.ToString().Trim().ToUpper() && x.ctlUploadFlag=="").ToList());

                    for (int i = 0; i < TotalInvoices.Count; i++)
                    {
                        TotalInvoices[i].ActionFlag = ActionFlag;
                    }
                }

                if (GridB2BInvoice.CurrentColumn.MappingName == "ITCEligibilityType")
                {
                    // Only the "ip" and "is" eligibility types make the invoice's own tax amounts
                    // claimable. Any other value, including empty, sets every claimable amount to
                    // zero.
                    if (ITCEligibilityType == "ip" || ITCEligibilityType == "is")
                    {
                        SelectedInvoice.TotalITCAvailableCess = SelectedInvoice.InvCessAmt;
                        SelectedInvoice.TotalITCAvailableCGST = SelectedInvoice.CGSTAmt;
                        SelectedInvoice.TotalITCAvailableIGST = SelectedInvoice.IGSTAmt;
                        SelectedInvoice.TotalITCAvailableSGST = SelectedInvoice.SGSTAmt;
                    }
                    else
                    {
                        SelectedInvoice.TotalITCAvailableCess = 0;
                        SelectedInvoice.TotalITCAvailableCGST = 0;
                        SelectedInvoice.TotalITCAvailableIGST = 0;
                        SelectedInvoice.TotalITCAvailableSGST = 0;
                    }
                }

                if (GridB2BInvoice.CurrentColumn.MappingName == "IGSTAmt" || GridB2BInvoice.CurrentColumn.MappingName == "CGSTAmt" || GridB2BInvoice.CurrentColumn.MappingName == "SGSTAmt" || GridB2BInvoice.CurrentColumn.MappingName == "InvCessAmt")
                {
                    double IGSTAmount = SelectedInvoice?.IGSTAmt ?? 0;
                    double CGSTAmount = SelectedInvoice?.CGSTAmt ?? 0;
                    double SGSTAmount = SelectedInvoice?.SGSTAmt ?? 0;

                    // The total uses the TaxableValue and cess captured before the edit, plus the
                    // three tax amounts read after it.
                    GridB2BInvoice.View.GetItemProperties().SetValue(SelectedInvoice, (TaxableValue + IGSTAmount + CGSTAmount + SGSTAmount + Inv_CessAmt), "TotalAmount");
                }

                if (GridB2BInvoice.CurrentColumn.MappingName == "Rate" || GridB2BInvoice.CurrentColumn.MappingName == "TaxableValue" || GridB2BInvoice.CurrentColumn.MappingName == "CTIN")
                {
                // Inter-state vs intra-state is decided by the first two characters of the user's
                // GSTIN against the supplier's CTIN. If they differ, the whole tax goes to IGST.
                // If they match, it is split equally into CGST and SGST. A CTIN shorter than two
                // characters gives null, which never equals a state code, so it takes IGST.
                if (base.GSTIN.Substring(0, 2).ToString() != (CTIN.Length >= 2 ? CTIN.Substring(0, 2) : null))
                {
                   
                        // Example: TaxableValue 1000 at Rate 18 gives IGST 180.00 and TotalAmount
                        // 1000 + 180 + cess.
                        GridB2BInvoice.View.GetItemProperties().SetValue(SelectedInvoice, Math.Round((TaxableValue * (Rate / 100)), 2), "IGSTAmt");
                        GridB2BInvoice.View.GetItemProperties().SetValue(SelectedInvoice, null, "CGSTAmt");
                        GridB2BInvoice.View.GetItemProperties().SetValue(SelectedInvoice, null, "SGSTAmt");
                            GridB2BInvoice.View.GetItemProperties().SetValue(SelectedInvoice, (TaxableValue + Math.Round((TaxableValue * (Rate / 100)), 2) + Inv_CessAmt), "TotalAmount");
                        
                    

                }
                else
                {
                    GridB2BInvoice.View.GetItemProperties().SetValue(SelectedInvoice, null, "IGSTAmt");
                    // Each half is rounded separately. With TaxableValue 1000 at Rate 18, CGST and
                    // SGST are 90.00 each and TotalAmount is 1180 + cess.
                    GridB2BInvoice.View.GetItemProperties().SetValue(SelectedInvoice, Math.Round((TaxableValue * (Rate / 100) * 0.5), 2), "CGSTAmt");
                    GridB2BInvoice.View.GetItemProperties().SetValue(SelectedInvoice, Math.Round((TaxableValue * (Rate / 100) * 0.5), 2), "SGSTAmt");
                        GridB2BInvoice.View.GetItemProperties().SetValue(SelectedInvoice, (TaxableValue + (Math.Round((TaxableValue * (Rate / 100) * 0.5), 2)) + (Math.Round((TaxableValue * (Rate / 100) * 0.5), 2)) + Inv_CessAmt), "TotalAmount");
                    

                }
            }
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }
    }
}
