using System;

namespace Obrotro.WinFormsControls.PropertyGrid
{
	/// <summary>Whether properties are shown for one selected object, several, or either.</summary>
	[Flags]
	public enum PropertyDisplayContext
	{
		Single = 1,
		Multi = 2
	}
}
