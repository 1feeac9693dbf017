using System;
using System.Collections;
using System.Security.Cryptography;

namespace Obrotro.ObtaNo.Licensing
{
    /// <summary>
    /// This class provides a means of monitoring the state of the 
    /// license state for a MSG deployment.
    /// </summary>
    public class LicenseStateMonitor
    {
        #region DATA

        /// <summary>
        /// This is the key for the symetric encrypted data to be saved 
        /// in a repository. This should be Singletone or shared object 
        /// between different session instances to avoid creation different
        /// keys for different instances.
        /// </summary>
        private string _hashKey = string.Empty;
        /// <summary>
        /// Compared only for equality with the stored state hash. A match, together with the reload
        /// setting, triggers regeneration of defaults.
        /// </summary>
        private const string k_DEFAULT_UPGRADE_HASH_VALUE = "Erf34u17yUsRv";
        /// <summary>
        /// Defaults applied by CreateDefaultHashes: a 30-day window, In_Violation at 7 breach days,
        /// and 14 grace days.
        /// </summary>
        private const int k_DEFAULT_PERIOD_VALUE = 30;
        private const int k_DEFAULT_MAXCOUNT_VALUE = 7;
        private const int k_DEFAULT_GRACE_PERIOD = 14;
        private string _licStateHash = string.Empty;

        // Period in days over which license breaches are evaluated.
        private int _period = 0;

        // Maxium number of days that a consecutive number of license breaches
        // can span before a customer is considered in violation.
        private int _maxDays = 0;

        // Total number of license breaches recorded in the audit.
        private int _violationCount = 0;
        private DateTime _startDate = new DateTime();
        private DateTime _endDate = new DateTime();
        /// <summary>
        /// Stays null until ParseLicenseStateHash or CreateDefaultHashes fills it. Every
        /// constructor either reaches one of them or throws.
        /// </summary>
        private ArrayList _recordTable = null;
        private int _gracePeriod = 0;
        private bool _readOnly;

        /// <summary>
        /// current state of the license being monitored.
        /// </summary>
        private LicenseState _licenseState = LicenseState.In_Compliance;

        /// <summary>
        /// Connection string to the database.
        /// </summary>
        string _connectionString = string.Empty;
        /// <summary>
        /// Holds the raw last field of the stored state. SaveLicenseHash always writes the grace
        /// period there.
        /// </summary>
        string _flags = string.Empty;
        private object _lockObject = new object();
        const string k_LICENSING_CONFIG_CATEGORY = "State Configuration";
        const string k_LICENSING_CONFIG_KEY = "LPEStateHash";
        const string k_SECURITY_CONFIG_CATEGORY = "Security Hash Configuration";
        const string k_SECURITY_CONFIG_KEY = "SpectLicenseHash";
        /// <summary>
        /// Field positions in the decrypted state after splitting on '$'. SaveLicenseHash writes
        /// them in this order, e.g. "30$7$2$&lt;start&gt;$&lt;end&gt;$&lt;day&gt;;&lt;day&gt;;$14",
        /// and parsing requires exactly seven fields.
        /// </summary>
        const int k_PERIOD = 0;
        const int k_MAXCOUNT = 1;
        const int k_BREACHCOUNT = 2;
        const int k_START_DATE = 3;
        const int k_END_DATE = 4;
        const int k_BREACH_RECORD = 5;
        const int k_FLAGS = 6;
        const int k_DATE_POS = 0;
        const int k_COUNT_POS = 1;
        const char k_HASH_DELIMITER = '$';
        const char k_RECORD_DELIMITER = '|';
        const char k_DATE_DELIMITER = ';';
        #endregion  DATA

        #region CONSTRUCTORS
        /// <summary>
        /// Default constructor which will connect to whichever SQL server
        /// is currently configured for the component.
        /// </summary>
        public LicenseStateMonitor()
        {
            this._readOnly = false;
            this.InitializeMonitor();
        }

