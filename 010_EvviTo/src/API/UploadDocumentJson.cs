namespace EvviTo.API
{
    /// <summary>
    /// A document sent to / fetched from the portal's document store: content type, the file as
    /// base64 and its name.
    /// </summary>
    public class UploadDocumentJson
    {
        public string ct { get; set; }
        public string data { get; set; }
        public string doc_nam { get; set; }
    }

    /// <summary>
    /// Body of the GSTR-6 request that has the portal calculate (generate) the ITC to distribute.
    /// </summary>
    public class GenerateITCJson
    {
        public string gstin { get; set; }
        public string ret_period { get; set; }
    }
}
