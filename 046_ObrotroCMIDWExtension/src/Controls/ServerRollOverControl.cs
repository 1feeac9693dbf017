/*
 * Shows a server's name and its alert state as an icon, a title and a message in a small panel
 * that cannot take focus. The constructor subscribes to the server's AlarmChanged event, and
 * Dispose removes that handler. Each event moves SetAlarmState onto the UI thread. Monitoring that
 * is disabled or snoozed is shown ahead of the alarm level. When a ToolTip was passed in, each
 * label's text is repeated as its tooltip.
 */
#region Using

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

#endregion Using

#region Namespace
namespace Obrotro.CMI.DWExtension.Controls
{
    #region RollOverControl
    public class ServerRollOverControl : System.Windows.Forms.UserControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.Label u_ServerIconLabel;
        private System.Windows.Forms.Label u_AlarmIconLabel;
        private Obrotro.WinFormsControls.Forms.TLabel u_ServerNameLabel;
        private Obrotro.WinFormsControls.Forms.TLabel u_AlarmTextLabel;
        /// <summary>
        /// Supplies the name, the monitoring state and the alarm state, and raises AlarmChanged. It
        /// is held so Dispose can remove the handler.
        /// </summary>
        private Obrotro.CMI.DWExtension.CmoTypes.Server.Cmo m_Server;
        private Obrotro.WinFormsControls.Forms.TLabel u_TextBox;
        /// <summary>
        /// Makes the handler removal happen only once, and stops SetAlarmState calls queued before
        /// disposal from touching the labels.
        /// </summary>
        private bool m_Disposed = false;
        /// <summary>
        /// May be null, and then no tooltips are set. It is owned by the caller, so this control
        /// never disposes it.
        /// </summary>
        private System.Windows.Forms.ToolTip m_ToolTip = null;

