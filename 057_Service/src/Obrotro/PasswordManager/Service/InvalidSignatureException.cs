/*
 * Exception that NativeMethods.CreateException returns for a second specific native error code.
 */
using System.ComponentModel;

namespace Obrotro.PasswordManager.Service
{
	public class InvalidSignatureException : CryptoAPIException
	{
		public InvalidSignatureException(Win32Exception win32Ex) : base(win32Ex)
		{
		}
	}
}
