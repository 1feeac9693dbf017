/*
 * Supplies the coclass lookup that ConnectionManager uses when it activates an interface over COM.
 * The static constructor fills a shared interface-to-class map once, before the type is first
 * used, and GetCoClass only reads it. An interface missing from the map yields null, which makes
 * the base class fall back to the redirection assembly with the default database path.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Remoting;
using ObrotroIMACOM;
using Obrotro.CpsSdk.Exceptions;
using ObrotroRADECOM;
using ObrotroCPSCOM;

namespace Obrotro.CpsSdk.Connections
{
    /// <summary>
    /// Connection Manager for the IMA, CPS and RADE COM interfaces
    /// </summary>
    internal class ImaCoreConnectionManager : ConnectionManager
    {
        /// <summary>
        /// Several interfaces share a coclass, for example IIMAServer and IIMAServer2 both create
        /// CIMAServerClass; Add throws on a duplicate key, so each interface can appear only once.
        /// </summary>
        protected static Dictionary<Type, Type> c_itfClassMap;

        static ImaCoreConnectionManager()
        {
            c_itfClassMap = new Dictionary<Type, Type>();
            c_itfClassMap.Add(typeof(IIMAEventQueue), typeof(CIMAEventQueueClass));
            c_itfClassMap.Add(typeof(IIMAServer), typeof(CIMAServerClass));
            c_itfClassMap.Add(typeof(IIMAServer2), typeof(CIMAServerClass));
            c_itfClassMap.Add(typeof(ICPSServer), typeof(CCPSServerClass));
            c_itfClassMap.Add(typeof(ICPSFarm), typeof(CCPSFarmClass));
            c_itfClassMap.Add(typeof(IIMAFarm), typeof(CIMAFarmClass));
            c_itfClassMap.Add(typeof(IIMAFarm2), typeof(CIMAFarmClass));
            c_itfClassMap.Add(typeof(ICPSSession), typeof(CCPSSessionClass));
            c_itfClassMap.Add(typeof(IRADESession), typeof(CRADESessionClass));
            c_itfClassMap.Add(typeof(IRADEServer), typeof(CRADEServerClass));
            c_itfClassMap.Add(typeof(IRADEFarm), typeof(CRADEFarmClass));
            c_itfClassMap.Add(typeof(IRADEApplication), typeof(CRADEApplicationClass));
            c_itfClassMap.Add(typeof(IIMAFolder), typeof(CIMAFolderClass));
            c_itfClassMap.Add(typeof(IIMAApplication), typeof(CIMAApplicationClass));
            c_itfClassMap.Add(typeof(ICPSApplication), typeof(CCPSApplicationClass));
            c_itfClassMap.Add(typeof(IIMAAdmin), typeof(CIMAAdminClass));
            c_itfClassMap.Add(typeof(IIMAFile), typeof(CIMAFileClass));
            c_itfClassMap.Add(typeof(IIMAFile2), typeof(CIMAFileClass));
        }

        #region Construction/Related methods
        /// <summary>
        /// Without credentials the base class activates COM objects through the plain
        /// CoCreateInstance call.
        /// </summary>
        internal ImaCoreConnectionManager(FarmConnection farmConnection, string serverName)
            : base(farmConnection, serverName)
        {
        }

        internal ImaCoreConnectionManager(FarmConnection farmConnection, string serverName, Credentials creds)
            : base(farmConnection, serverName, creds)
        {

        }
        #endregion

        #region ConnectionManager overrides

        protected override Type GetCoClass(Type itfType)
        {
            Type comType = null;
            // TryGetValue leaves comType null when the interface is not in the map.
            c_itfClassMap.TryGetValue(itfType, out comType);
            return comType;
        }
        #endregion

    }
}
