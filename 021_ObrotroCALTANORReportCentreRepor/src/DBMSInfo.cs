using System;
using System.Data;
using System.Data.OleDb;

using Obrotro.CMI.ReportCentre.Interface;

namespace Obrotro.CMI.ReportCentre.ReportTypes.ReportLib
{
	/// <summary>
	/// Summary description for DBMSInfo.
	/// </summary>
	public class DBMSInfo
	{
		/// <summary>
		/// Release 8.0 banners are reported as Oracle7, and any Oracle banner after 9 as Oracle9.
		/// </summary>
		public enum DatabaseTypeEnum
		{
			SQLServer = 0,

			Oracle7 = 1,

			Oracle8 = 2,

			Oracle9 = 3,

			Unknown = 4
		}

		/// <param name="dbConnection">The database connection to query</param>
		/// <returns>A DBMSInfo enum that identifies the type of DB that the connection is connected to</returns>
		public static DatabaseTypeEnum GetDatabaseType(OleDbConnection dbConnection)
		{
			// Stays Unknown when neither probe returns a matching row.
			DatabaseTypeEnum retVal = DatabaseTypeEnum.Unknown;
			string query = null;
			DataSet infoSet = new DataSet("Database Info");
			
			// The SQL Server probe runs first; on other engines it fails inside the catch and
			// leaves no table, which sends control to the Oracle probe.
			query = "SELECT @@VERSION 'VERSION'";
			try
			{
				OleDbDataAdapter dbAdapter = new OleDbDataAdapter(query, dbConnection);
				dbAdapter.Fill(infoSet, "DatabaseType");
			}
			catch(Exception )
			{
				//Do nothing, this just means that the query was not valid for the current active database.
			}
			// Tables.Count is nonzero only when the @@VERSION Fill succeeded.
			if(infoSet.Tables.Count != 0 && infoSet.Tables["DatabaseType"].Rows[0]["VERSION"].ToString().StartsWith("Microsoft SQL Server"))
			{
				retVal = DatabaseTypeEnum.SQLServer;
			}
			else
			{
				//If not SQLS then is it Oracle
				query = " SELECT BANNER FROM V$VERSION ";
				try
				{
					OleDbDataAdapter dbAdapter = new OleDbDataAdapter(query, dbConnection);
					dbAdapter.Fill(infoSet, "DatabaseType");
				}
				catch(Exception )
				{
					//Do nothing, this just means that the query was not valid for the current active database.
				}
				if(infoSet.Tables.Count != 0)
				{
					// Order matters: "Oracle8 Enterprise Edition Release 8.0." must be tested
					// before the general Oracle8 prefix, or those servers would be classed as
					// Oracle8.
					if((infoSet.Tables["DatabaseType"].Rows[0]["BANNER"].ToString().StartsWith("Oracle7")) ||
						(infoSet.Tables["DatabaseType"].Rows[0]["BANNER"].ToString().StartsWith("Oracle8 Enterprise Edition Release 8.0.")))
						 
					{
						retVal = DatabaseTypeEnum.Oracle7;
					}
					else if(infoSet.Tables["DatabaseType"].Rows[0]["BANNER"].ToString().StartsWith("Oracle8"))
					{
						retVal = DatabaseTypeEnum.Oracle8;
					}
					else if(infoSet.Tables["DatabaseType"].Rows[0]["BANNER"].ToString().StartsWith("Oracle9"))
					{
						retVal = DatabaseTypeEnum.Oracle9;
					}
					else if(infoSet.Tables["DatabaseType"].Rows[0]["BANNER"].ToString().StartsWith("Oracle")) // Oracle other version e.g. 10
					{
						retVal = DatabaseTypeEnum.Oracle9;
					}
				}
			}
			return retVal;
		}

		/// <summary>
		/// Indicates whether the farm is already present in the database.
		/// </summary>
		public enum FarmInDB
		{
			Present,

			NotPresent,

			UnsupportedSchema,

			NotSummaryDB,

			Error
		}

