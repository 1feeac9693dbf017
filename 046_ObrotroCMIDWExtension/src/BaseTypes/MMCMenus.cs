namespace Obrotro.CMI.DWExtension.BaseTypes
{
	/// <summary>
	/// Task priorities by the MMC menu a task is listed in: tasks for the top of the menu come
	/// first, then those of the context menu, then those of the details (result pane) menu.
	/// </summary>
	public static class MMCMenus
	{
		public const int TOP = 1;
		public const int CONTEXT = 100;
		public const int DETAILS = 1000;
	}
}
