/*
 * Holds the flag that MessageProcessor derives from a cancel-show message: true when field 2 of
 * that message is nonzero.
 */
namespace ZalmeLio.WindowsInstaller
{
	public sealed class InstallerCancelStateEventArgs : InstallerEventArgs
	{
		public InstallerCancelStateEventArgs(bool enabled)
		{
			this._enabled = enabled;
		}
		public bool Enabled
		{
			get
			{
				return this._enabled;
			}
		}
		private bool _enabled;
	}
}
