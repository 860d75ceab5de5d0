using Newtonsoft.Json;

namespace EvviTo.JsonModels
{
    /// <summary>
    /// Apiworkflow RetType = GSTR10; SubAPIType = RetStatus; 
    /// Code = RS; Description = Return Status; Type = Ret
    /// </summary>
    public class Gstr10ReturnStatusJson
    {
        #region Global
        /// <summary>
        /// Transaction / Error Status
        /// </summary>
        /// <remarks>
        /// ER: Error; P: Processed with Error; PE: Processed; IP: In progress
        /// </remarks>
        public string status_cd { get; set; }

        /// <summary>
        /// Filling Period. Mandatory for PUT, Invalid for GET
        /// </summary>
        /// <remarks>
        /// Format: MMYYYY.Example: 072021
        /// </remarks>
        public string fp { get; set; }

        /// <summary>
        /// Error Report
        /// </summary>
        /// <remarks>
        /// If return status is Error or Processed with Error
        /// </remarks>
        public ErrorReport error_report { get; set; }

        /// <summary>
        /// GSTIN of Taxpayer
        /// </summary>
        public string gstin { get; set; }

        #endregion
        /// <summary>
        /// No members, so any keys under error_report are dropped when read, and the report is
        /// written back as an empty object.
        /// </summary>
        public class ErrorReport
        {
            //Empty
        }
    }
}