        /// <summary>
        /// This constructor accepts a connection string, which it will
        /// use to connect to a database for reading and writing 
        /// the license state.
        /// </summary>
        /// <param name="ConnectionString">Connection string to the database.</param>
        public LicenseStateMonitor(string ConnectionString)
        {
            this._readOnly = false;
            this._connectionString = ConnectionString;
            InitializeMonitor();
        }

        /// <summary>
        /// This constructor allows the caller to specify
        /// a readonly flag, which will cause the monitor
        /// to not attempt to write results to the 
        /// database. (Useful for when we're doing 
        /// inquiries from within a non-"master" server
        /// for example.
        /// </summary>
        /// <param name="ReadOnly">True to avoid writing to the database.</param>

        public LicenseStateMonitor(bool ReadOnly)
        {
            this._readOnly = ReadOnly;
            InitializeMonitor();
        }

        /// <summary>
        /// Allows user to specify a read only flag and
        /// a connection string. Read only will cause the
        /// monitor to not attempt to write results to
        /// the database. Connection string identifies
        /// which database will be used for the read
        /// only mode.
        /// </summary>
        /// <param name="ConnectionString">Connection string to the database.</param>
        /// <param name="ReadOnly">True to avoid writing to the database.</param>
        public LicenseStateMonitor(string ConnectionString, bool ReadOnly)
        {
            this._readOnly = ReadOnly;
            this._connectionString = ConnectionString;
            this.InitializeMonitor();
        }

        #endregion CONSTRUCTORS

        #region CLASS_METHODS

        /// <summary>
        /// This method initialize the license monitor from
        /// the current configuration database.
        /// </summary>
        private void InitializeMonitor()
        {
            Obrotro.ObtaNo.Configuration.DBConfig config = new Obrotro.ObtaNo.Configuration.DBConfig(_connectionString);

            // First, get the licensing state hash
            _licStateHash = config.GetMultipartValue(k_LICENSING_CONFIG_CATEGORY, k_LICENSING_CONFIG_KEY);

            // An absent state is fatal. Defaults are created only for the upgrade marker, never
            // for a missing value.
            if (string.IsNullOrEmpty(this._licStateHash))
            {
                throw new System.Exception("Missing licensing state hash key");
            }

            // Next, check if this is an upgrade case by checking for the default
            // hash value we're expecting.
            if (this._licStateHash == k_DEFAULT_UPGRADE_HASH_VALUE)
            {
                // Regeneration needs both the marker and this setting. With the marker but no
                // reload setting, the marker string itself goes on to be decrypted and parsed.
                bool needsReload = config.GetValue("Spectacle Configuration", "RS_NEEDS_RELOAD") == "True";
                // If our shared setting says that this file needs to be re-generated,
                // set the defaults. 
                if (needsReload)
                {
                    // Must run before the key is read below: it stores a fresh key and re-encrypts
                    // the state with it, so the read and the parse then use the matching pair.
                    this.CreateDefaultHashes();
                }
            }

            // Finally, create the hash key for decryption
            _hashKey = config.GetValue(k_SECURITY_CONFIG_CATEGORY, k_SECURITY_CONFIG_KEY);

            if (string.IsNullOrEmpty(this._hashKey))
            {
                throw new System.Exception("Missing license hash key");
            }


            // We've done our primary initialization, now just initialize
            // license state.
            if (!ParseLicenseStateHash())
            {
                // Any state that does not split into exactly seven fields ends construction here.
                throw new System.Exception("Invalid or corrupt license state hash key");
            }

        }

        /// <summary>
        /// Set the date range for the current period.
        /// </summary>
        private void SetRangeDates()
        {
            // The window is inclusive at both ends and spans _period + 1 UTC calendar days. With a
            // period of 30 and today on day 31 of a month, the start is day 1.
            _endDate = System.DateTime.UtcNow.Date;
            _startDate = _endDate.AddDays(_period * -1);
        }

