using System;
using System.Net;
using System.Runtime.InteropServices;

namespace Obrotro.ObtaNo.Web
{
    /// <summary>
    /// Creates the farm's automation objects on a farm server and applies the farm credential to
    /// the interfaces obtained from them.
    /// </summary>
    public static class ComHelp
    {
        private const int RPC_C_AUTHN_WINNT = 10;
        private const int RPC_C_AUTHZ_NONE = 0;
        private const int RPC_C_AUTHN_LEVEL_DEFAULT = 0;
        private const int RPC_C_IMP_LEVEL_IMPERSONATE = 3;
        private const int EOAC_NONE = 0;
        private const int SEC_WINNT_AUTH_IDENTITY_UNICODE = 2;

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private class COAUTHIDENTITY
        {
            public string User;
            public int UserLength;
            public string Domain;
            public int DomainLength;
            public string Password;
            public int PasswordLength;
            public int Flags;
        }

        [DllImport("ole32.dll")]
        private static extern int CoSetProxyBlanket(IntPtr pProxy, int dwAuthnSvc, int dwAuthzSvc, IntPtr pServerPrincName,
            int dwAuthnLevel, int dwImpLevel, [In] COAUTHIDENTITY pAuthInfo, int dwCapabilities);

        /// <summary>
        /// Creates the class <typeparamref name="T"/> on the server and returns its interface
        /// <typeparamref name="I"/>. A COM class is activated on the server by its class id; a
        /// managed class is created in this process.
        /// </summary>
        public static I CreateInstance<I, T>(string serverName, NetworkCredential credential)
        {
            object instance;
            if (typeof(T).IsCOMObject)
            {
                Type remoteType = Type.GetTypeFromCLSID(typeof(T).GUID, string.IsNullOrEmpty(serverName) ? null : serverName, true);
                instance = Activator.CreateInstance(remoteType);
                instance = SetClientSecurity(instance, credential);
            }
            else
            {
                instance = Activator.CreateInstance(typeof(T));
            }
            return (I)instance;
        }

        /// <summary>
        /// Sets the credential on the object's proxy, so calls through it run as that account.
        /// Objects that are not COM proxies are returned as they are.
        /// </summary>
        public static object SetClientSecurity(object obj, NetworkCredential credential)
        {
            if (obj != null && credential != null && Marshal.IsComObject(obj))
            {
                COAUTHIDENTITY identity = new COAUTHIDENTITY();
                identity.User = credential.UserName;
                identity.UserLength = credential.UserName == null ? 0 : credential.UserName.Length;
                identity.Domain = credential.Domain;
                identity.DomainLength = credential.Domain == null ? 0 : credential.Domain.Length;
                identity.Password = credential.Password;
                identity.PasswordLength = credential.Password == null ? 0 : credential.Password.Length;
                identity.Flags = SEC_WINNT_AUTH_IDENTITY_UNICODE;

                IntPtr unknown = Marshal.GetIUnknownForObject(obj);
                try
                {
                    int hr = CoSetProxyBlanket(unknown, RPC_C_AUTHN_WINNT, RPC_C_AUTHZ_NONE, IntPtr.Zero,
                        RPC_C_AUTHN_LEVEL_DEFAULT, RPC_C_IMP_LEVEL_IMPERSONATE, identity, EOAC_NONE);
                    Marshal.ThrowExceptionForHR(hr);
                }
                finally
                {
                    Marshal.Release(unknown);
                }
            }
            return obj;
        }

        public static I SetClientSecurity<I>(object obj, NetworkCredential credential)
        {
            return (I)SetClientSecurity(obj, credential);
        }
    }
}
