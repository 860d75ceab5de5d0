

/*
 * Property bag pairing gstin, fp and a string isauditor flag with GSTR9CJson's nested CertData
 * certificate data.
 */
namespace EvviTo.JsonModels
{
    public class GSTR9CGenerateCertificateJson
    {
        public string gstin { get; set; }
        public string fp { get; set; }
        public string isauditor { get; set; }
        public GSTR9CJson.GSTR9CData.GSTR9CCertificate.CertData cert_data { get; set; }
    }
}
