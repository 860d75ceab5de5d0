/*
 * Recalculates tax and total columns in the import-service and credit/debit note grids after a
 * cell edit, and copies a changed ActionFlag onto related rows. Each of the four handlers takes
 * the edited row from the sending SfDataGrid, clears any upload flag other than "U", sets the
 * section's tab text back to black, and then branches on the edited column's MappingName.
 * Import-service rows put all tax in IGSTAmt. Credit/debit rows split tax into CGST and SGST or
 * put it all in IGST, chosen by SupplyType or, when that is empty, by comparing the first two
 * characters of two GSTINs. The amendment handlers repeat the base handlers on their own
 * collections and tabs, and every handler logs and swallows exceptions, so values written before a
 * failure stay on the row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using Syncfusion.Windows.Tools.Controls;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.Data.Extensions;
using EvviTo.Core;
using EvviTo.Controls.Common;
using System.Windows;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR4Upload.xaml
    /// </summary>
    public partial class GSTR4Upload : ApiUCBase
    {
        /// <summary>
        /// Handles the end of a cell edit in the import-service grid. The edited row is the first
        /// selected cell's row in cell selection mode, or else the first selected item. An empty
        /// selection makes the [0] index fail, and the catch only logs it.
        /// </summary>
        private void CurrentCellEndEditIMPSEvent(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {


                SfDataGrid grid = sender as SfDataGrid;
                Gstr4.ImportService rowData = (grid.SelectionUnit == GridSelectionUnit.Cell ? grid.GetSelectedCells()[0].RowData : grid.SelectedItems[0]) as Gstr4.ImportService;


                // A row of another type casts to null, and the handler stops without changing
                // anything.
                if (rowData == null) return;


                // A row already pending upload keeps "U". Any other flag, such as one left by an
                // earlier upload, is cleared, so the edited row counts as changed and not yet
                // uploaded.
                if (rowData?.ctlUploadFlag != "U")
                {
                    rowData.ctlUploadFlag = "";
                    TabImps.Foreground = System.Windows.Media.Brushes.Black;
                }

                // These values are read from the row once, before any column is recalculated, so
                // the totals below use the TaxableValue, Rate and cess that the row holds at this
                // point. Null numbers count as 0.
                string AActionFlag = rowData?.ActionFlag ?? "";
                string EntryNo = rowData?.InvoiceNum ?? "";
                DateTime? EntryDate = rowData.InvoiceDate;
                double Rate = rowData?.Rate ?? 0;
                double Taxablevalue = rowData?.TaxableValue ?? 0;
                double cessamt = rowData?.InvCessAmt ?? 0;

                //For Change Action UpdWate Rows which are Not uploaded
                if (grid.CurrentColumn.MappingName == "ActionFlag")
                {
                    // Every row with the same invoice number and date whose upload flag is empty
                    // gets the edited action flag. The flag was cleared above unless it was "U",
                    // so the edited row is normally among them, while rows pending upload are left
                    // alone.
                    List<Gstr4.ImportService> Gstr4Updwte = new List<Gstr4.ImportService>();
                    Gstr4Updwte = new List<Gstr4.ImportService>(DataSource.ImportServices.Where(x => x.InvoiceNum == EntryNo && x.InvoiceDate == EntryDate && string.IsNullOrEmpty(x.ctlUploadFlag)).ToList());

                    for (int i = 0; i < Gstr4Updwte.Count; i++)
                    {
                        Gstr4Updwte[i].ActionFlag = AActionFlag;
                    }
                }


                // Editing IGST or cess keeps the IGST the user typed and only rebuilds the total.
                // Example: taxable 1000, IGST 180 and cess 20 give TotalAmount 1200.
                if (grid.CurrentColumn.MappingName == "InvCessAmt" || grid.CurrentColumn.MappingName == "IGSTAmt")
                {

                    double igstamt = rowData?.IGSTAmt ?? 0;
                    grid.View.GetItemProperties().SetValue(rowData, Taxablevalue + igstamt + cessamt, "TotalAmount");
                }



                // Editing Rate or TaxableValue overwrites IGSTAmt with the rate applied to the
                // taxable value, rounded to two places, and then rebuilds the total from that
                // figure. Example: taxable 1000 at rate 18 gives IGST 180.00 and, with cess 0, a
                // total of 1180. Any IGST typed earlier is replaced.
                if (grid.CurrentColumn.MappingName == "Rate" || grid.CurrentColumn.MappingName == "TaxableValue")
                {

                    grid.View.GetItemProperties().SetValue(rowData, Math.Round((Taxablevalue * (Rate / 100)), 2), "IGSTAmt");
                    grid.View.GetItemProperties().SetValue(rowData, Taxablevalue + Math.Round((Taxablevalue * (Rate / 100)), 2) + cessamt, "TotalAmount");


                }


            }
            catch (Exception ex)
            {
                // Any exception ends the handler here, and values already written through SetValue
                // stay on the row.
                Logger.Error(ex);
            }

        }

        /// <summary>
        /// Follows the same steps as the import-service handler, applied to amendment rows, the
        /// ImportServiceAmedments collection and the TabImpsa tab.
        /// </summary>
        private void CurrentCellEndEditIMPSAEvent(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {


                SfDataGrid grid = sender as SfDataGrid;
                Gstr4.ImportServiceAmedment rowData = (grid.SelectionUnit == GridSelectionUnit.Cell ? grid.GetSelectedCells()[0].RowData : grid.SelectedItems[0]) as Gstr4.ImportServiceAmedment;


                if (rowData == null) return;


                if (rowData?.ctlUploadFlag != "U")
                {
                    rowData.ctlUploadFlag = "";
                    TabImpsa.Foreground = System.Windows.Media.Brushes.Black;
                }

                string AActionFlag = rowData?.ActionFlag ?? "";
                string EntryNo = rowData?.InvoiceNum ?? "";
                DateTime? EntryDate = rowData.InvoiceDate;
                double Rate = rowData?.Rate ?? 0;
                double Taxablevalue = rowData?.TaxableValue ?? 0;
                double cessamt = rowData?.InvCessAmt ?? 0;

                //For Change Action UpdWate Rows which are Not uploaded
                if (grid.CurrentColumn.MappingName == "ActionFlag")
                {
                    // The action flag spreads only within the amendment collection, to rows with
                    // the same invoice number and date whose upload flag is empty.
                    List<Gstr4.ImportServiceAmedment> Gstr4Updwte = new List<Gstr4.ImportServiceAmedment>();
                    Gstr4Updwte = new List<Gstr4.ImportServiceAmedment>(DataSource.ImportServiceAmedments.Where(x => x.InvoiceNum == EntryNo && x.InvoiceDate == EntryDate && string.IsNullOrEmpty(x.ctlUploadFlag)).ToList());

                    for (int i = 0; i < Gstr4Updwte.Count; i++)
                    {
                        Gstr4Updwte[i].ActionFlag = AActionFlag;
                    }
                }


                if (grid.CurrentColumn.MappingName == "InvCessAmt" || grid.CurrentColumn.MappingName == "IGSTAmt")
                {

                    double igstamt = rowData?.IGSTAmt ?? 0;
                    grid.View.GetItemProperties().SetValue(rowData, Taxablevalue + igstamt + cessamt, "TotalAmount");
                }



                if (grid.CurrentColumn.MappingName == "Rate" || grid.CurrentColumn.MappingName == "TaxableValue")
                {

                    // The IGST and total rule is the same as for base import rows: taxable 1000 at
                    // rate 18 gives 180.00 and 1180 plus cess.
                    grid.View.GetItemProperties().SetValue(rowData, Math.Round((Taxablevalue * (Rate / 100)), 2), "IGSTAmt");
                    grid.View.GetItemProperties().SetValue(rowData, Taxablevalue + Math.Round((Taxablevalue * (Rate / 100)), 2) + cessamt, "TotalAmount");


                }


            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Handles the end of a cell edit in the credit/debit note grid. Besides rebuilding the
        /// total, it decides whether the tax goes to IGST or is split evenly into CGST and SGST.
        /// </summary>
        private void CurrentCellEndEdiCDNREvent(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {


                SfDataGrid grid = sender as SfDataGrid;
                Gstr4.CreditDebit rowData = (grid.SelectionUnit == GridSelectionUnit.Cell ? grid.GetSelectedCells()[0].RowData : grid.SelectedItems[0]) as Gstr4.CreditDebit;

                if (rowData == null) return;
                if (rowData?.ctlUploadFlag != "U")
                {
                    rowData.ctlUploadFlag = "";
                    TabCDNR.Foreground = System.Windows.Media.Brushes.Black;
                }

                string GSTIN = rowData?.CTIN ?? "";
                string Check1 = rowData?.CheckSum ?? "";
                string Notenum = rowData?.NoteNum ?? "";
                DateTime? Notddate = rowData.NoteDate;
                
                string ActionFlag = rowData?.ActionFlag ?? "";
                if (grid.CurrentColumn.MappingName == "ActionFlag")
                {
                    // An action can be set only on a note that carries a CheckSum, which this
                    // handler treats as downloaded from the portal. Without one, the user is told,
                    // the flag is reset, and the handler returns before any amount is
                    // recalculated.
                    if (string.IsNullOrEmpty(Check1))
                    {
                        System.Windows.MessageBox.Show("Action not required for the record which is not downloaded from GST portal");
                        rowData.ActionFlag = "";
                        return;

                    }
                    List<Gstr4.CreditDebit> Gstr4Updwte = new List<Gstr4.CreditDebit>();
                    // The new action goes to every note with the same CTIN, note number and note
                    // date, whatever its upload flag. Unlike the import-service handlers, this
                    // also changes rows marked "U".
                    Gstr4Updwte = new List<Gstr4.CreditDebit>(DataSource.CreditDebits.Where(x => x.CTIN == GSTIN && x.NoteNum == Notenum && (x.NoteDate == Notddate)).ToList());
                    for (int i = 0; i < Gstr4Updwte.Count; i++)
                    {
                        Gstr4Updwte[i].ActionFlag = ActionFlag;
                    }
                }

                double rate = rowData?.Rate ?? 0;
                double taxablevalue = rowData?.TaxableValue ?? 0;
                double invCessAmt = rowData?.InvCessAmt ?? 0;
                string SupplyType = rowData?.SupplyType ?? "";
                // Editing any tax or cess column keeps the typed amounts and rebuilds the total
                // from all of them, with empty amounts counted as 0. Example: taxable 1000, CGST
                // 90, SGST 90, empty IGST and cess 0 give 1180.
                if (grid.CurrentColumn.MappingName == "IGSTAmt" || grid.CurrentColumn.MappingName == "CGSTAmt" || grid.CurrentColumn.MappingName == "SGSTAmt" || grid.CurrentColumn.MappingName == "InvCessAmt")
                {


                    double IGSTAmt = rowData?.IGSTAmt ?? 0;
                    double CGSTAmt = rowData?.CGSTAmt ?? 0;
                    double SGSTAmt = rowData?.SGSTAmt ?? 0;

                    grid.View.GetItemProperties().SetValue(rowData, taxablevalue + IGSTAmt + CGSTAmt + SGSTAmt + invCessAmt, "TotalAmount");
                }

                // Editing rate, taxable value, CTIN or supply type recomputes the tax split and
                // overwrites the tax columns. The column that the chosen split does not use is set
                // to null.
                if (grid.CurrentColumn.MappingName == "Rate" || grid.CurrentColumn.MappingName == "TaxableValue" || grid.CurrentColumn.MappingName == "CTIN" || grid.CurrentColumn.MappingName == "SupplyType")
                {
                    // A SupplyType on the row decides the split. Only when it is empty does the
                    // code compare the first two characters of the screen's GSTIN with those of
                    // the row's CTIN: different prefixes give IGST, and equal ones give CGST and
                    // SGST. A CTIN shorter than two characters, including the empty default, makes
                    // Substring throw, and the catch logs it before any tax column is written.
                    if (!string.IsNullOrEmpty(SupplyType))
                    {
                        // Only the exact value "INTRA" splits the tax, and any other non-empty
                        // SupplyType puts all tax in IGST. Example: taxable 1000 at rate 18 gives
                        // CGST and SGST of 90.00 each, each rounded on its own, and a total of
                        // 1180 plus cess.
                        if (SupplyType == "INTRA")
                        {
                            grid.View.GetItemProperties().SetValue(rowData, null, "IGSTAmt");
                            grid.View.GetItemProperties().SetValue(rowData, Math.Round((taxablevalue * (rate / 100)) * 0.5, 2), "CGSTAmt");
                            grid.View.GetItemProperties().SetValue(rowData, Math.Round((taxablevalue * (rate / 100)) * 0.5, 2), "SGSTAmt");

                            grid.View.GetItemProperties().SetValue(rowData, taxablevalue + Math.Round((taxablevalue * (rate / 100)) * 0.5, 2) + Math.Round((taxablevalue * (rate / 100)) * 0.5, 2) + invCessAmt, "TotalAmount");
                        }
                        else
                        {

                            // For the same inputs this branch gives IGST 180.00 and a total of
                            // 1180 plus cess.
                            grid.View.GetItemProperties().SetValue(rowData, Math.Round((taxablevalue * (rate / 100)), 2), "IGSTAmt");
                            grid.View.GetItemProperties().SetValue(rowData, null, "CGSTAmt");
                            grid.View.GetItemProperties().SetValue(rowData, null, "SGSTAmt");
                            grid.View.GetItemProperties().SetValue(rowData, taxablevalue + Math.Round((taxablevalue * (rate / 100)), 2) + invCessAmt, "TotalAmount");

                        }


                    }
                    else
                    {
                        //Logic to Calculate Value of SupplyType For Uploading Invoice
                        if (base.GSTIN.Substring(0, 2) != GSTIN?.ToString()?.Substring(0, 2))
                        {

                            grid.View.GetItemProperties().SetValue(rowData, Math.Round((taxablevalue * (rate / 100)), 2), "IGSTAmt");
                            grid.View.GetItemProperties().SetValue(rowData, null, "CGSTAmt");
                            grid.View.GetItemProperties().SetValue(rowData, null, "SGSTAmt");
                            grid.View.GetItemProperties().SetValue(rowData, taxablevalue + Math.Round((taxablevalue * (rate / 100)), 2) + invCessAmt, "TotalAmount");

                        }
                        else
                        {

                            // Equal GSTIN prefixes give the same split as the "INTRA" case.
                            grid.View.GetItemProperties().SetValue(rowData, null, "IGSTAmt");
                            grid.View.GetItemProperties().SetValue(rowData, Math.Round((taxablevalue * (rate / 100)) * 0.5, 2), "CGSTAmt");
                            grid.View.GetItemProperties().SetValue(rowData, Math.Round((taxablevalue * (rate / 100)) * 0.5, 2), "SGSTAmt");
                            grid.View.GetItemProperties().SetValue(rowData, taxablevalue + Math.Round((taxablevalue * (rate / 100)) * 0.5, 2) + Math.Round((taxablevalue * (rate / 100)) * 0.5, 2) + invCessAmt, "TotalAmount");

                        }
                    }


                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }

        }

        /// <summary>
        /// Follows the same steps as the credit/debit handler, applied to amendment notes, the
        /// CreditDebitAmedments collection and the TabCDNRA tab, including the CheckSum rule for
        /// action edits.
        /// </summary>
        private void CurrentCellEndEdiCDNRAEvent(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {


                SfDataGrid grid = sender as SfDataGrid;
                Gstr4.CreditDebitAmedment rowData = (grid.SelectionUnit == GridSelectionUnit.Cell ? grid.GetSelectedCells()[0].RowData : grid.SelectedItems[0]) as Gstr4.CreditDebitAmedment;

                if (rowData == null) return;
                if (rowData?.ctlUploadFlag != "U")
                {
                    rowData.ctlUploadFlag = "";
                    TabCDNRA.Foreground = System.Windows.Media.Brushes.Black;
                }

                string GSTIN = rowData?.CTIN ?? "";
                string Check1 = rowData?.CheckSum ?? "";
                string Notenum = rowData?.NoteNum ?? "";
                DateTime? Notddate = rowData.NoteDate;
                
                string ActionFlag = rowData?.ActionFlag ?? "";
                if (grid.CurrentColumn.MappingName == "ActionFlag")
                {
                    if (string.IsNullOrEmpty(Check1))
                    {
                        System.Windows.MessageBox.Show("Action not required for the record which is not downloaded from GST portal");
                        rowData.ActionFlag = "";
                        return;

                    }
                    List<Gstr4.CreditDebitAmedment> Gstr4Updwte = new List<Gstr4.CreditDebitAmedment>();
                    // The action spreads only among amendment notes with the same CTIN, note
                    // number and note date, whatever their upload flag.
                    Gstr4Updwte = new List<Gstr4.CreditDebitAmedment>(DataSource.CreditDebitAmedments.Where(x => x.CTIN == GSTIN && x.NoteNum == Notenum && (x.NoteDate == Notddate)).ToList());
                    for (int i = 0; i < Gstr4Updwte.Count; i++)
                    {
                        Gstr4Updwte[i].ActionFlag = ActionFlag;
                    }
                }

                double rate = rowData?.Rate ?? 0;
                double taxablevalue = rowData?.TaxableValue ?? 0;
                double invCessAmt = rowData?.InvCessAmt ?? 0;
                string SupplyType = rowData?.SupplyType ?? "";
                if (grid.CurrentColumn.MappingName == "IGSTAmt" || grid.CurrentColumn.MappingName == "CGSTAmt" || grid.CurrentColumn.MappingName == "SGSTAmt" || grid.CurrentColumn.MappingName == "InvCessAmt")
                {


                    double IGSTAmt = rowData?.IGSTAmt ?? 0;
                    double CGSTAmt = rowData?.CGSTAmt ?? 0;
                    double SGSTAmt = rowData?.SGSTAmt ?? 0;

                    grid.View.GetItemProperties().SetValue(rowData, taxablevalue + IGSTAmt + CGSTAmt + SGSTAmt + invCessAmt, "TotalAmount");
                }

                if (grid.CurrentColumn.MappingName == "Rate" || grid.CurrentColumn.MappingName == "TaxableValue" || grid.CurrentColumn.MappingName == "CTIN" || grid.CurrentColumn.MappingName == "SupplyType")
                {
                    // The supply type rule is the same as for base notes: "INTRA" splits the tax,
                    // any other value gives IGST, and an empty value falls back to comparing the
                    // GSTIN prefixes.
                    if (!string.IsNullOrEmpty(SupplyType))
                    {
                        if (SupplyType == "INTRA")
                        {
                            grid.View.GetItemProperties().SetValue(rowData, null, "IGSTAmt");
                            grid.View.GetItemProperties().SetValue(rowData, Math.Round((taxablevalue * (rate / 100)) * 0.5, 2), "CGSTAmt");
                            grid.View.GetItemProperties().SetValue(rowData, Math.Round((taxablevalue * (rate / 100)) * 0.5, 2), "SGSTAmt");

                            grid.View.GetItemProperties().SetValue(rowData, taxablevalue + Math.Round((taxablevalue * (rate / 100)) * 0.5, 2) + Math.Round((taxablevalue * (rate / 100)) * 0.5, 2) + invCessAmt, "TotalAmount");
                        }
                        else
                        {

                            grid.View.GetItemProperties().SetValue(rowData, Math.Round((taxablevalue * (rate / 100)), 2), "IGSTAmt");
                            grid.View.GetItemProperties().SetValue(rowData, null, "CGSTAmt");
                            grid.View.GetItemProperties().SetValue(rowData, null, "SGSTAmt");
                            grid.View.GetItemProperties().SetValue(rowData, taxablevalue + Math.Round((taxablevalue * (rate / 100)), 2) + invCessAmt, "TotalAmount");

                        }


                    }
                    else
                    {
                        //Logic to Calculate Value of SupplyType For Uploading Invoice
                        if (base.GSTIN.Substring(0, 2) != GSTIN?.ToString()?.Substring(0, 2))
                        {

                            grid.View.GetItemProperties().SetValue(rowData, Math.Round((taxablevalue * (rate / 100)), 2), "IGSTAmt");
                            grid.View.GetItemProperties().SetValue(rowData, null, "CGSTAmt");
                            grid.View.GetItemProperties().SetValue(rowData, null, "SGSTAmt");
                            grid.View.GetItemProperties().SetValue(rowData, taxablevalue + Math.Round((taxablevalue * (rate / 100)), 2) + invCessAmt, "TotalAmount");

                        }
                        else
                        {

                            grid.View.GetItemProperties().SetValue(rowData, null, "IGSTAmt");
                            grid.View.GetItemProperties().SetValue(rowData, Math.Round((taxablevalue * (rate / 100)) * 0.5, 2), "CGSTAmt");
                            grid.View.GetItemProperties().SetValue(rowData, Math.Round((taxablevalue * (rate / 100)) * 0.5, 2), "SGSTAmt");
                            grid.View.GetItemProperties().SetValue(rowData, taxablevalue + Math.Round((taxablevalue * (rate / 100)) * 0.5, 2) + Math.Round((taxablevalue * (rate / 100)) * 0.5, 2) + invCessAmt, "TotalAmount");

                        }
                    }


                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }

        }
    }
}