		/// <summary>
		/// Returns whether the specified farm exists in the database. <see cref="FarmInDB"/>
		/// </summary>
		/// <param name="farmName">The farm name to be checked for.</param>
		/// <param name="db">The database connection to utilize.</param>
		/// <param name="errorString">receives the description of the error when Error is returned</param>
		public static FarmInDB IsFarmInDB(string farmName, DatabaseConnection db, ref string errorString, out int version)
		{
			FarmInDB retVal = FarmInDB.NotPresent;
			errorString = "";
			OleDbConnection dbConnection = null;
			version = 0;
			try
			{
				// Stored connection strings may be protected; DecryptConnectionString returns
				// strings without the protection prefix unchanged, so plain strings work too.
				dbConnection = new OleDbConnection(DecryptConnectionString(db.ConnectionString));
				dbConnection.Open();
				retVal = IsFarmInDB(farmName, dbConnection, ref errorString, out version);
			}
			catch(Exception e)
			{
				// Failures to decrypt or open the connection end here, with version left at 0.
				retVal = FarmInDB.Error;
				errorString = e.Message;
			}
			finally 
			{
				if(dbConnection != null)
				{
					// The connection is opened here, so it is always closed here, on success or
					// error.
					dbConnection.Close();
				}
			}
			return retVal;
		}

		public static FarmInDB IsFarmInDB(string farmName, DatabaseConnection db, ref string errorString)
		{
			int version;
			return IsFarmInDB(farmName, db, ref errorString, out version);
		}

        /// <summary>
        /// Present is decided first, then overridden by UnsupportedSchema when SCHEMAVERSION has no
        /// row of 40 or more; schemaVersion stays 0 unless a supported row is found.
        /// </summary>
        public static FarmInDB IsFarmInDB(string farmName, OleDbConnection connection, ref string errorString, out int schemaVersion)
        {
            FarmInDB retVal = FarmInDB.NotPresent;
            errorString = "";
            schemaVersion = 0;
            try
            {
                string query = "SELECT FARMNAME FROM LU_FARMNAME WHERE FARMNAME = ?";
                DataSet dbSet = new DataSet();

                OleDbDataAdapter dbAdapter = new OleDbDataAdapter(query, connection);
                // The farm name goes in as an OLE DB positional parameter; null is sent as an
                // empty string so the parameter always has a value.
                dbAdapter.SelectCommand.Parameters.Add("FARMNAME", OleDbType.VarWChar).Value = farmName ?? string.Empty;
                dbAdapter.Fill(dbSet, "Farms");
                if (dbSet.Tables["Farms"].Rows.Count > 0)
                {
                    retVal = FarmInDB.Present;
                }
                //Check for version
                query = "SELECT VERSION FROM SCHEMAVERSION WHERE VERSION >= 40";
                dbSet = new DataSet();

                dbAdapter = new OleDbDataAdapter(query, connection);
                dbAdapter.Fill(dbSet, "Version");
                if (dbSet.Tables["Version"].Rows.Count == 0)
                {
                    retVal = FarmInDB.UnsupportedSchema;
                }
                else
                {
                    // Only the first qualifying row is read.
                    schemaVersion = Convert.ToInt32(dbSet.Tables["Version"].Rows[0]["VERSION"]);
                }
            }
            catch (Exception e)
            {
                // A failed query is classified by looking for the summary tables; IsSummaryDB
                // clears errorString, so NotSummaryDB and UnsupportedSchema come back with an
                // empty message.
                SummaryDBCheck isSummDB = IsSummaryDB(connection, ref errorString);
                switch (isSummDB)
                {
                    case SummaryDBCheck.IsNotSummaryDB:
                        retVal = FarmInDB.NotSummaryDB;
                        break;
                    case SummaryDBCheck.UnsupportedSchema:
                        retVal = FarmInDB.UnsupportedSchema;
                        break;
                    default:
                        retVal = FarmInDB.Error;
                        // Any other outcome, including a database that does look like a summary
                        // DB, reports Error with the original query's message rather than the one
                        // from IsSummaryDB.
                        errorString = e.Message;
                        break;
                }
            }
            return retVal;
        }

		public static FarmInDB IsFarmInDB(string farmName, OleDbConnection connection, ref string errorString)
		{
			int version;
			return IsFarmInDB(farmName, connection, ref errorString, out version);
		}

		public enum SummaryDBCheck 
		{
			IsNotSummaryDB,

			IsSummaryDB,

			UnsupportedSchema,

			Error
		}

