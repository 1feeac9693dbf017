/*
 * Hosts an RDP ActiveX client in a window that shadows one remote session, and keeps a
 * process-wide registry so callers can find an already open shadow window for a server and
 * session. Shadow configures the control, registers the form under a "server#sessionId" key, shows
 * it and connects. From then on, the control's events drive full-screen switching, minimizing,
 * window size limits and closing. The registry entry is removed on disconnect, fatal error or form
 * close. BringBackIntoView relies on OnResize having recorded the last non-minimized state.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using System.Windows.Forms;

using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.PSE.Core.Resources;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Core.ServiceManager;


namespace Obrotro.CMI.PSE.CommonUI.Dialogs
{
    [SuppressUTOnClass(UTTypes.Dependent, "")]
    public class RDPShadowForm : Form
    {
        #region Fields
        /// <summary>
        /// Registry key "server#sessionId" built in Shadow; used to remove this form from
        /// m_ShadowingSessions when the session ends.
        /// </summary>
        private string m_ShadowKey;
        private AxMSTSCLib.AxMsRdpClient3 axMsRdpClient31;
        /// <summary>
        /// Last Normal or Maximized state seen by OnResize; it starts as Normal, the enum's zero
        /// value, so a form never resized restores to Normal.
        /// </summary>
        private System.Windows.Forms.FormWindowState LastKnownWindowState;
        private System.ComponentModel.Container components = null;
        #endregion

        #region Constructor
        public RDPShadowForm()
        {
            InitializeComponent();
            Icon = Services.ResIcon.GetUncachedIcon(IconId.Extension, IconType.Systemicon, IconColorDepth.Device);
        }
        #endregion

        #region Private members
        /// <summary>
        /// Labels for the raw integer codes the control passes as discReason; the handler casts
        /// each member back to int to compare.
        /// </summary>
        private enum DisconectReason
        {
            NoInformationAvailable = 0,
            LocalDisconnection = 1,
            RemoteDisconnectionByUser = 2,
            RemoteDisconnectionByServer = 3,
            DnsNameLookupFailure = 260,
            OutOfMemory1 = 262,
            ConnectionTimedOut = 264,
            WinsockSocketConnectFailure = 516,
            OutOfMemory2 = 518,
            HostNotFound=520,
            WinsockSendCallFailure = 772,
            OutOfMemory3 = 774,
            InvalidIPAddressSpecified = 776,
            WinsockRecvCallFailure = 1028,
            InvalidSecurityData = 1030,
            InternalError = 1032,
            InvalidEncryptionMethodSpecified = 1286,
            DNSLookupFailed = 1288,
            GetHostByNameCallFailed = 1540,
            InvalidServerSecurityData = 1542,
            InternalTimerError = 1544,
            TimeoutOccurred = 1796,
            FailedToUnpackServerCertificate = 1798,
            BadIPAddressSpecified = 2052,
            InternalSecurityError1 = 2056,
            SocketClosed = 2308,
            InternalSecurityError2 = 2310,
            LicensingTimeout = 2312,
            InternalSecurityError3 = 2566,
            EncryptionError = 2822,
            DecryptionError = 3078
        }

        /// <summary>
        /// Shared by every instance: maps each "server#sessionId" key to the form currently
        /// shadowing that session.
        /// </summary>
        private static Hashtable m_ShadowingSessions = new Hashtable();

        #endregion Private members

        #region Public members

        /// <summary>
        /// Builds the same key as Shadow and returns the registered form, or null when no shadow
        /// for that server and session is registered.
        /// </summary>
        public static RDPShadowForm GetShadowInProgress(string serverName, long sessionId)
        {
            string shadowKey = serverName + "#" + sessionId;
            return m_ShadowingSessions[shadowKey] as RDPShadowForm;
        }

        public void BringBackIntoView()
        {
            // OnResize never records Minimized, so this restores whichever of Normal or Maximized
            // the user last had.
            if (WindowState == FormWindowState.Minimized)
            {
                WindowState = LastKnownWindowState;
            }
            Activate();
        }

        /// <summary>
        /// Event handlers are attached here rather than in the constructor, so control events reach
        /// the form only after Shadow is called.
        /// </summary>
        public void Shadow(string serverName, int port, long sessionId, string shadowCmdLine, int clientHRes, int clientVRes)
        {
            m_ShadowKey = serverName + "#" + sessionId;

            // Limit window size to fit remote desktop size, if it is known
            LimitWindowToRemoteDesktopSize(clientHRes, clientVRes);

            // Set window size to the maximum size to avoid having scroll bars if remote desktop size is unknown
            Size = MaximumSize;

            System.Text.StringBuilder txt = new System.Text.StringBuilder();
            // The resource-defined Text is used as a composite format string with {0} as the
            // server name and {1} as the session id; a malformed format in Text makes AppendFormat
            // throw.
            txt.AppendFormat(Text, serverName, sessionId);

            Text = txt.ToString();
            axMsRdpClient31.FullScreenTitle = txt.ToString();
            axMsRdpClient31.Server = serverName;
            axMsRdpClient31.AdvancedSettings4.RDPPort = port;
            axMsRdpClient31.SecuredSettings2.StartProgram = shadowCmdLine;
            axMsRdpClient31.DesktopWidth = clientHRes;
            axMsRdpClient31.DesktopHeight = clientVRes;
            // -1 is the COM true value; with it the control raises the full-screen request events
            // instead of switching itself, and the handlers below resize the form.
            axMsRdpClient31.AdvancedSettings4.ContainerHandledFullScreen = -1;
            axMsRdpClient31.AdvancedSettings2.DisplayConnectionBar = true;
            axMsRdpClient31.AdvancedSettings2.SmartSizing = false;

            axMsRdpClient31.OnDisconnected += new AxMSTSCLib.IMsTscAxEvents_OnDisconnectedEventHandler(this.axMsRdpClient31_OnDisconnected);
            axMsRdpClient31.OnRequestGoFullScreen += new EventHandler(this.axMsRdpClient31_OnRequestGoFullScreen);
            axMsRdpClient31.OnRequestLeaveFullScreen += new EventHandler(this.axMsRdpClient31_OnRequestLeaveFullScreen);
            axMsRdpClient31.OnRequestContainerMinimize += new EventHandler(this.axMsRdpClient31_OnRequestContainerMinimize);
            axMsRdpClient31.OnRemoteDesktopSizeChange += new AxMSTSCLib.IMsTscAxEvents_OnRemoteDesktopSizeChangeEventHandler(this.axMsRdpClient31_OnRemoteDesktopSizeChange);
            axMsRdpClient31.OnConfirmClose += new AxMSTSCLib.IMsTscAxEvents_OnConfirmCloseEventHandler(this.axMsRdpClient31_OnConfirmClose);
            axMsRdpClient31.OnFatalError += new AxMSTSCLib.IMsTscAxEvents_OnFatalErrorEventHandler(this.axMsRdpClient31_OnFatalError);

            // Registered before Show and Connect, so a lookup through GetShadowInProgress already
            // finds this form while the connection is being set up.
            m_ShadowingSessions[m_ShadowKey] = this;
            Show();

            axMsRdpClient31.Connect();
            axMsRdpClient31.FullScreenTitle = txt.ToString();
        }

        void axMsRdpClient31_OnConfirmClose(object sender, AxMSTSCLib.IMsTscAxEvents_OnConfirmCloseEvent e)
        {
            // Disconnecting raises OnDisconnected, whose handler removes the registry entry and
            // closes the form.
            axMsRdpClient31.Disconnect();
        }

        void axMsRdpClient31_OnDisconnected(object sender, AxMSTSCLib.IMsTscAxEvents_OnDisconnectedEvent e)
        {
            m_ShadowingSessions.Remove(m_ShadowKey);

            // Connection setup failures get one message and other listed failures a generic one.
            // NoInformationAvailable and HostNotFound are in the generic group.
            // LocalDisconnection, the two remote disconnection codes and any unlisted code close
            // the form without a message.
            switch (e.discReason)
            {
                case (int) DisconectReason.DnsNameLookupFailure:
                case (int) DisconectReason.WinsockSocketConnectFailure:
                case (int) DisconectReason.InvalidIPAddressSpecified:
                case (int) DisconectReason.DNSLookupFailed:
                case (int) DisconectReason.GetHostByNameCallFailed:
                case (int) DisconectReason.BadIPAddressSpecified:
                    Services.Message.ShowError(this, "$RdpShadowFailedToConnectMessage");
                    break;
                case (int) DisconectReason.NoInformationAvailable:
                case (int) DisconectReason.HostNotFound:
                case (int) DisconectReason.OutOfMemory1:
                case (int) DisconectReason.ConnectionTimedOut:
                case (int) DisconectReason.OutOfMemory2:
                case (int) DisconectReason.InvalidEncryptionMethodSpecified:
                case (int) DisconectReason.WinsockRecvCallFailure:
                case (int) DisconectReason.InvalidSecurityData:
                case (int) DisconectReason.InternalError:
                case (int) DisconectReason.InvalidServerSecurityData:
                case (int) DisconectReason.InternalTimerError:
                case (int) DisconectReason.TimeoutOccurred:
                case (int) DisconectReason.InternalSecurityError2:
                case (int) DisconectReason.LicensingTimeout:
                case (int) DisconectReason.WinsockSendCallFailure:
                case (int) DisconectReason.OutOfMemory3:
                case (int) DisconectReason.FailedToUnpackServerCertificate:
                case (int) DisconectReason.InternalSecurityError1:
                case (int) DisconectReason.SocketClosed:
                case (int) DisconectReason.InternalSecurityError3:
                case (int) DisconectReason.EncryptionError:
                case (int) DisconectReason.DecryptionError:
                    Services.Message.ShowError(this, "$RdpShadowConnectionFailedMessage");
                    break;
                default:
                    break;
            }

            this.Close();
        }

        void axMsRdpClient31_OnRequestGoFullScreen(object o, EventArgs args)
        {
            // Setting Maximized while already maximized would not apply the cleared limits, so the
            // form is restored to Normal first.
            if (WindowState == FormWindowState.Maximized)
                WindowState = FormWindowState.Normal;

            FormBorderStyle = FormBorderStyle.None;

            // Empty bounds and size remove the limits set by LimitWindowToRemoteDesktopSize,
            // letting the borderless maximized window cover the whole screen.
            MaximizedBounds = new System.Drawing.Rectangle(0, 0, 0, 0);
            MaximumSize = new System.Drawing.Size(0, 0);

            WindowState = FormWindowState.Maximized;
        }

        void axMsRdpClient31_OnRequestLeaveFullScreen(object o, EventArgs args)
        {
            WindowState = FormWindowState.Normal;
            FormBorderStyle = FormBorderStyle.Sizable;

            // Full-screen mode cleared the limits, so they are rebuilt from the control's current
            // desktop size.
            LimitWindowToRemoteDesktopSize(axMsRdpClient31.DesktopWidth, axMsRdpClient31.DesktopHeight);
        }

        void axMsRdpClient31_OnRequestContainerMinimize(object o, EventArgs args)
        {
            WindowState = FormWindowState.Minimized;
        }

        void axMsRdpClient31_OnFatalError(object sender, AxMSTSCLib.IMsTscAxEvents_OnFatalErrorEvent e)
        {
            // Closes without an error message; OnClosed also removes the key, and removing a key
            // that is absent does nothing.
            m_ShadowingSessions.Remove(m_ShadowKey);
            Close();
        }

        void axMsRdpClient31_OnRemoteDesktopSizeChange(object o, AxMSTSCLib.IMsTscAxEvents_OnRemoteDesktopSizeChangeEvent args)
        {
            LimitWindowToRemoteDesktopSize(axMsRdpClient31.DesktopWidth, axMsRdpClient31.DesktopHeight);
        }

        void LimitWindowToRemoteDesktopSize(int remoteWidth, int remoteHeight)
        {
            // Adds the window frame to the remote size: the border on both sides in each
            // direction, plus the caption once for the height. For example, with a 1024x768 remote
            // desktop, a 4x4 border and a 23-pixel caption, the limit becomes 1032x799.
            System.Drawing.Size frameBorderSize = SystemInformation.FrameBorderSize;
            int frameWidths = frameBorderSize.Width * 2;
            int frameHeights = (frameBorderSize.Height * 2) + SystemInformation.CaptionHeight;

            // Define the maximum windows size to display the remote desktop without any scroll bars even if the window is not maximized.
            MaximumSize = new System.Drawing.Size(remoteWidth + frameWidths, remoteHeight + frameHeights);

            // Define the maximized bound to avoid to have the window bigger than the remote desktop when it is maximized
            System.Drawing.Rectangle maximizedBounds = MaximizedBounds;
            // Rectangle is a struct, so only the copy's width and height change, keeping the
            // existing location, and the copy must be assigned back.
            maximizedBounds.Width = remoteWidth + frameWidths;
            maximizedBounds.Height = remoteHeight + frameHeights;
            MaximizedBounds = maximizedBounds;
        }

        #endregion Public members

        #region Dispose

        /// <summary>
        /// Frees the designer container; the RDP control is disposed with the form's Controls
        /// collection by the base class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion Dispose

        #region Form Initialization

        /// <summary>
        /// The control's saved OcxState comes from resources; BeginInit/EndInit wrap its setup, and
        /// Closed and Resize are hooked here so they apply before Shadow runs.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RDPShadowForm));
            this.axMsRdpClient31 = new AxMSTSCLib.AxMsRdpClient3();
            ((System.ComponentModel.ISupportInitialize)(this.axMsRdpClient31)).BeginInit();
            this.SuspendLayout();
            // 
            // axMsRdpClient31
            // 
            resources.ApplyResources(this.axMsRdpClient31, "axMsRdpClient31");
            this.axMsRdpClient31.Name = "axMsRdpClient31";
            this.axMsRdpClient31.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axMsRdpClient31.OcxState")));
            // 
            // RDPShadowForm
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.axMsRdpClient31);
            this.Name = "RDPShadowForm";
            this.Closed += new EventHandler(this.OnClosed);
            this.Resize += new System.EventHandler(this.OnResize);
            ((System.ComponentModel.ISupportInitialize)(this.axMsRdpClient31)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion Form Initialization

        #region Form Event Handlers

        private void OnResize(object sender, EventArgs ea)
        {
            switch(WindowState)
            {
                case FormWindowState.Maximized:
                case FormWindowState.Normal:
                    LastKnownWindowState = WindowState;
                    break;
            }
        }

        /// <summary>
        /// Covers closes that raise neither OnDisconnected nor OnFatalError, so no registry entry
        /// outlives its form.
        /// </summary>
        private void OnClosed(object sender, EventArgs ea)
        {
            m_ShadowingSessions.Remove(m_ShadowKey);
        }

        #endregion Form Event Handlers

    }
}
