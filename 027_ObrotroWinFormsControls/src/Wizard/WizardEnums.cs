namespace Obrotro.WinFormsControls.Wizard
{
	/// <summary>
	/// Standard sizes of a WizardBase: Normal 640x480, Small 480x400, Large 680x600; Custom keeps
	/// the size set on the form.
	/// </summary>
	public enum WizardSize
	{
		Normal,
		Small,
		Large,
		Custom,
		// The same sizes under the names that callers of other versions use.
		Standard = Normal,
		SMALL = Small
	}

	/// <summary>Which picture a wizard shows: its built-in one, the custom one set, or none.</summary>
	public enum WizardGraphic
	{
		Default,
		Custom,
		None
	}
}
