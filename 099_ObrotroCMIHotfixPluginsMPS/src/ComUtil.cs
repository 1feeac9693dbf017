/*
 * Creates MetaFrame COM objects on a named remote server by looking up the CLSID of an interop
 * class and activating it there. It then sets proxy security (NTLM with packet privacy) on each
 * interface before use. SetClientSecurity is the shared step: it also records every object it is
 * given in a ComMgr, whose Dispose later releases them all, so callers pass a ComMgr that outlives
 * the objects they use. GetFarmForServer turns connection outcomes, including known COM error
 * codes, into a DiscoveryResult instead of throwing.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Runtime.InteropServices;

using MetaFrameCOM;

namespace Obrotro.CMI.HotfixPlugins.MPS
{
    internal class ComUtil
    {
        /// <summary>
        /// Principal name passed to CoSetProxyBlanket for every proxy; it is set once by the static
        /// constructor from the OS major version.
        /// </summary>
        private static IntPtr pServerPrincName;
        [DllImport("ole32.dll", EntryPoint = "CoSetProxyBlanket")]
        public static extern int CoSetProxyBlanket(IntPtr pProxy, 
            int dwAuthnSvc, 
            int dwAuthzSvc, 
            IntPtr pServerPrincName,
            int pAuthnLevel, 
            int pImpLevel, 
            IntPtr pAuthInfo, 
            int capabilities);
        static ComUtil()
        {
            // A major version below 5 gets a null pointer instead of the -1 used on later
            // versions.
            if (Environment.OSVersion.Version.Major < 5)
            {
                ComUtil.pServerPrincName = IntPtr.Zero;
            }
            else
            {
                // -1 means "inherit principal"
                ComUtil.pServerPrincName = new IntPtr(-1);
            }
        }

        /// <summary>
        /// Only static members are used, so no instances are created.
        /// </summary>
        private ComUtil() {}

        /// <summary>
        /// Connects to the farm through the given server and reports the outcome of the attempt
        /// </summary>
        internal static DiscoveryResult GetFarmForServer(string serverName, out IMetaFrameFarm farmCom, ComMgr comMgr)
        {
            // This ComMgr holds only the win-farm interface, which is released when the method
            // returns. farmCom is recorded in the caller's comMgr and stays alive for the caller.
            using(ComMgr tempComMgr = new ComMgr())
            {
                farmCom = null;
                IMetaFrameWinFarm3 winFarm = null;
                
                // If a step after the cast throws, farmCom keeps the object already created while
                // the result reports the failure.
                try
                {
                    Type t1 = typeof(MetaFrameFarmClass);
                    Guid g1 = t1.GUID;
                    // With throwOnError true, an unknown CLSID throws instead of returning null; a
                    // non-COM type is used as is and created locally.
                    Type t2 = t1.IsCOMObject ? Type.GetTypeFromCLSID(g1, serverName, true) : t1;

                    object instance = Activator.CreateInstance(t2);
                    // If the created object lacks IMetaFrameFarm, the result is CANT_CAST and
                    // farmCom stays null.
                    farmCom = instance as IMetaFrameFarm;
                    if( farmCom != null )
                    {
                        // Security is set before Initialize so that the first call through the
                        // proxy already uses these authentication settings.
                        SetClientSecurity( farmCom, typeof(IMetaFrameFarm) , comMgr);

                        farmCom.Initialize( MetaFrameObjectType.jmoFarm );

                        winFarm = farmCom.WinFarmObject as IMetaFrameWinFarm3;
                        if (winFarm != null)
                            SetClientSecurity( winFarm, typeof(IMetaFrameWinFarm3), tempComMgr);

                        // A null winFarm skips the admin check and counts as OK; only an explicit
                        // 0 yields NOT_ADMIN. farmCom is then cleared, but the object is still
                        // recorded in comMgr and released with it.
                        if (winFarm != null && winFarm.IsObrotroAdministrator == 0)
                        {
                            farmCom = null;
                            return DiscoveryResult.NOT_ADMIN;
                        }

                        return DiscoveryResult.OK;
                    }
                    return DiscoveryResult.CANT_CAST;
                }
                catch (COMException com)
                {
                    MpsHotfix.Trace.LogErrMsg(com.ToString());
                    // Cast to uint so the HRESULT compares with the unsigned hex literals; read as
                    // a signed int, these failure codes are negative.
                    uint hr = (uint)com.ErrorCode;
                    if(hr == 0x80040154 || hr == 0x80010105)
                    {
                        // 0x80040154 is class not registered. So the server isn't installed.
                        // 0x80010105 is a server fault.
                        //
                        // In either case ignore this server
                        return DiscoveryResult.NOT_REGISTERED;
                    }
                    if (hr == 0x800706BA)
                    {
                        // RPC error. The RPC server is unavailable.
                        return DiscoveryResult.NO_RPC;
                    }
                    if (hr == 0x80070422)
                    {
                        // The service is disabled.
                        return DiscoveryResult.IS_DISABLED;
                    }
                    MpsHotfix.Trace.LogErrMsg("Other com exception:");
                    return DiscoveryResult.OTHER;
                }
                catch( UnauthorizedAccessException unauth)
                {
                    // also caused by incorrect administrator permission
                    MpsHotfix.Trace.LogErrMsg(unauth.ToString());
                    return DiscoveryResult.NOT_ADMIN;
                }
                catch( Exception e )
                {
                    MpsHotfix.Trace.LogErrMsg( "Other exception:" );
                    MpsHotfix.Trace.LogErrMsg(e.ToString());
                    return DiscoveryResult.OTHER;
                }
            }
        }

        /// <summary>
        /// Creates a folder object on the server, secures it, and initializes it as Servers for
        /// jmoServerFolder or as Applications for any other type. Returns null when the object
        /// lacks IMetaFrameFolder or when anything throws, after logging the error.
        /// </summary>
        internal static IMetaFrameFolder GetFolderForServer(string serverName, MetaFrameObjectType folderType, ComMgr comMgr)
        {
            try
            {
                Type t1 = typeof(MetaFrameFolderClass);
                Guid g1 = t1.GUID;
                Type t2 = t1.IsCOMObject ? Type.GetTypeFromCLSID(g1, serverName, true) : t1;

                Object instance = Activator.CreateInstance(t2);
                IMetaFrameFolder folder = instance as IMetaFrameFolder;
                if( folder != null )
                {
                    SetClientSecurity( folder, typeof(IMetaFrameFolder), comMgr );
                    string foldername;
                    if (folderType == MetaFrameObjectType.jmoServerFolder)
                    {
                        foldername = "Servers";
                    }
                    else
                    {
                        foldername = "Applications";
                    }
                    folder.Initialize( folderType, foldername);
                }
                return folder;
            }
            catch(Exception e)
            {
                MpsHotfix.Trace.LogErrMsg(e.ToString());
                return null;
            }
        }
        /// <summary>
        /// Only creates the object on the server. Unlike the other helpers it neither sets proxy
        /// security nor records the object in a ComMgr, so callers do both through
        /// SetClientSecurity; errors are logged and give null.
        /// </summary>
        internal static object GetComObjectForServer(string serverName, Type t1)
        {

            try
            {
                Guid g1 = t1.GUID;
                Type t2 = t1.IsCOMObject ? Type.GetTypeFromCLSID(g1, serverName, true) : t1;

                return Activator.CreateInstance(t2);
            }

            catch(Exception e)
            {
                MpsHotfix.Trace.LogErrMsg(e.ToString());
                return null;
            }
        }

        internal static void ReleaseObject(object obj)
        {
            if (obj == null)
                return;
            
            // Failures, such as passing a non-COM object, are logged instead of thrown, so
            // ComMgr.Dispose can continue through its list.
            try
            {
                Marshal.ReleaseComObject(obj);
            }
            catch (Exception e)
            {
                MpsHotfix.Trace.LogErrMsg("ComUtil:ReleaseObject: " + e.Message);
            }
        }

        internal static void SetClientSecurity( object obj, Type type, ComMgr comMgr)
        {
            if (obj == null)
                throw new NullReferenceException("object is null");
            // Recording happens before every check that can throw or return, so comMgr releases
            // the object even when securing it fails; non-COM objects are recorded too.
            if (comMgr != null)
                comMgr.AddRef(obj);
            // Managed objects have no proxy, so there is nothing to secure.
            if (!Marshal.IsComObject(obj))
                return;

            // When we get this interface pointer, the refcount for the COM object is incremented ( ref-count is decremented on the 'Release' below )
            IntPtr pProxy = Marshal.GetComInterfaceForObject(obj, type);

            if (pProxy == System.IntPtr.Zero)
                throw new NullReferenceException("can't get COM interface for object");
            // NTLM authentication, no authorization service, packet-privacy level (calls are
            // encrypted), impersonation level, and no extra capabilities.
            const int RPC_C_AUTHZ_NONE = 0;
            const int RPC_C_AUTHN_LEVEL_PKT_PRIVACY = 6;
            const int RPC_C_IMP_LEVEL_IMPERSONATE = 3;
            const int RPC_C_AUTHN_WINNT = 10;
            const int EOAC_NONE = 0;
            int hr = CoSetProxyBlanket(pProxy, 
                RPC_C_AUTHN_WINNT, 
                RPC_C_AUTHZ_NONE, 
                ComUtil.pServerPrincName, 
                RPC_C_AUTHN_LEVEL_PKT_PRIVACY,
                RPC_C_IMP_LEVEL_IMPERSONATE, 
                System.IntPtr.Zero, 
                EOAC_NONE);

            // The pointer is released before the result is checked, so the extra reference is
            // dropped on failure as well.
            Marshal.Release(pProxy);
            // Negative HRESULTs are failures and become exceptions.
            if (hr < 0)
                Marshal.ThrowExceptionForHR(hr);
        }

        /// <summary>
        /// Secures the collection, then reads Count and each Item by zero-based index through
        /// reflection, securing every element as componentType; for Count 3 it fetches Item(0),
        /// Item(1) and Item(2). An empty collection gives an empty array, and every object goes
        /// into comMgr.
        /// </summary>
        internal static object[] SetSecurityForList(object collection, Type collectionType, Type componentType, ComMgr comMgr)
        {
            SetClientSecurity(collection, collectionType, comMgr);
            PropertyInfo propItem = collectionType.GetProperty("Item");
            PropertyInfo propCount = collectionType.GetProperty("Count");
            int count = (int)propCount.GetValue(collection, null);
            object[] objects = new object[count];
            // One argument array is reused for every Item call, with only its index changed.
            object[] ithArg = new object[1];
            for (int i = 0; i < count; i++)
            {
                ithArg[0] = i;
                objects[i] = propItem.GetValue(collection, ithArg);
                SetClientSecurity(objects[i], componentType, comMgr);

            }
            return objects;
        }
    }
    
    //this COM object wrapper records COM objects when they are passed into functions, 
    //and calls Release on them when this record object is finally disposed
    internal class ComMgr : IDisposable
    {
        /// <summary>
        /// There is no duplicate check: an object added twice is listed twice and released once per
        /// entry on Dispose.
        /// </summary>
        public void AddRef(object comObject)
        {
            objList.Add(comObject);
        }
        /// <summary>
        /// Removes only the first matching entry, then releases the object at once rather than at
        /// Dispose.
        /// </summary>
        public void Release(object comObject)
        {
            objList.Remove(comObject);
            ComUtil.ReleaseObject(comObject);
        }
        /// <summary>
        /// Releases every recorded object in the order added; any failure is only logged by
        /// ReleaseObject.
        /// </summary>
        public void Dispose()
        {
            foreach (object obj in objList)
            {
                ComUtil.ReleaseObject(obj);
            }
        }
        ArrayList objList = new ArrayList();
    }
}
