using System;
using System.Runtime.InteropServices;
using System.Net;
using System.Diagnostics.CodeAnalysis;
using AzmanCmdlets.Properties;

namespace AzmanCmdlets
{
	/// <summary>
	/// This class wraps COM utility methods for remote activation and proxy security, as well as
	/// methods to help promote clean interoperability between COM and .NET.
	/// </summary>

	public sealed class ComHelp
	{
		#region COM private PInvoke methods

		/// <summary>
		/// Returns an HRESULT. COSERVERINFO is a class, so it is passed by reference as the native
		/// pointer parameter. The MULTI_QI array is In/Out so that each entry's pItf and Hr are
		/// copied back after the call.
		/// </summary>
		[DllImport("ole32.dll")]
		private static extern Int32 CoCreateInstanceEx(
			ref Guid rclsid,
			IntPtr pUnkOuter,
			Int32 dwClsCtx,
			[In, Out]
			COSERVERINFO pServerInfo,
			Int32 cmq,
			[In, Out]
			MULTI_QI[] pResults
		);

		/// <summary>
		/// Sets the authentication blanket on a single interface proxy. pAuthInfo points to a
		/// marshaled COAUTHIDENTITY, or is IntPtr.Zero when no explicit credentials are given.
		/// </summary>
		[DllImport("ole32.dll")]
		private static extern Int32 CoSetProxyBlanket(
			IntPtr pProxy,
			RpcAuthnSvc dwAuthnSvc,
			RpcAuthzSvc dwAuthzSvc,
			[MarshalAs(UnmanagedType.LPWStr)]
			String pServerPrincName,
			RpcAuthnLevel dwAuthnLevel,
			RpcImpLevel dwImpLevel,
			IntPtr pAuthInfo,
			EoAuthnCap capabilities
		);

		#endregion

		#region COM helper constructors
		/// <summary>
		/// Only static members are exposed, so instances are never created.
		/// </summary>
		private ComHelp()
		{
		}
		#endregion

		#region COM helper methods

		/// <summary>
		/// Strongly-typed method used to launch a COM server on a remote computer
		/// and return a specific interface.
		/// </summary>
		/// <typeparam name="I">IClassFactory interface of CLSID used to create the remote object.</typeparam>
		/// <typeparam name="T">CLSID of the COM object requesting classFactory interface.</typeparam>
		/// <param name="serverName">Target computer of the COM object actiation.</param>
		/// <returns>I type object</returns>

		public static I CreateInstance<I,T>(
			String serverName,
			NetworkCredential credential)
		{
			// credential is dereferenced without a null check here, unlike the SetClientSecurity
			// overloads, so a null credential throws NullReferenceException.
			return CreateInstance<I, T>(serverName, 
                                        credential.UserName, 
                                        credential.Domain,
                                        credential.Password);
		}

		/// <summary>
		/// typeof(T).GUID is the CLSID and typeof(I).GUID is the only IID requested. If that query
		/// failed, instances[0] holds a boxed int HRESULT, and the final cast throws
		/// InvalidCastException.
		/// </summary>
		public static I CreateInstance<I, T>(
			String serverName,
            String user, String domain, String password)
		{
			// Setup the COM activation; the COM class, the IID of the interface and the machine name.

			Guid[] iidInterface = new Guid[] { typeof(I).GUID };

			object[] instances;

			// A null or empty server name selects local-server activation with no machine name.
			if (serverName != null && serverName.Length > 0)
			{
				instances = CoCreateInstanceEx(
								typeof(T).GUID,
								ClsCtx.RemoteServer,
								serverName,
								iidInterface,
								RpcAuthnSvc.WinNT,
								RpcAuthzSvc.None,
								null,
								RpcAuthnLevel.Default,
								RpcImpLevel.Impersonate,
								user,
								domain,
								password
				);
			}
			else
			{
				instances = CoCreateInstanceEx(
								typeof(T).GUID,
								ClsCtx.LocalServer,
								null,
								iidInterface,
								RpcAuthnSvc.WinNT,
								RpcAuthzSvc.None,
								null,
								RpcAuthnLevel.Default,
								RpcImpLevel.Impersonate,
								user,
								domain,
								password
				);
			}

			// Return the interface
			
			return (I)instances[0];
        }

