/*
 * Holds per-connection client options: virtual COM, keyboard passthrough, special folder
 * redirection, and a set of flags saying which settings users may customise. Each field starts
 * from an internal default constant, and there is no validation or cross-field rule. The
 * properties are plain pass-throughs except the COM port mapping one, which throws on any access.
 * ClientConnectionConfiguration45 adds three more flags.
 */
using System;
using Obrotro.WI.Configuration;
using Obrotro.WI.Configuration.Client;
using Obrotro.WI.Shared.XML;

namespace Obrotro.WI.ConfigLibraryImpl.Client
{
    /// <summary>
    /// Summary description for ClientConnectionConfiguration.
    /// </summary>
    public class ClientConnectionConfiguration : IClientConnectionConfiguration
    {
        /// <summary>
        /// Of the customisation permissions only window size starts as allowed. Every other allow
        /// flag starts off, as do virtual COM and folder redirection themselves.
        /// </summary>
        internal const KeyboardPassthroughOption defaultKeyPassthrough = KeyboardPassthroughOption.INCLUDE_DESKTOPVIEWER; //INCLUDE_DESKTOPVIEWER
        internal const bool defaultVirtualCOMEnabled = false;
        internal const bool defaultAllowCustomizeBandwidth = false;
        internal const bool defaultAllowCustomizeAudio = false;
        internal const bool defaultAllowCustomizePrinterMapping = false;
        internal const bool defaultAllowCustomizeSpecialFolderRedirection = false;
        internal const bool defaultSpecialFolderRedirection = false;
        internal const bool defaultAllowCustomizeVirtualCOM = false;
        internal const bool defaultAllowCustomizeWinColor = false;
        internal const bool defaultAllowCustomizeWinSize = true;
        internal const bool defaultAllowCustomizeKeyPassthrough = false;

        /// <summary>
        /// Fields take their starting values from the constants above before the empty constructor
        /// body runs, so every new instance reflects these defaults.
        /// </summary>
        private bool virtualCOMEnabled = defaultVirtualCOMEnabled;
        private KeyboardPassthroughOption keyPassthrough = defaultKeyPassthrough;

        private bool allowCustomizeBandwidth = defaultAllowCustomizeBandwidth;
        private bool allowCustomizeAudio = defaultAllowCustomizeAudio;
        private bool allowCustomizePrinterMapping = defaultAllowCustomizePrinterMapping;
        private bool allowCustomizeSpecialFolderRedirection = defaultAllowCustomizeSpecialFolderRedirection;
        private bool specialFolderRedirection = defaultSpecialFolderRedirection;
        private bool allowCustomizeVirtualCOM = defaultAllowCustomizeSpecialFolderRedirection;
        private bool allowCustomizeWinColor = defaultAllowCustomizeWinColor;
        private bool allowCustomizeWinSize = defaultAllowCustomizeWinSize;
        private bool allowCustomizeKeyPassthrough = defaultAllowCustomizeKeyPassthrough;

        public ClientConnectionConfiguration()
            : base()
		{
		}

        public bool VirtualCOMEnabled
        {
            get
            {
                return virtualCOMEnabled;
            }
            set
            {
                virtualCOMEnabled = value;
            }
        }

        /// <summary>
        /// Stored as given; any KeyboardPassthroughOption value is accepted.
        /// </summary>
        public KeyboardPassthroughOption KeyPassthrough
        {
            get
            {
                return keyPassthrough;
            }
            set
            {
                keyPassthrough = value;
            }
        }

        /// <summary>
        /// Permission flags like this one only record whether users may change a setting. No
        /// property here checks them before accepting a change.
        /// </summary>
        public bool AllowCustomizeBandwidth
        {
            get
            {
                return allowCustomizeBandwidth;
            }
            set
            {
                allowCustomizeBandwidth = value;
            }
        }

        public bool AllowCustomizeAudio
        {
            get
            {
                return allowCustomizeAudio;
            }
            set
            {
                allowCustomizeAudio = value;
            }
        }

        public bool AllowCustomizePrinterMapping
        {
            get
            {
                return allowCustomizePrinterMapping;
            }
            set
            {
                allowCustomizePrinterMapping = value;
            }
        }

        public bool AllowCustomizeSpecialFolderRedirection
        {
            get
            {
                return allowCustomizeSpecialFolderRedirection;
            }
            set
            {
                allowCustomizeSpecialFolderRedirection = value;
            }
        }

        /// <summary>
        /// Holds the redirection choice itself, while AllowCustomizeSpecialFolderRedirection
        /// governs whether users may change it. The two are independent.
        /// </summary>
        public bool SpecialFolderRedirection
        {
            get
            {
                return specialFolderRedirection;
            }
            set
            {
                specialFolderRedirection = value;
            }
        }

        /// <summary>
        /// Both accessors throw System.Exception, so code that copies or enumerates every property
        /// of this type must skip this one.
        /// </summary>
        public bool AllowCustomizeCOMPortMapping
        {
            get
            {
                throw new Exception("This setting is entirely deprecated");
            }
            set
            {
                throw new Exception("This setting is entirely deprecated");
            }
        }

        /// <summary>
        /// Separate from VirtualCOMEnabled: this flag only controls whether users may change the
        /// setting, and nothing here makes one depend on the other.
        /// </summary>
        public bool AllowCustomizeVirtualCOM
        {
            get
            {
                return allowCustomizeVirtualCOM;
            }
            set
            {
                allowCustomizeVirtualCOM = value;
            }
        }

        public bool AllowCustomizeWinColor
        {
            get
            {
                return allowCustomizeWinColor;
            }
            set
            {
                allowCustomizeWinColor = value;
            }
        }

        public bool AllowCustomizeWinSize
        {
            get
            {
                return allowCustomizeWinSize;
            }
            set
            {
                allowCustomizeWinSize = value;
            }
        }

        public bool AllowCustomizeKeyPassthrough
        {
            get
            {
                return allowCustomizeKeyPassthrough;
            }
            set
            {
                allowCustomizeKeyPassthrough = value;
            }
        }
    }

    /// <summary>
    /// Adds three flags. Autologon credential overlay and ICA client name override start on;
    /// requiring a launch reference starts off.
    /// </summary>
    public class ClientConnectionConfiguration45 : ClientConnectionConfiguration, IClientConnectionConfiguration45
    {
        //defaults to 45
        internal const bool defaultOverlayAutologonCredsWithTicket = true;
        internal const bool defaultOverrideIcaClientname = true;
        internal const bool defaultRequireLaunchReference = false;
        private bool requireLaunchReference = defaultRequireLaunchReference;

        private bool overlayAutologonCredsWithTicket = defaultOverlayAutologonCredsWithTicket;
        private bool overrideIcaClientname = defaultOverrideIcaClientname;

        public bool OverlayAutologonCredsWithTicket
        {
            get { return overlayAutologonCredsWithTicket; }
            set { overlayAutologonCredsWithTicket = value; }
        }

        public bool OverrideIcaClientname
        {
            get { return overrideIcaClientname; }
            set { overrideIcaClientname = value; }
        }

        /// <summary>
        /// A plain flag with no checks. Nothing in this class acts on it.
        /// </summary>
        public bool RequireLaunchReference
        {
            get { return requireLaunchReference; }
            set { requireLaunchReference = value; }
        }

    }

}
