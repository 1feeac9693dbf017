/*
 * Supplies the About information for the MMCExtension snap-in: localised description, provider and
 * version text, plus the extension icon in four forms. The 16-colour icons are used when
 * ObrotroColors reports low-resolution colour mode.
 */
using System;
using Ironring.Management.MMC;
using System.Runtime.InteropServices;
using Obrotro.CMI.ReportCentreExtension.Localisation;
using Obrotro.WinFormsControls;
using Obrotro.CMI.CmiInterface;

namespace Obrotro.CMI.ReportCentreExtension
{
	[AboutSnapin(typeof(MMCExtension))]
	[ComVisible(true)]
	[Guid("6baf479e-8633-4fa3-b07d-5247f51b08d5")]
	public class AboutReportCentre : About
	{
		static AboutReportCentre()
		{
			try
			{
				// Any exception is swallowed here so that a failed registration cannot make the
				// type fail to initialise.
				LocalisedString.Register();
			}
			catch (Exception)
			{
			}
		}

		public AboutReportCentre() : base()
		{
			Description = LocalisedString.Load("ReportCentre_Global_", "$About");
			Provider = LocalisedString.Load("ReportCentre_Global_", "$Provider");
			Version = LocalisedString.Load("ReportCentre_Global_", "$Version");

			bool lowColorMode = ObrotroColors.LowResColorMode;

			MainIconIco = IconLibrary.GetLargeIcon(IconLibrary.IconID.Extension, lowColorMode);
			SmallOpenImageIco = IconLibrary.GetOpenIcon(IconLibrary.IconID.Extension, lowColorMode);
			SmallClosedImageIco = IconLibrary.GetClosedIcon(IconLibrary.IconID.Extension, lowColorMode);
			// Same id and mode as MainIconIco, so IconLibrary's per-mode cache hands back the same
			// Icon object for both.
			LargeImageIco = IconLibrary.GetLargeIcon(IconLibrary.IconID.Extension, lowColorMode);
		}
	}
}