		/// <summary>
		/// Creates COM instance with a possible set of credentials.
		/// </summary>
		/// <param name="clsid">CLSID of the COM object to instantiate.</param>
		/// <param name="context">CLSCTX enumeration of the class context to activate.</param>
		/// <param name="serverName">Server name. May be null for local activation.</param>
		/// <param name="iids">Array of interfaces to activate and initialize on the remote server.</param>
		/// <param name="authnSvc">Authentication service: use NONE with NULL credentials, otherwise NTLM.</param>
		/// <param name="authzSvc">Authorization service: use NONE with NULL credentials, otherwise DEFAULT.</param>
		/// <param name="serverPrincipal">Principal name of the accessing server; generally, the server name prepends by "www"</param>
		/// <param name="authnLevel">Authentication level: use DEFAULT with NULL credentials; otherwise IMPERSONATE.</param>
		/// <param name="impLevel">Impersonation level: use IMPERSONATE with NULL credentials; otherwise IDENTIFY.</param>
		/// <param name="user">User credentials.</param>
		/// <param name="domain">Domain of user credentials.</param>
		/// <param name="password">Password of user credentials.</param>
		/// <returns>An array of objects, in the same order of the specified IIDs which may be cast to that interface. If there is an error on an instance, the value will actually be an HRESULT.</returns>
		[SuppressMessage("Microsoft.Security", "CA2101:SpecifyMarshalingForPInvokeStringArguments", Justification = "I believe Unicode is the most accurate representation.")]
		public static object[] CoCreateInstanceEx(
			Guid clsid,
			ClsCtx context,
			[MarshalAs(UnmanagedType.LPWStr)]
			String serverName,
			Guid[] iids,
			RpcAuthnSvc authnSvc,
			RpcAuthzSvc authzSvc,
			[MarshalAs(UnmanagedType.LPWStr)]
			String serverPrincipal, // For Kerberos authentication.
			RpcAuthnLevel authnLevel,
			RpcImpLevel impLevel,
			String user, String domain, String password
			)
		{
			// Size the unmanaged MULTI_QI array.

			Int32 count = iids.Length;
			// Each MULTI_QI points into one block of packed 16-byte GUIDs. For example, 3 IIDs
			// take 48 bytes, and IID b sits at offset b * 16.
			MULTI_QI[] pResults = new MULTI_QI[count];
			// This block must stay allocated until CoCreateInstanceEx returns, because every
			// MULTI_QI holds a pointer into it. It is freed right after the call.
			IntPtr pIIDs = Marshal.AllocCoTaskMem(count * 16); // Size of GUID.

			// Marshal the interfaces into the array.

			int b;
			IntPtr p;

			for (b = 0; b < count; b++)
			{
				// Going through ToInt64 keeps the offset arithmetic correct for 64-bit pointers.
				p = new IntPtr(pIIDs.ToInt64() + (b * 16));
				Marshal.StructureToPtr(iids[b], p, false);
				pResults[b] = new MULTI_QI(p);
			}

			// Setup authentication info

			COAUTHIDENTITY authIdentity = new COAUTHIDENTITY(user, domain, password);
			// The identity is kept until the end of the method because it is passed to
			// CoSetProxyBlanket for each returned interface, after activation.
			IntPtr pAuthIdentity = Marshal.AllocCoTaskMem(Marshal.SizeOf(authIdentity));
			Marshal.StructureToPtr(authIdentity, pAuthIdentity, false);

			// COAUTHINFO stores only the pointer to the marshaled identity, so that memory must
			// outlive both activation and the blanket calls.
			COAUTHINFO authInfo = new COAUTHINFO(
				authnSvc,
				authzSvc,
				serverPrincipal,
				authnLevel,
				impLevel,
				pAuthIdentity
			);

			// Setup program security

			IntPtr pAuthInfo = Marshal.AllocCoTaskMem(Marshal.SizeOf(authInfo));
			// StructureToPtr allocates the server principal string. DestroyStructure below frees
			// it before the block itself is released.
			Marshal.StructureToPtr(authInfo, pAuthInfo, false);

			// Setup server info

			COSERVERINFO cs = new COSERVERINFO(serverName, pAuthInfo);

			// Create the COM instance(s).

			int hr = CoCreateInstanceEx(
				ref clsid,
				IntPtr.Zero,
				(Int32)context,
				cs,
				(Int32)count,
				pResults
			);

			// Free the COM authentication structure.

			Marshal.DestroyStructure(pAuthInfo, typeof(COAUTHINFO));
			Marshal.FreeCoTaskMem(pAuthInfo);

			// Free the unmanaged GUID array memory.

			Marshal.FreeCoTaskMem(pIIDs);

			// Throw general errors.

			if (hr < 0)
			{
				// The blanket loop does not run on this path, so the identity is released here
				// before throwing.
				Marshal.DestroyStructure(pAuthIdentity, typeof(COAUTHIDENTITY));
				Marshal.FreeCoTaskMem(pAuthIdentity);
				throw Marshal.GetExceptionForHR(hr);
			}

			// Store interfaces in managed array.

			object[] instances = new object[count];

			// Each entry is either the RCW or a boxed int HRESULT. Callers must check the type
			// before casting.
			for (Int32 c = 0; c < count; c++)
			{
				// Throw individual errors.

				if (pResults[c].Hr != 0)
				{
					// Storing the HRESULT keeps one failed interface from discarding the others
					// that succeeded.
					instances[c] = pResults[c].Hr;
				}
				else
				{
					// Set interface proxy security for further calls.
					IntPtr ppInterface = pResults[c].pItf;
					// The reference now belongs to ppInterface and is released once the RCW has
					// been created.
					pResults[c].pItf = IntPtr.Zero;

					hr = CoSetProxyBlanket(
						ppInterface,
						authnSvc,
						authzSvc,
						serverPrincipal, // For Kerberos authentication.
						authnLevel,
						impLevel,
						pAuthIdentity,
						EoAuthnCap.None
					);

					// If the blanket cannot be set, the HRESULT is returned instead of a proxy
					// without the requested credentials.
					instances[c] = hr < 0 ? (object)hr : Marshal.GetObjectForIUnknown(ppInterface);
					// GetObjectForIUnknown takes its own reference, so this drops the one handed
					// back by activation.
					Marshal.Release(ppInterface);
				}
			}

			// Free memory for authentication info.

			Marshal.DestroyStructure(pAuthIdentity, typeof(COAUTHIDENTITY));
			Marshal.FreeCoTaskMem(pAuthIdentity);

			return instances;
		}

