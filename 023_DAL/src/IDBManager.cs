/*
 * Database access contract: set the provider type and connection string, call Open, then run text
 * or stored-procedure commands with DBParameters as readers, data sets, scalars or affected-row
 * counts, optionally inside a transaction, and Close when done.
 */
using System;
using System.Data;

namespace DAL
{
	public interface IDBManager
	{
		DataProvider ProviderType { get; set; }
		string ConnectionString { get; set; }
		IDbConnection Connection { get; }
		IDbTransaction Transaction { get; }
		IDataReader DataReader { get; }
		IDbCommand Command { get; }

		void Open();
		void BeginTransaction();
		void CommitTransaction();
		IDataReader ExecuteReader(CommandType commandType, DBParameters dbParameters, string commandText);
		DataSet ExecuteDataSet(CommandType commandType, DBParameters dbParameters, string commandText);
		Object ExecuteScalar(CommandType commandType, DBParameters dbParameters, string commandText);
		int ExecuteNonQuery(CommandType commandType, DBParameters dbParameters, string commandText);
		void CloseReader();
		void Close();
		void Dispose();
	}
}
