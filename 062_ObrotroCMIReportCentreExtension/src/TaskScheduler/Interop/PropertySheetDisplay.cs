/*
 * Imports the comctl32 PropertySheet function, taking the sheet header by reference.
 */
using System.Runtime.InteropServices;

namespace Obrotro.CMI.ReportCentreExtension.TaskScheduler.Interop
{
	class PropertySheetDisplay {
		[DllImport("comctl32.dll", EntryPoint="PropertySheet")]
		public static extern int PropertySheet([In][MarshalAs(UnmanagedType.Struct)] ref PropSheetHeader psh); // returns -1 on failure
	}
}
