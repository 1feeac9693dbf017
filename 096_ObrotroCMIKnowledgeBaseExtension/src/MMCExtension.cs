using System;
using System.Runtime.InteropServices;
using Ironring.Management.MMC;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.KnowledgeBaseExtension.Localisation;

namespace Obrotro.CMI.KnowledgeBaseExtension
{
    /// <summary>
    /// MMC Extension class definition
    /// </summary>
    [
        Guid("BF29D8E6-644B-417e-9919-06ADEB4BAD0C"),
        ProgId("Obrotro.ctx_cmi.KnowledgeBaseExtension"),
        SnapinIn("My Knowledge", "Obrotro Systems",
        false, "1.0.0.0", "KBEResource.dll", 1000),
        SnapinImportAttribute("{4F5F7E64-778B-4a73-8805-4C52B7801BC7}", "Namespace")
    ]
    [ComVisible(true)]
    public class MMCExtension : ExtensionBase, IDisposable
    {
        /// <summary>
        /// Stays null until InitialiseExtension receives an ICmiFramework3 object.
        /// </summary>
        private CMIExtension m_cmiExtension = null;

        /// <summary>
        /// Static constructor registering localised strings on extension load
        /// </summary>
        static MMCExtension()
        {
            try
            {
                LocalisedString.Register();
            }
            catch (Exception)
            {
                // ignore any exceptions, so the extension can still be loaded,
                // should a locale file be missing or damaged
            }

        }

        /// <summary>
        /// Default constructor
        /// </summary>
        public MMCExtension()
        {
            // set the help file
            HelpFileName = CMIExtension.GetHelpFileName();

            LinkedHelpFileNames = CMIExtension.GetLinkedHelpFileNames();
        }

        /// <summary>
        /// Override: initializes the extension
        /// </summary>
        /// <param name="cmiObject">CMI interface object</param>
        protected override void InitialiseExtension(object cmiObject)
        {
            // InitialiseExtension may be called more than once; only the first successful
            // framework connection is kept, and later calls leave it in place.
            if (m_cmiExtension != null)
            {
                return;
            }

            // If the object does not implement ICmiFramework3, the field stays null, so a later
            // call can still connect and Dispose has nothing to unload.
            var cmiFramework = cmiObject as ICmiFramework3;
            if (cmiFramework != null)
            {
                m_cmiExtension = new CMIExtension(cmiFramework);
            }
        }

        /// <summary>
        /// Unloads and releases the extension
        /// </summary>
        public void Dispose()
        {
            // Unload is only called when InitialiseExtension actually created the extension.
            if (m_cmiExtension != null)
            {
                m_cmiExtension.Unload();
            }
        }
    }

    /// <summary>
    /// Class to provide "about" information for the snapin
    /// </summary>
    [
    ComVisible(true),
    Guid("D84A00D6-7C4D-4c2b-B4EC-16DDEDB919E5"),
    AboutSnapin(typeof(MMCExtension))
    ]
    public class ExtensionSnapinAbout : About
    {
        /// <summary>
        /// This runs before the first instance is built, so the strings are registered before the
        /// Load calls below, whether or not MMCExtension has been loaded yet.
        /// </summary>
        static ExtensionSnapinAbout()
        {
            try
            {
                LocalisedString.Register();
            }
            catch (Exception)
            {
                // ignore any exceptions, so the extension can still be loaded,
                // should a locale file be missing or damaged
            }

        }

        /// <summary>
        /// Sets up the about information of the snapin.
        /// This information shows up in MMC when the snapin is
        /// added to the console and when the user presses the
        /// properties button.
        /// </summary>
        public ExtensionSnapinAbout()
        {

            // The texts come from the "KnowledgeCenterExtension_Global_" resources, so the about
            // box follows the registered locale.
            Description = LocalisedString.Load("KnowledgeCenterExtension_Global_", "$Description");
            Provider = LocalisedString.Load("KnowledgeCenterExtension_Global_", "$Provider");
            Version = LocalisedString.Load("KnowledgeCenterExtension_Global_", "$Version");

            // Provide about images.
            MainIconIco = IconLibrary.GetLargeIcon(IconLibrary.IconId.SNAPIN, Obrotro.WinFormsControls.ObrotroColors.LowResColorMode);

            SmallOpenImageIco = IconLibrary.GetOpenIcon(IconLibrary.IconId.SNAPIN, true);
            SmallClosedImageIco = IconLibrary.GetClosedIcon(IconLibrary.IconId.SNAPIN, true);
            LargeImageIco = IconLibrary.GetLargeIcon(IconLibrary.IconId.SNAPIN, true);
        }
    }
}
