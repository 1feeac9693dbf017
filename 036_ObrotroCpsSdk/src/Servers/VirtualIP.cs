using System;
using System.Runtime.Serialization;
using Obrotro.CpsSdk.Base;

namespace Obrotro.CpsSdk.Servers
{

    /// <summary>
    /// Represents the Virtual IP Loopback service on a server.
    /// </summary>
    [Serializable]
    public class VirtualIP : Base.PropertyObject
    {
        /// <summary>
        /// m_obj backs group 0x0001 (the three flags) and m_objEx backs group 0x0002
        /// (AddressesInUse). Each is null until InitPropertyGroup assigns it.
        /// </summary>
        private XmlDataObj m_obj;
        private XmlDataObj m_objEx;

        /// <summary>
        /// Initializes a new instance of the Obrotro.CpsSdk.Servers.VirtualIP class.
        /// </summary>
        protected internal VirtualIP()
        {
        }
        /// <summary>
        /// This constructor is for serialisation, purposes only.
        /// </summary>
        /// <param name="info">The serialization information.</param>
        /// <param name="context">The serialization context.</param>
        protected VirtualIP(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Group IDs must match the PropertyGroup attributes. Unknown IDs are ignored, and a repeat
        /// call for a group replaces the earlier object.
        /// </summary>
        internal void InitPropertyGroup(int groupId, XmlDataObj obj)
        {
            switch (groupId)
            {
                case 0x0001:
                    m_obj = obj;
                    break;
                case 0x0002:
                    m_objEx = obj;
                    break;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the service is enabled on this server.
        /// </summary>
        [PropertyGroup(0x0001)]
        public virtual bool Enabled
        {
            get
            {
                OnPropertyAccessed("Enabled");
                // The stored key "EnableVIP" differs from the property name and must stay as
                // stored.
                return m_obj.GetBooleanProperty("EnableVIP");
            }
            set
            {
                OnPropertyAccessed("Enabled");
                m_obj.SetBooleanProperty("EnableVIP", value);
                OnPropertyModified("Enabled");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether loopback is enabled.
        /// </summary>
        [PropertyGroup(0x0001)]
        public virtual bool LoopbackEnabled
        {
            get
            {
                OnPropertyAccessed("LoopbackEnabled");
                // The key spells loopback as "VLoopBack". Lookups depend on this exact text.
                return m_obj.GetBooleanProperty("EnableVLoopBack");
            }
            set
            {
                OnPropertyAccessed("LoopbackEnabled");
                m_obj.SetBooleanProperty("EnableVLoopBack", value);
                OnPropertyModified("LoopbackEnabled");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether logging is enabled.
        /// </summary>
        [PropertyGroup(0x0001)]
        public virtual bool LoggingEnabled
        {
            get
            {
                OnPropertyAccessed("LoggingEnabled");
                return m_obj.GetBooleanProperty("EnableVIPLogging");
            }
            set
            {
                OnPropertyAccessed("LoggingEnabled");
                m_obj.SetBooleanProperty("EnableVIPLogging", value);
                OnPropertyModified("LoggingEnabled");
            }
        }

        /// <summary>
        /// Gets the number of addresses in use by this service on the server.
        /// </summary>
        [PropertyGroup(0x0002)]
        public virtual int AddressesInUse
        {
            // This property has no setter, so it is never reported as modified. It needs group
            // 0x0002, so the flags can be readable while this still throws NullReferenceException.
            get
            {
                OnPropertyAccessed("AddressesInUse");
                return m_objEx.GetIntProperty("VIPAddressCount");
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
            // Adds nothing beyond what the base class writes.
            base.GetObjectData(info, context);
        }
    }
}
