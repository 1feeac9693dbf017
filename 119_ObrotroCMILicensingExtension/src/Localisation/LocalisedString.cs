/*
 * Wraps the MMC library's localisation so that this assembly's string table is registered once and
 * strings are then looked up by a prefix and an id.
 */
using System;
using System.Reflection;
using Ironring.Management.MMC.Localisation;

namespace  Obrotro.CMI.LicensingExtension.Localisation
{
    public static class LocalisedString
    {
        public const String SnapinGlobal = "SnapinGlobal_";
        public const String ExtGlobal = "LicensingExtension_Global_";
        /// <summary>
        /// Set only after RegisterAssembly returns, so a failed attempt is tried again on the next
        /// call.
        /// </summary>
        private static bool c_Registered;

        public static void Register()
        {
            // Any exception is swallowed, and later Load calls then run without this assembly's
            // strings registered.
            try
            {
                if (!c_Registered)
                {
                    Ironring.Management.MMC.Localisation.LocalisedString.RegisterAssembly(
                        Assembly.GetExecutingAssembly(), "Obrotro.CMI.LicensingExtension.Localisation.LocalisedStrings");
                    c_Registered = true;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Passes null for the format arguments.
        /// </summary>
        public static String Load(String prefix, String id)
        {
            return Ironring.Management.MMC.Localisation.LocalisedString.Load(prefix, id, null);
        }

        public static String Load(String prefix, String id, params Object[] args)
        {
            return Ironring.Management.MMC.Localisation.LocalisedString.Load(prefix, id, args);
        }

        /// <summary>
        /// Uses the ExtGlobal prefix, so Load("$Description") gives the same result as
        /// Load(ExtGlobal, "$Description").
        /// </summary>
        public static String Load(String id)
        {
            return Ironring.Management.MMC.Localisation.LocalisedString.Load(ExtGlobal, id, null);
        }
    }
}
