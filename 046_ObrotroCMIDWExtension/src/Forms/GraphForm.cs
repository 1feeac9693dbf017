/*
 * Shows a metric graph window for one server metric, loads its history, then keeps adding live
 * points until the window closes. Newer servers get a monitor whose updates are queued on a
 * background worker while historic data is fetched. Queued updates newer than the last historic
 * point are merged in, then later updates go straight to the chart. Older servers get a one-shot
 * historical query with a callback. Every data, error and time zone result is marshalled onto the
 * UI thread with BeginInvoke and ignored once m_FormClosing is set, while the menus mirror the
 * chart container's toolbar state in both directions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;

using Obrotro.CMI.ReportCentre.Globalisation;
using Obrotro.CMI.DWExtension.CmoTypes.Server.Metric;
using Obrotro.CMI.DWExtension.CmoTypes.Server;
using Obrotro.CMI.DWExtension.Controls;
using Obrotro.CMI.DWExtension.Localisation;
using Obrotro.CMI.DWExtension.WMI;

using Obrotro.CpsSdk.Monitoring;

using MetricCmo = Obrotro.CMI.DWExtension.CmoTypes.Server.Metric.Cmo;

namespace Obrotro.CMI.DWExtension.Forms
{
    /// <summary>
    /// Implements the behaviour for the Metric Graph window
    /// </summary>
    internal class GraphForm : System.Windows.Forms.Form
    {
        #region Constructors

        /// <summary>
        /// Only builds the designer controls; the public constructor chains to it through this()
        /// before wiring the extension and metric.
        /// </summary>
        private GraphForm()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        /// <summary>
        /// Create a graph form and then display it. This should be the way GraphForm is wrapped for external call.
        /// As the underlining requirement needs a metric dialog appear as a modal dialog even if invoked by
        /// another modal dialog, so we have to create a new messaging loop inside, when closed, we need to quit
        /// the loop accordingly.
        /// By using this way to create and display, we can isolate that.
        /// </summary>
        /// <param name="extension">main.</param>
        /// <param name="metricCmo">metric CMO.</param>
        public static void CreateAndShowModelessDialog(DWCmiExtension extension, MetricCmo metricCmo)
        {
            // Application.Run starts a message loop for this form on the calling thread and does
            // not return until the form closes.
            GraphForm form = new GraphForm(extension, metricCmo);
            // here we make modal dialog as modeless both by user interface and by programme logic.
            Application.Run(form);  
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="extension">extension</param>
        /// <param name="metricCmo">metricCmo</param>
        public GraphForm(DWCmiExtension extension, MetricCmo metricCmo): this()
        {
            m_Extension = extension;
            // The container needs the framework before anything else is configured on it.
            u_ChartContainer.Framework = extension.Framework;
            m_MetricCmo = metricCmo;

            // When the container has no report generator, both the snapshot item and the time zone
            // submenu are hidden, not just disabled.
            if (!u_ChartContainer.ReportGeneratorVisible)
            {
                RemoveSnapshotFunction();
            }

            // Snapshot starts enabled only if the container already holds a remote time zone;
            // ReportGeneratorEnabledChanged can change it later.
            u_SnapshotMenuItem.Enabled = (u_ChartContainer.RemoteTimeZone == null ? false : true);
            u_ChartContainer.ReportGeneratorEnabledChanged += new EventHandler(ReportGeneratorEnabledChanged);

            u_ChartContainer.HideThresholdConfigurationPanels();
        }

        #endregion

        #region Overridden Methods

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Only managed components are released on an explicit dispose; the finaliser path goes
            // straight to the base class.
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GraphForm));
            this.u_MainMenu = new System.Windows.Forms.MainMenu(this.components);
            this.u_ActionMenu = new System.Windows.Forms.MenuItem();
            this.u_CopyMenuItem = new System.Windows.Forms.MenuItem();
            this.u_saveAsCSVMenuItem = new System.Windows.Forms.MenuItem();
            this.menuseperator1 = new System.Windows.Forms.MenuItem();
            this.u_ZoomInMenuItem = new System.Windows.Forms.MenuItem();
            this.u_ZoomOutMenuItem = new System.Windows.Forms.MenuItem();
            this.u_cancelZoom = new System.Windows.Forms.MenuItem();
            this.menuseperator2 = new System.Windows.Forms.MenuItem();
            this.u_PrintPreviewMenuItem = new System.Windows.Forms.MenuItem();
            this.u_PageSetupMenuItem = new System.Windows.Forms.MenuItem();
            this.u_PrintMenuItem = new System.Windows.Forms.MenuItem();
            this.u_SnapshotSeparator = new System.Windows.Forms.MenuItem();
            this.u_SnapshotMenuItem = new System.Windows.Forms.MenuItem();
            this.u_closeSeparator = new System.Windows.Forms.MenuItem();
            this.u_closeMenuItem = new System.Windows.Forms.MenuItem();
            this.u_ViewMenu = new System.Windows.Forms.MenuItem();
            this.u_PointsAndLinesMenuItem = new System.Windows.Forms.MenuItem();
            this.u_ShowPointsMenuItem = new System.Windows.Forms.MenuItem();
            this.u_ShowLinesMenuItem = new System.Windows.Forms.MenuItem();
            this.u_ShowGridMenuItem = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.u_AutoScrollMenuItem = new System.Windows.Forms.MenuItem();
            this.u_ScrollLeftMenuItem = new System.Windows.Forms.MenuItem();
            this.u_ScrollRightMenuItem = new System.Windows.Forms.MenuItem();
            this.u_TimeZoneSeparator = new System.Windows.Forms.MenuItem();
            this.u_TimeZoneSelectionMenuItem = new System.Windows.Forms.MenuItem();
            this.u_LocalTimeZoneMenuItem = new System.Windows.Forms.MenuItem();
            this.u_RemoteTimeZoneMenuItem = new System.Windows.Forms.MenuItem();
            this.u_saveCsvDialog = new System.Windows.Forms.SaveFileDialog();
            this.u_statusBar = new System.Windows.Forms.StatusBar();
            this.u_statusMainInfoPanel = new System.Windows.Forms.StatusBarPanel();
            this.u_SouthPanel = new System.Windows.Forms.Panel();
            this.u_ChartContainer = new Obrotro.CMI.DWExtension.Controls.ChartContainer();
            ((System.ComponentModel.ISupportInitialize)(this.u_statusMainInfoPanel)).BeginInit();
            this.u_SouthPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_MainMenu
            // 
            this.u_MainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                        this.u_ActionMenu,
                                                                                        this.u_ViewMenu});
            // 
            // u_ActionMenu
            // 
            resources.ApplyResources(this.u_ActionMenu, "u_ActionMenu");
            this.u_ActionMenu.Index = 0;
            this.u_ActionMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                          this.u_CopyMenuItem,
                                                                                          this.u_saveAsCSVMenuItem,
                                                                                          this.menuseperator1,
                                                                                          this.u_ZoomInMenuItem,
                                                                                          this.u_ZoomOutMenuItem,
                                                                                          this.u_cancelZoom,
                                                                                          this.menuseperator2,
                                                                                          this.u_PrintPreviewMenuItem,
                                                                                          this.u_PageSetupMenuItem,
                                                                                          this.u_PrintMenuItem,
                                                                                          this.u_SnapshotSeparator,
                                                                                          this.u_SnapshotMenuItem,
                                                                                          this.u_closeSeparator,
                                                                                          this.u_closeMenuItem});
            // 
            // u_CopyMenuItem
            // 
            this.u_CopyMenuItem.Index = 0;
            resources.ApplyResources(this.u_CopyMenuItem, "u_CopyMenuItem");
            this.u_CopyMenuItem.Click += new System.EventHandler(this.u_CopyMenuItem_Click);
            // 
            // u_saveAsCSVMenuItem
            // 
            this.u_saveAsCSVMenuItem.Index = 1;
            resources.ApplyResources(this.u_saveAsCSVMenuItem, "u_saveAsCSVMenuItem");
            this.u_saveAsCSVMenuItem.Click += new System.EventHandler(this.u_saveAsCSVMenuItem_Click);
            // 
            // menuseperator1
            // 
            this.menuseperator1.Index = 2;
            resources.ApplyResources(this.menuseperator1, "menuseperator1");
            // 
            // u_ZoomInMenuItem
            // 
            this.u_ZoomInMenuItem.Checked = true;
            this.u_ZoomInMenuItem.Index = 3;
            this.u_ZoomInMenuItem.RadioCheck = true;
            resources.ApplyResources(this.u_ZoomInMenuItem, "u_ZoomInMenuItem");
            this.u_ZoomInMenuItem.Click += new System.EventHandler(this.u_ZoomInMenuItem_Click);
            // 
            // u_ZoomOutMenuItem
            // 
            this.u_ZoomOutMenuItem.Index = 4;
            this.u_ZoomOutMenuItem.RadioCheck = true;
            resources.ApplyResources(this.u_ZoomOutMenuItem, "u_ZoomOutMenuItem");
            this.u_ZoomOutMenuItem.Click += new System.EventHandler(this.u_ZoomOutMenuItem_Click);
            // 
            // u_cancelZoom
            // 
            this.u_cancelZoom.Index = 5;
            resources.ApplyResources(this.u_cancelZoom, "u_cancelZoom");
            this.u_cancelZoom.Click += new System.EventHandler(this.u_cancelZoom_Click);
            // 
            // menuseperator2
            // 
            this.menuseperator2.Index = 6;
            resources.ApplyResources(this.menuseperator2, "menuseperator2");
            // 
            // u_PrintPreviewMenuItem
            // 
            this.u_PrintPreviewMenuItem.Index = 7;
            resources.ApplyResources(this.u_PrintPreviewMenuItem, "u_PrintPreviewMenuItem");
            this.u_PrintPreviewMenuItem.Click += new System.EventHandler(this.u_PrintPreviewMenuItem_Click);
            // 
            // u_PageSetupMenuItem
            // 
            this.u_PageSetupMenuItem.Index = 8;
            resources.ApplyResources(this.u_PageSetupMenuItem, "u_PageSetupMenuItem");
            this.u_PageSetupMenuItem.Click += new System.EventHandler(this.u_PageSetupMenuItem_Click);
            // 
            // u_PrintMenuItem
            // 
            this.u_PrintMenuItem.Index = 9;
            resources.ApplyResources(this.u_PrintMenuItem, "u_PrintMenuItem");
            this.u_PrintMenuItem.Click += new System.EventHandler(this.u_PrintMenuItem_Click);
            // 
            // u_SnapshotSeparator
            // 
            this.u_SnapshotSeparator.Index = 10;
            resources.ApplyResources(this.u_SnapshotSeparator, "u_SnapshotSeparator");
            // 
            // u_SnapshotMenuItem
            // 
            this.u_SnapshotMenuItem.Index = 11;
            resources.ApplyResources(this.u_SnapshotMenuItem, "u_SnapshotMenuItem");
            this.u_SnapshotMenuItem.Click += new System.EventHandler(this.SnapshotClicked);
            // 
            // u_closeSeparator
            // 
            this.u_closeSeparator.Index = 12;
            resources.ApplyResources(this.u_closeSeparator, "u_closeSeparator");
            // 
            // u_closeMenuItem
            // 
            this.u_closeMenuItem.Index = 13;
            resources.ApplyResources(this.u_closeMenuItem, "u_closeMenuItem");
            this.u_closeMenuItem.Click += new System.EventHandler(this.u_closeMenuItem_Click);
            // 
            // u_ViewMenu
            // 
            resources.ApplyResources(this.u_ViewMenu, "u_ViewMenu");
            this.u_ViewMenu.Index = 1;
            this.u_ViewMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                        this.u_PointsAndLinesMenuItem,
                                                                                        this.u_ShowPointsMenuItem,
                                                                                        this.u_ShowLinesMenuItem,
                                                                                        this.u_ShowGridMenuItem,
                                                                                        this.menuItem2,
                                                                                        this.u_AutoScrollMenuItem,
                                                                                        this.u_ScrollLeftMenuItem,
                                                                                        this.u_ScrollRightMenuItem,
                                                                                        this.u_TimeZoneSeparator,
                                                                                        this.u_TimeZoneSelectionMenuItem});
            // 
            // u_PointsAndLinesMenuItem
            // 
            this.u_PointsAndLinesMenuItem.Checked = true;
            this.u_PointsAndLinesMenuItem.Index = 0;
            this.u_PointsAndLinesMenuItem.RadioCheck = true;
            resources.ApplyResources(this.u_PointsAndLinesMenuItem, "u_PointsAndLinesMenuItem");
            this.u_PointsAndLinesMenuItem.Click += new System.EventHandler(this.u_PointsAndLinesMenuItem_Click);
            // 
            // u_ShowPointsMenuItem
            // 
            this.u_ShowPointsMenuItem.Index = 1;
            this.u_ShowPointsMenuItem.RadioCheck = true;
            resources.ApplyResources(this.u_ShowPointsMenuItem, "u_ShowPointsMenuItem");
            this.u_ShowPointsMenuItem.Click += new System.EventHandler(this.u_ShowPointsMenuItem_Click);
            // 
            // u_ShowLinesMenuItem
            // 
            this.u_ShowLinesMenuItem.Index = 2;
            this.u_ShowLinesMenuItem.RadioCheck = true;
            resources.ApplyResources(this.u_ShowLinesMenuItem, "u_ShowLinesMenuItem");
            this.u_ShowLinesMenuItem.Click += new System.EventHandler(this.u_ShowLinesMenuItem_Click);
            // 
            // u_ShowGridMenuItem
            // 
            this.u_ShowGridMenuItem.Index = 3;
            resources.ApplyResources(this.u_ShowGridMenuItem, "u_ShowGridMenuItem");
            this.u_ShowGridMenuItem.Click += new System.EventHandler(this.u_ShowGridMenuItem_Click);
            // 
            // menuItem2
            // 
            this.menuItem2.Index = 4;
            resources.ApplyResources(this.menuItem2, "menuItem2");
            // 
            // u_AutoScrollMenuItem
            // 
            this.u_AutoScrollMenuItem.Index = 5;
            this.u_AutoScrollMenuItem.RadioCheck = true;
            resources.ApplyResources(this.u_AutoScrollMenuItem, "u_AutoScrollMenuItem");
            this.u_AutoScrollMenuItem.Click += new System.EventHandler(this.u_AutoScrollMenuItem_Click);
            // 
            // u_ScrollLeftMenuItem
            // 
            this.u_ScrollLeftMenuItem.Index = 6;
            resources.ApplyResources(this.u_ScrollLeftMenuItem, "u_ScrollLeftMenuItem");
            this.u_ScrollLeftMenuItem.Click += new System.EventHandler(this.u_ScrollLeftMenuItem_Click);
            // 
            // u_ScrollRightMenuItem
            // 
            this.u_ScrollRightMenuItem.Index = 7;
            resources.ApplyResources(this.u_ScrollRightMenuItem, "u_ScrollRightMenuItem");
            this.u_ScrollRightMenuItem.Click += new System.EventHandler(this.u_ScrollRightMenuItem_Click);
            // 
            // u_TimeZoneSeparator
            // 
            this.u_TimeZoneSeparator.Index = 8;
            resources.ApplyResources(this.u_TimeZoneSeparator, "u_TimeZoneSeparator");
            // 
            // u_TimeZoneSelectionMenuItem
            // 
            this.u_TimeZoneSelectionMenuItem.Index = 9;
            this.u_TimeZoneSelectionMenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                                         this.u_LocalTimeZoneMenuItem,
                                                                                                         this.u_RemoteTimeZoneMenuItem});
            resources.ApplyResources(this.u_TimeZoneSelectionMenuItem, "u_TimeZoneSelectionMenuItem");
            // 
            // u_LocalTimeZoneMenuItem
            // 
            this.u_LocalTimeZoneMenuItem.Checked = true;
            resources.ApplyResources(this.u_LocalTimeZoneMenuItem, "u_LocalTimeZoneMenuItem");
            this.u_LocalTimeZoneMenuItem.Index = 0;
            this.u_LocalTimeZoneMenuItem.RadioCheck = true;
            this.u_LocalTimeZoneMenuItem.Click += new System.EventHandler(this.LocalTimeZoneSelected);
            // 
            // u_RemoteTimeZoneMenuItem
            // 
            resources.ApplyResources(this.u_RemoteTimeZoneMenuItem, "u_RemoteTimeZoneMenuItem");
            this.u_RemoteTimeZoneMenuItem.Index = 1;
            this.u_RemoteTimeZoneMenuItem.RadioCheck = true;
            this.u_RemoteTimeZoneMenuItem.Click += new System.EventHandler(this.RemoteTimeZoneSelected);
            // 
            // u_saveCsvDialog
            // 
            resources.ApplyResources(this.u_saveCsvDialog, "u_saveCsvDialog");
            // 
            // u_statusBar
            // 
            resources.ApplyResources(this.u_statusBar, "u_statusBar");
            this.u_statusBar.Name = "u_statusBar";
            this.u_statusBar.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
                                                                                            this.u_statusMainInfoPanel});
            this.u_statusBar.ShowPanels = true;
            // 
            // u_statusMainInfoPanel
            // 
            resources.ApplyResources(this.u_statusMainInfoPanel, "u_statusMainInfoPanel");
            // 
            // u_SouthPanel
            // 
            this.u_SouthPanel.Controls.Add(this.u_statusBar);
            resources.ApplyResources(this.u_SouthPanel, "u_SouthPanel");
            this.u_SouthPanel.Name = "u_SouthPanel";
            // 
            // u_ChartContainer
            // 
            this.u_ChartContainer.ChartTitle = "";
            resources.ApplyResources(this.u_ChartContainer, "u_ChartContainer");
            this.u_ChartContainer.Name = "u_ChartContainer";
            this.u_ChartContainer.RedThreshold = ((double)(90));
            this.u_ChartContainer.RedThresholdTime = new System.DateTime(2005, 12, 15, 13, 10, 13, 540);
            this.u_ChartContainer.Server = null;
            this.u_ChartContainer.ServerPanelEnabled = false;
            this.u_ChartContainer.ThresholdsPanelEnabled = false;
            this.u_ChartContainer.TimeZoneCoordinates = Obrotro.CMI.DWExtension.Controls.ChartContainer.TimeZone.Local;
            this.u_ChartContainer.YellowThreshold = ((double)(80));
            this.u_ChartContainer.YellowThresholdTime = new System.DateTime(2005, 12, 15, 13, 10, 13, 540);
            this.u_ChartContainer.StatusTextChanged += new Obrotro.CMI.DWExtension.Controls.ChartContainer.StatusTextUpdateHandler(this.u_ChartContainer_StatusTextChanged);
            this.u_ChartContainer.ToolBarButtonStateChanged += new Obrotro.CMI.DWExtension.Controls.ChartContainer.ToolBarButtonStateHandler(this.u_ChartContainer_ToolBarButtonStateChanged);
            this.u_ChartContainer.TimeZoneChanged += new EventHandler(this.ChartTimeZoneChanged);
            // 
            // GraphForm
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.u_ChartContainer);
            this.Controls.Add(this.u_SouthPanel);
            this.Menu = this.u_MainMenu;
            this.Name = "GraphForm";
            this.Load += new System.EventHandler(this.GraphForm_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.GraphForm_FormClosing);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.GraphForm_HelpRequested);
            ((System.ComponentModel.ISupportInitialize)(this.u_statusMainInfoPanel)).EndInit();
            this.u_SouthPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #region Methods

        /// <summary>
        /// Callback handed to MetricGraphManager for older servers; it may arrive on another
        /// thread, so it re-posts itself to the UI thread with the same arguments and returns.
        /// </summary>
        private void SetChartData(Array xAxis, Array yAxis, double yellow, double red, uint settings, 
            WMIBase.State state, uint errorCode, string exceptionMessage)
        {
            if (this.InvokeRequired)
            {
                // BeginInvoke queues the call and returns at once, so the caller's thread is never
                // held waiting on the UI.
                BeginInvoke(new MetricGraphManager.MetricGraphDataReplyDelegate(SetChartData), 
                            new object[]{xAxis, yAxis, yellow, red, settings, state, errorCode, exceptionMessage});
                return;
            }

            // Metric Single Fetch, Multiple Instance (HistoricalMetricBreakdown)
            // If the query for Historical Breakdown completes before user closes window
            if (!m_FormClosing)
            {
                if (state == WMIBase.State.MetricsValid)
                {
                    // A chart needs at least two x values and one y value; for example a reply
                    // with one timestamp shows the no-data message and closes the window.
                    if ((xAxis == null) || (xAxis.Length < 2) || (yAxis == null) || (yAxis.Length < 1))
                    {
                        string message = LocalisedString.Load("$NoGraphDataMessage", 
                                new object[]{m_MetricCmo.Metric.MetricName, m_MetricCmo.Server.Name});
                        
                        ShowErrorDialog(message, "");
                        Close();
                    }
                    else
                    {
                        try
                        {
                            // Loading and showing happen inside the try so that any failure in the
                            // container reports $GraphError with the exception text and closes the
                            // window.
                            u_ChartContainer.LoadChartData(xAxis, yAxis, yellow, red, settings);
                            u_ChartContainer.ShowChart();
                            // Menus are enabled only after a successful load, so actions cannot
                            // run against an empty chart.
                            EnableMenus(true);
                        }
                        catch(Exception e)
                        {
                            string message = LocalisedString.Load("$GraphError");

                            ShowErrorDialog(message, e.Message);
                            Close();
                        }
                    }
                }
                else
                {
                    string message;
                    string details;

                    // Any state other than MetricsValid is turned into a message and details by
                    // WMIBase, then shown and the window closed.
                    WMIBase.StateMessage(state, errorCode, exceptionMessage, m_MetricCmo.Server.Name, out message, out details);
                    ShowErrorDialog(message, details);
                    Close();
                }
            }
        }

        /// <summary>
        /// This implementation is to overcome the compiler error as 
        /// the function can map to "SetChartData(Array xAxis, Array yAxis, double yellow, double red, uint settings, 
        /// WMIBase.State state, uint errorCode, string exceptionMessage)" as well.
        /// </summary>
        /// <param name="col"></param>
        /// <param name="red"></param>
        /// <param name="yellow"></param>
        private void SetChartData(MetricValueCollection col, double yellow, double red)
        {
            // Same marshalling as the array overload, used by the background worker for the
            // monitor-based path.
            if (this.InvokeRequired)
            {
                BeginInvoke(new LoadChartDataDelegate(SetChartData), new object[] { col, yellow, red });
                return;
            }

            // Server Metric Multiple Fetch, Single Instance (MetricValueCollection)
            // If the query for Historical Breakdown completes before user closes window
            if (!m_FormClosing)
            {
                // At least two values are required; with zero or one, the flag is set first so
                // live points still in the UI queue are dropped, then the chart shows the
                // unavailable text and the window closes.
                if (col == null || col.Count < 2)
                {
                    //Indicate error in a graph window
                    m_FormClosing = true;
                    u_ChartContainer.ShowUnavailable(LocalisedString.Load("$ChartUnavailableMessage"));
                    
                    string message = LocalisedString.Load("$NoGraphDataMessage",
                                new object[] { m_MetricCmo.Metric.MetricName, m_MetricCmo.Server.Name });

                    ShowErrorDialog(message, "");
                    Close();
                }
                else
                {
                    try
                    {
                        u_ChartContainer.LoadChartData(col, yellow, red);
                        u_ChartContainer.ShowChart();
                        EnableMenus(true);
                    }
                    catch (Exception e)
                    {
                        // Setting the flag before Close stops any pending SetChartPoint or time
                        // zone callbacks from touching the failed chart.
                        m_FormClosing = true;

                        string message = LocalisedString.Load("$GraphError");

                        ShowErrorDialog(message, e.Message);
                        Close();
                    }
                }
            }
        }
        
        // Metric Continuous Update
        public void SetChartPoint(DateTime utcTime, double data)
        {
            // Live points come from the monitor's update handler, which may not be on the UI
            // thread; each one is posted and handled in order.
            if (this.InvokeRequired)
            {
                BeginInvoke(new ChartContainer.LoadChartPointDelegate(SetChartPoint), new object[] {utcTime, data});
                return;
            }
            
            // if the user is closing window, abort that we are still trying to do more refreshes.
            if (!m_FormClosing)
            {
                u_ChartContainer.LoadChartPoint(utcTime, data);

                // Refresh the server snapshot's max time, as this may have changed
                if (m_ServerSnapshotDialogue != null)
                {
                    // An open snapshot dialogue must not offer a time later than the newest point,
                    // so its upper bound follows each new point.
                    m_ServerSnapshotDialogue.MaxDateTimeGMT = u_ChartContainer.MaxDateTimeGMT;
                }
            }
        }

        private void ShowErrorDialog(string message, string details)
        {
            string caption = LocalisedString.Load("$ErrorCaption");

            // All errors go through the framework's message box with a localised caption, so they
            // look the same as the host's own.
            m_Extension.Framework.ShowErrorMessageBox(message, caption, details);
        }

        /// <summary>
        /// Runs on a thread pool thread because the remote lookup may be slow; the state argument
        /// is ignored.
        /// </summary>
        private void GetRemoteTimeZone(object notUsed)
        {
            TimeZoneInformation remoteTimeZone;
            Obrotro.CMI.DWExtension.Controls.ChartContainer.TimeZone timeZone = Obrotro.CMI.DWExtension.Controls.ChartContainer.TimeZone.Remote;

            try
            {
                // If the lookup throws for any reason, the graph falls back to local time with no
                // remote zone rather than failing.
                remoteTimeZone = TimeZoneInformation.GetRemoteTimeZone(m_MetricCmo.Server.Name);
            }
            catch // Remote TZ not supported or ETech down etc... carry on regardless
            {
                // Assume local time zone
                remoteTimeZone = null;
                timeZone = ChartContainer.TimeZone.Local;
            }

            // Do the setup depending on whether we're on the UI thread or not
            if (u_ChartContainer.InvokeRequired)
            {
                // The result is posted to the container's thread so menu items and container
                // properties are only changed on the UI thread.
                u_ChartContainer.BeginInvoke(
                    new SetTzInUiThreadDelegate(SetTzInUiThread), 
                    new object[] {remoteTimeZone, timeZone});
            }
            else
            {
                SetTzInUiThread(remoteTimeZone, timeZone);
            }
        }

        /// <summary>
        /// Stores the remote zone (null on failure) and switches the chart to the chosen
        /// coordinates; the local and remote menu items are set Enabled only when a remote zone was
        /// obtained.
        /// </summary>
        private void SetTzInUiThread(TimeZoneInformation tz, Obrotro.CMI.DWExtension.Controls.ChartContainer.TimeZone zone)
        {
            if (!m_FormClosing)
            {
                u_ChartContainer.RemoteTimeZone = tz;
                if (zone == ChartContainer.TimeZone.Remote)
                {
                    u_LocalTimeZoneMenuItem.Enabled = true;
                    u_RemoteTimeZoneMenuItem.Enabled = true;
                }
                u_ChartContainer.TimeZoneCoordinates = zone;
            }
        }

        #endregion

        #region Event handlers

        private void GraphForm_Load(object sender, System.EventArgs e)
        {
            // The localised title takes the server name then the metric name, and is reused as the
            // chart title.
            this.Text = LocalisedString.Load("$MetricGraphTitle", 
                                new object[]{m_MetricCmo.Server.Name, m_MetricCmo.Metric.MetricName});

            u_ChartContainer.ChartTitle = this.Text;
            u_ChartContainer.Server = m_MetricCmo.Server;
            // The loading text stays until SetChartData shows the chart or the unavailable text.
            u_ChartContainer.ShowLoading(LocalisedString.Load("$LoadingChartMessage"));
            // Servers at or above this version use the SDK metric monitor; others use the
            // historical query in MetricGraphManager.
            if (m_MetricCmo.Server.CpsServerVersion >= CpsVersion.Ohio)
            {
                // get ServerMetricMonitor from the SDK first. 
                // Need to start this first so we don't miss any updates while querying the historical data
                try
                {
                    // The monitor is obtained before any history is queried so the worker can
                    // subscribe and start it first and no update between the two is lost.
                    m_ServerMetricMonitor = m_MetricCmo.Server.SdkObject.Monitoring.GetMetricMonitor(
                        new MetricId(m_MetricCmo.Metric.Object,
                            m_MetricCmo.Metric.Counter, m_MetricCmo.Metric.Instance));
                }
                catch (Exception ex)
                {
                    // Failure to get a monitor is passed to the SDK error handler and the window
                    // closes without starting the worker.
                    m_Extension.SDKErrorHandler.HandleSdkException(ex);
                    Close();
                    return;
                }
                
                // Execute in the background so we don't tie up UI thread

                m_historicDataBgw = new BackgroundWorker();
                m_historicDataBgw.DoWork += new DoWorkEventHandler(m_historicDataBgw_DoWork);
                // Historic data and the merge run on the worker so the UI thread stays free while
                // the window is loading.
                m_historicDataBgw.RunWorkerAsync();
                
            }
            else
            {
                // The other metric graphs query historical data differently from the standard once a second refresh
                MetricGraphManager m = new MetricGraphManager(m_MetricCmo.Server.Name);
                // The reply arrives later through SetChartData; nothing else here waits for it.
                m.GetHistoricalMetricData(m_MetricCmo.Metric, new MetricGraphManager.MetricGraphDataReplyDelegate(SetChartData));
            }

            // The remote time zone lookup is started for both server kinds.
            ThreadPool.QueueUserWorkItem(new WaitCallback(GetRemoteTimeZone));
        }

        /// <summary>
        /// Handles each monitor update; the monitor object is the lock shared with the worker, so
        /// the choice between queueing and drawing cannot interleave with the merge.
        /// </summary>
        private void m_ServerMetricMonitor_OnServerMetricUpdate(object sender, ServerMetricUpdateEventArgs e)
        {
            if (m_ServerMetricMonitor != null)
            {
                lock (m_ServerMetricMonitor)
                {
                    // Until the worker has loaded history, updates are only queued; the worker
                    // merges them after the query returns.
                    if (!m_receivedHistoricData)
                    {
                        m_metricUpdates.Enqueue(e.MetricValue);
                    }
                    else
                    {
                        MetricValue val = e.MetricValue;
                        // After history is loaded, each update becomes one chart point through the
                        // marshalling in SetChartPoint.
                        SetChartPoint(val.UtcTime, val.Value);
                    }
                }
            }
        }

        public void EnableMenus(bool enable)
        {
            // Toggles both top-level menus together; they stay disabled until data loads.
            u_ActionMenu.Enabled = enable;
            u_ViewMenu.Enabled = enable;
        }

        private void u_CopyMenuItem_Click(object sender, System.EventArgs e)
        {
            u_ChartContainer.HandleAction(ChartContainer.ToolBarButtons.Copy);
        }

        private void u_ZoomInMenuItem_Click(object sender, System.EventArgs e)
        {
            // Zoom in and zoom out act as a radio pair: for example, with zoom in checked, a click
            // unchecks it and checks zoom out before the container is toggled.
            u_ZoomInMenuItem.Checked = !u_ZoomInMenuItem.Checked;
            u_ZoomOutMenuItem.Checked = !u_ZoomInMenuItem.Checked;
            u_ChartContainer.ToggleZoomInState();
        }

        private void u_ZoomOutMenuItem_Click(object sender, System.EventArgs e)
        {
            // Mirror of the zoom in handler with the roles swapped.
            u_ZoomOutMenuItem.Checked = !u_ZoomOutMenuItem.Checked;
            u_ZoomInMenuItem.Checked = !u_ZoomOutMenuItem.Checked;
            u_ChartContainer.ToggleZoomOutState();
        }

        private void u_cancelZoom_Click(object sender, System.EventArgs e)
        {
            u_ChartContainer.HandleAction(ChartContainer.ToolBarButtons.RestoreScale);
        }

        private void u_PageSetupMenuItem_Click(object sender, System.EventArgs e)
        {
            u_ChartContainer.HandleAction(ChartContainer.ToolBarButtons.PageSetUp);
        }

        private void u_PrintMenuItem_Click(object sender, System.EventArgs e)
        {
            u_ChartContainer.HandleAction(ChartContainer.ToolBarButtons.Print);
        }

        private void u_PointsAndLinesMenuItem_Click(object sender, System.EventArgs e)
        {
            // The menu radio group is updated before the container is told, so both show the same
            // mode.
            AdjustPointsAndLinesMenu(ChartContainer.ToolBarButtons.ShowPointsAndLines);
            u_ChartContainer.HandleAction(ChartContainer.ToolBarButtons.ShowPointsAndLines);
        }

        private void u_ShowPointsMenuItem_Click(object sender, System.EventArgs e)
        {
            AdjustPointsAndLinesMenu(ChartContainer.ToolBarButtons.ShowPoints);
            u_ChartContainer.HandleAction(ChartContainer.ToolBarButtons.ShowPoints);
        }

        private void u_ShowLinesMenuItem_Click(object sender, System.EventArgs e)
        {
            AdjustPointsAndLinesMenu(ChartContainer.ToolBarButtons.ShowLines);
            u_ChartContainer.HandleAction(ChartContainer.ToolBarButtons.ShowLines);
        }

        private void u_ShowGridMenuItem_Click(object sender, System.EventArgs e)
        {
            // Grid is a plain toggle; the container receives the same action each time and
            // switches its own state.
            u_ShowGridMenuItem.Checked = !u_ShowGridMenuItem.Checked;
            u_ChartContainer.HandleAction(ChartContainer.ToolBarButtons.ShowGrid);
        }

        /// <summary>
        /// Keeps exactly one of the three display items checked; any other button value leaves the
        /// menu unchanged.
        /// </summary>
        public void AdjustPointsAndLinesMenu(ChartContainer.ToolBarButtons action)
        {
            switch (action)
            {
                case ChartContainer.ToolBarButtons.ShowPointsAndLines:
                {
                    u_PointsAndLinesMenuItem.Checked = true;
                    u_ShowPointsMenuItem.Checked = false;
                    u_ShowLinesMenuItem.Checked = false;
                    break;
                }
                case ChartContainer.ToolBarButtons.ShowPoints:
                {
                    u_PointsAndLinesMenuItem.Checked = false;
                    u_ShowPointsMenuItem.Checked = true;
                    u_ShowLinesMenuItem.Checked = false;
                    break;
                }
                case ChartContainer.ToolBarButtons.ShowLines:
                {
                    u_PointsAndLinesMenuItem.Checked = false;
                    u_ShowPointsMenuItem.Checked = false;
                    u_ShowLinesMenuItem.Checked = true;
                    break;
                }
            }
        }

        public void AdjustShowGridMenu()
        {
            // Flips rather than sets, so it stays in step only if the container reports each grid
            // change once.
            u_ShowGridMenuItem.Checked =!u_ShowGridMenuItem.Checked;
        }

        private void u_AutoScrollMenuItem_Click(object sender, System.EventArgs e)
        {
            // The checkmark is flipped locally and the container toggles its own auto scroll state
            // to match.
            u_AutoScrollMenuItem.Checked = !u_AutoScrollMenuItem.Checked;
            u_ChartContainer.ToggleAutoScrollState();
        }

        private void AdjustAutoScrollMenu(bool state)
        {
            u_AutoScrollMenuItem.Checked = state;
        }

        public void AdjustZoomInMenu(bool menuCheck)
        {
            u_ZoomInMenuItem.Checked = menuCheck;
        }

        public void AdjustZoomOutMenu(bool menuCheck)
        {
            u_ZoomOutMenuItem.Checked = menuCheck;
        }

        private void u_PrintPreviewMenuItem_Click(object sender, System.EventArgs e)
        {
            u_ChartContainer.HandleAction(ChartContainer.ToolBarButtons.PrintPreview);
        }

        private void ChartTimeZoneChanged(object sender, EventArgs e)
        {
            // When the container changes zone itself, the menu is brought in line; if that raises
            // TimeZoneChanged again, the second pass finds the item already checked and stops.
            if (u_ChartContainer.TimeZoneCoordinates == Obrotro.CMI.DWExtension.Controls.ChartContainer.TimeZone.Local)
            {
                LocalTimeZoneSelected(this, EventArgs.Empty);
            }
            else
            {
                RemoteTimeZoneSelected(this, EventArgs.Empty);
            }
        }

        private void LocalTimeZoneSelected(object sender, System.EventArgs e)
        {
            // The Checked guard makes repeated selection a no-op and ends the loop with
            // ChartTimeZoneChanged.
            if (!u_LocalTimeZoneMenuItem.Checked)
            {
                u_LocalTimeZoneMenuItem.Checked = true;
                u_RemoteTimeZoneMenuItem.Checked = !u_LocalTimeZoneMenuItem.Checked;

                u_ChartContainer.TimeZoneCoordinates = Obrotro.CMI.DWExtension.Controls.ChartContainer.TimeZone.Local;
            }
        }

        private void RemoteTimeZoneSelected(object sender, System.EventArgs e)
        {
            // Same guard as the local case, for switching the chart to remote coordinates.
            if (!u_RemoteTimeZoneMenuItem.Checked)
            {
                u_RemoteTimeZoneMenuItem.Checked = true;
                u_LocalTimeZoneMenuItem.Checked = !u_RemoteTimeZoneMenuItem.Checked;

                u_ChartContainer.TimeZoneCoordinates = Obrotro.CMI.DWExtension.Controls.ChartContainer.TimeZone.Remote;
            }
        }

        private void RemoveSnapshotFunction()
        {
            // Chained assignments hide each separator together with its item, so no empty
            // separator remains.
            u_TimeZoneSeparator.Visible = u_TimeZoneSelectionMenuItem.Visible = false;
            u_SnapshotSeparator.Visible = u_SnapshotMenuItem.Visible = false;
        }
        
        private void SnapshotClicked(object sender, EventArgs args)
        {
            // The field is set while the dialogue is open so SetChartPoint can raise its maximum
            // time as new points arrive.
            m_ServerSnapshotDialogue = new CreateServerSnapshotDialogue(m_MetricCmo.Server.Name, u_ChartContainer.RemoteTimeZone);
            m_ServerSnapshotDialogue.MaxDateTimeGMT = u_ChartContainer.MaxDateTimeGMT;
            m_ServerSnapshotDialogue.MinDateTimeGMT = u_ChartContainer.MinDateTimeGMT;
            m_ServerSnapshotDialogue.Framework = m_Extension.Framework;
            // Shown modally with this form as owner; the field is cleared whatever the result.
            DialogResult result = m_ServerSnapshotDialogue.ShowDialog(this);
            if (result == DialogResult.OK)
            {
                // Create activity
                SnapshotActivity activity = new SnapshotActivity(m_ServerSnapshotDialogue.Job, m_MetricCmo.Server.Name);

                // The activity's zone follows the chart's current coordinates: the remote zone
                // when the chart shows remote time, otherwise the local zone.
                if (u_ChartContainer.TimeZoneCoordinates == Obrotro.CMI.DWExtension.Controls.ChartContainer.TimeZone.Remote)
                {
                    activity.TimeZone = u_ChartContainer.RemoteTimeZone;
                }
                else
                {
                    activity.TimeZone = TimeZoneInformation.LocalTimeZone;
                }
                activity.DateTimeGMT = m_ServerSnapshotDialogue.DateTimeGMT;
                activity.Show();
            }

            m_ServerSnapshotDialogue = null;
        }

        private void ReportGeneratorEnabledChanged(object sender, EventArgs args)
        {
            // Snapshot availability follows the container's report generator state whenever it
            // changes.
            u_SnapshotMenuItem.Enabled = u_ChartContainer.ReportGeneratorEnabled;
        }

        private void u_saveAsCSVMenuItem_Click(object sender, System.EventArgs e)
        {
            if (u_saveCsvDialog.ShowDialog() == DialogResult.OK)
            {
                // Export only happens on OK; the container writes its current data to the chosen
                // path.
                u_ChartContainer.ExportChartData(u_saveCsvDialog.FileName);
            }
        }

        private void u_closeMenuItem_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        private void u_ChartContainer_StatusTextChanged(object source, string text)
        {
            u_statusMainInfoPanel.Text = text;
        }

        private void u_ChartContainer_ToolBarButtonStateChanged(object source, ChartContainer.ToolBarButtonStateEventArgs args)
        {
            // Keeps the menus in step when the user uses the container's toolbar instead of the
            // menus; buttons not listed here are ignored.
            switch (args.Button)
            {
                case ChartContainer.ToolBarButtons.ZoomIn:
                    {
                        AdjustZoomInMenu(args.State);
                        break;
                    }
                case ChartContainer.ToolBarButtons.ZoomOut:
                    {
                        AdjustZoomOutMenu(args.State);
                        break;
                    }
                case ChartContainer.ToolBarButtons.ShowPointsAndLines:
                case ChartContainer.ToolBarButtons.ShowPoints:
                case ChartContainer.ToolBarButtons.ShowLines:
                    {
                        AdjustPointsAndLinesMenu(args.Button);
                        break;
                    }
                case ChartContainer.ToolBarButtons.ShowGrid:
                    {
                        // The grid case ignores args.State and only flips the checkmark.
                        AdjustShowGridMenu();
                        break;
                    }
                case ChartContainer.ToolBarButtons.AutoScroll:
                    {
                        AdjustAutoScrollMenu(args.State);
                        break;
                    }
                case ChartContainer.ToolBarButtons.RightScroll:
                    {
                        // Scroll items are enabled or disabled, not checked, following the
                        // container's reported state.
                        AdjustScrollRightMenu(args.State);
                        break;
                    }
                case ChartContainer.ToolBarButtons.LeftScroll:
                    {
                        AdjustScrollLeftMenu(args.State);
                        break;
                    }
            }
        }

        private void AdjustScrollLeftMenu(bool enabled)
        {
            u_ScrollLeftMenuItem.Enabled = enabled;
        }

        private void AdjustScrollRightMenu(bool enabled)
        {
            u_ScrollRightMenuItem.Enabled = enabled;
        }

        /// <summary>
        /// Runs on the worker thread: subscribes, starts the monitor, queries history, merges
        /// queued updates and posts the result to the UI.
        /// </summary>
        private void m_historicDataBgw_DoWork(object sender, DoWorkEventArgs e)
        {
            // Subscribing and starting before the query means updates that happen during the query
            // are queued rather than missed.
            m_ServerMetricMonitor.Update += new ServerMetricUpdateEventHandler(m_ServerMetricMonitor_OnServerMetricUpdate);
            m_metricUpdates = new Queue<MetricValue>();
            try
            {
                double yellow;
                double red;
                MetricValueCollection historicData;
                m_ServerMetricMonitor.Start();
                // The query also returns the yellow and red thresholds passed on to the chart.
                m_ServerMetricMonitor.QueryHistoricData(out historicData, out yellow, out red);

                DateTime latestTimeFetched;
                // With no history, DateTime.MinValue lets every queued update through the merge.
                if (historicData.Count > 0)
                {
                    latestTimeFetched = historicData[historicData.Count - 1].UtcTime;
                }
                else
                {
                    latestTimeFetched = DateTime.MinValue;
                }

                
                // Lock while updating historicData and m_receivedHistoricData so there are no
                // race conditions between m_ServerMetricMonitor_OnServerMetricUpdate and this code.
                lock (m_ServerMetricMonitor)
                {
                    // Add any data updates received from ServerMetricMonitor.Update
                    // in case we hadn't received some updated data
                    foreach (MetricValue mVal in m_metricUpdates)
                    {
                        // Only updates newer than the last historic point are added; for example
                        // with history ending at 12:00:05, queued values at 12:00:04 and 12:00:06
                        // leave only 12:00:06 added.
                        if (mVal.UtcTime > latestTimeFetched)
                        {
                            historicData.Add(mVal);
                        }
                    }

                    // From this thread SetChartData only posts to the UI and returns, so the lock
                    // is held briefly; later points are posted after it and so draw after the
                    // history.
                    SetChartData(historicData, yellow, red);

                    // Set inside the same lock as the merge, so each update is either merged here
                    // or drawn directly, never both.
                    m_receivedHistoricData = true;
                }
            }
            catch (Exception ex)
            {
                // A ConnectionException goes straight to the SDK error handler; any other failure
                // first tries to stop the monitor, and a failure of that stop is reported too.
                if (ex is Obrotro.CpsSdk.Exceptions.ConnectionException)
                {
                    // ConnectionException already stops and cleans up ServerMetricMonitor everything gets cleaned up
                    // otherwise call stop.
                    m_Extension.SDKErrorHandler.HandleSdkException(ex);
                }
                else
                {
                    // if the graph is closed there may be an UnauthorisedException here as the remote app has been stopped so ignore it!
                    try
                    {
                        m_ServerMetricMonitor.Stop();
                    }
                    catch (Exception exc)
                    {
                        m_Extension.SDKErrorHandler.HandleSdkException(exc);
                    }
                }

                // The original exception is always reported in the window, whichever branch ran.
                UpdateUIForError(ex);
            }
            finally
            {
                // The queue is released whether the load succeeded or failed.
                m_metricUpdates = null;
            }
        }

        private delegate void UpdateUIForErrorDelegate(Exception ex);

        /// <summary>
        /// Posts itself to the UI thread if needed, then shows the error and the unavailable text;
        /// unlike SetChartData it leaves the window open.
        /// </summary>
        private void UpdateUIForError(Exception ex)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new UpdateUIForErrorDelegate(UpdateUIForError), new object[] { ex });
                return;
            }

            if (!m_FormClosing)
            {
                string message = LocalisedString.Load("$GraphError");
                ShowErrorDialog(message, ex.Message);
                u_ChartContainer.ShowUnavailable(LocalisedString.Load("$ChartUnavailableMessage"));
            }
        }

        private void GraphForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Set first so every pending posted callback sees the window is closing and skips its
            // work.
            m_FormClosing = true;

            // Stop the CPS update monitor
            if (m_ServerMetricMonitor != null)
            {
                try
                {
                    // Any exception from stopping the monitor while closing is discarded so
                    // closing always completes.
                    m_ServerMetricMonitor.Stop();
                }
                catch { };
            }
        }

        private void u_ScrollLeftMenuItem_Click(object sender, EventArgs e)
        {
            u_ChartContainer.ScrollLeft();
        }

        private void u_ScrollRightMenuItem_Click(object sender, EventArgs e)
        {
            u_ChartContainer.ScrollRight();
        }

        private void GraphForm_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            // Help is shown only when an extension was supplied.
            if (m_Extension != null)
            {
                m_Extension.Framework.ShowHelp(DWCmiExtension.GetHelpTopic());
            }
        }

        #endregion

        #region Variables
        private IContainer components;
        private Obrotro.CMI.DWExtension.Controls.ChartContainer u_ChartContainer;
        private System.Windows.Forms.StatusBar u_statusBar;
        private System.Windows.Forms.StatusBarPanel u_statusMainInfoPanel;
        private System.Windows.Forms.Panel u_SouthPanel;
        private DWCmiExtension m_Extension;
        private System.Windows.Forms.MainMenu u_MainMenu;
        private System.Windows.Forms.MenuItem u_CopyMenuItem;
        private System.Windows.Forms.MenuItem u_PageSetupMenuItem;
        private System.Windows.Forms.MenuItem u_PrintMenuItem;
        private System.Windows.Forms.MenuItem u_PointsAndLinesMenuItem;
        private System.Windows.Forms.MenuItem u_ShowPointsMenuItem;
        private System.Windows.Forms.MenuItem u_ShowGridMenuItem;
        private System.Windows.Forms.MenuItem u_ShowLinesMenuItem;
        private System.Windows.Forms.MenuItem u_ActionMenu;
        private System.Windows.Forms.MenuItem u_ViewMenu;
        private System.Windows.Forms.MenuItem menuseperator1;
        private System.Windows.Forms.MenuItem menuseperator2;
        private System.Windows.Forms.MenuItem u_PrintPreviewMenuItem;
        private System.Windows.Forms.MenuItem u_ScrollRightMenuItem;
        private System.Windows.Forms.MenuItem u_LocalTimeZoneMenuItem;
        private System.Windows.Forms.MenuItem u_RemoteTimeZoneMenuItem;
        private System.Windows.Forms.MenuItem u_TimeZoneSelectionMenuItem;
        private System.Windows.Forms.MenuItem u_SnapshotSeparator;
        private System.Windows.Forms.MenuItem u_SnapshotMenuItem;
        private System.Windows.Forms.MenuItem u_ZoomOutMenuItem;
        private System.Windows.Forms.MenuItem u_cancelZoom;
        private System.Windows.Forms.MenuItem u_saveAsCSVMenuItem;
        private System.Windows.Forms.SaveFileDialog u_saveCsvDialog;
        private System.Windows.Forms.MenuItem u_closeSeparator;
        private System.Windows.Forms.MenuItem u_closeMenuItem;
        private System.Windows.Forms.MenuItem menuItem2;
        private System.Windows.Forms.MenuItem u_AutoScrollMenuItem;
        private System.Windows.Forms.MenuItem u_ZoomInMenuItem;
        private MetricCmo m_MetricCmo;
        /// <summary>
        /// Non-null only while the snapshot dialogue is open.
        /// </summary>
        private CreateServerSnapshotDialogue m_ServerSnapshotDialogue;
        /// <summary>
        /// Only set for servers that use the monitor path; also the lock object shared by the
        /// update handler and the worker.
        /// </summary>
        private ServerMetricMonitor m_ServerMetricMonitor;
        /// <summary>
        /// Holds updates that arrive before history is loaded; it exists only while the worker
        /// runs.
        /// </summary>
        private Queue<MetricValue> m_metricUpdates;
        /// <summary>
        /// False until the worker has merged and posted history; read and written under the monitor
        /// lock.
        /// </summary>
        private bool m_receivedHistoricData = false;
        private BackgroundWorker m_historicDataBgw;
        private MenuItem u_ScrollLeftMenuItem;
        private MenuItem u_TimeZoneSeparator;
        /// <summary>
        /// Once true, data, point, time zone and error callbacks do nothing.
        /// </summary>
        private bool m_FormClosing = false;

        /// <summary>
        /// Signature for re-posting the collection overload of SetChartData onto the UI thread.
        /// </summary>
        private delegate void LoadChartDataDelegate(MetricValueCollection col, double yellow, double red);
        /// <summary>
        /// Signature for posting the time zone result from the thread pool to the UI thread.
        /// </summary>
        private delegate void SetTzInUiThreadDelegate(TimeZoneInformation tz, ChartContainer.TimeZone zone);

        #endregion
    }
}
