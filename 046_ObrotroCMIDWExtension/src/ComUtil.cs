/*
 * Static helpers for creating COM objects on a named server, applying proxy security to them and
 * releasing them. Creation uses the GUID of a COM interop class as the CLSID; GetFolderForServer
 * then casts, secures and initialises the result, while GetComObjectForServer returns it
 * untouched. SetClientSecurity can record each object in a ComMgr for later release, and
 * SetSecurityForList applies it to a collection and then to each of its items. Creation failures
 * are traced and returned as null instead of thrown.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
namespace Obrotro.CMI.DWExtension
{
    class ComUtil
    {
        private const int RpcAuthnWinNT = 10;
        private const int RpcAuthzNone = 0;
        private const int RpcAuthnLevelPktPrivacy = 6;
        private const int RpcImpLevelImpersonate = 3;

        private static readonly IntPtr pServerPrincName = new IntPtr(-1);

        private ComUtil()
        {
        }

        internal static MetaFrameCOM.IMetaFrameFolder  
            GetFolderForServer(string serverName, MetaFrameCOM.MetaFrameObjectType folderType, ComMgr comMgr)
        {
            try
            {
                // CoCreateInstance
                Type folderClassType = typeof(MetaFrameCOM.MetaFrameFolderClass);
                Guid g = folderClassType.GUID;
                // For a COM class the type is resolved from its CLSID on serverName, throwing if
                // that fails; a non-COM type is created locally as it is.
                Type type = folderClassType.IsCOMObject ? Type.GetTypeFromCLSID(g, serverName, true) : folderClassType;
                object nextUnknownObj = Activator.CreateInstance(type);
                // If the created object does not implement IMetaFrameFolder, the cast yields null
                // and null is returned without securing or initialising anything.
                MetaFrameCOM.IMetaFrameFolder folder = nextUnknownObj as MetaFrameCOM.IMetaFrameFolder;

                if (folder != null)
                {
                    // Security is set before Initialize, which is the first call made through the
                    // new folder.
                    SetClientSecurity(folder, typeof(MetaFrameCOM.IMetaFrameFolder), comMgr);
                    string region;
                    // Server folders use the Servers region; every other folder type uses
                    // Applications.
                    if (folderType == MetaFrameCOM.MetaFrameObjectType.mfObjectServer)
                        region = "Servers";
                    else
                        region = "Applications";
                    // MUST call this method.
                    folder.Initialize(folderType, region);
                }
                return folder;
            }
            catch (Exception error)
            {
                DwTrace.WriteLine("Error - GetFolderForServer");
                DwTrace.Exception(error);
                return null;
            }
        }

        internal static object GetComObjectForServer(string serverName, Type comClassType)
        {
            try
            {
                // CoCreateInstance
                Guid g = comClassType.GUID;
                Type type = comClassType.IsCOMObject ? Type.GetTypeFromCLSID(g, serverName, true) : comClassType;
                return Activator.CreateInstance(type);
            }
            catch (Exception error)
            {
                DwTrace.WriteLine("Error - GetComObjectForServer");
                DwTrace.Exception(error);
                return null;
            }
        }

        internal static void ReleaseObject(object obj)
        {
            // Null is ignored and release failures are only traced, so callers such as
            // ComMgr.Dispose keep going through their list.
            if (obj == null)
                return;
            try
            {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(obj);
            }
            catch (Exception error)
            {
                DwTrace.WriteLine("Error - GetComObjectForServerComUtil:ReleaseObject:");
                DwTrace.Exception(error);
            }
        }

        internal static void SetClientSecurity(object obj, Type type, ComMgr comMgr)
        {
            if (obj == null)
                throw new ArgumentNullException("obj");
            if (comMgr != null)
                comMgr.AddRef(obj);
            // Non-COM objects are still added to comMgr but get no proxy blanket.
            if (!Marshal.IsComObject(obj))
                return;
            IntPtr pUnk = Marshal.GetComInterfaceForObject(obj, type);
            if (pUnk == IntPtr.Zero)
                throw new ArgumentException("can't get COM interface for object", "obj");
            int res = NativeMethods.CoSetProxyBlanket(pUnk, 
                RpcAuthnWinNT, 
                RpcAuthzNone, 
                pServerPrincName, 
                RpcAuthnLevelPktPrivacy, 
                RpcImpLevelImpersonate, 
                IntPtr.Zero, 0);
            Marshal.Release(pUnk);
            if (res < 0)
            {
                Marshal.ThrowExceptionForHR(res);
            }

        }

        internal static object [] SetSecurityForList(object collection, Type collectionType, Type componentType, ComMgr comMgr)
        {
            // first set security for the collection
            SetClientSecurity(collection, collectionType, comMgr);
            // then set security for all the items in the collection.
            PropertyInfo item = collectionType.GetProperty("Item");
            // collectionType must expose Count and an Item property taking one index; items are
            // fetched by index 0 to Count-1, and each is secured with componentType.
            PropertyInfo countInfo = collectionType.GetProperty("Count");
            int count = (int) countInfo.GetValue(collection, null);
            
            object [] items = new object [count];
            // One argument array is reused for every Item call, with the index overwritten on each
            // pass.
            object [] ind = new object [1];

            for (int i = 0; i < count; ++i)
            {
                ind[0] = i;
                items[i] = item.GetValue(collection, ind);
                SetClientSecurity(items[i], componentType, comMgr);
            }

            // A count of zero returns an empty array after securing only the collection itself.
            return items;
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

    }
}
