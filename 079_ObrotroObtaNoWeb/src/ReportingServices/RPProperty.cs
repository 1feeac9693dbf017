namespace Obrotro.ObtaNo.Web.ReportingServices
{
	/// <summary>
	///  Represents the description and value properties of a Web service resource. 
	/// </summary>
	public class RPProperty
	{

		/// <summary>
		///  The description of the property of the property.
		/// </summary>
		private string _name;

		/// <summary>
		///  The value of the property.
		/// </summary>
		private string _value;

		/// <summary>
		///  Retrieves or sets the description of the property of the property.
		/// </summary>
		public string Name
		{
			// No check is made for duplicate names across properties.
			get { return _name; }
			set { _name = value; }
		}

		/// <summary>
		///  Retrieves or sets the value of the property.
		/// </summary>
		public string Value
		{
			get { return _value; }
			set { _value = value; }
		}
	}
}
