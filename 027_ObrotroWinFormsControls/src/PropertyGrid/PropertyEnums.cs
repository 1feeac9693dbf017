namespace Obrotro.WinFormsControls.PropertyGrid
{
	/// <summary>Whether a displayable property opens into sub-properties.</summary>
	public enum IsExpandable
	{
		No,
		Yes,
		// The same values under the names that callers of other versions use.
		NotExpandable = No,
		Expandable = Yes,
		Default = No
	}

	/// <summary>Whether a displayable property's value is read again each time it is shown.</summary>
	public enum IsDynamicProperty
	{
		No,
		Yes,
		NotDynamic = No,
		IsDynamic = Yes,
		Dynamic = Yes
	}

	/// <summary>The part of a property's display that a localised string is asked for.</summary>
	public enum PropertyDisplayPart
	{
		Name,
		Description,
		Category,
		Value
	}
}
