/*
 * Creates SMA COM objects on a named server and sets their proxy security. Each GetI…ForServer
 * method calls CoCreateInstanceWithCloaking, which gets the class factory from the server, sets
 * its security, creates the object and wraps it. SetComSecurity then applies packet-privacy
 * authentication with impersonation to the interface the caller will use. ContactSmaOnServer
 * builds on GetISmaConfigurationForServer and makes one call to prove the server answers. Failures
 * surface as exceptions from Marshal.ThrowExceptionForHR or from casts, and callers such as
 * SMACommsInfo catch and log them.
 */
using System;
using System.Runtime.InteropServices;

using Obrotro.SMA;

namespace Obrotro.CMI.KnowledgeBaseExtension.Types
{
    /// <summary>
    /// Provides a basic SMA communications mechanism including the discovery of Sma interfaces.
    /// </summary>
    /// <remarks>
    /// Use <see cref="SMACommsInfo.IsSmaAvailable"/> to ensure that SMA has been located on a server in a farm before
    /// attempting to use these methods.
    /// 
    /// SMA specific exceptions include
    ///     <see cref="SmaException"/>,
    ///     <see cref="SmaUnavailableException"/> and
    ///     <see cref="SmaEnabledException"/>.
    /// </remarks>
    public class SMACommunications
    {
        /// <summary>
        /// Mirrors the Win32 COSERVERINFO layout passed to CoGetClassObject. Only pwszName and
        /// pAuthInfo are set, and a zero pAuthInfo lets COM use its default authentication.
        /// </summary>
        public struct COSERVERINFO
        {
            public int dwReserved1;

            [MarshalAs(UnmanagedType.LPWStr)]
            public string pwszName;

            public IntPtr pAuthInfo;
            public int dwReserved2;
        };

