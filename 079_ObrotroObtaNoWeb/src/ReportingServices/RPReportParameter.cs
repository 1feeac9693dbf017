namespace Obrotro.ObtaNo.Web.ReportingServices
{
	/// <summary>
	///  The <see cref="RPReportParameter"/> type is used to pass report parameter information back
	/// to the caller.
	/// </summary>
	public class RPReportParameter
	{

		/// <summary>
		///  Name of the report parameter.
		/// </summary>
		private string _name;

		/// <summary>
		///  True allows null value selection.
		/// </summary>
		private bool _nullable;

		/// <summary>
		///  True allows zero-length string values.
		/// </summary>
		private bool _allowBlank;

		/// <summary>
		///  True means this parameter is in the old v1.0 query-parameter style and should not be 
		/// treated as a "real" report parameter.
		/// </summary>
		private bool _queryParameter;

		/// <summary>
		///  List of values.  Could be a simple list of text values, or a list of name-value pairs.
		/// </summary>
		private RPValidValue[] _validValues;

		/// <summary>
		///  Retrieves or sets the name of the report parameter.
		/// </summary>
		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}

		/// <summary>
		///  Retrieves or sets whether or not the parameter allows null value selection.
		/// </summary>
		public bool Nullable
		{
			// Independent of AllowBlank: this governs null, while AllowBlank governs the
			// zero-length string.
			get { return _nullable; }
			set { _nullable = value; }
		}

		/// <summary>
		///  Retrieves or sets whether the report parameter allows zero-length string values.
		/// </summary>
		public bool AllowBlank
		{
			get { return _allowBlank; }
			set { _allowBlank = value; }
		}

		/// <summary>
		/// Retrieves or sets whether the report parameter is a query parameter in the old v1.0 style 
		/// and should not be treated as a "real" report parameter.
		/// </summary>
		public bool QueryParameter
		{
			// When true, code listing report parameters is meant to skip this entry.
			get { return _queryParameter; }
			set { _queryParameter = value; }
		}

		/// <summary>
		///  Retrieves or sets a list of values.
		/// </summary>
		public RPValidValue[] ValidValues
		{
			// May be null. The array is returned by reference, so changes to its elements affect
			// this parameter.
			get { return _validValues; }
			set { _validValues = value; }
		}
	}
}