        /// <summary>
        /// This is the main method interface for the license state monitor.
        /// This method accepts a date string, which it uses to keep track
        /// of the number of breaches in the system for all times within 
        /// the current evaluation period. The time is kept in the format of 
        /// "yyyymmdd", and the calls are resilient to repeated calls - the
        /// license monitor will keep track of the total number of unique 
        /// dates that this method is called with, so this method can be 
        /// called multiple times without generating multiple license 
        /// violations, as long as only different days are specified.
        /// </summary>
        /// <param name="TimeStamp">Date stamp in the format of "yyyymmdd".</param>
        public void AddBreach(string TimeStamp)
        {
            // First, lock this instance - we're going to be fiddling with the
            // hash table here, and we don't want to cause a problem with the 
            // thread safety.
            lock (this._lockObject)
            {
                // Make sure our start and end dates are correctly aligned before
                // we attempt to validate the new breach
                SetRangeDates();

                //Start by creating a datetime object from the supplied date
                DateTime breachDate = this.BuildDate(TimeStamp);

                // Let's make sure that this record is actually within the current
                // evaluation period. We'll also ignore this date if it's already
                // present in the list of violations. 
                if (((System.DateTime.Compare(breachDate, this._startDate) >= 0) &&
                    (System.DateTime.Compare(breachDate, this._endDate) <= 0)) &&
                    !this._recordTable.Contains(TimeStamp))
                {
                    // Date falls within the current window, so let's record it in the table
                    this._recordTable.Add(TimeStamp);

                    // After we record this breach, update the violation count and set our
                    // license state.
                    this._violationCount = this._recordTable.Count;
                    // The count was just taken from the table, so the state reflects the new day
                    // before it is saved.
                    this.SetLicenseState();

                    // Sets the flag to "1" for every newly recorded day, even when the state is
                    // only Warning. Nothing in this class clears it.
                    this.SetViolationFlag();
                    // Save the new hash
                    this.SaveLicenseHash();
                }
            }

        }
        #endregion CLASS_METHODS

        #region PROPERTIES

        /// <summary>
        /// Get the current state of the license monitor. 
        /// </summary>
        public LicenseState CurrentLicenseState { get { return _licenseState; } }

        /// <summary>
        /// Get the period for license monitoring.
        /// </summary>
        public int Period { get { return _period; } }

        /// <summary>
        /// Gets the maximum number of days allowed before a violation.
        /// </summary>
        public int MaxDays { get { return _maxDays; } }

        /// <summary>
        /// Gets the current number of violation days within the current
        /// window.
        /// </summary>
        public int ViolationDayCount
        {
            get
            {
                int returnValue;
                // AddBreach does not remove days that have aged out of the window; only loading
                // the state filters them. So this count can include older days until the next
                // load.
                returnValue = this._recordTable.Count;
                return returnValue;
            }
        }

        /// <summary>
        /// Returns the starting date for the current window.
        /// </summary>
        public DateTime PeriodStartDate { get { return this._startDate; } }

        /// <summary>
        /// Returns the ending date for the current window.
        /// </summary>
        public DateTime PeriodEndDate { get { return this._endDate; } }

        /// <summary>
        /// Returns a copy of the ArrayList that maintains the violation records
        /// for the current window.
        /// </summary>
        public ArrayList ViolationRecord { get { return (ArrayList)this._recordTable.Clone(); } }

        /// <summary>
        /// Returns the flags stored with the license state.
        /// </summary>
        public string Flags { get { return _flags; } }

        /// <summary>
        /// Returns the grace period associated with the license.
        /// </summary>
        public int GracePeriod { get { return _gracePeriod; } }
        #endregion PROPERTIES


        #region PRIVATE_METHODS

