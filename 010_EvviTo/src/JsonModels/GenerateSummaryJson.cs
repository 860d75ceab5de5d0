namespace EvviTo.JsonModels
{
    /// <summary>
    /// Request to generate the summary of a return period.
    /// </summary>
    public class GenerateSummaryJson
    {
        public string gstin { get; set; }
        public string rtnprd { get; set; }
    }
}
