using System;
using System.Drawing;
using Obrotro.CMI.CmiInterface;

namespace Obrotro.CMI.CmiFramework
{
	/// <summary>
	/// The console's shared images: product icons with the alarm state drawn over them, and the mark of
	/// a link that opens a new window.
	/// </summary>
	internal sealed class CmiIconLibrary
	{
		private static Image c_opensInNewWindow;

		private CmiIconLibrary()
		{
		}

		/// <summary>The mark shown beside links that open a new window (a blank placeholder image).</summary>
		internal static Image GetOpensInNewWindowImage(bool lowRes)
		{
			if (c_opensInNewWindow == null)
			{
				c_opensInNewWindow = new Bitmap(16, 16);
			}
			return c_opensInNewWindow;
		}

		internal static Image SuperImposeSmallAlarmState(AlarmState alarmState, Image icon, bool lowRes)
		{
			return SuperImpose(alarmState, icon, 6);
		}

		internal static Image SuperImposeLargeAlarmState(AlarmState alarmState, Image icon, bool lowRes)
		{
			return SuperImpose(alarmState, icon, 12);
		}

		/// <summary>
		/// A copy of the icon with a dot in its lower right corner, yellow for warnings and red for
		/// critical states; other states leave the icon as it is.
		/// </summary>
		private static Image SuperImpose(AlarmState alarmState, Image icon, int size)
		{
			Color? colour = Obrotro.CMI.CmiLib.Types.Alerts.Alert.AlarmColour(alarmState);
			if (icon == null || colour == null)
			{
				return icon;
			}
			Bitmap copy = new Bitmap(icon);
			using (Graphics g = Graphics.FromImage(copy))
			using (Brush brush = new SolidBrush(colour.Value))
			{
				g.FillEllipse(brush, copy.Width - size, copy.Height - size, size - 1, size - 1);
			}
			return copy;
		}
	}
}
