using System;
using System.Collections.Specialized;
using System.Configuration;

namespace Obrotro.ObtaNo.Configuration {
    /// <summary>
    /// Manages the configuration settings for the whole Agentless Engine system. Manages
    /// retrieval of connection strings as well as the reading of key-value pairs
    /// </summary>
    public static class EsConfigurationManager {
        #region Fields

        private static IAppSettings s_appSettings;

        private static Exception s_initError;

        // This lock guarantees that the object is either fully initialized or not, even in the face of
        // multiple application threads trying to fetch that configuration object.
        private static object s_initLock;

        /// <summary>
        /// The order matters: the code compares states with &lt; Usable.
        /// </summary>
        private enum InitState {
            NotStarted,     // Initialization has not started yet
            Started,        // Initialization has started, but config exceptions are deferred to a later point
            Usable,		    // Initialization has reached a point where no further changes are necessary, but call 
                            // PrepareConfigurationSystem to ensure exceptions are thrown
            Completed		// Initialization is completed both from the perspective of this class, and its client	
        }
        private static InitState s_initState;

        #endregion

        #region Constructors

        /// <summary>
        ///  Static intializer - must initialize lock before anything else can be used
        /// </summary>
        static EsConfigurationManager() { 
            EsConfigurationManager.s_initState = InitState.NotStarted;
            s_initLock = new object();
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Provides access to the configuration settings for this application.
        /// </summary>
        /// <value>The associated <see cref="IAppSettings"/> instance.</value>
        public static IAppSettings AppSettings {
            get {
                PrepareConfigurationSystem();
                return s_appSettings;
            }
        }
        /// <summary>
        /// Retrieves a category of settings from the database
        /// </summary>
        /// <param name="category">Name of the category (Must not be null or empty)</param>
        /// <returns>The settings associated with that category.  Will not be null, but may be empty.</returns>
        public static NameValueCollection GetCategory(string category) {
            // Rejected before initialization, so a bad argument never triggers loading.
            if (String.IsNullOrEmpty(category))
                throw new ArgumentException("Category cannot be null or empty");
            PrepareConfigurationSystem();
            // No caching: every call builds a new repository and queries the database.
            return GetCategory(s_appSettings.ConnectionString, category);
        }

        internal static NameValueCollection GetCategory(string connectionString, string category) {
            ConfigurationRepository repo = ConfigurationRepository.CreateInstance(connectionString);
            return repo.GetCategory(category);
        }
        #endregion

        #region Initialization Methods

        private static void EnsureConfigurationSystem() {
            // We don't want client code executing in this method, because ASP.net assemblies are initialized
            // in this method, and it's generally safest to do that without executing client code (i.e. virtual methods),
            // since that can cause _recursive_ initialization of the very same assemblies being initialized.
            // (VSWhidbey 147795)
            lock (s_initLock) {
                // NotStarted and Started load again. Usable and Completed do not load, so a
                // failure is not retried until Refresh.
                if (s_initState < InitState.Usable) {
                    s_initState = InitState.Started;
                    try {
                        s_appSettings = new EsAppSettings();
                        s_initState = InitState.Usable;
                    } catch (Exception e) {
                        s_initError = e;
                        throw s_initError;
                    } finally {
                        // After a failure the state becomes Completed, and
                        // PrepareConfigurationSystem then rethrows the stored error on every
                        // access.
                        if (s_initState != InitState.Usable)
                            s_initState = InitState.Completed;
                    }
                }
            }
        }
        private static void PrepareConfigurationSystem() {
            // The state is read outside the lock. Only a state below Usable takes the lock.
            if (s_initState < InitState.Usable)
                EnsureConfigurationSystem();
            if (s_initError != null)
                throw s_initError;
        }
        #endregion

        //SetInstance may not be necessary, but method is included for compatibiilty with agent 
        public static void SetAppSettings(IAppSettings appSettings) {
            // Installs the given settings as final: no registry or database load happens, and any
            // earlier error is cleared.
            lock (s_initLock) {
                s_appSettings = appSettings;
                s_initError = null;
                s_initState = InitState.Completed;
            }
        }

        public static void Refresh() {
            // The next access loads everything again from the registry and the database.
            lock (s_initLock) {
                s_appSettings = null;
                s_initError = null;
                s_initState = InitState.NotStarted;
            }
        }
    }
}
