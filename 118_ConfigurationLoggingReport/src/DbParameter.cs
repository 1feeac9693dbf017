using System.Data;
using System.Data.Common;
using System.Data.OleDb;

namespace ConfigurationLoggingReport
{
	/// <summary>
	/// Wrapper for the OleDbDataParameter that contains the database agnostic code needed to extract the required values from the result set.
	/// This removes unnecessary differences in the implementations
	/// </summary>
    internal class DbParameter
	{
		/// <summary>
		/// The type of database that will be used.
		/// </summary>
		private LogDatabaseType		myDatabaseType;
		
		/// <summary>
		/// The wrapped parameter.
		/// </summary>
		private OleDbParameter		myParameter;
		
		///<summary>
		/// Used to convert the class directly into the object that represents it in the library
		/// </summary>
		public static implicit operator OleDbParameter(DbParameter parameter)
		{
			// This returns the wrapped instance itself. Values set later through Value, Direction
			// or Size show up on the converted object. A null DbParameter throws
			// NullReferenceException here.
			return parameter.myParameter;
		}

		/// <summary>
		/// Creates a new instance of OleDbParameter
		/// </summary>
		/// <param name="name">Name to be used to identify the parameter</param>
		/// <param name="dataType">The type of Parameter that is needed in terms of size and type</param>
		internal DbParameter(string name, OleDbType dataType)
		{
			// The "@" prefix is fixed into the name at construction. Setting DatabaseType
			// afterwards does not rename the parameter.
			if(myDatabaseType == LogDatabaseType.SQLServer)
			{
				name = "@" + name;
			}
			// OLE DB matches parameters to "?" placeholders by their position. The order in which
			// parameters are added to the command therefore decides the binding, not the name.
			myParameter = new OleDbParameter(name, dataType);
		}
		
		/// <summary>
		/// Creates a new instance of OleDbParameter
		/// </summary>
		/// <param name="name">Name to be used to identify the parameter</param>
		/// <param name="dataType">The type of Parameter that is needed in terms of size and type</param>
		/// <param name="size">The Size of the parameter that is required for (Numeric - Precision, Tables, Strings(Calc Length))</param>
		internal DbParameter(string name, OleDbType dataType, int size)
		{
			if(myDatabaseType == LogDatabaseType.SQLServer)
			{
				name = "@" + name;
			}
			// For string types the size is the maximum length. For numeric types it carries the
			// precision.
			myParameter = new OleDbParameter(name, dataType, size);
		}

		/// <summary>
		/// Exposed member for the type of database in use
		/// </summary>
		internal LogDatabaseType DatabaseType
		{
			// This is write-only, and only the constructors read the field.
			set{myDatabaseType = value;}
		}
		
		/// <summary>
		/// Exposed member for the type of the value of the parameter
		/// </summary>
		internal object Value
		{
			get{return myParameter.Value;}
			set{myParameter.Value = value;}
		}
		
		/// <summary>
		/// Exposed member for the direction of the parameter (In, Out, In/Out, Return Value)
		/// </summary>
		internal ParameterDirection Direction
		{
			get{return myParameter.Direction;}
			set{myParameter.Direction = value;}
		}
		
		/// <summary>
		/// Exposed member for the size of the parameter
		/// </summary>
		internal int Size
		{
			get{return myParameter.Size;}
			set{myParameter.Size = value;}
		}
	}
}
