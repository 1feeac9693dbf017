namespace Obrotro.CMI.CmiFramework.Controls.SwitchView
{
	/// <summary>The icon view the user switches to.</summary>
	public enum ViewType
	{
		Small,
		Large
	}
}
