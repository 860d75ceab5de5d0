namespace EvviTo.JsonModels
{
    /// <summary>
    /// Filing preference to save: financial year ("2017-18"), GSTIN, quarter and preference
    /// ("M" monthly / "Q" quarterly).
    /// </summary>
    public class SavePreferenceJson
    {
        public string fy { get; set; }
        public string gstin { get; set; }
        public string quarter { get; set; }
        public string preference { get; set; }
    }
}
