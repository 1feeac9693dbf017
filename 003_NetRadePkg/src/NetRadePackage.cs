using System;
using System.Collections.Generic;

namespace NetRadePkg
{
	public partial class NetRadePackage : IDisposable
	{
		/// <summary>
		/// Static, so each constructor overwrites it and it holds the most recently created
		/// package's handle.
		/// </summary>
		private static unsafe NetRadePkg.HINSTANCE__* dllHandle;

		private unsafe NetRadePkg.CRadePackage* cRadePackage;

		private static bool bInit = false;

		private unsafe NetRadePackage(HINSTANCE__* handle, CRadePackage* realPackage)
		{
			this.cRadePackage = realPackage;
			NetRadePackage.dllHandle = handle;
		}

		/// <summary>
		/// Each read returns a new enumerator, so every access starts a fresh pass over the
		/// package's applications.
		/// </summary>
		public unsafe IEnumerable<NetRadePkgApp> PkgApps
		{
			get
			{
				return new PkgAppEnumerator(this.cRadePackage);
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		private partial class PkgAppEnumerator : BaseEnumerator<NetRadePkgApp>
		{
			public override NetRadePkgApp ConvertToManaged(IntPtr current)
			{
				if (current == IntPtr.Zero)
				{
					return null;
				}
				return new NetRadePkgApp(current);
			}
		}
	}
}
