/*
 * Installs Handler as the Windows Installer external UI callback for the lifetime of the object
 * and sends each message on to a MessageProcessor. The constructor registers the callback for a
 * fixed set of message kinds and keeps the handler it replaced. Dispose puts that handler back and
 * drops the processor, so a callback that arrives afterwards returns 0.
 */
using System;
namespace ZalmeLio.WindowsInstaller
{
	public sealed class ExternalUIContext : IDisposable
	{
		public ExternalUIContext(MessageProcessor messageProcessor)
		{
			this._messageProcessor = messageProcessor;
			NativeMethods.INSTALLLOGMODE ilogModes = NativeMethods.INSTALLLOGMODE.INSTALLLOGMODE_FATALEXIT | NativeMethods.INSTALLLOGMODE.INSTALLLOGMODE_ERROR | NativeMethods.INSTALLLOGMODE.INSTALLLOGMODE_WARNING | NativeMethods.INSTALLLOGMODE.INSTALLLOGMODE_USER | NativeMethods.INSTALLLOGMODE.INSTALLLOGMODE_INFO | NativeMethods.INSTALLLOGMODE.INSTALLLOGMODE_OUTOFDISKSPACE | NativeMethods.INSTALLLOGMODE.INSTALLLOGMODE_ACTIONSTART | NativeMethods.INSTALLLOGMODE.INSTALLLOGMODE_ACTIONDATA | NativeMethods.INSTALLLOGMODE.INSTALLLOGMODE_PROGRESS | NativeMethods.INSTALLLOGMODE.INSTALLLOGMODE_COMMONDATA | NativeMethods.INSTALLLOGMODE.INSTALLLOGMODE_INITIALIZE | NativeMethods.INSTALLLOGMODE.INSTALLLOGMODE_TERMINATE | NativeMethods.INSTALLLOGMODE.INSTALLLOGMODE_LOGONLYONERROR;
			// The delegate is kept in a field so it stays reachable for as long as native code may
			// call it; a delegate referenced only from native code can be garbage collected.
			this._handler = new NativeMethods.INSTALLUI_HANDLER(this.Handler);
			this._originalHandler = NativeMethods.MsiSetExternalUI(this._handler, (int)ilogModes, IntPtr.Zero);
		}
		~ExternalUIContext()
		{
			this.Dispose(false);
		}
		public MessageProcessor MessageProcessor
		{
			get
			{
				return this._messageProcessor;
			}
		}
		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
		/// <summary>
		/// Returns 0 when no processor is attached or when an exception is caught. Otherwise the
		/// processor's value goes back to the installer, so no exception from the processor reaches
		/// native code.
		/// </summary>
		private int Handler(IntPtr pvContext, int iMessageType, string szMessage)
		{
			int result;
			try
			{
				if (this._messageProcessor == null)
				{
					result = 0;
				}
				else
				{
					LocalDebug.WriteLine("Message - Type = {0}, Message = {1}", new object[]
					{
						((NativeMethods.INSTALLMESSAGE)iMessageType).ToString(),
						szMessage
					});
					result = this._messageProcessor.ProcessMessage(iMessageType, szMessage);
				}
			}
			catch (Exception ex)
			{
				LocalDebug.WriteLine(ex.ToString());
				result = 0;
			}
			return result;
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
					NativeMethods.MsiSetExternalUI(this._originalHandler, 0, IntPtr.Zero);
				}
				catch (Exception ex)
				{
					LocalDebug.WriteLine(ex.ToString());
				}
			}
			finally
			{
				this._messageProcessor = null;
				this._originalHandler = null;
				this._disposed = true;
			}
		}
		private MessageProcessor _messageProcessor;
		private NativeMethods.INSTALLUI_HANDLER _originalHandler;
		private NativeMethods.INSTALLUI_HANDLER _handler;
		private bool _disposed;
	}
}
