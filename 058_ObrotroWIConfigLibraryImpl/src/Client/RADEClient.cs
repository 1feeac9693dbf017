/*
 * Settings for the RADE client: a heartbeat URL that starts as an empty string and a class
 * identifier that starts at its default constant. Unlike the other clients, it accepts any
 * ClientDeploymentConfiguration as parent. RADEClient46 adds a version string.
 */
using System;
using Obrotro.WI.Configuration.Client;
using Obrotro.WI.Shared.XML;

namespace Obrotro.WI.ConfigLibraryImpl.Client
{
    /// <summary>
    /// Summary description for RADEClient.
    /// </summary>
    public class RADEClient : Client, IRADEClient
    {
        internal const String defaultHeartbeatURL = "auto";
        internal const String defaultClassId = "4384F3C5-4A9E-4E81-9AAE-4251C2813861";

        /// <summary>
        /// The setter stores any value unchecked, including null.
        /// </summary>
        private String heartbeatURL = "";
        private String classId = defaultClassId;

        public RADEClient(ClientDeploymentConfiguration parent)
            : base(parent)
        {
        }

        public String HeartbeatURL
        {
            get
            {
                return heartbeatURL;
            }
            set
            {
                heartbeatURL = value;
            }
        }

        public String ClassId
        {
            get
            {
                return classId;
            }
            set
            {
                classId = value;
            }
        }

    }

    /// <summary>
    /// Summary description for RADEClient46.
    /// </summary>
    public class RADEClient46 : RADEClient, IRADEClient46
    {
        private const String m_defaultVersion = null;
        /// <summary>
        /// The constructor does not set this, so it stays null until Version is assigned.
        /// </summary>
        private String version;

        public RADEClient46(ClientDeploymentConfiguration parent)
            : base(parent)
        {
        }

        public string Version
        {
            get { return version; }
            set { version = value; }
        }
    }

}
