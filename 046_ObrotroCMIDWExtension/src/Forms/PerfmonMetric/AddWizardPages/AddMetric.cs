using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Obrotro.CpsSdk;
using Obrotro.WinFormsControls.Forms;

using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib.CustomControls.PropertyEditor;
using Obrotro.CMI.DWExtension.CmoTypes.Config;
using Farm = Obrotro.CMI.DWExtension.CmoTypes.Farm;
using Obrotro.CMI.DWExtension.CmoTypes.Server;
using Obrotro.CMI.DWExtension.Localisation;
using Obrotro.CMI.DWExtension.Types;

using Obrotro.CpsSdk.Monitoring;

namespace Obrotro.CMI.DWExtension.Forms.PerfmonMetric.AddWizardPages
{
    /// <summary>
    /// Dialog user interface for adding a new performance monitoring metric.
    /// </summary>
	public class AddMetric : PageBase
	{
        #region controls

        private Label u_serverLabel;
        private TextBox u_fromServerField;
        private Button u_browseServer;
        private ComboBox u_objectCombo;
        private Label u_objectLabel;
        private Label u_counterLabel;
        private ListView u_instanceList;
        private ListView u_counterList;
        private Label u_instanceLabel;
        private RadioButton u_selectedInstances;
        private RadioButton u_allInstancesRadioCheck;
        private Obrotro.WinFormsControls.Forms.TLabel u_serverAssistiveText;
        private System.ComponentModel.IContainer components;
        private Cmo m_sourceServer;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader1;
        private object m_context;
        private MonitoringProfileCmoBase m_profile;
        private bool m_selectedObjectHasInstances;
        private AddMetricWizard m_wizard;
        #endregion controls

        /// <summary>
        /// Initializes a new instance of the AddMetrics class.
        /// </summary>
        /// <param name="sourceServer">The source server where metrics are obtained.</param>
        /// <param name="context">Context referencing the appropriate ICmiBase</param>
        /// <param name="profile">the monitoring profile we are looking at</param>
        private AddMetric()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        public AddMetric(
            Cmo sourceServer,
            Object context,
            MonitoringProfileCmoBase profile,
            AddMetricWizard wizard)
			: this()
		{
            m_wizard = wizard;
            this.m_sourceServer = sourceServer;
            this.m_profile = profile;
            LoadObjectData(sourceServer);

            this.WizardHeaderDescription = LocalisedString.Load("$SelectPerfmonMetricDescription");
            this.WizardPageTitle = LocalisedString.Load("$SelectPerfmonMetricTitle");
            this.m_context = context;
		}

        private void LoadObjectData(Cmo sourceServer)
        {
            LoadObjectData(sourceServer, null);
        }

