using System;
using System.Runtime.InteropServices;
using Ironring.Management.MMC;
using Obrotro.CMI.PSE.Core.Resources;
using System.Resources;
using System.Windows.Forms;
using Obrotro.CMI.PSE.Core.ServiceManager;
using Obrotro.CMI.CmiInterface;

namespace Obrotro.CMI.PSE.Core.Extension
{
    #region About

    /// <summary>
    ///  So we can tell people which version of the snapin is which when they ask.
    /// </summary>
    [ComVisible(true), Guid("CEEF9A90-B9DD-4D49-9926-1868BFE28B69"), AboutSnapin(typeof(MMCExtension))]
    public class AboutPSE : About
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="AboutPSE"/> class.
        /// </summary>
        public AboutPSE()
        {

            // About dialogs are _not_ translated by the resource conversion tool, so the strings
            // have to go into the main language file below
            switch (CMIExtension.ExtensionMode)
            {
                // Only Tarpon has its own description and version strings. Any other mode falls
                // through to the default keys.
                case (ExtensionMode.Tarpon):
                    Description = ServiceManager.Services.ResString.GetGlobal("$About_Description_Tarpon");
                    Version = ServiceManager.Services.ResString.GetGlobal("$About_Version_Tarpon");
                    break;                
                default:
                    Description = ServiceManager.Services.ResString.GetGlobal("$About_Description");
                    Version = ServiceManager.Services.ResString.GetGlobal("$About_Version");
                    break;
            }

            // Provider text is the same in every mode. The main and large images are the 32x32
            // extension icon and both small images the 16x16 one, all at best depth, so the open
            // and closed states look alike.
            Provider = ServiceManager.Services.ResString.GetGlobal("$About_Provider");
            MainIconIco = ServiceManager.Services.ResIcon.GetUncachedIcon(
                IconId.Extension,
                IconType.Normal32x32,
                IconColorDepth.Best
                );
            SmallOpenImageIco = ServiceManager.Services.ResIcon.GetUncachedIcon(
                IconId.Extension,
                IconType.Normal16x16,
                IconColorDepth.Best
                );
            SmallClosedImageIco = ServiceManager.Services.ResIcon.GetUncachedIcon(
                IconId.Extension,
                IconType.Normal16x16,
                IconColorDepth.Best
                );
            LargeImageIco = ServiceManager.Services.ResIcon.GetUncachedIcon(
                IconId.Extension,
                IconType.Normal32x32,
                IconColorDepth.Best
                );
        }
    }

    #endregion

    #region MMCExtension
    /// <summary>
    /// MMCExtension class.<br/>
    /// This class is used to hook into the container and to host the ICmiExtension object.
    /// </summary>
    [ProgId("Obrotro.CMI.PSE.MMCExtension"), ComVisible(true),
    SnapinIn("XenApp Extension", "Obrotro Systems, Inc.", false, "5.0", "PSEResource.dll", 1000),
    Guid("88A3E772-C170-4921-B37E-31BB039D6C41"),
    SnapinImport("{4F5F7E64-778B-4a73-8805-4C52B7801BC7}", "Namespace"),
    ]
    public class MMCExtension : ExtensionBase, IDisposable
    {
        /// <summary>
        /// Created at most once, in InitialiseExtension, and unloaded only on explicit disposal.
        /// </summary>
        private CMIExtension m_cmiExtension;

        /// <summary>
        /// Initializes a new instance of the <see cref="MMCExtension"/> class.
        /// </summary>
        public MMCExtension()
        {
            // The help file name is read once, when the snap-in object is constructed.
            HelpFileName = ServiceManager.Services.Help.HelpFile;
        }

        /// <summary>
        /// Initialises the extension.
        /// </summary>
        /// <param name="cmiObject">The cmi object.</param>
        protected override void InitialiseExtension(object cmiObject)
        {
            // Repeated calls are ignored once an extension exists. If cmiObject is not an
            // ICmiFramework3, nothing is created, so a later call can still create one.
            if (m_cmiExtension != null)
            {
                // Only initialise once!
                return;
            }
            ICmiFramework3 framework = cmiObject as ICmiFramework3;
            if (framework != null)
            {
                m_cmiExtension = ServiceManager.Services.Extension.Create(framework);
            }
        }

        #region Disposal

        /// <summary>
        /// Destroys external (non-garbage collected) resources.
        /// </summary>
        /// <param name="disposing">true when called from Dispose, false when called from finalize</param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Unload runs only on the Dispose path. When finalising, the objects it would call
                // may already have been finalised, so nothing is done.
                if (m_cmiExtension != null)
                {
                    m_cmiExtension.Unload();
                }
            }
        }

        /// <summary>
        /// Destroys external (non-garbage collected) resources.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // The finalizer is suppressed after explicit disposal, because it would have nothing
            // further to do.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Finalizes this instance.
        /// </summary>
        ~MMCExtension()
        {
            Dispose(false);
        }
        #endregion
    }

    #endregion

}
