/*
 * Declares the COM interop contracts of a configuration manager: integer error constants, four
 * value structs, and interfaces for components, configurations, groups, an administrator and a
 * provider. ConfigurationInfo, ComponentInfo and GroupInfo each keep a reference to a live
 * interface object alongside copies of its properties, which the constructor reads once. Changes
 * made later through the object's setters therefore do not appear in an existing struct.
 * IConfigAdmin and IGroup hand out arrays of these structs, while IComponent and IConfiguration
 * point back to their group and component. Each public type carries a fixed Guid attribute, so its
 * COM identity does not depend on a generated value.
 */
using System.Runtime.InteropServices;
using System;

namespace Obrotro.WI.ConfigMgr {
    
    /// <summary>
    /// The class only declares four consecutive integer constants, 513 to 516; nothing in this file
    /// combines them into a full HRESULT value.
    /// </summary>
    [Guid("2F94BD2D-0861-3017-8AAC-4AC310FD33DB")]
    public class HRESULTErrorCode {
        public const int IMAAccessError = 513;
        public const int StaleData = 514;
        public const int NotRegistered = 515;
        public const int UnConfiguredSitesLimitExceeded = 516;
    }
    
    /// <summary>
    /// A bare name/value pair with no wrapped interface and no null check, so either string may be
    /// null, as both are in a default instance.
    /// </summary>
    [Serializable()]
    [Guid("D7FF24CA-E179-3486-80F9-701ED39543E4")]
    public struct RegistrationInfo {
        /// <summary>
        /// Marshaled as a COM BSTR, a length-prefixed wide string, whenever the struct crosses into
        /// unmanaged code.
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        private String theName;
        [MarshalAs(UnmanagedType.BStr)]
        private String theValue;
        
        public RegistrationInfo(String name, String value) {
            theName = name;
            theValue = value;
        }
        
        public String Name {
            get {
                return theName;
            }
            set {
                theName = value;
            }
        }
        
        public String Value {
            get {
                return theValue;
            }
            set {
                theValue = value;
            }
        }
    }

    /// <summary>
    /// A snapshot of an IConfiguration: the live object plus its UniqueId, Name and Type as they
    /// were when the struct was built.
    /// </summary>
    [Guid("7E9551C7-6508-31AC-BA98-6EF0E1248926")]
    public struct ConfigurationInfo {
        /// <summary>
        /// Typed as object but written only through the constructor and the Configuration setter,
        /// which both take IConfiguration, so the cast in the getter cannot fail; a default
        /// instance returns null.
        /// </summary>
        [MarshalAs(UnmanagedType.Interface)]
        private object theConfiguration;
        [MarshalAs(UnmanagedType.BStr)]
        private string theUniqueId;
        [MarshalAs(UnmanagedType.BStr)]
        private string theName;
        /// <summary>
        /// Carries no MarshalAs, so it uses the default 32-bit integer layout.
        /// </summary>
        private int theType;
        
        /// <summary>
        /// Rejects null before touching any property; otherwise it makes three property calls on
        /// the live object, and an exception from any of them propagates with no struct produced.
        /// </summary>
        public ConfigurationInfo(IConfiguration iConfig) {
            if ((iConfig == null)) {
                throw new System.ArgumentNullException();
            }
            theConfiguration = iConfig;
            theUniqueId = iConfig.UniqueId;
            theName = iConfig.Name;
            theType = iConfig.Type;
        }

        public IConfiguration Configuration {
            get {
                return ((IConfiguration)(theConfiguration));
            }
            // Replaces only the object reference; UniqueId, Name and Type keep the old object's
            // values until they are set separately.
            set {
                theConfiguration = value;
            }
        }
        
        public string UniqueId {
            get {
                return theUniqueId;
            }
            set {
                theUniqueId = value;
            }
        }
        
        public string Name {
            get {
                return theName;
            }
            set {
                theName = value;
            }
        }
        
        public int Type {
            get {
                return theType;
            }
            set {
                theType = value;
            }
        }
    }

    /// <summary>
    /// A snapshot of an IComponent, filled the same way as ConfigurationInfo but with six copied
    /// properties.
    /// </summary>
    [Serializable()]
    [Guid("D5765761-71E5-3C43-8504-DC27564C3995")]
    public struct ComponentInfo {
        [MarshalAs(UnmanagedType.Interface)]
        private object theComponent;
        [MarshalAs(UnmanagedType.BStr)]
        private string theUniqueId;
        [MarshalAs(UnmanagedType.BStr)]
        private string theComponentId;
        [MarshalAs(UnmanagedType.BStr)]
        private string theVersion;
        [MarshalAs(UnmanagedType.BStr)]
        private string theDisplayName;
        /// <summary>
        /// VariantBool marshals true as the 16-bit value -1 and false as 0, the COM VARIANT_BOOL
        /// convention.
        /// </summary>
        [MarshalAs(UnmanagedType.VariantBool)]
        private bool theConfigured;
        [MarshalAs(UnmanagedType.VariantBool)]
        private bool theCurrent;
        
