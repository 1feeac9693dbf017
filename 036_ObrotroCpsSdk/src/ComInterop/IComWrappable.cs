using System.Runtime.InteropServices;

namespace Obrotro.CpsSdk.ComInterop
{
	/// <summary>
	/// Interface for objects that can supply a COM wrapper for themselves.
	/// </summary>
	[ComVisible( false )]
	internal interface IComWrappable
	{
		/// <summary>
		/// Returns the COM wrapper for the object.
		/// </summary>
		object GetComWrapper();
	}
}
