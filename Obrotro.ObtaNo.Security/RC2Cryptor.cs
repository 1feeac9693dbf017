using System;
using System.Collections;
using System.Collections.Specialized;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using Obrotro.ObtaNo.Data;

namespace Obrotro.ObtaNo.Security
{
    /// <summary>
    /// RC2 encryption of text under a shared key string (the hash keys kept in the
    /// "Security Hash Configuration" rows). Cipher text is base64. The same key and flag must be
    /// used to decrypt.
    /// </summary>
    public class RC2Cryptor
    {
        private readonly byte[] _key;
        private readonly byte[] _iv;

        /// <param name="key">The shared key string.</param>
        /// <param name="hashKey">True to derive the 128-bit key and the IV from a SHA-256 hash of
        /// the key string; false to use the key string's UTF-8 bytes (5 to 16 bytes) directly, with
        /// a zero IV.</param>
        public RC2Cryptor(string key, bool hashKey)
        {
            if (key == null)
                throw new ArgumentNullException("key");
            byte[] keyBytes = Encoding.UTF8.GetBytes(key);
            if (hashKey)
            {
                using (SHA256 sha = SHA256.Create())
                {
                    byte[] hash = sha.ComputeHash(keyBytes);
                    _key = new byte[16];
                    _iv = new byte[8];
                    Array.Copy(hash, 0, _key, 0, 16);
                    Array.Copy(hash, 16, _iv, 0, 8);
                }
            }
            else
            {
                _key = keyBytes;
                _iv = new byte[8];
            }
        }

        private RC2 CreateAlgorithm()
        {
            RC2 rc2 = RC2.Create();
            rc2.KeySize = _key.Length * 8;
            rc2.Key = _key;
            rc2.IV = _iv;
            return rc2;
        }

        public string Encrypt(string plainText)
        {
            using (RC2 rc2 = CreateAlgorithm())
            using (ICryptoTransform transform = rc2.CreateEncryptor())
            {
                byte[] clear = Encoding.UTF8.GetBytes(plainText);
                return Convert.ToBase64String(transform.TransformFinalBlock(clear, 0, clear.Length));
            }
        }

        /// <summary>
        /// Throws CryptographicException when the text was encrypted under another key, and
        /// FormatException when it is not base64.
        /// </summary>
        public string Decrypt(string encrypted)
        {
            using (RC2 rc2 = CreateAlgorithm())
            using (ICryptoTransform transform = rc2.CreateDecryptor())
            {
                byte[] cipher = Convert.FromBase64String(encrypted);
                return Encoding.UTF8.GetString(transform.TransformFinalBlock(cipher, 0, cipher.Length));
            }
        }

        /// <summary>
        /// Encrypts a dictionary (e.g. a cookie's values) as URL-encoded name=value pairs joined by
        /// '&amp;'.
        /// </summary>
        public string EncryptDict(IDictionary dict)
        {
            StringBuilder sb = new StringBuilder();
            foreach (DictionaryEntry entry in dict)
            {
                if (sb.Length > 0)
                    sb.Append('&');
                sb.Append(HttpUtility.UrlEncode(Convert.ToString(entry.Key)));
                sb.Append('=');
                sb.Append(HttpUtility.UrlEncode(Convert.ToString(entry.Value)));
            }
            return Encrypt(sb.ToString());
        }

        /// <summary>
        /// Reverses EncryptDict into a case-insensitive dictionary; values come back typed as
        /// ConvertUtility.StringToTypedObject reads them (bool, int or string).
        /// </summary>
        public IDictionary DecryptToDict(string encrypted)
        {
            HybridDictionary dict = new HybridDictionary(true);
            foreach (string pair in Decrypt(encrypted).Split('&'))
            {
                if (pair.Length == 0)
                    continue;
                int index = pair.IndexOf('=');
                string name = HttpUtility.UrlDecode(index < 0 ? pair : pair.Substring(0, index));
                string value = index < 0 ? string.Empty : HttpUtility.UrlDecode(pair.Substring(index + 1));
                dict[name] = ConvertUtility.StringToTypedObject(value);
            }
            return dict;
        }
    }
}