        /// <summary>
        /// Reads UniqueId, ComponentId, Version, DisplayName, Configured and Current once each. For
        /// example, if Configured is later set to true on the component, this struct still reports
        /// the value read here.
        /// </summary>
        public ComponentInfo(IComponent iComp) {
            if ((iComp == null)) {
                throw new System.ArgumentNullException();
            }
            theComponent = iComp;
            theUniqueId = iComp.UniqueId;
            theComponentId = iComp.ComponentId;
            theVersion = iComp.Version;
            theDisplayName = iComp.DisplayName;
            theConfigured = iComp.Configured;
            theCurrent = iComp.Current;
        }

        public IComponent Component {
            get {
                return ((IComponent)(theComponent));
            }
            // Swapping the component leaves the six copied fields describing the previous one.
            set {
                theComponent = value;
            }
        }
        
        public string UniqueId {
            get {
                return theUniqueId;
            }
            set {
                theUniqueId = value;
            }
        }
        
        public string ComponentId {
            get {
                return theComponentId;
            }
            set {
                theComponentId = value;
            }
        }
        
        public string Version {
            get {
                return theVersion;
            }
            set {
                theVersion = value;
            }
        }
        
        public string DisplayName {
            get {
                return theDisplayName;
            }
            set {
                theDisplayName = value;
            }
        }
        
        public bool Configured {
            get {
                return theConfigured;
            }
            set {
                theConfigured = value;
            }
        }
        
        public bool Current {
            get {
                return theCurrent;
            }
            set {
                theCurrent = value;
            }
        }
    }

    /// <summary>
    /// A snapshot of an IGroup holding its identity, display name, version and the two integer Type
    /// and Technology values.
    /// </summary>
    [Serializable()]
    [Guid("A77A559E-6960-35BA-A025-6B2114E44644")]
    public struct GroupInfo {
        [MarshalAs(UnmanagedType.Interface)]
        private object theGroup;
        [MarshalAs(UnmanagedType.BStr)]
        private string theUniqueId;
        [MarshalAs(UnmanagedType.BStr)]
        private string theDisplayName;
        private int theType;
        [MarshalAs(UnmanagedType.BStr)]
        private string theVersion;
        private int theTechnology;
        
        /// <summary>
        /// Copies five properties after the null check; Type and Technology keep whatever integers
        /// the group returns, with no range check here.
        /// </summary>
        public GroupInfo(IGroup iGroup) {
            if ((iGroup == null)) {
                throw new System.ArgumentNullException();
            }
            theGroup = iGroup;
            theUniqueId = iGroup.UniqueId;
            theDisplayName = iGroup.DisplayName;
            theType = iGroup.Type;
            theVersion = iGroup.Version;
            theTechnology = iGroup.Technology;
        }

        public IGroup Group {
            get {
                return ((IGroup)(theGroup));
            }
            set {
                theGroup = value;
            }
        }
        
        public string UniqueId {
            get {
                return theUniqueId;
            }
            set {
                theUniqueId = value;
            }
        }
        
        public string DisplayName {
            get {
                return theDisplayName;
            }
            set {
                theDisplayName = value;
            }
        }
        
        public int Type {
            get {
                return theType;
            }
            set {
                theType = value;
            }
        }
        
        public string Version {
            get {
                return theVersion;
            }
            set {
                theVersion = value;
            }
        }
        
        public int Technology {
            get {
                return theTechnology;
            }
            set {
                theTechnology = value;
            }
        }
    }

    /// <summary>
    /// A component owns its registration pairs and configurations, and reports the group it belongs
    /// to.
    /// </summary>
    [Guid("444FC0A8-CC76-3670-B447-BDDC98F3774E")]
    public interface IComponent {
        
        string UniqueId {
            get;
        }
        
        string ComponentId {
            get;
        }
        
        string Version {
            get;
        }
        
        string DisplayName {
            get;
            set;
        }
        
        /// <summary>
        /// The whole array is read or replaced at once; this interface offers no member for
        /// changing a single pair.
        /// </summary>
        RegistrationInfo[] RegistrationInfo {
            get;
            set;
        }
        
        ConfigurationInfo[] Configurations {
            get;
        }
        
