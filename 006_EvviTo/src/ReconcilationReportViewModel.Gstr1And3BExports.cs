/*
 * Builds Excel reports from annual GSTR-1, GSTR-1A and GSTR-3B data for the current GST number and
 * opens each finished file. Each export reads the export folder from the application resources,
 * builds a timestamped file name, and fetches DataTables from Provider. It adds each table as a
 * sheet through a new EvviToDBHelper, writes the workbook with ExportToExcel, then opens it or
 * shows an error. The GSTR-3B export also reads filing-frequency settings, asks the user to
 * confirm counts in a dialog, and adds state, assessee and order columns before export.
 */
using EvviTo.API;
using System;
using System.ComponentModel;
using System.Data;

namespace EvviTo
{
    public partial class ReconcilationReportViewModel : Workspace, INotifyPropertyChanged
    {
        #region GSTR-1 Export To Excel        
        /// <summary>
        /// Detailed GSTR-1 export: the summary table becomes the first sheet, and the detail table
        /// goes into a "Detail" sheet built from an embedded template, with 16 and 5 passed to the
        /// helper as they stand.
        /// </summary>
        public async void AnnualGSTR1DataExportToExcel()
        {
            string Currentpath = System.Windows.Application.Current.Resources["ExportDownloadPath"].ToString();
            // The "hh" specifier is a 12-hour clock with no AM/PM marker, so the suffix holds day,
            // month, year, an hour from 01 to 12, minutes and seconds.
            string GSTR3bFileName = "ERR_BK01(Repot_GSTR1CDN_Log_Detailed Report)_" + System.DateTime.Now.ToString("ddMMyyyyhhmmss");
            // The folder and file name are joined with plain concatenation, so the
            // ExportDownloadPath resource must already end with a path separator.
            string ExcelGSTR3bPath = Currentpath + GSTR3bFileName + ".xlsx";

            DataTable dt = await Provider.Assessee.GetAnnualGSTR1CDNData(page.GstNo);
            // The detail data is fetched even when the summary table turns out to be empty.
            DataTable dtDetail = await Provider.Assessee.GetAnnualGSTR1CDNDetailData(page.GstNo);
            
            // Only the summary table's row count decides whether to export, so an empty detail
            // table is still passed to the helper.
            if (dt.Rows.Count > 0)
            {
                EvviToDBHelper dBHelper = new EvviToDBHelper();
                // Sheets are added in call order, so the summary sheet comes before "Detail".
                dBHelper.CreateExceworkbook(dt);

                var SheetNameArrayDetail = new[] { "Detail" };
                dBHelper.CreateExceworkbook(dtDetail, null, SheetNameArrayDetail, "EvviTo.XlsxTemplate.ErrorReport_BK01_CDN_Report_Detailed.xlsx", 16, 5);

                // ExportToExcel returns a bool, and on true the shell opens the file in the
                // application registered for .xlsx.
                if (dBHelper.ExportToExcel(ExcelGSTR3bPath))
                {
                    System.Diagnostics.Process.Start(ExcelGSTR3bPath);
                }
                else
                    TaxProMessageBox.Show("Something went wrong");

            }
            else
            {
                NoDataMessage();
            }
        }
        #endregion

