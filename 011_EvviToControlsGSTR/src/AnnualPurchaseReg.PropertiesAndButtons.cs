/*
 * Handles the toolbar actions and exposes the bindable properties of a WPF control that edits an
 * annual purchase register held in DataSource. The two import buttons ask the user to confirm that
 * existing data will be replaced, unless Append Data is ticked, and then hand off to the import
 * routines. The name-lookup button checks the licence, then queries each row's supplier GSTIN
 * through the taxpayer search helper, writes the name back onto the row and inserts or updates the
 * matching GSTIN master record. The summary and duplicate buttons scan the same rows: one rebuilds
 * TotalSummary, the other flags repeated documents and groups the grid by that flag. InProgress
 * and ProgressPanel are shared by the handlers to show progress, and every handler sends
 * exceptions to Logger.DBError.
 */
using System;
using System.Data;
using System.Linq;
using EvviTo.Core;
using static EvviTo.Core.SharedModel;
using System.Windows;
using System.Windows.Controls;
using System.Threading.Tasks;
using Syncfusion.XlsIO;
using Syncfusion.UI.Xaml.Grid;
using System.Collections.ObjectModel;
using System.Text.RegularExpressions;
using System.Data.Entity.Validation;
using System.Windows.Interop;
using System.Windows.Threading;
using System.ComponentModel.DataAnnotations;
using System.Data.Common;
using System.ComponentModel;
using Newtonsoft.Json.Linq;
using EvviTo.API;
using Application = System.Windows.Application;
using System.Data.Entity;
using Microsoft.Win32;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for AnnualPurchaseReg.xaml
    /// </summary> 
    public partial class AnnualPurchaseReg : ApiUCBase
    {
        #region Variable & Object Declaration


        /// <summary>
        /// One logger is shared by all instances; each catch block passes ProgressPanel along with
        /// the exception so the error is reported against the progress UI.
        /// </summary>
        private static readonly NLogLogger Logger = new NLogLogger(typeof(AnnualPurchaseReg));

        #endregion

        #region Dependency properties
        /// <summary>
        /// Financial year, empty by default; FYCallBack runs on each change, and the name lookup
        /// passes this value with LicenseYear into the licence check.
        /// </summary>
        public static readonly DependencyProperty FYProperty = DependencyProperty.Register(
            "FY", typeof(string), typeof(AnnualPurchaseReg),
            new PropertyMetadata(string.Empty, FYCallBack));






        /// <summary>
        /// Defaults to null for a string, so the name lookup refuses to run until a licence year
        /// has been set that does not contain "Demo".
        /// </summary>
        public static readonly DependencyProperty LicenseYearProperty = DependencyProperty.Register(
            "LicenseYear", typeof(string), typeof(AnnualPurchaseReg),
            new PropertyMetadata(default, LicenseYearCallBack));

        public static readonly DependencyProperty DatabaseContextProperty = DependencyProperty.Register(
            "DatabaseContext", typeof(AnnualPurchaseRegContext), typeof(AnnualPurchaseReg),
            new PropertyMetadata(default(AnnualPurchaseRegContext), DatabaseContextCallBack));

        /// <summary>
        /// Must be set before the name lookup runs: the search helper receives it, and the handler
        /// also queries and saves GSTIN master rows through it directly. While it is null, that
        /// query throws, and the catch logs the exception.
        /// </summary>
        public static readonly DependencyProperty SearchTaxPayerDBContextProperty = DependencyProperty.Register(
            "SearchTaxPayerDBContext", typeof(MasterContext), typeof(AnnualPurchaseReg),
            new PropertyMetadata(null));

        



        /// <summary>
        /// Rows read by the summary, duplicate check and name lookup; each of them treats a null
        /// model or a null detail list as nothing to do.
        /// </summary>
        public static readonly DependencyProperty DataSourceProperty = DependencyProperty.Register(
            "DataSource", typeof(AnnualPurchaseRegisterModel), typeof(AnnualPurchaseReg),
            new PropertyMetadata(null));
        public static readonly DependencyProperty IsFormDataChangedProperty = DependencyProperty.Register(
            "IsFormDataChanged", typeof(bool), typeof(AnnualPurchaseReg),
            new PropertyMetadata(false));
        public static readonly DependencyProperty IsCorporateVersionProperty = DependencyProperty.Register(
            "IsCorporateVersion", typeof(bool), typeof(AnnualPurchaseReg),
            new PropertyMetadata(false));
        /// <summary>
        /// Overwritten with the result of Shared.CheckFYLicenseAvailable each time the name lookup
        /// runs, so a binding to it can change after that click.
        /// </summary>
        public static readonly DependencyProperty LicenseVersionProperty = DependencyProperty.Register(
            "LicenseVersion", typeof(bool), typeof(AnnualPurchaseReg),
            new PropertyMetadata(false));
        public static readonly DependencyProperty BranchNameProperty = DependencyProperty.Register(
            "BranchName", typeof(string), typeof(AnnualPurchaseReg),
            new PropertyMetadata(string.Empty));

        /// <summary>
        /// Declared with new because it hides a member of the same name inherited from the base.
        /// LoadSummary replaces the whole collection rather than editing it, giving one row, or two
        /// when D-marked rows carry tax.
        /// </summary>
        public new static readonly DependencyProperty TotalSummaryProperty = DependencyProperty.Register(
            "TotalSummary", typeof(ObservableCollection<ReconciliationSmryModel>), typeof(AnnualPurchaseReg),
             new PropertyMetadata(default(ObservableCollection<ReconciliationSmryModel>)));

        #endregion


        #region Data Gird Events
        #endregion




        #region Button Family

        private void btnImportExcelFile_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // IsChecked is a nullable bool; .Value throws when it is null, and the catch below
                // logs that exception. When Append Data is ticked, the replace warning is skipped.
                if (!chkAppendData.IsChecked.Value)
                {
                    if (MessageBox.Show("This will delete existing Annual Purchase Register Data for selected taxpayer for selected FY before importing from excel. Do you want to continue?", "Import Excel", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No)
                        return;
                }
                // The import is called without await, so exceptions raised after its first await
                // do not reach this catch.
                ImportExcelFileWithConsolodation();
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }
        private async void btnGetNameFromGSTIN_Click(object sender, RoutedEventArgs e)
        {

            // The result of the check replaces LicenseVersion before the test below reads it.
            LicenseVersion = Shared.CheckFYLicenseAvailable(LicenseYear, FY, LicenseVersion);
            // All three conditions block the lookup: no licence for the year, no licence year, or
            // a demo licence.
            if (!LicenseVersion || string.IsNullOrEmpty(LicenseYear) || LicenseYear.Contains("Demo"))
            {
                MessageBox.Show("This facility available only in License Version");
                return;
            }
            // InProgress is raised before the try. It is lowered after the catch, so it resets on
            // success and on error alike, and it is also lowered before the early return below.
            InProgress = true;
            ProgressPanel.progressText = "Validating GSTIN...";
            try
            {
                if (MessageBox.Show("Get Name from GSTIN function will try to Get Name from SearchTaxPayer Cache in your local database. If not found in local DB cache, it will search TaxPayer GSTIN using Public API." + Environment.NewLine + "It will also Add / Update in GSTIN Master for verified GSTIN" + Environment.NewLine + "Proceed with online validation using API ?", "Get Name from GSTIN using Search TaxPayer API", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No)
                {
                    InProgress = false;
                    return;
                }
                Common.SearchTaxpayer TPSearch = new Common.SearchTaxpayer();
                TPSearch.DatabaseContext = SearchTaxPayerDBContext;
                TPSearch.GstSession = GstSession;
                TxnRespWithObj<SearchTaxPayer> SearchResp = new TxnRespWithObj<SearchTaxPayer>();
                ProgressPanel.progressText = "Validating Purchase Register GSTIN...";
                // The short await hands control back to the dispatcher so the new progress text
                // can be drawn before the first network call.
                await Task.Delay(200);
                // With a null model or null list, the null-propagated Count gives null, and null >
                // 0 is false, so the loop is skipped.
                if (DataSource?.AnnualPurchaseRegisterDetails?.Count > 0)
                {
                    // Rows with a blank GSTIN are skipped. The other rows are looked up one at a
                    // time, in order, each call awaited; a GSTIN that appears on several rows is
                    // searched once per row.
                    foreach (var item in DataSource?.AnnualPurchaseRegisterDetails?.Where(x => !string.IsNullOrEmpty(x.SupplierGstin)))
                    {
                        // Clears the message left by an earlier run, so only failures from this
                        // run remain visible on the row.
                        item.ErrorMessage = "";
                        // The GSTIN is trimmed and upper-cased before the search, so " 27abc " is
                        // sent as "27ABC".
                        TPSearch.SearchGSTIN = item.SupplierGstin.Trim().ToUpper();
                        SearchResp = await TPSearch.SearchTaxPayer();
                        if (SearchResp.IsSuccess)
                        {
                            // Trade name is preferred and the legal name is the fallback. For
                            // example, TradeName "" and BusinessLegalName "X Ltd" give "X Ltd".
                            if (!string.IsNullOrEmpty(SearchResp?.RespObj?.TradeName ?? ""))
                            {
                                item.TradeName = SearchResp?.RespObj?.TradeName ?? "";
                            }
                            else
                            {
                                item.TradeName = SearchResp?.RespObj?.BusinessLegalName ?? "";
                            }
                            // Finds this taxpayer's master record for the supplier. The comparison
                            // is case- and space-insensitive on both sides, matching the
                            // normalised search above.
                            var GSTINData = SearchTaxPayerDBContext.dbGSTINMasterList.Where(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == item.SupplierGstin.ToUpper().Trim()).FirstOrDefault();
                            // If no record exists, a new one is added as a verified Vendor. Its
                            // GSTIN is taken from the row as entered, while names come from the
                            // search response using the same trade-or-legal rule.
                            if (GSTINData == null)
                            {
                                GSTINMasterList objGSTIN = new GSTINMasterList();
                                objGSTIN.TPClientId = TaxPayerID;
                                objGSTIN.GSTIN = item.SupplierGstin;
                                objGSTIN.IsVerified = "Y";
                                objGSTIN.Category = "Vendor";
                                objGSTIN.LegalName = SearchResp?.RespObj?.BusinessLegalName ?? "";
                                if (!string.IsNullOrEmpty(SearchResp?.RespObj?.TradeName ?? ""))
                                {
                                    objGSTIN.TraderName = SearchResp?.RespObj?.TradeName ?? "";
                                }
                                else
                                {
                                    objGSTIN.TraderName = SearchResp?.RespObj?.BusinessLegalName ?? "";
                                }
                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(objGSTIN);
                                // Each row is saved on its own. An exception partway through
                                // leaves earlier rows committed, ends the loop, and is logged by
                                // the catch below.
                                SearchTaxPayerDBContext.SaveChanges();
                            }
                            else
                            {
                                GSTINData.IsVerified = "Y";
                                GSTINData.LegalName = SearchResp?.RespObj?.BusinessLegalName ?? "";
                                if (!string.IsNullOrEmpty(SearchResp?.RespObj?.TradeName ?? ""))
                                {
                                    GSTINData.TraderName = SearchResp?.RespObj?.TradeName ?? "";
                                }
                                else
                                {
                                    GSTINData.TraderName = SearchResp?.RespObj?.BusinessLegalName ?? "";
                                }
                                // Marking the entity Modified makes SaveChanges write all of its
                                // columns, not only the ones changed here.
                                SearchTaxPayerDBContext.Entry(GSTINData).State = System.Data.Entity.EntityState.Modified;
                                SearchTaxPayerDBContext.SaveChanges();
                            }
                        }
                        else
                        {
                            // A failed search records the outcome text on that row and the loop
                            // moves on, so one bad GSTIN does not stop the others.
                            item.ErrorMessage = SearchResp.TxnOutcome;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
            InProgress = false;
        }

        private void btnImportTally2AJson_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!chkAppendData.IsChecked.Value)
                {
                    if (MessageBox.Show("This will delete existing Annual Purchase Register Data for selected taxpayer for selected FY before importing from Json. Do you want to continue?" + Environment.NewLine + "Note: You can tick Append Data to append records to your existing data.", "Import Json", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No)
                        return;
                }
                // Called without await, like the Excel import, so this catch sees only exceptions
                // raised before the import's first await.
                ImportGSTR2ATallyJson();
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }
        /// <summary>
        /// Rebuilds TotalSummary from DataSource on a worker thread. If DataSource is null,
        /// TotalSummary keeps its previous value.
        /// </summary>
        private async Task LoadSummary()
        {
            // Read here, before Task.Run, because a dependency property can only be read on the
            // thread that owns the control.
            var PurchaseReg = DataSource;
            await Task.Run(() =>
            {
                if (PurchaseReg != null)
                {
                    // Only rows not marked D and not of type CR count here. Both branches of the
                    // conditional test the same two types, so a row qualifies by being INVOICE or
                    // DN, ISD or not. Sum over decimal? skips null values and returns 0 for no
                    // rows.
                    decimal? ReverseCharges = PurchaseReg?.AnnualPurchaseRegisterDetails
                      .Where(f => f.DeemedExp != "D" && f.DocumentType != "CR" && (f.TypeOfInwardSupply == "ISD" ? (f.DocumentType == "INVOICE" || f.DocumentType == "DN") : (f.DocumentType == "INVOICE" || f.DocumentType == "DN")))
                      .Sum(s => (decimal?)s.TotalTax);

                    TotalSummary = new ObservableCollection<ReconciliationSmryModel>();
                    // First row: rows not marked D, split three ways: regular (not CR, not ISD),
                    // credit notes (CR, not ISD) and ISD (ISD, not CR). For example, an INVOICE
                    // with IGST 10, a CR with CGST 5 and an ISD INVOICE with IGST 3 give one in
                    // each count, with TotalIGST 10, CCGST 5 and ISDIGST 3. ISD rows of type CR
                    // fall in none of the three groups.
                    TotalSummary.Add(new ReconciliationSmryModel
                    {
                        TotalInvoices = PurchaseReg?.AnnualPurchaseRegisterDetails.Where(x => x.DeemedExp != "D" && x.DocumentType != "CR" && x.TypeOfInwardSupply != "ISD")?.Count() ?? 0,
                        TotalCDNInvoices = PurchaseReg.AnnualPurchaseRegisterDetails.Where(x => x.DeemedExp != "D" && x.DocumentType == "CR" && x.TypeOfInwardSupply != "ISD")?.Count() ?? 0,
                        TotalISDInvoices = PurchaseReg.AnnualPurchaseRegisterDetails.Where(x => x.DeemedExp != "D" && x.TypeOfInwardSupply == "ISD" && x.DocumentType != "CR")?.Count() ?? 0,

                        ReverseCharge = ReverseCharges,
                        TotalInv = (decimal?)(PurchaseReg.AnnualPurchaseRegisterDetails.Where(x => x.DeemedExp != "D" && x.DocumentType != "CR" && x.TypeOfInwardSupply != "ISD")).Sum(s => s.TotalTax),
                        TotalIGST = (decimal?)(PurchaseReg.AnnualPurchaseRegisterDetails.Where(x => x.DeemedExp != "D" && x.DocumentType != "CR" && x.TypeOfInwardSupply != "ISD")).Sum(s => s.Igst),
                        TotalCGST = (decimal?)(PurchaseReg.AnnualPurchaseRegisterDetails.Where(x => x.DeemedExp != "D" && x.DocumentType != "CR" && x.TypeOfInwardSupply != "ISD")).Sum(s => s.Cgst),
                        TotalSGST = (decimal?)(PurchaseReg.AnnualPurchaseRegisterDetails.Where(x => x.DeemedExp != "D" && x.DocumentType != "CR" && x.TypeOfInwardSupply != "ISD")).Sum(s => s.Sgst),

                        CTotalInv = (decimal?)(PurchaseReg.AnnualPurchaseRegisterDetails.Where(x => x.DeemedExp != "D" && x.DocumentType == "CR" && x.TypeOfInwardSupply != "ISD")).Sum(s => s.TotalTax),
                        CIGST = (decimal?)(PurchaseReg.AnnualPurchaseRegisterDetails.Where(x => x.DeemedExp != "D" && x.DocumentType == "CR" && x.TypeOfInwardSupply != "ISD")).Sum(s => s.Igst),
                        CCGST = (decimal?)(PurchaseReg.AnnualPurchaseRegisterDetails.Where(x => x.DeemedExp != "D" && x.DocumentType == "CR" && x.TypeOfInwardSupply != "ISD")).Sum(s => s.Cgst),
                        CSGST = (decimal?)(PurchaseReg.AnnualPurchaseRegisterDetails.Where(x => x.DeemedExp != "D" && x.DocumentType == "CR" && x.TypeOfInwardSupply != "ISD")).Sum(s => s.Sgst),

                        ISDTotalInv = (decimal?)(PurchaseReg.AnnualPurchaseRegisterDetails.Where(x => x.DeemedExp != "D" && x.TypeOfInwardSupply == "ISD" && x.DocumentType != "CR")).Sum(s => s.TotalTax),
                        ISDIGST = (decimal?)(PurchaseReg.AnnualPurchaseRegisterDetails.Where(x => x.DeemedExp != "D" && x.TypeOfInwardSupply == "ISD" && x.DocumentType != "CR")).Sum(s => s.Igst),
                        ISDCGST = (decimal?)(PurchaseReg.AnnualPurchaseRegisterDetails.Where(x => x.DeemedExp != "D" && x.TypeOfInwardSupply == "ISD" && x.DocumentType != "CR")).Sum(s => s.Cgst),
                        ISDSGST = (decimal?)(PurchaseReg.AnnualPurchaseRegisterDetails.Where(x => x.DeemedExp != "D" && x.TypeOfInwardSupply == "ISD" && x.DocumentType != "CR")).Sum(s => s.Sgst)


                    });
                    // The second row is added only if D-marked regular rows (not CR, not ISD) have
                    // a non-zero total of TotalTax, CGST, SGST or IGST. For example, two D
                    // invoices with IGST 10 and -10 and no other tax sum to zero, so no row is
                    // added; the D-marked credit-note and ISD totals are then left out as well.
                    if (PurchaseReg.AnnualPurchaseRegisterDetails.Where(x => x.DeemedExp == "D" && x.DocumentType != "CR" && x.TypeOfInwardSupply != "ISD").Sum(s => s.TotalTax) != 0 || PurchaseReg.AnnualPurchaseRegisterDetails.Where(x => x.DeemedExp == "D" && x.DocumentType != "CR" && x.TypeOfInwardSupply != "ISD").Sum(s => s.Cgst) != 0 || PurchaseReg.AnnualPurchaseRegisterDetails.Where(x => x.DeemedExp == "D" && x.DocumentType != "CR" && x.TypeOfInwardSupply != "ISD").Sum(s => s.Sgst) != 0 || PurchaseReg.AnnualPurchaseRegisterDetails.Where(x => x.DeemedExp == "D" && x.DocumentType != "CR" && x.TypeOfInwardSupply != "ISD").Sum(s => s.Igst) != 0)
                    {
                        // Same three-way split as the first row, applied to D-marked rows.
                        // ReverseCharge is not set on this row.
                        TotalSummary.Add(new ReconciliationSmryModel
                        {
                            TotalInvoices = PurchaseReg?.AnnualPurchaseRegisterDetails.Where(x => x.DeemedExp == "D" && x.DocumentType != "CR" && x.TypeOfInwardSupply != "ISD")?.Count() ?? 0,
                            TotalCDNInvoices = PurchaseReg.AnnualPurchaseRegisterDetails.Where(x => x.DeemedExp == "D" && x.DocumentType == "CR" && x.TypeOfInwardSupply != "ISD")?.Count() ?? 0,
                            TotalISDInvoices = PurchaseReg.AnnualPurchaseRegisterDetails.Where(x => x.DeemedExp == "D" && x.TypeOfInwardSupply == "ISD" && x.DocumentType != "CR")?.Count() ?? 0,

                            TotalInv = (decimal?)(PurchaseReg.AnnualPurchaseRegisterDetails.Where(x => x.DeemedExp == "D" && x.DocumentType != "CR" && x.TypeOfInwardSupply != "ISD")).Sum(s => s.TotalTax),
                            TotalIGST = (decimal?)(PurchaseReg.AnnualPurchaseRegisterDetails.Where(x => x.DeemedExp == "D" && x.DocumentType != "CR" && x.TypeOfInwardSupply != "ISD")).Sum(s => s.Igst),
                            TotalCGST = (decimal?)(PurchaseReg.AnnualPurchaseRegisterDetails.Where(x => x.DeemedExp == "D" && x.DocumentType != "CR" && x.TypeOfInwardSupply != "ISD")).Sum(s => s.Cgst),
                            TotalSGST = (decimal?)(PurchaseReg.AnnualPurchaseRegisterDetails.Where(x => x.DeemedExp == "D" && x.DocumentType != "CR" && x.TypeOfInwardSupply != "ISD")).Sum(s => s.Sgst),

                            CTotalInv = (decimal?)(PurchaseReg.AnnualPurchaseRegisterDetails.Where(x => x.DeemedExp == "D" && x.DocumentType == "CR" && x.TypeOfInwardSupply != "ISD")).Sum(s => s.TotalTax),
                            CIGST = (decimal?)(PurchaseReg.AnnualPurchaseRegisterDetails.Where(x => x.DeemedExp == "D" && x.DocumentType == "CR" && x.TypeOfInwardSupply != "ISD")).Sum(s => s.Igst),
                            CCGST = (decimal?)(PurchaseReg.AnnualPurchaseRegisterDetails.Where(x => x.DeemedExp == "D" && x.DocumentType == "CR" && x.TypeOfInwardSupply != "ISD")).Sum(s => s.Cgst),
                            CSGST = (decimal?)(PurchaseReg.AnnualPurchaseRegisterDetails.Where(x => x.DeemedExp == "D" && x.DocumentType == "CR" && x.TypeOfInwardSupply != "ISD")).Sum(s => s.Sgst),

                            ISDTotalInv = (decimal?)(PurchaseReg.AnnualPurchaseRegisterDetails.Where(x => x.DeemedExp == "D" && x.TypeOfInwardSupply == "ISD" && x.DocumentType != "CR")).Sum(s => s.TotalTax),
                            ISDIGST = (decimal?)(PurchaseReg.AnnualPurchaseRegisterDetails.Where(x => x.DeemedExp == "D" && x.TypeOfInwardSupply == "ISD" && x.DocumentType != "CR")).Sum(s => s.Igst),
                            ISDCGST = (decimal?)(PurchaseReg.AnnualPurchaseRegisterDetails.Where(x => x.DeemedExp == "D" && x.TypeOfInwardSupply == "ISD" && x.DocumentType != "CR")).Sum(s => s.Cgst),
                            ISDSGST = (decimal?)(PurchaseReg.AnnualPurchaseRegisterDetails.Where(x => x.DeemedExp == "D" && x.TypeOfInwardSupply == "ISD" && x.DocumentType != "CR")).Sum(s => s.Sgst)

                        });


                    }

                }
            });
        }
        /// <summary>
        /// Exceptions thrown inside LoadSummary surface at this await and are logged.
        /// </summary>
        private async void btnRefreshSummary_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                await LoadSummary();
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }
        /// <summary>
        /// Marks rows that share a document number, supplier GSTIN and document type with at least
        /// one other row, then groups the grid so those rows stand out.
        /// </summary>
        private async void btnCheckForDuplicate_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // When there is no data, nothing is marked. InProgress is still set to false at
                // the end, outside the try.
                if (DataSource != null && DataSource.AnnualPurchaseRegisterDetails != null)
                {
                    InProgress = true;
                    bool blnValid = true;
                    ProgressPanel.progressText = "Checking duplicate invoice...";
                    await Task.Delay(20);
                    // Every row rescans the whole list, so the work grows with the square of the
                    // row count. Values are compared exactly, with no trimming or case folding.
                    foreach (var item in DataSource.AnnualPurchaseRegisterDetails)
                    {
                        // Count > 1 means the row matches itself and at least one other. For
                        // example, two rows "INV-1"/same GSTIN/"INVOICE" both get "Y", while a
                        // third row with a different number gets "".
                        if (DataSource?.AnnualPurchaseRegisterDetails?.Where(x => x.DocumentNumber == item.DocumentNumber && x.SupplierGstin == item.SupplierGstin && x.DocumentType == item.DocumentType)?.Count() > 1)
                        {
                            item.DuplicateInvFlag = "Y";
                            blnValid = false;
                        }
                        else
                        {
                            // Clears any flag set by an earlier run, so rows that were edited
                            // since then drop out of the duplicate group.
                            item.DuplicateInvFlag = "";
                        }

                    }
                    if (!blnValid)
                    {
                        // Groups are shown collapsed, grouped only by the duplicate flag; then
                        // only the last group in the view is expanded.
                        sfAnnualPurchaseReg.ShowGroupDropArea = true;
                        sfAnnualPurchaseReg.AutoExpandGroups = false;
                        sfAnnualPurchaseReg.GroupColumnDescriptions.Clear();
                        sfAnnualPurchaseReg.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "DuplicateInvFlag" });
                        Syncfusion.Data.Group group = null;
                        group = sfAnnualPurchaseReg.View.Groups[sfAnnualPurchaseReg.View.Groups.Count - 1] as Syncfusion.Data.Group;
                        sfAnnualPurchaseReg.ExpandGroup(group);
                    }
                    else
                    {
                        // Without duplicates, grouping is removed and the grid returns to a flat
                        // list.
                        sfAnnualPurchaseReg.GroupColumnDescriptions.Clear();

                    }

                }
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
            InProgress = false;
        }
        #endregion




    }
}
