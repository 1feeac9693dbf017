/*
 * Sends diagnostic text to System.Diagnostics.Trace; the params overload formats the text with
 * string.Format first.
 */
using System.Diagnostics;
namespace ZalmeLio.WindowsInstaller
{
	internal static class LocalDebug
	{
		public static void WriteLine(string s)
		{
			Trace.WriteLine(s);
		}
		public static void WriteLine(string format, params object[] args)
		{
			LocalDebug.WriteLine(string.Format(format, args));
		}
	}
}
