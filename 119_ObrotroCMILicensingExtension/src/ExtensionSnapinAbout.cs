/*
 * Supplies the about information for the LicensingExtension snap-in. The AboutSnapin attribute
 * ties this COM-visible class to that snap-in, and its constructor fills the description, version
 * and icons. The string resources are registered first because the description is read from them.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Obrotro.WinFormsControls;
using Ironring.Management.MMC;
using Obrotro.CMI.LicensingExtension;
using Obrotro.CMI.LicensingExtension.Localisation;

namespace Obrotro.CMI.LicensingExtension
{
    [ComVisible(true)]
    [Guid("3056D699-9662-487C-9E86-C65C8F56983E")]
    [AboutSnapin(typeof(LicensingExtension))]
    public class ExtensionSnapinAbout : About
    {
        public ExtensionSnapinAbout() 
        {
            // Must come before the Load below, or the "$Description" lookup under the ExtGlobal
            // prefix would not find this assembly's strings.
            LocalisedString.Register();
            Description = LocalisedString.Load(LocalisedString.ExtGlobal, "$Description");
            Version = "5.0";
            // All four icons use the SnapIn id in low-resolution colour mode, and the main and
            // large images are both the large icon.
            MainIconIco =  IconLibrary.GetLargeIcon(IconLibrary.IconId.SnapIn, ObrotroColors.LowResColorMode);
            SmallOpenImageIco = IconLibrary.GetOpenIcon(IconLibrary.IconId.SnapIn, ObrotroColors.LowResColorMode);
            SmallClosedImageIco = IconLibrary.GetClosedIcon(IconLibrary.IconId.SnapIn, ObrotroColors.LowResColorMode);
            LargeImageIco = IconLibrary.GetLargeIcon(IconLibrary.IconId.SnapIn, ObrotroColors.LowResColorMode);
        }
    }
}
