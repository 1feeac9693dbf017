/*
 * Describes a message box the installer asks for, using the style parts MessageProcessor decoded
 * from the message flags, and carries the handler's answer back in Result. Result is the only
 * writable member. MessageProcessor reads it after raising the event and turns it into the
 * installer's reply code.
 */
namespace ZalmeLio.WindowsInstaller
{
	public sealed class InstallerMessageBoxEventArgs : InstallerEventArgs
	{
		public InstallerMessageBoxEventArgs(string text, InstallMessageBoxButtons buttons, InstallMessageBoxIcon icon, InstallMessageBoxDefaultButton defaultButton, InstallMessageBoxOptions options)
		{
			Utilities.CheckArgument(text, "text");
			this._text = text;
			this._buttons = buttons;
			this._icon = icon;
			this._defaultButton = defaultButton;
			this._options = options;
		}
		public string Text
		{
			get
			{
				return this._text;
			}
		}
		public InstallMessageBoxButtons Buttons
		{
			get
			{
				return this._buttons;
			}
		}
		public InstallMessageBoxIcon Icon
		{
			get
			{
				return this._icon;
			}
		}
		public InstallMessageBoxDefaultButton DefaultButton
		{
			get
			{
				return this._defaultButton;
			}
		}
		public InstallMessageBoxOptions Options
		{
			get
			{
				return this._options;
			}
		}
		public InstallMessageBoxResult Result
		{
			get
			{
				return this._result;
			}
			set
			{
				this._result = value;
			}
		}
		private string _text;
		private InstallMessageBoxButtons _buttons;
		private InstallMessageBoxIcon _icon;
		private InstallMessageBoxDefaultButton _defaultButton;
		private InstallMessageBoxOptions _options;
		/// <summary>
		/// A handler that leaves Result unset answers OK, which MessageProcessor converts to 1.
		/// </summary>
		private InstallMessageBoxResult _result = InstallMessageBoxResult.OK;
	}
}
