/*
 * Copies filing status from parsed GSTR3 and GSTR3B status JSON into a ReturnStatusModel; only the
 * GSTR3 path records error details.
 */
using System.Collections.ObjectModel;
using EvviTo.JsonModels;

namespace EvviTo.Core
{
    public static class ReturnStatusTools
    {
        public static void ExtractGstr3ReturnStatusFromJSon(Gstr3ReturnStatusJson jGSTR3ReturnStatus, ReturnStatusModel dbReturnStatusModel)
        {
            dbReturnStatusModel.AcknowledgementNo = jGSTR3ReturnStatus.arn_no;
            dbReturnStatusModel.StatusCode = jGSTR3ReturnStatus.status_cd;
            // The error list is replaced rather than appended to, and it always gets exactly one
            // entry tagged "GSTR3", even when error_cd and error_det are null.
            dbReturnStatusModel.ReturnStatusErrorDetails = new ObservableCollection<ReturnStatusModel.ReturnStatusErrorDetail>();
            ReturnStatusModel.ReturnStatusErrorDetail returnStatusErrorDetail = new ReturnStatusModel.ReturnStatusErrorDetail();
            returnStatusErrorDetail.ErrorCode = jGSTR3ReturnStatus.error_cd;
            returnStatusErrorDetail.ErrorMsg = jGSTR3ReturnStatus.error_det;
            returnStatusErrorDetail.SectionName = "GSTR3";
            dbReturnStatusModel.ReturnStatusErrorDetails.Add(returnStatusErrorDetail);
        }
        /// <summary>
        /// Sets only the acknowledgement number and the status code; any existing error details
        /// stay as they are.
        /// </summary>
        public static void ExtractGstr3BReturnStatusFromJSon(Gstr3BReturnStatusJson jGSTR3BReturnStatus, ReturnStatusModel dbReturnStatusModel)
        {
            dbReturnStatusModel.AcknowledgementNo = jGSTR3BReturnStatus.arn_no;
            dbReturnStatusModel.StatusCode = jGSTR3BReturnStatus.status_cd;
        }
    }
}
