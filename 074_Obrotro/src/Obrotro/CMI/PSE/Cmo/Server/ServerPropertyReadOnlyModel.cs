/*
 * Read-only view of a single server's properties. Each public string property turns a value of the
 * wrapped ServerCmo into display text such as Enabled/Disabled, Yes/No or a localized format, and
 * DependsOn attributes name the condition each property is tied to. Initialize must run before the
 * virtual IP properties are read. It checks whether the server is among its zone's online servers,
 * loads the server object, and caches the VIP flags and ranges only when the feature is supported.
 * If the server is offline or loading fails, the cached values are cleared and the offline text
 * takes their place.
 */
namespace Obrotro.CMI.PSE.Cmo.Server
{
    using System;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Runtime.InteropServices;

    using Obrotro.CMI.CmiInterface;
    using Obrotro.CMI.PSE.Cmo.Server.CustomTypes;
    using Obrotro.CMI.PSE.BaseClasses;
    using Obrotro.CMI.PSE.Core.ServiceManager;
    using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
    using Obrotro.CMI.PSE.CommonUI.Controls.FarmProperties;
    using Obrotro.CMI.PSE.Interfaces;
    using Obrotro.CMI.PSE.Utils;
    using Obrotro.CMI.PSE.Utils.CustomTypes;
    using Obrotro.CpsSdk.Exceptions;
    using Obrotro.WinFormsControls.PropertyGrid;
    using static Obrotro.CMI.PSE.Core.ServiceManager.Services;

    [ReadOnly(true)]
    public class ServerPropertyReadOnlyModel : UseFarmReadOnlyPropertyModel
    {
        /// <summary>
        /// Value of IcaPrinterBandwidth that is shown as the unlimited text; every other value goes
        /// through the localized format string.
        /// </summary>
        const int Unlimited = -1;

        /// <summary>
        /// Null before Initialize and after an offline result; IsVipRangesValid tests exactly this
        /// field.
        /// </summary>
        private ReadOnlyCollection<VirtualIPRange> vipRanges;
        private bool m_bServerOffline = false;
        private bool m_enableVIPForServer = false;
        private bool m_virtualLoopbackEnabled = false;
        /// <summary>
        /// Stays empty while the server is online; Initialize sets it to the localized $IsOffline
        /// text when the server is offline.
        /// </summary>
        private string m_theServerIsOffline = string.Empty;

        public ServerPropertyReadOnlyModel() : base(false)
        {
        }

        #region properties

        /// <summary>
        /// Casts the base Cmo, so it throws if the model was initialized with something other than
        /// a ServerCmo.
        /// </summary>
        private ServerCmo Server{ get{ return (ServerCmo) this.Cmo; } }

        [DependsOn("IsCps")]
        [ServerDisplayableProperty("UdpListenerEnabled", "Ica_Browser", IsDynamicProperty.No)]
        public string UdpListenerEnabled
        {
            get
            {
                return (this.Server.UdpListenerEnabled) ? Enabled : Disabled;
            }
        }

        [DependsOn("IsCps")]
        [ServerDisplayableProperty("RespondToClientBroadcastsEnabled", "Ica_Browser", IsDynamicProperty.No)]
        public string RespondToClientBroadcastsEnabled
        {
            get
            {
                return (this.Server.RespondToClientBroadcastsEnabled) ? Enabled : Disabled;
            }
        }

        [DependsOn("IsCps")]
        [ServerDisplayableProperty("IcaPrinterBandwidth", "Ica_Printer", IsDynamicProperty.No)]
        public string IcaPrinterBandwidth
        {
            get
            {
                // For example, -1 gives the unlimited text, while 64 is passed as the single
                // argument of the $IcaPrinterBandwidth_Format string in the current culture.
                if (this.Server.IcaPrinterBandwidth == Unlimited)
                    return ResString.Get(PSESubsystem.COMMONPROPS, "$IcaPrinterBandwidth_Unlimited");
                string format = ResString.Get(PSESubsystem.COMMONPROPS, "$IcaPrinterBandwidth_Format");
                return string.Format(System.Globalization.CultureInfo.CurrentCulture, format, this.Server.IcaPrinterBandwidth);
            }
        }

