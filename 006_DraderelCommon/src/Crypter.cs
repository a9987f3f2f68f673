/*
 * Encrypts with AES under a 32-byte key that is derived once when the class is first used. Encrypt
 * draws a new IV on every call and writes it ahead of the cipher text, so the same input gives a
 * different output each time. Decrypt reads the leading block back as the IV and decrypts the
 * rest. Null or empty input gives an empty string both ways.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Draderel.Common
{
    /// <summary>
    /// Encrypts values kept in the registry and the databases: AES-256-CBC with a key derived from
    /// a fixed program phrase; a random IV leads the cipher text, all Base64-encoded.
    /// </summary>
    public static class Crypter
    {
        /// <summary>
        /// PBKDF2 with 10,000 iterations yields 32 bytes, which selects AES-256.
        /// </summary>
        private static readonly byte[] key = new Rfc2898DeriveBytes("Draderel.Common.Crypter", Encoding.UTF8.GetBytes("unicorn 2 settings"), 10000).GetBytes(32);

        public static string Encrypt(string plain)
        {
            if (string.IsNullOrEmpty(plain))
            {
                return string.Empty;
            }

            using (var aes = Aes.Create())
            {
                aes.Key = key;
                aes.GenerateIV();
                using (var ms = new MemoryStream())
                {
                    ms.Write(aes.IV, 0, aes.IV.Length);
                    // The CryptoStream is disposed before ToArray so the final padded block is
                    // flushed into ms; reading earlier would cut off the cipher text.
                    using (var cs = new CryptoStream(ms, aes.CreateEncryptor(), CryptoStreamMode.Write))
                    {
                        var bytes = Encoding.UTF8.GetBytes(plain);
                        cs.Write(bytes, 0, bytes.Length);
                    }

                    return Convert.ToBase64String(ms.ToArray());
                }
            }
        }

        public static string Decrypt(string cipher)
        {
            if (string.IsNullOrEmpty(cipher))
            {
                return string.Empty;
            }

            // Input that is not Base64 throws a FormatException here.
            var data = Convert.FromBase64String(cipher);
            using (var aes = Aes.Create())
            {
                aes.Key = key;
                // BlockSize is in bits: 128 gives a 16-byte IV, the same length Encrypt wrote
                // first.
                var iv = new byte[aes.BlockSize / 8];
                Array.Copy(data, iv, iv.Length);
                aes.IV = iv;
                // Only the bytes after the IV are decrypted; a wrong key or altered data can fail
                // on the padding while reading.
                using (var cs = new CryptoStream(new MemoryStream(data, iv.Length, data.Length - iv.Length), aes.CreateDecryptor(), CryptoStreamMode.Read))
                using (var reader = new StreamReader(cs, Encoding.UTF8))
                {
                    return reader.ReadToEnd();
                }
            }
        }
    }
}
