/*
 * Creates ADO.NET provider objects for SQL Server, OLE DB or ODBC, chosen by a DataProvider value,
 * and returns them through the System.Data interfaces so callers work against those interfaces.
 * Each method switches on the provider and returns a new object with nothing configured, except
 * GetTransaction. GetTransaction gets a connection from GetConnection, sets its connection string,
 * opens it and begins a transaction on it. For a provider outside the three cases, GetConnection,
 * GetCommand, GetDataAdapter, GetParameter and GetParameters return null, while GetTransaction
 * throws.
 */
using System.Data;

using System.Data.SqlClient;
using System.Data.Odbc;
using System.Data.OleDb;

namespace DAL
{
    public sealed class DBManagerFactory
    {
        /// <summary>
        /// The private constructor blocks instantiation; every member is static.
        /// </summary>
        private DBManagerFactory()
        {
        }

        public static IDbConnection GetConnection(DataProvider providerType)
        {
            IDbConnection dbConn = null;
            switch (providerType)
            {
                case DataProvider.SqlServer:
                    dbConn = new SqlConnection();
                    break;
                case DataProvider.OleDb:
                    dbConn = new OleDbConnection();
                    break;
                case DataProvider.Odbc:
                    dbConn = new OdbcConnection();
                    break;
                default:
                    // An unknown provider gives null, so callers must check the result before
                    // using it.
                    return null;
            }
            return dbConn;
        }

        public static IDbCommand GetCommand(DataProvider providerType)
        {
            switch (providerType)
            {
                case DataProvider.SqlServer:
                    return new SqlCommand();
                case DataProvider.OleDb:
                    return new OleDbCommand();
                case DataProvider.Odbc:
                    return new OdbcCommand();
                default:
                    return null;
            }
        }

        public static IDbDataAdapter GetDataAdapter(DataProvider providerType)
        {
            switch (providerType)
            {
                case DataProvider.SqlServer:
                    return new SqlDataAdapter();
                case DataProvider.OleDb:
                    return new OleDbDataAdapter();
                case DataProvider.Odbc:
                    return new OdbcDataAdapter();
                default:
                    return null;
            }
        }

        /// <summary>
        /// The transaction is begun on a new connection to connectionString, created and opened
        /// here, not on any connection the caller already holds.
        /// </summary>
        public static IDbTransaction GetTransaction(DataProvider providerType, string connectionString)
        {
            // For an unknown provider this is null, and the next line throws
            // NullReferenceException instead of returning null.
            IDbConnection tempConn = GetConnection(providerType);
            tempConn.ConnectionString = connectionString;
            tempConn.Open();
            // The opened connection is not closed here; it stays reachable through the returned
            // transaction's Connection property, and closing it falls to the caller.
            return tempConn.BeginTransaction();
        }


        public static IDataParameter GetParameter(DataProvider providerType)
        {
            // With no default case, an unknown provider leaves this null; the result is typed
            // IDataParameter, narrower than the IDbDataParameter items from GetParameters.
            IDataParameter dpParam = null;
            switch (providerType)
            {
                case DataProvider.SqlServer:
                    dpParam = new SqlParameter();
                    break;
                case DataProvider.OleDb:
                    dpParam = new OleDbParameter();
                    break;
                case DataProvider.Odbc:
                    dpParam = new OdbcParameter();
                    break;
            }
            return dpParam;
        }

        public static IDbDataParameter[] GetParameters(DataProvider providerType, int paramsCount)
        {
            // A negative paramsCount throws OverflowException here, before the provider is
            // checked; zero gives an empty array and loops that never run.
            IDbDataParameter[] dbParameters = new IDbDataParameter[paramsCount];

            switch (providerType)
            {
                case DataProvider.SqlServer:
                    for (int i = 0; i < paramsCount; i++)
                    {
                        dbParameters[i] = new SqlParameter();
                    }
                    break;
                case DataProvider.OleDb:
                    for (int j = 0; j < paramsCount; j++)
                    {
                        dbParameters[j] = new OleDbParameter();
                    }
                    break;
                case DataProvider.Odbc:
                    for (int k = 0; k < paramsCount; k++)
                    {
                        dbParameters[k] = new OdbcParameter();
                    }
                    break;
                default:
                    // The sized array is dropped, so an unknown provider returns null rather than
                    // an array of null slots.
                    dbParameters = null;
                    break;
            }

            return dbParameters;
        }
    }
}
