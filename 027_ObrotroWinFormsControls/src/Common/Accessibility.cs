using System;
using System.Runtime.InteropServices;

namespace Obrotro.WinFormsControls
{
	/// <summary>
	/// Screen reader state for the controls: with a screen reader on, they swap link labels for
	/// plain, focusable text that the reader can announce.
	/// </summary>
	public static class Accessibility
	{
		private const uint SPI_GETSCREENREADER = 0x0046;

		[DllImport("user32.dll", SetLastError = true)]
		private static extern bool SystemParametersInfo(uint uiAction, uint uiParam, ref bool pvParam, uint fWinIni);

		/// <summary>
		/// Asks the system each time, so a screen reader started while the program runs is seen
		/// by the next form. Where the system has no such setting, no screen reader is on.
		/// </summary>
		public static bool IsScreenReaderOn
		{
			get
			{
				bool screenReader = false;
				try
				{
					if (!SystemParametersInfo(SPI_GETSCREENREADER, 0, ref screenReader, 0))
					{
						return false;
					}
				}
				catch (DllNotFoundException)
				{
					return false;
				}
				catch (EntryPointNotFoundException)
				{
					return false;
				}
				return screenReader;
			}
		}
	}
}
