/*
 * Lists the database names on a SQL Server. It opens a copy of the given configuration pointed at
 * master, runs sp_databases and collects the first column of each row into a string array. A null
 * or empty server name throws ArgumentException before any connection is attempted.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using Obrotro.CMI;
using Obrotro.CMI.KnowledgeBaseExtension.Types;
using System.Data.OracleClient;

namespace Obrotro.CMI.KnowledgeBaseExtension.UI.DatabaseConfiguration
{
	internal sealed class SQLDatabaseNames
	{
		private SQLDatabaseNames() {}

		public static string[] GetDatabaseNames(DBConfiguration config, DBCredentials credentials)
		{
			if (config.SqlServerName == null || config.SqlServerName.Length < 1)
			{
				throw new ArgumentException();
			}

			ArrayList names = new ArrayList();

			// Work on a clone so the caller's configuration keeps its database name. The
			// encryption setting is the caller's, as the real connection uses it.
			DBConfiguration cfg = config.Clone();

			// Every SQL Server instance has master, so the connection can open before a user
			// database is chosen.
			cfg.SqlDatabaseName = "master";

			SqlConnection conn = null;
			SqlDataReader reader = null;

			try
			{
				String connectionString = cfg.GetConnectionString(credentials);

				conn = new SqlConnection(connectionString);
				conn.Open();

				SqlCommand cmd = new SqlCommand();
				cmd.CommandType = CommandType.StoredProcedure;
				cmd.CommandText = "sp_databases";
				cmd.Connection = conn;

				reader = cmd.ExecuteReader();

				while (reader.Read())
				{
					// Column 0 of the sp_databases result is the database name.
					names.Add(reader.GetString(0));
				}                
			}
			catch (Exception e)
			{
				throw e;
			}
			finally
			{
				if (conn != null)
					conn.Close();

				if (reader != null)
					reader.Close();
			}

			// Gives the ArrayList contents back as a typed array, which is empty when no rows came
			// back.
			string[] tNames = new string[names.Count];
			names.CopyTo(tNames);

			return tNames;
		}

	}
}
