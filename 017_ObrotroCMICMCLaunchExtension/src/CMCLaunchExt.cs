/*
 * Connects the snap-in extension to the console framework. The constructor registers localised
 * strings, and the host later calls InitialiseExtension with the framework object. That call
 * creates the Extension that supplies the task, and Dispose unloads it. Only one Extension is
 * created per instance, however often initialisation is called.
 */
using System.Security.Permissions;
using System.Runtime.InteropServices;

using Ironring.Management.MMC;

using Obrotro.CMI.CMCLaunchExtension.Localisation;
using Obrotro.CMI.CmiInterface;

namespace Obrotro.CMI.CMCLaunchExtension 
{
    [Guid("47147579-8808-4dee-93D9-97F589DD2BDF")]
    [SnapinIn("XenApp Advanced Configuration Tool", 
              "Obrotro Systems, Inc.", 
              false, 
              "5.0", 
              "LegacyToolsResource.dll", 
              1000)]
    [SnapinImport("{4F5F7E64-778B-4a73-8805-4C52B7801BC7}", "Namespace")]
    [ProgId("Obrotro.ctx_cmi.CMCLaunchExtension")]
    [ComVisible(true)]
    public class CMCLaunchExt : ExtensionBase, System.IDisposable
    {

        #region Private Member Variables
        private Extension m_cmiExtension;
        #endregion

        #region Constructors and Destructors
        [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
        public CMCLaunchExt() 
        {
            LocalisedStrings.Register();
        }
        #endregion

        #region Snapin Callbacks

        [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
        protected override void InitialiseExtension(object cmiObject)
        {
            // Repeated initialisation is ignored once an Extension exists.
            if (m_cmiExtension != null)
            {
                return;
            }

            // If the host object is not an ICmiFramework, no Extension is created, so no task is
            // offered and Dispose has nothing to unload.
            ICmiFramework framework = cmiObject as ICmiFramework;
            if (framework != null)
            {
                // The framework's DiscoveryLock is passed as the window that later owns the launch
                // dialog.
                m_cmiExtension = new Extension( framework, framework.DiscoveryLock);
            }
        }

        #endregion
    #region IDisposable

        /// <summary>
        /// Disposes of any unmanaged resources and prepares this object for garbage
        /// collection
        /// </summary>
        [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Disposes of any unmanaged resources and prepares this object for garbage
        /// collection
        /// </summary>
        [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
        protected virtual void Dispose(bool disposing)
        {
            // Clearing the field after Unload makes any later Dispose call do nothing.
            if (disposing && m_cmiExtension != null)
            {
                // Dispose managed resources.
                m_cmiExtension.Unload();
                m_cmiExtension = null;
            }
        }

        #endregion
    }
}
