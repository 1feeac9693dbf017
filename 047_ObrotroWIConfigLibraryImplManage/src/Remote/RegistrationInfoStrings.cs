/*
 * Keeps lowercase names and values as internal constants for other classes in this namespace to
 * match against. The first group names entries, and the second lists the values an authentication
 * point can take.
 */
using System;

namespace Obrotro.WI.ConfigLibraryImpl.Management.Remote
{
	/// <summary>
	/// Summary description for RegistrationInfo.
	/// </summary>
	class RegistrationInfoStrings
	{
		internal const String Type = "type";
		internal const String Technology = "technology";
		internal const String PlatformOS = "platformos";
		internal const String LoginURL = "loginurl";
		internal const String UpdateURL = "updateurl";
		internal const String ADFS = "adfs";
		internal const String AuthPoint = "authenticationpoint";
		internal const String AGAuthServiceURL = "agauthserviceurl";
		internal const String AGPromptPassword = "agpromptpassword";
		internal const String On = "on";
		
		internal const String AuthPointWI = "webinterface";
		internal const String AuthPointAG = "accessgateway";
		/// <summary>
		/// Has the same text as ADFS above, so one string serves as both a name and a value.
		/// </summary>
		internal const String AuthPointADFS = "adfs";
		internal const String AuthPoint3rdParty = "3rdparty";
		internal const String AuthPointWebServer = "webserver";
	}
}
