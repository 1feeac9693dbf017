/*
 * Runs stored procedures and SQL text against SQL Server. Most public overloads pass their
 * arguments on to a four-argument form, which hands Run a delegate. Run gets a command from
 * CreateCommand, either on a new connection opened from the stored connection string or on the
 * transaction's connection, runs the delegate, then clears the command's parameters. Readers and
 * the cached Connection take separate routes. The connection string and command timeout are
 * instance state, read at the moment each connection or command is made, so changing them affects
 * only later calls.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Microsoft.Win32;

namespace Obrotro.ObtaNo.Data
{
    /// <summary>
    /// Runs stored procedures and SQL text against the monitoring database. Readers own their own
    /// connection and close it when disposed; the Connection property hands out the helper's own
    /// open connection for callers that run a transaction on it.
    /// </summary>
    public class DBHelper
    {
        /// <summary>
        /// The server's settings key, the same one the configuration library reads first.
        /// </summary>
        private const string ServerRootRegKey = @"SOFTWARE\Obrotro\System Monitoring\Server\ObtaNo\4.0";
        /// <summary>
        /// Value name read under ServerRootRegKey; when the key or this value is missing, the
        /// default constructor's connection string becomes empty.
        /// </summary>
        private const string ConnectionStringRegistryValue = "ZTECH_CONNECTION";

        /// <summary>
        /// Name of the output parameter that carries the procedure's return value in
        /// ExecuteReturnParam.
        /// </summary>
        public const string ReturnParamName = "@return_param";

        /// <summary>
        /// Read each time a connection is created, so setting ConnectionString does not change a
        /// connection that is already open, including the cached one.
        /// </summary>
        private string _connectionString;
        /// <summary>
        /// CreateCommand copies this into every command; as with SqlCommand, 0 means no limit.
        /// </summary>
        private int _commandTimeout = 30;
        /// <summary>
        /// Used only by the Connection property; no other method of this class opens, uses or
        /// closes it.
        /// </summary>
        private SqlConnection _connection;

        /// <summary>
        /// Uses the connection string of the installed server (HKLM ZTECH_CONNECTION).
        /// </summary>
        public DBHelper()
        {
            // An empty string here is only noticed when the first connection is opened, which then
            // fails.
            _connectionString = DefaultConnectionString();
        }

        public DBHelper(string connectionString)
        {
            _connectionString = connectionString;
        }

        public string ConnectionString
        {
            get { return _connectionString; }
            set { _connectionString = value; }
        }

        /// <summary>
        /// Seconds each command may run.
        /// </summary>
        public int CommandTimeout
        {
            get { return _commandTimeout; }
            set { _commandTimeout = value; }
        }

        /// <summary>
        /// The helper's own connection, opened on first use (and again after the caller closed it).
        /// </summary>
        public SqlConnection Connection
        {
            get
            {
                if (_connection == null || _connection.State == ConnectionState.Closed)
                {
                    // A new object is created instead of reopening the closed one, so a changed
                    // connection string takes effect.
                    _connection = new SqlConnection(_connectionString);
                    _connection.Open();
                }
                return _connection;
            }
        }

        private static string DefaultConnectionString()
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(ServerRootRegKey))
            {
                // OpenSubKey returns null when the key does not exist, and GetValue returns null
                // when the value is missing; both end in an empty string.
                object value = (key == null) ? null : key.GetValue(ConnectionStringRegistryValue);
                return (value == null) ? string.Empty : value.ToString();
            }
        }

        private SqlCommand CreateCommand(SqlConnection connection, SqlTransaction trans, CommandType type, string text, SqlParameter[] parameters)
        {
            SqlCommand cmd = new SqlCommand(text, connection, trans);
            cmd.CommandType = type;
            cmd.CommandTimeout = _commandTimeout;
            // A null array is allowed and null entries are skipped, so callers can leave optional
            // parameters out by passing null.
            if (parameters != null)
            {
                foreach (SqlParameter p in parameters)
                {
                    if (p != null)
                        cmd.Parameters.Add(p);
                }
            }
            return cmd;
        }

        private SqlConnection OpenConnection()
        {
            SqlConnection connection = new SqlConnection(_connectionString);
            connection.Open();
            return connection;
        }

        /// <summary>
        /// Runs the command on a connection of its own, or on the transaction's connection.
        /// </summary>
        private T Run<T>(SqlTransaction trans, CommandType type, string text, SqlParameter[] parameters, Func<SqlCommand, T> action)
        {
            // With a transaction the command runs on the transaction's connection, which is left
            // open here because the caller owns it.
            if (trans != null)
            {
                using (SqlCommand cmd = CreateCommand(trans.Connection, trans, type, text, parameters))
                {
                    T result = action(cmd);
                    // A SqlParameter can belong to only one parameter collection at a time, so
                    // clearing frees the caller's parameter objects for reuse in another command.
                    cmd.Parameters.Clear();
                    return result;
                }
            }
            // Without a transaction each call opens its own connection, and the using blocks
            // dispose it even when the command throws.
            using (SqlConnection connection = OpenConnection())
            using (SqlCommand cmd = CreateCommand(connection, null, type, text, parameters))
            {
                T result = action(cmd);
                cmd.Parameters.Clear();
                return result;
            }
        }

        #region ExecuteNonQuery

        public int ExecuteNonQuery(string procedureName, params SqlParameter[] parameters)
        {
            return ExecuteNonQuery(null, CommandType.StoredProcedure, procedureName, parameters);
        }

        public int ExecuteNonQuery(SqlTransaction trans, string procedureName, params SqlParameter[] parameters)
        {
            return ExecuteNonQuery(trans, CommandType.StoredProcedure, procedureName, parameters);
        }

        public int ExecuteNonQuery(CommandType type, string text, params SqlParameter[] parameters)
        {
            return ExecuteNonQuery(null, type, text, parameters);
        }

        public int ExecuteNonQuery(SqlTransaction trans, CommandType type, string text, params SqlParameter[] parameters)
        {
            // Returns the number of rows affected, or -1 when the command reports none, for
            // example under SET NOCOUNT ON.
            return Run(trans, type, text, parameters, cmd => cmd.ExecuteNonQuery());
        }

        #endregion

        #region ExecuteScalar

        public object ExecuteScalar(string procedureName, params SqlParameter[] parameters)
        {
            return ExecuteScalar(null, CommandType.StoredProcedure, procedureName, parameters);
        }

        public object ExecuteScalar(SqlTransaction trans, string procedureName, params SqlParameter[] parameters)
        {
            return ExecuteScalar(trans, CommandType.StoredProcedure, procedureName, parameters);
        }

        public object ExecuteScalar(CommandType type, string text, params SqlParameter[] parameters)
        {
            return ExecuteScalar(null, type, text, parameters);
        }

        public object ExecuteScalar(SqlTransaction trans, CommandType type, string text, params SqlParameter[] parameters)
        {
            // Returns the first column of the first row, null when there are no rows, and DBNull
            // when that value is NULL.
            return Run(trans, type, text, parameters, cmd => cmd.ExecuteScalar());
        }

        #endregion

        #region ExecuteReturnParam

        /// <summary>
        /// Runs the procedure with an extra output parameter (@return_param, sql_variant) and returns
        /// its value: DBNull when the procedure did not set it.
        /// </summary>
        public object ExecuteReturnParam(string procedureName, params SqlParameter[] parameters)
        {
            return ExecuteReturnParam(null, procedureName, parameters);
        }

        public object ExecuteReturnParam(SqlTransaction trans, string procedureName, params SqlParameter[] parameters)
        {
            // The procedure must declare a parameter with this name; if it does not, SQL Server
            // rejects the call for having too many arguments.
            SqlParameter returnParam = new SqlParameter(ReturnParamName, SqlDbType.Variant);
            returnParam.Direction = ParameterDirection.Output;
            // The return parameter always goes last: two caller parameters give an array of three,
            // and a null array gives an array of one.
            SqlParameter[] all = new SqlParameter[(parameters == null ? 0 : parameters.Length) + 1];
            if (parameters != null)
                parameters.CopyTo(all, 0);
            all[all.Length - 1] = returnParam;
            Run(trans, CommandType.StoredProcedure, procedureName, all, cmd => cmd.ExecuteNonQuery());
            // Output values are filled in once ExecuteNonQuery finishes, and clearing the
            // collection in Run does not erase them.
            return returnParam.Value ?? DBNull.Value;
        }

        /// <summary>
        /// Runs the procedure and hands back its parameters, with the values of output parameters
        /// filled in.
        /// </summary>
        public SqlParameter[] ExecuteReturnParams(string procedureName, params SqlParameter[] parameters)
        {
            Run(null, CommandType.StoredProcedure, procedureName, parameters, cmd => cmd.ExecuteNonQuery());
            // Returns the caller's own array, whose output parameters now hold their values; a
            // null array is returned as null.
            return parameters;
        }

        #endregion

        #region ExecuteReader

        /// <summary>
        /// The reader closes its connection when it is disposed.
        /// </summary>
        public SqlDataReader ExecuteReader(string procedureName, params SqlParameter[] parameters)
        {
            return ExecuteReader(CommandType.StoredProcedure, procedureName, parameters);
        }

        public SqlDataReader ExecuteReader(CommandType type, string text, params SqlParameter[] parameters)
        {
            return ExecuteReader(type, text, CommandBehavior.Default, parameters);
        }

        /// <summary>
        /// As above, with further reader behaviour (e.g. SchemaOnly); the connection still closes
        /// with the reader.
        /// </summary>
        public SqlDataReader ExecuteReader(CommandType type, string text, CommandBehavior behavior, params SqlParameter[] parameters)
        {
            // This is not in a using block, because the returned reader takes ownership of the
            // connection.
            SqlConnection connection = OpenConnection();
            try
            {
                using (SqlCommand cmd = CreateCommand(connection, null, type, text, parameters))
                {
                    // CloseConnection is combined with whatever behaviour the caller passed, so
                    // the caller's flags cannot drop it.
                    SqlDataReader reader = cmd.ExecuteReader(behavior | CommandBehavior.CloseConnection);
                    cmd.Parameters.Clear();
                    return reader;
                }
            }
            catch
            {
                // If no reader was returned, nothing else would close this connection, so it is
                // disposed before the exception is rethrown.
                connection.Dispose();
                throw;
            }
        }

        public SqlDataReader ExecuteReader(SqlTransaction trans, string procedureName, params SqlParameter[] parameters)
        {
            // CloseConnection is not used here, because the connection belongs to the transaction.
            // The caller must close this reader before running more commands on that connection,
            // unless the connection string enables multiple active result sets.
            using (SqlCommand cmd = CreateCommand(trans.Connection, trans, CommandType.StoredProcedure, procedureName, parameters))
            {
                SqlDataReader reader = cmd.ExecuteReader();
                cmd.Parameters.Clear();
                return reader;
            }
        }

        #endregion

        #region ExecuteDataTable / ExecuteDataSet

        public DataTable ExecuteDataTable(string procedureName, params SqlParameter[] parameters)
        {
            return ExecuteDataTable(null, CommandType.StoredProcedure, procedureName, parameters);
        }

        public DataTable ExecuteDataTable(SqlTransaction trans, string procedureName, params SqlParameter[] parameters)
        {
            return ExecuteDataTable(trans, CommandType.StoredProcedure, procedureName, parameters);
        }

        public DataTable ExecuteDataTable(CommandType type, string text, params SqlParameter[] parameters)
        {
            return ExecuteDataTable(null, type, text, parameters);
        }

        /// <summary>
        /// The first result set; an empty table when the command returns none.
        /// </summary>
        public DataTable ExecuteDataTable(SqlTransaction trans, CommandType type, string text, params SqlParameter[] parameters)
        {
            DataSet ds = ExecuteDataSet(trans, type, text, parameters);
            // When there is no result set, the empty table returned is a new one that belongs to
            // no DataSet.
            return (ds.Tables.Count > 0) ? ds.Tables[0] : new DataTable();
        }

        public DataSet ExecuteDataSet(string procedureName, params SqlParameter[] parameters)
        {
            return ExecuteDataSet(null, CommandType.StoredProcedure, procedureName, parameters);
        }

        public DataSet ExecuteDataSet(SqlTransaction trans, CommandType type, string text, params SqlParameter[] parameters)
        {
            return Run(trans, type, text, parameters, cmd =>
            {
                DataSet ds = new DataSet();
                // With the invariant locale, sorting and string comparison in the filled tables do
                // not depend on the current thread's culture.
                ds.Locale = System.Globalization.CultureInfo.InvariantCulture;
                using (SqlDataAdapter adapter = new SqlDataAdapter(cmd))
                {
                    // Each result set becomes its own table, named Table, Table1 and so on, in the
                    // order the command returns them.
                    adapter.Fill(ds);
                }
                return ds;
            });
        }

        #endregion
    }
}
