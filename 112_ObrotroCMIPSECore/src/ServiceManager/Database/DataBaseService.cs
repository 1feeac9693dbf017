using Obrotro.CMI.PSE.Core.Interfaces;

namespace Obrotro.CMI.PSE.Core.ServiceManager.Database
{
    #region DB Service

    public class DataBaseService : ServiceBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DataBaseService"/> class.
        /// </summary>
        public DataBaseService()
        {
        }

        protected override bool InitializeServiceImp()
        {
            // Nothing to set up, so initialisation always reports success and Initialized handlers
            // always see Successful as true.
            return true;
        }

        protected override void UnloadServiceImp()
        {
        }

        #region DB Configuration

        /// <summary>
        /// Gets the DB configuration.
        /// </summary>
        /// <param name="info">The info.</param>
        /// <returns></returns>
        public DBConfiguration GetDBConfiguration(IConfigurationLoggingInfo info)
        {
            // Each call builds a new configuration object, and the service caches nothing.
            return new DBConfiguration(info);
        }

        /// <summary>
        /// Gets the DB configuration.
        /// </summary>
        /// <returns></returns>
        public DBConfiguration GetDBConfiguration()
        {
            return new DBConfiguration();
        }

        #endregion
    }

    #endregion
}
