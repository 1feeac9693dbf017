using System;
using System.Collections.Generic;
using Obrotro.CMI.InterExtensionCommunication;
using Obrotro.CMI.InterExtensionCommunication.PSE;
using Obrotro.CMI.KnowledgeBaseExtension.CmoTypes.Application;
using Obrotro.CMI.KnowledgeBaseExtension.CmoTypes.Farm;
using Obrotro.CMI.KnowledgeBaseExtension.CmoTypes.Server;
using Obrotro.CMI.KnowledgeBaseExtension.CmoTypes.Zone;
using Obrotro.CMI.CmiInterface;

using Ironring.Management.MMC;


namespace Obrotro.CMI.KnowledgeBaseExtension
{
    /// <summary>
    /// The three name tables and the data service are NonSerialized, so they are null after
    /// deserialisation. Only the collections, the farm and the two app-name maps travel with the
    /// object, and the lookups need an instance built by the constructor.
    /// </summary>
    [Serializable]
    class DiscoveredObjectLookup
    {
        [NonSerialized]
        private Dictionary<string, CmoTypes.Server.Cmo> m_serverNameToCmoHash;
        [NonSerialized]
        private Dictionary<string, Obrotro.CMI.KnowledgeBaseExtension.CmoTypes.Application.Cmo> m_appNameToCmoHash;
        [NonSerialized]
        private Dictionary<string, CmoTypes.Zone.Cmo> m_zoneNameToCmoHash;
        [NonSerialized]
        private IBasicDataService m_basicDataService;
        /// <summary>
        /// Maps an alert-style application name "farm:MFuid" to the "farm:commonuid" key used in
        /// m_appNameToCmoHash. Entries are filled lazily by GetAppCmoByName.
        /// </summary>
        private Dictionary<string, string> m_MfAppNameToCommonAppName = new Dictionary<string, string>();
        /// <summary>
        /// Reverse of the map above, keyed by common application uid. It lets RemoveApplication
        /// find and drop the cached alert name.
        /// </summary>
        private Dictionary<long, string> m_commonAppUidToMfAppName = new Dictionary<long, string>();

        private CmoTypes.Server.CollectionOfCmo m_serversInFarm;
        private CmoTypes.Application.CollectionOfCmo m_applicationsInFarm;
        private CmoTypes.Zone.CollectionOfCmo m_zonesInFarm;
        private CmoTypes.Farm.Cmo m_farm;

        /// <summary>
        /// farm must not be null, because its Name prefixes every application and zone key.
        /// basicDataService may be null, and then MF application uids are never converted.
        /// </summary>
        internal DiscoveredObjectLookup(CmoTypes.Farm.Cmo farm, IBasicDataService basicDataService)
        {
            m_farm = farm;
            m_serverNameToCmoHash = new Dictionary<string, CmoTypes.Server.Cmo>();
            m_appNameToCmoHash = new Dictionary<string, CmoTypes.Application.Cmo>();
            m_zoneNameToCmoHash = new Dictionary<string, CmoTypes.Zone.Cmo>();
            m_serversInFarm = new CmoTypes.Server.CollectionOfCmo();
            m_applicationsInFarm = new CmoTypes.Application.CollectionOfCmo();
            m_zonesInFarm = new CmoTypes.Zone.CollectionOfCmo();
            m_basicDataService = basicDataService;
        }

        /// <summary>
        /// Returns the object already registered under the same key when there is one, so callers
        /// must keep the returned object rather than the one passed in. Duplicates do not grow the
        /// collections. Other types are returned unchanged and not stored, and a null cmo returns
        /// null.
        /// </summary>
        internal ICmo AddObject(ICmo cmo)
        {
            // Servers have an object name consisting only of the name
            // Published apps have an object name like server:applicaiotn
            if (cmo is CmoTypes.Server.Cmo)
            {
                // Server keys are the bare name. Zone and application keys carry the farm prefix.
                // Keys compare case-sensitively.
                if (m_serverNameToCmoHash.ContainsKey(cmo.Name) == true)
                {
                    cmo = m_serverNameToCmoHash[cmo.Name];
                }
                else
                {
                    m_serverNameToCmoHash.Add(cmo.Name, cmo as CmoTypes.Server.Cmo);
                    m_serversInFarm.Add(cmo as CmoTypes.Server.Cmo);
                }
            }
            else if (cmo is CmoTypes.Application.Cmo)
            {
                // Most cases for published app have the object name based on common app uid.
                // Users can always reference published apps using the MF Application UID (via Search tasks)
                // and in that case the object name would not match the common app UID based object name used here.
                // Work around this by calling GetAppCmoByName.
                CmoTypes.Application.Cmo appCmo = (CmoTypes.Application.Cmo)cmo;
                // Example: farm "F1" and common uid 42 give "F1:42". GetAppCmoByName builds the
                // same form after converting an MF uid.
                string key = m_farm.Name + ":" + appCmo.CommonAppUID;
                if (m_appNameToCmoHash.ContainsKey(key) == true)
                {
                    cmo = m_appNameToCmoHash[key];
                }
                else
                {
                    m_appNameToCmoHash.Add(key, appCmo);
                    m_applicationsInFarm.Add(appCmo);
                }
            }
            else if (cmo is CmoTypes.Zone.Cmo)
            {
                // zones have and object name consistiing of farmname
                string key = m_farm.Name + ":" + cmo.Name;
                // Example: farm "F1" and zone "Z1" give "F1:Z1". GetZoneCmoByName looks names up
                // unchanged, so its callers must include the farm prefix.
                if (m_zoneNameToCmoHash.ContainsKey(key) == true)
                {
                    cmo = m_zoneNameToCmoHash[key];
                }
                else
                {
                    m_zoneNameToCmoHash.Add(key, cmo as CmoTypes.Zone.Cmo);
                    m_zonesInFarm.Add(cmo as CmoTypes.Zone.Cmo);
                }
            }

            return cmo;
        }

