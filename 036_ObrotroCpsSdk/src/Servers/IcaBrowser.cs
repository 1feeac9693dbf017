/*
 * Holds a server's two browser-listener switches and reads and writes them in the
 * CPS_BROWSERCONFIG XmlDataObj that CpsServer.InitPropertyGroup forwards to it. InitPropertyGroup
 * keeps only that group and ignores every other id. The properties follow the usual order: report
 * the access, touch the XML key, then report the modification.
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
    /// Browsing options for an ICA (non-Obrotro XenApp Plugin for Hosted Apps, like Java) client.
    /// Use Obrotro.CpsSdk.Servers.CpsServer.IcaBrowser class to get Browser options.
    /// </summary>
    /// <seealso cref="T:CpsSdk.Servers.CpsServer"></seealso>
    [Serializable]
    public class IcaBrowser : PropertyObject
    {

        #region Public properties
        /// <summary>
        /// Maps to the AllowUDPICABrowserListener key. Reading or writing before the browser group
        /// has been forwarded dereferences a null m_objBr.
        /// </summary>
        [PropertyGroup(PropertyGroups.CPS_BROWSERCONFIG)]
        public virtual bool UdpListener
        {
            get
            {
                OnPropertyAccessed("UdpListener");
                return m_objBr.GetBooleanProperty("AllowUDPICABrowserListener");
            }
            set
            {
                OnPropertyAccessed("UdpListener");
                m_objBr.SetBooleanProperty("AllowUDPICABrowserListener", value);
                OnPropertyModified("UdpListener");
            }
        }

        /// <summary>
        /// The public name is plural but the stored key is RespondToClientBroadcast, so renaming
        /// either side means updating the literal string as well.
        /// </summary>
        [PropertyGroup(PropertyGroups.CPS_BROWSERCONFIG)]
        public virtual bool RespondToClientBroadcasts
        {
            get
            {
                OnPropertyAccessed("RespondToClientBroadcasts");
                return m_objBr.GetBooleanProperty("RespondToClientBroadcast");
            }
            set
            {
                OnPropertyAccessed("RespondToClientBroadcasts");
                m_objBr.SetBooleanProperty("RespondToClientBroadcast", value);
                OnPropertyModified("RespondToClientBroadcasts");
            }
        }
        #endregion

        #region ISerializable Members
        /// <summary>
        /// This method is not supported for the IcaBrowser object (it's not serializable). It's only implemented
        /// because the CpsServer object is serializable (and the IcaBrowser is a member of the CpsServer object).
        /// </summary>
        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand,
            Flags = System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter)]
        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
        [System.Runtime.InteropServices.ComVisible(false)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Adds nothing to PropertyObject's serialization; the SecurityPermission attributes
            // require the SerializationFormatter permission from callers.
            base.GetObjectData(info, context);
        }
        #endregion

        #region Protected Methods
        protected internal IcaBrowser()
        {
        }

        protected IcaBrowser(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
        #endregion

        #region Private and Internal Fields
        /// <summary>
        /// The only data source for both properties; it stays null until the browser group arrives.
        /// </summary>
        private XmlDataObj m_objBr;
        #endregion
        #region Internal Methods
        /// <summary>
        /// CpsServer calls this once per loaded group, with the same arguments it gives every
        /// child. Any group other than CPS_BROWSERCONFIG falls through the switch and leaves
        /// m_objBr unchanged, while a repeat call for that group replaces the object.
        /// </summary>
        internal void InitPropertyGroup(int groupId, XmlDataObj obj)
        {
            switch (groupId)
            {
                case PropertyGroups.CPS_BROWSERCONFIG:
                    m_objBr = obj;
                    break;
            }
        }
        #endregion
    }
}
