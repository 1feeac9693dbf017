namespace Obrotro.CMI.ReportCentre.Interface.CommonTypes.ObjectSelector
{
	/// <summary>
	/// Specifies the type of the change.
	/// </summary>
	public enum ChangeType
	{
		/// <summary>
		/// Tells ValueChanged subscribers which ObjectSelection property was just set.
		/// </summary>
		Scope,
		Selection,
		FilteredSelection
	}
}
