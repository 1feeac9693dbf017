using System.Reflection;
using Ironring.Management.MMC.Localisation;
using System.Resources;

namespace Obrotro.CMI.CMCLaunchExtension.Localisation
{
    public sealed class LocalisedString
    {
        #region Static Methods

        /// <summary>
        /// Registers resource files that contain our string data.
        /// </summary>
        public static void Register()
        {
            // Guards against registering the assembly twice. The flag is set only after
            // RegisterAssembly returns, so if it throws, the next call tries again.
            if (!c_Registered)
            {
                Ironring.Management.MMC.Localisation.LocalisedString.RegisterAssembly(Assembly.GetExecutingAssembly(), "Obrotro.CMI.CMCLaunchExtension.Localisation.LocalisedStrings");
                c_Registered = true;
            }
        }

        /// <summary>
        /// Calls Load() in the Ironring.Management.MMC.Localisation namespace. See it's xml doc.
        /// </summary>
        public static string Load(string prefix, string id)
        {
            // A call with just a prefix and an id binds here rather than to the params overload,
            // so no format arguments are passed.
            return Ironring.Management.MMC.Localisation.LocalisedString.Load(prefix, id, null);
        }

        /// <summary>
        /// Calls Load() in the Ironring.Management.MMC.Localisation namespace. See it's xml doc.
        /// </summary>
        public static string Load(string prefix, string id, params object[] args)
        {
            return Ironring.Management.MMC.Localisation.LocalisedString.Load(prefix, id, args);
        }

        public static string Load(string id)
        {
            // The id gets the CMC_GLOBAL prefix, so "Title" is looked up with the prefix
            // "CMCLaunchExtension_Global_".
            return Ironring.Management.MMC.Localisation.LocalisedString.Load(CMC_GLOBAL, id, null);
        }

        #endregion

        #region Public Constants

        /// <summary>
        /// This is the global prefix for all snapin string resources.
        /// </summary>
        public const string SNAPIN_GLOBAL = "SnapinGlobal_";

        /// <summary>
        /// This is the global prefix for all CMC string resources.
        /// </summary>
        public const string CMC_GLOBAL = "CMCLaunchExtension_Global_";

        #endregion

        #region Private Attributes

        private static bool c_Registered;
        #endregion
    }
}
