namespace Obrotro.CMI.DWExtension.CmoTypes.Config
{
    using Farm = Obrotro.CMI.DWExtension.CmoTypes.Farm;
    using System;
    using System.Collections.Generic;
    using Obrotro.CMI;
    using Obrotro.WinFormsControls.Forms;
    using Obrotro.CpsSdk;
    using Obrotro.CpsSdk.Base;
    using Obrotro.CMI.DWExtension.COM;
    using Obrotro.CMI.CmiInterface;
    using Obrotro.CMI.DWExtension.BaseTypes;
    using MetaFrameCOM;
    using System.Runtime.Serialization;
    using System.Windows.Forms;
    using Obrotro.CMI.DWExtension.Permissions;
    using Obrotro.CMI.DWExtension.Localisation;

    /// <summary>
    /// CmoBase derived class for Monitoring profile folders.
    /// </summary>
    /// <document>Development\DWCmiExtension\DWCmoBase_Development.doc</document>
    [Serializable]
    public class MonitoringProfileFolderCmo : BaseTypes.CmoBase, IKeyHolder, IExtendedInfoView, ICmoComparable
    {
        #region Operations

        /// <summary>
        /// Called to create CmoBase objects from SDK objects and add to
        /// the CMI view.  Creates the CmoTreeNode, sets the icon and
        /// adds to the DiscoveryManager tree.
        /// </summary>
        /// <param name="sdkObjects">Collection of SDK objects.</param>
        /// <param name="farmCmo">The parent farm object.</param>
        /// <param name="addNodeAggregator">The AddNodeAggregator that needs to be used to add </param>
        internal static void AddCmos(
            List<Obrotro.CpsSdk.Base.KeyedObject> sdkObjects,
            CmoTypes.Farm.Cmo farmCmo,
            AddNodeAggregator addNodeAggregator)
        {
            MonitoringProfileFolderCmo cmo;
            CmoTreeNode treeNode;
            CmoTreeNode newParentNode;

            // Foreach SDK object, create cmo
            foreach (MonitoringProfileFolder folder in sdkObjects)
            {
                cmo = new MonitoringProfileFolderCmo(farmCmo, folder, farmCmo.Extension);
                treeNode = new CmoTreeNode(cmo);
                cmo.CmoTreeNode = treeNode;

                try
                {
                    newParentNode = farmCmo.DiscoveredObjectsLookup.GetNode(folder.ParentFolderTypedKey);
                    farmCmo.DiscoveredObjectsLookup.AddNode(treeNode);
                    addNodeAggregator.AddNode(farmCmo.Extension.DiscoveryManager.GetPathForNode(newParentNode), treeNode);
                }
                catch (Exception e)
                {
                    farmCmo.Extension.SDKErrorHandler.HandleSdkException(e, false);
                }
            }
        }

        /// <summary>
        /// Update the corresponding CmoNode and SDK objects 
        /// and fire any events if necessary.
        /// </summary>
        /// <param name="cmoToUpdateHint">A dictionary containing a list of
        /// cmos to update and the type of update required.</param>
        /// <param name="farmCmo">The parent farm object</param>
        /// <param name="changeNodeAggregator">The ChangeNodeAggregator that needs to be used to update</param>
        internal static void UpdateCmos(
            Dictionary<ICmo, int> cmoToUpdateHint,
            CmoTypes.Farm.Cmo farmCmo,
            ChangeNodeAggregator changeNodeAggregator)
        {
            bool changeDisplayName;
            int updateHint;

            foreach (MonitoringProfileFolderCmo cmo in cmoToUpdateHint.Keys)
            {
                changeDisplayName = false;
                updateHint = cmoToUpdateHint[cmo];

                try
                {
                    // Check for changes in the displayname
                    string originalName = cmo.Name;

                    // Update the SDK object properties
                    cmo.SdkObject.LoadPropertyGroups(updateHint, true);

                    changeDisplayName = (originalName != cmo.Name);
                }
                catch (Exception e)
                {
                    cmo.Extension.SDKErrorHandler.HandleSdkException(e, false);
                }

                // General property group
                if ((updateHint & 1) > 0)
                {
                    if (changeDisplayName)
                    {
                        //
                        // Rename discovered object, this will update the DisplayName
                        //
                        cmo.Extension.DiscoveryManager.RenameNode(cmo.Path, cmo.Name);
                    }

                    changeNodeAggregator.AddCmoChange(cmo, NotificationFlags.ChangeProperty | NotificationFlags.ChangeTreeNode);
                }

            }
        }

