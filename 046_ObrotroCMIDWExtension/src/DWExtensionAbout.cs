namespace Obrotro.CMI.DWExtension
{
    using Ironring.Management.MMC;
    using System;
    using System.Runtime.InteropServices;
    using Obrotro.CMI.DWExtension.Localisation;
    using Obrotro.WinFormsControls;

    /// <summary>
    /// <see cref="About"/> component for the MMC snap-in. 
    /// </summary>
    [Guid("825FC1E4-1477-4248-8A1E-624C7CB8D8F7"), ComVisible(true)]
    [AboutSnapin(typeof(DWExtension))]
    public class DWExtensionAbout : About
    {
        /// <summary>
        /// Runs once, before the first instance is built, so the strings that the constructor loads
        /// are registered before any lookup.
        /// </summary>
        static DWExtensionAbout()
        {
            try
            {
                // Register localisation strings
                LocalisedString.Register();
            }
            catch (Exception)
            {
            }
        }

        public DWExtensionAbout()
        {
            // Each value is looked up by key in the strings registered by the static constructor.
            Description = LocalisedString.Load("$DashboardExtensionDescription");
            Provider = LocalisedString.Load("$DashboardExtensionProvider");
            Version = LocalisedString.Load("$DashboardExtensionVersion");

            // Set up the large icon used in the right-hand pane when the extension is the owner of the current selected node
            // and no other ls icon has been provided by the node itself
            MainIconIco = DWIconLibrary.GetLargeIcon(DWIconLibrary.IconId.EXTENSION, ObrotroColors.LowResColorMode);

            // Set up image used for the small icon, views etc
            SmallOpenImageIco = DWIconLibrary.GetSmallIcon(DWIconLibrary.IconId.EXTENSION, true);
            // Open and closed states share one small icon, so the node looks the same expanded or
            // collapsed.
            SmallClosedImageIco = DWIconLibrary.GetSmallIcon(DWIconLibrary.IconId.EXTENSION, true);

            // Set up LargeImage. Since this one does not have 2 modes (low color and true color)
            // we will have to use true color here all the time
            LargeImageIco = DWIconLibrary.GetLargeIcon(DWIconLibrary.IconId.EXTENSION, true);
        }
    }
}