        [DependsOn("IsCps")]
        [ServerDisplayableProperty("ShadowingLoggingEnabled", "Shadow_Logging", IsDynamicProperty.No)]
        public string ShadowingLoggingEnabled
        {
            get
            {
                return (this.Server.ShadowingLoggingEnabled) ? Enabled : Disabled;
            }
        }
        [ServerDisplayableProperty("PortNumber", "XML_Service")]
        public string PortNumber
        {
            get
            {
                // A port of 0 is shown with the $SameAsIIS text instead of a number.
                if (this.Server.XmlServicePortNumber == 0)
                    return ResString.Get(PSESubsystem.COMMONPROPS, "$SameAsIIS");
                return this.Server.XmlServicePortNumber.ToString(System.Globalization.CultureInfo.CurrentCulture);
            }
        }
        [ServerDisplayableProperty("TrustRequests", "XML_Service")]
        public string TrustRequests
        {
            get
            {
                return (this.Server.XmlServiceTrustRequests) ? Yes : No;
            }
        }

        protected override bool ShowVIPSettings
        {
            get
            {
                // Returns the cached per-server flag, which an Initialize that found the server
                // offline forces to false.
                return m_enableVIPForServer;
            }
        }
        #region server properties for sharing

        [DependsOn("LicensableFeature:VirtualIPAddress")]
        [ServerDisplayableProperty("EnableVIPForServer", "VirtualIP", IsDynamicProperty.No)]
        public string EnableVIPForServer
        {
            get
            {
                // Offline takes precedence, so the offline text is shown instead of
                // Enabled/Disabled.
                if (m_bServerOffline)
                    return m_theServerIsOffline;

                return (m_enableVIPForServer) ? Enabled : Disabled;
            }
        }

        /// <summary>
        ///  virtual ip ranges collection for servers if they are valid
        /// </summary>
        [DependsOn("LicensableFeature:VirtualIPAddress")]
        [DependsOn("IsVipRangesValid", true)]
        [ServerDisplayableProperty("VipRanges", "VirtualIP", IsExpandable.Default, IsDynamicProperty.No)]
        public VipRangesGridCollectionForServers VipRanges
        {
            get
            {
                // Wraps the cached ranges in a new grid collection on each read. It is paired
                // through DependsOn with IsVipRangesValid being true.
                return new VipRangesGridCollectionForServers(vipRanges);
            }
        }

        /// <summary>
        ///  tells virtual ip ranges is accessible or not (for the sake of version issues)
        /// </summary>
        [DependsOn("IsVipRangesValid", false)]
        [ServerDisplayableProperty("VipRanges", "VirtualIP", IsExpandable.Yes, IsDynamicProperty.No)]
        [DependsOn("LicensableFeature:VirtualIPAddress")]
        public string VipRangesInvalid
        {
            get
            {
                // Shares the VipRanges display name with the property above but is tied to
                // IsVipRangesValid being false, and shows the offline text instead of the ranges.
                return m_theServerIsOffline;                
            }
        }
        
        [DependsOn("LicensableFeature:VirtualIPAddress")]
        [ServerDisplayableProperty("VirtualLoopbackEnabled", "VirtualIP", IsDynamicProperty.No)]
        public string VirtualLoopbackEnabled
        {
            get
            {
                if (m_bServerOffline)
                    return m_theServerIsOffline;
                
                return (m_virtualLoopbackEnabled) ? Enabled : Disabled;
            }
        }
        #endregion

        // Intentionally not named IsZdccEnabled because ZDCC needs more than the user-settable option
        // which is all IsZdccEnabled indicates.
        protected bool CanViewServerRebootSettings
        {
            get
            {
                // With no server, reboot settings count as viewable.
                return ( this.Server == null ) ? true : this.Server.CanViewRebootSettings;
            }
        }

        #region automatic reboots properties
        [DependsOn("CanViewServerRebootSettings")]
        [ServerDisplayableProperty("RebootsEnabled", "Reboot", IsDynamicProperty.No)]
        public string RebootsEnabled
        {
            get
            {
                return (this.Server.RebootsEnabled) ? Yes : No;
            }
        }

