using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Xml;

using Obrotro.CpsSdk.Base;
using Obrotro.CpsSdk.Common;
using Obrotro.CpsSdk.Connections;
using Obrotro.CpsSdk.Exceptions;
using Obrotro.CpsSdk.Framework;
using Obrotro.CpsSdk.Localisation;
using Obrotro.CpsSdk.ComInterop;

using ObrotroIMACOM;
using ObrotroCPSCOM;
using ObrotroRADECOM;

namespace Obrotro.CpsSdk
{
    /// <summary>
    /// Defines a <see cref="Farm"/>'s Server Folder, idenified by its <see cref="DN"/> and <see cref="Uid"/>.
    /// </summary>
    [Serializable]
    public class ServerFolder : KeyedObject, IFolder, ILoadable, ISaveable, IDeletable, IMoveable, ITaskPermissions, IQuerySessions, ISerializable
    {
        /// <summary>
        /// These property group IDs are specific to <see cref="ServerFolder"/>.
        /// </summary>
        [ComVisible(false)]
        public static class GroupIds
        {
            /// <summary>
            /// Properties that are inherent when the object is obtained through <see cref="System.Data.DataSet"/> data binding.
            /// </summary>
            public const int Inherent = 0;

            /// <summary>
            /// Properties that are inherent when the object is obtained through an enumeration operation, i.e. is included in a <see cref="ServerFolderCollection"/>.
            /// </summary>
            public const int Enumeration = 1;

            /// <summary>
            /// Properties that are inherent when the following requirements are met:
            /// <list type="bullet">
            /// <item><description>The object is obtained through an enumeration operation, i.e. is included in a <see cref="ServerFolderCollection"/>, or</description></item>
            /// <item><description>The object is obtained through a <see cref="Farm"/> operation, e.g. <see cref="Farm.CreateServerFolder"/> or <see cref="Farm.GetServerFolder(string)"/>.</description></item>
            /// </list>
            /// </summary>
            public const int Basic = 2;

            /// <summary>
            /// Properties that are inherent when the object is obtained through <see cref="Farm.EnumServerFolders"/> and the local <see cref="FarmInstance"/>'s <see cref="FarmInstance.AdminPrivilege"/> is <see cref="PrivilegeType.Custom"/>.
            /// </summary>
            public const int Permissions = 4;

            /// <summary>
            /// Properties that are related but do not belong to the object itself.
            /// </summary>
            public const int Parent = 8;
        }

        /// <summary>
        /// Creates a <see cref="ServerFolder"/> instance initialised with the specified <see cref="Uid"/>, <see cref="DN"/> and <see cref="FarmConnection"/>. (<see cref="Farm.EnumServerFolders"/>)
        /// </summary>
        /// <param name="uid"></param>
        /// <param name="dn"></param>
        /// <param name="parentUid"></param>
        /// <param name="farmConnection"></param>
        /// <returns></returns>
        internal static ServerFolder Create(long uid, string dn, long parentUid, FarmConnection farmConnection)
        {
            ServerFolder folder = new ServerFolder(farmConnection, new TypedKey<ServerFolder>(uid));
            folder.m_uid = uid;
            folder.m_dn = dn;
            // On the enumeration path the name and parent come from the DN and parentUid without a
            // farm call. m_dn must be set before LoadFolderName runs.
            folder.LoadFolderName();
            folder.LoadParentFolderKey(parentUid);

            folder.Initialise();

            return folder;
        }

        /// <summary>
        /// Creates a <see cref="ServerFolder"/> instance initialised with the specified <see cref="TypedKey{TCpsObject}"/> and <see cref="FarmConnection"/>. (<see cref="Farm.GetServerFolder(TypedKey{ServerFolder})"/>)
        /// </summary>
        /// <param name="key"></param>
        /// <param name="farmConnection"></param>
        /// <returns></returns>
        internal static ServerFolder Create(TypedKey<ServerFolder> key, FarmConnection farmConnection)
        {
            ServerFolder folder = new ServerFolder(farmConnection, key);
            // Only the property the key is built on is known. The other stays -1 or null until a
            // Basic load, so WriteXmlKey sends just that one.
            folder.m_uid = (key.PropertyName == "Uid") ? Convert.ToInt64(key.Value) : -1;
			folder.m_dn = (key.PropertyName == "DN") ? Convert.ToString(key.Value) : null;

            folder.Initialise();

            return folder;
        }

        /// <summary>
        /// Creates a new instance of <see cref="ServerFolder"/> with the specified <see cref="FarmConnection"/>. (<see cref="Farm.CreateServerFolder"/>)
        /// </summary>
        /// <param name="farmConnection"></param>
        /// <returns></returns>
        internal static ServerFolder Create(FarmConnection farmConnection)
        {
            ServerFolder folder = new ServerFolder(farmConnection);
            // -1 means no UID yet. WriteXmlKey omits FolderUID for it, and SaveNewObject replaces
            // it.
            folder.m_uid = -1;
            folder.Initialise();

            return folder;
        }

        #region Constructors
        private ServerFolder(FarmConnection farmConnection, TypedKey<ServerFolder> key)
            : base(farmConnection, key)
        {
        }

        private ServerFolder(FarmConnection farmConnection)
            : base(farmConnection)
        {
        }

        #pragma warning disable 628
        
