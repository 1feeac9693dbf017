/*
 * Activates a COM class on this machine or on a named server through ole32's CoCreateInstanceEx,
 * asking for a single interface. It wraps the returned pointer as a runtime-callable object and
 * sets that proxy's security blanket before handing it out. CoServerInfo supplies the native
 * server and identity blocks for activation and for SetImpersonation. When CoServerInfo has no
 * server block, a name-only COSERVERINFO is built and pinned for the duration of the call. Classes
 * that are not COM imports skip activation entirely: the farm store is asked whether it answers at
 * the name, and Activator builds the object.
 */
using System;
using System.Runtime.InteropServices;

namespace Obrotro.CpsSdk.Connections
{
    /// <summary>
    /// Creation of COM objects on a named server, with or without explicit credentials, the
    /// proxy security those calls need, and VARIANT_BOOL conversion for interop structures.
    /// A class that is not a COM import (a managed class standing for the COM server) is created
    /// in this process, where the stand-in farm has the named server, and has no proxy to secure.
    /// </summary>
    internal static class ComUtil
    {
        /// <summary>
        /// These values mirror the Windows SDK headers and go straight to ole32, so they must not
        /// change. The identity flag marks the SEC_WINNT_AUTH_IDENTITY strings as UTF-16.
        /// </summary>
        internal const int SEC_WINNT_AUTH_IDENTITY_UNICODE = 2;
        internal const int RPC_C_AUTHN_WINNT = 10;
        internal const int RPC_C_AUTHZ_NONE = 0;
        internal const int RPC_C_AUTHN_LEVEL_PKT_PRIVACY = 6;
        internal const int RPC_C_IMP_LEVEL_IMPERSONATE = 3;
        internal const int EOAC_NONE = 0;
        private const int CLSCTX_LOCAL_SERVER = 0x4;
        private const int CLSCTX_REMOTE_SERVER = 0x10;
        /// <summary>
        /// unchecked is needed because the HRESULT 0x800706BA is above int.MaxValue. It is the
        /// HRESULT form of the Win32 error, which Marshal.ThrowExceptionForHR would also produce.
        /// </summary>
        private const int RPC_S_SERVER_UNAVAILABLE = unchecked((int)0x800706BA);
        /// <summary>
        /// VARIANT_BOOL true has all bits set (-1), not 1.
        /// </summary>
        private const short VARIANT_TRUE = -1;
        private const short VARIANT_FALSE = 0;

        /// <summary>
        /// Sequential layout must match the native structure field for field. The lengths count
        /// characters without the terminating null.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        internal struct SEC_WINNT_AUTH_IDENTITY
        {
            public IntPtr User;
            public int UserLength;
            public IntPtr Domain;
            public int DomainLength;
            public IntPtr Password;
            public int PasswordLength;
            public uint Flags;
        }

        [StructLayout(LayoutKind.Sequential)]
        internal struct COAUTHINFO
        {
            public uint dwAuthnSvc;
            public uint dwAuthzSvc;
            public IntPtr pwszServerPrincName;
            public uint dwAuthnLevel;
            public uint dwImpersonationLevel;
            public IntPtr pAuthIdentityData;
            public uint dwCapabilities;

            /// <summary>
            /// Fixes the service to NTLM, with no authorization service and no server principal
            /// name. Only the level, impersonation, capabilities and identity vary.
            /// </summary>
            public COAUTHINFO(uint authnLevel, uint impLevel, uint capabilities, IntPtr authIdentity)
            {
                dwAuthnSvc = RPC_C_AUTHN_WINNT;
                dwAuthzSvc = RPC_C_AUTHZ_NONE;
                pwszServerPrincName = IntPtr.Zero;
                dwAuthnLevel = authnLevel;
                dwImpersonationLevel = impLevel;
                pAuthIdentityData = authIdentity;
                dwCapabilities = capabilities;
            }
        }

        /// <summary>
        /// Both reserved fields must stay zero. A zero pAuthInfo makes COM use its default
        /// activation security.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        internal struct COSERVERINFO
        {
            public uint dwReserved1;
            public IntPtr pwszName;
            public IntPtr pAuthInfo;
            public uint dwReserved2;
        }

        /// <summary>
        /// pIID is filled in before the call, and COM writes pItf and hr back, which is why the
        /// array is marshalled [In, Out].
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct MULTI_QI
        {
            public IntPtr pIID;
            public IntPtr pItf;
            public int hr;
        }

        private static class NativeMethods
        {
            [DllImport("ole32.dll")]
            public static extern int CoCreateInstanceEx(ref Guid clsid, IntPtr punkOuter, int dwClsCtx,
                IntPtr pServerInfo, int dwCount, [In, Out] MULTI_QI[] pResults);

            [DllImport("ole32.dll")]
            public static extern int CoSetProxyBlanket(IntPtr pProxy, int dwAuthnSvc, int dwAuthzSvc,
                IntPtr pServerPrincName, int dwAuthnLevel, int dwImpLevel, IntPtr pAuthInfo, int dwCapabilities);
        }

        internal static short ToVariantBool(bool value)
        {
            return value ? VARIANT_TRUE : VARIANT_FALSE;
        }

        internal static bool FromVariantBool(short value)
        {
            // Any nonzero value reads as true, so a C-style 1 gives true as well as -1.
            return value != VARIANT_FALSE;
        }

        internal static object CoCreateInstance(Type comType, Type itfType, string serverName)
        {
            return CoCreateInstanceEx(comType, itfType, serverName, null);
        }

