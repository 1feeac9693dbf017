using System;
using System.Collections.Generic;

namespace Obrotro.PasswordManager.Admin.Utilities.Validations
{
	/// <summary>
	/// One validation problem: Target names what is wrong (e.g. "Application"), Code the rule it
	/// breaks (e.g. "NameTooLong"). Together they form the id of the message shown to the user.
	/// </summary>
	public interface IValidationIssue
	{
		string Target { get; }
		string Code { get; }
	}

	[Serializable]
	public class ValidationIssue : IValidationIssue
	{
		private readonly string target;
		private readonly string code;

		public ValidationIssue(string target, string code)
		{
			this.target = target;
			this.code = code;
		}

		public string Target { get { return target; } }
		public string Code { get { return code; } }
	}

	[Serializable]
	public class ValidationIssueList : List<IValidationIssue>
	{
	}
}
