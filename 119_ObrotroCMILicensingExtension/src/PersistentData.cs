using System;
using System.Xml.Serialization;
using System.Xml.Schema;
using Obrotro.CMI.CmiInterface;

namespace Obrotro.CMI.LicensingExtension
{
	/// <summary>
	/// Marked serializable so the console can save the managed license servers with its state.
	/// </summary>
	[Serializable]
    public class PersistentData
    {
        /// <summary> 
        /// Collection of license servers
        /// </summary>
        CollectionOfICmo m_LicenseServers; 
        
        /// <summary> 
        /// Collection of license servers
        /// </summary>
        public CollectionOfICmo LicenseServers { get { return m_LicenseServers; }}
     
        /// <summary>
        /// The collection is not checked for null; LicenseServers returns whatever was passed.
        /// </summary>
        internal PersistentData(CollectionOfICmo licenseServers)
        {
            m_LicenseServers = licenseServers;
        }
	}
}
