using System;
using System.Data.SqlClient;
using System.Collections;

namespace Obrotro.CMI.PSE.Core.ServiceManager.Database
{
	/// <summary>
	/// Provides functionality for finding database names on a SQL Server.
	/// </summary>
	internal static class SQLDatabaseNames
	{
		/// <summary>
		/// Fetches database names. 
		/// </summary>
		/// <param name="config"></param>
		/// <param name="credentials"></param>
		/// <returns></returns>
		internal static string[] GetDatabaseNames( DBConfiguration config, DBCredentials credentials )
		{
            if (config == null)
                throw new ArgumentNullException("config");
            if (credentials == null)
                throw new ArgumentNullException("credentials");

			ArrayList names = new ArrayList();

			//
			// get database names with sp_databases from master
			// avoid sp_configure to access the server's config itself 
			// (this opens quite a problem if available drivers/protocols don't fit, especially IP)
			//

			DBConfiguration configuration = new DBConfiguration();
			// Only the server name is taken from the caller's configuration. The query runs
			// against master because sp_databases is called there, with encryption switched off.
			configuration.SqlServerName			= config.SqlServerName;
			configuration.SqlDatabaseName		= "master";
			configuration.SqlServerAdvancedOptions.UseEncryption = false;

			SqlConnection conn = null; SqlDataReader reader = null;
			try
			{
				string connString = configuration.GetConnectionString( credentials );
				conn = new SqlConnection(connString);
				conn.Open();
				SqlCommand cmd = new SqlCommand();
				cmd.CommandType = System.Data.CommandType.StoredProcedure;
				cmd.CommandText = "sp_databases";
				cmd.Connection  = conn;

				reader = cmd.ExecuteReader();
				while ( reader.Read() == true )
				{
					// Column 0 of the sp_databases result is the database name. Names keep the
					// order the server returns them in.
					names.Add( reader.GetString(0) );
				}
			}
			catch(SqlException e)
			{
				Obrotro.CMI.PSE.Core.ServiceManager.Services.Exception.DumpException(e);
				// If ThrowException returns, execution continues and the names read so far are
				// returned.
				DBConfiguration.ThrowException( e );
			}
			// Mono's SqlClient refuses a keyword it does not know (e.g. Connection Reset) with NotSupportedException, where .NET's throws ArgumentException.
			catch(Exception e) when (e is ArgumentException || e is NotSupportedException)
			{
				Obrotro.CMI.PSE.Core.ServiceManager.Services.Exception.DumpException(e);
				DBConfiguration.ThrowException( e );
			}
			finally
			{
				// Runs on both success and failure. Each object is closed only if it was created.
				if ( conn != null    ) conn.Close();
				if ( reader != null  ) reader.Close();
			}


			string[] strNames = new string[names.Count];
			names.CopyTo( strNames ); 
			return strNames;
		}
	}
}
