// Stand-in for the Windows Remote Desktop ActiveX control wrapper (AxMSTSCLib, made by aximp
// from mstscax.dll), which exists only on Windows. It keeps the settings the shadow window
// gives it and reports the session's life through the same events; there is no remote
// desktop to draw, so Connect announces that the link could not be made (reason 516, socket
// connect failed) and Disconnect ends the session as a local disconnect (reason 1).
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace AxMSTSCLib
{
    public class IMsTscAxEvents_OnDisconnectedEvent
    {
        public int discReason;

        public IMsTscAxEvents_OnDisconnectedEvent(int discReason)
        {
            this.discReason = discReason;
        }
    }

    public class IMsTscAxEvents_OnConfirmCloseEvent
    {
    }

    public class IMsTscAxEvents_OnFatalErrorEvent
    {
    }

    public class IMsTscAxEvents_OnRemoteDesktopSizeChangeEvent
    {
    }

    public delegate void IMsTscAxEvents_OnDisconnectedEventHandler(object sender, IMsTscAxEvents_OnDisconnectedEvent e);
    public delegate void IMsTscAxEvents_OnConfirmCloseEventHandler(object sender, IMsTscAxEvents_OnConfirmCloseEvent e);
    public delegate void IMsTscAxEvents_OnFatalErrorEventHandler(object sender, IMsTscAxEvents_OnFatalErrorEvent e);
    public delegate void IMsTscAxEvents_OnRemoteDesktopSizeChangeEventHandler(object sender, IMsTscAxEvents_OnRemoteDesktopSizeChangeEvent e);

    /// <summary>The advanced settings the shadow window sets.</summary>
    public class AdvancedSettings
    {
        public int RDPPort { get; set; }
        public int ContainerHandledFullScreen { get; set; }
        public bool DisplayConnectionBar { get; set; }
        public bool SmartSizing { get; set; }
    }

    /// <summary>The secured settings the shadow window sets.</summary>
    public class SecuredSettings
    {
        public string StartProgram { get; set; }
    }

    public class AxMsRdpClient3 : Control, ISupportInitialize
    {
        private readonly AdvancedSettings m_advancedSettings = new AdvancedSettings();
        private readonly SecuredSettings m_securedSettings = new SecuredSettings();

        public event IMsTscAxEvents_OnDisconnectedEventHandler OnDisconnected;
        public event EventHandler OnRequestGoFullScreen;
        public event EventHandler OnRequestLeaveFullScreen;
        public event EventHandler OnRequestContainerMinimize;
        public event IMsTscAxEvents_OnRemoteDesktopSizeChangeEventHandler OnRemoteDesktopSizeChange;
        public event IMsTscAxEvents_OnConfirmCloseEventHandler OnConfirmClose;
        public event IMsTscAxEvents_OnFatalErrorEventHandler OnFatalError;

        public string FullScreenTitle { get; set; }
        public string Server { get; set; }
        public int DesktopWidth { get; set; }
        public int DesktopHeight { get; set; }
        public AxHost.State OcxState { get; set; }

        public AdvancedSettings AdvancedSettings2
        {
            get { return m_advancedSettings; }
        }

        public AdvancedSettings AdvancedSettings4
        {
            get { return m_advancedSettings; }
        }

        public SecuredSettings SecuredSettings2
        {
            get { return m_securedSettings; }
        }

        public void Connect()
        {
            if (string.IsNullOrEmpty(Server))
                throw new InvalidOperationException("No server is set.");

            RaiseDisconnected(516);
        }

        public void Disconnect()
        {
            RaiseDisconnected(1);
        }

        private void RaiseDisconnected(int reason)
        {
            IMsTscAxEvents_OnDisconnectedEventHandler handler = OnDisconnected;
            if (handler != null)
                handler(this, new IMsTscAxEvents_OnDisconnectedEvent(reason));
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