        /// <summary>
        /// Initializes a new instance of the ServerFolder class with serialized data. 
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected ServerFolder(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        #pragma warning restore 628

        /// <summary>
        /// Initializes a new instance of the ServerFolder class.
        /// </summary>
        protected ServerFolder()
        {
        }
        #endregion

        [ComVisible(false)]
        #region TypedKey<ServerFolder> Property
        /// <summary>
        /// Gets an object that uniquely identifies a server folder.
        /// </summary>
        public virtual new TypedKey<ServerFolder> TypedKey
        {
            get { return (TypedKey<ServerFolder>)base.TypedKey; }
        }
        #endregion

        #region Uid Property
        /// <summary>
        /// A system generated unique ID used to represent an instance of <see cref="ServerFolder"/>.
        /// </summary>
        [Key(Primary = true), PropertyGroup(GroupIds.Inherent)]
        public virtual long Uid
        {
            get
            {
                OnPropertyAccessed("Uid");
                return m_uid;
            }
        }
        #endregion

        #region UidString Property
        /// <summary>
        /// Gets the System generated unique ID used to represent an instance of <see cref="ServerFolder"/>.
        /// </summary>
        [PropertyGroup(GroupIds.Inherent)]
        public virtual string UidString
        {
            get
            {
                OnPropertyAccessed("UidString");
                // A new folder gives "-1".
                return m_uid.ToString();
            }
        }
        #endregion

        #region Name Property
        /// <summary>
        /// Gets or sets the name of the <see cref="ServerFolder"/>.
        /// </summary>
        /// <exception cref="System.NotSupportedException">The root folder can't be renamed.</exception>
        /// <exception cref="System.ArgumentNullException"><paramref name="value"/> is <b>null</b>.</exception>
        [PropertyGroup(GroupIds.Basic)]
        public virtual string Name 
        {
            get
            {
                OnPropertyAccessed("Name");
                return m_name;
            }

            set
            {
                // Validation and the root check run before anything changes, so a rejected value
                // leaves the name untouched.
                ImaUtil.ThrowIfInvalidParameter("value", value);
                if (m_isRootFolder)
                {
                    throw new NotSupportedException(LocalisedStrings.GetString("ERROR_CANT_RENAME_ROOT_FOLDER"));
                }

                // Longer names are cut rather than rejected. For example, a 300-character name
                // keeps its first 255 characters.
                if (value.Length > MaxFolderNameLength)
                {
                    value = value.Substring(0, MaxFolderNameLength);
                }

                OnPropertyAccessed("Name");
                m_name = value;
                OnPropertyModified("Name");
            }
        }

        /// <summary>
        /// Gets an object that can be used to identify the instance of the <see cref="IKeyedObject"/>.
        /// </summary>
        [PropertyGroup(GroupIds.Basic)]
        public override string ObjectName
        {
            get { return Name; }
        }
        #endregion

        private const int MaxFolderNameLength = 255;

        #region DN Property
        /// <summary>
        /// Gets the distinguished name of the <see cref="ServerFolder"/>.
        /// </summary>
        [Key, PropertyGroup(GroupIds.Basic)]
        public virtual string DN
        {
            get
            {
                OnPropertyAccessed("DN");
                return m_dn;
            }
        }
        #endregion

        #region IsRootFolder Property
        /// <summary>
        /// True indicates this is a root folder.
        /// </summary>
        [PropertyGroup(GroupIds.Basic)]
        public virtual bool IsRootFolder
        {
            get { return m_isRootFolder; }
        }
        #endregion

        #region ParentFolderKey Property
        /// <summary>
        /// Gets or sets a key to the <see cref="Farm"/>'s <see cref="ServerFolder"/> object used to identify the parent of
        /// a sub <see cref="ServerFolder"/> in the database.
        /// </summary>
        [NoCopy, PropertyGroup(GroupIds.Parent)]
        public virtual string ParentFolderKey
        {
            get
            {
                OnPropertyAccessed("ParentFolderKey");
                return TypedKeyBase.NullableToString(this.ParentFolderTypedKey);
            }

            set
            {
                OnPropertyAccessed("ParentFolderKey");
                this.ParentFolderTypedKey = new TypedKey<ServerFolder>(value);
                OnPropertyModified("ParentFolderKey");
            }
        }
        #endregion

        #region ParentFolderTypedKey Property
        /// <summary>
        /// Gets or sets a typed key corresponding to the key to the <see cref="Farm"/>'s <see cref="ServerFolder"/> object used to identify the parent of
        /// a sub <see cref="ServerFolder"/> in the database, or <b>null</b> if unset.
        /// </summary>
        /// <exception cref="System.NotSupportedException">The root folder has no parent.</exception>
        /// <exception cref="System.InvalidOperationException">The parent folder of a new folder is not initialized.</exception>
        /// <exception cref="System.ArgumentNullException"><paramref name="value"/> is <b>null</b>.</exception>
        [ComVisible(false), PropertyGroup(GroupIds.Parent)]
        public virtual TypedKey<ServerFolder> ParentFolderTypedKey
        {
            get
            {
                OnPropertyAccessed("ParentFolderTypedKey");
                
                // The root check comes first, so a root folder always throws here.
                if (m_isRootFolder)
                {
                    throw new NotSupportedException(LocalisedStrings.GetString("ERROR_NO_PARENT_FOR_ROOT_FOLDER"));
                }

                // A new folder has no parent until one is assigned, and reading it earlier throws
                // instead of returning null.
                if (IsNew && (m_parentFolderKey == null))
                {
                    throw new InvalidOperationException(LocalisedStrings.GetString("ERROR_NO_PARENT_FOR_NEW_FOLDER"));
                }

                return m_parentFolderKey;
            }

            set
            {
                // All checks run before OnPropertyAccessed, so a rejected value reaches neither
                // OnPropertyAccessed nor OnPropertyModified.
                if (value == null)
                {
                    throw new ArgumentNullException(LocalisedStrings.GetString("ERROR_KEY_NULL_INVALID"));
                }

                if (m_isRootFolder)
                {
                    throw new NotSupportedException(LocalisedStrings.GetString("ERROR_CANT_MOVE_ROOT_FOLDER"));
                }

                if (value.Equals(this.TypedKey))
                {
                    throw new NotSupportedException(LocalisedStrings.GetString("ERROR_CANT_MOVE_FOLDER_TO_ITSELF"));
                }

                OnPropertyAccessed("ParentFolderTypedKey");
                m_parentFolderKey = value;
                OnPropertyModified("ParentFolderTypedKey");
            }
        }
        #endregion

        #region SubFolderKeys Property
        /// <summary>
        /// Gets a collection of keys to <see cref="Farm"/>'s <see cref="ServerFolder"/> object that are sub-folders of the current folder.
        /// </summary>
        [NoBind, NoCopy, PropertyGroup(GroupIds.Basic)]
        public virtual StringCollection SubFolderKeys
        {
            get
            {
                OnPropertyAccessed("SubFolderKeys");
                return TypedKeyCollection<ServerFolder>.NullableStringCollection(this.SubFolderTypedKeys);
            }
        }
        #endregion

        #region SubFolderTypedKeys Property
        /// <summary>
        /// Gets a collection of typed keys to <see cref="Farm"/>'s <see cref="ServerFolder"/> object that are sub-folders of the current folder.
        /// </summary>
        [PropertyGroup(GroupIds.Basic), ComVisible(false)]
        public virtual TypedKeyCollection<ServerFolder> SubFolderTypedKeys
        {
            get
            {
                OnPropertyAccessed("SubFolderTypedKeys");
                return m_subFolderKeys;
            }
        }
        #endregion

        #region ServerKeys Property
        /// <summary>
        /// Gets a collection of keys to <see cref="Farm"/>'s server objects that are directly in the current folder.
        /// </summary>
        [NoBind, NoCopy, PropertyGroup(GroupIds.Basic)]
        public virtual StringCollection ServerKeys
        {
            get
            {
                OnPropertyAccessed("ServerKeys");
                return TypedKeyCollection<Server>.NullableStringCollection(this.ServerTypedKeys);
            }
        }

        #region IFolder Members

        /// <summary>
        /// Returns a collection of keys to child items (servers for server folders).
        /// </summary>
        StringCollection IFolder.ChildItemKeys
        {
            // For server folders the child items are the direct servers, not sub-folders.
            get { return this.ServerKeys; }
        }

        /// <summary>
        /// Returns the type of the folder's child items (servers for server folders).
        /// </summary>
        Type IFolder.ChildItemType
        {
            get { return typeof(Server); }
        }

        #endregion

        #endregion

        #region ServerTypedKeys Property
        /// <summary>
        /// Gets a collection of typed keys to <see cref="Farm"/>'s server objects that are directly in the current folder.
        /// </summary>
        [ComVisible(false), PropertyGroup(GroupIds.Basic)]
        public virtual TypedKeyCollection<Server> ServerTypedKeys
        {
            get
            {
                OnPropertyAccessed("ServerTypedKeys");
                return m_serverKeys;
            }
        }
        #endregion

        #region TaskPermissions Property
        /// <summary>
        /// Gets a collection of administrator tasks that is applicable to a <see cref="ServerFolder"/> instance.
        /// </summary>
        [PropertyGroup(GroupIds.Permissions)]
        public virtual ValueCollection<AdminTask> TaskPermissions
        {
            [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "Obrotro.CpsSdk.ComInterop.WrapperMarshaler")]
            get
            {
                OnPropertyAccessed("TaskPermissions");
                return m_permissions;
            }
        }
        #endregion