        #region GSTR-1A Export To Excel        
        /// <summary>
        /// Same flow as the GSTR-1 detailed export, but it reads the GSTR-1A tables and uses the
        /// BK01A detail template.
        /// </summary>
        public async void AnnualGSTR1ADataExportToExcel()
        {
            string Currentpath = System.Windows.Application.Current.Resources["ExportDownloadPath"].ToString();
            string GSTR3bFileName = "ERR_BK01(Repot_GSTR1ACDN_Log_Detailed Report)_" + System.DateTime.Now.ToString("ddMMyyyyhhmmss");
            string ExcelGSTR3bPath = Currentpath + GSTR3bFileName + ".xlsx";

            DataTable dt = await Provider.Assessee.GetAnnualGSTR1ACDNData(page.GstNo);
            DataTable dtDetail = await Provider.Assessee.GetAnnualGSTR1ACDNDetailData(page.GstNo);

            if (dt.Rows.Count > 0)
            {
                EvviToDBHelper dBHelper = new EvviToDBHelper();
                dBHelper.CreateExceworkbook(dt);

                var SheetNameArrayDetail = new[] { "Detail" };
                dBHelper.CreateExceworkbook(dtDetail, null, SheetNameArrayDetail, "EvviTo.XlsxTemplate.ErrorReport_BK01A_CDN_Report_Detailed.xlsx", 16, 5);

                if (dBHelper.ExportToExcel(ExcelGSTR3bPath))
                {
                    System.Diagnostics.Process.Start(ExcelGSTR3bPath);
                }
                else
                    TaxProMessageBox.Show("Something went wrong");

            }
            else
            {
                NoDataMessage();
            }
        }
        #endregion

        #region GSTR-1 Summary Export To Excel        
        /// <summary>
        /// Summary-only export: it makes one query and writes one sheet, with no detail table or
        /// template.
        /// </summary>
        public async void AnnualGSTR1SummaryDataExportToExcel()
        {
            string Currentpath = System.Windows.Application.Current.Resources["ExportDownloadPath"].ToString();
            string GSTR3bFileName = "ERR_BK02(Repot_GSTR1CDN_Log_Summary Report)_" + System.DateTime.Now.ToString("ddMMyyyyhhmmss");
            string ExcelGSTR3bPath = Currentpath + GSTR3bFileName + ".xlsx";

            DataTable dt = await Provider.Assessee.GetAnnualGSTR1CDNData(page.GstNo);

            if (dt.Rows.Count > 0)
            {
                EvviToDBHelper dBHelper = new EvviToDBHelper();
                dBHelper.CreateExceworkbook(dt);

                if (dBHelper.ExportToExcel(ExcelGSTR3bPath))
                {
                    System.Diagnostics.Process.Start(ExcelGSTR3bPath);
                }
                else
                    TaxProMessageBox.Show("Something went wrong");

            }
            else
            {
                NoDataMessage();
            }
        }
        #endregion

        #region GSTR-1A Summary Export To Excel        
        /// <summary>
        /// GSTR-1A counterpart of the summary export, reading the GSTR-1A table into a single
        /// sheet.
        /// </summary>
        public async void AnnualGSTR1ASummaryDataExportToExcel()
        {
            string Currentpath = System.Windows.Application.Current.Resources["ExportDownloadPath"].ToString();
            string GSTR3bFileName = "ERR_BK02(Repot_GSTR1ACDN_Log_Summary Report)_" + System.DateTime.Now.ToString("ddMMyyyyhhmmss");
            string ExcelGSTR3bPath = Currentpath + GSTR3bFileName + ".xlsx";

            DataTable dt = await Provider.Assessee.GetAnnualGSTR1ACDNData(page.GstNo);

            if (dt.Rows.Count > 0)
            {
                EvviToDBHelper dBHelper = new EvviToDBHelper();
                dBHelper.CreateExceworkbook(dt);

                if (dBHelper.ExportToExcel(ExcelGSTR3bPath))
                {
                    System.Diagnostics.Process.Start(ExcelGSTR3bPath);
                }
                else
                    TaxProMessageBox.Show("Something went wrong");
            }
            else
            {
                NoDataMessage();
            }
        }
        #endregion

        #region GSTR-3B Advance Report Export To Excel

