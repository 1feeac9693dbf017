using System;

namespace Obrotro.ObtaNo.Licensing
{
    /// <summary> 
    /// XenApp implementation of the Obrotro.ObtaNo.Licensing
    /// plugin.
    /// </summary>
    public sealed class XenAppLicenseManager
    {
        #region SINGLETON
        /// <summary>
        /// Interface to the singleton instance of the 
        /// XenAppLicenseManager.
        /// </summary>
        public static readonly XenAppLicenseManager Instance = new XenAppLicenseManager();

        /// <summary>
        /// Constructor is private for singleton implementation.
        /// </summary>
        private XenAppLicenseManager()
        {
            this._isInitialized = false;
        }
        #endregion SINGLETON

        #region INSTANCE_DATA
        /// <summary>
        /// Object containing license state.
        /// </summary>
        private LicenseStateMonitor _stateMonitor;

        /// <summary>
        /// Upon initialization this component will be set to true.
        /// </summary>
        private bool _isInitialized = false;

        /// <summary>
        /// Connection string to the database.
        /// </summary>
        string _connectionString = string.Empty;
        #endregion INSTANCE_DATA

        #region PUBLIC_INTERFACE
        /// <summary>
        /// Indicates whether the member initialize function has been called for the instance object.
        /// </summary>
        public bool IsInitialized { get { return this._isInitialized; } }

        /// <summary>
        /// Returns the grace period associated with the license.
        /// </summary>
        public int GracePeriod { get { return this._stateMonitor.GracePeriod; } }


        /// <summary>
        /// Customer specific initialization of the instance. This method must be called
        /// before the instance of the XenAppLicenseManager it's ready for use.
        /// </summary>
        public void Initialize(string ConnectionString,bool ReadOnly)
        {
            _connectionString = ConnectionString;
            // The monitor constructor reads and decrypts the stored state and throws if the state,
            // the key or the parsed fields are missing, so _isInitialized stays false after a
            // failed call.
            this._stateMonitor = new LicenseStateMonitor(ConnectionString, ReadOnly);
            this._isInitialized = true;
           
        }

        /// <summary>
        /// Returns the LicenseState for this system.
        /// </summary>
        /// <returns>LicenseState</returns>
        public LicenseStateMonitor.LicenseState LicenseState
        {
            // _stateMonitor is only created in Initialize, so reading this before Initialize
            // throws NullReferenceException.
            get { return this._stateMonitor.CurrentLicenseState; }
        }

        /// <summary>
        /// Register a license breach. After a license breach is registered, 
        /// the state of the license is recalculated and the new state is returned.
        /// </summary>
        /// <param name="breachDates">List of breaches to register. Tha dates to register
        /// should be delimited by a semicolon. e.g. "20070106; 20070107; 20070108"</param>
        /// <returns>LicenseState</returns>
        public LicenseStateMonitor.LicenseState RegisterLicenseBreach(string breachDates)
        {
            // An empty string is rejected with ArgumentNullException just as null is.
            if (string.IsNullOrEmpty(breachDates))
                throw new ArgumentNullException("breachDates");

            string[] breaches = breachDates.Split(';');
            foreach (string breach in breaches)
            {
                string sbreach = breach.Trim();
                // Blank entries, such as the one after a trailing ';' in "20070106;", are skipped.
                // AddBreach drops duplicate days and days outside the window.
                if (sbreach.Length > 0)
                {
                    _stateMonitor.AddBreach(sbreach);
                }
            }

            // The state is returned even when no day was recorded, so callers always get the
            // current value.
            return this._stateMonitor.CurrentLicenseState;
        }



        /// <summary>
        /// Removes any entries in breachDates list that are older than the 
        /// specified upgrade date and the current grace period.
        /// </summary>
        /// <param name="breachDates">Semicolon delimited list of breach dates.</param>
        /// <param name="upgradeFlag">Upgrade date as a UTC file time, or 0 if not set.</param>
        public string RemoveGracePeriodDates(string breachDates, long upgradeFlag)
        {
            System.Text.StringBuilder breaches;
            if (upgradeFlag == 0)
            {
                // If the upgradeFlag has not been set, just return the
                // date string that we were given without performing any modifications.
                // This handles the case where the record was previously created and
                // migrated to a prior version, which did not implement grace periods.
                breaches = new System.Text.StringBuilder(breachDates);
            }
            else
            {
                breaches = new System.Text.StringBuilder();

                // First of all, decide when the grace period started and ended.
                // Anything which falls under the grace period makes it through. Anything
                // else is not copied to the string we are building.
                System.DateTime upgradeDate = System.DateTime.FromFileTimeUtc(upgradeFlag);
                // Instance is the only object of this class because the constructor is private. If
                // the upgrade time is midnight on day 1 and the grace period is 14, the end is
                // midnight on day 15. A breach dated day 15 is dropped and one dated day 16 is
                // kept, because the compare below is strict.
                System.DateTime gracePeriodEndDate = upgradeDate.AddDays(XenAppLicenseManager.Instance.GracePeriod);

                // Kept entries are written back untrimmed, each followed by ';', so a non-empty
                // result always ends in ';'.
                string[] breachArray = breachDates.Split(';');
                foreach (string breach in breachArray)
                {
                    // If a date is not in the grace period, copy the breach data
                    // to the string being rebuilt.
                    if (breach.Trim() != string.Empty && (System.DateTime.Compare(Instance.BuildDate(breach), gracePeriodEndDate) > 0))
                    {
                        breaches.Append(breach + ";");
                    }
                } // End foreach
            }
            return breaches.ToString();
        }

        private System.DateTime BuildDate(string ViolationDate)
        {
            // Delegates to the monitor so both classes parse "yyyymmdd" the same way.
            return this._stateMonitor.BuildDate(ViolationDate);
        }


        #endregion PUBLIC_INTERFACE
    }
}
