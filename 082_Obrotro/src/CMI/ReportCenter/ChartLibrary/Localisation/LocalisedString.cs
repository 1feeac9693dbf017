namespace Obrotro.CMI.ReportCenter.ChartLibrary.Localisation {
	using System;
	using System.Resources;
    using System.Reflection;

	/// <summary>
	/// Static lookup of localised text. Each key is the prefix followed by the id without its first
	/// character.
	/// </summary>
	public sealed class LocalisedString {

        private const string DEFAULT_NAMESPACE = "Obrotro.CALTANOR.ReportCenter.ChartLibrary.Localisation.LocalisedStrings";
        private static ResourceManager s_ResourceManager;

		static LocalisedString() 
        {
			// Load the localised strings
            // The resource manager will try to load a resource file localised
            // to the current culture, and if it fails, it will look for the resource
            // file that corresponds to the current culture's base culture.
			
            s_ResourceManager = new ResourceManager(DEFAULT_NAMESPACE , Assembly.GetExecutingAssembly());
		}

		private LocalisedString() { } // We don't allow instances of this class

		// Interface

		public static string LoadString(string prefix, string id) 
        {
			return LoadString(prefix, id, null);
		}

		public static string LoadString(string prefix, string id, params object[] args) 
        {
            string localised = null;

            try
            {
                // The id's first character is dropped, so prefix "CS_" with id "$LegendDataName"
                // looks up "CS_LegendDataName".
                localised = s_ResourceManager.GetString(prefix + id.Substring(1, id.Length - 1));

                // Formatting happens only when args are given. The two-argument overload passes
                // null, so braces in the text stay as written.
                if(localised != null && args != null)
                {
                    localised = String.Format(localised, args);
                }
            }
            catch (Exception) {}
            finally
            {
                // If no resource was found, insert debug version to discourage developers
                // from using hardcoded resource ids.
                if (localised == null)
                {
                    // A missing key or a failed lookup produces "string_" plus the key, for
                    // example "string_CS_LegendDataName".
                    localised = "string_" + prefix + id.Substring(1, id.Length - 1);
                }
            }

            return localised;
        }
    }
}
