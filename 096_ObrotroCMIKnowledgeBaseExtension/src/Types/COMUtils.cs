/*
 * Creates COM objects, locally or on a named remote server, and applies the same client proxy
 * security to each before use. GetFolderForServer builds a MetaFrame folder, secures it through
 * SetClientSecurity and initialises it with a root folder chosen from the object type.
 * SetSecurityForList secures a collection and then every item it holds. SetClientSecurity also
 * hands each object to an optional ComMgr, which keeps it until Release or Dispose frees it. The
 * static constructor sets the principal-name pointer once, and every proxy-blanket call shares it.
 */
namespace Obrotro.CMI.KnowledgeBaseExtension.Types
{
	using Obrotro.CMI.KnowledgeBaseExtension.Exceptions;
	using System;
	using System.Collections;
	using System.Diagnostics;
	using System.Reflection;
	using System.Runtime.InteropServices;

	internal class ComUtil
	{
		/// <summary>
		/// Shared by every CoSetProxyBlanket call and written only by the static constructor.
		/// </summary>
		private static IntPtr pServerPrincName;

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

		/// <summary>
		/// Chooses by operating system major version: a zero pointer below 5, and -1 for 5 and
		/// above.
		/// </summary>
		static ComUtil()
		{
			if (System.Environment.OSVersion.Version.Major < 5)
			{
				ComUtil.pServerPrincName = IntPtr.Zero;
			}
			else
			{
				ComUtil.pServerPrincName = new IntPtr(-1);
			}
		}

		private ComUtil()
		{
		}

		/// <summary>
		/// If the folder class is not a COM type, it is instantiated locally and serverName is
		/// ignored. The method returns null when creation throws (the exception is traced and
		/// swallowed) or when the object does not implement IMetaFrameFolder. Security is set
		/// before Initialize, so the first call on the proxy already uses the blanket.
		/// </summary>
		internal static MetaFrameCOM.IMetaFrameFolder GetFolderForServer(string serverName, MetaFrameCOM.MetaFrameObjectType folderType, ComMgr comMgr)
		{
			try
			{
				System.Type type1 = typeof(MetaFrameCOM.MetaFrameFolderClass);
				System.Guid gid = type1.GUID;
				System.Type type2 = type1.IsCOMObject ? System.Type.GetTypeFromCLSID(gid, serverName, true) : type1;
				object oServerObject = Activator.CreateInstance(type2);
				MetaFrameCOM.IMetaFrameFolder folder = oServerObject as MetaFrameCOM.IMetaFrameFolder;
				if (folder != null)
				{
					ComUtil.SetClientSecurity(folder, typeof(MetaFrameCOM.IMetaFrameFolder), comMgr);

					string rootFolder;
					// mftServer maps to "Servers"; every other object type maps to "Applications".
					if (folderType == MetaFrameCOM.MetaFrameObjectType.mftServer)
					{
						rootFolder = "Servers";
					}
					else
					{
						rootFolder = "Applications";
					}
					folder.Initialize(folderType, rootFolder);
				}
				return folder;
			}
			catch (Exception e)
			{
				Trace.WriteLine(e);
				return null;
			}
		}

		/// <summary>
		/// Same creation path as GetFolderForServer, but without security setup or tracking.
		/// </summary>
		internal static object GetComObjectForServer(string serverName, System.Type objType)
		{
			try
			{
				System.Guid gid = objType.GUID;
				System.Type type2 = objType.IsCOMObject ? System.Type.GetTypeFromCLSID(gid, serverName, true) : objType;
				object oServerObject = Activator.CreateInstance(type2);

				return oServerObject;
			}
			catch (Exception e)
			{
				Trace.WriteLine(e);
				return null;
			}
		}

		internal static void ReleaseObject(object obj)
		{
			if (obj == null)
			{
				return;
			}

			try
			{
				Marshal.ReleaseComObject(obj);
			}
			catch (Exception e)
			{
				Trace.WriteLine("ComUtil:ReleaseObject: " + e.Message);
			}
		}

		/// <summary>
		/// The object goes to comMgr before the IsComObject check, so managed objects are tracked
		/// too. The security step itself runs only for COM objects.
		/// </summary>
		internal static void SetClientSecurity(object obj, System.Type type, ComMgr comMgr)
		{
			if (obj == null)
			{
				throw new NullReferenceException("object is null");
			}

			if (comMgr != null)
			{
				comMgr.AddRef(obj);
			}
			if (!Marshal.IsComObject(obj))
			{
				return;
			}

			// GetComInterfaceForObject adds a reference, which the Release below balances. That
			// Release runs before any failure is thrown, so the pointer does not stay referenced.
			IntPtr pUnk = Marshal.GetComInterfaceForObject(obj, type);
			if (pUnk == IntPtr.Zero)
			{
				throw new NullReferenceException("can't get COM interface for object");
			}

			int hr = ComUtil.CoSetProxyBlanket(pUnk,
				10,										// RPC_C_AUTHN_WINNT
				0,										// RPC_C_AUTHZ_NONE
				ComUtil.pServerPrincName,
				6,										// PKT_PRIVACY
				3,										// RPC_C_IMP_LEVEL_IMPERSONATE
				IntPtr.Zero,							// None
				0);										// EOAC_NONE

			Marshal.Release(pUnk);

			if (hr < 0)
			{
				Marshal.ThrowExceptionForHR(hr);
			}
		}

		/// <summary>
		/// Item and Count are read through reflection, and indices run from 0 to Count-1. A count
		/// of 3 yields items 0, 1 and 2, and each is secured as componentType. An empty collection
		/// returns an empty array.
		/// </summary>
		internal static object[] SetSecurityForList(object collection, System.Type collectionType, System.Type componentType, ComMgr comMgr)
		{
			ComUtil.SetClientSecurity(collection, collectionType, comMgr);

			PropertyInfo pInfoItem = collectionType.GetProperty("Item");
			PropertyInfo pInfoCount = collectionType.GetProperty("Count");
			int count = (int) pInfoCount.GetValue(collection, null);

			object[] array = new object[count];
			object[] indices = new object[] { null };

			for (int i = 0; i < count; i++)
			{
				indices[0] = i;
				array[i] = pInfoItem.GetValue(collection, indices);
				ComUtil.SetClientSecurity(array[i], componentType, comMgr);
			}

			return array;
		}
	}

	/// <summary>
	/// Collects COM objects so callers can free them together through Dispose or one by one through
	/// Release.
	/// </summary>
	internal class ComMgr : IDisposable
	{
		private ArrayList objList = new ArrayList();

		public void AddRef(object comObject)
		{
			this.objList.Add(comObject);
		}

		public void Release(object comObject)
		{
			// ArrayList.Remove drops only the first matching entry.
			this.objList.Remove(comObject);
			ComUtil.ReleaseObject(comObject);
		}

		#region IDisposable Members

		public void Dispose()
		{
			foreach (object comObject in this.objList)
			{
				ComUtil.ReleaseObject(comObject);
			}
		}

		#endregion
	}	
}
