using System;
using System.Runtime.Serialization;
using Obrotro.CpsSdk.Base;

namespace Obrotro.CpsSdk.Servers
{

    /// <summary>
    /// Represents a collection of server settings that can be set to use the farm equivalent, rather than
    /// being configured individually.
    /// </summary>
    [Serializable]
    public class UseFarmSettings : Base.PropertyObject
    {
        /// <summary>
        /// m_obj holds the group 0x0001 data and is used by every property here except
        /// IsolationEnvironment. Both fields stay null until InitPropertyGroup assigns them, so
        /// reading or writing a property before then throws NullReferenceException.
        /// </summary>
        private XmlDataObj m_obj;
        /// <summary>
        /// m_objAie holds group 0x0010 and is used only by IsolationEnvironment. That property
        /// works or fails separately from the other twelve.
        /// </summary>
        private XmlDataObj m_objAie;

        /// <summary>
        /// Initializes a new instance of the Obrotro.CpsSdk.Servers.UseFarmSettings class.
        /// </summary>
        protected internal UseFarmSettings()
        {
        }
        /// <summary>
        /// This constructor is for serialisation, purposes only.
        /// </summary>
        /// <param name="info">The serialization information.</param>
        /// <param name="context">The serialization context.</param>
        protected UseFarmSettings(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Binds a loaded data object to the field for its group. The IDs must match the
        /// PropertyGroup attributes on the properties below. Any other ID is ignored without error,
        /// and a repeat call for the same group replaces the earlier object.
        /// </summary>
        internal void InitPropertyGroup(int groupId, XmlDataObj obj)
        {
            switch (groupId)
            {
                // Group 0x0001 backs twelve of the thirteen properties in this class.
                case 0x0001:
                    m_obj = obj;
                    break;
                // Group 0x0010 backs only IsolationEnvironment.
                case 0x0010:
                    m_objAie = obj;
                    break;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether automatic client reconnect values set at the farm level should be applied to this server.
        /// If true then all automatic client reconnect settings of this server will ignored and the SDK client must read the farm value, if set,
        /// instead.
        /// </summary>
        [PropertyGroup(0x0001)]
        public virtual bool AutoClientReconnect
        {
            get
            {
                // Tracking uses the public property name, not the stored key, so change tracking
                // follows the API name even where the two differ.
                OnPropertyAccessed("AutoClientReconnect");
                // The stored key differs from the property name. Renaming the property must not
                // touch this string, or the value is read from another entry.
                return m_obj.GetBooleanProperty("UseFarmACRSetting");
            }
            set
            {
                // The access is recorded before the write, so a set counts as an access even if
                // the store call throws.
                OnPropertyAccessed("AutoClientReconnect");
                m_obj.SetBooleanProperty("UseFarmACRSetting", value);
                // This is raised only after the store call returns, so a write that throws is
                // never reported as a modification.
                OnPropertyModified("AutoClientReconnect");
            }
        }

        /// <summary>
        ///  Gets or sets a value indicating whether ICA display values set at the farm level should be applied to this server.
        ///  If true then all ICA display settings of this server will ignored and the SDK client loads its settings from the farm instead.
        /// </summary>
        [PropertyGroup(0x0001)]
        public virtual bool IcaDisplay
        {
            get
            {
                OnPropertyAccessed("IcaDisplay");
                return m_obj.GetBooleanProperty("UseFarmICADisplaySettings");
            }
            set
            {
                OnPropertyAccessed("IcaDisplay");
                // The key names the farm settings in the plural, unlike the singular keys of the
                // neighbouring properties. It must stay exactly as stored.
                m_obj.SetBooleanProperty("UseFarmICADisplaySettings", value);
                OnPropertyModified("IcaDisplay");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether ICA Keep-Alive values set at the farm level should be applied to this server.
        /// If true then all ICA Keep-Alive settings of this server will ignored and the SDK client loads its settings from the farm instead.    
        /// </summary>
        [PropertyGroup(0x0001)]
        public virtual bool IcaKeepAlive
        {
            get
            {
                OnPropertyAccessed("IcaKeepAlive");
                return m_obj.GetBooleanProperty("UseFarmICAKeepAliveSetting");
            }
            set
            {
                OnPropertyAccessed("IcaKeepAlive");
                m_obj.SetBooleanProperty("UseFarmICAKeepAliveSetting", value);
                OnPropertyModified("IcaKeepAlive");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the Application isolation environment values set
        /// at the farm level will be applied to this server. If true then all AIE settings of this
        /// server will ignored and the SDK client must read the farm value, if set, instead.
        /// </summary>
        [PropertyGroup(0x0010)]
        public virtual bool IsolationEnvironment
        {
            get
            {
                OnPropertyAccessed("IsolationEnvironment");
                // This reads from m_objAie, not m_obj. It needs group 0x0010 to be initialised,
                // whether or not group 0x0001 is.
                return m_objAie.GetBooleanProperty("UseFarmAIESetting");
            }
            set
            {
                OnPropertyAccessed("IsolationEnvironment");
                // The write goes to the same group object the getter reads from, so group 0x0001
                // is left untouched.
                m_objAie.SetBooleanProperty("UseFarmAIESetting", value);
                OnPropertyModified("IsolationEnvironment");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether CPU management values set at the farm level
        /// should be applied to this server. If true then all CPU management settings of this
        /// server will ignored and the SDK client must read the farm value, if set, instead.
        /// </summary>
        [PropertyGroup(0x0001)]
        public virtual bool CpuManagement
        {
            get
            {
                OnPropertyAccessed("CpuManagement");
                return m_obj.GetBooleanProperty("UseFarmCPUManagementSetting");
            }
            set
            {
                OnPropertyAccessed("CpuManagement");
                m_obj.SetBooleanProperty("UseFarmCPUManagementSetting", value);
                OnPropertyModified("CpuManagement");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether memory optimization values set at the farm level
        /// should be applied to this server.  If true then all memory optimisation settings
        /// of this server will ignored and the SDK client must read the farm value, if set,
        /// instead.
        /// </summary>
        [PropertyGroup(0x0001)]
        public virtual bool MemoryOptimization
        {
            get
            {
                OnPropertyAccessed("MemoryOptimization");
                return m_obj.GetBooleanProperty("UseFarmMemOptSetting");
            }
            set
            {
                OnPropertyAccessed("MemoryOptimization");
                m_obj.SetBooleanProperty("UseFarmMemOptSetting", value);
                OnPropertyModified("MemoryOptimization");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether Content Redirection values set at the farm level
        /// should be applied to this server. If true then the Content Redirection settings of this
        /// server will be ignored and the SDK client must read the farm value, if set, instead.
        /// </summary>
        [PropertyGroup(0x0001)]
        public virtual bool ContentRedirection
        {
            get
            {
                OnPropertyAccessed("ContentRedirection");
                return m_obj.GetBooleanProperty("UseFarmContentRedirectionSetting");
            }
            set
            {
                OnPropertyAccessed("ContentRedirection");
                m_obj.SetBooleanProperty("UseFarmContentRedirectionSetting", value);
                OnPropertyModified("ContentRedirection");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether remote console values set at the
        /// farm should be applied to this server.  If true then the remote console settings
        /// of this server will ignored and the SDK client must read the farm value, if set, instead.
        /// </summary>
        [PropertyGroup(0x0001)]
        public virtual bool RemoteConsole
        {
            get
            {
                OnPropertyAccessed("RemoteConsole");
                return m_obj.GetBooleanProperty("UseFarmRemoteConsoleConnectionsSetting");
            }
            set
            {
                OnPropertyAccessed("RemoteConsole");
                m_obj.SetBooleanProperty("UseFarmRemoteConsoleConnectionsSetting", value);
                OnPropertyModified("RemoteConsole");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether SNMP traps values set at the farm level
        /// should be applied to this server.  If true the SNMP trap settings of this
        /// server will ignored and the SDK client must read the farm value, if set, instead.
        /// </summary>
        [PropertyGroup(0x0001)]
        public virtual bool SnmpTraps
        {
            get
            {
                OnPropertyAccessed("SnmpTraps");
                return m_obj.GetBooleanProperty("UseFarmSNMPSetting");
            }
            set
            {
                OnPropertyAccessed("SnmpTraps");
                m_obj.SetBooleanProperty("UseFarmSNMPSetting", value);
                OnPropertyModified("SnmpTraps");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether browser acceleration values
        /// set at the farm level should be applied to this server.  If true
        /// then browser acceleration settings of this server will ignored
        /// and the SDK client must read the farm value, if set, instead.
        /// </summary>
        [PropertyGroup(0x0001)]
        public virtual bool BrowserAcceleration
        {
            get
            {
                OnPropertyAccessed("BrowserAcceleration");
                // The three acceleration properties use the keys UseFarmSSBASetting,
                // UseFarmSSFASetting and UseFarmSSMASetting. Each property must keep its own key,
                // since swapping them would silently cross the settings.
                return m_obj.GetBooleanProperty("UseFarmSSBASetting");
            }
            set
            {
                OnPropertyAccessed("BrowserAcceleration");
                m_obj.SetBooleanProperty("UseFarmSSBASetting", value);
                OnPropertyModified("BrowserAcceleration");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether flash acceleration values set
        /// at the farm level should be applied to this server.  If true then
        /// flash acceleration settings of this server will ignored and the SDK 
        /// client must read the farm value, if set, instead.
        /// </summary>
        [PropertyGroup(0x0001)]
        public virtual bool FlashAcceleration
        {
            get
            {
                OnPropertyAccessed("FlashAcceleration");
                return m_obj.GetBooleanProperty("UseFarmSSFASetting");
            }
            set
            {
                OnPropertyAccessed("FlashAcceleration");
                m_obj.SetBooleanProperty("UseFarmSSFASetting", value);
                OnPropertyModified("FlashAcceleration");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether Multimedia acceleration values set
        /// at the farm should be applied to this server. If true then multimedia acceleration settings
        /// of this server will ignored and the SDK client must read the farm value, if set,
        /// instead.
        /// </summary>
        [PropertyGroup(0x0001)]
        public virtual bool MultimediaAcceleration
        {
            get
            {
                OnPropertyAccessed("MultimediaAcceleration");
                return m_obj.GetBooleanProperty("UseFarmSSMASetting");
            }
            set
            {
                OnPropertyAccessed("MultimediaAcceleration");
                m_obj.SetBooleanProperty("UseFarmSSMASetting", value);
                OnPropertyModified("MultimediaAcceleration");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether VIP logging values set at the
        /// farm should be applied to this server. If true then VIP logging settings of this
        /// server will be ignored and the SDK client must read the farm value, if set,
        /// instead.
        /// </summary>
        [PropertyGroup(0x0001)]
        public virtual bool VipLogging
        {
            get
            {
                OnPropertyAccessed("VipLogging");
                // This flag is stored in group 0x0001 alongside the others, not in a separate
                // group.
                return m_obj.GetBooleanProperty("UseFarmVIPLoggingSetting");
            }
            set
            {
                OnPropertyAccessed("VipLogging");
                m_obj.SetBooleanProperty("UseFarmVIPLoggingSetting", value);
                OnPropertyModified("VipLogging");
            }
        }
        
        /// <summary>
        /// Populates a SerializationInfo with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">The System.Runtime.Serialization.SerializationInfo to populate with data.</param>
        /// <param name="context">The destination (see System.Runtime.Serialization.StreamingContext) for this serialization.</param>
        [System.Security.Permissions.SecurityPermissionAttribute(
            System.Security.Permissions.SecurityAction.LinkDemand, Flags = System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter)]
        [System.Security.Permissions.SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
        [System.Runtime.InteropServices.ComVisible(false)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Adds nothing beyond what the base class writes. The group data objects are not
            // written here.
            base.GetObjectData(info, context);
        }
    }
}
