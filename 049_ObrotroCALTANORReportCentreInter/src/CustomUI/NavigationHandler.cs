namespace Obrotro.CMI.ReportCentre.Interface.CustomUI
{
	/// <summary>
	/// Summary description for NavigationHandler.
	/// </summary>
	public delegate void NavigationHandler(object sender, bool allow);

}
