/*
 * Static wrappers over Windows Installer product and logging calls. Each one checks its required
 * string argument, makes a single native call and throws a Win32Exception carrying any nonzero
 * return code.
 */
using System.ComponentModel;
namespace ZalmeLio.WindowsInstaller
{
	public static class Installer {
		public static void InstallProduct(string packageFilePath, string commandLine)
		{
			Utilities.CheckArgument(packageFilePath, "packageFilePath");
			int errorCode = NativeMethods.MsiInstallProduct(packageFilePath, commandLine);
			if (errorCode != 0) {
				throw new Win32Exception(errorCode);
			}
		}
		public static void ConfigureProduct(string productCode, InstallLevel installLevel, InstallState installState, string commandLine)
		{
			Utilities.CheckArgument(productCode, "productCode");
			// InstallLevel is passed as its integer value and InstallState is cast to the native
			// enum, so both have to follow the native numbering.
			int errorCode = NativeMethods.MsiConfigureProductEx(productCode, (int)installLevel, (NativeMethods.INSTALLSTATE)installState, commandLine);
			if (errorCode != 0)
			{
				throw new Win32Exception(errorCode);
			}
		}
		public static void EnableLog(string filePath, InstallLogMode mode, InstallLogAttributes attributes)
		{
			Utilities.CheckArgument(filePath, "filePath");
			int errorCode = NativeMethods.MsiEnableLog((int)mode, filePath, (int)attributes);
			if (errorCode != 0)
			{
				throw new Win32Exception(errorCode);
			}
		}
		public static void DisableLog()
		{
			// A log mode of 0 with a null path turns logging off.
			int errorCode = NativeMethods.MsiEnableLog(0, null, 0);
			if (errorCode != 0)
			{
				throw new Win32Exception(errorCode);
			}
		}
	}
}
