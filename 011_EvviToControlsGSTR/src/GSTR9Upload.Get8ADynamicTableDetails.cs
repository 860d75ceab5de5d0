/*
 * Downloads Table 8A for FilingPeriod, converts it into Table8ADetails, and returns it in a
 * success-or-failure envelope. A single-part reply is converted directly, and a multi-part reply
 * is converted from its combined JSON. Either way the GSTIN argument and the period are stamped
 * onto the JSON before conversion. Multi-part replies are then checked for a second part that
 * carries excess invoices.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using EvviTo.API;
using EvviTo.Controls.Common;
using EvviTo.Core;
using EvviTo.JsonModels;
using static EvviTo.Core.Gstr9;

namespace EvviTo.Controls.GSTR
{
    // Table 8A download written against another program's API layer (Gstr9Api,
    // DataConvertionFromJSONModel and IsWaitCursor exist nowhere in this project); nothing calls it.
    // Moved here from GSTR9Upload.DependencyProperties.cs so that file builds; kept out of the build.
    public partial class GSTR9Upload
    {
        /// <summary>
        /// DownLoad of Table 8A details
        /// </summary>
        /// <param name="ApiSession"> Api Session</param>
        /// <param name="GSTIN"> GSTIN of the taxpayer</param>
        public async Task<TxnRespWithObj<Gstr9.Get8ADetails>> Get8ADynamicTableDetails(APISession ApiSession, string GSTIN)
        {
            // The result starts as a success; only an API failure or a duplicate part turns it
            // false.
            TxnRespWithObj<Gstr9.Get8ADetails> Get8AInfo = new TxnRespWithObj<Gstr9.Get8ADetails>()
            { IsSuccess = true, TxnOutcome = "" };
            int iDuplicateCount = 0;
            int iCount = 0;
            ProgressPanel.progressText = "Requesting 8A  Data...";

            // The period comes from the FilingPeriod field; GSTIN is only copied onto the reply.
            TxnRespWithObjAndMultipleFileDetail<GSTR9Get8ADetailsJson> IsSucssCall = await Gstr9Api.Gstr9Get8ADetailsAsync(ApiSession, FilingPeriod);

            if (IsSucssCall.IsSuccess)
            {
                iCount = 0;
                Get8AInfo.TxnOutcome = "Get / Download 8A Data.";
                if (IsSucssCall.IsMultipleFiles)
                {
                    IsSucssCall.Combined_JSON.gstin = GSTIN;
                    IsSucssCall.Combined_JSON.ret_period = FilingPeriod;
                    Table8ADetails = DataConvertionFromJSONModel.Combined_Table8AGSTR9(IsSucssCall.Combined_JSON, DataSource);

                    Get8AInfo.TxnOutcome = "Get / Download 8A Data.";
                    // The converted data is assigned before the duplicate check, so RespObj stays
                    // filled even when IsSuccess later becomes false.
                    Get8AInfo.RespObj = Table8ADetails;
                   
                    // Parts whose TotalExcessInvoice is null are skipped, and the check runs only
                    // when two or more remain. E.g. parts with 0, 5 and null leave two parts; the
                    // first only sets success, and the second (5 > 0) raises the warning and stops
                    // the loop. Had it been 0, no warning would appear.
                    if (IsSucssCall.MultipleRespObj.Where(x => x.TotalExcessInvoice != null).Count() > 1)
                    {
                        foreach (var item in IsSucssCall.MultipleRespObj.Where(x => x.TotalExcessInvoice != null))
                        {
                            if (iCount > 0)
                            {
                                if (item.TotalExcessInvoice > 0)
                                {
                                    if (MessageBox.Show("Duplicate 8A Data Downloaded for this Period. You may discard one data", "Galreren GST", MessageBoxButton.OK, MessageBoxImage.Warning) == MessageBoxResult.OK)
                                    {
                                        iDuplicateCount += 1;
                                        // After the warning, the API's outcome text replaces the
                                        // download message, and the busy indicators are cleared
                                        // before the loop exits.
                                        Get8AInfo.IsSuccess = false;
                                        Get8AInfo.TxnOutcome = IsSucssCall.TxnOutcome;
                                        IsWaitCursor = false;
                                        ProgressPanel.IsBusy = false;
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                Get8AInfo.IsSuccess = true;
                            }

                            if(iDuplicateCount==1)
                            { 
                                break;
                            }
                            iCount += 1;
                        }
                    }
                }
                else
                {
                    // For a single part the GSTIN and period are stamped on RespObj instead of the
                    // combined JSON.
                    IsSucssCall.RespObj.gstin = GSTIN;
                    IsSucssCall.RespObj.ret_period = FilingPeriod;

                    Table8ADetails = DataConvertionFromJSONModel.Table8AGSTR9(IsSucssCall.RespObj, DataSource);
                    Get8AInfo.TxnOutcome = "Get / Download 8A Data.";
                    Get8AInfo.RespObj = Table8ADetails;
                }
            }

            else
            {
                // On failure RespObj is left unset, Table8ADetails is not touched, and the API's
                // outcome text is passed through.
                Get8AInfo.IsSuccess = false;
                Get8AInfo.TxnOutcome = IsSucssCall.TxnOutcome;
            }
            return Get8AInfo;
        }
    }
}
