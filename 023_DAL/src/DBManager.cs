/*
 * Runs commands over a single ADO.NET connection whose provider kind is fixed at construction,
 * taking its connection, command and adapter objects from DBManagerFactory. Open must run first:
 * it creates and opens the connection and creates the command that BeginTransaction attaches to.
 * Each Execute method then builds a fresh command, and PrepareCommand binds it to the connection,
 * the open transaction and the parameters. After running, the method clears the parameters. The
 * transaction is state shared by all calls until CommitTransaction clears it.
 */
using System;
using System.Data;

namespace DAL
{
    /// <summary>
    /// Runs commands on one connection of the chosen provider, with the objects DBManagerFactory
    /// creates. Commands join the open transaction, if any.
    /// </summary>
    public sealed class DBManager : IDBManager, IDisposable
    {
        /// <summary>
        /// Stays null until Open runs, and each Open replaces it with a new connection.
        /// </summary>
        private IDbConnection idbConnection;
        /// <summary>
        /// Stays open after ExecuteReader returns; the caller closes it through CloseReader.
        /// </summary>
        private IDataReader idataReader;
        /// <summary>
        /// Always the most recently built command, because each Execute method replaces it.
        /// </summary>
        private IDbCommand idbCommand;
        private DataProvider providerType;
        /// <summary>
        /// Null means no transaction; PrepareCommand enlists commands only while this is set.
        /// </summary>
        private IDbTransaction idbTransaction = null;
        private string strConnection;

        public DBManager(DataProvider providerType)
        {
            this.providerType = providerType;
        }

        public DBManager(DataProvider providerType, string connectionString)
        {
            this.providerType = providerType;
            this.strConnection = connectionString;
        }

        public IDbConnection Connection
        {
            get { return idbConnection; }
        }

        public IDataReader DataReader
        {
            get { return idataReader; }
            set { idataReader = value; }
        }

        public DataProvider ProviderType
        {
            get { return providerType; }
            set { providerType = value; }
        }

        public string ConnectionString
        {
            get { return strConnection; }
            set { strConnection = value; }
        }

        public IDbCommand Command
        {
            get { return idbCommand; }
        }

        public IDbTransaction Transaction
        {
            get { return idbTransaction; }
        }

        public void Open()
        {
            idbConnection = DBManagerFactory.GetConnection(this.providerType);
            // ConnectionString must already be set, through the constructor or the property,
            // because it is copied here before opening.
            idbConnection.ConnectionString = this.ConnectionString;
            if (idbConnection.State != ConnectionState.Open)
                idbConnection.Open();
            this.idbCommand = DBManagerFactory.GetCommand(this.ProviderType);
        }

        public void Close()
        {
            // The state check makes Close repeatable, and it does nothing before Open.
            if (idbConnection != null && idbConnection.State != ConnectionState.Closed)
                idbConnection.Close();
        }

        public void Dispose()
        {
            GC.SuppressFinalize(this);
            this.Close();
            this.idbCommand = null;
            this.idbTransaction = null;
            // Open creates a new connection, so the manager can be opened again after Dispose.
            this.idbConnection = null;
        }

        public void BeginTransaction()
        {
            // A second call reuses the current transaction instead of starting another one.
            if (this.idbTransaction == null)
                idbTransaction = idbConnection.BeginTransaction();
            // Relies on the command created by Open, so Open must come first.
            this.idbCommand.Transaction = idbTransaction;
        }

        public void CommitTransaction()
        {
            if (this.idbTransaction != null)
                this.idbTransaction.Commit();
            // Cleared even when no transaction existed, so the next BeginTransaction always starts
            // a new one.
            idbTransaction = null;
        }

        public IDataReader ExecuteReader(CommandType commandType, DBParameters dbParameters, string commandText)
        {
            this.idbCommand = DBManagerFactory.GetCommand(this.ProviderType);
            PrepareCommand(idbCommand, commandType, dbParameters, commandText);
            this.DataReader = idbCommand.ExecuteReader();
            // Clearing detaches the parameter objects from this command, so the same DBParameters
            // objects can be added to another command later; a parameter can belong to only one
            // collection at a time.
            idbCommand.Parameters.Clear();
            return this.DataReader;
        }

        public void CloseReader()
        {
            if (this.DataReader != null)
                this.DataReader.Close();
        }

        public int ExecuteNonQuery(CommandType commandType, DBParameters dbParameters, string commandText)
        {
            this.idbCommand = DBManagerFactory.GetCommand(this.ProviderType);
            PrepareCommand(idbCommand, commandType, dbParameters, commandText);
            int returnValue = idbCommand.ExecuteNonQuery();
            idbCommand.Parameters.Clear();
            return returnValue;
        }

        public object ExecuteScalar(CommandType commandType, DBParameters dbParameters, string commandText)
        {
            this.idbCommand = DBManagerFactory.GetCommand(this.ProviderType);
            PrepareCommand(idbCommand, commandType, dbParameters, commandText);
            object returnValue = idbCommand.ExecuteScalar();
            idbCommand.Parameters.Clear();
            return returnValue;
        }

        public DataSet ExecuteDataSet(CommandType commandType, DBParameters dbParameters, string commandText)
        {
            this.idbCommand = DBManagerFactory.GetCommand(this.ProviderType);
            PrepareCommand(idbCommand, commandType, dbParameters, commandText);
            // The connection is already open, and Fill leaves a connection in the state it found
            // it, so the connection stays open afterwards.
            IDbDataAdapter dataAdapter = DBManagerFactory.GetDataAdapter(this.ProviderType);
            dataAdapter.SelectCommand = idbCommand;
            DataSet dataSet = new DataSet();
            // Fill adds one table per result set, named Table, Table1 and so on.
            dataAdapter.Fill(dataSet);
            idbCommand.Parameters.Clear();
            return dataSet;
        }

        /// <summary>
        /// A DBParameters with no parameters created sends the command without any.
        /// </summary>
        private void PrepareCommand(IDbCommand command, CommandType commandType, DBParameters dbParameters, string commandText)
        {
            command.Connection = this.idbConnection;
            command.CommandText = commandText;
            command.CommandType = commandType;
            if (this.idbTransaction != null)
                command.Transaction = this.idbTransaction;
            if (dbParameters != null && dbParameters.Parameters != null)
            {
                foreach (IDbDataParameter parameter in dbParameters.Parameters)
                {
                    // Providers treat a null Value as a parameter not supplied; with DBNull,
                    // AddParameters(0, "@user", null) reaches the server as SQL NULL instead.
                    if (parameter.Value == null)
                        parameter.Value = DBNull.Value;
                    command.Parameters.Add(parameter);
                }
            }
        }
    }
}
