using System;
using System.Data.OleDb;
using System.Globalization;
using static global::ConfigurationLoggingReport.ConfigurationLogging;

namespace ConfigurationLoggingReport
{
    /// <summary>
    /// This is a helper class for the AdminLoggingClass.
    /// The LogDBConnection class handles all database interaction.
    /// </summary>
    internal class LogDBConnection
    {
        // private members
        internal OleDbConnection myConnection;
        /// <summary>
        /// connectToLDB sets both fields; after a failed connect or probe the connection is null.
        /// Every command must carry myTransaction.
        /// </summary>
        internal OleDbTransaction myTransaction;
        // public members

        /// <summary>
        ///  Enumeration type for error conditions.  Instance of this type is
        /// returned by FilterLogEntry.
        /// Use this to ensure FilterLogEntry returned success.
        /// </summary>
        public enum ConfigLogError
        {
            /// <summary>
            ///  Successful acquisition of ConfigLogEntryDetail array.
            /// </summary>
            success,
            /// <summary>
            ///  Failure during acquisition of configuration log entry.
            /// </summary>
            failure,
            /// <summary>
            ///  Failure connecting to database,
            /// </summary>
            failureConnectDB,
            /// <summary>
            ///  Failure to create database BEGIN TRANSACTION.
            /// </summary>
            failureBeginTransaction,
            /// <summary>
            ///  Failure executing SELECT statement.
            /// </summary>
            failureSelectStatement,
            /// <summary>
            ///  Failure executing stored procedure.
            /// </summary>
            failureStoredProcCall,
            /// <summary>
            ///  Insufficient version of database engine.
            /// </summary>
            failureVersion,
            /// <summary>
            ///  Insufficient version level of database engine to handle possibility of
            ///  versions of Obrotro logging stored procedures that have different indicies
            ///  into the return result sets.
            /// </summary>
            failureVersionLevel,
            /// <summary>
            ///  Logging database found to have no available schemas ...
            /// </summary>
			failureNoAvailableSchemas
        }

        // private constants
        private const string ObrotroLogPrefix = "CtxLog_";
        /// <summary>
        /// Each procedure name is owner prefix + ObrotroLogPrefix + this prefix + operation. With
        /// m_OwnerPrefix "dbo." that gives "dbo.CtxLog_AdminTask_GetLogEntries".
        /// </summary>
        private const string TableName_Prefix = "AdminTask_";
        private string default_connectString = "";

        // public statics, properties, etc...

        static public string ProviderVersionString
        {
            get { return m_DBProviderVersionString;  }
            set { m_DBProviderVersionString = value; }
        }

        static public Decimal ProviderVersion
        {
            get { return m_DBProviderVersion; }
            set { m_DBProviderVersion = value; }
        }

        static public Decimal ProviderVersionLevel
        {
            get { return m_DBProviderVersionLevel; }
            set { m_DBProviderVersionLevel = value; }
        }
        /// <summary>
        /// GetSICalled and GetASCalled are set to true on entry to GetSchemaInfo and
        /// GetAvailableSchemas; nothing in this class sets them back to false.
        /// </summary>
        static public bool GetSICalled = false;
        static public bool GetASCalled = false;
        static public bool InitAlreadyCalled = false;
        /// <summary>
        /// This is either empty, so procedure names are unqualified, or an owner name followed by a
        /// period, as set by GetSchemaInfo. Every Filter method and GetReferencesByIDs prefixes its
        /// procedure name with it.
        /// </summary>
        static public string               m_OwnerPrefix         = "";
        static public LogDatabaseType      m_DatabaseType        = LogDatabaseType.None;
        /// <summary>
        /// GetCounts builds its procedure name from the owner in this record, not from
        /// m_OwnerPrefix.
        /// </summary>
        static public SchemaInfoRec        m_SchemaInfo          = new SchemaInfoRec();
		/// <summary>
		/// After GetAvailableSchemas this holds one record per owner whose call succeeded. After a
		/// successful GetSchemaInfo it holds exactly one. Both methods clear it first.
		/// </summary>
		static public System.Collections.ArrayList  m_arrSchemaInfoRecs   = new System.Collections.ArrayList();
        /// <summary>
        /// Most methods reset this to success on entry and set it on failure. lastEx keeps the last
        /// exception caught, including the one from the SQL Server probe on an Oracle connection.
        /// </summary>
        static public ConfigLogError       lastDBError;
        static public Exception            lastEx;
        static public LDBDatabaseConnection  ui_SelectedDatabaseConnection;
        static public string               m_DBProviderVersionString;
        static public Decimal              m_DBProviderVersion;
        static public Decimal              m_DBProviderVersionLevel;
        
        // constructor
        internal LogDBConnection()
        {
            // The version statics are shared by all instances. Each new LogDBConnection sets them
            // back to zero and empty until GetProviderVersion runs again. m_DatabaseType and the
            // schema statics are left untouched.
            myConnection               = null;
            myTransaction              = null;
            m_DBProviderVersion        = (Decimal) 0;
            m_DBProviderVersionString  = "";
            m_DBProviderVersionLevel   = (Decimal) 0;
        }
        
        /// <summary>
        /// Initialize static variables before first use.
        /// </summary>
        public static void Init()
        {
            // The resets below run once per process; later calls return at once, so statics filled
            // by later queries are kept.
            if (InitAlreadyCalled)
            {
                return;
            }

            InitAlreadyCalled = true;
            System.Diagnostics.Trace.Write("In LogDBConnection.Init(): ");
            System.Diagnostics.Trace.WriteLine(" - INITIALIZING.");

            // With the prefix empty, procedure names resolve unqualified until GetSchemaInfo finds
            // an owner.
            m_OwnerPrefix  = "";
            lastEx         = null;
            m_DatabaseType = LogDatabaseType.None;
            m_SchemaInfo   = new SchemaInfoRec();
            m_arrSchemaInfoRecs             = new System.Collections.ArrayList();
            ui_SelectedDatabaseConnection    = null;
        }

        /// <summary>
        ///  Connect to an MS SQL database specified by connectString.
        /// Sets up a Transaction and saves the Connection and the Transaction
        /// to use in getting other connections and transactions.
        /// </summary>
        /// <param name="p_connectString">ADO connect string to use to access database.</param>
        /// <returns>success if connected, else the error, and sets lastDBError.</returns>
        internal ConfigLogError connectToLDB(string p_connectString)
        {
            ConfigLogError connError;
            string         tConnectString;

            lastDBError  = ConfigLogError.success;
            
            // A null string returns failureConnectDB while lastDBError, reset just above, stays
            // success.
            if (null == p_connectString)
            {
                System.Diagnostics.Trace.WriteLine("passed connection string is null.");
                return ConfigLogError.failureConnectDB;
            }
            tConnectString = p_connectString;
            // PLSQLRSet=1 lets the Oracle OLE DB provider return rowsets from PL/SQL stored
            // procedures. The Filter and Get methods read all their results through readers. It is
            // appended whatever the engine turns out to be.
            tConnectString += ";PLSQLRSet=1;";

            if (tConnectString.Length == 0) 
            {
                tConnectString = this.default_connectString;
            }

            try 
            {
                myConnection = new OleDbConnection(tConnectString);
                myConnection.Open();
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex);
                // After a failed Open, myConnection is null and the exception is in lastEx; no
                // transaction exists.
                myConnection = null;
                lastEx        = ex;
                lastDBError   = ConfigLogError.failureConnectDB;
                return lastDBError;
            }

