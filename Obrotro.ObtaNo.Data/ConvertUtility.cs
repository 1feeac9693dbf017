using System;
using System.Globalization;
using System.Text;

namespace Obrotro.ObtaNo.Data
{
    /// <summary>
    /// Conversions between stored text and typed values.
    /// </summary>
    public static class ConvertUtility
    {
        /// <summary>
        /// "True"/"False" (any case) become bool, whole numbers become int, anything else stays the
        /// string; null stays null.
        /// </summary>
        public static object StringToTypedObject(string value)
        {
            if (value == null)
                return null;
            bool b;
            if (bool.TryParse(value.Trim(), out b))
                return b;
            int i;
            if (int.TryParse(value.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out i))
                return i;
            return value;
        }

        /// <summary>
        /// True when the text is a whole number (optional sign, surrounding blanks).
        /// </summary>
        public static bool IsNumeric(string value)
        {
            long l;
            return !string.IsNullOrEmpty(value) &&
                long.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out l);
        }

        /// <summary>
        /// LDAP filter form of a GUID's bytes, e.g. "\0a\1b...".
        /// </summary>
        public static string GuidToOctetString(Guid guid)
        {
            return ByteArrayToOctetString(guid.ToByteArray());
        }

        public static string ByteArrayToOctetString(byte[] bytes)
        {
            StringBuilder sb = new StringBuilder(bytes.Length * 3);
            foreach (byte b in bytes)
            {
                sb.Append('\\');
                sb.Append(b.ToString("x2", CultureInfo.InvariantCulture));
            }
            return sb.ToString();
        }

        /// <summary>
        /// Dotted form of an address stored as a number in network order (the first octet in the
        /// high byte); a negative 32-bit value is read as unsigned.
        /// </summary>
        public static string LongToIPAddr(long ipAddress)
        {
            long v = ipAddress & 0xFFFFFFFFL;
            return string.Format(CultureInfo.InvariantCulture, "{0}.{1}.{2}.{3}",
                (v >> 24) & 0xFF, (v >> 16) & 0xFF, (v >> 8) & 0xFF, v & 0xFF);
        }
    }
}