		/// <summary>
		/// Alternate way to create a dynamic COM object without filling...
		/// </summary>
		/// <typeparam name="T">Strongly typed CLSID of the object to create.</typeparam>
		/// <param name="serverName">Name of target server.</param>
		/// <returns>The object</returns>
		[SuppressMessage("Microsoft.Security", "CA2124:WrapVulnerableFinallyClausesInOuterTry")]
		public static object GetComObjectForServer<T>(string serverName)
		{
			// throwOnError is true, so an unregistered CLSID throws here. No credentials or
			// blanket are applied, and a null server name activates locally.
			Guid clsid = typeof(T).GUID;

			// Identify the type...

			Type t = Type.GetTypeFromCLSID(clsid, serverName, true);

			// ...we'll know the class type at runtime!

			return System.Activator.CreateInstance(t);
		}

		/// <summary>
		/// Sets the security for the specified vtable interface proxy.
		/// </summary>
		/// <param name="obj">The object to set security for.</param>
		/// <param name="credential">NetworkCredentials, usually created from a PSCredential object</param>
		public static object SetClientSecurity(object obj, NetworkCredential credential)
		{
			// A null credential reaches SetClientSecurityInternal with a null user, so no identity
			// structure is passed to the blanket.
			if (credential == null)
			{
				return SetClientSecurity(obj, null, null, null);
			}
			else
			{
				return SetClientSecurity(obj,
										 credential.UserName,
										 credential.Domain,
										 credential.Password);
			}
		}

