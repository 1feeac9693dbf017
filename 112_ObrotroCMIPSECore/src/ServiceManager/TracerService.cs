using System.Diagnostics.CodeAnalysis;
using Obrotro.Diagnostics;

namespace Obrotro.CMI.PSE.Core.ServiceManager
{
    /// <summary>
    /// Generic trace service used for all types of modules.
    /// Allows you to log main/general, performance or discovery trace messages.
    /// </summary>
    public class TracerService : ServiceBase
    {
        /// <summary>
        /// Constructor of the service
        /// </summary>
        public TracerService()
        {
            // All three modules are created here rather than in InitializeServiceImp, so the
            // properties are non-null as soon as the service is constructed.
            Main = CdfModuleFactory.MainTrace();
            Performance = CdfModuleFactory.PerformanceTrace();
            Discovery = CdfModuleFactory.DiscoveryTrace();
        }

        #region ServiceBase extension members
        /// <summary>
        /// ServiceBase extension implementation
        /// </summary>
        /// <returns>Initialisation result</returns>
        protected override bool InitializeServiceImp() 
            { return true; }

        /// <summary>
        /// ServiceBase extension implementation
        /// </summary>
        protected override void UnloadServiceImp() { }
        #endregion

        /// <summary>
        /// Property to access main trace module
        /// </summary>
        public ITrace Main
        {
            get
            {
                return m_main;
            }
            // Setters are internal, so code in this assembly can swap in another ITrace, such as
            // SystemTrace. Outside callers can only read.
            internal set
            {
                m_main = value;
            }
        }

        /// <summary>
        /// Member variable to hold main tracing module
        /// </summary>
        ITrace m_main;

        /// <summary>
        /// Property to access performance trace module
        /// </summary>
        public ITrace Performance
        {
            get
            {
                return m_performance;
            }
            internal set
            {
                m_performance = value;
            }
        }

        /// <summary>
        /// Member variable to hold performance tracing module
        /// </summary>
        ITrace m_performance;

        /// <summary>
        /// Property to access discovery trace module
        /// </summary>
        public ITrace Discovery
        {
            get
            {
                return m_discovery;
            }
            internal set
            {
                m_discovery = value;
            }
        }

        /// <summary>
        /// Member variable to hold discovery tracing module
        /// </summary>
        ITrace m_discovery;
    }
}
