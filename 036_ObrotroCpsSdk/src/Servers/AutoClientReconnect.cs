using System;
using System.Security.Permissions;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;

using Obrotro.CpsSdk.Base;
using Obrotro.CpsSdk.Common;
using Obrotro.CpsSdk.Framework;
using Obrotro.CpsSdk.Diagnostics;
using Obrotro.CpsSdk.Connections;
using Obrotro.CpsSdk.Localisation;

namespace Obrotro.CpsSdk.Servers
{
    /// <summary>
    /// Represents a auto client reconnect.
    /// </summary>
    [Serializable]
    public class AutoClientReconnect : PropertyObject, ISerializable
    {
        #region Fields and Constructors
        /// <summary>
        /// Stays null until InitPropertyGroup receives group 1. Enabled and LogReconnections read
        /// and write through it, so that group must be loaded before either is used.
        /// </summary>
        private XmlDataObj m_obj;
        protected internal AutoClientReconnect()
        {
        }
        #endregion

        #region ISerializable

        /// <summary>
        /// Populates a SerializationInfo with the data needed to serialize the object.
        /// </summary>
        /// <param name="info">The SerializationInfo to populate with data</param>
        /// <param name="context">The destination for this serialization</param> 
        [ComVisible(false)]
        [SecurityPermission(SecurityAction.Demand, SerializationFormatter=true)]
        [SecurityPermission(SecurityAction.LinkDemand, Flags=SecurityPermissionFlag.SerializationFormatter)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }
        #endregion ISerializable

        #region constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="AutoClientReconnect"/> class.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/> that holds the serialized object data.</param>
        /// <param name="context">The <see cref="StreamingContext"/> that contains contextual information about the source or destination.</param>
        protected AutoClientReconnect(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
        #endregion constructors

        /// <summary>
        /// Initialize all properties for the specified group
        /// </summary>
        /// <param name="groupId">The group Id of the properties to be initialized.</param>
        /// <param name="obj">The <see cref="XmlDataObj"/> from which the property values are to be read.</param>
        internal void InitPropertyGroup(int groupId, XmlDataObj obj)
        {
            // Only group 1 is kept; other ids are ignored.
            switch (groupId)
            {
                case 1:
                    m_obj = obj;
                    break;
            }
        }

        #region Public Properties
        /// <summary>
        /// Enable the auto client reconnect
        /// </summary>
        [PropertyGroup(1)]
        public virtual bool Enabled
        {
            get
            {
                OnPropertyAccessed("Enabled");
                return m_obj.GetBooleanProperty("EnableACR");
            }
            // The value is written into m_obj under EnableACR before OnPropertyModified is raised,
            // so the change is reported only after the stored data holds it.
            set
            {
                OnPropertyAccessed("Enabled");
                m_obj.SetBooleanProperty("EnableACR", value);

                OnPropertyModified("Enabled");
            }
        }

        /// <summary>
        /// Log the Reconnections
        /// </summary>
        [PropertyGroup(1)]
        public virtual bool LogReconnections
        {
            get
            {
                OnPropertyAccessed("LogReconnections");
                return m_obj.GetBooleanProperty("LogACRAttempts");
            }
            // Same order as Enabled: the value is stored as LogACRAttempts first, and the
            // modification is reported after.
            set
            {
                OnPropertyAccessed("LogReconnections");
                m_obj.SetBooleanProperty("LogACRAttempts", value);

                OnPropertyModified("LogReconnections");
            }
        }
        #endregion Public Properties
    }

}