        private void LoadObjectData(Cmo sourceServer, String selectedObject)
        {
            try
            {
                this.u_fromServerField.Text = sourceServer.Name;

                Cursor.Current = Cursors.WaitCursor;

                ValueCollection<AvailablePerformanceMetric> objects = null;
                // query for available perfmon objects.

                objects = m_sourceServer.FarmCmo.DiscoveredObjectsLookup.PerfmonObjects.GetPerfmonObjectsFor(sourceServer);

                // A failed connection is reported only through this flag, after the query returns.
                // The wizard is closed without the cancel prompt, and the lists are left untouched
                // because this page is going away.
                if (m_sourceServer.FarmCmo.DiscoveredObjectsLookup.PerfmonObjects.ConnectionFailure)
                {
                    // This means the user was warned about a connection failure and chose to continue
                    // When we do continue all the data isn't going to load, the wizard will close.
                    // so disable the confirmation to close the wizard
                    m_wizard.ShowCancelConfirmation = false;
                    m_wizard.Close();
                    return;
                }

                // No objects means every list is emptied. PageValidate then refuses Next with the
                // enumeration error, since the combo has no items.
                if (null == objects)
                {
                    this.u_objectCombo.Items.Clear();
                    this.u_counterList.Items.Clear();
                    this.u_instanceList.Items.Clear();
                    return;
                }

                this.u_objectCombo.BeginUpdate();

                this.u_objectCombo.Items.Clear();

                PerfmonObject selected = null;
                int x = 0;

                foreach (AvailablePerformanceMetric item in objects)
                {

                    // Note that we want to add the interface collection rather than just return the items
                    // of the underlying SdkObject
                    PerfmonObject obj = new PerfmonObject(item);
                    this.u_objectCombo.Items.Add(obj);
                    // Match by object name, the same text PerfmonObject.ToString returns. This
                    // lets a reload against another server keep the object that was chosen before,
                    // if that server offers it.
                    if (selectedObject != null && item.Object == selectedObject)
                    {
                        selected = obj;
                    }
                    x++;
                }

                this.u_objectCombo.EndUpdate();

                // Selecting an item raises SelectedIndexChanged, which fills the instance and
                // counter lists. The combo is Sorted, so index 0 is the first object by name.
                // Nothing is selected when no objects came back.
                if (this.u_objectCombo.Items.Count > 0)
                {
                    if (selected == null)
                    {
                        this.u_objectCombo.SelectedIndex = 0;
                    }
                    else
                    {
                        this.u_objectCombo.SelectedItem = selected;
                    }
                }
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// This is a hack to recreate the MetricCmo on the server for display purposes.
        /// 
        /// When a perfmon collection object is created, the monitoring profile is immediately saved.
        /// This is directly accessible to the user adding the metric, if they choose to cancel
        /// the wizard in the future, the metric in the native profile object will not be removed.
        /// 
        /// This could be changed if CPS exposed a ServerPerformanceMetricCollection.Remove() function.
        /// </summary>
        internal ServerPerformanceMetric CreateMetricComObject(Obrotro.CpsSdk.MonitoringProfile profile)
        {

            // Now construct the instance object.



            // Three different options here, although, we should only allow the selection
            // of all instances when the selected object has instances to monitor in the first place.
            // 1) object has no instance, and hence combo is empty, and all instance checkbox is unchecked
            // 2) object has at least one instance, and remains as default or all instances is toggled.
            // 3) object has at least one instance, and user selects a specific instance.
            // similarily, an object could have no instances, and hence can't be an object we are looking for.
            // since we don't want to return objects with no instances anyway.

            // first work out the object.
            string perfObject = ((PerfmonObject)u_objectCombo.SelectedItem).ToString();
            // Stays empty when no counter is selected; the empty string is passed to AddNew as is.
            string perfCounter = "";
            
            if (u_counterList.SelectedItems.Count > 0)
            {
                perfCounter = u_counterList.SelectedItems[0].Text;
            }

            // null instanceName together with allInstances false means a metric with no instance.
            string instanceName = null;
            bool allInstances = false;

            // All instances is honoured only if the last QueryInstances reported that the object
            // has instances. Otherwise the selected list item is used, or null if there is none.
            if (u_allInstancesRadioCheck.Checked && m_selectedObjectHasInstances)
            {
                allInstances = true;
               

            }
            else if (u_instanceList.SelectedItems.Count > 0)
            {
                instanceName = u_instanceList.SelectedItems[0].Text;

            }

            try
            {
                // The metric is added to the profile passed in. The wizard passes a clone, so a
                // failure here leaves the real profile unchanged.
                ServerPerformanceMetric metricObj = profile.ServerPerformanceMetrics.AddNew(perfObject, perfCounter, instanceName, allInstances);
                return metricObj;
            }
            catch (Exception exception)
            {
                // The error is reported here and null is returned; the caller treats null as
                // failure and does not save.
                m_sourceServer.FarmCmo.Extension.SDKErrorHandler.HandleSdkException(exception);
                return null;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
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

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddMetric));
            this.u_serverLabel = new System.Windows.Forms.Label();
            this.u_fromServerField = new System.Windows.Forms.TextBox();
            this.u_browseServer = new System.Windows.Forms.Button();
            this.u_objectCombo = new System.Windows.Forms.ComboBox();
            this.u_objectLabel = new System.Windows.Forms.Label();
            this.u_counterLabel = new System.Windows.Forms.Label();
            this.u_instanceList = new System.Windows.Forms.ListView();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.u_instanceLabel = new System.Windows.Forms.Label();
            this.u_counterList = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.u_selectedInstances = new System.Windows.Forms.RadioButton();
            this.u_allInstancesRadioCheck = new System.Windows.Forms.RadioButton();
            this.u_serverAssistiveText = new Obrotro.WinFormsControls.Forms.TLabel();
            this.SuspendLayout();
            // 
            // u_serverLabel
            // 
            resources.ApplyResources(this.u_serverLabel, "u_serverLabel");
            this.u_serverLabel.Name = "u_serverLabel";
            // 
            // u_fromServerField
            // 
            resources.ApplyResources(this.u_fromServerField, "u_fromServerField");
            this.u_fromServerField.Name = "u_fromServerField";
            this.u_fromServerField.ReadOnly = true;
            // 
            // u_browseServer
            // 
            resources.ApplyResources(this.u_browseServer, "u_browseServer");
            this.u_browseServer.Name = "u_browseServer";
            this.u_browseServer.Click += new System.EventHandler(this.u_browseServer_Click);
            // 
            // u_objectCombo
            // 
            resources.ApplyResources(this.u_objectCombo, "u_objectCombo");
            this.u_objectCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.u_objectCombo.Name = "u_objectCombo";
            this.u_objectCombo.Sorted = true;
            this.u_objectCombo.SelectedIndexChanged += new System.EventHandler(this.u_objectCombo_SelectedIndexChanged);
            // 
            // u_objectLabel
            // 
            resources.ApplyResources(this.u_objectLabel, "u_objectLabel");
            this.u_objectLabel.Name = "u_objectLabel";
            // 
            // u_counterLabel
            // 
            resources.ApplyResources(this.u_counterLabel, "u_counterLabel");
            this.u_counterLabel.Name = "u_counterLabel";
            // 
            // u_instanceList
            // 
            resources.ApplyResources(this.u_instanceList, "u_instanceList");
            this.u_instanceList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader2});
            this.u_instanceList.FullRowSelect = true;
            this.u_instanceList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.u_instanceList.HideSelection = false;
            this.u_instanceList.MultiSelect = false;
            this.u_instanceList.Name = "u_instanceList";
            this.u_instanceList.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.u_instanceList.UseCompatibleStateImageBehavior = false;
            this.u_instanceList.View = System.Windows.Forms.View.Details;
            this.u_instanceList.EnabledChanged += new System.EventHandler(this.u_instanceList_EnabledChanged);
            this.u_instanceList.SizeChanged += new System.EventHandler(this.u_instanceList_SizeChanged);
            // 
            // columnHeader2
            // 
            resources.ApplyResources(this.columnHeader2, "columnHeader2");
            // 
            // u_instanceLabel
            // 
            resources.ApplyResources(this.u_instanceLabel, "u_instanceLabel");
            this.u_instanceLabel.Name = "u_instanceLabel";
            // 
            // u_counterList
            // 
            resources.ApplyResources(this.u_counterList, "u_counterList");
            this.u_counterList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this.u_counterList.FullRowSelect = true;
            this.u_counterList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.u_counterList.HideSelection = false;
            this.u_counterList.MultiSelect = false;
            this.u_counterList.Name = "u_counterList";
            this.u_counterList.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.u_counterList.UseCompatibleStateImageBehavior = false;
            this.u_counterList.View = System.Windows.Forms.View.Details;
            this.u_counterList.SizeChanged += new System.EventHandler(this.u_counterList_SizeChanged);
            // 
            // columnHeader1
            // 
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // u_selectedInstances
            // 
            this.u_selectedInstances.Checked = true;
            resources.ApplyResources(this.u_selectedInstances, "u_selectedInstances");
            this.u_selectedInstances.Name = "u_selectedInstances";
            this.u_selectedInstances.TabStop = true;
            this.u_selectedInstances.CheckedChanged += new System.EventHandler(this.u_selectedInstances_CheckedChanged);
            // 
            // u_allInstancesRadioCheck
            // 
            resources.ApplyResources(this.u_allInstancesRadioCheck, "u_allInstancesRadioCheck");
            this.u_allInstancesRadioCheck.Name = "u_allInstancesRadioCheck";
            this.u_allInstancesRadioCheck.TabStop = true;
            this.u_allInstancesRadioCheck.CheckedChanged += new System.EventHandler(this.u_allInstancesRadioCheck_CheckedChanged);
            // 
            // u_serverAssistiveText
            // 
            this.u_serverAssistiveText.AccessibleName = null;
            this.u_serverAssistiveText.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.u_serverAssistiveText, "u_serverAssistiveText");
            this.u_serverAssistiveText.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_serverAssistiveText.MultiLine = true;
            this.u_serverAssistiveText.Name = "u_serverAssistiveText";
            this.u_serverAssistiveText.TruncatedToolTipText = null;
            this.u_serverAssistiveText.UnTruncatedToolTipText = null;
            // 
            // AddMetric
            // 
            this.Controls.Add(this.u_serverAssistiveText);
            this.Controls.Add(this.u_allInstancesRadioCheck);
            this.Controls.Add(this.u_selectedInstances);
            this.Controls.Add(this.u_instanceList);
            this.Controls.Add(this.u_instanceLabel);
            this.Controls.Add(this.u_counterList);
            this.Controls.Add(this.u_counterLabel);
            this.Controls.Add(this.u_objectCombo);
            this.Controls.Add(this.u_objectLabel);
            this.Controls.Add(this.u_browseServer);
            this.Controls.Add(this.u_fromServerField);
            this.Controls.Add(this.u_serverLabel);
            this.Name = "AddMetric";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

