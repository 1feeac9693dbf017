/*
 * Represents one folder of monitoring profiles held on the server and reads and writes it through
 * the IMPSalInterop interface of the farm connection. Folder data comes in two property groups:
 * Basic (name, DN, sub-folder keys and profile keys, all filled from one COMFolderData record) and
 * Parent (the parent folder key). Each group is loaded in uid batches by LoadObjects and written
 * by SaveObjects. Folders are built from server records by Create, or blank for a new folder that
 * SaveNewObject later creates on the server. A folder is treated as the root when its uid equals
 * the farm's root monitoring profile folder key. The root folder refuses rename, move, delete and
 * parent access. Nearly every static entry point first calls
 * RaiseExceptionIfMonitoringNotSupported, so a connection without monitoring support fails before
 * any server call.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Text;

using SMACOMPIA;

using Obrotro.CpsSdk.Base;
using Obrotro.CpsSdk.Connections;
using Obrotro.CpsSdk.Exceptions;
using Obrotro.CpsSdk.Framework;

using Obrotro.CpsSdk.Localisation;

namespace Obrotro.CpsSdk
{
    /// <summary>
    ///     Defines a monitoring profile folder 
    /// </summary>
    [Serializable]
    public class MonitoringProfileFolder : KeyedObject, IFolder, ILoadable, ISaveable, IDeletable, IMoveable, ISerializable
    {
        #region GroupIDs
        /// <summary>
        /// Property group identifiers. LoadObjects and SaveObjects use them to choose which server
        /// call to make, and they are passed to OnGroupLoaded and OnGroupSaved. The PropertyGroup
        /// attributes on the properties tie each property to one of these groups.
        /// </summary>
        [ComVisible(false)]
        public static class GroupIds
        {
            /// <summary>
            /// Covers Name, ObjectName, DN and the sub-folder and profile key collections, which
            /// are all filled at once from a GetFolders record.
            /// </summary>
            public const int Basic = 1;
            /// <summary>
            /// Covers only the parent folder key, which is read with GetFolderParents and written
            /// with MoveFolders.
            /// </summary>
            public const int Parent = 2;
        }
        #endregion

        #region Constructors

        //Set default values.
        private bool m_isRootFolder;
        /// <summary>
        /// Set to the farm's root folder key for a new folder, set from GetFolderParents for a
        /// loaded one, and set to null for the root folder.
        /// </summary>
        private TypedKey<MonitoringProfileFolder> m_parentFolderKey;
        /// <summary>
        /// Replaced by a new read-only collection every time Basic data is applied. The factory for
        /// new folders does not set it.
        /// </summary>
        private TypedKeyCollection<MonitoringProfileFolder> m_subFolderKeys;
        private TypedKeyCollection<MonitoringProfile> m_subProfileKeys;
        /// <summary>
        /// Int64.MinValue marks a folder with no server uid yet. The enumerated-folder factory and
        /// SaveNewObject overwrite it.
        /// </summary>
        private long m_uid = Int64.MinValue;
        private string m_name = String.Empty;
        /// <summary>
        /// Built by SetBasicMonitoringFolderData from the fixed root name, the server path and the
        /// folder name.
        /// </summary>
        private string m_dn = String.Empty;

        /// <summary>
        /// Used for folders that already exist on the server, keyed by their signed uid.
        /// </summary>
        private MonitoringProfileFolder(FarmConnection farmConnection,
            TypedKey<MonitoringProfileFolder> key)
            : base(farmConnection, key)
        {
            farmConnection.RaiseExceptionIfMonitoringNotSupported();
        }

        /// <summary>
        /// Used for a folder not yet on the server. Its key comes from SaveNewObject.
        /// </summary>
        private MonitoringProfileFolder(FarmConnection farmConnection)
            : base(farmConnection)
        {
            farmConnection.RaiseExceptionIfMonitoringNotSupported();
        }

        /// <summary>
        ///     Initializes a new instance of a MonitoringProfileFolder using the specified serialized data.
        /// </summary>
        protected MonitoringProfileFolder(SerializationInfo info,
            StreamingContext context)
            : base(info, context)
        { }

        #endregion

        #region ICloneable

        /// <summary>
        ///     Clones the specified monitoring profile folder object
        /// </summary>
        /// <returns> a copy of the monitoring profile folder object</returns>
        public virtual MonitoringProfileFolder Clone()
        {
            // The monitoring check runs before CloneObj so that cloning on a connection without
            // monitoring support fails here.
            FarmConnection.RaiseExceptionIfMonitoringNotSupported();
            return (MonitoringProfileFolder)CloneObj();
        }

        #endregion

        #region Factory Methods

        /// <summary>
        ///     Create a MonitoringProfileFolder object from the given COM monitoring profilee data structure
        /// </summary>
        /// <param name="farmConnection">FarmConnection from which the profile folder has been enumerated</param>
        /// <param name="contents">Monitoring profile folder data</param>
        /// <returns> MonitoringProfileFolder object</returns>
        private static MonitoringProfileFolder Create(
            FarmConnection farmConnection,
            COMFolderData contents)
        {
            farmConnection.RaiseExceptionIfMonitoringNotSupported();

            // The server reports uids as unsigned values, while keys and m_uid hold signed ones.
            // Every crossing between the two goes through the ImaUtil conversions.
            long uid = ImaUtil.ConvertToSignedUid(contents.uid);

            //Create object
            MonitoringProfileFolder profileFolder = new MonitoringProfileFolder(
                farmConnection, new TypedKey<MonitoringProfileFolder>("Uid", uid));

            profileFolder.m_uid = uid;

            // Basic data is applied and marked loaded immediately, so reading Name, DN or the key
            // collections of an enumerated folder needs no further server call. The Parent group
            // stays unloaded.
            SetBasicMonitoringFolderData(profileFolder, contents);
            profileFolder.OnGroupLoaded(GroupIds.Basic);

            //Finish initialisation
            profileFolder.Initialise();
            return profileFolder;
        }

        /// <summary>
        ///     Create a MonitoringProfileFolder object which has not been
        /// enumerated from a FarmConnection.
        /// </summary>
        /// <param name="farmConnection">FarmConnection from which the profile folder has been enumerated</param>
        /// <returns> MonitoringProfileFolder object</returns>
        private static MonitoringProfileFolder Create(FarmConnection farmConnection)
        {
            farmConnection.RaiseExceptionIfMonitoringNotSupported();

            //Create object
            MonitoringProfileFolder profileFolder = new MonitoringProfileFolder(farmConnection);
            //Add default props (i.e the props that appear in the form)
            profileFolder.m_uid = Int64.MinValue;
            // A new folder starts unnamed and not root, under the farm's root monitoring profile
            // folder. The Name setter rejects empty names, so the empty default remains only until
            // a caller assigns a name.
            profileFolder.m_name = String.Empty;
            profileFolder.m_isRootFolder = false;
            profileFolder.m_parentFolderKey = farmConnection.DefaultFarmInstance.Monitoring.RootMonitoringProfileFolderTypedKey;

            //Finish initialisation
            profileFolder.Initialise();
            return profileFolder;
        }

        #endregion

        #region IFolder implementation
        /// <summary>
        /// This property gets the key of the folder containing this folder.
        /// it is set when a either the ParentfolderTypedKey is assigned
        /// </summary>
        [PropertyGroup(GroupIds.Parent)]
        [NoCopy]
        public string ParentFolderKey
        {
            get
            {
                OnPropertyAccessed("ParentFolderKey");

                // Goes through ParentFolderTypedKey, so the root folder throws here as well.
                return TypedKeyBase.NullableToString(ParentFolderTypedKey);
            }
            set
            {
                OnPropertyAccessed("ParentFolderKey");
                // The string is wrapped in a typed key and passed through the typed setter, so the
                // root check and the self-move check also apply to string assignments.
                ParentFolderTypedKey = new TypedKey<MonitoringProfileFolder>(value);
                OnPropertyModified("ParentFolderdKey");
            }
        }

        /// <summary>
        /// This property gets the key of the folder containing this folder.
        /// </summary>
        [PropertyGroup(GroupIds.Parent)]
        [ComVisible(false)]
        public TypedKey<MonitoringProfileFolder> ParentFolderTypedKey
        {
            get
            {
                OnPropertyAccessed("ParentFolderTypedKey");

                // The root folder has no parent. This getter throws rather than returning the null
                // that LoadParentFolderData stores for the root.
                if (m_isRootFolder)
                {
                    throw new NotSupportedException(LocalisedStrings.GetString("ERROR_NO_PARENT_FOR_ROOT_FOLDER"));
                }
                return m_parentFolderKey;
            }
            set
            {
                // Both refusals happen before OnPropertyAccessed and OnPropertyModified, so a
                // rejected assignment leaves the object untouched.
                if (m_isRootFolder)
                {
                    throw new NotSupportedException(LocalisedStrings.GetString("ERROR_CANT_MOVE_ROOT_FOLDER"));
                }

                if (value.Equals(TypedKey))
                {
                    throw new NotSupportedException(LocalisedStrings.GetString("ERROR_CANT_MOVE_FOLDER_TO_ITSELF"));
                }
                OnPropertyAccessed("ParentFolderTypedKey");
                // The new parent reaches the server only at save time, as a MoveFolders call
                // grouped by target parent in SaveParentMonitoringFolderData.
                m_parentFolderKey = value;
                OnPropertyModified("ParentFolderTypedKey");
            }
        }

        /// <summary>
        ///     Get and set local, human readable, name of the monitoring profile folder, 
        ///     which is not folder path.
        /// </summary>
        [PropertyGroup(GroupIds.Basic)]
        [Key(Primary = false)]
        public string Name
        {
            get
            {
                OnPropertyAccessed("Name");
                return m_name;
            }
            set
            {
                // Null and empty names are rejected for every folder. The root folder additionally
                // cannot be renamed at all.
                if (String.IsNullOrEmpty(value))
                {
                    throw new System.ArgumentException(LocalisedStrings.GetString("ERROR_INVALID_FOLDER_NAME"));
                }

                if (m_isRootFolder)
                {
                    throw new NotSupportedException(
                        LocalisedStrings.GetString("ERROR_CANT_RENAME_ROOT_FOLDER"));
                }
                OnPropertyAccessed("Name");
                // The new name is sent through RenameFolder when the Basic group is saved.
                m_name = value;
                OnPropertyModified("Name");
            }
        }
        /// <summary>
        /// Returns Name, so it belongs to the same Basic group.
        /// </summary>
        [PropertyGroup(GroupIds.Basic)]
        public override String ObjectName
        {
            get { return Name; }
        }
        
        /// <summary>
        ///     Get the distinguished name of MonitoringProfileFolder
        /// </summary>
        [PropertyGroup(GroupIds.Basic)]
        public string DN
        {
            get
            {
                OnPropertyAccessed("DN");
                // Example: the root gives "Monitoring Profiles". Folder "B" with server path "A"
                // gives "Monitoring Profiles/A/B". Folder "B" with an empty path gives "Monitoring
                // Profiles/B".
                return m_dn;
            }
        }

        /// <summary>
        /// This property gets the keys of the sub-folders of this folder.
        /// </summary>
        [NoBind]
        [PropertyGroup(GroupIds.Basic)]
        [NoCopy]
        public virtual StringCollection SubFolderKeys
        {
            get
            {
                OnPropertyAccessed("SubFolderKeys");
                // String form of SubFolderTypedKeys, built by NullableStringCollection from the
                // typed collection.
                return TypedKeyCollection<MonitoringProfileFolder>.NullableStringCollection(SubFolderTypedKeys);
            }
        }
        [PropertyGroup(GroupIds.Basic)]
        [ComVisible(false)]
        public virtual TypedKeyCollection<MonitoringProfileFolder> SubFolderTypedKeys
        {
            get
            {
                OnPropertyAccessed("SubFolderTypedKeys");
                // Returns the read-only collection set by SetBasicMonitoringFolderData.
                return m_subFolderKeys;
            }
        }

        /// <summary>
        ///     Provides a list of the monitoring profile keys (supplied from the object) 
        /// </summary>
        [NoBind]
        [PropertyGroup(GroupIds.Basic)]
        [NoCopy]
        public virtual StringCollection MonitoringProfileKeys
        {
            get
            {
                OnPropertyAccessed("MonitoringProfileKeys");
                return TypedKeyCollection<MonitoringProfile>.NullableStringCollection(MonitoringProfileTypedKeys);
            }
        }

        /// <summary>
        /// Through IFolder, the child items of a folder are its monitoring profiles, not its
        /// sub-folders.
        /// </summary>
        StringCollection IFolder.ChildItemKeys
        {
            get
            {
                return MonitoringProfileKeys;
            }
        }

        System.Type IFolder.ChildItemType
        {
            get { return typeof(MonitoringProfile); }
        }

        /// <summary>
        ///     Provides a list of monitoring profile keys (supplied from the object) 
        /// </summary>
        [PropertyGroup(GroupIds.Basic)]
        [ComVisible(false)]
        public virtual TypedKeyCollection<MonitoringProfile> MonitoringProfileTypedKeys
        {
            get
            {
                OnPropertyAccessed("MonitoringProfileTypedKeys");
                return m_subProfileKeys;
            }
        }
        
        /// <summary>
        ///     Get strongly typed key for this object.
        /// </summary>
        [ComVisible(false)]
        public new TypedKey<MonitoringProfileFolder> TypedKey
        {
            // The cast matches the key type this class passes to its keyed constructor and returns
            // from SaveNewObject.
            get { return (TypedKey<MonitoringProfileFolder>)base.TypedKey; }
        }


        /// <summary>
        ///     Get whether the folder is a root folder.
        /// </summary>
        public bool IsRootFolder
        {
            // Reads the field without OnPropertyAccessed. It stays false until Basic data has been
            // applied.
            get { return m_isRootFolder; }
        }

        #endregion

        #region Key/uid helpers

        /// <summary>
        /// Primary key. Name is the secondary key, and ConvertNameKeyToUid resolves it through
        /// FindFolders.
        /// </summary>
        [Key(Primary = true)]
        public long Uid
        {
            // Int64.MinValue until the folder has been enumerated or saved.
            get { return m_uid; }
        }

        public string UidString
        {
            get { return m_uid.ToString(); }
        }

        #endregion

        #region ICpsObject operations

        /// <summary>
        /// Builds uids in the same order as the keys. Primary keys are converted directly, Name
        /// keys are resolved on the server one at a time, and any other key property throws
        /// ArgumentException. Example: keys [Uid 5, Name "X"] give [5, uid found for "X"].
        /// </summary>
        internal static ulong[] ConvertKeysToUids(
            TypedKeyCollection<MonitoringProfileFolder> keys,
            FarmConnection farmConnection)
        {
            ulong[] uids = new ulong[keys.Count];

            int nextUidIndex = 0;
            foreach (TypedKey<MonitoringProfileFolder> key in keys)
            {
                if (!key.IsPrimary)
                {
                    if (key.PropertyName == "Name")
                    {
                        // One FindFolders round trip for each name key.
                        uids[nextUidIndex] = ConvertNameKeyToUid(key, farmConnection);
                    }
                    else
                    {
                        throw new System.ArgumentException(LocalisedStrings.GetString("ERROR_KEY_BAD_TYPE", key.PropertyName));
                    }
                }
                else
                {
                    uids[nextUidIndex] = ImaUtil.ConvertToUnsignedUid(key);
                }
                nextUidIndex++;
            }

            return uids;
        }

        /// <summary>
        /// Looks up one folder name with FindFolders and returns the first uid found. Every
        /// failure, including a ServerException from the call, is turned into an ArgumentException
        /// that names the key.
        /// </summary>
        internal static ulong ConvertNameKeyToUid(
            TypedKey<MonitoringProfileFolder> key,
            FarmConnection farmConnection)
        {
            farmConnection.RaiseExceptionIfMonitoringNotSupported();

            //Resolve other key to Uid
            ulong[] uids;
            int[] errors = null;
            bool foundSingleFolderUid;

            using (InterfaceWrapper<IMPSalInterop> managementProfilewrapper =
                farmConnection.RmConnection.GetInterface<IMPSalInterop>())
            {

                uids = null;
                foundSingleFolderUid = true;

                //can ignore all errors other than not found because the only name keys obtained
                //from the server will be valid.
                try
                {
                    managementProfilewrapper.Interface.FindFolders(
                        new string[] { (string)key.Value },
                        ref uids,
                        ref errors);


                    // Resolution counts as failed when no uid comes back, no error code comes
                    // back, or the first error code is non-zero.
                    if ((uids.Length == 0) || (errors.Length == 0) || (errors[0] != 0))
                    {
                        foundSingleFolderUid = false;
                    }
                }
                /*All errors other than Folder not found here*/
                catch (ServerException)
                {
                    // Server exceptions are folded into the same not-resolvable path, so callers
                    // see a single ArgumentException type.
                    foundSingleFolderUid = false;
                }

                if (foundSingleFolderUid == false)
                {
                    throw new System.ArgumentException(LocalisedStrings.GetString(
                            "ERROR_MONITORING_UNABLE_TO_RESOLVE_KEY", key.ToString()));
                }

                Debug.Assert((uids.Length > 0), "Find Failed to return any results!");
                // Only the first returned uid is used.
                return uids[0];

            }

        }

        /// <summary>
        ///     Get MonitoringProfileFolder object by the key.
        /// </summary>
        /// <param name="key">Key to get the object.</param>
        /// <param name="farmConnection">A FarmConnection instance.</param>
        /// <returns>MonitoringProfileFolder object</returns>
        internal static MonitoringProfileFolder GetCpsObject(
            TypedKey<MonitoringProfileFolder> key,
            FarmConnection farmConnection)
        {

            // A single key is wrapped in a collection so one lookup shares the batch path, and the
            // first result is returned.
            TypedKeyCollection<MonitoringProfileFolder> keys =
                new TypedKeyCollection<MonitoringProfileFolder>();
            keys.Add(key);

            return GetCpsObjects(keys, farmConnection)[0];
        }

        /// <summary>
        ///     Get MonitoringProfileFolder objects by keys.
        /// </summary>
        /// <param name="keys">Keys of bjects to get.</param>
        /// <param name="farmConnection">A FarmConnection instance.</param>
        /// <returns>List of MonitoringProfileFolder objects</returns>
        internal static MonitoringProfileFolderCollection GetCpsObjects(
            TypedKeyCollection<MonitoringProfileFolder> keys,
            FarmConnection farmConnection)
        {
            farmConnection.RaiseExceptionIfMonitoringNotSupported();

            // Keys are resolved before GetFolders, so an unresolvable Name key fails before the
            // main server call.
            ulong[] uids = ConvertKeysToUids(keys, farmConnection);
            
            COMFolderData[] data = null;
            int[] errors = null;
            using (InterfaceWrapper<IMPSalInterop> interfaceWrapper =
                farmConnection.RmConnection.GetInterface<IMPSalInterop>())
            {

                interfaceWrapper.Interface.GetFolders(
                    uids,
                    ref data,
                    ref errors);
            }

            // A length mismatch is treated as an unexpected response rather than pairing data with
            // the wrong keys.
            if (data.Length != uids.Length)
            {
                throw ServerException.NewUnexpectedResponseException();
            }

            // Per-item error codes go to ProcessImaResults together with the original keys before
            // any folder object is built.
            ImaUtil.ProcessImaResults(keys, errors, true);

            MonitoringProfileFolderCollection results = new MonitoringProfileFolderCollection();
            foreach (COMFolderData item in data)
            {
                // Each record becomes a folder with its Basic group already loaded.
                MonitoringProfileFolder pf = Create(farmConnection, item);
                results.Add(pf);
            }
            return results;
        }

        /// <summary>
        /// Get all folders of MonitoringProfileFolder object.
        /// </summary>
        /// <param name="farmConnection">A FarmConnection instance.</param>
        /// <returns>A list of MonitoringProfileFolder in all folders.</returns>
        internal static MonitoringProfileFolderCollection EnumFarmObjects(
            FarmConnection farmConnection)
        {
            farmConnection.RaiseExceptionIfMonitoringNotSupported();

            MonitoringProfileFolderCollection results = new MonitoringProfileFolderCollection();

            COMFolderData[] data;

            using (InterfaceWrapper<IMPSalInterop> interfaceWrapper =
                farmConnection.RmConnection.GetInterface<IMPSalInterop>())
            {

                // GetAllFolders takes no uids. The folders are built while the interface wrapper
                // is still held.
                interfaceWrapper.Interface.GetAllFolders(out data);

                foreach (COMFolderData item in data)
                {
                    MonitoringProfileFolder pf = Create(farmConnection, item);
                    results.Add(pf);
                }
            }
            return results;
        }

        internal static MonitoringProfileFolder CreateCpsObject(
            FarmConnection farmConnection)
        {
            // Factory used for creating a new folder. The result has no uid until it is saved.
            return Create(farmConnection);
        }

        internal static MonitoringProfileFolderCollection CreateCollectionObject()
        {
            return new MonitoringProfileFolderCollection();
        }

        #endregion

        #region ILoadable loading operations

        [ComVisible(false)]
        public void Load()
        {
            // Goes to the base loading logic, which calls LoadGroup for the groups it needs.
            InternalLoad();
        }

        public void Load(bool refresh)
        {
            InternalLoad(refresh);
        }

        /// <summary>
        ///     Load a group of properties of the object.
        /// </summary>
        /// <param name="groupIds">IDs of the property groups to load.</param>
        [ComVisible(false)]
        public void LoadPropertyGroups(int groupIds)
        {
            InternalLoadPropertyGroups(groupIds);
        }

        /// <summary>
        ///     Load a group of properties of the object.
        /// </summary>
        /// <param name="groupIds">IDs of the property groups to load.</param>
        /// <param name="refresh">Whether to refresh loaded property groups.</param>
        public void LoadPropertyGroups(int groupIds, bool refresh)
        {
            InternalLoadPropertyGroups(groupIds, refresh);
        }

        /// <summary>
        ///     Reload the object's properties.
        /// </summary>
        /// <remarks>Refresh only property groups that are loaded, not loaded ones are skipped.</remarks>
        public void Refresh()
        {
            InternalRefresh();
        }

        /// <summary>
        ///     Clear all the in memory property data.
        /// </summary>
        public virtual void Unload()
        {
            InternalUnload();
        }

        #endregion

        #region ILoadableImplementation

        internal override void LoadGroup(int groupId, List<ServerErrorTracker> errors)
        {
            // The folder wraps itself in an array so that single-object loads and collection loads
            // share LoadObjects. Base bookkeeping runs after the server data has been applied.
            LoadObjects(FarmConnection, new MonitoringProfileFolder[] { this }, groupId, errors);

            base.LoadGroup(groupId, errors);
        }

        /// <summary>
        /// The uid array follows the enumeration order of objectsToLoad. Each loader walks the same
        /// collection in the same order, so entry i of the server arrays pairs with the i-th
        /// folder. A group id other than Basic or Parent makes no server call.
        /// </summary>
        internal static void LoadObjects(
            FarmConnection farmFarmConnection,
            ICollection objectsToLoad,
            int groupId,
            List<ServerErrorTracker> errors)
        {
            farmFarmConnection.RaiseExceptionIfMonitoringNotSupported();

            ulong[] uids = new ulong[objectsToLoad.Count];
            int nextUidIndex = 0;
            foreach (MonitoringProfileFolder pf in objectsToLoad)
            {
                // Uses m_uid directly, so an unsaved folder contributes Int64.MinValue converted
                // to unsigned.
                uids[nextUidIndex] = ImaUtil.ConvertToUnsignedUid(pf.m_uid);
                nextUidIndex++;
            }

            switch (groupId)
            {
                case GroupIds.Basic:
                    LoadBasicMonitoringFolderData(farmFarmConnection, uids, objectsToLoad, errors);
                    break;
                case GroupIds.Parent:
                    LoadParentFolderData(farmFarmConnection, uids, objectsToLoad, errors);
                    break;
            }
        }

        /// <summary>
        /// Only folders whose result code is 0 receive data and are marked loaded. The others stay
        /// unloaded, and their codes are reported through ProcessImaResults into errors.
        /// </summary>
        private static void LoadBasicMonitoringFolderData(
            FarmConnection farmConnection,
            ulong[] uids,
            ICollection objectsToLoad,
            List<ServerErrorTracker> errors)
        {
            COMFolderData[] data = null;
            int[] results = null;
            using (InterfaceWrapper<IMPSalInterop> interfaceWrapper =
               farmConnection.RmConnection.GetInterface<IMPSalInterop>())
            {

                interfaceWrapper.Interface.GetFolders(
                    uids,
                    ref data,
                    ref results);
            }
            // The same length check as GetCpsObjects keeps the data array aligned with the
            // folders.
            if (data.Length != uids.Length)
            {
                throw ServerException.NewUnexpectedResponseException();
            }

            int result = 0;
            foreach (MonitoringProfileFolder pf in objectsToLoad)
            {
                if (results[result] == 0)
                {
                    SetBasicMonitoringFolderData(pf, data[result]);
                    pf.OnGroupLoaded(GroupIds.Basic);
                }
                result++;
            }

            ImaUtil.ProcessImaResults(objectsToLoad, results, GroupIds.Basic, errors);
        }

        private static void SetBasicMonitoringFolderData(
            MonitoringProfileFolder folder,
            COMFolderData data)
        {
            // The root is recognised by comparing the record's uid with the farm's root folder
            // key, whose value is a signed uid stored as an object.
            long rootFolderSignedUid =
                (long)folder.FarmConnection.DefaultFarmInstance.Monitoring.RootMonitoringProfileFolderTypedKey.Value;

            folder.m_name = data.name;
            folder.m_isRootFolder = rootFolderSignedUid
                == ImaUtil.ConvertToSignedUid(data.uid);

            //Set dn
            if (folder.m_isRootFolder)
            {
                folder.m_dn = s_rootFolderNameEn;
            }
            else
            {
                // A non-root DN is the root name, then the server path if it is non-empty, then
                // the folder name, joined by "/".
                folder.m_dn = s_rootFolderNameEn + s_pathSeparator;

                if (data.path.Length != 0)
                {
                    folder.m_dn = folder.m_dn + data.path + s_pathSeparator;
                }
                folder.m_dn += data.name;
            }

            // The collection is rebuilt from the record's folder uids on every load, so removed
            // sub-folders do not linger.
            folder.m_subFolderKeys = new TypedKeyCollection<MonitoringProfileFolder>();
            foreach (ulong subFolderUid in data.folders)
            {
                long subFolderSigned = ImaUtil.ConvertToSignedUid(subFolderUid);
                folder.m_subFolderKeys.Add(new TypedKey<MonitoringProfileFolder>("Uid", subFolderSigned));
            }
            // Made read-only so callers cannot edit membership locally. Folder contents change
            // only on the server.
            folder.m_subFolderKeys.SetReadOnly(true);

            folder.m_subProfileKeys = new TypedKeyCollection<MonitoringProfile>();
            foreach (ulong appUid in data.profiles)
            {
                long applicationSigned = ImaUtil.ConvertToSignedUid(appUid);
                folder.m_subProfileKeys.Add(new TypedKey<MonitoringProfile>("Uid", applicationSigned));
            }
            folder.m_subProfileKeys.SetReadOnly(true);
        }

        /// <summary>
        /// Fetches parent uids for all folders in one call. Successful entries get a parent key and
        /// are marked loaded.
        /// </summary>
        private static void LoadParentFolderData(
            FarmConnection farmConnection,
            ulong[] uids,
            ICollection objectsToLoad,
            List<ServerErrorTracker> errors)
        {
            int[] results = null;
            ulong[] parentUids = null;
            using (InterfaceWrapper<IMPSalInterop> interfaceWrapper =
                farmConnection.RmConnection.GetInterface<IMPSalInterop>())
            {

                interfaceWrapper.Interface.GetFolderParents(
                    uids,
                    ref parentUids,
                    ref results);
            }
            if (parentUids.Length != uids.Length)
            {
                throw ServerException.NewUnexpectedResponseException();
            }

            int result = 0;
            foreach (MonitoringProfileFolder pf in objectsToLoad)
            {
                if (results[result] == 0)
                {
                    long parentFolderSigned = ImaUtil.ConvertToSignedUid(parentUids[result]);
                    pf.m_parentFolderKey = new TypedKey<MonitoringProfileFolder>("Uid",
                        parentFolderSigned);
                    pf.OnGroupLoaded(GroupIds.Parent);
                }
                else if ((pf.IsRootFolder) &&
                    (results[result] == UnableToFindDataError))
                {
                    // The root is given a null parent, and its code is cleared to 0 so
                    // ProcessImaResults does not report it as an error.
                    pf.m_parentFolderKey = null;
                    results[result] = 0;

                    pf.OnGroupLoaded(GroupIds.Parent);

                }
                result++;
            }

            ImaUtil.ProcessImaResults(objectsToLoad, results, GroupIds.Parent, errors);
        }
        #endregion

        #region ISave
        public void Save()
        {
            InternalSave();
        }

        /// <summary>
        /// Creates the folder under ParentFolderTypedKey with m_name and receives the new unsigned
        /// uid. Both groups are marked saved because the name and the parent both went into that
        /// single CreateFolder call.
        /// </summary>
        internal override TypedKeyBase SaveNewObject()
        {
            ulong uid = 0;

            using (InterfaceWrapper<IMPSalInterop> interfaceWrapper =
                FarmConnection.RmConnection.GetInterface<IMPSalInterop>())
            {
                interfaceWrapper.Interface.CreateFolder(ImaUtil.ConvertToUnsignedUid(
                    ParentFolderTypedKey), m_name, ref uid);
            }

            m_uid = ImaUtil.ConvertToSignedUid(uid);

            //Mark all groups saved
            OnGroupSaved(GroupIds.Basic);
            OnGroupSaved(GroupIds.Parent);

            return new TypedKey<MonitoringProfileFolder>("Uid", m_uid);
        }

        internal override void SaveGroup(int groupId, List<ServerErrorTracker> errors)
        {
            // Wraps this folder in an array so that single saves and collection saves share
            // SaveObjects.
            SaveObjects(FarmConnection, new MonitoringProfileFolder[] { this }, groupId, errors);

            base.SaveGroup(groupId, errors);
        }

        /// <summary>
        /// After the group's server calls, every folder in objectsToSave is marked saved for that
        /// group, whichever codes the calls reported into errors. An unknown group id only does the
        /// marking.
        /// </summary>
        internal static void SaveObjects(
            FarmConnection farmConnection,
            ICollection objectsToSave,
            int groupId,
            List<ServerErrorTracker> errors)
        {
            farmConnection.RaiseExceptionIfMonitoringNotSupported();

            switch (groupId)
            {
                case GroupIds.Basic:
                    SaveBasicMonitoringFolderData(farmConnection, objectsToSave);
                    break;
                case GroupIds.Parent:
                    SaveParentMonitoringFolderData(farmConnection, objectsToSave, errors);
                    break;
            }
            foreach (MonitoringProfileFolder pf in objectsToSave)
            {
                pf.OnGroupSaved(groupId);
            }
        }

        /// <summary>
        /// Groups the dirty folders by target parent so that each distinct parent needs one
        /// MoveFolders call. Example: A and B moving to P1 and C moving to P2 give two calls, [A,
        /// B] then [C]. Folders that are not dirty are skipped, and the grouping relies on TypedKey
        /// equality and hashing.
        /// </summary>
        private static void SaveParentMonitoringFolderData(FarmConnection farmConnection,
            ICollection objectsToSave, List<ServerErrorTracker> errors)
        {
            Dictionary<TypedKey<MonitoringProfileFolder>, List<MonitoringProfileFolder>> foldersByParentFolder
                = new Dictionary<TypedKey<MonitoringProfileFolder>, List<MonitoringProfileFolder>>();

            //Create a list of folders to move per parent folder key
            foreach (MonitoringProfileFolder pf in objectsToSave)
            {
                if (pf.IsDirty)
                {
                    if (!foldersByParentFolder.ContainsKey(pf.ParentFolderTypedKey))
                    {
                        foldersByParentFolder.Add(pf.ParentFolderTypedKey,
                            new List<MonitoringProfileFolder>());
                    }
                    List<MonitoringProfileFolder> list =
                            foldersByParentFolder[pf.ParentFolderTypedKey];
                    list.Add(pf);
                }
            }

            //call moveFolders on all folders with the same parent object
            foreach (TypedKey<MonitoringProfileFolder> parentTypedKey in foldersByParentFolder.Keys)
            {
                List<MonitoringProfileFolder> currentList = foldersByParentFolder[parentTypedKey];
                ulong[] uids = new ulong[currentList.Count];

                int i = 0;
                foreach (MonitoringProfileFolder folder in currentList)
                {
                    uids[i++] = ImaUtil.ConvertToUnsignedUid(folder.Uid);
                }

                int[] results = null;
                using (InterfaceWrapper<IMPSalInterop> interfaceWrapper =
                    farmConnection.RmConnection.GetInterface<IMPSalInterop>())
                {
                    interfaceWrapper.Interface.MoveFolders(
                        uids,
                        ImaUtil.ConvertToUnsignedUid(parentTypedKey),
                        ref results);
                }
                // Result codes are matched to currentList in order, so each parent's batch reports
                // its own per-folder errors.
                ImaUtil.ProcessImaResults(currentList, results, GroupIds.Parent, errors);
            }
        }

        /// <summary>
        /// Sends one RenameFolder call per folder, with each call on its own interface wrapper. No
        /// dirty check is applied here.
        /// </summary>
        private static void SaveBasicMonitoringFolderData(FarmConnection farmConnection,
            ICollection objectsToSave)
        {
            foreach (MonitoringProfileFolder pf in objectsToSave)
            {
                using (InterfaceWrapper<IMPSalInterop> interfaceWrapper =
                    farmConnection.RmConnection.GetInterface<IMPSalInterop>())
                {
                    interfaceWrapper.Interface.RenameFolder(ImaUtil.ConvertToUnsignedUid(pf.Uid), pf.Name);
                }
            }
        }

        #endregion

        #region IDeletable

        public void Delete()
        {
            // The root folder is refused before any server call.
            if (m_isRootFolder)
            {
                throw new NotSupportedException(
                    LocalisedStrings.GetString("ERROR_CANT_DELETE_ROOT_FOLDER"));
            }
            MonitoringProfileFolderCollection array = new MonitoringProfileFolderCollection();
            array.Add(this);
            // Passes batch as false, while the collection Delete passes true. The flag is
            // forwarded to ProcessImaResults.
            DeleteObjects(FarmConnection, array, false);
        }

        /// <summary>
        /// Deletes all given folders in one DeleteFolders call. The uid order matches the
        /// enumeration order of objectsToDelete, which ProcessImaResults relies on to pair results
        /// with folders.
        /// </summary>
        internal static void DeleteObjects
            (FarmConnection farmConnection,
            ICollection objectsToDelete,
            bool batch)
        {
            farmConnection.RaiseExceptionIfMonitoringNotSupported();

            ulong[] uids = new ulong[objectsToDelete.Count];
            int[] results;

            int nextUidIndex = 0;
            foreach (MonitoringProfileFolder pf in objectsToDelete)
            {
                uids[nextUidIndex] = ImaUtil.ConvertToUnsignedUid(pf.m_uid);
                nextUidIndex++;
            }

            using (InterfaceWrapper<IMPSalInterop> interfaceWrapper =
                farmConnection.RmConnection.GetInterface<IMPSalInterop>())
            {

                interfaceWrapper.Interface.DeleteFolders(
                    uids,
                    out results);
            }

            ImaUtil.ProcessImaResults(objectsToDelete, results, batch);
        }

        #endregion

        #region Root folder helpers

        internal static string RootFolderNameEn
        {
            // Exposes the root DN name to other code in the assembly.
            get { return s_rootFolderNameEn; }
        }

        #endregion
        
        #region ISerializable Members

        /// <summary>
        ///     Populates a SerializationInfo object with all the data needed to serialize the current object.
        /// </summary>
        /// <param name="info">An object that holds all the data needed to serialize or deserialize ths specified object.</param>
        /// <param name="context">The destination context of the specified serialization.</param>
        [ComVisible(false)]
        [SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter = true)]
        [SecurityPermissionAttribute(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Adds nothing to what the base class writes. The private fields here are not written
            // by this override.
            base.GetObjectData(info, context);
        }
        #endregion

        #region Constants

        /// <summary>
        /// The root folder's DN and the prefix of every other folder's DN.
        /// </summary>
        private static string s_rootFolderNameEn = "Monitoring Profiles";
        private static string s_pathSeparator = "/";
        /// <summary>
        /// Compared with parent lookup codes in LoadParentFolderData. unchecked is required because
        /// the hexadecimal literal exceeds int.MaxValue.
        /// </summary>
        private const int UnableToFindDataError = unchecked((int)0x80000024);

        #endregion
    }
}
