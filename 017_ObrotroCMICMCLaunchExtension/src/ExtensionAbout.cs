/*
 * Supplies the About information for the snap-in: a localised description and the snap-in icons in
 * small, open, closed and large forms. Each icon is requested with the current low-resolution
 * colour mode. Strings are registered before the description is loaded, the same order the
 * snap-in's constructor uses.
 */
using System;
using System.ComponentModel;
using System.Drawing.Imaging;
using System.Resources;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Windows.Forms;

using System.Security.Principal;

using Microsoft.Win32;

using Obrotro.WinFormsControls;
using Obrotro.WinFormsControls.Forms;

using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CMCLaunchExtension.Localisation;

using Obrotro.ExtensionResources;

namespace Obrotro.CMI.CMCLaunchExtension
{
    /// ////////////////////////////////// ///
    ///            About Class             ///
    /// ////////////////////////////////// ///

    [ComVisible(true)]
    [Guid("AF34B0C0-A2DC-4f64-947B-0DAC71212778")]
    [Ironring.Management.MMC.AboutSnapin(typeof(CMCLaunchExt))]
    public class ExtensionAbout : Ironring.Management.MMC.About
    {
        [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
        public ExtensionAbout()
        {
            // Registration must come before Load so that the description can be resolved.
            LocalisedStrings.Register();

            Description = LocalisedStrings.Load("$Description");

            MainIconIco = IconLibrary.GetSmallIcon(IconLibrary.IconId.Snapin, ObrotroColors.LowResColorMode);
            SmallOpenImageIco = IconLibrary.GetOpenIcon(IconLibrary.IconId.Snapin, ObrotroColors.LowResColorMode);
            SmallClosedImageIco = IconLibrary.GetClosedIcon(IconLibrary.IconId.Snapin, ObrotroColors.LowResColorMode);
            LargeImageIco = IconLibrary.GetLargeIcon(IconLibrary.IconId.Snapin, ObrotroColors.LowResColorMode);
        }
    }
}
