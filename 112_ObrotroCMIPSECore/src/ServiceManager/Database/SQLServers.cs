using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace Obrotro.CMI.PSE.Core.ServiceManager.Database
{
	/// <summary>
	/// Provides functionality for listing SQL Server instances on an network.
	/// </summary>
	internal static class SQLServers
	{
		/// <summary>
		/// Unmanaged type definition.
		/// </summary>
		/// <remarks>http://msdn.microsoft.com/library/default.asp?url=/library/en-us/apdplwin/plapi_95_4bp6.asp</remarks>
		[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)]
		private struct SERVER_INFO_101
		{
			/// <summary>
			/// Field order and types must match the native SERVER_INFO_101 layout, or
			/// PtrToStructure reads the wrong offsets.
			/// </summary>
			public uint sv101_platform_id;
			[MarshalAs(UnmanagedType.LPWStr)]
			public string sv101_name;
			public uint sv101_verserverInfoon_major;
			public uint sv101_verserverInfoon_minor;
			public uint sv101_type;
			[MarshalAs(UnmanagedType.LPWStr)]
			public string sv101_comment;
		}

		private enum SV_101_TYPES : int
		{
			SV_TYPE_SQLSERVER = 0x00000004
		}

		/// <summary>
		/// Listing SQL Servers on the network
		/// </summary>
		/// <returns></returns>
		internal static string[] GetSQLServers()
		{
			ArrayList foundSQLServers = new ArrayList();
			SERVER_INFO_101 si;
			IntPtr buffer = new IntPtr();
			int entriesRead = 0, totalEntries = 0, retVal;

			long si_start_location;

			try 
			{
				// Level 101 selects the SERVER_INFO_101 layout. A prefmaxlen of -1 asks for all
				// entries in one buffer, so no resume handle is used. Null server and domain mean
				// the local computer and its primary domain.
				retVal = UnsafeNativeMethods.NetServerEnum( null, 101, out buffer, ( -1 ), ref entriesRead, ref totalEntries, SV_101_TYPES.SV_TYPE_SQLSERVER, null, new IntPtr( 0 ) );

				// Any non-zero status leaves the list empty.
				if ( retVal == 0 )
				{
					si_start_location = buffer.ToInt64();

					for(int i = 0; i < entriesRead; i++ )
					{
						// Strings are marshaled into managed copies, so the names stay valid after
						// the buffer is freed below.
						si = (SERVER_INFO_101) Marshal.PtrToStructure( new IntPtr(si_start_location), typeof( SERVER_INFO_101 ) );
						foundSQLServers.Add( si.sv101_name );
						// Entries lie back to back, each Marshal.SizeOf(SERVER_INFO_101) bytes
						// after the previous one.
						si_start_location = si_start_location + Marshal.SizeOf( si );
					}
				}

				// The buffer NetServerEnum allocated must be released with NetApiBufferFree, and
				// that call is made whatever the status.
				UnsafeNativeMethods.NetApiBufferFree( buffer );
			}
			// Where Windows' netapi32 is not to be had (Mono on Linux), no server is listed either.
			catch ( Exception e ) when ( e is System.ComponentModel.Win32Exception || e is DllNotFoundException )
			{
				Obrotro.CMI.PSE.Core.ServiceManager.Services.Exception.DumpException(e);
			}

			string[] strNames = new string[foundSQLServers.Count];
			foundSQLServers.CopyTo( strNames ); 
			return strNames;
		}

		/// <summary>
		/// NetApi32 interop definition.
		/// </summary>
		private static class UnsafeNativeMethods
		{
			/// <summary>
			/// MSDN: http://msdn.microsoft.com/library/default.asp?url=/library/en-us/apdplwin/plapi_161_18wf.asp
			/// </summary>
			/// <param name="servername"></param>
			/// <param name="level"></param>
			/// <param name="bufptr"></param>
			/// <param name="prefmaxlen"></param>
			/// <param name="entriesread"></param>
			/// <param name="totalentries"></param>
			/// <param name="servertype"></param>
			/// <param name="domain"></param>
			/// <param name="resume_handle"></param>
			/// <returns></returns>
			[DllImport("netapi32.dll", CharSet = CharSet.Unicode)]
			public static extern int NetServerEnum( [In, MarshalAs(UnmanagedType.LPWStr)] string servername, 
				int level, 
				out IntPtr bufptr, 
				int prefmaxlen,	
				ref int entriesread,
				ref int totalentries,
				SV_101_TYPES servertype, 
				[In, MarshalAs(UnmanagedType.LPWStr)] string domain,  
				IntPtr resume_handle );

			/// <summary>
			/// MSDN: http://msdn.microsoft.com/library/default.asp?url=/library/en-us/apdplwin/plapi_703_5p8g.asp
			/// </summary>
			/// <param name="buffer"></param>
			/// <returns></returns>
			[DllImport("netapi32.dll")]
			public static extern int NetApiBufferFree( IntPtr buffer );
		}
	}
}
