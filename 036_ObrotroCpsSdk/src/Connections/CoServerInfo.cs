using System.Runtime.InteropServices;
using System;

namespace Obrotro.CpsSdk.Connections
{
    /// <summary>
    /// Represents a target machine for a CoCreateInstance call, dealing with
    /// both credentialed and passwordless authentication modes.
    /// </summary>
    internal class CoServerInfo : IDisposable
    {
        /// <summary>
        /// All pointers stay IntPtr.Zero when no credentials are given, so CoServerInfoPtr and
        /// AuthIdentityPtr then both return IntPtr.Zero.
        /// </summary>
        IntPtr m_serverPtr = IntPtr.Zero;
        IntPtr m_domainPtr = IntPtr.Zero;
        IntPtr m_userPtr = IntPtr.Zero;
        IntPtr m_pwdPtr = IntPtr.Zero;
        IntPtr m_authPtr = IntPtr.Zero;
        IntPtr m_authInfoPtr = IntPtr.Zero;
        IntPtr m_infoPtr = IntPtr.Zero;
        /// <summary>
        /// Records whether the handles below were allocated, so Dispose frees them only when they
        /// exist. Freeing an unallocated GCHandle throws.
        /// </summary>
        bool credsUsed = false;

        GCHandle m_serverHandle;
        GCHandle m_domainHandle;
        GCHandle m_userHandle;
        GCHandle m_authHandle;
        GCHandle m_authInfoHandle;
        GCHandle m_infoHandle;

        ComUtil.SEC_WINNT_AUTH_IDENTITY m_auth;
        ComUtil.COAUTHINFO m_authInfo;
        ComUtil.COSERVERINFO  m_info;

        /// <summary>
        /// Constructor for connections utilising credentials.
        /// </summary>
        /// <param name="serverName">Hostname to talk to.</param>
        /// <param name="creds">Credentials to use when connecting.</param>
        public CoServerInfo(string serverName, Credentials creds)
        {
            // Without credentials nothing is allocated, not even the server name, so serverName
            // has no effect in that case.
            if (creds !=null)
            {
                credsUsed = true;
                m_domainHandle = GCHandle.Alloc(creds.Domain, GCHandleType.Pinned);
                m_domainPtr = m_domainHandle.AddrOfPinnedObject();
                m_userHandle = GCHandle.Alloc(creds.User, GCHandleType.Pinned);
                m_userPtr = m_userHandle.AddrOfPinnedObject();

                // The password leaves the SecureString only as an unmanaged BSTR, which Dispose
                // must release with ZeroFreeBSTR.
                m_pwdPtr = Marshal.SecureStringToBSTR(creds.Password);

                m_auth = new ComUtil.SEC_WINNT_AUTH_IDENTITY();
                m_auth.Domain = m_domainPtr;
                // Lengths are character counts, not byte counts, matching the Unicode flag set
                // below.
                m_auth.DomainLength = creds.Domain.Length;
                m_auth.User = m_userPtr;
                m_auth.UserLength = creds.User.Length;
                m_auth.Password = m_pwdPtr;
                m_auth.PasswordLength = creds.Password.Length;
                m_auth.Flags = (uint)ComUtil.SEC_WINNT_AUTH_IDENTITY_UNICODE;

                // Pinning a struct boxes a copy of it. The pointer refers to that pinned copy, so
                // changing m_auth after this line does not change what the pointer sees.
                m_authHandle = GCHandle.Alloc(m_auth, GCHandleType.Pinned);
                m_authPtr = m_authHandle.AddrOfPinnedObject();

                // The auth info stores the address of the pinned identity, so the identity must be
                // pinned before this struct is built.
                m_authInfo = new ComUtil.COAUTHINFO((uint)ComUtil.RPC_C_AUTHN_LEVEL_PKT_PRIVACY,
                    (uint)ComUtil.RPC_C_IMP_LEVEL_IMPERSONATE, (uint)ComUtil.EOAC_NONE, m_authPtr);

                m_authInfoHandle = GCHandle.Alloc(m_authInfo, GCHandleType.Pinned);
                m_authInfoPtr = m_authInfoHandle.AddrOfPinnedObject();

                m_serverHandle = GCHandle.Alloc(serverName, GCHandleType.Pinned);
                m_serverPtr = m_serverHandle.AddrOfPinnedObject();

                m_info = new ComUtil.COSERVERINFO();
                m_info.pwszName = m_serverPtr;
                m_info.pAuthInfo = m_authInfoPtr;

                // The structures are built inner to outer: identity, auth info, server name, then
                // server info. Each outer struct stores the address of an already pinned inner
                // one.
                m_infoHandle = GCHandle.Alloc(m_info, GCHandleType.Pinned);
                m_infoPtr = m_infoHandle.AddrOfPinnedObject();
            }
        }

        /// <summary>
        /// Constructor for connections to the local machine.
        /// </summary>
        /// <param name="creds">Credentials to use when connecting.</param>
        public CoServerInfo(Credentials creds)
            :this(String.Empty, creds)
        {                  
        }

        /// <summary>
        /// Destructor.
        /// </summary>
        ~CoServerInfo()
        {
            Dispose(false);
        }

        /// <summary>
        /// The pinned COSERVERINFO pointer, for CoCreateInstance use.
        /// </summary>
        public IntPtr CoServerInfoPtr
        {
            get { return m_infoPtr; }
        }

        /// <summary>
        /// The pinned SEC_WINT_AUTH_IDENTITY pointer, for explicit credential
        /// binding of proxies.
        /// </summary>
        public IntPtr AuthIdentityPtr
        {
            get { return m_authPtr; }
        }

        /// <summary> 
        /// Unpins memory.
        /// </summary>
        /// <param name="disposing">True to call from Dispose() method, otherwise
        /// called during GC. Only time it matters is when calling methods on
        /// class members, but this is all pinning, so it doesn't matter.</param>
        protected virtual void Dispose(bool disposing)
        {
            // Handles and the BSTR are released only on an explicit Dispose, starting with the
            // outermost structure.
            if (disposing)
            {
                // managed by the class itself
                if( credsUsed )
                {
                    m_infoHandle.Free();
                    m_authInfoHandle.Free();
                    m_authHandle.Free();
                    m_serverHandle.Free();
                    m_domainHandle.Free();
                    m_userHandle.Free();
                    Marshal.ZeroFreeBSTR(m_pwdPtr);
                }
            }
        }

        #region IDisposable Implementation
        /// <summary>
        /// Implements IDisposable
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