        /// <summary>
        /// This method uses the RC2 cryptography to decrypt a hashed string.
        /// </summary>
        /// <param name="encrypted">Hashed string to decrypt.</param>
        /// <param name="hashKey">Key to be used for decryption.</param>
        /// <returns>Unencrypted string text.</returns>
        private string DecryptString(string encrypted, string hashKey)
        {
            // The second argument is true for both encryption and decryption. The two must use the
            // same key and settings for stored state to read back.
            Obrotro.ObtaNo.Security.RC2Cryptor cryptor = 
                new Obrotro.ObtaNo.Security.RC2Cryptor(hashKey,true);
            return cryptor.Decrypt(encrypted);
        }



        /// <summary>
        /// This method uses the RC2 cryptography to encrypt a plaintext string.
        /// </summary>
        /// <param name="unencrypted">String to encrypt.</param>
        /// <param name="hashKey">Key to be used for encryption.</param>
        /// <returns>Encrypted string.</returns>
        private string EncryptString(string unencrypted, string hashKey)
        {
            Obrotro.ObtaNo.Security.RC2Cryptor cryptor = 
                new Obrotro.ObtaNo.Security.RC2Cryptor(hashKey, true);
            return cryptor.Encrypt(unencrypted);

        }

        /// <summary>
        /// This function takes a formatted date string "yyyymmdd" and returns a valid 
        /// datetime instance.
        /// </summary>
        /// <param name="dateString">"yyyymmdd"</param>
        /// <returns>Datetime</returns>
        public DateTime BuildDate(string dateString) 
        {
            // Needs at least eight characters laid out as yyyymmdd. A shorter string throws
            // ArgumentOutOfRangeException, non-digits throw FormatException, and an impossible
            // date throws ArgumentOutOfRangeException. Anything after the eighth character is
            // ignored.
            int year = Convert.ToInt32(dateString.Substring(0, 4));
            int month = Convert.ToInt32(dateString.Substring(4, 2));
            int day = Convert.ToInt32(dateString.Substring(6, 2));

            return new DateTime(year, month, day);
        }

        /// <summary>
        /// Converts the .NET date format into the string format 
        /// used by the LPE.
        /// </summary>
        /// <param name="thisDate">Date to convert.</param>
        /// <returns>Date string in the format "yyyymmdd".</returns>
        public string BuildDateString(DateTime thisDate) {
            string year, month, day;
            year = thisDate.Year.ToString();
            // Month and day are zero-padded so that, e.g., the fifth of March gives yyyy0305, the
            // eight-character form BuildDate reads back.
            month = thisDate.Month.ToString().PadLeft(2, '0');
            day = thisDate.Day.ToString().PadLeft(2, '0');
            return year + month + day;
        }

        /// <summary>
        /// This method will update the license state based on the current
        /// violation count.
        /// </summary>
        private void SetLicenseState()
        {
            // With _maxDays of 7: 0 days is In_Compliance, 1 to 6 days is Warning, and 7 or more
            // is In_Violation. If _maxDays is 0 or less, any positive count is In_Violation.
            if (this._violationCount == 0)
            {
                _licenseState = LicenseState.In_Compliance;
            }
            else if (this._violationCount > 0 && this._violationCount < this._maxDays)
            {
                _licenseState = LicenseState.Warning;
            }
            else if (this._violationCount >= this._maxDays)
            {
                _licenseState = LicenseState.In_Violation;
            }
        }

        /// <summary>
        /// This method is used for creating the default license 
        /// hash key content.
        /// </summary>
        private void CreateDefaultHashes()
        {
            // Instantiate a new dbconfig file, which we'll use
            // for rewriting the hash value
            Obrotro.ObtaNo.Configuration.DBConfig config = 
                new Obrotro.ObtaNo.Configuration.DBConfig(this._connectionString);


            // Replaces the settings and empties the record, so any breach days held before are
            // discarded.
            _period = k_DEFAULT_PERIOD_VALUE;
            _maxDays = k_DEFAULT_MAXCOUNT_VALUE;
            _gracePeriod = k_DEFAULT_GRACE_PERIOD;
            _recordTable = new ArrayList();
            this.SetRangeDates();

            // The new key is stored before the state is saved, so the state is encrypted with the
            // key that will be read back.
            string newKey = this.GenHashKey();
            this._hashKey = newKey;
            config.SetValue(k_SECURITY_CONFIG_CATEGORY,
                k_SECURITY_CONFIG_KEY,
                newKey);
            this.SaveLicenseHash();
            this.SetLicenseState();

        }

