using System;
using System.Reflection;
using Ironring.Management.MMC.Localisation;

namespace Obrotro.CMI.HotfixExtension.Localisation
{
    /// <summary>
    /// Type safe wrapper for safe retrieval of resource strings.
    /// </summary>
    public sealed class LocalisedString
    {
        /// <summary>
        /// Prefixes for Load. Each already ends in an underscore, so the id passed alongside is
        /// just the resource-specific part.
        /// </summary>
        public const string SNAPIN_GLOBAL   = "SnapinGlobal_";
        public const string EX_GLOBAL       = "Hotfix_Global_";
        public const string EX_CMO          = "Hotfix_Cmo_";
        public const string FRAMEWORK       = "Framework_";
        public const string EX_CONFIG       = "Hotfix_Config_";

        /// <summary>
        /// Set only after RegisterAssembly returns, so a registration that throws is tried again on
        /// the next call to Register.
        /// </summary>
        static bool c_Registered = false;

        /// <summary>
        /// Method to cause static LocalisedString registration logic to get executed.
        /// </summary>
		/// <remarks>The string file will be loaded upon just using the regular methods
		/// to access strings within the assembly. However, there is a chance that some
		/// static methods might be called that will need to know the localised resource
		/// names - for example: where GUIDs are also named (GUID|NamedResource) then the 
		/// string files needs to have already been loaded. For this purpose this method
		/// can be explicitly called to get this load-up to occur as you wish.</remarks>
        public static void Register()
        {
            // Calls after a successful registration do nothing.
            if(!c_Registered)
            {
                // This type name must match this class's namespace and name. Keep it in step if
                // either is renamed.
                Ironring.Management.MMC.Localisation.LocalisedString.RegisterAssembly(System.Reflection.Assembly.GetExecutingAssembly(), "Obrotro.CMI.HotfixExtension.Localisation.LocalisedString");
                c_Registered = true;
            }
        }

        /// <summary>
        /// Return a string that has the format 'prefix_nn' with the entered IdString
        /// having replaced the nn.
        /// </summary>
        /// <param name="prefix">Usually this would be one of the private static consts in this class.</param>
        /// <param name="id">This should be the name of an ID in the string file.</param>
        /// <returns>The formatted resource string.</returns>
        /// <example>
        /// Load("TB_GLOBAL","HelpToolTipText");
        /// will return the string formated for the Localised String resource with the 
        /// resource name: TB_GLOBAL_HelpToolTipText.
        /// </example>
        public static string Load(string prefix, string id)
        {
            // A call with only a prefix and an id binds to this overload rather than the params
            // one, and passes a null argument array.
            return Ironring.Management.MMC.Localisation.LocalisedString.Load(prefix, id, null);
        }
        /// <summary>
        /// Return a string that has the format 'prefix_nn' with the entered IdString
        /// having replaced the nn.
        /// </summary>
        /// <param name="prefix">Usually this would be one of the private static consts in this class.</param>
        /// <param name="id">This should be the name of an ID in the string file.</param>
        /// <param name="args">Arguments used by the formatted string.</param>
        /// <returns>The formatted resource string.</returns>
        /// <example>
        /// Load("TB_GLOBAL","HelpToolTipText");
        /// will return the string formated for the Localised String resource with the 
        /// resource name: TB_GLOBAL_HelpToolTipText.
        /// </example>
        public static string Load(string prefix, string id, params object[] args)
        {
            return Ironring.Management.MMC.Localisation.LocalisedString.Load(prefix, id, args);
        }
    }
}
