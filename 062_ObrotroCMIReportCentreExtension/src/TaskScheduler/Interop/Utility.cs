using System;
using System.Runtime.InteropServices;

namespace Obrotro.CMI.ReportCentreExtension.TaskScheduler.Interop
{
	class Utility
	{
		// The description of this method mentions LocalAlloc, but it also works with CoTaskMemAlloc.
		public static string IntPtrToString(IntPtr pStr)
		{
			// Frees the buffer after copying it, so pStr must come from CoTaskMemAlloc and must
			// not be used or freed afterwards.
			string str = Marshal.PtrToStringUni(pStr);
			Marshal.FreeCoTaskMem(pStr);

			return str;
		}
	}
}
