/*
 * Wraps one database connection that goes to either SQL Server or Oracle, chosen by
 * DBConfiguration.DBConnectionType, and DBCommand builds and runs commands against it. The
 * expected order is OpenUpConnection, an optional StartTransaction, then new DBCommand objects,
 * AddParameter calls, and ExecuteScalar or ExecuteReader. A DBCommand reads the Oracle transaction
 * when it is constructed, so it must be created after StartTransaction. Transactions exist only on
 * the Oracle branch; for SQL Server the transaction methods do nothing. Provider and
 * InvalidOperation exceptions are rethrown wrapped in Exceptions.DBException.
 * PerformOracleUpdateAfterInsert writes article text into an existing row as an NCLOB, inside the
 * current Oracle transaction.
 */
namespace Obrotro.CMI.KnowledgeBaseExtension.Types
{
	using System;
	using System.Data;
	using System.Data.OracleClient;
	using System.Data.SqlClient;
    using System.Text;
	using Obrotro.CMI.KnowledgeBaseExtension;
	using Obrotro.CMI.KnowledgeBaseExtension.Localisation;

	/// <summary>
	/// This class is just a melting pot to group together some related functions.
	/// </summary>
	public class DBConnection
	{
		/// <summary>
		/// Every method branches on this value. For any other value the connection and transaction
		/// methods do nothing, and both execute methods return null.
		/// </summary>
		public enum DatabaseType
		{
			ORACLE8I = 1,
			SQLSERVER = 2
		};

		/// <summary>
		/// After CreateConnectionObject, only the connection for the configured type is kept. The
		/// other connection field is set to null.
		/// </summary>
		private OracleConnection m_OracleConnection;
		private SqlConnection m_SQLConnection;
		/// <summary>
		/// Set only by StartTransaction. Commit, rollback, the CLOB update and new Oracle commands
		/// all read it.
		/// </summary>
		private OracleTransaction m_OracleTrans;
		private DBCredentials m_DBCredentials;
		private DBConfiguration m_DBConfig;

		internal DBConnection(DBCredentials dbCredentials, DBConfiguration dbConfiguration)
		{
			m_DBCredentials = dbCredentials;
			m_DBConfig = dbConfiguration;
		}

        public DatabaseType DBType
		{
			get
			{
				return this.m_DBConfig.DBConnectionType;
			}
		}

		public OracleConnection OracleConn
		{
			get
			{
				return this.m_OracleConnection;
			}
		}

		public SqlConnection SQLConn
		{
			get
			{
				return this.m_SQLConnection;
			}
		}

		public OracleTransaction OracleTrans
		{
			get
			{
				return this.m_OracleTrans;
			}
		}

		internal DBConfiguration DBConfig
		{
			get
			{
				return this.m_DBConfig;
			}

			set
			{
				this.m_DBConfig = value;
			}
		}

		internal DBCredentials DBCredentials
		{
			get
			{
                // Created lazily as an empty DBCredentials, so GetConnectionString is never handed
                // null from here.
                if(this.m_DBCredentials == null)
                {
                    this.m_DBCredentials = new DBCredentials();
                }
				return this.m_DBCredentials;
			}

			set
			{
				this.m_DBCredentials = value;
			}
		}

        /// <summary>
        /// Throws a localised DBException when no configuration is set. An existing connection of
        /// the configured type is closed before it is replaced by one built from the current
        /// credentials. This lets a changed configuration or changed credentials take effect on the
        /// next open.
        /// </summary>
        private void CreateConnectionObject()
		{
            if (this.m_DBConfig == null)
			{
                throw new Exceptions.DBException(LocalisedString.Load("KnowledgeCenterExtension_Global_", "$ConnectionStringReset"));
			}

            if (this.m_DBConfig.DBConnectionType == DBConnection.DatabaseType.SQLSERVER)
            {
                if(this.m_SQLConnection != null)
                {
                    this.m_SQLConnection.Close();
                }

                try
                {
                    this.m_SQLConnection = new SqlConnection(this.m_DBConfig.GetConnectionString(this.DBCredentials));
                }
                catch (InvalidOperationException e)
                {
                    throw new Exceptions.DBException(e);
                }
                catch (SqlException e)
                {
                    throw new Exceptions.DBException(e);
                }
                this.m_OracleConnection = null;
                return ;
            }

            if (this.m_DBConfig.DBConnectionType == DBConnection.DatabaseType.ORACLE8I)
			{
                if(this.m_OracleConnection != null)
                {
                    this.m_OracleConnection.Close();
                }
                try
                {
                    this.m_OracleConnection = new OracleConnection(this.m_DBConfig.GetConnectionString(this.DBCredentials));
                }
                catch (InvalidOperationException e)
                {
                    throw new Exceptions.DBException(e);
                }
                catch (OracleException e)
                {
                    throw new Exceptions.DBException(e);
                }
                this.m_SQLConnection = null;
            }
		}

