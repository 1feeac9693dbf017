using System;
using System.Reflection;
using Ironring.Management.MMC.Localisation;

namespace Obrotro.CMI.CdfExtension.Resources
{
	/// <summary>
	/// Loads the extension's localised strings (Resources/Localizer.resx) by prefix and id.
	/// </summary>
	public sealed class Localizer
	{
		private static bool c_Registered;

		private Localizer() {}

		/// <summary>
		/// Registers the extension's string table once; later calls do nothing.
		/// </summary>
		public static void Register()
		{
			if (!c_Registered)
			{
				LocalisedString.RegisterAssembly(Assembly.GetExecutingAssembly(), typeof(Localizer).FullName);
				c_Registered = true;
			}
		}

		/// <summary>
		/// The string of prefix and id; an id starting with "$" names the resource without it.
		/// </summary>
		public static string Load(string prefix, string id)
		{
			Register();
			return LocalisedString.Load(prefix, id);
		}
	}
}
