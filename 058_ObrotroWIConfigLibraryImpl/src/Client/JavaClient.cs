/*
 * Settings for the Java client: which optional packages are included, whether users may customise
 * that choice, and a root certificate string. The constructor turns on the config UI, printer
 * mapping and secure ICA packages, and leaves audio, drive mapping, clipboard, SSL and zero
 * latency off. Every property is a plain stored value, with no checks and no links between
 * packages.
 */
using System;
using Obrotro.WI.Configuration;
using Obrotro.WI.Configuration.Client;
using Obrotro.WI.Shared.XML;

namespace Obrotro.WI.ConfigLibraryImpl.Client
{
	/// <summary>
	/// Summary description for JavaClient.
	/// </summary>
	public class JavaClient: Client, IJavaClient
	{
        internal const bool defaultAllowCustomizeJavaPackages = false;
        private bool audioPackageEnabled;
        private bool clientDriveMappingPackageEnabled;
        private bool clipboardPackageEnabled;
        private bool configUIPackageEnabled;
        private bool printerMappingPackageEnabled;
        private bool secureICAPackageEnabled;
        private bool sslPackageEnabled;
        private bool zeroLatenceyPackageEnabled;
        /// <summary>
        /// The constructor does not set this, so it starts false from the bool default, matching
        /// defaultAllowCustomizeJavaPackages.
        /// </summary>
        private bool allowCustomizeJavaPackages;

        /// <summary>
        /// Starts as an empty string, not null, until a value is assigned. The setter accepts
        /// anything, including null.
        /// </summary>
        private String rootCert = "";
		
		/// <summary>
		/// Enabled also starts false, inherited from Client.
		/// </summary>
		public JavaClient(RemoteClientDeploymentConfiguration parent): 
			base(parent)
		{
			audioPackageEnabled = false;
			clientDriveMappingPackageEnabled = false;
			clipboardPackageEnabled =  false;
			configUIPackageEnabled =  true;
			printerMappingPackageEnabled =  true;
			secureICAPackageEnabled =  true;
			sslPackageEnabled =  false;
			zeroLatenceyPackageEnabled =  false;

		}

		public bool AllowCustomizeJavaPackages
		{
			get
			{
                return allowCustomizeJavaPackages;
			}

			set
			{
				allowCustomizeJavaPackages = value;
			}
		}

		public String RootCertificate
		{
			get
			{
					return rootCert;
			}

			set
			{
				rootCert = value;
			}
		}

		public bool AudioPackageEnabled
		{
			get
			{
				return audioPackageEnabled;
			}

			set
			{
				audioPackageEnabled = value;
			}
		}

		public bool ClientDriveMappingPackageEnabled
		{
			get
			{
				return clientDriveMappingPackageEnabled;
			}

			set
			{
				clientDriveMappingPackageEnabled = value;
			}
		}

		public bool ClipboardPackageEnabled
		{
			get
			{
				return clipboardPackageEnabled;
			}

			set
			{
				clipboardPackageEnabled = value;
			}
		}

		public bool ConfigUIPackageEnabled
		{
			get
			{
				return configUIPackageEnabled;
			}

			set
			{
				configUIPackageEnabled = value;
			}
		}

		public bool PrinterMappingPackageEnabled
		{
			get
			{
				return printerMappingPackageEnabled;
			}

			set
			{
				printerMappingPackageEnabled = value;
			}
		}

		public bool SecureICAPackageEnabled
		{
			get
			{
				return secureICAPackageEnabled;
			}

			set
			{
				secureICAPackageEnabled = value;
			}
		}

		/// <summary>
		/// Independent of SecureICAPackageEnabled: enabling one does not change the other.
		/// </summary>
		public bool SSLPackageEnabled
		{
			get
			{
				return sslPackageEnabled;
			}

			set
			{
				sslPackageEnabled = value;
			}
		}

		public bool ZeroLatenceyPackageEnabled
		{
			get
			{
				return zeroLatenceyPackageEnabled;
			}

			set
			{
				zeroLatenceyPackageEnabled = value;
			}
		}

	}
}
