/*
 * Gives typed access to shared strings kept in an embedded resource table. Each property asks the
 * lazily created resource manager for one key, in the culture set through Culture. The getters
 * return whatever the manager finds, so a key missing from the table gives null rather than an
 * error.
 */
using System.Globalization;
using System.Resources;

namespace Dazzle
{
    /// <summary>
    /// The texts the Dazzle programs share: message box title and event log entries (CommonResource.resx).
    /// </summary>
    public static class CommonResource
    {
        /// <summary>
        /// Created on the first read of ResourceManager and kept for the rest of the process.
        /// </summary>
        private static ResourceManager resourceManager;

        public static ResourceManager ResourceManager
        {
            get
            {
                // The base name must be the resource's full name in the assembly, namespace plus
                // file name; otherwise the first lookup throws MissingManifestResourceException.
                if (resourceManager == null)
                    resourceManager = new ResourceManager("Dazzle.CommonResource", typeof(CommonResource).Assembly);
                return resourceManager;
            }
        }

        /// <summary>
        /// Null means the current UI culture, as ResourceManager.GetString uses when it is given no
        /// culture. Setting it changes every later lookup, but not strings already read.
        /// </summary>
        public static CultureInfo Culture { get; set; }

        /// <summary>
        /// Each property's key is its own name. Renaming a property without renaming the key in the
        /// table, or the other way round, makes the property return null.
        /// </summary>
        public static string LogMsgDazzleExited
        {
            get { return ResourceManager.GetString("LogMsgDazzleExited", Culture); }
        }

        public static string LogMsgDazzleStarted
        {
            get { return ResourceManager.GetString("LogMsgDazzleStarted", Culture); }
        }

        public static string LogMsgInstallTimeStoreAdded
        {
            get { return ResourceManager.GetString("LogMsgInstallTimeStoreAdded", Culture); }
        }

        public static string LogMsgInstallTimeStoreInvalidConfig
        {
            get { return ResourceManager.GetString("LogMsgInstallTimeStoreInvalidConfig", Culture); }
        }

        public static string LogMsgMSInvalidStoreConfig
        {
            get { return ResourceManager.GetString("LogMsgMSInvalidStoreConfig", Culture); }
        }

        public static string LogMsgMSInvalidStoreConfigString
        {
            get { return ResourceManager.GetString("LogMsgMSInvalidStoreConfigString", Culture); }
        }

        public static string LogMsgMSUpdateStoreAdded
        {
            get { return ResourceManager.GetString("LogMsgMSUpdateStoreAdded", Culture); }
        }

        public static string LogMsgMSUpdateStoreAltered
        {
            get { return ResourceManager.GetString("LogMsgMSUpdateStoreAltered", Culture); }
        }

        public static string LogMsgMSUpdateStoreDeleted
        {
            get { return ResourceManager.GetString("LogMsgMSUpdateStoreDeleted", Culture); }
        }

        public static string LogMsgUnexpectedExit
        {
            get { return ResourceManager.GetString("LogMsgUnexpectedExit", Culture); }
        }

        /// <summary>
        /// Looked up again on every read, like the log messages, so a change to Culture takes
        /// effect at once.
        /// </summary>
        public static string MessageBoxTitle
        {
            get { return ResourceManager.GetString("MessageBoxTitle", Culture); }
        }
    }
}
