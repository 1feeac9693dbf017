/*
 * Sets the COM security blanket on a proxy so that the server may impersonate the caller on calls
 * made through it. SetProxyImpersonation takes a managed reference and an interface type, gets the
 * raw interface pointer and hands it to the native CoSetProxyBlanket. Authentication service,
 * authorization service and authentication level are left at their defaults, and the impersonation
 * level is raised to impersonate. The native result comes back as a uint, where 0 means success.
 * Of the RPC constants, SetProxyImpersonation reads only four.
 */
using System;
using System.Runtime.InteropServices;

namespace Obrotro.WI.ConfigLibraryImpl.Management.Remote
{
	public class Ole32Lib
	{
		private const int RPC_C_AUTHN_NONE                  = 0;
		private const int RPC_C_AUTHN_DCE_PRIVATE           = 1;
		private const int RPC_C_AUTHN_DCE_PUBLIC            = 2;
		private const int RPC_C_AUTHN_DEC_PUBLIC            = 4;
		private const int RPC_C_AUTHN_GSS_NEGOTIATE         = 9;
		private const int RPC_C_AUTHN_WINNT                 = 10;
		private const int RPC_C_AUTHN_GSS_SCHANNEL          = 14;
		private const int RPC_C_AUTHN_GSS_KERBEROS          = 16;
		private const int RPC_C_AUTHN_MSN                   = 17;
		private const int RPC_C_AUTHN_DPA                   = 18;
		private const int RPC_C_AUTHN_MQ                    = 100;
		private const int RPC_C_AUTHN_DEFAULT               = -1;
		private const int RPC_C_AUTHZ_NONE                  = 0;
		private const int RPC_C_AUTHZ_NAME                  = 1;
		private const int RPC_C_AUTHZ_DCE                   = 2;
		private const int RPC_C_AUTHZ_DEFAULT               = -1;
		private const int RPC_C_AUTHN_LEVEL_DEFAULT         = 0;
		private const int RPC_C_AUTHN_LEVEL_NONE            = 1;
		private const int RPC_C_AUTHN_LEVEL_CONNECT         = 2;
		private const int RPC_C_AUTHN_LEVEL_CALL            = 3;
		private const int RPC_C_AUTHN_LEVEL_PKT             = 4;
		private const int RPC_C_AUTHN_LEVEL_PKT_INTEGRITY   = 5;
		private const int RPC_C_AUTHN_LEVEL_PKT_PRIVACY     = 6;
		private const int RPC_C_IMP_LEVEL_DEFAULT           = 0;
		private const int RPC_C_IMP_LEVEL_ANONYMOUS         = 1;
		private const int RPC_C_IMP_LEVEL_IDENTIFY          = 2;
		private const int RPC_C_IMP_LEVEL_IMPERSONATE       = 3;
		private const int RPC_C_IMP_LEVEL_DELEGATE          = 4;

		/// <summary>
		/// With PreserveSig set, a failing HRESULT is returned rather than thrown; as a uint,
		/// failure codes show up as large values with the high bit set.
		/// </summary>
		[DllImport("OLE32.DLL",
			 CallingConvention = CallingConvention.StdCall,
			 ExactSpelling = false,
			 PreserveSig = true,
			 SetLastError = false)]
		internal static extern uint CoSetProxyBlanket
			(
			IntPtr pProxy,                    // Proxy to set
			Int32 dwAuthnSvc,          // Authentication service
			Int32 dwAuthzSvc,          // Authorization service
			[MarshalAs(UnmanagedType.LPWStr)]
			string pServerPrincName,    // Server identity
			Int32 dwAuthnLevel,        // Authentication level
			Int32 dwImpLevel,          // Impersonation level
			IntPtr pAuthInfo,           // Identity of caller
			Int32 dwCapabilities       // Capability flags
			);


		internal static uint SetProxyImpersonation(object proxyObject, System.Type proxyType)
		{
			// An object created in this process has no proxy to set.
			if (!Marshal.IsComObject(proxyObject))
				return 0;
			// GetComInterfaceForObject adds a reference to the pointer, so the finally block must
			// release it even if the native call throws.
			IntPtr iUnknow = Marshal.GetComInterfaceForObject(proxyObject, proxyType);
			// The -1 defaults let COM choose the authentication and authorization services itself.
			int authnSvc = RPC_C_AUTHN_DEFAULT;
			int authzSrvc = RPC_C_AUTHZ_DEFAULT;
			int authnLevel = RPC_C_AUTHN_LEVEL_DEFAULT;
			int impLevel = RPC_C_IMP_LEVEL_IMPERSONATE;
			try
			{
				// A null server principal name, IntPtr.Zero identity and 0 capability flags pass
				// no explicit credentials or extra capabilities.
				return Ole32Lib.CoSetProxyBlanket(iUnknow, authnSvc, authzSrvc, null, authnLevel, impLevel, IntPtr.Zero, 0);
			}
			finally
			{
				Marshal.Release(iUnknow);
			}
		}
	}
}
