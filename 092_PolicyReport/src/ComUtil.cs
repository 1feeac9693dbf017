using System;
using System.Runtime.InteropServices;
using System.Collections;
using System.Diagnostics;
using System.Reflection;

namespace PolicyReport
{
    /// <summary>
    /// Static-only helper. The private constructor blocks instances.
    /// </summary>
    public class ComUtil
    {
        private static IntPtr pServerPrincName;
        
        /// <summary>
        /// Picks the server principal pointer passed to every CoSetProxyBlanket call: zero when the
        /// OS major version is below 5, otherwise -1.
        /// </summary>
        static ComUtil()
        {
            // find OS version
            if (Environment.OSVersion.Version.Major < 5)
                // Windows NT 4.0 requires nul pointer
                pServerPrincName = IntPtr.Zero;
            else
                // Windows 2000 and later require non-nul, non -ve value
                pServerPrincName = new IntPtr(-1);
        }

        private ComUtil()
        {
            // prevent instantiation of this class
        }

        // provide DCOM client impersonation capabilities 
        // Set all proxies to the server as impersonatable
        [DllImport("ole32.dll")]
        public static extern int CoSetProxyBlanket(
            IntPtr pProxy,
            int dwAuthnSvc,
            int dwAuthzSvc,
            IntPtr pServerPrincName,
            int pAuthnLevel,
            int pImpLevel,
            IntPtr pAuthInfo,
            int capabilities);


        // set client security to RPC_C_IMP_LEVEL_IMPERSONATE (3)
        public static void SetClientSecurity(object obj, System.Type type, ComMgr comMgr)
        {
            IntPtr proxy;
            int hr;

            if (obj == null)
                throw new NullReferenceException("object is null");

            // The object is recorded before anything below can fail, so Dispose still releases it
            // if setting its security throws.
            if(comMgr!=null)
                comMgr.AddRef(obj);
            
            // GetComInterfaceForObject returns a counted reference. It is released before hr is
            // checked, so a failing CoSetProxyBlanket does not leak it.
            proxy = Marshal.GetComInterfaceForObject(obj, type);
            if (proxy == IntPtr.Zero)
                throw new NullReferenceException("can't get COM interface for object");

            // set impersonation level
            hr = CoSetProxyBlanket(
                proxy,
                10,  // RPC_C_AUTHN_WINNT (10)
                0,   // RPC_C_AUTHZ_NONE (0)
                pServerPrincName,
                6,   // RPC_C_AUTHN_LEVEL_PKT_PRIVACY (6)
                3,   // RPC_C_IMP_LEVEL_IMPERSONATE (3)
                IntPtr.Zero,  // current thread's token
                0);  // EOAC_NONE (0)

            Marshal.Release(proxy);
            if (hr < 0)
                Marshal.ThrowExceptionForHR(hr);
        }


        // Sets DCOM security for a collection and each member of the collection
        public static object[] SetSecurityForList(object collection, 
            System.Type collectionType,
            System.Type componentType,
            ComMgr comMgr)
        {
            // The collection is secured first because Count and Item are then read through it.
            // Both properties must exist on collectionType.
            SetClientSecurity( collection , collectionType, comMgr);
            PropertyInfo pi = collectionType.GetProperty("Item");
            PropertyInfo count = collectionType.GetProperty("Count");
            int n = (int)count.GetValue(collection, null);
            object[] list = new object[n];

            // you need a variant for marshalling
            object[] index = new object[1];

            for (int i = 0; i < n; i++)
            {
                // Items are fetched by zero-based index 0 to n-1. A count of zero returns an empty
                // array.
                index[0] = i;
                list[i] = pi.GetValue(collection, index);
                SetClientSecurity(list[i], componentType, comMgr );
            }

            return list;
        }

        // Deallocates obj
        // normally this is done by the garbage collector, but since we cannot
        // trust that EXEs will ever be forcibly terminated, we should not 
        // callously leave unused references.   
        internal static void ReleaseObject(object obj)
        {
            if (obj != null)
            {
                // Errors are only traced, so one failed release does not stop ComMgr.Dispose from
                // releasing the rest.
                try
                {
                    Marshal.ReleaseComObject(obj);
                }
                catch (Exception ex)
                {
                    Trace.WriteLine("ComUtil:ReleaseObject: " + ex.Message);
                }
            }
        }
    }

    /// <summary>
    /// Each AddRef entry is released once on Dispose, so an object added twice is released twice.
    /// The list is then cleared, so a second Dispose releases nothing.
    /// </summary>
    public class ComMgr : IDisposable
    {
        // keeps a list of all objects on which AddRef() is called
        private ArrayList objList = new ArrayList();

        public void AddRef(object comObject)
        {
            objList.Add(comObject);
        }

        public void Dispose()
        {
            foreach (object obj in objList)
            {
                ComUtil.ReleaseObject(obj);
            }
            objList.Clear();
        }
    }
}
