namespace TaxProCommon
{
    /// <summary>
    /// GST constants the reports fall back on: the state code used as place of supply when a
    /// document carries none (Gujarat, 24, as the annual GSTR-2A export names it).
    /// </summary>
    public static class GSTCOMMON
    {
        public static class StateCodes
        {
            public const string Gujarat = "24";
        }
    }
}