        internal CmoTypes.Server.Cmo GetServerCmoByName(string name)
        {
            CmoTypes.Server.Cmo serverCmo = null;
            // On a miss, serverCmo stays null. A null name throws ArgumentNullException.
            m_serverNameToCmoHash.TryGetValue(name, out serverCmo);
            return serverCmo;
        }

        /// <summary>
        /// Resolves "farm:MFuid", for example "F1:1234". The uid is converted through the data
        /// service to a common uid such as 42, and the result is looked up as "F1:42". All failures
        /// return null.
        /// </summary>
        internal CmoTypes.Application.Cmo GetAppCmoByName(string name)
        {
            Obrotro.CMI.KnowledgeBaseExtension.CmoTypes.Application.Cmo appCmo = null;

            // Application alerts contain MF UID:name 
            try
            {
                // A cached name is trusted without calling the service again. If no application is
                // registered under the cached key, this returns null.
                if (m_MfAppNameToCommonAppName.ContainsKey(name) == true)
                {
                    string commonAppName = m_MfAppNameToCommonAppName[name];
                    if (m_appNameToCmoHash.TryGetValue(commonAppName, out appCmo) == true)
                    {
                        return appCmo;
                    }
                }
                else
                {
                    // Only the first colon splits the name. Anything after it must parse as an
                    // unsigned number, or the result is null.
                    int index = name.IndexOf(":");
                    if (index > -1)
                    {
                        string farmName = name.Substring(0, index);
                        // The +1 skips the colon itself.
                        string temp = name.Substring(index + 1); // one less than the length of the ":"
                        ulong mfUid;
                        if (ulong.TryParse(temp, out mfUid) == true)
                        {
                            // Convert to common app uid
                            if (m_basicDataService != null)
                            {
                                // Convert from MF app uid to common app uid
                                long[] commonAppUid = m_basicDataService.ConvertMFAppUidsToCommonAppUids(farmName, new long[] { (long)mfUid }, false); // don't use server cache as we do similiar conversion elsewhere and do not want mixed data in server cmo
                                // A zero result is treated as no match. Nothing is cached, so the
                                // next lookup of the same name calls the service again.
                                if (commonAppUid[0] != 0)
                                {

                                    string commonAppName = farmName + ":" + commonAppUid[0];
                                    // This is cached before the table lookup, so an application
                                    // added later under this key is found without another service
                                    // call.
                                    m_MfAppNameToCommonAppName[name] = commonAppName;
                                    // The reverse mapping is recorded only when the application is
                                    // found. RemoveApplication can clear the forward entry only
                                    // for names recorded this way.
                                    if (m_appNameToCmoHash.TryGetValue(commonAppName, out appCmo) == true)
                                    {
                                        // store a mapping of the commonAppUid to Mf ID
                                        m_commonAppUidToMfAppName[appCmo.CommonAppUID] = name;

                                        return appCmo;
                                    }

                                }
                            }
                        }
                    }

                }
            }
            catch (Exception e)
            {
                // Service or parsing failures are logged and end in null, the same result as "not
                // found".
                KbTrace.WriteLine("Error performing conversion of MF APP UID to common APP UID");
                KbTrace.WriteLine("App Alert MF UID Name: {0}", name);
                KbTrace.Exception(e);

            }
            return null;
        }

        internal CmoTypes.Zone.Cmo GetZoneCmoByName(string name)
        {
            CmoTypes.Zone.Cmo zoneCmo = null;
            m_zoneNameToCmoHash.TryGetValue(name, out zoneCmo);
            return zoneCmo;
        }

        internal Obrotro.CMI.KnowledgeBaseExtension.CmoTypes.Server.CollectionOfCmo ServersInFarm
        {
            get { return m_serversInFarm; }
        }

