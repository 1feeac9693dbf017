using System;
using System.Security.Cryptography;
using System.Text;

namespace Obrotro.CMI.ReportCentreExtension.UI
{
    /// <summary>
    /// Encrypt and decrypt strings.
    /// </summary>
    /// <remarks>
    /// All encrypted strings are prefixed with GUID to aid identification.  This also allows the
    /// same object to run properties with encrypted strings and those without.  This was necessary
    /// for backwards compatibility and decrypting attributes that have been copied form one database
    /// to another.
    /// </remarks>
    internal class StringCryptography
    {
        /// <summary>
        /// Encrypts a string.
        /// </summary>
        /// <param name="data">Data to encrypt.</param>
        /// <returns>
        /// If the data can be encrypted, the encrypted string, prefixed with GUID (to aid
        /// identification).  Otherwise it returns the original string.
        /// </returns>
        public static string ProtectString(string data)
        {
            // Encoding.Unicode stores each char as two bytes (UTF-16 little-endian), so "A"
            // becomes the bytes 65,0, which are then encrypted and written out as comma-separated
            // decimals after the prefix.
            try
            {
                // Note: As any backwards compatibility will only be to versions of Net Impact Studio
                // that don't encrypt strings, we don't need to worry about strings being encrypted
                // multiple times (when those same strings have already been encrypted).
                return s_encryptedPrefix + ByteArrayToStr2(Protect(StrToByteArray(data)));
            }
            catch (CryptographicException)
            {
            }

            // If encryption throws a CryptographicException, the plain text is stored without the
            // prefix, and UnprotectString later returns it unchanged. A null argument is not
            // caught here.
            return data;
        }

        /// <summary>
        /// Decrypts a string.
        /// </summary>
        /// <param name="data">Data to decrypt.</param>
        /// <returns>
        /// If the string is decrypted, the decrypted version.  Otherwise, it returns the original string.
        /// </returns>
        public static string UnprotectString(string data)
        {
            try
            {
                // Only prefixed strings are decrypted. Anything else, such as values stored before
                // encryption was added, is returned unchanged.
                if (data.StartsWith(s_encryptedPrefix))
                {
                    // Decryption only succeeds for the same user account and the same entropy that
                    // encrypted the value. Otherwise the CryptographicException is swallowed and
                    // the prefixed text is returned as it is.
                    var decrypted = ByteArrayToStr(Unprotect(
                        StrToByteArray2(data.Replace(s_encryptedPrefix, ""))));
                    return decrypted;
                }
            }
            catch (CryptographicException)
            {
            }

            return data;
        }

        private static byte[] StrToByteArray(string str)
        {
            return Encoding.Unicode.GetBytes(str);
        }

        private static string ByteArrayToStr(byte[] data)
        {
            return Encoding.Unicode.GetString(data);
        }

        /// <summary>
        /// Reverses ByteArrayToStr2. RemoveEmptyEntries drops the empty token after the trailing
        /// comma, so "1,200," gives two bytes. A token outside 0-255 or not a number makes
        /// byte.Parse throw.
        /// </summary>
        private static byte[] StrToByteArray2(string str)
        {
            string[] vals = str.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
            byte[] chars = new byte[vals.Length];
            int i = 0;
            foreach (string charVal in vals)
                chars[i++] = byte.Parse(charVal);

            return chars;
        }

        /// <summary>
        /// Writes each byte as a decimal followed by a comma, so {1, 200} becomes "1,200,". The
        /// trailing comma is expected by StrToByteArray2.
        /// </summary>
        private static string ByteArrayToStr2(byte[] data)
        {
            StringBuilder sb = new StringBuilder();

            foreach (byte c in data)
            {
                sb.Append(c);
                sb.Append(",");
            }
            return sb.ToString();
        }
        private static byte[] Protect(byte[] data)
        {
            // CurrentUser scope ties the ciphertext to the Windows user account that called
            // Protect.
            return ProtectedData.Protect(data, s_entropy, DataProtectionScope.CurrentUser);
        }

        private static byte[] Unprotect(byte[] data)
        {
            return ProtectedData.Unprotect(data, s_entropy, DataProtectionScope.CurrentUser);
        }


        /// <summary>
        /// Changing this entropy makes every previously stored value undecryptable.
        /// </summary>
        private static readonly byte[] s_entropy = new Guid("{06F4492C-0A3D-488f-B578-428BF4DBB949}").ToByteArray();
        /// <summary>
        /// Guid.ToString() gives the hyphenated lower-case form, with a colon appended. Changing
        /// this prefix means existing encrypted values are no longer recognised and are passed
        /// through still encrypted.
        /// </summary>
        private static readonly string s_encryptedPrefix = new Guid("{D83020B9-1654-4b1e-AC92-4CFD8601FF6B}").ToString() + ":";
    }
}
