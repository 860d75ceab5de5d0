using System;
using System.Security.Cryptography;
using System.Text;
using Xunit;

namespace EvviTo.Tests.PrideTor
{
    public class TPCryptoTests
    {
        [Fact]
        public void AesDecryptBase64ToUTF8_ReadsWhatAesEcbPkcs7Wrote()
        {
            var key = new byte[32];
            for (int i = 0; i < key.Length; i++) key[i] = (byte)(i * 7 + 3);
            byte[] cipher;
            using (var aes = Aes.Create())
            {
                aes.Mode = CipherMode.ECB;
                aes.Padding = PaddingMode.PKCS7;
                aes.Key = key;
                var plain = Encoding.UTF8.GetBytes("{\"licence\":\"refused\"}");
                cipher = aes.CreateEncryptor().TransformFinalBlock(plain, 0, plain.Length);
            }

            var text = global::PrideTor.TPCrypto.AesDecryptBase64ToUTF8(Convert.ToBase64String(cipher), Convert.ToBase64String(key));

            Assert.Equal("{\"licence\":\"refused\"}", text);
        }
    }
}