        #region QuerySessions Method
        /// <summary>
        /// Enumerates the sessions on all the servers directly in this folder.
        /// </summary>
        /// <returns></returns>
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "Obrotro.CpsSdk.ComInterop.WrapperMarshaler")]
        public virtual SessionCollection QuerySessions()
        {
            return this.QuerySessions(false);
        }
        #endregion

        #region QuerySessionCount Method
        /// <summary>
        /// Gets the count of the current sessions on all the servers directly in this folder.
        /// </summary>
        /// <returns></returns>
        public virtual int QuerySessionCount()
        {
            return this.QuerySessionCount(false);
        }
        #endregion

        #region QuerySessions(bool) Method
        /// <summary>
        /// Enumerates the sessions on all the servers in the current folder, optionally including the servers in all sub folders.
        /// </summary>
        /// <returns></returns>
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "Obrotro.CpsSdk.ComInterop.WrapperMarshaler")]
        public virtual SessionCollection QuerySessions(bool includeSubfolders)
        {
            TypedKey<Server>[] serverKeys;

            if (!includeSubfolders)
            {
                // Direct servers come from the loaded ServerTypedKeys and are copied into an array
                // for EnumServerObjects.
                serverKeys = new TypedKey<Server>[this.ServerTypedKeys.Count];
                this.ServerTypedKeys.CopyTo(serverKeys, 0);
                return Session.EnumServerObjects(this.FarmConnection, serverKeys, true, true);
            }

            // Convert.ToUInt64 throws OverflowException when m_uid is -1, as it is for a new
            // folder. With sub-folders included, servers are fetched from the farm rather than
            // taken from ServerTypedKeys.
            serverKeys = GetServersFromFolders(this.FarmConnection, new ulong[] { Convert.ToUInt64(m_uid) }, true);
            return Session.EnumServerObjects(this.FarmConnection, serverKeys, true, true);
        }
        #endregion

        #region QuerySessionCount(bool) Method
        /// <summary>
        /// Gets the current session count of all servers in the current folder, optionally including the servers in all sub folders.
        /// </summary>
        /// <returns></returns>
        public virtual int QuerySessionCount(bool includeSubfolders)
        {
            TypedKey<Server>[] serverKeys;

            if (!includeSubfolders)
            {
                // A folder with no direct servers returns 0 without a farm call.
                if (this.ServerTypedKeys.Count == 0)
                {
                    return 0;
                }

                serverKeys = new TypedKey<Server>[this.ServerTypedKeys.Count];
                this.ServerTypedKeys.CopyTo(serverKeys, 0);
                return (int)Session.GetServerSessionCount(this.FarmConnection, serverKeys, true);
            }

            // Convert.ToUInt64 throws OverflowException when m_uid is -1.
            serverKeys = GetServersFromFolders(this.FarmConnection, new ulong[] { Convert.ToUInt64(m_uid) }, true);
            return (int)Session.GetServerSessionCount(this.FarmConnection, serverKeys, true);
        }
        #endregion

        #region Clone Method
        /// <summary>
        /// Gets a copy of the current <see cref="ServerFolder"/> object.
        /// </summary>
        /// <returns>A copy of the current <see cref="ServerFolder"/> object.</returns>
        public virtual ServerFolder Clone()
        {
            return (ServerFolder)this.CloneObj();
        }
        #endregion

        #region Load Method
        /// <summary>
        /// Loads the attibutes for the current <see cref="ServerFolder"/> instance from the <see cref="Farm"/>, according to the <see cref="PropertyGroupAttribute"/>.
        /// </summary>
        [ComVisible(false)]
        public virtual void Load()
        {
            this.InternalLoad();
        }

        /// <summary>
        /// Loads the attibutes for the current <see cref="ServerFolder"/> instance from the <see cref="Farm"/>, according to the <see cref="PropertyGroupAttribute"/>.
        /// </summary>
        /// <param name="refresh">Indicates whether to refresh registered properties or not.</param>
        public virtual void Load(bool refresh)
        {
            this.InternalLoad(refresh);
        }
        #endregion

        #region LoadPropertyGroups Method
        /// <summary>
        /// Loads the attibutes for the current <see cref="ServerFolder"/> instance from the <see cref="Farm"/>, according to the specified <see cref="PropertyGroupAttribute.GroupId"/>.
        /// </summary>
        /// <param name="groupIds"></param>
        [ComVisible(false)]
        public virtual void LoadPropertyGroups(int groupIds)
        {
            this.InternalLoadPropertyGroups(groupIds);
        }

        /// <summary>
        /// Loads the attibutes for the current <see cref="ServerFolder"/> instance from the <see cref="Farm"/>, according to the specified <see cref="PropertyGroupAttribute.GroupId"/>s.
        /// </summary>
        /// <param name="groupIds"></param>
        /// <param name="refresh">Indicates whether to refresh registered properties or not.</param>
        public virtual void LoadPropertyGroups(int groupIds, bool refresh)
        {
            this.InternalLoadPropertyGroups(groupIds, refresh);
        }
        #endregion

        #region Refresh Method
        /// <summary>
        /// Reloads all the currently loaded attibutes for the current <see cref="ServerFolder"/> instance from the <see cref="Farm"/>, according to the <see cref="PropertyGroupAttribute"/>.
        /// </summary>
        public virtual void Refresh()
        {
            this.InternalRefresh();
        }
        #endregion

        #region Unload Method
        /// <summary>
        /// Unloads the attibutes associated with the specified <see cref="PropertyGroupAttribute.GroupId"/>, setting the attribute values to the default value.
        /// </summary>
        public virtual void Unload()
        {
            this.InternalUnload();
        }
        #endregion

        #region LoadGroup Method
        internal override void LoadGroup(int groupId, List<Obrotro.CpsSdk.Exceptions.ServerErrorTracker> errors)
        {
            // A single-folder load reuses the batched LoadObjects with a one-element array.
            LoadObjects(this.FarmConnection, new ServerFolder[] { this }, groupId, errors);
            base.LoadGroup(groupId, errors);
        }
        #endregion

        #region Save Method
        /// <summary>
        /// Saves the new <see cref="ServerFolder"/> instance to the <see cref="Farm"/>, or saves the modified load-on-demand attribute values to the <see cref="Farm"/>, according to the <see cref="PropertyGroupAttribute"/>.
        /// </summary>
        public virtual void Save()
        {
            this.InternalSave();

            // Basic is reloaded with refresh so UID, DN, server keys and sub-folder keys match
            // what the save produced, such as the DN of a newly created folder.
            this.LoadPropertyGroups(GroupIds.Basic, true);
        }
        #endregion

        #region SaveGroup Method
        internal override void SaveGroup(int groupId, List<ServerErrorTracker> errors)
        {
            IList folders = new ServerFolder[] { this };
            SaveObjects(this.FarmConnection, folders, groupId, errors);
        }

        internal static void SaveObjects(FarmConnection farmConnection, ICollection objectsToSave, int groupId, List<ServerErrorTracker> errors)
        {
            // Group IDs other than Basic and Parent save nothing.
            switch (groupId)
            {
                case GroupIds.Basic:
                    foreach (ServerFolder folder in objectsToSave)
                    {
                        // Only a changed name triggers a rename call, and only then is the Basic
                        // group marked saved.
                        if (folder.IsPropertyDirty("Name"))
                        {
                            folder.RenameFolder(errors);
                            folder.OnGroupSaved(groupId);
                        }
                    }
                    break;                        

                case GroupIds.Parent:
                    // All Parent-group folders go through the grouped move, one call per new
                    // parent.
                    MoveServerFolders(farmConnection, objectsToSave, errors);
                    break;
            }
        }
        #endregion

        #region SaveNewObject Method
        internal override TypedKeyBase SaveNewObject()
        {
            using (InterfaceWrapper<IIMAFolder> folderInterface = this.FarmConnection.ImaCoreConnection.GetInterface<IIMAFolder>())
            {
                // The folder is created under m_parentFolderKey as it stands. For a new folder,
                // the ParentFolderTypedKey getter throws while this key is unset.
                byte[] parentFolderKeyBytes = XmlDataObj.GetXmlKeys(new TypedKey<ServerFolder>[] { m_parentFolderKey }, "FolderKeys", WriteXmlKey);
                // The farm returns the new UID. It replaces -1 and becomes the key returned below.
                m_uid = Convert.ToInt64(folderInterface.Interface.CreateFolder(parentFolderKeyBytes, m_name));

                // The name went with the create call, so the Basic group is marked saved without a
                // separate rename.
                OnGroupSaved(GroupIds.Basic);
            }

            return new TypedKey<ServerFolder>(m_uid);
        }
        #endregion

        #region Delete Method
        /// <summary>
        /// Deletes the <see cref="ServerFolder"/> instance from the database.
        /// </summary>
        public virtual void Delete()
        {
            // A new folder and the root folder are both refused before any farm call.
            if (this.IsNew)
            {
                throw new NotSupportedException(LocalisedStrings.GetString("ERROR_CANT_DELETE_NEW_OBJECT"));
            }

            if (m_isRootFolder)
            {
                throw new NotSupportedException(LocalisedStrings.GetString("ERROR_CANT_DELETE_ROOT_FOLDER"));
            }

            IList objectsToDelete = new ServerFolder[] { this };
            DeleteObjects(this.FarmConnection, objectsToDelete, false);
        }
        #endregion

        #region DeleteObjects Method
        internal static void DeleteObjects(FarmConnection farmConnection, ICollection objectsToDelete, bool batch)
        {
            int[] imaResults = null;
            ServerFolder[] folders = new ServerFolder[objectsToDelete.Count];
            objectsToDelete.CopyTo(folders, 0);
            byte[] folderKeyBytes = XmlDataObj.GetXmlKeys(folders, "FolderKeys", WriteXmlKey);

            using (InterfaceWrapper<IIMAFolder> folderInterface = farmConnection.ImaCoreConnection.GetInterface<IIMAFolder>())
            {
                // One DeleteFolders call covers the whole collection, and the results come back
                // per folder in the same order.
                folderInterface.Interface.DeleteFolders(folderKeyBytes, ref imaResults);
            }

            ImaUtil.ProcessImaResults(objectsToDelete, imaResults, batch);
        }
        #endregion

        internal static KeyedObject GetCpsObject(TypedKeyBase key, FarmConnection farmConnection)
        {
            KeyedObject obj = null;
            obj = Create((TypedKey<ServerFolder>)key, farmConnection);

            ((ServerFolder)obj).InternalLoadPropertyGroups(GroupIds.Basic);

            return obj;
        }

        internal static ServerFolderCollection GetCpsObjects(TypedKeyCollection<ServerFolder> keys, FarmConnection farmConnection)
        {
            ServerFolderCollection brokerGroupCollection = new ServerFolderCollection();

            foreach (TypedKey<ServerFolder> key in keys)
            {
                brokerGroupCollection.Add(Create(key, farmConnection));
            }

            // All folders are loaded in one batched Basic load rather than one load per folder.
            brokerGroupCollection.LoadGroups((Flags)GroupIds.Basic);
            return brokerGroupCollection;
        }

        internal static ServerFolder CreateCpsObject(FarmConnection farmConnection)
        {
            return Create(farmConnection);
        }

        internal static ServerFolderCollection CreateCollectionObject()
        {
            return new ServerFolderCollection();
        }

        internal static ServerFolderCollection EnumFarmObjects(FarmConnection farmConnection)
        {
            ServerFolderCollection folderCollection = new ServerFolderCollection();

            using (InterfaceWrapper<IIMAAdmin> adminInterface = farmConnection.ImaCoreConnection.GetInterface<IIMAAdmin>())
            {
                int[] imaResults;
                byte[] folderBytes = Farm.CallGetAdminData(adminInterface.Interface, 3, out imaResults);
                List<XmlDataObj> nodes = XmlDataObj.GetXmlNodesFromXml("AdminInfo/OBDAPermissions/Folder", folderBytes);

                foreach (XmlDataObj node in nodes)
                {
                    int folderType = node.GetIntProperty("FolderType");
                    if (folderType == 1)
                    {
                        // This is a server folder
                        long uid = node.GetUidProperty("FolderUID");
                        ServerFolder folder = Create(new TypedKey<ServerFolder>(uid), farmConnection);
                        // The admin data node already carries the permissions, so the Permissions
                        // group is filled from it without a GetFolderPermissions call.
                        folder.InitServerFolderGroup(GroupIds.Permissions, node);

                        folderCollection.Add(folder);
                    }
                }

                // Basic is loaded for all collected folders in one batch after the loop.
                folderCollection.LoadGroups((Flags)GroupIds.Basic);
            }

            return folderCollection;
        }

        internal static void LoadObjects(FarmConnection farmConnection, IList objectsToLoad, int groupId, List<Obrotro.CpsSdk.Exceptions.ServerErrorTracker> errors)
        {
            // Permissions of a non-custom admin and the parent group need no call to the farm
            if (((farmConnection.DefaultFarmInstance.AdminPrivilege != PrivilegeType.Custom) && (groupId == GroupIds.Permissions))
                || groupId == GroupIds.Parent)
            {
                // No farm call is made here. InitServerFolderGroup gets no XML: permissions come
                // from the admin privilege, and the Parent group has no case there, so only
                // OnGroupLoaded runs for it. The parent key set from ParentFolderUID during the
                // Basic load stands.
                foreach (ServerFolder folder in objectsToLoad)
                {
                    folder.InitServerFolderGroup(groupId, null);
                }
                return;
            }

            int[] imaResults = null;
            byte[] folderKeyBytes = XmlDataObj.GetXmlKeys(objectsToLoad, "FolderKeys", WriteXmlKey);

            using (InterfaceWrapper<IIMAFolder> folderInterface = farmConnection.ImaCoreConnection.GetInterface<IIMAFolder>())
            {
                byte[] xmlData = null;
                switch (groupId)
                {
                    case GroupIds.Basic:
                        xmlData = folderInterface.Interface.GetFoldersData(folderKeyBytes, ref imaResults);
                        break;

                    case GroupIds.Permissions:
                        xmlData = folderInterface.Interface.GetFolderPermissions(null, folderKeyBytes, ref imaResults);
                        break;
                }
                
                List<XmlDataObj> nodes = XmlDataObj.GetXmlNodesFromXml("Folders/Folder", xmlData);
                // The reply holds a Folder node only for folders whose result is zero, so nodes
                // are read with their own counter rather than by i. A folder with a non-zero
                // result takes no node and is not initialised. With no results array, every folder
                // takes the next node.
                int nodeIndex = 0;
                for (int i = 0; i < objectsToLoad.Count; i++)
                {
                    ServerFolder folder = (ServerFolder)objectsToLoad[i];
                    if (imaResults == null || imaResults[i] == 0)
                    {
                        folder.InitServerFolderGroup(groupId, nodes[nodeIndex++]);
                    }
                }
            }

            ImaUtil.ProcessImaResults(objectsToLoad, imaResults, groupId, errors);
        }

        internal static SessionCollection InternalQuerySessions(IList<ServerFolder> folders, bool includeSubfolders)
        {
            if (folders.Count > 0)
            {
                // The first folder's connection is used for every farm call, so all folders are
                // expected to share it.
                FarmConnection farmConnection = folders[0].FarmConnection;

                ArrayList serverKeys = new ArrayList();
                foreach (ServerFolder folder in folders)
                {
                    if (includeSubfolders)
                    {
                        serverKeys.AddRange(GetServersFromFolders(farmConnection, new ulong[] { Convert.ToUInt64(folder.m_uid) }, true));
                    }
                    else
                    {
                        serverKeys.AddRange(folder.ServerTypedKeys);
                    }
                }

                return Session.EnumServerObjects(folders[0].FarmConnection, serverKeys, true, true);
            }

            // An empty list returns an empty collection without a farm call.
            return new SessionCollection();
        }

        internal static int InternalQuerySessionCount(IList<ServerFolder> folders, bool includeSubfolders)
        {
            // An empty list returns 0 without a farm call.
            if (folders.Count == 0)
            {
                return 0;
            }

            FarmConnection farmConnection = folders[0].FarmConnection;

            ArrayList serverKeys = new ArrayList();
            foreach (ServerFolder folder in folders)
            {
                if (includeSubfolders)
                {
                    serverKeys.AddRange(GetServersFromFolders(farmConnection, new ulong[] { Convert.ToUInt64(folder.m_uid) }, true));
                }
                else
                {
                    serverKeys.AddRange(folder.ServerTypedKeys);
                }
            }

            int[] imaResults = null;
            uint sessionCount = 0;
            using (InterfaceWrapper<ICPSSession> cpsSessionInterface = farmConnection.ImaCoreConnection.GetInterface<ICPSSession>())
            {
                byte[] serverKeysBytes = XmlDataObj.GetXmlKeys(serverKeys, "ServerKeys", Server.WriteXmlKey);

                // The farm returns one count per server key. The sum is kept as a uint and cast to
                // int on return.
                uint[] imaSessionCount = cpsSessionInterface.Interface.GetSessionCount(serverKeysBytes, ref imaResults);
                foreach (uint count in imaSessionCount)
                {
                    sessionCount += count;
                }
            }

            // Results are matched against the server keys, not the folders, and are reported in
            // batch mode.
            ImaUtil.ProcessImaResults(serverKeys, imaResults, true);
            return (int)sessionCount;
        }

        internal static TypedKey<Server>[] GetServersFromFolders(FarmConnection farmConnection, ulong[] folderUids, bool bSearchSubfolders)
        {
            int[] imaResults = null;
            ulong[] serverUids = null;

            using (InterfaceWrapper<IIMAServer> serverInterface = farmConnection.ImaCoreConnection.GetInterface<IIMAServer>())
            {
                // bSearchSubfolders is sent as 1 or 0.
                serverUids = serverInterface.Interface.GetServerMfUIDsForFolders(folderUids, Convert.ToInt32(bSearchSubfolders), ref imaResults);
            }

            // Convert the UIDs to typed keys
            TypedKey<Server>[] keys = new TypedKey<Server>[serverUids.Length];
            for (int i = 0; i < serverUids.Length; i++)
            {
                ulong serverUid = serverUids[i];
                keys[i] = new TypedKey<Server>("Uid", (long)serverUid);
            }

            return keys;
        }

        internal static void WriteXmlKey(object obj, System.Xml.XmlWriter writer)
        {
            string folderDN = null;
            long folderUid = -1;

            TypedKey<ServerFolder> key = obj as TypedKey<ServerFolder>;
            if (key != null)
            {
                if (key.PropertyName == "DN")
                {
                    folderDN = Convert.ToString(key.Value);
                }
                else if (key.PropertyName == "Uid")
                {
                    folderUid = Convert.ToInt64(key.Value);
                }
            }
            else
            {
                ServerFolder folder = obj as ServerFolder;
                if (folder != null)
                {
                    folderUid = folder.m_uid;
                    folderDN = folder.m_dn;
                }
            }

            // A UID of -1 and a null DN are left out. For example, a Uid key of 42 writes
            // <FolderKey><FolderUID>42</FolderUID></FolderKey>. A folder object with both values
            // writes both. Any other object type writes an empty FolderKey.
            writer.WriteStartElement("FolderKey");
            if (folderUid != -1)
            {
                writer.WriteElementString("FolderUID", folderUid.ToString());
            }
            if (folderDN != null)
            {
                writer.WriteElementString("FolderDN", folderDN);
            }
            writer.WriteEndElement();
        }

        private void RenameFolder(List<ServerErrorTracker> errors)
        {
            int[] imaResults = null;

            IList folders = new ServerFolder[] { this };
            byte[] folderKeyBytes = XmlDataObj.GetXmlKeys(folders, "FolderKeys", WriteXmlKey);

            using (InterfaceWrapper<IIMAFolder> folderInterface = this.FarmConnection.ImaCoreConnection.GetInterface<IIMAFolder>())
            {
                folderInterface.Interface.RenameFolder(folderKeyBytes, m_name, ref imaResults);
            }

            ImaUtil.ProcessImaResults(folders, imaResults, GroupIds.Basic, errors);
        }

        private static void MoveServerFolders(FarmConnection farmConnection, ICollection objectsToSave, List<ServerErrorTracker> errors)
        {
            using (InterfaceWrapper<IIMAFolder> folderInterface = farmConnection.ImaCoreConnection.GetInterface<IIMAFolder>())
            {
                Dictionary<string, List<ServerFolder>> commonParents = new Dictionary<string, List<ServerFolder>>();
                string key;

                // First group folders by parent keys to minimise marshalling
                foreach (ServerFolder folder in objectsToSave)
                {
                    if (!folder.IsNew)
                    {
                        // Folders are grouped by the string form of their new parent key, so each
                        // group takes one MoveFolders call. New folders are skipped here;
                        // SaveNewObject creates them under m_parentFolderKey.
                        key = folder.m_parentFolderKey.ToString();
                        if (!commonParents.ContainsKey(key))
                        {
                            commonParents[key] = new List<ServerFolder>();
                        }
                        commonParents[key].Add(folder);                        
                    }
                }

                foreach (List<ServerFolder> folders in commonParents.Values)
                {
                    List<TypedKey<ServerFolder>> origParents = new List<TypedKey<ServerFolder>>();
                    foreach (ServerFolder folder in folders)
                    {
                        origParents.Add(folder.m_origParentKey);
                    }

                    int[] imaResults = null;
                    byte[] folderKeys = XmlDataObj.GetXmlKeys(folders, "FolderKeys", WriteXmlKey);
                    byte[] origParentKeys = XmlDataObj.GetXmlKeys(origParents, "FolderKeys", WriteXmlKey);
                    // Every folder in the group shares this parent, so the first folder's key
                    // stands for all of them.
                    byte[] newParentBytes = XmlDataObj.GetXmlKeys(new TypedKey<ServerFolder>[] { folders[0].m_parentFolderKey }, "FolderKeys", WriteXmlKey);

                    // The folder list and the original-parent list are built in the same order,
                    // which pairs each folder with the parent it is leaving by position.
                    folderInterface.Interface.MoveFolders(folderKeys, origParentKeys, newParentBytes, ref imaResults);

                    // Once moved, the new parent becomes the original parent
                    for (int i = 0; i < folders.Count; i++)
                    {
                        // Results are indexed per folder in the group's order. A failed move
                        // leaves m_origParentKey on the old parent, so a later save still sends
                        // the correct source folder.
                        if (imaResults[i] == 0)
                        {
                            folders[i].m_origParentKey = folders[i].m_parentFolderKey;
                        }
                    }

                    ImaUtil.ProcessImaResults(folders, imaResults, GroupIds.Parent, errors);
                }
            }
        }

        private void LoadFolderName()
        {
            // The name is the text after the last '/'. For example, "A/B/Web" gives "Web", and a
            // DN without '/' is used whole.
            int delimiterPosition = m_dn.LastIndexOf('/');

            if (delimiterPosition == -1)
            {
                m_name = m_dn;
                return;
            }

            m_name = m_dn.Substring(delimiterPosition + 1);
        }

        private void LoadParentFolderKey(long uid)
        {
            // A parent UID of zero marks the root folder, which has no parent key. Only non-root
            // folders record m_origParentKey, which later moves read as the source parent.
            if (uid != 0)
            {
                m_parentFolderKey = new TypedKey<ServerFolder>(uid);
                m_origParentKey = m_parentFolderKey;
                m_isRootFolder = false;
            }
            else
            {
                m_parentFolderKey = null;
                m_isRootFolder = true;
            }
        }

        private void InitServerFolderGroup(int groupId, XmlDataObj obj)
        {
            switch (groupId)
            {
                case GroupIds.Basic:
                    // m_uid and m_dn must be set first. LoadFolderName reads m_dn, LoadServerKeys
                    // reads m_uid, and LoadSubFolderKeys writes this folder's key from both.
                    m_uid = obj.GetUidProperty("FolderUID");
                    m_dn = obj.GetStringProperty("FolderDN");
                    // The key is replaced with a Uid key even when the folder was created from a
                    // DN key, so later calls identify it by UID.
                    SetKey(new TypedKey<ServerFolder>(m_uid));

                    LoadFolderName();
                    LoadParentFolderKey(obj.GetUidProperty("ParentFolderUID"));

                    // Each of these makes its own farm call for this folder, so a batched Basic
                    // load still costs two calls per folder after GetFoldersData.
                    LoadServerKeys();
                    LoadSubFolderKeys();
                    break;

                case GroupIds.Permissions:
                    // The collection starts empty, so a privilege other than Full, ViewOnly or
                    // Custom leaves the folder with no tasks.
                    m_permissions = new ValueCollection<AdminTask>();

                    switch (this.FarmConnection.DefaultFarmInstance.AdminPrivilege)
                    {
                        case PrivilegeType.Full:
                            // Full: every task whose category list contains "Servers".
                            m_permissions = XmlDataObj.GetPermissions(
                                delegate(StringCollection cats) { return cats.Contains("Servers"); });
                            break;

                        case PrivilegeType.ViewOnly:
                            // ViewOnly: only tasks listed under both "Servers" and "ViewOnly".
                            m_permissions = XmlDataObj.GetPermissions(
                                delegate(StringCollection cats) { return cats.Contains("Servers") && cats.Contains("ViewOnly"); });
                            break;

                        case PrivilegeType.Custom:
                            // Custom: the task numbers come from the XML node, so obj must not be
                            // null here. LoadObjects passes null only for a non-custom admin, and
                            // EnumFarmObjects always passes the node.
                            List<string> permissions = obj.GetChildNodes("Permissions/Permission");
                            foreach (string permission in permissions)
                            {
                                m_permissions.Add(ImaUtil.ConvertToAdminTask(Convert.ToInt32(permission)));
                            }
                            break;
                    }
                    // Made read-only so the list returned by TaskPermissions can't be changed by
                    // callers.
                    m_permissions.SetReadOnly(true);

                    break;
            }

            OnGroupLoaded(groupId);
        }

        private void LoadSubFolderKeys()
        {
            int[] imaResults = null;

            IList folders = new ServerFolder[] { this };

            // A fresh collection is built on every Basic load and made read-only once filled.
            m_subFolderKeys = new TypedKeyCollection<ServerFolder>();
            using (InterfaceWrapper<IIMAFolder> folderInterface = this.FarmConnection.ImaCoreConnection.GetInterface<IIMAFolder>())
            {
                byte[] folderKeyBytes = XmlDataObj.GetXmlKeys(folders, "FolderKeys", WriteXmlKey);
                ulong[] subFolderUids = folderInterface.Interface.EnumSubFolders(folderKeyBytes, ref imaResults);

                foreach (ulong folderUid in subFolderUids)
                {
                    long subFolderUid = (long)folderUid;
                    m_subFolderKeys.Add(new TypedKey<ServerFolder>(subFolderUid));
                }
            }
            m_subFolderKeys.SetReadOnly(true);

            ImaUtil.ProcessImaResults(folders, imaResults, false);
        }

        private void LoadServerKeys()
        {
            int[] imaResults = null;

            ulong[] folderUids = new ulong[] { Convert.ToUInt64(m_uid) };

            // A fresh collection is built on every Basic load and made read-only once filled.
            m_serverKeys = new TypedKeyCollection<Server>();
            using (InterfaceWrapper<IIMAServer> serverInterface = this.FarmConnection.ImaCoreConnection.GetInterface<IIMAServer>())
            {
                // 0 limits the search to servers directly in this folder.
                ulong[] serverUids = serverInterface.Interface.GetServerMfUIDsForFolders(folderUids, 0, ref imaResults);

                foreach (ulong serverUid in serverUids)
                {
                    long objUid = (long)serverUid;
                    // A UID of zero never becomes a server key.
                    if (objUid != 0)
                    {
                        m_serverKeys.Add(new TypedKey<Server>(objUid));
                    }
                }
            }
            m_serverKeys.SetReadOnly(true);

            // Results are reported against the folder UID array rather than the folder object.
            ImaUtil.ProcessImaResults(folderUids, imaResults, false);
        }

        #region GetObjectData Method
        [ComVisible(false)]
        [SecurityPermissionAttribute(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        [SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter = true)]
        override public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }
        #endregion

        #region Member Variables
        /// <summary>
        /// Internal use only.
        /// </summary>
        private long m_uid;

        /// <summary>
        /// Internal use only.
        /// </summary>
        private string m_dn;

        /// <summary>
        /// Internal use only.
        /// </summary>
        private string m_name;

        /// <summary>
        /// Internal use only.
        /// </summary>
        private bool m_isRootFolder;

        /// <summary>
        /// Internal use only.
        /// </summary>
        private TypedKey<ServerFolder> m_parentFolderKey;
        
        /// <summary>
        /// Internal use only.
        /// </summary>
        private TypedKeyCollection<ServerFolder> m_subFolderKeys;
        
        /// <summary>
        /// Internal use only.
        /// </summary>
        private TypedKeyCollection<Server> m_serverKeys;

        /// <summary>
        /// Internal use only.
        /// </summary>
        private TypedKey<ServerFolder> m_origParentKey;

        /// <summary>
        /// Internal use only. Stores the list of tasks that the local farm admin has permissions to execute against 
        /// this instance of the <see cref="ServerFolder"/> class.
        /// </summary>
        private ValueCollection<AdminTask> m_permissions;
        #endregion
    }
}
