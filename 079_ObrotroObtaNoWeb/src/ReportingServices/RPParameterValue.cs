using System;
using System.Xml.Serialization;

namespace Obrotro.ObtaNo.Web.ReportingServices
{
	/// <summary>
	///  Specifies a name/value pair that represents a report parameter and value.
	/// </summary>
	public class RPParameterValue
	{
		
		/// <summary>
		///  The value returned if the user did not enter a value for the report parameter that
		/// accepts a <see cref="Boolean"/> value.
		/// </summary>
		private string _alternateValue;

		/// <summary>
		///  The meaningful name for the report parameter.
		/// </summary>
		private string _label;
		
		/// <summary>
		///  The name of the report parameter, as embedded in the report definition.
		/// </summary>
		private string _name;
		
		/// <summary>
		///  The value of the report parameter.
		/// </summary>
		private string _value;

		/// <summary>
		///  Retrieves or sets the value returned if the user did not enter a value for the report
		/// parameter that accepts a <see cref="Boolean"/> value.
		/// </summary>
		public string AlternateValue
		{
			// Applies only to parameters that take a Boolean value. It is kept as text, like
			// Value.
			get { return _alternateValue; }
			set { _alternateValue = value; }
		}

		/// <summary>
		///  Retrieves or sets the meaningful name for the report parameter.
		/// </summary>
		public string Label
		{
			get { return _label; }
			set { _label = value; }
		}

		/// <summary>
		///  Retrieves or sets the name of the report parameter, as embedded in the report
		/// definition.
		/// </summary>
		public string Name
		{
			// Must match the name in the report definition; Label is only for display.
			get { return _name; }
			set { _name = value; }
		}

		/// <summary>
		///  Retrieves or sets the value of the report parameter.
		/// </summary>
		public string Value
		{
			// All values are held as strings. Null and empty stay distinct, and any conversion is
			// up to the caller.
			get { return _value; }
			set { _value = value; }
		}
	}
}
