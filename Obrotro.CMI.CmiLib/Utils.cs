using System;
using System.IO;

namespace Obrotro.CMI.CmiLib
{
    /// <summary>
    /// What the console's parts share about where it is installed.
    /// </summary>
    public static class Utils
    {
        /// <summary>
        /// The folder of the console's help files: the folder the console's library was installed
        /// in. Localised help stands below it in a folder named after the language (e.g. "fr").
        /// </summary>
        public static string HelpFileInstallPath
        {
            get { return Path.GetDirectoryName(typeof(Utils).Assembly.Location); }
        }
    }
}
