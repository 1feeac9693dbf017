using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Specialized;

using Obrotro.ObtaNo.Data;

namespace Obrotro.ObtaNo.SSHData
{
	public class Query
	{
		private int _rowIndex = -1;
		private bool _eof = false;
		private string	_procedureName		= string.Empty;
		private string	_rawSqlStatement	= string.Empty;
		private string	_connectionString	= string.Empty;
		private HybridDictionary _inputDict		= new HybridDictionary(true);
		private HybridDictionary _outputDict	= new HybridDictionary(true);
		private DataRowCollection	_dataRows;
		private bool _outputValid = false;

		private DBHelper _dbHelper = new DBHelper();

		/// <summary>
		/// Copied to the helper on every execution, so a change applies to the next call.
		/// </summary>
		private int _timeout = 60; // in seconds

		public string ProcedureName { get { return _procedureName; }
										set { _procedureName = value; } }
		public string SqlStatement { get { return _rawSqlStatement; }
										set { _rawSqlStatement = value; } }
		public string ConnectionString { get { return _connectionString; }
										set { _connectionString = value; } }
		public int Timeout { get { return _timeout; }
										set { _timeout = value; } }
		/// <summary>
		/// -1 means no result set is cached, either before any execution or when none came back.
		/// </summary>
		public int RecordCount { get { return ((_dataRows != null) ? _dataRows.Count : -1); } }

		/// <summary>
		/// This method will clear out both lists of SPROC parameters, it should be
		/// called just prior to setting up parameters for a new SPROC so the remnants
		/// of the last SPROC don't get passed (which would break it!)
		/// </summary>
		public void ClearParameters()
		{
			_inputDict.Clear();
			_outputDict.Clear();
		}

		/// <summary>
		/// This method will append an input parameter to the list of
		/// input parameters we have cached for a given SPROC
		/// </summary>
		public void AppendInputParameter(string name, int dataType,
												int dataLength, object value)
		{
			// Keys are running numbers rather than names, so each call adds a new entry even when
			// a name repeats; the key is never read back.
			_inputDict.Add((_inputDict.Count + 1).ToString(),
						DataUtility.MP(name, (SqlDbType)dataType,
										dataLength, value));
		}

		/// <summary>
		/// This method will append an output parameter to the list of
		/// output parameters we have cached for a given SPROC
		/// </summary>
		public void AppendOutputParameter(string name, int dataType,
											int dataLength, object value)
		{
			// Keyed by parameter name without regard to case, so a repeated name throws;
			// ExecuteWithOutput writes returned values back under this name.
			_outputDict.Add(name,
						DataUtility.MP(name, (SqlDbType)dataType,
										dataLength, value));
		}

		/// <summary>
		/// This method will call a sproc that returns a datatable (multirow)
		/// or a raw SQL statement.  
		/// </summary>
		public void ExecuteWithResults()
		{
			if ((_procedureName.Length == 0) && (_rawSqlStatement.Length == 0))
				throw new SystemException("You must supply either a stored procedure name or a SQL statement");

			if (_rawSqlStatement.Length > 0)
			{
				if ((_inputDict.Count != 0) || (_outputDict.Count != 0))
					throw new SystemException("You can not execute a SQL statement and define input or output parameters");
			}

			if (_connectionString.Length == 0)
				throw new SystemException("No connection string was supplied");

			DataTable dt = null;

			_dbHelper.ConnectionString = _connectionString;
			_dbHelper.CommandTimeout   = _timeout;

			// If we get called multiple times then these need to 
			//be reset to their original values
			_rowIndex = -1;
			_dataRows = null;
			// Stays at EOF unless a table comes back, so FetchNext returns false when no result
			// set exists.
			_eof = true;

			// A procedure name wins when both a name and a SQL statement are set.
			if (_procedureName.Length > 0)
			{
				SqlParameter[]	spList = new SqlParameter[_inputDict.Count];
				int i = 0;
				foreach(System.Collections.DictionaryEntry d in _inputDict)
				{
					spList[i] = (SqlParameter)d.Value;
					i++;
				}
				
				dt = _dbHelper.ExecuteDataTable(CommandType.StoredProcedure,
											_procedureName, spList);
			}
			else
				if (_rawSqlStatement.Length > 0)
					dt = _dbHelper.ExecuteDataTable(CommandType.Text,
											_rawSqlStatement);

			if (dt != null)
			{
				_dataRows = dt.Rows;
				_eof = false;
			}
		}

