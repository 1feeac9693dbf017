using System;

namespace Obrotro.PasswordManager.Admin.Utilities.Exceptions
{
	/// <summary>
	/// Base of the admin tools' own exceptions. ExceptionId names the message shown to the user.
	/// </summary>
	[Serializable]
	public class PasswordManagerException : Exception
	{
		private readonly string exceptionId;

		public PasswordManagerException(string exceptionId) : this(exceptionId, null)
		{
		}

		public PasswordManagerException(string exceptionId, Exception innerException)
			: base(exceptionId, innerException)
		{
			this.exceptionId = exceptionId;
		}

		public string ExceptionId
		{
			get { return exceptionId; }
		}
	}
}
