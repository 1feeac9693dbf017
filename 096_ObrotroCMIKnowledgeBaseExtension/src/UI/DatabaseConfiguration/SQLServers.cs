/*
 * Asks the Windows network browser, through NetServerEnum in netapi32, for machines that announce
 * themselves as SQL Servers, and returns their names. Level 101 makes the API allocate an
 * unmanaged array of SERVER_INFO_101 records. The method walks that array by pointer arithmetic
 * and then frees it with NetApiBufferFree. Any exception is swallowed, so the caller gets a
 * partial or empty list instead.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections;

namespace Obrotro.CMI.KnowledgeBaseExtension.UI.DatabaseConfiguration
{
	internal sealed class SQLServers
	{
		private enum SV_101_TYPES : int
		{
			SV_TYPE_SQLSERVER      = 4
		}

		/// <summary>
		/// Sequential layout keeps the fields in the native record's order, so PtrToStructure reads
		/// each one at the right offset.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		private struct SERVER_INFO_101
		{
			public uint sv101_platform_id;
			[MarshalAs(UnmanagedType.LPWStr)]
			public string sv101_name;
			public uint sv101_verserverInfoon_major;
			public uint sv101_verserverInfoon_minor;
			public uint sv101_type;
			[MarshalAs(UnmanagedType.LPWStr)]
			public string sv101_comment;
		}

		[DllImport("netapi32.dll")]
		private static extern int NetApiBufferFree(IntPtr buffer);

		[DllImport("netapi32.dll")]
		private static extern int NetServerEnum(
			[MarshalAs(UnmanagedType.LPWStr)]string servername,
			int level,
			out IntPtr bufptr,
			int prefmaxlen,
			ref int entriesread,
			ref int totalentries,
			SV_101_TYPES servertype,
			[MarshalAs(UnmanagedType.LPWStr)]string domain,		// Domain Name
			int resume_handle
		);

		private SQLServers() {}

		public static string[] GetSQLServers()
		{
			ArrayList servers = new ArrayList();
			SERVER_INFO_101 srv = new SERVER_INFO_101();
			IntPtr buffer = new IntPtr();
			int nTotalServers = 0;
			int nLoopedServers = 0;
			int rtnValue = 0;
		
			try
			{
				// A null server name means the local machine, and a null domain means the primary
				// domain. A prefmaxlen of -1 lets the API size the buffer itself. The record count
				// is written into the variable at the entriesread position.
				rtnValue = NetServerEnum(null, 101, out buffer, -1, ref nTotalServers, ref nLoopedServers, 
					SV_101_TYPES.SV_TYPE_SQLSERVER, null , 0);
				if (rtnValue == 0)
				{
					long addr = buffer.ToInt64();
					for (int nCount = 0; nCount < nTotalServers; nCount++ )
					{
						srv = (SERVER_INFO_101)Marshal.PtrToStructure(new IntPtr(addr), typeof(SERVER_INFO_101));
						servers.Add(srv.sv101_name);
						// Steps by the unmanaged record size, including padding: 24 bytes in a
						// 32-bit process and 40 in a 64-bit one.
						addr += Marshal.SizeOf(srv);
					}
				}
				NetApiBufferFree(buffer);
			}
			catch (Exception)
			{
			}

			// Stays empty if the call failed or found no servers.
			string[] tServerNames = new string[servers.Count];
			servers.CopyTo(tServerNames);

			return tServerNames;
		}
	}
}
