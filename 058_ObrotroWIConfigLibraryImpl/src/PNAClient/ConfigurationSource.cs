#region Imports

using System;
using System.Web;

using Obrotro.WI.Configuration;
using Obrotro.WI.Configuration.Authentication;
using Obrotro.WI.Configuration.Client;
using Obrotro.WI.Configuration.PNAClient;
using Obrotro.WI.Configuration.PNAClient.Authentication;
using Obrotro.WI.Configuration.PNAClient.Session;
using Obrotro.WI.Configuration.PNAClient.UI;
using Obrotro.WI.Configuration.UI;

using Obrotro.WI.ConfigLibraryImpl.Authentication;
using Obrotro.WI.ConfigLibraryImpl.Client;
using Obrotro.WI.ConfigLibraryImpl.Parsing;
using Obrotro.WI.ConfigLibraryImpl.PNAClient;
using Obrotro.WI.ConfigLibraryImpl.PNAClient.Authentication;
using Obrotro.WI.ConfigLibraryImpl.PNAClient.Session;
using Obrotro.WI.ConfigLibraryImpl.PNAClient.UI;
using Obrotro.WI.ConfigLibraryImpl.UI;

#endregion

namespace Obrotro.WI.ConfigLibraryImpl.PNAClient {
    /// <summary>
    /// Will handle source tag
    /// </summary>
    public class ConfigurationSource: ErrorRecorder, IConfigurationSource
    {
        private IPNAClientConfiguration clientConfiguration;
        private ConfigurationSourceType sourceType;

        // Used for URL, XML Service and PN Agent
        private RedirectableURL source;

        // used for raw XML
        private string rawxml;

        /// <summary>
        /// Will initialize an XML configuration source
        /// <param name="clientConfiguration">The client configuraiton</param>
        /// </summary>
        public ConfigurationSource( IPNAClientConfiguration clientConfiguration) {
            // The client configuration has to be stored before Initialize runs, because Initialize
            // reads its UseHTTPS to build the URL source.
            this.clientConfiguration = clientConfiguration;
            Initialize();
        }

        /// <summary>
        /// Will initialize values to the proper default state
        /// </summary>
		protected void Initialize() {
            sourceType = defaultConfigSourceType;
            rawxml     = "";
            // UseHTTPS is passed as a bool value, so the URL source keeps the flag as it stood at
            // this moment. Setting UseHTTPS on the client configuration later does not reach it
            // through this class.
            source     = new RedirectableURL( clientConfiguration.UseHTTPS );
        }
        
        /// <summary>
        /// Our source type
        /// </summary>
        public ConfigurationSourceType Type
        {
            // Type decides what the generator writes: RawXML writes only the XML text, and any
            // other type writes the address fields of Source. The value not chosen is kept but not
            // exported.
            set { sourceType = value; }
            get { return sourceType; }
        }

        /// <summary>
        /// Our XML source
        /// </summary>
        public string XML
        {
            set { rawxml = value; }
            get { return rawxml; }
        }

        
        /// <summary>
        /// Our RedirectableURL source
        /// </summary>
        public IRedirectableURL Source
        {
            get { return source; }
        }
    }	
}
