using System;
using System.Reflection;
using Ironring.Management.MMC.Localisation;

namespace Obrotro.CMI.DWExtension.Localisation
{
    /// <summary>
    /// The LocalisedString object contains the localised string.
    /// </summary>
    public sealed class LocalisedString
    {
        /// <summary>
        /// Registers the localised strings.
        /// </summary>
        public static void Register()
        {
            // Idempotent. Only the first call registers the resource assembly.
            if (!c_Registered)
            {
                Ironring.Management.MMC.Localisation.LocalisedString.RegisterAssembly(Assembly.GetExecutingAssembly(), "Obrotro.CMI.DWExtension.Localisation.LocalisedStrings");
                c_Registered = true;
            }
        }

        /// <summary>
        /// Get a localised string.
        /// </summary>
        /// <param name="id">String name of the resource to get (e.g. "FolderMenuText").</param>
        public static string Load(string id)
        {
            // The explicit cast passes null as the whole argument array, not as a single null
            // argument. Every id is looked up with the "DW_" prefix.
            return Ironring.Management.MMC.Localisation.LocalisedString.Load(c_DashboardExtensionPrefix, id, (object[])null);
        }

        /// <summary>
        /// Get a localised string with parameter substitution.
        /// </summary>
        /// <param name="id">String name of the resource to get (e.g. "FolderMenuText").</param>
        /// <param name="args">The arguments to substitute into the string.</param>
        public static string Load(string id, params object[] args)
        {
            return Ironring.Management.MMC.Localisation.LocalisedString.Load(c_DashboardExtensionPrefix, id, args);
        }

        static private bool c_Registered = false;

        static readonly string c_DashboardExtensionPrefix = "DW_";
    }
}
