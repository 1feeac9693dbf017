/*
 * Exposes read-only Windows version details of a server, with each property reading a key from the
 * one XmlDataObj handed in for group 1. Nothing here writes data. The object only becomes readable
 * after InitPropertyGroup has received group 1.
 */
using System;
using System.Runtime.Serialization;

using ObrotroRADECOM;

using Obrotro.CpsSdk.Exceptions;
using Obrotro.CpsSdk.Base;


namespace Obrotro.CpsSdk.Servers
{
    /// <summary>
    /// Use CpsSdk.Servers.OSInfo class to get OS info from a server.
    /// </summary>
    /// <seealso cref="T:CpsSdk.Servers.Server"></seealso>
    [Serializable]
    public class OSInfo : PropertyObject
    {

        #region Public Properties
        /// <value>
        /// The NT build number.
        /// </value>
        [PropertyGroup(1)]
        public virtual int Build
        {
            get
            {
                OnPropertyAccessed("Build");
                // Reads the WinNTBuild key as an int. The WinNT* key strings, not the property
                // names, are what tie each property to the stored data.
                return m_obj.GetIntProperty("WinNTBuild");
            }
        }
        /// <value>
        /// The NT major version - example "6".
        /// </value>
        [PropertyGroup(1)]
        public virtual int VersionMajor
        {
            get
            {
                OnPropertyAccessed("VersionMajor");
                return m_obj.GetIntProperty("WinNTVerMajor");
            }
        }

        /// <value>
        /// The NT minor version - example "0".
        /// </value>
        [PropertyGroup(1)]
        public virtual int VersionMinor
        {
            get
            {
                OnPropertyAccessed("VersionMinor");
                return m_obj.GetIntProperty("WinNTVerMinor");
            }
        }
        /// <value>
        /// The Service Pack.
        /// </value>
        [PropertyGroup(1)]
        public virtual string ServicePack
        {
            get
            {
                OnPropertyAccessed("ServicePack");
                // Kept as the stored string rather than parsed into a number.
                return m_obj.GetStringProperty("WinNTServicePack");
            }
        }
        /// <summary>
        /// The server a 64 bit operating system.
        /// </summary>
        [PropertyGroup(1)]
        public virtual bool Is64Bit
        {
            get
            {
                OnPropertyAccessed("Is64Bit");
                // Read as a stored boolean; nothing here derives it from the version numbers.
                return m_obj.GetBooleanProperty("Is64Bit");
            }
        }
        #endregion

        #region ISerializable Members
        /// <summary>
        /// This method is not supported for OSInfo (it's not serializable).
        /// </summary>
        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand,
            Flags = System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter)]
        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
        [System.Runtime.InteropServices.ComVisible(false)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Only defers to PropertyObject; the SecurityPermission attributes demand the
            // SerializationFormatter permission from callers.
            base.GetObjectData(info, context);
        }
        #endregion

        #region Protected Methods
        protected internal OSInfo()
        {
        }

        protected OSInfo(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
        #endregion

        #region Public/Internal Fields and Methods
        /// <summary>
        /// Null until InitPropertyGroup receives group 1; every getter reads through it.
        /// </summary>
        private XmlDataObj m_obj;
        #endregion
        #region Internal Methods
        /// <summary>
        /// Keeps the object only for group 1. Any other id falls through and leaves m_obj as it
        /// was, and a second group 1 call replaces it.
        /// </summary>
        internal void InitPropertyGroup(int groupId, XmlDataObj obj)
        {
            switch (groupId)
            {
                case 1:
                    m_obj = obj;
                    break;
            }

        }
        #endregion
    }
}