		/// <summary>
		///  This method calls a SPROC and returns a single
		/// "Return" value that is meant to indicate a status, etc.
		/// </summary>
		public string ExecuteReturnString()
		{
			if (_procedureName.Length == 0)
				throw new SystemException("You must supply a stored procedure name");

			if (_connectionString.Length == 0)
				throw new SystemException("No connection string was supplied");

			SqlParameter[]	spList = new SqlParameter[_inputDict.Count];
			int i = 0;
			foreach(System.Collections.DictionaryEntry d in _inputDict)
			{
				spList[i] = (SqlParameter)d.Value;
				i++;
			}
				
			_dbHelper.ConnectionString = _connectionString;
			_dbHelper.CommandTimeout   = _timeout;

			// Whatever the procedure returns is handed back to the COM caller as a string.
			return(_dbHelper.ExecuteReturnParam(_procedureName, spList).ToString());
		}

		/// <summary>
		/// Calls a SPROC that returns output parameters rather than a
		/// raw RecordSet.
		/// </summary>
		public void ExecuteWithOutput()
		{
			if (_procedureName.Length == 0)
				throw new SystemException("You must supply a stored procedure name");

			if (_connectionString.Length == 0)
				throw new SystemException("No connection string was supplied");

			if (_outputDict.Count == 0)
				throw new SystemException("You must supply at least one output parameter");
			
			SqlParameter[]	spList =
				new SqlParameter[_inputDict.Count + _outputDict.Count];

			int i = 0;
			// Cleared before the call, so if execution throws, OutputDataItem refuses to read
			// stale values.
			_outputValid = false;

			foreach(System.Collections.DictionaryEntry d in _inputDict)
			{
				spList[i] = (SqlParameter)d.Value;
				i++;
			}

			foreach(System.Collections.DictionaryEntry d in _outputDict)
			{
				spList[i] = (SqlParameter)d.Value;
				// Output parameters always go after the inputs and are forced to Output direction,
				// whatever direction they were built with.
				spList[i].Direction = ParameterDirection.Output;
				i++;
			}

			_dbHelper.ConnectionString = _connectionString;
			_dbHelper.CommandTimeout   = _timeout;

			SqlParameter[] spReturned =
				_dbHelper.ExecuteReturnParams(_procedureName, spList);

			// Now walk through our parameter list and look for ones that
			//are marked as Output, remember the value
			i = 0;
			// Counts returned Output and InputOutput parameters; output is only marked valid when
			// at least one came back.
			foreach(SqlParameter p in spReturned)
			{
				if ((p.Direction == ParameterDirection.Output) ||
						(p.Direction == ParameterDirection.InputOutput))
				{
					((SqlParameter)_outputDict[p.ParameterName]).Value = p.Value;
					i++;
				}
			}

			if (i > 0)
				_outputValid = true;
		}

		/// <summary>
		/// This method moves "forward" (i.e. the next record) in the result
		/// set we have cached.  It should be called to position prior to
		/// referencing any data items.  It will return TRUE until we have
		/// moved off the end of the recordset, at which time it'll return FALSE
		/// </summary>
		public bool FetchNext()
		{
			if (!_eof) 
			{
				// With 3 rows, FetchNext returns true three times (rows 0, 1, 2); the fourth call
				// sets EOF and every later call returns false.
				if (_dataRows.Count > _rowIndex + 1)
				{
					_rowIndex++;
				}
				else
					_eof = true;
			}
			
			return(!_eof);
		}

		/// <summary>
		/// This method should be called to return a field in the current
		/// record being pointed at (by way of FetchNext).
		/// </summary>
		public string RecordItem(string key)
		{
			// Only valid after FetchNext has returned true.
			if (_eof)
				throw new SystemException("EOF has been reached on this result set");

			DataRow drItem = _dataRows[_rowIndex];

			// Column lookup is by name; a database null comes back as an empty string.
			return(drItem[key].ToString());
		}

		/// <summary>
		/// This method should be called to return output parameters that
		/// were set when calling ExecuteWithOutput.  The value returned is
		/// the output parameter value from our cached output parameter
		/// collection that was passed to ExecuteWithOutput
		/// </summary>
		public string OutputDataItem(string key)
		{
			if (_outputValid == false)
				throw new SystemException("No output data returned from query");

			if (_outputDict.Count == 0)
				throw new SystemException("No output data query cached");

			// Key matching ignores case, as for AppendOutputParameter.
			return(((SqlParameter)_outputDict[key]).Value.ToString());
		}

		/// <summary>
		/// This method, given a connection string (that is encrypted),
		/// will return it decrypted.
		/// </summary>
		public string DecryptConnectionString(string connectionString)
		{
			return(DataUtility.DecryptConnectionString(connectionString));
		}

		/// <summary>
		/// This method, given a plain connection string,
		/// will return it encrypted.
		/// </summary>
		public string EncryptConnectionString(string connectionString)
		{
			return(DataUtility.EncryptConnectionString(connectionString));
		}
	}
}
