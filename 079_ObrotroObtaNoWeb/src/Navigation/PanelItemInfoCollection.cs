namespace Obrotro.ObtaNo.Web.Navigation
{
	/// <summary>
	/// Defines a collection of <see cref="PanelItemInfo"/>.
	/// </summary>
	public class PanelItemInfoCollection : System.Collections.ObjectModel.Collection<PanelItemInfo>
	{
	}
}