            try
            {
                // Every later command joins this one transaction. OleDbCommand will not run on a
                // connection with a pending local transaction unless Command.Transaction is set to
                // that transaction, which is why each method assigns myTransaction.
                myTransaction = myConnection.BeginTransaction();
                if (null == myTransaction)
                {
                    // A null transaction is turned into an exception so both failure kinds share
                    // the cleanup below, which closes the opened connection.
                    throw new Exception();
                }

            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex);
                myConnection.Close();
                myConnection.Dispose();
                myConnection = null;
                lastEx       = ex;
                lastDBError  = ConfigLogError.failureBeginTransaction;
                return lastDBError;
            }

            // Version detection runs its queries inside the transaction, so it must come after
            // BeginTransaction. Its error code is passed back unchanged.
            connError = GetProviderVersion();
            if (connError != ConfigLogError.success)
            {
                return connError;
            }
           
            lastDBError = ConfigLogError.success;
            return lastDBError;
        }

        /// <summary>
        ///  Disconnect from the currently connected MS SQL database.
        /// Commits the transation and Closes the connection.
        /// </summary>
        /// <returns>Always success.</returns>
        internal ConfigLogError disconnFromLDB()
        {
            // Nothing is open: either connect was never called or a failed connect or probe
            // already closed the connection. There is then no transaction to commit.
            if (null == myConnection)
            {
                return ConfigLogError.success;
            }

            // disconnect from database
            myTransaction.Commit();
            // The commit ends the transaction before the connection is closed and released.
            myConnection.Close();
            myConnection.Dispose();

            return ConfigLogError.success;

        } // disconnFromLDB()

        /// <summary>
        ///  This function returns the database engine (SQL or Oracle)
        /// and the appropriate version of the database engine.
        /// </summary>
        /// <returns>Success or failure; sets lastDBError.</returns>
        internal ConfigLogError GetProviderVersion()
        {
            lastDBError = ConfigLogError.success;
 
            OleDbCommand      Cmd    = null;
            OleDbDataReader   reader = null;
            String            rawString;

            // Parsing uses en-US rules so that '.' is read as the decimal separator whatever the
            // user's locale.
            System.IFormatProvider provider = new CultureInfo("en-US", true);

            // SERVERPROPERTY exists only on SQL Server. On another engine ExecuteReader throws,
            // reader stays null and the Oracle query below is tried instead. The exception is kept
            // in lastEx, but lastDBError stays success.
            try
            {
                Cmd = myConnection.CreateCommand();
                Cmd.Transaction  = myTransaction;
                // on Microsoft SQL Server.
                Cmd.CommandText  = "SELECT SERVERPROPERTY('productversion')";
                Cmd.CommandType  = System.Data.CommandType.Text;
                reader = Cmd.ExecuteReader();
            }
            catch (Exception ex)
            {
                lastEx = ex;
            }
 
            // If the SQL Server query returns no row, the version statics keep their previous
            // values and the method still returns success.
            if (reader != null)
            {
                // This is a SQL Server connection.
                if (reader.Read())
                {
                    m_DatabaseType      = LogDatabaseType.SQLServer;
                    ProviderVersionString = reader.GetString(0);
                    System.Diagnostics.Trace.WriteLine("GetProviderVersion(): ProviderVersionString(SQL) = '"
                                                     + ProviderVersionString + "'");
                    // Extract Product Version from Product Version String
                    int d1 = ProviderVersionString.IndexOf('.');
                    // Example "8.00.2039": d1 = 1 and d2 = 4, so ProviderVersion = 8.00 and
                    // ProviderVersionLevel = 2039. A string with fewer than two periods leaves d2
                    // at -1, and Substring throws outside any try.
                    int d2 = ProviderVersionString.IndexOf('.', d1+1);
                    System.Diagnostics.Trace.WriteLine("GetProviderVersion(): ProviderVersionString(SQL) = '"
                                                     + ProviderVersionString + "', d1 = " + d1 + ", d2="+d2);
                    // everything before the second period is the version number of the data engine.
                    ProviderVersion  = Convert.ToDecimal(ProviderVersionString.Substring(0, d2), provider);
                    // everything after the second period is the version level.
                    ProviderVersionLevel = Convert.ToDecimal(ProviderVersionString.Substring(d2+1), provider);
                }
            }
            else
            {
                // An OleDb Exception was thrown; this may be an Oracle database.
                m_DatabaseType = LogDatabaseType.Oracle;

                // m_DatabaseType is already Oracle at this point. If the banner query returns no
                // row, the type stays Oracle, both versions stay zero and the result is success.
                try
                {
                    Cmd                 = myConnection.CreateCommand();
                    Cmd.Transaction     = myTransaction;
                    Cmd.CommandText     = "SELECT BANNER FROM V$VERSION WHERE BANNER LIKE 'CORE%'";
                    Cmd.CommandType     = System.Data.CommandType.Text;

                    reader       = Cmd.ExecuteReader();
                }
                catch (Exception ex)
                {
                    System.Diagnostics.Trace.WriteLine(ex);
                    // Both probes failed. The connection is closed and released and myConnection
                    // set to null, so disconnFromLDB returns at once without a commit.
                    myConnection.Close();
                    myConnection.Dispose();
                    myConnection    = null;
                    lastEx          = ex;
                    lastDBError     = ConfigLogError.failureSelectStatement;
                    return lastDBError;
                }

                if (reader != null && reader.Read())
                {
                    // This is an Oracle connection.
                    m_DatabaseType        = LogDatabaseType.Oracle;
                    rawString             = reader.GetString(0);
                    char[] separators     = {'\t'};
                    // The banner is split on tabs with empty tokens dropped, and the version must
                    // be the second token. "CORE\t9.2.0.1.0\tProduction" yields "9.2.0.1.0". Fewer
                    // than two tokens makes tokens[1] throw outside any try.
                    string[] tokens       = rawString.Split(separators, StringSplitOptions.RemoveEmptyEntries);

                    ProviderVersionString = tokens[1];

                    // For "9.2.0.1.0": d1 = 1, d2 = 3, d3 = 5 and d4 = 7. ProviderVersion is
                    // "9.2", so 9.2. ProviderVersionLevel is Substring(4, 3) = "0.1", so 0.1. With
                    // fewer than four periods a missing index is -1 or wraps back to d1, the
                    // length turns negative and Substring throws.
                    int d1 = ProviderVersionString.IndexOf('.');
                    int d2 = ProviderVersionString.IndexOf('.', d1+1);
                    int d3 = ProviderVersionString.IndexOf('.', d2+1);
                    int d4 = ProviderVersionString.IndexOf('.', d3+1);

                    System.Diagnostics.Trace.WriteLine("GetProviderVersion(): ProviderVersionString(Oracle) = '"
                                                     + ProviderVersionString + "', d1 = " + d1
                                                     + ", d2=" + d2 + ", d3 = " + d3 + ", d4=" + d4);
                    // everything before the second period is the major version number of the Oracle Driver
                    ProviderVersion      = Convert.ToDecimal(ProviderVersionString.Substring(0, d2), provider);
                    // the text from d2+1 up to d4 is the version level
                    ProviderVersionLevel = Convert.ToDecimal(ProviderVersionString.Substring(d2 + 1, d4 - d2 - 1), provider);
                }
            }

            if (reader != null)
            {
                reader.Close();
            }

            return lastDBError;

        } // GetProviderVersion()

        /// <summary>
        ///  This function queries the database for the set of schemas with
        /// existing stored procedures for logging.
        /// </summary>
        /// <returns>Success or failure; sets lastDBError.</returns>
        internal ConfigLogError GetAvailableSchemas()
        {
            GetASCalled = true;
            lastDBError = ConfigLogError.success;
            
            long                        lCount_GetFarmData = 0;
            OleDbCommand                Cmd;
            OleDbDataReader             reader;

            System.Collections.ArrayList ownerList = new System.Collections.ArrayList();
            // Finds every owner holding an object with the GetFarmData procedure's name. UPPER
            // matches the upper-case form in which unquoted names are stored in the dictionary.
            String sqlStatement  = "SELECT owner from sys.all_objects "
                                 + "WHERE (object_name = UPPER('"
                                 + ObrotroLogPrefix
                                 + TableName_Prefix + "GetFarmData"
                                 + "'))";
            Cmd = myConnection.CreateCommand();
            Cmd.CommandText = sqlStatement;
            Cmd.CommandType = System.Data.CommandType.Text;
            Cmd.Transaction = myTransaction;

            // This runs outside any try, so a failure here reaches the caller as an exception
            // instead of an error code.
            reader          = Cmd.ExecuteReader();

            // Build an arraylist of owners.
            m_arrSchemaInfoRecs.Clear();

            // Owners are gathered first and the procedure is called afterwards. lCount_GetFarmData
            // counts owners found, not successful calls.
            do
            {
                while (reader.Read())
                {
                    lCount_GetFarmData++;
                    String owner = reader.GetString(0);
                    System.Diagnostics.Trace.WriteLine("GetAvailableSchemas(): Found Owner = '" + owner + "'");
                    ownerList.Add(owner);
                }
            } while (reader.NextResult());
            reader.Close();
            // Now step through that list, calling GetFarmData in each one ...
            foreach (String pOwner in ownerList)
            {
                // Owners come back without a period. It is added only for the command text, and
                // localInfo.owner keeps the bare name.
                String ownerPrefix = pOwner + ".";
                // First, get a command, but have to set the command text within each loop ...
                Cmd                = myConnection.CreateCommand();
                Cmd.CommandText    =  ownerPrefix + ObrotroLogPrefix + TableName_Prefix + "GetFarmData";
                Cmd.CommandType    = System.Data.CommandType.StoredProcedure;
                Cmd.CommandType    = System.Data.CommandType.StoredProcedure;
                Cmd.Transaction    = myTransaction;

                // The three output parameters must follow the procedure's own order, since OLE DB
                // binds them by position.
                OleDbParameter parameterRefDatabaseType = new OleDbParameter("@DatabaseType", OleDbType.Integer);
                parameterRefDatabaseType.Value      = 0;
                parameterRefDatabaseType.Direction  = System.Data.ParameterDirection.Output;
                Cmd.Parameters.Add(parameterRefDatabaseType);
                              
                OleDbParameter parameterRefSchemaVersion = new OleDbParameter("@SchemaVersion", OleDbType.Integer);
                parameterRefSchemaVersion.Value     = 0;
                parameterRefSchemaVersion.Direction = System.Data.ParameterDirection.Output;
                Cmd.Parameters.Add(parameterRefSchemaVersion);

                OleDbParameter parameterRefFarmName = new OleDbParameter("@FarmName", OleDbType.VarWChar);
                // A variable-length output parameter needs a Size; at most 1024 characters of the
                // farm name come back.
                parameterRefFarmName.Size           = 1024;
                parameterRefFarmName.Value          = "";
                parameterRefFarmName.Direction      = System.Data.ParameterDirection.Output;
                Cmd.Parameters.Add(parameterRefFarmName);

                try 
                {
                    // Call GetFarmData, store result in list.
                    SchemaInfoRec localInfo = new SchemaInfoRec();
                    System.Diagnostics.Trace.WriteLine("GetAvailableSchemas(): Calling '"
                                                     + Cmd.CommandText
                                                     + "'");
                    // Output values are filled only once the command has executed, so they are
                    // read after ExecuteScalar.
                    Object rValue      = Cmd.ExecuteScalar();
							
                    localInfo.owner    = pOwner;
                    // A DBNull output cannot be cast to int. The exception is caught below and
                    // that owner gets no record.
                    localInfo.databaseType = (int) parameterRefDatabaseType.Value;
                    localInfo.schemaVersion = (int) parameterRefSchemaVersion.Value;
                    localInfo.farmName = parameterRefFarmName.Value.ToString();
                    // Add the SchemaInfo to an array of SchemaInfo rows ...
                    m_arrSchemaInfoRecs.Add(localInfo);
                }
                catch (Exception ex)
                {
                    String errorMessage = ProgramResources.GetString("ErrorUnexpectedError") + "\n" + ex.Message;
                    System.Diagnostics.Trace.WriteLine("Exception in RetrieveDataSet. Source='"
                                                     + ex.Source + "', Message = '" + ex.Message + "', StackTrace: "
                                                     + ex.StackTrace);
                    // One failing owner does not stop the loop; the remaining owners are still
                    // called. lastDBError keeps failureStoredProcCall unless no owner was found at
                    // all.
                    lastEx      = ex;
                    lastDBError = ConfigLogError.failureStoredProcCall;
                }
            }

            // Finding no owner replaces any earlier error with failureNoAvailableSchemas.
            if (0 == lCount_GetFarmData)
            {
                System.Diagnostics.Trace.WriteLine("LogDBConnection: No rows were returned for available schemas.");
                lastDBError = ConfigLogError.failureNoAvailableSchemas;
            }
            else
            {
                System.Diagnostics.Trace.WriteLine("LogDBConnection: Number of available schemas returned = "
                                                 + lCount_GetFarmData);
            }
            Cmd.Dispose();

            return lastDBError;

        } // GetAvailableSchemas()

        /// <summary>
        /// This member function returns the version number of the current schema within
        /// the database.
        ///
        /// Return the version number of the schema in the given database.
        /// </summary>
        /// <param name="p_SchemaInfo">Returned schema name, schema version and owner name.</param>
        /// <returns>Success or failure.</returns>
        internal ConfigLogError GetSchemaInfo(ref SchemaInfoRec p_SchemaInfo)
        {
            // If GetFarmData returns no row, these defaults are returned with success: type None,
            // version -1 and an empty farm name.
            int             tDatabaseType    = (int) LogDatabaseType.None;
            int             tSchemaVersion   = -1;
            string          tFarmName         = "";

            lastDBError = ConfigLogError.success;
            GetSICalled = true;
 
            // We need to find the owner name.
            m_OwnerPrefix = "";

            // Does this version of the SQL Server support user-major tables?
            // The provider version must be 8.XX for user-major tables 
            // to be an option for a database creator.
            if (ProviderVersion == new Decimal(8))
            {
                // Run a query against the logging database to determine the owner 
                // of the logging tables if the version of SQL is capable of owning 
                // user-major tables.
                try
                {
                    // Only an exact version 8 reaches here. Decimal equality ignores scale, so
                    // "8.00" parsed as 8.00 matches 8. Any other version skips the lookup and
                    // leaves m_OwnerPrefix empty.
                    OleDbCommand cmdGetOwner = myConnection.CreateCommand();

                    cmdGetOwner.CommandText
                        = "SELECT sysusers.name "
                        + "FROM sysusers INNER JOIN sysobjects "
                        + " ON sysusers.uid = sysobjects.uid "
                        + " WHERE (sysobjects.name = UPPER('"
                        + ObrotroLogPrefix
                        + TableName_Prefix + "GetFarmData"
                        + "'))";

                    cmdGetOwner.CommandType = System.Data.CommandType.Text;
                    cmdGetOwner.Transaction = myTransaction;

                    try
                    {
                        OleDbDataReader reader = cmdGetOwner.ExecuteReader();
                        // If several owners hold the procedure, the last row read wins.
                        while (reader.Read())
                        {
                            String owner = reader.GetString(0);
                            m_OwnerPrefix = owner + ".";
                        }
                        reader.Close();
                    }
                    catch (Exception ex)
                    {
                        String errorMessage = ProgramResources.GetString("ErrorUnexpectedError") + "\n" + ex.Message;
                        System.Diagnostics.Trace.WriteLine("Exception in LogDBConnection.GetSchemaInfo() " +
                                                           "Source='" + ex.Source
                                                         + "', Message = '" + ex.Message + "'");
                        lastEx = ex;
                        lastDBError = ConfigLogError.failureSelectStatement;
                        return lastDBError;
                    }
                }
                catch (Exception ex)
                {
                    String errorMessage = ProgramResources.GetString("ErrorUnexpectedError") + "\n" + ex.Message;
                    System.Diagnostics.Trace.WriteLine("Exception in LogDBConnection.GetSchemaInfo(). " +
                                                       "Source='" + ex.Source
                                                     + "', Message = '" + ex.Message + "'");
                    lastEx = ex;
                    lastDBError = ConfigLogError.failureSelectStatement;
                    return lastDBError;
                }
            }

            // obtain query connection and pass to query objects
            try 
            {
                OleDbCommand Cmd = myConnection.CreateCommand();
                Cmd.CommandText  =  m_OwnerPrefix + ObrotroLogPrefix + TableName_Prefix + "GetFarmData";
                Cmd.CommandType  = System.Data.CommandType.StoredProcedure;
                Cmd.Transaction = myTransaction;
                int lCount_GetFarmData = 0;

                try
                {	
                    OleDbDataReader reader = Cmd.ExecuteReader();
                    // Columns 0 to 2 are database type, schema version and farm name. With several
                    // rows the last one wins.
                    while (reader.Read())
                    {
                        tDatabaseType  = reader.GetInt32(0);
                        tSchemaVersion = reader.GetInt32(1);
                        tFarmName      = reader.GetString(2);

                        lCount_GetFarmData++;
                    } 
                    reader.Close();
                }
                catch (Exception ex)
                {
                    String errorMessage = ProgramResources.GetString("ErrorUnexpectedError") + "\n" + ex.Message;
                    System.Diagnostics.Trace.WriteLine("Exception in LogDBConnection.GetSchemaInfo() " +
                                                       "Source='" + ex.Source
                                                     + "', Message = '" + ex.Message + "'");
                    lastEx = ex;
                    lastDBError = ConfigLogError.failureStoredProcCall;
                    return lastDBError;
                }

                // Build an arraylist of exactly one SchemaInfoRec for return ...
                m_arrSchemaInfoRecs.Clear();
                // The owner stored here is empty or ends with a period. GetAvailableSchemas
                // instead stores bare owner names.
                m_DatabaseType              = LogDatabaseType.SQLServer;
                p_SchemaInfo.databaseType   = (int) LogDatabaseType.SQLServer;
                p_SchemaInfo.farmName       = tFarmName;
                p_SchemaInfo.schemaVersion  = tSchemaVersion;
                p_SchemaInfo.owner          = m_OwnerPrefix;
                m_arrSchemaInfoRecs.Add(p_SchemaInfo);
                Cmd.Dispose();
                lastDBError = ConfigLogError.success;
            }
            catch (Exception ex)
            {
                String errorMessage = ProgramResources.GetString("ErrorUnexpectedError") + "\n" + ex.Message;
                System.Diagnostics.Trace.WriteLine("Exception in LogDBConnection. Source='"
                                                 + ex.Source + "', Message = '" + ex.Message + "'");
                lastEx      = ex;
                lastDBError = ConfigLogError.failureStoredProcCall;
            }

            return lastDBError;

        } // GetSchemaInfo()


        /// <summary>
        /// This member function obtains a filtered set of log entries from the
        /// database and hands they back in pairs of raw data variables used
        /// to store the log entry information in a sorted list.
        /// </summary>
        /// <param name="DateTimeBegin">The beginning of the period of log entries to retrieve. Local time.</param>
        /// <param name="DateTimeEnd">The end of the period of log entries to retrieve. Local time.</param>
        /// <param name="logEntryList">List of filtered log entries.</param>
        /// <param name="UserNameFilter">Log on by user</param>
        /// <param name="LogEvent1">Log Event Filters (for none, set the event to 0)</param>
        /// <param name="LogEvent2">Log Event Filters (for none, set the event to 0)</param>
        /// <param name="LogEvent3">Log Event Filters (for none, set the event to 0)</param>
        /// <param name="LogEvent4">Log Event Filters (for none, set the event to 0)</param>
        /// <returns>Success or failure.</returns>
        internal ConfigLogError FilterLogEntry(
            DateTime DateTimeBegin,
            DateTime DateTimeEnd,
            String UserNameFilter,
            long LogEvent1,
            long LogEvent2,
            long LogEvent3,
            long LogEvent4,
            ref System.Collections.SortedList logEntryList)
        {
            lastDBError = ConfigLogError.success;
            try 
            {
                AdminEventDetail  localEv;
                long              reqRows = 0;

                //
                // obtain query connection and pass to query objects
                //
                OleDbCommand Cmd = myConnection.CreateCommand();
                Cmd.CommandText  =  m_OwnerPrefix + ObrotroLogPrefix + TableName_Prefix + "GetLogEntries";
                Cmd.CommandType  = System.Data.CommandType.StoredProcedure;
                Cmd.Transaction = myTransaction;

                // stored procedure needs @DateTimeBegin and @DateTimeEnd
                DbParameter ParameterBegin   = new DbParameter("DateTimeBegin", OleDbType.DBTimeStamp);
                ParameterBegin.DatabaseType  = m_DatabaseType;
                // Callers pass local time and the procedure receives UTC. A DateTime of kind
                // Unspecified is treated as local by ToUniversalTime.
                ParameterBegin.Value         = DateTimeBegin.ToUniversalTime();
                ParameterBegin.Direction     = System.Data.ParameterDirection.Input;
                Cmd.Parameters.Add((OleDbParameter)ParameterBegin);

                DbParameter EndParam   = new DbParameter("DateTimeEnd",OleDbType.DBTimeStamp);
                EndParam.DatabaseType  = m_DatabaseType;
                EndParam.Value         = DateTimeEnd.ToUniversalTime();
                EndParam.Direction     = System.Data.ParameterDirection.Input;
                Cmd.Parameters.Add((OleDbParameter)EndParam);

                // A null user name is sent as an empty string, so the parameter never carries a
                // null reference. The size caps it at 1024 characters.
                DbParameter UserNameParam     = new DbParameter("UserName",OleDbType.VarWChar);
                UserNameParam.DatabaseType    = m_DatabaseType;
                UserNameParam.Size            = 1024;
                UserNameParam.Value           = (UserNameFilter == null) ? "" : UserNameFilter;
                UserNameParam.Direction       = System.Data.ParameterDirection.Input;
                Cmd.Parameters.Add((OleDbParameter)UserNameParam);

                DbParameter Event1Param = new DbParameter("LogEvent1",OleDbType.Integer);
                Event1Param.DatabaseType  = m_DatabaseType;
                // The LogEvent arguments are long but are bound as 32-bit Integer parameters, so
                // each value must fit in an int.
                Event1Param.Value         = LogEvent1;
                Event1Param.Direction     = System.Data.ParameterDirection.Input;
                Cmd.Parameters.Add((OleDbParameter)Event1Param);

                DbParameter Event2Param = new DbParameter("LogEvent2",OleDbType.Integer);
                Event2Param.DatabaseType  = m_DatabaseType;
                Event2Param.Value         = LogEvent2;
                Event2Param.Direction     = System.Data.ParameterDirection.Input;
                Cmd.Parameters.Add((OleDbParameter)Event2Param);

                DbParameter Event3Param = new DbParameter("LogEvent3",OleDbType.Integer);
                Event3Param.DatabaseType  = m_DatabaseType;
                Event3Param.Value         = LogEvent3;
                Event3Param.Direction     = System.Data.ParameterDirection.Input;
                Cmd.Parameters.Add((OleDbParameter)Event3Param);

                DbParameter Event4Param = new DbParameter("LogEvent4",OleDbType.Integer);
                Event4Param.DatabaseType  = m_DatabaseType;
                Event4Param.Value         = LogEvent4;
                Event4Param.Direction     = System.Data.ParameterDirection.Input;
                Cmd.Parameters.Add((OleDbParameter)Event4Param);

                using (OleDbDataReader msReader = Cmd.ExecuteReader())
                using (DbDataReader reader = new DbDataReader(m_DatabaseType, msReader))
                {
                    reqRows = 0;
                    // Walks every result set the procedure returns, not only the first, adding
                    // rows from all of them to the same list.
                    do
                    {
                        while (reader.Read())
                        {
                            reqRows++;
                            localEv                   = new AdminEventDetail();
                            localEv.LogEntry_RecordID = reader.GetInteger(0);
                            localEv.SiteId            = reader.GetInteger(1);
                            localEv.LogEvent          = reader.GetInteger(2);
                            localEv.Date_Time         = reader.GetDateTime(3);
                            localEv.LogOnUserName     = reader.GetString(4);
                            localEv.Status            = reader.GetInteger(5);
                            // Object and reference ids are zero here so the key keeps the same
                            // five-part layout as in FilterLogObjectMerged and FilterLogReference.
                            localEv.Object_RecordId   = 0;
                            localEv.RefList_RecordID  = 0;
                            long longTimeStamp        = localEv.Date_Time.ToBinary();
                            // ToBinary packs ticks and DateTimeKind into one 64-bit value. SiteId
                            // follows with no separator. So a timestamp of 630000000000000000,
                            // site 3 and entry 17 give "6300000000000000003_17_0_0". Keys compare
                            // as strings. A duplicate key makes SortedList.Add throw, the catch
                            // returns failureStoredProcCall, and entries already added remain in
                            // logEntryList.
                            string sortKey            = longTimeStamp.ToString()
                                                      + localEv.SiteId
                                                      + "_" + localEv.LogEntry_RecordID
                                                      + "_" + localEv.Object_RecordId
                                                      + "_" + localEv.RefList_RecordID;
                            logEntryList.Add(sortKey, localEv);
                        }
                    } while (reader.NextResult());
                }
                return ConfigLogError.success;
            }
            catch (Exception ex)
            {
                String errorMessage = ProgramResources.GetString("ErrorUnexpectedError") + "\n"+ ex.Message;
                System.Diagnostics.Trace.WriteLine("Exception in RetrieveDataSet. Source='"
                                                 + ex.Source + "', Message = '" + ex.Message + "'");
                lastEx = ex;
                lastDBError = ConfigLogError.failureStoredProcCall;
                return lastDBError;
            }

        } // FilterLogEntry()

        /// <summary>
        /// This member function obtains a filtered set of admin logging object log entries
        /// from the database and hands they back in pairs of raw data variables
        /// used to store the logging object log entry information in a sorted
        /// list.  
        /// </summary>
        /// <param name="DateTimeBegin">The beginning of the period of log entries to retrieve. Local time.</param>
        /// <param name="DateTimeEnd">The end of the period of log entries to retrieve. Local time.</param>
        /// <param name="logObjectMergedList">List of filtered log entries.</param>
        /// <param name="UserNameFilter">Log on by user</param>
        /// <param name="refObjectType">Filter by object type GROUP, APP, etc.</param>
        /// <param name="refObjectName">Filter by the object name (query with like %).</param>
        /// <returns>Success or failure.</returns>
        internal ConfigLogError FilterLogObjectMerged(
            DateTime DateTimeBegin,
            DateTime DateTimeEnd,
            String UserNameFilter,
            int refObjectType,
            String refObjectName,
            ref System.Collections.SortedList logObjectMergedList)
        {
            lastDBError = ConfigLogError.success;
            try 
            {
                AdminEventDetail  localEv;
                long              reqRows = 0;

                //
                // obtain query connection and pass to query objects
                //
                OleDbCommand Cmd = myConnection.CreateCommand();
                // The name is qualified by m_OwnerPrefix, which only GetSchemaInfo sets to a
                // non-empty owner.
                Cmd.CommandText = m_OwnerPrefix + ObrotroLogPrefix + TableName_Prefix + "GetLogObjects";
                Cmd.CommandType = System.Data.CommandType.StoredProcedure;
                Cmd.Transaction = myTransaction;

                // stored procedure needs @DateTimeBegin and @DateTimeEnd
                DbParameter ParameterBegin      = new DbParameter("DateTimeBegin", OleDbType.DBTimeStamp);
                ParameterBegin.DatabaseType     = m_DatabaseType;
                ParameterBegin.Value            = DateTimeBegin.ToUniversalTime();
                ParameterBegin.Direction        = System.Data.ParameterDirection.Input;
                Cmd.Parameters.Add((OleDbParameter)ParameterBegin);

                DbParameter EndParam            = new DbParameter("DateTimeEnd",OleDbType.DBTimeStamp);
                EndParam.DatabaseType           = m_DatabaseType;
                EndParam.Value                  = DateTimeEnd.ToUniversalTime();
                EndParam.Direction              = System.Data.ParameterDirection.Input;
                Cmd.Parameters.Add((OleDbParameter)EndParam);

                DbParameter UserNameParam       = new DbParameter("UserName",OleDbType.VarWChar);
                UserNameParam.DatabaseType      = m_DatabaseType;
                UserNameParam.Size              = 1024;
                UserNameParam.Value             = (UserNameFilter == null) ? "" : UserNameFilter;
                UserNameParam.Direction         = System.Data.ParameterDirection.Input;
                Cmd.Parameters.Add((OleDbParameter)UserNameParam);

                DbParameter ObjectTypeParam     = new DbParameter("ObjectType",OleDbType.Integer);
                ObjectTypeParam.DatabaseType    = m_DatabaseType;
                ObjectTypeParam.Value           = refObjectType;
                ObjectTypeParam.Direction       = System.Data.ParameterDirection.Input;
                Cmd.Parameters.Add((OleDbParameter)ObjectTypeParam);

                DbParameter ObjectNameParam     = new DbParameter("ObjectName",OleDbType.VarWChar);
                ObjectNameParam.DatabaseType    = m_DatabaseType;
                ObjectNameParam.Size            = 1024;
                ObjectNameParam.Value           = (refObjectName == null) ? "" : refObjectName;
                ObjectNameParam.Direction       = System.Data.ParameterDirection.Input;
                Cmd.Parameters.Add((OleDbParameter)ObjectNameParam);

                using (OleDbDataReader msReader = Cmd.ExecuteReader())
                using (DbDataReader reader = new DbDataReader(m_DatabaseType, msReader))
                {
                    reqRows = 0;
                    do
                    {
                        while (reader.Read())
                        {
                            reqRows++;
                            localEv                      = new AdminEventDetail();
                            localEv.LogEntry_RecordID    = reader.GetInteger(0);
                            localEv.SiteId               = reader.GetInteger(1);
                            localEv.LogEvent             = reader.GetInteger(2);
                            localEv.Date_Time            = reader.GetDateTime(3);
                            localEv.LogOnUserName        = reader.GetString(4);
                            localEv.Status               = reader.GetInteger(5);
                            localEv.Object_RecordId      = reader.GetInteger(6);

                            // Column 7 is not read. The indexes here must follow the column order
                            // of the GetLogObjects result set.
                            localEv.Admin_TaskType       = reader.GetInteger(8);
                            localEv.Object_Type          = reader.GetInteger(9);
                            localEv.Object_Name          = reader.GetString(10);
                            localEv.Property_List_Len    = reader.GetInteger(11);
                            if (m_DatabaseType == LogDatabaseType.SQLServer)
                            {
							    // For SQL Server the length column reports twice the character
							    // count, two bytes per character, while GetChars counts
							    // characters. Halving keeps offsets in characters: 9000 becomes
							    // 4500, read as chunks of 4000 and 500.
							    localEv.Property_List_Len /= 2;
                            }
                            // Reads column 12 in chunks of at most 4000 characters and appends
                            // each to Property_List. The do-while makes one call even for length
                            // 0; readSize is then 0, nothing is read and the loop ends. Otherwise
                            // it runs until offset reaches the halved length, so the column must
                            // hold at least that many characters.
                            int offset = 0, count = 0, readSize = 0;
                            do
                            {
                                readSize = localEv.Property_List_Len - offset;
                                if (readSize > 4000)
                                {
                                    readSize = 4000;
                                }
                                char[] buff = new char[readSize];
                                count = (int)reader.GetChars(12,      // colindex
                                                                  offset,       // fieldoffset
                                                                  buff,         // buffer
                                                                  0,            // bufferoffset
                                                                  readSize      // length
                                                                  );
                                string tmpStr = new string(buff, 0, count);
                                localEv.Property_List += tmpStr;
                                offset += count;
                            } while (offset < localEv.Property_List_Len);
                           
                            localEv.Admin_Task_FormatResId   = reader.GetInteger(13);
                            localEv.RefList_RecordID         = 0;
                            long longTimeStamp               = localEv.Date_Time.ToBinary();
                            // Same key layout as in FilterLogEntry, but with the real
                            // Object_RecordId, so several objects under one log entry get separate
                            // keys.
                            string sortKey                   = longTimeStamp.ToString()
                                                             + localEv.SiteId
                                                             + "_" + localEv.LogEntry_RecordID
                                                             + "_" + localEv.Object_RecordId
                                                             + "_" + localEv.RefList_RecordID;
                            logObjectMergedList.Add(sortKey, localEv);
                        }
                    } while (reader.NextResult());
                }
                lastDBError = ConfigLogError.success;
                return lastDBError;
            }
            catch (Exception ex)
            {
                string errorMessage = ProgramResources.GetString("ErrorUnexpectedError") + "\n"+ ex.Message;
                System.Diagnostics.Trace.WriteLine("Exception in RetrieveDataSet. Source='"
                                                 + ex.Source + "', Message = '" + ex.Message + "'");
                lastEx = ex;
                return ConfigLogError.failureStoredProcCall;
            }
        } // FilterLogObjectMerged()

        /// <summary>
        /// This member function obtains a filtered set of log entries from the
        /// database and hands they back in pairs of raw data variables used
        /// to store the log entry information in a sorted list.
        /// </summary>
        /// <param name="DateTimeBegin">The beginning of the period of log entries to retrieve. Local time.</param>
        /// <param name="DateTimeEnd">The end of the period of log entries to retrieve. Local time.</param>
        /// <param name="logRefMergedList">List of filtered log entries.</param>
        /// <param name="UserNameFilter">Log on by user</param>
        /// <param name="refObjectType">Filter by associated object type GROUP, APP, etc.</param>
        /// <param name="RefObjectName">Filter by the associated object name (query with like %).</param>
        /// <returns>Success or failure.</returns>
        internal ConfigLogError FilterLogReference(
            DateTime DateTimeBegin,
            DateTime DateTimeEnd,
            String UserNameFilter,
            int refObjectType,
            String RefObjectName,
            ref System.Collections.SortedList logRefMergedList)
        {
            lastDBError = ConfigLogError.success;
            try 
            {
                AdminEventDetail  localEv;
                long              reqRows = 0;

                //
                // obtain query connection and pass to query objects
                //
                OleDbCommand Cmd = myConnection.CreateCommand();
                Cmd.CommandText = m_OwnerPrefix + ObrotroLogPrefix + TableName_Prefix + "GetLogRefs";
                Cmd.CommandType = System.Data.CommandType.StoredProcedure;
                Cmd.Transaction = myTransaction;

                // stored procedure needs @DateTimeBegin and @DateTimeEnd
                DbParameter ParameterBegin      = new DbParameter("DateTimeBegin", OleDbType.DBTimeStamp);
                ParameterBegin.DatabaseType     = m_DatabaseType;
                ParameterBegin.Value            = DateTimeBegin.ToUniversalTime();
                ParameterBegin.Direction        = System.Data.ParameterDirection.Input;
                Cmd.Parameters.Add((OleDbParameter)ParameterBegin);

                DbParameter EndParam            = new DbParameter("DateTimeEnd",OleDbType.DBTimeStamp);
                EndParam.DatabaseType           = m_DatabaseType;
                EndParam.Value                  = DateTimeEnd.ToUniversalTime();
                EndParam.Direction              = System.Data.ParameterDirection.Input;
                Cmd.Parameters.Add((OleDbParameter)EndParam);

                DbParameter UserNameParam       = new DbParameter("UserName",OleDbType.VarWChar);
                UserNameParam.DatabaseType      = m_DatabaseType;
                UserNameParam.Size              = 1024;
                UserNameParam.Value             = (UserNameFilter == null) ? "" : UserNameFilter;
                UserNameParam.Direction         = System.Data.ParameterDirection.Input;
                Cmd.Parameters.Add((OleDbParameter)UserNameParam);

                DbParameter ObjectTypeParam     = new DbParameter("ObjectType",OleDbType.Integer);
                ObjectTypeParam.DatabaseType    = m_DatabaseType;
                ObjectTypeParam.Value           = refObjectType;
                ObjectTypeParam.Direction       = System.Data.ParameterDirection.Input;
                Cmd.Parameters.Add((OleDbParameter)ObjectTypeParam);

                DbParameter ObjectNameParam     = new DbParameter("ObjectName",OleDbType.VarWChar);
                ObjectNameParam.DatabaseType    = m_DatabaseType;
                ObjectNameParam.Size            = 1024;
                ObjectNameParam.Value           = (RefObjectName == null) ? "" : RefObjectName;
                ObjectNameParam.Direction       = System.Data.ParameterDirection.Input;
                Cmd.Parameters.Add((OleDbParameter)ObjectNameParam);

                using (OleDbDataReader msReader = Cmd.ExecuteReader())
                using (DbDataReader reader = new DbDataReader(m_DatabaseType, msReader))
                {
                    reqRows = 0;
                    do
                    {
                        while (reader.Read())
                        {
                            reqRows++;
                            localEv                      = new AdminEventDetail();
                            localEv.LogEntry_RecordID    = reader.GetInteger(0);
                            localEv.SiteId               = reader.GetInteger(1);
                            localEv.LogEvent             = reader.GetInteger(2);
                            localEv.Date_Time            = reader.GetDateTime(3);
                            localEv.LogOnUserName        = reader.GetString(4);
                            localEv.Status               = reader.GetInteger(5);

                            localEv.Object_RecordId      = reader.GetInteger(6);

                            localEv.Admin_TaskType       = reader.GetInteger(8);
                            localEv.Object_Type          = reader.GetInteger(9);
                            localEv.Object_Name          = reader.GetString(10);
                            localEv.Property_List_Len    = reader.GetInteger(11);
                            if (m_DatabaseType == LogDatabaseType.SQLServer)
                            {
							    localEv.Property_List_Len /= 2;
                            }
                            // This loop differs from the one in FilterLogObjectMerged. It also
                            // stops after any chunk that leaves offset at 0 or 1, so a column
                            // yielding at most one character ends after the first call.
                            int offset = 0, count = 0, readSize = 0;
                            do
                            {
                                readSize = localEv.Property_List_Len - offset;
                                if (readSize > 4000)
                                {
                                    readSize = 4000;
                                }
                                char[] buff = new char[readSize];
                                count = (int)reader.GetChars(12,      // colindex
                                                                  offset,       // fieldoffset
                                                                  buff,         // buffer
                                                                  0,            // bufferoffset
                                                                  readSize      // length
                                                                  );

                                string tmpStr = new string(buff, 0, count);
                                localEv.Property_List += tmpStr;
                                offset += count;
                            } while (offset < localEv.Property_List_Len && offset > 1);
                            
                            localEv.Admin_Task_FormatResId   = reader.GetInteger(13);
                            // Columns 14 to 16 come only from GetLogRefs. RefList_RecordID joins
                            // the sort key so several references under one object get separate
                            // keys.
                            localEv.RefList_RecordID         = reader.GetInteger(14);
                            
                            localEv.RefList_ObjectType       = reader.GetInteger(15);
                            localEv.RefList_SeqID            = reader.GetInteger(16);

                            long   longTimeStamp              = localEv.Date_Time.ToBinary();
                            string sortKey                    = longTimeStamp.ToString()
                                                          + localEv.SiteId
                                                          + "_" + localEv.LogEntry_RecordID
                                                          + "_" + localEv.Object_RecordId
                                                          + "_" + localEv.RefList_RecordID;
                            logRefMergedList.Add(sortKey, localEv);
                        }
                    } while (reader.NextResult());
                }
            }
            catch (Exception ex)
            {
                String errorMessage = ProgramResources.GetString("ErrorUnexpectedError") + "\n" + ex.Message; 
                System.Diagnostics.Trace.WriteLine("Exception in RetrieveDataSet. Source='"
                                                 + ex.Source + "', Message = '"
                                                 + ex.Message + "'");
                lastEx = ex;
                lastDBError = ConfigLogError.failureStoredProcCall;
            }
            return lastDBError;
        } // FilterLogReference()

        /// <summary>
        ///  This member function obtains the list of references added to logging
        /// objects for the given refLogEntry_RecordID that were noted in one of the previously
        /// retrieved log entries.  These references (objects and admin-specified names
        /// added to those objects) are hyperlinked for the ui to expand when requested.
        /// </summary>
        /// <param name="refLogEntry_RecordID">
        ///             Object key common to log entry in logging objects table.</param>
        /// <param name="refObjectRecID">
        ///             Object key common to Group, ServerFarm, PublishApplication, ServerApplication, Server table entries.</param>
        /// <param name="refSiteID">
        ///             Object key common to Group, ServerFarm, PublishApplication, ServerApplication, Server table entries.</param>
        /// <param name="logRefList">List of filtered reference list entries for reference list added, reference list removed.</param>
        /// <returns>Success or failure.</returns>
        internal ConfigLogError GetReferencesByIDs(
            long refLogEntry_RecordID,
            long refObjectRecID,
            long refSiteID,
            ref System.Collections.SortedList logRefList)
        {
            lastDBError = ConfigLogError.success;
            try 
            {
                ReferenceDetail   localRef;
                long              reqRows = 0;

                //
                // obtain query connection and pass to query objects
                //
                OleDbCommand Cmd = myConnection.CreateCommand();
                Cmd.CommandText = m_OwnerPrefix + ObrotroLogPrefix + TableName_Prefix + "GetRefsByKeys";
                Cmd.CommandType = System.Data.CommandType.StoredProcedure;
                Cmd.Transaction = myTransaction;

                // stored procedure needs @SearchSiteID and @SearchObjectRecordID
                DbParameter PSiteID    = new DbParameter("SearchSiteID", OleDbType.Integer);
                PSiteID.DatabaseType   = m_DatabaseType;
                PSiteID.Value          = refSiteID;
                PSiteID.Direction      = System.Data.ParameterDirection.Input;
                Cmd.Parameters.Add((OleDbParameter)PSiteID);

                DbParameter PObjRecID            = new DbParameter("SearchObjectRecordID", OleDbType.Integer);
                PObjRecID.DatabaseType           = m_DatabaseType;
                PObjRecID.Value                  = refObjectRecID;
                PObjRecID.Direction              = System.Data.ParameterDirection.Input;
                Cmd.Parameters.Add((OleDbParameter)PObjRecID);

                using (OleDbDataReader msReader = Cmd.ExecuteReader())
                using (DbDataReader reader = new DbDataReader(m_DatabaseType, msReader))
                {
                    reqRows = 0;
                    do
                    {
                        while (reader.Read())
                        {
                            reqRows++;
                            localRef                    = new ReferenceDetail();

                            localRef.RefList_RecordID   = reader.GetInteger(0);
                            localRef.RefList_ObjectType = reader.GetInteger(1);
                            localRef.NamesAdded_Len     = reader.GetInteger(2);
                            if (m_DatabaseType == LogDatabaseType.SQLServer)
                            {
							    localRef.NamesAdded_Len /= 2;
                            }
                            int offset = 0, count = 0, readSize = 0;
                            do
                            {
                                readSize = localRef.NamesAdded_Len - offset;
                                // With nothing left to read, GetChars is skipped. For a length of
                                // 0 the do-while still enters once but reads nothing, and offset 0
                                // ends the loop.
                                if (readSize > 0)
                                {
                                    if (readSize > 4000)
                                    {
                                        readSize = 4000;
                                    }
                                    char[] buff = new char[readSize];
                                    count = (int)reader.GetChars(3,           // colindex
                                                                  offset,       // fieldoffset
                                                                  buff,         // buffer
                                                                  0,            // bufferoffset
                                                                  readSize      // length
                                                                );
                                    string tmpStr = new string(buff, 0, count);
                                    // Each chunk of names is also written to the trace output as
                                    // it is read.
                                    System.Diagnostics.Trace.WriteLine("GRBYID(NA): tstr = '" + tmpStr + "'");
                                    localRef.RefList_NamesAdded += tmpStr;
                                    offset += count;
                                }
                            } while (offset < localRef.NamesAdded_Len && offset > 1);

                            localRef.RefList_FormatResId_Added  = reader.GetInteger(4);

                            localRef.NamesRemoved_Len   = reader.GetInteger(5);
                            if (m_DatabaseType == LogDatabaseType.SQLServer)
                            {
							    localRef.NamesRemoved_Len /= 2;
                            }
                            // Reset so the removed-names read starts at offset 0 of column 6
                            // instead of continuing from the added-names offset.
                            offset = 0; count = 0; readSize = 0;
                            do
                            {
                                readSize = localRef.NamesRemoved_Len - offset;
                                if (readSize > 0)
                                {
                                    if (readSize > 4000)
                                    {
                                        readSize = 4000;
                                    }
                                    char[] buff = new char[readSize];
                                    count = (int)reader.GetChars(6,           // colindex
                                                                  offset,       // fieldoffset
                                                                  buff,         // buffer
                                                                  0,            // bufferoffset
                                                                  readSize      // length
                                                                );
                                    string tmpStr = new string(buff, 0, count);
                                    System.Diagnostics.Trace.WriteLine("GRBYID(NR): tstr = '" + tmpStr + "'");
                                    localRef.RefList_NamesRemoved += tmpStr;
                                    offset += count;
                                }
                            } while (offset < localRef.NamesRemoved_Len && offset > 1);
                            localRef.RefList_FormatResId_Removed = reader.GetInteger(7);

                            localRef.RefList_SeqID               = reader.GetInteger(8);

                            // refLogEntry_RecordID is never sent to GetRefsByKeys; it only
                            // prefixes the key. For example 17, 3, 42 and RefList_RecordID 5 give
                            // "17_3_42_5". A RefList_RecordID repeated within one call repeats the
                            // key, and SortedList.Add throws. The catch then reports
                            // failureStoredProcCall, and rows already added stay in logRefList.
                            string   sortKey                   = "" + refLogEntry_RecordID
                                                                 + "_" + refSiteID
                                                                 + "_" + refObjectRecID
                                                                 + "_" + localRef.RefList_RecordID;
                            logRefList.Add(sortKey, localRef);
                        }
                    } while (reader.NextResult());
                }
            }
            catch (Exception ex)
            {
                String errorMessage = ProgramResources.GetString("ErrorUnexpectedError") + "\n" + ex.Message; 
                System.Diagnostics.Trace.WriteLine("Exception in RetrieveDataSet. Source='"
                                                 + ex.Source + "', Message = '"
                                                 + ex.Message + "'");
                lastEx = ex;
                lastDBError = ConfigLogError.failureStoredProcCall;
            }
            return lastDBError;
        } // GetReferencesByIDs()

        /// <summary>
        /// This member function obtains a set of counts of changed configuration objects,
        /// changed configuration references, and logon records from the
        /// database and hands they back as an array of three integers.
        /// </summary>
        /// <param name="DateTimeBegin">The beginning of the period of log entries to retrieve. Local time.</param>
        /// <param name="DateTimeEnd">The end of the period of log entries to retrieve. Local time.</param>
        /// <param name="UserNameFilter">Log on by user</param>
        /// <param name="LogEvent1">Log Event Filters (for none, set the event to 0)</param>
        /// <param name="LogEvent2">Log Event Filters (for none, set the event to 0)</param>
        /// <param name="LogEvent3">Log Event Filters (for none, set the event to 0)</param>
        /// <param name="LogEvent4">Log Event Filters (for none, set the event to 0)</param>
        /// <param name="refObjectType">Filter by associated object type GROUP, APP, etc.</param>
        /// <param name="refObjectName">Filter by the associated object name (query with like %).</param>
        /// <param name="RecCount">Returned counts array of three integers.</param>
        /// <returns>Success or failure.</returns>
        internal ConfigLogError GetCounts(
            DateTime DateTimeBegin,
            DateTime DateTimeEnd,
            String UserNameFilter,
            long LogEvent1,
            long LogEvent2,
            long LogEvent3,
            long LogEvent4,
            int refObjectType,
            String refObjectName,
            ref int[] RecCount)
        {
            lastDBError = ConfigLogError.success;
            try 
            {
                // obtain query command object and pass parameters of filter selection.
                OleDbCommand Cmd = myConnection.CreateCommand();
                string sqlOwner;
                sqlOwner         = m_SchemaInfo.owner;
                // Owners from GetAvailableSchemas carry no period, while those from GetSchemaInfo
                // already do. So the period is added only for Oracle. An empty SQL Server owner
                // leaves the name unqualified.
                if (m_DatabaseType == LogDatabaseType.Oracle)
                {
                    sqlOwner += ".";
                }
                // Setup command text.
                Cmd.CommandText  = sqlOwner 
                                 + ObrotroLogPrefix 
                                 + TableName_Prefix
                                 + "GetCounts";
                // Setup properties of the command.
                Cmd.CommandType  = System.Data.CommandType.StoredProcedure;
                Cmd.Transaction  = myTransaction;

                // stored procedure needs @DateTimeBegin and @DateTimeEnd
                DbParameter ParameterBegin   = new DbParameter("DateTimeBegin", OleDbType.DBTimeStamp);
                ParameterBegin.DatabaseType  = m_DatabaseType;
                ParameterBegin.Value         = DateTimeBegin.ToUniversalTime();
                ParameterBegin.Direction     = System.Data.ParameterDirection.Input;
                Cmd.Parameters.Add((OleDbParameter)ParameterBegin);

                DbParameter EndParam         = new DbParameter("DateTimeEnd",OleDbType.DBTimeStamp);
                EndParam.DatabaseType        = m_DatabaseType;
                EndParam.Value               = DateTimeEnd.ToUniversalTime();
                EndParam.Direction           = System.Data.ParameterDirection.Input;
                Cmd.Parameters.Add((OleDbParameter)EndParam);

                DbParameter UserNameParam    = new DbParameter("UserName",OleDbType.VarWChar);
                UserNameParam.DatabaseType   = m_DatabaseType;
                UserNameParam.Size           = 1024;
                UserNameParam.Value          = (UserNameFilter == null) ? "" : UserNameFilter;
                UserNameParam.Direction      = System.Data.ParameterDirection.Input;
                Cmd.Parameters.Add((OleDbParameter)UserNameParam);

                DbParameter LE1Param         = new DbParameter("LogEvent1",OleDbType.Integer);
                LE1Param.DatabaseType        = m_DatabaseType;
                LE1Param.Value               = LogEvent1;
                LE1Param.Direction           = System.Data.ParameterDirection.Input;
                Cmd.Parameters.Add((OleDbParameter)LE1Param);

                DbParameter LE2Param         = new DbParameter("LogEvent2",OleDbType.Integer);
                LE2Param.DatabaseType        = m_DatabaseType;
                LE2Param.Value               = LogEvent2;
                LE2Param.Direction           = System.Data.ParameterDirection.Input;
                Cmd.Parameters.Add((OleDbParameter)LE2Param);

                DbParameter LE3Param         = new DbParameter("LogEvent3",OleDbType.Integer);
                LE3Param.DatabaseType        = m_DatabaseType;
                LE3Param.Value               = LogEvent3;
                LE3Param.Direction           = System.Data.ParameterDirection.Input;
                Cmd.Parameters.Add((OleDbParameter)LE3Param);

				DbParameter LE4Param		 = new DbParameter("LogEvent4",OleDbType.Integer);
				LE4Param.DatabaseType		 = m_DatabaseType;
				LE4Param.Value				 = LogEvent4;
				LE4Param.Direction			 = System.Data.ParameterDirection.Input;
				Cmd.Parameters.Add((OleDbParameter)LE4Param);

                DbParameter ObjTypeParam     = new DbParameter("ObjectType",OleDbType.Integer);
                ObjTypeParam.DatabaseType    = m_DatabaseType;
                ObjTypeParam.Value           = refObjectType;
                ObjTypeParam.Direction       = System.Data.ParameterDirection.Input;
                Cmd.Parameters.Add((OleDbParameter)ObjTypeParam);

                DbParameter ObjNameParam     = new DbParameter("ObjectName",OleDbType.VarWChar);
                ObjNameParam.DatabaseType    = m_DatabaseType;
                ObjNameParam.Size            = 1024;
                ObjNameParam.Value           = (refObjectName == null) ? "" : refObjectName;
                ObjNameParam.Direction       = System.Data.ParameterDirection.Input;
                Cmd.Parameters.Add((OleDbParameter)ObjNameParam);

                // execute command
                using (OleDbDataReader msReader = Cmd.ExecuteReader())
                using (DbDataReader reader      = new DbDataReader(m_DatabaseType, msReader))
                {
                    // The result of Read is not checked. With no row, GetInteger throws and the catch
                    // returns failureStoredProcCall. RecCount must be non-null with at least three
                    // elements, or the same catch applies.
                    reader.Read();
                    RecCount[0]  = reader.GetInteger(0);
                    RecCount[1]  = reader.GetInteger(1);
                    RecCount[2]  = reader.GetInteger(2);
                }
                return ConfigLogError.success;
            }
            catch (Exception ex)
            {
                String errorMessage = ProgramResources.GetString("ErrorUnexpectedError") + "\n" + ex.Message; 
                System.Diagnostics.Trace.WriteLine("Exception in RetrieveDataSet. Source='"
                                                 + ex.Source + "', Message = '"
                                                 + ex.Message + "'");
                lastEx = ex;
                lastDBError = ConfigLogError.failureStoredProcCall;
                return lastDBError;
            }

        } // GetCounts()

    } // LogDBConnection class
}
