/*
 * Computes hash strings in three formats: MD5 of concatenated strings as hyphenated uppercase hex,
 * MD5 as lowercase hex, and SHA-1 or another HashAlgorithm over an object's JSON serialization as
 * Base64. A null input yields the literal string "null" rather than a hash. Because the formats
 * differ, hashes from different methods can't be compared with each other.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;

namespace Draderel.Utils
{
    public static class HashUtils
    {
        /// <summary>
        /// Concatenates the values with no separator, so ("ab", "c") and ("a", "bc") produce the
        /// same hash, and null elements add nothing.
        /// </summary>
        public static string CalculateUnicornHash(params string[] values)
        {
            if (values == null)
                return "null";

            var sBuilder = new StringBuilder();
            foreach (var value in values)
                sBuilder.Append(value);

            var MD5CryptoServiceProvider = MD5.Create();
            // Encoding.Default depends on the runtime and machine, so the same text can hash
            // differently across environments. The 16-byte result is written as hyphen-separated
            // uppercase hex pairs, such as "0F-A3-...".
            var data = Encoding.Default.GetBytes(sBuilder.ToString());
            return BitConverter.ToString(MD5CryptoServiceProvider.ComputeHash(data));
        }

        /// <summary>
        /// Serializes obj to JSON, hashes it with SHA-1 and returns the result as Base64, which is
        /// 28 characters.
        /// </summary>
        public static string CalculateUnicornHash(object obj)
        {
            if (obj == null)
                return "null";

            return obj.GetSHA1Hash();
        }

        public static string CalculateMd5Hash(params string[] values)
        {
            if (values == null)
                return "null";
            return CalculateMd5Hash(values.Implode());
        }

        /// <summary>
        /// Hashes the UTF-8 bytes of input and returns 32 lowercase hex characters. Input for which
        /// HasContent() is false returns "null".
        /// </summary>
        public static string CalculateMd5Hash(string input)
        {
            if (!input.HasContent())
                return "null";
            var md5 = MD5.Create();
            var inputBytes = Encoding.UTF8.GetBytes(input);
            var hash = md5.ComputeHash(inputBytes);
            var sb = new StringBuilder();
            for (var i = 0; i < hash.Length; i++)
                sb.Append(hash[i].ToString("x2"));
            return sb.ToString();
        }

        public static string GetHash<T>(this object instance) where T : HashAlgorithm, new()
        {
            if (instance == null)
                return "null";
            var provider = new T();
            return computeHash(instance, provider);
        }

        /// <summary>
        /// A fresh provider is created on each call and given key before hashing.
        /// </summary>
        public static string GetKeyedHash<T>(this object instance, byte[] key) where T : KeyedHashAlgorithm, new()
        {
            if (instance == null)
                return "null";
            var provider = new T { Key = key };
            return computeHash(instance, provider);
        }

        private static string GetSHA1Hash(this object instance)
        {
            if (instance == null)
                return "null";
            return GetHash<SHA1CryptoServiceProvider>(instance);
        }

        /// <summary>
        /// Serialization errors are swallowed and leave json empty, so every object that fails to
        /// serialize gets the hash of empty input. The indented formatting and the $id markers
        /// added by PreserveReferencesHandling.Objects are part of the hashed text, so changing
        /// these settings changes every hash.
        /// </summary>
        private static string computeHash<T>(object instance, T cryptoServiceProvider) where T : HashAlgorithm, new()
        {
            if (instance == null)
                return "null";
            var json = string.Empty;
            try
            {
                json = JsonConvert.SerializeObject(instance, Formatting.Indented, new JsonSerializerSettings
                {
                    ObjectCreationHandling = ObjectCreationHandling.Replace,
                    ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
                    PreserveReferencesHandling = PreserveReferencesHandling.Objects
                });
            }
            catch
            {
                /*ignored*/
            }

            using (var stream = new MemoryStream())
            using (var writer = new StreamWriter(stream))
            {
                writer.Write(json);
                // Flush pushes the StreamWriter's buffered characters, encoded as UTF-8, into the
                // MemoryStream; without it ToArray could return fewer bytes or none.
                writer.Flush();
                stream.Position = 0;
                cryptoServiceProvider.ComputeHash(stream.ToArray());
                return
                    Convert.ToBase64String(cryptoServiceProvider.Hash);
            }
        }
    }
}