		/// <summary>
		/// Sets the security for the specified dispmonikers-style proxy.
		/// </summary>
		/// <param name="obj">The object to set security for.</param>
		/// <param name="credential">NetworkCredentials, usually created from a PSCredential object</param>
        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
		public static object SetClientSecurityDispatch(object obj,
													   NetworkCredential credential)
		{
			if (credential == null)
			{
				return SetClientSecurityDispatch(obj, null, null, null);
			}
			else
			{
				return SetClientSecurityDispatch(obj,
												 credential.UserName,
												 credential.Domain,
												 credential.Password);
			}
		}

		/// <summary>
		/// Sets the security for the specified dispmonikers-style proxy.
		/// </summary>
		/// <param name="obj">The object to set security for.</param>
		/// <param name="user">User to impersonate on proxy calls.</param>
		/// <param name="domain">Domain of user (if any).</param>
		/// <param name="password">User password.</param>
        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
		public static object SetClientSecurityDispatch(object obj,
													   string user, string domain, string password)
		{
			// The blanket is set on the IDispatch proxy, which is the one late-bound calls go
			// through. Proxy security is per interface, so other interfaces of obj keep their own
			// settings.
			IntPtr ptr = IntPtr.Zero;

			if (obj == null)
			{
				throw new ArgumentNullException(Resources.ERR_PARAM_NULL_OBJ);
			}

			// try/finally releases the extra reference even when CoSetProxyBlanket throws.
			try
			{
				// Marshal the interface to an IUnknown pointer.

				ptr = Marshal.GetIDispatchForObject(obj);

				SetClientSecurityInternal(ptr, user, domain, password);
			}
			finally
			{
				// Release the marshaled pointer (referenced in the proxy by SetClientSecurity).

				if (IntPtr.Zero != ptr)
				{
					Marshal.Release(ptr);
				}
			}

			// The same object is returned so the call can be chained.
			return obj;
		}

		/// <summary>
		/// Sets the security for the specified vtable interface proxy.
		/// </summary>
		/// <param name="obj">The object to set security for.</param>
		/// <param name="user">User to impersonate on proxy calls.</param>
		/// <param name="domain">Domain of user (if any).</param>
		/// <param name="password">User password.</param>
        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
		public static object SetClientSecurity(object obj,
											   string user, string domain, string password)
		{
			// Only the IUnknown proxy gets this blanket. Calls made through other interfaces use
			// their own proxy's settings.
			IntPtr ptr = IntPtr.Zero;

			if (obj == null)
			{
				throw new ArgumentNullException(Resources.ERR_PARAM_NULL_OBJ);
			}

			try
			{
				// Marshal the interface to an IUnknown pointer.

				ptr = Marshal.GetIUnknownForObject(obj);

				SetClientSecurityInternal(ptr, user, domain, password);
			}
			finally
			{
				// Release the marshaled pointer (referenced in the proxy by SetClientSecurity).

				if (IntPtr.Zero != ptr)
				{
					Marshal.Release(ptr);
				}
			}

			return obj;
		}

		/// <summary>
		/// Sets the security for the specified interface pointer for a form of object interop known as "RCW" (required .NET).
		/// </summary>
		/// <typeparam name="T">The RCW interface type to set security for.</typeparam>
		/// <param name="obj">The object to set security for. The object is presumably imported from a COM server.</param>
		/// <returns>The same object back to the caller to allow chaining and to support complex inheritance hierarchies.</returns>
		public static T SetClientSecurity<T>(object obj)
		{
			// With no user, no identity structure is passed to the blanket.
			return SetClientSecurity<T>(obj, null, null, null);
		}

		/// <summary>
		/// Sets the security for the specified interface pointer for a form of object interop known as "RCW" (required .NET).
		/// </summary>
		/// <typeparam name="T">The RCW interface type to set security for.</typeparam>
		/// <param name="obj">The object to set security for. The object is presumably imported from a COM server.</param>
		/// <param name="credential">NetworkCredentials, usually created from a PSCredential object</param>
		/// <returns>The same object back to the caller to allow chaining and to support complex inheritance hierarchies.</returns>
		public static T SetClientSecurity<T>(object obj, NetworkCredential credential)
		{
			if (credential == null)
			{
				return SetClientSecurity<T>(obj, null, null, null);
			}
			else
			{
				return SetClientSecurity<T>(obj,
											credential.UserName,
											credential.Domain,
											credential.Password);
			}
		}

