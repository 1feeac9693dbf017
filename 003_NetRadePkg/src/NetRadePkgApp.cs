/*
 * Wraps a native application pointer and exposes its name, a default icon, its icons as icon-file
 * bytes, and its file type associations. Icons and FTAs walk the app by index through
 * BaseEnumerator subclasses. The icon walk saves each native icon into a block of unmanaged
 * memory: a four-byte length followed by the icon-file bytes. ConvertToManaged copies these into a
 * managed array, and only the newest block is kept.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;

namespace NetRadePkg
{
	
	public partial class NetRadePkgApp:IDisposable
	{ 
		private unsafe NetRadePkg.CRadePkgApp* cRadePkgApp;

		public unsafe NetRadePkgApp(IntPtr realPkgApp)
		{
			cRadePkgApp = (CRadePkgApp*)realPkgApp.ToPointer();
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// The application belongs to its package, which frees it; this only lets go of it.
		/// </summary>
		protected virtual unsafe void Dispose(bool disposing)
		{
			this.cRadePkgApp = null;
		}

		#region private methods
		[DllImport("shell32.dll")]
		private static extern unsafe HICON__* DuplicateIcon(IntPtr hInst, HICON__* hIcon);

		private static unsafe void* Malloc(uint size)
		{
			return Marshal.AllocHGlobal((int)size).ToPointer();
		}

		private static unsafe void Free(void* block)
		{
			Marshal.FreeHGlobal(new IntPtr(block));
		}

		private static unsafe Icon ConvertHICONToIcon(HICON__* hIcon)
		{
			// The native icon is duplicated first, and a failed duplicate gives null; a 32 by 32
			// icon is then built from the duplicate.
			HICON__* newHandle = NetRadePkgApp.DuplicateIcon(IntPtr.Zero, hIcon);
			if (newHandle == null)
			{
				return null;
			}
			IntPtr hicon = new IntPtr(newHandle);
			return new Icon(Icon.FromHandle(hicon), 32, 32);
		}
		#endregion

		#region properties
		public unsafe string Name
		{
			get
			{
				return RadePackager.AppName(this.cRadePkgApp);
			}
		}

		/// <summary>
		/// A copy of the application's first icon, or null when it has none.
		/// </summary>
		public unsafe Icon DefaultIcon
		{
			get
			{
				HICON__* hIcon = RadePackager.AppIcon(this.cRadePkgApp, 0);
				return hIcon == null ? null : NetRadePkgApp.ConvertHICONToIcon(hIcon);
			}
		}

		public unsafe IEnumerable<byte[]> Icons
		{
			get
			{
				return new IconEnumerator(this.cRadePkgApp);
			}
		}
		public unsafe IEnumerable<FtaData> FTAs
		{
			get
			{
				return new FTAEnumerator(this.cRadePkgApp);
			}
		}
		#endregion

		#region private class IconEnumerator
		private partial class IconEnumerator:BaseEnumerator<byte[]>
		{
			private byte useOldApi;
			private unsafe byte *lastArray;
			private int index;

			public unsafe IconEnumerator(CRadePkgApp* app) : base(new IntPtr(app))
			{
			}

			public override unsafe IntPtr GetFirst()
			{
				this.index = 0;
				return this.GroupOf(RadePackager.AppIcon((CRadePkgApp*)this.EnumerationContext, 0));
			}

			public override unsafe IntPtr GetNext()
			{
				// The index rises before the call: GetFirst asks for 0, then 1, 2 and so on, until
				// AppIcon returns null, which GroupOf turns into a zero pointer.
				return this.GroupOf(RadePackager.AppIcon((CRadePkgApp*)this.EnumerationContext, ++this.index));
			}

			private unsafe IntPtr GroupOf(HICON__* hIcon)
			{
				return hIcon == null ? IntPtr.Zero : new IntPtr(this.ConvertHiconToGroupStruct(hIcon));
			}

			/// <summary>
			/// Copies the icon-file bytes out of a group block.
			/// </summary>
			public override unsafe byte[] ConvertToManaged(IntPtr current)
			{
				if (current == IntPtr.Zero)
				{
					return null;
				}
				// For a 766-byte icon file the block holds 4 length bytes then 766 data bytes, so
				// the array is 766 long and the copy starts four bytes in.
				byte[] bytes = new byte[*(int*)current];
				Marshal.Copy(current + 4, bytes, 0, bytes.Length);
				return bytes;
			}

			private unsafe _CTX_RADE_PKG_ICON_GROUP* ConvertHiconToGroupStruct(HICON__* hicon)
			{
				IntPtr ptr = new IntPtr(hicon);
				Icon ic = Icon.FromHandle(ptr);
				MemoryStream ms = new MemoryStream();
				ic.Save(ms);
				ms.Flush();
				// The previous block is freed before a new one is allocated, so the pointer the
				// base class holds always names the newest block.
				byte* lastArray = this.lastArray;
				if (lastArray != null)
				{
					NetRadePkgApp.Free(lastArray);
					this.lastArray = null;
				}
				// Save leaves the stream position at its end, so the stream is rewound before the
				// byte-by-byte copy reads it.
				ms.Seek(0L, SeekOrigin.Begin);
				int structSize = (int)ms.Length;
				// Four extra bytes hold the int length written at the start of the block.
				void* iconGroup = NetRadePkgApp.Malloc((uint)(structSize + 4));
				this.lastArray = (byte*)iconGroup;
				_CTX_RADE_PKG_ICON_GROUP* group = (_CTX_RADE_PKG_ICON_GROUP*)iconGroup;
				*(int*)group = structSize;
				for (int i = 0; i < structSize; i++)
				{
					byte* iconData = (byte*)group + 4;
					*(sbyte*)(iconData + i) = (sbyte)ms.ReadByte();
				}
				ms.Close();
				return group;
			}

			private unsafe void ReleaseLastArray()
			{
				byte* lastArray = this.lastArray;
				if (lastArray != null)
				{
					NetRadePkgApp.Free(lastArray);
					this.lastArray = null;
				}
			}

			protected override void Dispose(bool b)
			{
				if (b)
				{
					try
					{
						// On an explicit Dispose the last block is freed, and the finally block
						// still runs the base Dispose if freeing throws.
						this.ReleaseLastArray();
					}
					finally
					{
						base.Dispose(true);
					}
				}
				else
				{
					base.Dispose(false);
				}
			}
		}
		#endregion

		#region private class FTAEnumerator
		private partial class FTAEnumerator : BaseEnumerator<FtaData>
		{
			private int index;

			public unsafe FTAEnumerator(CRadePkgApp* app) : base(new IntPtr(app))
			{
			}

			public override unsafe IntPtr GetFirst()
			{
				this.index = 0;
				return new IntPtr(RadePackager.AppFta((CRadePkgApp*)this.EnumerationContext, 0));
			}

			public override unsafe IntPtr GetNext()
			{
				// Same scheme as the icon walk: 0, then 1, 2 and so on, until AppFta returns null
				// and the walk ends.
				return new IntPtr(RadePackager.AppFta((CRadePkgApp*)this.EnumerationContext, ++this.index));
			}

			public override FtaData ConvertToManaged(IntPtr current)
			{
				if (current == IntPtr.Zero)
				{
					return null;
				}
				return new FtaData(current);
			}
		}
		#endregion
	}
}
