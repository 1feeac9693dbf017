using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;
using Obrotro.CpsSdk.Base;
using Obrotro.CpsSdk.ComInterop;
using Obrotro.CpsSdk.Connections;

namespace Obrotro.CpsSdk.Streaming
{
    /// <summary>
    /// Represents an offline license
    /// </summary>
    [Serializable]
    public class OfflineLicense : PropertyObject
    {
        /// <summary>
        /// Holds the single OfflineLicense node parsed from the farm's license data. The properties
        /// read from it on every access.
        /// </summary>
        private XmlDataObj m_obj;

        /// <summary>
        /// Creater a new OfflineLicense from an XmlDataObj
        /// </summary>
        /// <param name="obj"></param>
        internal OfflineLicense(XmlDataObj obj)
        {
            m_obj = obj;
        }

        /// <summary>
        /// Serialisation constructor.
        /// </summary>
        protected OfflineLicense(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        /// <summary>
        /// Name of the user
        /// </summary>
        public virtual string UserName
        {
            get { return m_obj.GetStringProperty("UserName"); }
        }

        /// <summary>
        /// License model
        /// </summary>
        public virtual LicenseModels LicenseModels
        {
            get
            {
                int val = m_obj.GetIntProperty("LicenseType");
                // The raw LicenseType number is mapped to the public enum here rather than exposed
                // directly.
                return ImaUtil.ConvertToLicenseModels(val);
            }
        }

        /// <summary>
        /// Time and date license was checked out
        /// </summary>
        public virtual DateTime LicenseCheckoutTime
        {
            get { return m_obj.GetTimeStampProperty("LicenseCheckoutTime"); }
        }

        /// <summary>
        /// Number of days license is leased for
        /// </summary>
        public virtual int LicenseLeaseDays
        {
            // This is a count of days as stored in the LicenseLease column, not an end date. Add
            // it to LicenseCheckoutTime to get the lease end.
            get { return m_obj.GetIntProperty("LicenseLease"); }
        }

        /// <summary>
        /// Populates the serialisation data for this object
        /// </summary>
        [ComVisible(false)]
        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }
    }

    /// <summary>
    /// A collection of offline licenses
    /// </summary>
    [Serializable] [ComVisible(false)]
    public class OfflineLicenseCollection : Obrotro.CpsSdk.Base.PropertyObjectCollection<OfflineLicense>
    {
        /// <summary>
        /// Internal so that only the SDK creates these collections.
        /// </summary>
        internal OfflineLicenseCollection()
        {
        }
    }

    /// <summary>
    /// A CPS farm in terms of CPS streaming services
    /// </summary>
    [Serializable] 
    public class CssFarm : PropertyObject
    {

        #region Constructors

        /// <summary>
        /// Protected constructor.  Prevents callers from constructing this directly.
        /// </summary>
        protected internal CssFarm()
        {
        }

        /// <summary>
        /// Serialisation constructor.
        /// </summary>
        protected CssFarm(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
        #endregion

        #region static methods

        /// <summary>
        /// Loads data for a CSS farm
        /// </summary>
        /// <param name="farm"></param>
        internal static void LoadFarmData(Farm farm)
        {
            // Streaming data for a farm comes from property group 16.
            farm.InitGroup(16);
        }

        #endregion


        #region Public methods

        /// <summary>
        /// Queries offline licenses
        /// </summary>
        /// <returns>list of offline licenses</returns>
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "Obrotro.CpsSdk.ComInterop.WrapperMarshaler")]
        public virtual PropertyObjectCollection<OfflineLicense> QueryOfflineLicenses()
        {
            // A new collection is built on every call, so results are never shared between callers
            // or cached.
            PropertyObjectCollection<OfflineLicense> retlist = new PropertyObjectCollection<OfflineLicense>();

            FarmConnection farmConnection = this.Parent.GetKeyedObject().FarmConnection;

            // The using block releases the COM interface wrapper even if reading or parsing the
            // license data throws.
            using (InterfaceWrapper<ObrotroRADECOM.IRADEFarm> radefarm = farmConnection.ImaCoreConnection.GetInterface<ObrotroRADECOM.IRADEFarm>())
            {
                byte[] licenseData = radefarm.Interface.GetOfflineLicenseData(null);

                // Each OfflineLicenses/OfflineLicense node becomes one license. If there are no
                // nodes, an empty collection is returned.
                List<XmlDataObj> licNodes = XmlDataObj.GetXmlNodesFromXml("OfflineLicenses/OfflineLicense", licenseData);
                foreach (XmlDataObj node in licNodes)
                {
                    OfflineLicense license = new OfflineLicense(node);
                    retlist.Add(license);
                }
            }
            // The collection is fixed in size only after all licenses are added, so callers cannot
            // add or remove entries. Moving this line above the loop would block the Add calls.
            retlist.SetFixedSize(true);
            return retlist;

        }

        #endregion

        /// <summary>
        /// Populates the serialisation data for this object
        /// </summary>
        [ComVisible(false)]
        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }
    }


}
