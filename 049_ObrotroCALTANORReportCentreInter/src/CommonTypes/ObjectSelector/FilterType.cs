namespace Obrotro.CMI.ReportCentre.Interface.CommonTypes.ObjectSelector
{
	/// <summary>
	/// FilterType.
	/// </summary>
	public enum FilterType
	{
		/// <summary>
		/// No filtering should be done.
		/// </summary>
		None,
		/// <summary>
		/// Display the immediate children with the type specified by the FilteredTypeAttribute attribute.
		/// </summary>
		Container,
		/// <summary>
		/// Display all decendant children with the type specified by the FilteredTypeAttribute attribute.
		/// </summary>
		Descendants
	}
}