        [DependsOn("CanViewServerRebootSettings")]
        [ServerDisplayableProperty("RebootStartDate", "Reboot", IsDynamicProperty.No)]
        public string RebootStartDate
        {
            get
            {
                // Date and time come from the same RebootTime and are shown as separate rows,
                // using the current culture's long date and short time formats.
                return this.Server.RebootTime.ToLongDateString();
            }
        }

        [DependsOn("CanViewServerRebootSettings")]
        [ServerDisplayableProperty("RebootStartTime", "Reboot", IsDynamicProperty.No)]
        public string RebootStartTime
        {
            get
            {
                return this.Server.RebootTime.ToShortTimeString();
            }
        }

        [DependsOn("CanViewServerRebootSettings")]
        [ServerDisplayableProperty("RebootFrequency", "Reboot", IsDynamicProperty.No)]
        public string RebootFrequency
        {
            get
            {
                // A frequency of 1 picks the daily wording. Any other value, for example 7, uses
                // the general format, and the frequency is passed as the format argument in both
                // cases.
                if(Server.RebootFrequency == 1)
                    return ResString.Get(PSESubsystem.COMMONPROPS, "$DailyRebootFrequencyReadOnlyFormat", Server.RebootFrequency);

                return ResString.Get(PSESubsystem.COMMONPROPS, "$RebootFrequencyReadOnlyFormat", Server.RebootFrequency);
            }
        }
        #endregion

        protected bool IsVipRangesValid
        {
            get
            {
                // False before Initialize, after an offline result, or when the ranges were never
                // read.
                return (vipRanges != null);
            }
        }

        #endregion

        #region base overrides

        public override void Initialize(ICmo cmo)
        {
            // Server is read only after the base has been initialized with cmo.
            base.Initialize(cmo);

            m_bServerOffline = false;
            try
            {
                // The server counts as offline if its name is missing from the online servers of
                // its own zone. If this check itself throws, the error is only logged and the
                // server is still treated as online.
                if (!this.Server.Farm.ComFactory.GetOnlineServers(this.Server.CpsServer.Zone.Name).Contains(this.Server.Name))
                {
                    // Theoretically we should be able to just query the attempt to get at the
                    // property and get back an exception if the server is offline.  But in Xps
                    // this doesn't seem to be the case; thus we resort to this hack with the code below.
                    //
                    m_bServerOffline = true;
                }
            }
            catch (Exception e)
            {
                PSE.Core.ServiceManager.Services.Exception.DumpException(e);
            }

            if (!m_bServerOffline)
            {
                // The load and the reads below run only for servers that passed the online check.
                try
                {
                    // To determine distribution support we need to query the CpsSdk server object
                    // otherwise in TS all servers come back as supporting distribution of remotes.
                    //
                    this.Server.CpsServer.Load(true);

                    // Only show properties in virtualIP page if we can WRITE to them.
                    //
                    if ( LicensableFeature.VirtualIPAddress.IsSupportedOn(this) )
                    {
                        // Values are copied only when the feature is supported; otherwise the
                        // fields keep their earlier values.
                        m_enableVIPForServer = this.Server.EnableVIPForServer;
                        m_virtualLoopbackEnabled = this.Server.VirtualLoopbackEnabled;
                        vipRanges = this.Server.VipRanges;
                        m_bServerOffline = false;

                    }
                }
                catch (ServerException se)
                {
                    PSE.Core.ServiceManager.Services.Exception.DumpException(se);
                    // A server or COM error while loading or reading marks the server offline.
                    // Other exception types propagate to the caller.
                    m_bServerOffline = true;
                }
                catch (COMException ce)
                {
                    PSE.Core.ServiceManager.Services.Exception.DumpException(ce);
                    m_bServerOffline = true;
                }
            }
            // Any offline outcome resets all cached VIP state, so the getters show the offline
            // text and IsVipRangesValid is false.
            if (m_bServerOffline)
            {
                m_theServerIsOffline = ResString.Get(PSESubsystem.COMMONPROPS, "$IsOffline");
                m_enableVIPForServer = false;
                m_virtualLoopbackEnabled = false;
                vipRanges = null;
                
            }
        }
        #endregion
    }
}
