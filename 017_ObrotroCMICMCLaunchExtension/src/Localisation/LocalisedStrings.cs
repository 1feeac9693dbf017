using System;
using System.Reflection;
using Ironring.Management.MMC.Localisation;

namespace Obrotro.CMI.CMCLaunchExtension.Localisation
{
    /// <summary>
    /// Thin wrapper over LocalisedString that fixes the resource base name and the default prefix.
    /// </summary>
    public static class LocalisedStrings
    {
        /// <summary>
        /// Prefixes passed to Load to choose which group of strings an id is looked up in.
        /// </summary>
        public const string SnapinGlobal = "SnapinGlobal_";
        public const string CmcGlobal = "CMCLaunchExtension_Global_";

        private static bool c_Registered = false;
        /// <summary>
        /// Registers the snapin resources
        /// </summary>
        public static void Register()
        {
            // The flag is set even when registration throws, so only the first call ever tries.
            if (!c_Registered)
            {
                // Try and register the resources, if this library is packaged into another snapin item then 
                // an exception will get thrown because the wrong assembly is registered.  That is fine as 
                // the resources will get registered by the package
                try
                {
                    // The base name matches this class's full name; renaming the namespace or
                    // class without updating it breaks the lookup.
                    Ironring.Management.MMC.Localisation.LocalisedString.RegisterAssembly(Assembly.GetExecutingAssembly(),
                        "Obrotro.CMI.CMCLaunchExtension.Localisation.LocalisedStrings");
                }
                catch (Exception)
                {
                }
                c_Registered = true;
            }
        }
        /// <summary>
        /// Loads the specified ID in the specified prefix
        /// </summary>
        public static string Load(string prefix, string id)
        {
            // No formatting arguments are passed.
            return LocalisedString.Load(prefix, id, null);
        }
        /// <summary>
        /// Loads the specified ID in the specified prefix
        /// </summary>
        public static string Load(string prefix, string id, params object[] args)
        {
            return LocalisedString.Load(prefix, id, args);
        }
        /// <summary>
        /// Loads a string from the main global prefix
        /// </summary>
        public static string Load(string id)
        {
            // Uses the CmcGlobal prefix, not SnapinGlobal.
            return LocalisedString.Load(CmcGlobal, id, null);
        }
    }
}
