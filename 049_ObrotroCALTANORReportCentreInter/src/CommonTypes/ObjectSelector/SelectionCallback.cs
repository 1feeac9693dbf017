namespace Obrotro.CMI.ReportCentre.Interface.CommonTypes.ObjectSelector
{
	/// <summary>
	/// Summary description for SelectionCallback.
	/// </summary>
	public delegate void ValueChangedHandler(object sender, ChangeTypeArgs args);
}
