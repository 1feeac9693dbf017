/*
 * Base event data for the installer events; it adds nothing to EventArgs.
 */
using System;
namespace ZalmeLio.WindowsInstaller
{
	public class InstallerEventArgs : EventArgs
	{
		public InstallerEventArgs()
		{
		}
	}
}