		/// <summary>
		/// Sets the security for the specified interface pointer for a form of object interop known as "RCW" (required .NET).
		/// </summary>
		/// <typeparam name="T">The RCW interface type to set security for.</typeparam>
		/// <param name="obj">The object to set security for. The object is presumably imported from a COM server.</param>
		/// <param name="user">User to impersonate on proxy calls.</param>
		/// <param name="domain">Domain of user (if any).</param>
		/// <param name="password">User password.</param>
		/// <returns>The same object back to the caller to allow chaining and to support complex inheritance hierarchies.</returns>
        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
		public static T SetClientSecurity<T>(object obj, string user, string domain, string password)
		{
			// obj must implement T. Otherwise GetComInterfaceForObject throws before any blanket
			// is set.
			IntPtr ptr = IntPtr.Zero;

			if (obj == null)
			{
				throw new ArgumentNullException(Resources.ERR_PARAM_NULL_OBJ);
			}

			try
			{
				// Marshal the interface to an IUnknown pointer.

				ptr = Marshal.GetComInterfaceForObject(obj, typeof(T));

				SetClientSecurityInternal(ptr, user, domain, password);
			}
			finally
			{
				// Release the marshaled pointer (referenced in the proxy by SetClientSecurity).

				if (IntPtr.Zero != ptr)
				{
					Marshal.Release(ptr);
				}
			}

			// Cast proxy as RCW and return.

			return (T)obj;
		}

		/// <summary>
		/// Internal method to set client security on an interface to prepare it for impersonation.
		/// </summary>
		/// <param name="ptr">Interace pointer to query.</param>
		/// <param name="user">User name, including domain (if any).</param>
		/// <param name="domain">Domain (if any) of the user credentials.</param>
		/// <param name="password">Password of the user credentials.</param>
        [SuppressMessage("Microsoft.Security", "CA2105:ArrayFieldsShouldNotBeReadOnly")]
		private static void SetClientSecurityInternal(IntPtr ptr, string user, string domain, string password)
		{
			// A null or empty user leaves pAuthIdentity as IntPtr.Zero, and domain and password
			// are then ignored.
			IntPtr pAuthIdentity = IntPtr.Zero;
			COAUTHIDENTITY authIdentity;

			// Check parameters.

			if (IntPtr.Zero == ptr)
			{
				throw new ArgumentNullException(Resources.ERR_PARAM_NULL_PTR, Resources.ERR_PARAM_COMPTR_COMHELP);
			}

			// If user name was specified, create an identity structure.

			if (!string.IsNullOrEmpty(user))
			{
				// Allocate authentication identity structure.

				authIdentity = new COAUTHIDENTITY(
					user,
					domain,
					password
				);

				// Marshal authIdentity to unmanaged memory.

				pAuthIdentity = Marshal.AllocCoTaskMem(
					Marshal.SizeOf(authIdentity)
				);

				// false is correct because the block was just allocated and holds no earlier
				// strings to free.
				Marshal.StructureToPtr(authIdentity, pAuthIdentity, false);
			}

			// Set the security blanket to use Windows NTLM security.

            int hr = CoSetProxyBlanket(
				ptr,
				RpcAuthnSvc.WinNT,
				RpcAuthzSvc.None,
				null,
				RpcAuthnLevel.Default,
				RpcImpLevel.Impersonate,
				pAuthIdentity,
				EoAuthnCap.None
			);

			// The identity is freed before the HRESULT check, so a failing call still releases it.
			if (pAuthIdentity != IntPtr.Zero)
			{
				Marshal.DestroyStructure(pAuthIdentity, typeof(COAUTHIDENTITY));
				Marshal.FreeCoTaskMem(pAuthIdentity);
			}

			if (hr < 0)
			{
				// Maps a failed HRESULT to the matching .NET exception.
				Marshal.ThrowExceptionForHR(hr);
			}
		}
		#endregion

		#region public helper methods

