namespace Obrotro.ObtaNo.Web.Navigation
{
	/// <summary>
	/// Defines a collection of <see cref="PanelbarInfo"/>.
	/// </summary>
	public class PanelbarInfoCollection : System.Collections.ObjectModel.Collection<PanelbarInfo>
	{
	}
}
