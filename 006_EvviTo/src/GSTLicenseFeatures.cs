namespace EvviTo
{
    /// <summary>
    /// The features a licence grants, read from the licence's FE field (JSON): the number of
    /// transactions it allows.
    /// </summary>
    public class GSTLicenseFeatures
    {
        public int NoOfTransaction { get; set; }
    }
}
