using System;
using System.Resources;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.DWExtension;
using Obrotro.CMI.DWExtension.Forms;
using Obrotro.CMI.DWExtension.Localisation;
using Obrotro.CMI.DWExtension.Tasks.ActiveContent.Custom;
using Obrotro.CMI.DWExtension.Types;

using Obrotro.WinFormsControls.Forms;

namespace Obrotro.CMI.DWExtension.Forms
{
    /// <summary>
    /// Dialog for creating a new custom metric data task
    /// </summary>
    public partial class NewCustomMetricDataTaskDialog : Form
    {
        /// <summary>
        /// Constructor.  Required for designer support.
        /// </summary>
        public NewCustomMetricDataTaskDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="cmos">The currently selected scope</param>
        /// <param name="extension">The main CMI extension</param>
        /// <param name="context">The UI context</param>
        public NewCustomMetricDataTaskDialog(CollectionOfICmo cmos, DWCmiExtension extension, object context)
        {
            InitializeComponent();
            
            // Must exist before InitializeDialogTree, which reaches it through the
            // SelectMetricDialog property.
            u_selectMetricDialog = new SelectMetricDialog(extension, cmos, context);
            m_existingCustomTasks = extension.CustomActiveContentTasks;

            InitializeDialogTree(cmos, extension);

            // Only the prompt text is shown and Tag stays null, so GetCustomTaskInfo reports no
            // counter until one is picked.
            u_leftMetricTextBox.Text = LocalisedString.Load("$NewCustomMetricPromptText");
            u_rightMetricTextBox.Text = LocalisedString.Load("$NewCustomMetricPromptText");
            // Left null by the designer constructor, in which case the help handler does nothing.
            m_extension = extension;
        }
        #region Properties