        private void u_browseServer_Click(object sender, EventArgs e)
        {

            // Show the tree structure.

            Farm.Cmo farm = m_sourceServer.FarmCmo;

            ICmo topLevelServerFolderCmo = farm.Extension.GetTopLevelServerFolderCmoForFarm(farm.Name);

            // Next construct the starting tree CmoTreeNode
            CmoTreeNode treeNode = Types.CmoHelper.GetTreeNodeForTopLevelServerFolderCmo(topLevelServerFolderCmo, farm.Extension);

            CollectionOfCmoTreeNode roots = new CollectionOfCmoTreeNode();
            roots.Add(treeNode);


            SelectSingleObjectDialog dialog = new SelectSingleObjectDialog(farm.Extension, roots as CollectionOfCmoTreeNode, null as CollectionOfICboType);
            // FilterLegacyServers returns true for nodes with no Cmo, no matching server Cmo, a
            // server that is not IsRMServer or is Missing, or one older than
            // ServerVersion.Presidio.
            dialog.AddFilter(FilterLegacyServers);
            
            if (DialogResult.OK != dialog.ShowDialog())
            {
                return;
            }


            ICmo cmo = dialog.SelectedNode.Cmo;

            // The dialog node is mapped back to its server Cmo by global identifier. If the node
            // is not a server Cmo, the cast gives null and nothing is reloaded.
            Cmo sourceServer = farm.Extension.DiscoveryManager.GetCmoFromGoid(
                cmo.GlobalObjectIdentifier) as Cmo;


            if (null != sourceServer)
            {
                if (this.u_objectCombo.SelectedItem != null)
                {
                    // The current object name is passed on, so the same object stays selected on
                    // the newly chosen server when it exists there.
                    LoadObjectData(sourceServer, this.u_objectCombo.SelectedItem.ToString());
                }
                else
                {
                    LoadObjectData(sourceServer);
                }
            }

        }
        public bool FilterLegacyServers(CmoTreeNode node)
        {
            if (null == node || null == node.Cmo)
            {
                return true;
            }

            Cmo server = m_sourceServer.FarmCmo.Extension.DiscoveryManager.GetCmoFromGoid(
                node.Cmo.GlobalObjectIdentifier) as Cmo;

            if (null == server)
            {
                return true;
            }

            if (server.IsRMServer == false || server.AlarmState == AlarmState.Missing)
            {
                return true;
            }

            if (server.CpsServerVersion < CpsVersion.Ohio)
            {
                return true;
            }
            return false;
        }