        /// <summary>
        /// Move CMOs in the ICmo interface.
        /// </summary>
        /// <param name="movedCmos">List of CMOs to be moved.</param>
        /// <param name="targetCmos">List of Target CMOs <br/>
        /// The order of target Cmos correspond to the moved CMOs.</param>
        /// <param name="farmCmo">The parent farm object</param>
        /// <param name="moveNodeAggregator">The MoveNodeAggregator that needs to be used to move the object.</param>
        internal static void MoveCmos(
            List<ICmo> movedCmos,
            List<ICmo> targetCmos,
            Farm.Cmo farmCmo,
            MoveNodeAggregator moveNodeAggregator)
        {
            for (int i = 0; i < movedCmos.Count; i++)
            {
                CmoBase movedCmo = movedCmos[i] as CmoBase;

                if (movedCmo is MonitoringProfileCmo || movedCmo is MonitoringProfileFolderCmo)
                {
                    MonitoringProfileFolderCmo targetCmo = targetCmos[i] as MonitoringProfileFolderCmo;

                    if (targetCmo != null && movedCmo != null)
                    {
                        moveNodeAggregator.MoveNode(movedCmo.Path, targetCmo.Path);
                    }
                }
            }
        }

        /// <summary>
        /// Remove monitoring profile folders from configuration and fire any 
        /// events if necessary.
        /// </summary>
        /// <param name="cmos">Collection of cmos to delete.</param>
        /// <param name="farmCmo">The parent farm object</param>
        /// <param name="deleteNodeAggregator">DeleteNodeAggregator to use to delete the object.</param>
        internal static void DeleteCmos(
            List<ICmo> cmos,
            Farm.Cmo farmCmo,
            DeleteNodeAggregator deleteNodeAggregator)
        {
            
            foreach (MonitoringProfileFolderCmo cmo in cmos)
            {
                farmCmo.DiscoveredObjectsLookup.RemoveNode(cmo);

                deleteNodeAggregator.RemoveNode(farmCmo.Extension.DiscoveryManager.GetPathForNode(cmo.CmoTreeNode));
            }
        }

        #endregion Operations

        #region Properties

        /// <summary>
        /// Gets a value indicating whether this cmo can be renamed.
        /// </summary>
        public override bool CanBeRenamed
        {
            get
            {
                // Cannot rename the root profile folder
                if (RootFolder)
                {
                    return false;
                }

                bool canRename = PLVCheck.PermittedToEdit(s_renamePermissions, PLVContext);

                return canRename;
            }
        }

        /// <summary>
        /// Renames the object based on newName and returns a boolean to
        /// indicate sucess.
        /// Note that this operation should NOT take name validation into
        /// account and does NOT update the display name.
        /// </summary>
        /// <param name="newName">The new name of the object.</param>
        /// <returns>Indicates success/failure in renaming the cmo.</returns>
        /// <remarks>
        /// This is being used by the config subsystem API to rename
        /// devices - we need to ensure that we do not call the update display
        /// name in our overloaded member (as the old name would still exist
        /// after this operation and it would cause the move operation to complain)
        /// </remarks>
        public override bool OnRename(string newName)
        {
            // If the names are the same, no need to rename
            if (Name == newName)
            {
                return true;
            }

            // Clone new SDK object
            MonitoringProfileFolder changedSdkObject;

            bool retVal;

            // Check for name dupes
            // Validate folder name
            if (ValidSubItemName(newName))
            {
                try
                {
                    // Update folder
                    changedSdkObject = this.SdkObject.Clone();
                    changedSdkObject.Name = newName;
                    changedSdkObject.Save();
                
                    retVal = true;
                }
                catch (System.Exception e)
                {
                    HandleEx(e);
                    retVal = false;
                }
            }
            else
            {
                return false;
            }

            return retVal;
        }

