/*
 * Turns strings into base64 tokens and back with AES. Each token is a fresh random IV followed by
 * the ciphertext. Both directions rebuild the key through CreateAes from the AesSecret setting and
 * a fixed salt, so a token decrypts only while that setting stays the same.
 */
using System;
using System.Configuration;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace PublicBlog.Helpers.Crypto
{
    /// <summary>
    /// AES with a key derived from the AesSecret appSetting; the token in mail links.
    /// A string that is no token makes DecryptStringAES throw.
    /// </summary>
    public static class Crypto
    {
        /// <summary>
        /// The salt is fixed, so every call derives the same key from the same secret.
        /// </summary>
        private static readonly byte[] Salt = Encoding.ASCII.GetBytes("PublicBlogMailSalt");

        public static string EncryptStringAES(string plainText)
        {
            using (var aes = CreateAes())
            {
                // A new IV per call makes two encryptions of the same text differ; it is written
                // ahead of the ciphertext so that decryption can read it back.
                aes.GenerateIV();
                using (var stream = new MemoryStream())
                {
                    stream.Write(aes.IV, 0, aes.IV.Length);
                    using (var cryptoStream = new CryptoStream(stream, aes.CreateEncryptor(), CryptoStreamMode.Write))
                    {
                        var bytes = Encoding.UTF8.GetBytes(plainText);
                        cryptoStream.Write(bytes, 0, bytes.Length);
                    }
                    // The stream is read after the CryptoStream is disposed, because disposing
                    // writes the final padded block.
                    return Convert.ToBase64String(stream.ToArray());
                }
            }
        }

        public static string DecryptStringAES(string cipherText)
        {
            var bytes = Convert.FromBase64String(cipherText);
            using (var aes = CreateAes())
            {
                // The IV length is the block size in bytes, 16 for AES, matching the bytes
                // EncryptStringAES wrote first.
                var iv = new byte[aes.BlockSize / 8];
                Array.Copy(bytes, iv, iv.Length);
                aes.IV = iv;
                using (var stream = new MemoryStream(bytes, iv.Length, bytes.Length - iv.Length))
                using (var cryptoStream = new CryptoStream(stream, aes.CreateDecryptor(), CryptoStreamMode.Read))
                using (var reader = new StreamReader(cryptoStream, Encoding.UTF8))
                {
                    return reader.ReadToEnd();
                }
            }
        }

        private static Aes CreateAes()
        {
            var aes = Aes.Create();
            using (var key = new Rfc2898DeriveBytes(ConfigurationManager.AppSettings["AesSecret"], Salt))
            {
                aes.Key = key.GetBytes(aes.KeySize / 8);
            }
            return aes;
        }
    }
}
