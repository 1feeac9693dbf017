/*
 * Tracks COM objects so they can be released together, and sets proxy security on them. Objects
 * added through AddRef or SetClientSecurity stay listed until Release removes and releases one, or
 * Dispose releases every object still listed; the finalizer path leaves the list alone.
 * SetSecurityForList hands this instance to ComUtil, so every collection item secured there is
 * tracked here as well.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace Obrotro.CMI.DWExtension
{
    public class ComMgr : IDisposable
    {
        /// <summary>
        /// These values are passed straight to CoSetProxyBlanket in SetClientSecurity, together
        /// with s_pServerPrincName and no auth info.
        /// </summary>
        private const int RpcAuthnWinNT = 10;
        private const int RpcAuthzNone = 0;
        private const int RpcAuthnLevelPktPrivacy = 6;
        private const int RpcImpLevelImpersonate = 3;

        private static readonly IntPtr s_pServerPrincName = new IntPtr(-1);

        ArrayList objList = new ArrayList();

        public void AddRef(object comObject)
        {
            objList.Add(comObject);
        }

        public void Release(object comObject)
        {
            objList.Remove(comObject);
            ComUtil.ReleaseObject(comObject);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                foreach (object comObject in objList)
                {
                    ComUtil.ReleaseObject(comObject);
                }
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public void SetClientSecurity(object obj, Type type)
        {
            if (obj == null)
                throw new ArgumentNullException("obj");
            // The object is tracked before its interface pointer is requested, so it stays listed
            // for Dispose even if a later step throws.
            AddRef(obj);
            IntPtr pUnk = Marshal.GetComInterfaceForObject(obj, type);
            if (pUnk == IntPtr.Zero)
                throw new ArgumentException("can't get COM interface for object", "obj");
            int res = NativeMethods.CoSetProxyBlanket(pUnk, 
                                                    RpcAuthnWinNT,
                                                    RpcAuthzNone, 
                                                    s_pServerPrincName, 
                                                    RpcAuthnLevelPktPrivacy, 
                                                    RpcImpLevelImpersonate, 
                                                    IntPtr.Zero, 
                                                    0);
            // GetComInterfaceForObject returns a pointer holding its own reference, which is
            // released here whether or not CoSetProxyBlanket succeeded.
            Marshal.Release(pUnk);
            // A negative HRESULT is a failure and becomes a managed exception; zero and positive
            // values pass.
            if (res < 0)
            {
                Marshal.ThrowExceptionForHR(res);
            }
        }

        internal object [] SetSecurityForList(object collection, Type collectionType, Type componentType)
        {
            return ComUtil.SetSecurityForList(collection, collectionType, componentType, this);
        }

        private class NativeMethods
        {
            [DllImport("ole32.dll")]
            public static extern int CoSetProxyBlanket(IntPtr pProxy,
                                                        int dwAuthnSvc,
                                                        int dwAuthzSvc,
                                                        IntPtr pServerPrincName,
                                                        int pAuthnLevel,
                                                        int pImpLevel,
                                                        IntPtr pAuthInfo,
                                                        int capabilities);

            private NativeMethods()
            {
            }
        }

        /// <summary>
        /// Runs only if Dispose was not called, and then releases nothing because disposing is
        /// false.
        /// </summary>
        ~ComMgr()
        {
            Dispose(false);
        }
    }
}