        /// <summary>
        /// Validates the folder name given.
        /// </summary>
        /// <param name="folderName">The folder name to validate.</param>
        /// <returns>True if the name is good, false if not.</returns>
        internal bool ValidSubItemName(string folderName)
        {
            if (string.IsNullOrEmpty(folderName))
            {
                // No name - error
                string errorCaption = LocalisedString.Load("$MonFolderCreationErrorCaption");
                string errorText = LocalisedString.Load("$MonFolderCreationErrorEmptyText");

                CtxMessageBox.Show(
                    errorText,
                    errorCaption,
                    CtxButton.OK,
                    MessageBoxIcon.Warning);

                return false;
            }

            if (folderName.IndexOfAny(CmoBase.INVALID_NAME_CHARS) != -1)
            {
                // Invalid chars in name - error
                string errorCaption = LocalisedString.Load("$MonFolderCreationErrorCaption");
                string errorText = LocalisedString.Load("$MonFolderCreationErrorInvalidCharText");

                CtxMessageBox.Show(
                    errorText,
                    errorCaption,
                    CtxButton.OK,
                    MessageBoxIcon.Warning);

                return false;
            }

            if (CheckForDuplicateFolderName(folderName))
            {
                // Duplicate was found
                string errorCaption = LocalisedString.Load("$MonFolderCreationErrorCaption");
                string errorText = LocalisedString.Load("$MonFolderCreationErrorDuplicateText", folderName);

                CtxMessageBox.Show(
                    errorText,
                    errorCaption,
                    CtxButton.OK,
                    MessageBoxIcon.Warning);

                return false;
            }

            return true;
        }