        internal static object CoCreateInstanceEx(Type comType, Type itfType, string serverName, Credentials creds)
        {
            // IsCOMObject is true only for classes marked as COM imports. All others skip
            // activation and proxy security, and creds are ignored on this path.
            if (!comType.IsCOMObject)
            {
                // The farm's stand-in answers only at the names of the servers it has, as a missing machine leaves the RPC call unanswered.
                if (!string.IsNullOrEmpty(serverName) && !MetaFrameCOM.FarmStore.Answers(serverName))
                    throw new COMException("The RPC server is unavailable.", RPC_S_SERVER_UNAVAILABLE);
                return Activator.CreateInstance(comType);
            }

            using (CoServerInfo info = new CoServerInfo(serverName, creds))
            {
                IntPtr serverInfoPtr = info.CoServerInfoPtr;
                GCHandle nameHandle = new GCHandle();
                COSERVERINFO plainInfo = new COSERVERINFO();
                GCHandle infoHandle = new GCHandle();
                // The name-only block is built only when CoServerInfo gave none. With no server
                // name the pointer stays zero, and COM activates on this machine.
                if (serverInfoPtr == IntPtr.Zero && !string.IsNullOrEmpty(serverName))
                {
                    // Pinning keeps the character buffer in place while ole32 reads it.
                    // AddrOfPinnedObject points at the first character, and .NET strings carry a
                    // terminating null.
                    nameHandle = GCHandle.Alloc(serverName, GCHandleType.Pinned);
                    plainInfo.pwszName = nameHandle.AddrOfPinnedObject();
                    // GCHandle.Alloc boxes a copy of plainInfo, so pwszName must be set before
                    // this line. The pointer taken is to the pinned copy.
                    infoHandle = GCHandle.Alloc(plainInfo, GCHandleType.Pinned);
                    serverInfoPtr = infoHandle.AddrOfPinnedObject();
                }
                Guid iid = itfType.GUID;
                Guid clsid = comType.GUID;
                // The IID is pinned so that MULTI_QI.pIID can hold a stable address to it.
                GCHandle iidHandle = GCHandle.Alloc(iid, GCHandleType.Pinned);
                try
                {
                    MULTI_QI[] qi = new MULTI_QI[1];
                    qi[0].pIID = iidHandle.AddrOfPinnedObject();
                    int hr = NativeMethods.CoCreateInstanceEx(ref clsid, IntPtr.Zero,
                        CLSCTX_LOCAL_SERVER | CLSCTX_REMOTE_SERVER, serverInfoPtr, 1, qi);
                    // A negative HRESULT is a failure. The call's result and the interface's own
                    // result are checked separately, because activation can succeed while the
                    // requested interface is refused.
                    if (hr < 0)
                        Marshal.ThrowExceptionForHR(hr);
                    if (qi[0].hr < 0)
                        Marshal.ThrowExceptionForHR(qi[0].hr);
                    try
                    {
                        // GetObjectForIUnknown takes its own reference for the wrapper. The
                        // reference that CoCreateInstanceEx handed out is therefore released in
                        // the finally below, whether or not setting the blanket succeeds.
                        object itf = Marshal.GetObjectForIUnknown(qi[0].pItf);
                        // The blanket is set on the new proxy before it is returned, so no call
                        // goes out with the default blanket.
                        SetProxyBlanket(itf, itfType, info.AuthIdentityPtr);
                        return itf;
                    }
                    finally
                    {
                        Marshal.Release(qi[0].pItf);
                    }
                }
                finally
                {
                    // infoHandle and nameHandle are allocated only on the name-only path, hence
                    // the IsAllocated checks.
                    iidHandle.Free();
                    if (infoHandle.IsAllocated) infoHandle.Free();
                    if (nameHandle.IsAllocated) nameHandle.Free();
                }
            }
        }

        /// <summary>
        /// Sets the proxy security for calls made through itf: the credentials' identity when
        /// given, otherwise the caller's own.
        /// </summary>
        internal static void SetImpersonation(object itf, Type itfType, Credentials creds)
        {
            // Null, and objects that are not COM wrappers (such as those made by Activator above),
            // have no proxy, so nothing is done for them.
            if (itf == null || !Marshal.IsComObject(itf))
                return;
            using (CoServerInfo info = new CoServerInfo(creds))
            {
                SetProxyBlanket(itf, itfType, info.AuthIdentityPtr);
            }
        }

        private static void SetProxyBlanket(object itf, Type itfType, IntPtr authIdentity)
        {
            // GetComInterfaceForObject returns an AddRef'd pointer for itfType, which is the proxy
            // CoSetProxyBlanket must receive. It is released in the finally.
            IntPtr pItf = Marshal.GetComInterfaceForObject(itf, itfType);
            try
            {
                // new IntPtr(-1) is COM's COLE_DEFAULT_PRINCIPAL, which keeps the principal name
                // already chosen. Packet privacy encrypts each call, and impersonate lets the
                // server act as the supplied identity.
                int hr = NativeMethods.CoSetProxyBlanket(pItf, RPC_C_AUTHN_WINNT, RPC_C_AUTHZ_NONE,
                    new IntPtr(-1), RPC_C_AUTHN_LEVEL_PKT_PRIVACY, RPC_C_IMP_LEVEL_IMPERSONATE,
                    authIdentity, EOAC_NONE);
                if (hr < 0)
                    Marshal.ThrowExceptionForHR(hr);
            }
            finally
            {
                Marshal.Release(pItf);
            }
        }
    }
}
