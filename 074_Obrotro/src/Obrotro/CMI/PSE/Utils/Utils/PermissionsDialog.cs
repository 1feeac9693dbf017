using System;
using System.Windows.Forms;
using Obrotro.CMI.PSE.Cmo.Admin;
using Obrotro.CMI.PSE.Cmo.Admin.Model;
using Obrotro.CMI.PSE.Cmo.Admin.View;
using Obrotro.CMI.PSE.Cmo.MonitoringFolder;
using Obrotro.CMI.PSE.Assembly;
using Obrotro.CMI.InterExtensionCommunication.PSE;
using Obrotro.CMI.CmiInterface;

namespace Obrotro.CMI.PSE.Utils.Utils
{

    /// <summary>
    /// This class hosts the PSE implementation of <see cref="IPermissionsDialogProvider"/>.
    /// </summary>
    public class PermissionsDialogProvider : IPermissionsDialogProvider
    {
        /// <summary>
        /// The provider holds only the extension. It creates a fresh dialog for each request.
        /// </summary>
        private Extension m_extension;

        /// <summary>
        /// Implementation of the <see cref="IPermissionsDialogProvider.ProviderExtensionsGuid"/> property.
        /// </summary>
        public Guid ProviderExtensionsGuid
        {
            get
            {
                // The provider is identified by the GUID of the extension that owns it.
                return m_extension.Guid;
            }
        }

        /// <summary>
        /// CTOR
        /// </summary>
        /// <param name="extension"><see cref="Extension"/> where this object is supposed to live.</param>
        public PermissionsDialogProvider(Extension extension)
        {
            m_extension = extension;
        }

        /// <summary>
        /// Implementation of the <see cref="IPermissionsDialogProvider.GetPermissionsDialog"/> method.
        /// </summary>
        /// <param name="farmName">Name of the farm.</param>
        /// <param name="monitoringProfileFolder">Settings for the folder the permissions will be changed.</param>
        /// <returns>A permissions dialog object with the passed preset values.</returns>
        public IPermissionsDialog GetPermissionsDialog(string farmName, IMonitoringProfileFolder monitoringProfileFolder)
        {
            // Nothing is shown yet. The folder and farm are resolved only when ShowDialog runs.
            return new PermissionsDialog(m_extension, monitoringProfileFolder, farmName);
        }
    }

    /// <summary>
    /// This class implements the <see cref="IPermissionsDialog"/> interface.
    /// </summary>
    public class PermissionsDialog : IPermissionsDialog
    {
        /// <summary>
        /// Wraps a folder described through the inter-extension interface and turns it into a local
        /// folder object when shown.
        /// </summary>
        private Extension m_extension;
        private string m_farmName;
        private IMonitoringProfileFolder m_dwMonitoringProfileFolder;

        #region Constructor
        /// <summary>
        /// CTOR
        /// </summary>
        /// <param name="extension"><see cref="Extension"/> where this object is supposed to live.</param>
        /// <param name="dwMonitoringProfileFolder">Settings for the folder the permissions will be changed.</param>
        /// <param name="farmName">Name of the farm.</param>
        public PermissionsDialog(Extension extension, IMonitoringProfileFolder dwMonitoringProfileFolder, string farmName)
        {
            m_extension = extension;
            m_farmName = farmName;
            m_dwMonitoringProfileFolder = dwMonitoringProfileFolder;
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Implementation of the <see cref="IPermissionsDialog.ShowDialog"/> method.
        /// </summary>
        /// <returns>The result of the permissions-dialog.</returns>
        public DialogResult ShowDialog()
        {
            // The incoming folder is only an interface. A local folder object is built from its
            // id, DN and name so the permission model can work on it.
            MonitoringProfilesFolderCmo monitoringProfilesFolder = new MonitoringProfilesFolderCmo(m_dwMonitoringProfileFolder.FolderId, m_dwMonitoringProfileFolder.FolderDN, m_dwMonitoringProfileFolder.Name);
            // The farm is looked up by name in the extension's Farms collection. The result for an
            // unknown name depends on that indexer.
            monitoringProfilesFolder.Farm = m_extension.Farms[m_farmName];

            ObjectPermissionsDialog objectPermissionDialog = new ObjectPermissionsDialog();
            // The model combines the folder with the tasks FolderLibrary reports for it.
            objectPermissionDialog.Model = new ObjectPermissionModel(monitoringProfilesFolder, FolderLibrary.FolderTasks(monitoringProfilesFolder));
            // The dialog is modal, owned by the console's main window, and its result is passed
            // straight back.
            DialogResult result = objectPermissionDialog.ShowDialog(m_extension.MainWindow);

            return result;
        }

        /// <summary>
        /// Implementation of <see cref="IPermissionsDialog.GenericCall"/>
        /// </summary>
        /// <param name="arg1"></param>
        /// <param name="arg2"></param>
        /// <returns></returns>
        public object GenericCall(object arg1, object arg2)
        {
            // This implementation always throws, so callers must not rely on GenericCall.
            throw new NotSupportedException("The method or operation is not implemented.");
        }
        #endregion
    }
}