        /// <summary>
        /// This method parses the data out of the license hash table.
        /// </summary>
        /// <returns>True if successful.</returns>
        private bool ParseLicenseStateHash()
        {
            bool returnValue = false;
            string unencrypted = DecryptString(this._licStateHash, this._hashKey);

            string[] hashValues = unencrypted.Split(k_HASH_DELIMITER);
            // First, check that the file has all the values that we 
            // expect.
            if (hashValues.Length == 7)
            {
                // Convert.ToInt32 throws on non-numeric text, so a damaged numeric field fails
                // construction with an exception rather than a false return.
                _period = Convert.ToInt32(hashValues[k_PERIOD]);
                _maxDays = Convert.ToInt32(hashValues[k_MAXCOUNT]);
                _startDate = this.BuildDate(hashValues[k_START_DATE]);
                _endDate = this.BuildDate(hashValues[k_END_DATE]);
                _flags = hashValues[k_FLAGS].ToString();
                // The last field is the grace period. Non-numeric text falls back to 14 days,
                // while _flags keeps the raw text.
                if (!int.TryParse(hashValues[k_FLAGS].ToString(), out _gracePeriod))
                    _gracePeriod = k_DEFAULT_GRACE_PERIOD;
                string recordString = hashValues[k_BREACH_RECORD];
                _recordTable = this.BuildRecordTable(recordString);
                // The stored breach count field is never read. The count is recomputed from the
                // days still inside the window.
                _violationCount = _recordTable.Count;
                SetLicenseState();

                // Read-only monitors never write the state back here.
                if (!_readOnly)
                {
                    if (_endDate.Date < System.DateTime.Now.Date)
                    {
                        SaveLicenseHash();
                    }
                }

                returnValue = true;
            }

            return returnValue;
        }

