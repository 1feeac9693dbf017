/*
 * Charts one performance metric counter for a selected server, with yellow and red threshold
 * lines, and exposes the chart's current thresholds and their times through read-only properties.
 * The constructor puts the form in a loading state and queues LoadMetricInformationInBackground on
 * the thread pool. That method resolves the metric counter and its instances, then calls
 * RequestGraphData, which either starts an SDK metric monitor and loads historic data on a
 * BackgroundWorker, or asks a MetricGraphManager for data by callback. Every result reaches the
 * chart through methods that re-post themselves to the UI thread and do nothing once m_FormClosing
 * is set. Live updates that arrive before the historic data are buffered under a lock on the
 * monitor and merged into it; later ones go straight to SetChartPoint. Menu check marks and the
 * chart toolbar are kept in step in both directions, and the remote time zone is fetched on a pool
 * thread and applied only if the server is still the same.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;

using Obrotro.CpsSdk;
using Obrotro.CpsSdk.Monitoring;

using Obrotro.CMI.DWExtension.Controls;
using Obrotro.CMI.DWExtension.CmoTypes;
using Obrotro.CMI.DWExtension.CmoTypes.Config;
using Obrotro.CMI.DWExtension.Localisation;
using Obrotro.CMI.DWExtension.Types;
using Obrotro.CMI.DWExtension.WMI;

using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.ReportCentre.Globalisation;

using Obrotro.CMI.DWExtension.CmoTypes.Server;

namespace Obrotro.CMI.DWExtension.Forms
{
    /// <summary>
    /// MetricThresholdGraphForm displays the Metric graph with threshold markers
    /// </summary>
    internal class MetricThresholdGraphForm : Form
    {
        #region Designer Variables
        private System.Windows.Forms.MainMenu         u_MainMenu;
        private System.Windows.Forms.MenuItem         u_ActionMenu;
        private System.Windows.Forms.MenuItem         u_CopyMenuItem;
        private System.Windows.Forms.MenuItem         u_saveAsCSVMenuItem;
        private System.Windows.Forms.MenuItem         menuseperator1;
        private System.Windows.Forms.MenuItem         u_ZoomOutMenuItem;
        private System.Windows.Forms.MenuItem         u_cancelZoom;
        private System.Windows.Forms.MenuItem         menuseperator2;
        private System.Windows.Forms.MenuItem         u_PrintPreviewMenuItem;
        private System.Windows.Forms.MenuItem         u_PageSetupMenuItem;
        private System.Windows.Forms.MenuItem         u_PrintMenuItem;
        private System.Windows.Forms.MenuItem         u_SnapshotSeparator;
        private System.Windows.Forms.MenuItem         u_SnapshotMenuItem;
        private System.Windows.Forms.MenuItem         u_closeSeparator;
        private System.Windows.Forms.MenuItem         u_closeMenuItem;
        private System.Windows.Forms.MenuItem         u_ViewMenu;
        private System.Windows.Forms.MenuItem         u_PointsAndLinesMenuItem;
        private System.Windows.Forms.MenuItem         u_ShowPointsMenuItem;
        private System.Windows.Forms.MenuItem         u_ShowLinesMenuItem;
        private System.Windows.Forms.MenuItem         u_ShowGridMenuItem;
        private System.Windows.Forms.MenuItem         menuItem3;
        private System.Windows.Forms.MenuItem         u_AutoScrollMenuItem;
        private System.Windows.Forms.MenuItem         u_TimeZoneSeparator;
        private System.Windows.Forms.MenuItem         u_TimeZoneSelectionMenuItem;
        private System.Windows.Forms.MenuItem         u_LocalTimeZoneMenuItem;
        private System.Windows.Forms.MenuItem         u_RemoteTimeZoneMenuItem;
        private ChartContainer                        u_ChartContainer;
        private System.Windows.Forms.Button		      u_OKButton;
        private System.Windows.Forms.Button           u_CancelButton;
        #endregion

        /// <summary>
        /// Host framework, used to show error boxes and help.
        /// </summary>
        private ICmiFramework	                      m_Framework = null;
        /// <summary>
        /// Object, counter and instance being charted. It is null until
        /// LoadMetricInformationInBackground or InitialiseInstances builds it, and it is read by
        /// every data request and by the chart title.
        /// </summary>
        private MetricCounter                         m_MetricCounter = null;
        private System.Windows.Forms.SaveFileDialog   u_saveCsvDialog;
        private System.Windows.Forms.MenuItem         u_ZoomInMenuItem;
        /// <summary>
        /// Kept after the snapshot dialog is shown so SetChartPoint can keep moving its latest
        /// allowed time forward as new points arrive.
        /// </summary>
        private CreateServerSnapshotDialogue          m_ServerSnapshotDialogue = null;
        /// <summary>
        /// Server currently charted. It is replaced in u_ChartContainer_ServerChanged, and its Name
        /// is compared in SetTzInUiThread to discard stale time zone results.
        /// </summary>
        private CmoTypes.Server.Cmo				      m_Server = null;
        /// <summary>
        /// Monitor for the current metric, replaced on each SDK-based RequestGraphData. Its
        /// instance is also the lock that the historic-data worker and the update handler share
        /// around m_metricUpdates.
        /// </summary>
        private ServerMetricMonitor                   m_ServerMetricMonitor = null;
        /// <summary>
        /// Buffer for live updates that arrive while historic data is still loading. It is created
        /// in the worker only for licensed servers and cleared to null when the worker ends.
        /// </summary>
        private Queue<MetricValue>                    m_metricUpdates = null;
        /// <summary>
        /// False while historic data loads. The update handler reads it to choose between buffering
        /// an update and plotting it directly.
        /// </summary>
        private bool                                  m_receivedHistoricData;
        /// <summary>
        /// Set as soon as closing starts. Every callback posted to the UI thread checks it and
        /// drops its work.
        /// </summary>
        private bool                                  m_FormClosing = false;
        /// <summary>
        /// True only after a collection of values has been loaded into the chart. SetChartPoint
        /// ignores live points while it is false, and RequestGraphData clears it.
        /// </summary>
        private bool                                  m_ChartValid;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Constructor
        /// </summary>
        private MetricThresholdGraphForm()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public MetricThresholdGraphForm( ICmiFramework
                                         framework,
                                         PerfmonMetricCmo
                                         metricCmo,
                                         CollectionOfICmo
                                         servers,
                                         CmoTypes.Server.Cmo
                                         selectedServer,
                                         decimal
                                         redThreshold,
                                         decimal
                                         yellowThreshold,
                                         DateTime
                                         redTime,
                                         DateTime
                                         yellowTime
                                         ) : this()
        {
            // The chart container needs the framework too, for its own use.
            m_Framework = framework;
            u_ChartContainer.Framework = framework;
            // Decides whether the background load queries the server for the full instance list or
            // charts only the instance named by the metric object.
            m_AllMetricInstances = metricCmo.SdkObject.AllInstances;
            m_Server = selectedServer;
            m_metricCmo = metricCmo;

            // Licence state is read up front because the historic-data worker and FormClosing both
            // branch on it.
            m_ServerIsLicensed = m_Server.QueryIsLicensed();

            u_ChartContainer.LoadServerComboBox( servers,
                                                 selectedServer
                                             );

            this.u_ChartContainer.YellowThreshold = (double)yellowThreshold;
            this.u_ChartContainer.YellowThresholdTime = yellowTime;
            this.u_ChartContainer.RedThreshold = (double)redThreshold;
            this.u_ChartContainer.RedThresholdTime = redTime;

            // The Text loaded from resources serves as the format string, with the metric name and
            // counter name as its arguments.
            this.Text = string.Format (
                System.Globalization.CultureInfo.CurrentUICulture,
                this.Text, metricCmo.Name, metricCmo.CounterName
                );

            u_ChartContainer.ChartTitle = LocalisedString.Load ( 
                "$MetricGraphTitle", 
                new object[] { m_Server.Name, m_MetricCounter}
                );

            // Loading state: the threshold and server panels, OK, and both time zone items stay
            // disabled, and no remote zone is set, until data or a time zone arrives. SetChartData
            // and SetTzInUiThread enable them again.
            u_ChartContainer.ShowLoading(LocalisedString.Load("$LoadingChartMessage"));
            u_ChartContainer.ThresholdsPanelEnabled = false;
            u_ChartContainer.ServerPanelEnabled     = false;
            u_OKButton.Enabled                      = false;
            u_LocalTimeZoneMenuItem.Enabled         = false;
            u_RemoteTimeZoneMenuItem.Enabled        = false;
            u_ChartContainer.RemoteTimeZone         = null;

            // Menus stay disabled until a chart load succeeds.
            EnableMenus(false);

            // The constructor returns before any data exists. Everything after this point arrives
            // through callbacks posted to the UI thread.
            ThreadPool.QueueUserWorkItem(LoadMetricInformationInBackground);
        }


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Obrotro.CMI.DWExtension.Forms.MetricThresholdGraphForm));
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
            this.menuItem3 = new System.Windows.Forms.MenuItem();
            this.u_AutoScrollMenuItem = new System.Windows.Forms.MenuItem();
            this.u_TimeZoneSeparator = new System.Windows.Forms.MenuItem();
            this.u_TimeZoneSelectionMenuItem = new System.Windows.Forms.MenuItem();
            this.u_LocalTimeZoneMenuItem = new System.Windows.Forms.MenuItem();
            this.u_RemoteTimeZoneMenuItem = new System.Windows.Forms.MenuItem();
            this.u_CancelButton = new System.Windows.Forms.Button();
            this.u_OKButton = new System.Windows.Forms.Button();
            this.u_saveCsvDialog = new System.Windows.Forms.SaveFileDialog();
            this.u_ChartContainer = new Obrotro.CMI.DWExtension.Controls.ChartContainer();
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
            this.menuItem3,
            this.u_AutoScrollMenuItem,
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
            // menuItem3
            // 
            this.menuItem3.Index = 4;
            resources.ApplyResources(this.menuItem3, "menuItem3");
            // 
            // u_AutoScrollMenuItem
            // 
            this.u_AutoScrollMenuItem.Index = 5;
            this.u_AutoScrollMenuItem.RadioCheck = true;
            resources.ApplyResources(this.u_AutoScrollMenuItem, "u_AutoScrollMenuItem");
            this.u_AutoScrollMenuItem.Click += new System.EventHandler(this.u_AutoScrollMenuItem_Click);
            // 
            // u_TimeZoneSeparator
            // 
            this.u_TimeZoneSeparator.Index = 6;
            resources.ApplyResources(this.u_TimeZoneSeparator, "u_TimeZoneSeparator");
            // 
            // u_TimeZoneSelectionMenuItem
            // 
            this.u_TimeZoneSelectionMenuItem.Index = 7;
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
            // u_CancelButton
            // 
            resources.ApplyResources(this.u_CancelButton, "u_CancelButton");
            this.u_CancelButton.CausesValidation = false;
            this.u_CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.u_CancelButton.Name = "u_CancelButton";
            // 
            // u_OKButton
            // 
            resources.ApplyResources(this.u_OKButton, "u_OKButton");
            this.u_OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.u_OKButton.Name = "u_OKButton";
            // 
            // u_saveCsvDialog
            // 
            resources.ApplyResources(this.u_saveCsvDialog, "u_saveCsvDialog");
            // 
            // u_ChartContainer
            // 
            resources.ApplyResources(this.u_ChartContainer, "u_ChartContainer");
            this.u_ChartContainer.ChartTitle = "";
            this.u_ChartContainer.Name = "u_ChartContainer";
            this.u_ChartContainer.RedThreshold = 90D;
            this.u_ChartContainer.RedThresholdTime = new System.DateTime(2005, 1, 1, 0, 0, 0, 0);
            this.u_ChartContainer.Server = null;
            this.u_ChartContainer.ServerPanelEnabled = true;
            this.u_ChartContainer.ThresholdsPanelEnabled = true;
            this.u_ChartContainer.TimeZoneCoordinates = Obrotro.CMI.DWExtension.Controls.ChartContainer.TimeZone.Local;
            this.u_ChartContainer.YellowThreshold = 80D;
            this.u_ChartContainer.YellowThresholdTime = new System.DateTime(2005, 1, 1, 0, 0, 0, 0);
            this.u_ChartContainer.ServerChanged += new ChartContainer.ServerChangedHandler(u_ChartContainer_ServerChanged);
            this.u_ChartContainer.ToolBarButtonStateChanged += new ChartContainer.ToolBarButtonStateHandler(u_ChartContainer_ToolBarButtonStateChanged);
            this.u_ChartContainer.TimeZoneChanged += new System.EventHandler(ChartTimeZoneChanged);
            this.u_ChartContainer.InstanceChanged += new ChartContainer.InstanceChangedHandler(u_ChartContainer_InstanceChanged);
            // 
            // MetricThresholdGraphForm
            // 
            this.AcceptButton = this.u_OKButton;
            this.CancelButton = this.u_CancelButton;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.u_OKButton);
            this.Controls.Add(this.u_CancelButton);
            this.Controls.Add(this.u_ChartContainer);
            this.Menu = this.u_MainMenu;
            this.Name = "MetricThresholdGraphForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MetricThresholdGraphForm_FormClosing);
            this.HelpRequested += new HelpEventHandler(MetricThresholdGraphForm_HelpRequested);

            this.ResumeLayout(false);
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// SetChartData(Array xAxis, Array yAxis, double yellow, double red)
        /// Receives delegate call from MetricGraphManager, and calls ChartContainer to display it.
        /// </summary>
        private void SetChartData(Array xAxis, Array yAxis, double yellow, double red, uint settings, WMIBase.State state, uint errorCode, string exceptionMessage)
        {
            // MetricGraphManager replies on another thread, so the call re-posts itself with the
            // same arguments and returns. Only the UI-thread pass does the work below.
            if (this.u_ChartContainer.InvokeRequired)
            {
                this.u_ChartContainer.BeginInvoke(
                    
                    new MetricGraphManager.MetricGraphDataReplyDelegate (
                        SetChartData), xAxis, yAxis, yellow, red, settings, 
                        state, errorCode, exceptionMessage
                    );

                return;
            }

            // Results that arrive after closing has begun are dropped.
            if (!this.m_FormClosing)
            {
                // Reset the selected server back to normal (enabled).
                this.u_ChartContainer.ServerPanelEnabled = true;

                // Only the MetricsValid state carries data. Any other state is turned into a user
                // message and details by WMIBase.StateMessage.
                if (state == WMIBase.State.MetricsValid)
                {
                    // At least two x values and one y value are required. For example, a single x
                    // value shows the no-data message and marks the chart unavailable.
                    if ((xAxis == null)||(xAxis.Length < 2)
                        ||(yAxis == null)||(yAxis.Length < 1))
                    {
                        string message = LocalisedString.Load(
                                "$NoGraphDataMessage",
                                m_MetricCounter, m_Server.Name
                                );
                        ShowErrorDialog (message, string.Empty);
                        u_ChartContainer.ShowUnavailable(
                            LocalisedString.Load("$ChartUnavailableMessage")
                            );
                        return;
                    }
                    try
                    {
                        // We cannot use the parameter here because of the way that InitComponent does not 
                        // do "the right thing" when creating the graph. We need to call the 
                        // Set method on the properties to do the right thing.
                        //
                        yellow = this.u_ChartContainer.YellowThreshold;
                        red    =    this.u_ChartContainer.RedThreshold;
                   
                        // The chart is loaded with the container's own threshold values, read just
                        // above, not the ones passed in.
                        this.u_ChartContainer.LoadChartData (
                            xAxis, yAxis, yellow, red,
                            settings
                            );

                        // On success, the threshold panel, the chart itself, the menus and OK all
                        // become active.
                        this.u_ChartContainer.ThresholdsPanelEnabled = true;
                   
                        this.u_ChartContainer.ShowChart();

                        EnableMenus(true);
                        this.u_OKButton.Enabled = true;
                    }
                    catch (Exception e)
                    {
                        string message1 = LocalisedString.Load ("$GraphError");
                        ShowErrorDialog (message1, e.Message);
                        u_ChartContainer.ShowUnavailable(
                            LocalisedString.Load("$ChartUnavailableMessage")
                            );
                    }
                }
                else
                {
                    string userMessage, details;

                    Obrotro.CMI.DWExtension.WMI.WMIBase.StateMessage( 
                        state, errorCode, exceptionMessage, 
                        m_Server.Name, out userMessage, out details 
                        );

                    ShowErrorDialog (userMessage, details);
                    u_ChartContainer.ShowUnavailable(
                        LocalisedString.Load("$ChartUnavailableMessage")
                        );
                }
            }
        }

        /// <summary>
        /// SetChartData(double yellow, double red)
        /// Receives delegate call from MetricGraphManager, and calls ChartContainer to display it.
        /// </summary>
        private void SetChartData(MetricValueCollection col, double yellow, double red)
        {
            // The historic-data worker calls this on its own thread, so it re-posts itself to the
            // UI thread.
            if (this.u_ChartContainer.InvokeRequired)
            {
                this.u_ChartContainer.BeginInvoke(
                    
                    new LoadChartDataDelegate(SetChartData), col, yellow, red);

                return;
            }

            if (!this.m_FormClosing)
            {
                // Make sure that someone calling SetChartPoint before this method
                // has a chance to do anything will NOT try to set data in the chart
                //

                this.m_ChartValid = false;

                // Reset the selected server back to normal (enabled).
                this.u_ChartContainer.ServerPanelEnabled = true;

               
                // Fewer than two values, for example one historic sample, shows the no-data
                // message and leaves m_ChartValid false, so live points keep being ignored.
                if ((col == null) || (col.Count < 2))
                {
                    string message = LocalisedString.Load(
                            "$NoGraphDataMessage",
                            m_MetricCounter, m_Server.Name
                            );
                    ShowErrorDialog(message, string.Empty);
                    u_ChartContainer.ShowUnavailable(
                        LocalisedString.Load("$ChartUnavailableMessage")
                        );
                    return;
                }

                try
                {
                    // We cannot use the parameter here because of the way that InitComponent does not 
                    // do "the right thing" when creating the graph. We need to call the 
                    // Set method on the properties to do the right thing.
                    //
                    yellow = this.u_ChartContainer.YellowThreshold;
                    red = this.u_ChartContainer.RedThreshold;

                    this.u_ChartContainer.LoadChartData(col, yellow, red);

                    // Set only after LoadChartData has succeeded, which lets SetChartPoint start
                    // adding live points.
                    this.m_ChartValid = true;
                    this.u_ChartContainer.ThresholdsPanelEnabled = true;

                    this.u_ChartContainer.ShowChart();

                    EnableMenus(true);
                    this.u_OKButton.Enabled = true;
                }
                catch (Exception e)
                {
                    string message1 = LocalisedString.Load ("$GraphError");
                    ShowErrorDialog (message1, e.Message);
                    // A load failure here closes the whole form.
                    Close();
                }
            }
        }

        /// <summary>
        /// ShowErrorDialog(string message, string details)
        /// Show an applognize dialog with error message and details.
        /// </summary>
        private void ShowErrorDialog(string message, string details)
        {
            // Shows an exclamation box with an empty caption, with the details supplied but
            // collapsed.
            m_Framework.ShowErrorMessageBox( 
                    message, 
                    string.Empty,                            // Empty caption
                    MessageBoxIcon.Exclamation,
                    details,
                    false                                    // ShowDetails
                    );
        }

        /// <summary>
        /// SetChartPoint(DateTime gmtTime, double data)
        /// DateTime is in GMT time.
        /// </summary>
        public void SetChartPoint(DateTime utcTime, double data)
        {
            // Live points come from the monitor's update thread, so the call is re-posted to the
            // UI thread.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new ChartContainer.LoadChartPointDelegate(SetChartPoint), utcTime, data);
                return;
            }

            // Points are added only to a chart that holds loaded data and a form that is not
            // closing.
            if (!this.m_FormClosing &&
                 this.m_ChartValid)
            {
                this.u_ChartContainer.LoadChartPoint(utcTime, data);
                if (m_ServerSnapshotDialogue != null)
                {
                    // Lets an open snapshot dialog accept times up to the newest plotted point.
                    m_ServerSnapshotDialogue.MaxDateTimeGMT = u_ChartContainer.MaxDateTimeGMT; 
                }
            }
        }

        /// <summary>
        /// GetRemoteTime 
        /// gets the remote time zone.
        /// </summary>
        private void GetRemoteTimeZone(object obj)
        {
            // Runs on a pool thread with a TimeZoneThreadParams carrying the server name and the
            // reset flag.
            TimeZoneInformation tz = null;
            TimeZoneThreadParams parameters = (TimeZoneThreadParams)obj;

            try
            {
                // If the remote lookup throws, the chart falls back to local coordinates with
                // reset false, and SetTzInUiThread disables both time zone items.
                tz = TimeZoneInformation.GetRemoteTimeZone(parameters.SourceServerName);
            }
            catch
            {
                // Leave remote time to be null.
                SetTzInUiThread(null, ChartContainer.TimeZone.Local,
                                false, parameters.SourceServerName);
                 return;
            }

            // On success the zone is handed over as Remote, together with the caller's reset flag.
            SetTzInUiThread ( tz, ChartContainer.TimeZone.Remote,
                              parameters.ResetTimeZone, parameters.SourceServerName);
        }


        /// <summary>
        /// Delegate used to re-post SetTzInUiThread to the UI thread.
        /// </summary>
        private delegate void SetTzInUiThreadDelegate (
            TimeZoneInformation tz, ChartContainer.TimeZone localRemote,
            bool resetTimeZone, string serverName
            );


        /// <summary>
        /// Applies a time zone result on the UI thread.
        /// </summary>
        private void SetTzInUiThread (
            TimeZoneInformation tz, ChartContainer.TimeZone localRemote, 
            bool resetTimeZone, string serverName
            )
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke (
                    
                    new SetTzInUiThreadDelegate (SetTzInUiThread),
                         tz, localRemote, resetTimeZone, serverName
                    );

                return;
            }

            // A result whose server name no longer matches m_Server came from a server the user
            // has since switched away from, so it is ignored.
            if ((!this.m_FormClosing)&&( serverName == m_Server.Name))
            {
                if(localRemote == ChartContainer.TimeZone.Remote)
                {
                    // The remote zone is always stored. Coordinates switch to it only when reset
                    // was requested, which is true for the first load and false after a server or
                    // instance change.
                    this.u_ChartContainer.RemoteTimeZone = tz;

                    // If we want to reset the time zone to remote, let us do it.
                    if (resetTimeZone) 
                    {
                        this.u_ChartContainer.TimeZoneCoordinates = 
                            localRemote;
                    }

                    // Both items become usable only once a remote zone is known.
                    this.u_LocalTimeZoneMenuItem.Enabled = true;
                    this.u_RemoteTimeZoneMenuItem.Enabled = true;
                }
                else
                {
                    // The local branch covers a failed lookup: the chart goes back to local time
                    // and neither zone can be chosen.
                    this.u_ChartContainer.TimeZoneCoordinates = localRemote;
                    this.u_LocalTimeZoneMenuItem.Enabled = false;
                    this.u_RemoteTimeZoneMenuItem.Enabled = false;
                }
            }
        }

        /// <summary>
        /// EnableMenus(bool enable)
        /// </summary>
        private void EnableMenus (bool enable)
        {
            // Enables or disables both top-level menus together.
            u_ActionMenu.Enabled = enable;
            u_ViewMenu.Enabled   = enable;
        }

        private void u_CopyMenuItem_Click(object sender, System.EventArgs e)
        {
            u_ChartContainer.HandleAction( ChartContainer.ToolBarButtons.Copy);
        }

        private void u_ZoomInMenuItem_Click(object sender, System.EventArgs e)
        {
            // Zoom in and zoom out act as an opposite pair. If Zoom In is checked, a click clears
            // it and checks Zoom Out.
            u_ZoomInMenuItem.Checked  = !u_ZoomInMenuItem.Checked;
            u_ZoomOutMenuItem.Checked = !u_ZoomInMenuItem.Checked;
            u_ChartContainer.ToggleZoomInState();
        }

        private void u_ZoomOutMenuItem_Click(object sender, System.EventArgs e)
        {
            // Same pairing as Zoom In, in reverse.
            u_ZoomOutMenuItem.Checked = !u_ZoomOutMenuItem.Checked;
            u_ZoomInMenuItem.Checked  = !u_ZoomOutMenuItem.Checked;
            u_ChartContainer.ToggleZoomOutState();
        }

        private void u_cancelZoom_Click(object sender, System.EventArgs e)
        {
            u_ChartContainer.HandleAction( ChartContainer.ToolBarButtons.RestoreScale);
        }

        private void u_PageSetupMenuItem_Click(object sender, System.EventArgs e)
        {
            u_ChartContainer.HandleAction( ChartContainer.ToolBarButtons.PageSetUp);
        }

        private void u_PrintMenuItem_Click(object sender, System.EventArgs e)
        {
            u_ChartContainer.HandleAction( ChartContainer.ToolBarButtons.Print);
        }

        /// <summary>
        /// The menu check marks are set before the chart action is sent.
        /// </summary>
        private void u_PointsAndLinesMenuItem_Click(object sender, System.EventArgs e)
        {
            AdjustPointsAndLinesMenu( ChartContainer.ToolBarButtons.ShowPointsAndLines);
            u_ChartContainer.HandleAction( ChartContainer.ToolBarButtons.ShowPointsAndLines);
        }

        private void u_ShowPointsMenuItem_Click(object sender, System.EventArgs e)
        {
            AdjustPointsAndLinesMenu( ChartContainer.ToolBarButtons.ShowPoints);
            u_ChartContainer.HandleAction( ChartContainer.ToolBarButtons.ShowPoints);
        }

        private void u_ShowLinesMenuItem_Click(object sender, System.EventArgs e)
        {
            AdjustPointsAndLinesMenu( ChartContainer.ToolBarButtons.ShowLines);
            u_ChartContainer.HandleAction( ChartContainer.ToolBarButtons.ShowLines);
        }

        private void u_ShowGridMenuItem_Click(object sender, System.EventArgs e)
        {
            // Flips the grid check mark and then toggles the grid on the chart.
            u_ShowGridMenuItem.Checked = !u_ShowGridMenuItem.Checked;
            u_ChartContainer.HandleAction( ChartContainer.ToolBarButtons.ShowGrid);
        }

        private void u_AutoScrollMenuItem_Click(object sender, System.EventArgs e)
        {
            // Flips the auto-scroll check mark and then toggles auto-scroll on the chart.
            u_AutoScrollMenuItem.Checked = !u_AutoScrollMenuItem.Checked;
            u_ChartContainer.ToggleAutoScrollState();
        }

        /// <summary>
        /// Keeps exactly one of the three display modes checked. Any other action leaves the menu
        /// unchanged.
        /// </summary>
        private void AdjustPointsAndLinesMenu (ChartContainer.ToolBarButtons action)
        {
            switch (action)
            {
                case (ChartContainer.ToolBarButtons.ShowLines):
                    u_PointsAndLinesMenuItem.Checked = false;
                    u_ShowPointsMenuItem.Checked = false;
                    u_ShowLinesMenuItem.Checked = true;
                    break;
                case (ChartContainer.ToolBarButtons.ShowPoints):
                    u_PointsAndLinesMenuItem.Checked = false;
                    u_ShowPointsMenuItem.Checked = true;
                    u_ShowLinesMenuItem.Checked = false;
                    break;
                case (ChartContainer.ToolBarButtons.ShowPointsAndLines):
                    u_PointsAndLinesMenuItem.Checked = true;
                    u_ShowPointsMenuItem.Checked = false;
                    u_ShowLinesMenuItem.Checked = false;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Flips the check mark, because the grid notification is handled without its State value.
        /// </summary>
        private void AdjustShowGridMenu ()
        {
            u_ShowGridMenuItem.Checked = !u_ShowGridMenuItem.Checked;
        }

        /// <summary>
        /// The setters below copy the state reported by the toolbar onto the matching menu item.
        /// </summary>
        private void AdjustAutoScrollMenu (bool state)
        {
            u_AutoScrollMenuItem.Checked = state;
        }

        private void AdjustZoomInMenu (bool menuCheck)
        {
            u_ZoomInMenuItem.Checked = menuCheck;
        }

        private void AdjustZoomOutMenu (bool menuCheck)
        {
            u_ZoomOutMenuItem.Checked = menuCheck;
        }

        private void u_PrintPreviewMenuItem_Click(object sender, System.EventArgs e)
        {
            u_ChartContainer.HandleAction( ChartContainer.ToolBarButtons.PrintPreview);
        }

        /// <summary>
        /// Runs when the chart's own time zone control changes, so the menu follows. The Checked
        /// guard in each handler below means a call for the mode already selected changes nothing.
        /// </summary>
        private void ChartTimeZoneChanged(object sender, System.EventArgs e)
        {
            if (u_ChartContainer.TimeZoneCoordinates == ChartContainer.TimeZone.Local)
            {
                LocalTimeZoneSelected(this, EventArgs.Empty);
            }
            else
            {
                RemoteTimeZoneSelected(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Local and remote form a radio pair. Selecting one unchecks the other and sets the chart
        /// coordinates.
        /// </summary>
        private void LocalTimeZoneSelected(object sender, System.EventArgs e)
        {
            if (!this.u_LocalTimeZoneMenuItem.Checked)
            {
                this.u_LocalTimeZoneMenuItem.Checked  = true;
                this.u_RemoteTimeZoneMenuItem.Checked = 
                    !u_LocalTimeZoneMenuItem.Checked;

                u_ChartContainer.TimeZoneCoordinates = 
                    ChartContainer.TimeZone.Local;
            }
        }

        /// <summary>
        /// Mirror of LocalTimeZoneSelected for remote time.
        /// </summary>
        private void RemoteTimeZoneSelected(object sender, System.EventArgs e)
        {
            if (!this.u_RemoteTimeZoneMenuItem.Checked)
            {
                this.u_RemoteTimeZoneMenuItem.Checked = true;
                this.u_LocalTimeZoneMenuItem.Checked  = 
                    !u_RemoteTimeZoneMenuItem.Checked;

                u_ChartContainer.TimeZoneCoordinates = 
                    ChartContainer.TimeZone.Remote;
            }
        }

        private void RemoveSnapshotFunction()
        {
            this.u_TimeZoneSeparator.Visible = this.u_TimeZoneSelectionMenuItem.Visible = false;
            this.u_SnapshotSeparator.Visible = this.u_SnapshotMenuItem.Visible          = false;
        }

        /// <summary>
        /// The dialog receives the server name and the remote zone, which may still be null, and is
        /// bounded by the chart's current GMT range.
        /// </summary>
        private void SnapshotClicked(object sender, EventArgs args)
        {
            this.m_ServerSnapshotDialogue = new CreateServerSnapshotDialogue( 
                                                m_Server.Name, 
                                                this.u_ChartContainer.RemoteTimeZone 
                                                );

            this.m_ServerSnapshotDialogue.MaxDateTimeGMT = u_ChartContainer.MaxDateTimeGMT;
            this.m_ServerSnapshotDialogue.MinDateTimeGMT = u_ChartContainer.MinDateTimeGMT;
            this.m_ServerSnapshotDialogue.Framework = m_Framework;

            // The dialog is modal. The field keeps it referenced so live points can raise its
            // maximum time while it is open.
            DialogResult result = this.m_ServerSnapshotDialogue.ShowDialog(this);

            if (result == DialogResult.OK)
            {
                SnapshotActivity activity = new SnapshotActivity(
                    this.m_ServerSnapshotDialogue.Job, this.m_Server.Name);

                // The activity uses the remote zone only when the chart shows remote coordinates;
                // otherwise it uses the local zone.
                if (u_ChartContainer.TimeZoneCoordinates == ChartContainer.TimeZone.Remote)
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
        }

        private void ReportGeneratorEnabledChanged(object sender, EventArgs args)
        {
            this.u_SnapshotMenuItem.Enabled = this.u_ChartContainer.ReportGeneratorEnabled;
        }

        /// <summary>
        /// Exports only when the save dialog returns OK.
        /// </summary>
        private void u_saveAsCSVMenuItem_Click(object sender, System.EventArgs e)
        {
            if (this.u_saveCsvDialog.ShowDialog() == DialogResult.OK)
            {
                this.u_ChartContainer.ExportChartData(this.u_saveCsvDialog.FileName);
            }
        }

        /// <summary>
        /// Closing goes through FormClosing, which stops the monitor.
        /// </summary>
        private void u_closeMenuItem_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Handle toolbar button state changes.
        /// </summary>
        private void u_ChartContainer_ToolBarButtonStateChanged(object source, 
           ChartContainer.ToolBarButtonStateEventArgs args)
        {
            // Update the menu state.
            switch (args.Button)
            {
            // Mirrors chart toolbar state changes onto the matching menu items.
            case ChartContainer.ToolBarButtons.ZoomIn:
                AdjustZoomInMenu (args.State);
                break;
            case ChartContainer.ToolBarButtons.ZoomOut:
                AdjustZoomOutMenu (args.State);
                break;
            case ChartContainer.ToolBarButtons.ShowPointsAndLines:
            case ChartContainer.ToolBarButtons.ShowPoints:
            case ChartContainer.ToolBarButtons.ShowLines:
                AdjustPointsAndLinesMenu (args.Button);
                break;
            case ChartContainer.ToolBarButtons.ShowGrid:
                AdjustShowGridMenu ();
                break;
            case ChartContainer.ToolBarButtons.AutoScroll:
                AdjustAutoScrollMenu (args.State);
                break;
            default:
                break;
            }
        }

        // Get the SDK metric instances.
        // return: The stringCollection of performance metric instances or an empty collection.
        private StringCollection GetMetricInstances()
        {
            // Two SDK calls, each with its own catch. Any failure is reported through the SDK
            // error handler, and an empty collection is returned, which callers treat as a server
            // with no instances.
            AvailablePerformanceMetric objAvailablePerformanceMetric;
 
            try
            {
                objAvailablePerformanceMetric = 
                    m_Server.SdkObject.Monitoring.QueryAvailablePerfmonMetric(m_MetricCounter.Object);
            }
            catch (Exception e)
            {
                m_Server.FarmCmo.Extension.SDKErrorHandler.HandleSdkException(e);
                 return new StringCollection();
            }

            try 
            {
                // Only the returned instance names are used here.
                bool moreKnownInstances;
                StringCollection stringCollection = 
                    objAvailablePerformanceMetric.QueryInstances(out moreKnownInstances);
                return stringCollection;
            }
            catch (Exception e)
            {
                m_Server.FarmCmo.Extension.SDKErrorHandler.HandleSdkException(e);
                return new StringCollection();
            }
        }

        /// <summary>
        /// u_ChartContainer_ServerChanged()
        /// </summary>
        private void u_ChartContainer_ServerChanged(
            object source, CmoTypes.Server.Cmo serverCmo)
        {
            // Comparing GlobalObjectIdentifier means that choosing the server already shown does
            // nothing.
            if (m_Server.GlobalObjectIdentifier != serverCmo.GlobalObjectIdentifier)
            {
                try
                {
                    Cursor.Current = Cursors.WaitCursor;

                    m_Server = serverCmo;

                    // Licence state is re-read for the new server, and the warning is re-armed so
                    // an unlicensed server warns once.
                    m_ServerIsLicensed = m_Server.QueryIsLicensed();
                    m_ShowLicenseWarning = true;

                    // Force a UI refresh of the instances box.
                    if (m_AllMetricInstances)
                    {
                        // The current instance name is kept if the new server has it. For example,
                        // with instances ["_Total", "0"] and the current instance "0", index 1
                        // keeps "0"; if the current instance were "1", it would fall back to
                        // "_Total".
                        StringCollection instances = GetMetricInstances();
                        if (instances.Count > 0)
                        {
                            // Get the instance at the current index
                            // of instance for the new server
                            int index = instances.IndexOf(m_MetricCounter.Instance);

                            // The index might not be found in the new selected server
                            if (index > -1)
                            {
                                m_MetricCounter.Instance = instances[index];
                            }
                            else
                            {
                                // get the first instance in the new server
                                m_MetricCounter.Instance = instances[0];
                            }
                            u_ChartContainer.LoadInstancesComboBox(instances, m_MetricCounter.Instance);
                        }
                        else
                        {
                            // With no instances the combo box is emptied with no selection, and
                            // the counter keeps its old instance.
                            u_ChartContainer.LoadInstancesComboBox(instances, null);
                        }
                    }
                }
                finally
                {
                    // The cursor is restored even if the instance lookup throws.
                    Cursor.Current = Cursors.Default;
                }

                // The reload passes reset false, so a newly fetched remote zone is stored without
                // changing the coordinates the user chose.
                RequestGraphData (false);
            }
        }

        /// <summary>
        /// u_ChartContainer_InstanceChanged()
        /// </summary>
        private void u_ChartContainer_InstanceChanged(
            object source, string instance)
        {
            // A reload is requested only when the instance actually differs.
            if (m_MetricCounter.Instance != instance)
            {
                m_MetricCounter.Instance = instance;
                RequestGraphData (false);
            }
        }

        /// <summary>
        /// Delegates used to marshal the methods below onto the UI thread.
        /// </summary>
        private delegate void LoadChartDataDelegate(MetricValueCollection col, double yellow, double red);

        private delegate void RequestGraphDataDelegate(bool realTimeZone);

        // Request the historical data to populate the base graph.
        private void RequestGraphData (bool resetTimeZone)
        {
            // At startup this runs on a pool thread. Invoke is synchronous, so that thread waits
            // until the request has been set up on the UI thread.
            if (InvokeRequired)
            {
                Invoke (new RequestGraphDataDelegate (RequestGraphData), resetTimeZone);
                return;
            }

            // Update the title
             u_ChartContainer.ChartTitle = LocalisedString.Load ( 
                "$MetricGraphTitle", 
                new object[] { m_Server.Name, m_MetricCounter}
                );

            // Back to the loading state. Clearing m_ChartValid makes SetChartPoint ignore points
            // from the previous request.
            u_ChartContainer.ShowLoading(LocalisedString.Load("$LoadingChartMessage"));
            u_ChartContainer.ThresholdsPanelEnabled = false;
            u_ChartContainer.ServerPanelEnabled     = false;
            u_OKButton.Enabled                      = false;
            u_LocalTimeZoneMenuItem.Enabled         = false;
            u_RemoteTimeZoneMenuItem.Enabled        = false;
            u_ChartContainer.RemoteTimeZone         = null;
            m_ChartValid                            = false;

            // The previous monitor is stopped before a new one is created. ObjectDisposedException
            // is ignored, and other errors go to the SDK error handler.
            if (m_ServerMetricMonitor != null)
            {
                try
                {
                    m_ServerMetricMonitor.Stop();
                } catch (ObjectDisposedException)
                {
                } catch (Exception e)
                {
                     m_Server.FarmCmo.Extension.SDKErrorHandler.HandleSdkException(e);
                }
            }

            // Servers at or above CpsVersion.Ohio are read through the SDK monitor; older ones go
            // through MetricGraphManager.
            if (m_Server.CpsServerVersion >= CpsVersion.Ohio)
            {
                // Check if the server is licensed
                if (!m_ServerIsLicensed && m_ShowLicenseWarning)
                {
                    // Shown at most once per selected server, because the flag is cleared until
                    // the server changes.
                    string message = LocalisedString.Load("$NoLicenseWarning");
                    ShowErrorDialog(message, String.Empty);
                    m_ShowLicenseWarning = false;
                }
                // Pulling data from the SDK
                try
                {
                    // The Update handler is attached before the worker starts the monitor, so no
                    // update is missed.
                    m_ServerMetricMonitor = m_Server.SdkObject.Monitoring.GetMetricMonitor(
                        new MetricId(
                        m_MetricCounter.Object, m_MetricCounter.Counter, m_MetricCounter.Instance
                        ));
                    m_ServerMetricMonitor.Update += new ServerMetricUpdateEventHandler(m_ServerMetricMonitor_OnServerMetricUpdate);
                }
                catch (Exception e)
                {
                    m_Server.FarmCmo.Extension.SDKErrorHandler.HandleSdkException(e);
                    // If the monitor cannot be created, the form closes without starting the
                    // worker or the time zone lookup.
                    Close();
                    return;
                }
                // A new worker is created for each request. Its DoWork runs the historic query off
                // the UI thread.
                m_historicDataBgw = new BackgroundWorker();
                m_historicDataBgw.DoWork += new DoWorkEventHandler(m_historicDataBgw_DoWork);
                m_historicDataBgw.RunWorkerAsync();
            }
            else
            {
                // Pulling data from the database
                MetricGraphManager tempLocal;
                // The manager replies through the array overload of SetChartData.
                tempLocal = new MetricGraphManager (m_Server.Name);
                tempLocal.GetHistoricalMetricData (
                        m_MetricCounter,
                        new MetricGraphManager.MetricGraphDataReplyDelegate(
                            SetChartData
                            )
                    );
            }

            // Get the server time zone(s) in a new thread. Once it is done
            // it will dynamically update the chart.
            ThreadPool.QueueUserWorkItem(GetRemoteTimeZone, new TimeZoneThreadParams(m_Server.Name, resetTimeZone));
        }

        /// <summary>
        /// The threshold properties read the chart's current values, so they reflect any edits made
        /// in the chart's threshold panel.
        /// </summary>
        public decimal RedThreshold
        {
            get 
            {
                return u_ChartContainer.RedThresholdDecimal;
            }
        }
            
        public decimal YellowThreshold
        {
            get 
            {
                return u_ChartContainer.YellowThresholdDecimal;
            }
        }
    
        public DateTime RedThresholdTime
        {
            get 
            {
                return u_ChartContainer.RedThresholdTime;
            }
        }

        public DateTime YellowThresholdTime
        {
            get 
            {
                return u_ChartContainer.YellowThresholdTime;
            }
        }

        // Initialise the instances combo box for SDK v5.1
        private delegate void InitialiseInstancesDelegate(StringCollection instances);
        /// <summary>
        /// Invoke is synchronous, so m_MetricCounter is settled before the background thread goes
        /// on to RequestGraphData.
        /// </summary>
        private void InitialiseInstances(StringCollection instances)
        {
            if (InvokeRequired)
            {
                Invoke(new InitialiseInstancesDelegate(InitialiseInstances), instances);
                return;
            }

            // Null means a single instance: the counter is built from the metric object's own
            // instance name, and the combo box is loaded empty.
            if (instances == null)
            {
                m_MetricCounter = new MetricCounter(m_metricCmo.Name, m_metricCmo.CounterName, m_metricCmo.InstanceName);
                u_ChartContainer.LoadInstancesComboBox(null, null);
                return;
            }

            if (instances.Count > 0)
            {
                // The instance becomes whatever the combo box reports as selected after it is
                // loaded with the first name chosen.
                m_MetricCounter.Instance = u_ChartContainer.LoadInstancesComboBox(instances, instances[0]);
            }
            else
            {
                m_MetricCounter.Instance = u_ChartContainer.LoadInstancesComboBox(instances, null);
            }
        }

        // Load any instance information that is required for graphing
        // if m_AllMetricInstances is true then this asynchronously waits for an
        // answer from the server before asking for the historical data.
        // Otherwise, we can just call RequestGraphData to get the historic data
        // and that will load the instance information as well.
        private void LoadMetricInformationInBackground(object data)
        {
            // The counter is created without an instance first, because GetMetricInstances reads
            // its Object to query the server.
            if (m_AllMetricInstances)
            {
                m_MetricCounter = new MetricCounter(m_metricCmo.Name, m_metricCmo.CounterName);
                StringCollection instances = GetMetricInstances();
                InitialiseInstances(instances);
            }
            else
            {
                InitialiseInstances(null);
            }
            // Reset true, so a remote zone fetched for the first load becomes the initial chart
            // coordinates.
            RequestGraphData(true);
        }

        /// <summary>
        /// Worker for the current historic query, replaced on each SDK request.
        /// </summary>
        private BackgroundWorker m_historicDataBgw = null;
        /// <summary>
        /// Re-armed on each server change and cleared once the licence warning has been shown.
        /// </summary>
        private bool m_ShowLicenseWarning = true;
        /// <summary>
        /// Set once in the constructor from the metric object.
        /// </summary>
        private bool m_AllMetricInstances = false;
        /// <summary>
        /// Read from the current server in the constructor and on each server change.
        /// </summary>
        private bool m_ServerIsLicensed = false;
        private PerfmonMetricCmo m_metricCmo;

        // Load the historical metric data for the graph.
        private void m_historicDataBgw_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // For licensed servers, buffering starts and the monitor is started before the
                // historic query, so updates that arrive during the query are captured rather than
                // lost.
                if (m_ServerIsLicensed)
                {
                    m_metricUpdates = new Queue<MetricValue>();
                    m_receivedHistoricData = false;
                    // Once the points are all loaded from the server, metric updates are flushed until they are not needed anymore
                    // Starting the metric monitor must be inside the try clause, because the SDK will throw an exception if it is unable to connect.
                    m_ServerMetricMonitor.Start();
                }
                double yellow;
                double red;
                MetricValueCollection data;
                // Unlicensed servers still get historic data and the server's thresholds, but the
                // monitor is never started for them.
                m_ServerMetricMonitor.QueryHistoricData(out data, out yellow, out red);

                if (m_ServerIsLicensed) // ServerMetricUpdate will be fired regardless for unlicensed, but won't return data
                {
                    DateTime lastHistoricData;
                    // Buffered updates are merged only if they are newer than the last historic
                    // point, or all of them if there is no history.
                    if (data.Count > 0)
                    {
                        lastHistoricData = data[data.Count - 1].UtcTime;
                    }
                    else
                    {
                        lastHistoricData = DateTime.MinValue;
                    }

                    // Same lock as the update handler, so nothing is enqueued while the buffer is
                    // being read. For example, with history ending at 10:00:05 and buffered
                    // updates at 10:00:03 and 10:00:07, only the 10:00:07 update is appended.
                    lock(m_ServerMetricMonitor)
                    {
                        foreach (MetricValue metricValue in m_metricUpdates)
                        {
                            if (metricValue.UtcTime > lastHistoricData)
                            {
                                data.Add(metricValue);
                            }
                        }
                    }
                }

                // Make sure we don't have any points before our historical data.
                // The chart couldn't figure that out for itself.
                SetChartData(data, yellow, red);
                // From here on, the update handler plots updates directly instead of buffering
                // them.
                m_receivedHistoricData = true;
            }
            catch (Exception ex)
            {
                // Connection failures are only reported through the SDK error handler. The chart
                // is left in its loading state.
                if (ex is Obrotro.CpsSdk.Exceptions.ConnectionException)
                {
                    m_Server.FarmCmo.Extension.SDKErrorHandler.HandleSdkException(ex);
                    return;
                }

                // For other errors the monitor is stopped, but only if this worker started it, and
                // then the chart is marked unavailable.
                if (m_ServerIsLicensed)
                {
                    try
                    {
                        m_ServerMetricMonitor.Stop();
                    }
                    catch(Exception stopex)
                    {
                        m_Server.FarmCmo.Extension.SDKErrorHandler.HandleSdkException(stopex);
                    }
                }
                UpdateUIForError (ex);
            }
            finally
            {
                // The buffer is dropped however the worker ends.
                m_metricUpdates = null;
            }
        }

        private delegate void UpdateUIForErrorDelegate(Exception ex);
        /// <summary>
        /// Reports a failed historic load on the UI thread. The form stays open with the chart
        /// marked unavailable.
        /// </summary>
        private void UpdateUIForError (Exception ex)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new UpdateUIForErrorDelegate (UpdateUIForError), ex);
                return;
            }

            if (!this.m_FormClosing)
            {
                string message1 = LocalisedString.Load("$GraphError");
                ShowErrorDialog (message1, ex.Message);
                u_ChartContainer.ShowUnavailable(
                   LocalisedString.Load("$ChartUnavailableMessage")
                   );
            }
        }

        // Drive the chart update from the server updates.
        // This gets called for each update from a server.
        private void m_ServerMetricMonitor_OnServerMetricUpdate(object sender, ServerMetricUpdateEventArgs e)
        {
            // Runs on the SDK's thread for each update. It checks the monitor first because the
            // monitor is the lock.
            if (m_ServerMetricMonitor != null)
            {
                lock(m_ServerMetricMonitor)
                {
                    if (!m_receivedHistoricData)
                    {
                        // Held until the worker merges the buffer into the historic data.
                        m_metricUpdates.Enqueue(e.MetricValue);
                    }
                    else
                    {
                        MetricValue value = e.MetricValue;
                        // Posted to the UI thread by SetChartPoint, which drops it unless a chart
                        // is loaded.
                        SetChartPoint(value.UtcTime, value.Value);
                    }
                }
            }
        }

        #endregion

        private void MetricThresholdGraphForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Set first, so callbacks already posted to the UI thread do nothing once they run.
            m_FormClosing = true;
            // Stopped only for licensed servers, because only those had the monitor started.
            if (m_ServerMetricMonitor != null && m_ServerIsLicensed)
            {
                try
                {
                    m_ServerMetricMonitor.Stop();
                } catch (Exception)
                {
                    // The form is closing, so any failure to stop is ignored.
                }
            }
        }

        private void MetricThresholdGraphForm_HelpRequested(object sender, HelpEventArgs hlpevent) 
        {
            // Help is shown only when a framework was supplied.
            if (m_Framework != null)
            {
                m_Framework.ShowHelp(DWCmiExtension.GetHelpTopic());
            }
        }

    }
}
