/*
 * Builds configuration paths as constants: each namespace prefix ends in a slash, so appending a
 * file name gives a full path.
 */
namespace Obrotro.WI.Management
{
    public class ConfigFileNameStrings
    {
        public const string SepChar = "/";
        public const string MPSNS = "/Obrotro/MPSWI/Config/";
        public const string MCMNS = "/Obrotro/MCMWI/Config/";
        public const string PNANS = "/Obrotro/PNASvcs/Config/";
        public const string PNAClientConfigNS = "/Obrotro/PNASvcs/ClientConfig/";

        private const string WIConf = "WebInterface.conf";
        public const string ConfigXml = "config.xml";
        public const string MPSConfig = "/Obrotro/MPSWI/Config/" + WIConf;
        public const string MCMConfig = "/Obrotro/MCMWI/Config/" + WIConf;
        public const string PNAConfig = "/Obrotro/PNASvcs/Config/" + WIConf;
        public const string DefaultClientConfig = "/Obrotro/PNASvcs/ClientConfig/" + ConfigXml;
        /// <summary>
        /// Group 1 captures the file name, which must start with a letter, then hold only letters,
        /// digits, hyphens or underscores before .xml; "a-b_1.xml" matches, "1a.xml" does not.
        /// </summary>
        public const string PNAClientConfigPat = @"^/Obrotro/PNASvcs/ClientConfig/([a-zA-Z]([a-zA-Z0-9\-_]*)\.xml)$";
    }
}