		/// <summary>
		/// Unsmart way of adding properties to a PSObject from a .NET interface...
		/// </summary>
		public static void AddPropsToPSObject<ComClass, ComInterface>(ref System.Management.Automation.PSObject obj)
		{
			// Property names come from ComClass, but the values are read late-bound through
			// ComInterface from obj.BaseObject. Any property that throws is skipped silently. A
			// name already present on obj also makes Add throw, so it is skipped too. Values are
			// copied as note properties, so they do not track later changes.
			try
			{
				Type tType = typeof(ComInterface);

				// Iterate methods and get property values...
				// Add them to the PSObject
				System.Reflection.PropertyInfo[] pis = typeof(ComClass).GetProperties();

				foreach (System.Reflection.PropertyInfo pi in pis)
				{
					string sName = pi.Name;

					try
					{
						// InvariantCulture keeps member binding independent of the session
						// culture.
						object o = tType.InvokeMember(sName,
							System.Reflection.BindingFlags.GetProperty,
							null, obj.BaseObject, null, System.Globalization.CultureInfo.InvariantCulture);

						obj.Members.Add(new System.Management.Automation.PSNoteProperty(sName, o));
					}
					catch (Exception)
					{
					}
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Unsmart way of adding properties to a PSObject from a .NET interface...
		/// </summary>
		public static void AddPropsToPSObject<ComInterface>(string[] props, ref System.Management.Automation.PSObject obj)
		{
			try
			{
				// A null props array makes the foreach throw. The outer catch swallows it, so
				// nothing is added.
				Type tType = typeof(ComInterface);

				// Iterate methods and get property values...
				// Add them to the PSObject
				foreach (string sName in props)
				{
					try
					{
						object o = tType.InvokeMember(sName,
							System.Reflection.BindingFlags.GetProperty,
							null, obj.BaseObject, null, System.Globalization.CultureInfo.InvariantCulture);

						obj.Members.Add(new System.Management.Automation.PSNoteProperty(sName, o));
					}
					catch (Exception)
					{
					}
				}
			}
			catch (Exception)
			{
			}
		}

		#endregion

		#region COM helper private structures and enums

		// Enumerations for the pack structure types.

		[Flags]
		public enum ClsCtx : int
		{
			/// <summary>
			/// Composite values may refer to members declared later. Inproc = 0x3, Server = 0x15,
			/// All = 0x17.
			/// </summary>
			Inproc = ClsCtx.InprocServer | ClsCtx.InprocHandler,
			Server = ClsCtx.InprocServer | ClsCtx.LocalServer | ClsCtx.RemoteServer,
			All = Server | ClsCtx.InprocHandler,
			InprocServer = 0x1,
			InprocHandler = 0x2,
			LocalServer = 0x4,
			InprocServer16 = 0x8,
			RemoteServer = 0x10,
			InprocHandler16 = 0x20,
			InprocServerX86 = 0x40,
			InprocHandlerX86 = 0x80,
			EServerHandler = 0x100,
			Reserved = 0x200,
			NoCodeDownload = 0x400,
			NoWX86Translation = 0x800,
			NoCustomMarshal = 0x1000,
			EnableCodeDownload = 0x2000,
			NoFailureLog = 0x4000,
			DisableAAA = 0x8000,
			EnableAAA = 0x10000,
			FromDefaultContext = 0x20000,
		}

		/// <summary>
		/// Only None is passed in this class. The values mirror the native
		/// EOLE_AUTHENTICATION_CAPABILITIES flags.
		/// </summary>
		public enum EoAuthnCap : int
		{
			None = 0x00,
			MutualAuth = 0x01,
			StaticCloaking = 0x20,
			DynamicCloaking = 0x40,
			AnyAuthority = 0x80,
			MakeFullSIC = 0x100,
			Default = 0x800,
			SecureRefs = 0x02,
			AccessControl = 0x04,
			AppID = 0x08,
			Dynamic = 0x10,
			RequireFullSIC = 0x200,
			AutoImpersonate = 0x400,
			NoCustomMarshal = 0x2000,
			DisableAAA = 0x1000
		}

		/// <summary>
		/// Default (0) lets COM choose the authentication level.
		/// </summary>
		public enum RpcAuthnLevel : int
		{
			Default = 0,
			None = 1,
			Connect = 2,
			Call = 3,
			Pkt = 4,
			PktIntegrity = 5,
			PktPrivacy = 6
		}

		/// <summary>
		/// WinNT (10) is the NTLM service that every blanket in this class uses.
		/// </summary>
		public enum RpcAuthnSvc : int
		{
			None = 0,
			DcePrivate = 1,
			DcePublic = 2,
			DecPublic = 4,
			Negotiate = 9,
			WinNT = 10,
			Schannel = 14,
			Kerberos = 16,
			Msn = 17,
			Dpa = 18,
			MQ = 100,
			Default = -1
		}

		public enum RpcAuthzSvc : int
		{
			None = 0,
			Name = 1,
			Dce = 2,
			Default = -1
		}

		public enum RpcImpLevel : int
		{
			Default = 0,
			Anonymous = 1,
			Identify = 2,
			Impersonate = 3,
			Delegate = 4
		}

		// Enumerations and structures used for DCOM interactions

		// Default sequential packing keeps the native pointer alignment on both 32-bit and
		// 64-bit targets.
		[StructLayout(LayoutKind.Sequential)]
		internal struct MULTI_QI
		{
			/// <summary>
			/// This points into the caller's GUID block. The struct does not own it.
			/// </summary>
			private IntPtr pIid;
			public IntPtr pItf;
			public int Hr;

			public MULTI_QI(IntPtr piid)
			{
				pIid = piid;
				pItf = IntPtr.Zero;
				Hr = 0;
			}
		}

		/// <summary>
		/// Field order must match the native COSERVERINFO: reserved, name, auth-info pointer,
		/// reserved.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		internal class COSERVERINFO
		{
            private Int32 Reserved1 = 0;

			[MarshalAs(UnmanagedType.LPWStr)]
			private String ServerName = null;

			private IntPtr AuthInfo = IntPtr.Zero;

            private Int32 Reserved2 = 0;

			public COSERVERINFO(
				string serverName,
				IntPtr authInfo
			)
			{
				ServerName = serverName;
				AuthInfo = authInfo;
			}
		}

		/// <summary>
		/// Lengths are character counts without the terminator. For example, "admin" gives 5, and a
		/// null string gives 0.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		internal class COAUTHIDENTITY
		{
			[MarshalAs(UnmanagedType.LPWStr)]
			private String User = null;

			private Int32 UserLength;

			[MarshalAs(UnmanagedType.LPWStr)]
			private String Domain = null;

			private Int32 DomainLength;

			[MarshalAs(UnmanagedType.LPWStr)]
			private String Password = null;

			private int PasswordLength;

			private int Flags = 2; // SEC_WINNT_AUTH_IDENTITY_UNICODE

			public COAUTHIDENTITY(string user, string domain, string password)
			{
				User = user;
				UserLength = User == null ? 0 : User.Length;
				Domain = domain;
				DomainLength = Domain == null ? 0 : Domain.Length;
				Password = password;
				PasswordLength = Password == null ? 0 : Password.Length;
			}
		}

		/// <summary>
		/// Field order must match the native COAUTHINFO. Capabilities stays 0, which is EOAC_NONE.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, Pack = 4, CharSet = CharSet.Unicode)]
		internal class COAUTHINFO
		{
			RpcAuthnSvc AuthnSvc;

			RpcAuthzSvc AuthzSvc;

			[MarshalAs(UnmanagedType.LPWStr)]
			String ServerPrincipalName;

			RpcAuthnLevel AuthnLevel;

			RpcImpLevel ImpersonationLevel;

			IntPtr AuthIdentity;

			Int32 Capabilities;

			public COAUTHINFO(
				RpcAuthnSvc authnSvc,
				RpcAuthzSvc authzSvc,
				String serverPrincipalName,
				RpcAuthnLevel authnLevel,
				RpcImpLevel impLevel,
				IntPtr ciptr)
			{
				AuthnSvc = authnSvc;
				AuthzSvc = authzSvc;
				ServerPrincipalName = serverPrincipalName;
				AuthnLevel = authnLevel;
				ImpersonationLevel = impLevel;
				AuthIdentity = ciptr;
			}
		}

		#endregion
	}
}
