/*
 * Two static helpers: AES decryption of Base64 text to a UTF-8 string, and a Base64 SHA-256 hash
 * of a string. GetLicenseByTPCRN uses the hash as the site key for cloud-hosted installs.
 */
#region Namespace
using System;
using System.Security.Cryptography;
using System.Text;
#endregion

namespace PrideTor
{
    public static class TPCrypto
    {

        /// <summary>
        /// The key is Base64 and must decode to 16, 24 or 32 bytes; ECB mode takes no IV, so null
        /// is passed. Malformed Base64 or bad padding throws to the caller.
        /// </summary>
        public static string AesDecryptBase64ToUTF8(string respLoad, string key)
        {
            using (var aes = new AesManaged())
            {
                aes.Padding = PaddingMode.PKCS7;
                aes.Mode = CipherMode.ECB;
                var xyz = Convert.FromBase64String(respLoad);
                var decryptor = aes.CreateDecryptor(Convert.FromBase64String(key), null);
                return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(xyz, 0, xyz.Length));
            }
        }

        /// <summary>
        /// Hashes the same way as the site-key methods: UTF-8 bytes, then SHA-256, then Base64. A
        /// null input throws.
        /// </summary>
        public static string GetHashKey(string data)
        {
            using (SHA256 sha256 = SHA256.Create())
            {
                return Convert.ToBase64String(sha256.ComputeHash(Encoding.UTF8.GetBytes(data)));
            }
        }
    }
}
