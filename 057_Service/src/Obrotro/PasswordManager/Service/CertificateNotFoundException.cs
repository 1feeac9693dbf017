/*
 * Exception that NativeMethods.CreateException returns for one specific native error code.
 */
using System.ComponentModel;

namespace Obrotro.PasswordManager.Service
{
	public class CertificateNotFoundException : CryptoAPIException
	{
		public CertificateNotFoundException(Win32Exception win32Ex) : base(win32Ex)
		{
		}
	}
}