        IGroup Group {
            get;
        }
        
        bool Configured {
            get;
            set;
        }
        
        bool Current {
            get;
            set;
        }
        
        /// <summary>
        /// Takes the live IConfiguration, not a ConfigurationInfo, so callers holding a snapshot
        /// pass its Configuration property.
        /// </summary>
        void AddConfiguration(IConfiguration configuration);

        void RemoveConfiguration(IConfiguration configuration);

        void Update();

        void Delete();
    }

    /// <summary>
    /// The administrative entry point: read-only arrays of snapshot structs, factories that return
    /// a snapshot of the new object, and batch deletes.
    /// </summary>
    [Guid("D9C7ABDE-A438-3333-97BF-5896BF2F6F60")]
    public interface IConfigAdmin {

        string FarmUniqueId {
            get;
        }

        GroupInfo[] Groups {
            get;
        }

        ConfigurationInfo[] Configurations {
            get;
        }

        ComponentInfo[] Components {
            get;
        }

        ComponentInfo[] UnConfiguredComponents {
            get;
        }

        ComponentInfo[] ConfiguredComponents {
            get;
        }

        /// <summary>
        /// Type, Version and Technology are read-only on IGroup, and this is the only member in
        /// this file that accepts them as input.
        /// </summary>
        GroupInfo CreateGroup(string displayName, int type, string version, int technology);

        ConfigurationInfo CreateConfiguration(string name, int type, string data);

        void DeleteComponentVersions(IComponent component);

        /// <summary>
        /// The batch deletes take interface arrays, so callers unwrap the Group, Component or
        /// Configuration property of each info struct first.
        /// </summary>
        void DeleteGroups(IGroup[] groups);

        void DeleteComponents(IComponent[] components);

        void DeleteConfigurations(IConfiguration[] configurations);

        void Populate();

        void Update();
    }

    /// <summary>
    /// Calls are keyed by a component id and version string; data comes back through out arrays,
    /// and the status is the return value.
    /// </summary>
    [Guid("294532AF-CD7F-3D0E-BDBE-6AB7C8305F8B")]
    public interface IConfigProvider {
        ErrorCode RegisterComponent(string componentId, string version, string[] names, string[] values);

        /// <summary>
        /// The names array selects which configurations to fetch, and the results return through
        /// data.
        /// </summary>
        ErrorCode GetConfigurations(string componentId, string version, string[] names, out string[] data);

        ErrorCode GetConfigurationNames(string componentId, string version, out string[] names);
    }
    
    /// <summary>
    /// Only Success is named. The language still allows any other integer to be cast to this enum,
    /// but no such value has a name here.
    /// </summary>
    [Guid("3B917DB7-532E-35BC-B4F1-8D298EA07B5D")]
    public enum ErrorCode {
        Success = 0,
    }

    /// <summary>
    /// A configuration is a named block of string Data with an integer Type that is read-only after
    /// creation; it links back to both a group and a component.
    /// </summary>
    [Guid("497E59DA-EA7B-366C-B2D8-1BB0901E6AFF")]
    public interface IConfiguration {
        
        string UniqueId {
            get;
        }
        
        string Name {
            get;
            set;
        }
        
        int Type {
            get;
        }
        
        /// <summary>
        /// The only writable content besides Name, and it is an unstructured string.
        /// </summary>
        string Data {
            get;
            set;
        }
        
        IGroup Group {
            get;
        }
        
        IComponent Component {
            get;
        }
        
        void Update();

        void Delete();
    }

    /// <summary>
    /// A group aggregates components and configurations, exposing both as snapshot arrays and
    /// changing membership through live interface references.
    /// </summary>
    [Guid("67D6D537-D24F-320B-B0F4-40B308D0CBE0")]
    public interface IGroup {
        
        string UniqueId {
            get;
        }
        
        string DisplayName {
            get;
            set;
        }
        
        int Type {
            get;
        }
        
        string Version {
            get;
        }
        
        int Technology {
            get;
        }
        
        /// <summary>
        /// Each call returns an array of ConfigurationInfo snapshots whose copied fields can fall
        /// behind later edits to the configurations.
        /// </summary>
        ConfigurationInfo[] Configurations {
            get;
        }
        
        ComponentInfo[] Components {
            get;
        }
        
        /// <summary>
        /// Membership changes take the live IComponent; the Components array read before such a
        /// call does not reflect it.
        /// </summary>
        void AddComponent(IComponent component);

        void RemoveComponent(IComponent component);

        void AddConfiguration(IConfiguration configuration);

        void RemoveConfiguration(IConfiguration configuration);

        void Update();

        void Delete();
    }
}
