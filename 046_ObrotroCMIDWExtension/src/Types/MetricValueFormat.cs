/*
 * Turns a named metric value into display text. Format picks a number format by FormatType, then
 * inserts the name and the formatted number into a localised template loaded once in the static
 * constructor. Byte values use their own template, and every other type shares the general one.
 */
using Obrotro.CMI.DWExtension.Localisation;

namespace Obrotro.CMI.DWExtension.Types
{
	/// <summary>
	/// Summary description for MetricValueFormat.
	/// </summary>
	public sealed class MetricValueFormat
	{
		private static string m_GeneralFormatStr;
		private static string m_MemoryFormatStr;

		static MetricValueFormat()
		{
			m_GeneralFormatStr = LocalisedString.Load("$FormatNumeric");
			m_MemoryFormatStr = LocalisedString.Load("$FormatBytesToMBytes");
		}

		public static string Format(FormatType type, string name, double data)
		{
			switch (type)
			{
				case FormatType.BytesToMBytes:
				{
					return FormatBytesToMBytes(name, data);
				}
				case FormatType.Percentage:
				{
					return FormatPercentage(name, data);
				}
				case FormatType.Integer:
				{
					return FormatInteger(name, data);
				}
				default:
				{
					// Numeric and any other enum value not listed above end up here.
					return FormatNumeric(name, data);
				}
			}
		}

		private static string FormatBytesToMBytes(string name, double data)
		{
            // Define 1Mb
            const double oneMegBytes = (1 << 20);
            // Divides by 2^20 (1,048,576), so 5,242,880 bytes is shown as 5 megabytes with the "n"
            // format's decimals.
            data = data / oneMegBytes;
			return string.Format(m_MemoryFormatStr, name, data.ToString("n", null));
		}

		private static string FormatNumeric(string name, double data)
		{
			return string.Format(m_GeneralFormatStr, name, data.ToString("n", null));
		}

		private static string FormatInteger(string name, double data)
		{
			// "#,0" rounds to a whole number with group separators, so 12345.6 is shown as 12,346.
			return string.Format(m_GeneralFormatStr, name, data.ToString("#,0", null));
		}

		private static string FormatPercentage(string name, double data)
		{
			// The input is treated as 0–100. Dividing by 100 cancels the multiply by 100 that "p"
			// applies, so 42.5 shows as about 42.5 percent rather than 4,250.
			data = data / 100;
			return string.Format(m_GeneralFormatStr, name, data.ToString("p", null));
		}

		#region Structures
		public enum FormatType
		{
			Numeric,
			BytesToMBytes,
			Percentage,
			Integer
		}
		#endregion
	}
}
