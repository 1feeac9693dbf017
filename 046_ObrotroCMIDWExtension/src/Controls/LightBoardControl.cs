/*
 * Shows a server's metric counters as icons in a CmoExplorer view, fed by a
 * ServerLightBoardManager reader and by the server's AlarmChanged event. Both event sources go
 * through receivers that marshal onto the UI thread before MetricsChanged or AlarmStateChanged
 * runs. A full metric set replaces the view's items, while a partial set only copies new alarm
 * states onto matching items already shown. When the alarm state enters ServerUpOrDown the reader
 * is stopped and a Down item is shown. When it leaves that state a Connecting item is shown and a
 * repeating 30-second timer recreates the reader until valid metrics arrive. m_Disposed is shared
 * by every handler so callbacks after Dispose do nothing.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Obrotro.CMI.CmiLib.CustomControls.CmiExplorer;
using CmiInterface=Obrotro.CMI.CmiInterface;
using Obrotro.CMI.DWExtension.WMI;
using Obrotro.CMI.DWExtension.CmoTypes.Server;
using Obrotro.CMI.DWExtension.Types;
using LightBoardCmo = Obrotro.CMI.DWExtension.CmoTypes.Server.LightBoard.Cmo;

namespace Obrotro.CMI.DWExtension.Controls
{
    /// <summary>
    /// Provides a light board control to display system metrics for a server
    /// </summary>
    public class LightBoardControl : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Milliseconds between reconnect attempts after the server comes back (30000 ms = 30 s).
        /// </summary>
        private const int c_ServerUpDelayInterval = 30000;

        private Obrotro.CMI.DWExtension.CmoTypes.Server.Cmo                                   m_Server;
        private Obrotro.CMI.CmiLib.CustomControls.CmiExplorer.CmoExplorer                    u_CmoExplorer;
        private DWCmiExtension                                                              m_Extension;
        /// <summary>
        /// Runs only while reconnecting; started in AlarmStateChanged and stopped by valid metrics,
        /// a new server-down state or Dispose.
        /// </summary>
        private System.Timers.Timer                                                         m_Timer;
        private bool                                                                        m_Disposed;
        /// <summary>
        /// This flag and the next one record which link has keyboard focus, so ProcessKeyPreview
        /// knows which link Enter or Space should activate.
        /// </summary>
        private bool                                                                        u_monProfileTopLevelLinkHasFocus;
        private bool                                                                        u_monProfileLinkHasFocus;
        /// <summary>
        /// Replaced on every reconnect attempt and set to null when a reader is stopped without a
        /// replacement, so every use checks for null first.
        /// </summary>
        private Obrotro.CMI.DWExtension.WMI.ServerLightBoardManager                          m_LightBoardWMIReader;
        /// <summary>
        /// True from the moment the server comes back until the first valid metrics arrive; while
        /// true, a non-valid metrics state stops the reader instead of showing an error item.
        /// </summary>
        private bool                                                                        m_ReconnectingAfterServerUp;

        private delegate void MetricsChangedDelegate(MetricsChangedEventArgs e);
        private delegate void AlarmStateChangedDelegate(CmiInterface.AlarmState previous, CmiInterface.AlarmState current);

        private System.Windows.Forms.Panel u_northPanel;
        private System.Windows.Forms.LinkLabel u_monProfileTopLevelLink;
        private System.Windows.Forms.LinkLabel u_monProfileLink;
        private System.ComponentModel.IContainer components;

        //prevent anyone from calling the default (no-argument) constructor
        private LightBoardControl()
        {
            //Default No-Argument constructor must be here so the designer can create
            //this dialog
            InitializeComponent();
        }

        /// <summary>
        /// Chains to this() so the designer controls exist before the link text is set; the reader
        /// is built here but started only in the Load handler.
        /// </summary>
        public LightBoardControl(DWCmiExtension extension, Obrotro.CMI.DWExtension.CmoTypes.Server.Cmo server) : this()
        {
            // The control itself takes no focus, so keyboard focus goes to its child links.
            this.SetStyle(ControlStyles.Selectable, false);

            m_Extension = extension;
            m_Server = server;
                        
            //instantiate the wmi reader manually to avoid a 'slow tree load' described in the header of the algorihtm
            //the ServerLightBoardManager is based on the ServerMetricsManager but doesn't support the monitoring state mechanism yet
            m_LightBoardWMIReader = new ServerLightBoardManager(server.Name);

            m_Timer = new System.Timers.Timer();
            m_Timer.Interval = c_ServerUpDelayInterval;
            // AutoReset keeps the timer firing every 30 s, so a failed reconnect is retried until
            // something calls Stop.
            m_Timer.AutoReset = true;         
            m_Timer.Elapsed += new System.Timers.ElapsedEventHandler(OnTimedEvent);
            // Raises Elapsed on the control's thread, so OnTimedEvent can touch the reader and
            // view directly.
            m_Timer.SynchronizingObject = this;

            // Focus handlers are hooked only when a profile exists; otherwise the panel is hidden
            // and both focus flags stay false, so key presses never trigger a click.
            if (server.AssociatedProfileCmo != null)
            {
                u_monProfileLink.Text = server.AssociatedProfileCmo.Name;
                // The link area spans the whole profile name, so any part of it can be clicked.
                u_monProfileLink.LinkArea = new LinkArea(0, u_monProfileLink.Text.Length);
                u_monProfileLink.GotFocus += new EventHandler(GotFocus);
                u_monProfileTopLevelLink.GotFocus += new EventHandler(GotFocus);
                u_monProfileLink.LostFocus += new EventHandler(LostFocus);
                u_monProfileTopLevelLink.LostFocus += new EventHandler(LostFocus);
            }
            else
            {
                u_northPanel.Visible = false;
            }
        }

        private void GotFocus(object sender, EventArgs args)
        {
            if ((sender).Equals(u_monProfileLink))
            {
                u_monProfileLinkHasFocus = true;
            }
            else if ((sender).Equals(u_monProfileTopLevelLink))
            {
                u_monProfileTopLevelLinkHasFocus = true;
            }
        }

        private void LostFocus(object sender, EventArgs args)
        {
            if ((sender).Equals(u_monProfileLink))
            {
                u_monProfileLinkHasFocus = false;
            }
            else if ((sender).Equals(u_monProfileTopLevelLink))
            {
                u_monProfileTopLevelLinkHasFocus = false;
            }
        }

        /// <summary>
        /// WParam carries the virtual key code: 13 is Enter and 32 is Space, which activate
        /// whichever profile link has focus.
        /// </summary>
        protected override bool ProcessKeyPreview(ref Message m)
        {

            int keyValue = m.WParam.ToInt32();
            if ((keyValue == 13) || (keyValue == 32))
            {
                if (u_monProfileTopLevelLinkHasFocus)
                {
                    // The click handlers ignore their arguments, so nulls can be passed here.
                    u_monProfileTopLevelLink_LinkClicked(null, null);
                }
                else if (u_monProfileLinkHasFocus)
                {
                    u_monProfileLink_LinkClicked(null, null);
                }
            }

            // The base call still runs, so normal key handling continues after a link is
            // activated.
            return base.ProcessKeyPreview(ref m);
        }

        protected override void Dispose( bool disposing )
        {
            if (!m_Disposed)
            {
                // Set first so BeginInvoke callbacks and timer ticks that are already queued see
                // it and return without touching the view.
                m_Disposed = true;

                if (m_Timer != null && m_Timer.Enabled)
                {
                    m_Timer.Stop();
                }
                
                if (m_Server != null)
                {
                    // A new delegate over the same target and method compares equal to the one
                    // added in Load, so this removes that subscription.
                    m_Server.AlarmChanged -= new Cmo.AlarmChangedEventHandler(AlarmStateEventReceiver);
                }
                if (m_LightBoardWMIReader != null)
                {
                    m_LightBoardWMIReader.StopMetricReader(new ServerLightBoardManager.MetricsChangedEventHandler(MetricsChangedEventReceiver));
                }
            }

            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            
            base.Dispose(disposing);
        }


        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Obrotro.CMI.DWExtension.Controls.LightBoardControl));
            this.u_CmoExplorer = new Obrotro.CMI.CmiLib.CustomControls.CmiExplorer.CmoExplorer();
            this.u_northPanel = new System.Windows.Forms.Panel();
            this.u_monProfileLink = new System.Windows.Forms.LinkLabel();
            this.u_monProfileTopLevelLink = new System.Windows.Forms.LinkLabel();
            this.u_northPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_CmoExplorer
            // 
            this.u_CmoExplorer.AllowDrop = true;
            this.u_CmoExplorer.AutoArrangeOnDisplay = true;
            this.u_CmoExplorer.AutoSort = false;
            this.u_CmoExplorer.CanBeDeleted = false;
            this.u_CmoExplorer.CanBePrinted = false;
            this.u_CmoExplorer.CanBeRefreshed = false;
            this.u_CmoExplorer.CanCopy = true;
            this.u_CmoExplorer.CmoExplorerViewType = Obrotro.CMI.CmiInterface.ICmoExplorerView.CmoExplorerViewItemsOnly;
            resources.ApplyResources(this.u_CmoExplorer, "u_CmoExplorer");
            this.u_CmoExplorer.DrawCustomFocusRectangle = false;
            this.u_CmoExplorer.ExplorerGraphicalViewBackgroundImageOrigin = new System.Drawing.Point(0, 0);
            this.u_CmoExplorer.ExplorerGraphicalViewBackgroundImagePath = null;
            this.u_CmoExplorer.ExplorerGraphicalViewIconSize = Obrotro.CMI.CmiInterface.ExplorerGraphicalViewIconSize.Large;
            this.u_CmoExplorer.ExplorerGraphicalViewShowCustomControls = true;
            this.u_CmoExplorer.ExplorerGraphicalViewShowLabels = true;
            this.u_CmoExplorer.ExplorerViewType = Obrotro.CMI.CmiInterface.ExplorerView.LargeIcons;
            this.u_CmoExplorer.Name = "u_CmoExplorer";
            this.u_CmoExplorer.ToolTip = null;
            // 
            // u_northPanel
            // 
            this.u_northPanel.Controls.Add(this.u_monProfileLink);
            this.u_northPanel.Controls.Add(this.u_monProfileTopLevelLink);
            resources.ApplyResources(this.u_northPanel, "u_northPanel");
            this.u_northPanel.Name = "u_northPanel";
            // 
            // u_monProfileLink
            // 
            this.u_monProfileLink.ActiveLinkColor = System.Drawing.SystemColors.HotTrack;
            resources.ApplyResources(this.u_monProfileLink, "u_monProfileLink");
            this.u_monProfileLink.LinkColor = System.Drawing.SystemColors.HotTrack;
            this.u_monProfileLink.Name = "u_monProfileLink";
            this.u_monProfileLink.TabStop = true;
            this.u_monProfileLink.VisitedLinkColor = System.Drawing.SystemColors.HotTrack;
            this.u_monProfileLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.u_monProfileLink_LinkClicked);
            // 
            // u_monProfileTopLevelLink
            // 
            this.u_monProfileTopLevelLink.ActiveLinkColor = System.Drawing.SystemColors.HotTrack;
            resources.ApplyResources(this.u_monProfileTopLevelLink, "u_monProfileTopLevelLink");
            this.u_monProfileTopLevelLink.LinkColor = System.Drawing.SystemColors.HotTrack;
            this.u_monProfileTopLevelLink.Name = "u_monProfileTopLevelLink";
            this.u_monProfileTopLevelLink.TabStop = true;
            this.u_monProfileTopLevelLink.VisitedLinkColor = System.Drawing.SystemColors.HotTrack;
            this.u_monProfileTopLevelLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.u_monProfileTopLevelLink_LinkClicked);
            // 
            // LightBoardControl
            // 
            resources.ApplyResources(this, "$this");
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.u_CmoExplorer);
            this.Controls.Add(this.u_northPanel);
            this.Name = "LightBoardControl";
            this.Load += new System.EventHandler(this.LightBoardControl_Load);
            this.u_northPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Called by the reader; BeginInvoke queues MetricsChanged on the UI thread without making
        /// the caller wait for it.
        /// </summary>
        private void MetricsChangedEventReceiver(object sender, MetricsChangedEventArgs e)
        {
            if (this.InvokeRequired)
            {
                BeginInvoke(new MetricsChangedDelegate(MetricsChanged), new Object[] { e });
            }
            else
            {
                MetricsChanged(e);
            }
        }

        /// <summary>
        /// Subscribed to m_Server.AlarmChanged in the Load handler; unpacks the previous and
        /// current states before marshalling them to AlarmStateChanged.
        /// </summary>
        public void AlarmStateEventReceiver(object sender, AlarmStateChangedEventArgs e)
        {
            if (this.InvokeRequired)
            {
                BeginInvoke(new AlarmStateChangedDelegate(AlarmStateChanged), new Object[] { e.Previous, e.Current });
            }
            else
            {
                AlarmStateChanged(e.Previous, e.Current);
            }
        }

        /// <summary>
        /// Replaces the light-board contents with the metric cmos in the passed MetricsChangedEventArgs.
        /// 
        /// The algorithm below is to avoid a 'slow tree load' which occurs when a CmoTreeNode is selected in the client.
        /// The tree load was found also to be slow when a CMO was seleced in the Workload CMO Explorer.
        /// 
        /// To avoid creating a new CMO-explorer instance on each light board, the existing light board BackendCmoDataAccessLayer is 
        /// updated. This isn't sufficient however, as the Explorer view has to be refreshed with either CmoExplorerItemAdd or 
        /// CmoExplorerItemRemove calls to inform the Explorer of the change.
        /// </summary>
        private void MetricsChanged(MetricsChangedEventArgs e)
        {
            try
            {
                if (!m_Disposed)
                {
                    if (e.State == WMIBase.State.MetricsValid)
                    {
                        // The first valid metrics after the server came back end the retry loop.
                        if (m_ReconnectingAfterServerUp)
                        {
                            m_ReconnectingAfterServerUp = false;
                            m_Timer.Stop();
                        }

                        // A full set rebuilds the view: each counter becomes a Metric.Cmo tied to
                        // m_Server, wrapped in an explorer item, so 3 counters give 3 items that
                        // replace what was shown, including a Connecting item.
                        if (e.FullSet)
                        {
                            if (e.Metrics.Count > 0)
                            {
                                //full cmo added collection
                                ArrayList cmoExplorerItems = new ArrayList(e.Metrics.Count);
                                foreach (MetricCounterState counter in e.Metrics)
                                {
                                    Obrotro.CMI.DWExtension.CmoTypes.Server.Metric.Cmo cmo = new Obrotro.CMI.DWExtension.CmoTypes.Server.Metric.Cmo(counter, m_Server);
                                    CmoExplorerItem cmoExplorerItem = new CmoExplorerItem(cmo, m_Extension.Framework);
                                    cmoExplorerItems.Add(cmoExplorerItem);
                                }

                                u_CmoExplorer.LoadViewWithCmoExplorerItems(cmoExplorerItems);
                            }
                            else
                            {
                                //clear cmo existing cmos from the list
                                u_CmoExplorer.BeginUpdate();
                                // An empty full set leaves the view blank.
                                u_CmoExplorer.Items.Clear();
                                u_CmoExplorer.EndUpdate();
                            }
                            // Clears the wait cursor set in Load or when the server came back.
                            Cursor = Cursors.Default;
                        }
                        else
                        {
                            //Build up a collection of Cmos that have had notifiable changes
                            //e.g. alarm states. For these Cmos, post directly to the explorer
                            //and bypass the BackendCmoDataAccessLayer
                            //Do this in a single Post for peformance reasons
                            CmiInterface.CollectionOfICmo changedCmos = new CmiInterface.CollectionOfICmo();
                            // Partial set: for each counter, the items are scanned for one whose
                            // metric CounterEquals it; counters without a match are ignored and
                            // the work grows with counters times items.
                            foreach (MetricCounterState counter in e.Metrics)
                            {
                                foreach (CmiLib.CustomControls.Explorer.ExplorerItem explorerItem in u_CmoExplorer.Items)
                                {
                                    // The cast expects every item to be a CmoExplorerItem; a
                                    // failure is swallowed by the catch below.
                                    CmoExplorerItem cmoExplorerItem = (CmoExplorerItem)explorerItem;
                                    // Items whose first CMO is not a metric, such as a light-board
                                    // status item, give null and are skipped.
                                    Obrotro.CMI.DWExtension.CmoTypes.Server.Metric.Cmo cmo = cmoExplorerItem.CMOs[0] as Obrotro.CMI.DWExtension.CmoTypes.Server.Metric.Cmo;
                                    if (cmo != null)
                                    {
                                        if (cmo.Metric.CounterEquals(counter))
                                        {
                                            cmo.Metric.MetricAlarm.State = counter.MetricAlarm.State;
                                            changedCmos.Add(cmo);
                                            // Stops at the first match, so each counter updates at
                                            // most one item.
                                            break;
                                        }
                                    }
                                }
                            }

                            // Nothing is posted to the explorer when no counter matched.
                            if (changedCmos.Count > 0)
                            {
                                //e.sourcecmos are existing cmos
                                u_CmoExplorer.BeginUpdate();
                                // Existing CMOs are passed with a Refresh flag; Sort follows
                                // because this notification path does not sort.
                                u_CmoExplorer.OnCmosChanged(changedCmos, CmiInterface.NotificationFlags.Refresh);
                                //this algorithm also need to sort, since the eventhandler used in the OnCmosChanged call 
                                //is not the one that does the sorting at the "root.Post"  CmoExplorerItemAdd/CmoExplorerItemRemove call(s).
                                u_CmoExplorer.Sort();
                                u_CmoExplorer.EndUpdate();
                            }
                        }
                    }
                    else
                    {
                        // During a reconnect a non-valid state means the server is not ready yet:
                        // the reader is dropped and the still-running timer creates a new one on
                        // its next tick.
                        if (m_ReconnectingAfterServerUp)
                        {
                            //a server-down target will return state of waiting for metrics
                            m_LightBoardWMIReader.StopMetricReader(new ServerLightBoardManager.MetricsChangedEventHandler(this.MetricsChangedEventReceiver));
                            // Null here keeps OnTimedEvent from stopping this reader a second
                            // time.
                            m_LightBoardWMIReader = null;
                        }
                        else
                        {
                            Cursor = Cursors.Default;
                            String sourceExtensionText;
                            String descriptionText;
                            // Turns the state, error code and exception text into the two strings
                            // shown on the error item.
                            WMIBase.StateMessage(e.State, e.ErrorCode, e.ExceptionMessage, m_Server.Name, out sourceExtensionText, out descriptionText);
                            // Newlines become spaces so both texts display on one line.
                            sourceExtensionText = sourceExtensionText.Replace(Environment.NewLine, " ");
                            descriptionText = descriptionText.Replace(Environment.NewLine, " ");
                            AddLightBoardCmo(new LightBoardCmo(m_Server, sourceExtensionText, descriptionText));
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Any exception is swallowed here; the cursor is reset so a wait cursor does not
                // stay on.
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Entering ServerUpOrDown stops retries and the reader and shows a Down item; leaving it
        /// shows Connecting and starts the retry timer; any other transition changes nothing.
        /// </summary>
        private void AlarmStateChanged(CmiInterface.AlarmState previous, CmiInterface.AlarmState current)
        {
            try
            {
                if (!m_Disposed)
                {
                    if (current == CmiInterface.AlarmState.ServerUpOrDown)
                    {
                        m_ReconnectingAfterServerUp = false;
                        Cursor = Cursors.Default;
                        if (m_Timer.Enabled)
                        {
                            m_Timer.Stop();
                        }
                        if (m_LightBoardWMIReader != null)
                        {
                            m_LightBoardWMIReader.StopMetricReader(new ServerLightBoardManager.MetricsChangedEventHandler(this.MetricsChangedEventReceiver));
                            // Null here makes the first timer tick start a fresh reader without
                            // stopping one first.
                            m_LightBoardWMIReader = null;
                        }

                        AddLightBoardCmo(new LightBoardCmo(m_Server, LightBoardCmo.LightBoardServerState.Down));
                    }
                    else if (previous == CmiInterface.AlarmState.ServerUpOrDown)
                    {
                        AddLightBoardCmo(new LightBoardCmo(m_Server, LightBoardCmo.LightBoardServerState.Connecting));
                        Cursor = Cursors.WaitCursor;

                        m_ReconnectingAfterServerUp = true;
                        // The reader is null at this point, so no metrics arrive until the first
                        // tick, 30 s later.
                        m_Timer.Start();
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Each tick while reconnecting stops any current reader and starts a new one for the same
        /// server name.
        /// </summary>
        private void OnTimedEvent(object source, System.Timers.ElapsedEventArgs e)
        {
            if (!m_Disposed)
            {
                if (m_ReconnectingAfterServerUp)
                {
                    if (m_LightBoardWMIReader != null)
                    {
                        // Stopping first detaches the old reader's callback before the reference
                        // is replaced.
                        m_LightBoardWMIReader.StopMetricReader(new ServerLightBoardManager.MetricsChangedEventHandler(MetricsChangedEventReceiver));
                    }
                    m_LightBoardWMIReader = new ServerLightBoardManager(this.m_Server.Name);
                    m_LightBoardWMIReader.StartMetricReader(new ServerLightBoardManager.MetricsChangedEventHandler(MetricsChangedEventReceiver));
                }
            }
        }

        /// <summary>
        /// Wraps one status CMO in an explorer item and loads it through the same call
        /// MetricsChanged uses for a full set.
        /// </summary>
        private void AddLightBoardCmo(LightBoardCmo cmo)
        {
            ArrayList cmos = new ArrayList(1);
            cmos.Add(new CmoExplorerItem(cmo, m_Extension.Framework));

            u_CmoExplorer.BeginUpdate();
            u_CmoExplorer.LoadViewWithCmoExplorerItems(cmos);
            u_CmoExplorer.EndUpdate();
        }

        /// <summary>
        /// Started here rather than in the constructor because BeginInvoke in the receivers needs
        /// the window handle, which exists by the time Load runs.
        /// </summary>
        private void LightBoardControl_Load(object sender, System.EventArgs e)
        {
            //insert a connecting icon
            AddLightBoardCmo(new LightBoardCmo(m_Server, LightBoardCmo.LightBoardServerState.Connecting));

            //start a thread to get the metrics of the various metrics counters
            m_LightBoardWMIReader.StartMetricReader(new ServerLightBoardManager.MetricsChangedEventHandler(MetricsChangedEventReceiver));
            // Removed again in Dispose.
            m_Server.AlarmChanged += new Cmo.AlarmChangedEventHandler(AlarmStateEventReceiver);

            Cursor = Cursors.WaitCursor;
        }

        private void u_monProfileTopLevelLink_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            // Opens the top-level monitoring profile folder of the server's farm.
            m_Server.FarmCmo.DiscoveredObjectsLookup.TopLevelMonitoringProfileFolderCmo.NavigateToCmo();
        }

        private void u_monProfileLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Reached only when AssociatedProfileCmo is non-null, because the link panel is hidden
            // otherwise.
            m_Server.AssociatedProfileCmo.NavigateToCmo();
        }

        public override System.Windows.Forms.Cursor Cursor
        {
            get
            {
                return base.Cursor;
            }
            set
            {
                base.Cursor = value;
                // Passes the cursor to the explorer as well, so a wait cursor also shows over the
                // explorer.
                u_CmoExplorer.Cursor = value;
            }
        }
    }
}
