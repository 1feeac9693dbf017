using System;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;

namespace ConfigurationLoggingReport
{
	/// <summary>
	/// Wrapper for the OleDbDataReader that contains the database agnostic code needed to extract the required values from the result set.
	/// This removes unnecessary differences in the implementations
	/// </summary>
    internal class DbDataReader : IDisposable
	{
		/// <summary>
		/// The reader is owned by this wrapper: Dispose disposes it, and Close closes it.
		/// </summary>
		private LogDatabaseType		myDatabaseType;
		private OleDbDataReader		myReader;			
		private bool				m_Disposed;

		/// <summary>
		/// Creates the wrapper around a OleDbDataReader.
		/// </summary>
		/// <param name="databaseType">The database type that the conversion will be done for</param>
		/// <param name="reader">An instance of OleDbDataReader that this will wrap</param>
		internal DbDataReader(LogDatabaseType databaseType, OleDbDataReader reader)
		{
			myDatabaseType = databaseType;
			myReader = reader;
		}

		/// <summary>
		/// Exposed OleDbDataReader methods that this will call on the OleDbDataReader that it is wrapping.
		/// </summary>
		internal bool Read()
		{
			return myReader.Read();
		}

		internal int GetInteger(int ordinal)
		{
			// The decimal-to-int cast drops any fractional part and throws OverflowException when
			// the value is outside the Int32 range.
			if(myDatabaseType == LogDatabaseType.Oracle)
			{
				// Because of the nature of Oracle, it does not return a 32bit int. 
				// The results must be explicitly converted to the right type.
				return (int)myReader.GetDecimal(ordinal);
			}
			
			// No cast required
			return myReader.GetInt32(ordinal);
		}

		internal string GetString(int ordinal)
		{
			return myReader.GetString(ordinal);
		}

		internal long GetChars(int ordinal, long dataIndex, Char[] buffer, int bufferIndex, int length)
		{
			return myReader.GetChars(ordinal, dataIndex, buffer, bufferIndex, length);
		}
		
		/// <summary>
		/// Passes the call through to the wrapped OleDbDataReader instance. 
		/// All the datetimes in the database should be in UTC format. 
		/// In order to ensure correct parsing of the data the data needs to be marked as being in UTC time. 
		/// The data is then converted to local time. 
		/// </summary>
		/// <param name="ordinal">The index of the column required</param>
		/// <returns>A DateTime set to the localised form of the datetime retrieved</returns>
		internal DateTime GetDateTime(int ordinal)
		{
			// SpecifyKind only relabels the value and does not shift it, so only ToLocalTime moves
			// the clock. A stored 12:00 read on a UTC+2 machine comes back as 14:00 local.
			return DateTime.SpecifyKind(myReader.GetDateTime(ordinal),DateTimeKind.Utc).ToLocalTime();
		}

		internal bool NextResult()
		{
			return myReader.NextResult();
		}

		internal void Close()
		{
			myReader.Close();	
		}

	
        /// <summary>
        /// Public implementation of Dispose method.
        /// </summary>
		public void Dispose()
		{
			Dispose(true); 
			GC.SuppressFinalize(this);
		}

	    /// <summary>
		///  Protected implementation of Dispose method.
		/// </summary>
        /// <param name="disposing">flag denoting whether object is being disposed</param>
		private void Dispose(bool disposing)
		{
			// The flag is set even when disposing is false, so the reader is disposed at most once
			// and any later Dispose call does nothing.
			if(!this.m_Disposed)
			{
				if(disposing)
				{
					myReader.Dispose();		
				}
			}
			m_Disposed = true;
		}

	}
}
