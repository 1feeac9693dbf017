namespace Obrotro.ObtaNo.Web.ReportingServices
{
	/// <summary>
	/// One of the values a report parameter accepts, with its label.
	/// </summary>
	public class RPValidValue
	{
		private string _label;
		private string _value;

		public string Label
		{
			get { return _label; }
			set { _label = value; }
		}

		public string Value
		{
			get { return _value; }
			set { _value = value; }
		}
	}
}
