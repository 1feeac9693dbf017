using System;
using System.Runtime.Serialization;
using Obrotro.CpsSdk.Base;

namespace Obrotro.CpsSdk.Servers
{

    /// <summary>
    /// Represents a server zone.
    /// </summary>
    [Serializable]
    public class ServerZone : Base.PropertyObject
    {
        /// <summary>
        /// Only group 0x0001 exists for this class. Until it is assigned, both properties throw
        /// NullReferenceException.
        /// </summary>
        private XmlDataObj m_obj;

        /// <summary>
        /// Initializes a new instance of the Obrotro.CpsSdk.Servers.ServerZone class.
        /// </summary>
        protected internal ServerZone()
        {
        }
        /// <summary>
        /// This constructor is for serialisation, purposes only.
        /// </summary>
        /// <param name="info">The serialization information.</param>
        /// <param name="context">The serialization context.</param>
        protected ServerZone(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Any group ID other than 0x0001 is ignored without error.
        /// </summary>
        internal void InitPropertyGroup(int groupId, XmlDataObj obj)
        {
            switch (groupId)
            {
                case 0x0001:
                    m_obj = obj;
                    break;
            }
        }

        /// <summary>
        /// Gets the name of this server zone.
        /// </summary>
        [PropertyGroup(0x0001)]
        public virtual string Name
        {
            // Both properties are read-only, so this class never reports a modification.
            get
            {
                OnPropertyAccessed("Name");
                return m_obj.GetStringProperty("ZoneName");
            }
        }

        /// <summary>
        /// Gets the ranking of this server zone.
        /// </summary>
        [PropertyGroup(0x0001)]
        public virtual ZoneRanking Ranking
        {
            get
            {
                OnPropertyAccessed("Ranking");
                // The enum cast does not validate. A stored integer with no matching ZoneRanking
                // member is returned as that raw number.
                return ((ZoneRanking)m_obj.GetIntProperty("ZoneRanking"));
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
            base.GetObjectData(info, context);
        }
    }
}
