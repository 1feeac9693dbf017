/*
 * Wraps a native package opened by CreateInstance and closes it once, through Dispose or the
 * finalizer. PkgApps walks the package's applications by index and wraps each native pointer in a
 * NetRadePkgApp. GetFileIcons reads the icons of any file as icon-file bytes without opening a
 * package.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.IO;

namespace NetRadePkg
{
	public partial class NetRadePackage : IDisposable
	{
		private static unsafe NetRadePkg.HINSTANCE__* dllHandle;

		private unsafe NetRadePkg.CRadePackage* cRadePackage;

		private static bool bInit = false;

		private unsafe NetRadePackage(HINSTANCE__* handle, CRadePackage* realPackage)
		{
			this.cRadePackage = realPackage;
			// The handle is static, so each new instance overwrites it for all of them.
			NetRadePackage.dllHandle = handle;
		}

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

		/// <summary>
		/// Opens the package file; null when the file is not a package.
		/// </summary>
		public static unsafe NetRadePackage CreateInstance(string fileName)
		{
			CRadePackage* realPackage = RadePackager.Open(fileName);
			if (realPackage == null)
			{
				return null;
			}
			NetRadePackage.bInit = true;
			return new NetRadePackage(RadePackager.Module, realPackage);
		}

		/// <summary>
		/// The icons held in a file, each as the bytes of an icon file.
		/// </summary>
		public static ReadOnlyCollection<byte[]> GetFileIcons(string fileName)
		{
			List<byte[]> icons = new List<byte[]>();
			foreach (Icon icon in RadePackager.FileIcons(fileName))
			{
				using (MemoryStream ms = new MemoryStream())
				{
					// ToArray copies the saved bytes out before the using block disposes the
					// stream.
					icon.Save(ms);
					icons.Add(ms.ToArray());
				}
			}
			return new ReadOnlyCollection<byte[]>(icons);
		}

		protected virtual unsafe void Dispose(bool disposing)
		{
			if (this.cRadePackage != null)
			{
				RadePackager.Close(this.cRadePackage);
				// Clearing the pointer keeps a repeated Dispose call from closing the package
				// twice.
				this.cRadePackage = null;
			}
		}

		~NetRadePackage()
		{
			Dispose(false);
		}

		private partial class PkgAppEnumerator : BaseEnumerator<NetRadePkgApp>
		{
			private int index;

			public unsafe PkgAppEnumerator(CRadePackage* package) : base(new IntPtr(package))
			{
			}

			public override unsafe IntPtr GetFirst()
			{
				this.index = 0;
				return new IntPtr(RadePackager.App((CRadePackage*)this.EnumerationContext, 0));
			}

			public override unsafe IntPtr GetNext()
			{
				// The index rises before the call, so after GetFirst asked for 0 the next calls
				// ask for 1, 2 and so on; a null app ends the walk.
				return new IntPtr(RadePackager.App((CRadePackage*)this.EnumerationContext, ++this.index));
			}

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
