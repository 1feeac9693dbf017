/*
 * A snapshot of MessageProcessor's running progress. Value counts up from 0 or down from Total,
 * depending on the direction chosen at the last progress reset.
 */
namespace ZalmeLio.WindowsInstaller
{
	public sealed class InstallerProgressEventArgs : InstallerEventArgs
	{
		public InstallerProgressEventArgs(int value, int total)
		{
			this._value = value;
			this._total = total;
		}
		public int Value
		{
			get
			{
				return this._value;
			}
		}
		public int Total
		{
			get
			{
				return this._total;
			}
		}
		private int _value;
		private int _total;
	}
}
