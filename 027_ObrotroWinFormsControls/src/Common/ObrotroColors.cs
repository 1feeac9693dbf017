using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Obrotro.WinFormsControls
{
	/// <summary>
	/// The product colours, and their stand-ins on a display of 256 colours or fewer, where the
	/// icons and charts use their low-resolution forms.
	/// </summary>
	public static class ObrotroColors
	{
		/// <summary>The product's border and highlight red.</summary>
		public static readonly Color PMS_485 = Color.FromArgb(218, 41, 28);

		/// <summary>Colours every display of 16 colours or more can show unblended.</summary>
		private static readonly Color[] s_standardColors =
		{
			Color.Black, Color.Maroon, Color.Green, Color.Olive, Color.Navy, Color.Purple, Color.Teal, Color.Silver,
			Color.Gray, Color.Red, Color.Lime, Color.Yellow, Color.Blue, Color.Fuchsia, Color.Aqua, Color.White
		};

		private static bool s_lowResColorMode = ReadLowResColorMode();
		private static bool s_listening;
		private static EventHandler s_colorDepthChanged;

		/// <summary>
		/// True while the primary display shows 8 bits per pixel or fewer.
		/// </summary>
		public static bool LowResColorMode
		{
			get { return s_lowResColorMode; }
		}

		/// <summary>
		/// Raised when a display change moves the colour depth across the low-resolution limit.
		/// </summary>
		public static event EventHandler ColorDepthChanged
		{
			add
			{
				s_colorDepthChanged += value;
				if (!s_listening)
				{
					s_listening = true;
					SystemEvents.DisplaySettingsChanged += new EventHandler(SystemEvents_DisplaySettingsChanged);
				}
			}
			remove
			{
				s_colorDepthChanged -= value;
			}
		}

		/// <summary>
		/// In low-resolution mode a colour is replaced by the nearest of the 16 standard colours,
		/// so it is drawn solid instead of dithered. Otherwise it is returned as it is.
		/// </summary>
		public static Color ConvertToStandardColor(Color color)
		{
			if (!s_lowResColorMode)
			{
				return color;
			}
			return NearestStandardColor(color);
		}

		internal static Color NearestStandardColor(Color color)
		{
			Color nearest = s_standardColors[0];
			int best = int.MaxValue;
			foreach (Color candidate in s_standardColors)
			{
				int dr = candidate.R - color.R;
				int dg = candidate.G - color.G;
				int db = candidate.B - color.B;
				int distance = dr * dr + dg * dg + db * db;
				if (distance < best)
				{
					best = distance;
					nearest = candidate;
				}
			}
			return Color.FromArgb(color.A, nearest);
		}

		private static bool ReadLowResColorMode()
		{
			Screen screen = Screen.PrimaryScreen;
			return screen != null && screen.BitsPerPixel > 0 && screen.BitsPerPixel <= 8;
		}

		private static void SystemEvents_DisplaySettingsChanged(object sender, EventArgs e)
		{
			bool lowRes = ReadLowResColorMode();
			if (lowRes != s_lowResColorMode)
			{
				s_lowResColorMode = lowRes;
				EventHandler handler = s_colorDepthChanged;
				if (handler != null)
				{
					handler(null, EventArgs.Empty);
				}
			}
		}
	}
}