        public void Close()
        {
            if (this.m_DBConfig.DBConnectionType == DBConnection.DatabaseType.SQLSERVER)
            {
                this.m_SQLConnection.Close();
            }
            else if (this.m_DBConfig.DBConnectionType == DBConnection.DatabaseType.ORACLE8I)
            {
                this.m_OracleConnection.Close();
            }
        }

		/// <summary>
		/// Each call builds a fresh connection object and then opens it. A DllNotFoundException on
		/// open means the Oracle client libraries are absent, and it is turned into a localised
		/// message.
		/// </summary>
		public void OpenUpConnection()
		{
			this.CreateConnectionObject();
			

            if (this.m_DBConfig.DBConnectionType == DBConnection.DatabaseType.SQLSERVER)
            {
                try
                {
                    this.m_SQLConnection.Open();
                }
                catch (InvalidOperationException e)
                {
                    throw new Exceptions.DBException(e);
                }
                catch (SqlException e)
                {
                    throw new Exceptions.DBException(e);
                }
            }
            else if (this.m_DBConfig.DBConnectionType == DBConnection.DatabaseType.ORACLE8I)
			{
				try
				{
					this.m_OracleConnection.Open();
				}
				catch (System.DllNotFoundException)
				{
                    throw new Exceptions.DBException(LocalisedString.Load("KnowledgeCenterExtension_Global_", "$NoOracleClient"));
				}
				catch (InvalidOperationException e)
				{
					throw new Exceptions.DBException(e);
				}
				catch (OracleException e)
				{
					throw new Exceptions.DBException(e);
				}
			}
        }

		/// <summary>
		/// Must follow OpenUpConnection, because BeginTransaction needs an open Oracle connection.
		/// </summary>
		public void StartTransaction()
		{
			if (this.m_DBConfig.DBConnectionType == DBConnection.DatabaseType.ORACLE8I)
			{
				try
				{
					this.m_OracleTrans = this.m_OracleConnection.BeginTransaction();
				}
				catch (OracleException e)
				{
					throw new Exceptions.DBException(e);
				}
				catch (InvalidOperationException e)
				{
					throw new Exceptions.DBException(e);
				}
			}
        }

		/// <summary>
		/// Works only after StartTransaction has set m_OracleTrans.
		/// </summary>
		public void CommitTransaction()
		{
			if (this.m_DBConfig.DBConnectionType == DBConnection.DatabaseType.ORACLE8I)
			{
				try
				{
					this.m_OracleTrans.Commit();
				}
				catch (OracleException e)
				{
					throw new Exceptions.DBException(e);
				}
				catch (InvalidOperationException e)
				{
					throw new Exceptions.DBException(e);
				}
			}
        }

		public void RollBackTransaction()
		{
			if (this.m_DBConfig.DBConnectionType == DBConnection.DatabaseType.ORACLE8I)
			{
				try
				{
					this.m_OracleTrans.Rollback();
				}
				catch (OracleException e)
				{
					throw new Exceptions.DBException(e);
				}
				catch (InvalidOperationException e)
				{
					throw new Exceptions.DBException(e);
				}
			}
        }

        /// <summary>
        /// Runs in two round trips on one command. First an anonymous PL/SQL block creates a
        /// temporary NCLOB and returns its locator through an output parameter. The method then
        /// writes the text into it and binds that locator in an UPDATE. The row with this ArticleId
        /// and Revision must already exist; if none matches, nothing changes and no error is
        /// raised.
        /// </summary>
        public void PerformOracleUpdateAfterInsert(int ArticleId, int Revision, string Article)
        {
            try
            {
                //create a temporary clob object
                OracleTransaction myTrans = this.OracleTrans;
                OracleCommand oraCmd = this.OracleConn.CreateCommand();
                oraCmd.Transaction = myTrans;
                oraCmd.CommandText = "DECLARE dpNClob NCLOB;" +
                    " BEGIN" +
                    " DBMS_LOB.CREATETEMPORARY(dpNClob, False, 0);" +
                    " :tmpNClob := dpNClob;" +
                    " END;";
                oraCmd.Parameters.Add("tmpNClob", OracleType.NClob).Direction = ParameterDirection.Output;
                oraCmd.ExecuteNonQuery();

                //get the last affected row result(this clob locator)
                OracleLob nclobOfArticle = (OracleLob)oraCmd.Parameters[0].Value;

                //populate  the clob with data
                nclobOfArticle.BeginBatch(OracleLobOpenMode.ReadWrite);
                // Text is written as UTF-16, so "abc" becomes 6 bytes.
                nclobOfArticle.Write(System.Text.Encoding.Unicode.GetBytes(Article), 0, System.Text.Encoding.Unicode.GetByteCount(Article));
                nclobOfArticle.EndBatch();

                //clob object update
                oraCmd.Parameters.Clear();
                oraCmd.CommandText = "UPDATE KNOWLEDGEBASE SET ARTICLE = :nclb WHERE ARTICLEID = :articleId AND REVISION = :revision";
                oraCmd.CommandType = CommandType.Text;
                oraCmd.Parameters.Add("nclb", OracleType.NClob).Value = nclobOfArticle;
                oraCmd.Parameters.Add("articleId", OracleType.Int32).Value = ArticleId;
                oraCmd.Parameters.Add("revision", OracleType.Int32).Value = Revision;
                oraCmd.ExecuteNonQuery();
            }
            catch (OracleException e)
            {
                throw new Exceptions.DBException(e);
            }
            catch (InvalidOperationException e)
            {
                throw new Exceptions.DBException(e);
            }
        }
    }

