/*
 * Keeps the knowledge-base database settings for one alert scope and performs every article read
 * and write against SQL Server or Oracle. Settings arrive encrypted through the scope's
 * ConnectionChangedUpdate event, are parsed into m_DBConfig and m_DBCredentials, and are written
 * back encrypted to the SMA subsystem by UpdateSmaSubsystem. Each public article method opens a
 * fresh DBConnection through EstablishWorkingConnectionToDatabase. When the configuration or
 * credentials are marked dirty, that method re-reads the schema version, creates or upgrades the
 * schema from an embedded script if needed, and probes for write access. Every method closes its
 * own connection in a finally block and rewraps provider exceptions as DBException with an error
 * location; successful writes raise DatabaseContentsChanged.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Data;
using System.Data.SqlClient;
using System.Threading;
using System.Diagnostics;

using Obrotro.CMI.KnowledgeBaseExtension.Exceptions;
using Obrotro.CMI.KnowledgeBaseExtension.KBArticles;
using Obrotro.CMI.KnowledgeBaseExtension.Localisation;

using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib.DiscoveryManager;

using Obrotro.SMA;
using System.Runtime.InteropServices;

using System.Data.OracleClient;

namespace Obrotro.CMI.KnowledgeBaseExtension.Types
{
	/// <summary>
	/// Holds no open connection between calls; the only long-lived state is the configuration,
	/// credentials, cached schema versions and the last privilege result.
	/// </summary>
	public class CompanyDatabase : IDisposable
	{
		/// <summary>
		/// Result of the privilege probe. UNKNOWN is set whenever opening a connection or probing
		/// privileges fails, so it stays distinct from a database that was checked and found
		/// read-only.
		/// </summary>
		public enum DBPrivileges
		{
			UNKNOWN = 0,
			READPRIVILEGES = 1,
			WRITEPRIVILEGES = 2
		}

		/// <summary>
		/// Schema version this code expects. ReturnVersionInfo must report exactly this value after
		/// a schema is applied, and any lower stored version triggers a reapply.
		/// </summary>
		private const double VERSION = 1.0;
		/// <summary>
		/// Article size limit returned when the limit cannot be read: 256 * 1024 = 262144.
		/// </summary>
		private const int DEFAULTLIMIT = 256 * 1024;
		/// <summary>
		/// Cap on the size limit read from the database: 1024 * 1024 * 1024 = 1073741824, which
		/// still fits in an int.
		/// </summary>
		private const int MAXSIZE = 1024 * 1024 * 1024;
		
		/// <summary>
		/// Stays READPRIVILEGES until a dirty configuration forces GetDatabasePrivilleges to run;
		/// only the connect and probe paths change it.
		/// </summary>
		private DBPrivileges			m_ConnectionType = DBPrivileges.READPRIVILEGES;
		/// <summary>
		/// Serialises connection opening and the privilege probe, which share m_ConnectionType, the
		/// version fields and the Dirty flags.
		/// </summary>
		private object					m_dbConnectionLock = new object();

		private DBConfiguration			m_DBConfig;
		private DBCredentials			m_DBCredentials;
		/// <summary>
		/// Filled by CheckSchemaVersion from the first column of ReturnVersionInfo; the second
		/// column goes to m_DBLegacyVersion and only matters when this one is above VERSION.
		/// </summary>
		private double					m_DBVersion;
		private double					m_DBLegacyVersion;
		private AlertScope				m_alertScope;
		private bool					m_isSmaEnabled;
		private ISmaConfiguration		m_smaConfiguration;
	        
		public event EventHandler  DatabaseConfigurationChanged;  
		public event EventHandler DatabaseContentsChanged;

		/// <summary>
		/// Requires a scope whose SMA configuration can be obtained. When IsSmaAvailable is false
		/// the configuration stays null and SmaException is thrown, so no instance exists without
		/// it.
		/// </summary>
		public CompanyDatabase(AlertScope alertScope)
		{
			if (alertScope == null)
				throw new ArgumentNullException("alertScope");

			m_alertScope = alertScope;
        
			if (alertScope.IsSmaAvailable)
				m_smaConfiguration = m_alertScope.SMACommsInfo.GetISmaConfiguration();

			if (m_smaConfiguration== null)
				throw new SmaException();

			m_isSmaEnabled = m_smaConfiguration.IsSmaEnabled();

			// Dispose removes this handler. Until the event first fires, m_DBConfig is null and
			// connections are opened without any privilege probe.
			alertScope.ConnectionChangedUpdate += this.KbConnectionStringChanged;

		}
		
		#region Credentials and Configuration
		//Store the user name and password
		internal DBCredentials DBCredentials
		{
			get { return m_DBCredentials; }
			set { m_DBCredentials = value; }
		}

		internal DBConfiguration DBConfig
		{
			get { return m_DBConfig; }
			// Marking a newly assigned configuration dirty makes the next connection re-run the
			// version check, schema creation and write probe.
			set 
			{	
				m_DBConfig = value;
				
				if (m_DBConfig != null)
				{
					m_DBConfig.Dirty = true;
				}
			}
		}

		/// <summary>
		/// Writes the current configuration to the SMA subsystem as an encrypted connection string.
		/// With no configuration, the encrypted form of the empty string is written, and Decrypt
		/// turns that back into an empty string.
		/// </summary>
		public void UpdateSmaSubsystem()
		{
						
			String connectionStr = "";
  
			// Create a connection string if we have a configuration, empty string is used
			// to clear the configuration 'chosen' in the sma subsystem.
			if (m_DBConfig != null)
				connectionStr = getSmaConnectionString(m_DBConfig, m_DBCredentials);
			try
			{
				m_smaConfiguration.WriteKbConnectionString(Encryptor.Encrypt(connectionStr));
			}
			catch	(COMException ex) 
			{
				String msg = "Could not update the sma subsystem with the new connection string";
				// COM failures are rewrapped with the farm name, plus the server name when one is
				// connected, so the caller can report where the write failed.
				SmaException smaEx = SmaExceptionHelper.FromCOMException(ex, msg);
				smaEx.AffectedFarm = m_alertScope.Farm.Name;
				if (m_alertScope.Farm.CurrentConnectionServer != null)
					smaEx.AffectedServer = m_alertScope.Farm.CurrentConnectionServer.Name;
				throw smaEx;
			}
		}
	        
		/// <summary>
		/// Returns connection string suitable for passing to the SMA subsystem
		/// </summary>
		/// <returns></returns>
		private static string getSmaConnectionString(DBConfiguration dbConfiguration, DBCredentials dbCredentials)
		{
			// The oracle connection must have the password in the string, so we need the credentials
			//

			if (dbConfiguration.DBConnectionType == DBConnection.DatabaseType.ORACLE8I) 
			{
				// For Oracle the password stays in the string only when the user chose to save it;
				// otherwise it is removed before the string leaves this class.
				if (dbCredentials.SavePassword)
					return dbConfiguration.GetConnectionString(dbCredentials, DBConfiguration.PasswordOptions.Default, true);
				else
					return dbConfiguration.GetConnectionString(dbCredentials, DBConfiguration.PasswordOptions.Remove, true);
			}
			else
			{
				// Other database types get a string built from the configuration alone, without
				// the credentials.
				return dbConfiguration.GetConnectionString(true);
			}
			
		}
		
		#endregion

		public DBPrivileges DBPrivilege
		{
			get { return m_ConnectionType; }
		}

		public bool IsConnectionStringSet
		{
			get	
			{ 
				// True only when a configuration exists and its connection string is neither null
				// nor empty. The string is built twice to make this check.
				if (m_DBConfig != null)
				{
					return !(m_DBConfig.GetConnectionString()==null ||
							m_DBConfig.GetConnectionString()=="");
				}
				else
				{
					return false;
				}
			}
		}

		/// <summary>
		/// Opens a new connection on every call and returns it open; the caller owns it and must
		/// Close it. The privilege probe runs only when the configuration or credentials are dirty,
		/// so most calls just connect.
		/// </summary>
		private DBConnection EstablishWorkingConnectionToDatabase()
		{
			lock (m_dbConnectionLock)
			{
				DBConnection dbConnection = null;

				try 
				{
					dbConnection = new DBConnection(m_DBCredentials, m_DBConfig);
					dbConnection.OpenUpConnection();
				}
				catch(DBException ex) 
				{
					// A connect failure is tagged CONNECTION and resets the privilege to UNKNOWN
					// before being rethrown.
					ex.ErrorLoc = DBException.ErrorLocation.CONNECTION;
					this.m_ConnectionType = DBPrivileges.UNKNOWN;
					throw ex;
				}

				try 
				{
					// if DBConfig is Null, this is the initial establish, no connection string here
					if (this.m_DBConfig != null) 
					{

						// if anything gets changed in the connection or credentials, 
						// need to revalidate permissions, innitialize, or create the DB.
						if (m_DBConfig.Dirty || (m_DBCredentials != null && m_DBCredentials.Dirty))
						{
							try
							{
						    // May create or upgrade the schema and insert a test row; see
						    // GetDatabasePrivilleges.
						    m_ConnectionType = GetDatabasePrivilleges(dbConnection);
							} 
							catch (System.Exception ex)
							{
								// The Dirty flags stay set on this path, so the next connection
								// repeats the whole check.
								m_ConnectionType = DBPrivileges.UNKNOWN;
								throw ex;
							}

							// we just checked everything, so...
							m_DBConfig.Dirty = false;
							if (m_DBCredentials != null)
								m_DBCredentials.Dirty = false;
						}
					}
					// When m_DBConfig is null, the connection is returned without any probe.
					return dbConnection;
				}
				finally 
				{}
			}
		}

		//
		// This function runs a check query against the database
		// it returns TRUE when the query can extract *any* rows from the database
		// it returns FALSE when the query cannot extract *any* rows from the database
		//
		private bool QueryDatabase(DBConnection dbConnection, string SQLQuery)
		{
			// Any row at all counts as true. DBException, provider errors and
			// InvalidOperationException are all swallowed as false, so a failing query reads the
			// same as an empty result.
			IDataReader dbReader = null;
			try 
			{
				// DBCommand.ExecuteReader() returns either a SqlDataReader or an OracleDataReader.
				// The caller is responsible for cleaning up the resources held by the reader,
				// so make sure Close() is called after usage of the reader.
				DBCommand dbCmd = new DBCommand (dbConnection, SQLQuery, false);
				dbReader = dbCmd.ExecuteReader();
				if (dbReader.Read()) 
				{
					return true;
				}
			}
			catch (DBException) 
			{
			}
			catch (SqlException) 
			{
			}
			catch (OracleException) 
			{
			}
			catch(InvalidOperationException) 
			{
				// an exception is not strictly innapropriate here
			}
			finally 
			{
				// The reader is closed on every path, including the early return of true.
				if (dbReader != null) 
					dbReader.Close();
			}
			// failure behavior is to just return false
			return false;
		}


		/// <summary>
		/// Filters the embedded schema script line by line before it is split into batches. Lines
		/// starting with '/' are dropped. A --CTXCHECKVALUE line carries a check query after the
		/// marker, and the line after it is consumed and discarded. If the query returns any row,
		/// every later line is skipped up to and including the next --SPLIT line. Everything else
		/// is kept.
		/// </summary>
		private StringBuilder ParseOutUnwantedSqlCommands(DBConnection dbConnection, Stream strm)
		{
			// This function parses out stuff from the input data stream that should not be passed onto the database

			StringBuilder returnSql = new StringBuilder("");
			StreamReader textReader = new StreamReader(strm);
			bool isSkipping = false;


			// Peek returns -1 at the end of the stream, which ends the loop. ReadLine strips the
			// line terminator, so a newline is added back when a line is kept.
			while(textReader.Peek() >= 0) 
			{
				string nextLine = textReader.ReadLine();

				//if we are in the middle of a skip, we simply skip lines till we need to stop skipping
				if (isSkipping) 
				{
					// if the skip operation terminates, stop skipping
					// otherwise, we continue to skip the line and simply go to the next one
					if(Regex.Match(nextLine, "^--SPLIT").Success) 
					{
						isSkipping = false;	
					}
				}
				// if the line is not a comment line, we check different possibilities
				else if (!Regex.Match(nextLine, "^/").Success) 
				{
					// this is a special command
					if(Regex.Match(nextLine, "^--CTXCHECKVALUE").Success) 
					{
						// Only the marker is removed; for example, '--CTXCHECKVALUE SELECT 1 FROM
						// T' yields ' SELECT 1 FROM T' as the check query.
						string ctxCheckVersion = Regex.Replace(nextLine, "^--CTXCHECKVALUE", "");
						// we assume that there are two lines to this command if we see one.
						if(textReader.Peek() >= 0) 
							nextLine = textReader.ReadLine();

						// we only want to skip the block if QueryDatabase returns true
						if(QueryDatabase(dbConnection, ctxCheckVersion)) 
							isSkipping = true;
					}
					// this is an ordinary SQL statement and should be appended
					else
					{
						returnSql.Append(nextLine + "\n");
					}
				} 
			}

			return returnSql;
		}

		/// <summary>
		/// Calls the ReturnVersionInfo stored procedure and writes its two double columns into the
		/// ref arguments. No row, a provider error or an invalid reader state all become
		/// DBException, which GetDatabasePrivilleges treats as a missing schema.
		/// </summary>
		private void CheckSchemaVersion(DBConnection dbConnection, ref double baseVersion, ref double legacyOutVersion)
		{
			IDataReader dbReader = null; 
			try 
			{
				DBCommand dbCmd = new DBCommand(dbConnection, "ReturnVersionInfo", true);
				dbReader = dbCmd.ExecuteReader();

				if (dbReader.Read()) 
				{
					// get the info we need from this read
					baseVersion = dbReader.GetDouble(0);
					legacyOutVersion = dbReader.GetDouble(1);
				} 
				else 
				{
					DBException myException = new DBException("Unexpected value returned from ReturnVersionInfo");
					myException.ErrorLoc = DBException.ErrorLocation.READOPERATION;
					throw myException;
				}
			} 
			catch (OracleException ex) 
			{
				DBException myException = new DBException(ex);
				myException.ErrorLoc = DBException.ErrorLocation.READOPERATION;
				throw myException;
			} 
			catch (SqlException ex) 
			{
				DBException myException = new DBException(ex);
				myException.ErrorLoc = DBException.ErrorLocation.READOPERATION;
				throw myException;
			}
			catch(InvalidOperationException ex) 
			{
				// Unlike the provider cases, this path leaves ErrorLoc unset.
				throw new DBException(ex);
			}
			finally 
			{
				if (dbReader != null) 
					dbReader.Close();
			}
		}

		/// <summary>
		/// Runs the embedded schema script for the connection's database type in batches, then
		/// re-reads the version and throws unless it equals VERSION exactly.
		/// </summary>
		private void ApplySchema(DBConnection dbConnection)
		{
			Stream strm = null;
			string split = "";

			if (dbConnection.DBType == DBConnection.DatabaseType.SQLSERVER) 
			{
				// The resource is looked up first by its full manifest name and then by the bare
				// file name.
				strm = this.GetType().Assembly.GetManifestResourceStream("Obrotro.CMI.KnowledgeBaseExtension.SchemaFiles.SqlServerSchema.sql");
				if(strm == null)
				{
					// try the name without the project prefix for testing purposes
					strm = GetType().Assembly.GetManifestResourceStream("SqlServerSchema.sql");
				}
				// SQL Server batches are separated by GO, which is a client batch separator rather
				// than a statement and so cannot be sent inside a command.
				split="GO";
			} 
			else if (dbConnection.DBType == DBConnection.DatabaseType.ORACLE8I) 
			{
				strm = this.GetType().Assembly.GetManifestResourceStream("Obrotro.CMI.KnowledgeBaseExtension.SchemaFiles.OracleSchema.sql");
				if(strm == null)
				{
					// try the name without the project prefix for testing purposes
					strm = GetType().Assembly.GetManifestResourceStream("OracleSchema.sql");
				}
				// Oracle batches are separated by --SPLIT marker lines.
				split="--SPLIT";
			} 

			// returnSql contains the sql our parser has pulled out from the embedded resource file
			StringBuilder returnSql = ParseOutUnwantedSqlCommands(dbConnection, strm) ;

			
			// Things just get unwieldly after this, so we use a loop to apply the different
			// portions of the SQL statement 
			string [] sqlSegments;
			// Regex.Split matches the separator anywhere in the text, not only on its own line,
			// and removes it. For example, 'A\nGO\nB\n' becomes 'A\n' and '\nB\n'.
			sqlSegments = Regex.Split(returnSql.ToString(), split);

      
			foreach(string sqlWedge in sqlSegments) 
			{
				// special case, there seems to be errant segments of empty ones not too far off from the "split" external
				// here we get rid of them
				if (!Regex.Match(sqlWedge, "^\\s*$").Success) 
				{
					DBCommand segmentCmd = new DBCommand(dbConnection, sqlWedge , false);
					// A failing batch throws out of the loop, and the batches before it have
					// already been executed.
					segmentCmd.ExecuteScalar();
				}
			}		

			// wait a second, the oracle database is often behind schedule
			if (dbConnection.DBType == DBConnection.DatabaseType.ORACLE8I) 
			{
				// Pauses one second on Oracle before the version is read back.
				Thread.Sleep(1000);
			}


			// once the schema is applied, we verify its version
			try 
			{
				CheckSchemaVersion (dbConnection, ref m_DBVersion, ref m_DBLegacyVersion);
			} 
			catch (DBException ex) 
			{
				// Retagged so that a failure reading the version after creation can be told apart
				// from the first check.
				ex.ErrorLoc = DBException.ErrorLocation.VERIFYINGSCHEMAAFTERCREATION;
				throw ex;
			}


			// Exact comparison of doubles: only a reported 1.0 passes.
			if (m_DBVersion != VERSION) {
				DBException ex = new DBException ("Version not updated after applying schema");
				ex.ErrorLoc = DBException.ErrorLocation.VERIFYINGSCHEMAAFTERCREATION;
				throw ex;
			}


		}

		/// <summary>
		/// Proves write access by inserting and then deleting an OPTIONS row keyed by 'WriteCheck'
		/// plus a random non-negative int, such as WriteCheck12345. A DBException from either
		/// command is read by GetDatabasePrivilleges as read-only.
		/// </summary>
		private void CheckWritePermissions(DBConnection dbConnection)
		{
		
			System.Random rnd = new System.Random();

			string guid = "WriteCheck";
			string testStrValue;
			
			testStrValue = guid + rnd.Next().ToString();

			// if we can insert something, we should have write permissions
			DBCommand dbCmd = new DBCommand(dbConnection, "INSERT INTO OPTIONS (TYPE, VALUE) VALUES ('" + testStrValue + "','" + testStrValue + "')" , false);
			dbCmd.ExecuteScalar();
			

			// probably a good idea to clean up string
			DBCommand cleanupCmd = new DBCommand(dbConnection, "DELETE FROM OPTIONS WHERE TYPE='" + testStrValue + "'" , false);
			// The delete uses the same random key, so only the row just inserted is targeted.
			cleanupCmd.ExecuteScalar();
	
		}
		
		/// <summary>
		/// Decides the privilege level, creating or upgrading the schema when needed. Worked cases:
		/// version unreadable gives schema applied and WRITEPRIVILEGES; 0.9 gives schema reapplied
		/// and WRITEPRIVILEGES; 2.0 with legacy 1.0 gives the out-of-date error; 2.0 with legacy
		/// 0.5, or exactly 1.0, goes to the write probe, which returns WRITE or READ.
		/// </summary>
		private CompanyDatabase.DBPrivileges GetDatabasePrivilleges(DBConnection dbConnection)
		{
			//
			// This function states that we should create the database if at all possible.
			// it atempts to create the database upon exception.
			//
			// it first checks if it can write to the database
			//   BY reading the version # of the database... 
			//   if it cannot find the version number of the database, it creates the database
			//


			// if we can't read the options or options.badrevision sum, then we need to
			// create the schemat
			try 
			{
				CheckSchemaVersion (dbConnection, ref m_DBVersion, ref m_DBLegacyVersion);
			} 
			catch (DBException) 
			{
				
				// schema does not exist.
				// try to paste the correct schema into the database to create the wanted outcome
				try 
				{
					// Any failure to read the version, whatever its cause, leads to an attempt to
					// create the schema.
					ApplySchema(dbConnection);
				} 
				catch (DBException ex) 
				{
					ex.ErrorLoc = DBException.ErrorLocation.CREATINGSCHEMA;
					
					// sure, why not... make sure the db is closed
					if (dbConnection != null)
						dbConnection.Close();
					// This path closes the connection itself; the caller's catch then resets the
					// privilege to UNKNOWN.
					throw ex;
				}

				// we assume success in creating the schema, otherwise an exception within the ApplySchema happens

				return DBPrivileges.WRITEPRIVILEGES;
			}


			//
			// There are two cases:
			// Database Schema already exists:
			if (this.m_DBVersion < VERSION) 
			{
				try 
				{
					// Reapplies the full script to a database at a lower version; the script's
					// CTXCHECKVALUE checks decide which blocks are skipped.
					ApplySchema(dbConnection);
				} 
				catch (DBException ex) 
				{
					ex.ErrorLoc = DBException.ErrorLocation.CREATINGSCHEMA;
					throw ex;
				}
				return DBPrivileges.WRITEPRIVILEGES;
				
			}
			if (this.m_DBVersion > VERSION && m_DBLegacyVersion >= 1) 
			{
				// A newer schema is rejected only when its legacy version is at least 1; a newer
				// schema with a lower legacy version falls through to the write probe.
				string errorMessageText = LocalisedString.Load ("KnowledgeCenterExtension_Global_", "$KnowledgeDialog_KnowledgeBaseExtensionOutOfDate");
				DBException ex = new DBException(errorMessageText);
				throw ex;
			}
			

			// the case where the schema already exists
			// we don't need to deal with ctx_check. 
			
			// check to see whether we have write Privileges
			try 
			{
				// Reached only for a schema at exactly VERSION, or a newer one whose legacy
				// version is below 1.
				CheckWritePermissions(dbConnection);
			}
			catch (DBException)
			{
				//bad permissions, return as readonly
				return DBPrivileges.READPRIVILEGES;
			}
			

			// if both conditions were checked, then we assume write priveleges
			return DBPrivileges.WRITEPRIVILEGES;
		}

		/// <summary>
		/// Saves an edit made against RevisionEdited inside a transaction. Returns true with
		/// Conflict filled when the procedure reports the revision is stale, and false when the
		/// edit was saved; no result row throws. On Oracle the body is written afterwards, and the
		/// timestamp is set locally instead of read back.
		/// </summary>
		public bool EditKnowledgeArticle(int ArticleID, int RevisionEdited, KnowledgeArticle article, 
											ref KnowledgeArticle Conflict)
		{
			DBConnection dbConnection = null;
			try 
			{
				try 
				{
					// prepare to write
					dbConnection = EstablishWorkingConnectionToDatabase();

					dbConnection.StartTransaction();

					// Edit the article
					DBCommand dbCommand = new DBCommand(dbConnection, "EditArticle", true);
					dbCommand.AddParameter("iArticleID", ArticleID);
					dbCommand.AddParameter("iRevisionEdited", RevisionEdited);
					dbCommand.AddParameter("sDomain", article.Domain, 255);
					dbCommand.AddParameter("sUserName", article.Username, 20);
					dbCommand.AddParameter("sSubject", article.Subject, 100);
					// SQLServer blobs auto convert nvarchar, but we must maintain them as blobs if using oracle
					if (dbConnection.DBType != DBConnection.DatabaseType.ORACLE8I) 
					{
						// On SQL Server the body goes in as a parameter, and LastModified comes
						// back in column 6 of the result.
						dbCommand.AddParameter("sBody", article.Article);
					} 
					else 
					{
						// On Oracle the UTC time of this machine is stored on the article and
						// sent; the body is written separately once the row returns.
						article.LastModified = System.DateTime.UtcNow;
						dbCommand.AddParameter("dLastModified", article.LastModified);
					}
					IDataReader dbReader = dbCommand.ExecuteReader();

					if (dbReader.Read()) 
					{
						// Column 0 of the first row is a status: 1 means the edited revision is
						// stale, and a second row then holds the current article.
						if (GetNumber(dbConnection, dbReader, 0) == 1) 
						{
							// failure! incorrect revision was edited, produce conflict
							Conflict = new KnowledgeArticle();
							if (dbReader.Read()) 
							{
								Conflict.ArticleID = ArticleID;
								Conflict.AlertTypeGuid = article.AlertTypeGuid;
								Conflict.Revision = GetNumber(dbConnection, dbReader, 0);
								Conflict.Domain = dbReader.GetString(1);
								Conflict.Username = dbReader.GetString(2);
								Conflict.Subject = dbReader.GetString(3);
								Conflict.Article = dbReader.GetString(4);
								// A 0 in column 5 marks the current article as deleted.
								Conflict.Deleted = (GetNumber(dbConnection, dbReader, 5) == 0);
								// Returns before the commit and without raising
								// DatabaseContentsChanged; the finally block still closes the
								// connection.
								return true;
							} 
							else 
							{
								DBException ex = new DBException("Unexpected value returned from EditArticle");
								ex.ErrorLoc = DBException.ErrorLocation.WRITEOPERATION;
								throw ex;
							}
						}
						else 
						{
							if (dbConnection.DBType == DBConnection.DatabaseType.ORACLE8I) 
							{
								// Writes the body under the next revision number; for example,
								// editing revision 3 writes the body for revision 4.
								dbConnection.PerformOracleUpdateAfterInsert(ArticleID, RevisionEdited + 1, article.Article);
							} 
							else 
							{
								article.LastModified = dbReader.GetDateTime(6);
							}
						}
					}
					else 
					{
						string message = LocalisedString.Load ("KnowledgeCenterExtension_Global_", "$UnexpectedResultFromEditArticle");
						DBException ex = new DBException(message);
						ex.ErrorLoc = DBException.ErrorLocation.WRITEOPERATION;
						throw ex;
					}
					
					// The commit comes after the Oracle body update, so a failure there rolls back
					// the whole edit.
					dbConnection.CommitTransaction();

					OnDatabaseContentsChanged(new EventArgs());
				}
				catch (DBException ex) 
				{
					// Provider errors roll back and are rewrapped as WRITEOPERATION; a DBException
					// is rethrown with its own location.
					if (dbConnection != null) 
						dbConnection.RollBackTransaction();
					throw ex;
				}
				catch(SqlException ex) 
				{
					if (dbConnection != null) 
						dbConnection.RollBackTransaction();
					DBException dbEx = new DBException(ex);
					dbEx.ErrorLoc = DBException.ErrorLocation.WRITEOPERATION;
					throw dbEx;
				}
				catch(OracleException ex) 
				{
					if (dbConnection != null) 
						dbConnection.RollBackTransaction();
					DBException dbEx = new DBException(ex);
					dbEx.ErrorLoc = DBException.ErrorLocation.WRITEOPERATION;
					throw dbEx;
				}
				catch(InvalidOperationException ex) 
				{
					throw new DBException(ex);
				}
			}
			finally 
			{
				// we close our connection so as to avoid a connection overrun
				if (dbConnection != null) 
					dbConnection.Close();
			}
			// Reached only after a successful save.
			return false;
		}

		/// <summary>
		/// Asks DeleteArticle to delete the given revision without a transaction. A status of 1 in
		/// the first column returns true after one contents-changed event. Any other status raises
		/// the event too and returns false. No result row throws.
		/// </summary>
		public bool DeleteKnowledgeArticle(int ArticleID, int Revision, string Domain, string Username)
		{
			DBConnection dbConnection = null;
			try 
			{
				try 
				{
					// prepare to write
					dbConnection = EstablishWorkingConnectionToDatabase();

					// delete the article
					DBCommand dbCommand = new DBCommand(dbConnection, "DeleteArticle", true);
					dbCommand.AddParameter("iArticleID", ArticleID);
					dbCommand.AddParameter("iRevision", Revision);
					dbCommand.AddParameter("sDomain", Domain, 255);
					dbCommand.AddParameter("sUserName", Username, 20);
					
					if (dbConnection.DBType == DBConnection.DatabaseType.ORACLE8I) 
						dbCommand.AddParameter("dLastModified", System.DateTime.UtcNow);
					
					IDataReader dbReader = dbCommand.ExecuteReader();

					if (dbReader.Read())
					{
						// success condition will send an int containing 1 for 1 article deleted
						// failure condition: 0
						if (GetNumber(dbConnection, dbReader, 0) == 1) 
						{
							// success
							OnDatabaseContentsChanged(new EventArgs());
							return true;
						} 
					}
					else 
					{
						string message = LocalisedString.Load ("KnowledgeCenterExtension_Global_", "$UnexpectedResultFromDeleteArticle");
						DBException ex = new DBException(message);
						ex.ErrorLoc = DBException.ErrorLocation.WRITEOPERATION;
						throw ex;
					}

					// Raised even when the procedure reported that nothing was deleted.
					OnDatabaseContentsChanged(new EventArgs());
				}
				catch (DBException ex) 
				{
					// Every DBException, including a connection failure, is relabelled
					// WRITEOPERATION here.
					ex.ErrorLoc = DBException.ErrorLocation.WRITEOPERATION;
					throw ex;
				}
				catch(SqlException ex) 
				{
					DBException dbEx = new DBException(ex);
					dbEx.ErrorLoc = DBException.ErrorLocation.WRITEOPERATION;
					throw (dbEx);
				}
				catch(OracleException ex) 
				{
					DBException dbEx = new DBException(ex);
					dbEx.ErrorLoc = DBException.ErrorLocation.WRITEOPERATION;
					throw dbEx;
				}
				catch(InvalidOperationException ex) 
				{
					throw new DBException(ex);
				}
			}
			finally 
			{
				// we close our connection so as to avoid a connection overrun
				if (dbConnection != null) 
					dbConnection.Close();
			}

			return false;
		}

		/// <summary>
		/// Sends the whole displayed list plus the two articles to swap to SwapOrder. True only
		/// when the first result column is 1; any other value returns false, and no row throws.
		/// </summary>
		public bool SwapKnowledgeArticle(int Article1, int Article2, KnowledgeArticle[] articles)
		{
			DBConnection dbConnection = null;
			try 
			{
				StringBuilder idList = new StringBuilder("");
				StringBuilder revList = new StringBuilder("");
				string Comma = "";
				// Lists are built in reverse array order. Articles with IDs 5, 7 and 9 and
				// revisions 1, 2 and 1 give '9,7,5' and '1,2,1'; an empty array gives two empty
				// strings. Both lists are passed as parameters of size 4000.
				for (int ptr = articles.Length -1; ptr >=0; ptr--)
				{
					idList.Append(Comma + articles[ptr].ArticleID);
					revList.Append(Comma + articles[ptr].Revision);
					Comma = ","; //After the first one, always append commas to the list
				}
				try 
				{
					// prepare to write
					dbConnection = EstablishWorkingConnectionToDatabase();

					// swap the articles
					DBCommand dbCommand = new DBCommand(dbConnection, "SwapOrder",true);
					dbCommand.AddParameter("sArticleIDList", idList.ToString(), 4000);
					dbCommand.AddParameter("sRevisionList", revList.ToString(), 4000);
					dbCommand.AddParameter("iArticle1", Article1);
					dbCommand.AddParameter("iArticle2", Article2);
					IDataReader dbReader = dbCommand.ExecuteReader();

					if (dbReader.Read())
					{
						// success condition will send an int containing 1 for every article swapped 
						// failure condition: 0
						if (GetNumber(dbConnection, dbReader, 0) == 1)
						{
							// success
							OnDatabaseContentsChanged(new EventArgs());
							return true;
						} 
					}
					else 
					{
						string message = LocalisedString.Load ("KnowledgeCenterExtension_Global_", "$UnexpectedResultFromSwapOrder");
						DBException ex = new DBException(message);
						ex.ErrorLoc = DBException.ErrorLocation.WRITEOPERATION;
						throw ex;
					}

					// Raised even when the procedure reported that no swap took place.
					OnDatabaseContentsChanged(new EventArgs());
				}
				catch (DBException ex) 
				{
					ex.ErrorLoc = DBException.ErrorLocation.WRITEOPERATION;
					throw ex;
				}
				catch(SqlException ex) 
				{
					DBException dbEx = new DBException(ex);
					dbEx.ErrorLoc = DBException.ErrorLocation.WRITEOPERATION;
					throw (dbEx);
				}
				catch(OracleException ex) 
				{
					DBException dbEx = new DBException(ex);
					dbEx.ErrorLoc = DBException.ErrorLocation.WRITEOPERATION;
					throw dbEx;
				}
				catch(InvalidOperationException ex) 
				{
					throw new DBException(ex);
				}
			}
			finally 
			{
				// we close our connection so as to avoid a connection overrun
				if (dbConnection != null) 
					dbConnection.Close();
			}

			return false;
		}

		/// <summary>
		/// Sends the ID and revision lists, built in the same reverse order as
		/// SwapKnowledgeArticle, to RefreshNeeded. True only when the first result column is 1,
		/// false for any other value, and an error when no row comes back. Nothing is written, so
		/// no event is raised.
		/// </summary>
		public bool RefreshNeeded(KnowledgeArticle[] articles)
		{
			DBConnection dbConnection = null;
			try 
			{
				try 
				{
					dbConnection = EstablishWorkingConnectionToDatabase();

					StringBuilder idList = new StringBuilder("");
					StringBuilder revList = new StringBuilder("");
					string Comma = "";
					for (int ptr = articles.Length -1; ptr >=0; ptr--)
					{
						idList.Append(Comma + articles[ptr].ArticleID);
						revList.Append(Comma + articles[ptr].Revision);
						Comma = ","; //After the first one, always append commas to the list
					}

					DBCommand dbCommand = new DBCommand(dbConnection, "RefreshNeeded",true);
					dbCommand.AddParameter("sArticleIDList", idList.ToString(), 4000);
					dbCommand.AddParameter("sRevisionList", revList.ToString(), 4000);
					IDataReader dbReader = dbCommand.ExecuteReader();

					if (dbReader.Read())
					{
						// success condition will send an int containing 1 for update, 0 for no update
						// failure condition: 0
						if (GetNumber(dbConnection, dbReader, 0) == 1)
						{
							// success
							return true;
						} 
					}
					else 
					{
						string message = LocalisedString.Load ("KnowledgeCenterExtension_Global_", "$UnexpectedResultFromRefreshNeeded");
						DBException ex = new DBException(message);
						ex.ErrorLoc = DBException.ErrorLocation.READOPERATION;
						throw ex;
					}
				}
				catch (DBException ex) 
				{
					// Every DBException, including a connection failure, is relabelled
					// READOPERATION.
					ex.ErrorLoc = DBException.ErrorLocation.READOPERATION;
					throw ex;
				}
				catch(SqlException ex) 
				{
					DBException dbEx = new DBException(ex);
					dbEx.ErrorLoc = DBException.ErrorLocation.READOPERATION;
					throw (dbEx);
				}
				catch(OracleException ex) 
				{
					DBException dbEx = new DBException(ex);
					dbEx.ErrorLoc = DBException.ErrorLocation.READOPERATION;
					throw dbEx;
				}
				catch(InvalidOperationException ex) 
				{
					throw new DBException(ex);
				}
			}
			finally 
			{
				// we close our connection so as to avoid a connection overrun
				if (dbConnection != null) 
					dbConnection.Close();
			}
			return false;
		}

		/// <summary>
		/// Inserts a new article in a transaction and returns the new ArticleID from the first
		/// result column. On Oracle the body is written afterwards as revision 1; on SQL Server
		/// LastModified is read back from column 1.
		/// </summary>
		public int AddKnowledgeArticle(KnowledgeArticle article)
		{
			int returnedID = 0;
			DBConnection dbConnection = null;
			try 
			{
				try 
				{
					// prepare to write
					dbConnection = EstablishWorkingConnectionToDatabase();
					dbConnection.StartTransaction();

					// Insert into the database... we retun an ArticleID
					DBCommand dbCommand = new DBCommand(dbConnection, "InsertCompanyKnowledgeRecord", true);
					// Guid.ToString() yields 36 characters, within the size of 38.
					dbCommand.AddParameter("sAlertTypeGuid", article.AlertTypeGuid.ToString(), 38, OracleType.NChar);
					dbCommand.AddParameter("sDomain", article.Domain, 255);
					dbCommand.AddParameter("sUserName", article.Username, 20);
					dbCommand.AddParameter("sSubject", article.Subject, 100);
					// SQLServer blobs auto convert nvarchar, but we must maintain them as blobs if using oracle
					if (dbConnection.DBType != DBConnection.DatabaseType.ORACLE8I) 
					{
						dbCommand.AddParameter("sArticle", article.Article);
					} 
					else 
					{
						article.LastModified = System.DateTime.UtcNow;
						dbCommand.AddParameter("dLastModified", article.LastModified);	
					}
					IDataReader dbReader = dbCommand.ExecuteReader();

					if (dbReader.Read()) 
					{
						// On Oracle this ID is needed right away to attach the body to the new
						// row.
						returnedID = GetNumber(dbConnection, dbReader, 0);

						if (dbConnection.DBType == DBConnection.DatabaseType.ORACLE8I) 
						{
							dbConnection.PerformOracleUpdateAfterInsert(returnedID, 1, article.Article);
						} 
						else 
						{
							article.LastModified = dbReader.GetDateTime(1);
						}
					}
					else 
					{
						string message = LocalisedString.Load ("KnowledgeCenterExtension_Global_", "$UnexpectedResultFromAddArticle");
						DBException ex = new DBException(message);
						ex.ErrorLoc = DBException.ErrorLocation.WRITEOPERATION;
						throw ex;
					}
					
					dbConnection.CommitTransaction();
					OnDatabaseContentsChanged(new EventArgs());
				}
				catch (DBException ex) 
				{
					// A DBException rolls the transaction back before being relabelled
					// WRITEOPERATION.
					if (dbConnection != null) 
						dbConnection.RollBackTransaction();
					ex.ErrorLoc = DBException.ErrorLocation.WRITEOPERATION;
					throw ex;
				}
				catch(SqlException ex) 
				{
					DBException dbEx = new DBException(ex);
					dbEx.ErrorLoc = DBException.ErrorLocation.WRITEOPERATION;
					throw dbEx;
				}
				catch(OracleException ex) 
				{
					DBException dbEx = new DBException(ex);
					dbEx.ErrorLoc = DBException.ErrorLocation.WRITEOPERATION;
					throw dbEx;
				}
				catch(InvalidOperationException ex) 
				{
					throw new DBException(ex);
				}
			}
			finally 
			{
				// we close our connection so as to avoid a connection overrun
				if (dbConnection != null) 
					dbConnection.Close();
			}

			// Holds the ID read from the result, because a missing row throws before this point.
			return returnedID;
		}

		//this is to get around the "works now, doesn't work later" problem
		private int GetNumber(DBConnection dbConnection, IDataReader dbReader, int pos)
		{
			if (dbConnection.DBType == DBConnection.DatabaseType.SQLSERVER)
			{
				return dbReader.GetInt32(pos);
			}
			else if (dbConnection.DBType == DBConnection.DatabaseType.ORACLE8I) 
			{
				return (int)dbReader.GetDecimal(pos);
			} 
			else 
			{
				Debug.Assert(false);
				return 0;
			}
		}

		/// <summary>
		/// Lists all articles for one alert type from ListArticles. Columns 0 to 8 map in order to
		/// ID, revision, order index, type Guid, domain, user, last modified, subject and body. No
		/// rows gives an empty collection.
		/// </summary>
		public CollectionOfKnowledgeArticle GetKnowledgeArticle(Guid AlertTypeGuid)
		{
			CollectionOfKnowledgeArticle articles = new CollectionOfKnowledgeArticle();

			DBConnection dbConnection = null;
			try 
			{
				// DBCommand.ExecuteReader() returns either a SqlDataReader or an OracleDataReader.
				// The caller is responsible for cleaning up the resources held by the reader.
				
				// The DBConnection is closed in the finally block. 
				dbConnection = EstablishWorkingConnectionToDatabase();
				DBCommand dbCommand = new DBCommand(dbConnection, "ListArticles", true);
				dbCommand.AddParameter("sAlertTypeGuid", AlertTypeGuid.ToString(), 38, OracleType.NChar);
				IDataReader dbReader = dbCommand.ExecuteReader();
				while (dbReader.Read())
				{
					KnowledgeArticle article = new KnowledgeArticle();
					// we use our own implementation of reader.GetInt32 so that it may be translated into an 
					// int even if the database does not have an int.
					
					article.ArticleID = GetNumber(dbConnection, dbReader, 0);
					article.Revision = GetNumber(dbConnection, dbReader, 1);
					article.OrderIndex = GetNumber(dbConnection, dbReader, 2);
					// The type Guid is stored as text and parsed back into a Guid.
					article.AlertTypeGuid = new Guid(dbReader.GetString(3));
					article.Domain = dbReader.GetString(4);
					article.Username = dbReader.GetString(5);
					article.LastModified = dbReader.GetDateTime(6);
					article.Subject = dbReader.GetString(7);
					article.Article = dbReader.GetString(8);
					
					articles.Add(article);
				}
			}
			catch (DBException ex) 
			{
				ex.ErrorLoc = DBException.ErrorLocation.READOPERATION;
				throw ex;
			}
			catch(SqlException ex) 
			{
				DBException dbEx = new DBException(ex);
				dbEx.ErrorLoc = DBException.ErrorLocation.READOPERATION;
				throw (dbEx);
			}
			catch(OracleException ex) 
			{
				DBException dbEx = new DBException(ex);
				dbEx.ErrorLoc = DBException.ErrorLocation.READOPERATION;
				throw dbEx;
			}
			catch(InvalidOperationException ex) 
			{
				throw new DBException(ex);
			}
	 		finally
	 		{
	 	    if (dbConnection != null)
	 	      //make sure to close the connection so it isn't held open
	 	      dbConnection.Close();
	 		}
			
			return articles;
		}
		

		/// <summary>
		/// Reads the limit as a string column and converts it. Values above MAXSIZE are capped, so
		/// '2000000000' gives 1073741824, while '1000' is returned as it is.
		/// </summary>
		public int ReturnArticleSizeLimit()
		{
			// returns the limit that can be used when writing an article to the database.
			// MAXSIZE is the upper bound of the limit
			// DEFAULTLIMIT is returned when there's an exception.

			int returnLimit = DEFAULTLIMIT;
			// DBCommand.ExecuteReader() returns either a SqlDataReader or an OracleDataReader.
			// The caller is responsible for cleaning up the resources held by the reader.
			
			// The DBConnection is closed in the finally block. 
			DBConnection dbConnection = null;
		
			try
			{
				dbConnection = EstablishWorkingConnectionToDatabase();
				DBCommand dbCommand = new DBCommand(dbConnection, "ReturnArticleLimit", true);
				IDataReader dbReader = dbCommand.ExecuteReader();

				if (dbReader.Read()) 
				{
					// Non-numeric text throws here, and the catch below then returns DEFAULTLIMIT.
					int limit = System.Convert.ToInt32(dbReader.GetString(0));
					if (limit > MAXSIZE)
					{
						returnLimit = MAXSIZE;
					} 
					else
					{
						returnLimit = limit;
					}
				} 
				else 
				{
					// A logic error stopped it
					string message = LocalisedString.Load ("KnowledgeCenterExtension_Global_", "$UnexpectedResultFromReturnArticleLimit");
					// This exception is caught just below, so the caller gets DEFAULTLIMIT instead
					// of an error.
					DBException ex = new DBException(message);
					ex.ErrorLoc = DBException.ErrorLocation.WRITEOPERATION;
					throw ex;
				}
			}
			catch (Exception)
			{ }
			 finally
			{
			    if (dbConnection != null)
			    	//make sure to close the connection, so it isn't held open
			      dbConnection.Close();
			}

			return returnLimit;
		}
		# region MMC sink routines 
		
		
		/// <summary>
		/// Handles a new encrypted connection string from the scope. It decrypts and parses the
		/// configuration; for Oracle it also parses credentials from the same string, and for SQL
		/// Server it only makes sure a credentials object exists. It then notifies the discovery
		/// manager, tries a connection and raises DatabaseConfigurationChanged.
		/// </summary>
		private void KbConnectionStringChanged(object sender, ConnectionChangedEventArgs args)	
		{	
			string connectionString = args.ConnectionString;
			
			// Decrypt turns null into an empty string, which the check below treats as no
			// configuration.
			connectionString = Encryptor.Decrypt(connectionString);
			

			DBConfiguration dbConfig;
			
			if ((connectionString != null) && (connectionString != ""))
			{
				
				try
				{
					dbConfig= DBConfiguration.Parse(connectionString);

					if (dbConfig != null)
					{	
						if (dbConfig.DBConnectionType == DBConnection.DatabaseType.ORACLE8I)
						{
							// Oracle credentials replace any previous ones, while SQL Server keeps
							// existing credentials.
							m_DBCredentials = DBCredentials.Parse(connectionString);
						}
						else if (dbConfig.DBConnectionType == DBConnection.DatabaseType.SQLSERVER )
						{
							if( m_DBCredentials == null) 
								m_DBCredentials = new DBCredentials();
						}
					}
				}
				catch(Exception e)
				{
					// something went wrong while trying to obtain the dbconfig from the sma subsystem.
					string msg = "An exception was thrown trying to obtain the dbConfiguration from the sma subsystem";
					Trace.WriteLine(msg);
					Trace.WriteLine(e);
					// A parse failure is only traced and clears the configuration, exactly as an
					// empty string would.
					dbConfig = null;
				}
			} 
			else
			{
				dbConfig = null;
			}
			
			// Assigned to the field, bypassing the DBConfig setter, so Dirty is not forced to true
			// here.
			m_DBConfig = dbConfig;

			((BaseDiscoveryManager)m_alertScope.CMIExtension.DiscoveryManager).NoteCmoChanged(m_alertScope.Farm.MonitoringConfig, NotificationFlags.Tasks);
			
			// we just got a new connectionString, so we can evaluate if we
			// can establish a connection
			if( (m_DBConfig != null) && (m_DBCredentials != null) )
			{
				try
				{
					// Errors are swallowed; a failed connect or probe leaves m_ConnectionType at
					// UNKNOWN, and listeners can read it through DBPrivilege.
					EstablishWorkingConnectionToDatabase();
				}
				catch(Exception)
				{
				} 
			}
			OnDatabaseConfigurationChanged(new EventArgs());
		}

		/// <summary>
		/// Repeats the connection attempt after credentials change and raises
		/// DatabaseConfigurationChanged. The probe runs only if the configuration or credentials
		/// are marked dirty.
		/// </summary>
		public void NotifyCredentialsChanged() 
		{
			if( (m_DBConfig != null) && (m_DBCredentials != null) )
			{
				try
				{
					EstablishWorkingConnectionToDatabase();
				}
				catch(Exception)
				{
				} 
			}
			OnDatabaseConfigurationChanged(new EventArgs());
		}

		/// <summary>
		/// Raises the event synchronously on the calling thread; with no subscribers it does
		/// nothing.
		/// </summary>
		protected virtual void OnDatabaseConfigurationChanged(EventArgs e) 
		{
			if (DatabaseConfigurationChanged != null)
			{
				DatabaseConfigurationChanged(this, e);
			}
		}

		protected virtual void OnDatabaseContentsChanged(EventArgs e) 
		{
			if (DatabaseContentsChanged != null) 
			{
				DatabaseContentsChanged(this, e);
			}
		}

		#endregion

		/// <summary>
		/// Only detaches the connection-change handler; there is no connection to release, because
		/// every method closes its own.
		/// </summary>
		public void Dispose() 
		{
			m_alertScope.ConnectionChangedUpdate -= this.KbConnectionStringChanged;
		}

		/// <summary>
		/// Reversible character transform applied to connection strings passed to and from the SMA
		/// subsystem.
		/// </summary>
		private sealed class Encryptor
		{
                /// <summary>
                /// Key XORed into every character of the chain.
                /// </summary>
                private const char seed = '\x005A'; // Z

            internal static string Encrypt(string password)
            {
                return encryptionAlgorithm(password);
            }

            internal static string Decrypt(string encryptedPassword)
            {
                return decryptionAlgorithm(encryptedPassword);                
            }

            /// <summary>
            /// Each character is XORed with the seed XOR the previous already-encoded character
            /// (the first with the seed alone), then split into low and high bytes, each stored
            /// plus one. The output is twice as long, and each stored value is between 1 and 256.
            /// Example: 'A' (0x41) becomes 0x41 ^ 0x5A = 0x1B, stored as 0x1C and 0x01.
            /// </summary>
            private static string encryptionAlgorithm(String text)
            {                
                char[] returnText, textChars = (text != null) ? text.ToCharArray() : new char[0];
                returnText = new char[textChars.Length * 2];
                
                if (textChars.Length > 0)
                {                    
                    textChars[0] =  (char)(textChars[0] ^ seed);
                    
                    for (int i = 1; i < textChars.Length; i++)
                        textChars[i] = (char)(textChars[i] ^ (char)(textChars[i-1] ^ seed));

                    int idx = 0;
                    for (int i = 0; i < textChars.Length; i++)
                    {
                        returnText[idx]   = (char)( textChars[i] & 0xff);
                        returnText[idx+1] = (char)( textChars[i] >> 8);

                        returnText[idx]   += (char)1;
                        returnText[idx+1] += (char)1;
                        idx += 2;
                    }   
                }

                return new String(returnText);
            }

            /// <summary>
            /// Reverses encryptionAlgorithm: it subtracts one from each pair, rebuilds each
            /// character from its high and low halves, then undoes the XOR chain. A trailing odd
            /// character is dropped by the integer division. Example: 0x1C, 0x01 becomes 0x1B,
            /// 0x00, then 0x001B ^ 0x5A = 0x41.
            /// </summary>
            private static string decryptionAlgorithm(String text)
            {
                char[] textChars = (text != null) ? text.ToCharArray() : new char[0];
                char[] returnText = new char[textChars.Length/2];

                if (returnText.Length > 0)
                {
                    int idx = 0;
                    for (int i = 0; i < returnText.Length; i++)
                    {
                        // Changes only the array copy returned by ToCharArray, never the caller's
                        // string.
                        textChars[idx]   -= (char)1;
                        textChars[idx+1] -= (char)1;

                        returnText[i] = (char)(textChars[idx+1] << 8);
                        returnText[i] = (char)(returnText[i] + textChars[idx]);
                        idx += 2;
                    }
					
					
                    // temp must keep the encoded value before it is overwritten, because the next
                    // character was XORed with that encoded value.
                    char temp = returnText[0];
                    returnText[0] = (char)(returnText[0] ^ seed);

                    for (int i = 1; i < returnText.Length; i++)
                    {
                        char nextTemp = returnText[i];
                        returnText[i] = (char)(returnText[i] ^ (char)(temp ^ seed));
                        temp = nextTemp;
                    }
                }

                return new String(returnText);
            }
		} // class Encryptor
	}
}
