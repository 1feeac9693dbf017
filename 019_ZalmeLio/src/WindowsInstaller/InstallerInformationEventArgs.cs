/*
 * Event data holding the text of one informational message, checked with Utilities.CheckArgument
 * before it is stored.
 */
namespace ZalmeLio.WindowsInstaller
{
	public sealed class InstallerInformationEventArgs : InstallerEventArgs
	{
		public InstallerInformationEventArgs(string text)
		{
			Utilities.CheckArgument(text, "text");
			this._text = text;
		}
		public string Text
		{
			get
			{
				return this._text;
			}
		}
		private string _text;
	}
}
