using System;
using System.Security.Cryptography;
using System.Text;

namespace Obrotro.CMI.ReportCentre.ReportTypes.ReportLib
{
	/// <summary>
	/// Protects strings for the current user with the Windows data protection API.
	/// Protected strings carry a prefix so that plain strings are passed through unchanged.
	/// </summary>
	internal class StringCryptography
	{
		/// <summary>
		/// The entropy must stay the same, or strings protected earlier can no longer be
		/// unprotected.
		/// </summary>
		private static readonly byte[] s_entropy = new Guid("{06F4492C-0A3D-488f-B578-428BF4DBB949}").ToByteArray();
		/// <summary>
		/// Changing the prefix makes existing protected strings look plain, so they would be passed
		/// through undecrypted.
		/// </summary>
		private static readonly string s_encryptedPrefix = new Guid("{D83020B9-1654-4b1e-AC92-4CFD8601FF6B}").ToString() + ":";

		public static string ProtectString(string data)
		{
			try
			{
				// Output is the prefix, then each byte in decimal followed by a comma, e.g. bytes
				// 1 and 200 give "1,200,".
				return s_encryptedPrefix + ByteArrayToStr2(Protect(StrToByteArray(data)));
			}
			catch (CryptographicException)
			{
				// fall back to the unprotected string
			}
			// If protection fails, the plain string is returned, so callers may store it
			// unprotected.
			return data;
		}

		public static string UnprotectString(string data)
		{
			try
			{
				if (data.StartsWith(s_encryptedPrefix))
				{
					// RemoveEmptyEntries in StrToByteArray2 drops the trailing comma; only
					// CryptographicException falls back, so a malformed byte list throws to the
					// caller.
					return ByteArrayToStr(Unprotect(StrToByteArray2(data.Replace(s_encryptedPrefix, ""))));
				}
			}
			catch (CryptographicException)
			{
				// fall back to the string as given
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
		/// Converts a comma separated list of byte values back into a byte array.
		/// </summary>
		private static byte[] StrToByteArray2(string str)
		{
			string[] parts = str.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
			byte[] bytes = new byte[parts.Length];
			int index = 0;
			foreach (string part in parts)
			{
				bytes[index++] = byte.Parse(part);
			}
			return bytes;
		}

		/// <summary>
		/// Writes each byte as a decimal value followed by a comma.
		/// </summary>
		private static string ByteArrayToStr2(byte[] data)
		{
			StringBuilder builder = new StringBuilder();
			foreach (byte value in data)
			{
				builder.Append(value);
				builder.Append(",");
			}
			return builder.ToString();
		}

		private static byte[] Protect(byte[] data)
		{
			// CurrentUser scope means only the same Windows user can unprotect the result.
			return ProtectedData.Protect(data, s_entropy, DataProtectionScope.CurrentUser);
		}

		private static byte[] Unprotect(byte[] data)
		{
			return ProtectedData.Unprotect(data, s_entropy, DataProtectionScope.CurrentUser);
		}
	}
}
