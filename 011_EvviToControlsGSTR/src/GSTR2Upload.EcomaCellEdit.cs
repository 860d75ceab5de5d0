/*
 * Handles the end of a cell edit in a grid of e-commerce amendment rows, updating the edited row
 * and sometimes other rows. The handler reads the row's values once, then branches on the edited
 * column's mapping name. A CTIN edit looks up the counterparty name, an ActionFlag edit copies the
 * action to matching rows, a tax amount edit recomputes the total, and a rate, taxable value or
 * CTIN edit recomputes the tax split. A CTIN edit passes through both the name lookup and the tax
 * split. Writes go through the grid view's item properties so the grid picks up the new values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using Syncfusion.Data;
using Syncfusion.Data.Extensions;
using Syncfusion.UI.Xaml.Grid;
using EvviTo.Core;
using Syncfusion.Windows.Tools.Controls;
using Newtonsoft.Json;
using Microsoft.Win32;
using System.Windows.Threading;
using static EvviTo.Core.Gstr2;
namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR2Upload.xaml
    /// </summary>
    public partial class GSTR2Upload : ApiUCBase
    {
        private void CurrentCellEndEditECOMAEvent(object sender, CurrentCellEndEditEventArgs e)
        {
            // Any exception raised in the steps below is caught and discarded, so the edit ends
            // without a message.
            try
            {
                SfDataGrid DG = sender as SfDataGrid;
                EcomaDetails ecom = null;

                // The row is taken from the edited cell, so it does not depend on the selection.
                ecom = DG.CurrentCellInfo.RowData as EcomaDetails;
                // A row that is not an EcomaDetails ends the handler with nothing changed.
                if (ecom == null)
                {
                    return;
                }
                // Any flag other than "U" is reset to empty on every edit, and a tab's text colour
                // is set back to black.
                if ((ecom?.ctlUploadFlag ?? "") != "U")
                {
                    ecom.ctlUploadFlag = "";
                    tabB2BA.Foreground = Brushes.Black;
                }

                // These values are read once, before any branch writes to the row, so each branch
                // sees the edited value and not the taxes it recomputes.
                var Ctin = ecom?.CTIN ?? "";
                var ChkSum = ecom?.CheckSum ?? "";
                var actFlag = ecom?.ActionFlag ?? "";
                var InvNo = ecom?.InvoiceNum ?? "";
                var pos = ecom?.POS;
                var rate = ecom?.Rate ?? 0;
                var taxVal = ecom?.TaxableValue ?? 0;
                var cessVal = ecom?.InvCessAmt ?? 0;
                var dbContext = SearchTaxPayerDBContext;
                if (DG.CurrentColumn.MappingName == "CTIN")
                {
                    // The master list is matched on this taxpayer's id and the exact GSTIN, and
                    // with no match the trade name stays as it was. The trade name is preferred,
                    // and the legal name is used when the trade name is null or empty.
                    var gstinState = dbContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN == Ctin);
                    if (gstinState != null)
                    {
                        if (!string.IsNullOrEmpty(gstinState.TraderName))
                        {
                            ecom.CTINTradeName = gstinState?.TraderName ?? "";
                        }
                        else
                        {
                            ecom.CTINTradeName = gstinState?.LegalName ?? "";
                        }
                    }
                }

                if (DG.CurrentColumn.MappingName == "ActionFlag")
                {
                    // An action is allowed only on rows that carry a checksum; otherwise the user
                    // is told and the flag is cleared.
                    if (string.IsNullOrEmpty(ChkSum))
                    {
                        MessageBox.Show("Action not required for the record which is not downloaded from GST portal");
                        ecom.ActionFlag = "";
                    }
                    else
                    {
                        List<EcomaDetails> list = new List<EcomaDetails>();
                        // The chosen action is copied to every row with the same CTIN and invoice
                        // number whose upload flag is null or empty.
                        list = new List<EcomaDetails>(DataSource.EcomaInvs.Where(x => x.CTIN == Ctin && x.InvoiceNum == InvNo && string.IsNullOrEmpty(x.ctlUploadFlag)).ToList());

                        // The edited row is included, since its flag was emptied above unless it
                        // was "U".
                        for (int i = 0; i < list.Count; i++)
                        {
                            list[i].ActionFlag = actFlag;
                        }
                    }
                }


                if (DG.CurrentColumn.MappingName == "IGSTAmt" ||
                    DG.CurrentColumn.MappingName == "CGSTAmt" ||
                    DG.CurrentColumn.MappingName == "SGSTAmt" ||
                    DG.CurrentColumn.MappingName == "InvCessAmt")
                {
                    var igst = ecom?.IGSTAmt ?? 0;
                    var cgst = ecom?.CGSTAmt ?? 0;
                    var sgst = ecom?.SGSTAmt ?? 0;

                    // The total is the taxable value plus each tax and cess, with missing ones
                    // counted as zero: 1000 + 180 + 0 + 0 + 10 gives 1190.
                    DG.View.GetItemProperties().SetValue(ecom, (taxVal + igst + cgst + sgst + cessVal), "TotalAmount");
                }

                if (DG.CurrentColumn.MappingName == "Rate" || DG.CurrentColumn.MappingName == "TaxableValue" || DG.CurrentColumn.MappingName == "CTIN")
                {
                    // The first two characters of a GSTIN are compared. If they differ, the full
                    // rate goes to IGST. If they match, it is split equally between CGST and SGST.
                    // For example, 1000 at 18 gives IGST 180, or CGST 90 and SGST 90. A CTIN
                    // shorter than two characters gives null, so it takes IGST.
                    if (base.GSTIN.Substring(0, 2) != (Ctin.Length >= 2 ? Ctin.Substring(0, 2) : null))
                    {
                        DG.View.GetItemProperties().SetValue(ecom, Math.Round(taxVal * (rate / 100), 2), "IGSTAmt");
                        // The other columns are set to null, so after this step the row holds only
                        // one kind of tax.
                        DG.View.GetItemProperties().SetValue(ecom, null, "CGSTAmt");
                        DG.View.GetItemProperties().SetValue(ecom, null, "SGSTAmt");
                        // The total reuses the rounded IGST: 1000 at 18 with cess 10 gives 1000 +
                        // 180 + 10 = 1190.
                        DG.View.GetItemProperties().SetValue(ecom, (taxVal + Math.Round(taxVal * (rate / 100), 2) + cessVal), "TotalAmount");
                    }
                    else
                    {
                        DG.View.GetItemProperties().SetValue(ecom, null, "IGSTAmt");
                        DG.View.GetItemProperties().SetValue(ecom, Math.Round(taxVal * (rate / 100) * 0.5, 2), "CGSTAmt");
                        DG.View.GetItemProperties().SetValue(ecom, Math.Round(taxVal * (rate / 100) * 0.5, 2), "SGSTAmt");
                        // Each half is rounded on its own before summing: 1000 at 18 with cess 10
                        // gives 1000 + 90 + 90 + 10 = 1190.
                        DG.View.GetItemProperties().SetValue(ecom, (taxVal + Math.Round(taxVal * (rate / 100) * 0.5, 2) + Math.Round(taxVal * (rate / 100) * 0.5, 2) + cessVal), "TotalAmount");
                    }
                }
            }
            catch
            {
            }

        }
    }
}
