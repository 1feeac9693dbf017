/*
 * Describes the product installed on a server: product name, edition, version, service pack, build
 * and install date, all read from the XmlDataObj given for group 1. Edition and Version can also
 * be written back into that object. The setters check the value with
 * ImaUtil.ThrowIfInvalidParameter before reporting access, so a value that throws there changes
 * nothing and fires no notifications.
 */
using System;
using System.Runtime.Serialization;

using ObrotroIMACOM;

using Obrotro.CpsSdk.Base;
using Obrotro.CpsSdk.Connections;
using Obrotro.CpsSdk.Exceptions;

namespace Obrotro.CpsSdk.Servers
{
    /// <summary>
    /// Use CpsSdk.Servers.ServerInfo class to get server information.
    /// </summary>
    /// <seealso cref="T:CpsSdk.Servers.Server"></seealso>
    /// 
    [Serializable]
    public class ServerInfo : PropertyObject
    {

        #region Public properties
        /// <summary>
        /// This is the product name.
        /// </summary>
        [PropertyGroup(1)]
        public virtual string ProductName
        {
            get
            {
                OnPropertyAccessed("ProductName");
                // ProductName reads the key Product, and ServicePack below reads WinServicePack;
                // the key strings, not the property names, select the data.
                return m_obj.GetStringProperty("Product");
            }
        }
        /// <summary>
        /// The edition.
        /// </summary>
        [PropertyGroup(1, Default = true)]
        public virtual string Edition
        {
            get
            {
                OnPropertyAccessed("Edition");
                return m_obj.GetStringProperty("Edition");
            }
            set
            {
                // Runs first, so an invalid value throws before OnPropertyAccessed or the write;
                // what counts as invalid is decided by ImaUtil.
                ImaUtil.ThrowIfInvalidParameter("value", value);
                OnPropertyAccessed("Edition");
                m_obj.SetStringProperty("Edition", value);
                OnPropertyModified("Edition");
            }
        }

        /// <summary>
        /// The version.
        /// </summary>
        [PropertyGroup(1, Default = true)]
        public virtual string Version
        {
            get
            {
                OnPropertyAccessed("Version");
                return m_obj.GetStringProperty("Version");
            }
            set
            {
                // Same validate-then-write order as Edition, writing the Version key.
                ImaUtil.ThrowIfInvalidParameter("value", value);
                OnPropertyAccessed("Version");
                m_obj.SetStringProperty("Version", value);
                OnPropertyModified("Version");
            }
        }

        /// <summary>
        /// The ServicePack.
        /// </summary>
        [PropertyGroup(1, Default = true)]
        public virtual string ServicePack
        {
            get
            {
                OnPropertyAccessed("ServicePack");
                // The key is WinServicePack, not ServicePack; the value is read-only here, unlike
                // Edition and Version.
                return m_obj.GetStringProperty("WinServicePack");
            }
        }

        /// <summary>
        /// The build number.
        /// </summary>
        [PropertyGroup(1)]
        public virtual int BuildNumber
        {
            get
            {
                OnPropertyAccessed("BuildNumber");
                // The stored key is Build, read as an int.
                return m_obj.GetIntProperty("Build");
            }
        }

        /// <summary>
        /// When the server was installed
        /// </summary>
        [PropertyGroup(1)]
        public virtual System.DateTime InstallDate
        {
            get
            {
                OnPropertyAccessed("InstallDate");
                // GetTimeStampProperty turns the stored InstallDate value into a DateTime; the
                // getter adds no conversion of its own.
                return m_obj.GetTimeStampProperty("InstallDate");
            }
        }
        #endregion

        #region ISerializable Members
        /// <summary>
        /// This method is not supported for ServerInfo (it's not serializable).
        /// </summary>
        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand,
            Flags = System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter)]
        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
        [System.Runtime.InteropServices.ComVisible(false)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Only defers to PropertyObject, under the same SerializationFormatter permission
            // demands as the sibling classes.
            base.GetObjectData(info, context);
        }
        #endregion

        #region Protected Methods
        protected internal ServerInfo()
        {
        }

        protected ServerInfo(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
        #endregion

        #region Private Constructors
        #endregion

        #region Private and Internal Fields
        /// <summary>
        /// The single data source for every property. It is null until InitPropertyGroup receives
        /// group 1, and both setters write into this same object.
        /// </summary>
        private XmlDataObj m_obj;
        #endregion
        #region Internal Methods
        /// <summary>
        /// Stores the object only for group 1 and ignores other ids; a repeat group 1 call replaces
        /// it.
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
