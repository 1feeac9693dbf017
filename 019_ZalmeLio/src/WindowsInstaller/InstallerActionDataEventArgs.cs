/*
 * Event data carrying one action-data string, which the constructor passes through
 * Utilities.CheckArgument before storing it.
 */
namespace ZalmeLio.WindowsInstaller
{
	public sealed class InstallerActionDataEventArgs : InstallerEventArgs
	{
		public InstallerActionDataEventArgs(string data)
		{
			Utilities.CheckArgument(data, "data");
			this._data = data;
		}
		public string Data
		{
			get
			{
				return this._data;
			}
		}
		private string _data;
	}
}
