using System;

namespace Obrotro.CpsSdk.Streaming
{
	/// <summary>
	/// Enum that specifies the license models required to enable a session
	/// </summary>
	[Flags]
	public enum LicenseModels
	{
		/// <summary>
		/// No license specified
		/// </summary>
		None=0,  
		/// <summary>
		/// Concurrent user license 
		/// </summary>
		Concurrentuser=1,          
		/// <summary>
		///  Named users license 
		/// </summary>
		Nameduser=2,                 
		/// <summary>
        ///  Both types of license.
		/// </summary>
		Both=(Concurrentuser|Nameduser)   
	}
}
