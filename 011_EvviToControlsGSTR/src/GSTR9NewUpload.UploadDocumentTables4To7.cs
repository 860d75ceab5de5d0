/*
 * Uploads GSTR-9 tables 4 to 7 from the upload button's click handler. For each supplier in the
 * B2B invoice, amended B2B invoice, credit/debit note and amended credit/debit note lists held by
 * _getFiledReturnAndApiIntegration, it runs a taxpayer search by GSTIN on a worker thread. When a
 * search succeeds, it saves the supplier's GSTIN, state and name as a new GSTIN master row. The
 * four tables run one after another, and every search is awaited before the next, so all service
 * calls are strictly sequential. One search request object is shared by all four loops, and the
 * loading indicator is shown for the whole run.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Shapes;
using Syncfusion.Data;
using Syncfusion.Windows.Controls.Grid;
using EvviTo.API;
using EvviTo.Core;
using EvviTo.Core.ClientSideModel;
using EvviTo.Core.SharedModel.IntegrationModels.Gstr1;
using EvviTo.Core.GenericModel;
using static EvviTo.Core.Gstr9;
using static EvviTo.Core.SharedModel;
using EvviTo.Core.SharedModel.JsonModels.Gstr9;
using EvviTo.Core.SharedModel.SaveModels.Gstr9;
using EvviTo.Core.ViewModel;
using EvviTo.Core.ViewModel.Api;
using EvviTo.Core.ViewModel.Third_party_reports;
using EvviTo.Core.ViewModel.API;
using EvviTo.Core.SharedModel.IntegrationModels.Gstr7;
using EvviTo.Core.ViewModel.Shared;
using EvviTo.Core.Gstr8;
using Syncfusion.XlsIO;
using EvviTo.Core.Extenders;
using Syncfusion.UI.Xaml.Grid;
using AdvGrid.Converters;
using EvviTo.Core.Interfaces;
using EvviTo.Core.Enums;
using EvviTo.Log;
using EvviTo.Controls.Common;
using EvviTo.Core.ApiModel;
using System.IO;
using Path = System.IO.Path;
using System.Windows.Resources;
using Screen = System.Windows.Forms.Screen;
using Syncfusion.DocIO.DLS;
using Syncfusion.DocToPDFConverter;
using Syncfusion.Pdf;
using Syncfusion.SfGridConverter;
using Syncfusion.Windows.PdfViewer;
using Syncfusion.XlsIO.Implementation.PivotAnalysis;
using EvviTo.Core.ApiModel.Get2A;
using EvviTo.Core.GSTR.Gstr8;
using EvviTo.Core.SharedModel.IntegrationModels.Gstr2AModels;
using EvviTo.Core.SharedModel.SaveModels.Gstr8;
using EvviTo.Core.SharedModel.SaveModels.Gstr10;
using EvviTo.Core.SharedModel.SaveModels.Gstr2Reconcilation;
using EvviTo.Core.SharedModel.SaveModels.Gstr6A;
using EvviTo.Core.SharedModel.SaveModels.Gstr7;
using EvviTo.Core.SugarEntities;
namespace EvviTo.Controls.GSTR
{
    public partial class GSTR9NewUpload : ApiUCBase
    {
        #region Events

        /// <summary>
        /// Each table has two steps: a loop that searches and registers suppliers, then a block
        /// that maps invoice or note line items into GSTR9New requests for the GSTR9 service's
        /// DescribeTable. The mapping block runs only when resultDetailsGetTableData4_B2b is
        /// non-null.
        /// </summary>
        private async void BtnUploadDocument_OnClick(object sender, RoutedEventArgs e)
        {

            // Shown before the first await so the control looks busy while the searches run. It is
            // cleared only at the end of the method.
            Loading(true);
            #region Table 4
            // This one request object is reused for every search in all four tables, and only
            // SearchText changes per supplier. Each search is awaited before the next assignment,
            // so the lambda passed to Task.Run never sees the object change mid-search.
            var getTableData4_B2b = new SearchTaxpayer();
            // Starts as null, and the four mapping blocks below test it before doing anything.
            TxnRespWithObj<SearchTaxPayer> resultDetailsGetTableData4_B2b = null;
            // _getFiledReturnAndApiIntegration, Table4Details and its B2BInvoices must be non-null
            // here, because foreach dereferences them directly. A GSTIN that appears on several
            // invoices is searched and saved once per invoice, not once per supplier.
            foreach (var item in _getFiledReturnAndApiIntegration.Table4Details.B2BInvoices)
            {

                getTableData4_B2b.SupplierTable = "strictgrid";
                getTableData4_B2b.SupplierGlobalSearch = true;
                getTableData4_B2b.SearchText = item.SupplierGstin;
                // Task.Run moves the synchronous search off the UI thread. The await then resumes
                // on the WPF dispatcher, so the save calls that follow run on the UI thread.
                var resultgetTableData4_B2b = await Task.Run(() => _serviceFactory.OutwardSettings().SearchTaxPayer(getTableData4_B2b));
                // A failed search skips the supplier without any message or log entry, and the
                // loop moves on to the next invoice.
                if (resultgetTableData4_B2b.Success)
                {
                    resultgetTableData4_B2b.Obj.OnlyGSTIN = true;
                    resultgetTableData4_B2b.Obj.IsSupplierSearch = true;
                    // Each saved row takes a fresh Id from the cnsNewGSTINDetails counter, cast to
                    // int, and is marked as type GSTIN. For example, if three of five invoices
                    // match, three numbers are used and three rows are saved.
                    var row = new NewGSTINStateMasterList() { GSTIN = item.SupplierGstin, State = item.SupplierState, TradeName = item.SupplierName, Type = GSTNInvoice.GSTIN, Id = (int)_serviceFactory.GenericService().GetNextNumber(GenericService.cnsNewGSTINDetails) };
                    // Runs synchronously on the UI thread, and its return value is not checked.
                    _serviceFactory.OutwardSettings().SaveNewGSTINDetails(row);
                }

            }

            if (resultDetailsGetTableData4_B2b != null)
            {
                foreach (var item in resultDetailsGetTableData4_B2b.Obj.B2BInvoices)
                {
                    // Copies the supplier and invoice type, then turns each line item into an
                    // ItemDetails. Rate and checksum are copied as they are, and every amount
                    // (integrated, central, state/UT, cess, additional cess, taxable value) is
                    // wrapped in a ValueData.
                    var request = new GSTR9New()
                    {
                        SupplierGstin = item.SupplierGstin,
                        SupplierName = item.SupplierName,
                        InvoiceType = item.InvoiceType,
                        ItemDetails = item.ItemDetails.Select(ckk => new ItemDetails
                        {
                            Rate = ckk.Rate,
                            IGST = new ValueData(ckk.IntegratedTaxAmount),
                            CGST = new ValueData(ckk.CentralTaxAmount),
                            SGST = new ValueData(ckk.StateUTTaxAmount),
                            CESS = new ValueData(ckk.CessAmount),
                            ADVCESS = new ValueData(ckk.AdditionalCessAmount),
                            TaxableValue = new ValueData(ckk.TaxableValue),
                            CheckSum = ckk.CheckSum,
                        }).ToList(),

                    };
                    // The section constant is held as a string, so int.Parse turns it into the
                    // numeric section the GSTR9 service expects. A non-numeric constant would
                    // throw here.
                    _serviceFactory.GSTR9().DescribeTable(int.Parse(GSTR9.SectionNo_4aOutwardtaxablesupplies), request);
                }
            }
            #endregion



            #region Table 5

            // Repeats the table 4 search-and-register steps for the amended B2B invoice list. The
            // same request object is reused, so its three fields are set again for each supplier.
            foreach (var item in _getFiledReturnAndApiIntegration.Table5Details.B2BAInvoices)
            {

                getTableData4_B2b.SupplierTable = "strictgrid";
                getTableData4_B2b.SupplierGlobalSearch = true;
                getTableData4_B2b.SearchText = item.SupplierGstin;
                var resultgetTableData4_B2b = await Task.Run(() => _serviceFactory.OutwardSettings().SearchTaxPayer(getTableData4_B2b));
                if (resultgetTableData4_B2b.Success)
                {
                    resultgetTableData4_B2b.Obj.OnlyGSTIN = true;
                    resultgetTableData4_B2b.Obj.IsSupplierSearch = true;
                    var row = new NewGSTINStateMasterList() { GSTIN = item.SupplierGstin, State = item.SupplierState, TradeName = item.SupplierName, Type = GSTNInvoice.GSTIN, Id = (int)_serviceFactory.GenericService().GetNextNumber(GenericService.cnsNewGSTINDetails) };
                    _serviceFactory.OutwardSettings().SaveNewGSTINDetails(row);
                }
            }
            // Same guard and line-item mapping as the table 4 block.
            if (resultDetailsGetTableData4_B2b != null)
            {
                foreach (var item in resultDetailsGetTableData4_B2b.Obj.B2BInvoices)
                {
                    var request = new GSTR9New()
                    {
                        SupplierGstin = item.SupplierGstin,
                        SupplierName = item.SupplierName,
                        InvoiceType = item.InvoiceType,
                        ItemDetails = item.ItemDetails.Select(ckk => new ItemDetails
                        {
                            Rate = ckk.Rate,
                            IGST = new ValueData(ckk.IntegratedTaxAmount),
                            CGST = new ValueData(ckk.CentralTaxAmount),
                            SGST = new ValueData(ckk.StateUTTaxAmount),
                            CESS = new ValueData(ckk.CessAmount),
                            ADVCESS = new ValueData(ckk.AdditionalCessAmount),
                            TaxableValue = new ValueData(ckk.TaxableValue),
                            CheckSum = ckk.CheckSum,
                        }).ToList(),

                    };
                    _serviceFactory.GSTR9().DescribeTable(int.Parse(GSTR9.SectionNo_4aOutwardtaxablesupplies), request);
                }
            }
            #endregion

            #region Table 6

            // Repeats the search-and-register steps for the credit/debit note list, which must
            // also be non-null.
            foreach (var item in _getFiledReturnAndApiIntegration.Table6Details.CreditDebitNotes)
            {

                getTableData4_B2b.SupplierTable = "strictgrid";
                getTableData4_B2b.SupplierGlobalSearch = true;
                getTableData4_B2b.SearchText = item.SupplierGstin;
                var resultgetTableData4_B2b = await Task.Run(() => _serviceFactory.OutwardSettings().SearchTaxPayer(getTableData4_B2b));
                if (resultgetTableData4_B2b.Success)
                {
                    resultgetTableData4_B2b.Obj.OnlyGSTIN = true;
                    resultgetTableData4_B2b.Obj.IsSupplierSearch = true;
                    var row = new NewGSTINStateMasterList() { GSTIN = item.SupplierGstin, State = item.SupplierState, TradeName = item.SupplierName, Type = GSTNInvoice.GSTIN, Id = (int)_serviceFactory.GenericService().GetNextNumber(GenericService.cnsNewGSTINDetails) };
                    _serviceFactory.OutwardSettings().SaveNewGSTINDetails(row);
                }
            }
            if (resultDetailsGetTableData4_B2b != null)
            {
                foreach (var item in resultDetailsGetTableData4_B2b.Obj.B2BInvoices)
                {
                    // Besides the fields copied for invoices, a note carries its type and both the
                    // GSTR-1 and GSTR-9 note numbers and dates.
                    var request = new GSTR9New()
                    {
                        SupplierGstin = item.SupplierGstin,
                        SupplierName = item.SupplierName,
                        InvoiceType = item.InvoiceType,
                        NoteDateInGSTR1 = item.InvDateInGSTR1.TryConDouble(),
                        NoteDateInGSTR9 = item.InvDateInGSTR9.TryConDouble(),
                        NoteNoInGSTR1 = item.InvNoInGSTR1.ToString(),
                        NoteNoInGSTR9 = item.InvNoInGSTR9.ToString(),
                        NoteType = item.Type,
                        ItemDetails = item.ItemDetails.Select(ckk => new ItemDetails
                        {
                            Rate = ckk.Rate,
                            IGST = new ValueData(ckk.IntegratedTaxAmount),
                            CGST = new ValueData(ckk.CentralTaxAmount),
                            SGST = new ValueData(ckk.StateUTTaxAmount),
                            CESS = new ValueData(ckk.CessAmount),
                            ADVCESS = new ValueData(ckk.AdditionalCessAmount),
                            TaxableValue = new ValueData(ckk.TaxableValue),
                            CheckSum = ckk.CheckSum,
                        }).ToList(),


                    };
                    _serviceFactory.GSTR9().DescribeTable(int.Parse(GSTR9.SectionNo_4aOutwardtaxablesupplies), request);
                }
            }
            #endregion

            #region Table 7

            // Repeats the search-and-register steps for the amended credit/debit note list.
            foreach (var item in _getFiledReturnAndApiIntegration.Table7Details.CreditDebitNotesAmended)
            {

                getTableData4_B2b.SupplierTable = "strictgrid";
                getTableData4_B2b.SupplierGlobalSearch = true;
                getTableData4_B2b.SearchText = item.SupplierGstin;
                var resultgetTableData4_B2b = await Task.Run(() => _serviceFactory.OutwardSettings().SearchTaxPayer(getTableData4_B2b));
                if (resultgetTableData4_B2b.Success)
                {
                    resultgetTableData4_B2b.Obj.OnlyGSTIN = true;
                    resultgetTableData4_B2b.Obj.IsSupplierSearch = true;
                    var row = new NewGSTINStateMasterList() { GSTIN = item.SupplierGstin, State = item.SupplierState, TradeName = item.SupplierName, Type = GSTNInvoice.GSTIN, Id = (int)_serviceFactory.GenericService().GetNextNumber(GenericService.cnsNewGSTINDetails) };
                    _serviceFactory.OutwardSettings().SaveNewGSTINDetails(row);
                }
            }
            if (resultDetailsGetTableData4_B2b != null)
            {
                foreach (var item in resultDetailsGetTableData4_B2b.Obj.B2BInvoices)
                {
                    // Builds the same note-shaped request as in table 6, including note type,
                    // numbers and dates.
                    var request = new GSTR9New()
                    {
                        SupplierGstin = item.SupplierGstin,
                        SupplierName = item.SupplierName,
                        InvoiceType = item.InvoiceType,
                        NoteDateInGSTR1 = item.InvDateInGSTR1.TryConDouble(),
                        NoteDateInGSTR9 = item.InvDateInGSTR9.TryConDouble(),
                        NoteNoInGSTR1 = item.InvNoInGSTR1.ToString(),
                        NoteNoInGSTR9 = item.InvNoInGSTR9.ToString(),
                        NoteType = item.Type,
                        ItemDetails = item.ItemDetails.Select(ckk => new ItemDetails
                        {
                            Rate = ckk.Rate,
                            IGST = new ValueData(ckk.IntegratedTaxAmount),
                            CGST = new ValueData(ckk.CentralTaxAmount),
                            SGST = new ValueData(ckk.StateUTTaxAmount),
                            CESS = new ValueData(ckk.CessAmount),
                            ADVCESS = new ValueData(ckk.AdditionalCessAmount),
                            TaxableValue = new ValueData(ckk.TaxableValue),
                            CheckSum = ckk.CheckSum,
                        }).ToList(),
                    };
                    _serviceFactory.GSTR9().DescribeTable(int.Parse(GSTR9.SectionNo_4aOutwardtaxablesupplies), request);
                }
            }
            #endregion

            // Reached only after all four tables finish without an exception. An exception from
            // any awaited search or save leaves the indicator showing.
            Loading(false);

        }

        #endregion
    }
}
