using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics;

using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reflection;

namespace Obrotro.MfcomClient
{
    /// <summary>
    ///  Manages reference counts for COM objects and change COM security
    /// </summary>
    [CLSCompliant(false)]
    public class ComMgr : IDisposable
    {
        private class NativeMethods
        {
            private NativeMethods()
            { }

            [SuppressMessage("Microsoft.Portability", "CA1901:PInvokeDeclarationsShouldBePortable")]
            [DllImport("ole32.dll", EntryPoint = "CoSetProxyBlanket", SetLastError = false, ThrowOnUnmappableChar = false)]
            public static extern int CoSetProxyBlanket(
                IntPtr pProxy,
                int dwAuthnSvc,
                int dwAuthzSvc,
                IntPtr pServerPrincName,
                int pAuthnLevel,
                int pImpLevel,
                IntPtr pAuthInfo,
                int capabilities);
        }

        /// <summary>
        /// Every object passed to AddRef stays here until Release or Dispose, so its COM reference
        /// can be released later.
        /// </summary>
        private System.Collections.ArrayList objList = new System.Collections.ArrayList();
        /// <summary>
        /// A value of -1 is COLE_DEFAULT_PRINCIPAL, which tells COM to keep the server principal
        /// name the proxy already has.
        /// </summary>
        private static IntPtr s_pServerPrincName = new IntPtr(-1);

        /// <summary>
        /// This takes no COM reference itself; it only records the object. Duplicates are kept, so
        /// an object added twice is released twice on Dispose.
        /// </summary>
        public void AddRef(object com)
        {
            objList.Add(com);
        }

        /// <summary>
        ///  Release the reference count for the underlying COM object for obj
        /// </summary>
        /// <param name="com">  COM object to release </param>
        public void Release(object com)
        {
            // Remove drops one matching entry before the release, so Dispose does not release that
            // entry again.
            objList.Remove(com);
            ComUtil.ReleaseObject(com);
        }

        /// <summary>
        /// Objects are released only on an explicit Dispose. From the finalizer the list and its
        /// runtime callable wrappers may already be finalized, so they are left alone.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                foreach (var com in objList)
                    ComUtil.ReleaseObject(com);
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~ComMgr()
        {
            Dispose(false);
        }

        /// <summary>
        ///  Provide a local (client) proxy for the COM object
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="obj"></param>
        public void SetClientSecurity<T>(T obj)
        {
            if (obj == null)
                throw new ArgumentNullException("obj");

            // The object is recorded before the native call, so it is still released on Dispose if
            // setting security throws below.
            AddRef(obj);
            // A plain object standing for the COM server has no proxy to secure.
            if (!Marshal.IsComObject(obj))
                return;

            // GetComInterfaceForObject returns an interface pointer for T that carries its own
            // reference, which must be balanced by Marshal.Release.
            IntPtr ptr = Marshal.GetComInterfaceForObject(obj, typeof(T));
            if (ptr == IntPtr.Zero)
                throw new ArgumentException("can't get COM interface for object", "obj");

            int hr = NativeMethods.CoSetProxyBlanket(
                ptr,
                10, // RPC_C_AUTHN_WINNT
                0,  // RPC_C_AUTHZ_NONE
                s_pServerPrincName,
                6,  // RPC_C_AUTHN_LEVEL_PKT_PRIVACY
                3,  // RPC_C_IMP_LEVEL_IMPERSONATE
                IntPtr.Zero,
                0);

            // The pointer is released before hr is checked, so a failed call does not leak that
            // reference.
            Marshal.Release(ptr);
            if (hr < 0)
                Marshal.ThrowExceptionForHR(hr);
        }

        /// <summary>
        ///  Iterate through an IList and convert each element into a COM_security wrapper.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <typeparam name="U"></typeparam>
        /// <param name="collection"></param>
        /// <returns></returns>
        public ReadOnlyCollection<U> SetSecurityForList<T, U>(T collection)
        {
            if (collection == null)
                throw new ArgumentNullException("collection");

            // The collection proxy and every element are registered with this manager and are
            // released when it is disposed.
            return new ReadOnlyCollection<U>(ComUtil.SetSecurityForList<T, U>(collection, this));
        }
    }

    /// <summary>
    ///  For internal use only
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1038:StaticHolderTypesShouldBeSealed", Justification = "Avoid changing shipped API")]
    internal class ComUtil
    {
        private ComUtil()
        { }

        /// <summary>
        ///  Retrieve a COM object for a class ID on the specified server
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="serverName"></param>
        /// <returns></returns>
        internal static object GetComObjectForServer<T>(string serverName)
        {
            // T must be a COM class type whose GUID is its CLSID. serverName picks the machine for
            // activation, and true makes a failed lookup throw instead of returning null.
            // A class that is no COM import (a plain stand-in for the COM server) is made in this process.
            if (!typeof(T).IsCOMObject)
                return Activator.CreateInstance(typeof(T));
            Guid classId = typeof(T).GUID;
            Type t = Type.GetTypeFromCLSID(classId, serverName, true);
            return Activator.CreateInstance(t);
        }

