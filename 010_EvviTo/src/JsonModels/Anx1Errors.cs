namespace EvviTo.JsonModels
{
    /// <summary>
    /// The error shape the portal attaches at every level of an ANX-1 section (as Anx2Errors
    /// for ANX-2).
    /// </summary>
    public class Anx1Errors
    {
        public string errCd { get; set; }
        public string errMsg { get; set; }
    }
}