        /// <summary>
        /// The Dialog for selecting a MetricCounter to display as metrics in a node
        /// </summary>
        [Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal SelectMetricDialog SelectMetricDialog
        {
            get
            {
                return u_selectMetricDialog;
            }
        }

        #endregion Properties

        /// <summary>
        /// Returns the custom metric task info entered in the dialog
        /// </summary>
        /// <returns>The custom metric task info</returns>
        public CustomMetricTaskInfo GetCustomTaskInfo()
        {
            // Each call builds a new snapshot from the controls. A null Tag means no counter has
            // been chosen for that side.
            CustomMetricTaskInfo customMetricTaskInfo
                = new CustomMetricTaskInfo(u_metricNameTextBox.Text,
                                           (MetricCounter)u_leftMetricTextBox.Tag,
                                           (MetricCounter)u_rightMetricTextBox.Tag,
                                           u_leftDisplayNameTextBox.Text,
                                           u_rightDisplayNameTextBox.Text);
            return customMetricTaskInfo;
        }

        #region Methods

        /// <summary>
        /// The custom metric task name
        /// </summary>
        protected string MetricTaskName
        {
            get
            {
                return u_metricNameTextBox.Text;
            }
        }
        
        /// <summary>
        /// The Text Box for the left hand counter of the custom task
        /// </summary>
        protected TextBox LeftCounterTextBox
        {
            get
            {
                return u_leftMetricTextBox;
            }
        }

        /// <summary>
        /// The Text Box for the right hand counter of the custom task
        /// </summary>
        protected TextBox RightCounterTextBox
        {
            get
            {
                return u_rightMetricTextBox;
            }
        }

        /// <summary>
        /// The Text Box for the left hand counter display name of the custom task
        /// </summary>
        protected TextBox LeftDisplayNameTextBox
        {
            get
            {
                return u_leftDisplayNameTextBox;
            }
        }

        /// <summary>
        /// The Text Box for the right hand counter display name of the custom task
        /// </summary>
        protected TextBox RightDisplayNameTextBox
        {
            get
            {
                return u_rightDisplayNameTextBox;
            }
        }

        /// <summary>
        /// The Check Box used to display two metrics
        /// </summary>
        protected CheckBox RightCounterCheckBox
        {
            get
            {
                return u_displaySecondMetricCheckBox;
            }
        }

        /// <summary>
        /// The Text Box for custom task name
        /// </summary>
        protected TextBox TaskNameTextBox
        {
            get
            {
                return u_metricNameTextBox;
            }
        }

        /// <summary>
        /// The existing custom tasks
        /// </summary>
        /// <returns>The ICustomActiveContentTask ICollection</returns>
        protected CollectionOfIActiveContentTask ExistingTasks
        {
            get
            {
                return m_existingCustomTasks;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Checks if the task name was already used
        /// </summary>
        /// <returns>If name not already used</returns>
        protected virtual bool ValidateName()
        {
            // The name must match exactly, case included, and it is checked against every existing
            // task, custom or not.
            CustomMetricTaskInfo customMetricTaskInfo = GetCustomTaskInfo();

            foreach (IActiveContentTask existingTask in m_existingCustomTasks)
            {
                if (customMetricTaskInfo.TaskName == existingTask.LocalisedName)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Checks if the counter combination was already used
        /// </summary>
        /// <returns>If counters not already used</returns>
        protected virtual bool ValidateCounters()
        {
            CustomMetricTaskInfo customMetricTaskInfo = GetCustomTaskInfo();

            foreach (IActiveContentTask existingTask in m_existingCustomTasks)
            {
                ICustomActiveContentTask customTask = existingTask as ICustomActiveContentTask;
                // Only custom tasks are compared. A zero result counts as a duplicate metric
                // configuration.
                if (customTask != null && customMetricTaskInfo.NoNameCompareTo(customTask.CustomTaskInfo) == 0)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Makes all necessary task validation checks
        /// </summary>
        /// <returns>true if all validation tests pass</returns>
        private bool ValidateTask()
        {
            CustomMetricTaskInfo customMetricTaskInfo = GetCustomTaskInfo();

            // Only the exact empty string is rejected here, so a name made of spaces passes.
            if (customMetricTaskInfo.TaskName == string.Empty)
            {
                MessageBox.Show(LocalisedString.Load("$CustomTaskEmptyNameError"),
                    LocalisedString.Load("$EditCustomTaskErrorTitle"),
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            // Either side alone is enough. The task is refused only when neither counter is set.
            if (customMetricTaskInfo.LeftHandCounter == null && customMetricTaskInfo.RightHandCounter == null)
            {
                MessageBox.Show(LocalisedString.Load("$CustomTaskNoMetricsSelectedError"),
                    LocalisedString.Load("$EditCustomTaskErrorTitle"),
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            // The cheap checks run first. The scans over existing tasks come after, and only the
            // first failure is reported.
            if (!ValidateName())
            {
                MessageBox.Show(LocalisedString.Load("$CustomTaskNameExistsError",
                                new object[] { u_metricNameTextBox.Text }),
                                LocalisedString.Load("$EditCustomTaskErrorTitle"),
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            if (!ValidateCounters())
            {
                MessageBox.Show(LocalisedString.Load("$CustomTaskConfigExistsError"),
                                LocalisedString.Load("$EditCustomTaskErrorTitle"),
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Replaces the collection that both duplicate checks scan.
        /// </summary>
        internal void SetExistingCustomTasks(CollectionOfIActiveContentTask tasks)
        {
            m_existingCustomTasks = tasks;
        }
        
        /// <summary>
        /// Sets a MetricCounter as the metric counter and display name
        /// </summary>
        /// <param name="metricTextBox">The text box containing the name of the metric counter</param>
        /// <param name="counter">The current MetricCounter to display as metric</param>
        protected static void SetMetricCounter(TextBox metricTextBox, MetricCounter counter)
        {
            // Passes no display-name box, so the display name already in the form is kept. The
            // edit dialog relies on this when it loads stored names.
            SetMetricCounter(metricTextBox, null, counter);
        }

        /// <summary>
        /// Sets a MetricCounter as the metric counter and display name
        /// </summary>
        /// <param name="metricTextBox">The text box containing the name of the metric counter</param>
        /// <param name="dnTextBox">The text box containing the display name of the metric counter</param>
        /// <param name="counter">The current MetricCounter to display as metric</param>
        private static void SetMetricCounter(TextBox metricTextBox, TextBox dnTextBox, MetricCounter counter)
        {
            // A null counter puts the prompt back and clears Tag, which returns that side to "not
            // chosen".
            metricTextBox.Text = (counter != null
                ? counter.ToString()
                : LocalisedString.Load("$NewCustomMetricPromptText"));
            metricTextBox.Tag = counter;

            if(dnTextBox != null)
            {
                // Picking a counter overwrites any display name typed earlier with the counter's
                // Object.
                dnTextBox.Text = (counter != null ? counter.Object : string.Empty);
            }
        }

        /// <summary>
        /// Initializes the dialog
        /// </summary>
        /// <param name="scopeCmos">ICmos in the current selection context</param> 
        private void InitializeDialogTree(CollectionOfICmo scopeCmos, DWCmiExtension extension)
        {
            // The top level server cmo will determine the farm name
            
            // This will return null if the scope contains no Xen Server or Xen Desktop objects.
            
            ICmo serverCmo = null;
            CmoTreeNode serverCmoTreeNode = null;
            string farmGoid = string.Empty;

            // Returns null when the scope holds no top-level server. serverCmoTreeNode then stays
            // null and is passed on as the selection root.
            serverCmo = CmoHelper.GetTopLevelServerCmoFromScopeCmos(scopeCmos, extension);
            
            // if there is no top level server cmo attempt to get the attached farm name from the first
            // Farm CMO in the scope.
            if (serverCmo != null)
            {
                // Find the parent Farm CMO for this CMO and return it's Name property
                farmGoid = CmoHelper.GetFarmNameFromServerFolderGoid(serverCmo);
                serverCmoTreeNode = CmoHelper.GetTreeNodeForTopLevelServerFolderCmo(serverCmo,extension);
            }
            
            // Falls back to the first discovered farm. With no farms at all, farmGoid stays empty
            // and goes to IsNewFarmConnected as it is.
            if (string.IsNullOrEmpty(farmGoid)) 
            {
                //check if a farm was selected and take that farm's name
                foreach (Obrotro.CMI.DWExtension.CmoTypes.Farm.Cmo cmo in extension.ActiveDiscoveryState.DiscoveredFarms)
                {
                    // Only the first item is used. Which farm that is depends on the order of
                    // DiscoveredFarms.
                    farmGoid = cmo.Name;
                    break;
                }
            }


            if (extension.SdkConnectionService.IsNewFarmConnected(farmGoid))
            {
                string metricCollectionServer = extension.SdkConnectionService.GetConnectionServerForNewFarm(farmGoid);
                Obrotro.CMI.DWExtension.CmoTypes.Farm.Cmo farmCmo = extension.ActiveDiscoveryState.GetFarm(farmGoid);
                Obrotro.CMI.DWExtension.CmoTypes.Server.Cmo metricSourceServerCmo = null;
                // Holding SyncRoot keeps ContainsKey and the indexer consistent with any writer
                // that takes the same lock.
                lock (((ICollection)farmCmo.DiscoveredObjectsLookup.PseServers).SyncRoot)
                {
                    if (farmCmo.DiscoveredObjectsLookup.PseServers.ContainsKey(metricCollectionServer))
                    {
                        metricSourceServerCmo = farmCmo.DiscoveredObjectsLookup.PseServers[metricCollectionServer];
                    }
                }
                // The farm's own collection server is preferred, but only when it is discovered
                // and is an RM server.
                if ((null != metricSourceServerCmo) && (metricSourceServerCmo.IsRMServer))
                {
                    this.SelectMetricDialog.MetricSourceServer = metricSourceServerCmo;
                    this.SelectMetricDialog.SetSelectionRootNode(serverCmoTreeNode);
                }
                else
                {
                    lock (((ICollection)farmCmo.DiscoveredObjectsLookup.RmServers).SyncRoot)
                    {
                        // Otherwise the first RM server is used. If there is none, the browse
                        // dialog is left without a metric source.
                        foreach (Obrotro.CMI.DWExtension.CmoTypes.Server.Cmo rmServerCmo in farmCmo.DiscoveredObjectsLookup.RmServers.Values)
                        {
                            this.SelectMetricDialog.MetricSourceServer = rmServerCmo;
                            this.SelectMetricDialog.SetSelectionRootNode(serverCmoTreeNode);
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Event handler for the browseButtons
        /// </summary>
        private void browseButton_Click(object sender, EventArgs e)
        {
            // Cancelling the metric picker leaves both sides unchanged.
            if (u_selectMetricDialog.ShowDialog() == DialogResult.OK)
            {
                Button button = (Button)sender;

                MetricCounter metricCounter = u_selectMetricDialog.GetSelectedMetricCounter();

                // Both browse buttons share this handler. Any sender that is not the left button
                // is treated as the right one.
                if ((object)button == (object)u_leftMetricBrowseButton)
                {
                    SetMetricCounter(u_leftMetricTextBox, u_leftDisplayNameTextBox ,metricCounter);
                    // The second metric becomes reachable only after a first counter has been
                    // picked.
                    u_displaySecondMetricCheckBox.Enabled = true;
                    u_leftDisplayNameTextBox.Enabled = true;
                    u_leftDisplayNameLabel.Enabled = true;


                }
                else
                {
                    SetMetricCounter(u_rightMetricTextBox, u_rightDisplayNameTextBox,metricCounter);
                    u_rightDisplayNameTextBox.Enabled = true;
                    u_rightDisplayNameLabel.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Event handler for second metric check box.
        /// </summary>
        private void displaySecondMetricCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // The right display-name box is not part of this chain. It is enabled only once a
            // right counter is picked.
            u_rightMetricBrowseButton.Enabled =
            u_rightMetricLabel.Enabled =
            u_rightMetricTextBox.Enabled = u_rightDisplayNameLabel.Enabled =
            u_displaySecondMetricCheckBox.Checked;

            // Clear out the right counter if the second counter check box is unchecked.
            if (!u_displaySecondMetricCheckBox.Checked)
            {
                // Clearing the right side here means an unchecked box never saves a stale second
                // counter.
                SetMetricCounter(u_rightMetricTextBox, u_rightDisplayNameTextBox, null);
            }
        }

        /// <summary>
        ///  Eventhandler for the okbutton
        /// </summary>
        private void okButton_Click(object sender, EventArgs e)
        {
            // The OK button carries DialogResult.OK, so the form closes after this handler unless
            // the result is reset.
            if (!ValidateTask())
            {
                // None cancels the close, keeping the dialog open so the user can correct the
                // input.
                DialogResult = DialogResult.None;
            }
        }

        private void NewCustomMetricDataTaskDialog_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            if (m_extension != null)
            {
                m_extension.Framework.ShowHelp(DWCmiExtension.GetHelpTopic());
            }
        }
        #endregion Methods
        #region Fields

          private TLabel u_explanationLabel;
		  private TLabel u_persistWarningLabel;
          private Label u_metricNameLabel;
          private Label u_leftMetricLabel;
          private TextBox u_metricNameTextBox;
          private TextBox u_leftMetricTextBox;
          private CheckBox u_displaySecondMetricCheckBox;
          private Button u_leftMetricBrowseButton;
          private Button u_rightMetricBrowseButton;
          private Label u_rightMetricLabel;
          private TextBox u_rightMetricTextBox;
          private Button u_okButton;
          private Button u_cancelButton;
        // The SelectMetricDialog we display as the Browse dialog
          private SelectMetricDialog u_selectMetricDialog;

        /// <summary>
        /// Required designer variable.
        /// </summary>
          private Container components;
          private Label u_leftDisplayNameLabel;
          private Label u_rightDisplayNameLabel;
          private TextBox u_leftDisplayNameTextBox;
          private TextBox u_rightDisplayNameTextBox;
          private GroupBox u_FirstMetricGroupBox;
          private GroupBox u_SecondMetricGroupBox;

        // Collection of already created tasks
        private CollectionOfIActiveContentTask m_existingCustomTasks;
        private DWCmiExtension m_extension;
        #endregion Fields
    }
}