	public class DBCommand
	{
		private OracleCommand	m_OracleCommand;
		private SqlCommand		m_SQLCommand;
		private DBConnection	m_Connection;

		/// <summary>
		/// storedProcedure is either a procedure name or plain SQL text, and storedProcedureBool
		/// says which. For an Oracle procedure, the name gets a "KnowledgeCenter." prefix and a
		/// refCursor output parameter is added first; that cursor supplies the rows for
		/// ExecuteReader. The Oracle transaction is captured here, not at execution.
		/// </summary>
		public DBCommand(DBConnection connection, string storedProcedure, bool storedProcedureBool)
		{
			this.m_Connection = connection;

			if (this.m_Connection.DBType == DBConnection.DatabaseType.SQLSERVER)
			{
				try
				{
					this.m_SQLCommand = new SqlCommand(storedProcedure, this.m_Connection.SQLConn);
					if (storedProcedureBool)
					{
						this.m_SQLCommand.CommandType = CommandType.StoredProcedure;
					}
				}
				catch (SqlException e)
				{
					throw new Exceptions.DBException(e);
				}
				catch (InvalidOperationException e)
				{
					throw new Exceptions.DBException(e);
				}
			}
			else if (this.m_Connection.DBType == DBConnection.DatabaseType.ORACLE8I)
			{
				if (storedProcedureBool)
				{
					try
					{
						if (this.m_Connection.OracleTrans == null)
						{
							this.m_OracleCommand = new OracleCommand("KnowledgeCenter." + storedProcedure, this.m_Connection.OracleConn);
						}
						else
						{
							this.m_OracleCommand = new OracleCommand("KnowledgeCenter." + storedProcedure, this.m_Connection.OracleConn, this.m_Connection.OracleTrans);
						}
						this.m_OracleCommand.CommandType = CommandType.StoredProcedure;
						OracleParameter myParameter = this.m_OracleCommand.Parameters.Add("refCursor", OracleType.Cursor);
						myParameter.Direction = ParameterDirection.Output;

					}
					catch (OracleException e)
					{
						throw new Exceptions.DBException(e);
					}
					catch (InvalidOperationException e)
					{
						throw new Exceptions.DBException(e);
					}
				}
				else
				{
					try
					{
						// Plain Oracle text is always given the current transaction, which may be
						// null.
						this.m_OracleCommand = new OracleCommand(storedProcedure, this.m_Connection.OracleConn, this.m_Connection.OracleTrans);
					}
					catch (OracleException e)
					{
						throw new Exceptions.DBException(e);
					}
					catch (InvalidOperationException e)
					{
						throw new Exceptions.DBException(e);
					}
				}
			}
		}

		public void AddParameter(string parameterName, string setValue)
		{
			if (this.m_Connection.DBType == DBConnection.DatabaseType.SQLSERVER)
			{
				try
				{
					this.m_SQLCommand.Parameters.Add("@" + parameterName, SqlDbType.NVarChar).Value = setValue;
				}
				catch (SqlException e)
				{
					throw new Exceptions.DBException(e);
				}
				catch (InvalidOperationException e)
				{
					throw new Exceptions.DBException(e);
				}
			}
			else if (this.m_Connection.DBType == DBConnection.DatabaseType.ORACLE8I)
			{
				try
				{
					this.m_OracleCommand.Parameters.Add(parameterName, OracleType.NVarChar).Value = setValue;
				}
				catch (OracleException e)
				{
					throw new Exceptions.DBException(e);
				}
				catch (InvalidOperationException e)
				{
					throw new Exceptions.DBException(e);
				}
			}
		}

		public void AddParameter(string parameterName, string setValue, int length)
		{
			AddParameter(parameterName, setValue, length, OracleType.NVarChar);
		}

