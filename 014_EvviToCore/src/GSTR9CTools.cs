/*
 * Builds the GSTR9C JSON payload from a Gstr9C object, and does nothing when it is null: audited
 * data is always filled, the signature and certificate only for filing years up to 2020, and
 * document upload details only when no hash is being generated.
 */
using System;
using System.Linq;
using System.Security.Cryptography;

namespace EvviTo.Core
{
    public static partial class GSTR9CTools
    {
        public static void AssignDetailstoJson(Gstr9C gstr9C, JsonModels.GSTR9CJson jGSTR9C, bool IsGenerateHash = false)
        {
            if (gstr9C != null)
            {
                jGSTR9C.gstr9cdata = new JsonModels.GSTR9CJson.GSTR9CData();
                jGSTR9C.gstr9cdata.audited_data = new JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData();
                AssignAuditedData(gstr9C, jGSTR9C.gstr9cdata.audited_data);
                // FilingPeriod must hold a year at characters 2 to 5, so "032020" yields 2020;
                // shorter or non-numeric values make Substring or Convert throw.
                if (Convert.ToInt32(gstr9C.FilingPeriod.Substring(2, 4)) <= 2020)
                {
                    //To Suppress GSTN Error "Certification file not found in Auditor's details"
                    if ((gstr9C?.AuditedSignature ?? "").StartsWith("Hash") == false)
                    {
                        // A signature starting with "Hash" leaves audited_sign unset.
                        jGSTR9C.gstr9cdata.audited_sign = gstr9C?.AuditedSignature ?? "";
                    }
                    jGSTR9C.gstr9cdata.certificate = new JsonModels.GSTR9CJson.GSTR9CData.GSTR9CCertificate();
                    AssignCertificateDetails(gstr9C, jGSTR9C.gstr9cdata.certificate);
                }
                // When IsGenerateHash is true, or there are no documents, dcupdtls stays unset.
                if (IsGenerateHash == false && gstr9C != null && gstr9C.DocumentUploadDetails != null && gstr9C.DocumentUploadDetails.Count() > 0)
                {
                    jGSTR9C.dcupdtls = new JsonModels.GSTR9CJson.GSTR9CDocumentUploadDetails();
                    AssignDocumentUploadData(gstr9C, jGSTR9C.dcupdtls);
                }
            }
        }
    }
}
