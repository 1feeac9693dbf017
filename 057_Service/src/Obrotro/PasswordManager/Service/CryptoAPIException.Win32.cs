using System.ComponentModel;

namespace Obrotro.PasswordManager.Service
{
	public partial class CryptoAPIException
	{
		/// <summary>
		/// Keeps the verifier status as ErrorCode and the Win32Exception as the inner exception.
		/// </summary>
		public CryptoAPIException(Win32Exception win32Ex) : base(win32Ex.Message, win32Ex)
		{
			this.HResult = win32Ex.NativeErrorCode;
		}
	}
}
