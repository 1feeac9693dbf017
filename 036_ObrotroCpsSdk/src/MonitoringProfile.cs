using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Obrotro.CpsSdk.Base;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;
using Obrotro.CpsSdk.Connections;
using Obrotro.CpsSdk.Exceptions;
using Obrotro.CpsSdk.Framework;
using ObrotroIMACOM;
using SMACOMPIA;
using ObrotroCPSCOM;
using ObrotroRADECOM;
using Obrotro.CpsSdk.Localisation;
using Obrotro.CpsSdk.Monitoring;
using System.Xml.Serialization;
using System.Xml;

#if NET_5_PLUS
using System.Security.Permissions;
#endif

namespace Obrotro.CpsSdk
{
    [Serializable()]
    public class MonitoringProfile
        : KeyedObject, ILoadable, ISaveable, IDeletable, IMoveable
    {
        [ComVisible(false)]
        public static class GroupIds
        {
            public const int Basic = 1;
            public const int ServerPerformanceMetrics = Basic << 1;
            public const int Servers = Basic << 2;
            public const int Parent = Basic << 3;
            public const int MetricSummarySchedule = Basic << 5;
            public const int IgnoredProcesses = Basic << 6;
        };

        //-----------------

        private const int BLANK_PROFILE = 0;

        private long m_uid = long.MinValue;
        private string m_name = string.Empty;
        private bool m_isServerDefaultProfile = false;
        private bool m_isFactoryDefaultProfile = false;
        private TypedKey<MonitoringProfileFolder> m_parentFolderKey;
        private ServerPerformanceMetricCollection m_serverMetrics;
        private static MonitoringProfile s_factoryDefaultProfile = null;
        private TypedKeyCollection<Server> m_associatedServers;
        private MetricSummarySchedule m_metricSummarySchedule;
        private IgnoredProcesses m_ignoredProcesses;

        //-----------------
        //Constructors
        private MonitoringProfile(FarmConnection farmConnection, TypedKey<MonitoringProfile> key)
            : base(farmConnection, key)
        {
            farmConnection.RaiseExceptionIfMonitoringNotSupported();
        }


        protected MonitoringProfile(FarmConnection farmConnection)
            : base(farmConnection)
        {
            farmConnection.RaiseExceptionIfMonitoringNotSupported();
        }


        protected MonitoringProfile(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }


        protected MonitoringProfile()
        {
        }


        //-----------------

        public virtual MonitoringProfile Clone()
        {
            FarmConnection.RaiseExceptionIfMonitoringNotSupported();
            return (CloneObj() as MonitoringProfile);
        }


        //--------------------
        //Private/internal methods

        private static MonitoringProfile Create(FarmConnection farmConnection, COMProfileData profileId)
        {
            farmConnection.RaiseExceptionIfMonitoringNotSupported();
            // Create a new object
            long uid = ImaUtil.ConvertToSignedUid(profileId.uid);
            MonitoringProfile obj = new MonitoringProfile(farmConnection, new TypedKey<MonitoringProfile>("Uid", uid));
            obj.m_uid = uid;
            obj.m_name = profileId.name;

            // Is this a default profile?
            obj.m_isServerDefaultProfile = farmConnection.DefaultFarmInstance.Monitoring.ServerDefaultMonitoringProfileTypedKey.Equals(obj.TypedKey);
            obj.m_isFactoryDefaultProfile = farmConnection.DefaultFarmInstance.Monitoring.FactoryDefaultMonitoringProfileTypedKey.Equals(obj.TypedKey);

            // Create the various sub-objects based on this profiles data...
            obj.m_serverMetrics = ServerPerformanceMetricCollection.Create();   //Loads automatically

            obj.m_ignoredProcesses = new IgnoredProcesses();                    //Loads automatically
            obj.m_metricSummarySchedule = new MetricSummarySchedule();          //Loads automatically


            obj.m_associatedServers = new TypedKeyCollection<Server>();

            obj.OnGroupLoaded(GroupIds.Basic);

            obj.Initialise();

            return obj;
        }


        protected static MonitoringProfile Create(FarmConnection farmConnection)
        {
            farmConnection.RaiseExceptionIfMonitoringNotSupported();
            MonitoringProfile obj = new MonitoringProfile(farmConnection);

            if (s_factoryDefaultProfile == null)
            {
                s_factoryDefaultProfile = farmConnection.GetObject<MonitoringProfile>(farmConnection.DefaultFarmInstance.Monitoring.FactoryDefaultMonitoringProfileTypedKey);
            }

            // Create the various sub-objects...
            obj.m_serverMetrics = ServerPerformanceMetricCollection.Create();
            obj.m_ignoredProcesses = new IgnoredProcesses();
            obj.m_metricSummarySchedule = new MetricSummarySchedule();
            obj.m_associatedServers = new TypedKeyCollection<Server>();

            // Use factory default profile as a template
            obj.CopyFrom(s_factoryDefaultProfile);

            // Ensure UID is correct value (not whatever uid is on the factory default we just copied across)
            obj.m_uid = long.MinValue;
            obj.m_name = String.Empty;

            // Goes in the root folder by default...
            obj.m_parentFolderKey = farmConnection.DefaultFarmInstance.Monitoring.RootMonitoringProfileFolderTypedKey;

            obj.Initialise();

            return obj;
        }


        private void VerifyNotFactoryDefaultChange()
        {
            if (m_isFactoryDefaultProfile)
            {
                throw new NotSupportedException(LocalisedStrings.GetString("ERROR_MONITORING_CANT_CHANGE_PROPERTIES_OF_FACTORY_PROFILE"));
            }
        }


        //----------------

        public bool IsFactoryDefaultProfile
        {
            get { return m_isFactoryDefaultProfile; }
        }
        public bool IsServerDefaultProfile
        {
            get { return m_isServerDefaultProfile; }
        }


        //----
        [Key(Primary = true)]
        public long Uid
        {
            get { return m_uid; }
        }

        public string UidString
        {
            get { return m_uid.ToString(); }
        }

        [ComVisible(false)]
        public new TypedKey<MonitoringProfile> TypedKey
        {
            get { return base.TypedKey as TypedKey<MonitoringProfile>; }
        }

        [PropertyGroup(GroupIds.Parent)]
        [NoCopy()]
        public string ParentFolderKey
        {
            get
            {
                OnPropertyAccessed("ParentFolderKey");
                return TypedKeyBase.NullableToString(this.ParentFolderTypedKey);
            }
            set
            {
                OnPropertyAccessed("ParentFolderKey");
                ParentFolderTypedKey = new TypedKey<MonitoringProfileFolder>(value);
                OnPropertyModified("ParentFolderKey");
            }
        }

        [PropertyGroup(GroupIds.Parent)]
        [ComVisible(false)]
        public TypedKey<MonitoringProfileFolder> ParentFolderTypedKey
        {
            get
            {
                OnPropertyAccessed("ParentFolderTypedKey");
                return m_parentFolderKey;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException();
                }
                VerifyNotFactoryDefaultChange();

                if (m_isServerDefaultProfile)
                {
                    throw new NotSupportedException(LocalisedStrings.GetString("ERROR_MONITORING_CANT_CHANGE_PARENT_OF_SERVER_DEFAULT_PROFILE"));
                }

                OnPropertyAccessed("ParentFolderTypedKey");
                m_parentFolderKey = value;
                OnPropertyModified("ParentFolderTypedKey");
            }
        }

