/*
 * Switches the Windows Installer internal UI level for as long as the object lives and switches it
 * back on disposal. The constructor keeps the level that MsiSetInternalUI returns, which is the
 * level in effect before the call. Dispose passes that level back along with the stored window
 * handle. Level and WindowHandle report the values requested at construction.
 */
using System;
namespace ZalmeLio.WindowsInstaller
{
	public sealed class InternalUIContext : IDisposable
	{
		public InternalUIContext(InstallUILevel level, IntPtr windowHandle)
		{
			this._level = level;
			this._windowHandle = windowHandle;
			IntPtr parentWindow = windowHandle;
			this._originalLevel = (InstallUILevel)NativeMethods.MsiSetInternalUI((NativeMethods.INSTALLUILEVEL)level, parentWindow);
			this._originalWindowHandle = parentWindow;
		}
		~InternalUIContext()
		{
			this.Dispose(false);
		}
		public InstallUILevel Level
		{
			get
			{
				return this._level;
			}
		}
		public IntPtr WindowHandle
		{
			get
			{
				return this._windowHandle;
			}
		}
		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
		private void Dispose(bool disposing)
		{
			if (this._disposed)
			{
				return;
			}
			try
			{
				try
				{
					IntPtr originalWindowHandle = this._originalWindowHandle;
					NativeMethods.MsiSetInternalUI((NativeMethods.INSTALLUILEVEL)this._originalLevel, originalWindowHandle);
				}
				catch (Exception ex)
				{
					LocalDebug.WriteLine(ex.ToString());
				}
			}
			finally
			{
				// These are cleared after the restore attempt, which runs at most once, even if it
				// throws.
				this._originalLevel = InstallUILevel.Default;
				this._originalWindowHandle = IntPtr.Zero;
				this._disposed = true;
			}
		}
		private InstallUILevel _level;
		private IntPtr _windowHandle;
		private InstallUILevel _originalLevel;
		private IntPtr _originalWindowHandle;
		private bool _disposed;
	}
}
