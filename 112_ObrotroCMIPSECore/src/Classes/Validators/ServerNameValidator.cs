using System;
using System.Windows.Forms;

using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
using Obrotro.CMI.PSE.Core.Classes.Binding;
using Services = Obrotro.CMI.PSE.Core.ServiceManager.Services;

namespace Obrotro.CMI.PSE.Core.Classes.Validators
{
/// <summary>
/// Validates server names.
/// </summary>
public static class ServerNameValidator
{
	/// <summary> The invalid server name chars. </summary>
	static string INVALID_SERVER_NAME_CHARS = " `~!@#$^&*()=+[]{}\\|;:\\'\",<>/?";

	/// <summary> Validates the given server name. </summary>
	///
	/// <remarks> 2/15/2007. </remarks>
	///
	/// <exception cref="ArgumentNullException">	Thrown when the argument is null. </exception>
	///
	/// <param name="sender"> 	The sender. </param>
	/// <param name="args">		The validation arguments holding the value to validate. </param>
	public static void Validate(object sender, ValidateEventArgs args)
	{
		if (args == null)
			throw new ArgumentNullException("args");

		// Value must be a string; other types throw InvalidCastException.
		string serverName = (string)args.Value;
		// Any one listed character rejects the name, e.g. "web 01" fails on the space. Only
		// ErrorMessage is set here; IsValid is left as it was.
		if (serverName.IndexOfAny(INVALID_SERVER_NAME_CHARS.ToCharArray()) >= 0)
		{
			/* Invalid Server Name */
			args.ErrorMessage = Services.ResString.GetGlobal("$InvalidServerName", serverName);
		}
	}
}


/// <summary>
/// Validates that a string is not empty.
/// </summary>
///
/// <remarks> 2/15/2007. </remarks>
public static class StringNotEmptyValidator
{
	/// <summary> Validates the given string. </summary>
	///
	/// <remarks> 2/15/2007. </remarks>
	///
	/// <exception cref="ArgumentNullException">	Thrown when the argument is null. </exception>
	///
	/// <param name="sender"> 	The sender. </param>
	/// <param name="args">		The validation arguments holding the value to validate. </param>
	public static void Validate(object sender, ValidateEventArgs args)
	{
		if (args == null)
			throw new ArgumentNullException("args");

		// Trim makes whitespace-only input count as empty, so "   " fails.
		string strOut = ((string)args.Value).Trim();
		if (strOut.Length < 1)
		{
			/* Must be String of length >= 1 */
			args.IsValid = false;
			args.ErrorMessage = Services.ResString.GetGlobal("$StringEmpty");
			return;
		}
		
		// IsValid is set explicitly in both outcomes, so an earlier false is cleared.
		args.IsValid = true;
	}
}


}
