namespace Obrotro.ObtaNo.Web.Navigation
{
	/// <summary>
	/// Defines a collection of <see cref="TabInfo"/>.
	/// </summary>
	public class TabInfoCollection : System.Collections.ObjectModel.Collection<TabInfo>
	{
	}
}
