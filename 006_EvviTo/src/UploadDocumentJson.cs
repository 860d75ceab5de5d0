namespace EvviTo
{
    /// <summary>
    /// A document sent to or fetched from the GST portal's document service (DocumentAPI):
    /// content type, base64 content and document name.
    /// </summary>
    public class UploadDocumentJson
    {
        public string ct { get; set; }
        public string data { get; set; }
        public string doc_nam { get; set; }
    }
}
