using System;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace EvviTo.API
{
    /// <summary>
    /// The portal's crypto: AES-256 ECB/PKCS7 under the app key, the session key (SEK) and the
    /// per-reply keys (rek/ek), HMAC-SHA256 of the payload, RSA of the app key under the GSTN
    /// public key, and the DSC signatures. Keys travel as Base64 strings.
    /// </summary>
    public static class TPCrypto
    {
        /// <summary>
        /// The GSTN public keys (RSA, as .NET key XML) the app key is encrypted with. The keys are
        /// not part of the program: a setting supplies them.
        /// </summary>
        public static string GstnPublicKeyXml { get; set; }
        public static string GstnSandboxPublicKeyXml { get; set; }

        /// <summary>
        /// The signing certificate (with private key) DSCSign uses: the DSC of the SignID it is
        /// given, from the current user's certificate store.
        /// </summary>
        public static X509Certificate2 DscCertificate { get; set; }

        /// <summary>
        /// The current user's certificate (store My) of the thumbprint or, when none, whose subject
        /// names the id (e.g. the PAN); null when there is none.
        /// </summary>
        public static X509Certificate2 FindDsc(string ThumbprintOrName)
        {
            if (String.IsNullOrEmpty(ThumbprintOrName)) return null;
            using (var Store = new X509Store(StoreName.My, StoreLocation.CurrentUser))
            {
                Store.Open(OpenFlags.ReadOnly);
                var Found = Store.Certificates.Find(X509FindType.FindByThumbprint, ThumbprintOrName, false);
                if (Found.Count == 0) Found = Store.Certificates.Find(X509FindType.FindBySubjectName, ThumbprintOrName, false);
                return Found.Count > 0 ? Found[0] : null;
            }
        }

        /// <summary>A new random 256-bit AES key, Base64.</summary>
        public static string GenAesKey()
        {
            using (var aes = new AesManaged())
            {
                aes.KeySize = 256;
                aes.GenerateKey();
                return Convert.ToBase64String(aes.Key);
            }
        }

        /// <summary>Encrypts a UTF-8 text, result Base64.</summary>
        public static string AesEncryptUTF8(string plainText, string key)
        {
            return Convert.ToBase64String(AesTransform(Encoding.UTF8.GetBytes(plainText), key, true));
        }

        /// <summary>Encrypts the bytes a Base64 text holds, result Base64.</summary>
        public static string AesEncryptBase64(string base64Data, string key)
        {
            return Convert.ToBase64String(AesTransform(Convert.FromBase64String(base64Data), key, true));
        }

        /// <summary>Decrypts Base64 cipher text; the plain bytes come back Base64 (e.g. a key).</summary>
        public static string AesDecryptBase64(string base64Cipher, string key)
        {
            return Convert.ToBase64String(AesTransform(Convert.FromBase64String(base64Cipher), key, false));
        }

        /// <summary>Decrypts Base64 cipher text to a UTF-8 text.</summary>
        public static string AesDecryptBase64ToUTF8(string base64Cipher, string key)
        {
            return Encoding.UTF8.GetString(AesTransform(Convert.FromBase64String(base64Cipher), key, false));
        }

        /// <summary>
        /// Decrypts a reply's data: the plain text is the Base64 of the JSON, returned decoded.
        /// </summary>
        public static string AesDecryptData(string base64Cipher, string key)
        {
            string plain = Encoding.UTF8.GetString(AesTransform(Convert.FromBase64String(base64Cipher), key, false));
            return Encoding.UTF8.GetString(Convert.FromBase64String(plain));
        }

        /// <summary>
        /// Decrypts a downloaded file's content with the token's key (ek).
        /// </summary>
        public static string DecryptDownloadedFileContent(string fileContent, string ek)
        {
            return AesDecryptData(fileContent.Trim(), ek);
        }

        /// <summary>
        /// HMAC-SHA256 under the key, over the bytes the Base64 payload holds, result Base64.
        /// </summary>
        public static string GetHMAC(string base64Data, string key)
        {
            using (var hmac = new HMACSHA256(Convert.FromBase64String(key)))
            {
                return Convert.ToBase64String(hmac.ComputeHash(Convert.FromBase64String(base64Data)));
            }
        }

        /// <summary>
        /// Encrypts a Base64 key with the GSTN public key (production or sandbox), PKCS#1 v1.5.
        /// </summary>
        public static string EncryptUsingPubKey(string base64Key, bool IsProduction)
        {
            string KeyXml = IsProduction ? GstnPublicKeyXml : GstnSandboxPublicKeyXml;
            if (String.IsNullOrEmpty(KeyXml))
                throw new InvalidOperationException("GSTN public key not set.");
            using (var rsa = new RSACryptoServiceProvider())
            {
                rsa.FromXmlString(KeyXml);
                return Convert.ToBase64String(rsa.Encrypt(Convert.FromBase64String(base64Key), false));
            }
        }

        /// <summary>
        /// Signs the data with the DSC whose thumbprint SignID is (SHA-256 RSA signature, Base64);
        /// null when that certificate with its private key is not in the current user's store.
        /// </summary>
        public static string DSCSign(string Data, bool IsBase64Data, string SignID)
        {
            DscCertificate = FindDsc(SignID);
            if (DscCertificate == null || !DscCertificate.HasPrivateKey)
                return null;
            byte[] bData = IsBase64Data ? Convert.FromBase64String(Data) : Encoding.UTF8.GetBytes(Data);
            return Sign(DscCertificate, bData);
        }

        /// <summary>
        /// Signs the GSP session request with the ASP's certificate (.pfx bytes and password). The
        /// failure is returned as text: "Certificate not found" or "password is not correct".
        /// </summary>
        public static string DSCSignForSession(string Data, byte[] PfxData, string PfxPassword)
        {
            if (PfxData == null || PfxData.Length == 0)
                return "Certificate not found";
            X509Certificate2 Cert;
            try
            {
                Cert = new X509Certificate2(PfxData, PfxPassword, X509KeyStorageFlags.Exportable);
            }
            catch (CryptographicException)
            {
                return "The specified network password is not correct";
            }
            if (!Cert.HasPrivateKey)
                return "Certificate not found";
            return Sign(Cert, Encoding.UTF8.GetBytes(Data));
        }

        private static string Sign(X509Certificate2 Cert, byte[] Data)
        {
            var rsa = (RSA)Cert.PrivateKey;
            return Convert.ToBase64String(rsa.SignData(Data, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1));
        }

        private static byte[] AesTransform(byte[] data, string key, bool encrypt)
        {
            using (var aes = new AesManaged())
            {
                aes.Mode = CipherMode.ECB;
                aes.Padding = PaddingMode.PKCS7;
                aes.Key = Convert.FromBase64String(key);
                using (var transform = encrypt ? aes.CreateEncryptor() : aes.CreateDecryptor())
                {
                    return transform.TransformFinalBlock(data, 0, data.Length);
                }
            }
        }
    }
}
