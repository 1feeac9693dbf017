using System.Runtime.InteropServices;

namespace Obrotro.PasswordManager.Service
{
	public partial class CryptoAPIException : ExternalException
	{
	}
}
