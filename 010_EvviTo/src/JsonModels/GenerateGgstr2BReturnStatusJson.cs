namespace EvviTo.JsonModels
{
    /// <summary>
    /// Apiworkflow RetType = G2B; SubAPIType = RetStatus; 
    /// ReturnStatus  Code = GGSTR2BRS; Description = GGSTR2B Return Status; Type = Ret
    /// </summary>
    public class GenerateGgstr2BReturnStatusJson
    {
        /// <summary>
        /// Current status of GGSTR2B generation.
        /// NOT: Not Generated,IP: In Progress,GN: Generated,ER: Error
        /// </summary>
        public string status_cd { get; set; }
        /// <summary>
        /// Error code applicable when status=ER
        /// </summary>
        public string err_cd { get; set; }
        /// <summary>
        /// Error message applicable when status=ER
        /// </summary>
        public string err_msg { get; set; }
    }
}
