using System;
using Obrotro.PasswordManager.Admin.Utilities.Validations;

namespace Obrotro.PasswordManager.Admin.Utilities.Exceptions
{
	/// <summary>
	/// Thrown when an entity fails validation; Issues holds every problem found.
	/// </summary>
	[Serializable]
	public class ValidationException : PasswordManagerException
	{
		private readonly ValidationIssueList issues;

		public ValidationException(ValidationIssueList issues) : base("ValidationFailed")
		{
			this.issues = issues;
		}

		public ValidationIssueList Issues
		{
			get { return issues; }
		}

		public IValidationIssue FirstValidationIssue
		{
			get { return issues.Count > 0 ? issues[0] : null; }
		}
	}
}
