using System.Globalization;
using System.Resources;

namespace Obrotro.PasswordManager.Admin.Utilities.Localisation
{
	/// <summary>
	/// Localized text of the admin tools, looked up by prefix + key.
	/// </summary>
	public interface ILocalizedStrings
	{
		string Load(string prefix, string key, params object[] args);
	}

	/// <summary>
	/// Reads the strings from this assembly's string table. A key that the table lacks comes back
	/// as prefix + key, so a missing text shows its id instead of failing.
	/// </summary>
	public class ResourceManagerLocalizedStrings : ILocalizedStrings
	{
		/// <summary>The string table.</summary>
		public static ResourceManager Strings { get { return strings; } }

		private static readonly ResourceManager strings =
			new ResourceManager("Obrotro.PasswordManager.Admin.Utilities.Localisation.Strings", typeof(ResourceManagerLocalizedStrings).Assembly);

		public string Load(string prefix, string key, params object[] args)
		{
			string id = prefix + key;
			string text = strings.GetString(id, CultureInfo.CurrentUICulture);
			if (text == null)
				return id;
			return (args != null && args.Length > 0) ? string.Format(CultureInfo.CurrentCulture, text, args) : text;
		}
	}
}
