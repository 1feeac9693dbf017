using System.Reflection;

namespace Dazzle
{
    /// <summary>
    /// Settings of the Dazzle installation.
    /// </summary>
    public static class Config
    {
        /// <summary>
        /// The program that launches and picks applications: the Dazzle program itself.
        /// </summary>
        public static string AppPickerProg
        {
            get
            {
                Assembly entry = Assembly.GetEntryAssembly();
                return entry != null ? entry.Location : null;
            }
        }
    }
}
