/*
 * Wraps the Ironring MMC localisation helper. Register adds this assembly's resources once per
 * process under a fixed base name, and Load looks up an identifier under a prefix such as CMO,
 * optionally passing arguments.
 */
using System.Reflection;

namespace Obrotro.CMI.HotfixPlugins.MPS.Localisation
{
    public sealed class LocalisedString
    {
        public const string CMO = "Cmo_";
        static bool c_Registered;

        public static void Register()
        {
            if (!c_Registered)
            {
                Ironring.Management.MMC.Localisation.LocalisedString.RegisterAssembly(Assembly.GetExecutingAssembly(), "Obrotro.CMI.HotfixPlugins.MPS.Localisation.LocalisedString");
                c_Registered = true;
            }
        }

        public static string Load(string prefix, string id)
        {
            // The explicit cast passes a null argument array rather than an array holding one null
            // element.
            return Ironring.Management.MMC.Localisation.LocalisedString.Load(prefix, id, (object[])null);
        }

        public static string Load(string prefix, string id, params object[] args)
        {
            return Ironring.Management.MMC.Localisation.LocalisedString.Load(prefix, id, args);
        }
    }
}
