using System;
using Obrotro.PasswordManager.Admin.Utilities.Exceptions;

namespace Obrotro.PasswordManager.Admin.Entities.Exceptions
{
	/// <summary>The store holds data of a version this tool does not read.</summary>
	[Serializable]
	public class DataVersionException : PasswordManagerException
	{
		public DataVersionException() : base("DataVersionMismatch") { }
	}

	/// <summary>The entity is not (or no longer) in the store. ExceptionId names its kind.</summary>
	[Serializable]
	public class EntityNotFoundException : PasswordManagerException
	{
		public EntityNotFoundException(string exceptionId) : base(exceptionId) { }
	}

	/// <summary>An entity of that name is already in the store.</summary>
	[Serializable]
	public class EntityAlreadyExistsException : PasswordManagerException
	{
		public EntityAlreadyExistsException(string exceptionId) : base(exceptionId) { }
	}

	/// <summary>
	/// Some entities of a list could not be read; ValidEntities holds the ones that could.
	/// </summary>
	[Serializable]
	public class EntityEnumerationException : PasswordManagerException
	{
		private readonly object validEntities;

		public EntityEnumerationException(object validEntities, Exception firstFailure)
			: base("EntityEnumerationFailed", firstFailure)
		{
			this.validEntities = validEntities;
		}

		public object ValidEntities
		{
			get { return validEntities; }
		}
	}
}
