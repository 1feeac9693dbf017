/*
 * Exposes a server's SNMP settings as typed properties backed by two XmlDataObj stores: group 1
 * holds the logon, logoff, disconnect and session-limit trap flags plus the session threshold, and
 * group 2 holds only the agent switch. InitPropertyGroup must be called with each group id before
 * that group's properties are used; until then the field is null and any accessor on it throws.
 * Every accessor calls OnPropertyAccessed before touching its store, and setters call
 * OnPropertyModified only after the write.
 */
using System;

using System.Security.Permissions;
using System.Runtime.Serialization;

using Obrotro.CpsSdk.Base;
using Obrotro.CpsSdk.Common;

namespace Obrotro.CpsSdk.Servers
{
    /// <summary>
    /// Represents the SNMP Traps for XenApp.
    /// </summary>
    [ Serializable ]
    public class SnmpTraps : PropertyObject
    {
        //-----------------------------------------------------------------------
        protected internal SnmpTraps()	
        {
        }

        /// <summary>
        /// Deserialization constructor; state is restored by PropertyObject, and this constructor
        /// sets neither store itself.
        /// </summary>
        protected SnmpTraps(
            SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
        //-----------------------------------------------------------------------
		#region PropertyGroup Implementation

        internal void InitPropertyGroup(int groupId, XmlDataObj obj) 
        {
            // Ids other than 1 and 2 fall through and are ignored, and calling again with the same
            // id replaces the earlier store.
            switch(groupId) 
            {
                case 1: m_obj = obj; break;
                // Group 2 feeds only Enabled, matching its PropertyGroup(2) attribute.
                case 2: m_objEx = obj; break;
            }
        }

		#endregion
		//-----------------------------------------------------------------------
		#region Property Definition

		private XmlDataObj m_obj;
        /// <summary>
        /// Separate store for group 2, so Enabled can fail even after group 1 is initialized.
        /// </summary>
        private XmlDataObj m_objEx;

        ///<summary>
        /// Indicates whether or not the SNMP agent is enabled.
        ///</summary>
        [ PropertyGroup(2) ]
        public virtual bool Enabled
        {
            get
            {
                OnPropertyAccessed("Enabled");
                // Reads m_objEx, not m_obj, under the key EnableSNMPAgent.
                return m_objEx.GetBooleanProperty("EnableSNMPAgent");
            }
            set
            {
                OnPropertyAccessed("Enabled");
                // The same key is written that the getter reads, so a set followed by a get
                // returns the stored value.
                m_objEx.SetBooleanProperty("EnableSNMPAgent", value);
                // Raised only after the write returns, so a write that throws raises no
                // modification notice.
                OnPropertyModified("Enabled");
            }
        }

        ///<summary>
        /// Indicates whether or not logon SNMP traps are enabled.
        ///</summary>
        [ PropertyGroup(1) ]
        public virtual bool Logon
        {
            get
            {
                OnPropertyAccessed("Logon");
                // The remaining properties all use the group 1 store; each public name maps to its
                // own key.
                return m_obj.GetBooleanProperty("EnableSNMPLogonTrap");
            }
            set
            {
                OnPropertyAccessed("Logon");
                m_obj.SetBooleanProperty("EnableSNMPLogonTrap", value);
                OnPropertyModified("Logon");
            }
        }

        ///<summary>
        /// Indicates whether or not logoff SNMP traps are enabled.
        ///</summary>
        [ PropertyGroup(1) ]
        public virtual bool Logoff
        {
            get
            {
                OnPropertyAccessed("Logoff");
                return m_obj.GetBooleanProperty("EnableSNMPLogoffTrap");
            }
            set
            {
                OnPropertyAccessed("Logoff");
                m_obj.SetBooleanProperty("EnableSNMPLogoffTrap", value);
                OnPropertyModified("Logoff");
            }
        }

        ///<summary>
        /// Indicates whether or not disconnect SNMP traps are enabled.
        ///</summary>
        [ PropertyGroup(1) ]
        public virtual bool Disconnect
        {
            get
            {
                OnPropertyAccessed("Disconnect");
                return m_obj.GetBooleanProperty("EnableSNMPDiscTrap");
            }
            set
            {
                OnPropertyAccessed("Disconnect");
                m_obj.SetBooleanProperty("EnableSNMPDiscTrap", value);
                OnPropertyModified("Disconnect");
            }
        }

        ///<summary>
        /// Indicates whether or not SNMP traps for a reached session limit are enabled.
        ///</summary>
        [ PropertyGroup(1) ]
        public virtual bool SessionLimitReached
        {
            get
            {
                OnPropertyAccessed("SessionLimitReached");
                // The property name and the stored key differ: SessionLimitReached is stored as
                // EnableSNMPThresholdReachedTrap.
                return m_obj.GetBooleanProperty("EnableSNMPThresholdReachedTrap");
            }
            set
            {
                OnPropertyAccessed("SessionLimitReached");
                m_obj.SetBooleanProperty("EnableSNMPThresholdReachedTrap", value);
                OnPropertyModified("SessionLimitReached");
            }
        }

        ///<summary>
        /// Indicates the limit number of sessions supported on a server.
        ///</summary>
        [ PropertyGroup(1) ]
        public virtual int SessionLimitPerServer
        {
            get
            {
                OnPropertyAccessed("SessionLimitPerServer");
                // Stored under SNMPSessionThreshold as a plain int.
                return m_obj.GetIntProperty("SNMPSessionThreshold");
            }
            set
            {
                OnPropertyAccessed("SessionLimitPerServer");
                // No range check is made here: a value such as 0 or -5 is written to the store
                // unchanged.
                m_obj.SetIntProperty("SNMPSessionThreshold", value);
                OnPropertyModified("SessionLimitPerServer");
            }
        }

		#endregion
        //--------------------------------------------------------------------------
        #region ISerializable Members

        // For Serialization with .NET Remoting
		[ SecurityPermission(SecurityAction.LinkDemand, 
            Flags=SecurityPermissionFlag.SerializationFormatter) ]
        [ SecurityPermission(SecurityAction.Demand, 
            SerializationFormatter=true) ]
        [ System.Runtime.InteropServices.ComVisible(false) ]
        public override void GetObjectData(SerializationInfo info, 
            StreamingContext context)
        {
            // Only the base class state is serialized; this class adds nothing of its own.
            base.GetObjectData(info, context);
        }
        #endregion
    }
}
