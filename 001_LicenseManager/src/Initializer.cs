/*
 * Decrypts a Base64 string with Rijndael in CBC mode, using a 32-byte key derived from the
 * passphrase without salt and a fixed initialization vector stored in the class.
 */
using System;
using System.CodeDom.Compiler;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Microsoft.CSharp;

namespace LicenseManager
{
    public static class Initializer
    {
        /// <summary>
        /// Must encode to exactly 16 UTF-8 bytes to match Rijndael's default 128-bit block size,
        /// which CreateDecryptor requires of the IV.
        /// </summary>
        private const string initVector = "349234hkljdf3nxz";

        private const int keysize = 256;

        public static string GetString(string cipherText, string passPhrase)
        {
            var initVectorBytes = Encoding.UTF8.GetBytes(initVector);
            var cipherTextBytes = Convert.FromBase64String(cipherText);
            var password = new PasswordDeriveBytes(passPhrase, null);
            var keyBytes = password.GetBytes(keysize / 8);
            var symmetricKey = new RijndaelManaged {Mode = CipherMode.CBC };
            var decryptor = symmetricKey.CreateDecryptor(keyBytes, initVectorBytes);
            var memoryStream = new MemoryStream(cipherTextBytes);
            var cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read);
            // Sized to the ciphertext length because padded decryption never produces more bytes
            // than it consumed.
            var plainTextBytes = new byte[cipherTextBytes.Length];

            // The returned count excludes removed padding, so only that many bytes are turned into
            // the result string.
            var decryptedByteCount = cryptoStream.Read(plainTextBytes, 0, plainTextBytes.Length);

            memoryStream.Close();
            cryptoStream.Close();
            return Encoding.UTF8.GetString(plainTextBytes, 0, decryptedByteCount);
        }
    }
}