		public static SummaryDBCheck IsSummaryDB(DatabaseConnection db, ref string errorString)
		{
			SummaryDBCheck retVal = SummaryDBCheck.IsNotSummaryDB;
			errorString = "";
			OleDbConnection dbConnection = null;
			try
			{
				// Same pattern as IsFarmInDB: own connection, opened and closed here, and any open
				// failure reported as Error.
				dbConnection = new OleDbConnection(DecryptConnectionString(db.ConnectionString));
				dbConnection.Open();
				retVal = IsSummaryDB(dbConnection, ref errorString);
			}
			catch(Exception e)
			{
				retVal = SummaryDBCheck.Error;
				errorString = e.Message;
			}
			finally 
			{
				if(dbConnection != null)
				{
					dbConnection.Close();
				}
			}
			return retVal;
		}

		/// <summary>
		/// Returns whether the database is a Summary Database
		/// </summary>
		/// <param name="connection">open database connection</param>
		/// <param name="errorString">receives the description of the error when Error is returned</param>
		public static SummaryDBCheck IsSummaryDB(OleDbConnection connection, ref string errorString)
		{
			
			
			errorString = ""; //clear!
			SummaryDBCheck retVal = SummaryDBCheck.IsNotSummaryDB;

			try
			{
				// The engine decides which catalog lists the tables: USER_OBJECTS on Oracle,
				// sysobjects with xtype 'U' (user tables) otherwise, including Unknown.
				DatabaseTypeEnum dbType = GetDatabaseType(connection);

				// Get the tables that exist in this database
				string query;
				switch(dbType)
				{
					case DBMSInfo.DatabaseTypeEnum.Oracle7:
					case DBMSInfo.DatabaseTypeEnum.Oracle8:
					case DBMSInfo.DatabaseTypeEnum.Oracle9:
						query = "SELECT OBJECT_NAME FROM USER_OBJECTS WHERE OBJECT_TYPE='TABLE' " +
							"AND OBJECT_NAME IN ('LU_FARMNAME', 'SCHEMAVERSION')";
						break;
					default: // includes DatabaseTypeEnum.SQLServer and DatabaseTypeEnum.Unknown
						query = "SELECT * FROM sysobjects WHERE xtype = 'U' " +
							"AND name IN ('LU_FARMNAME', 'SCHEMAVERSION')";
						break;
				}
				DataSet dbSet = new DataSet();

				OleDbDataAdapter dbAdapter = new OleDbDataAdapter(query, connection);
				dbAdapter.Fill(dbSet, "Tables");
				// Two rows means both LU_FARMNAME and SCHEMAVERSION exist; either missing gives
				// IsNotSummaryDB.
				if (dbSet.Tables["Tables"].Rows.Count == 2)
				{
					// Must be a summary database
					retVal = SummaryDBCheck.IsSummaryDB;
						//Check for valid schema version
						query = "SELECT VERSION FROM SCHEMAVERSION WHERE VERSION >= 40";
						dbSet = new DataSet();

						dbAdapter = new OleDbDataAdapter(query, connection);
						dbAdapter.Fill(dbSet, "Version");
						// No version row of 40 or more downgrades an otherwise valid summary
						// database to UnsupportedSchema.
						if(dbSet.Tables["Version"].Rows.Count == 0)
						{
							retVal = SummaryDBCheck.UnsupportedSchema;
						}
				}
				else
				{
					retVal = SummaryDBCheck.IsNotSummaryDB;
				}
			}
			catch(Exception e)
			{
				retVal = SummaryDBCheck.Error;
				errorString = e.Message;
			}

			return retVal;
		}

