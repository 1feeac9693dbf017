/*
 * Describes a local site manager failure as a category plus an optional exit code and error
 * string, and travels inside LocalSiteManagerException. Category is a fixed set of static
 * instances made through a private constructor. Each instance pairs a debug description with a key
 * that is null or a $-prefixed name. The class defines no Equals, so categories are told apart by
 * reference.
 */
namespace Obrotro.WI.ConfigLibraryImpl.Management.Local.Manager
{
    public class LocalSiteManagerError
    {
        private int m_ExitCode;
        private string m_ErrorString;
        private Category m_Category;

        public LocalSiteManagerError(Category category, int exitCode, string errorString)
        {
            m_Category = category;
            m_ExitCode = exitCode;
            m_ErrorString = errorString;
        }

        /// <summary>
        /// Category-only form, used by the bootstrap parsers: ExitCode is 0 and ErrorString stays
        /// null.
        /// </summary>
        public LocalSiteManagerError(Category category)
        {
            m_Category = category;
            m_ExitCode = 0;
        }

        public int ExitCode
        {
            get
            {
                return m_ExitCode;
            }
        }

        public Category ErrorCategory
        {
            get
            {
                return m_Category;
            }
        }

        public string ErrorString
        {
            get
            {
                return m_ErrorString;
            }
        }

        public class Category
        {
            /// <summary>
            /// RETURNED_ERROR is the only category with a null Key; the two NOT_WRITTEN categories
            /// share the same description and key, so only the instance distinguishes them.
            /// </summary>
            public static Category RETURNED_ERROR = new Category("Returned an error code", null);
            public static Category FAILED_TO_START = new Category("Failed to start the process", "$LSM_General");
            public static Category REGISTRY_ENTRY_MISSING = new Category("Couldn't read the binary path from the registry", "$LSM_General");
            public static Category IO_ERROR = new Category("An I/O error occured while the process was executing", "$LSM_General");
            public static Category NO_IIS_SITES = new Category("There are no IIS sites installed", "$LSM_NoIISSites");
            public static Category FAILED_WI_SITE_ENUMERATION = new Category("Couldn't enumerate the WI sites", "$LSM_General");
            public static Category FAILED_IIS_SITE_ENUMERATION = new Category("Couldn't enumerate the IIS sites", "$LSM_General");
            public static Category NO_CONFIGURATION_SOURCES = new Category("Couldn't find configuration sources", "$LSM_SiteConfigurationBad");
            public static Category NO_COMPONENT_ID = new Category("Couldn't find component id", "$LSM_SiteConfigurationBad");
            public static Category LOCAL_CONFIG_NOT_FOUND = new Category("The configuration of this site could not be found", "$LSM_SiteConfigurationBad");
            public static Category LOCAL_CLIENT_CONFIG_NOT_FOUND = new Category("The client configuration of this site could not be found", "$LSM_SiteConfigurationBad");
            public static Category LOCAL_CONFIG_NOT_WRITTEN = new Category("The configuration of this site could not be written", "$LSM_SiteConfigurationWriteFailure");
            public static Category LOCAL_CLIENT_CONFIG_NOT_WRITTEN = new Category("The configuration of this site could not be written", "$LSM_SiteConfigurationWriteFailure");
            public static Category ACCESS_DENIED = new Category("Access to the site manager is denied", "$LSM_General");

            private string m_Description;
            private string m_Key;

            private Category(string description, string key)
            {
                m_Description = description;
                m_Key = key;
            }

            /// <summary>
            /// Key is the second constructor argument and may be null, so a lookup based on it must
            /// allow for that.
            /// </summary>
            public string Key
            {
                get
                {
                    return m_Key;
                }
            }

            /// <summary>
            /// Returns the fixed English text given first to the constructor, separate from Key.
            /// </summary>
            public string DebugDescription
            {
                get
                {
                    return m_Description;
                }
            }
        }
    }

}