        /// <summary>
        /// PreserveSig keeps each HRESULT as the return value, so CoCreateInstanceWithCloaking
        /// checks it with Marshal.ThrowExceptionForHR instead of the interop layer throwing.
        /// </summary>
        [Guid("00000001-0000-0000-C000-000000000046")]
        [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        [ComImport]
        public interface IClassFactory
        {
            [PreserveSig]
            int CreateInstance(IntPtr pUnkn, ref Guid riid, out IntPtr ppv);

            [PreserveSig]
            int LockServer([MarshalAs(UnmanagedType.Bool)] bool b);
        }

        /// <summary>
        /// Win32 RPC, COM and CLSCTX constant values used by the calls below. CLSCTX values combine
        /// with bitwise OR, so 4 | 16 gives 20, which asks for a local or remote server.
        /// </summary>
        public static int RPC_C_AUTHN_LEVEL_DEFAULT = 0;
        public static int RPC_C_AUTHN_LEVEL_PKT_PRIVACY = 6;
        public static int RPC_C_IMP_LEVEL_IDENTIFY = 2;
        public static int RPC_C_IMP_LEVEL_IMPERSONATE = 3;

        public static int RPC_C_AUTHN_DEFAULT = -1;
        public static int RPC_C_AUTHZ_DEFAULT = -1;

        public static int COLE_DEFAULT_PRINCIPAL = -1;
        public static int EOAC_NONE = 0;

        public static int COINIT_MULTITHREADED = 0;
        public static int COINIT_APARTMENTTHREADED = 2;

        public static int CLSCTX_LOCAL_SERVER = 4;
        public static int CLSCTX_REMOTE_SERVER = 16;

        [DllImport("ole32.dll")]
        public static extern int CoSetProxyBlanket(
            IntPtr proxy,
            int dwAuthnSvc,
            int dwAuthzSvc,
            IntPtr pServerPrincName,
            int dwAuthnLevel,
                int dwImpLevel,
                IntPtr pAuthInfo,
                int dwCapabilities
            );

        [DllImport("ole32.dll", EntryPoint = "CoGetClassObject")]
        public static extern int CoGetClassObject(
            [In] ref Guid rclsid,
            int dwClsContext,
            [In] ref COSERVERINFO pServerInfo,
            [In] ref Guid riid,
            [Out, MarshalAs(UnmanagedType.IUnknown)] out Object ppv);

        /// <summary>
        /// Only static members are exposed, so no instances are made.
        /// </summary>
        private SMACommunications()
        {
        }

        internal static ISma GetISmaForServer(string serverName, ComMgr comMgr)
        {
            //
            // try the ISma2 interface first; if the object doesn't
            // support it or setting its security fails, fall back
            // to the ISma interface.
            //

            object comSma = CoCreateInstanceWithCloaking(typeof(SmaExtensionClass), serverName);

            // The ISma2 object is returned typed as ISma. Security is set for both interfaces
            // because each interface proxy carries its own settings, and if either call throws,
            // the plain ISma path below is used instead.
            ISma2 sma2 = comSma as ISma2;
            if (sma2 != null)
            {
                try
                {
                    SetComSecurity(sma2, typeof(ISma));
                    SetComSecurity(sma2, typeof(ISma2));
                    return sma2;
                }
                catch
                {
                    // just fall through and go for the ISma interface
                    // in the assignments below
                }
            }

            ISma sma = comSma as ISma;
            if (sma != null)
            {
                SetComSecurity(sma, typeof(ISma));
            }

            return sma;
        }

        internal static ISmaConfiguration GetISmaConfigurationForServer(string serverName, ComMgr comMgr)
        {
            object comSma = CoCreateInstanceWithCloaking(typeof(SmaConfigurationClass), serverName);

            // Unlike the 'as' in GetISmaForServer, this hard cast throws InvalidCastException when
            // the object lacks the interface.
            ISmaConfiguration sma = (ISmaConfiguration)comSma;
            if (sma != null)
            {
                SetComSecurity(sma, typeof(ISmaConfiguration));
            }

            return sma;
        }

        internal static ISmaAlertEvents GetISmaAlertEventsForServer(string serverName, ComMgr comMgr)
        {
            // Alert events come from the same SmaExtensionClass as ISma, while configuration
            // events come from SmaConfigurationClass.
            object comSma = CoCreateInstanceWithCloaking(typeof(SmaExtensionClass), serverName);

            ISmaAlertEvents sma = (ISmaAlertEvents)comSma;
            if (sma != null)
            {
                SetComSecurity(sma, typeof(ISmaAlertEvents));
            }

            return sma;
        }

        internal static ISmaConfigEvents GetISmaConfigEventsForServer(string serverName, ComMgr comMgr)
        {
            object comSma = CoCreateInstanceWithCloaking(typeof(SmaConfigurationClass), serverName);

            ISmaConfigEvents sma = (ISmaConfigEvents)comSma;
            if (sma != null)
            {
                SetComSecurity(sma, typeof(ISmaConfigEvents));
            }

            return sma;
        }

        /// <summary>
        /// Returns true once IsSmaEnabled completes, whatever its result. Connection, cast or
        /// security failures propagate as exceptions, and false only comes from a null
        /// configuration object. The temporary ComMgr is disposed when the using block ends.
        /// </summary>
        internal static bool ContactSmaOnServer(string serverName, string farmName)
        {
            using (ComMgr comMgr = new ComMgr())
            {
                ISmaConfiguration smaConfig = GetISmaConfigurationForServer(serverName, comMgr);
                if (smaConfig != null)
                {
                    //
                    // a simple call like this just verifies that we have permission to
                    // communicate with sma on the server in question. if it fails, we
                    // could not communicate with the remote server or authenticate
                    // over the network.
                    //
                    smaConfig.IsSmaEnabled();
                    return true;
                }
                return false;
            }
        }

        private static void SetComSecurity(Object comObject, Type interfaceType)
        {
            // Objects that are not COM objects, such as those made by Activator.CreateInstance,
            // are left unchanged.
            if (!Marshal.IsComObject(comObject))
            {
                return;
            }
            // -1 is COLE_DEFAULT_PRINCIPAL. When the OS major version is below 5, a null principal
            // is passed instead.
            IntPtr pPrincipal = new IntPtr(COLE_DEFAULT_PRINCIPAL);
            if (System.Environment.OSVersion.Version.Major < 5)
            {
                pPrincipal = IntPtr.Zero;
            }

            IntPtr comInterface = Marshal.GetComInterfaceForObject(comObject, interfaceType);

            // Requests default authentication and authorization services, packet privacy,
            // impersonation level, the process identity (null auth info) and no extra
            // capabilities.
            int hresult = CoSetProxyBlanket(comInterface,
                                            RPC_C_AUTHN_DEFAULT,
                                            RPC_C_AUTHZ_DEFAULT,
                                            pPrincipal,
                                            RPC_C_AUTHN_LEVEL_PKT_PRIVACY,
                                            RPC_C_IMP_LEVEL_IMPERSONATE,
                                            IntPtr.Zero,
                                            EOAC_NONE);

            // GetComInterfaceForObject added a reference, so it is released before the HRESULT
            // check. That way the reference is dropped even when the call failed.
            Marshal.Release(comInterface);

            Marshal.ThrowExceptionForHR(hresult);
        }

        public static object CoCreateInstanceWithCloaking(Type clsObj, string server)
        {
            //
            // NOTE: re-implementing here rather than using System.Runtime.InteropServices.Marshal
            // because we need to set the security for the IClassFactory
            // and then create the instance from it.
            //

            if (!clsObj.IsCOMObject)
            {
                // Types that are not COM types are created locally with Activator, and server is
                // ignored.
                return Activator.CreateInstance(clsObj);
            }
            Guid clsId = clsObj.GUID;
            Guid iid = typeof(IClassFactory).GUID;

            object cf;

            COSERVERINFO serverInfo;
            serverInfo = new COSERVERINFO();
            serverInfo.pwszName = server;
            serverInfo.pAuthInfo = System.IntPtr.Zero;

            // Asks for the class object from a local or remote server (CLSCTX value 20), with the
            // target machine named in serverInfo.
            int hr = CoGetClassObject(ref clsId, CLSCTX_LOCAL_SERVER | CLSCTX_REMOTE_SERVER, ref serverInfo, ref iid, out cf);

            Marshal.ThrowExceptionForHR(hr);

            // Security is set on the factory before CreateInstance so that the creation call
            // itself travels with the same authentication and impersonation settings.
            SetComSecurity(cf, typeof(IClassFactory));

            IntPtr unk = IntPtr.Zero;

            Guid iidOfIUnknown = new Guid("00000000-0000-0000-C000-000000000046"); // IUnknown
            hr = ((IClassFactory)cf).CreateInstance(IntPtr.Zero, ref iidOfIUnknown, out unk);

            Marshal.ThrowExceptionForHR(hr);

            // Wraps the raw pointer in a wrapper of type clsObj that keeps its own reference. The
            // following Release drops the reference returned by CreateInstance.
            Object comObject = Marshal.GetTypedObjectForIUnknown(unk, clsObj);

            Marshal.Release(unk);

            return comObject;
        }
    }
}