        private ServerRollOverControl()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }

        #region Public Constructors and Destructor
        /// <summary>
        /// Sets components to null so Dispose has no container to dispose. The handler is attached
        /// before SetAlarmState runs, so later changes are not missed after the first display.
        /// </summary>
        public ServerRollOverControl(Obrotro.CMI.DWExtension.CmoTypes.Server.Cmo server, 
                                                System.Windows.Forms.ToolTip toolTip): this()
        {
            // Do not add any components to the form and not allow user to interact
            components = null;
            this.SetStyle(System.Windows.Forms.ControlStyles.Selectable, false);

            m_ToolTip = toolTip;

            // Save the Server object
            m_Server = server;

            // Set the server icon
            u_ServerIconLabel.Image =
                Obrotro.CMI.DWExtension.DWIconLibrary.GetSmallImage(
                Obrotro.CMI.DWExtension.DWIconLibrary.IconId.SERVER, Obrotro.WinFormsControls.ObrotroColors.LowResColorMode);

            // Register interest in the Alarm object
            m_Server.AlarmChanged +=
                new CmoTypes.Server.Cmo.AlarmChangedEventHandler(AlarmStateEventReceiver);

            // Update the text, icon etc
            SetAlarmState();

            // Set the name label
            SetNameLabel();
        }
        #endregion Public Constructors and Destructor

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The handler is removed only on the first Dispose call, including calls where
            // disposing is false.
            if (!m_Disposed)
            {
                m_Disposed = true;
                if (m_Server != null)
                {
                    // remove the handler
                    m_Server.AlarmChanged -=
                        new Obrotro.CMI.DWExtension.CmoTypes.Server.Cmo.AlarmChangedEventHandler(
                        AlarmStateEventReceiver);
                }
            }

            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ServerRollOverControl));
            this.u_ServerIconLabel = new System.Windows.Forms.Label();
            this.u_AlarmIconLabel = new System.Windows.Forms.Label();
            this.u_ServerNameLabel = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_AlarmTextLabel = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_TextBox = new Obrotro.WinFormsControls.Forms.TLabel();
            this.SuspendLayout();
            // 
            // u_ServerIconLabel
            // 
            resources.ApplyResources(this.u_ServerIconLabel, "u_ServerIconLabel");
            this.u_ServerIconLabel.Name = "u_ServerIconLabel";
            // 
            // u_AlarmIconLabel
            // 
            resources.ApplyResources(this.u_AlarmIconLabel, "u_AlarmIconLabel");
            this.u_AlarmIconLabel.Name = "u_AlarmIconLabel";
            // 
            // u_ServerNameLabel
            // 
            this.u_ServerNameLabel.AccessibleName = null;
            resources.ApplyResources(this.u_ServerNameLabel, "u_ServerNameLabel");
            this.u_ServerNameLabel.BackColor = System.Drawing.SystemColors.Window;
            this.u_ServerNameLabel.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_ServerNameLabel.Name = "u_ServerNameLabel";
            this.u_ServerNameLabel.TruncatedToolTipText = null;
            this.u_ServerNameLabel.UnTruncatedToolTipText = null;
            // 
            // u_AlarmTextLabel
            // 
            this.u_AlarmTextLabel.AccessibleName = null;
            resources.ApplyResources(this.u_AlarmTextLabel, "u_AlarmTextLabel");
            this.u_AlarmTextLabel.BackColor = System.Drawing.SystemColors.Window;
            this.u_AlarmTextLabel.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_AlarmTextLabel.Name = "u_AlarmTextLabel";
            this.u_AlarmTextLabel.TruncatedToolTipText = null;
            this.u_AlarmTextLabel.UnTruncatedToolTipText = null;
            // 
            // u_TextBox
            // 
            this.u_TextBox.AccessibleName = null;
            resources.ApplyResources(this.u_TextBox, "u_TextBox");
            this.u_TextBox.BackColor = System.Drawing.SystemColors.Window;
            this.u_TextBox.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_TextBox.MultiLine = true;
            this.u_TextBox.Name = "u_TextBox";
            this.u_TextBox.TruncatedToolTipText = null;
            this.u_TextBox.UnTruncatedToolTipText = null;
            // 
            // ServerRollOverControl
            // 
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.u_TextBox);
            this.Controls.Add(this.u_AlarmTextLabel);
            this.Controls.Add(this.u_ServerNameLabel);
            this.Controls.Add(this.u_AlarmIconLabel);
            this.Controls.Add(this.u_ServerIconLabel);
            this.Name = "ServerRollOverControl";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);

        }
        #endregion

        #region Methods

        /// <summary>
        /// The server name is formatted into a localised pattern. The same text is used as the
        /// tooltip for both the name label and the server icon.
        /// </summary>
        void SetNameLabel()
        {
            u_ServerNameLabel.UText =
                                Localisation.LocalisedString.Load("$RollOverServerName", new object[] {m_Server.Name});

            // Set tool tip (Can not use Label.AccessibleDescription since its not built-
            // into the framework until Tiger release. Use this workaround for now.)
            if (m_ToolTip != null)
            {
                m_ToolTip.SetToolTip(u_ServerNameLabel, u_ServerNameLabel.Text);
                m_ToolTip.SetToolTip(u_ServerIconLabel, u_ServerNameLabel.Text);
            }
        }

        /// <summary>
        /// May be raised off the UI thread, and in that case SetAlarmState is queued with
        /// BeginInvoke. Any exception is written to the trace and swallowed, so a failed display
        /// update does not reach whoever raised the event.
        /// </summary>
        void AlarmStateEventReceiver(object sender, Obrotro.CMI.DWExtension.Types.AlarmStateChangedEventArgs e)
        {
            try
            {
                // invoke some to actually use the Framework
                if (InvokeRequired == true)
                    BeginInvoke(new SetAlarmStateDelegate(SetAlarmState));
                else
                    SetAlarmState();
            }
            catch (Exception exception)
            {
                // Handle WCF issues where invoke appears to throw exceptions!
                DwTrace.WriteLine("Error updating alarm state, no great loss best not blow away AMC");
                DwTrace.Exception(exception);
            }
        }

        delegate void SetAlarmStateDelegate();
        /// <summary>
        /// Checked in order: disabled monitoring first, then snoozed, then the alarm level. An
        /// alarm state that matches no case leaves the earlier icon and text in place.
        /// </summary>
        void SetAlarmState()
        {
            if (!m_Disposed)
            {
                // Alert state
                if (m_Server.Monitoring.AlertState == CpsSdk.Monitoring.AlertsState.Disabled)
                {
                    u_AlarmIconLabel.Image =
                        Obrotro.CMI.DWExtension.DWIconLibrary.GetSmallImage(
                        Obrotro.CMI.DWExtension.DWIconLibrary.IconId.NOTMONITORING_STATE, Obrotro.WinFormsControls.ObrotroColors.LowResColorMode);
                    u_AlarmTextLabel.UText = Localisation.LocalisedString.Load("$RollOverAlarmStopped");
                    u_TextBox.UText = Localisation.LocalisedString.Load("$RollOverAlarmStoppedMessage");
                }
                else if (m_Server.Monitoring.AlertState == CpsSdk.Monitoring.AlertsState.Snoozed)
                {
                    // The snooze end is converted to local time and formatted with the "F"
                    // pattern, full date and long time, before being put into the message.
                    string endOfSnoozeTime = m_Server.Monitoring.EndOfSnoozeTime.ToLocalTime().ToString("F");
                    u_AlarmIconLabel.Image =
                        Obrotro.CMI.DWExtension.DWIconLibrary.GetSmallImage(
                        Obrotro.CMI.DWExtension.DWIconLibrary.IconId.SNOOZED_STATE, Obrotro.WinFormsControls.ObrotroColors.LowResColorMode);
                    u_AlarmTextLabel.UText = Localisation.LocalisedString.Load("$RollOverAlarmSnoozed");
                    u_TextBox.UText = Localisation.LocalisedString.Load("$RollOverAlarmSnoozedMessage", new object[] { endOfSnoozeTime });
                }
                else
                {
                    switch (m_Server.AlarmState)
                    {
                        case Obrotro.CMI.CmiInterface.AlarmState.Ok:
                            u_AlarmIconLabel.Image =
                                Obrotro.CMI.DWExtension.DWIconLibrary.GetSmallImage(
                                    Obrotro.CMI.DWExtension.DWIconLibrary.IconId.GREEN_STATE, Obrotro.WinFormsControls.ObrotroColors.LowResColorMode);
                            u_AlarmTextLabel.UText = Localisation.LocalisedString.Load("$RollOverAlarmGreen");
                            u_TextBox.UText = Localisation.LocalisedString.Load("$RollOverAlarmGreenMessage");
                            break;
                        case Obrotro.CMI.CmiInterface.AlarmState.Warning:
                            u_AlarmIconLabel.Image =
                                Obrotro.CMI.DWExtension.DWIconLibrary.GetSmallImage(
                                    Obrotro.CMI.DWExtension.DWIconLibrary.IconId.YELLOW_STATE, Obrotro.WinFormsControls.ObrotroColors.LowResColorMode);
                            u_AlarmTextLabel.UText = Localisation.LocalisedString.Load("$RollOverAlarmYellow");
                            u_TextBox.UText = Localisation.LocalisedString.Load("$RollOverAlarmYellowMessage");
                            break;
                        case Obrotro.CMI.CmiInterface.AlarmState.Error:
                            u_AlarmIconLabel.Image =
                                Obrotro.CMI.DWExtension.DWIconLibrary.GetSmallImage(
                                    Obrotro.CMI.DWExtension.DWIconLibrary.IconId.RED_STATE, Obrotro.WinFormsControls.ObrotroColors.LowResColorMode);
                            u_AlarmTextLabel.UText = Localisation.LocalisedString.Load("$RollOverAlarmRed");
                            u_TextBox.UText = Localisation.LocalisedString.Load("$RollOverAlarmRedMessage");
                            break;
                        case Obrotro.CMI.CmiInterface.AlarmState.Unreachable:
                            u_AlarmIconLabel.Image =
                                Obrotro.CMI.DWExtension.DWIconLibrary.GetSmallImage(
                                    Obrotro.CMI.DWExtension.DWIconLibrary.IconId.UNREACHABLE, Obrotro.WinFormsControls.ObrotroColors.LowResColorMode);
                            u_AlarmTextLabel.UText = Localisation.LocalisedString.Load("$RollOverAlarmUnreachable");
                            u_TextBox.UText = Localisation.LocalisedString.Load("$RollOverAlarmUnreachableMessage");
                            break;
                    }
                }

                // Update ToolTips
                if (m_ToolTip != null)
                {
                    // The alarm icon shares the title label's text as its tooltip.
                    m_ToolTip.SetToolTip(u_TextBox, u_TextBox.Text);
                    m_ToolTip.SetToolTip(u_AlarmTextLabel, u_AlarmTextLabel.Text);
                    m_ToolTip.SetToolTip(u_AlarmIconLabel, u_AlarmTextLabel.Text);
                }
            }
        }

        #endregion

    }

    #endregion
}
#endregion Namespace
