/*
 * Groups a server's shadowing switches, drawing on two XmlDataObj instances: ConsoleEnabled comes
 * from the CPS_CPSSERVER group and the rest from CPS_CPSSERVER_EXP. InitPropertyGroup, called by
 * CpsServer for each loaded group, routes each object to the matching field, so a property is
 * readable only after its own group has arrived. LoggingEnabled is the only writable setting.
 */
using System;
using System.Runtime.Serialization;

using ObrotroCPSCOM;

using Obrotro.CpsSdk.Connections;
using Obrotro.CpsSdk.Exceptions;
using Obrotro.CpsSdk.Base;
using Obrotro.CpsSdk.Common;

namespace Obrotro.CpsSdk.Servers
{
    /// <summary>
    /// Shadowing options for a server.
    /// Use Obrotro.CpsSdk.Servers.CpsServer.Shadowing class to get Shadowing options.
    /// </summary>
    /// <seealso cref="T:CpsSdk.Servers.CpsServer"></seealso>
    [Serializable]
    public class Shadowing : PropertyObject
    {

        #region Public properties
        /// <summary>
        /// Read-only and taken from the extended group, while ConsoleEnabled below comes from the
        /// basic CPS_CPSSERVER group.
        /// </summary>
        [PropertyGroup(PropertyGroups.CPS_CPSSERVER_EXP)]
        public virtual bool Enabled
        {
            get
            {
                OnPropertyAccessed("Enabled");
                return m_objExp.GetBooleanProperty("EnableShadowing");
            }
        }
        /// <summary>
        /// Reads ShadowConsoleEnabled from m_obj, so it depends on CPS_CPSSERVER being loaded
        /// rather than on the extended group.
        /// </summary>
        [PropertyGroup(PropertyGroups.CPS_CPSSERVER)]
        public virtual bool ConsoleEnabled
        {
            get
            {
                OnPropertyAccessed("ConsoleEnabled");
                return m_obj.GetBooleanProperty("ShadowConsoleEnabled");
            }
        }
        [PropertyGroup(PropertyGroups.CPS_CPSSERVER_EXP)]
        public virtual bool LoggingEnabled
        {
            get
            {
                OnPropertyAccessed("LoggingEnabled");
                return m_objExp.GetBooleanProperty("EnableShadowLogging");
            }
            // The write goes into m_objExp, the same CPS_CPSSERVER_EXP object whose ChangesExist
            // result CpsServer.SaveData checks when saving that group.
            set
            {
                OnPropertyAccessed("LoggingEnabled");
                m_objExp.SetBooleanProperty("EnableShadowLogging", value);
                OnPropertyModified("LoggingEnabled");
            }
        }
        [PropertyGroup(PropertyGroups.CPS_CPSSERVER_EXP)]
        public virtual bool LoggingForced
        {
            // Read-only; ForceShadowLogging is a separate key from EnableShadowLogging.
            get
            {
                OnPropertyAccessed("LoggingForced");
                return m_objExp.GetBooleanProperty("ForceShadowLogging");
            }
        }
        #endregion
        #region ISerializable Members
        /// <summary>
        /// This method is not supported for Shadowing (it's not serializable).
        /// </summary>
        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand,
            Flags = System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter)]
        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
        [System.Runtime.InteropServices.ComVisible(false)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Only defers to PropertyObject, as in the other setting classes.
            base.GetObjectData(info, context);
        }
        #endregion

        #region Protected Methods
        protected internal Shadowing()
        {
        }

        protected Shadowing(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
        #endregion

        #region icaShadowConsole Private and Internal Fields
        /// <summary>
        /// m_obj serves ConsoleEnabled and m_objExp serves the other three properties; each stays
        /// null until its own group is forwarded.
        /// </summary>
        private XmlDataObj m_obj;
        private XmlDataObj m_objExp;

        #endregion

        #region Internal Methods
        /// <summary>
        /// Keeps the two groups it reads and ignores the others that CpsServer also forwards, such
        /// as CPS_BROWSERCONFIG or CPS_PRINTING. A repeat call for a kept group replaces the stored
        /// object.
        /// </summary>
        internal void InitPropertyGroup(int groupId, XmlDataObj obj)
        {
            switch (groupId)
            {
                case PropertyGroups.CPS_CPSSERVER:
                    {
                        m_obj = obj;
                        break;
                    }
                case PropertyGroups.CPS_CPSSERVER_EXP:
                    {
                        m_objExp = obj;
                        break;
                    }
            }
        }
        #endregion
    }
}