        internal static void ReleaseObject(object obj)
        {
            // Null is ignored, so callers can release optional objects without checking.
            if (obj == null)
                return;
            // Failures, such as passing a non-COM object, are traced and swallowed, so a release
            // loop keeps going past one bad entry.
            try
            {
                Marshal.ReleaseComObject(obj);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex);
            }
        }

        /// <summary>
        /// -1 is COLE_DEFAULT_PRINCIPAL, which keeps the principal name the proxy already has.
        /// </summary>
        private static IntPtr pServerPrincName = new IntPtr(-1);

        [SuppressMessage("Microsoft.Portability", "CA1901:PInvokeDeclarationsShouldBePortable")]
        private class NativeMethods
        {
            private NativeMethods()
            { }

            [DllImport("ole32.dll", EntryPoint = "CoSetProxyBlanket", SetLastError = false, ThrowOnUnmappableChar = false)]
            public static extern int CoSetProxyBlanket(
                IntPtr pProxy,
                int dwAuthnSvc,
                int dwAuthzSvc,
                IntPtr pServerPrincName,
                int pAuthnLevel,
                int pImpLevel,
                IntPtr pAuthInfo,
                int capabilities);
        }

        /// <summary>
        ///  Change COM security
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="obj"></param>
        /// <param name="comMgr"></param>
        internal static void SetClientSecurity<T>(T obj, ComMgr comMgr)
        {
            if (obj == null)
                throw new ArgumentNullException("obj");

            // With a null comMgr nothing is recorded, and the caller keeps responsibility for
            // releasing obj.
            if (comMgr != null)
                comMgr.AddRef(obj);
            if (!Marshal.IsComObject(obj))
                return;

            IntPtr ptr = Marshal.GetComInterfaceForObject(obj, typeof(T));
            if (ptr == IntPtr.Zero)
                throw new ArgumentException("can't get COM interface for object", "obj");

            int hr = NativeMethods.CoSetProxyBlanket(
               ptr,
               10, // RPC_C_AUTHN_WINNT
               0,  // RPC_C_AUTHZ_NONE
               pServerPrincName,
               6,  // RPC_C_AUTHN_LEVEL_PKT_PRIVACY
               3,  // RPC_C_IMP_LEVEL_IMPERSONATE
               IntPtr.Zero,
               0);

            Marshal.Release(ptr);
            if (hr < 0)
                Marshal.ThrowExceptionForHR(hr);
        }

        /// <summary>
        ///  Iterate through an IList and convert each element into a COM_security wrapper.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <typeparam name="U"></typeparam>
        /// <param name="collection"></param>
        /// <param name="comMgr"></param>
        /// <returns></returns>
        internal static List<U> SetSecurityForList<T, U>(T collection, ComMgr comMgr)
        {
            if (collection == null)
                throw new ArgumentNullException("collection");
            if (comMgr == null)
                throw new ArgumentNullException("comMgr");

            try
            {
                List<U> trueSecureCollection = new List<U>();
                // The collection proxy gets its own security settings before Count and Item are
                // called through it.
                SetClientSecurity(collection, comMgr);
                // Count and Item are found by reflection, so any collection interface exposing
                // both can be used; Count must return an int or the cast below throws.
                PropertyInfo propCount = typeof(T).GetProperty("Count");
                if (propCount == null)
                    throw new ArgumentException("Not a supported collection type", "T");
                int count = (int)propCount.GetValue(collection, null);

                PropertyInfo propItem = typeof(T).GetProperty("Item");
                if (propItem == null)
                    throw new ArgumentException("Not a supported collection type", "T");
                // Item is called with indexes 0 to Count - 1, and a Count of zero gives an empty
                // list.
                for (int i = 0; i < count; ++i)
                {
                    // Each element must be castable to U, and each is a separate proxy that needs
                    // its own security settings.
                    U com = (U)propItem.GetValue(collection, new object[] { i });
                    SetClientSecurity(com, comMgr);
                    trueSecureCollection.Add(com);
                }
                return trueSecureCollection;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex);
                // An ambiguous or inaccessible Count or Item member means T cannot be used here.
                if (ex is AmbiguousMatchException || ex is MethodAccessException)
                {
                    throw new ArgumentException("Not a supported collection type", "T", ex);
                }

                // Reflection wraps exceptions from the COM call in TargetInvocationException;
                // unwrapping it lets callers see the original COM error.
                TargetInvocationException targetEx = ex as TargetInvocationException;
                if (targetEx != null)
                {
                    // Use the inner exception if it isn't null
                    throw ex.InnerException != null ? ex.InnerException : ex;
                }

                // Elements secured before the failure stay registered with comMgr and are released
                // when it is disposed.
                throw;
            }
        }
    }

}
