/*
 * Wraps the shared Ironring localisation loader for this assembly. The static constructor
 * registers the assembly before any `Load` call runs. The constants are the prefixes passed as the
 * first argument of `Load`.
 */
using System.Reflection;
using Ironring.Management.MMC.Localisation;

namespace Obrotro.CMI.ReportCentre.Dissemination.Localisation
{
    public sealed class LocalisedString
    {

        static LocalisedString()
        {
            // The static constructor runs before the first `Load` call, so this assembly is always
            // registered under this class's full name before any string is looked up.
            Ironring.Management.MMC.Localisation.LocalisedString.RegisterAssembly(Assembly.GetExecutingAssembly(), typeof(LocalisedString).FullName);

        }

        public static string Load(string prefix, string id)
        {
            // The cast sends a null argument array to the library, rather than an array holding
            // one null element.
            return Ironring.Management.MMC.Localisation.LocalisedString.Load(prefix, id, (object[])null);
        }

        public static string Load(string prefix, string id, params object[] args)
        {
            return Ironring.Management.MMC.Localisation.LocalisedString.Load(prefix, id, args);
        }
        
        public const string SNAPIN_GLOBAL = "SnapinGlobal_";
        public const string DISSEMINATION = "Dissemination_";
        public const string EXCEPTION = "Exception_";
        public const string DESTDIR_ARGS = "DestDirArgs_";
        public const string METHOD_NAME = "MethodName_";
        public const string MAILTO_ARGS = "MailToArgs_";
    }
}
