using System;
using System.Globalization;
using System.Resources;

namespace Obrotro.CMI.CmiFramework.Localisation
{
	/// <summary>
	/// The console's own strings, looked up by prefix and id in Localisation/Strings.resx; an id that
	/// starts with "$" names the resource without the "$". A string that the resource lacks comes back
	/// marked, as "(string key)".
	/// </summary>
	public sealed class LocalisedString
	{
		private static readonly ResourceManager c_resources =
			new ResourceManager("Obrotro.CMI.CmiFramework.Localisation.Strings", typeof(LocalisedString).Assembly);

		private LocalisedString()
		{
		}

		public static string Load(string prefix, string id, params object[] args)
		{
			string key = prefix + (id != null && id.StartsWith("$") ? id.Substring(1) : id);
			string text = c_resources.GetString(key, CultureInfo.CurrentUICulture);
			if (text == null)
			{
				return "(string " + key + ")";
			}
			return args == null || args.Length == 0 ? text : string.Format(CultureInfo.CurrentCulture, text, args);
		}
	}
}
