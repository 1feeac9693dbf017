/*
 * Holds one resource manager and key prefix in static fields that are shared process-wide.
 * Register sets both, and a later call replaces them; until then Instance returns null and Prefix
 * returns an empty string.
 */
using System.Resources;


namespace Obrotro.PasswordManager.Admin.CommonControls.PropertyGrid
{
    public class PropertyGridResManager
    {

#region constructor
        /// <summary>
        /// Private so the class is reached only through its static members.
        /// </summary>
        private PropertyGridResManager()
        {
        }
#endregion

#region public
        public static void Register( ResourceManager resManager, string prefix )
        {
            c_instance = resManager;
            m_prefix = prefix;
            m_registered = true;
        }
#endregion

#region properties
        public static ResourceManager Instance
        {
            get
            {
                return c_instance;
            }
        }


        public static string Prefix
        {
            get
            {
                return m_prefix;
            }
        }
#endregion

#region privates
        private static bool m_registered = false;
        private static string m_prefix = "";
        private static ResourceManager c_instance = null;
#endregion
    }
}
