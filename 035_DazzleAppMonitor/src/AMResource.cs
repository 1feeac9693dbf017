/*
 * Gives typed, read-only access to the program's localized texts. Every string property asks the
 * one shared ResourceManager for the entry whose key equals the property's own name, in the
 * culture held by Culture. Nothing but the manager is cached, so a change to Culture affects the
 * very next read.
 */
using System.Globalization;
using System.Resources;

namespace Dazzle.AppMonitor
{
    /// <summary>
    /// The texts of the AppMonitor program (AMResource.resx).
    /// </summary>
    public static class AMResource
    {
        /// <summary>
        /// Created on first use by the ResourceManager getter and kept for the life of the process.
        /// </summary>
        private static ResourceManager resourceManager;

        /// <summary>
        /// Public, so a key that has no typed property here can be read straight from the same
        /// manager.
        /// </summary>
        public static ResourceManager ResourceManager
        {
            get
            {
                // The manager reads resources with this base name from this class's own assembly,
                // and a base name that matches no embedded resource makes each lookup throw
                // MissingManifestResourceException.
                if (resourceManager == null)
                    resourceManager = new ResourceManager("Dazzle.AppMonitor.AMResource", typeof(AMResource).Assembly);
                return resourceManager;
            }
        }

        /// <summary>
        /// Null by default, which makes each lookup use the current thread's UI culture; set it to
        /// fix every text to one culture.
        /// </summary>
        public static CultureInfo Culture { get; set; }

        public static string AttemptToRunAsSystem
        {
            // When the chosen culture lacks an entry, the manager falls back towards the neutral
            // resources, and it returns null if no resource set has the key.
            get { return ResourceManager.GetString("AttemptToRunAsSystem", Culture); }
        }

        public static string BubbleDeletes
        {
            get { return ResourceManager.GetString("BubbleDeletes", Culture); }
        }

        public static string BubbleUpdates
        {
            get { return ResourceManager.GetString("BubbleUpdates", Culture); }
        }

        public static string CannotContactStoreURL
        {
            get { return ResourceManager.GetString("CannotContactStoreURL", Culture); }
        }

        public static string CannotListAppsNoEnabledProviders
        {
            get { return ResourceManager.GetString("CannotListAppsNoEnabledProviders", Culture); }
        }

        public static string ConfirmDeleteStoredPasswords
        {
            get { return ResourceManager.GetString("ConfirmDeleteStoredPasswords", Culture); }
        }

        public static string EnterStoreName
        {
            get { return ResourceManager.GetString("EnterStoreName", Culture); }
        }

        public static string EnterStoreURL
        {
            get { return ResourceManager.GetString("EnterStoreURL", Culture); }
        }

        public static string FatalErrorOccured
        {
            get { return ResourceManager.GetString("FatalErrorOccured", Culture); }
        }

        public static string InsecureStoreURL
        {
            get { return ResourceManager.GetString("InsecureStoreURL", Culture); }
        }

        /// <summary>
        /// Keys are the property names verbatim, so renaming a property without renaming its
        /// resource entry makes that getter return null.
        /// </summary>
        public static string InvalidPlaylistName
        {
            get { return ResourceManager.GetString("InvalidPlaylistName", Culture); }
        }

        public static string InvalidStoreCertificate
        {
            get { return ResourceManager.GetString("InvalidStoreCertificate", Culture); }
        }

        public static string InvalidStoreConfiguration
        {
            get { return ResourceManager.GetString("InvalidStoreConfiguration", Culture); }
        }

        public static string InvalidStoreName
        {
            get { return ResourceManager.GetString("InvalidStoreName", Culture); }
        }

        public static string InvalidStoreNameDuplicate
        {
            get { return ResourceManager.GetString("InvalidStoreNameDuplicate", Culture); }
        }

        public static string InvalidStoreURL
        {
            get { return ResourceManager.GetString("InvalidStoreURL", Culture); }
        }

        public static string RemoveFolderWithAppsWarning
        {
            get { return ResourceManager.GetString("RemoveFolderWithAppsWarning", Culture); }
        }

        public static string NewPlaylistName
        {
            get { return ResourceManager.GetString("NewPlaylistName", Culture); }
        }

        public static string SelectMoreApps
        {
            get { return ResourceManager.GetString("SelectMoreApps", Culture); }
        }

        public static string ValidatePlaylistName_AlreadyExists
        {
            get { return ResourceManager.GetString("ValidatePlaylistName_AlreadyExists", Culture); }
        }

        public static string ValidatePlaylistName_FolderNameTooLong
        {
            get { return ResourceManager.GetString("ValidatePlaylistName_FolderNameTooLong", Culture); }
        }

        public static string ValidatePlaylistName_InvalidCharacters
        {
            get { return ResourceManager.GetString("ValidatePlaylistName_InvalidCharacters", Culture); }
        }

        public static string ValidatePlaylistName_MayNotContainOnlyDotsAndSpaces
        {
            get { return ResourceManager.GetString("ValidatePlaylistName_MayNotContainOnlyDotsAndSpaces", Culture); }
        }

        public static string ValidatePlaylistName_MustBeNonEmpty
        {
            get { return ResourceManager.GetString("ValidatePlaylistName_MustBeNonEmpty", Culture); }
        }

        public static string ValidatePlaylistName_WindowsReservedName
        {
            get { return ResourceManager.GetString("ValidatePlaylistName_WindowsReservedName", Culture); }
        }
    }
}