        /// <summary>
        /// This function will take a string generated by the LPE and turn it into a
        /// hashed license table.
        /// </summary>
        /// <param name="recordString">Formatted date string with ';' delimited dates.ex. (20050218;20060226).</param>
        /// <returns>ArrayList of valid date strings.</returns>
        private ArrayList BuildRecordTable(string recordString)
        {
            ArrayList list = new ArrayList();
            // Resets the window to today before filtering, which overwrites the start and end
            // dates just parsed. A malformed entry throws from BuildDate.
            this.SetRangeDates();
            string[] recordArray = recordString.Split(k_DATE_DELIMITER);
            foreach (string record in recordArray)
            {
                // The trailing ';' written by SaveLicenseHash leaves an empty last entry, which is
                // skipped here.
                if (!string.IsNullOrEmpty(record))
                {
                    DateTime recordDate = this.BuildDate(record);
                    if ((System.DateTime.Compare(recordDate, this._startDate) >= 0) &&
                        (System.DateTime.Compare(recordDate, this._endDate) <= 0))
                    {
                        list.Add(record);
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// Take the current license state and save it to the configuration
        /// database as a hashed token.
        /// </summary>
        private void SaveLicenseHash()
        {
            // Instantiate a new dbconfig file, which we'll use
            // for rewriting the hash value
            Obrotro.ObtaNo.Configuration.DBConfig config = new Obrotro.ObtaNo.Configuration.DBConfig(this._connectionString);
            System.Text.StringBuilder hash = new System.Text.StringBuilder();
            System.Text.StringBuilder dateString = new System.Text.StringBuilder();

            for (int ix = 0; ix < this._recordTable.Count; ix++)
            {
                string tempString = this._recordTable[ix].ToString();
                // Each day is followed by ';', so the record field ends in ';' unless the table is
                // empty.
                dateString.Append(tempString + k_DATE_DELIMITER);
            }

            this._violationCount = this._recordTable.Count;

            hash.Append(this._period.ToString() + k_HASH_DELIMITER);
            hash.Append(this._maxDays.ToString() + k_HASH_DELIMITER);
            hash.Append(this._violationCount.ToString() + k_HASH_DELIMITER);
            hash.Append(this.BuildDateString(this._startDate) + k_HASH_DELIMITER);
            hash.Append(this.BuildDateString(this._endDate) + k_HASH_DELIMITER);
            hash.Append(dateString.ToString() + k_HASH_DELIMITER);
            // The last field is always replaced by the grace period, so any other text loaded into
            // _flags is not kept.
            this._flags = _gracePeriod.ToString();
            hash.Append(this._flags);
            
            // _licStateHash is kept identical to the value written to the database.
            _licStateHash = EncryptString(hash.ToString(), this._hashKey);
            config.SetMultipartValue(k_LICENSING_CONFIG_CATEGORY,
                k_LICENSING_CONFIG_KEY,
                this._licStateHash);           
        }

        /// <summary>
        /// Generate a hash key to be used for the generation of the hashed license info.
        /// </summary>
        /// <returns>Hashkey (string).</returns>
        private string GenHashKey()
        {
            int hashType;
            int asciiCode = 0;
            System.Text.StringBuilder hashKey = new System.Text.StringBuilder();
            using (RandomNumberGenerator rndNumber = RandomNumberGenerator.Create())
            {
                // We're going to use a 16-char hash key
                for (int ix = 0; ix < 16; ix++)
                {

                    // NextRandom excludes its upper bound, so this yields 1 to 3: digit, upper
                    // case or lower case with equal odds. A character from that class is then
                    // picked.
                    hashType = NextRandom(rndNumber, 1, 4);

                    switch (hashType)
                    {
                        case 1:
                            // number between 0-9
                            asciiCode = NextRandom(rndNumber, 48, 58);
                            break;
                        case 2:
                            // Upper letter between A-Z
                            asciiCode = NextRandom(rndNumber, 65, 91);
                            break;
                        case 3:
                            // Lower case letter between a-z
                            asciiCode = NextRandom(rndNumber, 97, 123);
                            break;
                    }

                    hashKey.Append(Convert.ToChar(asciiCode));
                }
            }

            return hashKey.ToString();
        }

        /// <summary>
        /// Returns a cryptographically random integer in the range [minValue, maxValue).
        /// </summary>
        private static int NextRandom(RandomNumberGenerator rng, int minValue, int maxValue)
        {
            byte[] buffer = new byte[4];
            rng.GetBytes(buffer);
            uint value = BitConverter.ToUInt32(buffer, 0);
            // maxValue must exceed minValue, or the modulo divides by zero. For [48, 58) the size
            // is 10, so a value of 1234567 gives 48 + 7 = 55.
            return minValue + (int)(value % (uint)(maxValue - minValue));
        }

        /// <summary>
        /// Sets the license violation flag in the configuration database.
        /// </summary>
        private void SetViolationFlag()
        {
            Obrotro.ObtaNo.Configuration.DBConfig config = new Obrotro.ObtaNo.Configuration.DBConfig(this._connectionString);
            config.SetValue("Licensing", "CPSViolationFlag", "1");
        }
        #endregion PRIVATE_METHODS

        #region EXPORTED_TYPES
        /// <summary>
        /// License states.
        /// </summary>
        public enum LicenseState
        {
            /// <summary> No breaches registered. </summary>
            In_Compliance = 0,

            /// <summary>
            /// Breaches found, but count not exceeded.
            /// </summary>
            Warning,

            /// <summary>
            /// Breaches found resulting in license state 
            /// infringement. (Violation)
            /// </summary>
            In_Violation
        };

        #endregion EXPORTED_TYPES

    }

}
