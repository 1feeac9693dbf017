using Ironring.Management.MMC;
using System;
using System.IO;
using System.Runtime.InteropServices;
using Obrotro.CMI.CmiLib;
using Obrotro.CMI.CmiInterface;

namespace Obrotro.CMI.CdfExtension
{
    /// <summary>
    /// Snap-In Extension to MMC.
    /// </summary>
    [Guid("E82B228F-623A-4D78-85D9-0E758E911766"), 
     ComVisible(true), 
     ProgId("Obrotro.CMI.CdfExtension.CdfExtension2"), 
     SnapinImport("{4F5F7E64-778B-4a73-8805-4C52B7801BC7}", "Namespace"), 
     SnapinIn("Diagnostic Facility Extension", "Obrotro Systems", false, "5.0.0.0", "CdfResource.dll", 1000)]
    public class CdfExtension : ExtensionBase, IDisposable
    {
        Extension m_cmiExtension;
        /// <summary>
        /// Static, so every instance and the Framework property share the framework from the latest
        /// initialisation.
        /// </summary>
        static ICmiFramework3 m_framework;
        
        /// <summary>
        /// Get the instance of the MMC framework from CMI, can be NULL if a connection
        /// to a CMOS Server has not been established at the time of extension load.
        /// </summary>
        public static ICmiFramework3 Framework
        {
           get { return m_framework; }
        }
        #region ExtensionBase Members
        /// <summary>
        /// Called by the snap-in extension framework to provide ICmoFramework or ICmiFramework3
        /// during the Initialize call, when an extension of this snap-in is being scoped in.
        /// </summary>
        /// <param name="cmiObject">The object being passed in from MMC.</param>
        protected override void InitialiseExtension(object cmiObject)
        {
            // Once an Extension exists, later initialisations are ignored. Until then each call
            // retries.
            if (m_cmiExtension != null)
                return;

            // An object that is not an ICmiFramework3 leaves Framework null and creates no
            // Extension.
            m_framework = cmiObject as ICmiFramework3;
            if(m_framework != null)
                m_cmiExtension = new Extension(m_framework);
        }
        #endregion

        #region IDisposable Members

        /// <summary>
        /// Unloads only if initialisation created an Extension. Framework stays set.
        /// </summary>
        public void Dispose()
        {
            if(m_cmiExtension != null)
                m_cmiExtension.Unload();
        }

        #endregion	
    }
   
    [ComVisible(true)]
    [AboutSnapin(typeof(CdfExtension))]
    [Guid("C6574881-A714-48DC-9E6C-19A39134DE2E")]
    public class CdfAbout : About
    {
        /// <summary>
        /// The static constructor runs once, before the first instance, so the string table is
        /// registered before the constructor's Load calls.
        /// </summary>
        static CdfAbout()
        {
            // Register an amended localized string table to the snapin
            Obrotro.CMI.CdfExtension.Resources.Localizer.Register();
        }

        public CdfAbout()
        {
            // Override the base About persistable information with values from the Localisable Resource File
            Description = Obrotro.CMI.CdfExtension.Resources.Localizer.Load("CDF_PRODUCT_", "$DESCRIPTION");
            Provider = Obrotro.CMI.CdfExtension.Resources.Localizer.Load("CDF_PRODUCT_", "$PROVIDER");
            Version = Obrotro.CMI.CdfExtension.Resources.Localizer.Load("CDF_PRODUCT_", "$VERSION");

            // CDF Extension Icon is defined in CdfResource.dll
            MainIconIco = Obrotro.CMI.CdfExtension.Resources.IconLibrary.GetLargeIcon(Obrotro.CMI.CdfExtension.Resources.IconLibrary.IconId.CDF_SNAPIN);
            // All four images use the same icon id.
            SmallOpenImageIco = Obrotro.CMI.CdfExtension.Resources.IconLibrary.GetOpenIcon(Obrotro.CMI.CdfExtension.Resources.IconLibrary.IconId.CDF_SNAPIN);
            SmallClosedImageIco = Obrotro.CMI.CdfExtension.Resources.IconLibrary.GetClosedIcon(Obrotro.CMI.CdfExtension.Resources.IconLibrary.IconId.CDF_SNAPIN);
            LargeImageIco = Obrotro.CMI.CdfExtension.Resources.IconLibrary.GetLargeIcon(Obrotro.CMI.CdfExtension.Resources.IconLibrary.IconId.CDF_SNAPIN);
        }
    }
}
