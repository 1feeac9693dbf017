/*
 * Lets the user pick one performance counter from those configured for a chosen server. The browse
 * button opens a single-object picker that hides servers below CpsVersion.Colorado, and the chosen
 * server is stored through MetricSourceServer. Each assignment to that property calls
 * RefreshDisplay, which rebuilds the list by matching the server's profile metrics against the
 * counters discovered on it; each row keeps its MetricCounter in Tag. Callers may call
 * SetSelectionRootNode before showing the dialog to give the picker a fixed root; otherwise the
 * discovery roots are mapped into the framework's current view. After OK, GetSelectedMetricCounter
 * returns the chosen row's counter.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Obrotro.CMI.DWExtension.CmoTypes.Server;
using Obrotro.CMI.DWExtension.CmoTypes.Config;
using Obrotro.CMI.DWExtension.Localisation;
using Obrotro.CMI.DWExtension.Types;
using System.Collections.Generic;
using Obrotro.CMI.CmiInterface;
using Obrotro.WinFormsControls.Forms;
using Obrotro.CpsSdk.Monitoring;
using Obrotro.CpsSdk;

namespace Obrotro.CMI.DWExtension.Forms
{
	/// <summary>
	/// Summary description for SelectMetricDialog.
	/// </summary>
	public class SelectMetricDialog : System.Windows.Forms.Form
	{
		#region Enhanced designer generated code
        private ListView u_metricListView;
        private ColumnHeader u_objectHeader;
        private ColumnHeader u_counterHeader;
        private ColumnHeader u_instanceHeader;
        private AssistiveText u_metricSourceMoreInfoLinkLabel;
        private TextBox u_sourceServerTextBox;
        private Label u_metricSourceServerLabel;
        private Label u_configuredMetricsLabel;
        private Button u_metricSourceServerBrowseButton;
        private Button u_okButton;
        private Button u_cancelButton;
        private Container components;
		#endregion

        /// <summary>
        /// Server whose counters are listed; null until the property is set, and while null the
        /// text box is blank and the list is not rebuilt.
        /// </summary>
        private Cmo m_metricSourceServer;
        private DWCmiExtension m_extension;
        /// <summary>
        /// Optional root handed to the picker as is; when null, the browse handler maps each
        /// discovery root node instead.
        /// </summary>
        private CmoTreeNode m_topLevelTreeNode;
        
        #region Construction
        /// <summary>
        /// The public constructor chains to this so the controls exist before RefreshDisplay
        /// touches them.
        /// </summary>
        private SelectMetricDialog()
        {
			InitializeComponent();
        }

        /// <summary>
        /// Only the extension is kept. No server is set yet, so the RefreshDisplay call here only
        /// blanks the text box.
        /// </summary>
        public SelectMetricDialog(DWCmiExtension extension, CollectionOfICmo scopeCmos, object context): this()
        {
            m_extension = extension;

            RefreshDisplay();
        }

        #endregion

		#region Public accessors

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Cmo MetricSourceServer
        {
            get { return m_metricSourceServer; }
            // Each set rebuilds the list, even for the same server; the browse handler compares
            // identifiers first to avoid that.
            set
            {
                m_metricSourceServer = value;
                RefreshDisplay();
            }
        }

        /// <summary>
        /// The list is single-select, so the count is one or zero; returns the row's Tag as a
        /// MetricCounter, or null when nothing is selected.
        /// </summary>
        public MetricCounter GetSelectedMetricCounter()
        {
            if (u_metricListView.SelectedItems.Count == 1)
            {
                return u_metricListView.SelectedItems[0].Tag as MetricCounter;
            }
            else
            {
                return null;
            }
        }

        public void SetSelectionRootNode(CmoTreeNode rootNode)
        {
            m_topLevelTreeNode = rootNode;
        }
        #endregion

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

        /// <summary>
        /// The three strings fill the object, counter and instance columns in that order; Tag keeps
        /// the counter so GetSelectedMetricCounter can return it.
        /// </summary>
        private void AddMetricCounter(MetricCounter counter)
        {
            ListViewItem item = u_metricListView.Items.Add (new ListViewItem(new string [] { counter.Object, counter.Counter, counter.Instance }));
            item.Tag = counter;
        }

        private void RefreshDisplay()
        {
            // Update target server
            u_sourceServerTextBox.Text = m_metricSourceServer == null ? 
                string.Empty : 
                m_metricSourceServer.Name;

            // Update metric list view
            if (m_metricSourceServer != null)
            {
                // BeginUpdate is paired with EndUpdate in the finally block, so painting resumes
                // even on the early return or an exception.
                u_metricListView.BeginUpdate();
                u_metricListView.Items.Clear();

                Dictionary<string, StringCollection> objectCounters = new Dictionary<string, StringCollection>();
                // Maps each discovered performance object name to its available counters and
                // instances, for lookup by configured metric name.
                Dictionary<string, AvailablePerformanceMetric> allObjectCounters = new Dictionary<string, AvailablePerformanceMetric>();

                try
                {
                    // For a server that is not an RM server the list is left cleared and empty.
                    if (m_metricSourceServer.IsRMServer)
                    {
                        ValueCollection<AvailablePerformanceMetric> performanceMetrics = m_metricSourceServer.FarmCmo.DiscoveredObjectsLookup.PerfmonObjects.GetPerfmonObjectsFor(m_metricSourceServer);
                        // A null result leaves the list cleared and empty; the finally block still
                        // calls EndUpdate.
                        if (performanceMetrics == null)
                            return;

                        foreach (AvailablePerformanceMetric available in performanceMetrics)
                        {
                            // Add throws on a repeated object name; the catch below passes that to
                            // the SDK error handler, and no rows exist yet because this loop runs
                            // before any AddMetricCounter.
                            allObjectCounters.Add(available.Object, available);
                        }

                        // A configured metric is listed only if its object was discovered and that
                        // object offers its counter; any other metric is skipped without notice.
                        foreach (PerfmonMetricCmo configured in m_metricSourceServer.AssociatedProfileCmo.PerfmonMetrics)
                        {
                            if (allObjectCounters.ContainsKey(configured.Name))
                            {
                                AvailablePerformanceMetric availableObjCounters = allObjectCounters[configured.Name];

                                if (availableObjCounters.QueryCounters().Contains(configured.CounterName))
                                {
                                    // The all-instances marker expands to one row per discovered
                                    // instance: a metric with that marker on an object with
                                    // instances A and B gives two rows, one ending in A and one in
                                    // B.
                                    if (configured.InstanceName == PerfmonMetricCmo.s_allInstancesString)
                                    {
                                        bool findMultipleInstances = false;
                                        // QueryInstances requires the out flag, but it is not read
                                        // here.
                                        foreach (string instName in availableObjCounters.QueryInstances(out findMultipleInstances))
                                        {
                                            AddMetricCounter(new MetricCounter(configured.Name, configured.CounterName, instName));
                                        }
                                    }
                                    else if (configured.InstanceName != string.Empty)
                                    {
                                        // A named instance gives exactly one row for that
                                        // instance.
                                        AddMetricCounter(new MetricCounter(configured.Name, configured.CounterName, configured.InstanceName));
                                    }
                                    else
                                    {
                                        // An empty instance name uses the two-argument
                                        // MetricCounter constructor, giving a row with no
                                        // instance.
                                        AddMetricCounter(new MetricCounter(configured.Name, configured.CounterName));
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Errors go to the SDK error handler and are not rethrown; rows added before
                    // the failure stay in the list.
                    m_extension.SDKErrorHandler.HandleSdkException(ex);
                }
                finally
                {
                    u_metricListView.EndUpdate();
                }
            }
        }

        /// <summary>
        /// Exclusion filter for the picker, where true hides the node. It hides nodes without a
        /// CMO, identifiers that don't resolve to a server, servers whose alarm state is
        /// AlarmStateDoesNotExist, and servers whose version is below CpsVersion.Colorado.
        /// </summary>
        public bool FilterLegacyServers(CmoTreeNode node)
        {
            if (node == null || node.Cmo == null)
            {
                return true;
            }

            Obrotro.CMI.DWExtension.CmoTypes.Server.Cmo server = m_extension.DiscoveryManager.GetCmoFromGoid(node.Cmo.GlobalObjectIdentifier) as Obrotro.CMI.DWExtension.CmoTypes.Server.Cmo;

            if (server == null || server.AlarmState == AlarmState.AlarmStateDoesNotExist)
            {
                return true;
            }

            return server.CpsServerVersion < CpsVersion.Colorado;
        }

        /// <summary>
        /// Does nothing when the framework is null. Otherwise it shows the picker and, on OK with a
        /// node chosen, resolves that node to a server by its global identifier.
        /// </summary>
        private void metricSourceServerBrowseButton_Click(object sender, System.EventArgs e)
        {
            ICmiFramework3 framework = m_extension.Framework;
            if (framework != null )
            {
                CollectionOfCmoTreeNode selectionNodes = new CollectionOfCmoTreeNode();
                CmoTreeNode selectionNode;

                if (m_topLevelTreeNode != null)
                {
                    // If we've already been pass the top level node for selection, then
                    // we don't need to map back here, we can just send it in, and the
                    // head won't spin around.
                    selectionNodes.Add(m_topLevelTreeNode);
                }
                else
                {
                    // Otherwise, this is a drill down selection, and we need to map
                    // the root nodes to the current drill down in the framework.
                    foreach (CmoTreeNode rootNode in m_extension.DiscoveryManager.RootNodes)
                    {
                        // Each root's CMO is cast to a farm CMO to get its path, and the framework
                        // returns the matching node for this product's GUID; roots with no match
                        // are dropped.
                        selectionNode = framework.GetCmoTreeNodeForPath(((Obrotro.CMI.DWExtension.CmoTypes.Farm.Cmo)rootNode.Cmo).Path, m_extension.ProductGuid.ToString());
                        if (selectionNode != null)
                        {
                            selectionNodes.Add(selectionNode);
                        }
                    }
                }

                // Passing null as the type collection makes the picker use its no-types title
                // text.
                SelectSingleObjectDialog ssoDialog = new SelectSingleObjectDialog(this.m_extension, selectionNodes, null);
                ssoDialog.AddFilter(new ExcludeCmoTreeNodeDelegate(FilterLegacyServers));

                if (DialogResult.OK == ssoDialog.ShowDialog())
                {
                    if (ssoDialog.SelectedNode != null)
                    {
                        Cmo server = this.m_extension.DiscoveryManager.GetCmoFromGoid(ssoDialog.SelectedNode.Cmo.GlobalObjectIdentifier) as Cmo;
                        if (server != null)
                        {
                            // Reassigning only when the identifier changes avoids rebuilding the
                            // list for the same server.
                            if (MetricSourceServer == null || MetricSourceServer.GlobalObjectIdentifier != server.GlobalObjectIdentifier)
                            {
                                MetricSourceServer = server;
                            }
                        }
                    }
                }
            }
        }

        private void metricListView_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // With MultiSelect off, OK is enabled exactly when one row is selected.
            u_okButton.Enabled = (u_metricListView.SelectedItems.Count == 0) ? false : true;
        }

        /// <summary>
        /// The list is a single-select details view with full-row selection, OK and Cancel carry
        /// their dialog results, and the Shown, HelpRequested and Load handlers are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectMetricDialog));
            this.u_metricSourceServerLabel = new System.Windows.Forms.Label();
            this.u_sourceServerTextBox = new System.Windows.Forms.TextBox();
            this.u_metricSourceServerBrowseButton = new System.Windows.Forms.Button();
            this.u_configuredMetricsLabel = new System.Windows.Forms.Label();
            this.u_metricListView = new System.Windows.Forms.ListView();
            this.u_objectHeader = new System.Windows.Forms.ColumnHeader();
            this.u_counterHeader = new System.Windows.Forms.ColumnHeader();
            this.u_instanceHeader = new System.Windows.Forms.ColumnHeader();
            this.u_metricSourceMoreInfoLinkLabel = new Obrotro.WinFormsControls.Forms.AssistiveText();
            this.u_cancelButton = new System.Windows.Forms.Button();
            this.u_okButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // u_metricSourceServerLabel
            // 
            resources.ApplyResources(this.u_metricSourceServerLabel, "u_metricSourceServerLabel");
            this.u_metricSourceServerLabel.Name = "u_metricSourceServerLabel";
            // 
            // u_sourceServerTextBox
            // 
            resources.ApplyResources(this.u_sourceServerTextBox, "u_sourceServerTextBox");
            this.u_sourceServerTextBox.Name = "u_sourceServerTextBox";
            this.u_sourceServerTextBox.ReadOnly = true;
            // 
            // u_metricSourceServerBrowseButton
            // 
            resources.ApplyResources(this.u_metricSourceServerBrowseButton, "u_metricSourceServerBrowseButton");
            this.u_metricSourceServerBrowseButton.Name = "u_metricSourceServerBrowseButton";
            this.u_metricSourceServerBrowseButton.Click += new System.EventHandler(this.metricSourceServerBrowseButton_Click);
            // 
            // u_configuredMetricsLabel
            // 
            resources.ApplyResources(this.u_configuredMetricsLabel, "u_configuredMetricsLabel");
            this.u_configuredMetricsLabel.Name = "u_configuredMetricsLabel";
            // 
            // u_metricListView
            // 
            this.u_metricListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.u_objectHeader,
            this.u_counterHeader,
            this.u_instanceHeader});
            this.u_metricListView.FullRowSelect = true;
            this.u_metricListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.u_metricListView.HideSelection = false;
            resources.ApplyResources(this.u_metricListView, "u_metricListView");
            this.u_metricListView.MultiSelect = false;
            this.u_metricListView.Name = "u_metricListView";
            this.u_metricListView.UseCompatibleStateImageBehavior = false;
            this.u_metricListView.View = System.Windows.Forms.View.Details;
            this.u_metricListView.SelectedIndexChanged += new System.EventHandler(this.metricListView_SelectedIndexChanged);
            // 
            // u_objectHeader
            // 
            resources.ApplyResources(this.u_objectHeader, "u_objectHeader");
            // 
            // u_counterHeader
            // 
            resources.ApplyResources(this.u_counterHeader, "u_counterHeader");
            // 
            // u_instanceHeader
            // 
            resources.ApplyResources(this.u_instanceHeader, "u_instanceHeader");
            // 
            // u_metricSourceMoreInfoLinkLabel
            // 
            this.u_metricSourceMoreInfoLinkLabel.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.u_metricSourceMoreInfoLinkLabel, "u_metricSourceMoreInfoLinkLabel");
            this.u_metricSourceMoreInfoLinkLabel.Name = "u_metricSourceMoreInfoLinkLabel";
            // 
            // u_cancelButton
            // 
            this.u_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.u_cancelButton, "u_cancelButton");
            this.u_cancelButton.Name = "u_cancelButton";
            // 
            // u_okButton
            // 
            this.u_okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.u_okButton, "u_okButton");
            this.u_okButton.Name = "u_okButton";
            // 
            // SelectMetricDialog
            // 
            this.AcceptButton = this.u_okButton;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.u_cancelButton;
            this.Controls.Add(this.u_okButton);
            this.Controls.Add(this.u_cancelButton);
            this.Controls.Add(this.u_metricSourceMoreInfoLinkLabel);
            this.Controls.Add(this.u_metricListView);
            this.Controls.Add(this.u_configuredMetricsLabel);
            this.Controls.Add(this.u_metricSourceServerBrowseButton);
            this.Controls.Add(this.u_sourceServerTextBox);
            this.Controls.Add(this.u_metricSourceServerLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelectMetricDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Shown += new System.EventHandler(this.SelectMetricDialog_Shown);
            this.HelpRequested += new HelpEventHandler(SelectMetricDialog_HelpRequested);
            this.Load += new System.EventHandler(this.SelectMetricDialog_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private void SelectMetricDialog_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Selecting the first row raises SelectedIndexChanged, which enables OK, so pressing OK at
        /// once returns that row's counter.
        /// </summary>
        private void SelectMetricDialog_Shown(object sender, EventArgs e)
        {
            if (u_metricListView.Items.Count > 0)
            {
                u_metricListView.Focus();
                u_metricListView.Items[0].Selected = true;
            }

        }

        private void SelectMetricDialog_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            // Guarded because the extension can be null when help is requested.
            if (m_extension != null)
            {
                m_extension.Framework.ShowHelp(DWCmiExtension.GetHelpTopic());
            }
        }

    }
}
