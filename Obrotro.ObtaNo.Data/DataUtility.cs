using System;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using System.Threading;

namespace Obrotro.ObtaNo.Data
{
    /// <summary>
    /// Parameter building, the caller's language for localized procedures, and the protection of
    /// stored connection strings.
    /// </summary>
    public static class DataUtility
    {
        /// <summary>
        /// Makes an input parameter. A null value is sent as DBNull; a size of 0 leaves the size to
        /// the type.
        /// </summary>
        public static SqlParameter MP(string name, SqlDbType type, int size, object value)
        {
            SqlParameter p = new SqlParameter(name, type);
            if (size > 0)
                p.Size = size;
            p.Value = value ?? DBNull.Value;
            return p;
        }

        /// <summary>
        /// Two-letter ISO language of the current UI culture, e.g. "en".
        /// </summary>
        public static string TwoLetterCode
        {
            get { return Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName; }
        }

        /// <summary>
        /// Name of the current UI culture, e.g. "en-US".
        /// </summary>
        public static string CultureName
        {
            get { return Thread.CurrentThread.CurrentUICulture.Name; }
        }

        /// <summary>
        /// Two-letter ISO language of a culture name ("de-DE" gives "de"); an empty or unknown name
        /// gives the current UI culture's.
        /// </summary>
        public static string GetTwoLetterCode(string cultureName)
        {
            if (!string.IsNullOrEmpty(cultureName))
            {
                try
                {
                    return CultureInfo.GetCultureInfo(cultureName).TwoLetterISOLanguageName;
                }
                catch (ArgumentException)
                {
                }
            }
            return TwoLetterCode;
        }

        /// <summary>
        /// Protects a connection string for storage on this machine (base64 text).
        /// </summary>
        public static string EncryptConnectionString(string connectionString)
        {
            byte[] clear = Encoding.UTF8.GetBytes(connectionString);
            return Convert.ToBase64String(ProtectedData.Protect(clear, null, DataProtectionScope.LocalMachine));
        }

        /// <summary>
        /// Reverses EncryptConnectionString on the machine that protected it.
        /// </summary>
        public static string DecryptConnectionString(string connectionString)
        {
            byte[] protectedBytes = Convert.FromBase64String(connectionString);
            return Encoding.UTF8.GetString(ProtectedData.Unprotect(protectedBytes, null, DataProtectionScope.LocalMachine));
        }
    }
}