		/// <summary>
		/// oracleType applies only on Oracle. SQL Server always uses NVarChar with the given
		/// length.
		/// </summary>
		public void AddParameter(string parameterName, string setValue, int length, OracleType oracleType)
		{
			if (this.m_Connection.DBType == DBConnection.DatabaseType.SQLSERVER)
			{
				try
				{
					this.m_SQLCommand.Parameters.Add("@" + parameterName, SqlDbType.NVarChar, length).Value = setValue;
				}
				catch (SqlException e)
				{
					throw new Exceptions.DBException(e);
				}
				catch (InvalidOperationException e)
				{
					throw new Exceptions.DBException(e);
				}
			}
			else if (this.m_Connection.DBType == DBConnection.DatabaseType.ORACLE8I)
			{
				try
				{
					this.m_OracleCommand.Parameters.Add(parameterName, oracleType, length).Value = setValue;
				}
				catch (OracleException e)
				{
					throw new Exceptions.DBException(e);
				}
				catch (InvalidOperationException e)
				{
					throw new Exceptions.DBException(e);
				}
			}
		}

		public void AddParameter(string parameterName, int setValue)
		{
			if (this.m_Connection.DBType == DBConnection.DatabaseType.SQLSERVER)
			{
				try
				{
					this.m_SQLCommand.Parameters.Add("@" + parameterName, SqlDbType.Int).Value = setValue;
				}
				catch (SqlException e)
				{
					throw new Exceptions.DBException(e);
				}
				catch (InvalidOperationException e)
				{
					throw new Exceptions.DBException(e);
				}
			}
			else if (this.m_Connection.DBType == DBConnection.DatabaseType.ORACLE8I)
			{
				try
				{
					this.m_OracleCommand.Parameters.Add(parameterName, OracleType.Int32).Value = setValue;
				}
				catch (OracleException e)
				{
					throw new Exceptions.DBException(e);
				}
				catch (InvalidOperationException e)
				{
					throw new Exceptions.DBException(e);
				}
			}
		}

		public void AddParameter(string parameterName, DateTime date)
		{
			if (this.m_Connection.DBType == DBConnection.DatabaseType.SQLSERVER)
			{
				try
				{
					this.m_SQLCommand.Parameters.Add("@" + parameterName, SqlDbType.DateTime).Value = date;
				}
				catch (SqlException e)
				{
					throw new Exceptions.DBException(e);
				}
				catch (InvalidOperationException e)
				{
					throw new Exceptions.DBException(e);
				}
			}
			else if (this.m_Connection.DBType == DBConnection.DatabaseType.ORACLE8I)
			{
				try
				{
					this.m_OracleCommand.Parameters.Add(parameterName, OracleType.DateTime).Value = date;
				}
				catch (OracleException e)
				{
					throw new Exceptions.DBException(e);
				}
				catch (InvalidOperationException e)
				{
					throw new Exceptions.DBException(e);
				}
			}
		}

		/// <summary>
		/// Returns null when the database type matches neither branch.
		/// </summary>
		public object ExecuteScalar()
		{
			if (this.m_Connection.DBType == DBConnection.DatabaseType.SQLSERVER)
			{
				try
				{
					return this.m_SQLCommand.ExecuteScalar();
				}
				catch (SqlException e)
				{
					throw new Exceptions.DBException(e);
				}
				catch (InvalidOperationException e)
				{
					throw new Exceptions.DBException(e);
				}
			}
			else if (this.m_Connection.DBType == DBConnection.DatabaseType.ORACLE8I)
			{
				try
				{
					return this.m_OracleCommand.ExecuteScalar();
				}
				catch (OracleException e)
				{
					throw new Exceptions.DBException(e);
				}
				catch (InvalidOperationException e)
				{
					throw new Exceptions.DBException(e);
				}
			}

			return null;
		}

		/// <summary>
		/// The caller owns the returned reader and must close it.
		/// </summary>
		public IDataReader ExecuteReader()
		{
			if (this.m_Connection.DBType == DBConnection.DatabaseType.SQLSERVER)
			{
				try
				{
					return this.m_SQLCommand.ExecuteReader();
				}
				catch (SqlException e)
				{
					throw new Exceptions.DBException(e);
				}
				catch (InvalidOperationException e)
				{
					throw new Exceptions.DBException(e);
				}
			}
			else if (this.m_Connection.DBType == DBConnection.DatabaseType.ORACLE8I)
			{
				try
				{
					return this.m_OracleCommand.ExecuteReader();
				}
				catch (OracleException e)
				{
					throw new Exceptions.DBException(e);
				}
				catch (InvalidOperationException e)
				{
					throw new Exceptions.DBException(e);
				}
			}

			return null;
		}
	}
}
