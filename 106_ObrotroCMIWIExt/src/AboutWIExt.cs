/*
 * Supplies the MMC snap-in About information for the extension. The description, provider and
 * version strings come from localized resources. The main, large, small open and small closed
 * icons are all the same Extension image from the icon library, taken in low-colour form when the
 * colour scheme reports low-resolution mode.
 */
using System;
using Ironring.Management.MMC;
using Obrotro.CMI.WIExt.Resources;
using System.Runtime.InteropServices;
using Obrotro.WinFormsControls;

namespace Obrotro.CMI.WIExt
{
	[ComVisible(true)]
	[AboutSnapin(typeof(MMCExtension))]
	[Guid("2E4C0125-603F-40fb-A604-659F7C34F4DE")]
	public class AboutWIExt : About
	{
        static AboutWIExt()
        {
            // Ensure we're properly registered for localization of resources
            // and images.
            Localizer.Register();
        }

        public AboutWIExt()
        {
            Description = Localizer.Load("About_", "$Description");
            Provider = Localizer.Load("About_", "$Provider");
            Version = Localizer.Load("About_", "$Version");

			// Read once so all four icons use the same colour depth.
			bool lowResColorMode = false;
			lowResColorMode = ObrotroColors.LowResColorMode;

            MainIconIco = IconLibrary.GetLargeIcon(IconLibrary.ImageID.Extension, lowResColorMode);
            LargeImageIco = IconLibrary.GetLargeIcon(IconLibrary.ImageID.Extension, lowResColorMode);
            SmallOpenImageIco = IconLibrary.GetSmallIcon(IconLibrary.ImageID.Extension, lowResColorMode);
            SmallClosedImageIco = IconLibrary.GetSmallIcon(IconLibrary.ImageID.Extension, lowResColorMode);
        }
	}
}
