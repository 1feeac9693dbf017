/*
 * Holds a fixed ladder of fifteen power-of-ten scale factors, from 0.0000001 to 10,000,000, and
 * converts them to and from display strings. Strings builds the text once and caches it, and
 * GetValue maps a string back to its factor by position.
 */
using System;
using Obrotro.CMI.DWExtension.Localisation;


namespace Obrotro.CMI.DWExtension.Types
{
	/// <summary>
	/// Represents the available server metric scales.
	/// </summary>
	public sealed class MetricScale
	{
		#region Member variables

		/// <summary>
		/// Must stay in ascending order: each string pairs with the factor at the same index, and
		/// Default reads index 7, which is 1.0.
		/// </summary>
		private static double[] s_Scales = new double[] {
			0.0000001,    0.0000010,    0.0000100,    0.0001000,    0.0010000,    0.0100000,	0.1000000, 
			1.0000000,    10.0000000,   100.0000000,  1000.0000000,  10000.0000000,  100000.0000000,  1000000.0000000,  10000000.0000000 };

		private static string[] s_StringList = null;

		public const double c_MaxScaleFactor = 10000000.0000000;
		public const double c_MinScaleFactor = 0.0000001;

		#endregion

		private MetricScale()
		{}

		#region Properties

		public static double Default
		{
			get {
				return s_Scales[7];
			}
		}

		public static double MemoryDefault
		{
			get
			{
				return 0.0000010;
			}
		}

		public static string[] Strings
		{
			get
			{
				if (s_StringList == null)
				{
					s_StringList = new string[s_Scales.Length];

					int SignificantDigits = 0;
					// Going from largest to smallest gives each factor below 1 one more decimal
					// digit than the one before. So 0.1 uses N1 and 0.0000001 uses N7, and no
					// digit is rounded away.
					for (int i = s_Scales.Length; i > 0; i--)
					{
						if (s_Scales[(i - 1)] < 1.0)
						{
							SignificantDigits++;

							// Must use String.N# or we can't reliably translate strings into numbers.
							s_StringList[(i - 1)] = s_Scales[(i - 1)].ToString("N" + SignificantDigits.ToString());
						}
						else
						{  
							// Use String.N "number" to include decimal separator and thousands comma seperators.
							s_StringList[(i - 1)] = s_Scales[(i - 1)].ToString("N0");
						}
					}
				}
				return s_StringList;
			}
		}

		#endregion

		#region Methods

		public static double GetValue(string strValue)
		{
			// Compares against the cached, culture-formatted text, so any string not in the list,
			// including null, falls back to Default (1.0).
			for (int i = 0; i < Strings.Length; i++)
			{
				if (Strings[i].Equals(strValue))
				{
					return s_Scales[i];
				}
			}
			
			// Not found, return the default value.
			return Default;
		}

		/// <summary>
		/// Uses exact double equality, so a computed value that is not taken from s_Scales may
		/// return -1.
		/// </summary>
		public static int IndexOf(double scale)
		{
			for (int i = 0; i < s_Scales.Length; i++)
				if (s_Scales[i] == scale)
				{
					return i;
				}

			return -1;
		}

		#endregion
	}
}
