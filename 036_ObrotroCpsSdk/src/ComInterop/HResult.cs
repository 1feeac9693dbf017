using Obrotro.CpsSdk.Connections;

namespace Obrotro.CpsSdk.ComInterop
{
	/// <summary>
	/// contains additional HRESULT constants that should be mapped to ConnectionExceptions
	/// </summary>
	public enum HResult : int
	{
		/// <summary>
		/// In hex these are 0x80040001 and 0x80040002. The high bit marks an HRESULT failure.
		/// </summary>
		E_CONNECTION = -2147221503,

		E_SERVER = -2147221502
	}
}
