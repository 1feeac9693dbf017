/*
 * Represents a folder in a farm's application folder tree, holding its uid, DN, name, parent key,
 * child folder and app keys, and the logged-on administrator's task permissions. Objects come from
 * the static Create factories and have their property groups filled in batches: LoadObjects
 * fetches XML through the folder interface and hands each node to InitAppFolderGroup, which parses
 * the Basic fields and then makes separate server calls for contained app and subfolder keys.
 * SaveObjects renames folders whose Name is dirty and moves re-parented folders in groups that
 * share a destination, while SaveNewObject creates a folder under its parent. Every server call
 * identifies folders through XML written by WriteXmlKey. m_origParentKey keeps the parent as of
 * the last load or successful move, so a move can send both the old and new parent.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Xml;

using Obrotro.CpsSdk.Base;

using ObrotroIMACOM;

using Obrotro.CpsSdk.Localisation;
using Obrotro.CpsSdk.Exceptions;
using Obrotro.CpsSdk.Connections;
using Obrotro.CpsSdk.Framework;
using Obrotro.CpsSdk.Common;

namespace Obrotro.CpsSdk
{
    //---------------------------------------------------------------------------

    /// <summary>Represents a folder that can contain <see cref="App"/>
    /// or other <see cref="AppFolder"/> objects.</summary>
    [Serializable]
    public class AppFolder : KeyedObject, IFolder, ILoadable, ISaveable, IDeletable, IMoveable, ITaskPermissions, IQuerySessions, ISerializable
    {
        /// <summary>Property group constants that are used as arguments when
        /// calling the methods defined by the <see cref="ILoadable" /> and
        /// <see cref="ILoadable" /> interfaces.</summary>
        [ComVisible(false)]
        public static class GroupIds
        {
            /// <summary>This group is always loaded, regardless of the group
            /// filter specified when the object is loaded or refreshed.</summary>
            public const int Inherent = 0;

            /// <summary>Required if the <see cref="ILoadable.Load()" />
            /// method is used to enumerate all the top-level AppFolders
            /// (i.e. the folders at level one).</summary>
            public const int Enumeration = 1;

            /// <summary>This group includes all the properties that are not
            /// defined specifically by the other groups listed here.
            /// Not including any property groups is recommended for improved
            /// performance during routine enumerations.</summary>
            public const int Basic = 2;

            /// <summary>This group includes properties related to privileges
            /// and permissions.</summary>
            public const int Permissions = 4;

            /// <summary>This group includes the key of the AppFolder's parent
            /// AppFolder.</summary>
            public const int Parent = 8;
        }

        //---------------------------------------------------------------------------

        #region Constructors

        private AppFolder(FarmConnection farmConnection, TypedKey<AppFolder> key)
            : base(farmConnection, key)
        {
        }

        /// <summary>
        /// Builds a folder with no key; used by Create(FarmConnection) and CreateCpsObject when
        /// making folders that do not exist on the server yet.
        /// </summary>
        private AppFolder(FarmConnection farmConnection)
            : base(farmConnection)
        {
        }

        /// <summary>
        /// Deserialization defers entirely to the base, matching GetObjectData, which writes
        /// nothing beyond what the base writes.
        /// </summary>
        protected AppFolder(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>Constructs an AppFolder object without specifying any
        /// parameters. This method is included to satisfy tools that require
        /// default constructors. It does not have any purpose in the context
        /// of the CPS SDK.</summary>
        protected AppFolder()
        {
        }

        //---------------------------------------------------------------------------

        internal static AppFolder Create(long uid, string dn, long parentUid, FarmConnection farmConnection)
        {
            // m_dn must be set before LoadFolderName, because the name is cut from the DN.
            // LoadParentFolderKey then treats a parentUid of 0 as a top-level folder. Initialise
            // runs only after all fields are filled.
            AppFolder obj = new AppFolder(farmConnection, new TypedKey<AppFolder>(uid));
            obj.m_uid = uid;
            obj.m_dn = dn;
            obj.LoadFolderName();
            obj.LoadParentFolderKey(parentUid);
            obj.Initialise();
            return obj;
        }

        internal static AppFolder Create(TypedKey<AppFolder> key, FarmConnection farmConnection)
        {
            AppFolder obj = new AppFolder(farmConnection, key);
            // A key carries either a Uid or a DN, so only one of the two fields is filled here and
            // the other keeps its sentinel (-1 or null). WriteXmlKey then omits that element: a
            // key with PropertyName "DN" leads to a FolderKey holding only FolderDN.
            obj.m_uid = (key.PropertyName == "Uid" ? Convert.ToInt64(key.Value) : -1L);
            obj.m_dn = (key.PropertyName == "DN" ? Convert.ToString(key.Value) : null);
            obj.Initialise();
            return obj;
        }

        internal static AppFolder Create(FarmConnection farmConnection)
        {
            AppFolder obj = new AppFolder(farmConnection);
            // -1 marks a folder with no server uid yet; WriteXmlKey leaves FolderUID out for this
            // value.
            obj.m_uid = -1L;
            obj.Initialise();
            return obj;
        }

        #endregion Constructors

        //---------------------------------------------------------------------------

        #region Properties

        [ComVisible(false)]
        public virtual new TypedKey<AppFolder> TypedKey
        {
            // The base holds the key untyped; every constructor and SetKey call in this class
            // supplies a TypedKey<AppFolder>, so the cast gives back the typed form.
            get { return (TypedKey<AppFolder>)base.TypedKey; }
        }

        /// <summary>The AppFolder's unique identifier.</summary>
        [PropertyGroup(GroupIds.Inherent)]
        [Key(Primary = true)]
        public virtual long Uid
        {
            get { OnPropertyAccessed("Uid"); return m_uid; }
        }

        /// <summary>A convenience property that returns the AppFolder's
        /// unique identifier as a string.</summary>
        [PropertyGroup(GroupIds.Inherent)]
        public virtual string UidString
        {
            // Formats m_uid directly, so a folder built from a DN key or as a new object reports
            // "-1" until its Basic group sets the real uid.
            get { OnPropertyAccessed("UidString"); return m_uid.ToString(); }
        }

        /// <summary>An administrator-assigned name. A name can be up to 255
        /// characters long.</summary>
        [PropertyGroup(GroupIds.Basic)]
        public virtual string Name
        {
            get { OnPropertyAccessed("Name"); return m_name; }
            set
            {
                // Checks run in a fixed order: the value is validated first, then the root folder
                // is refused, and only then is the name cut to length. Over-long names are
                // shortened silently rather than rejected, so a 300-character value is stored as
                // its first 255 characters and marked modified.
                ImaUtil.ThrowIfInvalidParameter("value", value);
                if (m_isRootFolder)
                {
                    throw new NotSupportedException(LocalisedStrings.GetString("ERROR_CANT_RENAME_ROOT_FOLDER"));
                }
                if (value.Length > 255)
                {
                    value = value.Substring(0, 255);
                }
                OnPropertyAccessed("Name");
                m_name = value;
                OnPropertyModified("Name");
            }
        }

        /// <summary>A human-readable and unique string that identifies the
        /// AppFolder.</summary>
        [PropertyGroup(GroupIds.Basic)]
        public override string ObjectName
        {
            get
            {
                // Delegates to Name, so reading ObjectName goes through the same access
                // notification.
                return Name;
            }
        }

        /// <summary>The X.500 distinguished name of the AppFolder. This name
        /// is internally cached to ensure that <see cref="KeyedObject.IsDirty" />
        /// never becomes true as a result of changes to the DistinguishedName.</summary>
        [Key]
        [PropertyGroup(GroupIds.Basic)]
        public virtual string DN
        {
            // Read-only here; m_dn is set only by Create and by the Basic branch of
            // InitAppFolderGroup.
            get { OnPropertyAccessed("DN"); return m_dn; }
        }

        /// <summary>Indicates whether this AppFolder is a top-level folder.</summary>
        [PropertyGroup(GroupIds.Basic)]
        public virtual bool IsRootFolder
        {
            get
            {
                // Returns the field without calling OnPropertyAccessed. Only LoadParentFolderKey
                // sets it, so folders built from a key or as new objects report false until their
                // Basic group is loaded.
                return m_isRootFolder;
            }
        }

        /// <summary>The AppFolder's parent AppFolder.</summary>
        [PropertyGroup(GroupIds.Parent)]
        [NoCopy]
        public virtual string ParentFolderKey
        {
            // String form of ParentFolderTypedKey, so its getter throws in the same cases. The
            // setter goes through the typed setter, so null, self and root checks apply here too,
            // and both property names are marked modified.
            get { OnPropertyAccessed("ParentFolderKey"); return TypedKeyBase.NullableToString(ParentFolderTypedKey); }
            set
            {
                OnPropertyAccessed("ParentFolderKey");
                ParentFolderTypedKey = new TypedKey<AppFolder>(value);
                OnPropertyModified("ParentFolderKey");
            }
        }

        [ComVisible(false)]
        [PropertyGroup(GroupIds.Parent)]
        public virtual TypedKey<AppFolder> ParentFolderTypedKey
        {
            get
            {
                OnPropertyAccessed("ParentFolderTypedKey");
                // SaveNewObject reads this getter, so a new folder must have its parent assigned
                // before Save, or this throws InvalidOperationException.
                if (m_isRootFolder)
                {
                    throw new NotSupportedException(LocalisedStrings.GetString("ERROR_NO_PARENT_FOR_ROOT_FOLDER"));
                }
                if (IsNew && m_parentFolderKey == null)
                {
                    throw new InvalidOperationException(LocalisedStrings.GetString("ERROR_NO_PARENT_FOR_NEW_FOLDER"));
                }
                return m_parentFolderKey;
            }
            set
            {
                // The setter does not touch m_origParentKey, so after a change the two keys
                // differ. MoveAppFolders later sends both, the old as the original parent and the
                // new as the destination.
                if (value == null)
                {
                    throw new ArgumentNullException(LocalisedStrings.GetString("ERROR_KEY_NULL_INVALID"));
                }
                if (m_isRootFolder)
                {
                    throw new NotSupportedException(LocalisedStrings.GetString("ERROR_CANT_MOVE_ROOT_FOLDER"));
                }
                if (value.Equals(TypedKey))
                {
                    throw new NotSupportedException(LocalisedStrings.GetString("ERROR_CANT_MOVE_FOLDER_TO_ITSELF"));
                }
                OnPropertyAccessed("ParentFolderTypedKey");
                m_parentFolderKey = value;
                OnPropertyModified("ParentFolderTypedKey");
            }
        }

        /// <summary>A read-only collection of AppFolder keys that identify
        /// the folders contained in this folder.</summary>
        [NoCopy]
        [NoBind]
        [PropertyGroup(GroupIds.Basic)]
        public virtual StringCollection SubFolderKeys
        {
            // String view built from SubFolderTypedKeys, so it goes through that property's access
            // notification too.
            get { OnPropertyAccessed("SubFolderKeys"); return TypedKeyCollection<AppFolder>.NullableStringCollection(SubFolderTypedKeys); }
        }

        [ComVisible(false)]
        [PropertyGroup(GroupIds.Basic)]
        public virtual TypedKeyCollection<AppFolder> SubFolderTypedKeys
        {
            // Filled and made read-only by LoadSubFolderKeys during the Basic group load.
            get { OnPropertyAccessed("SubFolderTypedKeys"); return m_subFolderKeys; }
        }

        /// <summary>A read-only collection of <see cref="App" /> keys that
        /// identify the <see cref="App" />s contained in this <see cref="AppFolder" />.
        /// </summary>
        [NoBind]
        [NoCopy]
        [PropertyGroup(GroupIds.Basic)]
        public virtual StringCollection AppKeys
        {
            get { OnPropertyAccessed("AppKeys"); return TypedKeyCollection<App>.NullableStringCollection(AppTypedKeys); }
        }

        /// <summary>
        /// For IFolder, the child items are only the contained apps; subfolders are not included.
        /// </summary>
        StringCollection IFolder.ChildItemKeys
        {
            get { return AppKeys; }
        }

        Type IFolder.ChildItemType
        {
            get { return typeof(App); }
        }

        //---------------------------------------------------------------------------

        [ComVisible(false)]
        [PropertyGroup(GroupIds.Basic)]
        public virtual TypedKeyCollection<App> AppTypedKeys
        {
            // Filled and made read-only by LoadAppKeys during the Basic group load.
            get { OnPropertyAccessed("AppTypedKeys"); return m_appKeys; }
        }

        //---------------------------------------------------------------------------

        /// <summary>This collection lists the task permissions that the administrator
        /// that is currently logged on has for the AppFolder. This collection might not
        /// accurately reflect the permissions of the Log On Using CPS Credentials user
        /// because linked accounts are not taken into account.</summary>
        [PropertyGroup(GroupIds.Permissions)]
        public virtual ValueCollection<AdminTask> TaskPermissions
        {
            // Built and made read-only by the Permissions branch of InitAppFolderGroup.
            [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "Obrotro.CpsSdk.ComInterop.WrapperMarshaler")]
            get { OnPropertyAccessed("TaskPermissions"); return m_permissions; }
        }

        #endregion Properties

        //---------------------------------------------------------------------------

        #region Methods

        #region Session methods

        /// <summary>Queries the farm for active, disconnected, completed applications,
        /// and shadow sessions associated with this AppFolder. This method also returns
        /// the sessions associated with App objects contained in this AppFolder.</summary>
        /// <returns>Returns a read-only <see cref="SessionCollection" /> that includes
        /// <see cref="Session" /> objects for the AppFolder's active, disconnected,
        /// completed applications, and shadow sessions.</returns>
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "Obrotro.CpsSdk.ComInterop.WrapperMarshaler")]
        public virtual SessionCollection QuerySessions()
        {
            // return all sessions in AppFolder
            TypedKey<App>[] appKeys = new TypedKey<App>[AppTypedKeys.Count];
            // The read-only key collection is copied into an array for the session enumeration. A
            // folder with no apps passes an empty array here, unlike QuerySessionCount, which
            // returns early.
            AppTypedKeys.CopyTo(appKeys, 0);
            return Session.EnumAppObjects(FarmConnection, appKeys, true);
        }

        /// <summary>Queries the farm for the number of active, disconnected, completed
        /// applications, and shadow sessions associated with this AppFolder. This method
        /// also includes the sessions associated with App objects contained in this
        /// AppFolder.</summary>
        /// <returns>Returns the number of <see cref="Session" />s that the AppFolder
        /// represented by this object includes.</returns>
        public virtual int QuerySessionCount()
        {
            // With no contained applications, 0 is returned without a server call. This reads the
            // Basic-group property so that the group is loaded when needed.
            if (AppTypedKeys.Count == 0)
            {
                return 0;
            }
            // return the number of sessions in AppFolder
            TypedKey<App>[] appKeys = new TypedKey<App>[AppTypedKeys.Count];
            AppTypedKeys.CopyTo(appKeys, 0);
            // Uses the count-only session call instead of enumerating sessions and counting them.
            return Session.GetAppSessionCount(FarmConnection, appKeys, true);
        }

        #endregion Session methods

        //---------------------------------------------------------------------------

        /// <summary>Returns a new instance of AppFolder that contains values
        /// that are a copy of this AppFolder. The property group filter is
        /// also copied, but new instances of each property value are created.</summary>
        /// <returns>Returns a new instance of AppFolder that contains values
        /// that are a copy of this AppFolder.</returns>
        public virtual new AppFolder Clone()
        {
            // The base CloneObj does the copying; the cast only narrows the result to AppFolder.
            return (AppFolder)CloneObj();
        }

        //--------------------------------------------------------------------------

        #region ILoadable implementation

        [ComVisible(false)]
        public virtual new void Load()
        {
            // The ILoadable members all forward to the base Internal* methods, which call back
            // into LoadGroup for each group that needs loading.
            InternalLoad();
        }

        public virtual void Load(bool refresh)
        {
            InternalLoad(refresh);
        }

        [ComVisible(false)]
        public virtual new void LoadPropertyGroups(int groupIds)
        {
            InternalLoadPropertyGroups(groupIds);
        }

        public virtual void LoadPropertyGroups(int groupIds, bool refresh)
        {
            InternalLoadPropertyGroups(groupIds, refresh);
        }

        public virtual new void Refresh()
        {
            InternalRefresh();
        }

        public virtual new void Unload()
        {
            InternalUnload();
        }

        internal override void LoadGroup(int groupId, List<ServerErrorTracker> errors)
        {
            // A single folder is loaded through the same batch path as collections by wrapping it
            // in a one-element array. The base LoadGroup is called only after the fields are
            // filled.
            LoadObjects(FarmConnection, new AppFolder[] { this }, groupId, errors);
            base.LoadGroup(groupId, errors);
        }
        #endregion ILoadable implementation

        //---------------------------------------------------------------------------

        #region ISaveable implementation

        public virtual void Save()
        {
            // The Basic reload that follows repeats the full Basic load, including the app and
            // subfolder enumeration calls.
            InternalSave();
            // reload groups when explicitly saved to make sure all properties are marked as saved
            LoadPropertyGroups(GroupIds.Basic, true);
        }

        /// <summary>
        /// Saves a single folder through the same batch path used for collections.
        /// </summary>
        internal override void SaveGroup(int groupId, List<ServerErrorTracker> errors)
        {
            IList objectsToSave = new AppFolder[] { this };
            SaveObjects(FarmConnection, objectsToSave, groupId, errors);
        }

        internal static void SaveObjects(FarmConnection farmConnection, ICollection objectsToSave, int groupId, List<ServerErrorTracker> errors)
        {
            // Only Basic and Parent have save logic; any other group id falls through the switch
            // and nothing is sent. Under Basic, folders whose Name is not dirty make no server
            // call and are not marked saved.
            switch (groupId)
            {
                case GroupIds.Basic:
                    foreach (AppFolder folder in objectsToSave)
                    {
                        if (folder.IsPropertyDirty("Name"))
                        {
                            folder.RenameFolder(errors);
                            // Reached whenever RenameFolder returns without throwing; the
                            // per-folder outcome is passed into errors by ProcessImaResults inside
                            // RenameFolder.
                            folder.OnGroupSaved(groupId);
                        }
                    }
                    break;

                case GroupIds.Parent:
                    // All folders in the batch are passed together, so moves to the same
                    // destination can share one server call.
                    MoveAppFolders(farmConnection, objectsToSave, errors);
                    break;

            }
        }

        internal override TypedKeyBase SaveNewObject()
        {
            // Creates the folder under its parent and stores the uid the server returns in m_uid.
            // It then marks Basic saved and returns a uid key for the new object.
            using (InterfaceWrapper<IIMAFolder> imaFolder = FarmConnection.ImaCoreConnection.GetInterface<IIMAFolder>())
            {
                // The parent is passed as a TypedKey, so WriteXmlKey writes whichever of Uid or DN
                // that key carries.
                byte[] xmlKeys = XmlDataObj.GetXmlKeys(new object[] { ParentFolderTypedKey }, "FolderKeys", new XmlWriterDelegate(WriteXmlKey));
                m_uid = Convert.ToInt64(imaFolder.Interface.CreateFolder(xmlKeys, m_name));
                OnGroupSaved(GroupIds.Basic);
            }
            return new TypedKey<AppFolder>(m_uid);
        }

        #endregion ISaveable implementation

        //---------------------------------------------------------------------------

        #region IDeletable implementation

        public virtual void Delete()
        {
            // New and root folders are refused before any server call is made.
            if (IsNew)
            {
                throw new NotSupportedException(LocalisedStrings.GetString("ERROR_CANT_DELETE_NEW_OBJECT"));
            }
            if (m_isRootFolder)
            {
                throw new NotSupportedException(LocalisedStrings.GetString("ERROR_CANT_DELETE_ROOT_FOLDER"));
            }
            IList objectsToDelete = new AppFolder[] { this };
            // false is passed as the batch flag for a single-object delete, while DeleteObjects
            // forwards whatever flag it receives.
            DeleteObjects(FarmConnection, objectsToDelete, false);
        }

        internal static void DeleteObjects(FarmConnection farmConnection, ICollection objectsToDelete, Boolean batch)
        {
            int[] results = null;
            AppFolder[] folders = new AppFolder[objectsToDelete.Count];
            objectsToDelete.CopyTo(folders, 0);
            // The folder objects themselves are written, so each FolderKey carries the uid and the
            // DN when known. The results array lines up with objectsToDelete for
            // ProcessImaResults.
            byte[] xmlKeys = XmlDataObj.GetXmlKeys(folders, "FolderKeys", new XmlWriterDelegate(WriteXmlKey));
            using (InterfaceWrapper<IIMAFolder> imaFolder = farmConnection.ImaCoreConnection.GetInterface<IIMAFolder>())
            {
                imaFolder.Interface.DeleteFolders(xmlKeys, ref results);
            }
            ImaUtil.ProcessImaResults(objectsToDelete, results, batch);
        }

        #endregion IDeletable implementation

        #region Helper methods

        internal static KeyedObject GetCpsObject(TypedKeyBase key, FarmConnection farmConnection)
        {
            KeyedObject obj = null;
            // The Basic group is loaded at once, so building this object already costs the folder
            // data, app enumeration and subfolder enumeration calls.
            obj = AppFolder.Create((TypedKey<AppFolder>)key, farmConnection);
            obj.InternalLoadPropertyGroups(GroupIds.Basic);
            return obj;
        }

        internal static AppFolderCollection GetCpsObjects(TypedKeyCollection<AppFolder> keys, FarmConnection farmConnection)
        {
            AppFolderCollection objs = new AppFolderCollection();
            // All objects are created first and Basic is loaded once on the collection, so the
            // data fetch covers every key in one LoadObjects batch rather than one per key.
            foreach (TypedKey<AppFolder> key in keys)
            {
                objs.Add(Create(key, farmConnection));
            }
            objs.LoadGroups(GroupIds.Basic);
            return objs;
        }

        internal static AppFolder CreateCpsObject(FarmConnection farmConnection)
        {
            // Unlike Create(FarmConnection), this neither sets m_uid nor calls Initialise, so
            // m_uid keeps its default value of 0.
            return new AppFolder(farmConnection);
        }

        internal static AppFolderCollection CreateCollectionObject()
        {
            return new AppFolderCollection();
        }

        #endregion Helper methods

        //---------------------------------------------------------------------------

        internal static AppFolderCollection EnumFarmObjects(FarmConnection farmConnection)
        {
            AppFolderCollection objs = new AppFolderCollection();
            using (InterfaceWrapper<IIMAAdmin> imaAdmin = farmConnection.ImaCoreConnection.GetInterface<IIMAAdmin>())
            {
                int[] results;
                // The admin data comes back as XML in one call; the folder list is read from its
                // Folder nodes under the permissions section.
                byte[] xmlFolders = Farm.CallGetAdminData(imaAdmin.Interface, 2, out results);
                List<XmlDataObj> folders = XmlDataObj.GetXmlNodesFromXml("AdminInfo/OBDAPermissions/Folder", xmlFolders);
                foreach (XmlDataObj obj in folders)
                {
                    int folderType = obj.GetIntProperty("FolderType");
                    // Only nodes whose FolderType equals 2 become AppFolder objects; all other
                    // nodes are skipped.
                    if (folderType == 2)
                    {
                        long folderUid = obj.GetUidProperty("FolderUID");
                        AppFolder folder = Create(new TypedKey<AppFolder>(folderUid), farmConnection);
                        // Permissions come from the same admin-data node, so the Permissions group
                        // is filled without a separate folder-permissions call.
                        folder.InitAppFolderGroup(GroupIds.Permissions, obj);
                        objs.Add(folder);
                    }
                }
                // Basic is loaded for the whole collection in one batch while the admin interface
                // is still held.
                objs.LoadGroups(GroupIds.Basic);
            }
            return objs;
        }

        //---------------------------------------------------------------------------

        internal static void LoadObjects(FarmConnection farmConnection, IList objectsToLoad, int groupId, List<ServerErrorTracker> errors)
        {
            // Parent is never fetched here, because the parent key is already set by the Basic
            // load. Permissions are computed locally unless the privilege is Custom. For a Full
            // administrator, loading Permissions makes no server call, while a Custom
            // administrator goes to GetFolderPermissions. In the local branch InitAppFolderGroup
            // gets a null node, which only the Custom case would read.
            if (((farmConnection.DefaultFarmInstance.AdminPrivilege != PrivilegeType.Custom &&
                groupId == GroupIds.Permissions) || groupId == GroupIds.Parent))
            {
                foreach (AppFolder folder in objectsToLoad)
                {
                    folder.InitAppFolderGroup(groupId, null);
                }
            }
            else
            {
                int[] results = null;

                byte[] xmlKeys = XmlDataObj.GetXmlKeys(objectsToLoad, "FolderKeys", new XmlWriterDelegate(WriteXmlKey));

                using (InterfaceWrapper<IIMAFolder> imaFolder = farmConnection.ImaCoreConnection.GetInterface<IIMAFolder>())
                {
                    // call relevant method of SDK Server
                    byte[] xmlFolders = null;
                    // Only Basic and Permissions call the server; for any other group id neither
                    // method runs and xmlFolders stays null.
                    switch (groupId)
                    {
                        case GroupIds.Basic:
                            xmlFolders = imaFolder.Interface.GetFoldersData(xmlKeys, ref results);
                            break;

                        case GroupIds.Permissions:
                            xmlFolders = imaFolder.Interface.GetFolderPermissions(null, xmlKeys, ref results);
                            break;
                    }

                    // load groups from objectsToLoad
                    List<XmlDataObj> folders = XmlDataObj.GetXmlNodesFromXml("Folders/Folder", xmlFolders);
                    // The code takes the XML to hold one node per successful folder, in order, so
                    // the node index advances only on success. Example with results {0, 5, 0}:
                    // folder 0 takes node 0, folder 1 is skipped, and folder 2 takes node 1. When
                    // results is null, every folder takes the next node.
                    int folderDataPtr = 0;
                    for (int ii = 0; ii < objectsToLoad.Count; ii++)
                    {
                        AppFolder folder = (AppFolder)objectsToLoad[ii];
                        if (results == null || results[ii] == 0)
                        {
                            folder.InitAppFolderGroup(groupId, folders[folderDataPtr++]);
                        }
                    }
                }

                // Notify SDK user about failures
                ImaUtil.ProcessImaResults(objectsToLoad, results, groupId, errors);
            }
        }

        //---------------------------------------------------------------------------

        internal static SessionCollection InternalQuerySessions(IList<AppFolder> folders)
        {
            // all AppFolders being queried belong to the same ContentFarm
            if (folders.Count > 0)
            {
                // Collects app keys from every folder into one list and makes a single enumeration
                // through the first folder's connection. An empty list returns an empty collection
                // with no server call.
                ArrayList appList = new ArrayList();
                foreach (AppFolder folder in folders)
                {
                    appList.AddRange(folder.AppTypedKeys);
                }
                return Session.EnumAppObjects(folders[0].FarmConnection, appList, true);
            }
            return new SessionCollection();
        }


        //---------------------------------------------------------------------------

        internal static int InternalQuerySessionCount(IList<AppFolder> folders)
        {
            if (folders.Count == 0)
            {
                // An empty list returns 0 with no server call.
                return 0;
            }
            ArrayList appList = new ArrayList();
            foreach (AppFolder folder in folders)
            {
                appList.AddRange(folder.AppTypedKeys);
            }
            // The count comes from enumerating all sessions and taking Count, not from the
            // count-only call used by QuerySessionCount.
            SessionCollection sessions = Session.EnumAppObjects(folders[0].FarmConnection, appList, true);
            return sessions.Count;
        }

        //---------------------------------------------------------------------------

        internal static void WriteXmlKey(Object obj, XmlWriter writer)
        {
            // Accepts either a TypedKey<AppFolder> or an AppFolder. A key yields only the one
            // property it carries, while a folder yields both m_uid and m_dn. The sentinels -1 and
            // null suppress their elements: a folder with uid 42 and no DN writes a FolderKey
            // holding only FolderUID 42. Any other object, including null, writes an empty
            // FolderKey element.
            string folderDN = null;
            long folderUid = -1L;
            TypedKeyBase key = obj as TypedKey<AppFolder>;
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
                AppFolder folder = obj as AppFolder;
                if (folder != null)
                {
                    folderUid = folder.m_uid;
                    folderDN = folder.m_dn;
                }
            }
            writer.WriteStartElement("FolderKey");
            if (folderUid != -1L)
            {
                writer.WriteElementString("FolderUID", folderUid.ToString());
            }
            if (folderDN != null)
            {
                writer.WriteElementString("FolderDN", folderDN);
            }
            writer.WriteEndElement();
        }

        #endregion Methods

        //---------------------------------------------------------------------------

        #region Private methods

        private void RenameFolder(List<ServerErrorTracker> errors)
        {
            // Renames a single folder to the current m_name. Its results go to errors under the
            // Basic group.
            int[] results = null;
            IList objectsToSave = new AppFolder[] { this };
            byte[] xmlKeys = XmlDataObj.GetXmlKeys(objectsToSave, "FolderKeys", new XmlWriterDelegate(WriteXmlKey));
            using (InterfaceWrapper<IIMAFolder> imaFolder = FarmConnection.ImaCoreConnection.GetInterface<IIMAFolder>())
            {
                imaFolder.Interface.RenameFolder(xmlKeys, m_name, ref results);
            }
            ImaUtil.ProcessImaResults(objectsToSave, results, GroupIds.Basic, errors);
        }

        //---------------------------------------------------------------------------

        private static void MoveAppFolders(FarmConnection farmConnection, ICollection objectsToSave, List<ServerErrorTracker> errors)
        {
            // Folders are grouped by their new parent's key string so each destination gets one
            // MoveFolders call. New folders are skipped, since SaveNewObject already creates them
            // under their parent.
            using (InterfaceWrapper<IIMAFolder> imaFolder = farmConnection.ImaCoreConnection.GetInterface<IIMAFolder>())
            {
                Dictionary<string, List<AppFolder>> folders = new Dictionary<string, List<AppFolder>>();

                foreach (AppFolder folder in objectsToSave)
                {
                    if (folder.IsNew)
                    {
                        continue;
                    }
                    // Folders heading to the same parent share one list, keyed by that parent
                    // key's string form.
                    string parentKey = folder.m_parentFolderKey.ToString();
                        // cannot use null reference to ParentFolderTypedKey
                    if (!folders.ContainsKey(parentKey))
                    {
                        folders[parentKey] = new List<AppFolder>();
                    }
                    folders[parentKey].Add(folder);
                }

                foreach (List<AppFolder> parent in folders.Values)
                {
                    // Original parents are collected in the same order as the children, so the
                    // server can pair each child with its old parent by position.
                    List<TypedKey<AppFolder>> origParents = new List<TypedKey<AppFolder>>();
                    foreach (AppFolder child in parent)
                    {
                        origParents.Add(child.m_origParentKey);
                    }
                    int[] results = null;
                    byte[] childKeys = XmlDataObj.GetXmlKeys(parent, "FolderKeys", new XmlWriterDelegate(WriteXmlKey));
                    byte[] childOrigParents = XmlDataObj.GetXmlKeys(origParents, "FolderKeys", new XmlWriterDelegate(WriteXmlKey));
                    // Every folder in this list shares the same new parent, so the first folder's
                    // key stands for the whole group.
                    byte[] childNewParent = XmlDataObj.GetXmlKeys(new TypedKey<AppFolder>[] { parent[0].m_parentFolderKey }, "FolderKeys", new XmlWriterDelegate(WriteXmlKey));
                    imaFolder.Interface.MoveFolders(childKeys, childOrigParents, childNewParent, ref results);
                    for (int ii = 0; ii < parent.Count; ii++)
                    {
                        // Each result is matched by index; only folders that moved successfully
                        // have their original parent updated, so a failed move is sent again on
                        // the next save.
                        if (results[ii] == 0)
                        {
                            parent[ii].m_origParentKey = parent[ii].m_parentFolderKey;
                        }
                    }
                    ImaUtil.ProcessImaResults(parent, results, AppFolder.GroupIds.Parent, errors);
                }
            }
        }

        #endregion Private methods

        //---------------------------------------------------------------------------

        #region Loading and parsing

        private void LoadFolderName()
        {
            // The name is the DN's last '/' segment: "Apps/Office/Tools" gives "Tools", a DN with
            // no '/' is used whole, and a trailing '/' gives an empty name.
            int index = m_dn.LastIndexOf('/');
            if (index == -1)
            {
                m_name = m_dn;
            }
            else
            {
                m_name = m_dn.Substring(index + 1);
            }
        }

        private void LoadParentFolderKey(long uid)
        {
            // A parent uid of 0 marks a top-level folder, which has no parent key. For any other
            // uid the original parent is set to match the current one, so a freshly loaded folder
            // has no pending move.
            if (uid != 0L)
            {
                m_parentFolderKey = new TypedKey<AppFolder>(uid);
                m_origParentKey = m_parentFolderKey;
                m_isRootFolder = false;
            }
            else
            {
                m_parentFolderKey = null;
                m_isRootFolder = true;
            }
        }

        private void InitAppFolderGroup(int groupId, XmlDataObj obj)
        {
            // The Basic branch needs a non-null node. It sets m_uid and m_dn before LoadAppKeys
            // and LoadSubFolderKeys, because WriteXmlKey reads those fields to identify this
            // folder in both calls. Group ids with no branch, such as Parent, just reach
            // OnGroupLoaded.
            switch (groupId)
            {
                case GroupIds.Basic:
                    m_uid = obj.GetUidProperty("FolderUID");
                    m_dn = obj.GetStringProperty("FolderDN");
                    // Resets the key to the uid form, so a folder first addressed by DN is keyed
                    // by uid from here on.
                    SetKey(new TypedKey<AppFolder>(m_uid));
                    LoadFolderName();
                    LoadParentFolderKey(obj.GetUidProperty("ParentFolderUID"));
                    LoadAppKeys();
                    LoadSubFolderKeys();
                    break;

                case GroupIds.Permissions:
                    // Starts empty, so an AdminPrivilege other than the three handled below leaves
                    // no permissions. Full grants every task whose categories include
                    // "Applications", and ViewOnly grants only those that also carry "ViewOnly".
                    m_permissions = new ValueCollection<AdminTask>();
                    switch (FarmConnection.DefaultFarmInstance.AdminPrivilege)
                    {
                        case PrivilegeType.Full:
                            m_permissions = XmlDataObj.GetPermissions(new AdminTaskFilter(cats => cats.Contains("Applications") ));
                            break;

                        case PrivilegeType.ViewOnly:
                            m_permissions = XmlDataObj.GetPermissions(new AdminTaskFilter(cats => cats.Contains("Applications") && cats.Contains("ViewOnly") ));
                            break;

                        case PrivilegeType.Custom:
                            // For Custom, each Permission node holds a numeric task id, which
                            // Convert.ToInt32 parses and ImaUtil maps to an AdminTask. A
                            // non-numeric id throws FormatException.
                            List<string> taskIds = obj.GetChildNodes("Permissions/Permission");
                            foreach (string taskId in taskIds)
                            {
                                m_permissions.Add(ImaUtil.ConvertToAdminTask(Convert.ToInt32(taskId)));
                            }
                            break;
                    }
                    // Made read-only so callers of TaskPermissions cannot change the loaded set.
                    m_permissions.SetReadOnly(true);
                    break;
            }
            OnGroupLoaded(groupId);
        }

        /// <summary>
        /// Enumerates the direct subfolders of this one folder and stores them as uid keys.
        /// </summary>
        private void LoadSubFolderKeys()
        {
            int[] results = null;
            IList objects = new AppFolder[] { this };

            m_subFolderKeys = new TypedKeyCollection<AppFolder>();
            using (InterfaceWrapper<IIMAFolder> imaFolder = FarmConnection.ImaCoreConnection.GetInterface<IIMAFolder>())
            {
                byte[] xmlKeys = XmlDataObj.GetXmlKeys(objects, "FolderKeys", new XmlWriterDelegate(WriteXmlKey));
                ulong[] subFolders = imaFolder.Interface.EnumSubFolders(xmlKeys, ref results);
                foreach (ulong subFolder in subFolders)
                {
                    long subFolderUid = (long)subFolder;
                    m_subFolderKeys.Add(new TypedKey<AppFolder>(subFolderUid));
                }
            }
            // Made read-only before the results are processed, so the collection is already locked
            // if ProcessImaResults throws.
            m_subFolderKeys.SetReadOnly(true);
            ImaUtil.ProcessImaResults(objects, results, false);
        }

        private void LoadAppKeys()
        {
            int[] results = null;
            // An object[] works the same as AppFolder[] here, because WriteXmlKey checks each
            // element's runtime type.
            IList objects = new object[] { this };

            m_appKeys = new TypedKeyCollection<App>();
            byte[] xmlKeys = XmlDataObj.GetXmlKeys(objects, "FolderKeys", new XmlWriterDelegate(WriteXmlKey));
            using (InterfaceWrapper<IIMAApplication> imaApp = FarmConnection.ImaCoreConnection.GetInterface<IIMAApplication>())
            {
                // The server returns app uids as ulong, and each is cast to long to build an App
                // key.
                ulong[] apps = imaApp.Interface.GetApplicationsForFolder(xmlKeys, ref results);
                foreach (ulong app in apps)
                {
                    long appUid = (long)app;
                    m_appKeys.Add(new TypedKey<App>(appUid));
                }
            }

            // Made read-only before the results are processed, as with the subfolder keys.
            m_appKeys.SetReadOnly(true);
            ImaUtil.ProcessImaResults(objects, results, false);
        }

        #endregion Loading and parsing

        //---------------------------------------------------------------------------

        #region Serialization

        [ComVisible(false)]
        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true),
         SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Adds nothing to the base serialization, matching the deserialization constructor.
            base.GetObjectData(info, context);
        }

        #endregion Serialization

        //---------------------------------------------------------------------------

        #region Member variables

        private long m_uid;
        /// <summary>
        /// null when the folder is known only by uid or has not been created yet; WriteXmlKey then
        /// omits FolderDN.
        /// </summary>
        private String m_dn;
        /// <summary>
        /// Cut from the DN on load, or set through Name and sent by RenameFolder or CreateFolder.
        /// </summary>
        private String m_name;

        /// <summary>
        /// Set only by LoadParentFolderKey; it blocks renaming, moving, deleting and reading the
        /// parent.
        /// </summary>
        private Boolean m_isRootFolder;
        /// <summary>
        /// The current parent, which may not be saved yet; null for top-level folders and for new
        /// folders until a parent is assigned.
        /// </summary>
        private TypedKey<AppFolder> m_parentFolderKey;
        /// <summary>
        /// Filled during the Basic load; null before then.
        /// </summary>
        private TypedKeyCollection<AppFolder> m_subFolderKeys;
        private TypedKeyCollection<App> m_appKeys;

        /// <summary>
        /// Written only by LoadParentFolderKey and after a successful move, so it lags
        /// m_parentFolderKey while a move is pending.
        /// </summary>
        private TypedKey<AppFolder> m_origParentKey; // used internally to check if parent folder 
                                                     // has been changed since last Save

        private ValueCollection<AdminTask> m_permissions;

        #endregion Member variables
    }

} // namespace Obrotro.CpsSdk
