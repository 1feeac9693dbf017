using System;
using System.Collections.Generic;
using System.Security;
using Obrotro.CpsSdk;
using RMCOMPIA;
using SMACOMPIA;

namespace Obrotro.CpsSdk.Connections
{
    /// <summary>
    /// Internal class. A connection manager for the RM Scripting API. Maintains
    /// connections to RM sub-systems.
    /// </summary>
    internal class RmConnectionManager : ConnectionManager
    {
        /// <summary>
        /// Maps each interop interface type to the coclass that implements it. The static
        /// constructor fills it once and it is only read afterwards.
        /// </summary>
        protected static Dictionary<System.Type, System.Type> c_itfClassMap;

        #region Constructor
        /// <summary>
        /// Adding a duplicate interface key throws ArgumentException. That would surface as a
        /// TypeInitializationException the first time the class is used.
        /// </summary>
        static RmConnectionManager()
        {
            c_itfClassMap = new Dictionary<System.Type,System.Type>();
            c_itfClassMap.Add(typeof(IRMAnalysisComSal1Interop),
                typeof(CRMAnalysisComSal1InteropClass));
            c_itfClassMap.Add(typeof(IMonitorSubsystemSAL7Interop),
                typeof(CMonitorSubsystemSAL7InteropClass));
            c_itfClassMap.Add(typeof(IAlertsHandlerSAL2Interop),
                typeof(CAlertsHandlerSAL2InteropClass));
            c_itfClassMap.Add(typeof(IMPSalInterop),
                typeof(CMPSalInteropClass));
            c_itfClassMap.Add(typeof(ISmaSal2Interop),
                typeof(CSmaSal2InteropClass));
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="farmConnection">A connection to a Farm, which 
        ///  provides information on a server within a Farm.</param>
        /// <param name="serverName">The server to connect to.</param>
        internal RmConnectionManager(
            FarmConnection farmConnection,
            string serverName)
            : base(farmConnection, serverName)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="farmConnection">A connection to a Farm, which 
        ///  provides information on a server within a Farm.</param>
        /// <param name="serverName">The server to connect to.</param>
        /// <param name="creds">The credentials to use to connect with.</param>
        internal RmConnectionManager(
            FarmConnection farmConnection,
            string serverName,
            Credentials creds)
            : base(farmConnection, serverName, creds)
        {
        }

        #endregion

        #region Protected methods
        protected override System.Type GetCoClass(Type itfType)
        {
            System.Type result = null;
            // An interface type missing from the map leaves result null, so callers receive null
            // rather than an exception.
            c_itfClassMap.TryGetValue(itfType, out result);
            return result;
        }

        #endregion
    }
}