        [Key(Primary = false)]
        [PropertyGroup(GroupIds.Basic)]
        public string Name
        {
            get
            {
                OnPropertyAccessed("Name");
                return m_name;
            }
            set
            {
                VerifyNotFactoryDefaultChange();

                if (m_isServerDefaultProfile)
                {
                    throw new NotSupportedException(LocalisedStrings.GetString("ERROR_MONITORING_CANT_CHANGE_NAME_OF_SERVER_DEFAULT_PROFILE"));
                }

                if (string.IsNullOrEmpty(value))
                {
                    throw new ArgumentException(LocalisedStrings.GetString("ERROR_MONITORING_INVALID_PROFILE_NAME"));
                }
                OnPropertyAccessed("Name");
                m_name = value;
                OnPropertyModified("Name");
            }
        }

        [PropertyGroup(GroupIds.Basic)]
        public override string ObjectName
        {
            get { return Name; }
        }

        
        [PropertyGroup(GroupIds.ServerPerformanceMetrics)]
        public ServerPerformanceMetricCollection ServerPerformanceMetrics
        {
            [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "Obrotro.CpsSdk.ComInterop.WrapperMarshaler")]
            get
            {
                OnPropertyAccessed("ServerPerformanceMetrics");
                return m_serverMetrics;
            }
        }

        [PropertyGroup(GroupIds.MetricSummarySchedule)]
        public MetricSummarySchedule MetricSummarySchedule
        {
            get
            {
                OnPropertyAccessed("MetricSummarySchedule");
                return m_metricSummarySchedule;
            }
            internal set
            {
                m_metricSummarySchedule = value;
            }
        }

        [PropertyGroup(GroupIds.IgnoredProcesses)]
        public IgnoredProcesses IgnoredProcesses
        {
            get
            {
                OnPropertyAccessed("IgnoredProcesses");
                return m_ignoredProcesses;
            }
            internal set
            {
                m_ignoredProcesses = value;
            }
        }

        [NoCopy()]
        [PropertyGroup(GroupIds.Servers)]
        [NoBind()]
        public StringCollection ServerKeys
        {
            get
            {
                OnPropertyAccessed("ServerKeys");
                return TypedKeyCollection<Server>.NullableStringCollection(this.ServerTypedKeys);
            }
        }

        [PropertyGroup(GroupIds.Servers)]
        [ComVisible(false)]
        public TypedKeyCollection<Server> ServerTypedKeys
        {
            get
            {
                OnPropertyAccessed("ServerTypedKeys");
                return m_associatedServers;
            }
        }

        // Public/Internal static methods
        //----------------------------------------

        internal static ulong[] ConvertKeysToUids(TypedKeyCollection<MonitoringProfile> keys, FarmConnection farmConnection)
        {
            ulong[] uids = new ulong[keys.Count];
            int index = 0;
            foreach (TypedKey<MonitoringProfile> key in keys)
            {
                if (!key.IsPrimary)
                {
                    if (key.PropertyName == "Name")
                    {
                        // Must look up UID using possible default name:
                        uids[index] = MonitoringProfile.ConvertNameKeyToUid(key, farmConnection);
                    }
                    else
                    {
                        throw new ArgumentException(LocalisedStrings.GetString("ERROR_KEY_BAD_TYPE", key.PropertyName));
                    }
                }
                else
                {
                    uids[index] = ImaUtil.ConvertToUnsignedUid(key);
                }

                index++;
            }

            return uids;
        }


        internal static ulong ConvertNameKeyToUid(TypedKey<MonitoringProfile> key, FarmConnection farmConnection)
        {
            farmConnection.RaiseExceptionIfMonitoringNotSupported();

            using (InterfaceWrapper<IMPSalInterop> wrapper = farmConnection.RmConnection.GetInterface<IMPSalInterop>())
            {
                ulong[] profileIds = null;
                int[] results = null;
                bool noError = true;
                try
                {
                    wrapper.Interface.FindProfiles(new string[] { (string)key.Value }, ref profileIds, ref results);

                    if ((profileIds.Length == 0) || (results.Length == 0) || (results[0] != 0))
                    {
                        noError = false;
                    }
                }
                catch (ServerException)
                {
                    noError = false;
                }
                
                if (!noError)
                {
                    throw new ArgumentException(LocalisedStrings.GetString("ERROR_MONITORING_UNABLE_TO_RESOLVE_KEY", key.ToString()));
                }

                return profileIds[0];
            }
        }


        internal static MonitoringProfile GetCpsObject(TypedKey<MonitoringProfile> key, FarmConnection farmConnection)
        {
            return GetCpsObjects(new TypedKeyCollection<MonitoringProfile>() { key }, farmConnection, false)[0];
        }

        internal static MonitoringProfileCollection GetCpsObjects(TypedKeyCollection<MonitoringProfile> keys, FarmConnection farmConnection)
        {
            return GetCpsObjects(keys, farmConnection, true);
        }

        internal static MonitoringProfileCollection GetCpsObjects(TypedKeyCollection<MonitoringProfile> keys, FarmConnection farmConnection, bool batch)
        {
            farmConnection.RaiseExceptionIfMonitoringNotSupported();

            ulong[] uids = ConvertKeysToUids(keys, farmConnection);

            using (InterfaceWrapper<IMPSalInterop> wrapper = farmConnection.RmConnection.GetInterface<IMPSalInterop>())
            {
                COMProfileData[] data = null;
                int[] results = null;

                wrapper.Interface.GetProfiles(uids, ref data, ref results);

                if (data.Length != uids.Length)
                {
                    throw ServerException.NewUnexpectedResponseException();
                }

                // Process any IMA errors
                ImaUtil.ProcessImaResults(keys, results, batch);

                // Build the results
                MonitoringProfileCollection results2 = new MonitoringProfileCollection();
                foreach (COMProfileData profile in data)
                {
                    MonitoringProfile obj = Create(farmConnection, profile);
                    results2.Add(obj);
                }

                return results2;
            }
        }

        internal static MonitoringProfileCollection EnumFarmObjects(FarmConnection farmConnection)
        {
            farmConnection.RaiseExceptionIfMonitoringNotSupported();
            MonitoringProfileCollection results = new MonitoringProfileCollection();

            using (InterfaceWrapper<IMPSalInterop> wrapper = farmConnection.RmConnection.GetInterface<IMPSalInterop>())
            {
                COMProfileData[] profile;

                wrapper.Interface.GetAllProfiles(out profile);

                // Build the results
                foreach (COMProfileData item in profile)
                {
                    MonitoringProfile obj = Create(farmConnection, item);
                    results.Add(obj);
                }

                return results;
            }
        }


        internal static MonitoringProfile CreateCpsObject(FarmConnection farmConnection)
        {
            farmConnection.RaiseExceptionIfMonitoringNotSupported();
            return Create(farmConnection);
        }

        internal static MonitoringProfileCollection CreateCollectionObject()
        {
            return new MonitoringProfileCollection();
        }

        // Class specific methods - instance
        //---------------------------
        
        #region ILoadable Members

        [ComVisible(false)]
        public void Load()
        {
            InternalLoad();
        }
        
        public void Load(bool refresh)
        {
            InternalLoad(refresh);
        }

        [ComVisible(false)]
        public void LoadPropertyGroups(int groupIds)
        {
            InternalLoadPropertyGroups(groupIds);
        }

        public void LoadPropertyGroups(int groupIds, bool refresh)
        {
            InternalLoadPropertyGroups(groupIds, refresh);
        }

        public void Refresh()
        {
            InternalRefresh();
        }

        public virtual void Unload()
        {
            InternalUnload();
        }

        #endregion

        internal override void LoadGroup(int groupId, List<ServerErrorTracker> errors)
        {
            LoadObjects(this.FarmConnection, new MonitoringProfile[] { this }, groupId, errors);
            base.LoadGroup(groupId, errors);
        }

        internal static void LoadObjects(FarmConnection farmConnection, ICollection objectsToLoad, int groupId, List<ServerErrorTracker> errors)
        {
            farmConnection.RaiseExceptionIfMonitoringNotSupported();

            ulong[] uids = new ulong[objectsToLoad.Count];
            int index = 0;
            foreach (MonitoringProfile obj in objectsToLoad)
            {
                uids[index] = ImaUtil.ConvertToUnsignedUid(obj.m_uid);
                index++;
            }

            switch (groupId)
            {
                // Basic properties
                case MonitoringProfile.GroupIds.Basic:
                    LoadBasicMonitoringProfileData(farmConnection, uids, objectsToLoad, errors);
                    break;

                case MonitoringProfile.GroupIds.ServerPerformanceMetrics:
                    LoadServerPerformanceMetricData(farmConnection, uids, objectsToLoad, errors);
                    break;

                case MonitoringProfile.GroupIds.Servers:
                    MonitoringProfile.LoadServers(farmConnection, uids, objectsToLoad);
                    break;

                case MonitoringProfile.GroupIds.Parent:
                    LoadParentFolderProfileData(farmConnection, uids, objectsToLoad, errors);
                    break;

                case MonitoringProfile.GroupIds.MetricSummarySchedule:
                    LoadMetricSummaryScheduleData(farmConnection, uids, objectsToLoad, errors);
                    break;

                case MonitoringProfile.GroupIds.IgnoredProcesses:
                    LoadIgnoredProcessesData(farmConnection, uids, objectsToLoad, errors);
                    break;

                // Unknown
                default:
                    // Pass up to base (to check if handled there)
                    break;
            }
        }

        private static void LoadIgnoredProcessesData(FarmConnection farmConnection, ulong[] uids, ICollection objectsToLoad, List<ServerErrorTracker> errors)
        {
            int[] results;
            IgnoredProcessInfo[] ignoredProcesses;

            using (InterfaceWrapper<IMPSalInterop> wrapper = farmConnection.RmConnection.GetInterface<IMPSalInterop>())
            {
                wrapper.Interface.GetIgnoredProcesses(uids, out ignoredProcesses, out results);
            }

            if (ignoredProcesses.Length != uids.Length)
            {
                throw ServerException.NewUnexpectedResponseException();
            }

            int index = 0;
            foreach (MonitoringProfile obj in objectsToLoad)
            {
                if (results[index] == 0)
                {
                    obj.IgnoredProcesses = new IgnoredProcesses(ignoredProcesses[index].ignoreSystemProcesses != 0, ignoredProcesses[index].ignoreDefaultProcesses != 0, ignoredProcesses[index].defaultIgnoredProcessNames, ignoredProcesses[index].additionalIgnoredProcessNames);
                    obj.OnGroupLoaded(GroupIds.IgnoredProcesses);
                }
                index++;
            }

            // Process the Ima results into objects
            ImaUtil.ProcessImaResults(objectsToLoad, results, GroupIds.IgnoredProcesses, errors);
        }

        private static void LoadMetricSummaryScheduleData(FarmConnection farmConnection, ulong[] uids, ICollection objectsToLoad, List<ServerErrorTracker> errors)
        {
            int[] results;
            CollectionSchedule[] schedules;

            using (InterfaceWrapper<IMPSalInterop> wrapper = farmConnection.RmConnection.GetInterface<IMPSalInterop>())
            {
                wrapper.Interface.GetCollectionSchedule(uids, out schedules, out results);
            }

            if (schedules.Length != uids.Length)
            {
                throw ServerException.NewUnexpectedResponseException();
            }

            int successfulIndex = 0;
            foreach (MonitoringProfile obj in objectsToLoad)
            {
                if (results[successfulIndex] == 0)
                {
                    obj.MetricSummarySchedule = Obrotro.CpsSdk.Monitoring.MetricSummarySchedule.FromScheduleInfo(schedules[successfulIndex]);
                    obj.OnGroupLoaded(GroupIds.MetricSummarySchedule);
                }
                successfulIndex++;
            }

            // Process the Ima results into objects
            ImaUtil.ProcessImaResults(objectsToLoad, results, GroupIds.MetricSummarySchedule, errors);
        }

        private static void LoadServers(FarmConnection farmConnection, ulong[] uids, ICollection objectsToLoad)
        {
            ulong[] assignedServers = null;
            using (InterfaceWrapper<IMPSalInterop> wrapper = farmConnection.RmConnection.GetInterface<IMPSalInterop>())
            {
                foreach (MonitoringProfile obj in objectsToLoad)
                {
                    wrapper.Interface.GetAssignedServers(ImaUtil.ConvertToUnsignedUid(obj.m_uid), ref assignedServers);
                    obj.m_associatedServers = new TypedKeyCollection<Server>();
                    foreach (ulong uid in assignedServers)
                    {
                        obj.m_associatedServers.Add(new TypedKey<Server>("Uid", ImaUtil.ConvertToSignedUid(uid)));
                    }

                    obj.OnGroupLoaded(GroupIds.Servers);
                }
            }
        }

        private static void LoadBasicMonitoringProfileData(FarmConnection farmConnection, ulong[] uids, ICollection objectsToLoad, List<ServerErrorTracker> errors)
        {
            COMProfileData[] data = null;
            int[] results = null;
            using (InterfaceWrapper<IMPSalInterop> wrapper = farmConnection.RmConnection.GetInterface<IMPSalInterop>())
            {
                wrapper.Interface.GetProfiles(uids, ref data, ref results);
            }

            if (data.Length != uids.Length)
            {
                throw ServerException.NewUnexpectedResponseException();
            }

            int index = 0;
            foreach (MonitoringProfile obj in objectsToLoad)
            {
                if (results[index] == 0)
                {
                    obj.m_name = data[index].name;
                    obj.OnGroupLoaded(GroupIds.Basic);
                }
                index++;
            }

            // Process the Ima results into objects
            ImaUtil.ProcessImaResults(objectsToLoad, results, GroupIds.Basic, errors);
        }

        private static void LoadParentFolderProfileData(FarmConnection farmConnection, ulong[] uids, ICollection objectsToLoad, List<ServerErrorTracker> errors)
        {
            int[] results = null;
            ulong[] parentFolderUids = null;
            using (InterfaceWrapper<IMPSalInterop> wrapper = farmConnection.RmConnection.GetInterface<IMPSalInterop>())
            {
                wrapper.Interface.GetProfileFolders(uids, ref parentFolderUids, ref results);
            }

            if (parentFolderUids.Length != uids.Length)
            {
                throw ServerException.NewUnexpectedResponseException();
            }

            int index = 0;
            foreach (MonitoringProfile obj in objectsToLoad)
            {
                if (results[index] == 0)
                {
                    obj.m_parentFolderKey = new TypedKey<MonitoringProfileFolder>("Uid", ImaUtil.ConvertToSignedUid(parentFolderUids[index]));
                    obj.OnGroupLoaded(GroupIds.Parent);
                }
                index++;
            }

            // Process the Ima results into objects
            ImaUtil.ProcessImaResults(objectsToLoad, results, GroupIds.Parent, errors);
        }

        private static void LoadServerPerformanceMetricData(FarmConnection farmConnection, ulong[] uids, ICollection objectsToLoad, List<ServerErrorTracker> errors)
        {
            using (InterfaceWrapper<IMPSalInterop> wrapper = farmConnection.RmConnection.GetInterface<IMPSalInterop>())
            {
                // Doing one at a time due to memory issues with this call
                foreach (MonitoringProfile obj in objectsToLoad)
                {
                    COMMetricConfiguration[] data = null;
                    wrapper.Interface.GetRMMetrics(ImaUtil.ConvertToUnsignedUid(obj.Uid), ref data);
                    if (data != null)
                    {
                        obj.m_serverMetrics = ServerPerformanceMetricCollection.Create();
                        foreach (COMMetricConfiguration configuration in data)
                        {
                            ServerPerformanceMetric newConfiguration
                                = new ServerPerformanceMetric(configuration);

                            obj.m_serverMetrics.Add(newConfiguration);
                        }
                    }
                    // Add this reference
                    obj.OnGroupLoaded(GroupIds.ServerPerformanceMetrics);
                }
            }
        }

        #region ISaveable Members

        public void Save()
        {
            InternalSave();
        }

        internal override TypedKeyBase SaveNewObject()
        {
            ulong uid = ulong.MaxValue;
            using (InterfaceWrapper<IMPSalInterop> wrapper = this.FarmConnection.RmConnection.GetInterface<IMPSalInterop>())
            {
                wrapper.Interface.CreateProfile(ImaUtil.ConvertToUnsignedUid(this.ParentFolderTypedKey), m_name, BLANK_PROFILE, ref uid);
            }
            m_uid = ImaUtil.ConvertToSignedUid(uid);

            OnGroupSaved(GroupIds.Basic);
            OnGroupSaved(GroupIds.Parent);

            return new TypedKey<MonitoringProfile>("Uid", m_uid);
        }

        internal override void SaveGroup(int groupId, List<ServerErrorTracker> errors)
        {
            MonitoringProfile.SaveObjects(this.FarmConnection, new MonitoringProfile[] { this }, groupId, errors);
            base.SaveGroup(groupId, errors);
        }

        internal static void SaveObjects(FarmConnection farmConnection, ICollection objectsToSave, int groupId, List<ServerErrorTracker> errors)
        {
            farmConnection.RaiseExceptionIfMonitoringNotSupported();

            ulong[] uids = new ulong[objectsToSave.Count];
            int index = 0;
            foreach (MonitoringProfile obj in objectsToSave)
            {
                uids[index] = ImaUtil.ConvertToUnsignedUid(obj.m_uid);
                index++;
            }

            switch (groupId)
            {
                // Basic group
                case MonitoringProfile.GroupIds.Basic:
                    SaveBasicMonitoringProfileData(farmConnection, uids, objectsToSave);
                    break;

                case MonitoringProfile.GroupIds.ServerPerformanceMetrics:
                    SaveServerPerformanceMetricData(farmConnection, uids, objectsToSave);
                    break;

                case MonitoringProfile.GroupIds.Parent:
                    SaveParentData(farmConnection, uids, objectsToSave, errors);
                    break;

                case MonitoringProfile.GroupIds.MetricSummarySchedule:
                    SaveMetricSummarySchedule(farmConnection, uids, objectsToSave, errors);
                    break;

                case MonitoringProfile.GroupIds.IgnoredProcesses:
                    SaveIgnoredProcesses(farmConnection, uids, objectsToSave, errors);
                    break;

                // Unknown
                default:
                    // Pass to the base class that will check if any of its own...
                    break;
            }
        }

        private static void SaveIgnoredProcesses(FarmConnection farmConnection, ulong[] uids, ICollection objectsToSave, List<ServerErrorTracker> errors)
        {
            int[] results;
            IgnoredProcessInfo[] ignoredProcesses = new IgnoredProcessInfo[uids.Length];
            int index = 0;

            foreach (MonitoringProfile obj in objectsToSave)
            {
                // Wrangle the lists to remove invalid and duplicate entries
                Dictionary<string, string> additionalProcesses = new Dictionary<string, string>();
                foreach (string processName in obj.IgnoredProcesses.AdditionalProcesses)
                {
                    if (IgnoredProcesses.ValidateProcessName(processName) && (additionalProcesses.Count < IgnoredProcesses.MaxIgnoredProcesses))
                    {
                        additionalProcesses[processName.ToLower(System.Threading.Thread.CurrentThread.CurrentCulture)] = processName;
                    }
                }
                
                ignoredProcesses[index].additionalIgnoredProcessNames = new string[additionalProcesses.Count];
                additionalProcesses.Values.CopyTo(ignoredProcesses[index].additionalIgnoredProcessNames, 0);

                ignoredProcesses[index].defaultIgnoredProcessNames = null;
                
                // The rest
                ignoredProcesses[index].ignoreDefaultProcesses = ComUtil.ToVariantBool(obj.IgnoredProcesses.IgnoreRecommendedProcesses);
                ignoredProcesses[index].ignoreSystemProcesses = ComUtil.ToVariantBool(obj.IgnoredProcesses.IgnoreSystemProcesses);
                index++;
            }

            using (InterfaceWrapper<IMPSalInterop> wrapper = farmConnection.RmConnection.GetInterface<IMPSalInterop>())
            {
                wrapper.Interface.SetIgnoredProcesses(uids, ignoredProcesses, out results);
            }

            // Process any IMA errors
            MonitoringProfile.ProcessSaveImaResults(objectsToSave, GroupIds.IgnoredProcesses, results, errors);
        }

        private static void SaveMetricSummarySchedule(FarmConnection farmConnection, ulong[] uids, ICollection objectsToSave, List<ServerErrorTracker> errors)
        {
            int[] results;
            CollectionSchedule[] schedules = new CollectionSchedule[uids.Length];
            int index = 0;
            foreach (MonitoringProfile obj in objectsToSave)
            {
                schedules[index] = Obrotro.CpsSdk.Monitoring.MetricSummarySchedule.ToScheduleInfo(obj.MetricSummarySchedule);
                index++;
            }

            using (InterfaceWrapper<IMPSalInterop> wrapper = farmConnection.RmConnection.GetInterface<IMPSalInterop>())
            {
                wrapper.Interface.SetCollectionSchedule(uids, schedules, out results);
            }

            // Process any IMA errors
            MonitoringProfile.ProcessSaveImaResults(objectsToSave, GroupIds.MetricSummarySchedule, results, errors);
        }

        private static void SaveParentData(FarmConnection farmConnection, ulong[] uids, ICollection objectsToSave, List<ServerErrorTracker> errors)
        {
            Dictionary<TypedKey<MonitoringProfileFolder>, List<MonitoringProfile>> uidsByParentFolder
                = new Dictionary<TypedKey<MonitoringProfileFolder>,List<MonitoringProfile>>();

            // Build the collections...
            foreach (MonitoringProfile obj in objectsToSave)
            {
                if (obj.IsDirty)
                {
                    if (!uidsByParentFolder.ContainsKey(obj.ParentFolderTypedKey))
                    {
                        uidsByParentFolder.Add(obj.ParentFolderTypedKey, new List<MonitoringProfile>());
                    }
                    List<MonitoringProfile> currentList = uidsByParentFolder[obj.ParentFolderTypedKey];
                    currentList.Add(obj);
                }
            }

            // Call the method to change each collection
            foreach (TypedKey<MonitoringProfileFolder> key in uidsByParentFolder.Keys)
            {
                List<MonitoringProfile> profilesWithSameParent = uidsByParentFolder[key];
                ulong[] profileUids = new ulong[profilesWithSameParent.Count];

                int index = 0;
                foreach (MonitoringProfile obj in profilesWithSameParent)
                {
                    profileUids[index++] = ImaUtil.ConvertToUnsignedUid(obj.Uid);
                }

                int[] results = null;
                using (InterfaceWrapper<IMPSalInterop> wrapper = farmConnection.RmConnection.GetInterface<IMPSalInterop>())
                {
                    wrapper.Interface.MoveProfiles(profileUids, ImaUtil.ConvertToUnsignedUid(key), ref results);
                }

                // Process any IMA errors
                MonitoringProfile.ProcessSaveImaResults(profilesWithSameParent, GroupIds.Parent, results, errors);
            }
        }

        private static void SaveServerPerformanceMetricData(FarmConnection farmConnection, ulong[] uids, ICollection objectsToSave)
        {
            foreach(MonitoringProfile obj in objectsToSave)
            {
                MonitoringProfile.RemoveDeletedPerformanceMetrics(obj);
                MonitoringProfile.AddNewPerformanceMetrics(obj);
                MonitoringProfile.SaveDirtyPerformanceMetrics(obj);

                obj.OnGroupSaved(GroupIds.ServerPerformanceMetrics);
            }
        }

        private static void AddNewPerformanceMetrics(MonitoringProfile profile)
        {
            int currentItem = 0;
            int numNewMetrics = profile.ServerPerformanceMetrics.NewItems.Count;
            
            if (numNewMetrics > 0)
            {
                COMMetricConfiguration[] metrics = new COMMetricConfiguration[numNewMetrics];
                currentItem = 0;
                foreach (ServerPerformanceMetric metric in profile.ServerPerformanceMetrics.NewItems)
                {
                    MetricConfigurationWrapper metricConfigWrapper
                        = new MetricConfigurationWrapper(metric);
                    metrics[currentItem++] = metricConfigWrapper.ConstructMetricConfigurationStruct();
                }

                int[] results;

                using (InterfaceWrapper<IMPSalInterop> wrapper = profile.FarmConnection.RmConnection.GetInterface<IMPSalInterop>())
                {
                    wrapper.Interface.AddRMMetrics(ImaUtil.ConvertToUnsignedUid(profile.Uid), metrics, out results);
                }

                currentItem = 0;

                for (; currentItem < numNewMetrics; currentItem++)
                {
                    if (results[currentItem] != 0)
                    {
                        string metricData
                            = string.Format("{0}, {1}, {2}", metrics[currentItem].metricID.objectName,
                                                            metrics[currentItem].metricID.instanceName,
                                                            metrics[currentItem].metricID.counterName);
                                            
                        throw new ServerException(
                            LocalisedStrings.GetString("ERROR_FAILED_TO_ADD_METRIC", metricData, profile.Name),
                            new ImaException(results[currentItem]));
                    }
                }
            }
        }

        private static void SaveDirtyPerformanceMetrics(MonitoringProfile profile)
        {
            List<COMMetricConfiguration> newMetricList = new List<COMMetricConfiguration>();            

            foreach (ServerPerformanceMetric oldMetric in profile.ServerPerformanceMetrics)
            {
                if( (!profile.ServerPerformanceMetrics.NewItems.Contains(oldMetric)) &&
                    (!profile.ServerPerformanceMetrics.RemovedItems.Contains(oldMetric)) &&
                    (oldMetric.IsDirty) )
                {
                    MetricConfigurationWrapper metricConfigWrapper
                        = new MetricConfigurationWrapper(oldMetric);
                    newMetricList.Add(metricConfigWrapper.ConstructMetricConfigurationStruct());
                }
            }

            if (newMetricList.Count > 0)
            {
                using (InterfaceWrapper<IMPSalInterop> wrapper = profile.FarmConnection.RmConnection.GetInterface<IMPSalInterop>())
                { 
                    int[] results;
                    wrapper.Interface.UpdateRMMetrics(ImaUtil.ConvertToUnsignedUid(profile.Uid), newMetricList.ToArray(), out results);
                    for (int dirtymetric = 0; dirtymetric < newMetricList.Count; dirtymetric++)
                    {
                        if (results[dirtymetric] != 0)
                        {
                            string metricData;
                            metricData = string.Format("{0}, {1}, {2}", newMetricList[dirtymetric].metricID.objectName, newMetricList[dirtymetric].metricID.instanceName, newMetricList[dirtymetric].metricID.counterName);
                            throw new ServerException(LocalisedStrings.GetString("ERROR_FAILED_TO_UPDATE_METRIC", metricData, profile.Name), new ImaException(results[dirtymetric]));
                        }
                    }
                }
            }
        }

        private static void RemoveDeletedPerformanceMetrics(MonitoringProfile profile)
        {
            int numMetrics = profile.ServerPerformanceMetrics.RemovedItems.Count;
            if (numMetrics > 0)
            {
                COMMetricID[] metrics = new COMMetricID[numMetrics];
                int currentItem = 0;
                foreach (ServerPerformanceMetric metric in profile.ServerPerformanceMetrics.RemovedItems)
                {
                    metrics[currentItem++] = metric.MetricId;
                }

                using (InterfaceWrapper<IMPSalInterop> wrapper = profile.FarmConnection.RmConnection.GetInterface<IMPSalInterop>())
                {
                    int[] results;
                    wrapper.Interface.DeleteRMMetrics(ImaUtil.ConvertToUnsignedUid(profile.Uid), metrics, out results);
                    currentItem = 0;
                    for (; currentItem < metrics.Length; currentItem++)
                    {
                        if (results[currentItem] != 0)
                        {
                            string metricData = string.Format("{0}, {1}, {2}", metrics[currentItem].objectName, metrics[currentItem].instanceName, metrics[currentItem].counterName);
                            throw new ServerException(LocalisedStrings.GetString("ERROR_FAILED_TO_REMOVE_METRIC", metricData, profile.Name), new ImaException(results[currentItem]));
                        }
                    }
                }
            }
        }

        private static void SaveBasicMonitoringProfileData(FarmConnection farmConnection, ulong[] uids, ICollection objectsToSave)
        {
            // Name
            foreach (MonitoringProfile obj in objectsToSave)
            {
                using (InterfaceWrapper<IMPSalInterop> wrapper = farmConnection.RmConnection.GetInterface<IMPSalInterop>())
                {
                    wrapper.Interface.RenameProfile(ImaUtil.ConvertToUnsignedUid(obj.Uid), obj.Name);
                }
                obj.OnGroupSaved(GroupIds.Basic);
            }
        }

        private static void ProcessSaveImaResults(ICollection srcObjects, int groupId, int[] results, List<ServerErrorTracker> errors)
        {
            int index = 0;
            foreach (MonitoringProfile obj in srcObjects)
            {
                if (results[index] == 0)
                {
                    obj.OnGroupSaved(groupId);
                }
                index++;
            }

            // Process any IMA error
            ImaUtil.ProcessImaResults(srcObjects, results, groupId, errors);
 
        }

        #endregion

        #region IDeletable Members

        public void Delete()
        {
            MonitoringProfileCollection col = new MonitoringProfileCollection();
            col.Add(this);
            DeleteObjects(this.FarmConnection, col, false);
        }

        internal static void DeleteObjects(FarmConnection farmConnection, ICollection objectsToDelete, bool batch)
        {
            farmConnection.RaiseExceptionIfMonitoringNotSupported();

            ulong[] uids = new ulong[objectsToDelete.Count];
            int index = 0;
            foreach (MonitoringProfile obj in objectsToDelete)
            {
                uids[index] = ImaUtil.ConvertToUnsignedUid(obj.m_uid);
                index++;
            }

            using (InterfaceWrapper<IMPSalInterop> wrapper = farmConnection.RmConnection.GetInterface<IMPSalInterop>())
            {
                int[] results;

                wrapper.Interface.DeleteProfiles(uids, out results);

                // Process any IMA errors
                ImaUtil.ProcessImaResults(objectsToDelete, results, batch);
            }
        }

        #endregion

        public void ExportSettingsToXmlFile(string fileName)
        {
            if(fileName == null)
            {
                throw new ArgumentNullException("fileName");
            }

            MpSerialisationHelper helper = new MpSerialisationHelper();
            // We need to build this explicitly as the serializer doesn't seem to like
            // inheritance with structs that much (ie. the struct members are treated
            // as strings...)
            MetricConfigurationWrapper[] metString = new MetricConfigurationWrapper[this.ServerPerformanceMetrics.Count];
            int currentItem = 0;
            foreach( ServerPerformanceMetric metric in this.ServerPerformanceMetrics)
            {
                metString[currentItem++] = new MetricConfigurationWrapper(metric);
            }
            helper.m_metrics = metString;
            helper.m_ignoredProcesses = new IgnoredProcessesWrapper(this.IgnoredProcesses);
            helper.m_schedule = new MetricSummaryScheduleWrapper(this.MetricSummarySchedule);

            XmlSerializer s = new XmlSerializer(typeof(MonitoringProfile.MpSerialisationHelper));
            using (XmlTextWriter w = new XmlTextWriter(fileName, Encoding.Unicode))
            {
                w.Formatting = Formatting.Indented;
                s.Serialize(w, helper);
            }           
        }


        public void ImportSettingsFromXmlFile(string fileName)
        {
            if(fileName == null)
            {
                throw new ArgumentNullException("fileName");
            }

            XmlSerializer s = new XmlSerializer(typeof(MonitoringProfile.MpSerialisationHelper));

            MpSerialisationHelper helper = null;
            using (System.IO.TextReader r = new System.IO.StreamReader(fileName))
            {
                XmlReaderSettings settings = new XmlReaderSettings();
                settings.DtdProcessing = DtdProcessing.Prohibit;
                settings.XmlResolver = null;
                try
                {
                    using (XmlReader xmlReader = XmlReader.Create(r, settings))
                    {
                        helper = (MpSerialisationHelper)s.Deserialize(xmlReader);
                    }
                }
                catch (Exception)
                {
                    throw new SerializationException(LocalisedStrings.GetString("ERROR_MONITORING_IMPORTING_PROFILE_SETTINGS"));
                }
            }

            if (helper != null)
            {
                this.ServerPerformanceMetrics.Clear();
                if (helper.m_metrics != null)
                {
                    foreach (MetricConfigurationWrapper loadedConfig in helper.m_metrics)
                    {
                        ServerPerformanceMetric newMetric = this.ServerPerformanceMetrics.AddNew();
                        newMetric.Load(loadedConfig);
                    }
                }

                this.MetricSummarySchedule.Load(helper.m_schedule);
                this.IgnoredProcesses.Load(helper.m_ignoredProcesses);
            }
            else
            {
                throw new SerializationException(LocalisedStrings.GetString("ERROR_MONITORING_EXPORTING_PROFILE_SETTINGS"));
            }
        }

        [XmlRoot("MonitoringProfile")]
        [ComVisible(false)]
        [CLSCompliant(false)]
        public class MpSerialisationHelper
        {
            [XmlElement("ServerPerformanceMetric")]
            public MetricConfigurationWrapper[] m_metrics;
            [XmlElement("MetricSummarySchedule")]
            public MetricSummaryScheduleWrapper m_schedule;
            [XmlElement("IgnoredProcesses")]
            public IgnoredProcessesWrapper m_ignoredProcesses;
        }


        [System.Security.Permissions.SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
        [System.Security.Permissions.SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.LinkDemand, Flags = System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter)]
        [ComVisible(false)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }

        internal static string s_pathSeparator = "/";
    }
}
