using System;
using System.Runtime.Serialization;
using Obrotro.CpsSdk.Base;
using Obrotro.CpsSdk.Localisation;

namespace Obrotro.CpsSdk.Servers
{

    /// <summary>
    /// Represents the settings of the XML service running of a server.
    /// </summary>
    [Serializable]
    public class XmlService : Base.PropertyObject
    {
        /// <summary>
        /// m_obj backs group 0x0001 (TrustRequests) and m_objExp backs group 0x0002 (PortNumber).
        /// Each stays null until InitPropertyGroup assigns it, and the property using it throws
        /// NullReferenceException until then.
        /// </summary>
        private XmlDataObj m_obj;
        private XmlDataObj m_objExp;
        
        /// <summary>
        /// Initializes a new instance of the Obrotro.CpsSdk.Servers.XmlService class.
        /// </summary>
        protected internal XmlService()
        {
        }
        /// <summary>
        /// This constructor is for serialisation, purposes only.
        /// </summary>
        /// <param name="info">The serialization information.</param>
        /// <param name="context">The serialization context.</param>
        protected XmlService(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Group IDs must match the PropertyGroup attributes below. Any other ID is ignored.
        /// </summary>
        internal void InitPropertyGroup(int groupId, XmlDataObj obj)
        {
            switch (groupId)
            {
                case 0x0001:
                    m_obj = obj;
                    break;
                case 0x0002:
                    m_objExp = obj;
                    break;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether XML requests are trusted.
        /// </summary>
        [PropertyGroup(0x0001)]
        public virtual bool TrustRequests
        {
            get
            {
                OnPropertyAccessed("TrustRequests");
                return m_obj.GetBooleanProperty("TrustXMLRequests");
            }
            set
            {
                OnPropertyAccessed("TrustRequests");
                m_obj.SetBooleanProperty("TrustXMLRequests", value);
                OnPropertyModified("TrustRequests");
            }
        }

        /// <summary>
        /// Gets or sets the XML port number.
        /// </summary>
        [PropertyGroup(0x0002)]
        public virtual int PortNumber
        {
            get
            {
                OnPropertyAccessed("PortNumber");
                return m_objExp.GetIntProperty("XMLPortNumber");
            }
            set
            {
                // The guard below reads the stored port through the getter. A set therefore
                // records the access twice and needs group 0x0002 loaded even when it ends up
                // throwing.
                OnPropertyAccessed("PortNumber");
                //A port number of zero means the XML port is shared with IIS,
                //so it cannot be changed here
                if (this.PortNumber == 0)
                {
                    throw new NotSupportedException(LocalisedStrings.GetString("ERROR_XMLPORT_SHARED"));
                }
                // This is reached only when the stored port was non-zero. The new value is stored
                // as given, so storing zero makes every later set throw.
                m_objExp.SetIntProperty("XMLPortNumber", value);
                OnPropertyModified("PortNumber");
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