        /// <summary>
        /// Bulk-email advance report: it reads filing frequency, shows import counts for
        /// confirmation, then fetches export tables and adds state, assessee and order columns. It
        /// writes at most two sheets.
        /// </summary>
        public async void AnnualGSTR3BDataAdvanceReportExportToExcel()
        {
            #region Below code is to get the Filing Frequency of Assessee.
            int CalFilingFrequency;
            int CalYearlyFilingFrequency;

            // The first two characters of the GST number are parsed as the state code and cast to
            // the enum. int.Parse throws if they are not digits, while a number with no matching
            // member still casts.
            StateListEnum State = (StateListEnum)int.Parse(page.GstNo.Substring(0, 2));

            //To get the Quarterly Filing Frequency
            EvviTo.API.cfgParamMasterSP ConfigureValue = await Provider.Common.GetConfiguration(ConstantStore.QtrlyFiling);
            // A missing quarterly setting falls back to 1, and Int32.Parse throws if paramValue is
            // not numeric.
            if (ConfigureValue != null)
                CalFilingFrequency = Int32.Parse(ConfigureValue.paramValue);
            else
                CalFilingFrequency = 1;

            //To get the Yearly Filing Frequency
            EvviTo.API.cfgParamMasterSP QtrlyFiling = await Provider.Common.GetConfiguration(ConstantStore.YearlyFiling);
            // Despite the variable name, this holds the yearly setting, which also falls back to 1
            // when absent.
            if (QtrlyFiling != null)
                CalYearlyFilingFrequency = Int32.Parse(QtrlyFiling.paramValue);
            else
                CalYearlyFilingFrequency = 1;
            #endregion

            DataSet ds = null;
            // The assessee record supplies the name written into every exported row.
            AssesseeOldData assesseeOldData = await Provider.Assessee.GetAssessee(page.GstNo);

            string Currentpath = System.Windows.Application.Current.Resources["ExportDownloadPath"].ToString();
            string GSTR2BFileName = "BK08_Notice_Booster_LateFilingFees_" + System.DateTime.Now.ToString("ddMMyyyyhhmmss");
            string ExcelGSTR2BPath = Currentpath + GSTR2BFileName + ".xlsx";

            // The first row of the first table carries the totals shown in the confirmation
            // dialog.
            ds = await Provider.EmailImport.GetFilterCount(EvviTo.API.Enums.ReportTypes.AnnualGSTR3B, page.GstNo, GlobalClass.FromYear, GlobalClass.ToYear);

            // When the count query returns no rows, the method ends with no message, unlike the
            // no-data branch further down.
            if (ds.Tables[0].Rows.Count > 0)
            {
                ImportCounts count = new ImportCounts();
                count.TotalData = Convert.ToInt32(ds.Tables[0].Rows[0]["TotalCount"]);
                count.TotalMobile = Convert.ToInt32(ds.Tables[0].Rows[0]["MobileCount"]);
                count.TotalEmail = Convert.ToInt32(ds.Tables[0].Rows[0]["EmailCount"]);
                count.InValidMobile = Convert.ToInt32(ds.Tables[0].Rows[0]["InValidMobile"]);
                count.InValidEmail = Convert.ToInt32(ds.Tables[0].Rows[0]["InValidEmail"]);

                // The modal dialog decides whether to continue and supplies the email and
                // invalid-email choices passed to the export query.
                CBSCountExportData countwindow = new CBSCountExportData(count);
                countwindow.ShowDialog();
                if (countwindow.IsOK)
                {
                    // mDataSet is a field of the view model and is replaced on every run, so it
                    // only holds the tables of the latest export.
                    mDataSet = new System.Data.DataSet();

                    // ds is reused here, and its DataSetName chooses how the tables below are
                    // shaped and which of them become sheets.
                    ds = await Provider.EmailManagementModuleService.Bk08_GetBulkEmailExport(2, page.GstNo, GlobalClass.FromYear, GlobalClass.ToYear, countwindow.EmailAddressType, GlobalClass.fin_id, countwindow.InvalidEmailAddressType);

                    DataTable resultMasterSheet;

                    for (int i = 0; i <= ds.Tables.Count - 1; i++)
                    {
                        resultMasterSheet = new DataTable();
                        resultMasterSheet = ds.Tables[i];

                        // Empty tables are skipped, so a table's index in mDataSet can be lower
                        // than its index in ds.
                        if (resultMasterSheet.Rows.Count > 0)
                        {
                            switch (ds.DataSetName)
                            {
                                case "GSTR3BDataAdvanceReport":
                                    // The order value flips between the first table and the rest.
                                    // With frequency 1, table 0 gets "1" and later tables get "0".
                                    // With any other value, table 0 gets "0" and later tables get
                                    // "1". The column is a string column, so the numbers are
                                    // stored as text.
                                    if (i == 0)
                                    {
                                        resultMasterSheet.Columns.Add("State", typeof(System.String));
                                        resultMasterSheet.Columns.Add("StateID", typeof(System.String));
                                        resultMasterSheet.Columns.Add("AssesseeName", typeof(System.String));
                                        resultMasterSheet.Columns.Add("order", typeof(System.String));

                                        for (int rowCount = 0; rowCount < resultMasterSheet.Rows.Count; rowCount++)
                                        {
                                            resultMasterSheet.Rows[rowCount]["State"] = State.ToDescription();
                                            resultMasterSheet.Rows[rowCount]["StateID"] = State.ToString();
                                            resultMasterSheet.Rows[rowCount]["AssesseeName"] = assesseeOldData.AssesseeName;

                                            resultMasterSheet.Rows[rowCount]["order"] = CalFilingFrequency == 1 ? 1 : 0;
                                        }
                                    }
                                    else
                                    {
                                        resultMasterSheet.Columns.Add("State", typeof(System.String));
                                        resultMasterSheet.Columns.Add("StateID", typeof(System.String));
                                        resultMasterSheet.Columns.Add("AssesseeName", typeof(System.String));
                                        resultMasterSheet.Columns.Add("order", typeof(System.String));

                                        for (int rowCount = 0; rowCount < resultMasterSheet.Rows.Count; rowCount++)
                                        {
                                            resultMasterSheet.Rows[rowCount]["State"] = State.ToDescription();
                                            resultMasterSheet.Rows[rowCount]["StateID"] = State.ToString();
                                            resultMasterSheet.Rows[rowCount]["AssesseeName"] = assesseeOldData.AssesseeName;

                                            resultMasterSheet.Rows[rowCount]["order"] = CalFilingFrequency == 1 ? 0 : 1;
                                        }
                                    }
                                    break;
                            }
                            // A DataTable can belong to only one DataSet, and this one still
                            // belongs to ds, so a copy is added to avoid an ArgumentException.
                            mDataSet.Tables.Add(resultMasterSheet.Copy());
                        }
                    }

                    if (mDataSet.Tables.Count > 0)
                    {
                        EvviToDBHelper dBHelper = new EvviToDBHelper();

                        // Sheets are only added when the set's name is GSTR3BDataAdvanceReport.
                        // For any other name, ExportToExcel is still called on a helper with no
                        // sheets.
                        switch (ds.DataSetName)
                        {
                            case "GSTR3BDataAdvanceReport":
                                dBHelper.CreateExceworkbook(mDataSet.Tables[0]);
                                // At most the first two non-empty tables become sheets, and any
                                // further tables are left out of the workbook.
                                if (mDataSet.Tables.Count > 1)
                                    dBHelper.CreateExceworkbook(mDataSet.Tables[1]);
                                break;
                        }

                        if (dBHelper.ExportToExcel(ExcelGSTR2BPath))
                        {
                            System.Diagnostics.Process.Start(ExcelGSTR2BPath);
                        }
                        else
                            TaxProMessageBox.Show("Something went wrong");
                    }
                    else
                    {
                        // This branch runs when every table returned by the export query was
                        // empty.
                        NoDataMessage();
                    }
                }
            }
        }

        #endregion

    }
}
