using System.Collections.ObjectModel;

using Obrotro.CMI.PSE.Interfaces;
using Obrotro.CMI.PSE.Cmo.Farm;

namespace Obrotro.CMI.PSE.Cmo.Admin.Model
{
    /// <summary>
    /// Interface that is implemented by all Model classes used in conjunction with the 
    /// ObjectPermissionDialog.
    /// </summary>
    public interface IObjectPermissionModel
    {
        /// <summary>
        /// Gets or sets the farm.
        /// </summary>
        /// <value>The farm.</value>
        FarmCmo Farm
        {
            // Farm has a setter here, while IHasFarm exposes it read-only, so an implementation
            // can be given its farm after construction.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the permission tasks.
        /// </summary>
        /// <value>The permission tasks.</value>
        ReadOnlyCollection<PermissionNode> PermissionTasks
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the administrators.
        /// </summary>
        /// <value>The administrators.</value>
        Collection<AdminCmo> Administrators
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the administrators.
        /// </summary>
        /// <value>The administrators.</value>
        Collection<AdminCmo> AllFarmAdmins
        {
            // Read-only, unlike Administrators, which the dialog can replace. Both collections
            // hold AdminCmo entries.
            get;
        }

        /// <summary>
        /// Gets the folder.
        /// </summary>
        /// <value>The folder.</value>
        IBaseFolderCmo Folder
        {
            get;
        }

        /// <summary>
        /// Gets the name of the folder.
        /// </summary>
        /// <value>The name of the folder.</value>
        string FolderName
        {
            get;
        }

        /// <summary>
        /// Gets or sets a value indicating whether folder has subfolders.
        /// </summary>
        /// <value><c>true</c> if has subfolders; otherwise, <c>false</c>.</value>
        bool HasSubfolders
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether [copy all to subfolders].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [copy all to subfolders]; otherwise, <c>false</c>.
        /// </value>
        bool CopyAllToSubfolders
        {
            // CopyAllToSubfolders and CopySelectedToSubfolders are separate flags. Nothing here
            // keeps both from being true at once, so implementations decide what that means.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether [copy selected to subfolders].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [copy selected to subfolders]; otherwise, <c>false</c>.
        /// </value>
        bool CopySelectedToSubfolders
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the selected admin.
        /// </summary>
        /// <value>The selected admin.</value>
        AdminCmo SelectedAdmin
        {
            // RemoveSelectedAdmin acts on this admin, so set it before calling that method.
            get;
            set;
        }

        /// <summary>
        /// Removes the selected admin.
        /// </summary>
        /// <param name="withSubFolders">if set to <c>true</c> [with sub folders].</param>
        /// 
        /// Method that removes the current admin from the administrator list.
        void RemoveSelectedAdmin(bool withSubFolders);


        /// <summary>
        /// Commits this instance.
        /// </summary>
        /// Method that commits all changes made to the DataModel and ObjectPermissionDialog.
        void Commit();
    }
}