        internal Obrotro.CMI.KnowledgeBaseExtension.CmoTypes.Application.CollectionOfCmo ApplicationsInFarm
        {
            get { return m_applicationsInFarm; }
        }

        internal Obrotro.CMI.KnowledgeBaseExtension.CmoTypes.Zone.CollectionOfCmo ZonesInFarm
        {
            get { return m_zonesInFarm; }
        }

        /// <summary>
        /// Expects "TYPE:name". The type is matched case-insensitively, and the name keeps its
        /// case. For example, "psapp:F1:1234" gives type "PSAPP" and name "F1:1234". "FARM:" with
        /// any name returns this lookup's farm. An unknown type or a string with no colon returns
        /// null.
        /// </summary>
        internal ICmo GetCmoByObjectString(string objectString)
        {
            int index = objectString.IndexOf(':');
            if (index <= -1)
            {
                return null;
            }
            if (index < objectString.Length)
            {
                // There are several types of refereces to published app.
                // 1) All Alerts with app context will use refernce of the form PSAPP:servername:MFAPPUID
                // 2) Users would be used to using MF App UIDs and hence they would need to specify the app operand
                // in the same form (see case 1 above and how the alert is formed).
                // Both need conversion from MF App UID to Common App UID in GetAppCmoByName.

                string type = objectString.Substring(0, index).ToUpper();
                string name = objectString.Substring(index + 1);
                if (type == "PSSERVER")
                {
                    // Servers are looked up by bare name ("PSSERVER:SRV1"). Zones need the farm
                    // prefix ("PSZONE:F1:Z1").
                    return GetServerCmoByName(name);
                }
                else if (type == "PSZONE")
                {
                    return GetZoneCmoByName(name);
                }
                else if (type == "PSAPP")
                {
                    return GetAppCmoByName(name);
                }
                else if (type == "FARM")
                {
                    return m_farm;
                }
                
            }

            return null;
        }

        /// <summary>
        /// Removes the Server Cmo from the lookup tables, if there is no Server CMO like this one (i.e. when we remove 
        ///		the server from the farm)
        /// </summary>
        /// <param name="server">The server that must be purged from the collections</param>
        internal void RemoveServer(CmoTypes.Server.Cmo server)
        {
            // CollectionBase throws ArgumentException when removing an item that is not in the
            // list, hence the Contains check.
            if (true == m_serversInFarm.Contains(server))
            {
                m_serversInFarm.Remove(server);
            }

            // This removes whatever is registered under the name, even if it is a different
            // instance from server.
            if (true == m_serverNameToCmoHash.ContainsKey(server.Name))
            {
                m_serverNameToCmoHash.Remove(server.Name);
            }
        }

        /// <summary>
        ///	Removes the Application Cmo from the lookup tables, if there is no Application CMO like this one (i.e. when we remove 
        ///		the application from the farm)
        /// </summary>
        /// <param name="app">The application that must be purged from the collections</param>
        internal void RemoveApplication(CmoTypes.Application.Cmo app)
        {
            if (true == m_applicationsInFarm.Contains(app))
            {
                m_applicationsInFarm.Remove(app);
            }

            // The key must be rebuilt exactly as AddObject builds it, or the entry is left behind.
            string key = m_farm.Name + ":" + app.CommonAppUID;
            if (m_appNameToCmoHash.ContainsKey(key) == true)
            {
                m_appNameToCmoHash.Remove(key);
            }

            // reset the conversion tables so that a later application reusing the same name
            // is not resolved to this removed application.
            if (m_commonAppUidToMfAppName.ContainsKey(app.CommonAppUID) == true)
            {
                // The reverse entry is dropped only together with its forward entry.
                if (m_MfAppNameToCommonAppName.ContainsKey( m_commonAppUidToMfAppName[app.CommonAppUID])== true)
                {
                    m_MfAppNameToCommonAppName.Remove(m_commonAppUidToMfAppName[app.CommonAppUID]);
                    m_commonAppUidToMfAppName.Remove(app.CommonAppUID);
                }
            }
        }

        /// <summary>
        ///	Removes the Zone CMO from the lookup tables, if there is no Zone CMO like this one (i.e. when we remove
        ///		the zone from the farm
        /// </summary>
        /// <param name="zone">The zone that must be purged from the collections</param>
        internal void RemoveZone(CmoTypes.Zone.Cmo zone)
        {
            if (true == m_zonesInFarm.Contains(zone))
            {
                m_zonesInFarm.Remove(zone);
            }

            // Same "farm:zone" key form as AddObject. Any other form leaves the table entry in
            // place.
            string key = m_farm.Name + ":" + zone.Name;
            if (true == m_zoneNameToCmoHash.ContainsKey(key))
            {
                m_zoneNameToCmoHash.Remove(key);
            }
        }
    }
}