        private bool CheckForDuplicateFolderName(string newName)
        {
            foreach (CmoTreeNode cmoTreeNode in this.CmoTreeNode.Children)
            {
                if (cmoTreeNode.Cmo is MonitoringProfileFolderCmo && cmoTreeNode.Cmo.Name == newName)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Store the newly created CmoTreeNode.
        /// </summary>
        /// <remarks>
        /// Keep track of a cmoTreeNode for this Cmo. Allows us to remove cmos
        /// from the DiscoveryMgr and CMI view.
        /// <br/>
        /// Because of the way CmoBase and CmoTreeNode depend upon each other
        /// we have to have one property that can be both <code>get</code> and
        /// <code>set</code>.
        /// </remarks>
        public override CmoTreeNode CmoTreeNode
        {
            get
            {
                return base.CmoTreeNode;
            }
            set
            {
                base.CmoTreeNode = value;
            }
        }

        /// <summary>
        /// Get the plv context associated with this object
        /// </summary>
        internal override IPLVContext PLVContext
        {
            get
            {
                return new PLVContext(this, this.FarmCmo);
            }
        }

        /// <summary>
        /// Filter the context menu tasks.
        /// </summary>
        /// <param name="allTasks">The collection of all possible tasks.</param>
        /// <returns>A collection containing the filtered task list.</returns>
        protected override CollectionOfICmiTask FilterTasks(CollectionOfICmiTask allTasks)
        {
            CollectionOfICmiTask tasks = new CollectionOfICmiTask(allTasks);

            if (RootFolder)
            {
                if (tasks.Contains(Obrotro.CMI.DWExtension.Tasks.MonitoringProfileFolder.DeleteMpfTask.Instance))
                {
                    tasks.Remove(Obrotro.CMI.DWExtension.Tasks.MonitoringProfileFolder.DeleteMpfTask.Instance);
                }

                if (tasks.Contains(Obrotro.CMI.DWExtension.Tasks.MonitoringProfileFolder.MoveMpfTask.Instance))
                {
                    tasks.Remove(Obrotro.CMI.DWExtension.Tasks.MonitoringProfileFolder.MoveMpfTask.Instance);
                }
            }

            if (FarmCmo.AdminType != MetaFrameAdminPermissionType.petFullAdmin)
            {
                if (tasks.Contains(Obrotro.CMI.DWExtension.Tasks.MonitoringProfileFolder.PermissionsMpfTask.Instance))
                {
                    tasks.Remove(Obrotro.CMI.DWExtension.Tasks.MonitoringProfileFolder.PermissionsMpfTask.Instance);
                }
                if (tasks.Contains(Obrotro.CMI.DWExtension.Tasks.MonitoringProfileFolder.NewMpfTask.Instance))
                {
                    tasks.Remove(Obrotro.CMI.DWExtension.Tasks.MonitoringProfileFolder.NewMpfTask.Instance);
                }
            }

            return base.FilterTasks(tasks);
        }
        #endregion Properties

        #region Constructors

        /// <summary>
        /// Constructor. Creates a new MonitoringProfileFolderCmo from
        /// the given MonitoringProfileFolder.  Sets the icon and CmoType.
        /// Called by non-client configuration.
        /// </summary>
        /// <param name="farmCmo">The parent farm object.</param>
        /// <param name="folder">The folder for which to create a cmo.</param>
        /// <param name="extension">The extension object.</param>
        /// <document>Development\DWCmiExtension\MemberDocuments\A_EHIneed.doc</document>
        internal MonitoringProfileFolderCmo(CmoTypes.Farm.Cmo farmCmo, MonitoringProfileFolder folder, DWCmiExtension extension) : base(extension)
        {
        
            m_FarmCmo = farmCmo;
            m_sdkObject = folder;

            InitCmoBase(MonitoringProfileFolderCmoType.Instance, false, DWIconLibrary.IconId.MONITORING_PROFILE_FOLDER);
        }

        internal override string CreateGlobalObjectIdentifier()
        {

            string idString = string.Format("{0}:{1}:{2}", MonitoringProfileFolderCmoType.Instance.Name, this.Uid, m_FarmCmo.Name);

            return idString;
        }

        private void HandleEx(Exception ex)
        {
            this.Extension.SDKErrorHandler.HandleSdkException(ex);
        }
        #endregion Constructors

        #region De/Serialization

        /// <summary>
        /// Constructor. Creates a new MonitoringProfileFolderCmo from an existing
        /// serialised CMO.
        /// </summary>
        /// <param name="info">The serialisation info.</param>
        /// <param name="context">The streaming context.</param>
        protected MonitoringProfileFolderCmo(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        /// <summary>
        /// Raises the OnDeserialization event.
        /// </summary>
        /// <param name="sender">The Deserializer.</param>
        public override void OnDeserialization(object sender)
        {
            base.OnDeserialization(this);

            // Get our stuff from the SerializationInfo
            GetDeserializeInfo(sender);

            // Our stuff isn't there, so we're a new CmoTypes.MonitoringProfileFolder.Cmo
            if (sender == null)
            {
                InitCmoBase(MonitoringProfileFolderCmoType.Instance, false, DWIconLibrary.IconId.MONITORING_PROFILE_FOLDER);
            }
        }

        #endregion De/Serialization

        #region SDK Objects

        [NonSerialized]
        private Obrotro.CpsSdk.MonitoringProfileFolder m_sdkObject;

        /// <summary>
        /// Gets and sets the SDK reference.
        /// </summary>
        /// <document>Development\DWCmiExtension\MemberDocuments\A_EHIneed.doc</document>
        internal Obrotro.CpsSdk.MonitoringProfileFolder SdkObject
        {
            get
            {
                return m_sdkObject;
            }
            set
            {
                m_sdkObject = value;
            }
        }

        [NonSerialized]
        private Obrotro.CMI.DWExtension.CmoTypes.Farm.Cmo m_FarmCmo;

        /// <summary>
        /// Gets the parent farm object.
        /// </summary>
        internal Obrotro.CMI.DWExtension.CmoTypes.Farm.Cmo FarmCmo
        {
            get
            {
                return m_FarmCmo;
            }
        }

        #endregion SDK Objects

        #region Public Accessors

        /// <summary>
        /// Friendly name for the folder.
        /// </summary>
        [CmiDetailColumn(0, 120, "MonitoringProfileFolderTitle")]
        public override string Name
        {
            get
            {
                if (RootFolder)
                {
                    return Obrotro.CMI.DWExtension.Localisation.LocalisedString.Load("$RootProfileFolderName");
                }
                else
                {
                    try
                    {
                        return m_sdkObject.Name;
                    }
                    catch (System.Exception e)
                    {
                        HandleEx(e);
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// Gets the id uniquely identifying the MonitoringProfileFolder.
        /// </summary>
        /// <document>Development\DWCmiExtension\MemberDocuments\A_EHIneed.doc</document>
        internal long Uid
        {
            get
            {
                try
                {
                    return m_sdkObject.Uid;
                }
                catch (System.Exception e)
                {
                    HandleEx(e);
                }

                return long.MinValue;
            }
        }

        /// <summary>
        /// Tells whether this is the root folder (i.e. <em>Default</em>).
        /// </summary>
        internal bool RootFolder
        {
            get
            {
                try
                {
                    return m_sdkObject.IsRootFolder;
                }
                catch (System.Exception e)
                {
                    HandleEx(e);
                }

                return false;
            }
        }

        /// <summary>
        /// Gets the root folder above this folder, or this folder if it is the root.
        /// </summary>
        internal MonitoringProfileFolderCmo TopLevelProfileFolderCmo
        {
            get
            {
                if (RootFolder)
                {
                    return this;
                }
                else
                {
                    for (CmoTreeNode node = CmoTreeNode.Parent;
                         node != null && node.Cmo is MonitoringProfileFolderCmo;
                         node = node.Parent)
                    {
                        MonitoringProfileFolderCmo current = node.Cmo as MonitoringProfileFolderCmo;
                        

                        if (current.RootFolder)
                        {
                            return current;
                        }
                    }

                    return null;
                }
            }
        }

        /// <summary>
        /// Gets the id of the parent folder.
        /// </summary>
        internal long ParentUid
        {
            get
            {
                return ParentFolderCmo.Uid;
            }
        }

        /// <summary>
        /// Gets the key identifying this object's parent folder.
        /// </summary>
        /// <document>Development\DWCmiExtension\MemberDocuments\A_EHIneed.doc</document>
        public TypedKeyBase ParentKey
        {
            get
            {
                return ParentFolderCmo.Key;
            }
        }

        /// <summary>
        /// Gets the key identifying this object.
        /// </summary>
        /// <document>Development\DWCmiExtension\MemberDocuments\A_EHIneed.doc</document>
        public TypedKeyBase Key
        {
            get
            {
                try
                {
                    return m_sdkObject.TypedKey;
                }
                catch (System.Exception e)
                {
                    HandleEx(e);
                }

                return null;
            }
        }

        internal MonitoringProfileFolderCmo ParentFolderCmo
        {
            get
            {
                if (RootFolder)
                {
                    return null;
                }

                return CmoTreeNode.Parent.Cmo as MonitoringProfileFolderCmo;
            }
        }

        #endregion Public Accessors

        /// <summary>
        /// The permissions required for renaming profile folders
        /// </summary>
        private static Obrotro.CMI.DWExtension.Permissions.IPLVPermissions s_renamePermissions = 
            new Obrotro.CMI.DWExtension.Permissions.PLVPermissions(
            CpsVersion.Ohio,
            CpsVersion.Ohio,
            Obrotro.CMI.DWExtension.Permissions.DWPermissions.MFPrivilegeEditMonProfiles,
            Obrotro.CMI.DWExtension.Permissions.DWPermissions.MFPrivilegeEditMonProfiles
            );

        #region IExtended Interface

        public string OnScreenHelp
        {
            get
            {
                return LocalisedString.Load("$MPFolderNode_Information");
            }
        }

        /// <summary>
        /// Extended view.
        /// </summary>
        /// <param name="extension">The extension on which the CMO is being selected.</param>
        /// <returns>The control which is the root of the tree.</returns>
        /// <remarks>
        /// This is called by the DetailsContainer.  
        /// </remarks>
        /// <document>Development\DWCmiExtension\MemberDocuments\A_EHIneed.doc</document>
        public System.Windows.Forms.Control GetAdditionalControl(ICmiExtension extension)
        {
            // We don't have a control
            return null;
        }

        /// <summary>
        /// Determines if 'tabbed' properties dialog should be shown for this Cmo.
        /// </summary>
        public bool SupressProperties
        {
            get
            {
                return true;
            }
        }

        #endregion IExtended Interface

        #region ICompare interface
        /// <summary>
        /// Compare two objects
        /// </summary>
        /// <param name="cmo">The CMO to compare to</param>
        /// <returns>
        /// returns -1 cmo1 less than cmo2,
        /// 0 is equal
        /// 1 if cmo1 is greater.
        /// </returns>
        public int CompareToCmo(ICmo cmo)
        {
            // folder should be shown first

            if (cmo is MonitoringProfileCmo)
            {
                return -1;
            }

            return Name.CompareTo(cmo.Name);
        }

        #endregion ICompare interface
    }
}