        private void SortAndAddToListview(StringCollection instances, ListView listview)
        {
            List<string> list = new List<string>();

            foreach (string item in instances)
            {
                list.Add(item);
            }

            // Sort followed by Reverse adds the items in descending order, for example a, b, c is
            // added as c, b, a.
            list.Sort();
            list.Reverse();

            foreach (string item in list)
            {
                listview.Items.Add(item);
            }
        }

        private void u_objectCombo_SelectedIndexChanged(object sender, EventArgs e)
        {

            // -1 occurs after the combo is cleared, for example by the failure path below; there
            // is nothing to load then.
            if (u_objectCombo.SelectedIndex == -1)
            {
                return;
            }
            
            // get the associated SDK data behinds the CMI interface selections.
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                AvailablePerformanceMetric availableMetric = 
                    ((PerfmonObject)u_objectCombo.SelectedItem).PerformanceObject;

                StringCollection instances = null;

                try
                {                
                    // The out parameter records whether the object has instances at all. This can
                    // be true even when no instance names come back, and CreateMetricComObject
                    // relies on it.
                    instances = availableMetric.QueryInstances(out m_selectedObjectHasInstances);
                }
                catch (Exception exception)
                {
                    // All three lists are cleared, so Next is blocked by the enumeration error in
                    // PageValidate.
                    m_sourceServer.FarmCmo.Extension.SDKErrorHandler.HandleSdkException(exception);

                    // zap the combo box.
                    u_objectCombo.Items.Clear();
                    u_instanceList.Items.Clear();
                    u_counterList.Items.Clear();
                    return;
                }

                
                u_instanceList.BeginUpdate();

                u_instanceList.Items.Clear();


                if (instances.Count == 0)
                {
                    // Instances exist but none could be listed, so All Instances is the only
                    // choice left.
                    if (m_selectedObjectHasInstances)
                    {
                        // this query failed, but it would be wrong to permit to add metric.
                        u_instanceList.Enabled = false;
                        u_allInstancesRadioCheck.Enabled = true;
                        u_allInstancesRadioCheck.Checked = true;
                        u_selectedInstances.Enabled = false;

                    }
                    else
                    {
                        // there's no point offering any other options here.
                        u_instanceList.Enabled = false;
                        u_allInstancesRadioCheck.Enabled = false;
                        u_selectedInstances.Enabled = false;
                    }
                }
                else
                {
                    // The list could have been disabled because of selected objects with no counters.
                    u_allInstancesRadioCheck.Enabled = true;
                    u_selectedInstances.Enabled = true;
                    // The list is usable only in specific-instance mode, matching the radio
                    // handlers below.
                    u_instanceList.Enabled = !u_allInstancesRadioCheck.Checked;
                    
                    SortAndAddToListview(instances, u_instanceList);
                }

                u_instanceList.EndUpdate();

                if (u_instanceList.Items.Count > 0)
                {
                    // The first item is preselected so that Next passes validation without an
                    // explicit choice.
                    u_instanceList.Items[0].Selected = true;

                }
                // Width -2 sizes the column to its header, and as the only column it stretches to
                // fill the list.
                u_instanceList.Columns[0].Width = -2 ;
                
                StringCollection counters = null;
                try
                {                
                    counters = availableMetric.QueryCounters();
                }
                catch (Exception exception)
                {
                    // By this point the instance list has already been refilled for the new
                    // object.
                    m_sourceServer.FarmCmo.Extension.SDKErrorHandler.HandleSdkException(exception);

                    return;
                }

                u_counterList.BeginUpdate();
                u_counterList.Items.Clear();

                SortAndAddToListview(counters, u_counterList);
                
                u_counterList.EndUpdate();

                if (u_counterList.Items.Count > 0)
                {
                    // The first counter is preselected for the same reason as the first instance.
                    u_counterList.Items[0].Selected = true;
                   
                }
                u_counterList.Columns[0].Width = -2;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        #region Event handlers
        private void u_allInstancesRadioCheck_CheckedChanged(object sender, EventArgs e)
        {
            // Both radio handlers derive the state from the all-instances button, so whichever one
            // fires leaves the list in step.
            u_instanceList.Enabled = !u_allInstancesRadioCheck.Checked;
        }

        private void u_selectedInstances_CheckedChanged(object sender, EventArgs e)
        {
            u_instanceList.Enabled = !u_allInstancesRadioCheck.Checked;
        }
        #endregion

        #region Event Overrides
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);

		}
        #endregion

        #region PageBase overrides
        /// <summary>
        /// This methds is called when the wizard navigates to the next page in the sequence.
        /// </summary>
        /// <param name="navigation">Navigation direction being peformed by the Wizard</param>
        public override bool PageValidate(EditorNavigation navigation)
        {

            // Check the validity of what's selected on this page before the wizard navigates to the next page.
            if (navigation == EditorNavigation.Next)
            {
                // An empty combo means enumeration failed or found nothing, so there is no object
                // to build a metric from.
                if (u_objectCombo.Items.Count == 0)
                {
                    CtxMessageBox.Show(
                        LocalisedString.Load("$AddMetricEnumerationErrorText"),
                        LocalisedString.Load("$AddMetricEnumerationErrorCaption"), CtxButton.OK, MessageBoxIcon.Error);
                    return false;
                }


                bool counterOK = true;
                bool instanceOK = true;

                // A counter is required only when the object offers counters.
                if (u_counterList.Items.Count > 0 && u_counterList.SelectedItems.Count == 0)
                {
                    counterOK = false;
                }

                // Perfmon doesn't require instances, but if there is some, and no selection, prompt.
                if (u_instanceList.Items.Count > 0 && u_instanceList.SelectedItems.Count == 0 
                    && u_allInstancesRadioCheck.Enabled == true  && u_allInstancesRadioCheck.Checked == false)
                {
                    instanceOK = false;
                }


                // The messages only inform the user. The duplicate check still runs, and the final
                // return blocks navigation if either check failed.
                if (counterOK && (instanceOK == false))
                {
                    CtxMessageBox.Show(
                        LocalisedString.Load("$SelectAMetricInstanceToMonitor"),
                        LocalisedString.Load("$SelectMetricInstanceCaption"), CtxButton.OK, MessageBoxIcon.Information);
                }
                else if (counterOK == false && instanceOK != false)
                {
                    CtxMessageBox.Show(
                        LocalisedString.Load("$SelectMetricCounterToMonitor"),
                        LocalisedString.Load("$SelectMetricCounterCaption"), CtxButton.OK, MessageBoxIcon.Information);

                }
                else if (!counterOK && !instanceOK)
                {
                    CtxMessageBox.Show(
                        LocalisedString.Load("$SelectMetricCounterAndInstanceToMonitor"),
                        LocalisedString.Load("$SelectMetricCounterAndInstanceCaption"), CtxButton.OK, MessageBoxIcon.Information);

                }
                try
                {
                    foreach (ServerPerformanceMetric metric in m_profile.SdkObject.ServerPerformanceMetrics)
                    {
                        // A duplicate has the same object and counter, and either both cover all
                        // instances or the instance names are equal.
                        if (metric.Object == SelectedPerfomanceCounter[0] &&
                            metric.Counter == SelectedPerfomanceCounter[1])
                        {
                            //Equivelency doesn't mean the exact same instance.  We have a more complete check here
                            if ((metric.AllInstances && u_allInstancesRadioCheck.Checked) || metric.Instance == SelectedPerfomanceCounter[2])
                            {
                                CtxMessageBox.Show(LocalisedString.Load("$DuplicateMetric"),
                                    LocalisedString.Load("$DuplicateMetricCaption"), CtxButton.OK, MessageBoxIcon.Information);
                                return false;
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    // An SDK error while reading the existing metrics blocks navigation rather
                    // than risking a duplicate.
                    m_profile.Extension.SDKErrorHandler.HandleSdkException(e);
                    return false;
        }
                return counterOK && instanceOK;
    }

            // Directions other than Next are left to the base page.
            return base.PageValidate(navigation);
        }
        #endregion

        #region Private functions
        /// <summary>
        /// This exposes the metrics as an array of strings
        /// </summary>
        public string[] SelectedPerfomanceCounter
        {

            // Rebuilt on every read from the current control state. It returns null only when the
            // combo is empty; otherwise it returns {object, counter, instance}, where the counter
            // is "" if none is selected and the instance is "All Instances" if that radio is
            // checked, or "" if nothing is chosen.
            get
            {
                // From the various locations we should be able to determine the object/instance
                // pair for which we should create a new MetricCmo
                // do this once, when we hit finish.
                // There might be metrics with no instances, although return back strings.

                if (u_objectCombo.Items.Count == 0)
                {
                    return null;
                }
                // first work out the object.
                string perfObject = ((PerfmonObject)u_objectCombo.SelectedItem).ToString();
                string perfCounter = "";

                if (u_counterList.SelectedItems.Count > 0)
                {
                    perfCounter = u_counterList.SelectedItems[0].Text;
                }

                // Now construct the instance object.
                string instanceName = "";



                // Three different options here, although, we should only allow the selection
                // of all instances when the selected object has instances to monitor in the first place.
                // 1) object has no instance, and hence combo is empty, and all instance checkbox is unchecked
                // 2) object has at least one instance, and remains as default or all instances is toggled.
                // 3) object has at least one instance, and user selects a specific instance.
                if (u_allInstancesRadioCheck.Checked)
                {
                    // This literal is what the duplicate check compares against and what the edit
                    // page description shows.
                    instanceName = "All Instances";

                }
                else if (u_instanceList.SelectedItems.Count > 0)
                {
                    instanceName = u_instanceList.SelectedItems[0].Text;

                }
                return new string[] { perfObject, perfCounter, instanceName };
            }
        }
        #endregion

        private void u_counterList_Enter(object sender, EventArgs e)
        {
            if (u_counterList.FocusedItem != null)
            {
                u_counterList.FocusedItem.Selected = true;
            }
        }

        private void u_counterList_SizeChanged(object sender, EventArgs e)
        {
            if (u_counterList.Columns.Count > 0)
            {
                u_counterList.Columns[0].Width = -2;
            }
        }

        private void u_instanceList_SizeChanged(object sender, EventArgs e)
        {
            if (u_instanceList.Columns.Count > 0)
            {
                u_instanceList.Columns[0].Width = -2;
            }
        }

        private void u_instanceList_EnabledChanged(object sender, EventArgs e)
        {
            // This hides the highlight in the selected item, so it's obvious that the
            // selected item won't have any effect.
            u_instanceList.HideSelection = !u_instanceList.Enabled;
        }
    }

    /// <summary>
    /// Helper wrapper to refer to the PerfmonObject instance in a more .NET friendly way.
    /// </summary>
    public class PerfmonObject : IComparable
    {
        private AvailablePerformanceMetric m_permonObject;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="perfmonObject"></param>
        internal PerfmonObject(AvailablePerformanceMetric perfmonObject)
        {
            m_permonObject = perfmonObject;
        }

        /// <summary>
        /// Allows friend classes to access the underlying SDK metric in the instance.
        /// </summary>
        internal AvailablePerformanceMetric PerformanceObject
        {
            get
            {
                return m_permonObject;
            }
        }

        /// <summary>
        /// Override the ToString to provide a string to display in the combo box.
        /// </summary>
        public override string ToString()
        {
            // The object name serves as the combo text and as the key for matching and sorting.
            return m_permonObject.Object;
        }


        #region IComparable
        /// <summary>
        /// Implements IComparable interface.
        /// </summary>
        public int CompareTo(object y)
        {
            if (y is PerfmonObject)
            {
                PerfmonObject performanceMetric = y as PerfmonObject;
                
                // Names are compared with string.CompareTo, which is culture-sensitive.
                return this.ToString().CompareTo(performanceMetric.ToString());

            }

            // we don't want to throw exceptions
            return (-1);
        }
        #endregion
    }
}
