/*
 * Opens a SQL Server connection through DBManager and rejects the database unless it reports the
 * expected schema version. Open creates and connects the manager, then reads the version; adapters
 * then use the live manager through DBManager, and Close closes it.
 */
using System;
using System.Data;

namespace DAL
{
	public class SQLDataProvider : IDALProvider
	{
		private IDBManager dbManager;
		
		private string database = "";
		private string datasource = "";

        public SQLDataProvider(string datasource, string database) 
        {			
			this.database = database;
			this.datasource = datasource;
		}

		#region IDALProvider Members

		public DataProvider Provider
		{
			get { return DataProvider.SqlServer; }
		}

		public IDBManager DBManager
		{
			get
			{
				return dbManager;
			}
		}
		
		private string GetConnectionString(string datasource, string database)
		{
			// Uses Windows integrated authentication with pooling disabled, so each Open makes a
			// new physical connection.
			return string.Format("Data Source={0};" +
				"Initial Catalog={1};" +
                "Integrated Security=True;" +
                "Pooling=False", datasource, database);
		}
		
		private string GetDBVersion()
		{
			string version = "";
			
			// Any failure while reading, such as a missing table or column, is swallowed and
			// leaves the version empty.
			try
			{
				DBParameters dbParameters = new DBParameters(dbManager);
				IDataReader reader = dbManager.ExecuteReader(CommandType.Text, dbParameters, "select * from version");

				if (reader != null)
				{
					// Only the first row is examined, and its Version counts only when Component
					// is exactly WFDB.
					bool result = reader.Read();

					if (result)
					{
						string comp = (string)reader["Component"];
						if (string.Compare(comp, "WFDB") == 0)
						{ 
							version = (string)reader["Version"];
							reader.Close();
							return version;
                        }
					}
                }
                reader.Close();
			}
			catch
			{
			}

			return version;            
		}

		public void Open()
		{
            dbManager = new DBManager(DataProvider.SqlServer);
            dbManager.ConnectionString = GetConnectionString(datasource, database);
            dbManager.Open();
            string version = GetDBVersion();
			
			// The match is exact, so "2.0" passes while "2.00" or an empty version throws.
			if (string.Compare(version,"2.0") != 0)
			{
				throw new Exception("WFSTOREDBVERSION");
			}
		}

		public void Close()
		{
			dbManager.Close();
		}
		#endregion   
	}
}