		/// <summary>
		/// Returns the latest UpdateTime for the Server table and joins with the specified parameters for the given job.
		/// </summary>
		public static DateTime GetLatestUpdateTimeForServers(OleDbConnection connection, int paramID, int jobID, string farmName) 
		{
			// MinValue comes back when no server row matches, since MAX over no rows yields NULL.
			DateTime retVal = DateTime.MinValue; //default is the smallest date we can get.

			string query;
			// paramID and jobID are ints concatenated into the text; only the farm name goes
			// through the positional ? parameter.
			query = @"
SELECT MAX(UPDATETIME) UPDATETIME
FROM
    LU_SERVER,
    LU_SERVERNAME,
    LU_FARMNAME,
    RPT_PARAMETERS
WHERE
    FK_FARMNAMEID = PK_FARMNAMEID
AND
    FARMNAME = ?
AND
    FK_SERVERNAMEID = PK_SERVERNAMEID
AND
    SERVERNAME = VALUE
AND
    PARAMID = " + paramID + @"
AND
    FK_JOBID = " + jobID + @"
";

			DataSet ds = new DataSet();
			try 
			{
			    OleDbDataAdapter dbAdapter = new OleDbDataAdapter(query, connection);
				// A CommandTimeout of 0 makes ADO.NET wait without limit for the query.
				dbAdapter.SelectCommand.CommandTimeout=0; 
				dbAdapter.SelectCommand.Parameters.Add("FARMNAME", OleDbType.VarWChar).Value = farmName ?? string.Empty;
				dbAdapter.Fill(ds, "UpdateTime");
				if(ds.Tables["UpdateTime"].Rows.Count > 0)
				{
					if((ds.Tables["UpdateTime"].Rows[0].IsNull(0) == false))
					{
						retVal = (DateTime)(ds.Tables["UpdateTime"].Rows[0])[0];
						// The value read is DateTimeKind.Unspecified, which ToLocalTime treats as
						// UTC, so stored times are taken to be UTC.
						retVal = retVal.ToLocalTime();
					}
				}
			}
			finally 
			{
				if(ds != null)
				{
					ds.Dispose();
				}
			}

			return retVal;
		}

		/// <summary>
		/// Returns the latest UpdateTime for the servers of the given farm.
		/// </summary>
		public static DateTime GetLatestUpdateTimeForServers(OleDbConnection connection, string farmName) 
		{
			DateTime retVal = DateTime.MinValue; //default is the smallest date we can get.

			string query;
			query = @"
SELECT MAX(UPDATETIME) UPDATETIME
FROM
    LU_SERVER,
    LU_SERVERNAME,
    LU_FARMNAME
WHERE
    FK_FARMNAMEID = PK_FARMNAMEID
AND
    FARMNAME = ?
AND
    FK_SERVERNAMEID = PK_SERVERNAMEID
";

			// No catch here; query and cast failures propagate to the caller, as in the paramID
			// overload.
			using (DataSet ds = new DataSet())
			{

                OleDbDataAdapter dbAdapter = new OleDbDataAdapter(query, connection);
				dbAdapter.SelectCommand.CommandTimeout=0; 
				dbAdapter.SelectCommand.Parameters.Add("FARMNAME", OleDbType.VarWChar).Value = farmName ?? string.Empty;
				dbAdapter.Fill(ds, "UpdateTime");
				if(ds.Tables["UpdateTime"].Rows.Count > 0)
				{
					if((ds.Tables["UpdateTime"].Rows[0].IsNull(0) == false))
					{
						retVal = (DateTime)(ds.Tables["UpdateTime"].Rows[0])[0];
						retVal = retVal.ToLocalTime();
					}
				}
			}

			return retVal;
		}

		/// <summary>
		/// Returns the latest UpdateTime for the servers of the given farm.
		/// </summary>
		public static DateTime GetLatestUpdateTimeForFarm(OleDbConnection connection, string farmName) 
		{
			DateTime retVal = DateTime.MinValue; //default is the smallest date we can get.

			string query;
			query = @"
SELECT MAX(UPDATETIME) UPDATETIME
FROM
    LU_SERVER,
    LU_SERVERNAME,
    LU_FARMNAME
WHERE
    FK_FARMNAMEID = PK_FARMNAMEID
AND
    FARMNAME = ?
AND
    FK_SERVERNAMEID = PK_SERVERNAMEID
";

			using (DataSet ds = new DataSet())
			{

                OleDbDataAdapter dbAdapter = new OleDbDataAdapter(query, connection);
				dbAdapter.SelectCommand.CommandTimeout=0; 
				dbAdapter.SelectCommand.Parameters.Add("FARMNAME", OleDbType.VarWChar).Value = farmName ?? string.Empty;
				dbAdapter.Fill(ds, "UpdateTime");
				if(ds.Tables["UpdateTime"].Rows.Count > 0)
				{
					if((ds.Tables["UpdateTime"].Rows[0].IsNull(0) == false))
					{
						retVal = (DateTime)(ds.Tables["UpdateTime"].Rows[0])[0];
						retVal = retVal.ToLocalTime();
					}
				}
			}

			return retVal;
		}

		public static string EncryptConnectionString(string connectionString)
		{
			return StringCryptography.ProtectString(connectionString);
		}

		public static string DecryptConnectionString(string connectionString)
		{
			return StringCryptography.UnprotectString(connectionString);
		}
	}
}
