/*
 * Pairs a DatabaseError value with a column name. Only code in this assembly can create one, and
 * neither field changes afterwards.
 */
namespace ZalmeLio.WindowsInstaller
{
	public sealed class DatabaseErrorInformation
	{
		internal DatabaseErrorInformation(DatabaseError error, string columnName)
		{
			this._error = error;
			this._columnName = columnName;
		}
		public DatabaseError Error
		{
			get
			{
				return this._error;
			}
		}
		public string ColumnName
		{
			get
			{
				return this._columnName;
			}
		}
		private DatabaseError _error;
		private string _columnName;
	}
}
