/*
 * Fills the GSTR-3B form from the portal's auto-population data when the user clicks the auto-fill
 * button. It first checks renewal, the selected month and the return status. It then fetches the
 * data through the API and saves it in place of the earlier stored record for the same Gstr3BId.
 * Its amounts are copied onto DataSource: supply figures are matched by exact NatureOfSupply text,
 * credit figures by PointNo, and three inter-state lists are merged into InterUnregisteredDetails.
 * Interest comes from the system-computed call, with a fallback to the return summary, and two
 * balance refreshes run last. InProgress is raised before the first call and lowered at the end,
 * even after a caught exception.
 */
using Newtonsoft.Json;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.Windows.Tools;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.Entity;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using EvviTo.API;
using static EvviTo.Core.GSTR3B;
using static EvviTo.Core.GSTR3B.Gstr3BAutoPopulationDtls;
using System.IO.Compression;
using System.IO;
using Syncfusion.UI.Xaml.Grid.Converter;
using System.Security.Cryptography;
using Syncfusion.XlsIO;
using System.Windows.Forms;
using Syncfusion.Pdf.Graphics;
using Syncfusion.Pdf;
using Syncfusion.Data;
using System.Windows.Threading;
using DataTable = System.Data.DataTable;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR3BUpload.xaml
    /// </summary>
    public partial class GSTR3BUpload : EvviTo.Controls.ApiUCBase
    {
        /// <summary>
        /// The handler is async void, so nothing awaits it and an exception that escaped would
        /// reach the dispatcher. The outer try/catch keeps every failure inside and logs it, so the
        /// progress state can still be reset.
        /// </summary>
        private async void btnAutoFillFromGSTN_Click(object sender, RoutedEventArgs e)
        {
            try
            {

                // A null GstSession counts as not a licensed user through the ?? false, so the
                // renewal block applies only when AlreadyLicenseUser is true and LicenseVersion is
                // false.
                if ((GstSession?.AlreadyLicenseUser ?? false) && LicenseVersion == false)
                {
                    System.Windows.Forms.MessageBox.Show($"Your Renewal is due for F.Y.{FY}. Contact Example Tax Software Services - 0000-0000000");
                    return;
                }
                // "00" is the month value the message calls "All". One filing period is needed for
                // the API calls, so the method stops here.
                if (Month == "00")
                {
                    System.Windows.Forms.MessageBox.Show("Select the Return Month other than All");
                    return;
                }
                // A null ReturnStatus passes through the ?? false. Any status text containing
                // "Return Filed" blocks auto-fill. These early returns happen before InProgress is
                // set, so there is nothing to reset.
                if (ReturnStatus?.Contains("Return Filed") ?? false)
                {
                    System.Windows.MessageBox.Show("Auto fill allowed only before Return File. Your Return Status is '" + ReturnStatus + "'");
                    return;
                }


                // The box has only an OK button, so it informs the user but offers no cancel. The
                // fetch below runs once it is dismissed.
                System.Windows.Forms.MessageBox.Show("This will Auto Fill details from GSTN as per Liability Details of GSTR-1 and Eligible ITC Details as per GSTR-2B using API.");

                // The last-action text is cleared and the busy state set before the network call,
                // so the panel never shows an outcome left over from an earlier action.
                ProgressPanel.apiLastAction = "";
                InProgress = true;

                var txnResp = await GetGstr3BAutoFillDataAsync(GstSession, GSTIN, FilingPeriod);
                // The outcome text is shown whether the call succeeded or not. A failed call skips
                // the whole fill block below, but interest and balances are still fetched
                // afterwards.
                ProgressPanel.apiLastAction = txnResp.TxnOutcome;

                if (txnResp.IsSuccess && txnResp.RespObj != null)
                {
                    // Only the first stored row with this Gstr3BId is removed. That removal is
                    // saved before the new row is added, so the delete and the insert go to the
                    // database as two separate saves.
                    var result = DatabaseContext.dbGstr3BAutoPopulationDtls.FirstOrDefault(x => x.Gstr3BId == DataSource.Gstr3BId);
                    if (result != null)
                    {
                        DatabaseContext.dbGstr3BAutoPopulationDtls.Remove(result);
                        await DatabaseContext.SaveChangesAsync();
                    }

                    DatabaseContext.dbGstr3BAutoPopulationDtls.Add(txnResp.RespObj);
                    await DatabaseContext.SaveChangesAsync();
                    // The preview button is enabled only here, after the new auto-population row
                    // has been saved.
                    btnPreviewSystemGenerated3B.IsEnabled = true;

                    // Each figure is found by comparing NatureOfSupply with the exact text,
                    // including its spacing and spelling. If no row matches, or the list is null,
                    // the field becomes 0.00. For example, a response with no "(b)" row leaves
                    // ZeroTaxableValue, ZeroIGSTAmt and ZeroInvCessAmt all at 0.00.
                    DataSource.OutTaxableValue = txnResp?.RespObj?.OutwardAndInwardSupplyLiableToRevercharge?.FirstOrDefault(x => x.NatureOfSupply == "(a)Outward taxable supplies (other than zero rated, nil rated and exempted)")?.TaxableValue ?? 0.00;



                    DataSource.OutIGSTAmt = txnResp?.RespObj?.OutwardAndInwardSupplyLiableToRevercharge?.FirstOrDefault(x => x.NatureOfSupply == "(a)Outward taxable supplies (other than zero rated, nil rated and exempted)")?.Igst ?? 0.00;
                    DataSource.OutCGSTAmt = txnResp?.RespObj?.OutwardAndInwardSupplyLiableToRevercharge?.FirstOrDefault(x => x.NatureOfSupply == "(a)Outward taxable supplies (other than zero rated, nil rated and exempted)")?.Cgst ?? 0.00;
                    DataSource.OutSGSTAmt = txnResp?.RespObj?.OutwardAndInwardSupplyLiableToRevercharge?.FirstOrDefault(x => x.NatureOfSupply == "(a)Outward taxable supplies (other than zero rated, nil rated and exempted)")?.Sgst ?? 0.00;
                    DataSource.OutInvCessAmt = txnResp?.RespObj?.OutwardAndInwardSupplyLiableToRevercharge?.FirstOrDefault(x => x.NatureOfSupply == "(a)Outward taxable supplies (other than zero rated, nil rated and exempted)")?.Cess ?? 0.00;

                    // Only IGST and cess are read for the zero-rated row, and only the taxable
                    // value for the nil-rated row below. Their other tax fields on DataSource are
                    // left as they were.
                    DataSource.ZeroTaxableValue = txnResp?.RespObj?.OutwardAndInwardSupplyLiableToRevercharge?.FirstOrDefault(x => x.NatureOfSupply == "(b)Outward taxable supplies (zero rated)")?.TaxableValue ?? 0.00;
                    DataSource.ZeroIGSTAmt = txnResp?.RespObj?.OutwardAndInwardSupplyLiableToRevercharge?.FirstOrDefault(x => x.NatureOfSupply == "(b)Outward taxable supplies (zero rated)")?.Igst ?? 0.00;
                    DataSource.ZeroInvCessAmt = txnResp?.RespObj?.OutwardAndInwardSupplyLiableToRevercharge?.FirstOrDefault(x => x.NatureOfSupply == "(b)Outward taxable supplies (zero rated)")?.Cess ?? 0.00;

                    DataSource.NilTaxableValue = txnResp?.RespObj?.OutwardAndInwardSupplyLiableToRevercharge?.FirstOrDefault(x => x.NatureOfSupply == "(c)Other outward supplies (Nil rated, exempted)")?.TaxableValue ?? 0.00;

                    DataSource.InTaxableValue = txnResp?.RespObj?.OutwardAndInwardSupplyLiableToRevercharge?.FirstOrDefault(x => x.NatureOfSupply == "(d)Inward supplies(liable to revers charge)")?.TaxableValue ?? 0.00;
                    DataSource.InIGSTAmt = txnResp?.RespObj?.OutwardAndInwardSupplyLiableToRevercharge?.FirstOrDefault(x => x.NatureOfSupply == "(d)Inward supplies(liable to revers charge)")?.Igst ?? 0.00;
                    DataSource.InCGSTAmt = txnResp?.RespObj?.OutwardAndInwardSupplyLiableToRevercharge?.FirstOrDefault(x => x.NatureOfSupply == "(d)Inward supplies(liable to revers charge)")?.Cgst ?? 0.00;
                    DataSource.InSGSTAmt = txnResp?.RespObj?.OutwardAndInwardSupplyLiableToRevercharge?.FirstOrDefault(x => x.NatureOfSupply == "(d)Inward supplies(liable to revers charge)")?.Sgst ?? 0.00;
                    DataSource.InInvCessAmt = txnResp?.RespObj?.OutwardAndInwardSupplyLiableToRevercharge?.FirstOrDefault(x => x.NatureOfSupply == "(d)Inward supplies(liable to revers charge)")?.Cess ?? 0.00;

                    // The ?? 0 here gives the same result as the ?? 0.00 used for the other
                    // fields.
                    DataSource.NonGstOutTaxableValue = txnResp?.RespObj?.OutwardAndInwardSupplyLiableToRevercharge?.FirstOrDefault(x => x.NatureOfSupply == "(e)Non-GST outward supplies")?.TaxableValue ?? 0;

                    DataSource.EcomSuppliesTaxableValue = txnResp?.RespObj?.OutwardAndInwardSupplyLiableToRevercharge?.FirstOrDefault(x => x.NatureOfSupply == "(i) Taxable supplies on which electronic commerce operator pays tax u/s 9(5)")?.TaxableValue ?? 0.00;
                    DataSource.EcomSuppliesIgstAmt = txnResp?.RespObj?.OutwardAndInwardSupplyLiableToRevercharge?.FirstOrDefault(x => x.NatureOfSupply == "(i) Taxable supplies on which electronic commerce operator pays tax u/s 9(5)")?.Igst ?? 0.00;
                    DataSource.EcomSuppliesCgstAmt = txnResp?.RespObj?.OutwardAndInwardSupplyLiableToRevercharge?.FirstOrDefault(x => x.NatureOfSupply == "(i) Taxable supplies on which electronic commerce operator pays tax u/s 9(5)")?.Cgst ?? 0.00;
                    DataSource.EcomSuppliesSgstAmt = txnResp?.RespObj?.OutwardAndInwardSupplyLiableToRevercharge?.FirstOrDefault(x => x.NatureOfSupply == "(i) Taxable supplies on which electronic commerce operator pays tax u/s 9(5)")?.Sgst ?? 0.00;
                    DataSource.EcomSuppliesCessAmt = txnResp?.RespObj?.OutwardAndInwardSupplyLiableToRevercharge?.FirstOrDefault(x => x.NatureOfSupply == "(i) Taxable supplies on which electronic commerce operator pays tax u/s 9(5)")?.Cess ?? 0.00;

                    // For the "(ii)" electronic commerce row only the taxable value is copied. No
                    // tax amounts are read for it.
                    DataSource.EcomSuppliesMadeByRegPersonTaxableValue = txnResp?.RespObj?.OutwardAndInwardSupplyLiableToRevercharge?.FirstOrDefault(x => x.NatureOfSupply == "(ii) Taxable supplies made by registered person through electronic commerce operator, on which electronic commerce operator is required to pay tax u/s 9(5)")?.TaxableValue ?? 0.00;

                    // The collection may be null on a record that has never held these rows.
                    // Creating it here lets the removal and Add calls below work on a real
                    // collection.
                    if (DataSource.InterUnregisteredDetails == null)
                    {
                        DataSource.InterUnregisteredDetails = new ObservableCollection<EvviTo.Core.GSTR3B.InterUnregisteredDetail>();
                    }

                    // The existing rows are marked for deletion in the context. They are then
                    // cleared from the collection, and the new rows below take their place. The
                    // removal is sent to the database only when the context is next saved, and
                    // this method saves nothing after this point.
                    if (DataSource.InterUnregisteredDetails.Count == 1)
                    {
                        DatabaseContext.dbGstr3BInterUnregisteredDetail.Remove(DataSource.InterUnregisteredDetails.FirstOrDefault());
                    }

                    if (DataSource.InterUnregisteredDetails.Count > 1)
                    {
                        DatabaseContext.dbGstr3BInterUnregisteredDetail.RemoveRange(DataSource.InterUnregisteredDetails);
                    }
                    DataSource.InterUnregisteredDetails.Clear();

                    // The three lists below all go into the one InterUnregisteredDetails
                    // collection. Each row is tagged with a Type: "UR" for this list, "COM" for
                    // the composition list and "P" for the UIN holder list. A null list adds
                    // nothing.
                    if (txnResp.RespObj.InterStateSupplyToUnRegisteredPerson != null)
                    {
                        foreach (var item in txnResp.RespObj.InterStateSupplyToUnRegisteredPerson)
                        {
                            // Entries with a null or empty PlaceOfSupply are skipped. For example,
                            // a list of three entries where one has an empty place of supply adds
                            // two rows. Only POS, taxable value and IGST are carried over.
                            if (!string.IsNullOrEmpty(item.PlaceOfSupply))
                            {
                                EvviTo.Core.GSTR3B.InterUnregisteredDetail gstr3BInterUnregisteredDetail = new EvviTo.Core.GSTR3B.InterUnregisteredDetail();
                                // Each new row is tied to the current Gstr3BId so it belongs to
                                // the same return as DataSource.
                                gstr3BInterUnregisteredDetail.Gstr3BId = DataSource.Gstr3BId;
                                gstr3BInterUnregisteredDetail.Type = "UR";
                                gstr3BInterUnregisteredDetail.POS = item?.PlaceOfSupply ?? "";

                                gstr3BInterUnregisteredDetail.TaxableValue = item?.TaxableValue ?? 0.00;
                                gstr3BInterUnregisteredDetail.IGSTAmt = item?.Igst ?? 0.00;

                                DataSource.InterUnregisteredDetails.Add(gstr3BInterUnregisteredDetail);
                            }

                        }
                    }

                    if (txnResp.RespObj.InterStateSupplyToComposition != null)
                    {
                        foreach (var item in txnResp.RespObj.InterStateSupplyToComposition)
                        {
                            if (!string.IsNullOrEmpty(item.PlaceOfSupply))
                            {
                                EvviTo.Core.GSTR3B.InterUnregisteredDetail gstr3BInterUnregisteredDetail = new EvviTo.Core.GSTR3B.InterUnregisteredDetail();
                                gstr3BInterUnregisteredDetail.Gstr3BId = DataSource.Gstr3BId;
                                gstr3BInterUnregisteredDetail.Type = "COM";
                                gstr3BInterUnregisteredDetail.POS = item?.PlaceOfSupply ?? "";

                                gstr3BInterUnregisteredDetail.TaxableValue = item?.TaxableValue ?? 0.00;
                                gstr3BInterUnregisteredDetail.IGSTAmt = item?.Igst ?? 0.00;
                                DataSource.InterUnregisteredDetails.Add(gstr3BInterUnregisteredDetail);

                            }
                        }
                    }
                    if (txnResp.RespObj.InterStateSupplyToUinHolder != null)
                    {
                        foreach (var item in txnResp.RespObj.InterStateSupplyToUinHolder)
                        {
                            if (!string.IsNullOrEmpty(item.PlaceOfSupply))
                            {
                                EvviTo.Core.GSTR3B.InterUnregisteredDetail gstr3BInterUnregisteredDetail = new EvviTo.Core.GSTR3B.InterUnregisteredDetail();
                                gstr3BInterUnregisteredDetail.Gstr3BId = DataSource.Gstr3BId;
                                gstr3BInterUnregisteredDetail.Type = "P";
                                gstr3BInterUnregisteredDetail.POS = item?.PlaceOfSupply ?? "";

                                gstr3BInterUnregisteredDetail.TaxableValue = item?.TaxableValue ?? 0.00;
                                gstr3BInterUnregisteredDetail.IGSTAmt = item?.Igst ?? 0.00;
                                DataSource.InterUnregisteredDetails.Add(gstr3BInterUnregisteredDetail);

                            }
                        }
                    }

                    // Credit amounts are picked by exact PointNo. A null EligibleItcDetails list
                    // or a missing point code gives 0.00 for every field of that point.
                    DataSource.IMPGIGSTAmt = txnResp.RespObj.EligibleItcDetails?.FirstOrDefault(x => x.PointNo == "4A1")?.Igst ?? 0.00;
                    DataSource.IMPGInvCessAmt = txnResp.RespObj.EligibleItcDetails?.FirstOrDefault(x => x.PointNo == "4A1")?.Cess ?? 0.00;

                    DataSource.ISRCIGSTAmt = txnResp.RespObj.EligibleItcDetails?.FirstOrDefault(x => x.PointNo == "4A3")?.Igst ?? 0.00;
                    DataSource.ISRCCGSTAmt = txnResp.RespObj.EligibleItcDetails?.FirstOrDefault(x => x.PointNo == "4A3")?.Cgst ?? 0.00;
                    DataSource.ISRCSGSTAmt = txnResp.RespObj.EligibleItcDetails?.FirstOrDefault(x => x.PointNo == "4A3")?.Sgst ?? 0.00;
                    DataSource.ISRCInvCessAmt = txnResp.RespObj.EligibleItcDetails?.FirstOrDefault(x => x.PointNo == "4A3")?.Cess ?? 0.00;

                    DataSource.ISDIGSTAmt = txnResp.RespObj.EligibleItcDetails?.FirstOrDefault(x => x.PointNo == "4A4")?.Igst ?? 0.00;
                    DataSource.ISDCGSTAmt = txnResp.RespObj.EligibleItcDetails?.FirstOrDefault(x => x.PointNo == "4A4")?.Cgst ?? 0.00;
                    DataSource.ISDSGSTAmt = txnResp.RespObj.EligibleItcDetails?.FirstOrDefault(x => x.PointNo == "4A4")?.Sgst ?? 0.00;
                    DataSource.ISDInvCessAmt = txnResp.RespObj.EligibleItcDetails?.FirstOrDefault(x => x.PointNo == "4A4")?.Cess ?? 0.00;

                    DataSource.OtherIGSTAmt = txnResp.RespObj.EligibleItcDetails?.FirstOrDefault(x => x.PointNo == "4A5")?.Igst ?? 0.00;
                    DataSource.OtherCGSTAmt = txnResp.RespObj.EligibleItcDetails?.FirstOrDefault(x => x.PointNo == "4A5")?.Cgst ?? 0.00;
                    DataSource.OtherSGSTAmt = txnResp.RespObj.EligibleItcDetails?.FirstOrDefault(x => x.PointNo == "4A5")?.Sgst ?? 0.00;
                    DataSource.OtherInvCessAmt = txnResp.RespObj.EligibleItcDetails?.FirstOrDefault(x => x.PointNo == "4A5")?.Cess ?? 0.00;

                    // The first four characters of FY are parsed as a year. Because && binds
                    // tighter than ||, the test reads (year is 2022 and Month is 01, 02 or 03) or
                    // year is 2023 or later. For example, FY "2022-23" with Month "02" takes this
                    // branch, while Month "10" takes the else branch.
                    if (Convert.ToInt32(FY.Substring(0, 4)) == 2022 && (Month == "01" || Month == "02" || Month == "03") || Convert.ToInt32(FY.Substring(0, 4)) >= 2023)
                    {
                        // The "4D2" amounts are read only in this branch. In the else branch the
                        // Inelg fields keep whatever values DataSource already held.
                        DataSource.InelgOthIGSTAmt = txnResp.RespObj.EligibleItcDetails?.FirstOrDefault(x => x.PointNo == "4D2")?.Igst ?? 0.00;
                        DataSource.InelgOthCGSTAmt = txnResp.RespObj.EligibleItcDetails?.FirstOrDefault(x => x.PointNo == "4D2")?.Cgst ?? 0.00;
                        DataSource.InelgOthSGSTAmt = txnResp.RespObj.EligibleItcDetails?.FirstOrDefault(x => x.PointNo == "4D2")?.Sgst ?? 0.00;
                        DataSource.InelgOthInvCessAmt = txnResp.RespObj.EligibleItcDetails?.FirstOrDefault(x => x.PointNo == "4D2")?.Cess ?? 0.00;

                        DataSource.OtherRevIGSTAmt = txnResp.RespObj.EligibleItcDetails?.FirstOrDefault(x => x.PointNo == "4B2")?.Igst ?? 0.00;
                        DataSource.OtherRevCGSTAmt = txnResp.RespObj.EligibleItcDetails?.FirstOrDefault(x => x.PointNo == "4B2")?.Cgst ?? 0.00;
                        DataSource.OtherRevSGSTAmt = txnResp.RespObj.EligibleItcDetails?.FirstOrDefault(x => x.PointNo == "4B2")?.Sgst ?? 0.00;
                        DataSource.OtherRevInvCessAmt = txnResp.RespObj.EligibleItcDetails?.FirstOrDefault(x => x.PointNo == "4B2")?.Cess ?? 0.00;
                    }
                    else
                    {
                        // Both branches read "4B2" the same way, so only the "4D2" handling
                        // differs between them.
                        DataSource.OtherRevIGSTAmt = txnResp.RespObj.EligibleItcDetails?.FirstOrDefault(x => x.PointNo == "4B2")?.Igst ?? 0.00;
                        DataSource.OtherRevCGSTAmt = txnResp.RespObj.EligibleItcDetails?.FirstOrDefault(x => x.PointNo == "4B2")?.Cgst ?? 0.00;
                        DataSource.OtherRevSGSTAmt = txnResp.RespObj.EligibleItcDetails?.FirstOrDefault(x => x.PointNo == "4B2")?.Sgst ?? 0.00;
                        DataSource.OtherRevInvCessAmt = txnResp.RespObj.EligibleItcDetails?.FirstOrDefault(x => x.PointNo == "4B2")?.Cess ?? 0.00;
                    }
                }

                // Get interest latefee amount using system computed
                try
                {
                    // The response text is cleared first so that an error from an earlier run does
                    // not stay on screen after a successful call.
                    txtSystemComputedInterestResponse.Text = "";
                    var sr = await GSTR3BAPI.GetSystemCalculatedInterestAsync(GstSession, "Get System Computed Interest", GSTIN, FilingPeriod, LogUploadDownloadJson, "");
                    if (sr.IsSuccess && sr.RespObj != null)
                    {
                        // Any missing part of the response gives 0.00 for that tax head.
                        DataSource.InterestCGSTAmt = sr?.RespObj?.interest?.camt ?? 0.00;
                        DataSource.InterestIGSTAmt = sr?.RespObj?.interest?.iamt ?? 0.00;
                        DataSource.InterestSGSTAmt = sr?.RespObj?.interest?.samt ?? 0.00;
                        DataSource.InterestInvCessAmt = sr?.RespObj?.interest?.csamt ?? 0.00;
                    }
                    else
                    {
                        // On failure the interest fields are not touched. They keep their earlier
                        // values, and the outcome text is shown instead.
                        txtSystemComputedInterestResponse.Text = sr.TxnOutcome;
                    }

                    // The fallback runs whenever all four interest fields are exactly zero,
                    // whatever the reason. That covers a failed first call on a form with no
                    // earlier interest, and a successful call that returned zeros. If any one
                    // field is non-zero, the summary is not fetched.
                    if (DataSource.InterestCGSTAmt == 0.00 && DataSource.InterestIGSTAmt == 0.00 && DataSource.InterestSGSTAmt == 0.00 && DataSource.InterestInvCessAmt == 0.00)
                    {
                        // The fallback reads interest from the intr_ltfee.intr_details part of the
                        // RETSUM response. If that call fails, all four fields stay at zero.
                        var resp = await GSTR3BAPI.GetGstr3BDataScheduleAsync(GstSession, GSTR3BAPI.APIAction.RETSUM, " Get GSTR3B Details", GSTIN, FilingPeriod, "", LogUploadDownloadJson);
                        if (resp.IsSuccess && resp.RespObj != null)
                        {
                            DataSource.InterestCGSTAmt = resp?.RespObj?.intr_ltfee?.intr_details?.camt ?? 0.00;
                            DataSource.InterestIGSTAmt = resp?.RespObj?.intr_ltfee?.intr_details?.iamt ?? 0.00;
                            DataSource.InterestSGSTAmt = resp?.RespObj?.intr_ltfee?.intr_details?.samt ?? 0.00;
                            DataSource.InterestInvCessAmt = resp?.RespObj?.intr_ltfee?.intr_details?.csamt ?? 0.00;
                        }
                    }
                }
                catch
                {

                }

                // Both refreshes are awaited in order and get true as their argument. They run
                // even when the auto-fill response was unsuccessful.
                await GetITCReversalBalance(true);
                await GetRCMBalance(true);
            }
            catch (Exception ex)
            {
                // An exception from any earlier step is logged and not rethrown. The statements
                // after the catch still run.
                Logger.Error(ex);
            }
            // InProgress is reset and the top panel re-enabled on both the normal path and the
            // exception path. The early returns above skip this because they come before
            // InProgress is set.
            InProgress = false;
            docTopPanel.IsEnabled = true;
            return;
        }
    }
}
