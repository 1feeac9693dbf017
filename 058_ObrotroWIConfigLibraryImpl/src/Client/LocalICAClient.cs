/*
 * Settings for a locally installed ICA client: a version string defaulting to a fixed constant,
 * and whether the web client is deployed automatically, which is off by default. LocalICAClient46
 * adds a client version that starts null and whose reported default is also null.
 */
using System;
using Obrotro.WI.Configuration.Client;
using Obrotro.WI.Shared.XML;

namespace Obrotro.WI.ConfigLibraryImpl.Client
{
    /// <summary>
    /// Summary description for LocalICAClient.
    /// </summary>
    public class LocalICAClient : Client, ILocalICAClient
    {
        private const string m_defaultVersion = "9,0,32891,0";
        internal const bool defaultAutoDeployWebClient = false;

        private bool autoDeployWebClient = defaultAutoDeployWebClient;
        private string version;

        public LocalICAClient(RemoteClientDeploymentConfiguration parent)
            : base(parent)
        {
            // Set through the property. The obsolete DefaultVersion reads the same constant, so
            // comparing the two shows whether Version was changed.
            Version = m_defaultVersion;
        }

        public string Version
        {
            get { return version; }
            set { version = value; }
        }

        public bool AutoDeployWebClient
        {
            get { return autoDeployWebClient; }
            set { autoDeployWebClient = value; }
        }

        //DEPRECATED in 4.5
        [Obsolete]
        public string DefaultVersion
        {
            get { return m_defaultVersion; }
        }
    }

    /// <summary>
    /// Summary description for LocalICAClient46.
    /// </summary>
    public class LocalICAClient46 : LocalICAClient, ILocalICAClient46
    {
        private const string m_defaultClientVersion = null;
        private string clientVersion;

        public LocalICAClient46(RemoteClientDeploymentConfiguration parent)
            : base(parent)
        {
            // The constant is null, so ClientVersion starts null and equals DefaultClientVersion
            // until it is assigned.
            ClientVersion = m_defaultClientVersion;
        }

        public string ClientVersion
        {
            get { return clientVersion; }
            set { clientVersion = value; }
        }

        public string DefaultClientVersion
        {
            get { return null; }
        }
    }
}
